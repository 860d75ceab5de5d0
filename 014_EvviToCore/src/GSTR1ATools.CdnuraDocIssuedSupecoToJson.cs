/*
 * Builds the GSTR1A JSON sections for amended credit/debit notes to unregistered dealers,
 * documents issued and e-commerce supplies from the rows of a Gstr1 object, skipping rows whose
 * ctlUploadFlag is "U". Each method fills one part of the Gstr1AJson. The methods share a running
 * record count with the caller through the ref CurrentProcessRecords and stop before it would pass
 * MaxPayloadRecords, so calling them in sequence fills one payload up to one cap. Source rows
 * written to the cdnura, supeco and supecoa sections get PayLoadGeneratedFlag set to 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using EvviTo;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    public static partial class GSTR1ATools
    {

        /// <summary>
        /// Writes one cdnura entry per distinct note, each with its item rows, and returns how many
        /// notes it wrote. Each note adds one to CurrentProcessRecords, whatever its number of
        /// items.
        /// </summary>
        public static int AssignCdnUrAtoJson(Gstr1 gstr1A, Gstr1AJson jGSTR1A, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {

            // i counts the notes written; j is the fallback item number and restarts at 1 for each
            // note.
            int i = 0, j = 0;
            // A null collection makes the null-conditional comparison false, so the method returns
            // 0 and leaves jGSTR1A.cdnura untouched.
            if (gstr1A.CreditDebitsUnRegDealerAmedment?.Count > 0)
            {
                // This replaces any cdnura list already present. It is created even when every row
                // is flagged "U", which leaves the list empty.
                jGSTR1A.cdnura = new List<Gstr1AJson.Cdnura>();
                // Rows flagged "U" are left out. Projecting onto the note-level fields and
                // grouping on the note key the items are matched on turns many item rows into one
                // entry per note, taken from its first row, so each note counts once against the
                // cap. The ordering fixes the note sequence, which decides which notes fit when
                // the cap is hit.
                var Cdnura = gstr1A.CreditDebitsUnRegDealerAmedment.Where(x => x.ctlUploadFlag != "U")
                    .Select(x => new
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
                    }).GroupBy(x => new { x.OriginalNoteNum, x.OriginalNoteDate, x.NoteNum, x.NoteDate, x.NoteType }).Select(g => g.First()).OrderBy(x => x.Type).ThenBy(x => x.NoteType).ThenBy(x => x.NoteDate).ThenBy(x => x.NoteNum);

                foreach (var cdnura1 in Cdnura)
                {
                    // The check stops once the count already equals the cap. For example, with
                    // CurrentProcessRecords at 98 and MaxPayloadRecords at 100, two more notes are
                    // written and the third breaks the loop.
                    if ((CurrentProcessRecords + 1) > MaxPayloadRecords)
                        break;
                    else
                        CurrentProcessRecords++;

                    var cdnura = new Gstr1AJson.Cdnura();

                    // Partial Properties
                    cdnura.chksum = cdnura1?.CheckSum ?? "";
                    // An ActionFlag outside ActionFlagAllowedList is dropped, and flag keeps its
                    // default value.
                    if (ActionFlagAllowedList.Contains(cdnura1?.ActionFlag ?? ""))
                        cdnura.flag = cdnura1.ActionFlag;
                    // Dates are copied only when present; otherwise ont_dt and nt_dt keep their
                    // defaults.
                    if (cdnura1.OriginalNoteDate != null)
                        cdnura.ont_dt = cdnura1.OriginalNoteDate.Value;
                    cdnura.ont_num = cdnura1?.OriginalNoteNum ?? "";
                    cdnura.ntty = cdnura1?.NoteType?.ToString().Trim() ?? "";
                    if (cdnura1.NoteDate != null)
                        cdnura.nt_dt = cdnura1.NoteDate.Value;
                    cdnura.nt_num = cdnura1?.NoteNum?.ToString().Trim() ?? "";

                    cdnura.pos = cdnura1?.PlaceOfSupply ?? "";
                    cdnura.typ = cdnura1?.Type ?? "";
                    // The value, percent, type and place of supply come from the first row of the
                    // note's group. Differing values on later rows of the same note are ignored.
                    cdnura.val = cdnura1?.TotalNoteValue ?? 0;
                    cdnura.diff_percent = cdnura1?.DifferentialPercent ?? 0;

                    cdnura.itms = new List<Gstr1AJson.Cdnura.CdnuraItm>();
                    j = 1;
                    // Items are matched to the note by original number and date, note number, date
                    // and type, leaving out uploaded rows, then ordered by LineNo so item
                    // numbering is stable.
                    foreach (var x in gstr1A.CreditDebitsUnRegDealerAmedment.Where(x => x.ctlUploadFlag != "U" && x.OriginalNoteNum == cdnura1.OriginalNoteNum && x.OriginalNoteDate == cdnura1.OriginalNoteDate && x.NoteNum == cdnura1.NoteNum && x.NoteDate == cdnura1.NoteDate && x.NoteType == cdnura1.NoteType).OrderBy(x => x.LineNo))
                    {
                        // When LineNo is 0, the item's position j is used as its number. Otherwise
                        // LineNo is used, and a null LineNo also falls back to j. For example,
                        // LineNos 0, 0, 5 become 1, 2, 5.
                        Gstr1AJson.Cdnura.CdnuraItm cdnura_Itm = new Gstr1AJson.Cdnura.CdnuraItm();

                        // Partial Properties
                        if (x?.LineNo == 0)
                            cdnura_Itm.num = j;
                        else
                            cdnura_Itm.num = x?.LineNo ?? j;
                        cdnura_Itm.itm_det = new Gstr1AJson.Cdnura.CdnuraItm.CnduraItmDet();
                        cdnura_Itm.itm_det.csamt = x?.InvCessAmt ?? 0;
                        cdnura_Itm.itm_det.iamt = x?.IGSTAmt ?? 0;
                        cdnura_Itm.itm_det.rt = x?.Rate ?? 0;
                        cdnura_Itm.itm_det.txval = x?.TaxableValue ?? 0;

                        // This marks the source row as placed in a payload. Only rows of notes
                        // that fit under the cap are marked.
                        x.PayLoadGeneratedFlag = 1;
                        cdnura.itms.Add(cdnura_Itm);
                        j++;
                    }

                    jGSTR1A.cdnura.Add(cdnura);
                    i++;
                }
            }
            // The return value counts notes only; the running record total was already updated
            // through the ref parameter.
            return i;
        }

        /// <summary>
        /// Fills the single doc_issue section, grouping rows by their distinct (ctlUploadFlag,
        /// ActionFlag, CheckSum) values. Each group's distinct DocumentNo adds one to
        /// CurrentProcessRecords, and the method returns the number of groups finished.
        /// </summary>
        public static int AsignDocIssuedToJson(Gstr1 gstr1A, Gstr1AJson jGSTR1A, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int i = 0;
            if (gstr1A.DocIssued?.Count > 0)
            {
                // Distinct on the anonymous type compares all three properties by value, so rows
                // with the same flag and checksum form one group.
                var docIssued = gstr1A.DocIssued.Where(x => x.ctlUploadFlag != "U")
                    .Select(x => new
                    {
                        x.ctlUploadFlag,
                        x.ActionFlag,
                        x.CheckSum
                    }).Distinct();
                foreach (var doc in docIssued)
                {
                    // Every group adds its documents to the one doc_issue section.
                    var doc1 = jGSTR1A.doc_issue ?? new Gstr1AJson.DocIssue();

                    // Partial Properties
                    doc1.chksum = doc?.CheckSum ?? "";
                    // Every group writes its values onto the same shared section, so the chksum
                    // and allowed flag of the last group processed are the ones kept.
                    if (ActionFlagAllowedList.Contains(doc?.ActionFlag ?? ""))
                        doc1.flag = doc?.ActionFlag ?? "";
                    doc1.doc_det ??= new List<Gstr1AJson.DocIssue.Doc_Det>();
                    // Each distinct DocumentNo becomes one doc_det entry, shared by the groups. Rows sharing that number
                    // become its docs list.
                    foreach (var docNo in gstr1A.DocIssued.Where(x => x.ctlUploadFlag == doc.ctlUploadFlag && x.ActionFlag == doc.ActionFlag && x.CheckSum == doc.CheckSum).Select(x => x.DocumentNo).Distinct())
                    {
                        // When the cap is reached partway through a group, the entries added so
                        // far stay in doc_issue. The group is not counted in i.
                        if ((CurrentProcessRecords + 1) > MaxPayloadRecords)
                        {
                            jGSTR1A.doc_issue = doc1;
                            return i;
                        }
                        else
                            CurrentProcessRecords++;

                        // An existing entry with the same doc_num, from an earlier group or an
                        // earlier call, is reused so its documents accumulate under it.
                        var doc_det = doc1.doc_det.FirstOrDefault(x => x.doc_num == docNo) ?? new Gstr1AJson.DocIssue.Doc_Det();

                        // Partial Properties
                        doc_det.doc_num = docNo;

                        // The first matching row's DocumentNo (the nature-of-document code) is mapped to its display name
                        // through DocIssuedNatureOfDocList. An unknown id gives an empty doc_typ.
                        string doc_typ = DocIssuedNatureOfDocList.Where(x => x.Code == gstr1A.DocIssued.Where(y => (y.DocumentNo == docNo) && (y.ctlUploadFlag == doc.ctlUploadFlag && y.ActionFlag == doc.ActionFlag && y.CheckSum == doc.CheckSum)).Select(x => x.DocumentNo).FirstOrDefault()).Select(x => x.Name).FirstOrDefault() ?? "";
                        // A reused entry has its doc_typ replaced by the lookup for this group.
                        // Because the rows matched above carry docNo itself, the lookup amounts to
                        // finding the entry whose Code equals docNo.
                        doc_det.doc_typ = doc_typ;
                        doc_det.docs ??= new List<Gstr1AJson.DocIssue.Doc_Det.Doc>();
                        // Matching on the group's ctlUploadFlag also keeps "U" rows out here,
                        // since no group is formed from them. The docs are appended in SerialNo
                        // order after any already present.
                        foreach (var docIssued1 in gstr1A.DocIssued.Where(x => x.DocumentNo == docNo && (x.ctlUploadFlag == doc.ctlUploadFlag && x.ActionFlag == doc.ActionFlag && x.CheckSum == doc.CheckSum)).OrderBy(x => x.SerialNo))
                        {
                            Gstr1AJson.DocIssue.Doc_Det.Doc doc2 = new Gstr1AJson.DocIssue.Doc_Det.Doc();

                            doc2.cancel = docIssued1?.Cancelled ?? 0;

                            doc2.from = (docIssued1?.FromSerailNo?.ToString().Trim() ?? "").Trim();

                            doc2.net_issue = docIssued1?.NetIssue ?? 0;

                            doc2.num = docIssued1?.SerialNo ?? 0;

                            doc2.to = (docIssued1?.ToSerialNo?.ToString().Trim() ?? "").Trim();

                            doc2.totnum = docIssued1?.TotalNo ?? 0;

                            doc_det.docs.Add(doc2);
                        }
                        // The Contains check keeps a reused entry from being added twice.
                        if (!doc1.doc_det.Contains(doc_det)) doc1.doc_det.Add(doc_det);
                    }
                    jGSTR1A.doc_issue = doc1;
                    i++;
                }
            }
            return i;
        }

        /// <summary>
        /// Writes the non-"U" section 9(5) rows as supeco.paytx entries, one record each against
        /// the cap, and returns how many it wrote.
        /// </summary>
        public static int AssignSupecoSec9Of5ToJson(Gstr1 gstr1A, Gstr1AJson jGSTR1A, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int i = 0;
            if (gstr1A?.SupEcoSec9Of5Detail?.Count > 0)
            {
                // The supeco container is created only when missing, so paytx and clttx from the
                // two supeco methods can coexist in either call order.
                if (jGSTR1A.supeco == null)
                    jGSTR1A.supeco = new Gstr1AJson.SupEcoDetail();
                // This replaces any paytx list that was already built.
                jGSTR1A.supeco.paytx = new List<Gstr1AJson.SupEcoDetail.InvoiceDetail>();
                foreach (var supecoRec in gstr1A.SupEcoSec9Of5Detail.Where(x => x.ctlUploadFlag != "U").ToList())
                {
                    // Unlike the CDNURA loop, this return also skips the rest of the method. Rows
                    // already written keep their PayLoadGeneratedFlag.
                    if ((CurrentProcessRecords + 1) > MaxPayloadRecords)
                    {
                        return i;
                    }

                    var supeco = new Gstr1AJson.SupEcoDetail.InvoiceDetail();
                    supeco.etin = supecoRec.ETIN ?? "";
                    // The ActionFlag is copied as it is, without the ActionFlagAllowedList check
                    // used for notes and documents.
                    supeco.flag = supecoRec.ActionFlag ?? "";
                    supeco.suppval = supecoRec?.SupplierVal ?? 0;
                    supeco.igst = supecoRec?.IGSTAmt ?? 0;
                    supeco.cgst = supecoRec?.CGSTAmt ?? 0;
                    supeco.sgst = supecoRec?.SGSTAmt ?? 0;
                    supeco.cess = supecoRec?.InvCessAmt ?? 0;

                    supecoRec.PayLoadGeneratedFlag = 1;
                    jGSTR1A.supeco.paytx.Add(supeco);
                    CurrentProcessRecords++;
                    i++;
                }
            }
            return i;
        }

        /// <summary>
        /// Writes the non-"U" section 52 rows as supeco.clttx entries, one record each against the
        /// shared cap.
        /// </summary>
        public static int AssignSupecoSec52ToJson(Gstr1 gstr1A, Gstr1AJson jGSTR1A, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int i = 0;
            if (gstr1A?.SupEcoSec52Detail?.Count > 0)
            {
                if (jGSTR1A.supeco == null)
                    jGSTR1A.supeco = new Gstr1AJson.SupEcoDetail();
                // Only clttx is replaced; a paytx list written earlier into the same container is
                // kept.
                jGSTR1A.supeco.clttx = new List<Gstr1AJson.SupEcoDetail.InvoiceDetail>();
                foreach (var supecoRec in gstr1A.SupEcoSec52Detail.Where(x => x.ctlUploadFlag != "U").ToList())
                {
                    if ((CurrentProcessRecords + 1) > MaxPayloadRecords)
                    {
                        return i;
                    }

                    var supeco = new Gstr1AJson.SupEcoDetail.InvoiceDetail();
                    supeco.etin = supecoRec.ETIN ?? "";
                    supeco.flag = supecoRec.ActionFlag ?? "";
                    supeco.suppval = supecoRec?.SupplierVal ?? 0;
                    supeco.igst = supecoRec?.IGSTAmt ?? 0;
                    supeco.cgst = supecoRec?.CGSTAmt ?? 0;
                    supeco.sgst = supecoRec?.SGSTAmt ?? 0;
                    supeco.cess = supecoRec?.InvCessAmt ?? 0;
                    jGSTR1A.supeco.clttx.Add(supeco);
                    supecoRec.PayLoadGeneratedFlag = 1;
                    CurrentProcessRecords++;
                }
            }

            return i;
        }

        /// <summary>
        /// Writes the non-"U" amended section 9(5) rows as supecoa.paytxa entries, one record each
        /// against the shared cap.
        /// </summary>
        public static int AssignSupecoASec9Of5ToJson(Gstr1 gstr1A, Gstr1AJson jGSTR1A, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int i = 0;
            if (gstr1A?.SupEcoASec9Of5Detail?.Count > 0)
            {
                if (jGSTR1A.supecoa == null)
                    jGSTR1A.supecoa = new Gstr1AJson.SupEcoaDetail();
                jGSTR1A.supecoa.paytxa = new List<Gstr1AJson.SupEcoaDetail.InvoiceDetail>();
                foreach (var supecoRec in gstr1A.SupEcoASec9Of5Detail.Where(x => x.ctlUploadFlag != "U").ToList())
                {
                    if ((CurrentProcessRecords + 1) > MaxPayloadRecords)
                    {
                        return i;
                    }

                    var supeco = new Gstr1AJson.SupEcoaDetail.InvoiceDetail();
                    supeco.etin = supecoRec.ETIN ?? "";
                    supeco.flag = supecoRec.ActionFlag ?? "";
                    // The amended entries also carry the original ETIN and original month, with
                    // null becoming an empty string.
                    supeco.oetin = supecoRec.OrginalEtin ?? "";
                    supeco.omon = supecoRec.OrginalMonth ?? "";

                    supeco.suppval = supecoRec?.SupplierVal ?? 0;
                    supeco.igst = supecoRec?.IGSTAmt ?? 0;
                    supeco.cgst = supecoRec?.CGSTAmt ?? 0;
                    supeco.sgst = supecoRec?.SGSTAmt ?? 0;
                    supeco.cess = supecoRec?.InvCessAmt ?? 0;
                    jGSTR1A.supecoa.paytxa.Add(supeco);
                    supecoRec.PayLoadGeneratedFlag = 1;
                    CurrentProcessRecords++;
                }
            }

            return i;
        }
    }
}
