/*
 * Builds the summary panels for three import-of-goods sections of a GSTR-2 return: the older
 * importGoods list, and the Impg and ImpgSez lists. Each method filters its list to rows that
 * carry a bill identifier. It counts distinct bill-level projections as records, sums money fields
 * per row, rounds and formats them with "N2", and marks columns that don't apply as "NA". The
 * methods are independent and share no state.
 */
using System;
using System.Linq;


namespace EvviTo.Core
{
    public static partial class GSTR2Tools
    {
        #region Get Import Of Goods Summary


        /// <summary>
        /// Get Summary on Imports of Goods
        /// </summary>
        public static GSTRSummaryPanelModel GetImpgSummary(Gstr2 gstr2)
        {

            var model = new GSTRSummaryPanelModel { SectionTitle = "IMPG" };
            model.ViewMode = gstr2?.ViewMode;

            model.NoOfSupplier = "NA";

            // Rows of one bill share the projected fields, and anonymous types compare by value,
            // so Distinct collapses them: three line items of one bill give "1". If gstr2 or its
            // list is null, the null-conditional chain leaves NoOfRecords null rather than "0".
            model.NoOfRecords = gstr2?.importGoods?.Where(x => x.EntryBillNum != null || x.EntryBillValue != null)
                .Select(x => new { x.IsSez, x.Stin, x.EntryBillNum, x.EntryBillDate, x.EntryBillValue, x.PortCode })
                .Distinct().Count().ToString();

            model.TotalInvoiceNoteVoucherValue = Math.Round(Convert.ToDouble(gstr2?.importGoods
                ?.Where(x => x.EntryBillValue != null || x.EntryBillNum != null)
                .Select(x => new { x.IsSez, x.Stin, x.EntryBillNum, x.EntryBillDate, x.EntryBillValue, x.PortCode })
                .Distinct().Sum(t => t.EntryBillValue)), 2).ToString("N2");

            // Taxable value belongs to each line item, so it is summed over every matching row
            // without Distinct. Math.Round uses banker's rounding, then "N2" adds culture group
            // separators, so 1234.567 becomes "1,234.57".
            model.TotalTaxableValue = Math.Round(Convert.ToDouble(gstr2?.importGoods
                ?.Where(x => x.EntryBillValue != null || x.EntryBillNum != null).Sum(t => t.TaxableValue)), 2).ToString("N2");

            model.TotalIGST = Math.Round(Convert.ToDouble(gstr2?.importGoods
                ?.Where(x => x.EntryBillValue != null || x.EntryBillNum != null).Sum(t => t?.IGSTAmt ?? 0.0)), 2).ToString("N2");

            model.TotalCGST = "NA";

            model.TotalSGST = "NA";

            model.TotalCess = Math.Round(Convert.ToDouble(gstr2?.importGoods
                ?.Where(x => x.EntryBillValue != null || x.EntryBillNum != null).Sum(t => t?.InvCessAmt ?? 0.0)), 2).ToString("N2");

            // Tax is IGST plus cess per row, with missing amounts taken as 0; CGST and SGST are
            // shown as "NA" above and are not added.
            model.TotalTax = Math.Round(Convert.ToDouble(gstr2?.importGoods
                ?.Where(x => x.EntryBillValue != null || x.EntryBillNum != null).Sum(t => (t?.IGSTAmt ?? 0.0) + (t?.InvCessAmt ?? 0.0))), 2).ToString("N2");

            return model;
        }
        #endregion

