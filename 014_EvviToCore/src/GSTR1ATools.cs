/*
 * Turns B2B and amended-B2B line rows from a Gstr1 object into the nested b2b and b2ba lists of a
 * Gstr1AJson payload. Rows are grouped first by counterparty CTIN and then by invoice type, date
 * and number, and each invoice carries its line items ordered by LineNo. Both methods skip rows
 * whose ctlUploadFlag is "U". They also share a running invoice counter passed by ref, and stop
 * early once one more invoice would exceed MaxPayloadRecords. Each line row written to the payload
 * has PayLoadGeneratedFlag set to 1.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Linq;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    public static partial class GSTR1ATools
    {
        /// <summary>
        /// The budget counts invoices, not line items. For example, with MaxPayloadRecords 100 and
        /// CurrentProcessRecords 99 on entry, one invoice is written and the counter becomes 100;
        /// the next invoice fails 101 &gt; 100 and the method returns.
        /// </summary>
        public static int AssignB2BtoJson(Gstr1 gstr1A, Gstr1AJson jGSTR1A, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int Result = 0;
            int B2C_LineNum = 0;

            // When B2BInvs is null, the null-conditional Count makes the comparison false, so
            // jGSTR1A.b2b is left as it was rather than set to an empty list.
            if (gstr1A.B2BInvs?.Count > 0)
            {
                jGSTR1A.b2b = new List<Gstr1AJson.B2b>();
                // Distinct can yield a null CTIN, and the inner filters match it through x.CTIN ==
                // null, so rows without a CTIN still form one group.
                foreach (string b2bCTin in gstr1A.B2BInvs
                    .Where(x => x.ctlUploadFlag != "U")
                    .Select(x => x.CTIN).Distinct())
                {
                    Gstr1AJson.B2b jb2b = new Gstr1AJson.B2b();
                    // The trimmed value goes only into the output; the filters below compare
                    // against the untrimmed CTIN taken from the rows.
                    if (b2bCTin == null)
                        jb2b.ctin = b2bCTin;
                    else
                        jb2b.ctin = b2bCTin.ToString().Trim();
                    jb2b.inv = new List<Gstr1AJson.B2b.Inv>();
                    // Lines are grouped into invoices by projecting the invoice-level fields and
                    // keeping one projection per type, date and number. Invoice-level fields such
                    // as CheckSum or POS are taken from the first line of each invoice.
                    foreach (var b2bInv in gstr1A.B2BInvs.Where(x => x.ctlUploadFlag != "U" && x.CTIN == b2bCTin)
                        .Select(x => new
                        {
                            x.InvoiceType,
                            x.InvoiceDate,
                            x.InvoiceNum,
                            x.InvoiceValue,
                            x.ctlUploadFlag,
                            x.ActionFlag,
                            x.EcomCTIN,
                            x.CheckSum,
                            x.POS,
                            x.ReverseCharge,
                            x.DifferentialPercent
                        })
                        .GroupBy(x => new { x.InvoiceType, x.InvoiceDate, x.InvoiceNum })
                        .Select(g => g.First())
                        .OrderBy(x => x.InvoiceType)
                        .ThenBy(x => x.InvoiceDate)
                        .ThenBy(x => x.InvoiceNum))
                    {
                        // The check runs before the increment, so the counter never goes past
                        // MaxPayloadRecords. Invoices not reached keep their rows unflagged.
                        if ((CurrentProcessRecords + 1) > MaxPayloadRecords)
                        {
                            // A counterparty cut off mid-way is kept only if it already has at
                            // least one invoice, so no empty entry is added.
                            if ((jb2b?.inv?.Count ?? 0) > 0)
                                jGSTR1A.b2b.Add(jb2b);

                            return Result;
                        }

                        CurrentProcessRecords += 1;

                        Gstr1AJson.B2b.Inv jinv = new Gstr1AJson.B2b.Inv();
                        jinv.chksum = b2bInv.CheckSum;
                        jinv.etin = b2bInv?.EcomCTIN?.ToString().Trim() ?? "";
                        // The flag is copied only when it is in ActionFlagAllowedList; otherwise
                        // jinv.flag keeps its default value.
                        if (ActionFlagAllowedList.Contains(b2bInv?.ActionFlag ?? ""))
                            jinv.flag = b2bInv?.ActionFlag ?? "";
                        // A missing invoice date leaves idt at its default value instead of
                        // throwing on Value.
                        if (b2bInv.InvoiceDate.HasValue)
                            jinv.idt = b2bInv.InvoiceDate.Value;
                        jinv.inum = b2bInv?.InvoiceNum?.ToString().Trim() ?? "";
                        jinv.inv_typ = b2bInv?.InvoiceType?.ToString().Trim() ?? "";
                        jinv.pos = b2bInv.POS;
                        jinv.val = b2bInv?.InvoiceValue ?? 0;
                        jinv.rchrg = b2bInv.ReverseCharge;
                        jinv.diff_percent = b2bInv?.DifferentialPercent ?? 0;
                        jinv.itms = new List<Gstr1AJson.B2b.Inv.Itm>();

                        // Resets for each invoice, so fallback numbering starts at 1 within every
                        // invoice.
                        B2C_LineNum = 1;
                        // Lines are re-selected with the same key used for grouping. Under LINQ to
                        // Objects, a null date or number equals null, so invoices with missing
                        // keys still collect their lines.
                        foreach (Gstr1.B2BInv b2bItm in gstr1A.B2BInvs.Where(x => x.ctlUploadFlag != "U"
                                && x.CTIN == b2bCTin
                                && x.InvoiceType == b2bInv.InvoiceType
                                && x.InvoiceDate == b2bInv.InvoiceDate
                                && x.InvoiceNum == b2bInv.InvoiceNum)
                            .OrderBy(x => x.LineNo))
                        {
                            Gstr1AJson.B2b.Inv.Itm jItm = new Gstr1AJson.B2b.Inv.Itm();

                            // A LineNo of 0 or null falls back to the line's position in the
                            // ordered list. Rows with LineNo 0, 0 and 5 become items 1, 2 and 5.
                            if ((b2bItm?.LineNo ?? 0) == 0)
                                jItm.num = B2C_LineNum;
                            else
                                jItm.num = b2bItm?.LineNo ?? B2C_LineNum;
                            // The row is modified in place, so the mark stays on the object inside
                            // gstr1A.B2BInvs after the method returns.
                            b2bItm.PayLoadGeneratedFlag = 1;

                            jItm.itm_det = new Gstr1AJson.B2b.Inv.Itm.ItmDet();
                            Gstr1AJson.B2b.Inv.Itm.ItmDet ItmDet = new Gstr1AJson.B2b.Inv.Itm.ItmDet();
                            // Missing amounts become 0 and are converted to double for the JSON
                            // model.
                            ItmDet.csamt = (double)(b2bItm?.InvCessAmt ?? 0);
                            ItmDet.iamt = (double)(b2bItm?.IGSTAmt ?? 0);
                            ItmDet.camt = (double)(b2bItm?.CGSTAmt ?? 0);
                            ItmDet.samt = (double)(b2bItm?.SGSTAmt ?? 0);
                            ItmDet.rt = (double)(b2bItm?.Rate ?? 0);
                            ItmDet.txval = (double)(b2bItm?.TaxableValue ?? 0);
                            jItm.itm_det = ItmDet;

                            jinv.itms.Add(jItm);
                            B2C_LineNum += 1;
                        }

                        jb2b.inv.Add(jinv);
                    }
                    // Added only after every invoice for this CTIN has been written.
                    jGSTR1A.b2b.Add(jb2b);
                }
            }

            return Result;
        }

        /// <summary>
        /// This method mirrors AssignB2BtoJson for amended invoices and writes to jGSTR1A.b2ba. The
        /// original invoice number and date are taken from the first line of each invoice, which is
        /// keyed by type, date and current number. Lines are matched back by the same key.
        /// </summary>
        public static int AssignB2BAtoJson(Gstr1 gstr1A, Gstr1AJson jGSTR1A, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            // Result is returned unchanged on both exit paths.
            int Result = 0;
            int B2BA_LineNum = 0;

            // A null B2BAInvs leaves jGSTR1A.b2ba untouched, as in the B2B method.
            if (gstr1A.B2BAInvs?.Count > 0)
            {
                // The list is created before the budget is checked. If an earlier call already
                // used the whole budget, b2ba ends up as an empty list rather than null.
                jGSTR1A.b2ba = new List<Gstr1AJson.B2ba>();
                foreach (string b2baCTin in gstr1A.B2BAInvs
                    .Where(x => x.ctlUploadFlag != "U")
                    .Select(x => x.CTIN).Distinct())
                {
                    Gstr1AJson.B2ba jb2ba = new Gstr1AJson.B2ba();
                    if (b2baCTin == null)
                        jb2ba.ctin = b2baCTin;
                    else
                        jb2ba.ctin = b2baCTin.ToString().Trim();
                    jb2ba.inv = new List<Gstr1AJson.B2ba.B2baInv>();
                    // The projection also carries the original number and date, so the first line
                    // of each group supplies them for the whole invoice.
                    foreach (var b2baInv in gstr1A.B2BAInvs.Where(x => x.ctlUploadFlag != "U" && x.CTIN == b2baCTin)
                        .Select(x => new
                        {
                            x.InvoiceType,
                            x.OriginalInvoiceNum,
                            x.OriginalInvoiceDate,
                            x.InvoiceDate,
                            x.InvoiceNum,
                            x.InvoiceValue,
                            x.ctlUploadFlag,
                            x.ActionFlag,
                            x.EcomCTIN,
                            x.CheckSum,
                            x.POS,
                            x.ReverseCharge,
                            x.DifferentialPercent
                        })
                        .GroupBy(x => new { x.InvoiceType, x.InvoiceDate, x.InvoiceNum })
                        .Select(g => g.First())
                        .OrderBy(x => x.InvoiceType)
                        .ThenBy(x => x.InvoiceDate)
                        .ThenBy(x => x.InvoiceNum))
                    {
                        // CurrentProcessRecords may already include invoices counted by another
                        // call that uses the same variable, so this section can be cut short or
                        // skipped entirely.
                        if ((CurrentProcessRecords + 1) > MaxPayloadRecords)
                        {
                            if ((jb2ba?.inv?.Count ?? 0) > 0)
                                jGSTR1A.b2ba.Add(jb2ba);
                            return Result;
                        }

                        CurrentProcessRecords += 1;
                        Gstr1AJson.B2ba.B2baInv jinv = new Gstr1AJson.B2ba.B2baInv();
                        jinv.chksum = b2baInv.CheckSum;
                        jinv.etin = b2baInv?.EcomCTIN?.ToString().Trim() ?? "";
                        if (ActionFlagAllowedList.Contains(b2baInv?.ActionFlag ?? ""))
                            jinv.flag = b2baInv?.ActionFlag ?? "";
                        if (b2baInv.InvoiceDate.HasValue)
                            jinv.idt = b2baInv.InvoiceDate.Value;
                        jinv.inum = b2baInv?.InvoiceNum?.ToString().Trim() ?? "";
                        // The original date is set only when present, and a null original number
                        // becomes an empty string.
                        if (b2baInv.OriginalInvoiceDate.HasValue)
                            jinv.oidt = b2baInv.OriginalInvoiceDate.Value;
                        jinv.oinum = b2baInv?.OriginalInvoiceNum?.ToString().Trim() ?? "";
                        jinv.inv_typ = b2baInv.InvoiceType;
                        jinv.pos = b2baInv.POS;
                        jinv.val = b2baInv?.InvoiceValue ?? 0;
                        jinv.rchrg = b2baInv.ReverseCharge;
                        jinv.diff_percent = b2baInv?.DifferentialPercent ?? 0;
                        jinv.itms = new List<Gstr1AJson.B2ba.B2baInv.B2baItm>();

                        // Numbering restarts at 1 for each amended invoice.
                        B2BA_LineNum = 1;
                        foreach (Gstr1.B2BAInv b2baItm in gstr1A.B2BAInvs.Where(x => x.ctlUploadFlag != "U"
                                && x.CTIN == b2baCTin
                                && x.InvoiceType == b2baInv.InvoiceType
                                && x.InvoiceDate == b2baInv.InvoiceDate
                                && x.InvoiceNum == b2baInv.InvoiceNum)
                            .OrderBy(x => x.LineNo))
                        {
                            Gstr1AJson.B2ba.B2baInv.B2baItm jItm = new Gstr1AJson.B2ba.B2baInv.B2baItm();
                            // Uses the same fallback as the B2B items: a LineNo of 0 or null takes
                            // the running position.
                            if ((b2baItm?.LineNo ?? 0) == 0)
                                jItm.num = B2BA_LineNum;
                            else
                                jItm.num = b2baItm?.LineNo ?? B2BA_LineNum;

                            jItm.itm_det = new Gstr1AJson.B2ba.B2baInv.B2baItm.B2baItemDet();
                            Gstr1AJson.B2ba.B2baInv.B2baItm.B2baItemDet ItmDet = new Gstr1AJson.B2ba.B2baInv.B2baItm.B2baItemDet();
                            ItmDet.csamt = (double)(b2baItm?.InvCessAmt ?? 0);
                            ItmDet.iamt = (double)(b2baItm?.IGSTAmt ?? 0);
                            ItmDet.camt = (double)(b2baItm?.CGSTAmt ?? 0);
                            ItmDet.samt = (double)(b2baItm?.SGSTAmt ?? 0);
                            ItmDet.rt = (double)(b2baItm?.Rate ?? 0);
                            ItmDet.txval = (double)(b2baItm?.TaxableValue ?? 0);
                            // Marks the source amended row in place once its amounts have been
                            // copied.
                            b2baItm.PayLoadGeneratedFlag = 1;
                            jItm.itm_det = ItmDet;

                            jinv.itms.Add(jItm);
                            B2BA_LineNum += 1;
                        }

                        jb2ba.inv.Add(jinv);
                    }
                    // The counterparty is appended after its invoices are complete, so a full pass
                    // adds one entry per distinct CTIN.
                    jGSTR1A.b2ba.Add(jb2ba);
                }
            }

            return Result;
        }

    }
}
