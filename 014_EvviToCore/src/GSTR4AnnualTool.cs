/*
 * Moves GSTR-4 annual return data between the editable model (GSTR4Annual and its row collections)
 * and the JSON models, and builds the strings shown on summary panels. The Assign methods read
 * flat model rows and skip any whose ctlUploadFlag is "U". They group the rest by counterparty and
 * place of supply and write nested JSON sections with amounts rounded to two decimals. The Extract
 * methods go the other way: they flatten each JSON group back into one model row per item, and
 * most of them replace the model collection outright. The Get...Summary methods only read model
 * collections and return formatted totals. The class keeps no state of its own, so each call
 * depends only on the objects passed to it.
 */
using System.Collections.ObjectModel;
using System;
using EvviTo.JsonModels;
using System.Collections.Generic;
using System.Linq;

namespace EvviTo.Core
{
    /// <summary>
    /// Every method takes its source and target as arguments, so the section methods can be run one
    /// after another on the same model and JSON pair to fill or read a whole return.
    /// </summary>
    public static class GSTR4AnnualTool
    {

        #region ( Assign Data To Json )

        #region ( Economic Operator B2B Data )
        /// <summary>
        /// B2BOR Details Data Assign Code
        /// </summary>
        /// <param name="dsGstr4Annual"></param>
        /// <param name="jGstr4Annual"></param>
        public static void AssignB2BORtoJson(GSTR4Annual dsGstr4Annual, GSTR4AnnualJson jGstr4Annual)
        {
            // Runs only when the B2BOR list exists and has rows. A null or empty list leaves
            // jGstr4Annual.b2bor exactly as it was, so an earlier section is not cleared by this
            // call.
            if (dsGstr4Annual.B2BOR?.Count > 0)
            {
                // A fresh list replaces any earlier b2bor content. If every row is flagged "U",
                // the loops add nothing and the section ends as an empty list rather than null.
                jGstr4Annual.b2bor = new List<GSTR4AnnualJson.B2borJson>();
                // Outer level of the grouping: one pass per distinct Ctin among rows not flagged
                // "U". A null Ctin is a key like any other, and its rows still match in the
                // filters below because == treats two nulls as equal.
                foreach (string b2bCTin in dsGstr4Annual.B2BOR.Where(x=> x.ctlUploadFlag != "U").Select(x => x.Ctin).Distinct())
                {
                    // Second level: the distinct places of supply for this Ctin, sorted. The
                    // anonymous wrapper still compares by value, so two rows with the same place
                    // give one group. Example: rows (A, X), (A, X), (A, Y) and (B, X) yield three
                    // JSON entries, A/X, A/Y and B/X, with the first holding two lines.
                    var b2bInvList = dsGstr4Annual.B2BOR.Where(x => x.Ctin == b2bCTin && x.ctlUploadFlag != "U").Select(x => new { x.PlaceOfSupply }).Distinct().OrderBy(x => x.PlaceOfSupply);
                    // Each pass builds exactly one B2borJson, holding every rate line for this
                    // Ctin and place of supply.
                    foreach (var b2bInv in b2bInvList)
                    {
                        GSTR4AnnualJson.B2borJson b2bJson = new GSTR4AnnualJson.B2borJson();
                        b2bJson.ctin = b2bCTin;
                        // b2bInv comes from a Select projection and cannot be null, so the
                        // fallback only matters when PlaceOfSupply itself is null; the JSON then
                        // gets an empty string instead of null.
                        b2bJson.pos = b2bInv?.PlaceOfSupply ?? "";
                        b2bJson.itms = new List<GSTR4AnnualJson.B2borJson.B2borItem>();
                        // This query starts again from the full B2BOR list for every group, so the
                        // "U" check is repeated here and the work grows with groups times rows.
                        // Lines come out in ascending Rate. Rows that share a rate are not merged:
                        // two rows at rate 5 become two separate items.
                        foreach (var item in dsGstr4Annual.B2BOR.Where(x => x.Ctin == b2bCTin && x.PlaceOfSupply == b2bInv.PlaceOfSupply && x.ctlUploadFlag != "U").OrderBy(x => x.Rate))
                        {
                            // The group flag is overwritten on every line, so the JSON keeps the
                            // ActionFlag of the last line in rate order. When lines of one group
                            // carry different flags, only that last one survives.
                            b2bJson.flag = item?.ActionFlag ?? "";

                            var B2borItem = new GSTR4AnnualJson.B2borJson.B2borItem();
                            // Each amount is rounded to two decimals with Math.Round's default
                            // midpoint rule, which rounds to the even digit: 0.125 becomes 0.12
                            // and 0.375 becomes 0.38. A null value is written as 0, so a missing
                            // amount and a zero amount look the same in the output.
                            B2borItem = new GSTR4AnnualJson.B2borJson.B2borItem()
                            {

                                rt = (Math.Round((item?.Rate ?? 0), 2)),
                                txval = (Math.Round((item?.TaxableValue ?? 0), 2)),
                                iamt = (Math.Round((item?.IgstAmount ?? 0), 2)),
                                camt = (Math.Round((item?.CgstAmount ?? 0), 2)),
                                samt = (Math.Round((item?.SgstAmount ?? 0), 2)),
                                csamt = (Math.Round((item?.CessAmount ?? 0), 2)),
                            };
                            // Lines join their group in the sorted order produced by the loop
                            // above.
                            b2bJson.itms.Add(B2borItem);
                        }
                        // The group is added once all of its lines are in. Groups follow the Ctin
                        // order that Distinct yields, which is not sorted, and within one Ctin
                        // they follow the sorted place of supply.
                        jGstr4Annual.b2bor.Add(b2bJson);
                    }
                }
            }
        }
        /// <summary>
        /// B2BR Details Data Assign Code
        /// </summary>
        /// <param name="dsGstr4Annual"></param>
        /// <param name="jGstr4Annual"></param>
        public static void AssignB2BRtoJson(GSTR4Annual dsGstr4Annual, GSTR4AnnualJson jGstr4Annual)
        {
            // Same two-level grouping as the B2BOR section, applied to B2BR rows: one JSON entry
            // per Ctin and place of supply, lines in ascending rate, rows flagged "U" skipped. A
            // null or empty list leaves jGstr4Annual.b2br as it was.
            if (dsGstr4Annual.B2BR?.Count > 0)
            {
                // Replaces any earlier b2br list. It ends empty, not null, when every row is
                // flagged "U".
                jGstr4Annual.b2br = new List<GSTR4AnnualJson.B2brJson>();
                foreach (string b2brCTin in dsGstr4Annual.B2BR.Where(x => x.ctlUploadFlag != "U").Select(x => x.Ctin).Distinct())
                {
                    // Places of supply for this Ctin come out sorted. A null PlaceOfSupply forms
                    // its own group, and the default string ordering puts it first.
                    var b2brInvList = dsGstr4Annual.B2BR.Where(x => x.Ctin == b2brCTin && x.ctlUploadFlag != "U").Select(x => new { x.PlaceOfSupply }).Distinct().OrderBy(x => x.PlaceOfSupply);
                    foreach (var b2brInv in b2brInvList)
                    {
                        // One JSON entry per Ctin and place-of-supply pair.
                        GSTR4AnnualJson.B2brJson b2brJson = new GSTR4AnnualJson.B2brJson();
                        b2brJson.pos = b2brInv?.PlaceOfSupply ?? "";
                        b2brJson.ctin = b2brCTin;
                        b2brJson.itms = new List<GSTR4AnnualJson.B2brJson.B2brItem>();
                        // The filter repeats the "U" check because it reads the full B2BR list
                        // again, not the filtered groups. Lines sharing a rate stay separate.
                        foreach (var item in dsGstr4Annual.B2BR.Where(x => x.Ctin == b2brCTin && x.PlaceOfSupply == b2brInv.PlaceOfSupply && x.ctlUploadFlag != "U").OrderBy(x => x.Rate))
                        {
                            // Last line wins: the group ends with the ActionFlag of its last line
                            // in rate order.
                            b2brJson.flag = item?.ActionFlag ?? "";
                            var B2brItem = new GSTR4AnnualJson.B2brJson.B2brItem();
                            // Same two-decimal, round-to-even rule and null-to-zero rule as the
                            // B2BOR lines.
                            B2brItem = new GSTR4AnnualJson.B2brJson.B2brItem()
                            {
                                rt = (Math.Round((item?.Rate ?? 0), 2)),
                                txval = (Math.Round((item?.TaxableValue ?? 0), 2)),
                                iamt = (Math.Round((item?.IgstAmount ?? 0), 2)),
                                camt = (Math.Round((item?.CgstAmount ?? 0), 2)),
                                samt = (Math.Round((item?.SgstAmount ?? 0), 2)),
                                csamt = (Math.Round((item?.CessAmount ?? 0), 2)),
                            };
                            b2brJson.itms.Add(B2brItem);
                        }
                        // Added only after all of its rate lines are attached.
                        jGstr4Annual.b2br.Add(b2brJson);
                    }
                }
            }
        }
        /// <summary>
        /// B2BUR Details Data Assign Code
        /// </summary>
        /// <param name="dsGstr4Annual"></param>
        /// <param name="jGstr4Annual"></param>
        public static void AssignB2BURtoJson(GSTR4Annual dsGstr4Annual, GSTR4AnnualJson jGstr4Annual)
        {
            // B2BUR rows carry no Ctin, so the grouping key is the whole header instead: reverse
            // charge, place of supply, trade name, supply type and counterparty PAN. A null or
            // empty list leaves jGstr4Annual.b2bur untouched.
            if (dsGstr4Annual.B2BUR?.Count > 0)
            {
                // Replaced wholesale; it is an empty list when every row is flagged "U".
                jGstr4Annual.b2bur = new List<GSTR4AnnualJson.B2burJson>();
                // Two rows that differ only in TradeName or SupplyType start separate JSON
                // entries. Groups are ordered by place of supply, then by PAN. Example: rows
                // (place X, PAN P2) and (place X, PAN P1), with all else equal, give two entries
                // in the order X/P1, then X/P2.
                foreach (var b2burInv in dsGstr4Annual.B2BUR.Where(x=>x.ctlUploadFlag != "U").Select(x => new { x.ReverseCharge, x.PlaceOfSupply, x.TradeName, x.SupplyType, x.CounterpartyPAN }).Distinct().OrderBy(x => x.PlaceOfSupply).ThenBy(x => x.CounterpartyPAN))
                {
                    GSTR4AnnualJson.B2burJson b2burJson = new GSTR4AnnualJson.B2burJson();
                    // b2burInv comes from Select and is never null. The fallbacks only turn null
                    // header fields into empty strings in the JSON.
                    b2burJson.rchrg = b2burInv?.ReverseCharge ?? "";
                    b2burJson.sply_ty = b2burInv?.SupplyType ?? "";
                    b2burJson.pos = b2burInv?.PlaceOfSupply ?? "";
                    b2burJson.trdnm = b2burInv?.TradeName ?? "";
                    b2burJson.cpan = b2burInv?.CounterpartyPAN ?? "";
                    b2burJson.itms = new List<GSTR4AnnualJson.B2burJson.B2burItem>();
                    // Lines match on all five header fields with ==, so they line up exactly with
                    // the group key above, including fields that are null. ActionFlag is not part
                    // of the key, so rows with different flags can share one group.
                    foreach (var item in dsGstr4Annual.B2BUR.Where(x => x.ReverseCharge == b2burInv.ReverseCharge && x.PlaceOfSupply == b2burInv.PlaceOfSupply && x.SupplyType == b2burInv.SupplyType && x.TradeName == b2burInv.TradeName && x.CounterpartyPAN == b2burInv.CounterpartyPAN && x.ctlUploadFlag != "U").OrderBy(x => x.Rate))
                    {
                        // The group takes the ActionFlag of its last line in rate order.
                        b2burJson.flag = item?.ActionFlag ?? "";

                        var b2burItem = new GSTR4AnnualJson.B2burJson.B2burItem();
                        // Amounts are rounded to two decimals and a null amount becomes 0.
                        b2burItem = new GSTR4AnnualJson.B2burJson.B2burItem()
                        {
                            rt = (Math.Round((item?.Rate ?? 0), 2)),
                            txval = (Math.Round((item?.TaxableValue ?? 0), 2)),
                            camt = (Math.Round((item?.CgstAmount ?? 0), 2)),
                            samt = (Math.Round((item?.SgstAmount ?? 0), 2)),
                            csamt = (Math.Round((item?.CessAmount ?? 0), 2)),
                            iamt = (Math.Round((item?.IgstAmount ?? 0), 2))
                        };
                        b2burJson.itms.Add(b2burItem);
                    }
                    // One entry per distinct header, added after all of its lines.
                    jGstr4Annual.b2bur.Add(b2burJson);
                }
            }
        }
        /// <summary>
        /// IMPS Details Data Assign Code
        /// </summary>
        /// <param name="dsGstr4Annual"></param>
        /// <param name="jGstr4Annual"></param>
        public static void AssignIMPStoJson(GSTR4Annual dsGstr4Annual, GSTR4AnnualJson jGstr4Annual)
        {
            // Imps rows have no counterparty, so one JSON entry is built per distinct place of
            // supply. A null or empty list leaves jGstr4Annual.imps as it was.
            if (dsGstr4Annual.Imps?.Count > 0)
            {
                // Replaced wholesale; it ends as an empty list if every row is flagged "U".
                jGstr4Annual.imps = new List<GSTR4AnnualJson.ImpsJson>();
                // Places of supply are sorted, and a null place forms a group of its own.
                foreach (var imps in dsGstr4Annual.Imps.Where(x => x.ctlUploadFlag != "U").Select(x => new { x.PlaceOfSupply }).Distinct().OrderBy(x => x.PlaceOfSupply))
                {
                    GSTR4AnnualJson.ImpsJson impsJson = new GSTR4AnnualJson.ImpsJson();
                    // A null place is written as an empty string.
                    impsJson.pos = imps?.PlaceOfSupply ?? "";
                    impsJson.itms = new List<GSTR4AnnualJson.ImpsJson.ImpsItem>();
                    // Items are picked by place of supply, skipping rows marked "U", and written
                    // in ascending rate order.
                    foreach (var item in dsGstr4Annual.Imps.Where(x => x.PlaceOfSupply == imps.PlaceOfSupply && x.ctlUploadFlag != "U").OrderBy(x => x.Rate))
                    {
                        // Overwritten on each line, so the group keeps the last line's ActionFlag.
                        impsJson.flag = item?.ActionFlag ?? "";

                        var impsItem = new GSTR4AnnualJson.ImpsJson.ImpsItem();
                        // Only rate, taxable value, IGST and cess are written, each rounded to two
                        // decimals with nulls as 0. CGST or SGST held on the row is not carried
                        // into this section.
                        impsItem = new GSTR4AnnualJson.ImpsJson.ImpsItem()
                        {
                            rt = Math.Round((item?.Rate ?? 0), 2),
                            txval = Math.Round((item?.TaxableValue ?? 0), 2),
                            iamt = Math.Round((item?.IgstAmount ?? 0), 2),
                            csamt = Math.Round((item?.CessAmount ?? 0), 2),
                        };
                        impsJson.itms.Add(impsItem);
                    }
                    // One entry per place of supply, in sorted order.
                    jGstr4Annual.imps.Add(impsJson);
                }
            }
        }
        #endregion ( Economic Operator B2B Data )

