/*
 * Copies pending e-commerce supply rows from a Gstr1 model into the matching sections of a
 * Gstr1Json payload, under a shared record budget. Each method skips rows whose ctlUploadFlag is
 * "U", maps the rest into JSON entries, sets PayLoadGeneratedFlag to 1 on each row it uses, and
 * advances the ref counter CurrentProcessRecords. When one more record would pass
 * MaxPayloadRecords, the method jumps to its end label and returns. Because the counter is passed
 * by ref, a caller can run these methods one after another and spend a single budget across all
 * sections.
 */
using System.Linq;
using System;
using System.Linq.Expressions;
using System.Data.Entity;
using System.Data;
using System.Runtime.CompilerServices;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using System.Diagnostics.Eventing.Reader;
using System.Collections.Generic;
using EvviTo.JsonModels;
using EvviTo.API;

namespace EvviTo.Core
{
    public static partial class GSTR1Tools
    {
        /// <summary>
        /// Turns each pending section 52 row into one clttx entry, and each row counts as one
        /// record.
        /// </summary>
        public static int AssignSupecoSec52ToJson(Gstr1 gstr1, Gstr1Json jGSTR1,ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            // rv is never changed, so this method returns 0 on every path; its effects are on
            // jGSTR1, on the rows' flags and on the counter.
            int rv = 0;
            //jSON Assignment CP
            if (gstr1?.SupEcoSec52Detail?.Count > 0)
            {
                // An existing supeco object is kept, but the next line replaces clttx, so entries
                // from an earlier call to this method are dropped.
                if (jGSTR1.supeco == null) { jGSTR1.supeco = new Gstr1Json.SupEcoDetail(); }
                jGSTR1.supeco.clttx = new();
                foreach (var s in gstr1.SupEcoSec52Detail.Where(x => x.ctlUploadFlag != "U").ToList())
                {
                    // The check comes before the row is added. With the counter at 99 and a
                    // maximum of 100, one more row is added and the counter reaches 100; the next
                    // row then exits, and rows not reached keep their PayLoadGeneratedFlag
                    // unchanged.
                    if (CurrentProcessRecords + 1 > MaxPayloadRecords)
                    {
                        goto end;
                    }

                    // Null text fields become empty strings and null amounts become 0, so the
                    // entry never carries a null.
                    Gstr1Json.SupEcoDetail.InvoiceDetail inv = new()
                    {
                        etin = s.ETIN ?? "",
                        flag = s.ActionFlag ?? "",
                        suppval = (double)(s?.SupplierVal ?? 0),
                        igst = (double)(s?.IGSTAmt ?? 0),
                        cgst = (double)(s?.CGSTAmt ?? 0),
                        sgst = (double)(s?.SGSTAmt ?? 0),
                        cess = (double)(s?.InvCessAmt ?? 0),
                    };
                    jGSTR1.supeco.clttx.Add(inv);

                    // Only rows that were actually added to the payload are flagged, and the
                    // counter is advanced after the Add.
                    s.PayLoadGeneratedFlag = 1;
                    CurrentProcessRecords += 1;
                }

            }
            end:
            return rv;
        }

