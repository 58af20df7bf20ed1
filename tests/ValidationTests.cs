/*
 * Checks the rules the About box enforces before it opens. Each broken rule is written as an error
 * under the AboutBox source, and broken data keeps the dialog from opening.
 */
using System;
using System.Drawing;
using System.IO;
using Xunit;

namespace Sage.UI.CommonDialogs.Tests
{
	public class ValidationTests
	{
		/// <summary>
		/// Smallest data that passes: a title, a 550 by 55 picture, and one product and one licence
		/// line.
		/// </summary>
		private static AboutBoxData ValidData()
		{
			AboutBoxData data = new AboutBoxData();
			data.DialogTitle = "About Example";
			data.hBitmapAboutBoxImage = new Bitmap( 550, 55 ).GetHbitmap();
			data.AddProductInfoTextLine( "Product", false, false );
			data.AddLicenseInfoTextLine( "Licensed", false, false );
			return data;
		}

		[Fact]
		public void EmptyDataShowsNothingAndLogsEachReason()
		{
			EventLogEntries log = new EventLogEntries();

			// A dialog that opened would wait for the user here.
			new AboutBox().ShowDialog( IntPtr.Zero, new AboutBoxData() );

			// Expects one entry per missing item, in this order.
			Assert.Equal( new[] { Strings.DialogTitleIsRequired, Strings.MissingRequiredBitmap,
			                      Strings.MustHaveAtLeastOneLineOfTextForProductInfo2, Strings.MustHaveAtLeastOneLineOfTextForLicenseInfo2 },
				log.ErrorsSince( "AboutBox" ) );
		}

		[Fact]
		public void PicturesMustBe550By55AndTheEULAPictureIsNeededOnlyWithALicenceFile()
		{
			EventLogEntries log = new EventLogEntries();
			AboutBoxData data = ValidData();
			// One pixel short in height is enough to fail.
			data.hBitmapAboutBoxImage = new Bitmap( 550, 54 ).GetHbitmap();
			Assert.False( new AboutBox().ValidData( data ) );
			Assert.Equal( new[] { Strings.BitmapIsNotCorrectSize2 }, log.ErrorsSince( "AboutBox" ) );

			data = ValidData();
			data.LicenseRTFPath = Path.Combine( Path.GetTempPath(), "no such licence.rtf" );
			// A licence path with no file behind it does not require the licence picture.
			Assert.True( new AboutBox().ValidData( data ) );

			// GetTempFileName creates the file, so the licence now exists and its picture becomes
			// required.
			data.LicenseRTFPath = Path.GetTempFileName();
			Assert.False( new AboutBox().ValidData( data ) );
			data.hBitmapEULAImage = new Bitmap( 550, 55 ).GetHbitmap();
			Assert.True( new AboutBox().ValidData( data ) );
		}
	}
}
