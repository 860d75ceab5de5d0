/*
 * Copies the audited section of a deserialized GSTR-9C filing onto the Gstr9C report entity by
 * hand, one table at a time. A single static method works through the source in a fixed order:
 * header text, tables 5 to 16, the auditor recommendation block, then the liability rows and cash
 * payment rows. Each section reads only its own part of the source and writes only its own
 * collection on gstr9C, so the sections do not depend on one another. Every child record is
 * stamped with gstr9C.Gstr9CId when it is built, so the parent id must already hold its final
 * value before this method runs. The gstr9C object is the only shared state, and it is changed in
 * place rather than returned.
 */
using System;
using static EvviTo.JsonModels.GSTR9CJson;
using static EvviTo.JsonModels.GSTR9CJson.GSTR9CData.GSTR9CAuditedData;

namespace EvviTo.Core
{
    public static partial class GSTR9CTools
    {
        /// <summary>
        /// Fills gstr9C in place from the audited section of a filing. Nothing happens when the
        /// source is null. Each table collection is replaced by a new one only when its source part
        /// is present, so collections for absent parts keep whatever gstr9C already held. Missing
        /// numbers become zero and missing text becomes empty text.
        /// </summary>
        public static void ExtractAudiedData(GSTR9CData.GSTR9CAuditedData? jGSTR9CAuditedData, Gstr9C gstr9C)
        {
            // A null source returns at once without touching gstr9C, so header text and
            // collections from an earlier fill survive unchanged. Past this guard every section
            // below can read jGSTR9CAuditedData directly.
            if (jGSTR9CAuditedData != null)
            {
                // Header fields are copied as text without validation; an absent value is stored
                // as empty text rather than null.
                gstr9C.GSTIN = jGSTR9CAuditedData?.gstin ?? "";
                // The filing period is kept as raw text and is never parsed or checked for shape
                // here, so whatever layout the source uses is stored as is.
                gstr9C.FilingPeriod = jGSTR9CAuditedData?.fp ?? "";
                // Legal name and trade name are copied independently, so one can be empty text
                // while the other is filled. Neither falls back to the other.
                gstr9C.LegalName = jGSTR9CAuditedData?.lgl_name ?? "";
                gstr9C.trd_name = jGSTR9CAuditedData?.trd_name ?? "";
                gstr9C.ActName = jGSTR9CAuditedData?.act_name ?? "";
                // The auditor flag is stored as text, not as a boolean. Any value the source
                // sends, including unexpected spellings, goes through unchanged, and an absent
                // flag becomes empty text.
                gstr9C.IsAuditor = jGSTR9CAuditedData?.isauditor ?? "";
                gstr9C.Arn = jGSTR9CAuditedData?.arn ?? "";
                // The ARN date stays as text. Unlike the transaction dates in the liability and
                // payment rows further down, it is not parsed into a DateTime, so no date layout
                // is enforced for it.
                gstr9C.ArnDate = jGSTR9CAuditedData?.arn_date ?? "";
                gstr9C.SignatoryName = jGSTR9CAuditedData?.signatoryname ?? "";
                gstr9C.Designation = jGSTR9CAuditedData?.designation ?? "";
                // Single-record tables get a fresh list holding exactly one record, so calling
                // this twice on the same gstr9C replaces rather than appends.
                if (jGSTR9CAuditedData.table5 != null)
                {
                    // The collection is replaced before the record is built and added, so rows
                    // held from an earlier call are dropped even though only one new row is
                    // appended. A caller that wants to keep old rows must copy them out before
                    // calling.
                    gstr9C.Table5_ReconciliationOfGrossTurnover = new();
                    // Each figure falls back to zero on its own. For example, a table5 that
                    // carries turnovr 1000 and nothing else yields a record with Turnover 1000 and
                    // every other amount 0. UnReconciledTurnover is copied from unrec_turnovr as
                    // sent and is not computed from the other figures, so no consistency between
                    // them is checked here.
                    Gstr9C.Table5ReconciliationOfGrossTurnover reportTable5 = new()
                    {
                        Gstr9CId = gstr9C.Gstr9CId,
                        Turnover = jGSTR9CAuditedData.table5?.turnovr ?? 0,
                        UnbilledRevAtBegFY = jGSTR9CAuditedData.table5?.unbil_rev_beg ?? 0,
                        UnadjustedAdvancesAtEndFY = jGSTR9CAuditedData.table5?.unadj_adv_end ?? 0,
                        DeemedSupply = jGSTR9CAuditedData.table5?.dmd_sup ?? 0,
                        CreditNotesIssuedAfterEndOfFY = jGSTR9CAuditedData.table5?.crd_nts_issued ?? 0,
                        TradeDiscountsAccounted = jGSTR9CAuditedData.table5?.trd_dis ?? 0,
                        TurnoverAprToJun2017 = jGSTR9CAuditedData.table5?.turnovr_apr_jun ?? 0,
                        UnbilledRevAtEndFY = jGSTR9CAuditedData.table5?.unbil_rev_end ?? 0,
                        UnadjustedAdvancesAtBegFY = jGSTR9CAuditedData.table5?.unadj_adv_beg ?? 0,
                        CreditNotesAccounted = jGSTR9CAuditedData.table5?.crd_note_acc ?? 0,
                        AdjustmentOnSupplySezToDtaUnit = jGSTR9CAuditedData.table5?.adj_dta ?? 0,
                        TurnoverForCompositionSchemePeriod = jGSTR9CAuditedData.table5?.turnovr_comp ?? 0,
                        AdjustmentInTurnoverSec15 = jGSTR9CAuditedData.table5?.adj_turn_sec ?? 0,
                        AdjustmentInTurnoverDueToForeignExchangeFluctuation = jGSTR9CAuditedData.table5?.adj_turn_fef ?? 0,
                        AdjustmentInTurnoverDueToOtherReason = jGSTR9CAuditedData.table5?.adj_turn_othrsn ?? 0,
                        AnnualTurnoverAfterAdjustment = jGSTR9CAuditedData.table5?.annul_turn_adj ?? 0,
                        AnnualTurnoverDeclaredInGstr9 = jGSTR9CAuditedData.table5?.annul_turn_decl ?? 0,
                        UnReconciledTurnover = jGSTR9CAuditedData.table5?.unrec_turnovr ?? 0
                    };

                    // After this add the collection holds exactly one record for table 5, whatever
                    // it held before the call.
                    gstr9C.Table5_ReconciliationOfGrossTurnover.Add(reportTable5);
                }
                // Reason tables need both the table and its reason list; a table with no list
                // produces no collection change at all, while an empty list produces an empty
                // collection.
                if (jGSTR9CAuditedData.table6 != null && jGSTR9CAuditedData.table6.rsn != null)
                {
                    // Because the collection is replaced only once both checks pass, an empty rsn
                    // list clears any earlier table 6 rows and leaves an empty collection. A
                    // missing rsn list leaves the earlier rows in place.
                    gstr9C.Table6_ReasonsForReconciled = new();
                    // Each reason becomes its own row in source order; a null entry still yields a
                    // row with empty number and description.
                    foreach (var item in jGSTR9CAuditedData.table6.rsn)
                    {

                        // Each reason row carries the parent id copied at this moment. ReasonNo
                        // stays text, so the source numbering is not parsed or renumbered.
                        Gstr9C.Table6ReasonsForReconcile reportTable6 = new()
                        {
                            Gstr9CId = gstr9C.Gstr9CId,
                            ReasonNo = item?.number ?? "",
                            ReasonsDescription = item?.desc ?? "",
                        };
                        // Rows are appended in the order the source lists them. For example, a
                        // source list with reasons numbered "1" and "2" yields two rows in that
                        // order, and duplicates are kept as separate rows.
                        gstr9C.Table6_ReasonsForReconciled.Add(reportTable6);
                    }
                }
                // Table 7 follows the same one-record pattern as table 5: the collection is
                // replaced, one record is built with zero fallbacks, and it is appended.
                if (jGSTR9CAuditedData.table7 != null)
                {
                    gstr9C.Table7_ReconciliationOfTaxableTurnover = new();
                    // Only the parent id is set outside the zero-fallback figures.
                    // TaxableTurnoverAsPerAdjustment and UnreconciledTaxableTurnover are taken as
                    // sent, not derived from the annual turnover minus the other lines, so this
                    // method does no arithmetic on them.
                    Gstr9C.Table7ReconciliationOfTaxableTurnover reportTable7 = new()
                    {
                        Gstr9CId = gstr9C.Gstr9CId,
                        AnnualTurnoverAfterAdjustments = jGSTR9CAuditedData.table7?.annul_turn_adj ?? 0,
                        OtherTurnoverExemptedNilRatedNonGstNoSupply = jGSTR9CAuditedData.table7?.othr_turnovr ?? 0,
                        ZeroRatedSuppliesWithoutPaymentOfTax = jGSTR9CAuditedData.table7?.zero_sup ?? 0,
                        ReverseChargeSupply = jGSTR9CAuditedData.table7?.rev_sup ?? 0,
                        Rev_Sup_Ecom = jGSTR9CAuditedData.table7?.rev_sup_ecom ?? 0,
                        TaxableTurnoverAsPerAdjustment = jGSTR9CAuditedData.table7?.tax_turn_adj ?? 0,
                        TaxableTurnoverDeclaredInGstr9 = jGSTR9CAuditedData.table7?.tax_turn_annul ?? 0,
                        UnreconciledTaxableTurnover = jGSTR9CAuditedData.table7?.unrec_tax_turn ?? 0
                    };
                    gstr9C.Table7_ReconciliationOfTaxableTurnover.Add(reportTable7);
                }
                // Table 8 reasons follow the same shape and the same replace-or-keep rule as table
                // 6: both the table and its rsn list must be present before the collection is
                // touched.
                if (jGSTR9CAuditedData.table8 != null && jGSTR9CAuditedData.table8.rsn != null)
                {

                    gstr9C.Table8_ReasonsForReconciled = new();
                    // A null entry in this list still yields a row, with ReasonNo and
                    // ReasonsDescription as empty text, because each field reads through the
                    // null-conditional item access.
                    foreach (var item in jGSTR9CAuditedData.table8.rsn)
                    {

                        Gstr9C.Table8ReasonsForReconcile reportTable8 = new()
                        {
                            Gstr9CId = gstr9C.Gstr9CId,
                            ReasonNo = item?.number ?? "",
                            ReasonsDescription = item?.desc ?? "",
                        };
                        gstr9C.Table8_ReasonsForReconciled.Add(reportTable8);
                    }

                }
                // The rate-wise record is created even when the rates and every amount group are
                // missing, in which case it is added with all amounts at zero.
                if (jGSTR9CAuditedData.table9 != null)
                {

                    // The table 9 collection is replaced before any rate row is read, so it ends
                    // up holding exactly the single record built below.
                    gstr9C.Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable = new();
                    // The record starts with only the parent id set. Every rate and amount field
                    // keeps its type default until a matching rate label or a present amount group
                    // assigns it.
                    Gstr9C.Table9ReconciliationOfRateWiseLiabilityAndAmtPayable reportTable9 = new()
                    {
                        Gstr9CId = gstr9C.Gstr9CId
                    };
                    // A missing rate list skips the whole label switch, but the amount groups
                    // below are still read, so a table 9 with only interest figures still yields a
                    // record with those figures.
                    if (jGSTR9CAuditedData.table9.rate != null)
                    {
                        // The list order matters only when a label repeats, since the later row's
                        // five figures replace the earlier row's. Rows are never summed.
                        foreach (var item in jGSTR9CAuditedData.table9.rate)
                        {
                            // Rate rows are matched by their text label; labels not listed leave
                            // the corresponding fields at their defaults. When a label repeats,
                            // the later row overwrites the earlier one because each case assigns
                            // rather than adds.
                            switch (item.desc)
                            {
                                // For example, a rate row with desc "5", tax_val 1000, cgst 25 and
                                // sgst 25 sets TaxableValue5Percent 1000, Cgst5Percent 25,
                                // Sgst5Percent 25, and Igst5Percent and Cess5Percent 0, because
                                // each missing figure falls back to zero.
                                case "5":
                                    reportTable9.TaxableValue5Percent = item?.tax_val ?? 0;
                                    reportTable9.Cgst5Percent = item?.cgst ?? 0;
                                    reportTable9.Sgst5Percent = item?.sgst ?? 0;
                                    reportTable9.Igst5Percent = item?.igst ?? 0;
                                    reportTable9.Cess5Percent = item?.cess ?? 0;
                                    break;
                                // The "RC" labels fill a separate set of fields, so a "5" row and
                                // a "5RC" row never overwrite each other. Only 5, 12, 18 and 28
                                // have an RC variant in this table.
                                case "5RC":
                                    reportTable9.TaxableValue5PercentRC = item?.tax_val ?? 0;
                                    reportTable9.Cgst5PercentRC = item?.cgst ?? 0;
                                    reportTable9.Sgst5PercentRC = item?.sgst ?? 0;
                                    reportTable9.Igst5PercentRC = item?.igst ?? 0;
                                    reportTable9.Cess5PercentRC = item?.cess ?? 0;
                                    break;
                                // "6" has no RC counterpart here; a "6RC" label matches no case
                                // and its amounts are dropped.
                                case "6":
                                    reportTable9.TaxableValue6Percent = item?.tax_val ?? 0;
                                    reportTable9.Cgst6Percent = item?.cgst ?? 0;
                                    reportTable9.Sgst6Percent = item?.sgst ?? 0;
                                    reportTable9.Igst6Percent = item?.igst ?? 0;
                                    reportTable9.Cess6Percent = item?.cess ?? 0;
                                    break;
                                case "12":
                                    reportTable9.TaxableValue12Percent = item?.tax_val ?? 0;
                                    reportTable9.Cgst12Percent = item?.cgst ?? 0;
                                    reportTable9.Sgst12Percent = item?.sgst ?? 0;
                                    reportTable9.Igst12Percent = item?.igst ?? 0;
                                    reportTable9.Cess12Percent = item?.cess ?? 0;
                                    break;
                                case "12RC":
                                    reportTable9.TaxableValue12PercentRC = item?.tax_val ?? 0;
                                    reportTable9.Cgst12PercentRC = item?.cgst ?? 0;
                                    reportTable9.Sgst12PercentRC = item?.sgst ?? 0;
                                    reportTable9.Igst12PercentRC = item?.igst ?? 0;
                                    reportTable9.Cess12PercentRC = item?.cess ?? 0;
                                    break;
                                case "18":
                                    reportTable9.TaxableValue18Percent = item?.tax_val ?? 0;
                                    reportTable9.Cgst18Percent = item?.cgst ?? 0;
                                    reportTable9.Sgst18Percent = item?.sgst ?? 0;
                                    reportTable9.Igst18Percent = item?.igst ?? 0;
                                    reportTable9.Cess18Percent = item?.cess ?? 0;
                                    break;
                                case "18RC":
                                    reportTable9.TaxableValue18PercentRC = item?.tax_val ?? 0;
                                    reportTable9.Cgst18PercentRC = item?.cgst ?? 0;
                                    reportTable9.Sgst18PercentRC = item?.sgst ?? 0;
                                    reportTable9.Igst18PercentRC = item?.igst ?? 0;
                                    reportTable9.Cess18PercentRC = item?.cess ?? 0;
                                    break;
                                case "28":
                                    reportTable9.TaxableValue28Percent = item?.tax_val ?? 0;
                                    reportTable9.Cgst28Percent = item?.cgst ?? 0;
                                    reportTable9.Sgst28Percent = item?.sgst ?? 0;
                                    reportTable9.Igst28Percent = item?.igst ?? 0;
                                    reportTable9.Cess28Percent = item?.cess ?? 0;
                                    break;
                                case "28RC":
                                    reportTable9.TaxableValue28PercentRC = item?.tax_val ?? 0;
                                    reportTable9.Cgst28PercentRC = item?.cgst ?? 0;
                                    reportTable9.Sgst28PercentRC = item?.sgst ?? 0;
                                    reportTable9.Igst28PercentRC = item?.igst ?? 0;
                                    reportTable9.Cess28PercentRC = item?.cess ?? 0;
                                    break;
                                // Labels are compared as exact text, so "3" matches but "3.0" or
                                // "03" does not, and such rows leave the 3 percent fields at their
                                // defaults.
                                case "3":
                                    reportTable9.TaxableValue3Percent = item?.tax_val ?? 0;
                                    reportTable9.Cgst3Percent = item?.cgst ?? 0;
                                    reportTable9.Sgst3Percent = item?.sgst ?? 0;
                                    reportTable9.Igst3Percent = item?.igst ?? 0;
                                    reportTable9.Cess3Percent = item?.cess ?? 0;
                                    break;
                                // The fractional rate must arrive as exactly "0.25"; a label such
                                // as ".25" or "0.250" falls through the switch without effect.
                                case "0.25":
                                    reportTable9.TaxableValuePt25Percent = item?.tax_val ?? 0;
                                    reportTable9.CgstPt25Percent = item?.cgst ?? 0;
                                    reportTable9.SgstPt25Percent = item?.sgst ?? 0;
                                    reportTable9.IgstPt25Percent = item?.igst ?? 0;
                                    reportTable9.CessPt25Percent = item?.cess ?? 0;
                                    break;
                                // Table 9 expects "0.10" for this rate; the match is an exact
                                // string comparison, so "0.1" in the source would not land here.
                                case "0.10":
                                    reportTable9.TaxableValuePt10Percent = item?.tax_val ?? 0;
                                    reportTable9.CgstPt10Percent = item?.cgst ?? 0;
                                    reportTable9.SgstPt10Percent = item?.sgst ?? 0;
                                    reportTable9.IgstPt10Percent = item?.igst ?? 0;
                                    reportTable9.CessPt10Percent = item?.cess ?? 0;
                                    break;
                                // "Others" is matched case sensitively, so "others" or "OTHERS" is
                                // ignored and the other-rate fields stay at their defaults.
                                case "Others":
                                    reportTable9.TaxableValueOtherPercent = item?.tax_val ?? 0;
                                    reportTable9.CgstOtherPercent = item?.cgst ?? 0;
                                    reportTable9.SgstOtherPercent = item?.sgst ?? 0;
                                    reportTable9.IgstOtherPercent = item?.igst ?? 0;
                                    reportTable9.CessOtherPercent = item?.cess ?? 0;
                                    break;
                            }
                        }
                    }
                    // Each amount group is copied only when present, so an absent group leaves its
                    // four fields at their defaults instead of being forced to zero.
                    if (jGSTR9CAuditedData.table9.inter != null)
                    {
                        // Inside a present group each of the four figures still falls back to zero
                        // by itself. For example, an inter group holding only cgst 10 sets
                        // InterestCgst 10 and InterestSgst, InterestIgst and InterestCess to 0.
                        reportTable9.InterestCgst = jGSTR9CAuditedData.table9?.inter?.cgst ?? 0;
                        reportTable9.InterestSgst = jGSTR9CAuditedData.table9?.inter?.sgst ?? 0;
                        reportTable9.InterestIgst = jGSTR9CAuditedData.table9?.inter?.igst ?? 0;
                        reportTable9.InterestCess = jGSTR9CAuditedData.table9?.inter?.cess ?? 0;
                    }
                    if (jGSTR9CAuditedData.table9.late_fee != null)
                    {
                        // The late fee group is handled exactly like the interest group and writes
                        // only its own four fields.
                        reportTable9.LateFeeCgst = jGSTR9CAuditedData.table9?.late_fee?.cgst ?? 0;
                        reportTable9.LateFeeSgst = jGSTR9CAuditedData.table9?.late_fee?.sgst ?? 0;
                        reportTable9.LateFeeIgst = jGSTR9CAuditedData.table9?.late_fee?.igst ?? 0;
                        reportTable9.LateFeeCess = jGSTR9CAuditedData.table9?.late_fee?.cess ?? 0;
                    }
                    if (jGSTR9CAuditedData.table9.pen != null)
                    {
                        reportTable9.PenaltyCgst = jGSTR9CAuditedData.table9?.pen?.cgst ?? 0;
                        reportTable9.PenaltySgst = jGSTR9CAuditedData.table9?.pen?.sgst ?? 0;
                        reportTable9.PenaltyIgst = jGSTR9CAuditedData.table9?.pen?.igst ?? 0;
                        reportTable9.PenaltyCess = jGSTR9CAuditedData.table9?.pen?.cess ?? 0;
                    }
                    if (jGSTR9CAuditedData.table9.oth != null)
                    {
                        reportTable9.OthersCgst = jGSTR9CAuditedData.table9?.oth?.cgst ?? 0;
                        reportTable9.OthersSgst = jGSTR9CAuditedData.table9?.oth?.sgst ?? 0;
                        reportTable9.OthersIgst = jGSTR9CAuditedData.table9?.oth?.igst ?? 0;
                        reportTable9.OthersCess = jGSTR9CAuditedData.table9?.oth?.cess ?? 0;
                    }
                    // The payable, paid and unreconciled groups are copied independently of one
                    // another. UnReconciledPaymentCgst is not computed as payable minus paid, so
                    // figures that disagree are stored as sent.
                    if (jGSTR9CAuditedData.table9.tot_amt_payable != null)
                    {
                        reportTable9.TotalAmtTobePaidCgst = jGSTR9CAuditedData.table9?.tot_amt_payable?.cgst ?? 0;
                        reportTable9.TotalAmtTobePaidSgst = jGSTR9CAuditedData.table9?.tot_amt_payable?.sgst ?? 0;
                        reportTable9.TotalAmtTobePaidIgst = jGSTR9CAuditedData.table9?.tot_amt_payable?.igst ?? 0;
                        reportTable9.TotalAmtTobePaidCess = jGSTR9CAuditedData.table9?.tot_amt_payable?.cess ?? 0;
                    }
                    if (jGSTR9CAuditedData.table9.tot_amt_paid != null)
                    {
                        reportTable9.TotalAmtPaidCgst = jGSTR9CAuditedData.table9?.tot_amt_paid?.cgst ?? 0;
                        reportTable9.TotalAmtPaidSgst = jGSTR9CAuditedData.table9?.tot_amt_paid?.sgst ?? 0;
                        reportTable9.TotalAmtPaidIgst = jGSTR9CAuditedData.table9?.tot_amt_paid?.igst ?? 0;
                        reportTable9.TotalAmtPaidCess = jGSTR9CAuditedData.table9?.tot_amt_paid?.cess ?? 0;
                    }
                    if (jGSTR9CAuditedData.table9.unrec_amt != null)
                    {
                        reportTable9.UnReconciledPaymentCgst = jGSTR9CAuditedData.table9?.unrec_amt?.cgst ?? 0;
                        reportTable9.UnReconciledPaymentSgst = jGSTR9CAuditedData.table9?.unrec_amt?.sgst ?? 0;
                        reportTable9.UnReconciledPaymentIgst = jGSTR9CAuditedData.table9?.unrec_amt?.igst ?? 0;
                        reportTable9.UnReconciledPaymentCess = jGSTR9CAuditedData.table9?.unrec_amt?.cess ?? 0;
                    }
                    // The oth_ecom group is read under its own null check, so it can be present
                    // while the other groups are absent, and the reverse.
                    if (jGSTR9CAuditedData.table9.oth_ecom != null)
                    {
                        reportTable9.Oth_EcomCgst = jGSTR9CAuditedData.table9?.oth_ecom?.cgst ?? 0;
                        reportTable9.Oth_EcomSgst = jGSTR9CAuditedData.table9?.oth_ecom?.sgst ?? 0;
                        reportTable9.Oth_EcomIgst = jGSTR9CAuditedData.table9?.oth_ecom?.igst ?? 0;
                        reportTable9.Oth_EcomCess = jGSTR9CAuditedData.table9?.oth_ecom?.cess ?? 0;
                    }

                    // The record is added even when no rate label matched and every group was
                    // absent, so a present table 9 always yields exactly one record.
                    gstr9C.Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable.Add(reportTable9);
                }
                // Table 10 reasons use the same pattern as tables 6 and 8: the collection is
                // replaced only when both the table and its rsn list exist, and source order is
                // kept.
                if (jGSTR9CAuditedData.table10 != null && jGSTR9CAuditedData.table10.rsn != null)
                {
                    gstr9C.Table10_ReasonsForReconciled = new();
                    foreach (var item in jGSTR9CAuditedData.table10.rsn)
                    {

                        Gstr9C.Table10ReasonsForReconcile reportTable10 = new()
                        {
                            Gstr9CId = gstr9C.Gstr9CId,
                            ReasonNo = item?.number ?? "",
                            ReasonsDescription = item?.desc ?? "",
                        };
                        gstr9C.Table10_ReasonsForReconciled.Add(reportTable10);
                    }

                }
                // Table 11 follows the same shape as table 9 but has no payable, paid or
                // unreconciled total groups.
                if (jGSTR9CAuditedData.table11 != null)
                {

                    // As with table 9, the collection is replaced first so that it holds only the
                    // one record added at the end of this block.
                    gstr9C.Table11_AdditionalAmtPayableButNotPaid = new();
                    // The record begins with just the parent id. Rate and amount fields stay at
                    // their defaults until a recognised label or a present group assigns them.
                    Gstr9C.Table11AdditionalAmtPayableButNotPaid reportTable11 = new()
                    {
                        Gstr9CId = gstr9C.Gstr9CId
                    };
                    // Without a rate list the switch is skipped, but interest, late fee, penalty,
                    // other and oth_ecom groups are still read.
                    if (jGSTR9CAuditedData.table11.rate != null)
                    {
                        foreach (var item in jGSTR9CAuditedData.table11.rate)
                        {
                            // Table 11 has no reverse charge labels, unlike table 9; only the
                            // plain rates, the two fractional rates and "Others" are recognised.
                            switch (item.desc)
                            {
                                // The mapping matches table 9: each recognised label writes its
                                // own five fields, and a later row with the same label replaces
                                // the earlier figures instead of adding to them.
                                case "5":
                                    reportTable11.TaxableValue5Percent = item?.tax_val ?? 0;
                                    reportTable11.Cgst5Percent = item?.cgst ?? 0;
                                    reportTable11.Sgst5Percent = item?.sgst ?? 0;
                                    reportTable11.Igst5Percent = item?.igst ?? 0;
                                    reportTable11.Cess5Percent = item?.cess ?? 0;
                                    break;
                                case "6":
                                    reportTable11.TaxableValue6Percent = item?.tax_val ?? 0;
                                    reportTable11.Cgst6Percent = item?.cgst ?? 0;
                                    reportTable11.Sgst6Percent = item?.sgst ?? 0;
                                    reportTable11.Igst6Percent = item?.igst ?? 0;
                                    reportTable11.Cess6Percent = item?.cess ?? 0;
                                    break;
                                case "12":
                                    reportTable11.TaxableValue12Percent = item?.tax_val ?? 0;
                                    reportTable11.Cgst12Percent = item?.cgst ?? 0;
                                    reportTable11.Sgst12Percent = item?.sgst ?? 0;
                                    reportTable11.Igst12Percent = item?.igst ?? 0;
                                    reportTable11.Cess12Percent = item?.cess ?? 0;
                                    break;
                                case "18":
                                    reportTable11.TaxableValue18Percent = item?.tax_val ?? 0;
                                    reportTable11.Cgst18Percent = item?.cgst ?? 0;
                                    reportTable11.Sgst18Percent = item?.sgst ?? 0;
                                    reportTable11.Igst18Percent = item?.igst ?? 0;
                                    reportTable11.Cess18Percent = item?.cess ?? 0;
                                    break;
                                case "28":
                                    reportTable11.TaxableValue28Percent = item?.tax_val ?? 0;
                                    reportTable11.Cgst28Percent = item?.cgst ?? 0;
                                    reportTable11.Sgst28Percent = item?.sgst ?? 0;
                                    reportTable11.Igst28Percent = item?.igst ?? 0;
                                    reportTable11.Cess28Percent = item?.cess ?? 0;
                                    break;
                                // Labels such as "5RC" that table 9 accepts match no case here, so
                                // their rows are dropped without any error.
                                case "3":
                                    reportTable11.TaxableValue3Percent = item?.tax_val ?? 0;
                                    reportTable11.Cgst3Percent = item?.cgst ?? 0;
                                    reportTable11.Sgst3Percent = item?.sgst ?? 0;
                                    reportTable11.Igst3Percent = item?.igst ?? 0;
                                    reportTable11.Cess3Percent = item?.cess ?? 0;
                                    break;
                                case "0.25":
                                    reportTable11.TaxableValuePt25Percent = item?.tax_val ?? 0;
                                    reportTable11.CgstPt25Percent = item?.cgst ?? 0;
                                    reportTable11.SgstPt25Percent = item?.sgst ?? 0;
                                    reportTable11.IgstPt25Percent = item?.igst ?? 0;
                                    reportTable11.CessPt25Percent = item?.cess ?? 0;
                                    break;
                                // Table 11 matches the one-tenth percent rate as "0.1", while
                                // table 9 matches "0.10"; the text must equal the source exactly,
                                // so a rate written the other way is ignored in that table.
                                case "0.1":
                                    reportTable11.TaxableValuePt10Percent = item?.tax_val ?? 0;
                                    reportTable11.CgstPt10Percent = item?.cgst ?? 0;
                                    reportTable11.SgstPt10Percent = item?.sgst ?? 0;
                                    reportTable11.IgstPt10Percent = item?.igst ?? 0;
                                    reportTable11.CessPt10Percent = item?.cess ?? 0;
                                    break;
                                case "Others":
                                    reportTable11.TaxableValueOtherPercent = item?.tax_val ?? 0;
                                    reportTable11.CgstOtherPercent = item?.cgst ?? 0;
                                    reportTable11.SgstOtherPercent = item?.sgst ?? 0;
                                    reportTable11.IgstOtherPercent = item?.igst ?? 0;
                                    reportTable11.CessOtherPercent = item?.cess ?? 0;
                                    break;
                            }
                        }
                    }
                    // Each present group writes its four figures with zero fallbacks. An absent
                    // group leaves those fields at their defaults rather than forcing them to
                    // zero.
                    if (jGSTR9CAuditedData.table11.inter != null)
                    {
                        reportTable11.InterestCgst = jGSTR9CAuditedData.table11?.inter?.cgst ?? 0;
                        reportTable11.InterestSgst = jGSTR9CAuditedData.table11?.inter?.sgst ?? 0;
                        reportTable11.InterestIgst = jGSTR9CAuditedData.table11?.inter?.igst ?? 0;
                        reportTable11.InterestCess = jGSTR9CAuditedData.table11?.inter?.cess ?? 0;
                    }
                    if (jGSTR9CAuditedData.table11.late_fee != null)
                    {
                        reportTable11.LateFeeCgst = jGSTR9CAuditedData.table11?.late_fee?.cgst ?? 0;
                        reportTable11.LateFeeSgst = jGSTR9CAuditedData.table11?.late_fee?.sgst ?? 0;
                        reportTable11.LateFeeIgst = jGSTR9CAuditedData.table11?.late_fee?.igst ?? 0;
                        reportTable11.LateFeeCess = jGSTR9CAuditedData.table11?.late_fee?.cess ?? 0;
                    }
                    if (jGSTR9CAuditedData.table11.pen != null)
                    {
                        reportTable11.PenaltyCgst = jGSTR9CAuditedData.table11?.pen?.cgst ?? 0;
                        reportTable11.PenaltySgst = jGSTR9CAuditedData.table11?.pen?.sgst ?? 0;
                        reportTable11.PenaltyIgst = jGSTR9CAuditedData.table11?.pen?.igst ?? 0;
                        reportTable11.PenaltyCess = jGSTR9CAuditedData.table11?.pen?.cess ?? 0;
                    }
                    if (jGSTR9CAuditedData.table11.oth != null)
                    {
                        reportTable11.OthersCgst = jGSTR9CAuditedData.table11?.oth?.cgst ?? 0;
                        reportTable11.OthersSgst = jGSTR9CAuditedData.table11?.oth?.sgst ?? 0;
                        reportTable11.OthersIgst = jGSTR9CAuditedData.table11?.oth?.igst ?? 0;
                        reportTable11.OthersCess = jGSTR9CAuditedData.table11?.oth?.cess ?? 0;
                    }

                    // The oth_ecom group is the last amount group read for table 11; no total or
                    // unreconciled group is consulted for this table.
                    if (jGSTR9CAuditedData.table11.oth_ecom != null)
                    {
                        reportTable11.Oth_EcomCgst = jGSTR9CAuditedData.table11?.oth_ecom?.cgst ?? 0;
                        reportTable11.Oth_EcomSgst = jGSTR9CAuditedData.table11?.oth_ecom?.sgst ?? 0;
                        reportTable11.Oth_EcomIgst = jGSTR9CAuditedData.table11?.oth_ecom?.igst ?? 0;
                        reportTable11.Oth_EcomCess = jGSTR9CAuditedData.table11?.oth_ecom?.cess ?? 0;
                    }
                    // Exactly one table 11 record is appended whether or not any label or group
                    // contributed figures.
                    gstr9C.Table11_AdditionalAmtPayableButNotPaid.Add(reportTable11);

                }
                // Table 12 is a flat one-record table with no lists or nested groups, built with
                // the same replace-then-add pattern as tables 5 and 7.
                if (jGSTR9CAuditedData.table12 != null)
                {
                    gstr9C.Table12_ReconciliationOfNetItc = new();
                    // All six figures fall back to zero individually. UnReconciledItc comes from
                    // unrec_itc as sent and is not derived from the claimed and available figures.
                    Gstr9C.Table12ReconciliationOfNetItc reportTable12 = new()
                    {
                        Gstr9CId = gstr9C.Gstr9CId,
                        ItcAvailAsPerAnnualFinStatement = jGSTR9CAuditedData.table12?.itc_avail ?? 0,
                        ItcBookedInEarlierFYsClaimedInCurrFY = jGSTR9CAuditedData.table12?.itc_book_earl ?? 0,
                        ItcBookedInCurrFY = jGSTR9CAuditedData.table12?.itc_book_curr ?? 0,
                        ItcAvailAsPerAuditedFinStatement = jGSTR9CAuditedData.table12?.itc_avail_audited ?? 0,
                        ItcClaimInGstr9 = jGSTR9CAuditedData.table12?.itc_claim ?? 0,
                        UnReconciledItc = jGSTR9CAuditedData.table12?.unrec_itc ?? 0
                    };
                    gstr9C.Table12_ReconciliationOfNetItc.Add(reportTable12);
                }
                // Table 13 reasons follow the same replace-or-keep rule and row-per-entry shape as
                // the other reason tables.
                if (jGSTR9CAuditedData.table13 != null && jGSTR9CAuditedData.table13.rsn != null)
                {
                    gstr9C.Table13_ReasonsForReconciled = new();
                    foreach (var item in jGSTR9CAuditedData.table13.rsn)
                    {

                        Gstr9C.Table13ReasonsForReconcile reportTable13 = new()
                        {
                            Gstr9CId = gstr9C.Gstr9CId,
                            ReasonNo = item?.number ?? "",
                            ReasonsDescription = item?.desc ?? "",
                        };
                        gstr9C.Table13_ReasonsForReconciled.Add(reportTable13);
                    }

                }
                // The collection is replaced before the expense rows are read, so the single
                // record added below is the only one it holds.
                if (jGSTR9CAuditedData.table14 != null)
                {
                    gstr9C.Table14_ReconciliationOfItcDeclInGstr9WithItcAvail = new();
                    // Only the parent id is set at construction. Every expense field and summary
                    // field starts at its default.
                    Gstr9C.Table14ReconciliationOfItcDeclInGstr9WithItcAvail reportTable14 = new()
                    {
                        Gstr9CId = gstr9C.Gstr9CId,

                    };
                    // The record is added even when the item list is absent, with only the three
                    // summary fields possibly filled.
                    if (jGSTR9CAuditedData.table14.items != null)
                    {
                        // Each expense row writes three fields: the value, the total credit and
                        // the eligible credit availed. Rows are not summed.
                        foreach (var item in jGSTR9CAuditedData.table14.items)
                        {
                            // Expense rows are keyed by a six-letter code; unknown codes are
                            // skipped, and a repeated code keeps only the last row's figures.
                            switch (item.desc)
                            {
                                // For example, a row with desc "PURCHS", val 50000, itc_amt 9000
                                // and itc_avail 8500 sets PurchasesValue 50000, PurchasesTotalItc
                                // 9000 and PurchasesElgItcAvailed 8500. A row missing itc_amt
                                // would store 0 there.
                                case "PURCHS":
                                    reportTable14.PurchasesValue = item?.val ?? 0;
                                    reportTable14.PurchasesTotalItc = item?.itc_amt ?? 0;
                                    reportTable14.PurchasesElgItcAvailed = item?.itc_avail ?? 0;
                                    break;
                                case "FRTCAR":
                                    reportTable14.FreightValue = item?.val ?? 0;
                                    reportTable14.FreightTotalItc = item?.itc_amt ?? 0;
                                    reportTable14.FreightElgItcAvailed = item?.itc_avail ?? 0;
                                    break;
                                case "POFUEL":
                                    reportTable14.PowerFuelValue = item?.val ?? 0;
                                    reportTable14.PowerFuelTotalItc = item?.itc_amt ?? 0;
                                    reportTable14.PowerFuelElgItcAvailed = item?.itc_avail ?? 0;
                                    break;
                                case "IMPGDS":
                                    reportTable14.ImportedGoodsValue = item?.val ?? 0;
                                    reportTable14.ImportedGoodsTotalItc = item?.itc_amt ?? 0;
                                    reportTable14.ImportedGoodsElgItcAvailed = item?.itc_avail ?? 0;
                                    break;
                                case "RNTEXP":
                                    reportTable14.RentValue = item?.val ?? 0;
                                    reportTable14.RentTotalItc = item?.itc_amt ?? 0;
                                    reportTable14.RentElgItcAvailed = item?.itc_avail ?? 0;
                                    break;
                                case "GDSLST":
                                    reportTable14.GoodsLostValue = item?.val ?? 0;
                                    reportTable14.GoodsLostTotalItc = item?.itc_amt ?? 0;
                                    reportTable14.GoodsLostElgItcAvailed = item?.itc_avail ?? 0;
                                    break;
                                case "RYLTES":
                                    reportTable14.RoyaltiesValue = item?.val ?? 0;
                                    reportTable14.RoyaltiesTotalItc = item?.itc_amt ?? 0;
                                    reportTable14.RoyaltiesElgItcAvailed = item?.itc_avail ?? 0;
                                    break;
                                case "EMPCST":
                                    reportTable14.EmployeesCostValue = item?.val ?? 0;
                                    reportTable14.EmployeesCostTotalItc = item?.itc_amt ?? 0;
                                    reportTable14.EmployeesCostElgItcAvailed = item?.itc_avail ?? 0;
                                    break;
                                case "CONCHR":
                                    reportTable14.ConveyanceValue = item?.val ?? 0;
                                    reportTable14.ConveyanceTotalItc = item?.itc_amt ?? 0;
                                    reportTable14.ConveyanceElgItcAvailed = item?.itc_avail ?? 0;
                                    break;
                                case "BNKCHR":
                                    reportTable14.BankChargesValue = item?.val ?? 0;
                                    reportTable14.BankChargesTotalItc = item?.itc_amt ?? 0;
                                    reportTable14.BankChargesElgItcAvailed = item?.itc_avail ?? 0;
                                    break;
                                case "ENTCHR":
                                    reportTable14.EntChargesValue = item?.val ?? 0;
                                    reportTable14.EntChargesTotalItc = item?.itc_amt ?? 0;
                                    reportTable14.EntChargesElgItcAvailed = item?.itc_avail ?? 0;
                                    break;
                                case "STNEXP":
                                    reportTable14.StationeryExpValue = item?.val ?? 0;
                                    reportTable14.StationeryExpTotalItc = item?.itc_amt ?? 0;
                                    reportTable14.StationeryExpElgItcAvailed = item?.itc_avail ?? 0;
                                    break;
                                case "RPRMNT":
                                    reportTable14.RepairMaintainanceValue = item?.val ?? 0;
                                    reportTable14.RepairMaintainanceTotalItc = item?.itc_amt ?? 0;
                                    reportTable14.RepairMaintainanceElgItcAvailed = item?.itc_avail ?? 0;
                                    break;
                                case "OTRMIS":
                                    reportTable14.OthMiscExpValue = item?.val ?? 0;
                                    reportTable14.OthMiscExpTotalItc = item?.itc_amt ?? 0;
                                    reportTable14.OthMiscExpElgItcAvailed = item?.itc_avail ?? 0;
                                    break;
                                case "CAPGDS":
                                    reportTable14.CapitalGoodsValue = item?.val ?? 0;
                                    reportTable14.CapitalGoodsTotalItc = item?.itc_amt ?? 0;
                                    reportTable14.CapitalGoodsElgItcAvailed = item?.itc_avail ?? 0;
                                    break;
                                // The two catch-all codes "ANEXP1" and "ANEXP2" fill separate
                                // slots; any further code has no slot and its row is skipped.
                                case "ANEXP1":
                                    reportTable14.AnyOthExp1Value = item?.val ?? 0;
                                    reportTable14.AnyOthExp1TotalItc = item?.itc_amt ?? 0;
                                    reportTable14.AnyOthExp1ElgItcAvailed = item?.itc_avail ?? 0;
                                    break;
                                case "ANEXP2":
                                    reportTable14.AnyOthExp2Value = item?.val ?? 0;
                                    reportTable14.AnyOthExp2TotalItc = item?.itc_amt ?? 0;
                                    reportTable14.AnyOthExp2ElgItcAvailed = item?.itc_avail ?? 0;
                                    break;

                            }
                        }

                    }
                    // The summary rows are each checked separately, so any of the three may be
                    // present without the others.
                    if (jGSTR9CAuditedData.table14.tot_elig_itc != null)
                    {
                        // Only the availed figure is taken from the total row; any value or total
                        // credit fields it carries are not copied.
                        reportTable14.TotalAmtElgItcAvailed = jGSTR9CAuditedData.table14?.tot_elig_itc.itc_avail ?? 0;
                    }
                    // Only itc_avail is read from the claim row, even though it is a full row
                    // object. Its other figures do not reach the record.
                    if (jGSTR9CAuditedData.table14.itc_claim != null)
                    {
                        reportTable14.ItcClaimedInGstr9 = jGSTR9CAuditedData.table14?.itc_claim.itc_avail ?? 0;
                    }
                    // The unreconciled figure is copied as sent, not computed from the total
                    // availed and claimed figures above.
                    if (jGSTR9CAuditedData.table14.unrec_itc != null)
                    {
                        reportTable14.UnReconciledItc = jGSTR9CAuditedData.table14?.unrec_itc.itc_avail ?? 0;
                    }

                    // The record is appended even if the item list was absent and no summary row
                    // was present, in which case it carries only the parent id and default
                    // figures.
                    gstr9C.Table14_ReconciliationOfItcDeclInGstr9WithItcAvail.Add(reportTable14);
                }
                // Table 15 reasons follow the same pattern as the other reason tables: replaced
                // only when both the table and its list exist, one row per entry, in source order.
                if (jGSTR9CAuditedData.table15 != null && jGSTR9CAuditedData.table15.rsn != null)
                {
                    gstr9C.Table15_ReasonsForReconciled = new();
                    foreach (var item in jGSTR9CAuditedData.table15.rsn)
                    {

                        Gstr9C.Table15ReasonsForReconcile reportTable15 = new()
                        {
                            Gstr9CId = gstr9C.Gstr9CId,
                            ReasonNo = item?.number ?? "",
                            ReasonsDescription = item?.desc ?? "",
                        };
                        gstr9C.Table15_ReasonsForReconciled.Add(reportTable15);
                    }

                }
                // Table 16 is a single flat record of payable figures, with no rate breakdown and
                // no nested groups.
                if (jGSTR9CAuditedData.table16 != null)
                {
                    gstr9C.Table16_TaxPayableOnUnReconciledDifferenceInItc = new();
                    // Interest and penalty are single figures here, not split by tax head as in
                    // tables 9 and 11. Each field falls back to zero on its own.
                    Gstr9C.Table16TaxPayableOnUnReconciledDifferenceInItc reportTable16 = new()
                    {
                        Gstr9CId = gstr9C.Gstr9CId,
                        CgstPayable = jGSTR9CAuditedData.table16?.cgst ?? 0,
                        SgstPayable = jGSTR9CAuditedData.table16?.sgst ?? 0,
                        IgstPayable = jGSTR9CAuditedData.table16?.igst ?? 0,
                        CessPayable = jGSTR9CAuditedData.table16?.cess ?? 0,
                        InterestPayable = jGSTR9CAuditedData.table16?.inter ?? 0,
                        PenaltyPayable = jGSTR9CAuditedData.table16?.pen ?? 0
                    };
                    gstr9C.Table16_TaxPayableOnUnReconciledDifferenceInItc.Add(reportTable16);
                }
                // The recommendation record always gets place, signatory, membership number, date
                // and PAN text, while the address fields are set only when an address is supplied.
                if (jGSTR9CAuditedData.add_liab != null)
                {
                    // The recommendation collection is replaced before its single record is built,
                    // so earlier recommendation rows are dropped.
                    gstr9C.AuditorRecomOnAdditionalLiability = new();
                    // The record starts with only the parent id. Payment, signature and address
                    // fields are filled in the steps below.
                    Gstr9C.AuditorRecommendationOnAdditionalLiability reportAdd_liab = new()
                    {
                        Gstr9CId = gstr9C.Gstr9CId,

                    };
                    // A missing tax_pay list skips the label switch but still lets the signature
                    // and address fields be filled.
                    if (jGSTR9CAuditedData.add_liab.tax_pay != null)
                    {
                        foreach (var item in jGSTR9CAuditedData.add_liab.tax_pay)
                        {
                            // Labels mix rate percentages with short codes for credit, interest,
                            // late fee, penalty, other amounts, refunds, demands and other items;
                            // matching is case sensitive, so the lower-case "oth_ecom" label and
                            // upper-case "OTH" label are distinct.
                            switch (item.desc)
                            {
                                // For example, a row with desc "18", val 2000 and igst 360 sets
                                // Value18Percent 2000, IgstPaidByCash18Percent 360, and the CGST,
                                // SGST and cess fields for 18 percent to 0.
                                case "5":
                                    reportAdd_liab.Value5Percent = item?.val ?? 0;
                                    reportAdd_liab.CgstPaidByCash5Percent = item?.cgst ?? 0;
                                    reportAdd_liab.SgstPaidByCash5Percent = item?.sgst ?? 0;
                                    reportAdd_liab.IgstPaidByCash5Percent = item?.igst ?? 0;
                                    reportAdd_liab.CessPaidByCash5Percent = item?.cess ?? 0;
                                    break;
                                case "6":
                                    reportAdd_liab.Value6Percent = item?.val ?? 0;
                                    reportAdd_liab.CgstPaidByCash6Percent = item?.cgst ?? 0;
                                    reportAdd_liab.SgstPaidByCash6Percent = item?.sgst ?? 0;
                                    reportAdd_liab.IgstPaidByCash6Percent = item?.igst ?? 0;
                                    reportAdd_liab.CessPaidByCash6Percent = item?.cess ?? 0;
                                    break;
                                case "12":
                                    reportAdd_liab.Value12Percent = item?.val ?? 0;
                                    reportAdd_liab.CgstPaidByCash12Percent = item?.cgst ?? 0;
                                    reportAdd_liab.SgstPaidByCash12Percent = item?.sgst ?? 0;
                                    reportAdd_liab.IgstPaidByCash12Percent = item?.igst ?? 0;
                                    reportAdd_liab.CessPaidByCash12Percent = item?.cess ?? 0;
                                    break;
                                case "18":
                                    reportAdd_liab.Value18Percent = item?.val ?? 0;
                                    reportAdd_liab.CgstPaidByCash18Percent = item?.cgst ?? 0;
                                    reportAdd_liab.SgstPaidByCash18Percent = item?.sgst ?? 0;
                                    reportAdd_liab.IgstPaidByCash18Percent = item?.igst ?? 0;
                                    reportAdd_liab.CessPaidByCash18Percent = item?.cess ?? 0;
                                    break;
                                case "28":
                                    reportAdd_liab.Value28Percent = item?.val ?? 0;
                                    reportAdd_liab.CgstPaidByCash28Percent = item?.cgst ?? 0;
                                    reportAdd_liab.SgstPaidByCash28Percent = item?.sgst ?? 0;
                                    reportAdd_liab.IgstPaidByCash28Percent = item?.igst ?? 0;
                                    reportAdd_liab.CessPaidByCash28Percent = item?.cess ?? 0;
                                    break;
                                case "3":
                                    reportAdd_liab.Value3Percent = item?.val ?? 0;
                                    reportAdd_liab.CgstPaidByCash3Percent = item?.cgst ?? 0;
                                    reportAdd_liab.SgstPaidByCash3Percent = item?.sgst ?? 0;
                                    reportAdd_liab.IgstPaidByCash3Percent = item?.igst ?? 0;
                                    reportAdd_liab.CessPaidByCash3Percent = item?.cess ?? 0;
                                    break;
                                case "0.25":
                                    reportAdd_liab.ValuePt25Percent = item?.val ?? 0;
                                    reportAdd_liab.CgstPaidByCashPt25Percent = item?.cgst ?? 0;
                                    reportAdd_liab.SgstPaidByCashPt25Percent = item?.sgst ?? 0;
                                    reportAdd_liab.IgstPaidByCashPt25Percent = item?.igst ?? 0;
                                    reportAdd_liab.CessPaidByCashPt25Percent = item?.cess ?? 0;
                                    break;
                                // Same "0.1" spelling as table 11; a "0.10" entry here falls
                                // through the switch and its amounts are dropped.
                                case "0.1":
                                    reportAdd_liab.ValuePt10Percent = item?.val ?? 0;
                                    reportAdd_liab.CgstPaidByCashPt10Percent = item?.cgst ?? 0;
                                    reportAdd_liab.SgstPaidByCashPt10Percent = item?.sgst ?? 0;
                                    reportAdd_liab.IgstPaidByCashPt10Percent = item?.igst ?? 0;
                                    reportAdd_liab.CessPaidByCashPt10Percent = item?.cess ?? 0;
                                    break;
                                case "Others":
                                    reportAdd_liab.ValueOtherPercent = item?.val ?? 0;
                                    reportAdd_liab.CgstPaidByCashOtherPercent = item?.cgst ?? 0;
                                    reportAdd_liab.SgstPaidByCashOtherPercent = item?.sgst ?? 0;
                                    reportAdd_liab.IgstPaidByCashOtherPercent = item?.igst ?? 0;
                                    reportAdd_liab.CessPaidByCashOtherPercent = item?.cess ?? 0;
                                    break;
                                // Each code writes its own field group: "INP" the Itc fields,
                                // "INT" Interest, "LAT" LateFee, "PEN" Penalty, "ANO"
                                // AnyOherAmtPaid, "ERP" ErrRefund, "OUD" Demand and "OTH" Other. A
                                // repeated code keeps the last row's figures.
                                case "INP":
                                    reportAdd_liab.ValueItc = item?.val ?? 0;
                                    reportAdd_liab.CgstPaidByCashItc = item?.cgst ?? 0;
                                    reportAdd_liab.SgstPaidByCashItc = item?.sgst ?? 0;
                                    reportAdd_liab.IgstPaidByCashItc = item?.igst ?? 0;
                                    reportAdd_liab.CessPaidByCashItc = item?.cess ?? 0;
                                    break;
                                case "INT":
                                    reportAdd_liab.ValueInterest = item?.val ?? 0;
                                    reportAdd_liab.CgstPaidByCashInterest = item?.cgst ?? 0;
                                    reportAdd_liab.SgstPaidByCashInterest = item?.sgst ?? 0;
                                    reportAdd_liab.IgstPaidByCashInterest = item?.igst ?? 0;
                                    reportAdd_liab.CessPaidByCashInterest = item?.cess ?? 0;
                                    break;
                                case "LAT":
                                    reportAdd_liab.ValueLateFee = item?.val ?? 0;
                                    reportAdd_liab.CgstPaidByCashLateFee = item?.cgst ?? 0;
                                    reportAdd_liab.SgstPaidByCashLateFee = item?.sgst ?? 0;
                                    reportAdd_liab.IgstPaidByCashLateFee = item?.igst ?? 0;
                                    reportAdd_liab.CessPaidByCashLateFee = item?.cess ?? 0;
                                    break;
                                case "PEN":
                                    reportAdd_liab.ValuePenalty = item?.val ?? 0;
                                    reportAdd_liab.CgstPaidByCashPenalty = item?.cgst ?? 0;
                                    reportAdd_liab.SgstPaidByCashPenalty = item?.sgst ?? 0;
                                    reportAdd_liab.IgstPaidByCashPenalty = item?.igst ?? 0;
                                    reportAdd_liab.CessPaidByCashPenalty = item?.cess ?? 0;
                                    break;
                                case "ANO":
                                    reportAdd_liab.ValueAnyOherAmtPaid = item?.val ?? 0;
                                    reportAdd_liab.CgstPaidByCashAnyOherAmtPaid = item?.cgst ?? 0;
                                    reportAdd_liab.SgstPaidByCashAnyOherAmtPaid = item?.sgst ?? 0;
                                    reportAdd_liab.IgstPaidByCashAnyOherAmtPaid = item?.igst ?? 0;
                                    reportAdd_liab.CessPaidByCashAnyOherAmtPaid = item?.cess ?? 0;
                                    break;
                                case "ERP":
                                    reportAdd_liab.ValueErrRefund = item?.val ?? 0;
                                    reportAdd_liab.CgstPaidByCashErrRefund = item?.cgst ?? 0;
                                    reportAdd_liab.SgstPaidByCashErrRefund = item?.sgst ?? 0;
                                    reportAdd_liab.IgstPaidByCashErrRefund = item?.igst ?? 0;
                                    reportAdd_liab.CessPaidByCashErrRefund = item?.cess ?? 0;
                                    break;
                                case "OUD":
                                    reportAdd_liab.ValueDemand = item?.val ?? 0;
                                    reportAdd_liab.CgstPaidByCashDemand = item?.cgst ?? 0;
                                    reportAdd_liab.SgstPaidByCashDemand = item?.sgst ?? 0;
                                    reportAdd_liab.IgstPaidByCashDemand = item?.igst ?? 0;
                                    reportAdd_liab.CessPaidByCashDemand = item?.cess ?? 0;
                                    break;
                                case "OTH":
                                    reportAdd_liab.ValueOther = item?.val ?? 0;
                                    reportAdd_liab.CgstPaidByCashOther = item?.cgst ?? 0;
                                    reportAdd_liab.SgstPaidByCashOther = item?.sgst ?? 0;
                                    reportAdd_liab.IgstPaidByCashOther = item?.igst ?? 0;
                                    reportAdd_liab.CessPaidByCashOther = item?.cess ?? 0;
                                    break;
                                // This is the only lower-case label in the switch; "OTH_ECOM" or
                                // "Oth_Ecom" would match nothing and be dropped.
                                case "oth_ecom":
                                    reportAdd_liab.ValueOtherEcom = item?.val ?? 0;
                                    reportAdd_liab.CgstPaidByCashOtherEcom = item?.cgst ?? 0;
                                    reportAdd_liab.SgstPaidByCashOtherEcom = item?.sgst ?? 0;
                                    reportAdd_liab.IgstPaidByCashOtherEcom = item?.igst ?? 0;
                                    reportAdd_liab.CessPaidByCashOtherEcom = item?.cess ?? 0;
                                    break;
                            }
                        }

                    }
                    // The signature fields are set after the payment loop, but they touch
                    // different fields, so the order of these two steps does not change the
                    // result.
                    reportAdd_liab.Place = jGSTR9CAuditedData?.add_liab?.place ?? "";
                    reportAdd_liab.Signatory = jGSTR9CAuditedData?.add_liab?.signatory ?? "";
                    reportAdd_liab.MembershipNo = jGSTR9CAuditedData?.add_liab?.mem_no ?? "";
                    reportAdd_liab.SignDate = jGSTR9CAuditedData?.add_liab?.date ?? "";
                    reportAdd_liab.AuditorPAN = jGSTR9CAuditedData?.add_liab?.pan_no ?? "";
                    // When the address is absent, the address fields keep the defaults of the new
                    // record instead of being set to empty text as the signature fields are.
                    if (jGSTR9CAuditedData.add_liab.audit_addr != null)
                    {
                        reportAdd_liab.AuditorBuildingNo = jGSTR9CAuditedData?.add_liab?.audit_addr?.bno ?? "";
                        reportAdd_liab.AuditorFlatNo = jGSTR9CAuditedData?.add_liab?.audit_addr?.fno ?? "";
                        reportAdd_liab.AuditorBuildingName = jGSTR9CAuditedData?.add_liab?.audit_addr?.building ?? "";
                        reportAdd_liab.AuditorRoadStreet = jGSTR9CAuditedData?.add_liab?.audit_addr?.road ?? "";
                        reportAdd_liab.AuditorCity = jGSTR9CAuditedData?.add_liab?.audit_addr?.city ?? "";
                        reportAdd_liab.AuditorDistrict = jGSTR9CAuditedData?.add_liab?.audit_addr?.district ?? "";
                        reportAdd_liab.AuditorState = jGSTR9CAuditedData?.add_liab?.audit_addr?.state ?? "";
                        // The pin code is converted to text; when the address exists, the result
                        // of ToString is used, and the empty-text fallback only applies if the
                        // address lookup itself yields null.
                        reportAdd_liab.AuditorPincode = jGSTR9CAuditedData?.add_liab?.audit_addr?.pin_code.ToString() ?? "";

                    }
                    // Exactly one recommendation record is added whenever add_liab is present,
                    // even if no label matched and no address was sent.
                    gstr9C.AuditorRecomOnAdditionalLiability.Add(reportAdd_liab);
                }

                // One liability row is produced per source entry, in source order; ids and
                // transaction codes are copied as given, without null fallback.
                if (jGSTR9CAuditedData.tax_pay_9c != null)
                {
                    // The liability collection is replaced as soon as the list exists, so an empty
                    // source list clears earlier rows and leaves an empty collection.
                    gstr9C.TaxPayableAndOffsetLiabilityDetails = new();
                    foreach (var item in jGSTR9CAuditedData.tax_pay_9c)
                    {
                        // The ids and transaction code are assigned directly from the source row,
                        // so their values, including null when the source omits them, pass through
                        // unchanged.
                        Gstr9C.TaxPayableAndOffsetLiability taxPayable = new()
                        {
                            Gstr9CId = gstr9C.Gstr9CId,
                            LiabilityId = item.liab_id,
                            TransactionCode = item.trancd
                        };
                        // Date parse for liability rows expects day-month-year with dashes; a
                        // value in any other layout, or empty, leaves TransactionDate at whatever
                        // the new record holds by default, and no exception is raised.
                        DateTime value;
                        // Each loop pass declares its own dateValue, so a date from one row can
                        // never carry over into the next row.
                        string dateValue = item.trandate;
                        // The exact pattern is read with the invariant culture, and
                        // DateTimeStyles.None rejects leading or trailing spaces, so a date padded
                        // with a space is not parsed. The parsed value has an unspecified DateTime
                        // kind.
                        if (!string.IsNullOrEmpty(dateValue)
                            && DateTime.TryParseExact(dateValue, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture,
                                            System.Globalization.DateTimeStyles.None, out value))
                        {
                            taxPayable.TransactionDate = value;
                        }
                        // Payable figures come from the cgst group field by field. A missing cgst
                        // group yields zero for all six CGST payable fields.
                        taxPayable.CgstTaxPayable = item?.cgst?.tx ?? 0;
                        // Paid amounts are always set to zero for liability rows; the source rows
                        // here carry only payable figures, and paid figures arrive separately in
                        // the cash payment rows below.
                        taxPayable.CgstTaxPaid = 0;
                        taxPayable.CgstInterestPayable = item?.cgst?.intr ?? 0;
                        taxPayable.CgstIntrestPaid = 0;
                        taxPayable.CgstPenaltyPayable = item?.cgst?.pen ?? 0;
                        taxPayable.CgstPenaltyPaid = 0;
                        taxPayable.CgstFeesPayable = item?.cgst?.fee ?? 0;
                        taxPayable.CgstFeesPaid = 0;
                        taxPayable.CgstOtherPayable = item?.cgst?.oth ?? 0;
                        taxPayable.CgstOtherPaid = 0;
                        taxPayable.CgstTotalPayable = item?.cgst?.tot ?? 0;
                        taxPayable.CgstTotalPaid = 0;
                        // Only the CGST and SGST groups are read for liability rows; no IGST or
                        // cess figures are set on these records here.
                        taxPayable.SgstTaxPayable = item?.sgst?.tx ?? 0;
                        taxPayable.SgstTaxPaid = 0;
                        taxPayable.SgstInterestPayable = item?.sgst?.intr ?? 0;
                        taxPayable.SgstInterestPaid = 0;
                        taxPayable.SgstPenaltyPayable = item?.sgst?.pen ?? 0;
                        taxPayable.SgstPenaltyPaid = 0;
                        taxPayable.SgstFeesPayable = item?.sgst?.fee ?? 0;
                        taxPayable.SgstFeesPaid = 0;
                        taxPayable.SgstOtherPayable = item?.sgst?.oth ?? 0;
                        taxPayable.SgstOtherPaid = 0;
                        taxPayable.SgstTotalPayable = item?.sgst?.tot ?? 0;
                        taxPayable.SgstTotalPaid = 0;
                        // Rows are appended in source order, one per entry, with no merging of
                        // rows that share a liability id.
                        gstr9C.TaxPayableAndOffsetLiabilityDetails.Add(taxPayable);
                    }
                }
                // Cash payment rows are read only when both the paid section and its cash list
                // exist.
                if (jGSTR9CAuditedData.tax_paid_9c != null && jGSTR9CAuditedData.tax_paid_9c.pd_by_cash != null)
                {
                    // The paid summary collection is replaced only when both checks above pass, so
                    // an empty cash list clears earlier rows and a missing one keeps them.
                    gstr9C.TaxPaidAndOffsetSummary = new();
                    foreach (var item in jGSTR9CAuditedData.tax_paid_9c.pd_by_cash)
                    {
                        // DebitId, LiabilityId and TransactionCode are copied as sent with no
                        // fallback, so they are stored exactly as the source provides them, null
                        // included.
                        Gstr9C.TaxPaidOffsetSummary TaxPaidOffset = new()
                        {
                            Gstr9CId = gstr9C.Gstr9CId,
                            DebitId = item.debit_id,
                            LiabilityId = item.liab_id,
                            TransactionCode = item.trancd
                        };
                        // Paid rows use slashes in the date pattern, unlike the dash pattern used
                        // for liability rows above; each pattern only matches its own separator,
                        // so swapping them would silently drop every date in that section.
                        DateTime valueDate;
                        // This dateValue lives in the payment loop's own scope, separate from the
                        // one in the liability loop above.
                        string dateValue = item.trandate;
                        // A date that fails the slash pattern, or is empty, leaves TransactionDate
                        // at the default of the new record, and no exception is raised.
                        if (!string.IsNullOrEmpty(dateValue)
                            && DateTime.TryParseExact(dateValue, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture,
                                            System.Globalization.DateTimeStyles.None, out valueDate))
                        {
                            TaxPaidOffset.TransactionDate = valueDate;
                        }
                        // Each component falls back to zero when its tax group or the single
                        // figure is missing, so a row with no CGST group still gets a full set of
                        // zero CGST amounts.
                        TaxPaidOffset.CgstTaxPaid = item?.cgst?.tx ?? 0;
                        // As in the liability rows, only CGST and SGST figures are read; no IGST
                        // or cess paid amounts are set on these records.
                        TaxPaidOffset.CgstInterestPaid = item?.cgst?.intr ?? 0;
                        TaxPaidOffset.CgstPenaltyPaid = item?.cgst?.pen ?? 0;
                        TaxPaidOffset.CgstFeesPaid = item?.cgst?.fee ?? 0;
                        TaxPaidOffset.CgstOtherPaid = item?.cgst?.oth ?? 0;
                        TaxPaidOffset.CgstTotalPaid = item?.cgst?.tot ?? 0;
                        TaxPaidOffset.SgstTaxPaid = item?.sgst?.tx ?? 0;
                        TaxPaidOffset.SgstInterestPaid = item?.sgst?.intr ?? 0;
                        TaxPaidOffset.SgstPenaltyPaid = item?.sgst?.pen ?? 0;
                        TaxPaidOffset.SgstFeesPaid = item?.sgst?.fee ?? 0;
                        TaxPaidOffset.SgstOtherPaid = item?.sgst?.oth ?? 0;
                        TaxPaidOffset.SgstTotalPaid = item?.sgst?.tot ?? 0;
                        // One summary row is appended per cash entry, in source order. Rows are
                        // not matched to the liability rows above, even when they share a
                        // liability id.
                        gstr9C.TaxPaidAndOffsetSummary.Add(TaxPaidOffset);
                    }
                }
            }
        }
    }
}
