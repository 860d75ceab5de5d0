/*
 * Context-menu handlers for data grids: deleting selected rows, print preview, and export to Excel
 * or PDF. The delete and preview handlers find their grid by casting the sender MenuItem to its
 * parent ContextMenu and taking its PlacementTarget. Delete marks rows with a positive Id as
 * Deleted in DatabaseContext and removes rows with a positive Gstr9AId from the grid's bound
 * collection. Nothing here saves the context. Excel and PDF export are passed straight to
 * SharedMethod.
 */
namespace EvviTo.Controls.GSTR
{
    using Syncfusion.UI.Xaml.Grid;
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using EvviTo.Controls.Common;
    using EvviTo.Controls.GSTR.Tools;
    using EvviTo.Core;

    /// <seealso cref="EvviTo.Controls.Common.ApiUCBase" />
    /// <seealso cref="System.Windows.Markup.IComponentConnector" />
    public partial class GSTR9AUpload : ApiUCBase
    {
        #region Events
        /// <summary>
        /// Called when [delete click].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        public async void OnDeleteClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Yields briefly. ConfigureAwait(true) resumes on the captured UI context, which
                // the grid and MessageBox calls that follow need.
                await Task.Delay(10).ConfigureAwait(true);

                SfDataGrid selectedgrid = (SfDataGrid)((ContextMenu)((MenuItem)sender).Parent).PlacementTarget;
                // The ItemsSource is held as dynamic so Remove binds at runtime to whatever
                // collection type the grid is bound to.
                dynamic iitemsource = selectedgrid.ItemsSource;
                var msgresult = MessageBox.Show("Do you want to Delete Selected Rows?", "GalreRen GST - Delete Row", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (msgresult == MessageBoxResult.Yes)
                {
                    // In cell selection mode a row can appear once per selected cell, so row
                    // objects are gathered from the cells before any action is taken.
                    if (selectedgrid.SelectionUnit == GridSelectionUnit.Cell)
                    {
                        List<GridCellInfo> selectedcells = selectedgrid.GetSelectedCells();
                        var rowdatalist = new List<object>();
                        foreach (GridCellInfo lselectedcell in selectedcells)
                        {
                            rowdatalist.Add(lselectedcell.RowData);
                        }

                        // Removes duplicates by the items' equality. For example, three selected
                        // cells in row A and two in row B give five entries but two distinct rows.
                        var distinctrowdatalist = rowdatalist.Distinct().ToList();
                        if (distinctrowdatalist != null && distinctrowdatalist.Count > 0)
                        {
                            foreach (var item in distinctrowdatalist)
                            {
                                dynamic inward = item;
                                // The row is only marked Deleted in the context when its Id is
                                // positive. A row with Id 0 or less is left untouched in the
                                // context.
                                if (inward.Id > 0)
                                {
                                    DatabaseContext.Entry(inward).State = EntityState.Deleted;
                                }
                                // The row leaves the bound collection only when its Gstr9AId is
                                // positive.
                                if (inward.Gstr9AId > 0)
                                    iitemsource.Remove(inward);
                            }
                        }
                    }
                    else
                    {
                        // SelectedItems is copied first so that removing items from the source
                        // cannot change the collection while its indexes are being read.
                        List<object> removableitems = new List<object>();
                        for (int i = 0; i < selectedgrid.SelectedItems.Count(); i++)
                        {
                            var iteminseletedgrid = selectedgrid.SelectedItems[i];
                            removableitems.Add(iteminseletedgrid);
                        }
                        foreach (dynamic item in removableitems)
                        {
                            if (item.Id > 0)
                                DatabaseContext.Entry(item).State = EntityState.Deleted;
                            if (item.Gstr9AId > 0)
                                iitemsource.Remove(item);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a sender that is not a MenuItem inside a ContextMenu on
                // an SfDataGrid, is logged and not rethrown.
                Logger.Error(ex);
            }

        }

        /// <summary>
        /// Called when [preview sheet click].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        public async void OnPreviewSheetClick(object sender, RoutedEventArgs e)
        {
            try
            {
                await Task.Delay(10).ConfigureAwait(true);
                SfDataGrid selectedgrid = (SfDataGrid)((ContextMenu)((MenuItem)sender).Parent).PlacementTarget;
                // These print settings are set on the grid itself on every click, so they stay in
                // place for later prints of the same grid.
                selectedgrid.PrintSettings.AllowColumnWidthFitToPrintPage = true;
                selectedgrid.PrintSettings.AllowPrintByDrawing = true;
                selectedgrid.PrintSettings.AllowPrintStyles = true;
                selectedgrid.PrintSettings.CanPrintStackedHeaders = true;
                selectedgrid.PrintSettings.PrintPageOrientation = PrintOrientation.Landscape;
                selectedgrid.PrintSettings.PrintScaleOption = PrintScaleOptions.FitAllColumnsonOnePage;
                selectedgrid.PrintSettings.PrintPageFooterHeight = 0.5;
                selectedgrid.PrintSettings.PrintPageMargin = new Thickness(0.25);
                selectedgrid.PrintSettings.PrintPageHeaderHeight = 30;
                selectedgrid.ShowPrintPreview();
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, this one logs through DBError and passes
                // ProgressPanel along with the exception.
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Called when [export to excel click].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void OnExportToExcelClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The sender and event args are forwarded unchanged. Exceptions from the export
                // are logged rather than propagated.
                SharedMethod.ExportToExcel(sender, e);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        } //End Export To Excel Function


        /// <summary>
        /// Called when [export to PDF click].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void OnExportToPDFClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // This follows the same pattern as the Excel export, with SharedMethod doing all
                // of the PDF work.
                SharedMethod.ExportToPDF(sender, e);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        } //End Export To PDF Function

        #endregion events
    }
}
