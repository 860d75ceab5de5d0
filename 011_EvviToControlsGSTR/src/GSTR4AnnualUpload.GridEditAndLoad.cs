/*
 * Supports grid editing and data loading for a GSTR4 annual return screen. The paste and
 * Down-arrow handlers append new rows of the grid's current item type, each stamped with
 * Gstr4AnnualId, so they rely on LoadGSTR4AnnualData having set that id first. Delete clears the
 * current cell and then runs the end-edit handler that matches the row type. LoadGSTR4AnnualData
 * finds or creates the record for the client, filing period and view mode, and assigns it to
 * DataSource. It then clears grouping, resets tab colours and adds blank rows, while
 * RemoveBlankRows marks empty rows in the context for deletion before a save.
 */
#region References

using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EvviTo.API;
using EvviTo.Core;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.UI.Xaml.Grid.Converter;
using Syncfusion.Data.Extensions;
using System.IO.Compression;
using Newtonsoft.Json;   
using System.Data.SqlClient;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Diagnostics;

#endregion

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR4AnnualUpload : ApiUCBase
    {
        /// <summary>
        /// Adds one empty row per clipboard line break before the grid takes the pasted content;
        /// for example, "a\nb\n" splits into 3 pieces, so 2 rows are added, while "a\nb" adds only
        /// 1.
        /// </summary>
        private void SfGrid_GridPasteContent(object sender, GridCopyPasteEventArgs e)
        {
            try {
                int i;
                SfDataGrid Grid = (SfDataGrid)sender;
                // The grid's ItemsSource is held as dynamic so that Add binds at run time to
                // whichever collection type this grid is using.
                dynamic datasource = Grid.ItemsSource;
                // The new rows copy the type of the current item, so pasting with no current item
                // throws, and the exception is logged through DBError.
                var type = Grid.CurrentItem.GetType();
                int p = Regex.Split(Clipboard.GetText(), "\\n").Count() - 1;
                for (i = 0; i < p; i++) {
                    dynamic objTarget = Activator.CreateInstance(type);
                    objTarget.Gstr4AnnualId = Gstr4AnnualId;
                    datasource.Add(objTarget);
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        private void GridKeyDownEvent(object sender, KeyEventArgs e)
        {
            try {
                if (e.Key == Key.Delete)
                {
                    SfDataGrid Grid = (SfDataGrid)sender;
                    // In cell selection mode this takes the row of the first selected cell,
                    // otherwise the first selected item; with nothing selected the indexer throws
                    // and the error is logged.
                    var selectedItem = Grid.SelectionUnit == GridSelectionUnit.Cell ? Grid.GetSelectedCells()[0].RowData : Grid.SelectedItems[0];
                    // The mapped property is set to null only when it currently holds a value.
                    if (Grid.View.GetPropertyAccessProvider().GetValue(selectedItem, Grid.CurrentColumn.MappingName) != null)
                    {
                        string propertyName = Grid.CurrentColumn.MappingName;
                        Grid.View.GetItemProperties().SetValue(selectedItem, null, propertyName);
                    }
                    // Dispatches on the row's type name to that section's end-edit handler with
                    // null event args, so a delete gets the same follow-up as a finished edit;
                    // other row types, such as inward supply or TDS/TCS, get none.
                    switch (Grid.CurrentItem.GetType().Name)
                    {
                        case "B2borInvoices":
                            CurrentCellEndEditB2BOREvent(sender, null);
                            break;
                        case "B2brInvoices":
                            CurrentCellEndEditB2BREvent(sender, null);
                            break;
                        case "B2burInvoices":
                            CurrentCellEndEditB2BUREvent(sender, null);
                            break;
                        case "ImpsInvoices":
                            CurrentCellEndEditIMPSEvent(sender, null);
                            break;
                        case "OutwardSupply":
                            CurrentCellEndEditOutwardSupplyEvent(sender, null);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

    #region AddRow

        /// <summary>
        /// Runs on cell activation while Down is held. A row is appended once the selection reaches
        /// the last two rows: with 5 rows, index 3 satisfies 3 &gt;= 5 - 2, so a sixth row is
        /// added.
        /// </summary>
        private void AddRowOnKeyDown(object sender, CurrentCellActivatedEventArgs args)
        {
            try {
                if (Keyboard.IsKeyDown(Key.Down))
                {
                    SfDataGrid Grid = (SfDataGrid)sender;
                    dynamic dataSource = Grid.ItemsSource;
                    if (Grid.SelectedIndex >= dataSource.Count - 2)
                    {
                        dynamic objTarget = Activator.CreateInstance(Grid.SelectedItem.GetType());
                        objTarget.Gstr4AnnualId = Gstr4AnnualId;
                        dataSource.Add(objTarget);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Blank rows are removed from the context sets, not from the DataSource collections, so
        /// they are deleted only on the next SaveChanges; any section that is null is skipped.
        /// </summary>
        private void RemoveBlankRows()
        {
            try {
                if (DataSource.B2BOR!=null)
                {
                    var b2bor = new List<GSTR4Annual.B2borInvoices>();
                    b2bor = DataSource.B2BOR.Where(x => (x.Ctin == "" || x.Ctin == null) && x.PlaceOfSupply == null && x.TradeName == null && x.TaxableValue == null && x.Rate == null).ToList();
                    if (b2bor != null && b2bor.Count > 0)
                        DatabaseContext.dbB2BOR.RemoveRange(b2bor);
                }
                if (DataSource.B2BR!=null)
                {
                    var b2br = new List<GSTR4Annual.B2brInvoices>();
                    b2br = DataSource.B2BR.Where(x => (x.Ctin == "" || x.Ctin == null) && x.PlaceOfSupply == null && x.TaxableValue == null && x.Rate == null).ToList();
                    if (b2br != null && b2br.Count > 0)
                        DatabaseContext.dbB2BR.RemoveRange(b2br);
                }
                if (DataSource.B2BUR!=null)
                {
                    var b2bur = new List<GSTR4Annual.B2burInvoices>();
                    // The unregistered-supplier test treats a row as blank when either
                    // PlaceOfSupply is an empty string or CounterpartyPAN is null, together with
                    // the other fields being null.
                    b2bur = DataSource.B2BUR.Where(x => (x.PlaceOfSupply == "" || x.CounterpartyPAN == null) && x.ReverseCharge == null && x.TradeName == null && x.SupplyType == null && x.TaxableValue == null && x.Rate == null).ToList();
                    if (b2bur != null && b2bur.Count > 0)
                        DatabaseContext.dbB2BUR.RemoveRange(b2bur);
                }
                if (DataSource.Imps!=null)
                {
                    var imps = new List<GSTR4Annual.ImpsInvoices>();
                    imps = DataSource.Imps.Where(x => (x.PlaceOfSupply == "" || x.PlaceOfSupply == null) && x.CheckSum == null && x.TaxableValue == null && x.Rate == null).ToList();
                    if (imps != null && imps.Count > 0)
                        DatabaseContext.dbImps.RemoveRange(imps);
                }
                if (DataSource.OutSupply!=null)
                {
                    var outSupply = new List<GSTR4Annual.OutwardSupply>();
                    // An outward supply row counts as blank only when rate, taxable value and all
                    // three tax amounts are null.
                    outSupply = DataSource.OutSupply.Where(x => x.Rate == null && x.TaxableValue == null && x.IgstAmount == null && x.CgstAmount == null && x.SgstAmount == null).ToList();
                    if (outSupply != null && outSupply.Count > 0)
                        DatabaseContext.dbOutSupply.RemoveRange(outSupply);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
    #endregion

    #region Load

        public async Task LoadGSTR4AnnualData()
        { try {
            // This early return happens before InProgress is set, so the busy state is left
            // untouched.
            if (DatabaseContext == null || string.IsNullOrEmpty(FilingPeriod) || string.IsNullOrEmpty(ViewMode)) return;
            LicenseVersion = Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion);
            Logger.Debug("Entered LoadGSTR4AnnualData");
            InProgress = true;
            ProgressPanel.progressText = "Loading...";
            await Task.Delay(100);
            // Takes the first record for this client, period and view mode; any further matches
            // are ignored.
            var data = await DatabaseContext.dbGstr4Annual.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.ViewMode == ViewMode).FirstOrDefaultAsync();
            if (data != null)
            {
                Gstr4AnnualId = data.Gstr4AnnualId;
                ProgressPanel.dbLastAction = "GSTR4Annual Loaded for " + FilingPeriod;
            }
            else
            {
                // A new record is saved at once so that its Gstr4AnnualId is set before new grid
                // rows are stamped with it.
                data = DatabaseContext.dbGstr4Annual.Create();
                data.ClientId = TaxPayerID;
                data.FilingPeriod = FilingPeriod;
                data.GSTIN = GSTIN;
                data.ViewMode = ViewMode;
                DatabaseContext.dbGstr4Annual.Add(data);
                    // At this point DataSource still refers to the previously loaded record,
                    // because it is reassigned only further down, so the blank rows cleared here
                    // belong to that earlier data.
                    RemoveBlankRows();
                    await DatabaseContext.SaveChangesAsync();
                Gstr4AnnualId = data.Gstr4AnnualId;
                    ProgressPanel.dbLastAction = "Gstr4Annual Loaded for " + FilingPeriod;
            }
            // GSTIN is overwritten with the current value even for a record that was found, not
            // just a new one.
            data.GSTIN = GSTIN;
            // Dependent objects are loaded before DataSource is assigned and totals are computed
            // from it.
            LoadDatasourceDependentObject(data);
            DataSource = data;
            LoadTotal(this);
            // The busy flag stays set through the grid and tab reset and is cleared only at the
            // end.
            InProgress = true;
                sfB2bor.GroupColumnDescriptions.Clear();
                sfB2br.GroupColumnDescriptions.Clear();
                sfB2bur.GroupColumnDescriptions.Clear();
                sfImps.GroupColumnDescriptions.Clear();
                sfOutwardSupply.GroupColumnDescriptions.Clear();
                sfInwardSupply.GroupColumnDescriptions.Clear();
                sfTdsTcs.GroupColumnDescriptions.Clear();
                // Failures in the tab colour reset and in adding blank rows are swallowed here, so
                // they never reach DBError and do not abort the load.
                try
                {
                    TabB2BOR.Foreground = Brushes.Black;
                    TabB2BR.Foreground = Brushes.Black;
                    TabB2BUR.Foreground = Brushes.Black;
                    TabIMPS.Foreground = Brushes.Black;
                    TabOutwardSupply.Foreground = Brushes.Black;
                    TabInwardSupply.Foreground = Brushes.Black;
                    TabTdsTcs.Foreground = Brushes.Black;
                    TabCmp.Foreground = Brushes.Black;
                    AddBlankRows(this);
            }
                catch (Exception) { }
                
        }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            // This line sits outside the try block, so the busy state is cleared both after a
            // successful load and after a logged error.
            InProgress = false;
        }
    #endregion
    }
}
