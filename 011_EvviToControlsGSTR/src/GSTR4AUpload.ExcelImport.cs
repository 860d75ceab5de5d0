/*
 * Imports a GSTR-4A Excel workbook chosen by the user into the database for the current taxpayer
 * and financial year. The handler reads the worksheets by position: 0 is the ReadMe, 1 is B2B, 2
 * is B2BA, 3 is CDNR and 4 is CDNRA. It checks the ReadMe against the taxpayer's GSTIN and FY, and
 * checks the B2B periods against the selected Month. It then renames each sheet's positional
 * columns to field names. For each filing period found on the B2B sheet, it finds or creates the
 * GSTR4A header row, deletes that header's existing detail rows and inserts the rows from the four
 * sheets. Progress, per-section results and errors are reported through ProgressPanel and the
 * accumulated ImportStatus string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Syncfusion.XlsIO;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using System.Data.Entity;
using System.Windows.Forms;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4AUpload.xaml
    /// </summary>
    public partial class GSTR4AUpload : ApiUCBase
    {
        /// <summary>
        /// Async void, because it runs as a UI event handler. Each await resumes on the UI thread,
        /// so the ProgressPanel updates and database calls all happen there. Every early exit
        /// inside the try clears inProgress itself. The line after the outer catch clears it on
        /// both the success path and the error path.
        /// </summary>
        private async void btnImportExcel_Click(object sender, RoutedEventArgs e)
        {
            // Collects a "For <period> - <section> - Success/Failed" fragment for each imported
            // section. It is shown at the end, and the outer catch prefixes it to the error
            // message so the user can see which sections were written before a failure.
            string ImportStatus = "";
            try
            {
                // Turns the progress indicator on before the file dialog opens. For that reason,
                // the cancel branch below has to turn it off again.
                ProgressPanel.inProgress = true;

                // This is the Windows Forms OpenFileDialog, brought in by the System.Windows.Forms
                // using. That is why its result is compared with DialogResult rather than a
                // nullable bool.
                OpenFileDialog dlgOpenDialog = new OpenFileDialog { Filter = "Excel File(*.xlsx) | *.xlsx", Title = "Select Excel File GSTR-4A Downloaded from GST Portal" };
                // Returns without touching any data when the user cancels the dialog.
                if (dlgOpenDialog.ShowDialog() == DialogResult.Cancel) { ProgressPanel.inProgress = false; return; }

                ProgressPanel.progressText = "Importing Excel File...";
                // The short delay yields to the dispatcher so the new progressText is drawn before
                // the synchronous Excel work blocks the thread. Every later Task.Delay(20) serves
                // the same purpose.
                await Task.Delay(20);

                // Clears the messages from any earlier run, so that only this import's errors or
                // results show.
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";

                // The workbook is opened from the chosen path. All later sheet access is by index,
                // so a file whose sheets are in a different order feeds the wrong data into each
                // section.
                var excelEngine = new ExcelEngine();
                var application = excelEngine.Excel;
                var workbook = application.Workbooks.Open(dlgOpenDialog.FileName);

                // Validate ReadMe Data is sameas Taxpayer Data
                var readmepage = workbook.Worksheets[0];
                // Without a column-name option, the exported columns are named Column1, Column2
                // and so on. All the filters and checks below rely on those names.
                // ComputedFormulaValues exports the results of formulas rather than their text.
                DataTable ReadMeData = readmepage.ExportDataTable(readmepage.UsedRange, ExcelExportDataTableOptions.ComputedFormulaValues);
                ProgressPanel.progressText = "Importing Excel File...";
                await Task.Delay(20);

                // The GSTIN and FY checks run only when the ReadMe sheet has at least three rows.
                // A shorter ReadMe skips validation entirely and the import goes on.
                if (ReadMeData != null && ReadMeData.Rows.Count > 2)
                {
                    // The GSTIN is expected in the third column of the second exported row. It is
                    // trimmed and compared case-sensitively with the control's GSTIN.
                    if (ReadMeData.Rows[1]["Column3"].ToString().Trim() != GSTIN)
                    {
                        ProgressPanel.apiLastAction = "Error : TaxPayer's GSTIN in Excel Not Match with TaxPayer's GSTIN for which you are importing.";
                        ProgressPanel.inProgress = false;
                        return;
                    }
                    // The FY is changed to the shorter form before it is compared with the third
                    // exported row. For example, if FY is held as "2019-2020", Replace("-20", "-")
                    // produces "2019-20", which must equal the trimmed cell text.
                    if (ReadMeData.Rows[2]["Column5"].ToString().Trim() != FY.Replace("-20", "-"))
                    {
                        ProgressPanel.apiLastAction = "Error : FY in Excel Not Match with Selected FY for which you are importing.";
                        ProgressPanel.inProgress = false;
                        return;
                    }
                }
                ProgressPanel.progressText = "Fetching B2B Data...";
                await Task.Delay(20);
                // The second worksheet is read as the B2B sheet.
                var b2bpage = workbook.Worksheets[1];
                DataTable b2BData = b2bpage.ExportDataTable(b2bpage.UsedRange, ExcelExportDataTableOptions.ComputedFormulaValues);
                DataTable b2bTable = new DataTable();
                // Keeps only data rows. It drops rows with an empty Column2 and the repeated
                // header rows, which are recognised by the header captions in Column2 or the
                // period caption in Column1.
                DataRow[] foundb2bRows = b2BData.Select("Column2 is Not NULL And Column2 <> '' AND Column2 <> 'GSTIN of supplier' And Column2 <> 'GSTIN of supplier/ECO' And Column1 <> 'GSTR-4A period' ");
                // CopyToDataTable throws when no rows match. A workbook with no B2B data rows
                // therefore ends in the outer catch, and that exception's message is shown.
                b2bTable = foundb2bRows.CopyToDataTable();
                // ToTable(true, "Column1") yields one row for each distinct period text on the B2B
                // sheet. Both the Month check and the list of periods to import are built from
                // this table.
                DataTable b2bDistinctPeriod = b2bTable.DefaultView.ToTable(true, "Column1");
                // A Month of "00" stands for the "All" selection named in the error text below.
                // Only a specific month is checked against the sheet.
                if (Month != "00")
                {
                    // A specific month accepts a sheet with only one distinct period. Two or more
                    // periods stop the import before anything is written.
                    if (b2bDistinctPeriod != null && b2bDistinctPeriod.Rows.Count > 1)
                    {
                        ProgressPanel.apiLastAction = "Error : Excel contains multiple period data. Select All in Month and then try ";
                        ProgressPanel.inProgress = false;
                        return;
                    }
                    if (b2bDistinctPeriod != null && b2bDistinctPeriod.Rows.Count > 0)
                    {
                        // The first seven characters of the period cell are matched against the
                        // quarter names, and that quarter's code must equal Month. If no name
                        // matches, FirstOrDefault returns null and reading Code throws, which ends
                        // in the outer catch. A cell shorter than seven characters makes Substring
                        // throw in the same way.
                        if (Month != (SharedLists.QuarterListWithAll.FirstOrDefault(x => x.Name == b2bDistinctPeriod.Rows[0]["Column1"].ToString().Substring(0, 7)).Code))
                        {
                            ProgressPanel.apiLastAction = "Error : No Entries found for Selected Period in Excel. Select the proper Month";
                            ProgressPanel.inProgress = false;
                            return;
                        }
                    }
                }

                ProgressPanel.progressText = "Fetching B2BA Data...";
                await Task.Delay(20);
                var b2bapage = workbook.Worksheets[2];
                DataTable b2BAData = b2bapage.ExportDataTable(b2bapage.UsedRange, ExcelExportDataTableOptions.ComputedFormulaValues);
                DataTable b2baTable = new DataTable();
                // The amendment and note sheets are filtered on Column1 only. This drops blank
                // rows and the "GSTR-4A period" header caption.
                DataRow[] foundb2baRows = b2BAData.Select("Column1 is Not NULL And Column1 <> '' AND Column1 <> 'GSTR-4A period'");
                // When nothing matches, Clone gives an empty table with the same columns. The
                // renaming and Select calls below then work without a special case.
                b2baTable = foundb2baRows.Length > 0 ? foundb2baRows.CopyToDataTable() : b2BAData.Clone();

                ProgressPanel.progressText = "Fetching CDNR Data...";
                await Task.Delay(20);
                var cdnrpage = workbook.Worksheets[3];
                DataTable cdnrData = cdnrpage.ExportDataTable(cdnrpage.UsedRange, ExcelExportDataTableOptions.ComputedFormulaValues);
                DataTable CdnrTable = new DataTable();
                DataRow[] foundcdnrRows = cdnrData.Select("Column1 is Not NULL And Column1 <> '' AND Column1 <> 'GSTR-4A period'");
                CdnrTable = foundcdnrRows.Length > 0 ? foundcdnrRows.CopyToDataTable() : cdnrData.Clone();

                ProgressPanel.progressText = "Fetching CDNRA Data...";
                await Task.Delay(20);
                var cdnrapage = workbook.Worksheets[4];
                DataTable cdnraData = cdnrapage.ExportDataTable(cdnrapage.UsedRange, ExcelExportDataTableOptions.ComputedFormulaValues);
                DataTable CdnraTable = new DataTable();
                DataRow[] foundcdnraRows = cdnraData.Select("Column1 is Not NULL And Column1 <> '' AND Column1 <> 'GSTR-4A period'");
                CdnraTable = foundcdnraRows.Length > 0 ? foundcdnraRows.CopyToDataTable() : cdnraData.Clone();

                // Get B2b first for data purging
                List<string> ListFilingPeriod = new List<string>();
                // The periods to import come only from the B2B sheet. Rows on the B2BA, CDNR or
                // CDNRA sheets whose period is absent from B2B are never matched, so they are not
                // imported.
                if (b2bDistinctPeriod != null && b2bDistinctPeriod.Rows.Count > 0)
                {
                    for (int _row1 = 0; _row1 < b2bDistinctPeriod.Rows.Count; _row1++)
                    {
                        // Each distinct period text is turned back into a quarter code through its
                        // first seven characters, as in the Month check. That code is then passed
                        // with FY to GetReturnFilingPeriod to get the key used for the GSTR4A
                        // header.
                        ListFilingPeriod.Add(Shared.GetReturnFilingPeriod(SharedLists.QuarterListWithAll.FirstOrDefault(x => x.Name == b2bDistinctPeriod.Rows[_row1]["Column1"].ToString().Substring(0, 7)).Code, FY));
                    }
                }

                // Renames the positional columns so that rows can be read by field name. The order
                // here must match the B2B sheet's column order exactly. A shifted column would
                // put, for example, tax amounts into the wrong fields without any error.
                for (int _col = 0; _col < b2bTable.Columns.Count; _col++)
                {
                    // Each case ends with continue, which moves on to the next column. Columns
                    // beyond index 14 keep their exported ColumnN names and are not read later.
                    switch (_col)
                    {
                        case 0:
                            b2bTable.Columns[_col].ColumnName = "ReturnPeriod";
                            continue;
                        case 1:
                            b2bTable.Columns[_col].ColumnName = "Ctin";
                            continue;
                        case 2:
                            b2bTable.Columns[_col].ColumnName = "CtinTradeName";
                            continue;
                        case 3:
                            b2bTable.Columns[_col].ColumnName = "InvoiceNumber";
                            continue;
                        case 4:
                            b2bTable.Columns[_col].ColumnName = "InvoiceType";
                            continue;
                        case 5:
                            b2bTable.Columns[_col].ColumnName = "InvoiceDate";
                            continue;
                        case 6:
                            b2bTable.Columns[_col].ColumnName = "InvoiceValue";
                            continue;
                        case 7:
                            b2bTable.Columns[_col].ColumnName = "PlaceOfSupply";
                            continue;
                        case 8:
                            b2bTable.Columns[_col].ColumnName = "ReverseCharge";
                            continue;
                        case 9:
                            b2bTable.Columns[_col].ColumnName = "Rate";
                            continue;
                        case 10:
                            b2bTable.Columns[_col].ColumnName = "TaxableValue";
                            continue;
                        case 11:
                            b2bTable.Columns[_col].ColumnName = "IgstAmount";
                            continue;
                        case 12:
                            b2bTable.Columns[_col].ColumnName = "CgstAmount";
                            continue;
                        case 13:
                            b2bTable.Columns[_col].ColumnName = "SgstAmount";
                            continue;
                        case 14:
                            b2bTable.Columns[_col].ColumnName = "CessAmount";
                            continue;
                    }
                }

                // The B2BA layout has the original invoice number and date in positions 1 and 2,
                // before the supplier GSTIN. For that reason, every later index is two higher than
                // in B2B.
                for (int _col = 0; _col < b2baTable.Columns.Count; _col++)
                {
                    switch (_col)
                    {
                        case 0:
                            b2baTable.Columns[_col].ColumnName = "ReturnPeriod";
                            continue;
                        case 1:
                            b2baTable.Columns[_col].ColumnName = "OriginalInvoiceNumber";
                            continue;
                        case 2:
                            b2baTable.Columns[_col].ColumnName = "OriginalInvoiceDate";
                            continue;
                        case 3:
                            b2baTable.Columns[_col].ColumnName = "Ctin";
                            continue;
                        case 4:
                            b2baTable.Columns[_col].ColumnName = "CtinTradeName";
                            continue;
                        case 5:
                            b2baTable.Columns[_col].ColumnName = "InvoiceType";
                            continue;
                        case 6:
                            b2baTable.Columns[_col].ColumnName = "InvoiceNumber";
                            continue;
                        case 7:
                            b2baTable.Columns[_col].ColumnName = "InvoiceDate";
                            continue;
                        case 8:
                            b2baTable.Columns[_col].ColumnName = "InvoiceValue";
                            continue;
                        case 9:
                            b2baTable.Columns[_col].ColumnName = "PlaceOfSupply";
                            continue;
                        case 10:
                            b2baTable.Columns[_col].ColumnName = "ReverseCharge";
                            continue;
                        case 11:
                            b2baTable.Columns[_col].ColumnName = "Rate";
                            continue;
                        case 12:
                            b2baTable.Columns[_col].ColumnName = "TaxableValue";
                            continue;
                        case 13:
                            b2baTable.Columns[_col].ColumnName = "IgstAmount";
                            continue;
                        case 14:
                            b2baTable.Columns[_col].ColumnName = "CgstAmount";
                            continue;
                        case 15:
                            b2baTable.Columns[_col].ColumnName = "SgstAmount";
                            continue;
                        case 16:
                            b2baTable.Columns[_col].ColumnName = "CessAmount";
                            continue;
                    }
                }


                // The CDNR layout has NoteType at index 3, ahead of NoteNumber, and uses NoteValue
                // where B2B has InvoiceValue.
                for (int _col = 0; _col < CdnrTable.Columns.Count; _col++)
                {
                    switch (_col)
                    {
                        case 0:
                            CdnrTable.Columns[_col].ColumnName = "ReturnPeriod";
                            continue;
                        case 1:
                            CdnrTable.Columns[_col].ColumnName = "Ctin";
                            continue;
                        case 2:
                            CdnrTable.Columns[_col].ColumnName = "CtinTradeName";
                            continue;
                        case 3:
                            CdnrTable.Columns[_col].ColumnName = "NoteType";
                            continue;
                        case 4:
                            CdnrTable.Columns[_col].ColumnName = "NoteNumber";
                            continue;
                        case 5:
                            CdnrTable.Columns[_col].ColumnName = "InvoiceType";
                            continue;
                        case 6:
                            CdnrTable.Columns[_col].ColumnName = "NoteDate";
                            continue;
                        case 7:
                            CdnrTable.Columns[_col].ColumnName = "NoteValue";
                            continue;
                        case 8:
                            CdnrTable.Columns[_col].ColumnName = "PlaceOfSupply";
                            continue;
                        case 9:
                            CdnrTable.Columns[_col].ColumnName = "ReverseCharge";
                            continue;
                        case 10:
                            CdnrTable.Columns[_col].ColumnName = "Rate";
                            continue;
                        case 11:
                            CdnrTable.Columns[_col].ColumnName = "TaxableValue";
                            continue;
                        case 12:
                            CdnrTable.Columns[_col].ColumnName = "IgstAmount";
                            continue;
                        case 13:
                            CdnrTable.Columns[_col].ColumnName = "CgstAmount";
                            continue;
                        case 14:
                            CdnrTable.Columns[_col].ColumnName = "SgstAmount";
                            continue;
                        case 15:
                            CdnrTable.Columns[_col].ColumnName = "CessAmount";
                            continue;
                    }
                }


                // The CDNRA layout begins with the original note type, number and date. Its value
                // column is renamed TotalNoteValue, which is the name the mapping below reads.
                for (int _col = 0; _col < CdnraTable.Columns.Count; _col++)
                {
                    switch (_col)
                    {
                        case 0:
                            CdnraTable.Columns[_col].ColumnName = "ReturnPeriod";
                            continue;
                        case 1:
                            CdnraTable.Columns[_col].ColumnName = "OriginalNoteType";
                            continue;
                        case 2:
                            CdnraTable.Columns[_col].ColumnName = "OriginalCreditNoteNumber";
                            continue;
                        case 3:
                            CdnraTable.Columns[_col].ColumnName = "OriginalCreditNoteDate";
                            continue;
                        case 4:
                            CdnraTable.Columns[_col].ColumnName = "Ctin";
                            continue;
                        case 5:
                            CdnraTable.Columns[_col].ColumnName = "CtinTradeName";
                            continue;
                        case 6:
                            CdnraTable.Columns[_col].ColumnName = "NoteType";
                            continue;
                        case 7:
                            CdnraTable.Columns[_col].ColumnName = "NoteNumber";
                            continue;
                        case 8:
                            CdnraTable.Columns[_col].ColumnName = "InvoiceType";
                            continue;
                        case 9:
                            CdnraTable.Columns[_col].ColumnName = "NoteDate";
                            continue;
                        case 10:
                            CdnraTable.Columns[_col].ColumnName = "TotalNoteValue";
                            continue;
                        case 11:
                            CdnraTable.Columns[_col].ColumnName = "PlaceOfSupply";
                            continue;
                        case 12:
                            CdnraTable.Columns[_col].ColumnName = "ReverseCharge";
                            continue;
                        case 13:
                            CdnraTable.Columns[_col].ColumnName = "Rate";
                            continue;
                        case 14:
                            CdnraTable.Columns[_col].ColumnName = "TaxableValue";
                            continue;
                        case 15:
                            CdnraTable.Columns[_col].ColumnName = "IgstAmount";
                            continue;
                        case 16:
                            CdnraTable.Columns[_col].ColumnName = "CgstAmount";
                            continue;
                        case 17:
                            CdnraTable.Columns[_col].ColumnName = "SgstAmount";
                            continue;
                        case 18:
                            CdnraTable.Columns[_col].ColumnName = "CessAmount";
                            continue;
                    }
                }

                // Each filing period is processed in turn: first the header row is found or
                // created, then the four detail sections are cleared, then the sheets' rows are
                // inserted.
                foreach (var fp in ListFilingPeriod)
                {
                    int intGstr4AId = 0;

                    ProgressPanel.progressText = string.Format("Importing for Filing Period {0}...", fp);
                    await Task.Delay(20);

                    // The header row is keyed by taxpayer, filing period and ViewMode. Importing
                    // the same period again finds the existing header instead of adding a second
                    // one.
                    GSTR4A obj = await DatabaseContext.dbGstr4A.FirstOrDefaultAsync(s => s.ClientId == TaxPayerID && s.FilingPeriod == fp && s.ViewMode == ViewMode);
                    if (obj != null)
                    {
                        intGstr4AId = obj.Gstr4AId;
                    }
                    else
                    {
                        // A new header is saved at once so that the database-generated Gstr4AId is
                        // available as the foreign key for the detail rows below.
                        GSTR4A gstr4A = DatabaseContext.dbGstr4A.Create(); gstr4A.ClientId = TaxPayerID; gstr4A.FilingPeriod = fp; gstr4A.GSTIN = GSTIN; gstr4A.ViewMode = ViewMode;
                        DatabaseContext.dbGstr4A.Add(gstr4A);
                        await DatabaseContext.SaveChangesAsync();
                        intGstr4AId = gstr4A.Gstr4AId;
                    }
                    // When the header already existed, each detail section is deleted before the
                    // import. A re-import replaces the period's rows instead of adding to them.
                    // The deletes are saved even if a later step fails.
                    if (obj != null && obj.B2B.Count() > 0)
                    {
                        DatabaseContext.dbB2B.RemoveRange(obj.B2B);
                        DatabaseContext.SaveChanges();
                    }
                    if (obj != null && obj.B2BA.Count() > 0)
                    {
                        DatabaseContext.dbB2BA.RemoveRange(obj.B2BA);
                        DatabaseContext.SaveChanges();
                    }
                    if (obj != null && obj.CDNR.Count() > 0)
                    {
                        DatabaseContext.dbCDNR.RemoveRange(obj.CDNR);
                        DatabaseContext.SaveChanges();
                    }
                    if (obj != null && obj.CDNRA.Count() > 0)
                    {
                        DatabaseContext.dbCDNRA.RemoveRange(obj.CDNRA);
                        DatabaseContext.SaveChanges();
                    }

                    // Rebuilds the period label as it appears in the ReturnPeriod column. The
                    // first two characters of fp are looked up as a quarter code to get the name,
                    // then a space and the two characters at index 4 of fp are appended. If the
                    // code is not found, FirstOrDefault returns null and reading Name throws.
                    string str4APeriod = String.Format("{0} {1}", SharedLists.QuarterListWithAll.FirstOrDefault(x => x.Code == fp.Substring(0, 2)).Name, fp.Substring(4, 2));

                    // To import for B2B Data
                    try
                    {
                        // Inside each section, the catch adds a Failed fragment with the exception
                        // message to ImportStatus and then rethrows. The first failure therefore
                        // stops all remaining sections and periods, and the outer catch reports
                        // the failure.
                        if (b2bTable != null && b2bTable.Rows.Count > 0)
                        {
                            // Selects the B2B rows whose period label equals this period's rebuilt
                            // label. The comparison is on the whole text, so any difference in
                            // spacing or case means no rows are selected for the period.
                            DataRow[] lstB2BforFp = b2bTable.Select(string.Format("ReturnPeriod ='{0}'", str4APeriod));
                            if (lstB2BforFp != null && lstB2BforFp.Count() > 0)
                            {
                                ProgressPanel.progressText = string.Format("Importing for B2B Data for Filing Period {0}...", fp);
                                await Task.Delay(20);

                                foreach (DataRow dr in lstB2BforFp)
                                {
                                    // For the number fields, an empty cell or DBNull (whose
                                    // ToString is empty) becomes 0. Otherwise commas are removed
                                    // before conversion, so "1,234.50" becomes 1234.5.
                                    // PlaceOfSupply stores the code of the state whose name equals
                                    // the cell text exactly, or "" when no state matches.
                                    // ReverseCharge is stored untrimmed.
                                    GSTR4A.B2b objB2b = new GSTR4A.B2b
                                    {
                                        Gstr4AId = intGstr4AId,
                                        Ctin = (dr["Ctin"]?.ToString()?.Trim()) ?? "",
                                        InvoiceNumber = (dr["InvoiceNumber"]?.ToString()?.Trim()) ?? "",
                                        InvoiceType = (dr["InvoiceType"]?.ToString()?.Trim()) ?? "",
                                        InvoiceValue = (String.IsNullOrEmpty(dr["InvoiceValue"].ToString()) == true ? 0 : Convert.ToDouble(dr["InvoiceValue"].ToString().Replace(",", ""))),
                                        PlaceOfSupply = SharedLists.StateCodeList.FirstOrDefault(x => x.Name == dr["PlaceOfSupply"].ToString())?.Code ?? "",
                                        ReverseCharge = (dr["ReverseCharge"]?.ToString()) ?? "",
                                        Rate = (String.IsNullOrEmpty(dr["Rate"].ToString()) == true ? 0 : Convert.ToDouble(dr["Rate"].ToString().Replace(",", ""))),
                                        TaxableValue = (String.IsNullOrEmpty(dr["TaxableValue"].ToString()) == true ? 0 : Convert.ToDouble(dr["TaxableValue"].ToString().Replace(",", ""))),
                                        IgstAmount = (String.IsNullOrEmpty(dr["IgstAmount"].ToString()) == true ? 0 : Convert.ToDouble(dr["IgstAmount"].ToString().Replace(",", ""))),
                                        CgstAmount = (String.IsNullOrEmpty(dr["CgstAmount"].ToString()) == true ? 0 : Convert.ToDouble(dr["CgstAmount"].ToString().Replace(",", ""))),
                                        SgstAmount = (String.IsNullOrEmpty(dr["SgstAmount"].ToString()) == true ? 0 : Convert.ToDouble(dr["SgstAmount"].ToString().Replace(",", ""))),
                                        CessAmount = (String.IsNullOrEmpty(dr["CessAmount"].ToString()) == true ? 0 : Convert.ToDouble(dr["CessAmount"].ToString().Replace(",", ""))),
                                        Checksum = "",
                                        CounterPartyFilingStatus = ""

                                    };

                                    // A date cell containing "/" or "-" is parsed as text with
                                    // Convert.ToDateTime, which uses the current culture. Any
                                    // other non-empty value is treated as an Excel serial number.
                                    // An empty cell leaves InvoiceDate unset.
                                    if (dr["InvoiceDate"] != DBNull.Value && (dr["InvoiceDate"].ToString().Contains("/") || dr["InvoiceDate"].ToString().Contains("-")))
                                        objB2b.InvoiceDate = Convert.ToDateTime(dr["InvoiceDate"].ToString());
                                    else if (dr["InvoiceDate"] != DBNull.Value && !String.IsNullOrEmpty(dr["InvoiceDate"].ToString()))
                                    {
                                        // FromOADate turns the Excel day serial into a date. For
                                        // example, 43831 becomes 1 January 2020.
                                        objB2b.InvoiceDate = DateTime.FromOADate(Convert.ToDouble(dr["InvoiceDate"].ToString()));
                                    }

                                    // Each row is saved on its own, so rows already stored stay in
                                    // the database if a later row fails to convert.
                                    DatabaseContext.dbB2B.Add(objB2b);
                                    await DatabaseContext.SaveChangesAsync();
                                }

                                // The first fragment starts the "Import Status :" prefix, and
                                // later fragments are appended to it. After two sections, for
                                // example, the text reads "Import Status : For X - B2B - Success,
                                // For X - B2BA - Success, ".
                                if (String.IsNullOrEmpty(ImportStatus))
                                {
                                    ImportStatus = String.Format("Import Status : For {0} - B2B - Success, ", fp);
                                }
                                else
                                {
                                    ImportStatus = String.Format("{0}For {1} - B2B - Success, ", ImportStatus, fp);
                                }
                            }
                        }
                    }
                    catch (Exception exp) { if (String.IsNullOrEmpty(ImportStatus)) { ImportStatus = String.Format("Import Status : For {0} - B2B - Failed - Error - {1}, ", fp, exp.Message); } else { ImportStatus = String.Format("{0}For {1} - B2B - Failed - Error - {2}, ", ImportStatus, fp, exp.Message); } throw; }


                    // To import for B2BA data
                    try
                    {
                        // This section has the same structure as B2B but reads B2BA rows. Its
                        // catch records a B2BA failure and rethrows.
                        if (b2baTable != null && b2baTable.Rows.Count > 0)
                        {
                            // The same exact-text match on the rebuilt period label as in the B2B
                            // section.
                            DataRow[] lstB2BAforFp = b2baTable.Select(string.Format("ReturnPeriod ='{0}'", str4APeriod));
                            if (lstB2BAforFp != null && lstB2BAforFp.Count() > 0)
                            {
                                ProgressPanel.progressText = string.Format("Importing for B2BA Data for Filing Period {0}...", fp);
                                await Task.Delay(20);

                                foreach (DataRow dr in lstB2BAforFp)
                                {
                                    // The field rules are the same as for B2B, with the original
                                    // invoice number added. There is no CtinTradeName, which is
                                    // also not read for B2B.
                                    GSTR4A.B2ba objB2ba = new GSTR4A.B2ba
                                    {
                                        Gstr4AId = intGstr4AId,
                                        OriginalInvoiceNumber = (dr["OriginalInvoiceNumber"]?.ToString()?.Trim()) ?? "",
                                        Ctin = (dr["Ctin"]?.ToString()?.Trim()) ?? "",
                                        InvoiceNumber = (dr["InvoiceNumber"]?.ToString()?.Trim()) ?? "",
                                        InvoiceType = (dr["InvoiceType"]?.ToString()?.Trim()) ?? "",
                                        InvoiceValue = (String.IsNullOrEmpty(dr["InvoiceValue"].ToString()) == true ? 0 : Convert.ToDouble(dr["InvoiceValue"].ToString().Replace(",", ""))),
                                        PlaceOfSupply = SharedLists.StateCodeList.FirstOrDefault(x => x.Name == dr["PlaceOfSupply"].ToString())?.Code ?? "",
                                        ReverseCharge = (dr["ReverseCharge"]?.ToString()) ?? "",
                                        Rate = (String.IsNullOrEmpty(dr["Rate"].ToString()) == true ? 0 : Convert.ToDouble(dr["Rate"].ToString().Replace(",", ""))),
                                        TaxableValue = (String.IsNullOrEmpty(dr["TaxableValue"].ToString()) == true ? 0 : Convert.ToDouble(dr["TaxableValue"].ToString().Replace(",", ""))),
                                        IgstAmount = (String.IsNullOrEmpty(dr["IgstAmount"].ToString()) == true ? 0 : Convert.ToDouble(dr["IgstAmount"].ToString().Replace(",", ""))),
                                        CgstAmount = (String.IsNullOrEmpty(dr["CgstAmount"].ToString()) == true ? 0 : Convert.ToDouble(dr["CgstAmount"].ToString().Replace(",", ""))),
                                        SgstAmount = (String.IsNullOrEmpty(dr["SgstAmount"].ToString()) == true ? 0 : Convert.ToDouble(dr["SgstAmount"].ToString().Replace(",", ""))),
                                        CessAmount = (String.IsNullOrEmpty(dr["CessAmount"].ToString()) == true ? 0 : Convert.ToDouble(dr["CessAmount"].ToString().Replace(",", ""))),
                                        Checksum = "",
                                        CounterPartyFilingStatus = ""

                                    };

                                    // The original invoice date uses the same rule as the invoice
                                    // date: text containing "/" or "-" is parsed, other non-empty
                                    // values are treated as Excel serials, and an empty cell
                                    // leaves the date unset.
                                    if (dr["OriginalInvoiceDate"] != DBNull.Value && (dr["OriginalInvoiceDate"].ToString().Contains("/") || dr["OriginalInvoiceDate"].ToString().Contains("-")))
                                        objB2ba.OriginalInvoiceDate = Convert.ToDateTime(dr["OriginalInvoiceDate"].ToString());
                                    else if (dr["OriginalInvoiceDate"] != DBNull.Value && !String.IsNullOrEmpty(dr["OriginalInvoiceDate"].ToString()))
                                    {
                                        objB2ba.OriginalInvoiceDate = DateTime.FromOADate(Convert.ToDouble(dr["OriginalInvoiceDate"].ToString()));
                                    }

                                    if (dr["InvoiceDate"] != DBNull.Value && (dr["InvoiceDate"].ToString().Contains("/") || dr["InvoiceDate"].ToString().Contains("-")))
                                        objB2ba.InvoiceDate = Convert.ToDateTime(dr["InvoiceDate"].ToString());
                                    else if (dr["InvoiceDate"] != DBNull.Value && !String.IsNullOrEmpty(dr["InvoiceDate"].ToString()))
                                    {
                                        objB2ba.InvoiceDate = DateTime.FromOADate(Convert.ToDouble(dr["InvoiceDate"].ToString()));
                                    }

                                    // Saved row by row, as in the B2B section.
                                    DatabaseContext.dbB2BA.Add(objB2ba);
                                    await DatabaseContext.SaveChangesAsync();
                                }

                                if (String.IsNullOrEmpty(ImportStatus))
                                {
                                    ImportStatus = String.Format("Import Status : For {0} - B2BA - Success, ", fp);
                                }
                                else
                                {
                                    ImportStatus = String.Format("{0}For {1} - B2BA - Success, ", ImportStatus, fp);
                                }
                            }
                        }
                    }
                    catch (Exception exp) { if (String.IsNullOrEmpty(ImportStatus)) { ImportStatus = String.Format("Import Status : For {0} - B2BA - Failed - Error - {1}, ", fp, exp.Message); } else { ImportStatus = String.Format("{0}For {1} - B2BA - Failed - Error - {2}, ", ImportStatus, fp, exp.Message); } throw; }


                    // To import CDNR Data
                    try
                    {
                        // The CDNR section follows the same pattern, with note fields in place of
                        // invoice fields.
                        if (CdnrTable != null && CdnrTable.Rows.Count > 0)
                        {
                            DataRow[] lstCdnrforFp = CdnrTable.Select(string.Format("ReturnPeriod ='{0}'", str4APeriod));
                            if (lstCdnrforFp != null && lstCdnrforFp.Count() > 0)
                            {
                                ProgressPanel.progressText = string.Format("Importing for CDNR Data for Filing Period {0}...", fp);
                                await Task.Delay(20);

                                foreach (DataRow dr in lstCdnrforFp)
                                {
                                    GSTR4A.Cdnr objCdnr = new GSTR4A.Cdnr
                                    {
                                        Gstr4AId = intGstr4AId,
                                        Ctin = (dr["Ctin"]?.ToString()?.Trim()) ?? "",
                                        NoteNumber = (dr["NoteNumber"]?.ToString()?.Trim()) ?? "",
                                        InvoiceType = (dr["InvoiceType"]?.ToString()?.Trim()) ?? "",
                                        NoteValue = (String.IsNullOrEmpty(dr["NoteValue"].ToString()) == true ? 0 : Convert.ToDouble(dr["NoteValue"].ToString().Replace(",", ""))),
                                        PlaceOfSupply = SharedLists.StateCodeList.FirstOrDefault(x => x.Name == dr["PlaceOfSupply"].ToString())?.Code ?? "",
                                        ReverseCharge = (dr["ReverseCharge"]?.ToString()) ?? "",
                                        Rate = (String.IsNullOrEmpty(dr["Rate"].ToString()) == true ? 0 : Convert.ToDouble(dr["Rate"].ToString().Replace(",", ""))),
                                        TaxableValue = (String.IsNullOrEmpty(dr["TaxableValue"].ToString()) == true ? 0 : Convert.ToDouble(dr["TaxableValue"].ToString().Replace(",", ""))),
                                        IgstAmount = (String.IsNullOrEmpty(dr["IgstAmount"].ToString()) == true ? 0 : Convert.ToDouble(dr["IgstAmount"].ToString().Replace(",", ""))),
                                        CgstAmount = (String.IsNullOrEmpty(dr["CgstAmount"].ToString()) == true ? 0 : Convert.ToDouble(dr["CgstAmount"].ToString().Replace(",", ""))),
                                        SgstAmount = (String.IsNullOrEmpty(dr["SgstAmount"].ToString()) == true ? 0 : Convert.ToDouble(dr["SgstAmount"].ToString().Replace(",", ""))),
                                        CessAmount = (String.IsNullOrEmpty(dr["CessAmount"].ToString()) == true ? 0 : Convert.ToDouble(dr["CessAmount"].ToString().Replace(",", ""))),
                                        Checksum = "",
                                        CounterPartyFilingStatus = ""

                                    };

                                    // Only the first character of the trimmed NoteType text is
                                    // stored. The empty check above it keeps Substring(0, 1) from
                                    // running on an empty string.
                                    if (!string.IsNullOrEmpty(dr["NoteType"]?.ToString()?.Trim()))
                                    {
                                        objCdnr.NoteType = dr["NoteType"]?.ToString()?.Trim()?.Substring(0, 1) ?? "";
                                    }

                                    // NoteDate is parsed with the same text-or-serial rule as the
                                    // invoice dates.
                                    if (dr["NoteDate"] != DBNull.Value && (dr["NoteDate"].ToString().Contains("/") || dr["NoteDate"].ToString().Contains("-")))
                                        objCdnr.NoteDate = Convert.ToDateTime(dr["NoteDate"].ToString());
                                    else if (dr["NoteDate"] != DBNull.Value && !String.IsNullOrEmpty(dr["NoteDate"].ToString()))
                                    {
                                        objCdnr.NoteDate = DateTime.FromOADate(Convert.ToDouble(dr["NoteDate"].ToString()));
                                    }

                                    // Saved per row, so a conversion error partway through leaves
                                    // the earlier notes for this period in place.
                                    DatabaseContext.dbCDNR.Add(objCdnr);
                                    await DatabaseContext.SaveChangesAsync();
                                }

                                if (String.IsNullOrEmpty(ImportStatus))
                                {
                                    ImportStatus = String.Format("Import Status : For {0} - CDNR - Success, ", fp);
                                }
                                else
                                {
                                    ImportStatus = String.Format("{0}For {1} - CDNR - Success, ", ImportStatus, fp);
                                }
                            }
                        }
                    }
                    catch (Exception exp) { if (String.IsNullOrEmpty(ImportStatus)) { ImportStatus = String.Format("Import Status : For {0} - CDNR - Failed - Error - {1}, ", fp, exp.Message); } else { ImportStatus = String.Format("{0}For {1} - CDNR - Failed - Error - {2}, ", ImportStatus, fp, exp.Message); } throw; }


                    // To import CDNRA Data
                    try
                    {
                        // The CDNRA section follows the same pattern, with the original note
                        // number and date added.
                        if (CdnraTable != null && CdnraTable.Rows.Count > 0)
                        {
                            DataRow[] lstCdnraforFp = CdnraTable.Select(string.Format("ReturnPeriod ='{0}'", str4APeriod));
                            if (lstCdnraforFp != null && lstCdnraforFp.Count() > 0)
                            {
                                ProgressPanel.progressText = string.Format("Importing for CDNRA Data for Filing Period {0}...", fp);
                                await Task.Delay(20);

                                foreach (DataRow dr in lstCdnraforFp)
                                {
                                    // OriginalCreditNoteNumber and TotalNoteValue come from the
                                    // columns renamed in the CDNRA layout. The other fields follow
                                    // the CDNR rules.
                                    GSTR4A.Cdnra objCdnra = new GSTR4A.Cdnra
                                    {
                                        Gstr4AId = intGstr4AId,
                                        OriginalCreditNoteNumber = (dr["OriginalCreditNoteNumber"]?.ToString()?.Trim()) ?? "",
                                        Ctin = (dr["Ctin"]?.ToString()?.Trim()) ?? "",
                                        NoteNumber = (dr["NoteNumber"]?.ToString()?.Trim()) ?? "",
                                        InvoiceType = (dr["InvoiceType"]?.ToString()?.Trim()) ?? "",
                                        TotalNoteValue = (String.IsNullOrEmpty(dr["TotalNoteValue"].ToString()) == true ? 0 : Convert.ToDouble(dr["TotalNoteValue"].ToString().Replace(",", ""))),
                                        PlaceOfSupply = SharedLists.StateCodeList.FirstOrDefault(x => x.Name == dr["PlaceOfSupply"].ToString())?.Code ?? "",
                                        ReverseCharge = (dr["ReverseCharge"]?.ToString()) ?? "",
                                        Rate = (String.IsNullOrEmpty(dr["Rate"].ToString()) == true ? 0 : Convert.ToDouble(dr["Rate"].ToString().Replace(",", ""))),
                                        TaxableValue = (String.IsNullOrEmpty(dr["TaxableValue"].ToString()) == true ? 0 : Convert.ToDouble(dr["TaxableValue"].ToString().Replace(",", ""))),
                                        IgstAmount = (String.IsNullOrEmpty(dr["IgstAmount"].ToString()) == true ? 0 : Convert.ToDouble(dr["IgstAmount"].ToString().Replace(",", ""))),
                                        CgstAmount = (String.IsNullOrEmpty(dr["CgstAmount"].ToString()) == true ? 0 : Convert.ToDouble(dr["CgstAmount"].ToString().Replace(",", ""))),
                                        SgstAmount = (String.IsNullOrEmpty(dr["SgstAmount"].ToString()) == true ? 0 : Convert.ToDouble(dr["SgstAmount"].ToString().Replace(",", ""))),
                                        CessAmount = (String.IsNullOrEmpty(dr["CessAmount"].ToString()) == true ? 0 : Convert.ToDouble(dr["CessAmount"].ToString().Replace(",", ""))),
                                        Checksum = "",
                                        CounterPartyFilingStatus = ""

                                    };

                                    // As in CDNR, only the first character of NoteType is kept,
                                    // and an empty cell leaves NoteType unset.
                                    if (!string.IsNullOrEmpty(dr["NoteType"]?.ToString()?.Trim()))
                                    {
                                        objCdnra.NoteType = dr["NoteType"]?.ToString()?.Trim()?.Substring(0, 1) ?? "";
                                    }

                                    // The original note date uses the same text-or-serial rule, so
                                    // a serial value such as 43831 is stored as 1 January 2020.
                                    if (dr["OriginalCreditNoteDate"] != DBNull.Value && (dr["OriginalCreditNoteDate"].ToString().Contains("/") || dr["OriginalCreditNoteDate"].ToString().Contains("-")))
                                        objCdnra.OriginalCreditNoteDate = Convert.ToDateTime(dr["OriginalCreditNoteDate"].ToString());
                                    else if (dr["OriginalCreditNoteDate"] != DBNull.Value && !String.IsNullOrEmpty(dr["OriginalCreditNoteDate"].ToString()))
                                    {
                                        objCdnra.OriginalCreditNoteDate = DateTime.FromOADate(Convert.ToDouble(dr["OriginalCreditNoteDate"].ToString()));
                                    }

                                    if (dr["NoteDate"] != DBNull.Value && (dr["NoteDate"].ToString().Contains("/") || dr["NoteDate"].ToString().Contains("-")))
                                        objCdnra.NoteDate = Convert.ToDateTime(dr["NoteDate"].ToString());
                                    else if (dr["NoteDate"] != DBNull.Value && !String.IsNullOrEmpty(dr["NoteDate"].ToString()))
                                    {
                                        objCdnra.NoteDate = DateTime.FromOADate(Convert.ToDouble(dr["NoteDate"].ToString()));
                                    }

                                    // Each amended note is saved individually before the next row
                                    // is read.
                                    DatabaseContext.dbCDNRA.Add(objCdnra);
                                    await DatabaseContext.SaveChangesAsync();
                                }

                                if (String.IsNullOrEmpty(ImportStatus))
                                {
                                    ImportStatus = String.Format("Import Status : For {0} - CDNRA - Success, ", fp);
                                }
                                else
                                {
                                    ImportStatus = String.Format("{0}For {1} - CDNRA - Success, ", ImportStatus, fp);
                                }
                            }
                        }
                    }
                    catch (Exception exp) { if (String.IsNullOrEmpty(ImportStatus)) { ImportStatus = String.Format("Import Status : For {0} - CDNRA - Failed - Error - {1}, ", fp, exp.Message); } else { ImportStatus = String.Format("{0}For {1} - CDNRA - Failed - Error - {2}, ", ImportStatus, fp, exp.Message); } throw; }

                }

                // For a single selected month, the data is reloaded through LoadGSTR4AData. With
                // "All" selected, only the status message is set.
                if (Month != "00")
                    await LoadGSTR4AData();
                else
                    ProgressPanel.apiLastAction = String.Format("Data Imported Successfully. {0}", ImportStatus);

                // The message box appears only when every period and section has finished without
                // an exception. It repeats the accumulated ImportStatus.
                System.Windows.MessageBox.Show(String.Format("Data Imported Successfully. Below is the status {0} {1}", System.Environment.NewLine, ImportStatus));
            }
            catch (Exception excp)
            {
                // If nothing had been imported yet, only the exception message is shown. Otherwise
                // the fragments for the sections already written come first, followed by the
                // error.
                if (String.IsNullOrEmpty(ImportStatus))
                {
                    ProgressPanel.apiLastAction = excp.Message;
                }
                else
                {
                    ProgressPanel.apiLastAction = String.Format("{0} And Error - {1}, ", ImportStatus, excp.Message);
                }

                // The exception is logged here and not rethrown. Because an async void handler has
                // no caller to observe the exception, this catch is where it is handled.
                Logger.Error(excp);
            }
            // Runs after success and after a handled exception, but not after the early returns,
            // which clear the flag themselves.
            ProgressPanel.inProgress = false;
        }
    }
}
