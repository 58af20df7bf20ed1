/*
 * Settings that the product writes into TSApplicationData, which then composes the About box and
 * splash lines itself. The tests show these values are combined with the product manifest, looked
 * up by the suite and product. The Show methods switch optional third-party notices on or off.
 */
using System;
using System.Runtime.InteropServices;

namespace Sage.UI.CommonDialogs
{
	/// <summary>
	/// What the product sets so that TSApplicationData can compose its About box and splash
	/// screen.
	/// </summary>
	[Guid("A018434D-FAC9-4DE4-A978-40A3A0EBE200")]
	[ComVisible(true)]
	public interface ITSApplicationData
	{
		string ProductName { get; set; }
		string ProductId { get; set; }
		string SuiteVersion { get; set; }
		string ProductVersion { get; set; }
		string CDVersion { get; set; }
		string CDDescription { get; set; }
		string AlphaVersion { get; set; }
		string MajorMinor { get; set; }
		string CopyrightYears { get; set; }
		/// <summary>
		/// Bit set of optional notices; the tests show each Show method setting or clearing a
		/// single bit here.
		/// </summary>
		int AdditionalCopyrights { get; set; }
		string CurrentDataFolder { get; set; }
		string DataFolderType { get; set; }
		string SystemFolder { get; set; }
		string SystemMode { get; set; }
		string RegistrationName { get; set; }
		string ActivationCode { get; set; }
		int UseCount { get; set; }
		string ClientNumber { get; set; }
		string LicenseRTFPath { get; set; }
		string ApplicationDataFolder { get; set; }

		void ShowEOSCopyright( bool show );
		void ShowTrimbleCopyright( bool show );
		void ShowWintertreeCopyright( bool show );
		void ShowCypressCopyright( bool show );
	}
}