        #region ( Supply Line Item wise Data )
        /// <summary>
        /// Out Supply Line Item wise Data Assign To Json File
        /// </summary>
        /// <param name="dsGstr4Annual"></param>
        /// <param name="jGstr4Annual"></param>
        public static void AssignOutSupplytoJson(GSTR4Annual dsGstr4Annual, GSTR4AnnualJson jGstr4Annual)
        {
            // Out-supply rows are written one-for-one in source order, with no grouping, sorting
            // or merging. Rows flagged "U" are skipped, and a null or empty list leaves
            // jGstr4Annual.outsupply untouched.
            if (dsGstr4Annual.OutSupply?.Count > 0)
            {
                // Replaces any earlier outsupply list.
                jGstr4Annual.outsupply = new List<GSTR4AnnualJson.OutSupplyJson>();
                foreach (var item in dsGstr4Annual.OutSupply.Where(x=>x.ctlUploadFlag != "U"))
                {
                    var outSupplyItem = new GSTR4AnnualJson.OutSupplyJson();
                    // Only rate and taxable value reach the JSON, both rounded to two decimals;
                    // tax amounts on the row are left out. Example: Rate null and TaxableValue
                    // 1000.456 give rt 0 and txval 1000.46.
                    outSupplyItem = new GSTR4AnnualJson.OutSupplyJson()
                    {
                        rt = Math.Round((item?.Rate ?? 0), 2),
                        txval = Math.Round((item?.TaxableValue ?? 0), 2),
                    };
                    jGstr4Annual.outsupply.Add(outSupplyItem);
                }
            }
        }
        #endregion ( Supply Line Item wise Data Code )

