/*
 * Counts the transactions held across the supplier schedules of the dashboard's data source by
 * adding up eight collections, each filtered to drop blank rows. Each collection is counted on its
 * own, so one that is null or throws adds nothing while the rest still count.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using EvviTo.Controls.Common;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    public partial class IMSSupplierDashboard : ApiUCBase
    {
        /// <summary>
        /// Returns the combined count. For example, three B2B invoices with numbers, one B2B row
        /// with an empty number and two credit/debit notes give 5.
        /// </summary>
        private int GetCountOfTotalTransactionsInAllSchedules()
        {
            // Copies the current DataSource into the field before counting, so the field is
            // updated as a side effect.
            _DataSource = DataSource;
            int count = 0;
            try
            {
                // A null source or null collection yields 0 through the null-conditionals and ??
                // 0.
                count += _DataSource?.SupB2BAInvs?.Where(x => !string.IsNullOrEmpty(x.InvoiceNum))?.Count() ?? 0;
            }
            catch
            {
            }

            try
            {
                count += _DataSource?.SupB2BInvs?.Where(x => !string.IsNullOrEmpty(x.InvoiceNum))?.Count() ?? 0;
            }
            catch
            {
            }

            try
            {
                count += _DataSource?.SupCDNR?.Where(x => !string.IsNullOrEmpty(x.NoteNum))?.Count() ?? 0;
            }
            catch
            {
            }

            try
            {
                count += _DataSource?.SupCDNRA?.Where(x => !string.IsNullOrEmpty(x.NoteNum))?.Count() ?? 0;
            }
            catch
            {
            }

            try
            {
                // E-commerce rows count when any one of the listed fields is non-null.
                count += _DataSource?.SupEcomB2B?.Where(x => x.RTIN != null || x.STIN != null || x.InvoiceValue != null || x.InvoiceNum != null || x.InvoiceType != null)?.Count() ?? 0;
            }
            catch
            {
            }

            try
            {
                // This amendment schedule is tested on a different set of fields than the others.
                count += _DataSource?.SupEcomaB2BA?.Where(x => x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null)?.Count() ?? 0;
            }
            catch
            {
            }

            try
            {
                count += _DataSource?.SupEcomURP2B?.Where(x => x.RTIN != null || x.InvoiceValue != null || x.InvoiceNum != null || x.InvoiceType != null)?.Count() ?? 0;
            }
            catch
            {
            }

            try
            {
                count += _DataSource?.SupEcomaURP2BA?.Where(x => x.OriginalInvoiceNum != null || x.RTIN != null || x.InvoiceValue != null || x.InvoiceNum != null || x.InvoiceType != null)?.Count() ?? 0;
            }
            catch
            {
            }

            // Swallowed exceptions can make the total lower than the real count, with no signal.
            return count;
        }
    }
}
