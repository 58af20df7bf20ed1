using System;
using System.Reflection;
using Sage.UI.CommonDialogs;

namespace AboutBoxExample
{
	/// <summary>
	/// Does a COM client's part: creates TSApplicationData, sets each Name=Value argument through
	/// ITSApplicationData, writes the splash-screen lines to standard output, then shows the About
	/// box for the product.
	/// </summary>
	static class Program
	{
		[STAThread]
		static int Main( string[] args )
		{
			TSApplicationData data = new TSApplicationData();
			ITSApplicationData settings = data;

			foreach ( string arg in args )
			{
				int equals = arg.IndexOf( '=' );
				PropertyInfo property = ( equals > 0 ) ? typeof( ITSApplicationData ).GetProperty( arg.Substring( 0, equals ) ) : null;
				try
				{
					property.SetValue( settings, Convert.ChangeType( arg.Substring( equals + 1 ), property.PropertyType ) );
				}
				catch ( Exception )
				{
					Console.Error.WriteLine( "Cannot set '{0}': give Name=Value, with Name a property of ITSApplicationData and a Value of its type.", arg );
					return 2;
				}
			}

			IGetSplashScreenData splash = data;
			for ( int i = 0; i < splash.NumberOfVersionTextLines(); i++ )
			{
				Console.WriteLine( splash.VersionTextLine( i ) );
			}
			for ( int i = 0; i < splash.NumberOfCopyrightTextLines(); i++ )
			{
				Console.WriteLine( splash.CopyrightTextLine( i ) );
			}

			new AboutBox().ShowDialog( IntPtr.Zero, data );
			return 0;
		}
	}
}
