/*
 * Builds a summary panel for the EcomUrpToCaDetail records of a Gstr1 object and holds two static
 * lookup lists used elsewhere in the class. The summary method keeps only records with at least
 * one of OriginalMonth, POS, SupplyType or TaxableValue set. Unless asked to include them, it also
 * drops records whose ActionFlag is "R" or "D". It then counts distinct rows and totals taxable
 * value and each tax as whole-number strings. Each figure re-runs the same filter, so the detail
 * collection is walked once per figure, and every figure must use the identical predicate to stay
 * consistent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;
using System.Linq;
using EvviTo.API;

namespace EvviTo.Core
{
    public static partial class GSTR1Tools
    {
        /// <summary>
        /// IncludeRejectedDeletedRecord picks one of the two branches, and the default false
        /// excludes "R" and "D" records from every figure. If gstr1 or its detail collection is
        /// null, the null-conditional chains short-circuit. NoOfRecords then becomes null, while
        /// each Convert.ToInt64 call receives a null object and yields 0, so the totals read "0".
        /// </summary>
        public static GSTRSummaryPanelModel GetEcomUrpToCaDetailSummary(Gstr1 gstr1, bool IncludeRejectedDeletedRecord = false)
        {
            var Model = new GSTRSummaryPanelModel();
            Model.SectionTitle = "ECOM - URP2CA";
            // ViewMode is copied as is and stays null when gstr1 is null.
            Model.ViewMode = gstr1?.ViewMode;
            if (IncludeRejectedDeletedRecord)
            {
                // The count is of distinct combinations of POS, SupplyType, Rate and TaxableValue,
                // compared by value through the anonymous type. For example, three records where
                // two share POS, SupplyType, Rate 18 and TaxableValue 100 give "2". Rate plays no
                // part in the filter, so a record with only Rate set is not counted.
                Model.NoOfSupplier = "NA"; Model.NoOfRecords = gstr1?.EcomUrpToCaDetail?.Where(x =>
                                    x.OriginalMonth != null ||
                                    x.POS != null ||
                                    x.SupplyType != null || x.TaxableValue != null).Select(x => new
                                    {
                                        x.POS,
                                        x.SupplyType,
                                        x.Rate,
                                        x.TaxableValue
                                    }).Distinct().Count().ToString();
                Model.TotalInvoiceNoteVoucherValue = "NA";
                // Convert.ToInt64 turns the summed value into a whole number. A fractional sum is
                // rounded half to even rather than truncated, so 1234.5 becomes 1234 and 1235.5
                // becomes 1236. TaxableValue is summed as stored, whereas the tax columns below
                // treat a missing amount as 0.
                Model.TotalTaxableValue = Convert.ToInt64(gstr1?.EcomUrpToCaDetail?.Where(x =>
                                                            x.OriginalMonth != null ||
                                                            x.POS != null ||
                                                            x.SupplyType != null || x.TaxableValue != null).Sum(t => t.TaxableValue)).ToString();
                // IGST, CGST, SGST and cess follow the same pattern, each taking 0 for a null
                // amount before summing.
                Model.TotalIGST = Convert.ToInt64(gstr1?.EcomUrpToCaDetail?.Where(x =>
                                                            x.OriginalMonth != null ||
                                                            x.POS != null ||
                                                            x.SupplyType != null || x.TaxableValue != null).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                Model.TotalCGST = Convert.ToInt64(gstr1?.EcomUrpToCaDetail?.Where(x =>
                                                            x.OriginalMonth != null ||
                                                            x.POS != null ||
                                                            x.SupplyType != null || x.TaxableValue != null).Sum(t => t?.CGSTAmt ?? 0)).ToString();
                Model.TotalSGST = Convert.ToInt64(gstr1?.EcomUrpToCaDetail?.Where(x =>
                                                            x.OriginalMonth != null ||
                                                            x.POS != null ||
                                                            x.SupplyType != null || x.TaxableValue != null).Sum(t => t?.SGSTAmt ?? 0)).ToString();
                Model.TotalCess = Convert.ToInt64(gstr1?.EcomUrpToCaDetail?.Where(x =>
                                                            x.OriginalMonth != null ||
                                                            x.POS != null ||
                                                            x.SupplyType != null || x.TaxableValue != null).Sum(t => t?.InvCessAmt ?? 0)).ToString();
                // The four tax parts are added per record and the grand sum is rounded once. It
                // can therefore differ from adding the rounded totals above. For example, IGST
                // summing to 10.5 shows 10 and cess 0.4 shows 0, yet TotalTax is 10.9 rounded to
                // 11.
                Model.TotalTax = Convert.ToInt64(gstr1?.EcomUrpToCaDetail?.Where(x =>
                                                            x.OriginalMonth != null ||
                                                            x.POS != null ||
                                                            x.SupplyType != null || x.TaxableValue != null).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            else
            {
                // This branch adds the ActionFlag test ahead of the parenthesised content check;
                // without the parentheses, || would bind the flag test only to OriginalMonth. A
                // null or empty ActionFlag is not equal to "R" or "D", so such records stay in.
                // Duplicates are still collapsed on POS, SupplyType, Rate and TaxableValue.
                Model.NoOfSupplier = "NA"; Model.NoOfRecords = gstr1?.EcomUrpToCaDetail?.Where(x =>
                                    x.ActionFlag != "R" &&
                                    x.ActionFlag != "D" &&
                                    (x.OriginalMonth != null ||
                                    x.POS != null ||
                                    x.SupplyType != null || x.TaxableValue != null)).Select(x => new
                                    {
                                        x.POS,
                                        x.SupplyType,
                                        x.Rate,
                                        x.TaxableValue
                                    }).Distinct().Count().ToString();
                // Neither branch computes an invoice value or supplier count for this section;
                // both are set to the literal "NA".
                Model.TotalInvoiceNoteVoucherValue = "NA";
                // Same rounding as the other branch, applied only to records that pass both the
                // flag and content tests.
                Model.TotalTaxableValue = Convert.ToInt64(gstr1?.EcomUrpToCaDetail?.Where(x =>
                                                            x.ActionFlag != "R" &&
                                                            x.ActionFlag != "D" &&
                                                            (x.OriginalMonth != null ||
                                                            x.POS != null ||
                                                            x.SupplyType != null || x.TaxableValue != null)).Sum(t => t.TaxableValue)).ToString();
                Model.TotalIGST = Convert.ToInt64(gstr1?.EcomUrpToCaDetail?.Where(x =>
                                                            x.ActionFlag != "R" &&
                                                            x.ActionFlag != "D" &&
                                                            (x.OriginalMonth != null ||
                                                            x.POS != null ||
                                                            x.SupplyType != null || x.TaxableValue != null)).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                Model.TotalCGST = Convert.ToInt64(gstr1?.EcomUrpToCaDetail?.Where(x =>
                                                            x.ActionFlag != "R" &&
                                                            x.ActionFlag != "D" &&
                                                            (x.OriginalMonth != null ||
                                                            x.POS != null ||
                                                            x.SupplyType != null || x.TaxableValue != null)).Sum(t => t?.CGSTAmt ?? 0)).ToString();
                Model.TotalSGST = Convert.ToInt64(gstr1?.EcomUrpToCaDetail?.Where(x =>
                                                            x.ActionFlag != "R" &&
                                                            x.ActionFlag != "D" &&
                                                            (x.OriginalMonth != null ||
                                                            x.POS != null ||
                                                            x.SupplyType != null || x.TaxableValue != null)).Sum(t => t?.SGSTAmt ?? 0)).ToString();
                Model.TotalCess = Convert.ToInt64(gstr1?.EcomUrpToCaDetail?.Where(x =>
                                                            x.ActionFlag != "R" &&
                                                            x.ActionFlag != "D" &&
                                                            (x.OriginalMonth != null ||
                                                            x.POS != null ||
                                                            x.SupplyType != null || x.TaxableValue != null)).Sum(t => t?.InvCessAmt ?? 0)).ToString();
                // Rounded once over the combined per-record tax, as in the other branch.
                Model.TotalTax = Convert.ToInt64(gstr1?.EcomUrpToCaDetail?.Where(x =>
                                                            x.ActionFlag != "R" &&
                                                            x.ActionFlag != "D" &&
                                                            (x.OriginalMonth != null ||
                                                            x.POS != null ||
                                                            x.SupplyType != null || x.TaxableValue != null)).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            return Model;
        }
        /// <summary>
        /// Holds nine flag values, including the empty string. A null flag is not equal to "" and
        /// so is not in the list. The property is static and settable, so replacing or editing the
        /// list changes it for every caller in the process.
        /// </summary>
        public static List<string> ActionFlagAllowedList { get; set; } =
            new List<string> { "D", "A", "M", "R", "P", "U", "N", "", "E" };

        /// <summary>
        /// Pairs each document-nature description with a code from 1 to 12, each code appearing
        /// once. Like the flag list, it is a static settable property shared across all callers.
        /// </summary>
        public static IList<ListCodeIntItem> DocIssuedNatureOfDocList { get; set; } = new List<ListCodeIntItem>
                {
                    new ListCodeIntItem{ Name = "Invoices for outward supply", Code = 1 },
                    new ListCodeIntItem{ Name = "Invoices for inward supply from unregistered person", Code = 2 },
                    new ListCodeIntItem{ Name = "Revised Invoice", Code = 3 },
                    new ListCodeIntItem{ Name = "Debit Note", Code = 4 },
                    new ListCodeIntItem{ Name = "Credit Note", Code = 5 },
                    new ListCodeIntItem{ Name = "Receipt voucher", Code = 6 },
                    new ListCodeIntItem{ Name = "Payment Voucher", Code = 7 },
                    new ListCodeIntItem{ Name = "Refund voucher", Code = 8 },
                    new ListCodeIntItem{ Name = "Delivery Challan for job work", Code = 9 },
                    new ListCodeIntItem{ Name = "Delivery Challan for supply on approval", Code = 10 },
                    new ListCodeIntItem{ Name = "Delivery Challan in case of liquid gas", Code = 11 },
                    new ListCodeIntItem{ Name = "Delivery Challan in cases other than by way of supply (excluding above)", Code = 12 },
                };
        /// <summary>
        /// Plain name and integer code pair used as the element type of DocIssuedNatureOfDocList.
        /// </summary>
        public class ListCodeIntItem
        {
            public string Name { get; set; }

            public int Code { get; set; }
        }
    }
}
