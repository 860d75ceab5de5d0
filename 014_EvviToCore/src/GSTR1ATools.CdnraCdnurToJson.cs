/*
 * Converts a Gstr1's amended credit/debit note rows for registered recipients into the cdnra
 * section of a Gstr1AJson payload, and its note rows for unregistered recipients into the cdnur
 * section. Both methods skip rows whose ctlUploadFlag is "U". They collapse the remaining rows
 * into note headers and attach each matching row to its note as a numbered tax item. Every row
 * they emit gets PayLoadGeneratedFlag set to 1. Each note adds one to the ref
 * CurrentProcessRecords counter, and a method returns early once the next note would pass
 * MaxPayloadRecords, so sections called in turn with the same counter share one limit.
 */
namespace EvviTo.Core
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using EvviTo.JsonModels;

    public static partial class GSTR1ATools
    {
        /// <summary>
        /// Returns the number of items written, not notes. Rows are first split by recipient CGSTIN
        /// and then collapsed into note headers within each recipient.
        /// </summary>
        public static int AssignCdnratoJson(Gstr1 gstr1A, Gstr1AJson jGSTR1A, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int count = 0;
            int itemNumber = 0;
            // With a null or empty list, cdnra is not assigned, the counter is untouched and 0 is
            // returned.
            if ((gstr1A.CreditDebitsRegDealerAmedment != null) && (gstr1A.CreditDebitsRegDealerAmedment.Count > 0))
            {
                jGSTR1A.cdnra = new List<Gstr1AJson.Cdnra>();
                // Each distinct CGSTIN among the rows not flagged "U" becomes one recipient entry,
                // and a null CGSTIN counts as one value of its own.
                using (IEnumerator<string> enumerator = (from x in gstr1A.CreditDebitsRegDealerAmedment
                    where x.ctlUploadFlag != "U"
                    select x.CGSTIN).Distinct<string>().GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        string ctin = enumerator.Current;
                        Gstr1AJson.Cdnra cdnra = new Gstr1AJson.Cdnra();
                        // A null CGSTIN is written as null and other values are trimmed for
                        // output. The row matching below still compares against the untrimmed
                        // ctin.
                        if (ctin == null)
                        {
                            cdnra.ctin = ctin;
                        }
                        else
                        {
                            cdnra.ctin = ctin.ToString().Trim();
                        }
                        cdnra.nt = new List<Gstr1AJson.Cdnra.CdnraNt>();
                        IEnumerable<Gstr1.CreditDebitRegistredDealerAmendment> source = gstr1A.CreditDebitsRegDealerAmedment;
                        // Rows are grouped on the fields the lines are matched on below, so one
                        // note header is one combination of them, including ActionFlag; CheckSum
                        // and the upload flag come from the first row. The ordering by type, date
                        // and number decides which notes fall past the record limit.
                        var notes = (from x in source
                            where (x.ctlUploadFlag != "U") && (x.CGSTIN == ctin)
                            select new { x.ctlUploadFlag, x.ActionFlag, x.CheckSum, x.OriginalNoteNum, x.OriginalNoteDate, x.NoteType, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.DifferentialPercent, x.PlaceOfSupply, x.ReverseCharge, x.InvoiceType })
                            .GroupBy(x => new { x.ActionFlag, x.OriginalNoteNum, x.OriginalNoteDate, x.NoteType, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.DifferentialPercent, x.PlaceOfSupply, x.ReverseCharge, x.InvoiceType }).Select(g => g.First())
                            .OrderBy(x => x.NoteType)
                            .ThenBy(x => x.NoteDate)
                            .ThenBy(x => x.NoteNum);
                        using (var enumerator2 = notes.GetEnumerator())
                        {
                            while (enumerator2.MoveNext())
                            {
                                var note = enumerator2.Current;
                                // Each note costs one record against MaxPayloadRecords, a budget
                                // shared with the other sections through the ref counter. When the
                                // next note would exceed it, the recipient built so far is still
                                // added if it holds a note, and every later recipient
                                // is left out of this payload.
                                if (CurrentProcessRecords + 1 > MaxPayloadRecords)
                                {
                                    if (cdnra.nt.Count > 0) jGSTR1A.cdnra.Add(cdnra);
                                    return count;
                                }
                                CurrentProcessRecords++;
                                Gstr1AJson.Cdnra.CdnraNt cdnraNt = new Gstr1AJson.Cdnra.CdnraNt();
                                cdnraNt.chksum = note.CheckSum ?? "";
                                // Only flags found in ActionFlagAllowedList are copied, so any
                                // other ActionFlag leaves flag unset. ActionFlag is still part of
                                // the grouping, so such rows still form their own note.
                                if (ActionFlagAllowedList.Contains(note.ActionFlag ?? ""))
                                {
                                    cdnraNt.flag = note.ActionFlag ?? "";
                                }
                                // Optional dates are written only when present; otherwise ont_dt
                                // and nt_dt keep whatever the new object starts with.
                                if (note.OriginalNoteDate.HasValue)
                                {
                                    cdnraNt.ont_dt = note.OriginalNoteDate.Value;
                                }
                                cdnraNt.ont_num = note.OriginalNoteNum?.ToString().Trim() ?? "";
                                cdnraNt.ntty = note.NoteType ?? "";
                                if (note.NoteDate.HasValue)
                                {
                                    cdnraNt.nt_dt = note.NoteDate.Value;
                                }
                                cdnraNt.nt_num = note.NoteNum?.ToString().Trim() ?? "";
                                cdnraNt.pos = note.PlaceOfSupply ?? "";
                                cdnraNt.rchrg = note.ReverseCharge ?? "";
                                cdnraNt.inv_typ = note.InvoiceType ?? "";
                                // Missing amounts become 0 rather than being omitted.
                                cdnraNt.val = note.InvoiceValue ?? 0d;
                                cdnraNt.diff_percent = note.DifferentialPercent ?? 0d;
                                cdnraNt.itms = new List<Gstr1AJson.Cdnra.CdnraNt.CdnraItm>();
                                // itemNumber restarts at 1 for each note and advances once per
                                // item, including items whose number comes from LineNo.
                                itemNumber = 1;
                                IEnumerable<Gstr1.CreditDebitRegistredDealerAmendment> enumerable2 = gstr1A.CreditDebitsRegDealerAmedment;
                                // A note's lines are the rows of this recipient that equal the
                                // header on every grouping field. Each row therefore lands under
                                // the one note its values describe. Ordering by a nullable LineNo
                                // puts null values first and then ascending numbers.
                                foreach (Gstr1.CreditDebitRegistredDealerAmendment line in from x in enumerable2
                                    where (x.ctlUploadFlag != "U") && (x.CGSTIN == ctin)
                                    where (x.OriginalNoteNum == note.OriginalNoteNum) && (x.OriginalNoteDate == note.OriginalNoteDate)
                                    where (x.NoteType == note.NoteType) && (x.NoteDate == note.NoteDate) && (x.NoteNum == note.NoteNum)
                                    where (x.PreGSTRegime == note.PreGSTRegime) && (x.InvoiceNum == note.InvoiceNum) && (x.InvoiceDate == note.InvoiceDate)
                                    where (x.InvoiceValue == note.InvoiceValue) && (x.DifferentialPercent == note.DifferentialPercent) && (x.PlaceOfSupply == note.PlaceOfSupply)
                                    where (x.ReverseCharge == note.ReverseCharge) && (x.InvoiceType == note.InvoiceType)
                                    where x.ActionFlag == note.ActionFlag
                                    orderby x.LineNo
                                    select x)
                                {
                                    Gstr1AJson.Cdnra.CdnraNt.CdnraItm item = new Gstr1AJson.Cdnra.CdnraNt.CdnraItm();
                                    // A null or zero LineNo takes the running position and any
                                    // other LineNo is used as given. For example, LineNo values
                                    // null, 0 and 5 give item numbers 1, 2 and 5.
                                    if ((line.LineNo ?? 0) == 0)
                                    {
                                        item.num = itemNumber;
                                    }
                                    else
                                    {
                                        item.num = line.LineNo ?? itemNumber;
                                    }
                                    item.itm_det = new Gstr1AJson.Cdnra.CdnraNt.CdnraItm.CdnraItmDet();
                                    item.itm_det.camt = line.CGSTAmt ?? 0d;
                                    item.itm_det.csamt = line.InvCessAmt ?? 0d;
                                    item.itm_det.iamt = line.IGSTAmt ?? 0d;
                                    item.itm_det.rt = line.Rate ?? 0d;
                                    item.itm_det.samt = line.SGSTAmt ?? 0d;
                                    item.itm_det.txval = line.TaxableValue ?? 0d;
                                    // The rows are class instances, so this mark stays on the
                                    // objects held in CreditDebitsRegDealerAmedment. Rows not
                                    // flagged "U" that are left unmarked are those that were not
                                    // emitted.
                                    line.PayLoadGeneratedFlag = 1;
                                    cdnraNt.itms.Add(item);
                                    itemNumber++;
                                    // count grows per item here, so the return value counts lines
                                    // rather than notes or recipients.
                                    count++;
                                }
                                // The note is added even if no rows matched it, because items are
                                // not checked.
                                cdnra.nt.Add(cdnraNt);
                            }
                        }
                        // This is reached only when every note of this recipient fit under the
                        // limit. The recipient holds at least one note here because its CGSTIN
                        // came from a qualifying row.
                        jGSTR1A.cdnra.Add(cdnra);
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Returns the number of notes written, unlike AssignCdnratoJson, which returns items.
        /// Unregistered notes are not grouped by recipient, so each header becomes one top-level
        /// cdnur entry.
        /// </summary>
        public static int AssignCdnUrtoJson(Gstr1 gstr1A, Gstr1AJson jGSTR1A, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int count = 0;
            int itemNumber = 0;
            // With a null or empty list, cdnur is not assigned, the counter is untouched and 0 is
            // returned.
            if ((gstr1A.CreditDebitsUnRegDealer != null) && (gstr1A.CreditDebitsUnRegDealer.Count > 0))
            {
                jGSTR1A.cdnur = new List<Gstr1AJson.Cdnur>();
                // Headers are de-duplicated on every listed field but the upload flag and
                // CheckSum, which come from the first row. They are then ordered by Type,
                // NoteType, NoteDate and NoteNum, and this order decides which notes fit under the
                // record limit.
                var notes = (from x in gstr1A.CreditDebitsUnRegDealer
                    where x.ctlUploadFlag != "U"
                    select new { x.ctlUploadFlag, x.ActionFlag, x.CheckSum, x.Type, x.NoteType, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.OrginalInvoiceNum, x.OrginalInvoiceDate, x.TotalNoteValue, x.DifferentialPercent, x.PlaceOfSupply })
                    .GroupBy(x => new { x.ActionFlag, x.Type, x.NoteType, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.OrginalInvoiceNum, x.OrginalInvoiceDate, x.TotalNoteValue, x.DifferentialPercent, x.PlaceOfSupply }).Select(g => g.First())
                    .OrderBy(x => x.Type)
                    .ThenBy(x => x.NoteType)
                    .ThenBy(x => x.NoteDate)
                    .ThenBy(x => x.NoteNum);
                using (var enumerator = notes.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        var cdnur = enumerator.Current;
                        // The method stops before the note that would pass the limit, and notes
                        // already added stay in cdnur. For example, with CurrentProcessRecords at
                        // 98 and MaxPayloadRecords at 100, two notes are added and the method
                        // returns at the third.
                        if (CurrentProcessRecords + 1 > MaxPayloadRecords)
                        {
                            return count;
                        }
                        CurrentProcessRecords++;
                        Gstr1AJson.Cdnur note = new Gstr1AJson.Cdnur();
                        // CheckSum comes from the first row of the group, because it is not part
                        // of the grouping key.
                        note.chksum = cdnur.CheckSum ?? "";
                        // Unlike the cdnra path, the allowed flag is assigned without a null
                        // fallback. Since "" is what gets looked up for a null ActionFlag, a null
                        // reaches this line only if the allowed list contains "".
                        if (ActionFlagAllowedList.Contains(cdnur.ActionFlag ?? ""))
                        {
                            note.flag = cdnur.ActionFlag;
                        }
                        note.ntty = cdnur.NoteType ?? "";
                        if (cdnur.NoteDate.HasValue)
                        {
                            note.nt_dt = cdnur.NoteDate.Value;
                        }
                        note.nt_num = cdnur.NoteNum?.ToString().Trim() ?? "";
                        note.pos = cdnur.PlaceOfSupply ?? "";
                        note.typ = cdnur.Type ?? "";
                        note.val = cdnur.TotalNoteValue ?? 0d;
                        note.diff_percent = cdnur.DifferentialPercent ?? 0d;
                        note.itms = new List<Gstr1AJson.Cdnur.Itm7>();
                        itemNumber = 1;
                        // Rows are matched to the header on every grouping field, with no
                        // recipient filter, and are ordered by LineNo with null values first.
                        foreach (Gstr1.CreditDebitUnRegistredDealer credit in from x in gstr1A.CreditDebitsUnRegDealer
                            where x.ctlUploadFlag != "U"
                            where (x.NoteNum == cdnur.NoteNum) && (x.Type == cdnur.Type)
                            where x.NoteDate == cdnur.NoteDate
                            where x.NoteType == cdnur.NoteType
                            where (x.PreGSTRegime == cdnur.PreGSTRegime) && (x.PlaceOfSupply == cdnur.PlaceOfSupply)
                            where (x.OrginalInvoiceNum == cdnur.OrginalInvoiceNum) && (x.OrginalInvoiceDate == cdnur.OrginalInvoiceDate)
                            where (x.TotalNoteValue == cdnur.TotalNoteValue) && (x.DifferentialPercent == cdnur.DifferentialPercent)
                            where x.ActionFlag == cdnur.ActionFlag
                            orderby x.LineNo
                            select x)
                        {
                            Gstr1AJson.Cdnur.Itm7 item = new Gstr1AJson.Cdnur.Itm7();
                            // Numbering follows the cdnra rule: a null or zero LineNo takes the
                            // running position, and any other LineNo is kept. For example, LineNo
                            // values null and 3 give item numbers 1 and 3.
                            if ((credit.LineNo ?? 0) == 0)
                            {
                                item.num = itemNumber;
                            }
                            else
                            {
                                item.num = credit.LineNo ?? itemNumber;
                            }
                            // Unregistered items carry only integrated tax and cess, so no central
                            // or state tax amounts are set here.
                            item.itm_det = new Gstr1AJson.Cdnur.Itm7.ItmDet4();
                            item.itm_det.csamt = credit.InvCessAmt ?? 0d;
                            item.itm_det.iamt = credit.IGSTAmt ?? 0d;
                            item.itm_det.rt = credit.Rate ?? 0d;
                            item.itm_det.txval = credit.TaxableValue ?? 0d;
                            // The mark lands on the row objects in CreditDebitsUnRegDealer, the
                            // same way as in the cdnra path.
                            credit.PayLoadGeneratedFlag = 1;
                            note.itms.Add(item);
                            itemNumber++;
                        }
                        jGSTR1A.cdnur.Add(note);
                        // count grows once per note, after all of the note's items have been
                        // attached.
                        count++;
                    }
                }
            }
            return count;
        }
    }
}
