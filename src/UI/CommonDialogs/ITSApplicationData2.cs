using System;
using System.Runtime.InteropServices;

namespace Sage.UI.CommonDialogs
{
	/// <summary>
	/// ITSApplicationData with the desktop branding choice added.
	/// </summary>
	[Guid("F7C116F8-124A-43AA-9BC9-E07606B01BB1")]
	[ComVisible(true)]
	public interface ITSApplicationData2 : ITSApplicationData
	{
		bool UseDesktopBranding { get; set; }
	}
}
