/*
 * Four grid end-edit handlers for the unregistered credit/debit note tables, their amendments and
 * the two turnover tables keep each edited row's derived tax amounts and totals in step with what
 * the user typed. Every handler takes the edited row from the grid's selection, clears a pending
 * upload flag and recolours its tab, then checks which column was edited. The note handlers copy
 * an edited action flag to the sibling rows of the same note and split tax into IGST or CGST/SGST
 * by supply type. The turnover handlers always split into equal CGST and SGST halves. Any
 * exception is logged, not rethrown, so the edit stays in the grid.
 */
using GenerateUDIN;
using Microsoft.Win32;
using Newtonsoft.Json;
using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.Gstr1;
using DataTable = System.Data.DataTable;
using StackPanel = System.Windows.Controls.StackPanel;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4Upload.xaml
    /// </summary>
    public partial class GSTR4Upload : ApiUCBase
    {
        /// <summary>
        /// Runs when the user finishes editing a cell in the unregistered credit/debit note grid;
        /// only the column just edited decides which of the three blocks below run, so editing any
        /// other column only resets the upload flag.
        /// </summary>
        private void CurrentCellEndEditCDNUREvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid _sfDataGrid = sender as SfDataGrid;
                // The row comes from the first selected cell in cell-selection mode, otherwise
                // from the first selected item; an empty selection makes the index throw, which
                // the catch at the end logs.
                var record = (_sfDataGrid.SelectionUnit == GridSelectionUnit.Cell ? _sfDataGrid.GetSelectedCells()[0].RowData : _sfDataGrid.SelectedItems[0]) as Core.Gstr4.CDNur;
                // The `as` cast gives null when the selected row is not a CDNur, and the handler
                // then does nothing.
                if (record == null)
                {
                    return;
                }
                // A row flagged "U" keeps that flag; any other row gets "" and its tab header is
                // set back to black.
                if ((record?.ctlUploadFlag ?? "") != "U")
                {
                    record.ctlUploadFlag = "";
                    TabCDNUR.Foreground = Brushes.Black;
                }

                // Nulls are read as 0 or "" so the sums below never see a null operand.
                var Rate = record?.Rate ?? 0;
                var TaxableValue = record?.TaxableValue ?? 0;
                var InvCessAmt = record?.InvCessAmt ?? 0;
                var Notenum = record?.NoteNum ?? "";
                var SupplyType = record?.SupplyType ?? "";
                // NoteDate is kept nullable, so a row with no note date still gets its totals
                // recalculated.
                var NoteDate = record!.NoteDate;
                var ActionFlag = record?.ActionFlag ?? "";

                if (_sfDataGrid.CurrentColumn.MappingName == "ActionFlag")
                {
                    List<Core.Gstr4.CDNur> ids = new List<Core.Gstr4.CDNur>();
                    // Only rows whose ctlUploadFlag is null or "" (edited) are matched; rows
                    // marked "U" keep their own flag.
                    ids = DataSource.CreditDebitsUnregister.Where(x =>
                    {
                        if (x.NoteNum == Notenum && x.NoteDate == NoteDate)
                        {
                            if (string.IsNullOrEmpty(x.ctlUploadFlag))
                            {
                                return true;
                            }
                        }
                        return false;
                    }).ToList().ToList();
                    // Every match, including the edited row itself when its flag is empty,
                    // receives the edited action flag; if the edited row is flagged "U" it is left
                    // out but its siblings are still updated.
                    for (int i = 0; i < ids.Count; i++)
                    {
                        ids[i].ActionFlag = ActionFlag;
                    }
                }

                // After a manual edit of a tax or cess amount the total is rebuilt from the
                // current values, with nulls counted as 0: taxable 1000, IGST 180, cess 10 gives
                // 1190.
                if (_sfDataGrid.CurrentColumn.MappingName == "IGSTAmt" || _sfDataGrid.CurrentColumn.MappingName == "CGSTAmt" || _sfDataGrid.CurrentColumn.MappingName == "SGSTAmt" || _sfDataGrid.CurrentColumn.MappingName == "InvCessAmt")
                {
                    var IGSTAmt = record?.IGSTAmt ?? 0;
                    var CGSTAmt = record?.CGSTAmt ?? 0;
                    var SGSTAmt = record?.SGSTAmt ?? 0;
                    _sfDataGrid.View.GetItemProperties().SetValue(record, (TaxableValue + IGSTAmt + CGSTAmt + SGSTAmt + InvCessAmt), "TotalAmount");
                }

                // Editing rate, taxable value or supply type recomputes the tax split, overwriting
                // any amounts typed in earlier; cess is not recomputed and is only added to the
                // total.
                if (_sfDataGrid.CurrentColumn.MappingName == "Rate" || _sfDataGrid.CurrentColumn.MappingName == "TaxableValue" || _sfDataGrid.CurrentColumn.MappingName == "SupplyType")
                {
                    // An empty supply type is handled like any value other than "INTER": the tax
                    // is split into equal CGST and SGST halves.
                    if (string.IsNullOrEmpty(SupplyType.ToString()))
                    {
                        _sfDataGrid.View.GetItemProperties().SetValue(record, null, "IGSTAmt");
                        // Each half is rounded to two places on its own: taxable 1000 at rate 18
                        // gives 90 CGST and 90 SGST, and the total below becomes 1180 plus cess.
                        _sfDataGrid.View.GetItemProperties().SetValue(record, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "CGSTAmt");
                        _sfDataGrid.View.GetItemProperties().SetValue(record, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "SGSTAmt");
                        // The total is built from the same rounded halves, so it always equals
                        // taxable value plus the two stored amounts plus cess.
                        _sfDataGrid.View.GetItemProperties().SetValue(record, (TaxableValue + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + InvCessAmt), "TotalAmount");
                    }
                    else if (SupplyType == "INTER")
                    {
                        // For "INTER" the whole tax goes to IGST and the CGST and SGST cells are
                        // cleared: taxable 1000 at rate 18 gives IGST 180 and a total of 1180 plus
                        // cess.
                        _sfDataGrid.View.GetItemProperties().SetValue(record, Math.Round(TaxableValue * (Rate / 100), 2), "IGSTAmt");
                        _sfDataGrid.View.GetItemProperties().SetValue(record, null, "CGSTAmt");
                        _sfDataGrid.View.GetItemProperties().SetValue(record, null, "SGSTAmt");
                        _sfDataGrid.View.GetItemProperties().SetValue(record, (TaxableValue + Math.Round(TaxableValue * (Rate / 100), 2) + InvCessAmt), "TotalAmount");
                    }
                    else
                    {
                        _sfDataGrid.View.GetItemProperties().SetValue(record, null, "IGSTAmt");
                        _sfDataGrid.View.GetItemProperties().SetValue(record, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "CGSTAmt");
                        _sfDataGrid.View.GetItemProperties().SetValue(record, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "SGSTAmt");
                        _sfDataGrid.View.GetItemProperties().SetValue(record, (TaxableValue + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + InvCessAmt), "TotalAmount");
                    }
                }


            }
            catch (Exception ex)
            {
                // The error is only logged; the edited value stays in the grid and no message is
                // shown.
                GSTR4Upload.Logger.Error(ex);
            }
        }
        /// <summary>
        /// Runs the same steps as the CDNur handler for the amendment grid, with the CDNurA row
        /// type, the CDNURA collection and the CDNURA tab.
        /// </summary>
        private void CurrentCellEndEditCDNURAEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid _sfDataGrid = sender as SfDataGrid;

                // The row is read from the selection the same way as in the CDNur handler; a row
                // of another type gives null and the handler returns.
                var record = (_sfDataGrid.SelectionUnit == GridSelectionUnit.Cell ? _sfDataGrid.GetSelectedCells()[0].RowData : _sfDataGrid.SelectedItems[0]) as Core.Gstr4.CDNurA;
                if (record == null)
                {
                    return;
                }
                if ((record?.ctlUploadFlag ?? "") != "U")
                {
                    record.ctlUploadFlag = "";
                    TabCDNURA.Foreground = Brushes.Black;
                }
                // Missing values are again treated as 0 or "" before any arithmetic.
                var Rate = record?.Rate ?? 0;
                var TaxableValue = record?.TaxableValue ?? 0;
                var InvCessAmt = record?.InvCessAmt ?? 0;
                var Notenum = record?.NoteNum ?? "";
                var SupplyType = record?.SupplyType ?? "";
                // A missing note date is kept as null here as well.
                var NoteDate = record!.NoteDate;
                var ActionFlag = record?.ActionFlag ?? "";

                if (_sfDataGrid.CurrentColumn.MappingName == "ActionFlag")
                {
                    List<Core.Gstr4.CDNurA> ids = new List<Core.Gstr4.CDNurA>();
                    // The action flag is shared only with amendment rows of the same note number
                    // and date whose flag is null or "".
                    ids = DataSource.CDNURA.Where(x =>
                    {
                        if (x.NoteNum == Notenum && x.NoteDate == NoteDate)
                        {
                            if (string.IsNullOrEmpty(x.ctlUploadFlag))
                            {
                                return true;
                            }
                        }
                        return false;
                    }).ToList().ToList();
                    // Each collected row, the edited one included when its flag is empty, takes
                    // the edited action flag.
                    for (int i = 0; i < ids.Count; i++)
                    {
                        ids[i].ActionFlag = ActionFlag;
                    }
                }

                // A hand-typed tax or cess amount only refreshes the total; the other tax columns
                // are not touched.
                if (_sfDataGrid.CurrentColumn.MappingName == "IGSTAmt" || _sfDataGrid.CurrentColumn.MappingName == "CGSTAmt" || _sfDataGrid.CurrentColumn.MappingName == "SGSTAmt" || _sfDataGrid.CurrentColumn.MappingName == "InvCessAmt")
                {
                    var IGSTAmt = record?.IGSTAmt ?? 0;
                    var CGSTAmt = record?.CGSTAmt ?? 0;
                    var SGSTAmt = record?.SGSTAmt ?? 0;
                    _sfDataGrid.View.GetItemProperties().SetValue(record, (TaxableValue + IGSTAmt + CGSTAmt + SGSTAmt + InvCessAmt), "TotalAmount");
                }

                if (_sfDataGrid.CurrentColumn.MappingName == "Rate" || _sfDataGrid.CurrentColumn.MappingName == "TaxableValue" || _sfDataGrid.CurrentColumn.MappingName == "SupplyType")
                {
                    // No supply type and any supply type other than "INTER" both give the equal
                    // CGST/SGST split.
                    if (string.IsNullOrEmpty(SupplyType.ToString()))
                    {
                        _sfDataGrid.View.GetItemProperties().SetValue(record, null, "IGSTAmt");
                        _sfDataGrid.View.GetItemProperties().SetValue(record, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "CGSTAmt");
                        _sfDataGrid.View.GetItemProperties().SetValue(record, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "SGSTAmt");
                        _sfDataGrid.View.GetItemProperties().SetValue(record, (TaxableValue + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + InvCessAmt), "TotalAmount");
                    }
                    else if (SupplyType == "INTER")
                    {
                        // IGST takes the full rate and the CGST/SGST cells are set to null so only
                        // one kind of tax remains on the row.
                        _sfDataGrid.View.GetItemProperties().SetValue(record, Math.Round(TaxableValue * (Rate / 100), 2), "IGSTAmt");
                        _sfDataGrid.View.GetItemProperties().SetValue(record, null, "CGSTAmt");
                        _sfDataGrid.View.GetItemProperties().SetValue(record, null, "SGSTAmt");
                        _sfDataGrid.View.GetItemProperties().SetValue(record, (TaxableValue + Math.Round(TaxableValue * (Rate / 100), 2) + InvCessAmt), "TotalAmount");
                    }
                    else
                    {
                        _sfDataGrid.View.GetItemProperties().SetValue(record, null, "IGSTAmt");
                        _sfDataGrid.View.GetItemProperties().SetValue(record, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "CGSTAmt");
                        _sfDataGrid.View.GetItemProperties().SetValue(record, Math.Round(TaxableValue * (Rate / 100) * 0.5, 2), "SGSTAmt");
                        _sfDataGrid.View.GetItemProperties().SetValue(record, (TaxableValue + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + Math.Round(TaxableValue * (Rate / 100) * 0.5, 2) + InvCessAmt), "TotalAmount");
                    }
                }


            }
            catch (Exception ex)
            {
                GSTR4Upload.Logger.Error(ex);
            }
        }
        /// <summary>
        /// Handles end of edit on the turnover grid; only edits to Rate or Turnover change the
        /// amounts.
        /// </summary>
        private void CurrentCellEndEditTxOsEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid _sfDataGrid = sender as SfDataGrid;
                // A selection that is empty throws and is logged below; a row of another type
                // makes the handler return without changes.
                var record = (_sfDataGrid.SelectionUnit == GridSelectionUnit.Cell ? _sfDataGrid.GetSelectedCells()[0].RowData : _sfDataGrid.SelectedItems[0]) as Core.Gstr4.TXOS;
                if (record == null)
                {
                    return;
                }
                // The "U" flag is kept; other rows are reset to "" and the TXOS tab is recoloured
                // black.
                if ((record?.ctlUploadFlag ?? "") != "U")
                {
                    record.ctlUploadFlag = "";
                    TabTXOS.Foreground = Brushes.Black;
                }
                var Turnover = record?.Turnover ?? 0;
                var Rate = record?.Rate ?? 0;
                // Tax here is always split into equal CGST and SGST halves with no IGST or cess,
                // and the values are assigned directly on the row object rather than through the
                // grid view.
                if (_sfDataGrid.CurrentColumn.MappingName == "Rate" || _sfDataGrid.CurrentColumn.MappingName == "Turnover")
                {
                    // Turnover 5000 at rate 1 gives 25 CGST and 25 SGST, so the total below is
                    // 5050.
                    record.CGSTAmt = Math.Round(Turnover * (Rate / 100) * 0.5, 2);
                    record.SGSTAmt = Math.Round(Turnover * (Rate / 100) * 0.5, 2);
                    record.TotalAmount = (record.Turnover + record.CGSTAmt + record.SGSTAmt);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed so the grid keeps the edited value.
                GSTR4Upload.Logger.Error(ex);
            }
        }
        /// <summary>
        /// Same calculation as the TXOS handler, applied to amended turnover rows and the TXOSA
        /// tab.
        /// </summary>
        private void CurrentCellEndEditTxOsAEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid _sfDataGrid = sender as SfDataGrid;
                var record = (_sfDataGrid.SelectionUnit == GridSelectionUnit.Cell ? _sfDataGrid.GetSelectedCells()[0].RowData : _sfDataGrid.SelectedItems[0]) as Core.Gstr4.TXOSA;
                if (record == null)
                {
                    return;
                }
                // Only a row not flagged "U" has its flag cleared and its tab colour reset.
                if ((record?.ctlUploadFlag ?? "") != "U")
                {
                    record.ctlUploadFlag = "";
                    TabTXOSA.Foreground = Brushes.Black;
                }
                var Turnover = record?.Turnover ?? 0;
                var Rate = record?.Rate ?? 0;
                // Editing any column other than Rate or Turnover leaves the stored tax amounts and
                // total as they were.
                if (_sfDataGrid.CurrentColumn.MappingName == "Rate" || _sfDataGrid.CurrentColumn.MappingName == "Turnover")
                {
                    // Both halves use the same rounded formula, so CGST and SGST are always equal:
                    // turnover 2000 at rate 5 gives 50 each and a total of 2100.
                    record.CGSTAmt = Math.Round(Turnover * (Rate / 100) * 0.5, 2);
                    record.SGSTAmt = Math.Round(Turnover * (Rate / 100) * 0.5, 2);
                    record.TotalAmount = (record.Turnover + record.CGSTAmt + record.SGSTAmt);
                }
            }
            catch (Exception ex)
            {
                // The exception is written to the shared logger and not rethrown.
                GSTR4Upload.Logger.Error(ex);
            }
        }

    }
}
