/*
 * Copies a GSTR-3B return parsed from JSON (GSTR3BJson) into the GSTR3B model, one area per static
 * method. ExtractOutSupFromJSon fills scalar fields for outward and inward supplies, e-commerce
 * supplies, input tax credit, exempt inward supplies, interest and late fee.
 * ExtractInterUnregisteredDetailFromJSon turns three inter-state supply lists into one list of
 * rows. ExtractFormLiabilityFromJSon builds offset-liability rows from the tax payment section and
 * stamps each with gstr3b.FilingPeriod, so that period should be set first. The methods share no
 * state besides the target model, so they can run in any order; missing JSON sections are mostly
 * passed over through null-conditional access.
 */
using System;
using System.Collections.ObjectModel;
using EvviTo.API;
using EvviTo.JsonModels;
using static EvviTo.JsonModels.GSTR3BJson;

namespace EvviTo.Core
{
    public partial class GSTR3BTools
    {
        /// <summary>
        /// Each assignment reads a fixed JSON path; if any level of the path is missing, the
        /// null-conditional chain yields null and that null is stored, clearing whatever the field
        /// held before. jGSTR3b itself is dereferenced directly here and must not be null.
        /// </summary>
        public static void ExtractOutSupFromJSon(GSTR3BJson jGSTR3b, GSTR3B gstr3b)
        {
            gstr3b.OutTaxableValue = jGSTR3b.sup_details?.osup_det?.txval;
            gstr3b.OutCGSTAmt = jGSTR3b.sup_details?.osup_det?.camt;
            gstr3b.OutSGSTAmt = jGSTR3b.sup_details?.osup_det?.samt;
            gstr3b.OutIGSTAmt = jGSTR3b.sup_details?.osup_det?.iamt;
            gstr3b.OutInvCessAmt = jGSTR3b.sup_details?.osup_det?.csamt;
            // isup_rev feeds the In* fields, so inward reverse-charge amounts sit beside the
            // outward ones in the same model.
            gstr3b.InTaxableValue = jGSTR3b.sup_details?.isup_rev?.txval;
            gstr3b.InCGSTAmt = jGSTR3b.sup_details?.isup_rev?.camt;
            gstr3b.InSGSTAmt = jGSTR3b.sup_details?.isup_rev?.samt;
            gstr3b.InIGSTAmt = jGSTR3b.sup_details?.isup_rev?.iamt;
            gstr3b.InInvCessAmt = jGSTR3b.sup_details?.isup_rev?.csamt;
            // Zero-rated supplies carry only taxable value, IGST and cess; nil/exempt and non-GST
            // supplies carry only a taxable value, so no other tax fields are set for them.
            gstr3b.ZeroTaxableValue = jGSTR3b.sup_details?.osup_zero?.txval;
            gstr3b.ZeroIGSTAmt = jGSTR3b.sup_details?.osup_zero?.iamt;
            gstr3b.ZeroInvCessAmt = jGSTR3b.sup_details?.osup_zero?.csamt;
            gstr3b.NilTaxableValue = jGSTR3b.sup_details?.osup_nil_exmp?.txval;
            gstr3b.NonGstOutTaxableValue = jGSTR3b.sup_details?.osup_nongst?.txval;

            // Unlike the section above, the e-commerce fields fall back to 0 through ?? when a
            // level is missing; for example, an absent eco_dtls gives EcomSuppliesTaxableValue = 0
            // rather than null.
            gstr3b.EcomSuppliesTaxableValue = jGSTR3b?.eco_dtls?.eco_sup?.txval ?? 0;
            gstr3b.EcomSuppliesIgstAmt = jGSTR3b?.eco_dtls?.eco_sup?.iamt ?? 0;
            gstr3b.EcomSuppliesCgstAmt = jGSTR3b?.eco_dtls?.eco_sup?.camt ?? 0;
            gstr3b.EcomSuppliesSgstAmt = jGSTR3b?.eco_dtls?.eco_sup?.samt ?? 0;
            gstr3b.EcomSuppliesCessAmt = jGSTR3b?.eco_dtls?.eco_sup?.csamt ?? 0;
            gstr3b.EcomSuppliesMadeByRegPersonTaxableValue = jGSTR3b?.eco_dtls?.eco_reg_sup?.txval ?? 0;

            // Comparing a null Count with 0 gives false, so a missing itc_elg or itc_avl skips the
            // loop and leaves the ITC fields untouched rather than resetting them.
            if (jGSTR3b.itc_elg?.itc_avl?.Count > 0)
            {
                // Entries are matched by their ty code; a code not listed below is ignored, and if
                // two entries share a code, the later one overwrites the earlier one.
                foreach (var item in jGSTR3b.itc_elg.itc_avl)
                {
                    if (item.ty == "IMPG")
                    {
                        gstr3b.IMPGIGSTAmt = item.iamt;
                        gstr3b.IMPGCGSTAmt = item.camt;
                        gstr3b.IMPGIGSTAmt = item.iamt;
                        gstr3b.IMPGSGSTAmt = item.samt;
                        gstr3b.IMPGInvCessAmt = item.csamt;
                    }
                    if (item.ty == "IMPS")
                    {
                        gstr3b.IMPSCGSTAmt = item.camt;
                        gstr3b.IMPSIGSTAmt = item.iamt;
                        gstr3b.IMPSSGSTAmt = item.samt;
                        gstr3b.IMPSInvCessAmt = item.csamt;
                    }
                    if (item.ty == "ISRC")
                    {
                        gstr3b.ISRCCGSTAmt = item.camt;
                        gstr3b.ISRCIGSTAmt = item.iamt;
                        gstr3b.ISRCSGSTAmt = item.samt;
                        gstr3b.ISRCInvCessAmt = item.csamt;
                    }
                    if (item.ty == "ISD")
                    {
                        gstr3b.ISDCGSTAmt = item.camt;
                        gstr3b.ISDIGSTAmt = item.iamt;
                        gstr3b.ISDSGSTAmt = item.samt;
                        gstr3b.ISDInvCessAmt = item.csamt;
                    }
                    if (item.ty == "OTH")
                    {
                        gstr3b.OtherCGSTAmt = item.camt;
                        gstr3b.OtherIGSTAmt = item.iamt;
                        gstr3b.OtherSGSTAmt = item.samt;
                        gstr3b.OtherInvCessAmt = item.csamt;
                    }
                }
            }
            // Reversed ITC uses the same pattern with only the RUL and OTH codes, writing to the
            // Rule* and OtherRev* fields.
            if (jGSTR3b.itc_elg?.itc_rev?.Count > 0)
            {
                foreach (var item in jGSTR3b.itc_elg.itc_rev)
                {
                    if (item.ty == "RUL")
                    {
                        gstr3b.RuleCGSTAmt = item.camt;
                        gstr3b.RuleIGSTAmt = item.iamt;
                        gstr3b.RuleSGSTAmt = item.samt;
                        gstr3b.RuleInvCessAmt = item.csamt;
                    }
                    if (item.ty == "OTH")
                    {
                        gstr3b.OtherRevCGSTAmt = item.camt;
                        gstr3b.OtherRevIGSTAmt = item.iamt;
                        gstr3b.OtherRevSGSTAmt = item.samt;
                        gstr3b.OtherRevInvCessAmt = item.csamt;
                    }
                }
            }
            // Net ITC is copied straight from the JSON and not recomputed from the available and
            // reversed amounts above.
            gstr3b.NetCGSTAmt = jGSTR3b.itc_elg?.itc_net?.camt;
            gstr3b.NetIGSTAmt = jGSTR3b.itc_elg?.itc_net?.iamt;
            gstr3b.NetSGSTAmt = jGSTR3b.itc_elg?.itc_net?.samt;
            gstr3b.NetInvCessAmt = jGSTR3b.itc_elg?.itc_net?.csamt;
            // Ineligible ITC reuses the RUL and OTH codes but writes to separate Inelgibile* and
            // InelgOth* fields, so these values never mix with the reversal figures.
            if (jGSTR3b.itc_elg?.itc_inelg?.Count > 0)
            {
                foreach (var item in jGSTR3b.itc_elg.itc_inelg)
                {
                    if (item.ty == "RUL")
                    {
                        gstr3b.InelgibileCGSTAmt = item.camt;
                        gstr3b.InelgibileIGSTAmt = item.iamt;
                        gstr3b.InelgibileSGSTAmt = item.samt;
                        gstr3b.InelgibileInvCessAmt = item.csamt;
                    }
                    if (item.ty == "OTH")
                    {
                        gstr3b.InelgOthCGSTAmt = item.camt;
                        gstr3b.InelgOthIGSTAmt = item.iamt;
                        gstr3b.InelgOthSGSTAmt = item.samt;
                        gstr3b.InelgOthInvCessAmt = item.csamt;
                    }
                }
            }
            // Each inward entry gives an inter-state and an intra-state value; GST entries and
            // NONGST entries go to separate field pairs.
            if (jGSTR3b.inward_sup?.isup_details?.Count > 0)
            {
                foreach (var item in jGSTR3b.inward_sup.isup_details)
                {
                    if (item.ty == "GST")
                    {
                        gstr3b.GSTInter = item.inter;
                        gstr3b.GSTIntra = item.intra;
                    }
                    if (item.ty == "NONGST")
                    {
                        gstr3b.NonGSTInter = item.inter;
                        gstr3b.NonGSTIntra = item.intra;
                    }
                }
            }

            // Interest is copied for all four heads, while the late fee is copied only for CGST
            // and SGST.
            gstr3b.InterestIGSTAmt = jGSTR3b.intr_ltfee?.intr_details?.iamt;
            gstr3b.InterestCGSTAmt = jGSTR3b.intr_ltfee?.intr_details?.camt;
            gstr3b.InterestSGSTAmt = jGSTR3b.intr_ltfee?.intr_details?.samt;
            gstr3b.InterestInvCessAmt = jGSTR3b.intr_ltfee?.intr_details?.csamt;
            gstr3b.LateCGSTAmt = jGSTR3b.intr_ltfee?.ltfee_details?.camt;
            gstr3b.LatetSGSTAmt = jGSTR3b.intr_ltfee?.ltfee_details?.samt;
        }

