/*
 * Modal form that renders an IGetAboutBoxData. The constructor copies the title, brand image,
 * formatted product and license lines, and warning text into controls. It hides the EULA link when
 * the license file does not exist, and hides the System Info button when that was not asked for or
 * msinfo32 cannot be found. The EULA link opens EULADialogWinForm with the same data, and the
 * System Info button finds msinfo32 through the registry and starts it. The form owns the Image it
 * creates from the HBITMAP and disposes it in Dispose.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using Microsoft.Win32;

namespace Sage.UI.CommonDialogs
{
	/// <summary>
	/// Summary description for AboutBoxWinForm.
	/// </summary>
	internal class AboutBoxWinForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.RichTextBox ProductInfoRichTextBox;
		private System.Windows.Forms.RichTextBox LicenseInfoRichTextBox;
		private System.Windows.Forms.PictureBox ProductBrandPictureBox;
		private System.Windows.Forms.RichTextBox WarningRichTextBox;
		private System.Windows.Forms.Button SystemInfoButton;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.LinkLabel EULALinkLabel;
		/// <summary>
		/// Kept after construction because the EULA link handler passes it on to EULADialogWinForm.
		/// </summary>
		private IGetAboutBoxData _data;

		/// <summary>
		/// Layout comes from resources. OKButton is both AcceptButton and CancelButton, so Enter
		/// and Esc both close the form.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutBoxWinForm));
			this.EULALinkLabel = new System.Windows.Forms.LinkLabel();
			this.ProductInfoRichTextBox = new System.Windows.Forms.RichTextBox();
			this.LicenseInfoRichTextBox = new System.Windows.Forms.RichTextBox();
			this.OKButton = new System.Windows.Forms.Button();
			this.WarningRichTextBox = new System.Windows.Forms.RichTextBox();
			this.ProductBrandPictureBox = new System.Windows.Forms.PictureBox();
			this.SystemInfoButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.ProductBrandPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// EULALinkLabel
			// 
			resources.ApplyResources(this.EULALinkLabel, "EULALinkLabel");
			this.EULALinkLabel.Name = "EULALinkLabel";
			this.EULALinkLabel.TabStop = true;
			this.EULALinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.EULALinkLabel_LinkClicked);
			// 
			// ProductInfoRichTextBox
			// 
			this.ProductInfoRichTextBox.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
			resources.ApplyResources(this.ProductInfoRichTextBox, "ProductInfoRichTextBox");
			this.ProductInfoRichTextBox.Name = "ProductInfoRichTextBox";
			this.ProductInfoRichTextBox.ReadOnly = true;
			this.ProductInfoRichTextBox.TabStop = false;
			// 
			// LicenseInfoRichTextBox
			// 
			this.LicenseInfoRichTextBox.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
			resources.ApplyResources(this.LicenseInfoRichTextBox, "LicenseInfoRichTextBox");
			this.LicenseInfoRichTextBox.Name = "LicenseInfoRichTextBox";
			this.LicenseInfoRichTextBox.ReadOnly = true;
			this.LicenseInfoRichTextBox.TabStop = false;
			// 
			// OKButton
			// 
			this.OKButton.BackColor = System.Drawing.SystemColors.Control;
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.OKButton, "OKButton");
			this.OKButton.Name = "OKButton";
			this.OKButton.UseVisualStyleBackColor = false;
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// WarningRichTextBox
			// 
			this.WarningRichTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this.WarningRichTextBox, "WarningRichTextBox");
			this.WarningRichTextBox.Name = "WarningRichTextBox";
			this.WarningRichTextBox.ReadOnly = true;
			this.WarningRichTextBox.TabStop = false;
			// 
			// ProductBrandPictureBox
			// 
			resources.ApplyResources(this.ProductBrandPictureBox, "ProductBrandPictureBox");
			this.ProductBrandPictureBox.Name = "ProductBrandPictureBox";
			this.ProductBrandPictureBox.TabStop = false;
			// 
			// SystemInfoButton
			// 
			this.SystemInfoButton.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.SystemInfoButton, "SystemInfoButton");
			this.SystemInfoButton.Name = "SystemInfoButton";
			this.SystemInfoButton.UseVisualStyleBackColor = false;
			this.SystemInfoButton.Click += new System.EventHandler(this.SystemInfoButton_Click);
			// 
			// AboutBoxWinForm
			// 
			this.AcceptButton = this.OKButton;
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.SystemColors.Window;
			this.CancelButton = this.OKButton;
			this.Controls.Add(this.SystemInfoButton);
			this.Controls.Add(this.ProductBrandPictureBox);
			this.Controls.Add(this.WarningRichTextBox);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.LicenseInfoRichTextBox);
			this.Controls.Add(this.ProductInfoRichTextBox);
			this.Controls.Add(this.EULALinkLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutBoxWinForm";
			this.ShowInTaskbar = false;
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.AboutBox_Paint);
			((System.ComponentModel.ISupportInitialize)(this.ProductBrandPictureBox)).EndInit();
			this.ResumeLayout(false);
		}

		private System.ComponentModel.Container components = null;

		public AboutBoxWinForm( IGetAboutBoxData dataGetter )
		{
			InitializeComponent();

			_data = dataGetter;

			// A zero handle leaves the picture box empty; through AboutBox this cannot happen,
			// since ValidData rejects it.
			if ( _data.hBitmapAboutBoxImage != IntPtr.Zero )
			{
				ProductBrandPictureBox.Image = Image.FromHbitmap( _data.hBitmapAboutBoxImage );
			}

			Text = _data.DialogTitle;

			DisplayProductInfoTextLines();
			DisplayLicenseInfoTextLines();

			string warningText = _data.WarningText;
			if ( warningText.Length == 0 )
			{
				warningText =  Strings.CopyrightNotice1 + Strings.CopyrightNotice2 +
				               Strings.CopyrightNotice3 + Strings.CopyrightNotice4;
			}
			WarningRichTextBox.Text = warningText;

			bool bHaveLicenseDocument = false;
			// Uses the same test as ValidData, so the link is shown exactly when the EULA image
			// was checked.
			if ( _data.LicenseRTFPath.Length > 0 )
			{
				if ( System.IO.File.Exists( _data.LicenseRTFPath ) )
				{
					bHaveLicenseDocument = true;
				}
			}
			if ( !bHaveLicenseDocument )
			{
				EULALinkLabel.Hide();
			}

			// The path is only used as a presence test here; the click handler looks it up again.
			string msinfo32Path = String.Empty;
			bool bShowSystemInfoButton = _data.ShowSystemInfoButton;
			if ( bShowSystemInfoButton )
			{
				// A request for the button is honoured only when the executable is found on disk.
				if ( !GetMsinfo32Path( ref msinfo32Path ) )
				{
					bShowSystemInfoButton = false;
				}
			}
			if ( !bShowSystemInfoButton )
			{
				SystemInfoButton.Hide();
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
				// The picture box does not dispose the copy that Image.FromHbitmap made.
				if (ProductBrandPictureBox.Image != null)
				{
					ProductBrandPictureBox.Image.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Clearing first makes a repeat call rebuild the box instead of appending duplicates.
		/// </summary>
		private void DisplayProductInfoTextLines()
		{
			ProductInfoRichTextBox.Clear();
			for ( int i = 0; i < _data.NumberOfProductInfoTextLines(); i++ )
			{
				AppendTextLine( ProductInfoRichTextBox, _data.ProductInfoTextLine(i),
					            _data.ProductInfoTextLineIsBold(i), _data.ProductInfoTextLineIsIndented(i) );
			}
		}

		private void DisplayLicenseInfoTextLines()
		{
			LicenseInfoRichTextBox.Clear();
			for ( int i = 0; i < _data.NumberOfLicenseInfoTextLines(); i++ )
			{
				AppendTextLine( LicenseInfoRichTextBox, _data.LicenseInfoTextLine(i),
					            _data.LicenseInfoTextLineIsBold(i), _data.LicenseInfoTextLineIsIndented(i) );
			}
		}

		/// <summary>
		/// A newline goes in before each line after text exists, and empty text then returns. So
		/// "A", "", "B" gives "A\n\nB", while empty lines before any text produce nothing.
		/// </summary>
		private void AppendTextLine( RichTextBox textBox, string text, bool bBold, bool bIndented )
		{
			if ( textBox.Text.Length > 0 )		textBox.AppendText( "\n" );		// start a new line if we had data in the rich text box already
			if ( text == String.Empty )			return;

			textBox.AppendText( text );

			// For example, with "A\n" (length 2), appending "BC" gives length 4, so the selection
			// is start 2, length 2. SelectionIndent 10 is in pixels.
			textBox.Select( textBox.TextLength - text.Length, text.Length );	// select text we just added
			// Appended text takes on the formatting of the text before it, so bold and indent are
			// set either way. The family and size of the selected font are kept.
			FontStyle style = bBold ? textBox.SelectionFont.Style | FontStyle.Bold : textBox.SelectionFont.Style & ~FontStyle.Bold;
			textBox.SelectionFont = new Font( textBox.SelectionFont.FontFamily, textBox.SelectionFont.Size, style );
			textBox.SelectionIndent = bIndented ? 10 : 0;
		}

		/// <summary>
		/// A Win32Exception shows its own message; any other failure shows the generic resource
		/// message.
		/// </summary>
		private void SystemInfoButton_Click( object sender, System.EventArgs e )
		{
			string msinfo32Path = String.Empty;
			if ( GetMsinfo32Path( ref msinfo32Path ) )
			{
				//Launch the executable
				try
				{
					Process.Start( msinfo32Path );
				}
				catch ( System.ComponentModel.Win32Exception win32Ex )
				{
					MessageBox.Show( this, win32Ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
				}
				catch ( System.Exception )
				{
					MessageBox.Show( this, Strings.CouldNotStartMSINFOEXE, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
				}
		   }
		}

		/// <summary>
		/// First reads the full path from the Path value of HKLM\Software\Microsoft\Shared
		/// Tools\MSInfo. If that is absent, it combines the MSInfo folder value under Shared Tools
		/// Location with MSInfo32.exe.
		/// </summary>
		public bool GetMsinfo32Path(ref string strPath)
		{
			bool bFound = false;
			strPath = String.Empty;

			object objRegValue;
			RegistryKey regKey = Registry.LocalMachine;
			if(regKey != null)
			{
				regKey = regKey.OpenSubKey("Software\\Microsoft\\Shared Tools\\MSInfo");
				if(regKey != null)
				{
					objRegValue = regKey.GetValue("Path");
					regKey.Close();
				}
				else
				{
					objRegValue = null;
				}


				if(objRegValue == null)
				{
					regKey = Registry.LocalMachine;
					if(regKey != null)
					{
						regKey = regKey.OpenSubKey("Software\\Microsoft\\Shared Tools Location");
					}
					if(regKey != null)
					{
						objRegValue = regKey.GetValue("MSInfo");
						regKey.Close();
						if(objRegValue != null)
						{
							strPath = Path.Combine(objRegValue.ToString(), "MSInfo32.exe");
						}
					}
				}
				else
				{
					strPath = objRegValue.ToString();
				}

				// With neither value found, strPath is still empty and File.Exists("") is false,
				// so the result is false with an empty path.
				if(File.Exists(strPath))
				{
					bFound = true;
				}
				else
				{
					strPath = String.Empty;
					bFound = false;
				}
			}

			return bFound;
		}


		private void OKButton_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// The EULA dialog is modal to this form and disposed right after, which also releases its
		/// picture.
		/// </summary>
		private void EULALinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			EULADialogWinForm EULADialog = new EULADialogWinForm( _data );
			EULADialog.ShowDialog( this );
			EULADialog.Dispose();
		}

		/// <summary>
		/// The separator's coordinates are fixed, so moving controls in the resources needs this
		/// line moved as well.
		/// </summary>
		private void AboutBox_Paint( object sender, System.Windows.Forms.PaintEventArgs args)
		{
			Graphics g = args.Graphics;
			Pen blackPen = new Pen(Color.Black, 2);

                g.DrawLine(blackPen, 14, 350, 561, 350);
			blackPen.Dispose();
		}
	}
}
