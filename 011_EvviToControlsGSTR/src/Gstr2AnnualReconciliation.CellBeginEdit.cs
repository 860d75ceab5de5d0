/*
 * Decides whether a grid cell may enter edit mode by setting Cancel on the begin-edit event. It
 * locks auto-filled rows in most grids, and on B2BInv and CreditDebit rows it keeps the IGST
 * amount apart from the CGST/SGST amounts. After the add-new-row check, later checks only set
 * Cancel to true, so any rule that cancels wins.
 */
using Microsoft.Win32;
using Syncfusion.UI.Xaml.Grid;
using EvviTo. Controls;
using EvviTo. Controls.Common;
using EvviTo.Controls.GSTR;
using System.Windows;

using System.IO.Compression;
using Syncfusion.XlsIO;

using Syncfusion.Windows.Controls;
using Syncfusion.Data;
using EvviTo.API;

namespace EvviTo.Controls. GSTR
{
    public partial class Gstr2AnnualReconciliation : ApiUCBase
    {
        private void CurrentCellBeginEditEvent(object sender, Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs e)
        {
            SfDataGrid dataGrid = e.OriginalSender as SfDataGrid;
            // On the add-new row, editing follows the column's AllowEditing flag.
            if (dataGrid.IsAddNewIndex(e.RowColumnIndex.RowIndex))
                e.Cancel = !e.Column.AllowEditing;

            dynamic CurrentItem = dataGrid.CurrentItem;
            // With no current item, the add-new decision above stands.
            if (CurrentItem == null) return;
            if (CurrentItem.ViewMode == "Auto Filled Data")
            {
                dynamic CropType = dataGrid.Name != "sfB2bNotInSavedDataInv";
                dynamic CRType = dataGrid.Name != "sfCdnNotInSavedDataRecord";
                // Auto-filled rows are read-only except in the grids sfB2bNotInSavedDataInv and
                // sfCdnNotInSavedDataRecord.
                if (CropType && CRType) e.Cancel = true;
            }


            string CurrentType = dataGrid.CurrentItem.GetType().Name;
            if (CurrentType == "B2BInv" || CurrentType == "CreditDebit")
            {

                if (dataGrid.CurrentColumn.MappingName == "IGSTAmt")
                {
                    // A null amount counts as zero. For example, CGSTAmt 50 locks the IGST cell,
                    // but a null CGSTAmt leaves it open.
                    dynamic check = (CurrentItem.CGSTAmt ?? 0) > 0;
                    if (check || (CurrentItem.SGSTAmt ?? 0) > 0)
                        e.Cancel = true;

                }
                else if (dataGrid.CurrentColumn.MappingName == "CGSTAmt" || dataGrid.CurrentColumn.MappingName == "SGSTAmt")
                {
                    dynamic Amt = (CurrentItem.IGSTAmt ?? 0) > 0;
                    if (Amt)
                        e.Cancel = true;

                }

                // The ITC totals follow the same rule: IGST versus CGST/SGST.
                if (dataGrid.CurrentColumn.MappingName == "TotalITCAvailableIGST")
                {
                    dynamic CTotal = (CurrentItem.TotalITCAvailableCGST ?? 0) > 0;
                    dynamic STotal = (CurrentItem.TotalITCAvailableSGST ?? 0) > 0;
                    if (CTotal || STotal)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
                else if (dataGrid.CurrentColumn.MappingName == "TotalITCAvailableCGST" || dataGrid.CurrentColumn.MappingName == "TotalITCAvailableSGST")
                {
                    if ((CurrentItem.TotalITCAvailableIGST ?? 0) > 0)
                        e.Cancel = true;
                }
            }
        }
    }
}
