/*
 * Fills a copy of the GSTR-9 Table 8A Excel template with the downloaded supplier records and
 * saves it under a name the user picks. A single async WPF click handler carries the whole path.
 * It checks the loaded data, asks for a file name, writes the taxpayer header to sheet 0, then
 * walks the B2B, B2BA, CDN and CDNA lists into sheets 1 to 4, one record per row. Code fields
 * become display names through the lookup lists in SharedLists and GSTR2List, amounts become
 * rounded numbers, and dates become dd/MM/yyyy text. The shared ProgressPanel is the only UI state
 * it changes, and short awaits between steps let each status text appear before the next stretch
 * of blocking work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using EvviTo.Core;
using EvviTo.Controls;
using static EvviTo.Core.Gstr1;
using Syncfusion.XlsIO;
using Syncfusion.UI.Xaml.Grid;
using Forms = System.Windows.Forms;
using static EvviTo.Core.Gstr9;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR9NewUpload : ApiUCBase
    {

        /// <summary>
        /// Exports the downloaded Table 8A details into one template workbook. Sheet 0 holds the
        /// header, and sheets 1 to 4 hold the B2B, B2BA, CDN and CDNA rows. A section whose list is
        /// null or empty is skipped, so its sheet keeps only the template's own content. Any
        /// exception is logged through the progress panel and is not rethrown, and the busy flag is
        /// cleared afterwards in either case.
        /// </summary>
        private async void btnExport8ADetailsToExcel_Click(object sender, RoutedEventArgs e)
        {
            // There is no message when no data source is loaded. The export simply does nothing.
            if (DataSource == null) return;
            // Table 8A details must have been downloaded first. Without them the user is told
            // where to get them and nothing is opened.
            if (Table8ADetails == null)
            {
                MessageBox.Show("GSTR-9 Table-8A Details Not Present. First download the Table 8A Details from Table-8A Tab and then try.");
                // Returning here happens before inProgress is set, so there is no busy state to
                // clear on this path.
                return;
            }
            // The busy flag is raised before any await and is lowered only by the last statement
            // of the method, after the try/catch. Every path that gets past the checks above
            // therefore ends with the flag cleared.
            ProgressPanel.inProgress = true;
            // The short delay yields to the dispatcher so the progress panel can appear before the
            // synchronous Excel work blocks the UI thread.
            await Task.Delay(200);
            // All three panel messages are blanked so text from an earlier action is not shown
            // next to this export. dbLastAction is set again only when the save completes.
            ProgressPanel.dbLastAction = "";
            ProgressPanel.progressText = "";
            ProgressPanel.apiLastAction = "";
            // One try block covers the dialog, the template opening, every row and the save. A
            // failure at any point jumps to the catch and no further cells are written.
            try
            {
                // The dialog comes from Windows Forms through the Forms alias. That is why its
                // result is compared with Forms.DialogResult.OK rather than a WPF nullable bool.
                Forms.SaveFileDialog SaveDialog = new Forms.SaveFileDialog();
                // Only .xlsx is offered, the same format as the template the workbook is opened
                // from.
                SaveDialog.Filter = "Excel Files (*.xlsx)|*.xlsx";
                // RestoreDirectory puts the process's current directory back after the dialog
                // closes. This keeps the relative template path below resolving where it did
                // before the user browsed to another folder.
                SaveDialog.RestoreDirectory = true;
                // The default file name combines GSTIN and FY so exports for different taxpayers
                // or years do not collide. The dialog adds the .xlsx extension from the filter.
                SaveDialog.FileName = string.Format("{0}-{1}-GSTR-9 Table-8A Details", GSTIN, FY);
                // Cancelling the dialog skips the whole export. Control still falls through to
                // clear the progress flag.
                if (SaveDialog.ShowDialog() == Forms.DialogResult.OK)
                {
                    // The start entry is logged only after the user confirms a file, so a
                    // cancelled export writes nothing to the log.
                    Logger.Info("Start btnExport8ADetailsToExcel_Click", Array.Empty<object>());
                    // The XlsIO engine is the entry point through which the template workbook is
                    // opened and later saved.
                    ExcelEngine excelEngine = new ExcelEngine();
                    Syncfusion.XlsIO.IApplication xlexcel = excelEngine.Excel;
                    // The template path is relative, so it resolves against the process's current
                    // directory, not the executable's folder. The worksheet indexes used below
                    // assume this template's sheet order.
                    IWorkbook xlWorkBook = excelEngine.Excel.Workbooks.Open(@"Templates\GSTR-9 8A Details.xlsx");
                    // xlWorkSheet starts on the header sheet and is reassigned at the start of
                    // each data section. After a section it still points at that section's sheet.
                    IWorksheet xlWorkSheet = xlWorkBook.Worksheets[0];

                    // The header identity cells are written through Text, so the GSTIN, names and
                    // FY are stored as strings exactly as held in these properties.
                    xlWorkSheet.Range["C2"].Text = GSTIN;
                    xlWorkSheet.Range["C3"].Text = TaxPayerName;
                    xlWorkSheet.Range["C4"].Text = TradeName;
                    xlWorkSheet.Range["E2"].Text = FY;
                    // E3 is the export date taken from the local clock, in the same day/month/year
                    // text form used for every formatted date column below.
                    xlWorkSheet.Range["E3"].Text = DateTime.Now.ToString("dd/MM/yyyy");
                    // The fourth header cell depends on the first four characters of FY read as a
                    // year. Years before 2021 get 30 September and later years get 30 November.
                    // The year part is everything from index 5 onward. For example, FY "2020-2021"
                    // gives 2020 < 2021, so the cell reads "30/09/2021". FY must be at least 5
                    // characters long with a numeric start, or Substring or Convert throws and the
                    // catch below handles it.
                    if (Convert.ToInt32(FY.Substring(0, 4)) < 2021)
                        xlWorkSheet.Range["E4"].Text = "30/09/" + FY.Substring(5);
                    else
                        xlWorkSheet.Range["E4"].Text = "30/11/" + FY.Substring(5);
                    // row is the next sheet row to fill. Each section sets its own start row
                    // before its loop, so the number of rows one section writes never shifts where
                    // the next one begins.
                    int row = 0;
                    // aVar is one scratch nullable date reused by every date column in all four
                    // sections. Each use reloads it from the current record before testing it.
                    DateTime? aVar;
                    // Count() serves only as a presence test here. A null or empty B2B list skips
                    // the whole section, including its progress message and the switch to sheet 1,
                    // and control moves straight on to the B2BA check.
                    if (Table8ADetails.B2B != null && Table8ADetails.B2B.Count() > 0)
                    {
                        // Each section replaces progressText with its own label. The text is not
                        // cleared between sections, so the panel always shows the label of the
                        // last section started.
                        ProgressPanel.progressText = "Exporting B2B Details...";
                        // This yields briefly so the new progress text is rendered before the loop
                        // runs. The same pattern is used for each section and before saving.
                        await Task.Delay(20);
                        // Index 1 must be the template's B2B sheet. Worksheet indexes are
                        // zero-based here, with 0 being the header sheet filled above.
                        xlWorkSheet = xlWorkBook.Worksheets[1];
                        // B2B data starts at row 7, directly below the template's header rows on
                        // sheet 1.
                        row = 7;
                        // Records are written in the order the list returns them, one row each,
                        // with no sorting, grouping or totals added.
                        foreach (EvviTo.Core.Gstr9.Get8ADetails.B2BInvoices item in Table8ADetails.B2B)
                        {
                            // Inside this block the period must be at least four characters long
                            // and its first two characters must match a MonthList code, because
                            // the month lookup has no fallback. Otherwise an exception ends the
                            // whole export through the catch.
                            if (!string.IsNullOrEmpty(item.ReturnPeriod))
                            {
                                // ReturnPeriod is split by position. The first two characters are
                                // the month code looked up in MonthList, and everything from index
                                // 4 onward follows a dash. For example, "032021" looks up code
                                // "03" and appends "21". Empty or null periods are skipped by the
                                // check above, so column A stays blank for them.
                                xlWorkSheet.Range["A" + row.ToString()].Text = SharedLists.MonthList.FirstOrDefault((ListCodeItem x) => x.Code == item.ReturnPeriod.Substring(0, 2)).Name + "-" + item.ReturnPeriod.Substring(4);
                                // Left alignment is set only when a period was written, so a blank
                                // period cell keeps whatever alignment the template gives it.
                                xlWorkSheet.Range["A" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            }
                            // GSTIN, trade name and invoice number are copied through Text, with
                            // null turned into an empty string. Storing them as text keeps values
                            // such as leading zeros in invoice numbers as they are.
                            xlWorkSheet.Range["B" + row.ToString()].Text = ((item != null) ? item.SupplierGstin : null) ?? "";
                            xlWorkSheet.Range["B" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["C" + row.ToString()].Text = ((item != null) ? item.SupplierGstinTradeName : null) ?? "";
                            xlWorkSheet.Range["C" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["D" + row.ToString()].Text = ((item != null) ? item.InvoiceNo : null) ?? "";
                            xlWorkSheet.Range["D" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            IRange xlRange = xlWorkSheet.Range["E" + row.ToString()];
                            // Every lookup list is read again for each row and each column. The
                            // null branch covers a list that has not been loaded and gives an
                            // empty cell instead of an exception.
                            IList<ListCodeItem> b2BInvoiceType = GSTR2List.B2BInvoiceType;
                            string text;
                            if (b2BInvoiceType == null)
                            {
                                text = null;
                            }
                            else
                            {
                                // Codes with no match in the list, and a null list, both end up as
                                // an empty cell. Either way the raw code is never written.
                                ListCodeItem listCodeItem = b2BInvoiceType.FirstOrDefault((ListCodeItem x) => x.Code == item.InvoiceType);
                                // FirstOrDefault takes the first entry whose Code matches. If a
                                // list held the same code twice, the earlier entry's Name is the
                                // one shown.
                                text = ((listCodeItem != null) ? listCodeItem.Name : null);
                            }
                            // Turning null into an empty string means column E is always written
                            // on a data row, even when no name is found.
                            if (text == null)
                            {
                                text = "";
                            }
                            xlRange.Text = text;
                            xlWorkSheet.Range["E" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // The invoice date is read first. When it is null, the else branch
                            // sets the flag to false and column F is left untouched.
                            aVar = item.InvoiceDate;
                            bool flag;
                            if (aVar.HasValue)
                            {
                                aVar = item.InvoiceDate;
                                DateTime defaultDate = default(DateTime);
                                // The outer HasValue check already guarantees a value, so this
                                // reduces to "the date is not default(DateTime)". A date left at
                                // 01/01/0001 therefore leaves column F blank instead of printing a
                                // meaningless date. The same test is used for every date column
                                // below.
                                flag = (((!aVar.HasValue) ? new bool?(true) : (aVar.HasValue ? new bool?(aVar.GetValueOrDefault() != defaultDate) : null)) ?? true);
                            }
                            else
                            {
                                flag = false;
                            }
                            if (flag)
                            {
                                IRange xlRange2 = xlWorkSheet.Range["F" + row.ToString()];
                                aVar = item.InvoiceDate;
                                // Dates are written as formatted text, not as Excel date values.
                                // In this custom format the slash stands for the current culture's
                                // date separator, so 5 March 2021 reads 05/03/2021 where that
                                // separator is a slash.
                                xlRange2.Text = aVar.Value.ToString("dd/MM/yyyy");
                            }
                            // Centring is applied whether or not a date was written, so a blank
                            // date cell is still centred.
                            xlWorkSheet.Range["F" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            IRange xlRange3 = xlWorkSheet.Range["G" + row.ToString()];
                            // invoiceValue is a scratch nullable reused for every amount on the
                            // row, despite its name. Each amount column reassigns it before
                            // writing.
                            double? invoiceValue = item.InvoiceValue;
                            // A missing amount is written as 0 rather than left blank. Amounts are
                            // rounded to two decimals and stored as numbers through Value2, so
                            // Excel can sum them. For example, 1234.567 becomes 1234.57.
                            xlRange3.Value2 = Math.Round(invoiceValue.HasValue ? invoiceValue.GetValueOrDefault() : 0.0, 2);
                            // Amount cells are right-aligned, text cells left-aligned, and dates
                            // and yes/no values centred. The same alignment pattern holds on every
                            // sheet.
                            xlWorkSheet.Range["G" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            IRange xlRange4 = xlWorkSheet.Range["H" + row.ToString()];
                            // The state list is read again for this row. A list that is not loaded
                            // also leaves column H empty.
                            IList<ListCodeItem> stateCodeList = SharedLists.StateCodeList;
                            string text2;
                            if (stateCodeList == null)
                            {
                                text2 = null;
                            }
                            else
                            {
                                // Place of supply is shown as the state name from the shared state
                                // list. An unknown code gives a blank cell.
                                ListCodeItem listCodeItem2 = stateCodeList.FirstOrDefault((ListCodeItem x) => x.Code == item.PlaceOfSupply);
                                text2 = ((listCodeItem2 != null) ? listCodeItem2.Name : null);
                            }
                            if (text2 == null)
                            {
                                text2 = "";
                            }
                            xlRange4.Text = text2;
                            xlWorkSheet.Range["H" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                            IRange xlRange5 = xlWorkSheet.Range["I" + row.ToString()];
                            IList<ListCodeItem> yesNoList = SharedLists.YesNoList;
                            string text3;
                            if (yesNoList == null)
                            {
                                text3 = null;
                            }
                            else
                            {
                                // Reverse charge is shown as the yes/no list's display name, not
                                // the raw code.
                                ListCodeItem listCodeItem3 = yesNoList.FirstOrDefault((ListCodeItem x) => x.Code == item.ReverseCharge);
                                text3 = ((listCodeItem3 != null) ? listCodeItem3.Name : null);
                            }
                            if (text3 == null)
                            {
                                text3 = "";
                            }
                            xlRange5.Text = text3;
                            xlWorkSheet.Range["I" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                            // Columns J to N hold taxable value, IGST, CGST, SGST and cess, in
                            // that order. Each uses the 0 default and two-decimal rounding applied
                            // to column G.
                            IRange xlRange6 = xlWorkSheet.Range["J" + row.ToString()];
                            invoiceValue = item.TaxableValue;
                            // Math.Round without a MidpointRounding argument rounds a true
                            // midpoint to the even digit. For example, 0.125, which a double holds
                            // exactly, becomes 0.12, while 0.375 becomes 0.38.
                            xlRange6.Value2 = Math.Round(invoiceValue.HasValue ? invoiceValue.GetValueOrDefault() : 0.0, 2);
                            xlWorkSheet.Range["J" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            IRange xlRange7 = xlWorkSheet.Range["K" + row.ToString()];
                            invoiceValue = item.IgstAmount;
                            xlRange7.Value2 = Math.Round(invoiceValue.HasValue ? invoiceValue.GetValueOrDefault() : 0.0, 2);
                            xlWorkSheet.Range["K" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            IRange xlRange8 = xlWorkSheet.Range["L" + row.ToString()];
                            invoiceValue = item.CgstAmount;
                            xlRange8.Value2 = Math.Round(invoiceValue.HasValue ? invoiceValue.GetValueOrDefault() : 0.0, 2);
                            xlWorkSheet.Range["L" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            IRange xlRange9 = xlWorkSheet.Range["M" + row.ToString()];
                            invoiceValue = item.SgstAmount;
                            xlRange9.Value2 = Math.Round(invoiceValue.HasValue ? invoiceValue.GetValueOrDefault() : 0.0, 2);
                            xlWorkSheet.Range["M" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            IRange xlRange10 = xlWorkSheet.Range["N" + row.ToString()];
                            invoiceValue = item.CessAmount;
                            xlRange10.Value2 = Math.Round(invoiceValue.HasValue ? invoiceValue.GetValueOrDefault() : 0.0, 2);
                            xlWorkSheet.Range["N" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            // The supplier filing date is copied as the text received, not parsed
                            // or reformatted like the invoice date.
                            xlWorkSheet.Range["O" + row.ToString()].Text = item.DateOfFilingGstr1Or5OfSupplier;
                            // The filing-date cell is centred like the formatted date columns,
                            // even though its text is copied as received.
                            xlWorkSheet.Range["O" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                            IRange xlRange11 = xlWorkSheet.Range["P" + row.ToString()];
                            IList<ListCodeItem> yesNoList2 = SharedLists.YesNoList;
                            string text4;
                            if (yesNoList2 == null)
                            {
                                text4 = null;
                            }
                            else
                            {
                                // ITC eligibility uses the same yes/no lookup as reverse charge.
                                ListCodeItem listCodeItem5 = yesNoList2.FirstOrDefault((ListCodeItem x) => x.Code == item.ItcEligible);
                                text4 = ((listCodeItem5 != null) ? listCodeItem5.Name : null);
                            }
                            if (text4 == null)
                            {
                                text4 = "";
                            }
                            xlRange11.Text = text4;
                            xlWorkSheet.Range["P" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                            // The reason text is copied unchanged. A null reason leaves the cell
                            // empty.
                            xlWorkSheet.Range["Q" + row.ToString()].Text = item.ReasonForNonAccounting;
                            xlWorkSheet.Range["Q" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                            // row advances once per record. With the start row of 7, the tenth B2B
                            // record lands on row 16.
                            row++;
                        }
                    }
                    // This check does not depend on the B2B one. Amended invoices are exported
                    // even when the B2B list was empty, and the reverse also holds.
                    if (Table8ADetails.B2BA != null && Table8ADetails.B2BA.Count() > 0)
                    {
                        ProgressPanel.progressText = "Exporting B2BA Details...";
                        await Task.Delay(20);
                        // Index 2 must be the template's B2BA sheet.
                        xlWorkSheet = xlWorkBook.Worksheets[2];
                        // The amended-invoice sheet starts data at row 8, one row lower than the
                        // B2B and CDN sheets. This matches where the template's headers end.
                        // Changing the start row would overwrite or misalign those headers.
                        row = 8;
                        // Each amended invoice becomes one row, written in list order.
                        foreach (EvviTo.Core.Gstr9.Get8ADetails.B2BAInvoices item2 in Table8ADetails.B2BA)
                        {
                            if (!string.IsNullOrEmpty(item2.ReturnPeriod))
                            {
                                // The same period split and MonthList rule as on the B2B sheet
                                // apply here, so an unmatched month code ends the export through
                                // the catch.
                                xlWorkSheet.Range["A" + row.ToString()].Text = SharedLists.MonthList.FirstOrDefault((ListCodeItem x) => x.Code == item2.ReturnPeriod.Substring(0, 2)).Name + "-" + item2.ReturnPeriod.Substring(4);
                                xlWorkSheet.Range["A" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            }
                            // Amended rows list the original invoice number and date first, then
                            // the revised invoice, so both identities appear on one row.
                            xlWorkSheet.Range["B" + row.ToString()].Text = ((item2 != null) ? item2.OriginalInvoiceNo : null) ?? "";
                            xlWorkSheet.Range["B" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // Column C holds the original invoice date under the same default-date
                            // test. Column H later holds the revised invoice's own date.
                            aVar = item2.OriginalInvoiceDate;
                            bool flag2;
                            if (aVar.HasValue)
                            {
                                aVar = item2.OriginalInvoiceDate;
                                DateTime defaultDate = default(DateTime);
                                flag2 = (((!aVar.HasValue) ? new bool?(true) : (aVar.HasValue ? new bool?(aVar.GetValueOrDefault() != defaultDate) : null)) ?? true);
                            }
                            else
                            {
                                flag2 = false;
                            }
                            if (flag2)
                            {
                                IRange xlRange12 = xlWorkSheet.Range["C" + row.ToString()];
                                aVar = item2.OriginalInvoiceDate;
                                xlRange12.Text = aVar.Value.ToString("dd/MM/yyyy");
                            }
                            xlWorkSheet.Range["C" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // From here the columns shift compared with the B2B sheet. Invoice
                            // type moves to F, and from the invoice value onward every column sits
                            // two places to the right, so the reason ends in S instead of Q.
                            xlWorkSheet.Range["D" + row.ToString()].Text = ((item2 != null) ? item2.SupplierGstin : null) ?? "";
                            xlWorkSheet.Range["D" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["E" + row.ToString()].Text = ((item2 != null) ? item2.SupplierGstinTradeName : null) ?? "";
                            xlWorkSheet.Range["E" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            IRange xlRange13 = xlWorkSheet.Range["F" + row.ToString()];
                            // Invoice type uses the same B2B invoice-type list as sheet 1. An
                            // unknown code or a missing list leaves F empty.
                            IList<ListCodeItem> b2BInvoiceType2 = GSTR2List.B2BInvoiceType;
                            string text6;


                            if (b2BInvoiceType2 == null)
                            {
                                text6 = null;
                            }
                            else
                            {
                                ListCodeItem listCodeItem8 = b2BInvoiceType2.FirstOrDefault((ListCodeItem x) => x.Code == item2.InvoiceType);
                                text6 = ((listCodeItem8 != null) ? listCodeItem8.Name : null);
                            }
                            if (text6 == null)
                            {
                                text6 = "";
                            }
                            xlRange13.Text = text6;
                            xlWorkSheet.Range["F" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // On this sheet the revised invoice number in G comes after the
                            // invoice type, whereas on the B2B sheet the number comes before the
                            // type.
                            xlWorkSheet.Range["G" + row.ToString()].Text = ((item2 != null) ? item2.InvoiceNo : null) ?? "";
                            xlWorkSheet.Range["G" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // The revised invoice date goes to column H and is tested the same way
                            // as the original date in C.
                            aVar = item2.InvoiceDate;
                            bool flag3;
                            if (aVar.HasValue)
                            {
                                aVar = item2.InvoiceDate;
                                DateTime defaultDate = default(DateTime);
                                flag3 = (((!aVar.HasValue) ? new bool?(true) : (aVar.HasValue ? new bool?(aVar.GetValueOrDefault() != defaultDate) : null)) ?? true);
                            }
                            else
                            {
                                flag3 = false;
                            }
                            if (flag3)
                            {
                                IRange xlRange14 = xlWorkSheet.Range["H" + row.ToString()];
                                aVar = item2.InvoiceDate;
                                xlRange14.Text = aVar.Value.ToString("dd/MM/yyyy");
                            }
                            xlWorkSheet.Range["H" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            IRange xlRange15 = xlWorkSheet.Range["I" + row.ToString()];
                            // This invoiceValue is a new local of this loop body. It serves as the
                            // reused amount slot for columns I, L, M, N and O.
                            double? invoiceValue = item2.InvoiceValue;
                            xlRange15.Value2 = Math.Round(invoiceValue.HasValue ? invoiceValue.GetValueOrDefault() : 0.0, 2);
                            xlWorkSheet.Range["I" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            IRange xlRange16 = xlWorkSheet.Range["J" + row.ToString()];
                            // Place of supply in J and reverse charge in K use the state and
                            // yes/no lists with the same empty-cell fallback.
                            IList<ListCodeItem> stateCodeList2 = SharedLists.StateCodeList;
                            string text7;


                            if (stateCodeList2 == null)
                            {
                                text7 = null;
                            }
                            else
                            {
                                ListCodeItem listCodeItem9 = stateCodeList2.FirstOrDefault((ListCodeItem x) => x.Code == item2.PlaceOfSupply);
                                text7 = ((listCodeItem9 != null) ? listCodeItem9.Name : null);
                            }
                            if (text7 == null)
                            {
                                text7 = "";
                            }
                            xlRange16.Text = text7;
                            xlWorkSheet.Range["J" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            IRange xlRange17 = xlWorkSheet.Range["K" + row.ToString()];
                            IList<ListCodeItem> yesNoList3 = SharedLists.YesNoList;
                            string text8;


                            if (yesNoList3 == null)
                            {
                                text8 = null;
                            }
                            else
                            {
                                ListCodeItem listCodeItem10 = yesNoList3.FirstOrDefault((ListCodeItem x) => x.Code == item2.ReverseCharge);
                                text8 = ((listCodeItem10 != null) ? listCodeItem10.Name : null);
                            }
                            if (text8 == null)
                            {
                                text8 = "";
                            }
                            xlRange17.Text = text8;
                            xlWorkSheet.Range["K" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            IRange xlRange18 = xlWorkSheet.Range["L" + row.ToString()];
                            invoiceValue = item2.TaxableValue;
                            xlRange18.Value2 = Math.Round(invoiceValue.HasValue ? invoiceValue.GetValueOrDefault() : 0.0, 2);
                            xlWorkSheet.Range["L" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            IRange xlRange19 = xlWorkSheet.Range["M" + row.ToString()];
                            invoiceValue = item2.IgstAmount;
                            xlRange19.Value2 = Math.Round(invoiceValue.HasValue ? invoiceValue.GetValueOrDefault() : 0.0, 2);
                            xlWorkSheet.Range["M" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            IRange xlRange20 = xlWorkSheet.Range["N" + row.ToString()];
                            invoiceValue = item2.CgstAmount;
                            xlRange20.Value2 = Math.Round(invoiceValue.HasValue ? invoiceValue.GetValueOrDefault() : 0.0, 2);
                            xlWorkSheet.Range["N" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            IRange xlRange21 = xlWorkSheet.Range["O" + row.ToString()];
                            invoiceValue = item2.SgstAmount;
                            xlRange21.Value2 = Math.Round(invoiceValue.HasValue ? invoiceValue.GetValueOrDefault() : 0.0, 2);
                            xlWorkSheet.Range["O" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            // This is the null-conditional form of the same rule used for other
                            // amounts: a missing cess is 0, rounded to two decimals.
                            xlWorkSheet.Range["P" + row.ToString()].Value2 = Math.Round(item2?.CessAmount ?? 0.0, 2);
                            xlWorkSheet.Range["P" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            // The supplier filing date in Q and the reason in S are copied
                            // unchanged, as on the B2B sheet. S is the last column this sheet
                            // uses.
                            xlWorkSheet.Range["Q" + row.ToString()].Text = item2.DateOfFilingGstr1Or5OfSupplier;
                            xlWorkSheet.Range["Q" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            IRange xlRange22 = xlWorkSheet.Range["R" + row.ToString()];
                            IList<ListCodeItem> yesNoList4 = SharedLists.YesNoList;
                            string text9;


                            if (yesNoList4 == null)
                            {
                                text9 = null;
                            }
                            else
                            {
                                ListCodeItem listCodeItem11 = yesNoList4.FirstOrDefault((ListCodeItem x) => x.Code == item2.ItcEligible);
                                text9 = ((listCodeItem11 != null) ? listCodeItem11.Name : null);
                            }
                            if (text9 == null)
                            {
                                text9 = "";
                            }
                            xlRange22.Text = text9;
                            xlWorkSheet.Range["R" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["S" + row.ToString()].Text = item2.ReasonForNonAccounting;
                            xlWorkSheet.Range["S" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // Starting from row 8, the third amended invoice is written to row 10.
                            row++;
                        }
                    }
                    // The credit and debit note section also stands on its own and is skipped when
                    // its list is null or empty.
                    if (Table8ADetails.CDN != null && Table8ADetails.CDN.Count() > 0)
                    {
                        ProgressPanel.progressText = "Exporting CDN Details...";
                        await Task.Delay(20);
                        // Index 3 must be the template's CDN sheet.
                        xlWorkSheet = xlWorkBook.Worksheets[3];
                        // CDN data starts at row 7 on sheet 3, the same layout as B2B.
                        row = 7;
                        // Each note becomes one row, written in list order.
                        foreach (EvviTo.Core.Gstr9.Get8ADetails.CreditDebitNotes item3 in Table8ADetails.CDN)
                        {
                            if (!string.IsNullOrEmpty(item3.ReturnPeriod))
                            {
                                // Column A follows the same period rule as the invoice sheets.
                                xlWorkSheet.Range["A" + row.ToString()].Text = SharedLists.MonthList.FirstOrDefault((ListCodeItem x) => x.Code == item3.ReturnPeriod.Substring(0, 2)).Name + "-" + item3.ReturnPeriod.Substring(4);
                                xlWorkSheet.Range["A" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            }
                            // Supplier GSTIN and trade name keep columns B and C as on the B2B
                            // sheet. Note type and supply type then take D and E.
                            xlWorkSheet.Range["B" + row.ToString()].Text = ((item3 != null) ? item3.SupplierGstin : null) ?? "";
                            xlWorkSheet.Range["B" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["C" + row.ToString()].Text = ((item3 != null) ? item3.SupplierGstinTradeName : null) ?? "";
                            xlWorkSheet.Range["C" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            IRange xlRange23 = xlWorkSheet.Range["D" + row.ToString()];
                            // GSTR2List.NoteType supplies the note-type names for column D. A
                            // missing list gives an empty cell.
                            IList<ListCodeItem> noteType = GSTR2List.NoteType;
                            string text11;
                            if (noteType == null)
                            {
                                text11 = null;
                            }
                            else
                            {
                                // The note type is looked up in the note-type list, while the
                                // supply type in column E reuses the B2B invoice-type list.
                                ListCodeItem listCodeItem14 = noteType.FirstOrDefault((ListCodeItem x) => x.Code == item3.NoteType);
                                text11 = ((listCodeItem14 != null) ? listCodeItem14.Name : null);
                            }
                            if (text11 == null)
                            {
                                text11 = "";
                            }
                            xlRange23.Text = text11;
                            xlWorkSheet.Range["D" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            IRange xlRange24 = xlWorkSheet.Range["E" + row.ToString()];
                            IList<ListCodeItem> b2BInvoiceType3 = GSTR2List.B2BInvoiceType;
                            string text13;

                            if (b2BInvoiceType3 == null)
                            {
                                text13 = null;
                            }
                            else
                            {
                                // NoteSupplyType is matched against the B2B invoice-type codes, so
                                // notes share the same display names as invoices.
                                ListCodeItem listCodeItem15 = b2BInvoiceType3.FirstOrDefault((ListCodeItem x) => x.Code == item3.NoteSupplyType);
                                text13 = ((listCodeItem15 != null) ? listCodeItem15.Name : null);
                            }
                            if (text13 == null)
                            {
                                text13 = "";
                            }
                            xlRange24.Text = text13;
                            xlWorkSheet.Range["E" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // The note number in F and the note date in G follow the two type
                            // columns.
                            xlWorkSheet.Range["F" + row.ToString()].Text = ((item3 != null) ? item3.NoteNumber : null) ?? "";
                            xlWorkSheet.Range["F" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // NoteDate goes through the same default-date test, so a note without
                            // a real date leaves G blank.
                            aVar = item3.NoteDate;
                            bool flag4;
                            if (aVar.HasValue)
                            {
                                aVar = item3.NoteDate;
                                DateTime defaultDate = default(DateTime);
                                flag4 = (((!aVar.HasValue) ? new bool?(true) : (aVar.HasValue ? new bool?(aVar.GetValueOrDefault() != defaultDate) : null)) ?? true);
                            }
                            else
                            {
                                flag4 = false;
                            }
                            if (flag4)
                            {
                                IRange xlRange25 = xlWorkSheet.Range["G" + row.ToString()];
                                aVar = item3.NoteDate;
                                xlRange25.Text = aVar.Value.ToString("dd/MM/yyyy");
                            }
                            xlWorkSheet.Range["G" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            IRange xlRange26 = xlWorkSheet.Range["H" + row.ToString()];
                            // The note value in H takes the place of the invoice value on the B2B
                            // sheet and is defaulted and rounded the same way.
                            double? invoiceValue = item3.NoteValue;
                            xlRange26.Value2 = Math.Round(invoiceValue.HasValue ? invoiceValue.GetValueOrDefault() : 0.0, 2);
                            xlWorkSheet.Range["H" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            IRange xlRange27 = xlWorkSheet.Range["I" + row.ToString()];
                            IList<ListCodeItem> stateCodeList3 = SharedLists.StateCodeList;
                            string text14;

                            if (stateCodeList3 == null)
                            {
                                text14 = null;
                            }
                            else
                            {
                                ListCodeItem listCodeItem16 = stateCodeList3.FirstOrDefault((ListCodeItem x) => x.Code == item3.PlaceOfSupply);
                                text14 = ((listCodeItem16 != null) ? listCodeItem16.Name : null);
                            }
                            if (text14 == null)
                            {
                                text14 = "";
                            }
                            xlRange27.Text = text14;
                            xlWorkSheet.Range["I" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                            IRange xlRange28 = xlWorkSheet.Range["J" + row.ToString()];
                            IList<ListCodeItem> yesNoList5 = SharedLists.YesNoList;
                            string text16;

                            if (yesNoList5 == null)
                            {
                                text16 = null;
                            }
                            else
                            {
                                ListCodeItem listCodeItem18 = yesNoList5.FirstOrDefault((ListCodeItem x) => x.Code == item3.ReverseCharge);
                                text16 = ((listCodeItem18 != null) ? listCodeItem18.Name : null);
                            }
                            if (text16 == null)
                            {
                                text16 = "";
                            }
                            xlRange28.Text = text16;
                            xlWorkSheet.Range["J" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                            // Columns K to O hold taxable value, IGST, CGST, SGST and cess. That
                            // is one column to the right of where the B2B sheet puts them.
                            IRange xlRange29 = xlWorkSheet.Range["K" + row.ToString()];
                            invoiceValue = item3.TaxableValue;
                            xlRange29.Value2 = Math.Round(invoiceValue.HasValue ? invoiceValue.GetValueOrDefault() : 0.0, 2);
                            xlWorkSheet.Range["K" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            IRange xlRange30 = xlWorkSheet.Range["L" + row.ToString()];
                            invoiceValue = item3.IgstAmount;
                            xlRange30.Value2 = Math.Round(invoiceValue.HasValue ? invoiceValue.GetValueOrDefault() : 0.0, 2);
                            xlWorkSheet.Range["L" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            IRange xlRange31 = xlWorkSheet.Range["M" + row.ToString()];
                            invoiceValue = item3.CgstAmount;
                            xlRange31.Value2 = Math.Round(invoiceValue.HasValue ? invoiceValue.GetValueOrDefault() : 0.0, 2);
                            xlWorkSheet.Range["M" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            IRange xlRange32 = xlWorkSheet.Range["N" + row.ToString()];
                            invoiceValue = item3.SgstAmount;
                            xlRange32.Value2 = Math.Round(invoiceValue.HasValue ? invoiceValue.GetValueOrDefault() : 0.0, 2);
                            xlWorkSheet.Range["N" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            IRange xlRange33 = xlWorkSheet.Range["O" + row.ToString()];
                            invoiceValue = item3.CessAmount;
                            xlRange33.Value2 = Math.Round(invoiceValue.HasValue ? invoiceValue.GetValueOrDefault() : 0.0, 2);
                            xlWorkSheet.Range["O" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            // P holds the supplier filing date as received, Q the ITC eligibility
                            // name and R the reason.
                            xlWorkSheet.Range["P" + row.ToString()].Text = item3.DateOfFilingGstr1Or5OfSupplier;
                            xlWorkSheet.Range["P" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                            IRange xlRange34 = xlWorkSheet.Range["Q" + row.ToString()];
                            IList<ListCodeItem> yesNoList6 = SharedLists.YesNoList;
                            string text17;

                            if (yesNoList6 == null)
                            {
                                text17 = null;
                            }
                            else
                            {
                                ListCodeItem listCodeItem20 = yesNoList6.FirstOrDefault((ListCodeItem x) => x.Code == item3.ItcEligible);
                                text17 = ((listCodeItem20 != null) ? listCodeItem20.Name : null);
                            }
                            if (text17 == null)
                            {
                                text17 = "";
                            }
                            xlRange34.Text = text17;
                            xlWorkSheet.Range["Q" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                            xlWorkSheet.Range["R" + row.ToString()].Text = item3.ReasonForNonAccounting;
                            xlWorkSheet.Range["R" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                            // With the start row of 7, the fifth note lands on row 11.
                            row++;
                        }
                    }
                    // The amended-note section runs only when CDNA has records. It writes to index
                    // 4, the last sheet this method touches.
                    if (Table8ADetails.CDNA != null && Table8ADetails.CDNA.Count() > 0)
                    {
                        ProgressPanel.progressText = "Exporting CDNA Details...";
                        await Task.Delay(20);
                        xlWorkSheet = xlWorkBook.Worksheets[4];
                        // The amended-notes sheet also starts at row 8, like B2BA, because of its
                        // taller template header.
                        row = 8;
                        // Each amended note becomes one row spanning columns A to U, written in
                        // list order.
                        foreach (EvviTo.Core.Gstr9.Get8ADetails.CreditDebitNotesAmended item4 in Table8ADetails.CDNA)
                        {
                            if (!string.IsNullOrEmpty(item4.ReturnPeriod))
                            {
                                xlWorkSheet.Range["A" + row.ToString()].Text = SharedLists.MonthList.FirstOrDefault((ListCodeItem x) => x.Code == item4.ReturnPeriod.Substring(0, 2)).Name + "-" + item4.ReturnPeriod.Substring(4);
                                xlWorkSheet.Range["A" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            }
                            // Column B shows the original note's type name, looked up in the same
                            // note-type list as the revised note type in G.
                            IRange xlRange35 = xlWorkSheet.Range["B" + row.ToString()];
                            IList<ListCodeItem> noteType2 = GSTR2List.NoteType;
                            string text19;
                            if (noteType2 == null)
                            {
                                text19 = null;
                            }
                            else
                            {
                                // Amended notes show the original note's type, number and date
                                // before the revised note's details.
                                ListCodeItem listCodeItem23 = noteType2.FirstOrDefault((ListCodeItem x) => x.Code == item4.OriginalNoteType);
                                text19 = ((listCodeItem23 != null) ? listCodeItem23.Name : null);
                            }
                            if (text19 == null)
                            {
                                text19 = "";
                            }
                            xlRange35.Text = text19;
                            xlWorkSheet.Range["B" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // The original note number goes to C and its date to D. A null or
                            // default date leaves D blank.
                            xlWorkSheet.Range["C" + row.ToString()].Text = ((item4 != null) ? item4.OriginalNoteNumber : null) ?? "";
                            xlWorkSheet.Range["C" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            aVar = item4.OriginalNoteDate;
                            bool flag5;
                            if (aVar.HasValue)
                            {
                                aVar = item4.OriginalNoteDate;
                                DateTime defaultDate = default(DateTime);
                                flag5 = (((!aVar.HasValue) ? new bool?(true) : (aVar.HasValue ? new bool?(aVar.GetValueOrDefault() != defaultDate) : null)) ?? true);
                            }
                            else
                            {
                                flag5 = false;
                            }
                            if (flag5)
                            {
                                IRange xlRange36 = xlWorkSheet.Range["D" + row.ToString()];
                                aVar = item4.OriginalNoteDate;
                                xlRange36.Text = aVar.Value.ToString("dd/MM/yyyy");
                            }
                            xlWorkSheet.Range["D" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // Supplier GSTIN and trade name sit in E and F, after the original
                            // note's columns.
                            xlWorkSheet.Range["E" + row.ToString()].Text = ((item4 != null) ? item4.SupplierGstin : null) ?? "";
                            xlWorkSheet.Range["E" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["F" + row.ToString()].Text = ((item4 != null) ? item4.SupplierGstinTradeName : null) ?? "";
                            xlWorkSheet.Range["F" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            IRange xlRange37 = xlWorkSheet.Range["G" + row.ToString()];
                            IList<ListCodeItem> noteType3 = GSTR2List.NoteType;
                            string text21;
                            if (noteType3 == null)
                            {
                                text21 = null;
                            }
                            else
                            {
                                ListCodeItem listCodeItem26 = noteType3.FirstOrDefault((ListCodeItem x) => x.Code == item4.NoteType);
                                text21 = ((listCodeItem26 != null) ? listCodeItem26.Name : null);
                            }
                            if (text21 == null)
                            {
                                text21 = "";
                            }
                            xlRange37.Text = text21;
                            xlWorkSheet.Range["G" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            IRange xlRange38 = xlWorkSheet.Range["H" + row.ToString()];
                            // The supply type in H comes from the B2B invoice-type list, as on the
                            // CDN sheet.
                            IList<ListCodeItem> b2BInvoiceType4 = GSTR2List.B2BInvoiceType;
                            string text23;


                            if (b2BInvoiceType4 == null)
                            {
                                text23 = null;
                            }
                            else
                            {
                                ListCodeItem listCodeItem27 = b2BInvoiceType4.FirstOrDefault((ListCodeItem x) => x.Code == item4.NoteSupplyType);
                                text23 = ((listCodeItem27 != null) ? listCodeItem27.Name : null);
                            }
                            if (text23 == null)
                            {
                                text23 = "";
                            }
                            xlRange38.Text = text23;
                            xlWorkSheet.Range["H" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // The revised note date goes to I, before its number in J. This is the
                            // reverse of the original note, whose number is in C and date in D.
                            aVar = item4.NoteDate;
                            bool flag6;
                            if (aVar.HasValue)
                            {
                                aVar = item4.NoteDate;
                                DateTime defaultDate = default(DateTime);
                                flag6 = (((!aVar.HasValue) ? new bool?(true) : (aVar.HasValue ? new bool?(aVar.GetValueOrDefault() != defaultDate) : null)) ?? true);
                            }
                            else
                            {
                                flag6 = false;
                            }
                            if (flag6)
                            {
                                IRange xlRange39 = xlWorkSheet.Range["I" + row.ToString()];
                                aVar = item4.NoteDate;
                                xlRange39.Text = aVar.Value.ToString("dd/MM/yyyy");
                            }
                            xlWorkSheet.Range["I" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["J" + row.ToString()].Text = ((item4 != null) ? item4.NoteNumber : null) ?? "";
                            xlWorkSheet.Range["J" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            IRange xlRange40 = xlWorkSheet.Range["K" + row.ToString()];
                            // The note value in K uses the 0 default and two-decimal rounding.
                            double? invoiceValue = item4.NoteValue;
                            xlRange40.Value2 = Math.Round(invoiceValue.HasValue ? invoiceValue.GetValueOrDefault() : 0.0, 2);
                            xlWorkSheet.Range["K" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            IRange xlRange41 = xlWorkSheet.Range["L" + row.ToString()];
                            // Place of supply in L and reverse charge in M use the shared state
                            // and yes/no lists.
                            IList<ListCodeItem> stateCodeList4 = SharedLists.StateCodeList;
                            string text24;


                            if (stateCodeList4 == null)
                            {
                                text24 = null;
                            }
                            else
                            {
                                ListCodeItem listCodeItem30 = stateCodeList4.FirstOrDefault((ListCodeItem x) => x.Code == item4.PlaceOfSupply);
                                text24 = ((listCodeItem30 != null) ? listCodeItem30.Name : null);
                            }
                            if (text24 == null)
                            {
                                text24 = "";
                            }
                            xlRange41.Text = text24;
                            xlWorkSheet.Range["L" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            IRange xlRange42 = xlWorkSheet.Range["M" + row.ToString()];
                            IList<ListCodeItem> yesNoList7 = SharedLists.YesNoList;
                            string text25;

                            if (yesNoList7 == null)
                            {
                                text25 = null;
                            }
                            else
                            {
                                ListCodeItem listCodeItem31 = yesNoList7.FirstOrDefault((ListCodeItem x) => x.Code == item4.ReverseCharge);
                                text25 = ((listCodeItem31 != null) ? listCodeItem31.Name : null);
                            }
                            if (text25 == null)
                            {
                                text25 = "";
                            }
                            xlRange42.Text = text25;
                            xlWorkSheet.Range["M" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // Columns N to R hold taxable value, IGST, CGST, SGST and cess. That
                            // is three columns right of the CDN sheet's K to O.
                            IRange xlRange43 = xlWorkSheet.Range["N" + row.ToString()];
                            invoiceValue = item4.TaxableValue;
                            xlRange43.Value2 = Math.Round(invoiceValue.HasValue ? invoiceValue.GetValueOrDefault() : 0.0, 2);
                            xlWorkSheet.Range["N" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            IRange xlRange44 = xlWorkSheet.Range["O" + row.ToString()];
                            invoiceValue = item4.IgstAmount;
                            xlRange44.Value2 = Math.Round(invoiceValue.HasValue ? invoiceValue.GetValueOrDefault() : 0.0, 2);
                            xlWorkSheet.Range["O" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            IRange xlRange45 = xlWorkSheet.Range["P" + row.ToString()];
                            invoiceValue = item4.CgstAmount;
                            xlRange45.Value2 = Math.Round(invoiceValue.HasValue ? invoiceValue.GetValueOrDefault() : 0.0, 2);
                            xlWorkSheet.Range["P" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            IRange xlRange46 = xlWorkSheet.Range["Q" + row.ToString()];
                            invoiceValue = item4.SgstAmount;
                            xlRange46.Value2 = Math.Round(invoiceValue.HasValue ? invoiceValue.GetValueOrDefault() : 0.0, 2);
                            xlWorkSheet.Range["Q" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            IRange xlRange47 = xlWorkSheet.Range["R" + row.ToString()];
                            invoiceValue = item4.CessAmount;
                            xlRange47.Value2 = Math.Round(invoiceValue.HasValue ? invoiceValue.GetValueOrDefault() : 0.0, 2);
                            xlWorkSheet.Range["R" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            // S holds the filing date text, T the ITC eligibility name and U the
                            // reason. U is the furthest column written on any sheet.
                            xlWorkSheet.Range["S" + row.ToString()].Text = item4.DateOfFilingGstr1Or5OfSupplier;
                            xlWorkSheet.Range["S" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            IRange xlRange48 = xlWorkSheet.Range["T" + row.ToString()];
                            IList<ListCodeItem> yesNoList8 = SharedLists.YesNoList;
                            string text26;


                            if (yesNoList8 == null)
                            {
                                text26 = null;
                            }
                            else
                            {
                                ListCodeItem listCodeItem34 = yesNoList8.FirstOrDefault((ListCodeItem x) => x.Code == item4.ItcEligible);
                                text26 = ((listCodeItem34 != null) ? listCodeItem34.Name : null);
                            }
                            if (text26 == null)
                            {
                                text26 = "";
                            }
                            xlRange48.Text = text26;
                            xlWorkSheet.Range["T" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["U" + row.ToString()].Text = item4.ReasonForNonAccounting;
                            xlWorkSheet.Range["U" + row.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // From the start row of 8, the second amended note lands on row 9.
                            row++;
                        }
                    }
                    // The saving label replaces the last section label, so the panel shows the
                    // file step while SaveAs runs.
                    ProgressPanel.progressText = "Saving GSTR-9 8A Details Excel...";
                    // The shorter delay only gives the panel a chance to draw the saving text
                    // before the blocking save.
                    await Task.Delay(10);
                    // The workbook is saved only after all four sections are written. A failure in
                    // any row skips the save and no partial file is written.
                    xlWorkBook.SaveAs(SaveDialog.FileName);
                    // The workbook is closed after saving. If SaveAs throws, for example because
                    // the target file is open elsewhere, the workbook is not closed and the error
                    // goes to the catch.
                    xlWorkBook.Close();
                    // This success message is set only after a save that did not throw.
                    ProgressPanel.dbLastAction = $"GSTR-9 - Table 8A Details Successfully Exported to {SaveDialog.FileName} ";
                }
            }
            catch (Exception ex)
            {
                // Errors are reported through the progress panel instead of being rethrown. An
                // async void handler that rethrows would bring the exception back on the UI
                // context.
                Logger.DBError(ex, ProgressPanel);
            }
            // This runs on success, on failure and on cancel, so the panel never stays busy.
            ProgressPanel.inProgress = false;
        }
    }
}
