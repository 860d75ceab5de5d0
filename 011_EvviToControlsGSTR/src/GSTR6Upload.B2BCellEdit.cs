/*
 * Applies edit rules and recalculations to the GSTR6 upload grids. CurrentCellBeginEditEvent
 * blocks edits on the add-new row for non-editable columns, and keeps IGSTAmt from being edited
 * alongside CGSTAmt or SGSTAmt on B2BInv, B2BAInv, CDN and CDNA items. After an edit,
 * CurrentCellEndEditB2BEvent works on the selected B2BInv row. It copies an ActionFlag change to
 * related lines, sets or clears ctlUploadFlag, and recomputes the tax amounts and TotalAmount.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR6Upload : ApiUCBase
    {
        public void CurrentCellBeginEditEvent(object sender, CurrentCellBeginEditEventArgs args)
        {
            var dataGrid = args.OriginalSender as SfDataGrid;
            // On the add-new row, editing is cancelled only when the column disallows it; the code
            // then goes on to the tax-column checks below.
            if (GridIndexResolver.IsAddNewIndex(dataGrid, args.RowColumnIndex.RowIndex))
            {
                args.Cancel = !args.Column.AllowEditing;
            }
            dynamic currentItem = dataGrid.CurrentItem;
            if (currentItem != null)
            {               
                    // The runtime type name of the current item picks the rule set; items of any
                    // other type pass through with no extra checks.
                    string tableName = dataGrid.CurrentItem.GetType().Name;
                switch (tableName)
                {
                    case   "B2BInv" or "B2BAInv" or "CDN" or "CDNA":
                        if (dataGrid.CurrentColumn.MappingName == "IGSTAmt")
                        {
                            // Missing amounts count as 0, so a row with no CGSTAmt or SGSTAmt
                            // still lets IGSTAmt be edited.
                            var cgstSgstAmt = (currentItem?.CGSTAmt ?? 0) > 0 || (currentItem?.SGSTAmt ?? 0) > 0;
                            if (cgstSgstAmt)
                            {
                                args.Cancel = true;
                                return;
                            }
                        }
                        else if (dataGrid.CurrentColumn.MappingName == "CGSTAmt" || dataGrid.CurrentColumn.MappingName == "SGSTAmt")
                        {
                            // This is the mirror rule: any positive IGSTAmt locks both CGSTAmt and
                            // SGSTAmt.
                            var igstAmt = (currentItem?.IGSTAmt ?? 0) > 0;
                            if (igstAmt)
                            {
                                args.Cancel = true;
                            }                           
                        }
                        break;
                }
            }
           
            
        }
        //This event is used for manipulating the checksum relateddata and also for grid value calculation.
        private void CurrentCellEndEditB2BEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                var datagrid = sender as SfDataGrid;
                // With nothing selected there is no row to update, so the handler leaves at once.
                if (datagrid.SelectedItems.Count == 0)
                {
                    return;
                }
                // In cell selection mode the row comes from the first selected cell; otherwise it
                // is the first selected item.
                var model = (datagrid.SelectionUnit == GridSelectionUnit.Cell)
                    ? datagrid.GetSelectedCells()[0].RowData : datagrid.SelectedItems[0];
                // Only Gstr6.B2BInv rows are recalculated; other row types end the handler here.
                var row = model as Gstr6.B2BInv;
                if (row == null)
                {
                    return;
                }
                // Any row not already flagged "U" has its flag cleared, and the B2B tab text is
                // reset to black.
                if ((row?.ctlUploadFlag ?? "") != "U")
                {
                    row.ctlUploadFlag = "";
                    TabB2B.Foreground = Brushes.Black;
                }

                // These values are read once, after the edit. The recalculations below use these
                // copies, not the row's later values.
                var CTIN = row.CTIN;
                var value = row?.ActionFlag ?? "";
                var InvNo = row?.InvoiceNum ?? "";
                var POS = row.POS;
                var rate = row?.Rate ?? 0;
                var TaxableValue = row?.TaxableValue ?? 0;
                var CessAmt = row?.InvCessAmt ?? 0;
                if (datagrid.CurrentColumn.MappingName == "ActionFlag")
                {
                    List<Gstr6.B2BInv> list = new();
                    // Only lines of the same supplier and invoice whose upload flag is null or ""
                    // take the new action, so rows flagged "U" keep their own choice.
                    list = new(DataSource.B2BInvs.Where(x => x.CTIN == CTIN && x.InvoiceNum == InvNo && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (int i = 0; i < list.Count; i++)
                    {
                        list[i].ActionFlag = value;
                    }
                }

                // Any action other than empty, "U" or "N" clears the upload flag. Otherwise a row
                // that has a Checksum is marked "U".
                if (!string.IsNullOrEmpty(value) && value != "U" && value != "N")
                {
                    row.ctlUploadFlag = "";
                }
                else if (!string.IsNullOrEmpty(row.Checksum))
                {
                    row.ctlUploadFlag = "U";
                }

                if (datagrid.CurrentColumn.MappingName == "IGSTAmt" || datagrid.CurrentColumn.MappingName == "CGSTAmt" || datagrid.CurrentColumn.MappingName == "SGSTAmt" || datagrid.CurrentColumn.MappingName == "InvCessAmt")
                {
                    // The tax amounts are read fresh from the row. TaxableValue and CessAmt come
                    // from the copies taken above.
                    var IGSTAmt = row?.IGSTAmt ?? 0;
                    var CGSTAmt = row?.CGSTAmt ?? 0;
                    var SGSTAmt = row?.SGSTAmt ?? 0;
                    datagrid.View.GetItemProperties().SetValue(row, TaxableValue + IGSTAmt + CGSTAmt + SGSTAmt + CessAmt, "TotalAmount");
                }
                if ((datagrid.CurrentColumn.MappingName == "Rate" ||
                datagrid.CurrentColumn.MappingName == "TaxableValue" ||
                datagrid.CurrentColumn.MappingName == "CTIN" ||
                datagrid.CurrentColumn.MappingName == "POS"))
                {
                    // With no POS, the tax is split into equal CGSTAmt and SGSTAmt halves. For
                    // example, TaxableValue 1000 at rate 18 gives 90 and 90, so TotalAmount is
                    // 1180 plus cess.
                    if (string.IsNullOrEmpty(POS?.ToString()))
                    {
                        datagrid.View.GetItemProperties().SetValue(row, null, "IGSTAmt");
                        datagrid.View.GetItemProperties().SetValue(row, Math.Round((TaxableValue * (rate / 100) * 0.5), 2), "CGSTAmt");
                        datagrid.View.GetItemProperties().SetValue(row, Math.Round((TaxableValue * (rate / 100) * 0.5), 2), "SGSTAmt");
                        datagrid.View.GetItemProperties().SetValue(row, (TaxableValue + Math.Round((TaxableValue * (rate / 100) * 0.5), 2)) + Math.Round((TaxableValue * (rate / 100) * 0.5), 2) + CessAmt, "TotalAmount");
                    }
                    else if (CTIN?.ToString()?.Substring(0, 2) != POS?.ToString()?.Substring(0, 2))
                    {
                        // When the prefixes differ, the full tax goes to IGSTAmt and the split
                        // fields are nulled. For example, 1000 at 18 gives 180, so TotalAmount is
                        // 1180 plus cess.
                        datagrid.View.GetItemProperties().SetValue(row, Math.Round(TaxableValue * (rate / 100), 2), "IGSTAmt");
                        datagrid.View.GetItemProperties().SetValue(row, null, "CGSTAmt");
                        datagrid.View.GetItemProperties().SetValue(row, null, "SGSTAmt");
                        datagrid.View.GetItemProperties().SetValue(row, TaxableValue + Math.Round(TaxableValue * (rate / 100), 2) + CessAmt, "TotalAmount");
                    }
                    else
                    {
                        // When the prefixes match, the tax is split into halves, the same as when
                        // POS is empty.
                        datagrid.View.GetItemProperties().SetValue(row, null, "IGSTAmt");
                        datagrid.View.GetItemProperties().SetValue(row, Math.Round((TaxableValue * (rate / 100) * 0.5), 2), "CGSTAmt");
                        datagrid.View.GetItemProperties().SetValue(row, Math.Round((TaxableValue * (rate / 100) * 0.5), 2), "SGSTAmt");
                        datagrid.View.GetItemProperties().SetValue(row, (TaxableValue + Math.Round((TaxableValue * (rate / 100) * 0.5), 2)) + Math.Round((TaxableValue * (rate / 100) * 0.5), 2) + CessAmt, "TotalAmount");
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged rather than rethrown, so a failed recalculation leaves the row
                // partly updated.
                Logger.Error(ex);
            }
        }
    }
}
