/*
 * Loads or creates the annual purchase register for the current client and financial year, and
 * handles editing in its grid: adding blank rows on paste or Down-arrow, clearing a cell on
 * Delete, marking every saved row for deletion, and saving. LoadAnnualPurchaseRegister sets
 * AnnualPurchaseRegId, which the paste and key handlers copy onto each row they create, so loading
 * must come first. Deletions and new rows stay in the database context until SaveChangesAsync
 * runs, as SaveAnnualPurchaseRegData does after discarding blank rows.
 */
using GenerateUDIN;
using Microsoft.Win32;
using Newtonsoft.Json;
using Syncfusion.Data.Extensions;
using Syncfusion.XlsIO;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Syncfusion.Windows.Shared;
using Syncfusion.UI.Xaml.Grid;
using System.Data.Entity;
using System.Runtime.CompilerServices;
using EvviTo.Core;
using EvviTo.Controls.Common;
using System.IO;
using Microsoft.CSharp;
using System.Threading.Tasks;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for AnnualPurchaseReg.xaml
    /// </summary>
    public partial class AnnualPurchaseReg:ApiUCBase
    {
        /// <summary>
        /// Key of the loaded register header. It stays zero until LoadAnnualPurchaseRegister
        /// assigns it, so rows added before a load get zero as their PurchaseRegisterId.
        /// </summary>
        int AnnualPurchaseRegId;


        #region Copy Paste  & Delete

        private void SfGrid_GridPasteContent(object sender, GridCopyPasteEventArgs e)
        {
            try
            {
                // Splitting on newline gives one more piece than there are newline characters, so
                // this counts newlines. For example, "a\nb\n" splits into three pieces, giving 2,
                // while "a\nb" gives 1.
                Int32 lineCount = System.Text.RegularExpressions.Regex.Split(System.Windows.Clipboard.GetText(), @"\n").Count() - 1;
                SfDataGrid dataGrid = (SfDataGrid)sender;
                dynamic collection = dataGrid.ItemsSource;
                // New rows take the runtime type of the current row. With no current item, the
                // GetType call throws and the catch logs the error.
                dynamic EditRow = dataGrid.CurrentItem;
                var objectrecord = EditRow.GetType();
                // One blank row per counted line is appended to the end of the bound collection
                // through dynamic dispatch.
                for (int i = 0; i < lineCount; i++)
                {
                    var testData = Activator.CreateInstance(objectrecord);
                    testData.PurchaseRegisterId = AnnualPurchaseRegId;
                    collection.Add(testData);
                }
            }
            catch (Exception ex) { Logger.DBError(ex, ProgressPanel); }
        }

        private void GridKeyDownEvent(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Delete)
                {
                    var dataGrid = (SfDataGrid)sender;
                    // In cell selection mode the row comes from the first selected cell, otherwise
                    // from the first selected item. With nothing selected, the indexer throws and
                    // the error is only logged.
                    var currentItem = (dataGrid.SelectionUnit == GridSelectionUnit.Cell) ? dataGrid.GetSelectedCells()[0].RowData : dataGrid.SelectedItems[0];
                    // Only a non-null value in the current column is cleared, by writing null
                    // through the view's property accessor.
                    if (dataGrid.View.GetPropertyAccessProvider().GetValue(currentItem, dataGrid.CurrentColumn.MappingName) != null)
                    {
                        string name = dataGrid.CurrentColumn.MappingName;
                        dataGrid.View.GetItemProperties().SetValue(currentItem, null, name);
                    }
                    // The end-edit handler runs with null args whether or not a value was cleared,
                    // so its post-edit work also follows every Delete.
                    CurrentCellEndEditEvent(sender, null);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

        }
        private void AddRowOnKeyDown(object sender, CurrentCellActivatedEventArgs args)
        {
            try
            {
                // This runs on cell activation but acts only if Down is held at that moment.
                if (Keyboard.IsKeyDown(Key.Down))
                {
                    SfDataGrid dataGrid = (SfDataGrid)sender;
                    dynamic collection = dataGrid.ItemsSource;
                    dynamic selectedIndex = dataGrid.SelectedIndex;
                    // A row is appended when the selection is in the last two rows. For example,
                    // with 10 rows, index 8 or 9 adds an eleventh row, which keeps a spare row
                    // below the cursor.
                    if (selectedIndex >= (collection.Count - 2))
                    {
                        Type type = dataGrid.SelectedItem.GetType();
                        dynamic testData = Activator.CreateInstance(type);
                        testData.PurchaseRegisterId = AnnualPurchaseRegId;
                        collection.Add(testData);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

        }
        /// <summary>
        /// Method to Save information updated in DataGrid
        /// </summary>
        /// <returns></returns>
        public async Task SaveAnnualPurchaseRegData()
        {
            try
            {
                Logger.Debug("Entered SaveAnnualPurchaseRegData");
                this.InProgress = true;
                ProgressPanel.progressText = "Saving...";
                // The short await returns control before the save so the progress text can be
                // shown.
                await Task.Delay(100);
                // Blank rows are removed from the context before SaveChangesAsync so they are not
                // persisted.
                RemoveBlankRows();
                var temp = await DatabaseContext.SaveChangesAsync();
                this.ProgressPanel.dbLastAction = "Local: Annual Purchase Register Saved to Database.";
                ProgressPanel.progressText = "";
                Logger.Debug("Exited SaveAnnualPurchaseRegData");
            }
            catch (Exception ex) { Logger.DBError(ex, ProgressPanel); }
            // InProgress is reset after the try/catch, so it clears even when the save fails.
            this.InProgress = false;
        }
        private void RemoveBlankRows()
        {
            try
            {
                if (DataSource.AnnualPurchaseRegisterDetails != null)
                {
                    List<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> blankReg = new List<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>();
                    // A row counts as blank only when SupplierGstin is null or empty and
                    // TaxableValue, Igst and Cgst have no value. No other field is checked.
                    blankReg = DataSource.AnnualPurchaseRegisterDetails.Where(x => string.IsNullOrEmpty(x.SupplierGstin) && !x.TaxableValue.HasValue && !x.Igst.HasValue && !x.Cgst.HasValue).ToList();
                    if (blankReg != null && blankReg.Count > 0)
                    {
                        DatabaseContext.dbAnnualPurchaseRegisterDetails.RemoveRange(blankReg);
                    }
                }
            }
            catch (Exception ex) { Logger.Error(ex); }
        }
        public async Task LoadAnnualPurchaseRegister()
        {
            try
            {
                // Without a context the method returns before InProgress is touched.
                if (DatabaseContext == null)
                    return;
                LicenseVersion = Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion);
                Logger.Debug("Entered LoadAnnualPurchaseRegister");
                this.InProgress = true;
                ProgressPanel.progressText = "Loading...";
                await Task.Delay(100);
                // The first register matching the client and FY is used.
                var dsAnn = await DatabaseContext.dbAnnualPurchaseRegister.FirstOrDefaultAsync(s => s.ClientId == TaxPayerID && s.FY == FY);
                if (dsAnn != null)
                {
                    AnnualPurchaseRegId = dsAnn.PurchaseRegisterId;
                    this.ProgressPanel.dbLastAction = "Annual Purchase Register Loaded for " + FY;
                }
                else
                {
                    // With no existing register, a header is created and saved at once.
                    // PurchaseRegisterId is read after that save, so it carries the stored key.
                    dsAnn = DatabaseContext.dbAnnualPurchaseRegister.Create();
                    dsAnn.ClientId = TaxPayerID;
                    dsAnn.FY = FY;
                    dsAnn.GSTIN = GSTIN;
                    DatabaseContext.dbAnnualPurchaseRegister.Add(dsAnn);
                    await DatabaseContext.SaveChangesAsync();
                    AnnualPurchaseRegId = dsAnn.PurchaseRegisterId;
                    this.ProgressPanel.dbLastAction = "Annual Purchase Register  Loaded for " + FY;
                }
                // GSTIN is overwritten on every load, including existing registers. The change is
                // tracked and written on the next save.
                dsAnn.GSTIN = GSTIN;
                this.DataSource = dsAnn;
                LoadTotal(this);
                // InProgress is set again here and cleared only after the try/catch below.
                this.InProgress = true;
                sfAnnualPurchaseReg.GroupColumnDescriptions.Clear();
                try
                {
                    // Any failure in AddBlankRows is swallowed so that LoadSummary still runs.
                    AddBlankRows(this);
                }
                catch (Exception)
                {
                }
                LoadSummary();
            }
            catch (Exception ex) { Logger.DBError(ex, ProgressPanel); }
            this.InProgress = false;
        }

        private async void OnDeleteAllRowsClick(object sender, RoutedEventArgs e)
        {
            try
            {
                ContextMenu contextMenu = (ContextMenu)((MenuItem)sender).Parent;
                var item = (SfDataGrid)contextMenu.PlacementTarget;
                var itemssources = item.ItemsSource;
                List<object> list = new List<object>();
                bool marked = false;
                if (MessageBox.Show("Do you want to delete All Rows (Records) for selected schedule?", "EvviTo - Delete Rows", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    if (item.SelectionUnit == GridSelectionUnit.Cell)
                    {
                        var abc = item.GetSelectedCells();
                        list = new List<object>();
                        foreach (var s in abc)
                        {
                            list.Add(s.RowData);
                        }
                        // Distinct never empties a non-empty list, so this just checks that any
                        // cell is selected. The selection only gates the action; it does not limit
                        // which rows are deleted.
                        if (list.Distinct().ToList().Count()>0)
                        {
                            marked = true;
                            // Every detail row with Id above zero is marked Deleted, whatever is
                            // selected. Rows with Id of zero or less are left as they are.
                            var items = DataSource.AnnualPurchaseRegisterDetails.Where(x => x.Id > 0).ToList();
                            if (items != null)
                            {
                                // The loop empties only the local copy. The grid collection keeps
                                // its items until the context is saved.
                                while (items.Count() > 0)
                                {
                                    DatabaseContext.Entry(items[0]).State = EntityState.Deleted;
                                    items.Remove(items[0]);
                                }
                            }
                            await Task.Delay(10);

                        }
                    }
                    else if (item.SelectedItems.Count() > 0)
                    {
                        marked = true;
                        var items = DataSource.AnnualPurchaseRegisterDetails.Where(x => x.Id > 0).ToList();
                        if (items != null)
                        {
                            while (items.Count() > 0)
                            {
                                DatabaseContext.Entry(items[0]).State = EntityState.Deleted;
                                items.Remove(items[0]);
                            }

                        }
                        await Task.Delay(10);
                    }
                    // The message appears only when the selection check let the deletion run.
                    if (marked)
                        MessageBox.Show("All Rows Deleted Successfully.");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #endregion

        private void FYSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The original sender and args are passed on to FYChanged subscribers; with none,
            // nothing happens.
            FYChanged?.Invoke(sender, e);
        }

        private void btnDownloadTemplate_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var downloadUploadFormatLink = "https://products.example/Updates/GSTTemplate/PurchaseRegisterTemplate.xlsx";
                // The template address is handed to explorer.exe, which opens it with the system's
                // default handler.
                System.Diagnostics.Process.Start("explorer.exe", downloadUploadFormatLink);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

    }
}
