/*
 * Handles the end of a cell edit in five grids, each bound to its own row type and DataSource
 * collection. Every handler takes the edited row from the grid's current cell. It then clears that
 * row's upload mark unless the mark is "U", sets the matching tab's foreground back to black, and
 * reacts to the column that was edited. An ActionFlag edit is copied to the other unmarked rows of
 * the same collection, matched on POS and SupplyType in the two advance grids and unmatched in the
 * other three. Amount edits in three of the grids recompute the row's TotalAmount as the sum of a
 * base amount and its tax amounts.
 */
using Syncfusion.UI.Xaml.Grid;
using System.Windows;
using System.Windows.Media;
using EvviTo.Controls.Common;
using EvviTo.Core;
using System.Linq;
using System.Windows.Controls;
using Syncfusion.UI.Xaml.Grid;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EvviTo.Controls.Common;

using EvviTo.Controls.GSTR;
using EvviTo.Core;
using System.Collections.Generic;
using EvviTo.API;
using Syncfusion.Data.Extensions;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR2Upload : ApiUCBase
    {
        /// <summary>
        /// Runs when a cell edit ends in the grid whose rows are Gstr2.Txi. It writes only to rows
        /// of DataSource.AdvTaxPaidForReverseCharge and to tabAdvTaxPaid.
        /// </summary>
        private void CurrentCellEndEditAdvTaxPaidEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                var grid = sender as SfDataGrid;
                Gstr2.Txi obj = null;
                // The row is taken from the edited cell, so it does not depend on the selection.
                obj = grid.CurrentCellInfo.RowData as Gstr2.Txi;

                // The edited row may be of another type, in which case the cast gives null and
                // nothing is changed.
                if (obj == null)
                {
                    return;
                }

                // Any upload mark other than "U", including null, is reset to "". This makes the
                // edited row count as unmarked, so it is itself caught by the ActionFlag filter
                // below.
                if ((obj?.ctlUploadFlag ?? "") != "U")
                {
                    obj.ctlUploadFlag = "";
                    tabAdvTaxPaid.Foreground = Brushes.Black;
                }

                // AdvanceReceivedAmt and InvCessAmt are read here for every edit, but they are
                // used only when an amount column was edited.
                string POS = obj?.POS ?? "";
                string SupplyType = obj?.SupplyType ?? "";
                string ActionFlag = obj?.ActionFlag ?? "";
                double AdvanceReceivedAmt = obj?.AdvanceReceivedAmt ?? 0;
                double InvCessAmt = obj?.InvCessAmt ?? 0;

                if (grid.CurrentColumn.MappingName == "ActionFlag")
                {
                    // The new list holds references to the DataSource rows, so setting ActionFlag
                    // on its items changes those rows themselves. A row marked "U" keeps its own
                    // flag even when it is the row being edited.
                    var lst = new List<Gstr2.Txi>();
                    // Only rows with the same POS and SupplyType whose ctlUploadFlag is null or ""
                    // take the new action flag; rows marked "U" are skipped.
                    lst = new List<Gstr2.Txi>(DataSource.AdvTaxPaidForReverseCharge.Where(x => x.POS == POS && x.SupplyType == SupplyType && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (var i = 0; i < lst.Count; i++)
                    {
                        lst[i].ActionFlag = ActionFlag;
                    }
                }

                // An edit to any of these five columns recomputes TotalAmount. For example,
                // AdvanceReceivedAmt 1000, IGSTAmt 180, CGSTAmt 0, SGSTAmt 0 and InvCessAmt 10
                // give 1190. An edit to any other column leaves the total unchanged.
                if (grid.CurrentColumn.MappingName == "AdvanceReceivedAmt" || grid.CurrentColumn.MappingName == "IGSTAmt" || grid.CurrentColumn.MappingName == "CGSTAmt"
                  || grid.CurrentColumn.MappingName == "SGSTAmt" || grid.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double IGSTAmt = obj?.IGSTAmt ?? 0;
                    double CGSTAmt = obj?.CGSTAmt ?? 0;
                    double SGSTAmt = obj?.SGSTAmt ?? 0;
                    // The total is set through the view's item property accessor by the property
                    // name "TotalAmount", not by direct assignment on obj.
                    grid.View.GetItemProperties().SetValue(obj, AdvanceReceivedAmt + IGSTAmt + CGSTAmt + SGSTAmt + InvCessAmt, "TotalAmount");
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Follows the same steps as the tax-on-advance handler, but for Gstr2.TaxPaid rows of
        /// DataSource.AdvanceAdjustedForReverseCharge, with tabAdvAdjust as the tab whose
        /// foreground is reset.
        /// </summary>
        private void CurrentCellEndEditAdvTaxAdjustedEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                var grid = sender as SfDataGrid;
                Gstr2.TaxPaid obj = null;
                obj = grid.CurrentCellInfo.RowData as Gstr2.TaxPaid;

                if (obj == null)
                {
                    return;
                }

                // As in the other grids, only a "U" mark survives the edit; any other mark becomes
                // "" and the tab turns black.
                if ((obj?.ctlUploadFlag ?? "") != "U")
                {
                    obj.ctlUploadFlag = "";
                    tabAdvAdjust.Foreground = Brushes.Black;
                }
                string POS = obj?.POS ?? "";
                string SupplyType = obj?.SupplyType ?? "";
                string ActionFlag = obj?.ActionFlag ?? "";
                double AdvanceReceivedAmt = obj?.AdvanceReceivedAmt ?? 0;
                double InvCessAmt = obj?.InvCessAmt ?? 0;

                // The new flag reaches only rows sharing both POS and SupplyType with the edited
                // row. A row with the same POS but a different SupplyType keeps its own flag.
                if (grid.CurrentColumn.MappingName == "ActionFlag")
                {
                    var lst = new List<Gstr2.TaxPaid>();
                    // Same rule as the tax-on-advance grid: matching POS and SupplyType, and
                    // ctlUploadFlag null or "".
                    lst = new List<Gstr2.TaxPaid>(DataSource.AdvanceAdjustedForReverseCharge.Where(x => x.POS == POS && x.SupplyType == SupplyType && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (var i = 0; i < lst.Count; i++)
                    {
                        lst[i].ActionFlag = ActionFlag;
                    }
                }

                // TotalAmount here is the same sum as in the tax-on-advance grid:
                // AdvanceReceivedAmt plus IGSTAmt, CGSTAmt, SGSTAmt and InvCessAmt.
                if (grid.CurrentColumn.MappingName == "AdvanceReceivedAmt" || grid.CurrentColumn.MappingName == "IGSTAmt" || grid.CurrentColumn.MappingName == "CGSTAmt"
                  || grid.CurrentColumn.MappingName == "SGSTAmt" || grid.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double IGSTAmt = obj?.IGSTAmt ?? 0;
                    double CGSTAmt = obj?.CGSTAmt ?? 0;
                    double SGSTAmt = obj?.SGSTAmt ?? 0;
                    grid.View.GetItemProperties().SetValue(obj, AdvanceReceivedAmt + IGSTAmt + CGSTAmt + SGSTAmt + InvCessAmt, "TotalAmount");
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// HSN summary rows (Gstr2.HsnSum) follow the same pattern with two differences: the
        /// ActionFlag spread matches no key, and the total starts from TaxableValue instead of
        /// AdvanceReceivedAmt.
        /// </summary>
        private void CurrentCellEndEditHSNSummaryEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                var grid = sender as SfDataGrid;
                Gstr2.HsnSum obj = null;
                obj = grid.CurrentCellInfo.RowData as Gstr2.HsnSum;

                if (obj == null)
                {
                    return;
                }

                if ((obj?.ctlUploadFlag ?? "") != "U")
                {
                    obj.ctlUploadFlag = "";
                    tabHSN.Foreground = Brushes.Black;
                }

                // These values are read after the mark reset. ActionFlag is what the other
                // unmarked rows receive when the ActionFlag column was edited.
                string ActionFlag = obj?.ActionFlag ?? "";
                double TaxableValue = obj?.TaxableValue ?? 0;
                double InvCessAmt = obj?.InvCessAmt ?? 0;

                if (grid.CurrentColumn.MappingName == "ActionFlag")
                {
                    var lst = new List<Gstr2.HsnSum>();
                    // As in the nil-rated grid, the flag is copied to every row whose ctlUploadFlag
                    // is null or "", with no key match.
                    lst = new List<Gstr2.HsnSum>(DataSource.HsnSummary.Where(x =>  string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (var i = 0; i < lst.Count; i++)
                    {
                        lst[i].ActionFlag = ActionFlag;
                    }
                }

                // For example, TaxableValue 500, IGSTAmt 0, CGSTAmt 45, SGSTAmt 45 and InvCessAmt
                // 0 give TotalAmount 590.
                if (grid.CurrentColumn.MappingName == "TaxableValue" || grid.CurrentColumn.MappingName == "IGSTAmt" || grid.CurrentColumn.MappingName == "CGSTAmt"
                  || grid.CurrentColumn.MappingName == "SGSTAmt" || grid.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double IGSTAmt = obj?.IGSTAmt ?? 0;
                    double CGSTAmt = obj?.CGSTAmt ?? 0;
                    double SGSTAmt = obj?.SGSTAmt ?? 0;
                    grid.View.GetItemProperties().SetValue(obj, TaxableValue + IGSTAmt + CGSTAmt + SGSTAmt + InvCessAmt, "TotalAmount");
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Nil-rated rows (Gstr2.NilData) have no total to recompute. Only the upload mark,
        /// tabNil's foreground and the ActionFlag spread are handled.
        /// </summary>
        private void CurrentCellEndEditNilEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                var grid = sender as SfDataGrid;
                Gstr2.NilData obj = null;
                obj = grid.CurrentCellInfo.RowData as Gstr2.NilData;

                if (obj == null)
                {
                    return;
                }

                if ((obj?.ctlUploadFlag ?? "") != "U")
                {
                    obj.ctlUploadFlag = "";
                    tabNil.Foreground = Brushes.Black;
                }

                // This is the value copied to every unmarked row of DataSource.nilData when
                // ActionFlag is the edited column. Edits to other columns change only the mark and
                // the tab.
                string ActionFlag = obj?.ActionFlag ?? "";

                if (grid.CurrentColumn.MappingName == "ActionFlag")
                {
                    var lst = new List<Gstr2.NilData>();
                    // Nil-rated rows have no key to match on, so every row whose ctlUploadFlag is
                    // null or "" takes the edited row's action flag.
                    lst = new List<Gstr2.NilData>(DataSource.nilData.Where(x => string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (var i = 0; i < lst.Count; i++)
                    {
                        lst[i].ActionFlag = ActionFlag;
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// ITC reversal rows (Gstr2.ITCReversal) are handled like nil-rated ones: the mark and
        /// tabITCRevrsl's foreground are reset, and an ActionFlag change is spread, with no total
        /// to recompute.
        /// </summary>
        private void CurrentCellEndEditItcEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                var grid = sender as SfDataGrid;
                Gstr2.ITCReversal obj = null;
                obj = grid.CurrentCellInfo.RowData as Gstr2.ITCReversal;

                if (obj == null)
                {
                    return;
                }

                if ((obj?.ctlUploadFlag ?? "") != "U")
                {
                    obj.ctlUploadFlag = "";
                    tabITCRevrsl.Foreground = Brushes.Black;
                }

                // The flag is taken from the edited row after its mark reset. Rows of
                // DataSource.ItcReversal marked "U" keep their existing ActionFlag.
                string ActionFlag = obj?.ActionFlag ?? "";

                if (grid.CurrentColumn.MappingName == "ActionFlag")
                {
                    var lst = new List<Gstr2.ITCReversal>();
                    // Every ITC reversal row whose ctlUploadFlag is null or "" takes the edited
                    // row's action flag.
                    lst = new List<Gstr2.ITCReversal>(DataSource.ItcReversal.Where(x => string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (var i = 0; i < lst.Count; i++)
                    {
                        lst[i].ActionFlag = ActionFlag;
                    }
                }
            }
            catch
            {

            }
        }
    }
}
