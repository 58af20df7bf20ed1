/*
 * Builds real About box and licence viewer forms from an AboutBoxData object and inspects their
 * controls by name. The tests check the text, bolding, default warning and licence link.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Sage.UI.CommonDialogs.Tests
{
	public class FormTests
	{
		internal static AboutBoxData Data( string licenseRTFPath )
		{
			AboutBoxData data = new AboutBoxData();
			data.DialogTitle = "About Example";
			// The image is 550 by 55, the size ValidationTests requires; the same handle also
			// serves as the licence picture.
			data.hBitmapAboutBoxImage = new Bitmap( 550, 55 ).GetHbitmap();
			data.hBitmapEULAImage = data.hBitmapAboutBoxImage;
			data.LicenseRTFPath = licenseRTFPath;
			data.AddProductInfoTextLine( "Example Product", true, false );
			data.AddProductInfoTextLine( "Folder: /data", false, true );
			data.AddLicenseInfoTextLine( "Licensed to", true, false );
			return data;
		}

		internal static string LicenceFile( string text )
		{
			string path = Path.GetTempFileName();
			// Minimal RTF with one font and one paragraph, enough for a RichTextBox to load.
			File.WriteAllText( path, @"{\rtf1\ansi{\fonttbl{\f0 Arial;}}\f0 " + text + @"\par}" );
			return path;
		}

		[Fact]
		public void AboutBoxShowsTheLinesAndTheDefaultNotice()
		{
			using ( AboutBoxWinForm form = new AboutBoxWinForm( Data( Path.Combine( Path.GetTempPath(), "no such licence.rtf" ) ) ) )
			{
				RichTextBox product = (RichTextBox)form.Controls["ProductInfoRichTextBox"];

				Assert.Equal( "About Example", form.Text );
				Assert.Equal( new[] { "Example Product", "Folder: /data" }, product.Lines );
				product.Select( 0, 15 );
				Assert.True( product.SelectionFont.Bold );
				product.Select( 16, 13 );
				Assert.False( product.SelectionFont.Bold );
				Assert.Equal( "Licensed to", form.Controls["LicenseInfoRichTextBox"].Text );
				Assert.Equal( Strings.CopyrightNotice1 + Strings.CopyrightNotice2 + Strings.CopyrightNotice3 + Strings.CopyrightNotice4,
					form.Controls["WarningRichTextBox"].Text );
				// Visible reads false on controls of a form that is not shown, so the form is
				// shown before the check.
				form.Show();
				Assert.False( form.Controls["EULALinkLabel"].Visible );
			}
		}

		[Fact]
		public void LicenceLinkShowsWithALicenceFileAndTheViewerShowsIt()
		{
			AboutBoxData data = Data( LicenceFile( "Sample licence terms." ) );
			using ( AboutBoxWinForm form = new AboutBoxWinForm( data ) )
			using ( EULADialogWinForm viewer = new EULADialogWinForm( data ) )
			{
				form.Show();
				Assert.True( form.Controls["EULALinkLabel"].Visible );
				// Trim drops whitespace around the loaded text, so only the words are compared.
				Assert.Equal( "Sample licence terms.", viewer.Controls["EULARichTextBox"].Text.Trim() );
			}
		}
	}
}
