/*
 * Builds the display totals for the HSN-B2C section of a GSTR-1 return by filtering its HSN
 * summary rows and reducing them to a record count plus value and tax totals, all stored as
 * strings on one panel model. A flag chooses between two branches that run the same queries, one
 * counting every row and one skipping rows whose ActionFlag is "R" or "D". Each total
 * re-enumerates the row list independently, so no state is shared between the queries beyond the
 * input.
 */
using System;
using System.Linq;
using EvviTo.API;

namespace EvviTo.Core
{
    public static partial class GSTR1Tools
    {

        /// <summary>
        /// When gstr1 or its HsnB2CSummary is null, NoOfRecords stays null, because the
        /// null-conditional chain skips the trailing ToString. Each monetary total becomes "0"
        /// instead, since Convert.ToInt64 turns a null argument into zero.
        /// </summary>
        public static GSTRSummaryPanelModel GetHSNB2CSummary(Gstr1 gstr1, bool IncludeRejectedDeletedRecord = false)
        {
            GSTRSummaryPanelModel model = new GSTRSummaryPanelModel();
            model.SectionTitle = "HSN-B2C";
            // A null return object still yields an empty view mode rather than null, so callers
            // can read the model without checks.
            model.ViewMode = gstr1?.ViewMode ?? "";
            // The supplier count is fixed text for this section and is never computed from the
            // rows.
            model.NoOfSupplier = "NA";

            // Both branches must stay in step. Changing a filter or projection in one without the
            // other makes the two modes disagree on what a row is.
            if (IncludeRejectedDeletedRecord)
            {
                // A row counts only if at least one of TotalValue, Quantity, HsnSac or
                // TaxableValue is set; Description is not part of this test. Distinct on the
                // anonymous type compares all six projected values. For example, two rows equal in
                // unit, values, quantity, HSN and rate but with different descriptions count as
                // one record.
                model.NoOfRecords = gstr1?.HsnB2CSummary?.Where(x =>
                                    x.TotalValue != null ||
                                    x.Quantity != null ||
                                    x.HsnSac != null ||
                                    x.TaxableValue != null)
                                    .Select(x => new
                                    {
                                        x.UnitOfMeasure,
                                        x.TotalValue,
                                        x.Quantity,
                                        x.HsnSac,
                                        x.TaxableValue,
                                        x.Rate
                                    })
                                    .Distinct().Count().ToString();

                // This eligibility test also accepts a row whose only filled field is Description,
                // unlike the record count. The projection drops UnitOfMeasure and Rate, so rows
                // equal in the five kept fields contribute their TotalValue once. For example, two
                // rows that differ only in Rate, each with value 500, add 500 rather than 1000.
                // Convert.ToInt64 rounds to a whole number, with halves going to the even
                // neighbour: 2.5 gives 2 and 3.5 gives 4.
                model.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1?.HsnB2CSummary?
                                    .Where(x =>
                                        x.TotalValue != null ||
                                        x.Quantity != null ||
                                        x.HsnSac != null ||
                                        x.Description != null ||
                                        x.TaxableValue != null)
                                    .Select(x => new
                                    {
                                        x.TotalValue,
                                        x.Quantity,
                                        x.HsnSac,
                                        x.Description,
                                        x.TaxableValue
                                    }).Distinct()
                                    ?.Sum(t => t.TotalValue)).ToString();

                // Unlike the invoice value, this total and the tax totals below are not
                // deduplicated. Every eligible row is summed, so the same two rows from the
                // previous example contribute their taxable values twice.
                model.TotalTaxableValue = Convert.ToInt64(gstr1?.HsnB2CSummary?
                                                            .Where(x =>
                                                                x.TotalValue != null ||
                                                                x.Quantity != null ||
                                                                x.HsnSac != null ||
                                                                x.Description != null ||
                                                                x.TaxableValue != null)
                                                            ?.Sum(t => t.TaxableValue)).ToString();

                // Missing tax amounts are treated as zero, so a row with no IGST still counts
                // toward the other totals.
                model.TotalIGST = Convert.ToInt64(gstr1?.HsnB2CSummary?
                                    .Where(x =>
                                    x.TotalValue != null ||
                                    x.Quantity != null ||
                                    x.HsnSac != null ||
                                    x.Description != null ||
                                    x.TaxableValue != null)
                                    ?.Sum(t => t?.IGSTAmt ?? 0)).ToString();

                model.TotalCGST = Convert.ToInt64(gstr1?.HsnB2CSummary?
                                    .Where(x =>
                                    x.TotalValue != null ||
                                    x.Quantity != null ||
                                    x.HsnSac != null ||
                                    x.Description != null ||
                                    x.TaxableValue != null)
                                    ?.Sum(t => t?.CGSTAmt ?? 0)).ToString();

                model.TotalSGST = Convert.ToInt64(gstr1?.HsnB2CSummary?
                                    .Where(x =>
                                    x.TotalValue != null ||
                                    x.Quantity != null ||
                                    x.HsnSac != null ||
                                    x.Description != null ||
                                    x.TaxableValue != null)
                                    ?.Sum(t => t?.SGSTAmt ?? 0)).ToString();

                model.TotalCess = Convert.ToInt64(gstr1?.HsnB2CSummary?
                                    .Where(x =>
                                    x.TotalValue != null ||
                                    x.Quantity != null ||
                                    x.HsnSac != null ||
                                    x.Description != null ||
                                    x.TaxableValue != null)
                                    ?.Sum(t => t?.InvCessAmt ?? 0)).ToString();

                // The combined tax is summed per row and rounded once at the end, so it can differ
                // from adding the rounded component totals. IGST 0.6 and CGST 0.6 round to 1 each
                // (2 together), while the combined 1.2 gives 1.
                model.TotalTax = Convert.ToInt64(gstr1?.HsnB2CSummary?
                                    .Where(x =>
                                    x.TotalValue != null ||
                                    x.Quantity != null ||
                                    x.HsnSac != null ||
                                    x.Description != null ||
                                    x.TaxableValue != null)
                                    ?.Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            else
            {
                // The flag test uses ordinal string comparison. A null ActionFlag, or any other
                // value including lowercase "r" or "d", keeps the row. The remaining condition and
                // the six-field Distinct match the inclusive branch.
                model.NoOfRecords = gstr1?.HsnB2CSummary?.Where(x =>
                                    x.ActionFlag != "R" && x.ActionFlag != "D" &&
                                    (x.TotalValue != null ||
                                    x.Quantity != null ||
                                    x.HsnSac != null ||
                                    x.TaxableValue != null))
                                    .Select(x => new
                                    {
                                        x.UnitOfMeasure,
                                        x.TotalValue,
                                        x.Quantity,
                                        x.HsnSac,
                                        x.TaxableValue,
                                        x.Rate
                                    })
                                    .Distinct().Count().ToString();

                // The same Description-aware eligibility test and five-field deduplication as the
                // inclusive invoice value apply, restricted to rows not flagged "R" or "D".
                model.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1?.HsnB2CSummary?
                                    .Where(x =>
                                    x.ActionFlag != "R" && x.ActionFlag != "D" &&
                                        (x.TotalValue != null ||
                                        x.Quantity != null ||
                                        x.HsnSac != null ||
                                        x.Description != null ||
                                        x.TaxableValue != null))
                                    .Select(x => new
                                    {
                                        x.TotalValue,
                                        x.Quantity,
                                        x.HsnSac,
                                        x.Description,
                                        x.TaxableValue
                                    }).Distinct()
                                    ?.Sum(t => t.TotalValue)).ToString();

                // The sum covers all remaining eligible rows, duplicates included, and is rounded
                // the same way as the other totals.
                model.TotalTaxableValue = Convert.ToInt64(gstr1?.HsnB2CSummary?
                                    .Where(x =>
                                    x.ActionFlag != "R" && x.ActionFlag != "D" &&
                                        (x.TotalValue != null ||
                                        x.Quantity != null ||
                                        x.HsnSac != null ||
                                        x.Description != null ||
                                        x.TaxableValue != null))
                                    ?.Sum(t => t.TaxableValue)).ToString();


                // The IGST, CGST, SGST and cess totals below each repeat the flag and eligibility
                // filter in full and substitute zero for missing amounts.
                model.TotalIGST = Convert.ToInt64(gstr1?.HsnB2CSummary?
                                    .Where(x =>
                                        x.ActionFlag != "R" && x.ActionFlag != "D" &&
                                        (x.TotalValue != null ||
                                        x.Quantity != null ||
                                        x.HsnSac != null ||
                                        x.Description != null ||
                                        x.TaxableValue != null))
                                    ?.Sum(t => t?.IGSTAmt ?? 0)).ToString();

                model.TotalCGST = Convert.ToInt64(gstr1?.HsnB2CSummary?
                                    .Where(x =>
                                        x.ActionFlag != "R" && x.ActionFlag != "D" &&
                                        (x.TotalValue != null ||
                                        x.Quantity != null ||
                                        x.HsnSac != null ||
                                        x.Description != null ||
                                        x.TaxableValue != null))
                                    ?.Sum(t => t?.CGSTAmt ?? 0)).ToString();

                model.TotalSGST = Convert.ToInt64(gstr1?.HsnB2CSummary?
                                    .Where(x =>
                                        x.ActionFlag != "R" && x.ActionFlag != "D" &&
                                        (x.TotalValue != null ||
                                        x.Quantity != null ||
                                        x.HsnSac != null ||
                                        x.Description != null ||
                                        x.TaxableValue != null))
                                    ?.Sum(t => t?.SGSTAmt ?? 0)).ToString();

                model.TotalCess = Convert.ToInt64(gstr1?.HsnB2CSummary?
                                    .Where(x =>
                                            x.ActionFlag != "R" && x.ActionFlag != "D" &&
                                        (
                                            x.TotalValue != null ||
                                            x.Quantity != null ||
                                            x.HsnSac != null ||
                                            x.Description != null ||
                                            x.TaxableValue != null))
                                    ?.Sum(t => t?.InvCessAmt ?? 0)).ToString();

                // The combined tax is again summed per row before rounding, matching the inclusive
                // branch so both modes round alike.
                model.TotalTax = Convert.ToInt64(gstr1?.HsnB2CSummary?
                                    .Where(x =>
                                            x.ActionFlag != "R" && x.ActionFlag != "D" &&
                                        (
                                            x.TotalValue != null ||
                                            x.Quantity != null ||
                                            x.HsnSac != null ||
                                            x.Description != null ||
                                            x.TaxableValue != null))
                                    ?.Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            // All figures are strings. Record counts are plain integers, and monetary values are
            // whole numbers with no decimal places.
            return model;
        }
    }
}
