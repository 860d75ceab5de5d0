/*
 * Builds the ECOM - B2B summary panel from a Gstr1's EcomB2bDetail rows, producing supplier and
 * record counts plus whole-number money totals, all as strings. One flag picks between two
 * parallel paths that run the same steps in the same order. Each path keeps rows that have at
 * least one identifying field, optionally drops rows flagged "R" or "D", and then counts or sums
 * over them. Counts use Distinct over RTIN or over a seven-field invoice key, and invoice value is
 * summed over that same key, while taxable value and the tax amounts are summed row by row. Every
 * figure is written onto the one GSTRSummaryPanelModel that is returned.
 */
namespace EvviTo.Core
{
    using System;
    using System.Linq;

    public static partial class GSTR1Tools
    {
        /// <summary>
        /// Builds the ECOM - B2B summary panel. When IncludeRejectedDeletedRecord is false, rows
        /// whose ActionFlag is "R" or "D" are left out of every figure. When it is true, every row
        /// with an identifying field is included. All figures are returned as strings.
        /// </summary>
        public static GSTRSummaryPanelModel GetEcomB2bDetailSummary(Gstr1 gstr1, bool IncludeRejectedDeletedRecord = false)
        {
            // Only one panel object is created, and it is returned on both paths. The later locals
            // g, o, g_, o_ and gstrSummaryPanelModel2 to gstrSummaryPanelModel5 are just other
            // references to it, so every assignment through them writes onto this same instance.
            var list = new GSTRSummaryPanelModel();
            // The title is fixed for this section and does not depend on the input.
            list.SectionTitle = "ECOM - B2B";
            // ViewMode is read before the branch, so both paths set it the same way.
            string viewMode;
            if (gstr1 != null)
                viewMode = gstr1.ViewMode;
            else
                viewMode = null;
            // ViewMode is copied as given, and is null when there is no Gstr1.
            list.ViewMode = viewMode;
            // This block returns from inside itself, so the code after it runs only when
            // IncludeRejectedDeletedRecord is false. A row takes part when at least one of RTIN,
            // STIN, SupplierInvoiceVal, InvNo or InvoiceType is set, so a row with all five empty
            // is ignored by every figure, whatever its amounts. For the supplier count, all rows
            // whose RTIN is null fall into one distinct value, so together they add exactly one
            // supplier.
            if (IncludeRejectedDeletedRecord)
            {
                // With no Gstr1 or no collection, the counts stay null, while the totals further
                // down become "0".
                list.NoOfSupplier = gstr1?.EcomB2bDetail == null
                    ? null
                    : gstr1.EcomB2bDetail.Where(x => (x.RTIN != null ||
                                         x.STIN != null ||
                                         x.SupplierInvoiceVal.HasValue ||
                                         x.InvNo != null ||
                                         x.InvoiceType != null))
                        .Select(x => x.RTIN)
                        .Distinct()
                        .Count()
                        .ToString();

                // A record is a distinct combination of the seven invoice fields, compared by
                // value through the anonymous type's equality. ActionFlag and the tax amounts are
                // not part of the key, so rows for the same invoice that differ only in those
                // count once. For example, three rows where two share all seven fields give "2".
                list.NoOfRecords = gstr1?.EcomB2bDetail == null
                    ? null
                    : gstr1.EcomB2bDetail.Where(x => (x.RTIN != null ||
                                         x.STIN != null ||
                                         x.SupplierInvoiceVal.HasValue ||
                                         x.InvNo != null ||
                                         x.InvoiceType != null))
                        .Select(x => new
                        {
                            x.RTIN,
                            x.STIN,
                            x.InvNo,
                            x.InvoiceDate,
                            x.SupplierInvoiceVal,
                            x.POS,
                            x.InvoiceType
                        }
                        ).Distinct().Count().ToString();

                // Each total below follows the same pattern. A null Gstr1 or a null collection
                // leaves the nullable local null; otherwise the filtered rows are summed, and the
                // result is converted to a whole number and stored as a string.
                GSTRSummaryPanelModel g = list;
                double? TotalInvoiceNoteVoucherValue;
                if (gstr1 == null)
                {
                    TotalInvoiceNoteVoucherValue = null;
                }
                else
                {
                    // The collection is read into a local once, so the null test and the query
                    // both use the same instance.
                    System.Collections.ObjectModel.ObservableCollection<Gstr1.DBEcomB2bDetail> ecomB2bDetail = gstr1.EcomB2bDetail;
                    if (ecomB2bDetail == null)
                    {
                        TotalInvoiceNoteVoucherValue = null;
                    }
                    else
                    {
                        // Invoice value is summed over distinct invoice keys, so two rows with the
                        // same supplier, invoice number, date, value, place of supply and type
                        // count once. If the same invoice appears twice with values of 500, the
                        // total is 500, not 1000.
                        var source = ecomB2bDetail.Where(x =>
                            (x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal.HasValue || x.InvNo != null ||
                             x.InvoiceType != null)).Select(x => new
                        {
                            x.RTIN,
                            x.STIN,
                            x.InvNo,
                            x.InvoiceDate,
                            x.SupplierInvoiceVal,
                            x.POS,
                            x.InvoiceType
                        }).Distinct();
                        if (source == null)
                        {
                            TotalInvoiceNoteVoucherValue = null;
                        }
                        else
                            TotalInvoiceNoteVoucherValue = source.Sum(t => t.SupplierInvoiceVal);
                    }
                }

                // Convert.ToInt64 of a null double? gives 0, so a null Gstr1 or a null
                // EcomB2bDetail shows "0" rather than blank. The conversion rounds to the nearest
                // whole number, with halves going to the even neighbour: 1234.5 becomes "1234" and
                // 1235.5 becomes "1236".
                g.TotalInvoiceNoteVoucherValue = Convert.ToInt64(TotalInvoiceNoteVoucherValue).ToString();
                // Taxable value is summed row by row, not per distinct invoice, so duplicated rows
                // each add their TaxableValue. Summing nullable values skips the nulls, and an
                // empty filtered set gives 0, so "0" is shown even when rows exist but none pass
                // the filter.
                GSTRSummaryPanelModel o = list;
                double? TotalTaxableValue;
                if (gstr1 == null)
                {
                    TotalTaxableValue = null;
                }
                else
                {
                    System.Collections.ObjectModel.ObservableCollection<Gstr1.DBEcomB2bDetail> ecomB2bDetail = gstr1.EcomB2bDetail;
                    if (ecomB2bDetail == null)
                    {
                        TotalTaxableValue = null;
                    }
                    else
                        TotalTaxableValue = ecomB2bDetail.Where(x => (x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal.HasValue || x.InvNo != null || x.InvoiceType != null)).Sum(t => t.TaxableValue);
                }

                o.TotalTaxableValue = Convert.ToInt64(TotalTaxableValue).ToString();
                // IGST, CGST, SGST and cess are summed row by row, like taxable value, with a null
                // amount counted as 0.
                GSTRSummaryPanelModel gstrSummaryPanelModel = list;
                double? TotalIGST;
                if (gstr1 == null)
                {
                    TotalIGST = null;
                }
                else
                {
                    System.Collections.ObjectModel.ObservableCollection<Gstr1.DBEcomB2bDetail> ecomB2bDetail = gstr1.EcomB2bDetail;
                    if (ecomB2bDetail == null)
                    {
                        TotalIGST = null;
                    }
                    else
                    {
                        // Where builds a deferred query, and the filter runs only when Sum
                        // enumerates it. Changes made to the collection before that point are
                        // therefore reflected in the total.
                        var collection = ecomB2bDetail.Where(x => (x.RTIN != null ||
                                                                                 x.STIN != null ||
                                                                                 x.SupplierInvoiceVal.HasValue ||
                                                                                 x.InvNo != null ||
                                                                                 x.InvoiceType != null));
                        if (collection == null)
                        {
                            TotalIGST = null;
                        }
                        else
                            TotalIGST = collection.Sum(t => t?.IGSTAmt ?? 0);
                    }
                }

                // Uses the same rounding as the invoice total, so an IGST sum of 99.5 gives "100"
                // and a sum of 100.5 also gives "100".
                gstrSummaryPanelModel.TotalIGST = Convert.ToInt64(TotalIGST).ToString();
                // CGST repeats the IGST steps, reading CGSTAmt instead.
                GSTRSummaryPanelModel gstrSummaryPanelModel2 = list;
                double? TotalCGST;
                if (gstr1 == null)
                {
                    TotalCGST = null;
                }
                else
                {
                    System.Collections.ObjectModel.ObservableCollection<Gstr1.DBEcomB2bDetail> ecomB2bDetail = gstr1.EcomB2bDetail;
                    if (ecomB2bDetail == null)
                    {
                        TotalCGST = null;
                    }
                    else
                    {
                        var collection2 = ecomB2bDetail.Where(x => (x.RTIN != null ||
                                                                                  x.STIN != null ||
                                                                                  x.SupplierInvoiceVal.HasValue ||
                                                                                  x.InvNo != null ||
                                                                                  x.InvoiceType != null));
                        if (collection2 == null)
                        {
                            TotalCGST = null;
                        }
                        else
                            TotalCGST = collection2.Sum(t => t?.CGSTAmt ?? 0);
                    }
                }

                gstrSummaryPanelModel2.TotalCGST = Convert.ToInt64(TotalCGST).ToString();
                // SGST repeats the IGST steps, reading SGSTAmt instead.
                GSTRSummaryPanelModel gstrSummaryPanelModel3 = list;
                double? TotalSGST;
                if (gstr1 == null)
                {
                    TotalSGST = null;
                }
                else
                {
                    System.Collections.ObjectModel.ObservableCollection<Gstr1.DBEcomB2bDetail> ecomB2bDetail = gstr1.EcomB2bDetail;
                    if (ecomB2bDetail == null)
                    {
                        TotalSGST = null;
                    }
                    else
                    {
                        var collection3 = ecomB2bDetail.Where(x => (x.RTIN != null ||
                                                                                  x.STIN != null ||
                                                                                  x.SupplierInvoiceVal.HasValue ||
                                                                                  x.InvNo != null ||
                                                                                  x.InvoiceType != null));
                        if (collection3 == null)
                        {
                            TotalSGST = null;
                        }
                        else
                            TotalSGST = collection3.Sum(t => t?.SGSTAmt ?? 0);
                    }
                }

                gstrSummaryPanelModel3.TotalSGST = Convert.ToInt64(TotalSGST).ToString();
                // Cess repeats the IGST steps, reading InvCessAmt instead.
                GSTRSummaryPanelModel gstrSummaryPanelModel4 = list;
                double? TotalCess;
                if (gstr1 == null)
                {
                    TotalCess = null;
                }
                else
                {
                    System.Collections.ObjectModel.ObservableCollection<Gstr1.DBEcomB2bDetail> ecomB2bDetail = gstr1.EcomB2bDetail;
                    if (ecomB2bDetail == null)
                    {
                        TotalCess = null;
                    }
                    else
                    {
                        var collection4 = ecomB2bDetail.Where(x => (x.RTIN != null ||
                                                                                  x.STIN != null ||
                                                                                  x.SupplierInvoiceVal.HasValue ||
                                                                                  x.InvNo != null ||
                                                                                  x.InvoiceType != null));
                        if (collection4 == null)
                        {
                            TotalCess = null;
                        }
                        else
                        {
                            TotalCess = collection4.Sum(t => t?.InvCessAmt ?? 0);
                        }
                    }
                }

                gstrSummaryPanelModel4.TotalCess = Convert.ToInt64(TotalCess).ToString();
                // Total tax applies the same row filter as the four separate totals, so it covers
                // exactly the same rows.
                GSTRSummaryPanelModel gstrSummaryPanelModel5 = list;
                double? TotalTax;
                if (gstr1 == null)
                {
                    TotalTax = null;
                }
                else
                {
                    System.Collections.ObjectModel.ObservableCollection<Gstr1.DBEcomB2bDetail> ecomB2bDetail = gstr1.EcomB2bDetail;
                    if (ecomB2bDetail == null)
                    {
                        TotalTax = null;
                    }
                    else
                    {
                        var collection5 = ecomB2bDetail.Where(x => (x.RTIN != null ||
                                                                                  x.STIN != null ||
                                                                                  x.SupplierInvoiceVal.HasValue ||
                                                                                  x.InvNo != null ||
                                                                                  x.InvoiceType != null));
                        if (collection5 == null)
                        {
                            TotalTax = null;
                        }
                        else
                        {
                            // Total tax is the sum of IGST, CGST, SGST and cess for each row,
                            // using the same null-as-zero rule as the separate totals. It is
                            // rounded once, after summing. Because of that, it can differ by one
                            // from the sum of the four rounded totals: 0.4 + 0.4 + 0.4 + 0 gives 1
                            // here but 0 there.
                            TotalTax = collection5.Sum(t =>
                                (t?.IGSTAmt ?? 0) +
                                (t?.CGSTAmt ?? 0) +
                                (t?.SGSTAmt ?? 0) +
                                (t?.InvCessAmt ?? 0)
                            );
                        }
                    }
                }

                // This is the last figure on this path, so the panel is returned here and the
                // ActionFlag-filtered code below never runs for this call.
                gstrSummaryPanelModel5.TotalTax = Convert.ToInt64(TotalTax).ToString();
                return list;
            }

            // A null ActionFlag passes both comparisons, so unflagged rows are kept. The
            // comparison is exact and case-sensitive.
            list.NoOfSupplier = gstr1?.EcomB2bDetail == null
                ? null
                : gstr1.EcomB2bDetail.Where(x =>
                    (
                        x.ActionFlag != "R" &&
                        x.ActionFlag != "D" &&
                        (x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal.HasValue || x.InvNo != null || x.InvoiceType != null)
                    )
                    ).Select(x => x.RTIN)
                    .Distinct()
                    .Count()
                    .ToString();

            // This count uses the same seven-field key as the other path, but the ActionFlag
            // filter runs before Distinct. An invoice held as one unflagged row and one "D" row
            // gives 1 on both paths, while an invoice held only as a "D" row gives 0 here and 1
            // there.
            list.NoOfRecords = gstr1?.EcomB2bDetail == null
                ? null
                : gstr1.EcomB2bDetail.Where(x =>
                    (
                        x.ActionFlag != "R" &&
                        x.ActionFlag != "D" &&
                        (x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal.HasValue || x.InvNo != null || x.InvoiceType != null)
                    )
                    ).Select(x => new
                    {
                        x.RTIN,
                        x.STIN,
                        x.InvNo,
                        x.InvoiceDate,
                        x.SupplierInvoiceVal,
                        x.POS,
                        x.InvoiceType
                    }).Distinct().Count().ToString();

            // From here on, the steps mirror the other path one for one, with the ActionFlag test
            // added to every filter.
            GSTRSummaryPanelModel g_ = list;
            double? TotalInvoiceNoteVoucherValue_;
            if (gstr1 == null)
            {
                TotalInvoiceNoteVoucherValue_ = null;
            }
            else
            {
                System.Collections.ObjectModel.ObservableCollection<Gstr1.DBEcomB2bDetail> ecomB2bDetail1 = gstr1.EcomB2bDetail;
                if (ecomB2bDetail1 == null)
                {
                    TotalInvoiceNoteVoucherValue_ = null;
                }
                else
                {
                    // Distinct runs after the ActionFlag filter, so an "R" or "D" copy of an
                    // invoice neither adds to nor stands in for a kept invoice's value. For
                    // example, an unflagged row worth 500 plus an identical "D" row sums to 500.
                    var source1 = ecomB2bDetail1.Where(x =>
                        (
                            x.ActionFlag != "R" &&
                            x.ActionFlag != "D" &&
                            (x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal.HasValue || x.InvNo != null || x.InvoiceType != null)
                        )
                        )
                        .Select(x => new
                        {
                            x.RTIN,
                            x.STIN,
                            x.InvNo,
                            x.InvoiceDate,
                            x.SupplierInvoiceVal,
                            x.POS,
                            x.InvoiceType
                        }).Distinct();
                    if (source1 == null)
                    {
                        TotalInvoiceNoteVoucherValue_ = null;
                    }
                    else
                        TotalInvoiceNoteVoucherValue_ = source1.Sum(t => t.SupplierInvoiceVal);
                }
            }

            // Uses the same deduplicated invoice-key sum as the path that includes rejected and
            // deleted rows, so the two paths differ only in the ActionFlag filter.
            g_.TotalInvoiceNoteVoucherValue = Convert.ToInt64(TotalInvoiceNoteVoucherValue_).ToString();

            // Taxable value is again summed per row over the kept rows, with null TaxableValue
            // entries skipped.
            GSTRSummaryPanelModel o_ = list;
            double? TotalTaxableValue_;
            if (gstr1 == null)
            {
                TotalTaxableValue_ = null;
            }
            else
            {
                System.Collections.ObjectModel.ObservableCollection<Gstr1.DBEcomB2bDetail> ecomB2bDetail1 = gstr1.EcomB2bDetail;
                if (ecomB2bDetail1 == null)
                {
                    TotalTaxableValue_ = null;
                }
                else
                    TotalTaxableValue_ = ecomB2bDetail1.Where(x => (
                                x.ActionFlag != "R" &&
                                x.ActionFlag != "D" &&
                                (x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal.HasValue || x.InvNo != null || x.InvoiceType != null)
                            )).Sum(t => t.TaxableValue);
            }

            o_.TotalTaxableValue = Convert.ToInt64(TotalTaxableValue_).ToString();

            // With a null Gstr1 or a null collection, the null-conditional chain yields a null
            // double?, which Convert.ToInt64 turns into "0". This matches the explicit branches
            // used in the other path.
            list.TotalIGST = Convert.ToInt64(
                gstr1?.EcomB2bDetail?.Where(x => (
                        x.ActionFlag != "R" &&
                        x.ActionFlag != "D" &&
                        (x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal.HasValue || x.InvNo != null || x.InvoiceType != null)
                    )).Sum(t => t?.IGSTAmt ?? 0)).ToString();

            // CGST uses the same filter and null-as-zero rule as IGST, reading CGSTAmt.
            list.TotalCGST = Convert.ToInt64(
                gstr1?.EcomB2bDetail?.Where(x => (
                        x.ActionFlag != "R" &&
                        x.ActionFlag != "D" &&
                        (x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal.HasValue || x.InvNo != null || x.InvoiceType != null)
                    )).Sum(t => t?.CGSTAmt ?? 0)).ToString();

            // SGST uses the same filter and null-as-zero rule, reading SGSTAmt.
            list.TotalSGST = Convert.ToInt64(
                gstr1?.EcomB2bDetail?.Where(x => (
                        x.ActionFlag != "R" &&
                        x.ActionFlag != "D" &&
                        (x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal.HasValue || x.InvNo != null || x.InvoiceType != null)
                    )).Sum(t => t?.SGSTAmt ?? 0)).ToString();

            // Cess uses the same filter and null-as-zero rule, reading InvCessAmt.
            list.TotalCess = Convert.ToInt64(
                gstr1?.EcomB2bDetail?.Where(x => (
                        x.ActionFlag != "R" &&
                        x.ActionFlag != "D" &&
                        (x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal.HasValue || x.InvNo != null || x.InvoiceType != null)
                    )).Sum(t => t?.InvCessAmt ?? 0)).ToString();

            // A kept row whose four amounts are all null still passes the filter and adds 0 to the
            // sum.
            list.TotalTax = Convert.ToInt64(
                gstr1?.EcomB2bDetail?.Where(x => (
                        x.ActionFlag != "R" &&
                        x.ActionFlag != "D" &&
                        (x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal.HasValue || x.InvNo != null || x.InvoiceType != null)
                    )).Sum(t =>
                        (t?.IGSTAmt ?? 0) +
                        (t?.CGSTAmt ?? 0) +
                        (t?.SGSTAmt ?? 0) +
                        (t?.InvCessAmt ?? 0)
                    )).ToString();

            // On this path all nine panel fields are now set. NoOfSupplier and NoOfRecords can be
            // null, but the totals are always a numeric string.
            return list;
        }
    }
}
