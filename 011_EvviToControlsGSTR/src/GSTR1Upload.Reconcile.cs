// ProcessB2BDataAndCount, which the reconciliation (GSTR1Upload.ReconcileDataAndB2BMismatch.cs, GSTR1Upload.ReconcileLoadB2BMatch.cs) awaits and no piece
// holds, written as its CDN twin ProcessCDNDataAndCount (GSTR1Upload.ProcessCDNData.cs) is, for the B2B invoices; and the
// reconciliation's "Export Reconciliation Result To Excel" button, written as the GSTR-2B
// reconciliation's export is.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvviTo.Core;
using Syncfusion.XlsIO;
using static EvviTo.Core.Gstr1;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>
        /// Sorts the reconciled B2B invoices into the four result lists: matched (flag 1),
        /// download-only (flag 3), mismatched (flag 2, each downloaded line followed by the saved
        /// lines of the same invoice) and saved-only, then shows each count on its tab header.
        /// </summary>
        private async Task ProcessB2BDataAndCount()
        {
            // The saved-only list is rebuilt only when saved data is loaded; otherwise
            // B2BNotInDownloadData keeps whatever it held before this call, and its tab count at
            // the end uses that value.
            if (DataSourceSavedDataB2B != null)
            {
                ProgressPanel.progressText = "Getting B2B Records Not in Download Data...";
                // Each short delay yields to the UI so the new progress text can be drawn before
                // the LINQ work that follows runs on the same thread.
                await Task.Delay(20);
                // Download lines flagged 3 have no saved counterpart, so they are left out and
                // cannot clear a saved line below.
                List<B2BInv> B2BDownloadDataToCheck = (DataSourceDownloadB2B ?? new ObservableCollection<B2BInv>()).Where(rd => !(rd.ReconcilationFlag == 3)).ToList();
                // A saved line is saved-only when it is not flagged 1 and no remaining download
                // line has the same GSTIN (trimmed, case-insensitive), number, date and type; rate
                // is not compared. For example, saved CTIN " 27abc" matches download "27ABC", so
                // one matching rate line keeps every saved line of that invoice out of this list.
                B2BNotInDownloadData = new ObservableCollection<B2BInv>(DataSourceSavedDataB2B.Where(rd => rd.ReconcilationFlag != 1 && !(B2BDownloadDataToCheck.Any(w => (rd.CTIN ?? "").Trim().ToUpper() == (w.CTIN ?? "").Trim().ToUpper() && rd.InvoiceNum == w.InvoiceNum && rd.InvoiceDate == w.InvoiceDate && rd.InvoiceType == w.InvoiceType))).ToList());
                foreach (var item in B2BNotInDownloadData)
                {
                    SetB2BTradeName(item);
                }
            }

            // The match, download-only and mismatch lists are rebuilt only when download data is
            // present; otherwise they keep their earlier values.
            if (DataSourceDownloadB2B != null)
            {
                ProgressPanel.progressText = "Getting B2B Match Records...";
                await Task.Delay(20);
                // These are rate lines, not invoices, so an invoice with two rates adds two rows
                // here.
                B2BMatchData = new ObservableCollection<B2BInv>(DataSourceDownloadB2B.Where(x => x.ReconcilationFlag == 1));
                foreach (var item in B2BMatchData)
                {
                    SetB2BTradeName(item);
                }

                ProgressPanel.progressText = "Getting B2B Not in Saved Data Records...";
                await Task.Delay(20);
                B2BNotInSavedData = new ObservableCollection<B2BInv>(DataSourceDownloadB2B.Where(x => x.ReconcilationFlag == 3));
                foreach (var item in B2BNotInSavedData)
                {
                    SetB2BTradeName(item);
                }

                ProgressPanel.progressText = "Getting B2B Mismatch Records...";
                await Task.Delay(20);
                B2BMismatchData = new ObservableCollection<B2BInv>();
                // Lines with an empty GSTIN, or an empty invoice number (next query), never reach
                // the mismatch list. Ordering by GSTIN, then invoice, then rate keeps each
                // invoice's rows together.
                var B2BMisMatchGSTIN = DataSourceDownloadB2B.Where(x => x.ReconcilationFlag == 2 && !string.IsNullOrEmpty(x.CTIN)).Select(x => new { CTIN = x.CTIN }).Distinct().OrderBy(x => x.CTIN).ToList();
                foreach (var ctin in B2BMisMatchGSTIN)
                {
                    var B2BMisMatchInvoice = DataSourceDownloadB2B.Where(x => x.ReconcilationFlag == 2 && x.CTIN == ctin.CTIN && !string.IsNullOrEmpty(x.InvoiceNum)).Select(x => new { InvoiceNum = x.InvoiceNum }).Distinct().OrderBy(x => x.InvoiceNum).ToList();
                    foreach (var inv in B2BMisMatchInvoice)
                    {
                        foreach (var InvItem in DataSourceDownloadB2B.Where(x => x.ReconcilationFlag == 2 && x.CTIN == ctin.CTIN && x.InvoiceNum == inv.InvoiceNum).OrderBy(x => x.Rate).ToList())
                        {
                            // The saved line of the same invoice at the same rate; 0 marks a field
                            // equal to it, 2 a field that differs (all of them when none exists).
                            var SavedItem = (DataSourceSavedDataB2B ?? new ObservableCollection<B2BInv>()).FirstOrDefault(rd => (rd.CTIN ?? "").Trim().ToUpper() == InvItem.CTIN.Trim().ToUpper() && rd.InvoiceNum == InvItem.InvoiceNum && rd.Rate == InvItem.Rate);
                            // Every flag is reset first so that only this comparison decides it;
                            // the same download objects can carry flags from an earlier run.
                            InvItem.CGSTAmtMismatchFlag = 0; InvItem.CTINMismatchFlag = 0; InvItem.IGSTAmtMismatchFlag = 0;
                            InvItem.InvCessAmtMismatchFlag = 0; InvItem.InvoiceDateMismatchFlag = 0; InvItem.InvoiceNumMismatchFlag = 0;
                            InvItem.InvoiceTypeMismatchFlag = 0; InvItem.POSMismatchFlag = 0; InvItem.ReverseChargeMismatchFlag = 0;
                            InvItem.InvoiceValueMismatchFlag = 0; InvItem.RateMismatchFlag = 0; InvItem.SGSTAmtMismatchFlag = 0; InvItem.TaxableValueMismatchFlag = 0;
                            // The saved line is looked up by GSTIN, number and rate only, and
                            // FirstOrDefault takes the first of any duplicates. In the branch
                            // below, GSTIN and invoice-number flags therefore stay 0, because both
                            // were part of the lookup.
                            if (SavedItem == null)
                            {
                                InvItem.CGSTAmtMismatchFlag = 2; InvItem.CTINMismatchFlag = 2; InvItem.IGSTAmtMismatchFlag = 2;
                                InvItem.InvCessAmtMismatchFlag = 2; InvItem.InvoiceDateMismatchFlag = 2; InvItem.InvoiceNumMismatchFlag = 2;
                                InvItem.InvoiceTypeMismatchFlag = 2; InvItem.POSMismatchFlag = 2; InvItem.ReverseChargeMismatchFlag = 2;
                                InvItem.InvoiceValueMismatchFlag = 2; InvItem.RateMismatchFlag = 2; InvItem.SGSTAmtMismatchFlag = 2; InvItem.TaxableValueMismatchFlag = 2;
                            }
                            else
                            {
                                if (InvItem.CGSTAmt != SavedItem.CGSTAmt) { InvItem.CGSTAmtMismatchFlag = 2; }
                                if (InvItem.IGSTAmt != SavedItem.IGSTAmt) { InvItem.IGSTAmtMismatchFlag = 2; }
                                if (InvItem.InvCessAmt != SavedItem.InvCessAmt) { InvItem.InvCessAmtMismatchFlag = 2; }
                                if (InvItem.InvoiceDate != SavedItem.InvoiceDate) { InvItem.InvoiceDateMismatchFlag = 2; }
                                if (InvItem.InvoiceType != SavedItem.InvoiceType) { InvItem.InvoiceTypeMismatchFlag = 2; }
                                if (InvItem.POS != SavedItem.POS) { InvItem.POSMismatchFlag = 2; }
                                if (InvItem.ReverseCharge != SavedItem.ReverseCharge) { InvItem.ReverseChargeMismatchFlag = 2; }
                                if (InvItem.InvoiceValue != SavedItem.InvoiceValue) { InvItem.InvoiceValueMismatchFlag = 2; }
                                if (InvItem.Rate != SavedItem.Rate) { InvItem.RateMismatchFlag = 2; }
                                if (InvItem.SGSTAmt != SavedItem.SGSTAmt) { InvItem.SGSTAmtMismatchFlag = 2; }
                                if (InvItem.TaxableValue != SavedItem.TaxableValue) { InvItem.TaxableValueMismatchFlag = 2; }
                            }
                            // Each downloaded line is added before the saved lines of its invoice,
                            // so the grid reads downloaded rows first, then saved rows.
                            SetB2BTradeName(InvItem);
                            B2BMismatchData.Add(InvItem);
                        }
                        // All saved lines of this GSTIN and invoice number follow the downloaded ones.
                        foreach (var InvItem in (DataSourceSavedDataB2B ?? new ObservableCollection<B2BInv>()).Where(x => x.CTIN == ctin.CTIN && x.InvoiceNum == inv.InvoiceNum).OrderBy(x => x.Rate).ToList())
                        {
                            SetB2BTradeName(InvItem);
                            B2BMismatchData.Add(InvItem);
                        }
                    }
                }
            }
            // Counts are distinct invoices, not rate lines.
            TabB2bMatchRecord.Header = string.Format("Match Invoices({0})", B2BMatchData == null ? 0 : B2BMatchData.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType }).Distinct().Count());
            // Only rows whose ViewMode is "Download Data" are counted, so the saved lines placed
            // in this list do not double the count.
            TabB2bMismatchRecord.Header = string.Format("Mismatch Invoices({0})", B2BMismatchData == null ? 0 : B2BMismatchData.Where(x => x.ViewMode == "Download Data" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType }).Distinct().Count());
            TabB2bNotInSavedData.Header = string.Format("Not in Saved Data [Sales Register]({0})", B2BNotInSavedData == null ? 0 : B2BNotInSavedData.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType }).Distinct().Count());
            TabB2bNotDownloadData.Header = string.Format("Not in Download Data [Missing Invoice]({0})", B2BNotInDownloadData == null ? 0 : B2BNotInDownloadData.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType }).Distinct().Count());
        }

        /// <summary>
        /// The counterparty name from the GSTIN master list of this taxpayer, as ProcessCDNDataAndCount sets it.
        /// </summary>
        private void SetB2BTradeName(B2BInv item)
        {
            // The master list is searched once for every item passed in, restricted to this
            // taxpayer's client id, with both GSTINs trimmed and upper-cased.
            var TaxPayer = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == this.TaxPayerID && x.GSTIN.Trim().ToUpper() == (item.CTIN ?? "").Trim().ToUpper());
            // When no master entry matches, CTINTradeName is left as it was.
            if (TaxPayer != null)
            {
                // The trader name is preferred; an empty or null one falls back to the legal name,
                // and a null legal name gives an empty string.
                if (!string.IsNullOrEmpty(TaxPayer.TraderName)) { item.CTINTradeName = TaxPayer.TraderName ?? ""; } else { item.CTINTradeName = TaxPayer.LegalName ?? ""; }
            }
        }
            /// <summary>
        /// Writes the reconciliation result lists to an Excel workbook the user names: one sheet
        /// for B2B and one for CDN, each list under its title.
        /// </summary>
        private void btnExportReconciliationResultToExcel_Click(object sender, RoutedEventArgs e)
        {
            // Both status messages are cleared first, so a message from an earlier action does not
            // remain after a cancel or a failure.
            ProgressPanel.dbLastAction = "";
            ProgressPanel.apiLastAction = "";
            try
            {
                // The Windows Forms save dialog is used from this WPF control; its filter limits
                // the choice to .xlsx.
                System.Windows.Forms.SaveFileDialog SaveDialog = new System.Windows.Forms.SaveFileDialog();
                SaveDialog.Filter = "Excel Files (*.xlsx)|*.xlsx";
                // The default file name is the GSTIN, a fixed title and today's date in
                // day-abbreviated month-year form.
                SaveDialog.FileName = string.Format("{0}-GSTR-1 Reconciliation Report - {1}", this.GSTIN, DateTime.Now.ToString("dd-MMM-yyyy"));
                // Cancelling returns with no file written and both status messages left empty.
                if (SaveDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }
                // The using block disposes the Excel engine even if saving throws.
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    // Create(1) makes a workbook with one sheet, which is renamed for the B2B
                    // section.
                    IWorkbook workbook = excelEngine.Excel.Workbooks.Create(1);
                    IWorksheet b2bSheet = workbook.Worksheets[0];
                    b2bSheet.Name = "B2B";
                    int row = 1;
                    // Sections are written in this order, each as a title row followed by its
                    // imported list.
                    foreach (var (title, list) in new[] { ("Match Invoice", B2BMatchData), ("Mismatch Invoice", B2BMismatchData), ("Not in Saved Data", B2BNotInSavedData), ("Not in Download Data", B2BNotInDownloadData) })
                    {
                        b2bSheet.Range[row, 1].Text = title;
                        // The title sits at row, and ImportData writes with headers from row + 1;
                        // the next title goes 2 + n rows lower, where n is the count ImportData
                        // returns. For example, a title at row 1 with n = 3 puts the next title at
                        // row 6. A null list is replaced by an empty one, so its title is still
                        // written.
                        row += 1 + b2bSheet.ImportData(list ?? new ObservableCollection<B2BInv>(), row + 1, 1, true) + 1;
                    }
                    // The CDN sheet is added after the B2B one and follows the same row layout,
                    // starting again at row 1.
                    IWorksheet cdnSheet = workbook.Worksheets.Create("CDN");
                    row = 1;
                    foreach (var (title, list) in new[] { ("Match Cr/Dr Note", CDNMatchData), ("Mismatch Cr/Dr Note", CDNMismatchData), ("Not in Saved Data", CDNNotInSavedData), ("Not in Download Data", CDNNotInDownloadData) })
                    {
                        cdnSheet.Range[row, 1].Text = title;
                        row += 1 + cdnSheet.ImportData(list ?? new ObservableCollection<CreditDebitRegistredDealer>(), row + 1, 1, true) + 1;
                    }
                    // The workbook is saved to the path chosen in the dialog before it is closed.
                    workbook.SaveAs(SaveDialog.FileName);
                    workbook.Close();
                }
                // The success message is set only once SaveAs has returned without throwing.
                ProgressPanel.dbLastAction = "Excel file exported successfully.";
            }
            catch (Exception ex)
            {
                // Any failure, including a failure to write the file, goes to Logger.DBError with
                // the progress panel, and the success message is not set.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
