using System;
using System.Runtime.InteropServices;

namespace Sage.UI.CommonDialogs
{
	/// <summary>
	/// What a splash screen reads.
	/// </summary>
	[Guid("61D95B55-07B0-40B4-A4DA-7DB2F9B15996")]
	[ComVisible(true)]
	public interface IGetSplashScreenData
	{
		SplashImageEnum SplashImage { get; }
		string SplashImagePath { get; }

		/// <summary>
		/// Lines are read by index; an index past the end, or a null line that was added, reads as
		/// "".
		/// </summary>
		int NumberOfVersionTextLines();
		string VersionTextLine( int index );
		int NumberOfCopyrightTextLines();
		string CopyrightTextLine( int index );
	}
}
