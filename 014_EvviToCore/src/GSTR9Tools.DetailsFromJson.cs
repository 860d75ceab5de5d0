/*
 * Maps one deserialized annual return onto the Gstr9 model in a single static call. Each table
 * section present in the JSON becomes a newly built row object, or one row per list entry for the
 * HSN tables, the other-reversal list and the two payment lists. Each row is stamped with
 * gstr9.Gstr9Id and added to a new collection that replaces the old one on gstr9. Apart from
 * Gstr9Id, the only state read from gstr9 is FilingPeriod, whose year digits choose which JSON
 * keys and which later columns are read, so both must be set before the call. Amounts are copied
 * and are never summed or checked.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using EvviTo.API;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    public partial class GSTR9Tools
    {
        /// <summary>
        /// Copies a parsed annual return into the model row by row. Each section present in the
        /// JSON replaces its collection on gstr9 with a new one, so calling this twice does not
        /// duplicate rows. A section absent from the JSON leaves the existing collection on gstr9
        /// unchanged. Amounts missing inside a present section become 0.00, and strings become "".
        /// </summary>
        public static void ExtractDetailsFromJson(GSTR9Json jGSTR9, Gstr9 gstr9)
        {
            // When jGSTR9 is null, nothing on gstr9 changes, including IsNil.
            if (jGSTR9 != null)
            {
                // A return with no isnil value is treated as not nil. The null-conditional is
                // redundant here, since jGSTR9 was checked just above.
                gstr9.IsNil = jGSTR9?.isnil ?? "N";
                // The sections are handled in a fixed order: tables 4 to 10, then 14 to 18, then
                // the liability list and the cash-payment list. Each section is independent, so
                // any of them may be absent. If a later step throws, for example on a FilingPeriod
                // that does not parse, the sections already handled stay applied and gstr9 is left
                // partly updated.
                if (jGSTR9.table4 != null)
                {
                    // Table 4 is held as a one-element collection. The single row holds every
                    // sub-section, and an absent sub-section leaves its fields at the model
                    // default, not 0.00.
                    gstr9.Table4_DetailsOfAdvInOutDuringFyTaxPayable = new ObservableCollection<Gstr9.Table4DetailsOfAdvInOutDuringFyTaxPayable>();
                    // Only one row object is built for the whole table, so every sub-section below
                    // writes into its own set of columns on this same row. Their order therefore
                    // does not change the result, except where two JSON keys feed the same
                    // columns.
                    Gstr9.Table4DetailsOfAdvInOutDuringFyTaxPayable t4 = new Gstr9.Table4DetailsOfAdvInOutDuringFyTaxPayable();
                    // Every row is stamped with the parent's current Gstr9Id. That value must
                    // already be set on gstr9 before this call, or the children carry its default.
                    t4.Gstr9Id = gstr9.Gstr9Id;
                    // Flag and checksum come from the section object and apply to the whole row.
                    t4.ActionFlag = jGSTR9?.table4?.flag ?? "";
                    // The flag and checksum are copied as text and are never interpreted or
                    // checked against the amounts. A section object with no flag gives an
                    // ActionFlag of "", not null.
                    t4.CheckSum = jGSTR9?.table4?.chksum ?? "";
                    // Each sub-section follows one pattern. Test the sub-object for null, then
                    // copy txval, camt, samt, iamt and csamt into five columns that share a
                    // prefix. The inner ?. repeats the outer test, so inside the block the
                    // fallback only applies to a single missing amount.
                    if (jGSTR9.table4.b2c != null)
                    {
                        t4.B2cTaxableValue = jGSTR9.table4.b2c?.txval ?? 0.00;
                        // This marks the difference between an absent sub-section and an absent
                        // amount. A b2c with txval 1000 and no camt gives B2cTaxableValue 1000 and
                        // B2cCgst 0.00. With no b2c object at all, both keep whatever the model's
                        // constructor gave them.
                        t4.B2cCgst = jGSTR9.table4.b2c?.camt ?? 0.00;
                        t4.B2cSgst = jGSTR9.table4.b2c?.samt ?? 0.00;
                        t4.B2cIgst = jGSTR9.table4.b2c?.iamt ?? 0.00;
                        t4.B2cCess = jGSTR9.table4.b2c?.csamt ?? 0.00;
                    }
                    // b2b maps onto the B2b columns exactly as b2c maps onto the B2c columns. The
                    // two blocks do not depend on each other, so either may appear without the
                    // other.
                    if (jGSTR9.table4.b2b != null)
                    {
                        t4.B2bTaxableValue = jGSTR9.table4.b2b?.txval ?? 0.00;
                        t4.B2bCgst = jGSTR9.table4.b2b?.camt ?? 0.00;
                        t4.B2bSgst = jGSTR9.table4.b2b?.samt ?? 0.00;
                        t4.B2bIgst = jGSTR9.table4.b2b?.iamt ?? 0.00;
                        t4.B2bCess = jGSTR9.table4.b2b?.csamt ?? 0.00;
                    }
                    // Exports and SEZ supplies carry IGST and cess only, with no CGST or SGST.
                    if (jGSTR9.table4.exp != null)
                    {
                        // Only txval, iamt and csamt are read from exp. No other exp field reaches
                        // the row.
                        t4.ExportTaxableValue = jGSTR9.table4.exp?.txval ?? 0.00;
                        t4.ExportIgst = jGSTR9.table4.exp?.iamt ?? 0.00;
                        t4.ExportCess = jGSTR9.table4.exp?.csamt ?? 0.00;
                    }
                    // sez is read the same way as exp and fills the three Sez columns. This is a
                    // separate sub-object from table5.sez, which later fills a different row.
                    if (jGSTR9.table4.sez != null)
                    {
                        t4.SezTaxableValue = jGSTR9.table4.sez?.txval ?? 0.00;
                        t4.SezIgst = jGSTR9.table4.sez?.iamt ?? 0.00;
                        t4.SezCess = jGSTR9.table4.sez?.csamt ?? 0.00;
                    }
                    // ecom returns to the full five-column pattern with all four tax heads.
                    if (jGSTR9.table4.ecom != null)
                    {
                        t4.EcomTaxableValue = jGSTR9.table4.ecom?.txval ?? 0.00;
                        t4.EcomCgst = jGSTR9.table4.ecom?.camt ?? 0.00;
                        t4.EcomSgst = jGSTR9.table4.ecom?.samt ?? 0.00;
                        t4.EcomIgst = jGSTR9.table4.ecom?.iamt ?? 0.00;
                        t4.EcomCess = jGSTR9.table4.ecom?.csamt ?? 0.00;
                    }
                    // Deemed exports, unlike exports and SEZ supplies, carry CGST and SGST as well
                    // as IGST and cess.
                    if (jGSTR9.table4.deemed != null)
                    {
                        t4.DeemedExportTaxableValue = jGSTR9.table4.deemed?.txval ?? 0.00;
                        t4.DeemedExportCgst = jGSTR9.table4.deemed?.camt ?? 0.00;
                        t4.DeemedExportSgst = jGSTR9.table4.deemed?.samt ?? 0.00;
                        t4.DeemedExportIgst = jGSTR9.table4.deemed?.iamt ?? 0.00;
                        t4.DeemedExportCess = jGSTR9.table4.deemed?.csamt ?? 0.00;
                    }
                    // The JSON key at feeds the AdvTax columns. The key and the model prefix
                    // differ, so searching for one name will not find the other.
                    if (jGSTR9.table4.at != null)
                    {
                        t4.AdvTaxTaxableValue = jGSTR9.table4.at?.txval ?? 0.00;
                        t4.AdvTaxCgst = jGSTR9.table4.at?.camt ?? 0.00;
                        t4.AdvTaxSgst = jGSTR9.table4.at?.samt ?? 0.00;
                        t4.AdvTaxIgst = jGSTR9.table4.at?.iamt ?? 0.00;
                        t4.AdvTaxCess = jGSTR9.table4.at?.csamt ?? 0.00;
                    }
                    // rchrg fills the columns spelled ReverseCharg, without a trailing e. Table 5
                    // uses ReverseCharge for its own reverse-charge column.
                    if (jGSTR9.table4.rchrg != null)
                    {
                        t4.ReverseChargTaxableValue = jGSTR9.table4.rchrg?.txval ?? 0.00;
                        t4.ReverseChargCgst = jGSTR9.table4.rchrg?.camt ?? 0.00;
                        t4.ReverseChargSgst = jGSTR9.table4.rchrg?.samt ?? 0.00;
                        t4.ReverseChargIgst = jGSTR9.table4.rchrg?.iamt ?? 0.00;
                        t4.ReverseChargCess = jGSTR9.table4.rchrg?.csamt ?? 0.00;
                    }
                    // Characters 2 to 5 of FilingPeriod are read as the year, so "032024" gives
                    // 2024. From that year on, the A-to-G subtotal is read from sub_totalAG1.
                    // Earlier years read it from sub_totalAG. Both paths fill the same
                    // SubTotalAtoG fields, so only one JSON key is ever used per return. The
                    // IsNullOrEmpty guard sends a missing period to the older branch instead of
                    // throwing. A non-empty period shorter than six characters still throws
                    // ArgumentOutOfRangeException.
                    if (!string.IsNullOrEmpty(gstr9.FilingPeriod) && Convert.ToInt32(gstr9.FilingPeriod.Substring(2, (4))) >= 2024)
                    {
                        // Within the newer branch, only sub_totalAG1 is consulted. If it is null,
                        // the subtotal columns keep their defaults even when sub_totalAG is
                        // present in the same JSON. For example, FilingPeriod "032024" with only
                        // sub_totalAG supplied writes no subtotal at all.
                        if (jGSTR9.table4.sub_totalAG1 != null)
                        {
                            t4.SubTotalAtoGTaxableValue = jGSTR9.table4.sub_totalAG1?.txval ?? 0.00;
                            t4.SubTotalAtoGCgst = jGSTR9.table4.sub_totalAG1?.camt ?? 0.00;
                            t4.SubTotalAtoGSgst = jGSTR9.table4.sub_totalAG1?.samt ?? 0.00;
                            t4.SubTotalAtoGIgst = jGSTR9.table4.sub_totalAG1?.iamt ?? 0.00;
                            t4.SubTotalAtoGCess = jGSTR9.table4.sub_totalAG1?.csamt ?? 0.00;
                        }
                    }
                    else
                    {
                        // This is the mirror case. For FilingPeriod "032023", Substring(2, 4)
                        // gives "2023", which is below 2024, so only sub_totalAG is read and any
                        // sub_totalAG1 is ignored. A null or empty FilingPeriod also lands here.
                        if (jGSTR9.table4.sub_totalAG != null)
                        {
                            t4.SubTotalAtoGTaxableValue = jGSTR9.table4.sub_totalAG?.txval ?? 0.00;
                            t4.SubTotalAtoGCgst = jGSTR9.table4.sub_totalAG?.camt ?? 0.00;
                            t4.SubTotalAtoGSgst = jGSTR9.table4.sub_totalAG?.samt ?? 0.00;
                            t4.SubTotalAtoGIgst = jGSTR9.table4.sub_totalAG?.iamt ?? 0.00;
                            t4.SubTotalAtoGCess = jGSTR9.table4.sub_totalAG?.csamt ?? 0.00;
                        }
                    }
                    // Credit notes, debit notes and amendments follow the A-to-G subtotal. They
                    // are copied as given, with no sign change, so negative amendments keep the
                    // sign the JSON uses.
                    if (jGSTR9.table4.cr_nt != null)
                    {
                        // cr_nt fills the CreditNote columns. Amounts are copied as sent, so a
                        // credit note sent as a positive figure stays positive in the model.
                        t4.CreditNoteTaxableValue = jGSTR9.table4.cr_nt?.txval ?? 0.00;
                        t4.CreditNoteCgst = jGSTR9.table4.cr_nt?.camt ?? 0.00;
                        t4.CreditNoteSgst = jGSTR9.table4.cr_nt?.samt ?? 0.00;
                        t4.CreditNoteIgst = jGSTR9.table4.cr_nt?.iamt ?? 0.00;
                        t4.CreditNoteCess = jGSTR9.table4.cr_nt?.csamt ?? 0.00;
                    }
                    // dr_nt, amd_pos and amd_neg each follow the same five-column pattern, each
                    // into its own prefix, so the order of these blocks has no effect on the row.
                    if (jGSTR9.table4.dr_nt != null)
                    {
                        t4.DebitNoteTaxableValue = jGSTR9.table4.dr_nt?.txval ?? 0.00;
                        t4.DebitNoteCgst = jGSTR9.table4.dr_nt?.camt ?? 0.00;
                        t4.DebitNoteSgst = jGSTR9.table4.dr_nt?.samt ?? 0.00;
                        t4.DebitNoteIgst = jGSTR9.table4.dr_nt?.iamt ?? 0.00;
                        t4.DebitNoteCess = jGSTR9.table4.dr_nt?.csamt ?? 0.00;
                    }
                    if (jGSTR9.table4.amd_pos != null)
                    {
                        t4.PositiveAmendmentTaxableValue = jGSTR9.table4.amd_pos?.txval ?? 0.00;
                        t4.PositiveAmendmentCgst = jGSTR9.table4.amd_pos?.camt ?? 0.00;
                        t4.PositiveAmendmentSgst = jGSTR9.table4.amd_pos?.samt ?? 0.00;
                        t4.PositiveAmendmentIgst = jGSTR9.table4.amd_pos?.iamt ?? 0.00;
                        t4.PositiveAmendmentCess = jGSTR9.table4.amd_pos?.csamt ?? 0.00;
                    }
                    if (jGSTR9.table4.amd_neg != null)
                    {
                        t4.NegativeAmendmentTaxableValue = jGSTR9.table4.amd_neg?.txval ?? 0.00;
                        t4.NegativeAmendmentCgst = jGSTR9.table4.amd_neg?.camt ?? 0.00;
                        t4.NegativeAmendmentSgst = jGSTR9.table4.amd_neg?.samt ?? 0.00;
                        t4.NegativeAmendmentIgst = jGSTR9.table4.amd_neg?.iamt ?? 0.00;
                        t4.NegativeAmendmentCess = jGSTR9.table4.amd_neg?.csamt ?? 0.00;
                    }
                    // sub_totalIL is copied into the SubTotalItoL columns as given. It is not
                    // derived from the credit note, debit note and amendment columns just filled.
                    if (jGSTR9.table4.sub_totalIL != null)
                    {
                        t4.SubTotalItoLTaxableValue = jGSTR9.table4.sub_totalIL?.txval ?? 0.00;
                        t4.SubTotalItoLCgst = jGSTR9.table4.sub_totalIL?.camt ?? 0.00;
                        t4.SubTotalItoLSgst = jGSTR9.table4.sub_totalIL?.samt ?? 0.00;
                        t4.SubTotalItoLIgst = jGSTR9.table4.sub_totalIL?.iamt ?? 0.00;
                        t4.SubTotalItoLCess = jGSTR9.table4.sub_totalIL?.csamt ?? 0.00;
                    }
                    // sup_adv is the last value block of table 4. Its five columns are copied as
                    // sent, with no check that they equal the A-to-G subtotal combined with the
                    // I-to-L subtotal.
                    if (jGSTR9.table4.sup_adv != null)
                    {
                        t4.TotalSuppliesAndAdvanceTaxableValue = jGSTR9.table4.sup_adv?.txval ?? 0.00;
                        t4.TotalSuppliesAndAdvanceCgst = jGSTR9.table4.sup_adv?.camt ?? 0.00;
                        t4.TotalSuppliesAndAdvanceSgst = jGSTR9.table4.sup_adv?.samt ?? 0.00;
                        t4.TotalSuppliesAndAdvanceIgst = jGSTR9.table4.sup_adv?.iamt ?? 0.00;
                        t4.TotalSuppliesAndAdvanceCess = jGSTR9.table4.sup_adv?.csamt ?? 0.00;
                    }
                    // The row is added only after every sub-section is written, so after this line
                    // the collection holds exactly one row.
                    gstr9.Table4_DetailsOfAdvInOutDuringFyTaxPayable.Add(t4);
                }
                // Table 5 has the same shape as table 4: a new collection, one row stamped with
                // the parent id, the section flag and checksum, and then one null-guarded block
                // per sub-section.
                if (jGSTR9.table5 != null)
                {
                    // Table 5 holds non-taxable turnover, so most rows carry only a taxable value.
                    // Only total turnover carries tax heads.
                    gstr9.Table5_DetailsOfOutSupplyDuringFyNoTaxPayable = new ObservableCollection<Gstr9.Table5DetailsOfOutSupplyDuringFyNoTaxPayable>();
                    Gstr9.Table5DetailsOfOutSupplyDuringFyNoTaxPayable t5 = new Gstr9.Table5DetailsOfOutSupplyDuringFyNoTaxPayable();
                    t5.Gstr9Id = gstr9.Gstr9Id;
                    t5.ActionFlag = jGSTR9?.table5?.flag ?? "";
                    t5.CheckSum = jGSTR9?.table5?.chksum ?? "";
                    // Each of these blocks reads only txval from its sub-object. For example, a
                    // zero_rtd with txval 500 gives ZeroRatedSupplyTaxableValue 500, and no other
                    // column of the row changes.
                    if (jGSTR9.table5.zero_rtd != null)
                    {
                        t5.ZeroRatedSupplyTaxableValue = jGSTR9.table5.zero_rtd?.txval ?? 0.00;
                    }
                    if (jGSTR9.table5.sez != null)
                    {
                        t5.SezTaxableValue = jGSTR9.table5.sez?.txval ?? 0.00;
                    }
                    // The JSON key ecom_14 feeds EcomTaxableValue. In table 4 the e-commerce key
                    // is ecom, so the two tables take same-named model columns from different JSON
                    // names.
                    if (jGSTR9.table5.ecom_14 != null)
                    {
                        t5.EcomTaxableValue = jGSTR9.table5.ecom_14?.txval ?? 0.00;
                    }
                    if (jGSTR9.table5.rchrg != null)
                    {
                        // The rchrg in table 5 is a separate sub-object from table4.rchrg, and
                        // here only its taxable value is read.
                        t5.ReverseChargeTaxableValue = jGSTR9.table5.rchrg?.txval ?? 0.00;
                    }
                    if (jGSTR9.table5.exmt != null)
                    {
                        t5.ExemptedTaxableValue = jGSTR9.table5.exmt?.txval ?? 0.00;
                    }
                    if (jGSTR9.table5.nil != null)
                    {
                        t5.NilRatedTaxableValue = jGSTR9.table5.nil?.txval ?? 0.00;
                    }
                    if (jGSTR9.table5.non_gst != null)
                    {
                        t5.NonGstSupplyTaxableValue = jGSTR9.table5.non_gst?.txval ?? 0.00;
                    }
                    // sub_totalAF is copied from the JSON and is not computed from the seven rows
                    // above it.
                    if (jGSTR9.table5.sub_totalAF != null)
                    {
                        t5.SubTotalAtoFTaxableValue = jGSTR9.table5.sub_totalAF?.txval ?? 0.00;
                    }
                    // The credit note, debit note and amendment rows of table 5 are the
                    // taxable-value-only counterparts of the table 4 rows with the same names.
                    if (jGSTR9.table5.cr_nt != null)
                    {
                        t5.CreditNoteTaxableValue = jGSTR9.table5.cr_nt?.txval ?? 0.00;
                    }
                    if (jGSTR9.table5.dr_nt != null)
                    {
                        t5.DebitNoteTaxableValue = jGSTR9.table5.dr_nt?.txval ?? 0.00;
                    }
                    if (jGSTR9.table5.amd_pos != null)
                    {
                        t5.PositiveAmendmentTaxableValue = jGSTR9.table5.amd_pos?.txval ?? 0.00;
                    }
                    if (jGSTR9.table5.amd_neg != null)
                    {
                        t5.NegativeAmendmentTaxableValue = jGSTR9.table5.amd_neg?.txval ?? 0.00;
                    }
                    // sub_totalHK is likewise taken straight from the JSON, not summed from the
                    // four rows before it.
                    if (jGSTR9.table5.sub_totalHK != null)
                    {
                        t5.SubTotalHtoKTaxableValue = jGSTR9.table5.sub_totalHK?.txval ?? 0.00;
                    }
                    // tover_tax_np fills TurnoverTaxNotPaidTaxableValue, and only its taxable
                    // value is read.
                    if (jGSTR9.table5.tover_tax_np != null)
                    {
                        t5.TurnoverTaxNotPaidTaxableValue = jGSTR9.table5.tover_tax_np?.txval ?? 0.00;
                    }
                    if (jGSTR9.table5.total_tover != null)
                    {
                        t5.TotalTurnoverTaxableValue = jGSTR9.table5.total_tover?.txval ?? 0.00;
                        t5.TotalTurnoverCgst = jGSTR9.table5.total_tover?.camt ?? 0.00;
                        t5.TotalTurnoverSgst = jGSTR9.table5.total_tover?.samt ?? 0.00;
                        t5.TotalTurnoverIgst = jGSTR9.table5.total_tover?.iamt ?? 0.00;
                        t5.TotalTurnoverCess = jGSTR9.table5.total_tover?.csamt ?? 0.00;
                    }
                    // As in table 4, the single row is added last, so the collection ends with
                    // exactly one row.
                    gstr9.Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.Add(t5);
                }
                if (jGSTR9.table6 != null)
                {
                    // Table 6 is also a single row. List-shaped sub-sections are folded into fixed
                    // columns by ITC type.
                    gstr9.Table6_DetailsOfItcAvailedDuringFY = new ObservableCollection<Gstr9.Table6DetailsOfItcAvailedDuringFY>();
                    // t6 collects values from single sub-objects and from four lists. The list
                    // entries are matched by code into fixed column sets on this one row, not
                    // turned into child rows.
                    Gstr9.Table6DetailsOfItcAvailedDuringFY t6 = new Gstr9.Table6DetailsOfItcAvailedDuringFY();
                    t6.Gstr9Id = gstr9.Gstr9Id;
                    t6.ActionFlag = jGSTR9?.table6?.flag ?? "";
                    t6.CheckSum = jGSTR9?.table6?.chksum ?? "";
                    // itc_3b is copied only when present. An absent value leaves the default and
                    // does not write 0.00.
                    if (jGSTR9?.table6.itc_3b != null)
                    {
                        // The Itc3B columns have no taxable value. Only the four tax heads are
                        // read.
                        t6.Itc3BCgst = jGSTR9.table6.itc_3b?.camt ?? 0.00;
                        t6.Itc3BSgst = jGSTR9.table6.itc_3b?.samt ?? 0.00;
                        t6.Itc3BIgst = jGSTR9.table6.itc_3b?.iamt ?? 0.00;
                        t6.Itc3BCess = jGSTR9.table6.itc_3b?.csamt ?? 0.00;
                    }
                    // As in tables 4 and 8, a missing period skips these rows instead of throwing. A
                    // non-empty FilingPeriod must hold at least six characters here, or
                    // Substring throws. Non-digits at positions 2 to 5 make Convert.ToInt32 throw
                    // a FormatException. From 2025 on, the other-ITC and net-ITC rows are always
                    // written, and they become zeros when itc_otr or itc_net is absent, because
                    // these two have no null check of their own.
                    if (!string.IsNullOrEmpty(gstr9.FilingPeriod) && Convert.ToInt32(gstr9.FilingPeriod.Substring(2, (4))) >= 2025)
                    {
                        // These reads have no enclosing null test, so when itc_otr is null each ?.
                        // yields null and ?? writes 0.00. For FilingPeriod "032025" with no
                        // itc_otr, all four ItcPFYOther columns become 0.00. For "032024" they are
                        // not written at all and keep the model default.
                        t6.ItcPFYOtherCgst = jGSTR9.table6.itc_otr?.camt ?? 0.00;
                        t6.ItcPFYOtherSgst = jGSTR9.table6.itc_otr?.samt ?? 0.00;
                        t6.ItcPFYOtherIgst = jGSTR9.table6.itc_otr?.iamt ?? 0.00;
                        t6.ItcPFYOtherCess = jGSTR9.table6.itc_otr?.csamt ?? 0.00;

                        // itc_net follows the same rule: 0.00 when absent, and written only in the
                        // branch for 2025 and later.
                        t6.NetItcFYCgst = jGSTR9.table6.itc_net?.camt ?? 0.00;
                        t6.NetItcFYSgst = jGSTR9.table6.itc_net?.samt ?? 0.00;
                        t6.NetItcFYIgst = jGSTR9.table6.itc_net?.iamt ?? 0.00;
                        t6.NetItcFYCess = jGSTR9.table6.itc_net?.csamt ?? 0.00;
                    }
                    if (jGSTR9?.table6.supp_non_rchrg != null)
                    {
                        // Each entry carries an itc_typ code: "ip", "cg" or "is". An entry with
                        // any other code is skipped. If two entries share a code, the later one
                        // overwrites the earlier, because fields are assigned and not summed. The
                        // same rule holds for the two reverse-charge lists and the import-of-goods
                        // list below.
                        foreach (var s in jGSTR9?.table6.supp_non_rchrg)
                        {
                            // The comparison is ordinal and case-sensitive, so "IP" matches
                            // nothing and that entry is dropped. itc_typ is read straight from s,
                            // before any of the s?. reads, so the list must contain no null
                            // entries.
                            if (s.itc_typ == "ip")
                            {
                                t6.SuppNonRchrgInputsCgst = s?.camt ?? 0.00;
                                t6.SuppNonRchrgInputsSgst = s?.samt ?? 0.00;
                                t6.SuppNonRchrgInputsIgst = s?.iamt ?? 0.00;
                                t6.SuppNonRchrgInputsCess = s?.csamt ?? 0.00;
                            }
                            // The three tests are separate ifs, not else-if. Because the codes
                            // differ, at most one of them matches a given entry.
                            if (s.itc_typ == "cg")
                            {
                                t6.SuppNonRchrgCapitalGoodsCgst = s?.camt ?? 0.00;
                                t6.SuppNonRchrgCapitalGoodsSgst = s?.samt ?? 0.00;
                                t6.SuppNonRchrgCapitalGoodsIgst = s?.iamt ?? 0.00;
                                t6.SuppNonRchrgCapitalGoodsCess = s?.csamt ?? 0.00;
                            }
                            // The code is maps to the InputServices columns. The code cg maps to
                            // CapitalGoods, and ip maps to Inputs.
                            if (s.itc_typ == "is")
                            {
                                t6.SuppNonRchrgInputServicesCgst = s?.camt ?? 0.00;
                                t6.SuppNonRchrgInputServicesSgst = s?.samt ?? 0.00;
                                t6.SuppNonRchrgInputServicesIgst = s?.iamt ?? 0.00;
                                t6.SuppNonRchrgInputServicesCess = s?.csamt ?? 0.00;
                            }
                        }
                    }

                    // Unregistered reverse-charge supplies use the same ip, cg and is codes and
                    // fill the SuppRchrgUnreg columns. As above, each entry must be non-null
                    // because itc_typ is read from it directly.
                    if (jGSTR9?.table6.supp_rchrg_unreg != null)
                    {
                        foreach (var s in jGSTR9?.table6.supp_rchrg_unreg)
                        {
                            if (s.itc_typ == "ip")
                            {
                                t6.SuppRchrgUnregInputsCgst = s?.camt ?? 0.00;
                                t6.SuppRchrgUnregInputsSgst = s?.samt ?? 0.00;
                                t6.SuppRchrgUnregInputsIgst = s?.iamt ?? 0.00;
                                t6.SuppRchrgUnregInputsCess = s?.csamt ?? 0.00;
                            }
                            if (s.itc_typ == "cg")
                            {
                                t6.SuppRchrgUnregCapitalGoodsCgst = s?.camt ?? 0.00;
                                t6.SuppRchrgUnregCapitalGoodsSgst = s?.samt ?? 0.00;
                                t6.SuppRchrgUnregCapitalGoodsIgst = s?.iamt ?? 0.00;
                                t6.SuppRchrgUnregCapitalGoodsCess = s?.csamt ?? 0.00;
                            }
                            if (s.itc_typ == "is")
                            {
                                t6.SuppRchrgUnregInputServicesCgst = s?.camt ?? 0.00;
                                t6.SuppRchrgUnregInputServicesSgst = s?.samt ?? 0.00;
                                t6.SuppRchrgUnregInputServicesIgst = s?.iamt ?? 0.00;
                                t6.SuppRchrgUnregInputServicesCess = s?.csamt ?? 0.00;
                            }
                        }
                    }

                    // Registered reverse-charge supplies repeat the pattern into the SuppRchrgReg
                    // columns. This list and the unregistered list above never write to each
                    // other's columns.
                    if (jGSTR9?.table6.supp_rchrg_reg != null)
                    {
                        foreach (var s in jGSTR9?.table6.supp_rchrg_reg)
                        {
                            if (s.itc_typ == "ip")
                            {
                                t6.SuppRchrgRegInputsCgst = s?.camt ?? 0.00;
                                t6.SuppRchrgRegInputsSgst = s?.samt ?? 0.00;
                                t6.SuppRchrgRegInputsIgst = s?.iamt ?? 0.00;
                                t6.SuppRchrgRegInputsCess = s?.csamt ?? 0.00;
                            }
                            if (s.itc_typ == "cg")
                            {
                                t6.SuppRchrgRegCapitalGoodsCgst = s?.camt ?? 0.00;
                                t6.SuppRchrgRegCapitalGoodsSgst = s?.samt ?? 0.00;
                                t6.SuppRchrgRegCapitalGoodsIgst = s?.iamt ?? 0.00;
                                t6.SuppRchrgRegCapitalGoodsCess = s?.csamt ?? 0.00;
                            }
                            if (s.itc_typ == "is")
                            {
                                t6.SuppRchrgRegInputServicesCgst = s?.camt ?? 0.00;
                                t6.SuppRchrgRegInputServicesSgst = s?.samt ?? 0.00;
                                t6.SuppRchrgRegInputServicesIgst = s?.iamt ?? 0.00;
                                t6.SuppRchrgRegInputServicesCess = s?.csamt ?? 0.00;
                            }
                        }
                    }
                    if (jGSTR9?.table6.iog != null)
                    {
                        // Import of goods takes only the "ip" and "cg" codes, and only IGST and
                        // cess. An "is" entry here is ignored.
                        foreach (var iog in jGSTR9?.table6.iog)
                        {
                            // Only iamt and csamt are read from each entry. With two ip entries,
                            // iamt 100 and then iamt 40, ImportOfGoodsInputsIgst ends at 40,
                            // because the second entry overwrites the first.
                            if (iog.itc_typ == "ip")
                            {
                                t6.ImportOfGoodsInputsIgst = iog?.iamt ?? 0.00;
                                t6.ImportOfGoodsInputsCess = iog?.csamt ?? 0.00;
                            }
                            if (iog.itc_typ == "cg")
                            {
                                t6.ImportOfGoodsCapitalGoodsIgst = iog?.iamt ?? 0.00;
                                t6.ImportOfGoodsCapitalGoodsCess = iog?.csamt ?? 0.00;
                            }
                        }
                    }
                    // ios is a single object, not a list, so it has no itc_typ, and only IGST and
                    // cess are read from it.
                    if (jGSTR9?.table6.ios != null)
                    {
                        t6.ImportOfServicesIgst = jGSTR9?.table6?.ios?.iamt ?? 0.00;
                        t6.ImportOfServicesCess = jGSTR9?.table6?.ios?.csamt ?? 0.00;
                    }
                    // isd and itc_clmd each fill four tax-head columns under their own prefix,
                    // with no taxable value column.
                    if (jGSTR9?.table6.isd != null)
                    {
                        t6.IsdCgst = jGSTR9.table6.isd?.camt ?? 0.00;
                        t6.IsdSgst = jGSTR9.table6.isd?.samt ?? 0.00;
                        t6.IsdIgst = jGSTR9.table6.isd?.iamt ?? 0.00;
                        t6.IsdCess = jGSTR9.table6.isd?.csamt ?? 0.00;
                    }
                    if (jGSTR9?.table6.itc_clmd != null)
                    {
                        t6.ItcClaimedCgst = jGSTR9.table6.itc_clmd?.camt ?? 0.00;
                        t6.ItcClaimedSgst = jGSTR9.table6.itc_clmd?.samt ?? 0.00;
                        t6.ItcClaimedIgst = jGSTR9.table6.itc_clmd?.iamt ?? 0.00;
                        t6.ItcClaimedCess = jGSTR9.table6.itc_clmd?.csamt ?? 0.00;
                    }
                    // sub_totalBH sits between the detail rows above and the difference row below.
                    // All three are copied independently.
                    if (jGSTR9?.table6.sub_totalBH != null)
                    {
                        t6.SubTotalBtoHCgst = jGSTR9.table6.sub_totalBH?.camt ?? 0.00;
                        t6.SubTotalBtoHSgst = jGSTR9.table6.sub_totalBH?.samt ?? 0.00;
                        t6.SubTotalBtoHIgst = jGSTR9.table6.sub_totalBH?.iamt ?? 0.00;
                        t6.SubTotalBtoHCess = jGSTR9.table6.sub_totalBH?.csamt ?? 0.00;
                    }
                    if (jGSTR9?.table6.difference != null)
                    {
                        t6.DifferenceCgst = jGSTR9.table6.difference?.camt ?? 0.00;
                        t6.DifferenceSgst = jGSTR9.table6.difference?.samt ?? 0.00;
                        t6.DifferenceIgst = jGSTR9.table6.difference?.iamt ?? 0.00;
                        t6.DifferenceCess = jGSTR9.table6.difference?.csamt ?? 0.00;
                    }
                    // Transitional credit rows carry CGST and SGST only.
                    if (jGSTR9?.table6.tran1 != null)
                    {
                        t6.Tran1Cgst = jGSTR9.table6.tran1?.camt ?? 0.00;
                        t6.Tran1Sgst = jGSTR9.table6.tran1?.samt ?? 0.00;
                    }
                    if (jGSTR9?.table6.tran2 != null)
                    {
                        t6.Tran2Cgst = jGSTR9.table6.tran2?.camt ?? 0.00;
                        t6.Tran2Sgst = jGSTR9.table6.tran2?.samt ?? 0.00;
                    }
                    // This other is table 6's own single object, filling the OtherItc columns.
                    // Table 7 also has an other, but that one is a list and becomes child rows.
                    if (jGSTR9?.table6.other != null)
                    {
                        t6.OtherItcCgst = jGSTR9.table6.other?.camt ?? 0.00;
                        t6.OtherItcSgst = jGSTR9.table6.other?.samt ?? 0.00;
                        t6.OtherItcIgst = jGSTR9.table6.other?.iamt ?? 0.00;
                        t6.OtherItcCess = jGSTR9.table6.other?.csamt ?? 0.00;
                    }
                    // sub_totalKM is copied as sent, after the two transitional rows and the other
                    // row that precede it.
                    if (jGSTR9?.table6.sub_totalKM != null)
                    {
                        t6.SubTotalKtoMCgst = jGSTR9.table6.sub_totalKM?.camt ?? 0.00;
                        t6.SubTotalKtoMSgst = jGSTR9.table6.sub_totalKM?.samt ?? 0.00;
                        t6.SubTotalKtoMIgst = jGSTR9.table6.sub_totalKM?.iamt ?? 0.00;
                        t6.SubTotalKtoMCess = jGSTR9.table6.sub_totalKM?.csamt ?? 0.00;
                    }
                    // Totals and subtotals are taken as supplied and not checked against their
                    // parts.
                    if (jGSTR9?.table6.total_itc_availed != null)
                    {
                        t6.TotalItcAvailedCgst = jGSTR9.table6.total_itc_availed?.camt ?? 0.00;
                        t6.TotalItcAvailedSgst = jGSTR9.table6.total_itc_availed?.samt ?? 0.00;
                        t6.TotalItcAvailedIgst = jGSTR9.table6.total_itc_availed?.iamt ?? 0.00;
                        t6.TotalItcAvailedCess = jGSTR9.table6.total_itc_availed?.csamt ?? 0.00;
                    }
                    // Like the other single-row tables, table 6 ends with exactly one row in its
                    // collection.
                    gstr9.Table6_DetailsOfItcAvailedDuringFY.Add(t6);

                }
                // Table 7 is the only single-row table here that also owns child rows. Its
                // other-reversal entries hang off t7, not off gstr9.
                if (jGSTR9.table7 != null)
                {
                    gstr9.Table7_DetailsOfItcReversedAndIneligibleItc = new ObservableCollection<Gstr9.Table7DetailsOfItcReversedAndIneligibleItc>();
                    Gstr9.Table7DetailsOfItcReversedAndIneligibleItc t7 = new Gstr9.Table7DetailsOfItcReversedAndIneligibleItc();
                    t7.Gstr9Id = gstr9.Gstr9Id;
                    t7.ActionFlag = jGSTR9?.table7?.flag ?? "";
                    t7.CheckSum = jGSTR9?.table7?.chksum ?? "";
                    // rule37 is read for every filing year. Only rule37A and rule38 are gated by
                    // the period below.
                    if (jGSTR9?.table7.rule37 != null)
                    {
                        t7.Rule37Cgst = jGSTR9.table7.rule37?.camt ?? 0.00;
                        t7.Rule37Sgst = jGSTR9.table7.rule37?.samt ?? 0.00;
                        t7.Rule37Igst = jGSTR9.table7.rule37?.iamt ?? 0.00;
                        t7.Rule37Cess = jGSTR9.table7.rule37?.csamt ?? 0.00;
                    }
                    // From 2025, the rule 37A and rule 38 reversal rows are read. For earlier
                    // years they are skipped even when present in the JSON, so their fields keep
                    // whatever default the model gives them. The same year parse as above applies,
                    // and a missing period skips these rows.
                    if (!string.IsNullOrEmpty(gstr9.FilingPeriod) && Convert.ToInt32(gstr9.FilingPeriod.Substring(2, (4))) >= 2025)
                    {
                        // For FilingPeriod "032025", Substring(2, 4) gives "2025" and both blocks
                        // run. For "032024" the value is 2024 and both are skipped.
                        if (jGSTR9?.table7.rule37A != null)
                        {
                            t7.Rule37ACgst = jGSTR9.table7.rule37A?.camt ?? 0.00;
                            t7.Rule37ASgst = jGSTR9.table7.rule37A?.samt ?? 0.00;
                            t7.Rule37AIgst = jGSTR9.table7.rule37A?.iamt ?? 0.00;
                            t7.Rule37ACess = jGSTR9.table7.rule37A?.csamt ?? 0.00;
                        }
                        if (jGSTR9?.table7.rule38 != null)
                        {
                            t7.Rule38Cgst = jGSTR9.table7.rule38?.camt ?? 0.00;
                            t7.Rule38Sgst = jGSTR9.table7.rule38?.samt ?? 0.00;
                            t7.Rule38Igst = jGSTR9.table7.rule38?.iamt ?? 0.00;
                            t7.Rule38Cess = jGSTR9.table7.rule38?.csamt ?? 0.00;
                        }
                    }

                    // rule39, rule42, rule43 and sec17 are read regardless of FilingPeriod, each
                    // into four tax-head columns.
                    if (jGSTR9?.table7.rule39 != null)
                    {
                        t7.Rule39Cgst = jGSTR9.table7.rule39?.camt ?? 0.00;
                        t7.Rule39Sgst = jGSTR9.table7.rule39?.samt ?? 0.00;
                        t7.Rule39Igst = jGSTR9.table7.rule39?.iamt ?? 0.00;
                        t7.Rule39Cess = jGSTR9.table7.rule39?.csamt ?? 0.00;
                    }
                    if (jGSTR9?.table7.rule42 != null)
                    {
                        t7.Rule42Cgst = jGSTR9.table7.rule42?.camt ?? 0.00;
                        t7.Rule42Sgst = jGSTR9.table7.rule42?.samt ?? 0.00;
                        t7.Rule42Igst = jGSTR9.table7.rule42?.iamt ?? 0.00;
                        t7.Rule42Cess = jGSTR9.table7.rule42?.csamt ?? 0.00;
                    }
                    if (jGSTR9?.table7.rule43 != null)
                    {
                        t7.Rule43Cgst = jGSTR9.table7.rule43?.camt ?? 0.00;
                        t7.Rule43Sgst = jGSTR9.table7.rule43?.samt ?? 0.00;
                        t7.Rule43Igst = jGSTR9.table7.rule43?.iamt ?? 0.00;
                        t7.Rule43Cess = jGSTR9.table7.rule43?.csamt ?? 0.00;
                    }
                    if (jGSTR9?.table7.sec17 != null)
                    {
                        t7.Sec17Cgst = jGSTR9.table7.sec17?.camt ?? 0.00;
                        t7.Sec17Sgst = jGSTR9.table7.sec17?.samt ?? 0.00;
                        t7.Sec17Igst = jGSTR9.table7.sec17?.iamt ?? 0.00;
                        t7.Sec17Cess = jGSTR9.table7.sec17?.csamt ?? 0.00;
                    }
                    // Transitional reversals likewise carry CGST and SGST only.
                    if (jGSTR9?.table7.revsl_tran1 != null)
                    {
                        // The two transitional reversal blocks are independent, so one may be
                        // present without the other.
                        t7.ReversalTran1CreditCgst = jGSTR9.table7.revsl_tran1?.camt ?? 0.00;
                        t7.ReversalTran1CreditSgst = jGSTR9.table7.revsl_tran1?.samt ?? 0.00;
                    }
                    if (jGSTR9?.table7.revsl_tran2 != null)
                    {
                        t7.ReversalTran2CreditCgst = jGSTR9.table7.revsl_tran2?.camt ?? 0.00;
                        t7.ReversalTran2CreditSgst = jGSTR9.table7.revsl_tran2?.samt ?? 0.00;
                    }
                    if (jGSTR9?.table7.other != null)
                    {
                        // Other reversals form a list. Each entry becomes its own child row, in
                        // JSON order, and the free-text desc is copied as is, null included.
                        t7.OtherReversal = new ObservableCollection<Gstr9.Table7OtherReversal>();
                        // Each list entry is read through other.desc with no null-conditional, so
                        // every entry must be non-null. The amounts are read with other?. and fall
                        // back to 0.00.
                        foreach (var other in jGSTR9?.table7.other)
                        {
                            // Each entry gets its own new child object, so an empty list leaves
                            // OtherReversal as an empty collection. A null list never reaches this
                            // loop and leaves OtherReversal at the model default.
                            Gstr9.Table7OtherReversal t7o = new Gstr9.Table7OtherReversal();
                            t7o.Gstr9Id = gstr9.Gstr9Id;
                            // Table7Id is copied from t7 at this moment. t7 has only just been
                            // constructed and not saved, so the child gets whatever Table7Id the
                            // new object holds now.
                            t7o.Table7Id = t7.Table7Id;
                            t7o.OtherReversalDesc = other.desc;
                            t7o.OtherReversalCgst = other?.camt ?? 0.00;
                            t7o.OtherReversalSgst = other?.samt ?? 0.00;
                            t7o.OtherReversalIgst = other?.iamt ?? 0.00;
                            t7o.OtherReversalCess = other?.csamt ?? 0.00;
                            // The child rows are attached to t7 before t7 itself is added to gstr9
                            // at the end of the block.
                            t7.OtherReversal.Add(t7o);
                        }
                    }
                    // Totals are copied from the JSON and not recomputed, so they need not match
                    // the sum of the rows above.
                    if (jGSTR9?.table7.tot_itc_revd != null)
                    {
                        t7.TotalItcReversedCgst = jGSTR9.table7.tot_itc_revd?.camt ?? 0.00;
                        t7.TotalItcReversedSgst = jGSTR9.table7.tot_itc_revd?.samt ?? 0.00;
                        t7.TotalItcReversedIgst = jGSTR9.table7.tot_itc_revd?.iamt ?? 0.00;
                        t7.TotalItcReversedCess = jGSTR9.table7.tot_itc_revd?.csamt ?? 0.00;
                    }
                    if (jGSTR9?.table7.net_itc_aval != null)
                    {
                        // net_itc_aval is copied as sent. It is not computed from the
                        // total-reversed columns or from table 6.
                        t7.NetItcAvailableCgst = jGSTR9.table7.net_itc_aval?.camt ?? 0.00;
                        t7.NetItcAvailableSgst = jGSTR9.table7.net_itc_aval?.samt ?? 0.00;
                        t7.NetItcAvailableIgst = jGSTR9.table7.net_itc_aval?.iamt ?? 0.00;
                        t7.NetItcAvailableCess = jGSTR9.table7.net_itc_aval?.csamt ?? 0.00;
                    }
                    // After this line, table 7 holds one row, and that row may carry any number of
                    // other-reversal children.
                    gstr9.Table7_DetailsOfItcReversedAndIneligibleItc.Add(t7);
                }
                // Table 8 has two period gates: the 2024 split between itc_2b and itc_2a, and the
                // 2025 gate for iog_nxt_yr.
                if (jGSTR9.table8 != null)
                {
                    gstr9.Table8_OtherItcRelatedInfo = new ObservableCollection<Gstr9.Table8OtherItcRelatedInfo>();
                    Gstr9.Table8OtherItcRelatedInfo t8 = new Gstr9.Table8OtherItcRelatedInfo();
                    t8.Gstr9Id = gstr9.Gstr9Id;
                    t8.ActionFlag = jGSTR9?.table8?.flag ?? "";
                    t8.CheckSum = jGSTR9?.table8?.chksum ?? "";
                    // This is the same year split as in table 4. From 2024 the JSON key is itc_2b,
                    // and before that it is itc_2a. Both fill the Itc2a* fields, so downstream
                    // code sees one set of columns whichever key was supplied.
                    if (!string.IsNullOrEmpty(gstr9.FilingPeriod) && Convert.ToInt32(gstr9.FilingPeriod.Substring(2, (4))) >= 2024)
                    {
                        // For FilingPeriod "032024", only itc_2b is consulted. An itc_2a sent
                        // alongside it is ignored, and if itc_2b is null the Itc2a columns keep
                        // their defaults.
                        if (jGSTR9.table8.itc_2b != null)
                        {
                            t8.Itc2aCgst = jGSTR9.table8.itc_2b?.camt ?? 0.00;
                            t8.Itc2aSgst = jGSTR9.table8.itc_2b?.samt ?? 0.00;
                            t8.Itc2aIgst = jGSTR9.table8.itc_2b?.iamt ?? 0.00;
                            t8.Itc2aCess = jGSTR9.table8.itc_2b?.csamt ?? 0.00;
                        }
                    }
                    else
                    {
                        // For FilingPeriod "032023", or a null or empty period, only itc_2a is
                        // read.
                        if (jGSTR9.table8.itc_2a != null)
                        {
                            t8.Itc2aCgst = jGSTR9.table8.itc_2a?.camt ?? 0.00;
                            t8.Itc2aSgst = jGSTR9.table8.itc_2a?.samt ?? 0.00;
                            t8.Itc2aIgst = jGSTR9.table8.itc_2a?.iamt ?? 0.00;
                            t8.Itc2aCess = jGSTR9.table8.itc_2a?.csamt ?? 0.00;
                        }
                    }
                    // itc_tot and the blocks after it are read for every year, each into four
                    // tax-head columns.
                    if (jGSTR9.table8.itc_tot != null)
                    {
                        t8.ItcTotalCgst = jGSTR9.table8.itc_tot?.camt ?? 0.00;
                        t8.ItcTotalSgst = jGSTR9.table8.itc_tot?.samt ?? 0.00;
                        t8.ItcTotalIgst = jGSTR9.table8.itc_tot?.iamt ?? 0.00;
                        t8.ItcTotalCess = jGSTR9.table8.itc_tot?.csamt ?? 0.00;
                    }
                    if (jGSTR9.table8.itc_inwd_supp != null)
                    {
                        t8.ItcInwardSupplyCgst = jGSTR9.table8.itc_inwd_supp?.camt ?? 0.00;
                        t8.ItcInwardSupplySgst = jGSTR9.table8.itc_inwd_supp?.samt ?? 0.00;
                        t8.ItcInwardSupplyIgst = jGSTR9.table8.itc_inwd_supp?.iamt ?? 0.00;
                        t8.ItcInwardSupplyCess = jGSTR9.table8.itc_inwd_supp?.csamt ?? 0.00;
                    }
                    // differenceABC and, further down, differenceGH are stored as sent. No
                    // subtraction between the other table 8 rows is done here.
                    if (jGSTR9.table8.differenceABC != null)
                    {
                        t8.DifferenceABCCgst = jGSTR9.table8.differenceABC?.camt ?? 0.00;
                        t8.DifferenceABCSgst = jGSTR9.table8.differenceABC?.samt ?? 0.00;
                        t8.DifferenceABCIgst = jGSTR9.table8.differenceABC?.iamt ?? 0.00;
                        t8.DifferenceABCCess = jGSTR9.table8.differenceABC?.csamt ?? 0.00;
                    }
                    if (jGSTR9.table8.itc_nt_availd != null)
                    {
                        t8.ItcNotAvailedCgst = jGSTR9.table8.itc_nt_availd?.camt ?? 0.00;
                        t8.ItcNotAvailedSgst = jGSTR9.table8.itc_nt_availd?.samt ?? 0.00;
                        t8.ItcNotAvailedIgst = jGSTR9.table8.itc_nt_availd?.iamt ?? 0.00;
                        t8.ItcNotAvailedCess = jGSTR9.table8.itc_nt_availd?.csamt ?? 0.00;
                    }
                    if (jGSTR9.table8.itc_nt_eleg != null)
                    {
                        t8.ItcNotEligibleCgst = jGSTR9.table8.itc_nt_eleg?.camt ?? 0.00;
                        t8.ItcNotEligibleSgst = jGSTR9.table8.itc_nt_eleg?.samt ?? 0.00;
                        t8.ItcNotEligibleIgst = jGSTR9.table8.itc_nt_eleg?.iamt ?? 0.00;
                        t8.ItcNotEligibleCess = jGSTR9.table8.itc_nt_eleg?.csamt ?? 0.00;
                    }
                    // The import-of-goods rows of table 8 carry CGST and SGST columns as well.
                    // Table 6's import rows take only IGST and cess.
                    if (jGSTR9.table8.iog_taxpaid != null)
                    {
                        t8.ImportOfGoodsTaxPaidCgst = jGSTR9.table8.iog_taxpaid?.camt ?? 0.00;
                        t8.ImportOfGoodsTaxPaidSgst = jGSTR9.table8.iog_taxpaid?.samt ?? 0.00;
                        t8.ImportOfGoodsTaxPaidIgst = jGSTR9.table8.iog_taxpaid?.iamt ?? 0.00;
                        t8.ImportOfGoodsTaxPaidCess = jGSTR9.table8.iog_taxpaid?.csamt ?? 0.00;
                    }
                    if (jGSTR9.table8.iog_itc_availd != null)
                    {
                        t8.ImportOfGoodsItcAvailedCgst = jGSTR9.table8.iog_itc_availd?.camt ?? 0.00;
                        t8.ImportOfGoodsItcAvailedSgst = jGSTR9.table8.iog_itc_availd?.samt ?? 0.00;
                        t8.ImportOfGoodsItcAvailedIgst = jGSTR9.table8.iog_itc_availd?.iamt ?? 0.00;
                        t8.ImportOfGoodsItcAvailedCess = jGSTR9.table8.iog_itc_availd?.csamt ?? 0.00;
                    }
                    // From 2025, the next-year import-of-goods ITC row is read. Earlier returns
                    // ignore iog_nxt_yr.
                    if (!string.IsNullOrEmpty(gstr9.FilingPeriod) && Convert.ToInt32(gstr9.FilingPeriod.Substring(2, (4))) >= 2025)
                    {
                        // For "032025" and later, iog_nxt_yr fills the NextFY columns. For
                        // "032024" it is skipped even when present.
                        if (jGSTR9.table8.iog_nxt_yr != null)
                        {
                            t8.ImportOfGoodsItcAvailedNextFYCgst = jGSTR9.table8.iog_nxt_yr?.camt ?? 0.00;
                            t8.ImportOfGoodsItcAvailedNextFYSgst = jGSTR9.table8.iog_nxt_yr?.samt ?? 0.00;
                            t8.ImportOfGoodsItcAvailedNextFYIgst = jGSTR9.table8.iog_nxt_yr?.iamt ?? 0.00;
                            t8.ImportOfGoodsItcAvailedNextFYCess = jGSTR9.table8.iog_nxt_yr?.csamt ?? 0.00;
                        }
                    }

                    if (jGSTR9.table8.differenceGH != null)
                    {
                        t8.DifferenceGHCgst = jGSTR9.table8.differenceGH?.camt ?? 0.00;
                        t8.DifferenceGHSgst = jGSTR9.table8.differenceGH?.samt ?? 0.00;
                        t8.DifferenceGHIgst = jGSTR9.table8.differenceGH?.iamt ?? 0.00;
                        t8.DifferenceGHCess = jGSTR9.table8.differenceGH?.csamt ?? 0.00;
                    }
                    if (jGSTR9.table8.iog_itc_ntavaild != null)
                    {
                        t8.ImportOfGoodsItcNotAvailedCgst = jGSTR9.table8.iog_itc_ntavaild?.camt ?? 0.00;
                        t8.ImportOfGoodsItcNotAvailedSgst = jGSTR9.table8.iog_itc_ntavaild?.samt ?? 0.00;
                        t8.ImportOfGoodsItcNotAvailedIgst = jGSTR9.table8.iog_itc_ntavaild?.iamt ?? 0.00;
                        t8.ImportOfGoodsItcNotAvailedCess = jGSTR9.table8.iog_itc_ntavaild?.csamt ?? 0.00;
                    }
                    // tot_itc_lapsed is the last table 8 block and, like the other totals, is
                    // copied rather than added up.
                    if (jGSTR9.table8.tot_itc_lapsed != null)
                    {
                        t8.TotalItcLapsedCgst = jGSTR9.table8.tot_itc_lapsed?.camt ?? 0.00;
                        t8.TotalItcLapsedSgst = jGSTR9.table8.tot_itc_lapsed?.samt ?? 0.00;
                        t8.TotalItcLapsedIgst = jGSTR9.table8.tot_itc_lapsed?.iamt ?? 0.00;
                        t8.TotalItcLapsedCess = jGSTR9.table8.tot_itc_lapsed?.csamt ?? 0.00;
                    }
                    // Table 8 ends with one row, whichever of itc_2a or itc_2b supplied its Itc2a
                    // columns.
                    gstr9.Table8_OtherItcRelatedInfo.Add(t8);
                }
                // Table 9 reads a different amount shape from tables 4 to 8. Each head has
                // txpyble, txpaid_cash and per-head ITC columns instead of txval and four tax
                // heads. From 2025 it also has total_tax_paid and diff_tax_paid.
                if (jGSTR9.table9 != null)
                {
                    gstr9.Table9_DetailsOfTaxPaid = new ObservableCollection<Gstr9.Table9DetailsOfTaxPaid>();
                    Gstr9.Table9DetailsOfTaxPaid t9 = new Gstr9.Table9DetailsOfTaxPaid();
                    t9.Gstr9Id = gstr9.Gstr9Id;
                    t9.ActionFlag = jGSTR9?.table9?.flag ?? "";
                    t9.CheckSum = jGSTR9?.table9?.chksum ?? "";
                    // The IGST row is the only one that reads ITC paid from all three of CGST,
                    // SGST and IGST.
                    if (jGSTR9.table9.iamt != null)
                    {
                        t9.IgstTaxPayable = jGSTR9.table9.iamt?.txpyble ?? 0.00;
                        t9.IgstTaxPaidByCash = jGSTR9.table9.iamt?.txpaid_cash ?? 0.00;
                        t9.IgstTaxPaidByItcCgst = jGSTR9.table9.iamt?.tax_paid_itc_camt ?? 0.00;
                        t9.IgstTaxPaidByItcSgst = jGSTR9.table9.iamt?.tax_paid_itc_samt ?? 0.00;
                        t9.IgstTaxPaidByItcIgst = jGSTR9.table9.iamt?.tax_paid_itc_iamt ?? 0.00;
                        // The total-paid and difference columns exist only from 2025. For earlier
                        // returns they are left at the model default even if the JSON carries
                        // them. The same gate repeats below for each head.
                        if (!string.IsNullOrEmpty(gstr9.FilingPeriod) && Convert.ToInt32(gstr9.FilingPeriod.Substring(2, (4))) >= 2025)
                        {
                            // For FilingPeriod "032025", both columns are read and become 0.00
                            // when absent. For "032024", neither is touched.
                            t9.IgstTotalTaxPaid = jGSTR9.table9.iamt?.total_tax_paid ?? 0.00;
                            t9.IgstDifference = jGSTR9.table9.iamt?.diff_tax_paid ?? 0.00;
                        }
                    }
                    // The CGST row takes ITC paid from CGST and IGST only, with no SGST. The SGST
                    // row likewise takes SGST and IGST only. This leaves the model's cross-head
                    // fields unset rather than zero.
                    if (jGSTR9.table9.camt != null)
                    {
                        t9.CgstTaxPayable = jGSTR9.table9.camt?.txpyble ?? 0.00;
                        t9.CgstTaxPaidByCash = jGSTR9.table9.camt?.txpaid_cash ?? 0.00;
                        t9.CgstTaxPaidByItcCgst = jGSTR9.table9.camt?.tax_paid_itc_camt ?? 0.00;
                        t9.CgstTaxPaidByItcIgst = jGSTR9.table9.camt?.tax_paid_itc_iamt ?? 0.00;
                        // The period is parsed again inside each head's block. So a malformed
                        // period throws at the first head present, after the earlier columns of t9
                        // are set but before t9 is added to its collection.
                        if (!string.IsNullOrEmpty(gstr9.FilingPeriod) && Convert.ToInt32(gstr9.FilingPeriod.Substring(2, (4))) >= 2025)
                        {
                            t9.CgstTotalTaxPaid = jGSTR9.table9.camt?.total_tax_paid ?? 0.00;
                            t9.CgstDifference = jGSTR9.table9.camt?.diff_tax_paid ?? 0.00;
                        }
                    }
                    if (jGSTR9.table9.samt != null)
                    {
                        t9.SgstTaxPayable = jGSTR9.table9.samt?.txpyble ?? 0.00;
                        t9.SgstTaxPaidByCash = jGSTR9.table9.samt?.txpaid_cash ?? 0.00;
                        t9.SgstTaxPaidByItcSgst = jGSTR9.table9.samt?.tax_paid_itc_samt ?? 0.00;
                        t9.SgstTaxPaidByItcIgst = jGSTR9.table9.samt?.tax_paid_itc_iamt ?? 0.00;
                        if (!string.IsNullOrEmpty(gstr9.FilingPeriod) && Convert.ToInt32(gstr9.FilingPeriod.Substring(2, (4))) >= 2025)
                        {
                            t9.SgstTotalTaxPaid = jGSTR9.table9.samt?.total_tax_paid ?? 0.00;
                            t9.SgstDifference = jGSTR9.table9.samt?.diff_tax_paid ?? 0.00;
                        }
                    }
                    // Cess can be paid from cess ITC only, so it takes one ITC column.
                    if (jGSTR9.table9.csamt != null)
                    {
                        t9.CessTaxPayable = jGSTR9.table9.csamt?.txpyble ?? 0.00;
                        t9.CessTaxPaidByCash = jGSTR9.table9.csamt?.txpaid_cash ?? 0.00;
                        // tax_paid_itc_csamt is read only here. No other head takes ITC from cess.
                        t9.CessTaxPaidByItcCess = jGSTR9.table9.csamt?.tax_paid_itc_csamt ?? 0.00;
                        if (!string.IsNullOrEmpty(gstr9.FilingPeriod) && Convert.ToInt32(gstr9.FilingPeriod.Substring(2, (4))) >= 2025)
                        {
                            t9.CessTotalTaxPaid = jGSTR9.table9.csamt?.total_tax_paid ?? 0.00;
                            t9.CessDifference = jGSTR9.table9.csamt?.diff_tax_paid ?? 0.00;
                        }
                    }
                    // Interest, late fee, penalty and other rows carry only the cash payment and
                    // have no ITC columns.
                    if (jGSTR9.table9.intr != null)
                    {
                        // Interest keeps only payable and cash, plus the two columns added from
                        // 2025 onward.
                        t9.InterestPayable = jGSTR9.table9.intr?.txpyble ?? 0.00;
                        t9.InterestPaidByCash = jGSTR9.table9.intr?.txpaid_cash ?? 0.00;
                        if (!string.IsNullOrEmpty(gstr9.FilingPeriod) && Convert.ToInt32(gstr9.FilingPeriod.Substring(2, (4))) >= 2025)
                        {
                            t9.InterestTotalTaxPaid = jGSTR9.table9.intr?.total_tax_paid ?? 0.00;
                            t9.InterestDifference = jGSTR9.table9.intr?.diff_tax_paid ?? 0.00;
                        }
                    }
                    if (jGSTR9.table9.fee != null)
                    {
                        // Late fee, penalty and other repeat the interest pattern into their own
                        // prefixes.
                        t9.LateFeesPayable = jGSTR9.table9.fee?.txpyble ?? 0.00;
                        t9.LateFeesPaidByCash = jGSTR9.table9.fee?.txpaid_cash ?? 0.00;
                        if (!string.IsNullOrEmpty(gstr9.FilingPeriod) && Convert.ToInt32(gstr9.FilingPeriod.Substring(2, (4))) >= 2025)
                        {
                            t9.LateFeesTotalTaxPaid = jGSTR9.table9.fee?.total_tax_paid ?? 0.00;
                            t9.LateFeesDifference = jGSTR9.table9.fee?.diff_tax_paid ?? 0.00;
                        }
                    }
                    if (jGSTR9.table9.pen != null)
                    {
                        t9.PenaltyPayable = jGSTR9.table9.pen?.txpyble ?? 0.00;
                        t9.PenaltyPaidByCash = jGSTR9.table9.pen?.txpaid_cash ?? 0.00;
                        if (!string.IsNullOrEmpty(gstr9.FilingPeriod) && Convert.ToInt32(gstr9.FilingPeriod.Substring(2, (4))) >= 2025)
                        {
                            t9.PenaltyTotalTaxPaid = jGSTR9.table9.pen?.total_tax_paid ?? 0.00;
                            t9.PenaltyDifference = jGSTR9.table9.pen?.diff_tax_paid ?? 0.00;
                        }
                    }
                    if (jGSTR9.table9.other != null)
                    {
                        t9.OtherPayable = jGSTR9.table9.other?.txpyble ?? 0.00;
                        t9.OtherPaidByCash = jGSTR9.table9.other?.txpaid_cash ?? 0.00;
                        if (!string.IsNullOrEmpty(gstr9.FilingPeriod) && Convert.ToInt32(gstr9.FilingPeriod.Substring(2, (4))) >= 2025)
                        {
                            t9.OtherTotalTaxPaid = jGSTR9.table9.other?.total_tax_paid ?? 0.00;
                            t9.OtherDifference = jGSTR9.table9.other?.diff_tax_paid ?? 0.00;
                        }
                    }
                    // Table 9 ends with one row that holds every head.
                    gstr9.Table9_DetailsOfTaxPaid.Add(t9);
                }
                if (jGSTR9.table10 != null)
                {
                    // Table 10 is one row holding amendments, ITC reversal or availment, and the
                    // resulting turnover.
                    gstr9.Table10_PrevYearTranDeclaredInCurrentFY = new ObservableCollection<Gstr9.Table10PrevYearTranDeclaredInCurrentFY>();
                    Gstr9.Table10PrevYearTranDeclaredInCurrentFY t10 = new Gstr9.Table10PrevYearTranDeclaredInCurrentFY();
                    t10.Gstr9Id = gstr9.Gstr9Id;
                    t10.ActionFlag = jGSTR9?.table10?.flag ?? "";
                    t10.CheckSum = jGSTR9?.table10?.chksum ?? "";
                    // dbn_amd and cdn_amd are handled separately. A credit note amendment is not
                    // subtracted from a debit note amendment here.
                    if (jGSTR9.table10.dbn_amd != null)
                    {
                        t10.DebitNoteAmendmentTaxableValue = jGSTR9.table10.dbn_amd?.txval ?? 0.00;
                        t10.DebitNoteAmendmentCgst = jGSTR9.table10.dbn_amd?.camt ?? 0.00;
                        t10.DebitNoteAmendmentSgst = jGSTR9.table10.dbn_amd?.samt ?? 0.00;
                        t10.DebitNoteAmendmentIgst = jGSTR9.table10.dbn_amd?.iamt ?? 0.00;
                        t10.DebitNoteAmendmentCess = jGSTR9.table10.dbn_amd?.csamt ?? 0.00;
                    }
                    if (jGSTR9.table10.cdn_amd != null)
                    {
                        t10.CreditNoteAmendmentTaxableValue = jGSTR9.table10.cdn_amd?.txval ?? 0.00;
                        t10.CreditNoteAmendmentCgst = jGSTR9.table10.cdn_amd?.camt ?? 0.00;
                        t10.CreditNoteAmendmentSgst = jGSTR9.table10.cdn_amd?.samt ?? 0.00;
                        t10.CreditNoteAmendmentIgst = jGSTR9.table10.cdn_amd?.iamt ?? 0.00;
                        t10.CreditNoteAmendmentCess = jGSTR9.table10.cdn_amd?.csamt ?? 0.00;
                    }
                    // itc_rvsl and itc_availd carry only the four tax heads, with no taxable
                    // value.
                    if (jGSTR9.table10.itc_rvsl != null)
                    {
                        t10.ItcReversalCgst = jGSTR9.table10.itc_rvsl?.camt ?? 0.00;
                        t10.ItcReversalSgst = jGSTR9.table10.itc_rvsl?.samt ?? 0.00;
                        t10.ItcReversalIgst = jGSTR9.table10.itc_rvsl?.iamt ?? 0.00;
                        t10.ItcReversalCess = jGSTR9.table10.itc_rvsl?.csamt ?? 0.00;
                    }
                    if (jGSTR9.table10.itc_availd != null)
                    {
                        t10.ItcAvailedCgst = jGSTR9.table10.itc_availd?.camt ?? 0.00;
                        t10.ItcAvailedSgst = jGSTR9.table10.itc_availd?.samt ?? 0.00;
                        t10.ItcAvailedIgst = jGSTR9.table10.itc_availd?.iamt ?? 0.00;
                        t10.ItcAvailedCess = jGSTR9.table10.itc_availd?.csamt ?? 0.00;
                    }
                    // total_turnover is copied as sent and is not derived from the amendment rows
                    // above.
                    if (jGSTR9.table10.total_turnover != null)
                    {
                        t10.TotalTurnoverTaxableValue = jGSTR9.table10.total_turnover?.txval ?? 0.00;
                        t10.TotalTurnoverCgst = jGSTR9.table10.total_turnover?.camt ?? 0.00;
                        t10.TotalTurnoverSgst = jGSTR9.table10.total_turnover?.samt ?? 0.00;
                        t10.TotalTurnoverIgst = jGSTR9.table10.total_turnover?.iamt ?? 0.00;
                        t10.TotalTurnoverCess = jGSTR9.table10.total_turnover?.csamt ?? 0.00;
                    }
                    // Table 10 ends with one row.
                    gstr9.Table10_PrevYearTranDeclaredInCurrentFY.Add(t10);
                }
                if (jGSTR9.table14 != null)
                {
                    // Table 14 records payable against paid per head plus interest. It uses
                    // txpaid, not the cash and ITC split used in table 9.
                    gstr9.Table14_DifferentialTaxPaid = new ObservableCollection<Gstr9.Table14DifferentialTaxPaid>();
                    Gstr9.Table14DifferentialTaxPaid t14 = new Gstr9.Table14DifferentialTaxPaid();
                    t14.Gstr9Id = gstr9.Gstr9Id;
                    t14.ActionFlag = jGSTR9?.table14?.flag ?? "";
                    t14.CheckSum = jGSTR9?.table14?.chksum ?? "";
                    // Each head reads txpyble and txpaid. No block in table 14 is gated by the
                    // filing period.
                    if (jGSTR9.table14.iamt != null)
                    {
                        t14.IgstTaxPayable = jGSTR9.table14.iamt?.txpyble ?? 0.00;
                        t14.IgstTaxPaid = jGSTR9.table14.iamt?.txpaid ?? 0.00;
                    }
                    if (jGSTR9.table14.camt != null)
                    {
                        t14.CgstTaxPayable = jGSTR9.table14.camt?.txpyble ?? 0.00;
                        t14.CgstTaxPaid = jGSTR9.table14.camt?.txpaid ?? 0.00;
                    }
                    if (jGSTR9.table14.samt != null)
                    {
                        t14.SgstTaxPayable = jGSTR9.table14.samt?.txpyble ?? 0.00;
                        t14.SgstTaxPaid = jGSTR9.table14.samt?.txpaid ?? 0.00;
                    }
                    if (jGSTR9.table14.csamt != null)
                    {
                        t14.CessTaxPayable = jGSTR9.table14.csamt?.txpyble ?? 0.00;
                        t14.CessTaxPaid = jGSTR9.table14.csamt?.txpaid ?? 0.00;
                    }
                    // Interest uses the same two fields and fills InterestPayable and
                    // InterestPaid.
                    if (jGSTR9.table14.intr != null)
                    {
                        t14.InterestPayable = jGSTR9.table14.intr?.txpyble ?? 0.00;
                        t14.InterestPaid = jGSTR9.table14.intr?.txpaid ?? 0.00;
                    }
                    // Table 14 ends with one row.
                    gstr9.Table14_DifferentialTaxPaid.Add(t14);
                }
                // Table 15 puts four refund rows and three demand rows into a single row object.
                if (jGSTR9.table15 != null)
                {
                    gstr9.Table15_OtherInfoDemandsAndRefunds = new ObservableCollection<Gstr9.Table15OtherInfoDemandsAndRefunds>();
                    Gstr9.Table15OtherInfoDemandsAndRefunds t15 = new Gstr9.Table15OtherInfoDemandsAndRefunds();
                    t15.Gstr9Id = gstr9.Gstr9Id;
                    t15.ActionFlag = jGSTR9?.table15?.flag ?? "";
                    t15.CheckSum = jGSTR9?.table15?.chksum ?? "";
                    // The refund rows carry only the four tax heads.
                    if (jGSTR9.table15.rfd_clmd != null)
                    {
                        t15.RefundClaimedCgst = jGSTR9.table15.rfd_clmd?.camt ?? 0.00;
                        t15.RefundClaimedSgst = jGSTR9.table15.rfd_clmd?.samt ?? 0.00;
                        t15.RefundClaimedIgst = jGSTR9.table15.rfd_clmd?.iamt ?? 0.00;
                        t15.RefundClaimedCess = jGSTR9.table15.rfd_clmd?.csamt ?? 0.00;
                    }
                    if (jGSTR9.table15.rfd_sanc != null)
                    {
                        t15.RefundSanctionedCgst = jGSTR9.table15.rfd_sanc?.camt ?? 0.00;
                        t15.RefundSanctionedSgst = jGSTR9.table15.rfd_sanc?.samt ?? 0.00;
                        t15.RefundSanctionedIgst = jGSTR9.table15.rfd_sanc?.iamt ?? 0.00;
                        t15.RefundSanctionedCess = jGSTR9.table15.rfd_sanc?.csamt ?? 0.00;
                    }
                    if (jGSTR9.table15.rfd_rejt != null)
                    {
                        t15.RefundRejectedCgst = jGSTR9.table15.rfd_rejt?.camt ?? 0.00;
                        t15.RefundRejectedSgst = jGSTR9.table15.rfd_rejt?.samt ?? 0.00;
                        t15.RefundRejectedIgst = jGSTR9.table15.rfd_rejt?.iamt ?? 0.00;
                        t15.RefundRejectedCess = jGSTR9.table15.rfd_rejt?.csamt ?? 0.00;
                    }
                    if (jGSTR9.table15.rfd_pend != null)
                    {
                        t15.RefundPendingCgst = jGSTR9.table15.rfd_pend?.camt ?? 0.00;
                        t15.RefundPendingSgst = jGSTR9.table15.rfd_pend?.samt ?? 0.00;
                        t15.RefundPendingIgst = jGSTR9.table15.rfd_pend?.iamt ?? 0.00;
                        t15.RefundPendingCess = jGSTR9.table15.rfd_pend?.csamt ?? 0.00;
                    }
                    // Demand, paid and pending rows add interest, penalty and late fee columns to
                    // the four tax heads.
                    if (jGSTR9.table15.tax_dmnd != null)
                    {
                        t15.TaxDemandCgst = jGSTR9.table15.tax_dmnd?.camt ?? 0.00;
                        t15.TaxDemandSgst = jGSTR9.table15.tax_dmnd?.samt ?? 0.00;
                        t15.TaxDemandIgst = jGSTR9.table15.tax_dmnd?.iamt ?? 0.00;
                        t15.TaxDemandCess = jGSTR9.table15.tax_dmnd?.csamt ?? 0.00;
                        t15.TaxDemandInterest = jGSTR9.table15.tax_dmnd?.intr ?? 0.00;
                        t15.TaxDemandPenalty = jGSTR9.table15.tax_dmnd?.pen ?? 0.00;
                        t15.TaxDemandLateFee = jGSTR9.table15.tax_dmnd?.fee ?? 0.00;
                    }
                    // This tax_paid belongs to table 15, separate from the top-level tax_paid read
                    // at the end of this method. It fills the TaxDemandPaid columns.
                    if (jGSTR9.table15.tax_paid != null)
                    {
                        t15.TaxDemandPaidCgst = jGSTR9.table15.tax_paid?.camt ?? 0.00;
                        t15.TaxDemandPaidSgst = jGSTR9.table15.tax_paid?.samt ?? 0.00;
                        t15.TaxDemandPaidIgst = jGSTR9.table15.tax_paid?.iamt ?? 0.00;
                        t15.TaxDemandPaidCess = jGSTR9.table15.tax_paid?.csamt ?? 0.00;
                        t15.TaxDemandPaidInterest = jGSTR9.table15.tax_paid?.intr ?? 0.00;
                        t15.TaxDemandPaidPenalty = jGSTR9.table15.tax_paid?.pen ?? 0.00;
                        t15.TaxDemandPaidLateFee = jGSTR9.table15.tax_paid?.fee ?? 0.00;
                    }
                    // dmnd_pend fills the TaxDemandPending columns and is copied, not computed as
                    // demand minus paid.
                    if (jGSTR9.table15.dmnd_pend != null)
                    {
                        t15.TaxDemandPendingCgst = jGSTR9.table15.dmnd_pend?.camt ?? 0.00;
                        t15.TaxDemandPendingSgst = jGSTR9.table15.dmnd_pend?.samt ?? 0.00;
                        t15.TaxDemandPendingIgst = jGSTR9.table15.dmnd_pend?.iamt ?? 0.00;
                        t15.TaxDemandPendingCess = jGSTR9.table15.dmnd_pend?.csamt ?? 0.00;
                        t15.TaxDemandPendingInterest = jGSTR9.table15.dmnd_pend?.intr ?? 0.00;
                        t15.TaxDemandPendingPenalty = jGSTR9.table15.dmnd_pend?.pen ?? 0.00;
                        t15.TaxDemandPendingLateFee = jGSTR9.table15.dmnd_pend?.fee ?? 0.00;
                    }
                    // Table 15 ends with one row.
                    gstr9.Table15_OtherInfoDemandsAndRefunds.Add(t15);
                }
                // Table 16 has three sub-sections in one row.
                if (jGSTR9.table16 != null)
                {
                    gstr9.Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc = new ObservableCollection<Gstr9.Table16SuppRecFromCompositionTaxPayerDeemedSupplyEtc>();
                    Gstr9.Table16SuppRecFromCompositionTaxPayerDeemedSupplyEtc t16 = new Gstr9.Table16SuppRecFromCompositionTaxPayerDeemedSupplyEtc();
                    t16.Gstr9Id = gstr9.Gstr9Id;
                    t16.ActionFlag = jGSTR9?.table16?.flag ?? "";
                    t16.CheckSum = jGSTR9?.table16?.chksum ?? "";
                    // Composition supplies carry only a taxable value.
                    if (jGSTR9.table16.comp_supp != null)
                    {
                        t16.CompositionSupplyTaxableValue = jGSTR9.table16.comp_supp?.txval ?? 0.00;
                    }
                    // deemed_supp and not_returned use the full five-column pattern, unlike
                    // comp_supp above.
                    if (jGSTR9.table16.deemed_supp != null)
                    {
                        t16.DeemedSupplyTaxableValue = jGSTR9.table16.deemed_supp?.txval ?? 0.00;
                        t16.DeemedSupplyCgst = jGSTR9.table16.deemed_supp?.camt ?? 0.00;
                        t16.DeemedSupplySgst = jGSTR9.table16.deemed_supp?.samt ?? 0.00;
                        t16.DeemedSupplyIgst = jGSTR9.table16.deemed_supp?.iamt ?? 0.00;
                        t16.DeemedSupplyCess = jGSTR9.table16.deemed_supp?.csamt ?? 0.00;
                    }
                    if (jGSTR9.table16.not_returned != null)
                    {
                        t16.GoodsSentNotReturnedTaxableValue = jGSTR9.table16.not_returned?.txval ?? 0.00;
                        t16.GoodsSentNotReturnedCgst = jGSTR9.table16.not_returned?.camt ?? 0.00;
                        t16.GoodsSentNotReturnedSgst = jGSTR9.table16.not_returned?.samt ?? 0.00;
                        t16.GoodsSentNotReturnedIgst = jGSTR9.table16.not_returned?.iamt ?? 0.00;
                        t16.GoodsSentNotReturnedCess = jGSTR9.table16.not_returned?.csamt ?? 0.00;
                    }
                    // Table 16 ends with one row.
                    gstr9.Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc.Add(t16);
                }
                // An items list is required as well as the section. A table 17 with null items
                // leaves the previous collection in place, while an empty items list clears it.
                if (jGSTR9.table17 != null && jGSTR9.table17.items != null)
                {
                    // Unlike the single-row tables, this collection gets one row per item, in item
                    // order.
                    gstr9.Table17_HsnOutSupplySummary = new ObservableCollection<Gstr9.Table17HsnOutSupplySummary>();
                    // Items are read with table?., so a null item still adds a row, with empty
                    // strings for the text fields and 0.00 for the amounts.
                    foreach (var table in jGSTR9.table17.items)
                    {
                        Gstr9.Table17HsnOutSupplySummary t17 = new Gstr9.Table17HsnOutSupplySummary();
                        t17.Gstr9Id = gstr9.Gstr9Id;
                        // Flag and checksum belong to the whole table 17 section. They are
                        // repeated on every item row, so each row carries the section values.
                        t17.ActionFlag = jGSTR9.table17?.flag ?? "";
                        t17.CheckSum = jGSTR9.table17?.chksum ?? "";
                        // hsn_sc is kept as text, so an HSN code with leading zeros keeps them.
                        t17.HsnSac = table?.hsn_sc ?? "";
                        t17.Description = table?.desc ?? "";
                        // isconcesstional is copied as text and is not interpreted here.
                        t17.IsConcesstional = table?.isconcesstional ?? "";
                        t17.IsInvalidHsnSc = table?.isInvalidHsnSc ?? "";
                        // The flag is compared with exactly "Y" and is case-sensitive. A flagged
                        // row is still added, carrying the error text, so invalid HSN rows remain
                        // visible in the summary instead of being dropped.
                        if (t17.IsInvalidHsnSc == "Y")
                        {
                            // ErrorCode and ErrorMessage are written only for flagged rows. An
                            // unflagged row leaves both at the model default. Lowercase "y" does
                            // not count as flagged.
                            t17.ErrorCode = "Invalid HSN";
                            t17.ErrorMessage = "Invalid HSN.";
                        }

                        // uqc is copied as is. Nothing ties it to the Quantity value.
                        t17.UnitOfMeasure = table?.uqc ?? "";
                        // qty, txval and rt fall back to 0.00, so an item with no rate shows Rate
                        // 0.00, not a blank.
                        t17.Quantity = table?.qty ?? 0.00;
                        t17.TaxableValue = table?.txval ?? 0.00;
                        t17.Rate = table?.rt ?? 0.00;
                        t17.Igst = table?.iamt ?? 0.00;
                        t17.Cgst = table?.camt ?? 0.00;
                        t17.Sgst = table?.samt ?? 0.00;
                        t17.Cess = table?.csamt ?? 0.00;
                        gstr9.Table17_HsnOutSupplySummary.Add(t17);
                    }
                }
                // The same rule applies as for table 17. A section with null items does not reset
                // the collection.
                if (jGSTR9.table18 != null && jGSTR9.table18.items != null)
                {
                    // As with table 17, there is one row per item, in item order, and an empty
                    // items list gives an empty collection.
                    gstr9.Table18_HsnInSupplySummary = new ObservableCollection<Gstr9.Table18HsnInSupplySummary>();
                    // Items are again read with table?., so a null item becomes a row of empty
                    // strings and zeros.
                    foreach (var table in jGSTR9.table18.items)
                    {
                        Gstr9.Table18HsnInSupplySummary t18 = new Gstr9.Table18HsnInSupplySummary();
                        t18.Gstr9Id = gstr9.Gstr9Id;
                        t18.ActionFlag = jGSTR9.table18?.flag ?? "";
                        t18.CheckSum = jGSTR9.table18?.chksum ?? "";
                        t18.HsnSac = table?.hsn_sc ?? "";
                        t18.Description = table?.desc ?? "";
                        // Unlike table 17, inward HSN rows read no invalid-HSN flag, and they
                        // never set error fields.
                        t18.IsConcesstional = table?.isconcesstional ?? "";
                        // From here on, the inward rows take the same unit, quantity, value, rate
                        // and tax fields as the outward rows of table 17.
                        t18.UnitOfMeasure = table?.uqc ?? "";
                        t18.Quantity = table?.qty ?? 0.00;
                        t18.TaxableValue = table?.txval ?? 0.00;
                        t18.Rate = table?.rt ?? 0.00;
                        t18.Igst = table?.iamt ?? 0.00;
                        t18.Cgst = table?.camt ?? 0.00;
                        t18.Sgst = table?.samt ?? 0.00;
                        t18.Cess = table?.csamt ?? 0.00;
                        gstr9.Table18_HsnInSupplySummary.Add(t18);
                    }
                }
                // There is one output row per liability entry, in JSON order, and only CGST and
                // SGST columns are read. An empty list still replaces the collection with an empty
                // one.
                if (jGSTR9.tax_pay != null)
                {
                    gstr9.TaxPayableAndOffsetLiabilityDetails = new ObservableCollection<Gstr9.TaxPayableAndOffsetLiability>();

                    // liab_id and trancd are read straight from taxPay, so every entry must be
                    // non-null. The amount reads use taxPay?., and a null cgst or sgst sub-object
                    // gives 0.00 for all six of its columns.
                    foreach (var taxPay in jGSTR9.tax_pay)
                    {
                        Gstr9.TaxPayableAndOffsetLiability tpol = new Gstr9.TaxPayableAndOffsetLiability();
                        tpol.Gstr9Id = gstr9.Gstr9Id;
                        // liab_id and trancd are copied without defaults, so null stays null.
                        tpol.LiabilityId = taxPay.liab_id;
                        tpol.TransactionCode = taxPay.trancd;
                        // The invariant culture keeps the parse independent of the machine's
                        // regional settings. The explicit format keeps day-first order.
                        string trandate = taxPay.trandate;
                        DateTime tranDateValue;
                        // Liability dates arrive as dd-MM-yyyy with hyphens, for example
                        // "05-04-2024". A missing date, or one that does not parse, leaves
                        // TransactionDate at its default and does not throw.
                        if (!string.IsNullOrEmpty(trandate) && DateTime.TryParseExact(trandate, "dd-MM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out tranDateValue))
                        {
                            // For "05-04-2024", this stores 5 April 2024, day first.
                            tpol.TransactionDate = tranDateValue;
                        }
                        tpol.CgstTaxPayable = taxPay?.cgst?.tx ?? 0.00;
                        // Only payable amounts come from the liability list. Every paid column in
                        // the row is set to 0.00 here, and paid amounts arrive separately in the
                        // cash-payment summary.
                        tpol.CgstTaxPaid = 0.00;
                        tpol.CgstInterestPayable = taxPay?.cgst?.intr ?? 0.00;
                        tpol.CgstIntrestPaid = 0.00;
                        tpol.CgstPenaltyPayable = taxPay?.cgst?.pen ?? 0.00;
                        tpol.CgstPenaltyPaid = 0.00;
                        tpol.CgstFeesPayable = taxPay?.cgst?.fee ?? 0.00;
                        tpol.CgstFeesPaid = 0.00;
                        tpol.CgstOtherPayable = taxPay?.cgst?.oth ?? 0.00;
                        tpol.CgstOtherPaid = 0.00;
                        // CgstTotalPayable is the tot value from the JSON. It is not the sum of
                        // tx, intr, pen, fee and oth.
                        tpol.CgstTotalPayable = taxPay?.cgst?.tot ?? 0.00;
                        tpol.CgstTotalPaid = 0.00;

                        // The SGST block mirrors the CGST block field for field and reads from the
                        // sgst sub-object.
                        tpol.SgstTaxPayable = taxPay?.sgst?.tx ?? 0.00;
                        tpol.SgstTaxPaid = 0.00;
                        tpol.SgstInterestPayable = taxPay?.sgst?.intr ?? 0.00;
                        tpol.SgstInterestPaid = 0.00;
                        tpol.SgstPenaltyPayable = taxPay?.sgst?.pen ?? 0.00;
                        tpol.SgstPenaltyPaid = 0.00;
                        tpol.SgstFeesPayable = taxPay?.sgst?.fee ?? 0.00;
                        tpol.SgstFeesPaid = 0.00;
                        tpol.SgstOtherPayable = taxPay?.sgst?.oth ?? 0.00;
                        tpol.SgstOtherPaid = 0.00;
                        tpol.SgstTotalPayable = taxPay?.sgst?.tot ?? 0.00;
                        tpol.SgstTotalPaid = 0.00;
                        // Rows are added in the same order as the JSON list.
                        gstr9.TaxPayableAndOffsetLiabilityDetails.Add(tpol);
                    }
                }

                // Rows are built only when pd_by_cash is present. A tax_paid object without that
                // list leaves the summary untouched.
                if (jGSTR9.tax_paid != null && jGSTR9.tax_paid.pd_by_cash != null)
                {
                    // The summary is a separate collection from the liability details. The two are
                    // linked only through matching LiabilityId values, and no matching is done
                    // here.
                    gstr9.TaxPaidAndOffsetSummary = new ObservableCollection<Gstr9.TaxPaidOffsetSummary>();
                    // debit_id, liab_id and trancd are read straight from taxPaid, so every entry
                    // must be non-null.
                    foreach (var taxPaid in jGSTR9.tax_paid.pd_by_cash)
                    {
                        Gstr9.TaxPaidOffsetSummary tpos = new Gstr9.TaxPaidOffsetSummary();
                        tpos.Gstr9Id = gstr9.Gstr9Id;
                        // debit_id and liab_id are copied as is. liab_id is the value that also
                        // appears on liability rows.
                        tpos.DebitId = taxPaid.debit_id;
                        tpos.LiabilityId = taxPaid.liab_id;
                        tpos.TransactionCode = taxPaid.trancd;
                        string trandate = taxPaid.trandate;
                        DateTime tranDateValue;
                        // Cash-payment dates use slashes, dd/MM/yyyy, for example "05/04/2024",
                        // unlike the hyphenated liability dates. A hyphenated date here fails the
                        // parse and leaves TransactionDate at its default.
                        if (!string.IsNullOrEmpty(trandate) && DateTime.TryParseExact(trandate, "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out tranDateValue))
                        {
                            // For "05/04/2024", this stores 5 April 2024. A date such as
                            // "05-04-2024" fails this parse.
                            tpos.TransactionDate = tranDateValue;
                        }

                        // Here the paid amounts come from sub-objects named camt and samt, while
                        // the liability list uses cgst and sgst. Each holds tx, intr, pen, fee,
                        // oth and tot.
                        tpos.CgstTaxPaid = taxPaid?.camt?.tx ?? 0.00;
                        tpos.CgstInterestPaid = taxPaid?.camt?.intr ?? 0.00;
                        tpos.CgstPenaltyPaid = taxPaid?.camt?.pen ?? 0.00;
                        tpos.CgstFeesPaid = taxPaid?.camt?.fee ?? 0.00;
                        tpos.CgstOtherPaid = taxPaid?.camt?.oth ?? 0.00;
                        // CgstTotalPaid is the tot value from the JSON, not a sum of the five
                        // parts above it.
                        tpos.CgstTotalPaid = taxPaid?.camt?.tot ?? 0.00;

                        // The SGST paid columns mirror the CGST ones. A null samt sub-object gives
                        // 0.00 in all six.
                        tpos.SgstTaxPaid = taxPaid?.samt?.tx ?? 0.00;
                        tpos.SgstInterestPaid = taxPaid?.samt?.intr ?? 0.00;
                        tpos.SgstPenaltyPaid = taxPaid?.samt?.pen ?? 0.00;
                        tpos.SgstFeesPaid = taxPaid?.samt?.fee ?? 0.00;
                        tpos.SgstOtherPaid = taxPaid?.samt?.oth ?? 0.00;
                        tpos.SgstTotalPaid = taxPaid?.samt?.tot ?? 0.00;
                        // Rows keep JSON order, one per pd_by_cash entry, and an empty list gives
                        // an empty summary.
                        gstr9.TaxPaidAndOffsetSummary.Add(tpos);
                    }
                }
            }

        }
    }
}
