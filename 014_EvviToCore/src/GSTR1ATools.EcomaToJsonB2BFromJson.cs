/*
 * Converts GSTR-1A e-commerce amendment rows into the JSON ecoma sections (b2ca, urp2ba, urp2ca),
 * and flattens JSON B2B invoices back into rows. The three Assign methods follow one pattern. Each
 * skips rows whose ctlUploadFlag is "U" and groups the rest by key fields. It creates ecoma and
 * its list only when they are missing, so repeated calls append, and it marks each written row
 * with PayLoadGeneratedFlag = 1. They share a record budget: CurrentProcessRecords is passed by
 * ref and checked against MaxPayloadRecords, so a caller can chain the sections and each stops
 * once the budget is spent. ExtractB2BFromJSon goes the other way and replaces gstr1A.B2BInvs with
 * one row per invoice item.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    /// <summary>
    /// Ecom RTP Table 15 GSTR-1A
    /// </summary>
    public static partial class GSTR1ATools
    {
        #region Read-Write Database -> JSON objects

        /// <summary>
        /// Builds one b2ca entry per distinct key of ActionFlag, SupplyType, STIN, POS,
        /// OriginalMonth and OriginalSTIN. Each source row becomes one item, and each item uses one
        /// unit of the shared budget.
        /// </summary>
        public static int AssignEcomaB2CatoJson(Gstr1 gstr1A, Gstr1AJson jGSTR1A, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int result = 0;

            // When the list is null or empty nothing is built and 0 is returned. Otherwise jGSTR1A
            // must not be null, since its ecoma is read without a check.
            if (gstr1A?.EcomB2caDetail?.Count > 0)                // GSTR-1 B2CA
            {
                // The section is created only if absent, so content added by earlier calls is kept
                // and new entries are appended to it.
                if (jGSTR1A.ecoma == null)
                    jGSTR1A.ecoma = new Gstr1AJson.EcomaDetail();

                if (jGSTR1A.ecoma.b2ca == null)
                    jGSTR1A.ecoma.b2ca = new List<Gstr1AJson.EcomaDetail.EcomB2ca>();

                // Distinct on the anonymous type compares all six fields by value, so rows that
                // differ only in rate share a group. Example: two rows with equal keys and rates 5
                // and 12 give one entry with two items.
                var Dist = gstr1A.EcomB2caDetail.Where(x => x.ctlUploadFlag != "U")?
                      .Select(x => new { x.ActionFlag, x.SupplyType, x.STIN, x.POS, x.OriginalMonth, x.OriginalSTIN }).Distinct();

                foreach (var b2ca in Dist)
                {
                    Gstr1AJson.EcomaDetail.EcomB2ca jB2ca = new Gstr1AJson.EcomaDetail.EcomB2ca();

                    jB2ca.stin = b2ca?.STIN ?? "";

                    // A null flag is looked up as "". The flag is written only when it appears in
                    // ActionFlagAllowedList, and an allowed empty flag becomes "N". Any other
                    // value leaves flag at its default.
                    if (ActionFlagAllowedList.Contains(b2ca?.ActionFlag ?? ""))
                    {
                        if (String.IsNullOrEmpty(b2ca.ActionFlag))
                        {
                            jB2ca.flag = "N";
                        }
                        else
                        {
                            jB2ca.flag = b2ca?.ActionFlag ?? "";
                        }
                    }

                    jB2ca.pos = b2ca?.POS ?? "";
                    jB2ca.sply_ty = b2ca?.SupplyType ?? "";
                    jB2ca.omon = b2ca?.OriginalMonth ?? "";
                    jB2ca.ostin = b2ca?.OriginalSTIN ?? "";

                    jB2ca.itms = new List<Gstr1AJson.EcomaDetail.EcomB2ca.ItemDetail>();

                    // The item query repeats the group key with ==, so a null key field matches
                    // rows whose field is also null.
                    foreach (var b2caItem in gstr1A.EcomB2caDetail
                                    .Where(x => x.STIN == b2ca.STIN && x.POS == b2ca.POS && x.ActionFlag == b2ca.ActionFlag &&
                                        x.SupplyType == b2ca.SupplyType && x.OriginalMonth == b2ca.OriginalMonth && x.OriginalSTIN == b2ca.OriginalSTIN && x.ctlUploadFlag != "U")
                                    .OrderBy(x => x.STIN).ThenBy(x => x.POS).ThenBy(x => x.Rate))
                    {
                        // The check runs before counting, so the count never exceeds
                        // MaxPayloadRecords. Example: with 499 of 500 used, one more item is taken
                        // and the next one returns. On that early return the current jB2ca is
                        // added when it already holds items.
                        if ((CurrentProcessRecords + 1) > MaxPayloadRecords)
                        {
                            if (jB2ca.itms.Count > 0) jGSTR1A.ecoma.b2ca.Add(jB2ca);
                            return result;
                        }

                        CurrentProcessRecords += 1;

                        Gstr1AJson.EcomaDetail.EcomB2ca.ItemDetail jB2caItem = new Gstr1AJson.EcomaDetail.EcomB2ca.ItemDetail();

                        jB2caItem.csamt = b2caItem?.InvCessAmt ?? 0;
                        jB2caItem.samt = b2caItem?.SGSTAmt ?? 0;
                        jB2caItem.rt = b2caItem?.Rate ?? 0;
                        jB2caItem.txval = b2caItem?.TaxableValue ?? 0;
                        jB2caItem.camt = b2caItem?.CGSTAmt ?? 0;
                        jB2caItem.iamt = b2caItem?.IGSTAmt ?? 0;

                        jB2ca.itms.Add(jB2caItem);
                        b2caItem.PayLoadGeneratedFlag = 1;
                    }

                    // When the loop ends normally, every item of the group has fit in the budget.
                    jGSTR1A.ecoma.b2ca.Add(jB2ca);
                }
            }

            // result is never changed, so 0 is returned on every path. Progress shows only through
            // CurrentProcessRecords.
            return result;
        }


        /// <summary>
        /// Builds one urp2ba entry per distinct RTIN and OriginalRTIN pair, with its invoices
        /// beneath it and their items beneath those. Here the budget counts invoices, not items.
        /// </summary>
        public static int AssignEcomaURP2BatoJson(Gstr1 gstr1A, Gstr1AJson jGSTR1A, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int result = 0;

            if (gstr1A?.EcomUrpToBaDetail?.Count > 0)    // GSTR-1
            {
                if (jGSTR1A.ecoma == null)
                    jGSTR1A.ecoma = new Gstr1AJson.EcomaDetail();

                if (jGSTR1A.ecoma.urp2ba == null)
                    jGSTR1A.ecoma.urp2ba = new List<Gstr1AJson.EcomaDetail.EcomURP2BA>();

                // Only the two recipient fields form this outer key, so all invoices for one pair
                // land under a single entry.
                var distURP = gstr1A.EcomUrpToBaDetail.Where(x => x.ctlUploadFlag != "U")?
                      .Select(x => new { x.RTIN, x.OriginalRTIN,}).Distinct();
                    
                foreach (var urp2baTin in distURP)
                {
                    Gstr1AJson.EcomaDetail.EcomURP2BA jURP2BA = new Gstr1AJson.EcomaDetail.EcomURP2BA();

                    jURP2BA.rtin = urp2baTin?.RTIN ?? "";
                    jURP2BA.ortin = urp2baTin?.OriginalRTIN ?? "";

                    jURP2BA.inv = new List<Gstr1AJson.EcomaDetail.EcomURP2BA.URP2BAInvDetail>();

                    // Rows are grouped per invoice type, date and number, so each invoice becomes
                    // one entry built from its first row.
                    var dist = gstr1A.EcomUrpToBaDetail
                        .Where(x => x.RTIN == urp2baTin.RTIN && x.OriginalRTIN == urp2baTin.OriginalRTIN && x.ctlUploadFlag != "U")
                        .Select(x => new { x.InvoiceType, x.InvoiceDate, x.InvNo, x.SupplierInvoiceVal, x.ctlUploadFlag, x.ActionFlag, x.Checksum, x.SupplyType, x.POS}).GroupBy(x => new { x.InvoiceType, x.InvoiceDate, x.InvNo }).Select(g => g.First())
                        .OrderBy(x => x.InvoiceType).ThenBy(x => x.InvoiceDate).ThenBy(x => x.InvNo);

                    foreach (var jUrp2bInv in dist)
                    {
                        // The check runs once per invoice, before any of its items are read, so
                        // each invoice is written whole. Example: with 9 of 10 used, the next
                        // invoice is taken with all its items, and the one after returns.
                        if ((CurrentProcessRecords + 1) > MaxPayloadRecords)
                        {
                            // An entry that already holds invoices is kept on early return; an
                            // empty one is dropped.
                            if (jURP2BA?.inv?.Count > 0)
                            {
                                jGSTR1A.ecoma.urp2ba.Add(jURP2BA);
                            }

                            return result;
                        }

                        CurrentProcessRecords += 1;

                        Gstr1AJson.EcomaDetail.EcomURP2BA.URP2BAInvDetail jURP2BAInv = new Gstr1AJson.EcomaDetail.EcomURP2BA.URP2BAInvDetail();

                        // Invoice-level values come from the group's first row. If later rows of
                        // the same invoice carry a different value, flag, POS or supply type,
                        // those are ignored.
                        jURP2BAInv.val = jUrp2bInv.SupplierInvoiceVal ?? 0;

                        if (ActionFlagAllowedList.Contains(jUrp2bInv?.ActionFlag ?? ""))
                        {
                            if (string.IsNullOrEmpty(jUrp2bInv.ActionFlag))
                            {
                                jURP2BAInv.flag = "N";
                            }
                            else
                            {
                                jURP2BAInv.flag = jUrp2bInv?.ActionFlag ?? "";
                            }
                        }

                        jURP2BAInv.pos = jUrp2bInv.POS;
                        // idt is set only when a date is present; otherwise it keeps its default.
                        if (jUrp2bInv.InvoiceDate != null)
                            jURP2BAInv.idt = jUrp2bInv.InvoiceDate.Value;
                        jURP2BAInv.inum = jUrp2bInv?.InvNo?.ToString().Trim() ?? "";
                        jURP2BAInv.sply_ty = jUrp2bInv?.SupplyType?.ToString().Trim() ?? "";
                        jURP2BAInv.inv_typ = jUrp2bInv?.InvoiceType?.ToString().Trim() ?? "";

                        jURP2BAInv.itms = new List<Gstr1AJson.EcomaDetail.EcomURP2BA.URP2BAInvDetail.InvItems>();

                        // Numbering uses SrNo when it is non-zero, and otherwise this running
                        // counter, which advances for every item. Example: SrNo values 0, 0 and 5,
                        // in that order, give nums 1, 2 and 5.
                        int itemCount = 1;
                        
                        // As in the invoice query, items already marked "U" are left out.
                        foreach (var item in gstr1A.EcomUrpToBaDetail.Where(x => x.ctlUploadFlag != "U" && x.RTIN == urp2baTin.RTIN && x.OriginalRTIN == urp2baTin.OriginalRTIN
                                        && x.InvoiceType == jUrp2bInv.InvoiceType && x.InvoiceDate == jUrp2bInv.InvoiceDate
                                        && x.InvNo == jUrp2bInv.InvNo).OrderBy(x => x.SrNo))
                        {
                            Gstr1AJson.EcomaDetail.EcomURP2BA.URP2BAInvDetail.InvItems jInvItem = new Gstr1AJson.EcomaDetail.EcomURP2BA.URP2BAInvDetail.InvItems();

                            if ((item?.SrNo ?? 0) == 0)
                            {
                                jInvItem.num = itemCount;
                            }
                            else
                            {
                                jInvItem.num = item?.SrNo ?? itemCount;
                            }

                            // Every item of an invoice taken into the payload is marked, because
                            // its invoice was counted as a whole.
                            item.PayLoadGeneratedFlag = 1;
                            jInvItem.itm_det = new Gstr1AJson.EcomaDetail.EcomURP2BA.URP2BAInvDetail.InvItems.ItemDetail();
                            jInvItem.itm_det = new Gstr1AJson.EcomaDetail.EcomURP2BA.URP2BAInvDetail.InvItems.ItemDetail()
                            {
                                rt = item?.Rate ?? 0,
                                txval = item?.TaxableValue ?? 0,
                                iamt = item?.IGSTAmt ?? 0,
                                camt = item?.CGSTAmt ?? 0,
                                samt = item?.SGSTAmt ?? 0,
                                csamt = item?.InvCessAmt ?? 0,
                            };
                            jURP2BAInv.itms.Add(jInvItem);

                            itemCount += 1;
                        }

                        jURP2BA.inv.Add(jURP2BAInv);
                    }

                    // Each pair comes from at least one selected row, so an entry added here holds
                    // at least one invoice.
                    jGSTR1A.ecoma.urp2ba.Add(jURP2BA);
                }
            }

            return result;
        }


        /// <summary>
        /// Builds one urp2ca entry per distinct ActionFlag, SupplyType, POS and OriginalMonth, with
        /// no recipient identifier in the key. Each row becomes one item counted against the
        /// budget.
        /// </summary>
        public static int AssignEcomaURP2CatoJson(Gstr1 gstr1A, Gstr1AJson jGSTR1A, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int result = 0;

            if (gstr1A?.EcomUrpToCaDetail?.Count > 0)    // GSTR-1
            {
                if (jGSTR1A.ecoma == null)
                    jGSTR1A.ecoma = new Gstr1AJson.EcomaDetail();

                if (jGSTR1A.ecoma.urp2ca == null)
                    jGSTR1A.ecoma.urp2ca = new List<Gstr1AJson.EcomaDetail.EcomURP2CA>();

                var Dist = gstr1A.EcomUrpToCaDetail.Where(x => x.ctlUploadFlag != "U")?
                      .Select(x => new { x.ActionFlag, x.SupplyType, x.POS, x.OriginalMonth }).Distinct();

                foreach (var urp2ca in Dist)
                {
                    Gstr1AJson.EcomaDetail.EcomURP2CA jURP2CA = new Gstr1AJson.EcomaDetail.EcomURP2CA();

                    // The flag rule matches the b2ca method: an allowed empty flag becomes "N",
                    // and a flag not in the list leaves the field unset.
                    if (ActionFlagAllowedList.Contains(urp2ca?.ActionFlag ?? ""))
                    {
                        if (string.IsNullOrEmpty(urp2ca.ActionFlag))
                        {
                            jURP2CA.flag = "N";
                        }
                        else
                        {
                            jURP2CA.flag = urp2ca?.ActionFlag ?? "";
                        }
                    }

                    jURP2CA.pos = urp2ca?.POS ?? "";
                    jURP2CA.sply_ty = urp2ca?.SupplyType ?? "";
                    jURP2CA.omon = urp2ca?.OriginalMonth ?? "";

                    jURP2CA.itms = new List<Gstr1AJson.EcomaDetail.EcomURP2CA.ItemDetail>();

                    // Ordering is by POS, then Rate. Within one group POS is fixed, so items
                    // effectively come out in rate order.
                    foreach (var urp2caItem in gstr1A.EcomUrpToCaDetail
                                    .Where(x => x.POS == urp2ca.POS && x.ActionFlag == urp2ca.ActionFlag &&
                                        x.SupplyType == urp2ca.SupplyType && x.OriginalMonth == urp2ca.OriginalMonth && x.ctlUploadFlag != "U")
                                    .OrderBy(x => x.POS).ThenBy(x => x.Rate))
                    {
                        // On return, the group being built is added when it holds items, just as in the b2ca method.
                        if ((CurrentProcessRecords + 1) > MaxPayloadRecords)
                        {
                            if (jURP2CA.itms.Count > 0) jGSTR1A.ecoma.urp2ca.Add(jURP2CA);
                            return result;
                        }

                        CurrentProcessRecords += 1;

                        Gstr1AJson.EcomaDetail.EcomURP2CA.ItemDetail jURP2CAItem = new Gstr1AJson.EcomaDetail.EcomURP2CA.ItemDetail();

                        jURP2CAItem.csamt = urp2caItem?.InvCessAmt ?? 0;
                        jURP2CAItem.samt = urp2caItem?.SGSTAmt ?? 0;
                        jURP2CAItem.rt = urp2caItem?.Rate ?? 0;
                        jURP2CAItem.txval = urp2caItem?.TaxableValue ?? 0;
                        jURP2CAItem.camt = urp2caItem?.CGSTAmt ?? 0;
                        jURP2CAItem.iamt = urp2caItem?.IGSTAmt ?? 0;

                        jURP2CA.itms.Add(jURP2CAItem);
                        urp2caItem.PayLoadGeneratedFlag = 1;
                    }

                    jGSTR1A.ecoma.urp2ca.Add(jURP2CA);
                }
            }

            return result;
        }

        #endregion Read-Write Database -> JSON objects

        #region JSON -> Intermediary SQL Server DB

        /// <summary>
        /// Turns the JSON b2b section into flat B2BInv rows. Each row copies the counterparty and
        /// invoice header, and item rows add line number and tax amounts. Returns the number of
        /// invoices seen.
        /// </summary>
        public static int ExtractB2BFromJSon(Gstr1AJson jGSTR1A, Gstr1 gstr1A)
        {
            int result = 0;
            // The new collection is always assigned at the end. gstr1A.B2BInvs is replaced even
            // when the JSON has no b2b entries, leaving it empty.
            ObservableCollection<Gstr1.B2BInv> jb2bInv = new ObservableCollection<Gstr1.B2BInv>();

            if (jGSTR1A.b2b?.Count > 0)
            {
                foreach (Gstr1AJson.B2b b2b in jGSTR1A.b2b)
                {
                    // b2b.inv is enumerated without a null check, so each b2b entry must carry an
                    // invoice list.
                    foreach (Gstr1AJson.B2b.Inv inv in b2b.inv)
                    {
                        // An invoice with no item list still yields one row, with header and IRN
                        // fields but no line number or tax amounts.
                        if (inv.itms == null)
                        {
                            Gstr1.B2BInv invItem = new Gstr1.B2BInv();

                            invItem.CTIN = b2b?.ctin ?? "";
                            invItem.CounterPartyFilingStatus = b2b?.cfs ?? "";
                            invItem.ActionFlag = inv?.flag ?? "";
                            invItem.CheckSum = inv?.chksum ?? "";
                            invItem.UploadedBy = inv?.updby ?? "";
                            invItem.InvoiceNum = inv?.inum ?? "";
                            DateTime tempDate = inv.idt;
                            // DateTime.MinValue is what an unset date holds, so in that case
                            // InvoiceDate is left unassigned rather than stored as that value.
                            if (inv.idt != DateTime.MinValue)
                                invItem.InvoiceDate = inv.idt;
                            invItem.InvoiceValue = inv?.val ?? 0;
                            invItem.POS = inv?.pos ?? "";
                            invItem.ReverseCharge = inv?.rchrg ?? "";
                            invItem.EcomCTIN = inv?.etin ?? "";
                            invItem.InvoiceType = inv?.inv_typ ?? "";
                            invItem.CounterPartyFlag = inv?.cflag ?? "";
                            invItem.OriginalPeriod = inv?.opd ?? "";
                            invItem.DifferentialPercent = inv?.diff_percent ?? 0;

                            invItem.InvoiceSourceType = inv?.srctyp ?? "";
                            invItem.IRN = inv?.irn ?? "";
                            DateTime tempDate1 = inv.irngendate;
                            // The IRN generation date follows the same rule and is copied only
                            // when it differs from MinValue.
                            if (inv.irngendate != DateTime.MinValue)
                                invItem.IrnGenDate = inv.irngendate;

                            jb2bInv.Add(invItem);
                        }

                        if (inv.itms != null)
                        foreach (var item in inv.itms)
                        {
                            // Each item gets its own row, repeating all header fields of its
                            // invoice and counterparty.
                            Gstr1.B2BInv invItem = new Gstr1.B2BInv();

                            invItem.CTIN = b2b?.ctin ?? "";
                            invItem.CounterPartyFilingStatus = b2b?.cfs ?? "";
                            invItem.ActionFlag = inv?.flag ?? "";
                            invItem.CheckSum = inv?.chksum ?? "";
                            invItem.UploadedBy = inv?.updby ?? "";
                            invItem.InvoiceNum = inv?.inum ?? "";
                            DateTime tempDate = inv.idt;
                            if (inv.idt != DateTime.MinValue)
                                invItem.InvoiceDate = inv.idt;
                            invItem.InvoiceValue = inv?.val ?? 0;
                            invItem.POS = inv?.pos ?? "";
                            invItem.ReverseCharge = inv?.rchrg ?? "";
                            invItem.EcomCTIN = inv?.etin ?? "";
                            invItem.InvoiceType = inv?.inv_typ ?? "";
                            invItem.CounterPartyFlag = inv?.cflag ?? "";
                            invItem.OriginalPeriod = inv?.opd ?? "";
                            invItem.DifferentialPercent = inv?.diff_percent ?? 0;

                            invItem.LineNo = item?.num ?? 0;
                            // An item whose itm_det is null is not added to the collection.
                            if (item.itm_det != null)
                            {
                                invItem.Rate = item.itm_det?.rt ?? 0;
                                invItem.TaxableValue = item.itm_det?.txval ?? 0;
                                invItem.IGSTAmt = item.itm_det?.iamt ?? 0;
                                invItem.CGSTAmt = item.itm_det?.camt ?? 0;
                                invItem.SGSTAmt = item.itm_det?.samt ?? 0;
                                invItem.InvCessAmt = item.itm_det?.csamt ?? 0;

                                jb2bInv.Add(invItem);
                            }

                            invItem.InvoiceSourceType = inv?.srctyp ?? "";
                            invItem.IRN = inv?.irn ?? "";
                            DateTime tempDate1 = inv.irngendate;
                            if (inv.irngendate != DateTime.MinValue)
                                invItem.IrnGenDate = inv.irngendate;
                        }
                        // result counts invoices, not rows. It includes invoices without items and
                        // invoices whose items were all skipped. Example: 2 invoices with 3 valid
                        // items in total return 2 and produce 3 rows.
                        result++;
                    }
                }
            }

            gstr1A.B2BInvs = jb2bInv;
            return result;
        }
        #endregion JSON -> Intermediary SQL Server DB
    }
}
