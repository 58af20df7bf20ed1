using System;
using System.Runtime.InteropServices;

namespace Sage.UI.CommonDialogs
{
	/// <summary>
	/// Shows the About box for the data that a COM client has filled.
	/// </summary>
	[Guid("1CB781B1-4AB9-4384-B8EB-8893E924FF48")]
	[ComVisible(true)]
	public interface IAboutBox
	{
		void ShowDialog( System.IntPtr parentHandle, IGetAboutBoxData dataGetter );
	}
}
