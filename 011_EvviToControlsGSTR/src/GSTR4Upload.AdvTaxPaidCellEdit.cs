/*
 * Two cell-edit handlers recalculate rows in the advance-tax-paid grid and in its amendment grid.
 * Both run the same steps on their own row type, source collection and tab. Each one takes the
 * edited row from the grid's selection and clears its upload flag unless it is "U". It then acts
 * on the edited column: it copies ActionFlag to matching rows, rebuilds TotalAmount, derives
 * SupplyType from POS, or splits the tax between IGST and CGST/SGST. Any exception is logged and
 * not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.Gstr4;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using Syncfusion.Data.Extensions;
using System.Data;
using Syncfusion.UI.Xaml.Grid.Converter;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4Upload.xaml
    /// </summary>
    public partial class GSTR4Upload : ApiUCBase
    {
        /// <summary>
        /// Runs when a cell edit ends; e is never read, and the edited column comes from
        /// CurrentColumn instead.
        /// </summary>
        private void CurrentCellEndEditAdvTaxPaidEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            // A sender that is not an SfDataGrid, or an empty selection hit by the [0] index,
            // throws here; the catch at the end logs it and the row stays as edited.
            try
            {
                SfDataGrid sfgrdName = sender as SfDataGrid;
                Object selecteditem = null;
                // In cell-selection mode the row is the RowData of the first selected cell; in row
                // mode it is the first selected item.
                if (sfgrdName.SelectionUnit == Syncfusion.UI.Xaml.Grid.GridSelectionUnit.Cell)
                    selecteditem = sfgrdName.GetSelectedCells()[0].RowData;
                else
                    selecteditem = sfgrdName.SelectedItems[0];

                // Rows of any other type end the handler without changes.
                AdvTaxPaid record = selecteditem as AdvTaxPaid;
                if (record == null)
                    return;
                // Rows already marked "U" keep their flag. Any other edited row gets an empty
                // flag.
                if ((record?.ctlUploadFlag ?? "") != "U")
                {
                    record.ctlUploadFlag = "";
                    // The tab header turns black whenever a row's flag is cleared.
                    TabAT.Foreground = System.Windows.Media.Brushes.Black;
                }
                // These values are read after the edit has been committed, so they already hold
                // the newly typed value; every recalculation below uses these snapshots.
                string pos = record?.POS ?? "";
                string stype = record?.SupplyType ?? "";
                string actionflag = record?.ActionFlag ?? "";
                double amt = record?.AdvanceReceivedAmt ?? 0.0d;
                double txrate = record?.Rate ?? 0.0d;
                double cess = record?.InvCessAmt ?? 0.0d;
                if (sfgrdName.CurrentColumn.MappingName == "ActionFlag")
                {
                    List<AdvTaxPaid> recordstoupdate = new List<AdvTaxPaid>();
                    // update for all same POS and SupplyType combination
                    recordstoupdate = new List<AdvTaxPaid>(DataSource.AdvTaxPaidForReverseCharge.Where(x => x.POS == pos && x.SupplyType == stype && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (int i = 0; i < recordstoupdate.Count; i++)
                        recordstoupdate[i].ActionFlag = actionflag;
                }

                if (sfgrdName.CurrentColumn.MappingName == "IGSTAmt" || sfgrdName.CurrentColumn.MappingName == "CGSTAmt" || sfgrdName.CurrentColumn.MappingName == "SGSTAmt" || sfgrdName.CurrentColumn.MappingName == "InvCessAmt")
                {
                    // re-calculate Total Amount on change of tax amount or cess
                    double igst = record?.IGSTAmt ?? 0.0d;
                    double cgst = record?.CGSTAmt ?? 0.0d;
                    double sgst = record?.SGSTAmt ?? 0.0d;
                    // The total is written through the view's property accessor, and null tax
                    // amounts count as zero: amount 1000, IGST 180, no CGST/SGST, cess 10 gives
                    // 1190.
                    sfgrdName.View.GetItemProperties().SetValue(record, (amt + igst + cgst + sgst + cess), "TotalAmount");
                }

                if (sfgrdName.CurrentColumn.MappingName == "POS")
                {
                    // derive inter-intra from POS
                    if (string.IsNullOrEmpty(pos))
                    {
                        // An empty POS is always treated as intra-state.
                        record.SupplyType = "INTRA";
                    }
                    else
                    {
                        // POS is compared with the first two characters of GSTIN: with GSTIN
                        // starting "27", POS "27" gives INTRA and "29" gives INTER. A null GSTIN
                        // makes every non-empty POS INTER, and a GSTIN shorter than two characters
                        // throws into the catch.
                        if (pos == GSTIN?.Substring(0, 2))
                            record.SupplyType = "INTRA";
                        else
                            record.SupplyType = "INTER";
                    }
                    if (record.SupplyType == "INTER")
                    {
                        record.CGSTAmt = null;
                        record.SGSTAmt = null;
                        // Inter-state puts the whole tax in IGST, rounded to two places: 1000 at
                        // rate 18 gives 180, with CGST and SGST cleared.
                        record.IGSTAmt = Math.Round((amt * (txrate / 100)), 2);
                        // A null AdvanceReceivedAmt makes this lifted sum null; only cess falls
                        // back to zero.
                        record.TotalAmount = record.AdvanceReceivedAmt + record.IGSTAmt + (record?.InvCessAmt ?? 0.0d);
                    }
                    else
                    {
                        // Intra-state halves the tax between CGST and SGST: 1000 at rate 18 gives
                        // 90 each. Math.Round uses banker's rounding at exact midpoints.
                        record.CGSTAmt = Math.Round((amt * (txrate / 100)) / 2, 2);
                        record.SGSTAmt = Math.Round((amt * (txrate / 100)) / 2, 2);
                        record.IGSTAmt = null;
                        // IGSTAmt was nulled just above, so its term adds zero here.
                        record.TotalAmount = record.AdvanceReceivedAmt + record.CGSTAmt + record.SGSTAmt + (record?.IGSTAmt ?? 0.0d) + (record?.InvCessAmt ?? 0.0d);
                    }
                }

                // Unlike the POS branch, SupplyType is kept as it stands; after a SupplyType edit
                // it already holds the new value, and the split follows it.
                if (sfgrdName.CurrentColumn.MappingName == "Rate" || 
                    sfgrdName.CurrentColumn.MappingName == "AdvanceReceivedAmt" || 
                    sfgrdName.CurrentColumn.MappingName == "SupplyType")
                {
                    // derive tax amount on change of tax rate or supplytype or advanced amt
                    if (record.SupplyType == "INTER")
                    {
                        record.CGSTAmt = null;
                        record.SGSTAmt = null;
                        // Same inter-state rule as the POS branch, using the snapshot amount and
                        // rate.
                        record.IGSTAmt = Math.Round((amt * (txrate / 100)), 2);
                        record.TotalAmount = record.AdvanceReceivedAmt + record.IGSTAmt + (record?.InvCessAmt ?? 0.0d);
                    }
                    else
                    {
                        // Same intra-state halving: 500 at rate 12 gives 30 CGST and 30 SGST.
                        record.CGSTAmt = Math.Round((amt * (txrate / 100)) / 2, 2);
                        record.SGSTAmt = Math.Round((amt * (txrate / 100)) / 2, 2);
                        record.IGSTAmt = null;
                        record.TotalAmount = record.AdvanceReceivedAmt + record.CGSTAmt + record.SGSTAmt + (record?.IGSTAmt ?? 0.0d) + (record?.InvCessAmt ?? 0.0d);
                    }
                }

            } catch(Exception Ex) {
                // Errors are only logged, so a failed recalculation leaves the row partly updated
                // with no message to the user.
                Logger.Error(Ex);
            }
        }

        /// <summary>
        /// Amendment counterpart: identical steps on AdvTaxPaidAmedment rows, taken from
        /// DataSource.AdvTaxPaidForReverseChargeAmedment, resetting the TabATA header.
        /// </summary>
        private void CurrentCellEndEditAdvTaxPaidAmedmentEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid sfgrdName = sender as SfDataGrid;
                Object selecteditem = null;
                // The row is chosen the same way by selection unit; an empty selection throws into
                // the catch below.
                if (sfgrdName.SelectionUnit == Syncfusion.UI.Xaml.Grid.GridSelectionUnit.Cell)
                    selecteditem = sfgrdName.GetSelectedCells()[0].RowData;
                else
                    selecteditem = sfgrdName.SelectedItems[0];

                // Rows that are not AdvTaxPaidAmedment are left untouched.
                AdvTaxPaidAmedment record = selecteditem as AdvTaxPaidAmedment;
                if (record == null)
                    return;
                // Rows already marked "U" keep their flag. Any other edited row gets an empty
                // flag.
                if ((record?.ctlUploadFlag ?? "") != "U")
                {
                    record.ctlUploadFlag = "";
                    // The amendment tab header turns black when the flag is cleared.
                    TabATA.Foreground = System.Windows.Media.Brushes.Black;
                }
                // The snapshots hold the committed edit and drive the recalculations below.
                string pos = record?.POS ?? "";
                string stype = record?.SupplyType ?? "";
                string actionflag = record?.ActionFlag ?? "";
                double amt = record?.AdvanceReceivedAmt ?? 0.0d;
                double txrate = record?.Rate ?? 0.0d;
                double cess = record?.InvCessAmt ?? 0.0d;
                if (sfgrdName.CurrentColumn.MappingName == "ActionFlag")
                {
                    List<AdvTaxPaidAmedment> recordstoupdate = new List<AdvTaxPaidAmedment>();
                    // update for all same POS and SupplyType combination
                    recordstoupdate = new List<AdvTaxPaidAmedment>(DataSource.AdvTaxPaidForReverseChargeAmedment.Where(x => x.POS == pos && x.SupplyType == stype && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (int i = 0; i < recordstoupdate.Count; i++)
                        recordstoupdate[i].ActionFlag = actionflag;
                }

                if (sfgrdName.CurrentColumn.MappingName == "IGSTAmt" || sfgrdName.CurrentColumn.MappingName == "CGSTAmt" || sfgrdName.CurrentColumn.MappingName == "SGSTAmt" || sfgrdName.CurrentColumn.MappingName == "InvCessAmt")
                {
                    // re-calculate Total Amount on change of tax amount or cess
                    double igst = record?.IGSTAmt ?? 0.0d;
                    double cgst = record?.CGSTAmt ?? 0.0d;
                    double sgst = record?.SGSTAmt ?? 0.0d;
                    // TotalAmount is the sum of amount, IGST, CGST, SGST and cess, with nulls
                    // counted as zero.
                    sfgrdName.View.GetItemProperties().SetValue(record, (amt + igst + cgst + sgst + cess), "TotalAmount");
                }

                if (sfgrdName.CurrentColumn.MappingName == "POS")
                {
                    // derive inter-intra from POS
                    if (string.IsNullOrEmpty(pos))
                    {
                        record.SupplyType = "INTRA";
                    }
                    else
                    {
                        // A POS equal to the GSTIN's first two characters means INTRA, anything
                        // else INTER; a null GSTIN gives INTER.
                        if (pos == GSTIN?.Substring(0, 2))
                            record.SupplyType = "INTRA";
                        else
                            record.SupplyType = "INTER";
                    }
                    if (record.SupplyType == "INTER")
                    {
                        record.CGSTAmt = null;
                        record.SGSTAmt = null;
                        // Inter-state: IGST is amount times rate over 100, rounded to two places;
                        // CGST and SGST become null.
                        record.IGSTAmt = Math.Round((amt * (txrate / 100)), 2);
                        record.TotalAmount = record.AdvanceReceivedAmt + record.IGSTAmt + (record?.InvCessAmt ?? 0.0d);
                    }
                    else
                    {
                        // Intra-state: each half is rounded separately, so CGST plus SGST can
                        // differ from the rounded full tax by a cent.
                        record.CGSTAmt = Math.Round((amt * (txrate / 100)) / 2, 2);
                        record.SGSTAmt = Math.Round((amt * (txrate / 100)) / 2, 2);
                        record.IGSTAmt = null;
                        record.TotalAmount = record.AdvanceReceivedAmt + record.CGSTAmt + record.SGSTAmt + (record?.IGSTAmt ?? 0.0d) + (record?.InvCessAmt ?? 0.0d);
                    }
                }

                // Rate, amount or SupplyType edits redo the split under the row's current
                // SupplyType without consulting POS.
                if (sfgrdName.CurrentColumn.MappingName == "Rate" ||
                    sfgrdName.CurrentColumn.MappingName == "AdvanceReceivedAmt" ||
                    sfgrdName.CurrentColumn.MappingName == "SupplyType")
                {
                    // derive tax amount on change of tax rate or supplytype or advanced amt
                    if (record.SupplyType == "INTER")
                    {
                        record.CGSTAmt = null;
                        record.SGSTAmt = null;
                        record.IGSTAmt = Math.Round((amt * (txrate / 100)), 2);
                        record.TotalAmount = record.AdvanceReceivedAmt + record.IGSTAmt + (record?.InvCessAmt ?? 0.0d);
                    }
                    else
                    {
                        record.CGSTAmt = Math.Round((amt * (txrate / 100)) / 2, 2);
                        record.SGSTAmt = Math.Round((amt * (txrate / 100)) / 2, 2);
                        record.IGSTAmt = null;
                        // A null CGSTAmt or SGSTAmt cannot reach this sum, because both were just
                        // assigned from rounded values.
                        record.TotalAmount = record.AdvanceReceivedAmt + record.CGSTAmt + record.SGSTAmt + (record?.IGSTAmt ?? 0.0d) + (record?.InvCessAmt ?? 0.0d);
                    }
                }

            }
            catch (Exception Ex)
            {
                // The exception is logged and swallowed, as in the first handler.
                Logger.Error(Ex);
            }
        }
    }
}
