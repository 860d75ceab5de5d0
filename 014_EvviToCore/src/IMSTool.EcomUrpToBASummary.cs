/*
 * Builds a summary panel for the ECOMA URP2BA section from the SupEcomaURP2BA rows of an
 * IMSSUPModel. A row is counted only when at least one of OriginalInvoiceNum, RTIN, InvoiceValue,
 * InvoiceNum or InvoiceType is non-null. Record and action counts, and the invoice value total,
 * dedupe rows on the tuple RTIN, InvoiceNum, InvoiceDate, InvoiceValue, POS and InvoiceType.
 * Taxable and tax totals instead add every filtered row. All totals become Int64 strings.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace EvviTo.Core
{
    public static partial class IMSTool
    {
        #region Public properties

        /// <summary>
        /// Holds the action codes A, P and R, the same codes that the summary below counts one by
        /// one. The list is a settable static, so a change to it is seen by every caller in the
        /// process.
        /// </summary>
        public static List<string> ActionFlagAllowedList { get; set; } = new List<string>
        {
            "A",
            "P",
            "R"
        };


        #endregion

        #region Public static functions

        public static ImsSupplierSummaryPanelModel GetEcomUrpToBaDetailSummary(IMSSUPModel Ims)
        {
            // NoOfSupplier counts distinct RTIN values, so a passing row with a null RTIN adds one
            // more supplier. When Ims or its list is null, the whole ?. chain ends early, so the
            // string counts stay null. The action counts fall back to 0 through ??. An ImsAction
            // of N, null or empty counts as no action. Any other code outside A, R and P lands in
            // none of the four counts. Convert.ToInt64 rounds halves to even, so 10.5 becomes 10
            // and 11.5 becomes 12. Two rows with the same tuple and an InvoiceValue of 1000 each
            // give one record and 1000 toward TotalInvoiceNoteVoucherValue. If their TaxableValue
            // are 400 and 500, TotalTaxableValue still gets 900, because that sum skips the
            // dedupe. TotalTax adds IGST, CGST, SGST and cess per row, treating null as 0.
            var model = new ImsSupplierSummaryPanelModel
            {
                SectionTitle = "ECOMA - URP2BA", ViewMode = string.Empty,
                NoOfSupplier = Ims?.SupEcomaURP2BA?.Where(x =>
                        x.OriginalInvoiceNum != null || x.RTIN != null || x.InvoiceValue != null ||
                        x.InvoiceNum != null || x.InvoiceType != null).Select(x => x.RTIN).Distinct().Count()
                    .ToString(),
                NoOfRecords = Ims?.SupEcomaURP2BA?.Where(x =>
                        x.OriginalInvoiceNum != null || x.RTIN != null || x.InvoiceValue != null ||
                        x.InvoiceNum != null || x.InvoiceType != null)
                    .Select(x => new {x.RTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType})
                    .Distinct().Count().ToString(),
                AcceptedCount = Ims?.SupEcomaURP2BA?.Where(x =>
                        (x.OriginalInvoiceNum != null || x.RTIN != null || x.InvoiceValue != null ||
                        x.InvoiceNum != null || x.InvoiceType != null) && x.ImsAction == "A")
                    .Select(x => new {x.RTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType})?.Distinct()
                    .Count() ?? 0,
                RejectedCount = Ims?.SupEcomaURP2BA?.Where(x =>
                        (x.OriginalInvoiceNum != null || x.RTIN != null || x.InvoiceValue != null ||
                        x.InvoiceNum != null || x.InvoiceType != null) && x.ImsAction == "R")
                    .Select(x => new {x.RTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType})?.Distinct()
                    .Count() ?? 0,
                PendingCount = Ims?.SupEcomaURP2BA?.Where(x =>
                        (x.OriginalInvoiceNum != null || x.RTIN != null || x.InvoiceValue != null ||
                        x.InvoiceNum != null || x.InvoiceType != null) && x.ImsAction == "P")
                    .Select(x => new {x.RTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType})?.Distinct()
                    .Count() ?? 0,
                NoActionCount = Ims?.SupEcomaURP2BA?.Where(x =>
                        (x.OriginalInvoiceNum != null || x.RTIN != null || x.InvoiceValue != null ||
                        x.InvoiceNum != null || x.InvoiceType != null) && (x.ImsAction == "N" ||
                                                                          string.IsNullOrEmpty(x.ImsAction)))?
                    .Select(x => new {x.RTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType})
                    ?.Distinct().Count() ?? 0,
                TotalInvoiceNoteVoucherValue = Convert.ToInt64(Ims?.SupEcomaURP2BA?.Where(x =>
                        x.OriginalInvoiceNum != null || x.RTIN != null || x.InvoiceValue != null ||
                        x.InvoiceNum != null || x.InvoiceType != null)
                    .Select(x => new {x.RTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType})
                    .Distinct()
                    .Sum(t => t.InvoiceValue)).ToString(),
                TotalTaxableValue = Convert.ToInt64(Ims?.SupEcomaURP2BA?.Where(x =>
                        x.OriginalInvoiceNum != null || x.RTIN != null || x.InvoiceValue != null ||
                        x.InvoiceNum != null || x.InvoiceType != null)?.Sum(t => t.TaxableValue)).ToString(),
                TotalIGST = Convert.ToInt64(Ims?.SupEcomaURP2BA?.Where(x =>
                        x.OriginalInvoiceNum != null || x.RTIN != null || x.InvoiceValue != null ||
                        x.InvoiceNum != null || x.InvoiceType != null)?.Sum(t => t?.IGSTAmt ?? 0)).ToString(),
                TotalCGST = Convert.ToInt64(Ims?.SupEcomaURP2BA?.Where(x =>
                        x.OriginalInvoiceNum != null || x.RTIN != null || x.InvoiceValue != null ||
                        x.InvoiceNum != null || x.InvoiceType != null)?.Sum(t => t?.CGSTAmt ?? 0)).ToString(),
                TotalSGST = Convert.ToInt64(Ims?.SupEcomaURP2BA?.Where(x =>
                        x.OriginalInvoiceNum != null || x.RTIN != null || x.InvoiceValue != null ||
                        x.InvoiceNum != null || x.InvoiceType != null)?.Sum(t => t?.SGSTAmt ?? 0)).ToString(),
                TotalCess = Convert.ToInt64(Ims?.SupEcomaURP2BA?.Where(x =>
                        x.OriginalInvoiceNum != null || x.RTIN != null || x.InvoiceValue != null ||
                        x.InvoiceNum != null || x.InvoiceType != null)?.Sum(t => t?.InvCessAmt ?? 0)).ToString(),
                TotalTax = Convert.ToInt64(Ims?.SupEcomaURP2BA?.Where(x =>
                        x.OriginalInvoiceNum != null || x.RTIN != null || x.InvoiceValue != null ||
                        x.InvoiceNum != null || x.InvoiceType != null)?.Sum(t =>
                        (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0)))
                    .ToString()
            };
            return model;
        }

        #endregion
    }
}
