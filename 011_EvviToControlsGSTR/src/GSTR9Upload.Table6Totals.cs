/*
 * Recomputes the derived amounts of Table6_DetailsOfItcAvailedDuringFY, and the dependent fields
 * of Table7_DetailsOfItcReversedAndIneligibleItc and Table8_OtherItcRelatedInfo, each time a text
 * change reaches CalculateTotalForTable6. The one method reads the entered amounts from the Table
 * 6 object and rounds each to two decimals, away from zero. It then writes subtotals, differences
 * and totals back onto the same shared objects, so anything that reads those properties sees the
 * new values. The steps run in a fixed order because later results read earlier ones: NetItcFY
 * comes before Difference, both subtotals before TotalItcAvailed, and TotalItcAvailed before the
 * Table 7 net figures. The first four characters of FY, read as a year, choose between two
 * formulas for some fields, and any exception is logged and swallowed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.Win32;
using EvviTo.Controls.Common;
using System.Net.Mail;
using System.Media;
using System.Windows.Forms;
using GenerateUDIN;
using Syncfusion.XlsIO;
using EvviTo.API;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9Upload.xaml
    /// </summary>
    public partial class GSTR9Upload : ApiUCBase
    {

        /// <summary>
        /// Works as a TextChanged handler that never reads sender or e, so every event recalculates
        /// every field, whichever input changed. It returns nothing and only assigns properties.
        /// Each amount is read through ?? 0, so a null amount counts as zero in every sum and
        /// difference. Calling it twice with unchanged inputs gives the same results, because each
        /// field is rebuilt from its sources rather than adjusted.
        /// </summary>
        private void CalculateTotalForTable6(object sender, TextChangedEventArgs e)
        {
            // While blnFormLoad is true the handler returns at once, so text set during loading
            // triggers no recalculation. The stored totals then stay as loaded until a change
            // arrives with the flag false.
            if (blnFormLoad)
                return;
            // The whole recalculation sits in one try. An exception at any step stops the
            // remaining assignments, so fields set before it hold new values and those after it
            // keep their old ones.
            try
            {
                // With no Table 6 object there is nothing to read or write. Table 7 and Table 8
                // are also left untouched in that case, because their updates sit inside this
                // block.
                if (Table6_DetailsOfItcAvailedDuringFY != null)
                {
                    // The year test parses the first four characters of FY. For FY "2024-25" it
                    // yields 2024 and takes this branch; for "2023-24" it yields 2023 and skips
                    // it. A null or empty FY skips the branch without parsing. If FY is shorter
                    // than four characters, or its first four are not digits, Substring or
                    // Convert.ToInt32 throws and the catch ends the recalculation. The same test
                    // appears twice more below, so changing the cutoff means changing all three.
                    if (!string.IsNullOrEmpty(FY) && Convert.ToInt32(FY.Substring(0, 4)) >= 2024)
                    {
                        // NetItcFY for each head is the Itc3B amount less the ItcPFYOther amount,
                        // with each rounded first. For example, Itc3BCgst 1000.25 and
                        // ItcPFYOtherCgst 200.125 give 1000.25 − 200.13 = 800.12. This must stay
                        // ahead of the Difference block, which reads NetItcFY in the matching
                        // branch. For years before 2024 NetItcFY is not assigned here, so it keeps
                        // its prior value.
                        Table6_DetailsOfItcAvailedDuringFY.NetItcFYCgst =
                        Math.Round(Table6_DetailsOfItcAvailedDuringFY?.Itc3BCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                        - Math.Round(Table6_DetailsOfItcAvailedDuringFY?.ItcPFYOtherCgst ?? 0, 2, MidpointRounding.AwayFromZero);

                        // Same formula for the Sgst fields. Nothing clamps the result, so an
                        // ItcPFYOther larger than Itc3B gives a negative NetItcFY.
                        Table6_DetailsOfItcAvailedDuringFY.NetItcFYSgst =
                        Math.Round(Table6_DetailsOfItcAvailedDuringFY?.Itc3BSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                        - Math.Round(Table6_DetailsOfItcAvailedDuringFY?.ItcPFYOtherSgst ?? 0, 2, MidpointRounding.AwayFromZero);

                        // Same formula for the Igst fields. Each head is computed from its own two
                        // fields only; no amount moves between CGST, SGST, IGST and Cess.
                        Table6_DetailsOfItcAvailedDuringFY.NetItcFYIgst =
                        Math.Round(Table6_DetailsOfItcAvailedDuringFY?.Itc3BIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                        - Math.Round(Table6_DetailsOfItcAvailedDuringFY?.ItcPFYOtherIgst ?? 0, 2, MidpointRounding.AwayFromZero);

                        // Same formula for the Cess fields. After this line all four NetItcFY
                        // fields are current for the 2024-onward path.
                        Table6_DetailsOfItcAvailedDuringFY.NetItcFYCess =
                        Math.Round(Table6_DetailsOfItcAvailedDuringFY?.Itc3BCess ?? 0, 2, MidpointRounding.AwayFromZero)
                        - Math.Round(Table6_DetailsOfItcAvailedDuringFY?.ItcPFYOtherCess ?? 0, 2, MidpointRounding.AwayFromZero);
                    }

                    // SubTotalBtoH for CGST sums eleven rows: three non-reverse-charge, three
                    // reverse-charge unregistered, three reverse-charge registered, Isd and
                    // ItcClaimed. Each addend is rounded before adding, so the subtotal equals the
                    // sum of the two-decimal values. For example, 0.125 and 0.375 give 0.13 + 0.38
                    // = 0.51, whereas rounding the raw sum 0.5 would give 0.50. The SGST subtotal
                    // below uses the same eleven rows. IGST and Cess also add the three import
                    // rows, for fourteen addends. Difference and TotalItcAvailed both read these
                    // subtotals later, so they must be assigned first.
                    Table6_DetailsOfItcAvailedDuringFY.SubTotalBtoHCgst = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputsCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                          Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgCapitalGoodsCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                          Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputServicesCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                          Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgUnregInputsCgst ?? 0, 2, MidpointRounding.AwayFromZero)+
                                                                          Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgUnregCapitalGoodsCgst ?? 0, 2, MidpointRounding.AwayFromZero)+
                                                                          Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgUnregInputServicesCgst ?? 0, 2, MidpointRounding.AwayFromZero)+
                                                                          Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgRegInputsCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                          Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgRegCapitalGoodsCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                          Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgRegInputServicesCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                          Math.Round(Table6_DetailsOfItcAvailedDuringFY?.IsdCgst ?? 0, 2, MidpointRounding.AwayFromZero)+
                                                                          Math.Round(Table6_DetailsOfItcAvailedDuringFY?.ItcClaimedCgst ?? 0, 2, MidpointRounding.AwayFromZero);
                    //********Sub_total 2(SGST) in Excel
                    Table6_DetailsOfItcAvailedDuringFY.SubTotalBtoHSgst = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputsSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                          Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgCapitalGoodsSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                          Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputServicesSgst ?? 0, 2, MidpointRounding.AwayFromZero) + 
                                                                          Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgUnregInputsSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                          Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgUnregCapitalGoodsSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                          Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgUnregInputServicesSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                          Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgRegInputsSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                          Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgRegCapitalGoodsSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                          Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgRegInputServicesSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                          Math.Round(Table6_DetailsOfItcAvailedDuringFY?.IsdSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                          Math.Round(Table6_DetailsOfItcAvailedDuringFY?.ItcClaimedSgst ?? 0, 2, MidpointRounding.AwayFromZero);

                    //********Sub_total 2(IGST) in Excel
                    Table6_DetailsOfItcAvailedDuringFY.SubTotalBtoHIgst = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputsIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                         Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgCapitalGoodsIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                         Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputServicesIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                         Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgUnregInputsIgst ?? 0, 2, MidpointRounding.AwayFromZero)+
                                                                         Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgUnregCapitalGoodsIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                         Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgUnregInputServicesIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                         Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgRegInputsIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                         Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgRegCapitalGoodsIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                         Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgRegInputServicesIgst ?? 0, 2, MidpointRounding.AwayFromZero)+
                                                                         Math.Round(Table6_DetailsOfItcAvailedDuringFY?.ImportOfGoodsInputsIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                         Math.Round(Table6_DetailsOfItcAvailedDuringFY?.ImportOfGoodsCapitalGoodsIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                         Math.Round(Table6_DetailsOfItcAvailedDuringFY?.ImportOfServicesIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                         Math.Round(Table6_DetailsOfItcAvailedDuringFY?.IsdIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                         Math.Round(Table6_DetailsOfItcAvailedDuringFY?.ItcClaimedIgst ?? 0, 2, MidpointRounding.AwayFromZero);

                    //********Sub_total 2(Cess) in Excel
                    Table6_DetailsOfItcAvailedDuringFY.SubTotalBtoHCess = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputsCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                          Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgCapitalGoodsCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                          Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputServicesCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                          Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgUnregInputsCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                          Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgUnregCapitalGoodsCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                          Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgUnregInputServicesCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                          Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgRegInputsCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                          Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgRegCapitalGoodsCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                          Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgRegInputServicesCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                          Math.Round(Table6_DetailsOfItcAvailedDuringFY?.ImportOfGoodsInputsCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                          Math.Round(Table6_DetailsOfItcAvailedDuringFY?.ImportOfGoodsCapitalGoodsCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                          Math.Round(Table6_DetailsOfItcAvailedDuringFY?.ImportOfServicesCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                          Math.Round(Table6_DetailsOfItcAvailedDuringFY?.IsdCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                          Math.Round(Table6_DetailsOfItcAvailedDuringFY?.ItcClaimedCess ?? 0, 2, MidpointRounding.AwayFromZero);
                    //********Difference(CGST) in Excel
                    if (!string.IsNullOrEmpty(FY) && Convert.ToInt32(FY.Substring(0, 4)) >= 2024)
                    {
                        // From 2024 on, Difference is SubTotalBtoH less NetItcFY, both rounded
                        // again; values already at two decimals pass through unchanged. For
                        // example, a subtotal of 900.00 against a NetItcFY of 800.12 gives 99.88.
                        // Both inputs were set earlier in this same call, so moving this above
                        // them would subtract stale values.
                        Table6_DetailsOfItcAvailedDuringFY.DifferenceCgst =
                           Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SubTotalBtoHCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                           - Math.Round(Table6_DetailsOfItcAvailedDuringFY?.NetItcFYCgst ?? 0, 2, MidpointRounding.AwayFromZero);

                        // SGST form of the subtraction above. A negative result means NetItcFY
                        // exceeds the subtotal, and the sign is kept as is.
                        Table6_DetailsOfItcAvailedDuringFY.DifferenceSgst =
                       Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SubTotalBtoHSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                       - Math.Round(Table6_DetailsOfItcAvailedDuringFY?.NetItcFYSgst ?? 0, 2, MidpointRounding.AwayFromZero);

                        // IGST form. Its subtotal includes the import rows that the CGST and SGST
                        // subtotals lack.
                        Table6_DetailsOfItcAvailedDuringFY.DifferenceIgst =
                       Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SubTotalBtoHIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                       - Math.Round(Table6_DetailsOfItcAvailedDuringFY?.NetItcFYIgst ?? 0, 2, MidpointRounding.AwayFromZero);

                        // Cess form, which closes the 2024-onward Difference branch.
                        Table6_DetailsOfItcAvailedDuringFY.DifferenceCess =
                       Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SubTotalBtoHCess ?? 0, 2, MidpointRounding.AwayFromZero)
                       - Math.Round(Table6_DetailsOfItcAvailedDuringFY?.NetItcFYCess ?? 0, 2, MidpointRounding.AwayFromZero);
                    }
                    else
                    {
                        // This branch runs when FY is null or empty, or its year is before 2024.
                        // Difference then compares the subtotal directly with Itc3B, with no
                        // ItcPFYOther deduction, and NetItcFY is not read. For example, a subtotal
                        // of 900.00 against an Itc3BCgst of 1000.25 gives −100.25.
                        Table6_DetailsOfItcAvailedDuringFY.DifferenceCgst =
                       Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SubTotalBtoHCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                       - Math.Round(Table6_DetailsOfItcAvailedDuringFY?.Itc3BCgst ?? 0, 2, MidpointRounding.AwayFromZero);

                        // SGST form of the comparison with Itc3B.
                        Table6_DetailsOfItcAvailedDuringFY.DifferenceSgst =
                       Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SubTotalBtoHSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                       - Math.Round(Table6_DetailsOfItcAvailedDuringFY?.Itc3BSgst ?? 0, 2, MidpointRounding.AwayFromZero);

                        // IGST form of the comparison with Itc3B.
                        Table6_DetailsOfItcAvailedDuringFY.DifferenceIgst =
                       Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SubTotalBtoHIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                       - Math.Round(Table6_DetailsOfItcAvailedDuringFY?.Itc3BIgst ?? 0, 2, MidpointRounding.AwayFromZero);

                        // Cess form of the comparison with Itc3B. The code after this branch runs
                        // whichever branch was taken. SubTotalKtoM for CGST and SGST adds Tran1,
                        // Tran2 and OtherItc, while IGST and Cess take OtherItc alone.
                        // TotalItcAvailed is then SubTotalBtoH plus SubTotalKtoM for each head.
                        Table6_DetailsOfItcAvailedDuringFY.DifferenceCess =
                       Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SubTotalBtoHCess ?? 0, 2, MidpointRounding.AwayFromZero)
                       - Math.Round(Table6_DetailsOfItcAvailedDuringFY?.Itc3BCess ?? 0, 2, MidpointRounding.AwayFromZero);
                    }

                    //********Sub_Total k-m (CGST) in Excel
                    Table6_DetailsOfItcAvailedDuringFY.SubTotalKtoMCgst = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.Tran1Cgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                          Math.Round(Table6_DetailsOfItcAvailedDuringFY?.Tran2Cgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                          Math.Round(Table6_DetailsOfItcAvailedDuringFY?.OtherItcCgst ?? 0, 2, MidpointRounding.AwayFromZero);

                    //********Sub_Total k-m (SGST) in Excel
                    Table6_DetailsOfItcAvailedDuringFY.SubTotalKtoMSgst = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.Tran1Sgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                          Math.Round(Table6_DetailsOfItcAvailedDuringFY?.Tran2Sgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                          Math.Round(Table6_DetailsOfItcAvailedDuringFY?.OtherItcSgst ?? 0, 2, MidpointRounding.AwayFromZero);

                    //********Sub_Total k-m (IGST) in Excel
                    Table6_DetailsOfItcAvailedDuringFY.SubTotalKtoMIgst = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.OtherItcIgst ?? 0, 2, MidpointRounding.AwayFromZero);

                    //********Sub_Total k-m (Cess) in Excel
                    Table6_DetailsOfItcAvailedDuringFY.SubTotalKtoMCess = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.OtherItcCess ?? 0, 2, MidpointRounding.AwayFromZero);

                    //****Total  Itc Availed (CGST)
                    Table6_DetailsOfItcAvailedDuringFY.TotalItcAvailedCgst =  Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SubTotalBtoHCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                              Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SubTotalKtoMCgst ?? 0, 2, MidpointRounding.AwayFromZero);
                    //****Total  Itc Availed (SGST)
                    Table6_DetailsOfItcAvailedDuringFY.TotalItcAvailedSgst = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SubTotalBtoHSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                              Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SubTotalKtoMSgst ?? 0, 2, MidpointRounding.AwayFromZero);

                    //****Total  Itc Availed (IGST)
                    Table6_DetailsOfItcAvailedDuringFY.TotalItcAvailedIgst = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SubTotalBtoHIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                             Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SubTotalKtoMIgst ?? 0, 2, MidpointRounding.AwayFromZero);

                    //****Total  Itc Availed (Cess)
                    Table6_DetailsOfItcAvailedDuringFY.TotalItcAvailedCess = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SubTotalBtoHCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                             Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SubTotalKtoMCess ?? 0, 2, MidpointRounding.AwayFromZero);
                    /*Table 7*/
                    if (Table7_DetailsOfItcReversedAndIneligibleItc != null)
                    {
                        //****Net ITC Available (CGST)
                        Table7_DetailsOfItcReversedAndIneligibleItc.NetItcAvailableCgst = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.TotalItcAvailedCgst ?? 0, 2, MidpointRounding.AwayFromZero) -
                                                                                          Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.TotalItcReversedCgst ?? 0, 2, MidpointRounding.AwayFromZero); ;
                        //****Net ITC Available (SGST)
                        Table7_DetailsOfItcReversedAndIneligibleItc.NetItcAvailableSgst = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.TotalItcAvailedSgst ?? 0, 2, MidpointRounding.AwayFromZero) -
                                                                                          Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.TotalItcReversedSgst ?? 0, 2, MidpointRounding.AwayFromZero);

                        //****Net ITC Available (IGST)
                        Table7_DetailsOfItcReversedAndIneligibleItc.NetItcAvailableIgst = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.TotalItcAvailedIgst ?? 0, 2, MidpointRounding.AwayFromZero) -
                                                                                          Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.TotalItcReversedIgst ?? 0, 2, MidpointRounding.AwayFromZero);

                        //****Net ITC Available (Cess)
                        Table7_DetailsOfItcReversedAndIneligibleItc.NetItcAvailableCess = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.TotalItcAvailedCess ?? 0, 2, MidpointRounding.AwayFromZero) -
                                                                                          Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.TotalItcReversedCess ?? 0, 2, MidpointRounding.AwayFromZero);
                    }

                    /*Table 8*/
                    if (Table8_OtherItcRelatedInfo != null)
                    {
                        //****ITC Total (CGST)
                        if (!string.IsNullOrEmpty(FY) && Convert.ToInt32(FY.Substring(0, 4)) >= 2024)
                        {
                            // From 2024 on, Table 8's ItcTotal for each head is only the three
                            // non-reverse-charge rows of Table 6: inputs, capital goods and input
                            // services. For example, 100.25 + 50.125 + 25.00 gives 100.25 + 50.13
                            // + 25.00 = 175.38. This block needs only Table 8 to be non-null; a
                            // null Table 7 does not stop it. The Table 7 NetItcAvailable fields
                            // set just above are TotalItcAvailed less TotalItcReversed, and
                            // TotalItcReversed is read as stored, not recomputed here.
                            Table8_OtherItcRelatedInfo.ItcTotalCgst = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputsCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                      Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgCapitalGoodsCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                      Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputServicesCgst ?? 0, 2, MidpointRounding.AwayFromZero);

                            //****ITC Total (SGST)
                            Table8_OtherItcRelatedInfo.ItcTotalSgst = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputsSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                      Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgCapitalGoodsSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                      Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputServicesSgst ?? 0, 2, MidpointRounding.AwayFromZero);

                            //****ITC Total (IGST)
                            Table8_OtherItcRelatedInfo.ItcTotalIgst = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputsIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                      Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgCapitalGoodsIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                      Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputServicesIgst ?? 0, 2, MidpointRounding.AwayFromZero);

                            //****ITC Total (Cess)
                            Table8_OtherItcRelatedInfo.ItcTotalCess = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputsCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                      Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgCapitalGoodsCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                      Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputServicesCess ?? 0, 2, MidpointRounding.AwayFromZero);
                        }
                        else
                        {
                            // For years before 2024, or an empty FY, ItcTotal adds ItcClaimed to
                            // the same three rows. With the example above plus an ItcClaimed of
                            // 10.00, the total is 185.38. After either branch, the import-of-goods
                            // fields set CGST and SGST to zero. IGST and Cess take only the inputs
                            // and capital-goods import rows, not ImportOfServices.
                            Table8_OtherItcRelatedInfo.ItcTotalCgst = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputsCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                     Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgCapitalGoodsCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                     Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputServicesCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                     Math.Round(Table6_DetailsOfItcAvailedDuringFY?.ItcClaimedCgst ?? 0, 2, MidpointRounding.AwayFromZero);

                            //****ITC Total (SGST)
                            Table8_OtherItcRelatedInfo.ItcTotalSgst = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputsSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                      Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgCapitalGoodsSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                      Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputServicesSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                      Math.Round(Table6_DetailsOfItcAvailedDuringFY?.ItcClaimedSgst ?? 0, 2, MidpointRounding.AwayFromZero);

                            //****ITC Total (IGST)
                            Table8_OtherItcRelatedInfo.ItcTotalIgst = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputsIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                      Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgCapitalGoodsIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                      Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputServicesIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                      Math.Round(Table6_DetailsOfItcAvailedDuringFY?.ItcClaimedIgst ?? 0, 2, MidpointRounding.AwayFromZero);

                            //****ITC Total (Cess)
                            Table8_OtherItcRelatedInfo.ItcTotalCess = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputsCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                     Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgCapitalGoodsCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                     Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputServicesCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                     Math.Round(Table6_DetailsOfItcAvailedDuringFY?.ItcClaimedCess ?? 0, 2, MidpointRounding.AwayFromZero);
                        }
                        //****Import Of Goods (CGST)
                        Table8_OtherItcRelatedInfo.ImportOfGoodsItcAvailedCgst = 0;
                        //****Import Of Goods (SGST)
                        Table8_OtherItcRelatedInfo.ImportOfGoodsItcAvailedSgst = 0;
                        //****Import Of Goods (IGST)
                        Table8_OtherItcRelatedInfo.ImportOfGoodsItcAvailedIgst = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.ImportOfGoodsInputsIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                                 Math.Round(Table6_DetailsOfItcAvailedDuringFY?.ImportOfGoodsCapitalGoodsIgst ?? 0, 2, MidpointRounding.AwayFromZero);
                        //****Import Of Goods (Cess)
                        Table8_OtherItcRelatedInfo.ImportOfGoodsItcAvailedCess = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.ImportOfGoodsInputsCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                                 Math.Round(Table6_DetailsOfItcAvailedDuringFY?.ImportOfGoodsCapitalGoodsCess ?? 0, 2, MidpointRounding.AwayFromZero);
                    }
                }
            }
            catch (Exception ex)
            {
                // Logger.ErrorMsg's result is stored in ProgressPanel.dbLastAction and the
                // exception is not rethrown. The TextChanged event therefore completes normally,
                // with nothing telling the caller that some totals were not refreshed.
                ProgressPanel.dbLastAction = Logger.ErrorMsg(ex);
            }
        }
    }
}
