/*
 * Fills a Word reconciliation template with taxpayer details and paired GSTR-1 and GSTR-3B totals,
 * then shows the result as a PDF. PreviewGstr1ReconcilationWithGSTR3B loads the template into the
 * shared document field, calls PopulateDetail to write each value at its named bookmark, converts
 * the document, saves it and opens it. PopulateDetail reads the field, so the template must be
 * assigned before it is called. ProgressControlPanel carries the busy flag and status text
 * throughout.
 */
using Syncfusion.DocIO.DLS;
using Syncfusion.DocIO;
using Syncfusion.DocToPDFConverter;
using System;
using System.IO;
using EvviTo.API;
using EvviTo;
using System.Windows;
using System.Diagnostics;
using Syncfusion.Licensing;
using EvviTo.Controls;
using Syncfusion.Pdf;
using System.ComponentModel;
using Brushes = System.Windows.Media.Brushes;
using System.Windows.Media;
using System.Threading.Tasks;
using Syncfusion.XlsIO;
using Syncfusion.UI.Xaml.Grid.Converter;
using System.Data.SqlClient;
using static EvviTo.Controls.Model;
using Syncfusion.Windows.Tools.Controls;

namespace EvviTo
{
    public partial class ReconcilationReportViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// Returns void, so callers cannot await it or see its errors; failures are reported only
        /// through the logger and the progress panel.
        /// </summary>
        public async void PreviewGstr1ReconcilationWithGSTR3B()
        {   
            // Marks the panel busy and clears the previous status and action text before any work
            // starts.
            ProgressControlPanel.inProgress = true;
            ProgressControlPanel.dbLastAction = "";
            ProgressControlPanel.apiLastAction = "";
            ProgressControlPanel.progressText = "";
            try
            {
                Logger.Info("Start PreviewGstr1ReconcilationWithGSTR3B");
                // The template path is relative to the process working directory, so the preview
                // depends on where the application was started.
                WordDocument document = new WordDocument("Templates" + Path.DirectorySeparatorChar + "Reconcile.docx", FormatType.Docx);
                // Stored in the field because PopulateDetail takes no parameters and fills
                // whatever document this field holds.
                this.document = document;
                ProgressControlPanel.progressText = "Populating Data to Template for Preview...";
                // The short delay yields to the UI thread, so the new status text can render
                // before the synchronous fill blocks it.
                await Task.Delay(10);
                PopulateDetail();

                //Preview Report
                DocToPDFConverter converter = new DocToPDFConverter();
                ProgressControlPanel.progressText = "Converting Document to PDF for Preview...";
                await Task.Delay(10);
                // Conversion reads the document as PopulateDetail left it, with all bookmark
                // values already inserted.
                PdfDocument pdfDocument = converter.ConvertToPDF(document);
                // The fixed file name in the working directory is overwritten by every preview.
                pdfDocument.Save("Reconcile.pdf");
                pdfDocument.Close();
                ProcessStartInfo info = new ProcessStartInfo("Reconcile.pdf");
                // Starting a process with a file name opens the PDF in the application registered
                // for that file type.
                Process.Start(info);
                Logger.Info("End PreviewGstr1ReconcilationWithGSTR3B");
            }
            catch (Exception ex)
            {
                // Logs the exception and passes the progress panel, so errors from any step,
                // including a rethrow from PopulateDetail, end here.
                Logger.DBError(ex,ProgressControlPanel);                
            }
            // Runs after both success and a caught failure, so the panel is cleared and the busy
            // flag dropped either way.
            ProgressControlPanel.progressText = "";
            ProgressControlPanel.inProgress = false;
        }

