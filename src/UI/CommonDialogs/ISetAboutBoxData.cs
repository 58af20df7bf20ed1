using System;
using System.Runtime.InteropServices;

namespace Sage.UI.CommonDialogs
{
	/// <summary>
	/// What a caller fills in before it shows the About box.
	/// </summary>
	[Guid("6BA0A7FF-60EA-4533-8487-AD1DDBCDF6EB")]
	[ComVisible(true)]
	public interface ISetAboutBoxData
	{
		string DialogTitle { set; }
		string WarningText { set; }
		IntPtr hBitmapAboutBoxImage { set; }
		IntPtr hBitmapEULAImage { set; }
		string LicenseRTFPath { set; }
		bool ShowSystemInfoButton { set; }

		void AddProductInfoTextLine( string text, bool bBold, bool bIndent );
		void AddLicenseInfoTextLine( string text, bool bBold, bool bIndent );
	}
}
