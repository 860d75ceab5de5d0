/*
 * Fills three sections of a Gstr1Json payload from a Gstr1 return: ata from
 * TaxLiabilitiesAmedment, txpd from taxPaid, and hsn from the HSN summary lists. NewHsnData builds
 * each HSN row. Each builder skips rows whose ctlUploadFlag is "U" and sets PayLoadGeneratedFlag =
 * 1 on every source row it writes. The ata and txpd builders spend the shared
 * CurrentProcessRecords budget one group at a time and stop before exceeding MaxPayloadRecords.
 * Each builder replaces its section instead of appending to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    public static partial class GSTR1Tools
    {
        /// <summary>
        /// Builds the ata section from TaxLiabilitiesAmedment the same way AssignATtoJson builds at,
        /// with OriginalMonth as part of the grouping key. Each group uses one unit of the shared
        /// CurrentProcessRecords budget; the return value counts the groups written.
        /// </summary>
        public static int AssignATAtoJson(Gstr1 gstr1, Gstr1Json jGSTR1, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int p = 0;
            // A null or empty list leaves jGSTR1.ata as it was. A non-empty list replaces it, so
            // if every row is already uploaded, ata becomes an empty list.
            if (gstr1.TaxLiabilitiesAmedment?.Count > 0)
            {
                jGSTR1.ata = new List<Gstr1Json.Ata>();
                // Distinct on the anonymous key (ActionFlag, OriginalMonth, POS, SupplyType,
                // DifferentialPercent) yields one ata entry per group, in order of first
                // appearance.
                foreach (var AtaInv in gstr1.TaxLiabilitiesAmedment.Where(x => x.ctlUploadFlag != "U").Select(x => new { x.ActionFlag, x.OriginalMonth, x.POS, x.SupplyType, x.DifferentialPercent }).Distinct())
                {
                    // Stopping here keeps the earlier groups written and flagged, and p equals the
                    // number of groups added so far.
                    if (CurrentProcessRecords + 1 > MaxPayloadRecords)
                        return p;
                    CurrentProcessRecords += 1;
                    var invAta = new Gstr1Json.Ata();
                    // Only a flag listed in ActionFlagAllowedList is copied, and a null flag is
                    // looked up as an empty string. Otherwise flag keeps its default.
                    if (ActionFlagAllowedList.Contains(AtaInv?.ActionFlag ?? ""))
                        invAta.flag = AtaInv?.ActionFlag ?? "";
                    invAta.omon = AtaInv?.OriginalMonth ?? "";
                    invAta.pos = AtaInv?.POS ?? "";
                    invAta.sply_ty = AtaInv?.SupplyType ?? "";
                    invAta.diff_percent = AtaInv?.DifferentialPercent ?? 0;
                    invAta.itms = new List<Gstr1Json.Ata.AtaItm>();
                    // Items are all rows sharing the group key, ordered by Rate, so two rows at
                    // different rates become two items of one entry.
                    foreach (var Item in gstr1.TaxLiabilitiesAmedment.Where(x => x.ctlUploadFlag != "U" && x.ActionFlag == AtaInv.ActionFlag && x.OriginalMonth == AtaInv.OriginalMonth
                                              && x.POS == AtaInv.POS && x.SupplyType == AtaInv.SupplyType && x.DifferentialPercent == AtaInv.DifferentialPercent).OrderBy(x => x.Rate))
                    {
                        invAta.itms.Add(new Gstr1Json.Ata.AtaItm
                        {
                            ad_amt = (double)(Item?.AdvanceReceivedAmt ?? 0),
                            camt = (double)(Item?.CGSTAmt ?? 0),
                            csamt = (double)(Item?.InvCessAmt ?? 0),
                            iamt = (double)(Item?.IGSTAmt ?? 0),
                            rt = (double)(Item?.Rate ?? 0),
                            samt = (double)(Item?.SGSTAmt ?? 0)
                        });
                        Item.PayLoadGeneratedFlag = 1;
                    }
                    jGSTR1.ata.Add(invAta);
                    p = p + 1;
                }
            }
            return p;
        }

        /// <summary>
        /// Builds the txpd section from taxPaid, grouped like AssignTaxPaidAmedmenttoJson without
        /// the original month. Each group uses one unit of the shared CurrentProcessRecords budget;
        /// the return value counts the item rows written.
        /// </summary>
        public static int AssignTaxPaidtoJson(Gstr1 gstr1, Gstr1Json jGSTR1, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int ReturnNumberOfRecords = 0;
            // As with ata, a non-empty list replaces txpd even when every row has already been
            // uploaded.
            if (gstr1.taxPaid?.Count > 0)
            {
                jGSTR1.txpd = new List<Gstr1Json.Txpd>();
                // Groups on (ActionFlag, POS, SupplyType, DifferentialPercent), in order of first
                // appearance.
                foreach (var tmp0 in gstr1.taxPaid.Where(x => x.ctlUploadFlag != "U").Select(x => new { x.ActionFlag, x.POS, x.SupplyType, x.DifferentialPercent }).Distinct())
                {
                    // The budget counts groups, while ReturnNumberOfRecords counts item rows. One
                    // group with three rates uses one unit of the budget and adds 3 to the result.
                    if ((CurrentProcessRecords + 1) > MaxPayloadRecords) return ReturnNumberOfRecords;
                    CurrentProcessRecords += 1;

                    var ItemResult0 = new Gstr1Json.Txpd();
                    if (ActionFlagAllowedList.Contains(tmp0?.ActionFlag ?? "")) ItemResult0.flag = tmp0?.ActionFlag ?? "";
                    ItemResult0.pos = tmp0?.POS ?? "";
                    ItemResult0.sply_ty = tmp0?.SupplyType ?? "";
                    ItemResult0.diff_percent = tmp0?.DifferentialPercent ?? 0;
                    ItemResult0.itms = new List<Gstr1Json.Txpd.Itm5>();
                    foreach (var tmp1 in gstr1.taxPaid.Where(x => (x.ctlUploadFlag != "U") && (x.ActionFlag == tmp0.ActionFlag) && (x.POS == tmp0.POS)
                                                              && (x.SupplyType == tmp0.SupplyType) && (x.DifferentialPercent == tmp0.DifferentialPercent)).OrderBy(x => x.Rate))
                    {
                        var itemResult = new Gstr1Json.Txpd.Itm5();
                        itemResult.ad_amt = (double)(tmp1?.AdvanceAdjustedAmount ?? 0);
                        itemResult.camt = (double)(tmp1?.CGSTAmt ?? 0);
                        itemResult.csamt = (double)(tmp1?.InvCessAmt ?? 0);
                        itemResult.iamt = (double)(tmp1?.IGSTAmt ?? 0);
                        itemResult.rt = (double)(tmp1?.Rate ?? 0);
                        itemResult.samt = (double)(tmp1?.SGSTAmt ?? 0);
                        tmp1.PayLoadGeneratedFlag = 1;
                        ItemResult0.itms.Add(itemResult);
                        ReturnNumberOfRecords++;
                    }
                    jGSTR1.txpd.Add(ItemResult0);
                }
            }
            return ReturnNumberOfRecords;
        }

        /// <summary>
        /// Builds the hsn section and returns the number of rows written. AssignSplittedHSNSummary
        /// chooses between the separate B2B/B2C lists (hsn_b2b, hsn_b2c) and the combined HsnSac list
        /// (data). Rows already uploaded ("U") are left out; the section flag is the last allowed
        /// action flag seen. No MaxPayloadRecords check is made, as in GSTR1ATools.
        /// </summary>
        public static int AssignHsnSactoJson(Gstr1 gstr1, Gstr1Json jGSTR1, ref int CurrentProcessRecords, int MaxPayloadRecords, bool AssignSplittedHSNSummary)
        {
            int WrItemTotalCount = 0;
            // fp and rt are sent for periods after April 2021, as in GSTR1ATools.AssignHsnSactoJson.
            bool ratePeriod = (Convert.ToInt16(gstr1.FilingPeriod.Substring(0, 2)) > 4 && Convert.ToInt16(gstr1.FilingPeriod.Substring(2)) == 2021) || Convert.ToInt16(gstr1.FilingPeriod.Substring(2)) > 2021;
            var HsnSac = new Gstr1Json.Hsn();
            if (AssignSplittedHSNSummary)
            {
                // With the split lists, 0 is returned only when neither list has a row left to
                // upload, and jGSTR1.hsn then keeps its previous value.
                if (!(gstr1.HsnB2BSummary?.Any(x => x.ctlUploadFlag != "U") ?? false) && !(gstr1.HsnB2CSummary?.Any(x => x.ctlUploadFlag != "U") ?? false))
                    return 0;
                if (gstr1.HsnB2BSummary?.Any(x => x.ctlUploadFlag != "U") ?? false)
                {
                    HsnSac.hsn_b2b = new List<Gstr1Json.Hsn.Data>();
                    // Rows are grouped by ActionFlag in order of first appearance and ordered by
                    // SNo within each group. Rows (A,3), (B,1), (A,2) therefore come out as SNo 2,
                    // 3, 1.
                    foreach (var item in gstr1.HsnB2BSummary.GroupBy(x => x.ActionFlag).SelectMany(g => g.OrderBy(x => x.SNo)))
                    {
                        // The flag is read before the upload check, so an already uploaded row
                        // with an allowed flag can still set the section flag.
                        if (ActionFlagAllowedList.Contains(item?.ActionFlag ?? "")) HsnSac.flag = item?.ActionFlag ?? "";
                        if (item.ctlUploadFlag == "U") continue;
                        // Passing null as fp makes NewHsnData leave both fp and rt unset on the
                        // row.
                        HsnSac.hsn_b2b.Add(NewHsnData(ratePeriod ? gstr1.FilingPeriod : null, item.Rate, item.HsnSac, item.Description, item.UserDescription, item.UnitOfMeasure, item.SNo, item.Quantity, item.TotalValue, item.TaxableValue, item.IGSTAmt, item.CGSTAmt, item.SGSTAmt, item.InvCessAmt));
                        item.PayLoadGeneratedFlag = 1;
                        WrItemTotalCount++;
                    }
                }
                if (gstr1.HsnB2CSummary?.Any(x => x.ctlUploadFlag != "U") ?? false)
                {
                    HsnSac.hsn_b2c = new List<Gstr1Json.Hsn.Data>();
                    foreach (var item in gstr1.HsnB2CSummary.GroupBy(x => x.ActionFlag).SelectMany(g => g.OrderBy(x => x.SNo)))
                    {
                        if (ActionFlagAllowedList.Contains(item?.ActionFlag ?? "")) HsnSac.flag = item?.ActionFlag ?? "";
                        if (item.ctlUploadFlag == "U") continue;
                        HsnSac.hsn_b2c.Add(NewHsnData(ratePeriod ? gstr1.FilingPeriod : null, item.Rate, item.HsnSac, item.Description, item.UserDescription, item.UnitOfMeasure, item.SNo, item.Quantity, item.TotalValue, item.TaxableValue, item.IGSTAmt, item.CGSTAmt, item.SGSTAmt, item.InvCessAmt));
                        item.PayLoadGeneratedFlag = 1;
                        WrItemTotalCount++;
                    }
                }
            }
            else
            {
                if (!(gstr1.HsnSac?.Any(x => x.ctlUploadFlag != "U") ?? false))
                    return 0;
                HsnSac.data = new List<Gstr1Json.Hsn.Data>();
                foreach (var item in gstr1.HsnSac.GroupBy(x => x.ActionFlag).SelectMany(g => g.OrderBy(x => x.SNo)))
                {
                    if (ActionFlagAllowedList.Contains(item?.ActionFlag ?? "")) HsnSac.flag = item?.ActionFlag ?? "";
                    if (item.ctlUploadFlag == "U") continue;
                    // The combined list passes null for the user description, so user_desc is
                    // always empty in data.
                    HsnSac.data.Add(NewHsnData(ratePeriod ? gstr1.FilingPeriod : null, item.Rate, item.HsnSac, item.Description, null, item.UnitOfMeasure, item.SNo, item.Quantity, item.TotalValue, item.TaxableValue, item.IGSTAmt, item.CGSTAmt, item.SGSTAmt, item.InvCessAmt));
                    item.PayLoadGeneratedFlag = 1;
                    WrItemTotalCount++;
                }
            }
            // hsn is replaced only when at least one list had a row to write. The count covers
            // rows from both split lists together.
            jGSTR1.hsn = HsnSac;
            return WrItemTotalCount;
        }

        /// <summary>
        /// Builds one HSN row. Text fields are trimmed and null becomes empty, except uqc, which is
        /// copied unchanged. Missing numbers become 0. fp also acts as the switch for rt: rt is
        /// written only when fp is non-null.
        /// </summary>
        private static Gstr1Json.Hsn.Data NewHsnData(string fp, double? rate, string hsnSac, string description, string userDescription, string uqc, int? sNo, double? qty, double? totalValue, double? taxableValue, double? igst, double? cgst, double? sgst, double? cess)
        {
            var inv = new Gstr1Json.Hsn.Data();
            if (fp != null)
            {
                inv.fp = fp;
                inv.rt = (double)(rate ?? 0);
            }
            inv.hsn_sc = hsnSac?.Trim() ?? "";
            inv.desc = description?.Trim() ?? "";
            inv.user_desc = userDescription?.Trim() ?? "";
            inv.uqc = uqc;
            inv.num = sNo ?? 0;
            inv.qty = (double)(qty ?? 0);
            inv.val = (double)(totalValue ?? 0);
            inv.txval = (double)(taxableValue ?? 0);
            inv.iamt = (double)(igst ?? 0);
            inv.camt = (double)(cgst ?? 0);
            inv.samt = (double)(sgst ?? 0);
            inv.csamt = (double)(cess ?? 0);
            return inv;
        }
    }
}
