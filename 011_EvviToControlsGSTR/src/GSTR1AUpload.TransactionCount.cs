/*
 * Counts the filled-in rows across every schedule of the current GSTR1A data source and returns
 * one total. A row counts when at least one of its identifying or amount fields is set; the fields
 * checked differ per schedule. Each schedule is added inside its own try/catch, so a schedule
 * whose filter throws adds zero and the rest are still counted. The HSN B2B/B2C summaries are
 * added only when the financial-year and sandbox conditions hold. The e-commerce schedules are
 * added only when both corporate and e-commerce flags are on.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    #region Main Class

    public partial class GSTR1AUpload : ApiUCBase
    {
        private int GetCountOfTotalTransactionsInAllSchedules()
        {
            // Refreshes the _DataSource field from the DataSource property before counting, so
            // every schedule below is read from that same snapshot.
            _DataSource = DataSource;
            int totalTransactionCount = 0;
            // A null data source or null collection adds 0 through ?. and ?? 0. If the filter
            // throws, for example on a null element, the += is never reached and this schedule
            // adds nothing.
            try { totalTransactionCount += _DataSource?.B2BAInvs?.Where(x => !string.IsNullOrEmpty(x.InvoiceNum)).Count() ?? 0; }
            catch { }
            try { totalTransactionCount += _DataSource?.B2BInvs?.Where(x => !string.IsNullOrEmpty(x.InvoiceNum)).Count() ?? 0; }
            catch { }
            try { totalTransactionCount += _DataSource?.B2CLAInvs?.Where(x => !string.IsNullOrEmpty(x.InvoiceNum)).Count() ?? 0; }
            catch { }
            try { totalTransactionCount += _DataSource?.B2CLInvs?.Where(x => !string.IsNullOrEmpty(x.InvoiceNum)).Count() ?? 0; }
            catch { }
            // B2CS rows have no invoice number, so a row counts when its POS text is non-empty.
            try { totalTransactionCount += _DataSource?.B2CS?.Where(x => !string.IsNullOrEmpty(x.POS)).Count() ?? 0; }
            catch { }
            try { totalTransactionCount += _DataSource?.B2CSA?.Where(x => !string.IsNullOrEmpty(x.POS)).Count() ?? 0; }
            catch { }
            // Credit/debit note schedules, including the amendment ones, count rows that have a
            // note number.
            try { totalTransactionCount += _DataSource?.CreditDebitsRegDealer?.Where(x => !string.IsNullOrEmpty(x.NoteNum)).Count() ?? 0; }
            catch { }
            try { totalTransactionCount += _DataSource?.CreditDebitsRegDealerAmedment?.Where(x => !string.IsNullOrEmpty(x.NoteNum)).Count() ?? 0; }
            catch { }
            try { totalTransactionCount += _DataSource?.CreditDebitsUnRegDealer?.Where(x => !string.IsNullOrEmpty(x.NoteNum)).Count() ?? 0; }
            catch { }
            try { totalTransactionCount += _DataSource?.CreditDebitsUnRegDealerAmedment?.Where(x => !string.IsNullOrEmpty(x.NoteNum)).Count() ?? 0; }
            catch { }
            // A documents-issued row counts if its DocumentNo is positive or either serial number
            // is non-null, so a row with only a "from" serial still counts.
            try { totalTransactionCount += _DataSource?.DocIssued?.Where(x => x.DocumentNo > 0 || x.FromSerailNo != null || x.ToSerialNo != null).Count() ?? 0; }
            catch { }
            try { totalTransactionCount += _DataSource?.Export?.Where(x => x.ExportType != null || x.InvoiceNo != null || x.Rate != null || x.InvoiceValue != null).Count() ?? 0; }
            catch { }
            try { totalTransactionCount += _DataSource?.ExportAmedment?.Where(x => x.ExportType != null || x.InvoiceNo != null || x.Rate != null || x.InvoiceValue != null).Count() ?? 0; }
            catch { }
            try { totalTransactionCount += _DataSource?.HsnSac?.Where(x => x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null).Count() ?? 0; }
            catch { }
            // Because && binds tighter than ||, this reads as (year > 2024 and period not "042025"
            // and flag set) or (sandbox session and clause). Example: FY "2023-2024", a sandbox
            // ASPName and Month "07" passes through the sandbox clause. With Month "04" the first
            // alternative fails because 2023 is not greater than 2023, and the year check gives
            // false for the same reason. Unlike the schedule counts, this condition sits outside
            // any try block.
            if (Convert.ToInt16(FY.Substring(0, 4)) > 2024 && FilingPeriod != "042025" && IsHSNBifurcationInR1andR1AImplementedInProduction ||
                (this.GstSession != null && this.GstSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true && ((FY == "2023-2024" && Month != "04" && Month != "05" && Month != "06") || Convert.ToInt16(FY.Substring(0, 4)) > 2023)))
            {
                // Both HSN summaries share one try block, so if the B2B line throws, the B2C line
                // is skipped as well.
                try
                {
                    totalTransactionCount += _DataSource?.HsnB2BSummary?.Where(x => x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null).Count() ?? 0;
                    totalTransactionCount += _DataSource?.HsnB2CSummary?.Where(x => x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null).Count() ?? 0;
                }
                catch { }
            }
            // Tax-liability rows count on POS, supply type or the advance-received amount. The
            // tax-paid schedules below check the advance-adjusted amount instead.
            try { totalTransactionCount += _DataSource?.TaxLiabilities?.Where(x => (!string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null)).Count() ?? 0; }
            catch { }
            try { totalTransactionCount += _DataSource?.TaxLiabilitiesAmedment?.Where(x => (!string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null)).Count() ?? 0; }
            catch { }
            try { totalTransactionCount += _DataSource?.taxPaid?.Where(x => (!string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount != null)).Count() ?? 0; }
            catch { }
            try { totalTransactionCount += _DataSource?.taxPaidAmedment?.Where(x => (!string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount != null)).Count() ?? 0; }
            catch { }


            // E-commerce schedules add to the total only when both IsCorporateVersion and
            // IsEcomScheduleVisible are true. Otherwise their rows are left out even when filled.
            if (this.IsCorporateVersion && this.IsEcomScheduleVisible)
            {
                try { totalTransactionCount += _DataSource?.SupEcoSec52Detail?.Where(x => x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null).Count() ?? 0; }
                catch { }
                try { totalTransactionCount += _DataSource?.SupEcoSec9Of5Detail?.Where(x => x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null).Count() ?? 0; }
                catch { }
                // The amendment versions of the section 52 and 9(5) schedules also count a row
                // whose only set field is OrginalEtin.
                try { totalTransactionCount += _DataSource?.SupEcoASec52Detail?.Where(x => x.ETIN != null || x.OrginalEtin != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null).Count() ?? 0; }
                catch { }
                try { totalTransactionCount += _DataSource?.SupEcoASec9Of5Detail?.Where(x => x.ETIN != null || x.OrginalEtin != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null).Count() ?? 0; }
                catch { }
                try { totalTransactionCount += _DataSource?.EcomB2bDetail?.Where(x => x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null).Count() ?? 0; }
                catch { }
                try { totalTransactionCount += _DataSource?.EcomB2cDetail?.Where(x => x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue !=null).Count() ?? 0; }
                catch { }
                try { totalTransactionCount += _DataSource?.EcomUrpToBDetail?.Where(x => x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null).Count() ?? 0; }
                catch { }
                try { totalTransactionCount += _DataSource?.EcomUrpToCDetail?.Where(x => x.POS != null || x.SupplyType != null || x.TaxableValue !=null).Count() ?? 0; }
                catch { }
                // Amendment rows also count when only original-document fields are set, such as
                // OriginalInvNo, OriginalMonth, OriginalSTIN or OriginalRTIN.
                try { totalTransactionCount += _DataSource?.EcomB2baDetail?.Where(x => x.OriginalInvNo != null || x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null).Count() ?? 0; }
                catch { }
                try { totalTransactionCount += _DataSource?.EcomB2caDetail?.Where(x => x.OriginalMonth != null || x.OriginalSTIN != null || x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null).Count() ?? 0; }
                catch { }
                try { totalTransactionCount += _DataSource?.EcomUrpToBaDetail?.Where(x => x.OriginalInvNo != null || x.OriginalRTIN != null || x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null).Count() ?? 0; }
                catch { }
                try { totalTransactionCount += _DataSource?.EcomUrpToCaDetail?.Where(x => x.OriginalMonth != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null).Count() ?? 0; }
                catch { }
            }

            // The total is a plain sum of per-schedule counts, so a row is counted once for each
            // schedule it belongs to.
            return totalTransactionCount;
        }
    }

    #endregion
}
