/*
 * Copies a Gstr9 model into the GSTR9Json payload object field by field, writing into the jGSTR9
 * instance the caller passes in rather than building a new one. AssignDetailstoJson handles tables
 * 4 to 10 and 14 to 18 in a fixed order, and each table is guarded by its own row-count test, so
 * the tables are independent of one another. The year at characters 2 to 5 of FilingPeriod is
 * parsed again at each point where the payload shape depends on it. The private ItcTypeRows helper
 * seeds the table 6 lists with one row per ITC type, and the caller then fills those rows in
 * place.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    public partial class GSTR9Tools
    {
        /// <summary>
        /// Fills the GSTR-9 save payload (tables 4 to 18 and isnil) from the model: the reverse of
        /// ExtractDetailsFromJson. Each table present on gstr9 (its first row, or every row for the
        /// HSN tables 17 and 18) becomes the matching JSON table; an empty table collection leaves
        /// the JSON table null so that it is not sent. Missing amounts are sent as 0. The same
        /// filing-period rules pick the table 4 subtotal key, the table 8 ITC key and the fields
        /// added from 2025.
        /// </summary>
        public static void AssignDetailstoJson(Gstr9 gstr9, GSTR9Json jGSTR9)
        {
            // Either argument being null ends the call with no change and no error. The caller
            // cannot tell from the result that nothing was written.
            if (gstr9 == null || jGSTR9 == null)
                return;
            // A model that has no IsNil value is sent as "N". Any value it does have is passed on
            // without being checked.
            jGSTR9.isnil = gstr9.IsNil ?? "N";
            // When the collection is null, `?.Count` gives a null int?, and `null > 0` is false,
            // so a null collection is skipped just like an empty one. A skipped table is never
            // assigned, so jGSTR9.table4 keeps whatever the caller's object already held.
            if (gstr9.Table4_DetailsOfAdvInOutDuringFyTaxPayable?.Count > 0)
            {
                // Only the first model row is read and any further rows are ignored. The Count
                // test above guarantees First() has a row to return.
                var t4 = gstr9.Table4_DetailsOfAdvInOutDuringFyTaxPayable.First();
                jGSTR9.table4 = new();
                // A missing flag or checksum is sent as an empty string, never as null. Every
                // amount below falls back to 0.00 in the same way, so an unset model field cannot
                // be told apart from a real zero in the output.
                jGSTR9.table4.flag = t4.ActionFlag ?? "";
                jGSTR9.table4.chksum = t4.CheckSum ?? "";
                // Each sub-object is created fresh rather than reused. A jGSTR9 that is filled
                // twice therefore carries no values over from the first pass into these objects.
                jGSTR9.table4.b2c = new();
                jGSTR9.table4.b2c.txval = t4.B2cTaxableValue ?? 0.00;
                jGSTR9.table4.b2c.camt = t4.B2cCgst ?? 0.00;
                jGSTR9.table4.b2c.samt = t4.B2cSgst ?? 0.00;
                jGSTR9.table4.b2c.iamt = t4.B2cIgst ?? 0.00;
                jGSTR9.table4.b2c.csamt = t4.B2cCess ?? 0.00;
                jGSTR9.table4.b2b = new();
                jGSTR9.table4.b2b.txval = t4.B2bTaxableValue ?? 0.00;
                jGSTR9.table4.b2b.camt = t4.B2bCgst ?? 0.00;
                jGSTR9.table4.b2b.samt = t4.B2bSgst ?? 0.00;
                jGSTR9.table4.b2b.iamt = t4.B2bIgst ?? 0.00;
                jGSTR9.table4.b2b.csamt = t4.B2bCess ?? 0.00;
                // Only txval, iamt and csamt are set on exp here. The same holds for sez below.
                // Their camt and samt are left at whatever the JSON type starts them with.
                jGSTR9.table4.exp = new();
                jGSTR9.table4.exp.txval = t4.ExportTaxableValue ?? 0.00;
                jGSTR9.table4.exp.iamt = t4.ExportIgst ?? 0.00;
                jGSTR9.table4.exp.csamt = t4.ExportCess ?? 0.00;
                jGSTR9.table4.sez = new();
                jGSTR9.table4.sez.txval = t4.SezTaxableValue ?? 0.00;
                jGSTR9.table4.sez.iamt = t4.SezIgst ?? 0.00;
                jGSTR9.table4.sez.csamt = t4.SezCess ?? 0.00;
                jGSTR9.table4.ecom = new();
                jGSTR9.table4.ecom.txval = t4.EcomTaxableValue ?? 0.00;
                jGSTR9.table4.ecom.camt = t4.EcomCgst ?? 0.00;
                jGSTR9.table4.ecom.samt = t4.EcomSgst ?? 0.00;
                jGSTR9.table4.ecom.iamt = t4.EcomIgst ?? 0.00;
                jGSTR9.table4.ecom.csamt = t4.EcomCess ?? 0.00;
                jGSTR9.table4.deemed = new();
                jGSTR9.table4.deemed.txval = t4.DeemedExportTaxableValue ?? 0.00;
                jGSTR9.table4.deemed.camt = t4.DeemedExportCgst ?? 0.00;
                jGSTR9.table4.deemed.samt = t4.DeemedExportSgst ?? 0.00;
                jGSTR9.table4.deemed.iamt = t4.DeemedExportIgst ?? 0.00;
                jGSTR9.table4.deemed.csamt = t4.DeemedExportCess ?? 0.00;
                // The at and rchrg rows follow the same pattern as b2c, with all five amounts
                // copied.
                jGSTR9.table4.at = new();
                jGSTR9.table4.at.txval = t4.AdvTaxTaxableValue ?? 0.00;
                jGSTR9.table4.at.camt = t4.AdvTaxCgst ?? 0.00;
                jGSTR9.table4.at.samt = t4.AdvTaxSgst ?? 0.00;
                jGSTR9.table4.at.iamt = t4.AdvTaxIgst ?? 0.00;
                jGSTR9.table4.at.csamt = t4.AdvTaxCess ?? 0.00;
                jGSTR9.table4.rchrg = new();
                jGSTR9.table4.rchrg.txval = t4.ReverseChargTaxableValue ?? 0.00;
                jGSTR9.table4.rchrg.camt = t4.ReverseChargCgst ?? 0.00;
                jGSTR9.table4.rchrg.samt = t4.ReverseChargSgst ?? 0.00;
                jGSTR9.table4.rchrg.iamt = t4.ReverseChargIgst ?? 0.00;
                jGSTR9.table4.rchrg.csamt = t4.ReverseChargCess ?? 0.00;
                // The filing year is read from characters 2 to 5. For example, "032024" gives
                // "2024", which is 2024, and so takes this branch, while "032023" goes to the else
                // branch. A period shorter than six characters makes Substring throw
                // ArgumentOutOfRangeException, and non-digits there make Convert.ToInt32 throw
                // FormatException. Only the empty check guards this one test.
                if (!string.IsNullOrEmpty(gstr9.FilingPeriod) && Convert.ToInt32(gstr9.FilingPeriod.Substring(2, (4))) >= 2024)
                {
                    // From 2024 on, the A-to-G subtotal goes under sub_totalAG1. Only one of the
                    // two subtotal keys is ever assigned in a single call.
                    jGSTR9.table4.sub_totalAG1 = new();
                    jGSTR9.table4.sub_totalAG1.txval = t4.SubTotalAtoGTaxableValue ?? 0.00;
                    jGSTR9.table4.sub_totalAG1.camt = t4.SubTotalAtoGCgst ?? 0.00;
                    jGSTR9.table4.sub_totalAG1.samt = t4.SubTotalAtoGSgst ?? 0.00;
                    jGSTR9.table4.sub_totalAG1.iamt = t4.SubTotalAtoGIgst ?? 0.00;
                    jGSTR9.table4.sub_totalAG1.csamt = t4.SubTotalAtoGCess ?? 0.00;
                }
                else
                {
                    // Earlier periods get the same SubTotalAtoG model values under sub_totalAG.
                    // The model keeps one set of subtotal fields, and only the JSON key changes
                    // with the year.
                    jGSTR9.table4.sub_totalAG = new();
                    jGSTR9.table4.sub_totalAG.txval = t4.SubTotalAtoGTaxableValue ?? 0.00;
                    jGSTR9.table4.sub_totalAG.camt = t4.SubTotalAtoGCgst ?? 0.00;
                    jGSTR9.table4.sub_totalAG.samt = t4.SubTotalAtoGSgst ?? 0.00;
                    jGSTR9.table4.sub_totalAG.iamt = t4.SubTotalAtoGIgst ?? 0.00;
                    jGSTR9.table4.sub_totalAG.csamt = t4.SubTotalAtoGCess ?? 0.00;
                }
                // Credit notes, debit notes and the two amendment rows are copied one to one with
                // all five amounts.
                jGSTR9.table4.cr_nt = new();
                jGSTR9.table4.cr_nt.txval = t4.CreditNoteTaxableValue ?? 0.00;
                jGSTR9.table4.cr_nt.camt = t4.CreditNoteCgst ?? 0.00;
                jGSTR9.table4.cr_nt.samt = t4.CreditNoteSgst ?? 0.00;
                jGSTR9.table4.cr_nt.iamt = t4.CreditNoteIgst ?? 0.00;
                jGSTR9.table4.cr_nt.csamt = t4.CreditNoteCess ?? 0.00;
                jGSTR9.table4.dr_nt = new();
                jGSTR9.table4.dr_nt.txval = t4.DebitNoteTaxableValue ?? 0.00;
                jGSTR9.table4.dr_nt.camt = t4.DebitNoteCgst ?? 0.00;
                jGSTR9.table4.dr_nt.samt = t4.DebitNoteSgst ?? 0.00;
                jGSTR9.table4.dr_nt.iamt = t4.DebitNoteIgst ?? 0.00;
                jGSTR9.table4.dr_nt.csamt = t4.DebitNoteCess ?? 0.00;
                jGSTR9.table4.amd_pos = new();
                jGSTR9.table4.amd_pos.txval = t4.PositiveAmendmentTaxableValue ?? 0.00;
                jGSTR9.table4.amd_pos.camt = t4.PositiveAmendmentCgst ?? 0.00;
                jGSTR9.table4.amd_pos.samt = t4.PositiveAmendmentSgst ?? 0.00;
                jGSTR9.table4.amd_pos.iamt = t4.PositiveAmendmentIgst ?? 0.00;
                jGSTR9.table4.amd_pos.csamt = t4.PositiveAmendmentCess ?? 0.00;
                jGSTR9.table4.amd_neg = new();
                jGSTR9.table4.amd_neg.txval = t4.NegativeAmendmentTaxableValue ?? 0.00;
                jGSTR9.table4.amd_neg.camt = t4.NegativeAmendmentCgst ?? 0.00;
                jGSTR9.table4.amd_neg.samt = t4.NegativeAmendmentSgst ?? 0.00;
                jGSTR9.table4.amd_neg.iamt = t4.NegativeAmendmentIgst ?? 0.00;
                jGSTR9.table4.amd_neg.csamt = t4.NegativeAmendmentCess ?? 0.00;
                // Subtotals and totals are copied as stored in the model. Nothing here adds up the
                // rows above them, so a model whose subtotal disagrees with its parts is sent
                // unchanged.
                jGSTR9.table4.sub_totalIL = new();
                jGSTR9.table4.sub_totalIL.txval = t4.SubTotalItoLTaxableValue ?? 0.00;
                jGSTR9.table4.sub_totalIL.camt = t4.SubTotalItoLCgst ?? 0.00;
                jGSTR9.table4.sub_totalIL.samt = t4.SubTotalItoLSgst ?? 0.00;
                jGSTR9.table4.sub_totalIL.iamt = t4.SubTotalItoLIgst ?? 0.00;
                jGSTR9.table4.sub_totalIL.csamt = t4.SubTotalItoLCess ?? 0.00;
                // sup_adv is taken straight from the model's TotalSuppliesAndAdvance fields and is
                // not derived from sub_totalAG or sub_totalIL.
                jGSTR9.table4.sup_adv = new();
                jGSTR9.table4.sup_adv.txval = t4.TotalSuppliesAndAdvanceTaxableValue ?? 0.00;
                jGSTR9.table4.sup_adv.camt = t4.TotalSuppliesAndAdvanceCgst ?? 0.00;
                jGSTR9.table4.sup_adv.samt = t4.TotalSuppliesAndAdvanceSgst ?? 0.00;
                jGSTR9.table4.sup_adv.iamt = t4.TotalSuppliesAndAdvanceIgst ?? 0.00;
                jGSTR9.table4.sup_adv.csamt = t4.TotalSuppliesAndAdvanceCess ?? 0.00;
            }
            // Table 5 uses the same first-row and skip-when-empty rule as table 4. Most of its
            // rows carry a taxable value only.
            if (gstr9.Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.Count > 0)
            {
                var t5 = gstr9.Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.First();
                jGSTR9.table5 = new();
                jGSTR9.table5.flag = t5.ActionFlag ?? "";
                jGSTR9.table5.chksum = t5.CheckSum ?? "";
                // Every row from zero_rtd through tover_tax_np sets txval alone. Any tax amounts
                // on those JSON objects stay unset.
                jGSTR9.table5.zero_rtd = new();
                jGSTR9.table5.zero_rtd.txval = t5.ZeroRatedSupplyTaxableValue ?? 0.00;
                jGSTR9.table5.sez = new();
                jGSTR9.table5.sez.txval = t5.SezTaxableValue ?? 0.00;
                jGSTR9.table5.ecom_14 = new();
                jGSTR9.table5.ecom_14.txval = t5.EcomTaxableValue ?? 0.00;
                jGSTR9.table5.rchrg = new();
                jGSTR9.table5.rchrg.txval = t5.ReverseChargeTaxableValue ?? 0.00;
                jGSTR9.table5.exmt = new();
                jGSTR9.table5.exmt.txval = t5.ExemptedTaxableValue ?? 0.00;
                jGSTR9.table5.nil = new();
                jGSTR9.table5.nil.txval = t5.NilRatedTaxableValue ?? 0.00;
                jGSTR9.table5.non_gst = new();
                jGSTR9.table5.non_gst.txval = t5.NonGstSupplyTaxableValue ?? 0.00;
                jGSTR9.table5.sub_totalAF = new();
                jGSTR9.table5.sub_totalAF.txval = t5.SubTotalAtoFTaxableValue ?? 0.00;
                jGSTR9.table5.cr_nt = new();
                jGSTR9.table5.cr_nt.txval = t5.CreditNoteTaxableValue ?? 0.00;
                jGSTR9.table5.dr_nt = new();
                jGSTR9.table5.dr_nt.txval = t5.DebitNoteTaxableValue ?? 0.00;
                jGSTR9.table5.amd_pos = new();
                jGSTR9.table5.amd_pos.txval = t5.PositiveAmendmentTaxableValue ?? 0.00;
                jGSTR9.table5.amd_neg = new();
                jGSTR9.table5.amd_neg.txval = t5.NegativeAmendmentTaxableValue ?? 0.00;
                jGSTR9.table5.sub_totalHK = new();
                jGSTR9.table5.sub_totalHK.txval = t5.SubTotalHtoKTaxableValue ?? 0.00;
                jGSTR9.table5.tover_tax_np = new();
                jGSTR9.table5.tover_tax_np.txval = t5.TurnoverTaxNotPaidTaxableValue ?? 0.00;
                // total_tover is the one table 5 row that carries all five amounts, copied from
                // the model's TotalTurnover fields.
                jGSTR9.table5.total_tover = new();
                jGSTR9.table5.total_tover.txval = t5.TotalTurnoverTaxableValue ?? 0.00;
                jGSTR9.table5.total_tover.camt = t5.TotalTurnoverCgst ?? 0.00;
                jGSTR9.table5.total_tover.samt = t5.TotalTurnoverSgst ?? 0.00;
                jGSTR9.table5.total_tover.iamt = t5.TotalTurnoverIgst ?? 0.00;
                jGSTR9.table5.total_tover.csamt = t5.TotalTurnoverCess ?? 0.00;
            }
            // Table 6 mixes fixed single rows with lists keyed by ITC type. The lists are built
            // through ItcTypeRows.
            if (gstr9.Table6_DetailsOfItcAvailedDuringFY?.Count > 0)
            {
                var t6 = gstr9.Table6_DetailsOfItcAvailedDuringFY.First();
                jGSTR9.table6 = new();
                jGSTR9.table6.flag = t6.ActionFlag ?? "";
                jGSTR9.table6.chksum = t6.CheckSum ?? "";
                jGSTR9.table6.itc_3b = new();
                jGSTR9.table6.itc_3b.camt = t6.Itc3BCgst ?? 0.00;
                jGSTR9.table6.itc_3b.samt = t6.Itc3BSgst ?? 0.00;
                jGSTR9.table6.itc_3b.iamt = t6.Itc3BIgst ?? 0.00;
                jGSTR9.table6.itc_3b.csamt = t6.Itc3BCess ?? 0.00;
                // This year test has no empty check, so FilingPeriod must hold at least six
                // characters whenever table 6 has a row. A null period throws at Substring, which
                // stops the method and leaves the later tables unfilled. The same precondition
                // applies to the 2025 tests in tables 7, 8 and 9.
                if (Convert.ToInt32(gstr9.FilingPeriod.Substring(2, (4))) >= 2025)
                {
                    // `??=` creates itc_otr only if table6 does not already hold one. The four
                    // amounts are overwritten either way.
                    jGSTR9.table6.itc_otr ??= new();
                    jGSTR9.table6.itc_otr.camt = t6.ItcPFYOtherCgst ?? 0.00;
                    jGSTR9.table6.itc_otr.samt = t6.ItcPFYOtherSgst ?? 0.00;
                    jGSTR9.table6.itc_otr.iamt = t6.ItcPFYOtherIgst ?? 0.00;
                    jGSTR9.table6.itc_otr.csamt = t6.ItcPFYOtherCess ?? 0.00;

                    // itc_net follows the same rule. Both rows exist only for periods whose year
                    // is 2025 or later.
                    jGSTR9.table6.itc_net ??= new();
                    jGSTR9.table6.itc_net.camt = t6.NetItcFYCgst ?? 0.00;
                    jGSTR9.table6.itc_net.samt = t6.NetItcFYSgst ?? 0.00;
                    jGSTR9.table6.itc_net.iamt = t6.NetItcFYIgst ?? 0.00;
                    jGSTR9.table6.itc_net.csamt = t6.NetItcFYCess ?? 0.00;
                }
                // A new list is assigned before seeding, so ItcTypeRows, which only appends,
                // starts from an empty list.
                jGSTR9.table6.supp_non_rchrg = new();
                // After the call the list holds three rows with itc_typ "ip", "cg" and "is", in
                // that order. The loop then runs over that same list and fills each row's amounts
                // from the model fields that match its type.
                foreach (var s in ItcTypeRows(jGSTR9.table6.supp_non_rchrg, (e, t) => e.itc_typ = t, "ip", "cg", "is"))
                {
                    // The three tests are plain ifs rather than else-ifs. Each row matches exactly
                    // one of them because the helper gave every row a single distinct type.
                    if (s.itc_typ == "ip")
                    {
                        s.camt = t6.SuppNonRchrgInputsCgst ?? 0.00;
                        s.samt = t6.SuppNonRchrgInputsSgst ?? 0.00;
                        s.iamt = t6.SuppNonRchrgInputsIgst ?? 0.00;
                        s.csamt = t6.SuppNonRchrgInputsCess ?? 0.00;
                    }
                    if (s.itc_typ == "cg")
                    {
                        s.camt = t6.SuppNonRchrgCapitalGoodsCgst ?? 0.00;
                        s.samt = t6.SuppNonRchrgCapitalGoodsSgst ?? 0.00;
                        s.iamt = t6.SuppNonRchrgCapitalGoodsIgst ?? 0.00;
                        s.csamt = t6.SuppNonRchrgCapitalGoodsCess ?? 0.00;
                    }
                    if (s.itc_typ == "is")
                    {
                        s.camt = t6.SuppNonRchrgInputServicesCgst ?? 0.00;
                        s.samt = t6.SuppNonRchrgInputServicesSgst ?? 0.00;
                        s.iamt = t6.SuppNonRchrgInputServicesIgst ?? 0.00;
                        s.csamt = t6.SuppNonRchrgInputServicesCess ?? 0.00;
                    }
                }

                // Unregistered reverse-charge supplies use the same three-type seeding, drawing on
                // the SuppRchrgUnreg model fields.
                jGSTR9.table6.supp_rchrg_unreg = new();
                foreach (var s in ItcTypeRows(jGSTR9.table6.supp_rchrg_unreg, (e, t) => e.itc_typ = t, "ip", "cg", "is"))
                {
                    if (s.itc_typ == "ip")
                    {
                        s.camt = t6.SuppRchrgUnregInputsCgst ?? 0.00;
                        s.samt = t6.SuppRchrgUnregInputsSgst ?? 0.00;
                        s.iamt = t6.SuppRchrgUnregInputsIgst ?? 0.00;
                        s.csamt = t6.SuppRchrgUnregInputsCess ?? 0.00;
                    }
                    if (s.itc_typ == "cg")
                    {
                        s.camt = t6.SuppRchrgUnregCapitalGoodsCgst ?? 0.00;
                        s.samt = t6.SuppRchrgUnregCapitalGoodsSgst ?? 0.00;
                        s.iamt = t6.SuppRchrgUnregCapitalGoodsIgst ?? 0.00;
                        s.csamt = t6.SuppRchrgUnregCapitalGoodsCess ?? 0.00;
                    }
                    if (s.itc_typ == "is")
                    {
                        s.camt = t6.SuppRchrgUnregInputServicesCgst ?? 0.00;
                        s.samt = t6.SuppRchrgUnregInputServicesSgst ?? 0.00;
                        s.iamt = t6.SuppRchrgUnregInputServicesIgst ?? 0.00;
                        s.csamt = t6.SuppRchrgUnregInputServicesCess ?? 0.00;
                    }
                }

                // Registered reverse-charge supplies repeat the pattern with the SuppRchrgReg
                // fields.
                jGSTR9.table6.supp_rchrg_reg = new();
                foreach (var s in ItcTypeRows(jGSTR9.table6.supp_rchrg_reg, (e, t) => e.itc_typ = t, "ip", "cg", "is"))
                {
                    if (s.itc_typ == "ip")
                    {
                        s.camt = t6.SuppRchrgRegInputsCgst ?? 0.00;
                        s.samt = t6.SuppRchrgRegInputsSgst ?? 0.00;
                        s.iamt = t6.SuppRchrgRegInputsIgst ?? 0.00;
                        s.csamt = t6.SuppRchrgRegInputsCess ?? 0.00;
                    }
                    if (s.itc_typ == "cg")
                    {
                        s.camt = t6.SuppRchrgRegCapitalGoodsCgst ?? 0.00;
                        s.samt = t6.SuppRchrgRegCapitalGoodsSgst ?? 0.00;
                        s.iamt = t6.SuppRchrgRegCapitalGoodsIgst ?? 0.00;
                        s.csamt = t6.SuppRchrgRegCapitalGoodsCess ?? 0.00;
                    }
                    if (s.itc_typ == "is")
                    {
                        s.camt = t6.SuppRchrgRegInputServicesCgst ?? 0.00;
                        s.samt = t6.SuppRchrgRegInputServicesSgst ?? 0.00;
                        s.iamt = t6.SuppRchrgRegInputServicesIgst ?? 0.00;
                        s.csamt = t6.SuppRchrgRegInputServicesCess ?? 0.00;
                    }
                }
                // Import of goods is seeded with only the "ip" and "cg" types, so this list has
                // two rows. Only iamt and csamt are set on them.
                jGSTR9.table6.iog = new();
                foreach (var iog in ItcTypeRows(jGSTR9.table6.iog, (e, t) => e.itc_typ = t, "ip", "cg"))
                {
                    if (iog.itc_typ == "ip")
                    {
                        iog.iamt = t6.ImportOfGoodsInputsIgst ?? 0.00;
                        iog.csamt = t6.ImportOfGoodsInputsCess ?? 0.00;
                    }
                    if (iog.itc_typ == "cg")
                    {
                        iog.iamt = t6.ImportOfGoodsCapitalGoodsIgst ?? 0.00;
                        iog.csamt = t6.ImportOfGoodsCapitalGoodsCess ?? 0.00;
                    }
                }
                // Import of services is a single row holding IGST and cess only.
                jGSTR9.table6.ios = new();
                jGSTR9.table6.ios.iamt = t6.ImportOfServicesIgst ?? 0.00;
                jGSTR9.table6.ios.csamt = t6.ImportOfServicesCess ?? 0.00;
                jGSTR9.table6.isd = new();
                jGSTR9.table6.isd.camt = t6.IsdCgst ?? 0.00;
                jGSTR9.table6.isd.samt = t6.IsdSgst ?? 0.00;
                jGSTR9.table6.isd.iamt = t6.IsdIgst ?? 0.00;
                jGSTR9.table6.isd.csamt = t6.IsdCess ?? 0.00;
                jGSTR9.table6.itc_clmd = new();
                jGSTR9.table6.itc_clmd.camt = t6.ItcClaimedCgst ?? 0.00;
                jGSTR9.table6.itc_clmd.samt = t6.ItcClaimedSgst ?? 0.00;
                jGSTR9.table6.itc_clmd.iamt = t6.ItcClaimedIgst ?? 0.00;
                jGSTR9.table6.itc_clmd.csamt = t6.ItcClaimedCess ?? 0.00;
                jGSTR9.table6.sub_totalBH = new();
                jGSTR9.table6.sub_totalBH.camt = t6.SubTotalBtoHCgst ?? 0.00;
                jGSTR9.table6.sub_totalBH.samt = t6.SubTotalBtoHSgst ?? 0.00;
                jGSTR9.table6.sub_totalBH.iamt = t6.SubTotalBtoHIgst ?? 0.00;
                jGSTR9.table6.sub_totalBH.csamt = t6.SubTotalBtoHCess ?? 0.00;
                jGSTR9.table6.difference = new();
                jGSTR9.table6.difference.camt = t6.DifferenceCgst ?? 0.00;
                jGSTR9.table6.difference.samt = t6.DifferenceSgst ?? 0.00;
                jGSTR9.table6.difference.iamt = t6.DifferenceIgst ?? 0.00;
                jGSTR9.table6.difference.csamt = t6.DifferenceCess ?? 0.00;
                // tran1 and tran2 carry CGST and SGST only. Their IGST and cess are not set.
                jGSTR9.table6.tran1 = new();
                jGSTR9.table6.tran1.camt = t6.Tran1Cgst ?? 0.00;
                jGSTR9.table6.tran1.samt = t6.Tran1Sgst ?? 0.00;
                jGSTR9.table6.tran2 = new();
                jGSTR9.table6.tran2.camt = t6.Tran2Cgst ?? 0.00;
                jGSTR9.table6.tran2.samt = t6.Tran2Sgst ?? 0.00;
                jGSTR9.table6.other = new();
                jGSTR9.table6.other.camt = t6.OtherItcCgst ?? 0.00;
                jGSTR9.table6.other.samt = t6.OtherItcSgst ?? 0.00;
                jGSTR9.table6.other.iamt = t6.OtherItcIgst ?? 0.00;
                jGSTR9.table6.other.csamt = t6.OtherItcCess ?? 0.00;
                // sub_totalKM and total_itc_availed below are copied from stored model values and
                // not computed from the rows above.
                jGSTR9.table6.sub_totalKM = new();
                jGSTR9.table6.sub_totalKM.camt = t6.SubTotalKtoMCgst ?? 0.00;
                jGSTR9.table6.sub_totalKM.samt = t6.SubTotalKtoMSgst ?? 0.00;
                jGSTR9.table6.sub_totalKM.iamt = t6.SubTotalKtoMIgst ?? 0.00;
                jGSTR9.table6.sub_totalKM.csamt = t6.SubTotalKtoMCess ?? 0.00;
                jGSTR9.table6.total_itc_availed = new();
                jGSTR9.table6.total_itc_availed.camt = t6.TotalItcAvailedCgst ?? 0.00;
                jGSTR9.table6.total_itc_availed.samt = t6.TotalItcAvailedSgst ?? 0.00;
                jGSTR9.table6.total_itc_availed.iamt = t6.TotalItcAvailedIgst ?? 0.00;
                jGSTR9.table6.total_itc_availed.csamt = t6.TotalItcAvailedCess ?? 0.00;

            }
            // Table 7 takes its first row like the others, plus a variable-length list of other
            // reversals.
            if (gstr9.Table7_DetailsOfItcReversedAndIneligibleItc?.Count > 0)
            {
                var t7 = gstr9.Table7_DetailsOfItcReversedAndIneligibleItc.First();
                jGSTR9.table7 = new();
                jGSTR9.table7.flag = t7.ActionFlag ?? "";
                jGSTR9.table7.chksum = t7.CheckSum ?? "";
                jGSTR9.table7.rule37 = new();
                jGSTR9.table7.rule37.camt = t7.Rule37Cgst ?? 0.00;
                jGSTR9.table7.rule37.samt = t7.Rule37Sgst ?? 0.00;
                jGSTR9.table7.rule37.iamt = t7.Rule37Igst ?? 0.00;
                jGSTR9.table7.rule37.csamt = t7.Rule37Cess ?? 0.00;
                // The rule37A and rule38 rows are sent only for periods whose year is 2025 or
                // later. For earlier years those properties are never assigned.
                if (Convert.ToInt32(gstr9.FilingPeriod.Substring(2, (4))) >= 2025)
                {
                    jGSTR9.table7.rule37A = new();
                    jGSTR9.table7.rule37A.camt = t7.Rule37ACgst ?? 0.00;
                    jGSTR9.table7.rule37A.samt = t7.Rule37ASgst ?? 0.00;
                    jGSTR9.table7.rule37A.iamt = t7.Rule37AIgst ?? 0.00;
                    jGSTR9.table7.rule37A.csamt = t7.Rule37ACess ?? 0.00;
                    jGSTR9.table7.rule38 = new();
                    jGSTR9.table7.rule38.camt = t7.Rule38Cgst ?? 0.00;
                    jGSTR9.table7.rule38.samt = t7.Rule38Sgst ?? 0.00;
                    jGSTR9.table7.rule38.iamt = t7.Rule38Igst ?? 0.00;
                    jGSTR9.table7.rule38.csamt = t7.Rule38Cess ?? 0.00;
                }

                jGSTR9.table7.rule39 = new();
                jGSTR9.table7.rule39.camt = t7.Rule39Cgst ?? 0.00;
                jGSTR9.table7.rule39.samt = t7.Rule39Sgst ?? 0.00;
                jGSTR9.table7.rule39.iamt = t7.Rule39Igst ?? 0.00;
                jGSTR9.table7.rule39.csamt = t7.Rule39Cess ?? 0.00;
                jGSTR9.table7.rule42 = new();
                jGSTR9.table7.rule42.camt = t7.Rule42Cgst ?? 0.00;
                jGSTR9.table7.rule42.samt = t7.Rule42Sgst ?? 0.00;
                jGSTR9.table7.rule42.iamt = t7.Rule42Igst ?? 0.00;
                jGSTR9.table7.rule42.csamt = t7.Rule42Cess ?? 0.00;
                jGSTR9.table7.rule43 = new();
                jGSTR9.table7.rule43.camt = t7.Rule43Cgst ?? 0.00;
                jGSTR9.table7.rule43.samt = t7.Rule43Sgst ?? 0.00;
                jGSTR9.table7.rule43.iamt = t7.Rule43Igst ?? 0.00;
                jGSTR9.table7.rule43.csamt = t7.Rule43Cess ?? 0.00;
                jGSTR9.table7.sec17 = new();
                jGSTR9.table7.sec17.camt = t7.Sec17Cgst ?? 0.00;
                jGSTR9.table7.sec17.samt = t7.Sec17Sgst ?? 0.00;
                jGSTR9.table7.sec17.iamt = t7.Sec17Igst ?? 0.00;
                jGSTR9.table7.sec17.csamt = t7.Sec17Cess ?? 0.00;
                jGSTR9.table7.revsl_tran1 = new();
                jGSTR9.table7.revsl_tran1.camt = t7.ReversalTran1CreditCgst ?? 0.00;
                jGSTR9.table7.revsl_tran1.samt = t7.ReversalTran1CreditSgst ?? 0.00;
                jGSTR9.table7.revsl_tran2 = new();
                jGSTR9.table7.revsl_tran2.camt = t7.ReversalTran2CreditCgst ?? 0.00;
                jGSTR9.table7.revsl_tran2.samt = t7.ReversalTran2CreditSgst ?? 0.00;
                // The other list is always created, so the payload carries an empty list rather
                // than null when the model has no other reversals.
                jGSTR9.table7.other = new();
                // A null OtherReversal is replaced by an empty collection, which lets the loop run
                // zero times instead of throwing.
                foreach (var t7o in t7.OtherReversal ?? new ObservableCollection<Gstr9.Table7OtherReversal>())
                {
                    jGSTR9.table7.other.Add(new());
                    // The row just added is taken back by index as the last element. Output order
                    // therefore follows the model's order.
                    var other = jGSTR9.table7.other[jGSTR9.table7.other.Count - 1];
                    // desc is copied with no empty-string fallback, so a null description stays
                    // null, unlike the amounts.
                    other.desc = t7o.OtherReversalDesc;
                    other.camt = t7o.OtherReversalCgst ?? 0.00;
                    other.samt = t7o.OtherReversalSgst ?? 0.00;
                    other.iamt = t7o.OtherReversalIgst ?? 0.00;
                    other.csamt = t7o.OtherReversalCess ?? 0.00;
                }
                // Total reversed and net available ITC are copied from the model, not derived from
                // the reversal rows.
                jGSTR9.table7.tot_itc_revd = new();
                jGSTR9.table7.tot_itc_revd.camt = t7.TotalItcReversedCgst ?? 0.00;
                jGSTR9.table7.tot_itc_revd.samt = t7.TotalItcReversedSgst ?? 0.00;
                jGSTR9.table7.tot_itc_revd.iamt = t7.TotalItcReversedIgst ?? 0.00;
                jGSTR9.table7.tot_itc_revd.csamt = t7.TotalItcReversedCess ?? 0.00;
                jGSTR9.table7.net_itc_aval = new();
                jGSTR9.table7.net_itc_aval.camt = t7.NetItcAvailableCgst ?? 0.00;
                jGSTR9.table7.net_itc_aval.samt = t7.NetItcAvailableSgst ?? 0.00;
                jGSTR9.table7.net_itc_aval.iamt = t7.NetItcAvailableIgst ?? 0.00;
                jGSTR9.table7.net_itc_aval.csamt = t7.NetItcAvailableCess ?? 0.00;
            }
            // Table 8 has two year switches. From 2024 the first ITC row changes its key, and from
            // 2025 one extra row is added.
            if (gstr9.Table8_OtherItcRelatedInfo?.Count > 0)
            {
                var t8 = gstr9.Table8_OtherItcRelatedInfo.First();
                jGSTR9.table8 = new();
                jGSTR9.table8.flag = t8.ActionFlag ?? "";
                jGSTR9.table8.chksum = t8.CheckSum ?? "";
                // This test does guard against an empty period, but the 2025 test further down
                // does not.
                if (!string.IsNullOrEmpty(gstr9.FilingPeriod) && Convert.ToInt32(gstr9.FilingPeriod.Substring(2, (4))) >= 2024)
                {
                    // For 2024 and later the Itc2a model values are sent under itc_2b. There is no
                    // separate 2B field in the model.
                    jGSTR9.table8.itc_2b = new();
                    jGSTR9.table8.itc_2b.camt = t8.Itc2aCgst ?? 0.00;
                    jGSTR9.table8.itc_2b.samt = t8.Itc2aSgst ?? 0.00;
                    jGSTR9.table8.itc_2b.iamt = t8.Itc2aIgst ?? 0.00;
                    jGSTR9.table8.itc_2b.csamt = t8.Itc2aCess ?? 0.00;
                }
                else
                {
                    // Earlier periods send the same Itc2a values under itc_2a. Only one of the two
                    // keys is assigned in a call.
                    jGSTR9.table8.itc_2a = new();
                    jGSTR9.table8.itc_2a.camt = t8.Itc2aCgst ?? 0.00;
                    jGSTR9.table8.itc_2a.samt = t8.Itc2aSgst ?? 0.00;
                    jGSTR9.table8.itc_2a.iamt = t8.Itc2aIgst ?? 0.00;
                    jGSTR9.table8.itc_2a.csamt = t8.Itc2aCess ?? 0.00;
                }
                jGSTR9.table8.itc_tot = new();
                jGSTR9.table8.itc_tot.camt = t8.ItcTotalCgst ?? 0.00;
                jGSTR9.table8.itc_tot.samt = t8.ItcTotalSgst ?? 0.00;
                jGSTR9.table8.itc_tot.iamt = t8.ItcTotalIgst ?? 0.00;
                jGSTR9.table8.itc_tot.csamt = t8.ItcTotalCess ?? 0.00;
                jGSTR9.table8.itc_inwd_supp = new();
                jGSTR9.table8.itc_inwd_supp.camt = t8.ItcInwardSupplyCgst ?? 0.00;
                jGSTR9.table8.itc_inwd_supp.samt = t8.ItcInwardSupplySgst ?? 0.00;
                jGSTR9.table8.itc_inwd_supp.iamt = t8.ItcInwardSupplyIgst ?? 0.00;
                jGSTR9.table8.itc_inwd_supp.csamt = t8.ItcInwardSupplyCess ?? 0.00;
                jGSTR9.table8.differenceABC = new();
                jGSTR9.table8.differenceABC.camt = t8.DifferenceABCCgst ?? 0.00;
                jGSTR9.table8.differenceABC.samt = t8.DifferenceABCSgst ?? 0.00;
                jGSTR9.table8.differenceABC.iamt = t8.DifferenceABCIgst ?? 0.00;
                jGSTR9.table8.differenceABC.csamt = t8.DifferenceABCCess ?? 0.00;
                jGSTR9.table8.itc_nt_availd = new();
                jGSTR9.table8.itc_nt_availd.camt = t8.ItcNotAvailedCgst ?? 0.00;
                jGSTR9.table8.itc_nt_availd.samt = t8.ItcNotAvailedSgst ?? 0.00;
                jGSTR9.table8.itc_nt_availd.iamt = t8.ItcNotAvailedIgst ?? 0.00;
                jGSTR9.table8.itc_nt_availd.csamt = t8.ItcNotAvailedCess ?? 0.00;
                jGSTR9.table8.itc_nt_eleg = new();
                jGSTR9.table8.itc_nt_eleg.camt = t8.ItcNotEligibleCgst ?? 0.00;
                jGSTR9.table8.itc_nt_eleg.samt = t8.ItcNotEligibleSgst ?? 0.00;
                jGSTR9.table8.itc_nt_eleg.iamt = t8.ItcNotEligibleIgst ?? 0.00;
                jGSTR9.table8.itc_nt_eleg.csamt = t8.ItcNotEligibleCess ?? 0.00;
                jGSTR9.table8.iog_taxpaid = new();
                jGSTR9.table8.iog_taxpaid.camt = t8.ImportOfGoodsTaxPaidCgst ?? 0.00;
                jGSTR9.table8.iog_taxpaid.samt = t8.ImportOfGoodsTaxPaidSgst ?? 0.00;
                jGSTR9.table8.iog_taxpaid.iamt = t8.ImportOfGoodsTaxPaidIgst ?? 0.00;
                jGSTR9.table8.iog_taxpaid.csamt = t8.ImportOfGoodsTaxPaidCess ?? 0.00;
                jGSTR9.table8.iog_itc_availd = new();
                jGSTR9.table8.iog_itc_availd.camt = t8.ImportOfGoodsItcAvailedCgst ?? 0.00;
                jGSTR9.table8.iog_itc_availd.samt = t8.ImportOfGoodsItcAvailedSgst ?? 0.00;
                jGSTR9.table8.iog_itc_availd.iamt = t8.ImportOfGoodsItcAvailedIgst ?? 0.00;
                jGSTR9.table8.iog_itc_availd.csamt = t8.ImportOfGoodsItcAvailedCess ?? 0.00;
                // iog_nxt_yr is added only for periods whose year is 2025 or later. It is placed
                // between the import-ITC rows and differenceGH.
                if (Convert.ToInt32(gstr9.FilingPeriod.Substring(2, (4))) >= 2025)
                {
                    jGSTR9.table8.iog_nxt_yr = new();
                    jGSTR9.table8.iog_nxt_yr.camt = t8.ImportOfGoodsItcAvailedNextFYCgst ?? 0.00;
                    jGSTR9.table8.iog_nxt_yr.samt = t8.ImportOfGoodsItcAvailedNextFYSgst ?? 0.00;
                    jGSTR9.table8.iog_nxt_yr.iamt = t8.ImportOfGoodsItcAvailedNextFYIgst ?? 0.00;
                    jGSTR9.table8.iog_nxt_yr.csamt = t8.ImportOfGoodsItcAvailedNextFYCess ?? 0.00;
                }

                jGSTR9.table8.differenceGH = new();
                jGSTR9.table8.differenceGH.camt = t8.DifferenceGHCgst ?? 0.00;
                jGSTR9.table8.differenceGH.samt = t8.DifferenceGHSgst ?? 0.00;
                jGSTR9.table8.differenceGH.iamt = t8.DifferenceGHIgst ?? 0.00;
                jGSTR9.table8.differenceGH.csamt = t8.DifferenceGHCess ?? 0.00;
                jGSTR9.table8.iog_itc_ntavaild = new();
                jGSTR9.table8.iog_itc_ntavaild.camt = t8.ImportOfGoodsItcNotAvailedCgst ?? 0.00;
                jGSTR9.table8.iog_itc_ntavaild.samt = t8.ImportOfGoodsItcNotAvailedSgst ?? 0.00;
                jGSTR9.table8.iog_itc_ntavaild.iamt = t8.ImportOfGoodsItcNotAvailedIgst ?? 0.00;
                jGSTR9.table8.iog_itc_ntavaild.csamt = t8.ImportOfGoodsItcNotAvailedCess ?? 0.00;
                jGSTR9.table8.tot_itc_lapsed = new();
                jGSTR9.table8.tot_itc_lapsed.camt = t8.TotalItcLapsedCgst ?? 0.00;
                jGSTR9.table8.tot_itc_lapsed.samt = t8.TotalItcLapsedSgst ?? 0.00;
                jGSTR9.table8.tot_itc_lapsed.iamt = t8.TotalItcLapsedIgst ?? 0.00;
                jGSTR9.table8.tot_itc_lapsed.csamt = t8.TotalItcLapsedCess ?? 0.00;
            }
            // Table 9 has one row per tax head. Each row records the amount payable, the cash
            // paid, and the part paid from each kind of credit that applies to it.
            if (gstr9.Table9_DetailsOfTaxPaid?.Count > 0)
            {
                var t9 = gstr9.Table9_DetailsOfTaxPaid.First();
                jGSTR9.table9 = new();
                jGSTR9.table9.flag = t9.ActionFlag ?? "";
                jGSTR9.table9.chksum = t9.CheckSum ?? "";
                // The IGST row is the only one that records payment from all three credits: CGST,
                // SGST and IGST.
                jGSTR9.table9.iamt = new();
                jGSTR9.table9.iamt.txpyble = t9.IgstTaxPayable ?? 0.00;
                jGSTR9.table9.iamt.txpaid_cash = t9.IgstTaxPaidByCash ?? 0.00;
                jGSTR9.table9.iamt.tax_paid_itc_camt = t9.IgstTaxPaidByItcCgst ?? 0.00;
                jGSTR9.table9.iamt.tax_paid_itc_samt = t9.IgstTaxPaidByItcSgst ?? 0.00;
                jGSTR9.table9.iamt.tax_paid_itc_iamt = t9.IgstTaxPaidByItcIgst ?? 0.00;
                // The year is parsed again for each head. Every call gives the same result, so the
                // heads all agree on whether total_tax_paid and diff_tax_paid are sent.
                if (Convert.ToInt32(gstr9.FilingPeriod.Substring(2, (4))) >= 2025)
                {
                    jGSTR9.table9.iamt.total_tax_paid = t9.IgstTotalTaxPaid ?? 0.00;
                    jGSTR9.table9.iamt.diff_tax_paid = t9.IgstDifference ?? 0.00;
                }
                // The CGST row records payment from CGST and IGST credit but sets no SGST credit
                // field.
                jGSTR9.table9.camt = new();
                jGSTR9.table9.camt.txpyble = t9.CgstTaxPayable ?? 0.00;
                jGSTR9.table9.camt.txpaid_cash = t9.CgstTaxPaidByCash ?? 0.00;
                jGSTR9.table9.camt.tax_paid_itc_camt = t9.CgstTaxPaidByItcCgst ?? 0.00;
                jGSTR9.table9.camt.tax_paid_itc_iamt = t9.CgstTaxPaidByItcIgst ?? 0.00;
                if (Convert.ToInt32(gstr9.FilingPeriod.Substring(2, (4))) >= 2025)
                {
                    jGSTR9.table9.camt.total_tax_paid = t9.CgstTotalTaxPaid ?? 0.00;
                    jGSTR9.table9.camt.diff_tax_paid = t9.CgstDifference ?? 0.00;
                }
                // The SGST row mirrors the CGST row, with SGST and IGST credit and no CGST field.
                jGSTR9.table9.samt = new();
                jGSTR9.table9.samt.txpyble = t9.SgstTaxPayable ?? 0.00;
                jGSTR9.table9.samt.txpaid_cash = t9.SgstTaxPaidByCash ?? 0.00;
                jGSTR9.table9.samt.tax_paid_itc_samt = t9.SgstTaxPaidByItcSgst ?? 0.00;
                jGSTR9.table9.samt.tax_paid_itc_iamt = t9.SgstTaxPaidByItcIgst ?? 0.00;
                if (Convert.ToInt32(gstr9.FilingPeriod.Substring(2, (4))) >= 2025)
                {
                    jGSTR9.table9.samt.total_tax_paid = t9.SgstTotalTaxPaid ?? 0.00;
                    jGSTR9.table9.samt.diff_tax_paid = t9.SgstDifference ?? 0.00;
                }
                // Cess can be paid only from cess credit here, so that is its only credit field.
                jGSTR9.table9.csamt = new();
                jGSTR9.table9.csamt.txpyble = t9.CessTaxPayable ?? 0.00;
                jGSTR9.table9.csamt.txpaid_cash = t9.CessTaxPaidByCash ?? 0.00;
                jGSTR9.table9.csamt.tax_paid_itc_csamt = t9.CessTaxPaidByItcCess ?? 0.00;
                if (Convert.ToInt32(gstr9.FilingPeriod.Substring(2, (4))) >= 2025)
                {
                    jGSTR9.table9.csamt.total_tax_paid = t9.CessTotalTaxPaid ?? 0.00;
                    jGSTR9.table9.csamt.diff_tax_paid = t9.CessDifference ?? 0.00;
                }
                // Interest, late fee, penalty and other carry only the payable and cash-paid
                // amounts, plus the 2025 totals and differences.
                jGSTR9.table9.intr = new();
                jGSTR9.table9.intr.txpyble = t9.InterestPayable ?? 0.00;
                jGSTR9.table9.intr.txpaid_cash = t9.InterestPaidByCash ?? 0.00;
                if (Convert.ToInt32(gstr9.FilingPeriod.Substring(2, (4))) >= 2025)
                {
                    jGSTR9.table9.intr.total_tax_paid = t9.InterestTotalTaxPaid ?? 0.00;
                    jGSTR9.table9.intr.diff_tax_paid = t9.InterestDifference ?? 0.00;
                }
                jGSTR9.table9.fee = new();
                jGSTR9.table9.fee.txpyble = t9.LateFeesPayable ?? 0.00;
                jGSTR9.table9.fee.txpaid_cash = t9.LateFeesPaidByCash ?? 0.00;
                if (Convert.ToInt32(gstr9.FilingPeriod.Substring(2, (4))) >= 2025)
                {
                    jGSTR9.table9.fee.total_tax_paid = t9.LateFeesTotalTaxPaid ?? 0.00;
                    jGSTR9.table9.fee.diff_tax_paid = t9.LateFeesDifference ?? 0.00;
                }
                jGSTR9.table9.pen = new();
                jGSTR9.table9.pen.txpyble = t9.PenaltyPayable ?? 0.00;
                jGSTR9.table9.pen.txpaid_cash = t9.PenaltyPaidByCash ?? 0.00;
                if (Convert.ToInt32(gstr9.FilingPeriod.Substring(2, (4))) >= 2025)
                {
                    jGSTR9.table9.pen.total_tax_paid = t9.PenaltyTotalTaxPaid ?? 0.00;
                    jGSTR9.table9.pen.diff_tax_paid = t9.PenaltyDifference ?? 0.00;
                }
                jGSTR9.table9.other = new();
                jGSTR9.table9.other.txpyble = t9.OtherPayable ?? 0.00;
                jGSTR9.table9.other.txpaid_cash = t9.OtherPaidByCash ?? 0.00;
                if (Convert.ToInt32(gstr9.FilingPeriod.Substring(2, (4))) >= 2025)
                {
                    jGSTR9.table9.other.total_tax_paid = t9.OtherTotalTaxPaid ?? 0.00;
                    jGSTR9.table9.other.diff_tax_paid = t9.OtherDifference ?? 0.00;
                }
            }
            // Table 10 copies four adjustment rows and a turnover row, with no year-dependent
            // fields.
            if (gstr9.Table10_PrevYearTranDeclaredInCurrentFY?.Count > 0)
            {
                var t10 = gstr9.Table10_PrevYearTranDeclaredInCurrentFY.First();
                jGSTR9.table10 = new();
                jGSTR9.table10.flag = t10.ActionFlag ?? "";
                jGSTR9.table10.chksum = t10.CheckSum ?? "";
                jGSTR9.table10.dbn_amd = new();
                jGSTR9.table10.dbn_amd.txval = t10.DebitNoteAmendmentTaxableValue ?? 0.00;
                jGSTR9.table10.dbn_amd.camt = t10.DebitNoteAmendmentCgst ?? 0.00;
                jGSTR9.table10.dbn_amd.samt = t10.DebitNoteAmendmentSgst ?? 0.00;
                jGSTR9.table10.dbn_amd.iamt = t10.DebitNoteAmendmentIgst ?? 0.00;
                jGSTR9.table10.dbn_amd.csamt = t10.DebitNoteAmendmentCess ?? 0.00;
                jGSTR9.table10.cdn_amd = new();
                jGSTR9.table10.cdn_amd.txval = t10.CreditNoteAmendmentTaxableValue ?? 0.00;
                jGSTR9.table10.cdn_amd.camt = t10.CreditNoteAmendmentCgst ?? 0.00;
                jGSTR9.table10.cdn_amd.samt = t10.CreditNoteAmendmentSgst ?? 0.00;
                jGSTR9.table10.cdn_amd.iamt = t10.CreditNoteAmendmentIgst ?? 0.00;
                jGSTR9.table10.cdn_amd.csamt = t10.CreditNoteAmendmentCess ?? 0.00;
                // The two ITC rows carry tax amounts only and no taxable value.
                jGSTR9.table10.itc_rvsl = new();
                jGSTR9.table10.itc_rvsl.camt = t10.ItcReversalCgst ?? 0.00;
                jGSTR9.table10.itc_rvsl.samt = t10.ItcReversalSgst ?? 0.00;
                jGSTR9.table10.itc_rvsl.iamt = t10.ItcReversalIgst ?? 0.00;
                jGSTR9.table10.itc_rvsl.csamt = t10.ItcReversalCess ?? 0.00;
                jGSTR9.table10.itc_availd = new();
                jGSTR9.table10.itc_availd.camt = t10.ItcAvailedCgst ?? 0.00;
                jGSTR9.table10.itc_availd.samt = t10.ItcAvailedSgst ?? 0.00;
                jGSTR9.table10.itc_availd.iamt = t10.ItcAvailedIgst ?? 0.00;
                jGSTR9.table10.itc_availd.csamt = t10.ItcAvailedCess ?? 0.00;
                jGSTR9.table10.total_turnover = new();
                jGSTR9.table10.total_turnover.txval = t10.TotalTurnoverTaxableValue ?? 0.00;
                jGSTR9.table10.total_turnover.camt = t10.TotalTurnoverCgst ?? 0.00;
                jGSTR9.table10.total_turnover.samt = t10.TotalTurnoverSgst ?? 0.00;
                jGSTR9.table10.total_turnover.iamt = t10.TotalTurnoverIgst ?? 0.00;
                jGSTR9.table10.total_turnover.csamt = t10.TotalTurnoverCess ?? 0.00;
            }
            // Table 14 records a payable and a paid amount per tax head and for interest. It has a
            // single txpaid field, not the cash and credit split of table 9.
            if (gstr9.Table14_DifferentialTaxPaid?.Count > 0)
            {
                var t14 = gstr9.Table14_DifferentialTaxPaid.First();
                jGSTR9.table14 = new();
                jGSTR9.table14.flag = t14.ActionFlag ?? "";
                jGSTR9.table14.chksum = t14.CheckSum ?? "";
                jGSTR9.table14.iamt = new();
                jGSTR9.table14.iamt.txpyble = t14.IgstTaxPayable ?? 0.00;
                jGSTR9.table14.iamt.txpaid = t14.IgstTaxPaid ?? 0.00;
                jGSTR9.table14.camt = new();
                jGSTR9.table14.camt.txpyble = t14.CgstTaxPayable ?? 0.00;
                jGSTR9.table14.camt.txpaid = t14.CgstTaxPaid ?? 0.00;
                jGSTR9.table14.samt = new();
                jGSTR9.table14.samt.txpyble = t14.SgstTaxPayable ?? 0.00;
                jGSTR9.table14.samt.txpaid = t14.SgstTaxPaid ?? 0.00;
                jGSTR9.table14.csamt = new();
                jGSTR9.table14.csamt.txpyble = t14.CessTaxPayable ?? 0.00;
                jGSTR9.table14.csamt.txpaid = t14.CessTaxPaid ?? 0.00;
                jGSTR9.table14.intr = new();
                jGSTR9.table14.intr.txpyble = t14.InterestPayable ?? 0.00;
                jGSTR9.table14.intr.txpaid = t14.InterestPaid ?? 0.00;
            }
            // Table 15 holds refund rows with four tax amounts, and demand rows that also carry
            // interest, penalty and late fee.
            if (gstr9.Table15_OtherInfoDemandsAndRefunds?.Count > 0)
            {
                var t15 = gstr9.Table15_OtherInfoDemandsAndRefunds.First();
                jGSTR9.table15 = new();
                jGSTR9.table15.flag = t15.ActionFlag ?? "";
                jGSTR9.table15.chksum = t15.CheckSum ?? "";
                jGSTR9.table15.rfd_clmd = new();
                jGSTR9.table15.rfd_clmd.camt = t15.RefundClaimedCgst ?? 0.00;
                jGSTR9.table15.rfd_clmd.samt = t15.RefundClaimedSgst ?? 0.00;
                jGSTR9.table15.rfd_clmd.iamt = t15.RefundClaimedIgst ?? 0.00;
                jGSTR9.table15.rfd_clmd.csamt = t15.RefundClaimedCess ?? 0.00;
                jGSTR9.table15.rfd_sanc = new();
                jGSTR9.table15.rfd_sanc.camt = t15.RefundSanctionedCgst ?? 0.00;
                jGSTR9.table15.rfd_sanc.samt = t15.RefundSanctionedSgst ?? 0.00;
                jGSTR9.table15.rfd_sanc.iamt = t15.RefundSanctionedIgst ?? 0.00;
                jGSTR9.table15.rfd_sanc.csamt = t15.RefundSanctionedCess ?? 0.00;
                jGSTR9.table15.rfd_rejt = new();
                jGSTR9.table15.rfd_rejt.camt = t15.RefundRejectedCgst ?? 0.00;
                jGSTR9.table15.rfd_rejt.samt = t15.RefundRejectedSgst ?? 0.00;
                jGSTR9.table15.rfd_rejt.iamt = t15.RefundRejectedIgst ?? 0.00;
                jGSTR9.table15.rfd_rejt.csamt = t15.RefundRejectedCess ?? 0.00;
                jGSTR9.table15.rfd_pend = new();
                jGSTR9.table15.rfd_pend.camt = t15.RefundPendingCgst ?? 0.00;
                jGSTR9.table15.rfd_pend.samt = t15.RefundPendingSgst ?? 0.00;
                jGSTR9.table15.rfd_pend.iamt = t15.RefundPendingIgst ?? 0.00;
                jGSTR9.table15.rfd_pend.csamt = t15.RefundPendingCess ?? 0.00;
                // The three demand rows, tax_dmnd, tax_paid and dmnd_pend, each add intr, pen and
                // fee to the four tax amounts.
                jGSTR9.table15.tax_dmnd = new();
                jGSTR9.table15.tax_dmnd.camt = t15.TaxDemandCgst ?? 0.00;
                jGSTR9.table15.tax_dmnd.samt = t15.TaxDemandSgst ?? 0.00;
                jGSTR9.table15.tax_dmnd.iamt = t15.TaxDemandIgst ?? 0.00;
                jGSTR9.table15.tax_dmnd.csamt = t15.TaxDemandCess ?? 0.00;
                jGSTR9.table15.tax_dmnd.intr = t15.TaxDemandInterest ?? 0.00;
                jGSTR9.table15.tax_dmnd.pen = t15.TaxDemandPenalty ?? 0.00;
                jGSTR9.table15.tax_dmnd.fee = t15.TaxDemandLateFee ?? 0.00;
                jGSTR9.table15.tax_paid = new();
                jGSTR9.table15.tax_paid.camt = t15.TaxDemandPaidCgst ?? 0.00;
                jGSTR9.table15.tax_paid.samt = t15.TaxDemandPaidSgst ?? 0.00;
                jGSTR9.table15.tax_paid.iamt = t15.TaxDemandPaidIgst ?? 0.00;
                jGSTR9.table15.tax_paid.csamt = t15.TaxDemandPaidCess ?? 0.00;
                jGSTR9.table15.tax_paid.intr = t15.TaxDemandPaidInterest ?? 0.00;
                jGSTR9.table15.tax_paid.pen = t15.TaxDemandPaidPenalty ?? 0.00;
                jGSTR9.table15.tax_paid.fee = t15.TaxDemandPaidLateFee ?? 0.00;
                jGSTR9.table15.dmnd_pend = new();
                jGSTR9.table15.dmnd_pend.camt = t15.TaxDemandPendingCgst ?? 0.00;
                jGSTR9.table15.dmnd_pend.samt = t15.TaxDemandPendingSgst ?? 0.00;
                jGSTR9.table15.dmnd_pend.iamt = t15.TaxDemandPendingIgst ?? 0.00;
                jGSTR9.table15.dmnd_pend.csamt = t15.TaxDemandPendingCess ?? 0.00;
                jGSTR9.table15.dmnd_pend.intr = t15.TaxDemandPendingInterest ?? 0.00;
                jGSTR9.table15.dmnd_pend.pen = t15.TaxDemandPendingPenalty ?? 0.00;
                jGSTR9.table15.dmnd_pend.fee = t15.TaxDemandPendingLateFee ?? 0.00;
            }
            // Table 16 has three rows. The first has a taxable value only.
            if (gstr9.Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc?.Count > 0)
            {
                var t16 = gstr9.Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc.First();
                jGSTR9.table16 = new();
                jGSTR9.table16.flag = t16.ActionFlag ?? "";
                jGSTR9.table16.chksum = t16.CheckSum ?? "";
                // comp_supp sends txval alone, while deemed_supp and not_returned carry all five
                // amounts.
                jGSTR9.table16.comp_supp = new();
                jGSTR9.table16.comp_supp.txval = t16.CompositionSupplyTaxableValue ?? 0.00;
                jGSTR9.table16.deemed_supp = new();
                jGSTR9.table16.deemed_supp.txval = t16.DeemedSupplyTaxableValue ?? 0.00;
                jGSTR9.table16.deemed_supp.camt = t16.DeemedSupplyCgst ?? 0.00;
                jGSTR9.table16.deemed_supp.samt = t16.DeemedSupplySgst ?? 0.00;
                jGSTR9.table16.deemed_supp.iamt = t16.DeemedSupplyIgst ?? 0.00;
                jGSTR9.table16.deemed_supp.csamt = t16.DeemedSupplyCess ?? 0.00;
                jGSTR9.table16.not_returned = new();
                jGSTR9.table16.not_returned.txval = t16.GoodsSentNotReturnedTaxableValue ?? 0.00;
                jGSTR9.table16.not_returned.camt = t16.GoodsSentNotReturnedCgst ?? 0.00;
                jGSTR9.table16.not_returned.samt = t16.GoodsSentNotReturnedSgst ?? 0.00;
                jGSTR9.table16.not_returned.iamt = t16.GoodsSentNotReturnedIgst ?? 0.00;
                jGSTR9.table16.not_returned.csamt = t16.GoodsSentNotReturnedCess ?? 0.00;
            }
            // The HSN tables copy every model row instead of only the first. Each model row
            // becomes one item, in the same order.
            if (gstr9.Table17_HsnOutSupplySummary?.Count > 0)
            {
                jGSTR9.table17 = new();
                // A new items list is assigned on every call, so items from an earlier fill of
                // jGSTR9 are replaced and not appended to.
                jGSTR9.table17.items = new();
                foreach (var t17 in gstr9.Table17_HsnOutSupplySummary)
                {
                    jGSTR9.table17.items.Add(new());
                    // The item just added is taken back as the last element and then filled.
                    var table = jGSTR9.table17.items[jGSTR9.table17.items.Count - 1];
                    // flag and chksum sit at table level but are written on every iteration, so
                    // the last model row's values win. For example, rows with checksums X and Y
                    // leave Y on table17.
                    jGSTR9.table17.flag = t17.ActionFlag ?? "";
                    jGSTR9.table17.chksum = t17.CheckSum ?? "";
                    table.hsn_sc = t17.HsnSac ?? "";
                    table.desc = t17.Description ?? "";
                    table.isconcesstional = t17.IsConcesstional ?? "";
                    // isInvalidHsnSc is copied for table 17 only. Table 18 items never set it.
                    table.isInvalidHsnSc = t17.IsInvalidHsnSc ?? "";

                    // Text fields default to empty strings and numbers to 0.00, just as in the
                    // single-row tables.
                    table.uqc = t17.UnitOfMeasure ?? "";
                    table.qty = t17.Quantity ?? 0.00;
                    table.txval = t17.TaxableValue ?? 0.00;
                    table.rt = t17.Rate ?? 0.00;
                    table.iamt = t17.Igst ?? 0.00;
                    table.camt = t17.Cgst ?? 0.00;
                    table.samt = t17.Sgst ?? 0.00;
                    table.csamt = t17.Cess ?? 0.00;
                }
            }
            // Table 18 follows the same per-row copy as table 17 but sets one field fewer.
            if (gstr9.Table18_HsnInSupplySummary?.Count > 0)
            {
                jGSTR9.table18 = new();
                jGSTR9.table18.items = new();
                foreach (var t18 in gstr9.Table18_HsnInSupplySummary)
                {
                    jGSTR9.table18.items.Add(new());
                    var table = jGSTR9.table18.items[jGSTR9.table18.items.Count - 1];
                    // As in table 17, the table-level flag and chksum end up holding the last
                    // row's values.
                    jGSTR9.table18.flag = t18.ActionFlag ?? "";
                    jGSTR9.table18.chksum = t18.CheckSum ?? "";
                    table.hsn_sc = t18.HsnSac ?? "";
                    table.desc = t18.Description ?? "";
                    table.isconcesstional = t18.IsConcesstional ?? "";
                    table.uqc = t18.UnitOfMeasure ?? "";
                    table.qty = t18.Quantity ?? 0.00;
                    table.txval = t18.TaxableValue ?? 0.00;
                    table.rt = t18.Rate ?? 0.00;
                    table.iamt = t18.Igst ?? 0.00;
                    table.camt = t18.Cgst ?? 0.00;
                    table.samt = t18.Sgst ?? 0.00;
                    table.csamt = t18.Cess ?? 0.00;
                }
            }
        }

        /// <summary>
        /// Starts an ITC list of table 6 with one row per ITC type (inputs "ip", capital goods "cg",
        /// input services "is") and returns the rows for filling.
        /// </summary>
        private static List<T> ItcTypeRows<T>(List<T> rows, Action<T, string> setItcType, params string[] itcTypes) where T : new()
        {
            // The ITC types are added in the order given, one row each. An empty type list adds
            // nothing, and a repeated type gives two rows with the same itc_typ. The caller's fill
            // loop would then give both rows the same amounts.
            foreach (string itcType in itcTypes)
            {
                var row = new T();
                // The type is set through the caller's delegate because the generic T exposes no
                // itc_typ property that this method could use directly. The new() constraint is
                // what allows the row to be constructed here.
                setItcType(row, itcType);
                rows.Add(row);
            }
            // The same list instance is returned, which lets the caller seed the list and iterate
            // over it in one foreach header. The list is appended to and never cleared.
            return rows;
        }
    }
}
