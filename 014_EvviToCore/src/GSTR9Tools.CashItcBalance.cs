/*
 * Copies the cash balances of a CashITCBalanceJson object into a caller-supplied
 * Gstr9.ItcCashBalanceDetails in place, stamping the current date and, for each of the cess, CGST,
 * IGST and SGST heads, the fee, interest, other, penalty, tax and total values.
 */
using static EvviTo.Core.Gstr9;
using System;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    public partial class GSTR9Tools
    {
        public static void ExtractCashItcBalanceDetail(CashITCBalanceJson CashItcBalanceJson, Gstr9.ItcCashBalanceDetails gstr9)
        {
            // The date comes from the local clock at call time, not from the JSON, and the "/" in
            // the format becomes the current culture's date separator.
            gstr9.BalanceAsOnDate = DateTime.Now.ToString("dd/MM/yyyy");
            // Unlike the later lines this dereferences the source without ?., so a null source
            // throws NullReferenceException here before any balance is copied.
            gstr9.GSTIN = CashItcBalanceJson.gstin;
            // When cash_bal or a head is missing, the ?. chain yields null and that null
            // overwrites whatever the target field held.
            gstr9.Cash_CessFee = CashItcBalanceJson?.cash_bal?.cess?.fee;
            gstr9.Cash_CessInterest = CashItcBalanceJson?.cash_bal?.cess?.intr;
            gstr9.Cash_CessOther = CashItcBalanceJson?.cash_bal?.cess?.oth;
            gstr9.Cash_CessPenality = CashItcBalanceJson?.cash_bal?.cess?.pen;
            gstr9.Cash_CessTax = CashItcBalanceJson?.cash_bal?.cess?.tx;
            // Totals are copied as given, not summed from the five components above.
            gstr9.Cash_CessTotalBalance = CashItcBalanceJson?.cash_bal?.cess_tot_bal;

            gstr9.Cash_CgstFee = CashItcBalanceJson?.cash_bal?.cgst?.fee;
            gstr9.Cash_CgstInterest = CashItcBalanceJson?.cash_bal?.cgst?.intr;
            gstr9.Cash_CgstOther = CashItcBalanceJson?.cash_bal?.cgst?.oth;
            gstr9.Cash_CgstPenality = CashItcBalanceJson?.cash_bal?.cgst?.pen;
            gstr9.Cash_CgstTax = CashItcBalanceJson?.cash_bal?.cgst?.tx;
            gstr9.Cash_CgstTotalBalance = CashItcBalanceJson?.cash_bal?.cgst_tot_bal;

            gstr9.Cash_IgstFee = CashItcBalanceJson?.cash_bal?.igst?.fee;
            gstr9.Cash_IgstInterest = CashItcBalanceJson?.cash_bal?.igst?.intr;
            gstr9.Cash_IgstOther = CashItcBalanceJson?.cash_bal?.igst?.oth;
            gstr9.Cash_IgstPenality = CashItcBalanceJson?.cash_bal?.igst?.pen;
            gstr9.Cash_IgstTax = CashItcBalanceJson?.cash_bal?.igst?.tx;
            gstr9.Cash_IgstTotalBalance = CashItcBalanceJson?.cash_bal?.igst_tot_bal;

            gstr9.Cash_SgstFee = CashItcBalanceJson?.cash_bal?.sgst?.fee;
            gstr9.Cash_SgstInterest = CashItcBalanceJson?.cash_bal?.sgst?.intr;
            gstr9.Cash_SgstOther = CashItcBalanceJson?.cash_bal?.sgst?.oth;
            gstr9.Cash_SgstPenality = CashItcBalanceJson?.cash_bal?.sgst?.pen;
            gstr9.Cash_SgstTax = CashItcBalanceJson?.cash_bal?.sgst?.tx;
            gstr9.Cash_SgstTotalBalance = CashItcBalanceJson?.cash_bal?.sgst_tot_bal;

            gstr9.GSTIN = CashItcBalanceJson?.gstin;
            
        }
    }
}
