/*
 * Converts a Gstr2's flat amended-invoice rows and credit/debit note rows into nested lists on a
 * Gstr2Json. Each of the two methods groups rows by CTIN, collapses them to one header per
 * document key, and then filters the same list again to collect that document's item rows. A
 * method writes its target list only when its source list is non-null and non-empty; otherwise
 * that field of jgstr2 is left as it was. Both methods return 0 on every path, and the note method
 * also reads the class's ActionFlagAllowedList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    public static partial class GSTR2Tools
    {
        /// <summary>
        /// Builds jgstr2.b2ba as one entry per CTIN in B2BAInvs, each holding one inv per
        /// (InvoiceType, InvoiceDate, InvoiceNum) with its item rows; errorcode is never changed,
        /// so the result is always 0.
        /// </summary>
        public static int GenerateB2BAtoJson(Gstr2 gstr2, Gstr2Json jgstr2)
        {
            int errorcode = 0;
            int number = 0;
            // When B2BAInvs is null, the null-conditional makes the comparison false, so nothing
            // is written.
            if (gstr2.B2BAInvs?.Count > 0)
            {
                // Assigning a new list discards any b2ba entries jgstr2 already held.
                jgstr2.b2ba = new List<Gstr2Json.B2ba>();
                foreach (var b2baCTin in gstr2.B2BAInvs.Select(x => x.CTIN).Distinct())
                {
                    Gstr2Json.B2ba json = new();
                    json.ctin = b2baCTin;
                    json.inv = new List<Gstr2Json.B2ba.Inv>();
                    // The header projection is grouped on type, date and number, so rows of one
                    // invoice that differ in another field, such as a checksum or flag, give one inv
                    // entry taken from the first row.
                    var lines = gstr2.B2BAInvs.Where(x => x.CTIN == b2baCTin)
                        .Select(x => new { x.InvoiceType, x.InvoiceDate, x.InvoiceNum, x.InvoiceValue, x.OriginalInvoiceNum, x.OriginalInvoiceDate,
                            x.ctlUploadFlag, x.ActionFlag, x.CheckSum, x.POS, x.ReverseCharge }).GroupBy(x => new { x.InvoiceType, x.InvoiceDate, x.InvoiceNum }).Select(g => g.First()).OrderBy(x => x.InvoiceType).ThenBy(x => x.InvoiceDate).ThenBy(x => x.InvoiceNum);
                    foreach (var b2baInv in lines)
                    {
                        Gstr2Json.B2ba.Inv json2 = new();
                        json2.chksum = b2baInv?.CheckSum ?? "";
                        // When the date is missing, idt is not assigned and keeps the model's
                        // default.
                        if (b2baInv.InvoiceDate != null)
                            json2.idt = b2baInv.InvoiceDate.Value;
                        json2.inum = b2baInv?.InvoiceNum ?? "";
                        if (b2baInv.OriginalInvoiceDate != null)
                            json2.oidt = b2baInv.OriginalInvoiceDate.Value;
                        json2.oinum = b2baInv?.OriginalInvoiceNum ?? "";
                        json2.inv_typ = (b2baInv?.InvoiceType ?? "");
                        json2.pos = b2baInv?.POS ?? "";
                        // A missing invoice value becomes 0 before the conversion to double.
                        json2.val = (double)(b2baInv?.InvoiceValue ?? 0);
                        json2.rchrg = b2baInv?.ReverseCharge ?? "";
                        json2.itms = new List<Gstr2Json.B2ba.Inv.Itm>();
                        // The fallback counter restarts at 1 for each invoice and advances once
                        // per item row, whether or not that row's own LineNo is used.
                        number = 1;
                        // Items are looked up in B2BAInvs, keyed on the amended invoice's own
                        // type, date and number.
                        var items = gstr2.B2BAInvs.Where(x => x.CTIN == b2baCTin &&
                             x.InvoiceType == b2baInv?.InvoiceType &&
                             x.InvoiceDate == b2baInv?.InvoiceDate &&
                             x.InvoiceNum == b2baInv?.InvoiceNum).OrderBy(x => x.LineNo);
                        foreach (var item in items)
                        {
                            Gstr2Json.B2ba.Inv.Itm json3 = new();
                            // Rows are sorted by LineNo, so rows numbered 0 come first and take
                            // the counter; for example, sorted LineNo values 0, 0, 5 give num 1,
                            // 2, 5.
                            if ((item == null) || (item.LineNo == 0))
                            {
                                json3.num = number;
                            }
                            else
                            {
                                json3.num = item?.LineNo ?? number;
                            }
                            json3.itm_det = new();
                            // Each missing amount or rate becomes 0, so an item with no tax data
                            // still emits all six fields.
                            json3.itm_det.csamt = (double)(item?.InvCessAmt ?? 0);
                            json3.itm_det.iamt = (double)(item?.IGSTAmt ?? 0);
                            json3.itm_det.camt = (double)(item?.CGSTAmt ?? 0);
                            json3.itm_det.samt = (double)(item?.SGSTAmt ?? 0);
                            json3.itm_det.rt = (double)(item?.Rate ?? 0);
                            json3.itm_det.txval = (double)(item?.TaxableValue ?? 0);
                            json2.itms.Add(json3);
                            number += 1;
                        }
                        // An invoice is added even when no item rows match it, in which case itms
                        // is an empty list.
                        json.inv.Add(json2);
                    }
                    jgstr2.b2ba.Add(json);
                }
            }
            return errorcode;
        }
        /// <summary>
        /// Builds jgstr2.cdn in the same CTIN-then-document shape, with notes keyed on (NoteType,
        /// NoteDate, NoteNum). Each item also carries an itc block, and a note's flag is copied
        /// only when it is in ActionFlagAllowedList; the result is always 0.
        /// </summary>
        public static int GenerateCDNtoJson(Gstr2 gstr2, Gstr2Json jgstr2)
        {
            int errorcode = 0;
            // This starting value is overwritten before first use, because the counter is reset
            // for each note.
            int number = 1;
            if (gstr2.CreditDebits?.Count > 0)
            {
                jgstr2.cdn = new List<Gstr2Json.Cdn>();
                foreach (var ctin in gstr2.CreditDebits.Select(x => x.CTIN).Distinct())
                {
                    Gstr2Json.Cdn json = new();
                    json.ctin = ctin;
                    json.nt = new List<Gstr2Json.Cdn.Nt>();
                    // Every row of a note repeats the header fields; grouping on note type, date and
                    // number collapses them to one nt entry, taken from the first row.
                    var lines = gstr2.CreditDebits.Where(x => x.CTIN == ctin)
                        .Select(x => new { x.ctlUploadFlag, x.ActionFlag, x.CheckSum, x.NoteType, x.NoteNum, x.NoteDate,
                    x.Reason, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteValue, x.InvoiceSourceType,
                    x.IRN, x.IrnGenDate }).GroupBy(x => new { x.NoteType, x.NoteDate, x.NoteNum }).Select(g => g.First()).OrderBy(x => x.NoteType).ThenBy(x => x.NoteDate).ThenBy(x => x.NoteNum);
                    foreach (var cdn in lines)
                    {
                        Gstr2Json.Cdn.Nt json2 = new();
                        json2.chksum = cdn?.CheckSum ?? "";
                        // A missing ActionFlag is tested as the empty string, so whether it is
                        // copied depends on the list's contents; otherwise flag keeps the model's
                        // default.
                        if (ActionFlagAllowedList.Contains(cdn?.ActionFlag ?? ""))
                            json2.flag = cdn?.ActionFlag ?? "";
                        json2.nt_num = cdn?.NoteNum ?? "";
                        if (cdn.NoteDate != null)
                            json2.nt_dt = cdn.NoteDate.Value;
                        json2.rsn = cdn?.Reason ?? "";
                        json2.p_gst = cdn?.PreGSTRegime ?? "";
                        json2.inum = cdn?.InvoiceNum ?? "";
                        if (cdn.InvoiceDate != null)
                            json2.idt = cdn.InvoiceDate.Value;
                        // Unlike the other text fields, ntty has no fallback, so a null note type
                        // stays null.
                        json2.ntty = cdn.NoteType;
                        json2.val = (double)(cdn?.NoteValue ?? 0);
                        json2.srctyp = cdn?.InvoiceSourceType ?? "";
                        json2.irn = cdn?.IRN ?? "";
                        // irngendate, like nt_dt and idt, is assigned only when the source date is
                        // present.
                        if (cdn.IrnGenDate != null)
                            json2.irngendate = cdn.IrnGenDate.Value;
                        json2.itms = new List<Gstr2Json.Cdn.Nt.Itm3>();
                        number = 1;
                        // Line rows are matched on note type, date and number only, the key the
                        // notes are grouped on, so each note receives every line once. Ordering
                        // by CTIN is a no-op inside one CTIN; Id sets the order.
                        foreach (var line in gstr2.CreditDebits.Where(x => x.CTIN == ctin && x.NoteDate == cdn.NoteDate && x.NoteNum == cdn.NoteNum && x.NoteType == cdn.NoteType).OrderBy(x => x.CTIN).ThenBy(x => x.Id))
                        {
                            Gstr2Json.Cdn.Nt.Itm3 json3 = new();
                            // Here rows follow Id order rather than LineNo, so the fallback
                            // numbers follow Id; for example, two rows with LineNo 0 and ascending
                            // Ids get num 1 and 2.
                            if ((line == null) || (line.LineNo == 0))
                            {
                                json3.num = number;
                            }
                            else
                            {
                                json3.num = line?.LineNo ?? number;
                            }
                            json3.itm_det = new();
                            json3.itm_det.camt = (double)(line?.CGSTAmt ?? 0);
                            json3.itm_det.csamt = (double)(line?.InvCessAmt ?? 0);
                            json3.itm_det.iamt = (double)(line?.IGSTAmt ?? 0);
                            json3.itm_det.rt = (double)(line?.Rate ?? 0);
                            json3.itm_det.samt = (double)(line?.SGSTAmt ?? 0);
                            json3.itm_det.txval = (double)(line?.TaxableValue ?? 0);
                            // The itc block takes the total available ITC per tax head from the
                            // same row, with a missing eligibility type becoming "" and missing
                            // amounts becoming 0.
                            json3.itc = new();
                            json3.itc.elg = line?.ITCEligibilityType ?? "";
                            json3.itc.tx_c = (double)(line?.TotalITCAvailableCGST ?? 0);
                            json3.itc.tx_cs = (double)(line?.TotalITCAvailableCess ?? 0);
                            json3.itc.tx_i = (double)(line?.TotalITCAvailableIGST ?? 0);
                            json3.itc.tx_s = (double)(line?.TotalITCAvailableSGST ?? 0);
                            json2.itms.Add(json3);
                            number += 1;
                        }
                        // A note is added even when its item filter matches nothing, leaving an
                        // empty itms list.
                        json.nt.Add(json2);
                    }
                    jgstr2.cdn.Add(json);
                }
            }
            // No path sets errorcode, so callers always receive 0.
            return errorcode;
        }
    }
}
