/*
 * Converts GSTR-1 records between the stored model and the JSON payload model. Three writers fill
 * the ecoma section (b2ca, urp2ba, urp2ca) from records whose ctlUploadFlag is not "U". They share
 * a running record counter, passed by ref, and a per-payload maximum, and each writer stops as
 * soon as one more unit would pass that maximum. Every record written is marked with
 * PayLoadGeneratedFlag = 1. The ecoma container and its lists are created only when missing, so
 * the writers can run in any order on one payload and append to it. The reader goes the other way,
 * flattening the JSON b2b section into one stored row per item line.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    public static partial class GSTR1Tools
    {

        
        /// <summary>
        /// Writes the amended consumer supplies as b2ca groups, one per distinct action flag,
        /// supply type, STIN, place of supply, original month and original STIN, with one item per
        /// stored record. Each item costs one unit of CurrentProcessRecords.
        /// </summary>
        public static int AssignEcomaB2CatoJson(Gstr1 gstr1, EvviTo.JsonModels.Gstr1Json jGSTR1, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int CutIndex = 0;

            // A null gstr1, a null list or an empty list skips all work, and the method returns 0
            // without touching jGSTR1.
            if (gstr1?.EcomB2caDetail?.Count > 0)
            {
                // Existing ecoma and b2ca objects are kept, so groups from an earlier call on the
                // same payload stay and new ones are appended.
                if (jGSTR1.ecoma == null) { jGSTR1.ecoma = new Gstr1Json.EcomaDetail(); }
                if (jGSTR1.ecoma.b2ca == null) { jGSTR1.ecoma.b2ca = new List<Gstr1Json.EcomaDetail.EcomB2ca>(); }
                // Distinct on an anonymous type compares all six values, so each combination
                // becomes exactly one b2ca group.
                var jB2CaTINPOS = gstr1.EcomB2caDetail.Where(x => x.ctlUploadFlag != "U").Select(x => new { x.ActionFlag, x.SupplyType, x.STIN, x.POS, x.OriginalMonth, x.OriginalSTIN}).Distinct();
                foreach (var jB2Ca in jB2CaTINPOS)
                {
                    

                    Gstr1Json.EcomaDetail.EcomB2ca jsonEcoB2Ca = new Gstr1Json.EcomaDetail.EcomB2ca();
                    jsonEcoB2Ca.stin = jB2Ca.STIN ?? "";
                    // The flag is set only when the action flag, with null read as "", is in the
                    // allowed list. An allowed empty flag is sent as "N", and a flag outside the
                    // list leaves flag unset.
                    if (ActionFlagAllowedList.Contains(jB2Ca.ActionFlag ?? ""))
                    {
                        if (String.IsNullOrEmpty(jB2Ca.ActionFlag)) { jsonEcoB2Ca.flag = "N"; } else { jsonEcoB2Ca.flag = jB2Ca.ActionFlag ?? ""; }
                    }
                    jsonEcoB2Ca.pos = jB2Ca.POS ?? "";
                    jsonEcoB2Ca.sply_ty = jB2Ca.SupplyType ?? "";
                    jsonEcoB2Ca.omon = jB2Ca.OriginalMonth ?? "";
                    jsonEcoB2Ca.ostin = jB2Ca.OriginalSTIN ?? "";


                    jsonEcoB2Ca.itms = new List<Gstr1Json.EcomaDetail.EcomB2ca.ItemDetail>();

                    // The filter repeats the six-field key with ==, which matches null to null for
                    // strings, so every group from the distinct list finds at least one record.
                    // STIN and POS are fixed inside a group, so items come out ordered by rate.
                    var jB2CaTinPosRate = gstr1.EcomB2caDetail.Where(x => x.ctlUploadFlag != "U" && x.ActionFlag == jB2Ca.ActionFlag && x.SupplyType == jB2Ca.SupplyType && x.STIN == jB2Ca.STIN && x.POS == jB2Ca.POS && x.OriginalMonth == jB2Ca.OriginalMonth && x.OriginalSTIN == jB2Ca.OriginalSTIN).OrderBy(x => x.STIN).ThenBy(x => x.POS).ThenBy(x => x.Rate);

                    foreach (var jB2CaInv in jB2CaTinPosRate)
                    {
                        // At the limit the group being filled is added with the records it already
                        // holds (the ones marked with PayLoadGeneratedFlag), then the method returns.
                        if (CurrentProcessRecords + 1 > MaxPayloadRecords) { if (jsonEcoB2Ca.itms.Count > 0) { jGSTR1.ecoma.b2ca.Add(jsonEcoB2Ca); } return CutIndex; }
                        else { CurrentProcessRecords++; }




                        Gstr1Json.EcomaDetail.EcomB2ca.ItemDetail jItemDetail = new Gstr1Json.EcomaDetail.EcomB2ca.ItemDetail();
                        // A null amount becomes 0 before conversion to double.
                        jItemDetail.csamt = Convert.ToDouble(jB2CaInv?.InvCessAmt ?? 0);
                        jItemDetail.samt = Convert.ToDouble(jB2CaInv?.SGSTAmt ?? 0);
                        jItemDetail.rt = Convert.ToDouble(jB2CaInv?.Rate ?? 0);
                        jItemDetail.txval = Convert.ToDouble(jB2CaInv?.TaxableValue ?? 0);
                        jItemDetail.camt = Convert.ToDouble(jB2CaInv?.CGSTAmt ?? 0);
                        jItemDetail.iamt = Convert.ToDouble(jB2CaInv?.IGSTAmt ?? 0);
                        jsonEcoB2Ca.itms.Add(jItemDetail);
                        // Setting PayLoadGeneratedFlag marks the record as already in the payload.
                        jB2CaInv.PayLoadGeneratedFlag = 1;
                    }




                    // A group reaches this line only after all of its records are written. A cut
                    // at the limit leaves through the return above instead.
                    jGSTR1.ecoma.b2ca.Add(jsonEcoB2Ca);
                }
            }

            return CutIndex;
        }

        /// <summary>
        /// Writes the amended unregistered-to-business supplies as urp2ba groups, one per RTIN and
        /// original RTIN pair. Each group holds its invoices, and each invoice holds its numbered
        /// item lines.
        /// </summary>
        public static int AssignEcomaURP2BatoJson(Gstr1 gstr1, EvviTo.JsonModels.Gstr1Json jGSTR1, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int CutIndex = 0;
            int num = 0;

            if (gstr1?.EcomUrpToBaDetail?.Count > 0)
            {
                if (jGSTR1.ecoma == null) { jGSTR1.ecoma = new Gstr1Json.EcomaDetail(); }
                if (jGSTR1.ecoma.urp2ba == null) { jGSTR1.ecoma.urp2ba = new List<Gstr1Json.EcomaDetail.EcomURP2BA>(); }
                // Each distinct RTIN and original RTIN pair becomes one urp2ba entry, ignoring
                // uploaded records.
                var jurp2baTINList = gstr1.EcomUrpToBaDetail.Where(x => x.ctlUploadFlag != "U").Select(x => new { x.RTIN, x.OriginalRTIN }).Distinct();
                foreach (var urp2baTin in jurp2baTINList)
                {
                    Gstr1Json.EcomaDetail.EcomURP2BA jsonEcoURP2Ba = new Gstr1Json.EcomaDetail.EcomURP2BA();
                    jsonEcoURP2Ba.rtin = urp2baTin.RTIN ?? "";
                    jsonEcoURP2Ba.ortin = urp2baTin.OriginalRTIN ?? "";
                    jsonEcoURP2Ba.inv = new List<Gstr1Json.EcomaDetail.EcomURP2BA.URP2BAInvDetail>();
                    // Rows are grouped on the invoice header fields the lines are matched on
                    // below, so records that differ only in checksum or upload flag stay one
                    // invoice.
                    var jurp2baInvList = gstr1.EcomUrpToBaDetail.Where(x => x.ctlUploadFlag != "U" && x.RTIN == urp2baTin.RTIN && x.OriginalRTIN == urp2baTin.OriginalRTIN).OrderBy(x => x.InvoiceType).ThenBy(x => x.InvoiceDate).ThenBy(x => x.InvNo).Select(x => new { x.InvoiceType, x.InvoiceDate, x.InvNo, x.SupplierInvoiceVal, x.ctlUploadFlag, x.ActionFlag, x.Checksum, x.SupplyType, x.POS }).GroupBy(x => new { x.InvoiceType, x.InvoiceDate, x.InvNo, x.SupplierInvoiceVal, x.ActionFlag, x.SupplyType, x.POS }).Select(g => g.First());
                    foreach (var jUrp2bInv in jurp2baInvList)
                    {



                        // The limit is checked once per invoice, before its lines are read. Here
                        // the counter counts invoices rather than lines, and an invoice is never
                        // split across payloads.
                        if (CurrentProcessRecords + 1 > MaxPayloadRecords)
                        {
                            // Invoices finished so far are kept by adding the partly filled group
                            // before returning.
                            if ((jsonEcoURP2Ba?.inv?.Count ?? 0) > 0) { jGSTR1.ecoma.urp2ba.Add(jsonEcoURP2Ba); }
                            return CutIndex;
                        }
                        else { CurrentProcessRecords++; }

                        Gstr1Json.EcomaDetail.EcomURP2BA.URP2BAInvDetail jURP2CAInv = new Gstr1Json.EcomaDetail.EcomURP2BA.URP2BAInvDetail();
                        jURP2CAInv.val = Convert.ToDouble(jUrp2bInv.SupplierInvoiceVal ?? 0);
                        // The flag follows the same rule as in the b2ca writer: null is read as
                        // "", an allowed empty flag is sent as "N", and any other value is sent
                        // only if it is allowed.
                        if (ActionFlagAllowedList.Contains(jUrp2bInv?.ActionFlag ?? ""))
                        {
                            if (String.IsNullOrEmpty(jUrp2bInv.ActionFlag)) { jURP2CAInv.flag = "N"; } else { jURP2CAInv.flag = jUrp2bInv?.ActionFlag ?? ""; }
                        }
                        // POS is copied without a null default, unlike the other text fields.
                        jURP2CAInv.pos = jUrp2bInv.POS;
                        // A null invoice date leaves idt at its default.
                        if (jUrp2bInv.InvoiceDate != null) { jURP2CAInv.idt = jUrp2bInv.InvoiceDate.Value; }
                        jURP2CAInv.inum = jUrp2bInv?.InvNo?.ToString().Trim() ?? "";
                        jURP2CAInv.sply_ty = (jUrp2bInv?.SupplyType ?? "").ToString().Trim();
                        jURP2CAInv.inv_typ = (jUrp2bInv?.InvoiceType ?? "").ToString().Trim();
                        jURP2CAInv.itms = new List<Gstr1Json.EcomaDetail.EcomURP2BA.URP2BAInvDetail.InvItems>();



                        // Line numbering restarts at 1 for each invoice.
                        num = 1;
                        // Uploaded records are left out here as in the group query, so every
                        // pending line of the invoice goes under this one header.
                        foreach (var jb2baInv in gstr1.EcomUrpToBaDetail.Where(x => x.RTIN == urp2baTin.RTIN && x.OriginalRTIN == urp2baTin.OriginalRTIN && x.InvoiceType == jUrp2bInv.InvoiceType && x.InvoiceDate == jUrp2bInv.InvoiceDate && x.InvNo == jUrp2bInv.InvNo && x.SupplierInvoiceVal == jUrp2bInv.SupplierInvoiceVal && x.ctlUploadFlag != "U" && x.ActionFlag == jUrp2bInv.ActionFlag && x.SupplyType == jUrp2bInv.SupplyType && x.POS == jUrp2bInv.POS).OrderBy(x => x.SrNo))
                        {
                            Gstr1Json.EcomaDetail.EcomURP2BA.URP2BAInvDetail.InvItems itm = new Gstr1Json.EcomaDetail.EcomURP2BA.URP2BAInvDetail.InvItems();
                            // A stored SrNo of 0 or null is replaced by the running count. Lines
                            // are ordered by SrNo, so SrNos 0, 0 and 5 give nums 1, 2 and 5,
                            // because num rises on every line.
                            if ((jb2baInv?.SrNo ?? 0) == 0) { itm.num = num; } else { itm.num = jb2baInv?.SrNo ?? num; }
                            jb2baInv.PayLoadGeneratedFlag = 1;
                            itm.itm_det = new Gstr1Json.EcomaDetail.EcomURP2BA.URP2BAInvDetail.InvItems.ItemDetail();
                            itm.itm_det = new Gstr1Json.EcomaDetail.EcomURP2BA.URP2BAInvDetail.InvItems.ItemDetail();
                            itm.itm_det.rt = Convert.ToDouble(jb2baInv?.Rate ?? 0);
                            itm.itm_det.txval = Convert.ToDouble(jb2baInv?.TaxableValue ?? 0);
                            itm.itm_det.iamt = Convert.ToDouble(jb2baInv?.IGSTAmt ?? 0);
                            itm.itm_det.camt = Convert.ToDouble(jb2baInv?.CGSTAmt ?? 0);
                            itm.itm_det.samt = Convert.ToDouble(jb2baInv?.SGSTAmt ?? 0);
                            itm.itm_det.csamt = Convert.ToDouble(jb2baInv?.InvCessAmt ?? 0);
                            jURP2CAInv.itms.Add(itm);
                            num++;
                        }
                        // The invoice is added with all of its lines, even when the counter has
                        // just reached the maximum.
                        jsonEcoURP2Ba.inv.Add(jURP2CAInv);
                    }
                    jGSTR1.ecoma.urp2ba.Add(jsonEcoURP2Ba);
                }
            }

            return CutIndex;
        }

        /// <summary>
        /// Writes the amended unregistered-to-consumer supplies, one group per distinct action
        /// flag, supply type, place of supply and original month, with one item per stored record.
        /// Stops at the payload limit in the same way as the B2CA writer, keeping the records the
        /// group being filled already holds.
        /// </summary>
        public static int AssignEcomaURP2CatoJson(Gstr1 gstr1, EvviTo.JsonModels.Gstr1Json jGSTR1, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int CutIndex = 0;

            if (gstr1?.EcomUrpToCaDetail?.Count > 0)
            {
                if (jGSTR1.ecoma == null) { jGSTR1.ecoma = new Gstr1Json.EcomaDetail(); }
                if (jGSTR1.ecoma.urp2ca == null) { jGSTR1.ecoma.urp2ca = new List<Gstr1Json.EcomaDetail.EcomURP2CA>(); }
                // Each distinct action flag, supply type, place of supply and original month
                // becomes one urp2ca group, ignoring uploaded records.
                var jB2CaTINPOS = gstr1.EcomUrpToCaDetail.Where(x => x.ctlUploadFlag != "U").Select(x => new { x.ActionFlag, x.SupplyType, x.POS, x.OriginalMonth }).Distinct();
                foreach (var jB2Ca in jB2CaTINPOS)
                {

                    Gstr1Json.EcomaDetail.EcomURP2CA jsonEcoU2Ca = new Gstr1Json.EcomaDetail.EcomURP2CA();
                    if (ActionFlagAllowedList.Contains(jB2Ca.ActionFlag ?? ""))
                    {
                        if (String.IsNullOrEmpty(jB2Ca.ActionFlag)) { jsonEcoU2Ca.flag = "N"; } else { jsonEcoU2Ca.flag = jB2Ca.ActionFlag ?? ""; }
                    }
                    jsonEcoU2Ca.pos = jB2Ca.POS ?? "";
                    jsonEcoU2Ca.sply_ty = jB2Ca.SupplyType ?? "";
                    jsonEcoU2Ca.omon = jB2Ca.OriginalMonth ?? "";
                    jsonEcoU2Ca.itms = new List<Gstr1Json.EcomaDetail.EcomURP2CA.ItemDetail>();
                    // The filter matches all four key fields with ==, so each group gets at least
                    // one record. POS is fixed inside a group, so items are ordered by rate.
                    var jB2CaInvs = gstr1.EcomUrpToCaDetail.Where(x => x.ctlUploadFlag != "U" && x.ActionFlag == jB2Ca.ActionFlag && x.SupplyType == jB2Ca.SupplyType && x.POS == jB2Ca.POS && x.OriginalMonth == jB2Ca.OriginalMonth).OrderBy(x => x.POS).ThenBy(x => x.Rate);


                    foreach (var jB2CaInv in jB2CaInvs)
                    {
                        // Each record costs one unit. At the limit, the group is added only if it
                        // already holds items, and then the method returns.
                        if (CurrentProcessRecords + 1 > MaxPayloadRecords) { if (jsonEcoU2Ca.itms.Count > 0) { jGSTR1.ecoma.urp2ca.Add(jsonEcoU2Ca); } return CutIndex; }
                        else { CurrentProcessRecords++; }

                        Gstr1Json.EcomaDetail.EcomURP2CA.ItemDetail jItemDetail = new Gstr1Json.EcomaDetail.EcomURP2CA.ItemDetail();
                        jItemDetail.csamt = Convert.ToDouble(jB2CaInv?.InvCessAmt ?? 0);
                        jItemDetail.samt = Convert.ToDouble(jB2CaInv?.SGSTAmt ?? 0);
                        jItemDetail.rt = Convert.ToDouble(jB2CaInv?.Rate ?? 0);
                        jItemDetail.txval = Convert.ToDouble(jB2CaInv?.TaxableValue ?? 0);
                        jItemDetail.camt = Convert.ToDouble(jB2CaInv?.CGSTAmt ?? 0);
                        jItemDetail.iamt = Convert.ToDouble(jB2CaInv?.IGSTAmt ?? 0);
                        jsonEcoU2Ca.itms.Add(jItemDetail);
                        jB2CaInv.PayLoadGeneratedFlag = 1;
                    }


                    jGSTR1.ecoma.urp2ca.Add(jsonEcoU2Ca);
                }
            }

            return CutIndex;
        }



        /// <summary>
        /// Rebuilds gstr1.B2BInvs from the JSON b2b section, with one row per item line and the
        /// invoice and counterparty fields repeated on each row. It returns the number of invoices
        /// read, not the number of rows.
        /// </summary>
        public static int ExtractB2BFromJSon(EvviTo.JsonModels.Gstr1Json jGSTR1, Gstr1 gstr1)
        {
            int RecordCount = 0;
            // The new collection replaces gstr1.B2BInvs, so a payload with no b2b entries leaves
            // an empty collection there.
            ObservableCollection<Gstr1.B2BInv> b2bInvs = new ObservableCollection<Gstr1.B2BInv>();

            if (jGSTR1.b2b?.Count > 0)
            {
                foreach (var jB2B in jGSTR1.b2b)
                {
                    foreach (var jinv in jB2B.inv)
                    {
                        // An invoice with a null item list still yields one row holding only
                        // header fields. Line number, rate and amounts stay at their defaults.
                        if (jinv.itms == null)
                        {
                            Gstr1.B2BInv b2bInv = new Gstr1.B2BInv();
                            b2bInv.CTIN = jB2B?.ctin ?? "";
                            b2bInv.CounterPartyFilingStatus = jB2B?.cfs ?? "";
                            b2bInv.ActionFlag = jinv?.flag ?? "";
                            b2bInv.CheckSum = jinv?.chksum ?? "";
                            b2bInv.UploadedBy = jinv?.updby ?? "";
                            b2bInv.InvoiceNum = jinv?.inum ?? "";
                            // DateTime.MinValue is read as "no date", so InvoiceDate is left
                            // unset.
                            if (jinv.idt != DateTime.MinValue) { b2bInv.InvoiceDate = jinv.idt; }
                            b2bInv.InvoiceValue = jinv?.val ?? 0;
                            b2bInv.POS = jinv?.pos ?? "";
                            b2bInv.ReverseCharge = jinv?.rchrg ?? "";
                            b2bInv.EcomCTIN = jinv?.etin ?? "";
                            b2bInv.InvoiceType = jinv?.inv_typ ?? "";
                            b2bInv.CounterPartyFlag = jinv?.cflag ?? "";
                            b2bInv.OriginalPeriod = jinv?.opd ?? "";
                            b2bInv.DifferentialPercent = jinv?.diff_percent ?? 0;
                            b2bInv.InvoiceSourceType = jinv?.srctyp ?? "";
                            b2bInv.IRN = jinv?.irn ?? "";
                            if (jinv.irngendate != DateTime.MinValue) { b2bInv.IrnGenDate = jinv.irngendate; }
                            b2bInvs.Add(b2bInv);
                        }
                        // An empty, non-null item list yields no rows, while a null list yields
                        // the single header row above.
                        foreach (var jitm in jinv.itms ?? Enumerable.Empty<Gstr1Json.B2b.Inv.Itm>())
                        {
                            Gstr1.B2BInv b2bInv = new Gstr1.B2BInv();
                            b2bInv.CTIN = jB2B?.ctin ?? "";
                            b2bInv.CounterPartyFilingStatus = jB2B?.cfs ?? "";
                            b2bInv.ActionFlag = jinv?.flag ?? "";
                            b2bInv.CheckSum = jinv?.chksum ?? "";
                            b2bInv.UploadedBy = jinv?.updby ?? "";
                            b2bInv.InvoiceNum = jinv?.inum ?? "";
                            if (jinv.idt != DateTime.MinValue) { b2bInv.InvoiceDate = jinv.idt; }
                            b2bInv.InvoiceValue = jinv?.val ?? 0;
                            b2bInv.POS = jinv?.pos ?? "";
                            b2bInv.ReverseCharge = jinv?.rchrg ?? "";
                            b2bInv.EcomCTIN = jinv?.etin ?? "";
                            b2bInv.InvoiceType = jinv?.inv_typ ?? "";
                            b2bInv.CounterPartyFlag = jinv?.cflag ?? "";
                            b2bInv.OriginalPeriod = jinv?.opd ?? "";
                            b2bInv.DifferentialPercent = jinv?.diff_percent ?? 0;
                            b2bInv.LineNo = jitm?.num ?? 0;
                            // An item with no itm_det is never added to the collection, so it
                            // produces no row.
                            if (jitm.itm_det != null)
                            {
                                b2bInv.Rate = jitm.itm_det?.rt ?? 0;
                                b2bInv.TaxableValue = jitm.itm_det?.txval ?? 0;
                                b2bInv.IGSTAmt = jitm.itm_det?.iamt ?? 0;
                                b2bInv.CGSTAmt = jitm.itm_det?.camt ?? 0;
                                b2bInv.SGSTAmt = jitm.itm_det?.samt ?? 0;
                                b2bInv.InvCessAmt = jitm.itm_det?.csamt ?? 0;
                                b2bInvs.Add(b2bInv);
                            }
                            b2bInv.InvoiceSourceType = jinv?.srctyp ?? "";
                            b2bInv.IRN = jinv?.irn ?? "";
                            if (jinv.irngendate != DateTime.MinValue) { b2bInv.IrnGenDate = jinv.irngendate; }
                        }
                        // The count rises once per invoice. For example, one invoice with three
                        // items and one with a null item list give a count of 2 and 4 rows.
                        RecordCount++;
                    }
                }
            }
            gstr1.B2BInvs = b2bInvs;
            return RecordCount;
        }

    }
}
