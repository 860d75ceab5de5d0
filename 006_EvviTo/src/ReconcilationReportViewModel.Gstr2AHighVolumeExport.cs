/*
 * Builds an Excel workbook of one financial year's GSTR-2A records for the current taxpayer with
 * Syncfusion XlsIO and saves it to a file the user picks. The progress panel is reset first. Seven
 * empty DataTables then get fixed column layouts, the year's returns are loaded with a map from
 * each return's id to its period code, and the save dialog is shown. Each sheet follows the same
 * steps: loop over every return writing the title and caption rows and appending converted rows to
 * that sheet's table, import the table under the captions, set formats and autofit. The variable
 * rowDB2B is shared by all sheets and carries the caption row from each header loop to the import
 * after it, so the loop must run before its import. The workbook is saved only after the last
 * sheet, and any exception ends the export with no file.
 */
using Syncfusion.XlsIO;
using System.Data;
using EvviTo.Core;
using System.Windows;
using System.ComponentModel;
using System.Threading.Tasks;
using System;
using Newtonsoft.Json;
using System.Linq;
using static EvviTo.Core.SharedModel;
using System.IO;
using EvviTo.Controls;
using System.Windows.Controls;
using EvviTo.Controls.GSTR;
using EvviTo.Controls.Common;
using RestSharp;
using System.Dynamic;
using GenerateUDIN;
using PrideTor;
using System.Xml.Linq;
using System.Windows.Forms;

