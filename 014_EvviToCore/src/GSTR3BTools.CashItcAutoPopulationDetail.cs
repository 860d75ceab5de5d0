/*
 * Copies two kinds of GSTR-3B JSON responses, the cash and ITC ledger balances and the
 * auto-populated return data, onto the matching GSTR3B model objects. The two static methods share
 * no state and can be called in any order.
 */
using System;
using EvviTo.API;
using EvviTo.JsonModels;



namespace EvviTo.Core
{
    public partial class GSTR3BTools
    {
        /// <summary>
        /// Copies each tax head's cash ledger parts (tax, interest, penalty, fee, other, total) and
        /// the ITC balances onto gstr3b field by field.
        /// </summary>
        public static void ExtractCashItcBalanceDetail(CashITCBalanceJson CashItcBalanceJson, GSTR3B.ITCCashBalanceDetails gstr3b)
        {
            // The date is taken from the local clock when the copy runs, not from the response.
            // The "/" in the format is replaced by the current culture's date separator.
            gstr3b.BalanceAsOnDate = DateTime.Now.ToString("dd/MM/yyyy");
            // CashItcBalanceJson is read here without a null guard, so a null argument throws at
            // this line. The ?. guards below only cover missing nested sections.
            gstr3b.GSTIN = CashItcBalanceJson.gstin;

            // When cash_bal or a single head such as cess is missing, the null-conditional chain
            // writes null into the field. No default value is substituted.
            gstr3b.Cash_CessFee = CashItcBalanceJson?.cash_bal?.cess?.fee;
            gstr3b.Cash_CessInterest = CashItcBalanceJson?.cash_bal?.cess?.intr;
            gstr3b.Cash_CessOther = CashItcBalanceJson?.cash_bal?.cess?.oth;
            gstr3b.Cash_CessPenality = CashItcBalanceJson?.cash_bal?.cess?.pen;
            gstr3b.Cash_CessTax = CashItcBalanceJson?.cash_bal?.cess?.tx;
            gstr3b.Cash_CessTotalBalance = CashItcBalanceJson?.cash_bal?.cess_tot_bal;

            gstr3b.Cash_CgstFee = CashItcBalanceJson?.cash_bal?.cgst?.fee;
            gstr3b.Cash_CgstInterest = CashItcBalanceJson?.cash_bal?.cgst?.intr;
            gstr3b.Cash_CgstOther = CashItcBalanceJson?.cash_bal?.cgst?.oth;
            gstr3b.Cash_CgstPenality = CashItcBalanceJson?.cash_bal?.cgst?.pen;
            gstr3b.Cash_CgstTax = CashItcBalanceJson?.cash_bal?.cgst?.tx;
            gstr3b.Cash_CgstTotalBalance = CashItcBalanceJson?.cash_bal?.cgst_tot_bal;


            gstr3b.Cash_IgstFee = CashItcBalanceJson?.cash_bal?.igst?.fee;
            gstr3b.Cash_IgstInterest = CashItcBalanceJson?.cash_bal?.igst?.intr;
            gstr3b.Cash_IgstOther = CashItcBalanceJson?.cash_bal?.igst?.oth;
            gstr3b.Cash_IgstPenality = CashItcBalanceJson?.cash_bal?.igst?.pen;
            gstr3b.Cash_IgstTax = CashItcBalanceJson?.cash_bal?.igst?.tx;
            gstr3b.Cash_IgstTotalBalance = CashItcBalanceJson?.cash_bal?.igst_tot_bal;

            gstr3b.Cash_SgstFee = CashItcBalanceJson?.cash_bal?.sgst?.fee;
            gstr3b.Cash_SgstInterest = CashItcBalanceJson?.cash_bal?.sgst?.intr;
            gstr3b.Cash_SgstOther = CashItcBalanceJson?.cash_bal?.sgst?.oth;
            gstr3b.Cash_SgstPenality = CashItcBalanceJson?.cash_bal?.sgst?.pen;
            gstr3b.Cash_SgstTax = CashItcBalanceJson?.cash_bal?.sgst?.tx;
            gstr3b.Cash_SgstTotalBalance = CashItcBalanceJson?.cash_bal?.sgst_tot_bal;

            gstr3b.GSTIN = CashItcBalanceJson?.gstin;

            // Like the SGST line, these three reads guard itc_bal, so a response without
            // an ITC section leaves these fields null.
            gstr3b.Itc_CessBalance = CashItcBalanceJson?.itc_bal?.cess_bal;
            gstr3b.Itc_CgstBalance = CashItcBalanceJson?.itc_bal?.cgst_bal;
            gstr3b.Itc_IgstBalance = CashItcBalanceJson?.itc_bal?.igst_bal;
            gstr3b.Itc_SgstBalance = CashItcBalanceJson?.itc_bal?.sgst_bal;
        }

        /// <summary>
        /// Copies the auto-populated return's dates and, through ExtractLiablityITCDetails, its
        /// liability and ITC section onto gstr3b.
        /// </summary>
        public static void ExtractAutoPopulationDetail(Gstr3bAutoPopulatedJson jGSTR3B, GSTR3B.Gstr3BAutoPopulationDtls gstr3b)
        {
            // jGSTR3B itself is not null-checked here. When r3bautopop is absent, gstr3b is left
            // untouched.
            if (jGSTR3B.r3bautopop != null)
            {
                // This falls back to an empty string when liabitc or ret_period is missing, and
                // that value is what reaches ExtractLiablityITCDetails.
                string sRetPeriod = jGSTR3B?.r3bautopop?.liabitc?.ret_period ?? "";
                if (gstr3b == null)
                {
                    gstr3b = new GSTR3B.Gstr3BAutoPopulationDtls();
                    gstr3b.GSTIN = gstr3b?.GSTIN ?? "";
                    gstr3b.Gstr3BId = gstr3b.Gstr3BId;
                }

                // DateTime.MinValue marks a date the response did not supply. In that case the
                // value already held in gstr3b is kept instead of being overwritten.
                if (jGSTR3B.r3bautopop.r1fildt != DateTime.MinValue)
                    gstr3b.Gstr1FilingDate = jGSTR3B.r3bautopop.r1fildt;

                if (jGSTR3B.r3bautopop.r2bgendt != DateTime.MinValue)
                    gstr3b.Gstr2BGenerationDate = jGSTR3B.r3bautopop.r2bgendt;

                if (jGSTR3B.r3bautopop.r3bgendt != DateTime.MinValue)
                    gstr3b.Gstr3BGenerationDate = jGSTR3B.r3bautopop.r3bgendt;

                // Any exception from the liability/ITC extraction is caught and not rethrown. The
                // dates set above stay in place even when that step fails partway.
                try
                {
                    if (jGSTR3B.r3bautopop.liabitc != null)
                    {
                        ExtractLiablityITCDetails(jGSTR3B.r3bautopop.liabitc, gstr3b, sRetPeriod);

                    }
                }
                catch (Exception ex)
                {
                    string stackTrace = ex.StackTrace;
                }

            }
        }


    }
}
