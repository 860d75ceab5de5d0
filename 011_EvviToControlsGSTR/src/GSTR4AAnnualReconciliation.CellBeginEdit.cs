/*
 * Decides whether a grid cell edit may start by setting Cancel on the begin-edit event. Add-new
 * rows follow the column's AllowEditing, rows whose ViewMode is "Auto Filled Data" are locked, and
 * the Igst column is locked against the Cgst and Sgst columns, so a row holds positive amounts on
 * only one side.
 */
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.Controls;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4AAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR4AAnnualReconciliation : ApiUCBase
    {
        private void CurrentCellBeginEditEvent(object sender, CurrentCellBeginEditEventArgs e)
        {
            SfDataGrid dataGrid = e.OriginalSender as SfDataGrid;
                // Runs first and may clear Cancel; each later check only sets it to true, so those
                // checks still win.
                if (GridIndexResolver.IsAddNewIndex(dataGrid, e.RowColumnIndex.RowIndex))
                {
                    e.Cancel = !e.Column.AllowEditing;
                }
                dynamic getSelectItem = dataGrid.CurrentItem;
                if (getSelectItem == null)
                {
                    return;
                }
                if (getSelectItem.ViewMode == "Auto Filled Data")
                {
                    e.Cancel = true;
                }
                if (dataGrid.CurrentColumn.MappingName == "Igst")
                {
                    // A null amount counts as 0, so Cgst null with Sgst 50 still blocks Igst.
                    var valueCheck = (getSelectItem?.Cgst ?? 0) > 0;
                    if (valueCheck || (getSelectItem?.Sgst ?? 0) > 0)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
                else if (dataGrid.CurrentColumn.MappingName == "Cgst" || dataGrid.CurrentColumn.MappingName == "Sgst")
                {
                    // Any positive Igst locks both Cgst and Sgst.
                    if ((getSelectItem?.Igst ?? 0) > 0)
                    {
                        e.Cancel = true;
                    }
                }
        }
    }
}
