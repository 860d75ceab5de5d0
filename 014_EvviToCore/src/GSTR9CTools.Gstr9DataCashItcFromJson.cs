/*
 * Copies figures from two parsed JSON payloads into Gstr9C model objects supplied by the caller.
 * The first method reads the GSTR9-to-9C block. For each of tables 5, 7, 9, 12 and 14 that is
 * present, it makes sure the matching table collection has a row and writes into that first row.
 * The second method fills a cash and ITC balance detail object field by field and stamps it with
 * the current date. Both methods change the objects passed in, return nothing and keep no state
 * between calls.
 */
using System;
using System.Linq;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    public static partial class GSTR9CTools
    {
        /// <summary>
        /// Does nothing when the payload or its gstr9_to_gstr9c block is null. Each table is then
        /// handled on its own, so a table missing from the JSON leaves the model's table untouched
        /// rather than cleared.
        /// </summary>
        public static void ExtractGstr9ToGstr9CJsonData(GSTR9ToGSTR9CJson jGSTR9To9C, Gstr9C gstr9C)
        {
            if (jGSTR9To9C != null && jGSTR9To9C.gstr9_to_gstr9c != null)
            {
                if (jGSTR9To9C.gstr9_to_gstr9c.table5 != null)
                {
                    // A table that has never been created, or has no rows, gets one new row tied
                    // to this statement's id. After that, every write goes to the first row only,
                    // and any further rows keep their values.
                    if (gstr9C.Table5_ReconciliationOfGrossTurnover == null || gstr9C.Table5_ReconciliationOfGrossTurnover.Count == 0)
                    {
                        // The new row carries the statement's Gstr9CId so it links back to this
                        // Gstr9C, and it exists before the read below so that write always has a
                        // target.
                        gstr9C.Table5_ReconciliationOfGrossTurnover = new System.Collections.ObjectModel.ObservableCollection<Gstr9C.Table5ReconciliationOfGrossTurnover>
                        {
                            new Gstr9C.Table5ReconciliationOfGrossTurnover
                            {
                                Gstr9CId = gstr9C.Gstr9CId
                            }
                        };
                    }

                    // FirstOrDefault cannot return null here, because the block above leaves at
                    // least one row in the collection.
                    var t5Obj = gstr9C.Table5_ReconciliationOfGrossTurnover.FirstOrDefault();
                    // A null declared turnover is written as 0, so once table5 is present this
                    // field is always overwritten.
                    t5Obj.AnnualTurnoverDeclaredInGstr9 = jGSTR9To9C.gstr9_to_gstr9c.table5?.annul_turn_decl ?? 0;
                }

                if (jGSTR9To9C.gstr9_to_gstr9c.table7 != null)
                {
                    if (gstr9C.Table7_ReconciliationOfTaxableTurnover == null || gstr9C.Table7_ReconciliationOfTaxableTurnover.Count == 0)
                    {
                        gstr9C.Table7_ReconciliationOfTaxableTurnover = new System.Collections.ObjectModel.ObservableCollection<Gstr9C.Table7ReconciliationOfTaxableTurnover>
                        {
                            new Gstr9C.Table7ReconciliationOfTaxableTurnover
                            {
                                Gstr9CId = gstr9C.Gstr9CId
                            }
                        };
                    }

                    var t7Obj = gstr9C.Table7_ReconciliationOfTaxableTurnover.FirstOrDefault();
                    // As with table 5, a null taxable turnover becomes 0 instead of keeping the
                    // earlier value.
                    t7Obj.TaxableTurnoverDeclaredInGstr9 = jGSTR9To9C.gstr9_to_gstr9c.table7?.tax_turn_annul ?? 0;
                }

                if (jGSTR9To9C.gstr9_to_gstr9c.table9 != null)
                {
                    if (gstr9C.Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable == null || gstr9C.Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable.Count == 0)
                    {
                        gstr9C.Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable = new System.Collections.ObjectModel.ObservableCollection<Gstr9C.Table9ReconciliationOfRateWiseLiabilityAndAmtPayable>
                        {
                            new Gstr9C.Table9ReconciliationOfRateWiseLiabilityAndAmtPayable
                            {
                                Gstr9CId = gstr9C.Gstr9CId
                            }
                        };
                    }

                    // The row may have been created just above even when the check below later
                    // skips every write, leaving a row with only its Gstr9CId set.
                    var t9Obj = gstr9C.Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable.FirstOrDefault();
                    // Without tot_amt_paid the four paid amounts keep their existing values. With
                    // it, each tax head goes to its own field and any null head is written as 0.
                    if (jGSTR9To9C.gstr9_to_gstr9c.table9.tot_amt_paid != null)
                    {
                        t9Obj.TotalAmtPaidCgst = jGSTR9To9C.gstr9_to_gstr9c.table9?.tot_amt_paid?.cgst ?? 0;
                        t9Obj.TotalAmtPaidSgst = jGSTR9To9C.gstr9_to_gstr9c.table9?.tot_amt_paid?.sgst ?? 0;
                        t9Obj.TotalAmtPaidIgst = jGSTR9To9C.gstr9_to_gstr9c.table9?.tot_amt_paid?.igst ?? 0;
                        t9Obj.TotalAmtPaidCess = jGSTR9To9C.gstr9_to_gstr9c.table9?.tot_amt_paid?.cess ?? 0;
                    }
                }

                if (jGSTR9To9C.gstr9_to_gstr9c.table12 != null)
                {
                    if (gstr9C.Table12_ReconciliationOfNetItc == null || gstr9C.Table12_ReconciliationOfNetItc.Count == 0)
                    {
                        gstr9C.Table12_ReconciliationOfNetItc = new System.Collections.ObjectModel.ObservableCollection<Gstr9C.Table12ReconciliationOfNetItc>
                        {
                            new Gstr9C.Table12ReconciliationOfNetItc
                            {
                                Gstr9CId = gstr9C.Gstr9CId
                            }
                        };
                    }

                    // Table 12 stores a single combined figure rather than one field per tax head
                    // as table 9 does.
                    var t12Obj = gstr9C.Table12_ReconciliationOfNetItc.FirstOrDefault();
                    if (jGSTR9To9C.gstr9_to_gstr9c.table12.itc_claimedfrom9 != null)
                    {
                        // The four heads are added into one total, with a null head counting as 0.
                        // For example, cgst 100, sgst 100, igst 50 and a null cess give 250. A
                        // null itc_claimedfrom9 leaves the earlier total in place.
                        t12Obj.ItcClaimInGstr9 = (jGSTR9To9C.gstr9_to_gstr9c.table12?.itc_claimedfrom9?.cgst ?? 0)
                            + (jGSTR9To9C.gstr9_to_gstr9c.table12?.itc_claimedfrom9?.sgst ?? 0)
                            + (jGSTR9To9C.gstr9_to_gstr9c.table12?.itc_claimedfrom9?.igst ?? 0)
                            + (jGSTR9To9C.gstr9_to_gstr9c.table12?.itc_claimedfrom9?.cess ?? 0);
                    }
                }

                if (jGSTR9To9C.gstr9_to_gstr9c.table14 != null)
                {
                    if (gstr9C.Table14_ReconciliationOfItcDeclInGstr9WithItcAvail == null || gstr9C.Table14_ReconciliationOfItcDeclInGstr9WithItcAvail.Count == 0)
                    {
                        gstr9C.Table14_ReconciliationOfItcDeclInGstr9WithItcAvail = new System.Collections.ObjectModel.ObservableCollection<Gstr9C.Table14ReconciliationOfItcDeclInGstr9WithItcAvail>
                        {
                            new Gstr9C.Table14ReconciliationOfItcDeclInGstr9WithItcAvail
                            {
                                Gstr9CId = gstr9C.Gstr9CId
                            }
                        };
                    }

                    // Same row-or-create and first-row rule as the tables above, applied to table
                    // 14.
                    var t14Obj = gstr9C.Table14_ReconciliationOfItcDeclInGstr9WithItcAvail.FirstOrDefault();
                    if (jGSTR9To9C.gstr9_to_gstr9c.table14.itc_claimedfrom9 != null)
                    {
                        // Same summing as table 12, with null heads counting as 0, written to this
                        // table's claimed field.
                        t14Obj.ItcClaimedInGstr9 = (jGSTR9To9C.gstr9_to_gstr9c.table14?.itc_claimedfrom9?.cgst ?? 0)
                            + (jGSTR9To9C.gstr9_to_gstr9c.table14?.itc_claimedfrom9?.sgst ?? 0)
                            + (jGSTR9To9C.gstr9_to_gstr9c.table14?.itc_claimedfrom9?.igst ?? 0)
                            + (jGSTR9To9C.gstr9_to_gstr9c.table14?.itc_claimedfrom9?.cess ?? 0);
                    }
                }
            }
        }

        /// <summary>
        /// Copies balances straight across without defaulting. Any missing link in a path such as
        /// cash_bal, a tax head or its component leaves the target field null rather than 0, unlike
        /// the first method.
        /// </summary>
        public static void ExtractCashItcBalanceDetail(CashITCBalanceJson CashItcBalanceJson, Gstr9C.ItcCashBalanceDetails gstr9C)
        {
            // The date comes from the local clock at the time of the call, not from the JSON. In a
            // .NET custom format the slashes become the current culture's date separator.
            gstr9C.BalanceAsOnDate = DateTime.Now.ToString("dd/MM/yyyy");
            gstr9C.GSTIN = CashItcBalanceJson.gstin;
            gstr9C.Cash_CessFee = CashItcBalanceJson?.cash_bal?.cess?.fee;
            gstr9C.Cash_CessInterest = CashItcBalanceJson?.cash_bal?.cess?.intr;
            gstr9C.Cash_CessOther = CashItcBalanceJson?.cash_bal?.cess?.oth;
            gstr9C.Cash_CessPenality = CashItcBalanceJson?.cash_bal?.cess?.pen;
            gstr9C.Cash_CessTax = CashItcBalanceJson?.cash_bal?.cess?.tx;
            // Each head's total balance is read from its own cash_bal field such as cess_tot_bal,
            // not added up from the components copied above it.
            gstr9C.Cash_CessTotalBalance = CashItcBalanceJson?.cash_bal?.cess_tot_bal;
            gstr9C.Cash_CgstFee = CashItcBalanceJson?.cash_bal?.cgst?.fee;
            gstr9C.Cash_CgstInterest = CashItcBalanceJson?.cash_bal?.cgst?.intr;
            gstr9C.Cash_CgstOther = CashItcBalanceJson?.cash_bal?.cgst?.oth;
            gstr9C.Cash_CgstPenality = CashItcBalanceJson?.cash_bal?.cgst?.pen;
            gstr9C.Cash_CgstTax = CashItcBalanceJson?.cash_bal?.cgst?.tx;
            // CGST follows the same fee, interest, other, penalty, tax and total layout as cess,
            // and so do IGST and SGST below.
            gstr9C.Cash_CgstTotalBalance = CashItcBalanceJson?.cash_bal?.cgst_tot_bal;
            gstr9C.Cash_IgstFee = CashItcBalanceJson?.cash_bal?.igst?.fee;
            gstr9C.Cash_IgstInterest = CashItcBalanceJson?.cash_bal?.igst?.intr;
            gstr9C.Cash_IgstOther = CashItcBalanceJson?.cash_bal?.igst?.oth;
            gstr9C.Cash_IgstPenality = CashItcBalanceJson?.cash_bal?.igst?.pen;
            gstr9C.Cash_IgstTax = CashItcBalanceJson?.cash_bal?.igst?.tx;
            gstr9C.Cash_IgstTotalBalance = CashItcBalanceJson?.cash_bal?.igst_tot_bal;
            gstr9C.Cash_SgstFee = CashItcBalanceJson?.cash_bal?.sgst?.fee;
            gstr9C.Cash_SgstInterest = CashItcBalanceJson?.cash_bal?.sgst?.intr;
            gstr9C.Cash_SgstOther = CashItcBalanceJson?.cash_bal?.sgst?.oth;
            gstr9C.Cash_SgstPenality = CashItcBalanceJson?.cash_bal?.sgst?.pen;
            gstr9C.Cash_SgstTax = CashItcBalanceJson?.cash_bal?.sgst?.tx;
            gstr9C.Cash_SgstTotalBalance = CashItcBalanceJson?.cash_bal?.sgst_tot_bal;
            // GSTIN is written twice in this method, and the value that remains is the one from
            // this line.
            gstr9C.GSTIN = CashItcBalanceJson?.gstin;
        }
    }
}
