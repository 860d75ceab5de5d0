/*
 * Converts the advance-tax, amended advance-tax and HSN summary rows of a Gstr1 object into the
 * matching sections of a Gstr1AJson payload. Rows whose ctlUploadFlag is "U" are skipped
 * throughout. Each row that is written gets PayLoadGeneratedFlag set to 1 on the source object, so
 * the input is changed as a side effect. The AT and ATA methods share a caller-owned counter,
 * CurrentProcessRecords, which is charged once per grouped record and capped by MaxPayloadRecords;
 * they stop early once the cap would be passed. The HSN method writes every eligible row without
 * touching that counter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    public static partial class GSTR1ATools
    {
        #region AT

        /// <summary>
        /// Builds jGSTR1A.at from TaxLiabilities and returns how many At records were added in this
        /// call, not how many items. Each record costs one unit of CurrentProcessRecords, and the
        /// method returns at once, keeping the records already added, when the next record would
        /// exceed MaxPayloadRecords. For example, with a counter of 98, a cap of 100 and five
        /// groups, two records are added, the counter ends at 100 and 2 is returned.
        /// </summary>
        public static int AssignATtoJson(Gstr1 gstr1, Gstr1AJson jGSTR1A, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int WrItemTotalCount = 0, WrItemItmTotalCount;
            if (gstr1.TaxLiabilities?.Count > 0)
            {
                // The list is replaced, not appended to. It is created even when every row is
                // flagged "U", and in that case it stays empty.
                jGSTR1A.at = new List<Gstr1AJson.At>();

                // Rows are grouped by action flag, place of supply, supply type and differential
                // percent. Each distinct group becomes one At record, and the rows in
                // it become its items.
                foreach (var AtInv in gstr1.TaxLiabilities.Where(x => x.ctlUploadFlag != "U").Select(x => new { x.ActionFlag, x.POS, x.SupplyType, x.DifferentialPercent }).Distinct())
                {
                    WrItemItmTotalCount = 0;

                    // The check runs before the counter is incremented, so a counter already at
                    // the cap adds nothing and returns 0 on the first group.
                    if (CurrentProcessRecords + 1 > MaxPayloadRecords)
                        return WrItemTotalCount;

                    CurrentProcessRecords++;
                    var jInv = new Gstr1AJson.At();
                    // A flag outside ActionFlagAllowedList leaves jInv.flag at its default, but
                    // the group's rows are still written, and grouping and item matching still use
                    // the raw flag.
                    if (ActionFlagAllowedList.Contains(AtInv?.ActionFlag ?? ""))
                    {
                        jInv.flag = AtInv?.ActionFlag ?? "";
                    }
                    jInv.pos = AtInv?.POS ?? "";
                    jInv.sply_ty = AtInv?.SupplyType ?? "";
                    jInv.diff_percent = AtInv?.DifferentialPercent ?? 0;
                    jInv.itms = new List<Gstr1AJson.At.Itm6>();
                    // Matches rows back to the group by comparing all four key fields, and emits
                    // items in ascending rate order. Because the anonymous key compares by value,
                    // each non-"U" row is picked up by the group built from its own values.
                    foreach (var item in gstr1.TaxLiabilities.Where(x => x.ctlUploadFlag != "U" && x.ActionFlag == AtInv?.ActionFlag && x.POS == AtInv?.POS && x.SupplyType == AtInv?.SupplyType && x.DifferentialPercent == AtInv?.DifferentialPercent).OrderBy(x => x.Rate))
                    {
                        // Null amounts become 0 before the cast to double.
                        var jItm = new Gstr1AJson.At.Itm6
                        {
                            ad_amt = (double)(item?.AdvanceReceivedAmt ?? 0),
                            camt = (double)(item?.CGSTAmt ?? 0),
                            csamt = (double)(item?.InvCessAmt ?? 0),
                            iamt = (double)(item?.IGSTAmt ?? 0),
                            rt = (double)(item?.Rate ?? 0),
                            samt = (double)(item?.SGSTAmt ?? 0)
                        };
                        // Marks the source row as written, which mutates the input object.
                        item.PayLoadGeneratedFlag = 1;
                        jInv.itms.Add(jItm);
                        WrItemItmTotalCount++;
                    }
                    jGSTR1A.at.Add(jInv);
                    WrItemTotalCount++;
                }
            }
            return WrItemTotalCount;
        }

        #endregion AT

        #region ATA

        /// <summary>
        /// Follows the same steps as AssignATtoJson, reading TaxLiabilitiesAmedment into
        /// jGSTR1A.ata. The difference is that OriginalMonth is part of the grouping key and is
        /// copied to omon, so two rows that differ only in original month become separate Ata
        /// records. It draws on the same CurrentProcessRecords budget.
        /// </summary>
        public static int AssignATAtoJson(Gstr1 gstr1A, Gstr1AJson jGSTR1A, ref int CurrentProcessRecords, int MaxPayloadRecords)
        {
            int WrItemTotalCount = 0, WrItemItmTotalCount;
            if (gstr1A.TaxLiabilitiesAmedment?.Count > 0)
            {
                jGSTR1A.ata = new List<Gstr1AJson.Ata>();

                foreach (var AtaInv in gstr1A.TaxLiabilitiesAmedment.Where(x => x.ctlUploadFlag != "U").Select(x => new { x.ActionFlag, x.OriginalMonth, x.POS, x.SupplyType, x.DifferentialPercent }).Distinct())
                {
                    WrItemItmTotalCount = 0;

                    // The cap is shared with the AT records, so a counter carried over from an
                    // earlier call leaves room for fewer Ata records.
                    if (CurrentProcessRecords + 1 > MaxPayloadRecords)
                        return WrItemTotalCount;

                    CurrentProcessRecords++;
                    var jInv = new Gstr1AJson.Ata();
                    if (ActionFlagAllowedList.Contains(AtaInv?.ActionFlag ?? ""))
                    {
                        jInv.flag = AtaInv?.ActionFlag ?? "";
                    }
                    jInv.omon = AtaInv?.OriginalMonth ?? "";
                    jInv.pos = AtaInv?.POS ?? "";
                    jInv.sply_ty = AtaInv?.SupplyType ?? "";
                    jInv.diff_percent = AtaInv?.DifferentialPercent ?? 0;
                    jInv.itms = new List<Gstr1AJson.Ata.AtaItm>();
                    // OriginalMonth must match here as well as in the grouping key; without it,
                    // items from other months would be folded into this record.
                    foreach (var item in gstr1A.TaxLiabilitiesAmedment.Where(x => x.ctlUploadFlag != "U" && x.ActionFlag == AtaInv?.ActionFlag && x.POS == AtaInv?.POS && x.SupplyType == AtaInv?.SupplyType && x.OriginalMonth == AtaInv?.OriginalMonth && x.DifferentialPercent == AtaInv?.DifferentialPercent).OrderBy(x => x.Rate))
                    {
                        var jItm = new Gstr1AJson.Ata.AtaItm
                        {
                            ad_amt = (double)(item?.AdvanceReceivedAmt ?? 0),
                            camt = (double)(item?.CGSTAmt ?? 0),
                            csamt = (double)(item?.InvCessAmt ?? 0),
                            iamt = (double)(item?.IGSTAmt ?? 0),
                            rt = (double)(item?.Rate ?? 0),
                            samt = (double)(item?.SGSTAmt ?? 0)
                        };
                        item.PayLoadGeneratedFlag = 1;
                        jInv.itms.Add(jItm);
                        WrItemItmTotalCount++;
                    }
                    jGSTR1A.ata.Add(jInv);
                    WrItemTotalCount++;
                }
            }
            return WrItemTotalCount;
        }

        #endregion ATA



        #region HSN


        /// <summary>
        /// Fills jGSTR1A.hsn and returns the number of HSN data rows written. When
        /// AssignSplittedHSNSummary is true, rows from HsnB2BSummary and HsnB2CSummary go into
        /// hsn_b2b and hsn_b2c; otherwise rows from HsnSac go into data. CurrentProcessRecords and
        /// MaxPayloadRecords are neither read nor changed here, so the cap never cuts the HSN
        /// section short.
        /// </summary>
        public static int AssignHsnSactoJson(Gstr1 gstr1A, Gstr1AJson jGSTR1A, ref int CurrentProcessRecords, int MaxPayloadRecords, bool AssignSplittedHSNSummary)
        {
            int WrItemTotalCount = 0;


            if (AssignSplittedHSNSummary)
            {
                // Only rows not flagged "U" are counted, and a null object or list gives 0. When
                // both counts are 0, jGSTR1A.hsn is left as it was.
                int Count_B2B = gstr1A?.HsnB2BSummary?.Where(x => x.ctlUploadFlag != "U").Count() ?? 0;
                int Count_B2C = gstr1A?.HsnB2CSummary?.Where(x => x.ctlUploadFlag != "U").Count() ?? 0;
                if (Count_B2B > 0 || Count_B2C > 0)
                {
                    jGSTR1A.hsn = new Gstr1AJson.Hsn();
                    var HsnSac = new Gstr1AJson.Hsn();

                    if (Count_B2B > 0)
                    {
                        HsnSac.hsn_b2b = new List<Gstr1AJson.Hsn.Data>();
                        // Rows are visited one action flag at a time, in the order each flag first
                        // appears, and by SNo within a flag; the output list follows that order.
                        foreach (string ActionFlag in gstr1A.HsnB2BSummary.Select(x => x.ActionFlag).Distinct())
                        {
                            foreach (var item in gstr1A.HsnB2BSummary.Where(x => x.ActionFlag == ActionFlag).OrderBy(x => x.SNo))
                            {
                                // The section has a single flag, so each row with an allowed flag
                                // overwrites it and the last such row wins. This check runs before
                                // the "U" test, so a row that is skipped can still set the flag.
                                if (ActionFlagAllowedList.Contains(item?.ActionFlag ?? ""))
                                {
                                    HsnSac.flag = item?.ActionFlag ?? "";
                                }

                                if (item.ctlUploadFlag != "U")
                                {
                                    var inv = new Gstr1AJson.Hsn.Data();
                                    // FilingPeriod is read as two month digits followed by the
                                    // year, and fp and rt are sent only from May 2021 onward. For
                                    // example, "052021" gives month 5 and year 2021 and includes
                                    // them, "042021" leaves them unset, and "012022" includes them
                                    // through the year test. A period shorter than two characters,
                                    // or one with non-digit parts, makes Substring or
                                    // Convert.ToInt16 throw.
                                    if ((Convert.ToInt16(gstr1A.FilingPeriod.Substring(0, 2)) > 4 && Convert.ToInt16(gstr1A.FilingPeriod.Substring(2)) == 2021) || Convert.ToInt16(gstr1A.FilingPeriod.Substring(2)) > 2021)
                                    {
                                        inv.fp = gstr1A.FilingPeriod;
                                        inv.rt = (double)(item?.Rate ?? 0);
                                    }
                                    inv.camt = (double)(item?.CGSTAmt ?? 0);
                                    inv.csamt = (double)(item?.InvCessAmt ?? 0);

                                    #region JSON Logic
                                    // Text fields are trimmed and null becomes an empty string,
                                    // while uqc below is copied as is, with no trimming or null
                                    // default.
                                    inv.desc = item?.Description?.Trim() ?? "";
                                    inv.user_desc = item?.UserDescription?.Trim() ?? "";
                                    inv.hsn_sc = item?.HsnSac?.Trim() ?? "";
                                    #endregion JSON Logic

                                    inv.iamt = (double)(item?.IGSTAmt ?? 0);
                                    inv.num = item?.SNo ?? 0;
                                    inv.qty = (double)(item?.Quantity ?? 0);
                                    inv.samt = (double)(item?.SGSTAmt ?? 0);
                                    inv.txval = (double)(item?.TaxableValue ?? 0);
                                    inv.uqc = item.UnitOfMeasure;
                                    inv.val = (double)(item?.TotalValue ?? 0);
                                    // Only rows that are actually written get marked; "U" rows
                                    // keep their flag value.
                                    item.PayLoadGeneratedFlag = 1;
                                    HsnSac.hsn_b2b.Add(inv);
                                    WrItemTotalCount++;
                                }
                            }
                        }
                    }



                    if (Count_B2C > 0)
                    {
                        HsnSac.hsn_b2c = new List<Gstr1AJson.Hsn.Data>();
                        // The B2C list is built by the same steps from its own rows, and the flag
                        // check here can overwrite a flag already set from B2B rows.
                        foreach (string ActionFlag in gstr1A.HsnB2CSummary.Select(x => x.ActionFlag).Distinct())
                        {
                            foreach (var item in gstr1A.HsnB2CSummary.Where(x => x.ActionFlag == ActionFlag).OrderBy(x => x.SNo))
                            {
                                if (ActionFlagAllowedList.Contains(item?.ActionFlag ?? ""))
                                {
                                    HsnSac.flag = item?.ActionFlag ?? "";
                                }

                                if (item.ctlUploadFlag != "U")
                                {
                                    var inv = new Gstr1AJson.Hsn.Data();
                                    // The same filing-period rule applies as for B2B rows.
                                    if ((Convert.ToInt16(gstr1A.FilingPeriod.Substring(0, 2)) > 4 && Convert.ToInt16(gstr1A.FilingPeriod.Substring(2)) == 2021) || Convert.ToInt16(gstr1A.FilingPeriod.Substring(2)) > 2021)
                                    {
                                        inv.fp = gstr1A.FilingPeriod;
                                        inv.rt = (double)(item?.Rate ?? 0);
                                    }
                                    inv.camt = (double)(item?.CGSTAmt ?? 0);
                                    inv.csamt = (double)(item?.InvCessAmt ?? 0);

                                    #region JSON Logic
                                    inv.desc = item?.Description?.Trim() ?? "";
                                    inv.user_desc = item?.UserDescription?.Trim() ?? "";
                                    inv.hsn_sc = item?.HsnSac?.Trim() ?? "";
                                    #endregion JSON Logic

                                    inv.iamt = (double)(item?.IGSTAmt ?? 0);
                                    inv.num = item?.SNo ?? 0;
                                    inv.qty = (double)(item?.Quantity ?? 0);
                                    inv.samt = (double)(item?.SGSTAmt ?? 0);
                                    inv.txval = (double)(item?.TaxableValue ?? 0);
                                    inv.uqc = item.UnitOfMeasure;
                                    inv.val = (double)(item?.TotalValue ?? 0);
                                    item.PayLoadGeneratedFlag = 1;
                                    HsnSac.hsn_b2c.Add(inv);
                                    WrItemTotalCount++;
                                }
                            }
                        }
                    }
                    // This replaces the empty Hsn set above with the filled one, and either list
                    // stays null if its own count was 0.
                    jGSTR1A.hsn = HsnSac;
                }
            }
            else
            {
                // The combined path reads one list and sets no user_desc, but otherwise builds
                // each row the same way.
                int HSNCouont = gstr1A?.HsnSac?.Where(x => x.ctlUploadFlag != "U").Count() ?? 0;
                if (gstr1A.HsnSac?.Count > 0 && HSNCouont > 0)
                {
                    jGSTR1A.hsn = new Gstr1AJson.Hsn();
                    var HsnSac = new Gstr1AJson.Hsn();
                    HsnSac.data = new List<Gstr1AJson.Hsn.Data>();
                    foreach (string ActionFlag in gstr1A.HsnSac.Select(x => x.ActionFlag).Distinct())
                    {
                        foreach (var item in gstr1A.HsnSac.Where(x => x.ActionFlag == ActionFlag).OrderBy(x => x.SNo))
                        {
                            if (ActionFlagAllowedList.Contains(item?.ActionFlag ?? ""))
                            {
                                HsnSac.flag = item?.ActionFlag ?? "";
                            }

                            if (item.ctlUploadFlag != "U")
                            {
                                var inv = new Gstr1AJson.Hsn.Data();
                                // The same filing-period rule applies as in the split path.
                                if ((Convert.ToInt16(gstr1A.FilingPeriod.Substring(0, 2)) > 4 && Convert.ToInt16(gstr1A.FilingPeriod.Substring(2)) == 2021) || Convert.ToInt16(gstr1A.FilingPeriod.Substring(2)) > 2021)
                                {
                                    inv.fp = gstr1A.FilingPeriod;
                                    inv.rt = (double)(item?.Rate ?? 0);
                                }
                                inv.camt = (double)(item?.CGSTAmt ?? 0);
                                inv.csamt = (double)(item?.InvCessAmt ?? 0);

                                #region JSON Logic
                                inv.desc = item?.Description?.Trim() ?? "";
                                inv.hsn_sc = item?.HsnSac?.Trim() ?? "";
                                #endregion JSON Logic

                                inv.iamt = (double)(item?.IGSTAmt ?? 0);
                                inv.num = item?.SNo ?? 0;
                                inv.qty = (double)(item?.Quantity ?? 0);
                                inv.samt = (double)(item?.SGSTAmt ?? 0);
                                inv.txval = (double)(item?.TaxableValue ?? 0);
                                inv.uqc = item.UnitOfMeasure;
                                inv.val = (double)(item?.TotalValue ?? 0);
                                item.PayLoadGeneratedFlag = 1;
                                HsnSac.data.Add(inv);
                                WrItemTotalCount++;
                            }
                        }
                        // This runs once per action flag but assigns the same object each time, so
                        // the result is the same as a single assignment after the loop.
                        jGSTR1A.hsn = HsnSac;
                    }
                }
            }

            // In the split path, the count adds the B2B and B2C rows together.
            return WrItemTotalCount;
        }

        #endregion HSN
    }
}
