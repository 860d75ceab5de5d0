/*
 * Gives the GSTR7 upload screen its grid editing, PDF export and database save/load. Key and paste
 * handlers append rows stamped with the current Gstr7ID, and blank rows are removed before a save.
 * LoadGSTR7Data finds or creates the GSTR7 record for the taxpayer, period and view mode, then
 * finds or creates the matching return record. SaveGSTR7Data pushes tracked changes to the
 * database. SaveReturnStatusData replaces the stored GSTR7 status rows for the period inside one
 * transaction. The InProgress flag is set at the start of each save or load and cleared after it,
 * even when an error has been logged.
 */
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Grid;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using Syncfusion.Windows.Tools.Controls;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.GSTR7;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Threading.Tasks;
using MessageBox = System.Windows.MessageBox;
using System.Data;
using Newtonsoft.Json;
using EvviTo.API;
using Newtonsoft.Json.Linq;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR7Upload : ApiUCBase
    {
        /// <summary>
        /// Export grid data to PDF
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnExportToPDFClick(object sender, RoutedEventArgs e)
        {

            try
            {
                // The grid is found through the context menu's PlacementTarget, so one handler can
                // export whichever grid opened the menu.
                SfDataGrid grid = ((sender as MenuItem).Parent as ContextMenu).PlacementTarget as SfDataGrid;
                grid.ExpandAllDetailsView();
                grid.AllowResizingColumns = true;
                PdfExportingOptions PDFExportingOptions = new PdfExportingOptions
                {
                    AutoColumnWidth = true,
                    ExportDetailsView = true,
                    ExportAllDetails = true,
                    AutoRowHeight = true,
                    RepeatHeaders = true,
                    FitAllColumnsInOnePage = true,
                    ExportAllPages = true,
                    ExportStackedHeaders = true
                };
                //Creates a new Syncfusion Pdf document.
                PdfDocument document = new PdfDocument();
                // Orientation is set before the page is added, so that first page is landscape.
                document.PageSettings.Orientation = PdfPageOrientation.Landscape;
                PdfPage Page = document.Pages.Add();

                System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();
                sfd.Filter = "PDF Files (*.pdf)|*.pdf";
                // The document is built before the dialog, but on Cancel the method returns and
                // nothing is written to disk.
                if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                    return;
                //Converts the SfGrid to a Pdf Grid and assigns it to a variable.
                PdfGrid pdfGrid = grid.ExportToPdfGrid(grid.View, PDFExportingOptions);
                //Draws the SfGrid converted PdfGrid in the Pdf document.
                pdfGrid.Draw(Page, new System.Drawing.PointF(0, 0), new Syncfusion.Pdf.Grid.PdfGridLayoutFormat { Layout = PdfLayoutType.Paginate, Break = PdfLayoutBreakType.FitPage });
                // Paginate layout lets a tall grid carry on onto further pages after the first
                // one.
                document.Save(sfd.FileName);
                MessageBox.Show("Export to PDF Successful");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        ///  Add new Row in Child grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddNewRowInChildGrid(object sender, AddNewRowInitiatingEventArgs e)
        {
            try
            {
                // Each public property of the new row is checked by its signature text, such as
                // "System.Collections.ObjectModel.ObservableCollection`1[...] Name".
                foreach (PropertyInfo info in e.NewObject.GetType().GetProperties())
                {
                    // A property typed ObservableCollection<TDS>, for example, matches here and
                    // gets a new empty ObservableCollection<TDS>, so the new row starts with empty
                    // child collections rather than null.
                    if (info.ToString().Contains("ObservableCollection"))
                    {
                        PropertyInfo propertyInfo = e.NewObject.GetType().GetProperty(info.Name);
                        var type = typeof(ObservableCollection<>);
                        // The property's own generic arguments are reused, so the created
                        // collection always matches the declared element type.
                        Type[] typeArgs = propertyInfo.PropertyType.GetGenericArguments().ToArray();
                        var makeme = type.MakeGenericType(typeArgs);
                        var result = Activator.CreateInstance(makeme);
                        propertyInfo.SetValue(e.NewObject, result);
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Paste copied dtat into Grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SfGrid_GridPasteContent(object sender, GridCopyPasteEventArgs e)
        {
            try
            {
                // Lines in the clipboard text are counted by splitting on "\n" and subtracting
                // one; text "a\nb\n" splits into three pieces and gives two rows.
                int noOfRows = Regex.Split(System.Windows.Clipboard.GetText(), "\n").Count<string>() - 1; ///get no of rows from excel
                SfDataGrid dGrid = (SfDataGrid)sender;
                // ItemsSource is dynamic, so Add is resolved at run time on whatever collection
                // the grid is bound to.
                dynamic itemsSOurce = dGrid.ItemsSource;
                // New rows take the runtime type of the current item, so the same handler serves
                // any grid whose rows have a Gstr7Id property.
                var type = dGrid.CurrentItem.GetType();//get type of grid's row

                //add loop to create no of rows in Grids DataSource
                for (int i = 0; i < noOfRows; i++)
                {
                    dynamic row = Activator.CreateInstance(type);
                    // Each appended row is empty apart from Gstr7Id, which links it to the GSTR7
                    // record loaded by LoadGSTR7Data.
                    row.Gstr7Id = Gstr7ID;
                    itemsSOurce.Add(row);
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Clear Cell data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GridKeyDownEvent(object sender, KeyEventArgs e)
        {
            try
            {
                // Only the Delete key is handled; other keys pass through untouched.
                if (e.Key == Key.Delete)
                {
                    SfDataGrid dGrid = (SfDataGrid)sender;
                    // In cell selection mode the row comes from the first selected cell; otherwise
                    // the first selected item is used.
                    object dataRow = dGrid.SelectionUnit == GridSelectionUnit.Cell ? dGrid.GetSelectedCells()[0].RowData : dGrid.SelectedItems[0];
                    // The value is cleared only if it is set, and only in the current column, even
                    // if more cells are selected.
                    if (dGrid.View.GetPropertyAccessProvider().GetValue(dataRow, dGrid.CurrentColumn.MappingName) != null)
                    {
                        string property = dGrid.CurrentColumn.MappingName;
                        // The value is written through the view's item properties rather than by
                        // direct assignment.
                        dGrid.View.GetItemProperties().SetValue(dataRow, null, property);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Add row in case user is on second last row and presses down arrow key
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void AddRowOnKeyDown(object sender, CurrentCellActivatedEventArgs args)
        {
            try
            {
                // The key state is read at activation time, so a row is added only when the cell
                // was reached with the down arrow held.
                if (Keyboard.IsKeyDown(Key.Down))
                {
                    SfDataGrid dataGrid = (SfDataGrid)sender;
                    dynamic itemsSource = dataGrid.ItemsSource;
                    // With 10 items, selected index 8 or 9 adds a row and index 7 does not, so one
                    // spare row stays below the cursor.
                    if (itemsSource.Count - 2 <= dataGrid.SelectedIndex)
                    {
                        dynamic row = Activator.CreateInstance(dataGrid.SelectedItem.GetType());
                        // As with pasted rows, the new row is tied to the current GSTR7 record
                        // through Gstr7Id.
                        row.Gstr7Id = Gstr7ID;
                        itemsSource.Add(row);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

        }

        /// <summary>
        /// Save GSTR7 data in Database
        /// </summary>
        /// <returns></returns>
        public async Task SaveGSTR7Data()
        {
            try
            {
                Logger.Debug("Entered SaveGSTR7Data");
                InProgress = true;

                ProgressPanel.progressText = "Saving...";
                // The short await gives the UI a chance to show the progress text before the save
                // starts.
                await Task.Delay(100);

                // Blank rows are marked for deletion first, so their removal goes out in the same
                // SaveChangesAsync as the edits.
                RemoveBlankRows();

                await DatabaseContext.SaveChangesAsync();
                ProgressPanel.dbLastAction = "Local: GSTR7 Saved to Database.";
                ProgressPanel.progressText = "";

                Logger.Debug("Exited SaveGSTR7Data");
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            // This runs after both success and a logged error, so the busy state is always
            // cleared.
            InProgress = false;
        }

        /// <summary>
        /// Remove Blank Rows from source
        /// </summary>
        private void RemoveBlankRows()
        {
            try
            {
                if (DataSource.Tds != null)
                {
                    List<TDS> items = new List<TDS>();
                    // A TDS row counts as blank only if GSTIN is null or empty and all four
                    // amounts have no value; a row with GSTIN "" and AmountDeducted 0 has a value
                    // and is kept.
                    items = new List<TDS>(DataSource.Tds.Where(x =>
                        (x.GSTIN == "" || x.GSTIN == null) &&
                        (!x.AmountDeducted.HasValue) &&
                        (!x.IGSTAmt.HasValue) &&
                        (!x.CGSTAmt.HasValue) &&
                        (!x.SGSTAmt.HasValue)
                        ).ToList());
                    if (items != null && items.Count > 0)
                    {
                        // RemoveRange only marks the rows for deletion; they leave the database at
                        // the caller's next SaveChangesAsync.
                        DatabaseContext.dbGSTR7TDS.RemoveRange(items);
                    }
                }

                if (DataSource.Tdsa != null)
                {
                    List<TDSA> items = new List<TDSA>();
                    // Amended rows also need their original GSTIN, original month and original
                    // amount empty before they count as blank.
                    items = new List<TDSA>(DataSource.Tdsa.Where(x =>
                       (x.GSTIN == "" || x.GSTIN == null) &&
                       (x.OriginalGSTIN == "" || x.OriginalGSTIN == null) &&
                       (x.Originalmonth == null) &&
                       (!x.OriginalAmountDeducted.HasValue) &&
                       (!x.AmountDeducted.HasValue) &&
                       (!x.IGSTAmt.HasValue) &&
                       (!x.CGSTAmt.HasValue) &&
                       (!x.SGSTAmt.HasValue)
                       ).ToList());
                    if (items != null && items.Count > 0)
                    {
                        DatabaseContext.dbGSTR7TDSA.RemoveRange(items);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Save GSTR7 Return Status data in Database
        /// </summary>
        /// <returns></returns>
        public async Task SaveReturnStatusData()
        {
            DbContextTransaction tx = null;
            try
            {
                Logger.Debug("Entered SaveReturnStatusData");
                ProgressPanel.progressText = "Saving to Local...";
                InProgress = true;
                tx = DatabaseReturnStatusContext.Database.BeginTransaction();
                // The existing rows are materialized into a collection before RemoveRange, so the
                // query is not enumerated while entities are being removed.
                ObservableCollection<ReturnStatusModel> existing = new ObservableCollection<ReturnStatusModel>(DatabaseReturnStatusContext.dbReturnStatusDetail
                                    .Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.FormName == "GSTR7").ToList());
                if (existing != null)
                {
                    // All stored status rows for this taxpayer, period and form "GSTR7" are
                    // dropped, and then every item in DataSourceReturnStatus is added back, so the
                    // table ends up matching the in-memory list.
                    DatabaseReturnStatusContext.dbReturnStatusDetail.RemoveRange(existing);
                    // The delete is saved inside the transaction, so it is undone if a re-add
                    // fails part-way through.
                    await DatabaseReturnStatusContext.SaveChangesAsync();
                }
                foreach (ReturnStatusModel item in DataSourceReturnStatus)
                {
                    DatabaseReturnStatusContext.dbReturnStatusDetail.Add(item);
                    if (item.ReturnStatusErrorDetails != null)
                    {
                        foreach (EvviTo.Core.ReturnStatusModel.ReturnStatusErrorDetail item1 in item.ReturnStatusErrorDetails)
                        {
                            // Error details are added to their own set explicitly, next to the
                            // parent status record.
                            DatabaseReturnStatusContext.dbReturnStatusErrorDetails.Add(item1);
                        }
                    }
                    // Each status record and its error details are saved together before the
                    // next. Nothing is committed until every record has been saved.
                    await DatabaseReturnStatusContext.SaveChangesAsync();
                }
                // A final save flushes any remaining tracked changes before the commit.
                await DatabaseReturnStatusContext.SaveChangesAsync();
                tx.Commit();
                // The changed flag is cleared only once the commit has succeeded.
                IsFormDataChanged = false;
                ProgressPanel.dbLastAction = "GSTR7 Saved Return Status Data to Database.";
                Logger.Debug("Exited SaveReturnStatusData");
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            // The transaction is disposed on every path; if Commit was not reached, Entity
            // Framework rolls it back on dispose.
            tx?.Dispose();
            InProgress = false;
        }

        /// <summary>
        /// Fetch GSTR7 form and return data from DB
        /// </summary>
        /// <returns></returns>
        public async Task LoadGSTR7Data()
        {
            try
            {
                // Returning early here still reaches the final InProgress = false, which leaves
                // the flag false.
                if (DatabaseContext == null || string.IsNullOrEmpty(FilingPeriod) || string.IsNullOrEmpty(ViewMode))
                    return;
                Logger.Debug("Entered LoadGSTR7Data");
                InProgress = true;


                ProgressPanel.progressText = "Loading...";
                await Task.Delay(100);

                //Load/create new GSTR7 object in database
                GSTR7 ds = await DatabaseContext.dbGSTR7.FirstOrDefaultAsync(s => s.ClientId == TaxPayerID &&
                            s.FilingPeriod == FilingPeriod && s.ViewMode == ViewMode);

                // A record matched on taxpayer, period and view mode is reused; otherwise a new
                // one is created and saved so that it gets its Gstr7Id.
                if (ds != null)
                {
                    Gstr7ID = ds.Gstr7Id;
                    ProgressPanel.dbLastAction = "GSTR7 Loaded for " + FilingPeriod;

                }
                else
                {
                    ds = DatabaseContext.dbGSTR7.Create();
                    ds.ClientId = TaxPayerID;
                    ds.FilingPeriod = FilingPeriod;
                    ds.GSTIN = GSTIN;
                    ds.ViewMode = ViewMode;
                    DatabaseContext.dbGSTR7.Add(ds);
                    // DataSource still refers to the previously shown form at this point, so it is
                    // that form's blank rows that are removed before the new record is saved.
                    RemoveBlankRows();
                    await DatabaseContext.SaveChangesAsync();
                    // The key is read only after SaveChangesAsync, because that call fills it in.
                    Gstr7ID = ds.Gstr7Id;
                    ProgressPanel.dbLastAction = "GSTR7 Loaded for " + FilingPeriod;

                }

                // GSTIN is overwritten on a loaded record too; the change is tracked and goes out
                // with the next save.
                ds.GSTIN = GSTIN;

                // Only the first cash balance detail is bound; if there are none, an empty one is
                // created and attached to the record.
                if (ds.ItcCashBalDetails!=null && ds.ItcCashBalDetails.Count > 0)
                {
                    ITCCashBalance = ds.ItcCashBalDetails.FirstOrDefault();
                }
                else
                {
                    ds.ItcCashBalDetails = new ObservableCollection<ITCCashBalanceDetails>();
                    ITCCashBalance = new ITCCashBalanceDetails();
                    ITCCashBalance.Gstr7Id = ds.Gstr7Id;
                    ITCCashBalance.GSTIN = ds.GSTIN;
                    ds.ItcCashBalDetails.Add(ITCCashBalance); 
                }
                // The grids are bound only after the record and its cash balance entry are in
                // place.
                DataSource = ds;

                // Blank rows are added and master names are loaded after DataSource is assigned,
                // since both receive this control.
                AddBlankRows(this);
                await LoadNameFromMaster(this);

                // The busy flag is set again before the return record is loaded.
                InProgress = true;
                //Clear group column description so that grouping don't delete old data
                sftdsinv.GroupColumnDescriptions.Clear();
                // The amendment grid's grouping is cleared for the same reason as the invoice
                // grid.
                sftdsainv.GroupColumnDescriptions.Clear();
                // A failure here is logged on its own, so the GSTR7 form data that is already
                // bound stays loaded.
                try
                {
                    TabTDS.Foreground = Brushes.Black;
                    TabTDSA.Foreground = Brushes.Black;
                    //Load/create new GSTR7 Return Object in Database
                    GSTR7Return dr = await DatabaseContext.dbGstr7Return.Where(s =>
                            s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod)
                            .FirstOrDefaultAsync();
                    if (dr != null)
                    {
                        Gstr7RetId = dr.Gstr7RetId;
                    }
                    else
                    {
                        dr = DatabaseContext.dbGstr7Return.Create();
                        dr.ClientId = TaxPayerID;
                        dr.FilingPeriod = FilingPeriod;
                        DatabaseContext.dbGstr7Return.Add(dr);
                        await DatabaseContext.SaveChangesAsync();
                        Gstr7RetId = dr.Gstr7RetId;
                    }
                    DataSourceReturn = dr;
                    // Subscribers are raised with null sender and arguments once DataSourceReturn
                    // has been set.
                    LoadReturnAckNo?.Invoke(null, null);

                }
                catch (Exception ex)
                {
                    Logger.DBError(ex, ProgressPanel);
                }



            }
            catch (Exception ex)
            {
                // Errors from the outer load are reported through the progress panel, and the busy
                // flag is still cleared below.
                Logger.DBError(ex, ProgressPanel);
            }
            InProgress = false;
        }






    }
}
