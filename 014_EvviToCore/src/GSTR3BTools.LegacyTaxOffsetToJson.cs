/*
 * Copies each offset-liability row of a GSTR3B model into the payment sections of its JSON
 * counterpart. A row with any positive payable amount adds a cash entry to pdcash when it has
 * positive cash utilisation, and sets pditc when it has positive ITC utilisation. For filing
 * periods that pass the date test, a row with a positive net payable also adds a nettaxpay entry.
 * It also adds a pdnls entry when its previous-period negative-liability adjustments are positive.
 * The JSON lists are created on first use and appended to across all rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;
using EvviTo;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    public partial class GSTR3BTools
    {
        /// <summary>
        /// Returns without change when gstr3b is null. jGSTR3b must be non-null by the first write
        /// into it, or a NullReferenceException is thrown.
        /// </summary>
        public static void AssignTaxPaymentorOffsettoJsonOld(GSTR3B gstr3b, GSTR3BJson jGSTR3b)
        {
            if (gstr3b == null)
                return;
            if (gstr3b.OffsetLiability != null)
            {
                foreach (GSTR3B.Form3BOffsetLiabilityPanelModel s in gstr3b.OffsetLiability)
                {
                    // Null-conditional comparisons make a null row evaluate false, so null rows
                    // never add cash or ITC entries. A row whose payables are all zero, negative
                    // or null is skipped the same way. For example, CgstPayable 100 with
                    // everything else 0 qualifies.
                    if (s?.CessPayable > 0 || s?.CessPayableFee > 0 || s?.CessPayableInterest > 0 || s?.CgstPayable > 0 || s?.CgstPayableFee > 0
                        || s?.CgstPayableInterest > 0 || s?.IgstPayable > 0 || s?.IgstPayableFee > 0 || s?.IgstPayableInterest > 0 || s?.SgstPayable > 0
                        || s?.SgstPayableFee > 0 || s?.SgstPayableInterest > 0)
                    {
                        // A cash entry needs both a positive payable and at least one positive
                        // cash-utilisation amount. Null amounts are written as 0 after the
                        // conversion to double.
                        if (s?.IgstUtilizeCashIgst > 0 || s?.CgstUtilizeCashCgst > 0 || s?.SgstUtilizeCashSgst > 0 || s?.CessUtilizeCashCess > 0 ||
                       s?.IgstUtilizeCashInterest > 0 || s?.CgstUtilizeCashInterest > 0 || s?.SgstUtilizeCashInterest > 0 || s?.CessUtilizeCashInterest > 0 ||
                       s?.IgstUtilizeCashFee > 0 || s?.CgstUtilizeCashFee > 0 || s?.SgstUtilizeCashFee > 0 || s?.CessUtilizeCashFee > 0)
                        {
                            if (jGSTR3b.pdcash == null)
                                jGSTR3b.pdcash = new List<GSTR3BJson.pdCash>();
                            jGSTR3b.pdcash.Add(new GSTR3BJson.pdCash
                            {
                                liab_ldg_id = s.LiabilityId,
                                trans_typ = s?.TransactionType ?? throw new InvalidOperationException(),
                                ipd = (double)(s?.IgstUtilizeCashIgst ?? 0),
                                cpd = (double)(s?.CgstUtilizeCashCgst ?? 0),
                                spd = (double)(s?.SgstUtilizeCashSgst ?? 0),
                                cspd = (double)(s?.CessUtilizeCashCess ?? 0),
                                i_intrpd = (double)(s?.IgstUtilizeCashInterest ?? 0),
                                c_intrpd = (double)(s?.CgstUtilizeCashInterest ?? 0),
                                s_intrpd = (double)(s?.SgstUtilizeCashInterest ?? 0),
                                cs_intrpd = (double)(s?.CessUtilizeCashInterest ?? 0),
                                c_lfeepd = (double)(s?.CgstUtilizeCashFee ?? 0),
                                s_lfeepd = (double)(s?.SgstUtilizeCashFee ?? 0)
                            });
                        }
                    }
                    if (s?.CessPayable > 0 || s?.CessPayableFee > 0 || s?.CessPayableInterest > 0 || s?.CgstPayable > 0 || s?.CgstPayableFee > 0
                        || s?.CgstPayableInterest > 0 || s?.IgstPayable > 0 || s?.IgstPayableFee > 0 || s?.IgstPayableInterest > 0 || s?.SgstPayable > 0
                        || s?.SgstPayableFee > 0 || s?.SgstPayableInterest > 0)
                    {
                        if (s?.IgstUtilizeItcIgst > 0 || s?.IgstUtilizeItcCgst > 0 || s?.IgstUtilizeItcSgst > 0 || s?.CgstUtilizeItcIgst > 0 || s?.CgstUtilizeItcCgst > 0 || s?.SgstUtilizeItcIgst > 0 || s?.SgstUtilizeItcSgst > 0 || s?.CessUtilizeItcCess > 0)
                        {
                            // pditc is a single object, not a list, so each qualifying row
                            // replaces it. After the loop it holds the values of the last
                            // qualifying row.
                            jGSTR3b.pditc = new GSTR3BJson.pdItc();
                            jGSTR3b.pditc.liab_ldg_id = s.LiabilityId;
                            jGSTR3b.pditc.trans_typ = s?.TransactionType ?? throw new InvalidOperationException();
                            jGSTR3b.pditc.i_pdi = (double)(s?.IgstUtilizeItcIgst ?? 0);
                            jGSTR3b.pditc.i_pdc = (double)(s?.IgstUtilizeItcCgst ?? 0);
                            jGSTR3b.pditc.i_pds = (double)(s?.IgstUtilizeItcSgst ?? 0);
                            jGSTR3b.pditc.c_pdi = (double)(s?.CgstUtilizeItcIgst ?? 0);
                            jGSTR3b.pditc.c_pdc = (double)(s?.CgstUtilizeItcCgst ?? 0);
                            jGSTR3b.pditc.s_pdi = (double)(s?.SgstUtilizeItcIgst ?? 0);
                            jGSTR3b.pditc.s_pds = (double)(s?.SgstUtilizeItcSgst ?? 0);
                            jGSTR3b.pditc.cs_pdcs = (double)(s?.CessUtilizeItcCess ?? 0);
                        }
                    }
                    // This test does not depend on s, so it runs for null rows too. All of their
                    // amount checks below evaluate false.
                    if (!string.IsNullOrEmpty(gstr3b.FilingPeriod))
                    {
                        // The first two characters are compared as a number and the next four as a
                        // year. "092024" passes, "082024" fails because 8 < 9 and the year is not
                        // above 2024, and "012025" passes because 2025 > 2024. Fewer than six
                        // characters throws ArgumentOutOfRangeException, and non-digits throw
                        // FormatException.
                        if ((Convert.ToInt32(gstr3b.FilingPeriod.Substring(0, 2)) >= 9 && Convert.ToInt32(gstr3b.FilingPeriod.Substring(2, 4)) == 2024) || Convert.ToInt32(gstr3b.FilingPeriod.Substring(2, 4)) > 2024)
                        {
                            // Only net payable amounts decide this entry. Interest and fee are
                            // copied alongside even when they are zero.
                            if (s?.IgstNetPayable > 0 || s?.CgstNetPayable > 0 || s?.SgstNetPayable > 0 || s?.CessNetPayable > 0)
                            {
                                if (jGSTR3b.nettaxpay == null)
                                    jGSTR3b.nettaxpay = new List<GSTR3BJson.ObneVioPay>();
                                jGSTR3b.nettaxpay.Add(new GSTR3BJson.ObneVioPay
                                {
                                    liab_ldg_id = 11191,
                                    trans_typ = s?.TransactionType ?? throw new InvalidOperationException(),
                                    trans_desc = s?.TransactionType == (int)MasterKeys.ReverseCharge.OtherThanReverseCharge ? "Other than reverse charge" : "Reverse charge",
                                    igst = new GSTR3BJson.ObneVioPay.GSTWithoutFee
                                    {
                                        tx = (double)(s?.IgstNetPayable ?? 0),
                                        intr = (double)(s?.IgstPayableInterest ?? 0)
                                    },
                                    cgst = new GSTR3BJson.ObneVioPay.GST
                                    {
                                        tx = (double)(s?.CgstNetPayable ?? 0),
                                        intr = (double)(s?.CgstPayableInterest ?? 0),
                                        fee = (double)(s?.CgstPayableFee ?? 0)
                                    },
                                    sgst = new GSTR3BJson.ObneVioPay.GST
                                    {
                                        tx = (double)(s?.SgstNetPayable ?? 0),
                                        intr = (double)(s?.SgstPayableInterest ?? 0),
                                        fee = (double)(s?.SgstPayableFee ?? 0)

                                    },
                                    cess = new GSTR3BJson.ObneVioPay.GSTWithoutFee
                                    {
                                        tx = (double)(s?.CessNetPayable ?? 0),
                                        intr = (double)(s?.CessPayableInterest ?? 0)
                                    }
                                });
                            }

                            // The list is created whenever the period test passes, even if no
                            // entry is added. A qualifying period therefore leaves an empty list
                            // rather than null.
                            if (jGSTR3b.pdnls == null)
                                jGSTR3b.pdnls = new List<GSTR3BJson.pdNLS>();
                            if (s?.IgstNetPayable > 0 || s?.CgstNetPayable > 0 || s?.SgstNetPayable > 0 || s?.CessNetPayable > 0)
                            {
                                // A pdnls entry needs both a positive net payable and at least one
                                // positive previous-period adjustment.
                                if (s?.IgstAdjNegativeLiabilityOfPrevPeriod > 0 || s?.CgstAdjNegativeLiabilityOfPrevPeriod > 0 || s?.SgstAdjNegativeLiabilityOfPrevPeriod > 0 || s?.CessAdjNegativeLiabilityOfPrevPeriod > 0)
                                {
                                    jGSTR3b.pdnls.Add(new GSTR3BJson.pdNLS
                                    {
                                        liab_ldg_id = s?.TransactionType == (int)MasterKeys.ReverseCharge.OtherThanReverseCharge ? 1233 : 1234,
                                        trans_typ = s?.TransactionType ?? throw new InvalidOperationException(),
                                        ipd = (double)(s?.IgstAdjNegativeLiabilityOfPrevPeriod ?? 0),
                                        cpd = (double)(s?.CgstAdjNegativeLiabilityOfPrevPeriod ?? 0),
                                        spd = (double)(s?.SgstAdjNegativeLiabilityOfPrevPeriod ?? 0),
                                        cspd = (double)(s?.CessAdjNegativeLiabilityOfPrevPeriod ?? 0)
                                    });
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
