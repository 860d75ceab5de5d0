/*
 * Fills the HSN summary tables of a GSTR-9 return on this control, either by importing the first
 * sheet of an .xlsx workbook into Table17 or Table18, or by rebuilding Table17 from downloaded
 * GSTR-1 HSN data for the financial year in FY. Each path first builds or gathers the new rows and
 * only then deletes the saved rows of the target table through DatabaseContext and commits that
 * delete. The new rows are put straight into the DataSource collection and are not added to the
 * context. ProgressPanel is shared by every long-running handler: each sets inProgress on entry
 * and clears it at the end. Two further handlers hand the merge of Table17 or Table18 to separate
 * merge methods.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Controls.GSTR.Helper;
using EvviTo.Core;
using EvviTo.GSPConnector;
using static EvviTo.Controls.Common.CommonTypes;
using Syncfusion.UI.Xaml.Grid;
using System.IO;
using Newtonsoft.Json.Linq;
using EvviTo.Controls.GSTR.DatabaseMerge;
using static EvviTo.Core.Gstr9;
using EvviTo.Controls.GSTR.DatabaseMerge.GSTR9CrossFYMerge;

using Syncfusion.XlsIO;

using Syncfusion.Office;
using System.Windows.Forms;
using System.Data.Entity;
using MessageBox = System.Windows.MessageBox;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9NewUpload.xaml
    /// </summary>
    public partial class GSTR9NewUpload : ApiUCBase
    {
        /// <summary>
        /// Reads the first worksheet of a chosen workbook into Table17. Every cell is taken by
        /// column position, not by heading text. Parse failures, missing columns or a failed open
        /// all end in the catch block, so the saved rows are only removed once the whole sheet has
        /// been read without error.
        /// </summary>
        private async void btnImportHsnExcelTable17_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Set before the dialog opens, so the Cancel branch below has to clear it itself
                // before returning.
                ProgressPanel.inProgress = true;
                OpenFileDialog dlgOpenDialog = new OpenFileDialog();
                dlgOpenDialog.Filter = "Excel File(*.xlsx) | *.xlsx";
                dlgOpenDialog.Title = "Select Excel File For Import HSN Summary";
                // Cancel is the only result that stops the import; any other dialog result goes on
                // to open dlgOpenDialog.FileName.
                if (dlgOpenDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    ProgressPanel.inProgress = false;
                    return;
                }
                ProgressPanel.progressText = "Importing Excel File...";
                // Awaiting a short delay lets the UI thread show the new progress text before the
                // blocking workbook open and export that follow.
                await Task.Delay(20);
                ProgressPanel.dbLastAction = "";
                ExcelEngine excelEngine = new ExcelEngine();
                IApplication excel = excelEngine.Excel;
                IWorkbook wb = excel.Workbooks.Open(dlgOpenDialog.FileName);
                IWorksheet worksheet = wb.Worksheets[0];
                // With ColumnNames the first used row becomes the DataTable headings, so the
                // DataTable rows start at the second sheet row.
                DataTable HsnSummData = worksheet.ExportDataTable(worksheet.UsedRange, ExcelExportDataTableOptions.ColumnNames);
                // Renames columns by position so the row lookups below do not depend on the
                // headings in the file. Columns past index 11 keep their exported names. A sheet
                // with fewer than eleven columns makes a later lookup such as dr["Cess"] throw,
                // and the import is then logged as an error.
                for (int i = 0; i < HsnSummData.Columns.Count; i++)
                {

                    switch (i)
                    {
                        case 0:
                            HsnSummData.Columns[i].ColumnName = "HsnSac";
                            break;
                        case 1:
                            HsnSummData.Columns[i].ColumnName = "Description";
                            break;
                        case 2:
                            HsnSummData.Columns[i].ColumnName = "UnitOfMeasure";
                            break;
                        case 3:
                            HsnSummData.Columns[i].ColumnName = "Quantity";
                            break;
                        case 4:
                            HsnSummData.Columns[i].ColumnName = "TaxableValue";
                            break;
                        case 5:
                            HsnSummData.Columns[i].ColumnName = "IsConcesstional";
                            break;
                        case 6:
                            HsnSummData.Columns[i].ColumnName = "Rate";
                            break;
                        case 7:
                            HsnSummData.Columns[i].ColumnName = "Igst";
                            break;
                        case 8:
                            HsnSummData.Columns[i].ColumnName = "Cgst";
                            break;
                        case 9:
                            HsnSummData.Columns[i].ColumnName = "Sgst";
                            break;
                        case 10:
                            HsnSummData.Columns[i].ColumnName = "Cess";
                            break;
                        case 11:
                            HsnSummData.Columns[i].ColumnName = "Column12";
                            break;

                    }
                }
                // New rows are collected here first, not saved.
                ObservableCollection<Table17HsnOutSupplySummary> importedRows = new ObservableCollection<Table17HsnOutSupplySummary>();
                ProgressPanel.progressText = "Please Wait...Importing Data...";
                await Task.Delay(100);
                long Records = 0;
                // Rows are read in sheet order. Reading ends at the first row whose HsnSac cell is
                // empty, so no row after a blank HSN cell is imported.
                foreach (DataRow dr in HsnSummData.Rows)
                {
                    if (String.IsNullOrEmpty(dr["HsnSac"].ToString()))
                        break;
                    // Records counts every row read, so the DataTable row at index 0 is passed
                    // over and only later rows become entries.
                    if (Records > 0)
                    {
                        Table17HsnOutSupplySummary hsn = new Table17HsnOutSupplySummary();
                        hsn.Gstr9Id = DataSource.Gstr9Id;
                        hsn.HsnSac = dr["HsnSac"].ToString().Trim();
                        hsn.Description = dr["Description"].ToString().Trim();
                        // UnitOfMeasure is set only when the cell holds a dash, and it keeps the
                        // trimmed text before the first dash. For example, "NOS-NUMBERS" gives
                        // "NOS". A value without a dash leaves the property unset.
                        if (dr["UnitOfMeasure"].ToString().Trim().Contains("-"))
                            hsn.UnitOfMeasure = dr["UnitOfMeasure"].ToString().Trim().Split('-')[0].Trim();
                        // Each numeric cell is read only when it is not empty, and thousands
                        // separators are removed first, so "1,250.50" becomes 1250.5. Text that
                        // still does not parse throws, and the import stops before any delete.
                        if (dr["Quantity"] != null && !String.IsNullOrEmpty(dr["Quantity"].ToString()))
                            hsn.Quantity = Convert.ToDouble(dr["Quantity"].ToString().Replace(",", ""));
                        if (dr["TaxableValue"] != null && !String.IsNullOrEmpty(dr["TaxableValue"].ToString()))
                            hsn.TaxableValue= Convert.ToDouble(dr["TaxableValue"].ToString().Replace(",", ""));
                        // Only the first character is kept, so "Yes" is stored as "Y".
                        if (dr["IsConcesstional"] != null && !String.IsNullOrEmpty(dr["IsConcesstional"].ToString()))
                            hsn.IsConcesstional = dr["IsConcesstional"].ToString().Substring(0, 1);
                        if (dr["Rate"] != null && !String.IsNullOrEmpty(dr["Rate"].ToString()))
                            hsn.Rate = Convert.ToDouble(dr["Rate"].ToString().Replace(",", ""));
                        if (dr["Igst"] != null && !String.IsNullOrEmpty(dr["Igst"].ToString()))
                            hsn.Igst = Convert.ToDouble(dr["Igst"].ToString().Replace(",", ""));
                        if (dr["Cgst"] != null && !String.IsNullOrEmpty(dr["Cgst"].ToString()))
                            hsn.Cgst= Convert.ToDouble(dr["Cgst"].ToString().Replace(",", ""));
                        if (dr["Sgst"] != null && !String.IsNullOrEmpty(dr["Sgst"].ToString()))
                            hsn.Sgst= Convert.ToDouble(dr["Sgst"].ToString().Replace(",", ""));
                        if (dr["Cess"] != null && !String.IsNullOrEmpty(dr["Cess"].ToString()))
                            hsn.Cess = Convert.ToDouble(dr["Cess"].ToString().Replace(",", ""));
                        // ActualTax is the tax expected from the rate, with a missing value
                        // counted as 0. For example, TaxableValue 1000 at Rate 18 gives 180.
                        hsn.ActualTax= Math.Round(((hsn.TaxableValue ?? 0) * ((hsn.Rate??0) / 100)), 2);
                        // TotalTax adds only Igst, Cgst and Sgst, so Cess is not part of it. For
                        // example, 0 + 90 + 90 gives 180 whatever the Cess is.
                        hsn.TotalTax = Math.Round(((hsn.Igst??0) + (hsn.Cgst??0) + (hsn.Sgst??0)), 2);
                        importedRows.Add(hsn);
                    }
                    Records += 1;
                }
                // Saved rows are deleted and committed only after the whole sheet has been read.
                // New rows are only added to the collection here, not saved.
                if (DataSource.Table17_HsnOutSupplySummary.Count() > 0)
                {
                    // Removes every row currently in the collection from the context and commits
                    // at once. From here on, the old Table17 rows are gone from the database even
                    // if nothing else is saved.
                    DatabaseContext.dbGstr9Table17.RemoveRange(DataSource.Table17_HsnOutSupplySummary);
                    DatabaseContext.SaveChanges();
                }
                // Replaces the bound collection as a whole. The imported entities are not attached
                // to DatabaseContext at this point.
                DataSource.Table17_HsnOutSupplySummary = importedRows;
                MessageBox.Show("File Imported Successfully");

            }
            catch (Exception ex)
            {
                // Any failure, from opening the file to the delete, is logged here. A failure
                // before the delete leaves the saved rows and the old collection in place.
                Logger.DBError(ex, ProgressPanel);

            }
            // Runs after both success and a logged error. It is not reached on the Cancel path,
            // which clears the flag itself.
            ProgressPanel.inProgress = false;

        }

        /// <summary>
        /// Follows the same steps, column positions, row rules and tax sums as the Table17 import.
        /// It differs only in that it builds Table18HsnInSupplySummary rows and clears
        /// dbGstr9Table18.
        /// </summary>
        private async void btnImportHsnExcelTable18_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ProgressPanel.inProgress = true;
                OpenFileDialog dlgOpenDialog = new OpenFileDialog();
                dlgOpenDialog.Filter = "Excel File(*.xlsx) | *.xlsx";
                dlgOpenDialog.Title = "Select Excel File For Import HSN Summary";
                if (dlgOpenDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    ProgressPanel.inProgress = false;
                    return;
                }
                ProgressPanel.progressText = "Importing Excel File...";
                await Task.Delay(20);
                ProgressPanel.dbLastAction = "";
                ExcelEngine excelEngine = new ExcelEngine();
                IApplication excel = excelEngine.Excel;
                IWorkbook wb = excel.Workbooks.Open(dlgOpenDialog.FileName);
                IWorksheet worksheet = wb.Worksheets[0];
                DataTable HsnSummData = worksheet.ExportDataTable(worksheet.UsedRange, ExcelExportDataTableOptions.ColumnNames);
                for (int i = 0; i < HsnSummData.Columns.Count; i++)
                {

                    switch (i)
                    {
                        case 0:
                            HsnSummData.Columns[i].ColumnName = "HsnSac";
                            break;
                        case 1:
                            HsnSummData.Columns[i].ColumnName = "Description";
                            break;
                        case 2:
                            HsnSummData.Columns[i].ColumnName = "UnitOfMeasure";
                            break;
                        case 3:
                            HsnSummData.Columns[i].ColumnName = "Quantity";
                            break;
                        case 4:
                            HsnSummData.Columns[i].ColumnName = "TaxableValue";
                            break;
                        case 5:
                            HsnSummData.Columns[i].ColumnName = "IsConcesstional";
                            break;
                        case 6:
                            HsnSummData.Columns[i].ColumnName = "Rate";
                            break;
                        case 7:
                            HsnSummData.Columns[i].ColumnName = "Igst";
                            break;
                        case 8:
                            HsnSummData.Columns[i].ColumnName = "Cgst";
                            break;
                        case 9:
                            HsnSummData.Columns[i].ColumnName = "Sgst";
                            break;
                        case 10:
                            HsnSummData.Columns[i].ColumnName = "Cess";
                            break;
                        case 11:
                            HsnSummData.Columns[i].ColumnName = "Column12";
                            break;

                    }
                }
                // New rows are collected here first, not saved.
                ObservableCollection<Table18HsnInSupplySummary> importedRows = new ObservableCollection<Table18HsnInSupplySummary>();
                ProgressPanel.progressText = "Please Wait...Importing Data...";
                await Task.Delay(100);
                long Records = 0;
                foreach (DataRow dr in HsnSummData.Rows)
                {
                    if (String.IsNullOrEmpty(dr["HsnSac"].ToString()))
                        break;
                    if (Records > 0)
                    {
                        Table18HsnInSupplySummary hsn = new Table18HsnInSupplySummary();
                        hsn.Gstr9Id = DataSource.Gstr9Id;
                        hsn.HsnSac = dr["HsnSac"].ToString().Trim();
                        hsn.Description = dr["Description"].ToString().Trim();
                        if (dr["UnitOfMeasure"].ToString().Trim().Contains("-"))
                            hsn.UnitOfMeasure = dr["UnitOfMeasure"].ToString().Trim().Split('-')[0].Trim();
                        if (dr["Quantity"] != null && !String.IsNullOrEmpty(dr["Quantity"].ToString()))
                            hsn.Quantity = Convert.ToDouble(dr["Quantity"].ToString().Replace(",", ""));
                        if (dr["TaxableValue"] != null && !String.IsNullOrEmpty(dr["TaxableValue"].ToString()))
                            hsn.TaxableValue = Convert.ToDouble(dr["TaxableValue"].ToString().Replace(",", ""));
                        if (dr["IsConcesstional"] != null && !String.IsNullOrEmpty(dr["IsConcesstional"].ToString()))
                            hsn.IsConcesstional = dr["IsConcesstional"].ToString().Substring(0, 1);
                        if (dr["Rate"] != null && !String.IsNullOrEmpty(dr["Rate"].ToString()))
                            hsn.Rate = Convert.ToDouble(dr["Rate"].ToString().Replace(",", ""));
                        if (dr["Igst"] != null && !String.IsNullOrEmpty(dr["Igst"].ToString()))
                            hsn.Igst = Convert.ToDouble(dr["Igst"].ToString().Replace(",", ""));
                        if (dr["Cgst"] != null && !String.IsNullOrEmpty(dr["Cgst"].ToString()))
                            hsn.Cgst = Convert.ToDouble(dr["Cgst"].ToString().Replace(",", ""));
                        if (dr["Sgst"] != null && !String.IsNullOrEmpty(dr["Sgst"].ToString()))
                            hsn.Sgst = Convert.ToDouble(dr["Sgst"].ToString().Replace(",", ""));
                        if (dr["Cess"] != null && !String.IsNullOrEmpty(dr["Cess"].ToString()))
                            hsn.Cess = Convert.ToDouble(dr["Cess"].ToString().Replace(",", ""));
                        hsn.ActualTax = Math.Round(((hsn.TaxableValue??0) * ((hsn.Rate??0) / 100)), 2);
                        hsn.TotalTax = Math.Round(((hsn.Igst??0) + (hsn.Cgst??0) + (hsn.Sgst??0)), 2);
                        importedRows.Add(hsn);
                    }
                    Records += 1;
                }
                // Saved rows are deleted and committed only after the whole sheet has been read.
                // New rows are only added to the collection here, not saved.
                if (DataSource.Table18_HsnInSupplySummary.Count() > 0)
                {
                    // As with Table17, the old rows are deleted and committed only after every
                    // sheet row has parsed.
                    DatabaseContext.dbGstr9Table18.RemoveRange(DataSource.Table18_HsnInSupplySummary);
                    DatabaseContext.SaveChanges();
                }
                // The new Table18 collection is set without adding its rows to DatabaseContext.
                DataSource.Table18_HsnInSupplySummary = importedRows;
                MessageBox.Show("File Imported Successfully");

            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);

            }
            ProgressPanel.inProgress = false;
        }

        /// <summary>
        /// Rebuilds Table17 from the HSN rows of the downloaded GSTR-1 returns for this taxpayer
        /// and FY. Rows are grouped by HsnSac, UnitOfMeasure and Rate, and the amounts of each
        /// group are summed. The saved Table17 rows are deleted only when at least one group is
        /// found.
        /// </summary>
        private async void btnFillFromGSTR1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Returns silently when there is no GSTR-1 context. ProgressPanel has not been
                // switched on yet at this point.
                if (Gstr1DBContext == null)
                    return;
                // Any answer other than Yes skips all work and only clears the progress flag at
                // the end.
                if (MessageBox.Show($"1. This will first delete all data if present in Table17{System.Environment.NewLine}2. HSN Summary will be auto fill from GSTR-1 [HSN Summary Schedule] based on Data present in Download Data for FY {FY}.{System.Environment.NewLine}3. It is recommended to check your data before uploading and can do changes if any required.{System.Environment.NewLine}4. Flag to Identify Concession is Set to No by Default you can change if Yes is applicable.{System.Environment.NewLine}Do you want to continue to Fill Data?", "Fill HSN Summary from GSTR-1", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    List<string> FilingPeriodList = null;
                    ObservableCollection<EvviTo.Core.Gstr1.HsnSummary> DataSourceGstr1HsnSummary = new ObservableCollection<Core.Gstr1.HsnSummary>();
                    // Builds the twelve filing periods of the year as month plus year, April to
                    // December from the first year and January to March from the second. For
                    // example, FY "2023-2024" gives "042023" up to "122023", then "012024" up to
                    // "032024".
                    FilingPeriodList = new string[] {"04"+FY.Substring(0,4),
                        "05"+FY.Substring(0,4),
                        "06"+FY.Substring(0,4),
                        "07"+FY.Substring(0,4),
                        "08"+FY.Substring(0,4),
                        "09"+FY.Substring(0,4),
                        "10"+FY.Substring(0,4),
                        "11"+FY.Substring(0,4),
                        "12"+FY.Substring(0,4),
                        "01"+FY.Substring(5,4),
                        "02"+FY.Substring(5,4),
                        "03"+FY.Substring(5,4)}.ToList();
                    ProgressPanel.inProgress = true;
                    ProgressPanel.progressText = "Please Wait...Fetching Data from GSTR-1...";
                    await Task.Delay(100);
                    // Only returns of this taxpayer in those periods, in "Download Data" view mode
                    // and with a FormName other than "GSTR1A", are read.
                    var lstGstr1 = await Gstr1DBContext.dbGstr1.Where(x => x.ClientId == TaxPayerID && (FilingPeriodList.Contains(x.FilingPeriod)) && x.ViewMode == "Download Data" 
                    && x.FormName!="GSTR1A").ToListAsync();
                    if (lstGstr1 != null && lstGstr1.Count() > 0)
                    {

                        foreach (var item in lstGstr1)
                        {
                            ProgressPanel.progressText = $"Please Wait...Fetching HSN Data from GSTR-1 for {item.FilingPeriod}...";
                            await Task.Delay(20);
                            // The HSN rows are loaded return by return and gathered into one list
                            // for the whole year, so rows from different months with the same key
                            // fall into the same group below.
                            var gstr1HsnSum = await Gstr1DBContext.dbGstr1HsnSum.Where(x => x.Gstr1Id == item.Gstr1Id).ToListAsync();
                            if(gstr1HsnSum!=null && gstr1HsnSum.Count()>0)
                            {
                                foreach(var gstr1hsn in gstr1HsnSum)
                                {
                                    DataSourceGstr1HsnSummary.Add(gstr1hsn);
                                   
                                }
                            }

                        }
                    }

                    ProgressPanel.progressText = "Please Wait...Filling Data from GSTR-1...";
                    await Task.Delay(100);

                    if (DataSourceGstr1HsnSummary != null && DataSourceGstr1HsnSummary.Count() > 0)
                    {
                        // Distinct on the anonymous type compares all three values, so each
                        // HsnSac, UnitOfMeasure and Rate combination becomes exactly one Table17
                        // row.
                        var uniquerecords = DataSourceGstr1HsnSummary.Select(x => new { x.HsnSac, x.UnitOfMeasure,x.Rate }).Distinct().ToList();
                        if (uniquerecords != null && uniquerecords.Count() > 0)
                        {
                            // When GSTR-1 has no HSN rows, this branch is never reached: the saved
                            // Table17 rows stay and no message is shown.
                            if (DataSource.Table17_HsnOutSupplySummary.Count() > 0)
                            {
                                DatabaseContext.dbGstr9Table17.RemoveRange(DataSource.Table17_HsnOutSupplySummary);
                                DatabaseContext.SaveChanges();
                            }
                            // The new collection is filled with entities that are not added to
                            // DatabaseContext here.
                            DataSource.Table17_HsnOutSupplySummary = new ObservableCollection<Table17HsnOutSupplySummary>();
                            foreach (var item in uniquerecords)
                            {
                                // Groups with an empty HsnSac are skipped completely, although
                                // their amounts remain in the source list.
                                if (!String.IsNullOrEmpty(item.HsnSac))
                                {
                                    Table17HsnOutSupplySummary hsnSum = new Table17HsnOutSupplySummary();
                                    hsnSum.Gstr9Id = DataSource.Gstr9Id;
                                    hsnSum.HsnSac = item?.HsnSac ?? "";
                                    // Codes starting with "99" still get a row, but their
                                    // UnitOfMeasure and Quantity are left unset.
                                    if (!String.IsNullOrEmpty(hsnSum.HsnSac) && !hsnSum.HsnSac.StartsWith("99"))
                                    {
                                        hsnSum.UnitOfMeasure = item?.UnitOfMeasure ?? "";
                                        // Quantity is summed over HsnSac, UnitOfMeasure and Rate,
                                        // like the amounts below. For example, 10 units at 5 and 4
                                        // units at 12 give Quantity 10 and 4 on the two rows.
                                        hsnSum.Quantity= DataSourceGstr1HsnSummary.Where(x => x.HsnSac == item.HsnSac
                                        && x.UnitOfMeasure == item.UnitOfMeasure && x.Rate == item.Rate).Sum(x => x.Quantity) ?? 0;
                                    }
                                    // Rate comes from the group key, so every row with the same
                                    // HsnSac and UnitOfMeasure but a different rate lands in its
                                    // own Table17 row.
                                    hsnSum.Rate = item?.Rate ?? 0;
                                    // Each amount is summed over the same three-part key. For
                                    // example, two monthly rows for one HSN at rate 18 with
                                    // TaxableValue 500 and 700 give 1200.
                                    hsnSum.TaxableValue= DataSourceGstr1HsnSummary.Where(x => x.HsnSac == item.HsnSac
                                       && x.UnitOfMeasure == item.UnitOfMeasure && x.Rate == item.Rate).Sum(x => x.TaxableValue) ?? 0;
                                    hsnSum.Igst= DataSourceGstr1HsnSummary.Where(x => x.HsnSac == item.HsnSac
                                       && x.UnitOfMeasure == item.UnitOfMeasure && x.Rate == item.Rate).Sum(x => x.IGSTAmt) ?? 0;
                                    hsnSum.Cgst = DataSourceGstr1HsnSummary.Where(x => x.HsnSac == item.HsnSac
                                       && x.UnitOfMeasure == item.UnitOfMeasure && x.Rate == item.Rate).Sum(x => x.CGSTAmt) ?? 0;
                                    hsnSum.Sgst = DataSourceGstr1HsnSummary.Where(x => x.HsnSac == item.HsnSac
                                      && x.UnitOfMeasure == item.UnitOfMeasure && x.Rate == item.Rate).Sum(x => x.SGSTAmt) ?? 0;
                                    hsnSum.Cess = DataSourceGstr1HsnSummary.Where(x => x.HsnSac == item.HsnSac
                                       && x.UnitOfMeasure == item.UnitOfMeasure && x.Rate == item.Rate).Sum(x => x.InvCessAmt) ?? 0;
                                    // Every filled row starts as "N" for concession, and the user
                                    // must change it where it applies.
                                    hsnSum.IsConcesstional = "N";
                                    // Uses the same formulas as the Excel import, applied to the
                                    // summed values. For example, a summed TaxableValue of 1200 at
                                    // rate 18 gives ActualTax 216.
                                    hsnSum.ActualTax = Math.Round(((hsnSum.TaxableValue ?? 0) * ((hsnSum.Rate ?? 0) / 100)), 2);
                                    hsnSum.TotalTax = Math.Round(((hsnSum.Igst ?? 0) + (hsnSum.Cgst ?? 0) + (hsnSum.Sgst ?? 0)), 2);
                                    DataSource.Table17_HsnOutSupplySummary.Add(hsnSum);

                                }
                               

                            }
                           

                            // Shown only when at least one distinct group exists, even if every
                            // group was skipped for an empty HsnSac.
                            MessageBox.Show("Data Filled from GSTR-1 Successfully");
                        }
                    }


                }

            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);

            }
            // Also reached when the user answers No, and after a logged error.
            ProgressPanel.inProgress = false;

        }

        /// <summary>
        /// Runs the Table17 merge. Any exception it throws is discarded here, with no message, no
        /// log entry and no change to ProgressPanel.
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
        /// Runs the Table18 merge with the same silent handling of exceptions as the Table17 merge
        /// handler.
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
