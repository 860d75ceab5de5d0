/*
 * Converts the import-of-goods, import-of-services and credit/debit note rows held on a Gstr2
 * object into the nested lists of a Gstr2Json object. Each method keeps only rows that are not yet
 * uploaded or that carry an action flag, and groups them so each document key gives one header. It
 * then rescans the full row list for that key to build the header's items. Item numbers come from
 * each row's LineNo, with a running counter used when LineNo is 0. Apart from reading
 * ActionFlagAllowedList, the three methods share no state and can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvviTo.API;
using EvviTo.JsonModels;
using System.Linq.Expressions;

namespace EvviTo.Core
{
    public static partial class GSTR2Tools 
    { 
        /// <summary>
        /// Fills jgstr2.imp_g with one entry per bill of entry and returns how many entries it
        /// added. When importGoods is null or empty it returns 0 and leaves imp_g as it was.
        /// </summary>
        public static int AssignIMPGtoJson(Gstr2 gstr2, Gstr2Json jgstr2)
        {

            int tot = 0;

            if (gstr2.importGoods?.Count > 0)
            {
                // A fresh list replaces any imp_g already on jgstr2, so a second call rebuilds the
                // section rather than appending to it.
                jgstr2.imp_g = new List<Gstr2Json.ImpG>();
                // Only rows not yet uploaded, or uploaded rows that now carry an action flag, are
                // sent. Rows are grouped on the bill key, so rows of one bill yield a single
                // bill entry taken from its first row.
                foreach (var impg in (from x in gstr2.importGoods   where string.IsNullOrEmpty(x.ctlUploadFlag) || !string.IsNullOrEmpty(x.ActionFlag)  select new { x.IsSez, x.EntryBillNum, x.EntryBillDate, x.EntryBillValue, x.ctlUploadFlag, x.ActionFlag, x.CheckSum, x.PortCode, x.Stin }).GroupBy(x => new { x.Stin, x.EntryBillNum, x.EntryBillDate, x.PortCode }).Select(g => g.First()).OrderBy(x => x.Stin).ThenBy(x => x.EntryBillNum))
                {
                    var _jimpg = new Gstr2Json.ImpG();
                    // Unlike the services and note sections, the goods flag is copied without
                    // checking ActionFlagAllowedList.
                    _jimpg.flag = impg?.ActionFlag ?? "";
                    _jimpg.is_sez = impg?.IsSez ?? "";
                    _jimpg.stin = impg?.Stin ?? "";
                    // A null bill date leaves boe_dt at the value a new ImpG already holds.
                    if (impg.EntryBillDate != null) _jimpg.boe_dt = (DateTime)impg.EntryBillDate;
                    _jimpg.boe_num = impg?.EntryBillNum ?? "";
                    // A missing amount becomes 0 before it is converted to double, and every
                    // numeric field below follows the same pattern.
                    _jimpg.boe_val = (double)(impg.EntryBillValue ?? 0);
                    _jimpg.port_code = impg?.PortCode ?? "";
                    _jimpg.chksum = impg?.CheckSum ?? "";
                   _jimpg.itms = new List<Gstr2Json.ImpG.Itm4>();

                    int line = 1;
                    // Items are matched on all four grouping keys and sorted by LineNo, so rows
                    // whose LineNo is 0 come first.
                    foreach (var importgoods in (from x in gstr2.importGoods where x.Stin == impg.Stin && x.EntryBillNum == impg.EntryBillNum && x.EntryBillDate == impg.EntryBillDate && x.PortCode == impg.PortCode select x).OrderBy(x => x.LineNo))
                    {
                        Gstr2Json.ImpG.Itm4 _impgitm = new Gstr2Json.ImpG.Itm4();
                        _impgitm.rt = (double)(importgoods?.Rate ?? 0);
                        _impgitm.txval = (double)(importgoods?.TaxableValue ?? 0);
                        _impgitm.iamt = (double)(importgoods?.IGSTAmt ?? 0);
                        // Example: LineNo values 3, 0, 0 sort to 0, 0, 3 and are numbered 1, 2, 3.
                        // The counter advances on every row, so a row with LineNo 0 gets its
                        // position in the sorted list.
                        if (importgoods == null || importgoods.LineNo == 0)
                        {
                            _impgitm.num = line;
                        }
                        else
                            _impgitm.num = importgoods?.LineNo ?? line;
                        _impgitm.tx_cs = (double)(importgoods?.TotalITCAvailableCess ?? 0);
                        _impgitm.tx_i = (double)(importgoods?.TotalITCAvailableIGST ?? 0);
                        _impgitm.csamt = (double)(importgoods?.InvCessAmt ?? 0);
                        _impgitm.elg = importgoods?.ITCEligibilityType ?? "";//ELIGIBLE ITC
                       _jimpg.itms.Add(_impgitm);
                        line++;
                    }
                    jgstr2.imp_g.Add(_jimpg);
                    // tot counts bill entries, not items.
                    tot++;
                }
            }
            return tot;
        }


        /// <summary>
        /// Fills jgstr2.imp_s with one entry per invoice, keyed on place of supply, invoice number
        /// and invoice date. When ImportServices is null or empty, imp_s is left as it was.
        /// </summary>
        public static int AssignIMPStoJson(Gstr2 gstr2, Gstr2Json jgstr2)
        {
            int tot = 0;
            if (gstr2.ImportServices?.Count > 0)
            {
                jgstr2.imp_s = new List<Gstr2Json.ImpS>();
                // The filter is the same as in the goods section. Because POS is part of the key,
                // one invoice number and date under two places of supply gives two entries, and
                // each entry's header fields come from the first row of its group.
                foreach (var imps in (from x in gstr2.ImportServices where string.IsNullOrEmpty(x.ctlUploadFlag) || !string.IsNullOrEmpty(x.ActionFlag)  select new { x.ActionFlag, x.InvoiceNum, x.InvoiceDate, x.POS, x.ctlUploadFlag, x.InvoiceValue, x.CheckSum }).GroupBy(x => new { x.POS, x.InvoiceNum, x.InvoiceDate }).Select(g => g.First()).OrderBy(x => x.InvoiceNum).ThenBy(x => x.InvoiceDate))
                {
                    var _jimps = new Gstr2Json.ImpS();
                    // flag is set only when ActionFlagAllowedList contains the row's flag, with a
                    // null flag tested as an empty string. Otherwise the new ImpS keeps its
                    // default flag.
                    if (ActionFlagAllowedList.Contains(imps?.ActionFlag ?? "")) _jimps.flag = imps?.ActionFlag ?? "";
                    if (imps.InvoiceDate != null) _jimps.idt = (DateTime)imps.InvoiceDate;
                    _jimps.ival = (double)(imps?.InvoiceValue ?? 0);
                    _jimps.inum = imps?.InvoiceNum ?? "";
                    _jimps.pos = imps?.POS ?? "";
                    _jimps.chksum = imps?.CheckSum ?? "";
                 _jimps.itms = new List<Gstr2Json.ImpS.Itm5>();
                    int line = 1;
                    // Items are ordered and numbered by LineNo in the same way as the goods items,
                    // with the counter filling in for rows whose LineNo is 0.
                    foreach (var importservice in (from x in gstr2.ImportServices where x.POS == imps.POS && x.InvoiceNum == imps.InvoiceNum && x.InvoiceDate == imps.InvoiceDate select x).OrderBy(x => x.LineNo))
                    {
                        Gstr2Json.ImpS.Itm5 _impsitm = new Gstr2Json.ImpS.Itm5();
                        _impsitm.rt = (double)(importservice?.Rate ?? 0);
                        _impsitm.iamt = (double)(importservice?.IGSTAmt ?? 0);
                        _impsitm.csamt = (double)(importservice?.InvCessAmt ?? 0);
                        _impsitm.elg = importservice?.ITCEligibilityType ?? "";//ELIGIBLE ITC
                        _impsitm.tx_i = (double)(importservice?.TotalITCAvailableIGST ?? 0);
                        _impsitm.tx_cs = (double)(importservice?.TotalITCAvailableCess ?? 0);
                        if (importservice == null || importservice.LineNo == 0)
                        {
                            _impsitm.num = line;
                        }
                        else
                            _impsitm.num = importservice?.LineNo ?? line;
                       _jimps.itms.Add(_impsitm);
                        line++;
                    }
                    jgstr2.imp_s.Add(_jimps);
                    
                }
            }
            return tot;
        }


        /// <summary>
        /// Builds the credit/debit note section grouped by supplier CTIN, one note per distinct note
        /// type, number and date. This method never increments tot, so it always returns 0.
        /// </summary>
        public static int AssignCDNtoJson(Gstr2 gstr2, Gstr2Json jgstr2)
        {
            int tot = 0;
            if (gstr2.CreditDebits?.Count > 0)
            {
                // A fresh list replaces any cdn section already on jgstr2.
                jgstr2.cdn = new List<Gstr2Json.Cdn>();
                // The upload filter decides which suppliers appear, and is applied again below to
                // decide which of their notes are emitted.
                foreach (var ctin in (from x in gstr2.CreditDebits where string.IsNullOrEmpty(x.ctlUploadFlag) || !string.IsNullOrEmpty(x.ActionFlag) select x.CTIN).Distinct())
                {
                    var _jcdn = new Gstr2Json.Cdn();
                    _jcdn.ctin = ctin;
                    _jcdn.nt = new List<Gstr2Json.Cdn.Nt>();

                    // Rows are grouped on note type, number and date, so rows sharing a note
                    // yield a single note.
                    foreach (var cdn in (from x in gstr2.CreditDebits where x.CTIN == ctin && (string.IsNullOrEmpty(x.ctlUploadFlag) || !string.IsNullOrEmpty(x.ActionFlag))   select new { x.ctlUploadFlag, x.ActionFlag, x.CheckSum, x.NoteType, x.NoteNum, x.NoteDate, x.Reason, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteValue, x.IRN, x.IrnGenDate, x.InvoiceSourceType }).GroupBy(x => new { x.NoteType, x.NoteNum, x.NoteDate }).Select(g => g.First()).OrderBy(x => x.NoteType).ThenBy(x => x.NoteDate).ThenBy(x => x.NoteNum))
                    {
                        var _nt = new Gstr2Json.Cdn.Nt();
                        _nt.chksum = cdn?.CheckSum ?? "";
                       // As in the services section, the flag is copied only when
                       // ActionFlagAllowedList contains it, and a null flag is tested as an empty
                       // string.
                       if (ActionFlagAllowedList.Contains(cdn?.ActionFlag ?? "")) _nt.flag = cdn?.ActionFlag ?? "";
                        _nt.nt_num = cdn?.NoteNum ?? "";
                        if (cdn.NoteDate != null) _nt.nt_dt = (DateTime)cdn.NoteDate;
                        _nt.rsn = cdn?.Reason ?? "";
                        _nt.p_gst = cdn?.PreGSTRegime ?? "";
                        _nt.inum = cdn?.InvoiceNum ?? "";
                        if (cdn.InvoiceDate != null) _nt.idt = (DateTime)cdn.InvoiceDate;
                        // NoteType is copied as it stands, without the empty-string fallback used
                        // for the other text fields.
                        _nt.ntty = cdn.NoteType;
                        _nt.val = (double)(cdn?.NoteValue ?? 0);
                        _nt.srctyp = cdn?.InvoiceSourceType ?? "";
                        _nt.irn = cdn?.IRN ?? "";
                        // A null IRN generation date leaves irngendate at its default.
                        if (cdn.IrnGenDate != null) _nt.irngendate = (DateTime)cdn.IrnGenDate;
                        _nt.itms = new List<Gstr2Json.Cdn.Nt.Itm3>();
                        int line = 1;
                        // Items are selected by CTIN and the note's type, number and date, and
                        // ordered by Id.
                        foreach (var cdnr in (from x in gstr2.CreditDebits where x.CTIN == ctin && x.NoteType == cdn.NoteType && x.NoteNum == cdn.NoteNum && x.NoteDate == cdn.NoteDate select x).OrderBy(x => x.CTIN).ThenBy(x => x.Id))
                        {
                            Gstr2Json.Cdn.Nt.Itm3 itm = new Gstr2Json.Cdn.Nt.Itm3();
                            // Here the items are ordered by Id rather than LineNo, so a 0 row
                            // takes its position in Id order. Example: Ids 1, 2, 3 with LineNo 0,
                            // 4, 0 give nums 1, 4, 3.
                            if (cdnr == null || cdnr.LineNo == 0)
                            {
                                itm.num = line;
                            }
                            else
                                itm.num = cdnr?.LineNo ?? line;

                            // Each item holds its tax amounts in itm_det and the credit available
                            // in itc, and both are filled from the same row.
                            itm.itm_det = new Gstr2Json.Cdn.Nt.ItmDet3();
                            itm.itm_det.camt = (double)(cdnr?.CGSTAmt ?? 0);
                            itm.itm_det.csamt = (double)(cdnr?.InvCessAmt ?? 0);
                            itm.itm_det.iamt = (double)(cdnr?.IGSTAmt ?? 0);
                            itm.itm_det.rt = (double)(cdnr?.Rate ?? 0);
                            itm.itm_det.samt = (double)(cdnr?.SGSTAmt ?? 0);
                            itm.itm_det.txval = (double)(cdnr?.TaxableValue ?? 0);
                            itm.itc = new Gstr2Json.Cdn.Nt.Itc3();
                            itm.itc.elg = cdnr?.ITCEligibilityType ?? "";
                            itm.itc.tx_c = (double)(cdnr?.TotalITCAvailableCGST ?? 0);
                            itm.itc.tx_cs = (double)(cdnr?.TotalITCAvailableCess ?? 0);
                            itm.itc.tx_i = (double)(cdnr?.TotalITCAvailableIGST ?? 0);
                            itm.itc.tx_s = (double)(cdnr?.TotalITCAvailableSGST ?? 0);
                            _nt.itms.Add(itm);
                            line++;
                            
                        }
                        _jcdn.nt.Add(_nt);
                    }
                    
                    // Suppliers and notes use the same filter, so every supplier added here has at
                    // least one note.
                    jgstr2.cdn.Add(_jcdn);
                }
            }
            return tot;
        }


    }
}
