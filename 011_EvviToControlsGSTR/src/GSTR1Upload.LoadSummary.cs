/*
 * Builds the GSTR-1 summary panel by pairing, for each return schedule, a row totalled from the
 * locally saved record with a row totalled from the downloaded portal record, then marking each
 * compared column where the two disagree. LoadSummary first checks that a period, a database
 * context and the summary tab are all in place, then reads both records for the taxpayer and
 * filing period, leaving out rows whose form is GSTR1A. Each schedule then follows one pattern:
 * the saved row tagged Flag "0" is added, the portal row tagged Flag "1" follows when downloaded
 * data exists, and mismatch flags are set on both rows. With DataScheduleOnly, a pair that is
 * empty in both sources is removed again. A call counter shared with callers lets a newer load
 * supersede an older one, and the financial year, the API session and two feature switches decide
 * which HSN and e-commerce rows appear.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>
        /// The three options only shape what is counted and shown. The first two are handed to the
        /// GSTR1Tools helpers, and the reverse-charge option goes only to the B2B, B2BA, CDNR and
        /// CDNRA helpers. DataScheduleOnly decides whether schedule pairs that are empty in both
        /// sources are removed after being added. The method returns nothing: its results are the
        /// contents of Summary, the mismatch flags on each row and DownloadDataPresent.
        /// </summary>
        internal async void LoadSummary(bool IncludeRejectedDeletedRecord = false, bool IncludeReverseChargeRecord = false, bool DataScheduleOnly = false)
        {
            // The method is async void, so callers cannot await it or see its exceptions. Every
            // failure below, including bad FY parsing and database errors, ends in the catch at
            // the bottom and is only logged.
            // Callers bump SummaryLoadCallNo before each call, so this is the number of this load.
            int CallNo = SummaryLoadCallNo;
            // The early returns below sit inside this try, so they end the load quietly without
            // reaching the catch. Only thrown exceptions are routed to the logger.
            try
            {
                // Awaiting a short delay hands control back to the caller before any state is
                // touched. No ConfigureAwait(false) is used here or below, so each await resumes
                // on the captured synchronization context, if there is one. That is the context on
                // which every later change to Summary happens.
                await Task.Delay(20);

                // A Month of "00" ends the load before Summary.Clear runs, so the panel keeps
                // whatever rows it already held. The null-context and tab checks that follow
                // behave the same way, because they also return before the collection is cleared.
                if (Month == "00")
                {
                    return;
                }

                // Both records come from this context, so a missing one ends the load here, before
                // the queries. This keeps the case out of the catch and out of the error log.
                if (DatabaseContext == null)
                {
                    return;
                }

                // If not selected Summary Panel then return
                if (selectedTabIndex != 0)
                {
                    // Only tab index 0 hosts this panel. A load requested while another tab is
                    // selected leaves Summary as it was, so the rows are filled only by a call
                    // made while the summary tab is selected.
                    return;
                }

                if (Summary == null)
                {
                    // The collection is created lazily so that the Clear and Add calls below never
                    // meet null. An existing instance is reused rather than replaced, so anything
                    // holding a reference to it sees the new rows.
                    Summary = new ObservableCollection<GSTRSummaryPanelModel>();
                }

                // Clearing happens before the two queries are awaited, so the panel is empty while
                // they run. An older load that is superseded during the queries returns at the
                // counter check without adding anything, so it cannot mix its rows into the newer
                // load's panel.
                Summary.Clear();
                // Reset so that the flag describes only this load. It becomes true below only when
                // a downloaded record was found for the period, and it stays false otherwise.
                DownloadDataPresent = false;

                // Get Saved Data record first
                var gstr1SavedData = await DatabaseContext.dbGstr1.Where(x => x.ClientId == TaxPayerID && x.FormName != "GSTR1A" && x.ViewMode == "Saved Data" && x.FilingPeriod == FilingPeriod).FirstOrDefaultAsync();

                // Get Download data record
                var gstr1DownloadData = await DatabaseContext.dbGstr1.Where(x => x.ClientId == TaxPayerID && x.FormName != "GSTR1A" && x.ViewMode == "Download Data" && x.FilingPeriod == FilingPeriod).FirstOrDefaultAsync();

                // A newer load started while these queries were awaited; it fills the panel, so
                // this one adds nothing.
                if (CallNo != SummaryLoadCallNo)
                {
                    // No await follows this point, so once the counter check passes, every
                    // schedule row is added in one uninterrupted run. A second load cannot insert
                    // its rows in between, and the final contents of Summary come from a single
                    // load.
                    return;
                }

                // B2B         
                GSTRSummaryPanelModel B2BTotalSummary = GSTR1Tools.GetB2bSummary(gstr1SavedData, IncludeRejectedDeletedRecord, IncludeReverseChargeRecord);
                // The portal row starts as a blank model even when nothing was downloaded, so the
                // emptiness test at the end of the block has an object to read. It is only added
                // to Summary when downloaded data exists.
                GSTRSummaryPanelModel B2BTotalSummaryFromPortal = new GSTRSummaryPanelModel();
                // Flag "0" marks the saved-data row and Flag "1" the portal row, and every
                // schedule below uses the same two values. The helper's result is used without a
                // null check, so a null return would throw here and end the load in the catch.
                B2BTotalSummary.Flag = "0";
                // The saved row is added even when no saved record was found, in which case the
                // helper received null. Adding it before the portal row keeps each pair next to
                // each other in Summary, saved first.
                Summary.Add(B2BTotalSummary);
                // A downloaded record is what turns the panel into a comparison. Without one, only
                // saved rows are shown and no mismatch flag is set anywhere in this load.
                if (gstr1DownloadData != null)
                {
                    // DownloadDataPresent is set only here and in the B2BA block. Both blocks test
                    // the same record, so it ends up true exactly when a downloaded record exists,
                    // and later blocks do not need to touch it.
                    DownloadDataPresent = true;
                    // The same include options are passed for both sources, so a flagged
                    // difference comes from the data rather than from different filtering of the
                    // two records.
                    B2BTotalSummaryFromPortal = GSTR1Tools.GetB2bSummary(gstr1DownloadData, IncludeRejectedDeletedRecord, IncludeReverseChargeRecord);
                    B2BTotalSummaryFromPortal.Flag = "1";
                    Summary.Add(B2BTotalSummaryFromPortal);
                    // Each comparison sets the flag on both rows through a chained assignment, so
                    // the saved cell and the portal cell are marked together. NoOfRecords is a
                    // string and is compared by exact text. For example, "12" against "11" sets
                    // NoOfRecordsMismatchFlag to 1 on both rows, while equal counts leave both
                    // flags untouched.
                    if (B2BTotalSummary.NoOfRecords != B2BTotalSummaryFromPortal.NoOfRecords) { B2BTotalSummary.NoOfRecordsMismatchFlag = B2BTotalSummaryFromPortal.NoOfRecordsMismatchFlag = 1; }
                    if (B2BTotalSummary.NoOfSupplier != B2BTotalSummaryFromPortal.NoOfSupplier) { B2BTotalSummary.NoOfSupplierMismatchFlag = B2BTotalSummaryFromPortal.NoOfSupplierMismatchFlag = 1; }
                    if (B2BTotalSummary.TotalCess != B2BTotalSummaryFromPortal.TotalCess) { B2BTotalSummary.TotalCessMismatchFlag = B2BTotalSummaryFromPortal.TotalCessMismatchFlag = 1; }
                    if (B2BTotalSummary.TotalCGST != B2BTotalSummaryFromPortal.TotalCGST) { B2BTotalSummary.TotalCGSTMismatchFlag = B2BTotalSummaryFromPortal.TotalCGSTMismatchFlag = 1; }
                    // The nine comparisons are independent of one another. A row can carry an IGST
                    // mismatch while its record count matches, which lets the view point at the
                    // exact column that differs instead of marking the whole row.
                    if (B2BTotalSummary.TotalIGST != B2BTotalSummaryFromPortal.TotalIGST) { B2BTotalSummary.TotalIGSTMismatchFlag = B2BTotalSummaryFromPortal.TotalIGSTMismatchFlag = 1; }
                    if (B2BTotalSummary.TotalInvoiceNoteVoucherValue != B2BTotalSummaryFromPortal.TotalInvoiceNoteVoucherValue) { B2BTotalSummary.TotalInvoiceNoteVoucherValueMismatchFlag = B2BTotalSummaryFromPortal.TotalInvoiceNoteVoucherValueMismatchFlag = 1; }
                    if (B2BTotalSummary.TotalSGST != B2BTotalSummaryFromPortal.TotalSGST) { B2BTotalSummary.TotalSGSTMismatchFlag = B2BTotalSummaryFromPortal.TotalSGSTMismatchFlag = 1; }
                    if (B2BTotalSummary.TotalTax != B2BTotalSummaryFromPortal.TotalTax) { B2BTotalSummary.TotalTaxMismatchFlag = B2BTotalSummaryFromPortal.TotalTaxMismatchFlag = 1; }
                    // All comparisons run before the DataScheduleOnly test, so a pair that is
                    // later removed may already carry flags. Those flags have no effect once the
                    // rows leave Summary.
                    if (B2BTotalSummary.TotalTaxableValue != B2BTotalSummaryFromPortal.TotalTaxableValue) { B2BTotalSummary.TotalTaxableValueMismatchFlag = B2BTotalSummaryFromPortal.TotalTaxableValueMismatchFlag = 1; }
                }
                // With DataScheduleOnly, a schedule is dropped only when both sources report no
                // records, and a null NoOfRecords counts as "0" through the ?? operator. For
                // example, a saved count of "0" with a portal count of "4" keeps both rows so the
                // gap stays visible. The portal row is removed only when a download exists,
                // because only then was it added.
                if (DataScheduleOnly == true) { if ((B2BTotalSummary?.NoOfRecords ?? "0") == "0") { if ((B2BTotalSummaryFromPortal?.NoOfRecords ?? "0") == "0") { Summary.Remove(B2BTotalSummary); if (gstr1DownloadData != null) { Summary.Remove(B2BTotalSummaryFromPortal); } } } }

                // B2BA
                GSTRSummaryPanelModel B2BATotalSummary = GSTR1Tools.GetB2baSummary(gstr1SavedData, IncludeRejectedDeletedRecord, IncludeReverseChargeRecord);
                // Same layout as the B2B block, using the amended-invoice helper. The
                // reverse-charge option is passed here as well, as it is for the CDNR and CDNRA
                // helpers further down; the remaining schedules do not receive it.
                GSTRSummaryPanelModel B2BATotalSummaryFromPortal = new GSTRSummaryPanelModel();
                B2BATotalSummary.Flag = "0";
                Summary.Add(B2BATotalSummary);
                if (gstr1DownloadData != null)
                {
                    // Repeats the B2B assignment. None of the later blocks set
                    // DownloadDataPresent, so these two assignments are the only places it becomes
                    // true during a load.
                    DownloadDataPresent = true;
                    // Both sources go through the same helper with the same options, so the saved
                    // and portal totals for amended invoices are built in exactly the same way.
                    B2BATotalSummaryFromPortal = GSTR1Tools.GetB2baSummary(gstr1DownloadData, IncludeRejectedDeletedRecord, IncludeReverseChargeRecord);
                    B2BATotalSummaryFromPortal.Flag = "1";
                    Summary.Add(B2BATotalSummaryFromPortal);
                    // The amended pair gets its own flags, independent of the B2B pair above. A
                    // mismatch in B2B says nothing about B2BA and is not carried over to it.
                    if (B2BATotalSummary.NoOfRecords != B2BATotalSummaryFromPortal.NoOfRecords) { B2BATotalSummary.NoOfRecordsMismatchFlag = B2BATotalSummaryFromPortal.NoOfRecordsMismatchFlag = 1; }
                    if (B2BATotalSummary.NoOfSupplier != B2BATotalSummaryFromPortal.NoOfSupplier) { B2BATotalSummary.NoOfSupplierMismatchFlag = B2BATotalSummaryFromPortal.NoOfSupplierMismatchFlag = 1; }
                    if (B2BATotalSummary.TotalCess != B2BATotalSummaryFromPortal.TotalCess) { B2BATotalSummary.TotalCessMismatchFlag = B2BATotalSummaryFromPortal.TotalCessMismatchFlag = 1; }
                    if (B2BATotalSummary.TotalCGST != B2BATotalSummaryFromPortal.TotalCGST) { B2BATotalSummary.TotalCGSTMismatchFlag = B2BATotalSummaryFromPortal.TotalCGSTMismatchFlag = 1; }
                    if (B2BATotalSummary.TotalIGST != B2BATotalSummaryFromPortal.TotalIGST) { B2BATotalSummary.TotalIGSTMismatchFlag = B2BATotalSummaryFromPortal.TotalIGSTMismatchFlag = 1; }
                    if (B2BATotalSummary.TotalInvoiceNoteVoucherValue != B2BATotalSummaryFromPortal.TotalInvoiceNoteVoucherValue) { B2BATotalSummary.TotalInvoiceNoteVoucherValueMismatchFlag = B2BATotalSummaryFromPortal.TotalInvoiceNoteVoucherValueMismatchFlag = 1; }
                    if (B2BATotalSummary.TotalSGST != B2BATotalSummaryFromPortal.TotalSGST) { B2BATotalSummary.TotalSGSTMismatchFlag = B2BATotalSummaryFromPortal.TotalSGSTMismatchFlag = 1; }
                    if (B2BATotalSummary.TotalTax != B2BATotalSummaryFromPortal.TotalTax) { B2BATotalSummary.TotalTaxMismatchFlag = B2BATotalSummaryFromPortal.TotalTaxMismatchFlag = 1; }
                    if (B2BATotalSummary.TotalTaxableValue != B2BATotalSummaryFromPortal.TotalTaxableValue) { B2BATotalSummary.TotalTaxableValueMismatchFlag = B2BATotalSummaryFromPortal.TotalTaxableValueMismatchFlag = 1; }

                }
                // For example, a saved count of "0" with no download and a blank placeholder count
                // read as "0" removes only the saved row, since the portal row was never added.
                // Remove is given the same objects that were added, so rows of other schedules
                // stay in place.
                if (DataScheduleOnly == true) { if ((B2BATotalSummary?.NoOfRecords ?? "0") == "0") { if ((B2BATotalSummaryFromPortal?.NoOfRecords ?? "0") == "0") { Summary.Remove(B2BATotalSummary); if (gstr1DownloadData != null) { Summary.Remove(B2BATotalSummaryFromPortal); } } } }

                // B2CL
                GSTRSummaryPanelModel B2CLTotalSummary = GSTR1Tools.GetB2CLSummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                // From this block on, the helpers are not passed the reverse-charge option, only
                // the rejected/deleted one. Toggling IncludeReverseChargeRecord therefore cannot
                // change these totals.
                GSTRSummaryPanelModel B2CLTotalSummaryFromPortal = new GSTRSummaryPanelModel();
                B2CLTotalSummary.Flag = "0";
                Summary.Add(B2CLTotalSummary);
                if (gstr1DownloadData != null)
                {
                    // Unlike the two blocks above, this one leaves DownloadDataPresent alone,
                    // because it was already set for the same downloaded record.
                    B2CLTotalSummaryFromPortal = GSTR1Tools.GetB2CLSummary(gstr1DownloadData, IncludeRejectedDeletedRecord);
                    B2CLTotalSummaryFromPortal.Flag = "1";
                    Summary.Add(B2CLTotalSummaryFromPortal);
                    // Counts are compared as text, so "5" and "05" would count as different
                    // values. Each side's formatting comes from the shared helper, which is what
                    // makes text comparison meaningful here.
                    if (B2CLTotalSummary.NoOfRecords != B2CLTotalSummaryFromPortal.NoOfRecords) { B2CLTotalSummary.NoOfRecordsMismatchFlag = B2CLTotalSummaryFromPortal.NoOfRecordsMismatchFlag = 1; }
                    if (B2CLTotalSummary.NoOfSupplier != B2CLTotalSummaryFromPortal.NoOfSupplier) { B2CLTotalSummary.NoOfSupplierMismatchFlag = B2CLTotalSummaryFromPortal.NoOfSupplierMismatchFlag = 1; }
                    if (B2CLTotalSummary.TotalCess != B2CLTotalSummaryFromPortal.TotalCess) { B2CLTotalSummary.TotalCessMismatchFlag = B2CLTotalSummaryFromPortal.TotalCessMismatchFlag = 1; }
                    if (B2CLTotalSummary.TotalCGST != B2CLTotalSummaryFromPortal.TotalCGST) { B2CLTotalSummary.TotalCGSTMismatchFlag = B2CLTotalSummaryFromPortal.TotalCGSTMismatchFlag = 1; }
                    if (B2CLTotalSummary.TotalIGST != B2CLTotalSummaryFromPortal.TotalIGST) { B2CLTotalSummary.TotalIGSTMismatchFlag = B2CLTotalSummaryFromPortal.TotalIGSTMismatchFlag = 1; }
                    if (B2CLTotalSummary.TotalInvoiceNoteVoucherValue != B2CLTotalSummaryFromPortal.TotalInvoiceNoteVoucherValue) { B2CLTotalSummary.TotalInvoiceNoteVoucherValueMismatchFlag = B2CLTotalSummaryFromPortal.TotalInvoiceNoteVoucherValueMismatchFlag = 1; }
                    if (B2CLTotalSummary.TotalSGST != B2CLTotalSummaryFromPortal.TotalSGST) { B2CLTotalSummary.TotalSGSTMismatchFlag = B2CLTotalSummaryFromPortal.TotalSGSTMismatchFlag = 1; }
                    if (B2CLTotalSummary.TotalTax != B2CLTotalSummaryFromPortal.TotalTax) { B2CLTotalSummary.TotalTaxMismatchFlag = B2CLTotalSummaryFromPortal.TotalTaxMismatchFlag = 1; }
                    // The last comparison of the block. After it, the pair carries the full set of
                    // flags that the view reads for this schedule.
                    if (B2CLTotalSummary.TotalTaxableValue != B2CLTotalSummaryFromPortal.TotalTaxableValue) { B2CLTotalSummary.TotalTaxableValueMismatchFlag = B2CLTotalSummaryFromPortal.TotalTaxableValueMismatchFlag = 1; }
                }
                // The same prune rule as B2B. It runs only after both rows were added and
                // compared, so whether the pair is removed depends on their final counts, not on
                // the order of operations.
                if (DataScheduleOnly == true) { if ((B2CLTotalSummary?.NoOfRecords ?? "0") == "0") { if ((B2CLTotalSummaryFromPortal?.NoOfRecords ?? "0") == "0") { Summary.Remove(B2CLTotalSummary); if (gstr1DownloadData != null) { Summary.Remove(B2CLTotalSummaryFromPortal); } } } }

                // B2CLA
                GSTRSummaryPanelModel B2CLATotalSummary = GSTR1Tools.GetB2CLASummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                // The amended counterpart of the block above, built with its own helper. Its rows
                // are added to Summary after the B2CL pair, keeping the schedules in a fixed
                // order.
                GSTRSummaryPanelModel B2CLATotalSummaryFromPortal = new GSTRSummaryPanelModel();
                B2CLATotalSummary.Flag = "0";
                Summary.Add(B2CLATotalSummary);
                if (gstr1DownloadData != null)
                {
                    // The portal total replaces the blank placeholder only when downloaded data
                    // exists. Without a download, the placeholder stays local to the block and is
                    // read only by the prune test.
                    B2CLATotalSummaryFromPortal = GSTR1Tools.GetB2CLASummary(gstr1DownloadData, IncludeRejectedDeletedRecord);
                    B2CLATotalSummaryFromPortal.Flag = "1";
                    Summary.Add(B2CLATotalSummaryFromPortal);
                    // The record-count comparison also decides nothing about removal. Pruning
                    // depends on both counts being "0", not on whether they match.
                    if (B2CLATotalSummary.NoOfRecords != B2CLATotalSummaryFromPortal.NoOfRecords) { B2CLATotalSummary.NoOfRecordsMismatchFlag = B2CLATotalSummaryFromPortal.NoOfRecordsMismatchFlag = 1; }
                    if (B2CLATotalSummary.NoOfSupplier != B2CLATotalSummaryFromPortal.NoOfSupplier) { B2CLATotalSummary.NoOfSupplierMismatchFlag = B2CLATotalSummaryFromPortal.NoOfSupplierMismatchFlag = 1; }
                    if (B2CLATotalSummary.TotalCess != B2CLATotalSummaryFromPortal.TotalCess) { B2CLATotalSummary.TotalCessMismatchFlag = B2CLATotalSummaryFromPortal.TotalCessMismatchFlag = 1; }
                    if (B2CLATotalSummary.TotalCGST != B2CLATotalSummaryFromPortal.TotalCGST) { B2CLATotalSummary.TotalCGSTMismatchFlag = B2CLATotalSummaryFromPortal.TotalCGSTMismatchFlag = 1; }
                    if (B2CLATotalSummary.TotalIGST != B2CLATotalSummaryFromPortal.TotalIGST) { B2CLATotalSummary.TotalIGSTMismatchFlag = B2CLATotalSummaryFromPortal.TotalIGSTMismatchFlag = 1; }
                    if (B2CLATotalSummary.TotalInvoiceNoteVoucherValue != B2CLATotalSummaryFromPortal.TotalInvoiceNoteVoucherValue) { B2CLATotalSummary.TotalInvoiceNoteVoucherValueMismatchFlag = B2CLATotalSummaryFromPortal.TotalInvoiceNoteVoucherValueMismatchFlag = 1; }
                    if (B2CLATotalSummary.TotalSGST != B2CLATotalSummaryFromPortal.TotalSGST) { B2CLATotalSummary.TotalSGSTMismatchFlag = B2CLATotalSummaryFromPortal.TotalSGSTMismatchFlag = 1; }
                    if (B2CLATotalSummary.TotalTax != B2CLATotalSummaryFromPortal.TotalTax) { B2CLATotalSummary.TotalTaxMismatchFlag = B2CLATotalSummaryFromPortal.TotalTaxMismatchFlag = 1; }
                    if (B2CLATotalSummary.TotalTaxableValue != B2CLATotalSummaryFromPortal.TotalTaxableValue) { B2CLATotalSummary.TotalTaxableValueMismatchFlag = B2CLATotalSummaryFromPortal.TotalTaxableValueMismatchFlag = 1; }
                }
                // For example, a saved count of "3" keeps the pair even when the portal shows "0".
                // In that case NoOfRecordsMismatchFlag was already set to 1 on both rows above.
                if (DataScheduleOnly == true) { if ((B2CLATotalSummary?.NoOfRecords ?? "0") == "0") { if ((B2CLATotalSummaryFromPortal?.NoOfRecords ?? "0") == "0") { Summary.Remove(B2CLATotalSummary); if (gstr1DownloadData != null) { Summary.Remove(B2CLATotalSummaryFromPortal); } } } }

                // B2CS
                GSTRSummaryPanelModel B2CSTotalSummary = GSTR1Tools.GetB2CSSummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                // Same saved-then-portal pattern for B2CS, with the rejected/deleted option as the
                // only filter passed to the helper.
                GSTRSummaryPanelModel B2CSTotalSummaryFromPortal = new GSTRSummaryPanelModel();
                B2CSTotalSummary.Flag = "0";
                Summary.Add(B2CSTotalSummary);
                // Downloaded data is tested again in every block rather than once. This keeps each
                // block self-contained at the cost of repeating the null test.
                if (gstr1DownloadData != null)
                {
                    // The helper is called twice per schedule, once for each record, so any cost
                    // of totalling is paid for both sources on every load.
                    B2CSTotalSummaryFromPortal = GSTR1Tools.GetB2CSSummary(gstr1DownloadData, IncludeRejectedDeletedRecord);
                    B2CSTotalSummaryFromPortal.Flag = "1";
                    Summary.Add(B2CSTotalSummaryFromPortal);
                    // Mismatches for B2CS rows are flagged the same way: a difference in any one
                    // of the nine compared values marks that column on both rows.
                    if (B2CSTotalSummary.NoOfRecords != B2CSTotalSummaryFromPortal.NoOfRecords) { B2CSTotalSummary.NoOfRecordsMismatchFlag = B2CSTotalSummaryFromPortal.NoOfRecordsMismatchFlag = 1; }
                    if (B2CSTotalSummary.NoOfSupplier != B2CSTotalSummaryFromPortal.NoOfSupplier) { B2CSTotalSummary.NoOfSupplierMismatchFlag = B2CSTotalSummaryFromPortal.NoOfSupplierMismatchFlag = 1; }
                    if (B2CSTotalSummary.TotalCess != B2CSTotalSummaryFromPortal.TotalCess) { B2CSTotalSummary.TotalCessMismatchFlag = B2CSTotalSummaryFromPortal.TotalCessMismatchFlag = 1; }
                    if (B2CSTotalSummary.TotalCGST != B2CSTotalSummaryFromPortal.TotalCGST) { B2CSTotalSummary.TotalCGSTMismatchFlag = B2CSTotalSummaryFromPortal.TotalCGSTMismatchFlag = 1; }
                    if (B2CSTotalSummary.TotalIGST != B2CSTotalSummaryFromPortal.TotalIGST) { B2CSTotalSummary.TotalIGSTMismatchFlag = B2CSTotalSummaryFromPortal.TotalIGSTMismatchFlag = 1; }
                    if (B2CSTotalSummary.TotalInvoiceNoteVoucherValue != B2CSTotalSummaryFromPortal.TotalInvoiceNoteVoucherValue) { B2CSTotalSummary.TotalInvoiceNoteVoucherValueMismatchFlag = B2CSTotalSummaryFromPortal.TotalInvoiceNoteVoucherValueMismatchFlag = 1; }
                    if (B2CSTotalSummary.TotalSGST != B2CSTotalSummaryFromPortal.TotalSGST) { B2CSTotalSummary.TotalSGSTMismatchFlag = B2CSTotalSummaryFromPortal.TotalSGSTMismatchFlag = 1; }
                    if (B2CSTotalSummary.TotalTax != B2CSTotalSummaryFromPortal.TotalTax) { B2CSTotalSummary.TotalTaxMismatchFlag = B2CSTotalSummaryFromPortal.TotalTaxMismatchFlag = 1; }
                    if (B2CSTotalSummary.TotalTaxableValue != B2CSTotalSummaryFromPortal.TotalTaxableValue) { B2CSTotalSummary.TotalTaxableValueMismatchFlag = B2CSTotalSummaryFromPortal.TotalTaxableValueMismatchFlag = 1; }
                }
                // Removal happens after the Add, so when the option is on, the collection briefly
                // holds rows that are then taken out again. Each Add and Remove raises its own
                // change notification on the ObservableCollection.
                if (DataScheduleOnly == true) { if ((B2CSTotalSummary?.NoOfRecords ?? "0") == "0") { if ((B2CSTotalSummaryFromPortal?.NoOfRecords ?? "0") == "0") { Summary.Remove(B2CSTotalSummary); if (gstr1DownloadData != null) { Summary.Remove(B2CSTotalSummaryFromPortal); } } } }


                // B2CSA
                GSTRSummaryPanelModel B2CSATotalSummary = GSTR1Tools.GetB2CSASummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                // The amended B2CS pair, built and compared exactly like the B2CS pair above but
                // from GetB2CSASummary.
                GSTRSummaryPanelModel B2CSATotalSummaryFromPortal = new GSTRSummaryPanelModel();
                B2CSATotalSummary.Flag = "0";
                Summary.Add(B2CSATotalSummary);
                if (gstr1DownloadData != null)
                {
                    // Only the portal copy depends on the download; the saved row was already
                    // added above, whether or not a saved record exists.
                    B2CSATotalSummaryFromPortal = GSTR1Tools.GetB2CSASummary(gstr1DownloadData, IncludeRejectedDeletedRecord);
                    B2CSATotalSummaryFromPortal.Flag = "1";
                    Summary.Add(B2CSATotalSummaryFromPortal);
                    // Exact text comparison of counts: "0" on both sides leaves the flag
                    // untouched, while "0" against "1" flags both rows.
                    if (B2CSATotalSummary.NoOfRecords != B2CSATotalSummaryFromPortal.NoOfRecords) { B2CSATotalSummary.NoOfRecordsMismatchFlag = B2CSATotalSummaryFromPortal.NoOfRecordsMismatchFlag = 1; }
                    if (B2CSATotalSummary.NoOfSupplier != B2CSATotalSummaryFromPortal.NoOfSupplier) { B2CSATotalSummary.NoOfSupplierMismatchFlag = B2CSATotalSummaryFromPortal.NoOfSupplierMismatchFlag = 1; }
                    if (B2CSATotalSummary.TotalCess != B2CSATotalSummaryFromPortal.TotalCess) { B2CSATotalSummary.TotalCessMismatchFlag = B2CSATotalSummaryFromPortal.TotalCessMismatchFlag = 1; }
                    if (B2CSATotalSummary.TotalCGST != B2CSATotalSummaryFromPortal.TotalCGST) { B2CSATotalSummary.TotalCGSTMismatchFlag = B2CSATotalSummaryFromPortal.TotalCGSTMismatchFlag = 1; }
                    if (B2CSATotalSummary.TotalIGST != B2CSATotalSummaryFromPortal.TotalIGST) { B2CSATotalSummary.TotalIGSTMismatchFlag = B2CSATotalSummaryFromPortal.TotalIGSTMismatchFlag = 1; }
                    if (B2CSATotalSummary.TotalInvoiceNoteVoucherValue != B2CSATotalSummaryFromPortal.TotalInvoiceNoteVoucherValue) { B2CSATotalSummary.TotalInvoiceNoteVoucherValueMismatchFlag = B2CSATotalSummaryFromPortal.TotalInvoiceNoteVoucherValueMismatchFlag = 1; }
                    if (B2CSATotalSummary.TotalSGST != B2CSATotalSummaryFromPortal.TotalSGST) { B2CSATotalSummary.TotalSGSTMismatchFlag = B2CSATotalSummaryFromPortal.TotalSGSTMismatchFlag = 1; }
                    if (B2CSATotalSummary.TotalTax != B2CSATotalSummaryFromPortal.TotalTax) { B2CSATotalSummary.TotalTaxMismatchFlag = B2CSATotalSummaryFromPortal.TotalTaxMismatchFlag = 1; }
                    if (B2CSATotalSummary.TotalTaxableValue != B2CSATotalSummaryFromPortal.TotalTaxableValue) { B2CSATotalSummary.TotalTaxableValueMismatchFlag = B2CSATotalSummaryFromPortal.TotalTaxableValueMismatchFlag = 1; }
                }
                // For example, saved and portal both at "0" with DataScheduleOnly set removes both
                // amended B2CS rows and leaves the B2CS rows above untouched.
                if (DataScheduleOnly == true) { if ((B2CSATotalSummary?.NoOfRecords ?? "0") == "0") { if ((B2CSATotalSummaryFromPortal?.NoOfRecords ?? "0") == "0") { Summary.Remove(B2CSATotalSummary); if (gstr1DownloadData != null) { Summary.Remove(B2CSATotalSummaryFromPortal); } } } }

                // CDNRCDR
                GSTRSummaryPanelModel CDNRCDRTotalSummary = GSTR1Tools.GetCdnrSummary(gstr1SavedData, IncludeRejectedDeletedRecord, IncludeReverseChargeRecord,"C");
                // The last argument selects the note type given to the helper: "C" here, "D" in
                // the next block, "R" in the guarded block and none for CDNRDTLD. Each call yields
                // a separate row pair.
                GSTRSummaryPanelModel CDNRCDRTotalSummaryFromPortal = new GSTRSummaryPanelModel();
                // Tagged as the saved row. Because several CDNR pairs are built from the same
                // lists with different note types, the Flag values alone do not tell them apart;
                // their position in Summary does.
                CDNRCDRTotalSummary.Flag = "0";
                Summary.Add(CDNRCDRTotalSummary);
                if (gstr1DownloadData != null)
                {
                    // The portal credit-note total uses the same note type and options as the
                    // saved one, so the two rows count the same subset of notes.
                    CDNRCDRTotalSummaryFromPortal = GSTR1Tools.GetCdnrSummary(gstr1DownloadData, IncludeRejectedDeletedRecord, IncludeReverseChargeRecord, "C");
                    CDNRCDRTotalSummaryFromPortal.Flag = "1";
                    Summary.Add(CDNRCDRTotalSummaryFromPortal);
                    // Credit-note pairs are compared only against each other. A mismatch here does
                    // not affect the debit-note pair that follows.
                    if (CDNRCDRTotalSummary.NoOfRecords != CDNRCDRTotalSummaryFromPortal.NoOfRecords) { CDNRCDRTotalSummary.NoOfRecordsMismatchFlag = CDNRCDRTotalSummaryFromPortal.NoOfRecordsMismatchFlag = 1; }
                    if (CDNRCDRTotalSummary.NoOfSupplier != CDNRCDRTotalSummaryFromPortal.NoOfSupplier) { CDNRCDRTotalSummary.NoOfSupplierMismatchFlag = CDNRCDRTotalSummaryFromPortal.NoOfSupplierMismatchFlag = 1; }
                    if (CDNRCDRTotalSummary.TotalCess != CDNRCDRTotalSummaryFromPortal.TotalCess) { CDNRCDRTotalSummary.TotalCessMismatchFlag = CDNRCDRTotalSummaryFromPortal.TotalCessMismatchFlag = 1; }
                    if (CDNRCDRTotalSummary.TotalCGST != CDNRCDRTotalSummaryFromPortal.TotalCGST) { CDNRCDRTotalSummary.TotalCGSTMismatchFlag = CDNRCDRTotalSummaryFromPortal.TotalCGSTMismatchFlag = 1; }
                    if (CDNRCDRTotalSummary.TotalIGST != CDNRCDRTotalSummaryFromPortal.TotalIGST) { CDNRCDRTotalSummary.TotalIGSTMismatchFlag = CDNRCDRTotalSummaryFromPortal.TotalIGSTMismatchFlag = 1; }
                    if (CDNRCDRTotalSummary.TotalInvoiceNoteVoucherValue != CDNRCDRTotalSummaryFromPortal.TotalInvoiceNoteVoucherValue) { CDNRCDRTotalSummary.TotalInvoiceNoteVoucherValueMismatchFlag = CDNRCDRTotalSummaryFromPortal.TotalInvoiceNoteVoucherValueMismatchFlag = 1; }
                    if (CDNRCDRTotalSummary.TotalSGST != CDNRCDRTotalSummaryFromPortal.TotalSGST) { CDNRCDRTotalSummary.TotalSGSTMismatchFlag = CDNRCDRTotalSummaryFromPortal.TotalSGSTMismatchFlag = 1; }
                    if (CDNRCDRTotalSummary.TotalTax != CDNRCDRTotalSummaryFromPortal.TotalTax) { CDNRCDRTotalSummary.TotalTaxMismatchFlag = CDNRCDRTotalSummaryFromPortal.TotalTaxMismatchFlag = 1; }
                    if (CDNRCDRTotalSummary.TotalTaxableValue != CDNRCDRTotalSummaryFromPortal.TotalTaxableValue) { CDNRCDRTotalSummary.TotalTaxableValueMismatchFlag = CDNRCDRTotalSummaryFromPortal.TotalTaxableValueMismatchFlag = 1; }
                }
                // Credit-note rows follow the usual prune rule and do not look at the debit rows.
                // The debit block below applies its own, wider test that also reads these credit
                // counts.
                if (DataScheduleOnly == true) { if ((CDNRCDRTotalSummary?.NoOfRecords ?? "0") == "0") { if ((CDNRCDRTotalSummaryFromPortal?.NoOfRecords ?? "0") == "0") { Summary.Remove(CDNRCDRTotalSummary); if (gstr1DownloadData != null) { Summary.Remove(CDNRCDRTotalSummaryFromPortal); } } } }

                // CDNRDNR
                GSTRSummaryPanelModel CDNRDNRTotalSummary = GSTR1Tools.GetCdnrSummary(gstr1SavedData, IncludeRejectedDeletedRecord, IncludeReverseChargeRecord,"D");
                // Here the Flag is set and the row added before the portal variable is declared,
                // and that variable starts as null rather than as a blank model. With no download
                // it stays null, which the ?. and ?? "0" in the prune test turn into "0".
                CDNRDNRTotalSummary.Flag = "0";
                Summary.Add(CDNRDNRTotalSummary);
                GSTRSummaryPanelModel CDNRDNRTotalSummaryFromPortal = null;
                if (gstr1DownloadData != null)
                {
                    // Only this assignment makes the portal variable non-null, so every later use
                    // of it goes through ?. or sits inside the download test.
                    CDNRDNRTotalSummaryFromPortal = GSTR1Tools.GetCdnrSummary(gstr1DownloadData, IncludeRejectedDeletedRecord, IncludeReverseChargeRecord, "D");
                    CDNRDNRTotalSummaryFromPortal.Flag = "1";
                    Summary.Add(CDNRDNRTotalSummaryFromPortal);
                    // Debit-note pairs are compared only with each other, so a difference in
                    // credit notes above does not set any flag here.
                    if (CDNRDNRTotalSummary.NoOfRecords != CDNRDNRTotalSummaryFromPortal.NoOfRecords) { CDNRDNRTotalSummary.NoOfRecordsMismatchFlag = CDNRDNRTotalSummaryFromPortal.NoOfRecordsMismatchFlag = 1; }
                    if (CDNRDNRTotalSummary.NoOfSupplier != CDNRDNRTotalSummaryFromPortal.NoOfSupplier) { CDNRDNRTotalSummary.NoOfSupplierMismatchFlag = CDNRDNRTotalSummaryFromPortal.NoOfSupplierMismatchFlag = 1; }
                    if (CDNRDNRTotalSummary.TotalCess != CDNRDNRTotalSummaryFromPortal.TotalCess) { CDNRDNRTotalSummary.TotalCessMismatchFlag = CDNRDNRTotalSummaryFromPortal.TotalCessMismatchFlag = 1; }
                    if (CDNRDNRTotalSummary.TotalCGST != CDNRDNRTotalSummaryFromPortal.TotalCGST) { CDNRDNRTotalSummary.TotalCGSTMismatchFlag = CDNRDNRTotalSummaryFromPortal.TotalCGSTMismatchFlag = 1; }
                    if (CDNRDNRTotalSummary.TotalIGST != CDNRDNRTotalSummaryFromPortal.TotalIGST) { CDNRDNRTotalSummary.TotalIGSTMismatchFlag = CDNRDNRTotalSummaryFromPortal.TotalIGSTMismatchFlag = 1; }
                    if (CDNRDNRTotalSummary.TotalInvoiceNoteVoucherValue != CDNRDNRTotalSummaryFromPortal.TotalInvoiceNoteVoucherValue) { CDNRDNRTotalSummary.TotalInvoiceNoteVoucherValueMismatchFlag = CDNRDNRTotalSummaryFromPortal.TotalInvoiceNoteVoucherValueMismatchFlag = 1; }
                    if (CDNRDNRTotalSummary.TotalSGST != CDNRDNRTotalSummaryFromPortal.TotalSGST) { CDNRDNRTotalSummary.TotalSGSTMismatchFlag = CDNRDNRTotalSummaryFromPortal.TotalSGSTMismatchFlag = 1; }
                    if (CDNRDNRTotalSummary.TotalTax != CDNRDNRTotalSummaryFromPortal.TotalTax) { CDNRDNRTotalSummary.TotalTaxMismatchFlag = CDNRDNRTotalSummaryFromPortal.TotalTaxMismatchFlag = 1; }
                    if (CDNRDNRTotalSummary.TotalTaxableValue != CDNRDNRTotalSummaryFromPortal.TotalTaxableValue) { CDNRDNRTotalSummary.TotalTaxableValueMismatchFlag = CDNRDNRTotalSummaryFromPortal.TotalTaxableValueMismatchFlag = 1; }
                }
                if (DataScheduleOnly == true) { if ((CDNRCDRTotalSummary?.NoOfRecords ?? "0") == "0") { if ((CDNRDNRTotalSummary?.NoOfRecords ?? "0") == "0") { if ((CDNRCDRTotalSummaryFromPortal?.NoOfRecords ?? "0") == "0") { if ((CDNRDNRTotalSummaryFromPortal?.NoOfRecords ?? "0") == "0") { Summary.Remove(CDNRDNRTotalSummary); if (gstr1DownloadData != null) { Summary.Remove(CDNRDNRTotalSummaryFromPortal); } } } } } }

                // CDNRRCNR
                if (gstr1SavedData?.CreditDebitsRegDealer?.Where(x => x.NoteType == "R")?.Count() > 0 || gstr1DownloadData?.CreditDebitsRegDealer?.Where(x => x.NoteType == "R")?.Count() > 0)
                {
                    // Rows for note type "R" exist only when at least one such note is in either
                    // record. A null record or list makes its side of the test false, since a
                    // lifted comparison with null yields false. Without any such note, not even an
                    // empty pair is added.
                    GSTRSummaryPanelModel CDNRRCNRTotalSummary = GSTR1Tools.GetCdnrSummary(gstr1SavedData, IncludeRejectedDeletedRecord, IncludeReverseChargeRecord, "R");
                    // Inside the guard, the saved row is added even when every "R" note sits in
                    // the downloaded record, so the pair still lines up for comparison.
                    CDNRRCNRTotalSummary.Flag = "0";
                    Summary.Add(CDNRRCNRTotalSummary);
                    // Declared inside the guard, so this pair is unreachable by code outside the
                    // block. The blank placeholder stands in when there is no download.
                    GSTRSummaryPanelModel CDNRRCNRTotalSummaryFromPortal = new GSTRSummaryPanelModel();
                    if (gstr1DownloadData != null)
                    {
                        // The portal "R" total is computed only when downloaded data exists, even
                        // if the guard passed only because of the saved record.
                        CDNRRCNRTotalSummaryFromPortal = GSTR1Tools.GetCdnrSummary(gstr1DownloadData, IncludeRejectedDeletedRecord, IncludeReverseChargeRecord, "R");
                        CDNRRCNRTotalSummaryFromPortal.Flag = "1";
                        Summary.Add(CDNRRCNRTotalSummaryFromPortal);
                        // The portal "R" total is compared field by field with the saved one, as
                        // in the other blocks.
                        if (CDNRRCNRTotalSummary.NoOfRecords != CDNRRCNRTotalSummaryFromPortal.NoOfRecords) { CDNRRCNRTotalSummary.NoOfRecordsMismatchFlag = CDNRRCNRTotalSummaryFromPortal.NoOfRecordsMismatchFlag = 1; }
                        if (CDNRRCNRTotalSummary.NoOfSupplier != CDNRRCNRTotalSummaryFromPortal.NoOfSupplier) { CDNRRCNRTotalSummary.NoOfSupplierMismatchFlag = CDNRRCNRTotalSummaryFromPortal.NoOfSupplierMismatchFlag = 1; }
                        if (CDNRRCNRTotalSummary.TotalCess != CDNRRCNRTotalSummaryFromPortal.TotalCess) { CDNRRCNRTotalSummary.TotalCessMismatchFlag = CDNRRCNRTotalSummaryFromPortal.TotalCessMismatchFlag = 1; }
                        if (CDNRRCNRTotalSummary.TotalCGST != CDNRRCNRTotalSummaryFromPortal.TotalCGST) { CDNRRCNRTotalSummary.TotalCGSTMismatchFlag = CDNRRCNRTotalSummaryFromPortal.TotalCGSTMismatchFlag = 1; }
                        if (CDNRRCNRTotalSummary.TotalIGST != CDNRRCNRTotalSummaryFromPortal.TotalIGST) { CDNRRCNRTotalSummary.TotalIGSTMismatchFlag = CDNRRCNRTotalSummaryFromPortal.TotalIGSTMismatchFlag = 1; }
                        if (CDNRRCNRTotalSummary.TotalInvoiceNoteVoucherValue != CDNRRCNRTotalSummaryFromPortal.TotalInvoiceNoteVoucherValue) { CDNRRCNRTotalSummary.TotalInvoiceNoteVoucherValueMismatchFlag = CDNRRCNRTotalSummaryFromPortal.TotalInvoiceNoteVoucherValueMismatchFlag = 1; }
                        if (CDNRRCNRTotalSummary.TotalSGST != CDNRRCNRTotalSummaryFromPortal.TotalSGST) { CDNRRCNRTotalSummary.TotalSGSTMismatchFlag = CDNRRCNRTotalSummaryFromPortal.TotalSGSTMismatchFlag = 1; }
                        if (CDNRRCNRTotalSummary.TotalTax != CDNRRCNRTotalSummaryFromPortal.TotalTax) { CDNRRCNRTotalSummary.TotalTaxMismatchFlag = CDNRRCNRTotalSummaryFromPortal.TotalTaxMismatchFlag = 1; }
                        if (CDNRRCNRTotalSummary.TotalTaxableValue != CDNRRCNRTotalSummaryFromPortal.TotalTaxableValue) { CDNRRCNRTotalSummary.TotalTaxableValueMismatchFlag = CDNRRCNRTotalSummaryFromPortal.TotalTaxableValueMismatchFlag = 1; }
                    }
                    // Because the guard requires at least one "R" note before the totals are
                    // built, this prune test removes the pair only if the helpers count none of
                    // those notes, for example when the include options leave them out.
                    if (DataScheduleOnly == true) { if ((CDNRRCNRTotalSummary?.NoOfRecords ?? "0") == "0") { if ((CDNRRCNRTotalSummaryFromPortal?.NoOfRecords ?? "0") == "0") { Summary.Remove(CDNRRCNRTotalSummary); if (gstr1DownloadData != null) { Summary.Remove(CDNRRCNRTotalSummaryFromPortal); } } } }
                }

                // CDNRDTLD
                GSTRSummaryPanelModel CDNRDTLDTotalSummary = GSTR1Tools.GetCdnrSummary(gstr1SavedData, IncludeRejectedDeletedRecord, IncludeReverseChargeRecord);
                // Called without a note type, so whatever default the helper declares for that
                // parameter applies. This pair is compared and pruned on its own, independently of
                // the typed pairs above.
                CDNRDTLDTotalSummary.Flag = "0";
                Summary.Add(CDNRDTLDTotalSummary);
                // Starts as null like the debit-note variable, so without a download the prune
                // test reads its count as "0" through ?. and ??.
                GSTRSummaryPanelModel CDNRDTLDTotalSummaryFromPortal = null;
                if (gstr1DownloadData != null)
                {
                    // The untyped portal total uses the same three options as the saved call, so
                    // the two rows stay comparable.
                    CDNRDTLDTotalSummaryFromPortal = GSTR1Tools.GetCdnrSummary(gstr1DownloadData, IncludeRejectedDeletedRecord, IncludeReverseChargeRecord);
                    CDNRDTLDTotalSummaryFromPortal.Flag = "1";
                    Summary.Add(CDNRDTLDTotalSummaryFromPortal);
                    // The comparisons reach this point only with a non-null portal row, because
                    // they sit inside the download test.
                    if (CDNRDTLDTotalSummary.NoOfRecords != CDNRDTLDTotalSummaryFromPortal.NoOfRecords) { CDNRDTLDTotalSummary.NoOfRecordsMismatchFlag = CDNRDTLDTotalSummaryFromPortal.NoOfRecordsMismatchFlag = 1; }
                    if (CDNRDTLDTotalSummary.NoOfSupplier != CDNRDTLDTotalSummaryFromPortal.NoOfSupplier) { CDNRDTLDTotalSummary.NoOfSupplierMismatchFlag = CDNRDTLDTotalSummaryFromPortal.NoOfSupplierMismatchFlag = 1; }
                    if (CDNRDTLDTotalSummary.TotalCess != CDNRDTLDTotalSummaryFromPortal.TotalCess) { CDNRDTLDTotalSummary.TotalCessMismatchFlag = CDNRDTLDTotalSummaryFromPortal.TotalCessMismatchFlag = 1; }
                    if (CDNRDTLDTotalSummary.TotalCGST != CDNRDTLDTotalSummaryFromPortal.TotalCGST) { CDNRDTLDTotalSummary.TotalCGSTMismatchFlag = CDNRDTLDTotalSummaryFromPortal.TotalCGSTMismatchFlag = 1; }
                    if (CDNRDTLDTotalSummary.TotalIGST != CDNRDTLDTotalSummaryFromPortal.TotalIGST) { CDNRDTLDTotalSummary.TotalIGSTMismatchFlag = CDNRDTLDTotalSummaryFromPortal.TotalIGSTMismatchFlag = 1; }
                    if (CDNRDTLDTotalSummary.TotalInvoiceNoteVoucherValue != CDNRDTLDTotalSummaryFromPortal.TotalInvoiceNoteVoucherValue) { CDNRDTLDTotalSummary.TotalInvoiceNoteVoucherValueMismatchFlag = CDNRDTLDTotalSummaryFromPortal.TotalInvoiceNoteVoucherValueMismatchFlag = 1; }
                    if (CDNRDTLDTotalSummary.TotalSGST != CDNRDTLDTotalSummaryFromPortal.TotalSGST) { CDNRDTLDTotalSummary.TotalSGSTMismatchFlag = CDNRDTLDTotalSummaryFromPortal.TotalSGSTMismatchFlag = 1; }
                    if (CDNRDTLDTotalSummary.TotalTax != CDNRDTLDTotalSummaryFromPortal.TotalTax) { CDNRDTLDTotalSummary.TotalTaxMismatchFlag = CDNRDTLDTotalSummaryFromPortal.TotalTaxMismatchFlag = 1; }
                    if (CDNRDTLDTotalSummary.TotalTaxableValue != CDNRDTLDTotalSummaryFromPortal.TotalTaxableValue) { CDNRDTLDTotalSummary.TotalTaxableValueMismatchFlag = CDNRDTLDTotalSummaryFromPortal.TotalTaxableValueMismatchFlag = 1; }
                }
                // Unlike the debit rows, this pair does not depend on any other pair; only its own
                // two counts decide whether it stays.
                if (DataScheduleOnly == true) { if ((CDNRDTLDTotalSummary?.NoOfRecords ?? "0") == "0") { if ((CDNRDTLDTotalSummaryFromPortal?.NoOfRecords ?? "0") == "0") { Summary.Remove(CDNRDTLDTotalSummary); if (gstr1DownloadData != null) { Summary.Remove(CDNRDTLDTotalSummaryFromPortal); } } } }

                // CDNRACA
                GSTRSummaryPanelModel CDNRACATotalSummary = GSTR1Tools.GetCdnraSummary(gstr1SavedData, IncludeRejectedDeletedRecord, IncludeReverseChargeRecord,"C");
                // The amended CDNR pairs repeat the CDNR layout through GetCdnraSummary with note
                // types "C", "D", "R" and none. The reverse-charge option is passed to all four.
                CDNRACATotalSummary.Flag = "0";
                Summary.Add(CDNRACATotalSummary);
                // A blank placeholder here, not null as in the unamended debit and untyped blocks.
                // The prune tests therefore read this object's own NoOfRecords when nothing was
                // downloaded.
                GSTRSummaryPanelModel CDNRACATotalSummaryFromPortal = new GSTRSummaryPanelModel();
                if (gstr1DownloadData != null)
                {
                    // The amended credit-note portal total is built from the downloaded record
                    // with the same note type and options as the saved one.
                    CDNRACATotalSummaryFromPortal = GSTR1Tools.GetCdnraSummary(gstr1DownloadData, IncludeRejectedDeletedRecord, IncludeReverseChargeRecord, "C");
                    CDNRACATotalSummaryFromPortal.Flag = "1";
                    Summary.Add(CDNRACATotalSummaryFromPortal);
                    // Amended credit notes are compared only with each other; the amended debit
                    // pair below carries its own flags.
                    if (CDNRACATotalSummary.NoOfRecords != CDNRACATotalSummaryFromPortal.NoOfRecords) { CDNRACATotalSummary.NoOfRecordsMismatchFlag = CDNRACATotalSummaryFromPortal.NoOfRecordsMismatchFlag = 1; }
                    if (CDNRACATotalSummary.NoOfSupplier != CDNRACATotalSummaryFromPortal.NoOfSupplier) { CDNRACATotalSummary.NoOfSupplierMismatchFlag = CDNRACATotalSummaryFromPortal.NoOfSupplierMismatchFlag = 1; }
                    if (CDNRACATotalSummary.TotalCess != CDNRACATotalSummaryFromPortal.TotalCess) { CDNRACATotalSummary.TotalCessMismatchFlag = CDNRACATotalSummaryFromPortal.TotalCessMismatchFlag = 1; }
                    if (CDNRACATotalSummary.TotalCGST != CDNRACATotalSummaryFromPortal.TotalCGST) { CDNRACATotalSummary.TotalCGSTMismatchFlag = CDNRACATotalSummaryFromPortal.TotalCGSTMismatchFlag = 1; }
                    if (CDNRACATotalSummary.TotalIGST != CDNRACATotalSummaryFromPortal.TotalIGST) { CDNRACATotalSummary.TotalIGSTMismatchFlag = CDNRACATotalSummaryFromPortal.TotalIGSTMismatchFlag = 1; }
                    if (CDNRACATotalSummary.TotalInvoiceNoteVoucherValue != CDNRACATotalSummaryFromPortal.TotalInvoiceNoteVoucherValue) { CDNRACATotalSummary.TotalInvoiceNoteVoucherValueMismatchFlag = CDNRACATotalSummaryFromPortal.TotalInvoiceNoteVoucherValueMismatchFlag = 1; }
                    if (CDNRACATotalSummary.TotalSGST != CDNRACATotalSummaryFromPortal.TotalSGST) { CDNRACATotalSummary.TotalSGSTMismatchFlag = CDNRACATotalSummaryFromPortal.TotalSGSTMismatchFlag = 1; }
                    if (CDNRACATotalSummary.TotalTax != CDNRACATotalSummaryFromPortal.TotalTax) { CDNRACATotalSummary.TotalTaxMismatchFlag = CDNRACATotalSummaryFromPortal.TotalTaxMismatchFlag = 1; }
                    if (CDNRACATotalSummary.TotalTaxableValue != CDNRACATotalSummaryFromPortal.TotalTaxableValue) { CDNRACATotalSummary.TotalTaxableValueMismatchFlag = CDNRACATotalSummaryFromPortal.TotalTaxableValueMismatchFlag = 1; }
                }
                // The amended credit rows are pruned on their own counts. The amended debit test
                // below reads them again, whether or not they were removed here.
                if (DataScheduleOnly == true) { if ((CDNRACATotalSummary?.NoOfRecords ?? "0") == "0") { if ((CDNRACATotalSummaryFromPortal?.NoOfRecords ?? "0") == "0") { Summary.Remove(CDNRACATotalSummary); if (gstr1DownloadData != null) { Summary.Remove(CDNRACATotalSummaryFromPortal); } } } }

                // CDNRADNA
                GSTRSummaryPanelModel CDNRADNATotalSummary = GSTR1Tools.GetCdnraSummary(gstr1SavedData, IncludeRejectedDeletedRecord, IncludeReverseChargeRecord, "D");
                // The amended debit-note pair. Its saved row is added before the portal
                // placeholder is created, which has no effect on order in Summary.
                CDNRADNATotalSummary.Flag = "0";
                Summary.Add(CDNRADNATotalSummary);
                GSTRSummaryPanelModel CDNRADNATotalSummaryFromPortal = new GSTRSummaryPanelModel();
                if (gstr1DownloadData != null)
                {
                    // Replaces the placeholder with the downloaded amended debit-note total when a
                    // download exists.
                    CDNRADNATotalSummaryFromPortal = GSTR1Tools.GetCdnraSummary(gstr1DownloadData, IncludeRejectedDeletedRecord, IncludeReverseChargeRecord, "D");
                    CDNRADNATotalSummaryFromPortal.Flag = "1";
                    Summary.Add(CDNRADNATotalSummaryFromPortal);
                    // Each of the nine checks writes 1 only when the values differ; nothing in
                    // this method ever writes 0.
                    if (CDNRADNATotalSummary.NoOfRecords != CDNRADNATotalSummaryFromPortal.NoOfRecords) { CDNRADNATotalSummary.NoOfRecordsMismatchFlag = CDNRADNATotalSummaryFromPortal.NoOfRecordsMismatchFlag = 1; }
                    if (CDNRADNATotalSummary.NoOfSupplier != CDNRADNATotalSummaryFromPortal.NoOfSupplier) { CDNRADNATotalSummary.NoOfSupplierMismatchFlag = CDNRADNATotalSummaryFromPortal.NoOfSupplierMismatchFlag = 1; }
                    if (CDNRADNATotalSummary.TotalCess != CDNRADNATotalSummaryFromPortal.TotalCess) { CDNRADNATotalSummary.TotalCessMismatchFlag = CDNRADNATotalSummaryFromPortal.TotalCessMismatchFlag = 1; }
                    if (CDNRADNATotalSummary.TotalCGST != CDNRADNATotalSummaryFromPortal.TotalCGST) { CDNRADNATotalSummary.TotalCGSTMismatchFlag = CDNRADNATotalSummaryFromPortal.TotalCGSTMismatchFlag = 1; }
                    if (CDNRADNATotalSummary.TotalIGST != CDNRADNATotalSummaryFromPortal.TotalIGST) { CDNRADNATotalSummary.TotalIGSTMismatchFlag = CDNRADNATotalSummaryFromPortal.TotalIGSTMismatchFlag = 1; }
                    if (CDNRADNATotalSummary.TotalInvoiceNoteVoucherValue != CDNRADNATotalSummaryFromPortal.TotalInvoiceNoteVoucherValue) { CDNRADNATotalSummary.TotalInvoiceNoteVoucherValueMismatchFlag = CDNRADNATotalSummaryFromPortal.TotalInvoiceNoteVoucherValueMismatchFlag = 1; }
                    if (CDNRADNATotalSummary.TotalSGST != CDNRADNATotalSummaryFromPortal.TotalSGST) { CDNRADNATotalSummary.TotalSGSTMismatchFlag = CDNRADNATotalSummaryFromPortal.TotalSGSTMismatchFlag = 1; }
                    if (CDNRADNATotalSummary.TotalTax != CDNRADNATotalSummaryFromPortal.TotalTax) { CDNRADNATotalSummary.TotalTaxMismatchFlag = CDNRADNATotalSummaryFromPortal.TotalTaxMismatchFlag = 1; }
                    if (CDNRADNATotalSummary.TotalTaxableValue != CDNRADNATotalSummaryFromPortal.TotalTaxableValue) { CDNRADNATotalSummary.TotalTaxableValueMismatchFlag = CDNRADNATotalSummaryFromPortal.TotalTaxableValueMismatchFlag = 1; }
                }
                // The amended debit pair is removed only when amended debit and amended credit
                // counts are all "0" in both sources. For example, a saved amended credit count of
                // "1" keeps the empty amended debit rows visible.
                if (DataScheduleOnly == true) { if ((CDNRADNATotalSummary?.NoOfRecords ?? "0") == "0") { if ((CDNRADNATotalSummaryFromPortal?.NoOfRecords ?? "0") == "0") { if ((CDNRACATotalSummary?.NoOfRecords ?? "0") == "0") { if ((CDNRACATotalSummaryFromPortal?.NoOfRecords ?? "0") == "0") { Summary.Remove(CDNRADNATotalSummary); if (gstr1DownloadData != null) { Summary.Remove(CDNRADNATotalSummaryFromPortal); } } } } } }

                // CDNRRCNRA
                if ((gstr1SavedData?.CreditDebitsRegDealerAmedment?.Where(x => x.NoteType == "R")?.Count() > 0) || (gstr1DownloadData?.CreditDebitsRegDealerAmedment?.Where(x => x.NoteType == "R")?.Count() > 0))
                {
                    // Guarded like the unamended "R" block, but it scans the amended lists. For
                    // example, an "R" note only in the unamended list adds rows there and none
                    // here.
                    GSTRSummaryPanelModel CDNRRCNRATotalSummary = GSTR1Tools.GetCdnraSummary(gstr1SavedData, IncludeRejectedDeletedRecord, IncludeReverseChargeRecord, "R");
                    CDNRRCNRATotalSummary.Flag = "0";
                    // The saved amended "R" row is added inside the guard before the download
                    // test, matching the unguarded blocks.
                    Summary.Add(CDNRRCNRATotalSummary);
                    GSTRSummaryPanelModel CDNRRCNRATotalSummaryFromPortal = new GSTRSummaryPanelModel();
                    if (gstr1DownloadData != null)
                    {
                        // The portal amended "R" total uses the same note type, so both rows count
                        // only "R" amendments.
                        CDNRRCNRATotalSummaryFromPortal = GSTR1Tools.GetCdnraSummary(gstr1DownloadData, IncludeRejectedDeletedRecord, IncludeReverseChargeRecord, "R");
                        CDNRRCNRATotalSummaryFromPortal.Flag = "1";
                        Summary.Add(CDNRRCNRATotalSummaryFromPortal);
                        // Compared and flagged the same way as every other pair.
                        if (CDNRRCNRATotalSummary.NoOfRecords != CDNRRCNRATotalSummaryFromPortal.NoOfRecords) { CDNRRCNRATotalSummary.NoOfRecordsMismatchFlag = CDNRRCNRATotalSummaryFromPortal.NoOfRecordsMismatchFlag = 1; }
                        if (CDNRRCNRATotalSummary.NoOfSupplier != CDNRRCNRATotalSummaryFromPortal.NoOfSupplier) { CDNRRCNRATotalSummary.NoOfSupplierMismatchFlag = CDNRRCNRATotalSummaryFromPortal.NoOfSupplierMismatchFlag = 1; }
                        if (CDNRRCNRATotalSummary.TotalCess != CDNRRCNRATotalSummaryFromPortal.TotalCess) { CDNRRCNRATotalSummary.TotalCessMismatchFlag = CDNRRCNRATotalSummaryFromPortal.TotalCessMismatchFlag = 1; }
                        if (CDNRRCNRATotalSummary.TotalCGST != CDNRRCNRATotalSummaryFromPortal.TotalCGST) { CDNRRCNRATotalSummary.TotalCGSTMismatchFlag = CDNRRCNRATotalSummaryFromPortal.TotalCGSTMismatchFlag = 1; }
                        if (CDNRRCNRATotalSummary.TotalIGST != CDNRRCNRATotalSummaryFromPortal.TotalIGST) { CDNRRCNRATotalSummary.TotalIGSTMismatchFlag = CDNRRCNRATotalSummaryFromPortal.TotalIGSTMismatchFlag = 1; }
                        if (CDNRRCNRATotalSummary.TotalInvoiceNoteVoucherValue != CDNRRCNRATotalSummaryFromPortal.TotalInvoiceNoteVoucherValue) { CDNRRCNRATotalSummary.TotalInvoiceNoteVoucherValueMismatchFlag = CDNRRCNRATotalSummaryFromPortal.TotalInvoiceNoteVoucherValueMismatchFlag = 1; }
                        if (CDNRRCNRATotalSummary.TotalSGST != CDNRRCNRATotalSummaryFromPortal.TotalSGST) { CDNRRCNRATotalSummary.TotalSGSTMismatchFlag = CDNRRCNRATotalSummaryFromPortal.TotalSGSTMismatchFlag = 1; }
                        if (CDNRRCNRATotalSummary.TotalTax != CDNRRCNRATotalSummaryFromPortal.TotalTax) { CDNRRCNRATotalSummary.TotalTaxMismatchFlag = CDNRRCNRATotalSummaryFromPortal.TotalTaxMismatchFlag = 1; }
                        if (CDNRRCNRATotalSummary.TotalTaxableValue != CDNRRCNRATotalSummaryFromPortal.TotalTaxableValue) { CDNRRCNRATotalSummary.TotalTaxableValueMismatchFlag = CDNRRCNRATotalSummaryFromPortal.TotalTaxableValueMismatchFlag = 1; }
                    }
                    // Pruned on its own two counts only, with no cross-check against the other
                    // amended note types.
                    if (DataScheduleOnly == true) { if ((CDNRRCNRATotalSummary?.NoOfRecords ?? "0") == "0") { if ((CDNRRCNRATotalSummaryFromPortal?.NoOfRecords ?? "0") == "0") { Summary.Remove(CDNRRCNRATotalSummary); if (gstr1DownloadData != null) { Summary.Remove(CDNRRCNRATotalSummaryFromPortal); } } } }
                }

                // CDNRDTLDA
                GSTRSummaryPanelModel CDNRDTLDATotalSummary = GSTR1Tools.GetCdnraSummary(gstr1SavedData, IncludeRejectedDeletedRecord, IncludeReverseChargeRecord);
                // The untyped amended pair; the helper's default note type applies, as in the
                // unamended untyped block.
                CDNRDTLDATotalSummary.Flag = "0";
                Summary.Add(CDNRDTLDATotalSummary);
                GSTRSummaryPanelModel CDNRDTLDATotalSummaryFromPortal = new GSTRSummaryPanelModel();
                if (gstr1DownloadData != null)
                {
                    // The download-side untyped amended total, built with identical options.
                    CDNRDTLDATotalSummaryFromPortal = GSTR1Tools.GetCdnraSummary(gstr1DownloadData, IncludeRejectedDeletedRecord, IncludeReverseChargeRecord);
                    CDNRDTLDATotalSummaryFromPortal.Flag = "1";
                    Summary.Add(CDNRDTLDATotalSummaryFromPortal);
                    // As elsewhere, a differing count marks both rows so the view can highlight
                    // the pair.
                    if (CDNRDTLDATotalSummary.NoOfRecords != CDNRDTLDATotalSummaryFromPortal.NoOfRecords) { CDNRDTLDATotalSummary.NoOfRecordsMismatchFlag = CDNRDTLDATotalSummaryFromPortal.NoOfRecordsMismatchFlag = 1; }
                    if (CDNRDTLDATotalSummary.NoOfSupplier != CDNRDTLDATotalSummaryFromPortal.NoOfSupplier) { CDNRDTLDATotalSummary.NoOfSupplierMismatchFlag = CDNRDTLDATotalSummaryFromPortal.NoOfSupplierMismatchFlag = 1; }
                    if (CDNRDTLDATotalSummary.TotalCess != CDNRDTLDATotalSummaryFromPortal.TotalCess) { CDNRDTLDATotalSummary.TotalCessMismatchFlag = CDNRDTLDATotalSummaryFromPortal.TotalCessMismatchFlag = 1; }
                    if (CDNRDTLDATotalSummary.TotalCGST != CDNRDTLDATotalSummaryFromPortal.TotalCGST) { CDNRDTLDATotalSummary.TotalCGSTMismatchFlag = CDNRDTLDATotalSummaryFromPortal.TotalCGSTMismatchFlag = 1; }
                    if (CDNRDTLDATotalSummary.TotalIGST != CDNRDTLDATotalSummaryFromPortal.TotalIGST) { CDNRDTLDATotalSummary.TotalIGSTMismatchFlag = CDNRDTLDATotalSummaryFromPortal.TotalIGSTMismatchFlag = 1; }
                    if (CDNRDTLDATotalSummary.TotalInvoiceNoteVoucherValue != CDNRDTLDATotalSummaryFromPortal.TotalInvoiceNoteVoucherValue) { CDNRDTLDATotalSummary.TotalInvoiceNoteVoucherValueMismatchFlag = CDNRDTLDATotalSummaryFromPortal.TotalInvoiceNoteVoucherValueMismatchFlag = 1; }
                    if (CDNRDTLDATotalSummary.TotalSGST != CDNRDTLDATotalSummaryFromPortal.TotalSGST) { CDNRDTLDATotalSummary.TotalSGSTMismatchFlag = CDNRDTLDATotalSummaryFromPortal.TotalSGSTMismatchFlag = 1; }
                    if (CDNRDTLDATotalSummary.TotalTax != CDNRDTLDATotalSummaryFromPortal.TotalTax) { CDNRDTLDATotalSummary.TotalTaxMismatchFlag = CDNRDTLDATotalSummaryFromPortal.TotalTaxMismatchFlag = 1; }
                    if (CDNRDTLDATotalSummary.TotalTaxableValue != CDNRDTLDATotalSummaryFromPortal.TotalTaxableValue) { CDNRDTLDATotalSummary.TotalTaxableValueMismatchFlag = CDNRDTLDATotalSummaryFromPortal.TotalTaxableValueMismatchFlag = 1; }
                }
                // For example, a saved "0" and a portal "0" remove both untyped amended rows when
                // the option is on.
                if (DataScheduleOnly == true) { if ((CDNRDTLDATotalSummary?.NoOfRecords ?? "0") == "0") { if ((CDNRDTLDATotalSummaryFromPortal?.NoOfRecords ?? "0") == "0") { Summary.Remove(CDNRDTLDATotalSummary); if (gstr1DownloadData != null) { Summary.Remove(CDNRDTLDATotalSummaryFromPortal); } } } }

                // CDNURCDR
                GSTRSummaryPanelModel CDNURCDRTotalSummary = GSTR1Tools.GetCdnurSummary(gstr1SavedData, IncludeRejectedDeletedRecord,"C");
                // The CDNUR helpers take the rejected/deleted option and a note type but no
                // reverse-charge option. The note types follow the same order as before: "C", "D",
                // "R" inside a guard, then none.
                GSTRSummaryPanelModel CDNURCDRTotalSummaryFromPortal = new GSTRSummaryPanelModel();
                // Saved row tagged "0" and added before the portal test, as in every block.
                CDNURCDRTotalSummary.Flag = "0";
                Summary.Add(CDNURCDRTotalSummary);
                if (gstr1DownloadData != null)
                {
                    // The portal credit-note total for the unregistered-dealer lists, built with
                    // the same note type.
                    CDNURCDRTotalSummaryFromPortal = GSTR1Tools.GetCdnurSummary(gstr1DownloadData, IncludeRejectedDeletedRecord, "C");
                    CDNURCDRTotalSummaryFromPortal.Flag = "1";
                    Summary.Add(CDNURCDRTotalSummaryFromPortal);
                    // Compared only with its saved twin. The debit pair below reads these counts
                    // again for its own pruning.
                    if (CDNURCDRTotalSummary.NoOfRecords != CDNURCDRTotalSummaryFromPortal.NoOfRecords) { CDNURCDRTotalSummary.NoOfRecordsMismatchFlag = CDNURCDRTotalSummaryFromPortal.NoOfRecordsMismatchFlag = 1; }
                    if (CDNURCDRTotalSummary.NoOfSupplier != CDNURCDRTotalSummaryFromPortal.NoOfSupplier) { CDNURCDRTotalSummary.NoOfSupplierMismatchFlag = CDNURCDRTotalSummaryFromPortal.NoOfSupplierMismatchFlag = 1; }
                    if (CDNURCDRTotalSummary.TotalCess != CDNURCDRTotalSummaryFromPortal.TotalCess) { CDNURCDRTotalSummary.TotalCessMismatchFlag = CDNURCDRTotalSummaryFromPortal.TotalCessMismatchFlag = 1; }
                    if (CDNURCDRTotalSummary.TotalCGST != CDNURCDRTotalSummaryFromPortal.TotalCGST) { CDNURCDRTotalSummary.TotalCGSTMismatchFlag = CDNURCDRTotalSummaryFromPortal.TotalCGSTMismatchFlag = 1; }
                    if (CDNURCDRTotalSummary.TotalIGST != CDNURCDRTotalSummaryFromPortal.TotalIGST) { CDNURCDRTotalSummary.TotalIGSTMismatchFlag = CDNURCDRTotalSummaryFromPortal.TotalIGSTMismatchFlag = 1; }
                    if (CDNURCDRTotalSummary.TotalInvoiceNoteVoucherValue != CDNURCDRTotalSummaryFromPortal.TotalInvoiceNoteVoucherValue) { CDNURCDRTotalSummary.TotalInvoiceNoteVoucherValueMismatchFlag = CDNURCDRTotalSummaryFromPortal.TotalInvoiceNoteVoucherValueMismatchFlag = 1; }
                    if (CDNURCDRTotalSummary.TotalSGST != CDNURCDRTotalSummaryFromPortal.TotalSGST) { CDNURCDRTotalSummary.TotalSGSTMismatchFlag = CDNURCDRTotalSummaryFromPortal.TotalSGSTMismatchFlag = 1; }
                    if (CDNURCDRTotalSummary.TotalTax != CDNURCDRTotalSummaryFromPortal.TotalTax) { CDNURCDRTotalSummary.TotalTaxMismatchFlag = CDNURCDRTotalSummaryFromPortal.TotalTaxMismatchFlag = 1; }
                    if (CDNURCDRTotalSummary.TotalTaxableValue != CDNURCDRTotalSummaryFromPortal.TotalTaxableValue) { CDNURCDRTotalSummary.TotalTaxableValueMismatchFlag = CDNURCDRTotalSummaryFromPortal.TotalTaxableValueMismatchFlag = 1; }
                }
                // Pruned on its own counts. The debit block reads these objects afterwards
                // regardless of whether they were removed.
                if (DataScheduleOnly == true) { if ((CDNURCDRTotalSummary?.NoOfRecords ?? "0") == "0") { if ((CDNURCDRTotalSummaryFromPortal?.NoOfRecords ?? "0") == "0") { Summary.Remove(CDNURCDRTotalSummary); if (gstr1DownloadData != null) { Summary.Remove(CDNURCDRTotalSummaryFromPortal); } } } }

                // CDNURDNR
                GSTRSummaryPanelModel CDNURDNRTotalSummary = GSTR1Tools.GetCdnurSummary(gstr1SavedData, IncludeRejectedDeletedRecord, "D");
                // Unlike the CDNR debit block, the portal variable here starts as a blank model
                // rather than null.
                GSTRSummaryPanelModel CDNURDNRTotalSummaryFromPortal = new GSTRSummaryPanelModel();
                CDNURDNRTotalSummary.Flag = "0";
                Summary.Add(CDNURDNRTotalSummary);
                if (gstr1DownloadData != null)
                {
                    // The downloaded debit-note total for the same lists, replacing the
                    // placeholder.
                    CDNURDNRTotalSummaryFromPortal = GSTR1Tools.GetCdnurSummary(gstr1DownloadData, IncludeRejectedDeletedRecord, "D");
                    CDNURDNRTotalSummaryFromPortal.Flag = "1";
                    Summary.Add(CDNURDNRTotalSummaryFromPortal);
                    // Flags both debit rows on a count difference; credit-note flags above are
                    // unaffected.
                    if (CDNURDNRTotalSummary.NoOfRecords != CDNURDNRTotalSummaryFromPortal.NoOfRecords) { CDNURDNRTotalSummary.NoOfRecordsMismatchFlag = CDNURDNRTotalSummaryFromPortal.NoOfRecordsMismatchFlag = 1; }
                    if (CDNURDNRTotalSummary.NoOfSupplier != CDNURDNRTotalSummaryFromPortal.NoOfSupplier) { CDNURDNRTotalSummary.NoOfSupplierMismatchFlag = CDNURDNRTotalSummaryFromPortal.NoOfSupplierMismatchFlag = 1; }
                    if (CDNURDNRTotalSummary.TotalCess != CDNURDNRTotalSummaryFromPortal.TotalCess) { CDNURDNRTotalSummary.TotalCessMismatchFlag = CDNURDNRTotalSummaryFromPortal.TotalCessMismatchFlag = 1; }
                    if (CDNURDNRTotalSummary.TotalCGST != CDNURDNRTotalSummaryFromPortal.TotalCGST) { CDNURDNRTotalSummary.TotalCGSTMismatchFlag = CDNURDNRTotalSummaryFromPortal.TotalCGSTMismatchFlag = 1; }
                    if (CDNURDNRTotalSummary.TotalIGST != CDNURDNRTotalSummaryFromPortal.TotalIGST) { CDNURDNRTotalSummary.TotalIGSTMismatchFlag = CDNURDNRTotalSummaryFromPortal.TotalIGSTMismatchFlag = 1; }
                    if (CDNURDNRTotalSummary.TotalInvoiceNoteVoucherValue != CDNURDNRTotalSummaryFromPortal.TotalInvoiceNoteVoucherValue) { CDNURDNRTotalSummary.TotalInvoiceNoteVoucherValueMismatchFlag = CDNURDNRTotalSummaryFromPortal.TotalInvoiceNoteVoucherValueMismatchFlag = 1; }
                    if (CDNURDNRTotalSummary.TotalSGST != CDNURDNRTotalSummaryFromPortal.TotalSGST) { CDNURDNRTotalSummary.TotalSGSTMismatchFlag = CDNURDNRTotalSummaryFromPortal.TotalSGSTMismatchFlag = 1; }
                    if (CDNURDNRTotalSummary.TotalTax != CDNURDNRTotalSummaryFromPortal.TotalTax) { CDNURDNRTotalSummary.TotalTaxMismatchFlag = CDNURDNRTotalSummaryFromPortal.TotalTaxMismatchFlag = 1; }
                    if (CDNURDNRTotalSummary.TotalTaxableValue != CDNURDNRTotalSummaryFromPortal.TotalTaxableValue) { CDNURDNRTotalSummary.TotalTaxableValueMismatchFlag = CDNURDNRTotalSummaryFromPortal.TotalTaxableValueMismatchFlag = 1; }
                }
                // Debit rows go only when CDNUR credit and debit counts are all "0" in both
                // sources. With no download, both portal objects are placeholders, so the result
                // depends on their own NoOfRecords values rather than on the null fallback.
                if (DataScheduleOnly == true) { if ((CDNURCDRTotalSummary?.NoOfRecords ?? "0") == "0") { if ((CDNURDNRTotalSummary?.NoOfRecords ?? "0") == "0") { if ((CDNURCDRTotalSummaryFromPortal?.NoOfRecords ?? "0") == "0") { if ((CDNURDNRTotalSummaryFromPortal?.NoOfRecords ?? "0") == "0") { Summary.Remove(CDNURDNRTotalSummary); if (gstr1DownloadData != null) { Summary.Remove(CDNURDNRTotalSummaryFromPortal); } } } } } }

                // CDNURRCNR
                if (gstr1SavedData?.CreditDebitsUnRegDealer?.Where(x => x.NoteType == "R")?.Count() > 0 || gstr1DownloadData?.CreditDebitsUnRegDealer?.Where(x => x.NoteType == "R")?.Count() > 0)
                {
                    // The pair exists only when at least one "R" note is in either
                    // unregistered-dealer list. A null record or list counts as none, so both
                    // nulls skip the block entirely.
                    GSTRSummaryPanelModel CDNURRCNRTotalSummary = GSTR1Tools.GetCdnurSummary(gstr1SavedData, IncludeRejectedDeletedRecord, "R");
                    CDNURRCNRTotalSummary.Flag = "0";
                    Summary.Add(CDNURRCNRTotalSummary);
                    // Placeholder for the case where the guard passed on saved data alone and
                    // nothing was downloaded.
                    GSTRSummaryPanelModel CDNURRCNRTotalSummaryFromPortal = new GSTRSummaryPanelModel();
                    if (gstr1DownloadData != null)
                    {
                        // Built from the downloaded record only inside the download test.
                        CDNURRCNRTotalSummaryFromPortal = GSTR1Tools.GetCdnurSummary(gstr1DownloadData, IncludeRejectedDeletedRecord, "R");
                        CDNURRCNRTotalSummaryFromPortal.Flag = "1";
                        Summary.Add(CDNURRCNRTotalSummaryFromPortal);
                        // The usual field-by-field comparison of the two "R" totals.
                        if (CDNURRCNRTotalSummary.NoOfRecords != CDNURRCNRTotalSummaryFromPortal.NoOfRecords) { CDNURRCNRTotalSummary.NoOfRecordsMismatchFlag = CDNURRCNRTotalSummaryFromPortal.NoOfRecordsMismatchFlag = 1; }
                        if (CDNURRCNRTotalSummary.NoOfSupplier != CDNURRCNRTotalSummaryFromPortal.NoOfSupplier) { CDNURRCNRTotalSummary.NoOfSupplierMismatchFlag = CDNURRCNRTotalSummaryFromPortal.NoOfSupplierMismatchFlag = 1; }
                        if (CDNURRCNRTotalSummary.TotalCess != CDNURRCNRTotalSummaryFromPortal.TotalCess) { CDNURRCNRTotalSummary.TotalCessMismatchFlag = CDNURRCNRTotalSummaryFromPortal.TotalCessMismatchFlag = 1; }
                        if (CDNURRCNRTotalSummary.TotalCGST != CDNURRCNRTotalSummaryFromPortal.TotalCGST) { CDNURRCNRTotalSummary.TotalCGSTMismatchFlag = CDNURRCNRTotalSummaryFromPortal.TotalCGSTMismatchFlag = 1; }
                        if (CDNURRCNRTotalSummary.TotalIGST != CDNURRCNRTotalSummaryFromPortal.TotalIGST) { CDNURRCNRTotalSummary.TotalIGSTMismatchFlag = CDNURRCNRTotalSummaryFromPortal.TotalIGSTMismatchFlag = 1; }
                        if (CDNURRCNRTotalSummary.TotalInvoiceNoteVoucherValue != CDNURRCNRTotalSummaryFromPortal.TotalInvoiceNoteVoucherValue) { CDNURRCNRTotalSummary.TotalInvoiceNoteVoucherValueMismatchFlag = CDNURRCNRTotalSummaryFromPortal.TotalInvoiceNoteVoucherValueMismatchFlag = 1; }
                        if (CDNURRCNRTotalSummary.TotalSGST != CDNURRCNRTotalSummaryFromPortal.TotalSGST) { CDNURRCNRTotalSummary.TotalSGSTMismatchFlag = CDNURRCNRTotalSummaryFromPortal.TotalSGSTMismatchFlag = 1; }
                        if (CDNURRCNRTotalSummary.TotalTax != CDNURRCNRTotalSummaryFromPortal.TotalTax) { CDNURRCNRTotalSummary.TotalTaxMismatchFlag = CDNURRCNRTotalSummaryFromPortal.TotalTaxMismatchFlag = 1; }
                        if (CDNURRCNRTotalSummary.TotalTaxableValue != CDNURRCNRTotalSummaryFromPortal.TotalTaxableValue) { CDNURRCNRTotalSummary.TotalTaxableValueMismatchFlag = CDNURRCNRTotalSummaryFromPortal.TotalTaxableValueMismatchFlag = 1; }
                    }
                    // Pruned on this pair's own counts.
                    if (DataScheduleOnly == true) { if ((CDNURRCNRTotalSummary?.NoOfRecords ?? "0") == "0") { if ((CDNURRCNRTotalSummaryFromPortal?.NoOfRecords ?? "0") == "0") { Summary.Remove(CDNURRCNRTotalSummary); if (gstr1DownloadData != null) { Summary.Remove(CDNURRCNRTotalSummaryFromPortal); } } } }
                }

                // CDNURDTLD
                GSTRSummaryPanelModel CDNURDTLDTotalSummary = GSTR1Tools.GetCdnurSummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                // Untyped CDNUR totals, using the helper's default note type.
                GSTRSummaryPanelModel CDNURDTLDTotalSummaryFromPortal = new GSTRSummaryPanelModel();
                CDNURDTLDTotalSummary.Flag = "0";
                Summary.Add(CDNURDTLDTotalSummary);
                if (gstr1DownloadData != null)
                {
                    // The download-side untyped total.
                    CDNURDTLDTotalSummaryFromPortal = GSTR1Tools.GetCdnurSummary(gstr1DownloadData, IncludeRejectedDeletedRecord);
                    CDNURDTLDTotalSummaryFromPortal.Flag = "1";
                    Summary.Add(CDNURDTLDTotalSummaryFromPortal);
                    // Count differences flag both rows.
                    if (CDNURDTLDTotalSummary.NoOfRecords != CDNURDTLDTotalSummaryFromPortal.NoOfRecords) { CDNURDTLDTotalSummary.NoOfRecordsMismatchFlag = CDNURDTLDTotalSummaryFromPortal.NoOfRecordsMismatchFlag = 1; }
                    if (CDNURDTLDTotalSummary.NoOfSupplier != CDNURDTLDTotalSummaryFromPortal.NoOfSupplier) { CDNURDTLDTotalSummary.NoOfSupplierMismatchFlag = CDNURDTLDTotalSummaryFromPortal.NoOfSupplierMismatchFlag = 1; }
                    if (CDNURDTLDTotalSummary.TotalCess != CDNURDTLDTotalSummaryFromPortal.TotalCess) { CDNURDTLDTotalSummary.TotalCessMismatchFlag = CDNURDTLDTotalSummaryFromPortal.TotalCessMismatchFlag = 1; }
                    if (CDNURDTLDTotalSummary.TotalCGST != CDNURDTLDTotalSummaryFromPortal.TotalCGST) { CDNURDTLDTotalSummary.TotalCGSTMismatchFlag = CDNURDTLDTotalSummaryFromPortal.TotalCGSTMismatchFlag = 1; }
                    if (CDNURDTLDTotalSummary.TotalIGST != CDNURDTLDTotalSummaryFromPortal.TotalIGST) { CDNURDTLDTotalSummary.TotalIGSTMismatchFlag = CDNURDTLDTotalSummaryFromPortal.TotalIGSTMismatchFlag = 1; }
                    if (CDNURDTLDTotalSummary.TotalInvoiceNoteVoucherValue != CDNURDTLDTotalSummaryFromPortal.TotalInvoiceNoteVoucherValue) { CDNURDTLDTotalSummary.TotalInvoiceNoteVoucherValueMismatchFlag = CDNURDTLDTotalSummaryFromPortal.TotalInvoiceNoteVoucherValueMismatchFlag = 1; }
                    if (CDNURDTLDTotalSummary.TotalSGST != CDNURDTLDTotalSummaryFromPortal.TotalSGST) { CDNURDTLDTotalSummary.TotalSGSTMismatchFlag = CDNURDTLDTotalSummaryFromPortal.TotalSGSTMismatchFlag = 1; }
                    if (CDNURDTLDTotalSummary.TotalTax != CDNURDTLDTotalSummaryFromPortal.TotalTax) { CDNURDTLDTotalSummary.TotalTaxMismatchFlag = CDNURDTLDTotalSummaryFromPortal.TotalTaxMismatchFlag = 1; }
                    if (CDNURDTLDTotalSummary.TotalTaxableValue != CDNURDTLDTotalSummaryFromPortal.TotalTaxableValue) { CDNURDTLDTotalSummary.TotalTaxableValueMismatchFlag = CDNURDTLDTotalSummaryFromPortal.TotalTaxableValueMismatchFlag = 1; }
                }
                // For example, saved "0" and no download with a placeholder reading "0" removes
                // only the saved row, because the portal row was never added.
                if (DataScheduleOnly == true) { if ((CDNURDTLDTotalSummary?.NoOfRecords ?? "0") == "0") { if ((CDNURDTLDTotalSummaryFromPortal?.NoOfRecords ?? "0") == "0") { Summary.Remove(CDNURDTLDTotalSummary); if (gstr1DownloadData != null) { Summary.Remove(CDNURDTLDTotalSummaryFromPortal); } } } }

                // CDNURACDR
                GSTRSummaryPanelModel CDNURACDRTotalSummary = GSTR1Tools.GetCdnuraSummary(gstr1SavedData, IncludeRejectedDeletedRecord,"C");
                // Amended CDNUR pairs, built through GetCdnuraSummary with the same note-type
                // sequence as the unamended ones.
                GSTRSummaryPanelModel CDNURACDRTotalSummaryFromPortal = new GSTRSummaryPanelModel();
                CDNURACDRTotalSummary.Flag = "0";
                Summary.Add(CDNURACDRTotalSummary);
                if (gstr1DownloadData != null)
                {
                    // Downloaded amended credit-note total, built with the matching note type.
                    CDNURACDRTotalSummaryFromPortal = GSTR1Tools.GetCdnuraSummary(gstr1DownloadData, IncludeRejectedDeletedRecord,"C");
                    CDNURACDRTotalSummaryFromPortal.Flag = "1";
                    Summary.Add(CDNURACDRTotalSummaryFromPortal);
                    // Only amended credit notes are compared here.
                    if (CDNURACDRTotalSummary.NoOfRecords != CDNURACDRTotalSummaryFromPortal.NoOfRecords) { CDNURACDRTotalSummary.NoOfRecordsMismatchFlag = CDNURACDRTotalSummaryFromPortal.NoOfRecordsMismatchFlag = 1; }
                    if (CDNURACDRTotalSummary.NoOfSupplier != CDNURACDRTotalSummaryFromPortal.NoOfSupplier) { CDNURACDRTotalSummary.NoOfSupplierMismatchFlag = CDNURACDRTotalSummaryFromPortal.NoOfSupplierMismatchFlag = 1; }
                    if (CDNURACDRTotalSummary.TotalCess != CDNURACDRTotalSummaryFromPortal.TotalCess) { CDNURACDRTotalSummary.TotalCessMismatchFlag = CDNURACDRTotalSummaryFromPortal.TotalCessMismatchFlag = 1; }
                    if (CDNURACDRTotalSummary.TotalCGST != CDNURACDRTotalSummaryFromPortal.TotalCGST) { CDNURACDRTotalSummary.TotalCGSTMismatchFlag = CDNURACDRTotalSummaryFromPortal.TotalCGSTMismatchFlag = 1; }
                    if (CDNURACDRTotalSummary.TotalIGST != CDNURACDRTotalSummaryFromPortal.TotalIGST) { CDNURACDRTotalSummary.TotalIGSTMismatchFlag = CDNURACDRTotalSummaryFromPortal.TotalIGSTMismatchFlag = 1; }
                    if (CDNURACDRTotalSummary.TotalInvoiceNoteVoucherValue != CDNURACDRTotalSummaryFromPortal.TotalInvoiceNoteVoucherValue) { CDNURACDRTotalSummary.TotalInvoiceNoteVoucherValueMismatchFlag = CDNURACDRTotalSummaryFromPortal.TotalInvoiceNoteVoucherValueMismatchFlag = 1; }
                    if (CDNURACDRTotalSummary.TotalSGST != CDNURACDRTotalSummaryFromPortal.TotalSGST) { CDNURACDRTotalSummary.TotalSGSTMismatchFlag = CDNURACDRTotalSummaryFromPortal.TotalSGSTMismatchFlag = 1; }
                    if (CDNURACDRTotalSummary.TotalTax != CDNURACDRTotalSummaryFromPortal.TotalTax) { CDNURACDRTotalSummary.TotalTaxMismatchFlag = CDNURACDRTotalSummaryFromPortal.TotalTaxMismatchFlag = 1; }
                    if (CDNURACDRTotalSummary.TotalTaxableValue != CDNURACDRTotalSummaryFromPortal.TotalTaxableValue) { CDNURACDRTotalSummary.TotalTaxableValueMismatchFlag = CDNURACDRTotalSummaryFromPortal.TotalTaxableValueMismatchFlag = 1; }
                }
                // Pruned independently. The amended debit test below re-reads these counts.
                if (DataScheduleOnly == true) { if ((CDNURACDRTotalSummary?.NoOfRecords ?? "0") == "0") { if ((CDNURACDRTotalSummaryFromPortal?.NoOfRecords ?? "0") == "0") { Summary.Remove(CDNURACDRTotalSummary); if (gstr1DownloadData != null) { Summary.Remove(CDNURACDRTotalSummaryFromPortal); } } } }

                // CDNURADNR
                GSTRSummaryPanelModel CDNURADNRTotalSummary = GSTR1Tools.GetCdnuraSummary(gstr1SavedData, IncludeRejectedDeletedRecord, "D");
                // Amended debit-note pair with a blank portal placeholder.
                GSTRSummaryPanelModel CDNURADNRTotalSummaryFromPortal = new GSTRSummaryPanelModel();
                CDNURADNRTotalSummary.Flag = "0";
                Summary.Add(CDNURADNRTotalSummary);
                if (gstr1DownloadData != null)
                {
                    // Replaced by the downloaded total when a download exists.
                    CDNURADNRTotalSummaryFromPortal = GSTR1Tools.GetCdnuraSummary(gstr1DownloadData, IncludeRejectedDeletedRecord, "D");
                    CDNURADNRTotalSummaryFromPortal.Flag = "1";
                    Summary.Add(CDNURADNRTotalSummaryFromPortal);
                    // Flags both rows on any count difference.
                    if (CDNURADNRTotalSummary.NoOfRecords != CDNURADNRTotalSummaryFromPortal.NoOfRecords) { CDNURADNRTotalSummary.NoOfRecordsMismatchFlag = CDNURADNRTotalSummaryFromPortal.NoOfRecordsMismatchFlag = 1; }
                    if (CDNURADNRTotalSummary.NoOfSupplier != CDNURADNRTotalSummaryFromPortal.NoOfSupplier) { CDNURADNRTotalSummary.NoOfSupplierMismatchFlag = CDNURADNRTotalSummaryFromPortal.NoOfSupplierMismatchFlag = 1; }
                    if (CDNURADNRTotalSummary.TotalCess != CDNURADNRTotalSummaryFromPortal.TotalCess) { CDNURADNRTotalSummary.TotalCessMismatchFlag = CDNURADNRTotalSummaryFromPortal.TotalCessMismatchFlag = 1; }
                    if (CDNURADNRTotalSummary.TotalCGST != CDNURADNRTotalSummaryFromPortal.TotalCGST) { CDNURADNRTotalSummary.TotalCGSTMismatchFlag = CDNURADNRTotalSummaryFromPortal.TotalCGSTMismatchFlag = 1; }
                    if (CDNURADNRTotalSummary.TotalIGST != CDNURADNRTotalSummaryFromPortal.TotalIGST) { CDNURADNRTotalSummary.TotalIGSTMismatchFlag = CDNURADNRTotalSummaryFromPortal.TotalIGSTMismatchFlag = 1; }
                    if (CDNURADNRTotalSummary.TotalInvoiceNoteVoucherValue != CDNURADNRTotalSummaryFromPortal.TotalInvoiceNoteVoucherValue) { CDNURADNRTotalSummary.TotalInvoiceNoteVoucherValueMismatchFlag = CDNURADNRTotalSummaryFromPortal.TotalInvoiceNoteVoucherValueMismatchFlag = 1; }
                    if (CDNURADNRTotalSummary.TotalSGST != CDNURADNRTotalSummaryFromPortal.TotalSGST) { CDNURADNRTotalSummary.TotalSGSTMismatchFlag = CDNURADNRTotalSummaryFromPortal.TotalSGSTMismatchFlag = 1; }
                    if (CDNURADNRTotalSummary.TotalTax != CDNURADNRTotalSummaryFromPortal.TotalTax) { CDNURADNRTotalSummary.TotalTaxMismatchFlag = CDNURADNRTotalSummaryFromPortal.TotalTaxMismatchFlag = 1; }
                    if (CDNURADNRTotalSummary.TotalTaxableValue != CDNURADNRTotalSummaryFromPortal.TotalTaxableValue) { CDNURADNRTotalSummary.TotalTaxableValueMismatchFlag = CDNURADNRTotalSummaryFromPortal.TotalTaxableValueMismatchFlag = 1; }
                }
                // Removed only when amended credit and amended debit counts are all "0" in both
                // sources. For example, a portal amended credit count of "2" keeps the empty
                // amended debit rows.
                if (DataScheduleOnly == true) { if ((CDNURADNRTotalSummary?.NoOfRecords ?? "0") == "0") { if ((CDNURADNRTotalSummaryFromPortal?.NoOfRecords ?? "0") == "0") { if ((CDNURACDRTotalSummary?.NoOfRecords ?? "0") == "0") { if ((CDNURACDRTotalSummaryFromPortal?.NoOfRecords ?? "0") == "0") { Summary.Remove(CDNURADNRTotalSummary); if (gstr1DownloadData != null) { Summary.Remove(CDNURADNRTotalSummaryFromPortal); } } } } } }

                // CDNURARCNR
                if (gstr1SavedData?.CreditDebitsUnRegDealerAmedment?.Where(x => x.NoteType == "R")?.Count() > 0 || gstr1DownloadData?.CreditDebitsUnRegDealerAmedment?.Where(x => x.NoteType == "R")?.Count() > 0)
                {
                    // Guarded by "R" notes in the amended unregistered-dealer lists of either
                    // record. Without any, no rows are added.
                    GSTRSummaryPanelModel CDNURARCNRTotalSummary = GSTR1Tools.GetCdnuraSummary(gstr1SavedData, IncludeRejectedDeletedRecord,"R");
                    GSTRSummaryPanelModel CDNURARCNRTotalSummaryFromPortal = new GSTRSummaryPanelModel();
                    CDNURARCNRTotalSummary.Flag = "0";
                    // The saved row goes in first, even if only the downloaded record had "R"
                    // notes.
                    Summary.Add(CDNURARCNRTotalSummary);
                    if (gstr1DownloadData != null)
                    {
                        // The downloaded amended "R" total.
                        CDNURARCNRTotalSummaryFromPortal = GSTR1Tools.GetCdnuraSummary(gstr1DownloadData, IncludeRejectedDeletedRecord,"R");
                        CDNURARCNRTotalSummaryFromPortal.Flag = "1";
                        Summary.Add(CDNURARCNRTotalSummaryFromPortal);
                        // Compared field by field as elsewhere.
                        if (CDNURARCNRTotalSummary.NoOfRecords != CDNURARCNRTotalSummaryFromPortal.NoOfRecords) { CDNURARCNRTotalSummary.NoOfRecordsMismatchFlag = CDNURARCNRTotalSummaryFromPortal.NoOfRecordsMismatchFlag = 1; }
                        if (CDNURARCNRTotalSummary.NoOfSupplier != CDNURARCNRTotalSummaryFromPortal.NoOfSupplier) { CDNURARCNRTotalSummary.NoOfSupplierMismatchFlag = CDNURARCNRTotalSummaryFromPortal.NoOfSupplierMismatchFlag = 1; }
                        if (CDNURARCNRTotalSummary.TotalCess != CDNURARCNRTotalSummaryFromPortal.TotalCess) { CDNURARCNRTotalSummary.TotalCessMismatchFlag = CDNURARCNRTotalSummaryFromPortal.TotalCessMismatchFlag = 1; }
                        if (CDNURARCNRTotalSummary.TotalCGST != CDNURARCNRTotalSummaryFromPortal.TotalCGST) { CDNURARCNRTotalSummary.TotalCGSTMismatchFlag = CDNURARCNRTotalSummaryFromPortal.TotalCGSTMismatchFlag = 1; }
                        if (CDNURARCNRTotalSummary.TotalIGST != CDNURARCNRTotalSummaryFromPortal.TotalIGST) { CDNURARCNRTotalSummary.TotalIGSTMismatchFlag = CDNURARCNRTotalSummaryFromPortal.TotalIGSTMismatchFlag = 1; }
                        if (CDNURARCNRTotalSummary.TotalInvoiceNoteVoucherValue != CDNURARCNRTotalSummaryFromPortal.TotalInvoiceNoteVoucherValue) { CDNURARCNRTotalSummary.TotalInvoiceNoteVoucherValueMismatchFlag = CDNURARCNRTotalSummaryFromPortal.TotalInvoiceNoteVoucherValueMismatchFlag = 1; }
                        if (CDNURARCNRTotalSummary.TotalSGST != CDNURARCNRTotalSummaryFromPortal.TotalSGST) { CDNURARCNRTotalSummary.TotalSGSTMismatchFlag = CDNURARCNRTotalSummaryFromPortal.TotalSGSTMismatchFlag = 1; }
                        if (CDNURARCNRTotalSummary.TotalTax != CDNURARCNRTotalSummaryFromPortal.TotalTax) { CDNURARCNRTotalSummary.TotalTaxMismatchFlag = CDNURARCNRTotalSummaryFromPortal.TotalTaxMismatchFlag = 1; }
                        if (CDNURARCNRTotalSummary.TotalTaxableValue != CDNURARCNRTotalSummaryFromPortal.TotalTaxableValue) { CDNURARCNRTotalSummary.TotalTaxableValueMismatchFlag = CDNURARCNRTotalSummaryFromPortal.TotalTaxableValueMismatchFlag = 1; }
                    }
                    // Pruned on its own counts.
                    if (DataScheduleOnly == true) { if ((CDNURARCNRTotalSummary?.NoOfRecords ?? "0") == "0") { if ((CDNURARCNRTotalSummaryFromPortal?.NoOfRecords ?? "0") == "0") { Summary.Remove(CDNURARCNRTotalSummary); if (gstr1DownloadData != null) { Summary.Remove(CDNURARCNRTotalSummaryFromPortal); } } } }
                }

                // CDNURADTLD
                GSTRSummaryPanelModel CDNURADTLDTotalSummary = GSTR1Tools.GetCdnuraSummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                // Untyped amended CDNUR pair.
                GSTRSummaryPanelModel CDNURADTLDTotalSummaryFromPortal = new GSTRSummaryPanelModel();
                CDNURADTLDTotalSummary.Flag = "0";
                Summary.Add(CDNURADTLDTotalSummary);
                if (gstr1DownloadData != null)
                {
                    // Download-side untyped amended total.
                    CDNURADTLDTotalSummaryFromPortal = GSTR1Tools.GetCdnuraSummary(gstr1DownloadData, IncludeRejectedDeletedRecord);
                    CDNURADTLDTotalSummaryFromPortal.Flag = "1";
                    Summary.Add(CDNURADTLDTotalSummaryFromPortal);
                    // Count differences flag both rows.
                    if (CDNURADTLDTotalSummary.NoOfRecords != CDNURADTLDTotalSummaryFromPortal.NoOfRecords) { CDNURADTLDTotalSummary.NoOfRecordsMismatchFlag = CDNURADTLDTotalSummaryFromPortal.NoOfRecordsMismatchFlag = 1; }
                    if (CDNURADTLDTotalSummary.NoOfSupplier != CDNURADTLDTotalSummaryFromPortal.NoOfSupplier) { CDNURADTLDTotalSummary.NoOfSupplierMismatchFlag = CDNURADTLDTotalSummaryFromPortal.NoOfSupplierMismatchFlag = 1; }
                    if (CDNURADTLDTotalSummary.TotalCess != CDNURADTLDTotalSummaryFromPortal.TotalCess) { CDNURADTLDTotalSummary.TotalCessMismatchFlag = CDNURADTLDTotalSummaryFromPortal.TotalCessMismatchFlag = 1; }
                    if (CDNURADTLDTotalSummary.TotalCGST != CDNURADTLDTotalSummaryFromPortal.TotalCGST) { CDNURADTLDTotalSummary.TotalCGSTMismatchFlag = CDNURADTLDTotalSummaryFromPortal.TotalCGSTMismatchFlag = 1; }
                    if (CDNURADTLDTotalSummary.TotalIGST != CDNURADTLDTotalSummaryFromPortal.TotalIGST) { CDNURADTLDTotalSummary.TotalIGSTMismatchFlag = CDNURADTLDTotalSummaryFromPortal.TotalIGSTMismatchFlag = 1; }
                    if (CDNURADTLDTotalSummary.TotalInvoiceNoteVoucherValue != CDNURADTLDTotalSummaryFromPortal.TotalInvoiceNoteVoucherValue) { CDNURADTLDTotalSummary.TotalInvoiceNoteVoucherValueMismatchFlag = CDNURADTLDTotalSummaryFromPortal.TotalInvoiceNoteVoucherValueMismatchFlag = 1; }
                    if (CDNURADTLDTotalSummary.TotalSGST != CDNURADTLDTotalSummaryFromPortal.TotalSGST) { CDNURADTLDTotalSummary.TotalSGSTMismatchFlag = CDNURADTLDTotalSummaryFromPortal.TotalSGSTMismatchFlag = 1; }
                    if (CDNURADTLDTotalSummary.TotalTax != CDNURADTLDTotalSummaryFromPortal.TotalTax) { CDNURADTLDTotalSummary.TotalTaxMismatchFlag = CDNURADTLDTotalSummaryFromPortal.TotalTaxMismatchFlag = 1; }
                    if (CDNURADTLDTotalSummary.TotalTaxableValue != CDNURADTLDTotalSummaryFromPortal.TotalTaxableValue) { CDNURADTLDTotalSummary.TotalTaxableValueMismatchFlag = CDNURADTLDTotalSummaryFromPortal.TotalTaxableValueMismatchFlag = 1; }
                }
                // For example, both counts "0" with the option on removes the pair.
                if (DataScheduleOnly == true) { if ((CDNURADTLDTotalSummary?.NoOfRecords ?? "0") == "0") { if ((CDNURADTLDTotalSummaryFromPortal?.NoOfRecords ?? "0") == "0") { Summary.Remove(CDNURADTLDTotalSummary); if (gstr1DownloadData != null) { Summary.Remove(CDNURADTLDTotalSummaryFromPortal); } } } }

                // EXP
                GSTRSummaryPanelModel EXPWPAYTotalSummary = GSTR1Tools.GetExpSummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                // Export rows from GetExpSummary. The variable names are kept as they stand; the
                // helper call is what decides the content.
                GSTRSummaryPanelModel EXPWPAYTotalSummaryFromPortal = new GSTRSummaryPanelModel();
                EXPWPAYTotalSummary.Flag = "0";
                Summary.Add(EXPWPAYTotalSummary);
                if (gstr1DownloadData != null)
                {
                    // The downloaded export total is built with the same single option.
                    EXPWPAYTotalSummaryFromPortal = GSTR1Tools.GetExpSummary(gstr1DownloadData, IncludeRejectedDeletedRecord);
                    EXPWPAYTotalSummaryFromPortal.Flag = "1";
                    Summary.Add(EXPWPAYTotalSummaryFromPortal);
                    // Count differences flag both export rows.
                    if (EXPWPAYTotalSummary.NoOfRecords != EXPWPAYTotalSummaryFromPortal.NoOfRecords) { EXPWPAYTotalSummary.NoOfRecordsMismatchFlag = EXPWPAYTotalSummaryFromPortal.NoOfRecordsMismatchFlag = 1; }
                    if (EXPWPAYTotalSummary.NoOfSupplier != EXPWPAYTotalSummaryFromPortal.NoOfSupplier) { EXPWPAYTotalSummary.NoOfSupplierMismatchFlag = EXPWPAYTotalSummaryFromPortal.NoOfSupplierMismatchFlag = 1; }
                    if (EXPWPAYTotalSummary.TotalCess != EXPWPAYTotalSummaryFromPortal.TotalCess) { EXPWPAYTotalSummary.TotalCessMismatchFlag = EXPWPAYTotalSummaryFromPortal.TotalCessMismatchFlag = 1; }
                    if (EXPWPAYTotalSummary.TotalCGST != EXPWPAYTotalSummaryFromPortal.TotalCGST) { EXPWPAYTotalSummary.TotalCGSTMismatchFlag = EXPWPAYTotalSummaryFromPortal.TotalCGSTMismatchFlag = 1; }
                    if (EXPWPAYTotalSummary.TotalIGST != EXPWPAYTotalSummaryFromPortal.TotalIGST) { EXPWPAYTotalSummary.TotalIGSTMismatchFlag = EXPWPAYTotalSummaryFromPortal.TotalIGSTMismatchFlag = 1; }
                    if (EXPWPAYTotalSummary.TotalInvoiceNoteVoucherValue != EXPWPAYTotalSummaryFromPortal.TotalInvoiceNoteVoucherValue) { EXPWPAYTotalSummary.TotalInvoiceNoteVoucherValueMismatchFlag = EXPWPAYTotalSummaryFromPortal.TotalInvoiceNoteVoucherValueMismatchFlag = 1; }
                    if (EXPWPAYTotalSummary.TotalSGST != EXPWPAYTotalSummaryFromPortal.TotalSGST) { EXPWPAYTotalSummary.TotalSGSTMismatchFlag = EXPWPAYTotalSummaryFromPortal.TotalSGSTMismatchFlag = 1; }
                    if (EXPWPAYTotalSummary.TotalTax != EXPWPAYTotalSummaryFromPortal.TotalTax) { EXPWPAYTotalSummary.TotalTaxMismatchFlag = EXPWPAYTotalSummaryFromPortal.TotalTaxMismatchFlag = 1; }
                    if (EXPWPAYTotalSummary.TotalTaxableValue != EXPWPAYTotalSummaryFromPortal.TotalTaxableValue) { EXPWPAYTotalSummary.TotalTaxableValueMismatchFlag = EXPWPAYTotalSummaryFromPortal.TotalTaxableValueMismatchFlag = 1; }
                }
                // For example, a saved count of "0" with a portal count of "1" keeps both rows so
                // the missing saved entry is visible.
                if (DataScheduleOnly == true) { if ((EXPWPAYTotalSummary?.NoOfRecords ?? "0") == "0") { if ((EXPWPAYTotalSummaryFromPortal?.NoOfRecords ?? "0") == "0") { Summary.Remove(EXPWPAYTotalSummary); if (gstr1DownloadData != null) { Summary.Remove(EXPWPAYTotalSummaryFromPortal); } } } }

                // EXPA
                GSTRSummaryPanelModel EXPWOPAYTotalSummary = GSTR1Tools.GetExpASummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                // This block calls GetExpASummary; the rows are built and compared exactly like
                // the export pair above.
                GSTRSummaryPanelModel EXPWOPAYTotalSummaryFromPortal = new GSTRSummaryPanelModel();
                EXPWOPAYTotalSummary.Flag = "0";
                Summary.Add(EXPWOPAYTotalSummary);
                if (gstr1DownloadData != null)
                {
                    // The downloaded total from the same helper.
                    EXPWOPAYTotalSummaryFromPortal = GSTR1Tools.GetExpASummary(gstr1DownloadData, IncludeRejectedDeletedRecord);
                    EXPWOPAYTotalSummaryFromPortal.Flag = "1";
                    Summary.Add(EXPWOPAYTotalSummaryFromPortal);
                    // Count comparison on the amended export rows.
                    if (EXPWOPAYTotalSummary.NoOfRecords != EXPWOPAYTotalSummaryFromPortal.NoOfRecords) { EXPWOPAYTotalSummary.NoOfRecordsMismatchFlag = EXPWOPAYTotalSummaryFromPortal.NoOfRecordsMismatchFlag = 1; }
                    if (EXPWOPAYTotalSummary.NoOfSupplier != EXPWOPAYTotalSummaryFromPortal.NoOfSupplier) { EXPWOPAYTotalSummary.NoOfSupplierMismatchFlag = EXPWOPAYTotalSummaryFromPortal.NoOfSupplierMismatchFlag = 1; }
                    if (EXPWOPAYTotalSummary.TotalCess != EXPWOPAYTotalSummaryFromPortal.TotalCess) { EXPWOPAYTotalSummary.TotalCessMismatchFlag = EXPWOPAYTotalSummaryFromPortal.TotalCessMismatchFlag = 1; }
                    if (EXPWOPAYTotalSummary.TotalCGST != EXPWOPAYTotalSummaryFromPortal.TotalCGST) { EXPWOPAYTotalSummary.TotalCGSTMismatchFlag = EXPWOPAYTotalSummaryFromPortal.TotalCGSTMismatchFlag = 1; }
                    if (EXPWOPAYTotalSummary.TotalIGST != EXPWOPAYTotalSummaryFromPortal.TotalIGST) { EXPWOPAYTotalSummary.TotalIGSTMismatchFlag = EXPWOPAYTotalSummaryFromPortal.TotalIGSTMismatchFlag = 1; }
                    if (EXPWOPAYTotalSummary.TotalInvoiceNoteVoucherValue != EXPWOPAYTotalSummaryFromPortal.TotalInvoiceNoteVoucherValue) { EXPWOPAYTotalSummary.TotalInvoiceNoteVoucherValueMismatchFlag = EXPWOPAYTotalSummaryFromPortal.TotalInvoiceNoteVoucherValueMismatchFlag = 1; }
                    if (EXPWOPAYTotalSummary.TotalSGST != EXPWOPAYTotalSummaryFromPortal.TotalSGST) { EXPWOPAYTotalSummary.TotalSGSTMismatchFlag = EXPWOPAYTotalSummaryFromPortal.TotalSGSTMismatchFlag = 1; }
                    if (EXPWOPAYTotalSummary.TotalTax != EXPWOPAYTotalSummaryFromPortal.TotalTax) { EXPWOPAYTotalSummary.TotalTaxMismatchFlag = EXPWOPAYTotalSummaryFromPortal.TotalTaxMismatchFlag = 1; }
                    if (EXPWOPAYTotalSummary.TotalTaxableValue != EXPWOPAYTotalSummaryFromPortal.TotalTaxableValue) { EXPWOPAYTotalSummary.TotalTaxableValueMismatchFlag = EXPWOPAYTotalSummaryFromPortal.TotalTaxableValueMismatchFlag = 1; }
                }
                // Pruned on its own two counts.
                if (DataScheduleOnly == true) { if ((EXPWOPAYTotalSummary?.NoOfRecords ?? "0") == "0") { if ((EXPWOPAYTotalSummaryFromPortal?.NoOfRecords ?? "0") == "0") { Summary.Remove(EXPWOPAYTotalSummary); if (gstr1DownloadData != null) { Summary.Remove(EXPWOPAYTotalSummaryFromPortal); } } } }

                // NIL
                GSTRSummaryPanelModel NILTotalSummary = GSTR1Tools.GetNilSummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                // NIL rows follow the same saved-then-portal pattern. The tax columns are compared
                // too, using whatever values the helper fills in.
                GSTRSummaryPanelModel NILTotalSummaryFromPortal = new GSTRSummaryPanelModel();
                NILTotalSummary.Flag = "0";
                Summary.Add(NILTotalSummary);
                if (gstr1DownloadData != null)
                {
                    // The downloaded NIL total.
                    NILTotalSummaryFromPortal = GSTR1Tools.GetNilSummary(gstr1DownloadData, IncludeRejectedDeletedRecord);
                    NILTotalSummaryFromPortal.Flag = "1";
                    Summary.Add(NILTotalSummaryFromPortal);
                    // Count differences flag both rows.
                    if (NILTotalSummary.NoOfRecords != NILTotalSummaryFromPortal.NoOfRecords) { NILTotalSummary.NoOfRecordsMismatchFlag = NILTotalSummaryFromPortal.NoOfRecordsMismatchFlag = 1; }
                    if (NILTotalSummary.NoOfSupplier != NILTotalSummaryFromPortal.NoOfSupplier) { NILTotalSummary.NoOfSupplierMismatchFlag = NILTotalSummaryFromPortal.NoOfSupplierMismatchFlag = 1; }
                    if (NILTotalSummary.TotalCess != NILTotalSummaryFromPortal.TotalCess) { NILTotalSummary.TotalCessMismatchFlag = NILTotalSummaryFromPortal.TotalCessMismatchFlag = 1; }
                    if (NILTotalSummary.TotalCGST != NILTotalSummaryFromPortal.TotalCGST) { NILTotalSummary.TotalCGSTMismatchFlag = NILTotalSummaryFromPortal.TotalCGSTMismatchFlag = 1; }
                    if (NILTotalSummary.TotalIGST != NILTotalSummaryFromPortal.TotalIGST) { NILTotalSummary.TotalIGSTMismatchFlag = NILTotalSummaryFromPortal.TotalIGSTMismatchFlag = 1; }
                    if (NILTotalSummary.TotalInvoiceNoteVoucherValue != NILTotalSummaryFromPortal.TotalInvoiceNoteVoucherValue) { NILTotalSummary.TotalInvoiceNoteVoucherValueMismatchFlag = NILTotalSummaryFromPortal.TotalInvoiceNoteVoucherValueMismatchFlag = 1; }
                    if (NILTotalSummary.TotalSGST != NILTotalSummaryFromPortal.TotalSGST) { NILTotalSummary.TotalSGSTMismatchFlag = NILTotalSummaryFromPortal.TotalSGSTMismatchFlag = 1; }
                    if (NILTotalSummary.TotalTax != NILTotalSummaryFromPortal.TotalTax) { NILTotalSummary.TotalTaxMismatchFlag = NILTotalSummaryFromPortal.TotalTaxMismatchFlag = 1; }
                    if (NILTotalSummary.TotalTaxableValue != NILTotalSummaryFromPortal.TotalTaxableValue) { NILTotalSummary.TotalTaxableValueMismatchFlag = NILTotalSummaryFromPortal.TotalTaxableValueMismatchFlag = 1; }
                }
                // For example, saved "0" and portal "0" remove both NIL rows with the option on.
                if (DataScheduleOnly == true) { if ((NILTotalSummary?.NoOfRecords ?? "0") == "0") { if ((NILTotalSummaryFromPortal?.NoOfRecords ?? "0") == "0") { Summary.Remove(NILTotalSummary); if (gstr1DownloadData != null) { Summary.Remove(NILTotalSummaryFromPortal); } } } }

                // AT
                GSTRSummaryPanelModel ATTotalSummary = GSTR1Tools.GetAtSummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                // AT rows, built with the rejected/deleted option only.
                GSTRSummaryPanelModel ATTotalSummaryFromPortal = new GSTRSummaryPanelModel();
                ATTotalSummary.Flag = "0";
                Summary.Add(ATTotalSummary);
                if (gstr1DownloadData != null)
                {
                    // The downloaded AT total.
                    ATTotalSummaryFromPortal = GSTR1Tools.GetAtSummary(gstr1DownloadData, IncludeRejectedDeletedRecord);
                    ATTotalSummaryFromPortal.Flag = "1";
                    Summary.Add(ATTotalSummaryFromPortal);
                    // Count differences flag both rows.
                    if (ATTotalSummary.NoOfRecords != ATTotalSummaryFromPortal.NoOfRecords) { ATTotalSummary.NoOfRecordsMismatchFlag = ATTotalSummaryFromPortal.NoOfRecordsMismatchFlag = 1; }
                    if (ATTotalSummary.NoOfSupplier != ATTotalSummaryFromPortal.NoOfSupplier) { ATTotalSummary.NoOfSupplierMismatchFlag = ATTotalSummaryFromPortal.NoOfSupplierMismatchFlag = 1; }
                    if (ATTotalSummary.TotalCess != ATTotalSummaryFromPortal.TotalCess) { ATTotalSummary.TotalCessMismatchFlag = ATTotalSummaryFromPortal.TotalCessMismatchFlag = 1; }
                    if (ATTotalSummary.TotalCGST != ATTotalSummaryFromPortal.TotalCGST) { ATTotalSummary.TotalCGSTMismatchFlag = ATTotalSummaryFromPortal.TotalCGSTMismatchFlag = 1; }
                    if (ATTotalSummary.TotalIGST != ATTotalSummaryFromPortal.TotalIGST) { ATTotalSummary.TotalIGSTMismatchFlag = ATTotalSummaryFromPortal.TotalIGSTMismatchFlag = 1; }
                    if (ATTotalSummary.TotalInvoiceNoteVoucherValue != ATTotalSummaryFromPortal.TotalInvoiceNoteVoucherValue) { ATTotalSummary.TotalInvoiceNoteVoucherValueMismatchFlag = ATTotalSummaryFromPortal.TotalInvoiceNoteVoucherValueMismatchFlag = 1; }
                    if (ATTotalSummary.TotalSGST != ATTotalSummaryFromPortal.TotalSGST) { ATTotalSummary.TotalSGSTMismatchFlag = ATTotalSummaryFromPortal.TotalSGSTMismatchFlag = 1; }
                    if (ATTotalSummary.TotalTax != ATTotalSummaryFromPortal.TotalTax) { ATTotalSummary.TotalTaxMismatchFlag = ATTotalSummaryFromPortal.TotalTaxMismatchFlag = 1; }
                    if (ATTotalSummary.TotalTaxableValue != ATTotalSummaryFromPortal.TotalTaxableValue) { ATTotalSummary.TotalTaxableValueMismatchFlag = ATTotalSummaryFromPortal.TotalTaxableValueMismatchFlag = 1; }
                }
                // The same prune rule written over several lines: the saved count must be "0",
                // then the portal count must be "0", and only then is anything removed.
                if (DataScheduleOnly == true) {
                    if ((ATTotalSummary?.NoOfRecords ?? "0") == "0") {
                        if ((ATTotalSummaryFromPortal?.NoOfRecords ?? "0") == "0") {
                            // The saved row is always in Summary at this point, so it is removed
                            // unconditionally. The portal row below is removed only if it was
                            // added.
                            Summary.Remove(ATTotalSummary);
                            if (gstr1DownloadData != null) { Summary.Remove(ATTotalSummaryFromPortal); }
                        }
                    }
                }

                // ATA
                GSTRSummaryPanelModel ATATotalSummary = GSTR1Tools.GetAtASummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                // ATA rows, the amended counterpart of AT.
                GSTRSummaryPanelModel ATATotalSummaryFromPortal = new GSTRSummaryPanelModel();
                ATATotalSummary.Flag = "0";
                Summary.Add(ATATotalSummary);
                if (gstr1DownloadData != null)
                {
                    // The downloaded ATA total.
                    ATATotalSummaryFromPortal = GSTR1Tools.GetAtASummary(gstr1DownloadData, IncludeRejectedDeletedRecord);
                    ATATotalSummaryFromPortal.Flag = "1";
                    Summary.Add(ATATotalSummaryFromPortal);
                    // Count differences flag both rows.
                    if (ATATotalSummary.NoOfRecords != ATATotalSummaryFromPortal.NoOfRecords) { ATATotalSummary.NoOfRecordsMismatchFlag = ATATotalSummaryFromPortal.NoOfRecordsMismatchFlag = 1; }
                    if (ATATotalSummary.NoOfSupplier != ATATotalSummaryFromPortal.NoOfSupplier) { ATATotalSummary.NoOfSupplierMismatchFlag = ATATotalSummaryFromPortal.NoOfSupplierMismatchFlag = 1; }
                    if (ATATotalSummary.TotalCess != ATATotalSummaryFromPortal.TotalCess) { ATATotalSummary.TotalCessMismatchFlag = ATATotalSummaryFromPortal.TotalCessMismatchFlag = 1; }
                    if (ATATotalSummary.TotalCGST != ATATotalSummaryFromPortal.TotalCGST) { ATATotalSummary.TotalCGSTMismatchFlag = ATATotalSummaryFromPortal.TotalCGSTMismatchFlag = 1; }
                    if (ATATotalSummary.TotalIGST != ATATotalSummaryFromPortal.TotalIGST) { ATATotalSummary.TotalIGSTMismatchFlag = ATATotalSummaryFromPortal.TotalIGSTMismatchFlag = 1; }
                    if (ATATotalSummary.TotalInvoiceNoteVoucherValue != ATATotalSummaryFromPortal.TotalInvoiceNoteVoucherValue) { ATATotalSummary.TotalInvoiceNoteVoucherValueMismatchFlag = ATATotalSummaryFromPortal.TotalInvoiceNoteVoucherValueMismatchFlag = 1; }
                    if (ATATotalSummary.TotalSGST != ATATotalSummaryFromPortal.TotalSGST) { ATATotalSummary.TotalSGSTMismatchFlag = ATATotalSummaryFromPortal.TotalSGSTMismatchFlag = 1; }
                    if (ATATotalSummary.TotalTax != ATATotalSummaryFromPortal.TotalTax) { ATATotalSummary.TotalTaxMismatchFlag = ATATotalSummaryFromPortal.TotalTaxMismatchFlag = 1; }
                    if (ATATotalSummary.TotalTaxableValue != ATATotalSummaryFromPortal.TotalTaxableValue) { ATATotalSummary.TotalTaxableValueMismatchFlag = ATATotalSummaryFromPortal.TotalTaxableValueMismatchFlag = 1; }
                }
                // Same nested prune rule as AT, applied to the ATA pair.
                if (DataScheduleOnly == true) {
                    if ((ATATotalSummary?.NoOfRecords ?? "0") == "0") {
                        if ((ATATotalSummaryFromPortal?.NoOfRecords ?? "0") == "0") {
                            Summary.Remove(ATATotalSummary);
                            if (gstr1DownloadData != null) { Summary.Remove(ATATotalSummaryFromPortal); }
                        }
                    }
                }

                // TXPD
                GSTRSummaryPanelModel TXPDTotalSummary = GSTR1Tools.GetTxpdSummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                // TXPD rows, built with the rejected/deleted option only.
                GSTRSummaryPanelModel TXPDTotalSummaryFromPortal = new GSTRSummaryPanelModel();
                TXPDTotalSummary.Flag = "0";
                Summary.Add(TXPDTotalSummary);
                if (gstr1DownloadData != null)
                {
                    // The downloaded TXPD total.
                    TXPDTotalSummaryFromPortal = GSTR1Tools.GetTxpdSummary(gstr1DownloadData, IncludeRejectedDeletedRecord);
                    TXPDTotalSummaryFromPortal.Flag = "1";
                    Summary.Add(TXPDTotalSummaryFromPortal);
                    // Count differences flag both rows.
                    if (TXPDTotalSummary.NoOfRecords != TXPDTotalSummaryFromPortal.NoOfRecords) { TXPDTotalSummary.NoOfRecordsMismatchFlag = TXPDTotalSummaryFromPortal.NoOfRecordsMismatchFlag = 1; }
                    if (TXPDTotalSummary.NoOfSupplier != TXPDTotalSummaryFromPortal.NoOfSupplier) { TXPDTotalSummary.NoOfSupplierMismatchFlag = TXPDTotalSummaryFromPortal.NoOfSupplierMismatchFlag = 1; }
                    if (TXPDTotalSummary.TotalCess != TXPDTotalSummaryFromPortal.TotalCess) { TXPDTotalSummary.TotalCessMismatchFlag = TXPDTotalSummaryFromPortal.TotalCessMismatchFlag = 1; }
                    if (TXPDTotalSummary.TotalCGST != TXPDTotalSummaryFromPortal.TotalCGST) { TXPDTotalSummary.TotalCGSTMismatchFlag = TXPDTotalSummaryFromPortal.TotalCGSTMismatchFlag = 1; }
                    if (TXPDTotalSummary.TotalIGST != TXPDTotalSummaryFromPortal.TotalIGST) { TXPDTotalSummary.TotalIGSTMismatchFlag = TXPDTotalSummaryFromPortal.TotalIGSTMismatchFlag = 1; }
                    if (TXPDTotalSummary.TotalInvoiceNoteVoucherValue != TXPDTotalSummaryFromPortal.TotalInvoiceNoteVoucherValue) { TXPDTotalSummary.TotalInvoiceNoteVoucherValueMismatchFlag = TXPDTotalSummaryFromPortal.TotalInvoiceNoteVoucherValueMismatchFlag = 1; }
                    if (TXPDTotalSummary.TotalSGST != TXPDTotalSummaryFromPortal.TotalSGST) { TXPDTotalSummary.TotalSGSTMismatchFlag = TXPDTotalSummaryFromPortal.TotalSGSTMismatchFlag = 1; }
                    if (TXPDTotalSummary.TotalTax != TXPDTotalSummaryFromPortal.TotalTax) { TXPDTotalSummary.TotalTaxMismatchFlag = TXPDTotalSummaryFromPortal.TotalTaxMismatchFlag = 1; }
                    if (TXPDTotalSummary.TotalTaxableValue != TXPDTotalSummaryFromPortal.TotalTaxableValue) { TXPDTotalSummary.TotalTaxableValueMismatchFlag = TXPDTotalSummaryFromPortal.TotalTaxableValueMismatchFlag = 1; }
                }
                // Same nested prune rule, applied to the TXPD pair.
                if (DataScheduleOnly == true) {
                    if ((TXPDTotalSummary?.NoOfRecords ?? "0") == "0") {
                        if ((TXPDTotalSummaryFromPortal?.NoOfRecords ?? "0") == "0") {
                            Summary.Remove(TXPDTotalSummary);
                            if (gstr1DownloadData != null) { Summary.Remove(TXPDTotalSummaryFromPortal); }
                        }
                    }
                }

                // TXPDA
                GSTRSummaryPanelModel TXPDATotalSummary = GSTR1Tools.GetTxpdASummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                // TXPDA rows, the amended counterpart of TXPD.
                GSTRSummaryPanelModel TXPDATotalSummaryFromPortal = new GSTRSummaryPanelModel();
                TXPDATotalSummary.Flag = "0";
                Summary.Add(TXPDATotalSummary);
                if (gstr1DownloadData != null)
                {
                    // The downloaded TXPDA total.
                    TXPDATotalSummaryFromPortal = GSTR1Tools.GetTxpdASummary(gstr1DownloadData, IncludeRejectedDeletedRecord);
                    TXPDATotalSummaryFromPortal.Flag = "1";
                    Summary.Add(TXPDATotalSummaryFromPortal);
                    // Count differences flag both rows.
                    if (TXPDATotalSummary.NoOfRecords != TXPDATotalSummaryFromPortal.NoOfRecords) { TXPDATotalSummary.NoOfRecordsMismatchFlag = TXPDATotalSummaryFromPortal.NoOfRecordsMismatchFlag = 1; }
                    if (TXPDATotalSummary.NoOfSupplier != TXPDATotalSummaryFromPortal.NoOfSupplier) { TXPDATotalSummary.NoOfSupplierMismatchFlag = TXPDATotalSummaryFromPortal.NoOfSupplierMismatchFlag = 1; }
                    if (TXPDATotalSummary.TotalCess != TXPDATotalSummaryFromPortal.TotalCess) { TXPDATotalSummary.TotalCessMismatchFlag = TXPDATotalSummaryFromPortal.TotalCessMismatchFlag = 1; }
                    if (TXPDATotalSummary.TotalCGST != TXPDATotalSummaryFromPortal.TotalCGST) { TXPDATotalSummary.TotalCGSTMismatchFlag = TXPDATotalSummaryFromPortal.TotalCGSTMismatchFlag = 1; }
                    if (TXPDATotalSummary.TotalIGST != TXPDATotalSummaryFromPortal.TotalIGST) { TXPDATotalSummary.TotalIGSTMismatchFlag = TXPDATotalSummaryFromPortal.TotalIGSTMismatchFlag = 1; }
                    if (TXPDATotalSummary.TotalInvoiceNoteVoucherValue != TXPDATotalSummaryFromPortal.TotalInvoiceNoteVoucherValue) { TXPDATotalSummary.TotalInvoiceNoteVoucherValueMismatchFlag = TXPDATotalSummaryFromPortal.TotalInvoiceNoteVoucherValueMismatchFlag = 1; }
                    if (TXPDATotalSummary.TotalSGST != TXPDATotalSummaryFromPortal.TotalSGST) { TXPDATotalSummary.TotalSGSTMismatchFlag = TXPDATotalSummaryFromPortal.TotalSGSTMismatchFlag = 1; }
                    if (TXPDATotalSummary.TotalTax != TXPDATotalSummaryFromPortal.TotalTax) { TXPDATotalSummary.TotalTaxMismatchFlag = TXPDATotalSummaryFromPortal.TotalTaxMismatchFlag = 1; }
                    if (TXPDATotalSummary.TotalTaxableValue != TXPDATotalSummaryFromPortal.TotalTaxableValue) { TXPDATotalSummary.TotalTaxableValueMismatchFlag = TXPDATotalSummaryFromPortal.TotalTaxableValueMismatchFlag = 1; }
                }
                // Nested prune for TXPDA, matching the other blocks.
                if (DataScheduleOnly == true)
                {
                    if ((TXPDATotalSummary?.NoOfRecords ?? "0") == "0")
                    {
                        if ((TXPDATotalSummaryFromPortal?.NoOfRecords ?? "0") == "0")
                        {
                            Summary.Remove(TXPDATotalSummary);
                            // The portal row is removed only when a download exists, mirroring the
                            // condition under which it was added.
                            if (gstr1DownloadData != null) { Summary.Remove(TXPDATotalSummaryFromPortal); }
                        }
                    }
                }

                // B2B_CDN_HSN
                if ((Convert.ToInt16(FY.Substring(0, 4)) > 2024 && FilingPeriod != "042025" && IsHSNBifurcationInR1andR1AImplementedInProduction == true) ||
                    (GstSession != null && ((APISession)GstSession)?.ApiSetting?.ASPName?.ToUpper().Contains("SANDBOX") == true && ((FY == "2023-2024" && Month != "04" && Month != "05" && Month != "06") || Convert.ToInt16(FY.Substring(0, 4)) > 2023)))
                {
                    // Split HSN rows (B2B and B2C) are used when the start year of FY is above
                    // 2024, FilingPeriod is not "042025" and the production switch is on.
                    // Otherwise they need a sandbox ASP name with FY "2023-2024" outside months
                    // "04" to "06", or a start year above 2023. For example, FY "2024-2025" gives
                    // split rows under sandbox and one HSN row otherwise.
                    GSTRSummaryPanelModel HSNB2BTotalSummary = GSTR1Tools.GetHSNB2BSummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                    GSTRSummaryPanelModel HSNB2BTotalSummaryFromPortal = new GSTRSummaryPanelModel();
                    // && binds tighter than ||, so the value is blanked for FY "2021-2022" except
                    // Month "04", and for any later start year. Every path into this branch has a
                    // start year of at least 2023, so here it is always blanked.
                    if ((FY == "2021-2022" && Month != "04" || Convert.ToInt16(FY.Substring(0, 4)) > 2021)) { HSNB2BTotalSummary.TotalInvoiceNoteVoucherValue = ""; }
                    // The blanking above happens before the row is tagged and compared, so the
                    // comparison below sees the blanked text.
                    HSNB2BTotalSummary.Flag = "0";
                    Summary.Add(HSNB2BTotalSummary);
                    if (gstr1DownloadData != null)
                    {
                        // The portal HSN B2B total is built with the same option as the saved one.
                        HSNB2BTotalSummaryFromPortal = GSTR1Tools.GetHSNB2BSummary(gstr1DownloadData, IncludeRejectedDeletedRecord);
                        // The same test blanks the portal value, so both sides hold "" and the
                        // TotalInvoiceNoteVoucherValue comparison below never flags this pair.
                        if ((FY == "2021-2022" && Month != "04" || Convert.ToInt16(FY.Substring(0, 4)) > 2021)) { HSNB2BTotalSummaryFromPortal.TotalInvoiceNoteVoucherValue = ""; }
                        HSNB2BTotalSummaryFromPortal.Flag = "1";
                        Summary.Add(HSNB2BTotalSummaryFromPortal);
                        // The other eight comparisons still run normally on the split HSN rows.
                        if (HSNB2BTotalSummary.NoOfRecords != HSNB2BTotalSummaryFromPortal.NoOfRecords) { HSNB2BTotalSummary.NoOfRecordsMismatchFlag = HSNB2BTotalSummaryFromPortal.NoOfRecordsMismatchFlag = 1; }
                        if (HSNB2BTotalSummary.NoOfSupplier != HSNB2BTotalSummaryFromPortal.NoOfSupplier) { HSNB2BTotalSummary.NoOfSupplierMismatchFlag = HSNB2BTotalSummaryFromPortal.NoOfSupplierMismatchFlag = 1; }
                        if (HSNB2BTotalSummary.TotalCess != HSNB2BTotalSummaryFromPortal.TotalCess) { HSNB2BTotalSummary.TotalCessMismatchFlag = HSNB2BTotalSummaryFromPortal.TotalCessMismatchFlag = 1; }
                        if (HSNB2BTotalSummary.TotalCGST != HSNB2BTotalSummaryFromPortal.TotalCGST) { HSNB2BTotalSummary.TotalCGSTMismatchFlag = HSNB2BTotalSummaryFromPortal.TotalCGSTMismatchFlag = 1; }
                        if (HSNB2BTotalSummary.TotalIGST != HSNB2BTotalSummaryFromPortal.TotalIGST) { HSNB2BTotalSummary.TotalIGSTMismatchFlag = HSNB2BTotalSummaryFromPortal.TotalIGSTMismatchFlag = 1; }
                        if (HSNB2BTotalSummary.TotalInvoiceNoteVoucherValue != HSNB2BTotalSummaryFromPortal.TotalInvoiceNoteVoucherValue) { HSNB2BTotalSummary.TotalInvoiceNoteVoucherValueMismatchFlag = HSNB2BTotalSummaryFromPortal.TotalInvoiceNoteVoucherValueMismatchFlag = 1; }
                        if (HSNB2BTotalSummary.TotalSGST != HSNB2BTotalSummaryFromPortal.TotalSGST) { HSNB2BTotalSummary.TotalSGSTMismatchFlag = HSNB2BTotalSummaryFromPortal.TotalSGSTMismatchFlag = 1; }
                        if (HSNB2BTotalSummary.TotalTax != HSNB2BTotalSummaryFromPortal.TotalTax) { HSNB2BTotalSummary.TotalTaxMismatchFlag = HSNB2BTotalSummaryFromPortal.TotalTaxMismatchFlag = 1; }
                        if (HSNB2BTotalSummary.TotalTaxableValue != HSNB2BTotalSummaryFromPortal.TotalTaxableValue) { HSNB2BTotalSummary.TotalTaxableValueMismatchFlag = HSNB2BTotalSummaryFromPortal.TotalTaxableValueMismatchFlag = 1; }
                    }
                    // Pruned like the other schedules. The B2C HSN pair below is built and pruned
                    // on its own counts.
                    if (DataScheduleOnly == true)
                    {
                        if ((HSNB2BTotalSummary?.NoOfRecords ?? "0") == "0")
                        {
                            if ((HSNB2BTotalSummaryFromPortal?.NoOfRecords ?? "0") == "0")
                            {
                                Summary.Remove(HSNB2BTotalSummary);
                                if (gstr1DownloadData != null) { Summary.Remove(HSNB2BTotalSummaryFromPortal); }
                            }
                        }
                    }

                    // The second split HSN pair, from GetHSNB2CSummary. It is added after the B2B
                    // HSN pair inside the same branch.
                    GSTRSummaryPanelModel HSNB2CSTotalSummary = GSTR1Tools.GetHSNB2CSummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                    GSTRSummaryPanelModel HSNB2CSTotalSummaryFromPortal = new GSTRSummaryPanelModel();
                    // Blanked under the same year and month test, before tagging and comparison.
                    if ((FY == "2021-2022" && Month != "04" || Convert.ToInt16(FY.Substring(0, 4)) > 2021)) { HSNB2CSTotalSummary.TotalInvoiceNoteVoucherValue = ""; }
                    HSNB2CSTotalSummary.Flag = "0";
                    Summary.Add(HSNB2CSTotalSummary);
                    if (gstr1DownloadData != null)
                    {
                        // The downloaded B2C HSN total.
                        HSNB2CSTotalSummaryFromPortal = GSTR1Tools.GetHSNB2CSummary(gstr1DownloadData, IncludeRejectedDeletedRecord);
                        // The portal value is blanked too, so the two sides compare equal on this
                        // column.
                        if ((FY == "2021-2022" && Month != "04" || Convert.ToInt16(FY.Substring(0, 4)) > 2021)) { HSNB2CSTotalSummaryFromPortal.TotalInvoiceNoteVoucherValue = ""; }
                        HSNB2CSTotalSummaryFromPortal.Flag = "1";
                        Summary.Add(HSNB2CSTotalSummaryFromPortal);
                        // Count differences flag both rows.
                        if (HSNB2CSTotalSummary.NoOfRecords != HSNB2CSTotalSummaryFromPortal.NoOfRecords) { HSNB2CSTotalSummary.NoOfRecordsMismatchFlag = HSNB2CSTotalSummaryFromPortal.NoOfRecordsMismatchFlag = 1; }
                        if (HSNB2CSTotalSummary.NoOfSupplier != HSNB2CSTotalSummaryFromPortal.NoOfSupplier) { HSNB2CSTotalSummary.NoOfSupplierMismatchFlag = HSNB2CSTotalSummaryFromPortal.NoOfSupplierMismatchFlag = 1; }
                        if (HSNB2CSTotalSummary.TotalCess != HSNB2CSTotalSummaryFromPortal.TotalCess) { HSNB2CSTotalSummary.TotalCessMismatchFlag = HSNB2CSTotalSummaryFromPortal.TotalCessMismatchFlag = 1; }
                        if (HSNB2CSTotalSummary.TotalCGST != HSNB2CSTotalSummaryFromPortal.TotalCGST) { HSNB2CSTotalSummary.TotalCGSTMismatchFlag = HSNB2CSTotalSummaryFromPortal.TotalCGSTMismatchFlag = 1; }
                        if (HSNB2CSTotalSummary.TotalIGST != HSNB2CSTotalSummaryFromPortal.TotalIGST) { HSNB2CSTotalSummary.TotalIGSTMismatchFlag = HSNB2CSTotalSummaryFromPortal.TotalIGSTMismatchFlag = 1; }
                        if (HSNB2CSTotalSummary.TotalInvoiceNoteVoucherValue != HSNB2CSTotalSummaryFromPortal.TotalInvoiceNoteVoucherValue) { HSNB2CSTotalSummary.TotalInvoiceNoteVoucherValueMismatchFlag = HSNB2CSTotalSummaryFromPortal.TotalInvoiceNoteVoucherValueMismatchFlag = 1; }
                        if (HSNB2CSTotalSummary.TotalSGST != HSNB2CSTotalSummaryFromPortal.TotalSGST) { HSNB2CSTotalSummary.TotalSGSTMismatchFlag = HSNB2CSTotalSummaryFromPortal.TotalSGSTMismatchFlag = 1; }
                        if (HSNB2CSTotalSummary.TotalTax != HSNB2CSTotalSummaryFromPortal.TotalTax) { HSNB2CSTotalSummary.TotalTaxMismatchFlag = HSNB2CSTotalSummaryFromPortal.TotalTaxMismatchFlag = 1; }
                        if (HSNB2CSTotalSummary.TotalTaxableValue != HSNB2CSTotalSummaryFromPortal.TotalTaxableValue) { HSNB2CSTotalSummary.TotalTaxableValueMismatchFlag = HSNB2CSTotalSummaryFromPortal.TotalTaxableValueMismatchFlag = 1; }
                    }
                    // Pruned on this pair's own counts.
                    if (DataScheduleOnly == true)
                    {
                        if ((HSNB2CSTotalSummary?.NoOfRecords ?? "0") == "0")
                        {
                            if ((HSNB2CSTotalSummaryFromPortal?.NoOfRecords ?? "0") == "0")
                            {
                                Summary.Remove(HSNB2CSTotalSummary);
                                if (gstr1DownloadData != null) { Summary.Remove(HSNB2CSTotalSummaryFromPortal); }
                            }
                        }
                    }
                }
                else
                {
                    // The single combined HSN pair, used whenever the split condition above is
                    // false.
                    GSTRSummaryPanelModel HSNTotalSummary = GSTR1Tools.GetHSNSummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                    GSTRSummaryPanelModel HSNTotalSummaryFromPortal = new GSTRSummaryPanelModel();
                    // For example, FY "2021-2022" with Month "04" keeps the value, and start years
                    // up to 2020 keep it as well. The same test is applied to the portal row
                    // below, so the blanking is symmetric.
                    if ((FY == "2021-2022" && Month != "04" || Convert.ToInt16(FY.Substring(0, 4)) > 2021)) { HSNTotalSummary.TotalInvoiceNoteVoucherValue = ""; }
                    HSNTotalSummary.Flag = "0";
                    Summary.Add(HSNTotalSummary);
                    if (gstr1DownloadData != null)
                    {
                        // The downloaded combined HSN total.
                        HSNTotalSummaryFromPortal = GSTR1Tools.GetHSNSummary(gstr1DownloadData, IncludeRejectedDeletedRecord);
                        // Blanked under the same test as the saved row, so the two rows never
                        // differ on this column only because one side was blanked.
                        if ((FY == "2021-2022" && Month != "04" || Convert.ToInt16(FY.Substring(0, 4)) > 2021)) { HSNTotalSummaryFromPortal.TotalInvoiceNoteVoucherValue = ""; }
                        HSNTotalSummaryFromPortal.Flag = "1";
                        Summary.Add(HSNTotalSummaryFromPortal);
                        // Count differences flag both rows.
                        if (HSNTotalSummary.NoOfRecords != HSNTotalSummaryFromPortal.NoOfRecords) { HSNTotalSummary.NoOfRecordsMismatchFlag = HSNTotalSummaryFromPortal.NoOfRecordsMismatchFlag = 1; }
                        if (HSNTotalSummary.NoOfSupplier != HSNTotalSummaryFromPortal.NoOfSupplier) { HSNTotalSummary.NoOfSupplierMismatchFlag = HSNTotalSummaryFromPortal.NoOfSupplierMismatchFlag = 1; }
                        if (HSNTotalSummary.TotalCess != HSNTotalSummaryFromPortal.TotalCess) { HSNTotalSummary.TotalCessMismatchFlag = HSNTotalSummaryFromPortal.TotalCessMismatchFlag = 1; }
                        if (HSNTotalSummary.TotalCGST != HSNTotalSummaryFromPortal.TotalCGST) { HSNTotalSummary.TotalCGSTMismatchFlag = HSNTotalSummaryFromPortal.TotalCGSTMismatchFlag = 1; }
                        if (HSNTotalSummary.TotalIGST != HSNTotalSummaryFromPortal.TotalIGST) { HSNTotalSummary.TotalIGSTMismatchFlag = HSNTotalSummaryFromPortal.TotalIGSTMismatchFlag = 1; }
                        if (HSNTotalSummary.TotalInvoiceNoteVoucherValue != HSNTotalSummaryFromPortal.TotalInvoiceNoteVoucherValue) { HSNTotalSummary.TotalInvoiceNoteVoucherValueMismatchFlag = HSNTotalSummaryFromPortal.TotalInvoiceNoteVoucherValueMismatchFlag = 1; }
                        if (HSNTotalSummary.TotalSGST != HSNTotalSummaryFromPortal.TotalSGST) { HSNTotalSummary.TotalSGSTMismatchFlag = HSNTotalSummaryFromPortal.TotalSGSTMismatchFlag = 1; }
                        if (HSNTotalSummary.TotalTax != HSNTotalSummaryFromPortal.TotalTax) { HSNTotalSummary.TotalTaxMismatchFlag = HSNTotalSummaryFromPortal.TotalTaxMismatchFlag = 1; }
                        if (HSNTotalSummary.TotalTaxableValue != HSNTotalSummaryFromPortal.TotalTaxableValue) { HSNTotalSummary.TotalTaxableValueMismatchFlag = HSNTotalSummaryFromPortal.TotalTaxableValueMismatchFlag = 1; }
                    }
                    // Nested prune rule for the combined HSN pair.
                    if (DataScheduleOnly == true)
                    {
                        if ((HSNTotalSummary?.NoOfRecords ?? "0") == "0")
                        {
                            if ((HSNTotalSummaryFromPortal?.NoOfRecords ?? "0") == "0")
                            {
                                Summary.Remove(HSNTotalSummary);
                                if (gstr1DownloadData != null) { Summary.Remove(HSNTotalSummaryFromPortal); }
                            }
                        }
                    }
                }

                // DOC_ISSUED
                GSTRSummaryPanelModel DOCISSUEDTotalSummary = GSTR1Tools.GetDocIssuedSummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                // Document-issued rows are added on every path, after whichever HSN rows were
                // chosen.
                GSTRSummaryPanelModel DOCISSUEDTotalSummaryFromPortal = new GSTRSummaryPanelModel();
                DOCISSUEDTotalSummary.Flag = "0";
                Summary.Add(DOCISSUEDTotalSummary);
                if (gstr1DownloadData != null)
                {
                    // The downloaded document-issued total.
                    DOCISSUEDTotalSummaryFromPortal = GSTR1Tools.GetDocIssuedSummary(gstr1DownloadData, IncludeRejectedDeletedRecord);
                    DOCISSUEDTotalSummaryFromPortal.Flag = "1";
                    Summary.Add(DOCISSUEDTotalSummaryFromPortal);
                    // Count differences flag both rows. The tax columns are compared as well, with
                    // whatever values the helper fills in.
                    if (DOCISSUEDTotalSummary.NoOfRecords != DOCISSUEDTotalSummaryFromPortal.NoOfRecords) { DOCISSUEDTotalSummary.NoOfRecordsMismatchFlag = DOCISSUEDTotalSummaryFromPortal.NoOfRecordsMismatchFlag = 1; }
                    if (DOCISSUEDTotalSummary.NoOfSupplier != DOCISSUEDTotalSummaryFromPortal.NoOfSupplier) { DOCISSUEDTotalSummary.NoOfSupplierMismatchFlag = DOCISSUEDTotalSummaryFromPortal.NoOfSupplierMismatchFlag = 1; }
                    if (DOCISSUEDTotalSummary.TotalCess != DOCISSUEDTotalSummaryFromPortal.TotalCess) { DOCISSUEDTotalSummary.TotalCessMismatchFlag = DOCISSUEDTotalSummaryFromPortal.TotalCessMismatchFlag = 1; }
                    if (DOCISSUEDTotalSummary.TotalCGST != DOCISSUEDTotalSummaryFromPortal.TotalCGST) { DOCISSUEDTotalSummary.TotalCGSTMismatchFlag = DOCISSUEDTotalSummaryFromPortal.TotalCGSTMismatchFlag = 1; }
                    if (DOCISSUEDTotalSummary.TotalIGST != DOCISSUEDTotalSummaryFromPortal.TotalIGST) { DOCISSUEDTotalSummary.TotalIGSTMismatchFlag = DOCISSUEDTotalSummaryFromPortal.TotalIGSTMismatchFlag = 1; }
                    if (DOCISSUEDTotalSummary.TotalInvoiceNoteVoucherValue != DOCISSUEDTotalSummaryFromPortal.TotalInvoiceNoteVoucherValue) { DOCISSUEDTotalSummary.TotalInvoiceNoteVoucherValueMismatchFlag = DOCISSUEDTotalSummaryFromPortal.TotalInvoiceNoteVoucherValueMismatchFlag = 1; }
                    if (DOCISSUEDTotalSummary.TotalSGST != DOCISSUEDTotalSummaryFromPortal.TotalSGST) { DOCISSUEDTotalSummary.TotalSGSTMismatchFlag = DOCISSUEDTotalSummaryFromPortal.TotalSGSTMismatchFlag = 1; }
                    if (DOCISSUEDTotalSummary.TotalTax != DOCISSUEDTotalSummaryFromPortal.TotalTax) { DOCISSUEDTotalSummary.TotalTaxMismatchFlag = DOCISSUEDTotalSummaryFromPortal.TotalTaxMismatchFlag = 1; }
                    if (DOCISSUEDTotalSummary.TotalTaxableValue != DOCISSUEDTotalSummaryFromPortal.TotalTaxableValue) { DOCISSUEDTotalSummary.TotalTaxableValueMismatchFlag = DOCISSUEDTotalSummaryFromPortal.TotalTaxableValueMismatchFlag = 1; }
                }
                // For example, saved "0" and portal "0" remove the pair when DataScheduleOnly is
                // set.
                if (DataScheduleOnly == true) { if ((DOCISSUEDTotalSummary?.NoOfRecords ?? "0") == "0") { if ((DOCISSUEDTotalSummaryFromPortal?.NoOfRecords ?? "0") == "0") { Summary.Remove(DOCISSUEDTotalSummary); if (gstr1DownloadData != null) { Summary.Remove(DOCISSUEDTotalSummaryFromPortal); } } } }

                // The e-commerce schedules are built only when both switches are true. Otherwise
                // none of the following rows exist, whatever the records contain, while everything
                // above is added regardless of these switches.
                if (IsCorporateVersion && IsEcomScheduleVisible)
                {
                    // Supplies made through E-commerce Operator under section 52
                    GSTRSummaryPanelModel SupEcoSec52DetailSummary = GSTR1Tools.GetSupEcoSec52DetailSummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                    // Each e-commerce pair below follows the same pattern with its own helper,
                    // taking only the rejected/deleted option; the URP-to-B helpers also take a
                    // false argument.
                    GSTRSummaryPanelModel SupEcoSec52DetailSummaryFromPortal = new GSTRSummaryPanelModel();
                    SupEcoSec52DetailSummary.Flag = "0";
                    Summary.Add(SupEcoSec52DetailSummary);
                    if (gstr1DownloadData != null)
                    {
                        // The downloaded section 52 total.
                        SupEcoSec52DetailSummaryFromPortal = GSTR1Tools.GetSupEcoSec52DetailSummary(gstr1DownloadData, IncludeRejectedDeletedRecord);
                        SupEcoSec52DetailSummaryFromPortal.Flag = "1";
                        Summary.Add(SupEcoSec52DetailSummaryFromPortal);
                        // Count differences flag both rows.
                        if (SupEcoSec52DetailSummary.NoOfRecords != SupEcoSec52DetailSummaryFromPortal.NoOfRecords) { SupEcoSec52DetailSummary.NoOfRecordsMismatchFlag = SupEcoSec52DetailSummaryFromPortal.NoOfRecordsMismatchFlag = 1; }
                        if (SupEcoSec52DetailSummary.NoOfSupplier != SupEcoSec52DetailSummaryFromPortal.NoOfSupplier) { SupEcoSec52DetailSummary.NoOfSupplierMismatchFlag = SupEcoSec52DetailSummaryFromPortal.NoOfSupplierMismatchFlag = 1; }
                        if (SupEcoSec52DetailSummary.TotalCess != SupEcoSec52DetailSummaryFromPortal.TotalCess) { SupEcoSec52DetailSummary.TotalCessMismatchFlag = SupEcoSec52DetailSummaryFromPortal.TotalCessMismatchFlag = 1; }
                        if (SupEcoSec52DetailSummary.TotalCGST != SupEcoSec52DetailSummaryFromPortal.TotalCGST) { SupEcoSec52DetailSummary.TotalCGSTMismatchFlag = SupEcoSec52DetailSummaryFromPortal.TotalCGSTMismatchFlag = 1; }
                        if (SupEcoSec52DetailSummary.TotalIGST != SupEcoSec52DetailSummaryFromPortal.TotalIGST) { SupEcoSec52DetailSummary.TotalIGSTMismatchFlag = SupEcoSec52DetailSummaryFromPortal.TotalIGSTMismatchFlag = 1; }
                        if (SupEcoSec52DetailSummary.TotalInvoiceNoteVoucherValue != SupEcoSec52DetailSummaryFromPortal.TotalInvoiceNoteVoucherValue) { SupEcoSec52DetailSummary.TotalInvoiceNoteVoucherValueMismatchFlag = SupEcoSec52DetailSummaryFromPortal.TotalInvoiceNoteVoucherValueMismatchFlag = 1; }
                        if (SupEcoSec52DetailSummary.TotalSGST != SupEcoSec52DetailSummaryFromPortal.TotalSGST) { SupEcoSec52DetailSummary.TotalSGSTMismatchFlag = SupEcoSec52DetailSummaryFromPortal.TotalSGSTMismatchFlag = 1; }
                        if (SupEcoSec52DetailSummary.TotalTax != SupEcoSec52DetailSummaryFromPortal.TotalTax) { SupEcoSec52DetailSummary.TotalTaxMismatchFlag = SupEcoSec52DetailSummaryFromPortal.TotalTaxMismatchFlag = 1; }
                        if (SupEcoSec52DetailSummary.TotalTaxableValue != SupEcoSec52DetailSummaryFromPortal.TotalTaxableValue) { SupEcoSec52DetailSummary.TotalTaxableValueMismatchFlag = SupEcoSec52DetailSummaryFromPortal.TotalTaxableValueMismatchFlag = 1; }
                    }
                    // Pruned on its own counts.
                    if (DataScheduleOnly == true) { if ((SupEcoSec52DetailSummary?.NoOfRecords ?? "0") == "0") { if ((SupEcoSec52DetailSummaryFromPortal?.NoOfRecords ?? "0") == "0") { Summary.Remove(SupEcoSec52DetailSummary); if (gstr1DownloadData != null) { Summary.Remove(SupEcoSec52DetailSummaryFromPortal); } } } }

                    // Services supplied u/s 9(5) of the CGST Act
                    GSTRSummaryPanelModel SupEcoSec9Of5DetailSummary = GSTR1Tools.GetSupEcoSec9Of5DetailSummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                    // The section 9(5) pair, built from its own helper.
                    GSTRSummaryPanelModel SupEcoSec9Of5DetailSummaryFromPortal = new GSTRSummaryPanelModel();
                    SupEcoSec9Of5DetailSummary.Flag = "0";
                    Summary.Add(SupEcoSec9Of5DetailSummary);
                    if (gstr1DownloadData != null)
                    {
                        // Download-side total for the same section.
                        SupEcoSec9Of5DetailSummaryFromPortal = GSTR1Tools.GetSupEcoSec9Of5DetailSummary(gstr1DownloadData, IncludeRejectedDeletedRecord);
                        SupEcoSec9Of5DetailSummaryFromPortal.Flag = "1";
                        Summary.Add(SupEcoSec9Of5DetailSummaryFromPortal);
                        // Count differences flag both rows.
                        if (SupEcoSec9Of5DetailSummary.NoOfRecords != SupEcoSec9Of5DetailSummaryFromPortal.NoOfRecords) { SupEcoSec9Of5DetailSummary.NoOfRecordsMismatchFlag = SupEcoSec9Of5DetailSummaryFromPortal.NoOfRecordsMismatchFlag = 1; }
                        if (SupEcoSec9Of5DetailSummary.NoOfSupplier != SupEcoSec9Of5DetailSummaryFromPortal.NoOfSupplier) { SupEcoSec9Of5DetailSummary.NoOfSupplierMismatchFlag = SupEcoSec9Of5DetailSummaryFromPortal.NoOfSupplierMismatchFlag = 1; }
                        if (SupEcoSec9Of5DetailSummary.TotalCess != SupEcoSec9Of5DetailSummaryFromPortal.TotalCess) { SupEcoSec9Of5DetailSummary.TotalCessMismatchFlag = SupEcoSec9Of5DetailSummaryFromPortal.TotalCessMismatchFlag = 1; }
                        if (SupEcoSec9Of5DetailSummary.TotalCGST != SupEcoSec9Of5DetailSummaryFromPortal.TotalCGST) { SupEcoSec9Of5DetailSummary.TotalCGSTMismatchFlag = SupEcoSec9Of5DetailSummaryFromPortal.TotalCGSTMismatchFlag = 1; }
                        if (SupEcoSec9Of5DetailSummary.TotalIGST != SupEcoSec9Of5DetailSummaryFromPortal.TotalIGST) { SupEcoSec9Of5DetailSummary.TotalIGSTMismatchFlag = SupEcoSec9Of5DetailSummaryFromPortal.TotalIGSTMismatchFlag = 1; }
                        if (SupEcoSec9Of5DetailSummary.TotalInvoiceNoteVoucherValue != SupEcoSec9Of5DetailSummaryFromPortal.TotalInvoiceNoteVoucherValue) { SupEcoSec9Of5DetailSummary.TotalInvoiceNoteVoucherValueMismatchFlag = SupEcoSec9Of5DetailSummaryFromPortal.TotalInvoiceNoteVoucherValueMismatchFlag = 1; }
                        if (SupEcoSec9Of5DetailSummary.TotalSGST != SupEcoSec9Of5DetailSummaryFromPortal.TotalSGST) { SupEcoSec9Of5DetailSummary.TotalSGSTMismatchFlag = SupEcoSec9Of5DetailSummaryFromPortal.TotalSGSTMismatchFlag = 1; }
                        if (SupEcoSec9Of5DetailSummary.TotalTax != SupEcoSec9Of5DetailSummaryFromPortal.TotalTax) { SupEcoSec9Of5DetailSummary.TotalTaxMismatchFlag = SupEcoSec9Of5DetailSummaryFromPortal.TotalTaxMismatchFlag = 1; }
                        if (SupEcoSec9Of5DetailSummary.TotalTaxableValue != SupEcoSec9Of5DetailSummaryFromPortal.TotalTaxableValue) { SupEcoSec9Of5DetailSummary.TotalTaxableValueMismatchFlag = SupEcoSec9Of5DetailSummaryFromPortal.TotalTaxableValueMismatchFlag = 1; }
                    }
                    // Pruned on its own counts.
                    if (DataScheduleOnly == true) { if ((SupEcoSec9Of5DetailSummary?.NoOfRecords ?? "0") == "0") { if ((SupEcoSec9Of5DetailSummaryFromPortal?.NoOfRecords ?? "0") == "0") { Summary.Remove(SupEcoSec9Of5DetailSummary); if (gstr1DownloadData != null) { Summary.Remove(SupEcoSec9Of5DetailSummaryFromPortal); } } } }

                    // Supplies made through E-commerce Operator under section 52 (Amended)
                    GSTRSummaryPanelModel SupEcoASec52DetailSummary = GSTR1Tools.GetSupEcoASec52DetailSummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                    // The amended section 52 pair.
                    GSTRSummaryPanelModel SupEcoASec52DetailSummaryFromPortal = new GSTRSummaryPanelModel();
                    SupEcoASec52DetailSummary.Flag = "0";
                    Summary.Add(SupEcoASec52DetailSummary);
                    if (gstr1DownloadData != null)
                    {
                        // Download-side amended total.
                        SupEcoASec52DetailSummaryFromPortal = GSTR1Tools.GetSupEcoASec52DetailSummary(gstr1DownloadData, IncludeRejectedDeletedRecord);
                        SupEcoASec52DetailSummaryFromPortal.Flag = "1";
                        Summary.Add(SupEcoASec52DetailSummaryFromPortal);
                        // Count differences flag both rows.
                        if (SupEcoASec52DetailSummary.NoOfRecords != SupEcoASec52DetailSummaryFromPortal.NoOfRecords) { SupEcoASec52DetailSummary.NoOfRecordsMismatchFlag = SupEcoASec52DetailSummaryFromPortal.NoOfRecordsMismatchFlag = 1; }
                        if (SupEcoASec52DetailSummary.NoOfSupplier != SupEcoASec52DetailSummaryFromPortal.NoOfSupplier) { SupEcoASec52DetailSummary.NoOfSupplierMismatchFlag = SupEcoASec52DetailSummaryFromPortal.NoOfSupplierMismatchFlag = 1; }
                        if (SupEcoASec52DetailSummary.TotalCess != SupEcoASec52DetailSummaryFromPortal.TotalCess) { SupEcoASec52DetailSummary.TotalCessMismatchFlag = SupEcoASec52DetailSummaryFromPortal.TotalCessMismatchFlag = 1; }
                        if (SupEcoASec52DetailSummary.TotalCGST != SupEcoASec52DetailSummaryFromPortal.TotalCGST) { SupEcoASec52DetailSummary.TotalCGSTMismatchFlag = SupEcoASec52DetailSummaryFromPortal.TotalCGSTMismatchFlag = 1; }
                        if (SupEcoASec52DetailSummary.TotalIGST != SupEcoASec52DetailSummaryFromPortal.TotalIGST) { SupEcoASec52DetailSummary.TotalIGSTMismatchFlag = SupEcoASec52DetailSummaryFromPortal.TotalIGSTMismatchFlag = 1; }
                        if (SupEcoASec52DetailSummary.TotalInvoiceNoteVoucherValue != SupEcoASec52DetailSummaryFromPortal.TotalInvoiceNoteVoucherValue) { SupEcoASec52DetailSummary.TotalInvoiceNoteVoucherValueMismatchFlag = SupEcoASec52DetailSummaryFromPortal.TotalInvoiceNoteVoucherValueMismatchFlag = 1; }
                        if (SupEcoASec52DetailSummary.TotalSGST != SupEcoASec52DetailSummaryFromPortal.TotalSGST) { SupEcoASec52DetailSummary.TotalSGSTMismatchFlag = SupEcoASec52DetailSummaryFromPortal.TotalSGSTMismatchFlag = 1; }
                        if (SupEcoASec52DetailSummary.TotalTax != SupEcoASec52DetailSummaryFromPortal.TotalTax) { SupEcoASec52DetailSummary.TotalTaxMismatchFlag = SupEcoASec52DetailSummaryFromPortal.TotalTaxMismatchFlag = 1; }
                        if (SupEcoASec52DetailSummary.TotalTaxableValue != SupEcoASec52DetailSummaryFromPortal.TotalTaxableValue) { SupEcoASec52DetailSummary.TotalTaxableValueMismatchFlag = SupEcoASec52DetailSummaryFromPortal.TotalTaxableValueMismatchFlag = 1; }
                    }
                    // Pruned on its own counts.
                    if (DataScheduleOnly == true) { if ((SupEcoASec52DetailSummary?.NoOfRecords ?? "0") == "0") { if ((SupEcoASec52DetailSummaryFromPortal?.NoOfRecords ?? "0") == "0") { Summary.Remove(SupEcoASec52DetailSummary); if (gstr1DownloadData != null) { Summary.Remove(SupEcoASec52DetailSummaryFromPortal); } } } }

                    // Services supplied u/s 9(5) of the CGST Act (Amended)
                    GSTRSummaryPanelModel SupEcoASec9Of5DetailSummary = GSTR1Tools.GetSupEcoASec9Of5DetailSummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                    // The amended section 9(5) pair.
                    GSTRSummaryPanelModel SupEcoASec9Of5DetailSummaryFromPortal = new GSTRSummaryPanelModel();
                    SupEcoASec9Of5DetailSummary.Flag = "0";
                    Summary.Add(SupEcoASec9Of5DetailSummary);
                    if (gstr1DownloadData != null)
                    {
                        // Download-side amended total.
                        SupEcoASec9Of5DetailSummaryFromPortal = GSTR1Tools.GetSupEcoASec9Of5DetailSummary(gstr1DownloadData, IncludeRejectedDeletedRecord);
                        SupEcoASec9Of5DetailSummaryFromPortal.Flag = "1";
                        Summary.Add(SupEcoASec9Of5DetailSummaryFromPortal);
                        // Count differences flag both rows.
                        if (SupEcoASec9Of5DetailSummary.NoOfRecords != SupEcoASec9Of5DetailSummaryFromPortal.NoOfRecords) { SupEcoASec9Of5DetailSummary.NoOfRecordsMismatchFlag = SupEcoASec9Of5DetailSummaryFromPortal.NoOfRecordsMismatchFlag = 1; }
                        if (SupEcoASec9Of5DetailSummary.NoOfSupplier != SupEcoASec9Of5DetailSummaryFromPortal.NoOfSupplier) { SupEcoASec9Of5DetailSummary.NoOfSupplierMismatchFlag = SupEcoASec9Of5DetailSummaryFromPortal.NoOfSupplierMismatchFlag = 1; }
                        if (SupEcoASec9Of5DetailSummary.TotalCess != SupEcoASec9Of5DetailSummaryFromPortal.TotalCess) { SupEcoASec9Of5DetailSummary.TotalCessMismatchFlag = SupEcoASec9Of5DetailSummaryFromPortal.TotalCessMismatchFlag = 1; }
                        if (SupEcoASec9Of5DetailSummary.TotalCGST != SupEcoASec9Of5DetailSummaryFromPortal.TotalCGST) { SupEcoASec9Of5DetailSummary.TotalCGSTMismatchFlag = SupEcoASec9Of5DetailSummaryFromPortal.TotalCGSTMismatchFlag = 1; }
                        if (SupEcoASec9Of5DetailSummary.TotalIGST != SupEcoASec9Of5DetailSummaryFromPortal.TotalIGST) { SupEcoASec9Of5DetailSummary.TotalIGSTMismatchFlag = SupEcoASec9Of5DetailSummaryFromPortal.TotalIGSTMismatchFlag = 1; }
                        if (SupEcoASec9Of5DetailSummary.TotalInvoiceNoteVoucherValue != SupEcoASec9Of5DetailSummaryFromPortal.TotalInvoiceNoteVoucherValue) { SupEcoASec9Of5DetailSummary.TotalInvoiceNoteVoucherValueMismatchFlag = SupEcoASec9Of5DetailSummaryFromPortal.TotalInvoiceNoteVoucherValueMismatchFlag = 1; }
                        if (SupEcoASec9Of5DetailSummary.TotalSGST != SupEcoASec9Of5DetailSummaryFromPortal.TotalSGST) { SupEcoASec9Of5DetailSummary.TotalSGSTMismatchFlag = SupEcoASec9Of5DetailSummaryFromPortal.TotalSGSTMismatchFlag = 1; }
                        if (SupEcoASec9Of5DetailSummary.TotalTax != SupEcoASec9Of5DetailSummaryFromPortal.TotalTax) { SupEcoASec9Of5DetailSummary.TotalTaxMismatchFlag = SupEcoASec9Of5DetailSummaryFromPortal.TotalTaxMismatchFlag = 1; }
                        if (SupEcoASec9Of5DetailSummary.TotalTaxableValue != SupEcoASec9Of5DetailSummaryFromPortal.TotalTaxableValue) { SupEcoASec9Of5DetailSummary.TotalTaxableValueMismatchFlag = SupEcoASec9Of5DetailSummaryFromPortal.TotalTaxableValueMismatchFlag = 1; }
                    }
                    // Pruned on its own counts.
                    if (DataScheduleOnly == true) { if ((SupEcoASec9Of5DetailSummary?.NoOfRecords ?? "0") == "0") { if ((SupEcoASec9Of5DetailSummaryFromPortal?.NoOfRecords ?? "0") == "0") { Summary.Remove(SupEcoASec9Of5DetailSummary); if (gstr1DownloadData != null) { Summary.Remove(SupEcoASec9Of5DetailSummaryFromPortal); } } } }

                    // E-commerce B2B
                    GSTRSummaryPanelModel EcomB2bDetailSummary = GSTR1Tools.GetEcomB2bDetailSummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                    // The e-commerce B2B pair.
                    GSTRSummaryPanelModel EcomB2bDetailSummaryFromPortal = new GSTRSummaryPanelModel();
                    EcomB2bDetailSummary.Flag = "0";
                    Summary.Add(EcomB2bDetailSummary);
                    if (gstr1DownloadData != null)
                    {
                        // Download-side e-commerce B2B total.
                        EcomB2bDetailSummaryFromPortal = GSTR1Tools.GetEcomB2bDetailSummary(gstr1DownloadData, IncludeRejectedDeletedRecord);
                        EcomB2bDetailSummaryFromPortal.Flag = "1";
                        Summary.Add(EcomB2bDetailSummaryFromPortal);
                        // Count differences flag both rows.
                        if (EcomB2bDetailSummary.NoOfRecords != EcomB2bDetailSummaryFromPortal.NoOfRecords) { EcomB2bDetailSummary.NoOfRecordsMismatchFlag = EcomB2bDetailSummaryFromPortal.NoOfRecordsMismatchFlag = 1; }
                        if (EcomB2bDetailSummary.NoOfSupplier != EcomB2bDetailSummaryFromPortal.NoOfSupplier) { EcomB2bDetailSummary.NoOfSupplierMismatchFlag = EcomB2bDetailSummaryFromPortal.NoOfSupplierMismatchFlag = 1; }
                        if (EcomB2bDetailSummary.TotalCess != EcomB2bDetailSummaryFromPortal.TotalCess) { EcomB2bDetailSummary.TotalCessMismatchFlag = EcomB2bDetailSummaryFromPortal.TotalCessMismatchFlag = 1; }
                        if (EcomB2bDetailSummary.TotalCGST != EcomB2bDetailSummaryFromPortal.TotalCGST) { EcomB2bDetailSummary.TotalCGSTMismatchFlag = EcomB2bDetailSummaryFromPortal.TotalCGSTMismatchFlag = 1; }
                        if (EcomB2bDetailSummary.TotalIGST != EcomB2bDetailSummaryFromPortal.TotalIGST) { EcomB2bDetailSummary.TotalIGSTMismatchFlag = EcomB2bDetailSummaryFromPortal.TotalIGSTMismatchFlag = 1; }
                        if (EcomB2bDetailSummary.TotalInvoiceNoteVoucherValue != EcomB2bDetailSummaryFromPortal.TotalInvoiceNoteVoucherValue) { EcomB2bDetailSummary.TotalInvoiceNoteVoucherValueMismatchFlag = EcomB2bDetailSummaryFromPortal.TotalInvoiceNoteVoucherValueMismatchFlag = 1; }
                        if (EcomB2bDetailSummary.TotalSGST != EcomB2bDetailSummaryFromPortal.TotalSGST) { EcomB2bDetailSummary.TotalSGSTMismatchFlag = EcomB2bDetailSummaryFromPortal.TotalSGSTMismatchFlag = 1; }
                        if (EcomB2bDetailSummary.TotalTax != EcomB2bDetailSummaryFromPortal.TotalTax) { EcomB2bDetailSummary.TotalTaxMismatchFlag = EcomB2bDetailSummaryFromPortal.TotalTaxMismatchFlag = 1; }
                        if (EcomB2bDetailSummary.TotalTaxableValue != EcomB2bDetailSummaryFromPortal.TotalTaxableValue) { EcomB2bDetailSummary.TotalTaxableValueMismatchFlag = EcomB2bDetailSummaryFromPortal.TotalTaxableValueMismatchFlag = 1; }
                    }
                    // Pruned on its own counts.
                    if (DataScheduleOnly == true) { if ((EcomB2bDetailSummary?.NoOfRecords ?? "0") == "0") { if ((EcomB2bDetailSummaryFromPortal?.NoOfRecords ?? "0") == "0") { Summary.Remove(EcomB2bDetailSummary); if (gstr1DownloadData != null) { Summary.Remove(EcomB2bDetailSummaryFromPortal); } } } }

                    // E-commerce B2C
                    GSTRSummaryPanelModel EcomB2cDetailSummary = GSTR1Tools.GetEcomB2cDetailSummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                    // The e-commerce B2C pair.
                    GSTRSummaryPanelModel EcomB2cDetailSummaryFromPortal = new GSTRSummaryPanelModel();
                    EcomB2cDetailSummary.Flag = "0";
                    Summary.Add(EcomB2cDetailSummary);
                    if (gstr1DownloadData != null)
                    {
                        // Download-side e-commerce B2C total.
                        EcomB2cDetailSummaryFromPortal = GSTR1Tools.GetEcomB2cDetailSummary(gstr1DownloadData, IncludeRejectedDeletedRecord);
                        EcomB2cDetailSummaryFromPortal.Flag = "1";
                        Summary.Add(EcomB2cDetailSummaryFromPortal);
                        // Count differences flag both rows.
                        if (EcomB2cDetailSummary.NoOfRecords != EcomB2cDetailSummaryFromPortal.NoOfRecords) { EcomB2cDetailSummary.NoOfRecordsMismatchFlag = EcomB2cDetailSummaryFromPortal.NoOfRecordsMismatchFlag = 1; }
                        if (EcomB2cDetailSummary.NoOfSupplier != EcomB2cDetailSummaryFromPortal.NoOfSupplier) { EcomB2cDetailSummary.NoOfSupplierMismatchFlag = EcomB2cDetailSummaryFromPortal.NoOfSupplierMismatchFlag = 1; }
                        if (EcomB2cDetailSummary.TotalCess != EcomB2cDetailSummaryFromPortal.TotalCess) { EcomB2cDetailSummary.TotalCessMismatchFlag = EcomB2cDetailSummaryFromPortal.TotalCessMismatchFlag = 1; }
                        if (EcomB2cDetailSummary.TotalCGST != EcomB2cDetailSummaryFromPortal.TotalCGST) { EcomB2cDetailSummary.TotalCGSTMismatchFlag = EcomB2cDetailSummaryFromPortal.TotalCGSTMismatchFlag = 1; }
                        if (EcomB2cDetailSummary.TotalIGST != EcomB2cDetailSummaryFromPortal.TotalIGST) { EcomB2cDetailSummary.TotalIGSTMismatchFlag = EcomB2cDetailSummaryFromPortal.TotalIGSTMismatchFlag = 1; }
                        if (EcomB2cDetailSummary.TotalInvoiceNoteVoucherValue != EcomB2cDetailSummaryFromPortal.TotalInvoiceNoteVoucherValue) { EcomB2cDetailSummary.TotalInvoiceNoteVoucherValueMismatchFlag = EcomB2cDetailSummaryFromPortal.TotalInvoiceNoteVoucherValueMismatchFlag = 1; }
                        if (EcomB2cDetailSummary.TotalSGST != EcomB2cDetailSummaryFromPortal.TotalSGST) { EcomB2cDetailSummary.TotalSGSTMismatchFlag = EcomB2cDetailSummaryFromPortal.TotalSGSTMismatchFlag = 1; }
                        if (EcomB2cDetailSummary.TotalTax != EcomB2cDetailSummaryFromPortal.TotalTax) { EcomB2cDetailSummary.TotalTaxMismatchFlag = EcomB2cDetailSummaryFromPortal.TotalTaxMismatchFlag = 1; }
                        if (EcomB2cDetailSummary.TotalTaxableValue != EcomB2cDetailSummaryFromPortal.TotalTaxableValue) { EcomB2cDetailSummary.TotalTaxableValueMismatchFlag = EcomB2cDetailSummaryFromPortal.TotalTaxableValueMismatchFlag = 1; }
                    }
                    // Pruned on its own counts.
                    if (DataScheduleOnly == true) { if ((EcomB2cDetailSummary?.NoOfRecords ?? "0") == "0") { if ((EcomB2cDetailSummaryFromPortal?.NoOfRecords ?? "0") == "0") { Summary.Remove(EcomB2cDetailSummary); if (gstr1DownloadData != null) { Summary.Remove(EcomB2cDetailSummaryFromPortal); } } } }

                    // E-commerce URP to B
                    GSTRSummaryPanelModel EcomUrpToBDetailSummary = GSTR1Tools.GetEcomUrpToBDetailSummary(gstr1SavedData, IncludeRejectedDeletedRecord, false);
                    // The extra false argument is passed identically for saved and downloaded
                    // data, so both rows are totalled the same way. The amended URP-to-B calls
                    // below also pass false.
                    GSTRSummaryPanelModel EcomUrpToBDetailSummaryFromPortal = new GSTRSummaryPanelModel();
                    EcomUrpToBDetailSummary.Flag = "0";
                    Summary.Add(EcomUrpToBDetailSummary);
                    if (gstr1DownloadData != null)
                    {
                        // Download-side URP-to-B total, built with the same false argument.
                        EcomUrpToBDetailSummaryFromPortal = GSTR1Tools.GetEcomUrpToBDetailSummary(gstr1DownloadData, IncludeRejectedDeletedRecord, false);
                        EcomUrpToBDetailSummaryFromPortal.Flag = "1";
                        Summary.Add(EcomUrpToBDetailSummaryFromPortal);
                        // Count differences flag both rows.
                        if (EcomUrpToBDetailSummary.NoOfRecords != EcomUrpToBDetailSummaryFromPortal.NoOfRecords) { EcomUrpToBDetailSummary.NoOfRecordsMismatchFlag = EcomUrpToBDetailSummaryFromPortal.NoOfRecordsMismatchFlag = 1; }
                        if (EcomUrpToBDetailSummary.NoOfSupplier != EcomUrpToBDetailSummaryFromPortal.NoOfSupplier) { EcomUrpToBDetailSummary.NoOfSupplierMismatchFlag = EcomUrpToBDetailSummaryFromPortal.NoOfSupplierMismatchFlag = 1; }
                        if (EcomUrpToBDetailSummary.TotalCess != EcomUrpToBDetailSummaryFromPortal.TotalCess) { EcomUrpToBDetailSummary.TotalCessMismatchFlag = EcomUrpToBDetailSummaryFromPortal.TotalCessMismatchFlag = 1; }
                        if (EcomUrpToBDetailSummary.TotalCGST != EcomUrpToBDetailSummaryFromPortal.TotalCGST) { EcomUrpToBDetailSummary.TotalCGSTMismatchFlag = EcomUrpToBDetailSummaryFromPortal.TotalCGSTMismatchFlag = 1; }
                        if (EcomUrpToBDetailSummary.TotalIGST != EcomUrpToBDetailSummaryFromPortal.TotalIGST) { EcomUrpToBDetailSummary.TotalIGSTMismatchFlag = EcomUrpToBDetailSummaryFromPortal.TotalIGSTMismatchFlag = 1; }
                        if (EcomUrpToBDetailSummary.TotalInvoiceNoteVoucherValue != EcomUrpToBDetailSummaryFromPortal.TotalInvoiceNoteVoucherValue) { EcomUrpToBDetailSummary.TotalInvoiceNoteVoucherValueMismatchFlag = EcomUrpToBDetailSummaryFromPortal.TotalInvoiceNoteVoucherValueMismatchFlag = 1; }
                        if (EcomUrpToBDetailSummary.TotalSGST != EcomUrpToBDetailSummaryFromPortal.TotalSGST) { EcomUrpToBDetailSummary.TotalSGSTMismatchFlag = EcomUrpToBDetailSummaryFromPortal.TotalSGSTMismatchFlag = 1; }
                        if (EcomUrpToBDetailSummary.TotalTax != EcomUrpToBDetailSummaryFromPortal.TotalTax) { EcomUrpToBDetailSummary.TotalTaxMismatchFlag = EcomUrpToBDetailSummaryFromPortal.TotalTaxMismatchFlag = 1; }
                        if (EcomUrpToBDetailSummary.TotalTaxableValue != EcomUrpToBDetailSummaryFromPortal.TotalTaxableValue) { EcomUrpToBDetailSummary.TotalTaxableValueMismatchFlag = EcomUrpToBDetailSummaryFromPortal.TotalTaxableValueMismatchFlag = 1; }
                    }
                    // Pruned on its own counts.
                    if (DataScheduleOnly == true) { if ((EcomUrpToBDetailSummary?.NoOfRecords ?? "0") == "0") { if ((EcomUrpToBDetailSummaryFromPortal?.NoOfRecords ?? "0") == "0") { Summary.Remove(EcomUrpToBDetailSummary); if (gstr1DownloadData != null) { Summary.Remove(EcomUrpToBDetailSummaryFromPortal); } } } }

                    // E-commerce URP to C
                    GSTRSummaryPanelModel EcomUrpToCDetailSummary = GSTR1Tools.GetEcomUrpToCDetailSummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                    // The URP-to-C pair, whose helper takes no extra argument.
                    GSTRSummaryPanelModel EcomUrpToCDetailSummaryFromPortal = new GSTRSummaryPanelModel();
                    EcomUrpToCDetailSummary.Flag = "0";
                    Summary.Add(EcomUrpToCDetailSummary);
                    if (gstr1DownloadData != null)
                    {
                        // Download-side URP-to-C total.
                        EcomUrpToCDetailSummaryFromPortal = GSTR1Tools.GetEcomUrpToCDetailSummary(gstr1DownloadData, IncludeRejectedDeletedRecord);
                        EcomUrpToCDetailSummaryFromPortal.Flag = "1";
                        Summary.Add(EcomUrpToCDetailSummaryFromPortal);
                        // Count differences flag both rows.
                        if (EcomUrpToCDetailSummary.NoOfRecords != EcomUrpToCDetailSummaryFromPortal.NoOfRecords) { EcomUrpToCDetailSummary.NoOfRecordsMismatchFlag = EcomUrpToCDetailSummaryFromPortal.NoOfRecordsMismatchFlag = 1; }
                        if (EcomUrpToCDetailSummary.NoOfSupplier != EcomUrpToCDetailSummaryFromPortal.NoOfSupplier) { EcomUrpToCDetailSummary.NoOfSupplierMismatchFlag = EcomUrpToCDetailSummaryFromPortal.NoOfSupplierMismatchFlag = 1; }
                        if (EcomUrpToCDetailSummary.TotalCess != EcomUrpToCDetailSummaryFromPortal.TotalCess) { EcomUrpToCDetailSummary.TotalCessMismatchFlag = EcomUrpToCDetailSummaryFromPortal.TotalCessMismatchFlag = 1; }
                        if (EcomUrpToCDetailSummary.TotalCGST != EcomUrpToCDetailSummaryFromPortal.TotalCGST) { EcomUrpToCDetailSummary.TotalCGSTMismatchFlag = EcomUrpToCDetailSummaryFromPortal.TotalCGSTMismatchFlag = 1; }
                        if (EcomUrpToCDetailSummary.TotalIGST != EcomUrpToCDetailSummaryFromPortal.TotalIGST) { EcomUrpToCDetailSummary.TotalIGSTMismatchFlag = EcomUrpToCDetailSummaryFromPortal.TotalIGSTMismatchFlag = 1; }
                        if (EcomUrpToCDetailSummary.TotalInvoiceNoteVoucherValue != EcomUrpToCDetailSummaryFromPortal.TotalInvoiceNoteVoucherValue) { EcomUrpToCDetailSummary.TotalInvoiceNoteVoucherValueMismatchFlag = EcomUrpToCDetailSummaryFromPortal.TotalInvoiceNoteVoucherValueMismatchFlag = 1; }
                        if (EcomUrpToCDetailSummary.TotalSGST != EcomUrpToCDetailSummaryFromPortal.TotalSGST) { EcomUrpToCDetailSummary.TotalSGSTMismatchFlag = EcomUrpToCDetailSummaryFromPortal.TotalSGSTMismatchFlag = 1; }
                        if (EcomUrpToCDetailSummary.TotalTax != EcomUrpToCDetailSummaryFromPortal.TotalTax) { EcomUrpToCDetailSummary.TotalTaxMismatchFlag = EcomUrpToCDetailSummaryFromPortal.TotalTaxMismatchFlag = 1; }
                        if (EcomUrpToCDetailSummary.TotalTaxableValue != EcomUrpToCDetailSummaryFromPortal.TotalTaxableValue) { EcomUrpToCDetailSummary.TotalTaxableValueMismatchFlag = EcomUrpToCDetailSummaryFromPortal.TotalTaxableValueMismatchFlag = 1; }
                    }
                    // Pruned on its own counts.
                    if (DataScheduleOnly == true) { if ((EcomUrpToCDetailSummary?.NoOfRecords ?? "0") == "0") { if ((EcomUrpToCDetailSummaryFromPortal?.NoOfRecords ?? "0") == "0") { Summary.Remove(EcomUrpToCDetailSummary); if (gstr1DownloadData != null) { Summary.Remove(EcomUrpToCDetailSummaryFromPortal); } } } }

                    // E-commerce B2B (Amended)
                    GSTRSummaryPanelModel EcomB2baDetailSummary = GSTR1Tools.GetEcomB2baDetailSummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                    // The amended e-commerce B2B pair.
                    GSTRSummaryPanelModel EcomB2baDetailSummaryFromPortal = new GSTRSummaryPanelModel();
                    EcomB2baDetailSummary.Flag = "0";
                    Summary.Add(EcomB2baDetailSummary);
                    if (gstr1DownloadData != null)
                    {
                        // Download-side amended total.
                        EcomB2baDetailSummaryFromPortal = GSTR1Tools.GetEcomB2baDetailSummary(gstr1DownloadData, IncludeRejectedDeletedRecord);
                        EcomB2baDetailSummaryFromPortal.Flag = "1";
                        Summary.Add(EcomB2baDetailSummaryFromPortal);
                        // Count differences flag both rows.
                        if (EcomB2baDetailSummary.NoOfRecords != EcomB2baDetailSummaryFromPortal.NoOfRecords) { EcomB2baDetailSummary.NoOfRecordsMismatchFlag = EcomB2baDetailSummaryFromPortal.NoOfRecordsMismatchFlag = 1; }
                        if (EcomB2baDetailSummary.NoOfSupplier != EcomB2baDetailSummaryFromPortal.NoOfSupplier) { EcomB2baDetailSummary.NoOfSupplierMismatchFlag = EcomB2baDetailSummaryFromPortal.NoOfSupplierMismatchFlag = 1; }
                        if (EcomB2baDetailSummary.TotalCess != EcomB2baDetailSummaryFromPortal.TotalCess) { EcomB2baDetailSummary.TotalCessMismatchFlag = EcomB2baDetailSummaryFromPortal.TotalCessMismatchFlag = 1; }
                        if (EcomB2baDetailSummary.TotalCGST != EcomB2baDetailSummaryFromPortal.TotalCGST) { EcomB2baDetailSummary.TotalCGSTMismatchFlag = EcomB2baDetailSummaryFromPortal.TotalCGSTMismatchFlag = 1; }
                        if (EcomB2baDetailSummary.TotalIGST != EcomB2baDetailSummaryFromPortal.TotalIGST) { EcomB2baDetailSummary.TotalIGSTMismatchFlag = EcomB2baDetailSummaryFromPortal.TotalIGSTMismatchFlag = 1; }
                        if (EcomB2baDetailSummary.TotalInvoiceNoteVoucherValue != EcomB2baDetailSummaryFromPortal.TotalInvoiceNoteVoucherValue) { EcomB2baDetailSummary.TotalInvoiceNoteVoucherValueMismatchFlag = EcomB2baDetailSummaryFromPortal.TotalInvoiceNoteVoucherValueMismatchFlag = 1; }
                        if (EcomB2baDetailSummary.TotalSGST != EcomB2baDetailSummaryFromPortal.TotalSGST) { EcomB2baDetailSummary.TotalSGSTMismatchFlag = EcomB2baDetailSummaryFromPortal.TotalSGSTMismatchFlag = 1; }
                        if (EcomB2baDetailSummary.TotalTax != EcomB2baDetailSummaryFromPortal.TotalTax) { EcomB2baDetailSummary.TotalTaxMismatchFlag = EcomB2baDetailSummaryFromPortal.TotalTaxMismatchFlag = 1; }
                        if (EcomB2baDetailSummary.TotalTaxableValue != EcomB2baDetailSummaryFromPortal.TotalTaxableValue) { EcomB2baDetailSummary.TotalTaxableValueMismatchFlag = EcomB2baDetailSummaryFromPortal.TotalTaxableValueMismatchFlag = 1; }
                    }
                    // Pruned on its own counts.
                    if (DataScheduleOnly == true) { if ((EcomB2baDetailSummary?.NoOfRecords ?? "0") == "0") { if ((EcomB2baDetailSummaryFromPortal?.NoOfRecords ?? "0") == "0") { Summary.Remove(EcomB2baDetailSummary); if (gstr1DownloadData != null) { Summary.Remove(EcomB2baDetailSummaryFromPortal); } } } }

                    // E-commerce B2C (Amended)
                    GSTRSummaryPanelModel EcomB2caDetailSummary = GSTR1Tools.GetEcomB2caDetailSummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                    // The amended e-commerce B2C pair.
                    GSTRSummaryPanelModel EcomB2caDetailSummaryFromPortal = new GSTRSummaryPanelModel();
                    EcomB2caDetailSummary.Flag = "0";
                    Summary.Add(EcomB2caDetailSummary);
                    if (gstr1DownloadData != null)
                    {
                        // Download-side amended total.
                        EcomB2caDetailSummaryFromPortal = GSTR1Tools.GetEcomB2caDetailSummary(gstr1DownloadData, IncludeRejectedDeletedRecord);
                        EcomB2caDetailSummaryFromPortal.Flag = "1";
                        Summary.Add(EcomB2caDetailSummaryFromPortal);
                        // Count differences flag both rows.
                        if (EcomB2caDetailSummary.NoOfRecords != EcomB2caDetailSummaryFromPortal.NoOfRecords) { EcomB2caDetailSummary.NoOfRecordsMismatchFlag = EcomB2caDetailSummaryFromPortal.NoOfRecordsMismatchFlag = 1; }
                        if (EcomB2caDetailSummary.NoOfSupplier != EcomB2caDetailSummaryFromPortal.NoOfSupplier) { EcomB2caDetailSummary.NoOfSupplierMismatchFlag = EcomB2caDetailSummaryFromPortal.NoOfSupplierMismatchFlag = 1; }
                        if (EcomB2caDetailSummary.TotalCess != EcomB2caDetailSummaryFromPortal.TotalCess) { EcomB2caDetailSummary.TotalCessMismatchFlag = EcomB2caDetailSummaryFromPortal.TotalCessMismatchFlag = 1; }
                        if (EcomB2caDetailSummary.TotalCGST != EcomB2caDetailSummaryFromPortal.TotalCGST) { EcomB2caDetailSummary.TotalCGSTMismatchFlag = EcomB2caDetailSummaryFromPortal.TotalCGSTMismatchFlag = 1; }
                        if (EcomB2caDetailSummary.TotalIGST != EcomB2caDetailSummaryFromPortal.TotalIGST) { EcomB2caDetailSummary.TotalIGSTMismatchFlag = EcomB2caDetailSummaryFromPortal.TotalIGSTMismatchFlag = 1; }
                        if (EcomB2caDetailSummary.TotalInvoiceNoteVoucherValue != EcomB2caDetailSummaryFromPortal.TotalInvoiceNoteVoucherValue) { EcomB2caDetailSummary.TotalInvoiceNoteVoucherValueMismatchFlag = EcomB2caDetailSummaryFromPortal.TotalInvoiceNoteVoucherValueMismatchFlag = 1; }
                        if (EcomB2caDetailSummary.TotalSGST != EcomB2caDetailSummaryFromPortal.TotalSGST) { EcomB2caDetailSummary.TotalSGSTMismatchFlag = EcomB2caDetailSummaryFromPortal.TotalSGSTMismatchFlag = 1; }
                        if (EcomB2caDetailSummary.TotalTax != EcomB2caDetailSummaryFromPortal.TotalTax) { EcomB2caDetailSummary.TotalTaxMismatchFlag = EcomB2caDetailSummaryFromPortal.TotalTaxMismatchFlag = 1; }
                        if (EcomB2caDetailSummary.TotalTaxableValue != EcomB2caDetailSummaryFromPortal.TotalTaxableValue) { EcomB2caDetailSummary.TotalTaxableValueMismatchFlag = EcomB2caDetailSummaryFromPortal.TotalTaxableValueMismatchFlag = 1; }
                    }
                    // Pruned on its own counts.
                    if (DataScheduleOnly == true) { if ((EcomB2caDetailSummary?.NoOfRecords ?? "0") == "0") { if ((EcomB2caDetailSummaryFromPortal?.NoOfRecords ?? "0") == "0") { Summary.Remove(EcomB2caDetailSummary); if (gstr1DownloadData != null) { Summary.Remove(EcomB2caDetailSummaryFromPortal); } } } }

                    // E-commerce URP to B (Amended)
                    GSTRSummaryPanelModel EcomUrpToBaDetailSummary = GSTR1Tools.GetEcomUrpToBaDetailSummary(gstr1SavedData, IncludeRejectedDeletedRecord, false);
                    // The amended URP-to-B pair, again passing false for both sources.
                    GSTRSummaryPanelModel EcomUrpToBaDetailSummaryFromPortal = new GSTRSummaryPanelModel();
                    EcomUrpToBaDetailSummary.Flag = "0";
                    Summary.Add(EcomUrpToBaDetailSummary);
                    if (gstr1DownloadData != null)
                    {
                        // Download-side amended total with the same false argument.
                        EcomUrpToBaDetailSummaryFromPortal = GSTR1Tools.GetEcomUrpToBaDetailSummary(gstr1DownloadData, IncludeRejectedDeletedRecord, false);
                        EcomUrpToBaDetailSummaryFromPortal.Flag = "1";
                        Summary.Add(EcomUrpToBaDetailSummaryFromPortal);
                        // Count differences flag both rows.
                        if (EcomUrpToBaDetailSummary.NoOfRecords != EcomUrpToBaDetailSummaryFromPortal.NoOfRecords) { EcomUrpToBaDetailSummary.NoOfRecordsMismatchFlag = EcomUrpToBaDetailSummaryFromPortal.NoOfRecordsMismatchFlag = 1; }
                        if (EcomUrpToBaDetailSummary.NoOfSupplier != EcomUrpToBaDetailSummaryFromPortal.NoOfSupplier) { EcomUrpToBaDetailSummary.NoOfSupplierMismatchFlag = EcomUrpToBaDetailSummaryFromPortal.NoOfSupplierMismatchFlag = 1; }
                        if (EcomUrpToBaDetailSummary.TotalCess != EcomUrpToBaDetailSummaryFromPortal.TotalCess) { EcomUrpToBaDetailSummary.TotalCessMismatchFlag = EcomUrpToBaDetailSummaryFromPortal.TotalCessMismatchFlag = 1; }
                        if (EcomUrpToBaDetailSummary.TotalCGST != EcomUrpToBaDetailSummaryFromPortal.TotalCGST) { EcomUrpToBaDetailSummary.TotalCGSTMismatchFlag = EcomUrpToBaDetailSummaryFromPortal.TotalCGSTMismatchFlag = 1; }
                        if (EcomUrpToBaDetailSummary.TotalIGST != EcomUrpToBaDetailSummaryFromPortal.TotalIGST) { EcomUrpToBaDetailSummary.TotalIGSTMismatchFlag = EcomUrpToBaDetailSummaryFromPortal.TotalIGSTMismatchFlag = 1; }
                        if (EcomUrpToBaDetailSummary.TotalInvoiceNoteVoucherValue != EcomUrpToBaDetailSummaryFromPortal.TotalInvoiceNoteVoucherValue) { EcomUrpToBaDetailSummary.TotalInvoiceNoteVoucherValueMismatchFlag = EcomUrpToBaDetailSummaryFromPortal.TotalInvoiceNoteVoucherValueMismatchFlag = 1; }
                        if (EcomUrpToBaDetailSummary.TotalSGST != EcomUrpToBaDetailSummaryFromPortal.TotalSGST) { EcomUrpToBaDetailSummary.TotalSGSTMismatchFlag = EcomUrpToBaDetailSummaryFromPortal.TotalSGSTMismatchFlag = 1; }
                        if (EcomUrpToBaDetailSummary.TotalTax != EcomUrpToBaDetailSummaryFromPortal.TotalTax) { EcomUrpToBaDetailSummary.TotalTaxMismatchFlag = EcomUrpToBaDetailSummaryFromPortal.TotalTaxMismatchFlag = 1; }
                        if (EcomUrpToBaDetailSummary.TotalTaxableValue != EcomUrpToBaDetailSummaryFromPortal.TotalTaxableValue) { EcomUrpToBaDetailSummary.TotalTaxableValueMismatchFlag = EcomUrpToBaDetailSummaryFromPortal.TotalTaxableValueMismatchFlag = 1; }
                    }
                    // Pruned on its own counts.
                    if (DataScheduleOnly == true) { if ((EcomUrpToBaDetailSummary?.NoOfRecords ?? "0") == "0") { if ((EcomUrpToBaDetailSummaryFromPortal?.NoOfRecords ?? "0") == "0") { Summary.Remove(EcomUrpToBaDetailSummary); if (gstr1DownloadData != null) { Summary.Remove(EcomUrpToBaDetailSummaryFromPortal); } } } }

                    // E-commerce URP to C (Amended)
                    GSTRSummaryPanelModel EcomUrpToCaDetailSummary = GSTR1Tools.GetEcomUrpToCaDetailSummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                    // The amended URP-to-C pair, the last schedule added.
                    GSTRSummaryPanelModel EcomUrpToCaDetailSummaryFromPortal = new GSTRSummaryPanelModel();
                    EcomUrpToCaDetailSummary.Flag = "0";
                    Summary.Add(EcomUrpToCaDetailSummary);
                    if (gstr1DownloadData != null)
                    {
                        // Download-side amended total.
                        EcomUrpToCaDetailSummaryFromPortal = GSTR1Tools.GetEcomUrpToCaDetailSummary(gstr1DownloadData, IncludeRejectedDeletedRecord);
                        EcomUrpToCaDetailSummaryFromPortal.Flag = "1";
                        Summary.Add(EcomUrpToCaDetailSummaryFromPortal);
                        // Count differences flag both rows.
                        if (EcomUrpToCaDetailSummary.NoOfRecords != EcomUrpToCaDetailSummaryFromPortal.NoOfRecords) { EcomUrpToCaDetailSummary.NoOfRecordsMismatchFlag = EcomUrpToCaDetailSummaryFromPortal.NoOfRecordsMismatchFlag = 1; }
                        if (EcomUrpToCaDetailSummary.NoOfSupplier != EcomUrpToCaDetailSummaryFromPortal.NoOfSupplier) { EcomUrpToCaDetailSummary.NoOfSupplierMismatchFlag = EcomUrpToCaDetailSummaryFromPortal.NoOfSupplierMismatchFlag = 1; }
                        if (EcomUrpToCaDetailSummary.TotalCess != EcomUrpToCaDetailSummaryFromPortal.TotalCess) { EcomUrpToCaDetailSummary.TotalCessMismatchFlag = EcomUrpToCaDetailSummaryFromPortal.TotalCessMismatchFlag = 1; }
                        if (EcomUrpToCaDetailSummary.TotalCGST != EcomUrpToCaDetailSummaryFromPortal.TotalCGST) { EcomUrpToCaDetailSummary.TotalCGSTMismatchFlag = EcomUrpToCaDetailSummaryFromPortal.TotalCGSTMismatchFlag = 1; }
                        if (EcomUrpToCaDetailSummary.TotalIGST != EcomUrpToCaDetailSummaryFromPortal.TotalIGST) { EcomUrpToCaDetailSummary.TotalIGSTMismatchFlag = EcomUrpToCaDetailSummaryFromPortal.TotalIGSTMismatchFlag = 1; }
                        if (EcomUrpToCaDetailSummary.TotalInvoiceNoteVoucherValue != EcomUrpToCaDetailSummaryFromPortal.TotalInvoiceNoteVoucherValue) { EcomUrpToCaDetailSummary.TotalInvoiceNoteVoucherValueMismatchFlag = EcomUrpToCaDetailSummaryFromPortal.TotalInvoiceNoteVoucherValueMismatchFlag = 1; }
                        if (EcomUrpToCaDetailSummary.TotalSGST != EcomUrpToCaDetailSummaryFromPortal.TotalSGST) { EcomUrpToCaDetailSummary.TotalSGSTMismatchFlag = EcomUrpToCaDetailSummaryFromPortal.TotalSGSTMismatchFlag = 1; }
                        if (EcomUrpToCaDetailSummary.TotalTax != EcomUrpToCaDetailSummaryFromPortal.TotalTax) { EcomUrpToCaDetailSummary.TotalTaxMismatchFlag = EcomUrpToCaDetailSummaryFromPortal.TotalTaxMismatchFlag = 1; }
                        if (EcomUrpToCaDetailSummary.TotalTaxableValue != EcomUrpToCaDetailSummaryFromPortal.TotalTaxableValue) { EcomUrpToCaDetailSummary.TotalTaxableValueMismatchFlag = EcomUrpToCaDetailSummaryFromPortal.TotalTaxableValueMismatchFlag = 1; }
                    }
                    // This is the final schedule. If an exception is raised partway through the
                    // method, the catch only logs it and removes nothing, so rows added before the
                    // failure stay in Summary.
                    if (DataScheduleOnly == true) { if ((EcomUrpToCaDetailSummary?.NoOfRecords ?? "0") == "0") { if ((EcomUrpToCaDetailSummaryFromPortal?.NoOfRecords ?? "0") == "0") { Summary.Remove(EcomUrpToCaDetailSummary); if (gstr1DownloadData != null) { Summary.Remove(EcomUrpToCaDetailSummaryFromPortal); } } } }
                }

            }
            catch (Exception ex) { Logger.DBError(ex, ProgressPanel); }
        }
    }
}
