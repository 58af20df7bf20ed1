/*
 * Stores the about box settings and text lines: callers fill it through ISetAboutBoxData, and the
 * dialog code reads it back through IGetAboutBoxData. Strings start empty and bitmap handles start
 * at IntPtr.Zero, which AboutBox.ValidData treats as missing. Product and license lines are kept
 * in the order added as AboutBoxTextLine records. The indexed getters return "" or false for an
 * out-of-range index instead of throwing, and readers loop from 0 to the matching count minus one.
 */
using System;
using System.Collections;
using System.Resources;
using System.Runtime.InteropServices;
using Sage.Diagnostics;

namespace Sage.UI.CommonDialogs
{
	/// <summary>
	/// Summary description for AboutBoxData.
	/// </summary>

	[Guid("34E852C7-7FDB-4bc6-9B04-006D796C4F60")]
	[ComVisible(true), ClassInterface(ClassInterfaceType.None)]
	[ProgId("Sage.UI.CommonDialogs.AboutBoxData")]
	public class AboutBoxData : ISetAboutBoxData, IGetAboutBoxData
	{
		private	bool			_bShowSystemInfoButton		= false;
		private string			_DialogTitle				= "";
		/// <summary>
		/// Holds AboutBoxTextLine objects in the order they were added, which is the order the form
		/// displays them.
		/// </summary>
		private ArrayList		_ProductInfoLines			= new ArrayList();
		private ArrayList		_LicenseInfoLines			= new ArrayList();
		private string			_WarningText				= "";
		/// <summary>
		/// Handles are only stored here, never freed; the form and AboutBox make their own Bitmap
		/// copies from them.
		/// </summary>
		private IntPtr			_hBitmapAboutBoxImage		= IntPtr.Zero;
		private IntPtr			_hBitmapEULAImage			= IntPtr.Zero;
		/// <summary>
		/// An empty path means no license document; the form then hides its EULA link.
		/// </summary>
		private string			_LicenseRTFPath				= "";


		public AboutBoxData()
		{
		}

		public string DialogTitle
		{
			get
			{
				return _DialogTitle;
			}
			set
			{
				_DialogTitle = value;
			}
		}

		public string WarningText
		{
			get
			{
				return _WarningText;
			}
			set
			{
				_WarningText = value;
			}
		}

		public IntPtr hBitmapAboutBoxImage
		{
			get
			{
				return _hBitmapAboutBoxImage;
			}
			set
			{
				_hBitmapAboutBoxImage = value;
			}
		}

		public IntPtr hBitmapEULAImage
		{
			get
			{
				return _hBitmapEULAImage;
			}
			set
			{
				_hBitmapEULAImage = value;
			}
		}

		public string LicenseRTFPath
		{
			get
			{
				return _LicenseRTFPath;
			}
			set
			{
				_LicenseRTFPath = value;
			}
		}

		public bool ShowSystemInfoButton
		{
			get
			{
				return _bShowSystemInfoButton;
			}
			set
			{
				_bShowSystemInfoButton = value;
			}
		}

		/// <summary>
		/// Each call appends a new line, so duplicates are kept and shown twice.
		/// </summary>
		public void AddProductInfoTextLine( string text, bool bBold, bool bIndent )
		{
			_ProductInfoLines.Add( new AboutBoxTextLine( text, bBold, bIndent ) );
		}

		public void AddLicenseInfoTextLine( string text, bool bBold, bool bIndent )
		{
			_LicenseInfoLines.Add( new AboutBoxTextLine( text, bBold, bIndent ) );
		}

		public int NumberOfProductInfoTextLines()
		{
			return _ProductInfoLines.Count;
		}

		/// <summary>
		/// The bounds guard turns index -1 or an index equal to Count into "" rather than an
		/// ArgumentOutOfRangeException.
		/// </summary>
		public string ProductInfoTextLine( int index )
		{
			if ( index >= 0 && index < _ProductInfoLines.Count )
			{
				AboutBoxTextLine textLineData = (AboutBoxTextLine)_ProductInfoLines[index];
				if ( textLineData != null )
				{
					return textLineData.Text;
				}
			}
			return "";
		}

		/// <summary>
		/// Same guard as the text getter, with false as the out-of-range answer.
		/// </summary>
		public bool ProductInfoTextLineIsBold( int index )
		{
			if ( index >= 0 && index < _ProductInfoLines.Count )
			{
				AboutBoxTextLine textLineData = (AboutBoxTextLine)_ProductInfoLines[index];
				if ( textLineData != null )
				{
					return textLineData.Bold;
				}
			}
			return false;
		}


		public bool ProductInfoTextLineIsIndented( int index )
		{
			if ( index >= 0 && index < _ProductInfoLines.Count )
			{
				AboutBoxTextLine textLineData = (AboutBoxTextLine)_ProductInfoLines[index];
				if ( textLineData != null )
				{
					return textLineData.Indented;
				}
			}
			return false;
		}

		public int NumberOfLicenseInfoTextLines()
		{
			return _LicenseInfoLines.Count;
		}

		/// <summary>
		/// License getters mirror the product getters exactly but read the license list.
		/// </summary>
		public string LicenseInfoTextLine( int index )
		{
			if ( index >= 0 && index < _LicenseInfoLines.Count )
			{
				AboutBoxTextLine textLineData = (AboutBoxTextLine)_LicenseInfoLines[index];
				if ( textLineData != null )
				{
					return textLineData.Text;
				}
			}
			return "";
		}

		public bool LicenseInfoTextLineIsBold( int index )
		{
			if ( index >= 0 && index < _LicenseInfoLines.Count )
			{
				AboutBoxTextLine textLineData = (AboutBoxTextLine)_LicenseInfoLines[index];
				if ( textLineData != null )
				{
					return textLineData.Bold;
				}
			}
			return false;
		}

		public bool LicenseInfoTextLineIsIndented( int index )
		{
			if ( index >= 0 && index < _LicenseInfoLines.Count )
			{
				AboutBoxTextLine textLineData = (AboutBoxTextLine)_LicenseInfoLines[index];
				if ( textLineData != null )
				{
					return textLineData.Indented;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// One display line: its text plus bold and indent flags, which AboutBoxWinForm.AppendTextLine
	/// applies.
	/// </summary>
	internal class AboutBoxTextLine
	{
		public string Text = "";
		public bool   Bold;
		public bool   Indented;

		public AboutBoxTextLine( string text, bool bBold, bool bIndented )
		{
			Text     = text;
			Bold     = bBold;
			Indented = bIndented;
		}
	}
}
