/*
 * Converts GSTR-1 B2B and amended B2B (B2BA) source rows, stored one per invoice line item, into
 * the nested JSON model of buyers, invoices and items. Each method groups rows by buyer CTIN, then
 * collapses them into invoices, then gathers each invoice's item rows. Both methods share one
 * invoice budget through the ref counter CurrentProcessRecords, so one payload can span several
 * sections without passing MaxPayloadRecords. Rows flagged "U" are skipped. Every row written as
 * an item gets PayLoadGeneratedFlag set to 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    public static partial class GSTR1Tools
    {
        /// <summary>
        /// Fills jGSTR1.b2b from gstr1.B2BInvs, counting one budget unit per invoice and none per
        /// item. When the budget runs out partway through, the list holds only the buyers and
        /// invoices built so far. Item rows that were never reached keep their PayLoadGeneratedFlag
        /// unchanged. Callers see how far it got through CurrentProcessRecords.
        /// </summary>
        public static int AssignB2BtoJson(Gstr1 gstr1, Gstr1Json jGSTR1, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int ReturnRecordCount = 0; int itms_Counter = 0;
            // A null or empty source leaves jGSTR1.b2b as it was. Any other source replaces it
            // with a new list.
            if (gstr1.B2BInvs?.Count > 0)
            {
                jGSTR1.b2b = new List<Gstr1Json.B2b>();
                // Distinct also yields a null CTIN when one exists. The equality test below then
                // gathers all null-CTIN rows under that one buyer.
                foreach (var b2bCTin in gstr1.B2BInvs.Where(x => x.ctlUploadFlag != "U").Select(x => x.CTIN).Distinct())
                {
                    var b2b = new Gstr1Json.B2b();
                    // A null CTIN is kept as null in the output rather than turned into an empty
                    // string.
                    if (b2bCTin == null) b2b.ctin = b2bCTin;
                    else b2b.ctin = b2bCTin?.ToString().Trim();
                    b2b.inv = new List<Gstr1Json.B2b.Inv>();
                    // Rows are per line item, so projecting the invoice-level fields and grouping
                    // on the fields the items are matched on below collapses them to one per
                    // invoice. Fields such as CheckSum or ActionFlag come from its first row.
                    foreach (var b2bInv in gstr1.B2BInvs
                        .Where(x => x.ctlUploadFlag != "U" && x.CTIN == b2bCTin)
                        .Select(x => new { x.InvoiceType, x.InvoiceDate, x.InvoiceNum, x.InvoiceValue, x.ctlUploadFlag, x.ActionFlag, x.EcomCTIN, x.CheckSum, x.POS, x.ReverseCharge, x.DifferentialPercent })
                        .GroupBy(x => new { x.InvoiceType, x.InvoiceDate, x.InvoiceNum, x.InvoiceValue, x.POS, x.ReverseCharge })
                        .Select(g => g.First())
                        .OrderBy(x => x.InvoiceType).ThenBy(x => x.InvoiceDate).ThenBy(x => x.InvoiceNum))
                    {
                        // The check comes before the increment so the limit is inclusive. With
                        // MaxPayloadRecords 500 and the counter at 499, this invoice passes and
                        // the counter becomes 500. The next invoice gives 501 > 500 and returns.
                        if (CurrentProcessRecords + 1 > MaxPayloadRecords)
                        {
                            // The partly built buyer is added only if it already holds an invoice,
                            // so no empty buyer entry is emitted.
                            if (b2b?.inv?.Count > 0) jGSTR1.b2b.Add(b2b);
                            return ReturnRecordCount;
                        }
                        CurrentProcessRecords++;
                        var inv = new Gstr1Json.B2b.Inv();
                        inv.chksum = b2bInv.CheckSum;
                        inv.etin = b2bInv?.EcomCTIN?.ToString().Trim() ?? "";
                        // A null ActionFlag is tested as "". When the flag is not in
                        // ActionFlagAllowedList, inv.flag keeps its default.
                        if (ActionFlagAllowedList.Contains(b2bInv?.ActionFlag ?? ""))  inv.flag = b2bInv?.ActionFlag ?? "";
                        // A missing date leaves idt at its default instead of failing on the cast.
                        if (b2bInv.InvoiceDate != null) inv.idt = (DateTime)b2bInv.InvoiceDate;

                        inv.inum = b2bInv?.InvoiceNum?.ToString().Trim() ?? "";
                        inv.inv_typ = b2bInv?.InvoiceType?.ToString().Trim() ?? "";
                        inv.pos = b2bInv.POS;
                        inv.val = b2bInv?.InvoiceValue ?? 0;
                        inv.rchrg = b2bInv.ReverseCharge;
                        inv.diff_percent = b2bInv?.DifferentialPercent ?? 0;
                        inv.itms = new List<Gstr1Json.B2b.Inv.Itm>();
                        // Numbering restarts at 1 for each invoice.
                        itms_Counter = 1;
                        // Items are matched on the fields the invoices are grouped on, so each
                        // row goes under one invoice only.
                        foreach (var b2bItm in gstr1.B2BInvs
                            .Where(x => x.InvoiceType == b2bInv.InvoiceType
                                  && x.InvoiceDate == b2bInv.InvoiceDate
                                  && x.InvoiceNum == b2bInv.InvoiceNum
                                  && x.InvoiceValue == b2bInv.InvoiceValue
                                  && x.ctlUploadFlag != "U"
                                  && x.CTIN == b2bCTin
                                  && x.POS == b2bInv.POS
                                  && x.ReverseCharge == b2bInv.ReverseCharge)
                                  .OrderBy(x => x.LineNo))
                        {
                            var itm = new Gstr1Json.B2b.Inv.Itm();
                            // A zero or null LineNo takes the running counter, which advances on
                            // every item. Sorted LineNos null, 0, 5 therefore get nums 1, 2 and 5,
                            // because OrderBy puts null first.
                            if ((b2bItm?.LineNo ?? 0) == 0) itm.num = itms_Counter;
                            else itm.num = b2bItm?.LineNo ?? itms_Counter;
                            // Marks the source row as included in a payload. Only rows that reach
                            // this point are marked.
                            b2bItm.PayLoadGeneratedFlag = 1;
                            itm.itm_det = new Gstr1Json.B2b.Inv.Itm.ItmDet();
                            itm.itm_det = new Gstr1Json.B2b.Inv.Itm.ItmDet()
                            {
                                csamt = b2bItm?.InvCessAmt ?? 0,
                                iamt = b2bItm?.IGSTAmt ?? 0,
                                camt = b2bItm?.CGSTAmt ?? 0,
                                samt = b2bItm?.SGSTAmt ?? 0,
                                rt = b2bItm?.Rate ?? 0,
                                txval = b2bItm?.TaxableValue ?? 0,
                            };
                            inv.itms.Add(itm);
                            itms_Counter = itms_Counter + 1;
                        }

                        b2b.inv.Add(inv);
                    }
                    // Each buyer is added only after all its invoices fit within the budget.
                    jGSTR1.b2b.Add(b2b);
                }
            }
            return ReturnRecordCount;
        }
        /// <summary>
        /// Fills jGSTR1.b2ba from gstr1.B2BAInvs in the same way as the B2B method, with the same
        /// inclusive invoice budget shared through CurrentProcessRecords. Each invoice also carries
        /// its original number and date.
        /// </summary>
        public static int AssignB2BAtoJson(Gstr1 gstr1, Gstr1Json jGSTR1, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int ReturnRecordCount = 0; int itms_Counter = 0;

            if (gstr1.B2BAInvs?.Count > 0)
            {
                jGSTR1.b2ba = new List<Gstr1Json.B2ba>();
                // As in the B2B method, a null CTIN forms its own buyer and keeps a null ctin.
                foreach (var b2baCTin in gstr1.B2BAInvs.Where(x => x.ctlUploadFlag != "U").Select(x => x.CTIN).Distinct())
                {
                    var b2ba = new Gstr1Json.B2ba();
                    if (b2baCTin == null) b2ba.ctin = b2baCTin;
                    else b2ba.ctin = b2baCTin?.ToString().Trim();
                    b2ba.inv = new List<Gstr1Json.B2ba.B2baInv>();
                    // Invoices are grouped on date and number only. Rows sharing both but
                    // differing in type, original invoice, value, POS or reverse charge merge into
                    // one invoice, and the first row supplies those fields.
                    foreach (var b2baInv in gstr1.B2BAInvs
                        .Where(x => x.ctlUploadFlag != "U" && x.CTIN == b2baCTin)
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
                        .GroupBy(x => new { x.InvoiceDate, x.InvoiceNum })
                        .Select(g => g.First())
                        .OrderBy(x => x.InvoiceType).ThenBy(x => x.InvoiceDate).ThenBy(x => x.InvoiceNum))
                    {
                        // When the limit is reached the current buyer is added only if it already
                        // holds an invoice.
                        if (CurrentProcessRecords + 1 > MaxPayloadRecords)
                        {
                            if (b2ba.inv.Count > 0) jGSTR1.b2ba.Add(b2ba);
                            return ReturnRecordCount;
                        }
                        CurrentProcessRecords++;

                        var inv = new Gstr1Json.B2ba.B2baInv();
                        inv.chksum = b2baInv.CheckSum;
                        inv.etin = b2baInv?.EcomCTIN?.ToString().Trim() ?? "";
                        // As in the B2B method, a null ActionFlag is tested as "", and a flag
                        // outside ActionFlagAllowedList leaves inv.flag at its default.
                        if (ActionFlagAllowedList.Contains(b2baInv?.ActionFlag ?? "")) inv.flag = b2baInv?.ActionFlag ?? "";
                        if (b2baInv.InvoiceDate != null) inv.idt = (DateTime)b2baInv.InvoiceDate;                        
                        inv.inum = b2baInv?.InvoiceNum?.ToString().Trim() ?? "";
                        // The original date is set only when present, so a null leaves oidt at its
                        // default.
                        if (b2baInv.OriginalInvoiceDate != null) inv.oidt = (DateTime)b2baInv.OriginalInvoiceDate;
                        inv.oinum = b2baInv?.OriginalInvoiceNum?.ToString().Trim() ?? "";
                        inv.inv_typ = b2baInv.InvoiceType;
                        inv.pos = b2baInv.POS;
                        inv.val = b2baInv?.InvoiceValue ?? 0;
                        inv.rchrg = b2baInv.ReverseCharge;
                        inv.diff_percent = b2baInv?.DifferentialPercent ?? 0;

                        inv.itms = new List<Gstr1Json.B2ba.B2baInv.B2baItm>();
                        // Numbering restarts at 1 for each invoice.
                        itms_Counter = 1;
                        // Items are matched on number, date and buyer, leaving out rows
                        // already marked "U", as the invoice query does.
                        foreach (var b2baItm in gstr1.B2BAInvs
                              .Where(x => x.InvoiceNum == b2baInv.InvoiceNum
                                   && x.InvoiceDate == b2baInv.InvoiceDate
                                   && x.ctlUploadFlag != "U"
                                   && x.CTIN == b2baCTin)
                            .OrderBy(x => x.LineNo))
                        {
                            var itm = new Gstr1Json.B2ba.B2baInv.B2baItm();
                            // Item numbers follow the same rule as in the B2B method: a zero or
                            // null LineNo takes the running counter.
                            if ((b2baItm?.LineNo ?? 0) == 0) itm.num = itms_Counter;
                            else itm.num = b2baItm?.LineNo ?? itms_Counter;
                            itm.itm_det = new Gstr1Json.B2ba.B2baInv.B2baItm.B2baItemDet();
                            var itm_det = new Gstr1Json.B2ba.B2baInv.B2baItm.B2baItemDet()
                            {
                                csamt = b2baItm?.InvCessAmt ?? 0,
                                iamt = b2baItm?.IGSTAmt ?? 0,
                                camt = b2baItm?.CGSTAmt ?? 0,
                                samt = b2baItm?.SGSTAmt ?? 0,
                                rt = b2baItm?.Rate ?? 0,
                                txval = b2baItm?.TaxableValue ?? 0
                            };
                            // The source row is marked before its item is attached, with the same
                            // meaning as in the B2B method.
                            b2baItm.PayLoadGeneratedFlag = 1;
                            itm.itm_det = itm_det;
                            inv.itms.Add(itm);
                            itms_Counter = itms_Counter + 1;
                        }

                        b2ba.inv.Add(inv);
                    }
                    jGSTR1.b2ba.Add(b2ba);
                }
            }
            return ReturnRecordCount;
        }
    }
}
