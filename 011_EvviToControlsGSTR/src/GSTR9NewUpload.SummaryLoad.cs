/*
 * Loads the summary panel by reading two stored copies of the same return from
 * DatabaseContext.dbGstr9, one with ViewMode "Saved Data" and one with "Download Data", for the
 * current TaxPayerID and FilingPeriod. It writes per-table totals into paired Saved and Download
 * text boxes and marks where they disagree. Every figure is rounded to two decimals with midpoint
 * rounding away from zero and formatted "N2", so equal text means equal rounded values. The saved
 * half must run first, because each Download box is compared with the text already in its Saved
 * twin. A mismatch turns that Download box red and clears the shared IsSummaryMatch flag.
 */
using System;
using System.Data.Entity;
using System.Data.SqlClient;
using System.IO.Compression;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9NewUpload.xaml
    /// </summary>
    public partial class GSTR9NewUpload : ApiUCBase
    {     
       // Summary
       internal async void LoadSummary()
        {
            // LoadSummary is async void, so it returns to its caller at the first await and cannot
            // be awaited. This try/catch is the only handler for a failing query or text box
            // write, including one thrown after an await. A failure part way through leaves the
            // boxes, their colours and IsSummaryMatch in whatever state the code had reached.
            try
            {
                // The flag is reset to true on each call and is only ever set to false below, so
                // it ends true only if every comparison that ran matched. It also stays true when
                // the context is null, the tab index is not 0, or there is no download row,
                // because then no comparison runs.
                IsSummaryMatch = true;
                // With no context, nothing is read and no text box is touched. The boxes keep the
                // text and colours from any earlier load.
                if (DatabaseContext != null)
                {
                    // The summary loads only when tab index 0 is selected. For any other tab the
                    // method ends having changed only IsSummaryMatch. Both rows are chosen by the
                    // same three keys: ClientId equal to TaxPayerID, the FilingPeriod, and the
                    // exact ViewMode text.
                    if (selectedTabIndex == 0)
                    {
                        // Saved Summay
                        var gstr9SavedData = await DatabaseContext.dbGstr9.Where(x => x.ClientId == TaxPayerID && x.ViewMode == "Saved Data" && x.FilingPeriod == FilingPeriod).FirstOrDefaultAsync();
                        // The download query is issued only after the saved query has completed,
                        // because Entity Framework does not allow two asynchronous operations on
                        // one context at the same time. FirstOrDefaultAsync returns null when
                        // nothing matches. No ordering is applied, so when several rows match,
                        // whichever comes back first is used. Both reads finish before any box is
                        // written.
                        var gstr9DownloadData = await DatabaseContext.dbGstr9.Where(x => x.ClientId == TaxPayerID && x.ViewMode == "Download Data" && x.FilingPeriod == FilingPeriod).FirstOrDefaultAsync();

                        // With no saved row, no Saved box is written at all, and each keeps the
                        // text it held before this call. The download comparisons further down
                        // still run and compare against that earlier text, not against zero.
                        if (gstr9SavedData != null)
                        {
                            // For Tables 4 to 16, only the first element of each table collection
                            // is read. A null or empty collection gives null and skips the block,
                            // which leaves that table's Saved boxes unchanged.
                            var Table4 = gstr9SavedData.Table4_DetailsOfAdvInOutDuringFyTaxPayable?.FirstOrDefault();
                            if (Table4 != null)
                            {
                                // The value is rounded to two decimals with
                                // MidpointRounding.AwayFromZero, so 10.125 becomes 10.13, where
                                // the default to-even rounding would give 10.12. "N2" then adds
                                // the current culture's group separators, giving text such as
                                // 1,234.57. A null that reaches ?? is shown as 0.00.
                                txtSumm4SavedTaxableValue.Text = Math.Round(Table4?.TotalSuppliesAndAdvanceTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                                // Each tax head uses the same rounding and format as the taxable
                                // value. The download half builds its text the same way, so the
                                // string comparisons there test the rounded amounts and not
                                // formatting differences.
                                txtSumm4SavedCgst.Text = Math.Round(Table4?.TotalSuppliesAndAdvanceCgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                                txtSumm4SavedSgst.Text = Math.Round(Table4?.TotalSuppliesAndAdvanceSgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                                txtSumm4SavedIgst.Text = Math.Round(Table4?.TotalSuppliesAndAdvanceIgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                                txtSumm4SavedCess.Text = Math.Round(Table4?.TotalSuppliesAndAdvanceCess ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                            }

                            // Table 5 contributes a single figure, the
                            // TurnoverTaxNotPaidTaxableValue. Only one Saved box is written for
                            // it, and only one comparison runs for it in the download half.
                            var Table5 = gstr9SavedData.Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.FirstOrDefault();
                            if (Table5 != null)
                            {
                                // Missing this block, for example because the saved row has no
                                // Table 5 entry, leaves txtSumm5SavedTaxableValue as it was, and
                                // the later comparison uses that text.
                                txtSumm5SavedTaxableValue.Text = Math.Round(Table5?.TurnoverTaxNotPaidTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                            }

                            // Table 6 fills the four ITC-availed tax heads and writes no taxable
                            // value. The four values are copied from the first row, not summed
                            // across rows.
                            var Table6 = gstr9SavedData.Table6_DetailsOfItcAvailedDuringFY?.FirstOrDefault();
                            if (Table6 != null)
                            {
                                // Each head is rounded and formatted on its own, so a small
                                // fractional difference in one head shows in that box only.
                                txtSumm6SavedCgst.Text = Math.Round(Table6?.TotalItcAvailedCgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                                txtSumm6SavedSgst.Text = Math.Round(Table6?.TotalItcAvailedSgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                                txtSumm6SavedIgst.Text = Math.Round(Table6?.TotalItcAvailedIgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                                txtSumm6SavedCess.Text = Math.Round(Table6?.TotalItcAvailedCess ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                            }

                            // Table 7 follows the same pattern as Table 6, using the four
                            // TotalItcReversed heads from the first row only.
                            var Table7 = gstr9SavedData.Table7_DetailsOfItcReversedAndIneligibleItc?.FirstOrDefault();
                            if (Table7 != null)
                            {
                                txtSumm7SavedCgst.Text = Math.Round(Table7?.TotalItcReversedCgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                                txtSumm7SavedSgst.Text = Math.Round(Table7?.TotalItcReversedSgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                                txtSumm7SavedIgst.Text = Math.Round(Table7?.TotalItcReversedIgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                                txtSumm7SavedCess.Text = Math.Round(Table7?.TotalItcReversedCess ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                            }

                            // Table 8 shows the four DifferenceABC fields as stored. No difference
                            // is calculated here; the code only rounds and formats the values it
                            // reads.
                            var Table8 = gstr9SavedData.Table8_OtherItcRelatedInfo?.FirstOrDefault();
                            if (Table8 != null)
                            {
                                txtSumm8SavedCgst.Text = Math.Round(Table8?.DifferenceABCCgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                                txtSumm8SavedSgst.Text = Math.Round(Table8?.DifferenceABCSgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                                txtSumm8SavedIgst.Text = Math.Round(Table8?.DifferenceABCIgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                                txtSumm8SavedCess.Text = Math.Round(Table8?.DifferenceABCCess ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                            }

                            // Table 9 is shown as three totals, payable, paid by cash and paid by
                            // ITC, rather than per tax head. Each total adds several fields, each
                            // rounded first.
                            var Table9 = gstr9SavedData.Table9_DetailsOfTaxPaid?.FirstOrDefault();
                            if (Table9 != null)
                            {
                                // Each of the eight payable parts is rounded before they are
                                // added, so the total can differ from rounding the raw sum. For
                                // example, 10.125 and 20.125 give 10.13 + 20.13 = 30.26, whereas
                                // the raw sum 30.25 would stay 30.25. The download total is built
                                // in the same order.
                                txtSumm9SavedTaxPayable.Text = (
                                             Math.Round(Table9?.IgstTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) +
                                             Math.Round(Table9?.CgstTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) +
                                             Math.Round(Table9?.SgstTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) +
                                             Math.Round(Table9?.CessTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) +
                                             Math.Round(Table9?.InterestPayable ?? 0, 2, MidpointRounding.AwayFromZero) +
                                             Math.Round(Table9?.LateFeesPayable ?? 0, 2, MidpointRounding.AwayFromZero) +
                                             Math.Round(Table9?.PenaltyPayable ?? 0, 2, MidpointRounding.AwayFromZero) +
                                             Math.Round(Table9?.OtherPayable ?? 0, 2, MidpointRounding.AwayFromZero))
                                             .ToString("N2");

                                // The cash total adds the eight PaidByCash fields: the four tax
                                // heads plus interest, late fees, penalty and other. Each is
                                // rounded before it is added, like the payable total.
                                txtSumm9SavedTaxPaidByCash.Text = (
                                             Math.Round(Table9?.IgstTaxPaidByCash ?? 0, 2, MidpointRounding.AwayFromZero) +
                                             Math.Round(Table9?.CgstTaxPaidByCash ?? 0, 2, MidpointRounding.AwayFromZero) +
                                             Math.Round(Table9?.SgstTaxPaidByCash ?? 0, 2, MidpointRounding.AwayFromZero) +
                                             Math.Round(Table9?.CessTaxPaidByCash ?? 0, 2, MidpointRounding.AwayFromZero) +
                                             Math.Round(Table9?.InterestPaidByCash ?? 0, 2, MidpointRounding.AwayFromZero) +
                                             Math.Round(Table9?.LateFeesPaidByCash ?? 0, 2, MidpointRounding.AwayFromZero) +
                                             Math.Round(Table9?.PenaltyPaidByCash ?? 0, 2, MidpointRounding.AwayFromZero) +
                                             Math.Round(Table9?.OtherPaidByCash ?? 0, 2, MidpointRounding.AwayFromZero))
                                             .ToString("N2");

                                // The ITC total is made of exactly these eight named fields, each
                                // pairing the tax paid with the credit used. A stored field not
                                // listed here does not reach the displayed total, and the download
                                // total must list the same eight fields to stay comparable.
                                txtSumm9SavedTaxPaidByITC.Text = (
                                            Math.Round(Table9?.IgstTaxPaidByItcCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table9?.IgstTaxPaidByItcSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table9?.IgstTaxPaidByItcIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table9?.CgstTaxPaidByItcCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table9?.CgstTaxPaidByItcIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table9?.SgstTaxPaidByItcSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table9?.SgstTaxPaidByItcIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table9?.CessTaxPaidByItcCess ?? 0, 2, MidpointRounding.AwayFromZero))
                                            .ToString("N2");
                            }

                            // Table 10 combines debit-note and credit-note amendment figures with
                            // ITC reversal and ITC availed figures from the first row. The Saved
                            // and Download halves must use identical formulas for their texts to
                            // be comparable.
                            var Table10 = gstr9SavedData.Table10_PrevYearTranDeclaredInCurrentFY?.FirstOrDefault();
                            if (Table10 != null)
                            {
                                // The taxable value is debit-note amendments minus credit-note
                                // amendments, so it can be negative. A debit of 200.00 and a
                                // credit of 500.00 give -300.00, which "N2" writes with the
                                // culture's negative sign.
                                txtSumm10SavedTaxableValue.Text = (
                                              Math.Round(Table10?.DebitNoteAmendmentTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero) -
                                              Math.Round(Table10?.CreditNoteAmendmentTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero))
                                              .ToString("N2");

                                // Each tax head is evaluated left to right: debit amendment minus
                                // credit amendment, then plus the ITC reversal and plus the ITC
                                // availed for that head. For example, debit 500, credit 200,
                                // reversal 30 and availed 20 give 500 - 200 + 30 + 20 = 350.00.
                                txtSumm10SavedCgst.Text = (
                                             Math.Round(Table10?.DebitNoteAmendmentCgst ?? 0, 2, MidpointRounding.AwayFromZero) -
                                             Math.Round(Table10?.CreditNoteAmendmentCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                             Math.Round(Table10?.ItcReversalCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                             Math.Round(Table10?.ItcAvailedCgst ?? 0, 2, MidpointRounding.AwayFromZero))
                                             .ToString("N2");

                                // SGST uses the same four-term formula as CGST, with each term
                                // rounded before the subtraction and additions.
                                txtSumm10SavedSgst.Text = (
                                            Math.Round(Table10?.DebitNoteAmendmentSgst ?? 0, 2, MidpointRounding.AwayFromZero) -
                                            Math.Round(Table10?.CreditNoteAmendmentSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table10?.ItcReversalSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table10?.ItcAvailedSgst ?? 0, 2, MidpointRounding.AwayFromZero))
                                            .ToString("N2");

                                // IGST follows the same formula. If any one head's formula
                                // changes, the matching download head has to change with it, or
                                // the two will stop matching.
                                txtSumm10SavedIgst.Text = (
                                         Math.Round(Table10?.DebitNoteAmendmentIgst ?? 0, 2, MidpointRounding.AwayFromZero) -
                                         Math.Round(Table10?.CreditNoteAmendmentIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                         Math.Round(Table10?.ItcReversalIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                         Math.Round(Table10?.ItcAvailedIgst ?? 0, 2, MidpointRounding.AwayFromZero))
                                         .ToString("N2");

                                // Cess completes the four tax heads of Table 10 with the same
                                // debit-minus-credit-plus-reversal-plus-availed expression.
                                txtSumm10SavedCess.Text = (
                                             Math.Round(Table10?.DebitNoteAmendmentCess ?? 0, 2, MidpointRounding.AwayFromZero) -
                                             Math.Round(Table10?.CreditNoteAmendmentCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                                             Math.Round(Table10?.ItcReversalCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                                             Math.Round(Table10?.ItcAvailedCess ?? 0, 2, MidpointRounding.AwayFromZero))
                                             .ToString("N2");
                            }

                            // Table 14 is shown as two totals taken from the first row: what was
                            // payable and what was paid.
                            var Table14 = gstr9SavedData.Table14_DifferentialTaxPaid?.FirstOrDefault();
                            if (Table14 != null)
                            {
                                // This box receives the sum of the five payable amounts: IGST,
                                // CGST, SGST, cess and interest. For example, 100 + 50 + 50 + 0 +
                                // 7.5 shows as 157.50.
                                txtSumm14SavedTaxableValue.Text = (
                                             Math.Round(Table14?.IgstTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) +
                                             Math.Round(Table14?.CgstTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) +
                                             Math.Round(Table14?.SgstTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) +
                                             Math.Round(Table14?.CessTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) +
                                             Math.Round(Table14?.InterestPayable ?? 0, 2, MidpointRounding.AwayFromZero))
                                             .ToString("N2");

                                // The paid total adds the five paid amounts that match the payable
                                // terms one for one, so the two boxes of this row add the same
                                // kinds of amount.
                                txtSumm14SavedTaxPaid.Text = (
                                            Math.Round(Table14?.IgstTaxPaid ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table14?.CgstTaxPaid ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table14?.SgstTaxPaid ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table14?.CessTaxPaid ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table14?.InterestPaid ?? 0, 2, MidpointRounding.AwayFromZero))
                                            .ToString("N2");
                            }

                            // Table 15 produces seven totals from its first row: four refund rows
                            // and three demand rows.
                            var Table15 = gstr9SavedData.Table15_OtherInfoDemandsAndRefunds?.FirstOrDefault();
                            if (Table15 != null)
                            {
                                // Each refund total (claimed, sanctioned, rejected, pending) adds
                                // only the CGST, SGST, IGST and cess parts, each rounded before it
                                // is added.
                                txtSumm15SavedRfdClaimed.Text = (
                                            Math.Round(Table15?.RefundClaimedCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table15?.RefundClaimedSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table15?.RefundClaimedIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table15?.RefundClaimedCess ?? 0, 2, MidpointRounding.AwayFromZero))
                                            .ToString("N2");

                                // The sanctioned total has the same four-part shape as the claimed
                                // total. Its box is named txtSumm15SavedRfdSactioned, and the
                                // download comparison refers to that exact spelling.
                                txtSumm15SavedRfdSactioned.Text = (
                                            Math.Round(Table15?.RefundSanctionedCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table15?.RefundSanctionedSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table15?.RefundSanctionedIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table15?.RefundSanctionedCess ?? 0, 2, MidpointRounding.AwayFromZero))
                                            .ToString("N2");

                                // Rejected refunds add the same four heads, so a stored null in
                                // any head counts as 0.00 in the sum.
                                txtSumm15SavedRfdRejected.Text = (
                                            Math.Round(Table15?.RefundRejectedCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table15?.RefundRejectedSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table15?.RefundRejectedIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table15?.RefundRejectedCess ?? 0, 2, MidpointRounding.AwayFromZero))
                                            .ToString("N2");

                                // Pending refunds again add the four heads. No check is made that
                                // claimed equals sanctioned plus rejected plus pending; each total
                                // is shown independently.
                                txtSumm15SavedRfdPending.Text = (
                                            Math.Round(Table15?.RefundPendingCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table15?.RefundPendingSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table15?.RefundPendingIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table15?.RefundPendingCess ?? 0, 2, MidpointRounding.AwayFromZero))
                                            .ToString("N2");


                                // Each of the three demand totals adds seven parts: the four tax
                                // heads plus interest, penalty and late fee. They therefore cover
                                // more kinds of amount than the four-head refund totals above.
                                txtSumm15SavedDmdOfTax.Text = (
                                           Math.Round(Table15?.TaxDemandCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                           Math.Round(Table15?.TaxDemandSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                           Math.Round(Table15?.TaxDemandIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                           Math.Round(Table15?.TaxDemandCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                                           Math.Round(Table15?.TaxDemandInterest ?? 0, 2, MidpointRounding.AwayFromZero) +
                                           Math.Round(Table15?.TaxDemandPenalty ?? 0, 2, MidpointRounding.AwayFromZero) +
                                           Math.Round(Table15?.TaxDemandLateFee ?? 0, 2, MidpointRounding.AwayFromZero))
                                           .ToString("N2");

                                // The demand-paid total adds the same seven kinds of part as the
                                // demand total, read from the TaxDemandPaid fields.
                                txtSumm15SavedDmdPaid.Text = (
                                           Math.Round(Table15?.TaxDemandPaidCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                           Math.Round(Table15?.TaxDemandPaidSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                           Math.Round(Table15?.TaxDemandPaidIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                           Math.Round(Table15?.TaxDemandPaidCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                                           Math.Round(Table15?.TaxDemandPaidInterest ?? 0, 2, MidpointRounding.AwayFromZero) +
                                           Math.Round(Table15?.TaxDemandPaidPenalty ?? 0, 2, MidpointRounding.AwayFromZero) +
                                           Math.Round(Table15?.TaxDemandPaidLateFee ?? 0, 2, MidpointRounding.AwayFromZero))
                                           .ToString("N2");

                                // Demand pending uses the TaxDemandPending fields with the same
                                // seven terms. It is read as stored, not calculated from the
                                // demand and paid totals.
                                txtSumm15SavedDmdPending.Text = (
                                            Math.Round(Table15?.TaxDemandPendingCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table15?.TaxDemandPendingSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table15?.TaxDemandPendingIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table15?.TaxDemandPendingCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table15?.TaxDemandPendingInterest ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table15?.TaxDemandPendingPenalty ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table15?.TaxDemandPendingLateFee ?? 0, 2, MidpointRounding.AwayFromZero))
                                            .ToString("N2");
                            }

                            // Table 16 mixes three sources, composition supplies, deemed supplies
                            // and goods sent but not returned, all taken from the first row.
                            var Table16 = gstr9SavedData.Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc?.FirstOrDefault();
                            if (Table16 != null)
                            {
                                // The taxable value adds all three sources. Each tax head below
                                // adds only the deemed-supply and goods-sent parts, because no
                                // composition tax fields are read.
                                txtSumm16SavedTaxableValue.Text = (
                                          Math.Round(Table16?.CompositionSupplyTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero) +
                                          Math.Round(Table16?.DeemedSupplyTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero) +
                                          Math.Round(Table16?.GoodsSentNotReturnedTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero))
                                          .ToString("N2");

                                // The CGST figure is deemed-supply CGST plus goods-sent CGST. For
                                // example, 12.50 + 7.50 shows as 20.00.
                                txtSumm16SavedCgst.Text = (
                                             Math.Round(Table16?.DeemedSupplyCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                             Math.Round(Table16?.GoodsSentNotReturnedCgst ?? 0, 2, MidpointRounding.AwayFromZero))
                                             .ToString("N2");

                                txtSumm16SavedSgst.Text = (
                                             Math.Round(Table16?.DeemedSupplySgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                             Math.Round(Table16?.GoodsSentNotReturnedSgst ?? 0, 2, MidpointRounding.AwayFromZero))
                                             .ToString("N2");

                                txtSumm16SavedIgst.Text = (
                                             Math.Round(Table16?.DeemedSupplyIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                             Math.Round(Table16?.GoodsSentNotReturnedIgst ?? 0, 2, MidpointRounding.AwayFromZero))
                                             .ToString("N2");

                                // Cess follows the same two-part sum as the other tax heads of
                                // Table 16.
                                txtSumm16SavedCess.Text = (
                                             Math.Round(Table16?.DeemedSupplyCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                                             Math.Round(Table16?.GoodsSentNotReturnedCess ?? 0, 2, MidpointRounding.AwayFromZero))
                                             .ToString("N2");
                            }

                            // Tables 17 and 18 are lists of rows, not single-row totals. A null
                            // list makes ?.Count() null, and null > 0 is false, so a null list
                            // skips the block just as an empty one does, leaving the Saved boxes
                            // with their earlier text.
                            if (gstr9SavedData?.Table17_HsnOutSupplySummary?.Count() > 0)
                            {
                                // The record count is written with ToString() and not "N2", so it
                                // appears as plain digits such as 3. The download count is written
                                // the same way, which keeps the two comparable as text.
                                txtSumm17SavedNoOfRecords.Text = gstr9SavedData?.Table17_HsnOutSupplySummary?.Count().ToString();
                                // Here the rows are added first and the total is rounded once,
                                // unlike the per-field rounding in Tables 9 to 16. Two rows of
                                // 10.004 add to 20.008, which shows as 20.01, whereas rounding
                                // each row first would give 20.00.
                                txtSumm17SavedTaxableValue.Text = Math.Round(gstr9SavedData?.Table17_HsnOutSupplySummary?.Sum(x => x.TaxableValue) ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                                txtSumm17SavedCgst.Text = Math.Round(gstr9SavedData?.Table17_HsnOutSupplySummary?.Sum(x => x.Cgst) ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                                txtSumm17SavedSgst.Text = Math.Round(gstr9SavedData?.Table17_HsnOutSupplySummary?.Sum(x => x.Sgst) ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                                txtSumm17SavedIgst.Text = Math.Round(gstr9SavedData?.Table17_HsnOutSupplySummary?.Sum(x => x.Igst) ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                                txtSumm17SavedCess.Text = Math.Round(gstr9SavedData?.Table17_HsnOutSupplySummary?.Sum(x => x.Cess) ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                            }

                            // Table 18 uses the same guard as Table 17. A null or empty list
                            // leaves every Saved box of Table 18 untouched.
                            if (gstr9SavedData?.Table18_HsnInSupplySummary?.Count() > 0)
                            {
                                // As for Table 17, the count is plain digits and each amount below
                                // is the rounded total across all rows.
                                txtSumm18SavedNoOfRecords.Text = gstr9SavedData?.Table18_HsnInSupplySummary?.Count().ToString();
                                txtSumm18SavedTaxableValue.Text = Math.Round(gstr9SavedData?.Table18_HsnInSupplySummary?.Sum(x => x.TaxableValue) ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                                txtSumm18SavedCgst.Text = Math.Round(gstr9SavedData?.Table18_HsnInSupplySummary?.Sum(x => x.Cgst) ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                                txtSumm18SavedSgst.Text = Math.Round(gstr9SavedData?.Table18_HsnInSupplySummary?.Sum(x => x.Sgst) ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                                txtSumm18SavedIgst.Text = Math.Round(gstr9SavedData?.Table18_HsnInSupplySummary?.Sum(x => x.Igst) ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                                txtSumm18SavedCess.Text = Math.Round(gstr9SavedData?.Table18_HsnInSupplySummary?.Sum(x => x.Cess) ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                            }
                        }

                        // The download half runs whether or not a saved row was found. A download
                        // row with no saved row is therefore compared with whatever text the Saved
                        // boxes already show.
                        if (gstr9DownloadData != null)
                        {
                            // If the download row lacks this table, its Download boxes keep their
                            // previous text and colour, and this table has no effect on
                            // IsSummaryMatch.
                            var Table4 = gstr9DownloadData.Table4_DetailsOfAdvInOutDuringFyTaxPayable?.FirstOrDefault();
                            if (Table4 != null)
                            {
                                // The downloaded value is rounded and formatted exactly as its
                                // saved twin was, so the comparison below sees identical text
                                // whenever the rounded amounts are equal.
                                txtSumm4DownloadTaxableValue.Text = Math.Round(Table4?.TotalSuppliesAndAdvanceTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                                txtSumm4DownloadCgst.Text = Math.Round(Table4?.TotalSuppliesAndAdvanceCgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                                txtSumm4DownloadSgst.Text = Math.Round(Table4?.TotalSuppliesAndAdvanceSgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                                txtSumm4DownloadIgst.Text = Math.Round(Table4?.TotalSuppliesAndAdvanceIgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                                txtSumm4DownloadCess.Text = Math.Round(Table4?.TotalSuppliesAndAdvanceCess ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");

                                // Values match only when they round to the same two decimals and
                                // format alike, so 12.344 and 12.341 both give 12.34 and match. A
                                // mismatch clears IsSummaryMatch for the whole summary and colours
                                // only this Download box. The else branch sets black, so a red
                                // left by an earlier load clears once the values agree.
                                if (txtSumm4DownloadTaxableValue.Text != txtSumm4SavedTaxableValue.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm4DownloadTaxableValue.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm4DownloadTaxableValue.Foreground = Brushes.Black;

                                // Each head is compared on its own, so one load can leave some
                                // boxes red and others black. The Saved boxes' colours are never
                                // changed here.
                                if (txtSumm4DownloadCgst.Text != txtSumm4SavedCgst.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm4DownloadCgst.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm4DownloadCgst.Foreground = Brushes.Black;

                                if (txtSumm4DownloadSgst.Text != txtSumm4SavedSgst.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm4DownloadSgst.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm4DownloadSgst.Foreground = Brushes.Black;

                                if (txtSumm4DownloadIgst.Text != txtSumm4SavedIgst.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm4DownloadIgst.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm4DownloadIgst.Foreground = Brushes.Black;

                                if (txtSumm4DownloadCess.Text != txtSumm4SavedCess.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm4DownloadCess.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm4DownloadCess.Foreground = Brushes.Black;
                            }

                            // Table 5 has a single downloaded figure and a single comparison. A
                            // difference in it alone is enough to make the summary report a
                            // mismatch.
                            var Table5 = gstr9DownloadData.Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.FirstOrDefault();
                            if (Table5 != null)
                            {
                                txtSumm5DownloadTaxableValue.Text = Math.Round(Table5?.TurnoverTaxNotPaidTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");

                                // The comparison reads txtSumm5SavedTaxableValue as it stands,
                                // including text left from an earlier call if the saved row had no
                                // Table 5 entry.
                                if (txtSumm5DownloadTaxableValue.Text != txtSumm5SavedTaxableValue.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm5DownloadTaxableValue.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm5DownloadTaxableValue.Foreground = Brushes.Black;
                            }

                            // The four ITC-availed heads are filled first and then compared, so
                            // every box holds its new text before any colour is chosen.
                            var Table6 = gstr9DownloadData.Table6_DetailsOfItcAvailedDuringFY?.FirstOrDefault();
                            if (Table6 != null)
                            {
                                txtSumm6DownloadCgst.Text = Math.Round(Table6?.TotalItcAvailedCgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                                txtSumm6DownloadSgst.Text = Math.Round(Table6?.TotalItcAvailedSgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                                txtSumm6DownloadIgst.Text = Math.Round(Table6?.TotalItcAvailedIgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                                txtSumm6DownloadCess.Text = Math.Round(Table6?.TotalItcAvailedCess ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");

                                // The heads are checked in order: CGST, SGST, IGST, cess. The
                                // order does not affect the result, because IsSummaryMatch only
                                // ever changes from true to false.
                                if (txtSumm6DownloadCgst.Text != txtSumm6SavedCgst.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm6DownloadCgst.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm6DownloadCgst.Foreground = Brushes.Black;

                                if (txtSumm6DownloadSgst.Text != txtSumm6SavedSgst.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm6DownloadSgst.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm6DownloadSgst.Foreground = Brushes.Black;

                                if (txtSumm6DownloadIgst.Text != txtSumm6SavedIgst.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm6DownloadIgst.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm6DownloadIgst.Foreground = Brushes.Black;

                                if (txtSumm6DownloadCess.Text != txtSumm6SavedCess.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm6DownloadCess.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm6DownloadCess.Foreground = Brushes.Black;
                            }

                            // Table 7 mirrors the Table 6 step: fill the four reversed-ITC heads
                            // from the first row, then compare each with its Saved box.
                            var Table7 = gstr9DownloadData.Table7_DetailsOfItcReversedAndIneligibleItc?.FirstOrDefault();
                            if (Table7 != null)
                            {
                                txtSumm7DownloadCgst.Text = Math.Round(Table7?.TotalItcReversedCgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                                txtSumm7DownloadSgst.Text = Math.Round(Table7?.TotalItcReversedSgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                                txtSumm7DownloadIgst.Text = Math.Round(Table7?.TotalItcReversedIgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                                txtSumm7DownloadCess.Text = Math.Round(Table7?.TotalItcReversedCess ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");

                                // A mismatch in any single reversed-ITC head is enough to turn the
                                // summary flag false, even if the other three agree.
                                if (txtSumm7DownloadCgst.Text != txtSumm7SavedCgst.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm7DownloadCgst.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm7DownloadCgst.Foreground = Brushes.Black;

                                if (txtSumm7DownloadSgst.Text != txtSumm7SavedSgst.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm7DownloadSgst.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm7DownloadSgst.Foreground = Brushes.Black;

                                if (txtSumm7DownloadIgst.Text != txtSumm7SavedIgst.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm7DownloadIgst.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm7DownloadIgst.Foreground = Brushes.Black;

                                if (txtSumm7DownloadCess.Text != txtSumm7SavedCess.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm7DownloadCess.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm7DownloadCess.Foreground = Brushes.Black;
                            }

                            // Table 8 copies the four stored DifferenceABC values and compares
                            // them. Equal stored values always give equal text.
                            var Table8 = gstr9DownloadData.Table8_OtherItcRelatedInfo?.FirstOrDefault();
                            if (Table8 != null)
                            {
                                txtSumm8DownloadCgst.Text = Math.Round(Table8?.DifferenceABCCgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                                txtSumm8DownloadSgst.Text = Math.Round(Table8?.DifferenceABCSgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                                txtSumm8DownloadIgst.Text = Math.Round(Table8?.DifferenceABCIgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                                txtSumm8DownloadCess.Text = Math.Round(Table8?.DifferenceABCCess ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");

                                // These comparisons check the DifferenceABC fields only; the other
                                // Table 8 fields do not take part.
                                if (txtSumm8DownloadCgst.Text != txtSumm8SavedCgst.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm8DownloadCgst.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm8DownloadCgst.Foreground = Brushes.Black;

                                if (txtSumm8DownloadSgst.Text != txtSumm8SavedSgst.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm8DownloadSgst.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm8DownloadSgst.Foreground = Brushes.Black;

                                if (txtSumm8DownloadIgst.Text != txtSumm8SavedIgst.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm8DownloadIgst.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm8DownloadIgst.Foreground = Brushes.Black;

                                if (txtSumm8DownloadCess.Text != txtSumm8SavedCess.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm8DownloadCess.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm8DownloadCess.Foreground = Brushes.Black;
                            }

                            // Table 9 is rebuilt as the same three totals as on the saved side,
                            // from the first downloaded row.
                            var Table9 = gstr9DownloadData.Table9_DetailsOfTaxPaid?.FirstOrDefault();
                            if (Table9 != null)
                            {
                                // Computed with the same eight terms and the same round-then-add
                                // order as the saved payable total, so equal components always
                                // give equal text.
                                txtSumm9DownloadTaxPayable.Text = (
                                            Math.Round(Table9?.IgstTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table9?.CgstTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table9?.SgstTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table9?.CessTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table9?.InterestPayable ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table9?.LateFeesPayable ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table9?.PenaltyPayable ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table9?.OtherPayable ?? 0, 2, MidpointRounding.AwayFromZero))
                                            .ToString("N2");

                                // The cash total mirrors the saved one term for term. Adding or
                                // removing a term on one side alone would make every load
                                // disagree.
                                txtSumm9DownloadTaxPaidByCash.Text = (
                                            Math.Round(Table9?.IgstTaxPaidByCash ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table9?.CgstTaxPaidByCash ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table9?.SgstTaxPaidByCash ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table9?.CessTaxPaidByCash ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table9?.InterestPaidByCash ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table9?.LateFeesPaidByCash ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table9?.PenaltyPaidByCash ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table9?.OtherPaidByCash ?? 0, 2, MidpointRounding.AwayFromZero))
                                            .ToString("N2");

                                // The ITC total uses the same eight cross-head fields as the saved
                                // total, in the same order.
                                txtSumm9DownloadTaxPaidByITC.Text = (
                                            Math.Round(Table9?.IgstTaxPaidByItcCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table9?.IgstTaxPaidByItcSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table9?.IgstTaxPaidByItcIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table9?.CgstTaxPaidByItcCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table9?.CgstTaxPaidByItcIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table9?.SgstTaxPaidByItcSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table9?.SgstTaxPaidByItcIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table9?.CessTaxPaidByItcCess ?? 0, 2, MidpointRounding.AwayFromZero))
                                            .ToString("N2");

                                // Table 9 is compared on its three totals only. Differences
                                // between components that cancel in a total, such as IGST higher
                                // by 5 and CGST lower by 5, give equal text and are not flagged.
                                if (txtSumm9DownloadTaxPayable.Text != txtSumm9SavedTaxPayable.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm9DownloadTaxPayable.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm9DownloadTaxPayable.Foreground = Brushes.Black;

                                if (txtSumm9DownloadTaxPaidByCash.Text != txtSumm9SavedTaxPaidByCash.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm9DownloadTaxPaidByCash.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm9DownloadTaxPaidByCash.Foreground = Brushes.Black;

                                if (txtSumm9DownloadTaxPaidByITC.Text != txtSumm9SavedTaxPaidByITC.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm9DownloadTaxPaidByITC.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm9DownloadTaxPaidByITC.Foreground = Brushes.Black;
                            }

                            // Table 10 is rebuilt with the same debit, credit, reversal and
                            // availed formula as the saved side before its five boxes are
                            // compared.
                            var Table10 = gstr9DownloadData.Table10_PrevYearTranDeclaredInCurrentFY?.FirstOrDefault();
                            if (Table10 != null)
                            {
                                // Taxable value is again debit-note amendments minus credit-note
                                // amendments, so a negative result on both sides, for example
                                // -300.00, still matches.
                                txtSumm10DownloadTaxableValue.Text = (
                                             Math.Round(Table10?.DebitNoteAmendmentTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero) -
                                             Math.Round(Table10?.CreditNoteAmendmentTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero))
                                             .ToString("N2");

                                // Same left-to-right evaluation as the saved CGST: 500 - 200 + 30
                                // + 20 gives 350.00 on both sides when the stored parts are equal.
                                txtSumm10DownloadCgst.Text = (
                                            Math.Round(Table10?.DebitNoteAmendmentCgst ?? 0, 2, MidpointRounding.AwayFromZero) -
                                            Math.Round(Table10?.CreditNoteAmendmentCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table10?.ItcReversalCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table10?.ItcAvailedCgst ?? 0, 2, MidpointRounding.AwayFromZero))
                                            .ToString("N2");

                                txtSumm10DownloadSgst.Text = (
                                            Math.Round(Table10?.DebitNoteAmendmentSgst ?? 0, 2, MidpointRounding.AwayFromZero) -
                                            Math.Round(Table10?.CreditNoteAmendmentSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table10?.ItcReversalSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table10?.ItcAvailedSgst ?? 0, 2, MidpointRounding.AwayFromZero))
                                            .ToString("N2");

                                txtSumm10DownloadIgst.Text = (
                                            Math.Round(Table10?.DebitNoteAmendmentIgst ?? 0, 2, MidpointRounding.AwayFromZero) -
                                            Math.Round(Table10?.CreditNoteAmendmentIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table10?.ItcReversalIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table10?.ItcAvailedIgst ?? 0, 2, MidpointRounding.AwayFromZero))
                                            .ToString("N2");

                                txtSumm10DownloadCess.Text = (
                                            Math.Round(Table10?.DebitNoteAmendmentCess ?? 0, 2, MidpointRounding.AwayFromZero) -
                                            Math.Round(Table10?.CreditNoteAmendmentCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table10?.ItcReversalCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table10?.ItcAvailedCess ?? 0, 2, MidpointRounding.AwayFromZero))
                                            .ToString("N2");

                                // The five Table 10 boxes are compared only after all five have
                                // been written, and each result sets only its own box's colour.
                                if (txtSumm10DownloadTaxableValue.Text != txtSumm10SavedTaxableValue.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm10DownloadTaxableValue.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm10DownloadTaxableValue.Foreground = Brushes.Black;

                                if (txtSumm10DownloadCgst.Text != txtSumm10SavedCgst.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm10DownloadCgst.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm10DownloadCgst.Foreground = Brushes.Black;

                                if (txtSumm10DownloadSgst.Text != txtSumm10SavedSgst.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm10DownloadSgst.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm10DownloadSgst.Foreground = Brushes.Black;

                                if (txtSumm10DownloadIgst.Text != txtSumm10SavedIgst.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm10DownloadIgst.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm10DownloadIgst.Foreground = Brushes.Black;

                                if (txtSumm10DownloadCess.Text != txtSumm10SavedCess.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm10DownloadCess.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm10DownloadCess.Foreground = Brushes.Black;
                            }

                            // Table 14 is rebuilt as the payable and paid totals from the first
                            // downloaded row.
                            var Table14 = gstr9DownloadData.Table14_DifferentialTaxPaid?.FirstOrDefault();
                            if (Table14 != null)
                            {
                                // This box receives the sum of the five payable amounts, tax heads
                                // plus interest, matching the saved expression term for term.
                                txtSumm14DownloadTaxableValue.Text = (
                                            Math.Round(Table14?.IgstTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table14?.CgstTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table14?.SgstTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table14?.CessTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table14?.InterestPayable ?? 0, 2, MidpointRounding.AwayFromZero))
                                            .ToString("N2");

                                txtSumm14DownloadTaxPaid.Text = (
                                            Math.Round(Table14?.IgstTaxPaid ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table14?.CgstTaxPaid ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table14?.SgstTaxPaid ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table14?.CessTaxPaid ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table14?.InterestPaid ?? 0, 2, MidpointRounding.AwayFromZero))
                                            .ToString("N2");

                                // Both Table 14 totals are compared. Because only totals are
                                // checked, a shift of an amount from one head to another within a
                                // total is not flagged.
                                if (txtSumm14DownloadTaxableValue.Text != txtSumm14SavedTaxableValue.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm14DownloadTaxableValue.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm14DownloadTaxableValue.Foreground = Brushes.Black;

                                if (txtSumm14DownloadTaxPaid.Text != txtSumm14SavedTaxPaid.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm14DownloadTaxPaid.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm14DownloadTaxPaid.Foreground = Brushes.Black;
                            }

                            // Table 15 is rebuilt as the same seven totals as on the saved side:
                            // four refund totals of four parts each and three demand totals of
                            // seven parts each.
                            var Table15 = gstr9DownloadData.Table15_OtherInfoDemandsAndRefunds?.FirstOrDefault();
                            if (Table15 != null)
                            {
                                // The claimed refund total adds the four tax heads, each rounded
                                // first, in the same order as the saved total.
                                txtSumm15DownloadRfdClaimed.Text = (
                                             Math.Round(Table15?.RefundClaimedCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                             Math.Round(Table15?.RefundClaimedSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                             Math.Round(Table15?.RefundClaimedIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                             Math.Round(Table15?.RefundClaimedCess ?? 0, 2, MidpointRounding.AwayFromZero))
                                             .ToString("N2");

                                // This box is spelled txtSumm15DownloadRfdSactioned, and its
                                // comparison below uses that spelling.
                                txtSumm15DownloadRfdSactioned.Text = (
                                            Math.Round(Table15?.RefundSanctionedCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table15?.RefundSanctionedSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table15?.RefundSanctionedIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table15?.RefundSanctionedCess ?? 0, 2, MidpointRounding.AwayFromZero))
                                            .ToString("N2");

                                txtSumm15DownloadRfdRejected.Text = (
                                               Math.Round(Table15?.RefundRejectedCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                               Math.Round(Table15?.RefundRejectedSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                               Math.Round(Table15?.RefundRejectedIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                               Math.Round(Table15?.RefundRejectedCess ?? 0, 2, MidpointRounding.AwayFromZero))
                                               .ToString("N2");

                                txtSumm15DownloadRfdPending.Text = (
                                            Math.Round(Table15?.RefundPendingCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table15?.RefundPendingSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table15?.RefundPendingIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table15?.RefundPendingCess ?? 0, 2, MidpointRounding.AwayFromZero))
                                            .ToString("N2");


                                // The demand total again adds seven parts: four tax heads,
                                // interest, penalty and late fee.
                                txtSumm15DownloadDmdOfTax.Text = (
                                            Math.Round(Table15?.TaxDemandCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table15?.TaxDemandSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table15?.TaxDemandIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table15?.TaxDemandCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table15?.TaxDemandInterest ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table15?.TaxDemandPenalty ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table15?.TaxDemandLateFee ?? 0, 2, MidpointRounding.AwayFromZero))
                                            .ToString("N2");

                                txtSumm15DownloadDmdPaid.Text = (
                                            Math.Round(Table15?.TaxDemandPaidCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table15?.TaxDemandPaidSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table15?.TaxDemandPaidIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table15?.TaxDemandPaidCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table15?.TaxDemandPaidInterest ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table15?.TaxDemandPaidPenalty ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table15?.TaxDemandPaidLateFee ?? 0, 2, MidpointRounding.AwayFromZero))
                                            .ToString("N2");

                                txtSumm15DownloadDmdPending.Text = (
                                            Math.Round(Table15?.TaxDemandPendingCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table15?.TaxDemandPendingSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table15?.TaxDemandPendingIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table15?.TaxDemandPendingCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table15?.TaxDemandPendingInterest ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table15?.TaxDemandPendingPenalty ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table15?.TaxDemandPendingLateFee ?? 0, 2, MidpointRounding.AwayFromZero))
                                            .ToString("N2");

                                // All seven Table 15 totals are compared one by one. Any mismatch
                                // colours that box red and leaves the summary flag false for the
                                // rest of the call.
                                if (txtSumm15DownloadRfdClaimed.Text != txtSumm15SavedRfdClaimed.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm15DownloadRfdClaimed.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm15DownloadRfdClaimed.Foreground = Brushes.Black;

                                // The sanctioned comparison pairs the two boxes with the Sactioned
                                // spelling on both sides.
                                if (txtSumm15DownloadRfdSactioned.Text != txtSumm15SavedRfdSactioned.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm15DownloadRfdSactioned.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm15DownloadRfdSactioned.Foreground = Brushes.Black;

                                if (txtSumm15DownloadRfdRejected.Text != txtSumm15SavedRfdRejected.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm15DownloadRfdRejected.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm15DownloadRfdRejected.Foreground = Brushes.Black;

                                if (txtSumm15DownloadRfdPending.Text != txtSumm15SavedRfdPending.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm15DownloadRfdPending.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm15DownloadRfdPending.Foreground = Brushes.Black;

                                // Demand totals are compared the same way as refund totals. Each
                                // compares one total, not its seven parts.
                                if (txtSumm15DownloadDmdOfTax.Text != txtSumm15SavedDmdOfTax.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm15DownloadDmdOfTax.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm15DownloadDmdOfTax.Foreground = Brushes.Black;

                                if (txtSumm15DownloadDmdPaid.Text != txtSumm15SavedDmdPaid.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm15DownloadDmdPaid.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm15DownloadDmdPaid.Foreground = Brushes.Black;

                                if (txtSumm15DownloadDmdPending.Text != txtSumm15SavedDmdPending.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm15DownloadDmdPending.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm15DownloadDmdPending.Foreground = Brushes.Black;
                            }

                            // Table 16 is rebuilt with three sources in the taxable value and two
                            // in each tax head, as on the saved side.
                            var Table16 = gstr9DownloadData.Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc?.FirstOrDefault();
                            if (Table16 != null)
                            {
                                // Composition, deemed and goods-sent taxable values are added
                                // here. For example, 100.00 + 40.00 + 10.00 shows as 150.00.
                                txtSumm16DownloadTaxableValue.Text = (
                                             Math.Round(Table16?.CompositionSupplyTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero) +
                                             Math.Round(Table16?.DeemedSupplyTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero) +
                                             Math.Round(Table16?.GoodsSentNotReturnedTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero))
                                             .ToString("N2");

                                // CGST again adds only deemed-supply and goods-sent parts, so any
                                // composition amount affects the taxable-value comparison but not
                                // the tax-head comparisons.
                                txtSumm16DownloadCgst.Text = (
                                            Math.Round(Table16?.DeemedSupplyCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                            Math.Round(Table16?.GoodsSentNotReturnedCgst ?? 0, 2, MidpointRounding.AwayFromZero))
                                            .ToString("N2");

                                txtSumm16DownloadSgst.Text = (
                                             Math.Round(Table16?.DeemedSupplySgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                             Math.Round(Table16?.GoodsSentNotReturnedSgst ?? 0, 2, MidpointRounding.AwayFromZero))
                                             .ToString("N2");

                                txtSumm16DownloadIgst.Text = (
                                             Math.Round(Table16?.DeemedSupplyIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                             Math.Round(Table16?.GoodsSentNotReturnedIgst ?? 0, 2, MidpointRounding.AwayFromZero))
                                             .ToString("N2");

                                txtSumm16DownloadCess.Text = (
                                             Math.Round(Table16?.DeemedSupplyCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                                             Math.Round(Table16?.GoodsSentNotReturnedCess ?? 0, 2, MidpointRounding.AwayFromZero))
                                             .ToString("N2");

                                // The five Table 16 boxes are compared independently, each against
                                // the Saved box with the same suffix.
                                if (txtSumm16DownloadTaxableValue.Text != txtSumm16SavedTaxableValue.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm16DownloadTaxableValue.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm16DownloadTaxableValue.Foreground = Brushes.Black;

                                if (txtSumm16DownloadCgst.Text != txtSumm16SavedCgst.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm16DownloadCgst.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm16DownloadCgst.Foreground = Brushes.Black;

                                if (txtSumm16DownloadSgst.Text != txtSumm16SavedSgst.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm16DownloadSgst.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm16DownloadSgst.Foreground = Brushes.Black;

                                if (txtSumm16DownloadIgst.Text != txtSumm16SavedIgst.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm16DownloadIgst.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm16DownloadIgst.Foreground = Brushes.Black;

                                if (txtSumm16DownloadCess.Text != txtSumm16SavedCess.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm16DownloadCess.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm16DownloadCess.Foreground = Brushes.Black;
                            }

                            // The same null-or-empty guard as on the saved side. When the
                            // downloaded list is null or empty, nothing for Table 17 is written,
                            // compared or coloured.
                            if (gstr9DownloadData?.Table17_HsnOutSupplySummary?.Count() > 0)
                            {
                                // Plain-digit count, so 12 rows show as 12 with no grouping or
                                // decimals, in the same form as the saved count.
                                txtSumm17DownloadNoOfRecords.Text = gstr9DownloadData?.Table17_HsnOutSupplySummary?.Count().ToString();
                                // The downloaded rows are added first and rounded once, as on the
                                // saved side, so the same set of rows always gives the same text.
                                txtSumm17DownloadTaxableValue.Text = Math.Round(gstr9DownloadData?.Table17_HsnOutSupplySummary?.Sum(x => x.TaxableValue) ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                                txtSumm17DownloadCgst.Text = Math.Round(gstr9DownloadData?.Table17_HsnOutSupplySummary?.Sum(x => x.Cgst) ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                                txtSumm17DownloadSgst.Text = Math.Round(gstr9DownloadData?.Table17_HsnOutSupplySummary?.Sum(x => x.Sgst) ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                                txtSumm17DownloadIgst.Text = Math.Round(gstr9DownloadData?.Table17_HsnOutSupplySummary?.Sum(x => x.Igst) ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                                txtSumm17DownloadCess.Text = Math.Round(gstr9DownloadData?.Table17_HsnOutSupplySummary?.Sum(x => x.Cess) ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");

                                // Counts are compared as strings. If the saved list was null or
                                // empty, the Saved count box keeps its earlier text, and the
                                // downloaded count is flagged unless it equals that text.
                                if (txtSumm17DownloadNoOfRecords.Text != txtSumm17SavedNoOfRecords.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm17DownloadNoOfRecords.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm17DownloadNoOfRecords.Foreground = Brushes.Black;

                                // Totals are checked separately from the count, so two lists with
                                // different numbers of rows but equal totals show only the count
                                // in red.
                                if (txtSumm17DownloadTaxableValue.Text != txtSumm17SavedTaxableValue.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm17DownloadTaxableValue.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm17DownloadTaxableValue.Foreground = Brushes.Black;

                                if (txtSumm17DownloadCgst.Text != txtSumm17SavedCgst.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm17DownloadCgst.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm17DownloadCgst.Foreground = Brushes.Black;

                                if (txtSumm17DownloadSgst.Text != txtSumm17SavedSgst.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm17DownloadSgst.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm17DownloadSgst.Foreground = Brushes.Black;

                                if (txtSumm17DownloadIgst.Text != txtSumm17SavedIgst.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm17DownloadIgst.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm17DownloadIgst.Foreground = Brushes.Black;

                                if (txtSumm17DownloadCess.Text != txtSumm17SavedCess.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm17DownloadCess.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm17DownloadCess.Foreground = Brushes.Black;
                            }

                            // Table 18 repeats the Table 17 steps for its list: guard, count,
                            // totals rounded once, then six comparisons.
                            if (gstr9DownloadData?.Table18_HsnInSupplySummary?.Count() > 0)
                            {
                                // As with Table 17, the count text has no "N2" formatting and is
                                // compared as digits.
                                txtSumm18DownloadNoOfRecords.Text = gstr9DownloadData?.Table18_HsnInSupplySummary?.Count().ToString();
                                txtSumm18DownloadTaxableValue.Text = Math.Round(gstr9DownloadData?.Table18_HsnInSupplySummary?.Sum(x => x.TaxableValue) ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                                txtSumm18DownloadCgst.Text = Math.Round(gstr9DownloadData?.Table18_HsnInSupplySummary?.Sum(x => x.Cgst) ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                                txtSumm18DownloadSgst.Text = Math.Round(gstr9DownloadData?.Table18_HsnInSupplySummary?.Sum(x => x.Sgst) ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                                txtSumm18DownloadIgst.Text = Math.Round(gstr9DownloadData?.Table18_HsnInSupplySummary?.Sum(x => x.Igst) ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                                txtSumm18DownloadCess.Text = Math.Round(gstr9DownloadData?.Table18_HsnInSupplySummary?.Sum(x => x.Cess) ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");

                                // A differing Table 18 row count alone is enough to mark the
                                // summary as not matching.
                                if (txtSumm18DownloadNoOfRecords.Text != txtSumm18SavedNoOfRecords.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm18DownloadNoOfRecords.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm18DownloadNoOfRecords.Foreground = Brushes.Black;

                                // Each Table 18 total is compared independently of the count and
                                // of the other totals.
                                if (txtSumm18DownloadTaxableValue.Text != txtSumm18SavedTaxableValue.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm18DownloadTaxableValue.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm18DownloadTaxableValue.Foreground = Brushes.Black;

                                if (txtSumm18DownloadCgst.Text != txtSumm18SavedCgst.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm18DownloadCgst.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm18DownloadCgst.Foreground = Brushes.Black;

                                if (txtSumm18DownloadSgst.Text != txtSumm18SavedSgst.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm18DownloadSgst.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm18DownloadSgst.Foreground = Brushes.Black;

                                if (txtSumm18DownloadIgst.Text != txtSumm18SavedIgst.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm18DownloadIgst.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm18DownloadIgst.Foreground = Brushes.Black;

                                // This is the last comparison. After it, IsSummaryMatch is true
                                // only if no comparison that ran found a difference.
                                if (txtSumm18DownloadCess.Text != txtSumm18SavedCess.Text)
                                {
                                    IsSummaryMatch = false;
                                    txtSumm18DownloadCess.Foreground = Brushes.Red;
                                }
                                else
                                    txtSumm18DownloadCess.Foreground = Brushes.Black;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception and ProgressPanel are passed to Logger.DBError. Nothing is
                // rethrown, so callers of this async void method never see the failure.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
