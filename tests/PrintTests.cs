/*
 * Reaches the private print documents by reflection and prints them through a preview controller,
 * so no printer is needed. The page counts show whether all the text or only a selection was
 * printed.
 */
using System;
using System.Drawing.Printing;
using System.Reflection;
using Sage.Windows.Forms.Controls;
using Xunit;

namespace Sage.UI.CommonDialogs.Tests
{
	/// <summary>
	/// Prints as the viewer's Print button and the text box's Print menu do after OK in the print
	/// dialog, into a print preview whose pages are counted.
	/// </summary>
	public class PrintTests
	{
		private static PrintDocument Document( object owner, string field )
		{
			// GetField returns null for an unknown name, and the call then throws, so renaming the
			// field breaks these tests.
			return (PrintDocument)owner.GetType().GetField( field, BindingFlags.NonPublic | BindingFlags.Instance ).GetValue( owner );
		}

		private static PrintDocument ContextMenuDocument( RichTextBoxWithPrint2 textBox )
		{
			// The private method fills the field, so it must run before the read; calling it again
			// after a new selection rebuilds the document for that selection.
			typeof( RichTextBoxWithPrint2 ).GetMethod( "InitializePrintDocument", BindingFlags.NonPublic | BindingFlags.Instance ).Invoke( textBox, null );
			return Document( textBox, "_printDocument" );
		}

		private static int PagesPrinted( PrintDocument document )
		{
			PreviewPrintController preview = new PreviewPrintController();
			document.PrintController = preview;
			document.Print();
			// Each printed page adds one preview page info.
			return preview.GetPreviewPageInfo().Length;
		}

		[Fact]
		public void LongLicencePrintsOnSeveralPagesAndASelectionOnlyItself()
		{
			using ( EULADialogWinForm viewer = new EULADialogWinForm( FormTests.Data( FormTests.LicenceFile( new string( 'x', 10000 ) ) ) ) )
			{
				RichTextBoxWithPrint2 textBox = (RichTextBoxWithPrint2)viewer.Controls["EULARichTextBox"];
				Assert.NotNull( textBox.ContextMenu );

				int pages = PagesPrinted( Document( viewer, "PrintDocument1" ) );
				Assert.True( pages > 1 );
				Assert.Equal( pages, PagesPrinted( ContextMenuDocument( textBox ) ) );

				textBox.Select( 9990, 5 );
				// Five characters near the end of the 10000 fit on one page.
				Assert.Equal( 1, PagesPrinted( ContextMenuDocument( textBox ) ) );
			}
		}

		[Fact]
		public void EmptyTextCancelsTheJob()
		{
			using ( RichTextBoxWithPrint2 textBox = new RichTextBoxWithPrint2() )
			{
				bool canceled = false;
				PrintDocument document = ContextMenuDocument( textBox );
				// Subscribed after the control's own handler, so it runs second and sees the
				// Cancel value that handler set.
				document.PrintPage += ( sender, e ) => canceled = e.Cancel;
				PagesPrinted( document );
				Assert.True( canceled );
			}
		}
	}
}
