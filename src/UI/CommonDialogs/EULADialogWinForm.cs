/*
 * Modal form that shows the license RTF file and the EULA image from IGetAboutBoxData, with a
 * Print button. PrintDialog1 is bound to PrintDocument1, so a confirmed dialog starts a print job.
 * BeginPrint resets charsPrinted, and each PrintPage has RichTextBoxWithPrint2.Print render from
 * that index and return the next unprinted one. Pages continue until that index reaches the text
 * length.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.IO;
using Sage.Windows.Forms.Controls;

namespace Sage.UI.CommonDialogs
{
	/// <summary>
	/// Summary description for EULADialogWinForm.
	/// </summary>
	internal class EULADialogWinForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox ProductBrandPictureBox;
		private System.Windows.Forms.Button OKButton;
		private Sage.Windows.Forms.Controls.RichTextBoxWithPrint2 EULARichTextBox;
		private System.Windows.Forms.Button PrintButton;
		private System.Drawing.Printing.PrintDocument PrintDocument1;
		private System.Windows.Forms.PrintDialog PrintDialog1;
		/// <summary>
		/// Index of the first character not yet printed, shared by BeginPrint and PrintPage.
		/// </summary>
		int charsPrinted;

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EULADialogWinForm));
			this.ProductBrandPictureBox = new System.Windows.Forms.PictureBox();
			this.OKButton = new System.Windows.Forms.Button();
			this.PrintButton = new System.Windows.Forms.Button();
			this.PrintDocument1 = new System.Drawing.Printing.PrintDocument();
			this.PrintDialog1 = new System.Windows.Forms.PrintDialog();
			this.EULARichTextBox = new Sage.Windows.Forms.Controls.RichTextBoxWithPrint2();
			((System.ComponentModel.ISupportInitialize)(this.ProductBrandPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// ProductBrandPictureBox
			// 
			resources.ApplyResources(this.ProductBrandPictureBox, "ProductBrandPictureBox");
			this.ProductBrandPictureBox.Name = "ProductBrandPictureBox";
			this.ProductBrandPictureBox.TabStop = false;
			// 
			// OKButton
			// 
			this.OKButton.BackColor = System.Drawing.SystemColors.Control;
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.OKButton, "OKButton");
			this.OKButton.Name = "OKButton";
			this.OKButton.UseVisualStyleBackColor = false;
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// PrintButton
			// 
			this.PrintButton.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.PrintButton, "PrintButton");
			this.PrintButton.Name = "PrintButton";
			this.PrintButton.UseVisualStyleBackColor = false;
			this.PrintButton.Click += new System.EventHandler(this.PrintButton_Click);
			// 
			// PrintDocument1
			// 
			this.PrintDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.PrintDocument1_PrintPage);
			this.PrintDocument1.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.PrintDocument1_BeginPrint);
			// 
			// PrintDialog1
			// 
			this.PrintDialog1.Document = this.PrintDocument1;
			// 
			// EULARichTextBox
			// 
			this.EULARichTextBox.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
			resources.ApplyResources(this.EULARichTextBox, "EULARichTextBox");
			this.EULARichTextBox.Name = "EULARichTextBox";
			this.EULARichTextBox.ReadOnly = true;
			// 
			// EULADialogWinForm
			// 
			this.AcceptButton = this.OKButton;
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.SystemColors.Window;
			this.CancelButton = this.OKButton;
			this.Controls.Add(this.EULARichTextBox);
			this.Controls.Add(this.PrintButton);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.ProductBrandPictureBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EULADialogWinForm";
			this.ShowInTaskbar = false;
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.EULADialog_Paint);
			((System.ComponentModel.ISupportInitialize)(this.ProductBrandPictureBox)).EndInit();
			this.ResumeLayout(false);
		}

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// An empty path leaves the box blank, and only an IOException from loading is replaced by
		/// the not-found message.
		/// </summary>
		public EULADialogWinForm( IGetAboutBoxData dataGetter )
		{
			InitializeComponent();

			if ( dataGetter.hBitmapEULAImage != IntPtr.Zero )
			{
				ProductBrandPictureBox.Image = Image.FromHbitmap( dataGetter.hBitmapEULAImage );
			}

			if ( dataGetter.LicenseRTFPath != String.Empty )
			{
				try
				{
					EULARichTextBox.LoadFile( dataGetter.LicenseRTFPath );
				}
				catch ( IOException )
				{
					EULARichTextBox.Text = Strings.LicenseFileNotFound;
				}
			}
		}

		private void OKButton_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void PrintButton_Click(object sender, System.EventArgs e)
		{
			// Nothing prints unless the user confirms the print dialog.
			if ( PrintDialog1.ShowDialog() == DialogResult.OK )
			{
				PrintDocument1.Print();
			}
		}

		/// <summary>
		/// What we want to do at the start of each print job: start from the first character.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void PrintDocument1_BeginPrint(object sender, PrintEventArgs e)
		{
			// Resetting per job makes a second print start from the top again. With 5000
			// characters and page one ending at 3000, page two starts at 3000, and HasMorePages
			// stays true until the returned index reaches 5000.
			charsPrinted = 0;
		 }


		/// <summary>
		/// Here we perform the actual painting of the page to be printed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void PrintDocument1_PrintPage(object sender, PrintPageEventArgs e)
		{
			// rich text box handles pagination for us:

			charsPrinted = EULARichTextBox.Print(charsPrinted, EULARichTextBox.TextLength, e);

			// do we have more pages to print?
			e.HasMorePages = (charsPrinted < EULARichTextBox.TextLength);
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

		private void EULADialog_Paint( object sender, System.Windows.Forms.PaintEventArgs args)
		{
			Graphics g = args.Graphics;
			Pen blackPen = new Pen(Color.Black, 2);
			// Fixed coordinates, 40 pixels lower than the about box's separator, matching this
			// form's taller layout.
			g.DrawLine( blackPen, 14, 390, 561, 390 );
			blackPen.Dispose();
		}
	}
}