        /// <summary>
        /// Works like the section 52 method, but writes section 9(5) amendment rows to
        /// supecoa.paytxa and also carries the original ETIN and month.
        /// </summary>
        public static int AssignSupecoASec9Of5ToJson(Gstr1 gstr1, Gstr1Json jGSTR1, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int rv = 0;
            //jSON Assignment Section-9(5) 
            if (gstr1?.SupEcoASec9Of5Detail?.Count > 0)
            {
                // supecoa is shared with AssignSupecoASec52ToJson, so the null check lets paytxa
                // and clttxa sit on the same object whichever method runs first.
                if (jGSTR1.supecoa == null) { jGSTR1.supecoa = new Gstr1Json.SupEcoaDetail(); }
                jGSTR1.supecoa.paytxa = new();

                // ToList takes a snapshot of the filtered rows before the loop sets flags on them.
                foreach (var s in gstr1.SupEcoASec9Of5Detail.Where(x => x.ctlUploadFlag != "U").ToList())
                {
                    // The budget rule is the same as in the other sections: stop before the record
                    // that would pass the maximum.
                    if (CurrentProcessRecords + 1 > MaxPayloadRecords)
                    {
                        goto end;
                    }
                
                    Gstr1Json.SupEcoaDetail.InvoiceDetail inv = new()
                    {
                        etin = s.ETIN ?? "",
                        flag = s.ActionFlag ?? "",
                        oetin = s.OrginalEtin ?? "",
                        omon = s.OrginalMonth ?? "",
                        suppval = (double)(s?.SupplierVal ?? 0),
                        igst = (double)(s?.IGSTAmt ?? 0),
                        cgst = (double)(s?.CGSTAmt ?? 0),
                        sgst = (double)(s?.SGSTAmt ?? 0),
                        cess = (double)(s?.InvCessAmt ?? 0),
                    };

                    jGSTR1.supecoa.paytxa.Add(inv);

                    s.PayLoadGeneratedFlag = 1;
                    CurrentProcessRecords += 1;
                }
            }
            end:
            return rv;
        }

        /// <summary>
        /// Writes section 52 amendment rows to supecoa.clttxa, one record per row, with the
        /// original ETIN and month.
        /// </summary>
        public static int AssignSupecoASec52ToJson(Gstr1 gstr1, Gstr1Json jGSTR1,ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int rv = 0;
            //jSON Assignment Section-52(5) 
            if (gstr1?.SupEcoASec52Detail?.Count > 0)
            {
                if (jGSTR1.supecoa == null) { jGSTR1.supecoa = new Gstr1Json.SupEcoaDetail(); }
                // Only clttxa is reset here; paytxa, filled by the section 9(5) method, stays on
                // the shared object.
                jGSTR1.supecoa.clttxa = new();

                foreach (var s in gstr1.SupEcoASec52Detail.Where(x => x.ctlUploadFlag != "U").ToList())
                {
                    if (CurrentProcessRecords + 1 > MaxPayloadRecords)
                    {
                        goto end;
                    }

                    Gstr1Json.SupEcoaDetail.InvoiceDetail inv = new()
                    {
                        etin = s.ETIN ?? "",
                        oetin = s.OrginalEtin ?? "", 
                        omon = s.OrginalMonth ?? "",
                        flag = s.ActionFlag ?? "",
                        suppval = (double)(s?.SupplierVal ?? 0),
                        igst = (double)(s?.IGSTAmt ?? 0),
                        cgst = (double)(s?.CGSTAmt ?? 0),
                        sgst = (double)(s?.SGSTAmt ?? 0),
                        cess = (double)(s?.InvCessAmt ?? 0),
                    };

                    jGSTR1.supecoa.clttxa.Add(inv);

                    s.PayLoadGeneratedFlag = 1;
                    CurrentProcessRecords += 1;
                }
            }
            end:
            return rv;
        }

