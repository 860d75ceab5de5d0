/*
 * Turns pending e-commerce rows of a return object into the nested JSON payload object:
 * unregistered-to-registered invoices, unregistered-to-consumer rate lines, and B2B amendments.
 * Each method reads only rows whose ctlUploadFlag is not "U", builds JSON entries, and sets
 * PayLoadGeneratedFlag to 1 on each row it writes out. All three share the ref counter
 * CurrentProcessRecords and stop before it would pass MaxPayloadRecords, so a caller passing the
 * same counter to several of them caps the payload across sections. Each returns a local batch
 * number that starts at 0 and is never reassigned, so every shown path returns 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvviTo.JsonModels;
using EvviTo.Core;
using System.ComponentModel.DataAnnotations;

namespace EvviTo.Core
{
    public static partial class GSTR1ATools
    {

        /// <summary>
        /// Adds one urp2b entry per distinct RTIN, holding that RTIN's pending invoices and their
        /// items. One unit of CurrentProcessRecords is counted per invoice, not per item row.
        /// </summary>
        public static int AssignEcomURP2BtoJson(Gstr1 gstr1A, Gstr1AJson jGSTR1A, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int CurrentPayLoadGeneratedBatchNo = 0;
            //Ecommerce URP2B Details
            if ((gstr1A?.EcomUrpToBDetail?.Count ?? 0) > 0)
            {
                // Existing ecom and urp2b objects are reused, so entries already in jGSTR1A are
                // kept and new ones are appended.
                if (jGSTR1A.ecom == null)
                {
                    jGSTR1A.ecom = new Gstr1AJson.EcomDetail();
                }

                if (jGSTR1A.ecom.urp2b == null)
                {
                    jGSTR1A.ecom.urp2b = new List<Gstr1AJson.EcomDetail.EcomURP2B>();
                }

                // A null RTIN forms its own group; it is written as "" but still matches rows
                // whose RTIN is null in the queries below.
                foreach (var RTIN in gstr1A.EcomUrpToBDetail.Where(x => x.ctlUploadFlag != "U").Select(x => x.RTIN).Distinct())
                {
                    Gstr1AJson.EcomDetail.EcomURP2B jEcomURP2B = new Gstr1AJson.EcomDetail.EcomURP2B();
                    jEcomURP2B.rtin = RTIN ?? "";

                    jEcomURP2B.inv = new List<Gstr1AJson.EcomDetail.EcomURP2B.URP2BInvDetail>();

                    // Only rows not yet uploaded are read. Rows are grouped per invoice type, date
                    // and number, so each invoice becomes one entry built from its first row.
                    foreach (var Invoices in gstr1A.EcomUrpToBDetail.Where(x => x.RTIN == RTIN && x.ctlUploadFlag != "U").Select(
                    x => new
                    {
                        x.InvoiceType, x.InvoiceDate, x.InvNo, x.SupplierInvoiceVal, x.ctlUploadFlag, x.ActionFlag, x.Checksum, x.SupplyType, x.POS
                    }).GroupBy(x => new { x.InvoiceType, x.InvoiceDate, x.InvNo }).Select(g => g.First()).OrderBy(x => x.InvoiceType).ThenBy(x => x.InvoiceDate).ThenBy(x => x.InvNo))
                    {
                        // The limit is checked before counting. With MaxPayloadRecords 100 and the
                        // counter at 99, 100 > 100 is false and the invoice is written, leaving
                        // the counter at 100; the next invoice gives 101 > 100 and the method
                        // returns. A limit of 0 writes nothing.
                        if (CurrentProcessRecords + 1 > MaxPayloadRecords)
                        {
                            // The partly filled RTIN entry is kept only if it already has
                            // invoices. Rows not reached keep their PayLoadGeneratedFlag
                            // unchanged.
                            if ((jEcomURP2B?.inv?.Count ?? 0) > 0)
                            {
                                jGSTR1A.ecom.urp2b.Add(jEcomURP2B);
                            }
                            return CurrentPayLoadGeneratedBatchNo;
                        }
                        CurrentProcessRecords++;

                        Gstr1AJson.EcomDetail.EcomURP2B.URP2BInvDetail jSupplies = new Gstr1AJson.EcomDetail.EcomURP2B.URP2BInvDetail();
                        // Header values such as value, flag, POS and supply type come from the
                        // first row of the invoice group; other rows of the same invoice are not
                        // checked for them.
                        jSupplies.val = Invoices.SupplierInvoiceVal ?? 0;
                        // A null flag is looked up as "". If the flag is not in
                        // ActionFlagAllowedList, flag is not assigned and keeps whatever the new
                        // object holds, so the "N" default below applies only when "" is in that
                        // list.
                        if (ActionFlagAllowedList.Contains(Invoices?.ActionFlag ?? ""))
                        {
                            if (string.IsNullOrEmpty(Invoices.ActionFlag)) ///If Action flag is blank or Null then by default its sent as N for new record.
                            {
                                jSupplies.flag = "N";
                            }
                            else
                            {
                                jSupplies.flag = Invoices?.ActionFlag ?? "";
                            }
                        }
                        jSupplies.pos = Invoices.POS;

                        // With a null invoice date, idt keeps the new object's value; such rows
                        // still group and match together because null equals null.
                        if (Invoices.InvoiceDate != null)
                        {
                            jSupplies.idt = Invoices.InvoiceDate.Value;
                        }
                        jSupplies.inum = Invoices?.InvNo?.ToString().Trim() ?? "";
                        jSupplies.sply_ty = Invoices?.SupplyType?.ToString().Trim() ?? "";
                        jSupplies.inv_typ = Invoices?.InvoiceType?.ToString().Trim() ?? "";

                        jSupplies.itms = new List<Gstr1AJson.EcomDetail.EcomURP2B.URP2BInvDetail.InvItems>();
                        int ItemCounter = 1;
                        // Items are matched on RTIN, invoice number, type and date, leaving out
                        // rows already marked "U", so the invoice entry gets its pending items.
                        foreach (Gstr1.DBEcomUrpToBDetail Item1 in gstr1A.EcomUrpToBDetail.Where(x => x.ctlUploadFlag != "U" && x.RTIN == RTIN && x.InvNo == Invoices.InvNo && x.InvoiceType == Invoices.InvoiceType && x.InvoiceDate == Invoices.InvoiceDate)
                            .OrderBy(x => x.SrNo))
                        {
                            Gstr1AJson.EcomDetail.EcomURP2B.URP2BInvDetail.InvItems invItem1 = new Gstr1AJson.EcomDetail.EcomURP2B.URP2BInvDetail.InvItems();
                            // An item number of 0 or null is replaced by the item's position in
                            // this invoice. For example, SrNo values 0 and 5, ordered by SrNo,
                            // give num 1 and then num 5.
                            if ((Item1?.SrNo ?? 0) == 0)
                            {
                                invItem1.num = ItemCounter;
                            }
                            else
                            {
                                invItem1.num = Item1?.SrNo ?? ItemCounter;
                            }

                            // The flag is set on each row placed in the payload, including every
                            // row of an invoice, since items are the same rows the invoice header
                            // was grouped from.
                            Item1.PayLoadGeneratedFlag = 1;
                            invItem1.itm_det = new Gstr1AJson.EcomDetail.EcomURP2B.URP2BInvDetail.InvItems.ItemDetail();
                            Gstr1AJson.EcomDetail.EcomURP2B.URP2BInvDetail.InvItems.ItemDetail jitmDet1 = new Gstr1AJson.EcomDetail.EcomURP2B.URP2BInvDetail.InvItems.ItemDetail();
                            jitmDet1.rt = Item1?.Rate ?? 0;
                            jitmDet1.txval = Item1?.TaxableValue ?? 0;
                            jitmDet1.iamt = Item1?.IGSTAmt ?? 0;
                            jitmDet1.camt = Item1?.CGSTAmt ?? 0;
                            jitmDet1.samt = Item1?.SGSTAmt ?? 0;
                            jitmDet1.csamt = Item1?.InvCessAmt ?? 0;
                            invItem1.itm_det = jitmDet1;

                            jSupplies.itms.Add(invItem1);
                            ItemCounter++;
                        }

                        jEcomURP2B.inv.Add(jSupplies);
                    }
                    // Reached only when every invoice of this RTIN fit under the limit.
                    jGSTR1A.ecom.urp2b.Add(jEcomURP2B);
                }
            }

            return CurrentPayLoadGeneratedBatchNo;
        }

        /// <summary>
        /// Writes each pending unregistered-to-consumer row as its own urp2c entry, without
        /// grouping, ordered by POS and then rate. Each row counts one unit of
        /// CurrentProcessRecords.
        /// </summary>
        public static int AssignEcomURP2CtoJson(Gstr1 gstr1A, Gstr1AJson jGSTR1A, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int PayLoadGeneratedBatchNo = 0;

            //Ecommerce URP2C Details
            if (gstr1A.EcomUrpToCDetail != null && (gstr1A?.EcomUrpToCDetail?.Count ?? 0) > 0)
            {
                if (jGSTR1A.ecom == null)
                {
                    jGSTR1A.ecom = new Gstr1AJson.EcomDetail();
                }

                // A new urp2c list is assigned here, replacing any urp2c entries jGSTR1A already
                // held, while an existing ecom object is reused.
                jGSTR1A.ecom.urp2c = new List<Gstr1AJson.EcomDetail.EcomURP2C>();

                List<Gstr1.DBEcomUrpToCDetail> EcomUrp2cDetailLists = gstr1A.EcomUrpToCDetail?.Where(x => x.ctlUploadFlag != "U").OrderBy(x=> x.POS).ThenBy(x=> x.Rate).ToList();
                foreach (Gstr1.DBEcomUrpToCDetail Details in EcomUrp2cDetailLists)
                {
                    // The same limit rule as above applies per row. Returning here keeps the
                    // entries already added and leaves the remaining rows unflagged.
                    if (CurrentProcessRecords + 1 > MaxPayloadRecords)
                    {
                        return PayLoadGeneratedBatchNo;
                    }

                    Gstr1AJson.EcomDetail.EcomURP2C jEcomURP2C = new Gstr1AJson.EcomDetail.EcomURP2C();
                    jEcomURP2C.csamt = Details?.InvCessAmt ?? 0;
                    jEcomURP2C.samt = Details?.SGSTAmt ?? 0;
                    jEcomURP2C.rt = Details?.Rate ?? 0;

                    // Unlike the invoice sections, the flag is not checked against
                    // ActionFlagAllowedList here: any non-empty flag is copied as is, and a null
                    // or empty one becomes "N".
                    if (string.IsNullOrEmpty(Details.ActionFlag)) ///If Action flag is blank or Null then by default its sent as N for new record.
                    {
                        jEcomURP2C.flag = "N";
                    }
                    else
                    {
                        jEcomURP2C.flag = Details?.ActionFlag ?? "";
                    }

                    // A null POS or supply type is written as "", while null amounts and rate
                    // become 0.
                    jEcomURP2C.pos = Details.POS ?? "";

                    jEcomURP2C.txval = Details?.TaxableValue ?? 0;
                    jEcomURP2C.camt = Details?.CGSTAmt ?? 0;
                    jEcomURP2C.iamt = Details?.IGSTAmt ?? 0;
                    jEcomURP2C.sply_ty = Details.SupplyType ?? "";
                    jGSTR1A.ecom.urp2c.Add(jEcomURP2C);
                    // The row is flagged and counted only after its entry has been added.
                    Details.PayLoadGeneratedFlag = 1;
                    CurrentProcessRecords++;
                }
            }
            return PayLoadGeneratedBatchNo;
        }

        /// <summary>
        /// Adds one b2ba amendment entry per distinct RTIN and STIN pair, with that pair's pending
        /// amended invoices and their items. One unit of CurrentProcessRecords is counted per
        /// invoice.
        /// </summary>
        public static int AssignEcomaB2BatoJson(Gstr1 gstr1A, Gstr1AJson jGSTR1A, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int CurrentPayLoadGeneratedBatchNo = 0;

            //Ecommerce B2BA Details
            if ((gstr1A?.EcomB2baDetail?.Count ?? 0) > 0)
            {
                if (jGSTR1A.ecoma == null)
                {
                    jGSTR1A.ecoma = new Gstr1AJson.EcomaDetail();
                }

                if (jGSTR1A.ecoma.b2ba == null)
                {
                    jGSTR1A.ecoma.b2ba = new List<Gstr1AJson.EcomaDetail.EcomB2ba>();
                }

                // Distinct on the anonymous type compares RTIN and STIN by value, so each pair
                // yields one entry, with a null in either field written as "".
                foreach (var B2bTin in gstr1A.EcomB2baDetail.Where(x => x.ctlUploadFlag != "U").Select(x => new { x.RTIN, x.STIN }).Distinct())
                {
                    Gstr1AJson.EcomaDetail.EcomB2ba jEcomB2ba = new Gstr1AJson.EcomaDetail.EcomB2ba();
                    jEcomB2ba.rtin = B2bTin?.RTIN ?? "";
                    jEcomB2ba.stin = B2bTin?.STIN ?? "";

                    jEcomB2ba.inv = new List<Gstr1AJson.EcomaDetail.EcomB2ba.Inv>();

                    // The original invoice number and date take part in the grouping, so amendments of
                    // different original invoices with the same new number stay separate entries.
                    foreach (var Invoices in gstr1A.EcomB2baDetail.Where(x => x.RTIN == B2bTin.RTIN && x.STIN == B2bTin.STIN && x.ctlUploadFlag != "U").Select(
                    x => new
                    {
                        x.InvoiceType, x.InvoiceDate, x.InvNo, x.SupplierInvoiceVal, x.ctlUploadFlag, x.ActionFlag, x.Checksum, x.SupplyType, x.POS,
                        x.OriginalInvNo,x.OriginalInvoiceDate
                    }).GroupBy(x => new { x.InvoiceType, x.InvoiceDate, x.InvNo, x.OriginalInvNo, x.OriginalInvoiceDate }).Select(g => g.First()).OrderBy(x=> x.InvoiceType).ThenBy(x=> x.InvoiceDate).ThenBy(x=> x.InvNo))
                    {

                        // Same limit rule as the URP2B method: a partly filled pair entry is kept
                        // only if it already has invoices.
                        if (CurrentProcessRecords + 1 > MaxPayloadRecords)
                        {
                            {
                                if ((jEcomB2ba?.inv?.Count ?? 0) > 0)
                                {
                                    jGSTR1A.ecoma.b2ba.Add(jEcomB2ba);
                                }
                                return CurrentPayLoadGeneratedBatchNo;
                            }
                        }
                        CurrentProcessRecords++;

                        Gstr1AJson.EcomaDetail.EcomB2ba.Inv jSupplies = new Gstr1AJson.EcomaDetail.EcomB2ba.Inv();
                        jSupplies.val = Invoices.SupplierInvoiceVal ?? 0;
                        jSupplies.inv_typ = Invoices?.InvoiceType?.ToString().Trim() ?? "";
                        // As in URP2B, a flag not found in ActionFlagAllowedList leaves flag
                        // unassigned, and "N" is used only when the looked-up value is "".
                        if (ActionFlagAllowedList.Contains(Invoices?.ActionFlag ?? ""))
                        {
                        if (string.IsNullOrEmpty(Invoices.ActionFlag)) ///If Action flag is blank or Null then by default its sent as N for new record.
                        {
                            jSupplies.flag = "N";
                        }
                        else
                        {
                            jSupplies.flag = Invoices?.ActionFlag ?? "";
                        }
                    }
                        jSupplies.pos = Invoices.POS;

                        if (Invoices.InvoiceDate != null)
                        {
                            jSupplies.idt = Invoices.InvoiceDate.Value;
                        }
                        jSupplies.inum = Invoices?.InvNo?.ToString().Trim() ?? "";
                        jSupplies.oinum = Invoices?.OriginalInvNo?.ToString().Trim() ?? "";
                        // With a null original date, oidt keeps the new object's value; the
                        // original number becomes "" when null.
                        if (Invoices.OriginalInvoiceDate != null)
                        {
                            jSupplies.oidt = Invoices.OriginalInvoiceDate.Value;
                        }
                        jSupplies.sply_ty = Invoices?.SupplyType?.ToString().Trim() ?? "";
                      
                        jSupplies.itms = new List<Gstr1AJson.EcomaDetail.EcomB2ba.Inv.Itm>();
                        int ItemCounter = 1;
                        // Items are matched on RTIN, STIN, invoice number, type and date only. The
                        // original invoice number and date are not part of this match, so two
                        // groups that differ only in those fields receive the same item rows.
                        foreach (Gstr1.DBEcomB2baDetail Item1 in gstr1A.EcomB2baDetail.Where(x => x.ctlUploadFlag != "U" && x.RTIN == B2bTin.RTIN && x.STIN == B2bTin.STIN && x.InvNo == Invoices.InvNo && x.InvoiceType == Invoices.InvoiceType && x.InvoiceDate == Invoices.InvoiceDate)
                            .OrderBy(x => x.SrNo))
                        {
                            Gstr1AJson.EcomaDetail.EcomB2ba.Inv.Itm jItms1 = new Gstr1AJson.EcomaDetail.EcomB2ba.Inv.Itm();
                            // The same numbering rule applies: an item with SrNo 0 or null takes
                            // its position in this invoice, starting at 1.
                            if ((Item1?.SrNo ?? 0) == 0)
                            {
                                jItms1.num = ItemCounter;
                            }
                            else
                            {
                                jItms1.num = Item1?.SrNo ?? ItemCounter;
                            }

                            Item1.PayLoadGeneratedFlag = 1;
                            jItms1.itm_det = new Gstr1AJson.EcomaDetail.EcomB2ba.Inv.Itm.ItmDet();
                            Gstr1AJson.EcomaDetail.EcomB2ba.Inv.Itm.ItmDet jitmDet1 = new Gstr1AJson.EcomaDetail.EcomB2ba.Inv.Itm.ItmDet();
                            jitmDet1.rt = Item1?.Rate ?? 0;
                            jitmDet1.txval = Item1?.TaxableValue ?? 0;
                            jitmDet1.iamt = Item1?.IGSTAmt ?? 0;
                            jitmDet1.camt = Item1?.CGSTAmt ?? 0;
                            jitmDet1.samt = Item1?.SGSTAmt ?? 0;
                            jitmDet1.csamt = Item1?.InvCessAmt ?? 0;
                            jItms1.itm_det = jitmDet1;

                            jSupplies.itms.Add(jItms1);
                            ItemCounter++;
                        }

                        jEcomB2ba.inv.Add(jSupplies);
                    }
                    // Reached only when every invoice of this pair fit under the limit, so the
                    // full pair entry is appended.
                    jGSTR1A.ecoma.b2ba.Add(jEcomB2ba);
                }
            }
            return CurrentPayLoadGeneratedBatchNo;
        }



    }
}
