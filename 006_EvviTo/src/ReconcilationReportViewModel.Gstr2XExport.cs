/*
 * Exports the taxpayer's GSTR-2X "Download Data" records into a copy of an Excel template chosen
 * by year. The records cover the selected financial year or a month range within it. It first
 * turns the month selection into a list of MMyyyy filing periods and loads the matching GSTR-2X
 * header rows. It then builds deferred joins that pull TDS, TDSA, TCS and TCSA detail rows for
 * those headers. After the user picks a file, it fills the first sheet's header cells and, period
 * by period, appends detail rows to four further sheets. ProgressControlPanel is marked busy at
 * the start and reset before the method returns.
 */
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using EvviTo.Controls;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;

namespace EvviTo
{

    public partial class ReconcilationReportViewModel : Workspace, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Shows a file dialog and message boxes, so it runs on the UI thread; each await
        /// Task.Delay(10) lets the progress text render, while the database queries and workbook
        /// writes themselves run synchronously between those pauses.
        /// </summary>
        public async Task AnnualGSTR2XDataExportToExcel()
        {
            // Clears the panel's last-action and progress text and marks it busy; inProgress and
            // progressText are reset again at the end and on the early validation return.
            ProgressControlPanel.inProgress = true;
            ProgressControlPanel.dbLastAction = "";
            ProgressControlPanel.progressText = "";
            ProgressControlPanel.apiLastAction = "";
            List<RetFileStatus> retFileStatuss = null;
            List<string> FilingPeriodList = null;
            string fromToTitle = "";
            System.Windows.Forms.SaveFileDialog sfd = null;
            // Holds the materialized GSTR-2X header rows, later used to map each filing period to
            // its Gstr2xId.
            List<Gstr2x> gstr2xlist = null;
            try
            {
                Logger.Info("Start AnnualGSTR2XDataExportToExcel");
                // Only header rows whose ViewMode equals this text are exported; the same filter
                // feeds all three header queries below.
                string str2XViewMode = "Download Data";
                // Overwritten for each detail row with the month name used to look up the filing
                // date in retFileStatuss.
                string ReturnMonth = "";
                // Assigned to the shared db field; it is read again later for the taxpayer's file
                // number and email.
                db = new MainContext();
                // Filed GSTR-2X returns for this taxpayer and year, kept only when they have an
                // acknowledgement number; column B of every detail sheet takes its filing date
                // from these, matched on RetPeriod.
                retFileStatuss = db.dbRetFileStatus.Where(x => x.TPClientId == FormInfo.TaxPayerID &&
                                                                                                x.FY == SelectedFY &&
                                                                                                x.FormNo == "GSTR-2X" && !string.IsNullOrEmpty(x.AckNo)).ToList();
                // GSTR-2X data is read from a per-year database, so the context is built from the
                // connection string for SelectedFY.
                Gstr2xDbContext = new GSTR2XContext(Shared.GetCnStrFor(SelectedFY));
                // Awaited before any GSTR-2X query, so whatever it does to that year's database is
                // complete before reading starts.
                await GSTR2XDBChanges.UpdateGSTR2X(Shared.GetCnStrFor(SelectedFY), Shared.GetDBName(SelectedFY));
                FilingPeriodList = null;
                // A month of "00" on either end means the whole year; a range is built only when
                // both ends are real months.
                if (Month == "00" || ToMonth == "00")
                {
                    // For 2017-2018 the list starts at July, giving nine periods; every other year
                    // gives twelve, from April to March.
                    if (SelectedFY == "2017-2018")
                    {
                        // Each period is MM followed by a four-digit year: SelectedFY "2017-2018"
                        // gives "072017" to "122017" from Substring(0, 4) and "012018" to "032018"
                        // from Substring(5, 4).
                        FilingPeriodList = new List<string>(new string[] { "07" + SelectedFY.Substring(0, 4) ?? "",
                                                                                        "08" + SelectedFY.Substring(0, 4) ?? "",
                                                                                        "09" + SelectedFY.Substring(0, 4) ?? "",
                                                                                        "10" + SelectedFY.Substring(0, 4) ?? "",
                                                                                        "11" + SelectedFY.Substring(0, 4) ?? "",
                                                                                        "12" + SelectedFY.Substring(0, 4) ?? "",
                                                                                        "01" + SelectedFY.Substring(5,4) ?? "",
                                                                                        "02" + SelectedFY.Substring(5,4) ?? "",
                                                                                        "03" + SelectedFY.Substring(5,4) ?? "",});
                        // fromToTitle is written to cell C11 of the first sheet.
                        fromToTitle = "Jul To Mar";
                    }
                    else
                    {
                        // With SelectedFY "2023-2024" this yields "042023" through "122023", then
                        // "012024", "022024" and "032024".
                        FilingPeriodList = new List<string>(new string[] { "04" + SelectedFY.Substring(0, 4) ?? "",
                                                                                        "05" + SelectedFY.Substring(0, 4) ?? "",
                                                                                        "06" + SelectedFY.Substring(0, 4) ?? "",
                                                                                        "07" + SelectedFY.Substring(0, 4) ?? "",
                                                                                        "08" + SelectedFY.Substring(0, 4) ?? "",
                                                                                        "09" + SelectedFY.Substring(0, 4) ?? "",
                                                                                        "10" + SelectedFY.Substring(0, 4) ?? "",
                                                                                        "11" + SelectedFY.Substring(0, 4) ?? "",
                                                                                        "12" + SelectedFY.Substring(0, 4) ?? "",
                                                                                        "01" + SelectedFY.Substring(5,4) ?? "",
                                                                                        "02" + SelectedFY.Substring(5,4) ?? "",
                                                                                        "03" + SelectedFY.Substring(5,4) ?? "",});
                        fromToTitle = "Apr To Mar";
                    }
                }
                else
                {
                    // Each period is parsed below as ddMMyyyy after prefixing "01", so the value
                    // returned here must be in MMyyyy form, the same form as the whole-year list.
                    string FromPeriod = Shared.GetReturnFilingPeriod(Month, SelectedFY);
                    string ToPeriod = Shared.GetReturnFilingPeriod(ToMonth, SelectedFY);
                    // Parsing to dates allows ordering and month-name output: a From period of
                    // "112023" becomes 1 Nov 2023.
                    DateTime DateFromPeriod = DateTime.ParseExact("01" + FromPeriod, "ddMMyyyy", new System.Globalization.CultureInfo("en-US"));
                    DateTime DateToPeriod = DateTime.ParseExact("01" + ToPeriod, "ddMMyyyy", new System.Globalization.CultureInfo("en-US"));
                    // Uses invariant month abbreviations, so "112023" to "022024" is titled "Nov
                    // To Feb".
                    fromToTitle = DateFromPeriod.ToString("MMM", CultureInfo.InvariantCulture) + " To " + DateToPeriod.ToString("MMM", CultureInfo.InvariantCulture);
                    // A start after the end is rejected before the file dialog opens; the panel is
                    // reset here because this return skips the reset at the end of the method.
                    if (DateFromPeriod > DateToPeriod)
                    {
                        MessageBox.Show("From period must be before To Period");
                        ProgressControlPanel.inProgress = false;
                        ProgressControlPanel.progressText = "";
                        return;
                    }
                    // The list is built by stepping CurrentMonth forward one month at a time from
                    // FromPeriod until it equals ToPeriod as a string.
                    string CurrentMonth = FromPeriod;
                    FilingPeriodList = new List<string>();
                    FilingPeriodList.Add(CurrentMonth);

                    // When From and To are the same month, the list holds just that one period.
                    if (DateFromPeriod != DateToPeriod)
                    {
                        do
                        {
                            // December rolls over to January of the second year, taken from
                            // everything after the dash in SelectedFY.
                            if (CurrentMonth.Substring(0, 2) == "12")
                            {
                                CurrentMonth = "01" + SelectedFY.Substring(5);
                            }
                            else if (CurrentMonth.Substring(0, 2) == "01" ||
                                 CurrentMonth.Substring(0, 2) == "02" ||
                                 CurrentMonth.Substring(0, 2) == "03")
                            {
                                // January to March stay in the second year, so "012024" steps to
                                // "022024".
                                int mm = Convert.ToInt16(CurrentMonth.Substring(0, 2));
                                mm = mm + 1;
                                CurrentMonth = mm.ToString("D2") + SelectedFY.Substring(5);
                            }
                            else
                            {
                                // April to November stay in the first year; ToString("D2") keeps
                                // two digits, so "082023" steps to "092023".
                                int mm = Convert.ToInt16(CurrentMonth.Substring(0, 2));
                                mm = mm + 1;
                                CurrentMonth = mm.ToString("D2") + SelectedFY.Substring(0, 4);
                            }

                            // Each step appends the new period, so the final entry is ToPeriod
                            // itself: Nov to Feb gives "112023", "122023", "012024", "022024".
                            FilingPeriodList.Add(CurrentMonth);

                        } while (CurrentMonth != ToPeriod);
                    }
                }

                ProgressControlPanel.progressText = "Fetching GSTR-2X Annual Data from DB...";
                // The short delay yields back to the UI so the new progress text can be drawn
                // before the blocking query runs.
                await Task.Delay(10);
                // Entity Framework turns FilingPeriodList.Contains into an IN list; the export
                // loop uses these rows to find each period's Gstr2xId.
                gstr2xlist = Gstr2xDbContext.dbGstr2x.Where(x => x.ClientId == FormInfo.TaxPayerID &&
                                                                   FilingPeriodList.Contains(x.FilingPeriod)
                                                                   && x.ViewMode == str2XViewMode).ToList();

                // Same filter kept as an IQueryable, so the joins below compose it into their own
                // SQL instead of joining in memory.
                var gstr2xQuery = Gstr2xDbContext.dbGstr2x.Where(a => a.ClientId == FormInfo.TaxPayerID &&
                                                                   FilingPeriodList.Contains(a.FilingPeriod)
                                                                   && a.ViewMode == str2XViewMode);

                // Pairs each matching header's filing period with its Gstr2xId as name and code
                // items.
                var Gstr2xList = Gstr2xDbContext.dbGstr2x.Where(x => x.ClientId == FormInfo.TaxPayerID &&
                                                                   FilingPeriodList.Contains(x.FilingPeriod)
                                                                   && x.ViewMode == str2XViewMode).Select(x => new ListCodeIntItem()
                                                                   { Name = x.FilingPeriod, Code = x.Gstr2xId }).ToList();

                ProgressControlPanel.progressText = "Fetching GSTR-2X - TDS Annual Data...";
                await Task.Delay(10);
                // Detail rows whose Gstr2xId belongs to one of the selected headers; the query is
                // deferred, so nothing runs here, and each ToList() further down executes it
                // against the database again.
                var TDSAnnualData = Gstr2xDbContext.dbTds.Join(gstr2xQuery, a => a.Gstr2xId, 
                                                                                                    b => b.Gstr2xId, (a, b) => new { a, b })
                                                                                                  .Where(x => x.a.Gstr2xId == x.b.Gstr2xId).Select(x => x.a);

                ProgressControlPanel.progressText = "Fetching GSTR-2X - TDSA Annual Data...";
                await Task.Delay(10);
                // Same join for TDSA rows, which feed the third worksheet.
                var TDSAAnnualData = Gstr2xDbContext.dbTdsa.Join(gstr2xQuery, a => a.Gstr2xId, b => b.Gstr2xId, (a, b) => new { a, b })
                                                                        .Where(x => x.a.Gstr2xId == x.b.Gstr2xId).Select(x => x.a);

                ProgressControlPanel.progressText = "Fetching GSTR-2X- TCS Annual Data...";
                await Task.Delay(10);
                // Same join for TCS rows, which feed the fourth worksheet.
                var TCSAnnualData = Gstr2xDbContext.dbTcs.Join(gstr2xQuery, a => a.Gstr2xId, b => b.Gstr2xId, (a, b) => new { a, b })
                                                                        .Where(x => x.a.Gstr2xId == x.b.Gstr2xId).Select(x => x.a);

                ProgressControlPanel.progressText = "Fetching GSTR-2X- TCSA Annual Data...";
                await Task.Delay(10);
                // Same join for TCSA rows, which feed the fifth worksheet.
                var TCSAAnnualData = Gstr2xDbContext.dbTcsa.Join(gstr2xQuery, a => a.Gstr2xId, b => b.Gstr2xId, (a, b) => new { a, b })
                                                                        .Where(x => x.a.Gstr2xId == x.b.Gstr2xId).Select(x => x.a);

                sfd = new System.Windows.Forms.SaveFileDialog();
                sfd.Filter = "Excel Files (*.xlsx)|*.xlsx";
                sfd.RestoreDirectory = true;
                // Suggested name is GSTIN, year and the label, ending with today's date formatted
                // dd-MM-yyyy.
                sfd.FileName = string.Format("{0}-{1}- GSTR2X_Annual Data {2}",
                    FormInfo.GSTIN,
                                                SelectedFY, DateTime.Now.ToString("dd-MM-yyyy"));
                // Cancelling skips the workbook entirely; the method still clears its references
                // and resets the panel below.
                if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    ExcelEngine excelEngine = new ExcelEngine();
                    IApplication application = excelEngine.Excel;
                    IWorkbook workbook;
                    // Years starting in 2025 or later use a separate template that matches the
                    // wider TDS and TDSA layout written below; "2025-2026" gives 2025 from its
                    // first four characters.
                    if (!string.IsNullOrEmpty(SelectedFY) && Convert.ToInt32(SelectedFY.Substring(0, 4)) >= 2025)
                    {
                        // The relative path resolves against the process's current directory.
                        workbook = application.Workbooks.Open("Templates\\GSTR-2X Annual Report - 2025.xlsx");
                    }
                    else
                    {
                        workbook = application.Workbooks.Open("Templates\\GSTR-2X Annual Report.xlsx");
                    }
                    // The first sheet holds only the report header; detail rows go to the sheets
                    // at indexes 1 to 4.
                    IWorksheet worksheet = workbook.Worksheets[0];
                    worksheet.Range["C5"].Text = SelectedFY;
                    worksheet.Range["C6"].Text = GSTIN;
                    worksheet.Range["C7"].Text = DealerName;
                    worksheet.Range["C8"].Text = DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                    // File number and email each fall back to an empty string when the taxpayer
                    // has no info row.
                    worksheet.Range["C9"].Text = db.dbTaxPayerInfo.FirstOrDefault(x => x.TPClientId == FormInfo.TaxPayerID)?.FileNo ?? "";
                    worksheet.Range["C10"].Text = db.dbTaxPayerInfo.FirstOrDefault(x => x.TPClientId == FormInfo.TaxPayerID)?.EmailId ?? "";
                    worksheet.Range["C11"].Text = fromToTitle;
                    // Each detail sheet has its own row counter: row for TDS, Row for TDSA, rows
                    // for TCS and Rows for TCSA. Each starts at 7 and is never reset between
                    // periods, so later periods append beneath earlier ones.
                    int row = 7;
                    int Row = 7;
                    int Rows = 7;
                    int rows = 7;
                    int Gstr2xID = 0;
                    
                    foreach (var fp in FilingPeriodList)
                    {
                        // Takes the first header for the period; a period with no header gives 0
                        // and writes nothing, and if a period had several headers only the first
                        // one's details are exported.
                        Gstr2xID = gstr2xlist?.FirstOrDefault(x => x.FilingPeriod == fp)?.Gstr2xId ?? 0;
                        if (Gstr2xID > 0)
                        {
                            // Same year test as the template choice, so the column layout written
                            // always matches the template that was opened.
                            if (!string.IsNullOrEmpty(SelectedFY) && Convert.ToInt32(SelectedFY.Substring(0, 4)) >= 2025)
                            {
                                // TDS Data /////////////////////
                                if (TDSAnnualData != null && TDSAnnualData.ToList().Count > 0)
                                {
                                    // The sheet switches only when the selection has some TDS rows
                                    // at all; the Count test spans every selected period, and the
                                    // Where below narrows it to the current one.
                                    worksheet = workbook.Worksheets[1];
                                    // ToList() runs the deferred join again for every period, and
                                    // filtering by Gstr2xID then keeps only this period's rows.
                                    foreach (var tds in TDSAnnualData.ToList().Where(x => x.Gstr2xId == Gstr2xID))
                                    {
                                        string legalName = "";
                                        if (!string.IsNullOrEmpty(tds.Ctin))
                                        {
                                            // The party's name is the trader name from
                                            // GSTINMasterDetail, falling back to the legal name;
                                            // it stays empty when Ctin is blank or not found in
                                            // the master.
                                            legalName = GSTINMasterDetail.FirstOrDefault(x => x.GSTIN == tds.Ctin)?.TraderName ?? "";
                                            if (string.IsNullOrEmpty(legalName))
                                            {
                                                legalName = GSTINMasterDetail.FirstOrDefault(x => x.GSTIN == tds.Ctin)?.LegalName ?? "";
                                            }
                                        }
                                        // Maps the period's two-digit month to its MonthList name,
                                        // which is the key matched against RetPeriod in
                                        // retFileStatuss.
                                        ReturnMonth = EvviTo.Controls.SharedLists.MonthList.FirstOrDefault(x => x.Code == fp.Substring(0, 2)).Name;
                                        // Column A shows the filing period, so "072017" becomes
                                        // "Jul-2017".
                                        worksheet.Range["A" + row.ToString()].Text = DateTime.ParseExact($"01{fp}", "ddMMyyyy", CultureInfo.InvariantCulture).ToString("MMM-yyyy");
                                        // Filing date of the matching acknowledged return, or
                                        // empty when that month has none.
                                        worksheet.Range["B" + row.ToString()].Text = retFileStatuss.FirstOrDefault(x => x.RetPeriod == ReturnMonth)?.RetDate?.ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture) ?? "";
                                        // The action flag code is shown by its name from the
                                        // GSTR2XList lookup; an unknown code leaves the cell
                                        // empty.
                                        worksheet.Range["C" + row.ToString()].Text = EvviTo.Controls.GSTR2XList.ActionFlag.FirstOrDefault(x => x.Code == tds.ActionFlag)?.Name ?? "";
                                        worksheet.Range["D" + row.ToString()].Text = tds.Ctin ?? "";
                                        worksheet.Range["E" + row.ToString()].Text = legalName;
                                        // The row's own return month is written only when present,
                                        // in the same MMM-yyyy form.
                                        if (!string.IsNullOrEmpty(tds.ReturnMonth))
                                        { worksheet.Range["F" + row.ToString()].Text = DateTime.ParseExact($"01{tds.ReturnMonth}", "ddMMyyyy", CultureInfo.InvariantCulture).ToString("MMM-yyyy"); }
                                        worksheet.Range["G" + row.ToString()].Text = tds.InvoiceNum ?? "";
                                        // A null or default DateTime invoice date leaves the cell
                                        // blank instead of printing 01/01/0001.
                                        if (tds.InvoiceDate != null && tds.InvoiceDate != new DateTime())
                                        { worksheet.Range["H" + row.ToString()].Text = tds.InvoiceDate.Value.ToString("dd/MM/yyyy"); }
                                        worksheet.Range["I" + row.ToString()].Value2 = tds?.InvoiceValue;
                                        worksheet.Range["J" + row.ToString()].Value2 = tds?.AmountDedctedByDeductor;
                                        worksheet.Range["K" + row.ToString()].Value2 = tds?.IgstAmount;
                                        worksheet.Range["L" + row.ToString()].Value2 = tds?.CgstAmount;
                                        worksheet.Range["M" + row.ToString()].Value2 = tds?.SgstAmount;
                                        // Advances only the TDS counter; the other sheets keep
                                        // their own positions.
                                        row++;
                                    }
                                }

                                //// "Annual TDSA 2025"
                                if (TDSAAnnualData != null && TDSAAnnualData.ToList().Count > 0)
                                {
                                    // TDSA rows on the third sheet use the Row counter and carry
                                    // the original return month in F next to the return month in
                                    // G.
                                    worksheet = workbook.Worksheets[2];
                                    foreach (var tdsa in TDSAAnnualData.ToList().Where(x => x.Gstr2xId == Gstr2xID))
                                    {
                                        string legalName = "";
                                        if (!string.IsNullOrEmpty(tdsa.Ctin))
                                        {
                                            legalName = GSTINMasterDetail.FirstOrDefault(x => x.GSTIN == tdsa.Ctin)?.TraderName ?? "";
                                            if (string.IsNullOrEmpty(legalName))
                                            {
                                                legalName = GSTINMasterDetail.FirstOrDefault(x => x.GSTIN == tdsa.Ctin)?.LegalName ?? "";
                                            }
                                        }
                                        // Same month-name lookup and period formatting as the TDS
                                        // sheet, so columns A to E match across all four detail
                                        // sheets.
                                        ReturnMonth = EvviTo.Controls.SharedLists.MonthList.FirstOrDefault(x => x.Code == fp.Substring(0, 2)).Name;
                                        worksheet.Range["A" + Row.ToString()].Text = DateTime.ParseExact($"01{fp}", "ddMMyyyy", CultureInfo.InvariantCulture).ToString("MMM-yyyy");
                                        worksheet.Range["B" + Row.ToString()].Text = retFileStatuss.FirstOrDefault(x => x.RetPeriod == ReturnMonth)?.RetDate?.ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture) ?? "";
                                        worksheet.Range["C" + Row.ToString()].Text = EvviTo.Controls.GSTR2XList.ActionFlag.FirstOrDefault(x => x.Code == tdsa.ActionFlag)?.Name ?? "";
                                        worksheet.Range["D" + Row.ToString()].Text = tdsa.Ctin ?? "";
                                        worksheet.Range["E" + Row.ToString()].Text = legalName;
                                        if (!string.IsNullOrEmpty(tdsa.OriginalReturnMonth))
                                        { worksheet.Range["F" + Row.ToString()].Text = DateTime.ParseExact($"01{tdsa.OriginalReturnMonth}", "ddMMyyyy", CultureInfo.InvariantCulture).ToString("MMM-yyyy"); }
                                        if (!string.IsNullOrEmpty(tdsa.ReturnMonth))
                                        { worksheet.Range["G" + Row.ToString()].Text = DateTime.ParseExact($"01{tdsa.ReturnMonth}", "ddMMyyyy", CultureInfo.InvariantCulture).ToString("MMM-yyyy"); }
                                        // This layout puts invoice number and date in H and I, so
                                        // the amounts start at J.
                                        worksheet.Range["H" + Row.ToString()].Text = tdsa.InvoiceNum ?? "";
                                        if (tdsa.InvoiceDate != null && tdsa.InvoiceDate != new DateTime())
                                        { worksheet.Range["I" + Row.ToString()].Text = tdsa.InvoiceDate.Value.ToString("dd/MM/yyyy"); }
                                        worksheet.Range["J" + Row.ToString()].Value2 = tdsa?.InvoiceValue;
                                        worksheet.Range["K" + Row.ToString()].Value2 = tdsa?.AmountDeductedByDeductor;
                                        worksheet.Range["L" + Row.ToString()].Value2 = tdsa?.IgstAmount;
                                        worksheet.Range["M" + Row.ToString()].Value2 = tdsa?.CgstAmount;
                                        worksheet.Range["N" + Row.ToString()].Value2 = tdsa?.SgstAmount;
                                        // Advances the TDSA counter only.
                                        Row++;
                                    }
                                }
                            
                            }
                            else
                            {
                                // TDS Data /////////////////////
                                if (TDSAnnualData != null && TDSAnnualData.ToList().Count > 0)
                                {
                                    // Older TDS layout: columns A to F are as above, then amounts
                                    // start at G with no invoice number, date or value.
                                    worksheet = workbook.Worksheets[1];
                                    foreach (var tds in TDSAnnualData.ToList().Where(x => x.Gstr2xId == Gstr2xID))
                                    {
                                        string legalName = "";
                                        if (!string.IsNullOrEmpty(tds.Ctin))
                                        {
                                            legalName = GSTINMasterDetail.FirstOrDefault(x => x.GSTIN == tds.Ctin)?.TraderName ?? "";
                                            if (string.IsNullOrEmpty(legalName))
                                            {
                                                legalName = GSTINMasterDetail.FirstOrDefault(x => x.GSTIN == tds.Ctin)?.LegalName ?? "";
                                            }
                                        }
                                        ReturnMonth = EvviTo.Controls.SharedLists.MonthList.FirstOrDefault(x => x.Code == fp.Substring(0, 2)).Name;
                                        worksheet.Range["A" + row.ToString()].Text = DateTime.ParseExact($"01{fp}", "ddMMyyyy", CultureInfo.InvariantCulture).ToString("MMM-yyyy");
                                        worksheet.Range["B" + row.ToString()].Text = retFileStatuss.FirstOrDefault(x => x.RetPeriod == ReturnMonth)?.RetDate?.ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture) ?? "";
                                        worksheet.Range["C" + row.ToString()].Text = EvviTo.Controls.GSTR2XList.ActionFlag.FirstOrDefault(x => x.Code == tds.ActionFlag)?.Name ?? "";
                                        worksheet.Range["D" + row.ToString()].Text = tds.Ctin ?? "";
                                        worksheet.Range["E" + row.ToString()].Text = legalName;
                                        if (!string.IsNullOrEmpty(tds.ReturnMonth))
                                        { worksheet.Range["F" + row.ToString()].Text = DateTime.ParseExact($"01{tds.ReturnMonth}", "ddMMyyyy", CultureInfo.InvariantCulture).ToString("MMM-yyyy"); }
                                        // Deducted amount, IGST, CGST and SGST fill G to J, and
                                        // the counter advances on the same line.
                                        worksheet.Range["G" + row.ToString()].Value2 = tds?.AmountDedctedByDeductor;
                                        worksheet.Range["H" + row.ToString()].Value2 = tds?.IgstAmount;
                                        worksheet.Range["I" + row.ToString()].Value2 = tds?.CgstAmount;
                                        worksheet.Range["J" + row.ToString()].Value2 = tds?.SgstAmount; row++;
                                    }
                                }

                                //// "Annual TDSA"
                                if (TDSAAnnualData != null && TDSAAnnualData.ToList().Count > 0)
                                {
                                    // Older TDSA layout: months in F and G, then amounts in H to K
                                    // with no invoice columns.
                                    worksheet = workbook.Worksheets[2];
                                    foreach (var tdsa in TDSAAnnualData.ToList().Where(x => x.Gstr2xId == Gstr2xID))
                                    {
                                        string legalName = "";
                                        if (!string.IsNullOrEmpty(tdsa.Ctin))
                                        {
                                            legalName = GSTINMasterDetail.FirstOrDefault(x => x.GSTIN == tdsa.Ctin)?.TraderName ?? "";
                                            if (string.IsNullOrEmpty(legalName))
                                            {
                                                legalName = GSTINMasterDetail.FirstOrDefault(x => x.GSTIN == tdsa.Ctin)?.LegalName ?? "";
                                            }
                                        }
                                        ReturnMonth = EvviTo.Controls.SharedLists.MonthList.FirstOrDefault(x => x.Code == fp.Substring(0, 2)).Name;
                                        worksheet.Range["A" + Row.ToString()].Text = DateTime.ParseExact($"01{fp}", "ddMMyyyy", CultureInfo.InvariantCulture).ToString("MMM-yyyy");
                                        worksheet.Range["B" + Row.ToString()].Text = retFileStatuss.FirstOrDefault(x => x.RetPeriod == ReturnMonth)?.RetDate?.ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture) ?? "";
                                        worksheet.Range["C" + Row.ToString()].Text = EvviTo.Controls.GSTR2XList.ActionFlag.FirstOrDefault(x => x.Code == tdsa.ActionFlag)?.Name ?? "";
                                        worksheet.Range["D" + Row.ToString()].Text = tdsa.Ctin ?? "";
                                        worksheet.Range["E" + Row.ToString()].Text = legalName;
                                        if (!string.IsNullOrEmpty(tdsa.OriginalReturnMonth))
                                        { worksheet.Range["F" + Row.ToString()].Text = DateTime.ParseExact($"01{tdsa.OriginalReturnMonth}", "ddMMyyyy", CultureInfo.InvariantCulture).ToString("MMM-yyyy"); }
                                        if (!string.IsNullOrEmpty(tdsa.ReturnMonth))
                                        { worksheet.Range["G" + Row.ToString()].Text = DateTime.ParseExact($"01{tdsa.ReturnMonth}", "ddMMyyyy", CultureInfo.InvariantCulture).ToString("MMM-yyyy"); }
                                        worksheet.Range["H" + Row.ToString()].Value2 = tdsa?.AmountDeductedByDeductor;
                                        worksheet.Range["I" + Row.ToString()].Value2 = tdsa?.IgstAmount;
                                        worksheet.Range["J" + Row.ToString()].Value2 = tdsa?.CgstAmount;
                                        worksheet.Range["K" + Row.ToString()].Value2 = tdsa?.SgstAmount;
                                        Row++;
                                    }
                                }
                            }