        /// <summary>
        /// Builds ecom.b2b as one block per RTIN/STIN pair, with invoices inside each block and
        /// rows inside each invoice. The budget is charged once per invoice, not once per item row.
        /// </summary>
        public static int AssignEcomB2BtoJson(Gstr1 gstr1, Gstr1Json jGSTR1,ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            // RecordSrNo is the running position inside an invoice, used as the item number when a
            // row has no usable SrNo.
            int rv = 0, RecordSrNo;
            if (gstr1?.EcomB2bDetail?.Count > 0)
            {
                if (jGSTR1.ecom == null) { jGSTR1.ecom = new Gstr1Json.EcomDetail(); }
                // Unlike the other sections, b2b is created only when it is null, so a second call
                // appends to what is already there.
                if (jGSTR1.ecom.b2b == null) { jGSTR1.ecom.b2b = new(); }
                // Distinct on an anonymous type compares both properties by value, so each
                // RTIN/STIN pair appears once.
                var rtinStinPairs = gstr1.EcomB2bDetail
                 .Where(x=>x.ctlUploadFlag!="U")
                    .Select(x => new { RTIN = x.RTIN, STIN = x.STIN })
                    .Distinct()
                    .ToList();

                foreach (var b2bTin in rtinStinPairs) //B2B Table Loop
                {
                    //loop for seller TIN loop
                    Gstr1Json.EcomDetail.EcomB2b b2b = new Gstr1Json.EcomDetail.EcomB2b()
                    {
                        rtin = b2bTin?.RTIN ?? "",
                        stin = b2bTin?.STIN ?? "",
                        inv = new List<Gstr1Json.EcomDetail.EcomB2b.Inv>(),
                    };
                    // Rows of a pair are grouped by invoice number and date, and the first row of
                    // each group supplies the invoice header, so each invoice is emitted once with
                    // all of its rows as items.
                    var filteredInvoicesPOSWise = (from x in gstr1.EcomB2bDetail.Where(x => x.ctlUploadFlag != "U" && x.RTIN == b2bTin.RTIN && x.STIN == b2bTin.STIN)
                                              group x by new { x.InvNo, x.InvoiceDate } into g
                                              select g.First()).OrderBy(x => x.InvoiceType).ThenBy(x=>x.InvoiceDate).ThenBy(x=>x.InvNo).ToList();

                    foreach (var b2bInv in filteredInvoicesPOSWise)  //B2B Invoices Loop
                    {
                        #region Check the Record Number Payload loop if exceeding record limit
                        // If the budget runs out partway through a pair, the partly filled block
                        // is added only if it already holds invoices. The goto then skips the
                        // normal add at the end of the pair loop, so the block is never added
                        // twice.
                        if (CurrentProcessRecords+1 > MaxPayloadRecords )
                        {
                            if (b2b?.inv?.Count > 0) { jGSTR1.ecom.b2b.Add(b2b); }
                            goto end;
                        }
                        // The invoice is counted before it is built, so a record already counted
                        // is always emitted.
                        CurrentProcessRecords += 1;
                        #endregion

                        #region Assigned Invoice Amount
                        Gstr1Json.EcomDetail.EcomB2b.Inv invoice = new Gstr1Json.EcomDetail.EcomB2b.Inv()
                        {
                             val = (double)(b2bInv.SupplierInvoiceVal ?? 0),
                            inv_typ = b2bInv?.InvoiceType?.ToString().Trim() ?? "",
                            sply_ty = b2bInv?.SupplyType?.ToString().Trim() ?? "",
                        };
                        // flag is set only when the row's ActionFlag, or an empty string if it is
                        // null, is in ActionFlagAllowedList; otherwise invoice.flag keeps its
                        // default. An empty flag that is allowed is sent as "N".
                        if (ActionFlagAllowedList.Contains(b2bInv?.ActionFlag??""))
                        {
                            if (string.IsNullOrEmpty(b2bInv.ActionFlag))
                            {
                                invoice.flag = "N";
                            }
                            else { invoice.flag = b2bInv?.ActionFlag ?? ""; }
                        }
                        invoice.pos = b2bInv.POS;
                        // When InvoiceDate is null, idt keeps its default value.
                        if (b2bInv.InvoiceDate.HasValue) { invoice.idt =(DateTime) b2bInv.InvoiceDate; }
                        invoice.inum = b2bInv?.InvNo?.ToString().Trim() ?? "";
                        #endregion

                        #region Assigning Items list
                        invoice.itms = new();
                        RecordSrNo = 1;
                        // Items are found again by pair, invoice number and date. A null
                        // InvoiceDate equals null here, so rows with no date are grouped together.
                        foreach (var doc in gstr1.EcomB2bDetail.Where(x=>x.ctlUploadFlag!="U" && x.RTIN == b2bTin.RTIN && x.STIN == b2bTin.STIN && x.InvNo == b2bInv.InvNo && x.InvoiceDate == b2bInv.InvoiceDate).OrderBy(x=>x.SrNo))
                        {
                            Gstr1Json.EcomDetail.EcomB2b.Inv.Itm itm = new();
                            // An SrNo of 0 or null falls back to the running position. For
                            // example, rows with SrNo 0, 0 and 5 get item numbers 1, 2 and 5.
                            if (doc?.SrNo == 0) { itm.num = RecordSrNo; } else { itm.num = doc?.SrNo ?? RecordSrNo; }
                            // Every item row of an invoice that is emitted gets flagged, even
                            // though only the invoice was counted against the budget.
                            doc.PayLoadGeneratedFlag = 1;
                            #region Assigning Item details
                            // This object is replaced by itmDet a few lines below.
                            itm.itm_det = new Gstr1Json.EcomDetail.EcomB2b.Inv.Itm.ItmDet();
                            Gstr1Json.EcomDetail.EcomB2b.Inv.Itm.ItmDet itmDet = new Gstr1Json.EcomDetail.EcomB2b.Inv.Itm.ItmDet();
                            itmDet.rt = (double)(doc?.Rate ?? 0);
                            itmDet.txval = (double)(doc?.TaxableValue ?? 0);
                            itmDet.iamt = (double)(doc?.IGSTAmt ?? 0);
                            itmDet.camt = (double)(doc?.CGSTAmt ?? 0);
                            itmDet.samt = (double)(doc?.SGSTAmt ?? 0);
                            itmDet.csamt = (double)(doc?.InvCessAmt ?? 0);
                            itm.itm_det =itmDet;
                            #endregion
                            invoice.itms.Add(itm);
                            RecordSrNo += 1;
                        }
                        #endregion
                        b2b.inv.Add(invoice);
                    }
                    // The block is added after all of its invoices fit within the budget.
                    jGSTR1.ecom.b2b.Add(b2b);
                }
            }
            end:
            return rv;
        }

