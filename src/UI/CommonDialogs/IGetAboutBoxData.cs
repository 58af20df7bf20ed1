/*
 * Read side of the About box data: the title, warning, two bitmap handles, licence path and
 * system-info switch. It also holds two lists of text lines, each line with bold and indent flags.
 * A reader asks for a count, then reads indexes 0 to count−1.
 */
using System;
using System.Runtime.InteropServices;

namespace Sage.UI.CommonDialogs
{
	/// <summary>
	/// What the About box and the licence viewer read.
	/// </summary>
	[Guid("3C5C93B6-E6BB-410D-B7DE-C0C5ED52499D")]
	[ComVisible(true)]
	public interface IGetAboutBoxData
	{
		string DialogTitle { get; }
		string WarningText { get; }
		/// <summary>
		/// These are GDI bitmap handles; the tests create them with Bitmap.GetHbitmap.
		/// </summary>
		IntPtr hBitmapAboutBoxImage { get; }
		IntPtr hBitmapEULAImage { get; }
		string LicenseRTFPath { get; }
		bool ShowSystemInfoButton { get; }

		int NumberOfProductInfoTextLines();
		string ProductInfoTextLine( int index );
		bool ProductInfoTextLineIsBold( int index );
		bool ProductInfoTextLineIsIndented( int index );

		int NumberOfLicenseInfoTextLines();
		string LicenseInfoTextLine( int index );
		bool LicenseInfoTextLineIsBold( int index );
		bool LicenseInfoTextLineIsIndented( int index );
	}
}