        #region ( Offset For File )
        /// <summary>
        /// Copies each offset record into a new offset.bal_paid list, one entry per record in
        /// source order. Unlike the Assign methods above, it filters no rows and rounds no amounts.
        /// A null or empty OffsetDetails leaves jGstr4Annual.offset untouched.
        /// </summary>
        public static void AssignOffsetForFileToJson(GSTR4AnnualReturnSummary dsGstr4Annual, GSTR4AnnualSummaryJson jGstr4Annual)
        {
            if (dsGstr4Annual.OffsetDetails?.Count > 0)
            {
                // A new OffsetDetail replaces any earlier one, so whatever the previous offset
                // object held is dropped along with its list.
                jGstr4Annual.offset = new GSTR4AnnualSummaryJson.OffsetDetail();
                jGstr4Annual.offset.bal_paid = new List<GSTR4AnnualSummaryJson.OffsetDetail.BalancePaid>();
                foreach (GSTR4AnnualReturnSummary.OffsetDtls OffsetData in dsGstr4Annual.OffsetDetails)
                {
                    GSTR4AnnualSummaryJson.OffsetDetail.BalancePaid offsetJson = new GSTR4AnnualSummaryJson.OffsetDetail.BalancePaid();
                    // The transaction code is copied as it is, null included.
                    offsetJson.trancd = OffsetData.TransactionCode;

                    // TransactionDate is nullable. When it is null, trandate is not assigned and
                    // keeps whatever value the new BalancePaid starts with.
                    if (OffsetData.TransactionDate != null)
                    {
                        offsetJson.trandate = (DateTime)OffsetData.TransactionDate;
                    }
                    // A null amount becomes 0. Values pass through unrounded, so 12.345 stays
                    // 12.345 in the JSON.
                    offsetJson.ipd = OffsetData?.IgstPaid ?? 0;
                    offsetJson.cpd = OffsetData?.CgstPaid ?? 0;
                    offsetJson.spd = OffsetData?.SgstPaid ?? 0;
                    offsetJson.cspd = OffsetData?.CessPaid ?? 0;
                    offsetJson.i_intrpd = OffsetData?.IgstInterestPaid ?? 0;
                    offsetJson.c_intrpd = OffsetData?.CgstInterestPaid ?? 0;
                    offsetJson.s_intrpd = OffsetData?.SgstInterestPaid ?? 0;
                    offsetJson.cs_intrpd = OffsetData?.CessInterestPaid ?? 0;
                    // The late-fee fields cover only SGST and CGST; there are no IGST or cess
                    // late-fee values here.
                    offsetJson.s_lfeepd = OffsetData?.SgstLateFeePaid ?? 0;
                    offsetJson.c_lfeepd = OffsetData?.CgstLateFeePaid ?? 0;
                    // Entries keep the order of OffsetDetails.
                    jGstr4Annual.offset.bal_paid.Add(offsetJson);
                }
            }
        }
        #endregion ( Offset For File )

        #endregion ( Assign Data To Json )

        #region ( Extact Data From Json )

        #region ( Economic Operator B2B Data )
        /// <summary>
        /// B2BOR Extract Data From Json
        /// </summary>
        /// <param name="jGSTR4ANNUAL"></param>
        /// <param name="dsGstr4Annual"></param>
        public static void ExtractB2borFromJSon(GSTR4AnnualJson jGSTR4ANNUAL, GSTR4Annual dsGstr4Annual)
        {
            // The result is built in this new collection and assigned at the end, so any rows
            // already in B2BOR are discarded. When the JSON section is null or empty, the model
            // ends with an empty collection, not its old rows.
            ObservableCollection<GSTR4Annual.B2borInvoices> invoice = new ObservableCollection<GSTR4Annual.B2borInvoices>();
            // b2b section
            if (jGSTR4ANNUAL.b2bor?.Count > 0)
            {
                if (dsGstr4Annual.B2BOR == null)
                {
                    dsGstr4Annual.B2BOR = new ObservableCollection<GSTR4Annual.B2borInvoices>();
                }
                // Flattens the nested JSON: the header fields of each group are copied onto every
                // row made from it.
                foreach (GSTR4AnnualJson.B2borJson item in jGSTR4ANNUAL.b2bor)
                {
                    // A group whose itms is null still yields one row holding only the header
                    // (Ctin, flag, place of supply, trade name, checksum), with no rate or amounts
                    // set. A group whose itms is an empty list yields no row at all, so that
                    // header is lost.
                    if (item.itms == null)
                    {
                        GSTR4Annual.B2borInvoices invList = new GSTR4Annual.B2borInvoices();
                        invList.Ctin = item?.ctin ?? "";
                        invList.ActionFlag = item?.flag ?? "";
                        invList.PlaceOfSupply = item?.pos ?? "";
                        invList.TradeName = item?.trdnm ?? "";
                        invList.Checksum = item?.chksum ?? "";
                        invoice.Add(invList);
                    }
                    else
                    {
                        // One model row per rate line: a group with three items becomes three rows
                        // that share the same Ctin, flag and checksum.
                        foreach (GSTR4AnnualJson.B2borJson.B2borItem spRateReg in item.itms)
                        {
                            GSTR4Annual.B2borInvoices invList = new GSTR4Annual.B2borInvoices();
                            invList.Ctin = item?.ctin ?? "";
                            invList.ActionFlag = item?.flag ?? "";
                            invList.PlaceOfSupply = item?.pos ?? "";
                            invList.TradeName = item?.trdnm ?? "";
                            invList.Checksum = item?.chksum ?? "";
                            // A missing JSON amount becomes 0 on the row. No rounding is applied,
                            // so values arrive exactly as the JSON held them.
                            invList.TaxableValue = spRateReg?.txval ?? 0;
                            invList.Rate = spRateReg?.rt ?? 0;
                            invList.IgstAmount = spRateReg?.iamt ?? 0;
                            invList.CgstAmount = spRateReg?.camt ?? 0;
                            invList.SgstAmount = spRateReg?.samt ?? 0;
                            invList.CessAmount = spRateReg?.csamt ?? 0;
                            invoice.Add(invList);
                        }
                    }
                }
            }
            // Replaces the model list in one step.
            dsGstr4Annual.B2BOR = invoice;
        }
        /// <summary>
        /// B2BR Extract Data From Json
        /// </summary>
        /// <param name="jGSTR4ANNUAL"></param>
        /// <param name="dsGstr4Annual"></param>
        public static void ExtractB2brFromJSon(GSTR4AnnualJson jGSTR4ANNUAL, GSTR4Annual dsGstr4Annual)
        {
            // Same flattening as the B2BOR extract: one row per JSON item carrying its group's
            // header, a header-only row when itms is null, and no row when itms is empty. B2BR is
            // replaced at the end even when the JSON section is missing, which leaves it as an
            // empty collection.
            ObservableCollection<GSTR4Annual.B2brInvoices> invoice = new ObservableCollection<GSTR4Annual.B2brInvoices>();
            if (jGSTR4ANNUAL.b2br?.Count > 0)
            {
                if (dsGstr4Annual.B2BR == null)
                {
                    dsGstr4Annual.B2BR = new ObservableCollection<GSTR4Annual.B2brInvoices>();
                }
                foreach (GSTR4AnnualJson.B2brJson item in jGSTR4ANNUAL.b2br)
                {
                    // Header-only row; rate and amounts are not set.
                    if (item.itms == null)
                    {
                        GSTR4Annual.B2brInvoices invList = new GSTR4Annual.B2brInvoices();
                        invList.Ctin = item?.ctin ?? "";
                        invList.ActionFlag = item?.flag ?? "";
                        invList.TradeName = item?.trdnm ?? "";
                        invList.Checksum = item?.chksum ?? "";
                        invList.PlaceOfSupply = item?.pos ?? "";
                        invoice.Add(invList);
                    }
                    else
                    {
                        // Each item becomes its own row. Null amounts become 0, and values are not
                        // rounded.
                        foreach (GSTR4AnnualJson.B2brJson.B2brItem spRateReg in item.itms)
                        {
                            GSTR4Annual.B2brInvoices invList = new GSTR4Annual.B2brInvoices();
                            invList.Ctin = item?.ctin ?? "";
                            invList.ActionFlag = item?.flag ?? "";
                            invList.TradeName = item?.trdnm ?? "";
                            invList.Checksum = item?.chksum ?? "";
                            invList.PlaceOfSupply = item?.pos ?? "";
                            invList.TaxableValue = spRateReg?.txval ?? 0;
                            invList.Rate = spRateReg?.rt ?? 0;
                            invList.IgstAmount = spRateReg?.iamt ?? 0;
                            invList.CgstAmount = spRateReg?.camt ?? 0;
                            invList.SgstAmount = spRateReg?.samt ?? 0;
                            invList.CessAmount = spRateReg?.csamt ?? 0;
                            invoice.Add(invList);
                        }
                    }
                }
            }
            // Old B2BR rows are dropped here.
            dsGstr4Annual.B2BR = invoice;
        }

