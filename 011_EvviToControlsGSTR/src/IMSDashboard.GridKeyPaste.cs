/*
 * Clears a grid cell when the Delete key is pressed, then reruns the end-of-edit logic for the
 * kind of row that was changed. The row is taken from the first selected cell or item, and the
 * value at the current column's mapping name is set to null through the view's item properties.
 * The runtime class name of the grid's current item then picks which end-edit handler to call,
 * each with a null argument. Any exception in this path is logged and not rethrown.
 */
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.API;
using EvviTo.Controls;
using EvviTo.Controls.Common;
using EvviTo.Core;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Data;
using Syncfusion.XlsIO;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for IMSDashboard.xaml
    /// </summary>
    public partial class IMSDashboard : ApiUCBase
    {

        private void SfGrid_GridPasteContent(object sender, GridCopyPasteEventArgs e)
        {
        }

        private void GridKeyDownEvent(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Delete)
                {
                    SfDataGrid grid = (SfDataGrid)sender;
                    // In cell selection mode the row comes from the first selected cell, otherwise
                    // from the first selected item, so only one row is cleared even when several
                    // are selected; an empty selection throws here and lands in the catch.
                    object currentRowData = grid.SelectionUnit == GridSelectionUnit.Cell ? grid.GetSelectedCells()[0].RowData : grid.SelectedItems[0];
                    var prop = grid.View.GetPropertyAccessProvider().GetValue(currentRowData, grid.CurrentColumn.MappingName);
                    // A cell that is already null is not written again.
                    if (prop != null)
                    {
                        string mapping = grid.CurrentColumn.MappingName;
                        var rowCollections = grid.View.GetItemProperties();
                        rowCollections.SetValue(currentRowData, null, mapping);
                    }
                    // The match is on the runtime type name of CurrentItem rather than
                    // currentRowData; a type name not listed falls to default and no end-edit
                    // handler runs.
                    switch (grid.CurrentItem.GetType().Name)
                    {
                        case "B2BInv":
                            // The handler is called with a null argument, so it must not depend on
                            // edit-event details.
                            CurrentCellEndEditB2BEvent(sender, null);
                            break;
                        case "B2BAInv":
                            CurrentCellEndEditB2BAEvent(sender, null);
                            break;
                        case "B2BCreditDebit":
                            CurrentCellEndEditB2BCDNREvent(sender, null);
                            break;
                        case "B2BCreditDebitAmendment":                                                       
                            CurrentCellEndEditB2BCDNRAEvent(sender, null);
                            break;
                        case "EcomDetails":
                            CurrentCellEndEditEcomEvent(sender, null);
                            break;
                        case "EcomaDetails":
                            CurrentCellEndEditEcomaEvent(sender, null);
                            break;
                        case "IMPGDetail":
                            CurrentCellEndEditIMPGEvent(sender, null);
                            break;
                        case "IMPGADetail":
                            CurrentCellEndEditIMPGAEvent(sender, null);
                            break;
                        case "IMPGSezDetail":
                            CurrentCellEndEditIMPGSEZEvent(sender, null);
                            break;
                        case "IMPGSezaDetail":
                            CurrentCellEndEditIMPGSEZAEvent(sender, null);
                            break;                        
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged, so the key press goes on without any message to the
                // user.
                Logger.Error(ex);
            }
        }

        private void Grid_ItemsSourceChanged(object sender, GridItemsSourceChangedEventArgs e)
        {
          
        }
    }
}
