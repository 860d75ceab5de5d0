/*
 * Builds the GSTR-1 JSON sections for credit/debit notes to unregistered dealers, their
 * amendments, the documents-issued summary and supplies through e-commerce operators, reading rows
 * from a Gstr1 object and writing them into a Gstr1Json. Each method skips rows whose
 * ctlUploadFlag is "U". Each method shares the CurrentProcessRecords counter, passed by ref, and
 * checks it against MaxPayloadRecords. When the next record would pass the cap, the method returns
 * the count written so far, so callers can chain the methods to fill one payload. The note and
 * e-commerce methods set PayLoadGeneratedFlag to 1 on every source row they emit; the
 * documents-issued method does not.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvviTo;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.JsonModels;
using static EvviTo.JsonModels.Gstr1Json.SupEcoDetail;

namespace EvviTo.Core
{

    public static partial class GSTR1Tools
    {
        /// <summary>
        /// Returns the number of note headers added, not items. If CreditDebitsUnRegDealer is null
        /// or empty, cdnur is left as it was and 0 is returned. Otherwise cdnur is replaced with a
        /// new list, even when every row is already uploaded, which leaves an empty list.
        /// </summary>
        public static int AssignCdnUrtoJson(Gstr1 gstr1, Gstr1Json jGSTR1, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int Count = 0;
            int ItemCount = 0;

            #region Credit/Debit Notes(UnRegistered)
            if (gstr1.CreditDebitsUnRegDealer != null)
            {
                if (gstr1.CreditDebitsUnRegDealer.Count > 0)
                {
                    jGSTR1.cdnur = new List<Gstr1Json.Cdnur>();
                    // Rows already uploaded ("U") are left out. Each stored row repeats its note
                    // header, so grouping on the header fields leaves one entry per note; the
                    // upload flag and CheckSum come from its first row. The sort by type, note
                    // type, date and number sets the order of notes in the payload.
                    var CurrentInv = gstr1.CreditDebitsUnRegDealer.Where(x => x.ctlUploadFlag != "U").Select(x => new
                    {
                        x.ctlUploadFlag,
                        x.ActionFlag,
                        x.CheckSum,
                        x.Type,
                        x.NoteType,
                        x.NoteNum,
                        x.NoteDate,
                        x.PreGSTRegime,
                        x.OrginalInvoiceNum,
                        x.OrginalInvoiceDate,
                        x.TotalNoteValue,
                        x.DifferentialPercent,
                        x.PlaceOfSupply
                    }).GroupBy(x => new { x.ActionFlag, x.Type, x.NoteType, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.OrginalInvoiceNum, x.OrginalInvoiceDate, x.TotalNoteValue, x.DifferentialPercent, x.PlaceOfSupply }).Select(g => g.First()).OrderBy(x => x.Type).ThenBy(x => x.NoteType).ThenBy(x => x.NoteDate).ThenBy(x => x.NoteNum);

                    foreach (var cdnur in CurrentInv)
                    {
                        // The check comes before the increment. With CurrentProcessRecords at 499
                        // and MaxPayloadRecords at 500, one more note is written and the counter
                        // reaches 500. The next note sees 501 > 500 and returns. Notes already
                        // added stay in cdnur.
                        if (CurrentProcessRecords + 1 > MaxPayloadRecords)
                            return Count;

                        // The counter grows once per note header, whatever the number of line
                        // items under it.
                        CurrentProcessRecords++;

                        Gstr1Json.Cdnur cdnurdata = new Gstr1Json.Cdnur();
                        cdnurdata.chksum = cdnur?.CheckSum ?? "";
                        // An action flag that is not in ActionFlagAllowedList leaves flag at the
                        // model's default instead of copying it.
                        if (ActionFlagAllowedList.Contains(cdnur?.ActionFlag ?? ""))
                            cdnurdata.flag = cdnur.ActionFlag;
                        #region Invoice Header
                        cdnurdata.ntty = cdnur?.NoteType ?? "";
                        // nt_dt is only set when NoteDate has a value; a null date leaves the
                        // model default in the JSON.
                        if (cdnur.NoteDate != null)
                            cdnurdata.nt_dt = cdnur.NoteDate.Value;
                        // The note number is converted to a string and trimmed; a null number
                        // becomes an empty string.
                        cdnurdata.nt_num = cdnur?.NoteNum?.ToString().Trim() ?? "";
                        cdnurdata.pos = cdnur?.PlaceOfSupply ?? "";
                        cdnurdata.typ = cdnur?.Type ?? "";
                        // Missing value and differential percent become 0 rather than null.
                        cdnurdata.val = cdnur?.TotalNoteValue ?? 0;
                        cdnurdata.diff_percent = cdnur?.DifferentialPercent ?? 0;
                        #endregion

                        #region  Assign  Item List
                        cdnurdata.itms = new List<Gstr1Json.Cdnur.Itm7>();
                        ItemCount = 1;
                        // Line items are gathered by matching the note number, type, note type
                        // and action flag, leaving out uploaded rows, so every pending row of the
                        // same note lands under one header and is flagged as generated.
                        foreach (var item in gstr1.CreditDebitsUnRegDealer.Where(x => x.ctlUploadFlag != "U" && x.ActionFlag == cdnur.ActionFlag && x.NoteNum == cdnur.NoteNum && x.Type == cdnur.Type && x.NoteType == cdnur.NoteType).OrderBy(x => x.LineNo))
                        {

                            Gstr1Json.Cdnur.Itm7 cdnuritem = new Gstr1Json.Cdnur.Itm7();
                            if ((item?.LineNo ?? 0) == 0)
                                cdnuritem.num = ItemCount;
                            else
                                cdnuritem.num = item?.LineNo ?? ItemCount;

                            cdnuritem.num = item?.LineNo ?? 0;
                            // Each item carries only the cess, IGST, rate and taxable value of its
                            // row.
                            cdnuritem.itm_det = new Gstr1Json.Cdnur.Itm7.ItmDet4();
                            cdnuritem.itm_det.csamt = item?.InvCessAmt ?? 0;
                            cdnuritem.itm_det.iamt = item?.IGSTAmt ?? 0;
                            cdnuritem.itm_det.rt = item?.Rate ?? 0;
                            cdnuritem.itm_det.txval = item?.TaxableValue ?? 0;
                            // The row comes straight from CreditDebitsUnRegDealer through Where,
                            // so the flag lands on the stored row itself.
                            item.PayLoadGeneratedFlag = 1;
                            cdnurdata.itms.Add(cdnuritem);
                            ItemCount++;
                        }
                        #endregion
                        // The header is added only after all its items, so a header never appears
                        // without its item list, even an empty one.
                        jGSTR1.cdnur.Add(cdnurdata);
                        Count++;
                    }
                }
            }
            #endregion
            return Count;
        }


        /// <summary>
        /// Works like AssignCdnUrtoJson for the amendment list. The grouping key also holds the
        /// original note number and date, so two amendments of different original notes stay
        /// separate. The method returns the number of amended note headers added. A null or empty
        /// CreditDebitsUnRegDealerAmedment leaves cdnura untouched.
        /// </summary>
        public static int AssignCdnUrAtoJson(Gstr1 gstr1, Gstr1Json jGSTR1, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int Count = 0;
            int ItemCount = 0;
            #region Amended Credit/Debits(UnRegistered)
            if (gstr1.CreditDebitsUnRegDealerAmedment != null)
                if (gstr1.CreditDebitsUnRegDealerAmedment.Count > 0)
                {
                    jGSTR1.cdnura = new List<Gstr1Json.Cdnura>();
                    var CurrentInv = gstr1.CreditDebitsUnRegDealerAmedment.Where(x => x.ctlUploadFlag != "U").Select(x => new
                    {
                        x.ctlUploadFlag,
                        x.ActionFlag,
                        x.CheckSum,
                        x.Type,
                        x.OriginalNoteNum,
                        x.OriginalNoteDate,
                        x.NoteType,
                        x.NoteNum,
                        x.NoteDate,
                        x.PreGSTRegime,
                        x.OrginalInvoiceNum,
                        x.OrginalInvoiceDate,
                        x.TotalNoteValue,
                        x.DifferentialPercent,
                        x.PlaceOfSupply
                    }).GroupBy(x => new { x.ActionFlag, x.Type, x.OriginalNoteNum, x.OriginalNoteDate, x.NoteType, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.OrginalInvoiceNum, x.OrginalInvoiceDate, x.TotalNoteValue, x.DifferentialPercent, x.PlaceOfSupply }).Select(g => g.First()).OrderBy(x => x.Type).ThenBy(x => x.NoteType).ThenBy(x => x.NoteDate).ThenBy(x => x.NoteNum);

                    foreach (var cdnura in CurrentInv)
                    {

                        // Same cap rule as for unamended notes: the check comes before the
                        // increment, and notes added before the cap are kept.
                        if (CurrentProcessRecords + 1 > MaxPayloadRecords)
                            return Count;
                        CurrentProcessRecords++;
                        Gstr1Json.Cdnura cdnuradata = new Gstr1Json.Cdnura();
                        cdnuradata.chksum = cdnura?.CheckSum ?? "";
                        // The flag is only copied when ActionFlagAllowedList contains it.
                        if (ActionFlagAllowedList.Contains(cdnura?.ActionFlag ?? ""))
                            cdnuradata.flag = cdnura.ActionFlag;
                        // ont_dt and nt_dt are each written only when their source date has a
                        // value.
                        if (cdnura.OriginalNoteDate != null)
                            cdnuradata.ont_dt = cdnura.OriginalNoteDate.Value;
                        cdnuradata.ont_num = cdnura?.OriginalNoteNum ?? "";
                        // Here the note type is trimmed, while the unamended method copies it as
                        // is.
                        cdnuradata.ntty = cdnura?.NoteType?.ToString().Trim() ?? "";
                        if (cdnura.NoteDate != null)
                            cdnuradata.nt_dt = cdnura.NoteDate.Value;
                        cdnuradata.nt_num = cdnura?.NoteNum?.ToString().Trim() ?? "";
                        cdnuradata.pos = cdnura?.PlaceOfSupply ?? "";
                        cdnuradata.typ = cdnura?.Type ?? "";
                        cdnuradata.val = cdnura?.TotalNoteValue ?? 0;
                        cdnuradata.diff_percent = cdnura?.DifferentialPercent ?? 0;

                        cdnuradata.itms = new List<Gstr1Json.Cdnura.CdnuraItm>();
                        ItemCount = 1;
                        // Items are matched on the original note number and date as well as type,
                        // note type and action flag, leaving out uploaded rows. The current note
                        // number is not part of the match.
                        foreach (var item in gstr1.CreditDebitsUnRegDealerAmedment.Where(x => x.ctlUploadFlag != "U" && x.ActionFlag == cdnura.ActionFlag && x.OriginalNoteNum == cdnura.OriginalNoteNum && x.Type == cdnura.Type && x.NoteType == cdnura.NoteType && x.OriginalNoteDate == cdnura.OriginalNoteDate).OrderBy(x => x.LineNo))
                        {
                            Gstr1Json.Cdnura.CdnuraItm cdnuraitem = new Gstr1Json.Cdnura.CdnuraItm();
                            if ((item?.LineNo ?? 0) == 0)
                                cdnuraitem.num = ItemCount;
                            else
                                cdnuraitem.num = item?.LineNo ?? ItemCount;
                            // The line number becomes the item number, and a null line number
                            // becomes 0.
                            cdnuraitem.num = item?.LineNo ?? 0;
                            cdnuraitem.itm_det = new Gstr1Json.Cdnura.CdnuraItm.CnduraItmDet();
                            cdnuraitem.itm_det.csamt = item?.InvCessAmt ?? 0;
                            cdnuraitem.itm_det.iamt = item?.IGSTAmt ?? 0;
                            cdnuraitem.itm_det.rt = item?.Rate ?? 0;
                            cdnuraitem.itm_det.txval = item?.TaxableValue ?? 0;
                            // Marks the amendment row the item came from.
                            item.PayLoadGeneratedFlag = 1;
                            cdnuradata.itms.Add(cdnuraitem);
                            ItemCount++;
                        }
                        jGSTR1.cdnura.Add(cdnuradata);
                        Count++;
                    }
                }
            #endregion
            return Count;
        }
        /// <summary>
        /// Groups pending rows by the distinct triple of upload flag, action flag and checksum.
        /// Every group writes into the single jGSTR1.doc_issue object and reuses it if it is
        /// already there. The return value counts finished groups, while CurrentProcessRecords
        /// grows once per document number. Rows are not marked with PayLoadGeneratedFlag. A null or
        /// empty DocIssued list returns 0 and leaves doc_issue as it was.
        /// </summary>
        public static int AsignDocIssuedToJson(Gstr1 gstr1, Gstr1Json jGSTR1, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int Count = 0;

            #region Document Issued
            if (gstr1.DocIssued != null)
            {
                if (gstr1.DocIssued.Count > 0)
                {
                    // Distinct on the anonymous type compares all three properties by value, so
                    // rows sharing flag and checksum fall into one group.
                    var CurrentInv = gstr1.DocIssued.Where(x => x.ctlUploadFlag != "U").Select(x => new
                    {
                        x.ctlUploadFlag,
                        x.ActionFlag,
                        x.CheckSum
                    }).Distinct();

                    foreach (var doc in CurrentInv)
                    {
                        // Every group adds its documents to the one doc_issue section.
                        Gstr1Json.DocIssue docissued = jGSTR1.doc_issue ?? new Gstr1Json.DocIssue();
                        // Each group overwrites chksum and flag, so after the loop the section
                        // holds the values of the last group processed.
                        docissued.chksum = doc?.CheckSum ?? "";
                        if (ActionFlagAllowedList.Contains(doc?.ActionFlag ?? ""))
                            docissued.flag = doc?.ActionFlag ?? "";

                        #region Documents
                        docissued.doc_det ??= new List<Gstr1Json.DocIssue.Doc_Det>();
                        // Each distinct DocumentNo becomes one doc_det entry, shared by the groups.
                        var docNos = gstr1.DocIssued.Where(x => x.ctlUploadFlag == doc?.ctlUploadFlag && x.ActionFlag == doc.ActionFlag && x.CheckSum == doc.CheckSum)
                           .Select(x => x.DocumentNo).Distinct();

                        foreach (var docNo in docNos)
                        {
                            // The current group is not counted in Count when the cap is hit. Its
                            // document numbers already handled in this call stay in doc_issue.
                            if (CurrentProcessRecords + 1 > MaxPayloadRecords)
                            {
                                //We need not send remaining records as DOCUMENTS ISSUED is a Seperate section and we need to send in same Payload
                                jGSTR1.doc_issue = docissued;
                                return Count;
                            }

                            CurrentProcessRecords++;

                            // If an earlier group already made an entry with this document number,
                            // it is reused. That group's docs are then appended to it instead of a
                            // second entry being made.
                            Gstr1Json.DocIssue.Doc_Det docdet = docissued.doc_det.FirstOrDefault(x => x.doc_num == docNo) ?? new Gstr1Json.DocIssue.Doc_Det();
                            docdet.doc_num = docNo;
                            // doc_typ is the Name of the DocIssuedNatureOfDocList entry whose Code
                            // equals the document number, or an empty string when none matches.
                            string docType = DocIssuedNatureOfDocList.Where(x => x.Code == docNo).Select(x => x.Name).FirstOrDefault() ?? "";
                            docdet.doc_typ = docType;

                            docdet.docs ??= new List<Gstr1Json.DocIssue.Doc_Det.Doc>();
                            // Rows for this group and document number are added in SerialNo order,
                            // one Doc per row.
                            foreach (var item in gstr1.DocIssued.Where(x => x.ctlUploadFlag == doc?.ctlUploadFlag && x.ActionFlag == doc.ActionFlag && x.CheckSum == doc.CheckSum && x.DocumentNo == docNo).OrderBy(x => x.SerialNo))
                            {
                                Gstr1Json.DocIssue.Doc_Det.Doc docitem = new Gstr1Json.DocIssue.Doc_Det.Doc();
                                docitem.cancel = item?.Cancelled ?? 0;
                                // A null FromSerailNo becomes an empty string; otherwise its text
                                // is trimmed.
                                docitem.from = (item?.FromSerailNo?.ToString().Trim() ?? "").Trim(); ;
                                docitem.net_issue = item?.NetIssue ?? 0;
                                docitem.num = item?.SerialNo ?? 0;
                                docitem.to = (item?.ToSerialNo?.ToString().Trim() ?? "").Trim(); ;
                                // Missing cancelled, net issue and total counts become 0.
                                docitem.totnum = item?.TotalNo ?? 0;

                                docdet.docs.Add(docitem);
                            }
                            #endregion
                            // Stops a reused entry taken from FirstOrDefault from being added to
                            // doc_det a second time.
                            if (!docissued.doc_det.Contains(docdet)) docissued.doc_det.Add(docdet);
                        }
                        jGSTR1.doc_issue = docissued;
                        Count++;
                    }

                }
            }
            #endregion
            return Count;
        }


        /// <summary>
        /// Emits one paytx entry per pending SupEcoSec9Of5Detail row, with no grouping. supeco is
        /// made if missing, but paytx is replaced by a new list on each call that has rows. Returns
        /// the number of entries added.
        /// </summary>
        public static int AssignSupecoSec9Of5ToJson(Gstr1 gstr1, Gstr1Json jGSTR1, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int Count = 0;
            // If gstr1 or its list is null, the null-conditional gives null, and null > 0 is
            // false, so supeco is left untouched and 0 is returned.
            if (gstr1?.SupEcoSec9Of5Detail?.Count > 0)
            {
                if (jGSTR1.supeco == null)
                    jGSTR1.supeco = new Gstr1Json.SupEcoDetail();
                jGSTR1.supeco.paytx = new List<InvoiceDetail>();
                // ToList takes a snapshot of the pending rows before the loop sets flags on them.
                foreach (var item in gstr1.SupEcoSec9Of5Detail.Where(x => x.ctlUploadFlag != "U").ToList())
                {
                    // The cap is checked before the entry is built, and the counter only grows
                    // after the entry is added. With MaxPayloadRecords at 10 and
                    // CurrentProcessRecords at 9, one more entry fits.
                    if (CurrentProcessRecords + 1 > MaxPayloadRecords)
                        return Count;
                    InvoiceDetail invoiceDetail = new InvoiceDetail();
                    invoiceDetail.etin = item.ETIN ?? "";
                    // Unlike the other sections, the action flag is copied without checking
                    // ActionFlagAllowedList; null becomes an empty string.
                    invoiceDetail.flag = item.ActionFlag ?? "";
                    invoiceDetail.suppval = item?.SupplierVal ?? 0;
                    invoiceDetail.igst = item?.IGSTAmt ?? 0;
                    invoiceDetail.cgst = item?.CGSTAmt ?? 0;
                    invoiceDetail.sgst = item?.SGSTAmt ?? 0;
                    invoiceDetail.cess = item?.InvCessAmt ?? 0;
                    // Marks the stored row, since ToList holds the same objects as
                    // SupEcoSec9Of5Detail.
                    item.PayLoadGeneratedFlag = 1;
                    jGSTR1.supeco.paytx.Add(invoiceDetail);

                    CurrentProcessRecords++;
                    Count++;
                }

            }
            return Count;

        }
    }
}
