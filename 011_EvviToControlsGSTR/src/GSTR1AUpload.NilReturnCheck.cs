/*
 * Decides whether the return data bound to this control holds any reportable activity, so that it
 * can be treated as a nil return. The method walks the sections of DataSource in a fixed order and
 * returns false as soon as any row has a positive amount, a positive quantity or a document entry.
 * It returns true only when every section it checks is missing, empty or all-zero. Two groups of
 * sections are checked only under conditions read from other members of the partial class: the
 * split HSN summaries and the e-commerce schedules. Any exception is logged and yields false.
 */
using System;
using System.Linq;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.Controls.Common;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1AUpload.xaml
    /// </summary>
    public partial class GSTR1AUpload : ApiUCBase
    {
        private bool IsNilReturn()
        {
            // With no data loaded, the method reports the return as not nil.
            if (DataSource == null)
                return false;
            // This stays true unless the catch block clears it. Every branch that finds data exits
            // directly with false.
            bool returnValue = true;
            try
            {
                // A null collection makes the null-conditional chain produce a null int?, and null
                // > 0 is false, so a missing section is skipped like an empty one. Only strictly
                // positive values count, so rows with zero or negative values do not block a nil
                // return.
                if (DataSource?.B2BInvs?.Where(x => x.InvoiceValue > 0).Count() > 0)
                {
                    return false;
                }
                if (DataSource?.B2BAInvs?.Where(x => x.InvoiceValue > 0).Count() > 0)
                {
                    return false;
                }
                if (DataSource?.B2CLInvs?.Where(x => x.InvoiceValue > 0).Count() > 0)
                {
                    return false;
                }
                if (DataSource?.B2CLAInvs?.Where(x => x.InvoiceValue > 0).Count() > 0)
                {
                    return false;
                }
                if (DataSource?.B2CS?.Where(x => x.TaxableValue > 0).Count() > 0)
                {
                    return false;
                }
                if (DataSource?.B2CSA?.Where(x => x.TaxableValue > 0).Count() > 0)
                {
                    return false;
                }
                if (DataSource?.CreditDebitsRegDealer?.Where(x => x.TaxableValue > 0).Count() > 0)
                {
                    return false;
                }
                if (DataSource?.CreditDebitsRegDealerAmedment?.Where(x => x.TaxableValue > 0).Count() > 0)
                {
                    return false;
                }
                if (DataSource?.CreditDebitsUnRegDealer?.Where(x => x.TaxableValue > 0).Count() > 0)
                {
                    return false;
                }
                if (DataSource?.CreditDebitsUnRegDealerAmedment?.Where(x => x.TaxableValue > 0).Count() > 0)
                {
                    return false;
                }
                // An HSN row counts if either its value or its quantity is positive. For example,
                // quantity 5 with taxable value 0 still blocks a nil return.
                if (DataSource?.HsnSac?.Where(x => x.TaxableValue > 0 || x.Quantity > 0)?.Count() > 0)
                {
                    return false;
                }

                // The split HSN summaries are checked in two cases. First, the FY start year is
                // after 2024, the period is not "042025" and the flag is set; for example, FY
                // "2025-2026" with period "052025" qualifies. Second, the ASP name contains
                // SANDBOX in any case, and either FY starts after 2023 or FY is "2023-2024"
                // outside months 04 to 06. FY.Substring(0, 4) must parse as a number; otherwise
                // the catch block returns false.
                if ((Convert.ToInt16(FY.Substring(0, 4)) > 2024 && (FilingPeriod != "042025") && IsHSNBifurcationInR1andR1AImplementedInProduction)
                    || (GstSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true && ((FY == "2023-2024" && (!(Month == "04" || Month == "05" || Month == "06"))) || Convert.ToInt16(FY.Substring(0, 4)) > 2023)))
                {
                    if (DataSource?.HsnB2BSummary?.Where(x => (x.TaxableValue > 0) || (x.Quantity > 0))?.Count() > 0)
                    {
                        return false;
                    }
                    if (DataSource?.HsnB2CSummary?.Where(x => (x.TaxableValue > 0) || (x.Quantity > 0))?.Count() > 0)
                    {
                        return false;
                    }
                }

                // Any positive nil-rated, non-GST or exempted amount makes the return non-nil.
                if (DataSource?.Nil?.Where(x => x.NilRatedOutSuppAmount > 0 || x.NonGstOutSuppAmount > 0 || x.ExemptedOutSuppAmount > 0)?.Count() > 0)
                {
                    return false;
                }
                if (DataSource?.TaxLiabilities?.Where(x => (x.AdvanceReceivedAmt > 0))?.Count() > 0)
                {
                    return false;
                }
                if (DataSource?.TaxLiabilitiesAmedment?.Where(x => (x.AdvanceReceivedAmt > 0))?.Count() > 0)
                {
                    return false;
                }
                if (DataSource?.taxPaid?.Where(x => x.AdvanceAdjustedAmount > 0).Count() > 0)
                {
                    return false;
                }
                if (DataSource?.taxPaidAmedment?.Where(x => x.AdvanceAdjustedAmount > 0).Count() > 0)
                {
                    return false;
                }
                // A document-issued row blocks a nil return if it has a from-serial number or a
                // positive document number.
                if (DataSource?.DocIssued?.Where(x => !string.IsNullOrEmpty(x.FromSerailNo) || x.DocumentNo > 0)?.Count() > 0)
                {
                    return false;
                }
                // The e-commerce schedules are checked only when both flags are true. Otherwise
                // any data in them does not affect the result.
                if (IsCorporateVersion && IsEcomScheduleVisible)
                {
                    if (DataSource?.SupEcoSec52Detail?.Where(x => x.SupplierVal > 0).Count() > 0)
                    {
                        return false;
                    }
                    if (DataSource?.SupEcoSec9Of5Detail?.Where(x => x.SupplierVal > 0).Count() > 0)
                    {
                        return false;
                    }
                    if (DataSource?.SupEcoASec52Detail?.Where(x => x.SupplierVal > 0).Count() > 0)
                    {
                        return false;
                    }
                    if (DataSource?.SupEcoASec9Of5Detail?.Where(x => x.SupplierVal > 0).Count() > 0)
                    {
                        return false;
                    }
                    // The B2B and unregistered-to-B sections compare invoice value. The B2C and
                    // unregistered-to-C sections compare taxable value.
                    if (DataSource?.EcomB2bDetail?.Where(x => x.SupplierInvoiceVal > 0).Count() > 0)
                    {
                        return false;
                    }
                    if (DataSource?.EcomB2cDetail?.Where(x => x.TaxableValue > 0).Count() > 0)
                    {
                        return false;
                    }
                    if (DataSource?.EcomUrpToBDetail?.Where(x => x.SupplierInvoiceVal > 0).Count() > 0)
                    {
                        return false;
                    }
                    if (DataSource?.EcomUrpToCDetail?.Where(x => x.TaxableValue > 0).Count() > 0)
                    {
                        return false;
                    }
                    if (DataSource?.EcomB2baDetail?.Where(x => x.SupplierInvoiceVal > 0).Count() > 0)
                    {
                        return false;
                    }
                    if (DataSource?.EcomB2caDetail?.Where(x => x.TaxableValue > 0).Count() > 0)
                    {
                        return false;
                    }
                    if (DataSource?.EcomUrpToBaDetail?.Where(x => x.SupplierInvoiceVal > 0).Count() > 0)
                    {
                        return false;
                    }
                    if (DataSource?.EcomUrpToCaDetail?.Where(x => x.TaxableValue > 0).Count() > 0)
                    {
                        return false;
                    }
                }
            }
            catch (Exception exp)
            {
                // Errors, such as an FY too short to parse, are logged and then force false, so a
                // failed check never passes as nil.
                Logger.Error(exp);
                returnValue = false;
            }
            return returnValue;
        }
    }

}
