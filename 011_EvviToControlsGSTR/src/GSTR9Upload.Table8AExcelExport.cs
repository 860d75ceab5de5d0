/*
 * Fills a GSTR-9 Table 8A Excel template with the Table 8A records the control already holds, then
 * saves it under a name the user picks. A single click handler checks that data is loaded, shows
 * ProgressPanel, opens one of three templates chosen by the FY start year and writes the header
 * sheet. It then writes each non-empty section to its own sheet, one row per record. B2B, B2BA,
 * CDN and CDNA are always written; ECOM, ECOMA and the summary only from 2023. The FY test is
 * repeated before every sheet and column choice, so all of those choices must change together.
 */
using GenerateUDIN;
using Microsoft.Win32;
using Newtonsoft.Json;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using EvviTo.API;
using EvviTo.Core;
using static EvviTo.Core.Gstr9;
using static EvviTo.Core.Gstr9.Get8ADetails;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using System.Threading.Tasks;
using System.IO.Compression;
using Syncfusion.Pdf.Graphics;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR9Upload : ApiUCBase
    {
        /// <summary>
        /// Runs as an async void WPF handler, so each await resumes on the UI thread and every
        /// workbook write happens there. It reads FY, GSTIN, TaxPayerName, TradeName,
        /// Table8ADetails and Table8ASummary from the control. It writes only to ProgressPanel and
        /// the chosen file. Nothing is returned: the result is the saved workbook plus the message
        /// left in ProgressPanel.dbLastAction. The workbook steps run inside a try whose catch does
        /// not rethrow, so an exception from that work never leaves this async void method.
        /// </summary>
        private async void btnExport8ADetailsToExcel_Click(object sender, RoutedEventArgs e)
        {
            // Returns before ProgressPanel is touched, so this path needs no reset.
            if (DataSource == null)
                return;

            // The panel is not yet in progress here either, so returning after the message leaves
            // nothing to reset.
            if (Table8ADetails == null)
            {
                // The message box appears before ProgressPanel is touched, so the control stays
                // usable while it is open. This handler never fetches data. It only exports what
                // Table8ADetails already holds.
                MessageBox.Show("GSTR-9 Table-8A Details Not Present. First download the Table 8A Details from Table-8A Tab and then try.");
                return;
            }

            // The delay yields to the dispatcher so the progress panel can render before the
            // synchronous workbook work starts. Each later Task.Delay gives the new progress text
            // the same chance to show.
            ProgressPanel.inProgress = true;
            await Task.Delay(200);
            // Clears status text from an earlier action, so a cancelled or failed run does not
            // show a stale result.
            ProgressPanel.dbLastAction = "";
            ProgressPanel.progressText = "";
            ProgressPanel.apiLastAction = "";

            // Any exception below ends in the catch, including one from a malformed FY or period
            // string. The workbook is then not saved, and the panel is still released at the end.
            try
            {
                // The Forms dialog is named in full because the short name SaveFileDialog would
                // resolve to the Microsoft.Win32 type imported above. That type's ShowDialog
                // returns a nullable bool rather than the DialogResult tested below.
                System.Windows.Forms.SaveFileDialog SaveDialog = new System.Windows.Forms.SaveFileDialog();
                // There is a single filter entry, so the user cannot pick another format and
                // FilterIndex never needs checking.
                SaveDialog.Filter = "Excel Files (*.xlsx)|*.xlsx";
                // RestoreDirectory makes the dialog put the process's current directory back when
                // it closes. This matters because the template paths opened below are relative to
                // that directory, so browsing to another folder must not move it.
                SaveDialog.RestoreDirectory = true;
                // The default name combines GSTIN and FY. The filter makes the dialog add the
                // .xlsx extension.
                SaveDialog.FileName = string.Format("{0}-{1}-GSTR-9 Table-8A Details", GSTIN, FY);
                // Cancelling the dialog skips the export. The panel is reset after the try block
                // either way.
                if (SaveDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // This is logged only after the user confirmed a file name, so a cancelled
                    // dialog leaves no log entry.
                    Logger.Info("Start btnExport8ADetailsToExcel_Click");
                    // A new engine is created on every click, so no workbook or sheet state
                    // carries over from a previous export.
                    ExcelEngine xlEngine = new ExcelEngine();
                    IApplication xlApp = xlEngine.Excel;
                    IWorkbook xlWorkBook;

                    // The template is chosen by the first four characters of FY, read as a start
                    // year. 2025 or later, then 2023–2024, and anything earlier or an empty FY
                    // falls to the oldest template. A non-numeric start throws FormatException.
                    // The relative paths resolve against the process's current directory.
                    if (!string.IsNullOrEmpty(FY) && Convert.ToInt32(FY.Substring(0, 4)) >= 2025)
                        xlWorkBook = xlEngine.Excel.Workbooks.Open(@"Templates\GSTR-9 8A Details - From FY 2025-2026.xlsx");
                    else
                        if (!string.IsNullOrEmpty(FY) && Convert.ToInt32(FY.Substring(0, 4)) >= 2023)
                        xlWorkBook = xlEngine.Excel.Workbooks.Open(@"Templates\GSTR-9 8A Details - From FY 2023-2024.xlsx");
                    else
                        xlWorkBook = xlEngine.Excel.Workbooks.Open(@"Templates\GSTR-9 8A Details.xlsx");

                    // Starts on the header sheet. Each section below reassigns it to its own
                    // sheet, so this variable always names the sheet currently being filled.
                    IWorksheet xlWorkSheet;

                    // Templates from 2023 onwards shift the sheet positions. The header is sheet 1
                    // instead of 0, and B2B, B2BA, CDN and CDNA are sheets 3, 4, 5 and 6 instead
                    // of 1, 2, 3 and 4. Sheet 2 is the summary and sheets 7 and 8 are ECOM and
                    // ECOMA. Every index in this method has to follow the template layout.
                    if (!string.IsNullOrEmpty(FY) && Convert.ToInt32(FY.Substring(0, 4)) >= 2023)
                        xlWorkSheet = xlWorkBook.Worksheets[1];
                    else
                        xlWorkSheet = xlWorkBook.Worksheets[0];

                    // The header cells are C2–C4 for the taxpayer's identity, E2 for FY, E3 for
                    // the export date and E4 for the date below.
                    xlWorkSheet.Range["C2"].Text = GSTIN;
                    xlWorkSheet.Range["C3"].Text = TaxPayerName;
                    xlWorkSheet.Range["C4"].Text = TradeName;
                    // FY goes in unchanged, so E2 shows the same string that chose the template
                    // and builds the E4 date below.
                    xlWorkSheet.Range["E2"].Text = FY;
                    // "/" in a custom format string is the current culture's date separator, so
                    // the text reads dd/MM/yyyy only under cultures that use "/". The same holds
                    // for every date written below.
                    xlWorkSheet.Range["E3"].Text = DateTime.Now.ToString("dd/MM/yyyy");

                    // The date is built from the text after index 5 of FY. "2023-2024" gives
                    // "30/11/2024" and "2020-2021" gives "30/09/2021". This line needs FY to be at
                    // least five characters long with a numeric start year; otherwise it throws
                    // and the catch ends the export.
                    if (Convert.ToInt32(FY.Substring(0, 4)) >= 2021)
                        xlWorkSheet.Range["E4"].Text = "30/11/" + FY.Substring(5);
                    else
                        xlWorkSheet.Range["E4"].Text = "30/09/" + FY.Substring(5);

                    // Each section sets iRow to its own sheet's first data row, so sections never
                    // carry rows over from one another.
                    int iRow = 0;

                    // A null or empty section leaves its template sheet unchanged.
                    if (Table8ADetails.B2B != null && Table8ADetails.B2B.Count() > 0)
                    {
                        // Only sections that have records set this text. An export with no B2B
                        // rows therefore goes straight to the next section's message.
                        ProgressPanel.progressText = "Exporting B2B Details...";
                        await Task.Delay(20);

                        // B2B is sheet 3 in the 2023-and-later templates and sheet 1 in the
                        // oldest.
                        if (!string.IsNullOrEmpty(FY) && Convert.ToInt32(FY.Substring(0, 4)) >= 2023)
                            xlWorkSheet = xlWorkBook.Worksheets[3];
                        else
                            xlWorkSheet = xlWorkBook.Worksheets[1];

                        // B2B data starts at row 7. The rows above belong to the template's
                        // headings.
                        iRow = 7;

                        // The 2025 layout puts the return period in A, the GSTR-2B period in B and
                        // the FY as per 2B in C. Actual ITC goes in S–V and the reason in W.
                        if (!string.IsNullOrEmpty(FY) && Convert.ToInt32(FY.Substring(0, 4)) >= 2025)
                        {
                            // Rows follow the order of Table8ADetails.B2B as received. Nothing is
                            // sorted or grouped, and each record gets exactly one row. Three
                            // records fill rows 7, 8 and 9.
                            foreach (var exp in Table8ADetails.B2B)
                            {
                                // A null or empty return period leaves column A blank instead of
                                // throwing. Only a non-empty value reaches the MonthList lookup
                                // and the Substring calls.
                                if (!string.IsNullOrEmpty(exp.ReturnPeriod))
                                {
                                    // Periods are read as a two-character month code followed by
                                    // the year. For example, "032024" writes the MonthList name
                                    // for "03", then "-" and "24", the characters from index 4 on.
                                    // A code missing from MonthList makes FirstOrDefault return
                                    // null, so .Name throws. A string shorter than four characters
                                    // throws in Substring. Either one ends the whole export
                                    // through the catch.
                                    xlWorkSheet.Range["A" + iRow.ToString()].Text = SharedLists.MonthList.FirstOrDefault(x => x.Code == exp.ReturnPeriod.Substring(0, 2)).Name + "-" + exp.ReturnPeriod.Substring(4);
                                    // Alignment is set only when text was written. The date
                                    // columns differ: they set alignment even on blank cells.
                                    xlWorkSheet.Range["A" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                                }

                                // Same format and failure rules as the return period. An empty
                                // value leaves column B blank.
                                if (!string.IsNullOrEmpty(exp.Gstr2bPrd))
                                {
                                    // Column B reads the GSTR-2B period independently of column A.
                                    // A row can therefore show a return period with no 2B period,
                                    // or the reverse.
                                    xlWorkSheet.Range["B" + iRow.ToString()].Text = SharedLists.MonthList.FirstOrDefault(x => x.Code == exp.Gstr2bPrd.Substring(0, 2)).Name + "-" + exp.Gstr2bPrd.Substring(4);
                                    xlWorkSheet.Range["B" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                                }

                                // The null-coalescing form writes an empty string for a missing
                                // value. The text is copied as is, so its format is whatever the
                                // record holds.
                                xlWorkSheet.Range["C" + iRow.ToString()].Text = exp?.FYAsPer2BPeriod ?? "";
                                xlWorkSheet.Range["C" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                // Supplier GSTIN and trade name are copied verbatim. Neither is
                                // validated, and the name is not looked up from the GSTIN here.
                                xlWorkSheet.Range["D" + iRow.ToString()].Text = exp?.SupplierGstin ?? "";
                                xlWorkSheet.Range["D" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["E" + iRow.ToString()].Text = exp?.SupplierGstinTradeName ?? "";
                                xlWorkSheet.Range["E" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                // The invoice number goes in through Text, not Value2 like the
                                // amounts, so the cell receives it as a string.
                                xlWorkSheet.Range["F" + iRow.ToString()].Text = exp?.InvoiceNo ?? "";
                                xlWorkSheet.Range["F" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                // Code lookups fall back to an empty cell when the list is null or
                                // the code is unknown, so these never throw the way the MonthList
                                // lookups can.
                                xlWorkSheet.Range["G" + iRow.ToString()].Text = GSTR2List.B2BInvoiceType?.FirstOrDefault(x => x.Code == exp.InvoiceType)?.Name ?? "";
                                xlWorkSheet.Range["G" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                // The date cell stays blank for a null date or DateTime.MinValue.
                                // The alignment on the next line is set either way.
                                if (exp.InvoiceDate != null)
                                    if (exp.InvoiceDate != null && exp.InvoiceDate != DateTime.MinValue)
                                        xlWorkSheet.Range["H" + iRow.ToString()].Text = exp.InvoiceDate.Value.ToString("dd/MM/yyyy");

                                xlWorkSheet.Range["H" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                // Amounts are written through Value2 as numbers, so the sheet can
                                // total them. A null amount becomes 0. Math.Round with two places
                                // rounds halves to even, so 0.125 becomes 0.12.
                                xlWorkSheet.Range["I" + iRow.ToString()].Value2 = Math.Round(exp?.InvoiceValue ?? 0, 2);
                                xlWorkSheet.Range["I" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                // Place of supply is matched by code in StateCodeList and only its
                                // name is written. An unknown code leaves the cell empty, and the
                                // raw code itself never appears in the sheet.
                                xlWorkSheet.Range["J" + iRow.ToString()].Text = SharedLists.StateCodeList?.FirstOrDefault(x => x.Code == exp.PlaceOfSupply)?.Name ?? "";
                                xlWorkSheet.Range["J" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                // Reverse charge is translated through YesNoList. ITC eligibility
                                // in R uses the same list, so both columns show the same wording
                                // for the same code.
                                xlWorkSheet.Range["K" + iRow.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == exp.ReverseCharge)?.Name ?? "";
                                xlWorkSheet.Range["K" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                // L to P hold the taxable value, then IGST, CGST, SGST and cess.
                                // Each value is rounded on its own.
                                xlWorkSheet.Range["L" + iRow.ToString()].Value2 = Math.Round(exp?.TaxableValue ?? 0, 2);
                                xlWorkSheet.Range["L" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["M" + iRow.ToString()].Value2 = Math.Round(exp?.IgstAmount ?? 0, 2);
                                xlWorkSheet.Range["M" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["N" + iRow.ToString()].Value2 = Math.Round(exp?.CgstAmount ?? 0, 2);
                                xlWorkSheet.Range["N" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["O" + iRow.ToString()].Value2 = Math.Round(exp?.SgstAmount ?? 0, 2);
                                xlWorkSheet.Range["O" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["P" + iRow.ToString()].Value2 = Math.Round(exp?.CessAmount ?? 0, 2);
                                xlWorkSheet.Range["P" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                // This value is written as received, with no date parsing or
                                // reformatting.
                                xlWorkSheet.Range["Q" + iRow.ToString()].Text = exp.DateOfFilingGstr1Or5OfSupplier;
                                xlWorkSheet.Range["Q" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                // ITC eligibility comes from the record's own flag and is not
                                // derived from any amount. The actual ITC columns after it are
                                // written whatever this flag says.
                                xlWorkSheet.Range["R" + iRow.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == exp.ItcEligible)?.Name ?? "";
                                xlWorkSheet.Range["R" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                // S to V exist only in the 2025 B2B layout. They hold actual ITC
                                // per tax head, each 0 when absent, which is why this branch
                                // writes four more columns than the 2023 one.
                                xlWorkSheet.Range["S" + iRow.ToString()].Value2 = Math.Round(exp?.ActualITCIgst ?? 0, 2);
                                xlWorkSheet.Range["S" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["T" + iRow.ToString()].Value2 = Math.Round(exp?.ActualITCCgst ?? 0, 2);
                                xlWorkSheet.Range["T" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["U" + iRow.ToString()].Value2 = Math.Round(exp?.ActualITCSgst ?? 0, 2);
                                xlWorkSheet.Range["U" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["V" + iRow.ToString()].Value2 = Math.Round(exp?.ActualITCCess ?? 0, 2);
                                xlWorkSheet.Range["V" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                // The reason closes the row in W. The 2023 layout has no actual
                                // ITC columns and puts the reason in S instead.
                                xlWorkSheet.Range["W" + iRow.ToString()].Text = exp.ReasonForNonAccounting;
                                xlWorkSheet.Range["W" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                // The row advances only after every column is written. A throw
                                // midway leaves a partly filled row in memory, but nothing is
                                // saved because SaveAs comes after all sections.
                                iRow += 1;
                            }
                        }
                        else if (!string.IsNullOrEmpty(FY) && Convert.ToInt32(FY.Substring(0, 4)) >= 2023)
                        {
                            // The 2023–2024 B2B layout matches the 2025 one from A to R but has no
                            // actual ITC columns, so the reason moves from W to S. Rows again
                            // start at 7 in list order.
                            foreach (var exp in Table8ADetails.B2B)
                            {
                                // Period handling is identical to the 2025 branch. Only the
                                // columns after R differ between the two layouts.
                                if (!string.IsNullOrEmpty(exp.ReturnPeriod))
                                {
                                    xlWorkSheet.Range["A" + iRow.ToString()].Text = SharedLists.MonthList.FirstOrDefault(x => x.Code == exp.ReturnPeriod.Substring(0, 2)).Name + "-" + exp.ReturnPeriod.Substring(4);
                                    xlWorkSheet.Range["A" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                                }

                                if (!string.IsNullOrEmpty(exp.Gstr2bPrd))
                                {
                                    xlWorkSheet.Range["B" + iRow.ToString()].Text = SharedLists.MonthList.FirstOrDefault(x => x.Code == exp.Gstr2bPrd.Substring(0, 2)).Name + "-" + exp.Gstr2bPrd.Substring(4);
                                    xlWorkSheet.Range["B" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                                }

                                xlWorkSheet.Range["C" + iRow.ToString()].Text = exp?.FYAsPer2BPeriod ?? "";
                                xlWorkSheet.Range["C" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["D" + iRow.ToString()].Text = exp?.SupplierGstin ?? "";
                                xlWorkSheet.Range["D" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["E" + iRow.ToString()].Text = exp?.SupplierGstinTradeName ?? "";
                                xlWorkSheet.Range["E" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["F" + iRow.ToString()].Text = exp?.InvoiceNo ?? "";
                                xlWorkSheet.Range["F" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                // Invoice type stays in G with the same empty fallback, in the
                                // same position as the 2025 layout.
                                xlWorkSheet.Range["G" + iRow.ToString()].Text = GSTR2List.B2BInvoiceType?.FirstOrDefault(x => x.Code == exp.InvoiceType)?.Name ?? "";
                                xlWorkSheet.Range["G" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                if (exp.InvoiceDate != null)
                                    if (exp.InvoiceDate != null && exp.InvoiceDate != DateTime.MinValue)
                                        xlWorkSheet.Range["H" + iRow.ToString()].Text = exp.InvoiceDate.Value.ToString("dd/MM/yyyy");

                                xlWorkSheet.Range["H" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                xlWorkSheet.Range["I" + iRow.ToString()].Value2 = Math.Round(exp?.InvoiceValue ?? 0, 2);
                                xlWorkSheet.Range["I" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["J" + iRow.ToString()].Text = SharedLists.StateCodeList?.FirstOrDefault(x => x.Code == exp.PlaceOfSupply)?.Name ?? "";
                                xlWorkSheet.Range["J" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["K" + iRow.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == exp.ReverseCharge)?.Name ?? "";
                                xlWorkSheet.Range["K" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                // Taxable value and the four taxes keep columns L to P in both the
                                // 2023 and 2025 B2B sheets. Only the tail of the row differs
                                // between them.
                                xlWorkSheet.Range["L" + iRow.ToString()].Value2 = Math.Round(exp?.TaxableValue ?? 0, 2);
                                xlWorkSheet.Range["L" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["M" + iRow.ToString()].Value2 = Math.Round(exp?.IgstAmount ?? 0, 2);
                                xlWorkSheet.Range["M" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["N" + iRow.ToString()].Value2 = Math.Round(exp?.CgstAmount ?? 0, 2);
                                xlWorkSheet.Range["N" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["O" + iRow.ToString()].Value2 = Math.Round(exp?.SgstAmount ?? 0, 2);
                                xlWorkSheet.Range["O" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["P" + iRow.ToString()].Value2 = Math.Round(exp?.CessAmount ?? 0, 2);
                                xlWorkSheet.Range["P" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                // The filing date stays in Q, and eligibility in R, in both the
                                // 2023 and 2025 layouts.
                                xlWorkSheet.Range["Q" + iRow.ToString()].Text = exp.DateOfFilingGstr1Or5OfSupplier;
                                xlWorkSheet.Range["Q" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                xlWorkSheet.Range["R" + iRow.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == exp.ItcEligible)?.Name ?? "";
                                xlWorkSheet.Range["R" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                // S ends the 2023 B2B row.
                                xlWorkSheet.Range["S" + iRow.ToString()].Text = exp.ReasonForNonAccounting;
                                xlWorkSheet.Range["S" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                iRow += 1;
                            }
                        }
                        else
                        {
                            // The pre-2023 B2B layout has no GSTR-2B period or FY-as-per-2B
                            // columns. The supplier GSTIN moves from D to B, every later column
                            // shifts two places left, and the row ends with the reason in Q.
                            foreach (var exp in Table8ADetails.B2B)
                            {
                                // Only the return period is parsed in this layout. The 2B period
                                // is never read, so a malformed Gstr2bPrd cannot fail an
                                // old-template export.
                                if (!string.IsNullOrEmpty(exp.ReturnPeriod))
                                {
                                    // The same month-code-plus-year reading applies here, so an
                                    // unknown month code still ends the export through the catch.
                                    xlWorkSheet.Range["A" + iRow.ToString()].Text = SharedLists.MonthList.FirstOrDefault(x => x.Code == exp.ReturnPeriod.Substring(0, 2)).Name + "-" + exp.ReturnPeriod.Substring(4);
                                    xlWorkSheet.Range["A" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                                }

                                xlWorkSheet.Range["B" + iRow.ToString()].Text = exp?.SupplierGstin ?? "";
                                xlWorkSheet.Range["B" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["C" + iRow.ToString()].Text = exp?.SupplierGstinTradeName ?? "";
                                xlWorkSheet.Range["C" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["D" + iRow.ToString()].Text = exp?.InvoiceNo ?? "";
                                xlWorkSheet.Range["D" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                // Invoice type in E follows the number in D, the same relative
                                // order as the newer B2B layouts.
                                xlWorkSheet.Range["E" + iRow.ToString()].Text = GSTR2List.B2BInvoiceType?.FirstOrDefault(x => x.Code == exp.InvoiceType)?.Name ?? "";
                                xlWorkSheet.Range["E" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                if (exp.InvoiceDate != null)
                                    if (exp.InvoiceDate != null && exp.InvoiceDate != DateTime.MinValue)
                                        xlWorkSheet.Range["F" + iRow.ToString()].Text = exp.InvoiceDate.Value.ToString("dd/MM/yyyy");

                                xlWorkSheet.Range["F" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                xlWorkSheet.Range["G" + iRow.ToString()].Value2 = Math.Round(exp?.InvoiceValue ?? 0, 2);
                                xlWorkSheet.Range["G" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["H" + iRow.ToString()].Text = SharedLists.StateCodeList?.FirstOrDefault(x => x.Code == exp.PlaceOfSupply)?.Name ?? "";
                                xlWorkSheet.Range["H" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["I" + iRow.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == exp.ReverseCharge)?.Name ?? "";
                                xlWorkSheet.Range["I" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                // J to N carry the same five amounts that L to P carry in the
                                // newer layouts.
                                xlWorkSheet.Range["J" + iRow.ToString()].Value2 = Math.Round(exp?.TaxableValue ?? 0, 2);
                                xlWorkSheet.Range["J" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["K" + iRow.ToString()].Value2 = Math.Round(exp?.IgstAmount ?? 0, 2);
                                xlWorkSheet.Range["K" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["L" + iRow.ToString()].Value2 = Math.Round(exp?.CgstAmount ?? 0, 2);
                                xlWorkSheet.Range["L" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["M" + iRow.ToString()].Value2 = Math.Round(exp?.SgstAmount ?? 0, 2);
                                xlWorkSheet.Range["M" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["N" + iRow.ToString()].Value2 = Math.Round(exp?.CessAmount ?? 0, 2);
                                xlWorkSheet.Range["N" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                // The filing date sits in O in this layout and is copied without
                                // any checking or reformatting.
                                xlWorkSheet.Range["O" + iRow.ToString()].Text = exp.DateOfFilingGstr1Or5OfSupplier;
                                xlWorkSheet.Range["O" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                xlWorkSheet.Range["P" + iRow.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == exp.ItcEligible)?.Name ?? "";
                                xlWorkSheet.Range["P" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                // Q ends the pre-2023 B2B row. The old template has no actual ITC
                                // columns.
                                xlWorkSheet.Range["Q" + iRow.ToString()].Text = exp.ReasonForNonAccounting;
                                xlWorkSheet.Range["Q" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                iRow += 1;
                            }
                        }
                    }

                    // This test is independent of the B2B one. Any subset of sections can be
                    // exported, and a section with no records leaves its sheet exactly as the
                    // template had it.
                    if (Table8ADetails.B2BA != null && Table8ADetails.B2BA.Count() > 0)
                    {
                        ProgressPanel.progressText = "Exporting B2BA Details...";
                        await Task.Delay(20);

                        // B2BA is sheet 4 in the 2023-and-later templates and sheet 2 in the
                        // oldest.
                        if (!string.IsNullOrEmpty(FY) && Convert.ToInt32(FY.Substring(0, 4)) >= 2023)
                            xlWorkSheet = xlWorkBook.Worksheets[4];
                        else
                            xlWorkSheet = xlWorkBook.Worksheets[2];

                        // The amendment sheets (B2BA, CDNA, ECOMA) start one row lower, at 8.
                        iRow = 8;

                        // The 2025 B2BA layout adds the original invoice in D–E and the ITC
                        // reduction flag in S. Declared amounts go in T–W, actual ITC in Z–AC and
                        // the reason in AD.
                        if (!string.IsNullOrEmpty(FY) && Convert.ToInt32(FY.Substring(0, 4)) >= 2025)
                        {
                            // Unlike B2B, the invoice type comes before the invoice number here,
                            // in H and I, and the supplier sits in F and G after the original
                            // invoice pair.
                            foreach (var exp in Table8ADetails.B2BA)
                            {
                                if (!string.IsNullOrEmpty(exp.ReturnPeriod))
                                {
                                    // A to C are filled exactly as in the B2B rows, so a bad month
                                    // code fails here in the same way.
                                    xlWorkSheet.Range["A" + iRow.ToString()].Text = SharedLists.MonthList.FirstOrDefault(x => x.Code == exp.ReturnPeriod.Substring(0, 2)).Name + "-" + exp.ReturnPeriod.Substring(4);
                                    xlWorkSheet.Range["A" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                                }

                                if (!string.IsNullOrEmpty(exp.Gstr2bPrd))
                                {
                                    xlWorkSheet.Range["B" + iRow.ToString()].Text = SharedLists.MonthList.FirstOrDefault(x => x.Code == exp.Gstr2bPrd.Substring(0, 2)).Name + "-" + exp.Gstr2bPrd.Substring(4);
                                    xlWorkSheet.Range["B" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                                }

                                xlWorkSheet.Range["C" + iRow.ToString()].Text = exp?.FYAsPer2BPeriod ?? "";
                                xlWorkSheet.Range["C" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                // The original invoice number goes in D and the revised number
                                // later in I. Both are plain text copies of the record.
                                xlWorkSheet.Range["D" + iRow.ToString()].Text = exp?.OriginalInvoiceNo ?? "";
                                xlWorkSheet.Range["D" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                // The original invoice date follows the same blank rule as the
                                // invoice date.
                                if (exp.OriginalInvoiceDate != null)
                                    if (exp.OriginalInvoiceDate != null && exp.OriginalInvoiceDate != DateTime.MinValue)
                                        xlWorkSheet.Range["E" + iRow.ToString()].Text = exp.OriginalInvoiceDate.Value.ToString("dd/MM/yyyy");

                                xlWorkSheet.Range["E" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                xlWorkSheet.Range["F" + iRow.ToString()].Text = exp?.SupplierGstin ?? "";
                                xlWorkSheet.Range["F" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["G" + iRow.ToString()].Text = exp?.SupplierGstinTradeName ?? "";
                                xlWorkSheet.Range["G" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["H" + iRow.ToString()].Text = GSTR2List.B2BInvoiceType?.FirstOrDefault(x => x.Code == exp.InvoiceType)?.Name ?? "";
                                xlWorkSheet.Range["H" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                // The revised invoice number follows the type. Its date in J
                                // follows the same null-or-MinValue rule as every other date.
                                xlWorkSheet.Range["I" + iRow.ToString()].Text = exp?.InvoiceNo ?? "";
                                xlWorkSheet.Range["I" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                if (exp.InvoiceDate != null)
                                    if (exp.InvoiceDate != null && exp.InvoiceDate != DateTime.MinValue)
                                        xlWorkSheet.Range["J" + iRow.ToString()].Text = exp.InvoiceDate.Value.ToString("dd/MM/yyyy");

                                xlWorkSheet.Range["J" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                // Invoice value sits in K, two columns right of its B2B place
                                // because of the original invoice pair.
                                xlWorkSheet.Range["K" + iRow.ToString()].Value2 = Math.Round(exp?.InvoiceValue ?? 0, 2);
                                xlWorkSheet.Range["K" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["L" + iRow.ToString()].Text = SharedLists.StateCodeList?.FirstOrDefault(x => x.Code == exp.PlaceOfSupply)?.Name ?? "";
                                xlWorkSheet.Range["L" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["M" + iRow.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == exp.ReverseCharge)?.Name ?? "";
                                xlWorkSheet.Range["M" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                // N holds the taxable value and O to R the four taxes, also two
                                // columns right of their B2B places.
                                xlWorkSheet.Range["N" + iRow.ToString()].Value2 = Math.Round(exp?.TaxableValue ?? 0, 2);
                                xlWorkSheet.Range["N" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["O" + iRow.ToString()].Value2 = Math.Round(exp?.IgstAmount ?? 0, 2);
                                xlWorkSheet.Range["O" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["P" + iRow.ToString()].Value2 = Math.Round(exp?.CgstAmount ?? 0, 2);
                                xlWorkSheet.Range["P" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["Q" + iRow.ToString()].Value2 = Math.Round(exp?.SgstAmount ?? 0, 2);
                                xlWorkSheet.Range["Q" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["R" + iRow.ToString()].Value2 = Math.Round(exp?.CessAmount ?? 0, 2);
                                xlWorkSheet.Range["R" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                // ItcRedReq is translated through YesNoList. It appears only in
                                // the 2025 amendment and note layouts, never in the B2B or ECOM
                                // rows.
                                xlWorkSheet.Range["S" + iRow.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == exp.ItcRedReq)?.Name ?? "";
                                xlWorkSheet.Range["S" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                // T to W take the declared amounts per tax head, after the
                                // reduction flag. Like every other amount, each defaults to 0 when
                                // absent.
                                xlWorkSheet.Range["T" + iRow.ToString()].Value2 = Math.Round(exp?.DeclIgst ?? 0, 2);
                                xlWorkSheet.Range["T" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["U" + iRow.ToString()].Value2 = Math.Round(exp?.DeclCgst ?? 0, 2);
                                xlWorkSheet.Range["U" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["V" + iRow.ToString()].Value2 = Math.Round(exp?.DeclSgst ?? 0, 2);
                                xlWorkSheet.Range["V" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["W" + iRow.ToString()].Value2 = Math.Round(exp?.DeclCess ?? 0, 2);
                                xlWorkSheet.Range["W" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                // The filing date moves to X in this layout, pushed right by the
                                // flag and the four declared columns.
                                xlWorkSheet.Range["X" + iRow.ToString()].Text = exp.DateOfFilingGstr1Or5OfSupplier;
                                xlWorkSheet.Range["X" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                xlWorkSheet.Range["Y" + iRow.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == exp.ItcEligible)?.Name ?? "";
                                xlWorkSheet.Range["Y" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                // Actual ITC runs past Z into AA to AC. String concatenation
                                // builds these addresses the same way, giving for example "AA8"
                                // for the first amended row.
                                xlWorkSheet.Range["Z" + iRow.ToString()].Value2 = Math.Round(exp?.ActualITCIgst ?? 0, 2);
                                xlWorkSheet.Range["Z" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["AA" + iRow.ToString()].Value2 = Math.Round(exp?.ActualITCCgst ?? 0, 2);
                                xlWorkSheet.Range["AA" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["AB" + iRow.ToString()].Value2 = Math.Round(exp?.ActualITCSgst ?? 0, 2);
                                xlWorkSheet.Range["AB" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["AC" + iRow.ToString()].Value2 = Math.Round(exp?.ActualITCCess ?? 0, 2);
                                xlWorkSheet.Range["AC" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                // AD is the last column written for a 2025 B2BA row.
                                xlWorkSheet.Range["AD" + iRow.ToString()].Text = exp.ReasonForNonAccounting;
                                xlWorkSheet.Range["AD" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                iRow += 1;
                            }
                        }
                        else if (!string.IsNullOrEmpty(FY) && Convert.ToInt32(FY.Substring(0, 4)) >= 2023)
                        {
                            // The 2023 B2BA layout keeps A to R of the 2025 one but has no
                            // reduction flag or declared amounts. The filing date moves to S,
                            // eligibility to T and the reason to U.
                            foreach (var exp in Table8ADetails.B2BA)
                            {
                                if (!string.IsNullOrEmpty(exp.ReturnPeriod))
                                {
                                    xlWorkSheet.Range["A" + iRow.ToString()].Text = SharedLists.MonthList.FirstOrDefault(x => x.Code == exp.ReturnPeriod.Substring(0, 2)).Name + "-" + exp.ReturnPeriod.Substring(4);
                                    xlWorkSheet.Range["A" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                                }

                                if (!string.IsNullOrEmpty(exp.Gstr2bPrd))
                                {
                                    xlWorkSheet.Range["B" + iRow.ToString()].Text = SharedLists.MonthList.FirstOrDefault(x => x.Code == exp.Gstr2bPrd.Substring(0, 2)).Name + "-" + exp.Gstr2bPrd.Substring(4);
                                    xlWorkSheet.Range["B" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                                }

                                xlWorkSheet.Range["C" + iRow.ToString()].Text = exp?.FYAsPer2BPeriod ?? "";
                                xlWorkSheet.Range["C" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                // The original invoice number and date fill D and E exactly as in
                                // the 2025 layout.
                                xlWorkSheet.Range["D" + iRow.ToString()].Text = exp?.OriginalInvoiceNo ?? "";
                                xlWorkSheet.Range["D" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                if (exp.OriginalInvoiceDate != null)
                                    if (exp.OriginalInvoiceDate != null && exp.OriginalInvoiceDate != DateTime.MinValue)
                                        xlWorkSheet.Range["E" + iRow.ToString()].Text = exp.OriginalInvoiceDate.Value.ToString("dd/MM/yyyy");

                                xlWorkSheet.Range["E" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                xlWorkSheet.Range["F" + iRow.ToString()].Text = exp?.SupplierGstin ?? "";
                                xlWorkSheet.Range["F" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["G" + iRow.ToString()].Text = exp?.SupplierGstinTradeName ?? "";
                                xlWorkSheet.Range["G" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["H" + iRow.ToString()].Text = GSTR2List.B2BInvoiceType?.FirstOrDefault(x => x.Code == exp.InvoiceType)?.Name ?? "";
                                xlWorkSheet.Range["H" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["I" + iRow.ToString()].Text = exp?.InvoiceNo ?? "";
                                xlWorkSheet.Range["I" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                if (exp.InvoiceDate != null)
                                    if (exp.InvoiceDate != null && exp.InvoiceDate != DateTime.MinValue)
                                        xlWorkSheet.Range["J" + iRow.ToString()].Text = exp.InvoiceDate.Value.ToString("dd/MM/yyyy");

                                xlWorkSheet.Range["J" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                xlWorkSheet.Range["K" + iRow.ToString()].Value2 = Math.Round(exp?.InvoiceValue ?? 0, 2);
                                xlWorkSheet.Range["K" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["L" + iRow.ToString()].Text = SharedLists.StateCodeList?.FirstOrDefault(x => x.Code == exp.PlaceOfSupply)?.Name ?? "";
                                xlWorkSheet.Range["L" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["M" + iRow.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == exp.ReverseCharge)?.Name ?? "";
                                xlWorkSheet.Range["M" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                xlWorkSheet.Range["N" + iRow.ToString()].Value2 = Math.Round(exp?.TaxableValue ?? 0, 2);
                                xlWorkSheet.Range["N" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["O" + iRow.ToString()].Value2 = Math.Round(exp?.IgstAmount ?? 0, 2);
                                xlWorkSheet.Range["O" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["P" + iRow.ToString()].Value2 = Math.Round(exp?.CgstAmount ?? 0, 2);
                                xlWorkSheet.Range["P" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["Q" + iRow.ToString()].Value2 = Math.Round(exp?.SgstAmount ?? 0, 2);
                                xlWorkSheet.Range["Q" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["R" + iRow.ToString()].Value2 = Math.Round(exp?.CessAmount ?? 0, 2);
                                xlWorkSheet.Range["R" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                // S is the filing date here, whereas in the 2025 B2BA sheet S is
                                // the reduction flag. A column letter can mean different things
                                // per template.
                                xlWorkSheet.Range["S" + iRow.ToString()].Text = exp.DateOfFilingGstr1Or5OfSupplier;
                                xlWorkSheet.Range["S" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                xlWorkSheet.Range["T" + iRow.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == exp.ItcEligible)?.Name ?? "";
                                xlWorkSheet.Range["T" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                xlWorkSheet.Range["U" + iRow.ToString()].Text = exp.ReasonForNonAccounting;
                                xlWorkSheet.Range["U" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                iRow += 1;
                            }
                        }
                        else
                        {
                            // The pre-2023 B2BA layout drops the two 2B columns. The original
                            // invoice goes in B and C, the supplier in D and E, and the row ends
                            // with the reason in S.
                            foreach (var exp in Table8ADetails.B2BA)
                            {
                                if (!string.IsNullOrEmpty(exp.ReturnPeriod))
                                {
                                    xlWorkSheet.Range["A" + iRow.ToString()].Text = SharedLists.MonthList.FirstOrDefault(x => x.Code == exp.ReturnPeriod.Substring(0, 2)).Name + "-" + exp.ReturnPeriod.Substring(4);
                                    xlWorkSheet.Range["A" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                                }

                                // The original invoice number in B and its date in C take the
                                // places the 2B columns hold in newer layouts.
                                xlWorkSheet.Range["B" + iRow.ToString()].Text = exp?.OriginalInvoiceNo ?? "";
                                xlWorkSheet.Range["B" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                if (exp.OriginalInvoiceDate != null)
                                    if (exp.OriginalInvoiceDate != null && exp.OriginalInvoiceDate != DateTime.MinValue)
                                        xlWorkSheet.Range["C" + iRow.ToString()].Text = exp.OriginalInvoiceDate.Value.ToString("dd/MM/yyyy");

                                xlWorkSheet.Range["C" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                xlWorkSheet.Range["D" + iRow.ToString()].Text = exp?.SupplierGstin ?? "";
                                xlWorkSheet.Range["D" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["E" + iRow.ToString()].Text = exp?.SupplierGstinTradeName ?? "";
                                xlWorkSheet.Range["E" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["F" + iRow.ToString()].Text = GSTR2List.B2BInvoiceType?.FirstOrDefault(x => x.Code == exp.InvoiceType)?.Name ?? "";
                                xlWorkSheet.Range["F" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["G" + iRow.ToString()].Text = exp?.InvoiceNo ?? "";
                                xlWorkSheet.Range["G" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                if (exp.InvoiceDate != null)
                                    if (exp.InvoiceDate != null && exp.InvoiceDate != DateTime.MinValue)
                                        xlWorkSheet.Range["H" + iRow.ToString()].Text = exp.InvoiceDate.Value.ToString("dd/MM/yyyy");

                                xlWorkSheet.Range["H" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                // Invoice value I, place of supply J and reverse charge K sit in
                                // the same columns as in the 2023 B2B row.
                                xlWorkSheet.Range["I" + iRow.ToString()].Value2 = Math.Round(exp?.InvoiceValue ?? 0, 2);
                                xlWorkSheet.Range["I" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["J" + iRow.ToString()].Text = SharedLists.StateCodeList?.FirstOrDefault(x => x.Code == exp.PlaceOfSupply)?.Name ?? "";
                                xlWorkSheet.Range["J" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["K" + iRow.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == exp.ReverseCharge)?.Name ?? "";
                                xlWorkSheet.Range["K" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                xlWorkSheet.Range["L" + iRow.ToString()].Value2 = Math.Round(exp?.TaxableValue ?? 0, 2);
                                xlWorkSheet.Range["L" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["M" + iRow.ToString()].Value2 = Math.Round(exp?.IgstAmount ?? 0, 2);
                                xlWorkSheet.Range["M" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["N" + iRow.ToString()].Value2 = Math.Round(exp?.CgstAmount ?? 0, 2);
                                xlWorkSheet.Range["N" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["O" + iRow.ToString()].Value2 = Math.Round(exp?.SgstAmount ?? 0, 2);
                                xlWorkSheet.Range["O" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["P" + iRow.ToString()].Value2 = Math.Round(exp?.CessAmount ?? 0, 2);
                                xlWorkSheet.Range["P" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["Q" + iRow.ToString()].Text = exp.DateOfFilingGstr1Or5OfSupplier;
                                xlWorkSheet.Range["Q" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                xlWorkSheet.Range["R" + iRow.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == exp.ItcEligible)?.Name ?? "";
                                xlWorkSheet.Range["R" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                // S ends the old B2BA row, with the filing date and eligibility in
                                // Q and R before it.
                                xlWorkSheet.Range["S" + iRow.ToString()].Text = exp.ReasonForNonAccounting;
                                xlWorkSheet.Range["S" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                iRow += 1;
                            }
                        }
                    }

                    // CDN rows are built from note fields (type, supply type, number, date and
                    // value) instead of the invoice fields the B2B rows use.
                    if (Table8ADetails.CDN != null && Table8ADetails.CDN.Count() > 0)
                    {
                        ProgressPanel.progressText = "Exporting CDN Details...";
                        await Task.Delay(20);

                        // CDN is sheet 5 in the 2023-and-later templates and sheet 3 in the
                        // oldest.
                        if (!string.IsNullOrEmpty(FY) && Convert.ToInt32(FY.Substring(0, 4)) >= 2023)
                            xlWorkSheet = xlWorkBook.Worksheets[5];
                        else
                            xlWorkSheet = xlWorkBook.Worksheets[3];

                        // CDN data starts at row 7, like B2B.
                        iRow = 7;
                        
                        // The 2025 CDN layout puts the note type in F and the supply type in G,
                        // with the note number before the date. The reduction flag is in R,
                        // declared amounts in S–V, actual ITC in Y–AB and the reason in AC.
                        if (!string.IsNullOrEmpty(FY) && Convert.ToInt32(FY.Substring(0, 4)) >= 2025)
                        {
                            // Because of the extra supply type column, place of supply and the
                            // amounts sit one column right of their 2025 B2B places. The tax heads
                            // run from N to Q.
                            foreach (var exp in Table8ADetails.CDN)
                            {
                                if (!string.IsNullOrEmpty(exp.ReturnPeriod))
                                {
                                    xlWorkSheet.Range["A" + iRow.ToString()].Text = SharedLists.MonthList.FirstOrDefault(x => x.Code == exp.ReturnPeriod.Substring(0, 2)).Name + "-" + exp.ReturnPeriod.Substring(4);
                                    xlWorkSheet.Range["A" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                                }

                                if (!string.IsNullOrEmpty(exp.Gstr2bPrd))
                                {
                                    xlWorkSheet.Range["B" + iRow.ToString()].Text = SharedLists.MonthList.FirstOrDefault(x => x.Code == exp.Gstr2bPrd.Substring(0, 2)).Name + "-" + exp.Gstr2bPrd.Substring(4);
                                    xlWorkSheet.Range["B" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                                }

                                xlWorkSheet.Range["C" + iRow.ToString()].Text = exp?.FYAsPer2BPeriod ?? "";
                                xlWorkSheet.Range["C" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                // The supplier columns D and E match B2B's positions in the same
                                // template year.
                                xlWorkSheet.Range["D" + iRow.ToString()].Text = exp?.SupplierGstin ?? "";
                                xlWorkSheet.Range["D" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["E" + iRow.ToString()].Text = exp?.SupplierGstinTradeName ?? "";
                                xlWorkSheet.Range["E" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                // An unknown note type leaves the cell empty.
                                xlWorkSheet.Range["F" + iRow.ToString()].Text = GSTR2List.NoteType?.FirstOrDefault(x => x.Code == exp.NoteType)?.Name ?? "";
                                xlWorkSheet.Range["F" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                // The note's supply type is resolved against the same
                                // B2BInvoiceType list that B2B uses for invoice types.
                                xlWorkSheet.Range["G" + iRow.ToString()].Text = GSTR2List.B2BInvoiceType?.FirstOrDefault(x => x.Code == exp.NoteSupplyType)?.Name ?? "";
                                xlWorkSheet.Range["G" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                // The note number is in H and its date in I, on the same blank
                                // rule as invoice dates.
                                xlWorkSheet.Range["H" + iRow.ToString()].Text = exp?.NoteNumber ?? "";
                                xlWorkSheet.Range["H" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                if (exp.NoteDate != null)
                                    if (exp.NoteDate != null && exp.NoteDate != DateTime.MinValue)
                                        xlWorkSheet.Range["I" + iRow.ToString()].Text = exp.NoteDate.Value.ToString("dd/MM/yyyy");

                                xlWorkSheet.Range["I" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                // NoteValue is rounded like an invoice value and written exactly
                                // as the record holds it.
                                xlWorkSheet.Range["J" + iRow.ToString()].Value2 = Math.Round(exp?.NoteValue ?? 0, 2);
                                xlWorkSheet.Range["J" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                // K and L hold place of supply and reverse charge, one column
                                // right of B2B because of the supply type column.
                                xlWorkSheet.Range["K" + iRow.ToString()].Text = SharedLists.StateCodeList?.FirstOrDefault(x => x.Code == exp.PlaceOfSupply)?.Name ?? "";
                                xlWorkSheet.Range["K" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["L" + iRow.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == exp.ReverseCharge)?.Name ?? "";
                                xlWorkSheet.Range["L" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                xlWorkSheet.Range["M" + iRow.ToString()].Value2 = Math.Round(exp?.TaxableValue ?? 0, 2);
                                xlWorkSheet.Range["M" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["N" + iRow.ToString()].Value2 = Math.Round(exp?.IgstAmount ?? 0, 2);
                                xlWorkSheet.Range["N" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["O" + iRow.ToString()].Value2 = Math.Round(exp?.CgstAmount ?? 0, 2);
                                xlWorkSheet.Range["O" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["P" + iRow.ToString()].Value2 = Math.Round(exp?.SgstAmount ?? 0, 2);
                                xlWorkSheet.Range["P" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["Q" + iRow.ToString()].Value2 = Math.Round(exp?.CessAmount ?? 0, 2);
                                xlWorkSheet.Range["Q" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["R" + iRow.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == exp.ItcRedReq)?.Name ?? "";
                                xlWorkSheet.Range["R" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                // Declared amounts S to V follow the reduction flag in R. The
                                // filing date W and eligibility X come next.
                                xlWorkSheet.Range["S" + iRow.ToString()].Value2 = Math.Round(exp?.DeclIgst ?? 0, 2);
                                xlWorkSheet.Range["S" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["T" + iRow.ToString()].Value2 = Math.Round(exp?.DeclCgst ?? 0, 2);
                                xlWorkSheet.Range["T" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["U" + iRow.ToString()].Value2 = Math.Round(exp?.DeclSgst ?? 0, 2);
                                xlWorkSheet.Range["U" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["V" + iRow.ToString()].Value2 = Math.Round(exp?.DeclCess ?? 0, 2);
                                xlWorkSheet.Range["V" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["W" + iRow.ToString()].Text = exp.DateOfFilingGstr1Or5OfSupplier;
                                xlWorkSheet.Range["W" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                xlWorkSheet.Range["X" + iRow.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == exp.ItcEligible)?.Name ?? "";
                                xlWorkSheet.Range["X" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                // Actual ITC fills Y to AB, and the reason in AC ends the row, one
                                // column short of the B2BA layout.
                                xlWorkSheet.Range["Y" + iRow.ToString()].Value2 = Math.Round(exp?.ActualITCIgst ?? 0, 2);
                                xlWorkSheet.Range["Y" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["Z" + iRow.ToString()].Value2 = Math.Round(exp?.ActualITCCgst ?? 0, 2);
                                xlWorkSheet.Range["Z" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["AA" + iRow.ToString()].Value2 = Math.Round(exp?.ActualITCSgst ?? 0, 2);
                                xlWorkSheet.Range["AA" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["AB" + iRow.ToString()].Value2 = Math.Round(exp?.ActualITCCess ?? 0, 2);
                                xlWorkSheet.Range["AB" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["AC" + iRow.ToString()].Text = exp.ReasonForNonAccounting;
                                xlWorkSheet.Range["AC" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                iRow += 1;
                            }
                        }
                        else if (!string.IsNullOrEmpty(FY) && Convert.ToInt32(FY.Substring(0, 4)) >= 2023)
                        {
                            // The 2023 CDN layout matches the 2025 one up to Q. It then has the
                            // filing date in R, eligibility in S and the reason in T, with no
                            // reduction, declared or actual ITC columns.
                            foreach (var exp in Table8ADetails.CDN)
                            {
                                if (!string.IsNullOrEmpty(exp.ReturnPeriod))
                                {
                                    xlWorkSheet.Range["A" + iRow.ToString()].Text = SharedLists.MonthList.FirstOrDefault(x => x.Code == exp.ReturnPeriod.Substring(0, 2)).Name + "-" + exp.ReturnPeriod.Substring(4);
                                    xlWorkSheet.Range["A" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                                }

                                if (!string.IsNullOrEmpty(exp.Gstr2bPrd))
                                {
                                    xlWorkSheet.Range["B" + iRow.ToString()].Text = SharedLists.MonthList.FirstOrDefault(x => x.Code == exp.Gstr2bPrd.Substring(0, 2)).Name + "-" + exp.Gstr2bPrd.Substring(4);
                                    xlWorkSheet.Range["B" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                                }

                                xlWorkSheet.Range["C" + iRow.ToString()].Text = exp?.FYAsPer2BPeriod ?? "";
                                xlWorkSheet.Range["C" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["D" + iRow.ToString()].Text = exp?.SupplierGstin ?? "";
                                xlWorkSheet.Range["D" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["E" + iRow.ToString()].Text = exp?.SupplierGstinTradeName ?? "";
                                xlWorkSheet.Range["E" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                // Note type and supply type stay in F and G in the 2023 layout
                                // too.
                                xlWorkSheet.Range["F" + iRow.ToString()].Text = GSTR2List.NoteType?.FirstOrDefault(x => x.Code == exp.NoteType)?.Name ?? "";
                                xlWorkSheet.Range["F" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["G" + iRow.ToString()].Text = GSTR2List.B2BInvoiceType?.FirstOrDefault(x => x.Code == exp.NoteSupplyType)?.Name ?? "";
                                xlWorkSheet.Range["G" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["H" + iRow.ToString()].Text = exp?.NoteNumber ?? "";
                                xlWorkSheet.Range["H" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                if (exp.NoteDate != null)
                                    if (exp.NoteDate != null && exp.NoteDate != DateTime.MinValue)
                                        xlWorkSheet.Range["I" + iRow.ToString()].Text = exp.NoteDate.Value.ToString("dd/MM/yyyy");

                                xlWorkSheet.Range["I" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                xlWorkSheet.Range["J" + iRow.ToString()].Value2 = Math.Round(exp?.NoteValue ?? 0, 2);
                                xlWorkSheet.Range["J" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["K" + iRow.ToString()].Text = SharedLists.StateCodeList?.FirstOrDefault(x => x.Code == exp.PlaceOfSupply)?.Name ?? "";
                                xlWorkSheet.Range["K" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["L" + iRow.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == exp.ReverseCharge)?.Name ?? "";
                                xlWorkSheet.Range["L" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                xlWorkSheet.Range["M" + iRow.ToString()].Value2 = Math.Round(exp?.TaxableValue ?? 0, 2);
                                xlWorkSheet.Range["M" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["N" + iRow.ToString()].Value2 = Math.Round(exp?.IgstAmount ?? 0, 2);
                                xlWorkSheet.Range["N" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["O" + iRow.ToString()].Value2 = Math.Round(exp?.CgstAmount ?? 0, 2);
                                xlWorkSheet.Range["O" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["P" + iRow.ToString()].Value2 = Math.Round(exp?.SgstAmount ?? 0, 2);
                                xlWorkSheet.Range["P" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["Q" + iRow.ToString()].Value2 = Math.Round(exp?.CessAmount ?? 0, 2);
                                xlWorkSheet.Range["Q" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                // R is the filing date in this layout but the reduction flag in
                                // the 2025 one.
                                xlWorkSheet.Range["R" + iRow.ToString()].Text = exp.DateOfFilingGstr1Or5OfSupplier;
                                xlWorkSheet.Range["R" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                xlWorkSheet.Range["S" + iRow.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == exp.ItcEligible)?.Name ?? "";
                                xlWorkSheet.Range["S" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                xlWorkSheet.Range["T" + iRow.ToString()].Text = exp.ReasonForNonAccounting;
                                xlWorkSheet.Range["T" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                iRow += 1;
                            }
                        }
                        else
                        {
                            // The pre-2023 CDN layout removes the two 2B columns. Note type is D,
                            // supply type E, number F, date G and value H, and the row closes with
                            // the reason in R.
                            foreach (var exp in Table8ADetails.CDN)
                            {
                                if (!string.IsNullOrEmpty(exp.ReturnPeriod))
                                {
                                    xlWorkSheet.Range["A" + iRow.ToString()].Text = SharedLists.MonthList.FirstOrDefault(x => x.Code == exp.ReturnPeriod.Substring(0, 2)).Name + "-" + exp.ReturnPeriod.Substring(4);
                                    xlWorkSheet.Range["A" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                                }

                                xlWorkSheet.Range["B" + iRow.ToString()].Text = exp?.SupplierGstin ?? "";
                                xlWorkSheet.Range["B" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["C" + iRow.ToString()].Text = exp?.SupplierGstinTradeName ?? "";
                                xlWorkSheet.Range["C" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                // The two type lookups come right after the supplier in the old
                                // layout, ahead of the note number and date.
                                xlWorkSheet.Range["D" + iRow.ToString()].Text = GSTR2List.NoteType?.FirstOrDefault(x => x.Code == exp.NoteType)?.Name ?? "";
                                xlWorkSheet.Range["D" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["E" + iRow.ToString()].Text = GSTR2List.B2BInvoiceType?.FirstOrDefault(x => x.Code == exp.NoteSupplyType)?.Name ?? "";
                                xlWorkSheet.Range["E" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["F" + iRow.ToString()].Text = exp?.NoteNumber ?? "";
                                xlWorkSheet.Range["F" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                if (exp.NoteDate != null)
                                    if (exp.NoteDate != null && exp.NoteDate != DateTime.MinValue)
                                        xlWorkSheet.Range["G" + iRow.ToString()].Text = exp.NoteDate.Value.ToString("dd/MM/yyyy");

                                xlWorkSheet.Range["G" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                xlWorkSheet.Range["H" + iRow.ToString()].Value2 = Math.Round(exp?.NoteValue ?? 0, 2);
                                xlWorkSheet.Range["H" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["I" + iRow.ToString()].Text = SharedLists.StateCodeList?.FirstOrDefault(x => x.Code == exp.PlaceOfSupply)?.Name ?? "";
                                xlWorkSheet.Range["I" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["J" + iRow.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == exp.ReverseCharge)?.Name ?? "";
                                xlWorkSheet.Range["J" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                xlWorkSheet.Range["K" + iRow.ToString()].Value2 = Math.Round(exp?.TaxableValue ?? 0, 2);
                                xlWorkSheet.Range["K" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["L" + iRow.ToString()].Value2 = Math.Round(exp?.IgstAmount ?? 0, 2);
                                xlWorkSheet.Range["L" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["M" + iRow.ToString()].Value2 = Math.Round(exp?.CgstAmount ?? 0, 2);
                                xlWorkSheet.Range["M" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["N" + iRow.ToString()].Value2 = Math.Round(exp?.SgstAmount ?? 0, 2);
                                xlWorkSheet.Range["N" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["O" + iRow.ToString()].Value2 = Math.Round(exp?.CessAmount ?? 0, 2);
                                xlWorkSheet.Range["O" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["P" + iRow.ToString()].Text = exp.DateOfFilingGstr1Or5OfSupplier;
                                xlWorkSheet.Range["P" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                xlWorkSheet.Range["Q" + iRow.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == exp.ItcEligible)?.Name ?? "";
                                xlWorkSheet.Range["Q" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                // R is the last column written for a pre-2023 CDN row.
                                xlWorkSheet.Range["R" + iRow.ToString()].Text = exp.ReasonForNonAccounting;
                                xlWorkSheet.Range["R" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                iRow += 1;
                            }
                        }
                    }

                    // Like every section, CDNA is skipped when it is null or empty. Otherwise it
                    // overwrites its template sheet from row 8 down.
                    if (Table8ADetails.CDNA != null && Table8ADetails.CDNA.Count() > 0)
                    {
                        ProgressPanel.progressText = "Exporting CDNA Details...";
                        await Task.Delay(20);

                        // CDNA is sheet 6 in the 2023-and-later templates and sheet 4 in the
                        // oldest.
                        if (!string.IsNullOrEmpty(FY) && Convert.ToInt32(FY.Substring(0, 4)) >= 2023)
                            xlWorkSheet = xlWorkBook.Worksheets[6];
                        else
                            xlWorkSheet = xlWorkBook.Worksheets[4];

                        iRow = 8;

                        // The 2025 CDNA layout puts the original note in D–F and the note type and
                        // supply type in I–J. The note date K comes before the number L, the
                        // reverse of CDN's order. The reduction flag is in U, declared amounts in
                        // V–Y, actual ITC in AB–AE and the reason in AF.
                        if (!string.IsNullOrEmpty(FY) && Convert.ToInt32(FY.Substring(0, 4)) >= 2025)
                        {
                            // The supplier GSTIN and name sit in G and H, between the original
                            // note and the current one. Place of supply N and reverse charge O
                            // come after the note value, then the taxable value and tax heads in P
                            // to T.
                            foreach (var exp in Table8ADetails.CDNA)
                            {
                                if (!string.IsNullOrEmpty(exp.ReturnPeriod))
                                {
                                    xlWorkSheet.Range["A" + iRow.ToString()].Text = SharedLists.MonthList.FirstOrDefault(x => x.Code == exp.ReturnPeriod.Substring(0, 2)).Name + "-" + exp.ReturnPeriod.Substring(4);
                                    xlWorkSheet.Range["A" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                                }

                                if (!string.IsNullOrEmpty(exp.Gstr2bPrd))
                                {
                                    xlWorkSheet.Range["B" + iRow.ToString()].Text = SharedLists.MonthList.FirstOrDefault(x => x.Code == exp.Gstr2bPrd.Substring(0, 2)).Name + "-" + exp.Gstr2bPrd.Substring(4);
                                    xlWorkSheet.Range["B" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                                }

                                xlWorkSheet.Range["C" + iRow.ToString()].Text = exp?.FYAsPer2BPeriod ?? "";
                                xlWorkSheet.Range["C" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                // The original note type uses the same NoteType list as the
                                // current note type.
                                xlWorkSheet.Range["D" + iRow.ToString()].Text = GSTR2List.NoteType?.FirstOrDefault(x => x.Code == exp.OriginalNoteType)?.Name ?? "";
                                xlWorkSheet.Range["D" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                // The original note number is copied as text into E, with its date
                                // following in F.
                                xlWorkSheet.Range["E" + iRow.ToString()].Text = exp?.OriginalNoteNumber ?? "";
                                xlWorkSheet.Range["E" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                if (exp.OriginalNoteDate != null)
                                    if (exp.OriginalNoteDate != null && exp.OriginalNoteDate != DateTime.MinValue)
                                        xlWorkSheet.Range["F" + iRow.ToString()].Text = exp.OriginalNoteDate.Value.ToString("dd/MM/yyyy");

                                xlWorkSheet.Range["F" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                xlWorkSheet.Range["G" + iRow.ToString()].Text = exp?.SupplierGstin ?? "";
                                xlWorkSheet.Range["G" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["H" + iRow.ToString()].Text = exp?.SupplierGstinTradeName ?? "";
                                xlWorkSheet.Range["H" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["I" + iRow.ToString()].Text = GSTR2List.NoteType?.FirstOrDefault(x => x.Code == exp.NoteType)?.Name ?? "";
                                xlWorkSheet.Range["I" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["J" + iRow.ToString()].Text = GSTR2List.B2BInvoiceType?.FirstOrDefault(x => x.Code == exp.NoteSupplyType)?.Name ?? "";
                                xlWorkSheet.Range["J" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                if (exp.NoteDate != null)
                                    if (exp.NoteDate != null && exp.NoteDate != DateTime.MinValue)
                                        xlWorkSheet.Range["K" + iRow.ToString()].Text = exp.NoteDate.Value.ToString("dd/MM/yyyy");

                                xlWorkSheet.Range["K" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                xlWorkSheet.Range["L" + iRow.ToString()].Text = exp?.NoteNumber ?? "";
                                xlWorkSheet.Range["L" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                // Note value in M follows the current note number in L.
                                xlWorkSheet.Range["M" + iRow.ToString()].Value2 = Math.Round(exp?.NoteValue ?? 0, 2);
                                xlWorkSheet.Range["M" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["N" + iRow.ToString()].Text = SharedLists.StateCodeList?.FirstOrDefault(x => x.Code == exp.PlaceOfSupply)?.Name ?? "";
                                xlWorkSheet.Range["N" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["O" + iRow.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == exp.ReverseCharge)?.Name ?? "";
                                xlWorkSheet.Range["O" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                xlWorkSheet.Range["P" + iRow.ToString()].Value2 = Math.Round(exp?.TaxableValue ?? 0, 2);
                                xlWorkSheet.Range["P" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["Q" + iRow.ToString()].Value2 = Math.Round(exp?.IgstAmount ?? 0, 2);
                                xlWorkSheet.Range["Q" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["R" + iRow.ToString()].Value2 = Math.Round(exp?.CgstAmount ?? 0, 2);
                                xlWorkSheet.Range["R" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["S" + iRow.ToString()].Value2 = Math.Round(exp?.SgstAmount ?? 0, 2);
                                xlWorkSheet.Range["S" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["T" + iRow.ToString()].Value2 = Math.Round(exp?.CessAmount ?? 0, 2);
                                xlWorkSheet.Range["T" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                // U holds the reduction flag. Declared amounts follow in V to Y,
                                // then the filing date in Z and eligibility in AA.
                                xlWorkSheet.Range["U" + iRow.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == exp.ItcRedReq)?.Name ?? "";
                                xlWorkSheet.Range["U" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                xlWorkSheet.Range["V" + iRow.ToString()].Value2 = Math.Round(exp?.DeclIgst ?? 0, 2);
                                xlWorkSheet.Range["V" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["W" + iRow.ToString()].Value2 = Math.Round(exp?.DeclCgst ?? 0, 2);
                                xlWorkSheet.Range["W" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["X" + iRow.ToString()].Value2 = Math.Round(exp?.DeclSgst ?? 0, 2);
                                xlWorkSheet.Range["X" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["Y" + iRow.ToString()].Value2 = Math.Round(exp?.DeclCess ?? 0, 2);
                                xlWorkSheet.Range["Y" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["Z" + iRow.ToString()].Text = exp.DateOfFilingGstr1Or5OfSupplier;
                                xlWorkSheet.Range["Z" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                xlWorkSheet.Range["AA" + iRow.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == exp.ItcEligible)?.Name ?? "";
                                xlWorkSheet.Range["AA" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                // Actual ITC takes AB to AE. The reason in AF is the furthest
                                // column this export writes on any sheet.
                                xlWorkSheet.Range["AB" + iRow.ToString()].Value2 = Math.Round(exp?.ActualITCIgst ?? 0, 2);
                                xlWorkSheet.Range["AB" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["AC" + iRow.ToString()].Value2 = Math.Round(exp?.ActualITCCgst ?? 0, 2);
                                xlWorkSheet.Range["AC" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["AD" + iRow.ToString()].Value2 = Math.Round(exp?.ActualITCSgst ?? 0, 2);
                                xlWorkSheet.Range["AD" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["AE" + iRow.ToString()].Value2 = Math.Round(exp?.ActualITCCess ?? 0, 2);
                                xlWorkSheet.Range["AE" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["AF" + iRow.ToString()].Text = exp.ReasonForNonAccounting;
                                xlWorkSheet.Range["AF" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                iRow += 1;
                            }
                        }
                        else if (!string.IsNullOrEmpty(FY) && Convert.ToInt32(FY.Substring(0, 4)) >= 2023)
                        {
                            // The 2023 CDNA layout shares A to T with the 2025 one. It then ends
                            // with the filing date in U, eligibility in V and the reason in W.
                            foreach (var exp in Table8ADetails.CDNA)
                            {
                                if (!string.IsNullOrEmpty(exp.ReturnPeriod))
                                {
                                    xlWorkSheet.Range["A" + iRow.ToString()].Text = SharedLists.MonthList.FirstOrDefault(x => x.Code == exp.ReturnPeriod.Substring(0, 2)).Name + "-" + exp.ReturnPeriod.Substring(4);
                                    xlWorkSheet.Range["A" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                                }

                                if (!string.IsNullOrEmpty(exp.Gstr2bPrd))
                                {
                                    xlWorkSheet.Range["B" + iRow.ToString()].Text = SharedLists.MonthList.FirstOrDefault(x => x.Code == exp.Gstr2bPrd.Substring(0, 2)).Name + "-" + exp.Gstr2bPrd.Substring(4);
                                    xlWorkSheet.Range["B" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                                }

                                xlWorkSheet.Range["C" + iRow.ToString()].Text = exp?.FYAsPer2BPeriod ?? "";
                                xlWorkSheet.Range["C" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                // The original note type is resolved through NoteType, just as in
                                // the 2025 layout.
                                xlWorkSheet.Range["D" + iRow.ToString()].Text = GSTR2List.NoteType?.FirstOrDefault(x => x.Code == exp.OriginalNoteType)?.Name ?? "";
                                xlWorkSheet.Range["D" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["E" + iRow.ToString()].Text = exp?.OriginalNoteNumber ?? "";
                                xlWorkSheet.Range["E" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                if (exp.OriginalNoteDate != null)
                                    if (exp.OriginalNoteDate != null && exp.OriginalNoteDate != DateTime.MinValue)
                                        xlWorkSheet.Range["F" + iRow.ToString()].Text = exp.OriginalNoteDate.Value.ToString("dd/MM/yyyy");

                                xlWorkSheet.Range["F" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                xlWorkSheet.Range["G" + iRow.ToString()].Text = exp?.SupplierGstin ?? "";
                                xlWorkSheet.Range["G" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["H" + iRow.ToString()].Text = exp?.SupplierGstinTradeName ?? "";
                                xlWorkSheet.Range["H" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["I" + iRow.ToString()].Text = GSTR2List.NoteType?.FirstOrDefault(x => x.Code == exp.NoteType)?.Name ?? "";
                                xlWorkSheet.Range["I" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["J" + iRow.ToString()].Text = GSTR2List.B2BInvoiceType?.FirstOrDefault(x => x.Code == exp.NoteSupplyType)?.Name ?? "";
                                xlWorkSheet.Range["J" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                if (exp.NoteDate != null)
                                    if (exp.NoteDate != null && exp.NoteDate != DateTime.MinValue)
                                        xlWorkSheet.Range["K" + iRow.ToString()].Text = exp.NoteDate.Value.ToString("dd/MM/yyyy");

                                xlWorkSheet.Range["K" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                xlWorkSheet.Range["L" + iRow.ToString()].Text = exp?.NoteNumber ?? "";
                                xlWorkSheet.Range["L" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["M" + iRow.ToString()].Value2 = Math.Round(exp?.NoteValue ?? 0, 2);
                                xlWorkSheet.Range["M" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["N" + iRow.ToString()].Text = SharedLists.StateCodeList?.FirstOrDefault(x => x.Code == exp.PlaceOfSupply)?.Name ?? "";
                                xlWorkSheet.Range["N" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["O" + iRow.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == exp.ReverseCharge)?.Name ?? "";
                                xlWorkSheet.Range["O" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                xlWorkSheet.Range["P" + iRow.ToString()].Value2 = Math.Round(exp?.TaxableValue ?? 0, 2);
                                xlWorkSheet.Range["P" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["Q" + iRow.ToString()].Value2 = Math.Round(exp?.IgstAmount ?? 0, 2);
                                xlWorkSheet.Range["Q" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["R" + iRow.ToString()].Value2 = Math.Round(exp?.CgstAmount ?? 0, 2);
                                xlWorkSheet.Range["R" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["S" + iRow.ToString()].Value2 = Math.Round(exp?.SgstAmount ?? 0, 2);
                                xlWorkSheet.Range["S" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["T" + iRow.ToString()].Value2 = Math.Round(exp?.CessAmount ?? 0, 2);
                                xlWorkSheet.Range["T" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                // U is the filing date here but the reduction flag in the 2025
                                // layout.
                                xlWorkSheet.Range["U" + iRow.ToString()].Text = exp.DateOfFilingGstr1Or5OfSupplier;
                                xlWorkSheet.Range["U" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                xlWorkSheet.Range["V" + iRow.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == exp.ItcEligible)?.Name ?? "";
                                xlWorkSheet.Range["V" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                xlWorkSheet.Range["W" + iRow.ToString()].Text = exp.ReasonForNonAccounting;
                                xlWorkSheet.Range["W" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                iRow += 1;
                            }
                        }
                        else
                        {
                            // The pre-2023 CDNA layout starts the original note at B. Every column
                            // is two places left of the 2023 one, and the row ends with the reason
                            // in U.
                            foreach (var exp in Table8ADetails.CDNA)
                            {
                                if (!string.IsNullOrEmpty(exp.ReturnPeriod))
                                {
                                    xlWorkSheet.Range["A" + iRow.ToString()].Text = SharedLists.MonthList.FirstOrDefault(x => x.Code == exp.ReturnPeriod.Substring(0, 2)).Name + "-" + exp.ReturnPeriod.Substring(4);
                                    xlWorkSheet.Range["A" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                                }

                                // The original note type goes in B and its number in C, with its
                                // date in D.
                                xlWorkSheet.Range["B" + iRow.ToString()].Text = GSTR2List.NoteType?.FirstOrDefault(x => x.Code == exp.OriginalNoteType)?.Name ?? "";
                                xlWorkSheet.Range["B" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["C" + iRow.ToString()].Text = exp?.OriginalNoteNumber ?? "";
                                xlWorkSheet.Range["C" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                if (exp.OriginalNoteDate != null)
                                    if (exp.OriginalNoteDate != null && exp.OriginalNoteDate != DateTime.MinValue)
                                        xlWorkSheet.Range["D" + iRow.ToString()].Text = exp.OriginalNoteDate.Value.ToString("dd/MM/yyyy");

                                xlWorkSheet.Range["D" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                xlWorkSheet.Range["E" + iRow.ToString()].Text = exp?.SupplierGstin ?? "";
                                xlWorkSheet.Range["E" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["F" + iRow.ToString()].Text = exp?.SupplierGstinTradeName ?? "";
                                xlWorkSheet.Range["F" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["G" + iRow.ToString()].Text = GSTR2List.NoteType?.FirstOrDefault(x => x.Code == exp.NoteType)?.Name ?? "";
                                xlWorkSheet.Range["G" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["H" + iRow.ToString()].Text = GSTR2List.B2BInvoiceType?.FirstOrDefault(x => x.Code == exp.NoteSupplyType)?.Name ?? "";
                                xlWorkSheet.Range["H" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                if (exp.NoteDate != null)
                                    if (exp.NoteDate != null && exp.NoteDate != DateTime.MinValue)
                                        xlWorkSheet.Range["I" + iRow.ToString()].Text = exp.NoteDate.Value.ToString("dd/MM/yyyy");

                                xlWorkSheet.Range["I" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                // The note number in J comes after the date in I, keeping the CDNA
                                // date-before-number order of the newer layouts.
                                xlWorkSheet.Range["J" + iRow.ToString()].Text = exp?.NoteNumber ?? "";
                                xlWorkSheet.Range["J" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["K" + iRow.ToString()].Value2 = Math.Round(exp?.NoteValue ?? 0, 2);
                                xlWorkSheet.Range["K" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["L" + iRow.ToString()].Text = SharedLists.StateCodeList?.FirstOrDefault(x => x.Code == exp.PlaceOfSupply)?.Name ?? "";
                                xlWorkSheet.Range["L" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                xlWorkSheet.Range["M" + iRow.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == exp.ReverseCharge)?.Name ?? "";
                                xlWorkSheet.Range["M" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                xlWorkSheet.Range["N" + iRow.ToString()].Value2 = Math.Round(exp?.TaxableValue ?? 0, 2);
                                xlWorkSheet.Range["N" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["O" + iRow.ToString()].Value2 = Math.Round(exp?.IgstAmount ?? 0, 2);
                                xlWorkSheet.Range["O" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["P" + iRow.ToString()].Value2 = Math.Round(exp?.CgstAmount ?? 0, 2);
                                xlWorkSheet.Range["P" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["Q" + iRow.ToString()].Value2 = Math.Round(exp?.SgstAmount ?? 0, 2);
                                xlWorkSheet.Range["Q" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["R" + iRow.ToString()].Value2 = Math.Round(exp?.CessAmount ?? 0, 2);
                                xlWorkSheet.Range["R" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["S" + iRow.ToString()].Text = exp.DateOfFilingGstr1Or5OfSupplier;
                                xlWorkSheet.Range["S" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                xlWorkSheet.Range["T" + iRow.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == exp.ItcEligible)?.Name ?? "";
                                xlWorkSheet.Range["T" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                // U ends the pre-2023 CDNA row.
                                xlWorkSheet.Range["U" + iRow.ToString()].Text = exp.ReasonForNonAccounting;
                                xlWorkSheet.Range["U" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                iRow += 1;
                            }
                        }
                    }

                    // The ECOM, ECOMA and summary sheets exist only in the 2023-and-later
                    // templates. Older years skip all three.
                    if (!string.IsNullOrEmpty(FY) && Convert.ToInt32(FY.Substring(0, 4)) >= 2023)
                    {
                        // This test does not depend on the earlier sections having rows, so an
                        // export can consist of ECOM rows alone.
                        if (Table8ADetails.ECOM != null && Table8ADetails.ECOM.Count() > 0)
                        {
                            ProgressPanel.progressText = "Exporting ECOM Details...";
                            await Task.Delay(20);

                            // Sheet 7 exists only in the 2023-and-later templates.
                            xlWorkSheet = xlWorkBook.Worksheets[7];

                            // ECOM data starts at row 7.
                            iRow = 7;

                            // The 2025 ECOM columns follow the 2025 B2B sheet, with actual ITC in
                            // S–V and the reason in W.
                            if (!string.IsNullOrEmpty(FY) && Convert.ToInt32(FY.Substring(0, 4)) >= 2025)
                            {
                                // Each ECOM record is written from the same fields as a B2B
                                // record, so the row is built exactly as in the 2025 B2B loop,
                                // from row 7 of sheet 7.
                                foreach (var exp in Table8ADetails.ECOM)
                                {
                                    if (!string.IsNullOrEmpty(exp.ReturnPeriod))
                                    {
                                        xlWorkSheet.Range["A" + iRow.ToString()].Text = SharedLists.MonthList.FirstOrDefault(x => x.Code == exp.ReturnPeriod.Substring(0, 2)).Name + "-" + exp.ReturnPeriod.Substring(4);
                                        xlWorkSheet.Range["A" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                                    }

                                    if (!string.IsNullOrEmpty(exp.Gstr2bPrd))
                                    {
                                        xlWorkSheet.Range["B" + iRow.ToString()].Text = SharedLists.MonthList.FirstOrDefault(x => x.Code == exp.Gstr2bPrd.Substring(0, 2)).Name + "-" + exp.Gstr2bPrd.Substring(4);
                                        xlWorkSheet.Range["B" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                                    }

                                    xlWorkSheet.Range["C" + iRow.ToString()].Text = exp?.FYAsPer2BPeriod ?? "";
                                    xlWorkSheet.Range["C" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                    xlWorkSheet.Range["D" + iRow.ToString()].Text = exp?.SupplierGstin ?? "";
                                    xlWorkSheet.Range["D" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                    xlWorkSheet.Range["E" + iRow.ToString()].Text = exp?.SupplierGstinTradeName ?? "";
                                    xlWorkSheet.Range["E" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                    xlWorkSheet.Range["F" + iRow.ToString()].Text = exp?.InvoiceNo ?? "";
                                    xlWorkSheet.Range["F" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                    // ECOM invoice types also resolve through B2BInvoiceType. A
                                    // code absent from that list leaves G empty.
                                    xlWorkSheet.Range["G" + iRow.ToString()].Text = GSTR2List.B2BInvoiceType?.FirstOrDefault(x => x.Code == exp.InvoiceType)?.Name ?? "";
                                    xlWorkSheet.Range["G" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                    if (exp.InvoiceDate != null)
                                        if (exp.InvoiceDate != null && exp.InvoiceDate != DateTime.MinValue)
                                            xlWorkSheet.Range["H" + iRow.ToString()].Text = exp.InvoiceDate.Value.ToString("dd/MM/yyyy");

                                    xlWorkSheet.Range["H" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                    xlWorkSheet.Range["I" + iRow.ToString()].Value2 = Math.Round(exp?.InvoiceValue ?? 0, 2);
                                    xlWorkSheet.Range["I" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    xlWorkSheet.Range["J" + iRow.ToString()].Text = SharedLists.StateCodeList?.FirstOrDefault(x => x.Code == exp.PlaceOfSupply)?.Name ?? "";
                                    xlWorkSheet.Range["J" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                    xlWorkSheet.Range["K" + iRow.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == exp.ReverseCharge)?.Name ?? "";
                                    xlWorkSheet.Range["K" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                    xlWorkSheet.Range["L" + iRow.ToString()].Value2 = Math.Round(exp?.TaxableValue ?? 0, 2);
                                    xlWorkSheet.Range["L" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    xlWorkSheet.Range["M" + iRow.ToString()].Value2 = Math.Round(exp?.IgstAmount ?? 0, 2);
                                    xlWorkSheet.Range["M" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    xlWorkSheet.Range["N" + iRow.ToString()].Value2 = Math.Round(exp?.CgstAmount ?? 0, 2);
                                    xlWorkSheet.Range["N" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    xlWorkSheet.Range["O" + iRow.ToString()].Value2 = Math.Round(exp?.SgstAmount ?? 0, 2);
                                    xlWorkSheet.Range["O" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    xlWorkSheet.Range["P" + iRow.ToString()].Value2 = Math.Round(exp?.CessAmount ?? 0, 2);
                                    xlWorkSheet.Range["P" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    xlWorkSheet.Range["Q" + iRow.ToString()].Text = exp.DateOfFilingGstr1Or5OfSupplier;
                                    xlWorkSheet.Range["Q" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                    xlWorkSheet.Range["R" + iRow.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == exp.ItcEligible)?.Name ?? "";
                                    xlWorkSheet.Range["R" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                    // Actual ITC in S to V and the reason in W match the 2025 B2B
                                    // columns exactly.
                                    xlWorkSheet.Range["S" + iRow.ToString()].Value2 = Math.Round(exp?.ActualITCIgst ?? 0, 2);
                                    xlWorkSheet.Range["S" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    xlWorkSheet.Range["T" + iRow.ToString()].Value2 = Math.Round(exp?.ActualITCCgst ?? 0, 2);
                                    xlWorkSheet.Range["T" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    xlWorkSheet.Range["U" + iRow.ToString()].Value2 = Math.Round(exp?.ActualITCSgst ?? 0, 2);
                                    xlWorkSheet.Range["U" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    xlWorkSheet.Range["V" + iRow.ToString()].Value2 = Math.Round(exp?.ActualITCCess ?? 0, 2);
                                    xlWorkSheet.Range["V" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    xlWorkSheet.Range["W" + iRow.ToString()].Text = exp.ReasonForNonAccounting;
                                    xlWorkSheet.Range["W" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                    iRow += 1;
                                }
                            }
                            else if (!string.IsNullOrEmpty(FY) && Convert.ToInt32(FY.Substring(0, 4)) >= 2023)
                            {
                                // The 2023 ECOM layout mirrors the 2023 B2B one, from the period
                                // in A to the reason in S.
                                foreach (var exp in Table8ADetails.ECOM)
                                {
                                    if (!string.IsNullOrEmpty(exp.ReturnPeriod))
                                    {
                                        xlWorkSheet.Range["A" + iRow.ToString()].Text = SharedLists.MonthList.FirstOrDefault(x => x.Code == exp.ReturnPeriod.Substring(0, 2)).Name + "-" + exp.ReturnPeriod.Substring(4);
                                        xlWorkSheet.Range["A" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                                    }

                                    if (!string.IsNullOrEmpty(exp.Gstr2bPrd))
                                    {
                                        xlWorkSheet.Range["B" + iRow.ToString()].Text = SharedLists.MonthList.FirstOrDefault(x => x.Code == exp.Gstr2bPrd.Substring(0, 2)).Name + "-" + exp.Gstr2bPrd.Substring(4);
                                        xlWorkSheet.Range["B" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                                    }

                                    xlWorkSheet.Range["C" + iRow.ToString()].Text = exp?.FYAsPer2BPeriod ?? "";
                                    xlWorkSheet.Range["C" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                    xlWorkSheet.Range["D" + iRow.ToString()].Text = exp?.SupplierGstin ?? "";
                                    xlWorkSheet.Range["D" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                    xlWorkSheet.Range["E" + iRow.ToString()].Text = exp?.SupplierGstinTradeName ?? "";
                                    xlWorkSheet.Range["E" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                    xlWorkSheet.Range["F" + iRow.ToString()].Text = exp?.InvoiceNo ?? "";
                                    xlWorkSheet.Range["F" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                    xlWorkSheet.Range["G" + iRow.ToString()].Text = GSTR2List.B2BInvoiceType?.FirstOrDefault(x => x.Code == exp.InvoiceType)?.Name ?? "";
                                    xlWorkSheet.Range["G" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                    if (exp.InvoiceDate != null)
                                        if (exp.InvoiceDate != null && exp.InvoiceDate != DateTime.MinValue)
                                            xlWorkSheet.Range["H" + iRow.ToString()].Text = exp.InvoiceDate.Value.ToString("dd/MM/yyyy");

                                    xlWorkSheet.Range["H" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                    xlWorkSheet.Range["I" + iRow.ToString()].Value2 = Math.Round(exp?.InvoiceValue ?? 0, 2);
                                    xlWorkSheet.Range["I" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    xlWorkSheet.Range["J" + iRow.ToString()].Text = SharedLists.StateCodeList?.FirstOrDefault(x => x.Code == exp.PlaceOfSupply)?.Name ?? "";
                                    xlWorkSheet.Range["J" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                    xlWorkSheet.Range["K" + iRow.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == exp.ReverseCharge)?.Name ?? "";
                                    xlWorkSheet.Range["K" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                    xlWorkSheet.Range["L" + iRow.ToString()].Value2 = Math.Round(exp?.TaxableValue ?? 0, 2);
                                    xlWorkSheet.Range["L" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    xlWorkSheet.Range["M" + iRow.ToString()].Value2 = Math.Round(exp?.IgstAmount ?? 0, 2);
                                    xlWorkSheet.Range["M" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    xlWorkSheet.Range["N" + iRow.ToString()].Value2 = Math.Round(exp?.CgstAmount ?? 0, 2);
                                    xlWorkSheet.Range["N" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    xlWorkSheet.Range["O" + iRow.ToString()].Value2 = Math.Round(exp?.SgstAmount ?? 0, 2);
                                    xlWorkSheet.Range["O" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    xlWorkSheet.Range["P" + iRow.ToString()].Value2 = Math.Round(exp?.CessAmount ?? 0, 2);
                                    xlWorkSheet.Range["P" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    xlWorkSheet.Range["Q" + iRow.ToString()].Text = exp.DateOfFilingGstr1Or5OfSupplier;
                                    xlWorkSheet.Range["Q" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                    xlWorkSheet.Range["R" + iRow.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == exp.ItcEligible)?.Name ?? "";
                                    xlWorkSheet.Range["R" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                    // S ends the 2023 ECOM row, as it ends the 2023 B2B row.
                                    xlWorkSheet.Range["S" + iRow.ToString()].Text = exp.ReasonForNonAccounting;
                                    xlWorkSheet.Range["S" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                    iRow += 1;
                                }
                            }
                            else
                            {
                                foreach (var exp in Table8ADetails.ECOM)
                                {
                                    if (!string.IsNullOrEmpty(exp.ReturnPeriod))
                                    {
                                        xlWorkSheet.Range["A" + iRow.ToString()].Text = SharedLists.MonthList.FirstOrDefault(x => x.Code == exp.ReturnPeriod.Substring(0, 2)).Name + "-" + exp.ReturnPeriod.Substring(4);
                                        xlWorkSheet.Range["A" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                                    }

                                    xlWorkSheet.Range["B" + iRow.ToString()].Text = exp?.SupplierGstin ?? "";
                                    xlWorkSheet.Range["B" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                    xlWorkSheet.Range["C" + iRow.ToString()].Text = exp?.SupplierGstinTradeName ?? "";
                                    xlWorkSheet.Range["C" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                    xlWorkSheet.Range["D" + iRow.ToString()].Text = exp?.InvoiceNo ?? "";
                                    xlWorkSheet.Range["D" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                    xlWorkSheet.Range["E" + iRow.ToString()].Text = GSTR2List.B2BInvoiceType?.FirstOrDefault(x => x.Code == exp.InvoiceType)?.Name ?? "";
                                    xlWorkSheet.Range["E" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                    if (exp.InvoiceDate != null)
                                        if (exp.InvoiceDate != null && exp.InvoiceDate != DateTime.MinValue)
                                            xlWorkSheet.Range["F" + iRow.ToString()].Text = exp.InvoiceDate.Value.ToString("dd/MM/yyyy");

                                    xlWorkSheet.Range["F" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                    xlWorkSheet.Range["G" + iRow.ToString()].Value2 = Math.Round(exp?.InvoiceValue ?? 0, 2);
                                    xlWorkSheet.Range["G" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    xlWorkSheet.Range["H" + iRow.ToString()].Text = SharedLists.StateCodeList?.FirstOrDefault(x => x.Code == exp.PlaceOfSupply)?.Name ?? "";
                                    xlWorkSheet.Range["H" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                    xlWorkSheet.Range["I" + iRow.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == exp.ReverseCharge)?.Name ?? "";
                                    xlWorkSheet.Range["I" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                    xlWorkSheet.Range["J" + iRow.ToString()].Value2 = Math.Round(exp?.TaxableValue ?? 0, 2);
                                    xlWorkSheet.Range["J" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    xlWorkSheet.Range["K" + iRow.ToString()].Value2 = Math.Round(exp?.IgstAmount ?? 0, 2);
                                    xlWorkSheet.Range["K" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    xlWorkSheet.Range["L" + iRow.ToString()].Value2 = Math.Round(exp?.CgstAmount ?? 0, 2);
                                    xlWorkSheet.Range["L" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    xlWorkSheet.Range["M" + iRow.ToString()].Value2 = Math.Round(exp?.SgstAmount ?? 0, 2);
                                    xlWorkSheet.Range["M" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    xlWorkSheet.Range["N" + iRow.ToString()].Value2 = Math.Round(exp?.CessAmount ?? 0, 2);
                                    xlWorkSheet.Range["N" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    xlWorkSheet.Range["O" + iRow.ToString()].Text = exp.DateOfFilingGstr1Or5OfSupplier;
                                    xlWorkSheet.Range["O" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                    xlWorkSheet.Range["P" + iRow.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == exp.ItcEligible)?.Name ?? "";
                                    xlWorkSheet.Range["P" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                    xlWorkSheet.Range["Q" + iRow.ToString()].Text = exp.ReasonForNonAccounting;
                                    xlWorkSheet.Range["Q" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                    iRow += 1;
                                }
                            }
                        }

                        // Tested on its own like ECOM, so ECOMA rows are written even when ECOM
                        // had none.
                        if (Table8ADetails.ECOMA != null && Table8ADetails.ECOMA.Count() > 0)
                        {
                            ProgressPanel.progressText = "Exporting ECOMA Details...";
                            await Task.Delay(20);

                            // Sheet 8 exists only in the 2023-and-later templates.
                            xlWorkSheet = xlWorkBook.Worksheets[8];

                            // ECOMA data starts at row 8, like the other amendment sheets.
                            iRow = 8;

                            // The 2025 ECOMA column positions follow the 2025 B2BA sheet, with the
                            // reason in AD.
                            if (!string.IsNullOrEmpty(FY) && Convert.ToInt32(FY.Substring(0, 4)) >= 2025)
                            {
                                // Column for column, this matches the 2025 B2BA row. The original
                                // invoice is in D and E, the reduction flag in S, declared amounts
                                // in T to W, the filing date in X, eligibility in Y and actual ITC
                                // in Z to AC.
                                foreach (var exp in Table8ADetails.ECOMA)
                                {
                                    if (!string.IsNullOrEmpty(exp.ReturnPeriod))
                                    {
                                        xlWorkSheet.Range["A" + iRow.ToString()].Text = SharedLists.MonthList.FirstOrDefault(x => x.Code == exp.ReturnPeriod.Substring(0, 2)).Name + "-" + exp.ReturnPeriod.Substring(4);
                                        xlWorkSheet.Range["A" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                                    }

                                    if (!string.IsNullOrEmpty(exp.Gstr2bPrd))
                                    {
                                        xlWorkSheet.Range["B" + iRow.ToString()].Text = SharedLists.MonthList.FirstOrDefault(x => x.Code == exp.Gstr2bPrd.Substring(0, 2)).Name + "-" + exp.Gstr2bPrd.Substring(4);
                                        xlWorkSheet.Range["B" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                                    }

                                    xlWorkSheet.Range["C" + iRow.ToString()].Text = exp?.FYAsPer2BPeriod ?? "";
                                    xlWorkSheet.Range["C" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                    // The original invoice number and date go in D and E, as on
                                    // the B2BA sheet.
                                    xlWorkSheet.Range["D" + iRow.ToString()].Text = exp?.OriginalInvoiceNo ?? "";
                                    xlWorkSheet.Range["D" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                    if (exp.OriginalInvoiceDate != null)
                                        if (exp.OriginalInvoiceDate != null && exp.OriginalInvoiceDate != DateTime.MinValue)
                                            xlWorkSheet.Range["E" + iRow.ToString()].Text = exp.OriginalInvoiceDate.Value.ToString("dd/MM/yyyy");

                                    xlWorkSheet.Range["E" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                    xlWorkSheet.Range["F" + iRow.ToString()].Text = exp?.SupplierGstin ?? "";
                                    xlWorkSheet.Range["F" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                    xlWorkSheet.Range["G" + iRow.ToString()].Text = exp?.SupplierGstinTradeName ?? "";
                                    xlWorkSheet.Range["G" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                    xlWorkSheet.Range["H" + iRow.ToString()].Text = GSTR2List.B2BInvoiceType?.FirstOrDefault(x => x.Code == exp.InvoiceType)?.Name ?? "";
                                    xlWorkSheet.Range["H" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                    xlWorkSheet.Range["I" + iRow.ToString()].Text = exp?.InvoiceNo ?? "";
                                    xlWorkSheet.Range["I" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                    if (exp.InvoiceDate != null)
                                        if (exp.InvoiceDate != null && exp.InvoiceDate != DateTime.MinValue)
                                            xlWorkSheet.Range["J" + iRow.ToString()].Text = exp.InvoiceDate.Value.ToString("dd/MM/yyyy");

                                    xlWorkSheet.Range["J" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                    xlWorkSheet.Range["K" + iRow.ToString()].Value2 = Math.Round(exp?.InvoiceValue ?? 0, 2);
                                    xlWorkSheet.Range["K" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    xlWorkSheet.Range["L" + iRow.ToString()].Text = SharedLists.StateCodeList?.FirstOrDefault(x => x.Code == exp.PlaceOfSupply)?.Name ?? "";
                                    xlWorkSheet.Range["L" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                    xlWorkSheet.Range["M" + iRow.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == exp.ReverseCharge)?.Name ?? "";
                                    xlWorkSheet.Range["M" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                    xlWorkSheet.Range["N" + iRow.ToString()].Value2 = Math.Round(exp?.TaxableValue ?? 0, 2);
                                    xlWorkSheet.Range["N" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    xlWorkSheet.Range["O" + iRow.ToString()].Value2 = Math.Round(exp?.IgstAmount ?? 0, 2);
                                    xlWorkSheet.Range["O" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    xlWorkSheet.Range["P" + iRow.ToString()].Value2 = Math.Round(exp?.CgstAmount ?? 0, 2);
                                    xlWorkSheet.Range["P" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    xlWorkSheet.Range["Q" + iRow.ToString()].Value2 = Math.Round(exp?.SgstAmount ?? 0, 2);
                                    xlWorkSheet.Range["Q" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    xlWorkSheet.Range["R" + iRow.ToString()].Value2 = Math.Round(exp?.CessAmount ?? 0, 2);
                                    xlWorkSheet.Range["R" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    // The reduction flag in S and the declared amounts in T to W
                                    // keep B2BA's places.
                                    xlWorkSheet.Range["S" + iRow.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == exp.ItcRedReq)?.Name ?? "";
                                    xlWorkSheet.Range["S" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                    xlWorkSheet.Range["T" + iRow.ToString()].Value2 = Math.Round(exp?.DeclIgst ?? 0, 2);
                                    xlWorkSheet.Range["T" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    xlWorkSheet.Range["U" + iRow.ToString()].Value2 = Math.Round(exp?.DeclCgst ?? 0, 2);
                                    xlWorkSheet.Range["U" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    xlWorkSheet.Range["V" + iRow.ToString()].Value2 = Math.Round(exp?.DeclSgst ?? 0, 2);
                                    xlWorkSheet.Range["V" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    xlWorkSheet.Range["W" + iRow.ToString()].Value2 = Math.Round(exp?.DeclCess ?? 0, 2);
                                    xlWorkSheet.Range["W" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    xlWorkSheet.Range["X" + iRow.ToString()].Text = exp.DateOfFilingGstr1Or5OfSupplier;
                                    xlWorkSheet.Range["X" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                    xlWorkSheet.Range["Y" + iRow.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == exp.ItcEligible)?.Name ?? "";
                                    xlWorkSheet.Range["Y" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                    xlWorkSheet.Range["Z" + iRow.ToString()].Value2 = Math.Round(exp?.ActualITCIgst ?? 0, 2);
                                    xlWorkSheet.Range["Z" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    xlWorkSheet.Range["AA" + iRow.ToString()].Value2 = Math.Round(exp?.ActualITCCgst ?? 0, 2);
                                    xlWorkSheet.Range["AA" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    xlWorkSheet.Range["AB" + iRow.ToString()].Value2 = Math.Round(exp?.ActualITCSgst ?? 0, 2);
                                    xlWorkSheet.Range["AB" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    xlWorkSheet.Range["AC" + iRow.ToString()].Value2 = Math.Round(exp?.ActualITCCess ?? 0, 2);
                                    xlWorkSheet.Range["AC" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    // AD ends the 2025 ECOMA row.
                                    xlWorkSheet.Range["AD" + iRow.ToString()].Text = exp.ReasonForNonAccounting;
                                    xlWorkSheet.Range["AD" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                    iRow += 1;
                                }
                            }
                            else if (!string.IsNullOrEmpty(FY) && Convert.ToInt32(FY.Substring(0, 4)) >= 2023)
                            {
                                // The 2023 ECOMA layout mirrors the 2023 B2BA one, with the filing
                                // date in S, eligibility in T and the reason in U.
                                foreach (var exp in Table8ADetails.ECOMA)
                                {
                                    if (!string.IsNullOrEmpty(exp.ReturnPeriod))
                                    {
                                        xlWorkSheet.Range["A" + iRow.ToString()].Text = SharedLists.MonthList.FirstOrDefault(x => x.Code == exp.ReturnPeriod.Substring(0, 2)).Name + "-" + exp.ReturnPeriod.Substring(4);
                                        xlWorkSheet.Range["A" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                                    }

                                    if (!string.IsNullOrEmpty(exp.Gstr2bPrd))
                                    {
                                        xlWorkSheet.Range["B" + iRow.ToString()].Text = SharedLists.MonthList.FirstOrDefault(x => x.Code == exp.Gstr2bPrd.Substring(0, 2)).Name + "-" + exp.Gstr2bPrd.Substring(4);
                                        xlWorkSheet.Range["B" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                                    }

                                    xlWorkSheet.Range["C" + iRow.ToString()].Text = exp?.FYAsPer2BPeriod ?? "";
                                    xlWorkSheet.Range["C" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                    xlWorkSheet.Range["D" + iRow.ToString()].Text = exp?.OriginalInvoiceNo ?? "";
                                    xlWorkSheet.Range["D" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                    if (exp.OriginalInvoiceDate != null)
                                        if (exp.OriginalInvoiceDate != null && exp.OriginalInvoiceDate != DateTime.MinValue)
                                            xlWorkSheet.Range["E" + iRow.ToString()].Text = exp.OriginalInvoiceDate.Value.ToString("dd/MM/yyyy");

                                    xlWorkSheet.Range["E" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                    xlWorkSheet.Range["F" + iRow.ToString()].Text = exp?.SupplierGstin ?? "";
                                    xlWorkSheet.Range["F" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                    xlWorkSheet.Range["G" + iRow.ToString()].Text = exp?.SupplierGstinTradeName ?? "";
                                    xlWorkSheet.Range["G" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                    xlWorkSheet.Range["H" + iRow.ToString()].Text = GSTR2List.B2BInvoiceType?.FirstOrDefault(x => x.Code == exp.InvoiceType)?.Name ?? "";
                                    xlWorkSheet.Range["H" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                    xlWorkSheet.Range["I" + iRow.ToString()].Text = exp?.InvoiceNo ?? "";
                                    xlWorkSheet.Range["I" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                    if (exp.InvoiceDate != null)
                                        if (exp.InvoiceDate != null && exp.InvoiceDate != DateTime.MinValue)
                                            xlWorkSheet.Range["J" + iRow.ToString()].Text = exp.InvoiceDate.Value.ToString("dd/MM/yyyy");

                                    xlWorkSheet.Range["J" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                    xlWorkSheet.Range["K" + iRow.ToString()].Value2 = Math.Round(exp?.InvoiceValue ?? 0, 2);
                                    xlWorkSheet.Range["K" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    xlWorkSheet.Range["L" + iRow.ToString()].Text = SharedLists.StateCodeList?.FirstOrDefault(x => x.Code == exp.PlaceOfSupply)?.Name ?? "";
                                    xlWorkSheet.Range["L" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                    xlWorkSheet.Range["M" + iRow.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == exp.ReverseCharge)?.Name ?? "";
                                    xlWorkSheet.Range["M" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                    xlWorkSheet.Range["N" + iRow.ToString()].Value2 = Math.Round(exp?.TaxableValue ?? 0, 2);
                                    xlWorkSheet.Range["N" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    xlWorkSheet.Range["O" + iRow.ToString()].Value2 = Math.Round(exp?.IgstAmount ?? 0, 2);
                                    xlWorkSheet.Range["O" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    xlWorkSheet.Range["P" + iRow.ToString()].Value2 = Math.Round(exp?.CgstAmount ?? 0, 2);
                                    xlWorkSheet.Range["P" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    xlWorkSheet.Range["Q" + iRow.ToString()].Value2 = Math.Round(exp?.SgstAmount ?? 0, 2);
                                    xlWorkSheet.Range["Q" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    xlWorkSheet.Range["R" + iRow.ToString()].Value2 = Math.Round(exp?.CessAmount ?? 0, 2);
                                    xlWorkSheet.Range["R" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    xlWorkSheet.Range["S" + iRow.ToString()].Text = exp.DateOfFilingGstr1Or5OfSupplier;
                                    xlWorkSheet.Range["S" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                    xlWorkSheet.Range["T" + iRow.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == exp.ItcEligible)?.Name ?? "";
                                    xlWorkSheet.Range["T" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                    // U ends the 2023 ECOMA row, matching the 2023 B2BA sheet.
                                    xlWorkSheet.Range["U" + iRow.ToString()].Text = exp.ReasonForNonAccounting;
                                    xlWorkSheet.Range["U" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                    iRow += 1;
                                }
                            }
                            else
                            {
                                foreach (var exp in Table8ADetails.ECOMA)
                                {
                                    if (!string.IsNullOrEmpty(exp.ReturnPeriod))
                                    {
                                        xlWorkSheet.Range["A" + iRow.ToString()].Text = SharedLists.MonthList.FirstOrDefault(x => x.Code == exp.ReturnPeriod.Substring(0, 2)).Name + "-" + exp.ReturnPeriod.Substring(4);
                                        xlWorkSheet.Range["A" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                                    }

                                    xlWorkSheet.Range["B" + iRow.ToString()].Text = exp?.OriginalInvoiceNo ?? "";
                                    xlWorkSheet.Range["B" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                    if (exp.OriginalInvoiceDate != null)
                                        if (exp.OriginalInvoiceDate != null && exp.OriginalInvoiceDate != DateTime.MinValue)
                                            xlWorkSheet.Range["C" + iRow.ToString()].Text = exp.OriginalInvoiceDate.Value.ToString("dd/MM/yyyy");

                                    xlWorkSheet.Range["C" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                    xlWorkSheet.Range["D" + iRow.ToString()].Text = exp?.SupplierGstin ?? "";
                                    xlWorkSheet.Range["D" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                    xlWorkSheet.Range["E" + iRow.ToString()].Text = exp?.SupplierGstinTradeName ?? "";
                                    xlWorkSheet.Range["E" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                    xlWorkSheet.Range["F" + iRow.ToString()].Text = GSTR2List.B2BInvoiceType?.FirstOrDefault(x => x.Code == exp.InvoiceType)?.Name ?? "";
                                    xlWorkSheet.Range["F" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                    xlWorkSheet.Range["G" + iRow.ToString()].Text = exp?.InvoiceNo ?? "";
                                    xlWorkSheet.Range["G" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                    if (exp.InvoiceDate != null)
                                        if (exp.InvoiceDate != null && exp.InvoiceDate != DateTime.MinValue)
                                            xlWorkSheet.Range["H" + iRow.ToString()].Text = exp.InvoiceDate.Value.ToString("dd/MM/yyyy");

                                    xlWorkSheet.Range["H" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                    xlWorkSheet.Range["I" + iRow.ToString()].Value2 = Math.Round(exp?.InvoiceValue ?? 0, 2);
                                    xlWorkSheet.Range["I" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    xlWorkSheet.Range["J" + iRow.ToString()].Text = SharedLists.StateCodeList?.FirstOrDefault(x => x.Code == exp.PlaceOfSupply)?.Name ?? "";
                                    xlWorkSheet.Range["J" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                    xlWorkSheet.Range["K" + iRow.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == exp.ReverseCharge)?.Name ?? "";
                                    xlWorkSheet.Range["K" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                    xlWorkSheet.Range["L" + iRow.ToString()].Value2 = Math.Round(exp?.TaxableValue ?? 0, 2);
                                    xlWorkSheet.Range["L" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    xlWorkSheet.Range["M" + iRow.ToString()].Value2 = Math.Round(exp?.IgstAmount ?? 0, 2);
                                    xlWorkSheet.Range["M" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    xlWorkSheet.Range["N" + iRow.ToString()].Value2 = Math.Round(exp?.CgstAmount ?? 0, 2);
                                    xlWorkSheet.Range["N" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    xlWorkSheet.Range["O" + iRow.ToString()].Value2 = Math.Round(exp?.SgstAmount ?? 0, 2);
                                    xlWorkSheet.Range["O" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    xlWorkSheet.Range["P" + iRow.ToString()].Value2 = Math.Round(exp?.CessAmount ?? 0, 2);
                                    xlWorkSheet.Range["P" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                    xlWorkSheet.Range["Q" + iRow.ToString()].Text = exp.DateOfFilingGstr1Or5OfSupplier;
                                    xlWorkSheet.Range["Q" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                    xlWorkSheet.Range["R" + iRow.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == exp.ItcEligible)?.Name ?? "";
                                    xlWorkSheet.Range["R" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                                    xlWorkSheet.Range["S" + iRow.ToString()].Text = exp.ReasonForNonAccounting;
                                    xlWorkSheet.Range["S" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                    iRow += 1;
                                }
                            }
                        }

                        // The summary goes to sheet 2 of the 2023-and-later templates. The section
                        // sheets above do not depend on it.
                        if (Table8ASummary != null && Table8ASummary.Count() > 0)
                        {
                            // The list is built fresh on each export from the current FY, so the
                            // summary rows follow the same FY that picked the template.
                            var Gstr2BFYList = new List<string>();
                            Gstr2BFYList.Add(FY);
                            // The summary expects two GSTR-2B years per section: FY itself and the
                            // year after it. For FY "2023-2024" the list is ["2023-2024",
                            // "2024-2025"], so the index (0 or 1) picks the first or second row of
                            // a section's pair. The text after index 5 must parse as an integer,
                            // otherwise this throws and the export ends in the catch.
                            Gstr2BFYList.Add(FY.Substring(5) + "-" + (Convert.ToInt32(FY.Substring(5)) + 1));

                            ProgressPanel.progressText = "Exporting Summary Details...";
                            await Task.Delay(20);

                            xlWorkSheet = xlWorkBook.Worksheets[2];
                            // The heading and the three notes fill A4–A7 above the summary table.
                            // A missing heading control gives an empty cell.
                            xlWorkSheet.Range["A4"].Text = Table8ASummaryHeading?.Text ?? "";
                            xlWorkSheet.Range["A4"].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // The three note strings are written as held, into A5 to A7, each left
                            // aligned.
                            xlWorkSheet.Range["A5"].Text = strTable8ASummaryNote1;
                            xlWorkSheet.Range["A5"].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["A6"].Text = strTable8ASummaryNote2;
                            xlWorkSheet.Range["A6"].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["A7"].Text = strTable8ASummaryNote3;
                            xlWorkSheet.Range["A7"].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                            // Row 10 is the first summary data row. The switch below sets each row
                            // absolutely, so this start value is only used when the first title
                            // matches no case.
                            iRow = 10;

                            // Items are processed in list order, and each one writes its whole row
                            // from B to N. When two items map to the same row, the later one
                            // overwrites the earlier.
                            foreach (var exp in Table8ASummary)
                            {
                                // Each section owns two rows starting at its base, one per GSTR-2B
                                // year: B2B 10–11, B2BA 12–13, CDN credit 14–15, CDN debit 16–17,
                                // CDNA credit 18–19, CDNA debit 20–21, ECOM 22–23, ECOMA 24–25 and
                                // Total 26–27. Net Total is always the single row 28. Titles must
                                // match exactly, including the "(-)" and "(+)" suffixes. A title
                                // that matches no case keeps the previous item's row, so that row
                                // is written again. A GSTR2BFY not in the list makes IndexOf
                                // return -1, which lands on base - 1, the previous section's
                                // second row.
                                switch (exp.SectionTitle)
                                {
                                    // For FY "2023-2024", a B2B item with GSTR2BFY "2024-2025"
                                    // gets IndexOf 1 and lands on row 11. One with "2023-2024"
                                    // lands on row 10.
                                    case "B2B": iRow = 10 + Gstr2BFYList.IndexOf(exp.GSTR2BFY); break;
                                    case "B2BA": iRow = 12 + Gstr2BFYList.IndexOf(exp.GSTR2BFY); break;
                                    // Credit and debit notes each get their own pair. For the
                                    // second year, a CDN credit item lands on 14 + 1 = 15 and a
                                    // debit item on 16 + 1 = 17.
                                    case "CDN - Credit Note (-)": iRow = 14 + Gstr2BFYList.IndexOf(exp.GSTR2BFY); break;
                                    case "CDN - Debit Note (+)": iRow = 16 + Gstr2BFYList.IndexOf(exp.GSTR2BFY); break;
                                    case "CDNA - Credit Note (-)": iRow = 18 + Gstr2BFYList.IndexOf(exp.GSTR2BFY); break;
                                    case "CDNA - Debit Note (+)": iRow = 20 + Gstr2BFYList.IndexOf(exp.GSTR2BFY); break;
                                    case "ECOM": iRow = 22 + Gstr2BFYList.IndexOf(exp.GSTR2BFY); break;
                                    case "ECOMA": iRow = 24 + Gstr2BFYList.IndexOf(exp.GSTR2BFY); break;
                                    // Total items use rows 26 and 27 in the same way. Their values
                                    // come from the items themselves and are not summed here.
                                    case "Total": iRow = 26 + Gstr2BFYList.IndexOf(exp.GSTR2BFY); break;
                                    // Net Total ignores GSTR2BFY when choosing its row, but column
                                    // B of row 28 still shows whatever GSTR2BFY that item carries.
                                    case "Net Total": iRow = 28; break;
                                }

                                // Column B repeats the GSTR-2B year that chose this row.
                                xlWorkSheet.Range["B" + iRow.ToString()].Text = exp?.GSTR2BFY ?? "";
                                xlWorkSheet.Range["B" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                                // Counts go in unrounded. A null summary item gives 0 here.
                                xlWorkSheet.Range["C" + iRow.ToString()].Value2 = exp?.NoOfItcAvblCount ?? 0;
                                xlWorkSheet.Range["C" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                // The amount order here is CGST, SGST, IGST, which differs from
                                // the detail sheets' IGST, CGST, SGST.
                                xlWorkSheet.Range["D" + iRow.ToString()].Value2 = Math.Round(exp?.TotalItcAvblTaxableValue ?? 0, 2);
                                xlWorkSheet.Range["D" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                // CGST sits in E and SGST in F, before IGST in G. This is the
                                // summary order that the not-available block repeats.
                                xlWorkSheet.Range["E" + iRow.ToString()].Value2 = Math.Round(exp?.TotalItcAvblCGST ?? 0, 2);
                                xlWorkSheet.Range["E" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["F" + iRow.ToString()].Value2 = Math.Round(exp?.TotalItcAvblSGST ?? 0, 2);
                                xlWorkSheet.Range["F" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["G" + iRow.ToString()].Value2 = Math.Round(exp?.TotalItcAvblIGST ?? 0, 2);
                                xlWorkSheet.Range["G" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["H" + iRow.ToString()].Value2 = Math.Round(exp?.TotalItcAvblCess ?? 0, 2);
                                xlWorkSheet.Range["H" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                // The not-available block I–N mirrors the available block C–H.
                                xlWorkSheet.Range["I" + iRow.ToString()].Value2 = exp?.NoOfItcNotAvblCount ?? 0;
                                xlWorkSheet.Range["I" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["J" + iRow.ToString()].Value2 = Math.Round(exp?.TotalItcNotAvblTaxableValue ?? 0, 2);
                                xlWorkSheet.Range["J" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["K" + iRow.ToString()].Value2 = Math.Round(exp?.TotalItcNotAvblCGST ?? 0, 2);
                                xlWorkSheet.Range["K" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["L" + iRow.ToString()].Value2 = Math.Round(exp?.TotalItcNotAvblSGST ?? 0, 2);
                                xlWorkSheet.Range["L" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                xlWorkSheet.Range["M" + iRow.ToString()].Value2 = Math.Round(exp?.TotalItcNotAvblIGST ?? 0, 2);
                                xlWorkSheet.Range["M" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                                // N is the last summary column written. Rows after 28 are never
                                // touched, so whatever the template holds there stays.
                                xlWorkSheet.Range["N" + iRow.ToString()].Value2 = Math.Round(exp?.TotalItcNotAvblCess ?? 0, 2);
                                xlWorkSheet.Range["N" + iRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            }
                        }
                    }
                    
                    // Saving runs only after every section has been written. A failure in any
                    // section skips the save entirely.
                    ProgressPanel.progressText = "Saving GSTR-9 8A Details Excel...";
                    await Task.Delay(10);

                    // If the chosen file is locked by another process, the save throws and the
                    // catch logs it.
                    xlWorkBook.SaveAs(SaveDialog.FileName);
                    // SaveAs targets the chosen name, so the template file stays as it was unless
                    // the user picked that very file.
                    xlWorkBook.Close();

                    // The success message is set only after SaveAs returns.
                    ProgressPanel.dbLastAction = string.Format("GSTR-9 - Table 8A Details Successfully Exported to {0} ", SaveDialog.FileName);
                }
            }
            catch (Exception ex)
            {
                // Errors go to the log and the progress panel. Nothing is rethrown, so the line
                // below always runs.
                Logger.DBError(ex, ProgressPanel);
            }

            // Reached after the panel was shown on every path: cancel, success or a caught error.
            ProgressPanel.inProgress = false;
        }
    }
}
