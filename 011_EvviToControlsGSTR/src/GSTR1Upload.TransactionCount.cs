/*
 * Counts the filled rows across the schedules of the data source and returns one transaction
 * total. The method copies DataSource into the _DataSource field, then adds, schedule by schedule,
 * the rows that pass that schedule's test for real content, so blank rows are left out. Each
 * schedule is counted in its own try block, so one that throws adds nothing and counting goes on
 * with the rest. The HSN B2B/B2C summaries and the e-commerce schedules are added only when their
 * conditions on year, period, session and version flags hold.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using Syncfusion.Licensing;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using Newtonsoft.Json;
using Syncfusion.Windows.Tools.Controls;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>
        /// Returns the sum of non-blank rows over the schedules below. Zero means nothing was
        /// filled in or the data source is null.
        /// </summary>
        private int GetCountOfTotalTransactionsInAllSchedules()
        {
            // The field is refreshed from the property first, so every count below reads the
            // current data, and the field keeps this value after the method returns.
            _DataSource = DataSource;
            int Count = 0;
            // Each block uses ?. with ?? 0, so a null data source or schedule adds 0. Count is
            // assigned only after the whole expression has been evaluated, so a throw inside Where
            // leaves the running total as it was.
            try
            {
                //Total B2B invoice.  
                Count = Count + (_DataSource?.B2BAInvs?.Where(x => !string.IsNullOrEmpty(x.InvoiceNum))?.Count() ?? 0);
            }
            catch { }
            try
            {
                //Total B2B invoice.  
                Count = Count + (_DataSource?.B2BInvs?.Where(x => !string.IsNullOrEmpty(x.InvoiceNum))?.Count() ?? 0);
            }
            catch { }
            try
            {
                //Total B2CL invoice.  
                Count = Count + (_DataSource?.B2CLAInvs?.Where(x => !string.IsNullOrEmpty(x.InvoiceNum))?.Count() ?? 0);
            }
            catch { }
            try
            {
                //Total B2CL invoice.  
                Count = Count + (_DataSource?.B2CLInvs?.Where(x => !string.IsNullOrEmpty(x.InvoiceNum))?.Count() ?? 0);
            }
            catch { }
            // B2CS rows carry no invoice number, so place of supply is the field that marks a row
            // as filled.
            try
            {
                //Total B2CS invoice.  
                Count = Count + (_DataSource?.B2CS?.Where(x => !string.IsNullOrEmpty(x.POS))?.Count() ?? 0);
            }
            catch { }
            try
            {
                //Total B2CSA invoice.  
                Count = Count + (_DataSource?.B2CSA?.Where(x => !string.IsNullOrEmpty(x.POS))?.Count() ?? 0);
            }
            catch { }
            // Credit/debit note rows count only when they have a note number. A row with amounts
            // but no number is skipped.
            try
            {
                //Total Credit/Debit note invoice.  
                Count = Count + (_DataSource?.CreditDebitsRegDealer?.Where(x => !string.IsNullOrEmpty(x.NoteNum))?.Count() ?? 0);
            }
            catch { }
            try
            {
                //Total Credit/Debit ArNote invoice.  
                Count = Count + (_DataSource?.CreditDebitsRegDealerAmedment?.Where(x => !string.IsNullOrEmpty(x.NoteNum))?.Count() ?? 0);
            }
            catch { }

            try
            {
                //Total Urd Credit/Debit note invoice.  
                Count = Count + (_DataSource?.CreditDebitsUnRegDealer?.Where(x => !string.IsNullOrEmpty(x.NoteNum))?.Count() ?? 0);
            }
            catch { }
            try
            {
                //Total Urd Credit/Debit ArNote invoice.  
                Count = Count + (_DataSource?.CreditDebitsUnRegDealerAmedment?.Where(x => !string.IsNullOrEmpty(x.NoteNum))?.Count() ?? 0);
            }
            catch { }
            // A row counts if it has a positive document count or either serial number is set. A
            // row with DocumentNo 0 and both serials null counts as blank.
            try
            {
                //Total Documents Issued.  
                Count = Count + (_DataSource?.DocIssued?.Where(x => x.DocumentNo>0 || x.FromSerailNo!=null || x.ToSerialNo!=null)?.Count() ?? 0);
            }
            catch { }

            // A row counts if any of these four fields is non-null. A row with all four null is
            // skipped.
            try
            {
                //Total Export.  
                Count = Count + (_DataSource?.Export?.Where(x => (x.ExportType != null || x.InvoiceNo != null || x.Rate != null || x.InvoiceValue != null))?.Count() ?? 0);
            }
            catch { }

            try
            {
                //Total Export.  
                Count = Count + (_DataSource?.ExportAmedment?.Where(x => (x.ExportType != null || x.InvoiceNo != null || x.Rate != null || x.InvoiceValue != null))?.Count() ?? 0);
            }
            catch { }
            try
            {
                //Total Hsn Sac.  
                Count = Count + (_DataSource?.HsnSac?.Where(x => x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null)?.Count() ?? 0);
            }
            catch { }
            // FY must be non-null and start with four digits, because this test sits outside any
            // try and Convert.ToInt16 would throw out of the method. The first branch needs a
            // start year after 2024, a FilingPeriod other than "042025" and the flag set. For
            // example, FY "2025-2026" with FilingPeriod "052025" passes.
            if ((Convert.ToInt16(FY.Substring(0, 4)) > 2024 && FilingPeriod != "042025" && IsHSNBifurcationInR1andR1AImplementedInProduction)
                || (GstSession != null && (((APISession)GstSession)?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX")) == true
                    && (FY == "2023-2024" && Month != "04" && Month != "05" && Month != "06" || Convert.ToInt16(FY.Substring(0, 4)) > 2023)))
            {
                // Both summaries share one try. If the B2C count throws, the B2B count already
                // added stays in the total.
                try
                {
                    //Total HsnB2B.  
                    Count = Count + (_DataSource?.HsnB2BSummary?.Where(x => x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null)?.Count() ?? 0);
                    //Total HsnB2C.  
                    Count = Count + (_DataSource?.HsnB2CSummary?.Where(x => x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null)?.Count() ?? 0);
                }
                catch { }
            }
            // Tax liability rows count if POS or SupplyType is non-empty or an advance-received
            // amount is present. Even an amount of 0 counts, since HasValue ignores the value.
            try
            {
                //Total Tax Liab.  
                Count = Count + (_DataSource?.TaxLiabilities?.Where(x =>!string.IsNullOrEmpty(x.POS) ||  !string.IsNullOrEmpty(x.SupplyType) ||  x.AdvanceReceivedAmt.HasValue)?.Count() ?? 0);
            }
            catch { }
            try
            {
                //Total Tax Liab.  
                Count = Count + (_DataSource?.TaxLiabilitiesAmedment?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt.HasValue)?.Count() ?? 0);
            }
            catch { }
            // Tax-paid rows use the same test, with the advance-adjusted amount in place of the
            // advance-received amount.
            try
            {
                //Total Tax Paid.  
                Count = Count + (_DataSource?.taxPaid?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount.HasValue)?.Count() ?? 0);
            }
            catch { }
            try
            {
                //Total Tax Paid.  
                Count = Count + (_DataSource?.taxPaidAmedment?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount.HasValue)?.Count() ?? 0);
            }
            catch { }

            // The e-commerce schedules add to the total only when both flags are true. Otherwise
            // their rows are ignored even if they are filled.
            if (IsCorporateVersion && IsEcomScheduleVisible)
            {
                try
                {
                    //Total SupEcoSec52Detail.  
                    Count = Count + (_DataSource?.SupEcoSec52Detail?.Where(x => x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)?.Count() ?? 0);
                }
                catch { }

                try
                {
                    //Total SupEcoSec9Of5Detail.  
                    Count = Count + (_DataSource?.SupEcoSec9Of5Detail?.Where(x => x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)?.Count() ?? 0);
                }
                catch { }

                // Amendment rows also count when only the original ETIN is set.
                try
                {
                    //Total SupEcoASec52Detail.  
                    Count = Count + (_DataSource?.SupEcoASec52Detail?.Where(x => x.ETIN != null || x.OrginalEtin != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)?.Count() ?? 0);
                }
                catch { }

                try
                {
                    //Total SupEcoASec9Of5Detail.  
                    Count = Count + (_DataSource?.SupEcoASec9Of5Detail?.Where(x => x.ETIN != null || x.OrginalEtin != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)?.Count() ?? 0);
                }
                catch { }

                try
                {
                    //Total EcomB2bDetail.  
                    Count = Count + (_DataSource?.EcomB2bDetail?.Where(x => x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)?.Count() ?? 0);
                }
                catch { }

                try
                {
                    //Total EcomB2cDetail.  
                    Count = Count + (_DataSource?.EcomB2cDetail?.Where(x => x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null)?.Count() ?? 0);
                }
                catch { }

                try
                {
                    //Total EcomUrpToBDetail.  
                    Count = Count + (_DataSource?.EcomUrpToBDetail?.Where(x => x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)?.Count() ?? 0);
                }
                catch { }

                try
                {
                    //Total EcomUrpToCDetail.  
                    Count = Count + (_DataSource?.EcomUrpToCDetail?.Where(x => x.POS != null || x.SupplyType != null || x.TaxableValue != null)?.Count() ?? 0);
                }
                catch { }

                // For B2B amendments, the original invoice number alone is enough for a row to
                // count.
                try
                {
                    //Total EcomB2baDetail.  
                    Count = Count + (_DataSource?.EcomB2baDetail?.Where(x => x.OriginalInvNo != null || x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)?.Count() ?? 0);
                }
                catch { }

                // For B2C amendments, the original month or the original STIN alone makes a row
                // count.
                try
                {
                    //Total EcomB2caDetail.  
                    Count = Count + (_DataSource?.EcomB2caDetail?.Where(x => x.OriginalMonth != null || x.OriginalSTIN != null || x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null)?.Count() ?? 0);
                }
                catch { }

                try
                {
                    //Total EcomUrpToBaDetail.  
                    Count = Count + (_DataSource?.EcomUrpToBaDetail?.Where(x => x.OriginalInvNo != null || x.OriginalRTIN != null || x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)?.Count() ?? 0);
                }
                catch { }

                try
                {
                    //Total EcomUrpToCaDetail.  
                    Count = Count + (_DataSource?.EcomUrpToCaDetail?.Where(x => x.OriginalMonth != null  || x.POS != null || x.SupplyType != null || x.TaxableValue != null)?.Count() ?? 0);
                }
                catch { }
            }
            // Example: three B2B invoices with numbers, one B2B row without a number and two
            // filled HSN rows, with the HSN summary and e-commerce conditions false, give 3 + 2 =
            // 5.
            return Count;
        }
    }
}
