/*
 * Decides, as a grid's current cell is about to enter edit mode, whether the edit may go ahead,
 * cancelling it by inspecting the current row object. The handler first applies the column's own
 * editing flag on the add-new row. It then switches on the row's runtime type name and reads
 * string flags and tax amounts from the row to lock declared-amount, remark and action columns.
 */
using Syncfusion.Data.Extensions;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.ScrollAxis;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls.Common;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    public partial class IMSDashboard : ApiUCBase
    {      
        private void CurrentCellBeginEditEvent(object sender, CurrentCellBeginEditEventArgs args)
        {
            var grid = args.OriginalSender as SfDataGrid;
            // On the add-new row, a column that disallows editing is cancelled here. Later
            // branches only ever set Cancel to true, so they can add a cancellation but never lift
            // this one.
            if (GridIndexResolver.IsAddNewIndex(grid, args.RowColumnIndex.RowIndex))
            {              
                args.Cancel = !args.Column.AllowEditing;
            }

            // Members are read through dynamic, so a row type lacking a property named below fails
            // only at run time, when that branch reaches it.
            dynamic item = grid.CurrentItem;

            if (item == null)
            {
                return;
            }           
            // Matching is on the bare class name, so row types not listed here pass through with
            // no further checks.
            switch (grid.CurrentItem.GetType().Name)
            {
                case "B2BCreditDebit":
                case "B2BCreditDebitAmendment":

                    // With reduction required, IGST/cess and CGST/SGST exclude each other. For
                    // example, CGSTAmt 50 and IGSTAmt 0 cancels editing DeclaredIgstAmt but leaves
                    // DeclaredCgstAmt editable. Null amounts count as 0.
                    if (item.ItcRedRequired == "Y")
                    {
                        if (grid.CurrentColumn.MappingName == "DeclaredIgstAmt" || grid.CurrentColumn.MappingName == "DeclaredCessAmt")
                        {
                            if ((item?.CGSTAmt ?? 0) > 0 || (item?.SGSTAmt ?? 0) > 0)
                            { args.Cancel = true; }
                        }
                        else if (grid.CurrentColumn.MappingName == "DeclaredCgstAmt" || grid.CurrentColumn.MappingName == "DeclaredSgstAmt")
                        {
                            if ((item?.IGSTAmt ?? 0) > 0)
                            { args.Cancel = true; }
                        }
                    }
                    else
                    {
                        // "N", null or empty locks all four declared columns; any other value
                        // besides "Y" leaves them editable.
                        if (item.ItcRedRequired == "N" || string.IsNullOrEmpty(item.ItcRedRequired))
                        {
                            if (grid.CurrentColumn.MappingName == "DeclaredIgstAmt" || grid.CurrentColumn.MappingName == "DeclaredCessAmt" ||
                            grid.CurrentColumn.MappingName == "DeclaredCgstAmt" || grid.CurrentColumn.MappingName == "DeclaredSgstAmt")
                            {
                                args.Cancel = true;
                            }
                        }

                    }
                    // This check runs regardless of the reduction flag. The message is shown
                    // before the edit is cancelled.
                    if ((grid.CurrentColumn.MappingName == "ReasonOrRemark") && item.IsRemarksBlocked == "Y")
                    {
                        MessageBox.Show("Reason or Remark has been Blocked for this Record");
                        args.Cancel = true;
                        return;
                    }
                    break;

                // Same rules as the credit/debit case above, applied to these row types.
                case "B2BAInv":
                case "EcomaDetails":

                    if (item.ItcRedRequired == "Y")
                    {
                        if (grid.CurrentColumn.MappingName == "DeclaredIgstAmt" || grid.CurrentColumn.MappingName == "DeclaredCessAmt")
                        {
                            if ((item?.CGSTAmt ?? 0) > 0 || (item?.SGSTAmt ?? 0) > 0)
                            { args.Cancel = true; }
                        }
                        else if (grid.CurrentColumn.MappingName == "DeclaredCgstAmt" || grid.CurrentColumn.MappingName == "DeclaredSgstAmt")
                        {
                            if ((item?.IGSTAmt ?? 0) > 0)
                            { args.Cancel = true; }
                        }
                    }
                    else
                    {
                        if (item.ItcRedRequired == "N" || string.IsNullOrEmpty(item.ItcRedRequired))
                        {
                            if (grid.CurrentColumn.MappingName == "DeclaredIgstAmt" || grid.CurrentColumn.MappingName == "DeclaredCessAmt" ||
                            grid.CurrentColumn.MappingName == "DeclaredCgstAmt" || grid.CurrentColumn.MappingName == "DeclaredSgstAmt")
                            {
                                args.Cancel = true;
                            }
                        }
                    }
                    if ((grid.CurrentColumn.MappingName == "ReasonOrRemark") && item.IsRemarksBlocked == "Y")
                    {
                        MessageBox.Show("Reason or Remark has been Blocked for this Record");
                        args.Cancel = true;
                        return;
                    }
                    break;
                case "IMPGDetail":
                case "IMPGSezDetail":
                  
                    // The action column stays editable unless the row is still pending ("P") and
                    // pending actions are blocked.
                    if (grid.CurrentColumn.MappingName == "ActionFlag")
                    {
                        if (item.ActionFlag == "P" && item.IsPendingActionBlocked == "Y")
                        {
                            args.Cancel = true;
                        }

                    }
                    break;
                case "IMPGADetail":
                case "IMPGSezaDetail":
                  
                    if (grid.CurrentColumn.MappingName == "ActionFlag")
                    {
                        if (item.ActionFlag == "P" && item.IsPendingActionBlocked == "Y")
                        {
                            args.Cancel = true;
                        }

                    }
                    // These amendment rows use IsItcRedReq and the DeclIgst/DeclCess columns
                    // instead, and lock only IGST and cess. There is no "Y" branch, so a "Y" value
                    // leaves both columns editable.
                    if (item.IsItcRedReq == "N" || string.IsNullOrEmpty(item.IsItcRedReq))
                    {
                        if (grid.CurrentColumn.MappingName == "DeclIgst" || grid.CurrentColumn.MappingName == "DeclCess")
                        {
                            args.Cancel = true;
                        }
                    }
                    break;
                case "B2BInv":
                case "EcomDetails":
                    // Plain invoice rows get only the remark lock.
                    if ((grid.CurrentColumn.MappingName == "ReasonOrRemark") && item.IsRemarksBlocked == "Y")
                    {
                        MessageBox.Show("Reason or Remark has been Blocked for this Record");
                        args.Cancel = true;
                        return;
                    }
                    break;
            }


       
        }
    }
}
