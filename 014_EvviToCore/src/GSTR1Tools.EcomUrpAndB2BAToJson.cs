/*
 * Builds the e-commerce sections of a GSTR-1 JSON payload from the row lists on a Gstr1 object.
 * Those sections are urp2b invoices grouped by RTIN, flat urp2c rows, and b2ba amended invoices
 * grouped by RTIN and STIN. Each method skips rows whose ctlUploadFlag is "U", writes into jGSTR1,
 * and sets PayLoadGeneratedFlag to 1 on every source row it emits. The ref counter
 * CurrentProcessRecords is shared across calls and grows by one per emitted invoice or urp2c row,
 * and a method stops once the next record would exceed MaxPayloadRecords. The return value stays 0
 * on every path.
 */
namespace EvviTo.Core
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Security.Cryptography;
    using EvviTo.API;
    using EvviTo.JsonModels;

    public static partial class GSTR1Tools
    {
        /// <summary>
        /// Appends one urp2b entry per distinct RTIN, each holding that RTIN's invoices and their
        /// items. An invoice counts as one record against MaxPayloadRecords whatever its item
        /// count, and the counter is updated in place so the caller sees how much of the budget was
        /// used.
        /// </summary>
        public static int AssignEcomURP2BtoJson(Gstr1 gstr1, EvviTo.JsonModels.Gstr1Json jGSTR1, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int currentPageIterator = 0;
            #region to GST Online portal....
            // A null gstr1 or a null or empty list makes this false, so nothing is created and 0
            // is returned.
            if (gstr1?.EcomUrpToBDetail?.Count > 0)
            {
                // Existing ecom and urp2b objects are kept and appended to, so entries built
                // earlier into the same jGSTR1 survive.
                if (jGSTR1.ecom == null) jGSTR1.ecom = new Gstr1Json.EcomDetail();
                if (jGSTR1.ecom.urp2b == null) jGSTR1.ecom.urp2b = new List<Gstr1Json.EcomDetail.EcomURP2B>();

                // A null RTIN forms its own block and is written as an empty string.
                foreach (string RTIN in gstr1.EcomUrpToBDetail.Where(x => x.ctlUploadFlag != "U").Select(x => x.RTIN).Distinct())
                {


                    Gstr1Json.EcomDetail.EcomURP2B b2bDetail = new Gstr1Json.EcomDetail.EcomURP2B();

                    b2bDetail.rtin = RTIN ?? "";


                    // Invoices are the RTIN's rows reduced to one per distinct header (type, date,
                    // number, value, action flag, supply type, POS), keeping the first row of each
                    // group, ordered by type, date and number. Rows differing only in Checksum
                    // merge into one invoice.
                    b2bDetail.inv = new List<Gstr1Json.EcomDetail.EcomURP2B.URP2BInvDetail>();
                    //ADD DISTINCT INVOICE DETAIL AS Inv objects
                    foreach (var b2bInv in gstr1.EcomUrpToBDetail.Where(x => x.ctlUploadFlag != "U" && x.RTIN == RTIN).Select(x => new { x.InvoiceType, x.InvoiceDate, x.InvNo, x.SupplierInvoiceVal, x.ctlUploadFlag, x.ActionFlag, x.Checksum, x.SupplyType, x.POS }).GroupBy(x => new { x.InvoiceType, x.InvoiceDate, x.InvNo, x.SupplierInvoiceVal, x.ActionFlag, x.SupplyType, x.POS }).Select(g => g.First()).OrderBy(x => x.InvoiceType).ThenBy(x => x.InvoiceDate).ThenBy(x => x.InvNo))
                    {
                        // With CurrentProcessRecords 499 and MaxPayloadRecords 500, the next
                        // invoice makes 500 and is written, while the one after would make 501 and
                        // ends the method. The partly filled RTIN block is kept only if it already
                        // has an invoice, and later RTINs are not visited.
                        if (CurrentProcessRecords + 1 > MaxPayloadRecords)
                        {
                            // reached max limit of reputaion payload, so add this record to Json Payload as indiated
                            if (b2bDetail?.inv?.Count > 0)
                                jGSTR1.ecom.urp2b.Add(b2bDetail);
                            return currentPageIterator;
                        }
                        CurrentProcessRecords = CurrentProcessRecords + 1;
                        Gstr1Json.EcomDetail.EcomURP2B.URP2BInvDetail inv = new Gstr1Json.EcomDetail.EcomURP2B.URP2BInvDetail();
                        // Null amounts become 0 before the cast to double.
                        inv.val = (double)(b2bInv.SupplierInvoiceVal ?? 0);
                        // The flag is set only when the action flag, read as an empty string if
                        // null, is in ActionFlagAllowedList. In that case an empty flag is sent as
                        // "N" and any other value unchanged; otherwise inv.flag keeps the value
                        // the new object starts with.
                        if (ActionFlagAllowedList.Contains(b2bInv?.ActionFlag ?? ""))
                        {
                            if (string.IsNullOrEmpty(b2bInv.ActionFlag)) { inv.flag = "N"; }
                            else { inv.flag = b2bInv?.ActionFlag ?? ""; }
                        }
                        // POS is copied as is, so null stays null here, unlike urp2c where it
                        // becomes an empty string.
                        inv.pos = b2bInv.POS ;
                        // A missing invoice date leaves idt unset.
                        if (b2bInv.InvoiceDate.HasValue)
                        {
                            inv.idt = b2bInv.InvoiceDate.Value;
                        }
                        // Text fields are trimmed, and null becomes an empty string.
                        inv.inum = b2bInv?.InvNo?.ToString().Trim() ?? "";
                        inv.sply_ty = b2bInv?.SupplyType?.ToString().Trim() ?? "";
                        inv.inv_typ = b2bInv?.InvoiceType?.ToString().Trim() ?? "";
                        // Items are the rows of this RTIN that match every header field of the
                        // invoice, in SrNo order. C# string == treats two nulls as equal, so null
                        // fields still match.
                        inv.itms = new List<Gstr1Json.EcomDetail.EcomURP2B.URP2BInvDetail.InvItems>();
                        // itemNo counts the invoice's items from 1 in the order they are visited.
                        int itemNo = 1;
                        //ADD Individual Items of Each Invoice Item records
                        foreach (Gstr1.DBEcomUrpToBDetail x in gstr1.EcomUrpToBDetail.Where(x => x.RTIN == RTIN && x.InvoiceType == b2bInv.InvoiceType && x.InvNo == b2bInv.InvNo && x.InvoiceDate == b2bInv.InvoiceDate && x.SupplierInvoiceVal == b2bInv.SupplierInvoiceVal && x.ctlUploadFlag != "U" && x.ActionFlag == b2bInv.ActionFlag && x.SupplyType == b2bInv.SupplyType && x.POS == b2bInv.POS).OrderBy(x => x.SrNo))
                        {
                            Gstr1Json.EcomDetail.EcomURP2B.URP2BInvDetail.InvItems itms = new Gstr1Json.EcomDetail.EcomURP2B.URP2BInvDetail.InvItems();
                            // A missing or zero SrNo falls back to the position, so a row with
                            // SrNo 0 visited second gets number 2, while SrNo 7 keeps 7.
                            if (x?.SrNo == null || x?.SrNo == 0)
                            {
                                itms.num = itemNo;
                            }
                            else
                            {
                                itms.num = x?.SrNo ?? itemNo;
                            }
                             // Only rows actually written are marked, so rows of invoices cut off
                             // by the limit keep their earlier flag value.
                             x.PayLoadGeneratedFlag = 1;
                            itms.itm_det = new Gstr1Json.EcomDetail.EcomURP2B.URP2BInvDetail.InvItems.ItemDetail();
                            Gstr1Json.EcomDetail.EcomURP2B.URP2BInvDetail.InvItems.ItemDetail itemDetail = new Gstr1Json.EcomDetail.EcomURP2B.URP2BInvDetail.InvItems.ItemDetail();

                            // Rate, taxable value, the three tax amounts and cess each default to
                            // 0 when null.
                            itemDetail.rt = (double)(x?.Rate ?? 0);
                            itemDetail.txval = (double)(x?.TaxableValue ?? 0);
                            itemDetail.iamt = (double)(x?.IGSTAmt ?? 0);
                            itemDetail.camt = (double)(x?.CGSTAmt ?? 0);
                            itemDetail.samt = (double)(x?.SGSTAmt ?? 0);
                            itemDetail.csamt = (double)(x?.InvCessAmt ?? 0);



                            itms.itm_det = itemDetail;
                            inv.itms.Add(itms);
                            itemNo++;
                        }
                        // An invoice is added only after all its items, so the limit never splits
                        // one invoice.
                        b2bDetail.inv.Add(inv);
                    }
                    // Reached only when every invoice of this RTIN fit within the limit.
                    jGSTR1.ecom.urp2b.Add(b2bDetail);
                }

            }
            #endregion


            // Budget use is reported through CurrentProcessRecords, not through this value.
            return currentPageIterator;
            
        }
        //For URP2CtoJson  
        public static int AssignEcomURP2CtoJson(Gstr1 gstr1, EvviTo.JsonModels.Gstr1Json jGSTR1, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int currentPageIterator = 0;
            #region to GST Online portal....
            if (gstr1.EcomUrpToCDetail != null && gstr1?.EcomUrpToCDetail?.Count > 0)
            {
                if (jGSTR1.ecom == null) jGSTR1.ecom = new Gstr1Json.EcomDetail();
                // The urp2c list is replaced on every call, unlike urp2b, so entries from an
                // earlier call into the same jGSTR1 are dropped.
                jGSTR1.ecom.urp2c = new List<Gstr1Json.EcomDetail.EcomURP2C>();
                foreach (Gstr1.DBEcomUrpToCDetail URP2Cdata in gstr1.EcomUrpToCDetail.Where(x => x.ctlUploadFlag != "U").OrderBy(x => x.POS).ThenBy(x => x.Rate)?.ToList())
                {
                    // The limit is checked before anything is built, and the counter rises only
                    // after the entry is added.
                    if (CurrentProcessRecords + 1 > MaxPayloadRecords)
                    {
                        return currentPageIterator;
                    }
                    Gstr1Json.EcomDetail.EcomURP2C u2c = new Gstr1Json.EcomDetail.EcomURP2C();
                    u2c.csamt = (double)(URP2Cdata?.InvCessAmt ?? 0);
                    u2c.samt = (double)(URP2Cdata?.SGSTAmt ?? 0);
                    u2c.rt = (double)(URP2Cdata?.Rate ?? 0);
                    // Here the flag is not checked against ActionFlagAllowedList: empty or null
                    // becomes "N" and any other value is sent unchanged.
                    if (string.IsNullOrEmpty(URP2Cdata.ActionFlag))
                    { u2c.flag = "N"; }
                    else u2c.flag = URP2Cdata?.ActionFlag ?? "";
                    // POS and supply type become empty strings when null.
                    u2c.pos = URP2Cdata.POS ?? "";
                    u2c.txval = (double)(URP2Cdata?.TaxableValue ?? 0);
                    u2c.camt = (double)(URP2Cdata?.CGSTAmt ?? 0);
                    u2c.iamt = (double)(URP2Cdata?.IGSTAmt ?? 0);
                   
                    u2c.sply_ty = URP2Cdata.SupplyType ?? "";
                    jGSTR1.ecom.urp2c.Add(u2c);
                    // Marks the row as written into the payload.
                    URP2Cdata.PayLoadGeneratedFlag = 1;
                    CurrentProcessRecords = CurrentProcessRecords + 1;
                }
            }
            #endregion
            return currentPageIterator;
        }

        /// <summary>
        /// Appends one b2ba entry per distinct RTIN and STIN pair. It uses the same grouping, limit
        /// and item rules as the urp2b method, adding the original invoice number and date.
        /// </summary>
        public static int AssignEcomaB2BatoJson(Gstr1 gstr1, EvviTo.JsonModels.Gstr1Json jGSTR1, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int currentPageIterator = 0;
            #region to GST Online portal....
            if (gstr1?.EcomB2baDetail?.Count > 0)
            {
                if (jGSTR1.ecoma == null) jGSTR1.ecoma = new Gstr1Json.EcomaDetail();
                if (jGSTR1.ecoma.b2ba == null) jGSTR1.ecoma.b2ba = new List<Gstr1Json.EcomaDetail.EcomB2ba>();

                // Anonymous types compare by value, so Distinct yields each RTIN and STIN
                // combination once.
                foreach (var gstinData in gstr1.EcomB2baDetail.Where(x=>x.ctlUploadFlag != "U").Select(x => new { x.RTIN, x.STIN }).Distinct())
                {


                    Gstr1Json.EcomaDetail.EcomB2ba b2bDetail = new Gstr1Json.EcomaDetail.EcomB2ba();

                    b2bDetail.rtin = gstinData?.RTIN ?? "";
                    b2bDetail.stin = gstinData?.STIN ?? "";

                    // The group key also holds OriginalInvNo and OriginalInvoiceDate, so
                    // amendments of different original invoices stay separate even under the same
                    // new header.
                    b2bDetail.inv = new List<Gstr1Json.EcomaDetail.EcomB2ba.Inv>();
                    //ADD DISTINCT INVOICE DETAIL AS Inv objects
                    foreach (var b2bInv in gstr1.EcomB2baDetail.Where(x => x.ctlUploadFlag != "U" && x.RTIN == gstinData.RTIN && x.STIN == gstinData.STIN).Select(x => new { x.InvoiceType, x.InvoiceDate, x.InvNo, x.SupplierInvoiceVal, x.ctlUploadFlag, x.ActionFlag, x.Checksum, x.SupplyType, x.POS, x.OriginalInvNo, x.OriginalInvoiceDate }).GroupBy(x => new { x.InvoiceType, x.InvoiceDate, x.InvNo, x.SupplierInvoiceVal, x.ActionFlag, x.SupplyType, x.POS, x.OriginalInvNo, x.OriginalInvoiceDate }).Select(g => g.First()).OrderBy(x => x.InvoiceType).ThenBy(x => x.InvoiceDate).ThenBy(x => x.InvNo))
                    {
                        // On reaching the limit, the partial RTIN and STIN block is kept if it has
                        // an invoice, and the method returns.
                        if (CurrentProcessRecords + 1 > MaxPayloadRecords)
                        {
                            // reached max limit of reputaion payload, so add this record to Json Payload as indiated
                            if (b2bDetail?.inv?.Count > 0)
                                jGSTR1.ecoma.b2ba.Add(b2bDetail);
                            return currentPageIterator;
                        }
                        CurrentProcessRecords = CurrentProcessRecords + 1;
                        Gstr1Json.EcomaDetail.EcomB2ba.Inv inv = new Gstr1Json.EcomaDetail.EcomB2ba.Inv();
                        inv.val = (double)(b2bInv.SupplierInvoiceVal ?? 0);
                        inv.inv_typ = b2bInv?.InvoiceType?.ToString().Trim() ?? "";
                        if (ActionFlagAllowedList.Contains(b2bInv?.ActionFlag ?? ""))
                        {
                            if (string.IsNullOrEmpty(b2bInv.ActionFlag)) { inv.flag = "N"; }
                            else { inv.flag = b2bInv?.ActionFlag ?? ""; }
                        }
                        inv.pos = b2bInv.POS ;
                        if (b2bInv.InvoiceDate.HasValue)
                        {
                            inv.idt = b2bInv.InvoiceDate.Value;
                        }
                        inv.inum = b2bInv?.InvNo?.ToString().Trim() ?? "";
                        // The original number and date follow the same rules as inum and idt:
                        // trimmed or empty text, and no date when missing.
                        inv.oinum = b2bInv?.OriginalInvNo?.ToString().Trim() ?? "";
                        if (b2bInv.OriginalInvoiceDate.HasValue)
                        {
                            inv.oidt = b2bInv.OriginalInvoiceDate.Value;
                        }
                        inv.sply_ty = b2bInv?.SupplyType?.ToString().Trim() ?? "";

                        inv.itms = new List<Gstr1Json.EcomaDetail.EcomB2ba.Inv.Itm>();
                        // The item filter accepts InvoiceType and InvNo when equal or when both
                        // are null or empty, so null on one side and "" on the other still match.
                        // Every other header field needs plain equality.
                        int itemNo = 1;
                        //ADD Individual Items of Each Invoice Item records
                        foreach (Gstr1.DBEcomB2baDetail x in gstr1.EcomB2baDetail.Where(x => x.RTIN == gstinData.RTIN && x.STIN == gstinData.STIN && (x.InvoiceType == b2bInv.InvoiceType || (string.IsNullOrEmpty(x.InvoiceType) && string.IsNullOrEmpty(b2bInv.InvoiceType))) && (x.InvNo == b2bInv.InvNo || (string.IsNullOrEmpty(x.InvNo) && string.IsNullOrEmpty(b2bInv.InvNo))) && x.InvoiceDate == b2bInv.InvoiceDate && x.SupplierInvoiceVal == b2bInv.SupplierInvoiceVal && x.ctlUploadFlag != "U" && x.ActionFlag == b2bInv.ActionFlag && x.SupplyType == b2bInv.SupplyType && x.POS == b2bInv.POS && x.OriginalInvNo == b2bInv.OriginalInvNo && x.OriginalInvoiceDate == b2bInv.OriginalInvoiceDate).OrderBy(x => x.SrNo))
                        {
                            Gstr1Json.EcomaDetail.EcomB2ba.Inv.Itm itms = new Gstr1Json.EcomaDetail.EcomB2ba.Inv.Itm();
                            if (x?.SrNo == null || x?.SrNo == 0)
                            {
                                itms.num = itemNo;
                            }
                            else
                            {
                                itms.num = x?.SrNo ?? itemNo;
                            }
                            // Marks each emitted item row as written into the payload.
                            x.PayLoadGeneratedFlag = 1;
                            itms.itm_det = new Gstr1Json.EcomaDetail.EcomB2ba.Inv.Itm.ItmDet();
                            Gstr1Json.EcomaDetail.EcomB2ba.Inv.Itm.ItmDet itemDetail = new Gstr1Json.EcomaDetail.EcomB2ba.Inv.Itm.ItmDet();

                            itemDetail.rt = (double)(x?.Rate ?? 0);
                            itemDetail.txval = (double)(x?.TaxableValue ?? 0);
                            itemDetail.iamt = (double)(x?.IGSTAmt ?? 0);
                            itemDetail.camt = (double)(x?.CGSTAmt ?? 0);
                            itemDetail.samt = (double)(x?.SGSTAmt ?? 0);
                            itemDetail.csamt = (double)(x?.InvCessAmt ?? 0);



                            itms.itm_det = itemDetail;
                            inv.itms.Add(itms);
                            itemNo++;
                        }
                        // The invoice joins its block only after all its items are built.
                        b2bDetail.inv.Add(inv);
                    }
                    jGSTR1.ecoma.b2ba.Add(b2bDetail);
                }

            }
            #endregion


            // Always 0, as in the other two methods.
            return currentPageIterator;
        }


    }
}