        /// <summary>
        /// B2BUR Extract Data From Json
        /// </summary>
        /// <param name="jGSTR4ANNUAL"></param>
        /// <param name="dsGstr4Annual"></param>
        public static void ExtractB2burFromJSon(GSTR4AnnualJson jGSTR4ANNUAL, GSTR4Annual dsGstr4Annual)
        {
            // Flattens the B2BUR section the same way. Each row repeats its group's reverse
            // charge, place of supply, trade name, supply type and PAN. B2BUR is replaced at the
            // end, and it is empty when the JSON has no b2bur entries.
            ObservableCollection<GSTR4Annual.B2burInvoices> invoice = new ObservableCollection<GSTR4Annual.B2burInvoices>();
            if (jGSTR4ANNUAL.b2bur?.Count > 0)
            {
                if (dsGstr4Annual.B2BUR == null)
                {
                    dsGstr4Annual.B2BUR = new ObservableCollection<GSTR4Annual.B2burInvoices>();
                }
                foreach (GSTR4AnnualJson.B2burJson item in jGSTR4ANNUAL.b2bur)
                {
                    // When itms is null, one row carries only the header fields and checksum.
                    if (item.itms == null)
                    {
                        GSTR4Annual.B2burInvoices invList = new GSTR4Annual.B2burInvoices();
                        invList.ActionFlag = item?.flag ?? "";
                        invList.ReverseCharge = item?.rchrg ?? "";
                        invList.PlaceOfSupply = item?.pos ?? "";
                        invList.TradeName = item?.trdnm ?? "";
                        invList.SupplyType = item?.sply_ty ?? "";
                        invList.CounterpartyPAN = item?.cpan ?? "";
                        invList.Checksum = item?.chksum ?? "";
                        invoice.Add(invList);
                    }
                    else
                    {
                        // One row per item. Copying all header fields back onto each row lets
                        // AssignB2BURtoJson regroup them by the same five fields.
                        foreach (GSTR4AnnualJson.B2burJson.B2burItem spRateReg in item.itms)
                        {
                            GSTR4Annual.B2burInvoices invList = new GSTR4Annual.B2burInvoices();
                            invList.ActionFlag = item?.flag ?? "";
                            invList.ReverseCharge = item?.rchrg ?? "";
                            invList.PlaceOfSupply = item?.pos ?? "";
                            invList.TradeName = item?.trdnm ?? "";
                            invList.SupplyType = item?.sply_ty ?? "";
                            invList.CounterpartyPAN = item?.cpan ?? "";
                            invList.TaxableValue = spRateReg?.txval ?? 0;
                            invList.Rate = spRateReg?.rt ?? 0;
                            invList.IgstAmount = spRateReg?.iamt ?? 0;
                            invList.CgstAmount = spRateReg?.camt ?? 0;
                            invList.SgstAmount = spRateReg?.samt ?? 0;
                            invList.CessAmount = spRateReg?.csamt ?? 0;
                            invoice.Add(invList);
                        }
                    }
                }
            }
            // Any earlier B2BUR rows are dropped.
            dsGstr4Annual.B2BUR = invoice;
        }

        /// <summary>
        /// IMPS Extract Data From Json
        /// </summary>
        /// <param name="jGSTR4ANNUAL"></param>
        /// <param name="dsGstr4Annual"></param>
        public static void ExtractImpsFromJSon(GSTR4AnnualJson jGSTR4ANNUAL, GSTR4Annual dsGstr4Annual)
        {
            // Flattens the imps section into one row per item, keyed only by place of supply. Imps
            // is replaced at the end, including with an empty collection when the JSON has none.
            ObservableCollection<GSTR4Annual.ImpsInvoices> invoice = new ObservableCollection<GSTR4Annual.ImpsInvoices>();
            // imps section
            if (jGSTR4ANNUAL.imps?.Count > 0)
            {
                if (dsGstr4Annual.Imps == null)
                {
                    dsGstr4Annual.Imps = new ObservableCollection<GSTR4Annual.ImpsInvoices>();
                }
                foreach (GSTR4AnnualJson.ImpsJson item in jGSTR4ANNUAL.imps)
                {

                    // A group without itms becomes a single row with checksum, flag and place of
                    // supply only.
                    if (item.itms == null)
                    {
                        GSTR4Annual.ImpsInvoices invList = new GSTR4Annual.ImpsInvoices();
                        invList.CheckSum = item?.chksum ?? "";
                        invList.ActionFlag = item?.flag ?? "";
                        invList.PlaceOfSupply = item?.pos ?? "";
                        invoice.Add(invList);
                    }
                    else
                    {
                        // Only taxable value, rate, IGST and cess are set on each row; CGST and
                        // SGST are not assigned here.
                        foreach (GSTR4AnnualJson.ImpsJson.ImpsItem spRateReg in item.itms)
                        {
                            GSTR4Annual.ImpsInvoices invList = new GSTR4Annual.ImpsInvoices();
                            invList.ActionFlag = item?.flag ?? "";
                            invList.CheckSum = item?.chksum ?? "";
                            invList.PlaceOfSupply = item?.pos ?? "";
                            invList.TaxableValue = spRateReg?.txval ?? 0;
                            invList.Rate = spRateReg?.rt ?? 0;
                            invList.IgstAmount = spRateReg?.iamt ?? 0;
                            invList.CessAmount = spRateReg?.csamt ?? 0;
                            invoice.Add(invList);
                        }

                    }
                }
            }
            // Earlier Imps rows are discarded.
            dsGstr4Annual.Imps = invoice;
        }

        #endregion ( Economic Operator B2B Data )

        #region ( Supply Line Item wise Data )
        /// <summary>
        /// In Supply Line Item wise Data Extract From Json File
        /// </summary>
        /// <param name="jGSTR4ANNUAL"></param>
        /// <param name="dsGstr4Annual"></param>
        public static void ExtractInSupplyFromJSon(GSTR4AnnualJson jGSTR4ANNUAL, GSTR4Annual dsGstr4Annual)
        {
            // Inward supply has no grouping in the JSON: one model row per entry, in JSON order,
            // with all four tax amounts copied and nulls turned into 0. The collection is replaced
            // even when the JSON has no insupply entries, which empties it.
            ObservableCollection<GSTR4Annual.InwardSupply> invoice = new ObservableCollection<GSTR4Annual.InwardSupply>();
            if (jGSTR4ANNUAL.insupply?.Count > 0)
            {
                if (dsGstr4Annual.InSupply == null)
                {
                    dsGstr4Annual.InSupply = new ObservableCollection<GSTR4Annual.InwardSupply>();
                }
                foreach (GSTR4AnnualJson.InSupplyJson item in jGSTR4ANNUAL.insupply)
                {
                    // One row per JSON entry; values are not rounded.
                    GSTR4Annual.InwardSupply invList = new GSTR4Annual.InwardSupply();
                    invList.Rate = item?.rt ?? 0;
                    invList.TaxableValue = item?.txval ?? 0;
                    invList.IgstAmount = item?.iamt ?? 0;
                    invList.CgstAmount = item?.camt ?? 0;
                    invList.SgstAmount = item?.samt ?? 0;
                    invList.CessAmount = item?.csamt ?? 0;
                    invoice.Add(invList);
                }
            }
            // Replaces any earlier InSupply rows.
            dsGstr4Annual.InSupply = invoice;
        }
        /// <summary>
        /// Out Supply Line Item wise Data Extract From Json File
        /// </summary>
        /// <param name="jGSTR4ANNUAL"></param>
        /// <param name="dsGstr4Annual"></param>
        public static void ExtractOutSupplyFromJSon(GSTR4AnnualJson jGSTR4ANNUAL, GSTR4Annual dsGstr4Annual)
        {
            // One model row per outsupply entry, in JSON order, with null values as 0. JSON
            // written by AssignOutSupplytoJson carries no tax amounts for the four amount fields
            // here to read. OutSupply is replaced even when the section is empty.
            ObservableCollection<GSTR4Annual.OutwardSupply> invoice = new ObservableCollection<GSTR4Annual.OutwardSupply>();
            if (jGSTR4ANNUAL.outsupply?.Count > 0)
            {
                if (dsGstr4Annual.OutSupply == null)
                {
                    dsGstr4Annual.OutSupply = new ObservableCollection<GSTR4Annual.OutwardSupply>();
                }
                foreach (GSTR4AnnualJson.OutSupplyJson item in jGSTR4ANNUAL.outsupply)
                {
                    // Each entry maps to exactly one row.
                    GSTR4Annual.OutwardSupply invList = new GSTR4Annual.OutwardSupply();
                    invList.Rate = item?.rt ?? 0;
                    invList.TaxableValue = item?.txval ?? 0;
                    invList.IgstAmount = item?.iamt ?? 0;
                    invList.CgstAmount = item?.camt ?? 0;
                    invList.SgstAmount = item?.samt ?? 0;
                    invList.CessAmount = item?.csamt ?? 0;
                    invoice.Add(invList);
                }
            }
            // Earlier OutSupply rows are discarded.
            dsGstr4Annual.OutSupply = invoice;
        }
        #endregion ( Supply Line Item wise Data Extract From Json File )