        /// <summary>
        /// Always replaces gstr3b.InterUnregisteredDetails with a new collection, even when
        /// inter_sup is missing, so a prior list is lost and an empty one takes its place. Rows
        /// keep list order: unreg_details first as "UR", then uin_details as "P", then comp_details
        /// as "COM". For example, two unregistered entries and one UIN entry give the rows UR, UR,
        /// P. Each row carries only taxable value, place of supply and IGST.
        /// </summary>
        public static void ExtractInterUnregisteredDetailFromJSon(GSTR3BJson jGSTR3b, GSTR3B gstr3b)
        {
            ObservableCollection<GSTR3B.InterUnregisteredDetail> InterUnregisteredDetails = new ObservableCollection<GSTR3B.InterUnregisteredDetail>();
            if (jGSTR3b.inter_sup?.unreg_details?.Count > 0)
            {
                foreach (var item in jGSTR3b.inter_sup.unreg_details)
                {
                    GSTR3B.InterUnregisteredDetail _IUnR = new GSTR3B.InterUnregisteredDetail();
                    _IUnR.Type = "UR";
                    _IUnR.TaxableValue = item.txval;
                    _IUnR.POS = item.pos;
                    _IUnR.IGSTAmt = item.iamt;
                    InterUnregisteredDetails.Add(_IUnR);
                }
            }
            if (jGSTR3b.inter_sup?.uin_details?.Count > 0)
            {
                foreach (var item in jGSTR3b.inter_sup.uin_details)
                {
                    GSTR3B.InterUnregisteredDetail _IUnR = new GSTR3B.InterUnregisteredDetail();
                    _IUnR.Type = "P";
                    _IUnR.TaxableValue = item.txval;
                    _IUnR.POS = item.pos;
                    _IUnR.IGSTAmt = item.iamt;
                    InterUnregisteredDetails.Add(_IUnR);
                }
            }
            if (jGSTR3b.inter_sup?.comp_details?.Count > 0)
            {
                foreach (var item in jGSTR3b.inter_sup.comp_details)
                {
                    GSTR3B.InterUnregisteredDetail _IUnR = new GSTR3B.InterUnregisteredDetail();
                    _IUnR.Type = "COM";
                    _IUnR.TaxableValue = item.txval;
                    _IUnR.POS = item.pos;
                    _IUnR.IGSTAmt = item.iamt;
                    InterUnregisteredDetails.Add(_IUnR);
                }
            }
            gstr3b.InterUnregisteredDetails = InterUnregisteredDetails;
        }

