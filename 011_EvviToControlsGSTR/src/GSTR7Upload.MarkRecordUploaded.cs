/*
 * Marks the selected TDS and TDSA rows of the GSTR7 grid as uploaded when the user picks the
 * context-menu item. The handler first refuses the action if the return status shows the return as
 * filed or submitted. It then reaches the grid through the menu's placement target and collects
 * row objects from either cell or row selection. Each qualifying row gets ctlUploadFlag set to "U"
 * and its DatabaseContext entry marked Modified.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Controls.Notification;
using Syncfusion.Windows.Shared;
using EvviTo.Controls.Common;
using EvviTo.Core;
#pragma warning disable CS0162
namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// User control created for upload of GSTR7 transactions
    /// </summary>
    public partial class GSTR7Upload
    {
        private void OnMarkRecordUploadedClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // This is a substring match, so any status containing either phrase blocks the
                // action; a null status passes, because the null-conditional yields null, which is
                // not equal to true.
                if (ReturnStatus?.Contains("Return Filed") == true
                    || ReturnStatus?.Contains("Submitted") == true)
                {
                    MessageBox.Show("This Action Not Allowed as your Return Status is '" + ReturnStatus + "'");
                    return;
                }

                // The sender must be a MenuItem inside a ContextMenu opened on an SfDataGrid; any
                // other arrangement throws an invalid cast, which the catch block logs.
                var mi = (MenuItem) sender;
                var cm = (ContextMenu) mi.Parent;

                var grid = (SfDataGrid) cm.PlacementTarget;

                if (grid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    var selectedCells = grid.GetSelectedCells();
                    var lstItems = new List<object>();
                    foreach (var item in selectedCells)
                    {
                        lstItems.Add(item.RowData);
                    }
                    // Cells selected in the same row share one RowData object, so Distinct keeps
                    // one entry per row; three selected cells in one row give a single update.
                    var lstModel = lstItems.Distinct().ToList();
                    if (lstModel != null && lstModel.Count > 0)
                    {
                        foreach (var item in lstModel)
                        {
                            dynamic model = item;
                            bool isTDS;
                            // Rows are matched by class name only, and a TDS or TDSA row with
                            // InvId of 0 or less is left unchanged.
                            switch (item.GetType().Name)
                            {
                                case "TDS" :
                                case "TDSA" :
                                    isTDS = model.InvId > 0; break;
                                default :
                                    isTDS = false; break;
                            }

                            if (isTDS == true)
                            {
                                model.ctlUploadFlag = "U";
                                DatabaseContext.Entry(model).State = System.Data.Entity.EntityState.Modified;
                            }
                        }
                    }
                }
                else
                {
                    // In row selection mode, the selected items are copied into a separate list
                    // before any flag is changed.
                    var lstSelectedRecords = new List<object>();
                    for (var i = 0; i < grid.SelectedItems.Count; i++)
                    {
                        var item = grid.SelectedItems[i];
                        lstSelectedRecords.Add(item);
                    }

                    foreach (var item in lstSelectedRecords)
                    {
                        bool isTDS;
                        switch (grid.SelectedItems[0].GetType().Name)
                        {
                            case "TDS":
                            case "TDSA":
                                isTDS = ((dynamic) item).InvId > 0; break;
                            default:
                                isTDS = false; break;
                        }
                        if (isTDS == true)
                        {
                            dynamic model = item;
                            model.ctlUploadFlag = "U";
                            DatabaseContext.Entry(model).State = System.Data.Entity.EntityState.Modified;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Failures are only logged; the user sees no message.
                Logger.Error(ex);

            }
        }
    }
}
