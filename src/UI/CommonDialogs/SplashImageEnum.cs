using System;
using System.Runtime.InteropServices;

namespace Sage.UI.CommonDialogs
{
	/// <summary>
	/// The built-in pictures a splash screen can show when no image path is given.
	/// </summary>
	[Guid("2637686D-D210-43B2-9D81-C96AD02D3227")]
	[ComVisible(true)]
	public enum SplashImageEnum
	{
		eWelsatec,
		imageLaurel
	}
}