        #region ( CMP08 Summary )
        /// <summary>
        /// Unlike the section extracts above, this replaces Cmp08SummaryData only when cmpsmry is
        /// present. With no summary in the JSON, the existing collection is kept, and it is created
        /// empty if it was null. The new collection never holds more than one CMP08Summary.
        /// </summary>
        public static void ExtractCmpSmryFromJSon(GSTR4AnnualTdsTcsCmp08SummaryJson jGstr4AnnualTdsTcsSummary, GSTR4Annual dsGstr4Annual)
        {
            ObservableCollection<GSTR4Annual.CMP08Summary> cmp08SummaryCollection = new ObservableCollection<GSTR4Annual.CMP08Summary>();
            if (dsGstr4Annual.Cmp08SummaryData == null)
            {
                dsGstr4Annual.Cmp08SummaryData = new ObservableCollection<GSTR4Annual.CMP08Summary>();
            }
            // Without cmpsmry, nothing below runs and the model keeps its previous CMP08 data.
            if (jGstr4AnnualTdsTcsSummary.cmpsmry != null)
            {
                GSTR4AnnualTdsTcsCmp08SummaryJson.CmpSummaryJson summaryData = jGstr4AnnualTdsTcsSummary.cmpsmry;
                if ((summaryData = jGstr4AnnualTdsTcsSummary.cmpsmry) != null)
                {
                    // A single item maps the whole summary. Its four sub-blocks are each optional.
                    GSTR4Annual.CMP08Summary cmp08SummaryItem = new GSTR4Annual.CMP08Summary();
                    cmp08SummaryItem.Checksum = summaryData?.chksum ?? "";
                    cmp08SummaryItem.IsNil = summaryData?.isnil ?? "";
                    // Each block is copied only when it is present. A missing out_sup, in_sup,
                    // intr_pay or tax_pay leaves that group of fields unassigned on the new item,
                    // rather than setting them to 0.
                    if (summaryData.out_sup != null)
                    {
                        // Inside a present block, a null amount becomes 0.
                        cmp08SummaryItem.OutSupplyTaxableValue = summaryData?.out_sup?.tax_val ?? 0;
                        cmp08SummaryItem.OutSupplyIgstAmount = summaryData?.out_sup?.iamt ?? 0;
                        cmp08SummaryItem.OutSupplyCgstAmount = summaryData?.out_sup?.camt ?? 0;
                        cmp08SummaryItem.OutSupplySgstAmount = summaryData?.out_sup?.samt ?? 0;
                        cmp08SummaryItem.OutSupplyCessAmount = summaryData?.out_sup?.csamt ?? 0;

                    }
                    if (summaryData.in_sup != null)
                    {
                        cmp08SummaryItem.InwardSupplyTaxableValue = summaryData.in_sup?.tax_val ?? 0;
                        cmp08SummaryItem.InwardSupplyIgstAmount = summaryData.in_sup?.iamt ?? 0;
                        cmp08SummaryItem.InwardSupplyCgstAmount = summaryData.in_sup?.camt ?? 0;
                        cmp08SummaryItem.InwardSupplySgstAmount = summaryData.in_sup?.samt ?? 0;
                        cmp08SummaryItem.InwardSupplyCessAmount = summaryData.in_sup?.csamt ?? 0;
                    }
                    // Interest amounts are copied per tax head. Interest and tax payment carry no
                    // taxable value.
                    if (summaryData.intr_pay != null)
                    {
                        cmp08SummaryItem.InterestIgstAmount = summaryData.intr_pay?.iamt ?? 0;
                        cmp08SummaryItem.InterestCgstAmount = summaryData.intr_pay?.camt ?? 0;
                        cmp08SummaryItem.InterestSgstAmount = summaryData.intr_pay?.samt ?? 0;
                        cmp08SummaryItem.InterestCessAmount = summaryData.intr_pay?.csamt ?? 0;
                    }
                    // Tax payment follows the same pattern as interest.
                    if (summaryData.tax_pay != null)
                    {
                        cmp08SummaryItem.TaxPaymentIgstAmount = summaryData.tax_pay?.iamt ?? 0;
                        cmp08SummaryItem.TaxPaymentCgstAmount = summaryData.tax_pay?.camt ?? 0;
                        cmp08SummaryItem.TaxPaymentSgstAmount = summaryData.tax_pay?.samt ?? 0;
                        cmp08SummaryItem.TaxPaymentCessAmount = summaryData.tax_pay?.csamt ?? 0;
                    }
                    cmp08SummaryCollection.Add(cmp08SummaryItem);
                }
                // Replaces the model collection with the single-item list.
                dsGstr4Annual.Cmp08SummaryData = cmp08SummaryCollection;
            }
        }
        #endregion ( CMP08 Summary )

        #region ( TDS & TCS Summary )
        /// <summary>
        /// Runs only when tdstcs has entries, so an empty or missing list keeps whatever
        /// TdsTcsSummaryData held. Otherwise the collection is replaced by one row per entry, in
        /// JSON order.
        /// </summary>
        public static void ExtractTdsTcsFromJSon(GSTR4AnnualTdsTcsCmp08SummaryJson jGstr4AnnualTdsTcsSummary, GSTR4Annual dsGstr4Annual)
        {
            if (jGstr4AnnualTdsTcsSummary.tdstcs?.Count > 0)
            {
                ObservableCollection<GSTR4Annual.TDSTCSSummary> tdsTcsSummaryCollection = new ObservableCollection<GSTR4Annual.TDSTCSSummary>();
                if (dsGstr4Annual.TdsTcsSummaryData == null)
                {
                    dsGstr4Annual.TdsTcsSummaryData = new ObservableCollection<GSTR4Annual.TDSTCSSummary>();
                }
                foreach (GSTR4AnnualTdsTcsCmp08SummaryJson.TdsTcsJson item in jGstr4AnnualTdsTcsSummary.tdstcs)
                {
                    // Only Ctin, gross value, CGST and SGST are copied. A null Ctin becomes an
                    // empty string and a null amount becomes 0.
                    GSTR4Annual.TDSTCSSummary tdsTcsSummaryItem = new GSTR4Annual.TDSTCSSummary();
                    tdsTcsSummaryItem.Ctin = item?.ctin ?? "";
                    tdsTcsSummaryItem.GrossValue = item?.gross_val ?? 0;
                    tdsTcsSummaryItem.CgstAmount = item?.camt ?? 0;
                    tdsTcsSummaryItem.SgstAmount = item?.samt ?? 0;
                    tdsTcsSummaryCollection.Add(tdsTcsSummaryItem);
                }
                // Old TDS/TCS rows are dropped only on this path.
                dsGstr4Annual.TdsTcsSummaryData = tdsTcsSummaryCollection;
            }
        }
        #endregion ( TDS & TCS Summary )

