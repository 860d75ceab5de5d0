/*
 * Builds and opens a PDF preview of the GSTR-9 summary, and fetches Table 8A details, for this
 * upload control. The preview handler loads a Word template and fills its named bookmarks with
 * header fields and with the text of the summary text boxes, first the saved column and then the
 * downloaded column. It then converts the document to PDF, saves it in a folder under the
 * application base directory and hands the file to the shell to open. The Table 8A handler awaits
 * an asynchronous fetch and shows its outcome on the progress panel. Both handlers check the
 * license first, raise a progress flag around the work, and log exceptions instead of rethrowing
 * them.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Syncfusion.XlsIO;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.Controls.Common;

using EvviTo.Controls.Sales;
using EvviTo.API;
using EvviTo.Core;
using Syncfusion.XlsIO.Parser.Biff_Records;
using System.IO.Compression;
using Syncfusion.UI.Xaml.TreeGrid;
using Syncfusion.DocIO.DLS;
using Syncfusion.DocIO;
using Syncfusion.Pdf;
using Syncfusion.DocToPDFConverter;
using System.Diagnostics;
using Syncfusion.XlsIO.Implementation.Security;
using Syncfusion.UI.Xaml.Grid.Converter;
using Newtonsoft.Json;
using EvviTo.Core.Gstr3B;
using static EvviTo.Core.Gstr9;


namespace EvviTo.Controls.GSTR
{
    public partial class GSTR9NewUpload : ApiUCBase
    {

        #region 9. Preview GSTR9 Summary in DOC Format
        /// <summary>
        /// Click handler for the summary preview. Every value comes from control text or class
        /// state (FY, GSTIN, TaxPayerName, TradeName), so the text boxes must already hold the
        /// summary figures when this runs; nothing here reads or computes them.
        /// </summary>
        private void btnPreviewSummary_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The renewal check runs only when the session reports an existing license user.
                // The null-conditional plus "== true" treats a null session, or a false flag, as
                // "skip the check" and lets the preview go ahead.
                if (GstSession?.AlreadyLicenseUser == true)
                {
                    if (!LicenseVersion)
                    {
                        MessageBox.Show(string.Format("Your Renewal is due for F.Y.{0}. Contact Example Support Desk - 000-0000000", FY));
                        // Returning here happens before the progress flag is raised, so there is
                        // nothing to reset on this path.
                        return;
                    }
                }

                // Raised before the slow template, conversion and file work. The reset sits after
                // the try/catch, so the flag clears on success and after a logged exception alike.
                ProgressPanel.inProgress = true;

                // A relative path, so .NET resolves it against the process's current working
                // directory, not the application base directory used for the PDF output below.
                string templatePath = "Templates\\GSTR9Summary.docx";

                // Loads the template as DOCX into memory. If the file is missing or unreadable,
                // the exception goes to the catch block and no PDF is produced.
                WordDocument document = new WordDocument(templatePath,
                 Syncfusion.DocIO.FormatType.Docx);

                // The navigator fills one bookmark per MoveToBookmark/InsertText pair. Each name
                // must match a bookmark in the template exactly, so renaming a bookmark on either
                // side breaks that field.
                BookmarksNavigator bookmarksNavigator = new BookmarksNavigator(document);

                bookmarksNavigator.MoveToBookmark("FY1");
                bookmarksNavigator.InsertText(FY);
                bookmarksNavigator.MoveToBookmark("GSTIN");
                bookmarksNavigator.InsertText(GSTIN);
                bookmarksNavigator.MoveToBookmark("legalname");
                bookmarksNavigator.InsertText(TaxPayerName);
                bookmarksNavigator.MoveToBookmark("tradename");
                // When TradeName is null or empty, the cursor still moves to the bookmark but
                // nothing is inserted, so the template's content at that spot stays as it is.
                if (!string.IsNullOrEmpty(TradeName))
                    bookmarksNavigator.InsertText(TradeName);
                bookmarksNavigator.MoveToBookmark("txtFormDate");
                // Stamps the generation date as two-digit day, two-digit month and four-digit
                // year. In a .NET custom format the "/" becomes the current culture's date
                // separator, so the output can differ by machine locale.
                bookmarksNavigator.InsertText(DateTime.Now.ToString("dd/MM/yyyy"));


                #region Saved Tax Details
                #region Outward Supply
                // Saved column. Each value is copied as the text box's displayed string, with no
                // parsing or reformatting. An empty box yields an empty cell, and any thousands
                // separators or decimals shown on screen appear unchanged.
                bookmarksNavigator.MoveToBookmark("txtSumm4SavedTaxableValue");
                bookmarksNavigator.InsertText(txtSumm4SavedTaxableValue.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm4SavedCgst");
                bookmarksNavigator.InsertText(txtSumm4SavedCgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm4SavedSgst");
                bookmarksNavigator.InsertText(txtSumm4SavedSgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm4SavedIgst");
                bookmarksNavigator.InsertText(txtSumm4SavedIgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm4SavedCess");
                bookmarksNavigator.InsertText(txtSumm4SavedCess.Text);

                // Table 5 carries only a taxable value, so it has a single bookmark, unlike the
                // tax-head tables around it.
                bookmarksNavigator.MoveToBookmark("txtSumm5SavedTaxableValue");
                bookmarksNavigator.InsertText(txtSumm5SavedTaxableValue.Text);

                // Tables 6, 7 and 8 carry the four tax heads (CGST, SGST, IGST, cess) without a
                // taxable value.
                bookmarksNavigator.MoveToBookmark("txtSumm6SavedCgst");
                bookmarksNavigator.InsertText(txtSumm6SavedCgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm6SavedSgst");
                bookmarksNavigator.InsertText(txtSumm6SavedSgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm6SavedIgst");
                bookmarksNavigator.InsertText(txtSumm6SavedIgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm6SavedCess");
                bookmarksNavigator.InsertText(txtSumm6SavedCess.Text);

                bookmarksNavigator.MoveToBookmark("txtSumm7SavedCgst");
                bookmarksNavigator.InsertText(txtSumm7SavedCgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm7SavedSgst");
                bookmarksNavigator.InsertText(txtSumm7SavedSgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm7SavedIgst");
                bookmarksNavigator.InsertText(txtSumm7SavedIgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm7SavedCess");
                bookmarksNavigator.InsertText(txtSumm7SavedCess.Text);

                bookmarksNavigator.MoveToBookmark("txtSumm8SavedCgst");
                bookmarksNavigator.InsertText(txtSumm8SavedCgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm8SavedSgst");
                bookmarksNavigator.InsertText(txtSumm8SavedSgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm8SavedIgst");
                bookmarksNavigator.InsertText(txtSumm8SavedIgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm8SavedCess");
                bookmarksNavigator.InsertText(txtSumm8SavedCess.Text);



                // Table 9 uses a different shape: tax payable, then the amounts paid in cash and
                // through ITC, one bookmark each.
                bookmarksNavigator.MoveToBookmark("txtSumm9SavedTaxPayable");
                bookmarksNavigator.InsertText(txtSumm9SavedTaxPayable.Text);                
                bookmarksNavigator.MoveToBookmark("txtSumm9SavedTaxPaidByCash");
                bookmarksNavigator.InsertText(txtSumm9SavedTaxPaidByCash.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm9SavedTaxPaidByITC");
                bookmarksNavigator.InsertText(txtSumm9SavedTaxPaidByITC.Text);

                #endregion
                #region ITC
                // The ITC block has the same five-column shape as the Table 4 outward supply
                // block.
                bookmarksNavigator.MoveToBookmark("txtSumm10SavedTaxableValue");
                bookmarksNavigator.InsertText(txtSumm10SavedTaxableValue.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm10SavedCgst");
                bookmarksNavigator.InsertText(txtSumm10SavedCgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm10SavedSgst");
                bookmarksNavigator.InsertText(txtSumm10SavedSgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm10SavedIgst");
                bookmarksNavigator.InsertText(txtSumm10SavedIgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm10SavedCess");
                bookmarksNavigator.InsertText(txtSumm10SavedCess.Text);
                #endregion
                #region Other Details
                // Table 14 takes a taxable value and a tax paid figure only.
                bookmarksNavigator.MoveToBookmark("txtSumm14SavedTaxableValue");
                bookmarksNavigator.InsertText(txtSumm14SavedTaxableValue.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm14SavedTaxPaid");
                bookmarksNavigator.InsertText(txtSumm14SavedTaxPaid.Text);

                // Table 15 holds refund and demand figures. Names such as "Sactioned" are used
                // exactly as written, because the template bookmark must match the same spelling.
                bookmarksNavigator.MoveToBookmark("txtSumm15SavedRfdClaimed");
                bookmarksNavigator.InsertText(txtSumm15SavedRfdClaimed.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm15SavedRfdSactioned");
                bookmarksNavigator.InsertText(txtSumm15SavedRfdSactioned.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm15SavedRfdRejected");
                bookmarksNavigator.InsertText(txtSumm15SavedRfdRejected.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm15SavedRfdPending");
                bookmarksNavigator.InsertText(txtSumm15SavedRfdPending.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm15SavedDmdOfTax");
                bookmarksNavigator.InsertText(txtSumm15SavedDmdOfTax.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm15SavedDmdPaid");
                bookmarksNavigator.InsertText(txtSumm15SavedDmdPaid.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm15SavedDmdPending");
                bookmarksNavigator.InsertText(txtSumm15SavedDmdPending.Text);

                bookmarksNavigator.MoveToBookmark("txtSumm16SavedTaxableValue");
                bookmarksNavigator.InsertText(txtSumm16SavedTaxableValue.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm16SavedCgst");
                bookmarksNavigator.InsertText(txtSumm16SavedCgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm16SavedSgst");
                bookmarksNavigator.InsertText(txtSumm16SavedSgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm16SavedIgst");
                bookmarksNavigator.InsertText(txtSumm16SavedIgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm16SavedCess");
                bookmarksNavigator.InsertText(txtSumm16SavedCess.Text);

                // Tables 17 and 18 add a record count before the taxable value and tax heads, so
                // each row fills six bookmarks.
                bookmarksNavigator.MoveToBookmark("txtSumm17SavedNoOfRecords");
                bookmarksNavigator.InsertText(txtSumm17SavedNoOfRecords.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm17SavedTaxableValue");
                bookmarksNavigator.InsertText(txtSumm17SavedTaxableValue.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm17SavedCgst");
                bookmarksNavigator.InsertText(txtSumm17SavedCgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm17SavedSgst");
                bookmarksNavigator.InsertText(txtSumm17SavedSgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm17SavedIgst");
                bookmarksNavigator.InsertText(txtSumm17SavedIgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm17SavedCess");
                bookmarksNavigator.InsertText(txtSumm17SavedCess.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm18SavedNoOfRecords");
                bookmarksNavigator.InsertText(txtSumm18SavedNoOfRecords.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm18SavedTaxableValue");
                bookmarksNavigator.InsertText(txtSumm18SavedTaxableValue.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm18SavedCgst");
                bookmarksNavigator.InsertText(txtSumm18SavedCgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm18SavedSgst");
                bookmarksNavigator.InsertText(txtSumm18SavedSgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm18SavedIgst");
                bookmarksNavigator.InsertText(txtSumm18SavedIgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm18SavedCess");
                bookmarksNavigator.InsertText(txtSumm18SavedCess.Text);

                #endregion
                #endregion

                #region Downloaded Tax Details
                #region Outward Supply
                // Downloaded column, mirroring the saved block field for field with "Download" in
                // place of "Saved". Adding a field to the report means a new template bookmark
                // plus a matching pair of lines in both blocks.
                bookmarksNavigator.MoveToBookmark("txtSumm4DownloadTaxableValue");
                bookmarksNavigator.InsertText(txtSumm4DownloadTaxableValue.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm4DownloadCgst");
                bookmarksNavigator.InsertText(txtSumm4DownloadCgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm4DownloadSgst");
                bookmarksNavigator.InsertText(txtSumm4DownloadSgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm4DownloadIgst");
                bookmarksNavigator.InsertText(txtSumm4DownloadIgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm4DownloadCess");
                bookmarksNavigator.InsertText(txtSumm4DownloadCess.Text);

                bookmarksNavigator.MoveToBookmark("txtSumm5DownloadTaxableValue");
                bookmarksNavigator.InsertText(txtSumm5DownloadTaxableValue.Text);

                bookmarksNavigator.MoveToBookmark("txtSumm6DownloadCgst");
                bookmarksNavigator.InsertText(txtSumm6DownloadCgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm6DownloadSgst");
                bookmarksNavigator.InsertText(txtSumm6DownloadSgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm6DownloadIgst");
                bookmarksNavigator.InsertText(txtSumm6DownloadIgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm6DownloadCess");
                bookmarksNavigator.InsertText(txtSumm6DownloadCess.Text);

                bookmarksNavigator.MoveToBookmark("txtSumm7DownloadCgst");
                bookmarksNavigator.InsertText(txtSumm7DownloadCgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm7DownloadSgst");
                bookmarksNavigator.InsertText(txtSumm7DownloadSgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm7DownloadIgst");
                bookmarksNavigator.InsertText(txtSumm7DownloadIgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm7DownloadCess");
                bookmarksNavigator.InsertText(txtSumm7DownloadCess.Text);

                bookmarksNavigator.MoveToBookmark("txtSumm8DownloadCgst");
                bookmarksNavigator.InsertText(txtSumm8DownloadCgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm8DownloadSgst");
                bookmarksNavigator.InsertText(txtSumm8DownloadSgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm8DownloadIgst");
                bookmarksNavigator.InsertText(txtSumm8DownloadIgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm8DownloadCess");
                bookmarksNavigator.InsertText(txtSumm8DownloadCess.Text);

                bookmarksNavigator.MoveToBookmark("txtSumm9DownloadTaxPayable");
                bookmarksNavigator.InsertText(txtSumm9DownloadTaxPayable.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm9DownloadTaxPaidByCash");
                bookmarksNavigator.InsertText(txtSumm9DownloadTaxPaidByCash.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm9DownloadTaxPaidByITC");
                bookmarksNavigator.InsertText(txtSumm9DownloadTaxPaidByITC.Text);
                #endregion
                #region ITC
                // Downloaded ITC figures, the same five bookmarks as the saved ITC block.
                bookmarksNavigator.MoveToBookmark("txtSumm10DownloadTaxableValue");
                bookmarksNavigator.InsertText(txtSumm10DownloadTaxableValue.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm10DownloadCgst");
                bookmarksNavigator.InsertText(txtSumm10DownloadCgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm10DownloadSgst");
                bookmarksNavigator.InsertText(txtSumm10DownloadSgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm10DownloadIgst");
                bookmarksNavigator.InsertText(txtSumm10DownloadIgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm10DownloadCess");
                bookmarksNavigator.InsertText(txtSumm10DownloadCess.Text);
                #endregion
                #region Other Details
                // Downloaded other details for Tables 14 to 18, in the same order and with the
                // same bookmark shapes as the saved section.
                bookmarksNavigator.MoveToBookmark("txtSumm14DownloadTaxableValue");
                bookmarksNavigator.InsertText(txtSumm14DownloadTaxableValue.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm14DownloadTaxPaid");
                bookmarksNavigator.InsertText(txtSumm14DownloadTaxPaid.Text);

                bookmarksNavigator.MoveToBookmark("txtSumm15DownloadRfdClaimed");
                bookmarksNavigator.InsertText(txtSumm15DownloadRfdClaimed.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm15DownloadRfdSactioned");
                bookmarksNavigator.InsertText(txtSumm15DownloadRfdSactioned.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm15DownloadRfdRejected");
                bookmarksNavigator.InsertText(txtSumm15DownloadRfdRejected.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm15DownloadRfdPending");
                bookmarksNavigator.InsertText(txtSumm15DownloadRfdPending.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm15DownloadDmdOfTax");
                bookmarksNavigator.InsertText(txtSumm15DownloadDmdOfTax.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm15DownloadDmdPaid");
                bookmarksNavigator.InsertText(txtSumm15DownloadDmdPaid.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm15DownloadDmdPending");
                bookmarksNavigator.InsertText(txtSumm15DownloadDmdPending.Text);

                bookmarksNavigator.MoveToBookmark("txtSumm16DownloadTaxableValue");
                bookmarksNavigator.InsertText(txtSumm16DownloadTaxableValue.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm16DownloadCgst");
                bookmarksNavigator.InsertText(txtSumm16DownloadCgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm16DownloadSgst");
                bookmarksNavigator.InsertText(txtSumm16DownloadSgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm16DownloadIgst");
                bookmarksNavigator.InsertText(txtSumm16DownloadIgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm16DownloadCess");
                bookmarksNavigator.InsertText(txtSumm16DownloadCess.Text);

                bookmarksNavigator.MoveToBookmark("txtSumm17DownloadNoOfRecords");
                bookmarksNavigator.InsertText(txtSumm17DownloadNoOfRecords.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm17DownloadTaxableValue");
                bookmarksNavigator.InsertText(txtSumm17DownloadTaxableValue.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm17DownloadCgst");
                bookmarksNavigator.InsertText(txtSumm17DownloadCgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm17DownloadSgst");
                bookmarksNavigator.InsertText(txtSumm17DownloadSgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm17DownloadIgst");
                bookmarksNavigator.InsertText(txtSumm17DownloadIgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm17DownloadCess");
                bookmarksNavigator.InsertText(txtSumm17DownloadCess.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm18DownloadNoOfRecords");
                bookmarksNavigator.InsertText(txtSumm18DownloadNoOfRecords.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm18DownloadTaxableValue");
                bookmarksNavigator.InsertText(txtSumm18DownloadTaxableValue.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm18DownloadCgst");
                bookmarksNavigator.InsertText(txtSumm18DownloadCgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm18DownloadSgst");
                bookmarksNavigator.InsertText(txtSumm18DownloadSgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm18DownloadIgst");
                bookmarksNavigator.InsertText(txtSumm18DownloadIgst.Text);
                bookmarksNavigator.MoveToBookmark("txtSumm18DownloadCess");
                bookmarksNavigator.InsertText(txtSumm18DownloadCess.Text);

                #endregion
                #endregion




                // Conversion runs only after every bookmark is filled, because it renders the
                // in-memory WordDocument as it stands. That document is never saved, so the
                // template file on disk stays unchanged between previews.
                DocToPDFConverter converter = new DocToPDFConverter();

                PdfDocument pdfDocument = converter.ConvertToPDF(document);

                // Output folder under the application base directory, created on first use so the
                // save below has a place to write.
                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory.ToString() + "\\PDF Files"))
                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory.ToString() + "\\PDF Files");
                
                // The file name is built as "<GSTIN>-<FY>-GSTR9Summary.pdf", so repeat previews
                // for the same GSTIN and financial year target the same path, while other years or
                // GSTINs get their own files.
                var filePath = string.Format("{0}\\PDF Files\\{1}-{2}-GSTR9Summary.pdf", AppDomain.CurrentDomain.BaseDirectory.ToString(), GSTIN,FY);

                // If the save throws, the catch logs it and the steps that close, dispose and open
                // the file are skipped.
                pdfDocument.Save(filePath);

                //Close the instance of PdfDocument object
                pdfDocument.Close();
                // The PDF document is closed and the converter disposed before the file is opened,
                // so this handler is finished with both objects before the viewer starts.
                converter.Dispose();
                // Starts the PDF path itself rather than an executable. With shell execution in
                // effect, the file opens in whatever program is associated with .pdf on the
                // machine.
                Process.Start(new ProcessStartInfo(filePath));
            }
            catch (Exception ex)
            {
                // Any failure from template load through opening the file ends up here. It is
                // passed to Logger.DBError together with the progress panel, and the handler then
                // continues to the flag reset.
                Logger.DBError(ex, ProgressPanel);
            }

            // Runs after both the success path and the catch, and clears the flag raised before
            // the work started.
            ProgressPanel.inProgress = false;
        }
        #endregion



        #region 8A Get Other ITC Details From GSTR-2A
        /// <summary>
        /// async void because it is a WPF event handler. Exceptions thrown after the await are
        /// caught by the try/catch below, since they cannot propagate to a caller.
        /// </summary>
        private async void btnGetTable8ADetails_Click(object sender, RoutedEventArgs e)
        {
            // First gate. Without a license version the user sees a message and the handler
            // returns before the try block, so neither InProgress nor blnFormLoad is touched.
            if (!LicenseVersion)
            {
                MessageBox.Show("Facility available only in License Version of Software.");
                return;
            }

            try
            {
                // Second gate, per financial year, decided by Shared.CheckFYLicenseAvailable from
                // LicenseYear, FY and LicenseVersion. On false the handler returns silently from
                // inside the try, skipping the resets below. InProgress has not been raised yet at
                // this point.
                if (!Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion))
                    return;

                // Cleared before the call so the panel never shows an outcome left over from an
                // earlier action while this fetch is running.
                ProgressPanel.apiLastAction = "";
                // Raised only after both license gates pass. The reset after the try/catch clears
                // it whether the fetch succeeds or throws.
                InProgress = true;
                // Awaits the full Table 8A fetch for the current session, GSTIN and filing period.
                // Only the transaction outcome is used here, and it is written straight to the
                // panel.
                var txnResp = await GetGstr9Table8ADetailsFullDataAsync(GstSession, GSTIN, FilingPeriod);
                // Reached only when the await completes without throwing. On an exception the
                // panel keeps the empty value set above.
                ProgressPanel.apiLastAction = txnResp.TxnOutcome;
            }
            catch (Exception ex)
            {
                // Logged through Logger.Error without the progress panel, unlike the preview
                // handler, which passes the panel to its logger.
                Logger.Error(ex);
            }

            // Reset after the fetch on both the success and exception paths, but not on the early
            // license returns above.
            blnFormLoad = false;
            // Cleared after blnFormLoad is reset, on the same paths, ending the progress state
            // raised before the await.
            InProgress = false;
        }
        #endregion
    }
}
