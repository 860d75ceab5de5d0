/*
 * Copies a GSTR3B model's inter-state supply rows and its liability offset rows into sections of
 * the JSON model, changing jGSTR3b in place. The first method sorts supply rows into three lists
 * by their Type code. The second walks each offset row and may add a cash-paid entry, set the
 * single credit-used entry and, for filing periods from month 09 of 2024 onward, add net-payable
 * and negative-liability entries. The two methods share no state and can be called in either
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvviTo.Core
{
    public partial class GSTR3BTools
    {
        /// <summary>
        /// A fresh inter_sup replaces any earlier one whenever there is at least one row, and a
        /// list is created only for a type that has rows, so a type with no rows stays null in the
        /// JSON.
        /// </summary>
        public static void AssignInterUnregisteredDetailstoJson(GSTR3B gstr3b,EvviTo.JsonModels.GSTR3BJson jGSTR3b)
        {
            // A null list gives a null Count, and comparing null with 0 is false, so both null and
            // empty skip everything and leave inter_sup as it was.
            if(gstr3b.InterUnregisteredDetails?.Count > 0)
            {
                jGSTR3b.inter_sup = new EvviTo.JsonModels.GSTR3BJson.InterSup();
                // Each list is created before the loop so the Add calls below never hit a null
                // list; these Type tests must match the loop's tests exactly.
                if(gstr3b.InterUnregisteredDetails.Where(x=>x.Type == "UR").Count() > 0)
                {
                    jGSTR3b.inter_sup.unreg_details = new List<JsonModels.GSTR3BJson.InterSup.InterStateDetail>();
                }

                if (gstr3b.InterUnregisteredDetails.Where(x => x.Type == "P").Count() > 0)
                {
                    jGSTR3b.inter_sup.uin_details = new List<JsonModels.GSTR3BJson.InterSup.InterStateDetail>();
                }

                if (gstr3b.InterUnregisteredDetails.Where(x => x.Type == "COM").Count() > 0)
                {
                    jGSTR3b.inter_sup.comp_details = new List<JsonModels.GSTR3BJson.InterSup.InterStateDetail>();
                }

                   // Three objects are built for every row, but only the one matching Type is
                   // added; the match is exact and case-sensitive, so any other Type value adds
                   // nothing.
                   foreach (GSTR3B.InterUnregisteredDetail interstateDetail in gstr3b.InterUnregisteredDetails)
                {
                    EvviTo.JsonModels.GSTR3BJson.InterSup.InterStateDetail interState =new  EvviTo.JsonModels.GSTR3BJson.InterSup.InterStateDetail();
                    EvviTo.JsonModels.GSTR3BJson.InterSup.InterStateDetail interStateRegistered = new EvviTo.JsonModels.GSTR3BJson.InterSup.InterStateDetail();
                    EvviTo.JsonModels.GSTR3BJson.InterSup.InterStateDetail interStateComposite = new EvviTo.JsonModels.GSTR3BJson.InterSup.InterStateDetail();

                    if (interstateDetail.Type == "UR")
                    {
                        interState.pos = interstateDetail.POS;
                        // A missing amount becomes 0 before conversion to double, so a row with
                        // only a POS still adds zeros for txval and iamt.
                        interState.txval = System.Convert.ToDouble(interstateDetail.TaxableValue ?? 0);
                        interState.iamt = System.Convert.ToDouble(interstateDetail.IGSTAmt ?? 0);

                        jGSTR3b.inter_sup.unreg_details.Add(interState);
                    }
                    if (interstateDetail.Type == "P")
                    {
                        interStateRegistered.pos = interstateDetail.POS;
                        interStateRegistered.txval = System.Convert.ToDouble(interstateDetail.TaxableValue ?? 0);
                        interStateRegistered.iamt =System.Convert.ToDouble(interstateDetail.IGSTAmt ?? 0);
                        jGSTR3b.inter_sup.uin_details.Add(interStateRegistered);
                    }
                    if(interstateDetail.Type == "COM")
                    {
                        interStateComposite.pos = interstateDetail.POS;
                        interStateComposite.txval = System.Convert.ToDouble(interstateDetail.TaxableValue ?? 0);
                        interStateComposite.iamt =System.Convert.ToDouble(interstateDetail.IGSTAmt ?? 0);
                        jGSTR3b.inter_sup.comp_details.Add(interStateComposite);
                    }
                }
            }
        }

        /// <summary>
        /// This maps liability offsets into the cash paid (pdcash), credit used (pditc), obnevio
        /// payable (nettaxpay) and negative liability adjustment (pdnls) sections. The last two are
        /// filled only for periods from September 2024 onward.
        /// </summary>
        public static void AssignTaxPaymentorOffsettoJson(GSTR3B gstr3b, EvviTo.JsonModels.GSTR3BJson jGSTR3b)
        {
            // A null gstr3b leaves jGSTR3b untouched; jGSTR3b itself is not checked and must not
            // be null.
            if(gstr3b == null)
            {
                return;
            }
            // With no offset rows, pdcash, pditc, nettaxpay and pdnls all stay as they were.
            if(gstr3b.OffsetLiability != null)
            {
                foreach (GSTR3B.Form3BOffsetLiabilityPanelModel offsetLiability in gstr3b.OffsetLiability)
                {
                    // A row counts only when some payable, fee or interest amount across the four
                    // heads is nonzero, negative values included; a null row turns every term into
                    // 0 and is skipped.
                    if((offsetLiability?.CessPayable ?? 0) != 0 || (offsetLiability?.CessPayableFee ?? 0) != 0 || (offsetLiability?.CessPayableInterest ?? 0) != 0 ||
                        (offsetLiability?.CgstPayable ?? 0) != 0 || (offsetLiability?.CgstPayableFee ?? 0) != 0 || (offsetLiability?.CgstPayableInterest ?? 0) != 0 ||
                        (offsetLiability?.IgstPayable ?? 0) != 0 || (offsetLiability?.IgstPayableFee ?? 0) != 0 || (offsetLiability?.IgstPayableInterest ?? 0) != 0 ||
                        (offsetLiability?.SgstPayable ?? 0) != 0 || (offsetLiability?.SgstPayableFee ?? 0) != 0 || (offsetLiability?.SgstPayableInterest ?? 0) != 0)
                    {
                        // Cash use must be strictly positive in at least one field; a null
                        // nullable compared with 0 is false, so a field with no value never
                        // qualifies a row.
                        if ((offsetLiability?.IgstUtilizeCashIgst > 0 || offsetLiability?.CgstUtilizeCashCgst > 0 || offsetLiability?.SgstUtilizeCashSgst > 0 || offsetLiability?.CessUtilizeCashCess > 0 ||
                        offsetLiability?.IgstUtilizeCashInterest > 0 || offsetLiability?.CgstUtilizeCashInterest > 0 || offsetLiability?.SgstUtilizeCashInterest > 0 || offsetLiability?.CessUtilizeCashInterest > 0 ||
                        offsetLiability?.IgstUtilizeCashFee > 0 || offsetLiability?.CgstUtilizeCashFee > 0 || offsetLiability?.SgstUtilizeCashFee > 0 || offsetLiability?.CessUtilizeCashFee > 0))
                        {
                            // The list is made on first use, and each qualifying row appends one
                            // entry, in row order.
                            if (jGSTR3b.pdcash == null)
                                jGSTR3b.pdcash = new List<JsonModels.GSTR3BJson.pdCash>();

                            JsonModels.GSTR3BJson.pdCash cashLibility = new JsonModels.GSTR3BJson.pdCash();
                            cashLibility.liab_ldg_id = offsetLiability.LiabilityId;
                            // TransactionType must have a value here, since Value on an empty
                            // nullable throws InvalidOperationException.
                            cashLibility.trans_typ = (offsetLiability?.TransactionType).Value;
                            cashLibility.ipd = offsetLiability?.IgstUtilizeCashIgst ?? 0;
                            cashLibility.cpd = offsetLiability?.CgstUtilizeCashCgst ?? 0;
                            cashLibility.spd = offsetLiability?.SgstUtilizeCashSgst ?? 0;
                            cashLibility.cspd = offsetLiability?.CessUtilizeCashCess ?? 0;
                            cashLibility.i_intrpd = offsetLiability?.IgstUtilizeCashInterest ?? 0;
                            cashLibility.c_intrpd = offsetLiability?.CgstUtilizeCashInterest ?? 0;
                            cashLibility.s_intrpd = offsetLiability?.SgstUtilizeCashInterest ?? 0;
                            cashLibility.cs_intrpd = offsetLiability?.CessUtilizeCashInterest ?? 0;
                            cashLibility.c_lfeepd = offsetLiability?.CgstUtilizeCashFee ?? 0;
                            cashLibility.s_lfeepd = offsetLiability?.SgstUtilizeCashFee ?? 0;
                            jGSTR3b.pdcash.Add(cashLibility);

                        }
                    }

                    if ((offsetLiability?.CessPayable ?? 0) != 0 || (offsetLiability?.CessPayableFee ?? 0) != 0 || (offsetLiability?.CessPayableInterest ?? 0) != 0 ||
                        (offsetLiability?.CgstPayable ?? 0) != 0 || (offsetLiability?.CgstPayableFee ?? 0) != 0 || (offsetLiability?.CgstPayableInterest ?? 0) != 0 ||
                        (offsetLiability?.IgstPayable ?? 0) != 0 || (offsetLiability?.IgstPayableFee ?? 0) != 0 || (offsetLiability?.IgstPayableInterest ?? 0) != 0 ||
                        (offsetLiability?.SgstPayable ?? 0) != 0 || (offsetLiability?.SgstPayableFee ?? 0) != 0 || (offsetLiability?.SgstPayableInterest ?? 0) != 0)
                    {
                        // Any strictly positive credit use, from any head's credit against any
                        // head, qualifies the row.
                        if (offsetLiability?.IgstUtilizeItcIgst > 0 || offsetLiability?.IgstUtilizeItcCgst > 0 || offsetLiability?.IgstUtilizeItcSgst > 0 ||
                       offsetLiability?.CgstUtilizeItcIgst > 0 || offsetLiability?.CgstUtilizeItcCgst > 0 ||
                       offsetLiability?.SgstUtilizeItcIgst > 0 || offsetLiability?.SgstUtilizeItcSgst > 0 || offsetLiability?.CessUtilizeItcCess > 0)
                        {
                            // pditc is one object, not a list, so each qualifying row replaces it
                            // and the last qualifying row in the loop decides what is written.
                            jGSTR3b.pditc = new JsonModels.GSTR3BJson.pdItc();

                            jGSTR3b.pditc.liab_ldg_id = offsetLiability.LiabilityId;
                            jGSTR3b.pditc.trans_typ = (offsetLiability?.TransactionType).Value;
                            jGSTR3b.pditc.i_pdi = offsetLiability?.IgstUtilizeItcIgst ?? 0;
                            jGSTR3b.pditc.i_pdc = offsetLiability?.IgstUtilizeItcCgst ?? 0;
                            jGSTR3b.pditc.i_pds = offsetLiability?.IgstUtilizeItcSgst ?? 0;
                            jGSTR3b.pditc.c_pdi = offsetLiability?.CgstUtilizeItcIgst ?? 0;
                            jGSTR3b.pditc.c_pdc = offsetLiability?.CgstUtilizeItcCgst ?? 0;
                            jGSTR3b.pditc.s_pdi = offsetLiability?.SgstUtilizeItcIgst ?? 0;
                            jGSTR3b.pditc.s_pds = offsetLiability?.SgstUtilizeItcSgst ?? 0;
                            jGSTR3b.pditc.cs_pdcs = offsetLiability?.CessUtilizeItcCess ?? 0;
                        }
                    }


                    // FilingPeriod is read as month then year, MMYYYY. For example, 102024 gives
                    // month 10 and year 2024 and is included, 082024 is excluded, and 012025 is
                    // included because 2025 is past 2024. A period shorter than six characters or
                    // with non-digits throws from Substring or Convert.ToInt32. The test is
                    // repeated for every row.
                    if (!string.IsNullOrEmpty(gstr3b.FilingPeriod))
                    {
                        if ((Convert.ToInt32(gstr3b.FilingPeriod.Substring(0, 2)) >= 9 && Convert.ToInt32(gstr3b.FilingPeriod.Substring(2, 4)) == 2024)
                    || Convert.ToInt32(gstr3b.FilingPeriod.Substring(2, 4)) > 2024)
                        {
                            // An entry is added when any net payable, any adjustment of earlier
                            // negative liability, or any base payable amount is nonzero.
                            if ((offsetLiability?.IgstNetPayable ?? 0) != 0 || (offsetLiability?.CgstNetPayable ?? 0) != 0 || (offsetLiability?.SgstNetPayable ?? 0) != 0 || (offsetLiability?.CessNetPayable ?? 0) != 0 ||
                            (offsetLiability?.IgstAdjNegativeLiabilityOfPrevPeriod ?? 0) != 0 || (offsetLiability?.CgstAdjNegativeLiabilityOfPrevPeriod ?? 0) != 0 ||
                            (offsetLiability?.SgstAdjNegativeLiabilityOfPrevPeriod ?? 0) != 0 || (offsetLiability?.CessAdjNegativeLiabilityOfPrevPeriod ?? 0) != 0 ||
                            (offsetLiability?.IgstPayable ?? 0) != 0 || (offsetLiability?.CgstPayable ?? 0) != 0 || (offsetLiability?.SgstPayable ?? 0) != 0 || (offsetLiability?.CessPayable ?? 0) != 0)
                            {
                                if (jGSTR3b.nettaxpay == null)
                                    jGSTR3b.nettaxpay = new List<JsonModels.GSTR3BJson.ObneVioPay>();

                                JsonModels.GSTR3BJson.ObneVioPay obneVioPay = new JsonModels.GSTR3BJson.ObneVioPay();
                                // The ledger id is a fixed value, not the row's LiabilityId.
                                obneVioPay.liab_ldg_id = 11191;
                                obneVioPay.trans_typ = (offsetLiability?.TransactionType).Value;
                                // 30002 gives "Other than reverse charge"; every other value,
                                // including unexpected ones, gives "Reverse charge".
                                obneVioPay.trans_desc = offsetLiability?.TransactionType == 30002 ? "Other than reverse charge" : "Reverse charge";
                                // IGST and cess use the shape without a fee, so IgstPayableFee and
                                // CessPayableFee are not carried into this entry.
                                obneVioPay.igst = new JsonModels.GSTR3BJson.ObneVioPay.GSTWithoutFee();
                                // Obnevio is what is payable less the adjustment of the earlier
                                // negative liability. For example, 1000 payable with 250 adjusted
                                // gives 750. The result can go below zero when the adjustment is
                                // larger.
                                obneVioPay.igst.tx = (offsetLiability?.IgstPayable ?? 0) - (offsetLiability?.IgstAdjNegativeLiabilityOfPrevPeriod ?? 0);
                                obneVioPay.igst.intr = offsetLiability?.IgstPayableInterest ?? 0;

                                // CGST and SGST use the shape that also carries the late fee, and
                                // their tax figure follows the same payable-minus-adjustment rule
                                // as IGST.
                                obneVioPay.cgst = new JsonModels.GSTR3BJson.ObneVioPay.GST();
                                obneVioPay.cgst.tx = (offsetLiability?.CgstPayable ?? 0) - (offsetLiability?.CgstAdjNegativeLiabilityOfPrevPeriod ?? 0);
                                obneVioPay.cgst.intr = offsetLiability?.CgstPayableInterest ?? 0;
                                obneVioPay.cgst.fee = offsetLiability?.CgstPayableFee ?? 0;

                                obneVioPay.sgst = new JsonModels.GSTR3BJson.ObneVioPay.GST();
                                obneVioPay.sgst.tx = (offsetLiability?.SgstPayable ?? 0) - (offsetLiability?.SgstAdjNegativeLiabilityOfPrevPeriod ?? 0);
                                obneVioPay.sgst.intr = offsetLiability?.SgstPayableInterest ?? 0;
                                obneVioPay.sgst.fee = offsetLiability?.SgstPayableFee ?? 0;

                                obneVioPay.cess = new JsonModels.GSTR3BJson.ObneVioPay.GSTWithoutFee();
                                obneVioPay.cess.tx = (offsetLiability?.CessPayable ?? 0) - (offsetLiability?.CessAdjNegativeLiabilityOfPrevPeriod ?? 0);
                                obneVioPay.cess.intr = offsetLiability?.CessPayableInterest ?? 0;

                                jGSTR3b.nettaxpay.Add(obneVioPay);
                            }



                            // This list is created for every row that reaches here, even when
                            // nothing is added, so for an eligible period pdnls ends up as an
                            // empty list rather than null.
                            if (jGSTR3b.pdnls == null)
                                jGSTR3b.pdnls = new List<JsonModels.GSTR3BJson.pdNLS>();

                            // Both groups must hold a strictly positive value, but the heads need
                            // not match. For example, IgstNetPayable 500 with only
                            // CgstAdjNegativeLiabilityOfPrevPeriod 100 still qualifies.
                            if ((offsetLiability?.IgstNetPayable > 0 || offsetLiability?.CgstNetPayable > 0 ||
                                 offsetLiability?.SgstNetPayable > 0 || offsetLiability?.CessNetPayable > 0) &&
                                (offsetLiability?.IgstAdjNegativeLiabilityOfPrevPeriod > 0 || offsetLiability?.CgstAdjNegativeLiabilityOfPrevPeriod > 0 ||
                                 offsetLiability?.SgstAdjNegativeLiabilityOfPrevPeriod > 0 || offsetLiability?.CessAdjNegativeLiabilityOfPrevPeriod > 0))
                            {
                                JsonModels.GSTR3BJson.pdNLS obneVioPayableunadj = new JsonModels.GSTR3BJson.pdNLS();

                                // The ledger id is chosen by transaction type: 30002 gets one
                                // value, and any other type gets the other.
                                if (offsetLiability?.TransactionType == 30002)
                                {
                                    obneVioPayableunadj.liab_ldg_id = 1233;
                                }
                                else
                                {
                                    obneVioPayableunadj.liab_ldg_id = 1234;
                                }
                                obneVioPayableunadj.trans_typ = (offsetLiability?.TransactionType).Value;
                                // The paid amounts are the adjustment figures, one per head; the
                                // net payable values only decide whether the entry is written.
                                obneVioPayableunadj.ipd = offsetLiability?.IgstAdjNegativeLiabilityOfPrevPeriod ?? 0;
                                obneVioPayableunadj.cpd = offsetLiability?.CgstAdjNegativeLiabilityOfPrevPeriod ?? 0;
                                obneVioPayableunadj.spd = offsetLiability?.SgstAdjNegativeLiabilityOfPrevPeriod ?? 0;
                                obneVioPayableunadj.cspd = offsetLiability?.CessAdjNegativeLiabilityOfPrevPeriod ?? 0;
                                jGSTR3b.pdnls.Add(obneVioPayableunadj);

                            }
                        }

                    }
                }
            }
        }

    }
    
}
