/*
 * Converts CMP08 return data between the form model CMP08 and the JSON model CMP08Json in both
 * directions, and copies a cash-balance JSON into a form-side balance object. AssignDetailstoJson
 * and AssignOffsettojson both write into one caller-supplied CMP08Json. The first builds table3
 * from the first row of Table3_AmountLiableToPayDetails, and the second builds the offset list
 * from TaxPayableAndOffsetDetails; neither touches what the other writes, so they can run in
 * either order. ExtractDetailFromJson goes the other way: it rebuilds the form's table3, table4,
 * tax-payable and cash-paid collections from whichever JSON sections are present. Both Assign
 * methods treat missing form amounts as 0 and round every amount they write to two decimals.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
/// <summary>
/// Holds no state. Every method is static and works only on the objects passed in, changing its
/// target argument in place rather than returning a new object, so the caller must supply a
/// non-null target.
/// </summary>
public class CMP08Tool
    {
        /// <summary>
        ///  The function assigns details of the CMP08 Class to the Json
        /// </summary>
        /// <param name="cmp08"> Class of Details filled in the form  </param>
        /// <param name="jCMP08"> Json of the Details in the required Format </param>
        public static void AssignDetailstoJson(CMP08 cmp08, JsonModels.CMP08Json jCMP08)
        {
            // Code for Table 3: AMOUNT LIABLE TO BE PAID HAS BEEN DECLARED AS UNDER:
            if (cmp08.Table3_AmountLiableToPayDetails != null)
            {
                // Only the first row is used. An empty collection makes FirstOrDefault return
                // null, every liableToPay?.X ?? 0 below then yields 0, and no table3 is written; a
                // null collection skips the whole block the same way.
                CMP08.Table3AmountLiableToPay liableToPay = cmp08.Table3_AmountLiableToPayDetails.FirstOrDefault();

                // table3 is created only if at least one of the 18 amounts is non-zero, and a
                // negative amount counts too. For example, if every amount is zero except
                // InterestCgst = 5.5, table3 is created with only intr_pay filled, as iamt 0, camt
                // 5.5, samt 0 and csamt 0.
                if ((liableToPay?.OutSupplyTaxableValue ?? 0) != 0.0 || (liableToPay?.OutSupplyCgst ?? 0) != 0.0 || (liableToPay?.OutSupplySgst ?? 0) != 0.00 || (liableToPay?.OutServiceTaxableValue ?? 0) != 0.0 || (liableToPay?.OutServiceSupplyCgst ?? 0) != 0.00 || (liableToPay?.OutServiceSupplySgst ?? 0) != 0.00 || (liableToPay?.OutEcomTaxableValue ?? 0) != 0.0 || (liableToPay?.OutEcomSupplyCgst ?? 0) != 0.00 || (liableToPay?.OutEcomSupplySgst ?? 0) != 0.00 || (liableToPay?.InSupplyTaxableValue ?? 0) != 0.0 || (liableToPay?.InSupplyIgst ?? 0) != 0.0 || (liableToPay?.InSupplyCgst ?? 0) != 0.0 || (liableToPay?.InSupplySgst ?? 0) != 0.00 || (liableToPay?.InSupplyCess ?? 0) != 0.0 || (liableToPay?.InterestIgst ?? 0) != 0.0 || (liableToPay?.InterestCgst ?? 0) != 0.00 || (liableToPay?.InterestSgst ?? 0) != 0.00 || (liableToPay?.InterestCess ?? 0) != 0.00)
                {
                    // Replaces any table3 already on jCMP08, so sections written by an earlier
                    // call are discarded. In the new object, a section whose own amounts are all
                    // zero stays null.
                    jCMP08.table3 = new CMP08Json.Table3();

                    //Outward supply (Other than Reverse Charge Mechanism)
                    if ((liableToPay?.OutSupplyTaxableValue ?? 0) != 0.0 || (liableToPay?.OutSupplyCgst ?? 0) != 0.00 || (liableToPay?.OutSupplySgst ?? 0) != 0.00)
                        {
                        // Each sub-object is created only when one of its own amounts is non-zero,
                        // so a zero section is left null even when table3 exists.
                        jCMP08.table3.out_sup = new CMP08Json.TaxValWithCgstSgst();
                        // Each amount is cast to double and rounded with Math.Round(value, 2),
                        // which by default sends midpoints to the even digit. For example, 10.125
                        // becomes 10.12, while 10.375 becomes 10.38.
                        jCMP08.table3.out_sup.tax_val = Math.Round((double)(liableToPay?.OutSupplyTaxableValue ?? 0), 2);
                        jCMP08.table3.out_sup.camt = Math.Round((double)(liableToPay?.OutSupplyCgst ?? 0), 2);
                        jCMP08.table3.out_sup.samt = Math.Round((double)(liableToPay?.OutSupplySgst ?? 0), 2);
                    }

                    //Outward supplies on which tax is to be paid by the deemed supplier (u/s 9(5) of CGST Act, 2017)
                    if ((liableToPay?.OutServiceTaxableValue ?? 0) != 0.0 || (liableToPay?.OutServiceSupplyCgst ?? 0) != 0.00 || (liableToPay?.OutServiceSupplySgst ?? 0) != 0.00)
                    {
                        // The deemed-supplier section follows the same pattern: it is created when
                        // any of its three amounts is non-zero, and each amount is rounded to two
                        // decimals.
                        jCMP08.table3.out_ser = new CMP08Json.TaxValWithCgstSgst();
                        jCMP08.table3.out_ser.tax_val = Math.Round((double)(liableToPay?.OutServiceTaxableValue ?? 0), 2);
                        jCMP08.table3.out_ser.camt = Math.Round((double)(liableToPay?.OutServiceSupplyCgst ?? 0), 2);
                        jCMP08.table3.out_ser.samt = Math.Round((double)(liableToPay?.OutServiceSupplySgst ?? 0), 2);
                    }

                    //Outward supplies made through E-Commerce operator on which tax is to be paid by the operator (u/s 52)
                    if ((liableToPay?.OutEcomTaxableValue ?? 0) != 0.0 || (liableToPay?.OutEcomSupplyCgst ?? 0) != 0.00 || (liableToPay?.OutEcomSupplySgst ?? 0) != 0.00)
                    {
                        // Created when any of the three e-commerce amounts is non-zero.
                        jCMP08.table3.out_ecom = new CMP08Json.TaxValWithCgstSgst();
                        jCMP08.table3.out_ecom.tax_val = Math.Round((double)(liableToPay?.OutEcomTaxableValue ?? 0), 2);
                    }

                    //Inward supplies liable to reverse charge
                    if ((liableToPay?.InSupplyTaxableValue ?? 0) != 0.0 || (liableToPay?.InSupplyIgst ?? 0) != 0.00 || (liableToPay?.InSupplyCgst ?? 0) != 0.00 || (liableToPay?.InSupplySgst ?? 0) != 0.00 || (liableToPay?.InSupplyCess ?? 0) != 0.00)
                    {
                        // Reverse-charge inward supplies use the shape that also carries IGST and
                        // cess. Any one of its five amounts being non-zero creates it, and a
                        // missing amount is written as 0 beside the others.
                        jCMP08.table3.in_sup = new CMP08Json.TaxValWithIgstCgstSgstCess();
                        jCMP08.table3.in_sup.tax_val = Math.Round((double)(liableToPay?.InSupplyTaxableValue ?? 0), 2);
                        jCMP08.table3.in_sup.iamt = Math.Round((double)(liableToPay?.InSupplyIgst ?? 0), 2);
                        jCMP08.table3.in_sup.camt = Math.Round((double)(liableToPay?.InSupplyCgst ?? 0), 2);
                        jCMP08.table3.in_sup.samt = Math.Round((double)(liableToPay?.InSupplySgst ?? 0), 2);
                        jCMP08.table3.in_sup.csamt = Math.Round((double)(liableToPay?.InSupplyCess ?? 0), 2);
                    }

                    //Interest, if any 
                    if ((liableToPay?.InterestIgst ?? 0) != 0.0 || (liableToPay?.InterestCgst ?? 0) != 0.00 || liableToPay?.InterestSgst > 0 || (liableToPay?.InterestCess ?? 0) != 0.00)
                    {
                        // Interest has no taxable value, so it uses the type without tax_val and
                        // carries four heads only.
                        jCMP08.table3.intr_pay = new CMP08Json.TaxWithIgstCgstSgstCess();
                        jCMP08.table3.intr_pay.iamt = Math.Round((double)(liableToPay?.InterestIgst ?? 0), 2);
                        jCMP08.table3.intr_pay.camt = Math.Round((double)(liableToPay?.InterestCgst ?? 0), 2);
                        jCMP08.table3.intr_pay.samt = Math.Round((double)(liableToPay?.InterestSgst ?? 0), 2);
                        jCMP08.table3.intr_pay.csamt = Math.Round((double)(liableToPay?.InterestCess ?? 0), 2);
                    }
                }
            }
        }


        /// <summary>
        ///  The function assigns offsets of the CMP08 Class to the Json
        /// </summary>
        /// <param name="cmp08"> Class of Details filled in the form  </param>
        /// <param name="jCMP08">  Json of the Details in the required Format </param>
        public static void AssignOffsettojson(CMP08 cmp08, JsonModels.CMP08Json jCMP08)
        {
            // Code for Table 4: OFFSET OF TAX, INTEREST AND OTHER PAYMENT:

            if (cmp08?.TaxPayableAndOffsetDetails?.Count > 0 && cmp08.TaxPayableAndOffsetDetails != null)
            {
                // Replaces any earlier offset list. The list is only created when the source list
                // has at least one entry, so with a null cmp08 or an empty list jCMP08.offset
                // keeps whatever it held before the call.
                jCMP08.offset = new List<CMP08Json.Offset>();

                // Entries are visited in source order, and each kept entry adds one Offset, so
                // skipped entries leave no gap and the offset count can be smaller than the source
                // count.
                foreach (var tableSeven in cmp08.TaxPayableAndOffsetDetails)
                {
                    // Skip entries without a transaction code and with nothing payable
                    if (tableSeven.TransactionCode <= 0 && (tableSeven.IgstTaxPayable ?? 0) <= 0 && (tableSeven.IgstInterestPayable ?? 0) <= 0 && (tableSeven.IgstPenaltyPayable ?? 0) <= 0 && (tableSeven.IgstLateFeePayable ?? 0) <= 0 && (tableSeven.IgstOthersPayable ?? 0) <= 0 && (tableSeven.CgstTaxPayable ?? 0) <= 0 && (tableSeven.CgstInterestPayable ?? 0) <= 0 && (tableSeven.CgstPenaltyPayable ?? 0) <= 0 && (tableSeven.CgstLateFeePayable ?? 0) <= 0 && (tableSeven.CgstOthersPayable ?? 0) <= 0 && (tableSeven.SgstTaxPayable ?? 0) <= 0 && (tableSeven.SgstInterestPayable ?? 0) <= 0 && (tableSeven.SgstPenaltyPayable ?? 0) <= 0 && (tableSeven.SgstLateFeePayable ?? 0) <= 0 && (tableSeven.SgstOthersPayable ?? 0) <= 0 && (tableSeven.CessTaxPayable ?? 0) <= 0 && (tableSeven.CessInterestPayable ?? 0) <= 0 && (tableSeven.CessPenaltyPayable ?? 0) <= 0 && (tableSeven.CessLateFeePayable ?? 0) <= 0 && (tableSeven.CessOthersPayable ?? 0) <= 0)
                    { continue; }
                    //For All Other Entries
                    JsonModels.CMP08Json.Offset offset = new JsonModels.CMP08Json.Offset();

                    // An entry reaching here has either a positive TransactionCode or at least one
                    // positive payable amount. For example, code 0 with only IgstTaxPayable = 100
                    // is kept, while code 0 with every payable at 0 or below is dropped. The code
                    // is copied unchanged.
                    offset.trancd = tableSeven.TransactionCode;

                    // The payable amounts only decide whether the entry is kept; the offset itself
                    // carries the paid-by-cash amounts. For each head only tax, interest, late fee
                    // and total are written, each defaulting to 0 and rounded to two decimals.
                    offset.igst = new CMP08Json.TaxInterestFeesTotal();
                    offset.igst.tx = Math.Round((double)(tableSeven?.IgstTaxPaidByCash ?? 0), 2);
                    offset.igst.intr = Math.Round((double)(tableSeven?.IgstInterestPaidByCash ?? 0), 2);
                    offset.igst.fee = Math.Round((double)(tableSeven?.IgstLateFeePaidByCash ?? 0), 2);
                    offset.igst.tot = Math.Round((double)(tableSeven?.IgstTotalPaidByCash ?? 0), 2);

                    // CGST, SGST and cess repeat the IGST mapping field for field, each in a fresh
                    // TaxInterestFeesTotal, so the four heads never share one object.
                    offset.cgst = new CMP08Json.TaxInterestFeesTotal();
                    offset.cgst.tx = Math.Round((double)(tableSeven?.CgstTaxPaidByCash ?? 0), 2);
                    offset.cgst.intr = Math.Round((double)(tableSeven?.CgstInterestPaidByCash ?? 0), 2);
                    offset.cgst.fee = Math.Round((double)(tableSeven?.CgstLateFeePaidByCash ?? 0), 2);
                    offset.cgst.tot = Math.Round((double)(tableSeven?.CgstTotalPaidByCash ?? 0), 2);

                    offset.sgst = new CMP08Json.TaxInterestFeesTotal();
                    offset.sgst.tx = Math.Round((double)(tableSeven?.SgstTaxPaidByCash ?? 0), 2);
                    offset.sgst.intr = Math.Round((double)(tableSeven?.SgstInterestPaidByCash ?? 0), 2);
                    offset.sgst.fee = Math.Round((double)(tableSeven?.SgstLateFeePaidByCash ?? 0), 2);
                    offset.sgst.tot = Math.Round((double)(tableSeven?.SgstTotalPaidByCash ?? 0), 2);

                    offset.cess = new CMP08Json.TaxInterestFeesTotal();
                    offset.cess.tx = Math.Round((double)(tableSeven?.CessTaxPaidByCash ?? 0), 2);
                    offset.cess.intr = Math.Round((double)(tableSeven?.CessInterestPaidByCash ?? 0), 2);
                    offset.cess.fee = Math.Round((double)(tableSeven?.CessLateFeePaidByCash ?? 0), 2);
                    offset.cess.tot = Math.Round((double)(tableSeven?.CessTotalPaidByCash ?? 0), 2);

                    jCMP08.offset.Add(offset);
                }
            }
        }


        /// <summary>
        ///  The function Extracts Json to the Details of  CMP08 Class (which is to be shown in the form)
        /// </summary>
        /// <param name="jCMP08"> Json of the Details in the required Format </param>
        /// <param name="cmp08"> Class of Details filled in the form  (which is to be shown) </param>
        public static void ExtractDetailFromJson(JsonModels.CMP08Json jCMP08, CMP08 cmp08)
        {
            // If Json is assignable
            if (jCMP08 != null)
            {
                //Assiging the Value of Details to the Form
                cmp08.IsNil = jCMP08?.isnil ?? "";
                // With a null jCMP08 the outer check leaves cmp08 untouched. Otherwise cmp08 must
                // be non-null, since the first assignment dereferences it, and missing header
                // strings become empty strings rather than null.
                cmp08.Arn = jCMP08?.arn ?? "";
                cmp08.ArnDate = jCMP08?.arn_dt ?? "";
                cmp08.ArnDate = jCMP08?.arn_dt ?? "";


                //table3 for AMOUNT LIABLE TO BE PAID
                if (jCMP08.table3 != null)
                {
                    //Adding Values of Details if table3 is not Empty
                    cmp08.Table3_AmountLiableToPayDetails = new ObservableCollection<CMP08.Table3AmountLiableToPay>();

                    //Assigning CMP08 as a Class of Table3_AmountLiableToPayDetails  i.e CMP08.Table3AmountLiableToPay liableToPay = new CMP08.Table3AmountLiableToPay()
                    CMP08.Table3AmountLiableToPay liableToPay = new CMP08.Table3AmountLiableToPay();

                    // The table3 collection is replaced by a new one holding exactly one row, and
                    // only when table3 is present; otherwise the form keeps its previous rows. The
                    // row takes whatever Cmp08Id the form object holds at the time of the call.
                    liableToPay.Cmp08Id = cmp08.Cmp08Id;
                    //Adding the details of out_sup when it is not empty
                    if (jCMP08.table3.out_sup != null)
                    {
                        // The fields of a missing section are not written, so they keep the
                        // defaults of a freshly constructed Table3AmountLiableToPay. These field
                        // pairs mirror the ones AssignDetailstoJson writes, so a row read here can
                        // be written back to the same JSON names.
                        liableToPay.OutSupplyTaxableValue = jCMP08.table3.out_sup?.tax_val ?? 0.00;
                        liableToPay.OutSupplyCgst = jCMP08.table3.out_sup?.camt ?? 0.00;
                        liableToPay.OutSupplySgst = jCMP08.table3.out_sup?.samt ?? 0.00;
                    }

                    //Adding the details of out_ser when it is not empty
                    if (jCMP08.table3.out_ser != null)
                    {
                        // The same copy applies to the deemed-supplier section, with 0.00 for any
                        // null amount.
                        liableToPay.OutServiceTaxableValue = jCMP08.table3.out_ser?.tax_val ?? 0.00;
                        liableToPay.OutServiceSupplyCgst = jCMP08.table3.out_ser?.camt ?? 0.00;
                        liableToPay.OutServiceSupplySgst = jCMP08.table3.out_ser?.samt ?? 0.00;
                    }

                    //Adding the details of out_ecom when it is not empty
                    if (jCMP08.table3.out_ecom != null)
                    {
                        liableToPay.OutEcomTaxableValue = jCMP08.table3.out_ecom?.tax_val ?? 0.00;
                    }

                    //Adding the details of in_sup to the when it is not empty
                    if (jCMP08.table3.in_sup != null)
                    {
                        // Reverse-charge inward supplies bring back all five amounts, including
                        // IGST and cess, which the outward sections do not carry.
                        liableToPay.InSupplyTaxableValue = jCMP08.table3.in_sup?.tax_val ?? 0.00;
                        liableToPay.InSupplyCgst = jCMP08.table3.in_sup?.camt ?? 0.00;
                        liableToPay.InSupplySgst = jCMP08.table3.in_sup?.samt ?? 0.00;
                        liableToPay.InSupplyIgst = jCMP08.table3.in_sup?.iamt ?? 0.00;
                        liableToPay.InSupplyCess = jCMP08.table3.in_sup?.csamt ?? 0.00;
                    }

                    //Adding the details of intr_pay to the when it is not empty
                    if (jCMP08.table3.intr_pay != null)
                    {
                        // Interest maps four heads and has no taxable value to copy.
                        liableToPay.InterestCgst = jCMP08.table3.intr_pay?.camt ?? 0.00;
                        liableToPay.InterestSgst = jCMP08.table3.intr_pay?.samt ?? 0.00;
                        liableToPay.InterestIgst = jCMP08.table3.intr_pay?.iamt ?? 0.00;
                        liableToPay.InterestCess = jCMP08.table3.intr_pay?.csamt ?? 0.00;
                    }

                    //Adding the details of tax_pay to the when it is not empty
                    if (jCMP08.table3.tax_pay != null)
                    {
                        // tax_pay holds totals that AssignDetailstoJson never writes; in this
                        // class they are only read back here into the TotalTaxPayable fields.
                        liableToPay.TotalTaxPayableTaxableValue = jCMP08.table3.tax_pay?.tax_val ?? 0.00;
                        liableToPay.TotalTaxPayableCgst = jCMP08.table3.tax_pay?.camt ?? 0.00;
                        liableToPay.TotalTaxPayableSgst = jCMP08.table3.tax_pay?.samt ?? 0.00;
                        liableToPay.TotalTaxPayableIgst = jCMP08.table3.tax_pay?.iamt ?? 0.00;
                        liableToPay.TotalTaxPayableCess = jCMP08.table3.tax_pay?.csamt ?? 0.00;
                    }

                    // Adding the class to the Table3_AmountLiableToPayDetails
                    cmp08.Table3_AmountLiableToPayDetails.Add(liableToPay);
                }

                // Table4_TaxPayableAndPaidDetails for reverse charge and negative liability details
                if (jCMP08.table4 != null)
                {
                    // Like table3, table4 becomes a single-row collection and is replaced only
                    // when it is present in the JSON. No method in this class writes table4, so
                    // its data only flows from JSON to form.
                    cmp08.Table4_TaxPayableAndPaidDetails = new ObservableCollection<CMP08.Table4TaxPayableAndPaid>();

                    //Assigning CMP08 as a Class of Table4_TaxPayableAndPaidDetails
                    CMP08.Table4TaxPayableAndPaid tableFour = new CMP08.Table4TaxPayableAndPaid();

                    // The row takes the form's current Cmp08Id, the same way the table3 row does.
                    tableFour.Cmp08Id = cmp08.Cmp08Id;

                    //Adding the details of rchrg in the when it is not empty
                    if (jCMP08.table4.rchrg != null)
                    {
                        // A missing rchrg leaves the four ReverseCharge fields at their defaults
                        // instead of setting them to 0.
                        tableFour.ReverseChargeCgst = jCMP08.table4.rchrg?.camt ?? 0.00;
                        tableFour.ReverseChargeSgst = jCMP08.table4.rchrg?.samt ?? 0.00;
                        tableFour.ReverseChargeIgst = jCMP08.table4.rchrg?.iamt ?? 0.00;
                        tableFour.ReverseChargeCess = jCMP08.table4.rchrg?.csamt ?? 0.00;
                    }

                    //Adding the details of otr_rchrg in the when it is not empty
                    if (jCMP08.table4.otr_rchrg != null)
                    {
                        // Other-reverse-charge amounts are copied the same way, head by head.
                        tableFour.OtherReverseChargeCgst = jCMP08.table4.otr_rchrg?.camt ?? 0.00;
                        tableFour.OtherReverseChargeSgst = jCMP08.table4.otr_rchrg?.samt ?? 0.00;
                        tableFour.OtherReverseChargeIgst = jCMP08.table4.otr_rchrg?.iamt ?? 0.00;
                        tableFour.OtherReverseChargeCess = jCMP08.table4.otr_rchrg?.csamt ?? 0.00;
                    }

                    // neg_liab?. lets a missing neg_liab skip both negative-liability blocks;
                    // inside them neg_liab is known to be non-null, so it is read directly.
                    if (jCMP08.table4.neg_liab?.rchrg != null)
                    {
                        tableFour.NegativeLiabilitiesReverseChargeCgst = jCMP08.table4.neg_liab.rchrg?.camt ?? 0.00;
                        tableFour.NegativeLiabilitiesReverseChargeSgst = jCMP08.table4.neg_liab.rchrg?.samt ?? 0.00;
                        tableFour.NegativeLiabilitiesReverseChargeIgst = jCMP08.table4.neg_liab.rchrg?.iamt ?? 0.00;
                        tableFour.NegativeLiabilitiesReverseChargeCess = jCMP08.table4.neg_liab.rchrg?.csamt ?? 0.00;
                    }

                    // This check is independent of the one above, so either negative-liability
                    // part can be present without the other.
                    if (jCMP08.table4.neg_liab?.otr_rchrg != null)
                    {
                        tableFour.NegativeLiabilitiesOtherReverseChargeCgst = jCMP08.table4.neg_liab.otr_rchrg?.camt ?? 0.00;
                        tableFour.NegativeLiabilitiesOtherReverseChargeSgst = jCMP08.table4.neg_liab.otr_rchrg?.samt ?? 0.00;
                        tableFour.NegativeLiabilitiesOtherReverseChargeIgst = jCMP08.table4.neg_liab.otr_rchrg?.iamt ?? 0.00;
                        tableFour.NegativeLiabilitiesOtherReverseChargeCess = jCMP08.table4.neg_liab.otr_rchrg?.csamt ?? 0.00;
                    }

                    cmp08.Table4_TaxPayableAndPaidDetails.Add(tableFour);
                }

                //If taxpay is not Empty
                if (jCMP08.taxpay != null)
                {
                    // Each taxpay element becomes one TaxPayableAndOffset, in JSON order. This is
                    // the collection AssignOffsettojson reads to build the offset list, and it is
                    // replaced only when taxpay is present.
                    cmp08.TaxPayableAndOffsetDetails = new ObservableCollection<CMP08.TaxPayableAndOffset>();

                    // The elements must be non-null, because trancd and trandate are read from
                    // taxpay without ?.
                    foreach (JsonModels.CMP08Json.TaxPay taxpay in jCMP08.taxpay)
                    {
                        CMP08.TaxPayableAndOffset tbSeven = new CMP08.TaxPayableAndOffset();
                        tbSeven.Cmp08Id = cmp08.Cmp08Id;
                        tbSeven.TransactionCode = taxpay.trancd;

                        // Only codes 30002 and 30003 get a description. Any other code leaves
                        // TransactionDescription at whatever default a new TaxPayableAndOffset
                        // has.
                        if (tbSeven.TransactionCode == 30002) { tbSeven.TransactionDescription = "OTHER THAN REVERSE CHARGE"; }
                        else if (tbSeven.TransactionCode == 30003) { tbSeven.TransactionDescription = "REVERSE CHARGE"; }
                        tbSeven.TransactionDate = taxpay.trandate;

                        // A missing tax head (igst, cgst, sgst or cess) turns all six of its
                        // amounts into 0, including the total, which is copied as given and not
                        // recomputed.
                        tbSeven.IgstTaxPayable = taxpay?.igst?.tx ?? 0;
                        tbSeven.IgstInterestPayable = taxpay?.igst?.intr ?? 0;
                        tbSeven.IgstPenaltyPayable = taxpay?.igst?.pen ?? 0;
                        tbSeven.IgstLateFeePayable = taxpay?.igst?.fee ?? 0;
                        tbSeven.IgstOthersPayable = taxpay?.igst?.oth ?? 0;
                        tbSeven.IgstTotalPayable = taxpay?.igst?.tot ?? 0;

                        // CGST uses the same six-field mapping as IGST.
                        tbSeven.CgstTaxPayable = taxpay?.cgst?.tx ?? 0;
                        tbSeven.CgstInterestPayable = taxpay?.cgst?.intr ?? 0;
                        tbSeven.CgstPenaltyPayable = taxpay?.cgst?.pen ?? 0;
                        tbSeven.CgstLateFeePayable = taxpay?.cgst?.fee ?? 0;
                        tbSeven.CgstOthersPayable = taxpay?.cgst?.oth ?? 0;
                        tbSeven.CgstTotalPayable = taxpay?.cgst?.tot ?? 0;

                        // SGST uses the same six-field mapping as IGST.
                        tbSeven.SgstTaxPayable = taxpay?.sgst?.tx ?? 0;
                        tbSeven.SgstInterestPayable = taxpay?.sgst?.intr ?? 0;
                        tbSeven.SgstPenaltyPayable = taxpay?.sgst?.pen ?? 0;
                        tbSeven.SgstLateFeePayable = taxpay?.sgst?.fee ?? 0;
                        tbSeven.SgstOthersPayable = taxpay?.sgst?.oth ?? 0;
                        tbSeven.SgstTotalPayable = taxpay?.sgst?.tot ?? 0;

                        // Cess uses the same six-field mapping as IGST.
                        tbSeven.CessTaxPayable = taxpay?.cess?.tx ?? 0;
                        tbSeven.CessInterestPayable = taxpay?.cess?.intr ?? 0;
                        tbSeven.CessPenaltyPayable = taxpay?.cess?.pen ?? 0;
                        tbSeven.CessLateFeePayable = taxpay?.cess?.fee ?? 0;
                        tbSeven.CessOthersPayable = taxpay?.cess?.oth ?? 0;
                        tbSeven.CessTotalPayable = taxpay?.cess?.tot ?? 0;

                        // The rows built here fill only the payable fields and leave the
                        // paid-by-cash fields at their defaults.
                        cmp08.TaxPayableAndOffsetDetails.Add(tbSeven);
                    }
                }


                // If tax_paid and its cash payments are not Empty
                if (jCMP08.tax_paid != null && jCMP08.tax_paid.pd_by_cash != null)
                {
                    // Both tax_paid and its pd_by_cash list are required. Each cash payment
                    // becomes one TaxPaid row in order, and the collection is replaced only in
                    // that case.
                    cmp08.TaxPaidDetails = new ObservableCollection<CMP08.TaxPaid>();

                    // The elements of pd_by_cash must be non-null, since trancd and liab_id are
                    // read from them directly.
                    foreach (JsonModels.CMP08Json.TaxPaid.PaidByCash tax_paid in jCMP08.tax_paid.pd_by_cash)
                    {
                        CMP08.TaxPaid tbEight = new CMP08.TaxPaid();

                        // Each row takes the form's current Cmp08Id, as in the other collections.
                        tbEight.Cmp08Id = cmp08.Cmp08Id;
                        // A missing debit_id becomes an empty string, and a missing trandate below
                        // is handled the same way.
                        tbEight.DebitID = tax_paid?.debit_id ?? "";
                        tbEight.TransactionCode = tax_paid.trancd;
                        tbEight.LiabilityID = tax_paid.liab_id;
                        tbEight.TransactionDate = tax_paid?.trandate ?? "";

                        // Each head copies tax, interest, late fee, penalty, others and total,
                        // with 0 for a missing head or amount; the order differs from the taxpay
                        // mapping, but each field pairs with the same JSON name.
                        tbEight.CgstTaxPaidByCash = tax_paid?.cgst?.tx ?? 0;
                        tbEight.CgstInterestPaidByCash = tax_paid?.cgst?.intr ?? 0;
                        tbEight.CgstLateFeesPaidByCash = tax_paid?.cgst?.fee ?? 0;
                        tbEight.CgstPenaltyPaidByCash = tax_paid?.cgst?.pen ?? 0;
                        tbEight.CgstOthersPaidByCash = tax_paid?.cgst?.oth ?? 0;
                        tbEight.CgstTotalPaidByCash = tax_paid?.cgst?.tot ?? 0;

                        // SGST follows the CGST mapping.
                        tbEight.SgstTaxPaidByCash = tax_paid?.sgst?.tx ?? 0;
                        tbEight.SgstInterestPaidByCash = tax_paid?.sgst?.intr ?? 0;
                        tbEight.SgstLateFeesPaidByCash = tax_paid?.sgst?.fee ?? 0;
                        tbEight.SgstPenaltyPaidByCash = tax_paid?.sgst?.pen ?? 0;
                        tbEight.SgstOthersPaidByCash = tax_paid?.sgst?.oth ?? 0;
                        tbEight.SgstTotalPaidByCash = tax_paid?.sgst?.tot ?? 0;

                        // IGST follows the CGST mapping.
                        tbEight.IgstTaxPaidByCash = tax_paid?.igst?.tx ?? 0;
                        tbEight.IgstInterestPaidByCash = tax_paid?.igst?.intr ?? 0;
                        tbEight.IgstLateFeesPaidByCash = tax_paid?.igst?.fee ?? 0;
                        tbEight.IgstPenaltyPaidByCash = tax_paid?.igst?.pen ?? 0;
                        tbEight.IgstOthersPaidByCash = tax_paid?.igst?.oth ?? 0;
                        tbEight.IgstTotalPaidByCash = tax_paid?.igst?.tot ?? 0;

                        // Cess follows the CGST mapping.
                        tbEight.CessTaxPaidByCash = tax_paid?.cess?.tx ?? 0;
                        tbEight.CessInterestPaidByCash = tax_paid?.cess?.intr ?? 0;
                        tbEight.CessLateFeesPaidByCash = tax_paid?.cess?.fee ?? 0;
                        tbEight.CessPenaltyPaidByCash = tax_paid?.cess?.pen ?? 0;
                        tbEight.CessOthersPaidByCash = tax_paid?.cess?.oth ?? 0;
                        tbEight.CessTotalPaidByCash = tax_paid?.cess?.tot ?? 0;

                        cmp08.TaxPaidDetails.Add(tbEight);
                    }
                }
            }
        }


        /// <summary>
        ///  The function Extracts Json to the Details of CashITCBalance Class (which is to be shown in the form)
        /// </summary>
        /// <param name="CashItcBalanceJson"> Json of the Details in the required Format </param>
        /// <param name="cmp08"> Class of Details filled in the form (which is to be shown) </param>
        public static void ExtractCashItcBalanceDetail(JsonModels.CashITCBalanceJson CashItcBalanceJson, CMP08.ItcCashBalanceDetails cmp08)
        {
            // Asiging the value of Details to the Form
            cmp08.BalanceAsOnDate = DateTime.Now.ToString("dd/MM/yyyy");

            // BalanceAsOnDate, set just above, is the local date at the time of the call, not a
            // date from the JSON; in the dd/MM/yyyy pattern each / is replaced by the current
            // culture's date separator. CashItcBalanceJson must be non-null here, because gstin is
            // read without ?.
            cmp08.GSTIN = CashItcBalanceJson.gstin;

            //Balance in Cash of CESS (Tax,Interest,Penality and Fee)
            cmp08.Cash_CessFee = CashItcBalanceJson?.cash_bal?.cess?.fee;
            // Unlike ExtractDetailFromJson, these reads have no ?? default. A missing cash_bal or
            // cess object leaves each of these properties null instead of 0.
            cmp08.Cash_CessInterest = CashItcBalanceJson?.cash_bal?.cess?.intr;
            cmp08.Cash_CessOther = CashItcBalanceJson?.cash_bal?.cess?.oth;
            cmp08.Cash_CessPenality = CashItcBalanceJson?.cash_bal?.cess?.pen;
            cmp08.Cash_CessTax = CashItcBalanceJson?.cash_bal?.cess?.tx;
            // The cess total comes from cess_tot_bal on cash_bal itself, not from cess.tot, so it
            // is copied as given rather than summed from the five parts above.
            cmp08.Cash_CessTotalBalance = CashItcBalanceJson?.cash_bal?.cess_tot_bal;

            //Balance in Cash of CGST (Tax,Interest,Penality and Fee)
            cmp08.Cash_CgstFee = CashItcBalanceJson?.cash_bal?.cgst?.fee;
            // CGST repeats the cess mapping, with its total taken from cgst_tot_bal.
            cmp08.Cash_CgstInterest = CashItcBalanceJson?.cash_bal?.cgst?.intr;
            cmp08.Cash_CgstOther = CashItcBalanceJson?.cash_bal?.cgst?.oth;
            cmp08.Cash_CgstPenality = CashItcBalanceJson?.cash_bal?.cgst?.pen;
            cmp08.Cash_CgstTax = CashItcBalanceJson?.cash_bal?.cgst?.tx;
            cmp08.Cash_CgstTotalBalance = CashItcBalanceJson?.cash_bal?.cgst_tot_bal;

            //Balance in Cash of IGST (Tax,Interest,Penality and Fee)
            cmp08.Cash_IgstFee = CashItcBalanceJson?.cash_bal?.igst?.fee;
            // IGST repeats the same mapping, with its total taken from igst_tot_bal.
            cmp08.Cash_IgstInterest = CashItcBalanceJson?.cash_bal?.igst?.intr;
            cmp08.Cash_IgstOther = CashItcBalanceJson?.cash_bal?.igst?.oth;
            cmp08.Cash_IgstPenality = CashItcBalanceJson?.cash_bal?.igst?.pen;
            cmp08.Cash_IgstTax = CashItcBalanceJson?.cash_bal?.igst?.tx;
            cmp08.Cash_IgstTotalBalance = CashItcBalanceJson?.cash_bal?.igst_tot_bal;

            //Balance in Cash of SGST (Tax,Interest,Penality and Fee)
            cmp08.Cash_SgstFee = CashItcBalanceJson?.cash_bal?.sgst?.fee;
            // SGST repeats the same mapping, with its total taken from sgst_tot_bal.
            cmp08.Cash_SgstInterest = CashItcBalanceJson?.cash_bal?.sgst?.intr;
            cmp08.Cash_SgstOther = CashItcBalanceJson?.cash_bal?.sgst?.oth;
            cmp08.Cash_SgstPenality = CashItcBalanceJson?.cash_bal?.sgst?.pen;
            cmp08.Cash_SgstTax = CashItcBalanceJson?.cash_bal?.sgst?.tx;
            // Like the other totals, the SGST total is stored as read and is not checked against
            // the sum of tax, interest, penalty, fee and other.
            cmp08.Cash_SgstTotalBalance = CashItcBalanceJson?.cash_bal?.sgst_tot_bal;

            //GST Number 
            cmp08.GSTIN = CashItcBalanceJson?.gstin;
        }
}
}
