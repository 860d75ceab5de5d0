/*
 * Copies GSTR-2 model data into the sections of a Gstr2Json object: amended credit and debit
 * notes, two kinds of bill-of-entry imports, nil supply totals, and two advance-tax tables keyed
 * by place of supply. Each method reads one collection of the Gstr2 object and, only when that
 * collection has rows, assigns a new list or object to its own JSON property, so the methods share
 * no state and can run in any order. Most sections keep a row when its ctlUploadFlag is empty or
 * its ActionFlag is set, while the import sections filter on a non-empty bill of entry number
 * instead. The grouped sections build one header per distinct key, then query the source again for
 * the rows that become that header's items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvviTo.API;
using EvviTo.JsonModels;
using static EvviTo.JsonModels.Gstr2Json;   
using Microsoft.Win32;
using System.Data;

namespace EvviTo.Core
{
    public static partial class GSTR2Tools
    {
       
        /// <summary>
        /// Builds cdna as one entry per supplier CTIN, each holding notes, each holding item lines.
        /// The source is scanned at three levels: once for suppliers, once per supplier for its
        /// distinct notes, and once per note for its items. It returns 0 in every case, since rt is
        /// never changed.
        /// </summary>
        public static int AssignCDNAtoJson(Gstr2 gstr2, JsonModels.Gstr2Json jgstr2)
        {
            // linenum is the fallback item number, and it is reset to 1 at the start of each note
            // below.
            int rt = 0, linenum = 1;
            if (gstr2.CreditDebitsAmendment?.Count > 0)
            {
                // An empty source collection leaves cdna as it was. A non-empty one replaces it,
                // even if every row is then filtered out, which gives an empty list.
                jgstr2.cdna = new List<JsonModels.Gstr2Json.Cdna>();
                
                // A supplier is included when any of its rows has no upload flag or carries an
                // action flag. The same filter picks which of its notes are emitted.
                foreach (var ctin in gstr2.CreditDebitsAmendment.Where(x => string.IsNullOrEmpty(x.ctlUploadFlag) || !string.IsNullOrEmpty(x.ActionFlag)).Select(x => x.CTIN).Distinct())
                {
                    var q = new JsonModels.Gstr2Json.Cdna(); q.ctin = ctin; q.nt = new List<JsonModels.Gstr2Json.Cdna.Nt>();
                        // Rows are grouped on the fields the items below are matched on, so rows of
                        // one note that differ only in their flags give one note, taken from the
                        // first row. Notes are ordered by type, then date, then number, so the JSON
                        // order is stable between runs.
                        foreach (var cdn in gstr2.CreditDebitsAmendment.Where(x => x.CTIN == ctin && (string.IsNullOrEmpty(x.ctlUploadFlag) || !string.IsNullOrEmpty(x.ActionFlag))).Select(x => new { x.ctlUploadFlag, x.ActionFlag, x.CheckSum, x.NoteType, x.NoteNum, x.NoteDate, x.OriginalNoteNum, x.OriginalNoteDate, x.Reason, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteValue })
                                            .GroupBy(x => new { x.CheckSum, x.NoteType, x.NoteNum, x.NoteDate, x.OriginalNoteNum, x.OriginalNoteDate, x.Reason, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteValue }).Select(g => g.First())
                                            .OrderBy(x => x.NoteType).ThenBy(x => x.NoteDate).ThenBy(x => x.NoteNum).ToList())
                        {
                            var ntx = new Gstr2Json.Cdna.Nt();
                            ntx.chksum = cdn?.CheckSum ?? "";
                            ntx.nt_num = cdn?.NoteNum ?? "";
                            // Dates are assigned only when present, so a missing date leaves the
                            // JSON field at its default instead of failing the cast.
                            if (cdn.NoteDate != null)
                                ntx.nt_dt = (DateTime)cdn.NoteDate;  
                            ntx.ont_num = cdn?.OriginalNoteNum ?? "";
                            if (cdn.OriginalNoteDate != null)  
                                ntx.ont_dt = (DateTime)cdn.OriginalNoteDate;
                            ntx.p_gst = cdn?.PreGSTRegime ?? "";
                            ntx.inum = cdn?.InvoiceNum ?? "";
                            if (cdn.InvoiceDate != null)
                                ntx.idt = (DateTime)cdn.InvoiceDate;
                            // NoteType is copied as is, with no empty-string fallback like the
                            // other text fields.
                            ntx.ntty = cdn.NoteType;

                            ntx.val = (double)(cdn?.NoteValue ?? 0);

                            ntx.itms = new List<Gstr2Json.Cdna.Nt.Itm3>();
                            linenum = 1;
                            // Items are matched on the same fields as the grouping but without the
                            // upload-flag filter, so every row of the note becomes an item,
                            // including rows already uploaded with no action flag. CTIN is
                            // constant within a supplier, so Id alone decides the item order.
                            foreach (var x in gstr2.CreditDebitsAmendment.Where(x => x.CTIN == ctin).Where(x => x.CheckSum == cdn.CheckSum && x.NoteType == cdn.NoteType && x.NoteNum == cdn.NoteNum && x.NoteDate == cdn.NoteDate)
                                               .Where(x => x.OriginalNoteNum == cdn.OriginalNoteNum && x.OriginalNoteDate == cdn.OriginalNoteDate && x.Reason == cdn.Reason && x.PreGSTRegime == cdn.PreGSTRegime)
                                               .Where(x => x.InvoiceNum == cdn.InvoiceNum && x.InvoiceDate == cdn.InvoiceDate && x.NoteValue == cdn.NoteValue).OrderBy(x => x.CTIN).ThenBy(x => x.Id))
                            {
                                var çdn = new Gstr2Json.Cdna.Nt.Itm3();
                                // A LineNo of 0 falls back to the running count. For rows with
                                // LineNo 0, 0 and 5 the items get num 1, 2 and 5, because linenum
                                // advances on every item.
                                if (x == null || x.LineNo == 0)
                                    çdn.num = linenum;
                                else

                                    çdn.num = x?.LineNo ?? linenum;
                                çdn.itm_det = new Gstr2Json.Cdna.Nt.ItmDet3();
                                çdn.itm_det.camt = (double)(x?.CGSTAmt ?? 0);
                                çdn.itm_det.csamt = (double)(x?.InvCessAmt ?? 0);
                                çdn.itm_det.iamt = (double)(x?.IGSTAmt ?? 0);
                                çdn.itm_det.rt = (double)(x?.Rate ?? 0);
                                çdn.itm_det.samt = (double)(x?.SGSTAmt ?? 0);

                                çdn.itm_det.txval = (double)(x?.TaxableValue ?? 0);

                                ntx.itms.Add(çdn);
                                linenum++;
                            }
                            q.nt.Add(ntx);
                        }
                    jgstr2.cdna.Add(q);
                }
            }
            return rt;
        }
      
        /// <summary>
        /// Copies each bill-of-entry row into impg as its own entry, with no grouping. Rows without
        /// a BillOfEntryNumber are dropped, and the upload flags are not checked here. Returns 0 in
        /// every case.
        /// </summary>
        public static int AssignImpgNewtoJson(Gstr2 gstr2, JsonModels.Gstr2Json jGSTR2)
        {
            int rt = 0;
            if (gstr2.Impg?.Count > 0)
            {
                jGSTR2.impg = new List<JsonModels.Gstr2Json.IMPGNew>();
                foreach (var inv in gstr2.Impg.Where(x => !string.IsNullOrEmpty(x.BillOfEntryNumber)))
                {
                    var b = new JsonModels.Gstr2Json.IMPGNew();
                    b.amd = inv?.IsBillOfEntryAmended ?? "";
                    // Both dates are set only when present, and other missing values become "" or
                    // 0.
                    if (inv.BillOfEntryDate  != null)
                        b.bedt = (DateTime)inv.BillOfEntryDate;
                    b.benum = inv?.BillOfEntryNumber ?? "";
                    b.csamt =  inv?.CessAmt ?? 0;
                    b.iamt = inv?.IGSTAmt ?? 0;
                    b.portcd = inv?.PortCode ?? "";
                    if (inv.ReferenceDate != null)
                        b.refdt = (DateTime)(inv?.ReferenceDate);
                    b.txval =  inv?.TaxableValue ?? 0;

                    jGSTR2.impg.Add(b);
                }
            }
            return rt;

        }

        /// <summary>
        /// Works like the impg method but fills impgsez, adding the supplier's trade name and SEZ
        /// GSTIN to each entry. Returns 0 in every case.
        /// </summary>
        public static int AssignImpgSeztoJson(Gstr2 gstr2, JsonModels.Gstr2Json jGSTR2)
        {
            int rt = 0;
            if (gstr2.ImpgSez?.Count > 0)
            {
                jGSTR2.impgsez = new List<ImpgSez>();
                foreach (var inv in gstr2.ImpgSez.Where(x => !string.IsNullOrEmpty(x.BillOfEntryNumber)))
                {
                    var b = new ImpgSez();
                    b.amd = inv?.IsBillOfEntryAmended ?? "";
                    if (inv.BillOfEntryDate != null)
                        b.bedt = (DateTime)inv.BillOfEntryDate;
                    b.benum = inv?.BillOfEntryNumber ?? "";
                    b.csamt = inv?.CessAmt ?? 0;
                    b.tdname = inv?.TradeNameOfSupplier ?? "";
                    b.sgstin = inv?.GstinOfSezSupplier ?? "";
                    b.iamt = inv?.IGSTAmt ?? 0;
                    b.portcd = inv?.PortCode ?? "";
                    if (inv.ReferenceDate != null)
                        b.refdt = (DateTime)inv.ReferenceDate;
                    b.txval = inv?.TaxableValue ?? 0;

                    jGSTR2.impgsez.Add(b);
                }
            }
            return rt;

        }
        /// <summary>
        /// Fills the single nil_supplies object with inter-state and intra-state amounts taken from
        /// one qualifying row. Returns 0 in every case.
        /// </summary>
        public static int AssignNiltoJson(Gstr2 gstr2, JsonModels.Gstr2Json jGSTR2)
        {
            int rt = 0;
            if (gstr2.nilData?.Count > 0)
            {
                // The object is created as soon as the collection has rows, so if no row passes
                // the filter below it stays with its fields unset.
                jGSTR2.nil_supplies = new JsonModels.Gstr2Json.NilSupply();
                foreach (var t in gstr2.nilData)
                {
                    if (string.IsNullOrEmpty(t.ctlUploadFlag) || !string.IsNullOrEmpty(t.ActionFlag))
                    {
                        // rt stays 0, so this branch runs for every qualifying row and each one
                        // overwrites the previous values. The last qualifying row in the list
                        // decides chksum and both amount blocks.
                        if (rt == 0)
                        {
                            jGSTR2.nil_supplies.chksum = t?.CheckSum ?? "";
                            // The flag is written only when ActionFlagAllowedList contains it, and
                            // nothing clears it, so a flag set by an earlier row stays when a
                            // later row's flag is not in the list.
                            if (ActionFlagAllowedList.Contains(t?.ActionFlag ?? ""))
                            {
                                jGSTR2.nil_supplies.flag = t?.ActionFlag ?? "";
                            }
                            jGSTR2.nil_supplies.inter = new JsonModels.Gstr2Json.NilSupply.Inter();
                            jGSTR2.nil_supplies.inter.cpddr = (double)(t?.InterCompundingTaxableAmt ?? 0);
                            jGSTR2.nil_supplies.inter.exptdsply = (double)(t?.InterExemptedsupply ?? 0);
                            jGSTR2.nil_supplies.inter.ngsply = (double)(t?.InterNonGSTSupply ?? 0);
                            jGSTR2.nil_supplies.inter.nilsply = (double)(t?.InterNilSupply ?? 0);
                            jGSTR2.nil_supplies.intra = new JsonModels.Gstr2Json.NilSupply.Intra();
                            jGSTR2.nil_supplies.intra.cpddr = (double)(t?.IntraCompundingTaxableAmt ?? 0);
                            jGSTR2.nil_supplies.intra.exptdsply = (double)(t?.IntraExemptedsupply ?? 0);
                            jGSTR2.nil_supplies.intra.ngsply = (double)(t?.IntraNonGSTSupply ?? 0);
                            jGSTR2.nil_supplies.intra.nilsply = (double)(t?.IntraNilSupply ?? 0);
                            
                        }
                    }
                }
            }
            return rt;
        }

        /// <summary>
        /// Builds txi with one entry per distinct combination of the two flags, POS, supply type
        /// and checksum, and returns the number of entries made.
        /// </summary>
        public static int AssignTxitoJson(Gstr2 gstr2, JsonModels.Gstr2Json jGSTR2)
        {
            int rt = 0, linenum = 0;
            if (gstr2.AdvTaxPaidForReverseCharge?.Count > 0)
            {
                jGSTR2.txi = new List<Txi>();
                // Distinct on the anonymous type compares all five values, so rows with the same
                // POS, supply type and checksum but different flags give separate entries. The
                // item query below ignores the flags, so each such entry lists the same rows.
                foreach (var x in gstr2.AdvTaxPaidForReverseCharge.Where(x => string.IsNullOrEmpty(x.ctlUploadFlag) || !string.IsNullOrEmpty(x.ActionFlag))
                                      .Select(x => new { x.ctlUploadFlag, x.ActionFlag, x.POS, x.SupplyType, x.CheckSum }).Distinct())
                {
                    var q = new Txi(); linenum = 0;
                    if (ActionFlagAllowedList.Contains(x?.ActionFlag ?? ""))
                    {
                        q.flag = x?.ActionFlag ?? "";
                    }
                    q.pos = x?.POS ?? "";
                    q.chksum = x?.CheckSum ?? "";

                    q.sply_ty = x?.SupplyType ?? "";
                    q.itms = new List<Txi.Itm6>();
                    foreach (var d in gstr2.AdvTaxPaidForReverseCharge.Where(z => z.POS == x.POS && z.SupplyType == x.SupplyType && z.CheckSum == x.CheckSum).OrderBy(w => w.Id))
                    {
                        var t = new Txi.Itm6();
                        t.adamt = (double)(d?.AdvanceReceivedAmt ?? 0);
                        t.camt = (double)(d?.CGSTAmt ?? 0);
                        t.csamt = (double)(d?.InvCessAmt ?? 0);
                        t.iamt = (double)(d?.IGSTAmt ?? 0);
                        t.rt = (double)(d?.Rate ?? 0);
                        t.samt = (double)(d?.SGSTAmt ?? 0);
                        // Items are numbered 1, 2, 3 in Id order, since linenum restarts at 0 for
                        // each entry. A stored LineNo is not used here.
                        t.num = (double)linenum + 1;
                        q.itms.Add(t);
                        linenum++;
                    }
                    // rt counts entries, so the return value equals the length of txi.
                    jGSTR2.txi.Add(q);rt++;
                }
            }
            return rt;
        }

        /// <summary>
        /// Mirrors the txi method for txpd, with the same grouping key and the same returned count.
        /// The differences are that items are ordered by Rate and take their numbers from the row.
        /// </summary>
        public static int AssignTaxPaidtoJson(Gstr2 gstr2, JsonModels.Gstr2Json jGSTR2)
        {
            int rt = 0, linenum = 0;
            if (gstr2.AdvanceAdjustedForReverseCharge?.Count > 0)
            {
                jGSTR2.txpd = new List<Txpd>();
                
                foreach (var x in gstr2.AdvanceAdjustedForReverseCharge.Where(x => string.IsNullOrEmpty(x.ctlUploadFlag) || !string.IsNullOrEmpty(x.ActionFlag))
                                                                       .Select(x => new { x.ctlUploadFlag, x.ActionFlag, x.POS, x.SupplyType, x.CheckSum }).Distinct())
                {
                    var q = new Txpd();
                    if (ActionFlagAllowedList.Contains(x?.ActionFlag ?? ""))
                    {
                        q.flag = x?.ActionFlag ?? "";
                    }
                    q.chksum = x?.CheckSum ?? "";
                    q.pos = x?.POS ?? "";
                    q.sply_ty = x?.SupplyType ?? "";
                    q.itms = new List<Txpd.Itm7>(); linenum = 1;
                    foreach (var d in gstr2.AdvanceAdjustedForReverseCharge.Where(z => z.POS == x.POS && z.SupplyType == x.SupplyType && z.CheckSum==x.CheckSum).OrderBy(w => w.Rate))
                    {
                        var t = new Txpd.Itm7();
                        t.adamt = (double)(d?.AdvanceReceivedAmt ?? 0);
                        t.camt = (double)(d?.CGSTAmt ?? 0);
                        t.csamt = (double)(d?.InvCessAmt ?? 0);
                        t.iamt = (double)(d?.IGSTAmt ?? 0);
                        t.rt = (double)(d?.Rate ?? 0);
                        t.samt = (double)(d?.SGSTAmt ?? 0);
                        // The row's LineNo is used whenever it has a value, even 0. linenum, which
                        // restarts at 1 for each entry and counts in Rate order, fills in only
                        // when d?.LineNo yields null.
                        t.num = d?.LineNo ?? linenum;
                        q.itms.Add(t);
                        linenum++;
                    }
                    // rt counts entries, so the return value equals the length of txpd.
                    jGSTR2.txpd.Add(q); rt++;

                }
            }
            return rt;
        }

        
    }


}
