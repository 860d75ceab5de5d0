/*
 * Builds the b2cl, b2cla, b2cs and b2csa lists of a Gstr1Json from the matching row lists of a
 * Gstr1, skipping rows whose ctlUploadFlag is "U". All four builders share the caller's
 * CurrentProcessRecords counter by reference. Each stops as soon as taking one more record would
 * pass MaxPayloadRecords, so calls made one after another fill a single payload up to that limit.
 * Every row copied into the output gets PayLoadGeneratedFlag set to 1, while rows past the limit
 * keep their flag. The b2cl and b2cla builders group rows by place of supply and then by invoice
 * header, turning each matching row into an item line; b2cs copies rows one to one; b2csa merges
 * rows that share their key fields into one entry.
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
        /// Builds jGSTR1.b2cl with one group per place of supply and one invoice per distinct
        /// header within it, each invoice taking one slot of the limit. A header is the action
        /// flag, number, date, value, e-commerce id, differential percent and the Sec 7 IGST
        /// marker; rows sharing all of them become item lines of the same invoice. Progress is
        /// carried in CurrentProcessRecords.
        /// </summary>
        public static int AssignB2CLtoJson(Gstr1 gstr1, Gstr1Json jGSTR1, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int ProcessRecords = 0;
            // A null or empty list leaves jGSTR1.b2cl as it was; otherwise it is replaced with a
            // new list, even if every row is already marked "U".
            if (gstr1.B2CLInvs?.Count > 0)
            {
                jGSTR1.b2cl = new List<Gstr1Json.B2cl>();
                // Places of supply come from the unflagged rows themselves, so every group built
                // here has at least one invoice.
                foreach (var b2CLpos in gstr1.B2CLInvs.Where(x => x.ctlUploadFlag != "U").Select(x => x.POS).Distinct())
                {
                    Gstr1Json.B2cl jb2cl = new Gstr1Json.B2cl();
                    jb2cl.pos = b2CLpos;
                    jb2cl.inv = new List<Gstr1Json.B2cl.Inv2>();
                    // The anonymous type compares by all its members, so Distinct keeps one header
                    // per invoice even when it has many rows, and the sort fixes the invoice order
                    // by number, date, value and e-commerce id.
                    foreach (var b2ClInv in gstr1.B2CLInvs.Where(x => x.ctlUploadFlag != "U" && x.POS == b2CLpos)
                        .Select(x => new { x.ActionFlag, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.EcomCTIN, x.DifferentialPercent, x.IsSupplyCoveredUnderSec7IgstAct }).Distinct()
                        .OrderBy(x => x.InvoiceNum).ThenBy(x => x.InvoiceDate).ThenBy(x => x.InvoiceValue)
                        .ThenBy(x => x.EcomCTIN).ToList())
                    {
                        if (CurrentProcessRecords + 1 > MaxPayloadRecords)
                        {
                            // The place-of-supply group is added before leaving so that invoices
                            // already built for this place are kept. If the limit is hit on its
                            // first invoice, the group is left out.
                            if (jb2cl.inv.Count > 0) jGSTR1.b2cl.Add(jb2cl); goto jsonGenarationIsCompleted;
                        }
                        // The count is per invoice, not per item: with CurrentProcessRecords 8 and
                        // MaxPayloadRecords 10, two more invoices are built, and the third sees 11
                        // > 10 and stops.
                        CurrentProcessRecords++;
                        Gstr1Json.B2cl.Inv2 jb2clInv = new Gstr1Json.B2cl.Inv2();
                        jb2clInv.etin = b2ClInv?.EcomCTIN?.ToString().Trim() ?? "";
                        // The flag is set only when the row's action flag is in
                        // ActionFlagAllowedList; otherwise it is left unset.
                        if (ActionFlagAllowedList.Contains(b2ClInv?.ActionFlag ?? ""))
                            jb2clInv.flag = b2ClInv?.ActionFlag ?? "";
                        // A missing date leaves idt unset instead of failing on .Value.
                        if (b2ClInv.InvoiceDate != null) jb2clInv.idt = b2ClInv.InvoiceDate.Value;
                        jb2clInv.inum = b2ClInv?.InvoiceNum?.ToString()?.Trim() ?? "";
                        jb2clInv.val = b2ClInv?.InvoiceValue ?? 0;
                        jb2clInv.diff_percent = b2ClInv?.DifferentialPercent ?? 0;
                        jb2clInv.itms = new List<Gstr1Json.B2cl.Inv2.Itm2>();

                        int num = 1;
                        // Items are the rows that match the same place and every header field,
                        // taken in LineNo order so the numbering below follows the line order.
                        foreach (var b2CL in gstr1.B2CLInvs.Where(x => x.ctlUploadFlag != "U" && x.POS == b2CLpos && x.InvoiceDate == b2ClInv.InvoiceDate && x.InvoiceNum == b2ClInv.InvoiceNum &&
                                                            x.InvoiceValue == b2ClInv.InvoiceValue && x.EcomCTIN == b2ClInv.EcomCTIN && x.IsSupplyCoveredUnderSec7IgstAct == b2ClInv.IsSupplyCoveredUnderSec7IgstAct &&
                                                            x.ActionFlag == b2ClInv.ActionFlag && x.DifferentialPercent == b2ClInv.DifferentialPercent)
                                                            .OrderBy(x => x.LineNo))
                        {
                            Gstr1Json.B2cl.Inv2.Itm2 jb2clitm = new Gstr1Json.B2cl.Inv2.Itm2();
                            // A LineNo of 0 takes the running position instead; rows sorted 0, 0,
                            // 5 get the numbers 1, 2 and 5.
                            if (b2CL?.LineNo == 0)
                            {
                                jb2clitm.num = num;
                            }
                            else
                            {
                                jb2clitm.num = b2CL?.LineNo ?? num;
                            }
                            jb2clitm.itm_det = new Gstr1Json.B2cl.Inv2.Itm2.ItmDet2();
                            jb2clitm.itm_det.csamt = b2CL?.InvCessAmt ?? 0;
                            jb2clitm.itm_det.iamt = b2CL?.IGSTAmt ?? 0;
                            jb2clitm.itm_det.rt = b2CL?.Rate ?? 0;
                            // Marks the row as written into a payload; only rows reached before
                            // the limit get this.
                            b2CL.PayLoadGeneratedFlag = 1;
                            jb2clitm.itm_det.txval = b2CL?.TaxableValue ?? 0;
                            jb2clInv.itms.Add(jb2clitm);
                            num++;
                        }
                        jb2cl.inv.Add(jb2clInv);
                    }
                    // Reached only when every invoice of this place fit under the limit.
                    jGSTR1.b2cl.Add(jb2cl);
                }
            }

        // Both the normal end and a limit stop land here; on a stop, the groups already added stay
        // in jGSTR1.b2cl.
        jsonGenarationIsCompleted:
            return ProcessRecords;
        }

        /// <summary>
        /// Same scheme as AssignB2CLtoJson for amended invoices, with the original invoice number
        /// and date added to the header; headers sort by original number and date first, then as in
        /// b2cl.
        /// </summary>
        public static int AssignB2CLAtoJson(Gstr1 gstr1, Gstr1Json jGSTR1, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int ProcessRecords = 0;
            if (gstr1.B2CLAInvs?.Count > 0)
            {
                jGSTR1.b2cla = new List<Gstr1Json.B2cla>();
                foreach (var b2CLApos in gstr1.B2CLAInvs.Where(x => x.ctlUploadFlag != "U").Select(x => x.POS).Distinct())
                {
                    Gstr1Json.B2cla jb2cla = new Gstr1Json.B2cla();
                    jb2cla.pos = b2CLApos;
                    jb2cla.inv = new List<Gstr1Json.B2cla.B2claInv>();
                    foreach (var b2ClaInv in gstr1.B2CLAInvs.Where(x => x.ctlUploadFlag != "U" && x.POS == b2CLApos)
                        .Select(x => new { x.ActionFlag, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.OriginalInvoiceNum, x.OriginalInvoiceDate, x.EcomCTIN, x.DifferentialPercent, x.IsSupplyCoveredUnderSec7IgstAct }).Distinct()
                        .OrderBy(x => x.OriginalInvoiceNum).ThenBy(x => x.OriginalInvoiceDate).ThenBy(x => x.InvoiceNum).ThenBy(x => x.InvoiceDate)
                        .ThenBy(x => x.InvoiceValue).ThenBy(x => x.EcomCTIN).ToList())
                    {
                        // As in b2cl, the group being built is kept only if it already holds an
                        // invoice before stopping.
                        if (CurrentProcessRecords + 1 > MaxPayloadRecords)
                        {
                            if (jb2cla.inv.Count > 0) jGSTR1.b2cla.Add(jb2cla); goto jsonGenarationIsCompleted;
                        }
                        CurrentProcessRecords++;
                        Gstr1Json.B2cla.B2claInv jb2claInv = new Gstr1Json.B2cla.B2claInv();
                        // The e-commerce id is taken as is, without the trim applied in b2cl.
                        jb2claInv.etin = b2ClaInv?.EcomCTIN ?? "";
                        if(ActionFlagAllowedList.Contains(b2ClaInv?.ActionFlag ?? ""))
                            jb2claInv.flag = b2ClaInv?.ActionFlag ?? "";
                        // A missing original or new date leaves oidt or idt unset.
                        if (b2ClaInv.OriginalInvoiceDate != null) jb2claInv.oidt = b2ClaInv.OriginalInvoiceDate.Value;
                        jb2claInv.oinum = b2ClaInv?.OriginalInvoiceNum?.ToString()?.Trim() ?? "";
                        if (b2ClaInv.InvoiceDate != null) jb2claInv.idt = b2ClaInv.InvoiceDate.Value;
                        jb2claInv.inum = b2ClaInv?.InvoiceNum?.ToString()?.Trim() ?? "";
                        jb2claInv.val = b2ClaInv?.InvoiceValue ?? 0;
                        jb2claInv.diff_percent = b2ClaInv?.DifferentialPercent ?? 0;
                        jb2claInv.itms = new List<Gstr1Json.B2cla.B2claInv.B2claItm>();
                        int num = 1;
                        // The item filter repeats every header field, including the original
                        // number and date, so amendments of different originals never share items.
                        foreach (var b2CLA in gstr1.B2CLAInvs.Where(x => x.ctlUploadFlag != "U" && x.POS == b2CLApos && x.InvoiceDate == b2ClaInv.InvoiceDate && x.InvoiceNum == b2ClaInv.InvoiceNum &&
                                                            x.InvoiceValue == b2ClaInv.InvoiceValue && x.EcomCTIN == b2ClaInv.EcomCTIN && x.IsSupplyCoveredUnderSec7IgstAct == b2ClaInv.IsSupplyCoveredUnderSec7IgstAct &&
                                                            x.DifferentialPercent == b2ClaInv.DifferentialPercent && x.ActionFlag == b2ClaInv.ActionFlag &&  x.OriginalInvoiceDate == b2ClaInv.OriginalInvoiceDate && x.OriginalInvoiceNum == b2ClaInv.OriginalInvoiceNum)
                                                            .OrderBy(x => x.LineNo))
                        {
                            Gstr1Json.B2cla.B2claInv.B2claItm jb2claitm = new Gstr1Json.B2cla.B2claInv.B2claItm();
                            // Line numbering works as in b2cl: a LineNo of 0 falls back to the
                            // running position.
                            if (b2CLA?.LineNo == 0)
                            {
                                jb2claitm.num = num;
                            }
                            else
                            {
                                jb2claitm.num = b2CLA?.LineNo ?? num;
                            }
                            jb2claitm.itm_det = new Gstr1Json.B2cla.B2claInv.B2claItm.B2claItmDet();
                            jb2claitm.itm_det.csamt = b2CLA?.InvCessAmt ?? 0;
                            jb2claitm.itm_det.iamt = b2CLA?.IGSTAmt ?? 0;
                            jb2claitm.itm_det.rt = b2CLA?.Rate ?? 0;
                            jb2claitm.itm_det.txval = b2CLA?.TaxableValue ?? 0;
                            b2CLA.PayLoadGeneratedFlag = 1;
                            jb2claInv.itms.Add(jb2claitm);
                            num++;
                        }
                        jb2cla.inv.Add(jb2claInv);
                    }
                    jGSTR1.b2cla.Add(jb2cla);
                }
            }

        jsonGenarationIsCompleted:
            return ProcessRecords;
        }

        /// <summary>
        /// Copies each unflagged row into its own b2cs entry, one slot per entry, and returns how
        /// many entries this call added.
        /// </summary>
        public static int AssignB2CStoJson(Gstr1 gstr1, Gstr1Json jGSTR1, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int ProcessRecords = 0;
            if (gstr1.B2CS?.Count > 0)
            {
                jGSTR1.b2cs = new List<Gstr1Json.B2cs>();
                foreach (var b2cs in gstr1.B2CS)
                {
                    if (b2cs.ctlUploadFlag != "U")
                    {
                        // Nothing is grouped here, so hitting the limit just ends the loop, and
                        // the entries already added stay in the list.
                        if (CurrentProcessRecords + 1 > MaxPayloadRecords)
                        {
                            goto jsonGenarationIsCompleted;
                        }
                        CurrentProcessRecords++;
                        Gstr1Json.B2cs obj = new Gstr1Json.B2cs();
                        CopyObjB2CS(b2cs, obj);
                        b2cs.PayLoadGeneratedFlag = 1;
                        jGSTR1.b2cs.Add(obj);
                        // Counted only after the entry is added, so the return value matches the
                        // entries this call appended.
                        ProcessRecords++;
                    }
                }
            }

            jsonGenarationIsCompleted:
            return ProcessRecords;
        }
        /// <summary>
        /// Copies one b2cs row field by field: amounts default to 0 and the e-commerce id to a
        /// trimmed string or empty, while checksum, place, supply type and e-commerce type go
        /// across as they are.
        /// </summary>
        private static void CopyObjB2CS(Gstr1.B2CSInv Src, Gstr1Json.B2cs Dest)
        {
            // A null source leaves Dest with whatever it already held.
            if (Src == null) return;

            Dest.camt = Src?.CGSTAmt ?? 0;
            Dest.chksum = Src.CheckSum;
            Dest.csamt = Src?.InvCessAmt ?? 0;
            Dest.etin = Src?.EcomCTIN?.ToString().Trim() ?? "";
            if(ActionFlagAllowedList.Contains(Src?.ActionFlag ?? ""))
                Dest.flag = Src?.ActionFlag ?? "";
            Dest.iamt = Src?.IGSTAmt ?? 0;
            Dest.pos = Src.POS;
            Dest.rt = Src?.Rate ?? 0;
            Dest.samt = Src?.SGSTAmt ?? 0;
            Dest.sply_ty = Src.SupplyType;
            Dest.txval = Src?.TaxableValue ?? 0;
            Dest.typ = Src.EcomType;
            Dest.diff_percent = Src?.DifferentialPercent ?? 0;
        }

        /// <summary>
        /// Builds b2csa entries, one per set of unflagged rows sharing place, checksum, e-commerce
        /// id, action flag, differential percent, original month, supply type and e-commerce type;
        /// each row of the set becomes one item. For rows A and B with the same key and C with a
        /// different place, A opens an entry holding A and B, B is then skipped, and C opens a
        /// second entry, so two slots are used and 2 is returned.
        /// </summary>
        public static int AssignB2CSAtoJson(Gstr1 gstr1, Gstr1Json jGSTR1, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int ProcessRecords = 0;
            if (gstr1.B2CSA?.Count > 0)
            {
                jGSTR1.b2csa = new List<Gstr1Json.B2csa>();
                // Collects rows already written as items, so a later row of the same set does not
                // open a duplicate entry.
                var listedB2CSA = new HashSet<Gstr1.B2CSAInv>();
                // Each amended row not yet marked "U" and not already listed under an earlier
                // entry builds one entry and uses one slot of the limit.
                foreach (var b2csa in gstr1.B2CSA)
                {
                    if (b2csa.ctlUploadFlag != "U" && !listedB2CSA.Contains(b2csa))
                    {
                        if (CurrentProcessRecords + 1 > MaxPayloadRecords)
                        {
                            goto jsonGenarationIsCompleted;
                        }
                        CurrentProcessRecords++;
                        Gstr1Json.B2csa jb2csa = new Gstr1Json.B2csa();
                        jb2csa.chksum = b2csa.CheckSum;
                        jb2csa.etin = b2csa?.EcomCTIN?.ToString().Trim() ?? "";
                        jb2csa.omon = b2csa?.OriginalMonth?.ToString().Trim() ?? "";
                        if (ActionFlagAllowedList.Contains(b2csa?.ActionFlag ?? ""))
                            jb2csa.flag = b2csa?.ActionFlag ?? "";
                        jb2csa.pos = b2csa.POS;
                        jb2csa.sply_ty = b2csa.SupplyType;
                        jb2csa.typ = b2csa.EcomType;
                        if (b2csa?.DifferentialPercent > 0) jb2csa.diff_percent = b2csa?.DifferentialPercent ?? 0; // only Valid when Dif% is Enable .. 
                        jb2csa.itms = new List<Gstr1Json.B2csa.B2csaItm>();
                        // Matches by value on every key field, so rows that are equal in all of
                        // them but are separate objects join one entry.
                        foreach (var b2csaitm in gstr1.B2CSA.Where(x => x.POS == b2csa.POS && x.CheckSum == b2csa.CheckSum && x.EcomCTIN == b2csa.EcomCTIN && x.ActionFlag == b2csa.ActionFlag && x.DifferentialPercent == b2csa.DifferentialPercent && x.ctlUploadFlag != "U" &&
                                        x.OriginalMonth == b2csa.OriginalMonth && x.SupplyType == b2csa.SupplyType && x.EcomType == b2csa.EcomType))
                        {
                            Gstr1Json.B2csa.B2csaItm jb2csaitm = new Gstr1Json.B2csa.B2csaItm();
                            // Adding every item here, not only the opening row, is what lets the
                            // outer loop skip the rest of the set.
                            listedB2CSA.Add(b2csaitm);
                            b2csaitm.PayLoadGeneratedFlag = 1;
                            jb2csaitm.csamt = b2csaitm?.InvCessAmt ?? 0;
                            jb2csaitm.iamt = b2csaitm?.IGSTAmt ?? 0;
                            jb2csaitm.camt = b2csaitm?.CGSTAmt ?? 0;
                            jb2csaitm.samt = b2csaitm?.SGSTAmt ?? 0;
                            jb2csaitm.rt = b2csaitm?.Rate ?? 0;
                            jb2csaitm.txval = b2csaitm?.TaxableValue ?? 0;
                            jb2csa.itms.Add(jb2csaitm);
                        }
                        jGSTR1.b2csa.Add(jb2csa);
                        ProcessRecords++;
                    }
                }
            }
        // Limit stops and the normal end both come here; entries added before a stop remain in
        // jGSTR1.b2csa.
        jsonGenarationIsCompleted:
            return ProcessRecords;
        }

    }


}
