/*
 * Recomputes the derived totals of the Table 9 reconciliation object on the control from the
 * per-rate tax amounts the user types in. It is a text-changed handler that works in three steps.
 * First it sums each tax head (CGST, SGST, IGST, Cess) into its "to be paid" total, picking one of
 * two formulas by the financial year in FY. Then it subtracts each new total from the matching
 * "paid" amount to get the unreconciled payment. Both the form-load flag and the FY string come
 * from elsewhere on the partial class, and any failure goes to the logger instead of to the
 * caller.
 */
#region Namespaces
using System.Windows.Controls;


using EvviTo.Controls.Common;
using EvviTo.Core;
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls.Primitives;
using DataTable = System.Data.DataTable;
using System.Windows.Interop;
using System.Windows.Controls.Ribbon;
using Microsoft.SqlServer.Server;
using static EvviTo.Core.Gstr9C;
using Microsoft.Win32;
using System.Windows.Controls.Ribbon.Primitives;
using System.Data;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using Syncfusion.Windows.Shared;
using Syncfusion.XlsIO;
#endregion
namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9CUploadNew.xaml
    /// </summary>
    public partial class GSTR9CUploadNew : ApiUCBase
    {
        #region Events
        /// <summary>
        /// Runs as an async void event handler, so nothing awaits it and its result is only the
        /// side effect on Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable's properties. The
        /// sender and event arguments are never read, so any text box wired to it triggers the same
        /// full recalculation of all eight derived fields. The work is the same no matter which box
        /// changed. The four "to be paid" totals are always written before the four unreconciled
        /// values that read them.
        /// </summary>
        private async void CalculateTotalForTable9(object sender, TextChangedEventArgs e)
        {
            // Yields for about ten milliseconds before any value is read. The rest of the method
            // then runs after the current text-change dispatch has returned instead of inside it.
            // Any property updates that land in that window are included in the sums.
            await Task.Delay(10);
            // The flag is checked after the delay, not before it, so the form-load state at the
            // moment the sums would run is what counts. While it is set, typing or programmatic
            // text loads leave every derived field untouched.
            if (blnFormLoad) return;
            // Everything from here down is guarded. A throw at any step stops the remaining
            // assignments, but the ones already made are kept. With a bad FY the exception comes
            // before the first assignment, so all eight derived values keep their previous
            // contents.
            try
            {
                // Without a loaded Table 9 object there is nothing to total, and the handler
                // quietly does nothing.
                if (Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable != null)
                {
                    // The first four characters of FY are parsed as the starting year. For
                    // example, "2024-25" gives 2024 and takes the branch that also adds the
                    // Oth_Ecom amounts, while "2023-24" gives 2023 and takes the else branch. An
                    // empty or null FY also takes the else branch. An FY shorter than four
                    // characters makes Substring throw, and a non-numeric start makes
                    // Convert.ToInt32 throw, so the catch block handles both.
                    if (!string.IsNullOrEmpty(FY) && Convert.ToInt32(FY.Substring(0, 4)) >= 2024)
                    {
                        #region Total amount of tax to be paid
                        // Each of the nineteen CGST amounts is rounded on its own to two decimals,
                        // with halves rounded away from zero, before it is added. A null amount
                        // counts as zero through the ?? 0. Rounding each term first can change the
                        // result. With 10.125 and 5.375 the terms become 10.13 and 5.38, giving
                        // 15.51, whereas rounding the raw sum 15.5 would give 15.50.
                        Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable.TotalAmtTobePaidCgst =
                            Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst5Percent ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst5PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst6Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst12Percent ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst12PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst18Percent ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst18PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst28Percent ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst28PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst3Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.CgstPt25Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.CgstPt10Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.CgstOtherPercent ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.InterestCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.LateFeeCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.PenaltyCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.OthersCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Oth_EcomCgst ?? 0, 2, MidpointRounding.AwayFromZero);

                        // SGST total for starting years 2024 and later. It uses the same nineteen
                        // terms and the same per-term rounding as the CGST total above, with
                        // Oth_EcomSgst as the last term.
                        Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable.TotalAmtTobePaidSgst =
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst5Percent ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst5PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst6Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst12Percent ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst12PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst18Percent ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst18PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst28Percent ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst28PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst3Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.SgstPt25Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.SgstPt10Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.SgstOtherPercent ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.InterestSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.LateFeeSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.PenaltySgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.OthersSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Oth_EcomSgst ?? 0, 2, MidpointRounding.AwayFromZero);

                        // IGST total for starting years 2024 and later. It is built like the CGST
                        // total, so each rate, reverse-charge, interest, late fee, penalty, others
                        // and Oth_Ecom amount is rounded first and then summed.
                        Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable.TotalAmtTobePaidIgst =
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst5Percent ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst5PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst6Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst12Percent ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst12PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst18Percent ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst18PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst28Percent ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst28PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst3Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.IgstPt25Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.IgstPt10Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.IgstOtherPercent ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.InterestIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.LateFeeIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.PenaltyIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.OthersIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Oth_EcomIgst ?? 0, 2, MidpointRounding.AwayFromZero);

                        // Cess total for starting years 2024 and later. It uses the same term
                        // pattern, ending with Oth_EcomCess. A change to one tax head's formula
                        // needs the matching change in the other three and in the else branch.
                        Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable.TotalAmtTobePaidCess =
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess5Percent ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess5PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess6Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess12Percent ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess12PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess18Percent ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess18PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess28Percent ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess28PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess3Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.CessPt25Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.CessPt10Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.CessOtherPercent ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.InterestCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.LateFeeCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.PenaltyCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.OthersCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Oth_EcomCess ?? 0, 2, MidpointRounding.AwayFromZero);
                        #endregion
                    }
                    else
                    {
                        #region Total amount of tax to be paid
                        // Earlier-year CGST total. It has the same eighteen rounded terms as the
                        // newer branch but no Oth_EcomCgst, so any value held in that property is
                        // ignored for these years. For example, a 2023-24 return with
                        // Cgst18Percent 500.00 and Oth_EcomCgst 40.00 totals 500.00, not 540.00.
                        Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable.TotalAmtTobePaidCgst =
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst5Percent ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst5PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst6Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst12Percent ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst12PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst18Percent ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst18PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst28Percent ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst28PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst3Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.CgstPt25Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.CgstPt10Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.CgstOtherPercent ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.InterestCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.LateFeeCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.PenaltyCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.OthersCgst ?? 0, 2, MidpointRounding.AwayFromZero);

                        // Earlier-year SGST total. It matches the newer branch except that
                        // Oth_EcomSgst is left out.
                        Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable.TotalAmtTobePaidSgst =
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst5Percent ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst5PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst6Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst12Percent ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst12PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst18Percent ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst18PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst28Percent ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst28PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst3Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.SgstPt25Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.SgstPt10Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.SgstOtherPercent ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.InterestSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.LateFeeSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.PenaltySgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.OthersSgst ?? 0, 2, MidpointRounding.AwayFromZero);

                        // Earlier-year IGST total. It matches the newer branch except that
                        // Oth_EcomIgst is left out.
                        Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable.TotalAmtTobePaidIgst =
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst5Percent ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst5PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst6Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst12Percent ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst12PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst18Percent ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst18PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst28Percent ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst28PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst3Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.IgstPt25Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.IgstPt10Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.IgstOtherPercent ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.InterestIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.LateFeeIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.PenaltyIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.OthersIgst ?? 0, 2, MidpointRounding.AwayFromZero);

                        // Earlier-year Cess total. It matches the newer branch except that
                        // Oth_EcomCess is left out.
                        Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable.TotalAmtTobePaidCess =
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess5Percent ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess5PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess6Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess12Percent ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess12PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess18Percent ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess18PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess28Percent ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess28PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess3Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.CessPt25Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.CessPt10Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.CessOtherPercent ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.InterestCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.LateFeeCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.PenaltyCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.OthersCess ?? 0, 2, MidpointRounding.AwayFromZero);
                        #endregion
                    }
                    

                    #region Unreconciled payment
                    // Unreconciled CGST is the paid amount minus the "to be paid" total just
                    // computed, each rounded to two decimals first. TotalAmtPaidCgst is not
                    // computed here and is read as it stands. Paid 1000.00 against 950.50 to be
                    // paid gives 49.50, while paid 900.00 against 950.50 gives -50.50. This must
                    // stay after the totals block, or it would subtract a stale total.
                    Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable.UnReconciledPaymentCgst =
                       Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TotalAmtPaidCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                       - Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TotalAmtTobePaidCgst ?? 0, 2, MidpointRounding.AwayFromZero);

                    // Unreconciled SGST uses the same paid-minus-to-be-paid rule with the same
                    // rounding, and a null paid amount counts as zero.
                    Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable.UnReconciledPaymentSgst =
                       Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TotalAmtPaidSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                       - Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TotalAmtTobePaidSgst ?? 0, 2, MidpointRounding.AwayFromZero);

                    // Unreconciled IGST follows the same rule. A negative result means the "to be
                    // paid" total is larger than the paid amount.
                    Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable.UnReconciledPaymentIgst =
                       Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TotalAmtPaidIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                       - Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TotalAmtTobePaidIgst ?? 0, 2, MidpointRounding.AwayFromZero);

                    // Unreconciled Cess completes the set of four. It reads the Cess total
                    // assigned in whichever year branch ran above.
                    Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable.UnReconciledPaymentCess =
                       Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TotalAmtPaidCess ?? 0, 2, MidpointRounding.AwayFromZero)
                       - Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TotalAmtTobePaidCess ?? 0, 2, MidpointRounding.AwayFromZero);
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // The exception is turned into a message by Logger.ErrorMsg and stored in
                // ProgressPanel.dbLastAction rather than rethrown. This matters because an async
                // void handler has no caller that could observe the exception. The totals simply
                // keep whatever values were assigned before the failure.
                ProgressPanel.dbLastAction = Logger.ErrorMsg(ex);
            }
        }
        #endregion
    }
}
