/*
 * Builds the HSN panel of a summary view from the HSN rows of a Gstr1 object: a record count and
 * whole-number totals of invoice value, taxable value, IGST, CGST, SGST, cess and total tax. A
 * flag chooses between two otherwise matching branches, and the second also drops rows whose
 * ActionFlag is "R" or "D". In both branches a row counts only when at least one of TotalValue,
 * Quantity, HsnSac, Description or TaxableValue is set. The record count and invoice value use
 * rows made distinct on those five fields, while the taxable and tax totals sum every qualifying
 * row, duplicates included.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvviTo.Core
{
    public static partial class GSTR1ATools
    {
        /// <summary>
        /// A null gstr1A or null HsnSac still yields a panel: every total becomes "0", while
        /// NoOfRecords stays null because the null-conditional chain skips Count and ToString.
        /// </summary>
        public static GSTRSummaryPanelModel GetHSNSummary(Gstr1 gstr1A, bool IncludeRejectedDeletedRecord = false)
        {
            GSTRSummaryPanelModel summary = new GSTRSummaryPanelModel();
            summary.SectionTitle = "HSN";
            summary.ViewMode = gstr1A?.ViewMode ?? "";
            summary.NoOfSupplier = "NA";
            // The variable total is reused as scratch for each figure in turn, and each value is
            // written to the panel right after it is computed.
            double? total;
            if (IncludeRejectedDeletedRecord)
            {
                // Rows equal in all five projected fields count once, even if their tax amounts or
                // ActionFlag differ. Example: rows A and B both {TotalValue 100, Quantity 1,
                // HsnSac "1001", Description null, TaxableValue 90}, plus a row C with all five
                // unset, give "1": C fails the filter and B collapses into A.
                summary.NoOfRecords = gstr1A?.HsnSac?.Where((Gstr1.HsnSummary x) => (x.TotalValue.HasValue || x.Quantity.HasValue || x.HsnSac != null || x.Description != null || x.TaxableValue.HasValue)).Select((Gstr1.HsnSummary x) => new
                {
                    TotalValue = x.TotalValue,
                    Quantity = x.Quantity,
                    HsnSac = x.HsnSac,
                    Description = x.Description,
                    TaxableValue = x.TaxableValue
                }).Distinct().Count().ToString();
                GSTRSummaryPanelModel valueTarget = summary;
                double? emptyValue;
                // A null gstr1A or HsnSac leaves total null, which Convert.ToInt64 turns into 0,
                // so the panel shows "0" rather than an empty value.
                if (gstr1A == null)
                {
                    emptyValue = default(double?);
                    total = emptyValue;
                }
                else
                {
                    IEnumerable<Gstr1.HsnSummary> hsnRows = gstr1A.HsnSac;
                    if (hsnRows == null)
                    {
                        emptyValue = default(double?);
                        total = emptyValue;
                    }
                    else
                    {
                        // Summing TotalValue after Distinct means identical rows add their value
                        // once, so in the A/B/C example the result is 100, not 200. Sum over
                        // double? skips nulls and gives 0 when no rows pass.
                        var distinctValues = from x in hsnRows.Where((Gstr1.HsnSummary x) => (x.TotalValue.HasValue || x.Quantity.HasValue || x.HsnSac != null || x.Description != null || x.TaxableValue.HasValue)).Select((Gstr1.HsnSummary x) => new
                        {
                            TotalValue = x.TotalValue,
                            Quantity = x.Quantity,
                            HsnSac = x.HsnSac,
                            Description = x.Description,
                            TaxableValue = x.TaxableValue
                        }).Distinct()
                                         select x.TotalValue;
                        total = ((distinctValues != null) ? distinctValues.Sum() : null);
                    }
                }
                // Convert.ToInt64 rounds half to even, so 2.5 becomes 2 and 3.5 becomes 4; a total
                // beyond the long range throws OverflowException.
                valueTarget.TotalInvoiceNoteVoucherValue = Convert.ToInt64(total).ToString();
                GSTRSummaryPanelModel taxableTarget = summary;
                IEnumerable<Gstr1.HsnSummary> taxableRows = gstr1A?.HsnSac?.Where((Gstr1.HsnSummary x) => (x.TotalValue.HasValue || x.Quantity.HasValue || x.HsnSac != null || x.Description != null || x.TaxableValue.HasValue));
                // TaxableValue is summed without Distinct, so in the A/B/C example the result is
                // 180; rows with a null TaxableValue are skipped by the nullable Sum.
                total = ((taxableRows != null) ? taxableRows.Sum((Gstr1.HsnSummary t) => t.TaxableValue) : null);
                taxableTarget.TotalTaxableValue = Convert.ToInt64(total).ToString();
                GSTRSummaryPanelModel igstTarget = summary;
                IEnumerable<Gstr1.HsnSummary> igstRows = gstr1A?.HsnSac?.Where((Gstr1.HsnSummary x) => (x.TotalValue.HasValue || x.Quantity.HasValue || x.HsnSac != null || x.Description != null || x.TaxableValue.HasValue));
                // Missing IGST amounts count as 0. If A and B each carry 10 and C carries 5, only
                // A and B pass the filter, giving 20.
                total = ((igstRows != null) ? new double?(igstRows.Sum((Gstr1.HsnSummary t) => t?.IGSTAmt ?? 0.0)) : null);
                igstTarget.TotalIGST = Convert.ToInt64(total).ToString();
                GSTRSummaryPanelModel cgstTarget = summary;
                IEnumerable<Gstr1.HsnSummary> cgstRows = gstr1A?.HsnSac?.Where((Gstr1.HsnSummary x) => (x.TotalValue.HasValue || x.Quantity.HasValue || x.HsnSac != null || x.Description != null || x.TaxableValue.HasValue));
                total = ((cgstRows != null) ? new double?(cgstRows.Sum((Gstr1.HsnSummary t) => t?.CGSTAmt ?? 0.0)) : null);
                cgstTarget.TotalCGST = Convert.ToInt64(total).ToString();
                GSTRSummaryPanelModel sgstTarget = summary;
                IEnumerable<Gstr1.HsnSummary> sgstRows = gstr1A?.HsnSac?.Where((Gstr1.HsnSummary x) => (x.TotalValue.HasValue || x.Quantity.HasValue || x.HsnSac != null || x.Description != null || x.TaxableValue.HasValue));
                total = ((sgstRows != null) ? new double?(sgstRows.Sum((Gstr1.HsnSummary t) => t?.SGSTAmt ?? 0.0)) : null);
                sgstTarget.TotalSGST = Convert.ToInt64(total).ToString();
                GSTRSummaryPanelModel cessTarget = summary;
                IEnumerable<Gstr1.HsnSummary> cessRows = gstr1A?.HsnSac?.Where((Gstr1.HsnSummary x) => (x.TotalValue.HasValue || x.Quantity.HasValue || x.HsnSac != null || x.Description != null || x.TaxableValue.HasValue));
                total = ((cessRows != null) ? new double?(cessRows.Sum((Gstr1.HsnSummary t) => t?.InvCessAmt ?? 0.0)) : null);
                cessTarget.TotalCess = Convert.ToInt64(total).ToString();
                GSTRSummaryPanelModel taxTarget = summary;
                IEnumerable<Gstr1.HsnSummary> taxRows = gstr1A?.HsnSac?.Where((Gstr1.HsnSummary x) => (x.TotalValue.HasValue || x.Quantity.HasValue || x.HsnSac != null || x.Description != null || x.TaxableValue.HasValue));
                // Total tax is the per-row sum of IGST, CGST, SGST and cess, with each missing
                // amount taken as 0. It therefore equals the sum of the four totals above taken
                // before each of them was rounded.
                total = ((taxRows != null) ? new double?(taxRows.Sum((Gstr1.HsnSummary t) => (t?.IGSTAmt ?? 0.0) + (t?.CGSTAmt ?? 0.0) + (t?.SGSTAmt ?? 0.0) + (t?.InvCessAmt ?? 0.0))) : null);
                taxTarget.TotalTax = Convert.ToInt64(total).ToString();
            }
            else
            {
                // Identical to the branch above except that rows flagged "R" or "D" are removed
                // first; a null ActionFlag or any other value keeps the row. Because the flag test
                // runs before Distinct, a row that duplicates a flagged one still counts once if
                // its own flag differs.
                summary.NoOfRecords = gstr1A?.HsnSac?.Where((Gstr1.HsnSummary x) => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.TotalValue.HasValue || x.Quantity.HasValue || x.HsnSac != null || x.Description != null || x.TaxableValue.HasValue)).Select((Gstr1.HsnSummary x) => new
                {
                    TotalValue = x.TotalValue,
                    Quantity = x.Quantity,
                    HsnSac = x.HsnSac,
                    Description = x.Description,
                    TaxableValue = x.TaxableValue
                }).Distinct().Count().ToString();
                GSTRSummaryPanelModel valueTarget = summary;
                double? emptyValue;
                if (gstr1A == null)
                {
                    emptyValue = default(double?);
                    total = emptyValue;
                }
                else
                {
                    IEnumerable<Gstr1.HsnSummary> hsnRows = gstr1A.HsnSac;
                    if (hsnRows == null)
                    {
                        emptyValue = default(double?);
                        total = emptyValue;
                    }
                    else
                    {
                        // The flag filter comes before Distinct, so a deleted or rejected row
                        // neither adds to the invoice value nor hides an identical live row.
                        var distinctValues = from x in hsnRows.Where((Gstr1.HsnSummary x) => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.TotalValue.HasValue || x.Quantity.HasValue || x.HsnSac != null || x.Description != null || x.TaxableValue.HasValue)).Select((Gstr1.HsnSummary x) => new
                        {
                            TotalValue = x.TotalValue,
                            Quantity = x.Quantity,
                            HsnSac = x.HsnSac,
                            Description = x.Description,
                            TaxableValue = x.TaxableValue
                        }).Distinct()
                                          select x.TotalValue;
                        total = ((distinctValues != null) ? distinctValues.Sum() : null);
                    }
                }
                valueTarget.TotalInvoiceNoteVoucherValue = Convert.ToInt64(total).ToString();
                GSTRSummaryPanelModel taxableTarget = summary;
                // Each tax total in this branch repeats the ActionFlag test on its own
                // enumeration. Every figure therefore draws from the same rows as NoOfRecords,
                // apart from the Distinct step that only the count and the invoice value use.
                IEnumerable<Gstr1.HsnSummary> taxableRows = gstr1A?.HsnSac?.Where((Gstr1.HsnSummary x) => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.TotalValue.HasValue || x.Quantity.HasValue || x.HsnSac != null || x.Description != null || x.TaxableValue.HasValue));
                total = ((taxableRows != null) ? taxableRows.Sum((Gstr1.HsnSummary t) => t.TaxableValue) : null);
                taxableTarget.TotalTaxableValue = Convert.ToInt64(total).ToString();
                GSTRSummaryPanelModel igstTarget = summary;
                IEnumerable<Gstr1.HsnSummary> igstRows = gstr1A?.HsnSac?.Where((Gstr1.HsnSummary x) => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.TotalValue.HasValue || x.Quantity.HasValue || x.HsnSac != null || x.Description != null || x.TaxableValue.HasValue));
                total = ((igstRows != null) ? new double?(igstRows.Sum((Gstr1.HsnSummary t) => t?.IGSTAmt ?? 0.0)) : null);
                igstTarget.TotalIGST = Convert.ToInt64(total).ToString();
                GSTRSummaryPanelModel cgstTarget = summary;
                IEnumerable<Gstr1.HsnSummary> cgstRows = gstr1A?.HsnSac?.Where((Gstr1.HsnSummary x) => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.TotalValue.HasValue || x.Quantity.HasValue || x.HsnSac != null || x.Description != null || x.TaxableValue.HasValue));
                total = ((cgstRows != null) ? new double?(cgstRows.Sum((Gstr1.HsnSummary t) => t?.CGSTAmt ?? 0.0)) : null);
                cgstTarget.TotalCGST = Convert.ToInt64(total).ToString();
                GSTRSummaryPanelModel sgstTarget = summary;
                IEnumerable<Gstr1.HsnSummary> sgstRows = gstr1A?.HsnSac?.Where((Gstr1.HsnSummary x) => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.TotalValue.HasValue || x.Quantity.HasValue || x.HsnSac != null || x.Description != null || x.TaxableValue.HasValue));
                total = ((sgstRows != null) ? new double?(sgstRows.Sum((Gstr1.HsnSummary t) => t?.SGSTAmt ?? 0.0)) : null);
                sgstTarget.TotalSGST = Convert.ToInt64(total).ToString();
                GSTRSummaryPanelModel cessTarget = summary;
                IEnumerable<Gstr1.HsnSummary> cessRows = gstr1A?.HsnSac?.Where((Gstr1.HsnSummary x) => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.TotalValue.HasValue || x.Quantity.HasValue || x.HsnSac != null || x.Description != null || x.TaxableValue.HasValue));
                total = ((cessRows != null) ? new double?(cessRows.Sum((Gstr1.HsnSummary t) => t?.InvCessAmt ?? 0.0)) : null);
                cessTarget.TotalCess = Convert.ToInt64(total).ToString();
                GSTRSummaryPanelModel taxTarget = summary;
                IEnumerable<Gstr1.HsnSummary> taxRows = gstr1A?.HsnSac?.Where((Gstr1.HsnSummary x) => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.TotalValue.HasValue || x.Quantity.HasValue || x.HsnSac != null || x.Description != null || x.TaxableValue.HasValue));
                total = ((taxRows != null) ? new double?(taxRows.Sum((Gstr1.HsnSummary t) => (t?.IGSTAmt ?? 0.0) + (t?.CGSTAmt ?? 0.0) + (t?.SGSTAmt ?? 0.0) + (t?.InvCessAmt ?? 0.0))) : null);
                taxTarget.TotalTax = Convert.ToInt64(total).ToString();
            }
            // Both branches set every figure field on summary, so callers always receive all seven
            // totals as strings, each "0" when there is no data.
            return summary;
        }
    }
}
