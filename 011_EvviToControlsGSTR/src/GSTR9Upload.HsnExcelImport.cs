/*
 * Imports HSN summary rows for two GSTR-9 tables from the first sheet of an .xlsx workbook, builds
 * Table 17 from downloaded GSTR-1 HSN summaries for the financial year, and forwards two merge
 * buttons. Each Excel import renames columns by position and parses rows into a fresh collection.
 * Only after parsing does it delete the stored rows through DatabaseContext, save, and swap the
 * new collection into DataSource. The GSTR-1 fill reads returns through Gstr1DBContext, groups
 * their HSN lines by code, unit and rate, and sums the amounts of each group into one Table 17
 * row. The import and fill handlers set ProgressPanel.inProgress while they work and report
 * exceptions through Logger.DBError.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvviTo.Core;
using static EvviTo.Core.Gstr9;
using Syncfusion.XlsIO;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9Upload.xaml
    /// </summary>
    public partial class GSTR9Upload : ApiUCBase
    {
        /// <summary>
        /// Handles the Table 17 import button: asks for an .xlsx file, reads its first worksheet,
        /// and replaces DataSource.Table17_HsnOutSupplySummary with the parsed rows. The counter i
        /// is declared before try and counts every data row visited, including skipped ones.
        /// </summary>
        private async void btnImportHsnExcelTable17_Click(object sender, RoutedEventArgs e)
        {
            long i = 0;
            try
            {
                // The busy flag is raised before the file dialog, so the cancel branch must clear
                // it itself, because its return skips the reset after the catch.
                ProgressPanel.inProgress = true;

                var dlgOpenDialog = new System.Windows.Forms.OpenFileDialog { Filter = "Excel File(*.xlsx) | *.xlsx", Title = "Select Excel File For Import HSN Summary", RestoreDirectory = true };
                if (dlgOpenDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    ProgressPanel.inProgress = false;
                    return;
                }

                ProgressPanel.progressText = "Importing Excel File...";
                // Awaiting a short delay lets the UI thread render the new progress text before
                // the workbook load, which runs synchronously on that thread.
                await Task.Delay(20);
                ProgressPanel.dbLastAction = "";

                // Only the first worksheet is read; any other sheets in the workbook are ignored.
                ExcelEngine excelEngine = new ExcelEngine();
                IWorkbook workbook = excelEngine.Excel.Workbooks.Open(dlgOpenDialog.FileName);
                IWorksheet worksheet = workbook.Worksheets[0];

                // With ColumnNames, the first row of the used range becomes the DataTable's column
                // headers, so data rows start at the sheet's second used row.
                var HsnSummData = worksheet.ExportDataTable(worksheet.UsedRange, ExcelExportDataTableOptions.ColumnNames);

                // Columns are renamed by position so the lookups below work whatever the sheet's
                // header text is. Columns past the eleventh keep their own names and are not read.
                for (int p = 0; p < HsnSummData.Columns.Count; p++)
                {
                    // Indexes 0 to 10 map to the eleven fields read below. A sheet with fewer
                    // columns leaves later names unassigned, so the matching dRow lookup throws
                    // and the catch logs it.
                    switch (p)
                    {
                        case 0: HsnSummData.Columns[p].ColumnName = "HsnSac"; break;
                        case 1: HsnSummData.Columns[p].ColumnName = "Description"; break;
                        case 2: HsnSummData.Columns[p].ColumnName = "UnitOfMeasure"; break;
                        case 3: HsnSummData.Columns[p].ColumnName = "Quantity"; break;
                        case 4: HsnSummData.Columns[p].ColumnName = "TaxableValue"; break;
                        case 5: HsnSummData.Columns[p].ColumnName = "IsConcesstional"; break;
                        case 6: HsnSummData.Columns[p].ColumnName = "Rate"; break;
                        case 7: HsnSummData.Columns[p].ColumnName = "Igst"; break;
                        case 8: HsnSummData.Columns[p].ColumnName = "Cgst"; break;
                        case 9: HsnSummData.Columns[p].ColumnName = "Sgst"; break;
                        case 10: HsnSummData.Columns[p].ColumnName = "Cess"; break;
                        case 11: continue;
                        default: continue;
                    }
                }

                // New rows are parsed into their own collection first. Existing rows are deleted
                // and saved only after every row has been read, so a failed parse keeps them.
                var importedRows = new ObservableCollection<Table17HsnOutSupplySummary>();

                ProgressPanel.progressText = "Please Wait...Importing Data...";
                await Task.Delay(100);

                foreach (DataRow dRow in HsnSummData.Rows)
                {
                    // Reading stops at the first row whose HSN cell is blank, since a blank cell's
                    // text is empty, so rows below a gap are never read. If the very first data
                    // row is blank, nothing is imported, yet the stored rows are still cleared
                    // further down.
                    if (string.IsNullOrEmpty(dRow["HsnSac"].ToString()))
                    {
                        break;
                    }
                    // Row index 0, the first row under the header, is skipped because i starts at
                    // 0 and is incremented after this check. With a header on sheet row 1, the
                    // import therefore begins at sheet row 3.
                    if (i > 0)
                    {
                        Table17HsnOutSupplySummary TempHsnInSupplySummary = new Table17HsnOutSupplySummary();
                        // Gstr9Id ties every imported row to the return currently loaded in
                        // DataSource.
                        TempHsnInSupplySummary.Gstr9Id = DataSource.Gstr9Id;
                        TempHsnInSupplySummary.HsnSac = dRow["HsnSac"].ToString().Trim();
                        TempHsnInSupplySummary.Description = dRow["Description"].ToString().Trim();
                        // Unit is set only when the cell contains a dash and the HSN code does not
                        // start with "99". The text before the first dash is kept, so "AB-CD"
                        // becomes "AB"; without a dash the unit stays unset.
                        if (dRow["UnitOfMeasure"].ToString().Trim().Contains("-") && !string.IsNullOrEmpty(TempHsnInSupplySummary.HsnSac) && !TempHsnInSupplySummary.HsnSac.StartsWith("99"))
                        {
                            TempHsnInSupplySummary.UnitOfMeasure = dRow["UnitOfMeasure"].ToString().Trim().Split('-')[0].Trim();
                        }
                        // Quantity follows the same "99" rule as unit. Blank cells come back as
                        // DBNull, whose text is empty, so the IsNullOrEmpty test is what leaves a
                        // field unset.
                        if (dRow["Quantity"] != null && !string.IsNullOrEmpty(dRow["Quantity"].ToString()) && !string.IsNullOrEmpty(TempHsnInSupplySummary.HsnSac) && !TempHsnInSupplySummary.HsnSac.StartsWith("99"))
                        {
                            TempHsnInSupplySummary.Quantity = Convert.ToDouble(dRow["Quantity"].ToString().Replace(",", ""));
                        }
                        if (dRow["TaxableValue"] != null && !string.IsNullOrEmpty(dRow["TaxableValue"].ToString()))
                        {
                            TempHsnInSupplySummary.TaxableValue = Convert.ToDouble(dRow["TaxableValue"].ToString().Replace(",", ""));
                        }
                        if (dRow["IsConcesstional"] != null && !string.IsNullOrEmpty(dRow["IsConcesstional"].ToString()))
                        {
                            // Only the first character of the concession cell is kept, so "Yes" is
                            // stored as "Y".
                            TempHsnInSupplySummary.IsConcesstional = dRow["IsConcesstional"].ToString().Substring(0, 1);
                        }
                        if (dRow["Rate"] != null && !string.IsNullOrEmpty(dRow["Rate"].ToString()))
                        {
                            TempHsnInSupplySummary.Rate = Convert.ToDouble(dRow["Rate"].ToString().Replace(",", ""));
                        }
                        if (dRow["Igst"] != null && !string.IsNullOrEmpty(dRow["Igst"].ToString()))
                        {
                            TempHsnInSupplySummary.Igst = Convert.ToDouble(dRow["Igst"].ToString().Replace(",", ""));
                        }
                        if (dRow["Cgst"] != null && !string.IsNullOrEmpty(dRow["Cgst"].ToString()))
                        {
                            TempHsnInSupplySummary.Cgst = Convert.ToDouble(dRow["Cgst"].ToString().Replace(",", ""));
                        }
                        if (dRow["Sgst"] != null && !string.IsNullOrEmpty(dRow["Sgst"].ToString()))
                        {
                            TempHsnInSupplySummary.Sgst = Convert.ToDouble(dRow["Sgst"].ToString().Replace(",", ""));
                        }
                        if (dRow["Cess"] != null && !string.IsNullOrEmpty(dRow["Cess"].ToString()))
                        {
                            TempHsnInSupplySummary.Cess = Convert.ToDouble(dRow["Cess"].ToString().Replace(",", ""));
                        }
                        // Expected tax is taxable value times rate percent, rounded to two places,
                        // with missing values taken as 0: 1000 at rate 18 gives 180.00.
                        TempHsnInSupplySummary.ActualTax = Math.Round((TempHsnInSupplySummary.TaxableValue ?? 0) * ((TempHsnInSupplySummary.Rate ?? 0) / 100), 2);
                        // The total adds only the IGST, CGST and SGST read from the sheet; cess is
                        // not part of it, and the total is not compared with ActualTax here.
                        TempHsnInSupplySummary.TotalTax = Math.Round((TempHsnInSupplySummary.Igst ?? 0) + (TempHsnInSupplySummary.Cgst ?? 0) + (TempHsnInSupplySummary.Sgst ?? 0), 2);
                        importedRows.Add(TempHsnInSupplySummary);
                    }
                    i++;
                }
                // The deletion is saved at once, but the new rows are only assigned to the
                // collection; this method issues no SaveChanges for them.
                if (DataSource.Table17_HsnOutSupplySummary.Count() > 0)
                {
                    DatabaseContext.dbGstr9Table17.RemoveRange(DataSource.Table17_HsnOutSupplySummary);
                    DatabaseContext.SaveChanges();
                }
                DataSource.Table17_HsnOutSupplySummary = importedRows;
                System.Windows.MessageBox.Show("File Imported Successfully");
            }
            catch (Exception ex)
            {
                // Failures are only logged; the stored rows are left as they were.
                Logger.DBError(ex, ProgressPanel);
            }
            // Runs after both success and a logged failure, since the catch does not rethrow.
            ProgressPanel.inProgress = false;
        }

        /// <summary>
        /// Table 18 counterpart of the import above, with the same file dialog, column mapping, row
        /// rules and computed fields. It builds Table18HsnInSupplySummary rows and replaces
        /// DataSource.Table18_HsnInSupplySummary through dbGstr9Table18.
        /// </summary>
        private async void btnImportHsnExcelTable18_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ProgressPanel.inProgress = true;

                var dlgOpenDialog = new System.Windows.Forms.OpenFileDialog { Filter = "Excel File(*.xlsx) | *.xlsx", Title = "Select Excel File For Import HSN Summary", RestoreDirectory = true };
                if (dlgOpenDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    // Cleared here because this return bypasses the reset at the end of the
                    // method.
                    ProgressPanel.inProgress = false;
                    return;
                }

                ProgressPanel.progressText = "Importing Excel File...";
                await Task.Delay(20);
                ProgressPanel.dbLastAction = "";

                ExcelEngine excelEngine = new ExcelEngine();
                IWorkbook workbook = excelEngine.Excel.Workbooks.Open(dlgOpenDialog.FileName);
                IWorksheet worksheet = workbook.Worksheets[0];

                var HsnSummData = worksheet.ExportDataTable(worksheet.UsedRange, ExcelExportDataTableOptions.ColumnNames);

                // Same positional renaming as for Table 17, so both tables expect an identical
                // column layout.
                for (int p = 0; p < HsnSummData.Columns.Count; p++)
                {
                    switch (p)
                    {
                        case 0: HsnSummData.Columns[p].ColumnName = "HsnSac"; break;
                        case 1: HsnSummData.Columns[p].ColumnName = "Description"; break;
                        case 2: HsnSummData.Columns[p].ColumnName = "UnitOfMeasure"; break;
                        case 3: HsnSummData.Columns[p].ColumnName = "Quantity"; break;
                        case 4: HsnSummData.Columns[p].ColumnName = "TaxableValue"; break;
                        case 5: HsnSummData.Columns[p].ColumnName = "IsConcesstional"; break;
                        case 6: HsnSummData.Columns[p].ColumnName = "Rate"; break;
                        case 7: HsnSummData.Columns[p].ColumnName = "Igst"; break;
                        case 8: HsnSummData.Columns[p].ColumnName = "Cgst"; break;
                        case 9: HsnSummData.Columns[p].ColumnName = "Sgst"; break;
                        case 10: HsnSummData.Columns[p].ColumnName = "Cess"; break;
                        case 11: continue;
                        default: continue;
                    }
                }


                // As in Table 17, stored rows are deleted only after parsing, so a failed parse
                // keeps them.
                var importedRows = new ObservableCollection<Table18HsnInSupplySummary>();

                ProgressPanel.progressText = "Please Wait...Importing Data...";
                await Task.Delay(100);

                // Here the counter lives inside try, but it plays the same role: row 0 under the
                // header is skipped, and a blank HSN cell ends the loop.
                long i = 0;
                foreach (DataRow dRow in HsnSummData.Rows)
                {
                    if (string.IsNullOrEmpty(dRow["HsnSac"].ToString()))
                    {
                        break;
                    }
                    if (i > 0)
                    {
                        Table18HsnInSupplySummary TempHsnInSupplySummary = new Table18HsnInSupplySummary();
                        TempHsnInSupplySummary.Gstr9Id = DataSource.Gstr9Id;
                        TempHsnInSupplySummary.HsnSac = dRow["HsnSac"].ToString().Trim();
                        TempHsnInSupplySummary.Description = dRow["Description"].ToString().Trim();
                        // Unit and quantity are again left unset for HSN codes starting with "99".
                        if (dRow["UnitOfMeasure"].ToString().Trim().Contains("-") && !string.IsNullOrEmpty(TempHsnInSupplySummary.HsnSac) && !TempHsnInSupplySummary.HsnSac.StartsWith("99"))
                        {
                            TempHsnInSupplySummary.UnitOfMeasure = dRow["UnitOfMeasure"].ToString().Trim().Split('-')[0].Trim();
                        }
                        if (dRow["Quantity"] != null && !string.IsNullOrEmpty(dRow["Quantity"].ToString()) && !string.IsNullOrEmpty(TempHsnInSupplySummary.HsnSac) && !TempHsnInSupplySummary.HsnSac.StartsWith("99"))
                        {
                            TempHsnInSupplySummary.Quantity = Convert.ToDouble(dRow["Quantity"].ToString().Replace(",", ""));
                        }
                        if (dRow["TaxableValue"] != null && !string.IsNullOrEmpty(dRow["TaxableValue"].ToString()))
                        {
                            TempHsnInSupplySummary.TaxableValue = Convert.ToDouble(dRow["TaxableValue"].ToString().Replace(",", ""));
                        }
                        if (dRow["IsConcesstional"] != null && !string.IsNullOrEmpty(dRow["IsConcesstional"].ToString()))
                        {
                            TempHsnInSupplySummary.IsConcesstional = dRow["IsConcesstional"].ToString().Substring(0, 1);
                        }
                        if (dRow["Rate"] != null && !string.IsNullOrEmpty(dRow["Rate"].ToString()))
                        {
                            TempHsnInSupplySummary.Rate = Convert.ToDouble(dRow["Rate"].ToString().Replace(",", ""));
                        }
                        if (dRow["Igst"] != null && !string.IsNullOrEmpty(dRow["Igst"].ToString()))
                        {
                            TempHsnInSupplySummary.Igst = Convert.ToDouble(dRow["Igst"].ToString().Replace(",", ""));
                        }
                        if (dRow["Cgst"] != null && !string.IsNullOrEmpty(dRow["Cgst"].ToString()))
                        {
                            TempHsnInSupplySummary.Cgst = Convert.ToDouble(dRow["Cgst"].ToString().Replace(",", ""));
                        }
                        if (dRow["Sgst"] != null && !string.IsNullOrEmpty(dRow["Sgst"].ToString()))
                        {
                            TempHsnInSupplySummary.Sgst = Convert.ToDouble(dRow["Sgst"].ToString().Replace(",", ""));
                        }
                        if (dRow["Cess"] != null && !string.IsNullOrEmpty(dRow["Cess"].ToString()))
                        {
                            TempHsnInSupplySummary.Cess = Convert.ToDouble(dRow["Cess"].ToString().Replace(",", ""));
                        }
                        // The formulas match Table 17: taxable 500 at rate 5 gives an ActualTax of
                        // 25.00, and TotalTax again leaves cess out.
                        TempHsnInSupplySummary.ActualTax = Math.Round((TempHsnInSupplySummary.TaxableValue ?? 0) * ((TempHsnInSupplySummary.Rate ?? 0) / 100), 2);
                        TempHsnInSupplySummary.TotalTax = Math.Round((TempHsnInSupplySummary.Igst ?? 0) + (TempHsnInSupplySummary.Cgst ?? 0) + (TempHsnInSupplySummary.Sgst ?? 0), 2);
                        importedRows.Add(TempHsnInSupplySummary);
                    }
                    i++;
                }
                // Stored Table 18 rows are deleted and saved only after the loop finishes, and the
                // new rows stay unsaved in the collection.
                if (DataSource.Table18_HsnInSupplySummary.Count() > 0)
                {
                    DatabaseContext.dbGstr9Table18.RemoveRange(DataSource.Table18_HsnInSupplySummary);
                    DatabaseContext.SaveChanges();
                }
                DataSource.Table18_HsnInSupplySummary = importedRows;
                System.Windows.MessageBox.Show("File Imported Successfully");
            }
            catch (Exception ex)
            {
                // Conversion or missing-column errors land here before the delete, so stored Table
                // 18 rows stay as they were.
                Logger.DBError(ex, ProgressPanel);
            }
            ProgressPanel.inProgress = false;
        }
        /// <summary>
        /// Fills Table 17 from GSTR-1 HSN summaries for the financial year in FY and the taxpayer
        /// in TaxPayerID, once the user confirms the Yes/No prompt.
        /// </summary>
        private async void btnFillFromGSTR1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Without a GSTR-1 context the handler returns silently, before the prompt and
                // without touching the busy flag.
                if (Gstr1DBContext == null)
                {
                    return;
                }
                if (System.Windows.MessageBox.Show("1. This will first delete all data if present in Table17" + Environment.NewLine
                    + "2. HSN Summary will be auto fill from GSTR-1 [HSN Summary Schedule] based on Data present in Download Data for FY " + FY + "." + Environment.NewLine
                    + "3. It is recommended to check your data before uploading and can do changes if any required." + Environment.NewLine
                    + "4. Flag to Identify Concession is Set to No by Default you can change if Yes is applicable." + Environment.NewLine
                    + "Do you want to continue to Fill Data?", "Fill HSN Summary from GSTR-1", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {

                    List<string> FilingPeriodList = null;
                    ObservableCollection<Core.Gstr1.HsnSummary> DataSourceGstr1HsnSummary = new ObservableCollection<Core.Gstr1.HsnSummary>();

                    // Twelve period keys are built as month plus year. April to December take the
                    // first four characters of FY and January to March take the four starting at
                    // index 5, so FY "AAAA-BBBB" yields "04AAAA" through "12AAAA" and "01BBBB"
                    // through "03BBBB". FY must be at least nine characters, or Substring throws.
                    FilingPeriodList = new string[]{"04"+FY.Substring(0,4),"05"+FY.Substring(0,4),"06"+FY.Substring(0,4),"07"+FY.Substring(0,4),
                                                    "08"+FY.Substring(0,4),"09"+FY.Substring(0,4),"10"+FY.Substring(0,4),"11"+FY.Substring(0,4),
                        "12"+FY.Substring(0,4),"01"+FY.Substring(5,4),"02"+FY.Substring(5,4),"03"+FY.Substring(5,4)}.ToList();

                    // The busy flag is raised only after confirmation, so answering No leaves it
                    // untouched until the reset at the end.
                    ProgressPanel.inProgress = true;
                    ProgressPanel.progressText = "Please Wait...Fetching Data from GSTR-1...";
                    await Task.Delay(100);

                    // Only downloaded returns of this client in the listed periods are taken, and
                    // returns whose FormName is "GSTR1A" are left out.
                    var ListGstr1 = await Gstr1DBContext.dbGstr1.Where(x => x.ClientId == TaxPayerID && FilingPeriodList.Contains(x.FilingPeriod) && x.ViewMode == "Download Data" && x.FormName != "GSTR1A").ToListAsync();
                    if (ListGstr1 != null && ListGstr1.Count() > 0)
                    {
                        foreach (var item in ListGstr1)
                        {
                            ProgressPanel.progressText = "Please Wait...Fetching HSN Data from GSTR-1 for " + item.FilingPeriod + "...";
                            await Task.Delay(20);

                            // HSN lines are fetched one return at a time, awaiting each query, and
                            // appended into one flat collection across all matched periods.
                            var Gstr1HsnSummaryList = await Gstr1DBContext.dbGstr1HsnSum.Where(x => x.Gstr1Id == item.Gstr1Id).ToListAsync();

                            if (Gstr1HsnSummaryList != null && Gstr1HsnSummaryList.Count() > 0)
                            {
                                foreach (var item1 in Gstr1HsnSummaryList)
                                {
                                    DataSourceGstr1HsnSummary.Add(item1);
                                }

                            }
                        }
                    }
                    ProgressPanel.progressText = "Please Wait...Filling Data from GSTR-1...";
                    await Task.Delay(100);

                    // If no HSN lines were found, nothing is deleted, no message appears, and the
                    // existing Table 17 rows stay.
                    if (DataSourceGstr1HsnSummary != null && DataSourceGstr1HsnSummary.Count() > 0)
                    {
                        // Anonymous types compare by value, so Distinct yields one key per unique
                        // combination of HSN code, unit and rate. The same HSN at two rates
                        // therefore gives two Table 17 rows.
                        var Gstr1HsnSummaryGroup = DataSourceGstr1HsnSummary.Select(x => new { x.HsnSac, x.UnitOfMeasure, x.Rate }).Distinct().ToList();
                        if (Gstr1HsnSummaryGroup != null && Gstr1HsnSummaryGroup.Count() > 0)
                        {
                            // The prompt promises to clear Table 17 first, but this happens only
                            // once there is GSTR-1 data to replace it with, and the delete is
                            // saved at once.
                            if (DataSource.Table17_HsnOutSupplySummary.Count() > 0)
                            {
                                DatabaseContext.dbGstr9Table17.RemoveRange(DataSource.Table17_HsnOutSupplySummary);
                                DatabaseContext.SaveChanges();
                            }
                            DataSource.Table17_HsnOutSupplySummary = new ObservableCollection<Table17HsnOutSupplySummary>();

                            foreach (var item in Gstr1HsnSummaryGroup)
                            {
                                // Keys with an empty HSN code are dropped, so their amounts appear
                                // in no row.
                                if (!string.IsNullOrEmpty(item.HsnSac))
                                {
                                    Table17HsnOutSupplySummary TempHsnInSupplySummary = new Table17HsnOutSupplySummary();
                                    TempHsnInSupplySummary.Gstr9Id = DataSource.Gstr9Id;
                                    TempHsnInSupplySummary.HsnSac = item?.HsnSac ?? "";
                                    // As in the Excel import, codes starting with "99" get no unit
                                    // or quantity.
                                    if (!string.IsNullOrEmpty(TempHsnInSupplySummary.HsnSac) && !TempHsnInSupplySummary.HsnSac.StartsWith("99"))
                                    {
                                        TempHsnInSupplySummary.UnitOfMeasure = item?.UnitOfMeasure ?? "";
                                        // Totals match on HSN, unit and rate; a null
                                        // sum becomes 0.
                                        TempHsnInSupplySummary.Quantity = DataSourceGstr1HsnSummary.Where(x => x.HsnSac == item.HsnSac && x.UnitOfMeasure == item.UnitOfMeasure && x.Rate == item.Rate).Sum(x => x.Quantity) ?? 0;
                                    }
                                    TempHsnInSupplySummary.Rate = item?.Rate ?? 0;
                                    // Each amount is re-filtered over every collected line with
                                    // the same key: two lines with taxable values 100 and 250 for
                                    // one key give 350.
                                    TempHsnInSupplySummary.TaxableValue = DataSourceGstr1HsnSummary.Where(x => x.HsnSac == item.HsnSac && x.UnitOfMeasure == item.UnitOfMeasure && x.Rate == item.Rate).Sum(x => x.TaxableValue) ?? 0;
                                    TempHsnInSupplySummary.Igst = DataSourceGstr1HsnSummary.Where(x => x.HsnSac == item.HsnSac && x.UnitOfMeasure == item.UnitOfMeasure && x.Rate == item.Rate).Sum(x => x.IGSTAmt) ?? 0;
                                    TempHsnInSupplySummary.Cgst = DataSourceGstr1HsnSummary.Where(x => x.HsnSac == item.HsnSac && x.UnitOfMeasure == item.UnitOfMeasure && x.Rate == item.Rate).Sum(x => x.CGSTAmt) ?? 0;
                                    TempHsnInSupplySummary.Sgst = DataSourceGstr1HsnSummary.Where(x => x.HsnSac == item.HsnSac && x.UnitOfMeasure == item.UnitOfMeasure && x.Rate == item.Rate).Sum(x => x.SGSTAmt) ?? 0;
                                    TempHsnInSupplySummary.Cess = DataSourceGstr1HsnSummary.Where(x => x.HsnSac == item.HsnSac && x.UnitOfMeasure == item.UnitOfMeasure && x.Rate == item.Rate).Sum(x => x.InvCessAmt) ?? 0;
                                    // Concession defaults to "N", as the prompt tells the user,
                                    // and can be changed afterwards.
                                    TempHsnInSupplySummary.IsConcesstional = "N";
                                    TempHsnInSupplySummary.ActualTax = Math.Round((TempHsnInSupplySummary.TaxableValue ?? 0) * ((TempHsnInSupplySummary.Rate ?? 0) / 100), 2);
                                    TempHsnInSupplySummary.TotalTax = Math.Round((TempHsnInSupplySummary.Igst ?? 0) + (TempHsnInSupplySummary.Cgst ?? 0) + (TempHsnInSupplySummary.Sgst ?? 0), 2);
                                    // Rows are added to the collection only; no SaveChanges runs
                                    // for them here.
                                    DataSource.Table17_HsnOutSupplySummary.Add(TempHsnInSupplySummary);
                                }
                            }
                            System.Windows.MessageBox.Show("Data Filled from GSTR-1 Successfully");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            // Reached on every path that passes the null check, including when the user answers
            // No.
            ProgressPanel.inProgress = false;
        }

        /// <summary>
        /// Forwards to MergeTable17Data. Any exception it throws is discarded with no log or
        /// message, unlike the import and fill handlers above.
        /// </summary>
        private void btnMergeTable17_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MergeTable17Data();
            }
            catch { }
        }
        /// <summary>
        /// Forwards to MergeTable18Data, behind the same empty catch that discards any exception.
        /// </summary>
        private void btnMergeTable18_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MergeTable18Data();
            }
            catch { }
        }
    }
}
