/*
 * Builds two summary panels for a Gstr2 return, one over its HSN summary rows and one over its
 * e-commerce invoices, each returning a new GSTRSummaryPanelModel whose counts and totals are held
 * as strings. Both methods first drop rows whose key fields are all null, then count distinct rows
 * by projecting them to anonymous types, which compare by value. Every total is summed, converted
 * to double, rounded to two places and formatted as text. Null-conditional access lets a null
 * return or collection come through as a null count and zero totals instead of an exception.
 */
using System;
using System.Linq;

namespace EvviTo.Core {
    public static partial class GSTR2Tools {
        /// <summary>
        /// Fills the HSN panel from gstr2.HsnSummary, counting distinct rows and totalling values
        /// and taxes over the rows kept by the all-null filter.
        /// </summary>
        public static GSTRSummaryPanelModel GetHsnSummarySec15(Gstr2 gstr2) {
            GSTRSummaryPanelModel gstr2StandardSummaryPanelModel1 =
                new GSTRSummaryPanelModel();

            gstr2StandardSummaryPanelModel1.SectionTitle = "HSN";
            // Both variables refer to the same instance, so every assignment below lands on the
            // returned model.
            GSTRSummaryPanelModel gstr2StandardSummaryPanelModel = gstr2StandardSummaryPanelModel1;
            gstr2StandardSummaryPanelModel.ViewMode = gstr2?.ViewMode;
            // HSN rows are not grouped by supplier here, so the supplier count is the fixed text
            // "NA".
            gstr2StandardSummaryPanelModel.NoOfSupplier = "NA";
            // A row survives if any of the five fields is non-null; the anonymous projection then
            // makes rows equal in all five fields collapse into one, so two identical rows count
            // once.
            var distinct = gstr2?.HsnSummary?.Where(x => x.TotalValue != null || x.Quantity != null ||
                x.HsnSac != null || x.Description != null || x.TaxableValue != null)
                .Select(x => new {
                    x.TotalValue,
                    x.Quantity,
                    x.HsnSac,
                    x.Description,
                    x.TaxableValue
                }).Distinct();
            // If gstr2 or its HsnSummary is null, distinct is null and the record count stays null
            // rather than "0".
            gstr2StandardSummaryPanelModel.NoOfRecords = distinct?.Count().ToString();
            gstr2StandardSummaryPanelModel.TotalInvoiceNoteVoucherValue =
                Math.Round(Convert.ToDouble(distinct?.Sum(t => t.TotalValue)), 2).ToString("N2");
            // Unlike the invoice value above, this sum runs over every filtered row with
            // duplicates included, so a row repeated twice adds its taxable value twice.
            gstr2StandardSummaryPanelModel.TotalTaxableValue =
                Math.Round(Convert.ToDouble(gstr2?.HsnSummary?.Where(x => x.TotalValue != null ||
                        x.Quantity != null || x.HsnSac != null ||
                        x.Description != null || x.TaxableValue != null)
                        .Sum(t => t.TaxableValue)), 2)
                    .ToString("N2");
            // A null tax amount counts as 0, so rows with only some tax heads filled still add
            // what they have.
            gstr2StandardSummaryPanelModel.TotalIGST =
                Math.Round(
                        Convert.ToDouble(gstr2?.HsnSummary?.Where(x => x.TotalValue != null ||
                                x.Quantity != null || x.HsnSac != null ||
                                x.Description != null || x.TaxableValue != null)
                            .Sum(t => t?.IGSTAmt ?? 0)), 2)
                    .ToString("N2");
            gstr2StandardSummaryPanelModel.TotalCGST =
                Math.Round(
                        Convert.ToDouble(gstr2?.HsnSummary?.Where(x => x.TotalValue != null ||
                                x.Quantity != null || x.HsnSac != null ||
                                x.Description != null || x.TaxableValue != null)
                            .Sum(t => t?.CGSTAmt ?? 0)), 2)
                    .ToString("N2");
            gstr2StandardSummaryPanelModel.TotalSGST =
                Math.Round(
                        Convert.ToDouble(gstr2?.HsnSummary?.Where(x => x.TotalValue != null ||
                                x.Quantity != null || x.HsnSac != null ||
                                x.Description != null || x.TaxableValue != null)
                            .Sum(t => t?.SGSTAmt ?? 0)), 2)
                    .ToString("N2");
            gstr2StandardSummaryPanelModel.TotalCess =
                Math.Round(
                        Convert.ToDouble(gstr2?.HsnSummary?.Where(x => x.TotalValue != null ||
                                x.Quantity != null || x.HsnSac != null ||
                                x.Description != null || x.TaxableValue != null)
                            .Sum(t => t?.InvCessAmt ?? 0)), 2)
                    .ToString("N2");
            // Adds IGST, CGST, SGST and cess per row, each null taken as 0; a row with IGST 18 and
            // cess 2 adds 20.
            gstr2StandardSummaryPanelModel.TotalTax =
                Math.Round(Convert.ToDouble(gstr2?.HsnSummary?.Where(x => x.TotalValue != null ||
                        x.Quantity != null || x.HsnSac != null ||
                        x.Description != null || x.TaxableValue != null)
                    .Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) +
                        (t?.InvCessAmt ?? 0))), 2).ToString("N2");
            return gstr2StandardSummaryPanelModel;
        }

        /// <summary>
        /// Fills the ECOM panel from gstr2.EcomInvs, counting distinct suppliers and invoices and
        /// totalling values and taxes.
        /// </summary>
        public static GSTRSummaryPanelModel GetEcomSummary(Gstr2 gstr2) {
            GSTRSummaryPanelModel gstr2StandardSummaryPanelModel1 =
                new GSTRSummaryPanelModel();
            gstr2StandardSummaryPanelModel1.SectionTitle = "ECOM";
            GSTRSummaryPanelModel gstr2StandardSummaryPanelModel = gstr2StandardSummaryPanelModel1;
            gstr2StandardSummaryPanelModel.ViewMode = gstr2?.ViewMode;
            // Counts distinct CTIN values among rows with a CTIN, value or number; a kept row with
            // a null CTIN adds one more distinct value, and a null collection leaves the count
            // null.
            gstr2StandardSummaryPanelModel.NoOfSupplier =
                gstr2?.EcomInvs?.Where(x => x.CTIN != null ||
                        x.InvoiceValue != null || x.InvoiceNum != null)
                    .Select(x => new { x.CTIN })
                    .Distinct()
                    .Count().ToString();
            // Records are distinct over six fields including POS, so two rows differing only in
            // place of supply count as two records.
            var distinct = gstr2?.EcomInvs?.Where(x =>
                    x.CTIN != null ||
                    x.InvoiceValue != null ||
                    x.InvoiceNum != null)
                .Select(x => new {
                    x.CTIN,
                    x.InvoiceNum,
                    x.InvoiceDate,
                    x.InvoiceValue,
                    x.POS,
                    x.InvoiceType
                }).Distinct();
            gstr2StandardSummaryPanelModel.NoOfRecords = distinct?.Count().ToString();
            GSTRSummaryPanelModel panelModel = gstr2StandardSummaryPanelModel;
            // The value sum deduplicates over five fields without POS, so rows differing only in
            // POS add their invoice value once here while counting twice in NoOfRecords.
            var nullable1 = gstr2?.EcomInvs?.Where(
                    x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)
                .Select(x => new {
                    x.CTIN,
                    x.InvoiceType,
                    x.InvoiceNum,
                    x.InvoiceDate,
                    x.InvoiceValue
                }).Distinct()?.Sum(t => t.InvoiceValue);
            // Plain ToString is used rather than "N2", so 1500.50 appears as "1500.5" with no
            // group separator.
            string str1 = Math.Round(Convert.ToDouble(nullable1), 2).ToString();
            panelModel.TotalInvoiceNoteVoucherValue = str1;
            // Taxable value and the tax totals below sum every filtered invoice row without
            // deduplication.
            gstr2StandardSummaryPanelModel.TotalTaxableValue =
                Math.Round(Convert.ToDouble(gstr2?.EcomInvs?.Where(x => x.CTIN != null ||
                        x.InvoiceValue != null || x.InvoiceNum != null)
                        .Sum(t => t.TaxableValue)), 2)
                    .ToString("N2");
            gstr2StandardSummaryPanelModel.TotalIGST =
                Math.Round(
                        Convert.ToDouble(gstr2?.EcomInvs?.Where(x => x.CTIN != null ||
                                x.InvoiceValue != null || x.InvoiceNum != null)
                            .Sum(t => t?.IGSTAmt ?? 0)), 2)
                    .ToString("N2");
            gstr2StandardSummaryPanelModel.TotalCGST =
                Math.Round(
                        Convert.ToDouble(gstr2?.EcomInvs?.Where(x => x.CTIN != null ||
                                x.InvoiceValue != null || x.InvoiceNum != null)
                            .Sum(t => t?.CGSTAmt ?? 0)), 2)
                    .ToString("N2");
            gstr2StandardSummaryPanelModel.TotalSGST =
                Math.Round(
                        Convert.ToDouble(gstr2?.EcomInvs?.Where(x => x.CTIN != null ||
                                x.InvoiceValue != null || x.InvoiceNum != null)
                            .Sum(t => t?.SGSTAmt ?? 0)), 2)
                    .ToString("N2");
            gstr2StandardSummaryPanelModel.TotalCess =
                Math.Round(
                        Convert.ToDouble(gstr2?.EcomInvs?.Where(x => x.CTIN != null ||
                                x.InvoiceValue != null || x.InvoiceNum != null)
                            .Sum(t => t?.InvCessAmt ?? 0)), 2)
                    .ToString("N2");
            // Per-row sum of the four tax heads with nulls as 0, over the same non-deduplicated
            // rows as the separate totals.
            gstr2StandardSummaryPanelModel.TotalTax =
                Math.Round(Convert.ToDouble(gstr2?.EcomInvs?.Where(x => x.CTIN != null ||
                        x.InvoiceValue != null || x.InvoiceNum != null)
                    .Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) +
                        (t?.InvCessAmt ?? 0))), 2).ToString("N2");
            return gstr2StandardSummaryPanelModel;
        }
    }
}
