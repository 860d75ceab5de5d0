/*
 * Converts the flat B2B, B2BA and B2BUR invoice rows of a Gstr2 object into the nested lists of a
 * Gstr2Json object. Each method keeps only rows whose ctlUploadFlag is empty or whose ActionFlag
 * is set. It then builds a hierarchy from them: B2B and B2BA group first by CTIN and then by
 * invoice keys, while B2BUR has no CTIN level and makes one entry per invoice. For each invoice
 * header, items are looked up again in the full row list, ordered by LineNo and numbered. Apart
 * from reading ActionFlagAllowedList, the methods share no state, and each writes only its own
 * Gstr2Json list, so they can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    public static partial class GSTR2Tools
    {
        #region B2B Invoices

        /// <summary>
        /// Fills jgstr2.b2b from gstr2.B2BInvs. When B2BInvs is null or empty, jgstr2.b2b is not
        /// touched and keeps whatever it held before.
        /// </summary>
        public static int AssignB2BtoJson(Gstr2 gstr2, Gstr2Json jgstr2)
        {
            int result;
            int n = 0;
            // it is the running item counter. It is reset to 1 for each invoice and used as the
            // item number when a row has no LineNo.
            int it = 0;
            // With ?. a null B2BInvs makes the comparison null > 0, which is false, so a null list
            // and an empty list both skip the section.
            if (gstr2.B2BInvs?.Count > 0)
            {
                // A new list is created on every call that has rows, so a second call replaces the
                // earlier b2b result rather than appending to it.
                jgstr2.b2b = new List<Gstr2Json.B2b>();
                // A row qualifies when ctlUploadFlag is empty or ActionFlag is set. For example, a
                // row with ctlUploadFlag "X" and an empty ActionFlag is left out, while the same
                // row with ActionFlag "Y" is kept.
                var distctInvoices = gstr2.B2BInvs.Where(x => string.IsNullOrEmpty(x.ctlUploadFlag) || !string.IsNullOrEmpty(x.ActionFlag))
                       .Select(x => x.CTIN).Distinct();


                // The CTIN query is lazy and runs only when this loop starts, so B2BInvs must not
                // be changed while the loop runs.
                foreach (var b2bCTin in distctInvoices)
                {
                    var b2bi = new Gstr2Json.B2b
                    {
                        ctin = b2bCTin,
                        inv = new List<Gstr2Json.B2b.Inv>()
                    };

                    // Invoice headers come from grouping the qualifying line rows on type, date
                    // and number and taking the first row of each group, so each invoice appears
                    // once. It then gathers all of the invoice's items, because the item query
                    // below matches on CTIN,
                    // type, date and number.
                    var b2bInvoices = gstr2.B2BInvs
                           .Where(x => x.CTIN == b2bCTin && (string.IsNullOrEmpty(x.ctlUploadFlag) || !string.IsNullOrEmpty(x.ActionFlag)))
                           .Select(x => new { x.InvoiceType, x.InvoiceDate, x.InvoiceNum, x.InvoiceValue, x.ctlUploadFlag, x.ActionFlag, x.CheckSum, x.POS, x.ReverseCharge, x.InvoiceSourceType, x.IrnGenDate, x.IRN })
                           .GroupBy(x => new { x.InvoiceType, x.InvoiceDate, x.InvoiceNum }).Select(g => g.First())
                           .OrderBy(x => x.InvoiceType).ThenBy(x => x.InvoiceDate).ThenBy(x => x.InvoiceNum);

                    // Headers are taken only from rows that pass the upload filter. This check
                    // repeats that filter for each header.
                    foreach (var b2bInv in b2bInvoices)
                        if (string.IsNullOrEmpty(b2bInv.ctlUploadFlag) || !string.IsNullOrEmpty(b2bInv.ActionFlag))
                        {
                            // Header values come from the first qualifying row of the invoice's
                            // group, so if rows of one invoice differ in value, POS or checksum,
                            // the first row in source order wins. A null date becomes the default
                            // DateTime value, a null string becomes an empty string and a null
                            // number becomes 0.
                            var invInv = new Gstr2Json.B2b.Inv
                            {
                                chksum = b2bInv?.CheckSum ?? "",
                                idt = b2bInv.InvoiceDate ?? new DateTime(),
                                inum = b2bInv?.InvoiceNum ?? "",
                                inv_typ = b2bInv?.InvoiceType ?? "",
                                pos = b2bInv?.POS ?? "",
                                val = (double)(b2bInv?.InvoiceValue ?? 0),
                                rchrg = b2bInv?.ReverseCharge ?? "",
                                srctyp = b2bInv?.InvoiceSourceType ?? "",
                                irn = b2bInv?.IRN ?? "",
                                irngendate = b2bInv.IrnGenDate ?? new DateTime(),
                                itms = new List<Gstr2Json.B2b.Inv.Itm>()

                            };
                            // The flag is copied only when ActionFlag is in ActionFlagAllowedList;
                            // otherwise invInv.flag is left unset.
                            if (ActionFlagAllowedList.Contains(b2bInv?.ActionFlag ?? ""))
                                invInv.flag = b2bInv?.ActionFlag ?? "";

                            it = 1;

                            // Items are read again from the full row list, matching on CTIN, type,
                            // date and number with the same upload filter. They are sorted by
                            // LineNo, and since OrderBy is stable, rows with equal LineNo keep
                            // their source order.
                            foreach (var itm in gstr2.B2BInvs.Where(x => x.CTIN == b2bCTin
                                                                        && x.InvoiceType == b2bInv.InvoiceType
                                                                        && x.InvoiceDate == b2bInv.InvoiceDate
                                                                        && x.InvoiceNum == b2bInv.InvoiceNum
                                                                        && ((string.IsNullOrEmpty(x.ctlUploadFlag) || !string.IsNullOrEmpty(x.ActionFlag))))
                                                                .OrderBy(x => x.LineNo))
                            {
                                var itItm = new Gstr2Json.B2b.Inv.Itm();

                                // A LineNo of 0 falls back to the counter. For example, rows with
                                // LineNo 0, 0 and 5 sort as 0, 0, 5 and get num 1, 2 and 5.
                                if (itm == null || itm.LineNo == 0)
                                    itItm.num = it;
                                else
                                    itItm.num = itm?.LineNo ?? it;
                                // Tax amounts and the rate are converted to double, and null
                                // fields are written as 0.
                                itItm.itm_det = new Gstr2Json.B2b.Inv.Itm.ItmDet
                                {
                                    csamt = (double)(itm?.InvCessAmt ?? 0),
                                    iamt = (double)(itm?.IGSTAmt ?? 0),
                                    camt = (double)(itm?.CGSTAmt ?? 0),
                                    samt = (double)(itm?.SGSTAmt ?? 0),
                                    rt = (double)(itm?.Rate ?? 0),
                                    txval = (double)(itm?.TaxableValue ?? 0),
                                };
                                // Input tax credit figures come from the TotalITCAvailable fields,
                                // with ITCEligibilityType written as elg; null amounts become 0.
                                itItm.itc = new Gstr2Json.B2b.Inv.Itm.Itc
                                {
                                    elg = itm?.ITCEligibilityType ?? "",
                                    tx_c = (double)(itm?.TotalITCAvailableCGST ?? 0),
                                    tx_cs = (double)(itm?.TotalITCAvailableCess ?? 0),
                                    tx_i = (double)(itm?.TotalITCAvailableIGST ?? 0),
                                    tx_s = (double)(itm?.TotalITCAvailableSGST ?? 0)
                                };

                                invInv.itms.Add(itItm);
                                // The counter rises for every item added, including items whose
                                // number was taken from LineNo.
                                it += 1;
                            }

                            b2bi.inv.Add(invInv);
                        }
                    jgstr2.b2b.Add(b2bi);
                }
            }
            result = n;
            return result;
        }

        #endregion

        #region B2BA Invoices

        /// <summary>
        /// Fills jgstr2.b2ba from gstr2.B2BAInvs in the same CTIN, invoice and item shape as the
        /// B2B method, with each header also carrying the original invoice number and date.
        /// </summary>
        public static int AssignB2BAtoJson(Gstr2 gstr2, Gstr2Json jgstr2)
        {
            int result;
            int n = 0;
            int it = 0;
            // As in B2B, a null or empty B2BAInvs leaves jgstr2.b2ba untouched.
            if (gstr2.B2BAInvs?.Count > 0)
            {
                jgstr2.b2ba = new List<Gstr2Json.B2ba>();
                var distctInvoices = gstr2.B2BAInvs.Where(x => string.IsNullOrEmpty(x.ctlUploadFlag) || !string.IsNullOrEmpty(x.ActionFlag))
                       .Select(x => x.CTIN).Distinct();


                foreach (var b2baCTin in distctInvoices)
                {
                    var b2bai = new Gstr2Json.B2ba
                    {
                        ctin = b2baCTin,
                        inv = new List<Gstr2Json.B2ba.Inv>()
                    };

                    // Headers hold both the amended and the original invoice keys. Qualifying rows
                    // are grouped on these keys and POS, so rows of one invoice that differ in
                    // value, flag or checksum give one header taken from the first row.
                    var b2baInvoices = gstr2.B2BAInvs
                        .Where(x => x.CTIN == b2baCTin && (string.IsNullOrEmpty(x.ctlUploadFlag) || !string.IsNullOrEmpty(x.ActionFlag)))
                        .Select(x => new { x.InvoiceType, x.InvoiceDate, x.InvoiceNum, x.InvoiceValue, x.OriginalInvoiceNum, x.OriginalInvoiceDate, x.ctlUploadFlag, x.ActionFlag, x.CheckSum, x.POS, x.ReverseCharge })
                        .GroupBy(x => new { x.InvoiceType, x.InvoiceDate, x.InvoiceNum, x.OriginalInvoiceNum, x.OriginalInvoiceDate, x.POS }).Select(g => g.First()).OrderBy(x => x.InvoiceType).ThenBy(x => x.InvoiceDate).ThenBy(x => x.InvoiceNum);

                    foreach (var b2baInv in b2baInvoices)
                        if (string.IsNullOrEmpty(b2baInv.ctlUploadFlag) || !string.IsNullOrEmpty(b2baInv.ActionFlag))
                        {
                            // oidt and oinum hold the original invoice's date and number, and a
                            // null original date becomes the default DateTime value.
                            var invInv = new Gstr2Json.B2ba.Inv
                            {
                                chksum = b2baInv?.CheckSum ?? "",
                                idt = b2baInv.InvoiceDate ?? new DateTime(),
                                inum = b2baInv?.InvoiceNum ?? "",
                                oidt = b2baInv.OriginalInvoiceDate ?? new DateTime(),
                                oinum = b2baInv?.OriginalInvoiceNum ?? "",
                                inv_typ = b2baInv?.InvoiceType ?? "",
                                pos = b2baInv?.POS ?? "",
                                val = (double)(b2baInv?.InvoiceValue ?? 0),
                                rchrg = b2baInv?.ReverseCharge ?? "",
                                itms = new List<Gstr2Json.B2ba.Inv.Itm>()
                            };

                            // The item counter starts again at 1 for each amended invoice.
                            it = 1;

                            // Items are matched on CTIN, original date, original number and POS,
                            // not on the amended type, date and number, and the same upload filter
                            // is applied.
                            foreach (var itm in gstr2.B2BAInvs.Where(x => x.CTIN == b2baCTin
                                && x.OriginalInvoiceDate == b2baInv.OriginalInvoiceDate
                                && x.OriginalInvoiceNum == b2baInv.OriginalInvoiceNum
                                && x.POS == b2baInv.POS
                                && ((string.IsNullOrEmpty(x.ctlUploadFlag) || !string.IsNullOrEmpty(x.ActionFlag)))).OrderBy(x => x.LineNo))
                            {
                                var itItm = new Gstr2Json.B2ba.Inv.Itm();

                                // Numbering works as in B2B: a LineNo of 0 falls back to the
                                // per-invoice counter it.
                                if (itm == null || itm.LineNo == 0)
                                    itItm.num = it;
                                else
                                    itItm.num = itm?.LineNo ?? it;

                                itItm.itm_det = new Gstr2Json.B2ba.Inv.Itm.ItmDet
                                {
                                    csamt = (double)(itm?.InvCessAmt ?? 0),
                                    iamt = (double)(itm?.IGSTAmt ?? 0),
                                    camt = (double)(itm?.CGSTAmt ?? 0),
                                    samt = (double)(itm?.SGSTAmt ?? 0),
                                    rt = (double)(itm?.Rate ?? 0),
                                    txval = (double)(itm?.TaxableValue ?? 0),
                                };
                                invInv.itms.Add(itItm);
                                it += 1;
                            }
                            b2bai.inv.Add(invInv);
                        }
                    jgstr2.b2ba.Add(b2bai);
                }
            }
            result = n;
            return result;
        }

        #endregion

        #region B2BUR Invoices

        /// <summary>
        /// Fills jgstr2.b2bur from gstr2.B2burs. This section has no CTIN grouping: each distinct
        /// invoice gets its own B2bur entry holding an inv list with one invoice.
        /// </summary>
        public static int AssignB2BURtoJson(Gstr2 gstr2, Gstr2Json jgstr2)
        {
            int result;
            int n = 0;
            int it = 0;
            // A null or empty B2burs leaves jgstr2.b2bur untouched.
            if (gstr2.B2burs?.Count > 0)
            {
                jgstr2.b2bur = new List<Gstr2Json.B2bur>();

                // Distinct compares every field of the anonymous type, so rows of one invoice
                // collapse into one header only when date, number, value, both flags, checksum,
                // POS and supply type all agree. Invoices are then ordered by date and by number.
                foreach (var b2burInv in gstr2.B2burs.Where(x => string.IsNullOrEmpty(x.ctlUploadFlag) || !string.IsNullOrEmpty(x.ActionFlag)).Select(x => new { x.InvoiceDate, x.InvoiceNum, x.InvoiceValue, x.ctlUploadFlag, x.ActionFlag, x.CheckSum, x.POS, x.SupplyType }).Distinct().OrderBy(x => x.InvoiceDate).ThenBy(x => x.InvoiceNum))
                {
                    var b2bi = new Gstr2Json.B2bur();
                    b2bi.inv = new List<Gstr2Json.B2bur.Inv2>();

                    var invInv = new Gstr2Json.B2bur.Inv2
                    {
                        chksum = b2burInv?.CheckSum ?? "",
                        inum = b2burInv?.InvoiceNum ?? "",
                        idt = b2burInv.InvoiceDate ?? new DateTime(),
                        sply_ty = b2burInv?.SupplyType ?? "",
                        pos = b2burInv?.POS ?? "",
                        val = (double)(b2burInv?.InvoiceValue ?? 0),
                        itms = new List<Gstr2Json.B2bur.Inv2.Itm2>()
                    };
                    // As in B2B, the flag is copied only when ActionFlag is in
                    // ActionFlagAllowedList.
                    if (ActionFlagAllowedList.Contains(b2burInv?.ActionFlag ?? ""))
                        invInv.flag = b2burInv?.ActionFlag ?? "";

                    it = 1;

                    // Items are matched on invoice date and number only. This query has no upload
                    // filter, so every row with that date and number is included.
                    foreach (var itm in gstr2.B2burs.Where(x => x.InvoiceDate == b2burInv.InvoiceDate
                                                             && x.InvoiceNum == b2burInv.InvoiceNum)
                        .OrderBy(x => x.LineNo))
                    {
                        var itItm = new Gstr2Json.B2bur.Inv2.Itm2();

                        // A LineNo of 0 takes the running counter, in the same way as in the other
                        // two sections.
                        if (itm == null || itm.LineNo == 0)
                            itItm.num = it;
                        else
                            itItm.num = itm?.LineNo ?? it;

                        itItm.itm_det = new Gstr2Json.B2bur.Inv2.Itm2.ItmDet2
                        {
                            rt = (double)(itm?.Rate ?? 0),
                            txval = (double)(itm?.TaxableValue ?? 0),
                            camt = (double)(itm?.CGSTAmt ?? 0),
                            samt = (double)(itm?.SGSTAmt ?? 0),
                            csamt = (double)(itm?.InvCessAmt ?? 0),
                            iamt = (double)(itm?.IGSTAmt ?? 0)
                        };
                        // Credit figures come from the TotalITCAvailable fields and
                        // ITCEligibilityType, and null amounts are written as 0.
                        itItm.itc = new Gstr2Json.B2bur.Inv2.Itm2.Itc2
                        {
                            elg = itm?.ITCEligibilityType ?? "",
                            tx_c = (double)(itm?.TotalITCAvailableCGST ?? 0),
                            tx_cs = (double)(itm?.TotalITCAvailableCess ?? 0),
                            tx_s = (double)(itm?.TotalITCAvailableSGST ?? 0),
                            tx_i = (double)(itm?.TotalITCAvailableIGST ?? 0)
                        };

                        invInv.itms.Add(itItm);

                        it += 1;
                    }

                    b2bi.inv.Add(invInv);
                    // The wrapper is added inside the invoice loop, so N invoices give N b2bur
                    // entries, each holding one invoice.
                    jgstr2.b2bur.Add(b2bi);
                }
            }
            result = n;
            return result;
        }

        #endregion
    }
}
