/*
 * Handles the context-menu actions of this control's data grids: deleting selected rows, print
 * preview, export to Excel or PDF, and preparing new rows added in the grid. Each menu handler
 * walks from the clicked MenuItem to its ContextMenu's PlacementTarget to reach the SfDataGrid it
 * acts on. Delete marks each row that has a positive Id as Deleted in DatabaseContext, and takes
 * the row out of the grid's ItemsSource only when its Gstr9Id is positive. Exceptions in every
 * handler are logged and not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using System.Xml.Serialization;
using EvviTo.API.OtherApi;
using EvviTo.BSAL.BusinessLogic;
using EvviTo.Controls.GSTR.Tools;
using EvviTo.Controls.Common;
using EvviTo.Core;
using System.Windows.Forms;

using GenerateUDIN;
using MessageBox = System.Windows.MessageBox;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.Controls.GSTR.Controls;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9NewUpload.xaml
    /// </summary>
    /// 

    public partial class GSTR9NewUpload : ApiUCBase
    {
        /// <summary>
        /// Being async void, this handler cannot pass exceptions to its caller, so the whole body
        /// sits in the try block; the short delay yields to the dispatcher before the dialog and
        /// grid work run.
        /// </summary>
        public async void OnDeleteClick(object sender, RoutedEventArgs e)
        {
            try
            {
                await Task.Delay(20);

                // These casts assume the menu item sits directly in a ContextMenu opened on an
                // SfDataGrid; any other layout throws InvalidCastException, which is only logged.
                var menuItem = (System.Windows.Controls.MenuItem)sender;
                var contextMenu = (System.Windows.Controls.ContextMenu)menuItem.Parent;
                var item = (Syncfusion.UI.Xaml.Grid.SfDataGrid)contextMenu.PlacementTarget;
                // Held as dynamic so that Remove binds at run time to whatever collection type the
                // grid is bound to.
                dynamic itmSource = item.ItemsSource;

                if (System.Windows.MessageBox.Show($"Do you want to Delete Selected Rows?", "GalreRen GST - Delete Row", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // With cell selection, several selected cells in one row each report the same
                    // RowData.
                    if (item.SelectionUnit == Syncfusion.UI.Xaml.Grid.GridSelectionUnit.Cell)
                    {
                        var selectedCells = item.GetSelectedCells();
                        List<object> lstRowss = new List<object>();
                        foreach (var cellInfo in selectedCells)
                        {
                            lstRowss.Add(cellInfo.RowData);
                        }
                        // Distinct uses default equality, so each row is handled once: for
                        // example, three cells selected across two rows give three entries here
                        // and two after Distinct.
                        var lstExactRows = lstRowss.Distinct().ToList();

                        if (lstExactRows != null && lstExactRows.Count > 0)
                        {
                            foreach (var RowItem in lstExactRows)
                            {
                                dynamic DelItem = RowItem;
                                bool blnDeleteEntityFromDB = false;
                                // The type name is read from the row being deleted.
                                var strName = RowItem.GetType().Name;
                                // Only rows with a positive Id are marked for database deletion;
                                // rows with Id 0 or less are left untracked.
                                if (DelItem.Id > 0)
                                    blnDeleteEntityFromDB = true;
                                else
                                    blnDeleteEntityFromDB = false;

                                if (blnDeleteEntityFromDB)
                                {
                                    dynamic EntityToBeDeleted = RowItem;
                                    // Setting the Entity Framework state only records the
                                    // deletion; the row leaves the database when the context is
                                    // saved.
                                    DatabaseContext.Entry(EntityToBeDeleted).State = System.Data.Entity.EntityState.Deleted;
                                }
                                // A row whose Gstr9Id is 0 or less stays in the grid, even if it
                                // was marked Deleted just above.
                                if (DelItem.Gstr9Id > 0)
                                {
                                    itmSource.Remove(DelItem);
                                }
                            }
                        }

                    }
                    else
                    {
                        // The selection is copied first, because removing a row from the source
                        // also drops it from the selection.
                        foreach (dynamic DelItem in ((Syncfusion.UI.Xaml.Grid.SfGridBase)item).SelectedItems.ToList())
                        {
                            bool blnDeleteEntityFromDB = false;
                            var strName = DelItem.GetType().Name;
                            if (DelItem.Id > 0)
                                blnDeleteEntityFromDB = true;
                            else
                                blnDeleteEntityFromDB = false;

                            if (blnDeleteEntityFromDB)
                            {
                                dynamic EntityToBeDeleted = DelItem;
                                DatabaseContext.Entry(EntityToBeDeleted).State = System.Data.Entity.EntityState.Deleted;
                            }

                            if (DelItem.Gstr9Id > 0)
                            {
                                itmSource.Remove(DelItem);
                            }
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                // A failure partway through leaves rows handled before it marked or removed.
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Configures the grid's print settings before opening the preview: landscape pages with
        /// all columns scaled onto one page and stacked headers included.
        /// </summary>
        public async void OnPreviewSheetClick(object sender, RoutedEventArgs e)
        {
            try
            {
                await Task.Delay(20);

                var menuItem = (System.Windows.Controls.MenuItem)sender;
                var contextMenu = (System.Windows.Controls.ContextMenu)menuItem.Parent;
                var item = (Syncfusion.UI.Xaml.Grid.SfDataGrid)contextMenu.PlacementTarget;
                item.PrintSettings.AllowColumnWidthFitToPrintPage = true;
                item.PrintSettings.AllowPrintByDrawing = true;
                item.PrintSettings.AllowPrintStyles = true;
                item.PrintSettings.CanPrintStackedHeaders = true;
                item.PrintSettings.PrintPageOrientation = Syncfusion.UI.Xaml.Grid.PrintOrientation.Landscape;
                item.PrintSettings.PrintScaleOption = Syncfusion.UI.Xaml.Grid.PrintScaleOptions.FitAllColumnsonOnePage;
                item.PrintSettings.PrintPageFooterHeight = .5d;
                item.PrintSettings.PrintPageMargin = new Thickness(.25d);
                item.PrintSettings.PrintPageHeaderHeight = 30d;
                item.ShowPrintPreview();
            }
            catch (Exception ec)
            {
                Logger.DBError(ec, ProgressPanel);
            }
        }              
       
        private void OnExportToExcelClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The sender and event args are passed on unchanged, so the shared export works
                // from the same menu item.
                GSTR.Tools.SharedMethod.ExportToExcel(sender, e);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private void OnExportToPDFClick(object sender, RoutedEventArgs e)
        {
            try
            {
                GSTR.Tools.SharedMethod.ExportToPDF(sender, e);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Runs when the grid starts adding a row, so the new object's collection properties hold
        /// empty collections instead of null.
        /// </summary>
        private void AddNewRowInChildGrid(object sender, AddNewRowInitiatingEventArgs e)
        {
            try
            {
                var abc = e.NewObject.GetType();


                foreach (var property in abc.GetProperties())
                {
                    // PropertyInfo.ToString gives the property's type and name as text, so this
                    // matches any property whose type text contains ObservableCollection.
                    if (property.ToString().Contains("ObservableCollection"))
                    {
                        var propInfo = e.NewObject.GetType().GetProperty(property.Name);
                        var genericListType = typeof(System.Collections.ObjectModel.ObservableCollection<>);
                        // The new collection takes the property type's generic arguments: a
                        // property of type ObservableCollection<T> receives a new
                        // ObservableCollection<T>.
                        var constructedListType = genericListType.MakeGenericType(propInfo.PropertyType.GetGenericArguments());
                        var instance = Activator.CreateInstance(constructedListType);
                        // Any value the property already had on the new object is replaced.
                        propInfo.SetValue(e.NewObject, instance);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
    }
}