                            // // TCS data ///////////////////
                            if (TCSAnnualData != null && TCSAnnualData.ToList().Count > 0)
                            {
                                // TCS and TCSA layouts are the same for every year, so they sit
                                // outside the year branch; TCS rows go to the fourth sheet using
                                // the rows counter.
                                worksheet = workbook.Worksheets[3];
                                foreach (var tcs in TCSAnnualData.ToList().Where(x => x.Gstr2xId == Gstr2xID))
                                {
                                    string legalName = "";
                                    if (!string.IsNullOrEmpty(tcs.Ctin))
                                    {
                                        // Trader name first, then legal name, as on the TDS
                                        // sheets.
                                        legalName = GSTINMasterDetail.FirstOrDefault(x => x.GSTIN == tcs.Ctin)?.TraderName ?? "";
                                        if (string.IsNullOrEmpty(legalName))
                                        {
                                            legalName = GSTINMasterDetail.FirstOrDefault(x => x.GSTIN == tcs.Ctin)?.LegalName ?? "";
                                        }
                                    }
                                    ReturnMonth = EvviTo.Controls.SharedLists.MonthList.FirstOrDefault(x => x.Code == fp.Substring(0, 2)).Name;
                                    worksheet.Range["A" + rows.ToString()].Text = DateTime.ParseExact($"01{fp}", "ddMMyyyy", CultureInfo.InvariantCulture).ToString("MMM-yyyy");
                                    worksheet.Range["B" + rows.ToString()].Text = retFileStatuss.FirstOrDefault(x => x.RetPeriod == ReturnMonth)?.RetDate?.ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture) ?? "";
                                    worksheet.Range["C" + rows.ToString()].Text = EvviTo.Controls.GSTR2XList.ActionFlag.FirstOrDefault(x => x.Code == tcs.ActionFlag)?.Name ?? "";
                                    worksheet.Range["D" + rows.ToString()].Text = tcs.Ctin ?? "";
                                    worksheet.Range["E" + rows.ToString()].Text = legalName;
                                    if (!string.IsNullOrEmpty(tcs.ReturnMonth))
                                    { worksheet.Range["F" + rows.ToString()].Text = DateTime.ParseExact($"01{tcs.ReturnMonth}", "ddMMyyyy", CultureInfo.InvariantCulture).ToString("MMM-yyyy"); }
                                    // Gross supply values default to 0 when null, while the tax
                                    // amounts in L to N are written as they are.
                                    worksheet.Range["G" + rows.ToString()].Value2 = tcs?.GrossValueOfSuppliesMade ?? 0;
                                    worksheet.Range["H" + rows.ToString()].Value2 = tcs?.GrossValueOfSuppliesReturn ?? 0;
                                    worksheet.Range["I" + rows.ToString()].Value2 = tcs?.GrossValueofSuppliesMadeToUnRegisterReceiver ?? 0;
                                    worksheet.Range["J" + rows.ToString()].Value2 = tcs?.GrossValueSuppliesReturnedByUnRegisterReceiver ?? 0;
                                    worksheet.Range["K" + rows.ToString()].Value2 = tcs?.NetAmountLiableForTCS ?? 0;
                                    worksheet.Range["L" + rows.ToString()].Value2 = tcs?.IgstAmount;
                                    worksheet.Range["M" + rows.ToString()].Value2 = tcs?.CgstAmount;
                                    worksheet.Range["N" + rows.ToString()].Value2 = tcs?.SgstAmount;
                                    // The place of supply code is shown as its state name from
                                    // StateCodeList and left-aligned as text; it is empty when the
                                    // code has no match.
                                    worksheet.Range["O" + rows.ToString()].Text = EvviTo.Controls.SharedLists.StateCodeList?.FirstOrDefault(x => x.Code == tcs.POS)?.Name ?? "";
                                    worksheet.Range["O" + rows.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                                    rows++;
                                }
                            }

