/*
 * Copies the nil, export, export-amendment and tax-liability sections of a Gstr1 model into the
 * matching parts of a Gstr1Json payload. All four methods skip rows whose ctlUploadFlag is "U" and
 * set PayLoadGeneratedFlag to 1 on each source row they copy. They take CurrentProcessRecords by
 * ref and stop before it would pass MaxPayloadRecords, so one counter passed through several calls
 * caps the records across all sections together. What counts as one record differs: a nil row, an
 * export invoice header, or a tax-liability group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    public static partial class  GSTR1Tools
    {
        /// <summary>
        /// Turns each row that is not "U" into one inv entry and returns how many entries this call
        /// added. When the cap is reached it returns early with the count so far.
        /// </summary>
        public static int AssignNiltoJson(Gstr1 gstr1, Gstr1Json jGSTR1, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {

            int p = 0;
            // Reads gstr1.Nil directly, so gstr1 itself must be non-null, while a null or empty
            // list leaves jGSTR1.nil untouched. If every row is "U", nil is still created, with an
            // empty inv list.
            if (gstr1.Nil?.Count > 0)
            {
                jGSTR1.nil = new Gstr1Json.Nil();
                jGSTR1.nil.inv = new List<Gstr1Json.Nil.Inv4>();
                foreach (var item in gstr1.Nil)
                {
                    if (item.ctlUploadFlag != "U")
                    {
                        // The check runs before the increment, so the counter never passes the
                        // cap. With 499 processed and a cap of 500, 500 > 500 is false and the row
                        // is taken. The next row tests 501 > 500 and returns.
                        if (CurrentProcessRecords + 1 > MaxPayloadRecords)
                        {
                            return p;
                        }
                        CurrentProcessRecords += 1;
                        // Only the first copied row supplies the section checksum and flag.
                        // CheckSum and ActionFlag on later rows are not read.
                        if (p == 0)
                        {
                            // A null CheckSum becomes an empty string.
                            jGSTR1.nil.chksum = item?.CheckSum ?? "";
                            // The flag is copied only when it appears in ActionFlagAllowedList.
                            // Otherwise it stays unset.
                            if (ActionFlagAllowedList.Contains(item?.ActionFlag ?? ""))
                            {
                                jGSTR1.nil.flag = item?.ActionFlag ?? "";
                            }
                        }
                        // Each null amount becomes 0, while SupplyType is copied as it is and may
                        // be null.
                        var Item = new Gstr1Json.Nil.Inv4
                        {
                            expt_amt = item?.ExemptedOutSuppAmount ?? 0,
                            ngsup_amt = item?.NonGstOutSuppAmount ?? 0,
                            nil_amt = item?.NilRatedOutSuppAmount ?? 0,
                            sply_ty = item?.SupplyType,

                        };
                        // Rows the loop never reaches, because it returned at the cap, keep their
                        // PayLoadGeneratedFlag unchanged.
                        item.PayLoadGeneratedFlag = 1;
                        jGSTR1.nil.inv.Add(Item);
                        p += 1;
                    }
                }
            }

            return p;
        }


        /// <summary>
        /// Groups the rows that are not "U" by export type, then by distinct invoice header, and
        /// puts each matching row's rate line under that invoice. Each header counts as one record
        /// against the cap, however many items it holds.
        /// </summary>
        public static int AssignExptoJson(Gstr1 gstr1, Gstr1Json jGSTR1, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {

            int p = 0;
            if (gstr1.Export?.Count > 0)
            {
                // The list is replaced on each call, so any exp groups from before are dropped.
                jGSTR1.exp = new List<Gstr1Json.Exp>();

                // Distinct export types of the rows not yet uploaded
                var exportTypes = gstr1.Export.Where(x => x.ctlUploadFlag != "U").Select(y => y.ExportType).Distinct();

                foreach (var exptype in exportTypes)
                {
                    var objExp = new Gstr1Json.Exp { exp_typ = exptype };
                    objExp.inv = new List<Gstr1Json.Exp.Inv3>();

                    // Process each distinct invoice
                    foreach (var expinv in
                        gstr1.Export
                            .Where(x => x.ctlUploadFlag != "U" && x.ExportType == exptype)
                            .Select(f => new
                            {
                                ActionFlag = f.ActionFlag,
                                InvoiceNo = f.InvoiceNo,
                                InvoiceDate = f.InvoiceDate,
                                InvoiceValue = f.InvoiceValue,
                                ShippingBillPortCode = f.ShippingBillPortCode,
                                ShippingBillNo = f.ShippingBillNo,
                                ShippingBillDate = f.ShippingBillDate
                            })
                            .Distinct()
                            .OrderBy(s => s.InvoiceDate)
                            .ThenBy(s => s.InvoiceNo)
                            .ThenBy(s => s.InvoiceValue)
                            .ThenBy(s => s.ShippingBillDate)
                            .ThenBy(s => s.ShippingBillNo))
                    {
                        // At the cap, the group being built is added only if it already holds an
                        // invoice, so no empty export type is sent. Groups that were finished
                        // earlier are already in jGSTR1.exp.
                        if (CurrentProcessRecords + 1 > MaxPayloadRecords)
                        {
                            if (objExp.inv.Count > 0) jGSTR1.exp.Add(objExp);
                            return p;
                        }

                        CurrentProcessRecords += 1;

                        var expinv1 = new Gstr1Json.Exp.Inv3();

                        // Set action flag if applicable
                        if (ActionFlagAllowedList.Contains(expinv?.ActionFlag ?? ""))
                        {
                            // The flag is copied only when it is in ActionFlagAllowedList.
                            expinv1.flag = expinv?.ActionFlag ?? "";
                        }

                        // Set dates and other fields
                        if (expinv.InvoiceDate != null)
                            expinv1.idt = (DateTime)expinv.InvoiceDate;

                        // A null invoice number becomes an empty string, and Trim removes spaces
                        // around a number that is present.
                        expinv1.inum = expinv?.InvoiceNo?.ToString().Trim() ?? "";

                        if (expinv.ShippingBillDate != null)
                            expinv1.sbdt = (DateTime)expinv.ShippingBillDate;

                        expinv1.sbnum = expinv?.ShippingBillNo?.ToString().Trim() ?? "";
                        expinv1.sbpcode = expinv?.ShippingBillPortCode?.ToString().Trim() ?? "";
                        // A null invoice value is sent as 0.
                        expinv1.val = expinv?.InvoiceValue ?? 0;

                        // Add items
                        expinv1.itms = new List<Gstr1Json.Exp.Inv3.Itm4>();

                        // Items come from every row that is not "U" and shares this header's
                        // invoice number, invoice date, shipping bill number, bill date and port
                        // code. They are ordered by rate, so rates 18, 0 and 12 come out as 0, 12
                        // and 18.
                        foreach (var item in gstr1.Export
                            .Where(x => x.ctlUploadFlag != "U"
                                     && x.InvoiceNo == expinv?.InvoiceNo
                                     && x.InvoiceDate == expinv.InvoiceDate
                                     && x.ShippingBillNo == expinv.ShippingBillNo
                                     && x.ShippingBillDate == expinv.ShippingBillDate
                                     && x.ShippingBillPortCode == expinv.ShippingBillPortCode)
                            .OrderBy(x => x.Rate))
                        {
                            var item1 = new Gstr1Json.Exp.Inv3.Itm4
                            {
                                txval = item?.TaxableValue ?? 0,
                                iamt = item?.IGSTAmt ?? 0,
                                csamt = item?.InvCessAmt ?? 0,
                                rt = item?.Rate ?? 0
                            };

                            item.PayLoadGeneratedFlag = 1;
                            expinv1.itms.Add(item1);
                        }

                        // The invoice is added only after all of its items are attached.
                        objExp.inv.Add(expinv1);
                    }

                    jGSTR1.exp.Add(objExp);
                }
            }
            return p;
        }



        /// <summary>
        /// Builds the export amendment payload in the same way as the export method, adding the
        /// original invoice number and date to each invoice. Headers are sorted by original invoice
        /// number first, then by original date, invoice date, number, value, bill date and bill
        /// number.
        /// </summary>
        public static int AssignExpatoJson(Gstr1 gstr1, Gstr1Json jGSTR1, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {

            int p = 0;
            if (gstr1.ExportAmedment?.Count > 0)
            {
                jGSTR1.expa = new List<Gstr1Json.Expa>();
                foreach (var exptype in gstr1.ExportAmedment.Where(x => x.ctlUploadFlag != "U").Select(y => y.ExportType).Distinct())
                {
                    var objExp = new Gstr1Json.Expa
                    {
                        exp_typ = exptype
                    };
                    objExp.inv = new List<Gstr1Json.Expa.ExpaInv>();
                    foreach (var expainv in gstr1.ExportAmedment.Where(x => x.ctlUploadFlag != "U" && x.ExportType == exptype)
                                                        .Select(f => new
                                                        {
                                                            ActionFlag = f.ActionFlag,
                                                            OriginalInvoiceNo = f.OriginalInvoiceNo,
                                                            OriginalInvoiceDate = f.OriginalInvoiceDate,
                                                            InvoiceNo = f.InvoiceNo,
                                                            InvoiceDate = f.InvoiceDate,
                                                            InvoiceValue = f.InvoiceValue,
                                                            ShippingBillPortCode = f.ShippingBillPortCode,
                                                            ShippingBillNo = f.ShippingBillNo,
                                                            ShippingBillDate = f.ShippingBillDate

                                                        }).Distinct().OrderBy(s => s.OriginalInvoiceNo).ThenBy(s => s.OriginalInvoiceDate).ThenBy(s => s.InvoiceDate).ThenBy(s => s.InvoiceNo).ThenBy(s => s.InvoiceValue).ThenBy(s => s.ShippingBillDate).ThenBy(s => s.ShippingBillNo))


                    {
                        // At the cap, a partly built group is kept only if it has at least one
                        // invoice, as in the export method.
                        if (CurrentProcessRecords + 1 > MaxPayloadRecords)
                        {
                            if (objExp.inv.Count > 0) jGSTR1.expa.Add(objExp);
                            return p;
                        }
                        CurrentProcessRecords += 1;
                        var expainv1 = new Gstr1Json.Expa.ExpaInv();

                        if (ActionFlagAllowedList.Contains(expainv?.ActionFlag ?? ""))
                        {
                            expainv1.flag = expainv?.ActionFlag ?? "";
                        }
                        // A null original date leaves oidt unset. The original number falls back
                        // to an empty string.
                        if (expainv.OriginalInvoiceDate != null) expainv1.oidt = (DateTime)expainv.OriginalInvoiceDate;
                        expainv1.oinum = expainv?.OriginalInvoiceNo?.ToString().Trim() ?? "";
                        if (expainv.InvoiceDate != null) expainv1.idt = (DateTime)expainv.InvoiceDate;
                        expainv1.inum = expainv?.InvoiceNo?.ToString().Trim() ?? "";
                        if (expainv.ShippingBillDate != null) expainv1.sbdt = (DateTime)expainv.ShippingBillDate;
                        expainv1.sbnum = expainv.ShippingBillNo?.ToString().Trim() ?? "";
                        expainv1.sbpcode = expainv?.ShippingBillPortCode?.ToString().Trim() ?? "";
                        expainv1.val = expainv?.InvoiceValue ?? 0;
                        expainv1.itms = new List<Gstr1Json.Expa.ExpaInv.ExpaItm>();
                        // Items must also match the export type and the original invoice number
                        // and date, so rows under a different original invoice do not mix into
                        // this header.
                        foreach (var item in gstr1.ExportAmedment.Where(x => x.ctlUploadFlag != "U" && x.ExportType == exptype
                                                && x.InvoiceNo == expainv?.InvoiceNo && x.InvoiceDate == expainv.InvoiceDate
                                                && x.ShippingBillNo == expainv.ShippingBillNo && x.ShippingBillDate == expainv.ShippingBillDate
                                                && x.ShippingBillPortCode == expainv.ShippingBillPortCode
                                                && x.OriginalInvoiceNo == expainv.OriginalInvoiceNo && x.OriginalInvoiceDate == expainv.OriginalInvoiceDate)
                                                .OrderBy(x => x.Rate))
                        {
                            var item1 = new Gstr1Json.Expa.ExpaInv.ExpaItm
                            {
                                txval = item?.TaxableValue ?? 0,
                                iamt = item?.IGSTAmt ?? 0,
                                csamt = item?.InvCessAmt ?? 0,
                                rt = item?.Rate ?? 0
                            };
                            item.PayLoadGeneratedFlag = 1;
                            expainv1.itms.Add(item1);
                        }
                        objExp.inv.Add(expainv1);
                    }
                    jGSTR1.expa.Add(objExp);
                }
            }
            return p;
        }



        /// <summary>
        /// Groups the tax-liability rows that are not "U" by action flag, place of supply, supply
        /// type and differential percent. Each group becomes one at entry, counts as one record
        /// against the cap, and adds one to the returned count.
        /// </summary>
        public static int AssignATtoJson(Gstr1 gstr1, Gstr1Json jGSTR1, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {

            int p = 0;
            int p2 = 0;
            if (gstr1.TaxLiabilities?.Count > 0)
            {
                // The at list is replaced on each call, so entries from any earlier call are
                // dropped.
                jGSTR1.at = new List<Gstr1Json.At>();
                foreach (var AtInv in gstr1.TaxLiabilities.Where(x => x.ctlUploadFlag != "U").Select(x => new
                {
                    ActionFlag = x.ActionFlag,
                    POS = x.POS,
                    SupplyType = x.SupplyType,
                    DifferentialPercent = x.DifferentialPercent,

                }).Distinct())
                {
                    p2 = 0;
                    // The cap is checked before the group is built, so stopping never leaves a
                    // half-filled entry in jGSTR1.at.
                    if (CurrentProcessRecords + 1 > MaxPayloadRecords)
                    {
                        return p;
                    }
                    CurrentProcessRecords += 1;
                    var invAt = new Gstr1Json.At();
                    if (ActionFlagAllowedList.Contains(AtInv?.ActionFlag ?? ""))
                    {
                        invAt.flag = AtInv?.ActionFlag ?? "";
                    }

                    // A null place of supply or supply type is sent as an empty string, and a null
                    // differential percent is sent as 0.
                    invAt.pos = AtInv?.POS ?? "";
                    invAt.sply_ty = AtInv?.SupplyType ?? "";
                    invAt.diff_percent = AtInv?.DifferentialPercent ?? 0;
                    invAt.itms = new List<Gstr1Json.At.Itm6>();
                    // Items match their group on all four key fields, including ActionFlag. Two
                    // rows that differ only in flag therefore land in separate entries, and each
                    // entry's items are sorted by rate.
                    foreach (var Item in gstr1.TaxLiabilities.Where(x => x.ctlUploadFlag != "U"
                                              && x.ActionFlag == AtInv.ActionFlag && x.POS == AtInv.POS && x.SupplyType == AtInv.SupplyType && x.DifferentialPercent == AtInv.DifferentialPercent).OrderBy(x => x.Rate))
                    {
                        var invAt4 = new Gstr1Json.At.Itm6
                        {
                            ad_amt = Item?.AdvanceReceivedAmt ?? 0,
                            camt = Item?.CGSTAmt ?? 0,
                            csamt = Item?.InvCessAmt ?? 0,
                            iamt = Item?.IGSTAmt ?? 0,
                            rt = Item?.Rate ?? 0,
                            samt = Item?.SGSTAmt ?? 0
                        };
                        // The source row is marked only once its item has been built for this
                        // entry.
                        Item.PayLoadGeneratedFlag = 1;
                        invAt.itms.Add(invAt4);
                        p2 = p2 + 1;
                    }

                    // Groups are added in the order Distinct first meets them, without any
                    // sorting.
                    jGSTR1.at.Add(invAt);
                    p = p + 1;
                }
            }
            return p;
        }
    }
}
