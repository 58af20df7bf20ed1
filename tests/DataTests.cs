/*
 * Checks the data objects without opening any window. AboutBoxData and SplashScreenData must hand
 * back what their setters took. TSApplicationData must turn the Product() settings and the
 * manifest into title, product, licence and splash lines. Most tests change one setting on a
 * Product() object and read a single line or slot. Reads past the end of a list must give empty
 * text and false flags, not exceptions.
 */
using System;
using System.Linq;
using Xunit;

namespace Sage.UI.CommonDialogs.Tests
{
	public class DataTests
	{
		/// <summary>
		/// The expected strings below depend on these values; SuiteVersion 9.8.1 is looked up as
		/// 9.8, as the manifest-error test shows.
		/// </summary>
		private static TSApplicationData Product()
		{
			TSApplicationData data = new TSApplicationData();
			ITSApplicationData settings = data;
			settings.ProductName = "Accounts Payable";
			settings.ProductId = "AP";
			settings.SuiteVersion = "9.8.1";
			settings.ProductVersion = "9.8.1";
			settings.CopyrightYears = "1990-2011";
			settings.RegistrationName = "Example Co";
			settings.ClientNumber = "123";
			settings.UseCount = 5;
			return data;
		}

		private static string[] ProductLines( IGetAboutBoxData data )
		{
			// Walks indexes 0 to count−1, as any reader of the interface must.
			return Enumerable.Range( 0, data.NumberOfProductInfoTextLines() ).Select( data.ProductInfoTextLine ).ToArray();
		}

		[Fact]
		public void AboutBoxDataReadsBackWhatTheCallerSet()
		{
			AboutBoxData data = new AboutBoxData();
			ISetAboutBoxData setter = data;
			setter.DialogTitle = "About Example";
			setter.WarningText = "Warning";
			setter.LicenseRTFPath = "eula.rtf";
			setter.ShowSystemInfoButton = true;
			setter.hBitmapAboutBoxImage = new IntPtr( 7 );
			setter.AddProductInfoTextLine( "Product", true, false );
			setter.AddProductInfoTextLine( "Folder", false, true );
			setter.AddLicenseInfoTextLine( "Licensed", true, true );

			IGetAboutBoxData getter = data;
			Assert.Equal( "About Example", getter.DialogTitle );
			Assert.Equal( "Warning", getter.WarningText );
			Assert.Equal( "eula.rtf", getter.LicenseRTFPath );
			Assert.True( getter.ShowSystemInfoButton );
			Assert.Equal( new IntPtr( 7 ), getter.hBitmapAboutBoxImage );
			Assert.Equal( new[] { "Product", "Folder" }, ProductLines( getter ) );
			Assert.True( getter.ProductInfoTextLineIsBold( 0 ) && !getter.ProductInfoTextLineIsIndented( 0 ) );
			Assert.True( !getter.ProductInfoTextLineIsBold( 1 ) && getter.ProductInfoTextLineIsIndented( 1 ) );
			Assert.Equal( 1, getter.NumberOfLicenseInfoTextLines() );
			Assert.True( getter.LicenseInfoTextLineIsBold( 0 ) && getter.LicenseInfoTextLineIsIndented( 0 ) );
			// Outside the lines: empty and plain, not an exception.
			Assert.Equal( "", getter.ProductInfoTextLine( 2 ) );
			Assert.Equal( "", getter.LicenseInfoTextLine( -1 ) );
			Assert.False( getter.LicenseInfoTextLineIsBold( 1 ) );
		}

		[Fact]
		public void ProductDataComposesItsLinesWithTheVersionFromTheManifest()
		{
			IGetAboutBoxData data = Product();

			Assert.Equal( "About Accounts Payable", data.DialogTitle );
			// Product name and years come from Product(); the rest of the second and third lines
			// is expected from the manifest entry for this suite and product.
			Assert.Equal( new[] { "© 1990-2011. All rights reserved.", "Suite 9.8 - Accounts Payable", "Version: 9.8.1 (3b Final)" },
				ProductLines( data ) );
			// Only the heading is checked as bold and only the registration name as indented.
			Assert.Equal( new[] { "Product is licensed to:", "Example Co", "Client Number: 123", "Maximum Uses: 5" },
				Enumerable.Range( 0, data.NumberOfLicenseInfoTextLines() ).Select( data.LicenseInfoTextLine ).ToArray() );
			Assert.True( data.LicenseInfoTextLineIsBold( 0 ) );
			Assert.True( data.LicenseInfoTextLineIsIndented( 1 ) );
		}