                            // TCSA data ///////////////////
                            if (TCSAAnnualData != null && TCSAAnnualData.ToList().Count > 0)
                            {
                                // TCSA rows go to the fifth sheet using the Rows counter; with
                                // original and revised months in F and G, each later column sits
                                // one to the right of the TCS sheet.
                                worksheet = workbook.Worksheets[4];
                                foreach (var tcsa in TCSAAnnualData.ToList().Where(x => x.Gstr2xId == Gstr2xID))
                                {
                                    string legalName = "";
                                    if (!string.IsNullOrEmpty(tcsa.Ctin))
                                    {
                                        legalName = GSTINMasterDetail.FirstOrDefault(x => x.GSTIN == tcsa.Ctin)?.TraderName ?? "";
                                        if (string.IsNullOrEmpty(legalName))
                                        {
                                            legalName = GSTINMasterDetail.FirstOrDefault(x => x.GSTIN == tcsa.Ctin)?.LegalName ?? "";
                                        }
                                    }
                                    ReturnMonth = EvviTo.Controls.SharedLists.MonthList.FirstOrDefault(x => x.Code == fp.Substring(0, 2)).Name;
                                    worksheet.Range["A" + Rows.ToString()].Text = DateTime.ParseExact($"01{fp}", "ddMMyyyy", CultureInfo.InvariantCulture).ToString("MMM-yyyy");
                                    worksheet.Range["B" + Rows.ToString()].Text = retFileStatuss.FirstOrDefault(x => x.RetPeriod == ReturnMonth)?.RetDate?.ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture) ?? "";
                                    worksheet.Range["C" + Rows.ToString()].Text = EvviTo.Controls.GSTR2XList.ActionFlag.FirstOrDefault(x => x.Code == tcsa.ActionFlag)?.Name ?? "";
                                    worksheet.Range["D" + Rows.ToString()].Text = tcsa.Ctin ?? "";
                                    worksheet.Range["E" + Rows.ToString()].Text = legalName;
                                    if (!string.IsNullOrEmpty(tcsa.OriginalReturnMonth))
                                    { worksheet.Range["F" + Rows.ToString()].Text = DateTime.ParseExact($"01{tcsa.OriginalReturnMonth}", "ddMMyyyy", CultureInfo.InvariantCulture).ToString("MMM-yyyy"); }
                                    if (!string.IsNullOrEmpty(tcsa.ReturnMonth))
                                    { worksheet.Range["G" + Rows.ToString()].Text = DateTime.ParseExact($"01{tcsa.ReturnMonth}", "ddMMyyyy", CultureInfo.InvariantCulture).ToString("MMM-yyyy"); }
                                    // Gross values in H to L default to 0 when null, tax amounts
                                    // follow in M to O, and the place of supply lands in P.
                                    worksheet.Range["H" + Rows.ToString()].Value2 = tcsa?.GrossValueOfSuppliesMade ?? 0;
                                    worksheet.Range["I" + Rows.ToString()].Value2 = tcsa?.GrossValueSuppliesReturn ?? 0;
                                    worksheet.Range["J" + Rows.ToString()].Value2 = tcsa?.GrossValueOfSuppliesMadeToUnRegisterReceiver ?? 0;
                                    worksheet.Range["K" + Rows.ToString()].Value2 = tcsa?.GrossValueOfSuppliesReturnedFromUnRegisterReceiver ?? 0;
                                    worksheet.Range["L" + Rows.ToString()].Value2 = tcsa?.NetAmountLiableForTCS ?? 0;
                                    worksheet.Range["M" + Rows.ToString()].Value2 = tcsa?.IgstAmount;
                                    worksheet.Range["N" + Rows.ToString()].Value2 = tcsa?.CgstAmount;
                                    worksheet.Range["O" + Rows.ToString()].Value2 = tcsa?.SgstAmount;
                                    worksheet.Range["P" + Rows.ToString()].Text = EvviTo.Controls.SharedLists.StateCodeList?.FirstOrDefault(x => x.Code == tcsa.POS)?.Name ?? "";
                                    worksheet.Range["P" + Rows.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                                    Rows++;
                                }
                            }
                        }
                    }
                    // The success message appears only after SaveAs has run. If the save fails, the
                    // exception is logged and no success message is shown.
                    await Task.Delay(10);
                    // Saves to the path chosen in the dialog.
                    workbook.SaveAs(sfd.FileName);
                    MessageBox.Show("Export to Excel Successful");
                    // The workbook is closed only after the message box is dismissed, because
                    // MessageBox.Show blocks until then.
                    workbook.Close();

                    workbook = null;
                }
                // Drops references to the dialog, lists and deferred queries; both the saved and
                // the cancelled paths reach here.
                sfd = null;
                retFileStatuss = null;
                FilingPeriodList = null;
                fromToTitle = null;
                gstr2xlist = null;
                TDSAnnualData = null;
                TDSAAnnualData = null;
                TCSAnnualData = null;
                TCSAAnnualData = null;
            }
            catch (Exception ex)
            {
                // Failures from the queries, period parsing, template opening or saving all land
                // here; the exception and the panel are passed to Logger.DBError, and execution
                // continues to the reset below.
                Logger.DBError(ex, ProgressControlPanel);
            }
            // Runs after both a normal finish and a caught exception, clearing the busy state set
            // at the start.
            ProgressControlPanel.inProgress = false;
            ProgressControlPanel.progressText = "";
        }
    }
}
