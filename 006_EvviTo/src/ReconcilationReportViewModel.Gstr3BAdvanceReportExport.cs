/*
 * Builds a multi-sheet Excel report of GSTR-3B figures for one taxpayer over a range of monthly
 * filing periods in the selected financial year. The range becomes a list of MMyyyy period codes,
 * either the whole year or the span between two chosen months. The code then loads the stored
 * returns for those periods, and the filing dates of returns that carry an acknowledgement number.
 * It opens a workbook template and fills seven sheets, one period per row or block. The user picks
 * the save path, and the progress panel is raised at the start and lowered at the end, including
 * after an exception.
 */
using Syncfusion.DocIO.DLS;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using Caliburn.Micro;
using MySql.Data.MySqlClient;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using NLog;
using RestSharp;
using System.Globalization;
using Syncfusion.XlsIO;
using EvviTo;
using EvviTo.Controls;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;

namespace EvviTo
{
    public partial class ReconcilationReportViewModel : Workspace
    {
        public async void AnnualGSTR3BDataAdvanceReportExportToExcel()
        {
            // Raises the busy flag and clears the progress texts before any work starts, so the
            // panel does not show messages left over from an earlier action.
            ProgressControlPanel.inProgress = true;
            ProgressControlPanel.dbLastAction = "";
            ProgressControlPanel.progressText = "";
            ProgressControlPanel.apiLastAction = "";
            // Carries the period label written to the header sheet, e.g. "Apr To Mar" for a full
            // year or "Nov To Feb" for a chosen span.
            string QuarterPeriod = "";
            try
            {
                Logger.Info("Start AnnualGSTR3BDataAdvanceReportExportToExcel");
                // A fresh context is built on each call, using the connection string that belongs
                // to the selected financial year, so the GSTR-3B data comes from that year's
                // store.
                Gstr3bContext = new GSTR3BContext(Shared.GetCnStrFor(SelectedFY));

                // Holds period codes as MMyyyy strings in calendar order within the financial
                // year; every sheet loop below walks this list and places rows in the same order.
                List<string> FilingPeriodList = null;
                // A month code of "00" in either the From or the To selection means the whole
                // year, so the chosen range is ignored.
                if (Month == "00" || ToMonth == "00")
                {
                    // For 2017-2018 the list starts at July and holds nine periods; any other year
                    // holds all twelve from April to March.
                    if (SelectedFY == "2017-2018")
                    {
                        // The first four characters of the FY string give the starting calendar
                        // year (Apr-Dec) and characters 5-8 give the following year (Jan-Mar),
                        // e.g. "2019-2020" yields "072019" ... "122019", "012020" ... "032020".
                        FilingPeriodList = new[] {
                            $"07{SelectedFY.Substring(0,4)}",
                            $"08{SelectedFY.Substring(0,4)}",
                            $"09{SelectedFY.Substring(0,4)}",
                            $"10{SelectedFY.Substring(0,4)}",
                            $"11{SelectedFY.Substring(0,4)}",
                            $"12{SelectedFY.Substring(0,4)}",
                            $"01{SelectedFY.Substring(5,4)}",
                            $"02{SelectedFY.Substring(5,4)}",
                            $"03{SelectedFY.Substring(5,4)}"
                        }.ToList();

                        QuarterPeriod = "Jul To Mar";

                    }
                    else
                    {
                        FilingPeriodList = new[] {
                            $"04{SelectedFY.Substring(0,4)}",
                            $"05{SelectedFY.Substring(0,4)}",
                            $"06{SelectedFY.Substring(0,4)}",
                            $"07{SelectedFY.Substring(0,4)}",
                            $"08{SelectedFY.Substring(0,4)}",
                            $"09{SelectedFY.Substring(0,4)}",
                            $"10{SelectedFY.Substring(0,4)}",
                            $"11{SelectedFY.Substring(0,4)}",
                            $"12{SelectedFY.Substring(0,4)}",
                            $"01{SelectedFY.Substring(5,4)}",
                            $"02{SelectedFY.Substring(5,4)}",
                            $"03{SelectedFY.Substring(5,4)}"
                        }.ToList();

                        QuarterPeriod = "Apr To Mar";
                    }

                }
                else
                {
                    // Converts each month code into a filing period for the selected FY; the
                    // ParseExact calls below expect the result as MMyyyy, prefixed with day "01".
                    var formPeriod = Shared.GetReturnFilingPeriod(Month, SelectedFY);
                    var toPeriod = Shared.GetReturnFilingPeriod(ToMonth, SelectedFY);

                    // en-US culture with an exact "ddMMyyyy" pattern makes the parse independent
                    // of the machine's date settings; a period string of any other shape throws
                    // and lands in the catch block.
                    DateTime selFrom = DateTime.ParseExact("01" + formPeriod, "ddMMyyyy", new CultureInfo("en-US"));
                    DateTime selTo = DateTime.ParseExact("01" + toPeriod, "ddMMyyyy", new CultureInfo("en-US"));

                    // Uses invariant three-letter month names, so a November-to-February choice
                    // gives "Nov To Feb".
                    QuarterPeriod = selFrom.ToString("MMM", CultureInfo.InvariantCulture) + " To " + selTo.ToString("MMM", CultureInfo.InvariantCulture);

                    // Rejects a From month that falls after the To month. Because the dates carry
                    // real years, January of the second year correctly counts as later than
                    // December of the first.
                    if (selFrom > selTo)
                    {
                        System.Windows.MessageBox.Show("From period must be before To Period");
                        // The early return skips the reset at the end of the method, so the busy
                        // flag has to be cleared here.
                        ProgressControlPanel.inProgress = false;
                        return;

                    }

                    string FromPeriod = formPeriod;

                    // The list always begins with the From period; when From equals To it holds
                    // only that one entry.
                    FilingPeriodList = new List<string>();
                    FilingPeriodList.Add(FromPeriod);
                    if (selFrom != selTo)
                    {
                        // Steps one month at a time until it reaches toPeriod, adding each step.
                        // Trace for FY "2023-2024" from "112023" to "022024": "122023", then "12"
                        // rolls to "012024", then "022024" matches and stops, giving four periods.
                        do
                        {
                            // December is the year boundary: the next period is January with the
                            // second year of the FY string (characters from index 5).
                            if (FromPeriod.Substring(0, 2) == "12")
                            {
                                FromPeriod = "01" + SelectedFY.Substring(5);
                            }
                            else if (FromPeriod.Substring(0, 2) == "01" || FromPeriod.Substring(0, 2) == "02" || FromPeriod.Substring(0, 2) == "03")
                            {
                                var x = Convert.ToInt16(FromPeriod.Substring(0, 2)) + 1;
                                FromPeriod = x.ToString("D2") + SelectedFY.Substring(5);
                            }
                            else
                            {
                                // April to November belong to the first calendar year, so the
                                // incremented month is paired with the first four characters of
                                // the FY string.
                                var x = Convert.ToInt16(FromPeriod.Substring(0, 2)) + 1;
                                FromPeriod = x.ToString("D2") + SelectedFY.Substring(0, 4);

                            }
                            FilingPeriodList.Add(FromPeriod);

                        } while (FromPeriod != toPeriod);
                    }


                }


                // Full month name for the current period; it is the key used to match filing
                // records by RetPeriod.
                var ReturnMonth = "";

                db = new MainContext();

                // Only GSTR-3B returns of this taxpayer and FY that have a non-empty
                // acknowledgement number are loaded; each sheet looks up a row's filing date from
                // this list.
                var retFileStatus = db.dbRetFileStatus.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.FY == SelectedFY && x.FormNo == "GSTR-3B" && !string.IsNullOrEmpty(x.AckNo)).ToList();

                // The short delay hands control back to the UI so the new progress text can be
                // shown before the database reads run.
                ProgressControlPanel.progressText = "Fetching GSTR-3B Annual Data from DB...";
                await Task.Delay(10);

                // nilhsndet is materialized at once, while Gstr3BData on the next line stays a
                // query; each cell below turns that query into a list and takes the first row
                // whose FilingPeriod equals the current period.
                var nilhsndet = Gstr3bContext.dbGstr3B.Where(x => x.ClientId == FormInfo.TaxPayerID && FilingPeriodList.Contains(x.FilingPeriod) && x.ViewMode == SelectedViewMode).ToList();
                var Gstr3BData = Gstr3bContext.dbGstr3B.Where(a => a.ClientId == FormInfo.TaxPayerID && FilingPeriodList.Contains(a.FilingPeriod) && a.ViewMode == SelectedViewMode);
                var SaveDialogBox = new SaveFileDialog();
                SaveDialogBox.Filter = "Excel Files (*.xlsx)|*.xlsx";
                SaveDialogBox.RestoreDirectory = true;
                // The default file name combines the GSTIN, the FY and today's date; nothing is
                // built or written unless the dialog returns OK.
                SaveDialogBox.FileName = String.Format("{0}-{1}- GSTR3B_Annual Data {2}", FormInfo.GSTIN, SelectedFY, DateTime.Now.ToString("dd-MM-yyyy"));
                if (SaveDialogBox.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    ExcelEngine excelEngine = new ExcelEngine();
                    IApplication application = excelEngine.Excel;

                    // The template is opened by a relative path, so it resolves against the
                    // process's working directory. The sheet indexes 0 to 6 used below must match
                    // the template's sheet order.
                    IWorkbook workbook = excelEngine.Excel.Workbooks.Open($"Templates\\GSTR-3B Annual Report.xlsx");

                    var worksheet = workbook.Worksheets[0];
                    // The header sheet gets the FY, GSTIN, dealer name, today's date, the
                    // taxpayer's file number and email (blank when no taxpayer row is found) and
                    // the period label.
                    worksheet.Range["C5"].Text = SelectedFY;
                    worksheet.Range["C6"].Text = GSTIN;
                    worksheet.Range["C7"].Text = DealerName;
                    worksheet.Range["C8"].Text = DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                    worksheet.Range["C9"].Text = db.dbTaxPayerInfo.FirstOrDefault(x => x.TPClientId == FormInfo.TaxPayerID)?.FileNo ?? "";
                    worksheet.Range["C10"].Text = db.dbTaxPayerInfo.FirstOrDefault(x => x.TPClientId == FormInfo.TaxPayerID)?.EmailId ?? "";
                    worksheet.Range["C11"].Text = QuarterPeriod;

                    // l and ll are row cursors for the two tables on the second sheet: the first
                    // table starts at row 7 and the second at row 23, and both advance one row per
                    // period.
                    int l = 7;
                    int ll = 23;


                    worksheet = workbook.Worksheets[1];
                    // Each period fills one row of each table. A period with no stored return
                    // still gets its row, with 0 in every amount column, because of the "?? 0"
                    // before each conversion.
                    foreach (var item in FilingPeriodList)
                    {
                        // The two-digit month code is mapped to its name through the shared month
                        // list, so that it can be compared with RetPeriod in the filing records;
                        // an unknown code gives "" and so no filing date.
                        ReturnMonth = SharedLists.MonthList.FirstOrDefault(x => x.Code == item.Substring(0, 2))?.Name ?? "";

                        // The filing date is left blank when no filed return matches this period,
                        // FY and month.
                        worksheet.Range[$"B{l}"].Text = retFileStatus?.FirstOrDefault(x => x.FY == SelectedFY && x.FormNo == "GSTR-3B" && x.RetPeriod == ReturnMonth)?.RetDate == null ? "" : ((DateTime)retFileStatus?.FirstOrDefault(x => x.FY == SelectedFY && x.FormNo == "GSTR-3B" && x.RetPeriod == ReturnMonth)?.RetDate).ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture);
                        // Columns C to Q of the first table take the outward, zero-rated, nil,
                        // inward, reverse-charge and non-GST amounts from the period's return,
                        // each converted to double for the cell.
                        worksheet.Range[$"C{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.OutTaxableValue ?? 0);
                        worksheet.Range[$"D{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.OutIGSTAmt ?? 0);
                        worksheet.Range[$"E{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.OutCGSTAmt ?? 0);
                        worksheet.Range[$"F{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.OutSGSTAmt ?? 0);
                        worksheet.Range[$"G{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.OutInvCessAmt ?? 0);
                        worksheet.Range[$"H{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.ZeroTaxableValue ?? 0);
                        worksheet.Range[$"I{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.ZeroIGSTAmt ?? 0);
                        worksheet.Range[$"J{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.ZeroInvCessAmt ?? 0);
                        worksheet.Range[$"K{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.NilTaxableValue ?? 0);
                        worksheet.Range[$"L{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.InTaxableValue ?? 0);
                        worksheet.Range[$"M{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.InIGSTAmt ?? 0);
                        worksheet.Range[$"N{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.InCGSTAmt ?? 0);
                        worksheet.Range[$"O{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.InSGSTAmt ?? 0);
                        worksheet.Range[$"P{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.InInvCessAmt ?? 0);
                        worksheet.Range[$"Q{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.NonGstOutTaxableValue ?? 0);

                        // The second table repeats the filing date and takes the e-commerce supply
                        // amounts in columns C to H.
                        worksheet.Range[$"B{ll}"].Text = retFileStatus?.FirstOrDefault(x => x.FY == SelectedFY && x.FormNo == "GSTR-3B" && x.RetPeriod == ReturnMonth)?.RetDate == null ? "" : ((DateTime)retFileStatus?.FirstOrDefault(x => x.FY == SelectedFY && x.FormNo == "GSTR-3B" && x.RetPeriod == ReturnMonth)?.RetDate).ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture);
                        worksheet.Range[$"C{ll}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.EcomSuppliesTaxableValue ?? 0);
                        worksheet.Range[$"D{ll}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.EcomSuppliesIgstAmt ?? 0);
                        worksheet.Range[$"E{ll}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.EcomSuppliesCgstAmt ?? 0);
                        worksheet.Range[$"F{ll}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.EcomSuppliesSgstAmt ?? 0);
                        worksheet.Range[$"G{ll}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.EcomSuppliesCessAmt ?? 0);
                        worksheet.Range[$"H{ll}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.EcomSuppliesMadeByRegPersonTaxableValue ?? 0);

                        l++;
                        ll++;
                    }

                    // The third sheet starts again at row 7 and reads each period's return
                    // directly from the context, because it needs the InterUnregisteredDetails
                    // collection.
                    l = 7;
                    worksheet = workbook.Worksheets[2];

                    var Gstr3bID = 0;
                    foreach (var item in FilingPeriodList)
                    {
                        var gstr3Bdata = Gstr3bContext.dbGstr3B.FirstOrDefault(x => x.ClientId == FormInfo.TaxPayerID && x.FilingPeriod == item && x.ViewMode == SelectedViewMode);

                        // Unlike the other sheets, this lookup has no "?? """ fallback.
                        ReturnMonth = SharedLists.MonthList.FirstOrDefault(x => x.Code == item.Substring(0, 2)).Name;
                        Gstr3bID = nilhsndet?.FirstOrDefault(x => x.FilingPeriod == item)?.Gstr3BId ?? 0;

                        // Cells are written only when the period has a return with at least one
                        // inter-state unregistered detail; the row counter still advances, so row
                        // N always stands for the Nth period in the list.
                        if (gstr3Bdata != null)
                        {
                            if (gstr3Bdata.InterUnregisteredDetails != null && gstr3Bdata.InterUnregisteredDetails.Count > 0)
                            {
                                worksheet.Range[$"B{l}"].Text = retFileStatus?.FirstOrDefault(x => x.FY == SelectedFY && x.FormNo == "GSTR-3B" && x.RetPeriod == ReturnMonth)?.RetDate == null ? "" : ((DateTime)retFileStatus?.FirstOrDefault(x => x.FY == SelectedFY && x.FormNo == "GSTR-3B" && x.RetPeriod == ReturnMonth)?.RetDate).ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture);
                                // These values are split by the row's Type: unregistered persons
                                // (UR), composition taxable persons (COM) and UIN holders (P).
                                worksheet.Range[$"C{l}"].Value2 = Convert.ToDouble(gstr3Bdata?.InterUnregisteredDetails?.Where(x => x.Type == "UR")?.Sum(x => x.TaxableValue) ?? 0);
                                var p1 = Convert.ToDouble(gstr3Bdata?.InterUnregisteredDetails?.Where(x => x.Type == "COM")?.Sum(x => x.TaxableValue) ?? 0);
                                // Each column is a sum over the detail rows of one Type, e.g. two
                                // "UR" rows with IGST 180 and 90 put 270 in column D; a Type with
                                // no rows sums to 0.
                                worksheet.Range[$"D{l}"].Value2 = Convert.ToDouble(gstr3Bdata?.InterUnregisteredDetails?.Where(x => x.Type == "UR")?.Sum(x => x.IGSTAmt) ?? 0);
                                worksheet.Range[$"E{l}"].Value2 = Convert.ToDouble(gstr3Bdata?.InterUnregisteredDetails?.Where(x => x.Type == "COM")?.Sum(x => x.TaxableValue) ?? 0);
                                worksheet.Range[$"F{l}"].Value2 = Convert.ToDouble(gstr3Bdata?.InterUnregisteredDetails?.Where(x => x.Type == "COM")?.Sum(x => x.IGSTAmt) ?? 0);
                                worksheet.Range[$"G{l}"].Value2 = Convert.ToDouble(gstr3Bdata?.InterUnregisteredDetails?.Where(x => x.Type == "P")?.Sum(x => x.TaxableValue) ?? 0);
                                worksheet.Range[$"H{l}"].Value2 = Convert.ToDouble(gstr3Bdata?.InterUnregisteredDetails?.Where(x => x.Type == "P")?.Sum(x => x.IGSTAmt) ?? 0);
                            }
                        }

                        l++;
                    }
                    // The fourth sheet's data starts one row lower, at row 8.
                    l = 8;
                    worksheet = workbook.Worksheets[3];

                    foreach (var item in FilingPeriodList)
                    {
                        ReturnMonth = SharedLists.MonthList.FirstOrDefault(x => x.Code == item.Substring(0, 2)).Name;
                        worksheet.Range[$"B{l}"].Text = retFileStatus?.FirstOrDefault(x => x.FY == SelectedFY && x.FormNo == "GSTR-3B" && x.RetPeriod == ReturnMonth)?.RetDate == null ? "" : ((DateTime)retFileStatus?.FirstOrDefault(x => x.FY == SelectedFY && x.FormNo == "GSTR-3B" && x.RetPeriod == ReturnMonth)?.RetDate).ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture);
                        // Columns C to R hold import, reverse-charge, ISD and other ITC amounts; S
                        // to V are not written here, and W to AP hold the reversals, net ITC and
                        // ineligible ITC amounts.
                        worksheet.Range[$"C{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.IMPGIGSTAmt ?? 0);
                        worksheet.Range[$"D{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.IMPGInvCessAmt ?? 0);
                        worksheet.Range[$"E{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.IMPSIGSTAmt ?? 0);
                        worksheet.Range[$"F{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.IMPSInvCessAmt ?? 0);
                        worksheet.Range[$"G{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.ISRCIGSTAmt ?? 0);
                        worksheet.Range[$"H{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.ISRCCGSTAmt ?? 0);
                        worksheet.Range[$"I{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.ISRCSGSTAmt ?? 0);
                        worksheet.Range[$"J{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.ISRCInvCessAmt ?? 0);
                        worksheet.Range[$"K{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.ISDIGSTAmt ?? 0);
                        worksheet.Range[$"L{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.ISDCGSTAmt ?? 0);
                        worksheet.Range[$"M{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.ISDSGSTAmt ?? 0);
                        worksheet.Range[$"N{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.ISDInvCessAmt ?? 0);
                        worksheet.Range[$"O{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.OtherIGSTAmt ?? 0);
                        worksheet.Range[$"P{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.OtherCGSTAmt ?? 0);
                        worksheet.Range[$"Q{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.OtherSGSTAmt ?? 0);
                        worksheet.Range[$"R{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.OtherInvCessAmt ?? 0);

                        worksheet.Range[$"W{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.RuleIGSTAmt ?? 0);
                        worksheet.Range[$"X{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.RuleCGSTAmt ?? 0);
                        worksheet.Range[$"Y{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.RuleSGSTAmt ?? 0);
                        worksheet.Range[$"Z{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.RuleInvCessAmt ?? 0);
                        worksheet.Range[$"AA{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.OtherRevIGSTAmt ?? 0);
                        worksheet.Range[$"AB{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.OtherRevCGSTAmt ?? 0);
                        worksheet.Range[$"AC{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.OtherRevSGSTAmt ?? 0);
                        worksheet.Range[$"AD{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.OtherRevInvCessAmt ?? 0);
                        worksheet.Range[$"AE{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.NetIGSTAmt ?? 0);
                        worksheet.Range[$"AF{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.NetCGSTAmt ?? 0);
                        worksheet.Range[$"AG{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.NetSGSTAmt ?? 0);
                        worksheet.Range[$"AH{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.NetInvCessAmt ?? 0);
                        worksheet.Range[$"AI{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.InelgibileIGSTAmt ?? 0);
                        worksheet.Range[$"AJ{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.InelgibileCGSTAmt ?? 0);
                        worksheet.Range[$"AK{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.InelgibileSGSTAmt ?? 0);
                        worksheet.Range[$"AL{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.InelgibileInvCessAmt ?? 0);
                        worksheet.Range[$"AM{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.InelgOthIGSTAmt ?? 0);
                        worksheet.Range[$"AN{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.InelgOthCGSTAmt ?? 0);
                        worksheet.Range[$"AO{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.InelgOthSGSTAmt ?? 0);
                        worksheet.Range[$"AP{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.InelgOthInvCessAmt ?? 0);

                        l++;
                    }
                    // The fifth sheet (row 7 onward) takes the inter- and intra-state GST and
                    // non-GST inward supply values.
                    l = 7;
                    worksheet = workbook.Worksheets[4];

                    foreach (var item in FilingPeriodList)
                    {
                        ReturnMonth = SharedLists.MonthList.FirstOrDefault(x => x.Code == item.Substring(0, 2))?.Name ?? "";
                        worksheet.Range[$"B{l}"].Text = retFileStatus?.FirstOrDefault(x => x.FY == SelectedFY && x.FormNo == "GSTR-3B" && x.RetPeriod == ReturnMonth)?.RetDate == null ? "" : ((DateTime)retFileStatus?.FirstOrDefault(x => x.FY == SelectedFY && x.FormNo == "GSTR-3B" && x.RetPeriod == ReturnMonth)?.RetDate).ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture);
                        worksheet.Range[$"C{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.GSTInter ?? 0);
                        worksheet.Range[$"D{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.GSTIntra ?? 0);
                        worksheet.Range[$"E{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.NonGSTInter ?? 0);
                        worksheet.Range[$"F{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.NonGSTIntra ?? 0);

                        l++;
                    }
                    // The sixth sheet (row 7 onward) takes the interest amounts per tax head.
                    l = 7;
                    worksheet = workbook.Worksheets[5];

                    foreach (var item in FilingPeriodList)
                    {
                        ReturnMonth = SharedLists.MonthList.FirstOrDefault(x => x.Code == item.Substring(0, 2))?.Name ?? "";
                        worksheet.Range[$"B{l}"].Text = retFileStatus?.FirstOrDefault(x => x.FY == SelectedFY && x.FormNo == "GSTR-3B" && x.RetPeriod == ReturnMonth)?.RetDate == null ? "" : ((DateTime)retFileStatus?.FirstOrDefault(x => x.FY == SelectedFY && x.FormNo == "GSTR-3B" && x.RetPeriod == ReturnMonth)?.RetDate).ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture);

                        worksheet.Range[$"C{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.InterestIGSTAmt ?? 0);
                        worksheet.Range[$"D{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.InterestCGSTAmt ?? 0);
                        worksheet.Range[$"E{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.InterestSGSTAmt ?? 0);
                        worksheet.Range[$"F{l}"].Value2 = Convert.ToDouble(Gstr3BData?.ToList()?.FirstOrDefault(x => x.FilingPeriod == item)?.InterestInvCessAmt ?? 0);

                        l++;
                    }

                    // The seventh sheet lays out a fixed four-row block per calendar month, so the
                    // start row comes from the month code and not from the position in the list.
                    l = 8;
                    worksheet = workbook.Worksheets[6];

                    foreach (var item in FilingPeriodList)
                    {
                        var gstr3bData = Gstr3bContext.dbGstr3B.FirstOrDefault(x => x.ClientId == FormInfo.TaxPayerID && x.FilingPeriod == item && x.ViewMode == SelectedViewMode);
                        // April starts at row 8 and every later month adds 4, through March at row
                        // 52; e.g. "09" gives row 28, with rows 28-31 holding the IGST, CGST, SGST
                        // and Cess lines.
                        switch (item.Substring(0, 2))
                        {
                            case "04":
                                l = 8;
                                break;
                            case "05":
                                l = 12;
                                break;
                            case "06":
                                l = 16;
                                break;
                            case "07":
                                l = 20;
                                break;
                            case "08":
                                l = 24;
                                break;
                            case "09":
                                l = 28;
                                break;
                            case "10":
                                l = 32;
                                break;
                            case "11":
                                l = 36;
                                break;
                            case "12":
                                l = 40;
                                break;
                            case "01":
                                l = 44;
                                break;
                            case "02":
                                l = 48;
                                break;
                            case "03":
                                l = 52;
                                break;
                        }

                        ReturnMonth = SharedLists.MonthList.FirstOrDefault(x => x.Code == item.Substring(0, 2))?.Name ?? "";
                        // The filing date goes into the first row of the month's block even when
                        // the period has no offset-liability data.
                        worksheet.Range[$"B{l}"].Text = retFileStatus?.FirstOrDefault(x => x.FY == SelectedFY && x.FormNo == "GSTR-3B" && x.RetPeriod == ReturnMonth)?.RetDate == null ? "" : ((DateTime)retFileStatus?.FirstOrDefault(x => x.FY == SelectedFY && x.FormNo == "GSTR-3B" && x.RetPeriod == ReturnMonth)?.RetDate).ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture);

                        if (gstr3bData != null)
                        {
                            if (gstr3bData.OffsetLiability != null && gstr3bData.OffsetLiability.Count > 0)
                            {
                                // IGST collects the offset rows described as "OTHER THAN REVERSE
                                // CHARGE [Already Paid Details]", and CGST collects the two
                                // reverse-charge descriptions; both lists then feed all four tax
                                // rows of the block.
                                var IGST = gstr3bData?.OffsetLiability?.Where(x => x.Description == "OTHER THAN REVERSE CHARGE [Already Paid Details]").ToList();
                                var CGST = gstr3bData?.OffsetLiability?.Where(x => x.Description == "REVERSE CHARGE [Already Paid Details]" || x.Description == "REVERSE CHARGE and Supplies made u/s 9(5)[Already Paid Details]").ToList();

                                //GSTR 3B IGST Utilized START
                                if (IGST != null)
                                {
                                    worksheet.Range[$"D{l}"].Value2 = Math.Round(Convert.ToDouble((IGST.Sum(x => x.IgstUtilizeItcIgst ?? 0) + IGST.Sum(x => x.IgstUtilizeItcCgst ?? 0)) + IGST.Sum(x => x.IgstUtilizeItcSgst ?? 0) + IGST.Sum(x => x.IgstUtilizeCashIgst ?? 0)), 2);
                                    worksheet.Range[$"E{l}"].Value2 = Math.Round(Convert.ToDouble(IGST.Sum(x => x.IgstUtilizeItcIgst ?? 0)), 2);
                                    worksheet.Range[$"F{l}"].Value2 = Math.Round(Convert.ToDouble(IGST.Sum(x => x.IgstUtilizeItcCgst ?? 0)), 2);
                                    worksheet.Range[$"G{l}"].Value2 = Math.Round(Convert.ToDouble(IGST.Sum(x => x.IgstUtilizeItcSgst ?? 0)), 2);
                                    worksheet.Range[$"I{l}"].Value2 = Math.Round(Convert.ToDouble(IGST.Sum(x => x.IgstUtilizeCashIgst ?? 0)), 2);
                                    worksheet.Range[$"J{l}"].Value2 = Math.Round(Convert.ToDouble(IGST.Sum(x => x.IgstUtilizeCashInterest ?? 0)), 2);
                                }
                                if (CGST != null)
                                {
                                    // The reverse-charge rows supply only the cash IGST amount for
                                    // columns L and M.
                                    worksheet.Range[$"L{l}"].Value2 = Math.Round(Convert.ToDouble(CGST.Sum(x => x.IgstUtilizeCashIgst ?? 0)), 2);
                                    worksheet.Range[$"M{l}"].Value2 = Math.Round(Convert.ToDouble(CGST.Sum(x => x.IgstUtilizeCashIgst ?? 0)), 2);
                                }
                                // Moves to the block's second row; the CGST, SGST and Cess
                                // sections each write one row lower than the one before.
                                l++;
                                //GSTR 3B IGST Utilized END

                                //GSTR 3B CGST Utilized START
                                if (IGST != null)
                                {
                                    // The CGST total adds ITC from IGST and CGST plus cash; SGST
                                    // credit is not part of this sum, so column G is left empty on
                                    // this row.
                                    worksheet.Range[$"D{l}"].Value2 = Math.Round(Convert.ToDouble(IGST.Sum(x => x.CgstUtilizeItcIgst ?? 0) + IGST.Sum(x => x.CgstUtilizeItcCgst ?? 0) + IGST.Sum(x => x.CgstUtilizeCashCgst ?? 0)), 2);
                                    worksheet.Range[$"E{l}"].Value2 = Math.Round(Convert.ToDouble(IGST.Sum(x => x.CgstUtilizeItcIgst ?? 0)), 2);
                                    worksheet.Range[$"F{l}"].Value2 = Math.Round(Convert.ToDouble(IGST.Sum(x => x.CgstUtilizeItcCgst ?? 0)), 2);
                                    worksheet.Range[$"I{l}"].Value2 = Math.Round(Convert.ToDouble(IGST.Sum(x => x.CgstUtilizeCashCgst ?? 0)), 2);
                                    worksheet.Range[$"J{l}"].Value2 = Math.Round(Convert.ToDouble(IGST.Sum(x => x.CgstUtilizeCashInterest ?? 0)), 2);
                                    worksheet.Range[$"K{l}"].Value2 = Math.Round(Convert.ToDouble(IGST.Sum(x => x.CgstUtilizeCashFee ?? 0)), 2);
                                }
                                if (CGST != null)
                                {
                                    worksheet.Range[$"L{l}"].Value2 = Math.Round(Convert.ToDouble(CGST.Sum(x => x.CgstUtilizeCashCgst ?? 0)), 2);
                                    worksheet.Range[$"M{l}"].Value2 = Math.Round(Convert.ToDouble(CGST.Sum(x => x.CgstUtilizeCashCgst ?? 0)), 2);
                                }
                                l++;
                                //GSTR 3B CGST Utilized END

                                //GSTR 3B SGST Utilized START
                                if (IGST != null)
                                {
                                    // The SGST total adds ITC from IGST and SGST plus cash; column
                                    // F is left empty on this row because CGST credit is not used
                                    // here.
                                    worksheet.Range[$"D{l}"].Value2 = Math.Round(Convert.ToDouble(IGST.Sum(x => x.SgstUtilizeItcIgst ?? 0) + IGST.Sum(x => x.SgstUtilizeItcSgst ?? 0) + IGST.Sum(x => x.SgstUtilizeCashSgst ?? 0)), 2);
                                    worksheet.Range[$"E{l}"].Value2 = Math.Round(Convert.ToDouble(IGST.Sum(x => x.SgstUtilizeItcIgst ?? 0)), 2);
                                    worksheet.Range[$"G{l}"].Value2 = Math.Round(Convert.ToDouble(IGST.Sum(x => x.SgstUtilizeItcSgst ?? 0)), 2);
                                    worksheet.Range[$"I{l}"].Value2 = Math.Round(Convert.ToDouble(IGST.Sum(x => x.SgstUtilizeCashSgst ?? 0)), 2);
                                    worksheet.Range[$"J{l}"].Value2 = Math.Round(Convert.ToDouble(IGST.Sum(x => x.SgstUtilizeCashInterest ?? 0)), 2);
                                    worksheet.Range[$"K{l}"].Value2 = Math.Round(Convert.ToDouble(IGST.Sum(x => x.SgstUtilizeCashFee ?? 0)), 2);
                                }
                                if (CGST != null)
                                {
                                    worksheet.Range[$"L{l}"].Value2 = Math.Round(Convert.ToDouble(CGST.Sum(x => x.SgstUtilizeCashSgst ?? 0)), 2);
                                    worksheet.Range[$"M{l}"].Value2 = Math.Round(Convert.ToDouble(CGST.Sum(x => x.SgstUtilizeCashSgst ?? 0)), 2);
                                }
                                l++;
                                //SGST Utilized END

                                // Cess Utilized START
                                if (IGST != null)
                                {

                                    // The Cess total is cess ITC plus cess cash, with the ITC part
                                    // in column H instead of E to G, since cess uses only its own
                                    // credit.
                                    worksheet.Range[$"D{l}"].Value2 = Math.Round(Convert.ToDouble(IGST.Sum(x => x.CessUtilizeItcCess ?? 0) + IGST.Sum(x => x.CessUtilizeCashCess ?? 0)), 2);
                                    worksheet.Range[$"H{l}"].Value2 = Math.Round(Convert.ToDouble(IGST.Sum(x => x.CessUtilizeItcCess ?? 0)), 2);
                                    worksheet.Range[$"I{l}"].Value2 = Math.Round(Convert.ToDouble(IGST.Sum(x => x.CessUtilizeCashCess ?? 0)), 2);
                                    worksheet.Range[$"J{l}"].Value2 = Math.Round(Convert.ToDouble(IGST.Sum(x => x.CessUtilizeCashInterest ?? 0)), 2);
                                }
                                if (CGST != null)
                                {
                                    worksheet.Range[$"L{l}"].Value2 = Math.Round(Convert.ToDouble(CGST.Sum(x => x.CessUtilizeCashCess ?? 0)), 2);
                                    worksheet.Range[$"M{l}"].Value2 = Math.Round(Convert.ToDouble(CGST.Sum(x => x.CessUtilizeCashCess ?? 0)), 2);
                                }
                                // Cess Utilized END
                            }
                        }

                    }

                    // Yields once more before the blocking save, then writes the workbook to the
                    // chosen path and closes it before telling the user where it went.
                    await Task.Delay(10);
                    workbook.SaveAs(SaveDialogBox.FileName);
                    workbook.Close();
                    System.Windows.MessageBox.Show($"Report Saved at {SaveDialogBox.FileName}");
                    workbook = null;

                }
                // Reached whether or not the dialog was confirmed; the references are dropped
                // before the progress panel is reset.
                retFileStatus = null;
                SaveDialogBox = null;


            }
            catch (Exception ex)
            {
                // Any failure, from period parsing to the template or the save, is logged through
                // the progress panel's logger instead of being rethrown, and the panel reset below
                // still runs.
                Logger.DBError(ex, ProgressControlPanel);
            }
            // Runs on the normal path and after a caught exception, so the busy state is cleared
            // unless the early return for a bad range has already done so.
            ProgressControlPanel.inProgress = false;
            ProgressControlPanel.progressText = "";

        }
    }
}
