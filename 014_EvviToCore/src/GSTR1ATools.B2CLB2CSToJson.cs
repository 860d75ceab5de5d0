/*
 * Converts the B2CL, B2CLA and B2CS rows of a Gstr1 object into the matching lists of a Gstr1AJson
 * payload. The B2CL and B2CLA methods group rows by place of supply and then by invoice header,
 * and turn each row into one numbered item. B2CS rows map one to one. All three methods share one
 * running record counter, passed by ref, and stop once it would pass MaxPayloadRecords, so calling
 * them in turn fills one payload up to a common cap. Rows whose ctlUploadFlag is "U" are skipped,
 * and each row that is written gets PayLoadGeneratedFlag set to 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvviTo.Core
{
    public static partial class GSTR1ATools
    {

        #region ob
        /// <summary>
        /// Builds jGSTR1A.b2cl. The limit counts invoices, not item rows, so an invoice with many
        /// items uses up one unit of CurrentProcessRecords.
        /// </summary>
        public static int AssignB2CLtoJson(Gstr1 gstr1A, EvviTo.JsonModels.Gstr1AJson jGSTR1A, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int TotalRecordsProcessedForPayLoad = 0;
            int Invserial = 0;

            // The null-conditional makes a null or empty B2CLInvs skip everything, leaving b2cl
            // untouched. If the list has any rows, b2cl is replaced by a new list, even when every
            // row is flagged "U".
            if (gstr1A.B2CLInvs?.Count > 0)
            {
                jGSTR1A.b2cl = new List<JsonModels.Gstr1AJson.B2cl>();
                // Distinct keeps places of supply in the order they first appear among the rows
                // that are not skipped.
                foreach (string b2CLpos in gstr1A.B2CLInvs.Where(x => x.ctlUploadFlag != "U").Select(x => x.POS).Distinct())
                {
                    JsonModels.Gstr1AJson.B2cl B2CLInvories = new JsonModels.Gstr1AJson.B2cl();
                    B2CLInvories.pos = b2CLpos;
                    B2CLInvories.inv = new List<JsonModels.Gstr1AJson.B2cl.Inv2>();
                    // Invoices are rebuilt from item rows by grouping on number, date, value and
                    // e-commerce id; the first row of each group supplies the other header
                    // fields, such as ActionFlag and DifferentialPercent.
                    foreach (var b2ClInv in gstr1A.B2CLInvs.Where(x => x.ctlUploadFlag != "U" && x.POS == b2CLpos).GroupBy(x => new { x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.EcomCTIN }).Select(g => g.First()).OrderBy(x => x.InvoiceNum).ThenBy(x => x.InvoiceDate).ThenBy(x => x.InvoiceValue).ThenBy(x => x.EcomCTIN))
                    {
                        // With CurrentProcessRecords at 99 and MaxPayloadRecords at 100, this
                        // invoice is allowed and the counter becomes 100. The next invoice tests
                        // 101 > 100 and returns, so no later place-of-supply group is visited.
                        if (CurrentProcessRecords + 1 > MaxPayloadRecords)
                        {
                            // On hitting the limit, the current place-of-supply group is still
                            // attached with the invoices gathered so far; a group with no invoices
                            // yet is left out. Items already flagged stay flagged, and items
                            // of invoices not reached stay unflagged.
                            if (B2CLInvories.inv.Count > 0) jGSTR1A.b2cl.Add(B2CLInvories);
                            return TotalRecordsProcessedForPayLoad;
                        }
                        CurrentProcessRecords++;

                        JsonModels.Gstr1AJson.B2cl.Inv2 inv = new JsonModels.Gstr1AJson.B2cl.Inv2();
                        // A null e-commerce id becomes an empty string rather than being left
                        // null.
                        inv.etin = b2ClInv?.EcomCTIN?.ToString().Trim() ?? "";

                        // A flag not in ActionFlagAllowedList, including a null one, is not
                        // copied, so inv.flag keeps its default.
                        if (ActionFlagAllowedList.Contains(b2ClInv?.ActionFlag ?? "")) { inv.flag = b2ClInv?.ActionFlag ?? ""; }
                        if (b2ClInv.InvoiceDate != null) { inv.idt = b2ClInv.InvoiceDate.Value; }
                        inv.inum = b2ClInv?.InvoiceNum?.ToString()?.Trim() ?? "";

                        // A null value or percentage becomes 0 in the payload instead of being
                        // dropped.
                        inv.val = (double)(b2ClInv?.InvoiceValue == null ? 0 : b2ClInv?.InvoiceValue);
                        inv.diff_percent = b2ClInv?.DifferentialPercent == null ? 0 : b2ClInv.DifferentialPercent.Value;
                        inv.itms = new List<JsonModels.Gstr1AJson.B2cl.Inv2.Itm2>();
                        // Invserial restarts at 1 for each invoice. It counts the item's position
                        // and is used as the item number when a row carries no usable LineNo.
                        Invserial = 1;
                        // Item rows are matched on the same fields the invoice was grouped by.
                        // Sorting by LineNo puts rows with a null LineNo first.
                        foreach (var itm in gstr1A.B2CLInvs.Where(x => x.ctlUploadFlag != "U" && x.POS == b2CLpos && x.InvoiceNum == b2ClInv.InvoiceNum && x.InvoiceDate == b2ClInv.InvoiceDate && x.InvoiceValue == b2ClInv.InvoiceValue && x.EcomCTIN == b2ClInv.EcomCTIN).OrderBy(x => x.LineNo))
                        {
                            JsonModels.Gstr1AJson.B2cl.Inv2.Itm2 ITM = new JsonModels.Gstr1AJson.B2cl.Inv2.Itm2();
                            // A LineNo of 0 or null falls back to the position. For example, rows
                            // with LineNo 0, 0 and 3 get item numbers 1, 2 and 3.
                            if (itm?.LineNo == 0) { ITM.num = Invserial; }
                            else { ITM.num = itm?.LineNo == null ? Invserial : itm.LineNo.Value; }
                            ITM.itm_det = new JsonModels.Gstr1AJson.B2cl.Inv2.Itm2.ItmDet2();
                            ITM.itm_det.csamt = (double)(itm?.InvCessAmt == null ? 0 : itm.InvCessAmt);
                            ITM.itm_det.iamt = (double)(itm?.IGSTAmt == null ? 0 : itm.IGSTAmt);
                            ITM.itm_det.rt = (double)(itm?.Rate == null ? 0 : itm.Rate);
                            // The row is flagged as soon as its item is built, so only rows of
                            // invoices actually written end up flagged.
                            itm.PayLoadGeneratedFlag = 1;
                            ITM.itm_det.txval = (double)(itm?.TaxableValue == null ? 0 : itm.TaxableValue);
                            inv.itms.Add(ITM);
                            Invserial++;

                        }
                        B2CLInvories.inv.Add(inv);
                    }
                    // Reached only when the whole group fits. A group whose rows all produced
                    // invoices is added with all of them.
                    jGSTR1A.b2cl.Add(B2CLInvories);
                }

            }
            return TotalRecordsProcessedForPayLoad;
        }
        /// <summary>
        /// Builds jGSTR1A.b2cla in the same way as the B2CL method, but each invoice also carries
        /// the original invoice number and date.
        /// </summary>
        public static int AssignB2CLAtoJson(Gstr1 gstr1A, EvviTo.JsonModels.Gstr1AJson jGSTR1A, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int TotalRecordsProcessedForPayLoad = 0;
            int Invserial = 0;

            if (gstr1A.B2CLAInvs?.Count > 0)
            {
                jGSTR1A.b2cla = new List<JsonModels.Gstr1AJson.B2cla>();
                foreach (string b2CLApos in gstr1A.B2CLAInvs.Where(x => x.ctlUploadFlag != "U").Select(x => x.POS).Distinct())
                {
                    JsonModels.Gstr1AJson.B2cla B2CLAInvVals = new JsonModels.Gstr1AJson.B2cla();
                    B2CLAInvVals.pos = b2CLApos;

                    B2CLAInvVals.inv = new List<JsonModels.Gstr1AJson.B2cla.B2claInv>();
                    // The grouping key adds the original invoice number and date. Invoices are
                    // ordered by those first, then by the current invoice fields.
                    foreach (var b2ClaInv in gstr1A.B2CLAInvs.Where(x => x.ctlUploadFlag != "U" && x.POS == b2CLApos).GroupBy(x => new { x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.OriginalInvoiceNum, x.OriginalInvoiceDate, x.EcomCTIN }).Select(g => g.First()).OrderBy(x => x.OriginalInvoiceNum).ThenBy(x => x.OriginalInvoiceDate).ThenBy(x => x.InvoiceNum).ThenBy(x => x.InvoiceDate).ThenBy(x => x.InvoiceValue).ThenBy(x => x.EcomCTIN))
                    {
                        // The same cap as B2CL applies. A partly filled group is kept, and the
                        // method returns at once.
                        if (CurrentProcessRecords + 1 > MaxPayloadRecords)
                        {
                            if (B2CLAInvVals.inv.Count > 0) jGSTR1A.b2cla.Add(B2CLAInvVals);
                            return TotalRecordsProcessedForPayLoad;
                        }
                        CurrentProcessRecords++;

                        JsonModels.Gstr1AJson.B2cla.B2claInv inv = new JsonModels.Gstr1AJson.B2cla.B2claInv();
                        inv.etin = b2ClaInv?.EcomCTIN ?? "";
                        if (ActionFlagAllowedList.Contains(b2ClaInv?.ActionFlag ?? "")) { inv.flag = b2ClaInv?.ActionFlag ?? ""; }
                        // The original date is set only when present, so a null one leaves oidt at
                        // its default.
                        if (b2ClaInv.OriginalInvoiceDate != null) { inv.oidt = b2ClaInv.OriginalInvoiceDate.Value; }
                        inv.oinum = b2ClaInv?.OriginalInvoiceNum?.ToString()?.Trim() ?? "";
                        if (b2ClaInv.InvoiceDate != null) { inv.idt = b2ClaInv.InvoiceDate.Value; }
                        inv.inum = b2ClaInv?.InvoiceNum?.ToString()?.Trim() ?? "";

                        inv.val = (double)(b2ClaInv?.InvoiceValue == null ? 0 : b2ClaInv.InvoiceValue);
                        inv.diff_percent = b2ClaInv?.DifferentialPercent == null ? 0 : b2ClaInv.DifferentialPercent.Value;
                        inv.itms = new List<JsonModels.Gstr1AJson.B2cla.B2claInv.B2claItm>();
                        Invserial = 1;
                        // Item rows are chosen by place of supply, invoice number, date, value and
                        // e-commerce id, and are numbered with the same LineNo fallback as B2CL.
                        foreach (var itm in gstr1A.B2CLAInvs.Where(x => x.ctlUploadFlag != "U" && x.POS == b2CLApos && x.InvoiceNum == b2ClaInv.InvoiceNum && x.InvoiceDate == b2ClaInv.InvoiceDate && x.InvoiceValue == b2ClaInv.InvoiceValue && x.EcomCTIN == b2ClaInv.EcomCTIN).OrderBy(x => x.LineNo))
                        {
                            JsonModels.Gstr1AJson.B2cla.B2claInv.B2claItm ITM = new JsonModels.Gstr1AJson.B2cla.B2claInv.B2claItm();
                            if (itm?.LineNo == 0) { ITM.num = Invserial; }
                            else { ITM.num = itm?.LineNo == null ? Invserial : itm.LineNo.Value; }
                            ITM.itm_det = new JsonModels.Gstr1AJson.B2cla.B2claInv.B2claItm.B2claItmDet();
                            ITM.itm_det.csamt = (double)(itm?.InvCessAmt == null ? 0 : itm.InvCessAmt);
                            ITM.itm_det.iamt = (double)(itm?.IGSTAmt == null ? 0 : itm.IGSTAmt);
                            ITM.itm_det.rt = (double)(itm?.Rate == null ? 0 : itm.Rate);
                            ITM.itm_det.txval = (double)(itm?.TaxableValue == null ? 0 : itm.TaxableValue);
                            itm.PayLoadGeneratedFlag = 1;
                            inv.itms.Add(ITM);
                            Invserial++;
                        }
                        B2CLAInvVals.inv.Add(inv);
                    }
                    // Each completed place-of-supply group is attached after all of its invoices
                    // are built.
                    jGSTR1A.b2cla.Add(B2CLAInvVals);
                }
            }
            return TotalRecordsProcessedForPayLoad;
        }
        /// <summary>
        /// Builds jGSTR1A.b2cs with one entry per non-skipped row. Unlike the B2CL methods, it
        /// returns how many rows it added in this call.
        /// </summary>
        public static int AssignB2CStoJson(Gstr1 gstr1A, EvviTo.JsonModels.Gstr1AJson jGSTR1A, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int TotalRecordsProcessedForPayLoad = 0;

            if (gstr1A.B2CS?.Count > 0)
            {
                // The list is created whenever B2CS has rows, so it may stay empty if every row is
                // "U" or the cap is already reached.
                jGSTR1A.b2cs = new List<JsonModels.Gstr1AJson.B2cs>();
                foreach (var B2CS1 in gstr1A.B2CS)
                {
                    if (B2CS1.ctlUploadFlag != "U")
                    {
                        // break rather than return, so the count of rows added so far is still
                        // returned.
                        if (CurrentProcessRecords + 1 > MaxPayloadRecords) { break; }
                        CurrentProcessRecords++;

                        JsonModels.Gstr1AJson.B2cs b2CS = new JsonModels.Gstr1AJson.B2cs();
                        // Values are copied before the row is flagged, and the entry is added only
                        // after both steps.
                        CopyObjB2CS(B2CS1, b2CS);
                        B2CS1.PayLoadGeneratedFlag = 1;
                        jGSTR1A.b2cs.Add(b2CS);
                        // This count and CurrentProcessRecords rise together here. The count only
                        // covers this call, while CurrentProcessRecords carries totals across
                        // calls.
                        TotalRecordsProcessedForPayLoad++;
                    }
                }
            }
            return TotalRecordsProcessedForPayLoad;
        }

        /// <summary>
        /// Copies one B2CS row into its payload entry. Null amounts and percentages become 0, and
        /// the e-commerce id is trimmed or set to an empty string.
        /// </summary>
        private static void CopyObjB2CS(Gstr1.B2CSInv Src, JsonModels.Gstr1AJson.B2cs Dest)
        {
            // A null source leaves Dest with its default values.
            if (Src == null) { return; }
            Dest.camt = (double)(Src?.CGSTAmt == null ? 0 : Src?.CGSTAmt);
            Dest.chksum = Src.CheckSum;
            Dest.csamt = (double)(Src?.InvCessAmt == null ? 0 : Src?.InvCessAmt);
            Dest.etin = Src?.EcomCTIN?.ToString().Trim() ?? "";
            // As with the invoices, an action flag outside ActionFlagAllowedList is not copied.
            if (ActionFlagAllowedList.Contains(Src?.ActionFlag ?? "")) { Dest.flag = Src?.ActionFlag ?? ""; }
            Dest.iamt = (double)(Src?.IGSTAmt == null ? 0 : Src?.IGSTAmt);
            // Place of supply, supply type, e-commerce type and checksum are copied as they are,
            // with no trimming or null defaulting.
            Dest.pos = Src.POS;
            Dest.rt = (double)(Src?.Rate == null ? 0 : Src?.Rate);
            Dest.samt = (double)(Src?.SGSTAmt == null ? 0 : Src?.SGSTAmt);
            Dest.sply_ty = Src.SupplyType;
            Dest.txval = (double)(Src?.TaxableValue == null ? 0 : Src?.TaxableValue);
            Dest.typ = Src.EcomType;
            Dest.diff_percent = Src?.DifferentialPercent == null ? 0 : Src.DifferentialPercent.Value;
        }

        #endregion
    }
}
