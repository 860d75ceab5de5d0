/*
 * Recomputes the derived cells of three GSTR-9 tables (Table 8, Table 9 and Table 14) in the
 * shared objects Table8_OtherItcRelatedInfo, Table9_DetailsOfTaxPaid and
 * Table14_DifferentialTaxPaid. Each handler returns at once while blnFormLoad is set and does
 * nothing when its table object is null. It rounds every input to two decimals (midpoint away from
 * zero, with a missing value counted as 0), sums or subtracts the results, and writes them back.
 * The FY string decides which formula applies. Any exception is logged into
 * ProgressPanel.dbLastAction instead of being rethrown.
 */
using System;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Runtime;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using Syncfusion.XlsIO;
using Syncfusion.Windows.Tools.Controls;
using System.Net.NetworkInformation;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Shared;
using Query = System.Linq.Expressions.Expression;
using Syncfusion.Data.Extensions;
using System.Security.Cryptography.X509Certificates;
using Syncfusion.Data;
using System.Data.Entity;
using Newtonsoft.Json.Linq;
using EvviTo.API;
using API = EvviTo.API;
using static EvviTo.Core.Gstr9;

using EvviTo.Core;
using GenerateUDIN;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9Upload.xaml
    /// </summary>
    public partial class GSTR9Upload : ApiUCBase
    {
        /// <summary>
        /// Its signature matches a TextChanged handler; on each call it rebuilds every Table 9
        /// total and difference from the current inputs rather than adjusting only the changed
        /// field.
        /// </summary>
        private void CalculateTotalForTable9(object sender, TextChangedEventArgs e)
        {
            // ignore event during form load
            if (blnFormLoad) return;

            // A short or non-numeric FY makes Substring or Convert.ToInt32 throw; the catch below
            // logs it, and no Table 9 field is written in that case.
            try
            {
                // Null-guard for the bound Table 9 object; with no object there is nothing to
                // compute and the handler ends quietly.
                if (Table9_DetailsOfTaxPaid != null)
                {

                    // The first four characters of FY are parsed as an integer; only when that is
                    // 2024 or more are the Table 9 totals computed, otherwise every field is left
                    // as it is.
                    if (!string.IsNullOrEmpty(FY) && Convert.ToInt32(FY.Substring(0, 4)) >= 2024) // New Fields Added  calcultion of New Table9
                    {
                        // IGST paid is the sum of cash plus ITC used from CGST, SGST and IGST,
                        // each rounded first; e.g. 40 + 10 + 0 + 30 gives 80, and 0.125 rounds to
                        // 0.13.
                        Table9_DetailsOfTaxPaid.IgstTotalTaxPaid = Math.Round(Table9_DetailsOfTaxPaid?.IgstTaxPaidByCash ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table9_DetailsOfTaxPaid?.IgstTaxPaidByItcCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table9_DetailsOfTaxPaid?.IgstTaxPaidByItcSgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table9_DetailsOfTaxPaid?.IgstTaxPaidByItcIgst ?? 0, 2, MidpointRounding.AwayFromZero);
                        // Must run after the total above, since it reads the freshly written
                        // IgstTotalTaxPaid; with payable 100 and paid 80 the difference is 20, and
                        // overpayment gives a negative value.
                        Table9_DetailsOfTaxPaid.IgstDifference = Math.Round(Table9_DetailsOfTaxPaid?.IgstTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table9_DetailsOfTaxPaid?.IgstTotalTaxPaid ?? 0, 2, MidpointRounding.AwayFromZero);
                        // The CGST total adds cash, ITC from CGST and ITC from IGST; no SGST
                        // credit term is included here.
                        Table9_DetailsOfTaxPaid.CgstTotalTaxPaid = Math.Round(Table9_DetailsOfTaxPaid?.CgstTaxPaidByCash ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table9_DetailsOfTaxPaid?.CgstTaxPaidByItcCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table9_DetailsOfTaxPaid?.CgstTaxPaidByItcIgst ?? 0, 2, MidpointRounding.AwayFromZero);
                        // Reads the CGST total just written above, so these two lines cannot swap
                        // places.
                        Table9_DetailsOfTaxPaid.CgstDifference = Math.Round(Table9_DetailsOfTaxPaid?.CgstTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table9_DetailsOfTaxPaid?.CgstTotalTaxPaid ?? 0, 2, MidpointRounding.AwayFromZero);
                        // The SGST total adds cash, ITC from SGST and ITC from IGST; no CGST
                        // credit term is included.
                        Table9_DetailsOfTaxPaid.SgstTotalTaxPaid = Math.Round(Table9_DetailsOfTaxPaid?.SgstTaxPaidByCash ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table9_DetailsOfTaxPaid?.SgstTaxPaidByItcSgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table9_DetailsOfTaxPaid?.SgstTaxPaidByItcIgst ?? 0, 2, MidpointRounding.AwayFromZero);
                        Table9_DetailsOfTaxPaid.SgstDifference = Math.Round(Table9_DetailsOfTaxPaid?.SgstTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table9_DetailsOfTaxPaid?.SgstTotalTaxPaid ?? 0, 2, MidpointRounding.AwayFromZero);
                        // Cess is paid only by cash or cess credit, so its total has just two
                        // terms.
                        Table9_DetailsOfTaxPaid.CessTotalTaxPaid = Math.Round(Table9_DetailsOfTaxPaid?.CessTaxPaidByCash ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table9_DetailsOfTaxPaid?.CessTaxPaidByItcCess ?? 0, 2, MidpointRounding.AwayFromZero);
                        Table9_DetailsOfTaxPaid.CessDifference = Math.Round(Table9_DetailsOfTaxPaid?.CessTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table9_DetailsOfTaxPaid?.CessTotalTaxPaid ?? 0, 2, MidpointRounding.AwayFromZero);
                        // Interest, late fees, penalty and other amounts have a single cash
                        // source, so each total is simply the rounded cash figure.
                        Table9_DetailsOfTaxPaid.InterestTotalTaxPaid = Math.Round(Table9_DetailsOfTaxPaid?.InterestPaidByCash ?? 0, 2, MidpointRounding.AwayFromZero);
                        // Payable minus the interest total just set; e.g. payable 12.50 and cash
                        // 10 leaves 2.50.
                        Table9_DetailsOfTaxPaid.InterestDifference = Math.Round(Table9_DetailsOfTaxPaid?.InterestPayable ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table9_DetailsOfTaxPaid?.InterestTotalTaxPaid ?? 0, 2, MidpointRounding.AwayFromZero);
                        Table9_DetailsOfTaxPaid.LateFeesTotalTaxPaid = Math.Round(Table9_DetailsOfTaxPaid?.LateFeesPaidByCash ?? 0, 2, MidpointRounding.AwayFromZero);
                        Table9_DetailsOfTaxPaid.LateFeesDifference = Math.Round(Table9_DetailsOfTaxPaid?.LateFeesPayable ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table9_DetailsOfTaxPaid?.LateFeesTotalTaxPaid ?? 0, 2, MidpointRounding.AwayFromZero);
                        Table9_DetailsOfTaxPaid.PenaltyTotalTaxPaid = Math.Round(Table9_DetailsOfTaxPaid?.PenaltyPaidByCash ?? 0, 2, MidpointRounding.AwayFromZero);
                        Table9_DetailsOfTaxPaid.PenaltyDifference = Math.Round(Table9_DetailsOfTaxPaid?.PenaltyPayable ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table9_DetailsOfTaxPaid?.PenaltyTotalTaxPaid ?? 0, 2, MidpointRounding.AwayFromZero);
                        Table9_DetailsOfTaxPaid.OtherTotalTaxPaid = Math.Round(Table9_DetailsOfTaxPaid?.OtherPaidByCash ?? 0, 2, MidpointRounding.AwayFromZero);
                        Table9_DetailsOfTaxPaid.OtherDifference = Math.Round(Table9_DetailsOfTaxPaid?.OtherPayable ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table9_DetailsOfTaxPaid?.OtherTotalTaxPaid ?? 0, 2, MidpointRounding.AwayFromZero);
                    }

                }


            }
            catch (Exception ex)
            {
                // Stores the logger's message for display; earlier assignments in the try block
                // stay in place, so a failure midway leaves the table partly updated.
                ProgressPanel.dbLastAction = Logger.ErrorMsg(ex);
            }

        }


        /// <summary>
        /// Recomputes Table 14 differences; it reads only payable and paid amounts and has no
        /// intermediate total, so the lines inside do not depend on one another.
        /// </summary>
        private void CalculateTotalForTable14(object sender, TextChangedEventArgs e)
        {
            // ignore event during form load
            if (blnFormLoad) return;

            // Like the Table 9 handler, an FY that cannot be parsed throws here and is logged by
            // the catch below.
            try
            {
                if (Table14_DifferentialTaxPaid != null)
                {
                    // Only for FY years of 2024 or later; for earlier or empty FY no Table 14
                    // field changes.
                    if (!string.IsNullOrEmpty(FY) && Convert.ToInt32(FY.Substring(0, 4)) >= 2024) // New Fields Added  
                    {
                        // Difference is rounded payable minus rounded paid; e.g. 250.00 payable
                        // and 249.995 paid gives 250.00 - 250.00 = 0.
                        Table14_DifferentialTaxPaid.IgstDifference = Math.Round(Table14_DifferentialTaxPaid?.IgstTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table14_DifferentialTaxPaid?.IgstTaxPaid ?? 0, 2, MidpointRounding.AwayFromZero);                      
                        Table14_DifferentialTaxPaid.CgstDifference = Math.Round(Table14_DifferentialTaxPaid?.CgstTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table14_DifferentialTaxPaid?.CgstTaxPaid ?? 0, 2, MidpointRounding.AwayFromZero);
                        Table14_DifferentialTaxPaid.SgstDifference = Math.Round(Table14_DifferentialTaxPaid?.SgstTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table14_DifferentialTaxPaid?.SgstTaxPaid ?? 0, 2, MidpointRounding.AwayFromZero);
                        Table14_DifferentialTaxPaid.CessDifference = Math.Round(Table14_DifferentialTaxPaid?.CessTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table14_DifferentialTaxPaid?.CessTaxPaid ?? 0, 2, MidpointRounding.AwayFromZero);
                        // Interest follows the same payable-minus-paid rule as the four tax heads
                        // above.
                        Table14_DifferentialTaxPaid.InterestDifference = Math.Round(Table14_DifferentialTaxPaid?.InterestPayable ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table14_DifferentialTaxPaid?.InterestPaid ?? 0, 2, MidpointRounding.AwayFromZero);
                    }

                }
            }
            catch (Exception ex)
            {
                // Same logging path as the other handlers; the exception is not propagated to the
                // text box event.
                ProgressPanel.dbLastAction = Logger.ErrorMsg(ex);
            }

        }
        /// <summary>
        /// Rebuilds Table 8 in dependency order: the A-B-C differences, then the G-H import
        /// differences, then the copies into the not-availed cells, and finally the lapsed totals
        /// that read those cells.
        /// </summary>
        private void CalculateTotalForTable8(object sender, TextChangedEventArgs e)
        {
            // ignore event during form load
            if (blnFormLoad) return;

            // Unlike the Table 9 and Table 14 handlers, an empty FY is not an early exit here; the
            // A-B-C lines run before FY is parsed, so a bad FY fails only after they are written.
            try
            {
                // Null-guard for the bound Table 8 object.
                if (Table8_OtherItcRelatedInfo != null)
                {

                    // A-B-C difference is Itc2a minus the sum of ItcTotal and ItcInwardSupply,
                    // computed for every FY; e.g. 500 - (300 + 150) = 50.
                    Table8_OtherItcRelatedInfo.DifferenceABCCgst = Math.Round(Table8_OtherItcRelatedInfo?.Itc2aCgst ?? 0, 2, MidpointRounding.AwayFromZero) - (Math.Round(Table8_OtherItcRelatedInfo?.ItcTotalCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table8_OtherItcRelatedInfo?.ItcInwardSupplyCgst ?? 0, 2, MidpointRounding.AwayFromZero));
                    Table8_OtherItcRelatedInfo.DifferenceABCSgst = Math.Round(Table8_OtherItcRelatedInfo?.Itc2aSgst ?? 0, 2, MidpointRounding.AwayFromZero) - (Math.Round(Table8_OtherItcRelatedInfo?.ItcTotalSgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table8_OtherItcRelatedInfo?.ItcInwardSupplySgst ?? 0, 2, MidpointRounding.AwayFromZero));
                    Table8_OtherItcRelatedInfo.DifferenceABCIgst = Math.Round(Table8_OtherItcRelatedInfo?.Itc2aIgst ?? 0, 2, MidpointRounding.AwayFromZero) - (Math.Round(Table8_OtherItcRelatedInfo?.ItcTotalIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table8_OtherItcRelatedInfo?.ItcInwardSupplyIgst ?? 0, 2, MidpointRounding.AwayFromZero));
                    // The same A-B-C rule applied to cess; these four lines do not depend on each
                    // other.
                    Table8_OtherItcRelatedInfo.DifferenceABCCess = Math.Round(Table8_OtherItcRelatedInfo?.Itc2aCess ?? 0, 2, MidpointRounding.AwayFromZero) - (Math.Round(Table8_OtherItcRelatedInfo?.ItcTotalCess ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table8_OtherItcRelatedInfo?.ItcInwardSupplyCess ?? 0, 2, MidpointRounding.AwayFromZero));

                    // Chooses the G-H formula: for FY 2024 or later the next-FY availed amount is
                    // also subtracted, otherwise only the amount availed is subtracted.
                    if (!string.IsNullOrEmpty(FY) && Convert.ToInt32(FY.Substring(0, 4)) >= 2024) // New Fields Added  Difference G-H
                    {
                        // E.g. tax paid 1000, availed 700, availed next FY 200 gives 1000 - (700 +
                        // 200) = 100.
                        Table8_OtherItcRelatedInfo.DifferenceGHCgst = Math.Round(Table8_OtherItcRelatedInfo?.ImportOfGoodsTaxPaidCgst ?? 0, 2, MidpointRounding.AwayFromZero) - (Math.Round(Table8_OtherItcRelatedInfo?.ImportOfGoodsItcAvailedCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table8_OtherItcRelatedInfo?.ImportOfGoodsItcAvailedNextFYCgst ?? 0, 2, MidpointRounding.AwayFromZero));
                        Table8_OtherItcRelatedInfo.DifferenceGHSgst = Math.Round(Table8_OtherItcRelatedInfo?.ImportOfGoodsTaxPaidSgst ?? 0, 2, MidpointRounding.AwayFromZero) - (Math.Round(Table8_OtherItcRelatedInfo?.ImportOfGoodsItcAvailedSgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table8_OtherItcRelatedInfo?.ImportOfGoodsItcAvailedNextFYSgst ?? 0, 2, MidpointRounding.AwayFromZero));
                        Table8_OtherItcRelatedInfo.DifferenceGHIgst = Math.Round(Table8_OtherItcRelatedInfo?.ImportOfGoodsTaxPaidIgst ?? 0, 2, MidpointRounding.AwayFromZero) - (Math.Round(Table8_OtherItcRelatedInfo?.ImportOfGoodsItcAvailedIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table8_OtherItcRelatedInfo?.ImportOfGoodsItcAvailedNextFYIgst ?? 0, 2, MidpointRounding.AwayFromZero));
                        Table8_OtherItcRelatedInfo.DifferenceGHCess = Math.Round(Table8_OtherItcRelatedInfo?.ImportOfGoodsTaxPaidCess ?? 0, 2, MidpointRounding.AwayFromZero) - (Math.Round(Table8_OtherItcRelatedInfo?.ImportOfGoodsItcAvailedCess ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table8_OtherItcRelatedInfo?.ImportOfGoodsItcAvailedNextFYCess ?? 0, 2, MidpointRounding.AwayFromZero));
                    }
                    else
                    {
                        // Older formula without the next-FY term; the same 1000 and 700 give 300,
                        // so switching FY can change the result for identical inputs.
                        Table8_OtherItcRelatedInfo.DifferenceGHCgst = Math.Round(Table8_OtherItcRelatedInfo?.ImportOfGoodsTaxPaidCgst ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table8_OtherItcRelatedInfo?.ImportOfGoodsItcAvailedCgst ?? 0, 2, MidpointRounding.AwayFromZero);
                        Table8_OtherItcRelatedInfo.DifferenceGHSgst = Math.Round(Table8_OtherItcRelatedInfo?.ImportOfGoodsTaxPaidSgst ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table8_OtherItcRelatedInfo?.ImportOfGoodsItcAvailedSgst ?? 0, 2, MidpointRounding.AwayFromZero);
                        Table8_OtherItcRelatedInfo.DifferenceGHIgst = Math.Round(Table8_OtherItcRelatedInfo?.ImportOfGoodsTaxPaidIgst ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table8_OtherItcRelatedInfo?.ImportOfGoodsItcAvailedIgst ?? 0, 2, MidpointRounding.AwayFromZero);
                        Table8_OtherItcRelatedInfo.DifferenceGHCess = Math.Round(Table8_OtherItcRelatedInfo?.ImportOfGoodsTaxPaidCess ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table8_OtherItcRelatedInfo?.ImportOfGoodsItcAvailedCess ?? 0, 2, MidpointRounding.AwayFromZero);
                    }
                    // Not-availed import ITC is overwritten with the G-H difference, so a value
                    // typed into these four cells does not survive the next recalculation.
                    Table8_OtherItcRelatedInfo.ImportOfGoodsItcNotAvailedCgst = Table8_OtherItcRelatedInfo.DifferenceGHCgst;
                    Table8_OtherItcRelatedInfo.ImportOfGoodsItcNotAvailedSgst = Table8_OtherItcRelatedInfo.DifferenceGHSgst;
                    Table8_OtherItcRelatedInfo.ImportOfGoodsItcNotAvailedIgst = Table8_OtherItcRelatedInfo.DifferenceGHIgst;
                    // These copies must stay ahead of the lapsed totals below, which read the
                    // NotAvailed fields; reordering would sum stale values.
                    Table8_OtherItcRelatedInfo.ImportOfGoodsItcNotAvailedCess = Table8_OtherItcRelatedInfo.DifferenceGHCess;

                    // Lapsed total adds ITC not availed, ITC not eligible and the import
                    // not-availed value copied above; e.g. 20 + 30 + 100 = 150.
                    Table8_OtherItcRelatedInfo.TotalItcLapsedCgst = Math.Round(Table8_OtherItcRelatedInfo?.ItcNotAvailedCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table8_OtherItcRelatedInfo?.ItcNotEligibleCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table8_OtherItcRelatedInfo?.ImportOfGoodsItcNotAvailedCgst ?? 0, 2, MidpointRounding.AwayFromZero);
                    Table8_OtherItcRelatedInfo.TotalItcLapsedSgst = Math.Round(Table8_OtherItcRelatedInfo?.ItcNotAvailedSgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table8_OtherItcRelatedInfo?.ItcNotEligibleSgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table8_OtherItcRelatedInfo?.ImportOfGoodsItcNotAvailedSgst ?? 0, 2, MidpointRounding.AwayFromZero);
                    Table8_OtherItcRelatedInfo.TotalItcLapsedIgst = Math.Round(Table8_OtherItcRelatedInfo?.ItcNotAvailedIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table8_OtherItcRelatedInfo?.ItcNotEligibleIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table8_OtherItcRelatedInfo?.ImportOfGoodsItcNotAvailedIgst ?? 0, 2, MidpointRounding.AwayFromZero);
                    // Cess uses the same three-term sum, so all four lapsed totals reflect the G-H
                    // branch chosen for this FY.
                    Table8_OtherItcRelatedInfo.TotalItcLapsedCess = Math.Round(Table8_OtherItcRelatedInfo?.ItcNotAvailedCess ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table8_OtherItcRelatedInfo?.ItcNotEligibleCess ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table8_OtherItcRelatedInfo?.ImportOfGoodsItcNotAvailedCess ?? 0, 2, MidpointRounding.AwayFromZero);

                }
            }
            catch (Exception ex)
            {
                // Logs the failure and returns; whichever Table 8 lines ran before the exception
                // keep their new values.
                ProgressPanel.dbLastAction = Logger.ErrorMsg(ex);
            }

        }
    }
}