        public static void ExtractFormLiabilityFromJSon(GSTR3BJson jGSTR3b, GSTR3B gstr3b)
        {
            // When tx_pmt is absent, OffsetLiability is left as it was; when present, it is
            // replaced by a new collection and filled in four stages: tx_py rows, pdCash rows, one
            // pdItc row, then pdnls rows.
            if (jGSTR3b.tx_pmt != null)
            {
                gstr3b.OffsetLiability = new ObservableCollection<GSTR3B.Form3BOffsetLiabilityPanelModel>();

                if (jGSTR3b.tx_pmt.tx_py != null)
                {
                    // Each tx_py entry becomes one payable row; its Sgst, Igst, Cgst and Cess
                    // parts are dereferenced directly, so each must be present.
                    foreach (var item in jGSTR3b.tx_pmt?.tx_py)
                    {
                        GSTR3B.Form3BOffsetLiabilityPanelModel _fl = new GSTR3B.Form3BOffsetLiabilityPanelModel();
                        _fl.LiabilityId = item.liab_ldg_id;
                        _fl.LiabilityPeriod = gstr3b.FilingPeriod;
                        _fl.TransactionType = item.trans_typ;

                        // Transaction types 30002 and 30003 get fixed descriptions marked
                        // "[Current Payable]"; any other type keeps the description sent in
                        // tran_desc.
                        if (item.trans_typ == 30002)
                        {
                            _fl.Description = "OTHER THAN REVERSE CHARGE [Current Payable]";
                        }
                        else if (item.trans_typ == 30003)
                        {
                            _fl.Description = "REVERSE CHARGE and Supplies made u/s 9(5)[Current Payable]";
                        }
                        else
                        {
                            _fl.Description = item.tran_desc;
                        }

                        // Fees are copied only for SGST and CGST; the IGST and cess rows carry tax
                        // and interest only.
                        _fl.SgstPayable = item.Sgst.tx;
                        _fl.SgstPayableInterest = item.Sgst.intr;
                        _fl.SgstPayableFee = item.Sgst.fee;

                        _fl.IgstPayable = item.Igst.tx;
                        _fl.IgstPayableInterest = item.Igst.intr;

                        _fl.CgstPayable = item.Cgst.tx;
                        _fl.CgstPayableInterest = item.Cgst.intr;
                        _fl.CgstPayableFee = item.Cgst.fee;

                        _fl.CessPayable = item.Cess.tx;
                        _fl.CessPayableInterest = item.Cess.intr;
                        gstr3b.OffsetLiability.Add(_fl);
                    }
                }

                if (jGSTR3b.tx_pmt.pdCash != null)
                {
                    // Cash payments become rows that fill the *UtilizeCash* fields for tax,
                    // interest and, for CGST and SGST only, late fee.
                    foreach (var item in jGSTR3b.tx_pmt?.pdCash)
                    {
                        GSTR3B.Form3BOffsetLiabilityPanelModel _fl = new GSTR3B.Form3BOffsetLiabilityPanelModel();
                        _fl.LiabilityId = item.liab_ldg_id;
                        _fl.LiabilityPeriod = gstr3b.FilingPeriod;
                        _fl.TransactionType = item.trans_typ;

                        // For paid-detail rows, types other than 30002 and 30003 get an empty
                        // description, because these entries have no description field to fall
                        // back on.
                        if (item.trans_typ == 30002)
                        {
                            _fl.Description = "OTHER THAN REVERSE CHARGE [Already Paid Details]";
                        }
                        else if (item.trans_typ == 30003)
                        {
                            _fl.Description = "REVERSE CHARGE and Supplies made u/s 9(5)[Already Paid Details]";
                        }
                        else
                        {
                            _fl.Description = "";
                        }

                        _fl.LiabilityPeriod = gstr3b.FilingPeriod;
                        _fl.IgstUtilizeCashIgst = item.ipd;
                        _fl.CgstUtilizeCashCgst = item.cpd;
                        _fl.SgstUtilizeCashSgst = item.spd;
                        _fl.CessUtilizeCashCess = item.cspd;

                        _fl.IgstUtilizeCashInterest = item.i_intrpd;
                        _fl.CgstUtilizeCashInterest = item.c_intrpd;
                        _fl.SgstUtilizeCashInterest = item.s_intrpd;
                        _fl.CessUtilizeCashInterest = item.cs_intrpd;

                        _fl.CgstUtilizeCashFee = item.c_lfeepd;
                        _fl.SgstUtilizeCashFee = item.s_lfeepd;

                        gstr3b.OffsetLiability.Add(_fl);
                    }
                }

                // pdItc is one object rather than a list, so at most one credit-utilisation row is
                // added.
                if (jGSTR3b.tx_pmt.pdItc != null)
                {
                    GSTR3B.Form3BOffsetLiabilityPanelModel _fl = new GSTR3B.Form3BOffsetLiabilityPanelModel();
                    _fl.LiabilityId = jGSTR3b.tx_pmt.pdItc.liab_ldg_id;
                    _fl.LiabilityPeriod = gstr3b.FilingPeriod;
                    _fl.TransactionType = jGSTR3b.tx_pmt.pdItc.trans_typ;

                    if (jGSTR3b.tx_pmt.pdItc.trans_typ == 30002)
                    {
                        _fl.Description = "OTHER THAN REVERSE CHARGE [Already Paid Details]";
                    }
                    else if (jGSTR3b.tx_pmt.pdItc.trans_typ == 30003)
                    {
                        _fl.Description = "REVERSE CHARGE and Supplies made u/s 9(5)[Already Paid Details]";
                    }
                    else
                    {
                        _fl.Description = "";
                    }
                    _fl.LiabilityPeriod = gstr3b.FilingPeriod;
                    // Seven credit-to-liability amounts are copied: IGST liability from IGST, CGST
                    // and SGST credit; CGST liability from IGST and CGST credit; SGST liability
                    // from IGST and SGST credit; and cess from cess credit.
                    _fl.IgstUtilizeItcIgst = jGSTR3b.tx_pmt.pdItc.i_pdi;
                    _fl.IgstUtilizeItcCgst = jGSTR3b.tx_pmt.pdItc.i_pdc;
                    _fl.IgstUtilizeItcSgst = jGSTR3b.tx_pmt.pdItc.i_pds;

                    _fl.CgstUtilizeItcIgst = jGSTR3b.tx_pmt.pdItc.c_pdi;
                    _fl.CgstUtilizeItcCgst = jGSTR3b.tx_pmt.pdItc.c_pdc;

                    _fl.SgstUtilizeItcIgst = jGSTR3b.tx_pmt.pdItc.s_pdi;
                    _fl.SgstUtilizeItcSgst = jGSTR3b.tx_pmt.pdItc.s_pds;

                    _fl.CessUtilizeItcCess = jGSTR3b.tx_pmt.pdItc.cs_pdcs;
                    gstr3b.OffsetLiability.Add(_fl);
                }

                // Each pdnls entry becomes a row holding only the per-head amounts adjusted
                // against the previous period's negative liability, with no interest or fee.
                if (jGSTR3b.tx_pmt.pdnls != null)
                {
                    foreach (var item in jGSTR3b.tx_pmt?.pdnls)
                    {
                        GSTR3B.Form3BOffsetLiabilityPanelModel _fl = new GSTR3B.Form3BOffsetLiabilityPanelModel();
                        _fl.LiabilityId = item.liab_ldg_id;
                        _fl.LiabilityPeriod = gstr3b.FilingPeriod;
                        _fl.TransactionType = item.trans_typ;

                        if (item.trans_typ == 30002)
                        {
                            _fl.Description = "OTHER THAN REVERSE CHARGE [Already Paid Details]";
                        }
                        else if (item.trans_typ == 30003)
                        {
                            _fl.Description = "REVERSE CHARGE and Supplies made u/s 9(5)[Already Paid Details]";
                        }
                        else
                        {
                            _fl.Description = "";
                        }

                        _fl.LiabilityPeriod = gstr3b.FilingPeriod;
                        _fl.IgstAdjNegativeLiabilityOfPrevPeriod = item.ipd;
                        _fl.CgstAdjNegativeLiabilityOfPrevPeriod = item.cpd;
                        _fl.SgstAdjNegativeLiabilityOfPrevPeriod = item.spd;
                        _fl.CessAdjNegativeLiabilityOfPrevPeriod = item.cspd;
                        gstr3b.OffsetLiability.Add(_fl);
                    }
                }
            }
        }
    }
}
