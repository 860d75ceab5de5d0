/*
 * Converts the GSTR4 collections for unregistered B2B amendments, import services, import service
 * amendments and credit/debit notes into the matching JSON model lists. Each method skips rows
 * whose ctlUploadFlag is "U" and projects the rest onto anonymous header types, so that Distinct
 * folds the line rows of one document into a single header. It then scans the same collection
 * again to gather that header's lines into an item list. A target list on jgstr4 is replaced only
 * when its source collection has rows, and every method returns 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using EvviTo.JsonModels;
using System.Diagnostics.Eventing.Reader;

namespace EvviTo.Core
{
    public static partial class GSTR4Tools
    {
        #region A2BJSON
        /// <summary>
        /// Assigns B2burAs entities to the provided JsonModel
        /// </summary>
        public static int AssignB2BURAtoJson(Gstr4 gstr4, JsonModels.Gstr4Json jgstr4)
        {
            // retCode is never changed, so the caller gets 0 whether or not anything was written.
            int retCode = 0;
            int tmpno;
            // A null collection makes the lifted comparison false, as an empty one does, and
            // jgstr4.b2bura then keeps whatever value it already had.
            if (gstr4.B2burAs?.Count > 0)
            {
                // A fresh list replaces any earlier one, so calling this twice does not append the
                // same invoices twice.
                jgstr4.b2bura = new List<Gstr4Json.B2BURA>();

                // Anonymous types compare every listed property, so rows differing only in line
                // data merge into one header, but rows of one invoice with different CheckSum or
                // ActionFlag values give separate headers.
                foreach (var b2burainv in gstr4.B2burAs.Where(x => x.ctlUploadFlag != "U")
                    .Select(x => new
                    {
                        x.InvoiceDate,
                        x.OriginalInvoiceNum,
                        x.OriginalInvoiceDate,
                        x.InvoiceNum,
                        x.InvoiceValue,
                        x.ctlUploadFlag,
                        x.POS,
                        x.SupplyType,
                        x.CheckSum,
                        x.ActionFlag
                    })
                    .Distinct()
                    .OrderBy(x => x.InvoiceDate)
                    .ThenBy(x => x.InvoiceNum)
                    .ToList())
                {
                    var jb = new Gstr4Json.B2BURA();

                    // A missing checksum becomes an empty string rather than null.
                    jb.chksum = b2burainv?.CheckSum ?? "";
                    // The flag is copied only when ActionFlagAllowedList contains it; otherwise
                    // jb.flag is not assigned here.
                    if (ActionFlagAllowedList.Contains(b2burainv?.ActionFlag ?? ""))
                        jb.flag = b2burainv?.ActionFlag ?? "";

                    jb.oinum = b2burainv?.OriginalInvoiceNum ?? "";

                    // Both dates are nullable and are copied only when present, so a null date
                    // leaves the model's own value in place.
                    if (b2burainv.OriginalInvoiceDate != null)
                        jb.oidt = (DateTime)b2burainv.OriginalInvoiceDate;

                    jb.inum = b2burainv?.InvoiceNum ?? "";
                    if (b2burainv.InvoiceDate != null)
                        jb.idt = (DateTime)b2burainv.InvoiceDate;

                    jb.sply_ty = b2burainv?.SupplyType ?? "";

                    jb.pos = b2burainv?.POS ?? "";
                    // A null invoice value is written as 0.
                    jb.val = b2burainv?.InvoiceValue ?? 0;
                    jb.itms = new List<Gstr4Json.B2BURA.B2BURAItm>();

                    // Numbering restarts at 1 for each invoice and counts the lines matched for
                    // that invoice.
                    tmpno = 1;
                    // Lines are matched on original invoice number, invoice date, POS and value,
                    // not on InvoiceNum, skipping rows marked "U".
                    foreach (var b2burItem in gstr4.B2burAs.Where(x => x.OriginalInvoiceNum == b2burainv.OriginalInvoiceNum && x.InvoiceDate == b2burainv.InvoiceDate
                    && x.POS == b2burainv.POS && x.InvoiceValue == b2burainv.InvoiceValue && x.ctlUploadFlag != "U")
                    .OrderBy(x => x.LineNo))
                    {
                        var item = new Gstr4Json.B2BURA.B2BURAItm();

                        if (b2burItem?.LineNo == 0)
                            item.num = tmpno;
                        else
                            item.num = b2burItem?.LineNo ?? tmpno;

                        // Every tax amount and the rate default to 0 when the source value is
                        // null.
                        item.itm_det = new Gstr4Json.B2BURA.B2BURAItm.B2BURAItmDet();
                        item.itm_det.rt = b2burItem?.Rate ?? 0;
                        item.itm_det.txval = b2burItem?.TaxableValue ?? 0;
                        item.itm_det.camt = b2burItem?.CGSTAmt ?? 0;
                        item.itm_det.samt = b2burItem?.SGSTAmt ?? 0;
                        item.itm_det.csamt = b2burItem?.InvCessAmt ?? 0;
                        item.itm_det.iamt = b2burItem?.IGSTAmt ?? 0;
                        jb.itms.Add(item);
                        tmpno++;
                    }

                    // The invoice is added after its lines, so each entry carries its complete
                    // item list.
                    jgstr4.b2bura.Add(jb);
                }
            }

            return retCode;
        }

        /// <summary>
        /// Assigns IMPS entities to the provided jsonmodel
        /// </summary>
        public static int AssignIMPStoJson(Gstr4 gstr4, JsonModels.Gstr4Json jgstr4)
        {
            // As in the other methods, the return value is always 0.
            int retCode = 0;

            int tmpNo;

            // With no import service rows, jgstr4.imp_s is left untouched.
            if (gstr4.ImportServices?.Count > 0)
            {
                jgstr4.imp_s = new List<JsonModels.Gstr4Json.IMPS>();

                // Headers are ordered by invoice number and then date, unlike the B2B amendment
                // section, which orders by date first.
                foreach (var impsinv in gstr4.ImportServices.Where(x => x.ctlUploadFlag != "U")
                    .Select(x => new
                    {
                        x.InvoiceNum,
                        x.InvoiceDate,
                        x.POS,
                        x.ctlUploadFlag,
                        x.InvoiceValue,
                        x.CheckSum,
                        x.ActionFlag
                    }).Distinct().OrderBy(x => x.InvoiceNum).ThenBy(x => x.InvoiceDate).ToList())
                {
                    var js = new JsonModels.Gstr4Json.IMPS();
                    // An action flag outside ActionFlagAllowedList is dropped and not sent.
                    if (ActionFlagAllowedList.Contains(impsinv?.ActionFlag ?? ""))
                        js.flag = impsinv?.ActionFlag ?? "";

                    // The invoice date is set only when the row has one.
                    if (impsinv.InvoiceDate != null)
                        js.idt = (DateTime)impsinv.InvoiceDate;
                    js.val = impsinv?.InvoiceValue ?? 0;
                    js.inum = impsinv?.InvoiceNum ?? "";
                    js.pos = impsinv?.POS ?? "";
                    js.chksum = impsinv?.CheckSum ?? "";

                    // Items get no line number here, so their order comes only from the LineNo
                    // sort below.
                    js.itms = new List<JsonModels.Gstr4Json.IMPS.Itm5>();
                    tmpNo = 1;
                    // Lines are matched on invoice number, date and POS, skipping rows marked
                    // "U".
                    foreach (var impsItem in gstr4.ImportServices.Where(x => x.InvoiceNum == impsinv.InvoiceNum && x.InvoiceDate == impsinv.InvoiceDate && x.POS == impsinv.POS && x.ctlUploadFlag != "U")
                    .OrderBy(x => x.LineNo))
                    {
                        // Import service lines carry only rate, IGST and cess, and each missing
                        // amount becomes 0.
                        var impsItm = new JsonModels.Gstr4Json.IMPS.Itm5();
                        impsItm.itm_det = new JsonModels.Gstr4Json.IMPS.Itm5.itmdet5();
                        impsItm.itm_det.rt = impsItem?.Rate ?? 0;
                        impsItm.itm_det.iamt = impsItem?.IGSTAmt ?? 0;
                        impsItm.itm_det.csamt = impsItem?.InvCessAmt ?? 0;
                        js.itms.Add(impsItm);
                        tmpNo++;
                    }

                    // One IMPS entry is added per distinct header, in the order set above.
                    jgstr4.imp_s.Add(js);
                }
            }
            return retCode;
        }

        /// <summary>
        /// Assigns IMPSA entities to the provided jsonmodel
        /// </summary>
        public static int AssignIMPSAtoJson(Gstr4 gstr4, JsonModels.Gstr4Json jgstr4)
        {
            // The return value is always 0.
            int retCode = 0;

            int tmpNo;

            // When the amendment collection is null or empty, jgstr4.imp_sa is not assigned.
            if (gstr4.ImportServiceAmedments?.Count > 0)
            {
                jgstr4.imp_sa = new List<JsonModels.Gstr4Json.IMPSA>();

                // The header includes both the original and the amended invoice keys, so one
                // amended invoice yields one entry for each original it refers to.
                foreach (var impsinv in gstr4.ImportServiceAmedments.Where(x => x.ctlUploadFlag != "U")
                    .Select(x => new
                    {
                        x.OriginalInvoiceNum,
                        x.OriginalInvoiceDate,
                        x.InvoiceNum,
                        x.InvoiceDate,
                        x.POS,
                        x.ctlUploadFlag,
                        x.InvoiceValue,
                        x.CheckSum,
                        x.ActionFlag
                    }).Distinct().OrderBy(x => x.InvoiceNum).ThenBy(x => x.InvoiceDate).ToList())
                {
                    var js = new JsonModels.Gstr4Json.IMPSA();
                    // The flag is included only when it is in ActionFlagAllowedList.
                    if (ActionFlagAllowedList.Contains(impsinv?.ActionFlag ?? ""))
                        js.flag = impsinv?.ActionFlag ?? "";

                    if (impsinv.InvoiceDate != null)
                        js.idt = (DateTime)impsinv.InvoiceDate;
                    js.val = impsinv?.InvoiceValue ?? 0;
                    js.inum = impsinv?.InvoiceNum ?? "";
                    js.oinum = impsinv?.OriginalInvoiceNum ?? "";
                    // The original invoice date is optional and is copied only when present.
                    if (impsinv.OriginalInvoiceDate != null)
                        js.oidt = (DateTime)impsinv.OriginalInvoiceDate;
                    js.pos = impsinv?.POS ?? "";
                    js.chksum = impsinv?.CheckSum ?? "";

                    // The amendment item list is built the same way as for IMPS and has no line
                    // numbers.
                    js.itms = new List<JsonModels.Gstr4Json.IMPSA.IMPSAItm>();
                    tmpNo = 1;
                    // Lines must match both the original and the amended invoice keys plus POS.
                    // Rows already marked "U" are excluded.
                    foreach (var impsaItem in gstr4.ImportServiceAmedments.Where(x => x.OriginalInvoiceNum == impsinv.OriginalInvoiceNum && x.OriginalInvoiceDate == impsinv.OriginalInvoiceDate
                     && x.InvoiceNum == impsinv.InvoiceNum && x.InvoiceDate == impsinv.InvoiceDate && x.POS == impsinv.POS && x.ctlUploadFlag != "U")
                    .OrderBy(x => x.LineNo))
                    {
                        // Amended lines carry only rate, IGST and cess, with 0 for missing values.
                        var impsaItm = new JsonModels.Gstr4Json.IMPSA.IMPSAItm();
                        impsaItm.itm_det = new JsonModels.Gstr4Json.IMPSA.IMPSAItm.itmdet6();
                        impsaItm.itm_det.rt = impsaItem?.Rate ?? 0;
                        impsaItm.itm_det.iamt = impsaItem?.IGSTAmt ?? 0;
                        impsaItm.itm_det.csamt = impsaItem?.InvCessAmt ?? 0;
                        js.itms.Add(impsaItm);
                        tmpNo++;
                    }

                    // The amendment entry is added once all of its matching lines are attached.
                    jgstr4.imp_sa.Add(js);
                }
            }
            return retCode;
        }

        /// <summary>
        /// Assigns CreditDebit entities to the provided jsonmodel
        /// </summary>
        public static int AssignCDNtoJson(Gstr4 gstr4, JsonModels.Gstr4Json jgstr4)
        {
            // The return value is always 0.
            int retCode = 0;
            int tmpno = 1;

            // With no credit/debit rows, jgstr4.cdnr keeps its previous value.
            if (gstr4.CreditDebits?.Count > 0)
            {
                // Notes are nested under one CDNR entry per counterparty CTIN.
                jgstr4.cdnr = new List<Gstr4Json.CDNR>();

                // Make a list of all CTIN's in Gstr4 - CreditDebits - Registered

                foreach (var ctin in gstr4.CreditDebits.Where(x => x.ctlUploadFlag != "U")
                    .Select(x => x.CTIN).Distinct().ToList())
                {
                    // Each distinct CTIN among the rows not marked "U" gets its own entry. A null
                    // CTIN forms its own group, because == treats two nulls as equal.
                    var jc = new Gstr4Json.CDNR();

                    jc.ctin = ctin;
                    jc.nt = new List<Gstr4Json.CDNR.Nt>();

                    // Distinct collapses the line rows of one note into a single note, which
                    // then lists all of its lines.
                    foreach (var cdn in gstr4.CreditDebits.Where(x => x.CTIN == ctin && x.ctlUploadFlag != "U")
                        .Select(x => new
                        {
                            x.ctlUploadFlag,
                            x.NoteType,
                            x.NoteNum,
                            x.NoteDate,
                            x.Reason,
                            x.PreGSTRegime,
                            x.InvoiceNum,
                            x.InvoiceDate,
                            x.NoteValue,
                            x.ReverseCharge,
                            x.SupplyType,
                            x.CheckSum,
                            x.ActionFlag
                        })
                        .Distinct()
                        .OrderBy(x => x.NoteType)
                        .ThenBy(x => x.NoteDate)
                        .ThenBy(x => x.NoteNum)
                        .ToList())
                    {
                        // A note header appears once for each distinct combination of its
                        // projected fields. Notes are sorted by type, then date, then number.
                        var jn = new Gstr4Json.CDNR.Nt();
                        jn.chksum = cdn?.CheckSum ?? "";
                        // Disallowed action flags are omitted, as in the other sections.
                        if (ActionFlagAllowedList.Contains(cdn?.ActionFlag ?? ""))
                            jn.flag = cdn?.ActionFlag ?? "";
                        jn.nt_num = cdn?.NoteNum ?? "";
                        // The note date and the referenced invoice date are both optional and are
                        // copied only when set.
                        if (cdn.NoteDate != null)
                            jn.nt_dt = (DateTime)cdn.NoteDate;
                        jn.p_gst = cdn?.PreGSTRegime ?? "";
                        jn.inum = cdn?.InvoiceNum ?? "";
                        if (cdn.InvoiceDate != null)
                            jn.idt = (DateTime)cdn.InvoiceDate;
                        // NoteType is assigned without a fallback, so a null type stays null,
                        // unlike the string fields next to it.
                        jn.ntty = cdn.NoteType;
                        jn.rchrg = cdn?.ReverseCharge ?? "";
                        jn.sply_ty = cdn?.SupplyType ?? "";
                        // A missing note value becomes 0.
                        jn.val = cdn?.NoteValue ?? 0;
                        jn.itms = new List<Gstr4Json.CDNR.Nt.Itm3>();

                        // Line numbering restarts for each note.
                        tmpno = 1;

                        // Lines are matched on CTIN, note number and note date only, skipping
                        // rows marked "U". Ordering by CTIN has no effect because CTIN is fixed
                        // within the group, so Id sets the order.
                        foreach (var cdnItem in gstr4.CreditDebits.Where(x => x.CTIN == ctin && x.NoteNum == cdn.NoteNum && x.NoteDate == cdn.NoteDate && x.ctlUploadFlag != "U")
                            .OrderBy(x => x.CTIN)
                            .ThenBy(x => x.Id)
                            .ToList())
                        {
                            var item = new Gstr4Json.CDNR.Nt.Itm3();

                            // Zero or missing line numbers use the running count. Three lines
                            // stored as 0, 0 and 0 become 1, 2 and 3.
                            if (cdnItem == null || cdnItem.LineNo == 0)
                                item.num = tmpno;
                            else
                                item.num = cdnItem?.LineNo ?? tmpno;
                            // The rate and all tax and taxable amounts default to 0 when absent.
                            item.itm_det = new Gstr4Json.CDNR.Nt.ItmDet3();
                            item.itm_det.camt = cdnItem?.CGSTAmt ?? 0;
                            item.itm_det.csamt = cdnItem?.InvCessAmt ?? 0;
                            item.itm_det.iamt = cdnItem?.IGSTAmt ?? 0;
                            item.itm_det.rt = cdnItem?.Rate ?? 0;
                            item.itm_det.samt = cdnItem?.SGSTAmt ?? 0;
                            item.itm_det.txval = cdnItem?.TaxableValue ?? 0;
                            jn.itms.Add(item);
                            tmpno++;
                        }

                        // The note is added to its CTIN only after all of its lines are gathered.
                        jc.nt.Add(jn);
                    }

                    // The CTIN entry is added after every note for that CTIN has been built.
                    jgstr4.cdnr.Add(jc);
                }
            }

            // Nothing sets a failure code, so the caller cannot tell an empty result from a filled
            // one by the return value.
            return retCode;
        }

        #endregion A2BJSON


    }
}
