/*
 * Builds and opens a PDF summary of the GSTR-9 return, and fetches Table 8A details, from two
 * button handlers on the upload control. The summary handler loads a Word template, fills its
 * bookmarks with session values (FY, GSTIN, names) and with the text of every Saved and Download
 * summary text box, converts the result to PDF, saves it under the application's "PDF Files"
 * folder and opens it. The Table 8A handler awaits GetGstr9Table8ADetailsFullDataAsync and stores
 * the returned TxnOutcome in ProgressPanel.apiLastAction. Both handlers check licensing before
 * doing any work and raise a progress flag that is lowered after their try/catch, so failures also
 * clear it.
 */
using Syncfusion.DocIO;
using Syncfusion.DocIO.DLS;
using Syncfusion.DocToPDFConverter;
using Syncfusion.Pdf;
using System;
using System.Windows;

using System.Windows.Controls;
using System.ComponentModel;


using EvviTo.API;
using EvviTo.Core;


using static EvviTo.Controls.Shared;


using System.Diagnostics;
using static EvviTo.Core.Gstr9;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9Upload.xaml
    /// </summary>
    public partial class GSTR9Upload : ApiUCBase
    {
        /// <summary>
        /// Produces the summary PDF on click; the license gate, template fill, PDF conversion and
        /// file opening all run inside one try block, so any failure is logged and the progress
        /// flag is still reset afterwards.
        /// </summary>
        private void btnPreviewSummary_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The renewal check only applies when a session exists and reports an
                // already-licensed user: a null GstSession makes the ?. yield null, ?? turns it
                // into false, and the LicenseVersion test is skipped entirely.
                if (GstSession?.AlreadyLicenseUser ?? false)
                {
                    if (!LicenseVersion)
                    {
                        MessageBox.Show($"Your Renewal is due for F.Y.{FY}. Contact Sample Vendor Support - 0000-0000000");
                        // Returning here happens before ProgressPanel.inProgress is raised, so
                        // there is no progress state to undo on this path.
                        return;
                    }
                }



                // Raised before the template is opened and lowered after the try/catch, so the
                // panel shows progress for the whole fill, conversion and save, whether it
                // succeeds or throws.
                ProgressPanel.inProgress = true;
                // The template path is relative, so it is resolved against the process's current
                // working directory rather than AppDomain.CurrentDomain.BaseDirectory, which the
                // output path below uses; a missing template throws into the catch.
                WordDocument docx = new WordDocument(@"Templates\GSTR9Summary.docx", FormatType.Docx);
                
               
                // Every field below is written by a MoveToBookmark followed by InsertText, which
                // writes at the bookmark just selected; the pair order matters, since InsertText
                // alone would write at whatever bookmark was selected last.
                BookmarksNavigator Wb = new BookmarksNavigator(docx);
                /*  Step1 - Personal info fill start  */               
                
                Wb.MoveToBookmark("FY1");
                // Financial year is inserted as the raw string held in FY, with no reformatting.
                Wb.InsertText(FY);
                Wb.MoveToBookmark("GSTIN");
                Wb.InsertText(GSTIN);
                Wb.MoveToBookmark("legalname");
                Wb.InsertText(TaxPayerName);
                Wb.MoveToBookmark("tradename");
                // Trade name is optional: when it is null or empty the bookmark is selected but
                // left blank, while every other field is inserted unconditionally.
                if (!string.IsNullOrEmpty(TradeName))
                {
                    Wb.InsertText(TradeName);
                }

                Wb.MoveToBookmark("txtFormDate");
                // Stamps the generation time, not a filing date, as two-digit day, two-digit month
                // and four-digit year separated by slashes.
                Wb.InsertText(System.DateTime.Now.ToString("dd/MM/yyyy"));


                /*  Step1 - Personal info fill end  */


                /*  Table4_Summary_SavedData  */

                Wb.MoveToBookmark("txtSumm4SavedTaxableValue");
                // The Saved column values are copied from each text box's Text verbatim with no
                // parsing, rounding or validation, so the PDF shows exactly what the screen shows,
                // including blanks.
                Wb.InsertText(txtSumm4SavedTaxableValue.Text);
                Wb.MoveToBookmark("txtSumm4SavedCgst");
                Wb.InsertText(txtSumm4SavedCgst.Text);
                Wb.MoveToBookmark("txtSumm4SavedSgst");
                Wb.InsertText(txtSumm4SavedSgst.Text);
                Wb.MoveToBookmark("txtSumm4SavedIgst");
                Wb.InsertText(txtSumm4SavedIgst.Text);
                Wb.MoveToBookmark("txtSumm4SavedCess");
                Wb.InsertText(txtSumm4SavedCess.Text);

                // Table 5 contributes only a taxable value in this summary; it has no tax-head
                // bookmarks.
                Wb.MoveToBookmark("txtSumm5SavedTaxableValue");
                Wb.InsertText(txtSumm5SavedTaxableValue.Text);

                // Tables 6, 7 and 8 carry only the four tax heads (CGST, SGST, IGST, Cess) and no
                // taxable value.
                Wb.MoveToBookmark("txtSumm6SavedCgst");
                Wb.InsertText(txtSumm6SavedCgst.Text);
                Wb.MoveToBookmark("txtSumm6SavedSgst");
                Wb.InsertText(txtSumm6SavedSgst.Text);
                Wb.MoveToBookmark("txtSumm6SavedIgst");
                Wb.InsertText(txtSumm6SavedIgst.Text);
                Wb.MoveToBookmark("txtSumm6SavedCess");
                Wb.InsertText(txtSumm6SavedCess.Text);

                Wb.MoveToBookmark("txtSumm7SavedCgst");
                Wb.InsertText(txtSumm7SavedCgst.Text);
                Wb.MoveToBookmark("txtSumm7SavedSgst");
                Wb.InsertText(txtSumm7SavedSgst.Text);
                Wb.MoveToBookmark("txtSumm7SavedIgst");
                Wb.InsertText(txtSumm7SavedIgst.Text);
                Wb.MoveToBookmark("txtSumm7SavedCess");
                Wb.InsertText(txtSumm7SavedCess.Text);

                Wb.MoveToBookmark("txtSumm8SavedCgst");
                Wb.InsertText(txtSumm8SavedCgst.Text);
                Wb.MoveToBookmark("txtSumm8SavedSgst");
                Wb.InsertText(txtSumm8SavedSgst.Text);
                Wb.MoveToBookmark("txtSumm8SavedIgst");
                Wb.InsertText(txtSumm8SavedIgst.Text);
                Wb.MoveToBookmark("txtSumm8SavedCess");
                Wb.InsertText(txtSumm8SavedCess.Text);

                /*  Table9_Summary_SavedData   */

                Wb.MoveToBookmark("txtSumm9SavedTaxPayable");
                // Table 9 is reported as tax payable and its split into cash and ITC payment
                // rather than per tax head.
                Wb.InsertText(txtSumm9SavedTaxPayable.Text);
                Wb.MoveToBookmark("txtSumm9SavedTaxPaidByCash");
                Wb.InsertText(txtSumm9SavedTaxPaidByCash.Text);
                Wb.MoveToBookmark("txtSumm9SavedTaxPaidByITC");
                Wb.InsertText(txtSumm9SavedTaxPaidByITC.Text);

               /*  Table10_Summary_SavedData   */

                Wb.MoveToBookmark("txtSumm10SavedTaxableValue");
                // Table 10 follows the same five-value layout as Table 4: taxable value plus the
                // four tax heads.
                Wb.InsertText(txtSumm10SavedTaxableValue.Text);
                Wb.MoveToBookmark("txtSumm10SavedCgst");
                Wb.InsertText(txtSumm10SavedCgst.Text);
                Wb.MoveToBookmark("txtSumm10SavedSgst");
                Wb.InsertText(txtSumm10SavedSgst.Text);
                Wb.MoveToBookmark("txtSumm10SavedIgst");
                Wb.InsertText(txtSumm10SavedIgst.Text);
                Wb.MoveToBookmark("txtSumm10SavedCess");
                Wb.InsertText(txtSumm10SavedCess.Text);

               /*  Table14_Summary_SavedData   */

                Wb.MoveToBookmark("txtSumm14SavedTaxableValue");
                // Table 14 has just two values, taxable value and tax paid.
                Wb.InsertText(txtSumm14SavedTaxableValue.Text);
                Wb.MoveToBookmark("txtSumm14SavedTaxPaid");
                Wb.InsertText(txtSumm14SavedTaxPaid.Text);

               /*  Table15_Summary_SavedData   */

                Wb.MoveToBookmark("txtSumm15SavedRfdClaimed");
                // Table 15 is split into a refund group of four values and, below, a demand group
                // of three.
                Wb.InsertText(txtSumm15SavedRfdClaimed.Text);
                Wb.MoveToBookmark("txtSumm15SavedRfdSactioned");
                Wb.InsertText(txtSumm15SavedRfdSactioned.Text);
                Wb.MoveToBookmark("txtSumm15SavedRfdRejected");
                Wb.InsertText(txtSumm15SavedRfdRejected.Text);
                Wb.MoveToBookmark("txtSumm15SavedRfdPending");
                Wb.InsertText(txtSumm15SavedRfdPending.Text);


                // Demand group of Table 15: tax demanded, paid and pending.
                Wb.MoveToBookmark("txtSumm15SavedDmdOfTax");
                Wb.InsertText(txtSumm15SavedDmdOfTax.Text);
                Wb.MoveToBookmark("txtSumm15SavedDmdPaid");
                Wb.InsertText(txtSumm15SavedDmdPaid.Text);
                Wb.MoveToBookmark("txtSumm15SavedDmdPending");
                Wb.InsertText(txtSumm15SavedDmdPending.Text);

                /*  Table16_Summary_SavedData   */

                Wb.MoveToBookmark("txtSumm16SavedTaxableValue");
                // Table 16 again uses taxable value plus the four tax heads.
                Wb.InsertText(txtSumm16SavedTaxableValue.Text);
                Wb.MoveToBookmark("txtSumm16SavedCgst");
                Wb.InsertText(txtSumm16SavedCgst.Text);
                Wb.MoveToBookmark("txtSumm16SavedSgst");
                Wb.InsertText(txtSumm16SavedSgst.Text);
                Wb.MoveToBookmark("txtSumm16SavedIgst");
                Wb.InsertText(txtSumm16SavedIgst.Text);
                Wb.MoveToBookmark("txtSumm16SavedCess");
                Wb.InsertText(txtSumm16SavedCess.Text);

               /*  Table17_Summary_SavedData   */

                Wb.MoveToBookmark("txtSumm17SavedNoOfRecords");
                // Tables 17 and 18 add a record count ahead of the taxable value and tax heads;
                // the count is inserted as text like every other field.
                Wb.InsertText(txtSumm17SavedNoOfRecords.Text);
                Wb.MoveToBookmark("txtSumm17SavedTaxableValue");
                Wb.InsertText(txtSumm17SavedTaxableValue.Text);
                Wb.MoveToBookmark("txtSumm17SavedCgst");
                Wb.InsertText(txtSumm17SavedCgst.Text);
                Wb.MoveToBookmark("txtSumm17SavedSgst");
                Wb.InsertText(txtSumm17SavedSgst.Text);
                Wb.MoveToBookmark("txtSumm17SavedIgst");
                Wb.InsertText(txtSumm17SavedIgst.Text);
                Wb.MoveToBookmark("txtSumm17SavedCess");
                Wb.InsertText(txtSumm17SavedCess.Text);

                /*  Table18_Summary_SavedData   */

                Wb.MoveToBookmark("txtSumm18SavedNoOfRecords");
                // Table 18 has the same six fields as Table 17.
                Wb.InsertText(txtSumm18SavedNoOfRecords.Text);
                Wb.MoveToBookmark("txtSumm18SavedTaxableValue");
                Wb.InsertText(txtSumm18SavedTaxableValue.Text);
                Wb.MoveToBookmark("txtSumm18SavedCgst");
                Wb.InsertText(txtSumm18SavedCgst.Text);
                Wb.MoveToBookmark("txtSumm18SavedSgst");
                Wb.InsertText(txtSumm18SavedSgst.Text);
                Wb.MoveToBookmark("txtSumm18SavedIgst");
                Wb.InsertText(txtSumm18SavedIgst.Text);
                Wb.MoveToBookmark("txtSumm18SavedCess");
                Wb.InsertText(txtSumm18SavedCess.Text);



              

                /*  Table4_Summary_API_UploadData  */


                Wb.MoveToBookmark("txtSumm4DownloadTaxableValue");
                // The Download section mirrors the Saved section bookmark for bookmark, swapping
                // "Saved" for "Download" in both bookmark and text box names; adding a field means
                // adding a bookmark and text box for each of the two columns.
                Wb.InsertText(txtSumm4DownloadTaxableValue.Text);
                Wb.MoveToBookmark("txtSumm4DownloadCgst");
                Wb.InsertText(txtSumm4DownloadCgst.Text);
                Wb.MoveToBookmark("txtSumm4DownloadSgst");
                Wb.InsertText(txtSumm4DownloadSgst.Text);
                Wb.MoveToBookmark("txtSumm4DownloadIgst");
                Wb.InsertText(txtSumm4DownloadIgst.Text);
                Wb.MoveToBookmark("txtSumm4DownloadCess");
                Wb.InsertText(txtSumm4DownloadCess.Text);

                Wb.MoveToBookmark("txtSumm5DownloadTaxableValue");
                // Table 5 again has only the taxable value in the Download column.
                Wb.InsertText(txtSumm5DownloadTaxableValue.Text);

                Wb.MoveToBookmark("txtSumm6DownloadCgst");
                Wb.InsertText(txtSumm6DownloadCgst.Text);
                Wb.MoveToBookmark("txtSumm6DownloadSgst");
                Wb.InsertText(txtSumm6DownloadSgst.Text);
                Wb.MoveToBookmark("txtSumm6DownloadIgst");
                Wb.InsertText(txtSumm6DownloadIgst.Text);
                Wb.MoveToBookmark("txtSumm6DownloadCess");
                Wb.InsertText(txtSumm6DownloadCess.Text);

                Wb.MoveToBookmark("txtSumm7DownloadCgst");
                Wb.InsertText(txtSumm7DownloadCgst.Text);
                Wb.MoveToBookmark("txtSumm7DownloadSgst");
                Wb.InsertText(txtSumm7DownloadSgst.Text);
                Wb.MoveToBookmark("txtSumm7DownloadIgst");
                Wb.InsertText(txtSumm7DownloadIgst.Text);
                Wb.MoveToBookmark("txtSumm7DownloadCess");
                Wb.InsertText(txtSumm7DownloadCess.Text);

                Wb.MoveToBookmark("txtSumm8DownloadCgst");
                Wb.InsertText(txtSumm8DownloadCgst.Text);
                Wb.MoveToBookmark("txtSumm8DownloadSgst");
                Wb.InsertText(txtSumm8DownloadSgst.Text);
                Wb.MoveToBookmark("txtSumm8DownloadIgst");
                Wb.InsertText(txtSumm8DownloadIgst.Text);
                Wb.MoveToBookmark("txtSumm8DownloadCess");
                Wb.InsertText(txtSumm8DownloadCess.Text);

                /*  Table9_Summary_API_UploadData   */

                Wb.MoveToBookmark("txtSumm9DownloadTaxPayable");
                // Table 9 Download values use the same payable, cash and ITC split as the Saved
                // column.
                Wb.InsertText(txtSumm9DownloadTaxPayable.Text);
                Wb.MoveToBookmark("txtSumm9DownloadTaxPaidByCash");
                Wb.InsertText(txtSumm9DownloadTaxPaidByCash.Text);
                Wb.MoveToBookmark("txtSumm9DownloadTaxPaidByITC");
                Wb.InsertText(txtSumm9DownloadTaxPaidByITC.Text);

                /*  Table10_Summary_API_UploadData   */

                Wb.MoveToBookmark("txtSumm10DownloadTaxableValue");
                Wb.InsertText(txtSumm10DownloadTaxableValue.Text);
                Wb.MoveToBookmark("txtSumm10DownloadCgst");
                Wb.InsertText(txtSumm10DownloadCgst.Text);
                Wb.MoveToBookmark("txtSumm10DownloadSgst");
                Wb.InsertText(txtSumm10DownloadSgst.Text);
                Wb.MoveToBookmark("txtSumm10DownloadIgst");
                Wb.InsertText(txtSumm10DownloadIgst.Text);
                Wb.MoveToBookmark("txtSumm10DownloadCess");
                Wb.InsertText(txtSumm10DownloadCess.Text);

                /*  Table14_Summary_API_UploadData   */

                Wb.MoveToBookmark("txtSumm14DownloadTaxableValue");
                Wb.InsertText(txtSumm14DownloadTaxableValue.Text);
                Wb.MoveToBookmark("txtSumm14DownloadTaxPaid");
                Wb.InsertText(txtSumm14DownloadTaxPaid.Text);

                /*  Table15_Summary_API_UploadData   */

                Wb.MoveToBookmark("txtSumm15DownloadRfdClaimed");
                // Refund and demand groups for Table 15 mirror the Saved column's seven values.
                Wb.InsertText(txtSumm15DownloadRfdClaimed.Text);
                Wb.MoveToBookmark("txtSumm15DownloadRfdSactioned");
                Wb.InsertText(txtSumm15DownloadRfdSactioned.Text);
                Wb.MoveToBookmark("txtSumm15DownloadRfdRejected");
                Wb.InsertText(txtSumm15DownloadRfdRejected.Text);
                Wb.MoveToBookmark("txtSumm15DownloadRfdPending");
                Wb.InsertText(txtSumm15DownloadRfdPending.Text);


                Wb.MoveToBookmark("txtSumm15DownloadDmdOfTax");
                Wb.InsertText(txtSumm15DownloadDmdOfTax.Text);
                Wb.MoveToBookmark("txtSumm15DownloadDmdPaid");
                Wb.InsertText(txtSumm15DownloadDmdPaid.Text);
                Wb.MoveToBookmark("txtSumm15DownloadDmdPending");
                Wb.InsertText(txtSumm15DownloadDmdPending.Text);

                /*  Table16_Summary_API_UploadData*/

                Wb.MoveToBookmark("txtSumm16DownloadTaxableValue");
                Wb.InsertText(txtSumm16DownloadTaxableValue.Text);
                Wb.MoveToBookmark("txtSumm16DownloadCgst");
                Wb.InsertText(txtSumm16DownloadCgst.Text);
                Wb.MoveToBookmark("txtSumm16DownloadSgst");
                Wb.InsertText(txtSumm16DownloadSgst.Text);
                Wb.MoveToBookmark("txtSumm16DownloadIgst");
                Wb.InsertText(txtSumm16DownloadIgst.Text);
                Wb.MoveToBookmark("txtSumm16DownloadCess");
                Wb.InsertText(txtSumm16DownloadCess.Text);

                /*  Table17_Summary_API_UploadData   */

                Wb.MoveToBookmark("txtSumm17DownloadNoOfRecords");
                // Record counts for Tables 17 and 18 are filled in the Download column too.
                Wb.InsertText(txtSumm17DownloadNoOfRecords.Text);
                Wb.MoveToBookmark("txtSumm17DownloadTaxableValue");
                Wb.InsertText(txtSumm17DownloadTaxableValue.Text);
                Wb.MoveToBookmark("txtSumm17DownloadCgst");
                Wb.InsertText(txtSumm17DownloadCgst.Text);
                Wb.MoveToBookmark("txtSumm17DownloadSgst");
                Wb.InsertText(txtSumm17DownloadSgst.Text);
                Wb.MoveToBookmark("txtSumm17DownloadIgst");
                Wb.InsertText(txtSumm17DownloadIgst.Text);
                Wb.MoveToBookmark("txtSumm17DownloadCess");
                Wb.InsertText(txtSumm17DownloadCess.Text);

                /*  Table18_Summary_API_UploadData*/

                Wb.MoveToBookmark("txtSumm18DownloadNoOfRecords");
                Wb.InsertText(txtSumm18DownloadNoOfRecords.Text);
                Wb.MoveToBookmark("txtSumm18DownloadTaxableValue");
                Wb.InsertText(txtSumm18DownloadTaxableValue.Text);
                Wb.MoveToBookmark("txtSumm18DownloadCgst");
                Wb.InsertText(txtSumm18DownloadCgst.Text);
                Wb.MoveToBookmark("txtSumm18DownloadSgst");
                Wb.InsertText(txtSumm18DownloadSgst.Text);
                Wb.MoveToBookmark("txtSumm18DownloadIgst");
                Wb.InsertText(txtSumm18DownloadIgst.Text);
                Wb.MoveToBookmark("txtSumm18DownloadCess");
                Wb.InsertText(txtSumm18DownloadCess.Text);

                // Conversion must follow all bookmark fills, because the PDF is rendered from the
                // document's state at this point; anything inserted afterwards would not appear.
                DocToPDFConverter converter = new DocToPDFConverter();
                PdfDocument pdfDocument = converter.ConvertToPDF(docx);


                // Creates the output folder under the application base directory on first use;
                // CreateDirectory is only reached when the folder is absent.
                if (!System.IO.Directory.Exists(AppDomain.CurrentDomain.BaseDirectory.ToString() + @"\PDF Files"))
                {
                    System.IO.Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory.ToString() + @"\PDF Files");
                }

                // Output name is "<GSTIN>-<FY>-GSTR9Summary.pdf", so regenerating for the same
                // GSTIN and year overwrites the earlier file rather than creating a new one.
                string filename = $@"{ AppDomain.CurrentDomain.BaseDirectory.ToString() }\PDF Files\{ GSTIN }-{FY}-GSTR9Summary.pdf";
                pdfDocument.Save(filename);
                // Saved before closing, because the PDF content has to be written out while the
                // document is still open; the converter is disposed only after that.
                pdfDocument.Close();
                converter.Dispose();
                // Hands the saved path to Process.Start so the PDF opens in whatever application
                // the system associates with it; an exception here is caught and logged like the
                // others, after the file is already on disk.
                Process.Start(new ProcessStartInfo(filename));

                
            }
            catch (Exception ex)
            {
                
                // Any failure, from template load through opening the file, ends here; the
                // progress panel is passed to the logger, and execution then continues to the
                // reset below.
                Logger.DBError(ex, ProgressPanel);
            }


            // Runs on every path that passes the renewal check, including after a caught
            // exception, so the panel never stays in progress after this handler.
            ProgressPanel.inProgress = false;
        }

        /// <summary>
        /// Async void event handler that fetches Table 8A data; unlike the summary handler, it
        /// checks LicenseVersion unconditionally and outside the try, then applies a per-year
        /// license check inside it.
        /// </summary>
        private async void btnGetTable8ADetails_Click(object sender, RoutedEventArgs e)
        {
            if (!LicenseVersion)
            {
                System.Windows.MessageBox.Show("Facility available only in License Version of Software.");
                return;

            }

            try
            {
                // Compares the licensed year against FY for this license; on a false result the
                // handler returns before raising InProgress, so nothing needs resetting, but
                // blnFormLoad is also left unchanged on this path.
                if (!Shared.CheckFYLicenseAvailable(LicenseYear, FY,LicenseVersion ))
                {
                    return;
                }

                // Cleared before the call so that, if the request throws, no outcome from an
                // earlier action stays displayed; it remains empty on failure because the
                // assignment below is skipped.
                ProgressPanel.apiLastAction = "";
                // Uses the InProgress property rather than ProgressPanel.inProgress, which the
                // summary handler sets directly.
                InProgress = true;


                // Awaiting keeps the UI thread responsive during the request; the current session,
                // GSTIN and FilingPeriod select the data, and only the result's TxnOutcome is used
                // here.
                var res = await GetGstr9Table8ADetailsFullDataAsync(GstSession, GSTIN, FilingPeriod);
                ProgressPanel.apiLastAction = res.TxnOutcome;

            }

            catch (Exception ex)
            {
                
                // Logged with Logger.Error rather than the DBError call used by the summary
                // handler, and without the progress panel.
                Logger.Error(ex);
            }

            // Runs after success or a caught failure, so the form-load flag is cleared whenever
            // the fetch was attempted, but not on either early return.
            blnFormLoad = false;
            // Lowered last, after the flag update, so progress covers the whole fetch including
            // its error handling.
            InProgress = false;
        }

    }
}
