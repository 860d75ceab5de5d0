/*
 * Runs when a grid cell is about to be edited on a GSTR-4 upload grid, identifying the row's type
 * by its runtime class name. It first blocks edits to non-editable columns on the add-new row,
 * then sets the invoice type on B2B rows that have a CTIN or invoice number. For the listed
 * tax-bearing row types, it keeps IGST and CGST/SGST exclusive by cancelling the edit.
 */
using Syncfusion.UI.Xaml.Grid;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR4Upload : ApiUCBase
    {
        public void CurrentCellBeginEditEvent(object sender, CurrentCellBeginEditEventArgs args)
        {
            SfDataGrid grid = args.OriginalSender as SfDataGrid;
            if (GridIndexResolver.IsAddNewIndex(grid, args.RowColumnIndex.RowIndex))
            {
                // Later checks only ever set Cancel to true, so they can cancel this edit but
                // never re-allow it.
                args.Cancel = !args.Column.AllowEditing;
            }
            // Dynamic access lets one handler read the same tax properties across the different
            // row classes.
            dynamic item = grid.CurrentItem;
            if (item == null) { return; }
            if (grid.CurrentItem.GetType().Name == "B2BInv" || grid.CurrentItem.GetType().Name == "B2BAInv")
            {
                if (!string.IsNullOrEmpty(item.CTIN) || !string.IsNullOrEmpty(item.InvoiceNum))
                {
                    // This fires on every edit start, so a row gets "R" once either field is
                    // filled.
                    item.InvoiceType = "R";
                }
            }
            switch (grid.CurrentItem.GetType().Name)
            {
                case "B2BInv":
                case "B2BAInv":
                case "B2BUr":
                case "B2BUrA":
                case "CreditDebit":
                case "CreditDebitAmedment":
                case "CDNur":
                case "CDNurA":
                case "AdvTaxPaid":
                case "AdvTaxPaidAmedment":
                case "AdvTaxAdj":
                case "AdvTaxAdjAmedment":
                    if (grid.CurrentColumn.MappingName == "IGSTAmt")
                    {
                        // Example: a row with CGSTAmt 50 and SGSTAmt 0 cannot begin editing
                        // IGSTAmt.
                        if ((item == null ? (int?)0 : item.CGSTAmt) > 0 || (item == null ? (int?)0 : item.SGSTAmt) > 0)
                        {
                            args.Cancel = true;
                        }
                    }
                    else if (grid.CurrentColumn.MappingName == "CGSTAmt" || grid.CurrentColumn.MappingName == "SGSTAmt")
                    {
                        // Example: a row with IGSTAmt 100 cannot begin editing CGSTAmt or SGSTAmt.
                        if ((item == null ? (int?)0 : item.IGSTAmt) > 0)
                        {
                            args.Cancel = true;
                        }
                    }

                    break;
                default:
                    break;
            }
        }
    }
}
