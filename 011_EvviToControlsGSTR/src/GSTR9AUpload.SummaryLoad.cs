/*
 * Reads two stored GSTR-9A records for the current taxpayer and filing period, one marked "Saved
 * Data" and one marked "Download Data", and shows their summary figures side by side in two
 * columns of text boxes. LoadSummary queries the database, blanks every summary box, then walks
 * tables 6, 7, 8, 9, 10, 14, 15 and 16 of each record, rounding amounts to two decimals and
 * writing them as text. Some boxes show a single field, others a sum or a debit-minus-credit net
 * of several fields. Both records go through matching code, so changing a formula in one column
 * leaves the two columns out of step unless the matching line in the other block changes too. It
 * reads TaxPayerID, FilingPeriod and DatabaseContext from the control and keeps no state of its
 * own between calls.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls.Common;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9AUpload.xaml
    /// </summary>
    public partial class GSTR9AUpload : ApiUCBase
    {
        /// <summary>
        /// Declared async void, so a caller gets no task back and cannot await the load or observe
        /// its exceptions. An exception escaping an async void method is rethrown on the
        /// synchronization context, so the catch at the end is what keeps a failed load from
        /// reaching the dispatcher. The method returns to its caller at the first await and
        /// finishes later. The boxes are written after the awaits, which works because await
        /// resumes on the captured context, the UI thread when the call comes from it. Two quick
        /// calls run as independent loads, and whichever finishes last leaves its figures.
        /// </summary>
        internal async void LoadSummary()
        {
            // The try covers the queries as well as the filling, so a failed query and a failed
            // conversion both end in the same catch.
            try
            {
                // With no context the method leaves before the clearing step, so the boxes keep
                // whatever text they already show rather than going blank.
                if (DatabaseContext == null) return;
                // Matches ClientId against TaxPayerID, FilingPeriod against FilingPeriod, and
                // ViewMode against the literal "Saved Data". The literal must match the stored
                // value under the database's comparison rules, or nothing is found and the Saved
                // column stays blank. FirstOrDefaultAsync yields null when no row matches, and the
                // null check further down handles that case.
                var gstr9ASavedData = await DatabaseContext.dbGstr9a.Where(x => x.ClientId == TaxPayerID &&
                                                x.ViewMode == "Saved Data" &&
                                                x.FilingPeriod == FilingPeriod).FirstOrDefaultAsync();
                // Same filter with ViewMode "Download Data". This query starts only after the
                // first one has finished, because each is awaited in turn. An Entity Framework
                // context does not allow two operations on it at once, so starting both queries
                // together on the same DatabaseContext would throw.
                var gstr9ADownloadData = await DatabaseContext.dbGstr9a.Where(x => x.ClientId == TaxPayerID &&
                                                x.ViewMode == "Download Data" &&
                                                x.FilingPeriod == FilingPeriod).FirstOrDefaultAsync();

                // Every box is cleared first, so a table with no record stays blank instead of
                // keeping figures from an earlier load, for example one made under a different
                // taxpayer or period.
                txtSumm6SavedTurnover.Text = txtSumm6SavedCgst.Text = txtSumm6SavedSgst.Text =
                    txtSumm7SavedTaxableValue.Text = txtSumm7SavedCgst.Text = txtSumm7SavedSgst.Text = txtSumm7SavedIgst.Text = txtSumm7SavedCess.Text =
                    txtSumm8SavedTaxableValue.Text = txtSumm8SavedCgst.Text = txtSumm8SavedSgst.Text = txtSumm8SavedIgst.Text = txtSumm8SavedCess.Text =
                    txtSumm9SavedTaxPayable.Text = txtSumm9SavedPaid.Text =
                    txtSumm10SavedTurnover.Text = txtSumm10SavedCgst.Text = txtSumm10SavedSgst.Text = txtSumm10SavedIgst.Text = txtSumm10SavedCess.Text =
                    txtSumm14SavedTaxPayable.Text = txtSumm14SavedTaxPaid.Text =
                    txtSumm15SavedRfdClaimed.Text = txtSumm15SavedRfdSactioned.Text = txtSumm15SavedRfdRejected.Text = txtSumm15SavedRfdPending.Text =
                    txtSumm15SavedDmdOfTax.Text = txtSumm15SavedDmdPaid.Text = txtSumm15SavedDmdPending.Text =
                    txtSumm16SavedTotalCreditReversed.Text = txtSumm16SavedTotalCreditAvailed.Text = string.Empty;
                // The Download column is blanked by its own chain. A box added to either column
                // needs to be listed in the matching chain, or it will keep stale text when its
                // table is absent. Each chain assigns right to left, so every Text in it ends up
                // as string.Empty.
                txtSumm6DownloadTurnover.Text = txtSumm6DownloadCgst.Text = txtSumm6DownloadSgst.Text =
                    txtSumm7DownloadTaxableValue.Text = txtSumm7DownloadCgst.Text = txtSumm7DownloadSgst.Text = txtSumm7DownloadIgst.Text = txtSumm7DownloadCess.Text =
                    txtSumm8DownloadTaxableValue.Text = txtSumm8DownloadCgst.Text = txtSumm8DownloadSgst.Text = txtSumm8DownloadIgst.Text = txtSumm8DownloadCess.Text =
                    txtSumm9DownloadTaxPayable.Text = txtSumm9DownloadPaid.Text =
                    txtSumm10DownloadTurnover.Text = txtSumm10DownloadCgst.Text = txtSumm10DownloadSgst.Text = txtSumm10DownloadIgst.Text = txtSumm10DownloadCess.Text =
                    txtSumm14DownloadTaxPayable.Text = txtSumm14DownloadTaxPaid.Text =
                    txtSumm15DownloadRfdClaimed.Text = txtSumm15DownloadRfdSactioned.Text = txtSumm15DownloadRfdRejected.Text = txtSumm15DownloadRfdPending.Text =
                    txtSumm15DownloadDmdOfTax.Text = txtSumm15DownloadDmdPaid.Text = txtSumm15DownloadDmdPending.Text =
                    txtSumm16DownloadTotalCreditReversed.Text = txtSumm16DownloadTotalCreditAvailed.Text = string.Empty;
                // The two records are independent: a missing Saved record leaves only the Saved
                // column blank, and the Download block below still runs.
                if (gstr9ASavedData != null)
                {
                    // Only the first row of each table collection is used; any further rows are
                    // ignored. A null collection and an empty collection both yield null here, and
                    // in either case that table's boxes are left blank.
                    Gstr9A.Table6DetailsOfTaxableOutwordSupplies savedData6 = gstr9ASavedData.Table6_DetailsOfTaxableOutwordSupplies?.FirstOrDefault();
                    if (savedData6 != null)
                    {
                        // Each figure is rounded half away from zero to two places and then
                        // formatted with "N2", which uses the current culture's group and decimal
                        // separators. For example, 12.125 rounds to 12.13 (banker's rounding would
                        // give 12.12), -12.125 becomes -12.13, and 1234567.5 shows as
                        // "1,234,567.50" under en-US. Inside this block savedData6 is known to be
                        // non-null, so the ?. never short-circuits, and ?? 0 only turns a property
                        // with no value into zero, shown as "0.00".
                        txtSumm6SavedTurnover.Text = Math.Round(savedData6?.TotalTurnover ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        txtSumm6SavedCgst.Text = Math.Round(savedData6?.TotalCgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        txtSumm6SavedSgst.Text = Math.Round(savedData6?.TotalSgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                    }
                    // The table 7 boxes, like those of table 6, copy one field each with no sums
                    // or nets.
                    Gstr9A.Table7DetailsOfInwardSuppliesTaxWithReverseCharge savedData7 = gstr9ASavedData.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge?.FirstOrDefault();
                    if (savedData7 != null)
                    {
                        txtSumm7SavedTaxableValue.Text = Math.Round(savedData7?.TotalTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        txtSumm7SavedCgst.Text = Math.Round(savedData7?.TotalCgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        txtSumm7SavedSgst.Text = Math.Round(savedData7?.TotalSgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        txtSumm7SavedIgst.Text = Math.Round(savedData7?.TotalIgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        txtSumm7SavedCess.Text = Math.Round(savedData7?.TotalCess ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                    }
                    Gstr9A.Table8DetailsOfInwardSuppliesTax savedData8 = gstr9ASavedData.Table8_DetailsOfInwardSupplies?.FirstOrDefault();
                    if (savedData8 != null)
                    {
                        // Taxable value, IGST and cess add the B2b and Impg fields and then round
                        // once, while CGST and SGST come from B2b alone. For instance,
                        // B2bTaxableValue 1000.004 and ImpgTaxableValue 200.003 add to 1200.007,
                        // which shows as "1,200.01".
                        txtSumm8SavedTaxableValue.Text = Math.Round((savedData8?.B2bTaxableValue ?? 0) + (savedData8?.ImpgTaxableValue ?? 0), 2, MidpointRounding.AwayFromZero).ToString("N2");
                        txtSumm8SavedCgst.Text = Math.Round(savedData8?.B2bCgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        txtSumm8SavedSgst.Text = Math.Round(savedData8?.B2bSgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        // Here the sum is rounded once, so 0.125 plus 0.125 gives 0.25. The tables
                        // below round each part first, where the same two parts give 0.26.
                        txtSumm8SavedIgst.Text = Math.Round((savedData8?.B2bIgst ?? 0) + (savedData8?.ImpgIgst ?? 0), 2, MidpointRounding.AwayFromZero).ToString("N2");
                        txtSumm8SavedCess.Text = Math.Round((savedData8?.B2bCess ?? 0) + (savedData8?.ImpgCess ?? 0), 2, MidpointRounding.AwayFromZero).ToString("N2");
                    }
                    Gstr9A.Table9DetailsOfTaxesPaid savedData9 = gstr9ASavedData.Table9_DetailsOfTaxesPaid?.FirstOrDefault();
                    if (savedData9 != null)
                    {
                        // Tables 9, 10, 14, 15 and 16 round every component to two places before
                        // adding, so the shown total can differ from rounding the raw sum. Two
                        // components of 0.125 each become 0.13 + 0.13 = 0.26, while rounding their
                        // sum of 0.25 would give 0.25. The payable total adds seven parts: IGST,
                        // CGST, SGST, cess, interest, late fee and penalty.
                        txtSumm9SavedTaxPayable.Text = (Math.Round(savedData9?.IgstPayable ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                        Math.Round(savedData9?.CgstPayable ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(savedData9?.SgstPayable ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                        Math.Round(savedData9?.CessPayable ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(savedData9?.InterestPayable ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                        Math.Round(savedData9?.LateFeePayable ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(savedData9?.PenaltyPayable ?? 0, 2, MidpointRounding.AwayFromZero)
                                                        ).ToString("N2");
                        // Paid adds the same seven parts from the Paid fields, so the payable and
                        // paid boxes line up part for part. A box showing "0.00" may mean that
                        // every part was zero or that none had a value.
                        txtSumm9SavedPaid.Text = (Math.Round(savedData9?.IgstPaid ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                  Math.Round(savedData9?.CgstPaid ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(savedData9?.SgstPaid ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                  Math.Round(savedData9?.CessPaid ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(savedData9?.InterestPaid ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                  Math.Round(savedData9?.LateFeePaid ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(savedData9?.PenaltyPaid ?? 0, 2, MidpointRounding.AwayFromZero)
                                                  ).ToString("N2");
                    }
                    Gstr9A.Table10PrevYearTranDeclaredInCurrentFY savedData10 = gstr9ASavedData.Table10_PrevYearTranDeclaredInCurrentFY?.FirstOrDefault();
                    if (savedData10 != null)
                    {
                        // Table 10 nets amendments: both debit-note amounts are added and both
                        // credit-note amounts subtracted, so the result can fall below zero. With
                        // a TxOs debit of 100, a B2b debit of 50, a TxOs credit of 30 and a B2b
                        // credit of 20, the box shows 100 + 50 − 30 − 20 = "100.00". With only a
                        // B2b credit of 25.5 it shows "-25.50" under en-US.
                        txtSumm10SavedTurnover.Text = (Math.Round(savedData10?.TxOsDebitNoteAmendmentTurnover ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(savedData10?.B2bDebitNoteAmendmentTurnover ?? 0, 2, MidpointRounding.AwayFromZero)
                                                    - Math.Round(savedData10?.TxOsCreditNoteAmendmentTurnover ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(savedData10?.B2bCreditNoteAmendmentTurnover ?? 0, 2, MidpointRounding.AwayFromZero)
                                                    ).ToString("N2");
                        // CGST and SGST use the same four-term net as turnover, with TxOs and B2b
                        // amounts on both the debit and the credit side.
                        txtSumm10SavedCgst.Text = (Math.Round(savedData10?.TxOsDebitNoteAmendmentCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(savedData10?.B2bDebitNoteAmendmentCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                    - Math.Round(savedData10?.TxOsCreditNoteAmendmentCgst ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(savedData10?.B2bCreditNoteAmendmentCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                    ).ToString("N2");
                        txtSumm10SavedSgst.Text = (Math.Round(savedData10?.TxOsDebitNoteAmendmentSgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(savedData10?.B2bDebitNoteAmendmentSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                    - Math.Round(savedData10?.TxOsCreditNoteAmendmentSgst ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(savedData10?.B2bCreditNoteAmendmentSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                    ).ToString("N2");
                        // IGST and cess are netted from the B2b debit and credit fields only, and
                        // no TxOs field is read for them. A TxOs amendment therefore moves
                        // turnover, CGST and SGST but leaves these two boxes unchanged.
                        txtSumm10SavedIgst.Text = (Math.Round(savedData10?.B2bDebitNoteAmendmentIgst ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(savedData10?.B2bCreditNoteAmendmentIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                    ).ToString("N2");
                        txtSumm10SavedCess.Text = (Math.Round(savedData10?.B2bDebitNoteAmendmentCess ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(savedData10?.B2bCreditNoteAmendmentCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                                ).ToString("N2");
                    }
                    Gstr9A.Table14DifferentialTaxPaid savedData14 = gstr9ASavedData.Table14_DifferentialTaxPaid?.FirstOrDefault();
                    if (savedData14 != null)
                    {
                        // Table 14 payable and paid each add five rounded parts: IGST, CGST, SGST,
                        // cess and interest. Unlike table 9, they have no late fee or penalty.
                        txtSumm14SavedTaxPayable.Text = (Math.Round(savedData14?.IgstTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(savedData14?.CgstTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                    Math.Round(savedData14?.SgstTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(savedData14?.CessTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                    Math.Round(savedData14?.InterestPayable ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");
                        txtSumm14SavedTaxPaid.Text = (Math.Round(savedData14?.IgstTaxPaid ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(savedData14?.CgstTaxPaid ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                    Math.Round(savedData14?.SgstTaxPaid ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(savedData14?.CessTaxPaid ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                    Math.Round(savedData14?.InterestPaid ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");
                    }
                    Gstr9A.Table15OtherInfoDemandsAndRefunds savedData15 = gstr9ASavedData.Table15_OtherInfoDemandsAndRefunds?.FirstOrDefault();
                    if (savedData15 != null)
                    {
                        // Each of the four refund boxes (claimed, sanctioned, rejected, pending)
                        // adds four rounded parts: CGST, SGST, IGST and cess. Each box is computed
                        // from its own fields alone, and none is derived from another.
                        txtSumm15SavedRfdClaimed.Text = (Math.Round(savedData15?.RefundClaimedCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(savedData15?.RefundClaimedSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                    Math.Round(savedData15?.RefundClaimedIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(savedData15?.RefundClaimedCess ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");
                        txtSumm15SavedRfdSactioned.Text = (Math.Round(savedData15?.RefundSanctionedCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(savedData15?.RefundSanctionedSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                    Math.Round(savedData15?.RefundSanctionedIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(savedData15?.RefundSanctionedCess ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");
                        txtSumm15SavedRfdRejected.Text = (Math.Round(savedData15?.RefundRejectedCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(savedData15?.RefundRejectedSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                    Math.Round(savedData15?.RefundRejectedIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(savedData15?.RefundRejectedCess ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");
                        txtSumm15SavedRfdPending.Text = (Math.Round(savedData15?.RefundPendingCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(savedData15?.RefundPendingSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                    Math.Round(savedData15?.RefundPendingIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(savedData15?.RefundPendingCess ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");
                        // The three demand boxes (demand, paid, pending) add seven rounded parts:
                        // CGST, SGST, IGST, cess, interest, penalty and late fee. Pending is read
                        // from its own fields rather than worked out as demand minus paid. With a
                        // demand of 500.00 and 200.00 paid, the pending box shows whatever the
                        // pending fields hold, not necessarily 300.00.
                        txtSumm15SavedDmdOfTax.Text = (Math.Round(savedData15?.TaxDemandCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(savedData15?.TaxDemandSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                    Math.Round(savedData15?.TaxDemandIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(savedData15?.TaxDemandCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                    Math.Round(savedData15?.TaxDemandInterest ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(savedData15?.TaxDemandPenalty ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                    Math.Round(savedData15?.TaxDemandLateFee ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");
                        txtSumm15SavedDmdPaid.Text = (Math.Round(savedData15?.TaxDemandPaidCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(savedData15?.TaxDemandPaidSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                    Math.Round(savedData15?.TaxDemandPaidIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(savedData15?.TaxDemandPaidCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                    Math.Round(savedData15?.TaxDemandPaidInterest ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(savedData15?.TaxDemandPaidPenalty ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                    Math.Round(savedData15?.TaxDemandPaidLateFee ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");
                        txtSumm15SavedDmdPending.Text = (Math.Round(savedData15?.TaxDemandPendingCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(savedData15?.TaxDemandPendingSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                    Math.Round(savedData15?.TaxDemandPendingIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(savedData15?.TaxDemandPendingCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                    Math.Round(savedData15?.TaxDemandPendingInterest ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(savedData15?.TaxDemandPendingPenalty ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                    Math.Round(savedData15?.TaxDemandPendingLateFee ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");
                    }
                    Gstr9A.Table16DetailsOfCreditReversedOrAvailed savedData16 = gstr9ASavedData.Table16_DetailsOfCreditReversedOrAvailed?.FirstOrDefault();
                    if (savedData16 != null)
                    {
                        // Reversed and availed credits each add four rounded parts: CGST, SGST,
                        // IGST and cess. They are shown in separate boxes and not netted against
                        // each other.
                        txtSumm16SavedTotalCreditReversed.Text = (Math.Round(savedData16?.CreditReversedCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(savedData16?.CreditReversedSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                    Math.Round(savedData16?.CreditReversedIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(savedData16?.CreditReversedCess ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");
                        txtSumm16SavedTotalCreditAvailed.Text = (Math.Round(savedData16?.CreditAvailedCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(savedData16?.CreditAvailedSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                    Math.Round(savedData16?.CreditAvailedIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(savedData16?.CreditAvailedCess ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");
                    }
                }
                // Mirrors the Saved block line for line, reading the Download record into the
                // Download boxes with the same formulas, rounding and first-row rule. The two
                // columns stay comparable only while both blocks keep identical formulas.
                if (gstr9ADownloadData != null)
                {
                    // As with the Saved record, a null or empty table 6 collection skips these
                    // three boxes, which stay blank from the clearing step.
                    Gstr9A.Table6DetailsOfTaxableOutwordSupplies downloadData6 = gstr9ADownloadData.Table6_DetailsOfTaxableOutwordSupplies?.FirstOrDefault();
                    if (downloadData6 != null)
                    {
                        txtSumm6DownloadTurnover.Text = Math.Round(downloadData6?.TotalTurnover ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        txtSumm6DownloadCgst.Text = Math.Round(downloadData6?.TotalCgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        txtSumm6DownloadSgst.Text = Math.Round(downloadData6?.TotalSgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                    }
                    Gstr9A.Table7DetailsOfInwardSuppliesTaxWithReverseCharge downloadData7 = gstr9ADownloadData.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge?.FirstOrDefault();
                    if (downloadData7 != null)
                    {
                        // Single fields copied after rounding, exactly as for the Saved table 7
                        // boxes.
                        txtSumm7DownloadTaxableValue.Text = Math.Round(downloadData7?.TotalTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        txtSumm7DownloadCgst.Text = Math.Round(downloadData7?.TotalCgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        txtSumm7DownloadSgst.Text = Math.Round(downloadData7?.TotalSgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        txtSumm7DownloadIgst.Text = Math.Round(downloadData7?.TotalIgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        txtSumm7DownloadCess.Text = Math.Round(downloadData7?.TotalCess ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                    }
                    Gstr9A.Table8DetailsOfInwardSuppliesTax downloadData8 = gstr9ADownloadData.Table8_DetailsOfInwardSupplies?.FirstOrDefault();
                    if (downloadData8 != null)
                    {
                        // Same split as on the Saved side: B2b plus Impg for taxable value, IGST
                        // and cess, and B2b alone for CGST and SGST.
                        txtSumm8DownloadTaxableValue.Text = Math.Round((downloadData8?.B2bTaxableValue ?? 0) + (downloadData8?.ImpgTaxableValue ?? 0), 2, MidpointRounding.AwayFromZero).ToString("N2");
                        txtSumm8DownloadCgst.Text = Math.Round(downloadData8?.B2bCgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        txtSumm8DownloadSgst.Text = Math.Round(downloadData8?.B2bSgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        txtSumm8DownloadIgst.Text = Math.Round((downloadData8?.B2bIgst ?? 0) + (downloadData8?.ImpgIgst ?? 0), 2, MidpointRounding.AwayFromZero).ToString("N2");
                        txtSumm8DownloadCess.Text = Math.Round((downloadData8?.B2bCess ?? 0) + (downloadData8?.ImpgCess ?? 0), 2, MidpointRounding.AwayFromZero).ToString("N2");
                    }
                    Gstr9A.Table9DetailsOfTaxesPaid downloadData9 = gstr9ADownloadData.Table9_DetailsOfTaxesPaid?.FirstOrDefault();
                    if (downloadData9 != null)
                    {
                        // The same seven rounded parts as the Saved payable box, so any difference
                        // between the two columns comes from the data, not the formula.
                        txtSumm9DownloadTaxPayable.Text = (Math.Round(downloadData9?.IgstPayable ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                        Math.Round(downloadData9?.CgstPayable ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(downloadData9?.SgstPayable ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                        Math.Round(downloadData9?.CessPayable ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(downloadData9?.InterestPayable ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                        Math.Round(downloadData9?.LateFeePayable ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(downloadData9?.PenaltyPayable ?? 0, 2, MidpointRounding.AwayFromZero)
                                                        ).ToString("N2");
                        txtSumm9DownloadPaid.Text = (Math.Round(downloadData9?.IgstPaid ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                  Math.Round(downloadData9?.CgstPaid ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(downloadData9?.SgstPaid ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                  Math.Round(downloadData9?.CessPaid ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(downloadData9?.InterestPaid ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                  Math.Round(downloadData9?.LateFeePaid ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(downloadData9?.PenaltyPaid ?? 0, 2, MidpointRounding.AwayFromZero)
                                                  ).ToString("N2");
                    }
                    Gstr9A.Table10PrevYearTranDeclaredInCurrentFY downloadData10 = gstr9ADownloadData.Table10_PrevYearTranDeclaredInCurrentFY?.FirstOrDefault();
                    if (downloadData10 != null)
                    {
                        // Debit-note amendments minus credit-note amendments, as on the Saved
                        // side. A negative net shows with the culture's minus sign.
                        txtSumm10DownloadTurnover.Text = (Math.Round(downloadData10?.TxOsDebitNoteAmendmentTurnover ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(downloadData10?.B2bDebitNoteAmendmentTurnover ?? 0, 2, MidpointRounding.AwayFromZero)
                                                    - Math.Round(downloadData10?.TxOsCreditNoteAmendmentTurnover ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(downloadData10?.B2bCreditNoteAmendmentTurnover ?? 0, 2, MidpointRounding.AwayFromZero)
                                                    ).ToString("N2");
                        txtSumm10DownloadCgst.Text = (Math.Round(downloadData10?.TxOsDebitNoteAmendmentCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(downloadData10?.B2bDebitNoteAmendmentCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                    - Math.Round(downloadData10?.TxOsCreditNoteAmendmentCgst ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(downloadData10?.B2bCreditNoteAmendmentCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                    ).ToString("N2");
                        txtSumm10DownloadSgst.Text = (Math.Round(downloadData10?.TxOsDebitNoteAmendmentSgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(downloadData10?.B2bDebitNoteAmendmentSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                    - Math.Round(downloadData10?.TxOsCreditNoteAmendmentSgst ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(downloadData10?.B2bCreditNoteAmendmentSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                    ).ToString("N2");
                        // B2b fields only, matching the Saved IGST and cess boxes.
                        txtSumm10DownloadIgst.Text = (Math.Round(downloadData10?.B2bDebitNoteAmendmentIgst ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(downloadData10?.B2bCreditNoteAmendmentIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                    ).ToString("N2");
                        txtSumm10DownloadCess.Text = (Math.Round(downloadData10?.B2bDebitNoteAmendmentCess ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(downloadData10?.B2bCreditNoteAmendmentCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                                ).ToString("N2");
                    }
                    Gstr9A.Table14DifferentialTaxPaid downloadData14 = gstr9ADownloadData.Table14_DifferentialTaxPaid?.FirstOrDefault();
                    if (downloadData14 != null)
                    {
                        // Five parts, with interest included and late fee and penalty left out, as
                        // in the Saved column.
                        txtSumm14DownloadTaxPayable.Text = (Math.Round(downloadData14?.IgstTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(downloadData14?.CgstTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                    Math.Round(downloadData14?.SgstTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(downloadData14?.CessTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                    Math.Round(downloadData14?.InterestPayable ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");
                        txtSumm14DownloadTaxPaid.Text = (Math.Round(downloadData14?.IgstTaxPaid ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(downloadData14?.CgstTaxPaid ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                    Math.Round(downloadData14?.SgstTaxPaid ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(downloadData14?.CessTaxPaid ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                    Math.Round(downloadData14?.InterestPaid ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");
                    }
                    Gstr9A.Table15OtherInfoDemandsAndRefunds downloadData15 = gstr9ADownloadData.Table15_OtherInfoDemandsAndRefunds?.FirstOrDefault();
                    if (downloadData15 != null)
                    {
                        // Four-part refund totals, the same as in the Saved column.
                        txtSumm15DownloadRfdClaimed.Text = (Math.Round(downloadData15?.RefundClaimedCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(downloadData15?.RefundClaimedSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                    Math.Round(downloadData15?.RefundClaimedIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(downloadData15?.RefundClaimedCess ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");
                        txtSumm15DownloadRfdSactioned.Text = (Math.Round(downloadData15?.RefundSanctionedCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(downloadData15?.RefundSanctionedSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                    Math.Round(downloadData15?.RefundSanctionedIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(downloadData15?.RefundSanctionedCess ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");
                        txtSumm15DownloadRfdRejected.Text = (Math.Round(downloadData15?.RefundRejectedCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(downloadData15?.RefundRejectedSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                    Math.Round(downloadData15?.RefundRejectedIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(downloadData15?.RefundRejectedCess ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");
                        txtSumm15DownloadRfdPending.Text = (Math.Round(downloadData15?.RefundPendingCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(downloadData15?.RefundPendingSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                    Math.Round(downloadData15?.RefundPendingIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(downloadData15?.RefundPendingCess ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");
                        // Seven-part demand totals, with pending again taken from its own fields.
                        txtSumm15DownloadDmdOfTax.Text = (Math.Round(downloadData15?.TaxDemandCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(downloadData15?.TaxDemandSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                    Math.Round(downloadData15?.TaxDemandIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(downloadData15?.TaxDemandCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                    Math.Round(downloadData15?.TaxDemandInterest ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(downloadData15?.TaxDemandPenalty ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                    Math.Round(downloadData15?.TaxDemandLateFee ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");
                        txtSumm15DownloadDmdPaid.Text = (Math.Round(downloadData15?.TaxDemandPaidCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(downloadData15?.TaxDemandPaidSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                    Math.Round(downloadData15?.TaxDemandPaidIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(downloadData15?.TaxDemandPaidCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                    Math.Round(downloadData15?.TaxDemandPaidInterest ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(downloadData15?.TaxDemandPaidPenalty ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                    Math.Round(downloadData15?.TaxDemandPaidLateFee ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");
                        txtSumm15DownloadDmdPending.Text = (Math.Round(downloadData15?.TaxDemandPendingCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(downloadData15?.TaxDemandPendingSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                    Math.Round(downloadData15?.TaxDemandPendingIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(downloadData15?.TaxDemandPendingCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                    Math.Round(downloadData15?.TaxDemandPendingInterest ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(downloadData15?.TaxDemandPendingPenalty ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                    Math.Round(downloadData15?.TaxDemandPendingLateFee ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");
                    }
                    Gstr9A.Table16DetailsOfCreditReversedOrAvailed downloadData16 = gstr9ADownloadData.Table16_DetailsOfCreditReversedOrAvailed?.FirstOrDefault();
                    if (downloadData16 != null)
                    {
                        // These are the last boxes filled. Once they are written the load is
                        // complete, and no signal reaches the caller.
                        txtSumm16DownloadTotalCreditReversed.Text = (Math.Round(downloadData16?.CreditReversedCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(downloadData16?.CreditReversedSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                    Math.Round(downloadData16?.CreditReversedIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(downloadData16?.CreditReversedCess ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");
                        txtSumm16DownloadTotalCreditAvailed.Text = (Math.Round(downloadData16?.CreditAvailedCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(downloadData16?.CreditAvailedSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                    Math.Round(downloadData16?.CreditAvailedIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(downloadData16?.CreditAvailedCess ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception, including one from the database queries, is logged through
                // ProgressPanel and swallowed. Boxes filled before the failure keep their new text
                // and later ones stay blank; if a query fails, every box keeps its old text.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