        #region ( GSTR-4 Annual ITC Cash Balance Detail )
        /// <summary>
        /// Fills an existing ItcCashBalanceDetails in place rather than creating a new one. Only
        /// the cash_bal part of the JSON is read.
        /// </summary>
        public static void ExtractCashItcBalanceDetail(CashITCBalanceJson CashItcBalanceJson, GSTR4Annual.ItcCashBalanceDetails dsGstr4AnnualItcCashBalance)
        {
            // The date is the local clock at the time of the call, not a value from the JSON. In a
            // .NET custom format the "/" is replaced by the current culture's date separator, so
            // the text depends on the thread culture as well as on the clock.
            dsGstr4AnnualItcCashBalance.BalanceAsOnDate = DateTime.Now.ToString("dd/MM/yyyy");
            dsGstr4AnnualItcCashBalance.GSTIN = CashItcBalanceJson.gstin;
            
            // Each field gets the JSON value or null. The ?. chain yields null if cash_bal, the
            // tax-head object or the field itself is missing, and the conditional passes that null
            // on, so absent data stays null instead of becoming 0.
            dsGstr4AnnualItcCashBalance.Cash_CessFee = CashItcBalanceJson?.cash_bal?.cess?.fee == null ? null : (CashItcBalanceJson?.cash_bal?.cess?.fee);
            dsGstr4AnnualItcCashBalance.Cash_CessInterest = CashItcBalanceJson?.cash_bal?.cess?.intr == null ? null : (CashItcBalanceJson?.cash_bal?.cess?.intr);
            dsGstr4AnnualItcCashBalance.Cash_CessOther = CashItcBalanceJson?.cash_bal?.cess?.oth == null ? null : (CashItcBalanceJson?.cash_bal?.cess?.oth);
            dsGstr4AnnualItcCashBalance.Cash_CessPenality = CashItcBalanceJson?.cash_bal?.cess?.pen == null ? null : (CashItcBalanceJson?.cash_bal?.cess?.pen);
            dsGstr4AnnualItcCashBalance.Cash_CessTax = CashItcBalanceJson?.cash_bal?.cess?.tx == null ? null : (CashItcBalanceJson?.cash_bal?.cess?.tx);
            // The total balance comes from cash_bal's own cess_tot_bal field, not from the cess
            // object, so it can be present even when cess is null.
            dsGstr4AnnualItcCashBalance.Cash_CessTotalBalance = CashItcBalanceJson?.cash_bal?.cess_tot_bal == null ? null : (CashItcBalanceJson?.cash_bal?.cess_tot_bal);

            // CGST uses the same five parts (fee, interest, other, penalty, tax) plus a total
            // taken from cash_bal.
            dsGstr4AnnualItcCashBalance.Cash_CgstFee = CashItcBalanceJson?.cash_bal?.cgst?.fee == null ? null : (CashItcBalanceJson?.cash_bal?.cgst?.fee);
            dsGstr4AnnualItcCashBalance.Cash_CgstInterest = CashItcBalanceJson?.cash_bal?.cgst?.intr == null ? null : (CashItcBalanceJson?.cash_bal?.cgst?.intr);
            dsGstr4AnnualItcCashBalance.Cash_CgstOther = CashItcBalanceJson?.cash_bal?.cgst?.oth == null ? null : (CashItcBalanceJson?.cash_bal?.cgst?.oth);
            dsGstr4AnnualItcCashBalance.Cash_CgstPenality = CashItcBalanceJson?.cash_bal?.cgst?.pen == null ? null : (CashItcBalanceJson?.cash_bal?.cgst?.pen);
            dsGstr4AnnualItcCashBalance.Cash_CgstTax = CashItcBalanceJson?.cash_bal?.cgst?.tx == null ? null : (CashItcBalanceJson?.cash_bal?.cgst?.tx);
            dsGstr4AnnualItcCashBalance.Cash_CgstTotalBalance = CashItcBalanceJson?.cash_bal?.cgst_tot_bal == null ? null : (CashItcBalanceJson?.cash_bal?.cgst_tot_bal);

            // The IGST fields follow the same pattern, with the total from igst_tot_bal.
            dsGstr4AnnualItcCashBalance.Cash_IgstFee = CashItcBalanceJson?.cash_bal?.igst?.fee == null ? null : (CashItcBalanceJson?.cash_bal?.igst?.fee);
            dsGstr4AnnualItcCashBalance.Cash_IgstInterest = CashItcBalanceJson?.cash_bal?.igst?.intr == null ? null : (CashItcBalanceJson?.cash_bal?.igst?.intr);
            dsGstr4AnnualItcCashBalance.Cash_IgstOther = CashItcBalanceJson?.cash_bal?.igst?.oth == null ? null : (CashItcBalanceJson?.cash_bal?.igst?.oth);
            dsGstr4AnnualItcCashBalance.Cash_IgstPenality = CashItcBalanceJson?.cash_bal?.igst?.pen == null ? null : (CashItcBalanceJson?.cash_bal?.igst?.pen);
            dsGstr4AnnualItcCashBalance.Cash_IgstTax = CashItcBalanceJson?.cash_bal?.igst?.tx == null ? null : (CashItcBalanceJson?.cash_bal?.igst?.tx);
            dsGstr4AnnualItcCashBalance.Cash_IgstTotalBalance = CashItcBalanceJson?.cash_bal?.igst_tot_bal == null ? null : (CashItcBalanceJson?.cash_bal?.igst_tot_bal);

            // The SGST fields follow the same pattern, with the total from sgst_tot_bal.
            dsGstr4AnnualItcCashBalance.Cash_SgstFee = CashItcBalanceJson?.cash_bal?.sgst?.fee == null ? null : (CashItcBalanceJson?.cash_bal?.sgst?.fee);
            dsGstr4AnnualItcCashBalance.Cash_SgstInterest = CashItcBalanceJson?.cash_bal?.sgst?.intr == null ? null : (CashItcBalanceJson?.cash_bal?.sgst?.intr);
            dsGstr4AnnualItcCashBalance.Cash_SgstOther = CashItcBalanceJson?.cash_bal?.sgst?.oth == null ? null : (CashItcBalanceJson?.cash_bal?.sgst?.oth);
            dsGstr4AnnualItcCashBalance.Cash_SgstPenality = CashItcBalanceJson?.cash_bal?.sgst?.pen == null ? null : (CashItcBalanceJson?.cash_bal?.sgst?.pen);
            dsGstr4AnnualItcCashBalance.Cash_SgstTax = CashItcBalanceJson?.cash_bal?.sgst?.tx == null ? null : (CashItcBalanceJson?.cash_bal?.sgst?.tx);
            dsGstr4AnnualItcCashBalance.Cash_SgstTotalBalance = CashItcBalanceJson?.cash_bal?.sgst_tot_bal == null ? null : (CashItcBalanceJson?.cash_bal?.sgst_tot_bal);
            dsGstr4AnnualItcCashBalance.GSTIN = CashItcBalanceJson?.gstin;
        }
        #endregion ( GSTR-4 Annual ITC Cash Balance Detail )

        #endregion ( Extact Data From Json )

