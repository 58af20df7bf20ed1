/*
 * Supplies the text and images that COM callers use to draw an About box and a splash screen, from
 * settings put on public properties before the dialog asks for lines. A dialog first asks how many
 * lines a section has, then asks for each line and its bold and indent flags by position. Optional
 * lines are set by the AdditionalCopyrights bit flags and by which folder strings are non-empty.
 * The index adjusters map a caller's position onto a fixed set of slots, so lines that are turned
 * off are skipped. Version details are read lazily from the product manifest while lines are being
 * built, and are cached in the instance's fields.
 */
using System;
using System.Runtime.InteropServices; 

using System.IO;

using System.Drawing;
using Sage.Configuration;
using Sage.Diagnostics;
using Sage.Services;
using Sage.UI.CommonDialogs;

namespace Sage.UI.CommonDialogs
{
	/// <summary>
	/// COM-creatable data object behind the About and splash dialogs; callers set its properties,
	/// then read its line counts and lines in order.
	/// </summary>
	[Guid("6B58E9CA-59E5-4af4-A61B-BD611F2015E3")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
    [ProgId("Sage.UI.CommonDialogs.TSApplicationData")]
    public class TSApplicationData : ITSApplicationData2, ITSApplicationData, IGetAboutBoxData, IGetSplashScreenData
	{
		/// <summary>
		/// All string fields start as empty strings because the line builders test Length on them
		/// directly; setting one to null would make those tests throw.
		/// </summary>
		private string _ProductName				= "";
		private string _ProductId				= "";
		private string _suiteVersion			= "";
		private string _ProductVersion			= "";
		private string _CDVersion				= "";
		private string _CDDescription			= "";
		private string _AlphaVersion			= "";
		private string _MajorMinor				= "";
		private string _CopyrightYears			= "";
        private int _AdditionalCopyrights = 0;
        private string _CurrentDataFolder       = "";
		private string _DataFolderType			= "";
		private string _SystemFolder			= "";
		private string _ApplicationDataFolder	= "";
		private string _SystemMode				= "";
		private string _RegistrationName		= "";
		private string _ActivationCode			= "";
        private string _LicenseRTFPath          = string.Empty;
        private string _ClientNumber            = "";
        private bool _useDesktopBranding   = false;
        private int _UseCount = 0;

        public TSApplicationData()  {
        }
        //Derived from ITSApplicationData2
        public bool UseDesktopBranding
        {
            get { return _useDesktopBranding; }
            set { _useDesktopBranding = value; }
        }
        const string _TRIMBLE_NAME = "Trimble Navigation Limited"; 
        const string _TRIMBLE_YEARS = "1986-2011";
        // copyright constants for Eos
        const string _EOS_CORPORATE_NAME = "Eos Group Incorporated";
        const string _EOS_COPYRIGHT_YEARS = "1995-2011";

        // Copyright constants for Wintertree
        const string _WINTERTREE_PRODUCT_NAME = "Sentry Spelling-Checker Engine";
        const string _WINTERTREE_CORPORATE_NAME = "Wintertree Software Inc.";
        const string _WINTERTREE_COPYRIGHT_YEARS = "2000";


        const string _ABOUT_CYPRESS1 = "Portions Copyright © 1998-2011 ISC, Inc. US Patent No. 6,070,164. Other US and foreign patents pending";
        const string _SPLASH_CYPRESS1 = "Portions Copyright © 1998-2011 ISC, Inc.";
        const string _SPLASH_CYPRESS2 = "US Patent No. 6,070,164.";
        const string _SPLASH_CYPRESS3 = "Other US and foreign patents pending";

        internal bool ShowEOS()
        {
            return ((_AdditionalCopyrights & 2) != 0);  // Use EOS copyright 
        }

        internal bool ShowWintertree()
        {
            return ((_AdditionalCopyrights & 1) != 0);  // Is Wintertree license active?
        }

        internal bool ShowCypress()
        {
            return ((_AdditionalCopyrights & 4) != 0);  // Use Cypress ISC copyright
        }

        internal bool ShowTrimble()
        {
            return ((_AdditionalCopyrights & 8) != 0);  // Use Trimble copyright
        }


        /// <summary>
        /// Fills MajorMinor, CDDescription, AlphaVersion and CDVersion from the product manifest,
        /// using the first two dot-separated parts of SuiteVersion. For example, "9.8.0" gives
        /// MajorMinor "9.8". If SuiteVersion has fewer than two parts, those fields keep their
        /// current values. Any exception is logged and not rethrown, so line building carries on
        /// with whatever values the fields already hold.
        /// </summary>
        private void RetrieveVersionInformation()
		{
			try
			{
				string manifestName = Strings.TimberlineOffice;
				
				string [] split		= SuiteVersion.Split(new char[]{'.'});
	
				if (split.Length >= 2)
				{
					ProductManifestLite pm	= new ProductManifestLite();
					MajorMinor				= string.Format("{0}.{1}", split[0], split[1]);
					CDDescription			= pm.GetSuiteDescription (manifestName, MajorMinor);
					AlphaVersion			= pm.GetSuiteAlphaVersion(manifestName, MajorMinor);
					CDVersion				= pm.GetProductVersion   (manifestName, MajorMinor, this.ProductId);
				}
			}
			catch (Exception ex)
			{
				EventLogger.WriteMessage("TSApplicationData", string.Format(Strings.ErrorReadingProductManifestFormat, ex.Message), MessageType.Error);
			}
		}

		#region Public Properties
		public string ProductName
		{
			get { return _ProductName; }		
			set { _ProductName = value; }
		}

		public string ProductId
		{
			get { return _ProductId; }
			set { _ProductId = value; }
		}

		public string SuiteVersion
		{
			get { return _suiteVersion; }
			set { _suiteVersion = value; }
		}

		public string ProductVersion
		{
			get { return _ProductVersion; }
			set { _ProductVersion = value; }
		}

		public string CDVersion
		{
			get { return _CDVersion; }
			set { _CDVersion = value; }
		}

		public string CDDescription
		{
			get { return _CDDescription; }
			set { _CDDescription = value; }
		}

		public string AlphaVersion
		{
			get { return _AlphaVersion; }
			set { _AlphaVersion = value; }
		}

		public string MajorMinor
		{
			get { return _MajorMinor; }
			set { _MajorMinor = value; }
		}

		public string CopyrightYears
		{
			get { return _CopyrightYears; }
			set { _CopyrightYears = value; }
		}
        public int AdditionalCopyrights
        {
            get { return _AdditionalCopyrights; }
            set { _AdditionalCopyrights = value; }
        }
        public string CurrentDataFolder
        {
            get { return _CurrentDataFolder; }
            set { _CurrentDataFolder = value; }
        }

        public string DataFolderType
        {
            get { return _DataFolderType; }
            set { _DataFolderType = value; }
        }

        public string SystemFolder
        {
            get { return _SystemFolder; }
            set { _SystemFolder = value; }
        }

        public string SystemMode
        {
            get { return _SystemMode; }
            set { _SystemMode = value; }
        }

        public string RegistrationName
        {
            get { return _RegistrationName; }
            set { _RegistrationName = value; }
        }

        public string ActivationCode
        {
            get { return _ActivationCode; }
            set { _ActivationCode = value; }
        }

        public int UseCount
        {
            get { return _UseCount; }
            set { _UseCount = value; }

        }

        public string ClientNumber
        {
            get { return _ClientNumber; }
            set { _ClientNumber = value; }
        }

        public string LicenseRTFPath
        {
            get { return _LicenseRTFPath; }
            set { _LicenseRTFPath = value; }
        }

        /// <summary>
        /// Sets or clears bit 2 (ShowEOS) in AdditionalCopyrights and leaves the other bits
        /// unchanged.
        /// </summary>
        public void ShowEOSCopyright(bool show)
        {
            if (show)
                _AdditionalCopyrights |= 2;
            else
                _AdditionalCopyrights &= ~2;
        }

        public void ShowTrimbleCopyright(bool show)
        {
            if (show)
                _AdditionalCopyrights |= 8;
            else
                _AdditionalCopyrights &= ~8; 
        }

        public void ShowWintertreeCopyright(bool show)
        {
            if (show)
                _AdditionalCopyrights |= 1;
            else
                _AdditionalCopyrights &= ~1; 
        }

        public void ShowCypressCopyright(bool show)
        {
            if (show) {
                // Can only use Cypress if the product ships the DMCommon.dll which is paid for
                string dmFileFullName = Paths.ResolveUrl(string.Format("tsPath://shared{0}DMCommon.dll", System.IO.Path.DirectorySeparatorChar));
                if (File.Exists(dmFileFullName))
                    _AdditionalCopyrights |= 4;
            } else
            {
                _AdditionalCopyrights &= ~4; 
            }
        }

        public string ApplicationDataFolder
        {
            get { return _ApplicationDataFolder; }
            set { _ApplicationDataFolder = value; }
        }
    #endregion

		#region Interface Functions
        // IGetBitmap
        public IntPtr hBitmapAboutBoxImage
        {
            // Loads the header bitmap from the assembly's embedded resources and returns a GDI
            // HBITMAP. The managed Bitmap is disposed, but the handle stays valid and belongs to
            // the caller, who must release it. On failure it logs the error and returns
            // IntPtr.Zero.
            get
            {
                IntPtr pBitmap = System.IntPtr.Zero;

                try
                {
                    Bitmap bmp = new Bitmap(GetType(), "STO_UI_EULAHeader.bmp");

                    pBitmap = bmp.GetHbitmap();
                    bmp.Dispose();
                }
                catch (Exception)
                {
                    EventLogger.WriteMessage("TSApplicationData", Strings.CouldNotCreateBitmapObject, MessageType.Error);
                    pBitmap = System.IntPtr.Zero;
                }

                return pBitmap;
            }

        }

	    /// <summary>
	    /// The EULA dialog reuses the About box image. Each read creates a new GDI handle that the
	    /// caller owns.
	    /// </summary>
	    public IntPtr hBitmapEULAImage
	    {
            get   { return  this.hBitmapAboutBoxImage;  }
	    }

		// ITSApplicationData

		public string	DialogTitle					{ get { return string.Format(Strings.AboutFormat, ProductName); } }
		public string	WarningText					{ get { return ""; } }
		public bool		ShowSystemInfoButton		{ get { return true; } } 

        /// <summary>
        /// Counts the About box product lines to match the slots that AdjustedProductLineIndex
        /// reaches. Three base lines (0-2), plus 2 for the ShowWintertree slots, plus 3 when
        /// ShowCypress is on, plus one per non-empty folder string. When any folder string is set,
        /// 2 more lines are added. For example, with no flags and only SystemMode set, the count is
        /// 3 + 1 + 2 = 6.
        /// </summary>
        public int NumberOfProductInfoTextLines() 
        {
            int iNumLines   = 3; // copyright + corporate name or suite and product + portions or Version

            if (this.ShowWintertree())
                iNumLines += 2;

            if (this.ShowCypress())
                iNumLines += 3;

            int iNumAddInfo  = _AdditionalInfoLines(); 

            iNumLines += iNumAddInfo;
            if (0 < iNumAddInfo)
                iNumLines += 2;


            return iNumLines;
        }

        /// <summary>
        /// Builds the product line at a caller's position by first mapping it to a fixed slot.
        /// Slots 0-2 are header lines, 3 is blank, 4-5 are the ShowWintertree text and blank, 6-7
        /// are the ShowCypress text and blank, 8 is the additional-information heading, and 9-13
        /// are the folder lines. Any slot outside the switch returns an empty string.
        /// </summary>
        public string ProductInfoTextLine(int index) 
        {
           
            int indexAdjusted = AdjustedProductLineIndex(index);

            switch(indexAdjusted)
            {
                case 0: return string.Format(Strings.SageSoftwareIncAllRightsReservedFormat, '\x00A9', _CopyrightYears);
                case 1: 
                    {
                        if (this.ShowEOS())
                            return string.Format(Strings.ByAllRightsReservedFormat, _EOS_COPYRIGHT_YEARS, _EOS_CORPORATE_NAME);
                        if (this.ShowTrimble())
                            return string.Format(Strings.ByAllRightsReservedFormat, _TRIMBLE_YEARS, _TRIMBLE_NAME);


                        RetrieveVersionInformation();

						// Suite version, then 300 Current Release Edition(CRE) then Applicaton/Module Name
                        return string.Format(Strings.Sage300CRE, this.MajorMinor, this.ProductName);
                    }
                case 2:  
                    { 
                        if (this.ShowEOS() || this.ShowTrimble())
                            return string.Format(Strings.SageSoftwareIncAllRightsReservedFormat, Strings.Portions, this._CopyrightYears);

                        // The parentheses alone are two characters, so a length over 2 means there
                        // is something to show. For example, an empty CDVersion with no
                        // description gives "()" and the plain version line, while CDVersion "12"
                        // gives "Version: X (12)".
                        string alphaCD = (this._CDDescription.Length > 0)
                        ? string.Format("({0}{1} {2})", this._CDVersion, this._AlphaVersion, this._CDDescription)
                        : string.Format("({0})", this._CDVersion);

                        if (2 < alphaCD.Length)
                            return string.Format("Version: {0} {1}", this._ProductVersion, alphaCD);
                        else
                            return string.Format("Version: {0}", this._ProductVersion); 
                    }
                case 3: return "";

                case 4: return string.Format(Strings.ByFormat, _WINTERTREE_PRODUCT_NAME, _WINTERTREE_COPYRIGHT_YEARS, _WINTERTREE_CORPORATE_NAME);
                case 5: return "";

                case 6: return _ABOUT_CYPRESS1;
                case 7: return "";

                case 8:  
                    return ((0 < _AdditionalInfoLines()) ? Strings.AdditionalInformation : "");

                case 9:  
                    return ((0 < this._CurrentDataFolder.Length) ? string.Format(Strings.CurrentDataFolderFormat, _CurrentDataFolder) : "");

                case 10: 
                    return ((0 < this._DataFolderType.Length) ? string.Format(Strings.DataFolderTypeFormat, _DataFolderType) : "");

                case 11:					
                    return ((0 < this._SystemFolder.Length) ? string.Format(Strings.SystemFolderFormat, _SystemFolder) : "");

                case 12: 
                    return ((0 < this._SystemMode.Length) ? string.Format(Strings.SystemModeFormat, _SystemMode) : "");

                case 13: 
                    return ((0 < this._ApplicationDataFolder.Length) ? string.Format(Strings.AppDataFolderFormat, _ApplicationDataFolder) : "");
            }
                    
            return "";
        }

        /// <summary>
        /// Counts the non-empty folder strings, between 0 and 5, by converting each Length &gt; 0
        /// test to 1 or 0.
        /// </summary>
        private int _AdditionalInfoLines()
        {
            int iLines = 0;
            iLines += Convert.ToInt32(_CurrentDataFolder.Length > 0);
            iLines += Convert.ToInt32(_DataFolderType.Length > 0);
            iLines += Convert.ToInt32(_SystemFolder.Length > 0);
            iLines += Convert.ToInt32(_SystemMode.Length > 0);
            iLines += Convert.ToInt32(_ApplicationDataFolder.Length > 0);
            return iLines;
        }

        /// <summary>
        /// Bold applies to slots 0-3, the header lines and the blank line after them, checked after
        /// index adjustment.
        /// </summary>
        public bool ProductInfoTextLineIsBold(int index)
        {
            switch (AdjustedProductLineIndex(index))
            {
                case 0: return true;
                case 1: return true;
                case 2: return true;
                case 3: return true;
            }

            return false;
        }

        /// <summary>
        /// Indents folder slots 9-12 after adjustment. Slot 13, ApplicationDataFolder, is not
        /// indented.
        /// </summary>
        public bool ProductInfoTextLineIsIndented(int index)
        {
            switch (AdjustedProductLineIndex(index))
            {
                case 9: return true;
                case 10: return true;
                case 11: return true;
                case 12: return true;
            }

            return false;
        }

        /// <summary>
        /// Shifts a caller's position past slots that are turned off, testing in rising slot order
        /// so that each shift feeds into the next test. Example with no flags and only SystemMode
        /// set: index 5 goes to 7 (no Wintertree block), then 9 (no Cypress block), then 10, 11 and
        /// 12 as it skips the empty CurrentDataFolder, DataFolderType and SystemFolder, and ends on
        /// the SystemMode line. Slot 13 needs no skip test because it is the last slot.
        /// </summary>
        internal int AdjustedProductLineIndex(int index)
        {
            int adjustedIndex = index;

            // The first test uses the raw index because nothing has shifted yet. Positions 0-3
            // always map to themselves.
            if ((4 <= index) && !ShowWintertree())
                adjustedIndex += 2;

            if ((5 <= adjustedIndex) && !ShowCypress())
                adjustedIndex += 2;

            if ((9 <= adjustedIndex) && (0 == this._CurrentDataFolder.Length))
                adjustedIndex++;

            if ((10 <= adjustedIndex) && (0 == this._DataFolderType.Length))
                adjustedIndex++;

            if ((11 <= adjustedIndex) && (0 == this._SystemFolder.Length))
                adjustedIndex++;

            if ((12 <= adjustedIndex) && (0 == this._SystemMode.Length))
                adjustedIndex++;

            return adjustedIndex;
        }

        /// <summary>
        /// Two base lines (label and registration name). ClientNumber adds one line, and UseCount
        /// adds one more only when ClientNumber is non-empty. For example, ClientNumber "123" with
        /// UseCount 5 gives 4 lines.
        /// </summary>
        public int NumberOfLicenseInfoTextLines() 
        {
            int ret = 2;

            if (this._ClientNumber.Length > 0)
            {
                ret++;
                if (this._UseCount > 0)
                    ret++;
            }

            return ret;
        }

        public string LicenseInfoTextLine(int index) 
        {
            switch (index)
            {
                case 0: return (this._RegistrationName != string.Empty) ? Strings.ProductIsLicensedTo : string.Empty;
                case 1: return this._RegistrationName;
                case 2: return string.Format(Strings.ClientNumberFormat, this._ClientNumber);
                case 3: return string.Format(Strings.MaximumUsesFormat, this._UseCount);
            }

            return "";
        }

        /// <summary>
        /// Only the label line is bold; every other index, including out-of-range ones, returns
        /// false.
        /// </summary>
        public bool LicenseInfoTextLineIsBold(int index) 
        {
            switch (index)
            {
                case 0: return true;
                case 1: return false;
                case 2: return false;
            }

            return false;
        }

        /// <summary>
        /// Only the registration-name line is indented beneath its label.
        /// </summary>
        public bool LicenseInfoTextLineIsIndented(int index)
        {
            switch (index)
            {
                case 0: return false;
                case 1: return true;
            }

            return false;
        }

        public SplashImageEnum SplashImage
        {
            get { return SplashImageEnum.imageLaurel; }
        }

        public int NumberOfVersionTextLines() 
        {
            return 2;
        }

        public string VersionTextLine(int index) 
        {
            switch (index)
            {
                case 0: return this.ProductName;
                case 1:
                    RetrieveVersionInformation();

                    // In Splash Screen truncate the CD Version = CD + " " + description
                    int endCD = CDVersion.IndexOf(" ");
                    // A space at position 0 is not cut, which keeps an empty result from coming
                    // out of a value that starts with a space.
                    if (0 < endCD)
                        CDVersion = CDVersion.Remove(endCD);

                    return (0 < this._CDVersion.Length) ? string.Format(Strings.VersionFormat, CDVersion) : "";
            }

            return "";
        }

        /// <summary>
        /// Matches the slot groups in AdjustedCopyrightLineIndex: 3 base lines, 4 for the ShowEOS
        /// or ShowTrimble block, 4 for ShowWintertree and 6 for ShowCypress. For example, with only
        /// the Cypress bit set the count is 3 + 6 = 9.
        /// </summary>
        public int NumberOfCopyrightTextLines() 
        {
            int iNumLines = 3; // Copyright © 1989 -  1997 + separator + All right reserved

            if (this.ShowEOS() || this.ShowTrimble()) 
                iNumLines += 4;   // portions + corporation + separator + version line (copyright)

            if (this.ShowWintertree())
                iNumLines += 4;

            if (this.ShowCypress())
                iNumLines += 5 + 1;   // cypress copyright text + blank line

            return iNumLines;
        }

        public string CopyrightTextLine(int index) 
        {
            int indexAdjusted = AdjustedCopyrightLineIndex(index);
            switch (indexAdjusted)
            {
                case 0:
                {
                    if (this.ShowEOS())
                        return string.Format(Strings.CopyrightFormat, _EOS_COPYRIGHT_YEARS);

                    return string.Format(Strings.CopyrightFormat, _TRIMBLE_YEARS);
                }
                case 1: 
                {
                    if (this.ShowEOS())
                        return _EOS_CORPORATE_NAME;

                    return _TRIMBLE_NAME;
                }
                case 2: return Strings.AllRightsReserved;
                case 3: return "";

                case 4: 
                     return ((this.ShowEOS() || this.ShowTrimble()) ? string.Format(Strings.SageSoftwareIncAllRightsReservedFormat, Strings.Portions, this._CopyrightYears)
                             : string.Format(Strings.SageCopyright, '\x00A9', this._CopyrightYears));

                case 5: return Strings.SageCopyrightNotice1;
                case 6: return "";
                case 7: return "";
                case 8: return "";
                case 9: return "";
                case 10: return "";
                case 11: return "";
                case 12: return _SPLASH_CYPRESS1;
                case 13: return _SPLASH_CYPRESS2;
                case 14: return _SPLASH_CYPRESS3;
            }
            
            return "";
        }

		/// <summary>
		/// Skips turned-off groups in slot order. Example with only the Cypress bit set: index 3
		/// goes to 7 (no partner block), then 11 (no Wintertree block) and stays there, giving the
		/// blank line before the Cypress text. Index 4 likewise maps to slot 12.
		/// </summary>
		internal int AdjustedCopyrightLineIndex(int index)
		{
			int adjustedIndex = index;

            if (!this.ShowEOS() && !this.ShowTrimble())
                adjustedIndex += 4;

            if ((7 <= adjustedIndex) && !this.ShowWintertree())
                adjustedIndex += 4;

            if ((11 <= adjustedIndex) && !this.ShowCypress())
                adjustedIndex += 5;

            return adjustedIndex;
		}

        /// <summary>
        /// Null tells the caller there is no external image file; the image is chosen through
        /// SplashImage instead.
        /// </summary>
        public string SplashImagePath
        {
            get { return null; }
        }

        #endregion //Interface_Functions
    }
}
