/*
 * Handles the two HSN summary tables (17, outward; 18, inward under reverse charge) of the GSTR-9
 * upload screen. It saves rows as the user finishes them in the grid, imports rows from a CSV
 * file, merges table 17 rows that share the same key, and opens a template and a forms document in
 * the browser. Both CSV handlers use SplitCsvLine and the same steps: refuse once the return is
 * filed, parse the whole file into a new collection, delete the bound rows and commit, then swap
 * in the new collection. All work goes through the shared DatabaseContext and DataSource.
 */
using GenerateUDIN;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9Upload.xaml
    /// </summary>
    public partial class GSTR9Upload : ApiUCBase
    {
        #region Table 17: HSN-wise summary of outward supplies
        /// <summary>
        /// Runs after the user commits a grid row in table 17. An Id of 0 marks a row not yet
        /// stored. Such a row is linked to the current return, inserted and saved, and then the
        /// table is reloaded from the database so the grid shows the stored row with its new Id.
        /// Rows that already have an Id are not saved here; the handler only flags the form as
        /// changed.
        /// </summary>
        private async void Table17_RowValidated(object sender, RowValidatedEventArgs e)
        {
            // Set before the try so the form counts as changed even if the save below fails.
            IsFormDataChanged = true;
            try
            {
                var grdSalesData = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)sender).ItemsSource;
                Gstr9.Table17HsnOutSupplySummary row = e.RowData as Gstr9.Table17HsnOutSupplySummary;

                if (row.Id == 0)
                {
                    row.Gstr9Id = DataSource.Gstr9Id;
                    this.DatabaseContext.Entry(row).State = EntityState.Added;
                    await this.DatabaseContext.SaveChangesAsync();

                    // Replaces the collection rather than patching it, so the grid rebinds to
                    // exactly what the database holds for this return.
                    DataSource.Table17_HsnOutSupplySummary = new ObservableCollection<Gstr9.Table17HsnOutSupplySummary>(DatabaseContext.dbGstr9Table17.Where(x => x.Gstr9Id == DataSource.Gstr9Id).ToList());
                }
            }
            catch (Exception ex)
            {
                // Save errors are logged and shown through the progress panel instead of reaching
                // the grid.
                Logger.DBError(ex, ProgressPanel);
            }
        }
        #endregion

        #region Table 18: HSN-wise summary of inward supplies which are liable to reverse charge
        /// <summary>
        /// Same flow as the table 17 handler, for table 18 rows: a row with Id 0 is inserted and
        /// saved, then the whole table is reloaded for the current return.
        /// </summary>
        private async void Table18_RowValidated(object sender, RowValidatedEventArgs e)
        {
            IsFormDataChanged = true;
            try
            {
                var grdSalesData = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)sender).ItemsSource;
                Gstr9.Table18HsnInSupplySummary row = e.RowData as Gstr9.Table18HsnInSupplySummary;

                if (row.Id == 0)
                {
                    row.Gstr9Id = DataSource.Gstr9Id;
                    this.DatabaseContext.Entry(row).State = EntityState.Added;
                    await this.DatabaseContext.SaveChangesAsync();

                    // The reload brings in the Id the database just gave the new row.
                    DataSource.Table18_HsnInSupplySummary = new ObservableCollection<Gstr9.Table18HsnInSupplySummary>(DatabaseContext.dbGstr9Table18.Where(x => x.Gstr9Id == DataSource.Gstr9Id).ToList());
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        #endregion

        #region Table 17: HSN Button Events
        /// <summary>
        /// Opens the HSN import template in the default browser. Any failure to start it is ignored
        /// without a message.
        /// </summary>
        private void btnDownloadTemplate17_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("https://downloads.example/Temp/GSTR-9%20HSN%20Inward%20and%20OutWard.xlsx");
            }
            catch { }
        }

        /// <summary>
        /// Replaces every table 17 row with rows read from a chosen CSV file. The first line is a
        /// header. Each later line becomes one row until a line whose first field is empty. Columns
        /// in order: HSN/SAC, description, unit, quantity, taxable value, concessional flag, rate,
        /// IGST, CGST, SGST, cess.
        /// </summary>
        private void btnImportHsnCsvTable17_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Import is refused when the status text contains "Return Filed". A null status
                // lets the import go on.
                if (ReturnStatus != null && ReturnStatus.Contains("Return Filed"))
                {
                    MessageBox.Show("This action not allowed as your Return Status is " + ReturnStatus);
                    return;
                }
                System.Windows.Forms.OpenFileDialog fileDialog = new System.Windows.Forms.OpenFileDialog();
                fileDialog.Filter = "Excel Csv File(*.csv) | *.csv";
                fileDialog.Title = "Select CSV File For Import";
                fileDialog.RestoreDirectory = true;
                // Only Cancel stops here; any other dialog result goes on to read the file.
                if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                    return;
                int lineCount = 0;

                // Rows are read into a new collection first. Existing rows are deleted and
                // committed only after the whole file has been read.
                var importedRows = new ObservableCollection<Gstr9.Table17HsnOutSupplySummary>();
                bool endReached = false;

                using (StreamReader reader = new StreamReader(fileDialog.FileName))
                {
                    while (!reader.EndOfStream)
                    {
                        String inputLine = reader.ReadLine();
                        if (lineCount > 0)
                        {
                            // Quoted fields may hold commas. An empty line yields one empty field,
                            // so it ends the import at the check below.
                            String[] values = SplitCsvLine(inputLine);

                            // The first row whose HSN field is empty ends reading. Any lines after
                            // it are ignored, and endReached later decides whether the success
                            // message is shown.
                            if (string.IsNullOrEmpty(values[0]))
                            {
                                endReached = true;
                                break;
                            }

                            Gstr9.Table17HsnOutSupplySummary objOutSupply = new Gstr9.Table17HsnOutSupplySummary();
                            objOutSupply.Gstr9Id = DataSource.Gstr9Id;

                            objOutSupply.HsnSac = values[0].Trim();
                            if (values.Length > 1)
                                objOutSupply.Description = values[1].Trim();
                            // The unit is the text before the first dash, so "KGS-KILOGRAMS" gives
                            // "KGS". A unit without a dash is left unset. HSN codes starting with
                            // "99" never get a unit or quantity.
                            if (values.Length > 2 && values[2].Contains("-") && !string.IsNullOrEmpty(objOutSupply.HsnSac) && !objOutSupply.HsnSac.StartsWith("99"))
                                objOutSupply.UnitOfMeasure = values[2].Split('-')[0];
                            // Quantity is converted as it stands, without removing thousands
                            // separators. Text that cannot be parsed throws and aborts the import
                            // before any old rows are deleted.
                            if (values.Length > 3 && !string.IsNullOrEmpty(values[3]) && !string.IsNullOrEmpty(objOutSupply.HsnSac) && !objOutSupply.HsnSac.StartsWith("99"))
                                objOutSupply.Quantity = Convert.ToDouble(values[3]);
                            // Thousands separators are removed first, so "1,250.50" becomes
                            // 1250.5. The same holds for the tax columns below.
                            if (values.Length > 4 && !string.IsNullOrEmpty(values[4]))
                                objOutSupply.TaxableValue = Convert.ToDouble(values[4].Replace(",", ""));
                            // Only the first character is kept. An empty field is left unset.
                            if (values.Length > 5 && !string.IsNullOrEmpty(values[5]))
                                objOutSupply.IsConcesstional = values[5].Substring(0, 1);
                            // A trailing percent sign is removed, so "18%" becomes 18.
                            if (values.Length > 6 && !string.IsNullOrEmpty(values[6]))
                                objOutSupply.Rate = Convert.ToDouble(values[6].Replace("%", ""));
                            if (values.Length > 7 && !string.IsNullOrEmpty(values[7]))
                                objOutSupply.Igst = Convert.ToDouble(values[7].Replace(",", ""));
                            if (values.Length > 8 && !string.IsNullOrEmpty(values[8]))
                                objOutSupply.Cgst = Convert.ToDouble(values[8].Replace(",", ""));
                            if (values.Length > 9 && !string.IsNullOrEmpty(values[9]))
                                objOutSupply.Sgst = Convert.ToDouble(values[9].Replace(",", ""));
                            if (values.Length > 10 && !string.IsNullOrEmpty(values[10]))
                                objOutSupply.Cess = Convert.ToDouble(values[10].Replace(",", ""));

                            // Tax is worked out from value and rate, with missing values taken as
                            // 0. Example: taxable 1000 at rate 18 gives 1000 × 0.18 = 180.00.
                            objOutSupply.ActualTax = Math.Round((objOutSupply.TaxableValue ?? 0) * ((objOutSupply.Rate ?? 0) / 100), 2);
                            // TotalTax adds only IGST, CGST and SGST; cess is not part of it.
                            // Example: IGST 0, CGST 90, SGST 90 gives 180.
                            objOutSupply.TotalTax = Math.Round((objOutSupply.Igst ?? 0) + (objOutSupply.Cgst ?? 0) + (objOutSupply.Sgst ?? 0), 2);
                            importedRows.Add(objOutSupply);
                        }
                        lineCount += 1;
                    }
                }

                // Reached only after the whole file has parsed, so a bad value anywhere leaves the
                // existing rows untouched. The delete is committed at once.
                if (DataSource.Table17_HsnOutSupplySummary.Count() > 0)
                {
                    this.DatabaseContext.dbGstr9Table17.RemoveRange(DataSource.Table17_HsnOutSupplySummary);
                    this.DatabaseContext.SaveChanges();
                }
                // The grid is rebound to the parsed rows, and each one carries the current
                // return's Id.
                DataSource.Table17_HsnOutSupplySummary = importedRows;
                // The success message and early return happen only when reading stopped at a row
                // with an empty first field. A file that runs to its end without such a row falls
                // through without a message.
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
            // Reached after an error, or when the file ended without a blank HSN row.
            blnFormLoad = false;
        }

        /// <summary>
        /// Collapses table 17 rows that share action flag, HSN, rate, unit and concessional flag
        /// into one row per group. The row's amounts and quantity are summed, and the description
        /// comes from the group's first row. Example: two rows for HSN 1001 at rate 5, with taxable
        /// values 100 and 200, become one row with taxable value 300.
        /// </summary>
        private void MergeTable17Data()
        {
            try
            {
                // The rows are copied out first because the bound collection is replaced below,
                // and the copy is the only source for grouping.
                var lstOutward = new List<Gstr9.Table17HsnOutSupplySummary>();

                foreach (var op in DataSource.Table17_HsnOutSupplySummary)
                    lstOutward.Add(op);

                if (DataSource.Table17_HsnOutSupplySummary.Count() > 0)
                {
                    // Marks the old rows for deletion only. The commit happens with the single
                    // SaveChanges at the end.
                    this.DatabaseContext.dbGstr9Table17.RemoveRange(DataSource.Table17_HsnOutSupplySummary);
                }
                DataSource.Table17_HsnOutSupplySummary = new ObservableCollection<Gstr9.Table17HsnOutSupplySummary>();

                // Distinct on the anonymous type compares all five properties by value, so each
                // unique combination is visited once.
                foreach (var item in lstOutward.Select(x => new { x.ActionFlag, x.HsnSac, x.Rate, x.UnitOfMeasure, x.IsConcesstional }).Distinct())
                {
                    Gstr9.Table17HsnOutSupplySummary obj = new Gstr9.Table17HsnOutSupplySummary();
                    // Id 0 marks each merged row as a new row, the state the RowValidated handlers
                    // check for.
                    obj.Id = 0;
                    obj.Gstr9Id = DataSource.Gstr9Id;
                    obj.ActionFlag = item.ActionFlag;
                    obj.HsnSac = item.HsnSac;
                    obj.Description = lstOutward.First(x => x.ActionFlag == item.ActionFlag && x.HsnSac == item.HsnSac && x.Rate == item.Rate && x.UnitOfMeasure == item.UnitOfMeasure && x.IsConcesstional == item.IsConcesstional).Description;

                    obj.ActualTax = lstOutward.Where(x => x.ActionFlag == item.ActionFlag && x.HsnSac == item.HsnSac && x.Rate == item.Rate && x.UnitOfMeasure == item.UnitOfMeasure && x.IsConcesstional == item.IsConcesstional).Sum(x => x.ActualTax);
                    obj.Cess = lstOutward.Where(x => x.ActionFlag == item.ActionFlag && x.HsnSac == item.HsnSac && x.Rate == item.Rate && x.UnitOfMeasure == item.UnitOfMeasure && x.IsConcesstional == item.IsConcesstional).Sum(x => x.Cess);
                    obj.Cgst = lstOutward.Where(x => x.ActionFlag == item.ActionFlag && x.HsnSac == item.HsnSac && x.Rate == item.Rate && x.UnitOfMeasure == item.UnitOfMeasure && x.IsConcesstional == item.IsConcesstional).Sum(x => x.Cgst);
                    obj.Igst = lstOutward.Where(x => x.ActionFlag == item.ActionFlag && x.HsnSac == item.HsnSac && x.Rate == item.Rate && x.UnitOfMeasure == item.UnitOfMeasure && x.IsConcesstional == item.IsConcesstional).Sum(x => x.Igst);
                    obj.Sgst = lstOutward.Where(x => x.ActionFlag == item.ActionFlag && x.HsnSac == item.HsnSac && x.Rate == item.Rate && x.UnitOfMeasure == item.UnitOfMeasure && x.IsConcesstional == item.IsConcesstional).Sum(x => x.Sgst);
                    obj.TaxableValue = lstOutward.Where(x => x.ActionFlag == item.ActionFlag && x.HsnSac == item.HsnSac && x.Rate == item.Rate && x.UnitOfMeasure == item.UnitOfMeasure && x.IsConcesstional == item.IsConcesstional).Sum(x => x.TaxableValue);
                    obj.TotalTax = lstOutward.Where(x => x.ActionFlag == item.ActionFlag && x.HsnSac == item.HsnSac && x.Rate == item.Rate && x.UnitOfMeasure == item.UnitOfMeasure && x.IsConcesstional == item.IsConcesstional).Sum(x => x.TotalTax);
                    obj.UnitOfMeasure = item.UnitOfMeasure;
                    obj.IsConcesstional = item.IsConcesstional;
                    obj.Quantity = lstOutward.Where(x => x.ActionFlag == item.ActionFlag && x.HsnSac == item.HsnSac && x.Rate == item.Rate && x.UnitOfMeasure == item.UnitOfMeasure && x.IsConcesstional == item.IsConcesstional).Sum(x => x.Quantity);
                    obj.Rate = item.Rate;
                    DataSource.Table17_HsnOutSupplySummary.Add(obj);
                }
                // Commits the deletions marked above. If anything before this throws, nothing is
                // committed and the error is logged.
                this.DatabaseContext.SaveChanges();
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Splits one CSV line on commas, keeping commas that sit inside double quotes.
        /// </summary>
        private static String[] SplitCsvLine(String line)
        {
            // Splits one line into fields. Example: a,"1,000",b gives three fields: a, 1,000 and
            // b. A trailing comma yields a final empty field.
            var fields = new List<String>();
            var current = new System.Text.StringBuilder();
            bool inQuotes = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (c == '"')
                {
                    // Inside quotes, two double quotes in a row stand for one literal quote, so
                    // "say ""hi""" becomes say "hi". The extra increment skips the second quote.
                    if (inQuotes && i + 1 < line.Length && line[i + 1] == '"')
                    {
                        current.Append('"');
                        i++;
                    }
                    else
                        inQuotes = !inQuotes;
                }
                else if (c == ',' && !inQuotes)
                {
                    // Field text is kept untrimmed; callers trim where they need to.
                    fields.Add(current.ToString());
                    current.Clear();
                }
                else
                    current.Append(c);
            }
            // The last field has no comma after it, so it is added once the loop ends. The result
            // always has at least one element.
            fields.Add(current.ToString());
            return fields.ToArray();
        }
        #endregion

        #region Table 18: HSN Button Events
        /// <summary>
        /// Opens the same template as the table 17 button. Failures are ignored.
        /// </summary>
        private void btnDownloadTemplate18_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("https://downloads.example/Temp/GSTR-9%20HSN%20Inward%20and%20OutWard.xlsx");
            }
            catch { }
        }
        /// <summary>
        /// Table 18 counterpart of the table 17 import, with the same columns, header skip, stop on
        /// an empty HSN field, and delete-after-parse order.
        /// </summary>
        private void btnImportHsnCsvTable18_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Blocked once the status text contains "Return Filed", as for table 17.
                if (ReturnStatus != null && ReturnStatus.Contains("Return Filed"))
                {
                    MessageBox.Show("This action not allowed as your Return Status is " + ReturnStatus);
                    return;
                }
                System.Windows.Forms.OpenFileDialog fileDialog = new System.Windows.Forms.OpenFileDialog();
                fileDialog.Filter = "Excel Csv File(*.csv) | *.csv";
                fileDialog.Title = "Select CSV File For Import";
                fileDialog.RestoreDirectory = true;
                if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                    return;
                int lineCount = 0;
                // Old rows are committed as deleted only after the file has been parsed.
                var importedRows = new ObservableCollection<Gstr9.Table18HsnInSupplySummary>();
                bool endReached = false;

                using (StreamReader reader = new StreamReader(fileDialog.FileName))
                {
                    while (!reader.EndOfStream)
                    {
                        String inputLine = reader.ReadLine();
                        if (lineCount > 0)
                        {
                            String[] values = SplitCsvLine(inputLine);

                            if (string.IsNullOrEmpty(values[0]))
                            {
                                endReached = true;
                                break;
                            }
                            Gstr9.Table18HsnInSupplySummary objInSupply = new Gstr9.Table18HsnInSupplySummary();
                            objInSupply.Gstr9Id = DataSource.Gstr9Id;
                            // Unlike table 17, the HSN field is stored untrimmed, so the "99"
                            // prefix check below sees any leading spaces.
                            objInSupply.HsnSac = values[0];
                            if (values.Length > 1)
                                objInSupply.Description = values[1].Trim();
                            // Unit is the text before the first dash; codes starting with "99" get
                            // no unit or quantity.
                            if (values.Length > 2 && values[2].Contains("-") && !string.IsNullOrEmpty(objInSupply.HsnSac) && !objInSupply.HsnSac.StartsWith("99"))
                                objInSupply.UnitOfMeasure = values[2].Split('-')[0];
                            if (values.Length > 3 && !string.IsNullOrEmpty(values[3]) && !string.IsNullOrEmpty(objInSupply.HsnSac) && !objInSupply.HsnSac.StartsWith("99"))
                                objInSupply.Quantity = Convert.ToDouble(values[3]);
                            if (values.Length > 4 && !string.IsNullOrEmpty(values[4]))
                                objInSupply.TaxableValue = Convert.ToDouble(values[4].Replace(",", ""));
                            // An empty flag field is left unset.
                            if (values.Length > 5 && !string.IsNullOrEmpty(values[5]))
                                objInSupply.IsConcesstional = values[5].Substring(0, 1);
                            if (values.Length > 6 && !string.IsNullOrEmpty(values[6]))
                                objInSupply.Rate = Convert.ToDouble(values[6].Replace("%", ""));
                            if (values.Length > 7 && !string.IsNullOrEmpty(values[7]))
                                objInSupply.Igst = Convert.ToDouble(values[7].Replace(",", ""));
                            if (values.Length > 8 && !string.IsNullOrEmpty(values[8]))
                                objInSupply.Cgst = Convert.ToDouble(values[8].Replace(",", ""));
                            if (values.Length > 9 && !string.IsNullOrEmpty(values[9]))
                                objInSupply.Sgst = Convert.ToDouble(values[9].Replace(",", ""));
                            if (values.Length > 10 && !string.IsNullOrEmpty(values[10]))
                                objInSupply.Cess = Convert.ToDouble(values[10].Replace(",", ""));
                            // Missing value or rate counts as 0. Example: 500 at rate 12 gives
                            // 60.00.
                            objInSupply.ActualTax = Math.Round((objInSupply.TaxableValue ?? 0) * ((objInSupply.Rate ?? 0) / 100), 2);
                            // Cess is left out of TotalTax here too.
                            objInSupply.TotalTax = Math.Round((objInSupply.Igst ?? 0) + (objInSupply.Cgst ?? 0) + (objInSupply.Sgst ?? 0), 2);
                            importedRows.Add(objInSupply);
                        }
                        lineCount += 1;
                    }
                }

                // Runs only after the full file has parsed, so a conversion error keeps the old
                // rows.
                if (DataSource.Table18_HsnInSupplySummary.Count() > 0)
                {
                    this.DatabaseContext.dbGstr9Table18.RemoveRange(DataSource.Table18_HsnInSupplySummary);
                    this.DatabaseContext.SaveChanges();
                }
                DataSource.Table18_HsnInSupplySummary = importedRows;
                // Success is reported only when a blank HSN row ended reading; otherwise execution
                // falls through to reset blnFormLoad.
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
        /// Opens the rules forms document in the default browser. Failures are logged instead of
        /// being ignored as the template buttons do.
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
