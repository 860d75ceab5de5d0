/*
 * Exports GSTR-6A records in the "Auto Filled Data" view for the selected financial year and month
 * range into an Excel workbook built from a template. It first builds an ordered list of
 * filing-period strings in MMyyyy form and loads the matching header rows. It then builds deferred
 * queries for B2B, B2BA, CDN and CDNA detail rows joined to those headers. Once the user picks a
 * save path, it writes taxpayer details to the first sheet and, period by period, appends each
 * period's detail rows to sheets 1 to 4, each sheet with its own running row counter. Progress
 * text on the shared ProgressControlPanel is updated between steps and errors are logged, not
 * rethrown.
 */
using Caliburn.Micro;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using TaxPro.Update;
using EvviTo.API;
using EvviTo.Controls;
using EvviTo.Core;
using static EvviTo.Core.GSTR6A;
using static EvviTo.Core.SharedModel;
using WAProAPI;

namespace EvviTo
{
    public partial class ReconcilationReportViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// Being async void, callers cannot await this or see its exceptions, so everything inside
        /// the try is routed to Logger.DBError instead. The panel reset after the catch runs on
        /// success, on a cancelled save dialog and on error, but not on the early return for a
        /// reversed range, which clears inProgress itself.
        /// </summary>
        public async void AnnualGSTR6ADataExportToExcel()
        {
            try
            {
                // Clears the panel's previous messages so text left over from an earlier action is
                // not shown during this export.
                ProgressControlPanel.inProgress = true;
                ProgressControlPanel.dbLastAction = "";
                ProgressControlPanel.progressText = "";
                ProgressControlPanel.apiLastAction = "";
                Logger.Info("Start AnnualGSTR6ADataExportToExcel");
                // Only header rows whose ViewMode equals this exact string are exported; rows
                // stored under any other view mode are ignored by every query below.
                var str6AViewMode = "Auto Filled Data";

                // db is a field; it is reused further down to read the taxpayer's FileNo and
                // EmailId for the header sheet, so it must be assigned before those lines run.
                db = new MainContext();
                var ff = db.dbRetFileStatus.Where(x => x.TPClientId == this.FormInfo.TaxPayerID && x.FY == SelectedFY && x.FormNo == "GSTR-6A" && !string.IsNullOrEmpty(x.AckNo)).ToList();
                // The GSTR-6A context is opened with a connection string chosen for SelectedFY, so
                // each financial year's data is read through its own connection.
                Gstr6ADbContext = new GSTR6AContext(Shared.GetCnStrFor(SelectedFY));
                // Periods are MM followed by a four-digit year, e.g. "042019". Type is the
                // human-readable range label written to cell C7.
                List<string> FilingPeriodList = null;
                var Type = "";
                // A month value of "00" in either Month or ToMonth means the whole year is
                // exported, regardless of the other value.
                if (Month == "00" || ToMonth == "00")
                {
                    //07----03
                    if (SelectedFY == "2017-2018")
                    {
                        // SelectedFY is read as "yyyy-yyyy": Substring(0,4) is the start year and
                        // Substring(5,4) the end year. For "2017-2018" this list starts at July,
                        // giving 9 periods, "072017" through "122017" and then "012018" through
                        // "032018".
                        FilingPeriodList = new string[]
                        {
                            "07" + SelectedFY.Substring(0,4),
                            "08" + SelectedFY.Substring(0,4),
                            "09" + SelectedFY.Substring(0,4),
                            "10" + SelectedFY.Substring(0,4),
                            "11" + SelectedFY.Substring(0,4),
                            "12" + SelectedFY.Substring(0,4),
                            "01" + SelectedFY.Substring(5,4),
                            "02" + SelectedFY.Substring(5,4),
                            "03" + SelectedFY.Substring(5,4),
                        }.ToList();
                        Type = "Jul To Mar";

                    }
                    else
                    {
                        // Every other year covers April to March, 12 periods; for "2019-2020" the
                        // list runs "042019" through "122019" and then "012020" through "032020".
                        FilingPeriodList = new string[]
                       {
                            "04" + SelectedFY.Substring(0,4),
                            "05" + SelectedFY.Substring(0,4),
                            "06" + SelectedFY.Substring(0,4),
                            "07" + SelectedFY.Substring(0,4),
                            "08" + SelectedFY.Substring(0,4),
                            "09" + SelectedFY.Substring(0,4),
                            "10" + SelectedFY.Substring(0,4),
                            "11" + SelectedFY.Substring(0,4),
                            "12" + SelectedFY.Substring(0,4),
                            "01" + SelectedFY.Substring(5,4),
                            "02" + SelectedFY.Substring(5,4),
                            "03" + SelectedFY.Substring(5,4),
                       }.ToList();
                        Type = "Apr To Mar";
                    }

                }
                else
                {
                    // Both results are treated as MMyyyy strings: they are prefixed with "01" and
                    // parsed as ddMMyyyy, so any other shape throws a FormatException that lands
                    // in the outer catch.
                    var FromFilingperiod = Shared.GetReturnFilingPeriod(Month, SelectedFY);
                    var ToFilingperiod = Shared.GetReturnFilingPeriod(ToMonth, SelectedFY);
                    var fromPeriod = DateTime.ParseExact("01" + FromFilingperiod, "ddMMyyyy", new CultureInfo("en-US"));
                    var toPeriod = DateTime.ParseExact("01" + ToFilingperiod, "ddMMyyyy", new CultureInfo("en-US"));
                    // Builds the label from the month abbreviations with the invariant culture,
                    // e.g. from "042019" and "062019" it becomes "Apr To Jun".
                    Type = fromPeriod.ToString("MMM", CultureInfo.InvariantCulture) + " To " + toPeriod.ToString("MMM", CultureInfo.InvariantCulture);

                    // The loop below only steps forward one month at a time until it hits
                    // ToFilingperiod, so a To period earlier than From is refused here instead of
                    // being walked forward past the year end.
                    if (fromPeriod > toPeriod)
                    {
                        MessageBox.Show("From period must be before To Period");
                        ProgressControlPanel.inProgress = false;
                        return;
                    }
                    var filingPeriod = FromFilingperiod;
                    FilingPeriodList = new List<string>();
                    FilingPeriodList.Add(filingPeriod);
                    // A do-while always runs its body once, so without this check a single-month
                    // range would get an extra period appended beyond To.
                    if (fromPeriod != toPeriod)
                    {
                        do
                        {
                            // December rolls over to January of the financial year's end year,
                            // e.g. "122018" in "2018-2019" becomes "012019".
                            if (filingPeriod.Substring(0, 2) == "12")
                            {
                                filingPeriod = "01" + SelectedFY.Substring(5);
                            }
                            else if (filingPeriod.Substring(0, 2) == "01" || filingPeriod.Substring(0, 2) == "02" || filingPeriod.Substring(0, 2) == "03")
                            {
                                var result = Convert.ToInt16(filingPeriod.Substring(0, 2)) + 1;
                                filingPeriod = result.ToString("D2") + SelectedFY.Substring(5);
                            }
                            else
                            {
                                // April to November step to the next month within the start year,
                                // e.g. "092018" becomes "102018"; "D2" keeps the leading zero.
                                var result = Convert.ToInt16(filingPeriod.Substring(0, 2)) + 1;
                                filingPeriod = result.ToString("D2") + SelectedFY.Substring(0, 4);
                            }
                            // Each step is appended before the comparison, so ToFilingperiod
                            // itself ends up as the last entry; termination relies on both strings
                            // using exactly the same MMyyyy form.
                            FilingPeriodList.Add(filingPeriod);
                        } while (filingPeriod != ToFilingperiod);
                    }

                }

                // The detail queries that follow are only built here, not executed; the progress
                // texts mark the steps but the database work happens later when ToList() is
                // called.
                ProgressControlPanel.progressText = $"Fetching GSTR-6A Annual Data from DB...";
                // A short await yields so the updated progress text can be drawn before the
                // synchronous query below blocks the thread.
                await Task.Delay(10);
                // This header list is materialised once and used later to map each filing period
                // to its Gstr6AId.
                var gstr6Alist = Gstr6ADbContext.dbGstr6A.Where(x => x.ClientId == this.FormInfo.TaxPayerID && FilingPeriodList.Contains(x.FilingPeriod) && x.ViewMode == str6AViewMode).ToList();
                // Kept as an unexecuted IQueryable so the detail queries below can join against it
                // on the database side.
                var gstr6A = Gstr6ADbContext.dbGstr6A.Where(a => a.ClientId == this.FormInfo.TaxPayerID && FilingPeriodList.Contains(a.FilingPeriod) && a.ViewMode == str6AViewMode);
                var gstr6Afilter = Gstr6ADbContext.dbGstr6A.Where(x => x.ClientId == this.FormInfo.TaxPayerID && FilingPeriodList.Contains(x.FilingPeriod) && x.ViewMode == str6AViewMode);

                var gstr6Ashortlist = (from x in Gstr6ADbContext.dbGstr6A
                                       where x.ClientId == this.FormInfo.TaxPayerID && FilingPeriodList.Contains(x.FilingPeriod) && x.ViewMode == str6AViewMode
                                       select new ListCodeIntItem { Name = x.FilingPeriod, Code = x.Gstr6AId }).ToList();

                ProgressControlPanel.progressText = $"Fetching GSTR-6A - B2B Annual Data...";
                await Task.Delay(10);
                // Deferred query of all B2B rows whose Gstr6AId belongs to one of the selected
                // headers; it is re-run against the database every time ToList() is called on it
                // further down.
                var b2blist = (from a in Gstr6ADbContext.dbB2B
                               from b in gstr6A
                               where a.Gstr6AId == b.Gstr6AId
                               select a);


                ProgressControlPanel.progressText = $"Fetching GSTR-6A - B2BA Annual Data...";
                await Task.Delay(10);
                // Same deferred join for the B2BA rows, later written to the third worksheet.
                var b2balist = (from a in Gstr6ADbContext.dbB2BA
                                from b in gstr6A
                                where a.Gstr6AId == b.Gstr6AId
                                select a);

                ProgressControlPanel.progressText = $"Fetching GSTR-6A- CDN Annual Data...";
                await Task.Delay(10);
                // Same deferred join for the CDN rows, later written to the fourth worksheet.
                var cdnlist = (from a in Gstr6ADbContext.dbCDN
                               from b in gstr6A
                               where a.Gstr6AId == b.Gstr6AId
                               select a);

                ProgressControlPanel.progressText = $"Fetching GSTR-6A- CDNA Annual Data...";
                await Task.Delay(10);
                // Same deferred join for the CDNA rows, later written to the fifth worksheet.
                var cdnalist = (from a in Gstr6ADbContext.dbCDNA
                                from b in gstr6A
                                where a.Gstr6AId == b.Gstr6AId
                                select a);

                // If the dialog is cancelled nothing is written and the method falls through to
                // the panel reset.
                var saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                saveFileDialog.Filter = "Excel Files (*.xlsx)|*.xlsx";
                saveFileDialog.RestoreDirectory = true;
                // Suggested name has the form GSTIN-FY- GSTR6A_Annual Data dd-MM-yyyy; the filter
                // adds the .xlsx extension.
                saveFileDialog.FileName = string.Format("{0}-{1}- GSTR6A_Annual Data {2}", this.FormInfo.GSTIN, this.SelectedFY, DateTime.Now.ToString("dd-MM-yyyy"));
                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    ExcelEngine excelEngine = new ExcelEngine();
                    var application = excelEngine.Excel;
                    // The template path is relative, so it resolves against the process's current
                    // directory. Sheet 0 receives the header fields and sheets 1 to 4 receive B2B,
                    // B2BA, CDN and CDNA rows in that order.
                    var workBook = application.Workbooks.Open("Templates\\GSTR6A Reconcilation.xlsx");
                    IWorksheet sheet = workBook.Worksheets[0];
                    sheet.Range["C4"].Text = this.SelectedFY;
                    sheet.Range["C5"].Text = this.GSTIN;
                    sheet.Range["C6"].Text = this.DealerName;
                    sheet.Range["C7"].Text = Type;
                    sheet.Range["C8"].Text = DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                    // A missing taxpayer row yields an empty cell rather than an exception,
                    // through the null-conditional and the ?? "" fallback.
                    sheet.Range["C9"].Text = db.dbTaxPayerInfo.Where(x => x.TPClientId == this.FormInfo.TaxPayerID).FirstOrDefault()?.FileNo ?? "";
                    sheet.Range["C10"].Text = db.dbTaxPayerInfo.Where(x => x.TPClientId == this.FormInfo.TaxPayerID).FirstOrDefault()?.EmailId ?? "";
                    // Detail rows start at row 7 on every detail sheet. The counters are declared
                    // outside the period loop, so each period's rows are appended below the
                    // previous period's rows rather than overwriting them.
                    int b2border = 7;
                    int b2bAOrder = 7;
                    int cdnOrder = 7;
                    int cdnaOrder = 7;

                    int Gstr6AID = 0;

                    foreach (var fp in FilingPeriodList)
                    {
                        // A period with no matching header row gives 0 and is skipped entirely, so
                        // it leaves no rows on any sheet.
                        Gstr6AID = gstr6Alist?.FirstOrDefault(c => c.FilingPeriod == fp)?.Gstr6AId ?? 0;

                        if (Gstr6AID > 0)
                        {
                            {
                                // The emptiness check covers all selected periods at once; the
                                // per-period filter happens in the foreach, which may then yield
                                // nothing for this period.
                                if (b2blist != null && b2blist.ToList().Count > 0)
                                {
                                    // sheet is reassigned in each section, so the variable always
                                    // points at the sheet currently being filled.
                                    sheet = workBook.Worksheets[1];
                                    foreach (var b2b in b2blist.ToList().Where(x => x.Gstr6AId == Gstr6AID))
                                    {
                                        // Counterparty name lookup: trade name first, then legal
                                        // name when the trade name is empty, else an empty string;
                                        // a blank Ctin skips the lookup.
                                        var CusName = "";
                                        if (!string.IsNullOrEmpty(b2b.Ctin))
                                        {
                                            CusName = GSTINMasterDetail.FirstOrDefault(a => a.GSTIN == b2b.Ctin)?.TraderName ?? "";
                                            if (string.IsNullOrEmpty(CusName))
                                            {
                                                CusName = GSTINMasterDetail.FirstOrDefault(a => a.GSTIN == b2b.Ctin)?.LegalName ?? "";
                                            }
                                        }
                                        // The period column is derived from fp, e.g. "042019"
                                        // becomes "01042019", then 1 April 2019, then "Apr-2019";
                                        // the output format is applied with the current culture.
                                        sheet.Range["A" + b2border].Text = DateTime.ParseExact("01" + fp, "ddMMyyyy", CultureInfo.InvariantCulture).ToString("MMM-yyyy");
                                        sheet.Range["B" + b2border].Text = b2b.Ctin ?? "";
                                        sheet.Range["C" + b2border].Text = CusName;
                                        sheet.Range["D" + b2border].Text = b2b.InvoiceNumber ?? "";
                                        // Dates are assigned through Value2 rather than Text,
                                        // unlike the text columns around them.
                                        sheet.Range["E" + b2border].Value2 = b2b.InvoiceDate;
                                        // Codes are turned into display names through lookup
                                        // lists; a code with no match, or a null list, leaves an
                                        // empty cell.
                                        sheet.Range["F" + b2border].Text = GSTR6AList.B2BInvoiceType?.FirstOrDefault(a => a.Code == b2b.InvoiceType)?.Name ?? "";
                                        // Null amounts are written as 0, so empty values appear as
                                        // zeros rather than blank cells.
                                        sheet.Range["G" + b2border].Value2 = b2b.InvoiceValue ?? 0;
                                        sheet.Range["H" + b2border].Text = b2b.SourceType ?? "";
                                        sheet.Range["I" + b2border].Text = b2b.IRN ?? "";
                                        sheet.Range["J" + b2border].Value2 = b2b.IRNDate;
                                        sheet.Range["K" + b2border].Text = SharedLists.StateCodeList?.FirstOrDefault(a => a.Code == b2b.PlaceOfSupply)?.Name ?? "";
                                        sheet.Range["L" + b2border].Text = SharedLists.YesNoList?.FirstOrDefault(a => a.Code == b2b.ReverseCharge)?.Name ?? "";
                                        sheet.Range["M" + b2border].Value2 = b2b.InvoiceTaxableValue ?? 0;
                                        sheet.Range["N" + b2border].Value2 = b2b.InvoiceIgstAmount ?? 0;
                                        sheet.Range["O" + b2border].Value2 = b2b.InvoiceCgstAmount ?? 0;
                                        sheet.Range["P" + b2border].Value2 = b2b.InvoiceSgstAmount ?? 0;
                                        sheet.Range["Q" + b2border].Value2 = b2b.InvoiceCessAmount ?? 0;
                                        sheet.Range["R" + b2border].Value2 = b2b.Rate ?? 0;
                                        sheet.Range["S" + b2border].Value2 = b2b.TaxableValue ?? 0;
                                        sheet.Range["T" + b2border].Value2 = b2b.IgstAmount ?? 0;
                                        sheet.Range["U" + b2border].Value2 = b2b.CgstAmount ?? 0;
                                        sheet.Range["V" + b2border].Value2 = b2b.SgstAmount ?? 0;
                                        sheet.Range["W" + b2border].Value2 = b2b.CessAmount ?? 0;
                                        sheet.Range["X" + b2border].Text = b2b.CounterPartyFilingStatus ?? "";
                                        // The counterparty filing period is optional; when it is
                                        // missing, column Y is left untouched, and when present it
                                        // must be MMyyyy or the parse throws.
                                        if (!string.IsNullOrEmpty(b2b.CounterPartyFilingPeriod))
                                            sheet.Range["Y" + b2border].Text = DateTime.ParseExact("01" + b2b.CounterPartyFilingPeriod, "ddMMyyyy", CultureInfo.InvariantCulture).ToString("MMM-yyyy");


                                        // Moves to the next B2B row; only this section's counter
                                        // is advanced, so the other sheets keep their own
                                        // positions.
                                        b2border++;

                                    }

                                }
                                // The B2BA layout puts the original invoice number and date in D
                                // and E before the revised ones in F and G, so its columns are
                                // shifted against the B2B sheet.
                                if (b2balist != null && b2balist.ToList().Count > 0)
                                {
                                    sheet = workBook.Worksheets[2];
                                    foreach (var b2ba in b2balist.ToList().Where(x => x.Gstr6AId == Gstr6AID))
                                    {
                                        var CusName = "";
                                        if (!string.IsNullOrEmpty(b2ba.Ctin))
                                        {
                                            CusName = GSTINMasterDetail.FirstOrDefault(a => a.GSTIN == b2ba.Ctin)?.TraderName ?? "";
                                            if (string.IsNullOrEmpty(CusName))
                                            {
                                                CusName = GSTINMasterDetail.FirstOrDefault(a => a.GSTIN == b2ba.Ctin)?.LegalName ?? "";
                                            }
                                        }
                                        sheet.Range["A" + b2bAOrder].Text = DateTime.ParseExact("01" + fp, "ddMMyyyy", CultureInfo.InvariantCulture).ToString("MMM-yyyy");
                                        sheet.Range["B" + b2bAOrder].Text = b2ba.Ctin ?? "";
                                        sheet.Range["C" + b2bAOrder].Text = CusName;
                                        sheet.Range["D" + b2bAOrder].Text = b2ba.OriginalInvoiceNumber ?? "";
                                        sheet.Range["E" + b2bAOrder].Value2 = b2ba.OriginalInvoiceDate;
                                        sheet.Range["F" + b2bAOrder].Text = b2ba.InvoiceNumber ?? "";
                                        sheet.Range["G" + b2bAOrder].Value2 = b2ba.InvoiceDate;
                                        sheet.Range["H" + b2bAOrder].Text = GSTR6AList.B2BInvoiceType?.FirstOrDefault(x => x.Code == b2ba.InvoiceType)?.Name ?? "";
                                        sheet.Range["I" + b2bAOrder].Value2 = b2ba.InvoiceValue ?? 0;
                                        sheet.Range["J" + b2bAOrder].Text = SharedLists.StateCodeList?.FirstOrDefault(a => a.Code == b2ba.PlaceOfSupply)?.Name ?? "";
                                        sheet.Range["K" + b2bAOrder].Text = SharedLists.YesNoList?.FirstOrDefault(a => a.Code == b2ba.ReverseCharge)?.Name ?? "";
                                        sheet.Range["L" + b2bAOrder].Value2 = b2ba.InvoiceTaxableValue ?? 0;
                                        sheet.Range["M" + b2bAOrder].Value2 = b2ba.InvoiceIgstAmount ?? 0;
                                        sheet.Range["N" + b2bAOrder].Value2 = b2ba.InvoiceCgstAmount ?? 0;
                                        sheet.Range["O" + b2bAOrder].Value2 = b2ba.InvoiceSgstAmount ?? 0;
                                        sheet.Range["P" + b2bAOrder].Value2 = b2ba.InvoiceCessAmount ?? 0;
                                        sheet.Range["Q" + b2bAOrder].Value2 = b2ba.Rate ?? 0;
                                        sheet.Range["R" + b2bAOrder].Value2 = b2ba.TaxableValue ?? 0;
                                        sheet.Range["S" + b2bAOrder].Value2 = b2ba.IgstAmount ?? 0;
                                        sheet.Range["T" + b2bAOrder].Value2 = b2ba.CgstAmount ?? 0;
                                        sheet.Range["U" + b2bAOrder].Value2 = b2ba.SgstAmount ?? 0;
                                        sheet.Range["V" + b2bAOrder].Value2 = b2ba.CessAmount ?? 0;
                                        sheet.Range["W" + b2bAOrder].Text = b2ba.CounterPartyFilingStatus ?? "";
                                        if (!string.IsNullOrEmpty(b2ba.CounterPartyFilingPeriod))
                                            sheet.Range["X" + b2bAOrder].Text = DateTime.ParseExact("01" + b2ba.CounterPartyFilingPeriod, "ddMMyyyy", CultureInfo.InvariantCulture).ToString("MMM-yyyy");
                                        // Advances only the B2BA row counter.
                                        b2bAOrder++;
                                    }

                                }

                                // On the CDN sheet the note type is in E and the note date in F,
                                // the reverse of the CDNA sheet, so template edits must keep each
                                // sheet's own order.
                                if (cdnlist != null && cdnlist.ToList().Count > 0)
                                {
                                    sheet = workBook.Worksheets[3];
                                    foreach (var cdn in cdnlist.ToList().Where(x => x.Gstr6AId == Gstr6AID))
                                    {
                                        var CusName = "";
                                        if (!string.IsNullOrEmpty(cdn.Ctin))
                                        {
                                            CusName = GSTINMasterDetail.FirstOrDefault(a => a.GSTIN == cdn.Ctin)?.TraderName ?? "";
                                            if (string.IsNullOrEmpty(CusName))
                                            {
                                                CusName = GSTINMasterDetail.FirstOrDefault(a => a.GSTIN == cdn.Ctin)?.LegalName ?? "";
                                            }
                                        }

                                        sheet.Range["A" + cdnOrder].Text = DateTime.ParseExact("01" + fp, "ddMMyyyy", CultureInfo.InvariantCulture).ToString("MMM-yyyy");
                                        sheet.Range["B" + cdnOrder].Text = cdn.Ctin ?? "";
                                        sheet.Range["C" + cdnOrder].Text = CusName;
                                        sheet.Range["D" + cdnOrder].Text = cdn.NoteNumber ?? "";
                                        sheet.Range["E" + cdnOrder].Text = GSTR6AList.NoteType?.FirstOrDefault(x => x.Code == cdn.NoteType)?.Name ?? "";
                                        sheet.Range["F" + cdnOrder].Value2 = cdn.NoteDate;
                                        sheet.Range["G" + cdnOrder].Text = cdn.InvoiceNumber ?? "";
                                        sheet.Range["H" + cdnOrder].Value2 = cdn.InvoiceDate;
                                        sheet.Range["I" + cdnOrder].Value2 = cdn.InvoiceValue ?? 0;
                                        sheet.Range["J" + cdnOrder].Text = cdn.SourceType ?? "";
                                        sheet.Range["K" + cdnOrder].Text = cdn.IRN ?? "";
                                        sheet.Range["L" + cdnOrder].Value2 = cdn.IRNDate;
                                        sheet.Range["M" + cdnOrder].Text = SharedLists.StateCodeList?.FirstOrDefault(a => a.Code == cdn.PlaceOfSupply)?.Name ?? "";
                                        sheet.Range["N" + cdnOrder].Value2 = cdn.InvoiceTaxableValue ?? 0;
                                        sheet.Range["O" + cdnOrder].Value2 = cdn.InvoiceIgstAmount ?? 0;
                                        sheet.Range["P" + cdnOrder].Value2 = cdn.InvoiceCgstAmount ?? 0;
                                        sheet.Range["Q" + cdnOrder].Value2 = cdn.InvoiceSgstAmount ?? 0;
                                        sheet.Range["R" + cdnOrder].Value2 = cdn.InvoiceCessAmount ?? 0;
                                        sheet.Range["S" + cdnOrder].Value2 = cdn.Rate ?? 0;
                                        sheet.Range["T" + cdnOrder].Value2 = cdn.TaxableValue ?? 0;
                                        sheet.Range["U" + cdnOrder].Value2 = cdn.IgstAmount ?? 0;
                                        sheet.Range["V" + cdnOrder].Value2 = cdn.CgstAmount ?? 0;
                                        sheet.Range["W" + cdnOrder].Value2 = cdn.SgstAmount ?? 0;
                                        sheet.Range["X" + cdnOrder].Value2 = cdn.CessAmount ?? 0;
                                        sheet.Range["Y" + cdnOrder].Text = cdn.CounterPartyFilingStatus ?? "";
                                        if (!string.IsNullOrEmpty(cdn.CounterPartyFilingPeriod))
                                            sheet.Range["Z" + cdnOrder].Text = DateTime.ParseExact("01" + cdn.CounterPartyFilingPeriod, "ddMMyyyy", CultureInfo.InvariantCulture).ToString("MMM-yyyy");      
                                        // Advances only the CDN row counter.
                                        cdnOrder++;
                                    }

                                }
                                // The CDNA layout adds the original note number and date in G and
                                // H after the revised note's number, date and type.
                                if (cdnalist != null && cdnalist.ToList().Count > 0)
                                {
                                    sheet = workBook.Worksheets[4];
                                    foreach (var cdna in cdnalist.ToList().Where(x => x.Gstr6AId == Gstr6AID))
                                    {
                                        var CusName = "";
                                        if (!string.IsNullOrEmpty(cdna.Ctin))
                                        {
                                            CusName = GSTINMasterDetail.FirstOrDefault(a => a.GSTIN == cdna.Ctin)?.TraderName ?? "";
                                            if (string.IsNullOrEmpty(CusName))
                                            {
                                                CusName = GSTINMasterDetail.FirstOrDefault(a => a.GSTIN == cdna.Ctin)?.LegalName ?? "";
                                            }
                                        }


                                        sheet.Range["A" + cdnaOrder].Text = DateTime.ParseExact("01" + fp, "ddMMyyyy", CultureInfo.InvariantCulture).ToString("MMM-yyyy");
                                        sheet.Range["B" + cdnaOrder].Text = cdna.Ctin ?? "";
                                        sheet.Range["C" + cdnaOrder].Text = CusName;
                                        sheet.Range["D" + cdnaOrder].Text = cdna.NoteNumber ?? "";
                                        sheet.Range["E" + cdnaOrder].Value2 = cdna.NoteDate;
                                        sheet.Range["F" + cdnaOrder].Text = GSTR6AList.NoteType?.FirstOrDefault(x => x.Code == cdna.NoteType)?.Name ?? "";
                                        sheet.Range["G" + cdnaOrder].Text = cdna.OriginalNoteNumber ?? "";
                                        sheet.Range["H" + cdnaOrder].Value2 = cdna.OriginalNoteDate;
                                        sheet.Range["I" + cdnaOrder].Text = cdna.InvoiceNumber ?? "";
                                        sheet.Range["J" + cdnaOrder].Value2 = cdna.InvoiceDate;
                                        sheet.Range["K" + cdnaOrder].Value2 = cdna.InvoiceValue ?? 0;
                                        sheet.Range["L" + cdnaOrder].Text = SharedLists.StateCodeList?.FirstOrDefault(a => a.Code == cdna.PlaceOfSupply)?.Name ?? "";
                                        sheet.Range["M" + cdnaOrder].Value2 = cdna.InvoiceTaxableValue ?? 0;
                                        sheet.Range["N" + cdnaOrder].Value2 = cdna.InvoiceIgstAmount ?? 0;
                                        sheet.Range["O" + cdnaOrder].Value2 = cdna.InvoiceCgstAmount ?? 0;
                                        sheet.Range["P" + cdnaOrder].Value2 = cdna.InvoiceSgstAmount ?? 0;
                                        sheet.Range["Q" + cdnaOrder].Value2 = cdna.InvoiceCessAmount ?? 0;
                                        sheet.Range["R" + cdnaOrder].Value2 = cdna.Rate ?? 0;
                                        sheet.Range["S" + cdnaOrder].Value2 = cdna.TaxableValue ?? 0;
                                        sheet.Range["T" + cdnaOrder].Value2 = cdna.IgstAmount ?? 0;
                                        sheet.Range["U" + cdnaOrder].Value2 = cdna.CgstAmount ?? 0;
                                        sheet.Range["V" + cdnaOrder].Value2 = cdna.SgstAmount ?? 0;
                                        sheet.Range["W" + cdnaOrder].Value2 = cdna.CessAmount ?? 0;
                                        sheet.Range["X" + cdnaOrder].Text = cdna.CounterPartyFilingStatus ?? "";
                                        if (!string.IsNullOrEmpty(cdna.CounterPartyFilingPeriod))
                                            sheet.Range["Y" + cdnaOrder].Text = DateTime.ParseExact("01" + cdna.CounterPartyFilingPeriod, "ddMMyyyy", CultureInfo.InvariantCulture).ToString("MMM-yyyy");     
                                        // Advances only the CDNA row counter.
                                        cdnaOrder++;
                                    }

                                }
                            }
                        }
                    }
                    await Task.Delay(10);
                    // Saves to the path chosen in the dialog; nothing is written to disk until
                    // every period has been processed.
                    workBook.SaveAs(saveFileDialog.FileName);
                    workBook.Close();
                    workBook = null;
                    // The success message appears only after SaveAs and Close have returned
                    // without throwing.
                    MessageBox.Show("Export to Excel Successful");
                }
            }
            catch (Exception e)
            {
                // Any failure inside the try, such as a date parse error, a database error or a
                // failed save, is logged together with the progress panel, and no success message
                // is shown.
                Logger.DBError(e, ProgressControlPanel);
            }
            // Clears the busy flag and progress text after the try/catch, whether the export
            // succeeded, was cancelled or failed.
            ProgressControlPanel.inProgress = false;
            ProgressControlPanel.progressText = "";

        }
    }
}
