/*
 * Builds the Gstr1AJson payload sections for amended small consumer sales, nil and exempt
 * supplies, exports and amended exports from a Gstr1 object's row lists. Each method skips rows
 * whose ctlUploadFlag is "U", groups the remaining rows into entries, copies amounts as doubles
 * with null read as 0, and sets PayLoadGeneratedFlag to 1 on every row it sends.
 * CurrentProcessRecords is passed by ref and raised by one per entry. Calling the methods in turn
 * with the same counter therefore shares one MaxPayloadRecords budget across sections. Whenever a
 * source list is non-empty, its method assigns a fresh list to the target section, so a second
 * call replaces the earlier section.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvviTo.Core
{
    public static partial class GSTR1ATools
    {

        /// <summary>
        /// Adds the amended small consumer sales rows not yet uploaded to the payload, one entry per
        /// set of rows sharing the key fields, charging one record per entry against
        /// MaxPayloadRecords. Returns how many entries were added.
        /// </summary>
        public static int AssignB2CSAtoJson(Gstr1 gstr1A, JsonModels.Gstr1AJson jGSTR1A, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int AssignedCount = 0;
            // The do/while(false) runs its body exactly once, so the break at the budget check
            // leaves only the foreach and control reaches the return.
            do
            {

                if (gstr1A.B2CSA?.Count > 0)
                {
                    // The section is created only when there are source rows, so with a null or
                    // empty list b2csa keeps whatever value it had.
                    jGSTR1A.b2csa = new List<JsonModels.Gstr1AJson.B2csa>();
                    // Holds every row already emitted as an item, so a later row with the same key
                    // fields is skipped instead of producing a duplicate entry.
                    var listedB2csa = new HashSet<Gstr1.B2CSAInv>();
                    foreach (var iB2csa in gstr1A.B2CSA)
                    {
                        // A row already listed as an item of an earlier entry starts no entry of its own.
                        if (iB2csa.ctlUploadFlag != "U" && !listedB2csa.Contains(iB2csa))
                        {
                            // Each entry costs one record however many items it carries. With
                            // CurrentProcessRecords at 99 and MaxPayloadRecords 100, one more
                            // entry fits and raises the counter to 100. The next check sees 101 >
                            // 100 and stops, leaving the counter at 100.
                            if (CurrentProcessRecords + (1) > MaxPayloadRecords)
                            {
                                break;
                            }
                            CurrentProcessRecords++;

                            var oB2csa = new JsonModels.Gstr1AJson.B2csa
                            {
                                chksum = iB2csa.CheckSum,
                                etin = iB2csa?.EcomCTIN?.ToString().Trim() ?? "",
                                omon = iB2csa?.OriginalMonth?.ToString().Trim() ?? "",
                                pos = iB2csa.POS,
                                sply_ty = iB2csa.SupplyType,
                                typ = iB2csa.EcomType,
                            };
                            // A flag outside ActionFlagAllowedList is not copied, so the entry's
                            // flag keeps the model's default.
                            if (ActionFlagAllowedList.Contains(iB2csa?.ActionFlag ?? ""))
                            {
                                oB2csa.flag = iB2csa?.ActionFlag ?? "";
                            }

                            // A null, zero or negative DifferentialPercent leaves diff_percent
                            // unset.
                            if (iB2csa?.DifferentialPercent > 0)
                            {
                                oB2csa.diff_percent = iB2csa?.DifferentialPercent ?? 0;
                            }
                            oB2csa.itms = new List<JsonModels.Gstr1AJson.B2csa.B2csaItm>();
                            // The filter matches all eight key fields plus the upload flag, so it
                            // always includes the current row and every entry has at least one
                            // item. Two rows that differ only in rate or amounts become two items
                            // under one entry.
                            foreach (var iB2csaItm in gstr1A.B2CSA.Where(x => x.POS == iB2csa.POS && x.CheckSum == iB2csa.CheckSum && x.EcomCTIN == iB2csa.EcomCTIN && x.ActionFlag == iB2csa.ActionFlag && x.OriginalMonth == iB2csa.OriginalMonth && x.SupplyType == iB2csa.SupplyType && x.EcomType == iB2csa.EcomType && x.DifferentialPercent == iB2csa.DifferentialPercent && x.ctlUploadFlag != "U"))
                            {
                                var oB2csaItm = new JsonModels.Gstr1AJson.B2csa.B2csaItm();

                                // Every row sent as an item is marked and listed, so it is not
                                // sent again under an entry of its own.
                                listedB2csa.Add(iB2csaItm);
                                iB2csaItm.PayLoadGeneratedFlag = 1;

                                // Each nullable amount becomes 0 when missing before the cast to
                                // double.
                                oB2csaItm.csamt = (double)(iB2csaItm?.InvCessAmt ?? 0);
                                oB2csaItm.iamt = (double)(iB2csaItm?.IGSTAmt ?? 0);
                                oB2csaItm.camt = (double)(iB2csaItm?.CGSTAmt ?? 0);
                                oB2csaItm.samt = (double)(iB2csaItm?.SGSTAmt ?? 0);
                                oB2csaItm.rt = (double)(iB2csaItm?.Rate ?? 0);
                                oB2csaItm.txval = (double)(iB2csaItm?.TaxableValue ?? 0);
                                oB2csa.itms.Add(oB2csaItm);

                            }



                            // The entry is appended only after its item list is complete, so a
                            // stop at the budget check never leaves a partly filled entry in the
                            // payload.
                            jGSTR1A.b2csa.Add(oB2csa);
                            AssignedCount++;
                        }
                    }

                }

            }
            while (false);
            return AssignedCount;
        }

        public static int AssignNiltoJson(Gstr1 gstr1A, JsonModels.Gstr1AJson jGSTR1A, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int AssignedCount = 0;
            do
            {
                // Nil supplies go into a single nil object holding one inv per row, not a list of
                // grouped entries.
                if (gstr1A.Nil?.Count > 0)
                {

                    jGSTR1A.nil = new JsonModels.Gstr1AJson.Nil();
                    jGSTR1A.nil.inv = new List<JsonModels.Gstr1AJson.Nil.Inv4>();
                    foreach (var iNil in gstr1A.Nil)
                    {
                        if (iNil.ctlUploadFlag != "U")
                        {
                            // One record is charged per nil row. When the budget runs out, the
                            // rows already added stay in the payload.
                            if (CurrentProcessRecords + (1) > MaxPayloadRecords)
                            {
                                break;
                            }
                            CurrentProcessRecords++;
                            // Only the first row added sets the section's chksum and flag, so
                            // values on later rows are not used. With an empty or null CheckSum on
                            // that row, chksum becomes "".
                            if (AssignedCount == 0)
                            {
                                jGSTR1A.nil.chksum = iNil?.CheckSum ?? "";
                                if (ActionFlagAllowedList.Contains(iNil?.ActionFlag ?? ""))
                                {
                                    jGSTR1A.nil.flag = iNil?.ActionFlag ?? "";
                                }
                            }

                            var oNil = new JsonModels.Gstr1AJson.Nil.Inv4
                            {
                                expt_amt = (double)(iNil?.ExemptedOutSuppAmount ?? 0),
                                ngsup_amt = (double)(iNil?.NonGstOutSuppAmount ?? 0),
                                nil_amt = (double)(iNil?.NilRatedOutSuppAmount ?? 0),
                                sply_ty = iNil?.SupplyType
                            };

                            // Marking happens only for rows that passed the budget check, so rows
                            // cut off by the limit stay unmarked for a later payload.
                            iNil.PayLoadGeneratedFlag = 1;
                            jGSTR1A.nil.inv.Add(oNil);
                            AssignedCount++;
                        }
                    }
                }

            } while (false);
            return AssignedCount;
        }

        public static int AssignExptoJson(Gstr1 gstr1A, JsonModels.Gstr1AJson jGSTR1A, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int AssignedCount = 0;

            // Export rows are flat, one per rate line. They are regrouped first by ExportType and
            // then by invoice header.
            if (gstr1A.Export?.Count > 0)
            {

                jGSTR1A.exp = new List<JsonModels.Gstr1AJson.Exp>();

                // Each distinct ExportType among rows not yet uploaded becomes one Exp group.
                foreach (var ExpType in gstr1A.Export.Where(x => x.ctlUploadFlag != "U").Select(x => x.ExportType).Distinct())
                {
                    var oExp = new JsonModels.Gstr1AJson.Exp
                    {
                        exp_typ = ExpType
                    };

                    oExp.inv = new List<JsonModels.Gstr1AJson.Exp.Inv3>();
                    // Projecting to an anonymous type gives value equality, so Distinct collapses
                    // rows sharing all seven header fields into one invoice. The invoices are
                    // ordered by date, number, value, shipping bill date and shipping bill number.
                    foreach (var iExpInv in gstr1A.Export.Where(x => x.ctlUploadFlag != "U" && x.ExportType == ExpType).Select(x => new { x.ActionFlag, x.InvoiceNo, x.InvoiceDate, x.InvoiceValue, x.ShippingBillNo, x.ShippingBillPortCode, x.ShippingBillDate }).Distinct().OrderBy(x => x.InvoiceDate).ThenBy(x => x.InvoiceNo).ThenBy(x => x.InvoiceValue).ThenBy(x => x.ShippingBillDate).ThenBy(x => x.ShippingBillNo))
                    {


                        // Before returning, a group that already holds invoices is added so that
                        // work is not lost. Any export types not yet reached are skipped for this
                        // payload.
                        if (CurrentProcessRecords + (1) > MaxPayloadRecords)
                        {
                            if (oExp.inv.Count > 0) jGSTR1A.exp.Add(oExp);
                            return AssignedCount;
                        }
                        CurrentProcessRecords++;

                        var oExpInv = new JsonModels.Gstr1AJson.Exp.Inv3();
                        if (ActionFlagAllowedList.Contains(iExpInv?.ActionFlag ?? ""))
                        {
                            oExpInv.flag = iExpInv?.ActionFlag ?? "";
                        }
                        // A null InvoiceDate leaves idt unset instead of failing on the cast.
                        if (iExpInv.InvoiceDate != null)
                        {
                            oExpInv.idt = (DateTime)iExpInv.InvoiceDate;
                        }

                        // Number fields are trimmed, and null becomes "".
                        oExpInv.inum = iExpInv?.InvoiceNo?.ToString().Trim() ?? "";
                        if (iExpInv.ShippingBillDate != null)
                        {
                            oExpInv.sbdt = (DateTime)iExpInv.ShippingBillDate;
                        }
                        oExpInv.sbnum = iExpInv?.ShippingBillNo?.ToString().Trim() ?? "";
                        oExpInv.sbpcode = iExpInv?.ShippingBillPortCode?.ToString().Trim() ?? "";
                        oExpInv.val = (double)(iExpInv?.InvoiceValue ?? 0);


                        oExpInv.itms = new List<JsonModels.Gstr1AJson.Exp.Inv3.Itm4>();
                        // Collects every row matching the invoice header, ordered by Rate. An
                        // invoice with rows at 0 and 18 percent yields one invoice record with two
                        // items, and only the invoice counts against the budget.
                        foreach (var iExpInvItm in gstr1A.Export.Where(x => x.ctlUploadFlag != "U" && x.InvoiceNo == iExpInv.InvoiceNo && x.InvoiceDate == iExpInv.InvoiceDate && x.ShippingBillNo == iExpInv.ShippingBillNo && x.ShippingBillDate == iExpInv.ShippingBillDate && x.ShippingBillPortCode == iExpInv.ShippingBillPortCode && x.InvoiceValue == iExpInv.InvoiceValue && x.ActionFlag == iExpInv.ActionFlag).OrderBy(x => x.Rate))
                        {

                            var oExpInvAmt = new JsonModels.Gstr1AJson.Exp.Inv3.Itm4();
                            oExpInvAmt.txval = (double)(iExpInvItm?.TaxableValue ?? 0);
                            oExpInvAmt.iamt = (double)(iExpInvItm?.IGSTAmt ?? 0);
                            oExpInvAmt.csamt = (double)(iExpInvItm?.InvCessAmt ?? 0);
                            oExpInvAmt.rt = (double)(iExpInvItm?.Rate ?? 0);
                            // Every row sent as an item is marked, whether or not it supplied the
                            // header.
                            iExpInvItm.PayLoadGeneratedFlag = 1;
                            oExpInv.itms.Add(oExpInvAmt);

                        }


                        oExp.inv.Add(oExpInv);

                    }
                    // The group is appended only after all its invoices fit within the budget. The
                    // early return above handles the case where the budget runs out partway
                    // through.
                    jGSTR1A.exp.Add(oExp);

                }
            }
            return AssignedCount;
        }

        public static int AssignExpatoJson(Gstr1 gstr1A, JsonModels.Gstr1AJson jGSTR1A, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int AssignedCount = 0;

            // This follows the same flow as the exports section, except the invoice header also
            // carries the original invoice number and date.
            if (gstr1A.ExportAmedment?.Count > 0)
            {

                jGSTR1A.expa = new List<JsonModels.Gstr1AJson.Expa>();

                foreach (var ExpaType in gstr1A.ExportAmedment.Where(x => x.ctlUploadFlag != "U").Select(x => x.ExportType).Distinct())
                {
                    var oExpa = new JsonModels.Gstr1AJson.Expa
                    {
                        exp_typ = ExpaType
                    };

                    oExpa.inv = new List<JsonModels.Gstr1AJson.Expa.ExpaInv>();
                    // The amended invoice key adds OriginalInvoiceNo and OriginalInvoiceDate, and
                    // ordering starts from the original invoice before the new one. Two amendments
                    // of the same original therefore sit next to each other.
                    foreach (var iExpaInv in gstr1A.ExportAmedment.Where(x => x.ctlUploadFlag != "U" && x.ExportType == ExpaType).Select(x => new { x.ActionFlag, x.InvoiceNo, x.InvoiceDate, x.OriginalInvoiceNo, x.OriginalInvoiceDate, x.InvoiceValue, x.ShippingBillNo, x.ShippingBillPortCode, x.ShippingBillDate }).Distinct().OrderBy(x => x.OriginalInvoiceNo).ThenBy(x => x.OriginalInvoiceDate).ThenBy(x => x.InvoiceDate).ThenBy(x => x.InvoiceNo).ThenBy(x => x.InvoiceValue).ThenBy(x => x.ShippingBillDate).ThenBy(x => x.ShippingBillNo))
                    {


                        // The budget rule is the same as for exports: the current partial group is
                        // kept and the remaining export types wait for another payload.
                        if (CurrentProcessRecords + (1) > MaxPayloadRecords)
                        {
                            if (oExpa.inv.Count > 0) jGSTR1A.expa.Add(oExpa);
                            return AssignedCount;
                        }
                        CurrentProcessRecords++;

                        var oExpaInv = new JsonModels.Gstr1AJson.Expa.ExpaInv();
                        if (ActionFlagAllowedList.Contains(iExpaInv?.ActionFlag ?? ""))
                        {
                            oExpaInv.flag = iExpaInv?.ActionFlag ?? "";
                        }
                        // Null original or new dates leave oidt or idt unset.
                        if (iExpaInv.OriginalInvoiceDate != null)
                        {
                            oExpaInv.oidt = (DateTime)iExpaInv.OriginalInvoiceDate;
                        }
                        oExpaInv.oinum = iExpaInv?.OriginalInvoiceNo?.ToString().Trim() ?? "";

                        if (iExpaInv.InvoiceDate != null)
                        {
                            oExpaInv.idt = (DateTime)iExpaInv.InvoiceDate;
                        }

                        oExpaInv.inum = iExpaInv?.InvoiceNo?.ToString().Trim() ?? "";


                        if (iExpaInv.ShippingBillDate != null)
                        {
                            oExpaInv.sbdt = (DateTime)iExpaInv.ShippingBillDate;
                        }
                        oExpaInv.sbnum = iExpaInv.ShippingBillNo?.ToString().Trim() ?? "";
                        oExpaInv.sbpcode = iExpaInv?.ShippingBillPortCode?.ToString().Trim() ?? "";
                        oExpaInv.val = (double)(iExpaInv?.InvoiceValue ?? 0);

                        oExpaInv.itms = new List<JsonModels.Gstr1AJson.Expa.ExpaInv.ExpaItm>();

                        // Item rows must match the original invoice fields too, so amendments
                        // sharing a new invoice number but pointing at different originals stay
                        // separate.
                        foreach (var iExpaInvItm in gstr1A.ExportAmedment.Where(x=>x.ctlUploadFlag !="U" && x.InvoiceNo==iExpaInv.InvoiceNo && x.InvoiceDate==iExpaInv.InvoiceDate && x.ShippingBillNo==iExpaInv.ShippingBillNo && x.ShippingBillDate==iExpaInv.ShippingBillDate && x.ShippingBillPortCode==iExpaInv.ShippingBillPortCode && x.InvoiceValue==iExpaInv.InvoiceValue && x.ActionFlag==iExpaInv.ActionFlag && x.OriginalInvoiceNo==iExpaInv.OriginalInvoiceNo && x.OriginalInvoiceDate==iExpaInv.OriginalInvoiceDate).OrderBy(x=>x.Rate))
                        {

                            var oExpaInvItm = new JsonModels.Gstr1AJson.Expa.ExpaInv.ExpaItm();
                            oExpaInvItm.txval = (double)(iExpaInvItm?.TaxableValue ?? 0);
                            oExpaInvItm.iamt = (double)(iExpaInvItm?.IGSTAmt ?? 0);
                            oExpaInvItm.csamt = (double)(iExpaInvItm?.InvCessAmt ?? 0);
                            oExpaInvItm.rt = (double)(iExpaInvItm?.Rate ?? 0);

                            // Marking each item row here keeps the same rows out of a later
                            // payload once their upload flag is updated.
                            iExpaInvItm.PayLoadGeneratedFlag = 1;
                            oExpaInv.itms.Add(oExpaInvItm);

                        }


                        oExpa.inv.Add(oExpaInv);

                    }

                    jGSTR1A.expa.Add(oExpa);

                }
            }
            return AssignedCount;
        }
    }
}
