/*
 * Handles paste and keyboard events on the Syncfusion data grids of the GSTR9 upload control, and
 * loads or creates the Gstr9 record it binds to. LoadGSTR9Data finds the Gstr9 row for the
 * taxpayer, filing period and view mode, or inserts one. It then stores its key in Gstr9ID, binds
 * it as DataSource and raises the follow-up loads and events. The row-adding grid handlers stamp
 * each new blank row with that same Gstr9ID, so rows created after loading belong to the loaded
 * record.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EvviTo.Core;
using EvviTo.Controls;
using System.Windows;
using System.Windows.Input;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using System.Text.RegularExpressions;
using Clipboard = System.Windows.Clipboard;


namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9NewUpload.xaml
    /// </summary>
    public partial class GSTR9NewUpload : ApiUCBase
    {
        #region Table 4 Grid Events

        /// <summary>
        /// set Gstr9ID to instance while raw copy and paste in grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SfGrid_GridPasteContent(object sender, GridCopyPasteEventArgs e)
        {
            try
            {
                var text = Clipboard.GetText();
                // The count is the number of pieces after splitting on newlines, minus one; for
                // example "a\tb\nc\td\n" splits into three pieces, so two rows are added.
                var rows = Regex.Split(text, "\\n").Count() - 1;

                var sfGrid = (SfDataGrid)sender;

                dynamic supplyCollection = sfGrid.ItemsSource;
                // New rows copy the runtime type of the current item and are built with its
                // parameterless constructor; a null CurrentItem throws here and is only logged.
                var t = sfGrid.CurrentItem.GetType();
                for (var i = 0; i < rows; i++)
                {
                    // Dynamic binding lets any row type with a Gstr9Id property work; a type
                    // without one fails at runtime and ends in the catch.
                    dynamic b2b = Activator.CreateInstance(t);
                    b2b.Gstr9Id = Gstr9ID;
                    supplyCollection.Add(b2b);
                    
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// set delete value in grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GridKeyDownEvent(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Delete)
                {
                    var mygrid = (SfDataGrid)sender;
                    // The row comes from the view's records at SelectedIndex, and the cell from
                    // the current column's mapping name.
                    var rowData = mygrid.View.Records[mygrid.SelectedIndex].Data;
                    var itemPropertyProvider = mygrid.View.GetPropertyAccessProvider();
                    var objvalue = itemPropertyProvider.GetValue(rowData, mygrid.CurrentColumn.MappingName);
                    if (objvalue != null)
                    {
                        var name = mygrid.CurrentColumn.MappingName;
                        var properties = mygrid.View.GetItemProperties();
                        // The cell is cleared only when it already held a value, so Delete on an
                        // empty cell writes nothing.
                        properties.SetValue(rowData, null, name);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// add new rows while down-arrow clicked at last cell
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void AddRowOnKeyDown(object sender, CurrentCellActivatedEventArgs args)
        {
            try
            {
                // This handler runs on every cell activation, so the key check limits row adding
                // to Down-arrow navigation.
                if (Keyboard.IsKeyDown(Key.Down))
                {
                    var grid = (SfDataGrid)sender;
                    dynamic supplyCollection = grid.ItemsSource;
                    var count = supplyCollection.Count;
                    // With 10 items, selecting index 8 or 9 adds an item, so the grid keeps a
                    // spare row below the selection.
                    if (grid.SelectedIndex >= (count - 2))
                    {
                        var t = grid.SelectedItem.GetType();
                        dynamic b2B = Activator.CreateInstance(t);
                        b2B.Gstr9Id = Gstr9ID;
                        supplyCollection.Add(b2B);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        #endregion


        public async Task LoadGSTR9Data()
        {
            try
            {
                blnFormLoad = true;
                // Returning here skips the reset of InProgress and blnFormLoad and the completion
                // event at the end of the method.
                if (DatabaseContext == null || string.IsNullOrEmpty(FilingPeriod) || string.IsNullOrEmpty(ViewMode))
                    return;

                Logger.Debug("Entered LoadGSTR9Data");

                ProgressPanel.progressText = "Loading...";
                InProgress = true;

                //Creates new Gstr9 or uses existing Gstr9 from database
                var ds = DatabaseContext.dbGstr9.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.ViewMode == ViewMode).FirstOrDefault();
                // Only the first record matching client, filing period and view mode is used.
                if (ds != null)
                {
                    //matching gstr9 is exists in database
                    Gstr9ID = ds.Gstr9Id;
                    ProgressPanel.dbLastAction = "GSTR9 Loaded for " + FilingPeriod;
                }
                else
                {
                    //not exists, so create new gstr9 in db
                    var response = DatabaseContext.dbGstr9.Create();
                    response.ClientId = TaxPayerID;
                    response.FilingPeriod = FilingPeriod;
                    response.GSTIN = GSTIN;
                    response.ViewMode = ViewMode;
                    DatabaseContext.dbGstr9.Add(response);
                    // The insert is saved before Gstr9Id is read, so the key assigned on insert is
                    // present on the entity.
                    await DatabaseContext.SaveChangesAsync();
                    Gstr9ID = response.Gstr9Id;
                    ds = response;
                }

                //Assign details to gstr9
                ds.GSTIN = GSTIN;

                // Dependent objects are loaded from the record before it becomes the DataSource.
                LoadDatasourceDependentObject(ds);
                DataSource = ds;
                LoadReturnAckNo?.Invoke(null, null);
                AddBlankRows(this);
            }
            catch (Exception ex)
            {
                // A failure is logged through the progress panel, and the method still goes on to
                // the reset and completion steps below.
                Logger.DBError(ex, ProgressPanel);
            }
            // These steps run after both a successful load and a caught error, so listeners of
            // LoadDataCompleted are notified in either case.
            InProgress = false;
            blnFormLoad = false;
            CallAllTotalEvent();
            LoadDataCompleted?.Invoke(this, new EventArgs());
        }
    }
}