        #region ( GSTR-4 Annual Summary Panal)
        /// <summary>
        /// B2BOR Summary Panel Data Bind
        /// </summary>
        /// <returns></returns>
        public static GSTRSummaryPanelModel GetB2BORSummary(GSTR4Annual gstr4)
        {
            // Builds the B2BOR panel as display strings. gstr4 and its B2BOR list must both be
            // non-null here, because ViewMode and the supplier count read them without ?.
            GSTRSummaryPanelModel inwardSummaryPanelModel = new GSTRSummaryPanelModel();
            #region ( Number Of Suppier & No Of Records )

            inwardSummaryPanelModel.SectionTitle = "B2BOR";
            inwardSummaryPanelModel.ViewMode = gstr4.ViewMode;
            // Suppliers are the distinct non-null Ctin values, so two rows for the same Ctin at
            // different rates count once.
            inwardSummaryPanelModel.NoOfSupplier = gstr4.B2BOR.Where(x => x.Ctin != null).Select(x => x.Ctin).Distinct().Count().ToString();
            // A record is a distinct (Ctin, place of supply, rate, taxable value) combination
            // among rows with at least one of these set. Rows that repeat all four count once
            // here, yet the totals below add every one of them: two identical rows with taxable
            // value 100 give 1 record but a taxable total of 200.00.
            inwardSummaryPanelModel.NoOfRecords = gstr4?.B2BOR?.Where(x => x.Ctin != null || x.PlaceOfSupply != null || x.Rate != null || x.TaxableValue != null)
                                                                .Select(x => new { x.Ctin, x.PlaceOfSupply, x.Rate, x.TaxableValue }).Distinct().Count().ToString();
            inwardSummaryPanelModel.TotalInvoiceNoteVoucherValue = "NA";
            // The totals use the same row filter, so a row whose four key fields are all null is
            // left out of both the count and the totals, even if it holds tax amounts. Each sum is
            // rounded to two places and formatted with N2, which adds group separators by the
            // current culture: 1234567.891 shows as 1,234,567.89 under en-US.
            inwardSummaryPanelModel.TotalTaxableValue = Math.Round(Convert.ToDouble(gstr4?.B2BOR?.Where(x => x.Ctin != null || x.PlaceOfSupply != null ||
                                                                   x.Rate != null || x.TaxableValue != null).Sum(t => t.TaxableValue)), 2).ToString("N2");
            inwardSummaryPanelModel.TotalIGST = Math.Round(Convert.ToDouble(gstr4?.B2BOR?.Where(x => x.Ctin != null || x.PlaceOfSupply != null ||
                                                                        x.Rate != null || x.TaxableValue != null).Sum(t => t?.IgstAmount ?? 0)), 2).ToString("N2");
            inwardSummaryPanelModel.TotalCGST = Math.Round(Convert.ToDouble(gstr4?.B2BOR?.Where(x => x.Ctin != null || x.PlaceOfSupply != null ||
                                                                        x.Rate != null || x.TaxableValue != null).Sum(t => t?.CgstAmount ?? 0)), 2).ToString("N2");
            inwardSummaryPanelModel.TotalSGST = Math.Round(Convert.ToDouble(gstr4?.B2BOR?.Where(x => x.Ctin != null || x.PlaceOfSupply != null ||
                                                                        x.Rate != null || x.TaxableValue != null).Sum(t => t?.SgstAmount ?? 0)), 2).ToString("N2");
            inwardSummaryPanelModel.TotalCess = Math.Round(Convert.ToDouble(gstr4?.B2BOR?.Where(x => x.Ctin != null || x.PlaceOfSupply != null ||
                                                                       x.Rate != null || x.TaxableValue != null).Sum(t => t?.CessAmount ?? 0)), 2).ToString("N2");
            // Total tax is the per-row sum of the four amounts, rounded once at the end. It can
            // therefore differ by a cent from adding the displayed totals: IGST 10.004 and CGST
            // 10.004 each show as 10.00, but TotalTax shows 20.01.
            inwardSummaryPanelModel.TotalTax = Math.Round(Convert.ToDouble(gstr4?.B2BOR?.Where(x => x.Ctin != null || x.PlaceOfSupply != null ||
                                                                       x.Rate != null || x.TaxableValue != null).Sum(t => (t?.IgstAmount ?? 0) + (t?.CgstAmount ?? 0) + (t?.SgstAmount ?? 0) + (t?.CessAmount ?? 0))), 2).ToString("N2");
            #endregion ( Number Of Suppier & No Of Records )
            return inwardSummaryPanelModel;
        }
        /// <summary>
        /// B2BR Summary Panel Data Bind
        /// </summary>
        /// <returns></returns>
        public static GSTRSummaryPanelModel GetB2BRSummary(GSTR4Annual gstr4)
        {
            // Same computation as the B2BOR panel, over B2BR rows, with the same non-null
            // requirement on gstr4 and its list.
            GSTRSummaryPanelModel inwardSummaryPanelModel = new GSTRSummaryPanelModel();
            #region ( Number Of Suppier & No Of Records )

            inwardSummaryPanelModel.SectionTitle = "B2BR";
            inwardSummaryPanelModel.ViewMode = gstr4.ViewMode;
            // Distinct non-null Ctin values.
            inwardSummaryPanelModel.NoOfSupplier = gstr4.B2BR.Where(x => x.Ctin != null).Select(x => x.Ctin).Distinct().Count().ToString();
            // Duplicated key rows count once here but are summed in full below.
            inwardSummaryPanelModel.NoOfRecords = gstr4?.B2BR?.Where(x => x.Ctin != null || x.PlaceOfSupply != null || x.Rate != null || x.TaxableValue != null)
                                                                .Select(x => new { x.Ctin, x.PlaceOfSupply, x.Rate, x.TaxableValue }).Distinct().Count().ToString();
            inwardSummaryPanelModel.TotalInvoiceNoteVoucherValue = "NA";
            inwardSummaryPanelModel.TotalTaxableValue = Math.Round(Convert.ToDouble(gstr4?.B2BR?.Where(x => x.Ctin != null || x.PlaceOfSupply != null ||
                                                                   x.Rate != null || x.TaxableValue != null).Sum(t => t.TaxableValue)), 2).ToString("N2");
            inwardSummaryPanelModel.TotalIGST = Math.Round(Convert.ToDouble(gstr4?.B2BR?.Where(x => x.Ctin != null || x.PlaceOfSupply != null ||
                                                                        x.Rate != null || x.TaxableValue != null).Sum(t => t?.IgstAmount ?? 0)), 2).ToString("N2");
            inwardSummaryPanelModel.TotalCGST = Math.Round(Convert.ToDouble(gstr4?.B2BR?.Where(x => x.Ctin != null || x.PlaceOfSupply != null ||
                                                                        x.Rate != null || x.TaxableValue != null).Sum(t => t?.CgstAmount ?? 0)), 2).ToString("N2");
            inwardSummaryPanelModel.TotalSGST = Math.Round(Convert.ToDouble(gstr4?.B2BR?.Where(x => x.Ctin != null || x.PlaceOfSupply != null ||
                                                                        x.Rate != null || x.TaxableValue != null).Sum(t => t?.SgstAmount ?? 0)), 2).ToString("N2");
            inwardSummaryPanelModel.TotalCess = Math.Round(Convert.ToDouble(gstr4?.B2BR?.Where(x => x.Ctin != null || x.PlaceOfSupply != null ||
                                                                       x.Rate != null || x.TaxableValue != null).Sum(t => t?.CessAmount ?? 0)), 2).ToString("N2");
            // Rounded once after adding all four amounts per row.
            inwardSummaryPanelModel.TotalTax = Math.Round(Convert.ToDouble(gstr4?.B2BR?.Where(x => x.Ctin != null || x.PlaceOfSupply != null ||
                                                                       x.Rate != null || x.TaxableValue != null).Sum(t => (t?.IgstAmount ?? 0) + (t?.CgstAmount ?? 0) + (t?.SgstAmount ?? 0) + (t?.CessAmount ?? 0))), 2).ToString("N2");
            #endregion ( Number Of Suppier & No Of Records )
            return inwardSummaryPanelModel;
        }
        /// <summary>
        /// B2BUR Summary Panel Data Bind
        /// </summary>
        /// <returns></returns>
        public static GSTRSummaryPanelModel GetB2BURSummary(GSTR4Annual gstr4)
        {
            GSTRSummaryPanelModel inwardSummaryPanelModel = new GSTRSummaryPanelModel();
            inwardSummaryPanelModel.SectionTitle = "B2BUR";
            inwardSummaryPanelModel.ViewMode = gstr4.ViewMode;
            inwardSummaryPanelModel.NoOfSupplier = "NA";
            // Records are distinct by reverse charge, place of supply, PAN, supply type, rate and
            // taxable value; trade name is not part of the key. This row filter checks four
            // fields, while the totals below also accept rows where only PAN or supply type is
            // set, so such a row adds to the totals without being counted.
            inwardSummaryPanelModel.NoOfRecords = gstr4?.B2BUR?.Where(x => x.ReverseCharge != null || x.PlaceOfSupply != null || x.Rate != null || x.TaxableValue != null)
                                                                .Select(x => new { x.ReverseCharge, x.PlaceOfSupply, x.CounterpartyPAN, x.SupplyType, x.Rate, x.TaxableValue }).Distinct().Count().ToString();
            inwardSummaryPanelModel.TotalInvoiceNoteVoucherValue = "NA";
            // The totals filter checks six fields; each total is rounded to two places and shown
            // with N2.
            inwardSummaryPanelModel.TotalTaxableValue = Math.Round(Convert.ToDouble(gstr4?.B2BUR?.Where(x => x.ReverseCharge != null || x.PlaceOfSupply != null || x.Rate != null ||
                                                                   x.TaxableValue != null || x.CounterpartyPAN != null || x.SupplyType != null).Sum(t => t.TaxableValue)), 2).ToString("N2");
            inwardSummaryPanelModel.TotalIGST = Math.Round(Convert.ToDouble(gstr4?.B2BUR?.Where(x => x.ReverseCharge != null || x.PlaceOfSupply != null || x.Rate != null ||
                                                                        x.TaxableValue != null || x.CounterpartyPAN != null || x.SupplyType != null).Sum(t => t?.IgstAmount ?? 0)), 2).ToString("N2");
            inwardSummaryPanelModel.TotalCGST = Math.Round(Convert.ToDouble(gstr4?.B2BUR?.Where(x => x.ReverseCharge != null || x.PlaceOfSupply != null || x.Rate != null ||
                                                                        x.TaxableValue != null || x.CounterpartyPAN != null || x.SupplyType != null).Sum(t => t?.CgstAmount ?? 0)), 2).ToString("N2");
            inwardSummaryPanelModel.TotalSGST = Math.Round(Convert.ToDouble(gstr4?.B2BUR?.Where(x => x.ReverseCharge != null || x.PlaceOfSupply != null || x.Rate != null ||
                                                                        x.TaxableValue != null || x.CounterpartyPAN != null || x.SupplyType != null).Sum(t => t?.SgstAmount ?? 0)), 2).ToString("N2");
            inwardSummaryPanelModel.TotalCess = Math.Round(Convert.ToDouble(gstr4?.B2BUR?.Where(x => x.ReverseCharge != null || x.PlaceOfSupply != null || x.Rate != null ||
                                                                       x.TaxableValue != null || x.CounterpartyPAN != null || x.SupplyType != null).Sum(t => t?.CessAmount ?? 0)), 2).ToString("N2");
            // IGST, CGST, SGST and cess are added per row, then rounded once.
            inwardSummaryPanelModel.TotalTax = Math.Round(Convert.ToDouble(gstr4?.B2BUR?.Where(x => x.ReverseCharge != null || x.PlaceOfSupply != null || x.Rate != null ||
                                                                       x.TaxableValue != null || x.CounterpartyPAN != null || x.SupplyType != null).Sum(t => (t?.IgstAmount ?? 0) + (t?.CgstAmount ?? 0) + (t?.SgstAmount ?? 0) + (t?.CessAmount ?? 0))), 2).ToString("N2");
            return inwardSummaryPanelModel;
        }
        /// <summary>
        /// IMPS Summary Panel Data Bind
        /// </summary>
        /// <returns></returns>
        public static GSTRSummaryPanelModel GetImpsSummary(GSTR4Annual gstr4)
        {
            // IMPS rows carry only IGST and cess, so CGST and SGST show as "NA" and TotalTax is
            // IGST plus cess.
            GSTRSummaryPanelModel inwardSummaryPanelModel = new GSTRSummaryPanelModel();
            inwardSummaryPanelModel.SectionTitle = "IMPS";
            inwardSummaryPanelModel.ViewMode = gstr4.ViewMode;
            inwardSummaryPanelModel.NoOfSupplier = "NA";
            // Records are distinct by place of supply, rate and taxable value among rows with at
            // least one of them set.
            inwardSummaryPanelModel.NoOfRecords = gstr4?.Imps?.Where(x => x.PlaceOfSupply != null || x.Rate != null || x.TaxableValue != null)
                                                                .Select(x => new { x.PlaceOfSupply, x.Rate, x.TaxableValue }).Distinct().Count().ToString();
            inwardSummaryPanelModel.TotalInvoiceNoteVoucherValue = "NA";
            inwardSummaryPanelModel.TotalTaxableValue = Math.Round(Convert.ToDouble(gstr4?.Imps?.Where(x => x.PlaceOfSupply != null ||
                                                                   x.Rate != null || x.TaxableValue != null).Sum(t => t.TaxableValue)), 2).ToString("N2");
            inwardSummaryPanelModel.TotalIGST = Math.Round(Convert.ToDouble(gstr4?.Imps?.Where(x => x.PlaceOfSupply != null ||
                                                                        x.Rate != null || x.TaxableValue != null).Sum(t => t?.IgstAmount ?? 0)), 2).ToString("N2");
            inwardSummaryPanelModel.TotalCGST = "NA";
            inwardSummaryPanelModel.TotalSGST = "NA";
            inwardSummaryPanelModel.TotalCess = Math.Round(Convert.ToDouble(gstr4?.Imps?.Where(x => x.PlaceOfSupply != null ||
                                                                       x.Rate != null || x.TaxableValue != null).Sum(t => t?.CessAmount ?? 0)), 2).ToString("N2");
            // Rounded once after the per-row IGST plus cess sum.
            inwardSummaryPanelModel.TotalTax = Math.Round(Convert.ToDouble(gstr4?.Imps?.Where(x => x.PlaceOfSupply != null ||
                                                                       x.Rate != null || x.TaxableValue != null).Sum(t => (t?.IgstAmount ?? 0)  + (t?.CessAmount ?? 0))), 2).ToString("N2");

            return inwardSummaryPanelModel;
        }
        /// <summary>
        /// OutSupply Summary Panel Data Bind
        /// </summary>
        /// <returns></returns>
        public static GSTRSummaryPanelModel GetOutSupplySummary(GSTR4Annual gstr4)
        {
            // Outward supply has no counterparty, so the supplier count is "NA".
            GSTRSummaryPanelModel inwardSummaryPanelModel = new GSTRSummaryPanelModel();
            inwardSummaryPanelModel.SectionTitle = "Outward Supply";
            inwardSummaryPanelModel.ViewMode = gstr4.ViewMode;
            inwardSummaryPanelModel.NoOfSupplier = "NA";
            // Records are distinct (rate, taxable value) pairs: three rows at rate 5 with taxable
            // value 100 count as 1 record, while the taxable total below is 300.00.
            inwardSummaryPanelModel.NoOfRecords = gstr4?.OutSupply?.Where(x => x.Rate != null || x.TaxableValue != null)
                                                                .Select(x => new { x.Rate, x.TaxableValue }).Distinct().Count().ToString();
            inwardSummaryPanelModel.TotalInvoiceNoteVoucherValue = "NA";
            // Rows with both rate and taxable value null are left out; a null taxable value adds
            // nothing to the sum.
            inwardSummaryPanelModel.TotalTaxableValue = Math.Round(Convert.ToDouble(gstr4?.OutSupply?.Where(x =>
                                                                   x.Rate != null || x.TaxableValue != null).Sum(t => t.TaxableValue)), 2).ToString("N2");
            inwardSummaryPanelModel.TotalIGST = Math.Round(Convert.ToDouble(gstr4?.OutSupply?.Where(x =>
                                                                        x.Rate != null || x.TaxableValue != null).Sum(t => t?.IgstAmount ?? 0)), 2).ToString("N2");
            inwardSummaryPanelModel.TotalCGST = Math.Round(Convert.ToDouble(gstr4?.OutSupply?.Where(x =>
                                                                        x.Rate != null || x.TaxableValue != null).Sum(t => t?.CgstAmount ?? 0)), 2).ToString("N2");
            inwardSummaryPanelModel.TotalSGST = Math.Round(Convert.ToDouble(gstr4?.OutSupply?.Where(x =>
                                                                        x.Rate != null || x.TaxableValue != null).Sum(t => t?.SgstAmount ?? 0)), 2).ToString("N2");
            inwardSummaryPanelModel.TotalCess = Math.Round(Convert.ToDouble(gstr4?.OutSupply?.Where(x =>
                                                                       x.Rate != null || x.TaxableValue != null).Sum(t => t?.CessAmount ?? 0)), 2).ToString("N2");
            // Same four-amount total as the B2B panels, rounded once at the end.
            inwardSummaryPanelModel.TotalTax = Math.Round(Convert.ToDouble(gstr4?.OutSupply?.Where(x =>
                                                                       x.Rate != null || x.TaxableValue != null).Sum(t => (t?.IgstAmount ?? 0) + (t?.CgstAmount ?? 0) + (t?.SgstAmount ?? 0) + (t?.CessAmount ?? 0))), 2).ToString("N2");

            return inwardSummaryPanelModel;
        }
        /// <summary>
        /// InSupply Summary Panel Data Bind
        /// </summary>
        /// <returns></returns>
        public static GSTRSummaryPanelModel GetInSupplySummary(GSTR4Annual gstr4)
        {
            // Mirrors the outward supply panel over InSupply rows. A null InSupply list gives a
            // null record count and totals of 0.00.
            GSTRSummaryPanelModel inwardSummaryPanelModel = new GSTRSummaryPanelModel();
            inwardSummaryPanelModel.SectionTitle = "Inward Supply";
            inwardSummaryPanelModel.ViewMode = gstr4.ViewMode;
            inwardSummaryPanelModel.NoOfSupplier = "NA";
            // Distinct (rate, taxable value) pairs, so repeated pairs count once.
            inwardSummaryPanelModel.NoOfRecords = gstr4?.InSupply?.Where(x => x.Rate != null || x.TaxableValue != null)
                                                                .Select(x => new { x.Rate, x.TaxableValue }).Distinct().Count().ToString();
            inwardSummaryPanelModel.TotalInvoiceNoteVoucherValue = "NA";
            inwardSummaryPanelModel.TotalTaxableValue = Math.Round(Convert.ToDouble(gstr4?.InSupply?.Where(x =>
                                                                   x.Rate != null || x.TaxableValue != null).Sum(t => t.TaxableValue)), 2).ToString("N2");
            inwardSummaryPanelModel.TotalIGST = Math.Round(Convert.ToDouble(gstr4?.InSupply?.Where(x =>
                                                                        x.Rate != null || x.TaxableValue != null).Sum(t => t?.IgstAmount ?? 0)), 2).ToString("N2");
            inwardSummaryPanelModel.TotalCGST = Math.Round(Convert.ToDouble(gstr4?.InSupply?.Where(x =>
                                                                        x.Rate != null || x.TaxableValue != null).Sum(t => t?.CgstAmount ?? 0)), 2).ToString("N2");
            inwardSummaryPanelModel.TotalSGST = Math.Round(Convert.ToDouble(gstr4?.InSupply?.Where(x =>
                                                                        x.Rate != null || x.TaxableValue != null).Sum(t => t?.SgstAmount ?? 0)), 2).ToString("N2");
            inwardSummaryPanelModel.TotalCess = Math.Round(Convert.ToDouble(gstr4?.InSupply?.Where(x =>
                                                                       x.Rate != null || x.TaxableValue != null).Sum(t => t?.CessAmount ?? 0)), 2).ToString("N2");
            // Per-row sum of the four tax amounts, rounded to two places after summing.
            inwardSummaryPanelModel.TotalTax = Math.Round(Convert.ToDouble(gstr4?.InSupply?.Where(x =>
                                                                       x.Rate != null || x.TaxableValue != null).Sum(t => (t?.IgstAmount ?? 0) + (t?.CgstAmount ?? 0) + (t?.SgstAmount ?? 0) + (t?.CessAmount ?? 0))), 2).ToString("N2");

            return inwardSummaryPanelModel;
        }
        #endregion ( GSTR-4 Annual Summary Panal)
    }
}
