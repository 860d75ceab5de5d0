/*
 * Turns three row collections of a Gstr4 object into display summaries, one GSTRSummaryPanelModel
 * per section, with every count and total as a string. Each method first keeps only rows that
 * carry a key value. It then counts records with Distinct and sums amounts with LINQ Sum, turning
 * each sum into a whole number with Convert.ToInt64. Fields a section has no data for are set to
 * "NA". The methods share no state and can be called in any order, and each reads only ViewMode
 * and its own collection.
 */
using System;
using System.Linq;

namespace EvviTo.Core
{
    public static partial class GSTR4Tools
    {
        /// <summary>
        /// Rows count only if NoteNum or NoteValue is set. NoOfRecords and the note value total use
        /// rows deduplicated on nine fields through anonymous-type equality, so two identical rows
        /// count once there. The taxable value and tax totals sum every kept row, so the same pair
        /// adds its amounts twice. gstr4 itself must not be null, since ViewMode is read without a
        /// null check. A null CDNURA gives "0" for the count, and each total becomes "0" because
        /// Convert.ToInt64 turns a null object into 0.
        /// </summary>
        public static GSTRSummaryPanelModel GetCdnurASummary(Gstr4 gstr4)
        {
            // Each total is summed first and then rounded once to a whole number by
            // Convert.ToInt64, so the totals need not add up: IGST 0.4 and CGST 0.4 give TotalIGST
            // "0" and TotalCGST "0" but TotalTax "1" from 0.8.
            return new GSTRSummaryPanelModel
            {
                SectionTitle = "CDNURA",
                ViewMode = gstr4.ViewMode,
                NoOfSupplier = "NA",
                NoOfRecords =
                    gstr4?.CDNURA?.Where(x => x.NoteNum != null || x.NoteValue.HasValue)
                        .Select(
                            x =>
                                new
                                {
                                    x.NoteNum,
                                    x.NoteDate,
                                    x.Reason,
                                    x.PreGSTRegime,
                                    x.InvoiceNum,
                                    x.InvoiceDate,
                                    x.NoteType,
                                    x.NoteValue,
                                    x.InvoiceType
                                })
                        .Distinct()
                        ?.Count()
                        .ToString() ?? "0",
                TotalInvoiceNoteVoucherValue =
                    Convert.ToInt64(gstr4?.CDNURA?.Where(x => x.NoteNum != null || x.NoteValue.HasValue)
                        .Select(
                            x =>
                                new
                                {
                                    x.NoteNum,
                                    x.NoteDate,
                                    x.Reason,
                                    x.PreGSTRegime,
                                    x.InvoiceNum,
                                    x.InvoiceDate,
                                    x.NoteType,
                                    x.NoteValue,
                                    x.InvoiceType
                                })
                        .Distinct()
                        .Sum(t => t.NoteValue)).ToString(),

                TotalTaxableValue =
                    Convert.ToInt64(gstr4?.CDNURA?.Where(x => x.NoteNum != null || x.NoteValue.HasValue)
                        .Sum(t => t?.TaxableValue ?? 0)).ToString(),

                    TotalIGST =
                    Convert.ToInt64(gstr4?.CDNURA?.Where(x => x.NoteNum != null || x.NoteValue.HasValue)
                        .Sum(t => t?.IGSTAmt ?? 0)).ToString(),

                    TotalCGST =
                    Convert.ToInt64(gstr4?.CDNURA?.Where(x => x.NoteNum != null || x.NoteValue.HasValue)
                        .Sum(t => t?.CGSTAmt ?? 0)).ToString(),

                    TotalSGST =
                    Convert.ToInt64(gstr4?.CDNURA?.Where(x => x.NoteNum != null || x.NoteValue.HasValue)
                        .Sum(t => t?.SGSTAmt ?? 0)).ToString(),

                    TotalCess =
                    Convert.ToInt64(gstr4?.CDNURA?.Where(x => x.NoteNum != null || x.NoteValue.HasValue)
                        .Sum(t => t?.InvCessAmt ?? 0)).ToString(),

                    TotalTax =
                    Convert.ToInt64(gstr4?.CDNURA?.Where(x => x.NoteNum != null || x.NoteValue.HasValue)
                        .Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString()
            };
        }

        /// <summary>
        /// Rows count if Rate or Turnover is set. NoOfRecords counts distinct Rate values, not
        /// rows: rates 5, 5 and 12 give "2", and rows with only Turnover share a null Rate that
        /// counts once. Turnover is reported as the taxable value, and TotalTax adds only CGST and
        /// SGST, while IGST, cess and the invoice value are "NA".
        /// </summary>
        public static GSTRSummaryPanelModel GetTxOSSummary(Gstr4 gstr4)
        {
            return new GSTRSummaryPanelModel
            {
                SectionTitle = "TXOS",
                ViewMode = gstr4.ViewMode,
                NoOfSupplier = "NA",
                NoOfRecords =
                    gstr4?.TaxOnOutwardSupply?.Where(x => x.Rate.HasValue || x.Turnover.HasValue)
                        .Select(x => new {x.Rate})
                        .Distinct()
                        ?.Count()
                        .ToString() ?? "0",
                TotalInvoiceNoteVoucherValue = "NA",

                TotalTaxableValue =
                    Convert.ToInt64(gstr4?.TaxOnOutwardSupply?.Where(x => x.Rate.HasValue || x.Turnover.HasValue)
                        .Sum(t => t?.Turnover ?? 0)).ToString(),

                TotalIGST = "NA",

                TotalCGST =
                    Convert.ToInt64(gstr4?.TaxOnOutwardSupply?.Where(x => x.Rate.HasValue || x.Turnover.HasValue)
                        .Sum(t => t?.CGSTAmt ?? 0)).ToString(),

                TotalSGST =
                    Convert.ToInt64(gstr4?.TaxOnOutwardSupply?.Where(x => x.Rate.HasValue || x.Turnover.HasValue)
                        .Sum(t => t?.SGSTAmt ?? 0)).ToString(),

                TotalCess= "NA",

                TotalTax =
                    Convert.ToInt64(gstr4?.TaxOnOutwardSupply?.Where(x => x.Rate.HasValue || x.Turnover.HasValue)
                        .Sum(t => (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0))).ToString()
            };
        }

        /// <summary>
        /// Works like GetTxOSSummary but reads TaxOnOutwardSupplyAmedment, so the same
        /// distinct-Rate count and the CGST plus SGST tax total apply here. A null collection gives
        /// "0" for the count and for each summed total.
        /// </summary>
        public static GSTRSummaryPanelModel GetTxOSASummary(Gstr4 gstr4)
        {
            return new GSTRSummaryPanelModel
            {
                SectionTitle = "TXOSA",
                ViewMode = gstr4.ViewMode,
                NoOfSupplier = "NA",
                NoOfRecords =
                    gstr4?.TaxOnOutwardSupplyAmedment?.Where(x => x.Rate.HasValue || x.Turnover.HasValue)
                        .Select(x => new { x.Rate })
                        .Distinct()
                        ?.Count()
                        .ToString() ?? "0",
                TotalInvoiceNoteVoucherValue = "NA",

                TotalTaxableValue =
                    Convert.ToInt64(gstr4?.TaxOnOutwardSupplyAmedment?.Where(x => x.Rate.HasValue || x.Turnover.HasValue)
                        .Sum(t => t?.Turnover ?? 0)).ToString(),

                TotalIGST = "NA",

                TotalCGST =
                    Convert.ToInt64(gstr4?.TaxOnOutwardSupplyAmedment?.Where(x => x.Rate.HasValue || x.Turnover.HasValue)
                        .Sum(t => t?.CGSTAmt ?? 0)).ToString(),

                TotalSGST =
                    Convert.ToInt64(gstr4?.TaxOnOutwardSupplyAmedment?.Where(x => x.Rate.HasValue || x.Turnover.HasValue)
                        .Sum(t => t?.SGSTAmt ?? 0)).ToString(),

                TotalCess = "NA",

                TotalTax =
                    Convert.ToInt64(gstr4?.TaxOnOutwardSupplyAmedment?.Where(x => x.Rate.HasValue || x.Turnover.HasValue)
                        .Sum(t => (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0))).ToString()
            };
        }
    }
}
