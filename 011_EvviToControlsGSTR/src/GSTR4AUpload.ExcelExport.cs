/*
 * Exports the loaded GSTR-4A data to an Excel workbook built from a template, then optionally
 * passes the saved file on for sending by WhatsApp. The click handler asks for a target path and
 * opens the template. It writes taxpayer header values on the first sheet, then writes B2B, B2BA,
 * CDNR, CDNRA and TDS rows onto sheets one to five in turn, starting each at row 7. It shares
 * state with the rest of the control through DataSource, the header properties (GSTIN,
 * FilingPeriod, FY, Month, TaxPayerName, TradeName) and the ProgressPanel status fields, which it
 * updates as each section begins. Coded values are shown by looking up their names in the shared
 * lists, and amounts are formatted as Indian-grouped text. Any exception is logged, and the busy
 * flag is cleared at the end.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using Syncfusion.XlsIO;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4AUpload.xaml
    /// </summary>
    public partial class GSTR4AUpload : ApiUCBase
    {
        /// <summary>
        /// Runs on the UI thread as an async void handler. Each await is a short Task.Delay that
        /// returns control to the dispatcher so the progress text can repaint before the next
        /// synchronous block of cell writes. Because nothing awaits an async void method, all
        /// failures must be handled inside it, which the catch below does.
        /// </summary>
        private async void btnExportGstr4AToExcel_Click(object sender, RoutedEventArgs e)
        {
            // When no data is loaded the handler returns before touching the progress panel, so
            // the panel keeps whatever state it already had.
            if (DataSource is null)
            {
                return;
            }
            // Marks the panel busy and blanks the three status strings, so messages from an
            // earlier action do not show during this export.
            ProgressPanel.inProgress = true;
            ProgressPanel.dbLastAction = "";
            ProgressPanel.progressText = "";
            ProgressPanel.apiLastAction = "";
            try
            {
                // A WinForms SaveFileDialog used from WPF. If the user cancels, the whole export
                // body is skipped and control falls straight to the final busy-flag reset.
                var SaveDialog = new System.Windows.Forms.SaveFileDialog();
                SaveDialog.Filter = "Excel Files (*.xlsx)|*.xlsx";
                SaveDialog.RestoreDirectory = true;
                // Suggests a default name from the header properties; for example, GSTIN "G1" and
                // FilingPeriod "P1" give "G1-P1-GSTR4A", and the only filter entry is .xlsx.
                SaveDialog.FileName = string.Format("{0}-{1}-GSTR4A",
                    GSTIN, FilingPeriod);

                if (SaveDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    Logger.Info("Start btnExportToExcel_Click");
                    ExcelEngine excelEngine = new ExcelEngine();
                    IApplication application = excelEngine.Excel;
                    // The template path is relative, so it resolves against the process's current
                    // directory. The template provides headings and layout, and this code only
                    // fills values. Sheet positions 0 to 5 used below must match the template's
                    // sheet order.
                    IWorkbook xlWorkBook = excelEngine.Excel.Workbooks.Open(@"Templates\GSTR-4A.xlsx");
                    IWorksheet xlWorkSheet = xlWorkBook.Worksheets[0];

                    // Header block on the first sheet, cells C4 to C8. These are written whether
                    // or not any section has rows.
                    xlWorkSheet.Range["C4"].Text = FY;
                    // The period label comes from looking up the Month code in QuarterListWithAll.
                    // A null list or an unmatched code both leave the cell as an empty string.
                    xlWorkSheet.Range["C5"].Text = SharedLists.QuarterListWithAll?.FirstOrDefault(x => x.Code == Month)?.Name ?? "";
                    xlWorkSheet.Range["C6"].Text = GSTIN;
                    xlWorkSheet.Range["C7"].Text = TaxPayerName;
                    xlWorkSheet.Range["C8"].Text = TradeName;

                    // Sets the status text and then yields for 20 ms. Without this pause the loop
                    // that follows would hold the UI thread, and the text would not render until
                    // the loop ended.
                    ProgressPanel.progressText = "Exporting Data B2B ...";
                    await System.Threading.Tasks.Task.Delay(20);
                    // A null or empty section is skipped entirely, so its sheet is left exactly as
                    // the template has it.
                    if (DataSource.B2B != null && DataSource.B2B.Count() > 0)
                    {
                        // B2B rows go to the second sheet, columns A to O.
                        xlWorkSheet = xlWorkBook.Worksheets[1];
                        // Row 7 is the first data row, because the rows above it hold template
                        // headings. Each item takes one row, so n items fill rows 7 to 6+n.
                        int RowNumber = 7;

                        foreach (var itemB2b in DataSource.B2B)
                        {
                            // Every cell is set through Text, so even amounts are stored as
                            // strings rather than numeric values. Each column also gets an
                            // alignment: left for text, centre for dates, right for amounts.
                            xlWorkSheet.Range["A" + RowNumber.ToString()].Text = (itemB2b?.Ctin ?? "");
                            xlWorkSheet.Range["A" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                            xlWorkSheet.Range["B" + RowNumber.ToString()].Text = (itemB2b?.CtinTradeName ?? "");
                            xlWorkSheet.Range["B" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                            xlWorkSheet.Range["C" + RowNumber.ToString()].Text = (itemB2b?.InvoiceNumber ?? "");
                            xlWorkSheet.Range["C" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                            // The invoice type code is shown by its name from
                            // GSTR2List.B2BInvoiceType. When no entry matches, the cell gets an
                            // empty string rather than the raw code.
                            xlWorkSheet.Range["D" + RowNumber.ToString()].Text = (GSTR2List.B2BInvoiceType?.FirstOrDefault(x => x.Code == itemB2b.InvoiceType)?.Name ?? "");
                            xlWorkSheet.Range["D" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                            // A date is written only when it has a value other than
                            // DateTime.MinValue, so an unset date leaves the cell blank while its
                            // alignment is still applied. In the custom format, "/" is replaced by
                            // the current culture's date separator; under a culture that uses "/",
                            // 5 March 2024 becomes "05/03/2024".
                            if (itemB2b.InvoiceDate != null && itemB2b.InvoiceDate != DateTime.MinValue)
                            {
                                xlWorkSheet.Range["E" + RowNumber.ToString()].Text = (itemB2b.InvoiceDate?.ToString("dd/MM/yyyy"));
                            }
                            xlWorkSheet.Range["E" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                            // "N2" with the en-IN culture gives two decimals and Indian digit
                            // grouping, so 1234567.5 becomes "12,34,567.50". A null amount is
                            // written as "0.00", not left blank.
                            xlWorkSheet.Range["F" + RowNumber.ToString()].Text = (itemB2b?.InvoiceValue ?? 0).ToString("N2",
                                    new CultureInfo("en-IN"));
                            xlWorkSheet.Range["F" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            // Place of supply is the state name looked up in
                            // SharedLists.StateCodeList by code, and it is empty when nothing
                            // matches.
                            xlWorkSheet.Range["G" + RowNumber.ToString()].Text = (SharedLists.StateCodeList?.FirstOrDefault(x => x.Code == itemB2b.PlaceOfSupply)?.Name ?? "");
                            xlWorkSheet.Range["G" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                            // Reverse charge is turned from a code into a display name through
                            // SharedLists.YesNoList.
                            xlWorkSheet.Range["H" + RowNumber.ToString()].Text = (SharedLists.YesNoList?.FirstOrDefault(x => x.Code == itemB2b.ReverseCharge)?.Name ?? "");
                            xlWorkSheet.Range["H" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                            // The rate uses the same N2 en-IN text formatting as the amounts, so
                            // 18 is written as "18.00".
                            xlWorkSheet.Range["I" + RowNumber.ToString()].Text = (itemB2b?.Rate ?? 0).ToString("N2",
                                    new CultureInfo("en-IN"));
                            xlWorkSheet.Range["I" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            xlWorkSheet.Range["J" + RowNumber.ToString()].Text = (itemB2b?.TaxableValue ?? 0).ToString("N2",
                                    new CultureInfo("en-IN"));
                            xlWorkSheet.Range["J" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            xlWorkSheet.Range["K" + RowNumber.ToString()].Text = (itemB2b?.IgstAmount ?? 0).ToString("N2",
                                    new CultureInfo("en-IN"));
                            xlWorkSheet.Range["K" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            xlWorkSheet.Range["L" + RowNumber.ToString()].Text = (itemB2b?.CgstAmount ?? 0).ToString("N2",
                                    new CultureInfo("en-IN"));
                            xlWorkSheet.Range["L" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            xlWorkSheet.Range["M" + RowNumber.ToString()].Text = (itemB2b?.SgstAmount ?? 0).ToString("N2",
                                    new CultureInfo("en-IN"));
                            xlWorkSheet.Range["M" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            xlWorkSheet.Range["N" + RowNumber.ToString()].Text = (itemB2b?.CessAmount ?? 0).ToString("N2",
                                    new CultureInfo("en-IN"));
                            xlWorkSheet.Range["N" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            // Counterparty filing status is mapped through the same YesNoList
                            // lookup as reverse charge.
                            xlWorkSheet.Range["O" + RowNumber.ToString()].Text = (SharedLists.YesNoList?.FirstOrDefault(x => x.Code == itemB2b.CounterPartyFilingStatus)?.Name ?? "");
                            xlWorkSheet.Range["O" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                            // Moves to the next row; the counter is local to this section, and
                            // each later section starts again at row 7.
                            RowNumber++;
                        }
                    }


                    // Same status update and 20 ms yield as before the B2B section, repeated at
                    // the start of each section.
                    ProgressPanel.progressText = "Exporting Data B2BA...";
                    await System.Threading.Tasks.Task.Delay(20);
                    if (DataSource.B2BA != null && DataSource.B2BA.Count() > 0)
                    {
                        // B2BA rows go to the third sheet, columns A to Q. The original invoice
                        // number and date occupy C and D, so the fields shared with B2B sit two
                        // columns further right than on the B2B sheet.
                        xlWorkSheet = xlWorkBook.Worksheets[2];
                        int RowNumber = 7;

                        foreach (var itemB2ba in DataSource.B2BA)
                        {
                            xlWorkSheet.Range["A" + RowNumber.ToString()].Text = (itemB2ba?.Ctin ?? "");
                            xlWorkSheet.Range["A" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                            xlWorkSheet.Range["B" + RowNumber.ToString()].Text = (itemB2ba?.CtinTradeName ?? "");
                            xlWorkSheet.Range["B" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;


                            xlWorkSheet.Range["C" + RowNumber.ToString()].Text = (itemB2ba?.OriginalInvoiceNumber ?? "");
                            xlWorkSheet.Range["C" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                            // The original invoice date follows the same rule as other dates: it
                            // is left blank when null or MinValue.
                            if (itemB2ba.OriginalInvoiceDate != null && itemB2ba.OriginalInvoiceDate != DateTime.MinValue)
                            {
                                xlWorkSheet.Range["D" + RowNumber.ToString()].Text = (itemB2ba.OriginalInvoiceDate?.ToString("dd/MM/yyyy"));
                            }
                            xlWorkSheet.Range["D" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                            xlWorkSheet.Range["E" + RowNumber.ToString()].Text = (itemB2ba?.InvoiceNumber ?? "");
                            xlWorkSheet.Range["E" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                            // The invoice type sits in column F here, after the revised invoice
                            // number, and uses the same B2BInvoiceType lookup as the B2B sheet.
                            xlWorkSheet.Range["F" + RowNumber.ToString()].Text = (GSTR2List.B2BInvoiceType?.FirstOrDefault(x => x.Code == itemB2ba.InvoiceType)?.Name ?? "");
                            xlWorkSheet.Range["F" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                            // The revised invoice date goes in column G and keeps the
                            // blank-when-unset rule.
                            if (itemB2ba.InvoiceDate != null && itemB2ba.InvoiceDate != DateTime.MinValue)
                            {
                                xlWorkSheet.Range["G" + RowNumber.ToString()].Text = (itemB2ba.InvoiceDate?.ToString("dd/MM/yyyy"));
                            }
                            xlWorkSheet.Range["G" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                            // The invoice value moves to column H, and the taxable value and tax
                            // amounts follow in L to P.
                            xlWorkSheet.Range["H" + RowNumber.ToString()].Text = (itemB2ba?.InvoiceValue ?? 0).ToString("N2",
                                    new CultureInfo("en-IN"));
                            xlWorkSheet.Range["H" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            xlWorkSheet.Range["I" + RowNumber.ToString()].Text = (SharedLists.StateCodeList?.FirstOrDefault(x => x.Code == itemB2ba.PlaceOfSupply)?.Name ?? "");
                            xlWorkSheet.Range["I" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                            xlWorkSheet.Range["J" + RowNumber.ToString()].Text = (SharedLists.YesNoList?.FirstOrDefault(x => x.Code == itemB2ba.ReverseCharge)?.Name ?? "");
                            xlWorkSheet.Range["J" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                            xlWorkSheet.Range["K" + RowNumber.ToString()].Text = (itemB2ba?.Rate ?? 0).ToString("N2",
                                    new CultureInfo("en-IN"));
                            xlWorkSheet.Range["K" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            xlWorkSheet.Range["L" + RowNumber.ToString()].Text = (itemB2ba?.TaxableValue ?? 0).ToString("N2",
                                    new CultureInfo("en-IN"));
                            xlWorkSheet.Range["L" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            xlWorkSheet.Range["M" + RowNumber.ToString()].Text = (itemB2ba?.IgstAmount ?? 0).ToString("N2",
                                    new CultureInfo("en-IN"));
                            xlWorkSheet.Range["M" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            xlWorkSheet.Range["N" + RowNumber.ToString()].Text = (itemB2ba?.CgstAmount ?? 0).ToString("N2",
                                    new CultureInfo("en-IN"));
                            xlWorkSheet.Range["N" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            xlWorkSheet.Range["O" + RowNumber.ToString()].Text = (itemB2ba?.SgstAmount ?? 0).ToString("N2",
                                    new CultureInfo("en-IN"));
                            xlWorkSheet.Range["O" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            xlWorkSheet.Range["P" + RowNumber.ToString()].Text = (itemB2ba?.CessAmount ?? 0).ToString("N2",
                                    new CultureInfo("en-IN"));
                            xlWorkSheet.Range["P" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            // The filing status ends the row in column Q.
                            xlWorkSheet.Range["Q" + RowNumber.ToString()].Text = (SharedLists.YesNoList?.FirstOrDefault(x => x.Code == itemB2ba.CounterPartyFilingStatus)?.Name ?? "");
                            xlWorkSheet.Range["Q" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                            RowNumber++;
                        }
                    }

                    ProgressPanel.progressText = "Exporting Data CDNR...";
                    await System.Threading.Tasks.Task.Delay(20);

                    // CDNR rows go to the fourth sheet, columns A to T. Note number, type, date
                    // and value come first, then the linked invoice number, date and type, then
                    // rate, amounts and three yes/no flags.
                    if (DataSource.CDNR != null && DataSource.CDNR.Count() > 0)
                    {
                        xlWorkSheet = xlWorkBook.Worksheets[3];
                        int RowNumber = 7;

                        foreach (var itemCdnr in DataSource.CDNR)
                        {
                            xlWorkSheet.Range["A" + RowNumber.ToString()].Text = (itemCdnr?.Ctin ?? "");
                            xlWorkSheet.Range["A" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                            xlWorkSheet.Range["B" + RowNumber.ToString()].Text = (itemCdnr?.CtinTradeName ?? "");
                            xlWorkSheet.Range["B" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                            xlWorkSheet.Range["C" + RowNumber.ToString()].Text = (itemCdnr?.NoteNumber ?? "");
                            xlWorkSheet.Range["C" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                            // The note type is resolved against the same B2BInvoiceType list used
                            // for invoice types, and an unmatched code gives an empty cell.
                            xlWorkSheet.Range["D" + RowNumber.ToString()].Text = GSTR2List.B2BInvoiceType?.FirstOrDefault(x => x.Code == itemCdnr.NoteType)?.Name ?? "";
                            xlWorkSheet.Range["D" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                            // The note date and the linked invoice date are checked separately, so
                            // either can be blank while the other is filled.
                            if (itemCdnr.NoteDate != null && itemCdnr.NoteDate != DateTime.MinValue)
                            {
                                xlWorkSheet.Range["E" + RowNumber.ToString()].Text = (itemCdnr.NoteDate?.ToString("dd/MM/yyyy"));
                            }
                            xlWorkSheet.Range["E" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                            // A null note value is written as "0.00", with the same N2 en-IN
                            // formatting as other amounts.
                            xlWorkSheet.Range["F" + RowNumber.ToString()].Text = (itemCdnr?.NoteValue ?? 0).ToString("N2",
                                    new CultureInfo("en-IN"));
                            xlWorkSheet.Range["F" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            xlWorkSheet.Range["G" + RowNumber.ToString()].Text = SharedLists.StateCodeList?.FirstOrDefault(x => x.Code == itemCdnr.PlaceOfSupply)?.Name ?? "";
                            xlWorkSheet.Range["G" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                            xlWorkSheet.Range["H" + RowNumber.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == itemCdnr.ReverseCharge)?.Name ?? "";
                            xlWorkSheet.Range["H" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                            xlWorkSheet.Range["I" + RowNumber.ToString()].Text = (itemCdnr?.InvoiceNumber ?? "");
                            xlWorkSheet.Range["I" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                            if (itemCdnr.InvoiceDate != null && itemCdnr.InvoiceDate != DateTime.MinValue)
                            {
                                xlWorkSheet.Range["J" + RowNumber.ToString()].Text = (itemCdnr.InvoiceDate?.ToString("dd/MM/yyyy"));
                            }
                            xlWorkSheet.Range["J" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                            // The linked invoice's type is written in column K using the same
                            // lookup.
                            xlWorkSheet.Range["K" + RowNumber.ToString()].Text = GSTR2List.B2BInvoiceType?.FirstOrDefault(x => x.Code == itemCdnr.InvoiceType)?.Name ?? "";
                            xlWorkSheet.Range["K" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                            xlWorkSheet.Range["L" + RowNumber.ToString()].Text = (itemCdnr?.Rate ?? 0).ToString("N2",
                                    new CultureInfo("en-IN"));
                            xlWorkSheet.Range["L" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            xlWorkSheet.Range["M" + RowNumber.ToString()].Text = (itemCdnr?.TaxableValue ?? 0).ToString("N2",
                                    new CultureInfo("en-IN"));
                            xlWorkSheet.Range["M" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            xlWorkSheet.Range["N" + RowNumber.ToString()].Text = (itemCdnr?.IgstAmount ?? 0).ToString("N2",
                                    new CultureInfo("en-IN"));
                            xlWorkSheet.Range["N" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            xlWorkSheet.Range["O" + RowNumber.ToString()].Text = (itemCdnr?.CgstAmount ?? 0).ToString("N2",
                                    new CultureInfo("en-IN"));
                            xlWorkSheet.Range["O" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            xlWorkSheet.Range["P" + RowNumber.ToString()].Text = (itemCdnr?.SgstAmount ?? 0).ToString("N2",
                                    new CultureInfo("en-IN"));
                            xlWorkSheet.Range["P" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            xlWorkSheet.Range["Q" + RowNumber.ToString()].Text = (itemCdnr?.CessAmount ?? 0).ToString("N2",
                                    new CultureInfo("en-IN"));
                            xlWorkSheet.Range["Q" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            // The three flags in R to T (PreGSTRegime, DelinkFlag,
                            // CounterPartyFilingStatus) are all names from YesNoList; each is
                            // empty when its code is not in the list.
                            xlWorkSheet.Range["R" + RowNumber.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == itemCdnr.PreGSTRegime)?.Name ?? "";
                            xlWorkSheet.Range["R" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                            xlWorkSheet.Range["S" + RowNumber.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == itemCdnr.DelinkFlag)?.Name ?? "";
                            xlWorkSheet.Range["S" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                            xlWorkSheet.Range["T" + RowNumber.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == itemCdnr.CounterPartyFilingStatus)?.Name ?? "";
                            xlWorkSheet.Range["T" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                            RowNumber++;
                        }
                    }

                    ProgressPanel.progressText = "Exporting Data CDNRA...";
                    await System.Threading.Tasks.Task.Delay(20);

                    // CDNRA rows go to the fifth sheet, columns A to V. The original note number
                    // and date in C and D push the remaining CDNR-style columns two places right.
                    if (DataSource.CDNRA != null && DataSource.CDNRA.Count() > 0)
                    {
                        xlWorkSheet = xlWorkBook.Worksheets[4];
                        int RowNumber = 7;

                        foreach (var itemCdnra in DataSource.CDNRA)
                        {
                            xlWorkSheet.Range["A" + RowNumber.ToString()].Text = (itemCdnra?.Ctin ?? "");
                            xlWorkSheet.Range["A" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                            xlWorkSheet.Range["B" + RowNumber.ToString()].Text = (itemCdnra?.CtinTradeName ?? "");
                            xlWorkSheet.Range["B" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                            xlWorkSheet.Range["C" + RowNumber.ToString()].Text = (itemCdnra?.OriginalCreditNoteNumber ?? "");
                            xlWorkSheet.Range["C" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                            // The original note date, the revised note date and the linked invoice
                            // date each follow the blank-when-unset rule on their own.
                            if (itemCdnra.OriginalCreditNoteDate != null && itemCdnra.OriginalCreditNoteDate != DateTime.MinValue)
                            {
                                xlWorkSheet.Range["D" + RowNumber.ToString()].Text = (itemCdnra.OriginalCreditNoteDate?.ToString("dd/MM/yyyy"));
                            }
                            xlWorkSheet.Range["D" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                            xlWorkSheet.Range["E" + RowNumber.ToString()].Text = (itemCdnra?.NoteNumber ?? "");
                            xlWorkSheet.Range["E" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                            if (itemCdnra.NoteDate != null && itemCdnra.NoteDate != DateTime.MinValue)
                            {
                                xlWorkSheet.Range["F" + RowNumber.ToString()].Text = (itemCdnra.NoteDate?.ToString("dd/MM/yyyy"));
                            }
                            xlWorkSheet.Range["F" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                            xlWorkSheet.Range["G" + RowNumber.ToString()].Text = GSTR2List.B2BInvoiceType?.FirstOrDefault(x => x.Code == itemCdnra.NoteType)?.Name ?? "";
                            xlWorkSheet.Range["G" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                            // This sheet writes TotalNoteValue in the note value position, with a
                            // null value written as "0.00".
                            xlWorkSheet.Range["H" + RowNumber.ToString()].Text = (itemCdnra?.TotalNoteValue ?? 0).ToString("N2",
                                    new CultureInfo("en-IN"));
                            xlWorkSheet.Range["H" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            xlWorkSheet.Range["I" + RowNumber.ToString()].Text = SharedLists.StateCodeList?.FirstOrDefault(x => x.Code == itemCdnra.PlaceOfSupply)?.Name ?? "";
                            xlWorkSheet.Range["I" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                            xlWorkSheet.Range["J" + RowNumber.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == itemCdnra.ReverseCharge)?.Name ?? "";
                            xlWorkSheet.Range["J" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                            xlWorkSheet.Range["K" + RowNumber.ToString()].Text = (itemCdnra?.InvoiceNumber ?? "");
                            xlWorkSheet.Range["K" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                            if (itemCdnra.InvoiceDate != null && itemCdnra.InvoiceDate != DateTime.MinValue)
                            {
                                xlWorkSheet.Range["L" + RowNumber.ToString()].Text = (itemCdnra.InvoiceDate?.ToString("dd/MM/yyyy"));
                            }
                            xlWorkSheet.Range["L" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;

                            xlWorkSheet.Range["M" + RowNumber.ToString()].Text = GSTR2List.B2BInvoiceType?.FirstOrDefault(x => x.Code == itemCdnra.InvoiceType)?.Name ?? "";
                            xlWorkSheet.Range["M" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                            xlWorkSheet.Range["N" + RowNumber.ToString()].Text = (itemCdnra?.Rate ?? 0).ToString("N2",
                                    new CultureInfo("en-IN"));
                            xlWorkSheet.Range["N" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            xlWorkSheet.Range["O" + RowNumber.ToString()].Text = (itemCdnra?.TaxableValue ?? 0).ToString("N2",
                                    new CultureInfo("en-IN"));
                            xlWorkSheet.Range["O" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            xlWorkSheet.Range["P" + RowNumber.ToString()].Text = (itemCdnra?.IgstAmount ?? 0).ToString("N2",
                                    new CultureInfo("en-IN"));
                            xlWorkSheet.Range["P" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            xlWorkSheet.Range["Q" + RowNumber.ToString()].Text = (itemCdnra?.CgstAmount ?? 0).ToString("N2",
                                    new CultureInfo("en-IN"));
                            xlWorkSheet.Range["Q" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            xlWorkSheet.Range["R" + RowNumber.ToString()].Text = (itemCdnra?.SgstAmount ?? 0).ToString("N2",
                                    new CultureInfo("en-IN"));
                            xlWorkSheet.Range["R" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            xlWorkSheet.Range["S" + RowNumber.ToString()].Text = (itemCdnra?.CessAmount ?? 0).ToString("N2",
                                    new CultureInfo("en-IN"));
                            xlWorkSheet.Range["S" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            // The three yes/no flags end the row in T to V.
                            xlWorkSheet.Range["T" + RowNumber.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == itemCdnra.PreGSTRegime)?.Name ?? "";
                            xlWorkSheet.Range["T" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                            xlWorkSheet.Range["U" + RowNumber.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == itemCdnra.DelinkFlag)?.Name ?? "";
                            xlWorkSheet.Range["U" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                            xlWorkSheet.Range["V" + RowNumber.ToString()].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == itemCdnra.CounterPartyFilingStatus)?.Name ?? "";
                            xlWorkSheet.Range["V" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                            RowNumber++;
                        }
                    }


                    ProgressPanel.progressText = "Exporting Data TDS...";
                    await System.Threading.Tasks.Task.Delay(20);

                    // TDS rows go to the sixth sheet and use only five columns, A to E: the
                    // deductor's GSTIN and trade name, then three amounts. There are no dates or
                    // code lookups here.
                    if (DataSource.TDS != null && DataSource.TDS.Count() > 0)
                    {
                        xlWorkSheet = xlWorkBook.Worksheets[5];
                        int RowNumber = 7;

                        foreach (var item in DataSource.TDS)
                        {
                            xlWorkSheet.Range["A" + RowNumber.ToString()].Text = (item?.Gstin ?? "");
                            xlWorkSheet.Range["A" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                            xlWorkSheet.Range["B" + RowNumber.ToString()].Text = (item?.GstinTradeName ?? "");
                            xlWorkSheet.Range["B" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;

                            // The amount deducted, CGST and SGST use the same N2 en-IN formatting,
                            // and null becomes "0.00".
                            xlWorkSheet.Range["C" + RowNumber.ToString()].Text = (item?.AmountDeducted ?? 0).ToString("N2",
                                    new CultureInfo("en-IN"));
                            xlWorkSheet.Range["C" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            xlWorkSheet.Range["D" + RowNumber.ToString()].Text = (item?.CgstAmount ?? 0).ToString("N2",
                                    new CultureInfo("en-IN"));
                            xlWorkSheet.Range["D" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;

                            xlWorkSheet.Range["E" + RowNumber.ToString()].Text = (item?.SgstAmount ?? 0).ToString("N2",
                                    new CultureInfo("en-IN"));
                            xlWorkSheet.Range["E" + RowNumber.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            RowNumber++;
                        }
                    }


                    // Shows a saving status and yields briefly so it renders before the blocking
                    // save.
                    ProgressPanel.progressText = "Saving GSTR-4A Excel...";
                    await System.Threading.Tasks.Task.Delay(10);

                    // Writes the filled workbook to the chosen path and closes it. If the save
                    // throws, for example because the target file is locked, execution jumps to
                    // the catch, so the success message is never set and the WhatsApp step never
                    // runs.
                    xlWorkBook.SaveAs(SaveDialog.FileName);
                    xlWorkBook.Close();

                    // Success is reported and the busy flag cleared before the five-second wait,
                    // so the panel shows completion while the prompt is held back.
                    ProgressPanel.dbLastAction = "Export to Excel Successful";
                    ProgressPanel.inProgress = false;

                    // Pauses five seconds before the WhatsApp prompt. Because this is an await,
                    // the UI stays responsive during the wait.
                    await System.Threading.Tasks.Task.Delay(5000);
                    // The && short-circuits, so the question box appears only when WhatsApp
                    // sending is enabled, and the send happens only on a Yes answer.
                    if (IsWhatsAppEnabled &&
                                MessageBox.Show("Do you want to WhatsApp this file to TaxPayer",
                                "Send WhatsApp", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        string strMonth = SharedLists.MonthListWithAll.FirstOrDefault(x => x.Code == Month).Name;
                        // The message text uses TaxPayerName, GSTIN and FilingPeriod, the same
                        // values used for the default file name.
                        var WhatsAppMsg = string.Format("Dear {0} ({1}) , Your GSTR-4A for {2} is as attach",
                                TaxPayerName, GSTIN, FilingPeriod);
                        // The just-saved file is read back from disk and Base64-encoded in memory.
                        // Only the bare file name, without its directory, travels with it.
                        Byte[] bytes = File.ReadAllBytes(SaveDialog.FileName);
                        string file = Convert.ToBase64String(bytes);
                        string FileName = Path.GetFileName(SaveDialog.FileName);

                        // Raises the SendWhatsApp event with a null sender and the encoded file,
                        // message and name. When no handler is attached, the null-conditional call
                        // does nothing.
                        SendWhatsApp?.Invoke(null, new CiEntitySendWhatsAppMsgEventArgs()
                        {
                            base64data = file,
                            WhatsAppMsgText = WhatsAppMsg,
                            FileName = FileName
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures from the dialog, opening the template, filling cells, saving
                // and reading the file back, and passes them to Logger.DBError along with the
                // panel. The method does not rethrow, so no exception escapes the async void
                // handler.
                Logger.DBError(ex, ProgressPanel);
            }
            // Reached after a cancelled dialog, a completed export or a caught exception, so the
            // busy flag is cleared on each path past the initial DataSource check.
            ProgressPanel.inProgress = false;
        }
    }
}