        /// <summary>
        /// Writes one ecom.b2c entry per pending row, ordered by POS and then by Rate, and each row
        /// counts as one record.
        /// </summary>
        public static int AssignEcomB2CtoJson(Gstr1 gstr1, Gstr1Json jGSTR1,ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int rv = 0;
            if (gstr1.EcomB2cDetail != null)
            {
                if (gstr1?.EcomB2cDetail?.Count > 0)
                {
                    if (jGSTR1.ecom == null) { jGSTR1.ecom = new Gstr1Json.EcomDetail(); }
                    // b2c is replaced on each call, so entries from an earlier call are dropped.
                    jGSTR1.ecom.b2c = new();

                    foreach (var doc in gstr1.EcomB2cDetail.Where(x => x.ctlUploadFlag != "U").OrderBy(x=>x.POS).ThenBy(x=>x.Rate).ToList())
                    {
                        if (CurrentProcessRecords + 1 > MaxPayloadRecords)
                        {
                            goto end;
                        }

                        Gstr1Json.EcomDetail.EcomB2c ecom = new()
                        {
                            stin = doc.STIN ?? "",
                            csamt = (double)(doc?.InvCessAmt ?? 0),
                            samt = (double)(doc?.SGSTAmt ?? 0),
                            rt = (double)(doc?.Rate ?? 0),
                        };
                        
                        //ActionFlag
                        if (string.IsNullOrEmpty(doc.ActionFlag))
                        {
                            // An empty or null ActionFlag is sent as "N". Any other value is
                            // copied as it is, because this path has no allowed-list check like
                            // the B2B path.
                            ecom.flag = "N";
                        }
                        else { ecom.flag = doc?.ActionFlag ?? ""; }

                        ecom.pos = doc.POS??"";
                        ecom.txval = (double)(doc?.TaxableValue ?? 0);
                        ecom.camt = (double)(doc?.CGSTAmt ?? 0);
                        ecom.iamt = (double)(doc?.IGSTAmt ?? 0);
                        ecom.sply_ty = doc.SupplyType ?? "";

                        jGSTR1.ecom.b2c.Add(ecom);

                        // The row is flagged and counted only after its entry has been added.
                        doc.PayLoadGeneratedFlag = 1;
                        CurrentProcessRecords += 1;
                    }
                }
            }
            // The budget exits jump here, and normal completion reaches the same return.
            end:
            return rv;
        }


    }

    }
