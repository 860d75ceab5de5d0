/*
 * Builds the annual GSTR-2A and GSTR-4A Excel exports of the selected financial year. Each export
 * opens a fresh context on the year's database and reads the stored returns of the year's periods.
 * It flattens their invoice and note collections into DataTables made by DocumentTable and hands
 * them to WriteSheets, which writes one worksheet per table into a Syncfusion workbook. MonthName
 * turns each return's filing period into the month label of its rows. Both exports raise the
 * shared ProgressControlPanel flags before the work and clear them afterwards, whether it ends
 * normally, is cancelled in the dialog or fails.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using EvviTo.Controls;
using EvviTo.Core;
using Syncfusion.XlsIO;

namespace EvviTo
{
    /// <summary>
    /// The annual exports that the report's menu offers and no other piece holds: GSTR-2A party
    /// wise (one workbook per supplier GSTIN) and GSTR-4A with GSTIN as a column (one workbook).
    /// Both read the stored returns of the twelve periods of the selected financial year.
    /// </summary>
    public partial class ReconcilationReportViewModel
    {
        /// <summary>MMyyyy periods of the selected FY "yyyy-yyyy", April to March.</summary>
        private List<string> FinancialYearPeriods()
        {
            // Each month code of SharedLists.MonthList is turned into a filing period by
            // Shared.GetReturnFilingPeriod, so the list keeps MonthList's order; both exports rely
            // on that order through IndexOf to sort returns by period.
            return SharedLists.MonthList.Select(x => Shared.GetReturnFilingPeriod(x.Code, SelectedFY)).ToList();
        }

        private static DataTable DocumentTable(params string[] columns)
        {
            var dt = new DataTable();
            // Every column is typed object so Rows.Add accepts strings, numbers and nulls alike;
            // callers must pass values in the same order as the column names.
            foreach (var c in columns) dt.Columns.Add(c, typeof(object));
            return dt;
        }

        private static string MonthName(string filingPeriod)
        {
            // The first two characters of an MMyyyy period are the month code, so a period
            // starting with 06 gets the name of the MonthList entry with code 06; an unmatched
            // code returns the period unchanged, and a period shorter than two characters makes
            // Substring throw.
            return SharedLists.MonthList.FirstOrDefault(x => x.Code == filingPeriod.Substring(0, 2))?.Name ?? filingPeriod;
        }

        private static void WriteSheets(IWorkbook workbook, params KeyValuePair<string, DataTable>[] sheets)
        {
            // Table i goes into the workbook's i-th worksheet, so the workbook must already hold
            // at least as many worksheets as tables passed; the callers create it with Create(2)
            // and Create(5).
            for (int i = 0; i < sheets.Length; i++)
            {
                IWorksheet worksheet = workbook.Worksheets[i];
                worksheet.Name = sheets[i].Key;
                // The true argument writes the column names as a header row, with the table
                // starting at row 1, column 1.
                worksheet.ImportDataTable(sheets[i].Value, true, 1, 1);
            }
        }

        /// <summary>
        /// GSTR-2A of the year, one workbook per supplier GSTIN (B2B and credit/debit note sheets),
        /// saved in the folder the user picks.
        /// </summary>
        public async void AnnualGSTR2ADataExportToExcel()
        {
            // The progress flags are set before the try and cleared after the catch, so the panel
            // is reset even when the export fails or the folder dialog is cancelled.
            ProgressControlPanel.inProgress = true;
            ProgressControlPanel.progressText = "Fetching GSTR-2A Annual Data...";
            try
            {
                Logger.Info("Start AnnualGSTR2ADataExportToExcel");
                // When blnConsiderViewmodeFor2A is off, this export always reads the "Auto Filled
                // Data" view mode, not the one selected in the report.
                string str2AViewMode = blnConsiderViewmodeFor2A ? SelectedViewMode : "Auto Filled Data";
                // The shared Gstr2Context field is replaced with a context on the selected year's
                // connection string.
                Gstr2Context = new GSTR2Context(Shared.GetCnStrFor(SelectedFY));
                var FilingPeriodList = FinancialYearPeriods();
                var gstr2list = Gstr2Context.dbGstr2.Where(x => x.ClientId == FormInfo.TaxPayerID && FilingPeriodList.Contains(x.FilingPeriod) && x.ViewMode == str2AViewMode)
                    .Include(x => x.B2BInvs).Include(x => x.CreditDebits).ToList();

                FolderBrowserDialog folderDialog = new FolderBrowserDialog { Description = "Folder for the party wise GSTR-2A reports" };
                // Cancelling the dialog writes nothing and shows no message; only the end log line
                // follows.
                if (folderDialog.ShowDialog() == DialogResult.OK)
                {
                    // Suppliers are the CTINs of B2B invoices together with those of credit/debit
                    // notes, with empty ones dropped, deduplicated and sorted, so a supplier that
                    // appears only in notes still gets a workbook.
                    var ctins = gstr2list.SelectMany(x => x.B2BInvs.Select(i => i.CTIN)).Concat(gstr2list.SelectMany(x => x.CreditDebits.Select(n => n.CTIN)))
                        .Where(x => !string.IsNullOrEmpty(x)).Distinct().OrderBy(x => x).ToList();
                    // One engine serves every supplier's workbook; each workbook is closed after
                    // saving and the engine is disposed after the loop.
                    ExcelEngine excelEngine = new ExcelEngine();
                    foreach (var ctin in ctins)
                    {
                        ProgressControlPanel.progressText = "Generating GSTR-2A report of " + ctin + "...";
                        // The short delay yields to the UI so the new progress text can show
                        // before this supplier's rows are built.
                        await Task.Delay(10);
                        var dtB2b = DocumentTable("GSTR2AMonth", "InvoiceNo", "InvoiceDate", "InvoiceValue", "Rate", "TaxableValue", "IGSTAmt", "CGSTAmt", "SGSTAmt", "CessAmt", "PlaceOfSupply", "ReverseCharge", "InvoiceType");
                        var dtCdn = DocumentTable("GSTR2AMonth", "NoteNo", "NoteType", "NoteDate", "InvoiceNo", "InvoiceDate", "NoteValue", "Rate", "TaxableValue", "IGSTAmt", "CGSTAmt", "SGSTAmt", "CessAmt", "PlaceOfSupply");
                        string tradeName = "";
                        // Returns are walked in the year's period order and the supplier's
                        // documents by date within each return, so the rows read month by month.
                        foreach (var gstr2 in gstr2list.OrderBy(x => FilingPeriodList.IndexOf(x.FilingPeriod)))
                        {
                            foreach (var inv in gstr2.B2BInvs.Where(x => x.CTIN == ctin).OrderBy(x => x.InvoiceDate))
                            {
                                // The trade name ends up as the last non-null one met, with notes
                                // coming after invoices in each month; if none is found, the file
                                // name carries only the GSTIN.
                                tradeName = inv.CTINTradeName ?? tradeName;
                                dtB2b.Rows.Add(MonthName(gstr2.FilingPeriod), inv.InvoiceNum, inv.InvoiceDate?.ToString("dd-MM-yyyy"), inv.InvoiceValue, inv.Rate, inv.TaxableValue, inv.IGSTAmt, inv.CGSTAmt, inv.SGSTAmt, inv.InvCessAmt, inv.POS, inv.ReverseCharge, inv.InvoiceType);
                            }
                            foreach (var note in gstr2.CreditDebits.Where(x => x.CTIN == ctin).OrderBy(x => x.NoteDate))
                            {
                                tradeName = note.CTINTradeName ?? tradeName;
                                dtCdn.Rows.Add(MonthName(gstr2.FilingPeriod), note.NoteNum, note.NoteType, note.NoteDate?.ToString("dd-MM-yyyy"), note.InvoiceNum, note.InvoiceDate?.ToString("dd-MM-yyyy"), note.NoteValue, note.Rate, note.TaxableValue, note.IGSTAmt, note.CGSTAmt, note.SGSTAmt, note.InvCessAmt, note.PlaceOfSupply);
                            }
                        }
                        IWorkbook xlWorkBook = excelEngine.Excel.Workbooks.Create(2);
                        WriteSheets(xlWorkBook, new KeyValuePair<string, DataTable>("B2B", dtB2b), new KeyValuePair<string, DataTable>("CDNR", dtCdn));
                        // Characters invalid in file names are dropped from the trade name by
                        // splitting on them and joining the pieces, so "A/B Traders" becomes "AB
                        // Traders".
                        string fileName = ctin + (string.IsNullOrEmpty(tradeName) ? "" : " - " + string.Concat(tradeName.Split(Path.GetInvalidFileNameChars()))) + " - " + SelectedFY + " - GSTR2A Annual Data.xlsx";
                        xlWorkBook.SaveAs(Path.Combine(folderDialog.SelectedPath, fileName));
                        xlWorkBook.Close();
                    }
                    excelEngine.Dispose();
                    // An empty supplier list writes no files and reports that no data was found
                    // for the year.
                    System.Windows.MessageBox.Show(ctins.Count == 0 ? "No GSTR-2A data found for " + SelectedFY : "Export to Excel Successful");
                }
                Logger.Info("End AnnualGSTR2ADataExportToExcel");
            }
            catch (Exception ex)
            {
                // The method is async void, so the exception is only logged here and never reaches
                // a caller.
                Logger.DBError(ex, ProgressControlPanel);
            }
            ProgressControlPanel.progressText = "";
            ProgressControlPanel.inProgress = false;
        }

        /// <summary>
        /// GSTR-4A of the year in one workbook, the supplier's GSTIN and trade name as columns (B2B,
        /// B2BA, CDNR, CDNRA and TDS sheets), saved where the user picks.
        /// </summary>
        public async void AnnualGSTR4ADataGSTNWiseExportToExcel()
        {
            ProgressControlPanel.inProgress = true;
            ProgressControlPanel.progressText = "Fetching GSTR-4A Annual Data...";
            try
            {
                Logger.Info("Start AnnualGSTR4ADataGSTNWiseExportToExcel");
                Gstr4AContext = new GSTR4AContext(Shared.GetCnStrFor(SelectedFY));
                var FilingPeriodList = FinancialYearPeriods();
                // This export always uses the selected view mode. The sort by position in the
                // period list runs in memory, on the list that ToList returns.
                var gstr4Alist = Gstr4AContext.dbGstr4A.Where(x => x.ClientId == FormInfo.TaxPayerID && FilingPeriodList.Contains(x.FilingPeriod) && x.ViewMode == SelectedViewMode)
                    .Include(x => x.B2B).Include(x => x.B2BA).Include(x => x.CDNR).Include(x => x.CDNRA).Include(x => x.TDS).ToList()
                    .OrderBy(x => FilingPeriodList.IndexOf(x.FilingPeriod)).ToList();

                SaveFileDialog SaveDialog = new SaveFileDialog();
                SaveDialog.Filter = "Excel Files (*.xlsx)|*.xlsx";
                // The suggested name is the taxpayer's GSTIN, the year and a fixed suffix; the
                // filter supplies the .xlsx extension.
                SaveDialog.FileName = FormInfo.GSTIN + "-" + SelectedFY + " - GSTR4A Annual Data";
                if (SaveDialog.ShowDialog() == DialogResult.OK)
                {
                    ProgressControlPanel.progressText = "Generating GSTR-4A Annual Data Report...";
                    await Task.Delay(10);
                    string[] invoiceColumns = { "GSTIN", "TradeName", "GSTR4AMonth", "InvoiceNo", "InvoiceDate", "InvoiceValue", "InvoiceType", "PlaceOfSupply", "ReverseCharge", "Rate", "TaxableValue", "IGSTAmt", "CGSTAmt", "SGSTAmt", "CessAmt", "SupplierFilingPeriod", "SupplierFilingDate" };
                    string[] noteColumns = { "GSTIN", "TradeName", "GSTR4AMonth", "NoteNo", "NoteType", "NoteDate", "NoteValue", "InvoiceNo", "InvoiceDate", "PlaceOfSupply", "ReverseCharge", "Rate", "TaxableValue", "IGSTAmt", "CGSTAmt", "SGSTAmt", "CessAmt", "SupplierFilingPeriod", "SupplierFilingDate" };
                    var dtB2b = DocumentTable(invoiceColumns);
                    var dtB2ba = DocumentTable(invoiceColumns);
                    var dtCdnr = DocumentTable(noteColumns);
                    var dtCdnra = DocumentTable(noteColumns);
                    var dtTds = DocumentTable("GSTIN", "TradeName", "GSTR4AMonth", "AmountDeducted", "CGSTAmt", "SGSTAmt", "TotalAmount");
                    // All months feed the same five tables, and within a month rows are grouped by
                    // supplier GSTIN and then by document date, so every sheet is ordered by month
                    // first and supplier second.
                    foreach (var gstr4A in gstr4Alist)
                    {
                        string month = MonthName(gstr4A.FilingPeriod);
                        foreach (var x in gstr4A.B2B.OrderBy(x => x.Ctin).ThenBy(x => x.InvoiceDate))
                            dtB2b.Rows.Add(x.Ctin, x.CtinTradeName, month, x.InvoiceNumber, x.InvoiceDate?.ToString("dd-MM-yyyy"), x.InvoiceValue, x.InvoiceType, x.PlaceOfSupply, x.ReverseCharge, x.Rate, x.TaxableValue, x.IgstAmount, x.CgstAmount, x.SgstAmount, x.CessAmount, x.SupplierFilingPeriod, x.SupplierFilingDate?.ToString("dd-MM-yyyy"));
                        foreach (var x in gstr4A.B2BA.OrderBy(x => x.Ctin).ThenBy(x => x.InvoiceDate))
                            dtB2ba.Rows.Add(x.Ctin, x.CtinTradeName, month, x.InvoiceNumber, x.InvoiceDate?.ToString("dd-MM-yyyy"), x.InvoiceValue, x.InvoiceType, x.PlaceOfSupply, x.ReverseCharge, x.Rate, x.TaxableValue, x.IgstAmount, x.CgstAmount, x.SgstAmount, x.CessAmount, x.SupplierFilingPeriod, x.SupplierFilingDate?.ToString("dd-MM-yyyy"));
                        foreach (var x in gstr4A.CDNR.OrderBy(x => x.Ctin).ThenBy(x => x.NoteDate))
                            dtCdnr.Rows.Add(x.Ctin, x.CtinTradeName, month, x.NoteNumber, x.NoteType, x.NoteDate?.ToString("dd-MM-yyyy"), x.NoteValue, x.InvoiceNumber, x.InvoiceDate?.ToString("dd-MM-yyyy"), x.PlaceOfSupply, x.ReverseCharge, x.Rate, x.TaxableValue, x.IgstAmount, x.CgstAmount, x.SgstAmount, x.CessAmount, x.SupplierFilingPeriod, x.SupplierFilingDate?.ToString("dd-MM-yyyy"));
                        // For amended notes the NoteValue column is filled from TotalNoteValue.
                        foreach (var x in gstr4A.CDNRA.OrderBy(x => x.Ctin).ThenBy(x => x.NoteDate))
                            dtCdnra.Rows.Add(x.Ctin, x.CtinTradeName, month, x.NoteNumber, x.NoteType, x.NoteDate?.ToString("dd-MM-yyyy"), x.TotalNoteValue, x.InvoiceNumber, x.InvoiceDate?.ToString("dd-MM-yyyy"), x.PlaceOfSupply, x.ReverseCharge, x.Rate, x.TaxableValue, x.IgstAmount, x.CgstAmount, x.SgstAmount, x.CessAmount, x.SupplierFilingPeriod, x.SupplierFilingDate?.ToString("dd-MM-yyyy"));
                        foreach (var x in gstr4A.TDS.OrderBy(x => x.Gstin))
                            dtTds.Rows.Add(x.Gstin, x.GstinTradeName, month, x.AmountDeducted, x.CgstAmount, x.SgstAmount, x.TotalAmount);
                    }
                    ExcelEngine excelEngine = new ExcelEngine();
                    IWorkbook xlWorkBook = excelEngine.Excel.Workbooks.Create(5);
                    WriteSheets(xlWorkBook, new KeyValuePair<string, DataTable>("B2B", dtB2b), new KeyValuePair<string, DataTable>("B2BA", dtB2ba),
                        new KeyValuePair<string, DataTable>("CDNR", dtCdnr), new KeyValuePair<string, DataTable>("CDNRA", dtCdnra), new KeyValuePair<string, DataTable>("TDS", dtTds));
                    xlWorkBook.SaveAs(SaveDialog.FileName);
                    xlWorkBook.Close();
                    excelEngine.Dispose();
                    // The success message appears even when every table is empty, in which case
                    // each sheet holds only its header row.
                    System.Windows.MessageBox.Show("Export to Excel Successful");
                }
                Logger.Info("End AnnualGSTR4ADataGSTNWiseExportToExcel");
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressControlPanel);
            }
            ProgressControlPanel.progressText = "";
            ProgressControlPanel.inProgress = false;
        }
    }
}