		/// <summary>
		/// Cases 0 C and 2 C give the same walk, so bit 2 changes no product slot, and every folder
		/// case brings in slots 3 and 8.
		/// </summary>
		[Theory]
		[InlineData( 0, "", "0 1 2" )]
		[InlineData( 1, "", "0 1 2 3 4" )]
		[InlineData( 4, "", "0 1 2 3 6 7" )]
		[InlineData( 5, "", "0 1 2 3 4 5 6 7" )]
		[InlineData( 0, "C", "0 1 2 3 8 9" )]
		[InlineData( 2, "C", "0 1 2 3 8 9" )]
		[InlineData( 8, "M", "0 1 2 3 8 12" )]
		[InlineData( 0, "A", "0 1 2 3 8 13" )]
		[InlineData( 0, "CTSMA", "0 1 2 3 8 9 10 11 12 13" )]
		[InlineData( 1, "TS", "0 1 2 3 4 7 8 10 11" )]
		public void ProductLinesSkipTheSlotsOfHiddenNoticesAndFolders( int bits, string folders, string slots )
		{
			TSApplicationData data = Product();
			data.AdditionalCopyrights = bits;
			// Each letter fills one folder setting (C current data, T type, S system, M mode, A
			// application data); settings whose letter is absent stay empty.
			data.CurrentDataFolder = folders.Contains( "C" ) ? "/data" : "";
			data.DataFolderType = folders.Contains( "T" ) ? "Local" : "";
			data.SystemFolder = folders.Contains( "S" ) ? "/system" : "";
			data.SystemMode = folders.Contains( "M" ) ? "Standard" : "";
			data.ApplicationDataFolder = folders.Contains( "A" ) ? "/appdata" : "";

			// AdjustedProductLineIndex maps each visible line to its slot among all possible
			// lines. Hidden content leaves gaps: bits 4 with no folders walks 0 1 2 3 6 7,
			// skipping slots 4 and 5.
			string walk = string.Join( " ", Enumerable.Range( 0, data.NumberOfProductInfoTextLines() ).Select( data.AdjustedProductLineIndex ) );

			Assert.Equal( slots, walk );
		}

		[Fact]
		public void NoticeBitsChooseTheCorporateLines()
		{
			TSApplicationData data = Product();
			data.ShowEOSCopyright( true );
			Assert.Equal( "© 1995-2011 by Eos Group Incorporated. All rights reserved.", data.ProductInfoTextLine( 1 ) );
			Assert.Equal( "Portions copyright 1990-2011. All rights reserved.", data.ProductInfoTextLine( 2 ) );

			data.ShowEOSCopyright( false );
			data.ShowTrimbleCopyright( true );
			// Clearing the first notice and setting the second leaves exactly bit 8.
			Assert.Equal( 8, data.AdditionalCopyrights );
			Assert.Equal( "© 1986-2011 by Trimble Navigation Limited. All rights reserved.", data.ProductInfoTextLine( 1 ) );

			data.ShowWintertreeCopyright( true );
			Assert.Equal( "Sentry Spelling-Checker Engine © 2000 by Wintertree Software Inc. All rights reserved.", data.ProductInfoTextLine( 4 ) );
		}

		[Fact]
		public void CypressNoticeNeedsTheSharedComponent()
		{
			TSApplicationData data = Product();
			data.ShowCypressCopyright( true );
			Assert.Equal( 0, data.AdditionalCopyrights & 4 );

			data.AdditionalCopyrights = 5;
			data.ShowCypressCopyright( false );
			// 5 is bits 1 and 4; clearing bit 4 leaves 1.
			Assert.Equal( 1, data.AdditionalCopyrights );
		}

