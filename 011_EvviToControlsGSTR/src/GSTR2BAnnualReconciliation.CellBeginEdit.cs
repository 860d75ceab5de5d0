/*
 * Blocks cell edits in the reconciliation grid. Rows marked as auto-filled cannot be edited at
 * all. The Igst column and the Cgst/Sgst columns are mutually exclusive, so a positive amount on
 * one side locks the other side.
 */
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.Core;
using EvviTo.Controls.Common;
using Newtonsoft.Json.Linq;
using Syncfusion.XlsIO;
using Newtonsoft.Json;
using GenerateUDIN;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2BAnnualReconciliation.xaml
    /// </summary>
    /// 
    partial class GSTR2BAnnualReconciliation
    {
        #region  UI Events
        private void CurrentCellBeginEditEvent(object sender, Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs e)
        {
            var grid = e.OriginalSender as SfDataGrid;

            // In the add-new row, the column's AllowEditing flag decides cancellation; later
            // checks can only add a cancellation, never lift one.
            if (GridIndexResolver.IsAddNewIndex(grid, e.RowColumnIndex.RowIndex))
                e.Cancel = !(e.Column).AllowEditing;

            if (grid.CurrentItem != null)
            {
                dynamic currentItem = grid.CurrentItem;

                // An exact string match on the dynamic ViewMode value; any other value falls
                // through to the tax-column checks.
                if (currentItem.ViewMode == "Auto Filled Data")
                {
                    e.Cancel = true;
                    return;
                }
                else if (grid.CurrentColumn.MappingName == "Igst")
                {
                    // Null amounts count as zero. For example, Cgst 9 blocks Igst editing, while
                    // Cgst 0 and Sgst 0 allow it.
                    if ((currentItem?.Cgst ?? 0) > 0 || (currentItem?.Sgst ?? 0) > 0)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
                else if (grid.CurrentColumn.MappingName == "Cgst" || grid.CurrentColumn.MappingName == "Sgst")
                {

                    if ((currentItem?.Igst ?? 0) > 0)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
            }
        }
        #endregion
    }
}
