using System;
using System.Resources;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Sage.UI.CommonDialogs;

namespace Sage.Windows.Forms.Controls
{
	/// <summary>
	/// This class is essentially a copy of RichTextBox that also implements
	/// printing capabilities in it to provide complete print and print
	/// preview without requiring outside resources and code.
	/// </summary>
	internal class RichTextBoxWithPrint2 : System.Windows.Forms.RichTextBox
	{
          private string PRINTING_OPTIONS_CATEGORY = Sage.UI.CommonDialogs.Strings.PrintingOptions;
          private string PRINT_MENU_ITEM = Sage.UI.CommonDialogs.Strings.Print;

          /// <summary>
          /// Print bounds arrive in hundredths of an inch and EM_FORMATRANGE wants twips, at 1440
          /// per inch, so the factor is 1440/100. A 100-unit margin becomes 1440 twips.
          /// </summary>
          private const double anInch = 14.4;  // TWIPS -> Inches
          private const int WM_USER = 0x0400;
          private const int EM_FORMATRANGE = WM_USER + 57;
          private ContextMenu _contextMenu;
          private PrintDocument _printDocument;
          private PrintDialog _printDialog;
          private bool _bProvideContextMenu;

          private int _charsPrinted;

          public RichTextBoxWithPrint2()
          {
          }
		[ DllImport( "USER32.dll" ) ]
		private static extern IntPtr SendMessage( IntPtr hWnd, int msg, IntPtr wp, IntPtr lp );

		/// <summary>
		/// Renders characters charFrom up to charTo onto one printed page. It returns the index of
		/// the first character that did not fit, which is where the next page starts.
		/// </summary>
		public int Print( int charFrom, int charTo, PrintPageEventArgs e )
		{
			//Calculate the area to render and print
			RECT rectToPrint;
			rectToPrint.Top    = (int)(e.MarginBounds.Top * anInch);
			rectToPrint.Bottom = (int)(e.MarginBounds.Bottom * anInch);    
			rectToPrint.Left   = (int)(e.MarginBounds.Left * anInch);
			rectToPrint.Right  = (int)(e.MarginBounds.Right * anInch);
                  
			//Calculate the size of the page
			RECT rectPage;
			rectPage.Top    = (int)(e.PageBounds.Top * anInch);
			rectPage.Bottom = (int)(e.PageBounds.Bottom * anInch);
			rectPage.Left   = (int)(e.PageBounds.Left * anInch);
			rectPage.Right  = (int)(e.PageBounds.Right * anInch);

			// The HDC must be released before this Graphics object is used again, because the rich
			// edit control draws on it directly while it is held.
			IntPtr hdc = e.Graphics.GetHdc();

			FORMATRANGE fmtRange;
			fmtRange.chrg.cpMax = charTo;//Indicate character from to character to 
			fmtRange.chrg.cpMin = charFrom; 
			fmtRange.hdc = hdc;                    //Use the same DC for measuring and rendering
			fmtRange.hdcTarget = hdc;              //Point at printer hDC
			fmtRange.rc = rectToPrint;             //Indicate the area on page to print
			fmtRange.rcPage = rectPage;            //Indicate whole size of page

		    IntPtr res = IntPtr.Zero;

			IntPtr wparam = IntPtr.Zero;
			// A nonzero wParam makes EM_FORMATRANGE render the text; zero would only measure it.
			wparam = new IntPtr( 1 );

			IntPtr lparam = IntPtr.Zero;
			// The struct is copied to unmanaged memory because SendMessage takes a raw pointer.
			// SendMessage is synchronous, so the block can be freed as soon as it returns.
			lparam = Marshal.AllocCoTaskMem( Marshal.SizeOf( fmtRange ) );
			Marshal.StructureToPtr( fmtRange, lparam, false );

			res = SendMessage( Handle, EM_FORMATRANGE, wparam, lparam );
			// A null range frees the formatting data that the control cached for this HDC.
			SendMessage( Handle, EM_FORMATRANGE, IntPtr.Zero, IntPtr.Zero );
			Marshal.FreeCoTaskMem( lparam );
			e.Graphics.ReleaseHdc( hdc );

			return res.ToInt32();
		}

		/// <summary>
		/// These three layouts must match the Win32 CHARRANGE, FORMATRANGE and RECT structures
		/// field for field. Reordering any field corrupts the message.
		/// </summary>
		[ StructLayout( LayoutKind.Sequential, CharSet=CharSet.Auto)]
		private struct CHARRANGE
		{
			public int cpMin;         //First character of range (0 for start of doc)
			public int cpMax;           //Last character of range (-1 for end of doc)
		}

		[ StructLayout( LayoutKind.Sequential, CharSet=CharSet.Auto)]
		private struct FORMATRANGE
		{
			public IntPtr hdc;             //Actual DC to draw on
			public IntPtr hdcTarget;       //Target DC for determining text formatting
			public RECT rc;                //Region of the DC to draw to (in twips)
			public RECT rcPage;            //Region of the whole DC (page size) (in twips)
			public CHARRANGE chrg;         //Range of text to draw (see earlier declaration)
		}

