using System;
using System.Runtime.InteropServices;

namespace Sage.UI.CommonDialogs
{
	/// <summary>
	/// What a caller fills in for a splash screen.
	/// </summary>
	[Guid("121ED582-1B13-4841-8205-4B5122FC33B7")]
	[ComVisible(true)]
	public interface ISetSplashScreenData
	{
		SplashImageEnum SplashImage { set; }
		string SplashImagePath { set; }

		void AddVersionTextLine( String text );
		void AddCopyrightTextLine( String text );
	}
}
