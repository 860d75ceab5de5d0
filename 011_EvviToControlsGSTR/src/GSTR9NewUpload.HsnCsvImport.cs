/*
 * Manages the GSTR-9 HSN summary grids for outward supplies (table 17) and inward supplies (table
 * 18). When a grid row validates, a row not yet stored is inserted and the table is reloaded. A
 * chosen CSV file can replace a table's rows, and table 17 rows that share key fields can be
 * merged into summed rows. DataSource holds the return's Gstr9Id and the two bound collections,
 * and DatabaseContext writes to the database. An import reads the whole file first, then deletes
 * the stored rows and saves, then assigns the new collection.
 */
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Windows;
using EvviTo.Core;
namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9NewUpload.xaml
    /// </summary>
    public partial class GSTR9NewUpload : Controls.ApiUCBase
    {
        #region DataGrid Events
        /// <summary>
        /// Marks the form as changed. A row whose Id is still 0 is then linked to the current
        /// return, inserted and saved, and the table's collection is rebuilt from the database.
        /// Rows with a nonzero Id skip the insert branch here.
        /// </summary>
        private async void Table17_RowValidated(object sender, RowValidatedEventArgs e)
        {
            // The flag is set before the try, so it stays raised even when the save below fails.
            IsFormDataChanged = true;
            try
            {
                SfDataGrid sfGrid = (SfDataGrid)sender;
                var itmSource = sfGrid.ItemsSource;
                Gstr9.Table17HsnOutSupplySummary record = e.RowData as Gstr9.Table17HsnOutSupplySummary;
                // An Id of 0 marks a row that has not been inserted yet.
                if (record.Id == 0)
                {
                    record.Gstr9Id = DataSource.Gstr9Id;
                    // Marking the entry as Added makes the following SaveChangesAsync issue an
                    // insert for this row.
                    DatabaseContext.Entry(record).State = EntityState.Added;
                    await DatabaseContext.SaveChangesAsync();
                    // Replacing the whole collection rebinds the grid to the rows read back for
                    // this Gstr9Id, including the one just inserted.
                    DataSource.Table17_HsnOutSupplySummary = new System.Collections.ObjectModel.ObservableCollection<Gstr9.Table17HsnOutSupplySummary>(DatabaseContext.dbGstr9Table17.Where(x => x.Gstr9Id == DataSource.Gstr9Id).ToList());
                }
            }
            catch (Exception ex)
            {
                // Failures in the insert or the reload are logged here, so they never leave the
                // async void handler.
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Same flow as Table17_RowValidated, applied to the table 18 rows and the dbGstr9Table18
        /// set.
        /// </summary>
        private async void Table18_RowValidated(object sender, RowValidatedEventArgs e)
        {
            IsFormDataChanged = true;
            try
            {
                SfDataGrid sfGrid = (SfDataGrid)sender;
                var itmSource = sfGrid.ItemsSource;
                Gstr9.Table18HsnInSupplySummary record = e.RowData as Gstr9.Table18HsnInSupplySummary;
                if (record.Id == 0)
                {
                    record.Gstr9Id = DataSource.Gstr9Id;
                    DatabaseContext.Entry(record).State = EntityState.Added;
                    await DatabaseContext.SaveChangesAsync();
                    DataSource.Table18_HsnInSupplySummary = new System.Collections.ObjectModel.ObservableCollection<Gstr9.Table18HsnInSupplySummary>(DatabaseContext.dbGstr9Table18.Where(x => x.Gstr9Id == DataSource.Gstr9Id).ToList());
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        #endregion
        #region Buttonsss Column 17
        /// <summary>
        /// Opens the template workbook through the shell. Any failure to start it is ignored.
        /// </summary>
        private void btnDownloadTemplate17_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("https://products.example/Temp/GSTR-9%20HSN%20Inward%20and%20OutWard.xlsx");
            }
            catch (System.Exception) { }
        }
        /// <summary>
        /// Replaces the table 17 rows with rows read from a CSV file. Columns in order are HSN/SAC,
        /// description, unit, quantity, taxable value, concessional flag, rate, IGST, CGST, SGST
        /// and cess. Missing trailing columns leave those fields unset.
        /// </summary>
        private void btnImportHsnCsvTable17_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Import is refused when the status text contains "Return Filed". A null status is
                // treated as not filed.
                if (ReturnStatus?.Contains("Return Filed") ?? false)
                {
                    MessageBox.Show("This action not allowed as your Return Status is " + ReturnStatus ?? "");
                    return;
                }
                System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog() { Filter = "Excel Csv File(*.csv) | *.csv", Title = "Select CSV File For Import" };
                // Only Cancel stops here. Any other dialog result goes on to read the chosen file.
                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                    return;
                int iRow = 0;
                // Rows are read into a new collection first. Existing rows are deleted and
                // committed only after the whole file has been read, so a parse error keeps them.
                var importedRows = new System.Collections.ObjectModel.ObservableCollection<Gstr9.Table17HsnOutSupplySummary>();
                // This becomes true only when a data line with an empty first column stops the
                // read. If the file simply ends, the rows are still applied but no success message
                // is shown.
                bool endReached = false;
                using (var sr = new StreamReader(openFileDialog.FileName))
                {
                    while (!sr.EndOfStream)
                    {
                        string record = sr.ReadLine();
                        if (iRow > 0)
                        {
                            // Fields are split on every comma. A blank line gives a single empty
                            // column and ends the import.
                            var columns = record.Split(',');
                            // An empty HSN/SAC column works as an end marker, and no lines after
                            // it are read.
                            if (string.IsNullOrEmpty(columns[0]))
                            {
                                endReached = true;
                                break;
                            }
                            Gstr9.Table17HsnOutSupplySummary hsn = new Gstr9.Table17HsnOutSupplySummary()
                            {
                                Gstr9Id = DataSource.Gstr9Id,
                                HsnSac = columns[0].Trim()
                            };
                            if (columns.Length > 1) hsn.Description = columns[1].Trim();
                            // Only the text before the first hyphen is kept, so "KGS-KILOGRAMS"
                            // gives "KGS". A value without a hyphen leaves the unit unset.
                            if (columns.Length > 2 && columns[2].Contains("-")) hsn.UnitOfMeasure = columns[2].Split('-')[0];
                            if (columns.Length > 3 && !string.IsNullOrEmpty(columns[3])) hsn.Quantity = Convert.ToDouble(columns[3]);
                            if (columns.Length > 4 && !string.IsNullOrEmpty(columns[4])) hsn.TaxableValue = Convert.ToDouble(columns[4].Replace(",", ""));
                            // Only the first character is kept. An empty column leaves it unset.
                            if (columns.Length > 5 && !string.IsNullOrEmpty(columns[5])) hsn.IsConcesstional = columns[5].Substring(0, 1);
                            // The percent sign is stripped, so "18%" gives 18.
                            if (columns.Length > 6 && !string.IsNullOrEmpty(columns[6])) hsn.Rate = Convert.ToDouble(columns[6].Replace("%", "")); //Rate
                            if (columns.Length > 7 && !string.IsNullOrEmpty(columns[7])) hsn.Igst = Convert.ToDouble(columns[7].Replace(",", ""));
                            if (columns.Length > 8 && !string.IsNullOrEmpty(columns[8])) hsn.Cgst = Convert.ToDouble(columns[8].Replace(",", ""));
                            if (columns.Length > 9 && !string.IsNullOrEmpty(columns[9])) hsn.Sgst = Convert.ToDouble(columns[9].Replace(",", ""));
                            if (columns.Length > 10 && !string.IsNullOrEmpty(columns[10])) hsn.Cess = Convert.ToDouble(columns[10].Replace(",", ""));
                            // Missing values count as 0. For example, a taxable value of 1000 at
                            // rate 18 gives 1000 × 0.18 = 180.00.
                            hsn.ActualTax = Math.Round((hsn.TaxableValue ?? 0) * ((hsn.Rate ?? 0) / 100), 2);
                            // Cess is not part of this total. For example, IGST 0 plus CGST 90
                            // plus SGST 90 gives 180.00.
                            hsn.TotalTax = Math.Round((hsn.Igst ?? 0) + (hsn.Cgst ?? 0) + (hsn.Sgst ?? 0), 2);
                            importedRows.Add(hsn);
                        }
                        iRow++;
                    }
                }
                // Stored rows are removed and committed only after the whole file has parsed. The
                // imported rows are then just assigned to DataSource, and no insert for them is
                // issued in this method.
                if (DataSource.Table17_HsnOutSupplySummary.Count() > 0)
                {
                    DatabaseContext.dbGstr9Table17.RemoveRange(DataSource.Table17_HsnOutSupplySummary);
                    DatabaseContext.SaveChanges();
                }
                DataSource.Table17_HsnOutSupplySummary = importedRows;
                // The success message appears only when the end marker was met. Returning here
                // skips the blnFormLoad reset below.
                if (endReached)
                {
                    MessageBox.Show("File Imported Successfully");
                    return;
                }

            }
            catch (Exception ex)
            {
                // Errors raised while reading, parsing or deleting are all logged here.
                Logger.DBError(ex, ProgressPanel);
            }
            // Reached after a logged error or when the file ended without a marker. The early
            // returns above skip it.
            blnFormLoad = false;
        }
        /// <summary>
        /// Collapses table 17 rows that share the same flag, HSN/SAC, rate, unit, concessional flag
        /// and description into one row each, with summed quantities and amounts. The stored rows
        /// are deleted first and the merged rows are put into a fresh collection.
        /// </summary>
        private void MergeTable17Data()
        {
            try
            {
                // This snapshot is needed because the bound collection is deleted and replaced
                // below, while the sums still have to read the old rows.
                List<Gstr9.Table17HsnOutSupplySummary> dt = new List<Gstr9.Table17HsnOutSupplySummary>();
                foreach (Gstr9.Table17HsnOutSupplySummary row in DataSource.Table17_HsnOutSupplySummary)
                {
                    dt.Add(row);
                }
                if (DataSource.Table17_HsnOutSupplySummary.Count() > 0)
                {
                    DatabaseContext.dbGstr9Table17.RemoveRange(DataSource.Table17_HsnOutSupplySummary);
                    DatabaseContext.SaveChanges();
                }
                DataSource.Table17_HsnOutSupplySummary = new System.Collections.ObjectModel.ObservableCollection<Gstr9.Table17HsnOutSupplySummary>();
                // Distinct compares all six fields by value, so rows differing only in Description
                // or UnitOfMeasure stay as separate groups. The sums below match on the same six
                // fields, so each group gets only its own totals.
                foreach (var item in dt.Select(x => new { x.ActionFlag, x.HsnSac, x.Rate, x.UnitOfMeasure, x.IsConcesstional, x.Description }).Distinct())
                {
                    var newRow = new Gstr9.Table17HsnOutSupplySummary();
                    {
                        // Id 0 marks each merged row as new, just as the row-validated handlers
                        // expect.
                        newRow.Id = 0;
                        newRow.Gstr9Id = DataSource.Gstr9Id;
                        newRow.ActionFlag = item.ActionFlag;
                        newRow.HsnSac = item.HsnSac;
                        newRow.Description = item.Description;
                        // Sum over nullable doubles skips nulls and gives 0 when every value is
                        // null. For example, two matching rows with actual tax 90 and 126 give
                        // 216.
                        newRow.ActualTax = dt.Where(x => x.IsConcesstional == item.IsConcesstional && x.HsnSac == item.HsnSac && x.ActionFlag == item.ActionFlag && x.Rate == item.Rate && x.Description == item.Description && x.UnitOfMeasure == item.UnitOfMeasure).Sum(x => x.ActualTax);
                        newRow.Cess = dt.Where(x => x.IsConcesstional == item.IsConcesstional && x.HsnSac == item.HsnSac && x.ActionFlag == item.ActionFlag && x.Rate == item.Rate && x.Description == item.Description && x.UnitOfMeasure == item.UnitOfMeasure).Sum(x => x.Cess);
                        newRow.Cgst = dt.Where(x => x.IsConcesstional == item.IsConcesstional && x.HsnSac == item.HsnSac && x.ActionFlag == item.ActionFlag && x.Rate == item.Rate && x.Description == item.Description && x.UnitOfMeasure == item.UnitOfMeasure).Sum(x => x.Cgst);
                        newRow.Igst = dt.Where(x => x.IsConcesstional == item.IsConcesstional && x.HsnSac == item.HsnSac && x.ActionFlag == item.ActionFlag && x.Rate == item.Rate && x.Description == item.Description && x.UnitOfMeasure == item.UnitOfMeasure).Sum(x => x.Igst);
                        newRow.Sgst = dt.Where(x => x.IsConcesstional == item.IsConcesstional && x.HsnSac == item.HsnSac && x.ActionFlag == item.ActionFlag && x.Rate == item.Rate && x.Description == item.Description && x.UnitOfMeasure == item.UnitOfMeasure).Sum(x => x.Sgst);
                        newRow.TaxableValue = dt.Where(x => x.IsConcesstional == item.IsConcesstional && x.HsnSac == item.HsnSac && x.ActionFlag == item.ActionFlag && x.Rate == item.Rate && x.Description == item.Description && x.UnitOfMeasure == item.UnitOfMeasure).Sum(x => x.TaxableValue);
                        newRow.TotalTax = dt.Where(x => x.IsConcesstional == item.IsConcesstional && x.HsnSac == item.HsnSac && x.ActionFlag == item.ActionFlag && x.Rate == item.Rate && x.Description == item.Description && x.UnitOfMeasure == item.UnitOfMeasure).Sum(x => x.TotalTax);
                        newRow.UnitOfMeasure = item.UnitOfMeasure;
                        newRow.IsConcesstional = item.IsConcesstional;
                        newRow.Quantity = dt.Where(x => x.IsConcesstional == item.IsConcesstional && x.HsnSac == item.HsnSac && x.ActionFlag == item.ActionFlag && x.Rate == item.Rate && x.Description == item.Description && x.UnitOfMeasure == item.UnitOfMeasure).Sum(x => x.Quantity);
                        newRow.Rate = item.Rate;
                    }
                    DataSource.Table17_HsnOutSupplySummary.Add(newRow);
                }
                // Commits the context after the merged rows have been added to the collection.
                DatabaseContext.SaveChanges();
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        #endregion
        #region Buttonsss Column 18
        /// <summary>
        /// Same as the table 17 button: opens the shared template workbook through the shell and
        /// ignores failures.
        /// </summary>
        private void btnDownloadTemplate18_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("https://products.example/Temp/GSTR-9%20HSN%20Inward%20and%20OutWard.xlsx");
            }
            catch (System.Exception) { }
        }

        /// <summary>
        /// Same import flow as table 17, writing into the table 18 collection and the
        /// dbGstr9Table18 set.
        /// </summary>
        private void btnImportHsnCsvTable18_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (ReturnStatus?.Contains("Return Filed") ?? false)
                {
                    MessageBox.Show("This action not allowed as your Return Status is " + ReturnStatus ?? "");
                    return;
                }
                System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog() { Filter = "Excel Csv File(*.csv) | *.csv", Title = "Select CSV File For Import" };
                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                    return;
                int iRow = 0;
                // Rows are read into a new collection first. Existing rows are deleted and
                // committed only after the whole file has been read, so a parse error keeps them.
                var importedRows = new System.Collections.ObjectModel.ObservableCollection<Gstr9.Table18HsnInSupplySummary>();
                bool endReached = false;
                using (var sr = new StreamReader(openFileDialog.FileName))
                {
                    while (!sr.EndOfStream)
                    {
                        string record = sr.ReadLine();
                        if (iRow > 0)
                        {
                            var columns = record.Split(',');
                            if (string.IsNullOrEmpty(columns[0]))
                            {
                                endReached = true;
                                break;
                            }
                            // Unlike table 17, the HSN/SAC text is stored without trimming, so
                            // surrounding spaces are kept.
                            Gstr9.Table18HsnInSupplySummary hsn = new Gstr9.Table18HsnInSupplySummary()
                            {
                                Gstr9Id = DataSource.Gstr9Id,
                                HsnSac = columns[0]
                            };
                            if (columns.Length > 1) hsn.Description = columns[1].Trim();
                            if (columns.Length > 2 && columns[2].Contains("-")) hsn.UnitOfMeasure = columns[2].Split('-')[0];
                            if (columns.Length > 3 && !string.IsNullOrEmpty(columns[3])) hsn.Quantity = Convert.ToDouble(columns[3]);
                            if (columns.Length > 4 && !string.IsNullOrEmpty(columns[4])) hsn.TaxableValue = Convert.ToDouble(columns[4].Replace(",", ""));
                            // Only the first character is kept. An empty column leaves it unset.
                            if (columns.Length > 5 && !string.IsNullOrEmpty(columns[5])) hsn.IsConcesstional = columns[5].Substring(0, 1);
                            if (columns.Length > 6 && !string.IsNullOrEmpty(columns[6])) hsn.Rate = Convert.ToDouble(columns[6].Replace("%", "")); //Rate
                            if (columns.Length > 7 && !string.IsNullOrEmpty(columns[7])) hsn.Igst = Convert.ToDouble(columns[7].Replace(",", ""));
                            if (columns.Length > 8 && !string.IsNullOrEmpty(columns[8])) hsn.Cgst = Convert.ToDouble(columns[8].Replace(",", ""));
                            if (columns.Length > 9 && !string.IsNullOrEmpty(columns[9])) hsn.Sgst = Convert.ToDouble(columns[9].Replace(",", ""));
                            if (columns.Length > 10 && !string.IsNullOrEmpty(columns[10])) hsn.Cess = Convert.ToDouble(columns[10].Replace(",", ""));
                            hsn.ActualTax = Math.Round((hsn.TaxableValue ?? 0) * ((hsn.Rate ?? 0) / 100), 2);
                            hsn.TotalTax = Math.Round((hsn.Igst ?? 0) + (hsn.Cgst ?? 0) + (hsn.Sgst ?? 0), 2);

                            importedRows.Add(hsn);
                        }
                        iRow++;
                    }
                }
                // As in the table 17 import, stored rows are deleted only after the file has
                // parsed without an exception.
                if (DataSource.Table18_HsnInSupplySummary.Count() > 0)
                {
                    DatabaseContext.dbGstr9Table18.RemoveRange(DataSource.Table18_HsnInSupplySummary);
                    DatabaseContext.SaveChanges();
                }
                DataSource.Table18_HsnInSupplySummary = importedRows;
                // The success message and the early return depend on the end marker, exactly as
                // for table 17.
                if (endReached)
                {
                    MessageBox.Show("File Imported Successfully");
                    return;
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            blnFormLoad = false;
        }
        #endregion

        /// <summary>
        /// Opens the rules forms document through the shell. Unlike the template buttons, any
        /// failure is logged.
        /// </summary>
        private void btnViewFormsAsPerRule_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("http://www.cbic.gov.in/resources//htdocs-cbec/gst/14.11.2019_CGST%20Rules,%202017_(Part-B_Forms).pdf"));
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
    }
}
