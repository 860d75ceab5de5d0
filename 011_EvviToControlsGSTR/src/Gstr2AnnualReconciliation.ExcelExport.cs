/*
 * Builds a GSTR-2A reconciliation workbook from the control's current results and saves it where
 * the user chooses. After the save dialog it opens a template from the application folder and
 * resolves the two reporting periods to month names. It counts distinct invoices and notes in each
 * result list, then writes a summary sheet and eight detail sheets in a fixed order (worksheet
 * indices 0 to 8), so the template must keep that sheet order. The ProgressPanel fields are shared
 * state: they are set at the start, updated per sheet and cleared at the end. After saving, the
 * file can be raised through SendWhatsApp as base64.
 */
using Syncfusion.DocIO.DLS;
using Syncfusion.XlsIO;
using System;
using System.Linq;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Media;

using System.Data.Entity;
using B2BInvoiceKey = System.Tuple<string, string, System.DateTime?, double?, string, string>;
using EvviTo.Core;
using static EvviTo.Core.Gstr2;
using B2BInv = EvviTo.Core.Gstr2.B2BInv;
using Syncfusion.Data;
using System.Globalization;
using Microsoft.Win32;
using System.Windows.Markup;
using static EvviTo.Core.Gstr1;
using System.Security.Policy;
using Application = System.Windows.Application;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for Gstr2AnnualReconciliation.xaml
    /// </summary>
    public partial class Gstr2AnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// Click handler that does the whole export on the UI thread. Each await hands control back
        /// to the dispatcher and resumes on the same thread, so the worksheet writes and the
        /// ProgressPanel updates never run concurrently. It reads GSTIN, TaxPayerName, the period
        /// codes, the summary lists and the eight result lists from the control, so these must
        /// already be loaded before the button is used.
        /// </summary>
        private async void btnExportToExcel_Click(object sender, RoutedEventArgs e)
        {
            // Progress state is reset so that messages from an earlier action do not show during
            // this export.
            ProgressPanel.inProgress = true;
            // dbLastAction is set again only after a successful save, so it stays empty if the
            // user cancels or the export fails.
            ProgressPanel.dbLastAction = "";
            // progressText is overwritten per sheet below, so clearing it here only matters until
            // the first sheet that has data.
            ProgressPanel.progressText = "";
            // apiLastAction is only cleared here and is not set again anywhere in this handler.
            ProgressPanel.apiLastAction = "";
            // Any exception from the dialog, the template load, the sheet writes, the save or the
            // file read lands in the single catch at the end. That catch logs it against
            // ProgressPanel and does not rethrow.
            try
            {
                // Fully qualified because both System.Windows.Forms and Microsoft.Win32 are
                // imported, and each of them declares a SaveFileDialog type.
                System.Windows.Forms.SaveFileDialog SaveDialog = new System.Windows.Forms.SaveFileDialog();
                // With only the .xlsx filter offered, the chosen name is passed to SaveAs
                // unchanged below.
                SaveDialog.Filter = "Excel Files (*.xlsx)|*.xlsx";
                // RestoreDirectory puts the process's current directory back after the dialog
                // closes. The template is located from AppDomain's BaseDirectory rather than the
                // current directory, so browsing in the dialog does not affect the template path.
                SaveDialog.RestoreDirectory = true;
                // The default name combines the GSTIN and today's date, for example
                // "<GSTIN>-GSTR-2A Reconciliation Report - 05-Jan-2024". The .xlsx extension comes
                // from the filter.
                SaveDialog.FileName = string.Format("{0}-GSTR-2A Reconciliation Report - {1}", this.GSTIN, DateTime.Now.ToString("dd-MMM-yyyy"));
                // On Cancel nothing is written, and execution falls through to clear the progress
                // flag.
                if (SaveDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Logged only when the user confirms a file name, so a cancelled dialog leaves
                    // no entry.
                    Logger.Info("Start btnExportToExcel_Click");
                    //New instance of XlsIO is created.[Equivalent to launching MS Excel with no workbooks open].
                    //The instance of XlsIO can be managed as well as modified.
                    ExcelEngine excelEngine = new ExcelEngine();
                    // The engine's Excel application object is read once here before any workbook
                    // is opened; the result is discarded.
                    _ = excelEngine.Excel;
                    //Loads or open an existing workbook through Open method of IWorkbooks
                    IWorkbook xlWorkBook = excelEngine.Excel.Workbooks.Open(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Templates\GSTR-2A Reconciliation Report.xlsx"));

                    // "Apr" and "Mar" are fallbacks only. Since they never equal "00", the lookup
                    // always runs and replaces them with the name for the selected code.
                    string AutoFromMonth = "Apr";
                    // The template opened just above must sit in a Templates folder under the
                    // application base directory. If it is missing, Open throws and the catch logs
                    // the error before any file is written.
                    if (AutoFromMonth != "00")
                    {
                        // The auto-fill start month comes from FromMonthAutoFill and is matched on
                        // Code against MonthListWithAll. The detail rows further down resolve
                        // filing periods against MonthList instead.
                        AutoFromMonth = SharedLists.MonthListWithAll.FirstOrDefault(x => x.Code == FromMonthAutoFill).Name;
                    }

                    // The same lookup pattern is applied to the auto-fill end month.
                    string AutoToMonth = "Mar";
                    if (AutoToMonth != "00")
                    {
                        // ToMonthAutoFill pairs with FromMonthAutoFill and fills the right-hand
                        // period header on every sheet.
                        AutoToMonth = SharedLists.MonthListWithAll.FirstOrDefault(x => x.Code == ToMonthAutoFill).Name;
                    }

                    // The saved-data start month starts with the same fallback and is replaced by
                    // the lookup below.
                    string SDFromMonth = "Apr";
                    if (SDFromMonth != "00")
                    {
                        // FromMonthSavedData and ToMonthSavedData form the left-hand period
                        // header, which is written to C3 on the summary sheet and to D3 on the
                        // detail sheets.
                        SDFromMonth = SharedLists.MonthListWithAll.FirstOrDefault(x => x.Code == FromMonthSavedData).Name;
                    }

                    // The saved-data end month follows the same pattern.
                    string SDToMonth = "Mar";
                    if (SDToMonth != "00")
                    {
                        // ToMonthSavedData closes the left-hand period. For example, codes whose
                        // names are "Apr" and "Mar" give "<FY> from Apr To Mar".
                        SDToMonth = SharedLists.MonthListWithAll.FirstOrDefault(x => x.Code == ToMonthSavedData).Name;
                    }

                    // Counts distinct invoices rather than rows, because one invoice can appear as
                    // several rows (one per rate). Only "Auto Filled Data" rows are counted, so a
                    // matched pair of auto-filled and saved rows counts once. Rows with CTIN,
                    // value and number all null are left out. A null list gives 0.
                    int B2bMatchInvoice = B2BMatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => new B2BInvoiceKey(x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType)).Distinct()?.Count() ?? 0;
                    // Same distinct-invoice rule as the match count, applied to the mismatch list.
                    // Only auto-filled rows are counted, so each mismatched pair counts once.
                    int B2bMismatchInvoice = B2BMismatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => new B2BInvoiceKey(x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType)).Distinct()?.Count() ?? 0;
                    // The "not in" lists are one-sided, so no ViewMode filter is applied and every
                    // row with an identifying field is counted.
                    int B2bNotInGSTAutoFillInvoices = B2BNotInGSTAutoFillData?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Select(x => new B2BInvoiceKey(x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType)).Distinct()?.Count() ?? 0;
                    // B2BInvoiceKey is a Tuple alias, and Tuple compares by value, so Distinct
                    // treats two rows as one invoice only when all six fields are equal, with null
                    // equal to null. For example, two rows for the same supplier, number, date,
                    // value, POS and type at 5% and 18% give one key and a count of 1.
                    int B2bNotInSavedDataInvoices = B2BNotInSavedData?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Select(x => new B2BInvoiceKey(x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType)).Distinct()?.Count() ?? 0;
                    // Notes use a nine-field key, including the linked invoice number and date.
                    // Two notes with the same number but different linked invoices count
                    // separately.
                    int CdnMatchInvoices = CDNMatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.NoteNum != null || x.NoteValue != null)).Select(x => (x.CTIN, x.NoteNum, x.NoteDate, x.Reason, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.NoteValue)).Distinct().Count() ?? 0;
                    // These note keys are value tuples, which also compare field by field. Because
                    // of the ?. operator the chain yields an int?, and ?? 0 turns a null list into
                    // 0.
                    int CdnMismatchInvoice = CDNMismatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.NoteNum != null || x.NoteValue != null)).Select(x => (x.CTIN, x.NoteNum, x.NoteDate, x.Reason, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.NoteValue)).Distinct().Count() ?? 0;
                    // One-sided list, so there is no ViewMode filter, the same as the B2B "not in"
                    // counts.
                    int CdnNotInGSTAutoFillInvoices = CDNNotInGSTAutoFillData?.Where(x => x.CTIN != null || x.NoteNum != null || x.NoteValue != null).Select(x => (x.CTIN, x.NoteNum, x.NoteDate, x.Reason, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.NoteValue)).Distinct().Count() ?? 0;
                    // The count for notes missing from saved data uses the same nine-field key as
                    // the other note counts.
                    int CdnNotInSavedDataInvoices = CDNNotInSavedData?.Where(x => x.CTIN != null || x.NoteNum != null || x.NoteValue != null).Select(x => (x.CTIN, x.NoteNum, x.NoteDate, x.Reason, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.NoteValue)).Distinct().Count() ?? 0;

                    // colCount holds the worksheet row number currently being written and is reset
                    // at the start of each block.
                    int colCount = 0;
                    //First Sheet
                    IWorksheet xlWorkSheet = xlWorkBook.Worksheets[0];
                    // The summary sheet puts the header values in C and H. Every detail sheet
                    // below uses D and G.
                    xlWorkSheet.Range["C2"].Text = GSTIN;
                    // TaxPayerName is written as-is. A null name writes no text.
                    xlWorkSheet.Range["H2"].Text = TaxPayerName;
                    // Header reads "<FY> from <month> To <month>". The saved-data period goes on
                    // the left and the auto-fill period on the right.
                    xlWorkSheet.Range["C3"].Text = String.Format("{0} from {1} To {2}", FYSavedData, SDFromMonth, SDToMonth);
                    // The right-hand header is built from FYAutoFill and the auto-fill months and
                    // is repeated on every sheet in the same form.
                    xlWorkSheet.Range["H3"].Text = String.Format("{0} from {1} To {2}", FYAutoFill, AutoFromMonth, AutoToMonth);

                    // B2B summary rows start at row 6. The CDN block starts at fixed row 18
                    // whatever the B2B count, so B2B rows beyond row 17 would land in the CDN
                    // block.
                    colCount = 6;
                    // One worksheet row per summary entry, in list order, starting at row 6.
                    foreach (ReconciliationSmryModel item in B2bReconciliationSummary)
                    {
                        // Alignment is set on every cell, which overrides whatever alignment the
                        // template gave that row.
                        xlWorkSheet.Range["A" + colCount.ToString()].Text = item?.RecType ?? ""; xlWorkSheet.Range["A" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                        // Column B holds ViewMode, which tells the reader which side of the
                        // reconciliation the summary row describes.
                        xlWorkSheet.Range["B" + colCount.ToString()].Text = item?.ViewMode ?? ""; xlWorkSheet.Range["B" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                        // RecCount is formatted with no format string, so 1234 is written as
                        // "1234" without the Indian grouping used for the amounts.
                        xlWorkSheet.Range["C" + colCount.ToString()].Text = item.RecCount.ToString(); xlWorkSheet.Range["C" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                        // The en-IN "N2" format uses Indian digit grouping; for example, 1234567.5
                        // is written as "12,34,567.50". Values are written as text, not numbers,
                        // so the cells do not sum in Excel.
                        xlWorkSheet.Range["D" + colCount.ToString()].Text = (item?.InvoiceValue ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["D" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                        // Taxable value goes in column E with the same en-IN two-decimal text as
                        // the invoice value.
                        xlWorkSheet.Range["E" + colCount.ToString()].Text = (item?.TaxableValue ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["E" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                        // IGST goes in column F. A null value is written as "0.00".
                        xlWorkSheet.Range["F" + colCount.ToString()].Text = (item?.Igst ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["F" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                        // CGST goes in column G.
                        xlWorkSheet.Range["G" + colCount.ToString()].Text = (item?.Cgst ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["G" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                        // SGST goes in column H.
                        xlWorkSheet.Range["H" + colCount.ToString()].Text = (item?.Sgst ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["H" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                        // Cess goes in column I.
                        xlWorkSheet.Range["I" + colCount.ToString()].Text = (item?.Cess ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["I" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                        // Unlike on the detail sheets, total tax here is taken from the summary
                        // entry and not recomputed from the components.
                        xlWorkSheet.Range["J" + colCount.ToString()].Text = (item?.TotalTax ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["J" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                        // Moves to the next summary row. Nothing else limits how many rows are
                        // written.
                        colCount++;
                    }
                    // CDN summary has one extra column (NoteType in B), which shifts the amounts
                    // one column right compared with the B2B block.
                    colCount = 18;
                    // CDN summary entries are written from row 18 onward, in list order.
                    foreach (ReconciliationSmryModel item in CdnReconciliationSummary)
                    {
                        // RecType goes in A, the same as in the B2B block.
                        xlWorkSheet.Range["A" + colCount.ToString()].Text = item?.RecType ?? ""; xlWorkSheet.Range["A" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                        // NoteType is written exactly as stored in the summary entry. Unlike on
                        // the detail sheets, it is not mapped to a display name through
                        // GSTR2List.NoteType.
                        xlWorkSheet.Range["B" + colCount.ToString()].Text = item?.NoteType ?? ""; xlWorkSheet.Range["B" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                        // ViewMode moves to column C here because NoteType takes B.
                        xlWorkSheet.Range["C" + colCount.ToString()].Text = item?.ViewMode ?? ""; xlWorkSheet.Range["C" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                        // The record count sits in D, one column right of its B2B position.
                        xlWorkSheet.Range["D" + colCount.ToString()].Text = item.RecCount.ToString(); xlWorkSheet.Range["D" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                        // Note amounts are written as en-IN text in E to K, in the same order as
                        // the B2B amounts in D to J.
                        xlWorkSheet.Range["E" + colCount.ToString()].Text = (item?.InvoiceValue ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["E" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                        // Taxable value goes in F.
                        xlWorkSheet.Range["F" + colCount.ToString()].Text = (item?.TaxableValue ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["F" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                        // IGST goes in G.
                        xlWorkSheet.Range["G" + colCount.ToString()].Text = (item?.Igst ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["G" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                        // CGST goes in H.
                        xlWorkSheet.Range["H" + colCount.ToString()].Text = (item?.Cgst ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["H" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                        // SGST goes in I.
                        xlWorkSheet.Range["I" + colCount.ToString()].Text = (item?.Sgst ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["I" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                        // Cess goes in J.
                        xlWorkSheet.Range["J" + colCount.ToString()].Text = (item?.Cess ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["J" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                        // Total tax comes from the summary entry, as in the B2B block.
                        xlWorkSheet.Range["K" + colCount.ToString()].Text = (item?.TotalTax ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["K" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                        // Next CDN summary row.
                        colCount++;
                    }

                    //Second Sheet
                    xlWorkSheet = xlWorkBook.Worksheets[1];
                    // The detail-sheet header starts here. The same four header cells are filled
                    // on each of the eight detail sheets.
                    xlWorkSheet.Range["D2"].Text = GSTIN;
                    // Taxpayer name goes in G2 on the detail sheets.
                    xlWorkSheet.Range["G2"].Text = TaxPayerName;
                    // The saved-data period goes in D3.
                    xlWorkSheet.Range["D3"].Text = String.Format("{0} from {1} To {2}", FYSavedData, SDFromMonth, SDToMonth);
                    // The auto-fill period goes in G3.
                    xlWorkSheet.Range["G3"].Text = String.Format("{0} from {1} To {2}", FYAutoFill, AutoFromMonth, AutoToMonth);
                    // The invoice count goes in L3 on the B2B sheets. The CDN sheets use K3
                    // because their layout is narrower.
                    xlWorkSheet.Range["L3"].Text = B2bMatchInvoice.ToString();
                    // With no counted invoices the sheet keeps only its header, even if the list
                    // holds rows that have no identifying fields.
                    if (B2bMatchInvoice > 0)
                    {
                        // The label is set before the delay so the dispatcher can draw it during
                        // the await.
                        ProgressPanel.progressText = "Exporting B2B Match...";
                        // The short delay yields to the dispatcher so the new progress text is
                        // drawn before the long synchronous fill.
                        await Task.Delay(20);
                        // Detail rows start at row 5 below the template's four header rows.
                        colCount = 5;
                        // Every row of the list is written, including saved-data rows and rows
                        // with no identifying fields. The sheet can therefore hold more rows than
                        // the count in L3; a matched pair gives two rows but counts once.
                        foreach (B2BInv item in B2BMatchData)
                        {
                            // FilingPeriod is read as a two-character month code followed by the
                            // year. For example, "04" + "2023" gives "<month name>-2023". Empty
                            // periods leave the cell blank.
                            if (!string.IsNullOrEmpty(item.FilingPeriod)) { xlWorkSheet.Range["A" + colCount.ToString()].Text = SharedLists.MonthList.FirstOrDefault(x => x.Code == item.FilingPeriod.Substring(0, 2)).Name + "-" + item.FilingPeriod.Substring(2); }
                            // Alignment is applied even when the filing period was empty and the
                            // cell has no text.
                            xlWorkSheet.Range["A" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // ViewMode in B marks each row as coming from the auto-filled side or
                            // the saved side.
                            xlWorkSheet.Range["B" + colCount.ToString()].Text = item?.ViewMode ?? ""; xlWorkSheet.Range["B" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // The supplier GSTIN goes in C. A null value writes an empty string.
                            xlWorkSheet.Range["C" + colCount.ToString()].Text = item?.CTIN ?? ""; xlWorkSheet.Range["C" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // Supplier trade name goes in D as stored.
                            xlWorkSheet.Range["D" + colCount.ToString()].Text = item?.CTINTradeName ?? ""; xlWorkSheet.Range["D" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // The invoice number is written as text, so leading zeros and
                            // separators are kept.
                            xlWorkSheet.Range["E" + colCount.ToString()].Text = item?.InvoiceNum ?? ""; xlWorkSheet.Range["E" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // A DateTime.MinValue date is treated as no date and leaves the cell
                            // blank.
                            if (item.InvoiceDate != null && item.InvoiceDate != DateTime.MinValue) { xlWorkSheet.Range["F" + colCount.ToString()].Text = item.InvoiceDate.Value.ToString("dd/MM/yyyy"); }
                            // Column F stays centred whether or not a date was written.
                            xlWorkSheet.Range["F" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // Code-to-name lookups fall back to an empty cell when the list or the
                            // code is missing.
                            xlWorkSheet.Range["G" + colCount.ToString()].Text = GSTR2List.B2BInvoiceType?.FirstOrDefault(x => x.Code == item.InvoiceType)?.Name ?? ""; xlWorkSheet.Range["G" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // A null invoice value is written as "0.00", so a missing value and a
                            // real zero look the same in the sheet.
                            xlWorkSheet.Range["H" + colCount.ToString()].Text = (item?.InvoiceValue ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["H" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            // The place-of-supply code is shown as its state name from
                            // StateCodeList. An unknown code or a null list leaves the cell empty.
                            xlWorkSheet.Range["I" + colCount.ToString()].Text = SharedLists.StateCodeList?.FirstOrDefault(x => x.Code == item.POS)?.Name ?? ""; xlWorkSheet.Range["I" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // Reverse charge is shown through YesNoList in the same way, and an
                            // unmatched code gives an empty cell.
                            xlWorkSheet.Range["J" + colCount.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == item.ReverseCharge)?.Name ?? ""; xlWorkSheet.Range["J" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // The rate uses the same two-decimal text, so 18 becomes "18.00".
                            xlWorkSheet.Range["K" + colCount.ToString()].Text = (item?.Rate ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["K" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            // Taxable value goes in L.
                            xlWorkSheet.Range["L" + colCount.ToString()].Text = (item?.TaxableValue ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["L" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            // IGST goes in M and is one of the four inputs to the total in Q.
                            xlWorkSheet.Range["M" + colCount.ToString()].Text = (item?.IGSTAmt ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["M" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            // CGST goes in N.
                            xlWorkSheet.Range["N" + colCount.ToString()].Text = (item?.CGSTAmt ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["N" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            // SGST goes in O.
                            xlWorkSheet.Range["O" + colCount.ToString()].Text = (item?.SGSTAmt ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["O" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            // Cess goes in P and is the last input to the total.
                            xlWorkSheet.Range["P" + colCount.ToString()].Text = (item?.InvCessAmt ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["P" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            // Total tax is IGST + CGST + SGST + cess, with nulls taken as 0. For
                            // example, 900 + 0 + 0 + 50 = 950.00.
                            xlWorkSheet.Range["Q" + colCount.ToString()].Text = ((item?.IGSTAmt ?? 0.0) + (item?.CGSTAmt ?? 0.0) + (item?.SGSTAmt ?? 0.0) + (item?.InvCessAmt ?? 0.0)).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["Q" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            // An empty or null GSTR-3B status leaves column R blank. Any other
                            // value is replaced by its YesNoList name.
                            if (!string.IsNullOrEmpty(item.Gstr3BFilingStatus)) { xlWorkSheet.Range["R" + colCount.ToString()].Text = SharedLists.YesNoList.FirstOrDefault(x => x.Code == item.Gstr3BFilingStatus).Name; }
                            // R keeps left alignment even when it has no text.
                            xlWorkSheet.Range["R" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // The cancellation date is a string and is written exactly as stored,
                            // not reformatted like the invoice date.
                            xlWorkSheet.Range["S" + colCount.ToString()].Text = item?.DateOfCancellationOfSupplier ?? ""; xlWorkSheet.Range["S" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // The supplier's filing period is copied as stored text.
                            xlWorkSheet.Range["T" + colCount.ToString()].Text = item.FilingPeriodOfGstr1Or5OfSupplier ?? ""; xlWorkSheet.Range["T" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // The return period text is copied as stored.
                            xlWorkSheet.Range["U" + colCount.ToString()].Text = item?.ReturnPeriodInWhichOriginalInvoiceIsVisible ?? ""; xlWorkSheet.Range["U" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // AmendmentType is copied as stored into the last column, V.
                            xlWorkSheet.Range["V" + colCount.ToString()].Text = item?.AmendmentType ?? ""; xlWorkSheet.Range["V" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // The row advances once per source row whether it was counted or not.
                            colCount++;
                        }
                    }
                    //Third Sheet
                    xlWorkSheet = xlWorkBook.Worksheets[2];
                    // Third sheet: the B2B mismatch list, with the same header cells as the match
                    // sheet.
                    xlWorkSheet.Range["D2"].Text = GSTIN;
                    // Taxpayer name in G2.
                    xlWorkSheet.Range["G2"].Text = TaxPayerName;
                    // Saved-data period in D3.
                    xlWorkSheet.Range["D3"].Text = String.Format("{0} from {1} To {2}", FYSavedData, SDFromMonth, SDToMonth);
                    // Auto-fill period in G3.
                    xlWorkSheet.Range["G3"].Text = String.Format("{0} from {1} To {2}", FYAutoFill, AutoFromMonth, AutoToMonth);
                    // The mismatch count excludes saved rows, so it is roughly half the number of
                    // rows written below.
                    xlWorkSheet.Range["L3"].Text = B2bMismatchInvoice.ToString();
                    // An empty mismatch result leaves only the template header and the count 0.
                    if (B2bMismatchInvoice > 0)
                    {
                        // The progress label is set for the mismatch sheet.
                        ProgressPanel.progressText = "Exporting B2B Mismatch...";
                        // The dispatcher gets a short break so the label can be drawn.
                        await Task.Delay(20);
                        // Detail rows again start at row 5.
                        colCount = 5;
                        // Auto-filled and saved rows are written in list order, so a pair sits in
                        // adjacent rows only if the list keeps them together.
                        foreach (B2BInv item in B2BMismatchData)
                        {
                            // The filing-period cell follows the same month-code rule as on the
                            // match sheet.
                            if (!string.IsNullOrEmpty(item.FilingPeriod)) { xlWorkSheet.Range["A" + colCount.ToString()].Text = SharedLists.MonthList.FirstOrDefault(x => x.Code == item.FilingPeriod.Substring(0, 2)).Name + "-" + item.FilingPeriod.Substring(2); }
                            xlWorkSheet.Range["A" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // ViewMode in B also drives the highlighting below, which checks
                            // whether it starts with "Auto".
                            xlWorkSheet.Range["B" + colCount.ToString()].Text = item?.ViewMode ?? ""; xlWorkSheet.Range["B" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["C" + colCount.ToString()].Text = item?.CTIN ?? ""; xlWorkSheet.Range["C" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["D" + colCount.ToString()].Text = item?.CTINTradeName ?? ""; xlWorkSheet.Range["D" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["E" + colCount.ToString()].Text = item?.InvoiceNum ?? ""; xlWorkSheet.Range["E" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // Invoice date in dd/MM/yyyy form, left blank for null or
                            // DateTime.MinValue.
                            if (item.InvoiceDate != null && item.InvoiceDate != DateTime.MinValue) { xlWorkSheet.Range["F" + colCount.ToString()].Text = item.InvoiceDate.Value.ToString("dd/MM/yyyy"); }
                            xlWorkSheet.Range["F" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // Invoice type code mapped to its name through
                            // GSTR2List.B2BInvoiceType.
                            xlWorkSheet.Range["G" + colCount.ToString()].Text = GSTR2List.B2BInvoiceType?.FirstOrDefault(x => x.Code == item.InvoiceType)?.Name ?? ""; xlWorkSheet.Range["G" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["H" + colCount.ToString()].Text = (item?.InvoiceValue ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["H" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            // Place of supply resolved through StateCodeList, the same as on the
                            // match sheet.
                            xlWorkSheet.Range["I" + colCount.ToString()].Text = SharedLists.StateCodeList?.FirstOrDefault(x => x.Code == item.POS)?.Name ?? ""; xlWorkSheet.Range["I" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["J" + colCount.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == item.ReverseCharge)?.Name ?? ""; xlWorkSheet.Range["J" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // Rate in K, the column coloured when RateMismatchFlag is 2.
                            xlWorkSheet.Range["K" + colCount.ToString()].Text = (item?.Rate ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["K" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            // Taxable value in L, the column coloured when
                            // TaxableValueMismatchFlag is 2.
                            xlWorkSheet.Range["L" + colCount.ToString()].Text = (item?.TaxableValue ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["L" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["M" + colCount.ToString()].Text = (item?.IGSTAmt ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["M" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["N" + colCount.ToString()].Text = (item?.CGSTAmt ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["N" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["O" + colCount.ToString()].Text = (item?.SGSTAmt ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["O" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["P" + colCount.ToString()].Text = (item?.InvCessAmt ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["P" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            // The total in Q is recomputed here and gets highlighted whenever any
                            // of its four components differs.
                            xlWorkSheet.Range["Q" + colCount.ToString()].Text = ((item?.IGSTAmt ?? 0.0) + (item?.CGSTAmt ?? 0.0) + (item?.SGSTAmt ?? 0.0) + (item?.InvCessAmt ?? 0.0)).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["Q" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            // GSTR-3B status in R follows the same empty-means-blank rule.
                            if (!string.IsNullOrEmpty(item.Gstr3BFilingStatus)) { xlWorkSheet.Range["R" + colCount.ToString()].Text = SharedLists.YesNoList.FirstOrDefault(x => x.Code == item.Gstr3BFilingStatus).Name; }
                            xlWorkSheet.Range["R" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["S" + colCount.ToString()].Text = item?.DateOfCancellationOfSupplier ?? ""; xlWorkSheet.Range["S" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // Text columns S to V are copied as stored, as on the match sheet.
                            xlWorkSheet.Range["T" + colCount.ToString()].Text = item?.FilingPeriodOfGstr1Or5OfSupplier ?? ""; xlWorkSheet.Range["T" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["U" + colCount.ToString()].Text = item?.ReturnPeriodInWhichOriginalInvoiceIsVisible ?? ""; xlWorkSheet.Range["U" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["V" + colCount.ToString()].Text = item?.AmendmentType ?? ""; xlWorkSheet.Range["V" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // Field highlighting is applied only on auto-filled rows. Flag value 2
                            // marks a field that differs from the saved counterpart.
                            if (item != null && item.ViewMode.StartsWith("Auto"))
                            {
                                // Each flag colours only its own cell with a LightPink fill; any
                                // flag value other than 2 leaves the template's fill. Saved-data
                                // rows skip this block, so only the auto-filled row of a pair is
                                // coloured.
                                if (item.CTINMismatchFlag == 2) { xlWorkSheet.Range["C" + colCount.ToString()].CellStyle.Color = System.Drawing.Color.LightPink; };
                                // An invoice number difference colours E.
                                if (item.InvoiceNumMismatchFlag == 2) { xlWorkSheet.Range["E" + colCount.ToString()].CellStyle.Color = System.Drawing.Color.LightPink; };
                                // A date difference colours F, even when F was left blank for a
                                // missing date.
                                if (item.InvoiceDateMismatchFlag == 2) { xlWorkSheet.Range["F" + colCount.ToString()].CellStyle.Color = System.Drawing.Color.LightPink; };
                                // An invoice type difference colours G.
                                if (item.InvoiceTypeMismatchFlag == 2) { xlWorkSheet.Range["G" + colCount.ToString()].CellStyle.Color = System.Drawing.Color.LightPink; };
                                // An invoice value difference colours H.
                                if (item.InvoiceValueMismatchFlag == 2) { xlWorkSheet.Range["H" + colCount.ToString()].CellStyle.Color = System.Drawing.Color.LightPink; };
                                // A place-of-supply difference colours I.
                                if (item.POSMismatchFlag == 2) { xlWorkSheet.Range["I" + colCount.ToString()].CellStyle.Color = System.Drawing.Color.LightPink; };
                                // A reverse-charge difference colours J.
                                if (item.ReverseChargeMismatchFlag == 2) { xlWorkSheet.Range["J" + colCount.ToString()].CellStyle.Color = System.Drawing.Color.LightPink; };
                                // A rate difference colours K.
                                if (item.RateMismatchFlag == 2) { xlWorkSheet.Range["K" + colCount.ToString()].CellStyle.Color = System.Drawing.Color.LightPink; };
                                // A taxable value difference colours L.
                                if (item.TaxableValueMismatchFlag == 2) { xlWorkSheet.Range["L" + colCount.ToString()].CellStyle.Color = System.Drawing.Color.LightPink; };
                                // A differing tax component also colours the total column Q,
                                // because Q is derived from the components.
                                if (item.IGSTAmtMismatchFlag == 2) { xlWorkSheet.Range["M" + colCount.ToString()].CellStyle.Color = System.Drawing.Color.LightPink; xlWorkSheet.Range["Q" + colCount.ToString()].CellStyle.Color = System.Drawing.Color.LightPink; };
                                // Setting Q again when several tax flags are 2 has the same result
                                // as setting it once.
                                if (item.CGSTAmtMismatchFlag == 2) { xlWorkSheet.Range["N" + colCount.ToString()].CellStyle.Color = System.Drawing.Color.LightPink; xlWorkSheet.Range["Q" + colCount.ToString()].CellStyle.Color = System.Drawing.Color.LightPink; };
                                // An SGST difference colours O and the total Q.
                                if (item.SGSTAmtMismatchFlag == 2) { xlWorkSheet.Range["O" + colCount.ToString()].CellStyle.Color = System.Drawing.Color.LightPink; xlWorkSheet.Range["Q" + colCount.ToString()].CellStyle.Color = System.Drawing.Color.LightPink; };
                                // A cess difference colours P and the total Q.
                                if (item.InvCessAmtMismatchFlag == 2) { xlWorkSheet.Range["P" + colCount.ToString()].CellStyle.Color = System.Drawing.Color.LightPink; xlWorkSheet.Range["Q" + colCount.ToString()].CellStyle.Color = System.Drawing.Color.LightPink; };
                            }
                            // Advances past the written row, whether or not it was highlighted.
                            colCount++;
                        }
                    }
                    //Fourth Sheet
                    xlWorkSheet = xlWorkBook.Worksheets[3];
                    // Fourth sheet: B2B rows missing from saved data, written to worksheet index
                    // 3.
                    xlWorkSheet.Range["D2"].Text = GSTIN;
                    // Taxpayer name in G2.
                    xlWorkSheet.Range["G2"].Text = TaxPayerName;
                    // Saved-data period in D3.
                    xlWorkSheet.Range["D3"].Text = String.Format("{0} from {1} To {2}", FYSavedData, SDFromMonth, SDToMonth);
                    // Auto-fill period in G3.
                    xlWorkSheet.Range["G3"].Text = String.Format("{0} from {1} To {2}", FYAutoFill, AutoFromMonth, AutoToMonth);
                    // This count has no ViewMode filter, so it covers every identifiable row in
                    // the list.
                    xlWorkSheet.Range["L3"].Text = B2bNotInSavedDataInvoices.ToString();
                    // Rows are written only when at least one identifiable invoice exists.
                    if (B2bNotInSavedDataInvoices > 0)
                    {
                        // The progress label refers to saved data as the purchase register.
                        ProgressPanel.progressText = "Exporting B2B Not In Purchase Register...";
                        // Short yield so the label is drawn.
                        await Task.Delay(20);
                        // Rows start at 5 again.
                        colCount = 5;
                        // This sheet has no highlighting, because the rows have no counterpart to
                        // compare against.
                        foreach (B2BInv item in B2BNotInSavedData)
                        {
                            // Filing-period month name and year, as on the earlier sheets.
                            if (!string.IsNullOrEmpty(item.FilingPeriod)) { xlWorkSheet.Range["A" + colCount.ToString()].Text = SharedLists.MonthList.FirstOrDefault(x => x.Code == item.FilingPeriod.Substring(0, 2)).Name + "-" + item.FilingPeriod.Substring(2); }
                            xlWorkSheet.Range["A" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["B" + colCount.ToString()].Text = item?.ViewMode ?? ""; xlWorkSheet.Range["B" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["C" + colCount.ToString()].Text = item?.CTIN ?? ""; xlWorkSheet.Range["C" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["D" + colCount.ToString()].Text = item?.CTINTradeName ?? ""; xlWorkSheet.Range["D" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["E" + colCount.ToString()].Text = item?.InvoiceNum ?? ""; xlWorkSheet.Range["E" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // Invoice date rule: null or MinValue leaves F empty.
                            if (item.InvoiceDate != null && item.InvoiceDate != DateTime.MinValue) { xlWorkSheet.Range["F" + colCount.ToString()].Text = item.InvoiceDate.Value.ToString("dd/MM/yyyy"); }
                            xlWorkSheet.Range["F" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // Invoice type name from GSTR2List.B2BInvoiceType.
                            xlWorkSheet.Range["G" + colCount.ToString()].Text = GSTR2List.B2BInvoiceType?.FirstOrDefault(x => x.Code == item.InvoiceType)?.Name ?? ""; xlWorkSheet.Range["G" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["H" + colCount.ToString()].Text = (item?.InvoiceValue ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["H" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["I" + colCount.ToString()].Text = SharedLists.StateCodeList?.FirstOrDefault(x => x.Code == item.POS)?.Name ?? ""; xlWorkSheet.Range["I" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["J" + colCount.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == item.ReverseCharge)?.Name ?? ""; xlWorkSheet.Range["J" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["K" + colCount.ToString()].Text = (item?.Rate ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["K" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["L" + colCount.ToString()].Text = (item?.TaxableValue ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["L" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["M" + colCount.ToString()].Text = (item?.IGSTAmt ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["M" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["N" + colCount.ToString()].Text = (item?.CGSTAmt ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["N" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["O" + colCount.ToString()].Text = (item?.SGSTAmt ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["O" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["P" + colCount.ToString()].Text = (item?.InvCessAmt ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["P" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            // The total in Q is IGST + CGST + SGST + cess, with nulls counted as
                            // 0.
                            xlWorkSheet.Range["Q" + colCount.ToString()].Text = ((item?.IGSTAmt ?? 0.0) + (item?.CGSTAmt ?? 0.0) + (item?.SGSTAmt ?? 0.0) + (item?.InvCessAmt ?? 0.0)).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["Q" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            // GSTR-3B status through YesNoList when present.
                            if (!string.IsNullOrEmpty(item.Gstr3BFilingStatus)) { xlWorkSheet.Range["R" + colCount.ToString()].Text = SharedLists.YesNoList.FirstOrDefault(x => x.Code == item.Gstr3BFilingStatus).Name; }
                            xlWorkSheet.Range["R" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["S" + colCount.ToString()].Text = item?.DateOfCancellationOfSupplier ?? ""; xlWorkSheet.Range["S" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["T" + colCount.ToString()].Text = item?.FilingPeriodOfGstr1Or5OfSupplier ?? ""; xlWorkSheet.Range["T" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["U" + colCount.ToString()].Text = item?.ReturnPeriodInWhichOriginalInvoiceIsVisible ?? ""; xlWorkSheet.Range["U" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // AmendmentType closes the row in V.
                            xlWorkSheet.Range["V" + colCount.ToString()].Text = item?.AmendmentType ?? ""; xlWorkSheet.Range["V" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // Next row of the not-in-saved list.
                            colCount++;
                        }
                    }
                    //Fifth Sheet
                    xlWorkSheet = xlWorkBook.Worksheets[4];
                    // Fifth sheet: B2B rows missing from the auto-filled data, written to
                    // worksheet index 4.
                    xlWorkSheet.Range["D2"].Text = GSTIN;
                    // Taxpayer name in G2.
                    xlWorkSheet.Range["G2"].Text = TaxPayerName;
                    // Saved-data period in D3.
                    xlWorkSheet.Range["D3"].Text = String.Format("{0} from {1} To {2}", FYSavedData, SDFromMonth, SDToMonth);
                    // Auto-fill period in G3.
                    xlWorkSheet.Range["G3"].Text = String.Format("{0} from {1} To {2}", FYAutoFill, AutoFromMonth, AutoToMonth);
                    // This count, like the previous sheet's, includes every identifiable row
                    // regardless of ViewMode.
                    xlWorkSheet.Range["L3"].Text = B2bNotInGSTAutoFillInvoices.ToString();
                    // If nothing is identifiable, the sheet keeps its header with 0 in L3.
                    if (B2bNotInGSTAutoFillInvoices > 0)
                    {
                        // The progress label for this sheet names the GSTR-2A autofill.
                        ProgressPanel.progressText = "Exporting B2B Not In GSTR-2A Autofill...";
                        // Short yield so the label is drawn.
                        await Task.Delay(20);
                        // Rows start at 5.
                        colCount = 5;
                        // Same column layout as the other B2B sheets, without highlighting.
                        foreach (B2BInv item in B2BNotInGSTAutoFillData)
                        {
                            // Filing-period month name and year, as above.
                            if (!string.IsNullOrEmpty(item.FilingPeriod)) { xlWorkSheet.Range["A" + colCount.ToString()].Text = SharedLists.MonthList.FirstOrDefault(x => x.Code == item.FilingPeriod.Substring(0, 2)).Name + "-" + item.FilingPeriod.Substring(2); }
                            xlWorkSheet.Range["A" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["B" + colCount.ToString()].Text = item?.ViewMode ?? ""; xlWorkSheet.Range["B" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["C" + colCount.ToString()].Text = item?.CTIN ?? ""; xlWorkSheet.Range["C" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["D" + colCount.ToString()].Text = item?.CTINTradeName ?? ""; xlWorkSheet.Range["D" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["E" + colCount.ToString()].Text = item?.InvoiceNum ?? ""; xlWorkSheet.Range["E" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // Invoice date rule as on the other B2B sheets.
                            if (item.InvoiceDate != null && item.InvoiceDate != DateTime.MinValue) { xlWorkSheet.Range["F" + colCount.ToString()].Text = item.InvoiceDate.Value.ToString("dd/MM/yyyy"); }
                            xlWorkSheet.Range["F" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["G" + colCount.ToString()].Text = GSTR2List.B2BInvoiceType?.FirstOrDefault(x => x.Code == item.InvoiceType)?.Name ?? ""; xlWorkSheet.Range["G" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["H" + colCount.ToString()].Text = (item?.InvoiceValue ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["H" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["I" + colCount.ToString()].Text = SharedLists.StateCodeList?.FirstOrDefault(x => x.Code == item.POS)?.Name ?? ""; xlWorkSheet.Range["I" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["J" + colCount.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == item.ReverseCharge)?.Name ?? ""; xlWorkSheet.Range["J" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["K" + colCount.ToString()].Text = (item?.Rate ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["K" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["L" + colCount.ToString()].Text = (item?.TaxableValue ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["L" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["M" + colCount.ToString()].Text = (item?.IGSTAmt ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["M" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["N" + colCount.ToString()].Text = (item?.CGSTAmt ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["N" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["O" + colCount.ToString()].Text = (item?.SGSTAmt ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["O" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["P" + colCount.ToString()].Text = (item?.InvCessAmt ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["P" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            // Recomputed total tax in Q.
                            xlWorkSheet.Range["Q" + colCount.ToString()].Text = ((item?.IGSTAmt ?? 0.0) + (item?.CGSTAmt ?? 0.0) + (item?.SGSTAmt ?? 0.0) + (item?.InvCessAmt ?? 0.0)).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["Q" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            // GSTR-3B status through YesNoList when present.
                            if (!string.IsNullOrEmpty(item.Gstr3BFilingStatus)) { xlWorkSheet.Range["R" + colCount.ToString()].Text = SharedLists.YesNoList.FirstOrDefault(x => x.Code == item.Gstr3BFilingStatus).Name; }
                            xlWorkSheet.Range["R" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["S" + colCount.ToString()].Text = item?.DateOfCancellationOfSupplier ?? ""; xlWorkSheet.Range["S" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["T" + colCount.ToString()].Text = item?.FilingPeriodOfGstr1Or5OfSupplier ?? ""; xlWorkSheet.Range["T" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["U" + colCount.ToString()].Text = item?.ReturnPeriodInWhichOriginalInvoiceIsVisible ?? ""; xlWorkSheet.Range["U" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // AmendmentType in V.
                            xlWorkSheet.Range["V" + colCount.ToString()].Text = item?.AmendmentType ?? ""; xlWorkSheet.Range["V" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // Next row.
                            colCount++;
                        }
                    }
                    //Sixth Sheet
                    xlWorkSheet = xlWorkBook.Worksheets[5];
                    // Sixth sheet: matched credit and debit notes, written to worksheet index 5.
                    xlWorkSheet.Range["D2"].Text = GSTIN;
                    // Taxpayer name in G2.
                    xlWorkSheet.Range["G2"].Text = TaxPayerName;
                    // Saved-data period in D3.
                    xlWorkSheet.Range["D3"].Text = String.Format("{0} from {1} To {2}", FYSavedData, SDFromMonth, SDToMonth);
                    // Auto-fill period in G3.
                    xlWorkSheet.Range["G3"].Text = String.Format("{0} from {1} To {2}", FYAutoFill, AutoFromMonth, AutoToMonth);
                    // CDN sheets put the note count in K3.
                    xlWorkSheet.Range["K3"].Text = CdnMatchInvoices.ToString();
                    // No rows are written unless at least one auto-filled note with an identifying
                    // field exists.
                    if (CdnMatchInvoices > 0)
                    {
                        // The progress label for the note match sheet.
                        ProgressPanel.progressText = "Exporting CDNR Exact Match...";
                        // Short yield so the label is drawn.
                        await Task.Delay(20);
                        // Note rows also start at row 5.
                        colCount = 5;
                        // As on the B2B match sheet, every row of the list is written, including
                        // saved-data rows.
                        foreach (CreditDebit item in CDNMatchData)
                        {
                            // The filing-period cell uses the same month-code rule as for
                            // invoices.
                            if (!string.IsNullOrEmpty(item.FilingPeriod)) { xlWorkSheet.Range["A" + colCount.ToString()].Text = SharedLists.MonthList.FirstOrDefault(x => x.Code == item.FilingPeriod.Substring(0, 2)).Name + "-" + item.FilingPeriod.Substring(2); }
                            xlWorkSheet.Range["A" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["B" + colCount.ToString()].Text = item?.ViewMode ?? ""; xlWorkSheet.Range["B" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["C" + colCount.ToString()].Text = item?.CTIN ?? ""; xlWorkSheet.Range["C" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["D" + colCount.ToString()].Text = item?.CTINTradeName ?? ""; xlWorkSheet.Range["D" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // The note type code is shown as its name from GSTR2List.NoteType, so
                            // this column can differ from the raw NoteType in the summary block.
                            xlWorkSheet.Range["E" + colCount.ToString()].Text = GSTR2List.NoteType?.FirstOrDefault(x => x.Code == item.NoteType)?.Name ?? ""; xlWorkSheet.Range["E" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // The note number is written as text in F.
                            xlWorkSheet.Range["F" + colCount.ToString()].Text = item?.NoteNum ?? ""; xlWorkSheet.Range["F" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // Same empty-date rule as invoices: null or MinValue leaves the date
                            // cell blank.
                            if (item.NoteDate != null && item.NoteDate != DateTime.MinValue) { xlWorkSheet.Range["G" + colCount.ToString()].Text = item.NoteDate.Value.ToString("dd/MM/yyyy"); }
                            // Centring is kept on G whether or not a date was written.
                            xlWorkSheet.Range["G" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // Note value in H, where B2B sheets have the invoice value. Place of
                            // supply and reverse charge are not written on note sheets.
                            xlWorkSheet.Range["H" + colCount.ToString()].Text = (item?.NoteValue ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["H" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            // Rate in I.
                            xlWorkSheet.Range["I" + colCount.ToString()].Text = (item?.Rate ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["I" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            // Taxable value in J.
                            xlWorkSheet.Range["J" + colCount.ToString()].Text = (item?.TaxableValue ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["J" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            // IGST in K, the first input to the total in O.
                            xlWorkSheet.Range["K" + colCount.ToString()].Text = (item?.IGSTAmt ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["K" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            // CGST in L.
                            xlWorkSheet.Range["L" + colCount.ToString()].Text = (item?.CGSTAmt ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["L" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            // SGST in M.
                            xlWorkSheet.Range["M" + colCount.ToString()].Text = (item?.SGSTAmt ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["M" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            // Cess in N.
                            xlWorkSheet.Range["N" + colCount.ToString()].Text = (item?.InvCessAmt ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["N" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            // For notes the total tax goes in column O, computed the same way as
                            // the B2B total.
                            xlWorkSheet.Range["O" + colCount.ToString()].Text = ((item?.IGSTAmt ?? 0.0) + (item?.CGSTAmt ?? 0.0) + (item?.SGSTAmt ?? 0.0) + (item?.InvCessAmt ?? 0.0)).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["O" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            // GSTR-3B status goes in P on note sheets, mapped through YesNoList
                            // only when present.
                            if (!string.IsNullOrEmpty(item.Gstr3BFilingStatus)) { xlWorkSheet.Range["P" + colCount.ToString()].Text = SharedLists.YesNoList.FirstOrDefault(x => x.Code == item.Gstr3BFilingStatus).Name; }
                            xlWorkSheet.Range["P" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // The cancellation date is copied as stored into Q.
                            xlWorkSheet.Range["Q" + colCount.ToString()].Text = item?.DateOfCancellationOfSupplier ?? ""; xlWorkSheet.Range["Q" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // The supplier's filing period goes in R.
                            xlWorkSheet.Range["R" + colCount.ToString()].Text = item?.FilingPeriodOfGstr1Or5OfSupplier ?? ""; xlWorkSheet.Range["R" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // The return period text goes in S.
                            xlWorkSheet.Range["S" + colCount.ToString()].Text = item?.ReturnPeriodInWhichOriginalInvoiceIsVisible ?? ""; xlWorkSheet.Range["S" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // AmendmentType ends the note row in T.
                            xlWorkSheet.Range["T" + colCount.ToString()].Text = item?.AmendmentType ?? ""; xlWorkSheet.Range["T" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // Next note row.
                            colCount++;
                        }
                    }
                    //Seventh Sheet
                    xlWorkSheet = xlWorkBook.Worksheets[6];
                    // Seventh sheet: mismatched notes, written to worksheet index 6.
                    xlWorkSheet.Range["D2"].Text = GSTIN;
                    // Taxpayer name in G2.
                    xlWorkSheet.Range["G2"].Text = TaxPayerName;
                    // Saved-data period in D3.
                    xlWorkSheet.Range["D3"].Text = String.Format("{0} from {1} To {2}", FYSavedData, SDFromMonth, SDToMonth);
                    // Auto-fill period in G3.
                    xlWorkSheet.Range["G3"].Text = String.Format("{0} from {1} To {2}", FYAutoFill, AutoFromMonth, AutoToMonth);
                    // The count covers auto-filled notes only, so each mismatched pair counts
                    // once.
                    xlWorkSheet.Range["K3"].Text = CdnMismatchInvoice.ToString();
                    // An empty result leaves only the header.
                    if (CdnMismatchInvoice > 0)
                    {
                        // The progress label for the note mismatch sheet.
                        ProgressPanel.progressText = "Exporting CDNR Mismatch...";
                        // Short yield so the label is drawn.
                        await Task.Delay(20);
                        // Rows start at 5.
                        colCount = 5;
                        // Both sides of each mismatch are written, and the highlighting below
                        // applies to auto-filled rows only.
                        foreach (CreditDebit item in CDNMismatchData)
                        {
                            // Filing-period month name and year.
                            if (!string.IsNullOrEmpty(item.FilingPeriod)) { xlWorkSheet.Range["A" + colCount.ToString()].Text = SharedLists.MonthList.FirstOrDefault(x => x.Code == item.FilingPeriod.Substring(0, 2)).Name + "-" + item.FilingPeriod.Substring(2); }
                            xlWorkSheet.Range["A" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["B" + colCount.ToString()].Text = item?.ViewMode ?? ""; xlWorkSheet.Range["B" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["C" + colCount.ToString()].Text = item?.CTIN ?? ""; xlWorkSheet.Range["C" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["D" + colCount.ToString()].Text = item?.CTINTradeName ?? ""; xlWorkSheet.Range["D" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // Note type name in E, the cell coloured by NoteTypeMismatchFlag.
                            xlWorkSheet.Range["E" + colCount.ToString()].Text = GSTR2List.NoteType?.FirstOrDefault(x => x.Code == item.NoteType)?.Name ?? ""; xlWorkSheet.Range["E" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["F" + colCount.ToString()].Text = item?.NoteNum ?? ""; xlWorkSheet.Range["F" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // Note date in G, blank for null or MinValue.
                            if (item.NoteDate != null && item.NoteDate != DateTime.MinValue) { xlWorkSheet.Range["G" + colCount.ToString()].Text = item.NoteDate.Value.ToString("dd/MM/yyyy"); }
                            xlWorkSheet.Range["G" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["H" + colCount.ToString()].Text = (item?.NoteValue ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["H" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["I" + colCount.ToString()].Text = (item?.Rate ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["I" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["J" + colCount.ToString()].Text = (item?.TaxableValue ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["J" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["K" + colCount.ToString()].Text = (item?.IGSTAmt ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["K" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["L" + colCount.ToString()].Text = (item?.CGSTAmt ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["L" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["M" + colCount.ToString()].Text = (item?.SGSTAmt ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["M" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["N" + colCount.ToString()].Text = (item?.InvCessAmt ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["N" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            // Recomputed total in O, coloured below when any tax component
                            // differs.
                            xlWorkSheet.Range["O" + colCount.ToString()].Text = ((item?.IGSTAmt ?? 0.0) + (item?.CGSTAmt ?? 0.0) + (item?.SGSTAmt ?? 0.0) + (item?.InvCessAmt ?? 0.0)).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["O" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            if (!string.IsNullOrEmpty(item.Gstr3BFilingStatus)) { xlWorkSheet.Range["P" + colCount.ToString()].Text = SharedLists.YesNoList.FirstOrDefault(x => x.Code == item.Gstr3BFilingStatus).Name; }
                            xlWorkSheet.Range["P" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["Q" + colCount.ToString()].Text = item?.DateOfCancellationOfSupplier ?? ""; xlWorkSheet.Range["Q" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["R" + colCount.ToString()].Text = item?.FilingPeriodOfGstr1Or5OfSupplier ?? ""; xlWorkSheet.Range["R" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["S" + colCount.ToString()].Text = item?.ReturnPeriodInWhichOriginalInvoiceIsVisible ?? ""; xlWorkSheet.Range["S" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // AmendmentType in T.
                            xlWorkSheet.Range["T" + colCount.ToString()].Text = item?.AmendmentType ?? ""; xlWorkSheet.Range["T" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // Same highlight rule as the B2B mismatch sheet, using note fields.
                            // Tax component flags also colour total column O.
                            if (item != null && item.ViewMode.StartsWith("Auto"))
                            {
                                // A supplier GSTIN difference colours C.
                                if (item.CTINMismatchFlag == 2) { xlWorkSheet.Range["C" + colCount.ToString()].CellStyle.Color = System.Drawing.Color.LightPink; };
                                // A note type difference colours E.
                                if (item.NoteTypeMismatchFlag == 2) { xlWorkSheet.Range["E" + colCount.ToString()].CellStyle.Color = System.Drawing.Color.LightPink; };
                                // A note number difference colours F.
                                if (item.NoteNumMismatchFlag == 2) { xlWorkSheet.Range["F" + colCount.ToString()].CellStyle.Color = System.Drawing.Color.LightPink; };
                                // A note date difference colours G, even when G is blank.
                                if (item.NoteDateMismatchFlag == 2) { xlWorkSheet.Range["G" + colCount.ToString()].CellStyle.Color = System.Drawing.Color.LightPink; };
                                // A note value difference colours H.
                                if (item.NoteValueMismatchFlag == 2) { xlWorkSheet.Range["H" + colCount.ToString()].CellStyle.Color = System.Drawing.Color.LightPink; };
                                // A rate difference colours I.
                                if (item.RateMismatchFlag == 2) { xlWorkSheet.Range["I" + colCount.ToString()].CellStyle.Color = System.Drawing.Color.LightPink; };
                                // A taxable value difference colours J.
                                if (item.TaxableValueMismatchFlag == 2) { xlWorkSheet.Range["J" + colCount.ToString()].CellStyle.Color = System.Drawing.Color.LightPink; };
                                // An IGST difference colours K and the total O.
                                if (item.IGSTAmtMismatchFlag == 2) { xlWorkSheet.Range["K" + colCount.ToString()].CellStyle.Color = System.Drawing.Color.LightPink; xlWorkSheet.Range["O" + colCount.ToString()].CellStyle.Color = System.Drawing.Color.LightPink; };
                                // A CGST difference colours L and the total O.
                                if (item.CGSTAmtMismatchFlag == 2) { xlWorkSheet.Range["L" + colCount.ToString()].CellStyle.Color = System.Drawing.Color.LightPink; xlWorkSheet.Range["O" + colCount.ToString()].CellStyle.Color = System.Drawing.Color.LightPink; };
                                // An SGST difference colours M and the total O.
                                if (item.SGSTAmtMismatchFlag == 2) { xlWorkSheet.Range["M" + colCount.ToString()].CellStyle.Color = System.Drawing.Color.LightPink; xlWorkSheet.Range["O" + colCount.ToString()].CellStyle.Color = System.Drawing.Color.LightPink; };
                                // A cess difference colours N and the total O.
                                if (item.InvCessAmtMismatchFlag == 2) { xlWorkSheet.Range["N" + colCount.ToString()].CellStyle.Color = System.Drawing.Color.LightPink; xlWorkSheet.Range["O" + colCount.ToString()].CellStyle.Color = System.Drawing.Color.LightPink; };
                            }
                            // Next row of the note mismatch sheet.
                            colCount++;
                        }
                    }
                    //Eighth Sheet
                    xlWorkSheet = xlWorkBook.Worksheets[7];
                    // Eighth sheet: notes missing from saved data, written to worksheet index 7.
                    xlWorkSheet.Range["D2"].Text = GSTIN;
                    // Taxpayer name in G2.
                    xlWorkSheet.Range["G2"].Text = TaxPayerName;
                    // Saved-data period in D3.
                    xlWorkSheet.Range["D3"].Text = String.Format("{0} from {1} To {2}", FYSavedData, SDFromMonth, SDToMonth);
                    // Auto-fill period in G3.
                    xlWorkSheet.Range["G3"].Text = String.Format("{0} from {1} To {2}", FYAutoFill, AutoFromMonth, AutoToMonth);
                    // The count is not filtered by ViewMode, because this list has one side only.
                    xlWorkSheet.Range["K3"].Text = CdnNotInSavedDataInvoices.ToString();
                    // Rows are written only when at least one identifiable note exists.
                    if (CdnNotInSavedDataInvoices > 0)
                    {
                        // The progress label again calls saved data the purchase register.
                        ProgressPanel.progressText = "Exporting CDNR Not In Purchase Register...";
                        // Short yield so the label is drawn.
                        await Task.Delay(20);
                        // Rows start at 5.
                        colCount = 5;
                        // Same note layout as the match sheet, without highlighting.
                        foreach (CreditDebit item in CDNNotInSavedData)
                        {
                            // Filing-period month name and year.
                            if (!string.IsNullOrEmpty(item.FilingPeriod)) { xlWorkSheet.Range["A" + colCount.ToString()].Text = SharedLists.MonthList.FirstOrDefault(x => x.Code == item.FilingPeriod.Substring(0, 2)).Name + "-" + item.FilingPeriod.Substring(2); }
                            xlWorkSheet.Range["A" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["B" + colCount.ToString()].Text = item?.ViewMode ?? ""; xlWorkSheet.Range["B" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["C" + colCount.ToString()].Text = item?.CTIN ?? ""; xlWorkSheet.Range["C" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["D" + colCount.ToString()].Text = item?.CTINTradeName ?? ""; xlWorkSheet.Range["D" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["E" + colCount.ToString()].Text = GSTR2List.NoteType?.FirstOrDefault(x => x.Code == item.NoteType)?.Name ?? ""; xlWorkSheet.Range["E" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["F" + colCount.ToString()].Text = item?.NoteNum ?? ""; xlWorkSheet.Range["F" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // Note date rule as on the other note sheets.
                            if (item.NoteDate != null && item.NoteDate != DateTime.MinValue) { xlWorkSheet.Range["G" + colCount.ToString()].Text = item.NoteDate.Value.ToString("dd/MM/yyyy"); }
                            xlWorkSheet.Range["G" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["H" + colCount.ToString()].Text = (item?.NoteValue ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["H" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["I" + colCount.ToString()].Text = (item?.Rate ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["I" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["J" + colCount.ToString()].Text = (item?.TaxableValue ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["J" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["K" + colCount.ToString()].Text = (item?.IGSTAmt ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["K" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["L" + colCount.ToString()].Text = (item?.CGSTAmt ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["L" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["M" + colCount.ToString()].Text = (item?.SGSTAmt ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["M" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["N" + colCount.ToString()].Text = (item?.InvCessAmt ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["N" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            // Recomputed total in O.
                            xlWorkSheet.Range["O" + colCount.ToString()].Text = ((item?.IGSTAmt ?? 0.0) + (item?.CGSTAmt ?? 0.0) + (item?.SGSTAmt ?? 0.0) + (item?.InvCessAmt ?? 0.0)).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["O" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            // GSTR-3B status in P when present.
                            if (!string.IsNullOrEmpty(item.Gstr3BFilingStatus)) { xlWorkSheet.Range["P" + colCount.ToString()].Text = SharedLists.YesNoList.FirstOrDefault(x => x.Code == item.Gstr3BFilingStatus).Name; }
                            xlWorkSheet.Range["P" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["Q" + colCount.ToString()].Text = item?.DateOfCancellationOfSupplier ?? ""; xlWorkSheet.Range["Q" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // The supplier's filing period is copied into R.
                            xlWorkSheet.Range["R" + colCount.ToString()].Text = item.FilingPeriodOfGstr1Or5OfSupplier ?? ""; xlWorkSheet.Range["R" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // The return period text is copied into S.
                            xlWorkSheet.Range["S" + colCount.ToString()].Text = item.ReturnPeriodInWhichOriginalInvoiceIsVisible ?? ""; xlWorkSheet.Range["S" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // AmendmentType in T.
                            xlWorkSheet.Range["T" + colCount.ToString()].Text = item?.AmendmentType ?? ""; xlWorkSheet.Range["T" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // Next row.
                            colCount++;
                        }
                    }
                    //Ninth Sheet
                    xlWorkSheet = xlWorkBook.Worksheets[8];
                    // Ninth and last sheet: notes missing from the auto-filled data, written to
                    // worksheet index 8.
                    xlWorkSheet.Range["D2"].Text = GSTIN;
                    // Taxpayer name in G2.
                    xlWorkSheet.Range["G2"].Text = TaxPayerName;
                    // Saved-data period in D3.
                    xlWorkSheet.Range["D3"].Text = String.Format("{0} from {1} To {2}", FYSavedData, SDFromMonth, SDToMonth);
                    // Auto-fill period in G3.
                    xlWorkSheet.Range["G3"].Text = String.Format("{0} from {1} To {2}", FYAutoFill, AutoFromMonth, AutoToMonth);
                    // The count for this sheet includes every identifiable row.
                    xlWorkSheet.Range["K3"].Text = CdnNotInGSTAutoFillInvoices.ToString();
                    // A zero count leaves only the header.
                    if (CdnNotInGSTAutoFillInvoices > 0)
                    {
                        // The progress label for the last sheet.
                        ProgressPanel.progressText = "Exporting CDN Not In GSTR-2A Autofill...";
                        // Short yield so the label is drawn.
                        await Task.Delay(20);
                        // Rows start at 5.
                        colCount = 5;
                        // Same note layout as the other one-sided sheet.
                        foreach (CreditDebit item in CDNNotInGSTAutoFillData)
                        {
                            // Filing-period month name and year.
                            if (!string.IsNullOrEmpty(item.FilingPeriod)) { xlWorkSheet.Range["A" + colCount.ToString()].Text = SharedLists.MonthList.FirstOrDefault(x => x.Code == item.FilingPeriod.Substring(0, 2)).Name + "-" + item.FilingPeriod.Substring(2); }
                            xlWorkSheet.Range["A" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["B" + colCount.ToString()].Text = item?.ViewMode ?? ""; xlWorkSheet.Range["B" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["C" + colCount.ToString()].Text = item?.CTIN ?? ""; xlWorkSheet.Range["C" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["D" + colCount.ToString()].Text = item?.CTINTradeName ?? ""; xlWorkSheet.Range["D" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["E" + colCount.ToString()].Text = GSTR2List.NoteType?.FirstOrDefault(x => x.Code == item.NoteType)?.Name ?? ""; xlWorkSheet.Range["E" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["F" + colCount.ToString()].Text = item?.NoteNum ?? ""; xlWorkSheet.Range["F" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // Note date rule as above.
                            if (item.NoteDate != null && item.NoteDate != DateTime.MinValue) { xlWorkSheet.Range["G" + colCount.ToString()].Text = item.NoteDate.Value.ToString("dd/MM/yyyy"); }
                            xlWorkSheet.Range["G" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["H" + colCount.ToString()].Text = (item?.NoteValue ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["H" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["I" + colCount.ToString()].Text = (item?.Rate ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["I" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["J" + colCount.ToString()].Text = (item?.TaxableValue ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["J" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["K" + colCount.ToString()].Text = (item?.IGSTAmt ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["K" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["L" + colCount.ToString()].Text = (item?.CGSTAmt ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["L" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["M" + colCount.ToString()].Text = (item?.SGSTAmt ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["M" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["N" + colCount.ToString()].Text = (item?.InvCessAmt ?? 0.0).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["N" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            // Recomputed total in O.
                            xlWorkSheet.Range["O" + colCount.ToString()].Text = ((item?.IGSTAmt ?? 0.0) + (item?.CGSTAmt ?? 0.0) + (item?.SGSTAmt ?? 0.0) + (item?.InvCessAmt ?? 0.0)).ToString("N2", new System.Globalization.CultureInfo("en-IN")); xlWorkSheet.Range["O" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            // GSTR-3B status in P when present.
                            if (!string.IsNullOrEmpty(item.Gstr3BFilingStatus)) { xlWorkSheet.Range["P" + colCount.ToString()].Text = SharedLists.YesNoList.FirstOrDefault(x => x.Code == item.Gstr3BFilingStatus).Name; }
                            xlWorkSheet.Range["P" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["Q" + colCount.ToString()].Text = item?.DateOfCancellationOfSupplier ?? ""; xlWorkSheet.Range["Q" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["R" + colCount.ToString()].Text = item.FilingPeriodOfGstr1Or5OfSupplier ?? ""; xlWorkSheet.Range["R" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["S" + colCount.ToString()].Text = item.ReturnPeriodInWhichOriginalInvoiceIsVisible ?? ""; xlWorkSheet.Range["S" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // AmendmentType in T.
                            xlWorkSheet.Range["T" + colCount.ToString()].Text = item?.AmendmentType ?? ""; xlWorkSheet.Range["T" + colCount.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // Next row of the final sheet.
                            colCount++;
                        }
                    }

                    // The progress text is set only after all nine sheets are filled, so it is the
                    // last label shown before the save.
                    ProgressPanel.progressText = "Saving GSTR-2A Reconciliation Report To Excel...";
                    // Gives the saving message a chance to render before the blocking SaveAs.
                    await Task.Delay(10);
                    //Save the workbook to disk
                    xlWorkBook.SaveAs(SaveDialog.FileName);
                    // The workbook is closed before the file is read back below, so the bytes sent
                    // are exactly what was saved.
                    xlWorkBook.Close();

                    // Set only after SaveAs and Close have finished without throwing, so this
                    // message means the file is on disk.
                    ProgressPanel.dbLastAction = "GSTR-2A Reconciliation Report Exported to Excel";
                    // The offer to send is shown only when messaging is enabled, and only after a
                    // successful save.
                    if (IsWhatsAppEnabled)
                    {
                        // Fully qualified because System.Windows.Forms, which is also imported,
                        // declares its own MessageBox. Choosing No skips sending but keeps the
                        // saved file.
                        if (System.Windows.MessageBox.Show("Do you want to WhatsApp this file to TaxPayer", "Send WhatsApp With DataSource", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                        {
                            // The message text reads, for example, "Dear <name> (<GSTIN>) , Your
                            // GSTR-2A Reconciliation Report is as attach".
                            string WhatsAppMsgText = string.Format("Dear {0} ({1}) , Your GSTR-2A Reconciliation Report is as attach", this.TaxPayerName, this.GSTIN);
                            // The whole file is loaded into memory and base64-encoded for the
                            // event payload.
                            string base64 = Convert.ToBase64String(File.ReadAllBytes(SaveDialog.FileName));
                            // Only the bare file name is put in the event arguments, so the
                            // receiver gets the content and a name but no local path.
                            string FileName = Path.GetFileName(SaveDialog.FileName);
                            // Raised with a null sender. If there are no subscribers, nothing is
                            // sent.
                            SendWhatsApp?.Invoke(null, new CiEntitySendWhatsAppMsgEventArgs { base64data = base64, WhatsAppMsgText = WhatsAppMsgText, FileName = FileName });
                        }
                    }
                }
            }
            catch (Exception ex) { Logger.DBError(ex, ProgressPanel); }
            // Runs after both success and a logged exception, so the progress indicator never
            // stays on.
            ProgressPanel.inProgress = false;
        }
    }
}
