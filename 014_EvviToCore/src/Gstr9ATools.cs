/*
 * Converts a GSTR-9A annual return between the application's row-based model (Gstr9A and its
 * per-table collections) and the wire model GSTR9AJson, in both directions. AssignDetailstoJson
 * reads only the first row of each table collection, builds a JSON table only when a chosen set of
 * amounts is non-zero, and rounds every amount to two decimals. AssignOffsetLiability adds the
 * offset list from the liability rows. ExtractDetailsFromJson goes the other way: it replaces each
 * table collection with a new single-row collection and also loads the liability and cash-paid
 * lists, which the outbound methods do not write. ExtractCashItcBalanceDetail copies a cash
 * balance response into a flat detail object. The only shared state is ActionFlagAllowedList,
 * which controls which action flags the outbound method passes through.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    /// <summary>
    /// Stateless helper class apart from ActionFlagAllowedList. Each method writes into an object
    /// that the caller supplies and returns nothing, so callers see results only through the
    /// objects they passed in.
    /// </summary>
    public static class GSTR9ATools
    {
        #region "Object to Json"
        /// <summary>
        /// Fills jGSTR9A from gstr9A table by table. jGSTR9A must be non-null whenever gstr9A is
        /// non-null, because table5 is assigned on it with no check. Each table is built only when
        /// its gate condition finds a non-zero amount in the first row. When a gate fails, that
        /// table property is not touched at all, so a jGSTR9A reused from an earlier call keeps
        /// whatever it held for that table. IsForFile only decides whether row checksums are copied
        /// into the output.
        /// </summary>
        public static void AssignDetailstoJson(Gstr9A gstr9A, GSTR9AJson jGSTR9A, bool IsForFile)
        {
            // A null gstr9A leaves jGSTR9A exactly as it was, and no tables are created, not even
            // table5.
            if (gstr9A != null)
            {
                // Table 5 Details
                jGSTR9A.table5 = new GSTR9AJson.Table5();
                // Unlike the later tables, table5 gets an empty checksum whatever IsForFile is,
                // because it has no source row to copy a checksum from.
                jGSTR9A.table5.chksum = "";
                // The coalesce to 0 means a missing aggregate turnover is sent as zero. This value
                // is not rounded, unlike every other amount in this method.
                jGSTR9A.table5.gt = gstr9A?.AggregateTurnover ?? 0;

                // Table 6
                if (gstr9A.Table6_DetailsOfTaxableOutwordSupplies != null)
                {
                    // Only the first row is used. Any further rows in the collection are ignored,
                    // and an empty collection yields null, which turns every ?? 0 below into zero
                    // and so fails the gate.
                    Gstr9A.Table6DetailsOfTaxableOutwordSupplies OutwordSupplies = gstr9A.Table6_DetailsOfTaxableOutwordSupplies.FirstOrDefault();
                    // The gate looks only at the three totals. For example, a row with
                    // Turnover1Percent 500 but TotalTurnover, TotalCgst and TotalSgst all zero
                    // produces no table6, and its rate-wise figures are not sent.
                    if ((OutwordSupplies?.TotalTurnover ?? 0) != 0 || (OutwordSupplies?.TotalCgst ?? 0) != 0 || (OutwordSupplies?.TotalSgst ?? 0) != 0)
                    {
                        jGSTR9A.table6 = new GSTR9AJson.Table6();
                        // The flag is copied only when it is in ActionFlagAllowedList. A null
                        // ActionFlag becomes "" and, with the default list, is copied as "". Any
                        // value not in the list leaves flag unassigned on the new table.
                        if (ActionFlagAllowedList.Contains(OutwordSupplies?.ActionFlag ?? ""))
                        {
                            jGSTR9A.table6.flag = OutwordSupplies?.ActionFlag ?? "";
                        }
                        // When IsForFile is false, chksum is simply not assigned on the freshly
                        // created table. A null checksum is sent as "" when IsForFile is true.
                        if (IsForFile)
                        {
                            jGSTR9A.table6.chksum = OutwordSupplies?.Checksum ?? "";
                        }
                        // The rate-wise list is created only if at least one of the 1, 2 or 5
                        // percent turnovers is non-zero. The tax columns do not count toward this
                        // test, so a row with Cgst1Percent 10 but Turnover1Percent 0 yields no
                        // list and no rt 1 entry.
                        if ((OutwordSupplies?.Turnover1Percent ?? 0) != 0 || (OutwordSupplies?.Turnover2Percent ?? 0) != 0 || (OutwordSupplies?.Turnover5Percent ?? 0) != 0)
                        {
                            jGSTR9A.table6.tx_trnovr = new List<GSTR9AJson.Table6.TaxableOutwardSupplies>();
                            // Entries are added in a fixed order, rt 1, then 2, then 5. Each rate
                            // is included only when its own turnover is non-zero, so the list can
                            // hold one, two or three entries.
                            if ((OutwordSupplies?.Turnover1Percent ?? 0) != 0)
                            {
                                // Math.Round with two digits uses its default midpoint rule,
                                // rounding to even. A turnover of 10.125 is therefore sent as
                                // 10.12, not 10.13, and 10.135 becomes 10.14.
                                jGSTR9A.table6.tx_trnovr.Add(
                                new GSTR9AJson.Table6.TaxableOutwardSupplies
                                {
                                    rt = 1,
                                    trnovr = Math.Round(OutwordSupplies?.Turnover1Percent ?? 0, 2),
                                    camt = Math.Round(OutwordSupplies?.Cgst1Percent ?? 0, 2),
                                    samt = Math.Round(OutwordSupplies?.Sgst1Percent ?? 0, 2),
                                });
                            }
                            // Same rule as the 1 percent entry. The 2 percent entry is added only
                            // when Turnover2Percent is non-zero, whatever its tax amounts are.
                            if ((OutwordSupplies?.Turnover2Percent ?? 0) != 0)
                            {
                                jGSTR9A.table6.tx_trnovr.Add(
                                new GSTR9AJson.Table6.TaxableOutwardSupplies
                                {
                                    rt = 2,
                                    trnovr = Math.Round(OutwordSupplies?.Turnover2Percent ?? 0, 2),
                                    camt = Math.Round(OutwordSupplies?.Cgst2Percent ?? 0, 2),
                                    samt = Math.Round(OutwordSupplies?.Sgst2Percent ?? 0, 2),
                                });
                            }
                            // Same rule for the 5 percent entry. With turnovers of 0, 200 and 300
                            // at 1, 2 and 5 percent, the list holds two entries, rt 2 first and
                            // then rt 5.
                            if ((OutwordSupplies?.Turnover5Percent ?? 0) != 0)
                            {
                                jGSTR9A.table6.tx_trnovr.Add(
                                 new GSTR9AJson.Table6.TaxableOutwardSupplies
                                 {
                                     rt = 5,
                                     trnovr = Math.Round(OutwordSupplies?.Turnover5Percent ?? 0, 2),
                                     camt = Math.Round(OutwordSupplies?.Cgst5Percent ?? 0, 2),
                                     samt = Math.Round(OutwordSupplies?.Sgst5Percent ?? 0, 2),
                                 });
                            }
                        }
                        // Reaching this point means the gate above found a non-zero total, which
                        // is only possible with a non-null row, so these comparisons see the row's
                        // actual values even without a ?? 0 fallback.
                        if (OutwordSupplies?.ExemptedNilTurnover != 0 || OutwordSupplies?.ExemptedNilCgst != 0 || OutwordSupplies?.ExemptedNilSgst != 0)
                        {
                            // The exempted or nil block is sent only when at least one of its
                            // three amounts is non-zero. Otherwise exmp stays unassigned.
                            jGSTR9A.table6.exmp = new GSTR9AJson.TurnoverWithCgstAndSgst()
                            {

                                trnovr = Math.Round(OutwordSupplies?.ExemptedNilTurnover ?? 0, 2),
                                camt = Math.Round(OutwordSupplies?.ExemptedNilCgst ?? 0, 2),
                                samt = Math.Round(OutwordSupplies?.ExemptedNilSgst ?? 0, 2),

                            };
                        }
                        // The total block is always written once table6 exists. That follows from
                        // the gate, which needs at least one of these three totals to be non-zero.
                        jGSTR9A.table6.tot = new GSTR9AJson.TurnoverWithCgstAndSgst()
                        {
                            trnovr = Math.Round(OutwordSupplies?.TotalTurnover ?? 0, 2),
                            camt = Math.Round(OutwordSupplies?.TotalCgst ?? 0, 2),
                            samt = Math.Round(OutwordSupplies?.TotalSgst ?? 0, 2),
                        };
                    }
                }

                // Table 7
                if (gstr9A.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge != null)
                {
                    // The Table 7 gate checks the five total columns, covering taxable value,
                    // CGST, SGST, IGST and cess. The sub-blocks below are not part of the gate, so
                    // non-zero B2B figures with zero totals produce no table7. Each FirstOrDefault
                    // call returns the same first row as long as the collection is not changed
                    // during the method.
                    if ((gstr9A?.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.FirstOrDefault()?.TotalTaxableValue ?? 0) != 0 ||
                        (gstr9A?.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.FirstOrDefault()?.TotalCgst ?? 0) != 0 ||
                        (gstr9A?.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.FirstOrDefault()?.TotalSgst ?? 0) != 0 ||
                        (gstr9A?.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.FirstOrDefault()?.TotalIgst ?? 0) != 0 ||
                        (gstr9A?.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.FirstOrDefault()?.TotalCess ?? 0) != 0)
                    {
                        // The table object is created only after the gate passes. From here on
                        // every amount is read from the same first row.
                        jGSTR9A.table7 = new GSTR9AJson.Table7();
                        // The action flag filter works the same way as in Table 6: values outside
                        // ActionFlagAllowedList are dropped, and a missing flag is treated as "".
                        if (ActionFlagAllowedList.Contains(gstr9A?.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.FirstOrDefault()?.ActionFlag ?? ""))
                        {
                            jGSTR9A.table7.flag = gstr9A?.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.FirstOrDefault()?.ActionFlag ?? "";
                        }
                        // The checksum is copied from the row's Checksum property only in file
                        // mode.
                        if (IsForFile)
                        {
                            jGSTR9A.table7.chksum = gstr9A?.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.FirstOrDefault()?.Checksum ?? "";
                        }
                        // The B2B block is written when any of its five amounts is non-zero. A
                        // block of all zeros is left out of the output instead of being sent as
                        // zeros.
                        if ((gstr9A.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.FirstOrDefault()?.B2bTaxableValue ?? 0) != 0 ||
                            (gstr9A.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.FirstOrDefault()?.B2bCgst ?? 0) != 0 ||
                            (gstr9A.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.FirstOrDefault()?.B2bSgst ?? 0) != 0 ||
                            (gstr9A.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.FirstOrDefault()?.B2bIgst ?? 0) != 0 ||
                            (gstr9A.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.FirstOrDefault()?.B2bCess ?? 0) != 0)
                        {
                            // The five amounts are rounded to two decimals one by one, so the
                            // block's parts are not adjusted to match any total.
                            jGSTR9A.table7.b2b = new GSTR9AJson.TaxValWithIgstCgstSgstAndCess()
                            {
                                txval = Math.Round(gstr9A.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.FirstOrDefault()?.B2bTaxableValue ?? 0, 2),
                                camt = Math.Round(gstr9A.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.FirstOrDefault()?.B2bCgst ?? 0, 2),
                                samt = Math.Round(gstr9A.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.FirstOrDefault()?.B2bSgst ?? 0, 2),
                                iamt = Math.Round(gstr9A.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.FirstOrDefault()?.B2bIgst ?? 0, 2),
                                csamt = Math.Round(gstr9A.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.FirstOrDefault()?.B2bCess ?? 0, 2),
                            };
                        }
                        // The unregistered-supplier block uses the B2bUr columns and the same
                        // any-non-zero rule as the B2B block above.
                        if ((gstr9A.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.FirstOrDefault()?.B2bUrTaxableValue ?? 0) != 0 ||
                            (gstr9A.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.FirstOrDefault()?.B2bUrCgst ?? 0) != 0 ||
                            (gstr9A.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.FirstOrDefault()?.B2bUrSgst ?? 0) != 0 ||
                            (gstr9A.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.FirstOrDefault()?.B2bUrIgst ?? 0) != 0 ||
                            (gstr9A.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.FirstOrDefault()?.B2bUrCess ?? 0) != 0)
                        {
                            // The output uses the same five-field shape as the B2B block, with
                            // camt, samt, iamt and csamt carrying CGST, SGST, IGST and cess.
                            jGSTR9A.table7.b2bur = new GSTR9AJson.TaxValWithIgstCgstSgstAndCess()
                            {
                                txval = Math.Round(gstr9A.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.FirstOrDefault()?.B2bUrTaxableValue ?? 0, 2),
                                camt = Math.Round(gstr9A.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.FirstOrDefault()?.B2bUrCgst ?? 0, 2),
                                samt = Math.Round(gstr9A.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.FirstOrDefault()?.B2bUrSgst ?? 0, 2),
                                iamt = Math.Round(gstr9A.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.FirstOrDefault()?.B2bUrIgst ?? 0, 2),
                                csamt = Math.Round(gstr9A.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.FirstOrDefault()?.B2bUrCess ?? 0, 2),
                            };
                        }
                        // The import block has only taxable value, IGST and cess, so only those
                        // three columns are tested, and it uses the smaller TaxValWithIgstAndCess
                        // shape.
                        if ((gstr9A.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.FirstOrDefault()?.ImpsTaxableValue ?? 0) != 0 ||
                            (gstr9A.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.FirstOrDefault()?.ImpsIgst ?? 0) != 0 ||
                            (gstr9A.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.FirstOrDefault()?.ImpsCess ?? 0) != 0)
                        {
                            jGSTR9A.table7.imps = new GSTR9AJson.TaxValWithIgstAndCess()
                            {
                                txval = Math.Round(gstr9A.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.FirstOrDefault()?.ImpsTaxableValue ?? 0, 2),
                                iamt = Math.Round(gstr9A.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.FirstOrDefault()?.ImpsIgst ?? 0, 2),
                                csamt = Math.Round(gstr9A.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.FirstOrDefault()?.ImpsCess ?? 0, 2),
                            };
                        }
                        // The total block is always written once table7 exists, since the gate
                        // needs at least one of these totals to be non-zero.
                        jGSTR9A.table7.tot = new GSTR9AJson.TaxValWithIgstCgstSgstAndCess()
                        {
                            txval = Math.Round(gstr9A.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.FirstOrDefault()?.TotalTaxableValue ?? 0, 2),
                            camt = Math.Round(gstr9A.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.FirstOrDefault()?.TotalCgst ?? 0, 2),
                            samt = Math.Round(gstr9A.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.FirstOrDefault()?.TotalSgst ?? 0, 2),
                            iamt = Math.Round(gstr9A.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.FirstOrDefault()?.TotalIgst ?? 0, 2),
                            csamt = Math.Round(gstr9A.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.FirstOrDefault()?.TotalCess ?? 0, 2),
                        };
                    }

                }

                // Table 8
                if (gstr9A.Table8_DetailsOfInwardSupplies != null)
                {
                    // Table 8 is gated on its B2B and import component columns, because it has no
                    // total columns. Either group alone is enough to create the table.
                    if ((gstr9A?.Table8_DetailsOfInwardSupplies.FirstOrDefault()?.B2bTaxableValue ?? 0) != 0 ||
                        (gstr9A?.Table8_DetailsOfInwardSupplies.FirstOrDefault()?.B2bCgst ?? 0) != 0 ||
                        (gstr9A?.Table8_DetailsOfInwardSupplies.FirstOrDefault()?.B2bSgst ?? 0) != 0 ||
                        (gstr9A?.Table8_DetailsOfInwardSupplies.FirstOrDefault()?.B2bIgst ?? 0) != 0 ||
                        (gstr9A?.Table8_DetailsOfInwardSupplies.FirstOrDefault()?.B2bCess ?? 0) != 0 ||
                        (gstr9A?.Table8_DetailsOfInwardSupplies.FirstOrDefault()?.ImpgTaxableValue ?? 0) != 0 ||
                        (gstr9A?.Table8_DetailsOfInwardSupplies.FirstOrDefault()?.ImpgIgst ?? 0) != 0 ||
                        (gstr9A?.Table8_DetailsOfInwardSupplies.FirstOrDefault()?.ImpgCess ?? 0) != 0)
                    {
                        // Table 8 gets no total block in the output, only the flag, the checksum
                        // and up to two component blocks.
                        jGSTR9A.table8 = new GSTR9AJson.Table8();
                        // The same allowed-flag filter as the other tables. The flag is assigned
                        // only when it is in ActionFlagAllowedList.
                        if (ActionFlagAllowedList.Contains(gstr9A?.Table8_DetailsOfInwardSupplies.FirstOrDefault()?.ActionFlag ?? ""))
                        {
                            jGSTR9A.table8.flag = gstr9A?.Table8_DetailsOfInwardSupplies.FirstOrDefault()?.ActionFlag ?? "";
                        }
                        // The checksum is copied only when building for file.
                        if (IsForFile)
                        {
                            jGSTR9A.table8.chksum = gstr9A?.Table8_DetailsOfInwardSupplies.FirstOrDefault()?.Checksum ?? "";
                        }

                        // The B2B block is repeated from the gate, so it is written only when one
                        // of its own five amounts is non-zero.
                        if ((gstr9A.Table8_DetailsOfInwardSupplies.FirstOrDefault()?.B2bTaxableValue ?? 0) != 0 ||
                            (gstr9A.Table8_DetailsOfInwardSupplies.FirstOrDefault()?.B2bCgst ?? 0) != 0 ||
                            (gstr9A.Table8_DetailsOfInwardSupplies.FirstOrDefault()?.B2bSgst ?? 0) != 0 ||
                            (gstr9A.Table8_DetailsOfInwardSupplies.FirstOrDefault()?.B2bIgst ?? 0) != 0 ||
                            (gstr9A.Table8_DetailsOfInwardSupplies.FirstOrDefault()?.B2bCess ?? 0) != 0)
                        {
                            // The amounts are rounded to two decimals and copied field for field,
                            // with no combining across columns.
                            jGSTR9A.table8.b2b = new GSTR9AJson.TaxValWithIgstCgstSgstAndCess()
                            {
                                txval = Math.Round(gstr9A.Table8_DetailsOfInwardSupplies.FirstOrDefault()?.B2bTaxableValue ?? 0, 2),
                                camt = Math.Round(gstr9A.Table8_DetailsOfInwardSupplies.FirstOrDefault()?.B2bCgst ?? 0, 2),
                                samt = Math.Round(gstr9A.Table8_DetailsOfInwardSupplies.FirstOrDefault()?.B2bSgst ?? 0, 2),
                                iamt = Math.Round(gstr9A.Table8_DetailsOfInwardSupplies.FirstOrDefault()?.B2bIgst ?? 0, 2),
                                csamt = Math.Round(gstr9A.Table8_DetailsOfInwardSupplies.FirstOrDefault()?.B2bCess ?? 0, 2),
                            };
                        }
                        // The import-of-goods block is written when its taxable value, IGST or
                        // cess is non-zero. A table8 built only because of B2B figures has no
                        // impg.
                        if ((gstr9A.Table8_DetailsOfInwardSupplies.FirstOrDefault()?.ImpgTaxableValue ?? 0) != 0 ||
                            (gstr9A.Table8_DetailsOfInwardSupplies.FirstOrDefault()?.ImpgIgst ?? 0) != 0 ||
                            (gstr9A.Table8_DetailsOfInwardSupplies.FirstOrDefault()?.ImpgCess ?? 0) != 0)
                        {
                            jGSTR9A.table8.impg = new GSTR9AJson.TaxValWithIgstAndCess()
                            {
                                txval = Math.Round(gstr9A.Table8_DetailsOfInwardSupplies.FirstOrDefault()?.ImpgTaxableValue ?? 0, 2),
                                iamt = Math.Round(gstr9A.Table8_DetailsOfInwardSupplies.FirstOrDefault()?.ImpgIgst ?? 0, 2),
                                csamt = Math.Round(gstr9A.Table8_DetailsOfInwardSupplies.FirstOrDefault()?.ImpgCess ?? 0, 2),
                            };
                        }
                    }
                }

                // Table 9
                if (gstr9A.Table9_DetailsOfTaxesPaid != null)
                {
                    // The Table 9 gate tests only the payable columns, covering IGST, CGST, SGST,
                    // cess, interest and late fee. A row with paid amounts but all payables zero
                    // produces no table9, so those paid amounts are not sent.
                    if ((gstr9A.Table9_DetailsOfTaxesPaid.FirstOrDefault()?.IgstPayable ?? 0) != 0 ||
                      (gstr9A.Table9_DetailsOfTaxesPaid.FirstOrDefault()?.CgstPayable ?? 0) != 0 ||
                      (gstr9A.Table9_DetailsOfTaxesPaid.FirstOrDefault()?.SgstPayable ?? 0) != 0 ||
                      (gstr9A.Table9_DetailsOfTaxesPaid.FirstOrDefault()?.CessPayable ?? 0) != 0 ||
                      (gstr9A.Table9_DetailsOfTaxesPaid.FirstOrDefault()?.InterestPayable ?? 0) != 0 ||
                      (gstr9A.Table9_DetailsOfTaxesPaid.FirstOrDefault()?.LateFeePayable ?? 0) != 0)
                    {
                        // The table is created only after the payable test succeeds. The paid
                        // block below depends on it.
                        jGSTR9A.table9 = new GSTR9AJson.Table9();
                        // The flag filter is the same as for the other tables.
                        if (ActionFlagAllowedList.Contains(gstr9A.Table9_DetailsOfTaxesPaid.FirstOrDefault()?.ActionFlag ?? ""))
                        {
                            jGSTR9A.table9.flag = gstr9A.Table9_DetailsOfTaxesPaid.FirstOrDefault()?.ActionFlag ?? "";
                        }
                        // The checksum is included only for file output.
                        if (IsForFile)
                        {
                            jGSTR9A.table9.chksum = gstr9A.Table9_DetailsOfTaxesPaid.FirstOrDefault()?.Checksum ?? "";
                        }
                        // tx_pay is always written once table9 exists, since the gate guarantees
                        // at least one non-zero payable. Each of its six amounts is rounded to two
                        // decimals.
                        jGSTR9A.table9.tx_pay = new GSTR9AJson.TaxWithIgstCgstSgstCessInterestAndFee()
                        {
                            iamt = Math.Round(gstr9A.Table9_DetailsOfTaxesPaid.FirstOrDefault()?.IgstPayable ?? 0, 2),
                            camt = Math.Round(gstr9A.Table9_DetailsOfTaxesPaid.FirstOrDefault()?.CgstPayable ?? 0, 2),
                            samt = Math.Round(gstr9A.Table9_DetailsOfTaxesPaid.FirstOrDefault()?.SgstPayable ?? 0, 2),
                            csamt = Math.Round(gstr9A.Table9_DetailsOfTaxesPaid.FirstOrDefault()?.CessPayable ?? 0, 2),
                            intr = Math.Round(gstr9A.Table9_DetailsOfTaxesPaid.FirstOrDefault()?.InterestPayable ?? 0, 2),
                            fee = Math.Round(gstr9A.Table9_DetailsOfTaxesPaid.FirstOrDefault()?.LateFeePayable ?? 0, 2),
                        };
                        // The paid block is optional and is written only when any of the six paid
                        // columns is non-zero.
                        if ((gstr9A.Table9_DetailsOfTaxesPaid.FirstOrDefault()?.IgstPaid ?? 0) != 0 ||
                          (gstr9A.Table9_DetailsOfTaxesPaid.FirstOrDefault()?.CgstPaid ?? 0) != 0 ||
                          (gstr9A.Table9_DetailsOfTaxesPaid.FirstOrDefault()?.SgstPaid ?? 0) != 0 ||
                          (gstr9A.Table9_DetailsOfTaxesPaid.FirstOrDefault()?.CessPaid ?? 0) != 0 ||
                          (gstr9A.Table9_DetailsOfTaxesPaid.FirstOrDefault()?.InterestPaid ?? 0) != 0 ||
                          (gstr9A.Table9_DetailsOfTaxesPaid.FirstOrDefault()?.LateFeePaid ?? 0) != 0)
                        {
                            // It has the same six-field shape as tx_pay, with intr for interest
                            // and fee for late fee.
                            jGSTR9A.table9.txpd = new GSTR9AJson.TaxWithIgstCgstSgstCessInterestAndFee()
                            {
                                iamt = Math.Round(gstr9A.Table9_DetailsOfTaxesPaid.FirstOrDefault()?.IgstPaid ?? 0, 2),
                                camt = Math.Round(gstr9A.Table9_DetailsOfTaxesPaid.FirstOrDefault()?.CgstPaid ?? 0, 2),
                                samt = Math.Round(gstr9A.Table9_DetailsOfTaxesPaid.FirstOrDefault()?.SgstPaid ?? 0, 2),
                                csamt = Math.Round(gstr9A.Table9_DetailsOfTaxesPaid.FirstOrDefault()?.CessPaid ?? 0, 2),
                                intr = Math.Round(gstr9A.Table9_DetailsOfTaxesPaid.FirstOrDefault()?.InterestPaid ?? 0, 2),
                                fee = Math.Round(gstr9A.Table9_DetailsOfTaxesPaid.FirstOrDefault()?.LateFeePaid ?? 0, 2),
                            };
                        }
                    }
                }

                // Table 10
                if (gstr9A.Table10_PrevYearTranDeclaredInCurrentFY != null)
                {
                    // The Table 10 gate lists all sixteen debit-note and credit-note amendment
                    // columns but not the total columns. Non-zero totals with all components zero
                    // therefore produce no table10.
                    if ((gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.TxOsDebitNoteAmendmentTurnover ?? 0) != 0 ||
                        (gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.TxOsDebitNoteAmendmentCgst ?? 0) != 0 ||
                         (gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.TxOsDebitNoteAmendmentSgst ?? 0) != 0 ||
                         (gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.B2bDebitNoteAmendmentTurnover ?? 0) != 0 ||
                        (gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.B2bDebitNoteAmendmentCgst ?? 0) != 0 ||
                        (gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.B2bDebitNoteAmendmentSgst ?? 0) != 0 ||
                        (gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.B2bDebitNoteAmendmentIgst ?? 0) != 0 ||
                        (gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.B2bDebitNoteAmendmentCess ?? 0) != 0 ||
                        (gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.TxOsCreditNoteAmendmentTurnover ?? 0) != 0 ||
                        (gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.TxOsCreditNoteAmendmentCgst ?? 0) != 0 ||
                         (gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.TxOsCreditNoteAmendmentSgst ?? 0) != 0 ||
                         (gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.B2bCreditNoteAmendmentTurnover ?? 0) != 0 ||
                        (gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.B2bCreditNoteAmendmentCgst ?? 0) != 0 ||
                        (gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.B2bCreditNoteAmendmentSgst ?? 0) != 0 ||
                        (gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.B2bCreditNoteAmendmentIgst ?? 0) != 0 ||
                        (gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.B2bCreditNoteAmendmentCess ?? 0) != 0)
                    {
                        // The table is created once any component column is non-zero. The four
                        // component blocks below then decide for themselves whether they appear.
                        jGSTR9A.table10 = new GSTR9AJson.Table10();
                        // The allowed-flag filter is the same as for the other tables.
                        if (ActionFlagAllowedList.Contains(gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.ActionFlag ?? ""))
                        {
                            jGSTR9A.table10.flag = gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.ActionFlag ?? "";
                        }
                        // The checksum is copied only in file mode.
                        if (IsForFile)
                        {
                            jGSTR9A.table10.chksum = gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.Checksum ?? "";
                        }
                        // The debit-note block with only turnover, CGST and SGST is written when
                        // any of its three columns is non-zero.
                        if ((gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.TxOsDebitNoteAmendmentTurnover ?? 0) != 0 ||
                            (gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.TxOsDebitNoteAmendmentCgst ?? 0) != 0 ||
                            (gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.TxOsDebitNoteAmendmentSgst ?? 0) != 0)
                        {
                            // It uses the three-field TurnoverWithCgstAndSgst shape, so no IGST or
                            // cess is sent for this block.
                            jGSTR9A.table10.txosa_dn = new GSTR9AJson.TurnoverWithCgstAndSgst()
                            {
                                trnovr = Math.Round(gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.TxOsDebitNoteAmendmentTurnover ?? 0, 2),
                                camt = Math.Round(gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.TxOsDebitNoteAmendmentCgst ?? 0, 2),
                                samt = Math.Round(gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.TxOsDebitNoteAmendmentSgst ?? 0, 2),
                            };
                        }
                        // The B2B debit-note block has five columns including IGST and cess, and
                        // any non-zero one includes it.
                        if ((gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.B2bDebitNoteAmendmentTurnover ?? 0) != 0 ||
                            (gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.B2bDebitNoteAmendmentCgst ?? 0) != 0 ||
                            (gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.B2bDebitNoteAmendmentSgst ?? 0) != 0 ||
                            (gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.B2bDebitNoteAmendmentIgst ?? 0) != 0 ||
                            (gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.B2bDebitNoteAmendmentCess ?? 0) != 0)
                        {
                            // The amounts are rounded to two decimals into the five-field turnover
                            // shape.
                            jGSTR9A.table10.b2b_dn = new GSTR9AJson.TurnoverWithIgstCgstSgstAndCess()
                            {
                                trnovr = Math.Round(gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.B2bDebitNoteAmendmentTurnover ?? 0, 2),
                                camt = Math.Round(gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.B2bDebitNoteAmendmentCgst ?? 0, 2),
                                samt = Math.Round(gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.B2bDebitNoteAmendmentSgst ?? 0, 2),
                                iamt = Math.Round(gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.B2bDebitNoteAmendmentIgst ?? 0, 2),
                                csamt = Math.Round(gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.B2bDebitNoteAmendmentCess ?? 0, 2),
                            };
                        }
                        // The credit-note counterpart of the three-column debit-note block, with
                        // the same any-non-zero rule.
                        if ((gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.TxOsCreditNoteAmendmentTurnover ?? 0) != 0 ||
                            (gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.TxOsCreditNoteAmendmentCgst ?? 0) != 0 ||
                            (gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.TxOsCreditNoteAmendmentSgst ?? 0) != 0)
                        {
                            // The three amounts are rounded to two decimals and copied across.
                            jGSTR9A.table10.txosa_cn = new GSTR9AJson.TurnoverWithCgstAndSgst()
                            {
                                trnovr = Math.Round(gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.TxOsCreditNoteAmendmentTurnover ?? 0, 2),
                                camt = Math.Round(gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.TxOsCreditNoteAmendmentCgst ?? 0, 2),
                                samt = Math.Round(gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.TxOsCreditNoteAmendmentSgst ?? 0, 2),
                            };
                        }
                        // The five-column B2B credit-note block, written when any of its columns
                        // is non-zero.
                        if ((gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.B2bCreditNoteAmendmentTurnover ?? 0) != 0 ||
                            (gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.B2bCreditNoteAmendmentCgst ?? 0) != 0 ||
                            (gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.B2bCreditNoteAmendmentSgst ?? 0) != 0 ||
                            (gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.B2bCreditNoteAmendmentIgst ?? 0) != 0 ||
                            (gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.B2bCreditNoteAmendmentCess ?? 0) != 0)
                        {
                            // It has the same shape and rounding as the B2B debit-note block.
                            jGSTR9A.table10.b2b_cn = new GSTR9AJson.TurnoverWithIgstCgstSgstAndCess()
                            {
                                trnovr = Math.Round(gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.B2bCreditNoteAmendmentTurnover ?? 0, 2),
                                camt = Math.Round(gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.B2bCreditNoteAmendmentCgst ?? 0, 2),
                                samt = Math.Round(gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.B2bCreditNoteAmendmentSgst ?? 0, 2),
                                iamt = Math.Round(gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.B2bCreditNoteAmendmentIgst ?? 0, 2),
                                csamt = Math.Round(gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.B2bCreditNoteAmendmentCess ?? 0, 2),
                            };
                        }
                        // tot_trnovr is always written once table10 exists, even when all three
                        // totals are zero, because the totals are not part of the gate. It carries
                        // only turnover, CGST and SGST.
                        jGSTR9A.table10.tot_trnovr = new GSTR9AJson.TurnoverWithCgstAndSgst()
                        {
                            trnovr = Math.Round(gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.TotalTurnover ?? 0, 2),
                            camt = Math.Round(gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.TotalCgst ?? 0, 2),
                            samt = Math.Round(gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault()?.TotalSgst ?? 0, 2),
                        };
                    }
                }

                // Table 14
                if (gstr9A.Table14_DifferentialTaxPaid != null)
                {
                    // The Table 14 gate spans all ten payable and paid columns, so either side
                    // alone creates the table.
                    if ((gstr9A.Table14_DifferentialTaxPaid.FirstOrDefault()?.IgstTaxPayable ?? 0) != 0 ||
                        (gstr9A.Table14_DifferentialTaxPaid.FirstOrDefault()?.CgstTaxPayable ?? 0) != 0 ||
                        (gstr9A.Table14_DifferentialTaxPaid.FirstOrDefault()?.SgstTaxPayable ?? 0) != 0 ||
                        (gstr9A.Table14_DifferentialTaxPaid.FirstOrDefault()?.CessTaxPayable ?? 0) != 0 ||
                        (gstr9A.Table14_DifferentialTaxPaid.FirstOrDefault()?.InterestPayable ?? 0) != 0 ||
                        (gstr9A.Table14_DifferentialTaxPaid.FirstOrDefault()?.IgstTaxPaid ?? 0) != 0 ||
                        (gstr9A.Table14_DifferentialTaxPaid.FirstOrDefault()?.CgstTaxPaid ?? 0) != 0 ||
                        (gstr9A.Table14_DifferentialTaxPaid.FirstOrDefault()?.SgstTaxPaid ?? 0) != 0 ||
                        (gstr9A.Table14_DifferentialTaxPaid.FirstOrDefault()?.CessTaxPaid ?? 0) != 0 ||
                        (gstr9A.Table14_DifferentialTaxPaid.FirstOrDefault()?.InterestPaid ?? 0) != 0)
                    {
                        // Once created, the table holds the pay block, the paid block, or both,
                        // depending on the tests below.
                        jGSTR9A.table14 = new GSTR9AJson.Table14();
                        // The flag filter is the same as for the other tables.
                        if (ActionFlagAllowedList.Contains(gstr9A.Table14_DifferentialTaxPaid.FirstOrDefault()?.ActionFlag ?? ""))
                        {
                            jGSTR9A.table14.flag = gstr9A.Table14_DifferentialTaxPaid.FirstOrDefault()?.ActionFlag ?? "";
                        }
                        // On this row type the checksum property is spelled CheckSum, unlike
                        // Tables 6 to 10, which use Checksum.
                        if (IsForFile)
                        {
                            jGSTR9A.table14.chksum = gstr9A.Table14_DifferentialTaxPaid.FirstOrDefault()?.CheckSum ?? "";
                        }
                        // The pay block is included when any of the five payable columns is
                        // non-zero.
                        if ((gstr9A.Table14_DifferentialTaxPaid.FirstOrDefault()?.IgstTaxPayable ?? 0) != 0 ||
                            (gstr9A.Table14_DifferentialTaxPaid.FirstOrDefault()?.CgstTaxPayable ?? 0) != 0 ||
                            (gstr9A.Table14_DifferentialTaxPaid.FirstOrDefault()?.SgstTaxPayable ?? 0) != 0 ||
                            (gstr9A.Table14_DifferentialTaxPaid.FirstOrDefault()?.CessTaxPayable ?? 0) != 0 ||
                            (gstr9A.Table14_DifferentialTaxPaid.FirstOrDefault()?.InterestPayable ?? 0) != 0)
                        {
                            // It uses a five-field shape, with intr for interest and no fee field.
                            jGSTR9A.table14.pay = new GSTR9AJson.TaxWithIgstCgstSgstCessAndInterest()
                            {
                                iamt = Math.Round(gstr9A.Table14_DifferentialTaxPaid.FirstOrDefault()?.IgstTaxPayable ?? 0, 2),
                                camt = Math.Round(gstr9A.Table14_DifferentialTaxPaid.FirstOrDefault()?.CgstTaxPayable ?? 0, 2),
                                samt = Math.Round(gstr9A.Table14_DifferentialTaxPaid.FirstOrDefault()?.SgstTaxPayable ?? 0, 2),
                                csamt = Math.Round(gstr9A.Table14_DifferentialTaxPaid.FirstOrDefault()?.CessTaxPayable ?? 0, 2),
                                intr = Math.Round(gstr9A.Table14_DifferentialTaxPaid.FirstOrDefault()?.InterestPayable ?? 0, 2),
                            };
                        }
                        // The paid block is included independently when any paid column is
                        // non-zero. A table14 built only from paid figures has no pay block.
                        if ((gstr9A.Table14_DifferentialTaxPaid.FirstOrDefault()?.IgstTaxPaid ?? 0) != 0 ||
                            (gstr9A.Table14_DifferentialTaxPaid.FirstOrDefault()?.CgstTaxPaid ?? 0) != 0 ||
                            (gstr9A.Table14_DifferentialTaxPaid.FirstOrDefault()?.SgstTaxPaid ?? 0) != 0 ||
                            (gstr9A.Table14_DifferentialTaxPaid.FirstOrDefault()?.CessTaxPaid ?? 0) != 0 ||
                            (gstr9A.Table14_DifferentialTaxPaid.FirstOrDefault()?.InterestPaid ?? 0) != 0)
                        {
                            // It has the same five-field shape and two-decimal rounding as the pay
                            // block.
                            jGSTR9A.table14.paid = new GSTR9AJson.TaxWithIgstCgstSgstCessAndInterest()
                            {
                                iamt = Math.Round(gstr9A.Table14_DifferentialTaxPaid.FirstOrDefault()?.IgstTaxPaid ?? 0, 2),
                                camt = Math.Round(gstr9A.Table14_DifferentialTaxPaid.FirstOrDefault()?.CgstTaxPaid ?? 0, 2),
                                samt = Math.Round(gstr9A.Table14_DifferentialTaxPaid.FirstOrDefault()?.SgstTaxPaid ?? 0, 2),
                                csamt = Math.Round(gstr9A.Table14_DifferentialTaxPaid.FirstOrDefault()?.CessTaxPaid ?? 0, 2),
                                intr = Math.Round(gstr9A.Table14_DifferentialTaxPaid.FirstOrDefault()?.InterestPaid ?? 0, 2),
                            };
                        }
                    }
                }


                // Table 15
                if (gstr9A.Table15_OtherInfoDemandsAndRefunds != null)
                {
                    // The first row is read once into row here, unlike the earlier tables, which
                    // call FirstOrDefault for every field. A null row makes every test below fall
                    // back to zero.
                    var row = gstr9A.Table15_OtherInfoDemandsAndRefunds.FirstOrDefault();
                    // The Table 15 gate covers every refund and demand column, so any single
                    // non-zero amount creates the table.
                    if ((row?.RefundClaimedCgst ?? 0) != 0 ||
                        (row?.RefundClaimedSgst ?? 0) != 0 ||
                        (row?.RefundClaimedIgst ?? 0) != 0 ||
                        (row?.RefundClaimedCess ?? 0) != 0 ||
                        (row?.RefundSanctionedCgst ?? 0) != 0 ||
                        (row?.RefundSanctionedSgst ?? 0) != 0 ||
                        (row?.RefundSanctionedIgst ?? 0) != 0 ||
                        (row?.RefundSanctionedCess ?? 0) != 0 ||
                        (row?.RefundRejectedCgst ?? 0) != 0 ||
                        (row?.RefundRejectedSgst ?? 0) != 0 ||
                        (row?.RefundRejectedIgst ?? 0) != 0 ||
                        (row?.RefundRejectedCess ?? 0) != 0 ||
                        (row?.RefundPendingCgst ?? 0) != 0 ||
                        (row?.RefundPendingSgst ?? 0) != 0 ||
                        (row?.RefundPendingIgst ?? 0) != 0 ||
                        (row?.RefundPendingCess ?? 0) != 0 ||
                        (row?.TaxDemandCgst ?? 0) != 0 ||
                        (row?.TaxDemandSgst ?? 0) != 0 ||
                        (row?.TaxDemandIgst ?? 0) != 0 ||
                        (row?.TaxDemandCess ?? 0) != 0 ||
                        (row?.TaxDemandInterest ?? 0) != 0 ||
                        (row?.TaxDemandPenalty ?? 0) != 0 ||
                        (row?.TaxDemandLateFee ?? 0) != 0 ||
                        (row?.TaxDemandPaidCgst ?? 0) != 0 ||
                        (row?.TaxDemandPaidSgst ?? 0) != 0 ||
                        (row?.TaxDemandPaidIgst ?? 0) != 0 ||
                        (row?.TaxDemandPaidCess ?? 0) != 0 ||
                        (row?.TaxDemandPaidInterest ?? 0) != 0 ||
                        (row?.TaxDemandPaidPenalty ?? 0) != 0 ||
                        (row?.TaxDemandPaidLateFee ?? 0) != 0 ||
                        (row?.TaxDemandPendingCgst ?? 0) != 0 ||
                        (row?.TaxDemandPendingSgst ?? 0) != 0 ||
                        (row?.TaxDemandPendingSgst ?? 0) != 0 ||
                        (row?.TaxDemandPendingIgst ?? 0) != 0 ||
                        (row?.TaxDemandPendingCess ?? 0) != 0 ||
                        (row?.TaxDemandPendingInterest ?? 0) != 0 ||
                        (row?.TaxDemandPendingPenalty ?? 0) != 0 ||
                        (row?.TaxDemandPendingLateFee ?? 0) != 0)
                    {
                        // The six sub-blocks below each test only their own columns, so the table
                        // can carry any subset of them.
                        jGSTR9A.table15 = new GSTR9AJson.Table15();
                        // The flag filter is the same as for the other tables.
                        if (ActionFlagAllowedList.Contains(row?.ActionFlag ?? ""))
                        {
                            jGSTR9A.table15.flag = row?.ActionFlag ?? "";
                        }
                        // Table 15 rows also use the CheckSum spelling for their checksum.
                        if (IsForFile)
                        {
                            jGSTR9A.table15.chksum = row?.CheckSum ?? "";
                        }
                        // Refund claimed is written when any of its four tax heads, CGST, SGST,
                        // IGST or cess, is non-zero.
                        if ((row?.RefundClaimedCgst ?? 0) != 0 ||
                            (row?.RefundClaimedSgst ?? 0) != 0 ||
                            (row?.RefundClaimedIgst ?? 0) != 0 ||
                            (row?.RefundClaimedCess ?? 0) != 0)
                        {
                            // The four-field shape has no interest, fee or penalty.
                            jGSTR9A.table15.rfd_clmd = new GSTR9AJson.TaxWithIgstCgstSgstAndCess()
                            {
                                iamt = Math.Round(row?.RefundClaimedIgst ?? 0, 2),
                                camt = Math.Round(row?.RefundClaimedCgst ?? 0, 2),
                                samt = Math.Round(row?.RefundClaimedSgst ?? 0, 2),
                                csamt = Math.Round(row?.RefundClaimedCess ?? 0, 2),
                            };
                        }
                        // Refund sanctioned follows the same four-column rule.
                        if ((row?.RefundSanctionedCgst ?? 0) != 0 ||
                            (row?.RefundSanctionedSgst ?? 0) != 0 ||
                            (row?.RefundSanctionedIgst ?? 0) != 0 ||
                            (row?.RefundSanctionedCess ?? 0) != 0)
                        {
                            // The sanctioned amounts are rounded to two decimals into the same
                            // four-field shape.
                            jGSTR9A.table15.rfd_sanc = new GSTR9AJson.TaxWithIgstCgstSgstAndCess()
                            {
                                iamt = Math.Round(row?.RefundSanctionedIgst ?? 0, 2),
                                camt = Math.Round(row?.RefundSanctionedCgst ?? 0, 2),
                                samt = Math.Round(row?.RefundSanctionedSgst ?? 0, 2),
                                csamt = Math.Round(row?.RefundSanctionedCess ?? 0, 2),
                            };
                        }
                        // Refund rejected follows the same four-column rule.
                        if ((row?.RefundRejectedCgst ?? 0) != 0 ||
                            (row?.RefundRejectedSgst ?? 0) != 0 ||
                            (row?.RefundRejectedIgst ?? 0) != 0 ||
                            (row?.RefundRejectedCess ?? 0) != 0)
                        {
                            // The rejected amounts are rounded to two decimals and copied across.
                            jGSTR9A.table15.rfd_rejt = new GSTR9AJson.TaxWithIgstCgstSgstAndCess()
                            {
                                iamt = Math.Round(row?.RefundRejectedIgst ?? 0, 2),
                                camt = Math.Round(row?.RefundRejectedCgst ?? 0, 2),
                                samt = Math.Round(row?.RefundRejectedSgst ?? 0, 2),
                                csamt = Math.Round(row?.RefundRejectedCess ?? 0, 2),
                            };
                        }
                        // Refund pending follows the same four-column rule.
                        if ((row?.RefundPendingCgst ?? 0) != 0 ||
                            (row?.RefundPendingSgst ?? 0) != 0 ||
                            (row?.RefundPendingIgst ?? 0) != 0 ||
                            (row?.RefundPendingCess ?? 0) != 0)
                        {
                            // The pending amounts are rounded to two decimals and copied across.
                            jGSTR9A.table15.rfd_pend = new GSTR9AJson.TaxWithIgstCgstSgstAndCess()
                            {
                                iamt = Math.Round(row?.RefundPendingIgst ?? 0, 2),
                                camt = Math.Round(row?.RefundPendingCgst ?? 0, 2),
                                samt = Math.Round(row?.RefundPendingSgst ?? 0, 2),
                                csamt = Math.Round(row?.RefundPendingCess ?? 0, 2),
                            };
                        }
                        // The demand block tests seven columns, the four tax heads plus interest,
                        // penalty and late fee.
                        if ((row?.TaxDemandCgst ?? 0) != 0 ||
                            (row?.TaxDemandSgst ?? 0) != 0 ||
                            (row?.TaxDemandIgst ?? 0) != 0 ||
                            (row?.TaxDemandCess ?? 0) != 0 ||
                            (row?.TaxDemandInterest ?? 0) != 0 ||
                            (row?.TaxDemandPenalty ?? 0) != 0 ||
                            (row?.TaxDemandLateFee ?? 0) != 0)
                        {
                            // It uses the seven-field shape, with intr for interest, fee for late
                            // fee and pen for penalty.
                            jGSTR9A.table15.tax_dmnd = new GSTR9AJson.TaxWithIgstCgstSgstCessInterestFeeAndPenalty()
                            {
                                iamt = Math.Round(row?.TaxDemandIgst ?? 0, 2),
                                camt = Math.Round(row?.TaxDemandCgst ?? 0, 2),
                                samt = Math.Round(row?.TaxDemandSgst ?? 0, 2),
                                csamt = Math.Round(row?.TaxDemandCess ?? 0, 2),
                                intr = Math.Round(row?.TaxDemandInterest ?? 0, 2),
                                fee = Math.Round(row?.TaxDemandLateFee ?? 0, 2),
                                pen = Math.Round(row?.TaxDemandPenalty ?? 0, 2),
                            };
                        }
                        // The demand-paid block is written when any of its seven columns is
                        // non-zero. It goes to txpd on table15.
                        if ((row?.TaxDemandPaidCgst ?? 0) != 0 ||
                            (row?.TaxDemandPaidSgst ?? 0) != 0 ||
                            (row?.TaxDemandPaidIgst ?? 0) != 0 ||
                            (row?.TaxDemandPaidCess ?? 0) != 0 ||
                            (row?.TaxDemandPaidInterest ?? 0) != 0 ||
                            (row?.TaxDemandPaidPenalty ?? 0) != 0 ||
                            (row?.TaxDemandPaidLateFee ?? 0) != 0)
                        {
                            // The paid amounts use the same seven-field mapping as the demand
                            // block.
                            jGSTR9A.table15.txpd = new GSTR9AJson.TaxWithIgstCgstSgstCessInterestFeeAndPenalty()
                            {
                                iamt = Math.Round(row?.TaxDemandPaidIgst ?? 0, 2),
                                camt = Math.Round(row?.TaxDemandPaidCgst ?? 0, 2),
                                samt = Math.Round(row?.TaxDemandPaidSgst ?? 0, 2),
                                csamt = Math.Round(row?.TaxDemandPaidCess ?? 0, 2),
                                intr = Math.Round(row?.TaxDemandPaidInterest ?? 0, 2),
                                fee = Math.Round(row?.TaxDemandPaidLateFee ?? 0, 2),
                                pen = Math.Round(row?.TaxDemandPaidPenalty ?? 0, 2),
                            };
                        }
                        // The pending-demand block follows the same seven-column rule.
                        if ((row?.TaxDemandPendingCgst ?? 0) != 0 ||
                            (row?.TaxDemandPendingSgst ?? 0) != 0 ||
                            (row?.TaxDemandPendingIgst ?? 0) != 0 ||
                            (row?.TaxDemandPendingCess ?? 0) != 0 ||
                            (row?.TaxDemandPendingInterest ?? 0) != 0 ||
                            (row?.TaxDemandPendingPenalty ?? 0) != 0 ||
                            (row?.TaxDemandPendingLateFee ?? 0) != 0)
                        {
                            // It maps to dmnd_pend with the same field layout as the other demand
                            // blocks.
                            jGSTR9A.table15.dmnd_pend = new GSTR9AJson.TaxWithIgstCgstSgstCessInterestFeeAndPenalty()
                            {
                                iamt = Math.Round(row?.TaxDemandPendingIgst ?? 0, 2),
                                camt = Math.Round(row?.TaxDemandPendingCgst ?? 0, 2),
                                samt = Math.Round(row?.TaxDemandPendingSgst ?? 0, 2),
                                csamt = Math.Round(row?.TaxDemandPendingCess ?? 0, 2),
                                intr = Math.Round(row?.TaxDemandPendingInterest ?? 0, 2),
                                fee = Math.Round(row?.TaxDemandPendingLateFee ?? 0, 2),
                                pen = Math.Round(row?.TaxDemandPendingPenalty ?? 0, 2),
                            };
                        }
                    }
                }

                // Table 16 is handled like Table 15, with the first row read once into a local.
                if (gstr9A.Table16_DetailsOfCreditReversedOrAvailed != null)
                {
                    var row = gstr9A.Table16_DetailsOfCreditReversedOrAvailed.FirstOrDefault();
                    // The gate spans the eight reversed and availed columns, so either side alone
                    // creates the table.
                    if ((row?.CreditReversedCgst ?? 0) != 0 ||
                        (row?.CreditReversedSgst ?? 0) != 0 ||
                        (row?.CreditReversedIgst ?? 0) != 0 ||
                        (row?.CreditReversedCess ?? 0) != 0 ||
                        (row?.CreditAvailedCgst ?? 0) != 0 ||
                        (row?.CreditAvailedSgst ?? 0) != 0 ||
                        (row?.CreditAvailedIgst ?? 0) != 0 ||
                        (row?.CreditAvailedCess ?? 0) != 0)
                    {
                        // Once created, the table may carry debit, credit, or both.
                        jGSTR9A.table16 = new GSTR9AJson.Table16();
                        // The flag filter is the same as for the other tables.
                        if (ActionFlagAllowedList.Contains(row?.ActionFlag ?? ""))
                        {
                            jGSTR9A.table16.flag = row?.ActionFlag ?? "";
                        }
                        // The checksum uses the CheckSum property, as in Tables 14 and 15.
                        if (IsForFile)
                        {
                            jGSTR9A.table16.chksum = row?.CheckSum ?? "";
                        }
                        // Reversed credit goes out as the debit block, and only when any of its
                        // four columns is non-zero.
                        if ((row?.CreditReversedCgst ?? 0) != 0 ||
                            (row?.CreditReversedSgst ?? 0) != 0 ||
                            (row?.CreditReversedIgst ?? 0) != 0 ||
                            (row?.CreditReversedCess ?? 0) != 0)
                        {
                            // The reversed CGST, SGST, IGST and cess amounts are rounded into the
                            // four-field shape.
                            jGSTR9A.table16.debit = new GSTR9AJson.TaxWithIgstCgstSgstAndCess()
                            {
                                camt = Math.Round(row?.CreditReversedCgst ?? 0, 2),
                                samt = Math.Round(row?.CreditReversedSgst ?? 0, 2),
                                iamt = Math.Round(row?.CreditReversedIgst ?? 0, 2),
                                csamt = Math.Round(row?.CreditReversedCess ?? 0, 2),
                            };
                        }
                        // Availed credit goes out as the credit block, under the same any-non-zero
                        // rule.
                        if ((row?.CreditAvailedCgst ?? 0) != 0 ||
                           (row?.CreditAvailedSgst ?? 0) != 0 ||
                           (row?.CreditAvailedIgst ?? 0) != 0 ||
                           (row?.CreditAvailedCess ?? 0) != 0)
                        {
                            // The availed amounts are rounded into the same four-field shape.
                            jGSTR9A.table16.credit = new GSTR9AJson.TaxWithIgstCgstSgstAndCess()
                            {
                                camt = Math.Round(row?.CreditAvailedCgst ?? 0, 2),
                                samt = Math.Round(row?.CreditAvailedSgst ?? 0, 2),
                                iamt = Math.Round(row?.CreditAvailedIgst ?? 0, 2),
                                csamt = Math.Round(row?.CreditAvailedCess ?? 0, 2),
                            };
                        }
                    }
                }
            }
        }
        #endregion
        #region "Table 17"

        /// <summary>
        /// Builds jGSTR9A.offset from the liability rows, one entry for each row that has a
        /// positive payable. It writes the paid side of each row, so those paid amounts must
        /// already be filled in before this is called. jGSTR9A must be non-null whenever gstr9A has
        /// liability rows.
        /// </summary>
        public static void AssignOffsetLiability(Gstr9A gstr9A, GSTR9AJson jGSTR9A)
        {
            // A null gstr9A leaves offset unchanged.
            if (gstr9A != null)
            {
                // A null or empty liability collection skips everything, so any offset list
                // already on jGSTR9A is kept rather than cleared.
                if (gstr9A.TaxPayableAndOffsetLiabilityDetails?.Count > 0 && gstr9A.TaxPayableAndOffsetLiabilityDetails != null)
                {
                    // Whenever there are rows, a new list replaces any earlier offset list, even
                    // if no row then passes the filter and the list stays empty.
                    jGSTR9A.offset = new List<GSTR9AJson.Offset>();
                    foreach (var item in gstr9A.TaxPayableAndOffsetLiabilityDetails)
                    {
                        // The filter uses strict greater-than on ten payable columns, covering
                        // CGST and SGST tax, interest, fee, penalty and other. Rows whose payables
                        // are all zero or negative are skipped. For example, a row with only
                        // CgstTaxPayable of -5 adds no entry.
                        if (item.CgstFeesPayable > 0 || item.CgstInterestPayable > 0 || item.CgstOtherPayable > 0 || item.CgstPenaltyPayable > 0 || item.CgstTaxPayable > 0 || item.SgstFeesPayable > 0 || item.SgstInterestPayable > 0 || item.SgstOtherPayable > 0 || item.SgstPenaltyPayable > 0 || item.SgstTaxPayable > 0)
                        {
                            GSTR9AJson.Offset offset = new GSTR9AJson.Offset();
                            // Each entry carries the row's transaction code as tran_cd.
                            offset.tran_cd = item.TransactionCode;
                            offset.cgst = new GSTR9AJson.Offset.GST();
                            // Even though the filter tests payable columns, the values sent are
                            // the paid columns, and only tax, interest, fee and total are sent.
                            // Penalty and other paid amounts have no field in this output.
                            offset.cgst.tx = Math.Round(item?.CgstTaxPaid ?? 0, 2);
                            offset.cgst.intr = Math.Round(item?.CgstIntrestPaid ?? 0, 2);
                            offset.cgst.fee = Math.Round(item?.CgstFeesPaid ?? 0, 2);
                            offset.cgst.tot = Math.Round(item?.CgstTotalPaid ?? 0, 2);
                            // The SGST side mirrors the CGST side field for field, each rounded to
                            // two decimals.
                            offset.sgst = new GSTR9AJson.Offset.GST();
                            offset.sgst.tx = Math.Round(item?.SgstTaxPaid ?? 0, 2);
                            offset.sgst.intr = Math.Round(item?.SgstInterestPaid ?? 0, 2);
                            offset.sgst.fee = Math.Round(item?.SgstFeesPaid ?? 0, 2);
                            offset.sgst.tot = Math.Round(item?.SgstTotalPaid ?? 0, 2);
                            // Entries keep the order of the source collection.
                            jGSTR9A.offset.Add(offset);
                        }
                    }
                }
            }
        }
        #endregion
        #region "Extract Details From Json"
        /// <summary>
        /// Loads a GSTR9AJson document into gstr9A. gstr9A must be non-null whenever jGSTR9A is
        /// non-null, and its Gstr9AId should be set first, because every new row copies it. Each
        /// JSON table that is present replaces the matching collection with a new one holding one
        /// row. Absent tables leave the existing collections untouched. Amounts are copied without
        /// rounding, and flags and checksums are copied as given, with no allowed-list filter.
        /// </summary>
        public static void ExtractDetailsFromJson(GSTR9AJson jGSTR9A, Gstr9A gstr9A)
        {
            // A null jGSTR9A leaves gstr9A unchanged.
            if (jGSTR9A != null)
            {
                // A missing isnil is stored as "N", and missing composition dates become empty
                // strings.
                gstr9A.IsNil = jGSTR9A?.isnil ?? "N";
                gstr9A.CompositionFromDate = jGSTR9A?.cmp_frmdt ?? "";
                gstr9A.CompositionToDate = jGSTR9A?.cmp_todt ?? "";
                // Aggregate turnover is updated only when table5 is present. Otherwise the model
                // keeps its current value.
                if (jGSTR9A.table5 != null)
                {
                    gstr9A.AggregateTurnover = jGSTR9A?.table5?.gt ?? 0;
                }
                if (jGSTR9A.table6 != null)
                {
                    // A new collection replaces whatever Table 6 rows the model had, so the result
                    // always has exactly one Table 6 row.
                    gstr9A.Table6_DetailsOfTaxableOutwordSupplies = new System.Collections.ObjectModel.ObservableCollection<Gstr9A.Table6DetailsOfTaxableOutwordSupplies>();
                    Gstr9A.Table6DetailsOfTaxableOutwordSupplies outwordSupplies = new Gstr9A.Table6DetailsOfTaxableOutwordSupplies();
                    // The new row is linked to the parent by copying the parent's current
                    // Gstr9AId.
                    outwordSupplies.Gstr9AId = gstr9A.Gstr9AId;
                    // The flag and checksum are stored as received, with null turned into "".
                    outwordSupplies.ActionFlag = jGSTR9A?.table6?.flag ?? "";
                    outwordSupplies.Checksum = jGSTR9A?.table6?.chksum ?? "";
                    // A missing rate list leaves every rate-wise field at the new row's default
                    // value.
                    if (jGSTR9A.table6.tx_trnovr != null)
                    {
                        // Entries are matched by rt alone. If two entries have the same rate, the
                        // later one overwrites the earlier one, and entries with any rate other
                        // than 1, 2 or 5 are ignored.
                        foreach (var item in jGSTR9A.table6.tx_trnovr)
                        {
                            if (item?.rt == 1 || item?.rt == 1)
                            {
                                // The rate 1 entry fills the 1 percent turnover, CGST and SGST
                                // fields, with missing amounts stored as zero.
                                outwordSupplies.Turnover1Percent = item?.trnovr ?? 0;
                                outwordSupplies.Cgst1Percent = item?.camt ?? 0;
                                outwordSupplies.Sgst1Percent = item?.samt ?? 0;
                            }
                            if (item?.rt == 2 || item?.rt == 2)
                            {
                                // The rate 2 entry fills the 2 percent fields in the same way.
                                outwordSupplies.Turnover2Percent = item?.trnovr ?? 0;
                                outwordSupplies.Cgst2Percent = item?.camt ?? 0;
                                outwordSupplies.Sgst2Percent = item?.samt ?? 0;
                            }
                            if (item?.rt == 5 || item?.rt == 5)
                            {
                                // The rate 5 entry fills the 5 percent fields in the same way.
                                outwordSupplies.Turnover5Percent = item?.trnovr ?? 0;
                                outwordSupplies.Cgst5Percent = item?.camt ?? 0;
                                outwordSupplies.Sgst5Percent = item?.samt ?? 0;
                            }
                        }
                    }
                    // The exempted or nil fields are set only when exmp is present.
                    if (jGSTR9A.table6.exmp != null)
                    {
                        outwordSupplies.ExemptedNilTurnover = jGSTR9A.table6.exmp?.trnovr ?? 0;
                        outwordSupplies.ExemptedNilCgst = jGSTR9A.table6.exmp?.camt ?? 0;
                        outwordSupplies.ExemptedNilSgst = jGSTR9A.table6.exmp?.samt ?? 0;
                    }
                    // The totals are taken as given and are not recomputed from the rate-wise
                    // entries.
                    if (jGSTR9A.table6.tot != null)
                    {
                        outwordSupplies.TotalTurnover = jGSTR9A.table6.tot?.trnovr ?? 0;
                        outwordSupplies.TotalCgst = jGSTR9A.table6.tot?.camt ?? 0;
                        outwordSupplies.TotalSgst = jGSTR9A.table6.tot?.samt ?? 0;
                    }
                    // The single row is added only after all its fields are set.
                    gstr9A.Table6_DetailsOfTaxableOutwordSupplies.Add(outwordSupplies);
                }
                if (jGSTR9A.table7 != null)
                {
                    // Table 7 is handled like Table 6: its collection is replaced by one holding a
                    // single new row.
                    gstr9A.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge = new System.Collections.ObjectModel.ObservableCollection<Gstr9A.Table7DetailsOfInwardSuppliesTaxWithReverseCharge>();
                    // The row takes its values from the b2b, b2bur, imps and tot blocks, each of
                    // which is optional.
                    Gstr9A.Table7DetailsOfInwardSuppliesTaxWithReverseCharge table7 = new Gstr9A.Table7DetailsOfInwardSuppliesTaxWithReverseCharge();
                    // The row is linked to the parent's Gstr9AId.
                    table7.Gstr9AId = gstr9A.Gstr9AId;
                    // The flag and checksum are stored unfiltered, with null turned into "".
                    table7.ActionFlag = jGSTR9A?.table7?.flag ?? "";
                    table7.Checksum = jGSTR9A?.table7?.chksum ?? "";
                    // Each block is read only if present. An absent block leaves its five fields
                    // at the row's defaults.
                    if (jGSTR9A.table7.b2b != null)
                    {

                        table7.B2bTaxableValue = jGSTR9A.table7.b2b?.txval ?? 0;
                        table7.B2bCgst = jGSTR9A.table7.b2b?.camt ?? 0;
                        table7.B2bSgst = jGSTR9A.table7.b2b?.samt ?? 0;
                        table7.B2bIgst = jGSTR9A.table7.b2b?.iamt ?? 0;
                        table7.B2bCess = jGSTR9A.table7.b2b?.csamt ?? 0;
                    }
                    // The unregistered-supplier block fills the B2bUr columns.
                    if (jGSTR9A.table7.b2bur != null)
                    {
                        table7.B2bUrTaxableValue = jGSTR9A.table7.b2bur?.txval ?? 0;
                        table7.B2bUrCgst = jGSTR9A.table7.b2bur?.camt ?? 0;
                        table7.B2bUrSgst = jGSTR9A.table7.b2bur?.samt ?? 0;
                        table7.B2bUrIgst = jGSTR9A.table7.b2bur?.iamt ?? 0;
                        table7.B2bUrCess = jGSTR9A.table7.b2bur?.csamt ?? 0;
                    }
                    // The import block has only taxable value, IGST and cess, so the row has no
                    // CGST or SGST import fields to fill.
                    if (jGSTR9A.table7.imps != null)
                    {
                        table7.ImpsTaxableValue = jGSTR9A.table7.imps?.txval ?? 0;
                        table7.ImpsIgst = jGSTR9A.table7.imps?.iamt ?? 0;
                        table7.ImpsCess = jGSTR9A.table7.imps?.csamt ?? 0;
                    }
                    // The totals are copied as given.
                    if (jGSTR9A.table7.tot != null)
                    {
                        table7.TotalTaxableValue = jGSTR9A.table7.tot?.txval ?? 0;
                        table7.TotalCgst = jGSTR9A.table7.tot?.camt ?? 0;
                        table7.TotalSgst = jGSTR9A.table7.tot?.samt ?? 0;
                        table7.TotalIgst = jGSTR9A.table7.tot?.iamt ?? 0;
                        table7.TotalCess = jGSTR9A.table7.tot?.csamt ?? 0;
                    }
                    // The finished row becomes the only Table 7 row.
                    gstr9A.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.Add(table7);
                }
                if (jGSTR9A.table8 != null)
                {
                    // Table 8 replaces its collection with a single row, using the row type
                    // Table8DetailsOfInwardSuppliesTax.
                    gstr9A.Table8_DetailsOfInwardSupplies = new System.Collections.ObjectModel.ObservableCollection<Gstr9A.Table8DetailsOfInwardSuppliesTax>();
                    Gstr9A.Table8DetailsOfInwardSuppliesTax table8 = new Gstr9A.Table8DetailsOfInwardSuppliesTax();
                    // The row is linked to the parent's Gstr9AId.
                    table8.Gstr9AId = gstr9A.Gstr9AId;
                    // The flag and checksum are stored unfiltered, with null turned into "".
                    table8.ActionFlag = jGSTR9A?.table8?.flag ?? "";
                    table8.Checksum = jGSTR9A?.table8?.chksum ?? "";
                    // Only the b2b and impg blocks are read. Table 8 has no total block.
                    if (jGSTR9A.table8.b2b != null)
                    {

                        table8.B2bTaxableValue = jGSTR9A.table8.b2b?.txval ?? 0;
                        table8.B2bCgst = jGSTR9A.table8.b2b?.camt ?? 0;
                        table8.B2bSgst = jGSTR9A.table8.b2b?.samt ?? 0;
                        table8.B2bIgst = jGSTR9A.table8.b2b?.iamt ?? 0;
                        table8.B2bCess = jGSTR9A.table8.b2b?.csamt ?? 0;
                    }
                    // The impg block fills the three import-of-goods columns.
                    if (jGSTR9A.table8.impg != null)
                    {

                        table8.ImpgTaxableValue = jGSTR9A.table8.impg?.txval ?? 0;
                        table8.ImpgIgst = jGSTR9A.table8.impg?.iamt ?? 0;
                        table8.ImpgCess = jGSTR9A.table8.impg?.csamt ?? 0;
                    }
                    // The finished row becomes the only Table 8 row.
                    gstr9A.Table8_DetailsOfInwardSupplies.Add(table8);
                }
                if (jGSTR9A.table9 != null)
                {
                    // Table 9 replaces its collection with a single row.
                    gstr9A.Table9_DetailsOfTaxesPaid = new System.Collections.ObjectModel.ObservableCollection<Gstr9A.Table9DetailsOfTaxesPaid>();
                    Gstr9A.Table9DetailsOfTaxesPaid table9 = new Gstr9A.Table9DetailsOfTaxesPaid();
                    // The row is linked to the parent's Gstr9AId.
                    table9.Gstr9AId = gstr9A.Gstr9AId;
                    // The flag and checksum are stored unfiltered, with null turned into "".
                    table9.ActionFlag = jGSTR9A?.table9?.flag ?? "";
                    table9.Checksum = jGSTR9A?.table9?.chksum ?? "";
                    // tx_pay fills the six payable columns. If it is absent they keep their
                    // defaults.
                    if (jGSTR9A.table9.tx_pay != null)
                    {
                        table9.IgstPayable = jGSTR9A.table9.tx_pay?.iamt ?? 0;
                        table9.CgstPayable = jGSTR9A.table9.tx_pay?.camt ?? 0;
                        table9.SgstPayable = jGSTR9A.table9.tx_pay?.samt ?? 0;
                        table9.CessPayable = jGSTR9A.table9.tx_pay?.csamt ?? 0;
                        table9.InterestPayable = jGSTR9A.table9.tx_pay?.intr ?? 0;
                        table9.LateFeePayable = jGSTR9A.table9.tx_pay?.fee ?? 0;
                    }
                    // txpd fills the six paid columns independently of tx_pay.
                    if (jGSTR9A.table9.txpd != null)
                    {
                        table9.IgstPaid = jGSTR9A.table9.txpd?.iamt ?? 0;
                        table9.CgstPaid = jGSTR9A.table9.txpd?.camt ?? 0;
                        table9.SgstPaid = jGSTR9A.table9.txpd?.samt ?? 0;
                        table9.CessPaid = jGSTR9A.table9.txpd?.csamt ?? 0;
                        table9.InterestPaid = jGSTR9A.table9.txpd?.intr ?? 0;
                        table9.LateFeePaid = jGSTR9A.table9.txpd?.fee ?? 0;
                    }
                    // The finished row becomes the only Table 9 row.
                    gstr9A.Table9_DetailsOfTaxesPaid.Add(table9);
                }
                if (jGSTR9A.table10 != null)
                {
                    // Table 10 replaces its collection with a single row.
                    gstr9A.Table10_PrevYearTranDeclaredInCurrentFY = new System.Collections.ObjectModel.ObservableCollection<Gstr9A.Table10PrevYearTranDeclaredInCurrentFY>();
                    Gstr9A.Table10PrevYearTranDeclaredInCurrentFY table10 = new Gstr9A.Table10PrevYearTranDeclaredInCurrentFY();
                    // The row is linked to the parent's Gstr9AId.
                    table10.Gstr9AId = gstr9A.Gstr9AId;
                    // The flag and checksum are stored unfiltered, with null turned into "".
                    table10.ActionFlag = jGSTR9A?.table10?.flag ?? "";
                    table10.Checksum = jGSTR9A?.table10?.chksum ?? "";
                    // The three-column debit-note block fills only turnover, CGST and SGST.
                    if (jGSTR9A.table10.txosa_dn != null)
                    {
                        table10.TxOsDebitNoteAmendmentTurnover = jGSTR9A.table10.txosa_dn?.trnovr ?? 0;
                        table10.TxOsDebitNoteAmendmentCgst = jGSTR9A.table10.txosa_dn?.camt ?? 0;
                        table10.TxOsDebitNoteAmendmentSgst = jGSTR9A.table10.txosa_dn?.samt ?? 0;
                    }
                    // The B2B debit-note block fills five columns, including IGST and cess.
                    if (jGSTR9A.table10.b2b_dn != null)
                    {
                        table10.B2bDebitNoteAmendmentTurnover = jGSTR9A.table10.b2b_dn?.trnovr ?? 0;
                        table10.B2bDebitNoteAmendmentCgst = jGSTR9A.table10.b2b_dn?.camt ?? 0;
                        table10.B2bDebitNoteAmendmentSgst = jGSTR9A.table10.b2b_dn?.samt ?? 0;
                        table10.B2bDebitNoteAmendmentIgst = jGSTR9A.table10.b2b_dn?.iamt ?? 0;
                        table10.B2bDebitNoteAmendmentCess = jGSTR9A.table10.b2b_dn?.csamt ?? 0;
                    }
                    // The three-column credit-note block mirrors the debit-note block.
                    if (jGSTR9A.table10.txosa_cn != null)
                    {
                        table10.TxOsCreditNoteAmendmentTurnover = jGSTR9A.table10.txosa_cn?.trnovr ?? 0;
                        table10.TxOsCreditNoteAmendmentCgst = jGSTR9A.table10.txosa_cn?.camt ?? 0;
                        table10.TxOsCreditNoteAmendmentSgst = jGSTR9A.table10.txosa_cn?.samt ?? 0;
                    }
                    // The B2B credit-note block mirrors the B2B debit-note block.
                    if (jGSTR9A.table10.b2b_cn != null)
                    {
                        table10.B2bCreditNoteAmendmentTurnover = jGSTR9A.table10.b2b_cn?.trnovr ?? 0;
                        table10.B2bCreditNoteAmendmentCgst = jGSTR9A.table10.b2b_cn?.camt ?? 0;
                        table10.B2bCreditNoteAmendmentSgst = jGSTR9A.table10.b2b_cn?.samt ?? 0;
                        table10.B2bCreditNoteAmendmentIgst = jGSTR9A.table10.b2b_cn?.iamt ?? 0;
                        table10.B2bCreditNoteAmendmentCess = jGSTR9A.table10.b2b_cn?.csamt ?? 0;
                    }
                    // tot_trnovr fills only the turnover, CGST and SGST totals.
                    if (jGSTR9A.table10.tot_trnovr != null)
                    {
                        table10.TotalTurnover = jGSTR9A.table10.tot_trnovr?.trnovr ?? 0;
                        table10.TotalCgst = jGSTR9A.table10.tot_trnovr?.camt ?? 0;
                        table10.TotalSgst = jGSTR9A.table10.tot_trnovr?.samt ?? 0;
                    }
                    // The finished row becomes the only Table 10 row.
                    gstr9A.Table10_PrevYearTranDeclaredInCurrentFY.Add(table10);
                }
                if (jGSTR9A.table14 != null)
                {
                    // Table 14 replaces its collection with a single row.
                    gstr9A.Table14_DifferentialTaxPaid = new System.Collections.ObjectModel.ObservableCollection<Gstr9A.Table14DifferentialTaxPaid>();
                    Gstr9A.Table14DifferentialTaxPaid table14 = new Gstr9A.Table14DifferentialTaxPaid();
                    // The row is linked to the parent's Gstr9AId.
                    table14.Gstr9AId = gstr9A.Gstr9AId;
                    table14.ActionFlag = jGSTR9A?.table14?.flag ?? "";
                    // The checksum lands in the CheckSum property on this row type.
                    table14.CheckSum = jGSTR9A?.table14?.chksum ?? "";
                    // pay fills the five payable columns, with intr going to InterestPayable.
                    if (jGSTR9A.table14.pay != null)
                    {
                        table14.IgstTaxPayable = jGSTR9A.table14.pay?.iamt ?? 0;
                        table14.CgstTaxPayable = jGSTR9A.table14.pay?.camt ?? 0;
                        table14.SgstTaxPayable = jGSTR9A.table14.pay?.samt ?? 0;
                        table14.CessTaxPayable = jGSTR9A.table14.pay?.csamt ?? 0;
                        table14.InterestPayable = jGSTR9A.table14.pay?.intr ?? 0;
                    }
                    // paid fills the five paid columns independently of pay.
                    if (jGSTR9A.table14.paid != null)
                    {
                        table14.IgstTaxPaid = jGSTR9A.table14.paid?.iamt ?? 0;
                        table14.CgstTaxPaid = jGSTR9A.table14.paid?.camt ?? 0;
                        table14.SgstTaxPaid = jGSTR9A.table14.paid?.samt ?? 0;
                        table14.CessTaxPaid = jGSTR9A.table14.paid?.csamt ?? 0;
                        table14.InterestPaid = jGSTR9A.table14.paid?.intr ?? 0;
                    }
                    // The finished row becomes the only Table 14 row.
                    gstr9A.Table14_DifferentialTaxPaid.Add(table14);
                }


                if (jGSTR9A.table15 != null)
                {
                    // Table 15 replaces its collection with a single row.
                    gstr9A.Table15_OtherInfoDemandsAndRefunds = new System.Collections.ObjectModel.ObservableCollection<Gstr9A.Table15OtherInfoDemandsAndRefunds>();
                    Gstr9A.Table15OtherInfoDemandsAndRefunds table15 = new Gstr9A.Table15OtherInfoDemandsAndRefunds();
                    // The row is linked to the parent's Gstr9AId.
                    table15.Gstr9AId = gstr9A.Gstr9AId;
                    table15.ActionFlag = jGSTR9A?.table15?.flag ?? "";
                    // The checksum lands in the CheckSum property on this row type.
                    table15.CheckSum = jGSTR9A?.table15?.chksum ?? "";
                    // Each of the four refund blocks fills its own four tax-head columns when
                    // present.
                    if (jGSTR9A.table15.rfd_clmd != null)
                    {
                        table15.RefundClaimedCgst = jGSTR9A.table15.rfd_clmd?.camt ?? 0;
                        table15.RefundClaimedSgst = jGSTR9A.table15.rfd_clmd?.samt ?? 0;
                        table15.RefundClaimedIgst = jGSTR9A.table15.rfd_clmd?.iamt ?? 0;
                        table15.RefundClaimedCess = jGSTR9A.table15.rfd_clmd?.csamt ?? 0;
                    }
                    if (jGSTR9A.table15.rfd_sanc != null)
                    {
                        table15.RefundSanctionedCgst = jGSTR9A.table15.rfd_sanc?.camt ?? 0;
                        table15.RefundSanctionedSgst = jGSTR9A.table15.rfd_sanc?.samt ?? 0;
                        table15.RefundSanctionedIgst = jGSTR9A.table15.rfd_sanc?.iamt ?? 0;
                        table15.RefundSanctionedCess = jGSTR9A.table15.rfd_sanc?.csamt ?? 0;
                    }
                    if (jGSTR9A.table15.rfd_rejt != null)
                    {
                        table15.RefundRejectedCgst = jGSTR9A.table15.rfd_rejt?.camt ?? 0;
                        table15.RefundRejectedSgst = jGSTR9A.table15.rfd_rejt?.samt ?? 0;
                        table15.RefundRejectedIgst = jGSTR9A.table15.rfd_rejt?.iamt ?? 0;
                        table15.RefundRejectedCess = jGSTR9A.table15.rfd_rejt?.csamt ?? 0;
                    }
                    if (jGSTR9A.table15.rfd_pend != null)
                    {
                        table15.RefundPendingCgst = jGSTR9A.table15.rfd_pend?.camt ?? 0;
                        table15.RefundPendingSgst = jGSTR9A.table15.rfd_pend?.samt ?? 0;
                        table15.RefundPendingIgst = jGSTR9A.table15.rfd_pend?.iamt ?? 0;
                        table15.RefundPendingCess = jGSTR9A.table15.rfd_pend?.csamt ?? 0;
                    }
                    // The demand block maps pen to TaxDemandPenalty and fee to TaxDemandLateFee.
                    if (jGSTR9A.table15.tax_dmnd != null)
                    {
                        table15.TaxDemandCgst = jGSTR9A.table15.tax_dmnd?.camt ?? 0;
                        table15.TaxDemandSgst = jGSTR9A.table15.tax_dmnd?.samt ?? 0;
                        table15.TaxDemandIgst = jGSTR9A.table15.tax_dmnd?.iamt ?? 0;
                        table15.TaxDemandCess = jGSTR9A.table15.tax_dmnd?.csamt ?? 0;
                        table15.TaxDemandInterest = jGSTR9A.table15.tax_dmnd?.intr ?? 0;
                        table15.TaxDemandPenalty = jGSTR9A.table15.tax_dmnd?.pen ?? 0;
                        table15.TaxDemandLateFee = jGSTR9A.table15.tax_dmnd?.fee ?? 0;
                    }
                    // txpd fills the TaxDemandPaid columns, which are the same columns the
                    // outbound method sends back as table15.txpd.
                    if (jGSTR9A.table15.txpd != null)
                    {
                        table15.TaxDemandPaidCgst = jGSTR9A.table15.txpd?.camt ?? 0;
                        table15.TaxDemandPaidSgst = jGSTR9A.table15.txpd?.samt ?? 0;
                        table15.TaxDemandPaidIgst = jGSTR9A.table15.txpd?.iamt ?? 0;
                        table15.TaxDemandPaidCess = jGSTR9A.table15.txpd?.csamt ?? 0;
                        table15.TaxDemandPaidInterest = jGSTR9A.table15.txpd?.intr ?? 0;
                        table15.TaxDemandPaidPenalty = jGSTR9A.table15.txpd?.pen ?? 0;
                        table15.TaxDemandPaidLateFee = jGSTR9A.table15.txpd?.fee ?? 0;
                    }
                    // dmnd_pend fills the TaxDemandPending columns.
                    if (jGSTR9A.table15.dmnd_pend != null)
                    {
                        table15.TaxDemandPendingCgst = jGSTR9A.table15.dmnd_pend?.camt ?? 0;
                        table15.TaxDemandPendingSgst = jGSTR9A.table15.dmnd_pend?.samt ?? 0;
                        table15.TaxDemandPendingIgst = jGSTR9A.table15.dmnd_pend?.iamt ?? 0;
                        table15.TaxDemandPendingCess = jGSTR9A.table15.dmnd_pend?.csamt ?? 0;
                        table15.TaxDemandPendingInterest = jGSTR9A.table15.dmnd_pend?.intr ?? 0;
                        table15.TaxDemandPendingPenalty = jGSTR9A.table15.dmnd_pend?.pen ?? 0;
                        table15.TaxDemandPendingLateFee = jGSTR9A.table15.dmnd_pend?.fee ?? 0;
                    }
                    // The finished row becomes the only Table 15 row.
                    gstr9A.Table15_OtherInfoDemandsAndRefunds.Add(table15);
                }

                // Table 16 replaces its collection with a single row.
                if (jGSTR9A.table16 != null)
                {
                    gstr9A.Table16_DetailsOfCreditReversedOrAvailed = new System.Collections.ObjectModel.ObservableCollection<Gstr9A.Table16DetailsOfCreditReversedOrAvailed>();
                    Gstr9A.Table16DetailsOfCreditReversedOrAvailed table16 = new Gstr9A.Table16DetailsOfCreditReversedOrAvailed();
                    // The row is linked to the parent's Gstr9AId.
                    table16.Gstr9AId = gstr9A.Gstr9AId;
                    table16.ActionFlag = jGSTR9A?.table16?.flag ?? "";
                    // The checksum lands in the CheckSum property on this row type.
                    table16.CheckSum = jGSTR9A?.table16?.chksum ?? "";
                    // The debit block fills the CreditReversed columns, matching how the outbound
                    // method sends reversed credit as debit.
                    if (jGSTR9A.table16.debit != null)
                    {
                        table16.CreditReversedCgst = jGSTR9A.table16.debit?.camt ?? 0;
                        table16.CreditReversedSgst = jGSTR9A.table16.debit?.samt ?? 0;
                        table16.CreditReversedIgst = jGSTR9A.table16.debit?.iamt ?? 0;
                        table16.CreditReversedCess = jGSTR9A.table16.debit?.csamt ?? 0;
                    }
                    // The credit block fills the CreditAvailed columns.
                    if (jGSTR9A.table16.credit != null)
                    {
                        table16.CreditAvailedCgst = jGSTR9A.table16.credit?.camt ?? 0;
                        table16.CreditAvailedSgst = jGSTR9A.table16.credit?.samt ?? 0;
                        table16.CreditAvailedIgst = jGSTR9A.table16.credit?.iamt ?? 0;
                        table16.CreditAvailedCess = jGSTR9A.table16.credit?.csamt ?? 0;
                    }
                    // The finished row becomes the only Table 16 row.
                    gstr9A.Table16_DetailsOfCreditReversedOrAvailed.Add(table16);
                }

                #region Table17
                // Builds the liability rows from tax_pay, one for each JSON entry, in order. The
                // existing collection is replaced, and entries are read as non-null, since item is
                // accessed directly.
                if (jGSTR9A.tax_pay != null)
                {
                    gstr9A.TaxPayableAndOffsetLiabilityDetails = new System.Collections.ObjectModel.ObservableCollection<Gstr9A.TaxPayableAndOffsetLiability>();
                    foreach (var item in jGSTR9A.tax_pay)
                    {
                        Gstr9A.TaxPayableAndOffsetLiability TaxPayableOffsetLiability = new Gstr9A.TaxPayableAndOffsetLiability();
                        TaxPayableOffsetLiability.Gstr9AId = gstr9A.Gstr9AId;
                        // The liability id and transaction code are copied straight from the JSON
                        // entry.
                        TaxPayableOffsetLiability.LiabilityId = item.liab_id;
                        TaxPayableOffsetLiability.TransactionCode = item.trancd;
                        var dateInput = item.trandate;
                        DateTime parsedDate;
                        // The date must match the pattern two-digit day, two-digit month and
                        // four-digit year separated by hyphens, read with the invariant culture.
                        // Surrounding spaces or another separator fail the parse, and the row then
                        // keeps its default TransactionDate.
                        if (!string.IsNullOrEmpty(dateInput) && DateTime.TryParseExact(dateInput, "dd-MM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out parsedDate))
                        {
                            TaxPayableOffsetLiability.TransactionDate = parsedDate;
                        }
                        // Only the payable side is loaded from the JSON. Every paid field is set
                        // to zero, so the paid amounts that AssignOffsetLiability later sends must
                        // be filled in by other code before that call.
                        TaxPayableOffsetLiability.CgstTaxPayable = item?.cgst?.tx ?? 0;
                        TaxPayableOffsetLiability.CgstTaxPaid = 0;
                        TaxPayableOffsetLiability.CgstInterestPayable = item?.cgst?.intr ?? 0;
                        TaxPayableOffsetLiability.CgstIntrestPaid = 0;
                        TaxPayableOffsetLiability.CgstPenaltyPayable = item?.cgst?.pen ?? 0;
                        TaxPayableOffsetLiability.CgstPenaltyPaid = 0;
                        TaxPayableOffsetLiability.CgstFeesPayable = item?.cgst?.fee ?? 0;
                        TaxPayableOffsetLiability.CgstFeesPaid = 0;
                        TaxPayableOffsetLiability.CgstOtherPayable = item?.cgst?.oth ?? 0;
                        TaxPayableOffsetLiability.CgstOtherPaid = 0;
                        TaxPayableOffsetLiability.CgstTotalPayable = item?.cgst?.tot ?? 0;
                        TaxPayableOffsetLiability.CgstTotalPaid = 0;
                        // The SGST fields follow the same pattern as CGST: the payable comes from
                        // the sgst block and the paid amount is set to zero.
                        TaxPayableOffsetLiability.SgstTaxPayable = item?.sgst?.tx ?? 0;
                        TaxPayableOffsetLiability.SgstTaxPaid = 0;
                        TaxPayableOffsetLiability.SgstInterestPayable = item?.sgst?.intr ?? 0;
                        TaxPayableOffsetLiability.SgstInterestPaid = 0;
                        TaxPayableOffsetLiability.SgstPenaltyPayable = item?.sgst?.pen ?? 0;
                        TaxPayableOffsetLiability.SgstPenaltyPaid = 0;
                        TaxPayableOffsetLiability.SgstFeesPayable = item?.sgst?.fee ?? 0;
                        TaxPayableOffsetLiability.SgstFeesPaid = 0;
                        TaxPayableOffsetLiability.SgstOtherPayable = item?.sgst?.oth ?? 0;
                        TaxPayableOffsetLiability.SgstOtherPaid = 0;
                        TaxPayableOffsetLiability.SgstTotalPayable = item?.sgst?.tot ?? 0;
                        TaxPayableOffsetLiability.SgstTotalPaid = 0;
                        // Rows are added in the same order as the tax_pay entries.
                        gstr9A.TaxPayableAndOffsetLiabilityDetails.Add(TaxPayableOffsetLiability);
                    }
                }
                #endregion
                // Cash payments are loaded only when both tax_paid and its pd_by_cash list are
                // present. The collection is replaced as a whole.
                if (jGSTR9A.tax_paid != null && jGSTR9A.tax_paid.pd_by_cash != null)
                {
                    gstr9A.TaxPaidAndOffsetSummary = new System.Collections.ObjectModel.ObservableCollection<Gstr9A.TaxPaidOffsetSummary>();
                    foreach (var item in jGSTR9A.tax_paid.pd_by_cash)
                    {
                        Gstr9A.TaxPaidOffsetSummary taxPaidOffsetSummary = new Gstr9A.TaxPaidOffsetSummary();
                        taxPaidOffsetSummary.Gstr9AId = gstr9A.Gstr9AId;
                        // Each cash entry keeps its debit id, liability id and transaction code.
                        taxPaidOffsetSummary.DebitId = item.debit_id;
                        taxPaidOffsetSummary.LiabilityId = item.liab_id;
                        taxPaidOffsetSummary.TransactionCode = item.trancd;
                        var dateInput = item.trandate;
                        DateTime parsedDate;
                        // The same exact day-month-year parse as for liability rows. An unparsable
                        // date leaves TransactionDate at its default.
                        if (!string.IsNullOrEmpty(dateInput) && DateTime.TryParseExact(dateInput, "dd-MM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out parsedDate))
                        {
                            taxPaidOffsetSummary.TransactionDate = parsedDate;
                        }
                        // In this JSON shape, camt and samt are breakdown objects rather than
                        // amounts, and each supplies tax, interest, penalty, fee, other and total
                        // for its tax head.
                        taxPaidOffsetSummary.CgstTaxPaid = item?.camt?.tx ?? 0;
                        taxPaidOffsetSummary.CgstInterestPaid = item?.camt?.intr ?? 0;
                        taxPaidOffsetSummary.CgstPenaltyPaid = item?.camt?.pen ?? 0;
                        taxPaidOffsetSummary.CgstFeesPaid = item?.camt?.fee ?? 0;
                        taxPaidOffsetSummary.CgstOtherPaid = item?.camt?.oth ?? 0;
                        taxPaidOffsetSummary.CgstTotalPaid = item?.camt?.tot ?? 0;
                        taxPaidOffsetSummary.SgstTaxPaid = item?.samt?.tx ?? 0;
                        taxPaidOffsetSummary.SgstInterestPaid = item?.samt?.intr ?? 0;
                        taxPaidOffsetSummary.SgstPenaltyPaid = item?.samt?.pen ?? 0;
                        taxPaidOffsetSummary.SgstFeesPaid = item?.samt?.fee ?? 0;
                        taxPaidOffsetSummary.SgstOtherPaid = item?.samt?.oth ?? 0;
                        taxPaidOffsetSummary.SgstTotalPaid = item?.samt?.tot ?? 0;
                        // Entries keep their JSON order.
                        gstr9A.TaxPaidAndOffsetSummary.Add(taxPaidOffsetSummary);
                    }
                }
            }
        }
        #endregion
        #region "ExtractCashItcBalanceDetail"
        /// <summary>
        /// Copies a cash balance response into an ItcCashBalanceDetails object. Both arguments must
        /// be non-null, since gstin and the target are accessed without checks.
        /// </summary>
        public static void ExtractCashItcBalanceDetail(CashITCBalanceJson CashItcBalanceJson, Gstr9A.ItcCashBalanceDetails gstr9A)
        {
            // The balance date is the local current date. In a custom format string, "/" is
            // replaced by the current culture's date separator, so the stored text can differ
            // between machines with different culture settings.
            gstr9A.BalanceAsOnDate = DateTime.Now.ToString("dd/MM/yyyy");
            gstr9A.GSTIN = CashItcBalanceJson.gstin;
            // The null-conditional chain puts null, not zero, into a field whenever cash_bal or
            // the cess block is missing. The same holds for every head below.
            gstr9A.Cash_CessFee = CashItcBalanceJson?.cash_bal?.cess?.fee;
            gstr9A.Cash_CessInterest = CashItcBalanceJson?.cash_bal?.cess?.intr;
            gstr9A.Cash_CessOther = CashItcBalanceJson?.cash_bal?.cess?.oth;
            gstr9A.Cash_CessPenality = CashItcBalanceJson?.cash_bal?.cess?.pen;
            gstr9A.Cash_CessTax = CashItcBalanceJson?.cash_bal?.cess?.tx;
            // The total balance for each head comes from its own top-level field, such as
            // cess_tot_bal, not from adding up the breakdown.
            gstr9A.Cash_CessTotalBalance = CashItcBalanceJson?.cash_bal?.cess_tot_bal;
            gstr9A.Cash_CgstFee = CashItcBalanceJson?.cash_bal?.cgst?.fee;
            gstr9A.Cash_CgstInterest = CashItcBalanceJson?.cash_bal?.cgst?.intr;
            gstr9A.Cash_CgstOther = CashItcBalanceJson?.cash_bal?.cgst?.oth;
            gstr9A.Cash_CgstPenality = CashItcBalanceJson?.cash_bal?.cgst?.pen;
            gstr9A.Cash_CgstTax = CashItcBalanceJson?.cash_bal?.cgst?.tx;
            // The CGST fields mirror the cess mapping: the breakdown comes from cgst and the total
            // from cgst_tot_bal.
            gstr9A.Cash_CgstTotalBalance = CashItcBalanceJson?.cash_bal?.cgst_tot_bal;
            gstr9A.Cash_IgstFee = CashItcBalanceJson?.cash_bal?.igst?.fee;
            gstr9A.Cash_IgstInterest = CashItcBalanceJson?.cash_bal?.igst?.intr;
            gstr9A.Cash_IgstOther = CashItcBalanceJson?.cash_bal?.igst?.oth;
            gstr9A.Cash_IgstPenality = CashItcBalanceJson?.cash_bal?.igst?.pen;
            gstr9A.Cash_IgstTax = CashItcBalanceJson?.cash_bal?.igst?.tx;
            // The IGST fields follow the same pattern.
            gstr9A.Cash_IgstTotalBalance = CashItcBalanceJson?.cash_bal?.igst_tot_bal;
            gstr9A.Cash_SgstFee = CashItcBalanceJson?.cash_bal?.sgst?.fee;
            gstr9A.Cash_SgstInterest = CashItcBalanceJson?.cash_bal?.sgst?.intr;
            gstr9A.Cash_SgstOther = CashItcBalanceJson?.cash_bal?.sgst?.oth;
            gstr9A.Cash_SgstPenality = CashItcBalanceJson?.cash_bal?.sgst?.pen;
            gstr9A.Cash_SgstTax = CashItcBalanceJson?.cash_bal?.sgst?.tx;
            // The SGST fields follow the same pattern.
            gstr9A.Cash_SgstTotalBalance = CashItcBalanceJson?.cash_bal?.sgst_tot_bal;
            gstr9A.GSTIN = CashItcBalanceJson?.gstin;
        }
        #endregion
        /// <summary>
        /// These are the action flags that AssignDetailstoJson copies into the output. The empty
        /// string is included, so a missing or empty flag is sent as "". Because the list is public
        /// and settable, changing it changes the output of every later call.
        /// </summary>
        public static List<string> ActionFlagAllowedList { get; set; } = new List<string>() { "D" , ""};
    }
}
