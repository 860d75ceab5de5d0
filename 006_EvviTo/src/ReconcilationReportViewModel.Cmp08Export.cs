/*
 * Exports a taxpayer's CMP-08 figures for the selected financial year, or for a chosen month
 * range, into an Excel workbook built from a template. The method first builds a list of
 * filing-period strings in MMYYYY form. It then loads the CMP-08 header rows for the client, the
 * view mode and those periods, and sets up deferred queries that join three child tables to those
 * headers. After the user picks a target file, it fills header cells on the first sheet. For each
 * period that has a header, it writes the child records onto sheets 1 to 3, choosing the row from
 * the period's month code. The progress panel is set busy at the start and reset after normal
 * completion or a caught exception; the early return for a reversed range only clears the busy
 * flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using System.ComponentModel;
using EvviTo.Core;
using System.Threading.Tasks;
using System.Data.Entity.Core.Objects;
using System.ServiceProcess;
using NLog;
using Syncfusion.XlsIO;
using System.Xml.Serialization;
using EvviTo.Controls;
using System.Windows.Forms;
using static EvviTo.Core.SharedModel;
using System.Globalization;
using System.Windows.Threading;
using System.ComponentModel.DataAnnotations;

namespace EvviTo
{
    public partial class ReconcilationReportViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// Runs on the calling thread between awaits, so the dialogs, the progress panel updates
        /// and the workbook work all share one thread; the awaits only yield briefly.
        /// </summary>
        public async Task AnnualCMP08DataExportToExcel()
        {
            // Clears any text left by an earlier operation before this export reports its own
            // progress.
            this.ProgressControlPanel.inProgress = true;
            this.ProgressControlPanel.dbLastAction = "";
            this.ProgressControlPanel.progressText = "";
            this.ProgressControlPanel.apiLastAction = "";
            try
            {
                Logger.Info("Start AnnualCMP08DataExportToExcel");

                string ReturnMonth = "";
                this.db = new MainContext();
                // Holds CMP-08 filings for this taxpayer and year that carry an acknowledgement
                // number; column B of every detail sheet takes its filing date from here, matched
                // on the month name in RetPeriod.
                List<RetFileStatus> objRetFileStatus = db.dbRetFileStatus.Where(x => x.TPClientId == this.FormInfo.TaxPayerID && x.FY == this.SelectedFY && x.FormNo == "CMP-08" && !string.IsNullOrEmpty(x.AckNo)).ToList();
                // The CMP-08 tables live in a database chosen by the selected year's connection
                // string, separate from the main context held in db.
                Cmp08DbContext = new CMP08Context(Shared.GetCnStrFor(SelectedFY));

                // DB Queries
                await CMP08DBChanges.UpdateCmp08DBChanges(Shared.GetCnStrFor(FormInfo.SelYear), Shared.GetDBName(FormInfo.SelYear));
                // Each entry is MMYYYY, the form matched against CMP08.FilingPeriod and later
                // split into month code (first two characters) and year.
                List<string> FilingPeriodList = null;
                string progressPeriod = "";
                // A "00" in either month selector means the whole year, so quarter-end periods are
                // used instead of a month range.
                if (Month == "00" || ToMonth == "00")
                {
                    // SelectedFY is expected as "YYYY-YYYY": Substring(0, 4) is the start year and
                    // Substring(5, 4) the end year.
                    if (SelectedFY == "2017-2018")
                    {
                        // This year starts in July, so only three quarters apply, giving "092017",
                        // "122017" and "032018".
                        FilingPeriodList = new List<string>() { "09" + SelectedFY.Substring(0, 4) ?? "", "12" + SelectedFY.Substring(0, 4) ?? "", "03" + SelectedFY.Substring(5, 4) ?? "" };
                        progressPeriod = "Jul To Mar";
                    }
                    else
                    {
                        // For "2019-2020" this gives "062019", "092019", "122019" and "032020":
                        // the quarters up to December take the start year, and March takes the end
                        // year.
                        FilingPeriodList = new List<string>() { "06" + SelectedFY.Substring(0, 4) ?? "", "09" + SelectedFY.Substring(0, 4) ?? "", "12" + SelectedFY.Substring(0, 4) ?? "", "03" + SelectedFY.Substring(5, 4) ?? "" };
                        progressPeriod = "Apr To Mar";
                    }
                }
                else
                {
                    // Both results must be MMYYYY strings, because "01" is prefixed and parsed
                    // with "ddMMyyyy" just below.
                    string fromMonth = Shared.GetReturnFilingPeriod(Month, SelectedFY);
                    string toMonth = Shared.GetReturnFilingPeriod(ToMonth, SelectedFY);
                    // Parsing as the first day of the month gives comparable dates and a month
                    // name for the progress text.
                    DateTime fm = DateTime.ParseExact("01" + fromMonth, "ddMMyyyy", CultureInfo.CreateSpecificCulture("en-US"));
                    DateTime tm = DateTime.ParseExact("01" + toMonth, "ddMMyyyy", CultureInfo.CreateSpecificCulture("en-US"));
                    // With April to June selected this yields "Apr To Jun", which is later written
                    // to cell C11.
                    progressPeriod = fm.ToString("MMM", CultureInfo.InvariantCulture) + " To " + tm.ToString("MMM", CultureInfo.InvariantCulture);
                    // A reversed range is refused before any data is read.
                    if (fm > tm)
                    {
                        System.Windows.MessageBox.Show("From period must be before To Period");
                        this.ProgressControlPanel.inProgress = false;
                        return;
                    }
                    // The start period is always added, so a one-month range yields a single entry
                    // and skips the walk below.
                    string currentMonth = fromMonth;
                    FilingPeriodList = new List<string>();
                    FilingPeriodList.Add(currentMonth);
                    if (fm != tm)
                    {
                        // Steps forward one month at a time and stops only when the generated
                        // period equals toMonth. For "2019-2020" with from "112019" and to
                        // "022020", the steps are "122019", "012020" and "022020".
                        for (; ; )
                        {
                            // December rolls over to January of the end year.
                            if (currentMonth.Substring(0, 2) == "12")
                            {
                                currentMonth = "01" + SelectedFY.Substring(5);
                            }
                            else if (currentMonth.Substring(0, 2) == "01" || currentMonth.Substring(0, 2) == "02" || currentMonth.Substring(0, 2) == "03")
                            {
                                // Convert.ToInt16("01") gives 1, plus 1 gives 2, and "D2" pads it
                                // back to "02".
                                int current = Convert.ToInt16(currentMonth.Substring(0, 2)) + 1;
                                currentMonth = current.ToString("D2") + SelectedFY.Substring(5);
                            }
                            else
                            {
                                // Months from April to November stay in the start year.
                                int current = Convert.ToInt16(currentMonth.Substring(0, 2)) + 1;
                                currentMonth = current.ToString("D2") + SelectedFY.Substring(0, 4);
                            }
                            FilingPeriodList.Add(currentMonth);
                            if (currentMonth == toMonth)
                                break;
                        }
                    }
                }

                ProgressControlPanel.progressText = "Fetching CMP-08 Annual Data from DB...";
                // The short await lets the UI show the new progress text before the blocking query
                // below runs.
                await Task.Delay(10);
                // Materialised now, because it is searched in memory once per period to find that
                // period's Cmp08Id.
                List<CMP08> cmp08s = Cmp08DbContext.dbCMP08.Where(x => x.ClientId == FormInfo.TaxPayerID && FilingPeriodList.Contains(x.FilingPeriod) && x.ViewMode == SelectedViewMode).ToList();
                // Left as a query, so it can be composed into the joins below and run on the
                // database together with them.
                IQueryable<CMP08> cmp08list = Cmp08DbContext.dbCMP08.Where(a => a.ClientId == FormInfo.TaxPayerID && FilingPeriodList.Contains(a.FilingPeriod) && a.ViewMode == SelectedViewMode);
                var cmp08idselect = Cmp08DbContext.dbCMP08.Where(x => x.ClientId == FormInfo.TaxPayerID && FilingPeriodList.Contains(x.FilingPeriod) && x.ViewMode == SelectedViewMode).Select(x => new ListCodeIntItem() { Name = x.FilingPeriod, Code = x.Cmp08Id }).ToList();

                #region Table 3 CA
                ProgressControlPanel.progressText = "Fetching Self Assesseed Liability Annual Data...";
                await Task.Delay(10);

                // SelectMany over the header query, filtered on matching Cmp08Id, works as an
                // inner join: only child rows whose header passed the client, period and view-mode
                // filter remain. Nothing runs until ToList is called.
                var table3 = Cmp08DbContext.dbCmp08Table3AmountLiableToPayDetails.SelectMany(a => cmp08list, (a, b) => new { a, b }).Where(x => x.a.Cmp08Id == x.b.Cmp08Id);

                // Keeps only the child row from each joined pair.
                IQueryable<CMP08.Table3AmountLiableToPay> oData = table3.Select(x => x.a);
                #endregion

                #region Table 4
                ProgressControlPanel.progressText = "Fetching Tax Payable and Paid Details Annual Data...";
                await Task.Delay(10);

                var table4 = Cmp08DbContext.dbCmp08Table4TaxPayableAndPaidDetails.SelectMany(a => cmp08list, (a, b) => new { a, b }).Where(x => x.a.Cmp08Id == x.b.Cmp08Id);

                IQueryable<CMP08.Table4TaxPayableAndPaid> Table4 = table4.Select(x => x.a);
                #endregion

                #region Tax Paid
                ProgressControlPanel.progressText = "Fetching Tax Paid Details Annual Data...";
                await Task.Delay(10);

                var taxPaid = Cmp08DbContext.dbCmp08TaxPaidDetails.SelectMany(a => cmp08list, (a, b) => new { a, b }).Where(x => x.a.Cmp08Id == x.b.Cmp08Id);
                IQueryable<CMP08.TaxPaid> taxpaid = taxPaid.Select(x => x.a);
                #endregion
                // The default name combines GSTIN, the selected year and today's date. If the
                // dialog is cancelled, no workbook is opened and control falls through to the
                // progress reset.
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Filter = "Excel Files (*.xlsx)|*.xlsx";
                sfd.RestoreDirectory = true;
                sfd.FileName = string.Format("{0}-{1}- Cmp08_Annual Data {2}", FormInfo.GSTIN, SelectedFY, DateTime.Now.ToString("dd-MM-yyyy"));
                if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    int CMP08ID;
                    ExcelEngine excelEngine = new ExcelEngine();
                    IApplication application = excelEngine.Excel;
                    // The template is opened by a relative path and must hold at least four
                    // worksheets: a header sheet followed by the Table 3, Table 4 and tax paid
                    // sheets.
                    IWorkbook workbook = application.Workbooks.Open("Templates\\CMP-08 Annual Report.xlsx");
                    IWorksheet sheet;

                    sheet = workbook.Worksheets[0];

                    // Header block on the first sheet, column C, rows 5 to 11.
                    sheet.Range["C5"].Text = SelectedFY;
                    sheet.Range["C6"].Text = GSTIN;
                    sheet.Range["C7"].Text = DealerName;
                    sheet.Range["C8"].Text = (DateTime.Now).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                    // Both lookups fall back to an empty string when the taxpayer has no info row.
                    sheet.Range["C9"].Text = this.db.dbTaxPayerInfo.FirstOrDefault(x => x.TPClientId == this.FormInfo.TaxPayerID)?.FileNo ?? "";
                    sheet.Range["C10"].Text = this.db.dbTaxPayerInfo.FirstOrDefault(x => x.TPClientId == this.FormInfo.TaxPayerID)?.EmailId ?? "";
                    sheet.Range["C11"].Text = progressPeriod;
                    int startRow;

                    CMP08ID = 0;
                    // Periods are processed in list order. A period with no CMP-08 header gets ID
                    // 0, so all three detail sheets are skipped for it.
                    foreach (var fp in FilingPeriodList)
                    {
                        #region Table 3 excel
                        CMP08ID = cmp08s?.FirstOrDefault(x => x.FilingPeriod == fp)?.Cmp08Id ?? 0;
                        if (CMP08ID > 0)
                        {
                            // Calling ToList runs the joined query against the database each time
                            // it is checked.
                            if (oData != null && oData.ToList().Count > 0)
                            {
                                // Sheet index 1 receives Table 3, the self-assessed liability
                                // figures.
                                sheet = workbook.Worksheets[1];
                                foreach (var data in oData.ToList().Where(x => x.Cmp08Id == CMP08ID))
                                {
                                    // Each quarter month has a fixed row: "06" is row 7, "09" row
                                    // 8, "12" row 9 and "03" row 10. Any other month code also
                                    // lands on row 7, so in a month-range export those months
                                    // share that row and the last one written remains.
                                    switch (fp.Substring(0, 2))
                                    {
                                        case "06":
                                            startRow = 7;
                                            break;
                                        case "09":
                                            startRow = 8;
                                            break;
                                        case "12":
                                            startRow = 9;
                                            break;
                                        case "03":
                                            startRow = 10;
                                            break;
                                        default:
                                            startRow = 7;
                                            break;
                                    }
                                    // The month code is turned into the month name because
                                    // RetFileStatus.RetPeriod stores names, not codes.
                                    ReturnMonth = SharedLists.MonthList.FirstOrDefault(x => x.Code == fp.Substring(0, 2)).Name;
                                    // Column B shows the filing date as "dd-MMM-yyyy" when a
                                    // status row matches the year and month name; otherwise it is
                                    // left empty.
                                    sheet.Range["B" + startRow].Text = objRetFileStatus.FirstOrDefault(x => x.FY == SelectedFY && x.RetPeriod == ReturnMonth)?.RetDate?.ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture) ?? "";
                                    // Value2 writes numbers as numeric cells, and a missing value
                                    // becomes 0. Several records with the same Cmp08Id overwrite
                                    // the same row, so the last one remains.
                                    sheet.Range["C" + startRow].Value2 = data?.OutSupplyTaxableValue ?? 0;
                                    sheet.Range["D" + startRow].Value2 = data?.OutSupplyCgst ?? 0;
                                    sheet.Range["E" + startRow].Value2 = data?.OutSupplySgst ?? 0;
                                    sheet.Range["F" + startRow].Value2 = data?.InSupplyTaxableValue ?? 0;
                                    sheet.Range["G" + startRow].Value2 = data?.InSupplyIgst ?? 0;
                                    sheet.Range["H" + startRow].Value2 = data?.InSupplyCgst ?? 0;
                                    sheet.Range["I" + startRow].Value2 = data?.InSupplySgst ?? 0;
                                    sheet.Range["J" + startRow].Value2 = data?.InSupplyCess ?? 0;
                                    sheet.Range["P" + startRow].Value2 = data?.InterestIgst ?? 0;
                                    sheet.Range["Q" + startRow].Value2 = data?.InterestCgst ?? 0;
                                    sheet.Range["R" + startRow].Value2 = data?.InterestSgst ?? 0;
                                    sheet.Range["S" + startRow].Value2 = data?.InterestCess ?? 0;
                                }
                            }
                            #endregion

                            #region Table 4 excel
                            // Table 4 goes to sheet index 2, and its quarter rows start one lower,
                            // at 8 to 11.
                            if (Table4 != null && Table4.ToList().Count > 0)
                            {
                                sheet = workbook.Worksheets[2];

                                foreach (var data in Table4.ToList().Where(x => x.Cmp08Id == CMP08ID))
                                {
                                    switch (fp.Substring(0, 2))
                                    {
                                        case "06":
                                            startRow = 8;
                                            break;
                                        case "09":
                                            startRow = 9;
                                            break;
                                        case "12":
                                            startRow = 10;
                                            break;
                                        case "03":
                                            startRow = 11;
                                            break;
                                        default:
                                            startRow = 8;
                                            break;
                                    }
                                    // ReturnMonth is reassigned here as well, so the tax paid
                                    // block below sees the month name set by whichever loop ran
                                    // last.
                                    ReturnMonth = SharedLists.MonthList.FirstOrDefault(x => x.Code == fp.Substring(0, 2)).Name;
                                    sheet.Range["B" + startRow].Text = objRetFileStatus.FirstOrDefault(x => x.FY == SelectedFY && x.RetPeriod == ReturnMonth)?.RetDate?.ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture) ?? "";
                                    // Columns C to F hold the reverse-charge amounts, G to J the
                                    // other reverse-charge amounts, K to R the two
                                    // negative-liability groups, and S to V interest.
                                    sheet.Range["C" + startRow].Value2 = data?.ReverseChargeIgst ?? 0;
                                    sheet.Range["D" + startRow].Value2 = data?.ReverseChargeCgst ?? 0;
                                    sheet.Range["E" + startRow].Value2 = data?.ReverseChargeSgst ?? 0;
                                    sheet.Range["F" + startRow].Value2 = data?.ReverseChargeCess ?? 0;
                                    sheet.Range["G" + startRow].Value2 = data?.OtherReverseChargeIgst ?? 0;
                                    sheet.Range["H" + startRow].Value2 = data?.OtherReverseChargeCgst ?? 0;
                                    sheet.Range["I" + startRow].Value2 = data?.OtherReverseChargeSgst ?? 0;
                                    sheet.Range["J" + startRow].Value2 = data?.OtherReverseChargeCess ?? 0;
                                    sheet.Range["K" + startRow].Value2 = data?.NegativeLiabilitiesReverseChargeIgst ?? 0;
                                    sheet.Range["L" + startRow].Value2 = data?.NegativeLiabilitiesReverseChargeCgst ?? 0;
                                    sheet.Range["M" + startRow].Value2 = data?.NegativeLiabilitiesReverseChargeSgst ?? 0;
                                    sheet.Range["N" + startRow].Value2 = data?.NegativeLiabilitiesReverseChargeCess ?? 0;
                                    sheet.Range["O" + startRow].Value2 = data?.NegativeLiabilitiesOtherReverseChargeIgst ?? 0;
                                    sheet.Range["P" + startRow].Value2 = data?.NegativeLiabilitiesOtherReverseChargeCgst ?? 0;
                                    sheet.Range["Q" + startRow].Value2 = data?.NegativeLiabilitiesOtherReverseChargeSgst ?? 0;
                                    sheet.Range["R" + startRow].Value2 = data?.NegativeLiabilitiesOtherReverseChargeCess ?? 0;
                                    sheet.Range["S" + startRow].Value2 = data?.InterestIgst ?? 0;
                                    sheet.Range["T" + startRow].Value2 = data?.InterestCgst ?? 0;
                                    sheet.Range["U" + startRow].Value2 = data?.InterestSgst ?? 0;
                                    sheet.Range["V" + startRow].Value2 = data?.InterestCess ?? 0;
                                }
                            }
                            #endregion

                            #region Tax Paid Excel
                            // Tax paid rows go to sheet index 3, using the same row numbers as
                            // Table 3.
                            if (taxpaid != null && taxpaid.ToList().Count > 0)
                            {
                                sheet = workbook.Worksheets[3];
                                foreach (var data in taxpaid.ToList().Where(x => x.Cmp08Id == CMP08ID))
                                {
                                    switch (fp.Substring(0, 2))
                                    {
                                        case "06":
                                            startRow = 7;
                                            break;
                                        case "09":
                                            startRow = 8;
                                            break;
                                        case "12":
                                            startRow = 9;
                                            break;
                                        case "03":
                                            startRow = 10;
                                            break;
                                        default:
                                            startRow = 7;
                                            break;
                                    }
                                    // ReturnMonth is not recomputed in this block. It keeps the
                                    // value set by the Table 3 or Table 4 loop for this period, or
                                    // by an earlier period if neither wrote a row, or the initial
                                    // empty string.
                                    sheet.Range["B" + startRow].Text = objRetFileStatus.FirstOrDefault(x => x.FY == SelectedFY && x.RetPeriod == ReturnMonth)?.RetDate?.ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture) ?? "";
                                    sheet.Range["C" + startRow].Text = data?.DebitID ?? "";
                                    // TransactionCode is written as a value, with no null
                                    // fallback.
                                    sheet.Range["D" + startRow].Value2 = data.TransactionCode;
                                    sheet.Range["E" + startRow].Text = data.TransactionDate ?? "";
                                    // Each tax head (IGST, CGST, SGST, cess) takes four columns:
                                    // tax, interest, late fees and total paid by cash.
                                    sheet.Range["F" + startRow].Value2 = data?.IgstTaxPaidByCash ?? 0;
                                    sheet.Range["G" + startRow].Value2 = data?.IgstInterestPaidByCash ?? 0;
                                    sheet.Range["H" + startRow].Value2 = data?.IgstLateFeesPaidByCash ?? 0;
                                    sheet.Range["I" + startRow].Value2 = data?.IgstTotalPaidByCash ?? 0;
                                    sheet.Range["J" + startRow].Value2 = data?.CgstTaxPaidByCash ?? 0;
                                    sheet.Range["K" + startRow].Value2 = data?.CgstInterestPaidByCash ?? 0;
                                    sheet.Range["L" + startRow].Value2 = data?.CgstLateFeesPaidByCash ?? 0;
                                    sheet.Range["M" + startRow].Value2 = data?.CgstTotalPaidByCash ?? 0;
                                    sheet.Range["N" + startRow].Value2 = data?.SgstTaxPaidByCash ?? 0;
                                    sheet.Range["O" + startRow].Value2 = data?.SgstInterestPaidByCash ?? 0;
                                    sheet.Range["P" + startRow].Value2 = data?.SgstLateFeesPaidByCash ?? 0;
                                    sheet.Range["Q" + startRow].Value2 = data?.SgstTotalPaidByCash ?? 0;
                                    sheet.Range["R" + startRow].Value2 = data?.CessTaxPaidByCash ?? 0;
                                    sheet.Range["S" + startRow].Value2 = data?.CessInterestPaidByCash ?? 0;
                                    sheet.Range["T" + startRow].Value2 = data?.CessLateFeesPaidByCash ?? 0;
                                    sheet.Range["U" + startRow].Value2 = data?.CessTotalPaidByCash ?? 0;


                                }
                            }
                            #endregion
                        }
                    }

                    // The workbook is saved only after all periods are written, and it is closed
                    // before the success message is shown.
                    await Task.Delay(10);
                    workbook.SaveAs(sfd.FileName);
                    workbook.Close();
                    workbook = null;
                    System.Windows.MessageBox.Show("Export to Excel Successful");
                }


            }
            catch (Exception ex)
            {
                // Failures from queries, file access or workbook handling are logged with the
                // progress panel and not rethrown, so the reset below still runs.
                Logger.DBError(ex, this.ProgressControlPanel);
            }
            // Clears the busy state after the export finishes, the dialog is cancelled, or an
            // exception is caught.
            this.ProgressControlPanel.inProgress = false;
            this.ProgressControlPanel.progressText = "";
        }
    }

}
