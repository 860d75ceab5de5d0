/*
 * Builds an Excel export of the loaded IMS data from a fixed workbook template and can then pass
 * the saved file to a WhatsApp sender. The single click handler asks for a target path and opens
 * the template with Syncfusion XlsIO. It writes taxpayer details to the first sheet and reads
 * eight per-section summary rows from the database into the counts sheet. It then walks the
 * in-memory DataSource collections to fill eight detail sheets, turning codes such as action
 * flags, states, months and Yes/No values into display names through the shared lookup lists. Cell
 * addresses and column letters are hard-coded against the template layout, and ProgressPanel
 * reports each step while its busy flag stays set until the handler ends.
 */
using Syncfusion.XlsIO;
using Syncfusion.Pdf.Graphics;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using EvviTo;
using System.Data.Entity;
using System.Security.Cryptography.X509Certificates;
using Newtonsoft.Json;
using EvviTo.Core;
using System.Windows.Forms;

namespace EvviTo.Controls.GSTR
{
    public partial class IMSDashboard
    {

        #region Button events
        /// <summary>
        /// Fills the IMS workbook template with the taxpayer header, per-section summary counts and
        /// one detail sheet per section, then saves it where the user chooses. If WhatsApp is
        /// enabled, it can also offer to send the saved file.
        /// </summary>
        private async void btnExportToExcel_Click(object sender, RoutedEventArgs e)
        {
            // With nothing loaded there is nothing to export. The method returns before the
            // progress panel is touched, so no busy state is left behind.
            if (DataSource == null)
            {
                return;
            }
            // Puts the progress panel in its busy state and clears the texts from the previous
            // action. The line after the try/catch sets inProgress back to false whether the
            // export succeeds or throws.
            ProgressPanel.inProgress = true;
            ProgressPanel.dbLastAction = "";
            ProgressPanel.progressText = "";
            ProgressPanel.apiLastAction = "";

            // Because the handler is async void, no caller can observe a thrown exception. This
            // try block and its catch are the only failure handling, and they cover the dialog as
            // well as every export step.
            try
            {
                // The suggested name follows the pattern GSTIN-IMS-dd-MM-yyyy using today's date.
                // The .xlsx extension comes from the dialog filter.
                System.Windows.Forms.SaveFileDialog SaveDialog = new SaveFileDialog() { Filter = "Excel Files (*.xlsx)|*.xlsx", RestoreDirectory = true, FileName = $"{GSTIN}-IMS-{DateTime.Today.ToString("dd-MM-yyyy")}" };

                // Cancelling the dialog skips the whole export. The progress panel is still reset
                // after the try block.
                if (SaveDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The start is logged only after the user confirms a path, so a cancelled
                    // dialog leaves no log entry.
                    Logger.Info("Start btnExportToExcel_Click");
                    // One ExcelEngine per click supplies the Excel application object that opens
                    // the template. The same engine serves the whole export.
                    ExcelEngine excelEngine = new ExcelEngine();
                    IApplication application = excelEngine.Excel;

                    // The template is copied in from the update folder only when the local one is
                    // missing, so an existing local template is never replaced. Both paths are
                    // relative and resolve against the process working directory.
                    if (!File.Exists(@"Templates\IMS.xlsx") && File.Exists(@"Updates\GSTUpdate19\Templates\IMS.xlsx"))
                    {
                        // File.Copy is called without an overwrite argument, which is valid here
                        // because the check above already proved the target is missing. If the
                        // local Templates folder itself does not exist, File.Copy throws and the
                        // catch block logs the failure.
                        File.Copy(@"Updates\GSTUpdate19\Templates\IMS.xlsx", @"Templates\IMS.xlsx");
                    }
                    // Every sheet below is addressed by position, so the template's sheet order is
                    // a fixed contract. Sheet 0 is the header, 1 holds the counts, 2 to 9 hold
                    // B2B, B2BA, B2B-DN, B2B-DNA, B2B-CN, B2B-CNA, ECOM and ECOMA details.
                    IWorkbook xlWorkBook = excelEngine.Excel.Workbooks.Open(@"Templates\IMS.xlsx");
                    // Sheet index 0 is the header sheet that receives the taxpayer details. The
                    // xlWorkSheet variable is reused for every sheet that follows.
                    IWorksheet xlWorkSheet = xlWorkBook.Worksheets[0];

                    // These are fixed header cells in the template's first sheet. Moving them in
                    // the template means changing these addresses too.
                    xlWorkSheet.Range["C4"].Text = GSTIN;
                    // C5 takes the legal name and C6 the trade name, directly under the GSTIN
                    // written to C4.
                    xlWorkSheet.Range["C5"].Text = TaxPayerName;
                    xlWorkSheet.Range["C6"].Text = TradeName;
                    // Stamps the export time with minutes, in the same format used in the WhatsApp
                    // message text.
                    xlWorkSheet.Range["C9"].Text = DateTime.Now.ToString("dd-MM-yyyy HH:mm");

                    // Each progress text is set just before the work it describes, so the label
                    // names the section being built rather than the one just finished.
                    ProgressPanel.progressText = "Exporting IMS - All Other ITC Counts...";
                    // The short delay yields to the dispatcher so the new progress text can render
                    // before the next block of work.
                    await Task.Delay(20);

                    // Sheet index 1 is the counts sheet. From here on, xlWorkSheet always points
                    // at the sheet currently being filled.
                    xlWorkSheet = xlWorkBook.Worksheets[1];
                    // Each section has at most one summary row per ImsId, keyed by SecName. Rows 6
                    // to 13 of the counts sheet map to the sections in the order queried here.
                    // When no row exists, the template cells keep whatever they already hold
                    // rather than being set to zero.
                    var B2B = await DatabaseContext.dbAllOtherItcSummaryDetail.FirstOrDefaultAsync(x=>x.ImsId == DataSource.ImsId && x.SecName== "B2B");
                    // Each section is guarded on its own. A missing B2B row leaves row 6
                    // untouched, while later sections still fill their rows.
                    if (B2B != null) 
                    { 
                        // Columns C to F hold the no-action, accepted, rejected and pending
                        // counts. A null count is written as 0.
                        xlWorkSheet.Range["C6"].Value2 = B2B?.NoActionCount ?? 0;
                        // D6 receives AcceptedCount. If the row exists but AcceptedCount is null,
                        // the cell shows 0.
                        xlWorkSheet.Range["D6"].Value2 = B2B?.AcceptedCount ?? 0;
                        // E6 takes RejectedCount. Because of the ?? 0, a row that exists never
                        // leaves a count cell blank.
                        xlWorkSheet.Range["E6"].Value2 = B2B?.RejectedCount ?? 0;
                        // F6 takes PendingCount, which completes the four-column block C to F for
                        // the B2B row.
                        xlWorkSheet.Range["F6"].Value2 = B2B?.PendingCount ?? 0;
                    }

                    // Each query filters on both ImsId and SecName and takes the first match
                    // without any ordering. If several rows shared a section, only the first one
                    // returned would be exported.
                    var B2BA = await DatabaseContext.dbAllOtherItcSummaryDetail.FirstOrDefaultAsync(x => x.ImsId == DataSource.ImsId && x.SecName == "B2BA");
                    // The B2BA counts go to row 7. For example, an AcceptedCount of 12 ends up as
                    // 12 in D7.
                    if (B2BA != null)
                    {
                        xlWorkSheet.Range["C7"].Value2 = B2BA?.NoActionCount ?? 0;
                        xlWorkSheet.Range["D7"].Value2 = B2BA?.AcceptedCount ?? 0;
                        xlWorkSheet.Range["E7"].Value2 = B2BA?.RejectedCount ?? 0;
                        xlWorkSheet.Range["F7"].Value2 = B2BA?.PendingCount ?? 0;
                    }

                    // Debit note counts are read under SecName "B2BDN" and written to row 8.
                    var B2BDN = await DatabaseContext.dbAllOtherItcSummaryDetail.FirstOrDefaultAsync(x => x.ImsId == DataSource.ImsId && x.SecName == "B2BDN");
                    if (B2BDN != null)
                    {
                        xlWorkSheet.Range["C8"].Value2 = B2BDN?.NoActionCount ?? 0;
                        xlWorkSheet.Range["D8"].Value2 = B2BDN?.AcceptedCount ?? 0;
                        xlWorkSheet.Range["E8"].Value2 = B2BDN?.RejectedCount ?? 0;
                        xlWorkSheet.Range["F8"].Value2 = B2BDN?.PendingCount ?? 0;
                    }

                    // The C9 written in this section is on the counts sheet, so it does not
                    // overwrite the export time placed in C9 of the header sheet.
                    var B2BDNA = await DatabaseContext.dbAllOtherItcSummaryDetail.FirstOrDefaultAsync(x => x.ImsId == DataSource.ImsId && x.SecName == "B2BDNA");
                    if (B2BDNA != null)
                    {
                        xlWorkSheet.Range["C9"].Value2 = B2BDNA?.NoActionCount ?? 0;
                        xlWorkSheet.Range["D9"].Value2 = B2BDNA?.AcceptedCount ?? 0;
                        xlWorkSheet.Range["E9"].Value2 = B2BDNA?.RejectedCount ?? 0;
                        xlWorkSheet.Range["F9"].Value2 = B2BDNA?.PendingCount ?? 0;
                    }

                    // Credit note counts are read under SecName "B2BCN" and written to row 10.
                    var B2BCN = await DatabaseContext.dbAllOtherItcSummaryDetail.FirstOrDefaultAsync(x => x.ImsId == DataSource.ImsId && x.SecName == "B2BCN");
                    if (B2BCN != null)
                    {
                        xlWorkSheet.Range["C10"].Value2 = B2BCN?.NoActionCount ?? 0;
                        xlWorkSheet.Range["D10"].Value2 = B2BCN?.AcceptedCount ?? 0;
                        xlWorkSheet.Range["E10"].Value2 = B2BCN?.RejectedCount ?? 0;
                        xlWorkSheet.Range["F10"].Value2 = B2BCN?.PendingCount ?? 0;
                    }

                    // Amended credit note counts use SecName "B2BCNA" and row 11.
                    var B2BCNA = await DatabaseContext.dbAllOtherItcSummaryDetail.FirstOrDefaultAsync(x => x.ImsId == DataSource.ImsId && x.SecName == "B2BCNA");
                    if (B2BCNA != null)
                    {
                        xlWorkSheet.Range["C11"].Value2 = B2BCNA?.NoActionCount ?? 0;
                        xlWorkSheet.Range["D11"].Value2 = B2BCNA?.AcceptedCount ?? 0;
                        xlWorkSheet.Range["E11"].Value2 = B2BCNA?.RejectedCount ?? 0;
                        xlWorkSheet.Range["F11"].Value2 = B2BCNA?.PendingCount ?? 0;
                    }

                    // ECOM counts go to row 12, using the same four count columns C to F.
                    var ECOM = await DatabaseContext.dbAllOtherItcSummaryDetail.FirstOrDefaultAsync(x => x.ImsId == DataSource.ImsId && x.SecName == "ECOM");
                    if (ECOM != null)
                    {
                        xlWorkSheet.Range["C12"].Value2 = ECOM?.NoActionCount ?? 0;
                        xlWorkSheet.Range["D12"].Value2 = ECOM?.AcceptedCount ?? 0;
                        xlWorkSheet.Range["E12"].Value2 = ECOM?.RejectedCount ?? 0;
                        xlWorkSheet.Range["F12"].Value2 = ECOM?.PendingCount ?? 0;
                    }

                    // ECOMA is the last summary section, in row 13. No row after 13 on the counts
                    // sheet is written by this method.
                    var ECOMA = await DatabaseContext.dbAllOtherItcSummaryDetail.FirstOrDefaultAsync(x => x.ImsId == DataSource.ImsId && x.SecName == "ECOMA");
                    if (ECOMA != null) 
                    { 
                        xlWorkSheet.Range["C13"].Value2 = ECOMA?.NoActionCount ?? 0;
                        xlWorkSheet.Range["D13"].Value2 = ECOMA?.AcceptedCount ?? 0;
                        xlWorkSheet.Range["E13"].Value2 = ECOMA?.RejectedCount ?? 0;
                        xlWorkSheet.Range["F13"].Value2 = ECOMA?.PendingCount ?? 0;
                    }

                    // Detail sheets start writing at row 7, so the template's header rows above it
                    // are preserved. Rows are written in the order the collection yields them.
                    ProgressPanel.progressText = "Exporting IMS - B2B Details...";
                    // The awaited delay resumes on the UI thread. The sheet writing that follows
                    // therefore still runs there, and the window stays busy while each section is
                    // built.
                    await Task.Delay(20);
                    // Sheet index 2 is the B2B detail sheet.
                    xlWorkSheet = xlWorkBook.Worksheets[2];
                    // A null or empty collection leaves the sheet as the bare template.
                    if (DataSource.B2BInvs != null && DataSource.B2BInvs.Count() > 0)
                    {
                        // ims is the row counter. The first invoice lands in row 7 and the second
                        // in row 8, so four invoices fill rows 7 to 10.
                        int ims = 7;
                        // Each item in B2BInvs becomes exactly one row. No sorting or filtering is
                        // applied at this point.
                        foreach (var item in DataSource.B2BInvs)
                        {
                            // A null PrevActionFlag is looked up as an empty code. A code missing
                            // from the ActionFlag list produces an empty cell.
                            xlWorkSheet.Range["A" + ims].Text = IMSList.ActionFlag.FirstOrDefault(x =>x.Code  == (item?.PrevActionFlag ?? ""))?.Name ?? "";
                            // Every written cell then gets an explicit alignment: text and
                            // looked-up names are centered, dates and return periods are
                            // right-aligned, and amounts are left-aligned.
                            xlWorkSheet.Range["A" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // The STIN value goes into column B as stored, or as an empty string
                            // when it is null.
                            xlWorkSheet.Range["B" + ims].Text = item?.STIN ?? "";
                            xlWorkSheet.Range["B" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // Column C holds the supplier trade name exactly as stored.
                            xlWorkSheet.Range["C" + ims].Text = item?.STINTradeName ?? "";
                            xlWorkSheet.Range["C" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // Column D is the invoice number, copied without any formatting.
                            xlWorkSheet.Range["D" + ims].Text = item?.InvoiceNum ?? "";
                            xlWorkSheet.Range["D" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // Invoice type, place of supply and Yes/No values are shown by name
                            // from the shared lookup lists. An unknown code or a missing list
                            // gives an empty cell.
                            xlWorkSheet.Range["E" + ims].Text = GSTR2List.B2BInvoiceType?.FirstOrDefault(x => x.Code == item.InvoiceType)?.Name ?? "";
                            xlWorkSheet.Range["E" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // A null date or default(DateTime) counts as no date and leaves the
                            // cell empty. The alignment is still applied below.
                            if(item.InvoiceDate != null && item.InvoiceDate != default(DateTime))
                                xlWorkSheet.Range["F" + ims].Text = item.InvoiceDate.Value.ToString("dd/MM/yyyy");
                            xlWorkSheet.Range["F" + ims].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            // Amounts are written as text formatted with Indian digit grouping and
                            // two decimals. For example, 1234567.5 becomes "12,34,567.50". Because
                            // the cell holds a string, Excel treats it as text rather than a
                            // number.
                            xlWorkSheet.Range["G" + ims].Value2 = (item?.InvoiceValue ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            // Left alignment is applied to every amount column from G to M, so all
                            // the formatted figures line up the same way.
                            xlWorkSheet.Range["G" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // For place of supply, the POS code is matched against StateCodeList
                            // and the state name is shown. A null list or an unknown code leaves
                            // the cell empty.
                            xlWorkSheet.Range["H" + ims].Text = SharedLists.StateCodeList?.FirstOrDefault(x => x.Code == item.POS)?.Name ?? "";
                            xlWorkSheet.Range["H" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // Taxable value goes in I. A null value is formatted from 0, so it
                            // shows as "0.00".
                            xlWorkSheet.Range["I" + ims].Value2 = (item?.TaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["I" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // Columns J, K and L hold the IGST, CGST and SGST amounts in that
                            // order, each formatted the same way.
                            xlWorkSheet.Range["J" + ims].Value2 = (item?.IGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["J" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["K" + ims].Value2 = (item?.CGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["K" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["L" + ims].Value2 = (item?.SGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["L" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // The cess amount in M completes the amount block on the B2B sheet.
                            xlWorkSheet.Range["M" + ims].Value2 = (item?.InvCessAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["M" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // InvoiceSourceType is copied as stored, with no lookup list involved.
                            xlWorkSheet.Range["N" + ims].Text = item?.InvoiceSourceType ?? "";
                            xlWorkSheet.Range["N" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // SupplierFilingStatus is also copied without any translation.
                            xlWorkSheet.Range["O" + ims].Text = item?.SupplierFilingStatus ?? "";
                            xlWorkSheet.Range["O" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // The first two characters of the return period are a month code that
                            // is looked up by name. The remaining characters are appended after a
                            // hyphen. The value must be at least two characters long for
                            // Substring(0, 2).
                            if (!string.IsNullOrEmpty(item.InvReturnPeriod))
                                xlWorkSheet.Range["P" + ims].Text = SharedLists.MonthList.FirstOrDefault(x=>x.Code == item.InvReturnPeriod.Substring(0,2)).Name + "-" + item.InvReturnPeriod.Substring(2);
                            // Column P is right-aligned even when the return period is empty and
                            // the cell stays blank.
                            xlWorkSheet.Range["P" + ims].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            // Column Q, the last B2B column, carries the free-text reason or
                            // remark.
                            xlWorkSheet.Range["Q" + ims].Text = item?.ReasonOrRemark ?? "";
                            xlWorkSheet.Range["Q" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // The counter advances only after all columns of the current item are
                            // written, so every value for one invoice shares a single row.
                            ims ++;
                        }

                    }

                    // The B2BA sheet has extra columns for the original invoice number and date,
                    // the ITC reduction flag and the declared tax amounts. That shifts every later
                    // column two or more places to the right compared with B2B.
                    ProgressPanel.progressText = "Exporting IMS - B2BA Details...";
                    // Sheet index 3 holds the amended B2B invoices.
                    xlWorkSheet = xlWorkBook.Worksheets[3];
                    // A null or empty B2BAInvs leaves this sheet as the bare template, the same as
                    // on the B2B sheet.
                    if (DataSource.B2BAInvs != null && DataSource.B2BAInvs.Count() > 0)
                    {
                        // The row counter restarts at 7 for every detail sheet, because each sheet
                        // has its own header block above that row.
                        int ims = 7;
                        foreach (var item in DataSource.B2BAInvs)
                        {
                            // The action flag is resolved the same way as on the B2B sheet: the
                            // code is matched in IMSList.ActionFlag and its Name is shown.
                            xlWorkSheet.Range["A" + ims].Text = IMSList.ActionFlag.FirstOrDefault(x => x.Code == (item?.PrevActionFlag ?? ""))?.Name ?? "";
                            xlWorkSheet.Range["A" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["B" + ims].Text = item?.STIN ?? "";
                            xlWorkSheet.Range["B" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["C" + ims].Text = item?.STINTradeName ?? "";
                            xlWorkSheet.Range["C" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // Columns D and E carry the invoice being amended: its original number
                            // and, when one is set, its original date.
                            xlWorkSheet.Range["D" + ims].Text = item?.OrgInvoiceNum ?? "";
                            xlWorkSheet.Range["D" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            if(item.OrgInvoiceDate != null && item.OrgInvoiceDate != default(DateTime))
                                xlWorkSheet.Range["E" + ims].Text = item.OrgInvoiceDate.Value.ToString("dd/MM/yyyy");
                            xlWorkSheet.Range["E" + ims].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            // Column F is the current invoice number after amendment.
                            xlWorkSheet.Range["F" + ims].Text = item?.InvoiceNum ?? "";
                            xlWorkSheet.Range["F" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // Column G shows the invoice type name, one column later than it
                            // appears on the B2B sheet.
                            xlWorkSheet.Range["G" + ims].Text = GSTR2List.B2BInvoiceType?.FirstOrDefault(x => x.Code == item.InvoiceType)?.Name ?? "";
                            xlWorkSheet.Range["G" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // Column H holds the amended invoice date, under the same null and
                            // default(DateTime) rule as other dates.
                            if(item.InvoiceDate!=null && item.InvoiceDate != default(DateTime))
                                xlWorkSheet.Range["H" + ims].Text = item.InvoiceDate.Value.ToString("dd/MM/yyyy");
                            xlWorkSheet.Range["H" + ims].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["I" + ims].Value2 = (item?.InvoiceValue ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["I" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["J" + ims].Text = SharedLists.StateCodeList?.FirstOrDefault(x => x.Code == item.POS)?.Name ?? "";
                            xlWorkSheet.Range["J" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["K" + ims].Value2 = (item?.TaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["K" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["L" + ims].Value2 = (item?.IGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["L" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["M" + ims].Value2 = (item?.CGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["M" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["N" + ims].Value2 = (item?.SGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["N" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["O" + ims].Value2 = (item?.InvCessAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["O" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // Columns P and Q hold the source type and the supplier filing status
                            // as stored.
                            xlWorkSheet.Range["P" + ims].Text = item?.InvoiceSourceType ?? "";
                            xlWorkSheet.Range["P" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["Q" + ims].Text = item?.SupplierFilingStatus ?? "";
                            xlWorkSheet.Range["Q" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // Column R is the return period, built from the month lookup and the
                            // remaining characters exactly as on the B2B sheet.
                            if(!string.IsNullOrEmpty(item.InvReturnPeriod))
                                xlWorkSheet.Range["R" + ims].Text = SharedLists.MonthList.FirstOrDefault(x=>x.Code == item.InvReturnPeriod.Substring(0,2)).Name + "-" + item.InvReturnPeriod.Substring(2);
                            xlWorkSheet.Range["R" + ims].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            // Column S translates ItcRedRequired through YesNoList. A code missing
                            // from the list, or a null list, gives an empty cell.
                            xlWorkSheet.Range["S" + ims].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == item.ItcRedRequired)?.Name ?? "";
                            xlWorkSheet.Range["S" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // Columns T to W are the declared IGST, CGST, SGST and cess amounts,
                            // written as en-IN text like the other amounts.
                            xlWorkSheet.Range["T" + ims].Value2 = (item?.DeclaredIgstAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["T" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["U" + ims].Value2 = (item?.DeclaredCgstAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["U" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["V" + ims].Value2 = (item?.DeclaredSgstAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["V" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["W" + ims].Value2 = (item?.DeclaredCessAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["W" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // Column X holds the remark, the last column on the amended invoice
                            // sheet.
                            xlWorkSheet.Range["X" + ims].Text = item?.ReasonOrRemark ?? "";
                            xlWorkSheet.Range["X" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // The counter moves on once per amended invoice.
                            ims++;
                        }

                    }

                    // In this section the pause comes before the status text changes, so it runs
                    // while the previous label is still on screen.
                    await Task.Delay(20);
                    ProgressPanel.progressText = "Exporting IMS - B2B-DN Details...";
                    // Sheet index 4 is the debit note sheet.
                    xlWorkSheet = xlWorkBook.Worksheets[4];
                    // Debit and credit notes share one collection and are split by NoteType. "D"
                    // goes to this sheet and "C" goes to the CN sheet. Notes with any other type
                    // appear on neither sheet.
                    List<IMSModel.B2BCreditDebit> B2BCDN = DataSource?.B2BCDNR?.Where(x => x.NoteType == "D")?.ToList();
                    // NoteType is compared with ordinal, case-sensitive string equality, so only
                    // an exact "D" counts. For notes typed "D", "C", "D", this list holds two
                    // notes and the credit note sheet gets one.
                    if (B2BCDN != null && B2BCDN.Count() > 0)
                    {
                        // Debit note rows also start at 7, below the template header.
                        int ims = 7;
                        // Notes reuse the invoice layout, but the note number and note date take
                        // the invoice number and date columns.
                        foreach (var item in B2BCDN)
                        {
                            // Column A shows the previous action flag by name, or stays empty when
                            // the code is unknown.
                            xlWorkSheet.Range["A" + ims].Text = IMSList.ActionFlag.FirstOrDefault(x => x.Code == (item?.PrevActionFlag ?? ""))?.Name ?? "";
                            xlWorkSheet.Range["A" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["B" + ims].Text = item?.STIN ?? "";
                            xlWorkSheet.Range["B" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["C" + ims].Text = item?.STINTradeName ?? "";
                            xlWorkSheet.Range["C" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // Column D holds the note number where the invoice sheets put the
                            // invoice number.
                            xlWorkSheet.Range["D" + ims].Text = item?.NoteNum ?? "";
                            xlWorkSheet.Range["D" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // Notes are still classified through B2BInvoiceType, the same list
                            // used for invoices.
                            xlWorkSheet.Range["E" + ims].Text = GSTR2List.B2BInvoiceType?.FirstOrDefault(x => x.Code == item.InvoiceType)?.Name ?? "";
                            xlWorkSheet.Range["E" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // Column F is the note date, shown as dd/MM/yyyy when one is present.
                            if(item.NoteDate!= null && item.NoteDate != default(DateTime))
                                xlWorkSheet.Range["F" + ims].Text = item.NoteDate.Value.ToString("dd/MM/yyyy");
                            xlWorkSheet.Range["F" + ims].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            // Columns G through M follow the B2B invoice layout: note value, place
                            // of supply, then taxable value and the tax amounts.
                            xlWorkSheet.Range["G" + ims].Value2 = (item?.InvoiceValue ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["G" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["H" + ims].Text = SharedLists.StateCodeList?.FirstOrDefault(x => x.Code == item.POS)?.Name ?? "";
                            xlWorkSheet.Range["H" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["I" + ims].Value2 = (item?.TaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["I" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["J" + ims].Value2 = (item?.IGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["J" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["K" + ims].Value2 = (item?.CGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["K" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["L" + ims].Value2 = (item?.SGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["L" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["M" + ims].Value2 = (item?.InvCessAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["M" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // Columns N and O carry the source type and the filing status
                            // unchanged.
                            xlWorkSheet.Range["N" + ims].Text = item?.InvoiceSourceType ?? "";
                            xlWorkSheet.Range["N" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["O" + ims].Text = item?.SupplierFilingStatus ?? "";
                            xlWorkSheet.Range["O" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // Column P shows the return period as the month name, a hyphen, and
                            // then the remaining characters.
                            if (!string.IsNullOrEmpty(item.InvReturnPeriod))
                                xlWorkSheet.Range["P" + ims].Text = SharedLists.MonthList.FirstOrDefault(x=>x.Code == item.InvReturnPeriod.Substring(0,2)).Name + "-" + item.InvReturnPeriod.Substring(2);
                            // Column Q is the final column here. The debit note sheet carries no
                            // ITC reduction flag and no declared amounts.
                            xlWorkSheet.Range["Q" + ims].Text = item?.ReasonOrRemark ?? "";
                            xlWorkSheet.Range["Q" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // One row is used per debit note.
                            ims++;
                        }

                    }

                    // Another short yield comes before the amended debit note section begins.
                    await Task.Delay(20);
                    ProgressPanel.progressText = "Exporting IMS - B2B-DNA Details...";
                    // Sheet index 5 holds the amended debit notes.
                    xlWorkSheet = xlWorkBook.Worksheets[5];
                    // Amended notes are split the same way from B2BCDNRA. "D" goes here and "C"
                    // goes to the CNA sheet.
                    List<IMSModel.B2BCreditDebitAmendment> B2BCDNA = DataSource?.B2BCDNRA?.Where(x => x.NoteType == "D")?.ToList();
                    // The filtered list is null only when DataSource or B2BCDNRA is null. An empty
                    // list also skips the loop, leaving the template as it is.
                    if (B2BCDNA != null && B2BCDNA.Count() > 0)
                    {
                        // Rows for amended debit notes start at 7.
                        int ims = 7;
                        foreach (var item in B2BCDNA)
                        {
                            // The previous action flag is resolved by name exactly as on the other
                            // detail sheets.
                            xlWorkSheet.Range["A" + ims].Text = IMSList.ActionFlag.FirstOrDefault(x => x.Code == (item?.PrevActionFlag ?? ""))?.Name ?? "";
                            xlWorkSheet.Range["A" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["B" + ims].Text = item?.STIN ?? "";
                            xlWorkSheet.Range["B" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["C" + ims].Text = item?.STINTradeName ?? "";
                            xlWorkSheet.Range["C" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // For amendments, columns D and E carry the original note being
                            // amended, and F and H carry the amended note.
                            xlWorkSheet.Range["D" + ims].Text = item?.OrgNoteNum ?? "";
                            xlWorkSheet.Range["D" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            if (item.OrgNoteDate != null && item.OrgNoteDate != default(DateTime))
                                xlWorkSheet.Range["E" + ims].Text = item.OrgNoteDate.Value.ToString("dd/MM/yyyy");
                            xlWorkSheet.Range["E" + ims].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            // Column F is the current note number after amendment.
                            xlWorkSheet.Range["F" + ims].Text = item?.NoteNum ?? "";
                            xlWorkSheet.Range["F" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // Column G shows the note's invoice type name.
                            xlWorkSheet.Range["G" + ims].Text = GSTR2List.B2BInvoiceType?.FirstOrDefault(x => x.Code == item.InvoiceType)?.Name ?? "";
                            xlWorkSheet.Range["G" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // Column H shows the amended note date when it is set and not
                            // default(DateTime).
                            if (item.NoteDate != null && item.NoteDate != default(DateTime))
                                xlWorkSheet.Range["H" + ims].Text = item.NoteDate.Value.ToString("dd/MM/yyyy");
                            xlWorkSheet.Range["H" + ims].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["I" + ims].Value2 = (item?.InvoiceValue ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["I" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["J" + ims].Text = SharedLists.StateCodeList?.FirstOrDefault(x => x.Code == item.POS)?.Name ?? "";
                            xlWorkSheet.Range["J" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["K" + ims].Value2 = (item?.TaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["K" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["L" + ims].Value2 = (item?.IGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["L" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["M" + ims].Value2 = (item?.CGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["M" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["N" + ims].Value2 = (item?.SGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["N" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["O" + ims].Value2 = (item?.InvCessAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["O" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // Columns P and Q take the source type and the filing status.
                            xlWorkSheet.Range["P" + ims].Text = item?.InvoiceSourceType ?? "";
                            xlWorkSheet.Range["P" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["Q" + ims].Text = item?.SupplierFilingStatus ?? "";
                            xlWorkSheet.Range["Q" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // Column R carries the return period.
                            if (!string.IsNullOrEmpty(item.InvReturnPeriod))
                                xlWorkSheet.Range["R" + ims].Text = SharedLists.MonthList.FirstOrDefault(x => x.Code == item.InvReturnPeriod.Substring(0, 2)).Name + "-" + item.InvReturnPeriod.Substring(2);
                            xlWorkSheet.Range["R" + ims].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            // Column S shows the ITC reduction flag as Yes/No text taken from
                            // YesNoList.
                            xlWorkSheet.Range["S" + ims].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == item.ItcRedRequired)?.Name ?? "";
                            xlWorkSheet.Range["S" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // Columns T to W hold the declared amounts, in the order IGST, CGST,
                            // SGST and cess.
                            xlWorkSheet.Range["T" + ims].Value2 = (item?.DeclaredIgstAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["T" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["U" + ims].Value2 = (item?.DeclaredCgstAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["U" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["V" + ims].Value2 = (item?.DeclaredSgstAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["V" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["W" + ims].Value2 = (item?.DeclaredCessAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["W" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // Column X is the remark column, the last on this sheet.
                            xlWorkSheet.Range["X" + ims].Text = item?.ReasonOrRemark ?? "";
                            xlWorkSheet.Range["X" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // One row is used per amended debit note.
                            ims++;
                        }

                    }

                    await Task.Delay(20);
                    ProgressPanel.progressText = "Exporting IMS - B2B-CN Details...";
                    // Sheet index 6 holds the credit notes.
                    xlWorkSheet = xlWorkBook.Worksheets[6];
                    // Credit notes from B2BCDNR. This sheet also carries the ITC reduction flag
                    // and declared amounts, so its layout differs from the debit note sheet from
                    // column Q onward.
                    List<IMSModel.B2BCreditDebit> B2BCDNC = DataSource?.B2BCDNR?.Where(x => x.NoteType == "C")?.ToList();
                    // The credit note list is filtered separately from B2BCDNR, so the debit note
                    // filter above does not affect it.
                    if (B2BCDNC != null && B2BCDNC.Count() > 0)
                    {
                        // Credit note rows start at 7.
                        int ims = 7;
                        foreach (var item in B2BCDNC)
                        {
                            xlWorkSheet.Range["A" + ims].Text = IMSList.ActionFlag.FirstOrDefault(x => x.Code == (item?.PrevActionFlag ?? ""))?.Name ?? "";
                            xlWorkSheet.Range["A" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["B" + ims].Text = item?.STIN ?? "";
                            xlWorkSheet.Range["B" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["C" + ims].Text = item?.STINTradeName ?? "";
                            xlWorkSheet.Range["C" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // Column D is the credit note number.
                            xlWorkSheet.Range["D" + ims].Text = item?.NoteNum ?? "";
                            xlWorkSheet.Range["D" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["E" + ims].Text = GSTR2List.B2BInvoiceType?.FirstOrDefault(x => x.Code == item.InvoiceType)?.Name ?? "";
                            xlWorkSheet.Range["E" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // Column F holds the note date, left empty for null or
                            // default(DateTime).
                            if (item.NoteDate != null && item.NoteDate != default(DateTime))
                                xlWorkSheet.Range["F" + ims].Text = item.NoteDate.Value.ToString("dd/MM/yyyy");
                            xlWorkSheet.Range["F" + ims].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            // Columns G to M repeat the debit note layout: value, place of supply,
                            // taxable value and the three tax amounts plus cess.
                            xlWorkSheet.Range["G" + ims].Value2 = (item?.InvoiceValue ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["G" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["H" + ims].Text = SharedLists.StateCodeList?.FirstOrDefault(x => x.Code == item.POS)?.Name ?? "";
                            xlWorkSheet.Range["H" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["I" + ims].Value2 = (item?.TaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["I" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["J" + ims].Value2 = (item?.IGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["J" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["K" + ims].Value2 = (item?.CGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["K" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["L" + ims].Value2 = (item?.SGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["L" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["M" + ims].Value2 = (item?.InvCessAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["M" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // Columns N and O hold the source type and the filing status as
                            // stored.
                            xlWorkSheet.Range["N" + ims].Text = item?.InvoiceSourceType ?? "";
                            xlWorkSheet.Range["N" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["O" + ims].Text = item?.SupplierFilingStatus ?? "";
                            xlWorkSheet.Range["O" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // Column P is the return period.
                            if (!string.IsNullOrEmpty(item.InvReturnPeriod))
                                xlWorkSheet.Range["P" + ims].Text = SharedLists.MonthList.FirstOrDefault(x => x.Code == item.InvReturnPeriod.Substring(0, 2)).Name + "-" + item.InvReturnPeriod.Substring(2);
                            xlWorkSheet.Range["P" + ims].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            // Column Q holds the ITC reduction flag, placed directly after the
                            // return period on this sheet.
                            xlWorkSheet.Range["Q" + ims].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == item.ItcRedRequired)?.Name ?? "";
                            xlWorkSheet.Range["Q" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // Columns R to U carry the declared amounts. For example, a
                            // DeclaredIgstAmt of 2500 appears in R as "2,500.00".
                            xlWorkSheet.Range["R" + ims].Value2 = (item?.DeclaredIgstAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["R" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["S" + ims].Value2 = (item?.DeclaredCgstAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["S" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["T" + ims].Value2 = (item?.DeclaredSgstAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["T" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["U" + ims].Value2 = (item?.DeclaredCessAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["U" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // Column V closes the credit note row with the remark.
                            xlWorkSheet.Range["V" + ims].Text = item?.ReasonOrRemark ?? "";
                            xlWorkSheet.Range["V" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // One row is used per credit note.
                            ims++;
                        }

                    }

                    await Task.Delay(20);
                    ProgressPanel.progressText = "Exporting IMS - B2B-CNA Details...";
                    // Sheet index 7 holds the amended credit notes.
                    xlWorkSheet = xlWorkBook.Worksheets[7];
                    // Amended credit notes. The column layout matches the amended debit note
                    // sheet.
                    List<IMSModel.B2BCreditDebitAmendment> B2BCDNCA = DataSource?.B2BCDNRA?.Where(x => x.NoteType == "C")?.ToList();
                    // Only amended notes whose NoteType is exactly "C" reach this sheet.
                    if (B2BCDNCA != null && B2BCDNCA.Count() > 0)
                    {
                        // Rows for amended credit notes start at 7.
                        int ims = 7;
                        foreach (var item in B2BCDNCA)
                        {
                            xlWorkSheet.Range["A" + ims].Text = IMSList.ActionFlag.FirstOrDefault(x => x.Code == (item?.PrevActionFlag ?? ""))?.Name ?? "";
                            xlWorkSheet.Range["A" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["B" + ims].Text = item?.STIN ?? "";
                            xlWorkSheet.Range["B" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["C" + ims].Text = item?.STINTradeName ?? "";
                            xlWorkSheet.Range["C" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // Columns D and E describe the original credit note, while F and H
                            // describe the amended one.
                            xlWorkSheet.Range["D" + ims].Text = item?.OrgNoteNum ?? "";
                            xlWorkSheet.Range["D" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            if (item.OrgNoteDate != null && item.OrgNoteDate != default(DateTime))
                                xlWorkSheet.Range["E" + ims].Text = item.OrgNoteDate.Value.ToString("dd/MM/yyyy");
                            xlWorkSheet.Range["E" + ims].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["F" + ims].Text = item?.NoteNum ?? "";
                            xlWorkSheet.Range["F" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["G" + ims].Text = GSTR2List.B2BInvoiceType?.FirstOrDefault(x => x.Code == item.InvoiceType)?.Name ?? "";
                            xlWorkSheet.Range["G" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            if (item.NoteDate != null && item.NoteDate != default(DateTime))
                                xlWorkSheet.Range["H" + ims].Text = item.NoteDate.Value.ToString("dd/MM/yyyy");
                            xlWorkSheet.Range["H" + ims].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["I" + ims].Value2 = (item?.InvoiceValue ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["I" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["J" + ims].Text = SharedLists.StateCodeList?.FirstOrDefault(x => x.Code == item.POS)?.Name ?? "";
                            xlWorkSheet.Range["J" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["K" + ims].Value2 = (item?.TaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["K" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["L" + ims].Value2 = (item?.IGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["L" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["M" + ims].Value2 = (item?.CGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["M" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["N" + ims].Value2 = (item?.SGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["N" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["O" + ims].Value2 = (item?.InvCessAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["O" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // Column P is the source type and column Q the filing status.
                            xlWorkSheet.Range["P" + ims].Text = item?.InvoiceSourceType ?? "";
                            xlWorkSheet.Range["P" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["Q" + ims].Text = item?.SupplierFilingStatus ?? "";
                            xlWorkSheet.Range["Q" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // Column R is the return period.
                            if (!string.IsNullOrEmpty(item.InvReturnPeriod))
                                xlWorkSheet.Range["R" + ims].Text = SharedLists.MonthList.FirstOrDefault(x => x.Code == item.InvReturnPeriod.Substring(0, 2)).Name + "-" + item.InvReturnPeriod.Substring(2);
                            xlWorkSheet.Range["R" + ims].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            // Column S is the ITC reduction flag from YesNoList.
                            xlWorkSheet.Range["S" + ims].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == item.ItcRedRequired)?.Name ?? "";
                            xlWorkSheet.Range["S" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // Columns T to W hold the declared amounts.
                            xlWorkSheet.Range["T" + ims].Value2 = (item?.DeclaredIgstAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["T" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["U" + ims].Value2 = (item?.DeclaredCgstAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["U" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["V" + ims].Value2 = (item?.DeclaredSgstAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["V" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["W" + ims].Value2 = (item?.DeclaredCessAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["W" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // Column X is the remark, the last column for amended credit notes.
                            xlWorkSheet.Range["X" + ims].Text = item?.ReasonOrRemark ?? "";
                            xlWorkSheet.Range["X" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            ims++;
                        }

                    }

                    await Task.Delay(20);
                    ProgressPanel.progressText = "Exporting IMS - ECOM Details...";
                    // Sheet index 8 is the ECOM sheet.
                    xlWorkSheet = xlWorkBook.Worksheets[8];
                    // ECOM rows have no invoice type column, so each later column sits one place
                    // left of the B2B layout.
                    if (DataSource.EcomInvs != null && DataSource.EcomInvs.Count() > 0)
                    {
                        // ECOM rows start at 7.
                        int ims = 7;
                        foreach (var item in DataSource.EcomInvs)
                        {
                            // ECOM rows reuse the action flag, supplier and invoice number layout
                            // of columns A to D.
                            xlWorkSheet.Range["A" + ims].Text = IMSList.ActionFlag.FirstOrDefault(x => x.Code == (item?.PrevActionFlag ?? ""))?.Name ?? "";
                            xlWorkSheet.Range["A" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["B" + ims].Text = item?.STIN ?? "";
                            xlWorkSheet.Range["B" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["C" + ims].Text = item?.STINTradeName ?? "";
                            xlWorkSheet.Range["C" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["D" + ims].Text = item?.InvoiceNum ?? "";
                            xlWorkSheet.Range["D" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // Column E takes the invoice date, one column earlier than on the B2B
                            // sheet.
                            if (item.InvoiceDate != null && item.InvoiceDate != default(DateTime))
                                xlWorkSheet.Range["E" + ims].Text = item.InvoiceDate.Value.ToString("dd/MM/yyyy");
                            xlWorkSheet.Range["E" + ims].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            // Column F is the invoice value, and column G below shows the place of
                            // supply name.
                            xlWorkSheet.Range["F" + ims].Value2 = (item?.InvoiceValue ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["F" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["G" + ims].Text = SharedLists.StateCodeList?.FirstOrDefault(x => x.Code == item.POS)?.Name ?? "";
                            xlWorkSheet.Range["G" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // Columns H to L hold the taxable value, IGST, CGST, SGST and cess.
                            xlWorkSheet.Range["H" + ims].Value2 = (item?.TaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["H" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["I" + ims].Value2 = (item?.IGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["I" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["J" + ims].Value2 = (item?.CGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["J" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["K" + ims].Value2 = (item?.SGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["K" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["L" + ims].Value2 = (item?.InvCessAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["L" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // Columns M and N carry the source type and the filing status.
                            xlWorkSheet.Range["M" + ims].Text = item?.InvoiceSourceType ?? "";
                            xlWorkSheet.Range["M" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["N" + ims].Text = item?.SupplierFilingStatus ?? "";
                            xlWorkSheet.Range["N" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // Column O shows the return period.
                            if (!string.IsNullOrEmpty(item.InvReturnPeriod))
                                xlWorkSheet.Range["O" + ims].Text = SharedLists.MonthList.FirstOrDefault(x => x.Code == item.InvReturnPeriod.Substring(0, 2)).Name + "-" + item.InvReturnPeriod.Substring(2);
                            xlWorkSheet.Range["O" + ims].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            // Column P, the remark, is the last ECOM column. ECOM rows have no ITC
                            // reduction flag and no declared amounts.
                            xlWorkSheet.Range["P" + ims].Text = item?.ReasonOrRemark ?? "";
                            xlWorkSheet.Range["P" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // One row is used per ECOM invoice.
                            ims++;
                        }

                    }

                    await Task.Delay(20);
                    ProgressPanel.progressText = "Exporting IMS - ECOMA Details...";
                    // Sheet index 9 is the last detail sheet, for ECOMA.
                    xlWorkSheet = xlWorkBook.Worksheets[9];
                    // ECOMA rows carry the original invoice number and date, and have no invoice
                    // type column.
                    if (DataSource.EcomaInvs != null && DataSource.EcomaInvs.Count() > 0)
                    {
                        // ECOMA rows start at 7.
                        int ims = 7;
                        foreach (var item in DataSource.EcomaInvs)
                        {
                            xlWorkSheet.Range["A" + ims].Text = IMSList.ActionFlag.FirstOrDefault(x => x.Code == (item?.PrevActionFlag ?? ""))?.Name ?? "";
                            xlWorkSheet.Range["A" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["B" + ims].Text = item?.STIN ?? "";
                            xlWorkSheet.Range["B" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["C" + ims].Text = item?.STINTradeName ?? "";
                            xlWorkSheet.Range["C" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // Columns D and E hold the original invoice number and date.
                            xlWorkSheet.Range["D" + ims].Text = item?.OrgInvoiceNum ?? "";
                            xlWorkSheet.Range["D" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            if (item.OrgInvoiceDate != null && item.OrgInvoiceDate != default(DateTime))
                                xlWorkSheet.Range["E" + ims].Text = item.OrgInvoiceDate.Value.ToString("dd/MM/yyyy");
                            xlWorkSheet.Range["E" + ims].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            // Columns F and G hold the amended invoice number and date.
                            xlWorkSheet.Range["F" + ims].Text = item?.InvoiceNum ?? "";
                            xlWorkSheet.Range["F" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            if (item.InvoiceDate != null && item.InvoiceDate != default(DateTime))
                                xlWorkSheet.Range["G" + ims].Text = item.InvoiceDate.Value.ToString("dd/MM/yyyy");
                            xlWorkSheet.Range["G" + ims].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["H" + ims].Value2 = (item?.InvoiceValue ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["H" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["I" + ims].Text = SharedLists.StateCodeList?.FirstOrDefault(x => x.Code == item.POS)?.Name ?? "";
                            xlWorkSheet.Range["I" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // Columns J to N hold the taxable value and the tax amounts.
                            xlWorkSheet.Range["J" + ims].Value2 = (item?.TaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["J" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["K" + ims].Value2 = (item?.IGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["K" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["L" + ims].Value2 = (item?.CGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["L" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["M" + ims].Value2 = (item?.SGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["M" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["N" + ims].Value2 = (item?.InvCessAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["N" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // Column O is the source type and column P the filing status.
                            xlWorkSheet.Range["O" + ims].Text = item?.InvoiceSourceType ?? "";
                            xlWorkSheet.Range["O" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["P" + ims].Text = item?.SupplierFilingStatus ?? "";
                            xlWorkSheet.Range["P" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // Column Q is the return period.
                            if (!string.IsNullOrEmpty(item.InvReturnPeriod))
                                xlWorkSheet.Range["Q" + ims].Text = SharedLists.MonthList.FirstOrDefault(x => x.Code == item.InvReturnPeriod.Substring(0, 2)).Name + "-" + item.InvReturnPeriod.Substring(2);
                            xlWorkSheet.Range["Q" + ims].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            // Column R is the ITC reduction flag.
                            xlWorkSheet.Range["R" + ims].Text = SharedLists.YesNoList?.FirstOrDefault(x => x.Code == item.ItcRedRequired)?.Name ?? "";
                            xlWorkSheet.Range["R" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // Columns S to V hold the declared IGST, CGST, SGST and cess amounts.
                            xlWorkSheet.Range["S" + ims].Value2 = (item?.DeclaredIgstAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["S" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["T" + ims].Value2 = (item?.DeclaredCgstAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["T" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["U" + ims].Value2 = (item?.DeclaredSgstAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["U" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["V" + ims].Value2 = (item?.DeclaredCessAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                            xlWorkSheet.Range["V" + ims].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // Column W is the remark, the last ECOMA column.
                            xlWorkSheet.Range["W" + ims].Text = item?.ReasonOrRemark ?? "";
                            xlWorkSheet.Range["W" + ims].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // One row is used per amended ECOM invoice.
                            ims++;
                        }

                    }

                    // Saving happens only after every sheet is filled. A failure earlier in the
                    // method means no file is written.
                    ProgressPanel.progressText = "Saving IMS Excel...";
                    // The shorter pause lets the saving label render before SaveAs, which runs
                    // without yielding.
                    await Task.Delay(10);
                    // SaveFileDialog asks for confirmation before an existing file is chosen by
                    // default, so an existing path reaching this point has already been approved
                    // for replacement.
                    xlWorkBook.SaveAs(SaveDialog.FileName);
                    // The workbook is closed before the file is read back for WhatsApp, so the
                    // bytes read are the saved file.
                    xlWorkBook.Close();
                    // IsWhatsAppEnabled gates the prompt entirely. When it is false, the export
                    // ends once the file is saved.
                    if (IsWhatsAppEnabled)
                    {
                        // The prompt appears only after a successful save, and only when WhatsApp
                        // is enabled.
                        if ((System.Windows.MessageBox.Show("Do you want to WhatsApp this file to TaxPayer", "Send WhatsApp With DataSource", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes))
                        {
                            // The message names the taxpayer and GSTIN and uses the same timestamp
                            // format as the header cell.
                            string whatsAppMsgText = string.Format("Dear {0} ({1}) , Your IMS as on {2} is as attach", TaxPayerName, GSTIN, DateTime.Now.ToString("dd-MM-yyyy HH:mm"));
                            // The whole file is read into memory and base64 encoded, which makes
                            // the payload about four thirds of the file size.
                            string base64data = Convert.ToBase64String(File.ReadAllBytes(SaveDialog.FileName));
                            // Path.GetFileName keeps only the name part. A chosen path such as
                            // C:\Out\Report.xlsx is therefore sent as Report.xlsx, and the folder
                            // is not included.
                            string FileName = Path.GetFileName(SaveDialog.FileName);
                            // The event is raised with a null sender. When no handler is attached,
                            // nothing is sent.
                            SendWhatsApp?.Invoke(null, new CiEntitySendWhatsAppMsgEventArgs { base64data = base64data, WhatsAppMsgText = whatsAppMsgText, FileName = FileName });
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Any failure from the template copy, the database, the sheet writes or the save
                // is logged through the progress panel and not rethrown.
                Logger.DBError(ex, ProgressPanel);
            }
            // The flag is cleared after a success, after a cancelled dialog and after a logged
            // failure alike, because the catch above handles every exception.
            ProgressPanel.inProgress = false;
        }
        #endregion Button events

    }
}
