/*
 * Handles keyboard edits on the GSTR-9C grids and loads the form's record from the database.
 * Delete clears the current cell, and pressing Down near the end of a grid appends a new row tied
 * to the loaded record's id. LoadGSTR9CData finds the record for the taxpayer, filing period and
 * view mode, or creates and saves one so its id is known. It then binds the record, switches
 * between parts B1 and B2, fills empty ARN fields from the return data, and adds blank rows.
 * Totals are recomputed once loading ends.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.SqlClient;
using System.Data;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using WinInterop = System.Windows.Interop;

using EvviTo.Core;
using EvviTo.Controls.Common;
using EvviTo.API;

using Syncfusion.Data.Extensions;

namespace EvviTo.Controls.GSTR
{ /// <summary>
  /// Interaction logic for GSTR9CUpload.xaml
  /// </summary>
    public partial class GSTR9CUpload
    {
        private void GridKeyDownEvent(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Delete)
                {
                    var dg = (SfDataGrid)sender;
                    // The row is the grid's current item, the row of the current cell, so
                    // grouping, filtering and selection do not change which record is cleared.
                    var d = dg.CurrentItem;
                    // The value is cleared only when it is not already null, so Delete on an empty
                    // cell does nothing.
                    if (dg.View.GetPropertyAccessProvider().GetValue(d, dg.CurrentColumn.MappingName) != null)
                    {
                        string n = dg.CurrentColumn.MappingName;

                        // Setting the value through the view's item properties updates the record
                        // the grid is bound to.
                        dg.View.GetItemProperties().SetValue(d, null, n);
                    }
                }
            } catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private void AddRowOnKeyDown(object sender, CurrentCellActivatedEventArgs args)
        {
            try
            {
                if (Keyboard.IsKeyDown(Key.Down))
                {
                    var dg = (SfDataGrid)sender;
                    // The source is dynamic because each grid binds a different collection type;
                    // only Count and Add are used.
                    dynamic d = dg.ItemsSource;
                    // With 10 rows, selected indexes 8 and 9 add a row, so a row is appended while
                    // moving down through the last two rows.
                    if (dg.SelectedIndex >= d.Count - 2)
                    {
                        // The new row has the same type as the selected row and is linked to the
                        // current record through Gstr9CId.
                        dynamic q = Activator.CreateInstance(dg.SelectedItem.GetType());
                        q.Gstr9CId = Gstr9CID;
                        d.Add(q);
                    }
                }
            } catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
    
        public async void LoadGSTR9CData()
        {
            try
            {
                blnFormLoad = true;

                if (DatabaseContext == null || String.IsNullOrEmpty(FilingPeriod) || String.IsNullOrEmpty(ViewMode)) { return; }

                Logger.Debug("Entered LoadGSTR9CData");
                ProgressPanel.progressText = "Loading...";
                InProgress = true;

                // The record is matched on client, filing period and view mode, and the first
                // match is used.
                Gstr9C dbres = DatabaseContext.dbGstr9c.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.ViewMode == ViewMode).FirstOrDefault();
                if (dbres != null)
                {
                    Gstr9CID = dbres.Gstr9CId;
                    ProgressPanel.dbLastAction = "GSTR9C Loaded for " + FilingPeriod;
                } else
                {
                    dbres = DatabaseContext.dbGstr9c.Create();
                    dbres.ClientId = TaxPayerID;
                    dbres.FilingPeriod = this.FilingPeriod;
                    dbres.GSTIN = GSTIN;
                    dbres.ViewMode = ViewMode;

                    DatabaseContext.dbGstr9c.Add(dbres);

                    // Remove blank rows
                    this.RemoveBlankRows();

                    // Save changes
                    await DatabaseContext.SaveChangesAsync();
                    // The id is read only after the save, so new grid rows can be linked to the
                    // saved record.
                    Gstr9CID = dbres.Gstr9CId;
                }

                // GSTIN is reapplied to loaded records as well as new ones, so the current value
                // wins.
                dbres.GSTIN = this.GSTIN;

                LoadDatasourceDependentObject(dbres);
                DataSource = dbres;

                // Update the UI
                if ((DataSource?.IsAuditor ?? "") == "N")
                {
                    docPartB2.Visibility = Visibility.Visible;
                    docPartB1.Visibility = Visibility.Collapsed;
                } else
                {
                    docPartB2.Visibility = Visibility.Collapsed;
                    docPartB1.Visibility = Visibility.Visible;
                }

                // The handler is raised before ReturnDate and ReturnAckNo are read, and these
                // values fill only ARN fields that are still empty.
                LoadReturnAckNo?.Invoke(null, null);
                if (String.IsNullOrEmpty(DataSource.ArnDate) && !String.IsNullOrEmpty(ReturnDate))
                { 
                    DataSource.ArnDate = ReturnDate;
                }
                if (String.IsNullOrEmpty(DataSource.Arn) && !String.IsNullOrEmpty(ReturnAckNo))
                {
                    DataSource.Arn = ReturnAckNo;
                }
                // add blank rows
                AddBlankRows(this);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }

            // These resets also run after a logged exception, because the catch block does not
            // return.
            InProgress = false;
            blnFormLoad = false;

            CallAllTotalEvent();
        }
    }
}
