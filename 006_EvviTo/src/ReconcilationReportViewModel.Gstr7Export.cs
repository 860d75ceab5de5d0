/*
 * Builds an annual GSTR-7 Excel report for the selected taxpayer and financial year, starting from
 * a workbook template. The method first turns the From/To month selection into an ordered list of
 * MMyyyy filing periods. It then queries the GSTR-7 headers, their TDS and TDSA detail rows and
 * the filed-return records. After the user picks a target file, it fills a header sheet and walks
 * the periods in order, appending TDS and TDSA rows to two list sheets and writing three rows of
 * summed offset-liability values into a fixed per-month block on a fourth sheet. The template and
 * the column layouts differ for financial years starting in 2025 or later, and exceptions are
 * logged rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Syncfusion.XlsIO;
using EvviTo.Controls;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;

namespace EvviTo
{
    public partial class ReconcilationReportViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// Reads the view-model state SelectedFY, Month, ToMonth and SelectedViewMode, together
        /// with FormInfo and GSTINMasterDetail. Its only result is the saved workbook. It replaces
        /// the shared db and Gstr7DbContext fields on every call, so later code on this view model
        /// sees the contexts created here.
        /// </summary>
        public async Task AnnualGSTR7DataExportToExcel()
        {
            // Marks the panel busy and clears its text fields before any database work, so nothing
            // from an earlier action stays on screen while this export runs.
            ProgressControlPanel.inProgress = true;
            ProgressControlPanel.dbLastAction = "";
            ProgressControlPanel.progressText = "";
            ProgressControlPanel.apiLastAction = "";
            try
            {
                Logger.Info("Start AnnualGSTR7DataExportToExcel");
                // Holds the month name used to look up a filing date. It is overwritten for every
                // row and block written below.
                var ReturnMonth = "";
                // The new MainContext is assigned to the shared db field. It serves the
                // filed-return query below and the taxpayer lookups for cells C9 and C10.
                db = new MainContext();
                // Only returns carrying an acknowledgement number count as filed. Their RetDate
                // supplies the filing-date column on every sheet.
                List<RetFileStatus> retfileData = db.dbRetFileStatus.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.FY == SelectedFY && x.FormNo == "GSTR-7" && string.IsNullOrEmpty(x.AckNo) == false).ToList();

                // The connection string is picked by SelectedFY, so each financial year reads from
                // the GSTR-7 database that Shared returns for it.
                Gstr7DbContext = new GSTR7Context(Shared.GetCnStrFor(SelectedFY));
                // This is awaited before any GSTR-7 query so that the database matches what the
                // queries below expect. Note it uses FormInfo.SelYear, while the context above
                // uses SelectedFY.
                await GSTR7DBChanges.UpdateGSTR7(Shared.GetCnStrFor(FormInfo.SelYear), Shared.GetDBName(FormInfo.SelYear));

                // One of the branches below fills this list. Its order fixes the order of rows on
                // the TDS and TDSA sheets. It stays null only on the early return for a reversed
                // range.
                List<string> FilingPeriodList = null;
                string txtmonth = "";
                // "00" in either bound means the whole year. 2017-2018 starts in July, so that
                // year has nine periods, and other years have twelve. Each period is MM followed
                // by the calendar year: the first FY year for Apr–Dec and the second for Jan–Mar.
                // For "2024-2025" the list runs 042024 … 122024, 012025 … 032025.
                if (Month == "00" || ToMonth == "00")
                {
                    if (SelectedFY == "2017-2018")
                    {
                        // For "2017-2018" this yields 072017 to 122017, followed by 012018 to
                        // 032018.
                        FilingPeriodList = new List<string> { "07" + SelectedFY.Substring(0, 4) ?? "", "08" + SelectedFY.Substring(0, 4) ?? "", "09" + SelectedFY.Substring(0, 4) ?? "", "10" + SelectedFY.Substring(0, 4) ?? "", "11" + SelectedFY.Substring(0, 4) ?? "", "12" + SelectedFY.Substring(0, 4) ?? "", "01" + SelectedFY.Substring(5, 4) ?? "", "02" + SelectedFY.Substring(5, 4) ?? "", "03" + SelectedFY.Substring(5, 4) ?? "" };
                        // txtmonth is the period label that is later written to cell C11 of the
                        // header sheet.
                        txtmonth = "Jul To Mar";
                    }
                    else
                    {
                        // For "2024-2025" this yields the twelve periods 042024 to 032025 in
                        // chronological order.
                        FilingPeriodList = new List<string> { "04" + SelectedFY.Substring(0, 4) ?? "", "05" + SelectedFY.Substring(0, 4) ?? "", "06" + SelectedFY.Substring(0, 4) ?? "", "07" + SelectedFY.Substring(0, 4) ?? "", "08" + SelectedFY.Substring(0, 4) ?? "", "09" + SelectedFY.Substring(0, 4) ?? "", "10" + SelectedFY.Substring(0, 4) ?? "", "11" + SelectedFY.Substring(0, 4) ?? "", "12" + SelectedFY.Substring(0, 4) ?? "", "01" + SelectedFY.Substring(5, 4) ?? "", "02" + SelectedFY.Substring(5, 4) ?? "", "03" + SelectedFY.Substring(5, 4) ?? "" };
                        txtmonth = "Apr To Mar";
                    }
                }
                else
                {
                    // Each month code becomes an MMyyyy period through
                    // Shared.GetReturnFilingPeriod. The parse below needs exactly that form. Any
                    // other string throws FormatException, which the catch at the end logs.
                    string startDateString = Shared.GetReturnFilingPeriod(Month, SelectedFY);
                    // The To month is converted the same way. The month walk below only produces
                    // periods of SelectedFY, so it can reach this value only if it lies in that
                    // year.
                    string toDateString = Shared.GetReturnFilingPeriod(ToMonth, SelectedFY);
                    // Prefixing "01" turns the MMyyyy period into a parsable first-of-month date.
                    // It is used only for the range check and the month labels.
                    DateTime startDate = DateTime.ParseExact("01" + startDateString, "ddMMyyyy", new System.Globalization.CultureInfo("en-US"));
                    DateTime toDate = DateTime.ParseExact("01" + toDateString, "ddMMyyyy", new System.Globalization.CultureInfo("en-US"));
                    // A November to February selection gives the label "Nov To Feb".
                    txtmonth = startDate.ToString("MMM", System.Globalization.CultureInfo.InvariantCulture) + " To " + toDate.ToString("MMM", System.Globalization.CultureInfo.InvariantCulture);
                    // This rejects reversed ranges before the list is built. Without it, the month
                    // walk would pass the To period and never match it.
                    if (startDate > toDate)
                    {
                        MessageBox.Show("From period must be before To Period");
                        ProgressControlPanel.inProgress = false;
                        return;
                    }
                    // The From period is always the first list entry, even when From and To are
                    // the same month.
                    var filingPeriod = startDateString;
                    FilingPeriodList = new List<string>();
                    FilingPeriodList.Add(filingPeriod);
                    // When both bounds name the same month, the list keeps that single period and
                    // the walk is skipped.
                    if (startDate != toDate)
                    {
                        // This steps the MMyyyy string one month at a time until it equals the To
                        // period. December rolls over to January of the second FY year, and months
                        // 01–03 stay in that year. For example, FY "2024-2025" with 11 to 02 gives
                        // 112024, 122024, 012025, 022025. The loop ends only if toDateString is
                        // reached by this walk.
                        while (filingPeriod != toDateString)
                        {
                            if (filingPeriod.Substring(0, 2) == "12")
                            {
                                // Substring(5) takes the second year of the FY string, so in
                                // "2024-2025" the period "122024" becomes "012025".
                                filingPeriod = "01" + SelectedFY.Substring(5);
                            }
                            else if (filingPeriod.Substring(0, 2) == "01" || filingPeriod.Substring(0, 2) == "02" || filingPeriod.Substring(0, 2) == "03")
                            {
                                // Months 01 and 02 step forward within the second FY year, e.g.
                                // "012025" becomes "022025".
                                var month = Convert.ToInt16(filingPeriod.Substring(0, 2)) + 1;
                                filingPeriod = month.ToString("D2") + SelectedFY.Substring(5);
                            }
                            else
                            {
                                // Months 04 to 11 step forward within the first FY year, e.g.
                                // "092024" becomes "102024".
                                var month = Convert.ToInt16(filingPeriod.Substring(0, 2)) + 1;
                                filingPeriod = month.ToString("D2") + SelectedFY.Substring(0, 4);
                            }
                            // Every stepped period is appended, including the final one equal to
                            // toDateString. The list therefore includes both bounds.
                            FilingPeriodList.Add(filingPeriod);
                        }
                    }
                }
                // Each progress update is followed by a short awaited delay. This briefly releases
                // the calling thread, so the new text can be shown before the next query is built.
                ProgressControlPanel.progressText = "Fetching GSTR-7 Annual Data from DB...";
                await Task.Delay(10);

                // gstr7Data is materialised once so that the per-month loop can find the header id
                // in memory. gstr7list stays an IQueryable, so the TDS and TDSA joins below stay
                // server-side queries.
                var gstr7Data = Gstr7DbContext.dbGSTR7.Where(x => x.ClientId == FormInfo.TaxPayerID && FilingPeriodList.Contains(x.FilingPeriod) && x.ViewMode == SelectedViewMode).ToList();
                // Uses the same filter as gstr7Data but is kept as a query, so that it can be
                // composed into the joins below.
                var gstr7list = Gstr7DbContext.dbGSTR7.Where(a => a.ClientId == FormInfo.TaxPayerID && FilingPeriodList.Contains(a.FilingPeriod) && a.ViewMode == SelectedViewMode);

                ProgressControlPanel.progressText = "Fetching GSTR-7 - TDS Annual Data...";
                await Task.Delay(10);
                // This is a cross join filtered on Gstr7Id, giving every TDS row belonging to any
                // selected GSTR-7 header. The query is deferred, so each ToList() below runs it
                // again against the database.
                var lstTDS = Gstr7DbContext.dbGSTR7TDS.SelectMany(a => gstr7list, (a, b) => new { a, b }).Where(x => x.a.Gstr7Id == x.b.Gstr7Id).Select(x => x.a);

                ProgressControlPanel.progressText = "Fetching GSTR-7 - TDSA Annual Data...";
                await Task.Delay(10);
                // Built the same way as lstTDS but over the TDSA table. It supplies the amendment
                // rows written to sheet 2.
                var lstTDSA = Gstr7DbContext.dbGSTR7TDSA.SelectMany(a => gstr7list, (a, b) => new { a, b }).Where(x => x.a.Gstr7Id == x.b.Gstr7Id).Select(x => x.a);

                // A Windows Forms save dialog picks the output path. If the user cancels, no
                // workbook is opened and execution goes straight to the progress reset at the end.
                var save = new System.Windows.Forms.SaveFileDialog();
                save.Filter = "Excel Files (*.xlsx)|*.xlsx";
                save.RestoreDirectory = true;
                // The suggested name combines the GSTIN, the FY and today's date in dd-MM-yyyy
                // form.
                save.FileName = string.Format("{0}-{1}- GSTR7_Annual Data {2}", FormInfo.GSTIN, SelectedFY, DateTime.Now.ToString("dd-MM-yyyy"));
                if (save.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The Syncfusion engine opens the template, and every worksheet written below
                    // comes from that workbook.
                    ExcelEngine excelEngine = new ExcelEngine();
                    IWorkbook workbook;
                    // The template is chosen by the starting year of the FY. Files are resolved
                    // relative to the current working directory, under Templates.
                    if (!string.IsNullOrEmpty(SelectedFY) && Convert.ToInt32(SelectedFY.Substring(0, 4)) >= 2025)
                    {
                        // The 2025 template carries the invoice columns written by the newer
                        // branch inside the loop. This year test and the one in the loop must stay
                        // the same, or rows would land in columns the template does not label for
                        // them.
                        workbook = excelEngine.Excel.Workbooks.Open(@"Templates\GSTR-7 Annual Report - 2025.xlsx");
                    }
                    else
                    {
                        workbook = excelEngine.Excel.Workbooks.Open(@"Templates\GSTR-7 Annual Report.xlsx");
                    }

                    // worksheet1 acts as a cursor. It starts on the header sheet and is switched
                    // to sheet 1, 2 or 3 before each kind of data is written.
                    IWorksheet worksheet1 = workbook.Worksheets[0];

                    // Header cells C5 to C11 receive the FY, GSTIN, dealer name, export date, file
                    // number, email and period label, in that order.
                    worksheet1.Range["C5"].Text = SelectedFY;
                    worksheet1.Range["C6"].Text = GSTIN;
                    worksheet1.Range["C7"].Text = DealerName;
                    worksheet1.Range["C8"].Text = DateTime.Now.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    // The file number and email fall back to empty text when no taxpayer record
                    // matches the client id.
                    worksheet1.Range["C9"].Text = db.dbTaxPayerInfo.FirstOrDefault(x => x.TPClientId == FormInfo.TaxPayerID)?.FileNo ?? "";
                    worksheet1.Range["C10"].Text = db.dbTaxPayerInfo.FirstOrDefault(x => x.TPClientId == FormInfo.TaxPayerID)?.EmailId ?? "";
                    worksheet1.Range["C11"].Text = txtmonth;

                    // row1 and row2 are the next free rows on the TDS and TDSA sheets, and both
                    // start at 7 below the template headings. row3 is set afresh from the month
                    // code for each period.
                    var row1 = 7;
                    var row2 = 7;
                    var row3 = 0;
                    // Periods are visited in list order, which is chronological within the FY.
                    foreach (string fp in FilingPeriodList)
                    {
                        // An id of 0 means the month has no GSTR-7 header for this client and view
                        // mode. That whole month is skipped, including its offset-liability block.
                        var Gstr7ID = gstr7Data?.FirstOrDefault(x => x.FilingPeriod == fp)?.Gstr7Id ?? 0;
                        if (Gstr7ID > 0)
                        {
                            // From FY 2025 the template and the TDS/TDSA layouts change. Invoice
                            // number, date and value columns are added, so the amount columns
                            // shift right compared with the older layout.
                            if (!string.IsNullOrEmpty(SelectedFY) && Convert.ToInt32(SelectedFY.Substring(0, 4)) >= 2025)
                            {
                                // The count check covers all selected headers, so the switch to
                                // sheet 1 happens whenever any month has TDS rows. The Gstr7ID
                                // filter below then keeps only this month's rows, which may be
                                // none.
                                if (lstTDS != null && lstTDS.ToList().Count > 0)
                                {
                                    // Sheet 1 holds TDS rows and sheet 2 holds TDSA rows. row1 and
                                    // row2 carry across months, so each sheet is one continuous
                                    // list starting at row 7 in filing-period order.
                                    worksheet1 = workbook.Worksheets[1];
                                    // Rows are filtered in memory by this month's header id, so
                                    // each TDS record appears under the month its header belongs
                                    // to.
                                    foreach (var tds in lstTDS.ToList().Where(x => x.Gstr7Id == Gstr7ID))
                                    {
                                        // Reset for every row, so a name from the previous record
                                        // is never carried into the next one.
                                        var SupplierName = "";

                                        // A record without a GSTIN gets an empty name, and no
                                        // master lookup is made for it.
                                        if (!string.IsNullOrEmpty(tds.GSTIN))
                                        {
                                            // The trader name is preferred and the legal name is
                                            // used when the trader name is empty. The cell stays
                                            // blank when the GSTIN is missing or not found in the
                                            // master.
                                            SupplierName = GSTINMasterDetail.FirstOrDefault(x => x.GSTIN == tds.GSTIN)?.TraderName ?? "";
                                            if (string.IsNullOrEmpty(SupplierName))
                                            {
                                                SupplierName = GSTINMasterDetail.FirstOrDefault(x => x.GSTIN == tds.GSTIN)?.LegalName ?? "";
                                            }
                                        }
                                        // The filing date is matched by month name only, taken
                                        // from the filed-return records for this FY. Only records
                                        // with an acknowledgement number count, so an unfiled
                                        // month gets an empty date.
                                        ReturnMonth = SharedLists.MonthList.FirstOrDefault(x => x.Code == fp.Substring(0, 2)).Name;
                                        // Column A shows the period as month and year, so "112024"
                                        // becomes "Nov-2024".
                                        worksheet1.Range["A" + row1].Text = DateTime.ParseExact($"01{fp}", "ddMMyyyy", System.Globalization.CultureInfo.InvariantCulture).ToString("MMM-yyyy");
                                        worksheet1.Range["B" + row1].Text = retfileData.FirstOrDefault(x => x.RetPeriod == ReturnMonth)?.RetDate?.ToString("dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture) ?? "";
                                        // Columns C to F hold the counterparty GSTIN, its resolved
                                        // name, and the invoice number and date. The invoice
                                        // number is written as text and aligned left.
                                        worksheet1.Range["C" + row1].Text = tds.GSTIN ?? "";
                                        worksheet1.Range["D" + row1].Text = SupplierName;
                                        worksheet1.Range["E" + row1].Text = tds.InvoiceNum ?? "";
                                        worksheet1.Range["E" + row1].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                                        // DateTime.MinValue is treated as no date, so the cell is
                                        // left blank rather than showing 01/01/0001.
                                        if (tds.InvoiceDate != null && tds.InvoiceDate != DateTime.MinValue)
                                        {
                                            worksheet1.Range["F" + row1].Text = tds.InvoiceDate.Value.ToString("dd/MM/yyyy");
                                            worksheet1.Range["F" + row1].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                                        }
                                        // Value2 is used so that amounts land as numbers and not
                                        // text. The "?? 0" is absent here, so a null amount leaves
                                        // the cell empty.
                                        worksheet1.Range["G" + row1].Value2 = tds?.InvoiceValue;
                                        worksheet1.Range["G" + row1].HorizontalAlignment = ExcelHAlign.HAlignRight;
                                        // Columns H to K hold the amount deducted and its IGST,
                                        // CGST and SGST parts, copied from the record unchanged.
                                        worksheet1.Range["H" + row1].Value2 = tds?.AmountDeducted;
                                        worksheet1.Range["I" + row1].Value2 = tds?.IGSTAmt;
                                        worksheet1.Range["J" + row1].Value2 = tds?.CGSTAmt;
                                        worksheet1.Range["K" + row1].Value2 = tds?.SGSTAmt;
                                        // row1 advances once per written record and is never
                                        // reset, so the months follow one another without gaps.
                                        row1++;
                                    }
                                }
                                // As with TDS, the check runs over all selected headers, and the
                                // rows are then filtered to this month.
                                if (lstTDSA != null && lstTDSA.ToList().Count > 0)
                                {
                                    // Sheet 2 is the TDSA list. Its rows continue at row2 from
                                    // where the previous month stopped.
                                    worksheet1 = workbook.Worksheets[2];

                                    foreach (var tdsa in lstTDSA.ToList().Where(x => x.Gstr7Id == Gstr7ID))
                                    {
                                        // Uses the same trader-name-then-legal-name rule as the
                                        // TDS supplier name, taken from the amendment's current
                                        // GSTIN.
                                        var fromName = "";
                                        if (!string.IsNullOrEmpty(tdsa.GSTIN))
                                        {
                                            fromName = GSTINMasterDetail.FirstOrDefault(x => x.GSTIN == tdsa.GSTIN)?.TraderName ?? "";
                                            if (string.IsNullOrEmpty(fromName))
                                            {
                                                fromName = GSTINMasterDetail.FirstOrDefault(x => x.GSTIN == tdsa.GSTIN)?.LegalName ?? "";
                                            }
                                        }
                                        ReturnMonth = SharedLists.MonthList.FirstOrDefault(x => x.Code == fp.Substring(0, 2)).Name;
                                        // Columns A and B carry the period and its filing date,
                                        // derived the same way as on the TDS sheet.
                                        worksheet1.Range["A" + row2].Text = DateTime.ParseExact($"01{fp}", "ddMMyyyy", System.Globalization.CultureInfo.InvariantCulture).ToString("MMM-yyyy");
                                        worksheet1.Range["B" + row2].Text = retfileData.FirstOrDefault(x => x.RetPeriod == ReturnMonth)?.RetDate?.ToString("dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture) ?? "";
                                        if (!string.IsNullOrEmpty(tdsa.Originalmonth))
                                        {
                                            // Originalmonth is expected in MMyyyy form, like the
                                            // filing periods, because it is parsed with a "01" day
                                            // prefix.
                                            worksheet1.Range["C" + row2].Text = DateTime.ParseExact($"01{tdsa.Originalmonth}", "ddMMyyyy", System.Globalization.CultureInfo.InvariantCulture).ToString("MMM-yyyy");
                                        }
                                        worksheet1.Range["D" + row2].Text = tdsa.OriginalGSTIN ?? "";
                                        worksheet1.Range["E" + row2].Text = tdsa.OrgInvoiceNum ?? "";
                                        worksheet1.Range["E" + row2].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                                        if (tdsa.OrgInvoiceDate != null && tdsa.OrgInvoiceDate != DateTime.MinValue)
                                        {
                                            worksheet1.Range["F" + row2].Text = tdsa.OrgInvoiceDate.Value.ToString("dd/MM/yyyy");
                                            worksheet1.Range["F" + row2].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                                        }
                                        // G and M have no fallback, so a null value stays blank. H
                                        // and N to Q write 0 when the amount is null.
                                        worksheet1.Range["G" + row2].Value2 = tdsa?.OrgInvoiceValue;
                                        worksheet1.Range["G" + row2].HorizontalAlignment = ExcelHAlign.HAlignRight;
                                        worksheet1.Range["H" + row2].Value2 = tdsa?.OriginalAmountDeducted ?? 0;
                                        worksheet1.Range["I" + row2].Text = tdsa.GSTIN ?? "";
                                        worksheet1.Range["J" + row2].Text = fromName;
                                        worksheet1.Range["K" + row2].Text = tdsa.InvoiceNum ?? "";
                                        worksheet1.Range["K" + row2].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                                        if (tdsa.InvoiceDate != null && tdsa.InvoiceDate != DateTime.MinValue)
                                        {
                                            worksheet1.Range["L" + row2].Text = tdsa.InvoiceDate.Value.ToString("dd/MM/yyyy");
                                            worksheet1.Range["L" + row2].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                                        }
                                        worksheet1.Range["M" + row2].Value2 = tdsa?.InvoiceValue;
                                        worksheet1.Range["M" + row2].HorizontalAlignment = ExcelHAlign.HAlignRight;
                                        worksheet1.Range["N" + row2].Value2 = tdsa?.AmountDeducted ?? 0;
                                        worksheet1.Range["O" + row2].Value2 = tdsa?.IGSTAmt ?? 0;
                                        worksheet1.Range["P" + row2].Value2 = tdsa?.CGSTAmt ?? 0;
                                        worksheet1.Range["Q" + row2].Value2 = tdsa?.SGSTAmt ?? 0;
                                        // One TDSA row is written per record, and rows continue
                                        // across months just as row1 does.
                                        row2++;
                                    }

                                }
                            }
                            else
                            {
                                // The older layout has no invoice columns, so the four TDS amounts
                                // sit in columns E to H.
                                if (lstTDS != null && lstTDS.ToList().Count > 0)
                                {
                                    worksheet1 = workbook.Worksheets[1];
                                    foreach (var tds in lstTDS.ToList().Where(x => x.Gstr7Id == Gstr7ID))
                                    {
                                        var SupplierName = "";

                                        if (!string.IsNullOrEmpty(tds.GSTIN))
                                        {
                                            SupplierName = GSTINMasterDetail.FirstOrDefault(x => x.GSTIN == tds.GSTIN)?.TraderName ?? "";
                                            if (string.IsNullOrEmpty(SupplierName))
                                            {
                                                SupplierName = GSTINMasterDetail.FirstOrDefault(x => x.GSTIN == tds.GSTIN)?.LegalName ?? "";
                                            }
                                        }

                                        ReturnMonth = SharedLists.MonthList.FirstOrDefault(x => x.Code == fp.Substring(0, 2)).Name;
                                        worksheet1.Range["A" + row1].Text = DateTime.ParseExact($"01{fp}", "ddMMyyyy", System.Globalization.CultureInfo.InvariantCulture).ToString("MMM-yyyy");
                                        worksheet1.Range["B" + row1].Text = retfileData.FirstOrDefault(x => x.RetPeriod == ReturnMonth)?.RetDate?.ToString("dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture) ?? "";
                                        worksheet1.Range["C" + row1].Text = tds.GSTIN ?? "";
                                        worksheet1.Range["D" + row1].Text = SupplierName;
                                        // These amounts are written without a 0 fallback, so a
                                        // null value leaves the cell blank.
                                        worksheet1.Range["E" + row1].Value2 = tds?.AmountDeducted;
                                        worksheet1.Range["F" + row1].Value2 = tds?.IGSTAmt;
                                        worksheet1.Range["G" + row1].Value2 = tds?.CGSTAmt;
                                        worksheet1.Range["H" + row1].Value2 = tds?.SGSTAmt;
                                        row1++;
                                    }
                                }
                                // The older TDSA layout has the original month in C, the original
                                // GSTIN in D and the original amount in E. The current GSTIN and
                                // name are in F and G, and the current amounts in H to K.
                                if (lstTDSA != null && lstTDSA.ToList().Count > 0)
                                {
                                    worksheet1 = workbook.Worksheets[2];

                                    foreach (var tdsa in lstTDSA.ToList().Where(x => x.Gstr7Id == Gstr7ID))
                                    {
                                        var fromName = "";
                                        if (!string.IsNullOrEmpty(tdsa.GSTIN))
                                        {
                                            fromName = GSTINMasterDetail.FirstOrDefault(x => x.GSTIN == tdsa.GSTIN)?.TraderName ?? "";
                                            if (string.IsNullOrEmpty(fromName))
                                            {
                                                fromName = GSTINMasterDetail.FirstOrDefault(x => x.GSTIN == tdsa.GSTIN)?.LegalName ?? "";
                                            }
                                        }
                                        ReturnMonth = SharedLists.MonthList.FirstOrDefault(x => x.Code == fp.Substring(0, 2)).Name;
                                        worksheet1.Range["A" + row2].Text = DateTime.ParseExact($"01{fp}", "ddMMyyyy", System.Globalization.CultureInfo.InvariantCulture).ToString("MMM-yyyy");
                                        worksheet1.Range["B" + row2].Text = retfileData.FirstOrDefault(x => x.RetPeriod == ReturnMonth)?.RetDate?.ToString("dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture) ?? "";
                                        if (!string.IsNullOrEmpty(tdsa.Originalmonth))
                                        {
                                            worksheet1.Range["C" + row2].Text = DateTime.ParseExact($"01{tdsa.Originalmonth}", "ddMMyyyy", System.Globalization.CultureInfo.InvariantCulture).ToString("MMM-yyyy");
                                        }
                                        worksheet1.Range["D" + row2].Text = tdsa.OriginalGSTIN ?? "";
                                        // Every amount on this older TDSA sheet falls back to 0
                                        // when null.
                                        worksheet1.Range["E" + row2].Value2 = tdsa?.OriginalAmountDeducted ?? 0;
                                        worksheet1.Range["F" + row2].Text = tdsa.GSTIN ?? "";
                                        worksheet1.Range["G" + row2].Text = fromName;
                                        worksheet1.Range["H" + row2].Value2 = tdsa?.AmountDeducted ?? 0;
                                        worksheet1.Range["I" + row2].Value2 = tdsa?.IGSTAmt ?? 0;
                                        worksheet1.Range["J" + row2].Value2 = tdsa?.CGSTAmt ?? 0;
                                        worksheet1.Range["K" + row2].Value2 = tdsa?.SGSTAmt ?? 0;
                                        row2++;
                                    }

                                }
                            }

                            // Each filing month owns a block of three consecutive rows on the
                            // offset-liability sheet (sheet 3), starting at row 7 for
                            // April and stepping by 3 per month up to 40 for March. For example,
                            // "11" maps to 28, so its rows are 28 to 30. A month code outside
                            // 01–12 leaves row3 at its previous value.
                            switch (fp.Substring(0, 2))
                            {
                                case ("04"):
                                    row3 = 7;
                                    break;
                                case ("05"):
                                    row3 = 10;
                                    break;
                                case ("06"):
                                    row3 = 13;
                                    break;
                                case ("07"):
                                    row3 = 16;
                                    break;
                                case ("08"):
                                    row3 = 19;
                                    break;
                                case ("09"):
                                    row3 = 22;
                                    break;
                                case ("10"):
                                    row3 = 25;
                                    break;
                                case ("11"):
                                    row3 = 28;
                                    break;
                                case ("12"):
                                    row3 = 31;
                                    break;
                                case ("01"):
                                    row3 = 34;
                                    break;
                                case ("02"):
                                    row3 = 37;
                                    break;
                                case ("03"):
                                    row3 = 40;
                                    break;
                            }
                            // This lookup filters on client and filing period, with no
                            // view-mode condition. That differs from the gstr7Data query above.
                            EvviTo.Core.GSTR7Return gstr7ret = Gstr7DbContext.dbGstr7Return.FirstOrDefault(x => x.ClientId == FormInfo.TaxPayerID && x.FilingPeriod == fp);

                            // The block is filled only when the return exists and has at least one
                            // offset-liability entry. Otherwise those template rows stay as they
                            // are.
                            if (gstr7ret != null && gstr7ret.offsetliability != null && gstr7ret.offsetliability.Count > 0)
                            {
                                // Sheet 3 holds the offset-liability summary. Unlike sheets 1 and
                                // 2, its rows are fixed by month rather than appended.
                                worksheet1 = workbook.Worksheets[3];
                                ReturnMonth = SharedLists.MonthList.FirstOrDefault(x => x.Code == fp.Substring(0, 2)).Name;
                                // The filing date is written only on the first row of the block.
                                worksheet1.Range["B" + row3].Text = retfileData.FirstOrDefault(x => x.RetPeriod == ReturnMonth)?.RetDate?.ToString("dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture) ?? "";
                                worksheet1.Range["D" + row3].Value2 = gstr7ret?.offsetliability.Sum(x => x.IGST_AIgst) ?? 0;
                                worksheet1.Range["E" + row3].Value2 = gstr7ret?.offsetliability.Sum(x => x.IGST_ACgst) ?? 0;
                                worksheet1.Range["F" + row3].Value2 = gstr7ret?.offsetliability.Sum(x => x.IGST_ASgst) ?? 0;
                                worksheet1.Range["G" + row3].Value2 = gstr7ret?.offsetliability.Sum(x => x.IGST_ACess) ?? 0;
                                worksheet1.Range["H" + row3].Value2 = gstr7ret?.offsetliability.Sum(x => x.CGST_ACgst) ?? 0;
                                worksheet1.Range["J" + row3].Value2 = gstr7ret?.offsetliability.Sum(x => x.CGST_AIgst) ?? 0;
                                worksheet1.Range["K" + row3].Value2 = gstr7ret?.offsetliability.Sum(x => x.CGST_ACess) ?? 0;
                                worksheet1.Range["L" + row3].Value2 = gstr7ret?.offsetliability.Sum(x => x.SGST_ASgst) ?? 0;
                                worksheet1.Range["M" + row3].Value2 = gstr7ret?.offsetliability.Sum(x => x.SGST_AIgst) ?? 0;
                                worksheet1.Range["N" + row3].Value2 = gstr7ret?.offsetliability.Sum(x => x.SGST_ACgst) ?? 0;

                                // Second row of the block, e.g. row 29 for November, with the same
                                // columns filled from a second set of fields.
                                row3 += 1;
                                worksheet1.Range["D" + row3].Value2 = gstr7ret?.offsetliability.Sum(x => x.IGST_CIgst) ?? 0;
                                worksheet1.Range["E" + row3].Value2 = gstr7ret?.offsetliability.Sum(x => x.IGST_CCgst) ?? 0;
                                worksheet1.Range["F" + row3].Value2 = gstr7ret?.offsetliability.Sum(x => x.IGST_CSgst) ?? 0;
                                worksheet1.Range["G" + row3].Value2 = gstr7ret?.offsetliability.Sum(x => x.IGST_CCess) ?? 0;
                                worksheet1.Range["H" + row3].Value2 = gstr7ret?.offsetliability.Sum(x => x.CGST_CCgst) ?? 0;
                                worksheet1.Range["J" + row3].Value2 = gstr7ret?.offsetliability.Sum(x => x.CGST_CIgst) ?? 0;
                                worksheet1.Range["K" + row3].Value2 = gstr7ret?.offsetliability.Sum(x => x.CGST_CCess) ?? 0;
                                worksheet1.Range["L" + row3].Value2 = gstr7ret?.offsetliability.Sum(x => x.SGST_CSgst) ?? 0;
                                worksheet1.Range["M" + row3].Value2 = gstr7ret?.offsetliability.Sum(x => x.SGST_CIgst) ?? 0;
                                worksheet1.Range["N" + row3].Value2 = gstr7ret?.offsetliability.Sum(x => x.SGST_CCgst) ?? 0;

                                // Third and last row of the block. row3 ends two above its start
                                // value, and the next period sets it again from the switch, so no
                                // offset carries over.
                                row3 += 1;
                                worksheet1.Range["D" + row3].Value2 = gstr7ret?.offsetliability.Sum(x => x.IGST_IIgst) ?? 0;
                                worksheet1.Range["E" + row3].Value2 = gstr7ret?.offsetliability.Sum(x => x.IGST_ICgst) ?? 0;
                                worksheet1.Range["F" + row3].Value2 = gstr7ret?.offsetliability.Sum(x => x.IGST_ISgst) ?? 0;
                                worksheet1.Range["G" + row3].Value2 = gstr7ret?.offsetliability.Sum(x => x.IGST_ICess) ?? 0;
                                worksheet1.Range["H" + row3].Value2 = gstr7ret?.offsetliability.Sum(x => x.CGST_ICgst) ?? 0;
                                worksheet1.Range["J" + row3].Value2 = gstr7ret?.offsetliability.Sum(x => x.CGST_IIgst) ?? 0;
                                worksheet1.Range["K" + row3].Value2 = gstr7ret?.offsetliability.Sum(x => x.CGST_ICess) ?? 0;
                                worksheet1.Range["L" + row3].Value2 = gstr7ret?.offsetliability.Sum(x => x.SGST_ISgst) ?? 0;
                                worksheet1.Range["M" + row3].Value2 = gstr7ret?.offsetliability.Sum(x => x.SGST_IIgst) ?? 0;
                                worksheet1.Range["N" + row3].Value2 = gstr7ret?.offsetliability.Sum(x => x.SGST_ICgst) ?? 0;
                            }
                        }
                    }
                    // The success message is shown after SaveAs. A failure while saving is
                    // caught and logged below.
                    await Task.Delay(10);
                    // The workbook is saved to the dialog's path and closed before the success
                    // message is shown.
                    workbook.SaveAs(save.FileName);
                    workbook.Close();
                    workbook = null;
                    MessageBox.Show("Export to Excel Successful");
                }
            }
            catch (Exception ex)
            {
                // An exception from the queries, date parsing, template opening or saving ends the
                // export here. No success message is shown, and the progress panel is passed to
                // the logger.
                Logger.DBError(ex, ProgressControlPanel);
            }
            // The progress state is reset on both normal completion and a caught exception. The
            // early return for a reversed range clears only inProgress.
            ProgressControlPanel.inProgress = false;
            // Only inProgress and progressText are reset here. The other panel fields cleared at
            // the start keep whatever values they hold at this point.
            ProgressControlPanel.progressText = "";
        }
    }
}