namespace EvviTo
{
    public partial class ReconcilationReportViewModel : Workspace, INotifyPropertyChanged
    {
        #region AnnualGSTR2ADataGSTNWiseExportToExcelHighVolume
        /// <summary>
        /// Exports a full financial year of supplier-reported purchase data for the current
        /// taxpayer. The workbook has seven sheets: invoices, amended invoices, credit/debit notes,
        /// amended notes, imports, imports from special zones and distributor credits. It is async
        /// void and runs on the UI thread. Failures are logged and never reach the caller. The
        /// progress panel is reset at the end on both the success and the failure path.
        /// </summary>
        public async void AnnualGSTR2ADataGSTNWiseExportToExcelHighVolume()
        {
            // Marks the panel busy and clears earlier messages. The last two lines of the method
            // undo this whatever happens in between.
            ProgressControlPanel.inProgress = true;
            // Clearing all three message fields, not only progressText, means the panel starts
            // this export without text left over from an earlier database or service action.
            ProgressControlPanel.dbLastAction = "";
            ProgressControlPanel.progressText = "";
            ProgressControlPanel.apiLastAction = "";
            // Target table for the B2B sheet. Its 23 columns are in the same order as the captions
            // A to W written in the header loop, because ImportDataTable below places values by
            // column position and writes no column names. Adding, removing or reordering a column
            // here needs the same change to the captions, the styled header ranges and the column
            // indices used for formatting. SrNo is Int32 and the amounts are Double. InvoiceValue
            // is declared as String, so it goes to the sheet as text.
            DataTable dtB2b = new DataTable();
            dtB2b.Columns.Add("GSTIN", typeof(String));
            dtB2b.Columns.Add("TradeName", typeof(String));
            dtB2b.Columns.Add("SrNo", typeof(Int32));
            dtB2b.Columns.Add("GSTR2AMonth", typeof(String));
            dtB2b.Columns.Add("GSTR3BFilingStatus", typeof(String));
            dtB2b.Columns.Add("FilingPeriodOfGSTR1Or5", typeof(String));
            dtB2b.Columns.Add("DateOfFilingGSTR1Or5", typeof(String));
            dtB2b.Columns.Add("InvoiceNo", typeof(String));
            dtB2b.Columns.Add("InvoiceDate", typeof(String));
            dtB2b.Columns.Add("InvoiceValue", typeof(String));
            dtB2b.Columns.Add("TaxableValue", typeof(Double));
            dtB2b.Columns.Add("Rate", typeof(Double));
            dtB2b.Columns.Add("IGSTAmt", typeof(Double));
            dtB2b.Columns.Add("CGSTAmt", typeof(Double));
            dtB2b.Columns.Add("SGSTAmt", typeof(Double));
            dtB2b.Columns.Add("CessAmt", typeof(Double));
            dtB2b.Columns.Add("PlaceOfSupply", typeof(String));
            dtB2b.Columns.Add("ReverseCharge", typeof(String));
            dtB2b.Columns.Add("InvoiceType", typeof(String));
            dtB2b.Columns.Add("DifferentialPercentage", typeof(Double));
            dtB2b.Columns.Add("DateOfCancellationOfSupplier", typeof(String));
            dtB2b.Columns.Add("ReturnPeriodInWhichInvoiceIsAmended", typeof(String));
            dtB2b.Columns.Add("AmendmentType", typeof(String));

            // Target table for the B2BA sheet. It is the B2B layout with OriginalInvoiceNo and
            // OriginalInvoiceDate inserted after DateOfFilingGSTR1Or5, giving 25 columns that line
            // up with captions A to Y. The two inserted columns are why every later field sits two
            // letters further right than on the B2B sheet, and why the text-format indices after
            // its import differ.
            DataTable dtB2ba = new DataTable();
            dtB2ba.Columns.Add("GSTIN", typeof(String));
            dtB2ba.Columns.Add("TradeName", typeof(String));
            dtB2ba.Columns.Add("SrNo", typeof(Int32));
            dtB2ba.Columns.Add("GSTR2AMonth", typeof(String));
            dtB2ba.Columns.Add("GSTR3BFilingStatus", typeof(String));
            dtB2ba.Columns.Add("FilingPeriodOfGSTR1Or5", typeof(String));
            dtB2ba.Columns.Add("DateOfFilingGSTR1Or5", typeof(String));
            dtB2ba.Columns.Add("OriginalInvoiceNo", typeof(String));
            dtB2ba.Columns.Add("OriginalInvoiceDate", typeof(String));
            dtB2ba.Columns.Add("InvoiceNo", typeof(String));
            dtB2ba.Columns.Add("InvoiceDate", typeof(String));
            dtB2ba.Columns.Add("InvoiceValue", typeof(String));
            dtB2ba.Columns.Add("TaxableValue", typeof(Double));
            dtB2ba.Columns.Add("Rate", typeof(Double));
            dtB2ba.Columns.Add("IGSTAmt", typeof(Double));
            dtB2ba.Columns.Add("CGSTAmt", typeof(Double));
            dtB2ba.Columns.Add("SGSTAmt", typeof(Double));
            dtB2ba.Columns.Add("CessAmt", typeof(Double));
            dtB2ba.Columns.Add("PlaceOfSupply", typeof(String));
            dtB2ba.Columns.Add("ReverseCharge", typeof(String));
            dtB2ba.Columns.Add("InvoiceType", typeof(String));
            dtB2ba.Columns.Add("DifferentialPercentage", typeof(Double));
            dtB2ba.Columns.Add("DateOfCancellationOfSupplier", typeof(String));
            dtB2ba.Columns.Add("ReturnPeriodInWhichInvoiceIsAmended", typeof(String));
            dtB2ba.Columns.Add("AmendmentType", typeof(String));

            // Target table for the CDN sheet, with 27 columns matching captions A to AA. Unlike
            // the invoice tables, SrNo is a String column here, so serial numbers on this sheet
            // are imported as text and not as numbers. The amount columns come after InvoiceType
            // and DifferentialPercentage instead of before PlaceOfSupply. InvoiceDelinkFlag sits
            // between the cancellation date and the amended return period.
            DataTable dtCDN = new DataTable();
            dtCDN.Columns.Add("GSTIN", typeof(String));
            dtCDN.Columns.Add("TradeName", typeof(String));
            dtCDN.Columns.Add("SrNo", typeof(String));
            dtCDN.Columns.Add("GSTR2AMonth", typeof(String));
            dtCDN.Columns.Add("GSTR3BFilingStatus", typeof(String));
            dtCDN.Columns.Add("FilingPeriodOfGSTR1Or5", typeof(String));
            dtCDN.Columns.Add("DateOfFilingGSTR1Or5", typeof(String));
            dtCDN.Columns.Add("NoteNo", typeof(String));
            dtCDN.Columns.Add("NoteType", typeof(String));
            dtCDN.Columns.Add("NoteDate", typeof(String));
            dtCDN.Columns.Add("InvoiceNo", typeof(String));
            dtCDN.Columns.Add("InvoiceDate", typeof(String));
            dtCDN.Columns.Add("NoteValue", typeof(Double));
            dtCDN.Columns.Add("PlaceOfSupply", typeof(String));
            dtCDN.Columns.Add("ReverseCharge", typeof(String));
            dtCDN.Columns.Add("InvoiceType", typeof(String));
            dtCDN.Columns.Add("DifferentialPercentage", typeof(Double));
            dtCDN.Columns.Add("TaxableValue", typeof(Double));
            dtCDN.Columns.Add("Rate", typeof(Double));
            dtCDN.Columns.Add("IGSTAmt", typeof(Double));
            dtCDN.Columns.Add("CGSTAmt", typeof(Double));
            dtCDN.Columns.Add("SGSTAmt", typeof(Double));
            dtCDN.Columns.Add("CessAmt", typeof(Double));
            dtCDN.Columns.Add("DateOfCancellationOfSupplier", typeof(String));
            dtCDN.Columns.Add("InvoiceDelinkFlag", typeof(String));
            dtCDN.Columns.Add("ReturnPeriodInWhichInvoiceIsAmended", typeof(String));
            dtCDN.Columns.Add("AmendmentType", typeof(String));

            // Target table for the CDNA sheet. It is the CDN layout with OriginalNoteNo and
            // OriginalNoteDate inserted after DateOfFilingGSTR1Or5, for 29 columns matching
            // captions A to AC. SrNo is again a String column.
            DataTable dtCDNA = new DataTable();
            dtCDNA.Columns.Add("GSTIN", typeof(String));
            dtCDNA.Columns.Add("TradeName", typeof(String));
            dtCDNA.Columns.Add("SrNo", typeof(String));
            dtCDNA.Columns.Add("GSTR2AMonth", typeof(String));
            dtCDNA.Columns.Add("GSTR3BFilingStatus", typeof(String));
            dtCDNA.Columns.Add("FilingPeriodOfGSTR1Or5", typeof(String));
            dtCDNA.Columns.Add("DateOfFilingGSTR1Or5", typeof(String));
            dtCDNA.Columns.Add("OriginalNoteNo", typeof(String));
            dtCDNA.Columns.Add("OriginalNoteDate", typeof(String));
            dtCDNA.Columns.Add("NoteNo", typeof(String));
            dtCDNA.Columns.Add("NoteType", typeof(String));
            dtCDNA.Columns.Add("NoteDate", typeof(String));
            dtCDNA.Columns.Add("InvoiceNo", typeof(String));
            dtCDNA.Columns.Add("InvoiceDate", typeof(String));
            dtCDNA.Columns.Add("NoteValue", typeof(Double));
            dtCDNA.Columns.Add("PlaceOfSupply", typeof(String));
            dtCDNA.Columns.Add("ReverseCharge", typeof(String));
            dtCDNA.Columns.Add("InvoiceType", typeof(String));
            dtCDNA.Columns.Add("DifferentialPercentage", typeof(Double));
            dtCDNA.Columns.Add("TaxableValue", typeof(Double));
            dtCDNA.Columns.Add("Rate", typeof(Double));
            dtCDNA.Columns.Add("IGSTAmt", typeof(Double));
            dtCDNA.Columns.Add("CGSTAmt", typeof(Double));
            dtCDNA.Columns.Add("SGSTAmt", typeof(Double));
            dtCDNA.Columns.Add("CessAmt", typeof(Double));
            dtCDNA.Columns.Add("DateOfCancellationOfSupplier", typeof(String));
            dtCDNA.Columns.Add("InvoiceDelinkFlag", typeof(String));
            dtCDNA.Columns.Add("ReturnPeriodInWhichInvoiceIsAmended", typeof(String));
            dtCDNA.Columns.Add("AmendmentType", typeof(String));

            // Target table for the IMPG sheet. It has no GSTIN or trade-name columns because
            // import rows are not grouped by supplier, so its ten columns start with SrNo and
            // match captions A to J.
            DataTable dtImpg = new DataTable();
            dtImpg.Columns.Add("SrNo", typeof(String));
            dtImpg.Columns.Add("GSTR2AMonth", typeof(String));
            dtImpg.Columns.Add("ReferenceDate", typeof(String));
            dtImpg.Columns.Add("PortCode", typeof(String));
            dtImpg.Columns.Add("BillOfEntryNumber", typeof(String));
            dtImpg.Columns.Add("BillOfEntryDate", typeof(String));
            dtImpg.Columns.Add("TaxableValue", typeof(Double));
            dtImpg.Columns.Add("IGSTAmt", typeof(Double));
            dtImpg.Columns.Add("CessAmt", typeof(Double));
            dtImpg.Columns.Add("IsBillOfEntryAmended", typeof(String));

            // Target table for the IMPGSEZ sheet, with 12 columns matching captions A to L. The
            // column named GSTIN receives the SEZ supplier's GSTIN and sits under the caption
            // "GSTIN of SEZ Supplier".
            DataTable dtImpgSez = new DataTable();
            dtImpgSez.Columns.Add("GSTIN", typeof(String));
            dtImpgSez.Columns.Add("TradeName", typeof(String));
            dtImpgSez.Columns.Add("SrNo", typeof(String));
            dtImpgSez.Columns.Add("GSTR2AMonth", typeof(String));
            dtImpgSez.Columns.Add("ReferenceDate", typeof(String));
            dtImpgSez.Columns.Add("PortCode", typeof(String));
            dtImpgSez.Columns.Add("BillOfEntryNumber", typeof(String));
            dtImpgSez.Columns.Add("BillOfEntryDate", typeof(String));
            dtImpgSez.Columns.Add("TaxableValue", typeof(Double));
            dtImpgSez.Columns.Add("IGSTAmt", typeof(Double));
            dtImpgSez.Columns.Add("CessAmt", typeof(Double));
            dtImpgSez.Columns.Add("IsBillOfEntryAmended", typeof(String));

            // Target table for the ISD sheet, with 15 columns matching captions A to O. SrNo is
            // Int32 as on the B2B sheet. Only the four tax amounts are Double, and there is no
            // taxable value or rate column.
            DataTable dtISD = new DataTable();
            dtISD.Columns.Add("GSTIN", typeof(String));
            dtISD.Columns.Add("TradeName", typeof(String));
            dtISD.Columns.Add("SrNo", typeof(Int32));
            dtISD.Columns.Add("GSTR2AMonth", typeof(String));
            dtISD.Columns.Add("ISDReturnPeriod", typeof(String));
            dtISD.Columns.Add("GSTR6FilingStatus", typeof(String));
            dtISD.Columns.Add("AmendmentType", typeof(String));
            dtISD.Columns.Add("DocumentNo", typeof(String));
            dtISD.Columns.Add("DocumentDate", typeof(String));
            dtISD.Columns.Add("DocumentType", typeof(String));
            dtISD.Columns.Add("ELigibleForITC", typeof(String));
            dtISD.Columns.Add("IGSTAmt", typeof(Double));
            dtISD.Columns.Add("CGSTAmt", typeof(Double));
            dtISD.Columns.Add("SGSTAmt", typeof(Double));
            dtISD.Columns.Add("CessAmt", typeof(Double));
            // The tables above are built outside the try. Everything from the first log line to
            // the success message shares one handler, so an exception in the queries, the dialog,
            // any sheet or the save skips all remaining steps and goes to the catch.
            try
            {
                // The start and end log lines both sit inside the try. After an exception the end
                // line is never written, so a start entry with no matching end shows that the run
                // stopped early.
                Logger.Info("Start AnnualGSTR2ADataExportToExcel");
                // One engine and its application object serve the whole export. The workbook
                // created from it later holds all seven sheets in memory until SaveAs writes them
                // out.
                ExcelEngine excelEngine = new ExcelEngine();
                IApplication application = excelEngine.Excel;
                // Matches the .xlsx filter offered in the save dialog.
                application.DefaultVersion = ExcelVersion.Excel2010;

                // Shared row cursor for every sheet. Each header loop sets it to that sheet's
                // caption row, and the import after the loop writes data from the next row. It
                // starts at 0, so with no returns every header loop is skipped and each import
                // targets row 1. The tables are empty in that case, so nothing is written there.
                int rowDB2B = 0;

                // Data is read from the "Auto Filled Data" view unless view-mode selection is
                // switched on, in which case the user's chosen view is used.
                string str2AViewMode = "Auto Filled Data";
                // When the flag is false the user's current view mode is ignored, and the fixed
                // "Auto Filled Data" value is used for both queries below.
                if (blnConsiderViewmodeFor2A)
                {
                    // SelectedViewMode is compared with the stored ViewMode as it stands. A value
                    // that matches no stored return gives empty lists, and the export then
                    // produces seven named sheets with no titles, captions or data.
                    str2AViewMode = SelectedViewMode;
                }
                // The database is chosen by financial year, so each year is read from its own
                // connection string.
                Gstr2Context = new GSTR2Context(Shared.GetCnStrFor(SelectedFY));
                // Builds the twelve return periods of the financial year as MMYYYY codes.
                // SelectedFY is read as "YYYY-YYYY": characters 0–3 give the start year, used for
                // April to December, and characters 5–8 give the end year, used for January to
                // March. For example, "2023-2024" gives "042023" through "122023" and then
                // "012024" through "032024". A shorter SelectedFY throws inside Substring, and the
                // catch below logs it before anything is written.
                var FilingPeriodList = new string[] { "04" + SelectedFY.Substring(0, 4), "05" + SelectedFY.Substring(0, 4), "06" + SelectedFY.Substring(0, 4), "07" + SelectedFY.Substring(0, 4), "08" + SelectedFY.Substring(0, 4), "09" + SelectedFY.Substring(0, 4), "10" + SelectedFY.Substring(0, 4), "11" + SelectedFY.Substring(0, 4), "12" + SelectedFY.Substring(0, 4), "01" + SelectedFY.Substring(5, 4), "02" + SelectedFY.Substring(5, 4), "03" + SelectedFY.Substring(5, 4) };
                // Loads every stored return for this taxpayer, year and view mode, along with
                // their detail collections, as used below. Every sheet iterates this one list.
                var gstr2list = Gstr2Context.dbGstr2.Where(x => x.ClientId == FormInfo.TaxPayerID && FilingPeriodList.Contains(x.FilingPeriod) && x.ViewMode == str2AViewMode).ToList();
                // Second query with the same filter, projected to (FilingPeriod, Gstr2Id) pairs.
                // Each sheet uses it to find the month of the return it is processing. Because the
                // filter matches gstr2list, every Gstr2Id in gstr2list has an entry here.
                var FPList = Gstr2Context.dbGstr2.Where(x => x.ClientId == FormInfo.TaxPayerID && FilingPeriodList.Contains(x.FilingPeriod) && x.ViewMode == str2AViewMode).Select(x => new ListCodeIntItem { Name = x.FilingPeriod, Code = x.Gstr2Id }).ToList();
                // This message stays on the panel while the save dialog is open, since
                // progressText changes next only after the user confirms a file name.
                ProgressControlPanel.progressText = "Fetching GSTR-2 - B2B Annual Data...";

                // ToList never returns null, so this test always passes. An empty list still
                // reaches the save dialog and, once the dialog is confirmed, produces a workbook.
                if (gstr2list != null)
                {
                    // The user picks the target file. Cancelling skips all sheet building, while
                    // the logging and panel reset below still run.
                    SaveFileDialog SaveDialog = new SaveFileDialog();
                    // The filter string uses the dialog's "description|pattern" form, so only
                    // .xlsx files are listed.
                    SaveDialog.Filter = "Excel Files (*.xlsx)|*.xlsx";
                    // The suggested name has no extension. The dialog adds ".xlsx" from the
                    // filter.
                    SaveDialog.FileName = FormInfo.GSTIN + "-" + SelectedFY + " - GSTR2A Annual Data";

                    // The dialog comes from System.Windows.Forms and blocks until it is closed.
                    // Any result other than OK, including closing the window, skips the whole
                    // workbook, so no file is written and no success message appears.
                    if (SaveDialog.ShowDialog() == DialogResult.OK)
                    {
                        // One workbook with seven sheets, one for each section, filled in order at
                        // index 0 (B2B) to 6 (ISD). Changing the sheet count or indices means
                        // updating every Worksheets[n] below.
                        IWorkbook xlWorkBook = application.Workbooks.Create(7);
                        // xlWorkSheet is one variable pointed at each sheet in turn. Every Range
                        // write until the next reassignment goes to the current sheet, so the
                        // order of the sections below decides where each write lands.
                        IWorksheet xlWorkSheet = xlWorkBook.Worksheets[0];
                        xlWorkSheet.Name = "B2B";
                        // The text is set before the delay so the yield that follows can show it.
                        ProgressControlPanel.progressText = "Generating GSTR-2- B2B Annual Data Report...";

                        // Yields to the UI thread so the new progress text can repaint before the
                        // long synchronous fill. Each section does this once.
                        await Task.Delay(10);

                        // The title and caption rows are written inside this loop, so with no
                        // returns the sheet keeps only its name and gets no header. With returns,
                        // every pass writes the same header. The rows of all returns are appended
                        // to dtB2b in the order gstr2list holds them, which is not sorted by
                        // month.
                        foreach (var gstr2Single in gstr2list)
                        {
                            // Header cells are merged and written on every pass. This is harmless,
                            // because each pass writes the same values to the same cells.
                            xlWorkSheet.Name = "B2B";
                            // The title goes into A1 after merging, because a merged range shows
                            // the value of its top-left cell.
                            xlWorkSheet.Range["A1:W1"].Merge();
                            xlWorkSheet.Range["A1"].Text = "Party wise Transaction GSTR-2A";
                            // At this point the used range covers only the title cells written so
                            // far, so only they are centred.
                            xlWorkSheet.UsedRange.CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["A2:W2"].Merge();
                            // The @ prefix on @DealerName only marks a verbatim identifier. It
                            // refers to the plain DealerName member, as @SelectedFY and @GSTIN do
                            // below.
                            xlWorkSheet.Range["A2"].Text = "Dealer Name :" + @DealerName;
                            xlWorkSheet.Range["I2:W2"].Merge();
                            xlWorkSheet.Range["I2"].Text = "Fin Year :" + @SelectedFY;
                            // Only the financial-year cell I2 and the GSTIN line A3 are made bold
                            // and size 11. The title and the dealer name keep the default font.
                            xlWorkSheet.Range["I2"].CellStyle.Font.Bold = true;
                            xlWorkSheet.Range["I2"].CellStyle.Font.Size = 11;
                            xlWorkSheet.Range["A3:W3"].Merge();
                            xlWorkSheet.Range["A3"].Text = "GSTIN :" + @GSTIN;
                            xlWorkSheet.Range["A3"].CellStyle.Font.Bold = true;
                            xlWorkSheet.Range["A3"].CellStyle.Font.Size = 11;
                            // Setting 4 and then incrementing leaves row 4 empty and puts the
                            // captions on row 5, so data is imported from row 6.
                            rowDB2B = 4;
                            rowDB2B++;
                            // Captions run A to W in the same order as the dtB2b columns, for
                            // example D above GSTR2AMonth and H above InvoiceNo. The import never
                            // reads these captions, so they must be kept in step with the table by
                            // hand.
                            xlWorkSheet.Range["A" + rowDB2B].Text = "GSTIN/UID";
                            xlWorkSheet.Range["B" + rowDB2B].Text = "Trade Name as per GSTIN Master";
                            xlWorkSheet.Range["C" + rowDB2B].Text = "SrNo";
                            xlWorkSheet.Range["D" + rowDB2B].Text = "GSTR-2A Month";
                            xlWorkSheet.Range["E" + rowDB2B].Text = "GSTR3B Filing Status";
                            xlWorkSheet.Range["F" + rowDB2B].Text = "Filing period of GSTR1/5";
                            xlWorkSheet.Range["G" + rowDB2B].Text = "Date of filing GSTR1/5";
                            xlWorkSheet.Range["H" + rowDB2B].Text = "InvoiceNo";
                            xlWorkSheet.Range["I" + rowDB2B].Text = "InvoiceDate";
                            xlWorkSheet.Range["J" + rowDB2B].Text = "InvoiceValue";
                            xlWorkSheet.Range["K" + rowDB2B].Text = "TaxableValue";
                            xlWorkSheet.Range["L" + rowDB2B].Text = "Rate";
                            xlWorkSheet.Range["M" + rowDB2B].Text = "IGSTAmt";
                            xlWorkSheet.Range["N" + rowDB2B].Text = "CGSTAmt";
                            xlWorkSheet.Range["O" + rowDB2B].Text = "SGSTAmt";
                            xlWorkSheet.Range["P" + rowDB2B].Text = "CessAmt";
                            xlWorkSheet.Range["Q" + rowDB2B].Text = "Place of Supply";
                            xlWorkSheet.Range["R" + rowDB2B].Text = "Reverse Charge";
                            xlWorkSheet.Range["S" + rowDB2B].Text = "Invoice Type";
                            xlWorkSheet.Range["T" + rowDB2B].Text = "Differential Percentage";
                            xlWorkSheet.Range["U" + rowDB2B].Text = "Date of cancellation of supplier";
                            xlWorkSheet.Range["V" + rowDB2B].Text = "Return period in which invoice is amended";
                            xlWorkSheet.Range["W" + rowDB2B].Text = "Amendment Type";
                            // Header row styling. Columns A–W match the 23 columns of dtB2b, so
                            // ImportDataTable lines the data up under these captions.
                            xlWorkSheet.Range["A" + rowDB2B + ":W" + rowDB2B].CellStyle.Font.Bold = true;
                            // Bold type, centring and the fill colour RGB 217, 225, 242 are
                            // applied across A to W, exactly the caption cells. Every sheet's
                            // caption row uses the same fill.
                            xlWorkSheet.Range["A" + rowDB2B + ":W" + rowDB2B].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["A" + rowDB2B + ":W" + rowDB2B].VerticalAlignment = ExcelVAlign.VAlignCenter;
                            xlWorkSheet.Range["A" + rowDB2B + ":W" + rowDB2B].CellStyle.Color = System.Drawing.Color.FromArgb(217, 225, 242);
                            // A return with no B2B invoices adds no rows but still rewrites the
                            // header.
                            if (gstr2Single.B2BInvs != null && gstr2Single.B2BInvs.Count > 0)
                            {
                                // Suppliers are chosen only from rows that have an invoice number.
                                // The rows for each supplier are then selected by ctin alone, so a
                                // row without a number is still exported when the same supplier
                                // has at least one numbered row. Each distinct ctin is handled
                                // once per return, so a supplier that appears in several months
                                // produces one block per month.
                                foreach (var b2bctin in gstr2Single.B2BInvs.Where(x => x.InvoiceNum != null).Select(x => x.CTIN).Distinct())
                                {
                                    // Serial numbers restart at 1 for each supplier within each
                                    // return, so they are unique only inside one supplier-month
                                    // block.
                                    var srno = 1;
                                    // traderName and srno are set once per supplier. Every row of
                                    // one supplier in one return therefore shares the same trade
                                    // name, and the serial counter starts again here.
                                    var traderName = "";
                                    // A null or empty ctin skips the master lookup and leaves the
                                    // name blank. The ctin is still used below: an empty one gives
                                    // an empty GSTIN cell, while a null one throws at
                                    // ToString().ToUpper(), which ends the export through the
                                    // catch.
                                    if (!string.IsNullOrEmpty(b2bctin))
                                    {
                                        // The supplier name comes from the GSTIN master list.
                                        // TraderName is preferred and LegalName is used when
                                        // TraderName is empty. A GSTIN missing from the master
                                        // list leaves the name blank rather than failing. When the
                                        // master list has duplicate GSTINs, the first match wins.
                                        traderName = GSTINMasterDetail.FirstOrDefault(x => x.GSTIN == b2bctin)?.TraderName ?? "";
                                        // The fallback repeats the same search over
                                        // GSTINMasterDetail. For a GSTIN whose master entry has an
                                        // empty TraderName but a LegalName, the LegalName is
                                        // shown. If both are empty or the GSTIN is absent, the
                                        // cell stays blank.
                                        if (string.IsNullOrEmpty(traderName))
                                        {
                                            traderName = GSTINMasterDetail.FirstOrDefault(x => x.GSTIN == b2bctin)?.LegalName ?? "";
                                        }
                                    }


                                    // Rows are taken from this return only and sorted by invoice
                                    // date. The sort follows the type of idt, so the result is
                                    // chronological only if idt sorts that way.
                                    var b2bInvs = gstr2Single.B2BInvs.Where(x => x.CTIN == b2bctin).Select(x => new
                                    {
                                        SrNo = 0,
                                        strGSTR2AMonth = "",
                                        gstCin = x.CTIN,
                                        invnum = x.InvoiceNum,
                                        invoiceDate = x.InvoiceDate,
                                        invoiceValue = x.InvoiceValue,
                                        taxableValue = x.TaxableValue,
                                        rate = x.Rate,
                                        igst = x.IGSTAmt,
                                        cgst = x.CGSTAmt,
                                        sgst = x.SGSTAmt,
                                        cess = x.InvCessAmt,
                                        posPlace = x.POS,
                                        revChrg = x.ReverseCharge,
                                        invType = x.InvoiceType,
                                        diffPercentage = x.DifferentialPercentage,
                                        cancellationdt = x.DateOfCancellationOfSupplier,
                                        retPrd = x.CheckSum,
                                        gstr3FilingStatus = x.Gstr3BFilingStatus,
                                        filingDateOfGSTR1Or5 = x.DateOfFilingGstr1Or5OfSupplier,
                                        filingPeriodOfGSTR1Or5 = x.FilingPeriodOfGstr1Or5OfSupplier,
                                        AmendmentType = x.AmendmentType
                                    }).OrderBy(x => x.invoiceDate).ToList();
                                    // ToList never returns null, so this block always runs for the
                                    // selected rows.
                                    if (b2bInvs != null)
                                    {
                                        // One DataRow is produced per source row of this supplier,
                                        // in invoice-date order. This includes rows whose
                                        // InvoiceNum is null.
                                        foreach (var b2bInv in b2bInvs)
                                        {
                                            // The return's own id is looked up in FPList to get
                                            // its period code, such as "042023". If no entry
                                            // matched, the result would be an empty string,
                                            // Substring(0, 2) would throw on it, and the export
                                            // would end in the catch. A prefix that is not digits
                                            // makes Convert.ToInt32 throw in the same way.
                                            var strGSTR2AMonth = FPList.FirstOrDefault(x => x.Code == gstr2Single.Gstr2Id)?.Name ?? "";
                                            // Turns the period code into a month name. Its first
                                            // two characters, such as "04" from "042023", are
                                            // parsed to 4 and looked up in MonthList as "04". The stored
                                            // FilingPeriod must start with a two-digit month that
                                            // exists in MonthList. Otherwise FirstOrDefault
                                            // returns null and reading .Name throws, and the catch
                                            // ends the whole export before anything is saved.
                                            strGSTR2AMonth = SharedLists.MonthList.Where(x => x.Code == (strGSTR2AMonth.Substring(0, 2) != ""
                               ? Convert.ToInt32(strGSTR2AMonth.Substring(0, 2))
                               : 0).ToString("00")).FirstOrDefault().Name;
                                            // The row is created from dtB2b so it has that table's
                                            // schema. It is filled one field at a time and joins
                                            // the table only at Rows.Add. A value that cannot be
                                            // converted to its column's type throws while the row
                                            // is being filled, before it is added.
                                            DataRow drow = dtB2b.NewRow();
                                            // The GSTIN is shown in upper case whatever case the
                                            // source used. Master lookups above compare it as
                                            // stored, so case affects whether a name is found.
                                            drow["GSTIN"] = b2bctin.ToString().ToUpper();
                                            // Every row of this supplier gets the same trade name
                                            // from the lookup above.
                                            drow["TradeName"] = traderName;
                                            // The B2B SrNo column is Int32, so this string is
                                            // converted back to a number when the row is stored.
                                            drow["SrNo"] = srno.ToString();
                                            // The month name depends only on the return being
                                            // processed, so every row of one return gets the same
                                            // value. For a period starting with "04", this is the
                                            // name stored for code "04" in MonthList.
                                            drow["GSTR2AMonth"] = strGSTR2AMonth;
                                            // The supplier's GSTR-3B status and GSTR-1/5 filing
                                            // period and date are copied as stored, without
                                            // translation through any list.
                                            drow["GSTR3BFilingStatus"] = b2bInv.gstr3FilingStatus;
                                            drow["FilingPeriodOfGSTR1Or5"] = b2bInv.filingPeriodOfGSTR1Or5;
                                            drow["DateOfFilingGSTR1Or5"] = b2bInv.filingDateOfGSTR1Or5;
                                            // A missing invoice number is written as an empty
                                            // string instead of DBNull.
                                            drow["InvoiceNo"] = b2bInv?.invnum?.ToString() ?? "";
                                            // InvoiceDate goes into a String column, so it reaches
                                            // the sheet as text in whatever form the source holds
                                            // it. The dd-mmm-yyyy format set later is on column G
                                            // and does not cover this column, which is I.
                                            drow["InvoiceDate"] = b2bInv.invoiceDate;
                                            // InvoiceValue is also a String column. The amount is
                                            // held as its text form and, unlike the Double amounts
                                            // that follow, is imported as text.
                                            drow["InvoiceValue"] = b2bInv.invoiceValue;
                                            // The taxable value, rate and tax amounts go into
                                            // Double columns. The DataRow converts each one from
                                            // its source type when it is assigned.
                                            drow["TaxableValue"] = b2bInv.taxableValue;
                                            drow["Rate"] = b2bInv.rate;
                                            drow["IGSTAmt"] = b2bInv.igst;
                                            drow["CGSTAmt"] = b2bInv.cgst;
                                            drow["SGSTAmt"] = b2bInv.sgst;
                                            drow["CessAmt"] = b2bInv.cess;
                                            // A place-of-supply code that is empty, null or "96"
                                            // is replaced by the StateCodes.Gujarat constant
                                            // before the state name is looked up. Any code not
                                            // found in StateCodeList leaves the cell empty.
                                            string dataPlaceOfSupply = SharedLists.StateCodeList.Where(x => x.Code == (b2bInv.posPlace != "" && b2bInv.posPlace != "96" && b2bInv.posPlace != null ? b2bInv.posPlace : TaxProCommon.GSTCOMMON.StateCodes.Gujarat)).Select(x => x.Name).FirstOrDefault() ?? "";
                                            // The state name is looked up by code in
                                            // SharedLists.StateCodeList. If the list holds the
                                            // same code twice, FirstOrDefault takes the first
                                            // name.
                                            drow["PlaceOfSupply"] = dataPlaceOfSupply;
                                            // Reverse charge, invoice type and similar codes are
                                            // shown by their display names. An unknown code gives
                                            // an empty cell.
                                            string dataRevCharge = SharedLists.YesNoList.Where(x => x.Code == b2bInv.revChrg).Select(x => x.Name).FirstOrDefault() ?? "";
                                            drow["ReverseCharge"] = dataRevCharge;
                                            // Invoice types come from GSTR2List.B2BInvoiceType.
                                            // The CDN and CDNA sheets use the same list for notes.
                                            string dataInvoiceType = GSTR2List.B2BInvoiceType.Where(x => x.Code == b2bInv.invType).Select(x => x.Name).FirstOrDefault() ?? "";
                                            drow["InvoiceType"] = dataInvoiceType;
                                            // DifferentialPercentage goes into a Double column.
                                            // The supplier cancellation date is copied as stored
                                            // into a String column.
                                            drow["DifferentialPercentage"] = b2bInv.diffPercentage;
                                            drow["DateOfCancellationOfSupplier"] = b2bInv.cancellationdt;
                                            // This column is filled from the chksum field of the
                                            // source row.
                                            drow["ReturnPeriodInWhichInvoiceIsAmended"] = b2bInv.retPrd;
                                            drow["AmendmentType"] = b2bInv.AmendmentType;
                                            // Rows from every return gather in one table, so each
                                            // sheet is filled by a single import after its loop
                                            // instead of one import per return.
                                            dtB2b.Rows.Add(drow);
                                            // The counter rises after each added row. A supplier
                                            // with three rows in a return gets 1, 2 and 3, and the
                                            // next supplier starts again at 1.
                                            srno++;
                                        }
                                    }
                                }
                            }
                        }
                        // The B2B header loop rewrites the same header cells once per return and
                        // resets rowDB2B to 5 each time. After the loop, data is therefore always
                        // imported from row 6, directly under the header. If gstr2list is empty
                        // the loop never runs, rowDB2B keeps its previous value, and the import
                        // starts at row rowDB2B + 1.
                        xlWorkSheet.ImportDataTable(dtB2b, false, rowDB2B + 1, 1);
                        // Number formats are set both on whole columns and on the used range.
                        // IsStringsPreserved keeps imported text, such as period codes and dates
                        // held as strings, from being turned into numbers or dates by the import.
                        // The "@" format marks a column as text, so codes keep their leading
                        // zeros.
                        xlWorkSheet.Columns[5].NumberFormat = "mmm-yyyy";
                        // Columns is a zero-based array, so index 5 is column F (Filing period of
                        // GSTR1/5), 6 is G (Date of filing GSTR1/5) and 7 is H (InvoiceNo).
                        // Setting H to "@" keeps invoice numbers as text.
                        xlWorkSheet.Columns[5].IsStringsPreserved = true;
                        xlWorkSheet.Columns[6].NumberFormat = "dd-mmm-yyyy";
                        xlWorkSheet.Columns[6].IsStringsPreserved = true;
                        xlWorkSheet.Columns[7].NumberFormat = "@";
                        xlWorkSheet.Columns[7].IsStringsPreserved = true;

                        // The same three settings are applied again through UsedRange.Columns,
                        // which after the import spans from row 1 to the last imported row.
                        xlWorkSheet.UsedRange.Columns[5].NumberFormat = "mmm-yyyy";
                        xlWorkSheet.UsedRange.Columns[5].IsStringsPreserved = true;
                        xlWorkSheet.UsedRange.Columns[6].NumberFormat = "dd-mmm-yyyy";
                        xlWorkSheet.UsedRange.Columns[6].IsStringsPreserved = true;
                        xlWorkSheet.UsedRange.Columns[7].NumberFormat = "@";
                        xlWorkSheet.UsedRange.Columns[7].IsStringsPreserved = true;

                        // Columns are autofitted last so that widths reflect the imported data and
                        // not just the header row.
                        xlWorkSheet.UsedRange.AutofitColumns();

                        // Amended invoices. The layout is the same as B2B plus the original
                        // invoice number and date, which shifts every later column two places to
                        // the right.
                        xlWorkSheet = xlWorkBook.Worksheets[1];
                        // The B2BA sheet repeats the B2B steps with the wider 25-column layout and
                        // the same three title lines. Its captions are therefore on row 5 again,
                        // and data starts at row 6.
                        xlWorkSheet.Name = "B2BA";
                        ProgressControlPanel.progressText = "Generating GSTR-2- B2BA Annual Data Report...";

                        await Task.Delay(10);

                        // Each return is read again from gstr2list. Its B2BAInvs collection, not
                        // B2BInvs, feeds this sheet.
                        foreach (var gstr2Single in gstr2list)
                        {
                            xlWorkSheet.Name = "B2BA";
                            // The title merges end at X while the captions run to Y, because this
                            // table has 25 columns.
                            xlWorkSheet.Range["A1:X1"].Merge();
                            // The title text and the centring of the used range match the B2B
                            // sheet. Only the merge widths differ.
                            xlWorkSheet.Range["A1"].Text = "Party wise Transaction GSTR-2A";
                            xlWorkSheet.UsedRange.CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["A2:X2"].Merge();
                            xlWorkSheet.Range["A2"].Text = "Dealer Name :" + @DealerName;
                            xlWorkSheet.Range["I2:X2"].Merge();
                            xlWorkSheet.Range["I2"].Text = "Fin Year :" + @SelectedFY;
                            xlWorkSheet.Range["I2"].CellStyle.Font.Bold = true;
                            xlWorkSheet.Range["I2"].CellStyle.Font.Size = 11;
                            xlWorkSheet.Range["A3:X3"].Merge();
                            xlWorkSheet.Range["A3"].Text = "GSTIN :" + @GSTIN;
                            xlWorkSheet.Range["A3"].CellStyle.Font.Bold = true;
                            xlWorkSheet.Range["A3"].CellStyle.Font.Size = 11;
                            // Captions land on row 5 again, so rowDB2B is 5 after this loop and
                            // the B2BA import starts at row 6.
                            rowDB2B = 4;
                            rowDB2B++;
                            xlWorkSheet.Range["A" + rowDB2B].Text = "GSTIN/UID";
                            xlWorkSheet.Range["B" + rowDB2B].Text = "Trade Name as per GSTIN Master";
                            xlWorkSheet.Range["C" + rowDB2B].Text = "SrNo";
                            xlWorkSheet.Range["D" + rowDB2B].Text = "GSTR-2A Month";
                            xlWorkSheet.Range["E" + rowDB2B].Text = "GSTR3B Filing Status";
                            xlWorkSheet.Range["F" + rowDB2B].Text = "Filing period of GSTR1/5";
                            xlWorkSheet.Range["G" + rowDB2B].Text = "Date of filing GSTR1/5";
                            xlWorkSheet.Range["H" + rowDB2B].Text = "OriginalInvoiceNo";
                            xlWorkSheet.Range["I" + rowDB2B].Text = "OriginalInvoiceDate";
                            xlWorkSheet.Range["J" + rowDB2B].Text = "InvoiceNo";
                            xlWorkSheet.Range["K" + rowDB2B].Text = "InvoiceDate";
                            xlWorkSheet.Range["L" + rowDB2B].Text = "InvoiceValue";
                            xlWorkSheet.Range["M" + rowDB2B].Text = "TaxableValue";
                            xlWorkSheet.Range["N" + rowDB2B].Text = "Rate";
                            xlWorkSheet.Range["O" + rowDB2B].Text = "IGSTAmt";
                            xlWorkSheet.Range["P" + rowDB2B].Text = "CGSTAmt";
                            xlWorkSheet.Range["Q" + rowDB2B].Text = "SGSTAmt";
                            xlWorkSheet.Range["R" + rowDB2B].Text = "CessAmt";
                            xlWorkSheet.Range["S" + rowDB2B].Text = "Place of Supply";
                            xlWorkSheet.Range["T" + rowDB2B].Text = "Reverse Charge";
                            xlWorkSheet.Range["U" + rowDB2B].Text = "Invoice Type";
                            xlWorkSheet.Range["V" + rowDB2B].Text = "Differential Percentage";
                            xlWorkSheet.Range["W" + rowDB2B].Text = "Date of cancellation of supplier";
                            xlWorkSheet.Range["X" + rowDB2B].Text = "Return period in which invoice is amended";
                            xlWorkSheet.Range["Y" + rowDB2B].Text = "Amendment Type";
                            // The caption styling covers A to Y, the 25 caption cells, with the
                            // same fill as on the B2B sheet.
                            xlWorkSheet.Range["A" + rowDB2B + ":Y" + rowDB2B].CellStyle.Font.Bold = true;
                            xlWorkSheet.Range["A" + rowDB2B + ":Y" + rowDB2B].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["A" + rowDB2B + ":Y" + rowDB2B].VerticalAlignment = ExcelVAlign.VAlignCenter;
                            xlWorkSheet.Range["A" + rowDB2B + ":Y" + rowDB2B].CellStyle.Color = System.Drawing.Color.FromArgb(217, 225, 242);
                            // A return without amended invoices adds no rows but still rewrites
                            // the header.
                            if (gstr2Single.B2BAInvs != null && gstr2Single.B2BAInvs.Count > 0)
                            {
                                // Suppliers are chosen from amended rows that have a current
                                // invoice number. The per-supplier rule is the same as in the B2B
                                // sheet.
                                foreach (var b2bactin in gstr2Single.B2BAInvs.Where(x => x.InvoiceNum != null).Select(x => x.CTIN).Distinct())
                                {
                                    // Serial numbers restart at 1 for each supplier in each
                                    // return, as on the B2B sheet.
                                    var srno = 1;
                                    var traderName = "";
                                    if (!string.IsNullOrEmpty(b2bactin))
                                    {
                                        // The trade name follows the B2B rule: TraderName first,
                                        // then LegalName, otherwise blank.
                                        traderName = GSTINMasterDetail.FirstOrDefault(x => x.GSTIN == b2bactin)?.TraderName ?? "";
                                        if (string.IsNullOrEmpty(traderName))
                                        {
                                            traderName = GSTINMasterDetail.FirstOrDefault(x => x.GSTIN == b2bactin)?.LegalName ?? "";
                                        }
                                    }

                                    // Rows are ordered by the current invoice date, not the
                                    // original invoice date, so amended invoices appear in the
                                    // order of their new dates.
                                    var b2baInvs = gstr2Single.B2BAInvs.Where(x => x.CTIN == b2bactin).Select(x => new
                                    {
                                        SrNo = 0,
                                        strGSTR2AMonth = "",
                                        gstCin = x.CTIN,
                                        invoiceNum = x.InvoiceNum,
                                        invoiceDate = x.InvoiceDate,
                                        invoiceValue = x.InvoiceValue,
                                        originalInvoiceNum = x.OriginalInvoiceNum,
                                        originalInvoiceDate = x.OriginalInvoiceDate,
                                        taxableValue = x.TaxableValue,
                                        rate = x.Rate,
                                        igst = x.IGSTAmt,
                                        cgst = x.CGSTAmt,
                                        sgst = x.SGSTAmt,
                                        cess = x.InvCessAmt,
                                        posPlace = x.POS,
                                        revChrg = x.ReverseCharge,
                                        invType = x.InvoiceType,
                                        diffPercentage = x.DifferentialPercentage,
                                        cancellationdt = x.DateOfCancellationOfSupplier,
                                        retPrd = x.CheckSum,
                                        gstr3FilingStatus = x.Gstr3BFilingStatus,
                                        filingDateOfGSTR1Or5 = x.DateOfFilingGstr1Or5OfSupplier,
                                        filingPeriodOfGSTR1Or5 = x.FilingPeriodOfGstr1Or5OfSupplier,
                                        AmendmentType = x.AmendmentType
                                    }).OrderBy(x => x.invoiceDate).ToList();
                                    if (b2baInvs != null)
                                    {
                                        foreach (var b2baInv in b2baInvs)
                                        {
                                            // The period code and month name are derived exactly
                                            // as on the B2B sheet, once per row. The same
                                            // empty-string and non-digit failures apply.
                                            var strGSTR2AMonth = FPList.FirstOrDefault(x => x.Code == gstr2Single.Gstr2Id)?.Name ?? "";
                                            strGSTR2AMonth = SharedLists.MonthList.Where(x => x.Code == (strGSTR2AMonth.Substring(0, 2) != ""
                               ? Convert.ToInt32(strGSTR2AMonth.Substring(0, 2))
                               : 0).ToString("00")).FirstOrDefault().Name;
                                            DataRow drow = dtB2ba.NewRow();
                                            // As on the B2B sheet, a null ctin throws in
                                            // ToString().ToUpper() and ends the export, while an
                                            // empty one gives an empty GSTIN cell.
                                            drow["GSTIN"] = b2bactin.ToString().ToUpper();
                                            drow["TradeName"] = traderName;
                                            drow["SrNo"] = srno.ToString();
                                            drow["GSTR2AMonth"] = strGSTR2AMonth;
                                            drow["GSTR3BFilingStatus"] = b2baInv.gstr3FilingStatus;
                                            drow["FilingPeriodOfGSTR1Or5"] = b2baInv.filingPeriodOfGSTR1Or5;
                                            drow["DateOfFilingGSTR1Or5"] = b2baInv.filingDateOfGSTR1Or5;
                                            // A missing original invoice number is written as an
                                            // empty string.
                                            drow["OriginalInvoiceNo"] = b2baInv?.originalInvoiceNum?.ToString() ?? "";
                                            // The original invoice date is copied as stored into a
                                            // String column.
                                            drow["OriginalInvoiceDate"] = b2baInv.originalInvoiceDate;
                                            // A missing current invoice number becomes an empty
                                            // string. Such rows are still exported when their
                                            // supplier has at least one row with a number.
                                            drow["InvoiceNo"] = b2baInv?.invoiceNum?.ToString() ?? "";
                                            drow["InvoiceDate"] = b2baInv.invoiceDate;
                                            drow["InvoiceValue"] = b2baInv.invoiceValue;
                                            drow["TaxableValue"] = b2baInv.taxableValue;
                                            drow["Rate"] = b2baInv.rate;
                                            drow["IGSTAmt"] = b2baInv.igst;
                                            drow["CGSTAmt"] = b2baInv.cgst;
                                            drow["SGSTAmt"] = b2baInv.sgst;
                                            drow["CessAmt"] = b2baInv.cess;
                                            // Place of supply uses the same substitution for
                                            // empty, null or "96" codes and the same state lookup
                                            // as on the B2B sheet.
                                            string dataPlaceOfSupply = SharedLists.StateCodeList.Where(x => x.Code == (b2baInv.posPlace != "" && b2baInv.posPlace != "96" && b2baInv.posPlace != null ? b2baInv.posPlace : TaxProCommon.GSTCOMMON.StateCodes.Gujarat)).Select(x => x.Name).FirstOrDefault() ?? "";
                                            drow["PlaceOfSupply"] = dataPlaceOfSupply;
                                            string dataRevCharge = SharedLists.YesNoList.Where(x => x.Code == b2baInv.revChrg).Select(x => x.Name).FirstOrDefault() ?? "";
                                            drow["ReverseCharge"] = dataRevCharge;
                                            string dataInvoiceType = GSTR2List.B2BInvoiceType.Where(x => x.Code == b2baInv.invType).Select(x => x.Name).FirstOrDefault() ?? "";
                                            drow["InvoiceType"] = dataInvoiceType;
                                            drow["DifferentialPercentage"] = b2baInv.diffPercentage;
                                            drow["DateOfCancellationOfSupplier"] = b2baInv.cancellationdt;
                                            drow["ReturnPeriodInWhichInvoiceIsAmended"] = b2baInv.retPrd;
                                            drow["AmendmentType"] = b2baInv.AmendmentType;
                                            // Rows from every return accumulate in dtB2ba for a
                                            // single import after the loop.
                                            dtB2ba.Rows.Add(drow);
                                            srno++;
                                        }
                                    }
                                }
                            }
                        }
                        // rowDB2B is 5 from the B2BA header loop, so data starts at row 6. With no
                        // returns it is still 0, and the empty table targets row 1.
                        xlWorkSheet.ImportDataTable(dtB2ba, false, rowDB2B + 1, 1);
                        // Indices 5, 6 and 7 are F, G and H. On this sheet H holds
                        // OriginalInvoiceNo, so original invoice numbers are kept as text.
                        xlWorkSheet.Columns[5].NumberFormat = "mmm-yyyy";
                        xlWorkSheet.Columns[5].IsStringsPreserved = true;
                        xlWorkSheet.Columns[6].NumberFormat = "dd-mmm-yyyy";
                        xlWorkSheet.Columns[6].IsStringsPreserved = true;
                        xlWorkSheet.Columns[7].NumberFormat = "@";
                        xlWorkSheet.Columns[7].IsStringsPreserved = true;

                        xlWorkSheet.UsedRange.Columns[5].NumberFormat = "mmm-yyyy";
                        xlWorkSheet.UsedRange.Columns[5].IsStringsPreserved = true;
                        xlWorkSheet.UsedRange.Columns[6].NumberFormat = "dd-mmm-yyyy";
                        xlWorkSheet.UsedRange.Columns[6].IsStringsPreserved = true;
                        xlWorkSheet.UsedRange.Columns[7].NumberFormat = "@";
                        xlWorkSheet.UsedRange.Columns[7].IsStringsPreserved = true;

                        // An additional column is kept as text on this sheet because the two extra
                        // leading columns move the date fields.
                        xlWorkSheet.Columns[9].NumberFormat = "@";
                        // Index 9 is column J, the current InvoiceNo on this sheet, so it is kept
                        // as text like H.
                        xlWorkSheet.Columns[9].IsStringsPreserved = true;
                        xlWorkSheet.UsedRange.Columns[9].NumberFormat = "@";
                        xlWorkSheet.UsedRange.Columns[9].IsStringsPreserved = true;

                        // Autofit runs after all formats are set, in the same order as on the B2B
                        // sheet.
                        xlWorkSheet.UsedRange.AutofitColumns();
                        // Task CDN
                        ProgressControlPanel.progressText = "Generating GSTR-2- CDN Annual Data Report...";
                        // Credit/debit notes. This sheet uses a single title row, so captions sit
                        // on row 3 and data starts on row 4, not 5 as on the first two sheets.
                        xlWorkSheet = xlWorkBook.Worksheets[2];
                        // The CDN sheet reads each return's CreditDebits collection and groups
                        // notes by supplier, as the invoice sheets do.
                        xlWorkSheet.Name = "CDN";

                        await Task.Delay(10);

                        foreach (var gstr2Single in gstr2list)
                        {
                            // Only two title cells are written: the dealer name in A1 and the
                            // financial year in K1. This sheet has no "Party wise" title line, no
                            // GSTIN line and no bold title font.
                            xlWorkSheet.Range["A1:Z1"].Merge();
                            xlWorkSheet.Range["A1"].Text = "Dealer Name :" + @DealerName;
                            xlWorkSheet.Range["K1:Z1"].Merge();
                            xlWorkSheet.Range["K1"].Text = "Fin Year :" + @SelectedFY;
                            // This sheet has no separate GSTIN title line, so rowDB2B starts at 2
                            // and the captions land on row 3.
                            rowDB2B = 2;
                            // Setting 2 and then incrementing gives 3, so captions are on row 3
                            // and the import after the loop starts at row 4.
                            rowDB2B++;
                            // Captions A to AA follow dtCDN's column order. The note number, type
                            // and date are in H to J, and the invoice number and date are in K and
                            // L.
                            xlWorkSheet.Range["A" + rowDB2B].Text = "GSTIN/UID";
                            xlWorkSheet.Range["B" + rowDB2B].Text = "Trade Name as per GSTIN Master";
                            xlWorkSheet.Range["C" + rowDB2B].Text = "SrNo";
                            xlWorkSheet.Range["D" + rowDB2B].Text = "GSTR-2A Month";
                            xlWorkSheet.Range["E" + rowDB2B].Text = "GSTR3B Filing Status";
                            xlWorkSheet.Range["F" + rowDB2B].Text = "Filing period of GSTR1/5";
                            xlWorkSheet.Range["G" + rowDB2B].Text = "Date of filing GSTR1/5";
                            xlWorkSheet.Range["H" + rowDB2B].Text = "NoteNo";
                            xlWorkSheet.Range["I" + rowDB2B].Text = "Note Type";
                            xlWorkSheet.Range["J" + rowDB2B].Text = "NoteDate";
                            xlWorkSheet.Range["K" + rowDB2B].Text = "InvoiceNo";
                            xlWorkSheet.Range["L" + rowDB2B].Text = "InvoiceDate";
                            xlWorkSheet.Range["M" + rowDB2B].Text = "NoteValue";
                            xlWorkSheet.Range["N" + rowDB2B].Text = "Place Of Supply";
                            xlWorkSheet.Range["O" + rowDB2B].Text = "Reverse Charge";
                            xlWorkSheet.Range["P" + rowDB2B].Text = "Invoice Type";
                            xlWorkSheet.Range["Q" + rowDB2B].Text = "Differential Percentage";
                            xlWorkSheet.Range["R" + rowDB2B].Text = "TaxableValue";
                            xlWorkSheet.Range["S" + rowDB2B].Text = "Rate";
                            xlWorkSheet.Range["T" + rowDB2B].Text = "IGSTAmt";
                            xlWorkSheet.Range["U" + rowDB2B].Text = "CGSTAmt";
                            xlWorkSheet.Range["V" + rowDB2B].Text = "SGSTAmt";
                            xlWorkSheet.Range["W" + rowDB2B].Text = "CessAmt";
                            xlWorkSheet.Range["X" + rowDB2B].Text = "Date of cancellation of supplier";
                            xlWorkSheet.Range["Y" + rowDB2B].Text = "Invoice Delink Flag";
                            xlWorkSheet.Range["Z" + rowDB2B].Text = "Return period in which invoice is amended";
                            xlWorkSheet.Range["AA" + rowDB2B].Text = "Amendment Type";
                            // Caption styling spans A to AA and, unlike the first two sheets, also
                            // sets font size 11.
                            xlWorkSheet.Range["A" + rowDB2B + ":AA" + rowDB2B].CellStyle.Font.Bold = true;
                            xlWorkSheet.Range["A" + rowDB2B + ":AA" + rowDB2B].CellStyle.Font.Size = 11;
                            xlWorkSheet.Range["A" + rowDB2B + ":AA" + rowDB2B].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["A" + rowDB2B + ":AA" + rowDB2B].VerticalAlignment = ExcelVAlign.VAlignCenter;
                            xlWorkSheet.Range["A" + rowDB2B + ":AA" + rowDB2B].CellStyle.Color = System.Drawing.Color.FromArgb(217, 225, 242);
                            // A return with no notes adds no rows but still rewrites the header.
                            if (gstr2Single.CreditDebits != null && gstr2Single.CreditDebits.Count > 0)
                            {
                                // Suppliers are chosen from notes that carry an invoice number,
                                // which is the same rule as for invoices.
                                foreach (var cdnctin in gstr2Single.CreditDebits.Where(x => x.InvoiceNum != null).Select(x => x.CTIN).Distinct())
                                {
                                    var traderName = "";
                                    if (!string.IsNullOrEmpty(cdnctin))
                                    {
                                        traderName = GSTINMasterDetail.FirstOrDefault(x => x.GSTIN == cdnctin)?.TraderName ?? "";
                                        if (string.IsNullOrEmpty(traderName))
                                        {
                                            traderName = GSTINMasterDetail.FirstOrDefault(x => x.GSTIN == cdnctin)?.LegalName ?? "";
                                        }
                                    }
                                    // The counter is declared after the name lookup here, unlike
                                    // on the invoice sheets. It still resets once per supplier
                                    // within each return, so the numbering is the same.
                                    var srno = 1;
                                    // Notes are sorted by note date, not by invoice date.
                                    var cdns = gstr2Single.CreditDebits.Where(x => x.CTIN == cdnctin).Select(x => new
                                    {
                                        SrNo = 0,
                                        strGSTR2AMonth = "",
                                        gstCin = x.CTIN,
                                        invoiceNum = x.InvoiceNum,
                                        invoiceDate = x.InvoiceDate,
                                        noteValue = x.NoteValue,
                                        noteNum = x.NoteNum,
                                        noteType = x.NoteType,
                                        noteDate = x.NoteDate,
                                        taxableValue = x.TaxableValue,
                                        rate = x.Rate,
                                        igst = x.IGSTAmt,
                                        cgst = x.CGSTAmt,
                                        sgst = x.SGSTAmt,
                                        cess = x.InvCessAmt,
                                        posPlace = x.PlaceOfSupply,
                                        revChrg = x.ReverseCharge,
                                        invType = x.InvoiceType,
                                        diffPercentage = x.DifferentialPercentage,
                                        cancellationdt = x.DateOfCancellationOfSupplier,
                                        delinkflgoninv = x.DelinkFlag,
                                        retPrd = x.CheckSum,
                                        gstr3FilingStatus = x.Gstr3BFilingStatus,
                                        filingDateOfGSTR1Or5 = x.DateOfFilingGstr1Or5OfSupplier,
                                        filingPeriodOfGSTR1Or5 = x.FilingPeriodOfGstr1Or5OfSupplier,
                                        AmendmentType = x.AmendmentType
                                    }).OrderBy(x => x.noteDate).ToList();
                                    if (cdns != null)
                                    {
                                        // One row per note of this supplier, in note-date order.
                                        // Notes with a null InvoiceNum are included when the
                                        // supplier has at least one note with an invoice number.
                                        foreach (var cdn in cdns)
                                        {
                                            // The month is derived from the return's period code,
                                            // as on the invoice sheets.
                                            var strGSTR2AMonth = FPList.FirstOrDefault(x => x.Code == gstr2Single.Gstr2Id)?.Name ?? "";
                                            strGSTR2AMonth = SharedLists.MonthList.Where(x => x.Code == (strGSTR2AMonth.Substring(0, 2) != ""
                               ? Convert.ToInt32(strGSTR2AMonth.Substring(0, 2))
                               : 0).ToString("00")).FirstOrDefault().Name;
                                            // As on the other grouped sheets, a null ctin throws
                                            // at ToUpper below and ends the export.
                                            DataRow drow = dtCDN.NewRow();
                                            drow["GSTIN"] = cdnctin.ToString().ToUpper();
                                            drow["TradeName"] = traderName;
                                            // SrNo is a String column in dtCDN, so the counter's
                                            // text is stored unchanged and imported as text.
                                            drow["SrNo"] = srno.ToString();
                                            drow["GSTR2AMonth"] = strGSTR2AMonth;
                                            drow["GSTR3BFilingStatus"] = cdn.gstr3FilingStatus;
                                            drow["FilingPeriodOfGSTR1Or5"] = cdn.filingPeriodOfGSTR1Or5;
                                            drow["DateOfFilingGSTR1Or5"] = cdn.filingDateOfGSTR1Or5;
                                            // A missing note number becomes an empty string.
                                            drow["NoteNo"] = cdn?.noteNum?.ToString() ?? ""; ;
                                            // The NoteType list itself may be null. In that case
                                            // the type cell is left empty instead of throwing.
                                            string dataNoteTye = GSTR2List.NoteType?.FirstOrDefault(x => x.Code == cdn.noteType)?.Name ?? "";
                                            drow["NoteType"] = dataNoteTye;
                                            // NoteDate is copied as stored into a String column.
                                            // It is also the key the rows were sorted by.
                                            drow["NoteDate"] = cdn.noteDate;
                                            drow["InvoiceNo"] = cdn?.invoiceNum?.ToString() ?? "";
                                            drow["InvoiceDate"] = cdn.invoiceDate;
                                            // NoteValue goes into a Double column and is converted
                                            // from its source type when assigned.
                                            drow["NoteValue"] = cdn.noteValue;
                                            // Place of supply for notes comes from the
                                            // PlaceOfSupply field. Empty, null or "96" codes get
                                            // the same substitution as on the invoice sheets.
                                            string dataPlaceOfSupply = SharedLists.StateCodeList.Where(x => x.Code == (cdn.posPlace != "" && cdn.posPlace != "96" && cdn.posPlace != null ? cdn.posPlace : TaxProCommon.GSTCOMMON.StateCodes.Gujarat)).Select(x => x.Name).FirstOrDefault() ?? "";
                                            drow["PlaceOfSupply"] = dataPlaceOfSupply;
                                            string dataRevCharge = SharedLists.YesNoList.Where(x => x.Code == cdn.revChrg).Select(x => x.Name).FirstOrDefault() ?? "";
                                            drow["ReverseCharge"] = dataRevCharge;
                                            // Notes use the invoice-type list from the B2B sheet.
                                            // An unknown code leaves the cell empty.
                                            string dataInvoiceType = GSTR2List.B2BInvoiceType.Where(x => x.Code == cdn.invType).Select(x => x.Name).FirstOrDefault() ?? "";
                                            drow["InvoiceType"] = dataInvoiceType;
                                            drow["DifferentialPercentage"] = cdn.diffPercentage;
                                            // Taxable value, rate and the tax amounts go into
                                            // Double columns. Here they come after
                                            // DifferentialPercentage, matching captions R to W.
                                            drow["TaxableValue"] = cdn.taxableValue;
                                            drow["Rate"] = cdn.rate;
                                            drow["IGSTAmt"] = cdn.igst;
                                            drow["CGSTAmt"] = cdn.cgst;
                                            drow["SGSTAmt"] = cdn.sgst;
                                            drow["CessAmt"] = cdn.cess;
                                            drow["DateOfCancellationOfSupplier"] = cdn.cancellationdt;
                                            // The delink flag is written as stored, with no
                                            // translation through a list.
                                            drow["InvoiceDelinkFlag"] = cdn.delinkflgoninv;
                                            drow["ReturnPeriodInWhichInvoiceIsAmended"] = cdn.retPrd;
                                            // For notes the amendment code is translated through
                                            // AmendmentTypeList. The invoice sheets write the raw
                                            // code instead.
                                            string dataAltTtype = SharedLists.AmendmentTypeList.Where(x => x.Code == cdn.AmendmentType).Select(x => x.Name).FirstOrDefault() ?? "";
                                            // An amendment code not found in AmendmentTypeList
                                            // gives an empty cell, not the raw code.
                                            drow["AmendmentType"] = dataAltTtype;
                                            dtCDN.Rows.Add(drow);
                                            // The counter advances once per added note.
                                            srno++;
                                        }
                                    }
                                }
                            }
                        }
                        // The text formats include an extra column for note dates so that date
                        // strings are not re-parsed.
                        xlWorkSheet.ImportDataTable(dtCDN, false, rowDB2B + 1, 1);
                        xlWorkSheet.Columns[5].NumberFormat = "mmm-yyyy";
                        xlWorkSheet.Columns[5].IsStringsPreserved = true;
                        xlWorkSheet.Columns[6].NumberFormat = "dd-mmm-yyyy";
                        xlWorkSheet.Columns[6].IsStringsPreserved = true;
                        xlWorkSheet.Columns[7].NumberFormat = "@";
                        xlWorkSheet.Columns[7].IsStringsPreserved = true;
                        // Index 10 is column K, which holds InvoiceNo on this sheet, so invoice
                        // numbers are kept as text as well.
                        xlWorkSheet.Columns[10].NumberFormat = "@";
                        xlWorkSheet.Columns[10].IsStringsPreserved = true;

                        xlWorkSheet.UsedRange.Columns[5].NumberFormat = "mmm-yyyy";
                        xlWorkSheet.UsedRange.Columns[5].IsStringsPreserved = true;
                        xlWorkSheet.UsedRange.Columns[6].NumberFormat = "dd-mmm-yyyy";
                        xlWorkSheet.UsedRange.Columns[6].IsStringsPreserved = true;
                        xlWorkSheet.UsedRange.Columns[7].NumberFormat = "@";
                        xlWorkSheet.UsedRange.Columns[7].IsStringsPreserved = true;
                        xlWorkSheet.UsedRange.Columns[10].NumberFormat = "@";
                        xlWorkSheet.UsedRange.Columns[10].IsStringsPreserved = true;

                        xlWorkSheet.UsedRange.AutofitColumns();
                        // Task CDNA
                        ProgressControlPanel.progressText = "Generating GSTR-2- CDNA Annual Data Report...";
                        // Amended notes. The layout is the same as the notes sheet plus the
                        // original note number and date, and it has 29 columns through AC.
                        xlWorkSheet = xlWorkBook.Worksheets[3];
                        // The CDNA sheet reads each return's CreditDebitsAmendment collection. It
                        // uses the same two-cell title as CDN, so captions are on row 3 and data
                        // starts at row 4.
                        xlWorkSheet.Name = "CDNA";

                        await Task.Delay(10);

                        foreach (var gstr2Single in gstr2list)
                        {
                            // The title cells mirror the CDN sheet, with the merges widened to AB.
                            xlWorkSheet.Range["A1:AB1"].Merge();
                            xlWorkSheet.Range["A1"].Text = "Dealer Name :" + @DealerName;
                            xlWorkSheet.Range["K1:AB1"].Merge();
                            xlWorkSheet.Range["K1"].Text = "Fin Year :" + @SelectedFY;
                            rowDB2B = 2;
                            // rowDB2B becomes 3 again, placing the captions on row 3.
                            rowDB2B++;
                            xlWorkSheet.Range["A" + rowDB2B].Text = "GSTIN/UID";
                            xlWorkSheet.Range["B" + rowDB2B].Text = "Trade Name as per GSTIN Master";
                            xlWorkSheet.Range["C" + rowDB2B].Text = "SrNo";
                            xlWorkSheet.Range["D" + rowDB2B].Text = "GSTR-2A Month";
                            xlWorkSheet.Range["E" + rowDB2B].Text = "GSTR3B Filing Status";
                            xlWorkSheet.Range["F" + rowDB2B].Text = "Filing period of GSTR1/5";
                            xlWorkSheet.Range["G" + rowDB2B].Text = "Date of filing GSTR1/5";
                            xlWorkSheet.Range["H" + rowDB2B].Text = "Original Note No";
                            xlWorkSheet.Range["I" + rowDB2B].Text = "Original Note Date";
                            xlWorkSheet.Range["J" + rowDB2B].Text = "Note No";
                            xlWorkSheet.Range["K" + rowDB2B].Text = "Note Type";
                            xlWorkSheet.Range["L" + rowDB2B].Text = "Note Date";
                            xlWorkSheet.Range["M" + rowDB2B].Text = "Invoice No";
                            xlWorkSheet.Range["N" + rowDB2B].Text = "Invoice Date";
                            xlWorkSheet.Range["O" + rowDB2B].Text = "Note Value";
                            xlWorkSheet.Range["P" + rowDB2B].Text = "Place Of Supply";
                            xlWorkSheet.Range["Q" + rowDB2B].Text = "Reverse Charge";
                            xlWorkSheet.Range["R" + rowDB2B].Text = "Invoice Type";
                            xlWorkSheet.Range["S" + rowDB2B].Text = "Differential Percentage";
                            xlWorkSheet.Range["T" + rowDB2B].Text = "TaxableValue";
                            xlWorkSheet.Range["U" + rowDB2B].Text = "Rate";
                            xlWorkSheet.Range["V" + rowDB2B].Text = "IGSTAmt";
                            xlWorkSheet.Range["W" + rowDB2B].Text = "CGSTAmt";
                            xlWorkSheet.Range["X" + rowDB2B].Text = "SGSTAmt";
                            xlWorkSheet.Range["Y" + rowDB2B].Text = "CessAmt";
                            xlWorkSheet.Range["Z" + rowDB2B].Text = "Date of cancellation of supplier";
                            xlWorkSheet.Range["AA" + rowDB2B].Text = "Invoice Delink Flag";
                            xlWorkSheet.Range["AB" + rowDB2B].Text = "Return period in which invoice is amended";
                            xlWorkSheet.Range["AC" + rowDB2B].Text = "Amendment Type";
                            // Styling spans the 29 caption cells A to AC, with font size 11 as on
                            // CDN.
                            xlWorkSheet.Range["A" + rowDB2B + ":AC" + rowDB2B].CellStyle.Font.Bold = true;
                            xlWorkSheet.Range["A" + rowDB2B + ":AC" + rowDB2B].CellStyle.Font.Size = 11;
                            xlWorkSheet.Range["A" + rowDB2B + ":AC" + rowDB2B].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["A" + rowDB2B + ":AC" + rowDB2B].VerticalAlignment = ExcelVAlign.VAlignCenter;
                            xlWorkSheet.Range["A" + rowDB2B + ":AC" + rowDB2B].CellStyle.Color = System.Drawing.Color.FromArgb(217, 225, 242);
                            // A return with no amended notes adds no rows but still rewrites the
                            // header.
                            if (gstr2Single.CreditDebitsAmendment != null && gstr2Single.CreditDebitsAmendment.Count > 0)
                            {
                                // Suppliers are chosen here by the amended note number (dnoteNum),
                                // not by invoice number.
                                foreach (var cdnactin in gstr2Single.CreditDebitsAmendment.Where(x => x.NoteNum != null).Select(x => x.CTIN).Distinct())
                                {
                                    var traderName = "";
                                    if (!string.IsNullOrEmpty(cdnactin))
                                    {
                                        traderName = GSTINMasterDetail.FirstOrDefault(x => x.GSTIN == cdnactin)?.TraderName ?? "";
                                        if (string.IsNullOrEmpty(traderName))
                                        {
                                            traderName = GSTINMasterDetail.FirstOrDefault(x => x.GSTIN == cdnactin)?.LegalName ?? "";
                                        }
                                    }
                                    // Serial numbers restart at 1 for each supplier within each
                                    // return.
                                    var srno = 1;
                                    // The amended note's own number and date come from dnoteNum
                                    // and dnoteDate. The original ones come from ont_num and
                                    // ont_d.
                                    var cdna = gstr2Single.CreditDebitsAmendment.Where(x => x.CTIN == cdnactin).Select(x => new
                                    {
                                        SrNo = 0,
                                        strGSTR2AMonth = "",
                                        gstCin = x.CTIN,
                                        invoiceNum = x.InvoiceNum, // Invoice no
                                        invoiceDate = x.InvoiceDate,
                                        noteValue = x.NoteValue,
                                        originalNoteNum = x.OriginalNoteNum,
                                        originalNoteDate = x.OriginalNoteDate,
                                        noteNum = x.NoteNum,
                                        noteType = x.NoteType,
                                        noteDate = x.NoteDate,
                                        taxableValue = x.TaxableValue,
                                        rate = x.Rate,
                                        igst = x.IGSTAmt,
                                        cgst = x.CGSTAmt,
                                        sgst = x.SGSTAmt,
                                        cess = x.InvCessAmt,
                                        posPlace = x.PlaceOfSupply,
                                        revChrg = x.ReverseCharge,
                                        invType = x.InvoiceType,
                                        diffPercentage = x.DifferentialPercentage,
                                        cancellationdt = x.DateOfCancellationOfSupplier,
                                        delinkflgoninv = x.DelinkFlag,
                                        retPrd = x.CheckSum,
                                        gstr3FilingStatus = x.Gstr3BFilingStatus,
                                        filingDateOfGSTR1Or5 = x.DateOfFilingGstr1Or5OfSupplier,
                                        filingPeriodOfGSTR1Or5 = x.FilingPeriodOfGstr1Or5OfSupplier,
                                        AmendmentType = x.AmendmentType
                                    }).OrderBy(x => x.noteDate).ToList();
                                    if (cdna != null)
                                    {
                                        // One row per amended note of this supplier, in note-date
                                        // order. Rows with a null NoteNum are included when the
                                        // supplier has at least one row with a note number.
                                        foreach (var cdnainv in cdna)
                                        {
                                            var strGSTR2AMonth = FPList.FirstOrDefault(x => x.Code == gstr2Single.Gstr2Id)?.Name ?? "";
                                            strGSTR2AMonth = SharedLists.MonthList.Where(x => x.Code == (strGSTR2AMonth.Substring(0, 2) != ""
                               ? Convert.ToInt32(strGSTR2AMonth.Substring(0, 2))
                               : 0).ToString("00")).FirstOrDefault().Name;
                                            DataRow drow = dtCDNA.NewRow();
                                            // A null ctin throws at ToUpper and ends the export.
                                            // An empty one gives an empty GSTIN cell.
                                            drow["GSTIN"] = cdnactin.ToString().ToUpper();
                                            drow["TradeName"] = traderName;
                                            drow["SrNo"] = srno.ToString();
                                            drow["GSTR2AMonth"] = strGSTR2AMonth;
                                            drow["GSTR3BFilingStatus"] = cdnainv.gstr3FilingStatus;
                                            drow["FilingPeriodOfGSTR1Or5"] = cdnainv.filingPeriodOfGSTR1Or5;
                                            drow["DateOfFilingGSTR1Or5"] = cdnainv.filingDateOfGSTR1Or5;
                                            // Missing original or amended note numbers are written
                                            // as empty strings.
                                            drow["OriginalNoteNo"] = cdnainv?.originalNoteNum?.ToString() ?? "";
                                            // The original note date is copied as stored into a
                                            // String column.
                                            drow["OriginalNoteDate"] = cdnainv.originalNoteDate;
                                            drow["NoteNo"] = cdnainv?.noteNum?.ToString() ?? "";
                                            // A null NoteType list leaves the type cell empty
                                            // instead of throwing, as on the CDN sheet.
                                            string dataNoteTye = GSTR2List.NoteType?.FirstOrDefault(x => x.Code == cdnainv.noteType)?.Name ?? "";
                                            drow["NoteType"] = dataNoteTye;
                                            drow["NoteDate"] = cdnainv.noteDate;
                                            // A missing invoice number becomes an empty string.
                                            // The supplier filter here does not look at
                                            // InvoiceNum, so a supplier whose amended notes all
                                            // lack an invoice number is still exported.
                                            drow["InvoiceNo"] = cdnainv?.invoiceNum?.ToString() ?? "";
                                            drow["InvoiceDate"] = cdnainv.invoiceDate;
                                            drow["NoteValue"] = cdnainv.noteValue;
                                            // Place of supply uses the same substitution and state
                                            // lookup as on the CDN sheet.
                                            string dataPlaceOfSupply = SharedLists.StateCodeList.Where(x => x.Code == (cdnainv.posPlace != "" && cdnainv.posPlace != "96" && cdnainv.posPlace != null ? cdnainv.posPlace : TaxProCommon.GSTCOMMON.StateCodes.Gujarat)).Select(x => x.Name).FirstOrDefault() ?? "";
                                            drow["PlaceOfSupply"] = dataPlaceOfSupply;
                                            string dataRevCharge = SharedLists.YesNoList.Where(x => x.Code == cdnainv.revChrg).Select(x => x.Name).FirstOrDefault() ?? "";
                                            drow["ReverseCharge"] = dataRevCharge;
                                            string dataInvoiceType = GSTR2List.B2BInvoiceType.Where(x => x.Code == cdnainv.invType).Select(x => x.Name).FirstOrDefault() ?? "";
                                            drow["InvoiceType"] = dataInvoiceType;
                                            drow["DifferentialPercentage"] = cdnainv.diffPercentage;
                                            drow["TaxableValue"] = cdnainv.taxableValue;
                                            drow["Rate"] = cdnainv.rate;
                                            drow["IGSTAmt"] = cdnainv.igst;
                                            drow["CGSTAmt"] = cdnainv.cgst;
                                            drow["SGSTAmt"] = cdnainv.sgst;
                                            drow["CessAmt"] = cdnainv.cess;
                                            drow["DateOfCancellationOfSupplier"] = cdnainv.cancellationdt;
                                            drow["InvoiceDelinkFlag"] = cdnainv.delinkflgoninv;
                                            drow["ReturnPeriodInWhichInvoiceIsAmended"] = cdnainv.retPrd;
                                            // The amendment code is translated through
                                            // AmendmentTypeList as on CDN. An unknown code gives
                                            // an empty cell.
                                            string dataAltTtype = SharedLists.AmendmentTypeList.Where(x => x.Code == cdnainv.AmendmentType).Select(x => x.Name).FirstOrDefault() ?? "";
                                            drow["AmendmentType"] = dataAltTtype;
                                            dtCDNA.Rows.Add(drow);
                                            // The counter advances once per added amended note.
                                            srno++;
                                        }
                                    }
                                }
                            }
                        }
                        // Text formatting covers the shifted original-date, note-date and
                        // invoice-date columns of this wider layout.
                        xlWorkSheet.ImportDataTable(dtCDNA, false, rowDB2B + 1, 1);
                        // Indices 5, 6 and 7 are F, G and H. On this sheet H is the original note
                        // number, so it is kept as text.
                        xlWorkSheet.Columns[5].NumberFormat = "mmm-yyyy";
                        xlWorkSheet.Columns[5].IsStringsPreserved = true;
                        xlWorkSheet.Columns[6].NumberFormat = "dd-mmm-yyyy";
                        xlWorkSheet.Columns[6].IsStringsPreserved = true;
                        xlWorkSheet.Columns[7].NumberFormat = "@";
                        xlWorkSheet.Columns[7].IsStringsPreserved = true;
                        // Index 9 is J, the current note number, and index 12 is M, the invoice
                        // number. Both are kept as text, while the note date in L and the invoice
                        // date in N get no format.
                        xlWorkSheet.Columns[9].NumberFormat = "@";
                        xlWorkSheet.Columns[9].IsStringsPreserved = true;
                        xlWorkSheet.Columns[12].NumberFormat = "@";
                        xlWorkSheet.Columns[12].IsStringsPreserved = true;
                        xlWorkSheet.UsedRange.Columns[5].NumberFormat = "mmm-yyyy";
                        xlWorkSheet.UsedRange.Columns[5].IsStringsPreserved = true;
                        xlWorkSheet.UsedRange.Columns[6].NumberFormat = "dd-mmm-yyyy";
                        xlWorkSheet.UsedRange.Columns[6].IsStringsPreserved = true;
                        xlWorkSheet.UsedRange.Columns[7].NumberFormat = "@";
                        xlWorkSheet.UsedRange.Columns[7].IsStringsPreserved = true;
                        xlWorkSheet.UsedRange.Columns[9].NumberFormat = "@";
                        xlWorkSheet.UsedRange.Columns[9].IsStringsPreserved = true;
                        xlWorkSheet.UsedRange.Columns[12].NumberFormat = "@";
                        xlWorkSheet.UsedRange.Columns[12].IsStringsPreserved = true;

                        xlWorkSheet.UsedRange.AutofitColumns();

                        // Task IMPG
                        ProgressControlPanel.progressText = "Generating GSTR-2- IMPG Annual Data Report...";
                        // Imports of goods. These rows have no supplier GSTIN, so there is no
                        // per-supplier grouping. Serial numbers run across a whole return.
                        xlWorkSheet = xlWorkBook.Worksheets[4];
                        // The IMPG sheet reads each return's Impg collection. It uses the two-cell
                        // title, so captions are on row 3 and data starts at row 4.
                        xlWorkSheet.Name = "IMPG";

                        await Task.Delay(10);

                        foreach (var gstr2Single in gstr2list)
                        {
                            // The title merges run to P, although this sheet's captions stop at J.
                            xlWorkSheet.Range["A1:P1"].Merge();
                            xlWorkSheet.Range["A1"].Text = "Dealer Name :" + @DealerName;
                            xlWorkSheet.Range["K1:P1"].Merge();
                            xlWorkSheet.Range["K1"].Text = "Fin Year :" + @SelectedFY;
                            rowDB2B = 2;
                            // Setting 2 and then incrementing gives 3, as on the notes sheets.
                            rowDB2B++;
                            // Captions A to J follow dtImpg's order and start with SrNo, because
                            // there are no supplier columns.
                            xlWorkSheet.Range["A" + rowDB2B].Text = "SrNo";
                            xlWorkSheet.Range["B" + rowDB2B].Text = "GSTR-2A Month";
                            xlWorkSheet.Range["C" + rowDB2B].Text = "Reference Date of the Bill of Entry";
                            xlWorkSheet.Range["D" + rowDB2B].Text = "Port Code";
                            xlWorkSheet.Range["E" + rowDB2B].Text = "Bill Of Entry Number";
                            xlWorkSheet.Range["F" + rowDB2B].Text = "Date of Bill of Entry Created";
                            xlWorkSheet.Range["G" + rowDB2B].Text = "Taxable Value";
                            xlWorkSheet.Range["H" + rowDB2B].Text = "IGST";
                            xlWorkSheet.Range["I" + rowDB2B].Text = "Cess";
                            xlWorkSheet.Range["J" + rowDB2B].Text = "Is Bill of entry is Amended";
                            // Caption styling spans A to J, with font size 11.
                            xlWorkSheet.Range["A" + rowDB2B + ":J" + rowDB2B].CellStyle.Font.Bold = true;
                            xlWorkSheet.Range["A" + rowDB2B + ":J" + rowDB2B].CellStyle.Font.Size = 11;
                            xlWorkSheet.Range["A" + rowDB2B + ":J" + rowDB2B].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["A" + rowDB2B + ":J" + rowDB2B].VerticalAlignment = ExcelVAlign.VAlignCenter;
                            xlWorkSheet.Range["A" + rowDB2B + ":J" + rowDB2B].CellStyle.Color = System.Drawing.Color.FromArgb(217, 225, 242);
                            // A return with no imports adds no rows but still rewrites the header.
                            if (gstr2Single.Impg != null && gstr2Single.Impg.Count > 0)
                            {
                                // The counter is declared once per return, so numbering runs
                                // through all imports of one return in reference-date order and
                                // restarts at 1 for the next return.
                                var srno = 1;
                                // The reference date and the bill-of-entry date are both taken
                                // from bedt, so the two columns always hold the same value.
                                var impgs = gstr2Single.Impg.Select(x => new
                                {
                                    SrNo = 0,
                                    strGSTR2AMonth = "",
                                    portCode = x.PortCode,
                                    billOfEntryNumber = x.BillOfEntryNumber,
                                    billOfEntryDate = x.BillOfEntryDate,
                                    taxableValue = x.TaxableValue,
                                    igst = x.IGSTAmt,
                                    cess = x.CessAmt,
                                    ReferenceDate = x.BillOfEntryDate,
                                    IsBillOfEntryAmended = x.IsBillOfEntryAmended
                                }).OrderBy(x => x.ReferenceDate).ToList();
                                if (impgs != null)
                                {
                                    // Every import row of the return is exported. There is no
                                    // filter on the bill number here.
                                    foreach (var impg in impgs)
                                    {
                                        var strGSTR2AMonth = FPList.FirstOrDefault(x => x.Code == gstr2Single.Gstr2Id)?.Name ?? "";
                                        strGSTR2AMonth = SharedLists.MonthList.Where(x => x.Code == (strGSTR2AMonth.Substring(0, 2) != ""
                                      ? Convert.ToInt32(strGSTR2AMonth.Substring(0, 2))
                                      : 0).ToString("00")).FirstOrDefault().Name;
                                        DataRow drow = dtImpg.NewRow();
                                        // SrNo is a String column in dtImpg, so serial numbers are
                                        // stored as text.
                                        drow["SrNo"] = srno.ToString();
                                        drow["GSTR2AMonth"] = strGSTR2AMonth;
                                        // The conditional accesses are defensive. impg is an
                                        // element of a list built by Select from a new object and
                                        // is never null.
                                        drow["ReferenceDate"] = impg?.ReferenceDate;
                                        // Missing port codes and bill numbers become empty
                                        // strings. The dates are copied as stored into String
                                        // columns.
                                        drow["PortCode"] = impg?.portCode ?? "";
                                        drow["BillOfEntryNumber"] = impg?.billOfEntryNumber ?? "";
                                        drow["BillOfEntryDate"] = impg?.billOfEntryDate;
                                        // Taxable value, IGST and cess go into Double columns and
                                        // are converted when assigned.
                                        drow["TaxableValue"] = impg?.taxableValue;
                                        drow["IGSTAmt"] = impg?.igst;
                                        drow["CessAmt"] = impg?.cess;
                                        // The amended flag is shown as its Yes/No name. Codes not
                                        // in the list leave the cell empty.
                                        string dataRevCharge = SharedLists.YesNoList.Where(x => x.Code == impg.IsBillOfEntryAmended).Select(x => x.Name).FirstOrDefault() ?? "";
                                        drow["IsBillOfEntryAmended"] = dataRevCharge;
                                        dtImpg.Rows.Add(drow);
                                        // The counter advances once per import row and is never
                                        // reset inside a return.
                                        srno++;
                                    }
                                }
                            }
                        }
                        // The port code column is kept as text.
                        xlWorkSheet.ImportDataTable(dtImpg, false, rowDB2B + 1, 1);
                        // Index 4 is column E, Bill Of Entry Number, so that column is set to
                        // text.
                        xlWorkSheet.Columns[4].NumberFormat = "@";
                        xlWorkSheet.Columns[4].IsStringsPreserved = true;

                        xlWorkSheet.UsedRange.Columns[4].NumberFormat = "@";
                        xlWorkSheet.UsedRange.Columns[4].IsStringsPreserved = true;

                        xlWorkSheet.UsedRange.AutofitColumns();
                        // Task IMPGSEZ
                        ProgressControlPanel.progressText = "Generating GSTR-2- IMPG SEZ Annual Data Report...";
                        // Imports from special economic zones. These are grouped per zone
                        // supplier, like the B2B sheet, and use the Ctin and billnum fields of
                        // this collection.
                        xlWorkSheet = xlWorkBook.Worksheets[5];
                        // The IMPGSEZ sheet reads each return's ImpgSez collection, grouped by
                        // GstinOfSezSupplier. It uses the two-cell title, so captions are on row 3
                        // and data starts at row 4.
                        xlWorkSheet.Name = "IMPGSEZ";

                        await Task.Delay(10);

                        foreach (var gstr2Single in gstr2list)
                        {
                            // The title merges run to P, although this sheet's captions stop at L.
                            xlWorkSheet.Range["A1:P1"].Merge();
                            xlWorkSheet.Range["A1"].Text = "Dealer Name :" + @DealerName;
                            xlWorkSheet.Range["K1:P1"].Merge();
                            xlWorkSheet.Range["K1"].Text = "Fin Year :" + @SelectedFY;
                            rowDB2B = 2;
                            // rowDB2B becomes 3, placing the captions on row 3.
                            rowDB2B++;
                            // Captions A to L follow dtImpgSez's order, with the SEZ supplier's
                            // GSTIN and trade name first.
                            xlWorkSheet.Range["A" + rowDB2B].Text = "GSTIN of SEZ Supplier";
                            xlWorkSheet.Range["B" + rowDB2B].Text = "Trade Name as per GSTIN Master";
                            xlWorkSheet.Range["C" + rowDB2B].Text = "SrNo";
                            xlWorkSheet.Range["D" + rowDB2B].Text = "GSTR-2A Month";
                            xlWorkSheet.Range["E" + rowDB2B].Text = "Reference Date of Bill of Entry";
                            xlWorkSheet.Range["F" + rowDB2B].Text = "Port Code";
                            xlWorkSheet.Range["G" + rowDB2B].Text = "Bill of Entry Number";
                            xlWorkSheet.Range["H" + rowDB2B].Text = "Date of Bill of Entry Created";
                            xlWorkSheet.Range["I" + rowDB2B].Text = "Taxable Value";
                            xlWorkSheet.Range["J" + rowDB2B].Text = "IGST";
                            xlWorkSheet.Range["K" + rowDB2B].Text = "Cess";
                            xlWorkSheet.Range["L" + rowDB2B].Text = "Is Bill Of Entry Amended";
                            xlWorkSheet.Range["A" + rowDB2B + ":L" + rowDB2B].CellStyle.Font.Bold = true;
                            xlWorkSheet.Range["A" + rowDB2B + ":L" + rowDB2B].CellStyle.Font.Size = 11;
                            xlWorkSheet.Range["A" + rowDB2B + ":L" + rowDB2B].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["A" + rowDB2B + ":L" + rowDB2B].VerticalAlignment = ExcelVAlign.VAlignCenter;
                            xlWorkSheet.Range["A" + rowDB2B + ":L" + rowDB2B].CellStyle.Color = System.Drawing.Color.FromArgb(217, 225, 242);
                            // A return with no SEZ imports adds no rows but still rewrites the
                            // header.
                            if (gstr2Single.ImpgSez != null && gstr2Single.ImpgSez.Count > 0)
                            {
                                // Suppliers are chosen from rows that have a bill number.
                                foreach (var ImpgSezCtin in gstr2Single.ImpgSez.Where(x => x.BillOfEntryNumber != null).Select(x => x.GstinOfSezSupplier).Distinct())
                                {
                                    var traderName = "";
                                    if (!string.IsNullOrEmpty(ImpgSezCtin))
                                    {
                                        traderName = GSTINMasterDetail.FirstOrDefault(x => x.GSTIN == ImpgSezCtin)?.TraderName ?? "";
                                        if (string.IsNullOrEmpty(traderName))
                                        {
                                            traderName = GSTINMasterDetail.FirstOrDefault(x => x.GSTIN == ImpgSezCtin)?.LegalName ?? "";
                                        }
                                    }
                                    // The counter restarts for each SEZ supplier within each
                                    // return. On the IMPG sheet, by contrast, it runs across the
                                    // whole return.
                                    var srno = 1;
                                    // Unlike plain imports, the reference date here comes from
                                    // refReceiveDate and is separate from the bill date.
                                    var ImpgSez = gstr2Single.ImpgSez.Where(x => x.GstinOfSezSupplier == ImpgSezCtin).Select(x => new
                                    {
                                        SrNo = 0,
                                        strGSTR2AMonth = "",
                                        gstCin = x.GstinOfSezSupplier,
                                        portCode = x.PortCode,
                                        billOfEntryNumber = x.BillOfEntryNumber,
                                        billOfEntryDate = x.BillOfEntryDate,
                                        taxableValue = x.TaxableValue,
                                        igst = x.IGSTAmt,
                                        cess = x.CessAmt,
                                        ReferenceDate = x.ReferenceDate,
                                        IsBillOfEntryAmended = x.IsBillOfEntryAmended
                                    }).OrderBy(x => x.ReferenceDate).ToList();
                                    if (ImpgSez != null)
                                    {
                                        // One row per SEZ import of this supplier, in
                                        // reference-date order. Rows with a null BillOfEntryNumber
                                        // are included when the supplier has at least one numbered
                                        // row.
                                        foreach (var impgSez in ImpgSez)
                                        {
                                            var strGSTR2AMonth = FPList.FirstOrDefault(x => x.Code == gstr2Single.Gstr2Id)?.Name ?? "";
                                            strGSTR2AMonth = SharedLists.MonthList.Where(x => x.Code == (strGSTR2AMonth.Substring(0, 2) != ""
                                     ? Convert.ToInt32(strGSTR2AMonth.Substring(0, 2))
                                     : 0).ToString("00")).FirstOrDefault().Name;
                                            DataRow drow = dtImpgSez.NewRow();
                                            // A null supplier GSTIN throws at ToUpper, as on the
                                            // other grouped sheets.
                                            drow["GSTIN"] = ImpgSezCtin.ToString().ToUpper();
                                            drow["TradeName"] = traderName;
                                            drow["SrNo"] = srno.ToString();
                                            drow["GSTR2AMonth"] = strGSTR2AMonth;
                                            // The reference date is copied as stored into a String
                                            // column.
                                            drow["ReferenceDate"] = impgSez.ReferenceDate;
                                            // Missing port codes and bill numbers become empty
                                            // strings.
                                            drow["PortCode"] = impgSez?.portCode ?? "";
                                            drow["BillOfEntryNumber"] = impgSez?.billOfEntryNumber ?? "";
                                            drow["BillOfEntryDate"] = impgSez.billOfEntryDate;
                                            drow["TaxableValue"] = impgSez.taxableValue;
                                            drow["IGSTAmt"] = impgSez.igst;
                                            drow["CessAmt"] = impgSez.cess;
                                            // The amended flag is translated through YesNoList. An
                                            // unknown code leaves the cell empty.
                                            string dataRevCharge = SharedLists.YesNoList.Where(x => x.Code == impgSez.IsBillOfEntryAmended).Select(x => x.Name).FirstOrDefault() ?? "";
                                            drow["IsBillOfEntryAmended"] = dataRevCharge;
                                            dtImpgSez.Rows.Add(drow);
                                            // The counter advances once per added SEZ import row.
                                            srno++;
                                        }
                                    }
                                }
                            }
                        }
                        // The port code column of this wider layout is kept as text.
                        xlWorkSheet.ImportDataTable(dtImpgSez, false, rowDB2B + 1, 1);
                        // Index 6 is column G, Bill of Entry Number, so that column is set to
                        // text.
                        xlWorkSheet.Columns[6].NumberFormat = "@";
                        xlWorkSheet.Columns[6].IsStringsPreserved = true;

                        xlWorkSheet.UsedRange.Columns[6].NumberFormat = "@";
                        xlWorkSheet.UsedRange.Columns[6].IsStringsPreserved = true;

                        xlWorkSheet.UsedRange.AutofitColumns();
                        //Task ISD
                        xlWorkSheet = xlWorkBook.Worksheets[6];
                        // The ISD sheet reads each return's IsdDetail collection and uses the
                        // three-line title of the first two sheets. Its captions are therefore
                        // back on row 5, and data starts at row 6.
                        xlWorkSheet.Name = "ISD";
                        ProgressControlPanel.progressText = "Generating GSTR-2- B2B Annual Data Report...";

                        await Task.Delay(10);

                        foreach (var gstr2Single in gstr2list)
                        {
                            xlWorkSheet.Name = "ISD";
                            // The title merges end at O, the last of the 15 caption columns.
                            xlWorkSheet.Range["A1:O1"].Merge();
                            xlWorkSheet.Range["A1"].Text = "Party wise Transaction GSTR-2A";
                            xlWorkSheet.UsedRange.CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["A2:O2"].Merge();
                            xlWorkSheet.Range["A2"].Text = "Dealer Name :" + @DealerName;
                            xlWorkSheet.Range["I2:O2"].Merge();
                            xlWorkSheet.Range["I2"].Text = "Fin Year :" + @SelectedFY;
                            xlWorkSheet.Range["I2"].CellStyle.Font.Bold = true;
                            xlWorkSheet.Range["I2"].CellStyle.Font.Size = 11;
                            xlWorkSheet.Range["A3:O3"].Merge();
                            xlWorkSheet.Range["A3"].Text = "GSTIN :" + @GSTIN;
                            xlWorkSheet.Range["A3"].CellStyle.Font.Bold = true;
                            xlWorkSheet.Range["A3"].CellStyle.Font.Size = 11;
                            rowDB2B = 4;
                            // Setting 4 and then incrementing gives 5, leaving row 4 empty as on
                            // the B2B sheet.
                            rowDB2B++;
                            // Captions A to O follow dtISD's column order.
                            xlWorkSheet.Range["A" + rowDB2B].Text = "GSTIN/UID";
                            xlWorkSheet.Range["B" + rowDB2B].Text = "Trade Name as per GSTIN Master";
                            xlWorkSheet.Range["C" + rowDB2B].Text = "SrNo";
                            xlWorkSheet.Range["D" + rowDB2B].Text = "GSTR-2A Month";
                            xlWorkSheet.Range["E" + rowDB2B].Text = "ISD Return Period / ISD Original Return Period";
                            xlWorkSheet.Range["F" + rowDB2B].Text = "GSTR-6 Filing Status";
                            xlWorkSheet.Range["G" + rowDB2B].Text = "Amendment Type";
                            xlWorkSheet.Range["H" + rowDB2B].Text = "Document No.";
                            xlWorkSheet.Range["I" + rowDB2B].Text = "Document Date";
                            xlWorkSheet.Range["J" + rowDB2B].Text = "Document Type";
                            xlWorkSheet.Range["K" + rowDB2B].Text = "ELigible for ITC";
                            xlWorkSheet.Range["L" + rowDB2B].Text = "IGSTAmt";
                            xlWorkSheet.Range["M" + rowDB2B].Text = "CGSTAmt";
                            xlWorkSheet.Range["N" + rowDB2B].Text = "SGSTAmt";
                            xlWorkSheet.Range["O" + rowDB2B].Text = "CessAmt";
                            // Caption styling spans A to O and, like the first two sheets, sets no
                            // font size.
                            xlWorkSheet.Range["A" + rowDB2B + ":O" + rowDB2B].CellStyle.Font.Bold = true;
                            xlWorkSheet.Range["A" + rowDB2B + ":O" + rowDB2B].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["A" + rowDB2B + ":O" + rowDB2B].VerticalAlignment = ExcelVAlign.VAlignCenter;
                            xlWorkSheet.Range["A" + rowDB2B + ":O" + rowDB2B].CellStyle.Color = System.Drawing.Color.FromArgb(217, 225, 242);
                            // A return with no distributor documents adds no rows but still
                            // rewrites the header.
                            if (gstr2Single.IsdDetail != null && gstr2Single.IsdDetail.Count > 0)
                            {
                                // Suppliers are chosen from documents that have a document number.
                                foreach (var isdctin in gstr2Single.IsdDetail.Where(x => x.DocNum != null).Select(x => x.Gstin).Distinct())
                                {
                                    // Serial numbers restart at 1 for each distributor GSTIN
                                    // within each return.
                                    var srno = 1;
                                    var traderName = "";
                                    if (!string.IsNullOrEmpty(isdctin))
                                    {
                                        traderName = GSTINMasterDetail.FirstOrDefault(x => x.GSTIN == isdctin)?.TraderName ?? "";
                                        if (string.IsNullOrEmpty(traderName))
                                        {
                                            traderName = GSTINMasterDetail.FirstOrDefault(x => x.GSTIN == isdctin)?.LegalName ?? "";
                                        }
                                    }
                                    // Source rows are used directly, sorted by document date,
                                    // without an intermediate projection.
                                    var isdDtls = gstr2Single.IsdDetail.Where(x => x.Gstin == isdctin).OrderBy(x => x.DocDate).ToList();
                                    if (isdDtls != null)
                                    {
                                        // One row per document of this distributor, in DocDate
                                        // order. Documents with a null DocNum are included when
                                        // the distributor has at least one numbered document.
                                        foreach (var isdDtl in isdDtls)
                                        {
                                            // The month is derived from the return's period code,
                                            // as on every other sheet.
                                            var strGSTR2AMonth = FPList.FirstOrDefault(x => x.Code == gstr2Single.Gstr2Id)?.Name ?? "";
                                            strGSTR2AMonth = SharedLists.MonthList.Where(x => x.Code == (strGSTR2AMonth.Substring(0, 2) != ""
                               ? Convert.ToInt32(strGSTR2AMonth.Substring(0, 2))
                               : 0).ToString("00")).FirstOrDefault().Name;
                                            DataRow drow = dtISD.NewRow();
                                            // A null distributor GSTIN throws at ToUpper and ends
                                            // the export. An empty one gives an empty GSTIN cell.
                                            drow["GSTIN"] = isdctin.ToString().ToUpper();
                                            drow["TradeName"] = traderName;
                                            // SrNo is Int32 in dtISD, so the counter's text is
                                            // converted back to a number when stored, as on the
                                            // B2B sheet.
                                            drow["SrNo"] = srno.ToString();
                                            drow["GSTR2AMonth"] = strGSTR2AMonth;
                                            // The return period, amendment type, document number
                                            // and document type fall back to empty strings when
                                            // they are missing.
                                            drow["ISDReturnPeriod"] = isdDtl?.ReturnPeriod ?? "";
                                            // The filing status and ITC eligibility codes are both
                                            // shown through the Yes/No list. An unknown code gives
                                            // an empty cell.
                                            string dataGSTR6FilingStatus = SharedLists.YesNoList.Where(x => x.Code == isdDtl.CounterPartyFilingStatus).Select(x => x.Name).FirstOrDefault() ?? "";
                                            drow["GSTR6FilingStatus"] = dataGSTR6FilingStatus;
                                            // The amendment type is written as stored here. It is
                                            // not translated through AmendmentTypeList as on the
                                            // notes sheets.
                                            drow["AmendmentType"] = isdDtl?.AmendmentType ?? "";
                                            drow["DocumentNo"] = isdDtl?.DocNum ?? "";
                                            // The document date is copied as stored. It is also
                                            // the sort key used above.
                                            drow["DocumentDate"] = isdDtl.DocDate;
                                            drow["DocumentType"] = isdDtl.DocType ?? "";
                                            string dataELigibleForITC = SharedLists.YesNoList.Where(x => x.Code == isdDtl.EligibleForITC).Select(x => x.Name).FirstOrDefault() ?? "";
                                            drow["ELigibleForITC"] = dataELigibleForITC;
                                            // The four tax amounts go into Double columns. This
                                            // sheet has no taxable value.
                                            drow["IGSTAmt"] = isdDtl.IGSTAmt;
                                            drow["CGSTAmt"] = isdDtl.CGSTAmt;
                                            drow["SGSTAmt"] = isdDtl.SGSTAmt;
                                            drow["CessAmt"] = isdDtl.CessAmt;
                                            dtISD.Rows.Add(drow);
                                            srno++;
                                        }
                                    }
                                }
                            }
                        }
                        // The month and document-date columns are formatted for this sheet's
                        // layout.
                        xlWorkSheet.ImportDataTable(dtISD, false, rowDB2B + 1, 1);
                        // Index 4 is column E, the ISD return period, formatted as mmm-yyyy with
                        // strings preserved. Index 7 is H, the document number, kept as text.
                        xlWorkSheet.Columns[4].NumberFormat = "mmm-yyyy";
                        xlWorkSheet.Columns[4].IsStringsPreserved = true;
                        xlWorkSheet.Columns[7].NumberFormat = "@";
                        xlWorkSheet.Columns[7].IsStringsPreserved = true;

                        xlWorkSheet.UsedRange.Columns[4].NumberFormat = "mmm-yyyy";
                        xlWorkSheet.UsedRange.Columns[4].IsStringsPreserved = true;
                        xlWorkSheet.UsedRange.Columns[7].NumberFormat = "@";
                        xlWorkSheet.UsedRange.Columns[7].IsStringsPreserved = true;
                        xlWorkSheet.UsedRange.AutofitColumns();

                        // The saving message and the short delay let the panel show this text
                        // before SaveAs runs on the UI thread.
                        ProgressControlPanel.progressText = "Saving GSTR-2- Annual Data Report...";
                        await Task.Delay(10);
                        // The file is written only after all seven sheets are complete. A failure
                        // in any sheet means nothing is saved.
                        xlWorkBook.SaveAs(SaveDialog.FileName);
                        // The workbook is closed only after SaveAs returns. If SaveAs throws,
                        // Close is skipped and the catch runs.
                        xlWorkBook.Close();
                        // Shown only when the save returns without throwing.
                        System.Windows.MessageBox.Show("Export to Excel Successful");
                    }
                }
                // progressText is cleared here on the normal path, including after a cancelled
                // dialog, and cleared once more after the try.
                ProgressControlPanel.progressText = "";
                // This end line is logged after a successful save and also after a cancelled
                // dialog, so on its own it does not show that a file was written.
                Logger.Info("End AnnualGSTR2ADataExportToExcel");
            }
            catch (Exception e)
            {
                // Every failure is logged through the panel and not rethrown, because an async
                // void method cannot pass exceptions to its caller.
                Logger.DBError(e, ProgressControlPanel);
            }
            // These lines run after both success and failure, so the busy state is always cleared.
            ProgressControlPanel.progressText = "";
            // inProgress is reset only here, after the try and catch, so both paths leave the
            // panel idle.
            ProgressControlPanel.inProgress = false;
        }
        #endregion
    }
}