        /// <summary>
        /// Moves one BookmarksNavigator from bookmark to bookmark and inserts text at each; the
        /// template must contain every bookmark named below.
        /// </summary>
        private void PopulateDetail()
        {
            try
            {
                WordDocument document = this.document;
                // A single navigator is reused, and each MoveToBookmark repositions it before the
                // next InsertText.
                BookmarksNavigator bookmarksNavigator = new BookmarksNavigator(document);
                bookmarksNavigator.MoveToBookmark("GSTIN");
                bookmarksNavigator.InsertText(FormInfo.GSTIN);

                bookmarksNavigator.MoveToBookmark("TaxPayerName");
                bookmarksNavigator.InsertText(FormInfo.TaxPayerName);

                bookmarksNavigator.MoveToBookmark("TradeName");
                bookmarksNavigator.InsertText(FormInfo.TradeName);

                bookmarksNavigator.MoveToBookmark("FY");
                // The financial year and every amount below are written with their default
                // ToString formatting, with no number format or rounding applied here.
                bookmarksNavigator.InsertText(SelectedFY.ToString());

                bookmarksNavigator.MoveToBookmark("txtGSTR1OutTaxableValue");
                bookmarksNavigator.InsertText(GSTR1OutTaxableValue.ToString());

                bookmarksNavigator.MoveToBookmark("txtGSTR1OutIGSTAmt");
                bookmarksNavigator.InsertText(GSTR1OutIGSTAmt.ToString());

                bookmarksNavigator.MoveToBookmark("txtGSTR1OutCGSTAmt");
                bookmarksNavigator.InsertText(GSTR1OutCGSTAmt.ToString());

                bookmarksNavigator.MoveToBookmark("txtGSTR1OutSGSTAmt");
                bookmarksNavigator.InsertText(GSTR1OutSGSTAmt.ToString());

                bookmarksNavigator.MoveToBookmark("txtGSTR1OutInvCessAmt");
                bookmarksNavigator.InsertText(GSTR1OutInvCessAmt.ToString());

                bookmarksNavigator.MoveToBookmark("txtGSTR1ZeroTaxableValue");
                bookmarksNavigator.InsertText(GSTR1ZeroTaxableValue.ToString());

                bookmarksNavigator.MoveToBookmark("txtGSTR1ZeroIGSTAmt");
                bookmarksNavigator.InsertText(GSTR1ZeroIGSTAmt.ToString());

                bookmarksNavigator.MoveToBookmark("txtGSTR1ZeroInvCessAmt");
                bookmarksNavigator.InsertText(GSTR1ZeroInvCessAmt.ToString());

                bookmarksNavigator.MoveToBookmark("txtGSTR1NilTaxableValue");
                bookmarksNavigator.InsertText(GSTR1NilTaxableValue.ToString());

                bookmarksNavigator.MoveToBookmark("txtGSTR1NonGSTTaxableValue");
                bookmarksNavigator.InsertText(GSTR1NonGSTTaxableValue.ToString());

                // The GSTR-3B bookmarks repeat the GSTR-1 categories in the same order, so
                // matching figures appear side by side in the template.
                bookmarksNavigator.MoveToBookmark("txtGSTR3BOutTaxableValue");
                bookmarksNavigator.InsertText(GSTR3BOutTaxableValue.ToString());

                bookmarksNavigator.MoveToBookmark("txtGSTR3BOutIGSTAmt");
                bookmarksNavigator.InsertText(GSTR3BOutIGSTAmt.ToString());

                bookmarksNavigator.MoveToBookmark("txtGSTR3BOutCGSTAmt");
                bookmarksNavigator.InsertText(GSTR3BOutCGSTAmt.ToString());

                bookmarksNavigator.MoveToBookmark("txtGSTR3BOutSGSTAmt");
                bookmarksNavigator.InsertText(GSTR3BOutSGSTAmt.ToString());

                bookmarksNavigator.MoveToBookmark("txtGSTR3BOutInvCessAmt");
                bookmarksNavigator.InsertText(GSTR3BOutInvCessAmt.ToString());

                bookmarksNavigator.MoveToBookmark("txtGSTR3BZeroTaxableValue");
                bookmarksNavigator.InsertText(GSTR3BZeroTaxableValue.ToString());

                bookmarksNavigator.MoveToBookmark("txtGSTR3BZeroIGSTAmt");
                bookmarksNavigator.InsertText(GSTR3BZeroIGSTAmt.ToString());

                bookmarksNavigator.MoveToBookmark("txtGSTR3BZeroInvCessAmt");
                bookmarksNavigator.InsertText(GSTR3BZeroInvCessAmt.ToString());

                bookmarksNavigator.MoveToBookmark("txtGSTR3BNilTaxableValue");
                bookmarksNavigator.InsertText(GSTR3BNilTaxableValue.ToString());

                bookmarksNavigator.MoveToBookmark("txtGSTR3BNonGSTTaxableValue");
                bookmarksNavigator.InsertText(GSTR3BNonGSTTaxableValue.ToString());
            }
            catch (Exception ex)
            {
                // A failure is logged here and rethrown, so the caller does not convert or open
                // a document that may be only partly filled.
                Logger.Error(ex);
                throw;
            }
        }
    }
}
