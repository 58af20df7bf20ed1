/*
 * Checks that the system-info button appears only when the data asks for it and the registry
 * points to an existing MSInfo32.exe. The test writes and deletes keys under HKEY_LOCAL_MACHINE,
 * which needs rights to write there.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace Sage.UI.CommonDialogs.Tests
{
	public class SystemInfoTests
	{
		private const string MSINFO_KEY = "Software\\Microsoft\\Shared Tools\\MSInfo";
		private const string LOCATION_KEY = "Software\\Microsoft\\Shared Tools Location";

		private static bool ButtonShown( bool requested )
		{
			// An empty licence path keeps the licence picture out of the check.
			AboutBoxData data = FormTests.Data( "" );
			data.ShowSystemInfoButton = requested;
			using ( AboutBoxWinForm form = new AboutBoxWinForm( data ) )
			{
				form.Show();
				return form.Controls["SystemInfoButton"].Visible;
			}
		}

		private static void Register( string key, string name, string value )
		{
			using ( RegistryKey registryKey = Registry.LocalMachine.CreateSubKey( key ) )
			{
				registryKey.SetValue( name, value );
			}
		}

		[Fact]
		public void ButtonShowsOnlyWhenRequestedAndMsinfo32Exists()
		{
			string folder = Path.Combine( Path.GetTempPath(), Path.GetRandomFileName() );
			Directory.CreateDirectory( folder );
			// An empty file is enough for the button to show; the program is never run.
			File.WriteAllText( Path.Combine( folder, "MSInfo32.exe" ), "" );
			try
			{
				Register( MSINFO_KEY, "Path", Path.Combine( folder, "MSInfo32.exe" ) );
				Assert.True( ButtonShown( true ) );
				Assert.False( ButtonShown( false ) );

				Register( MSINFO_KEY, "Path", Path.Combine( folder, "missing.exe" ) );
				Assert.False( ButtonShown( true ) );

				Registry.LocalMachine.DeleteSubKeyTree( MSINFO_KEY );
				Assert.False( ButtonShown( true ) );

				// With the MSInfo key gone, the folder named under the location key is looked in
				// for MSInfo32.exe.
				Register( LOCATION_KEY, "MSInfo", folder );
				Assert.True( ButtonShown( true ) );
			}
			finally
			{
				// Passing false means no exception when a key is already gone.
				Registry.LocalMachine.DeleteSubKeyTree( MSINFO_KEY, false );
				Registry.LocalMachine.DeleteSubKeyTree( LOCATION_KEY, false );
			}
		}
	}
}
