/*
 * Copies one GSTR-1A declaration record from the internal Gstr1 model into the JSON model that is
 * sent out. The method uses only the first declaration entry. It copies its header fields, then
 * picks liability and balance rows by their type labels and fills the nested JSON sections. Text
 * fields that are absent become "" and numbers that are absent become 0, so the JSON has values
 * instead of nulls for those fields. The caller must supply an existing jGSTR1A object, which is
 * filled in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvviTo.API;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    public static partial class GSTR1ATools
    {
        /// <summary>
        /// Fills jGSTR1A from gstr1A and returns err. No code here changes err from 0, so the
        /// return value is always 0.
        /// </summary>
        public static int AsignGstr1ADeclarationToJson(Gstr1 gstr1A, Gstr1ADeclarationJson jGSTR1A)
        {
            int err = 0;


            // The null-conditional comparison is false when the list is null or empty. In that
            // case jGSTR1A is left untouched and the method still returns 0.
            if (gstr1A.Gstr1ADeclaration?.Count > 0)
            {
                Gstr1.GSTR1ADeclarationDetails objGSTR1ADeclarationDetails = new Gstr1.GSTR1ADeclarationDetails();
                // Only the first declaration is used; any later entries in the list are ignored.
                objGSTR1ADeclarationDetails = gstr1A.Gstr1ADeclaration?.FirstOrDefault();

                // Each header text field falls back to "" when the source value is missing.
                jGSTR1A.chksum = objGSTR1ADeclarationDetails?.Checksum ?? "";

                jGSTR1A.gstin = gstr1A?.GSTIN ?? "";

                jGSTR1A.r2bStaleStatus = objGSTR1ADeclarationDetails?.Gstr2BStaleStatus ?? "";
                jGSTR1A.ret_period = objGSTR1ADeclarationDetails?.ReturnPeriod ?? "";

                // The liab object is created whenever the list exists, even if no row matches a
                // type below. In that case it is emitted with its sub-sections left unset.
                if (objGSTR1ADeclarationDetails.LiabilityDetails != null)
                {
                    jGSTR1A.liab = new Gstr1ADeclarationJson.LiabilityDetail();

                    // Matching uses exact, case-sensitive string equality. Only the first row
                    // labelled "GSTR-1" is used, so duplicates are dropped.
                    var obj = objGSTR1ADeclarationDetails.LiabilityDetails?.FirstOrDefault(x => x.LiabilityType == "GSTR-1");
                    if (obj != null)
                    {
                        jGSTR1A.liab.gstr1Liab = new Gstr1ADeclarationJson.LiabilityDetail.Gstr1Liability();

                        jGSTR1A.liab.gstr1Liab.chksum = obj?.Checksum ?? "";
                        jGSTR1A.liab.gstr1Liab.sec_nm = obj?.SecName ?? "";

                        // Missing amounts default to 0, so a partially filled source row still
                        // produces a complete numeric block.
                        jGSTR1A.liab.gstr1Liab.ttl_tax = obj?.TotalTaxableIncome ?? 0;
                        jGSTR1A.liab.gstr1Liab.ttl_igst = obj?.TotalIgst ?? 0;
                        jGSTR1A.liab.gstr1Liab.ttl_cgst = obj?.TotalCgst ?? 0;
                        jGSTR1A.liab.gstr1Liab.ttl_sgst = obj?.TotalSgst ?? 0;
                        jGSTR1A.liab.gstr1Liab.ttl_cess = obj?.TotalCess ?? 0;
                        jGSTR1A.liab.gstr1Liab.ttl_val = obj?.TotalValue ?? 0;
                    }

                    // Same rule as for GSTR-1: only the first "GSTR-1A" row is copied.
                    var obj1 = objGSTR1ADeclarationDetails.LiabilityDetails?.FirstOrDefault(x => x.LiabilityType == "GSTR-1A");
                    if (obj1 != null)
                    {
                        jGSTR1A.liab.gstr1aLiab = new Gstr1ADeclarationJson.LiabilityDetail.Gstr1ALiability();

                        jGSTR1A.liab.gstr1aLiab.chksum = obj1?.Checksum ?? "";
                        jGSTR1A.liab.gstr1aLiab.sec_nm = obj1?.SecName ?? "";

                        jGSTR1A.liab.gstr1aLiab.ttl_tax = obj1?.TotalTaxableIncome ?? 0;
                        jGSTR1A.liab.gstr1aLiab.ttl_igst = obj1?.TotalIgst ?? 0;
                        jGSTR1A.liab.gstr1aLiab.ttl_cgst = obj1?.TotalCgst ?? 0;
                        jGSTR1A.liab.gstr1aLiab.ttl_sgst = obj1?.TotalSgst ?? 0;
                        jGSTR1A.liab.gstr1aLiab.ttl_cess = obj1?.TotalCess ?? 0;
                        jGSTR1A.liab.gstr1aLiab.ttl_val = obj1?.TotalValue ?? 0;
                    }

                    // Unlike the two single-row types, every "IFF" row is kept, in source order.
                    // For example, rows [IFF, GSTR-1, IFF] give gstr1Liab from the second row and
                    // an iffLiab list of two entries.
                    var obj2 = objGSTR1ADeclarationDetails.LiabilityDetails?.Where(x => x.LiabilityType == "IFF").ToList();
                    // The list is only created when at least one IFF row exists; otherwise iffLiab
                    // stays as it was.
                    if (obj2 != null && obj2.Count() > 0)
                    {
                        jGSTR1A.liab.iffLiab = new List<Gstr1ADeclarationJson.LiabilityDetail.IFFLiability>();

                        foreach (var item in obj2)
                        {
                            Gstr1ADeclarationJson.LiabilityDetail.IFFLiability liabIff = new Gstr1ADeclarationJson.LiabilityDetail.IFFLiability();
                            liabIff.chksum = item?.Checksum ?? "";
                            liabIff.sec_nm = item?.SecName ?? "";

                            liabIff.ttl_tax = item?.TotalTaxableIncome ?? 0;
                            liabIff.ttl_igst = item?.TotalIgst ?? 0;
                            liabIff.ttl_cgst = item?.TotalCgst ?? 0;
                            liabIff.ttl_sgst = item?.TotalSgst ?? 0;
                            liabIff.ttl_cess = item?.TotalCess ?? 0;
                            liabIff.ttl_val = item?.TotalValue ?? 0;

                            jGSTR1A.liab.iffLiab.Add(liabIff);
                        }


                    }
                }

                // Balances follow the same pattern as liabilities. The container is created
                // whenever the list exists, and each section is filled from the first row whose
                // BalanceType matches exactly.
                if (objGSTR1ADeclarationDetails.BalanceDetails != null)
                {
                    jGSTR1A.bal = new Gstr1ADeclarationJson.ItcCashBalanceDdetail();
                    var obj = objGSTR1ADeclarationDetails.BalanceDetails?.FirstOrDefault(x => x.BalanceType == "Cash Balance");
                    if (obj != null)
                    {
                        jGSTR1A.bal.cash_bal = new Gstr1ADeclarationJson.ItcCashBalanceDdetail.BalanceDetail();

                        // The checksum is assigned as-is with no "" fallback, so a null source
                        // checksum stays null here, unlike in the liability sections.
                        jGSTR1A.bal.cash_bal.chksum = obj.Checksum;
                        jGSTR1A.bal.cash_bal.igst_bal = obj?.IgstBalance ?? 0;
                        jGSTR1A.bal.cash_bal.cgst_bal = obj?.CgstBalance ?? 0;
                        jGSTR1A.bal.cash_bal.sgst_bal = obj?.SgstBalance ?? 0;
                        jGSTR1A.bal.cash_bal.cess_bal = obj?.CessBalance ?? 0;
                        jGSTR1A.bal.cash_bal.ttl_bal = obj?.TotalBalance ?? 0;
                    }

                    // Only the first "ITC Balance" row is used.
                    var obj1 = objGSTR1ADeclarationDetails.BalanceDetails?
                        .FirstOrDefault(x => x.BalanceType == "ITC Balance");
                    if (obj1 != null)
                    {
                        jGSTR1A.bal.itc_bal = new Gstr1ADeclarationJson.ItcCashBalanceDdetail.BalanceDetail();

                        jGSTR1A.bal.itc_bal.chksum = obj1.Checksum;
                        jGSTR1A.bal.itc_bal.igst_bal = obj1?.IgstBalance ?? 0;
                        jGSTR1A.bal.itc_bal.cgst_bal = obj1?.CgstBalance ?? 0;
                        jGSTR1A.bal.itc_bal.sgst_bal = obj1?.SgstBalance ?? 0;
                        jGSTR1A.bal.itc_bal.cess_bal = obj1?.CessBalance ?? 0;
                        jGSTR1A.bal.itc_bal.ttl_bal = obj1?.TotalBalance ?? 0;
                    }

                    var obj2 = objGSTR1ADeclarationDetails.BalanceDetails?
                        .FirstOrDefault(x => x.BalanceType == "GSTR-2B ITC Available");
                    if (obj2 != null)
                    {
                        jGSTR1A.bal.gstr2b_itc_bal = new Gstr1ADeclarationJson.ItcCashBalanceDdetail.BalanceDetail();

                        jGSTR1A.bal.gstr2b_itc_bal.chksum = obj2.Checksum;
                        jGSTR1A.bal.gstr2b_itc_bal.igst_bal = obj2?.IgstBalance ?? 0;
                        jGSTR1A.bal.gstr2b_itc_bal.cgst_bal = obj2?.CgstBalance ?? 0;
                        jGSTR1A.bal.gstr2b_itc_bal.sgst_bal = obj2?.SgstBalance ?? 0;
                        jGSTR1A.bal.gstr2b_itc_bal.cess_bal = obj2?.CessBalance ?? 0;
                        jGSTR1A.bal.gstr2b_itc_bal.ttl_bal = obj2?.TotalBalance ?? 0;
                    }
                }
            }
            // err is returned unchanged.
            return err;
        }
    }
}
