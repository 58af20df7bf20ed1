/*
 * Checks the data supplied through IGetAboutBoxData and shows it in a modal AboutBoxWinForm only
 * when every check passes. Each problem is logged through EventLogger instead of thrown, so a call
 * with bad data returns without showing anything. A call fails on an empty title, a missing or
 * wrongly sized about image, an existing license RTF without a correctly sized EULA image, or no
 * product or license lines.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.IO;
using System.Runtime.InteropServices;
using Sage.Diagnostics;

namespace Sage.UI.CommonDialogs
{
	/// <summary>
	/// Summary description for AboutBox.
	/// </summary>
	[Guid("21D3FB80-D3AE-47a8-AD48-875B69B32D61")]
	[ComVisible(true), ClassInterface(ClassInterfaceType.None)]
	[ProgId("Sage.UI.CommonDialogs.AboutBox")]
	public class AboutBox : IAboutBox
	{
		/// <summary>
		/// ValidBitmap holds both the about image and the EULA image to exactly this 550 by 55
		/// size.
		/// </summary>
		private const int BRANDINGBAR_BITMAP_WIDTH  = 550; // width of static picture on BrandingBar
		private const int BRANDINGBAR_BITMAP_HEIGHT =  55; // height of static picture on BrandingBar

		public AboutBox()
		{
		}

		/// <summary>
		/// A zero handle shows the form unowned; otherwise the owner comes from Control.FromHandle,
		/// which yields null for a handle that is not a WinForms control in this process.
		/// </summary>
		public void ShowDialog( System.IntPtr parentHandle, IGetAboutBoxData dataGetter )
		{
			if ( ValidData( dataGetter ) )
			{
				AboutBoxWinForm aboutBox = new AboutBoxWinForm( dataGetter );

				if ( parentHandle != IntPtr.Zero )
				{
					Control parentControl = Control.FromHandle( parentHandle );

					aboutBox.ShowDialog( parentControl );
				}
				else aboutBox.ShowDialog();

				// ShowDialog does not dispose a form when it closes, so this releases the form and
				// the image it owns as soon as the modal loop returns.
				aboutBox.Dispose();     // dispose AboutBox was causing VB6 app to AV "trying to execute code off a page"
				GC.Collect();
			}
		}

		/// <summary>
		/// Every check runs even after one fails, so a single call logs all problems; the result is
		/// true only when none failed.
		/// </summary>
		internal bool ValidData( IGetAboutBoxData dataGetter )
		{
			bool bValid = true;

			if( dataGetter.DialogTitle == string.Empty )
			{
				EventLogger.WriteMessage( "AboutBox", Strings.DialogTitleIsRequired, MessageType.Error );
				bValid = false;
			}

			if ( ValidBitmap( dataGetter.hBitmapAboutBoxImage ) == false )
			{
				bValid = false;
			}

			// The EULA image is required only when the license file really exists, the same
			// condition the form uses to show its EULA link.
			if ( dataGetter.LicenseRTFPath.Length > 0 )
			{
				if ( File.Exists( dataGetter.LicenseRTFPath ) )
				{
					if ( ValidBitmap( dataGetter.hBitmapEULAImage ) == false )
					{
						bValid = false;
					}
				}
			}

			if( dataGetter.NumberOfProductInfoTextLines() < 1 )
			{
				EventLogger.WriteMessage( "AboutBox", Strings.MustHaveAtLeastOneLineOfTextForProductInfo2, MessageType.Error );
				bValid = false;
			}

			if( dataGetter.NumberOfLicenseInfoTextLines() < 1 )
			{
				EventLogger.WriteMessage( "AboutBox", Strings.MustHaveAtLeastOneLineOfTextForLicenseInfo2, MessageType.Error );
				bValid = false;
			}

			return bValid;
		}


		/// <summary>
		/// A zero handle fails as missing; otherwise a temporary Bitmap reads the size, so 550x55
		/// passes while 551x55 fails. Image.FromHbitmap copies the GDI bitmap, so disposing it
		/// leaves the caller's handle intact.
		/// </summary>
		internal bool ValidBitmap( System.IntPtr hBitmap )
		{
			bool bValid = true;

			if( hBitmap == IntPtr.Zero )
			{
				EventLogger.WriteMessage( "AboutBox", Strings.MissingRequiredBitmap, MessageType.Error );
				bValid = false;
			}
			else
			{
				Bitmap bitmap = Image.FromHbitmap( hBitmap );

				if( bitmap.Width != BRANDINGBAR_BITMAP_WIDTH  ||
					bitmap.Height != BRANDINGBAR_BITMAP_HEIGHT )
				{
					EventLogger.WriteMessage( "AboutBox", Strings.BitmapIsNotCorrectSize2, MessageType.Error );
					bValid = false;
				}
				bitmap.Dispose();
			}

			return bValid;
		}
	}
}
