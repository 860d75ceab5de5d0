/*
 * Reconfigures the GSTR9 upload screen whenever the financial year changes, and may first save
 * pending form data. The callback reads FY from the control and derives FilingPeriod and
 * LicenseVersion from it. If there are unsaved changes and the derived period did not change, it
 * awaits two saves in order, each wrapped in begin and completed events. It then takes the year
 * from the first four characters of FY and picks one of three layouts: 2023 and later, 2022, or
 * anything else including an empty FY. The 2023-and-later layout has a further split at 2024 for
 * Tables 6 to 14 and at 2025 for a column flag.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;

using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Net.NetworkInformation;
using Syncfusion.XlsIO;

using EvviTo;
using EvviTo.Controls;
using Syncfusion.Windows.Tools.Controls;
using EvviTo.Controls.GSTR;
using System.Windows.Threading;
using EvviTo.API;
using System.Net.Http;
using System.Security.Cryptography;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9Upload.xaml
    /// </summary>
    public partial class GSTR9Upload : ApiUCBase
    {
        /// <summary>
        /// Its signature fits a dependency-property changed callback. It ignores e and reads FY
        /// straight from the control, so it relies on FY already holding the value to act on.
        /// Because it is async void, whoever raises it does not wait, and the layout changes
        /// further down only run after any awaited saves have finished.
        /// </summary>
        private static async void FYCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // This is a direct cast, so it throws if d is any other type. It is the only way this
            // static method reaches instance state.
            var uc = (GSTR9Upload)d;
            // The previous period is captured before it is overwritten, because the save condition
            // below compares the newly derived period against it.
            string oldPeriod = uc.FilingPeriod;
            // The period is "03" followed by everything after the fifth character of FY. For
            // example, "2023-2024" gives Substring(5) = "2024", so FilingPeriod becomes "032024".
            // A null FY, or one of five characters or fewer, gives an empty period.
            uc.FilingPeriod = uc.FY != null && uc.FY.Length > 5 ? "03" + uc.FY.Substring(5) : string.Empty;
            // The license version is recomputed from the license year and the new FY, and the
            // current version is passed in. The returned value replaces LicenseVersion before any
            // save runs.
            uc.LicenseVersion = Shared.CheckFYLicenseAvailable(uc.LicenseYear, uc.FY, uc.LicenseVersion);
            // Saving happens only when there are unsaved changes and the derived period is
            // unchanged. Moving from "2023-2024" to "2024-2025" gives "032024" against "032025",
            // so nothing is saved on that change.
            if (uc.IsFormDataChanged && uc.FilingPeriod == oldPeriod)
            {
                // Each save is bracketed by a begin event and a completed event. The
                // null-conditional call tolerates having no subscribers, and null is passed as the
                // event args. The status save is awaited to completion before the GSTR9 data save
                // begins, so the four events always fire in this order.
                uc.SaveReturnStatusDataBegin?.Invoke(uc, null);
                await uc.SaveReturnStatusData();
                uc.SaveReturnStatusDataCompleted?.Invoke(uc, null);
                uc.SaveDataBegin?.Invoke(uc, null);
                // FilingPeriod and FY already hold their new values here, so this save sees the
                // updated state, not the state from before the change.
                await uc.SaveGSTR9Data();
                uc.SaveDataCompleted?.Invoke(uc, null);
            }
            // The year is parsed from the first four characters. A non-empty FY shorter than four
            // characters makes Substring throw, and a non-numeric prefix makes Convert.ToInt32
            // throw. Null or empty FY skips both year tests and falls through to the last branch.
            if (!string.IsNullOrEmpty(uc.FY) && Convert.ToInt32(uc.FY.Substring(0, 4)) >= 2023)
            {
                // This flag is cleared only from 2025 on. "2025-2026" sets it to false, while
                // "2023-2024" and "2024-2025" set it to true. The other two branches always set it
                // to true.
                if (Convert.ToInt32(uc.FY.Substring(0, 4)) >= 2025)
                {
                    uc.IsColumnHiddenBeforeFY202526 = false;
                }
                else
                {
                    uc.IsColumnHiddenBeforeFY202526 = true;
                }
                // The fill button is shown for 2022 and later, since the 2022 branch also shows
                // it. Only the last branch collapses it.
                uc.btnFillFromGSTR1.Visibility = Visibility.Visible;
                uc.table4PointH.Text = "  H    Sub-Total (A to G1 above)";
                uc.txtTable8AText.Text = "A  ITC as per GSTR-2B (Table 3(I) thereof] [Auto]";
                uc.txtTable5NText.Text = "N    Total Turnover (including advances)(4N + 5M – 4G - 4G1 above)";
                // The 8A summary tab is shown only in this branch, and the other two collapse it.
                // The heading and note strings below are written only here, so after a switch to
                // an earlier year they keep their last values behind the collapsed tab.
                uc.TabTable8ASummary.Visibility = Visibility.Visible;
                // For FY "2024-2025" the heading reads "Table 8A Detail Summary for 2024-2025".
                uc.Table8ASummaryHeading.Text = string.Format("Table 8A Detail Summary for {0}", uc.FY);
                uc.strTable8ASummaryNote1 = string.Format("Note : Table 8A of GSTR9 will include all the inward supplies pertaining to FY {0} and will", uc.FY);
                // This note needs at least six characters in FY and a numeric tail after position
                // 5. For FY "2024-2025", {1} = "2025" and {2} = 2025 + 1 = 2026, so the text reads
                // "next year 2025-2026 between Apr-2025 to Oct-2025".
                uc.strTable8ASummaryNote2 = string.Format("1. Also include the invoices pertaining to FY {0} appearing in GSTR-2B of next year {1}-{2} between Apr-{3} to Oct-{4} and"
                    , uc.FY, uc.FY.Substring(5), Convert.ToInt32(uc.FY.Substring(5)) + 1, uc.FY.Substring(5), uc.FY.Substring(5));
                // This note works from the start year. For FY "2024-2025" it gives {0} = 2024 - 1
                // = 2023 and {1} to {3} = "2024", so it reads "previous FY 2023-2024 appearing in
                // GSTR-2B between Apr-2024 to Oct-2024".
                uc.strTable8ASummaryNote3 = string.Format("2. exclude the invoices pertainin to previous FY {0}-{1} appearing in GSTR-2B between Apr-{2} to Oct-{3}"
                    , Convert.ToInt32(uc.FY.Substring(0, 4)) - 1, (uc.FY.Substring(0, 4)), (uc.FY.Substring(0, 4)), (uc.FY.Substring(0, 4)));

                //TABLE 4
                uc.txtTable4G1.Visibility = Visibility.Visible;
                // The Table 4 e-commerce row and G1 are shown for every year from 2023. Both other
                // branches collapse them, so moving back to 2022 or earlier hides them again.
                uc.txtTable4EcomTaxableValue.Visibility = Visibility.Visible;
                uc.txtTable4EcomCgst.Visibility = Visibility.Visible;
                uc.txtTable4EcomSgst.Visibility = Visibility.Visible;
                uc.txtTable4EcomIgst.Visibility = Visibility.Visible;
                uc.txtTable4EcomCess.Visibility = Visibility.Visible;

                //TABLE 5
                uc.txtTable5EcomTaxableValue.Visibility = Visibility.Visible;
                // The Table 5 e-commerce value and C1 follow the same 2023 threshold as Table 4.
                uc.txtTable5C1.Visibility = Visibility.Visible;

                //TABLE 6
                if (Convert.ToInt32(uc.FY.Substring(0, 4)) >= 2024)
                {
                    // This is inside the 2023-and-later branch, and only 2024 and later reach it.
                    // FY 2023 takes the inner else, which gives Tables 6 to 14 the same layout as
                    // the 2022 branch while keeping the Table 4 and 5 additions and the 8A tab.
                    uc.txtTable6A1.Visibility = Visibility.Visible;
                    uc.txtTable6A1Desc.Visibility = Visibility.Visible;
                    uc.txtTable6ItcPFYOtherCgst.Visibility = Visibility.Visible;
                    uc.txtTable6ItcPFYOtherSgst.Visibility = Visibility.Visible;
                    uc.txtTable6ItcPFYOtherIgst.Visibility = Visibility.Visible;
                    uc.txtTable6ItcPFYOtherCess.Visibility = Visibility.Visible;

                    // The A2 row is shown together with A1, and the J description below refers to
                    // A2, so these three changes must stay together.
                    uc.txtTable6A2.Visibility = Visibility.Visible;
                    uc.txtTable6A2Desc.Visibility = Visibility.Visible;
                    uc.txtTable6NetItcFYCgst.Visibility = Visibility.Visible;
                    uc.txtTable6NetItcFYSgst.Visibility = Visibility.Visible;
                    uc.txtTable6NetItcFYIgst.Visibility = Visibility.Visible;
                    uc.txtTable6NetItcFYCess.Visibility = Visibility.Visible;

                    // The J difference label switches between "I-A2" here and "I-A" in every other
                    // path, so the label matches whichever rows are visible.
                    uc.txtTable6JDesc.Text = "Difference (I-A2 above)";
                    uc.txtTable6MDesc.Text = "ITC availed through ITC-01, ITC 02 and ITC-02A (other than GSTR-3B and TRAN Forms) [Auto]";

                    //TABLE 7
                    uc.txtTable7A1Desc.Visibility = Visibility.Visible;
                    // The Table 7 A1 row is shown as its description plus four tax columns. The A2
                    // rows below follow the same pattern, and every other path collapses all ten
                    // controls.
                    uc.txtTable7Rule37ACgst.Visibility = Visibility.Visible;
                    uc.txtTable7Rule37ASgst.Visibility = Visibility.Visible;
                    uc.txtTable7Rule37AIgst.Visibility = Visibility.Visible;
                    uc.txtTable7Rule37ACess.Visibility = Visibility.Visible;

                    uc.txtTable7A2Desc.Visibility = Visibility.Visible;
                    uc.txtTable7Rule38Cgst.Visibility = Visibility.Visible;
                    uc.txtTable7Rule38Sgst.Visibility = Visibility.Visible;
                    uc.txtTable7Rule38Igst.Visibility = Visibility.Visible;
                    uc.txtTable7Rule38Cess.Visibility = Visibility.Visible;

                    //TABLE 8
                    uc.txtTable8BDesc.Text = "B  ITC as per 6(B) above [Auto]";
                    uc.txtTable8HDesc.Text = "H  IGST credit availed on import of goods (as per 6(E) above) in the financial year  [Auto]";


                    // The generate button, the token label and the token input are shown together
                    // only from 2024. Each other path collapses all three, so they never appear
                    // apart.
                    uc.btnGenerateUpdatedGSTR8AData.Visibility = Visibility.Visible;
                    uc.TokenIDLabel.Visibility = Visibility.Visible;
                    uc.txtTokenID.Visibility = Visibility.Visible;
                    uc.txtTable8H1Desc.Visibility = Visibility.Visible;
                    uc.txtTable8ImportOfGoodsItcAvailedNextFYCgst.Visibility = Visibility.Visible;
                    uc.txtTable8ImportOfGoodsItcAvailedNextFYSgst.Visibility = Visibility.Visible;
                    uc.txtTable8ImportOfGoodsItcAvailedNextFYIgst.Visibility = Visibility.Visible;
                    uc.txtTable8ImportOfGoodsItcAvailedNextFYCess.Visibility = Visibility.Visible;
                    uc.txtTable8IDesc.Text = "I   Difference [G- (H +H1)]";


                    //TABLE 9
                    uc.Table9TotalTaxPaidLabel.Visibility = Visibility.Visible;
                    // The total-tax-paid and difference headers and their sixteen per-head boxes
                    // in Table 9 are toggled as one set. Every other path collapses the same set.
                    uc.Table9DiffTaxPaidLabel.Visibility = Visibility.Visible;
                    uc.txtTable9IgstTotalTaxPaid.Visibility = Visibility.Visible;
                    uc.txtTable9IgstDifference.Visibility = Visibility.Visible;
                    uc.txtTable9CgstTotalTaxPaid.Visibility = Visibility.Visible;
                    uc.txtTable9CgstDifference.Visibility = Visibility.Visible;
                    uc.txtTable9SgstTotalTaxPaid.Visibility = Visibility.Visible;
                    uc.txtTable9SgstDifference.Visibility = Visibility.Visible;
                    uc.txtTable9CessTotalTaxPaid.Visibility = Visibility.Visible;
                    uc.txtTable9CessDifference.Visibility = Visibility.Visible;
                    uc.txtTable9InterestTotalTaxPaid.Visibility = Visibility.Visible;
                    uc.txtTable9InterestDifference.Visibility = Visibility.Visible;
                    uc.txtTable9LateFeesTotalTaxPaid.Visibility = Visibility.Visible;
                    uc.txtTable9LateFeesDifference.Visibility = Visibility.Visible;
                    uc.txtTable9PenaltyTotalTaxPaid.Visibility = Visibility.Visible;
                    uc.txtTable9PenaltyDifference.Visibility = Visibility.Visible;
                    uc.txtTable9OtherTotalTaxPaid.Visibility = Visibility.Visible;
                    uc.txtTable9OtherDifference.Visibility = Visibility.Visible;

                    //TABLE 10
                    uc.Point10Desc.Text = "10     Supplies / tax declared through Invoices / Debit Note / Amendments (+)";

                    //TABLE 11
                    uc.Point11Desc.Text = "11     Supplies / tax reduced through Amendments / Credit Note (-)";

                    //TABLE 12
                    uc.Point12Desc.Text = "12     ITC of the financial year reversed in the next financial year";

                    //TABLE 13
                    uc.Point13Desc.Text = "13     ITC of the financial year availed in the next financial year";

                    //TABLE 14
                    uc.txtTable14Difference.Visibility = Visibility.Visible;
                    // The Table 14 difference column is shown only from 2024. The Point 10 to 13
                    // descriptions above are also rewritten in every path, so none of them keeps
                    // wording from a previous year.
                    uc.txtTable14IgstDifference.Visibility = Visibility.Visible;
                    uc.txtTable14CgstDifference.Visibility = Visibility.Visible;
                    uc.txtTable14SgstDifference.Visibility = Visibility.Visible;
                    uc.txtTable14CessDifference.Visibility = Visibility.Visible;
                    uc.txtTable14InterestDifference.Visibility = Visibility.Visible;
                }
                else
                {
                    // This is the 2023 case. It collapses everything the 2024 path shows, which
                    // matters when FY moves from 2024 or later back to 2023, because earlier
                    // visibility would otherwise remain.
                    uc.txtTable6A1.Visibility = Visibility.Collapsed;
                    uc.txtTable6A1Desc.Visibility = Visibility.Collapsed;
                    uc.txtTable6ItcPFYOtherCgst.Visibility = Visibility.Collapsed;
                    uc.txtTable6ItcPFYOtherSgst.Visibility = Visibility.Collapsed;
                    uc.txtTable6ItcPFYOtherIgst.Visibility = Visibility.Collapsed;
                    uc.txtTable6ItcPFYOtherCess.Visibility = Visibility.Collapsed;

                    uc.txtTable6A2.Visibility = Visibility.Collapsed;
                    uc.txtTable6A2Desc.Visibility = Visibility.Collapsed;
                    uc.txtTable6NetItcFYCgst.Visibility = Visibility.Collapsed;
                    uc.txtTable6NetItcFYSgst.Visibility = Visibility.Collapsed;
                    uc.txtTable6NetItcFYIgst.Visibility = Visibility.Collapsed;
                    uc.txtTable6NetItcFYCess.Visibility = Visibility.Collapsed;

                    // This restores the pre-2024 J and M texts that the 2024 path replaced. The
                    // same texts are also written by the 2022 branch and the last branch.
                    uc.txtTable6JDesc.Text = "Difference (I-A above)";
                    uc.txtTable6MDesc.Text = "Any other  ITC availed but not specified above [Auto]";

                    //TABLE 7
                    uc.txtTable7A1Desc.Visibility = Visibility.Collapsed;
                    uc.txtTable7Rule37ACgst.Visibility = Visibility.Collapsed;
                    uc.txtTable7Rule37ASgst.Visibility = Visibility.Collapsed;
                    uc.txtTable7Rule37AIgst.Visibility = Visibility.Collapsed;
                    uc.txtTable7Rule37ACess.Visibility = Visibility.Collapsed;

                    uc.txtTable7A2Desc.Visibility = Visibility.Collapsed;
                    uc.txtTable7Rule38Cgst.Visibility = Visibility.Collapsed;
                    uc.txtTable7Rule38Sgst.Visibility = Visibility.Collapsed;
                    uc.txtTable7Rule38Igst.Visibility = Visibility.Collapsed;
                    uc.txtTable7Rule38Cess.Visibility = Visibility.Collapsed;

                    // The generate and token controls are collapsed here too, so the 2023 layout
                    // matches earlier years for these controls.
                    uc.btnGenerateUpdatedGSTR8AData.Visibility = Visibility.Collapsed;
                    uc.TokenIDLabel.Visibility = Visibility.Collapsed;
                    uc.txtTokenID.Visibility = Visibility.Collapsed;

                    //TABLE 8
                    uc.txtTable8BDesc.Text = "B  ITC as per sum total of 6(B) and 6(H) above [Auto]";
                    uc.txtTable8HDesc.Text = "H  IGST credit availed on import of goods (as per 6(E) above) [Auto]";


                    uc.txtTable8H1Desc.Visibility = Visibility.Collapsed;
                    uc.txtTable8ImportOfGoodsItcAvailedNextFYCgst.Visibility = Visibility.Collapsed;
                    uc.txtTable8ImportOfGoodsItcAvailedNextFYSgst.Visibility = Visibility.Collapsed;
                    uc.txtTable8ImportOfGoodsItcAvailedNextFYIgst.Visibility = Visibility.Collapsed;
                    uc.txtTable8ImportOfGoodsItcAvailedNextFYCess.Visibility = Visibility.Collapsed;
                    uc.txtTable8IDesc.Text = "I   Difference (G-H)";


                    //TABLE 9
                    uc.Table9TotalTaxPaidLabel.Visibility = Visibility.Collapsed;
                    // The Table 9 set is collapsed as one unit, matching what the 2024 path shows.
                    uc.Table9DiffTaxPaidLabel.Visibility = Visibility.Collapsed;
                    uc.txtTable9IgstTotalTaxPaid.Visibility = Visibility.Collapsed;
                    uc.txtTable9IgstDifference.Visibility = Visibility.Collapsed;
                    uc.txtTable9CgstTotalTaxPaid.Visibility = Visibility.Collapsed;
                    uc.txtTable9CgstDifference.Visibility = Visibility.Collapsed;
                    uc.txtTable9SgstTotalTaxPaid.Visibility = Visibility.Collapsed;
                    uc.txtTable9SgstDifference.Visibility = Visibility.Collapsed;
                    uc.txtTable9CessTotalTaxPaid.Visibility = Visibility.Collapsed;
                    uc.txtTable9CessDifference.Visibility = Visibility.Collapsed;
                    uc.txtTable9InterestTotalTaxPaid.Visibility = Visibility.Collapsed;
                    uc.txtTable9InterestDifference.Visibility = Visibility.Collapsed;
                    uc.txtTable9LateFeesTotalTaxPaid.Visibility = Visibility.Collapsed;
                    uc.txtTable9LateFeesDifference.Visibility = Visibility.Collapsed;
                    uc.txtTable9PenaltyTotalTaxPaid.Visibility = Visibility.Collapsed;
                    uc.txtTable9PenaltyDifference.Visibility = Visibility.Collapsed;
                    uc.txtTable9OtherTotalTaxPaid.Visibility = Visibility.Collapsed;
                    uc.txtTable9OtherDifference.Visibility = Visibility.Collapsed;

                    //TABLE 10
                    uc.Point10Desc.Text = "10     Supplies / Tax declared through Amendments(+)(Net of Debit Notes)";

                    //TABLE 11
                    uc.Point11Desc.Text = "11      Supplies / Tax reduced through Amendments(-)(Net of Credit Notes";

                    //TABLE 12
                    uc.Point12Desc.Text = "12     Reversal of ITC availed during previous Financial Year";

                    //TABLE 13
                    uc.Point13Desc.Text = "13     ITC availed for the previous financial year";

                    //TABLE 14

                    uc.txtTable14Difference.Visibility = Visibility.Collapsed;
                    // The Table 14 difference column is collapsed, which completes the reset of
                    // every control the 2024 path shows.
                    uc.txtTable14IgstDifference.Visibility = Visibility.Collapsed;
                    uc.txtTable14CgstDifference.Visibility = Visibility.Collapsed;
                    uc.txtTable14SgstDifference.Visibility = Visibility.Collapsed;
                    uc.txtTable14CessDifference.Visibility = Visibility.Collapsed;
                    uc.txtTable14InterestDifference.Visibility = Visibility.Collapsed;
                }
            }
            else if (!string.IsNullOrEmpty(uc.FY) && Convert.ToInt32(uc.FY.Substring(0, 4)) >= 2022)
            {
                // This is FY 2022. Its assignments match the last branch exactly except that the
                // fill button stays visible. Any new year-dependent control has to be set in all
                // three branches, or its state will carry over from the previously selected year.
                uc.IsColumnHiddenBeforeFY202526 = true;
                uc.TabTable8ASummary.Visibility = Visibility.Collapsed;
                // 2022 is the earliest year for which the fill button is shown.
                uc.btnFillFromGSTR1.Visibility = Visibility.Visible;
                uc.table4PointH.Text = "  H    Sub-Total (A to G above)";
                uc.txtTable8AText.Text = "A  ITC as per GSTR-2A (table 3 and 5 thereof) [Auto]";
                uc.txtTable5NText.Text = "N    Total Turnover (including advances)(4N + 5M – 4G above)";

                //TABLE 4
                uc.txtTable4G1.Visibility = Visibility.Collapsed;
                // The Table 4 e-commerce boxes are collapsed here because they first appear in
                // 2023.
                uc.txtTable4EcomTaxableValue.Visibility = Visibility.Collapsed;
                uc.txtTable4EcomCgst.Visibility = Visibility.Collapsed;
                uc.txtTable4EcomSgst.Visibility = Visibility.Collapsed;
                uc.txtTable4EcomIgst.Visibility = Visibility.Collapsed;
                uc.txtTable4EcomCess.Visibility = Visibility.Collapsed;

                //TABLE 5
                uc.txtTable5EcomTaxableValue.Visibility = Visibility.Collapsed;
                uc.txtTable5C1.Visibility = Visibility.Collapsed;

                //TABLE 6
                uc.txtTable6A1.Visibility = Visibility.Collapsed;
                // The Table 6 A1 and A2 rows are hidden for 2022, just as in the 2023 inner else.
                uc.txtTable6A1Desc.Visibility = Visibility.Collapsed;
                uc.txtTable6ItcPFYOtherCgst.Visibility = Visibility.Collapsed;
                uc.txtTable6ItcPFYOtherSgst.Visibility = Visibility.Collapsed;
                uc.txtTable6ItcPFYOtherIgst.Visibility = Visibility.Collapsed;
                uc.txtTable6ItcPFYOtherCess.Visibility = Visibility.Collapsed;

                uc.txtTable6A2.Visibility = Visibility.Collapsed;
                uc.txtTable6A2Desc.Visibility = Visibility.Collapsed;
                uc.txtTable6NetItcFYCgst.Visibility = Visibility.Collapsed;
                uc.txtTable6NetItcFYSgst.Visibility = Visibility.Collapsed;
                uc.txtTable6NetItcFYIgst.Visibility = Visibility.Collapsed;
                uc.txtTable6NetItcFYCess.Visibility = Visibility.Collapsed;

                uc.txtTable6JDesc.Text = "Difference (I-A above)";
                uc.txtTable6MDesc.Text = "Any other  ITC availed but not specified above [Auto]";

                //TABLE 7
                uc.txtTable7A1Desc.Visibility = Visibility.Collapsed;
                uc.txtTable7Rule37ACgst.Visibility = Visibility.Collapsed;
                uc.txtTable7Rule37ASgst.Visibility = Visibility.Collapsed;
                uc.txtTable7Rule37AIgst.Visibility = Visibility.Collapsed;
                uc.txtTable7Rule37ACess.Visibility = Visibility.Collapsed;

                uc.txtTable7A2Desc.Visibility = Visibility.Collapsed;
                uc.txtTable7Rule38Cgst.Visibility = Visibility.Collapsed;
                uc.txtTable7Rule38Sgst.Visibility = Visibility.Collapsed;
                uc.txtTable7Rule38Igst.Visibility = Visibility.Collapsed;
                uc.txtTable7Rule38Cess.Visibility = Visibility.Collapsed;

                // The generate and token controls are collapsed, as in every path below 2024.
                uc.btnGenerateUpdatedGSTR8AData.Visibility = Visibility.Collapsed;
                uc.TokenIDLabel.Visibility = Visibility.Collapsed;
                uc.txtTokenID.Visibility = Visibility.Collapsed;

                //TABLE 8
                uc.txtTable8BDesc.Text = "B  ITC as per sum total of 6(B) and 6(H) above [Auto]";
                uc.txtTable8HDesc.Text = "H  IGST credit availed on import of goods (as per 6(E) above)  [Auto]";

                uc.txtTable8H1Desc.Visibility = Visibility.Collapsed;
                uc.txtTable8ImportOfGoodsItcAvailedNextFYCgst.Visibility = Visibility.Collapsed;
                uc.txtTable8ImportOfGoodsItcAvailedNextFYSgst.Visibility = Visibility.Collapsed;
                uc.txtTable8ImportOfGoodsItcAvailedNextFYIgst.Visibility = Visibility.Collapsed;
                uc.txtTable8ImportOfGoodsItcAvailedNextFYCess.Visibility = Visibility.Collapsed;
                uc.txtTable8IDesc.Text = "I   Difference (G-H)";


                //TABLE 9
                uc.Table9TotalTaxPaidLabel.Visibility = Visibility.Collapsed;
                // The Table 9 total and difference controls are collapsed for 2022.
                uc.Table9DiffTaxPaidLabel.Visibility = Visibility.Collapsed;
                uc.txtTable9IgstTotalTaxPaid.Visibility = Visibility.Collapsed;
                uc.txtTable9IgstDifference.Visibility = Visibility.Collapsed;
                uc.txtTable9CgstTotalTaxPaid.Visibility = Visibility.Collapsed;
                uc.txtTable9CgstDifference.Visibility = Visibility.Collapsed;
                uc.txtTable9SgstTotalTaxPaid.Visibility = Visibility.Collapsed;
                uc.txtTable9SgstDifference.Visibility = Visibility.Collapsed;
                uc.txtTable9CessTotalTaxPaid.Visibility = Visibility.Collapsed;
                uc.txtTable9CessDifference.Visibility = Visibility.Collapsed;
                uc.txtTable9InterestTotalTaxPaid.Visibility = Visibility.Collapsed;
                uc.txtTable9InterestDifference.Visibility = Visibility.Collapsed;
                uc.txtTable9LateFeesTotalTaxPaid.Visibility = Visibility.Collapsed;
                uc.txtTable9LateFeesDifference.Visibility = Visibility.Collapsed;
                uc.txtTable9PenaltyTotalTaxPaid.Visibility = Visibility.Collapsed;
                uc.txtTable9PenaltyDifference.Visibility = Visibility.Collapsed;
                uc.txtTable9OtherTotalTaxPaid.Visibility = Visibility.Collapsed;
                uc.txtTable9OtherDifference.Visibility = Visibility.Collapsed;

                //TABLE 10
                uc.Point10Desc.Text = "10     Supplies / Tax declared through Amendments(+)(Net of Debit Notes)";

                //TABLE 11
                uc.Point11Desc.Text = "11      Supplies / Tax reduced through Amendments(-)(Net of Credit Notes";

                //TABLE 12
                uc.Point12Desc.Text = "12     Reversal of ITC availed during previous Financial Year";

                //TABLE 13
                uc.Point13Desc.Text = "13     ITC availed for the previous financial year";

                //TABLE 14

                uc.txtTable14Difference.Visibility = Visibility.Collapsed;
                // The Table 14 difference column is collapsed for 2022.
                uc.txtTable14IgstDifference.Visibility = Visibility.Collapsed;
                uc.txtTable14CgstDifference.Visibility = Visibility.Collapsed;
                uc.txtTable14SgstDifference.Visibility = Visibility.Collapsed;
                uc.txtTable14CessDifference.Visibility = Visibility.Collapsed;
                uc.txtTable14InterestDifference.Visibility = Visibility.Collapsed;
            }
            else
            {
                // This branch covers a null or empty FY and any start year before 2022. It also
                // runs when FY is cleared, which resets the flag, the tab and every toggled
                // control to the earliest layout.
                uc.IsColumnHiddenBeforeFY202526 = true;
                uc.TabTable8ASummary.Visibility = Visibility.Collapsed;
                // This is the only path that hides the fill button.
                uc.btnFillFromGSTR1.Visibility = Visibility.Collapsed;
                uc.table4PointH.Text = "  H    Sub-Total (A to G above)";
                uc.txtTable8AText.Text = "A  ITC as per GSTR-2A (table 3 and 5 thereof) [Auto]";
                uc.txtTable5NText.Text = "N    Total Turnover (including advances)(4N + 5M – 4G above)";

                //TABLE 4
                uc.txtTable4G1.Visibility = Visibility.Collapsed;
                // The Table 4 e-commerce boxes are hidden for years before 2022 and for an empty
                // FY.
                uc.txtTable4EcomTaxableValue.Visibility = Visibility.Collapsed;
                uc.txtTable4EcomCgst.Visibility = Visibility.Collapsed;
                uc.txtTable4EcomSgst.Visibility = Visibility.Collapsed;
                uc.txtTable4EcomIgst.Visibility = Visibility.Collapsed;
                uc.txtTable4EcomCess.Visibility = Visibility.Collapsed;

                //TABLE 5
                uc.txtTable5EcomTaxableValue.Visibility = Visibility.Collapsed;
                uc.txtTable5C1.Visibility = Visibility.Collapsed;

                //TABLE 6
                uc.txtTable6A1.Visibility = Visibility.Collapsed;
                uc.txtTable6A1Desc.Visibility = Visibility.Collapsed;
                uc.txtTable6ItcPFYOtherCgst.Visibility = Visibility.Collapsed;
                uc.txtTable6ItcPFYOtherSgst.Visibility = Visibility.Collapsed;
                uc.txtTable6ItcPFYOtherIgst.Visibility = Visibility.Collapsed;
                uc.txtTable6ItcPFYOtherCess.Visibility = Visibility.Collapsed;

                uc.txtTable6A2.Visibility = Visibility.Collapsed;
                uc.txtTable6A2Desc.Visibility = Visibility.Collapsed;
                uc.txtTable6NetItcFYCgst.Visibility = Visibility.Collapsed;
                uc.txtTable6NetItcFYSgst.Visibility = Visibility.Collapsed;
                uc.txtTable6NetItcFYIgst.Visibility = Visibility.Collapsed;
                uc.txtTable6NetItcFYCess.Visibility = Visibility.Collapsed;

                uc.txtTable6JDesc.Text = "Difference (I-A above)";
                uc.txtTable6MDesc.Text = "Any other  ITC availed but not specified above [Auto]";

                //TABLE 7
                uc.txtTable7A1Desc.Visibility = Visibility.Collapsed;
                uc.txtTable7Rule37ACgst.Visibility = Visibility.Collapsed;
                uc.txtTable7Rule37ASgst.Visibility = Visibility.Collapsed;
                uc.txtTable7Rule37AIgst.Visibility = Visibility.Collapsed;
                uc.txtTable7Rule37ACess.Visibility = Visibility.Collapsed;

                uc.txtTable7A2Desc.Visibility = Visibility.Collapsed;
                uc.txtTable7Rule38Cgst.Visibility = Visibility.Collapsed;
                uc.txtTable7Rule38Sgst.Visibility = Visibility.Collapsed;
                uc.txtTable7Rule38Igst.Visibility = Visibility.Collapsed;
                uc.txtTable7Rule38Cess.Visibility = Visibility.Collapsed;

                // The generate button and token controls are hidden for this earliest layout as
                // well.
                uc.btnGenerateUpdatedGSTR8AData.Visibility = Visibility.Collapsed;
                uc.TokenIDLabel.Visibility = Visibility.Collapsed;
                uc.txtTokenID.Visibility = Visibility.Collapsed;

                //TABLE 8
                uc.txtTable8BDesc.Text = "B  ITC as per sum total of 6(B) and 6(H) above [Auto]";
                uc.txtTable8HDesc.Text = "H  IGST credit availed on import of goods (as per 6(E) above)  [Auto]";

                uc.txtTable8H1Desc.Visibility = Visibility.Collapsed;
                uc.txtTable8ImportOfGoodsItcAvailedNextFYCgst.Visibility = Visibility.Collapsed;
                uc.txtTable8ImportOfGoodsItcAvailedNextFYSgst.Visibility = Visibility.Collapsed;
                uc.txtTable8ImportOfGoodsItcAvailedNextFYIgst.Visibility = Visibility.Collapsed;
                uc.txtTable8ImportOfGoodsItcAvailedNextFYCess.Visibility = Visibility.Collapsed;
                uc.txtTable8IDesc.Text = "I   Difference (G-H)";


                //TABLE 9
                uc.Table9TotalTaxPaidLabel.Visibility = Visibility.Collapsed;
                uc.Table9DiffTaxPaidLabel.Visibility = Visibility.Collapsed;
                uc.txtTable9IgstTotalTaxPaid.Visibility = Visibility.Collapsed;
                uc.txtTable9IgstDifference.Visibility = Visibility.Collapsed;
                uc.txtTable9CgstTotalTaxPaid.Visibility = Visibility.Collapsed;
                uc.txtTable9CgstDifference.Visibility = Visibility.Collapsed;
                uc.txtTable9SgstTotalTaxPaid.Visibility = Visibility.Collapsed;
                uc.txtTable9SgstDifference.Visibility = Visibility.Collapsed;
                uc.txtTable9CessTotalTaxPaid.Visibility = Visibility.Collapsed;
                uc.txtTable9CessDifference.Visibility = Visibility.Collapsed;
                uc.txtTable9InterestTotalTaxPaid.Visibility = Visibility.Collapsed;
                uc.txtTable9InterestDifference.Visibility = Visibility.Collapsed;
                uc.txtTable9LateFeesTotalTaxPaid.Visibility = Visibility.Collapsed;
                uc.txtTable9LateFeesDifference.Visibility = Visibility.Collapsed;
                uc.txtTable9PenaltyTotalTaxPaid.Visibility = Visibility.Collapsed;
                uc.txtTable9PenaltyDifference.Visibility = Visibility.Collapsed;
                uc.txtTable9OtherTotalTaxPaid.Visibility = Visibility.Collapsed;
                uc.txtTable9OtherDifference.Visibility = Visibility.Collapsed;

                //TABLE 10
                uc.Point10Desc.Text = "10     Supplies / Tax declared through Amendments(+)(Net of Debit Notes)";

                //TABLE 11
                uc.Point11Desc.Text = "11      Supplies / Tax reduced through Amendments(-)(Net of Credit Notes";

                //TABLE 12
                uc.Point12Desc.Text = "12     Reversal of ITC availed during previous Financial Year";

                //TABLE 13
                uc.Point13Desc.Text = "13     ITC availed for the previous financial year";

                //TABLE 14

                uc.txtTable14Difference.Visibility = Visibility.Collapsed;
                // The Table 14 difference column is hidden here as in the other pre-2024 paths.
                // The 8A summary heading and notes are not touched, so they keep their earlier
                // text.
                uc.txtTable14IgstDifference.Visibility = Visibility.Collapsed;
                uc.txtTable14CgstDifference.Visibility = Visibility.Collapsed;
                uc.txtTable14SgstDifference.Visibility = Visibility.Collapsed;
                uc.txtTable14CessDifference.Visibility = Visibility.Collapsed;
                uc.txtTable14InterestDifference.Visibility = Visibility.Collapsed;
            }
        }

    }
}
