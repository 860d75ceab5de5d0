/*
 * Copies the sections of a parsed GSTR6 JSON model into the flat Gstr6 model and returns record
 * counts where there are lists. The sections are credit/debit notes and their amendments, ISD
 * distribution documents and their amendments, late fee, and ITC totals; a separate method fills a
 * cash-balance object. Each Extract method reads one JSON section and writes only its own
 * properties or collection on the target. The methods share no state and need no particular call
 * order. Each list method builds one output row per note item or document, repeating the parent
 * group's fields on every row.
 */
using System;
using System.Linq;

namespace EvviTo.Core
{
    public static partial class GSTR6Tools
    {
        /// <summary>
        /// Flattens every note of every supplier group in jGSTR6.cdn into Gstr6.CDN rows, stores
        /// them in gstr6.CreditDebit and returns the number of notes seen, not the number of rows
        /// added.
        /// </summary>
        public static int ExtractCDNFromJSon(EvviTo.JsonModels.Gstr6Json jGSTR6, Gstr6 gstr6)
        {
            int TotalCDNCount = 0;

            // The rows are collected in a new collection and assigned at the end, so any earlier
            // CreditDebit content is replaced. When cdn is null or empty, an empty collection is
            // still assigned.
            System.Collections.ObjectModel.ObservableCollection<Gstr6.CDN> obCDN = new System.Collections.ObjectModel.ObservableCollection<Gstr6.CDN>();
            // With a null cdn list, the ?. comparison yields a null count, which compares false
            // against 0, so the loops are skipped.
            if (jGSTR6.cdn?.Count > 0)
            {
                foreach (var cdn in jGSTR6.cdn)
                {
                    foreach (var nt in cdn.nt)
                    {
                        // A note without an items list still becomes one header-only row, with no
                        // LineNo, rate or tax amounts set.
                        if (nt.itms == null)
                        {
                            var obj = new Gstr6.CDN();
                            obj.CTIN = cdn.ctin;
                            obj.ActionFlag = nt.flag;
                            obj.Checksum = nt.chksum;
                            obj.NoteType = nt.ntty;
                            obj.NoteDate = nt.nt_dt;
                            // Null note and invoice numbers become empty strings, so later string
                            // handling of these fields does not meet null.
                            obj.NoteNum = nt.nt_num ?? "";
                            obj.InvoiceDate = nt.idt;
                            obj.InvoiceNum = nt.inum ?? "";
                            obj.InvoiceValue = nt.val;
                            obj.PlaceOfSupply = nt.pos;
                            obj.UploadedBy = nt.updby;
                            obj.DelinkFlag = nt.d_flag ?? "";

                            obCDN.Add(obj);
                        }
                        // The empty fallback keeps the loop from throwing when itms is null; that
                        // case was already handled by the header-only row above. An empty
                        // (non-null) items list adds no row at all, yet the note is still counted
                        // below.
                        foreach (var itm in nt.itms ?? Enumerable.Empty<EvviTo.JsonModels.Gstr6Json.Cdn.Nt.Itm2>())
                        {
                            var obj = new Gstr6.CDN();
                            obj.CTIN = cdn.ctin;
                            obj.ActionFlag = nt.flag;
                            obj.Checksum = nt.chksum;
                            obj.NoteType = nt.ntty;
                            obj.NoteDate = nt.nt_dt;
                            obj.NoteNum = nt.nt_num ?? "";
                            obj.InvoiceDate = nt.idt;
                            obj.InvoiceNum = nt.inum ?? "";
                            obj.InvoiceValue = nt?.val ?? 0;
                            obj.PlaceOfSupply = nt.pos;
                            obj.DelinkFlag = nt.d_flag;
                            obj.UploadedBy = nt.updby;
                            // Each item row carries its own item number, while all the note-level
                            // fields are repeated from the parent note.
                            obj.LineNo = itm.num;

                            // An item whose itm_det is null is not added, so a note can contribute
                            // fewer rows than it has items.
                            if (itm.itm_det != null)
                            {
                                obj.Rate = itm?.itm_det?.rt ?? 0;
                                obj.TaxableValue = itm?.itm_det?.txval ?? 0;
                                obj.IGSTAmt = itm?.itm_det?.iamt ?? 0;
                                obj.CGSTAmt = itm?.itm_det?.camt ?? 0;
                                obj.SGSTAmt = itm?.itm_det?.samt ?? 0;
                                obj.InvCessAmt = itm?.itm_det?.csamt ?? 0;

                                obCDN.Add(obj);
                            }
                           
                        }
                        // The counter is raised once per note, whatever number of rows it
                        // produced. For example, a note with three items where one lacks itm_det
                        // adds two rows and raises the count by one.
                        TotalCDNCount++;
                    }
                }
            }
            // The assignment sits outside the null check, so CreditDebit is set on every call.
            gstr6.CreditDebit = obCDN;

            return TotalCDNCount;
        }
        /// <summary>
        /// Works the same way as ExtractCDNFromJSon for amended notes from jGSTR6.cdna. It also
        /// keeps the counter-party filing status, the original note number and date, the original
        /// supplier GSTIN and the reason, then stores the rows in gstr6.CreditDebitAmedment.
        /// </summary>
        public static int ExtractCDNAFromJSon(EvviTo.JsonModels.Gstr6Json jGSTR6, Gstr6 gstr6)
        {
            int TotalCDNACount = 0;
            System.Collections.ObjectModel.ObservableCollection<Gstr6.CDNA> obCDNA = new System.Collections.ObjectModel.ObservableCollection<Gstr6.CDNA>();

            if (jGSTR6.cdna?.Count > 0)
            {
                foreach (var cdn in jGSTR6.cdna)
                {
                    foreach (var nt in cdn.nt)
                    {
                        if (nt.itms == null)
                        {
                            var obj = new Gstr6.CDNA();
                            obj.CTIN = cdn.ctin;
                            // The filing status comes from the supplier group, so every row from
                            // that group shares it.
                            obj.CounterPartyFilingStatus = cdn.cfs;
                            obj.ActionFlag = nt.flag;
                            obj.Checksum = nt.chksum;
                            obj.NoteType = nt.ntty;
                            obj.PlaceOfSupply = nt.pos ?? "";
                            obj.OriginalNoteDate = nt.ont_dt;
                            obj.OriginalNoteNum = nt.ont_num ?? "";
                            obj.NoteDate = nt.nt_dt;
                            obj.NoteNum = nt.nt_num ?? "";
                            obj.InvoiceDate = nt.idt;
                            obj.InvoiceNum = nt.inum ?? "";
                            // A missing original supplier GSTIN becomes an empty string, as do the
                            // place of supply and the note and invoice numbers.
                            obj.OrgSupplierGSTIN = nt?.ostin ?? "";
                            obj.Reason = nt.rsn;
                            obj.DelinkFlag = nt.d_flag;
                            obj.UploadedBy = nt.updby;

                            obCDNA.Add(obj);
                        }
                        // As in the non-amended path, a null itms list has already produced a
                        // header-only row, and only items that have itm_det produce rows.
                        foreach (var itm in nt.itms ?? Enumerable.Empty<EvviTo.JsonModels.Gstr6Json.Cdna.Nt2.Itm4>())
                        {
                            var obj = new Gstr6.CDNA();
                            obj.CTIN = cdn.ctin;
                            obj.CounterPartyFilingStatus = cdn.cfs;
                            obj.ActionFlag = nt.flag;
                            obj.Checksum = nt.chksum;
                            obj.NoteType = nt.ntty;
                            obj.PlaceOfSupply = nt.pos ?? "";
                            obj.OriginalNoteDate = nt.ont_dt;
                            obj.OriginalNoteNum = nt.ont_num ?? "";
                            obj.NoteDate = nt.nt_dt;
                            obj.NoteNum = nt.nt_num ?? "";
                            obj.InvoiceDate = nt.idt;
                            obj.InvoiceNum = nt.inum ?? "";
                            obj.OrgSupplierGSTIN = nt?.ostin ?? "";
                            obj.Reason = nt.rsn;
                            obj.DelinkFlag = nt.d_flag;
                            obj.UploadedBy = nt.updby;
                            obj.LineNo = itm.num;

                            if (itm.itm_det != null)
                            {
                                obj.Rate = itm?.itm_det?.rt ?? 0;
                                obj.TaxableValue = itm?.itm_det?.txval ?? 0;
                                obj.IGSTAmt = itm?.itm_det?.iamt ?? 0;
                                obj.CGSTAmt = itm?.itm_det?.camt ?? 0;
                                obj.SGSTAmt = itm?.itm_det?.samt ?? 0;
                                obj.InvCessAmt = itm?.itm_det?.csamt ?? 0;

                                obCDNA.Add(obj);
                            }
                        }
                        // One count per amended note; for example, two notes under one supplier
                        // return 2 even if they add five rows.
                        TotalCDNACount++;
                    }
                }
            }
            // The assignment is unconditional, so a missing cdna section leaves an empty
            // collection here.
            gstr6.CreditDebitAmedment = obCDNA;
            return TotalCDNACount;
        }
        /// <summary>
        /// Copies the late-fee block onto gstr6. Each read is null-conditional, so a null jGSTR6 or
        /// missing latefee gives 0.0 fees, an empty debit number and a null date.
        /// </summary>
        public static void ExtractLateFeeFromJson(EvviTo.JsonModels.Gstr6Json jGSTR6, Gstr6 gstr6)
        {
            gstr6.latefeesCGST = jGSTR6?.latefee?.cLamt ?? 0.0;
            gstr6.latefeesSGST = jGSTR6?.latefee?.sLamt ?? 0.0;
            gstr6.latefeesDebitNo = jGSTR6?.latefee?.debitId ?? "";
            gstr6.LateFeeDate = jGSTR6?.latefee?.date;

            // The liability and transaction ids come from the foroffset sub-object and default to
            // 0 when it is absent.
            gstr6.LiabilityId = jGSTR6?.latefee?.foroffset?.liab_id ?? 0;
            gstr6.TransactionId = jGSTR6?.latefee?.foroffset?.tran_cd ?? 0;
        }
        /// <summary>
        /// Copies the ITC summary into gstr6 scalar fields: total, ineligible and eligible amounts
        /// per tax head, then the cross-utilisation figures.
        /// </summary>
        public static void ExtractITCFromJson(EvviTo.JsonModels.Gstr6Json jGSTR6, Gstr6 gstr6)
        {
            // jGSTR6 is dereferenced here without ?., so it must be non-null. When Itcdetails is
            // null, none of the ITC fields on gstr6 are touched and they keep their previous
            // values.
            if (jGSTR6.Itcdetails != null)
            {
                gstr6.TotalItcIGSTAmt = jGSTR6?.Itcdetails?.totalItc?.iamt ?? 0;
                gstr6.TotalItcCGSTAmt = jGSTR6?.Itcdetails?.totalItc?.camt ?? 0;
                gstr6.TotalItcSGSTAmt = jGSTR6?.Itcdetails?.totalItc?.samt ?? 0;
                gstr6.TotalItcInvCessAmt = jGSTR6?.Itcdetails?.totalItc?.csamt ?? 0;
                gstr6.IneligibleItcIGSTAmt = jGSTR6?.Itcdetails?.inelgItc?.iamt ?? 0;
                gstr6.IneligibleItcCGSTAmt = jGSTR6?.Itcdetails?.inelgItc?.camt ?? 0;
                gstr6.IneligibleItcSGSTAmt = jGSTR6?.Itcdetails?.inelgItc?.samt ?? 0;
                gstr6.IneligibleItcInvCessAmt = jGSTR6?.Itcdetails?.inelgItc?.csamt ?? 0;
                gstr6.EligibleItcIGSTAmt = jGSTR6?.Itcdetails?.elgItc?.iamt ?? 0;
                gstr6.EligibleItcCGSTAmt = jGSTR6?.Itcdetails?.elgItc?.camt ?? 0;
                gstr6.EligibleItcSGSTAmt = jGSTR6?.Itcdetails?.elgItc?.samt ?? 0;
                gstr6.EligibleItcInvCessAmt = jGSTR6?.Itcdetails?.elgItc?.csamt ?? 0;
                // In the cross-utilisation fields, the first letter names the credit used and the
                // last letter names the head it is set off against. For example, samti feeds
                // ItcSgstUtilizeAgainstIgst and camtc feeds ItcCgstUtilizeAgainstCgst.
                gstr6.ItcIgstUtilizeAgainstIgst = jGSTR6?.Itcdetails?.isdItcCross?.iamti ?? 0;
                gstr6.ItcIgstUtilizeAgainstSgst = jGSTR6?.Itcdetails?.isdItcCross?.iamts ?? 0;
                gstr6.ItcIgstUtilizeAgainstCgst = jGSTR6?.Itcdetails?.isdItcCross?.iamtc ?? 0;
                gstr6.ItcSgstUtilizeAgainstSgst = jGSTR6?.Itcdetails?.isdItcCross?.samts ?? 0;
                gstr6.ItcSgstUtilizeAgainstIgst = jGSTR6?.Itcdetails?.isdItcCross?.samti ?? 0;
                gstr6.ItcCgstUtilizeAgainstIgst = jGSTR6?.Itcdetails?.isdItcCross?.camti ?? 0;
                gstr6.ItcCgstUtilizeAgainstCgst = jGSTR6?.Itcdetails?.isdItcCross?.camtc ?? 0;
                gstr6.ItcCessUtilizeAgainstCess = jGSTR6?.Itcdetails?.isdItcCross?.cess ?? 0;
                // The plain iamt, camt, csamt and samt of isdItcCross are stored separately as the
                // CrossItc totals.
                gstr6.CrossItcIgstAmt = jGSTR6?.Itcdetails?.isdItcCross?.iamt ?? 0;
                gstr6.CrossItcCgstAmt = jGSTR6?.Itcdetails?.isdItcCross?.camt ?? 0;
                gstr6.CrossItcCessAmt = jGSTR6?.Itcdetails?.isdItcCross?.csamt ?? 0;
                gstr6.CrossItcSgstAmt = jGSTR6?.Itcdetails?.isdItcCross?.samt ?? 0;
            }
        }
        /// <summary>
        /// Flattens ISD documents from the eligible and ineligible lists into gstr6.Isd, one row
        /// per document, each tagged with its list type.
        /// </summary>
        public static int ExtractISDFromJSon(EvviTo.JsonModels.Gstr6Json jGSTR6, Gstr6 gstr6)
        {
            int TotalISDCount = 0;
            // Isd is replaced by a fresh collection only when the isd section exists. If it is
            // null, gstr6.Isd is left as it was and nothing is added.
            if (jGSTR6.isd != null) gstr6.Isd = new System.Collections.ObjectModel.ObservableCollection<Gstr6.ISD>();
            if (jGSTR6.isd != null && jGSTR6.isd.elglst != null)
            {
                foreach (var isd in jGSTR6.isd.elglst)
                {
                    foreach (var doclst in isd.doclst)
                    {
                        var obj = new Gstr6.ISD();
                        // The list type is stored as a literal label so eligible and ineligible
                        // rows can share one collection.
                        obj.DocumentListType = "Eligible";
                        obj.TypeofUser = isd.typ;
                        obj.StateCode = isd.statecd;
                        obj.GSTIN = isd.cpty;
                        obj.ActionFlag = doclst.flag;
                        obj.CheckSum = doclst.chksum;

                        // Only the two eligible document types are kept. Any other value,
                        // including null, is stored as an empty string rather than copied through.
                        if (doclst.isd_docty == "ISD")
                        {
                            obj.ISDDocType = "ISD";
                        }
                        else if (doclst.isd_docty == "ISDCN")
                        {
                            obj.ISDDocType = "ISDCN";
                        }
                        else
                        {
                            obj.ISDDocType = "";
                        }
                        obj.DocumentNum = doclst.docnum;
                        DateTime docDt = new DateTime();
                        // The date is converted with ToString and parsed using the current
                        // culture. When the value is null or does not parse, DocumentDate keeps
                        // its default and no error is raised.
                        if (doclst.docdt != null && DateTime.TryParse(doclst.docdt.ToString(), out docDt))
                        {
                            obj.DocumentDate = docDt;
                        }
                        obj.CreditNo = doclst.crdnum;
                        // Each amount property reads as "X amount from Y credit". For example,
                        // iamts = 100 sets SGSTAmtIGST to 100, meaning IGST credit distributed as
                        // SGST; missing values become 0.
                        obj.IGSTAmtIGST = doclst?.iamti ?? 0;
                        obj.SGSTAmtIGST = doclst?.iamts ?? 0;
                        obj.CGSTAmtIGST = doclst?.iamtc ?? 0;
                        obj.IGSTAmtSGST = doclst?.samti ?? 0;
                        obj.SGSTAmtSGST = doclst?.samts ?? 0;
                        obj.IGSTAmtCGST = doclst?.camti ?? 0;
                        obj.CGSTAmtCGST = doclst?.camtc ?? 0;
                        obj.InvCessAmt = doclst?.csamt ?? 0;
                        gstr6.Isd.Add(obj);
                    }
                }
            }

            // The ineligible list is handled the same way but accepts only the unregistered
            // document types and also parses the credit date.
            if (jGSTR6.isd?.inelglst != null)
            {
                foreach (var inelglst in jGSTR6.isd.inelglst)
                {
                    foreach (var doclst in inelglst.doclst)
                    {
                        var obj = new Gstr6.ISD();

                        obj.DocumentListType = "Ineligible";
                        obj.TypeofUser = inelglst.typ;
                        obj.StateCode = inelglst.statecd;
                        obj.GSTIN = inelglst.cpty;
                        obj.ActionFlag = doclst.flag;
                        obj.CheckSum = doclst.chksum;

                        if (doclst.isd_docty == "ISDUR")
                        {
                            obj.ISDDocType = "ISDUR";
                        }
                        else if (doclst.isd_docty == "ISDCNUR")
                        {
                            obj.ISDDocType = "ISDCNUR";
                        }
                        else
                        {
                            obj.ISDDocType = "";
                        }
                        obj.DocumentNum = doclst.docnum;
                        if (doclst.docdt != null && DateTime.TryParse(doclst.docdt.ToString(), out DateTime docDt))
                        {
                            obj.DocumentDate = docDt;
                        }
                        // CreditDate is set only on ineligible rows here; eligible rows carry the
                        // credit number alone.
                        if (doclst.crddt != null && DateTime.TryParse(doclst.crddt.ToString(), out DateTime rCrdDt))
                        {
                            obj.CreditDate = rCrdDt;
                        }
                        obj.CreditNo = doclst.crdnum;
                        obj.IGSTAmtIGST = doclst?.iamti ?? 0;
                        obj.SGSTAmtIGST = doclst?.iamts ?? 0;
                        obj.CGSTAmtIGST = doclst?.iamtc ?? 0;
                        obj.IGSTAmtSGST = doclst?.samti ?? 0;
                        obj.SGSTAmtSGST = doclst?.samts ?? 0;
                        obj.IGSTAmtCGST = doclst?.camti ?? 0;
                        obj.CGSTAmtCGST = doclst?.camtc ?? 0;
                        obj.InvCessAmt = doclst?.csamt ?? 0;
                        gstr6.Isd.Add(obj);
                    }
                    // The counter rises once per ineligible group, after all of its documents are
                    // added. Eligible groups add rows but leave the count unchanged, so one
                    // eligible group with four documents plus two ineligible groups returns 2.
                    TotalISDCount++;
                }
            }
            return TotalISDCount;
        }
        /// <summary>
        /// Flattens amended ISD documents into gstr6.Isda. Each row holds the revised and original
        /// document and credit numbers and dates, plus the receiver's state code and GSTIN.
        /// </summary>
        public static int ExtractISDAFromJSon(EvviTo.JsonModels.Gstr6Json jGSTR6, Gstr6 gstr6)
        {
            int TotalISDACount = 0;
            if (jGSTR6.isda != null)
            {
                // Isda is replaced only inside this check, so a null isda section leaves any
                // earlier collection untouched and returns 0.
                gstr6.Isda = new System.Collections.ObjectModel.ObservableCollection<Gstr6.ISDA>();
                if (jGSTR6.isda.elglst != null)
                {
                    foreach (var isda in jGSTR6.isda.elglst)
                    {
                        foreach (var doclst in isda.doclst)
                        {
                            var obj = new Gstr6.ISDA();
                            obj.DocumentListType = "Eligible";
                            obj.TypeofUser = isda.typ;
                            obj.StateCode = isda.statecd;
                            obj.GSTIN = isda.cpty;
                            // The receiver fields come from the group, so all documents in one
                            // group share the same receiver.
                            obj.ReceiverStateCode = isda.rstatecd;
                            obj.ReceiverGSTIN = isda.rcpty;
                            obj.ActionFlag = doclst.flag;
                            obj.CheckSum = doclst.chksum;

                            // Only the two eligible amendment types pass through; any other value
                            // is stored as an empty string.
                            if (doclst.isd_docty == "ISDA")
                            {
                                obj.ISDDocType = "ISDA";
                            }
                            else if (doclst.isd_docty == "ISDCNA")
                            {
                                obj.ISDDocType = "ISDCNA";
                            }
                            else
                            {
                                obj.ISDDocType = "";
                            }
                            obj.RevisedDocumentNum = doclst.rdocnum;
                            // Each of the four dates is parsed independently. A null or
                            // unparseable value leaves that one date at its default while the
                            // other fields are still filled.
                            if (doclst.rdocdt != null && DateTime.TryParse(doclst.rdocdt.ToString(), out DateTime rdocDt))
                            {
                                obj.RevisedDocumentDate = rdocDt;
                            }
                            if (doclst.odocdt != null && DateTime.TryParse(doclst.odocdt.ToString(), out DateTime odocDt))
                            {
                                obj.OriginalDocumentDate = odocDt;
                            }
                            obj.OriginalDocumentNum = doclst.odocnum;
                            if (doclst.rcrddt != null && DateTime.TryParse(doclst.rcrddt.ToString(), out DateTime rCrdDt))
                            {
                                obj.RevisedCreditDate = rCrdDt;
                            }
                            obj.RevisedCreditNo = doclst.rcrdnum;
                            if (doclst.ocrddt != null && DateTime.TryParse(doclst.ocrddt.ToString(), out DateTime oCrdDt))
                            {
                                obj.OriginalCreditDate = oCrdDt;
                            }
                            obj.OriginalCreditNo = doclst.ocrdnum;
                            // The amount fields use the same mapping as the ISD rows, defaulting
                            // to 0 when a value is missing.
                            obj.IGSTAmtIGST = doclst?.iamti ?? 0;
                            obj.SGSTAmtIGST = doclst?.iamts ?? 0;
                            obj.CGSTAmtIGST = doclst?.iamtc ?? 0;
                            obj.IGSTAmtSGST = doclst?.samti ?? 0;
                            obj.SGSTAmtSGST = doclst?.samts ?? 0;
                            obj.IGSTAmtCGST = doclst?.camti ?? 0;
                            obj.CGSTAmtCGST = doclst?.camtc ?? 0;
                            obj.InvCessAmt = doclst?.csamt ?? 0;
                            gstr6.Isda.Add(obj);
                        }
                    }
                }
                if (jGSTR6.isda.inelglst != null)
                {
                    foreach (var isda in jGSTR6.isda.inelglst)
                    {
                        foreach (var doclst in isda.doclst)
                        {
                            var obj = new Gstr6.ISDA();
                            obj.DocumentListType = "Ineligible";
                            obj.TypeofUser = isda.typ;
                            obj.StateCode = isda.statecd;
                            obj.GSTIN = isda.cpty;
                            obj.ReceiverStateCode = isda.rstatecd;
                            obj.ReceiverGSTIN = isda.rcpty;
                            obj.ActionFlag = doclst.flag;
                            obj.CheckSum = doclst.chksum;

                            // Ineligible amendments accept only the two unregistered amendment
                            // types; anything else becomes an empty string.
                            if (doclst.isd_docty == "ISDURA")
                            {
                                obj.ISDDocType = "ISDURA";
                            }
                            else if (doclst.isd_docty == "ISDCNURA")
                            {
                                obj.ISDDocType = "ISDCNURA";
                            }
                            else
                            {
                                obj.ISDDocType = "";
                            }
                            obj.RevisedDocumentNum = doclst.rdocnum;
                            if (doclst.rdocdt != null && DateTime.TryParse(doclst.rdocdt.ToString(), out DateTime RdocDt))
                            {
                                obj.RevisedDocumentDate = RdocDt;
                            }
                            obj.OriginalDocumentNum = doclst.odocnum;
                            if (doclst.odocdt != null && DateTime.TryParse(doclst.odocdt.ToString(), out DateTime ordoDt))
                            {
                                obj.OriginalDocumentDate = ordoDt;
                            }
                            if (doclst.rcrddt != null && DateTime.TryParse(doclst.rcrddt.ToString(), out DateTime rCrdDt))
                            {
                                obj.RevisedCreditDate = rCrdDt;
                            }
                            obj.RevisedCreditNo = doclst.rcrdnum;
                            if (doclst.ocrddt != null && DateTime.TryParse(doclst.ocrddt.ToString(), out DateTime oCrdDt))
                            {
                                obj.OriginalCreditDate = oCrdDt;
                            }
                            obj.OriginalCreditNo = doclst.ocrdnum;
                            obj.IGSTAmtIGST = doclst?.iamti ?? 0;
                            obj.SGSTAmtIGST = doclst?.iamts ?? 0;
                            obj.CGSTAmtIGST = doclst?.iamtc ?? 0;
                            obj.IGSTAmtSGST = doclst?.samti ?? 0;
                            obj.SGSTAmtSGST = doclst?.samts ?? 0;
                            obj.IGSTAmtCGST = doclst?.camti ?? 0;
                            obj.CGSTAmtCGST = doclst?.camtc ?? 0;
                            obj.InvCessAmt = doclst?.csamt ?? 0;
                            gstr6.Isda.Add(obj);
                        }
                        // As in ExtractISDFromJSon, only ineligible groups are counted, once per
                        // group; eligible amendment groups do not change the returned value.
                        TotalISDACount++;
                    }
                }
            }
            return TotalISDACount;
        }
        /// <summary>
        /// Fills a cash-balance object from the cash-ledger JSON. It reads only the GSTIN and the
        /// CGST and SGST fee balances; a null input gives a null GSTIN and zero fees.
        /// </summary>
        public static void ExtractCashItcBalanceDetail(EvviTo.JsonModels.CashITCBalanceJson CashItcBalanceJson, Gstr6.CashBalanceDetails gstr6)
        {
            // The balance date is the machine's current local date, not a value from the JSON. It
            // is formatted as two-digit day, two-digit month and four-digit year, and the "/" in
            // the pattern is replaced by the current culture's date separator.
            gstr6.BalanceAsOnDate = DateTime.Now.ToString("dd/MM/yyyy");
            gstr6.GSTIN = CashItcBalanceJson?.gstin;
            // Missing cash_bal, cgst or sgst nodes give a fee of 0 rather than an exception.
            gstr6.Cash_CgstFee = CashItcBalanceJson?.cash_bal?.cgst?.fee ?? 0;
            gstr6.Cash_SgstFee = CashItcBalanceJson?.cash_bal?.sgst?.fee ?? 0;
        }    
    }
}