		[Fact]
		public void ManifestWithoutTheSuiteOrProductIsLogged()
		{
			// Counts the log first, so only entries written by this test are read back.
			EventLogEntries log = new EventLogEntries();
			TSApplicationData data = Product();
			data.SuiteVersion = "1.0.0";
			// The lookup failure is caught and logged; no exception reaches the test.
			data.ProductInfoTextLine( 1 );
			// Restores the suite, so the second read fails on the product id alone.
			data.SuiteVersion = "9.8.1";
			data.ProductId = "ZZ";
			data.ProductInfoTextLine( 1 );

			Assert.Equal( new[] { "Error reading the product manifest: Suite 1.0 does not appear in manifest Office",
			                      "Error reading the product manifest: Product ZZ does not appear in manifest Office version 9.8" },
				log.ErrorsSince( "TSApplicationData" ) );
		}

		[Fact]
		public void SplashScreenDataKeepsItsLines()
		{
			SplashScreenData data = new SplashScreenData();
			ISetSplashScreenData setter = data;
			setter.SplashImage = SplashImageEnum.imageLaurel;
			setter.SplashImagePath = "splash.bmp";
			setter.AddVersionTextLine( "Version 1" );
			setter.AddCopyrightTextLine( "Copyright" );
			// A null line still counts as an entry and reads back as empty text.
			setter.AddCopyrightTextLine( null );

			IGetSplashScreenData getter = data;
			Assert.Equal( SplashImageEnum.imageLaurel, getter.SplashImage );
			Assert.Equal( "splash.bmp", getter.SplashImagePath );
			Assert.Equal( 1, getter.NumberOfVersionTextLines() );
			Assert.Equal( "Version 1", getter.VersionTextLine( 0 ) );
			Assert.Equal( 2, getter.NumberOfCopyrightTextLines() );
			Assert.Equal( "", getter.CopyrightTextLine( 1 ) );
			Assert.Equal( "", getter.VersionTextLine( 1 ) );
		}

		[Theory]
		[InlineData( 0, "Copyright © 1990-2011|This product is protected by copyright. Unauthorized reproduction or distribution of this product may result in civil and criminal penalties.|" )]
		[InlineData( 2, "Copyright © 1995-2011|Eos Group Incorporated|All rights reserved.||Portions copyright 1990-2011. All rights reserved.|This product is protected by copyright. Unauthorized reproduction or distribution of this product may result in civil and criminal penalties.|" )]
		[InlineData( 12, "Copyright © 1986-2011|Trimble Navigation Limited|All rights reserved.||Portions copyright 1990-2011. All rights reserved.|This product is protected by copyright. Unauthorized reproduction or distribution of this product may result in civil and criminal penalties.|||Portions Copyright © 1998-2011 ISC, Inc.|US Patent No. 6,070,164.|Other US and foreign patents pending||" )]
		public void ProductSplashLinesFollowTheNoticeBits( int bits, string copyrightLines )
		{
			TSApplicationData data = Product();
			data.AdditionalCopyrights = bits;
			IGetSplashScreenData splash = data;

			Assert.Equal( SplashImageEnum.imageLaurel, splash.SplashImage );
			Assert.Null( splash.SplashImagePath );
			// Product() never sets CDVersion, yet a Version 3 line is expected, so the object
			// fills that value in itself.
			Assert.Equal( new[] { "Accounts Payable", "Version 3" },
				Enumerable.Range( 0, splash.NumberOfVersionTextLines() ).Select( splash.VersionTextLine ).ToArray() );
			Assert.Equal( copyrightLines,
				string.Join( "|", Enumerable.Range( 0, splash.NumberOfCopyrightTextLines() ).Select( splash.CopyrightTextLine ) ) );
		}

		[Fact]
		public void SplashTruncatesTheCDVersionAtItsFirstSpace()
		{
			TSApplicationData data = new TSApplicationData();
			data.CDVersion = "3 Final";
			Assert.Equal( "Version 3", data.VersionTextLine( 1 ) );
			// The setter stores the cut value, not just the splash line.
			Assert.Equal( "3", data.CDVersion );

			data.CDVersion = " 3";
			// A space at index 0 cuts nothing, so the leading space stays.
			Assert.Equal( "Version  3", data.VersionTextLine( 1 ) );

			data.CDVersion = "";
			// Empty CDVersion gives an empty line, not a bare prefix.
			Assert.Equal( "", data.VersionTextLine( 1 ) );
		}
	}
}
