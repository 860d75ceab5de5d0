/*
 * Builds the summary panel for CDNRA supplier records of one note type. It first picks a section
 * title from the note type code. It then runs the same qualifying filter over Ims.SupCDNRA once
 * per figure: the NoteType must match, and at least one of CTIN, NoteNum or NoteValue must be
 * present. Record counts and the note value total are taken over distinct eight-field keys, while
 * the tax totals add up every qualifying row. Each figure enumerates the collection again, and a
 * null Ims or SupCDNRA yields "0" or 0 everywhere.
 */
using System;
using System.Data;
using System.Linq;
using EvviTo.API;
using static EvviTo.Core.IMSSUPModel;

namespace EvviTo.Core
{
    public static partial class IMSTool
    {
        /// <summary>
        /// NoteType is compared with ordinal, case-sensitive string equality, so the default ""
        /// matches only records whose NoteType is exactly empty, not null. A lowercase "c" gets the
        /// plain title and matches only records stored as "c".
        /// </summary>
        public static ImsSupplierSummaryPanelModel GetCdnraSummary(IMSSUPModel Ims, string NoteType = "")
        {
            ImsSupplierSummaryPanelModel imsSupplierSummaryPanelModel = new ImsSupplierSummaryPanelModel();
            string text = NoteType;
            // The nested negated tests act as a switch: "C" gives the credit note title, "D" the
            // debit note title and "R" the refund voucher title. Any other value, including "" and
            // null, falls through to the bare "CDNRA" title.
            if (!(text == "C"))
            {
                if (!(text == "D"))
                {
                    if (!(text == "R"))
                    {
                        imsSupplierSummaryPanelModel.SectionTitle = "CDNRA";
                    }
                    else
                    {
                        imsSupplierSummaryPanelModel.SectionTitle = "CDNRA [Refund Voucher]";
                    }
                }
                else
                {
                    imsSupplierSummaryPanelModel.SectionTitle = "CDNRA [Debit Note]";
                }
            }
            else
            {
                imsSupplierSummaryPanelModel.SectionTitle = "CDNRA [Credit Note]";
            }
            imsSupplierSummaryPanelModel.ViewMode = "";
            // Counts distinct CTIN values among qualifying rows, and null is one of those values.
            // A row with no CTIN but with a NoteNum still qualifies, so CTINs "A", "A" and null
            // give "2".
            imsSupplierSummaryPanelModel.NoOfSupplier = Ims?.SupCDNRA?
                                                         .Where(x => x.NoteType == NoteType && (x.CTIN != null || x.NoteNum != null || x.NoteValue.HasValue))
                                                         .Select(x => x?.CTIN).Distinct().Count().ToString() ?? "0";
            // Distinct on an anonymous type compares all eight properties by value. Two rows that
            // agree on these fields but differ in tax amounts or ImsAction count as one record
            // here.
            imsSupplierSummaryPanelModel.NoOfRecords = Ims?.SupCDNRA?
                                                        .Where(x => x.NoteType == NoteType && (x.CTIN != null || x.NoteNum != null || x.NoteValue.HasValue))
                                                        .Select(x => new
                                                        {
                                                            x.CTIN,
                                                            x.NoteNum,
                                                            x.NoteDate,
                                                            x.PreGST,
                                                            x.InvoiceNum,
                                                            x.InvoiceDate,
                                                            x.NoteType,
                                                            x.NoteValue
                                                        }).Distinct().Count().ToString() ?? "0";
            // Uses the same eight-field key as NoOfRecords but keeps only rows whose ImsAction is
            // exactly "A". The result stays an int and falls back to 0, unlike the string counts
            // above.
            imsSupplierSummaryPanelModel.AcceptedCount = Ims?.SupCDNRA?
                                                          .Where(x => x.NoteType == NoteType && (x.CTIN != null || x.NoteNum != null || x.NoteValue.HasValue) && x.ImsAction == "A")
                                                          .Select(x => new
                                                          {
                                                              x.CTIN,
                                                              x.NoteNum,
                                                              x.NoteDate,
                                                              x.PreGST,
                                                              x.InvoiceNum,
                                                              x.InvoiceDate,
                                                              x.NoteType,
                                                              x.NoteValue
                                                          }).Distinct().Count() ?? 0;
            imsSupplierSummaryPanelModel.RejectedCount = Ims?.SupCDNRA?
                                                          .Where(x => x.NoteType == NoteType && (x.CTIN != null || x.NoteNum != null || x.NoteValue.HasValue) && x.ImsAction == "R")
                                                          .Select(x => new
                                                          {
                                                              x.CTIN,
                                                              x.NoteNum,
                                                              x.NoteDate,
                                                              x.PreGST,
                                                              x.InvoiceNum,
                                                              x.InvoiceDate,
                                                              x.NoteType,
                                                              x.NoteValue
                                                          }).Distinct().Count() ?? 0;
            // Pending means ImsAction is exactly "P". Because each bucket applies Distinct on its
            // own, one key that appears with two different actions is counted once in NoOfRecords
            // but once in each of those buckets.
            imsSupplierSummaryPanelModel.PendingCount = Ims?.SupCDNRA?
                                                         .Where(x => x.NoteType == NoteType && (x.CTIN != null || x.NoteNum != null || x.NoteValue.HasValue) && x.ImsAction == "P")
                                                         .Select(x => new
                                                         {
                                                             x.CTIN,
                                                             x.NoteNum,
                                                             x.NoteDate,
                                                             x.PreGST,
                                                             x.InvoiceNum,
                                                             x.InvoiceDate,
                                                             x.NoteType,
                                                             x.NoteValue
                                                         }).Distinct().Count() ?? 0;
            // Treats "N", null and "" alike as no action. Any other action code falls into none of
            // the four buckets, so the four counts need not add up to NoOfRecords.
            imsSupplierSummaryPanelModel.NoActionCount = Ims?.SupCDNRA?
                                                          .Where(x => x.NoteType == NoteType && (x.CTIN != null || x.NoteNum != null || x.NoteValue.HasValue) && (x.ImsAction == "N" || string.IsNullOrEmpty(x.ImsAction)))
                                                          .Select(x => new
                                                          {
                                                              x.CTIN,
                                                              x.NoteNum,
                                                              x.NoteDate,
                                                              x.PreGST,
                                                              x.InvoiceNum,
                                                              x.InvoiceDate,
                                                              x.NoteType,
                                                              x.NoteValue
                                                          }).Distinct().Count() ?? 0;
            // Sums NoteValue over the distinct keys, so an exact duplicate row adds its value
            // once. Rows with a null NoteValue are skipped by Sum, and NoteValue is part of the
            // key, so two otherwise identical rows with different values both add. Convert.ToInt64
            // rounds to the nearest whole number with ties going to even: 1234.5 becomes 1234 and
            // 1235.5 becomes 1236. On a null collection the boxed null converts to 0.
            imsSupplierSummaryPanelModel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(Ims?.SupCDNRA?
                                                                                         .Where(x => x.NoteType == NoteType && (x.CTIN != null || x.NoteNum != null || x.NoteValue.HasValue))
                                                                                         .Select(x => new
                                                                                         {
                                                                                             x.CTIN,
                                                                                             x.NoteNum,
                                                                                             x.NoteDate,
                                                                                             x.PreGST,
                                                                                             x.InvoiceNum,
                                                                                             x.InvoiceDate,
                                                                                             x.NoteType,
                                                                                             x.NoteValue
                                                                                         }).Distinct().Sum(t => t.NoteValue)).ToString();
            // From here on the totals are summed over every qualifying row with no Distinct. A
            // duplicated row therefore adds its taxable value and taxes twice, while it added its
            // note value only once above.
            imsSupplierSummaryPanelModel.TotalTaxableValue = Convert.ToInt64(Ims?.SupCDNRA?
                                                                              .Where(x => x.NoteType == NoteType && (x.CTIN != null || x.NoteNum != null || x.NoteValue.HasValue))
                                                                              .Sum((SupCDNRADetail t) => t.TaxableValue)).ToString();
            // A missing IGST amount counts as zero, so a row without IGST still adds its other
            // taxes to TotalTax below.
            imsSupplierSummaryPanelModel.TotalIGST = Convert.ToInt64(Ims?.SupCDNRA?
                                                                      .Where(x => x.NoteType == NoteType && (x.CTIN != null || x.NoteNum != null || x.NoteValue.HasValue))
                                                                      .Sum((SupCDNRADetail t) => t?.IGSTAmt ?? 0.0)).ToString();
            imsSupplierSummaryPanelModel.TotalCGST = Convert.ToInt64(Ims?.SupCDNRA?
                                                                      .Where(x => x.NoteType == NoteType && (x.CTIN != null || x.NoteNum != null || x.NoteValue.HasValue))
                                                                      .Sum((SupCDNRADetail t) => t?.CGSTAmt ?? 0.0)).ToString();
            imsSupplierSummaryPanelModel.TotalSGST = Convert.ToInt64(Ims?.SupCDNRA?
                                                                      .Where(x => x.NoteType == NoteType && (x.CTIN != null || x.NoteNum != null || x.NoteValue.HasValue))
                                                                      .Sum((SupCDNRADetail t) => t?.SGSTAmt ?? 0.0)).ToString();
            imsSupplierSummaryPanelModel.TotalCess = Convert.ToInt64(Ims?.SupCDNRA?
                                                                      .Where(x => x.NoteType == NoteType && (x.CTIN != null || x.NoteNum != null || x.NoteValue.HasValue))
                                                                      .Sum((SupCDNRADetail t) => t?.InvCessAmt ?? 0.0)).ToString();
            // Adds the four tax amounts per row and rounds only the final sum. This total can
            // differ from the sum of the four rounded totals: with IGST 10.4 and CGST 10.4,
            // TotalIGST and TotalCGST show 10 each, giving 20, while TotalTax shows 21 from 20.8.
            imsSupplierSummaryPanelModel.TotalTax = Convert.ToInt64(Ims?.SupCDNRA?
                                                                     .Where(x => x.NoteType == NoteType && (x.CTIN != null || x.NoteNum != null || x.NoteValue.HasValue))
                                                                     .Sum(delegate (SupCDNRADetail t)
                                                                     {
                                                                         // Each ?? 0.0 ensures num always has a value before
                                                                         // GetValueOrDefault is called, so a null amount adds
                                                                         // 0 rather than turning the whole row sum into null.
                                                                         // The same variable is reused for each of the four
                                                                         // amounts.
                                                                         double? num = t?.IGSTAmt ?? 0.0;
                                                                         double valueOrDefault = num.GetValueOrDefault();
                                                                         num = t?.CGSTAmt ?? 0.0;
                                                                         double num2 = valueOrDefault + num.GetValueOrDefault();
                                                                         num = t?.SGSTAmt ?? 0.0;
                                                                         double num3 = num2 + num.GetValueOrDefault();
                                                                         num = t?.InvCessAmt ?? 0.0;
                                                                         return num3 + num.GetValueOrDefault();
                                                                     })).ToString();
            // Every field set above is filled in even when the collection is missing or nothing
            // qualifies. The counts then read "0" or 0 and the totals read "0".
            return imsSupplierSummaryPanelModel;
        }
    }
}
