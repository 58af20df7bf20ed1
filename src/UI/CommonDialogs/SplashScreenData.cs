using System;
using System.Collections.Specialized;
using System.Resources;
using System.Runtime.InteropServices;

namespace Sage.UI.CommonDialogs
{
	/// <summary>
	/// Summary description for SplashScreenData.
	/// </summary>
	[Guid("0E8C1C8D-8C4C-43c9-BBBC-078BC4031C6E")]
	[ComVisible(true), ClassInterface(ClassInterfaceType.None)]
	public class SplashScreenData : ISetSplashScreenData, IGetSplashScreenData
	{
		/// <summary>
		/// Starts as null, unlike the other classes' strings, which start empty.
		/// </summary>
		string _splashScreenImageFile = null;
		SplashImageEnum _SplashImage = SplashImageEnum.eWelsatec;

		StringCollection _VersionText   = new StringCollection();
		StringCollection _CopyrightText = new StringCollection();
		StringCollection _RegistrationText = new StringCollection();

		public SplashScreenData()
		{
		}

		#region Properties

		public SplashImageEnum SplashImage
		{
			get { return _SplashImage; }
			set { _SplashImage = value; }
		}

		/// <summary>
		/// StringCollection accepts null and duplicates, so each call adds exactly one entry.
		/// </summary>
		public void AddVersionTextLine( String text )
		{
			_VersionText.Add( text );
		}

		public void AddCopyrightTextLine( String text )
		{
			_CopyrightText.Add( text );
		}


		public string SplashImagePath
		{
			get { return _splashScreenImageFile; }
			set { _splashScreenImageFile = value; }
		}

		public int NumberOfVersionTextLines()
		{
			return _VersionText.Count;
		}

		public string VersionTextLine( int index )
		{
			if ( index >= 0 && index < _VersionText.Count )
			{
				String textData = _VersionText[index];
				// A null stored through AddVersionTextLine comes back as "".
				if ( textData != null )
				{
					return textData;
				}
			}
			return "";
		}

		public int NumberOfCopyrightTextLines()
		{
			return _CopyrightText.Count;
		}

		public string CopyrightTextLine( int index )
		{
			if ( index >= 0 && index < _CopyrightText.Count )
			{
				String textData = _CopyrightText[index];
				if ( textData != null )
				{
					return textData;
				}
			}
			return "";
		}
		#endregion
	}
}
