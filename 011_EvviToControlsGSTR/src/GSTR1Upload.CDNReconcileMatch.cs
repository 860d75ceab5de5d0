/*
 * Matches downloaded note rows against saved note rows and records the outcome in
 * ReconcilationFlag on both sides. Each method handles only the downloaded rows whose flag is
 * still 0. A match sets 1 on the downloaded row and on every saved row it matched, and saves each
 * saved row through DatabaseContext. Otherwise the downloaded row gets 2 or 3 from the else
 * branches, which stay in memory. The exact method compares invoice value within a typed
 * tolerance. The rounding method also accepts tax amounts within that tolerance and can copy the
 * downloaded amounts onto the saved rows.
 */
using GenerateUDIN;
using Newtonsoft.Json.Linq;
using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using Syncfusion.Windows.Tools;
using Syncfusion.Windows.Tools.Controls;
using System;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Policy;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.Gstr1;
namespace EvviTo.Controls.GSTR
{
public partial class GSTR1Upload : ApiUCBase
{

        #region GSTR1 Upload Related
        /// <summary>
        /// Runs through four tests in order: GSTIN present, full key match, key without value, then
        /// date and value without the note number. Flag 1 is set on a full match, 2 when the GSTIN
        /// exists but the full test fails, and 3 in the remaining cases.
        /// </summary>
        private void ReconcilationOfCDNDataExactMatch()
        {
            try
            {
                // The tolerance is a whole number of currency units. An empty box leaves it at 0,
                // so values must be exactly equal.
                int AmountDifferenceAllowed = 0;
                if (!string.IsNullOrEmpty(txtAmountDifference.Text))
                {
                    // Text that is not a whole number makes Convert.ToInt32 throw. The catch below
                    // logs it before any row has been processed.
                    AmountDifferenceAllowed = Convert.ToInt32(txtAmountDifference.Text);
                }
                // ToList takes a snapshot of the rows whose flag was 0 at the start, so setting
                // flags inside the loop does not change what is iterated.
                foreach (var item in DataSourceDownloadCDN.Where(w => w.ReconcilationFlag == 0).ToList()) //For Looop Start
                {
                    // GSTINs are compared lower-cased and trimmed. When both sides are null, null
                    // == null is true, so two rows with no GSTIN count as the same party.
                    if ((DataSourceSavedDataCDN.Where(w =>
                        (w.CGSTIN?.ToLower().Trim() == item.CGSTIN?.ToLower().Trim()))?.Count() ?? 0) > 0)
                    {
                        // Note numbers are lower-cased and trimmed, and '-' and '/' become '_'.
                        // For example, "CN-01/A " and "cn_01_a" compare equal. With a tolerance of
                        // 1, values 1000.50 and 1001.20 (difference 0.70) pass, but 1001.60
                        // (difference 1.10) fails.
                        if ((DataSourceSavedDataCDN.Where(w =>
                        (w.CGSTIN?.ToLower().Trim() == item.CGSTIN?.ToLower().Trim()) && 
                        (w.NoteNum?.ToLower().Trim().Replace("-","_").Replace("/", "_") == item.NoteNum?.ToLower().Trim().Replace("-", "_").Replace("/", "_")) &&
                         (w.NoteDate == item.NoteDate) &&
                         Math.Abs(Convert.ToDecimal(w.InvoiceValue) - Convert.ToDecimal(item.InvoiceValue)) <= AmountDifferenceAllowed &&
                         w.NoteType?.ToUpper().Trim() == item.NoteType?.ToUpper().Trim()))?.Count() > 0)
                        {
                            // Only the downloaded row's flag is set here. The saved rows are
                            // flagged and persisted one by one in the loop below.
                            item.ReconcilationFlag = 1;

                            // The same predicate as the test above is evaluated again and
                            // materialized with ToList. Every saved row that satisfies it is
                            // flagged, so one downloaded row can mark several saved rows.
                            foreach (var itemest in DataSourceSavedDataCDN.Where(w =>
                                                   (w.CGSTIN?.ToLower().Trim() == item.CGSTIN?.ToLower().Trim()) &&
                                                   (w.NoteNum?.ToLower().Trim().Replace("-", "_").Replace("/", "_") == item.NoteNum?.ToLower().Trim().Replace("-", "_").Replace("/", "_")) &&
                                                    (w.NoteDate == item.NoteDate) &&
                                                    Math.Abs(Convert.ToDecimal(w.InvoiceValue) - Convert.ToDecimal(item.InvoiceValue)) <= AmountDifferenceAllowed &&
                                                    w.NoteType?.ToUpper().Trim() == item.NoteType?.ToUpper().Trim()).ToList())
                            {
                                itemest.ReconcilationFlag = 1;
                                // SaveChanges runs once per saved row, so each update is committed
                                // as it happens. An exception later in the run leaves the earlier
                                // commits in place.
                                DatabaseContext.SaveChanges();
                            }//For Looop End
                        }
                        else
                        {
                            // The party exists among the saved rows, but no row agrees on note
                            // number, date, value and note type together.
                            item.ReconcilationFlag = 2;
                        }
                    }
                    else if ((DataSourceSavedDataCDN.Where(w =>
                        (w.CGSTIN?.ToLower().Trim() == item.CGSTIN?.ToLower().Trim()) &&
                        (w.NoteNum?.ToLower().Trim().Replace("-", "_").Replace("/", "_") == item.NoteNum?.ToLower().Trim().Replace("-", "_").Replace("/", "_")) &&
                        (w.NoteDate == item.NoteDate))?.Count() ?? 0) > 0)
                    {
                        // Number and date agree but value or note type differ, so the row is
                        // marked 2 rather than unmatched.
                        item.ReconcilationFlag = 2;
                    }
                    else if (chkMatchWithoutInvNo.IsChecked.Value && (DataSourceSavedDataCDN.Where(w =>
                       (w.CGSTIN?.ToLower().Trim() == item.CGSTIN?.ToLower().Trim()) &&
                       (w.NoteDate == item.NoteDate) &&
                       Math.Abs(Convert.ToDecimal(w.InvoiceValue) - Convert.ToDecimal(item.InvoiceValue)) <= AmountDifferenceAllowed)?.Count() ?? 0) > 0)
                    {
                        // Without the note number, the note type must also agree before the row
                        // counts as matched.
                        if (DataSourceSavedDataCDN.Where(w =>
                        (w.CGSTIN?.ToLower().Trim() == item.CGSTIN?.ToLower().Trim()) &&
                        ((w.NoteDate == item.NoteDate)) &&
                         Math.Abs(Convert.ToDecimal(w.InvoiceValue) - Convert.ToDecimal(item.InvoiceValue)) <= AmountDifferenceAllowed &&
                         w.NoteType?.ToUpper().Trim() == item.NoteType?.ToUpper().Trim()).Count() > 0)
                        {
                            item.ReconcilationFlag = 1;

                            // Saved rows are picked by GSTIN, date, value and type only, so
                            // several different notes on the same date can all be flagged by this
                            // one downloaded row.
                            foreach (var itemest in DataSourceSavedDataCDN.Where(w =>
                                           (w.CGSTIN?.ToLower().Trim() == item.CGSTIN?.ToLower().Trim()) &&
                                           (w.NoteDate == item.NoteDate) &&
                                            Math.Abs(Convert.ToDecimal(w.InvoiceValue) - Convert.ToDecimal(item.InvoiceValue)) <= AmountDifferenceAllowed &&
                                            w.NoteType?.ToUpper().Trim() == item.NoteType?.ToUpper().Trim()).ToList())
                            {
                                itemest.ReconcilationFlag = 1;
                                // Each flagged saved row is persisted as soon as it is updated, as
                                // in the numbered path above.
                                DatabaseContext.SaveChanges();
                            }//For Looop End
                        }
                        else
                        {
                            // Date and value agreed but the note type did not, so the row is
                            // treated as unmatched.
                            item.ReconcilationFlag = 3;
                        }
                    }
                    else
                    {
                        // No test above succeeded, so the downloaded row is left unmatched with
                        // flag 3.
                        item.ReconcilationFlag = 3;
                    }

                }//For Looop End

            }
            catch (Exception ex)
            {
                // Any exception ends the whole pass. Flags already set on earlier rows, and saves
                // already made, are kept.
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Follows the same order as the exact method, with two differences: the first test also
        /// requires the note type to agree, and the amount test accepts a match on tax amounts.
        /// When the parameter is true, matched saved rows are overwritten with the downloaded
        /// figures.
        /// </summary>
        private void ReconcilationOfCDNDataWithRounding(bool IsReplaceSavedDataInCaseOfMatchWithRounding = false)
        {
            try
            {
                // Same tolerance parsing as the exact method: empty means 0, and non-numeric text
                // throws into the catch.
                int AmountDifferenceAllowed = 0;
                if (!string.IsNullOrEmpty(txtAmountDifference.Text))
                {
                    AmountDifferenceAllowed = Convert.ToInt32(txtAmountDifference.Text);
                }
                // Rows already flagged, for example by the exact pass, are skipped here because
                // only flag 0 is selected.
                foreach (var item in DataSourceDownloadCDN.Where(w => w.ReconcilationFlag == 0).ToList()) //For Looop Start
                {
                    // The gate needs both GSTIN and note type to agree, so a row whose type
                    // differs from every saved row falls through to the else branches.
                    if ((DataSourceSavedDataCDN.Where(w =>
                         w.CGSTIN?.ToLower().Trim() == item.CGSTIN?.ToLower().Trim() &&
                         (w.NoteType?.ToUpper().Trim() == item.NoteType?.ToUpper().Trim()))?.Count() ?? 0) > 0)
                    {
                        // The amount test passes if the invoice values are within tolerance, or if
                        // IGST, SGST and CGST are each within tolerance. For example, with
                        // tolerance 1, invoice values 5 apart still match when each tax differs by
                        // 0.4.
                        if ((DataSourceSavedDataCDN.Where(w =>
                        (w.CGSTIN?.ToLower().Trim() == item.CGSTIN?.ToLower().Trim()) &&
                        (w.NoteNum?.ToLower().Trim().Replace("-","_").Replace("/","_")  == item.NoteNum?.ToLower().Trim().Replace("-", "_").Replace("/", "_")) &&
                         (w.NoteDate == item.NoteDate) &&
                         (
                          (Math.Abs(Convert.ToDecimal(w.InvoiceValue) - Convert.ToDecimal(item.InvoiceValue)) <= AmountDifferenceAllowed) ||
                         ( Math.Abs(Convert.ToDecimal(w.IGSTAmt) - Convert.ToDecimal(item.IGSTAmt)) <= AmountDifferenceAllowed &&
                         Math.Abs(Convert.ToDecimal(w.SGSTAmt) - Convert.ToDecimal(item.SGSTAmt)) <= AmountDifferenceAllowed &&
                         Math.Abs(Convert.ToDecimal(w.CGSTAmt) - Convert.ToDecimal(item.CGSTAmt)) <= AmountDifferenceAllowed))
                        && w.NoteType?.ToUpper().Trim() == item.NoteType?.ToUpper().Trim()))?.Count() > 0)
                        {
                            item.ReconcilationFlag = 1;

                            // This repeats the test above so that every saved row satisfying it is
                            // flagged, not only the first one.
                            foreach (var itemest in DataSourceSavedDataCDN.Where(w =>
                                     (w.CGSTIN?.ToLower().Trim() == item.CGSTIN?.ToLower().Trim()) &&
                                     (w.NoteNum?.ToLower().Trim().Replace("-", "_").Replace("/", "_") == item.NoteNum?.ToLower().Trim().Replace("-", "_").Replace("/", "_")) &&
                                      (w.NoteDate == item.NoteDate) &&
                                        (
                                    (Math.Abs(Convert.ToDecimal(w.InvoiceValue) - Convert.ToDecimal(item.InvoiceValue)) <= AmountDifferenceAllowed) ||
                                   (Math.Abs(Convert.ToDecimal(w.IGSTAmt) - Convert.ToDecimal(item.IGSTAmt)) <= AmountDifferenceAllowed &&
                                   Math.Abs(Convert.ToDecimal(w.SGSTAmt) - Convert.ToDecimal(item.SGSTAmt)) <= AmountDifferenceAllowed &&
                                   Math.Abs(Convert.ToDecimal(w.CGSTAmt) - Convert.ToDecimal(item.CGSTAmt)) <= AmountDifferenceAllowed))
                        && w.NoteType?.ToUpper().Trim() == item.NoteType?.ToUpper().Trim()).ToList())
                            {
                                itemest.ReconcilationFlag = 1;
                                // Replacement makes the saved row carry the downloaded amounts,
                                // source type, IRN details, e-invoice status and auto-draft data.
                                if (IsReplaceSavedDataInCaseOfMatchWithRounding)
                                {
                                    itemest.InvoiceValue = item.InvoiceValue;
                                    itemest.TaxableValue = item.TaxableValue;
                                    itemest.IGSTAmt = item.IGSTAmt;
                                    itemest.CGSTAmt = item.CGSTAmt;
                                    itemest.SGSTAmt = item.SGSTAmt;
                                    itemest.InvCessAmt = item.InvCessAmt;
                                    itemest.InvoiceSourceType = item.InvoiceSourceType;
                                    itemest.IRN = item.IRN;
                                    itemest.IrnGenDate = item.IrnGenDate;
                                    itemest.EInvoiceStatus = item.EInvoiceStatus;
                                    itemest.AutoDraftStatus = item.AutoDraftStatus;
                                    itemest.AutoDraftedDate = item.AutoDraftedDate;
                                }
                                // The flag and any replaced fields are committed together, once
                                // for each matched saved row.
                                DatabaseContext.SaveChanges();
                            }//For Looop End
                        }
                        else
                        {
                            // The GSTIN and note type exist among the saved rows, but no row
                            // agrees on number, date and amounts.
                            item.ReconcilationFlag = 2;
                        }
                    }
                    else if ((DataSourceSavedDataCDN.Where(w =>
                        (w.CGSTIN?.ToLower().Trim() == item.CGSTIN?.ToLower().Trim()) &&
                        (w.NoteNum?.ToLower().Trim().Replace("-", "_").Replace("/", "_") == item.NoteNum?.ToLower().Trim().Replace("-", "_").Replace("/", "_")) &&
                        (w.NoteDate == item.NoteDate))?.Count() ?? 0) > 0)
                    {
                        // Number and date agree while the first test failed, so the row is marked
                        // 2.
                        item.ReconcilationFlag = 2;
                    }
                    else if (chkMatchWithoutInvNo.IsChecked.Value && (DataSourceSavedDataCDN.Where(w =>
                       (w.CGSTIN?.ToLower().Trim() == item.CGSTIN?.ToLower().Trim()) &&
                       (w.NoteDate == item.NoteDate) &&
                       Math.Abs(Convert.ToDecimal(w.InvoiceValue) - Convert.ToDecimal(item.InvoiceValue)) <= AmountDifferenceAllowed)?.Count() ?? 0) > 0)
                    {
                        // The note type must agree here as well before a match is recorded.
                        if (DataSourceSavedDataCDN.Where(w =>
                        (w.CGSTIN?.ToLower().Trim() == item.CGSTIN?.ToLower().Trim()) &&
                        ((w.NoteDate == item.NoteDate)) &&
                         Math.Abs(Convert.ToDecimal(w.InvoiceValue) - Convert.ToDecimal(item.InvoiceValue)) <= AmountDifferenceAllowed &&
                         w.NoteType?.ToUpper().Trim() == item.NoteType?.ToUpper().Trim()).Count() > 0)
                        {
                            item.ReconcilationFlag = 1;

                            foreach (var itemest in DataSourceSavedDataCDN.Where(w =>
                                           (w.CGSTIN?.ToLower().Trim() == item.CGSTIN?.ToLower().Trim()) &&
                                           (w.NoteDate == item.NoteDate) &&
                                            Math.Abs(Convert.ToDecimal(w.InvoiceValue) - Convert.ToDecimal(item.InvoiceValue)) <= AmountDifferenceAllowed &&
                                            w.NoteType?.ToUpper().Trim() == item.NoteType?.ToUpper().Trim()).ToList())
                            {
                                itemest.ReconcilationFlag = 1;
                                // On this path only the amount fields are copied. IRN, source
                                // type, e-invoice and auto-draft fields keep their saved values.
                                if (IsReplaceSavedDataInCaseOfMatchWithRounding)
                                {
                                    itemest.InvoiceValue = item.InvoiceValue;
                                    itemest.TaxableValue = item.TaxableValue;
                                    itemest.IGSTAmt = item.IGSTAmt;
                                    itemest.CGSTAmt = item.CGSTAmt;
                                    itemest.SGSTAmt = item.SGSTAmt;
                                    itemest.InvCessAmt = item.InvCessAmt;
                                }
                                // Each saved row is committed as it is updated, as in the numbered
                                // path above.
                                DatabaseContext.SaveChanges();
                            }//For Looop End
                        }
                        else
                        {
                            // Date and value agreed without a type match, so the row is marked 3.
                            item.ReconcilationFlag = 3;
                        }
                    }
                    else
                    {
                        // All remaining cases end here as unmatched with flag 3.
                        item.ReconcilationFlag = 3;
                    }
                }//For Looop End

            }
            catch (Exception ex)
            {
                // Logged through the same panel as the exact pass. Rows and saves handled before
                // the failure keep their changes.
                Logger.DBError(ex, ProgressPanel);
            }
        }
        #endregion
         
    }
}
