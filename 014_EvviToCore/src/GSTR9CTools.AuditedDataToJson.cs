/*
 * Copies an in-memory Gstr9C model into the audited-data JSON model of a GSTR-9C statement, one
 * section at a time, by assigning into the object the caller supplies. Each table section reads
 * only the first row of its source list. It rounds every amount to two decimals and turns null
 * numbers into 0 and null strings into empty text. Reason sections instead copy every row, ordered
 * by Id. Some sections add a row only when one of its amounts is non-zero, while others write
 * fixed rows. The year parsed from FilingPeriod gates several fields: some appear only up to 2020,
 * others from 2021 or from 2025.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    public static partial class GSTR9CTools
    {
        /// <summary>
        /// Fills the target in place and returns nothing, so callers read the result from the
        /// object they passed in. The sections are independent: each checks its own source list,
        /// and a section whose list is null leaves the matching target property as it was. No value
        /// here is computed from another. Totals, differences and unreconciled amounts are copied
        /// as stored in gstr9C, apart from rounding. If a year parse throws partway through, the
        /// sections before it stay written and the ones after it are not touched.
        /// </summary>
        public static void AssignAuditedData(Gstr9C gstr9C, JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData jGSTR9CAuditedData)
        {
            // Every step sits inside this check, so a null gstr9C makes the call do nothing.
            // Inside it gstr9C is non-null, so each ?. on gstr9C below yields null only through
            // the property it reads, and ?? "" then supplies empty text.
            if (gstr9C != null)
            {
                if (jGSTR9CAuditedData == null)
                {
                    jGSTR9CAuditedData = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData();
                }
                // Header strings are copied with null turned into empty text, so these target
                // fields are not left null. A whitespace-only value is kept exactly as it is.
                jGSTR9CAuditedData.gstin = gstr9C?.GSTIN ?? "";
                // fp receives the raw FilingPeriod text. Every year test later in the method
                // parses this same source value again rather than reading fp back.
                jGSTR9CAuditedData.fp = gstr9C?.FilingPeriod ?? "";
                jGSTR9CAuditedData.lgl_name = gstr9C?.LegalName ?? "";
                jGSTR9CAuditedData.trd_name = gstr9C?.trd_name ?? "";
                jGSTR9CAuditedData.act_name = gstr9C?.ActName ?? "";
                // The filing year is the four characters after the first two of FilingPeriod. For
                // "032020", Substring(2, 4) gives "2020", Convert.ToInt32 gives 2020, and the test
                // passes; "032021" gives 2021 and skips it. A null FilingPeriod throws
                // NullReferenceException, fewer than six characters throws
                // ArgumentOutOfRangeException, and non-digits throw FormatException. Because this
                // runs before any table, such input stops the mapping after only the header fields
                // are written.
                if (Convert.ToInt32(gstr9C.FilingPeriod.Substring(2, 4)) <= 2020)
                {
                    // isauditor is written only for years up to 2020. For later years the target
                    // keeps whatever value it already held.
                    jGSTR9CAuditedData.isauditor = gstr9C?.IsAuditor ?? "";
                }
                // Unlike isauditor, the ARN, its date, the signatory name and the designation are
                // written for every filing year, again with null turned into empty text.
                jGSTR9CAuditedData.arn = gstr9C?.Arn ?? "";
                jGSTR9CAuditedData.arn_date = gstr9C?.ArnDate ?? "";
                jGSTR9CAuditedData.signatoryname = gstr9C?.SignatoryName ?? "";
                jGSTR9CAuditedData.designation = gstr9C?.Designation ?? "";
                //Table5

                if (gstr9C.Table5_ReconciliationOfGrossTurnover != null)
                {
                    // Table 5 is built from a single row: FirstOrDefault takes the first element
                    // and ignores any others. An empty but non-null list gives null here. Every ??
                    // 0 then applies, and table5 is still created with all amounts 0, unlike the
                    // reason sections, which need at least one element.
                    var firstItem = gstr9C.Table5_ReconciliationOfGrossTurnover.FirstOrDefault();
                    // A fresh Table5 replaces any table5 the target already had, so no figure from
                    // an earlier fill survives in this section.
                    jGSTR9CAuditedData.table5 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table5();
                    // Math.Round with two digits sends exact midpoints to the even neighbour:
                    // 10.125 becomes 10.12 while 10.375 becomes 10.38. Every amount in this method
                    // is rounded the same way before it is stored.
                    jGSTR9CAuditedData.table5.turnovr = Math.Round(firstItem?.Turnover ?? 0, 2);
                    jGSTR9CAuditedData.table5.unbil_rev_beg = Math.Round(firstItem?.UnbilledRevAtBegFY ?? 0, 2);
                    jGSTR9CAuditedData.table5.unadj_adv_end = Math.Round(firstItem?.UnadjustedAdvancesAtEndFY ?? 0, 2);
                    jGSTR9CAuditedData.table5.dmd_sup = Math.Round(firstItem?.DeemedSupply ?? 0, 2);
                    jGSTR9CAuditedData.table5.crd_nts_issued = Math.Round(firstItem?.CreditNotesIssuedAfterEndOfFY ?? 0, 2);
                    jGSTR9CAuditedData.table5.trd_dis = Math.Round(firstItem?.TradeDiscountsAccounted ?? 0, 2);
                    // This amount is copied like the rest of Table 5. No year test applies to it,
                    // so it is written for every filing period.
                    jGSTR9CAuditedData.table5.turnovr_apr_jun = Math.Round(firstItem?.TurnoverAprToJun2017 ?? 0, 2);
                    jGSTR9CAuditedData.table5.unbil_rev_end = Math.Round(firstItem?.UnbilledRevAtEndFY ?? 0, 2);
                    jGSTR9CAuditedData.table5.unadj_adv_beg = Math.Round(firstItem?.UnadjustedAdvancesAtBegFY ?? 0, 2);
                    jGSTR9CAuditedData.table5.crd_note_acc = Math.Round(firstItem?.CreditNotesAccounted ?? 0, 2);
                    jGSTR9CAuditedData.table5.adj_dta = Math.Round(firstItem?.AdjustmentOnSupplySezToDtaUnit ?? 0, 2);
                    jGSTR9CAuditedData.table5.turnovr_comp = Math.Round(firstItem?.TurnoverForCompositionSchemePeriod ?? 0, 2);
                    jGSTR9CAuditedData.table5.adj_turn_sec = Math.Round(firstItem?.AdjustmentInTurnoverSec15 ?? 0, 2);
                    jGSTR9CAuditedData.table5.adj_turn_fef = Math.Round(firstItem?.AdjustmentInTurnoverDueToForeignExchangeFluctuation ?? 0, 2);
                    jGSTR9CAuditedData.table5.adj_turn_othrsn = Math.Round(firstItem?.AdjustmentInTurnoverDueToOtherReason ?? 0, 2);
                    // The adjusted annual turnover, the figure declared in GSTR-9 and the
                    // unreconciled turnover are copied as stored, not recomputed from the lines
                    // above. The JSON therefore holds exactly what the model holds, whether or not
                    // it equals the sum of the other Table 5 lines.
                    jGSTR9CAuditedData.table5.annul_turn_adj = Math.Round(firstItem?.AnnualTurnoverAfterAdjustment ?? 0, 2);
                    jGSTR9CAuditedData.table5.annul_turn_decl = Math.Round(firstItem?.AnnualTurnoverDeclaredInGstr9 ?? 0, 2);
                    jGSTR9CAuditedData.table5.unrec_turnovr = Math.Round(firstItem?.UnReconciledTurnover ?? 0, 2);
                }

                //Table6

                if (gstr9C.Table6_ReasonsForReconciled != null && gstr9C.Table6_ReasonsForReconciled.Count > 0)
                {
                    // Reason sections are created only when the list has at least one element. A
                    // null or empty list leaves table6 unset instead of producing an empty rsn
                    // list.
                    jGSTR9CAuditedData.table6 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.GSTR9CReasons();
                    // The rsn list is new on every call, so rows are never appended to reasons
                    // left over from an earlier fill.
                    jGSTR9CAuditedData.table6.rsn = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.GSTR9CReasons.Reasons>();
                    // Rows are emitted in ascending Id, not in list order: Ids 3, 1, 2 come out as
                    // 1, 2, 3. OrderBy is a stable sort, so entries sharing an Id keep their
                    // relative order from the list.
                    foreach (var item in gstr9C.Table6_ReasonsForReconciled.OrderBy(x => x.Id))
                    {
                        var item5 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.GSTR9CReasons.Reasons();
                        // A missing reason number or description becomes empty text rather than
                        // null. Both are copied as text, with no parsing or trimming.
                        item5.number = item?.ReasonNo ?? "";
                        item5.desc = item?.ReasonsDescription ?? "";
                        jGSTR9CAuditedData.table6.rsn.Add(item5);
                    }
                }

                //Table7

                if (gstr9C.Table7_ReconciliationOfTaxableTurnover != null)
                {
                    // Table 7 follows the Table 5 pattern. Only the first row is read, and an
                    // empty list still yields a table7 whose amounts are all 0.
                    var firstItem = gstr9C.Table7_ReconciliationOfTaxableTurnover.FirstOrDefault();
                    jGSTR9CAuditedData.table7 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table7();
                    jGSTR9CAuditedData.table7.annul_turn_adj = Math.Round(firstItem?.AnnualTurnoverAfterAdjustments ?? 0, 2);
                    jGSTR9CAuditedData.table7.othr_turnovr = Math.Round(firstItem?.OtherTurnoverExemptedNilRatedNonGstNoSupply ?? 0, 2);
                    jGSTR9CAuditedData.table7.zero_sup = Math.Round(firstItem?.ZeroRatedSuppliesWithoutPaymentOfTax ?? 0, 2);
                    jGSTR9CAuditedData.table7.rev_sup = Math.Round(firstItem?.ReverseChargeSupply ?? 0, 2);
                    // The taxable turnover after adjustment, the GSTR-9 figure and the
                    // unreconciled difference are copied side by side. No subtraction between them
                    // takes place here.
                    jGSTR9CAuditedData.table7.tax_turn_adj = Math.Round(firstItem?.TaxableTurnoverAsPerAdjustment ?? 0, 2);
                    jGSTR9CAuditedData.table7.tax_turn_annul = Math.Round(firstItem?.TaxableTurnoverDeclaredInGstr9 ?? 0, 2);
                    jGSTR9CAuditedData.table7.unrec_tax_turn = Math.Round(firstItem?.UnreconciledTaxableTurnover ?? 0, 2);
                    // rev_sup_ecom is written only from 2025 on. Substring(2) keeps every
                    // character after the first two, which equals the four-digit year when
                    // FilingPeriod is six characters long. "032025" gives 2025 and passes, while
                    // "032024" gives 2024 and leaves rev_sup_ecom unassigned on the new Table7.
                    if (!string.IsNullOrEmpty(gstr9C.FilingPeriod) && Convert.ToInt32(gstr9C.FilingPeriod.Substring(2)) >= 2025)
                    {
                        jGSTR9CAuditedData.table7.rev_sup_ecom = Math.Round(firstItem?.Rev_Sup_Ecom ?? 0, 2);
                    }
                }

                //Table8

                if (gstr9C.Table8_ReasonsForReconciled != null && gstr9C.Table8_ReasonsForReconciled.Count > 0)
                {
                    // Table 8 uses the same reason-row shape as Table 6 and the same rules: it is
                    // created only for a non-empty list, rows are ordered by Id, and nulls become
                    // empty text.
                    jGSTR9CAuditedData.table8 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.GSTR9CReasons();
                    jGSTR9CAuditedData.table8.rsn = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.GSTR9CReasons.Reasons>();
                    // Sorting happens on a query over the model list, so the source collection
                    // itself is left in its original order.
                    foreach (var item in gstr9C.Table8_ReasonsForReconciled.OrderBy(x => x.Id))
                    {
                        var item8 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.GSTR9CReasons.Reasons();
                        item8.number = item?.ReasonNo ?? "";
                        item8.desc = item?.ReasonsDescription ?? "";
                        jGSTR9CAuditedData.table8.rsn.Add(item8);
                    }
                }

                //Table9
                if (gstr9C.Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable != null)
                {
                    // Table 9 reads the first row only. Each tax-rate bracket becomes a separate
                    // entry in rate, and fixed payment groups follow the brackets.
                    var firstItem = gstr9C.Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable.FirstOrDefault();
                    jGSTR9CAuditedData.table9 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table9();
                    // rate starts null and is created only when the first non-zero bracket is
                    // found. If every bracket is zero, rate stays null instead of holding an empty
                    // list.
                    jGSTR9CAuditedData.table9.rate = null;
                    // A bracket is emitted when any of its five amounts is non-zero, and negative
                    // values count as non-zero. The test uses the unrounded values, so a CGST of
                    // 0.004 with everything else 0 still adds a row, which then shows 0.00 in
                    // every field after rounding.
                    if ((firstItem?.TaxableValue5Percent ?? 0) != 0 ||
                        (firstItem?.Cgst5Percent ?? 0) != 0 ||
                        (firstItem?.Sgst5Percent ?? 0) != 0 ||
                        (firstItem?.Igst5Percent ?? 0) != 0 ||
                        (firstItem?.Cess5Percent ?? 0) != 0)
                    {
                        // Each bracket repeats this null check because any bracket may be the
                        // first non-zero one. Without it, Add would throw NullReferenceException
                        // on a null list.
                        if (jGSTR9CAuditedData.table9.rate == null)
                        {
                            jGSTR9CAuditedData.table9.rate = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table9.Rate>();
                        }

                        var rate5 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table9.Rate();
                        // desc carries the rate as a text label. The order of entries in rate
                        // follows the order of these blocks, not the numeric rate.
                        rate5.desc = "5";
                        rate5.tax_val = Math.Round(firstItem?.TaxableValue5Percent ?? 0, 2);
                        rate5.cgst = Math.Round(firstItem?.Cgst5Percent ?? 0, 2);
                        rate5.sgst = Math.Round(firstItem?.Sgst5Percent ?? 0, 2);
                        rate5.igst = Math.Round(firstItem?.Igst5Percent ?? 0, 2);
                        rate5.cess = Math.Round(firstItem?.Cess5Percent ?? 0, 2);
                        // Each bracket adds exactly one entry, so the length of rate equals the
                        // number of brackets that passed their test.
                        jGSTR9CAuditedData.table9.rate.Add(rate5);
                    }

                    // The RC bracket has its own amount fields and its own entry, placed right
                    // after the plain bracket of the same rate. A return with both non-zero gets
                    // two rows, "5" then "5RC".
                    if ((firstItem?.TaxableValue5PercentRC ?? 0) != 0 ||
                        (firstItem?.Cgst5PercentRC ?? 0) != 0 ||
                        (firstItem?.Sgst5PercentRC ?? 0) != 0 ||
                        (firstItem?.Igst5PercentRC ?? 0) != 0 ||
                        (firstItem?.Cess5PercentRC ?? 0) != 0)
                    {
                        if (jGSTR9CAuditedData.table9.rate == null)
                        {
                            jGSTR9CAuditedData.table9.rate = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table9.Rate>();
                        }

                        var rate5RC = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table9.Rate();
                        rate5RC.desc = "5RC";
                        rate5RC.tax_val = Math.Round(firstItem?.TaxableValue5PercentRC ?? 0, 2);
                        rate5RC.cgst = Math.Round(firstItem?.Cgst5PercentRC ?? 0, 2);
                        rate5RC.sgst = Math.Round(firstItem?.Sgst5PercentRC ?? 0, 2);
                        rate5RC.igst = Math.Round(firstItem?.Igst5PercentRC ?? 0, 2);
                        rate5RC.cess = Math.Round(firstItem?.Cess5PercentRC ?? 0, 2);
                        jGSTR9CAuditedData.table9.rate.Add(rate5RC);
                    }
                    // The 6% bracket exists only from 2021. For 2020 or earlier the block is
                    // skipped, and any non-zero 6% amounts are not written into Table 9. The year
                    // is parsed again with the same Substring(2, 4) rule as the header check.
                    if (Convert.ToInt32(gstr9C.FilingPeriod.Substring(2, 4)) >= 2021)
                    {
                        // Inside the year gate, the same any-of-five non-zero rule applies as for
                        // the other brackets.
                        if ((firstItem?.TaxableValue6Percent ?? 0) != 0 ||
                        (firstItem?.Cgst6Percent ?? 0) != 0 ||
                        (firstItem?.Sgst6Percent ?? 0) != 0 ||
                        (firstItem?.Igst6Percent ?? 0) != 0 ||
                        (firstItem?.Cess6Percent ?? 0) != 0)
                        {
                            if (jGSTR9CAuditedData.table9.rate == null)
                            {
                                jGSTR9CAuditedData.table9.rate = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table9.Rate>();
                            }

                            // When present, the 6% row lands after "5" and "5RC" and before "12",
                            // because of where this block sits.
                            var rate6 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table9.Rate();
                            rate6.desc = "6";
                            rate6.tax_val = Math.Round(firstItem?.TaxableValue6Percent ?? 0, 2);
                            rate6.cgst = Math.Round(firstItem?.Cgst6Percent ?? 0, 2);
                            rate6.sgst = Math.Round(firstItem?.Sgst6Percent ?? 0, 2);
                            rate6.igst = Math.Round(firstItem?.Igst6Percent ?? 0, 2);
                            rate6.cess = Math.Round(firstItem?.Cess6Percent ?? 0, 2);
                            jGSTR9CAuditedData.table9.rate.Add(rate6);
                        }
                    }

                    // The 12% bracket uses the same any-non-zero rule. A 2021 return with only 5%
                    // and 12% amounts yields rows "5" then "12".
                    if ((firstItem?.TaxableValue12Percent ?? 0) != 0 ||
                        (firstItem?.Cgst12Percent ?? 0) != 0 ||
                        (firstItem?.Sgst12Percent ?? 0) != 0 ||
                        (firstItem?.Igst12Percent ?? 0) != 0 ||
                        (firstItem?.Cess12Percent ?? 0) != 0)
                    {
                        if (jGSTR9CAuditedData.table9.rate == null)
                        {
                            jGSTR9CAuditedData.table9.rate = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table9.Rate>();
                        }

                        var rate12 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table9.Rate();
                        rate12.desc = "12";
                        rate12.tax_val = Math.Round(firstItem?.TaxableValue12Percent ?? 0, 2);
                        rate12.cgst = Math.Round(firstItem?.Cgst12Percent ?? 0, 2);
                        rate12.sgst = Math.Round(firstItem?.Sgst12Percent ?? 0, 2);
                        rate12.igst = Math.Round(firstItem?.Igst12Percent ?? 0, 2);
                        rate12.cess = Math.Round(firstItem?.Cess12Percent ?? 0, 2);
                        jGSTR9CAuditedData.table9.rate.Add(rate12);
                    }

                    // 12RC reads its own RC-suffixed fields and is independent of the plain 12%
                    // bracket, so either may appear without the other.
                    if ((firstItem?.TaxableValue12PercentRC ?? 0) != 0 ||
                        (firstItem?.Cgst12PercentRC ?? 0) != 0 ||
                        (firstItem?.Sgst12PercentRC ?? 0) != 0 ||
                        (firstItem?.Igst12PercentRC ?? 0) != 0 ||
                        (firstItem?.Cess12PercentRC ?? 0) != 0)
                    {
                        if (jGSTR9CAuditedData.table9.rate == null)
                        {
                            jGSTR9CAuditedData.table9.rate = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table9.Rate>();
                        }

                        var rate12RC = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table9.Rate();
                        rate12RC.desc = "12RC";
                        rate12RC.tax_val = Math.Round(firstItem?.TaxableValue12PercentRC ?? 0, 2);
                        rate12RC.cgst = Math.Round(firstItem?.Cgst12PercentRC ?? 0, 2);
                        rate12RC.sgst = Math.Round(firstItem?.Sgst12PercentRC ?? 0, 2);
                        rate12RC.igst = Math.Round(firstItem?.Igst12PercentRC ?? 0, 2);
                        rate12RC.cess = Math.Round(firstItem?.Cess12PercentRC ?? 0, 2);
                        jGSTR9CAuditedData.table9.rate.Add(rate12RC);
                    }

                    // The 18% bracket is checked on its five unrounded amounts, like the brackets
                    // before it.
                    if ((firstItem?.TaxableValue18Percent ?? 0) != 0 ||
                        (firstItem?.Cgst18Percent ?? 0) != 0 ||
                        (firstItem?.Sgst18Percent ?? 0) != 0 ||
                        (firstItem?.Igst18Percent ?? 0) != 0 ||
                        (firstItem?.Cess18Percent ?? 0) != 0)
                    {
                        if (jGSTR9CAuditedData.table9.rate == null)
                        {
                            jGSTR9CAuditedData.table9.rate = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table9.Rate>();
                        }

                        var rate18 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table9.Rate();
                        rate18.desc = "18";
                        rate18.tax_val = Math.Round(firstItem?.TaxableValue18Percent ?? 0, 2);
                        rate18.cgst = Math.Round(firstItem?.Cgst18Percent ?? 0, 2);
                        rate18.sgst = Math.Round(firstItem?.Sgst18Percent ?? 0, 2);
                        rate18.igst = Math.Round(firstItem?.Igst18Percent ?? 0, 2);
                        rate18.cess = Math.Round(firstItem?.Cess18Percent ?? 0, 2);
                        jGSTR9CAuditedData.table9.rate.Add(rate18);
                    }

                    // The 18RC bracket is placed directly after 18% when both are present.
                    if ((firstItem?.TaxableValue18PercentRC ?? 0) != 0 ||
                        (firstItem?.Cgst18PercentRC ?? 0) != 0 ||
                        (firstItem?.Sgst18PercentRC ?? 0) != 0 ||
                        (firstItem?.Igst18PercentRC ?? 0) != 0 ||
                        (firstItem?.Cess18PercentRC ?? 0) != 0)
                    {
                        if (jGSTR9CAuditedData.table9.rate == null)
                        {
                            jGSTR9CAuditedData.table9.rate = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table9.Rate>();
                        }

                        var rate18RC = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table9.Rate();
                        rate18RC.desc = "18RC";
                        rate18RC.tax_val = Math.Round(firstItem?.TaxableValue18PercentRC ?? 0, 2);
                        rate18RC.cgst = Math.Round(firstItem?.Cgst18PercentRC ?? 0, 2);
                        rate18RC.sgst = Math.Round(firstItem?.Sgst18PercentRC ?? 0, 2);
                        rate18RC.igst = Math.Round(firstItem?.Igst18PercentRC ?? 0, 2);
                        rate18RC.cess = Math.Round(firstItem?.Cess18PercentRC ?? 0, 2);
                        jGSTR9CAuditedData.table9.rate.Add(rate18RC);
                    }

                    // The 28% bracket follows the same inclusion test.
                    if ((firstItem?.TaxableValue28Percent ?? 0) != 0 ||
                        (firstItem?.Cgst28Percent ?? 0) != 0 ||
                        (firstItem?.Sgst28Percent ?? 0) != 0 ||
                        (firstItem?.Igst28Percent ?? 0) != 0 ||
                        (firstItem?.Cess28Percent ?? 0) != 0)
                    {
                        if (jGSTR9CAuditedData.table9.rate == null)
                        {
                            jGSTR9CAuditedData.table9.rate = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table9.Rate>();
                        }

                        var rate28 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table9.Rate();
                        rate28.desc = "28";
                        rate28.tax_val = Math.Round(firstItem?.TaxableValue28Percent ?? 0, 2);
                        rate28.cgst = Math.Round(firstItem?.Cgst28Percent ?? 0, 2);
                        rate28.sgst = Math.Round(firstItem?.Sgst28Percent ?? 0, 2);
                        rate28.igst = Math.Round(firstItem?.Igst28Percent ?? 0, 2);
                        rate28.cess = Math.Round(firstItem?.Cess28Percent ?? 0, 2);
                        jGSTR9CAuditedData.table9.rate.Add(rate28);
                    }

                    // 28RC is the last of the base and RC pairs. The lower rates follow it.
                    if ((firstItem?.TaxableValue28PercentRC ?? 0) != 0 ||
                        (firstItem?.Cgst28PercentRC ?? 0) != 0 ||
                        (firstItem?.Sgst28PercentRC ?? 0) != 0 ||
                        (firstItem?.Igst28PercentRC ?? 0) != 0 ||
                        (firstItem?.Cess28PercentRC ?? 0) != 0)
                    {
                        if (jGSTR9CAuditedData.table9.rate == null)
                        {
                            jGSTR9CAuditedData.table9.rate = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table9.Rate>();
                        }

                        var rate28RC = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table9.Rate();
                        rate28RC.desc = "28RC";
                        rate28RC.tax_val = Math.Round(firstItem?.TaxableValue28PercentRC ?? 0, 2);
                        rate28RC.cgst = Math.Round(firstItem?.Cgst28PercentRC ?? 0, 2);
                        rate28RC.sgst = Math.Round(firstItem?.Sgst28PercentRC ?? 0, 2);
                        rate28RC.igst = Math.Round(firstItem?.Igst28PercentRC ?? 0, 2);
                        rate28RC.cess = Math.Round(firstItem?.Cess28PercentRC ?? 0, 2);
                        jGSTR9CAuditedData.table9.rate.Add(rate28RC);
                    }


                    // The 3% bracket comes after 28RC, so rows are not in ascending rate order. A
                    // return with 3% and 18% amounts lists "18" before "3".
                    if ((firstItem?.TaxableValue3Percent ?? 0) != 0 ||
                        (firstItem?.Cgst3Percent ?? 0) != 0 ||
                        (firstItem?.Sgst3Percent ?? 0) != 0 ||
                        (firstItem?.Igst3Percent ?? 0) != 0 ||
                        (firstItem?.Cess3Percent ?? 0) != 0)
                    {
                        if (jGSTR9CAuditedData.table9.rate == null)
                        {
                            jGSTR9CAuditedData.table9.rate = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table9.Rate>();
                        }

                        var rate3 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table9.Rate();
                        rate3.desc = "3";
                        rate3.tax_val = Math.Round(firstItem?.TaxableValue3Percent ?? 0, 2);
                        rate3.cgst = Math.Round(firstItem?.Cgst3Percent ?? 0, 2);
                        rate3.sgst = Math.Round(firstItem?.Sgst3Percent ?? 0, 2);
                        rate3.igst = Math.Round(firstItem?.Igst3Percent ?? 0, 2);
                        rate3.cess = Math.Round(firstItem?.Cess3Percent ?? 0, 2);
                        jGSTR9CAuditedData.table9.rate.Add(rate3);
                    }

                    // The 0.25% bracket reads the Pt25 fields and is labelled "0.25".
                    if ((firstItem?.TaxableValuePt25Percent ?? 0) != 0 ||
                        (firstItem?.CgstPt25Percent ?? 0) != 0 ||
                        (firstItem?.SgstPt25Percent ?? 0) != 0 ||
                        (firstItem?.IgstPt25Percent ?? 0) != 0 ||
                        (firstItem?.CessPt25Percent ?? 0) != 0)
                    {
                        if (jGSTR9CAuditedData.table9.rate == null)
                        {
                            jGSTR9CAuditedData.table9.rate = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table9.Rate>();
                        }

                        var ratePt25 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table9.Rate();
                        ratePt25.desc = "0.25";
                        ratePt25.tax_val = Math.Round(firstItem?.TaxableValuePt25Percent ?? 0, 2);
                        ratePt25.cgst = Math.Round(firstItem?.CgstPt25Percent ?? 0, 2);
                        ratePt25.sgst = Math.Round(firstItem?.SgstPt25Percent ?? 0, 2);
                        ratePt25.igst = Math.Round(firstItem?.IgstPt25Percent ?? 0, 2);
                        ratePt25.cess = Math.Round(firstItem?.CessPt25Percent ?? 0, 2);
                        jGSTR9CAuditedData.table9.rate.Add(ratePt25);
                    }

                    // The 0.10% bracket reads the Pt10 fields. Its label here is "0.10", while
                    // Table 11 and add_liab write "0.1" for the same fields, so anything matching
                    // rows by desc must use each section's own text.
                    if ((firstItem?.TaxableValuePt10Percent ?? 0) != 0 ||
                        (firstItem?.CgstPt10Percent ?? 0) != 0 ||
                        (firstItem?.SgstPt10Percent ?? 0) != 0 ||
                        (firstItem?.IgstPt10Percent ?? 0) != 0 ||
                        (firstItem?.CessPt10Percent ?? 0) != 0)
                    {
                        if (jGSTR9CAuditedData.table9.rate == null)
                        {
                            jGSTR9CAuditedData.table9.rate = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table9.Rate>();
                        }

                        var ratePt10 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table9.Rate();
                        ratePt10.desc = "0.10";
                        ratePt10.tax_val = Math.Round(firstItem?.TaxableValuePt10Percent ?? 0, 2);
                        ratePt10.cgst = Math.Round(firstItem?.CgstPt10Percent ?? 0, 2);
                        ratePt10.sgst = Math.Round(firstItem?.SgstPt10Percent ?? 0, 2);
                        ratePt10.igst = Math.Round(firstItem?.IgstPt10Percent ?? 0, 2);
                        ratePt10.cess = Math.Round(firstItem?.CessPt10Percent ?? 0, 2);
                        jGSTR9CAuditedData.table9.rate.Add(ratePt10);
                    }

                    // The Others bracket, like 6%, exists only from 2021 and is the last rate row
                    // when present. For 2020 or earlier its amounts are not written.
                    if (Convert.ToInt32(gstr9C.FilingPeriod.Substring(2, 4)) >= 2021)
                    {
                        if ((firstItem?.TaxableValueOtherPercent ?? 0) != 0 ||
                        (firstItem?.CgstOtherPercent ?? 0) != 0 ||
                        (firstItem?.SgstOtherPercent ?? 0) != 0 ||
                        (firstItem?.IgstOtherPercent ?? 0) != 0 ||
                        (firstItem?.CessOtherPercent ?? 0) != 0)
                        {
                            // This null check is still needed: Others can be the only non-zero
                            // bracket, and then this block creates the list.
                            if (jGSTR9CAuditedData.table9.rate == null)
                            {
                                jGSTR9CAuditedData.table9.rate = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table9.Rate>();
                            }

                            var rateOther = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table9.Rate();
                            rateOther.desc = "Others";
                            rateOther.tax_val = Math.Round(firstItem?.TaxableValueOtherPercent ?? 0, 2);
                            rateOther.cgst = Math.Round(firstItem?.CgstOtherPercent ?? 0, 2);
                            rateOther.sgst = Math.Round(firstItem?.SgstOtherPercent ?? 0, 2);
                            rateOther.igst = Math.Round(firstItem?.IgstOtherPercent ?? 0, 2);
                            rateOther.cess = Math.Round(firstItem?.CessOtherPercent ?? 0, 2);
                            jGSTR9CAuditedData.table9.rate.Add(rateOther);
                        }
                    }

                    // Interest, late fee, penalty and other amounts each get an object only when
                    // one of their four components is non-zero. Otherwise the property stays as
                    // the freshly created Table9 left it.
                    if ((firstItem?.InterestCgst ?? 0) != 0 || (firstItem?.InterestSgst ?? 0) != 0 || (firstItem?.InterestIgst ?? 0) != 0 || (firstItem?.InterestCess ?? 0) != 0)
                    {
                        // TaxWithCgstSgstIgstAndCess is the shared shape for every
                        // CGST/SGST/IGST/cess group in this method, and each group gets its own
                        // instance.
                        jGSTR9CAuditedData.table9.inter = new JsonModels.GSTR9CJson.TaxWithCgstSgstIgstAndCess();
                        jGSTR9CAuditedData.table9.inter.cgst = Math.Round(firstItem?.InterestCgst ?? 0, 2);
                        jGSTR9CAuditedData.table9.inter.sgst = Math.Round(firstItem?.InterestSgst ?? 0, 2);
                        jGSTR9CAuditedData.table9.inter.igst = Math.Round(firstItem?.InterestIgst ?? 0, 2);
                        jGSTR9CAuditedData.table9.inter.cess = Math.Round(firstItem?.InterestCess ?? 0, 2);
                    }
                    // Late fee uses the same test as interest: any non-zero component creates the
                    // whole group, and zero components are then written as 0.
                    if ((firstItem?.LateFeeCgst ?? 0) != 0 || (firstItem?.LateFeeSgst ?? 0) != 0 || (firstItem?.LateFeeIgst ?? 0) != 0 || (firstItem?.LateFeeCess ?? 0) != 0)
                    {
                        jGSTR9CAuditedData.table9.late_fee = new JsonModels.GSTR9CJson.TaxWithCgstSgstIgstAndCess();
                        jGSTR9CAuditedData.table9.late_fee.cgst = Math.Round(firstItem?.LateFeeCgst ?? 0, 2);
                        jGSTR9CAuditedData.table9.late_fee.sgst = Math.Round(firstItem?.LateFeeSgst ?? 0, 2);
                        jGSTR9CAuditedData.table9.late_fee.igst = Math.Round(firstItem?.LateFeeIgst ?? 0, 2);
                        jGSTR9CAuditedData.table9.late_fee.cess = Math.Round(firstItem?.LateFeeCess ?? 0, 2);
                    }
                    // The penalty group is built only when a component is non-zero. A penalty of
                    // 0.001 CGST creates it and rounds to 0.00.
                    if ((firstItem?.PenaltyCgst ?? 0) != 0 || (firstItem?.PenaltySgst ?? 0) != 0 || (firstItem?.PenaltyIgst ?? 0) != 0 || (firstItem?.PenaltyCess ?? 0) != 0)
                    {
                        jGSTR9CAuditedData.table9.pen = new JsonModels.GSTR9CJson.TaxWithCgstSgstIgstAndCess();
                        jGSTR9CAuditedData.table9.pen.cgst = Math.Round(firstItem?.PenaltyCgst ?? 0, 2);
                        jGSTR9CAuditedData.table9.pen.sgst = Math.Round(firstItem?.PenaltySgst ?? 0, 2);
                        jGSTR9CAuditedData.table9.pen.igst = Math.Round(firstItem?.PenaltyIgst ?? 0, 2);
                        jGSTR9CAuditedData.table9.pen.cess = Math.Round(firstItem?.PenaltyCess ?? 0, 2);
                    }
                    // The other-amounts group follows the same non-zero rule.
                    if ((firstItem?.OthersCgst ?? 0) != 0 || (firstItem?.OthersSgst ?? 0) != 0 || (firstItem?.OthersIgst ?? 0) != 0 || (firstItem?.OthersCess ?? 0) != 0)
                    {
                        jGSTR9CAuditedData.table9.oth = new JsonModels.GSTR9CJson.TaxWithCgstSgstIgstAndCess();
                        jGSTR9CAuditedData.table9.oth.cgst = Math.Round(firstItem?.OthersCgst ?? 0, 2);
                        jGSTR9CAuditedData.table9.oth.sgst = Math.Round(firstItem?.OthersSgst ?? 0, 2);
                        jGSTR9CAuditedData.table9.oth.igst = Math.Round(firstItem?.OthersIgst ?? 0, 2);
                        jGSTR9CAuditedData.table9.oth.cess = Math.Round(firstItem?.OthersCess ?? 0, 2);
                    }
                    // The payable, paid and unreconciled totals are written whenever Table 9 is
                    // built, even when all four components are 0. The groups before them are
                    // conditional.
                    jGSTR9CAuditedData.table9.tot_amt_payable = new JsonModels.GSTR9CJson.TaxWithCgstSgstIgstAndCess();
                    jGSTR9CAuditedData.table9.tot_amt_payable.cgst = Math.Round(firstItem?.TotalAmtTobePaidCgst ?? 0, 2);
                    jGSTR9CAuditedData.table9.tot_amt_payable.sgst = Math.Round(firstItem?.TotalAmtTobePaidSgst ?? 0, 2);
                    jGSTR9CAuditedData.table9.tot_amt_payable.igst = Math.Round(firstItem?.TotalAmtTobePaidIgst ?? 0, 2);
                    jGSTR9CAuditedData.table9.tot_amt_payable.cess = Math.Round(firstItem?.TotalAmtTobePaidCess ?? 0, 2);

                    // Amount paid is copied as stored. It is not derived from the bracket rows or
                    // from the groups above.
                    jGSTR9CAuditedData.table9.tot_amt_paid = new JsonModels.GSTR9CJson.TaxWithCgstSgstIgstAndCess();
                    jGSTR9CAuditedData.table9.tot_amt_paid.cgst = Math.Round(firstItem?.TotalAmtPaidCgst ?? 0, 2);
                    jGSTR9CAuditedData.table9.tot_amt_paid.sgst = Math.Round(firstItem?.TotalAmtPaidSgst ?? 0, 2);
                    jGSTR9CAuditedData.table9.tot_amt_paid.igst = Math.Round(firstItem?.TotalAmtPaidIgst ?? 0, 2);
                    jGSTR9CAuditedData.table9.tot_amt_paid.cess = Math.Round(firstItem?.TotalAmtPaidCess ?? 0, 2);

                    // The unreconciled payment is copied, not computed as payable minus paid, so
                    // whatever difference the model holds is what appears here.
                    jGSTR9CAuditedData.table9.unrec_amt = new JsonModels.GSTR9CJson.TaxWithCgstSgstIgstAndCess();
                    jGSTR9CAuditedData.table9.unrec_amt.cgst = Math.Round(firstItem?.UnReconciledPaymentCgst ?? 0, 2);
                    jGSTR9CAuditedData.table9.unrec_amt.sgst = Math.Round(firstItem?.UnReconciledPaymentSgst ?? 0, 2);
                    jGSTR9CAuditedData.table9.unrec_amt.igst = Math.Round(firstItem?.UnReconciledPaymentIgst ?? 0, 2);
                    jGSTR9CAuditedData.table9.unrec_amt.cess = Math.Round(firstItem?.UnReconciledPaymentCess ?? 0, 2);

                    // From 2025, oth_ecom is created even when all four components are 0; before
                    // 2025 it is not set. The year test uses Substring(2), as in Table 7.
                    if (!string.IsNullOrEmpty(gstr9C.FilingPeriod) && Convert.ToInt32(gstr9C.FilingPeriod.Substring(2)) >= 2025)
                    {
                        jGSTR9CAuditedData.table9.oth_ecom = new JsonModels.GSTR9CJson.TaxWithCgstSgstIgstAndCess();
                        jGSTR9CAuditedData.table9.oth_ecom.cgst = Math.Round(firstItem?.Oth_EcomCgst ?? 0, 2);
                        jGSTR9CAuditedData.table9.oth_ecom.sgst = Math.Round(firstItem?.Oth_EcomSgst ?? 0, 2);
                        jGSTR9CAuditedData.table9.oth_ecom.igst = Math.Round(firstItem?.Oth_EcomIgst ?? 0, 2);
                        jGSTR9CAuditedData.table9.oth_ecom.cess = Math.Round(firstItem?.Oth_EcomCess ?? 0, 2);
                    }
                }

                //Table10
                if (gstr9C.Table10_ReasonsForReconciled != null && gstr9C.Table10_ReasonsForReconciled.Count > 0)
                {
                    // Table 10 reasons follow the reason-section pattern: they are created only
                    // for a non-empty list, ordered by Id, and nulls become empty text.
                    jGSTR9CAuditedData.table10 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.GSTR9CReasons();
                    jGSTR9CAuditedData.table10.rsn = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.GSTR9CReasons.Reasons>();
                    // Ids decide the output order here too. Two reasons with Ids 7 and 2 are
                    // written as 2 then 7.
                    foreach (var item in gstr9C.Table10_ReasonsForReconciled.OrderBy(x => x.Id))
                    {
                        var item10 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.GSTR9CReasons.Reasons();
                        item10.number = item?.ReasonNo ?? "";
                        item10.desc = item?.ReasonsDescription ?? "";
                        jGSTR9CAuditedData.table10.rsn.Add(item10);
                    }
                }

                //Table11

                if (gstr9C.Table11_AdditionalAmtPayableButNotPaid != null)
                {
                    // rate5 is reused for every row below, but each row gets a new object before
                    // it is filled, so list entries do not share an instance.
                    JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table11.Rate rate5 = null;
                    // Only the first row is read. An empty list still produces a full Table 11
                    // filled with zeros.
                    var firstItem = gstr9C.Table11_AdditionalAmtPayableButNotPaid.FirstOrDefault();
                    jGSTR9CAuditedData.table11 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table11();
                    // Unlike Table 9, Table 11 writes most rate rows unconditionally: 5, 12, 18,
                    // 28, 3, 0.25 and 0.1 appear even with all amounts 0. That gives 7 rows for
                    // years up to 2020, and 8 or 9 rows from 2021 depending on the 6% amounts.
                    jGSTR9CAuditedData.table11.rate = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table11.Rate>();
                    rate5 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table11.Rate();
                    rate5.desc = "5";
                    rate5.tax_val = Math.Round(firstItem?.TaxableValue5Percent ?? 0, 2);
                    rate5.cgst = Math.Round(firstItem?.Cgst5Percent ?? 0, 2);
                    rate5.sgst = Math.Round(firstItem?.Sgst5Percent ?? 0, 2);
                    rate5.igst = Math.Round(firstItem?.Igst5Percent ?? 0, 2);
                    rate5.cess = Math.Round(firstItem?.Cess5Percent ?? 0, 2);
                    jGSTR9CAuditedData.table11.rate.Add(rate5);

                    // The 6% row is the only Table 11 rate row with a non-zero test, and it also
                    // needs a year from 2021. When present it sits second, between "5" and "12".
                    if (Convert.ToInt32(gstr9C.FilingPeriod.Substring(2, 4)) >= 2021)
                    {
                        if ((firstItem?.TaxableValue6Percent ?? 0) != 0 ||
                       (firstItem?.Cgst6Percent ?? 0) != 0 ||
                       (firstItem?.Sgst6Percent ?? 0) != 0 ||
                       (firstItem?.Igst6Percent ?? 0) != 0 ||
                       (firstItem?.Cess6Percent ?? 0) != 0)
                        {
                            // Reassigning rate5 to a new object leaves the "5" row already in the
                            // list unchanged.
                            rate5 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table11.Rate();
                            rate5.desc = "6";
                            rate5.tax_val = Math.Round(firstItem?.TaxableValue6Percent ?? 0, 2);
                            rate5.cgst = Math.Round(firstItem?.Cgst6Percent ?? 0, 2);
                            rate5.sgst = Math.Round(firstItem?.Sgst6Percent ?? 0, 2);
                            rate5.igst = Math.Round(firstItem?.Igst6Percent ?? 0, 2);
                            rate5.cess = Math.Round(firstItem?.Cess6Percent ?? 0, 2);
                            jGSTR9CAuditedData.table11.rate.Add(rate5);
                        }

                    }

                    // The remaining fixed rows follow in the order 12, 18, 28, 3, 0.25, 0.1. No RC
                    // rows are written for Table 11.
                    rate5 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table11.Rate();
                    rate5.desc = "12";
                    rate5.tax_val = Math.Round(firstItem?.TaxableValue12Percent ?? 0, 2);
                    rate5.cgst = Math.Round(firstItem?.Cgst12Percent ?? 0, 2);
                    rate5.sgst = Math.Round(firstItem?.Sgst12Percent ?? 0, 2);
                    rate5.igst = Math.Round(firstItem?.Igst12Percent ?? 0, 2);
                    rate5.cess = Math.Round(firstItem?.Cess12Percent ?? 0, 2);
                    jGSTR9CAuditedData.table11.rate.Add(rate5);
                    rate5 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table11.Rate();
                    rate5.desc = "18";
                    rate5.tax_val = Math.Round(firstItem?.TaxableValue18Percent ?? 0, 2);
                    rate5.cgst = Math.Round(firstItem?.Cgst18Percent ?? 0, 2);
                    rate5.sgst = Math.Round(firstItem?.Sgst18Percent ?? 0, 2);
                    rate5.igst = Math.Round(firstItem?.Igst18Percent ?? 0, 2);
                    rate5.cess = Math.Round(firstItem?.Cess18Percent ?? 0, 2);
                    jGSTR9CAuditedData.table11.rate.Add(rate5);
                    rate5 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table11.Rate();
                    rate5.desc = "28";
                    rate5.tax_val = Math.Round(firstItem?.TaxableValue28Percent ?? 0, 2);
                    rate5.cgst = Math.Round(firstItem?.Cgst28Percent ?? 0, 2);
                    rate5.sgst = Math.Round(firstItem?.Sgst28Percent ?? 0, 2);
                    rate5.igst = Math.Round(firstItem?.Igst28Percent ?? 0, 2);
                    rate5.cess = Math.Round(firstItem?.Cess28Percent ?? 0, 2);
                    jGSTR9CAuditedData.table11.rate.Add(rate5);
                    // The 3% row comes after 28%, the same relative order Table 9 uses.
                    rate5 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table11.Rate();
                    rate5.desc = "3";
                    rate5.tax_val = Math.Round(firstItem?.TaxableValue3Percent ?? 0, 2);
                    rate5.cgst = Math.Round(firstItem?.Cgst3Percent ?? 0, 2);
                    rate5.sgst = Math.Round(firstItem?.Sgst3Percent ?? 0, 2);
                    rate5.igst = Math.Round(firstItem?.Igst3Percent ?? 0, 2);
                    rate5.cess = Math.Round(firstItem?.Cess3Percent ?? 0, 2);
                    jGSTR9CAuditedData.table11.rate.Add(rate5);
                    rate5 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table11.Rate();
                    rate5.desc = "0.25";
                    rate5.tax_val = Math.Round(firstItem?.TaxableValuePt25Percent ?? 0, 2);
                    rate5.cgst = Math.Round(firstItem?.CgstPt25Percent ?? 0, 2);
                    rate5.sgst = Math.Round(firstItem?.SgstPt25Percent ?? 0, 2);
                    rate5.igst = Math.Round(firstItem?.IgstPt25Percent ?? 0, 2);
                    rate5.cess = Math.Round(firstItem?.CessPt25Percent ?? 0, 2);
                    jGSTR9CAuditedData.table11.rate.Add(rate5);
                    rate5 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table11.Rate();
                    // This row is labelled "0.1", while Table 9 labels the same Pt10 fields
                    // "0.10".
                    rate5.desc = "0.1";
                    rate5.tax_val = Math.Round(firstItem?.TaxableValuePt10Percent ?? 0, 2);
                    rate5.cgst = Math.Round(firstItem?.CgstPt10Percent ?? 0, 2);
                    rate5.sgst = Math.Round(firstItem?.SgstPt10Percent ?? 0, 2);
                    rate5.igst = Math.Round(firstItem?.IgstPt10Percent ?? 0, 2);
                    rate5.cess = Math.Round(firstItem?.CessPt10Percent ?? 0, 2);
                    jGSTR9CAuditedData.table11.rate.Add(rate5);

                    // From 2021 the Others row is appended last even when its amounts are 0;
                    // before 2021 it is omitted.
                    if (Convert.ToInt32(gstr9C.FilingPeriod.Substring(2, 4)) >= 2021)
                    {
                        rate5 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table11.Rate();
                        rate5.desc = "Others";
                        rate5.tax_val = Math.Round(firstItem?.TaxableValueOtherPercent ?? 0, 2);
                        rate5.cgst = Math.Round(firstItem?.CgstOtherPercent ?? 0, 2);
                        rate5.sgst = Math.Round(firstItem?.SgstOtherPercent ?? 0, 2);
                        rate5.igst = Math.Round(firstItem?.IgstOtherPercent ?? 0, 2);
                        rate5.cess = Math.Round(firstItem?.CessOtherPercent ?? 0, 2);
                        jGSTR9CAuditedData.table11.rate.Add(rate5);
                    }

                    if (jGSTR9CAuditedData.table11 == null)
                    {
                        jGSTR9CAuditedData.table11 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table11();
                    }
                    // Interest, late fee, penalty and other amounts are written for Table 11
                    // regardless of value, with zeros where the model has nothing. Table 9 writes
                    // these groups only when non-zero.
                    jGSTR9CAuditedData.table11.inter = new JsonModels.GSTR9CJson.TaxWithCgstSgstIgstAndCess();
                    jGSTR9CAuditedData.table11.inter.cgst =  Math.Round(firstItem?.InterestCgst ?? 0, 2);
                    jGSTR9CAuditedData.table11.inter.sgst = Math.Round(firstItem?.InterestSgst ?? 0, 2);
                    jGSTR9CAuditedData.table11.inter.igst = Math.Round(firstItem?.InterestIgst ?? 0, 2);
                    jGSTR9CAuditedData.table11.inter.cess = Math.Round(firstItem?.InterestCess ?? 0, 2);

                    if (jGSTR9CAuditedData.table11 == null)
                    {
                        jGSTR9CAuditedData.table11 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table11();
                    }
                    // Each group replaces any earlier object in the same property, so values from
                    // a previous fill do not mix with the new ones.
                    jGSTR9CAuditedData.table11.late_fee = new JsonModels.GSTR9CJson.TaxWithCgstSgstIgstAndCess();
                    jGSTR9CAuditedData.table11.late_fee.cgst = Math.Round(firstItem?.LateFeeCgst ?? 0, 2);
                    jGSTR9CAuditedData.table11.late_fee.sgst = Math.Round(firstItem?.LateFeeSgst ?? 0, 2);
                    jGSTR9CAuditedData.table11.late_fee.igst = Math.Round(firstItem?.LateFeeIgst ?? 0, 2);
                    jGSTR9CAuditedData.table11.late_fee.cess = Math.Round(firstItem?.LateFeeCess ?? 0, 2);
                    if (jGSTR9CAuditedData.table11 == null)
                    {
                        jGSTR9CAuditedData.table11 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table11();
                    }
                    // Penalty components are rounded individually; no total across the four is
                    // stored.
                    jGSTR9CAuditedData.table11.pen = new JsonModels.GSTR9CJson.TaxWithCgstSgstIgstAndCess();
                    jGSTR9CAuditedData.table11.pen.cgst = Math.Round(firstItem?.PenaltyCgst ?? 0, 2);
                    jGSTR9CAuditedData.table11.pen.sgst = Math.Round(firstItem?.PenaltySgst ?? 0, 2);
                    jGSTR9CAuditedData.table11.pen.igst = Math.Round(firstItem?.PenaltyIgst ?? 0, 2);
                    jGSTR9CAuditedData.table11.pen.cess = Math.Round(firstItem?.PenaltyCess ?? 0, 2);
                    if (jGSTR9CAuditedData.table11 == null)
                    {
                        jGSTR9CAuditedData.table11 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table11();
                    }
                    // The other-amounts group is the last of the groups written regardless of
                    // year.
                    jGSTR9CAuditedData.table11.oth = new JsonModels.GSTR9CJson.TaxWithCgstSgstIgstAndCess();
                    jGSTR9CAuditedData.table11.oth.cgst = Math.Round(firstItem?.OthersCgst ?? 0, 2);
                    jGSTR9CAuditedData.table11.oth.sgst = Math.Round(firstItem?.OthersSgst ?? 0, 2);
                    jGSTR9CAuditedData.table11.oth.igst = Math.Round(firstItem?.OthersIgst ?? 0, 2);
                    jGSTR9CAuditedData.table11.oth.cess = Math.Round(firstItem?.OthersCess ?? 0, 2);

                    // oth_ecom follows the same 2025 rule as in Table 9: it is present from 2025,
                    // even when zero, and absent earlier.
                    if (!string.IsNullOrEmpty(gstr9C.FilingPeriod) && Convert.ToInt32(gstr9C.FilingPeriod.Substring(2)) >= 2025)
                    {
                        if (jGSTR9CAuditedData.table11 == null)
                        {
                            jGSTR9CAuditedData.table11 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table11();
                        }
                        jGSTR9CAuditedData.table11.oth_ecom = new JsonModels.GSTR9CJson.TaxWithCgstSgstIgstAndCess();
                        jGSTR9CAuditedData.table11.oth_ecom.cgst = Math.Round(firstItem?.Oth_EcomCgst ?? 0, 2);
                        jGSTR9CAuditedData.table11.oth_ecom.sgst = Math.Round(firstItem?.Oth_EcomSgst ?? 0, 2);
                        jGSTR9CAuditedData.table11.oth_ecom.igst = Math.Round(firstItem?.Oth_EcomIgst ?? 0, 2);
                        jGSTR9CAuditedData.table11.oth_ecom.cess = Math.Round(firstItem?.Oth_EcomCess ?? 0, 2);
                    }
                }

                //Table12

                if (gstr9C.Table12_ReconciliationOfNetItc != null)
                {
                    // Table 12 takes the first row only. An empty list gives a table12 with every
                    // figure 0.
                    var tds = gstr9C.Table12_ReconciliationOfNetItc?.FirstOrDefault();
                    jGSTR9CAuditedData.table12 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table12();
                    jGSTR9CAuditedData.table12.itc_avail = Math.Round(tds?.ItcAvailAsPerAnnualFinStatement ?? 0, 2);
                    jGSTR9CAuditedData.table12.itc_book_earl = Math.Round(tds?.ItcBookedInEarlierFYsClaimedInCurrFY ?? 0, 2);
                    jGSTR9CAuditedData.table12.itc_book_curr = Math.Round(tds?.ItcBookedInCurrFY ?? 0, 2);
                    // The audited statement figure and the GSTR-9 claim are copied side by side.
                    jGSTR9CAuditedData.table12.itc_avail_audited = Math.Round(tds?.ItcAvailAsPerAuditedFinStatement ?? 0, 2);
                    jGSTR9CAuditedData.table12.itc_claim = Math.Round(tds?.ItcClaimInGstr9 ?? 0, 2);
                    // unrec_itc is copied as stored, not computed from the two figures above it.
                    jGSTR9CAuditedData.table12.unrec_itc = Math.Round(tds?.UnReconciledItc ?? 0, 2);
                }


                //Table13
                if (gstr9C.Table13_ReasonsForReconciled != null && gstr9C.Table13_ReasonsForReconciled.Count > 0)
                {
                    // Table 13 reasons follow the same rules as the other reason sections.
                    jGSTR9CAuditedData.table13 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.GSTR9CReasons();
                    jGSTR9CAuditedData.table13.rsn = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.GSTR9CReasons.Reasons>();
                    foreach (var item in gstr9C.Table13_ReasonsForReconciled.OrderBy(x => x.Id))
                    {
                        var item13 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.GSTR9CReasons.Reasons();
                        item13.number = item?.ReasonNo ?? "";
                        item13.desc = item?.ReasonsDescription ?? "";
                        jGSTR9CAuditedData.table13.rsn.Add(item13);
                    }
                }

                //Table14
                if (gstr9C.Table14_ReconciliationOfItcDeclInGstr9WithItcAvail != null)
                {
                    // Table 14 reads the first row. Each expense category becomes an item only
                    // when one of its three amounts is non-zero.
                    var item = gstr9C.Table14_ReconciliationOfItcDeclInGstr9WithItcAvail.FirstOrDefault();
                    // The test covers three unrounded amounts: value, total ITC and eligible ITC
                    // availed. A category with 0, 0 and 0.003 still produces an item whose fields
                    // all round to 0.
                    if ((item?.PurchasesValue ?? 0) != 0 ||
                        (item?.PurchasesTotalItc ?? 0) != 0 ||
                        (item?.PurchasesElgItcAvailed ?? 0) != 0)
                    {
                        // table14 is created lazily by whichever category is first non-zero, which
                        // is why every category block repeats this check.
                        if (jGSTR9CAuditedData.table14 == null)
                        {
                            jGSTR9CAuditedData.table14 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14();
                        }

                        // items is also created on first use, so with no non-zero category it
                        // stays null.
                        if (jGSTR9CAuditedData.table14.items == null)
                        {
                            jGSTR9CAuditedData.table14.items = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14.Item>();
                        }

                        var item14 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14.Item();
                        // desc holds a fixed six-letter category code, written exactly as it
                        // stands.
                        item14.desc = "PURCHS";
                        item14.val = Math.Round(item?.PurchasesValue ?? 0, 2);
                        item14.itc_amt = Math.Round(item?.PurchasesTotalItc ?? 0, 2);
                        item14.itc_avail = Math.Round(item?.PurchasesElgItcAvailed ?? 0, 2);
                        // Each category adds at most one item, so the item count equals the number
                        // of non-zero categories, at most fifteen.
                        jGSTR9CAuditedData.table14.items.Add(item14);
                    }
                    // Items appear in the order of these blocks. With only rent and capital goods
                    // non-zero, items holds "RNTEXP" then "CAPGDS".
                    if ((item?.FreightValue ?? 0) != 0 ||
                        (item?.FreightTotalItc ?? 0) != 0 ||
                        (item?.FreightElgItcAvailed ?? 0) != 0)
                    {
                        if (jGSTR9CAuditedData.table14 == null)
                        {
                            jGSTR9CAuditedData.table14 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14();
                        }

                        if (jGSTR9CAuditedData.table14.items == null)
                        {
                            jGSTR9CAuditedData.table14.items = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14.Item>();
                        }

                        var item14 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14.Item();
                        item14.desc = "FRTCAR";
                        item14.val = Math.Round(item?.FreightValue ?? 0, 2);
                        item14.itc_amt = Math.Round(item?.FreightTotalItc ?? 0, 2);
                        item14.itc_avail = Math.Round(item?.FreightElgItcAvailed ?? 0, 2);
                        jGSTR9CAuditedData.table14.items.Add(item14);
                    }

                    // This category reads its own three fields under the same non-zero rule.
                    if ((item?.PowerFuelValue ?? 0) != 0 ||
                        (item?.PowerFuelTotalItc ?? 0) != 0 ||
                        (item?.PowerFuelElgItcAvailed ?? 0) != 0)
                    {
                        if (jGSTR9CAuditedData.table14 == null)
                        {
                            jGSTR9CAuditedData.table14 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14();
                        }

                        if (jGSTR9CAuditedData.table14.items == null)
                        {
                            jGSTR9CAuditedData.table14.items = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14.Item>();
                        }

                        var item14 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14.Item();
                        item14.desc = "POFUEL";
                        item14.val = Math.Round(item?.PowerFuelValue ?? 0, 2);
                        item14.itc_amt = Math.Round(item?.PowerFuelTotalItc ?? 0, 2);
                        item14.itc_avail = Math.Round(item?.PowerFuelElgItcAvailed ?? 0, 2);
                        jGSTR9CAuditedData.table14.items.Add(item14);
                    }

                    // Imported goods form a separate category with their own code and test.
                    if ((item?.ImportedGoodsValue ?? 0) != 0 ||
                        (item?.ImportedGoodsTotalItc ?? 0) != 0 ||
                        (item?.ImportedGoodsElgItcAvailed ?? 0) != 0)
                    {
                        if (jGSTR9CAuditedData.table14 == null)
                        {
                            jGSTR9CAuditedData.table14 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14();
                        }

                        if (jGSTR9CAuditedData.table14.items == null)
                        {
                            jGSTR9CAuditedData.table14.items = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14.Item>();
                        }

                        var item14 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14.Item();
                        item14.desc = "IMPGDS";
                        item14.val = Math.Round(item?.ImportedGoodsValue ?? 0, 2);
                        item14.itc_amt = Math.Round(item?.ImportedGoodsTotalItc ?? 0, 2);
                        item14.itc_avail = Math.Round(item?.ImportedGoodsElgItcAvailed ?? 0, 2);
                        jGSTR9CAuditedData.table14.items.Add(item14);
                    }

                    // The rent category follows the same three-amount test.
                    if ((item?.RentValue ?? 0) != 0 ||
                        (item?.RentTotalItc ?? 0) != 0 ||
                        (item?.RentElgItcAvailed ?? 0) != 0)
                    {
                        if (jGSTR9CAuditedData.table14 == null)
                        {
                            jGSTR9CAuditedData.table14 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14();
                        }

                        if (jGSTR9CAuditedData.table14.items == null)
                        {
                            jGSTR9CAuditedData.table14.items = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14.Item>();
                        }

                        var item14 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14.Item();
                        item14.desc = "RNTEXP";
                        item14.val = Math.Round(item?.RentValue ?? 0, 2);
                        item14.itc_amt = Math.Round(item?.RentTotalItc ?? 0, 2);
                        item14.itc_avail = Math.Round(item?.RentElgItcAvailed ?? 0, 2);
                        jGSTR9CAuditedData.table14.items.Add(item14);
                    }

                    // Lost goods are checked on their own three amounts.
                    if ((item?.GoodsLostValue ?? 0) != 0 ||
                        (item?.GoodsLostTotalItc ?? 0) != 0 ||
                        (item?.GoodsLostElgItcAvailed ?? 0) != 0)
                    {
                        if (jGSTR9CAuditedData.table14 == null)
                        {
                            jGSTR9CAuditedData.table14 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14();
                        }

                        if (jGSTR9CAuditedData.table14.items == null)
                        {
                            jGSTR9CAuditedData.table14.items = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14.Item>();
                        }

                        var item14 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14.Item();
                        item14.desc = "GDSLST";
                        item14.val = Math.Round(item?.GoodsLostValue ?? 0, 2);
                        item14.itc_amt = Math.Round(item?.GoodsLostTotalItc ?? 0, 2);
                        item14.itc_avail = Math.Round(item?.GoodsLostElgItcAvailed ?? 0, 2);
                        jGSTR9CAuditedData.table14.items.Add(item14);
                    }

                    // Royalties use the same inclusion rule.
                    if ((item?.RoyaltiesValue ?? 0) != 0 ||
                        (item?.RoyaltiesTotalItc ?? 0) != 0 ||
                        (item?.RoyaltiesElgItcAvailed ?? 0) != 0)
                    {
                        if (jGSTR9CAuditedData.table14 == null)
                        {
                            jGSTR9CAuditedData.table14 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14();
                        }

                        if (jGSTR9CAuditedData.table14.items == null)
                        {
                            jGSTR9CAuditedData.table14.items = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14.Item>();
                        }

                        var item14 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14.Item();
                        item14.desc = "RYLTES";
                        item14.val = Math.Round(item?.RoyaltiesValue ?? 0, 2);
                        item14.itc_amt = Math.Round(item?.RoyaltiesTotalItc ?? 0, 2);
                        item14.itc_avail = Math.Round(item?.RoyaltiesElgItcAvailed ?? 0, 2);
                        jGSTR9CAuditedData.table14.items.Add(item14);
                    }

                    // Employee cost is its own category with the same rule.
                    if ((item?.EmployeesCostValue ?? 0) != 0 ||
                        (item?.EmployeesCostTotalItc ?? 0) != 0 ||
                        (item?.EmployeesCostElgItcAvailed ?? 0) != 0)
                    {
                        if (jGSTR9CAuditedData.table14 == null)
                        {
                            jGSTR9CAuditedData.table14 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14();
                        }

                        if (jGSTR9CAuditedData.table14.items == null)
                        {
                            jGSTR9CAuditedData.table14.items = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14.Item>();
                        }

                        var item14 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14.Item();
                        item14.desc = "EMPCST";
                        item14.val = Math.Round(item?.EmployeesCostValue ?? 0, 2);
                        item14.itc_amt = Math.Round(item?.EmployeesCostTotalItc ?? 0, 2);
                        item14.itc_avail = Math.Round(item?.EmployeesCostElgItcAvailed ?? 0, 2);
                        jGSTR9CAuditedData.table14.items.Add(item14);
                    }

                    // Conveyance is checked the same way.
                    if ((item?.ConveyanceValue ?? 0) != 0 ||
                        (item?.ConveyanceTotalItc ?? 0) != 0 ||
                        (item?.ConveyanceElgItcAvailed ?? 0) != 0)
                    {
                        if (jGSTR9CAuditedData.table14 == null)
                        {
                            jGSTR9CAuditedData.table14 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14();
                        }

                        if (jGSTR9CAuditedData.table14.items == null)
                        {
                            jGSTR9CAuditedData.table14.items = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14.Item>();
                        }

                        var item14 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14.Item();
                        item14.desc = "CONCHR";
                        item14.val = Math.Round(item?.ConveyanceValue ?? 0, 2);
                        item14.itc_amt = Math.Round(item?.ConveyanceTotalItc ?? 0, 2);
                        item14.itc_avail = Math.Round(item?.ConveyanceElgItcAvailed ?? 0, 2);
                        jGSTR9CAuditedData.table14.items.Add(item14);
                    }

                    // Bank charges follow the same three-amount test.
                    if ((item?.BankChargesValue ?? 0) != 0 ||
                        (item?.BankChargesTotalItc ?? 0) != 0 ||
                        (item?.BankChargesElgItcAvailed ?? 0) != 0)
                    {
                        if (jGSTR9CAuditedData.table14 == null)
                        {
                            jGSTR9CAuditedData.table14 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14();
                        }

                        if (jGSTR9CAuditedData.table14.items == null)
                        {
                            jGSTR9CAuditedData.table14.items = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14.Item>();
                        }

                        var item14 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14.Item();
                        item14.desc = "BNKCHR";
                        item14.val = Math.Round(item?.BankChargesValue ?? 0, 2);
                        item14.itc_amt = Math.Round(item?.BankChargesTotalItc ?? 0, 2);
                        item14.itc_avail = Math.Round(item?.BankChargesElgItcAvailed ?? 0, 2);
                        jGSTR9CAuditedData.table14.items.Add(item14);
                    }

                    // Entertainment charges use their own fields and the same rule.
                    if ((item?.EntChargesValue ?? 0) != 0 ||
                        (item?.EntChargesTotalItc ?? 0) != 0 ||
                        (item?.EntChargesElgItcAvailed ?? 0) != 0)
                    {
                        if (jGSTR9CAuditedData.table14 == null)
                        {
                            jGSTR9CAuditedData.table14 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14();
                        }

                        if (jGSTR9CAuditedData.table14.items == null)
                        {
                            jGSTR9CAuditedData.table14.items = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14.Item>();
                        }

                        var item14 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14.Item();
                        item14.desc = "ENTCHR";
                        item14.val = Math.Round(item?.EntChargesValue ?? 0, 2);
                        item14.itc_amt = Math.Round(item?.EntChargesTotalItc ?? 0, 2);
                        item14.itc_avail = Math.Round(item?.EntChargesElgItcAvailed ?? 0, 2);
                        jGSTR9CAuditedData.table14.items.Add(item14);
                    }

                    // Stationery expenses follow the same pattern.
                    if ((item?.StationeryExpValue ?? 0) != 0 ||
                        (item?.StationeryExpTotalItc ?? 0) != 0 ||
                        (item?.StationeryExpElgItcAvailed ?? 0) != 0)
                    {
                        if (jGSTR9CAuditedData.table14 == null)
                        {
                            jGSTR9CAuditedData.table14 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14();
                        }

                        if (jGSTR9CAuditedData.table14.items == null)
                        {
                            jGSTR9CAuditedData.table14.items = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14.Item>();
                        }

                        var item14 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14.Item();
                        item14.desc = "STNEXP";
                        item14.val = Math.Round(item?.StationeryExpValue ?? 0, 2);
                        item14.itc_amt = Math.Round(item?.StationeryExpTotalItc ?? 0, 2);
                        item14.itc_avail = Math.Round(item?.StationeryExpElgItcAvailed ?? 0, 2);
                        jGSTR9CAuditedData.table14.items.Add(item14);
                    }

                    // Repair and maintenance amounts are tested on their own three fields.
                    if ((item?.RepairMaintainanceValue ?? 0) != 0 ||
                        (item?.RepairMaintainanceTotalItc ?? 0) != 0 ||
                        (item?.RepairMaintainanceElgItcAvailed ?? 0) != 0)
                    {
                        if (jGSTR9CAuditedData.table14 == null)
                        {
                            jGSTR9CAuditedData.table14 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14();
                        }

                        if (jGSTR9CAuditedData.table14.items == null)
                        {
                            jGSTR9CAuditedData.table14.items = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14.Item>();
                        }

                        var item14 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14.Item();
                        item14.desc = "RPRMNT";
                        item14.val = Math.Round(item?.RepairMaintainanceValue ?? 0, 2);
                        item14.itc_amt = Math.Round(item?.RepairMaintainanceTotalItc ?? 0, 2);
                        item14.itc_avail = Math.Round(item?.RepairMaintainanceElgItcAvailed ?? 0, 2);
                        jGSTR9CAuditedData.table14.items.Add(item14);
                    }

                    // Other miscellaneous expenses form one category with the same rule.
                    if ((item?.OthMiscExpValue ?? 0) != 0 ||
                        (item?.OthMiscExpTotalItc ?? 0) != 0 ||
                        (item?.OthMiscExpElgItcAvailed ?? 0) != 0)
                    {
                        if (jGSTR9CAuditedData.table14 == null)
                        {
                            jGSTR9CAuditedData.table14 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14();
                        }

                        if (jGSTR9CAuditedData.table14.items == null)
                        {
                            jGSTR9CAuditedData.table14.items = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14.Item>();
                        }

                        var item14 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14.Item();
                        item14.desc = "OTRMIS";
                        item14.val = Math.Round(item?.OthMiscExpValue ?? 0, 2);
                        item14.itc_amt = Math.Round(item?.OthMiscExpTotalItc ?? 0, 2);
                        item14.itc_avail = Math.Round(item?.OthMiscExpElgItcAvailed ?? 0, 2);
                        jGSTR9CAuditedData.table14.items.Add(item14);
                    }

                    // Capital goods come after the expense categories, so their item follows any
                    // expense items present.
                    if ((item?.CapitalGoodsValue ?? 0) != 0 ||
                        (item?.CapitalGoodsTotalItc ?? 0) != 0 ||
                        (item?.CapitalGoodsElgItcAvailed ?? 0) != 0)
                    {
                        if (jGSTR9CAuditedData.table14 == null)
                        {
                            jGSTR9CAuditedData.table14 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14();
                        }

                        if (jGSTR9CAuditedData.table14.items == null)
                        {
                            jGSTR9CAuditedData.table14.items = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14.Item>();
                        }

                        var item14 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14.Item();
                        item14.desc = "CAPGDS";
                        item14.val = Math.Round(item?.CapitalGoodsValue ?? 0, 2);
                        item14.itc_amt = Math.Round(item?.CapitalGoodsTotalItc ?? 0, 2);
                        item14.itc_avail = Math.Round(item?.CapitalGoodsElgItcAvailed ?? 0, 2);
                        jGSTR9CAuditedData.table14.items.Add(item14);
                    }

                    // The two catch-all expense slots are separate categories, each with its own
                    // code and its own non-zero test.
                    if ((item?.AnyOthExp1Value ?? 0) != 0 ||
                        (item?.AnyOthExp1TotalItc ?? 0) != 0 ||
                        (item?.AnyOthExp1ElgItcAvailed ?? 0) != 0)
                    {
                        if (jGSTR9CAuditedData.table14 == null)
                        {
                            jGSTR9CAuditedData.table14 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14();
                        }

                        if (jGSTR9CAuditedData.table14.items == null)
                        {
                            jGSTR9CAuditedData.table14.items = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14.Item>();
                        }

                        var item14 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14.Item();
                        item14.desc = "ANEXP1";
                        item14.val = Math.Round(item?.AnyOthExp1Value ?? 0, 2);
                        item14.itc_amt = Math.Round(item?.AnyOthExp1TotalItc ?? 0, 2);
                        item14.itc_avail = Math.Round(item?.AnyOthExp1ElgItcAvailed ?? 0, 2);
                        jGSTR9CAuditedData.table14.items.Add(item14);
                    }

                    // The second catch-all slot is the last category, so its item, when present,
                    // ends the list.
                    if ((item?.AnyOthExp2Value ?? 0) != 0 ||
                        (item?.AnyOthExp2TotalItc ?? 0) != 0 ||
                        (item?.AnyOthExp2ElgItcAvailed ?? 0) != 0)
                    {
                        if (jGSTR9CAuditedData.table14 == null)
                        {
                            jGSTR9CAuditedData.table14 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14();
                        }

                        if (jGSTR9CAuditedData.table14.items == null)
                        {
                            jGSTR9CAuditedData.table14.items = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14.Item>();
                        }

                        var item14 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14.Item();
                        item14.desc = "ANEXP2";
                        item14.val = Math.Round(item?.AnyOthExp2Value ?? 0, 2);
                        item14.itc_amt = Math.Round(item?.AnyOthExp2TotalItc ?? 0, 2);
                        item14.itc_avail = Math.Round(item?.AnyOthExp2ElgItcAvailed ?? 0, 2);
                        jGSTR9CAuditedData.table14.items.Add(item14);
                    }


                    // After the category blocks, table14 is created if no category was non-zero.
                    // The three summary figures are therefore written whenever the source list is
                    // non-null, and in that case items stays null.
                    if (jGSTR9CAuditedData.table14 == null)
                    {
                        jGSTR9CAuditedData.table14 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14();
                    }

                    // Each summary figure is an ItcAvail object with only itc_avail set.
                    // tot_elig_itc takes the stored total and does not sum the items.
                    jGSTR9CAuditedData.table14.tot_elig_itc = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14.ItcAvail();
                    jGSTR9CAuditedData.table14.tot_elig_itc.itc_avail = Math.Round(item?.TotalAmtElgItcAvailed ?? 0, 2);
                    if (jGSTR9CAuditedData.table14 == null)
                    {
                        jGSTR9CAuditedData.table14 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14();
                    }

                    jGSTR9CAuditedData.table14.itc_claim = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14.ItcAvail();
                    // The ITC claimed in GSTR-9 is copied as stored.
                    jGSTR9CAuditedData.table14.itc_claim.itc_avail = Math.Round(item?.ItcClaimedInGstr9 ?? 0, 2);

                    if (jGSTR9CAuditedData.table14 == null)
                    {
                        jGSTR9CAuditedData.table14 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14();
                    }

                    jGSTR9CAuditedData.table14.unrec_itc = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table14.ItcAvail();
                    // unrec_itc is copied, not computed as the total minus the claim.
                    jGSTR9CAuditedData.table14.unrec_itc.itc_avail = Math.Round(item?.UnReconciledItc ?? 0, 2);
                }

                //Table15

                if (gstr9C.Table15_ReasonsForReconciled != null && gstr9C.Table15_ReasonsForReconciled.Count > 0)
                {
                    // Table 15 reasons are created only for a non-empty list and ordered by Id.
                    jGSTR9CAuditedData.table15 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.GSTR9CReasons();
                    jGSTR9CAuditedData.table15.rsn = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.GSTR9CReasons.Reasons>();
                    // A list holding a single reason still produces a table15 with one rsn entry.
                    foreach (var item in gstr9C.Table15_ReasonsForReconciled.OrderBy(x => x.Id))
                    {
                        var item15 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.GSTR9CReasons.Reasons();
                        item15.number = item?.ReasonNo ?? "";
                        item15.desc = item?.ReasonsDescription ?? "";
                        jGSTR9CAuditedData.table15.rsn.Add(item15);
                    }
                }
                //Table16
                if (gstr9C.Table16_TaxPayableOnUnReconciledDifferenceInItc != null)
                {
                    // Table 16 takes the first row. Its six amounts are plain numbers rather than
                    // grouped objects.
                    var tds = gstr9C.Table16_TaxPayableOnUnReconciledDifferenceInItc?.FirstOrDefault();
                    jGSTR9CAuditedData.table16 = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.Table16();
                    jGSTR9CAuditedData.table16.cgst = Math.Round(tds?.CgstPayable ?? 0, 2);
                    jGSTR9CAuditedData.table16.sgst = Math.Round(tds?.SgstPayable ?? 0, 2);
                    jGSTR9CAuditedData.table16.igst = Math.Round(tds?.IgstPayable ?? 0, 2);
                    jGSTR9CAuditedData.table16.cess = Math.Round(tds?.CessPayable ?? 0, 2);
                    // Interest and penalty are single values here, not split by tax type as in
                    // Tables 9 and 11.
                    jGSTR9CAuditedData.table16.inter = Math.Round(tds?.InterestPayable ?? 0, 2);
                    jGSTR9CAuditedData.table16.pen = Math.Round(tds?.PenaltyPayable ?? 0, 2);
                }

                //add_liab

                if (gstr9C.AuditorRecomOnAdditionalLiability != null)
                {
                    // Only the first row of the additional-liability list is read. An empty list
                    // turns every amount into 0 and every text field into empty text.
                    var tds = gstr9C.AuditorRecomOnAdditionalLiability?.FirstOrDefault();
                    // add_liab is created whenever the source list is non-null, even when no row
                    // below qualifies. In that case tax_pay is left unassigned, while the auditor
                    // details are still written for years up to 2020.
                    jGSTR9CAuditedData.add_liab = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.AdditionalLiability();

                    // The 5% row is the first that can be added, so it creates the tax_pay list
                    // directly. Every later row creates the list only if it is still null, which
                    // lets any row be the first.
                    if ((tds?.Value5Percent ?? 0) != 0 ||
                        (tds?.CgstPaidByCash5Percent ?? 0) != 0 ||
                        (tds?.SgstPaidByCash5Percent ?? 0) != 0 ||
                        (tds?.IgstPaidByCash5Percent ?? 0) != 0 ||
                        (tds?.CessPaidByCash5Percent ?? 0) != 0)
                    {
                        // At this point no earlier row exists, so starting a new list loses
                        // nothing from this call.
                        jGSTR9CAuditedData.add_liab.tax_pay = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.AdditionalLiability.TaxPay>();
                        var item = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.AdditionalLiability.TaxPay();
                        item.desc = "5";
                        // val holds the value column, and the four tax columns are the cash-paid
                        // amounts for this rate, each rounded to two places.
                        item.val = Math.Round(tds?.Value5Percent ?? 0, 2);
                        item.cgst = Math.Round(tds?.CgstPaidByCash5Percent ?? 0, 2);
                        item.sgst = Math.Round(tds?.SgstPaidByCash5Percent ?? 0, 2);
                        item.igst = Math.Round(tds?.IgstPaidByCash5Percent ?? 0, 2);
                        item.cess = Math.Round(tds?.CessPaidByCash5Percent ?? 0, 2);
                        jGSTR9CAuditedData.add_liab.tax_pay.Add(item);
                    }

                    // The 6% row is added only from 2021, with the same non-zero test; before 2021
                    // its amounts are not written.
                    if (Convert.ToInt32(gstr9C.FilingPeriod.Substring(2, 4)) >= 2021)
                    {
                        if ((tds?.Value6Percent ?? 0) != 0 ||
                        (tds?.CgstPaidByCash6Percent ?? 0) != 0 ||
                        (tds?.SgstPaidByCash6Percent ?? 0) != 0 ||
                        (tds?.IgstPaidByCash6Percent ?? 0) != 0 ||
                        (tds?.CessPaidByCash6Percent ?? 0) != 0)
                        {
                            // The null check is needed because the 5% row may have been skipped,
                            // leaving tax_pay unassigned.
                            if (jGSTR9CAuditedData.add_liab.tax_pay == null)
                            {
                                jGSTR9CAuditedData.add_liab.tax_pay = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.AdditionalLiability.TaxPay>();
                            }
                            var item = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.AdditionalLiability.TaxPay();
                            item.desc = "6";
                            item.val = Math.Round(tds?.Value6Percent ?? 0, 2);
                            item.cgst = Math.Round(tds?.CgstPaidByCash6Percent ?? 0, 2);
                            item.sgst = Math.Round(tds?.SgstPaidByCash6Percent ?? 0, 2);
                            item.igst = Math.Round(tds?.IgstPaidByCash6Percent ?? 0, 2);
                            item.cess = Math.Round(tds?.CessPaidByCash6Percent ?? 0, 2);
                            jGSTR9CAuditedData.add_liab.tax_pay.Add(item);
                        }
                    }

                    // The 12% row follows 6%. Rows in tax_pay keep the order of these blocks.
                    if ((tds?.Value12Percent ?? 0) != 0 ||
                        (tds?.CgstPaidByCash12Percent ?? 0) != 0 ||
                        (tds?.SgstPaidByCash12Percent ?? 0) != 0 ||
                        (tds?.IgstPaidByCash12Percent ?? 0) != 0 ||
                        (tds?.CessPaidByCash12Percent ?? 0) != 0)
                    {
                        if (jGSTR9CAuditedData.add_liab.tax_pay == null)
                        {
                            jGSTR9CAuditedData.add_liab.tax_pay = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.AdditionalLiability.TaxPay>();
                        }
                        var item = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.AdditionalLiability.TaxPay();
                        item.desc = "12";
                        item.val = Math.Round(tds?.Value12Percent ?? 0, 2);
                        item.cgst = Math.Round(tds?.CgstPaidByCash12Percent ?? 0, 2);
                        item.sgst = Math.Round(tds?.SgstPaidByCash12Percent ?? 0, 2);
                        item.igst = Math.Round(tds?.IgstPaidByCash12Percent ?? 0, 2);
                        item.cess = Math.Round(tds?.CessPaidByCash12Percent ?? 0, 2);
                        jGSTR9CAuditedData.add_liab.tax_pay.Add(item);
                    }


                    // The 18% row uses the same five-amount test.
                    if ((tds?.Value18Percent ?? 0) != 0 ||
                        (tds?.CgstPaidByCash18Percent ?? 0) != 0 ||
                        (tds?.SgstPaidByCash18Percent ?? 0) != 0 ||
                        (tds?.IgstPaidByCash18Percent ?? 0) != 0 ||
                        (tds?.CessPaidByCash18Percent ?? 0) != 0)
                    {
                        if (jGSTR9CAuditedData.add_liab.tax_pay == null)
                        {
                            jGSTR9CAuditedData.add_liab.tax_pay = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.AdditionalLiability.TaxPay>();
                        }
                        var item = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.AdditionalLiability.TaxPay();
                        item.desc = "18";
                        item.val = Math.Round(tds?.Value18Percent ?? 0, 2);
                        item.cgst = Math.Round(tds?.CgstPaidByCash18Percent ?? 0, 2);
                        item.sgst = Math.Round(tds?.SgstPaidByCash18Percent ?? 0, 2);
                        item.igst = Math.Round(tds?.IgstPaidByCash18Percent ?? 0, 2);
                        item.cess = Math.Round(tds?.CessPaidByCash18Percent ?? 0, 2);
                        jGSTR9CAuditedData.add_liab.tax_pay.Add(item);
                    }


                    // The 28% row; add_liab, like Table 11, has no RC rows.
                    if ((tds?.Value28Percent ?? 0) != 0 ||
                        (tds?.CgstPaidByCash28Percent ?? 0) != 0 ||
                        (tds?.SgstPaidByCash28Percent ?? 0) != 0 ||
                        (tds?.IgstPaidByCash28Percent ?? 0) != 0 ||
                        (tds?.CessPaidByCash28Percent ?? 0) != 0)
                    {
                        if (jGSTR9CAuditedData.add_liab.tax_pay == null)
                        {
                            jGSTR9CAuditedData.add_liab.tax_pay = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.AdditionalLiability.TaxPay>();
                        }
                        var item = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.AdditionalLiability.TaxPay();
                        item.desc = "28";
                        item.val = Math.Round(tds?.Value28Percent ?? 0, 2);
                        item.cgst = Math.Round(tds?.CgstPaidByCash28Percent ?? 0, 2);
                        item.sgst = Math.Round(tds?.SgstPaidByCash28Percent ?? 0, 2);
                        item.igst = Math.Round(tds?.IgstPaidByCash28Percent ?? 0, 2);
                        item.cess = Math.Round(tds?.CessPaidByCash28Percent ?? 0, 2);
                        jGSTR9CAuditedData.add_liab.tax_pay.Add(item);
                    }


                    // The 3% row comes after 28%, as in the other sections.
                    if ((tds?.Value3Percent ?? 0) != 0 ||
                        (tds?.CgstPaidByCash3Percent ?? 0) != 0 ||
                        (tds?.SgstPaidByCash3Percent ?? 0) != 0 ||
                        (tds?.IgstPaidByCash3Percent ?? 0) != 0 ||
                        (tds?.CessPaidByCash3Percent ?? 0) != 0)
                    {
                        if (jGSTR9CAuditedData.add_liab.tax_pay == null)
                        {
                            jGSTR9CAuditedData.add_liab.tax_pay = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.AdditionalLiability.TaxPay>();
                        }
                        var item = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.AdditionalLiability.TaxPay();
                        item.desc = "3";
                        item.val = Math.Round(tds?.Value3Percent ?? 0, 2);
                        item.cgst = Math.Round(tds?.CgstPaidByCash3Percent ?? 0, 2);
                        item.sgst = Math.Round(tds?.SgstPaidByCash3Percent ?? 0, 2);
                        item.igst = Math.Round(tds?.IgstPaidByCash3Percent ?? 0, 2);
                        item.cess = Math.Round(tds?.CessPaidByCash3Percent ?? 0, 2);
                        jGSTR9CAuditedData.add_liab.tax_pay.Add(item);
                    }

                    // The 0.25% row reads the Pt25 fields.
                    if ((tds?.ValuePt25Percent ?? 0) != 0 ||
                        (tds?.CgstPaidByCashPt25Percent ?? 0) != 0 ||
                        (tds?.SgstPaidByCashPt25Percent ?? 0) != 0 ||
                        (tds?.IgstPaidByCashPt25Percent ?? 0) != 0 ||
                        (tds?.CessPaidByCashPt25Percent ?? 0) != 0)
                    {
                        if (jGSTR9CAuditedData.add_liab.tax_pay == null)
                        {
                            jGSTR9CAuditedData.add_liab.tax_pay = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.AdditionalLiability.TaxPay>();
                        }
                        var item = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.AdditionalLiability.TaxPay();
                        item.desc = "0.25";
                        item.val = Math.Round(tds?.ValuePt25Percent ?? 0, 2);
                        item.cgst = Math.Round(tds?.CgstPaidByCashPt25Percent ?? 0, 2);
                        item.sgst = Math.Round(tds?.SgstPaidByCashPt25Percent ?? 0, 2);
                        item.igst = Math.Round(tds?.IgstPaidByCashPt25Percent ?? 0, 2);
                        item.cess = Math.Round(tds?.CessPaidByCashPt25Percent ?? 0, 2);
                        jGSTR9CAuditedData.add_liab.tax_pay.Add(item);
                    }

                    // The 0.1% row is labelled "0.1", as in Table 11.
                    if ((tds?.ValuePt10Percent ?? 0) != 0 ||
                        (tds?.CgstPaidByCashPt10Percent ?? 0) != 0 ||
                        (tds?.SgstPaidByCashPt10Percent ?? 0) != 0 ||
                        (tds?.IgstPaidByCashPt10Percent ?? 0) != 0 ||
                        (tds?.CessPaidByCashPt10Percent ?? 0) != 0)
                    {
                        if (jGSTR9CAuditedData.add_liab.tax_pay == null)
                        {
                            jGSTR9CAuditedData.add_liab.tax_pay = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.AdditionalLiability.TaxPay>();
                        }
                        var item = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.AdditionalLiability.TaxPay();
                        item.desc = "0.1";
                        item.val = Math.Round(tds?.ValuePt10Percent ?? 0, 2);
                        item.cgst = Math.Round(tds?.CgstPaidByCashPt10Percent ?? 0, 2);
                        item.sgst = Math.Round(tds?.SgstPaidByCashPt10Percent ?? 0, 2);
                        item.igst = Math.Round(tds?.IgstPaidByCashPt10Percent ?? 0, 2);
                        item.cess = Math.Round(tds?.CessPaidByCashPt10Percent ?? 0, 2);
                        jGSTR9CAuditedData.add_liab.tax_pay.Add(item);
                    }

                    // The Others row is added only from 2021 and only when non-zero. In Table 11,
                    // by contrast, Others is written from 2021 regardless of value.
                    if (Convert.ToInt32(gstr9C.FilingPeriod.Substring(2, 4)) >= 2021)
                    {
                        if ((tds?.ValueOtherPercent ?? 0) != 0 ||
                        (tds?.CgstPaidByCashOtherPercent ?? 0) != 0 ||
                        (tds?.SgstPaidByCashOtherPercent ?? 0) != 0 ||
                        (tds?.IgstPaidByCashOtherPercent ?? 0) != 0 ||
                        (tds?.CessPaidByCashOtherPercent ?? 0) != 0)
                        {
                            if (jGSTR9CAuditedData.add_liab.tax_pay == null)
                            {
                                jGSTR9CAuditedData.add_liab.tax_pay = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.AdditionalLiability.TaxPay>();
                            }
                            var item = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.AdditionalLiability.TaxPay();
                            item.desc = "Others";
                            item.val = Math.Round(tds?.ValueOtherPercent ?? 0, 2);
                            item.cgst = Math.Round(tds?.CgstPaidByCashOtherPercent ?? 0, 2);
                            item.sgst = Math.Round(tds?.SgstPaidByCashOtherPercent ?? 0, 2);
                            item.igst = Math.Round(tds?.IgstPaidByCashOtherPercent ?? 0, 2);
                            item.cess = Math.Round(tds?.CessPaidByCashOtherPercent ?? 0, 2);
                            jGSTR9CAuditedData.add_liab.tax_pay.Add(item);
                        }
                    }

                    // From here desc holds fixed short codes instead of a rate label, written as
                    // they stand. Each row still needs a non-zero amount and is appended after the
                    // rate rows.
                    if ((tds?.ValueItc ?? 0) != 0 ||
                        (tds?.CgstPaidByCashItc ?? 0) != 0 ||
                        (tds?.SgstPaidByCashItc ?? 0) != 0 ||
                        (tds?.IgstPaidByCashItc ?? 0) != 0 ||
                        (tds?.CessPaidByCashItc ?? 0) != 0)
                    {
                        if (jGSTR9CAuditedData.add_liab.tax_pay == null)
                        {
                            jGSTR9CAuditedData.add_liab.tax_pay = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.AdditionalLiability.TaxPay>();
                        }
                        var item = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.AdditionalLiability.TaxPay();
                        item.desc = "INP";
                        item.val = Math.Round(tds?.ValueItc ?? 0, 2);
                        item.cgst = Math.Round(tds?.CgstPaidByCashItc ?? 0, 2);
                        item.sgst = Math.Round(tds?.SgstPaidByCashItc ?? 0, 2);
                        item.igst = Math.Round(tds?.IgstPaidByCashItc ?? 0, 2);
                        item.cess = Math.Round(tds?.CessPaidByCashItc ?? 0, 2);
                        jGSTR9CAuditedData.add_liab.tax_pay.Add(item);
                    }

                    // The interest amounts become the "INT" row under the same five-amount test.
                    if ((tds?.ValueInterest ?? 0) != 0 ||
                        (tds?.CgstPaidByCashInterest ?? 0) != 0 ||
                        (tds?.SgstPaidByCashInterest ?? 0) != 0 ||
                        (tds?.IgstPaidByCashInterest ?? 0) != 0 ||
                        (tds?.CessPaidByCashInterest ?? 0) != 0)
                    {
                        if (jGSTR9CAuditedData.add_liab.tax_pay == null)
                        {
                            jGSTR9CAuditedData.add_liab.tax_pay = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.AdditionalLiability.TaxPay>();
                        }
                        var item = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.AdditionalLiability.TaxPay();
                        item.desc = "INT";
                        item.val = Math.Round(tds?.ValueInterest ?? 0, 2);
                        item.cgst = Math.Round(tds?.CgstPaidByCashInterest ?? 0, 2);
                        item.sgst = Math.Round(tds?.SgstPaidByCashInterest ?? 0, 2);
                        item.igst = Math.Round(tds?.IgstPaidByCashInterest ?? 0, 2);
                        item.cess = Math.Round(tds?.CessPaidByCashInterest ?? 0, 2);
                        jGSTR9CAuditedData.add_liab.tax_pay.Add(item);
                    }

                    // The late-fee amounts become the "LAT" row.
                    if ((tds?.ValueLateFee ?? 0) != 0 ||
                        (tds?.CgstPaidByCashLateFee ?? 0) != 0 ||
                        (tds?.SgstPaidByCashLateFee ?? 0) != 0 ||
                        (tds?.IgstPaidByCashLateFee ?? 0) != 0 ||
                        (tds?.CessPaidByCashLateFee ?? 0) != 0)
                    {
                        if (jGSTR9CAuditedData.add_liab.tax_pay == null)
                        {
                            jGSTR9CAuditedData.add_liab.tax_pay = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.AdditionalLiability.TaxPay>();
                        }
                        var item = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.AdditionalLiability.TaxPay();
                        item.desc = "LAT";
                        item.val = Math.Round(tds?.ValueLateFee ?? 0, 2);
                        item.cgst = Math.Round(tds?.CgstPaidByCashLateFee ?? 0, 2);
                        item.sgst = Math.Round(tds?.SgstPaidByCashLateFee ?? 0, 2);
                        item.igst = Math.Round(tds?.IgstPaidByCashLateFee ?? 0, 2);
                        item.cess = Math.Round(tds?.CessPaidByCashLateFee ?? 0, 2);
                        jGSTR9CAuditedData.add_liab.tax_pay.Add(item);
                    }

                    // The penalty amounts become the "PEN" row.
                    if ((tds?.ValuePenalty ?? 0) != 0 ||
                        (tds?.CgstPaidByCashPenalty ?? 0) != 0 ||
                        (tds?.SgstPaidByCashPenalty ?? 0) != 0 ||
                        (tds?.IgstPaidByCashPenalty ?? 0) != 0 ||
                        (tds?.CessPaidByCashPenalty ?? 0) != 0)
                    {
                        if (jGSTR9CAuditedData.add_liab.tax_pay == null)
                        {
                            jGSTR9CAuditedData.add_liab.tax_pay = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.AdditionalLiability.TaxPay>();
                        }
                        var item = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.AdditionalLiability.TaxPay();
                        item.desc = "PEN";
                        item.val = Math.Round(tds?.ValuePenalty ?? 0, 2);
                        item.cgst = Math.Round(tds?.CgstPaidByCashPenalty ?? 0, 2);
                        item.sgst = Math.Round(tds?.SgstPaidByCashPenalty ?? 0, 2);
                        item.igst = Math.Round(tds?.IgstPaidByCashPenalty ?? 0, 2);
                        item.cess = Math.Round(tds?.CessPaidByCashPenalty ?? 0, 2);
                        jGSTR9CAuditedData.add_liab.tax_pay.Add(item);
                    }

                    // The any-other-amount fields become the "ANO" row.
                    if ((tds?.ValueAnyOherAmtPaid ?? 0) != 0 ||
                        (tds?.CgstPaidByCashAnyOherAmtPaid ?? 0) != 0 ||
                        (tds?.SgstPaidByCashAnyOherAmtPaid ?? 0) != 0 ||
                        (tds?.IgstPaidByCashAnyOherAmtPaid ?? 0) != 0 ||
                        (tds?.CessPaidByCashAnyOherAmtPaid ?? 0) != 0)
                    {
                        if (jGSTR9CAuditedData.add_liab.tax_pay == null)
                        {
                            jGSTR9CAuditedData.add_liab.tax_pay = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.AdditionalLiability.TaxPay>();
                        }
                        var item = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.AdditionalLiability.TaxPay();
                        item.desc = "ANO";
                        item.val = Math.Round(tds?.ValueAnyOherAmtPaid ?? 0, 2);
                        item.cgst = Math.Round(tds?.CgstPaidByCashAnyOherAmtPaid ?? 0, 2);
                        item.sgst = Math.Round(tds?.SgstPaidByCashAnyOherAmtPaid ?? 0, 2);
                        item.igst = Math.Round(tds?.IgstPaidByCashAnyOherAmtPaid ?? 0, 2);
                        item.cess = Math.Round(tds?.CessPaidByCashAnyOherAmtPaid ?? 0, 2);
                        jGSTR9CAuditedData.add_liab.tax_pay.Add(item);
                    }

                    // The ErrRefund fields become the "ERP" row.
                    if ((tds?.ValueErrRefund ?? 0) != 0 ||
                        (tds?.CgstPaidByCashErrRefund ?? 0) != 0 ||
                        (tds?.SgstPaidByCashErrRefund ?? 0) != 0 ||
                        (tds?.IgstPaidByCashErrRefund ?? 0) != 0 ||
                        (tds?.CessPaidByCashErrRefund ?? 0) != 0)
                    {
                        if (jGSTR9CAuditedData.add_liab.tax_pay == null)
                        {
                            jGSTR9CAuditedData.add_liab.tax_pay = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.AdditionalLiability.TaxPay>();
                        }
                        var item = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.AdditionalLiability.TaxPay();
                        item.desc = "ERP";
                        item.val = Math.Round(tds?.ValueErrRefund ?? 0, 2);
                        item.cgst = Math.Round(tds?.CgstPaidByCashErrRefund ?? 0, 2);
                        item.sgst = Math.Round(tds?.SgstPaidByCashErrRefund ?? 0, 2);
                        item.igst = Math.Round(tds?.IgstPaidByCashErrRefund ?? 0, 2);
                        item.cess = Math.Round(tds?.CessPaidByCashErrRefund ?? 0, 2);
                        jGSTR9CAuditedData.add_liab.tax_pay.Add(item);
                    }

                    // The demand fields become the "OUD" row.
                    if ((tds?.ValueDemand ?? 0) != 0 ||
                        (tds?.CgstPaidByCashDemand ?? 0) != 0 ||
                        (tds?.SgstPaidByCashDemand ?? 0) != 0 ||
                        (tds?.IgstPaidByCashDemand ?? 0) != 0 ||
                        (tds?.CessPaidByCashDemand ?? 0) != 0)
                    {
                        if (jGSTR9CAuditedData.add_liab.tax_pay == null)
                        {
                            jGSTR9CAuditedData.add_liab.tax_pay = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.AdditionalLiability.TaxPay>();
                        }
                        var item = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.AdditionalLiability.TaxPay();
                        item.desc = "OUD";
                        item.val = Math.Round(tds?.ValueDemand ?? 0, 2);
                        item.cgst = Math.Round(tds?.CgstPaidByCashDemand ?? 0, 2);
                        item.sgst = Math.Round(tds?.SgstPaidByCashDemand ?? 0, 2);
                        item.igst = Math.Round(tds?.IgstPaidByCashDemand ?? 0, 2);
                        item.cess = Math.Round(tds?.CessPaidByCashDemand ?? 0, 2);
                        jGSTR9CAuditedData.add_liab.tax_pay.Add(item);
                    }

                    // The Other fields become the "OTH" row, the last conditional row.
                    if ((tds?.ValueOther ?? 0) != 0 ||
                        (tds?.CgstPaidByCashOther ?? 0) != 0 ||
                        (tds?.SgstPaidByCashOther ?? 0) != 0 ||
                        (tds?.IgstPaidByCashOther ?? 0) != 0 ||
                        (tds?.CessPaidByCashOther ?? 0) != 0)
                    {
                        if (jGSTR9CAuditedData.add_liab.tax_pay == null)
                        {
                            jGSTR9CAuditedData.add_liab.tax_pay = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.AdditionalLiability.TaxPay>();
                        }
                        var item = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.AdditionalLiability.TaxPay();
                        item.desc = "OTH";
                        item.val = Math.Round(tds?.ValueOther ?? 0, 2);
                        item.cgst = Math.Round(tds?.CgstPaidByCashOther ?? 0, 2);
                        item.sgst = Math.Round(tds?.SgstPaidByCashOther ?? 0, 2);
                        item.igst = Math.Round(tds?.IgstPaidByCashOther ?? 0, 2);
                        item.cess = Math.Round(tds?.CessPaidByCashOther ?? 0, 2);
                        jGSTR9CAuditedData.add_liab.tax_pay.Add(item);
                    }
                    // From 2025 this row is appended last even when all its amounts are 0, and it
                    // creates tax_pay if no earlier row did. Before 2025 it is not added.
                    if (!string.IsNullOrEmpty(gstr9C.FilingPeriod) && Convert.ToInt32(gstr9C.FilingPeriod.Substring(2)) >= 2025)
                    {
                        if (jGSTR9CAuditedData.add_liab.tax_pay == null)
                        {
                            jGSTR9CAuditedData.add_liab.tax_pay = new List<JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.AdditionalLiability.TaxPay>();
                        }
                        var item = new JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData.AdditionalLiability.TaxPay();
                        // This desc is the lowercase text "oth_ecom", written as it stands, unlike
                        // the three-letter codes above.
                        item.desc = "oth_ecom";
                        item.val = Math.Round(tds?.ValueOtherEcom ?? 0, 2);
                        item.cgst = Math.Round(tds?.CgstPaidByCashOtherEcom ?? 0, 2);
                        item.sgst = Math.Round(tds?.SgstPaidByCashOtherEcom ?? 0, 2);
                        item.igst = Math.Round(tds?.IgstPaidByCashOtherEcom ?? 0, 2);
                        item.cess = Math.Round(tds?.CessPaidByCashOtherEcom ?? 0, 2);
                        jGSTR9CAuditedData.add_liab.tax_pay.Add(item);
                    }


                    // Place, signatory, membership number, date, PAN and address are written only
                    // for years up to 2020. Later years leave these add_liab fields unassigned.
                    if (Convert.ToInt32(gstr9C.FilingPeriod.Substring(2, 4)) <= 2020)
                    {
                        jGSTR9CAuditedData.add_liab.place = tds?.Place ?? "";
                        jGSTR9CAuditedData.add_liab.signatory = tds?.Signatory ?? "";
                        jGSTR9CAuditedData.add_liab.mem_no = tds?.MembershipNo ?? "";
                        jGSTR9CAuditedData.add_liab.date = tds?.SignDate ?? "";
                        jGSTR9CAuditedData.add_liab.pan_no = tds?.AuditorPAN ?? "";
                        // A new address object is created each time this branch runs, and each
                        // part defaults to empty text.
                        jGSTR9CAuditedData.add_liab.audit_addr = new JsonModels.GSTR9CJson.AddressDetails();
                        jGSTR9CAuditedData.add_liab.audit_addr.bno = tds?.AuditorBuildingNo ?? "";
                        jGSTR9CAuditedData.add_liab.audit_addr.fno = tds?.AuditorFlatNo ?? "";
                        jGSTR9CAuditedData.add_liab.audit_addr.building = tds?.AuditorBuildingName ?? "";
                        jGSTR9CAuditedData.add_liab.audit_addr.road = tds?.AuditorRoadStreet ?? "";
                        jGSTR9CAuditedData.add_liab.audit_addr.city = tds?.AuditorCity ?? "";
                        jGSTR9CAuditedData.add_liab.audit_addr.district = tds?.AuditorDistrict ?? "";
                        jGSTR9CAuditedData.add_liab.audit_addr.state = tds?.AuditorState ?? "";
                        // pin_code is numeric, so the text is parsed only when it is non-empty.
                        // "560001" becomes 560001, a leading zero is lost ("012345" becomes
                        // 12345), and non-digit text throws FormatException. A missing or empty
                        // pincode leaves pin_code unassigned.
                        if (!string.IsNullOrEmpty(tds?.AuditorPincode))
                        {
                            jGSTR9CAuditedData.add_liab.audit_addr.pin_code = Convert.ToInt32(tds?.AuditorPincode ?? "");
                        }
                    }

                }
            }

        }
    }
}
