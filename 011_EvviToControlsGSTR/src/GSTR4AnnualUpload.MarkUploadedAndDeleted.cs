/*
 * Two context-menu handlers for an invoice grid in the GSTR-4 annual upload control that change
 * flags on its records. Both do nothing when ReturnStatus contains "Return Filed" or "Submitted",
 * and both find the grid through the context menu's PlacementTarget. The first handler flags each
 * selected row that has a positive Id with ctlUploadFlag "U" and marks that entity Modified in
 * DatabaseContext. The second handler first checks the license and asks for confirmation. It then
 * uses the type of the first selected row to choose one DataSource section, and turns every record
 * in that section with ActionFlag "U" into "D".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.UI.Xaml.Grid;
using System.Linq;
using EvviTo.Core;
using EvviTo.Controls;
using EvviTo.Controls.Common;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4AnnualUpload.xaml
    /// </summary>
    public partial class GSTR4AnnualUpload : ApiUCBase
    {
        /// <summary>
        /// Sets ctlUploadFlag to "U" only on the rows the user selected, whether the grid is in
        /// cell or row selection mode.
        /// </summary>
        private void OnMarkRecordUploadedClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // A null ReturnStatus makes both tests false, so the action goes ahead. A status
                // such as "Return Filed - 2" contains a blocked phrase, so the action stops here.
                if (ReturnStatus?.Contains("Return Filed") == true || ReturnStatus?.Contains("Submitted") == true)
                {
                    MessageBox.Show("This Action Not Allowed as your Return Status is '" + ReturnStatus + "'");
                    return;
                }

                // sender is the MenuItem, its Parent is the ContextMenu, and PlacementTarget is
                // the grid the menu was opened on. A failing cast throws, and the catch below logs
                // it.
                var ContextMenu = (ContextMenu)((MenuItem)sender).Parent;
                SfDataGrid SourceGrid = (SfDataGrid)ContextMenu.PlacementTarget;
                var SelectedRows = SourceGrid.ItemsSource;
                // In cell mode the rows are taken from the selected cells. Several cells in one
                // row all give the same RowData.
                if (SourceGrid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    var cells = SourceGrid.GetSelectedCells();
                    var selectedrows = new List<dynamic>();
                    foreach (var cell in cells)
                        selectedrows.Add(cell.RowData);
                    // Distinct removes repeated rows, so each row is flagged once. For example,
                    // three selected cells across two rows give three entries, which reduce to two
                    // rows.
                    var row = selectedrows.Distinct().ToList();
                    if (row != null && row.Count > 0)
                    {
                        foreach (var y in row)
                        {
                            // Rows are dynamic, so Id is resolved at run time. Rows with Id 0 or
                            // less are skipped, and a row type without Id throws, which the catch
                            // below logs.
                            if (y.Id > 0)
                            {
                                y.ctlUploadFlag = "U";
                                // Setting the state to Modified makes Entity Framework treat the
                                // whole entity as changed, not just ctlUploadFlag.
                                DatabaseContext.Entry(y).State = System.Data.Entity.EntityState.Modified;
                            }
                        }
                    }
                }
                else
                {
                    // In row mode, the selected items are read by index instead.
                    for (int i = 0; i < SourceGrid.SelectedItems.Count(); i++)
                    {
                        dynamic row = SourceGrid.SelectedItems[i];
                        if (row.Id > 0)
                        {
                            row.ctlUploadFlag = "U";
                            DatabaseContext.Entry(row).State = System.Data.Entity.EntityState.Modified;
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                // Errors are only logged and the user sees nothing. Any rows flagged before the
                // failure stay flagged.
                Logger.Error(Ex);
            }
        }

        /// <summary>
        /// The selection only decides which section is processed. Every qualifying record in that
        /// section is changed, selected or not. It is async void because it is an event handler.
        /// </summary>
        private async void MarkAsDeleted(object sender, RoutedEventArgs e)
        {
            try
            {
                if (ReturnStatus?.Contains("Return Filed") == true || ReturnStatus?.Contains("Submitted") == true)
                {
                    MessageBox.Show("This Action not allowed as your Return Status is '" + ReturnStatus + "'");
                    return;
                }

                // The license check runs after the status check, so a filed return shows the
                // status message first.
                if (LicenseVersion == false)
                {
                    MessageBox.Show("This feature is available only in License Verion of software.");
                    return;
                }

                var ContextMenu = (ContextMenu)((MenuItem)sender).Parent;
                SfDataGrid SourceGrid = (SfDataGrid)ContextMenu.PlacementTarget;
                var SelectedRows = SourceGrid.ItemsSource;
                // Set once a section has been processed; it decides whether the success message
                // appears.
                bool marked = false;

                // Answering No skips the marking and the success message below.
                if (MessageBox.Show("Do you want to Mark All Record as Deleted for which TaxPayer Action is Uploaded?", "GalreRen GST - Delete Row", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    if (SourceGrid.SelectionUnit == GridSelectionUnit.Cell)//If Cell selection.
                    {
                        var cells = SourceGrid.GetSelectedCells();
                        var selectedrows = new List<object>();
                        foreach (var cell in cells)
                            selectedrows.Add(cell.RowData);
                        // Only the first distinct row is used below, to tell which invoice type
                        // the grid shows.
                        var row = selectedrows.Distinct().ToList();
                        if (row.Count() > 0)
                        {
                            // The runtime type's simple name is matched against the four
                            // GSTR4Annual types. Any other type matches no case, so nothing
                            // changes, yet marked still becomes true.
                            switch (row[0].GetType().Name)
                            {
                                case nameof(EvviTo.Core.GSTR4Annual.B2borInvoices):
                                    foreach (var y in DataSource.B2BOR)
                                    {
                                        // Only saved records already flagged "U" change. For
                                        // example, a record with Id 7 and flag "U" becomes "D"
                                        // with an empty ctlUploadFlag, while Id 0 or flag "D"
                                        // stays as it is. Unlike the upload handler, no
                                        // DatabaseContext state is set here.
                                        if (y.Id > 0 && y.ActionFlag == "U")
                                        {
                                            y.ActionFlag = "D";
                                            y.ctlUploadFlag = "";
                                        }
                                    };
                                    break;
                                case nameof(EvviTo.Core.GSTR4Annual.B2brInvoices):
                                    foreach (var y in DataSource.B2BR)
                                    {
                                        if (y.Id > 0 && y.ActionFlag == "U")
                                        {
                                            y.ActionFlag = "D";
                                            y.ctlUploadFlag = "";
                                        }
                                    };
                                    break;
                                case nameof(EvviTo.Core.GSTR4Annual.B2burInvoices):
                                    foreach (var y in DataSource.B2BUR)
                                    {
                                        if (y.Id > 0 && y.ActionFlag == "U")
                                        {
                                            y.ActionFlag = "D";
                                            y.ctlUploadFlag = "";
                                        }
                                    };
                                    break;
                                case nameof(EvviTo.Core.GSTR4Annual.ImpsInvoices):
                                    foreach (var y in DataSource.Imps)
                                    {
                                        if (y.Id > 0 && y.ActionFlag == "U")
                                        {
                                            y.ActionFlag = "D";
                                            y.ctlUploadFlag = "";
                                        }
                                    };
                                    break;
                            }

                            // The await yields for 10 ms, and the rest of the handler resumes on
                            // the captured WPF UI context, so the MessageBox call stays on the UI
                            // thread.
                            await Task.Delay(10);
                            marked = true;

                        }
                    }
                    else
                    {
                        // In row mode, the first selected item chooses the section, using the same
                        // mapping as the cell branch.
                        if (SourceGrid.SelectedItems.Count() > 0)
                        {
                            // Same type-name mapping and the same Id > 0 and ActionFlag "U" rule
                            // as the cell branch.
                            switch (SourceGrid.SelectedItems[0].GetType().Name)
                            {
                                case nameof(EvviTo.Core.GSTR4Annual.B2borInvoices):
                                    foreach (var y in DataSource.B2BOR)
                                    {
                                        if (y.Id > 0 && y.ActionFlag == "U")
                                        {
                                            y.ActionFlag = "D";
                                            y.ctlUploadFlag = "";
                                        }
                                    };
                                    break;
                                case nameof(EvviTo.Core.GSTR4Annual.B2brInvoices):
                                    foreach (var y in DataSource.B2BR)
                                    {
                                        if (y.Id > 0 && y.ActionFlag == "U")
                                        {
                                            y.ActionFlag = "D";
                                            y.ctlUploadFlag = "";
                                        }
                                    };
                                    break;
                                case nameof(EvviTo.Core.GSTR4Annual.B2burInvoices):
                                    foreach (var y in DataSource.B2BUR)
                                    {
                                        if (y.Id > 0 && y.ActionFlag == "U")
                                        {
                                            y.ActionFlag = "D";
                                            y.ctlUploadFlag = "";
                                        }
                                    };
                                    break;
                                case nameof(EvviTo.Core.GSTR4Annual.ImpsInvoices):
                                    foreach (var y in DataSource.Imps)
                                    {
                                        if (y.Id > 0 && y.ActionFlag == "U")
                                        {
                                            y.ActionFlag = "D";
                                            y.ctlUploadFlag = "";
                                        }
                                    };
                                    break;
                            }
                            // Same yield as the cell branch before the success flag is set.
                            await Task.Delay(10);
                            marked = true;

                        }
                    }
                }
                // This is shown after a section has been processed, whether or not any record
                // actually changed its flag.
                if (marked)
                    MessageBox.Show("All Mark for Delete Successfully.");
            }
            catch (Exception Ex)
            {
                // Failures, such as a cast error or a null DataSource section, are logged, and no
                // success message is shown.
                Logger.Error(Ex);
            }
        }


    }
}
