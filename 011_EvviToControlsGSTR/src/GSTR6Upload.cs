/*
 * Marks the GSTR6 records selected in a data grid as uploaded when a context-menu item is clicked.
 * The handler stops if ReturnStatus shows a filed or submitted return. It then finds the grid
 * through the menu's placement target and reads the selection cell by cell or row by row,
 * depending on the grid's selection unit. For each supported record type with a positive id, it
 * sets ctlUploadFlag to "U" and marks the entity Modified in DatabaseContext. No save call is made
 * here.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.Controls.Common;
using EvviTo.Core;


namespace EvviTo.Controls.GSTR
{
    public partial class GSTR6Upload : ApiUCBase
    {
        private void OnMarkRecordUploadedClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // A null ReturnStatus lets the action go ahead. The status is matched by
                // substring, so "Submitted" anywhere in it blocks the action.
                if (ReturnStatus?.Contains("Return Filed") == true || ReturnStatus?.Contains("Submitted") == true)
                {
                    MessageBox.Show("This Action Not Allowed as your Return Status is '" + ReturnStatus + "'");
                    return;
                }

                // The cast chain expects the sender to be a MenuItem directly inside a ContextMenu
                // attached to an SfDataGrid. Any other arrangement throws an InvalidCastException,
                // which the catch below logs.
                var dataGrid = (SfDataGrid)((ContextMenu)((MenuItem)sender).Parent).PlacementTarget;
                var source = dataGrid.ItemsSource;
                if (dataGrid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    // In cell mode every selected cell yields its row object, so a row with three
                    // selected cells appears three times in the list.
                    List<GridCellInfo> list_RowInfo = dataGrid.GetSelectedCells();
                    List<object> documents = new List<object>();
                    foreach (var row in list_RowInfo)
                    {
                        documents.Add(row.RowData);
                    }
                    // Distinct collapses those repeats using the row objects' own equality, so
                    // each row is flagged once.
                    var list_RowInfo_distinct = documents.Distinct().ToList();
                    if (list_RowInfo_distinct != null && list_RowInfo_distinct.Count > 0)
                    {
                        foreach (var item in list_RowInfo_distinct)
                        {
                            dynamic cell = item;
                            bool flag = false;
                            // Dispatch is on the runtime type name. B2BInv, B2BAInv, ISD and ISDA
                            // are checked by InvId, while CDN and CDNA are checked by CdnId. Any
                            // other type is left unchanged. An id of 0 or less is skipped, so such
                            // a row is not marked.
                            switch (item.GetType().Name)
                            {
                                case "B2BInv":
                                case "B2BAInv":
                                case "ISD":
                                case "ISDA":
                                    {
                                        if ((cell.InvId > 0) == true)
                                        {
                                            flag = true;
                                        }

                                        break;
                                    }

                                case "CDN":
                                case "CDNA":
                                    {
                                        if ((cell.CdnId > 0) == true)
                                        {
                                            flag = true;
                                        }

                                        break;
                                    }

                                default:
                                    {
                                        flag = false;
                                        break;
                                    }

                            }

                            if (flag == true)
                            {
                                dynamic rowOb = item;
                                cell.ctlUploadFlag = "U";
                                // Setting the entry state to Modified makes Entity Framework treat
                                // every property of the entity as changed on the next save, not
                                // just ctlUploadFlag.
                                DatabaseContext.Entry(rowOb).State = EntityState.Modified;
                            }
                        }
                    }
                }
                else
                {
                    // In row mode SelectedItems is read dynamically and indexed on each pass. The
                    // same type and id checks as in cell mode decide which rows are flagged.
                    for (int i = 0; i < ((dynamic)dataGrid.SelectedItems).Count; i++)
                    {
                        var cell = ((dynamic)dataGrid.SelectedItems)[i];
                        bool flag = false;
                        switch (((dynamic)dataGrid.SelectedItems)[i].GetType().Name)
                        {
                            case "B2BInv":
                            case "B2BAInv":
                            case "ISD":
                            case "ISDA":
                                {
                                    if ((cell.InvId > 0) == true)
                                    {
                                        flag = true;
                                    }

                                    break;
                                }

                            case "CDN":
                            case "CDNA":
                                {
                                    if ((cell.CdnId > 0) == true)
                                    {
                                        flag = true;
                                    }

                                    break;
                                }

                            default:
                                {
                                    flag = false;
                                    break;
                                }

                        }

                        if (flag == true)
                        {
                            // dr refers to the same object as cell, so the flag change and the
                            // state change apply to one entity.
                            var dr = ((dynamic)dataGrid.SelectedItems)[i];
                            cell.ctlUploadFlag = "U";
                            DatabaseContext.Entry(dr).State = EntityState.Modified;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // When an exception stops the loop partway, it is logged and the handler returns
                // quietly. Entries already marked before the failure stay Modified in the context.
                Logger.Error(ex);
            }
        }
    }
}
