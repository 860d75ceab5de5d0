/*
 * Recomputes the tax columns of advance-adjustment rows and of their amendment rows, in two grid
 * end-edit handlers of the GSTR4 upload control. Each handler takes the edited row from the grid's
 * selection and resets its upload marker unless it is "U". It then branches on the edited column's
 * mapping name. An action-flag edit is copied to matching rows in the shared data source, and a
 * tax or cess edit rebuilds the total. A place-of-supply edit derives the supply type and then the
 * tax split, while a rate, amount or supply-type edit redoes the split. The two handlers differ
 * only in row type, collection and tab.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Windows.Controls;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Data.Extensions;
using EvviTo.Controls.Common;
using EvviTo.Core;
using EvviTo.API;


namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4Upload.xaml
    /// </summary>
    public partial class GSTR4Upload : ApiUCBase
    {
        /// <summary>
        /// Handles the end of a cell edit in the advance-adjusted grid. The row comes from the
        /// selection, not the event arguments. With nothing selected, the index lookup throws and
        /// the handler ends in the catch.
        /// </summary>
        private void CurrentCellEndEditAdvTaxAdjustedEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                var getgrid = sender as SfDataGrid;
                // Cell selection mode uses the first selected cell's row data, and otherwise the
                // first selected item is used. The "as" cast yields null for any other row type,
                // which the next check turns into an early return.
                Gstr4.AdvTaxAdj curRecord = (getgrid.SelectionUnit == GridSelectionUnit.Cell ? getgrid.GetSelectedCells()[0].RowData : getgrid.SelectedItems[0]) as Gstr4.AdvTaxAdj;


                //revert advance color
                if (curRecord == null)
                {
                    return;
                }
                // A marker other than "U" is reset to "" and the tab header turns black. The
                // edited row then matches the empty-marker filter in the action-flag propagation
                // below.
                if (curRecord?.ctlUploadFlag != "U")
                {
                    curRecord.ctlUploadFlag = "";
                    TabAtadj.Foreground = System.Windows.Media.Brushes.Black;
                }


                // Nulls become "" or 0 here, so later sums and comparisons need no null checks.
                // SupplyType holds the value from before the place-of-supply branch changes it,
                // and only the action-flag branch uses it.
                string POS = curRecord?.POS ?? "";
                string SupplyType = curRecord?.SupplyType ?? "";
                string ActionFlag = curRecord?.ActionFlag ?? "";

                var AdvAdjAamount = curRecord?.AdvanceAdjustedAmt ?? 0;
                var rate = curRecord?.Rate ?? 0;
                var invCess = curRecord?.InvCessAmt ?? 0;

                // Copies the new action flag to every row with the same place of supply and supply
                // type whose marker is null or "". Rows whose marker is "U" are not matched.
                if (getgrid.CurrentColumn.MappingName == "ActionFlag")
                {
                    List<Gstr4.AdvTaxAdj> respItems = new List<Gstr4.AdvTaxAdj>();
                    // The filtered list holds the same row objects as the data source, so
                    // assigning ActionFlag through it changes the rows themselves.
                    respItems = new List<Gstr4.AdvTaxAdj>(DataSource.AdvanceAdjusted.Where(x => x.POS == POS && x.SupplyType == SupplyType && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (int n = 0; n < respItems.Count; n++)
                    {
                        respItems[n].ActionFlag = ActionFlag;
                    }
                }

                // After any tax or cess edit, the total is rebuilt from the adjusted amount plus
                // all three taxes and cess, with nulls counted as 0. It is written through the
                // grid view's item properties. Example: 1000 + 0 IGST + 90 CGST + 90 SGST + 10
                // cess gives 1190.
                if (getgrid.CurrentColumn.MappingName == "IGSTAmt" || getgrid.CurrentColumn.MappingName == "CGSTAmt"
                    || getgrid.CurrentColumn.MappingName == "SGSTAmt" || getgrid.CurrentColumn.MappingName == "InvCessAmt")
                {
                    var igst = curRecord?.IGSTAmt ?? 0;
                    var cgst = curRecord?.CGSTAmt ?? 0;
                    var sgst = curRecord?.SGSTAmt ?? 0;
                    getgrid.View.GetItemProperties().SetValue(curRecord, AdvAdjAamount + igst + cgst + sgst + invCess, "TotalAmount");
                }

                // The place of supply is compared with the first two characters of GSTIN. An empty
                // place of supply or a match gives "INTRA", and anything else gives "INTER". A
                // GSTIN shorter than two characters makes Substring throw before the supply type
                // is set.
                if (getgrid.CurrentColumn.MappingName == "POS")
                {
                    if (string.IsNullOrEmpty(POS))
                    {
                        curRecord.SupplyType = "INTRA";
                    }
                    else if (POS == (GSTIN?.Substring(0, 2) ?? ""))
                    {
                        curRecord.SupplyType = "INTRA";
                    }
                    else
                    {
                        curRecord.SupplyType = "INTER";
                    }
                    // Interstate rows carry the full rate as IGST and clear CGST and SGST, while
                    // other rows split the rate in half. Example: amount 1000 at rate 18 gives
                    // IGST 180, or CGST 90 and SGST 90, each rounded to two places.
                    if (curRecord.SupplyType == "INTER")
                    {
                        curRecord.CGSTAmt = null;
                        curRecord.SGSTAmt = null;
                        curRecord.IGSTAmt = Math.Round((AdvAdjAamount) * (rate / 100), 2);
                        curRecord.TotalAmount = curRecord.AdvanceAdjustedAmt + (curRecord?.IGSTAmt ?? 0) + (curRecord?.InvCessAmt ?? 0);
                    }
                    else
                    {
                        curRecord.CGSTAmt = Math.Round((AdvAdjAamount) * (rate / 100) * 0.5, 2);
                        curRecord.SGSTAmt = Math.Round((AdvAdjAamount) * (rate / 100) * 0.5, 2);
                        curRecord.IGSTAmt = null;
                        // IGST was just set to null, so its term adds 0, while cess still counts.
                        // Example: 1000 + 90 + 90 + 10 cess gives 1190.
                        curRecord.TotalAmount = (curRecord.AdvanceAdjustedAmt + curRecord.CGSTAmt + curRecord.SGSTAmt) + (curRecord?.IGSTAmt ?? 0) + (curRecord?.InvCessAmt ?? 0);
                    }

                }
                // Same split as the place-of-supply branch, but it uses the stored supply type as
                // it stands. Any value other than exactly "INTER", including null or lower case,
                // takes the halved path.
                if (getgrid.CurrentColumn.MappingName == "Rate"
                    || getgrid.CurrentColumn.MappingName == "AdvanceAdjustedAmt" || getgrid.CurrentColumn.MappingName == "SupplyType")
                {
                    if (curRecord.SupplyType == "INTER")
                    {
                        curRecord.CGSTAmt = null;
                        curRecord.SGSTAmt = null;
                        curRecord.IGSTAmt = Math.Round((AdvAdjAamount) * (rate / 100), 2);
                        curRecord.TotalAmount = curRecord.AdvanceAdjustedAmt + (curRecord?.IGSTAmt ?? 0) + (curRecord?.InvCessAmt ?? 0);
                    }
                    else
                    {
                        curRecord.CGSTAmt = Math.Round((AdvAdjAamount) * (rate / 100) * 0.5, 2);
                        curRecord.SGSTAmt = Math.Round((AdvAdjAamount) * (rate / 100) * 0.5, 2);
                        curRecord.IGSTAmt = null;
                        curRecord.TotalAmount = (curRecord.AdvanceAdjustedAmt + curRecord.CGSTAmt + curRecord.SGSTAmt) + (curRecord?.IGSTAmt ?? 0) + (curRecord?.InvCessAmt ?? 0);
                    }
                }




            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Same steps as the handler above, here for the amendment grid, using AdvTaxAdjAmedment
        /// rows, the AdvanceAdjustedAmedment collection and the TabAtAadj tab. The two handlers
        /// share no code, so a change to the tax rules must be made in both.
        /// </summary>
        private void CurrentCellEndEditAdvTaxAdjustedAmedmentEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                var getgrid = sender as SfDataGrid;
                Gstr4.AdvTaxAdjAmedment curRecord = (getgrid.SelectionUnit == GridSelectionUnit.Cell ? getgrid.GetSelectedCells()[0].RowData : getgrid.SelectedItems[0]) as Gstr4.AdvTaxAdjAmedment;

                if (curRecord == null)
                {
                    return;
                }
                if (curRecord?.ctlUploadFlag != "U")
                {
                    curRecord.ctlUploadFlag = "";
                    TabAtAadj.Foreground = System.Windows.Media.Brushes.Black;
                }


                string POS = curRecord?.POS ?? "";
                string SupplyType = curRecord?.SupplyType ?? "";
                string ActionFlag = curRecord?.ActionFlag ?? "";

                var AdvAdjAamount = curRecord?.AdvanceAdjustedAmt ?? 0;
                var rate = curRecord?.Rate ?? 0;
                var invCess = curRecord?.InvCessAmt ?? 0;

                // Propagates the flag only to amendment rows with the same place of supply and
                // supply type whose marker is null or "".
                if (getgrid.CurrentColumn.MappingName == "ActionFlag")
                {
                    List<Gstr4.AdvTaxAdjAmedment> respItems = new List<Gstr4.AdvTaxAdjAmedment>();
                    // Only amendment rows are searched, so original advance-adjusted rows with the
                    // same place of supply keep their own flags.
                    respItems = new List<Gstr4.AdvTaxAdjAmedment>(DataSource.AdvanceAdjustedAmedment.Where(x => x.POS == POS && x.SupplyType == SupplyType && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (int n = 0; n < respItems.Count; n++)
                    {
                        respItems[n].ActionFlag = ActionFlag;
                    }
                }

                if (getgrid.CurrentColumn.MappingName == "IGSTAmt" || getgrid.CurrentColumn.MappingName == "CGSTAmt"
                    || getgrid.CurrentColumn.MappingName == "SGSTAmt" || getgrid.CurrentColumn.MappingName == "InvCessAmt")
                {
                    var igst = curRecord?.IGSTAmt ?? 0;
                    var cgst = curRecord?.CGSTAmt ?? 0;
                    var sgst = curRecord?.SGSTAmt ?? 0;
                    getgrid.View.GetItemProperties().SetValue(curRecord, AdvAdjAamount + igst + cgst + sgst + invCess, "TotalAmount");
                }

                // Example: a place of supply of "07" with a GSTIN starting "07" gives "INTRA" and
                // a CGST/SGST split. A place of supply of "09" against the same GSTIN gives
                // "INTER" and full IGST.
                if (getgrid.CurrentColumn.MappingName == "POS")
                {
                    if (string.IsNullOrEmpty(POS))
                    {
                        curRecord.SupplyType = "INTRA";
                    }
                    else if (POS == (GSTIN?.Substring(0, 2) ?? ""))
                    {
                        curRecord.SupplyType = "INTRA";
                    }
                    else
                    {
                        curRecord.SupplyType = "INTER";
                    }
                    if (curRecord.SupplyType == "INTER")
                    {
                        curRecord.CGSTAmt = null;
                        curRecord.SGSTAmt = null;
                        curRecord.IGSTAmt = Math.Round((AdvAdjAamount) * (rate / 100), 2);
                        curRecord.TotalAmount = curRecord.AdvanceAdjustedAmt + (curRecord?.IGSTAmt ?? 0) + (curRecord?.InvCessAmt ?? 0);
                    }
                    else
                    {
                        curRecord.CGSTAmt = Math.Round((AdvAdjAamount) * (rate / 100) * 0.5, 2);
                        curRecord.SGSTAmt = Math.Round((AdvAdjAamount) * (rate / 100) * 0.5, 2);
                        curRecord.IGSTAmt = null;
                        curRecord.TotalAmount = (curRecord.AdvanceAdjustedAmt + curRecord.CGSTAmt + curRecord.SGSTAmt) + (curRecord?.IGSTAmt ?? 0) + (curRecord?.InvCessAmt ?? 0);
                    }

                }
                // These edits take the supply type as it is entered. The place-of-supply
                // derivation does not run again, so a typed supply type can disagree with the
                // place of supply.
                if (getgrid.CurrentColumn.MappingName == "Rate"
                    || getgrid.CurrentColumn.MappingName == "AdvanceAdjustedAmt" || getgrid.CurrentColumn.MappingName == "SupplyType")
                {
                    if (curRecord.SupplyType == "INTER")
                    {
                        curRecord.CGSTAmt = null;
                        curRecord.SGSTAmt = null;
                        curRecord.IGSTAmt = Math.Round((AdvAdjAamount) * (rate / 100), 2);
                        curRecord.TotalAmount = curRecord.AdvanceAdjustedAmt + (curRecord?.IGSTAmt ?? 0) + (curRecord?.InvCessAmt ?? 0);
                    }
                    else
                    {
                        curRecord.CGSTAmt = Math.Round((AdvAdjAamount) * (rate / 100) * 0.5, 2);
                        curRecord.SGSTAmt = Math.Round((AdvAdjAamount) * (rate / 100) * 0.5, 2);
                        curRecord.IGSTAmt = null;
                        curRecord.TotalAmount = (curRecord.AdvanceAdjustedAmt + curRecord.CGSTAmt + curRecord.SGSTAmt) + (curRecord?.IGSTAmt ?? 0) + (curRecord?.InvCessAmt ?? 0);
                    }
                }
            }
            catch
            {

            }
        }
    }
}
