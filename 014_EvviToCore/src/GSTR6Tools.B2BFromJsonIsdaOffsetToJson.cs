/*
 * Converts GSTR-6 data in both directions between the JSON models and the Gstr6 model. The two
 * Extract methods read B2B and B2BA invoices from a parsed Gstr6Json and put one flattened row per
 * invoice line into gstr6. Each of them replaces the collection that gstr6 held before. The three
 * Assign methods do the reverse: they read values from gstr6 and write them into request objects
 * that the caller has already created. Those are the ISDA document lists, the late-fee offset and
 * the cross ITC utilization details. No method depends on another, so they can be called in any
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.Collections.ObjectModel;

using EvviTo.API;
using EvviTo.JsonModels;


namespace EvviTo.Core
{
    public static partial class GSTR6Tools
    {

        /// <summary>
        /// Flattens every supplier's invoices into B2BInv rows and returns the number of invoices,
        /// not rows. An invoice with no itms becomes a single header-only row. An invoice with itms
        /// gets one row per item, and each row repeats the invoice header. For example, a supplier
        /// with two invoices, where one has no itms and the other has three items of which two
        /// carry itm_det, gives 1 + 2 = 3 rows and a return value of 2.
        /// </summary>
        public static int ExtractB2BFromJSon(JsonModels.Gstr6Json jGSTR6, Gstr6 gstr6)
        {
            int cnt = 0;

            // A new collection is built here and assigned to gstr6 only at the end, so rows from
            // an earlier call are never kept.
            var b2bInvs = new System.Collections.ObjectModel.ObservableCollection<Gstr6.B2BInv>();


            // When b2b is null, the lifted comparison null > 0 is false, so the loop is skipped
            // and an empty collection is still assigned below.
            if (jGSTR6.b2b?.Count > 0)
            {


                foreach (var eInv in jGSTR6.b2b)
                {
                    foreach (var inv in eInv.inv)
                    {
                        // There are no item lines, so the row keeps only supplier and invoice
                        // header fields, and its line and tax fields stay at their defaults.
                        if (inv.itms == null)
                        {
                            var b2bInv = new Gstr6.B2BInv();
                            b2bInv.CTIN = eInv.ctin;
                            b2bInv.CounterPartyFilingStatus = eInv.cfs;
                            b2bInv.ActionFlag = inv.flag;
                            b2bInv.Checksum = inv.chksum;
                            b2bInv.UploadedBy = inv.updby;
                            b2bInv.InvoiceNum = inv.inum;
                            b2bInv.InvoiceDate = inv.idt;
                            b2bInv.InvoiceValue = inv.val;
                            b2bInv.POS = inv.pos;

                            b2bInvs.Add(b2bInv);

                        }
                            // The supplier and invoice header is copied again into each item row,
                            // so every row stands on its own once it is flattened.
                            if (inv.itms != null)
                            {

                                foreach (var itm in inv.itms)
                                {
                                var b2bInv1 = new Gstr6.B2BInv();
                                b2bInv1.CTIN = eInv.ctin;
                                b2bInv1.CounterPartyFilingStatus = eInv.cfs;
                                b2bInv1.ActionFlag = inv.flag;
                                b2bInv1.Checksum = inv.chksum;
                                b2bInv1.UploadedBy = inv.updby;
                                b2bInv1.InvoiceNum = inv.inum;
                                b2bInv1.InvoiceDate = inv.idt;
                                b2bInv1.InvoiceValue = inv.val;
                                b2bInv1.POS = inv.pos;

                                b2bInv1.LineNo = itm.num;
                            // An item whose itm_det is null adds no row, although its invoice is
                            // still counted below.
                            if (itm.itm_det != null)
                            {
                                // The ?? 0 fallback turns any null tax value into zero, so no row
                                // carries a missing amount.
                                b2bInv1.Rate = itm.itm_det?.rt ?? 0;
                                b2bInv1.TaxableValue = itm.itm_det?.txval ?? 0;
                                b2bInv1.IGSTAmt = itm.itm_det?.iamt ?? 0;
                                b2bInv1.CGSTAmt = itm.itm_det?.camt ?? 0;
                                b2bInv1.SGSTAmt = itm.itm_det?.samt ?? 0;
                                b2bInv1.InvCessAmt = itm.itm_det?.csamt ?? 0;
                                b2bInvs.Add(b2bInv1);
                            }
                                }
                            }
                            // The counter goes up once per invoice, whichever branch ran and
                            // however many rows it added.
                            cnt++;
                        
                    }


                }
            }

            // This overwrites any B2BInvs that gstr6 held before, and it does so even when no
            // invoices were read.
            gstr6.B2BInvs = b2bInvs;

            return cnt;
        }

        /// <summary>
        /// Works like the B2B extraction but reads the amended invoices in b2ba. Each row also
        /// carries the original period, the original supplier GSTIN, and the original invoice
        /// number and date. It returns the number of amended invoices, and one invoice can yield
        /// zero, one or many rows.
        /// </summary>
        public static int ExtractB2BAFromJSon(JsonModels.Gstr6Json jGSTR6, Gstr6 gstr6)
        {
            int cnt = 0;
            var b2baInvs = new System.Collections.ObjectModel.ObservableCollection<Gstr6.B2BAInv>();

            if (jGSTR6.b2ba?.Count > 0)
            {


                foreach (var eInv in jGSTR6.b2ba)
                {
                    foreach (var inv in eInv.inv)
                    {
                        if (inv.itms == null)
                        {

                            var b2baInv = new Gstr6.B2BAInv();
                            b2baInv.CTIN = eInv.ctin;
                            b2baInv.CounterPartyFilingStatus = eInv.cfs;
                            b2baInv.ActionFlag = inv.flag;
                            b2baInv.Checksum = inv.chksum;
                            b2baInv.OriginalPeriod = inv.opd;
                            b2baInv.UploadedBy = inv.updby;
                            // A null original supplier GSTIN or original invoice number is stored
                            // as an empty string, so these two fields are never null on the row.
                            b2baInv.OrgSupplierGSTIN = inv?.ostin ?? "";
                            b2baInv.OriginalInvoiceNum = inv?.oinum ?? "";
                            b2baInv.OriginalInvoiceDate = inv.oidt;
                            b2baInv.InvoiceNum = inv.inum;
                            b2baInv.InvoiceDate = inv.idt;
                            b2baInv.InvoiceValue = inv.val;
                            b2baInv.POS = inv.pos;

                            b2baInvs.Add(b2baInv);

                        }
                            // The item rows repeat the whole amendment header. An item without
                            // itm_det is dropped here as well.
                            if (inv.itms != null)
                            {

                                foreach (var itm in inv.itms)
                                {
                                    var b2baInv1 = new Gstr6.B2BAInv();
                                    b2baInv1.CTIN = eInv.ctin;
                                    b2baInv1.CounterPartyFilingStatus = eInv.cfs;
                                    b2baInv1.ActionFlag = inv.flag;
                                    b2baInv1.Checksum = inv.chksum;
                                    b2baInv1.OriginalPeriod = inv.opd;
                                    b2baInv1.UploadedBy = inv.updby;
                                    b2baInv1.OrgSupplierGSTIN = inv?.ostin ?? "";
                                    b2baInv1.OriginalInvoiceNum = inv?.oinum ?? "";
                                    b2baInv1.OriginalInvoiceDate = inv.oidt;
                                    b2baInv1.InvoiceNum = inv.inum;
                                    b2baInv1.InvoiceDate = inv.idt;
                                    b2baInv1.InvoiceValue = inv.val;
                                    b2baInv1.POS = inv.pos;

                                    b2baInv1.LineNo = itm.num;
                                    if (itm.itm_det != null)
                                    {
                                        b2baInv1.Rate = itm.itm_det?.rt ?? 0;
                                        b2baInv1.TaxableValue = itm.itm_det?.txval ?? 0;
                                        b2baInv1.IGSTAmt = itm.itm_det?.iamt ?? 0;
                                        b2baInv1.CGSTAmt = itm.itm_det?.camt ?? 0;
                                        b2baInv1.SGSTAmt = itm.itm_det?.samt ?? 0;
                                        b2baInv1.InvCessAmt = itm.itm_det?.csamt ?? 0;
                                        b2baInvs.Add(b2baInv1);
                                    }
                                }
                            }

                            // As in the B2B extraction, the counter goes up once per amended
                            // invoice, not once per row.
                            cnt++;

                    }


                }
            }

            // This replaces the B2BAInvs collection on gstr6 even when b2ba was null or empty.
            gstr6.B2BAInvs = b2baInvs;

            return cnt;
        }

        /// <summary>
        /// Builds the ISDA section of the JSON from gstr6.Isda and skips every row whose
        /// ctlUploadFlag is "U". Eligible rows are grouped by distributor GSTIN, user type, state,
        /// receiver GSTIN and receiver state. Ineligible rows are grouped by user type, state and
        /// receiver state only. In each group the documents are listed in order of revised document
        /// number.
        /// </summary>
        public static int AssignISDAtoJson(Gstr6 gstr6, Gstr6Json jGSTR6)
        {
            int cnt = 0;

            if (gstr6 != null)
            {
                // When gstr6.Isda is null or empty, jGSTR6.isda is left as it was.
                if (gstr6.Isda?.Count > 0)
                {

                    // A new Isda object replaces whatever jGSTR6 held, so the lists from an
                    // earlier call are discarded.
                    jGSTR6.isda = new Gstr6Json.Isda();

                    // This finds each distinct document list type among the rows that are not
                    // marked "U". Only "Eligible" and "Ineligible" are handled below, and any
                    // other value is ignored.
                    var docListTypes = (from x in gstr6.Isda
                                               where (x.ctlUploadFlag != "U")

                                        select x.DocumentListType).Distinct();

                    foreach (var item in docListTypes)
                    {
                        if (item == "Eligible")
                        {
                             // Distinct yields each type once, so this list is created only one
                             // time and no earlier entries are lost.
                             jGSTR6.isda.elglst = new System.Collections.Generic.List<Gstr6Json.Isda.Elglst2>();

                        // Anonymous types compare by their property values, so Distinct collapses
                        // rows that share all five fields into one group. For example, three
                        // eligible rows where two share every field and the third differs only in
                        // ReceiverGSTIN produce two groups.
                        var docelgList = (from x in gstr6.Isda
                                          where (x.ctlUploadFlag != "U") && x.DocumentListType == item
                                    select new { GSTIN = x.GSTIN, TypeofUser = x.TypeofUser, StateCode = x.StateCode, ReceiverGSTIN = x.ReceiverGSTIN, ReceiverStateCode = x.ReceiverStateCode }
                                                        ).Distinct().ToList();



                        foreach (var docelg in docelgList)
                        {
                            {


                                var elglst = new Gstr6Json.Isda.Elglst2();
                                elglst.typ = docelg.TypeofUser;
                                elglst.statecd = docelg.StateCode;
                                elglst.cpty = docelg.GSTIN;
                                elglst.rstatecd = docelg.ReceiverStateCode;
                                elglst.rcpty = docelg.ReceiverGSTIN;
                                elglst.doclst = new System.Collections.Generic.List<Gstr6Json.Isda.Elglst2.Doclst3>();

                                // This query finds the rows in the group but does not filter them
                                // by upload flag. The loop below removes the "U" rows.
                                var inv = from x in gstr6.Isda
                                          where x.GSTIN == docelg.GSTIN
                                                            && x.TypeofUser == docelg.TypeofUser
                                                            && x.StateCode == docelg.StateCode
                                                            && x.ReceiverGSTIN == docelg.ReceiverGSTIN
                                                            && x.ReceiverStateCode == docelg.ReceiverStateCode
                                                            && x.DocumentListType == item
                                            select x;

                                // The rows are ordered by RevisedDocumentNum as text, so "10"
                                // comes before "9".
                                foreach (var doclst in from x in inv 
                                                       where (x.ctlUploadFlag != "U")

                                                       orderby x.RevisedDocumentNum select x)
                                {

                                        var doclst2 = new Gstr6Json.Isda.Elglst2.Doclst3();

                                        doclst2.flag = doclst.ActionFlag;
                                        doclst2.chksum = doclst.CheckSum;
                                        doclst2.statecd = doclst.DocListStateCode;
                                        doclst2.cpty = doclst.DocListGSTIN;
                                        doclst2.isd_docty = doclst.ISDDocType;
                                        doclst2.rdocnum = doclst?.RevisedDocumentNum ?? "";

                                        // A date is written as day-month-year with dashes only
                                        // when it has a value. When it has none, rdocdt keeps the
                                        // default of the new Doclst3. A value that cannot be
                                        // parsed back gives an empty string.
                                        if (doclst.RevisedDocumentDate.HasValue)
                                        {
                                            if (DateTime.TryParse(doclst?.RevisedDocumentDate.ToString(), out var tnDocDate))
                                                doclst2.rdocdt = tnDocDate.ToString("dd-MM-yyyy");
                                            else
                                                doclst2.rdocdt = "";
                                        }

                                        doclst2.odocnum = doclst?.OriginalDocumentNum ?? "";
                                        if (doclst.OriginalDocumentDate.HasValue)
                                        {
                                            if (DateTime.TryParse(doclst?.OriginalDocumentDate.ToString(), out var oDocDate))
                                                doclst2.odocdt = oDocDate.ToString("dd-MM-yyyy");
                                            else
                                                doclst2.odocdt = "";
                                        }

                                        // A credit number is copied only when it is non-empty.
                                        // Otherwise rcrdnum keeps its default on the new document.
                                        if (!string.IsNullOrEmpty(doclst.RevisedCreditNo))
                                            doclst2.rcrdnum = doclst?.RevisedCreditNo ?? "";
                                       

                                        if (doclst.RevisedCreditDate.HasValue)
                                        {
                                            if (DateTime.TryParse(doclst?.RevisedCreditDate.ToString(), out var cnDocDate))
                                                doclst2.rcrddt = cnDocDate.ToString("dd-MM-yyyy");
                                            else
                                                doclst2.rcrddt = "";
                                        }

                                        if (!string.IsNullOrEmpty(doclst.OriginalCreditNo))
                                            doclst2.ocrdnum = doclst?.OriginalCreditNo ?? "";
                                        

                                        if (doclst.OriginalCreditDate.HasValue)
                                        {
                                            if (DateTime.TryParse(doclst?.OriginalCreditDate.ToString(), out var ocnDocDate))
                                                doclst2.ocrddt = ocnDocDate.ToString("dd-MM-yyyy");
                                            else
                                                doclst2.ocrddt = "";
                                        }


                                        // Each IGST, SGST, CGST and cess amount in the document
                                        // becomes 0 when its source value is null.
                                        doclst2.iamti = doclst?.IGSTAmtIGST ?? 0;
                                        doclst2.iamts = doclst?.SGSTAmtIGST ?? 0;
                                        doclst2.iamtc = doclst?.CGSTAmtIGST ?? 0;
                                        doclst2.samti = doclst?.IGSTAmtSGST ?? 0;
                                        doclst2.samts = doclst?.SGSTAmtSGST ?? 0;
                                        doclst2.camti = doclst?.IGSTAmtCGST ?? 0;
                                        doclst2.camtc = doclst?.CGSTAmtCGST ?? 0;
                                        doclst2.csamt = doclst?.InvCessAmt ?? 0;


                                        elglst.doclst.Add(doclst2);

                                }
                                // The group is added after all of its documents, so a group whose
                                // rows are all marked "U" is still written, with an empty doclst.
                                jGSTR6.isda.elglst.Add(elglst);

                            }
                        }
                        }

                        else if (item == "Ineligible")
                        {
                            // Built once for the same reason as the eligible list, because each
                            // list type comes out of Distinct only once.
                            jGSTR6.isda.inelglst = new System.Collections.Generic.List<Gstr6Json.Isda.Inelglst2>();
                            // The grouping key leaves out both GSTINs. Rows from different
                            // distributors or receivers that share a user type, state and receiver
                            // state are therefore merged into one group.
                            var docelgList = (from x in gstr6.Isda
                                    where (x.ctlUploadFlag != "U") && x.DocumentListType == item
                                              select new { StateCode = x.StateCode, TypeofUser = x.TypeofUser, ReceiverStateCode = x.ReceiverStateCode }
                                                        ).Distinct().ToList();

                            foreach (var docelg in docelgList)
                            {
                                var inelglst = new Gstr6Json.Isda.Inelglst2();

                                inelglst.typ = docelg.TypeofUser;
                                inelglst.statecd = docelg.StateCode;
                                // The group has no single counterparty GSTIN, so cpty and rcpty
                                // are sent as empty strings. The per-document cpty still carries
                                // DocListGSTIN.
                                inelglst.cpty = "";
                                inelglst.rstatecd = docelg.ReceiverStateCode;
                                inelglst.rcpty = "";
                                inelglst.doclst = new System.Collections.Generic.List<Gstr6Json.Isda.Inelglst2.Doclst4>();

                                // The match uses the same three keys plus the list type. As in the
                                // eligible branch, the "U" filter is applied in the loop that
                                // follows.
                                var inv = from x in gstr6.Isda
                                          where x.StateCode == docelg.StateCode &&
                                                x.TypeofUser == docelg.TypeofUser && x.ReceiverStateCode == docelg.ReceiverStateCode
                                                && x.DocumentListType == item
                                    select x;



                                foreach (var doclst in from x in inv 
                                                       where (x.ctlUploadFlag != "U")
                                                       orderby x.RevisedDocumentNum select x)
                                {
                                    var doclst2 = new Gstr6Json.Isda.Inelglst2.Doclst4();
                                    doclst2.flag = doclst.ActionFlag;
                                    doclst2.chksum = doclst.CheckSum;
                                    doclst2.isd_docty = doclst.ISDDocType;
                                    doclst2.statecd = doclst.DocListStateCode;
                                    doclst2.cpty = doclst.DocListGSTIN;
                                    doclst2.isd_docty = doclst.ISDDocType;

                                    // The dates, credit numbers and amounts follow the same rules
                                    // as in the eligible branch. Missing dates and empty credit
                                    // numbers leave the defaults of the new Doclst4.
                                    doclst2.rdocnum = doclst?.RevisedDocumentNum ?? "";
                                    if (doclst.RevisedDocumentDate.HasValue)
                                    {
                                        if (DateTime.TryParse(doclst?.RevisedDocumentDate.ToString(), out var tnDocDate))
                                            doclst2.rdocdt = tnDocDate.ToString("dd-MM-yyyy");
                                        else
                                            doclst2.rdocdt = "";
                                    }

                                    doclst2.odocnum = doclst?.OriginalDocumentNum ?? "";
                                    if (doclst.OriginalDocumentDate.HasValue)
                                    {
                                        if (DateTime.TryParse(doclst?.OriginalDocumentDate.ToString(), out var oDocDate))
                                            doclst2.odocdt = oDocDate.ToString("dd-MM-yyyy");
                                        else
                                            doclst2.odocdt = "";
                                    }


                                    if (!string.IsNullOrEmpty(doclst.RevisedCreditNo))
                                        doclst2.rcrdnum = doclst?.RevisedCreditNo ?? "";

                                    if (doclst.RevisedCreditDate.HasValue)
                                    {
                                        if (DateTime.TryParse(doclst?.RevisedCreditDate.ToString(), out var cnDocDate))
                                            doclst2.rcrddt = cnDocDate.ToString("dd-MM-yyyy");
                                        else
                                            doclst2.rcrddt = "";
                                    }

                                    if (!string.IsNullOrEmpty(doclst.OriginalCreditNo))
                                        doclst2.ocrdnum = doclst?.OriginalCreditNo ?? "";

                                    if (doclst.OriginalCreditDate.HasValue)
                                    {
                                        if (DateTime.TryParse(doclst?.OriginalCreditDate.ToString(), out var ocnDocDate))
                                            doclst2.ocrddt = ocnDocDate.ToString("dd-MM-yyyy");
                                        else
                                            doclst2.ocrddt = "";
                                    }

                                    doclst2.iamti = doclst?.IGSTAmtIGST ?? 0;
                                    doclst2.iamts = doclst?.SGSTAmtIGST ?? 0;
                                    doclst2.iamtc = doclst?.CGSTAmtIGST ?? 0;
                                    doclst2.samti = doclst?.IGSTAmtSGST ?? 0;
                                    doclst2.samts = doclst?.SGSTAmtSGST ?? 0;
                                    doclst2.camti = doclst?.IGSTAmtCGST ?? 0;
                                    doclst2.camtc = doclst?.CGSTAmtCGST ?? 0;
                                    doclst2.csamt = doclst?.InvCessAmt ?? 0;

                                    inelglst.doclst.Add(doclst2);

                                    
                                }
                                // The group is appended once its documents are filled in, so the
                                // order of the groups follows the order of Distinct over the
                                // source rows.
                                jGSTR6.isda.inelglst.Add(inelglst);

                            }
                        }
                    }
                }
            }


            return cnt;
        }

        /// <summary>
        /// Fills the late-fee offset payload only when some late fee and some cash payment are both
        /// positive and the liability and transaction ids are present. Otherwise jGSTR6 is left
        /// untouched. A null nullable compares as not greater
        /// than zero.
        /// </summary>
        public static void AssignOffsettoJson(Gstr6 gstr6, Gstr6OffsetJson jGSTR6)
        {
            if (gstr6 != null)
            {
                if ((gstr6.latefeesCGST > 0 || gstr6.latefeesSGST > 0) &&
                    (gstr6.PaidCashCGST > 0 || gstr6.PaidCashSGST > 0) &&
                    gstr6.LiabilityId.HasValue && gstr6.TransactionId.HasValue)

                {
                    // GSTIN and filing period are copied as they stand, and ret_type is fixed to
                    // "R6" for every offset payload built here.
                    jGSTR6.gstin = gstr6.GSTIN;
                    jGSTR6.ret_period = gstr6.FilingPeriod;
                    jGSTR6.ret_type = "R6";

                    // When the condition holds, LiabilityId and TransactionId have values. A null
                    // late-fee value is sent as 0. For example, a CGST fee of 100 with a null SGST
                    // fee sends an SGST fee of 0.
                    jGSTR6.liab_id = gstr6.LiabilityId.Value;
                    jGSTR6.tran_cd = gstr6.TransactionId.Value;
                    jGSTR6.cgstfee = gstr6.latefeesCGST ?? 0;
                    jGSTR6.sgstfee = gstr6.latefeesSGST ?? 0;


                }
            }
        }

        /// <summary>
        /// Fills the cross ITC utilization request whenever gstr6 is not null, with no further
        /// condition. A null GSTIN is sent as an empty string, and the filing period is copied as
        /// it stands.
        /// </summary>
        public static void AssignCrossITCUtilizationDetails(Gstr6 gstr6, Gstr6SaveCrossItcDetailsJson jGSTR6)
        {
            if (gstr6 != null)
            {
                {

                    jGSTR6.fp = gstr6.FilingPeriod;
                    jGSTR6.gstin = gstr6?.GSTIN ?? "";

                    // A new details object replaces any that jGSTR6 held, so none of the earlier
                    // amounts survive.
                    jGSTR6.isdItcCross = new Gstr6Json.IsdITCCrossDetails();

                    // The literal 00 is plain zero, so each null utilization amount is sent as 0.
                    // In each field name the first letter is the credit being used and the last
                    // letter is the tax it is set against. For example, iamts is IGST credit set
                    // against SGST.
                    jGSTR6.isdItcCross.iamti = gstr6?.ItcIgstUtilizeAgainstIgst ?? 00;
                    jGSTR6.isdItcCross.iamts = gstr6?.ItcIgstUtilizeAgainstSgst ?? 00;
                    jGSTR6.isdItcCross.iamtc = gstr6?.ItcIgstUtilizeAgainstCgst ?? 00;
                    jGSTR6.isdItcCross.samts = gstr6?.ItcSgstUtilizeAgainstSgst ?? 00;
                    jGSTR6.isdItcCross.samti = gstr6?.ItcSgstUtilizeAgainstIgst ?? 00;
                    jGSTR6.isdItcCross.camti = gstr6?.ItcCgstUtilizeAgainstIgst ?? 00;
                    jGSTR6.isdItcCross.camtc = gstr6?.ItcCgstUtilizeAgainstCgst ?? 00;
                    jGSTR6.isdItcCross.cess = gstr6?.ItcCessUtilizeAgainstCess ?? 00;

                    // These four totals come from the CrossItc amounts on gstr6, not from the
                    // utilization fields above, and a null total is sent as 0.
                    jGSTR6.isdItcCross.iamt = gstr6?.CrossItcIgstAmt ?? 00;
                    jGSTR6.isdItcCross.camt = gstr6?.CrossItcCgstAmt ?? 00;
                    jGSTR6.isdItcCross.csamt = gstr6?.CrossItcCessAmt ?? 00;
                    jGSTR6.isdItcCross.samt = gstr6?.CrossItcSgstAmt ?? 00;

                }
            }
        }
    }
}