        #region Get Import Of Goods New Summary
        public static GSTRSummaryPanelModel GetImpgNewSummary(Gstr2 gstr2)
        {

            var model = new GSTRSummaryPanelModel { SectionTitle = "IMPG (New)" };
            model.ViewMode = gstr2?.ViewMode;

            model.NoOfSupplier = "NA";

            // This filter also accepts a row with a port code but no bill number. The distinct key
            // includes IsBillOfEntryAmended and ReferenceDate, so an amended bill and its original
            // count as two records.
            model.NoOfRecords = gstr2?.Impg?.Where(x => x.BillOfEntryNumber != null || x.PortCode != null)
                .Select(x => new { x.IsBillOfEntryAmended, x.BillOfEntryNumber, x.BillOfEntryDate, x.PortCode, x.ReferenceDate })
                .Distinct().Count().ToString();

            // No bill value is totalled for this list, so the panel shows "NA".
            model.TotalInvoiceNoteVoucherValue = "NA";

            model.TotalTaxableValue = Math.Round(Convert.ToDouble(gstr2?.Impg?.Where(x => x.BillOfEntryNumber != null || x.PortCode != null).Sum(t => t.TaxableValue)), 2).ToString("N2");

            model.TotalIGST = Math.Round(Convert.ToDouble(gstr2?.Impg?.Where(x => x.BillOfEntryNumber != null || x.PortCode != null).Sum(t => t?.IGSTAmt ?? 0.0)), 2).ToString("N2");

            model.TotalCGST = "NA";

            model.TotalSGST = "NA";

            model.TotalCess = Math.Round(Convert.ToDouble(gstr2?.Impg?.Where(x => x.BillOfEntryNumber != null || x.PortCode != null).Sum(t => t?.CessAmt ?? 0.0)), 2).ToString("N2");

            // Per-row IGST plus cess as in the older section, but cess here comes from CessAmt
            // instead of InvCessAmt.
            model.TotalTax = Math.Round(Convert.ToDouble(gstr2?.Impg?.Where(x => x.BillOfEntryNumber != null || x.PortCode != null).Sum(t => (t?.IGSTAmt ?? 0.0) + (t?.CessAmt ?? 0.0))), 2).ToString("N2");

            return model;
        }

        #endregion

        #region  Get Import Of Goods From SEZ New Summary
        public static GSTRSummaryPanelModel GetImpgSezSummary(Gstr2 gstr2)
        {

            var model = new GSTRSummaryPanelModel { SectionTitle = "IMPG SEZ" };
            model.ViewMode = gstr2?.ViewMode;

            model.NoOfSupplier = "NA";

            // Same record key and filter as GetImpgNewSummary, applied to the ImpgSez list; only
            // the source list and section title differ.
            model.NoOfRecords = gstr2?.ImpgSez?.Where(x => x.BillOfEntryNumber != null || x.PortCode != null)
                .Select(x => new { x.IsBillOfEntryAmended, x.BillOfEntryNumber, x.BillOfEntryDate, x.PortCode, x.ReferenceDate })
                .Distinct().Count().ToString();

            model.TotalInvoiceNoteVoucherValue = "NA";

            model.TotalTaxableValue = Math.Round(Convert.ToDouble(gstr2?.ImpgSez?.Where(x => x.BillOfEntryNumber != null || x.PortCode != null).Sum(t => t.TaxableValue)), 2).ToString("N2");

            model.TotalIGST = Math.Round(Convert.ToDouble(gstr2?.ImpgSez?.Where(x => x.BillOfEntryNumber != null || x.PortCode != null).Sum(t => t?.IGSTAmt ?? 0.0)), 2).ToString("N2");

            model.TotalCGST = "NA";

            model.TotalSGST = "NA";

            model.TotalCess = Math.Round(Convert.ToDouble(gstr2?.ImpgSez?.Where(x => x.BillOfEntryNumber != null || x.PortCode != null).Sum(t => t?.CessAmt ?? 0.0)), 2).ToString("N2");

            // Uses the same null-safe per-row sum as the Impg section, with each missing amount
            // counted as 0.0.
            model.TotalTax = Math.Round(Convert.ToDouble(gstr2?.ImpgSez?.Where(x => x.BillOfEntryNumber != null || x.PortCode != null).Sum(t => (t?.IGSTAmt ?? 0.0) + (t?.CessAmt ?? 0.0))), 2).ToString("N2");

            return model;
        }
        #endregion Get Import Of Goods From SEZ New Summary


    }

}
