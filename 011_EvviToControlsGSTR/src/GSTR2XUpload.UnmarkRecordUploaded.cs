/*
 * Clears the upload flag on the grid rows picked from a context menu, unless the return status
 * shows the return was filed or submitted. The grid is reached through the menu's placement
 * target. Rows come from the selected cells or the selected rows, depending on the grid's
 * selection unit. In both paths, a row with a positive Id and a receiver action that is not
 * excluded is also marked Modified in DatabaseContext. Other rows have their flag cleared in
 * memory only. Any exception is logged, not shown.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Syncfusion.UI.Xaml.Grid;
using System.Windows.Controls;
using System.Windows;
using System.ComponentModel.DataAnnotations;
using Syncfusion.XlsIO;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2X.xaml
    /// </summary>
    public partial class GSTR2XUpload : ApiUCBase
    {
        private void OnUnmarkRecordUploadedClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // A null ReturnStatus passes this check, because the null-conditional gives null
                // and null == true is false.
                if (ReturnStatus?.Contains("Return Filed")	== true || ReturnStatus?.Contains("Submitted")	== true)
                {
                    MessageBox.Show("This Action Not Allowed as your Return Status is '"+ReturnStatus+"'");
                    return;
                }
                // The casts go from the clicked MenuItem to its ContextMenu and then to the
                // SfDataGrid it opened on. A sender of another kind causes a
                // NullReferenceException here, which the outer catch logs.
                var _SelectedItems = ((((((sender as MenuItem).Parent) as ContextMenu).PlacementTarget) as SfDataGrid));
                var _DataSource = _SelectedItems.ItemsSource;
                if (_SelectedItems.SelectionUnit == GridSelectionUnit.Cell)
                {
                    var _GridCells = _SelectedItems.GetSelectedCells();
                    var _GridCells1 = new List<object>();
                    foreach (var item in _GridCells)
                        _GridCells1.Add(item.RowData);

                    // Several selected cells in the same row share one RowData, so Distinct
                    // handles each row only once.
                    foreach (dynamic _CurrentRow in _GridCells1.Distinct().ToList())
                    {
                        bool ctlVerified = false;
                        {
                            if (_CurrentRow.Id > 0)
                            {
                                ctlVerified = true;
                            }
                            // ActionByReceiver is read dynamically. If reading it throws, the
                            // empty catch leaves ctlVerified as the Id check set it.
                            try
                            {
                                dynamic _actionAfterRtn = _CurrentRow.ActionByReceiver == "A";
                                if (_actionAfterRtn || _CurrentRow.ActionByReceiver == "R")
                                    ctlVerified = false;
                            }
                            catch { }

                            // For example, a row with Id 7 and ActionByReceiver "A" gets its flag
                            // cleared but is not marked Modified. A row with Id 0 is never marked
                            // Modified.
                            if (ctlVerified)
                            {
                                _CurrentRow.ctlUploadFlag = "";
                                DatabaseContext.Entry(_CurrentRow).State = EntityState.Modified;
                            }
                            else
                            {
                                _CurrentRow.ctlUploadFlag = "";
                            }
                        }
                    }
                    return;
                }

                    // In row selection mode, each selected row gets the same treatment, but the
                    // excluded receiver codes are A and DA.
                    for (int i = 0; i < (_SelectedItems.SelectedItems).Count(); i++)
                    {
                        dynamic _CurrentRow = _SelectedItems.SelectedItems[i];
                        bool ctlVerified = false;
                        {
                           
                            if (_CurrentRow.Id > 0)
                            {
                                ctlVerified = true;
                            }
                            try
                            {
                                dynamic _actionAfterRtn = _CurrentRow.ActionByReceiver == "A";
                                if (_actionAfterRtn || _CurrentRow.ActionByReceiver == "DA")
                                        ctlVerified = false;
                            }
                            catch { }

                            if (ctlVerified)
                            {
                                _CurrentRow.ctlUploadFlag = "";
                                DatabaseContext.Entry(_SelectedItems.SelectedItems[i]).State = EntityState.Modified;
                                
                            }
                            else
                            {
                                _CurrentRow.ctlUploadFlag = "";
                            }
                        }
                    }
            }
            catch (Exception ex) { Logger.Error(ex); }
        }
    }
}