		[ StructLayout( LayoutKind.Sequential, CharSet=CharSet.Auto )]
		private struct RECT
		{
			public int Left;
			public int Top;
			public int Right;
			public int Bottom;
		}

		/// <summary>
		/// For displaying Context Menu for Printing
		/// select true otherwise false.
		/// </summary>
		[	Localizable( true ),
		Category( "Printing Options" ),
		Description( "For displaying Context Menu for Printing select true otherwise false." ),
		RefreshProperties( RefreshProperties.All ),
		]
		public bool ProvideContextMenu
		{
			get
			{
				return _bProvideContextMenu;
			}
			set
			{
				_bProvideContextMenu = value;
				// The menu is built only the first time this becomes true while no menu exists.
				// Later assignments neither rebuild nor remove it.
				CreateContextMenu();
			}
		}

		/// <summary>
		/// Creates a Context Menu for Printing options
		/// </summary>
		private void CreateContextMenu()
		{
			if( ProvideContextMenu && _contextMenu == null )
			{
				_contextMenu = new ContextMenu();
				_contextMenu.MenuItems.Clear();
				_contextMenu.MenuItems.Add( new MenuItem( PRINT_MENU_ITEM, new EventHandler( OnPrint ) ) );
				ContextMenu = _contextMenu;
			}
		}

		/// <summary>
		/// Initializes PrintDocument 
		/// </summary>
		private void InitializePrintDocument()
		{
			// Print events are hooked only when the document is created, so repeated prints do not
			// add duplicate handlers.
			if( _printDocument == null )
			{
				_printDocument = new PrintDocument();
				RegisterPrintEvents();
			}
			if( _printDialog == null )
			{
				_printDialog = new PrintDialog();
			}
			_printDialog.Document = _printDocument;
		}

		/// <summary>
		/// Invokes the print dialog box.
		/// </summary>
		private void InvokePrint()
		{
			InitializePrintDocument();
			if( _printDialog != null && _printDialog.ShowDialog() == DialogResult.OK )
			{
				_printDocument.Print();
			}            
		}

		/// <summary>
		/// Register PrintDocument events.
		/// </summary>
		private void RegisterPrintEvents()
		{
			if( _printDocument != null )
			{
				_printDocument.BeginPrint += new PrintEventHandler( OnBeginPrint );
				_printDocument.PrintPage += new PrintPageEventHandler( OnPrintPage );
			}            
		}

		/// <summary>
		/// Unregister PrintDocument events.
		/// </summary>
		private void UnRegisterPrintEvents()
		{
			if( _printDocument != null )
			{
				_printDocument.BeginPrint -= new PrintEventHandler( OnBeginPrint );
				_printDocument.PrintPage -= new PrintPageEventHandler( OnPrintPage );
			}
		}

		/// <summary>
		/// Handles the print event. This will invoke the PrintDialog
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnPrint( object sender, EventArgs e )
		{
			InvokePrint();
		}

		/// <summary>
		/// What we want to do at the start of each print job
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnBeginPrint(object sender, PrintEventArgs e)
		{
			// If we have selected text then print the selection, otherwise print the whole document
			if( SelectionLength > 0 )
			{
				// When text is selected, printing starts at the selection and OnPrintPage stops at
				// its end.
				_charsPrinted = SelectionStart;
			}
			else
			{
				_charsPrinted = 0;
			}
		}

		/// <summary>
		/// Handles PrintPage.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnPrintPage( object sender, PrintPageEventArgs e )
		{
			// charTo is exclusive. A selection starting at 100 with length 50 prints characters
			// 100 up to 150.
			int charTo = SelectionLength > 0 ? SelectionStart + SelectionLength : TextLength;
			// An empty box cancels the job instead of printing a blank page.
			if( charTo <= 0 )
			{
				e.Cancel = true;
				return;
			}

			// Print returns the next unprinted character. With 5000 characters and 2000 fitting on
			// page one, it returns 2000 and another page is requested.
			_charsPrinted = Print( _charsPrinted, charTo, e );

			// do we have more pages to print?
			e.HasMorePages = ( _charsPrinted < charTo );
		}

		/// <summary>
		/// Releases all resources used by this instance.
		/// </summary>
		/// <param name="disposing">
		/// <b>true</b> to dispose of both managed and unmanaged resources,
		/// but only pass <b>true</b> if you are the direct caller of the Dispose
		/// method.  If being called by the garbage collector during finalization
		/// it should be set to <b>false</b>
		/// </param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( _contextMenu != null )
				{
					_contextMenu.MenuItems.Clear();
					_contextMenu.Dispose();
				}
				// Handlers are detached so the print document keeps no reference back to this
				// control.
				UnRegisterPrintEvents();
			}
			base.Dispose( disposing );
		}
	}
}
