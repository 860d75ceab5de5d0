/*
 * Loads or creates the GSTR9 record for the current client, filing period and view mode, and
 * appends a blank grid row when the Down key moves selection near the end of a grid. The load
 * stores the record's id in Gstr9ID, which each appended row then carries. The blnFormLoad and
 * InProgress flags are raised for the duration of the load, and totals and completion handlers run
 * afterwards.
 */
using GenerateUDIN;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using System;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EvviTo.API;
using EvviTo.Core;
using DataTable = System.Data.DataTable;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9Upload.xaml
    /// </summary>
    public partial class GSTR9Upload : ApiUCBase
    {
        private void AddRowOnKeyDown(object sender, CurrentCellActivatedEventArgs args)
        {
            try
            {
                if (Keyboard.IsKeyDown(Key.Down))
                {
                    SfDataGrid sfDataGrid = (SfDataGrid)sender;
                    dynamic source = sfDataGrid.ItemsSource;
                    var rowsCount = source.Count;
                    // Triggers on the last two rows: with 10 rows, a selected index of 8 or 9
                    // appends one.
                    if (sfDataGrid.SelectedIndex >= (rowsCount - 2))
                    {
                        // The new row takes the runtime type of the selected item. Any failure
                        // here, such as having no selection, is logged by the catch.
                        dynamic obj = Activator.CreateInstance(sfDataGrid.SelectedItem.GetType());
                        obj.Gstr9Id = Gstr9ID;
                        source.Add(obj);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        public async Task LoadGSTR9Data()
        {
            try
            {
                blnFormLoad = true;
                // An early return here skips the flag resets, totals and completion event below,
                // leaving blnFormLoad true.
                if (DatabaseContext == null || string.IsNullOrEmpty(FilingPeriod) || string.IsNullOrEmpty(ViewMode))
                    return;
                Logger.Debug($"Entered LoadGSTR9Data");

                ProgressPanel.progressText = "Loading...";
                InProgress = true;
                Gstr9 ds = DatabaseContext.dbGstr9.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.ViewMode == ViewMode).FirstOrDefault();
                if (ds != null)
                {
                    Gstr9ID = ds.Gstr9Id;
                    ProgressPanel.dbLastAction = $"GSTR9 Loaded for {FilingPeriod}";
                }
                else
                {
                    ds = DatabaseContext.dbGstr9.Create();
                    ds.ClientId = TaxPayerID;
                    ds.FilingPeriod = this.FilingPeriod;
                    ds.GSTIN=   GSTIN;
                    ds.ViewMode = this.ViewMode;

                    DatabaseContext.dbGstr9.Add(ds);
                    // Gstr9Id is read only after the new record has been saved.
                    await DatabaseContext.SaveChangesAsync();
                    Gstr9ID = ds.Gstr9Id;
                }
                ds.GSTIN = GSTIN;
                LoadDatasourceDependentObject(ds);
                this.DataSource = ds;
                LoadReturnAckNo?.Invoke(null, null);
                AddBlankRows(this);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            // These run after both a successful load and a caught error.
            InProgress = false;
            blnFormLoad = false;
            CallAllTotalEvent();
            LoadDataCompleted?.Invoke(this, new EventArgs());
        }
    }
}
