/*
 * Fills the GSTR9Upload summary panel from two Gstr9 records for the current TaxPayerID and
 * FilingPeriod: one stored with ViewMode "Saved Data" and one with "Download Data". It shows
 * totals for tables 4 to 10 and 14 to 18, each rounded to two places. The saved section writes its
 * boxes first. The downloaded section then compares each of its own figures with the text already
 * sitting in the matching saved box, so the two sections must keep that order. A mismatch turns
 * the downloaded box red and clears the shared IsSummaryMatch flag, and a match turns it black.
 * The method reads DatabaseContext and selectedTabIndex, writes only to the summary boxes and
 * IsSummaryMatch, and passes any exception to Logger.DBError with ProgressPanel.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Resources;
using EvviTo.Core;
using Syncfusion.Pdf;
using System.Timers;
using System.Security.Cryptography;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Syncfusion.XlsIO;
using Syncfusion.UI.Xaml.Grid;
using System.Xml.Serialization;
using Syncfusion.Windows.Tools.Controls;
using EvviTo.Controls.Common;
using DataSet = System.Data.DataSet;
using DataTable = System.Data.DataTable;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9Upload.xaml
    /// </summary>
    public partial class GSTR9Upload : ApiUCBase
    {
        #region Control Initialization

        #region 0 Default Method
        /// <summary>
        /// Fills the saved and downloaded summary boxes for this client and filing period and sets
        /// IsSummaryMatch. It is async void, so callers cannot await it or see its exceptions.
        /// Every exception is caught at the bottom and logged instead of escaping to the
        /// dispatcher.
        /// </summary>
        internal async void LoadSummary()
        {
            // The awaits below do not call ConfigureAwait(false), so the code after each one
            // resumes on the context that called LoadSummary. The box and Foreground writes
            // therefore require LoadSummary to be started on the UI thread.
            try
            {
                // The flag starts as true and is only ever set to false below. It therefore ends
                // true when nothing is compared: no context, another tab, no downloaded record, or
                // every downloaded table absent.
                IsSummaryMatch = true;
                // This check runs before any box is cleared. An early return therefore leaves both
                // the saved and the downloaded boxes with whatever text and colours an earlier
                // call gave them.
                if (this.DatabaseContext == null)
                    return;
                // The summary is built only while the first tab is selected. On any other tab the
                // boxes keep whatever text they last held.
                if (selectedTabIndex != 0)
                    return;

                // Records are picked by the literal ViewMode strings "Saved Data" and "Download
                // Data". With no ordering, if several rows match, whichever row the database
                // returns first is used.
                Gstr9 gstr9SavedData = await this.DatabaseContext.dbGstr9.Where(x => x.ClientId == this.TaxPayerID && x.ViewMode == "Saved Data" && x.FilingPeriod == this.FilingPeriod).FirstOrDefaultAsync();
                // The two queries are awaited one after the other rather than together, because an
                // Entity Framework context does not allow a second asynchronous operation while
                // one is still running. They share the TaxPayerID and FilingPeriod filters and
                // differ only in the ViewMode literal.
                Gstr9 gstr9DownloadedData = await this.DatabaseContext.dbGstr9.Where(x => x.ClientId == this.TaxPayerID && x.ViewMode == "Download Data" && x.FilingPeriod == this.FilingPeriod).FirstOrDefaultAsync();

                #region Saved Data Summary
                // The saved section must run before the downloaded section. Each downloaded total
                // is compared with the text already placed in the matching saved box, not with the
                // saved entity.
                // The saved boxes are blanked first so that no figures from an earlier client or
                // period remain when a saved record or table is absent.
                txtSumm4SavedTaxableValue.Text = txtSumm4SavedCgst.Text = txtSumm4SavedSgst.Text = txtSumm4SavedIgst.Text = txtSumm4SavedCess.Text =
                    txtSumm5SavedTaxableValue.Text =
                    txtSumm6SavedCgst.Text = txtSumm6SavedSgst.Text = txtSumm6SavedIgst.Text = txtSumm6SavedCess.Text =
                    txtSumm7SavedCgst.Text = txtSumm7SavedSgst.Text = txtSumm7SavedIgst.Text = txtSumm7SavedCess.Text =
                    txtSumm8SavedCgst.Text = txtSumm8SavedSgst.Text = txtSumm8SavedIgst.Text = txtSumm8SavedCess.Text =
                    txtSumm9SavedTaxPayable.Text = txtSumm9SavedTaxPaidByCash.Text = txtSumm9SavedTaxPaidByITC.Text =
                    txtSumm10SavedTaxableValue.Text = txtSumm10SavedCgst.Text = txtSumm10SavedSgst.Text = txtSumm10SavedIgst.Text = txtSumm10SavedCess.Text =
                    txtSumm14SavedTaxableValue.Text = txtSumm14SavedTaxPaid.Text =
                    txtSumm15SavedRfdClaimed.Text = txtSumm15SavedRfdSactioned.Text = txtSumm15SavedRfdRejected.Text = txtSumm15SavedRfdPending.Text =
                    txtSumm15SavedDmdOfTax.Text = txtSumm15SavedDmdPaid.Text = txtSumm15SavedDmdPending.Text =
                    txtSumm16SavedTaxableValue.Text = txtSumm16SavedCgst.Text = txtSumm16SavedSgst.Text = txtSumm16SavedIgst.Text = txtSumm16SavedCess.Text =
                    txtSumm17SavedNoOfRecords.Text = txtSumm17SavedTaxableValue.Text = txtSumm17SavedCgst.Text = txtSumm17SavedSgst.Text = txtSumm17SavedIgst.Text = txtSumm17SavedCess.Text =
                    txtSumm18SavedNoOfRecords.Text = txtSumm18SavedTaxableValue.Text = txtSumm18SavedCgst.Text = txtSumm18SavedSgst.Text = txtSumm18SavedIgst.Text = txtSumm18SavedCess.Text = string.Empty;
                // When no saved record exists, every saved box stays blank from the clearing step
                // above. Each downloaded figure found below, even 0.00, then differs from that
                // blank text and turns red.
                if (gstr9SavedData != null)
                {
                    // Table 4
                    Gstr9.Table4DetailsOfAdvInOutDuringFyTaxPayable gstr9Table4SavedData = gstr9SavedData.Table4_DetailsOfAdvInOutDuringFyTaxPayable?.FirstOrDefault();
                    // Only the first row of each table collection is summarised. A null or empty
                    // collection gives null here, and the saved boxes for that table stay
                    // blank.
                    if (gstr9Table4SavedData != null)
                    {
                        // Each figure is rounded to 2 places with halves away from zero, then
                        // formatted with "N2". For example, 1234.565 becomes 1234.57 and is shown
                        // as "1,234.57" under a culture that uses comma grouping. A null value
                        // shows as "0.00".
                        txtSumm4SavedTaxableValue.Text = Math.Round(gstr9Table4SavedData?.TotalSuppliesAndAdvanceTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        // CGST comes from TotalSuppliesAndAdvanceCgst under the same rule. For
                        // example, 9000.126 becomes 9000.13 and shows as 9,000.13.
                        txtSumm4SavedCgst.Text = Math.Round(gstr9Table4SavedData?.TotalSuppliesAndAdvanceCgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        // A negative amount keeps its sign through rounding. For example, -45.558
                        // becomes -45.56.
                        txtSumm4SavedSgst.Text = Math.Round(gstr9Table4SavedData?.TotalSuppliesAndAdvanceSgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        // A null IGST field falls back to 0 and shows as 0.00. A saved null and a
                        // downloaded zero therefore give the same text and count as a match.
                        txtSumm4SavedIgst.Text = Math.Round(gstr9Table4SavedData?.TotalSuppliesAndAdvanceIgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        // Cess closes table 4. All five saved table 4 boxes are now set before any
                        // downloaded figure is compared with them.
                        txtSumm4SavedCess.Text = Math.Round(gstr9Table4SavedData?.TotalSuppliesAndAdvanceCess ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                    }
                    // Table 5
                    Gstr9.Table5DetailsOfOutSupplyDuringFyNoTaxPayable gstr9Table5SavedData = gstr9SavedData.Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.FirstOrDefault();
                    // Table 5 is summarised by one box only, TurnoverTaxNotPaidTaxableValue. No
                    // other field of the row reaches the summary or the match check.
                    if (gstr9Table5SavedData != null)
                    {
                        // For example, a stored 250000 shows as 250,000.00 under comma grouping,
                        // and the downloaded table 5 value must give exactly that string to match.
                        txtSumm5SavedTaxableValue.Text = Math.Round(gstr9Table5SavedData?.TurnoverTaxNotPaidTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                    }

                    // Table 6
                    Gstr9.Table6DetailsOfItcAvailedDuringFY gstr9Table6SavedData = gstr9SavedData.Table6_DetailsOfItcAvailedDuringFY?.FirstOrDefault();
                    // Table 6 has no taxable-value box. The four TotalItcAvailed heads are the
                    // only figures shown and compared for it.
                    if (gstr9Table6SavedData != null)
                    {
                        // For example, a TotalItcAvailedCgst of 18500.004 rounds to 18500.00 and
                        // shows as 18,500.00.
                        txtSumm6SavedCgst.Text = Math.Round(gstr9Table6SavedData?.TotalItcAvailedCgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        // SGST is taken from TotalItcAvailedSgst alone and rounded independently
                        // of the CGST figure.
                        txtSumm6SavedSgst.Text = Math.Round(gstr9Table6SavedData?.TotalItcAvailedSgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        // If IGST is null the box shows 0.00 rather than staying blank, because
                        // the row itself exists. Only a missing row leaves the table 6 boxes
                        // blank.
                        txtSumm6SavedIgst.Text = Math.Round(gstr9Table6SavedData?.TotalItcAvailedIgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        // Cess is the fourth and last table 6 head. Its text is what the
                        // downloaded table 6 cess is compared with.
                        txtSumm6SavedCess.Text = Math.Round(gstr9Table6SavedData?.TotalItcAvailedCess ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                    }

                    // Table 7
                    Gstr9.Table7DetailsOfItcReversedAndIneligibleItc gstr9Table7SavedData = gstr9SavedData.Table7_DetailsOfItcReversedAndIneligibleItc?.FirstOrDefault();
                    // Table 7 shows the four TotalItcReversed heads. A missing row leaves these
                    // four saved boxes blank, not 0.00.
                    if (gstr9Table7SavedData != null)
                    {
                        // For example, a TotalItcReversedCgst of 1200.499 rounds to 1200.50 and
                        // shows as 1,200.50.
                        txtSumm7SavedCgst.Text = Math.Round(gstr9Table7SavedData?.TotalItcReversedCgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        // SGST, IGST and cess for table 7 follow the same pattern, each from its
                        // own TotalItcReversed field.
                        txtSumm7SavedSgst.Text = Math.Round(gstr9Table7SavedData?.TotalItcReversedSgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        txtSumm7SavedIgst.Text = Math.Round(gstr9Table7SavedData?.TotalItcReversedIgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        txtSumm7SavedCess.Text = Math.Round(gstr9Table7SavedData?.TotalItcReversedCess ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                    }

                    // Table 8
                    Gstr9.Table8OtherItcRelatedInfo gstr9Table8SavedData = gstr9SavedData.Table8_OtherItcRelatedInfo?.FirstOrDefault();
                    // Table 8 shows only the four DifferenceABC heads from its first row. No
                    // taxable value or other table 8 field is summarised.
                    if (gstr9Table8SavedData != null)
                    {
                        // A DifferenceABC value can be negative. For example, -350.758 rounds to
                        // -350.76 and, under a culture whose negative pattern puts the sign first,
                        // shows as -350.76.
                        txtSumm8SavedCgst.Text = Math.Round(gstr9Table8SavedData?.DifferenceABCCgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        // SGST is read from DifferenceABCSgst. A null value shows as 0.00.
                        txtSumm8SavedSgst.Text = Math.Round(gstr9Table8SavedData?.DifferenceABCSgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        // IGST is read from DifferenceABCIgst under the same round-then-format
                        // rule.
                        txtSumm8SavedIgst.Text = Math.Round(gstr9Table8SavedData?.DifferenceABCIgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        // Cess completes table 8. Its text is the only saved cess figure the
                        // downloaded table 8 cess is checked against.
                        txtSumm8SavedCess.Text = Math.Round(gstr9Table8SavedData?.DifferenceABCCess ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                    }

                    // Table 9
                    Gstr9.Table9DetailsOfTaxPaid gstr9Table9SavedData = gstr9SavedData.Table9_DetailsOfTaxPaid?.FirstOrDefault();
                    // Table 9 collapses its first row into three boxes: the total payable, the
                    // total paid by cash and the total paid through the credit cross-heads. A
                    // mismatch therefore shows which total disagrees but not which head inside it.
                    if (gstr9Table9SavedData != null)
                    {
                        // Each component is rounded before it is added, so the total can differ
                        // from rounding the raw sum. For example, 0.005 + 0.005 gives 0.01 + 0.01
                        // = 0.02 here, where rounding the sum would give 0.01. The downloaded side
                        // uses the same order, so both totals stay comparable.
                        txtSumm9SavedTaxPayable.Text = (Math.Round(gstr9Table9SavedData?.IgstTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table9SavedData?.CgstTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table9SavedData?.SgstTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table9SavedData?.CessTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table9SavedData?.InterestPayable ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table9SavedData?.LateFeesPayable ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table9SavedData?.PenaltyPayable ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table9SavedData?.OtherPayable ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");

                        // The cash total adds eight heads: IGST, CGST, SGST, cess, interest, late
                        // fee, penalty and other. For example, 100 + 50 + 50 + 0 + 10 + 0 + 0 + 0
                        // = 210.00.
                        txtSumm9SavedTaxPaidByCash.Text = (Math.Round(gstr9Table9SavedData?.IgstTaxPaidByCash ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table9SavedData?.CgstTaxPaidByCash ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table9SavedData?.SgstTaxPaidByCash ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table9SavedData?.CessTaxPaidByCash ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table9SavedData?.InterestPaidByCash ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table9SavedData?.LateFeesPaidByCash ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table9SavedData?.PenaltyPaidByCash ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table9SavedData?.OtherPaidByCash ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");

                        // This total adds the eight paid-by-credit cross-head fields, each rounded
                        // first. A null field counts as 0.
                        txtSumm9SavedTaxPaidByITC.Text = (Math.Round(gstr9Table9SavedData?.IgstTaxPaidByItcCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table9SavedData?.IgstTaxPaidByItcSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table9SavedData?.IgstTaxPaidByItcIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table9SavedData?.CgstTaxPaidByItcCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table9SavedData?.CgstTaxPaidByItcIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table9SavedData?.SgstTaxPaidByItcSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table9SavedData?.SgstTaxPaidByItcIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table9SavedData?.CessTaxPaidByItcCess ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");
                    }

                    // Table 10
                    Gstr9.Table10PrevYearTranDeclaredInCurrentFY gstr9Table10SavedData = gstr9SavedData.Table10_PrevYearTranDeclaredInCurrentFY?.FirstOrDefault();
                    // Table 10 boxes combine up to four fields, so amounts that cancel give a zero
                    // box. For example, a debit note of 100 and a credit note of 100 with no ITC
                    // fields show 0.00.
                    if (gstr9Table10SavedData != null)
                    {
                        // The taxable value is the debit-note amendment minus the credit-note
                        // amendment. For example, 500.00 - 800.00 = -300.00, so the box can show a
                        // negative figure.
                        txtSumm10SavedTaxableValue.Text = (Math.Round(gstr9Table10SavedData?.DebitNoteAmendmentTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(gstr9Table10SavedData?.CreditNoteAmendmentTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");
                        // The tax heads add ITC reversal and ITC availed to the note difference.
                        // For example, 40 - 60 + 5 + 10 = -5.00.
                        txtSumm10SavedCgst.Text = (Math.Round(gstr9Table10SavedData?.DebitNoteAmendmentCgst ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(gstr9Table10SavedData?.CreditNoteAmendmentCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                            + Math.Round(gstr9Table10SavedData?.ItcReversalCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table10SavedData?.ItcAvailedCgst ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");
                        // With debit 12.50, credit 2.50, reversal 0 and availed 1.25, SGST is
                        // 12.50 - 2.50 + 0 + 1.25 = 11.25.
                        txtSumm10SavedSgst.Text = (Math.Round(gstr9Table10SavedData?.DebitNoteAmendmentSgst ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(gstr9Table10SavedData?.CreditNoteAmendmentSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                            + Math.Round(gstr9Table10SavedData?.ItcReversalSgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table10SavedData?.ItcAvailedSgst ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");
                        // The operators run left to right on values that are already rounded, and
                        // a null field counts as 0. For example, debit null, credit 30, reversal 0
                        // and availed 0 give -30.00.
                        txtSumm10SavedIgst.Text = (Math.Round(gstr9Table10SavedData?.DebitNoteAmendmentIgst ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(gstr9Table10SavedData?.CreditNoteAmendmentIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                            + Math.Round(gstr9Table10SavedData?.ItcReversalIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table10SavedData?.ItcAvailedIgst ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");
                        // Cess uses the same four-field formula as the other heads. For example, 0
                        // - 0 + 2.40 + 0.60 = 3.00.
                        txtSumm10SavedCess.Text = (Math.Round(gstr9Table10SavedData?.DebitNoteAmendmentCess ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(gstr9Table10SavedData?.CreditNoteAmendmentCess ?? 0, 2, MidpointRounding.AwayFromZero)
                            + Math.Round(gstr9Table10SavedData?.ItcReversalCess ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table10SavedData?.ItcAvailedCess ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");
                    }

                    // Table 14
                    Gstr9.Table14DifferentialTaxPaid gstr9Table14SavedData = gstr9SavedData.Table14_DifferentialTaxPaid?.FirstOrDefault();
                    // Table 14 has two boxes, a payable total and a paid total. No per-head figure
                    // is shown for it.
                    if (gstr9Table14SavedData != null)
                    {
                        // The box named TaxableValue actually holds the payable tax plus interest:
                        // IGST + CGST + SGST + cess + interest. No taxable value is read here.
                        txtSumm14SavedTaxableValue.Text = (Math.Round(gstr9Table14SavedData?.IgstTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table14SavedData?.CgstTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table14SavedData?.SgstTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table14SavedData?.CessTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table14SavedData?.InterestPayable ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");

                        // The paid total takes the five paid fields: IGST, CGST, SGST, cess and
                        // interest. For example, 100 + 50 + 50 + 0 + 5 = 205.00.
                        txtSumm14SavedTaxPaid.Text = (Math.Round(gstr9Table14SavedData?.IgstTaxPaid ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table14SavedData?.CgstTaxPaid ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table14SavedData?.SgstTaxPaid ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table14SavedData?.CessTaxPaid ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table14SavedData?.InterestPaid ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");
                    }

                    // Table 15
                    Gstr9.Table15OtherInfoDemandsAndRefunds gstr9Table15SavedData = gstr9SavedData.Table15_OtherInfoDemandsAndRefunds?.FirstOrDefault();
                    // Table 15 gives seven totals. Four refund totals add the four tax heads, and
                    // three demand totals also add interest, penalty and late fee.
                    if (gstr9Table15SavedData != null)
                    {
                        // Refund claimed adds CGST, SGST, IGST and cess. For example, 10 + 10 + 0
                        // + 2 = 22.00.
                        txtSumm15SavedRfdClaimed.Text = (Math.Round(gstr9Table15SavedData?.RefundClaimedCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table15SavedData?.RefundClaimedSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table15SavedData?.RefundClaimedIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table15SavedData?.RefundClaimedCess ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");

                        // Sanctioned refunds are summed from the four RefundSanctioned fields
                        // alone and are not checked against the claimed total.
                        txtSumm15SavedRfdSactioned.Text = (Math.Round(gstr9Table15SavedData?.RefundSanctionedCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table15SavedData?.RefundSanctionedSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table15SavedData?.RefundSanctionedIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table15SavedData?.RefundSanctionedCess ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");

                        // Rejected refunds are summed from the four RefundRejected fields.
                        // Claimed, sanctioned, rejected and pending are each read separately, so
                        // nothing here makes them balance.
                        txtSumm15SavedRfdRejected.Text = (Math.Round(gstr9Table15SavedData?.RefundRejectedCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table15SavedData?.RefundRejectedSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table15SavedData?.RefundRejectedIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table15SavedData?.RefundRejectedCess ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");

                        // Pending refunds come from the four RefundPending fields. For example, 5
                        // + 5 + 0 + 0 = 10.00.
                        txtSumm15SavedRfdPending.Text = (Math.Round(gstr9Table15SavedData?.RefundPendingCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table15SavedData?.RefundPendingSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table15SavedData?.RefundPendingIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table15SavedData?.RefundPendingCess ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");

                        // The demand total adds seven parts. For example, tax heads of 100, 100, 0
                        // and 0 with interest 18, penalty 0 and late fee 50 give 268.00.
                        txtSumm15SavedDmdOfTax.Text = (Math.Round(gstr9Table15SavedData?.TaxDemandCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table15SavedData?.TaxDemandSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table15SavedData?.TaxDemandIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table15SavedData?.TaxDemandCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table15SavedData?.TaxDemandInterest ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table15SavedData?.TaxDemandPenalty ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table15SavedData?.TaxDemandLateFee ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");

                        // Demand paid adds the same seven parts, taken from the TaxDemandPaid
                        // fields.
                        txtSumm15SavedDmdPaid.Text = (Math.Round(gstr9Table15SavedData?.TaxDemandPaidCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table15SavedData?.TaxDemandPaidSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table15SavedData?.TaxDemandPaidIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table15SavedData?.TaxDemandPaidCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table15SavedData?.TaxDemandPaidInterest ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table15SavedData?.TaxDemandPaidPenalty ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table15SavedData?.TaxDemandPaidLateFee ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");

                        // Pending demand is read from its own fields rather than computed as
                        // demand minus paid. The three demand boxes therefore need not add up to
                        // one another.
                        txtSumm15SavedDmdPending.Text = (Math.Round(gstr9Table15SavedData?.TaxDemandPendingCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table15SavedData?.TaxDemandPendingSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table15SavedData?.TaxDemandPendingIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table15SavedData?.TaxDemandPendingCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table15SavedData?.TaxDemandPendingInterest ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table15SavedData?.TaxDemandPendingPenalty ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table15SavedData?.TaxDemandPendingLateFee ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");
                    }

                    // Table 16
                    Gstr9.Table16SuppRecFromCompositionTaxPayerDeemedSupplyEtc gstr9Table16SavedData = gstr9SavedData.Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc?.FirstOrDefault();
                    // Table 16 shows one taxable value built from three kinds of supply, and four
                    // tax heads built from two of them.
                    if (gstr9Table16SavedData != null)
                    {
                        // For example, composition 1000, deemed 200 and goods sent but not
                        // returned 300 give a taxable value of 1,500.00.
                        txtSumm16SavedTaxableValue.Text = (Math.Round(gstr9Table16SavedData?.CompositionSupplyTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table16SavedData?.DeemedSupplyTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table16SavedData?.GoodsSentNotReturnedTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");

                        // The CGST, SGST, IGST and cess totals add only the deemed-supply and
                        // goods-sent-not-returned amounts. The composition supply contributes only
                        // to the taxable value above.
                        txtSumm16SavedCgst.Text = (Math.Round(gstr9Table16SavedData?.DeemedSupplyCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table16SavedData?.GoodsSentNotReturnedCgst ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");

                        // For example, a deemed SGST of 18 plus a goods-sent-not-returned SGST of
                        // 27 gives 45.00.
                        txtSumm16SavedSgst.Text = (Math.Round(gstr9Table16SavedData?.DeemedSupplySgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table16SavedData?.GoodsSentNotReturnedSgst ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");

                        // IGST adds DeemedSupplyIgst and GoodsSentNotReturnedIgst. Either field
                        // may be null and then counts as 0.
                        txtSumm16SavedIgst.Text = (Math.Round(gstr9Table16SavedData?.DeemedSupplyIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table16SavedData?.GoodsSentNotReturnedIgst ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");

                        // Cess is the last table 16 head, built from the same two fields as the
                        // other heads.
                        txtSumm16SavedCess.Text = (Math.Round(gstr9Table16SavedData?.DeemedSupplyCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table16SavedData?.GoodsSentNotReturnedCess ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");
                    }

                    // Table 17
                    if (gstr9SavedData?.Table17_HsnOutSupplySummary?.Count() > 0)
                    {
                        // The record count is shown as plain integer text, with no "N2"
                        // formatting. The downloaded count is compared with it as a string.
                        txtSumm17SavedNoOfRecords.Text = gstr9SavedData?.Table17_HsnOutSupplySummary?.Count().ToString();
                        // The raw rows are summed first and rounded once, unlike the single-row
                        // tables, where each field is rounded before adding.
                        txtSumm17SavedTaxableValue.Text = Math.Round(gstr9SavedData?.Table17_HsnOutSupplySummary?.Sum(x => x.TaxableValue) ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        // CGST is summed across every row before rounding. For example, rows of
                        // 0.004 and 0.004 sum to 0.008 and show as 0.01, whereas rounding each row
                        // first would show 0.00.
                        txtSumm17SavedCgst.Text = Math.Round(gstr9SavedData?.Table17_HsnOutSupplySummary?.Sum(x => x.Cgst) ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        // SGST is summed the same way, and a negative sum keeps its sign. For
                        // example, rows of 10.00 and -12.50 show as -2.50.
                        txtSumm17SavedSgst.Text = Math.Round(gstr9SavedData?.Table17_HsnOutSupplySummary?.Sum(x => x.Sgst) ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        // IGST sums every Table17_HsnOutSupplySummary row, not only the first,
                        // unlike the single-row tables above.
                        txtSumm17SavedIgst.Text = Math.Round(gstr9SavedData?.Table17_HsnOutSupplySummary?.Sum(x => x.Igst) ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        // Cess completes table 17. All six saved table 17 boxes are filled only
                        // when the collection has at least one row.
                        txtSumm17SavedCess.Text = Math.Round(gstr9SavedData?.Table17_HsnOutSupplySummary?.Sum(x => x.Cess) ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                    }

                    // Table 18
                    if (gstr9SavedData?.Table18_HsnInSupplySummary?.Count() > 0)
                    {
                        // Table 18 mirrors table 17 for the Table18_HsnInSupplySummary rows: a
                        // record count as plain text, then five sums each rounded once.
                        txtSumm18SavedNoOfRecords.Text = gstr9SavedData?.Table18_HsnInSupplySummary?.Count().ToString();
                        // For example, three rows with taxable values 100.10, 200.20 and 300.301
                        // sum to 600.601 and show as 600.60.
                        txtSumm18SavedTaxableValue.Text = Math.Round(gstr9SavedData?.Table18_HsnInSupplySummary?.Sum(x => x.TaxableValue) ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        // CGST is summed over all in-supply rows and then rounded.
                        txtSumm18SavedCgst.Text = Math.Round(gstr9SavedData?.Table18_HsnInSupplySummary?.Sum(x => x.Cgst) ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        txtSumm18SavedSgst.Text = Math.Round(gstr9SavedData?.Table18_HsnInSupplySummary?.Sum(x => x.Sgst) ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        txtSumm18SavedIgst.Text = Math.Round(gstr9SavedData?.Table18_HsnInSupplySummary?.Sum(x => x.Igst) ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        // Cess is the last saved box written in this method. The downloaded
                        // section that follows reads every saved box as it now stands.
                        txtSumm18SavedCess.Text = Math.Round(gstr9SavedData?.Table18_HsnInSupplySummary?.Sum(x => x.Cess) ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                    }
                }
                #endregion Saved Data Summary

                #region Downloaded Data Summary
                // With no downloaded record, nothing is compared and no colour is changed.
                if (gstr9DownloadedData != null)
                {
                    // Table 4
                    Gstr9.Table4DetailsOfAdvInOutDuringFyTaxPayable gstr9Table4DownloadData = gstr9DownloadedData.Table4_DetailsOfAdvInOutDuringFyTaxPayable?.FirstOrDefault();
                    // When a downloaded table is absent, its boxes keep their previous text and
                    // colour, and it does not affect IsSummaryMatch.
                    if (gstr9Table4DownloadData != null)
                    {
                        // Downloaded table 4 goes through the same round and "N2" steps as the
                        // saved side, so equal stored amounts give equal strings.
                        txtSumm4DownloadTaxableValue.Text = Math.Round(gstr9Table4DownloadData?.TotalSuppliesAndAdvanceTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        txtSumm4DownloadCgst.Text = Math.Round(gstr9Table4DownloadData?.TotalSuppliesAndAdvanceCgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        txtSumm4DownloadSgst.Text = Math.Round(gstr9Table4DownloadData?.TotalSuppliesAndAdvanceSgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        txtSumm4DownloadIgst.Text = Math.Round(gstr9Table4DownloadData?.TotalSuppliesAndAdvanceIgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        // All five downloaded table 4 boxes are filled before any comparison runs,
                        // so the checks below read only text already in the boxes.
                        txtSumm4DownloadCess.Text = Math.Round(gstr9Table4DownloadData?.TotalSuppliesAndAdvanceCess ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");

                        // Values are compared as formatted text. Both sides pass through the same
                        // rounding and "N2" format under the same culture, so equal amounts give
                        // equal strings. A saved box never filled in this run is blank, so it
                        // never matches a downloaded figure.
                        if (txtSumm4DownloadTaxableValue.Text != txtSumm4SavedTaxableValue.Text)
                        {
                            // Once cleared, the flag stays false for the rest of this call. A
                            // later matching box never sets it back to true.
                            IsSummaryMatch = false;
                            // Only the downloaded box is coloured. The saved boxes keep their own
                            // foreground whichever side differs.
                            txtSumm4DownloadTaxableValue.Foreground = Brushes.Red;
                        }
                        else
                        {
                            // The colour is set in both branches because the same boxes are reused
                            // on every reload. Otherwise a red left by an earlier mismatch would
                            // stay after the values agree.
                            txtSumm4DownloadTaxableValue.Foreground = Brushes.Black;
                        }
                        // If saved CGST shows 1,000.00 and downloaded shows 1,000.01, the strings
                        // differ, the flag clears and only this box turns red.
                        if (txtSumm4DownloadCgst.Text != txtSumm4SavedCgst.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm4DownloadCgst.Foreground = Brushes.Red;
                        }
                        else
                        {
                            // Black is assigned as a local value, so it also overrides any
                            // foreground a style might give the box.
                            txtSumm4DownloadCgst.Foreground = Brushes.Black;
                        }

                        // Each head is checked on its own. A red CGST does not skip the SGST
                        // check.
                        if (txtSumm4DownloadSgst.Text != txtSumm4SavedSgst.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm4DownloadSgst.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm4DownloadSgst.Foreground = Brushes.Black;
                        }

                        // When the saved table 4 row is absent, its IGST box is blank, so even a
                        // downloaded 0.00 differs and turns red.
                        if (txtSumm4DownloadIgst.Text != txtSumm4SavedIgst.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm4DownloadIgst.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm4DownloadIgst.Foreground = Brushes.Black;
                        }

                        // Cess is the fifth and last table 4 check. After it, the flag reflects
                        // table 4 together with any earlier result.
                        if (txtSumm4DownloadCess.Text != txtSumm4SavedCess.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm4DownloadCess.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm4DownloadCess.Foreground = Brushes.Black;
                        }
                    }

                    // Table 5
                    Gstr9.Table5DetailsOfOutSupplyDuringFyNoTaxPayable gstr9Table5DownloadData = gstr9DownloadedData.Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.FirstOrDefault();
                    // Table 5 has a single downloaded box and a single comparison.
                    if (gstr9Table5DownloadData != null)
                    {
                        txtSumm5DownloadTaxableValue.Text = Math.Round(gstr9Table5DownloadData?.TurnoverTaxNotPaidTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        // For example, saved 250,000.00 against downloaded 250,000.00 matches and
                        // turns black, while 249,999.99 would turn red and clear the flag.
                        if (txtSumm5DownloadTaxableValue.Text != txtSumm5SavedTaxableValue.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm5DownloadTaxableValue.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm5DownloadTaxableValue.Foreground = Brushes.Black;
                        }
                    }

                    // Table 6
                    Gstr9.Table6DetailsOfItcAvailedDuringFY gstr9Table6DownloadData = gstr9DownloadedData.Table6_DetailsOfItcAvailedDuringFY?.FirstOrDefault();
                    // Downloaded table 6 fills all four ITC availed boxes first, then compares
                    // each with its saved counterpart.
                    if (gstr9Table6DownloadData != null)
                    {
                        txtSumm6DownloadCgst.Text = Math.Round(gstr9Table6DownloadData?.TotalItcAvailedCgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        txtSumm6DownloadSgst.Text = Math.Round(gstr9Table6DownloadData?.TotalItcAvailedSgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        txtSumm6DownloadIgst.Text = Math.Round(gstr9Table6DownloadData?.TotalItcAvailedIgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        txtSumm6DownloadCess.Text = Math.Round(gstr9Table6DownloadData?.TotalItcAvailedCess ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        // For example, saved 18,500.00 and downloaded 18,500.00 match, and the box
                        // is set black even if an earlier reload had turned it red.
                        if (txtSumm6DownloadCgst.Text != txtSumm6SavedCgst.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm6DownloadCgst.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm6DownloadCgst.Foreground = Brushes.Black;
                        }
                        // SGST is compared independently of CGST, so a table 6 row can show a mix
                        // of red and black heads.
                        if (txtSumm6DownloadSgst.Text != txtSumm6SavedSgst.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm6DownloadSgst.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm6DownloadSgst.Foreground = Brushes.Black;
                        }
                        if (txtSumm6DownloadIgst.Text != txtSumm6SavedIgst.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm6DownloadIgst.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm6DownloadIgst.Foreground = Brushes.Black;
                        }
                        if (txtSumm6DownloadCess.Text != txtSumm6SavedCess.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm6DownloadCess.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm6DownloadCess.Foreground = Brushes.Black;
                        }
                    }

                    // Table 7
                    Gstr9.Table7DetailsOfItcReversedAndIneligibleItc gstr9Table7DownloadData = gstr9DownloadedData.Table7_DetailsOfItcReversedAndIneligibleItc?.FirstOrDefault();
                    // Downloaded table 7 repeats the table 6 pattern for the TotalItcReversed
                    // heads.
                    if (gstr9Table7DownloadData != null)
                    {
                        txtSumm7DownloadCgst.Text = Math.Round(gstr9Table7DownloadData?.TotalItcReversedCgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        txtSumm7DownloadSgst.Text = Math.Round(gstr9Table7DownloadData?.TotalItcReversedSgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        txtSumm7DownloadIgst.Text = Math.Round(gstr9Table7DownloadData?.TotalItcReversedIgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        txtSumm7DownloadCess.Text = Math.Round(gstr9Table7DownloadData?.TotalItcReversedCess ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        // For example, saved 1,200.50 against downloaded 1,200.05 gives different
                        // text, so the CGST box turns red.
                        if (txtSumm7DownloadCgst.Text != txtSumm7SavedCgst.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm7DownloadCgst.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm7DownloadCgst.Foreground = Brushes.Black;
                        }
                        if (txtSumm7DownloadSgst.Text != txtSumm7SavedSgst.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm7DownloadSgst.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm7DownloadSgst.Foreground = Brushes.Black;
                        }
                        if (txtSumm7DownloadIgst.Text != txtSumm7SavedIgst.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm7DownloadIgst.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm7DownloadIgst.Foreground = Brushes.Black;
                        }
                        if (txtSumm7DownloadCess.Text != txtSumm7SavedCess.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm7DownloadCess.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm7DownloadCess.Foreground = Brushes.Black;
                        }
                    }

                    // Table 8
                    Gstr9.Table8OtherItcRelatedInfo gstr9Table8DownloadData = gstr9DownloadedData.Table8_OtherItcRelatedInfo?.FirstOrDefault();
                    // Downloaded table 8 compares only the four DifferenceABC heads, matching what
                    // the saved side shows.
                    if (gstr9Table8DownloadData != null)
                    {
                        txtSumm8DownloadCgst.Text = Math.Round(gstr9Table8DownloadData?.DifferenceABCCgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        txtSumm8DownloadSgst.Text = Math.Round(gstr9Table8DownloadData?.DifferenceABCSgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        txtSumm8DownloadIgst.Text = Math.Round(gstr9Table8DownloadData?.DifferenceABCIgst ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        txtSumm8DownloadCess.Text = Math.Round(gstr9Table8DownloadData?.DifferenceABCCess ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        // A saved -350.76 against a downloaded -350.76 matches, since the sign is
                        // part of both strings.
                        if (txtSumm8DownloadCgst.Text != txtSumm8SavedCgst.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm8DownloadCgst.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm8DownloadCgst.Foreground = Brushes.Black;
                        }
                        if (txtSumm8DownloadSgst.Text != txtSumm8SavedSgst.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm8DownloadSgst.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm8DownloadSgst.Foreground = Brushes.Black;
                        }
                        if (txtSumm8DownloadIgst.Text != txtSumm8SavedIgst.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm8DownloadIgst.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm8DownloadIgst.Foreground = Brushes.Black;
                        }
                        if (txtSumm8DownloadCess.Text != txtSumm8SavedCess.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm8DownloadCess.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm8DownloadCess.Foreground = Brushes.Black;
                        }
                    }

                    // Table 9
                    Gstr9.Table9DetailsOfTaxPaid gstr9Table9DownloadData = gstr9DownloadedData.Table9_DetailsOfTaxPaid?.FirstOrDefault();
                    // Downloaded table 9 builds the same three totals as the saved side, with each
                    // part rounded before adding.
                    if (gstr9Table9DownloadData != null)
                    {
                        // For example, payable heads of 100, 50, 50 and 0 with interest 10 and all
                        // other parts 0 give 210.00 on both sides when the stored data agree.
                        txtSumm9DownloadTaxPayable.Text = (Math.Round(gstr9Table9DownloadData?.IgstTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table9DownloadData?.CgstTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(gstr9Table9DownloadData?.SgstTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table9DownloadData?.CessTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(gstr9Table9DownloadData?.InterestPayable ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table9DownloadData?.LateFeesPayable ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(gstr9Table9DownloadData?.PenaltyPayable ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table9DownloadData?.OtherPayable ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");

                        // The cash total reads the eight PaidByCash fields, matching the saved
                        // cash total field for field.
                        txtSumm9DownloadTaxPaidByCash.Text = (Math.Round(gstr9Table9DownloadData?.IgstTaxPaidByCash ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table9DownloadData?.CgstTaxPaidByCash ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table9DownloadData?.SgstTaxPaidByCash ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table9DownloadData?.CessTaxPaidByCash ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table9DownloadData?.InterestPaidByCash ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table9DownloadData?.LateFeesPaidByCash ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table9DownloadData?.PenaltyPaidByCash ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table9DownloadData?.OtherPaidByCash ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");

                        // The credit total reads the eight cross-head fields, from
                        // IgstTaxPaidByItcCgst to CessTaxPaidByItcCess, the same set the saved
                        // side uses.
                        txtSumm9DownloadTaxPaidByITC.Text = (Math.Round(gstr9Table9DownloadData?.IgstTaxPaidByItcCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table9DownloadData?.IgstTaxPaidByItcSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table9DownloadData?.IgstTaxPaidByItcIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table9DownloadData?.CgstTaxPaidByItcCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table9DownloadData?.CgstTaxPaidByItcIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table9DownloadData?.SgstTaxPaidByItcSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table9DownloadData?.SgstTaxPaidByItcIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table9DownloadData?.CessTaxPaidByItcCess ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");

                        // A mismatch in any one of the three payment totals clears the overall
                        // flag. The remaining checks still run so that every differing box turns
                        // red.
                        if (txtSumm9DownloadTaxPayable.Text != txtSumm9SavedTaxPayable.Text)
                        {
                            // A payable mismatch clears the flag, but the cash and credit checks
                            // below still run.
                            IsSummaryMatch = false;
                            txtSumm9DownloadTaxPayable.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm9DownloadTaxPayable.Foreground = Brushes.Black;
                        }
                        // Cash and credit are compared separately. Moving 50 from cash to credit
                        // keeps the payable total equal, yet turns both paid boxes red.
                        if (txtSumm9DownloadTaxPaidByCash.Text != txtSumm9SavedTaxPaidByCash.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm9DownloadTaxPaidByCash.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm9DownloadTaxPaidByCash.Foreground = Brushes.Black;
                        }
                        if (txtSumm9DownloadTaxPaidByITC.Text != txtSumm9SavedTaxPaidByITC.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm9DownloadTaxPaidByITC.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm9DownloadTaxPaidByITC.Foreground = Brushes.Black;
                        }
                    }

                    // Table 10
                    Gstr9.Table10PrevYearTranDeclaredInCurrentFY gstr9Table10DownloadData = gstr9DownloadedData.Table10_PrevYearTranDeclaredInCurrentFY?.FirstOrDefault();
                    // For example, a downloaded debit of 500 and credit of 800 give -300.00, which
                    // matches a saved -300.00 and stays black.
                    if (gstr9Table10DownloadData != null)
                    {
                        // This must use the same formula as the saved side, debit minus credit.
                        // Otherwise matching data would be flagged red.
                        txtSumm10DownloadTaxableValue.Text = (Math.Round(gstr9Table10DownloadData?.DebitNoteAmendmentTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(gstr9Table10DownloadData?.CreditNoteAmendmentTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");
                        // CGST here is debit minus credit plus reversal plus availed, in the same
                        // order as the saved side.
                        txtSumm10DownloadCgst.Text = (Math.Round(gstr9Table10DownloadData?.DebitNoteAmendmentCgst ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(gstr9Table10DownloadData?.CreditNoteAmendmentCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                            + Math.Round(gstr9Table10DownloadData?.ItcReversalCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table10DownloadData?.ItcAvailedCgst ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");
                        txtSumm10DownloadSgst.Text = (Math.Round(gstr9Table10DownloadData?.DebitNoteAmendmentSgst ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(gstr9Table10DownloadData?.CreditNoteAmendmentSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                            + Math.Round(gstr9Table10DownloadData?.ItcReversalSgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table10DownloadData?.ItcAvailedSgst ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");
                        txtSumm10DownloadIgst.Text = (Math.Round(gstr9Table10DownloadData?.DebitNoteAmendmentIgst ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(gstr9Table10DownloadData?.CreditNoteAmendmentIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                            + Math.Round(gstr9Table10DownloadData?.ItcReversalIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table10DownloadData?.ItcAvailedIgst ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");
                        txtSumm10DownloadCess.Text = (Math.Round(gstr9Table10DownloadData?.DebitNoteAmendmentCess ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(gstr9Table10DownloadData?.CreditNoteAmendmentCess ?? 0, 2, MidpointRounding.AwayFromZero)
                            + Math.Round(gstr9Table10DownloadData?.ItcReversalCess ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table10DownloadData?.ItcAvailedCess ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");

                        // A negative taxable value such as -300.00 gives identical text on both
                        // sides, so negatives compare like any other figure.
                        if (txtSumm10DownloadTaxableValue.Text != txtSumm10SavedTaxableValue.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm10DownloadTaxableValue.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm10DownloadTaxableValue.Foreground = Brushes.Black;
                        }
                        // Each table 10 head is checked even when the taxable value already
                        // differs.
                        if (txtSumm10DownloadCgst.Text != txtSumm10SavedCgst.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm10DownloadCgst.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm10DownloadCgst.Foreground = Brushes.Black;
                        }

                        if (txtSumm10DownloadSgst.Text != txtSumm10SavedSgst.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm10DownloadSgst.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm10DownloadSgst.Foreground = Brushes.Black;
                        }

                        if (txtSumm10DownloadIgst.Text != txtSumm10SavedIgst.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm10DownloadIgst.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm10DownloadIgst.Foreground = Brushes.Black;
                        }

                        if (txtSumm10DownloadCess.Text != txtSumm10SavedCess.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm10DownloadCess.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm10DownloadCess.Foreground = Brushes.Black;
                        }
                    }

                    // Table 14
                    Gstr9.Table14DifferentialTaxPaid gstr9Table14DownloadData = gstr9DownloadedData.Table14_DifferentialTaxPaid?.FirstOrDefault();
                    // Downloaded table 14 fills both totals before comparing them.
                    if (gstr9Table14DownloadData != null)
                    {
                        // This mirrors the saved table 14 total: payable tax plus interest, with
                        // each part rounded before adding.
                        txtSumm14DownloadTaxableValue.Text = (Math.Round(gstr9Table14DownloadData?.IgstTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table14DownloadData?.CgstTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(gstr9Table14DownloadData?.SgstTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table14DownloadData?.CessTaxPayable ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(gstr9Table14DownloadData?.InterestPayable ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");

                        // The paid total reads IgstTaxPaid, CgstTaxPaid, SgstTaxPaid, CessTaxPaid
                        // and InterestPaid.
                        txtSumm14DownloadTaxPaid.Text = (Math.Round(gstr9Table14DownloadData?.IgstTaxPaid ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table14DownloadData?.CgstTaxPaid ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table14DownloadData?.SgstTaxPaid ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table14DownloadData?.CessTaxPaid ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table14DownloadData?.InterestPaid ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");

                        // This compares the payable-plus-interest totals held in the two
                        // TaxableValue boxes.
                        if (txtSumm14DownloadTaxableValue.Text != txtSumm14SavedTaxableValue.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm14DownloadTaxableValue.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm14DownloadTaxableValue.Foreground = Brushes.Black;
                        }
                        // Payable and paid are compared only across saved and downloaded, never
                        // with each other. A payable of 205.00 with a paid of 0.00 therefore
                        // raises no flag when both sides agree.
                        if (txtSumm14DownloadTaxPaid.Text != txtSumm14SavedTaxPaid.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm14DownloadTaxPaid.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm14DownloadTaxPaid.Foreground = Brushes.Black;
                        }
                    }

                    // Table 15
                    Gstr9.Table15OtherInfoDemandsAndRefunds gstr9Table15DownloadData = gstr9DownloadedData.Table15_OtherInfoDemandsAndRefunds?.FirstOrDefault();
                    // Downloaded table 15 builds the same seven totals as the saved side before
                    // any of them is compared.
                    if (gstr9Table15DownloadData != null)
                    {
                        // For example, a refund claimed of 10 + 10 + 0 + 2 gives 22.00 on both
                        // sides when the stored fields agree.
                        txtSumm15DownloadRfdClaimed.Text = (Math.Round(gstr9Table15DownloadData?.RefundClaimedCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table15DownloadData?.RefundClaimedSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table15DownloadData?.RefundClaimedIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table15DownloadData?.RefundClaimedCess ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");

                        txtSumm15DownloadRfdSactioned.Text = (Math.Round(gstr9Table15DownloadData?.RefundSanctionedCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table15DownloadData?.RefundSanctionedSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table15DownloadData?.RefundSanctionedIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table15DownloadData?.RefundSanctionedCess ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");

                        txtSumm15DownloadRfdRejected.Text = (Math.Round(gstr9Table15DownloadData?.RefundRejectedCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table15DownloadData?.RefundRejectedSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table15DownloadData?.RefundRejectedIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table15DownloadData?.RefundRejectedCess ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");

                        txtSumm15DownloadRfdPending.Text = (Math.Round(gstr9Table15DownloadData?.RefundPendingCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table15DownloadData?.RefundPendingSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table15DownloadData?.RefundPendingIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table15DownloadData?.RefundPendingCess ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");

                        // The demand total adds the tax heads, interest, penalty and late fee,
                        // seven parts in all, like the saved demand total.
                        txtSumm15DownloadDmdOfTax.Text = (Math.Round(gstr9Table15DownloadData?.TaxDemandCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table15DownloadData?.TaxDemandSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table15DownloadData?.TaxDemandIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table15DownloadData?.TaxDemandCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table15DownloadData?.TaxDemandInterest ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table15DownloadData?.TaxDemandPenalty ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table15DownloadData?.TaxDemandLateFee ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");

                        txtSumm15DownloadDmdPaid.Text = (Math.Round(gstr9Table15DownloadData?.TaxDemandPaidCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table15DownloadData?.TaxDemandPaidSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table15DownloadData?.TaxDemandPaidIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table15DownloadData?.TaxDemandPaidCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table15DownloadData?.TaxDemandPaidInterest ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table15DownloadData?.TaxDemandPaidPenalty ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table15DownloadData?.TaxDemandPaidLateFee ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");

                        // Pending demand is read from its own downloaded fields, as on the saved
                        // side.
                        txtSumm15DownloadDmdPending.Text = (Math.Round(gstr9Table15DownloadData?.TaxDemandPendingCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table15DownloadData?.TaxDemandPendingSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table15DownloadData?.TaxDemandPendingIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table15DownloadData?.TaxDemandPendingCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table15DownloadData?.TaxDemandPendingInterest ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table15DownloadData?.TaxDemandPendingPenalty ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table15DownloadData?.TaxDemandPendingLateFee ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");

                        // All seven refund and demand totals are checked independently, each
                        // colouring only its own downloaded box.
                        if (txtSumm15DownloadRfdClaimed.Text != txtSumm15SavedRfdClaimed.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm15DownloadRfdClaimed.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm15DownloadRfdClaimed.Foreground = Brushes.Black;
                        }
                        // Sanctioned refunds are compared even when the claimed refunds already
                        // differ.
                        if (txtSumm15DownloadRfdSactioned.Text != txtSumm15SavedRfdSactioned.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm15DownloadRfdSactioned.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm15DownloadRfdSactioned.Foreground = Brushes.Black;
                        }
                        if (txtSumm15DownloadRfdRejected.Text != txtSumm15SavedRfdRejected.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm15DownloadRfdRejected.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm15DownloadRfdRejected.Foreground = Brushes.Black;
                        }
                        if (txtSumm15DownloadRfdPending.Text != txtSumm15SavedRfdPending.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm15DownloadRfdPending.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm15DownloadRfdPending.Foreground = Brushes.Black;
                        }

                        // The demand checks follow the refund checks. For example, saved 268.00
                        // against downloaded 218.00 turns this box red.
                        if (txtSumm15DownloadDmdOfTax.Text != txtSumm15SavedDmdOfTax.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm15DownloadDmdOfTax.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm15DownloadDmdOfTax.Foreground = Brushes.Black;
                        }
                        if (txtSumm15DownloadDmdPaid.Text != txtSumm15SavedDmdPaid.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm15DownloadDmdPaid.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm15DownloadDmdPaid.Foreground = Brushes.Black;
                        }
                        // Pending demand is the last table 15 check. It colours only its own box.
                        if (txtSumm15DownloadDmdPending.Text != txtSumm15SavedDmdPending.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm15DownloadDmdPending.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm15DownloadDmdPending.Foreground = Brushes.Black;
                        }
                    }

                    // Table 16
                    Gstr9.Table16SuppRecFromCompositionTaxPayerDeemedSupplyEtc gstr9Table16DownloadData = gstr9DownloadedData.Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc?.FirstOrDefault();
                    // Downloaded table 16 uses the saved side's three-part taxable value and
                    // two-part tax heads.
                    if (gstr9Table16DownloadData != null)
                    {
                        // This must stay the same three-part sum as the saved side for the text
                        // comparison to hold.
                        txtSumm16DownloadTaxableValue.Text = (Math.Round(gstr9Table16DownloadData?.CompositionSupplyTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(gstr9Table16DownloadData?.DeemedSupplyTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table16DownloadData?.GoodsSentNotReturnedTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");

                        // Downloaded CGST adds only deemed supply and goods sent but not returned.
                        // For example, 36 + 54 = 90.00.
                        txtSumm16DownloadCgst.Text = (Math.Round(gstr9Table16DownloadData?.DeemedSupplyCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table16DownloadData?.GoodsSentNotReturnedCgst ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");

                        txtSumm16DownloadSgst.Text = (Math.Round(gstr9Table16DownloadData?.DeemedSupplySgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table16DownloadData?.GoodsSentNotReturnedSgst ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");

                        txtSumm16DownloadIgst.Text = (Math.Round(gstr9Table16DownloadData?.DeemedSupplyIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table16DownloadData?.GoodsSentNotReturnedIgst ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");

                        txtSumm16DownloadCess.Text = (Math.Round(gstr9Table16DownloadData?.DeemedSupplyCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(gstr9Table16DownloadData?.GoodsSentNotReturnedCess ?? 0, 2, MidpointRounding.AwayFromZero)).ToString("N2");

                        // For example, saved 1,500.00 against downloaded 1,500.00 keeps the box
                        // black.
                        if (txtSumm16DownloadTaxableValue.Text != txtSumm16SavedTaxableValue.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm16DownloadTaxableValue.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm16DownloadTaxableValue.Foreground = Brushes.Black;
                        }
                        if (txtSumm16DownloadCgst.Text != txtSumm16SavedCgst.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm16DownloadCgst.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm16DownloadCgst.Foreground = Brushes.Black;
                        }
                        if (txtSumm16DownloadSgst.Text != txtSumm16SavedSgst.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm16DownloadSgst.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm16DownloadSgst.Foreground = Brushes.Black;
                        }
                        if (txtSumm16DownloadIgst.Text != txtSumm16SavedIgst.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm16DownloadIgst.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm16DownloadIgst.Foreground = Brushes.Black;
                        }
                        if (txtSumm16DownloadCess.Text != txtSumm16SavedCess.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm16DownloadCess.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm16DownloadCess.Foreground = Brushes.Black;
                        }
                    }

                    // Table 17
                    if (gstr9DownloadedData?.Table17_HsnOutSupplySummary?.Count() > 0)
                    {
                        // Downloaded table 17 runs only when its collection has rows. The count is
                        // written as plain integer text so that it can be compared as a string.
                        txtSumm17DownloadNoOfRecords.Text = gstr9DownloadedData?.Table17_HsnOutSupplySummary?.Count().ToString();
                        // Sums are taken over all downloaded rows and rounded once, the same as
                        // the saved table 17 sums.
                        txtSumm17DownloadTaxableValue.Text = Math.Round(gstr9DownloadedData?.Table17_HsnOutSupplySummary?.Sum(x => x.TaxableValue) ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        txtSumm17DownloadCgst.Text = Math.Round(gstr9DownloadedData?.Table17_HsnOutSupplySummary?.Sum(x => x.Cgst) ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        txtSumm17DownloadSgst.Text = Math.Round(gstr9DownloadedData?.Table17_HsnOutSupplySummary?.Sum(x => x.Sgst) ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        txtSumm17DownloadIgst.Text = Math.Round(gstr9DownloadedData?.Table17_HsnOutSupplySummary?.Sum(x => x.Igst) ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        txtSumm17DownloadCess.Text = Math.Round(gstr9DownloadedData?.Table17_HsnOutSupplySummary?.Sum(x => x.Cess) ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        // A difference in row count marks a mismatch even when the summed amounts
                        // agree.
                        if (txtSumm17DownloadNoOfRecords.Text != txtSumm17SavedNoOfRecords.Text)
                        {
                            // For example, 12 saved rows against 13 downloaded rows turns the
                            // count red, even if the thirteenth row carries only zeros.
                            IsSummaryMatch = false;
                            txtSumm17DownloadNoOfRecords.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm17DownloadNoOfRecords.Foreground = Brushes.Black;
                        }
                        // With downloaded rows but no saved rows, the saved boxes are blank and
                        // every table 17 check fails.
                        if (txtSumm17DownloadTaxableValue.Text != txtSumm17SavedTaxableValue.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm17DownloadTaxableValue.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm17DownloadTaxableValue.Foreground = Brushes.Black;
                        }
                        // For example, rows of 0.004 and 0.004 show 0.01 on both sides, so equal
                        // rows match even though each row alone would round to 0.00.
                        if (txtSumm17DownloadCgst.Text != txtSumm17SavedCgst.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm17DownloadCgst.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm17DownloadCgst.Foreground = Brushes.Black;
                        }

                        if (txtSumm17DownloadSgst.Text != txtSumm17SavedSgst.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm17DownloadSgst.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm17DownloadSgst.Foreground = Brushes.Black;
                        }

                        if (txtSumm17DownloadIgst.Text != txtSumm17SavedIgst.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm17DownloadIgst.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm17DownloadIgst.Foreground = Brushes.Black;
                        }
                        if (txtSumm17DownloadCess.Text != txtSumm17SavedCess.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm17DownloadCess.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm17DownloadCess.Foreground = Brushes.Black;
                        }
                    }

                    // Table 18
                    if (gstr9DownloadedData?.Table18_HsnInSupplySummary?.Count() > 0)
                    {
                        // Downloaded table 18 mirrors table 17: the count first, then five sums
                        // each rounded once.
                        txtSumm18DownloadNoOfRecords.Text = gstr9DownloadedData?.Table18_HsnInSupplySummary?.Count().ToString();
                        // The downloaded HSN sums are rounded once after summing, the same as the
                        // saved side.
                        txtSumm18DownloadTaxableValue.Text = Math.Round(gstr9DownloadedData?.Table18_HsnInSupplySummary?.Sum(x => x.TaxableValue) ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        txtSumm18DownloadCgst.Text = Math.Round(gstr9DownloadedData?.Table18_HsnInSupplySummary?.Sum(x => x.Cgst) ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        txtSumm18DownloadSgst.Text = Math.Round(gstr9DownloadedData?.Table18_HsnInSupplySummary?.Sum(x => x.Sgst) ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        txtSumm18DownloadIgst.Text = Math.Round(gstr9DownloadedData?.Table18_HsnInSupplySummary?.Sum(x => x.Igst) ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        txtSumm18DownloadCess.Text = Math.Round(gstr9DownloadedData?.Table18_HsnInSupplySummary?.Sum(x => x.Cess) ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        // The count is compared as text. For example, "9" and "10" differ, so any
                        // change in the number of rows raises a mismatch.
                        if (txtSumm18DownloadNoOfRecords.Text != txtSumm18SavedNoOfRecords.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm18DownloadNoOfRecords.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm18DownloadNoOfRecords.Foreground = Brushes.Black;
                        }
                        // For example, saved 600.60 against downloaded 600.61 differs by one cent,
                        // and the taxable value box turns red.
                        if (txtSumm18DownloadTaxableValue.Text != txtSumm18SavedTaxableValue.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm18DownloadTaxableValue.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm18DownloadTaxableValue.Foreground = Brushes.Black;
                        }
                        if (txtSumm18DownloadCgst.Text != txtSumm18SavedCgst.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm18DownloadCgst.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm18DownloadCgst.Foreground = Brushes.Black;
                        }

                        if (txtSumm18DownloadSgst.Text != txtSumm18SavedSgst.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm18DownloadSgst.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm18DownloadSgst.Foreground = Brushes.Black;
                        }

                        if (txtSumm18DownloadIgst.Text != txtSumm18SavedIgst.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm18DownloadIgst.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm18DownloadIgst.Foreground = Brushes.Black;
                        }

                        // Cess is the last check in the method. After it, IsSummaryMatch holds
                        // true only if no compared box differed.
                        if (txtSumm18DownloadCess.Text != txtSumm18SavedCess.Text)
                        {
                            IsSummaryMatch = false;
                            txtSumm18DownloadCess.Foreground = Brushes.Red;
                        }
                        else
                        {
                            txtSumm18DownloadCess.Foreground = Brushes.Black;
                        }
                    }
                }
                #endregion Downloaded Data Summary
            }
            catch (Exception ex)
            {
                // Any failure, including database errors in the two queries, is logged through the
                // progress panel. Boxes filled before the failure keep their new text, and
                // IsSummaryMatch keeps whatever value it had reached.
                Logger.DBError(ex, ProgressPanel);
            }
        } 
        #endregion
        #endregion
    }
}
