/*
 * Converts flat credit/debit note rows held in a Gstr4 model into the nested note lists of a
 * Gstr4Json object. Rows whose ctlUploadFlag is "U" are left out. The remaining rows are collapsed
 * into note headers, and each header then gathers its line items by matching key fields. A line
 * number of zero is replaced by a per-note position counter. Both methods use
 * ActionFlagAllowedList from GSTR1Tools through the static using, and they write separate output
 * lists, so they can run in either order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvviTo.JsonModels;
using static EvviTo.Core.GSTR1Tools;

namespace EvviTo.Core
{
    public static partial class GSTR4Tools
    {
        /// <summary>
        /// Fills jgstr4.cdnra, grouping rows first by counterparty CTIN and then by note. It
        /// returns 0 on every path. A null or empty amendment list leaves cdnra unassigned, so any
        /// earlier value stays in place. If every row is flagged "U", cdnra becomes an empty list.
        /// </summary>
        public static int AssignCDNAtoJson(Gstr4 gstr4, Gstr4Json jgstr4)
        {
            int returncode = 0;
            int srno = 1;
            // The lifted comparison of a null Count with 0 is false, so a null list is skipped
            // just like an empty one.
            if(gstr4.CreditDebitAmedments?.Count > 0)
            {
                jgstr4.cdnra = new List<Gstr4Json.CDNRA>();

                // Each distinct CTIN among the rows not flagged "U" becomes one CDNRA entry.
                foreach (var Ctin in gstr4.CreditDebitAmedments.Where(x => x.ctlUploadFlag != "U").Select(x => x.CTIN).Distinct())
                {
                    var jCDNRA = new Gstr4Json.CDNRA();
                    jCDNRA.ctin = Ctin;
                    jCDNRA.nt = new List<Gstr4Json.CDNRA.CDNRANT>();
                    var invlist = gstr4.CreditDebitAmedments;
                    // Anonymous types compare equal when all their properties are equal, so
                    // Distinct merges rows that repeat the same header fields into one note. Rows
                    // that differ in any listed field, such as CheckSum, produce separate notes.
                    var cdnaGrp = invlist.Where(x => x.ctlUploadFlag != "U" && x.CTIN == Ctin).Select(x => new
                    { x.ctlUploadFlag, x.OriginalNoteNum, x.OriginalNoteDate, x.NoteType, x.NoteNum, x.NoteDate, x.Reason, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteValue, x.ReverseCharge, x.SupplyType, x.CheckSum, x.ActionFlag }).Distinct().OrderBy(x => x.NoteType).ThenBy(x => x.NoteDate).ThenBy(x => x.NoteNum);

                    foreach (var cdn in cdnaGrp)
                    {
                        var jCDNRANT = new Gstr4Json.CDNRA.CDNRANT();

                        jCDNRANT.chksum = cdn?.CheckSum ?? "";
                        // The flag is written only when it appears in the allowed list; otherwise
                        // the model keeps its default.
                        if (ActionFlagAllowedList.Contains(cdn?.ActionFlag ?? ""))
                        {
                            jCDNRANT.flag = cdn?.ActionFlag ?? "";
                        }

                        jCDNRANT.ont_num = cdn?.OriginalNoteNum ?? "";
                        // Dates are copied only when present, so a null date leaves the JSON field
                        // at its default.
                        if (cdn.OriginalNoteDate != null)
                        {
                            jCDNRANT.ont_dt = cdn.OriginalNoteDate.Value;
                        }
                        jCDNRANT.nt_num = cdn?.NoteNum ?? "";
                        if (cdn.NoteDate != null)
                        {
                            jCDNRANT.nt_dt = cdn.NoteDate.Value;
                        }
                        jCDNRANT.p_gst = cdn?.PreGSTRegime ?? "";
                        jCDNRANT.inum = cdn?.InvoiceNum ?? "";
                        if (cdn.InvoiceDate != null)
                        {
                            jCDNRANT.idt = cdn.InvoiceDate.Value;
                        }
                        jCDNRANT.ntty = cdn.NoteType;
                        jCDNRANT.rchrg = cdn?.ReverseCharge ?? "";
                        jCDNRANT.sply_ty = cdn?.SupplyType ?? "";
                        jCDNRANT.val = cdn?.NoteValue ?? 0;
                        jCDNRANT.itms = new List<Gstr4Json.CDNRA.CDNRANT.CDNRAItm>();
                        // The counter restarts at 1 for each note and tracks the line's position
                        // within that note.
                        srno = 1;
                        // Lines are matched on CTIN, note type, note date and note number only.
                        // Headers that share these four keys but differ elsewhere therefore
                        // receive the same lines. Within this filter the CTIN ordering is
                        // constant, so Id decides the order.
                        foreach (var item in gstr4.CreditDebitAmedments.Where(x => x.ctlUploadFlag != "U" && x.CTIN == Ctin && x.NoteType == cdn.NoteType && x.NoteDate == cdn.NoteDate && x.NoteNum == cdn.NoteNum).OrderBy(x => x.CTIN).ThenBy(x => x.Id))
                        {
                            var jCDNRAItm = new Gstr4Json.CDNRA.CDNRANT.CDNRAItm();
                            // Example: lines with LineNo 3 and then 0 get num 3 and then 2,
                            // because srno counts position and not the last number used.
                            if (item == null || item.LineNo == 0)
                            {
                                jCDNRAItm.num = srno;
                            }
                            else
                            {
                                jCDNRAItm.num = item?.LineNo ?? srno;
                            }
                            jCDNRAItm.itm_det = new Gstr4Json.CDNRA.CDNRANT.CDNRAItmDet();
                            jCDNRAItm.itm_det.camt = item?.CGSTAmt ?? 0;
                            jCDNRAItm.itm_det.csamt = item?.InvCessAmt ?? 0;
                            jCDNRAItm.itm_det.iamt = item?.IGSTAmt ?? 0;
                            jCDNRAItm.itm_det.rt = item?.Rate ?? 0;
                            jCDNRAItm.itm_det.samt = item?.SGSTAmt ?? 0;
                            jCDNRAItm.itm_det.txval = item?.TaxableValue ?? 0;

                            jCDNRANT.itms.Add(jCDNRAItm);
                            srno += 1;
                        }

                        jCDNRA.nt.Add(jCDNRANT);
                    }

                    jgstr4.cdnra.Add(jCDNRA);
                }
            }
            return returncode;
        }
        /// <summary>
        /// Fills jGSTR4.cdnur with one entry per distinct note header among rows not flagged "U",
        /// with no CTIN grouping. It returns the number of notes written, which is 0 when the list
        /// is null or empty; in that case cdnur is left unassigned.
        /// </summary>
        public static int AssignCdnUrtoJson(Gstr4 gstr4, Gstr4Json jGSTR4)
        {
            int cnt = 0;
            int srno = 0;
            if (gstr4.CreditDebitsUnregister?.Count > 0)
            {
                jGSTR4.cdnur = new List<global::EvviTo.JsonModels.Gstr4Json.CDNUR>();
                // The same Distinct rule on headers applies here as in the CDNRA path. Ordering by
                // type, date and number makes the output order independent of the input order.
                var invGroup = gstr4.CreditDebitsUnregister.Where(x => x.ctlUploadFlag != "U")
                 .Select(x => new
                 { x.ctlUploadFlag, x.NoteType, x.NoteNum, x.NoteDate, x.Reason, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteValue,x.InvoiceType, x.SupplyType, x.CheckSum, x.ActionFlag }).Distinct().OrderBy(x => x.NoteType).ThenBy(x => x.NoteDate).ThenBy(x => x.NoteNum);
                foreach (var cdnur in invGroup)
                {
                    var jCDNUR = new Gstr4Json.CDNUR();
                    jCDNUR.chksum = cdnur?.CheckSum ?? "";
                    if (ActionFlagAllowedList.Contains(cdnur?.ActionFlag ?? ""))
                    {
                        jCDNUR.flag = cdnur?.ActionFlag ?? "";
                    }
                    jCDNUR.ntty = cdnur?.NoteType ?? "";
                    jCDNUR.nt_num = cdnur?.NoteNum ?? "";
                    if (cdnur.NoteDate != null)
                    {
                        jCDNUR.nt_dt = cdnur.NoteDate.Value;
                    }
                    jCDNUR.sply_ty = cdnur?.SupplyType ?? "";
                    jCDNUR.typ = cdnur?.InvoiceType ?? "";
                    jCDNUR.p_gst = cdnur?.PreGSTRegime ?? "";
                    jCDNUR.inum = cdnur?.InvoiceNum ?? "";
                    if (cdnur.InvoiceDate != null)
                    {
                        jCDNUR.idt = cdnur.InvoiceDate.Value;
                    }
                    jCDNUR.val = cdnur?.NoteValue ?? 0;
                    jCDNUR.itms = new List<Gstr4Json.CDNUR.Itm8>();
                    srno = 1;
                    // Lines are ordered by LineNo rather than Id, and the projection has no
                    // Distinct, so duplicate rows become duplicate items. Example: LineNo values
                    // 5, 0, 0 sort to 0, 0, 5 and get num 1, 2, 5.
                    foreach (var inv in gstr4.CreditDebitsUnregister.Where(x => x.ctlUploadFlag != "U" && x.NoteType == cdnur.NoteType && x.NoteDate == cdnur.NoteDate && x.NoteNum == cdnur.NoteNum).Select(x => new
                    {
                        x.LineNo,
                        x.Rate,
                        x.TaxableValue,
                        x.IGSTAmt,
                        x.CGSTAmt,
                        x.SGSTAmt,
                        x.InvCessAmt
                    }).OrderBy(x => x.LineNo))
                    {
                        var jitm8 = new Gstr4Json.CDNUR.Itm8();
                        // A zero LineNo is replaced by the running counter, as in the CDNRA path.
                        jitm8.num = (inv == null || inv.LineNo == 0) ? srno : (inv?.LineNo ?? srno);
                        jitm8.itm_det = new Gstr4Json.CDNUR.ItmDet4();
                        jitm8.itm_det.txval = inv?.TaxableValue ?? 0;
                        jitm8.itm_det.camt = inv?.CGSTAmt ?? 0;
                        jitm8.itm_det.samt = inv?.SGSTAmt ?? 0;
                        jitm8.itm_det.csamt = inv?.InvCessAmt ?? 0;
                        jitm8.itm_det.iamt = inv?.IGSTAmt ?? 0;
                        jitm8.itm_det.rt = inv?.Rate ?? 0;
                        jCDNUR.itms.Add(jitm8);
                        srno = srno + 1;
                    }
                    jGSTR4.cdnur.Add(jCDNUR);
                    // The count is of notes, not of their lines.
                    cnt += 1;
                }
            }
            return cnt;
        }
    }
}
