/*
 * Builds the GSTR1A summary panel by comparing, schedule by schedule, the locally saved return
 * with the downloaded return for the same client and filing period. LoadSummary reads the two
 * records from DatabaseContext one after the other. For each schedule it asks a GSTR1ATools
 * summary method for one row per record and appends the saved row, then the downloaded row, to the
 * shared Summary collection. Wherever a figure differs, it sets the matching mismatch flag on both
 * rows. Empty pairs are removed only after they have been added and compared, so the surviving
 * rows keep a fixed schedule order. The value of SummaryLoadCallNo captured at entry is compared
 * with its value after the awaits, and a load whose number has changed adds nothing; which HSN and
 * e-commerce rows appear depends on FY, FilingPeriod, Month and several settings read while the
 * rows are built.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls.Common;
using EvviTo.Core;
using System.Windows.Media.Animation;
using Point = System.Windows.Point;
using System.IO;
using Path = System.IO.Path;
using System.Windows.Controls.Primitives;
using System.IO.Compression;
using EvviTo.API;
using Syncfusion.XlsIO;
using Window = System.Windows.Window;
using WinForm = System.Windows.Forms;
using Syncfusion.UI.Xaml.Grid;
using System.Net;
using System.Windows.Media.TextFormatting;
using System.Xaml;
using Syncfusion.Data.Extensions;
using System.Net.Http;
using static System.Net.WebRequestMethods;
using Newtonsoft.Json;
using GenerateUDIN;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1AUpload.xaml
    /// </summary>

    public partial class GSTR1AUpload : ApiUCBase
    {
       
        /// <summary>
        /// Rebuilds Summary as one pair of rows per schedule. Each pair is the saved-data row (Flag
        /// "0"), followed by the downloaded row (Flag "1") when a downloaded record exists. Every
        /// field that differs between the two rows is flagged on both. IncludeRejectedDeletedRecord
        /// is passed to every summary call. IncludeReverseChargeRecord is passed only to the B2B,
        /// B2BA, CDNR and CDNRA calls. DataScheduleOnly hides pairs that have no records on either
        /// side. The method is async void, so callers cannot await it or observe its exceptions;
        /// every exception ends in the catch at the bottom.
        /// </summary>
        internal async void LoadSummary(bool IncludeRejectedDeletedRecord = false, bool IncludeReverseChargeRecord = false, bool DataScheduleOnly = false)
        {
            // Callers bump SummaryLoadCallNo before each call, so this is the number of this load.
            int CallNo = SummaryLoadCallNo;
            // The guard returns below sit inside the try but throw nothing, so they end the load
            // silently. Only exceptions reach the catch at the bottom.
            try
            {
                // A Month of "00" returns before anything is cleared, so the rows from the
                // previous build stay on screen.
                if (Month == "00")
                {
                    // Month is compared as exact text, so only the two-character value "00" stops
                    // the load here. A value such as "0" goes on to the context and tab checks.
                    return;
                }
                // Without a context nothing can be queried. Summary is left untouched rather than
                // emptied.
                if (DatabaseContext == null)
                {
                    // Together with the Month and tab checks, this is one of the only conditions
                    // under which a call leaves Summary as it was. Once all three pass, the Clear
                    // below always runs.
                    return;
                }
                // Rows are built only while the first tab is selected. On any other tab the
                // existing rows are kept as they are.
                if (selectedTabIndex != 0)
                {
                    // selectedTabIndex is read only here. Switching tabs while the queries below
                    // are awaited does not stop the build, because the index is not checked again.
                    return;
                }
                // Created on first use so that the Clear and Add calls below never meet a null
                // collection.
                if (Summary == null)
                {
                    // After this first assignment, later loads reuse the same instance and empty
                    // it with Clear rather than replacing it.
                    Summary = new ObservableCollection<GSTRSummaryPanelModel>();
                }
                // Cleared before the queries run, so the bound grid is empty while they are
                // awaited. Rows reappear one schedule at a time as each pair is added.
                Summary.Clear();
                // Reset on every build and set true only when a downloaded record is found below,
                // so it never carries over from an earlier period or client.
                DownloadDataPresent = false;
                // ClientId, FormName "GSTR1A", ViewMode "Saved Data" and FilingPeriod must all
                // match the stored values exactly. There is no OrderBy, so if several rows match,
                // which one is returned is not fixed. FirstOrDefaultAsync gives null when nothing
                // matches.
                EvviTo.Core.Gstr1 gstr1SavedData = await DatabaseContext.dbGstr1.Where(x => x.ClientId == TaxPayerID && x.FormName == "GSTR1A" && x.ViewMode == "Saved Data" && x.FilingPeriod == FilingPeriod).FirstOrDefaultAsync();
                // Awaited after the first query on the same DatabaseContext. Entity Framework does
                // not allow two operations on one context at once, so running both queries
                // together would throw. A null result means no downloaded data: only saved rows
                // are shown and no mismatch flags are set.
                EvviTo.Core.Gstr1 d = await DatabaseContext.dbGstr1.Where(x => x.ClientId == TaxPayerID && x.FormName == "GSTR1A" && x.ViewMode == "Download Data" && x.FilingPeriod == FilingPeriod).FirstOrDefaultAsync();
                // A newer load started while these queries were awaited; it fills the panel, so
                // this one adds nothing.
                if (CallNo != SummaryLoadCallNo)
                {
                    // After this check the method has no further await. Once it resumes here, the
                    // rest of the build runs to the end as one uninterrupted step, and no later
                    // check of SummaryLoadCallNo is needed.
                    return;
                }
                // The B2B call receives both include switches. The downloaded side below receives
                // the same values, so both rows are filtered alike.
                var b2bSummary = EvviTo.Core.GSTR1ATools.GetB2bSummary(gstr1SavedData, IncludeRejectedDeletedRecord, IncludeReverseChargeRecord);
                // An empty model stands in for the downloaded row until one is built. This lets
                // the DataScheduleOnly check read it when there is no downloaded record.
                var b2bSummaryOnline = new GSTRSummaryPanelModel();
                // Flag "0" marks the saved row and "1" the downloaded row. The flag is set after
                // the call, so it overrides anything the summary tool put there.
                b2bSummary.Flag = "0";
                // The saved row is added before the downloaded row, so every pair appears
                // saved-first in the grid.
                Summary.Add(b2bSummary);
                // d is the only test for the downloaded side in every schedule. A downloaded
                // record that exists but holds no entries still produces downloaded rows and
                // comparisons.
                if (d != null)
                {
                    // Set inside the branch so the flag stays false when there is no downloaded
                    // record.
                    DownloadDataPresent = true;
                    // The same call with the same arguments as the saved side. Any difference in
                    // arguments would make the comparison below set flags for differences in
                    // filtering rather than in data.
                    b2bSummaryOnline = EvviTo.Core.GSTR1ATools.GetB2bSummary(d, IncludeRejectedDeletedRecord, IncludeReverseChargeRecord);
                    // Set before the row is added, so the row enters the collection already marked
                    // as downloaded.
                    b2bSummaryOnline.Flag = "1";
                    // Appended straight after the saved row, so the two rows of the pair sit next
                    // to each other in the collection.
                    Summary.Add(b2bSummaryOnline);
                    // NoOfRecords holds text (it is compared with "0" below), so two counts match
                    // only when their text is identical.
                    if (b2bSummary.NoOfRecords != b2bSummaryOnline.NoOfRecords)
                    {
                        // The chained assignment sets the flag on both rows, so either row can
                        // highlight the cell. Flags are only ever set to 1 here, never cleared.
                        b2bSummary.NoOfRecordsMismatchFlag = b2bSummaryOnline.NoOfRecordsMismatchFlag = 1;
                    }
                    // Each of the nine checks is independent. A pair can carry any mix of flags,
                    // for example a count flag and a taxable-value flag while every tax column
                    // matches.
                    if (b2bSummary.NoOfSupplier != b2bSummaryOnline.NoOfSupplier)
                    {
                        b2bSummary.NoOfSupplierMismatchFlag = b2bSummaryOnline.NoOfSupplierMismatchFlag = 1;
                    }
                    // Cess has its own flag. A difference confined to cess flags
                    // TotalCessMismatchFlag, and flags TotalTaxMismatchFlag only if TotalTax also
                    // differs.
                    if (b2bSummary.TotalCess != b2bSummaryOnline.TotalCess)
                    {
                        b2bSummary.TotalCessMismatchFlag = b2bSummaryOnline.TotalCessMismatchFlag = 1;
                    }
                    // CGST, IGST and SGST are checked one by one, so a row can show a CGST
                    // mismatch while IGST and SGST agree.
                    if (b2bSummary.TotalCGST != b2bSummaryOnline.TotalCGST)
                    {
                        b2bSummary.TotalCGSTMismatchFlag = b2bSummaryOnline.TotalCGSTMismatchFlag = 1;
                    }
                    // Example: saved IGST equal to downloaded IGST leaves TotalIGSTMismatchFlag as
                    // the summary tool returned it on both rows. Only an unequal pair sets it to
                    // 1.
                    if (b2bSummary.TotalIGST != b2bSummaryOnline.TotalIGST)
                    {
                        b2bSummary.TotalIGSTMismatchFlag = b2bSummaryOnline.TotalIGSTMismatchFlag = 1;
                    }
                    // TotalInvoiceNoteVoucherValue holds text (the HSN rows further down blank it
                    // with ""), so this compares the exact text of both sides.
                    if (b2bSummary.TotalInvoiceNoteVoucherValue != b2bSummaryOnline.TotalInvoiceNoteVoucherValue)
                    {
                        b2bSummary.TotalInvoiceNoteVoucherValueMismatchFlag = b2bSummaryOnline.TotalInvoiceNoteVoucherValueMismatchFlag = 1;
                    }
                    // SGST is checked independently of CGST, even though both are compared in the
                    // same way.
                    if (b2bSummary.TotalSGST != b2bSummaryOnline.TotalSGST)
                    {
                        b2bSummary.TotalSGSTMismatchFlag = b2bSummaryOnline.TotalSGSTMismatchFlag = 1;
                    }
                    // TotalTax has its own check. If CGST and SGST differ but TotalTax happens to
                    // agree, only the two component columns are flagged.
                    if (b2bSummary.TotalTax != b2bSummaryOnline.TotalTax)
                    {
                        b2bSummary.TotalTaxMismatchFlag = b2bSummaryOnline.TotalTaxMismatchFlag = 1;
                    }
                    // This is the last of the nine checks. Flag is not among the compared fields,
                    // so the "0" and "1" markers never cause a mismatch.
                    if (b2bSummary.TotalTaxableValue != b2bSummaryOnline.TotalTaxableValue)
                    {
                        b2bSummary.TotalTaxableValueMismatchFlag = b2bSummaryOnline.TotalTaxableValueMismatchFlag = 1;
                    }
                }
                // When DataScheduleOnly is false, no row is ever removed, and the grid shows every
                // pair built below, whether empty or not.
                if (DataScheduleOnly)
                {
                    // DataScheduleOnly hides a pair only when both the saved and the downloaded
                    // counts are "0" or null. The test is exact text, so any other spelling of
                    // zero keeps the rows.
                    if ((b2bSummary?.NoOfRecords ?? "0") == "0")
                    {
                        // With d null, this reads the placeholder built by the parameterless
                        // constructor. The result then rests on the saved count and whatever
                        // NoOfRecords that constructor leaves, with null counting as "0".
                        if ((b2bSummaryOnline?.NoOfRecords ?? "0") == "0")
                        {
                            // Rows are added first and removed afterwards, so the rows that
                            // survive keep their schedule order.
                            Summary.Remove(b2bSummary);
                            // The downloaded row was added only when d is not null, so it is
                            // removed under the same condition.
                            if (d != null)
                            {
                                // ObservableCollection.Remove returns false for an item it does
                                // not hold. The d check keeps each removal matched to its add
                                // instead of relying on that.
                                Summary.Remove(b2bSummaryOnline);
                            }
                        }
                    }
                }
                // The B2BA saved row takes both include switches, like B2B.
                var b2baSummary = EvviTo.Core.GSTR1ATools.GetB2baSummary(gstr1SavedData, IncludeRejectedDeletedRecord, IncludeReverseChargeRecord);
                // A placeholder, so the empty-schedule check can read a downloaded row even when
                // none was downloaded.
                var b2baSummaryOnline = new GSTRSummaryPanelModel();
                // Marking the saved B2BA row before adding it keeps the same saved-then-downloaded
                // order as the B2B pair.
                b2baSummary.Flag = "0";
                // Added after the B2B pair, so the B2BA pair follows it in the grid.
                Summary.Add(b2baSummary);
                // The downloaded row and all of its mismatch flags exist only when a downloaded
                // record was found.
                if (d != null)
                {
                    // Already true from the B2B block, because d is the same record. Setting it
                    // again has no further effect.
                    DownloadDataPresent = true;
                    // Called with the same switches as the saved side so the figures are
                    // comparable.
                    b2baSummaryOnline = EvviTo.Core.GSTR1ATools.GetB2baSummary(d, IncludeRejectedDeletedRecord, IncludeReverseChargeRecord);
                    b2baSummaryOnline.Flag = "1";
                    // Every Add appends to the end, so the downloaded B2BA row lands after its
                    // saved row and after the whole B2B pair.
                    Summary.Add(b2baSummaryOnline);
                    // Each differing field flags both rows of the B2BA pair.
                    if (b2baSummary.NoOfRecords != b2baSummaryOnline.NoOfRecords)
                    {
                        // Example: a saved count of "2" against a downloaded "3" sets
                        // NoOfRecordsMismatchFlag to 1 on both B2BA rows. "3" against "3" leaves
                        // both rows as the tool returned them.
                        b2baSummary.NoOfRecordsMismatchFlag = b2baSummaryOnline.NoOfRecordsMismatchFlag = 1;
                    }
                    if (b2baSummary.NoOfSupplier != b2baSummaryOnline.NoOfSupplier)
                    {
                        b2baSummary.NoOfSupplierMismatchFlag = b2baSummaryOnline.NoOfSupplierMismatchFlag = 1;
                    }
                    if (b2baSummary.TotalCess != b2baSummaryOnline.TotalCess)
                    {
                        b2baSummary.TotalCessMismatchFlag = b2baSummaryOnline.TotalCessMismatchFlag = 1;
                    }
                    if (b2baSummary.TotalCGST != b2baSummaryOnline.TotalCGST)
                    {
                        b2baSummary.TotalCGSTMismatchFlag = b2baSummaryOnline.TotalCGSTMismatchFlag = 1;
                    }
                    if (b2baSummary.TotalIGST != b2baSummaryOnline.TotalIGST)
                    {
                        b2baSummary.TotalIGSTMismatchFlag = b2baSummaryOnline.TotalIGSTMismatchFlag = 1;
                    }
                    if (b2baSummary.TotalInvoiceNoteVoucherValue != b2baSummaryOnline.TotalInvoiceNoteVoucherValue)
                    {
                        b2baSummary.TotalInvoiceNoteVoucherValueMismatchFlag = b2baSummaryOnline.TotalInvoiceNoteVoucherValueMismatchFlag = 1;
                    }
                    if (b2baSummary.TotalSGST != b2baSummaryOnline.TotalSGST)
                    {
                        b2baSummary.TotalSGSTMismatchFlag = b2baSummaryOnline.TotalSGSTMismatchFlag = 1;
                    }
                    if (b2baSummary.TotalTax != b2baSummaryOnline.TotalTax)
                    {
                        b2baSummary.TotalTaxMismatchFlag = b2baSummaryOnline.TotalTaxMismatchFlag = 1;
                    }
                    if (b2baSummary.TotalTaxableValue != b2baSummaryOnline.TotalTaxableValue)
                    {
                        b2baSummary.TotalTaxableValueMismatchFlag = b2baSummaryOnline.TotalTaxableValueMismatchFlag = 1;
                    }
                }
                // The B2BA pair is removed only when neither side has records. One nonzero count
                // keeps both rows.
                if (DataScheduleOnly) {
                    // The saved count is tested first. When it is nonzero, the downloaded count is
                    // never read and the pair stays.
                    if ((b2baSummary?.NoOfRecords ?? "0") == "0")
                    {
                        // With d null and a saved count of "0", the placeholder's count decides.
                        // If it is null or "0", the saved B2BA row alone is removed.
                        if ((b2baSummaryOnline?.NoOfRecords ?? "0") == "0")
                        {
                            Summary.Remove(b2baSummary);
                            if (d != null)
                            {
                                Summary.Remove(b2baSummaryOnline);
                            }
                        }
                    }
                }
                // B2CL takes no reverse-charge switch; only IncludeRejectedDeletedRecord applies.
                var b2clSummary = EvviTo.Core.GSTR1ATools.GetB2CLSummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                // An empty model so the later count check works without a downloaded record.
                var b2clSummaryOnline = new GSTRSummaryPanelModel();
                // No reverse-charge switch reaches either B2CL call, so toggling
                // IncludeReverseChargeRecord cannot change this pair's figures or flags.
                b2clSummary.Flag = "0";
                // Without a downloaded record, this single row is all the B2CL schedule adds to
                // the grid.
                Summary.Add(b2clSummary);
                // Without a downloaded record the B2CL saved row stands alone and carries no
                // flags.
                if (d != null)
                {
                    // The same argument as the saved side.
                    b2clSummaryOnline = EvviTo.Core.GSTR1ATools.GetB2CLSummary(d, IncludeRejectedDeletedRecord);
                    b2clSummaryOnline.Flag = "1"; ;
                    Summary.Add(b2clSummaryOnline);
                    // Flags are set on both rows so the highlight is consistent across the pair.
                    if (b2clSummary.NoOfRecords != b2clSummaryOnline.NoOfRecords)
                    {
                        // A null count on one side and "0" on the other differ under !=, so this
                        // flag is set. Yet the DataScheduleOnly check below reads both as "0" and
                        // removes the flagged pair.
                        b2clSummary.NoOfRecordsMismatchFlag = b2clSummaryOnline.NoOfRecordsMismatchFlag = 1;
                    }
                    if (b2clSummary.NoOfSupplier != b2clSummaryOnline.NoOfSupplier)
                    {
                        b2clSummary.NoOfSupplierMismatchFlag = b2clSummaryOnline.NoOfSupplierMismatchFlag = 1;
                    }
                    if (b2clSummary.TotalCess != b2clSummaryOnline.TotalCess)
                    {
                        b2clSummary.TotalCessMismatchFlag = b2clSummaryOnline.TotalCessMismatchFlag = 1;
                    }
                    if (b2clSummary.TotalCGST != b2clSummaryOnline.TotalCGST)
                    {
                        b2clSummary.TotalCGSTMismatchFlag = b2clSummaryOnline.TotalCGSTMismatchFlag = 1;
                    }
                    if (b2clSummary.TotalIGST != b2clSummaryOnline.TotalIGST)
                    {
                        b2clSummary.TotalIGSTMismatchFlag = b2clSummaryOnline.TotalIGSTMismatchFlag = 1;
                    }
                    if (b2clSummary.TotalInvoiceNoteVoucherValue != b2clSummaryOnline.TotalInvoiceNoteVoucherValue)
                    {
                        b2clSummary.TotalInvoiceNoteVoucherValueMismatchFlag = b2clSummaryOnline.TotalInvoiceNoteVoucherValueMismatchFlag = 1;
                    }
                    if (b2clSummary.TotalSGST != b2clSummaryOnline.TotalSGST)
                    {
                        b2clSummary.TotalSGSTMismatchFlag = b2clSummaryOnline.TotalSGSTMismatchFlag = 1;
                    }
                    if (b2clSummary.TotalTax != b2clSummaryOnline.TotalTax)
                    {
                        b2clSummary.TotalTaxMismatchFlag = b2clSummaryOnline.TotalTaxMismatchFlag = 1;
                    }
                    if (b2clSummary.TotalTaxableValue != b2clSummaryOnline.TotalTaxableValue)
                    {
                        // Taxable value and invoice value are separate checks. A pair can agree on
                        // one and still flag the other.
                        b2clSummary.TotalTaxableValueMismatchFlag = b2clSummaryOnline.TotalTaxableValueMismatchFlag = 1;
                    }
                }
                // The B2CL pair goes only when both counts read "0" or are null.
                if (DataScheduleOnly)
                {
                    if ((b2clSummary?.NoOfRecords ?? "0") == "0")
                    {
                        // Example: a saved count of "0" and a downloaded count of "1" fail this
                        // test, so both B2CL rows stay visible.
                        if ((b2clSummaryOnline?.NoOfRecords ?? "0") == "0")
                        {
                            Summary.Remove(b2clSummary);
                            if (d != null)
                            {
                                Summary.Remove(b2clSummaryOnline);
                            }
                        }
                    }
                }
                // B2CLA is filtered by IncludeRejectedDeletedRecord only.
                var b2claSummary = EvviTo.Core.GSTR1ATools.GetB2CLASummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                // A placeholder for the downloaded side, read by the empty-schedule check.
                var b2claSummaryOnline = new GSTRSummaryPanelModel();
                // B2CLA takes only IncludeRejectedDeletedRecord. The same value reaches the
                // downloaded call below, so the two rows count the same kind of record.
                b2claSummary.Flag = "0";
                // Appended after the B2CL pair, or at the point where that pair stood if it was
                // removed.
                Summary.Add(b2claSummary);
                // The comparison runs only when a downloaded record exists.
                if (d != null)
                {
                    // Built from the downloaded record with the same filter.
                    b2claSummaryOnline = EvviTo.Core.GSTR1ATools.GetB2CLASummary(d, IncludeRejectedDeletedRecord);
                    b2claSummaryOnline.Flag = "1";
                    Summary.Add(b2claSummaryOnline);
                    // Any differing field marks both B2CLA rows.
                    if (b2claSummary.NoOfRecords != b2claSummaryOnline.NoOfRecords)
                    {
                        b2claSummary.NoOfRecordsMismatchFlag = b2claSummaryOnline.NoOfRecordsMismatchFlag = 1;
                    }
                    if (b2claSummary.NoOfSupplier != b2claSummaryOnline.NoOfSupplier)
                    {
                        b2claSummary.NoOfSupplierMismatchFlag = b2claSummaryOnline.NoOfSupplierMismatchFlag = 1;
                    }
                    if (b2claSummary.TotalCess != b2claSummaryOnline.TotalCess)
                    {
                        b2claSummary.TotalCessMismatchFlag = b2claSummaryOnline.TotalCessMismatchFlag = 1;
                    }
                    if (b2claSummary.TotalCGST != b2claSummaryOnline.TotalCGST)
                    {
                        b2claSummary.TotalCGSTMismatchFlag = b2claSummaryOnline.TotalCGSTMismatchFlag = 1;
                    }
                    if (b2claSummary.TotalIGST != b2claSummaryOnline.TotalIGST)
                    {
                        b2claSummary.TotalIGSTMismatchFlag = b2claSummaryOnline.TotalIGSTMismatchFlag = 1;
                    }
                    if (b2claSummary.TotalInvoiceNoteVoucherValue != b2claSummaryOnline.TotalInvoiceNoteVoucherValue)
                    {
                        b2claSummary.TotalInvoiceNoteVoucherValueMismatchFlag = b2claSummaryOnline.TotalInvoiceNoteVoucherValueMismatchFlag = 1;
                    }
                    if (b2claSummary.TotalSGST != b2claSummaryOnline.TotalSGST)
                    {
                        b2claSummary.TotalSGSTMismatchFlag = b2claSummaryOnline.TotalSGSTMismatchFlag = 1;
                    }
                    if (b2claSummary.TotalTax != b2claSummaryOnline.TotalTax)
                    {
                        b2claSummary.TotalTaxMismatchFlag = b2claSummaryOnline.TotalTaxMismatchFlag = 1;
                    }
                    if (b2claSummary.TotalTaxableValue != b2claSummaryOnline.TotalTaxableValue)
                    {
                        b2claSummary.TotalTaxableValueMismatchFlag = b2claSummaryOnline.TotalTaxableValueMismatchFlag = 1;
                    }
                }
                // Hidden only when both sides have no records.
                if (DataScheduleOnly)
                {
                    if ((b2claSummary?.NoOfRecords ?? "0") == "0")
                    {
                        if ((b2claSummaryOnline?.NoOfRecords ?? "0") == "0")
                        {
                            // Both rows are found through the objects held in these local
                            // variables. The variables therefore live until after this check, even
                            // though they were added to Summary long before.
                            Summary.Remove(b2claSummary);
                            if (d != null)
                            {
                                Summary.Remove(b2claSummaryOnline);
                            }
                        }
                    }
                }
                // The B2CS saved row takes IncludeRejectedDeletedRecord only.
                var b2csSummary = EvviTo.Core.GSTR1ATools.GetB2CSSummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                // A placeholder so the null-tolerant count check has a model to read.
                var b2csSummaryOnline = new GSTRSummaryPanelModel();
                // With no removals so far, four pairs precede B2CS. Its saved row sits at index 8
                // of Summary when d is present and at index 4 when d is null.
                b2csSummary.Flag = "0";
                Summary.Add(b2csSummary);
                // The downloaded B2CS row exists only with a downloaded record.
                if (d != null)
                {
                    // Same filter as the saved side.
                    b2csSummaryOnline = EvviTo.Core.GSTR1ATools.GetB2CSSummary(d, IncludeRejectedDeletedRecord);
                    // Set only after GetB2CSSummary returns for d. A Flag the tool put on the
                    // object is replaced here.
                    b2csSummaryOnline.Flag = "1";
                    Summary.Add(b2csSummaryOnline);
                    // Both rows of the pair receive each mismatch flag.
                    if (b2csSummary.NoOfRecords != b2csSummaryOnline.NoOfRecords)
                    {
                        b2csSummary.NoOfRecordsMismatchFlag = b2csSummaryOnline.NoOfRecordsMismatchFlag = 1;
                    }
                    if (b2csSummary.NoOfSupplier != b2csSummaryOnline.NoOfSupplier)
                    {
                        b2csSummary.NoOfSupplierMismatchFlag = b2csSummaryOnline.NoOfSupplierMismatchFlag = 1;
                    }
                    if (b2csSummary.TotalCess != b2csSummaryOnline.TotalCess)
                    {
                        b2csSummary.TotalCessMismatchFlag = b2csSummaryOnline.TotalCessMismatchFlag = 1;
                    }
                    if (b2csSummary.TotalCGST != b2csSummaryOnline.TotalCGST)
                    {
                        b2csSummary.TotalCGSTMismatchFlag = b2csSummaryOnline.TotalCGSTMismatchFlag = 1;
                    }
                    if (b2csSummary.TotalIGST != b2csSummaryOnline.TotalIGST)
                    {
                        b2csSummary.TotalIGSTMismatchFlag = b2csSummaryOnline.TotalIGSTMismatchFlag = 1;
                    }
                    if (b2csSummary.TotalInvoiceNoteVoucherValue != b2csSummaryOnline.TotalInvoiceNoteVoucherValue)
                    {
                        b2csSummary.TotalInvoiceNoteVoucherValueMismatchFlag = b2csSummaryOnline.TotalInvoiceNoteVoucherValueMismatchFlag = 1;
                    }
                    if (b2csSummary.TotalSGST != b2csSummaryOnline.TotalSGST)
                    {
                        b2csSummary.TotalSGSTMismatchFlag = b2csSummaryOnline.TotalSGSTMismatchFlag = 1;
                    }
                    if (b2csSummary.TotalTax != b2csSummaryOnline.TotalTax)
                    {
                        b2csSummary.TotalTaxMismatchFlag = b2csSummaryOnline.TotalTaxMismatchFlag = 1;
                    }
                    if (b2csSummary.TotalTaxableValue != b2csSummaryOnline.TotalTaxableValue)
                    {
                        b2csSummary.TotalTaxableValueMismatchFlag = b2csSummaryOnline.TotalTaxableValueMismatchFlag = 1;
                    }
                }
                // The B2CS pair is hidden only when both sides report zero records.
                if (DataScheduleOnly)
                {
                    // Only NoOfRecords decides removal. A pair with count "0" on both sides is
                    // removed even if another figure, such as taxable value, is nonzero.
                    if ((b2csSummary?.NoOfRecords ?? "0") == "0")
                    {
                        if ((b2csSummaryOnline?.NoOfRecords ?? "0") == "0")
                        {
                            Summary.Remove(b2csSummary);
                            if (d != null)
                            {
                                Summary.Remove(b2csSummaryOnline);
                            }
                        }
                    }
                }
                // The B2CSA saved row takes IncludeRejectedDeletedRecord only.
                var b2csaSummary = EvviTo.Core.GSTR1ATools.GetB2CSASummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                // Replaced by the real downloaded row when d is present. Otherwise it is never
                // added to Summary, and only its NoOfRecords is read.
                var b2csaSummaryOnline = new GSTRSummaryPanelModel();
                // The B2CSA saved row is the last of the six B2 pairs. The credit and debit note
                // groups follow.
                b2csaSummary.Flag = "0";
                Summary.Add(b2csaSummary);
                // No comparison without a downloaded record.
                if (d != null)
                {
                    // Built with the same filter as the saved side.
                    b2csaSummaryOnline = EvviTo.Core.GSTR1ATools.GetB2CSASummary(d, IncludeRejectedDeletedRecord);
                    // With this Flag the two B2CSA rows can be told apart, because both come from
                    // the same summary method.
                    b2csaSummaryOnline.Flag = "1";
                    Summary.Add(b2csaSummaryOnline);
                    // Flags go on both B2CSA rows.
                    if (b2csaSummary.NoOfRecords != b2csaSummaryOnline.NoOfRecords)
                    {
                        // Example: "10" saved against "9" downloaded flags the count on both B2CSA
                        // rows. The remaining checks run regardless of this result.
                        b2csaSummary.NoOfRecordsMismatchFlag = b2csaSummaryOnline.NoOfRecordsMismatchFlag = 1;
                    }
                    if (b2csaSummary.NoOfSupplier != b2csaSummaryOnline.NoOfSupplier)
                    {
                        b2csaSummary.NoOfSupplierMismatchFlag = b2csaSummaryOnline.NoOfSupplierMismatchFlag = 1;
                    }
                    if (b2csaSummary.TotalCess != b2csaSummaryOnline.TotalCess)
                    {
                        b2csaSummary.TotalCessMismatchFlag = b2csaSummaryOnline.TotalCessMismatchFlag = 1;
                    }
                    if (b2csaSummary.TotalCGST != b2csaSummaryOnline.TotalCGST)
                    {
                        b2csaSummary.TotalCGSTMismatchFlag = b2csaSummaryOnline.TotalCGSTMismatchFlag = 1;
                    }
                    if (b2csaSummary.TotalIGST != b2csaSummaryOnline.TotalIGST)
                    {
                        b2csaSummary.TotalIGSTMismatchFlag = b2csaSummaryOnline.TotalIGSTMismatchFlag = 1;
                    }
                    if (b2csaSummary.TotalInvoiceNoteVoucherValue != b2csaSummaryOnline.TotalInvoiceNoteVoucherValue)
                    {
                        b2csaSummary.TotalInvoiceNoteVoucherValueMismatchFlag = b2csaSummaryOnline.TotalInvoiceNoteVoucherValueMismatchFlag = 1;
                    }
                    if (b2csaSummary.TotalSGST != b2csaSummaryOnline.TotalSGST)
                    {
                        b2csaSummary.TotalSGSTMismatchFlag = b2csaSummaryOnline.TotalSGSTMismatchFlag = 1;
                    }
                    if (b2csaSummary.TotalTax != b2csaSummaryOnline.TotalTax)
                    {
                        b2csaSummary.TotalTaxMismatchFlag = b2csaSummaryOnline.TotalTaxMismatchFlag = 1;
                    }
                    if (b2csaSummary.TotalTaxableValue != b2csaSummaryOnline.TotalTaxableValue)
                    {
                        b2csaSummary.TotalTaxableValueMismatchFlag = b2csaSummaryOnline.TotalTaxableValueMismatchFlag = 1;
                    }
                }
                // Removed only when neither side has B2CSA records.
                if (DataScheduleOnly)
                {
                    // Reads the saved model through ?., so a null returned by the tool would count
                    // as "0" here.
                    if ((b2csaSummary?.NoOfRecords ?? "0") == "0")
                    {
                        if ((b2csaSummaryOnline?.NoOfRecords ?? "0") == "0")
                        {
                            Summary.Remove(b2csaSummary);
                            if (d != null)
                            {
                                Summary.Remove(b2csaSummaryOnline);
                            }
                        }
                    }
                }
                // The "C" summary of the CDNR schedule. Both include switches are passed, and the
                // note type must be the same on both sides.
                var cdnrSummary = EvviTo.Core.GSTR1ATools.GetCdnrSummary(gstr1SavedData, IncludeRejectedDeletedRecord, IncludeReverseChargeRecord, "C");
                // An empty model, so the joint "D" check further down can read this variable even
                // with no download.
                var cdnrSummaryOnline = new GSTRSummaryPanelModel();
                // The "C" saved row is added even when the record holds no note of that type. Only
                // the DataScheduleOnly check can take it away.
                cdnrSummary.Flag = "0";
                Summary.Add(cdnrSummary);
                // A downloaded "C" row exists only with d. The joint "D" check further down then
                // reads either this row or the empty model.
                if (d != null)
                {
                    // The note type "C" matches the saved-side call so like rows are compared.
                    cdnrSummaryOnline = EvviTo.Core.GSTR1ATools.GetCdnrSummary(d, IncludeRejectedDeletedRecord, IncludeReverseChargeRecord, "C");
                    cdnrSummaryOnline.Flag = "1";
                    Summary.Add(cdnrSummaryOnline);
                    // Each differing field flags both "C" rows.
                    if (cdnrSummary.NoOfRecords != cdnrSummaryOnline.NoOfRecords)
                    {
                        // A count flag here concerns the "C" rows only. The "D", "R" and
                        // whole-schedule CDNR rows are compared separately.
                        cdnrSummary.NoOfRecordsMismatchFlag = cdnrSummaryOnline.NoOfRecordsMismatchFlag = 1;
                    }
                    if (cdnrSummary.NoOfSupplier != cdnrSummaryOnline.NoOfSupplier)
                    {
                        cdnrSummary.NoOfSupplierMismatchFlag = cdnrSummaryOnline.NoOfSupplierMismatchFlag = 1;
                    }
                    if (cdnrSummary.TotalCess != cdnrSummaryOnline.TotalCess)
                    {
                        cdnrSummary.TotalCessMismatchFlag = cdnrSummaryOnline.TotalCessMismatchFlag = 1;
                    }
                    if (cdnrSummary.TotalCGST != cdnrSummaryOnline.TotalCGST)
                    {
                        cdnrSummary.TotalCGSTMismatchFlag = cdnrSummaryOnline.TotalCGSTMismatchFlag = 1;
                    }
                    if (cdnrSummary.TotalIGST != cdnrSummaryOnline.TotalIGST)
                    {
                        cdnrSummary.TotalIGSTMismatchFlag = cdnrSummaryOnline.TotalIGSTMismatchFlag = 1;
                    }
                    if (cdnrSummary.TotalInvoiceNoteVoucherValue != cdnrSummaryOnline.TotalInvoiceNoteVoucherValue)
                    {
                        cdnrSummary.TotalInvoiceNoteVoucherValueMismatchFlag = cdnrSummaryOnline.TotalInvoiceNoteVoucherValueMismatchFlag = 1;
                    }
                    if (cdnrSummary.TotalSGST != cdnrSummaryOnline.TotalSGST)
                    {
                        cdnrSummary.TotalSGSTMismatchFlag = cdnrSummaryOnline.TotalSGSTMismatchFlag = 1;
                    }
                    if (cdnrSummary.TotalTax != cdnrSummaryOnline.TotalTax)
                    {
                        cdnrSummary.TotalTaxMismatchFlag = cdnrSummaryOnline.TotalTaxMismatchFlag = 1;
                    }
                    if (cdnrSummary.TotalTaxableValue != cdnrSummaryOnline.TotalTaxableValue)
                    {
                        cdnrSummary.TotalTaxableValueMismatchFlag = cdnrSummaryOnline.TotalTaxableValueMismatchFlag = 1;
                    }
                }
                // The "C" pair is hidden on its own when both of its counts are "0". The "D" check
                // below also reads these counts.
                if (DataScheduleOnly)
                {
                    // This check decides only the "C" rows. Its outcome has no effect on the "D"
                    // check, which reads the counts from the local variables, not from Summary.
                    if ((cdnrSummary?.NoOfRecords ?? "0") == "0")
                    {
                        if ((cdnrSummaryOnline?.NoOfRecords ?? "0") == "0")
                        {
                            Summary.Remove(cdnrSummary);
                            if (d != null)
                            {
                                Summary.Remove(cdnrSummaryOnline);
                            }
                        }
                    }
                }
                // The "D" summary of the same CDNR schedule, with the same include switches as the
                // "C" rows.
                var cdnrDNSummary = EvviTo.Core.GSTR1ATools.GetCdnrSummary(gstr1SavedData, IncludeRejectedDeletedRecord, IncludeReverseChargeRecord, "D");
                // The "D" saved row follows the "C" pair, so the CDNR group runs "C", "D", "R"
                // when present, then the whole-schedule row.
                cdnrDNSummary.Flag = "0";
                // Added before the downloaded variable is declared. Nothing reads that variable
                // until the d check below.
                Summary.Add(cdnrDNSummary);
                // Unlike most of the other downloaded-side variables, this one starts as null
                // rather than as an empty model. When there is no downloaded record, the `?.` and
                // `?? "0"` checks below read it as zero records.
                var cdnrDNSummaryOnline = default(GSTRSummaryPanelModel);
                if (d != null)
                {
                    // Same switches and the same note type "D" as the saved side.
                    cdnrDNSummaryOnline = EvviTo.Core.GSTR1ATools.GetCdnrSummary(d, IncludeRejectedDeletedRecord, IncludeReverseChargeRecord, "D");
                    // Only a "D" row built from d gets Flag "1". With d null the variable stays
                    // null and is never added.
                    cdnrDNSummaryOnline.Flag = "1";
                    Summary.Add(cdnrDNSummaryOnline);
                    // Mismatch flags are set on both "D" rows.
                    if (cdnrDNSummary.NoOfRecords != cdnrDNSummaryOnline.NoOfRecords)
                    {
                        // Example: saved "D" count "1" against downloaded "0" flags both "D" rows.
                        // The "C" rows keep their own flags from the checks above.
                        cdnrDNSummary.NoOfRecordsMismatchFlag = cdnrDNSummaryOnline.NoOfRecordsMismatchFlag = 1;
                    }
                    if (cdnrDNSummary.NoOfSupplier != cdnrDNSummaryOnline.NoOfSupplier)
                    {
                        cdnrDNSummary.NoOfSupplierMismatchFlag = cdnrDNSummaryOnline.NoOfSupplierMismatchFlag = 1;
                    }
                    if (cdnrDNSummary.TotalCess != cdnrDNSummaryOnline.TotalCess)
                    {
                        cdnrDNSummary.TotalCessMismatchFlag = cdnrDNSummaryOnline.TotalCessMismatchFlag = 1;
                    }
                    if (cdnrDNSummary.TotalCGST != cdnrDNSummaryOnline.TotalCGST)
                    {
                        cdnrDNSummary.TotalCGSTMismatchFlag = cdnrDNSummaryOnline.TotalCGSTMismatchFlag = 1;
                    }
                    if (cdnrDNSummary.TotalIGST != cdnrDNSummaryOnline.TotalIGST)
                    {
                        cdnrDNSummary.TotalIGSTMismatchFlag = cdnrDNSummaryOnline.TotalIGSTMismatchFlag = 1;
                    }
                    if (cdnrDNSummary.TotalInvoiceNoteVoucherValue != cdnrDNSummaryOnline.TotalInvoiceNoteVoucherValue)
                    {
                        cdnrDNSummary.TotalInvoiceNoteVoucherValueMismatchFlag = cdnrDNSummaryOnline.TotalInvoiceNoteVoucherValueMismatchFlag = 1;
                    }
                    if (cdnrDNSummary.TotalSGST != cdnrDNSummaryOnline.TotalSGST)
                    {
                        cdnrDNSummary.TotalSGSTMismatchFlag = cdnrDNSummaryOnline.TotalSGSTMismatchFlag = 1;
                    }
                    if (cdnrDNSummary.TotalTax != cdnrDNSummaryOnline.TotalTax)
                    {
                        cdnrDNSummary.TotalTaxMismatchFlag = cdnrDNSummaryOnline.TotalTaxMismatchFlag = 1;
                    }
                    if (cdnrDNSummary.TotalTaxableValue != cdnrDNSummaryOnline.TotalTaxableValue)
                    {
                        cdnrDNSummary.TotalTaxableValueMismatchFlag = cdnrDNSummaryOnline.TotalTaxableValueMismatchFlag = 1;
                    }
                }
                // The "D" pair is hidden only when the "C" rows (cdnrSummary, cdnrSummaryOnline)
                // and the "D" rows all report "0" records on both sides. If either "C" count is
                // nonzero, the "D" rows stay visible even with no "D" records. The "C" rows were
                // already handled by their own check above, and this block never removes them.
                if (DataScheduleOnly)
                {
                    // Example: "C" saved "3", "C" downloaded "0", "D" both "0". The "C" pair stays
                    // because its saved count is nonzero, and the "D" pair stays because this
                    // first test fails.
                    if ((cdnrSummary?.NoOfRecords ?? "0") == "0")
                    {
                        // Example: "C" saved "0", "D" saved "0", "C" downloaded "2", "D"
                        // downloaded "0". This test passes but the "C" downloaded test below
                        // fails, so both the "C" and the "D" pair stay.
                        if ((cdnrDNSummary?.NoOfRecords ?? "0") == "0")
                        {
                            if ((cdnrSummaryOnline?.NoOfRecords ?? "0") == "0")
                            {
                                // With d null, cdnrDNSummaryOnline is null and reads as "0".
                                // cdnrSummaryOnline is the placeholder and reads its own
                                // NoOfRecords, with null also counting as "0".
                                if ((cdnrDNSummaryOnline?.NoOfRecords ?? "0") == "0")
                                {
                                    // Only the "D" rows are taken out here.
                                    Summary.Remove(cdnrDNSummary);
                                    if (d != null)
                                    {
                                        // Reached only when all four counts read "0". The removal
                                        // is then guarded by d, because with d null the downloaded
                                        // "D" variable was never added.
                                        Summary.Remove(cdnrDNSummaryOnline);
                                    }
                                }
                            }
                        }
                    }
                }
                // The "R" rows are built only when at least one note in CreditDebitsRegDealer has
                // NoteType "R", in either the saved or the downloaded record. A null record or a
                // null collection counts as zero. This count applies no filter of its own, while
                // the summary calls receive IncludeRejectedDeletedRecord. The row can therefore be
                // added and then taken out again by the DataScheduleOnly check.
                if ((gstr1SavedData?.CreditDebitsRegDealer?.Where(x => x.NoteType == "R")?.Count() ?? 0) > 0 || (d?.CreditDebitsRegDealer?.Where(x => x.NoteType == "R")?.Count() ?? 0) > 0)
                {

                    // The "R" summary, built only inside the NoteType "R" gate above.
                    var cdnrRSummary = EvviTo.Core.GSTR1ATools.GetCdnrSummary(gstr1SavedData, IncludeRejectedDeletedRecord, IncludeReverseChargeRecord, "R");
                    // A placeholder, so the count check at the end of this gate can read it
                    // without a download.
                    var cdnrRSummaryOnline = new GSTRSummaryPanelModel();
                    // Added whenever the gate passes, even when the "R" notes exist only in the
                    // downloaded record. The saved figures then come from a record with no
                    // NoteType "R" notes.
                    cdnrRSummary.Flag = "0";
                    Summary.Add(cdnrRSummary);
                    // d can be null inside the gate when the "R" note was found in the saved
                    // record. Then only the saved "R" row appears.
                    if (d != null)
                    {
                        // The same note type and switches as the saved "R" call.
                        cdnrRSummaryOnline = EvviTo.Core.GSTR1ATools.GetCdnrSummary(d, IncludeRejectedDeletedRecord, IncludeReverseChargeRecord, "R");
                        cdnrRSummaryOnline.Flag = "1";
                        Summary.Add(cdnrRSummaryOnline);
                        // Each differing field flags both "R" rows.
                        if (cdnrRSummary.NoOfRecords != cdnrRSummaryOnline.NoOfRecords)
                        {
                            // Example: one "R" note saved and two downloaded, if the tool counts
                            // them as such, gives "1" against "2" and flags the count on both "R"
                            // rows.
                            cdnrRSummary.NoOfRecordsMismatchFlag = cdnrRSummaryOnline.NoOfRecordsMismatchFlag = 1;
                        }
                        if (cdnrRSummary.NoOfSupplier != cdnrRSummaryOnline.NoOfSupplier)
                        {
                            cdnrRSummary.NoOfSupplierMismatchFlag = cdnrRSummaryOnline.NoOfSupplierMismatchFlag = 1;
                        }
                        if (cdnrRSummary.TotalCess != cdnrRSummaryOnline.TotalCess)
                        {
                            cdnrRSummary.TotalCessMismatchFlag = cdnrRSummaryOnline.TotalCessMismatchFlag = 1;
                        }
                        if (cdnrRSummary.TotalCGST != cdnrRSummaryOnline.TotalCGST)
                        {
                            cdnrRSummary.TotalCGSTMismatchFlag = cdnrRSummaryOnline.TotalCGSTMismatchFlag = 1;
                        }
                        if (cdnrRSummary.TotalIGST != cdnrRSummaryOnline.TotalIGST)
                        {
                            cdnrRSummary.TotalIGSTMismatchFlag = cdnrRSummaryOnline.TotalIGSTMismatchFlag = 1;
                        }
                        if (cdnrRSummary.TotalInvoiceNoteVoucherValue != cdnrRSummaryOnline.TotalInvoiceNoteVoucherValue)
                        {
                            cdnrRSummary.TotalInvoiceNoteVoucherValueMismatchFlag = cdnrRSummaryOnline.TotalInvoiceNoteVoucherValueMismatchFlag = 1;
                        }
                        if (cdnrRSummary.TotalSGST != cdnrRSummaryOnline.TotalSGST)
                        {
                            cdnrRSummary.TotalSGSTMismatchFlag = cdnrRSummaryOnline.TotalSGSTMismatchFlag = 1;
                        }
                        if (cdnrRSummary.TotalTax != cdnrRSummaryOnline.TotalTax)
                        {
                            cdnrRSummary.TotalTaxMismatchFlag = cdnrRSummaryOnline.TotalTaxMismatchFlag = 1;
                        }
                        if (cdnrRSummary.TotalTaxableValue != cdnrRSummaryOnline.TotalTaxableValue)
                        {
                            cdnrRSummary.TotalTaxableValueMismatchFlag = cdnrRSummaryOnline.TotalTaxableValueMismatchFlag = 1;
                        }
                    }
                    // Even after the gate let these rows in, they are removed when the filtered
                    // counts on both sides read "0".
                    if (DataScheduleOnly)
                    {
                        if ((cdnrRSummary?.NoOfRecords ?? "0") == "0")
                        {
                            if ((cdnrRSummaryOnline?.NoOfRecords ?? "0") == "0")
                            {
                                // Removing these rows does not undo the gate. A later load with
                                // different switches evaluates the gate and the counts again from
                                // scratch.
                                Summary.Remove(cdnrRSummary);
                                if (d != null)
                                {
                                    Summary.Remove(cdnrRSummaryOnline);
                                }
                            }
                        }
                    }
                }
                // No note type is passed here. This is the whole-schedule CDNR row, built next to
                // the per-type rows above.
                var cdnrAllSummary = EvviTo.Core.GSTR1ATools.GetCdnrSummary(gstr1SavedData, IncludeRejectedDeletedRecord, IncludeReverseChargeRecord);
                // Placed after the "C", "D" and "R" rows, so it closes the CDNR group in the grid.
                cdnrAllSummary.Flag = "0";
                Summary.Add(cdnrAllSummary);
                // Starts as null rather than an empty model. With no downloaded record, the
                // null-tolerant checks below count it as "0" records.
                var cdnrAllSummaryOnline = default(GSTRSummaryPanelModel);
                // The whole-schedule downloaded row exists only with d. Otherwise
                // cdnrAllSummaryOnline stays null.
                if (d != null)
                {
                    // Called without a note type, matching the saved side.
                    cdnrAllSummaryOnline = EvviTo.Core.GSTR1ATools.GetCdnrSummary(d, IncludeRejectedDeletedRecord, IncludeReverseChargeRecord);
                    cdnrAllSummaryOnline.Flag = "1";
                    Summary.Add(cdnrAllSummaryOnline);
                    // The whole-schedule rows are compared field by field like the others.
                    if (cdnrAllSummary.NoOfRecords != cdnrAllSummaryOnline.NoOfRecords)
                    {
                        // Mismatch flags on this row are set by this comparison only. A flag on a
                        // "C", "D" or "R" row does not carry over here.
                        cdnrAllSummary.NoOfRecordsMismatchFlag = cdnrAllSummaryOnline.NoOfRecordsMismatchFlag = 1;
                    }
                    if (cdnrAllSummary.NoOfSupplier != cdnrAllSummaryOnline.NoOfSupplier)
                    {
                        cdnrAllSummary.NoOfSupplierMismatchFlag = cdnrAllSummaryOnline.NoOfSupplierMismatchFlag = 1;
                    }
                    if (cdnrAllSummary.TotalCess != cdnrAllSummaryOnline.TotalCess)
                    {
                        cdnrAllSummary.TotalCessMismatchFlag = cdnrAllSummaryOnline.TotalCessMismatchFlag = 1;
                    }
                    if (cdnrAllSummary.TotalCGST != cdnrAllSummaryOnline.TotalCGST)
                    {
                        cdnrAllSummary.TotalCGSTMismatchFlag = cdnrAllSummaryOnline.TotalCGSTMismatchFlag = 1;
                    }
                    if (cdnrAllSummary.TotalIGST != cdnrAllSummaryOnline.TotalIGST)
                    {
                        cdnrAllSummary.TotalIGSTMismatchFlag = cdnrAllSummaryOnline.TotalIGSTMismatchFlag = 1;
                    }
                    if (cdnrAllSummary.TotalInvoiceNoteVoucherValue != cdnrAllSummaryOnline.TotalInvoiceNoteVoucherValue)
                    {
                        cdnrAllSummary.TotalInvoiceNoteVoucherValueMismatchFlag = cdnrAllSummaryOnline.TotalInvoiceNoteVoucherValueMismatchFlag = 1;
                    }
                    if (cdnrAllSummary.TotalSGST != cdnrAllSummaryOnline.TotalSGST)
                    {
                        cdnrAllSummary.TotalSGSTMismatchFlag = cdnrAllSummaryOnline.TotalSGSTMismatchFlag = 1;
                    }
                    if (cdnrAllSummary.TotalTax != cdnrAllSummaryOnline.TotalTax)
                    {
                        cdnrAllSummary.TotalTaxMismatchFlag = cdnrAllSummaryOnline.TotalTaxMismatchFlag = 1;
                    }
                    if (cdnrAllSummary.TotalTaxableValue != cdnrAllSummaryOnline.TotalTaxableValue)
                    {
                        cdnrAllSummary.TotalTaxableValueMismatchFlag = cdnrAllSummaryOnline.TotalTaxableValueMismatchFlag = 1;
                    }
                }
                // Hidden only when both whole-schedule counts are "0".
                if (DataScheduleOnly)
                {
                    if ((cdnrAllSummary?.NoOfRecords ?? "0") == "0")
                    {
                        if ((cdnrAllSummaryOnline?.NoOfRecords ?? "0") == "0")
                        {
                            // Decided on its own counts alone. The "C", "D" and "R" pairs play no
                            // part in this check.
                            Summary.Remove(cdnrAllSummary);
                            if (d != null)
                            {
                                Summary.Remove(cdnrAllSummaryOnline);
                            }
                        }
                    }
                }
                // The "C" summary of the CDNRA schedule, with both include switches.
                var cdnraSummary = EvviTo.Core.GSTR1ATools.GetCdnraSummary(gstr1SavedData, IncludeRejectedDeletedRecord, IncludeReverseChargeRecord, "C");
                // CDNRA repeats the CDNR layout: "C", "D", a gated "R", then a whole-schedule row,
                // each comparing saved against downloaded.
                cdnraSummary.Flag = "0";
                // Appended after the whole CDNR pair, so the CDNRA group starts right after it.
                Summary.Add(cdnraSummary);
                // An empty model, so the joint check for the "D" rows can read it even when
                // nothing was downloaded.
                var cdnraSummaryOnline = new GSTRSummaryPanelModel();
                // Without d, the CDNRA "C" saved row stands alone and its flags stay as the tool
                // returned them.
                if (d != null)
                {
                    // The same note type and switches as the saved side.
                    cdnraSummaryOnline = EvviTo.Core.GSTR1ATools.GetCdnraSummary(d, IncludeRejectedDeletedRecord, IncludeReverseChargeRecord, "C");
                    cdnraSummaryOnline.Flag = "1";
                    Summary.Add(cdnraSummaryOnline);
                    // Both "C" rows receive each flag.
                    if (cdnraSummary.NoOfRecords != cdnraSummaryOnline.NoOfRecords)
                    {
                        // Example: a saved "C" count of "4" against a downloaded "5" sets
                        // NoOfRecordsMismatchFlag on both CDNRA "C" rows.
                        cdnraSummary.NoOfRecordsMismatchFlag = cdnraSummaryOnline.NoOfRecordsMismatchFlag = 1;
                    }
                    if (cdnraSummary.NoOfSupplier != cdnraSummaryOnline.NoOfSupplier)
                    {
                        cdnraSummary.NoOfSupplierMismatchFlag = cdnraSummaryOnline.NoOfSupplierMismatchFlag = 1;
                    }
                    if (cdnraSummary.TotalCess != cdnraSummaryOnline.TotalCess)
                    {
                        cdnraSummary.TotalCessMismatchFlag = cdnraSummaryOnline.TotalCessMismatchFlag = 1;
                    }
                    if (cdnraSummary.TotalCGST != cdnraSummaryOnline.TotalCGST)
                    {
                        cdnraSummary.TotalCGSTMismatchFlag = cdnraSummaryOnline.TotalCGSTMismatchFlag = 1;
                    }
                    if (cdnraSummary.TotalIGST != cdnraSummaryOnline.TotalIGST)
                    {
                        cdnraSummary.TotalIGSTMismatchFlag = cdnraSummaryOnline.TotalIGSTMismatchFlag = 1;
                    }
                    if (cdnraSummary.TotalInvoiceNoteVoucherValue != cdnraSummaryOnline.TotalInvoiceNoteVoucherValue)
                    {
                        cdnraSummary.TotalInvoiceNoteVoucherValueMismatchFlag = cdnraSummaryOnline.TotalInvoiceNoteVoucherValueMismatchFlag = 1;
                    }
                    if (cdnraSummary.TotalSGST != cdnraSummaryOnline.TotalSGST)
                    {
                        cdnraSummary.TotalSGSTMismatchFlag = cdnraSummaryOnline.TotalSGSTMismatchFlag = 1;
                    }
                    if (cdnraSummary.TotalTax != cdnraSummaryOnline.TotalTax)
                    {
                        cdnraSummary.TotalTaxMismatchFlag = cdnraSummaryOnline.TotalTaxMismatchFlag = 1;
                    }
                    if (cdnraSummary.TotalTaxableValue != cdnraSummaryOnline.TotalTaxableValue)
                    {
                        cdnraSummary.TotalTaxableValueMismatchFlag = cdnraSummaryOnline.TotalTaxableValueMismatchFlag = 1;
                    }
                }
                // The "C" pair is hidden when both of its counts are "0". Its counts are read
                // again by the joint "D" check.
                if (DataScheduleOnly)
                {
                    if ((cdnraSummary?.NoOfRecords ?? "0") == "0")
                    {
                        if ((cdnraSummaryOnline?.NoOfRecords ?? "0") == "0")
                        {
                            // The "C" rows of CDNRA leave only here. The joint "D" check below
                            // never removes them.
                            Summary.Remove(cdnraSummary);
                            if (d != null)
                            {
                                Summary.Remove(cdnraSummaryOnline);
                            }
                        }
                    }
                }
                // The "D" summary of CDNRA, built like the "C" one.
                var cdnraDNSummary = EvviTo.Core.GSTR1ATools.GetCdnraSummary(gstr1SavedData, IncludeRejectedDeletedRecord, IncludeReverseChargeRecord, "D");
                // A placeholder read by the joint check below.
                var cdnraDNSummaryOnline = new GSTRSummaryPanelModel();
                // Unlike the CDNR "D" row, the downloaded placeholder here is an empty model, not
                // null. The joint check reads it either way through ?. and ?? "0".
                cdnraDNSummary.Flag = "0";                
                Summary.Add(cdnraDNSummary);
                // The downloaded "D" row joins Summary only with d. The placeholder is never
                // added.
                if (d != null)
                {
                    // Same switches and note type as the saved side.
                    cdnraDNSummaryOnline = EvviTo.Core.GSTR1ATools.GetCdnraSummary(d, IncludeRejectedDeletedRecord, IncludeReverseChargeRecord, "D");
                    // Marked "1" after the call, so the grid sees "1" whatever the tool set.
                    cdnraDNSummaryOnline.Flag = "1";
                    Summary.Add(cdnraDNSummaryOnline);
                    // Flags are mirrored onto both "D" rows.
                    if (cdnraDNSummary.NoOfRecords != cdnraDNSummaryOnline.NoOfRecords)
                    {
                        // Example: "D" saved "0" against downloaded "1" flags both rows. It also
                        // keeps the "D" pair in the joint check below, because its downloaded
                        // count is nonzero.
                        cdnraDNSummary.NoOfRecordsMismatchFlag = cdnraDNSummaryOnline.NoOfRecordsMismatchFlag = 1;
                    }
                    if (cdnraDNSummary.NoOfSupplier != cdnraDNSummaryOnline.NoOfSupplier)
                    {
                        cdnraDNSummary.NoOfSupplierMismatchFlag = cdnraDNSummaryOnline.NoOfSupplierMismatchFlag = 1;
                    }
                    if (cdnraDNSummary.TotalCess != cdnraDNSummaryOnline.TotalCess)
                    {
                        cdnraDNSummary.TotalCessMismatchFlag = cdnraDNSummaryOnline.TotalCessMismatchFlag = 1;
                    }
                    if (cdnraDNSummary.TotalCGST != cdnraDNSummaryOnline.TotalCGST)
                    {
                        cdnraDNSummary.TotalCGSTMismatchFlag = cdnraDNSummaryOnline.TotalCGSTMismatchFlag = 1;
                    }
                    if (cdnraDNSummary.TotalIGST != cdnraDNSummaryOnline.TotalIGST)
                    {
                        cdnraDNSummary.TotalIGSTMismatchFlag = cdnraDNSummaryOnline.TotalIGSTMismatchFlag = 1;
                    }
                    if (cdnraDNSummary.TotalInvoiceNoteVoucherValue != cdnraDNSummaryOnline.TotalInvoiceNoteVoucherValue)
                    {
                        cdnraDNSummary.TotalInvoiceNoteVoucherValueMismatchFlag = cdnraDNSummaryOnline.TotalInvoiceNoteVoucherValueMismatchFlag = 1;
                    }
                    if (cdnraDNSummary.TotalSGST != cdnraDNSummaryOnline.TotalSGST)
                    {
                        cdnraDNSummary.TotalSGSTMismatchFlag = cdnraDNSummaryOnline.TotalSGSTMismatchFlag = 1;
                    }
                    if (cdnraDNSummary.TotalTax != cdnraDNSummaryOnline.TotalTax)
                    {
                        cdnraDNSummary.TotalTaxMismatchFlag = cdnraDNSummaryOnline.TotalTaxMismatchFlag = 1;
                    }
                    if (cdnraDNSummary.TotalTaxableValue != cdnraDNSummaryOnline.TotalTaxableValue)
                    {
                        cdnraDNSummary.TotalTaxableValueMismatchFlag = cdnraDNSummaryOnline.TotalTaxableValueMismatchFlag = 1;
                    }
                }
                // The same joint rule as for the CDNR "D" rows. The "D" pair is hidden only when
                // the "C" pair and the "D" pair all report "0" records, so a nonzero "C" count on
                // either side keeps the "D" rows visible.
                if (DataScheduleOnly)
                {
                    // Example: "C" saved "0", "C" downloaded "0", "D" saved "2". The "C" pair is
                    // removed above, while this chain fails on the "D" saved count and keeps the
                    // "D" pair.
                    if ((cdnraSummary?.NoOfRecords ?? "0") == "0")
                    {
                        if ((cdnraDNSummary?.NoOfRecords ?? "0") == "0")
                        {
                            if ((cdnraSummaryOnline?.NoOfRecords ?? "0") == "0")
                            {
                                // With d null, the "D" placeholder's count is read, and a null
                                // count counts as "0".
                                if ((cdnraDNSummaryOnline?.NoOfRecords ?? "0") == "0")
                                {
                                    // The "C" rows of this group are left to their own check
                                    // above.
                                    Summary.Remove(cdnraDNSummary);
                                    if (d != null)
                                    {
                                        // Guarded by d for the same reason as every other removal
                                        // of a downloaded row.
                                        Summary.Remove(cdnraDNSummaryOnline);
                                    }
                                }
                            }
                        }
                    }
                }
                // Same gate for the amendment collection: the "R" rows appear only when
                // CreditDebitsRegDealerAmedment holds at least one NoteType "R" note on either
                // side. A null record or collection counts as zero.
                if ((gstr1SavedData?.CreditDebitsRegDealerAmedment?.Where(x => x.NoteType == "R")?.Count() ?? 0) > 0 || (d?.CreditDebitsRegDealerAmedment?.Where(x => x.NoteType == "R")?.Count() ?? 0) > 0)
                {
                    // The "R" summary of CDNRA, added only when the gate above found an "R" note.
                    var cdnraRSummary = EvviTo.Core.GSTR1ATools.GetCdnraSummary(gstr1SavedData, IncludeRejectedDeletedRecord, IncludeReverseChargeRecord, "R");
                    var cdnraRSummaryOnline = new GSTRSummaryPanelModel();
                    // The gate reads CreditDebitsRegDealerAmedment directly on both records,
                    // without either switch, while the summary calls apply both switches.
                    cdnraRSummary.Flag = "0";
                    Summary.Add(cdnraRSummary);
                    // d can be null here when the "R" note was found only in the saved record.
                    // Then the saved "R" row stands alone.
                    if (d != null)
                    {
                        // Built with the same note type and switches as the saved "R" row.
                        cdnraRSummaryOnline = EvviTo.Core.GSTR1ATools.GetCdnraSummary(d, IncludeRejectedDeletedRecord, IncludeReverseChargeRecord, "R");
                        // Marked "1" before being appended after the saved "R" row.
                        cdnraRSummaryOnline.Flag = "1";
                        Summary.Add(cdnraRSummaryOnline);
                        // Any differing field flags both "R" rows.
                        if (cdnraRSummary.NoOfRecords != cdnraRSummaryOnline.NoOfRecords)
                        {
                            // Example: "0" saved against "1" downloaded flags the count on both
                            // CDNRA "R" rows. The pair also survives DataScheduleOnly, because one
                            // count is nonzero.
                            cdnraRSummary.NoOfRecordsMismatchFlag = cdnraRSummaryOnline.NoOfRecordsMismatchFlag = 1;
                        }
                        if (cdnraRSummary.NoOfSupplier != cdnraRSummaryOnline.NoOfSupplier)
                        {
                            cdnraRSummary.NoOfSupplierMismatchFlag = cdnraRSummaryOnline.NoOfSupplierMismatchFlag = 1;
                        }
                        if (cdnraRSummary.TotalCess != cdnraRSummaryOnline.TotalCess)
                        {
                            cdnraRSummary.TotalCessMismatchFlag = cdnraRSummaryOnline.TotalCessMismatchFlag = 1;
                        }
                        if (cdnraRSummary.TotalCGST != cdnraRSummaryOnline.TotalCGST)
                        {
                            cdnraRSummary.TotalCGSTMismatchFlag = cdnraRSummaryOnline.TotalCGSTMismatchFlag = 1;
                        }
                        if (cdnraRSummary.TotalIGST != cdnraRSummaryOnline.TotalIGST)
                        {
                            cdnraRSummary.TotalIGSTMismatchFlag = cdnraRSummaryOnline.TotalIGSTMismatchFlag = 1;
                        }
                        if (cdnraRSummary.TotalInvoiceNoteVoucherValue != cdnraRSummaryOnline.TotalInvoiceNoteVoucherValue)
                        {
                            cdnraRSummary.TotalInvoiceNoteVoucherValueMismatchFlag = cdnraRSummaryOnline.TotalInvoiceNoteVoucherValueMismatchFlag = 1;
                        }
                        if (cdnraRSummary.TotalSGST != cdnraRSummaryOnline.TotalSGST)
                        {
                            cdnraRSummary.TotalSGSTMismatchFlag = cdnraRSummaryOnline.TotalSGSTMismatchFlag = 1;
                        }
                        if (cdnraRSummary.TotalTax != cdnraRSummaryOnline.TotalTax)
                        {
                            cdnraRSummary.TotalTaxMismatchFlag = cdnraRSummaryOnline.TotalTaxMismatchFlag = 1;
                        }
                        if (cdnraRSummary.TotalTaxableValue != cdnraRSummaryOnline.TotalTaxableValue)
                        {
                            cdnraRSummary.TotalTaxableValueMismatchFlag = cdnraRSummaryOnline.TotalTaxableValueMismatchFlag = 1;
                        }
                    }
                    // Removed when both filtered "R" counts read "0", even though the gate
                    // admitted them.
                    if (DataScheduleOnly)
                    {
                        if ((cdnraRSummary?.NoOfRecords ?? "0") == "0")
                        {
                            if ((cdnraRSummaryOnline?.NoOfRecords ?? "0") == "0")
                            {
                                // Only the "R" pair is removed here. The whole-schedule CDNRA row
                                // built next is decided separately.
                                Summary.Remove(cdnraRSummary);
                                if (d != null)
                                {
                                    Summary.Remove(cdnraRSummaryOnline);
                                }
                            }
                        }
                    }
                }
                // The whole-schedule CDNRA row, with no note type.
                var cdnraAllSummary = EvviTo.Core.GSTR1ATools.GetCdnraSummary(gstr1SavedData, IncludeRejectedDeletedRecord, IncludeReverseChargeRecord);
                var cdnraAllSummaryOnline = new GSTRSummaryPanelModel();
                cdnraAllSummary.Flag = "0";
                // Closes the CDNRA group. It comes after the "R" pair when that gate passed, or
                // after the "D" pair otherwise.
                Summary.Add(cdnraAllSummary);
                // The comparison below uses the whole-schedule rows of both records, built without
                // a note type.
                if (d != null)
                {
                    // Called without a note type, matching the saved call.
                    cdnraAllSummaryOnline = EvviTo.Core.GSTR1ATools.GetCdnraSummary(d, IncludeRejectedDeletedRecord, IncludeReverseChargeRecord);
                    cdnraAllSummaryOnline.Flag = "1";
                    Summary.Add(cdnraAllSummaryOnline);
                    // Each differing field marks both rows.
                    if (cdnraAllSummary.NoOfRecords != cdnraAllSummaryOnline.NoOfRecords)
                    {
                        // A count flag on this row does not depend on the per-type rows. It
                        // reflects only the two whole-schedule counts.
                        cdnraAllSummary.NoOfRecordsMismatchFlag = cdnraAllSummaryOnline.NoOfRecordsMismatchFlag = 1;
                    }
                    if (cdnraAllSummary.NoOfSupplier != cdnraAllSummaryOnline.NoOfSupplier)
                    {
                        cdnraAllSummary.NoOfSupplierMismatchFlag = cdnraAllSummaryOnline.NoOfSupplierMismatchFlag = 1;
                    }
                    if (cdnraAllSummary.TotalCess != cdnraAllSummaryOnline.TotalCess)
                    {
                        cdnraAllSummary.TotalCessMismatchFlag = cdnraAllSummaryOnline.TotalCessMismatchFlag = 1;
                    }
                    if (cdnraAllSummary.TotalCGST != cdnraAllSummaryOnline.TotalCGST)
                    {
                        cdnraAllSummary.TotalCGSTMismatchFlag = cdnraAllSummaryOnline.TotalCGSTMismatchFlag = 1;
                    }
                    if (cdnraAllSummary.TotalIGST != cdnraAllSummaryOnline.TotalIGST)
                    {
                        cdnraAllSummary.TotalIGSTMismatchFlag = cdnraAllSummaryOnline.TotalIGSTMismatchFlag = 1;
                    }
                    if (cdnraAllSummary.TotalInvoiceNoteVoucherValue != cdnraAllSummaryOnline.TotalInvoiceNoteVoucherValue)
                    {
                        cdnraAllSummary.TotalInvoiceNoteVoucherValueMismatchFlag = cdnraAllSummaryOnline.TotalInvoiceNoteVoucherValueMismatchFlag = 1;
                    }
                    if (cdnraAllSummary.TotalSGST != cdnraAllSummaryOnline.TotalSGST)
                    {
                        cdnraAllSummary.TotalSGSTMismatchFlag = cdnraAllSummaryOnline.TotalSGSTMismatchFlag = 1;
                    }
                    if (cdnraAllSummary.TotalTax != cdnraAllSummaryOnline.TotalTax)
                    {
                        cdnraAllSummary.TotalTaxMismatchFlag = cdnraAllSummaryOnline.TotalTaxMismatchFlag = 1;
                    }
                    if (cdnraAllSummary.TotalTaxableValue != cdnraAllSummaryOnline.TotalTaxableValue)
                    {
                        cdnraAllSummary.TotalTaxableValueMismatchFlag = cdnraAllSummaryOnline.TotalTaxableValueMismatchFlag = 1;
                    }
                }
                // Hidden only when both whole-schedule counts are "0".
                if (DataScheduleOnly)
                {
                    if ((cdnraAllSummary?.NoOfRecords ?? "0") == "0")
                    {
                        if ((cdnraAllSummaryOnline?.NoOfRecords ?? "0") == "0")
                        {
                            // This check reads only this pair, so an empty whole-schedule row can
                            // be removed while a per-type row above stays.
                            Summary.Remove(cdnraAllSummary);
                            if (d != null)
                            {
                                Summary.Remove(cdnraAllSummaryOnline);
                            }
                        }
                    }
                }

                // The "C" summary of CDNUR. No reverse-charge switch is passed to this schedule.
                var cdnurSummary = EvviTo.Core.GSTR1ATools.GetCdnurSummary(gstr1SavedData, IncludeRejectedDeletedRecord, "C");
                // A placeholder, so the joint "D" check below can read it without a download.
                var cdnurSummaryOnline = new GSTRSummaryPanelModel();
                // CDNUR omits IncludeReverseChargeRecord on every call, so that switch has no
                // effect on any of the pairs in this group.
                cdnurSummary.Flag = "0";
                Summary.Add(cdnurSummary);
                // The downloaded "C" row and its flags exist only with d.
                if (d != null)
                {
                    // The same note type and filter as the saved side.
                    cdnurSummaryOnline = EvviTo.Core.GSTR1ATools.GetCdnurSummary(d, IncludeRejectedDeletedRecord, "C");
                    // The Flag is set after the call, overriding anything the tool set.
                    cdnurSummaryOnline.Flag = "1";
                    Summary.Add(cdnurSummaryOnline);
                    // Both "C" rows receive each mismatch flag.
                    if (cdnurSummary.NoOfRecords != cdnurSummaryOnline.NoOfRecords)
                    {
                        // Example: "1" against "1" leaves the count unflagged, while a differing
                        // cess value on the same pair is still flagged by its own check below.
                        cdnurSummary.NoOfRecordsMismatchFlag = cdnurSummaryOnline.NoOfRecordsMismatchFlag = 1;
                    }
                    if (cdnurSummary.NoOfSupplier != cdnurSummaryOnline.NoOfSupplier)
                    {
                        cdnurSummary.NoOfSupplierMismatchFlag = cdnurSummaryOnline.NoOfSupplierMismatchFlag = 1;
                    }
                    if (cdnurSummary.TotalCess != cdnurSummaryOnline.TotalCess)
                    {
                        cdnurSummary.TotalCessMismatchFlag = cdnurSummaryOnline.TotalCessMismatchFlag = 1;
                    }
                    if (cdnurSummary.TotalCGST != cdnurSummaryOnline.TotalCGST)
                    {
                        cdnurSummary.TotalCGSTMismatchFlag = cdnurSummaryOnline.TotalCGSTMismatchFlag = 1;
                    }
                    if (cdnurSummary.TotalIGST != cdnurSummaryOnline.TotalIGST)
                    {
                        cdnurSummary.TotalIGSTMismatchFlag = cdnurSummaryOnline.TotalIGSTMismatchFlag = 1;
                    }
                    if (cdnurSummary.TotalInvoiceNoteVoucherValue != cdnurSummaryOnline.TotalInvoiceNoteVoucherValue)
                    {
                        cdnurSummary.TotalInvoiceNoteVoucherValueMismatchFlag = cdnurSummaryOnline.TotalInvoiceNoteVoucherValueMismatchFlag = 1;
                    }
                    if (cdnurSummary.TotalSGST != cdnurSummaryOnline.TotalSGST)
                    {
                        cdnurSummary.TotalSGSTMismatchFlag = cdnurSummaryOnline.TotalSGSTMismatchFlag = 1;
                    }
                    if (cdnurSummary.TotalTax != cdnurSummaryOnline.TotalTax)
                    {
                        cdnurSummary.TotalTaxMismatchFlag = cdnurSummaryOnline.TotalTaxMismatchFlag = 1;
                    }
                    if (cdnurSummary.TotalTaxableValue != cdnurSummaryOnline.TotalTaxableValue)
                    {
                        cdnurSummary.TotalTaxableValueMismatchFlag = cdnurSummaryOnline.TotalTaxableValueMismatchFlag = 1;
                    }
                }
                // The "C" pair is hidden when both counts are "0"; the "D" check below reads them
                // again.
                if (DataScheduleOnly)
                {
                    if ((cdnurSummary?.NoOfRecords ?? "0") == "0")
                    {
                        if ((cdnurSummaryOnline?.NoOfRecords ?? "0") == "0")
                        {
                            // The "C" pair leaves here. The joint "D" check below reads the same
                            // variables and never removes these rows.
                            Summary.Remove(cdnurSummary);
                            if (d != null)
                            {
                                Summary.Remove(cdnurSummaryOnline);
                            }
                        }
                    }
                }
                // The "D" summary of CDNUR, filtered by IncludeRejectedDeletedRecord only.
                var cdnurDNSummary = EvviTo.Core.GSTR1ATools.GetCdnurSummary(gstr1SavedData, IncludeRejectedDeletedRecord, "D");
                // A placeholder read by the joint check.
                var cdnurDNSummaryOnline = new GSTRSummaryPanelModel();
                // The "D" saved row follows the "C" pair in the grid.
                cdnurDNSummary.Flag = "0";
                Summary.Add(cdnurDNSummary);
                // The downloaded "D" row is built only with d. Otherwise the empty placeholder is
                // what the joint check reads.
                if (d != null)
                {
                    // The same note type and filter as the saved side.
                    cdnurDNSummaryOnline = EvviTo.Core.GSTR1ATools.GetCdnurSummary(d, IncludeRejectedDeletedRecord, "D");
                    // Marked "1" before it is appended, so the row never appears without its flag.
                    cdnurDNSummaryOnline.Flag = "1";
                    Summary.Add(cdnurDNSummaryOnline);
                    // Flags are set on both "D" rows.
                    if (cdnurDNSummary.NoOfRecords != cdnurDNSummaryOnline.NoOfRecords)
                    {
                        // Example: saved "D" count "3" against downloaded "3" leaves the count
                        // unflagged, even if the figure columns below differ.
                        cdnurDNSummary.NoOfRecordsMismatchFlag = cdnurDNSummaryOnline.NoOfRecordsMismatchFlag = 1;
                    }
                    if (cdnurDNSummary.NoOfSupplier != cdnurDNSummaryOnline.NoOfSupplier)
                    {
                        cdnurDNSummary.NoOfSupplierMismatchFlag = cdnurDNSummaryOnline.NoOfSupplierMismatchFlag = 1;
                    }
                    if (cdnurDNSummary.TotalCess != cdnurDNSummaryOnline.TotalCess)
                    {
                        cdnurDNSummary.TotalCessMismatchFlag = cdnurDNSummaryOnline.TotalCessMismatchFlag = 1;
                    }
                    if (cdnurDNSummary.TotalCGST != cdnurDNSummaryOnline.TotalCGST)
                    {
                        cdnurDNSummary.TotalCGSTMismatchFlag = cdnurDNSummaryOnline.TotalCGSTMismatchFlag = 1;
                    }
                    if (cdnurDNSummary.TotalIGST != cdnurDNSummaryOnline.TotalIGST)
                    {
                        cdnurDNSummary.TotalIGSTMismatchFlag = cdnurDNSummaryOnline.TotalIGSTMismatchFlag = 1;
                    }
                    if (cdnurDNSummary.TotalInvoiceNoteVoucherValue != cdnurDNSummaryOnline.TotalInvoiceNoteVoucherValue)
                    {
                        cdnurDNSummary.TotalInvoiceNoteVoucherValueMismatchFlag = cdnurDNSummaryOnline.TotalInvoiceNoteVoucherValueMismatchFlag = 1;
                    }
                    if (cdnurDNSummary.TotalSGST != cdnurDNSummaryOnline.TotalSGST)
                    {
                        cdnurDNSummary.TotalSGSTMismatchFlag = cdnurDNSummaryOnline.TotalSGSTMismatchFlag = 1;
                    }
                    if (cdnurDNSummary.TotalTax != cdnurDNSummaryOnline.TotalTax)
                    {
                        cdnurDNSummary.TotalTaxMismatchFlag = cdnurDNSummaryOnline.TotalTaxMismatchFlag = 1;
                    }
                    if (cdnurDNSummary.TotalTaxableValue != cdnurDNSummaryOnline.TotalTaxableValue)
                    {
                        cdnurDNSummary.TotalTaxableValueMismatchFlag = cdnurDNSummaryOnline.TotalTaxableValueMismatchFlag = 1;
                    }
                }
                // The "D" pair is hidden only when the "C" pair and the "D" pair all read "0". Any
                // nonzero "C" count keeps the "D" rows on screen.
                if (DataScheduleOnly)
                {
                    // Example: all four counts "0" removes the "D" pair. If the "C" pair was also
                    // removed above, the CDNUR group then shows only its "R" and whole-schedule
                    // rows.
                    if ((cdnurSummary?.NoOfRecords ?? "0") == "0")
                    {
                        if ((cdnurDNSummary?.NoOfRecords ?? "0") == "0")
                        {
                            // A nonzero "C" downloaded count stops the chain here and keeps the
                            // "D" rows, even when both "D" counts are "0".
                            if ((cdnurSummaryOnline?.NoOfRecords ?? "0") == "0")
                            {
                                if ((cdnurDNSummaryOnline?.NoOfRecords ?? "0") == "0")
                                {
                                    // Only the "D" rows are removed here.
                                    Summary.Remove(cdnurDNSummary);
                                    // With d null, only the saved "D" row was added and removed.
                                    if (d != null)
                                    {
                                        Summary.Remove(cdnurDNSummaryOnline);
                                    }
                                }
                            }
                        }
                    }
                }
                // The "R" rows for CreditDebitsUnRegDealer appear only when at least one NoteType
                // "R" note exists in the saved or the downloaded record. Both sides are checked so
                // that a note present only online still gets its rows.
                if ((gstr1SavedData?.CreditDebitsUnRegDealer?.Where(x => x.NoteType == "R")?.Count() ?? 0) > 0 || (d?.CreditDebitsUnRegDealer?.Where(x => x.NoteType == "R")?.Count() ?? 0) > 0)
                {
                    // The "R" summary of CDNUR, reached only through the gate above.
                    var cdnurRSummary = EvviTo.Core.GSTR1ATools.GetCdnurSummary(gstr1SavedData, IncludeRejectedDeletedRecord, "R");
                    var cdnurRSummaryOnline = new GSTRSummaryPanelModel();
                    // Reached only through the CreditDebitsUnRegDealer gate. Its NoteType test is
                    // an exact, case-sensitive comparison with "R".
                    cdnurRSummary.Flag = "0";
                    Summary.Add(cdnurRSummary);
                    // Inside the gate d can be null, when the "R" note came from the saved record.
                    if (d != null)
                    {
                        // Matches the saved call's note type and filter.
                        cdnurRSummaryOnline = EvviTo.Core.GSTR1ATools.GetCdnurSummary(d, IncludeRejectedDeletedRecord, "R");
                        // The "R" note type and the rejected/deleted switch match the saved call,
                        // so the two rows cover the same notes.
                        cdnurRSummaryOnline.Flag = "1";
                        Summary.Add(cdnurRSummaryOnline);
                        // Each differing field flags both "R" rows.
                        if (cdnurRSummary.NoOfRecords != cdnurRSummaryOnline.NoOfRecords)
                        {
                            // Example: a saved "R" count of "2" against a downloaded "1" flags
                            // NoOfRecords on both "R" rows.
                            cdnurRSummary.NoOfRecordsMismatchFlag = cdnurRSummaryOnline.NoOfRecordsMismatchFlag = 1;
                        }
                        if (cdnurRSummary.NoOfSupplier != cdnurRSummaryOnline.NoOfSupplier)
                        {
                            cdnurRSummary.NoOfSupplierMismatchFlag = cdnurRSummaryOnline.NoOfSupplierMismatchFlag = 1;
                        }
                        if (cdnurRSummary.TotalCess != cdnurRSummaryOnline.TotalCess)
                        {
                            cdnurRSummary.TotalCessMismatchFlag = cdnurRSummaryOnline.TotalCessMismatchFlag = 1;
                        }
                        if (cdnurRSummary.TotalCGST != cdnurRSummaryOnline.TotalCGST)
                        {
                            cdnurRSummary.TotalCGSTMismatchFlag = cdnurRSummaryOnline.TotalCGSTMismatchFlag = 1;
                        }
                        if (cdnurRSummary.TotalIGST != cdnurRSummaryOnline.TotalIGST)
                        {
                            cdnurRSummary.TotalIGSTMismatchFlag = cdnurRSummaryOnline.TotalIGSTMismatchFlag = 1;
                        }
                        if (cdnurRSummary.TotalInvoiceNoteVoucherValue != cdnurRSummaryOnline.TotalInvoiceNoteVoucherValue)
                        {
                            cdnurRSummary.TotalInvoiceNoteVoucherValueMismatchFlag = cdnurRSummaryOnline.TotalInvoiceNoteVoucherValueMismatchFlag = 1;
                        }
                        if (cdnurRSummary.TotalSGST != cdnurRSummaryOnline.TotalSGST)
                        {
                            cdnurRSummary.TotalSGSTMismatchFlag = cdnurRSummaryOnline.TotalSGSTMismatchFlag = 1;
                        }
                        if (cdnurRSummary.TotalTax != cdnurRSummaryOnline.TotalTax)
                        {
                            cdnurRSummary.TotalTaxMismatchFlag = cdnurRSummaryOnline.TotalTaxMismatchFlag = 1;
                        }
                        if (cdnurRSummary.TotalTaxableValue != cdnurRSummaryOnline.TotalTaxableValue)
                        {
                            cdnurRSummary.TotalTaxableValueMismatchFlag = cdnurRSummaryOnline.TotalTaxableValueMismatchFlag = 1;
                        }
                    }
                    // Removed when both filtered counts read "0", even after the gate let them in.
                    if (DataScheduleOnly)
                    {
                        if ((cdnurRSummary?.NoOfRecords ?? "0") == "0")
                        {
                            if ((cdnurRSummaryOnline?.NoOfRecords ?? "0") == "0")
                            {
                                // Leaves only the "R" pair. The row built next is handled by its
                                // own check.
                                Summary.Remove(cdnurRSummary);
                                if (d != null)
                                {
                                    Summary.Remove(cdnurRSummaryOnline);
                                }
                            }
                        }
                    }
                }
                // GetCdnurSummary without a note type gives the whole-schedule row for the same
                // schedule as the "C", "D" and "R" pairs above, and closes that group in the grid.
                var cdnuraSummary = EvviTo.Core.GSTR1ATools.GetCdnurSummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                var cdnuraSummaryOnline = new GSTRSummaryPanelModel();
                // As with every saved row here, the flag is forced to "0" after the tool returns,
                // so the grid never sees the tool's own Flag value.
                cdnuraSummary.Flag = "0";
                // Appended after the CDNUR "R" pair when that gate passed, or after the "D" pair
                // otherwise.
                Summary.Add(cdnuraSummary);
                // Without a downloaded record, this pair gets no downloaded row and no mismatch
                // flags.
                if (d != null)
                {
                    // The same call without a note type, so the two whole-schedule rows cover the
                    // same notes on each side.
                    cdnuraSummaryOnline = EvviTo.Core.GSTR1ATools.GetCdnurSummary(d, IncludeRejectedDeletedRecord);
                    // Marked "1" so the grid can tell it from the saved row of the pair.
                    cdnuraSummaryOnline.Flag = "1";
                    // Appended directly after its saved row, keeping the pair adjacent.
                    Summary.Add(cdnuraSummaryOnline);
                    // The count is checked first. Like the checks below it, it only ever sets
                    // flags to 1 and never resets one.
                    if (cdnuraSummary.NoOfRecords != cdnuraSummaryOnline.NoOfRecords)
                    {
                        cdnuraSummary.NoOfRecordsMismatchFlag = cdnuraSummaryOnline.NoOfRecordsMismatchFlag = 1;
                    }
                    if (cdnuraSummary.NoOfSupplier != cdnuraSummaryOnline.NoOfSupplier)
                    {
                        cdnuraSummary.NoOfSupplierMismatchFlag = cdnuraSummaryOnline.NoOfSupplierMismatchFlag = 1;
                    }
                    if (cdnuraSummary.TotalCess != cdnuraSummaryOnline.TotalCess)
                    {
                        cdnuraSummary.TotalCessMismatchFlag = cdnuraSummaryOnline.TotalCessMismatchFlag = 1;
                    }
                    if (cdnuraSummary.TotalCGST != cdnuraSummaryOnline.TotalCGST)
                    {
                        cdnuraSummary.TotalCGSTMismatchFlag = cdnuraSummaryOnline.TotalCGSTMismatchFlag = 1;
                    }
                    if (cdnuraSummary.TotalIGST != cdnuraSummaryOnline.TotalIGST)
                    {
                        cdnuraSummary.TotalIGSTMismatchFlag = cdnuraSummaryOnline.TotalIGSTMismatchFlag = 1;
                    }
                    // Outside the HSN rows no blanking applies, so the invoice values are compared
                    // exactly as the tool returned them.
                    if (cdnuraSummary.TotalInvoiceNoteVoucherValue != cdnuraSummaryOnline.TotalInvoiceNoteVoucherValue)
                    {
                        cdnuraSummary.TotalInvoiceNoteVoucherValueMismatchFlag = cdnuraSummaryOnline.TotalInvoiceNoteVoucherValueMismatchFlag = 1;
                    }
                    if (cdnuraSummary.TotalSGST != cdnuraSummaryOnline.TotalSGST)
                    {
                        cdnuraSummary.TotalSGSTMismatchFlag = cdnuraSummaryOnline.TotalSGSTMismatchFlag = 1;
                    }
                    if (cdnuraSummary.TotalTax != cdnuraSummaryOnline.TotalTax)
                    {
                        cdnuraSummary.TotalTaxMismatchFlag = cdnuraSummaryOnline.TotalTaxMismatchFlag = 1;
                    }
                    if (cdnuraSummary.TotalTaxableValue != cdnuraSummaryOnline.TotalTaxableValue)
                    {
                        // Last of the nine checks for this pair. Any combination of them can be
                        // set at once.
                        cdnuraSummary.TotalTaxableValueMismatchFlag = cdnuraSummaryOnline.TotalTaxableValueMismatchFlag = 1;
                    }
                }
                // Hidden only when both whole-schedule counts read "0" or are null. The "C", "D"
                // and "R" pairs do not affect this decision.
                if (DataScheduleOnly)
                {
                    if ((cdnuraSummary?.NoOfRecords ?? "0") == "0")
                    {
                        // With d null the placeholder is read here. With d present this is the
                        // real downloaded count.
                        if ((cdnuraSummaryOnline?.NoOfRecords ?? "0") == "0")
                        {
                            // Removing the saved row leaves the per-type rows above untouched.
                            Summary.Remove(cdnuraSummary);
                            // The downloaded row was added only under d != null, so it is removed
                            // under the same test.
                            if (d != null)
                            {
                                Summary.Remove(cdnuraSummaryOnline);
                            }
                        }
                    }
                }
                // The "C" summary of CDNURA, filtered by IncludeRejectedDeletedRecord only.
                var cdnuraCNSummary = EvviTo.Core.GSTR1ATools.GetCdnuraSummary(gstr1SavedData, IncludeRejectedDeletedRecord, "C");
                // A placeholder, also read by the joint "D" check below.
                var cdnuraCNSummaryOnline = new GSTRSummaryPanelModel();
                // CDNURA, like CDNUR, takes IncludeRejectedDeletedRecord but not
                // IncludeReverseChargeRecord.
                cdnuraCNSummary.Flag = "0";
                Summary.Add(cdnuraCNSummary);
                // The "C" comparison for CDNURA runs only with a downloaded record.
                if (d != null)
                {
                    // Same note type and filter as the saved side.
                    cdnuraCNSummaryOnline = EvviTo.Core.GSTR1ATools.GetCdnuraSummary(d, IncludeRejectedDeletedRecord, "C");
                    // Set before the Add, so the row is marked "1" when it first appears.
                    cdnuraCNSummaryOnline.Flag = "1";
                    Summary.Add(cdnuraCNSummaryOnline);
                    // Both rows of the pair get each flag.
                    if (cdnuraCNSummary.NoOfRecords != cdnuraCNSummaryOnline.NoOfRecords)
                    {
                        // Example: saved "0" against downloaded "2" flags the count on both "C"
                        // rows. It also keeps the "D" rows in the joint check below.
                        cdnuraCNSummary.NoOfRecordsMismatchFlag = cdnuraCNSummaryOnline.NoOfRecordsMismatchFlag = 1;
                    }
                    if (cdnuraCNSummary.NoOfSupplier != cdnuraCNSummaryOnline.NoOfSupplier)
                    {
                        cdnuraCNSummary.NoOfSupplierMismatchFlag = cdnuraCNSummaryOnline.NoOfSupplierMismatchFlag = 1;
                    }
                    if (cdnuraCNSummary.TotalCess != cdnuraCNSummaryOnline.TotalCess)
                    {
                        cdnuraCNSummary.TotalCessMismatchFlag = cdnuraCNSummaryOnline.TotalCessMismatchFlag = 1;
                    }
                    if (cdnuraCNSummary.TotalCGST != cdnuraCNSummaryOnline.TotalCGST)
                    {
                        cdnuraCNSummary.TotalCGSTMismatchFlag = cdnuraCNSummaryOnline.TotalCGSTMismatchFlag = 1;
                    }
                    if (cdnuraCNSummary.TotalIGST != cdnuraCNSummaryOnline.TotalIGST)
                    {
                        cdnuraCNSummary.TotalIGSTMismatchFlag = cdnuraCNSummaryOnline.TotalIGSTMismatchFlag = 1;
                    }
                    if (cdnuraCNSummary.TotalInvoiceNoteVoucherValue != cdnuraCNSummaryOnline.TotalInvoiceNoteVoucherValue)
                    {
                        cdnuraCNSummary.TotalInvoiceNoteVoucherValueMismatchFlag = cdnuraCNSummaryOnline.TotalInvoiceNoteVoucherValueMismatchFlag = 1;
                    }
                    if (cdnuraCNSummary.TotalSGST != cdnuraCNSummaryOnline.TotalSGST)
                    {
                        cdnuraCNSummary.TotalSGSTMismatchFlag = cdnuraCNSummaryOnline.TotalSGSTMismatchFlag = 1;
                    }
                    if (cdnuraCNSummary.TotalTax != cdnuraCNSummaryOnline.TotalTax)
                    {
                        cdnuraCNSummary.TotalTaxMismatchFlag = cdnuraCNSummaryOnline.TotalTaxMismatchFlag = 1;
                    }
                    if (cdnuraCNSummary.TotalTaxableValue != cdnuraCNSummaryOnline.TotalTaxableValue)
                    {
                        cdnuraCNSummary.TotalTaxableValueMismatchFlag = cdnuraCNSummaryOnline.TotalTaxableValueMismatchFlag = 1;
                    }
                }
                // The "C" pair is hidden when both counts are "0"; the joint "D" check reads them
                // again.
                if (DataScheduleOnly)
                {
                    if ((cdnuraCNSummary?.NoOfRecords ?? "0") == "0")
                    {
                        if ((cdnuraCNSummaryOnline?.NoOfRecords ?? "0") == "0")
                        {
                            // The "C" rows go on their own counts. The joint check below still
                            // reads these variables after the removal.
                            Summary.Remove(cdnuraCNSummary);
                            if (d != null)
                            {
                                Summary.Remove(cdnuraCNSummaryOnline);
                            }
                        }
                    }
                }
                // The "D" summary of CDNURA.
                var cdnuraDNSummary = EvviTo.Core.GSTR1ATools.GetCdnuraSummary(gstr1SavedData, IncludeRejectedDeletedRecord, "D");
                // An empty model read by the joint check.
                var cdnuraDNSummaryOnline = new GSTRSummaryPanelModel();
                // The "D" saved row follows the "C" pair of CDNURA.
                cdnuraDNSummary.Flag = "0";
                Summary.Add(cdnuraDNSummary);
                // The downloaded "D" row exists only with d.
                if (d != null)
                {
                    // Same note type and filter as the saved side.
                    cdnuraDNSummaryOnline = EvviTo.Core.GSTR1ATools.GetCdnuraSummary(d, IncludeRejectedDeletedRecord, "D");
                    // The Flag is assigned after the tool returns.
                    cdnuraDNSummaryOnline.Flag = "1";
                    Summary.Add(cdnuraDNSummaryOnline);
                    // Flags are mirrored onto both "D" rows.
                    if (cdnuraDNSummary.NoOfRecords != cdnuraDNSummaryOnline.NoOfRecords)
                    {
                        // Example: "5" against "4" flags the count on both "D" rows. The tax
                        // checks below are made regardless.
                        cdnuraDNSummary.NoOfRecordsMismatchFlag = cdnuraDNSummaryOnline.NoOfRecordsMismatchFlag = 1;
                    }
                    if (cdnuraDNSummary.NoOfSupplier != cdnuraDNSummaryOnline.NoOfSupplier)
                    {
                        cdnuraDNSummary.NoOfSupplierMismatchFlag = cdnuraDNSummaryOnline.NoOfSupplierMismatchFlag = 1;
                    }
                    if (cdnuraDNSummary.TotalCess != cdnuraDNSummaryOnline.TotalCess)
                    {
                        cdnuraDNSummary.TotalCessMismatchFlag = cdnuraDNSummaryOnline.TotalCessMismatchFlag = 1;
                    }
                    if (cdnuraDNSummary.TotalCGST != cdnuraDNSummaryOnline.TotalCGST)
                    {
                        cdnuraDNSummary.TotalCGSTMismatchFlag = cdnuraDNSummaryOnline.TotalCGSTMismatchFlag = 1;
                    }
                    if (cdnuraDNSummary.TotalIGST != cdnuraDNSummaryOnline.TotalIGST)
                    {
                        cdnuraDNSummary.TotalIGSTMismatchFlag = cdnuraDNSummaryOnline.TotalIGSTMismatchFlag = 1;
                    }
                    if (cdnuraDNSummary.TotalInvoiceNoteVoucherValue != cdnuraDNSummaryOnline.TotalInvoiceNoteVoucherValue)
                    {
                        cdnuraDNSummary.TotalInvoiceNoteVoucherValueMismatchFlag = cdnuraDNSummaryOnline.TotalInvoiceNoteVoucherValueMismatchFlag = 1;
                    }
                    if (cdnuraDNSummary.TotalSGST != cdnuraDNSummaryOnline.TotalSGST)
                    {
                        cdnuraDNSummary.TotalSGSTMismatchFlag = cdnuraDNSummaryOnline.TotalSGSTMismatchFlag = 1;
                    }
                    if (cdnuraDNSummary.TotalTax != cdnuraDNSummaryOnline.TotalTax)
                    {
                        cdnuraDNSummary.TotalTaxMismatchFlag = cdnuraDNSummaryOnline.TotalTaxMismatchFlag = 1;
                    }
                    if (cdnuraDNSummary.TotalTaxableValue != cdnuraDNSummaryOnline.TotalTaxableValue)
                    {
                        cdnuraDNSummary.TotalTaxableValueMismatchFlag = cdnuraDNSummaryOnline.TotalTaxableValueMismatchFlag = 1;
                    }
                }
                // The same joint check for the CDNURA group. The "D" pair goes only when
                // cdnuraCNSummary, its online row and both "D" rows all report "0" records.
                if (DataScheduleOnly)
                {
                    // Example: "C" saved "1", everything else "0". The "C" pair stays because one
                    // of its counts is nonzero, and the "D" pair stays because this first test
                    // fails.
                    if ((cdnuraCNSummary?.NoOfRecords ?? "0") == "0")
                    {
                        if ((cdnuraDNSummary?.NoOfRecords ?? "0") == "0")
                        {
                            if ((cdnuraCNSummaryOnline?.NoOfRecords ?? "0") == "0")
                            {
                                // With d null, the "D" placeholder is read, and a null count
                                // counts as "0".
                                if ((cdnuraDNSummaryOnline?.NoOfRecords ?? "0") == "0")
                                {
                                    // The "C" rows are removed, if at all, by their own block
                                    // above.
                                    Summary.Remove(cdnuraDNSummary);
                                    // Guarded by d, because the downloaded "D" row was added only
                                    // when d existed.
                                    if (d != null)
                                    {
                                        Summary.Remove(cdnuraDNSummaryOnline);
                                    }
                                }
                            }
                        }
                    }
                }
                // The "R" rows for CreditDebitsUnRegDealerAmedment appear only when either record
                // holds at least one NoteType "R" note. A null record or collection counts as
                // zero.
                if ((gstr1SavedData?.CreditDebitsUnRegDealerAmedment?.Where(x => x.NoteType == "R")?.Count() ?? 0) > 0 || (d?.CreditDebitsUnRegDealerAmedment?.Where(x => x.NoteType == "R")?.Count() ?? 0) > 0) {
                    // The "R" summary of CDNURA, added only when an "R" note exists on either
                    // side.
                    var cdnuraRSummary = EvviTo.Core.GSTR1ATools.GetCdnuraSummary(gstr1SavedData, IncludeRejectedDeletedRecord, "R");
                    var cdnuraRSummaryOnline = new GSTRSummaryPanelModel();
                    // The "R" row follows the CDNURA "D" pair and comes before the whole-schedule
                    // row built next.
                    cdnuraRSummary.Flag = "0";
                    Summary.Add(cdnuraRSummary);
                    // d can be null inside the gate when only the saved record holds an "R" note.
                    if (d != null)
                    {
                        // The same note type and filter as the saved "R" call.
                        cdnuraRSummaryOnline = EvviTo.Core.GSTR1ATools.GetCdnuraSummary(d, IncludeRejectedDeletedRecord, "R");
                        // Marked as downloaded before being appended.
                        cdnuraRSummaryOnline.Flag = "1";
                        Summary.Add(cdnuraRSummaryOnline);
                        // Each differing field flags both rows.
                        if (cdnuraRSummary.NoOfRecords != cdnuraRSummaryOnline.NoOfRecords)
                        {
                            // Example: "1" saved against "0" downloaded flags both "R" rows. The
                            // pair also survives DataScheduleOnly, because the saved count is
                            // nonzero.
                            cdnuraRSummary.NoOfRecordsMismatchFlag = cdnuraRSummaryOnline.NoOfRecordsMismatchFlag = 1;
                        }
                        if (cdnuraRSummary.NoOfSupplier != cdnuraRSummaryOnline.NoOfSupplier)
                        {
                            cdnuraRSummary.NoOfSupplierMismatchFlag = cdnuraRSummaryOnline.NoOfSupplierMismatchFlag = 1;
                        }
                        if (cdnuraRSummary.TotalCess != cdnuraRSummaryOnline.TotalCess)
                        {
                            cdnuraRSummary.TotalCessMismatchFlag = cdnuraRSummaryOnline.TotalCessMismatchFlag = 1;
                        }
                        if (cdnuraRSummary.TotalCGST != cdnuraRSummaryOnline.TotalCGST)
                        {
                            cdnuraRSummary.TotalCGSTMismatchFlag = cdnuraRSummaryOnline.TotalCGSTMismatchFlag = 1;
                        }
                        if (cdnuraRSummary.TotalIGST != cdnuraRSummaryOnline.TotalIGST)
                        {
                            cdnuraRSummary.TotalIGSTMismatchFlag = cdnuraRSummaryOnline.TotalIGSTMismatchFlag = 1;
                        }
                        if (cdnuraRSummary.TotalInvoiceNoteVoucherValue != cdnuraRSummaryOnline.TotalInvoiceNoteVoucherValue)
                        {
                            cdnuraRSummary.TotalInvoiceNoteVoucherValueMismatchFlag = cdnuraRSummaryOnline.TotalInvoiceNoteVoucherValueMismatchFlag = 1;
                        }
                        if (cdnuraRSummary.TotalSGST != cdnuraRSummaryOnline.TotalSGST)
                        {
                            cdnuraRSummary.TotalSGSTMismatchFlag = cdnuraRSummaryOnline.TotalSGSTMismatchFlag = 1;
                        }
                        if (cdnuraRSummary.TotalTax != cdnuraRSummaryOnline.TotalTax)
                        {
                            cdnuraRSummary.TotalTaxMismatchFlag = cdnuraRSummaryOnline.TotalTaxMismatchFlag = 1;
                        }
                        if (cdnuraRSummary.TotalTaxableValue != cdnuraRSummaryOnline.TotalTaxableValue)
                        {
                            cdnuraRSummary.TotalTaxableValueMismatchFlag = cdnuraRSummaryOnline.TotalTaxableValueMismatchFlag = 1;
                        }
                    }
                    // Removed when both filtered "R" counts read "0".
                    if (DataScheduleOnly)
                    {
                        if ((cdnuraRSummary?.NoOfRecords ?? "0") == "0")
                        {
                            if ((cdnuraRSummaryOnline?.NoOfRecords ?? "0") == "0")
                            {
                                // Removes only the "R" pair. The whole-schedule CDNURA row is
                                // decided by its own check below.
                                Summary.Remove(cdnuraRSummary);
                                if (d != null)
                                {
                                    Summary.Remove(cdnuraRSummaryOnline);
                                }
                            }
                        }
                    }
                }
                // GetCdnuraSummary without a note type gives the whole-schedule row of the CDNURA
                // group, placed after its "C", "D" and "R" pairs. The HSN rows are built later, in
                // the FY-dependent branch.
                var hsnSummary = EvviTo.Core.GSTR1ATools.GetCdnuraSummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                var hsnSummaryOnline = new GSTRSummaryPanelModel();
                // Marked "0" after the tool returns, like every saved row.
                hsnSummary.Flag = "0";
                // Closes the CDNURA group in the grid. EXP follows.
                Summary.Add(hsnSummary);
                // Comparison and flags for this pair need the downloaded record.
                if (d != null)
                {
                    // The same call on the downloaded record, so both whole-schedule CDNURA rows
                    // are built the same way.
                    hsnSummaryOnline = EvviTo.Core.GSTR1ATools.GetCdnuraSummary(d, IncludeRejectedDeletedRecord);
                    // The Flag is assigned before the row is appended.
                    hsnSummaryOnline.Flag = "1";
                    // Appended directly after its saved row.
                    Summary.Add(hsnSummaryOnline);
                    // Example: saved "7" against downloaded "5" flags the count on both rows. The
                    // other eight figures are checked independently below.
                    if (hsnSummary.NoOfRecords != hsnSummaryOnline.NoOfRecords)
                    {
                        hsnSummary.NoOfRecordsMismatchFlag = hsnSummaryOnline.NoOfRecordsMismatchFlag = 1;
                    }
                    if (hsnSummary.NoOfSupplier != hsnSummaryOnline.NoOfSupplier)
                    {
                        hsnSummary.NoOfSupplierMismatchFlag = hsnSummaryOnline.NoOfSupplierMismatchFlag = 1;
                    }
                    if (hsnSummary.TotalCess != hsnSummaryOnline.TotalCess)
                    {
                        hsnSummary.TotalCessMismatchFlag = hsnSummaryOnline.TotalCessMismatchFlag = 1;
                    }
                    if (hsnSummary.TotalCGST != hsnSummaryOnline.TotalCGST)
                    {
                        hsnSummary.TotalCGSTMismatchFlag = hsnSummaryOnline.TotalCGSTMismatchFlag = 1;
                    }
                    if (hsnSummary.TotalIGST != hsnSummaryOnline.TotalIGST)
                    {
                        hsnSummary.TotalIGSTMismatchFlag = hsnSummaryOnline.TotalIGSTMismatchFlag = 1;
                    }
                    if (hsnSummary.TotalInvoiceNoteVoucherValue != hsnSummaryOnline.TotalInvoiceNoteVoucherValue)
                    {
                        // No blanking applies to this row, so its invoice values are compared as
                        // the tool returned them.
                        hsnSummary.TotalInvoiceNoteVoucherValueMismatchFlag = hsnSummaryOnline.TotalInvoiceNoteVoucherValueMismatchFlag = 1;
                    }
                    if (hsnSummary.TotalSGST != hsnSummaryOnline.TotalSGST)
                    {
                        hsnSummary.TotalSGSTMismatchFlag = hsnSummaryOnline.TotalSGSTMismatchFlag = 1;
                    }
                    if (hsnSummary.TotalTax != hsnSummaryOnline.TotalTax)
                    {
                        hsnSummary.TotalTaxMismatchFlag = hsnSummaryOnline.TotalTaxMismatchFlag = 1;
                    }
                    if (hsnSummary.TotalTaxableValue != hsnSummaryOnline.TotalTaxableValue)
                    {
                        hsnSummary.TotalTaxableValueMismatchFlag = hsnSummaryOnline.TotalTaxableValueMismatchFlag = 1;
                    }
                }
                // Decided only on this pair's two counts.
                if (DataScheduleOnly)
                {
                    if ((hsnSummary?.NoOfRecords ?? "0") == "0")
                    {
                        // With d null the placeholder is read; with d present, the real downloaded
                        // count.
                        if ((hsnSummaryOnline?.NoOfRecords ?? "0") == "0")
                        {
                            // Only this pair is removed. The per-type CDNURA pairs above stay as
                            // their own checks left them.
                            Summary.Remove(hsnSummary);
                            // The downloaded row was added only under d != null.
                            if (d != null)
                            {
                                Summary.Remove(hsnSummaryOnline);
                            }
                        }
                    }
                }
                // The EXP saved row takes IncludeRejectedDeletedRecord only.
                var expSummary = EvviTo.Core.GSTR1ATools.GetExpSummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                // A placeholder, so the count check can run without a download.
                var expSummaryOnline = new GSTRSummaryPanelModel();
                // EXP and every schedule after it up to TXPDA take only
                // IncludeRejectedDeletedRecord, in one call per side.
                expSummary.Flag = "0";
                Summary.Add(expSummary);
                // The EXP comparison runs only with a downloaded record.
                if (d != null)
                {
                    // Same filter as the saved side.
                    expSummaryOnline = EvviTo.Core.GSTR1ATools.GetExpSummary(d, IncludeRejectedDeletedRecord);
                    // Marked "1" after the call and before the Add.
                    expSummaryOnline.Flag = "1";
                    Summary.Add(expSummaryOnline);
                    // Both EXP rows get each mismatch flag.
                    if (expSummary.NoOfRecords != expSummaryOnline.NoOfRecords)
                    {
                        // Example: "3" saved against "0" downloaded flags the count on both EXP
                        // rows, and the pair is not removed, because the saved count is nonzero.
                        expSummary.NoOfRecordsMismatchFlag = expSummaryOnline.NoOfRecordsMismatchFlag = 1;
                    }
                    if (expSummary.NoOfSupplier != expSummaryOnline.NoOfSupplier)
                    {
                        expSummary.NoOfSupplierMismatchFlag = expSummaryOnline.NoOfSupplierMismatchFlag = 1;
                    }
                    if (expSummary.TotalCess != expSummaryOnline.TotalCess)
                    {
                        expSummary.TotalCessMismatchFlag = expSummaryOnline.TotalCessMismatchFlag = 1;
                    }
                    if (expSummary.TotalCGST != expSummaryOnline.TotalCGST)
                    {
                        expSummary.TotalCGSTMismatchFlag = expSummaryOnline.TotalCGSTMismatchFlag = 1;
                    }
                    if (expSummary.TotalIGST != expSummaryOnline.TotalIGST)
                    {
                        expSummary.TotalIGSTMismatchFlag = expSummaryOnline.TotalIGSTMismatchFlag = 1;
                    }
                    if (expSummary.TotalInvoiceNoteVoucherValue != expSummaryOnline.TotalInvoiceNoteVoucherValue)
                    {
                        expSummary.TotalInvoiceNoteVoucherValueMismatchFlag = expSummaryOnline.TotalInvoiceNoteVoucherValueMismatchFlag = 1;
                    }
                    if (expSummary.TotalSGST != expSummaryOnline.TotalSGST)
                    {
                        expSummary.TotalSGSTMismatchFlag = expSummaryOnline.TotalSGSTMismatchFlag = 1;
                    }
                    if (expSummary.TotalTax != expSummaryOnline.TotalTax)
                    {
                        expSummary.TotalTaxMismatchFlag = expSummaryOnline.TotalTaxMismatchFlag = 1;
                    }
                    if (expSummary.TotalTaxableValue != expSummaryOnline.TotalTaxableValue)
                    {
                        expSummary.TotalTaxableValueMismatchFlag = expSummaryOnline.TotalTaxableValueMismatchFlag = 1;
                    }
                }
                // Hidden only when neither side has EXP records.
                if (DataScheduleOnly)
                {
                    if ((expSummary?.NoOfRecords ?? "0") == "0")
                    {
                        if ((expSummaryOnline?.NoOfRecords ?? "0") == "0")
                        {
                            // Removes the saved EXP row. The downloaded one follows under the d
                            // check.
                            Summary.Remove(expSummary);
                            if (d != null)
                            {
                                Summary.Remove(expSummaryOnline);
                            }
                        }
                    }
                }
                // The EXPA saved row takes IncludeRejectedDeletedRecord only.
                var expaSummary = EvviTo.Core.GSTR1ATools.GetExpASummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                // Never added to Summary. Only its count is read, and only when d is null.
                var expaSummaryOnline = new GSTRSummaryPanelModel();
                // Marked "0" before it is appended after the EXP pair.
                expaSummary.Flag = "0";
                Summary.Add(expaSummary);
                // The downloaded EXPA row and its flags exist only with d.
                if (d != null)
                {
                    // Same filter as the saved call.
                    expaSummaryOnline = EvviTo.Core.GSTR1ATools.GetExpASummary(d, IncludeRejectedDeletedRecord);
                    // The Flag is assigned before the Add.
                    expaSummaryOnline.Flag = "1";
                    Summary.Add(expaSummaryOnline);
                    // Differing fields flag both EXPA rows.
                    if (expaSummary.NoOfRecords != expaSummaryOnline.NoOfRecords)
                    {
                        // Example: "2" against "2" leaves the count unflagged, even if a tax
                        // column below differs.
                        expaSummary.NoOfRecordsMismatchFlag = expaSummaryOnline.NoOfRecordsMismatchFlag = 1;
                    }
                    if (expaSummary.NoOfSupplier != expaSummaryOnline.NoOfSupplier)
                    {
                        expaSummary.NoOfSupplierMismatchFlag = expaSummaryOnline.NoOfSupplierMismatchFlag = 1;
                    }
                    if (expaSummary.TotalCess != expaSummaryOnline.TotalCess)
                    {
                        expaSummary.TotalCessMismatchFlag = expaSummaryOnline.TotalCessMismatchFlag = 1;
                    }
                    if (expaSummary.TotalCGST != expaSummaryOnline.TotalCGST)
                    {
                        expaSummary.TotalCGSTMismatchFlag = expaSummaryOnline.TotalCGSTMismatchFlag = 1;
                    }
                    if (expaSummary.TotalIGST != expaSummaryOnline.TotalIGST)
                    {
                        expaSummary.TotalIGSTMismatchFlag = expaSummaryOnline.TotalIGSTMismatchFlag = 1;
                    }
                    if (expaSummary.TotalInvoiceNoteVoucherValue != expaSummaryOnline.TotalInvoiceNoteVoucherValue)
                    {
                        expaSummary.TotalInvoiceNoteVoucherValueMismatchFlag = expaSummaryOnline.TotalInvoiceNoteVoucherValueMismatchFlag = 1;
                    }
                    if (expaSummary.TotalSGST != expaSummaryOnline.TotalSGST)
                    {
                        expaSummary.TotalSGSTMismatchFlag = expaSummaryOnline.TotalSGSTMismatchFlag = 1;
                    }
                    if (expaSummary.TotalTax != expaSummaryOnline.TotalTax)
                    {
                        expaSummary.TotalTaxMismatchFlag = expaSummaryOnline.TotalTaxMismatchFlag = 1;
                    }
                    if (expaSummary.TotalTaxableValue != expaSummaryOnline.TotalTaxableValue)
                    {
                        expaSummary.TotalTaxableValueMismatchFlag = expaSummaryOnline.TotalTaxableValueMismatchFlag = 1;
                    }
                }
                // Removed only when both counts are "0".
                if (DataScheduleOnly)
                {
                    if ((expaSummary?.NoOfRecords ?? "0") == "0")
                    {
                        if ((expaSummaryOnline?.NoOfRecords ?? "0") == "0")
                        {
                            // The EXPA pair goes only on its own counts. The EXP pair above has no
                            // bearing on it.
                            Summary.Remove(expaSummary);
                            if (d != null)
                            {
                                Summary.Remove(expaSummaryOnline);
                            }
                        }
                    }
                }
                // The NIL saved row takes IncludeRejectedDeletedRecord only.
                var nilSummary = EvviTo.Core.GSTR1ATools.GetNilSummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                // A placeholder for the downloaded side.
                var nilSummaryOnline = new GSTRSummaryPanelModel();
                // Marked "0" before being appended after the EXPA pair.
                nilSummary.Flag = "0";
                Summary.Add(nilSummary);
                // The NIL comparison needs the downloaded record.
                if (d != null)
                {
                    // Same filter as the saved side.
                    nilSummaryOnline = EvviTo.Core.GSTR1ATools.GetNilSummary(d, IncludeRejectedDeletedRecord);
                    // Marked "1" before the Add.
                    nilSummaryOnline.Flag = "1";
                    Summary.Add(nilSummaryOnline);
                    // Each differing field flags both NIL rows.
                    if (nilSummary.NoOfRecords != nilSummaryOnline.NoOfRecords)
                    {
                        // Example: "1" saved against "2" downloaded sets NoOfRecordsMismatchFlag
                        // on both NIL rows.
                        nilSummary.NoOfRecordsMismatchFlag = nilSummaryOnline.NoOfRecordsMismatchFlag = 1;
                    }
                    if (nilSummary.NoOfSupplier != nilSummaryOnline.NoOfSupplier)
                    {
                        nilSummary.NoOfSupplierMismatchFlag = nilSummaryOnline.NoOfSupplierMismatchFlag = 1;
                    }
                    if (nilSummary.TotalCess != nilSummaryOnline.TotalCess)
                    {
                        nilSummary.TotalCessMismatchFlag = nilSummaryOnline.TotalCessMismatchFlag = 1;
                    }
                    if (nilSummary.TotalCGST != nilSummaryOnline.TotalCGST)
                    {
                        nilSummary.TotalCGSTMismatchFlag = nilSummaryOnline.TotalCGSTMismatchFlag = 1;
                    }
                    if (nilSummary.TotalIGST != nilSummaryOnline.TotalIGST)
                    {
                        nilSummary.TotalIGSTMismatchFlag = nilSummaryOnline.TotalIGSTMismatchFlag = 1;
                    }
                    if (nilSummary.TotalInvoiceNoteVoucherValue != nilSummaryOnline.TotalInvoiceNoteVoucherValue)
                    {
                        nilSummary.TotalInvoiceNoteVoucherValueMismatchFlag = nilSummaryOnline.TotalInvoiceNoteVoucherValueMismatchFlag = 1;
                    }
                    if (nilSummary.TotalSGST != nilSummaryOnline.TotalSGST)
                    {
                        nilSummary.TotalSGSTMismatchFlag = nilSummaryOnline.TotalSGSTMismatchFlag = 1;
                    }
                    if (nilSummary.TotalTax != nilSummaryOnline.TotalTax)
                    {
                        nilSummary.TotalTaxMismatchFlag = nilSummaryOnline.TotalTaxMismatchFlag = 1;
                    }
                    if (nilSummary.TotalTaxableValue != nilSummaryOnline.TotalTaxableValue)
                    {
                        nilSummary.TotalTaxableValueMismatchFlag = nilSummaryOnline.TotalTaxableValueMismatchFlag = 1;
                    }
                }
                // Hidden only when both NIL counts read "0".
                if (DataScheduleOnly)
                {
                    if ((nilSummary?.NoOfRecords ?? "0") == "0")
                    {
                        if ((nilSummaryOnline?.NoOfRecords ?? "0") == "0")
                        {
                            // Only the NIL pair is removed here.
                            Summary.Remove(nilSummary);
                            if (d != null)
                            {
                                Summary.Remove(nilSummaryOnline);
                            }
                        }
                    }
                }
                // The AT saved row takes IncludeRejectedDeletedRecord only.
                var atSummary = EvviTo.Core.GSTR1ATools.GetAtSummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                // An empty model so the count check works without a download.
                var atSummaryOnline = new GSTRSummaryPanelModel();
                // Marked "0" before being appended after the NIL pair.
                atSummary.Flag = "0";
                Summary.Add(atSummary);
                // The AT comparison runs only when d was found.
                if (d != null)
                {
                    // Same filter as the saved call.
                    atSummaryOnline = EvviTo.Core.GSTR1ATools.GetAtSummary(d, IncludeRejectedDeletedRecord);
                    // Marked "1" after the tool returns.
                    atSummaryOnline.Flag = "1";
                    Summary.Add(atSummaryOnline);
                    // Both AT rows receive each flag.
                    if (atSummary.NoOfRecords != atSummaryOnline.NoOfRecords)
                    {
                        // Example: "4" against "1" flags the count on both AT rows, and the pair
                        // stays under DataScheduleOnly.
                        atSummary.NoOfRecordsMismatchFlag = atSummaryOnline.NoOfRecordsMismatchFlag = 1;
                    }
                    if (atSummary.NoOfSupplier != atSummaryOnline.NoOfSupplier)
                    {
                        atSummary.NoOfSupplierMismatchFlag = atSummaryOnline.NoOfSupplierMismatchFlag = 1;
                    }
                    if (atSummary.TotalCess != atSummaryOnline.TotalCess)
                    {
                        atSummary.TotalCessMismatchFlag = atSummaryOnline.TotalCessMismatchFlag = 1;
                    }
                    if (atSummary.TotalCGST != atSummaryOnline.TotalCGST)
                    {
                        atSummary.TotalCGSTMismatchFlag = atSummaryOnline.TotalCGSTMismatchFlag = 1;
                    }
                    if (atSummary.TotalIGST != atSummaryOnline.TotalIGST)
                    {
                        atSummary.TotalIGSTMismatchFlag = atSummaryOnline.TotalIGSTMismatchFlag = 1;
                    }
                    if (atSummary.TotalInvoiceNoteVoucherValue != atSummaryOnline.TotalInvoiceNoteVoucherValue)
                    {
                        atSummary.TotalInvoiceNoteVoucherValueMismatchFlag = atSummaryOnline.TotalInvoiceNoteVoucherValueMismatchFlag = 1;
                    }
                    if (atSummary.TotalSGST != atSummaryOnline.TotalSGST)
                    {
                        atSummary.TotalSGSTMismatchFlag = atSummaryOnline.TotalSGSTMismatchFlag = 1;
                    }
                    if (atSummary.TotalTax != atSummaryOnline.TotalTax)
                    {
                        atSummary.TotalTaxMismatchFlag = atSummaryOnline.TotalTaxMismatchFlag = 1;
                    }
                    if (atSummary.TotalTaxableValue != atSummaryOnline.TotalTaxableValue)
                    {
                        atSummary.TotalTaxableValueMismatchFlag = atSummaryOnline.TotalTaxableValueMismatchFlag = 1;
                    }
                }
                // Removed only when neither side has AT records.
                if (DataScheduleOnly)
                {
                    if ((atSummary?.NoOfRecords ?? "0") == "0")
                    {
                        if ((atSummaryOnline?.NoOfRecords ?? "0") == "0")
                        {
                            // Removes the saved AT row. The downloaded one goes under the d check.
                            Summary.Remove(atSummary);
                            if (d != null)
                            {
                                Summary.Remove(atSummaryOnline);
                            }
                        }
                    }
                }
                // The ATA saved row takes IncludeRejectedDeletedRecord only.
                var ataSummary = EvviTo.Core.GSTR1ATools.GetAtASummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                // A placeholder for the downloaded row.
                var ataSummaryOnline = new GSTRSummaryPanelModel();
                // Marked "0" before being appended after the AT pair.
                ataSummary.Flag = "0";
                Summary.Add(ataSummary);
                // The ATA comparison needs the downloaded record.
                if (d != null)
                {
                    // Same filter as the saved side.
                    ataSummaryOnline = EvviTo.Core.GSTR1ATools.GetAtASummary(d, IncludeRejectedDeletedRecord);
                    // Marked "1" before the Add.
                    ataSummaryOnline.Flag = "1";
                    Summary.Add(ataSummaryOnline);
                    // Differing fields mark both ATA rows.
                    if (ataSummary.NoOfRecords != ataSummaryOnline.NoOfRecords)
                    {
                        // Example: saved "0" against downloaded "1" flags the count on both ATA
                        // rows, and the nonzero downloaded count keeps the pair visible.
                        ataSummary.NoOfRecordsMismatchFlag = ataSummaryOnline.NoOfRecordsMismatchFlag = 1;
                    }
                    if (ataSummary.NoOfSupplier != ataSummaryOnline.NoOfSupplier)
                    {
                        ataSummary.NoOfSupplierMismatchFlag = ataSummaryOnline.NoOfSupplierMismatchFlag = 1;
                    }
                    if (ataSummary.TotalCess != ataSummaryOnline.TotalCess)
                    {
                        ataSummary.TotalCessMismatchFlag = ataSummaryOnline.TotalCessMismatchFlag = 1;
                    }
                    if (ataSummary.TotalCGST != ataSummaryOnline.TotalCGST)
                    {
                        ataSummary.TotalCGSTMismatchFlag = ataSummaryOnline.TotalCGSTMismatchFlag = 1;
                    }
                    if (ataSummary.TotalIGST != ataSummaryOnline.TotalIGST)
                    {
                        ataSummary.TotalIGSTMismatchFlag = ataSummaryOnline.TotalIGSTMismatchFlag = 1;
                    }
                    if (ataSummary.TotalInvoiceNoteVoucherValue != ataSummaryOnline.TotalInvoiceNoteVoucherValue)
                    {
                        ataSummary.TotalInvoiceNoteVoucherValueMismatchFlag = ataSummaryOnline.TotalInvoiceNoteVoucherValueMismatchFlag = 1;
                    }
                    if (ataSummary.TotalSGST != ataSummaryOnline.TotalSGST)
                    {
                        ataSummary.TotalSGSTMismatchFlag = ataSummaryOnline.TotalSGSTMismatchFlag = 1;
                    }
                    if (ataSummary.TotalTax != ataSummaryOnline.TotalTax)
                    {
                        ataSummary.TotalTaxMismatchFlag = ataSummaryOnline.TotalTaxMismatchFlag = 1;
                    }
                    if (ataSummary.TotalTaxableValue != ataSummaryOnline.TotalTaxableValue)
                    {
                        ataSummary.TotalTaxableValueMismatchFlag = ataSummaryOnline.TotalTaxableValueMismatchFlag = 1;
                    }
                }
                // Hidden only when both counts are "0".
                if (DataScheduleOnly)
                {
                    if ((ataSummary?.NoOfRecords ?? "0") == "0")
                    {
                        if ((ataSummaryOnline?.NoOfRecords ?? "0") == "0")
                        {
                            // Only the ATA pair is removed here.
                            Summary.Remove(ataSummary);
                            if (d != null)
                            {
                                Summary.Remove(ataSummaryOnline);
                            }
                        }
                    }
                }
                // The TXPD saved row takes IncludeRejectedDeletedRecord only.
                var txpdSummary = EvviTo.Core.GSTR1ATools.GetTxpdSummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                // Replaced by the real downloaded row when d is present. Otherwise it stays out of
                // Summary.
                var txpdSummaryOnline = new GSTRSummaryPanelModel();
                // Marked "0" before being appended after the ATA pair.
                txpdSummary.Flag = "0";
                Summary.Add(txpdSummary);
                // The TXPD comparison runs only with d.
                if (d != null)
                {
                    // Same filter as the saved call.
                    txpdSummaryOnline = EvviTo.Core.GSTR1ATools.GetTxpdSummary(d, IncludeRejectedDeletedRecord);
                    // Marked "1" before the Add.
                    txpdSummaryOnline.Flag = "1";
                    Summary.Add(txpdSummaryOnline);
                    // Each differing field flags both TXPD rows.
                    if (txpdSummary.NoOfRecords != txpdSummaryOnline.NoOfRecords)
                    {
                        // Example: "6" against "6" leaves the count unflagged. The eight checks
                        // below still run.
                        txpdSummary.NoOfRecordsMismatchFlag = txpdSummaryOnline.NoOfRecordsMismatchFlag = 1;
                    }
                    if (txpdSummary.NoOfSupplier != txpdSummaryOnline.NoOfSupplier)
                    {
                        txpdSummary.NoOfSupplierMismatchFlag = txpdSummaryOnline.NoOfSupplierMismatchFlag = 1;
                    }
                    if (txpdSummary.TotalCess != txpdSummaryOnline.TotalCess)
                    {
                        txpdSummary.TotalCessMismatchFlag = txpdSummaryOnline.TotalCessMismatchFlag = 1;
                    }
                    if (txpdSummary.TotalCGST != txpdSummaryOnline.TotalCGST)
                    {
                        txpdSummary.TotalCGSTMismatchFlag = txpdSummaryOnline.TotalCGSTMismatchFlag = 1;
                    }
                    if (txpdSummary.TotalIGST != txpdSummaryOnline.TotalIGST)
                    {
                        txpdSummary.TotalIGSTMismatchFlag = txpdSummaryOnline.TotalIGSTMismatchFlag = 1;
                    }
                    if (txpdSummary.TotalInvoiceNoteVoucherValue != txpdSummaryOnline.TotalInvoiceNoteVoucherValue)
                    {
                        txpdSummary.TotalInvoiceNoteVoucherValueMismatchFlag = txpdSummaryOnline.TotalInvoiceNoteVoucherValueMismatchFlag = 1;
                    }
                    if (txpdSummary.TotalSGST != txpdSummaryOnline.TotalSGST)
                    {
                        txpdSummary.TotalSGSTMismatchFlag = txpdSummaryOnline.TotalSGSTMismatchFlag = 1;
                    }
                    if (txpdSummary.TotalTax != txpdSummaryOnline.TotalTax)
                    {
                        txpdSummary.TotalTaxMismatchFlag = txpdSummaryOnline.TotalTaxMismatchFlag = 1;
                    }
                    if (txpdSummary.TotalTaxableValue != txpdSummaryOnline.TotalTaxableValue)
                    {
                        txpdSummary.TotalTaxableValueMismatchFlag = txpdSummaryOnline.TotalTaxableValueMismatchFlag = 1;
                    }
                }
                // Removed only when both TXPD counts read "0".
                if (DataScheduleOnly)
                {
                    if ((txpdSummary?.NoOfRecords ?? "0") == "0")
                    {
                        if ((txpdSummaryOnline?.NoOfRecords ?? "0") == "0")
                        {
                            // Removes the saved TXPD row. The downloaded one follows under the d
                            // check.
                            Summary.Remove(txpdSummary);
                            if (d != null)
                            {
                                Summary.Remove(txpdSummaryOnline);
                            }
                        }
                    }
                }
                // The TXPDA saved row takes IncludeRejectedDeletedRecord only.
                var txpdaSummary = EvviTo.Core.GSTR1ATools.GetTxpdASummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                // A placeholder for the downloaded side.
                var txpdaSummaryOnline = new GSTRSummaryPanelModel();
                // Marked "0" before being appended after the TXPD pair.
                txpdaSummary.Flag = "0";
                Summary.Add(txpdaSummary);
                // The TXPDA comparison needs a downloaded record.
                if (d != null)
                {
                    // Same filter as the saved side.
                    txpdaSummaryOnline = EvviTo.Core.GSTR1ATools.GetTxpdASummary(d, IncludeRejectedDeletedRecord);
                    // Marked "1" after the tool returns.
                    txpdaSummaryOnline.Flag = "1";
                    Summary.Add(txpdaSummaryOnline);
                    // Both rows get each mismatch flag.
                    if (txpdaSummary.NoOfRecords != txpdaSummaryOnline.NoOfRecords)
                    {
                        // Example: "2" against "3" flags the count on both TXPDA rows.
                        txpdaSummary.NoOfRecordsMismatchFlag = txpdaSummaryOnline.NoOfRecordsMismatchFlag = 1;
                    }
                    if (txpdaSummary.NoOfSupplier != txpdaSummaryOnline.NoOfSupplier)
                    {
                        txpdaSummary.NoOfSupplierMismatchFlag = txpdaSummaryOnline.NoOfSupplierMismatchFlag = 1;
                    }
                    if (txpdaSummary.TotalCess != txpdaSummaryOnline.TotalCess)
                    {
                        txpdaSummary.TotalCessMismatchFlag = txpdaSummaryOnline.TotalCessMismatchFlag = 1;
                    }
                    if (txpdaSummary.TotalCGST != txpdaSummaryOnline.TotalCGST)
                    {
                        txpdaSummary.TotalCGSTMismatchFlag = txpdaSummaryOnline.TotalCGSTMismatchFlag = 1;
                    }
                    if (txpdaSummary.TotalIGST != txpdaSummaryOnline.TotalIGST)
                    {
                        txpdaSummary.TotalIGSTMismatchFlag = txpdaSummaryOnline.TotalIGSTMismatchFlag = 1;
                    }
                    if (txpdaSummary.TotalInvoiceNoteVoucherValue != txpdaSummaryOnline.TotalInvoiceNoteVoucherValue)
                    {
                        txpdaSummary.TotalInvoiceNoteVoucherValueMismatchFlag = txpdaSummaryOnline.TotalInvoiceNoteVoucherValueMismatchFlag = 1;
                    }
                    if (txpdaSummary.TotalSGST != txpdaSummaryOnline.TotalSGST)
                    {
                        txpdaSummary.TotalSGSTMismatchFlag = txpdaSummaryOnline.TotalSGSTMismatchFlag = 1;
                    }
                    if (txpdaSummary.TotalTax != txpdaSummaryOnline.TotalTax)
                    {
                        txpdaSummary.TotalTaxMismatchFlag = txpdaSummaryOnline.TotalTaxMismatchFlag = 1;
                    }
                    if (txpdaSummary.TotalTaxableValue != txpdaSummaryOnline.TotalTaxableValue)
                    {
                        txpdaSummary.TotalTaxableValueMismatchFlag = txpdaSummaryOnline.TotalTaxableValueMismatchFlag = 1;
                    }
                }
                // Hidden only when neither side has TXPDA records.
                if (DataScheduleOnly)
                {
                    if ((txpdaSummary?.NoOfRecords ?? "0") == "0")
                    {
                        if ((txpdaSummaryOnline?.NoOfRecords ?? "0") == "0")
                        {
                            // Only the TXPDA pair is removed here. The HSN rows follow.
                            Summary.Remove(txpdaSummary);
                            if (d != null)
                            {
                                Summary.Remove(txpdaSummaryOnline);
                            }
                        }
                    }
                }
                // Chooses between the split HSN rows (GetHSNB2BSummary and GetHSNB2CSummary) and
                // the single GetHSNSummary row. The split rows are used in two cases. The first is
                // when the start year of FY is after 2024, FilingPeriod is not "042025" and
                // IsHSNBifurcationInR1andR1AImplementedInProduction is set. The second is when the
                // API setting's ASPName contains "SANDBOX" and the period is either in FY
                // "2023-2024" outside months "04", "05" and "06", or in any FY starting after
                // 2023. Example: FY "2025-2026" with FilingPeriod "052025" and the setting on
                // gives the split rows. The same FY with "042025" gives them only when the ASPName
                // contains "SANDBOX". A null anywhere in the GstSession chain makes the sandbox
                // test false, because null == true is false. FY must start with four digits. A
                // null FY or one shorter than four characters throws here, the catch logs it, and
                // Summary keeps only the rows added before this point.
                if ((Convert.ToInt16(FY.Substring(0, 4)) > 2024 && (FilingPeriod != "042025") && IsHSNBifurcationInR1andR1AImplementedInProduction)
                    || (GstSession != null && GstSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true
                        && ((FY == "2023-2024" && Month != "04" && Month != "05" && Month != "06") || Convert.ToInt16(FY.Substring(0, 4)) > 2023)))
                {
                    // The saved HSN B2B row, used only on the split branch.
                    var hsnb2bSummary = EvviTo.Core.GSTR1ATools.GetHSNB2BSummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                    // A placeholder, so the count check at the end of this block can read it
                    // without a download.
                    var hsnb2bSummaryOnline = new GSTRSummaryPanelModel();

                    // The invoice value is blanked on both sides before the comparison further
                    // down. That comparison then sees "" against "", so this column is never
                    // flagged for these periods. Moving the blanking after the comparison would
                    // bring the flag back. The rule covers FY "2021-2022" in every month except
                    // "04", and every FY whose start year is after 2021. Example: "2021-2022" with
                    // Month "04" keeps the value, "2021-2022" with Month "05" blanks it, and
                    // "2022-2023" blanks it in every month.
                    if ((FY == "2021-2022" && Month != "04") || Convert.ToInt16(FY.Substring(0, 4)) > 2021)
                    {
                        // Example: FY "2024-2025" parses to 2024, which is above 2021, so this
                        // row's invoice value becomes "" whatever the tool computed.
                        hsnb2bSummary.TotalInvoiceNoteVoucherValue = "";
                    }
                    // The flag is set after the blanking, and the row is added only once its
                    // values are final.
                    hsnb2bSummary.Flag = "0";
                    // The split HSN rows come after the TXPDA pair and before the documents row.
                    Summary.Add(hsnb2bSummary);
                    // The downloaded HSN B2B row and its flags exist only with d.
                    if (d != null)
                    {
                        // Built from the downloaded record, then blanked by the same rule before
                        // any comparison.
                        hsnb2bSummaryOnline = EvviTo.Core.GSTR1ATools.GetHSNB2BSummary(d, IncludeRejectedDeletedRecord);
                        // This condition must stay identical to the saved-side one above. If only
                        // one side were blanked, every period in range would show a value mismatch
                        // on this row.
                        if ((FY == "2021-2022" && Month != "04") || Convert.ToInt16(FY.Substring(0, 4)) > 2021)
                        {
                            // Applied to the downloaded row before its Flag is set and before it
                            // is added.
                            hsnb2bSummaryOnline.TotalInvoiceNoteVoucherValue = "";
                        }
                        // Marked "1" after the blanking.
                        hsnb2bSummaryOnline.Flag = "1";
                        // Appended after the saved HSN B2B row. Both rows already hold their final
                        // invoice values.
                        Summary.Add(hsnb2bSummaryOnline);
                        // From here on the comparison sees the blanked invoice values.
                        if (hsnb2bSummary.NoOfRecords != hsnb2bSummaryOnline.NoOfRecords)
                        {
                            // Example: "12" against "11" flags the count on both HSN B2B rows.
                            // Unlike the invoice value, the count is never blanked.
                            hsnb2bSummary.NoOfRecordsMismatchFlag = hsnb2bSummaryOnline.NoOfRecordsMismatchFlag = 1;
                        }
                        if (hsnb2bSummary.NoOfSupplier != hsnb2bSummaryOnline.NoOfSupplier)
                        {
                            hsnb2bSummary.NoOfSupplierMismatchFlag = hsnb2bSummaryOnline.NoOfSupplierMismatchFlag = 1;
                        }
                        if (hsnb2bSummary.TotalCess != hsnb2bSummaryOnline.TotalCess)
                        {
                            hsnb2bSummary.TotalCessMismatchFlag = hsnb2bSummaryOnline.TotalCessMismatchFlag = 1;
                        }
                        if (hsnb2bSummary.TotalCGST != hsnb2bSummaryOnline.TotalCGST)
                        {
                            hsnb2bSummary.TotalCGSTMismatchFlag = hsnb2bSummaryOnline.TotalCGSTMismatchFlag = 1;
                        }
                        if (hsnb2bSummary.TotalIGST != hsnb2bSummaryOnline.TotalIGST)
                        {
                            hsnb2bSummary.TotalIGSTMismatchFlag = hsnb2bSummaryOnline.TotalIGSTMismatchFlag = 1;
                        }
                        // With both sides blanked this compares "" with "", and the flag stays
                        // unset. For FY "2021-2022" with Month "04" the real values are compared
                        // and can still differ.
                        if (hsnb2bSummary.TotalInvoiceNoteVoucherValue != hsnb2bSummaryOnline.TotalInvoiceNoteVoucherValue)
                        {
                            hsnb2bSummary.TotalInvoiceNoteVoucherValueMismatchFlag = hsnb2bSummaryOnline.TotalInvoiceNoteVoucherValueMismatchFlag = 1;
                        }
                        if (hsnb2bSummary.TotalSGST != hsnb2bSummaryOnline.TotalSGST)
                        {
                            hsnb2bSummary.TotalSGSTMismatchFlag = hsnb2bSummaryOnline.TotalSGSTMismatchFlag = 1;
                        }
                        if (hsnb2bSummary.TotalTax != hsnb2bSummaryOnline.TotalTax)
                        {
                            hsnb2bSummary.TotalTaxMismatchFlag = hsnb2bSummaryOnline.TotalTaxMismatchFlag = 1;
                        }
                        if (hsnb2bSummary.TotalTaxableValue != hsnb2bSummaryOnline.TotalTaxableValue)
                        {
                            hsnb2bSummary.TotalTaxableValueMismatchFlag = hsnb2bSummaryOnline.TotalTaxableValueMismatchFlag = 1;
                        }
                    }
                    // The HSN B2B pair goes only when both counts read "0".
                    if (DataScheduleOnly)
                    {
                        if ((hsnb2bSummary?.NoOfRecords ?? "0") == "0")
                        {
                            if ((hsnb2bSummaryOnline?.NoOfRecords ?? "0") == "0")
                            {
                                // Only the HSN B2B pair is removed here. The HSN B2C pair below is
                                // decided separately.
                                Summary.Remove(hsnb2bSummary);
                                if (d != null)
                                {
                                    Summary.Remove(hsnb2bSummaryOnline);
                                }
                            }
                        }
                    }
                    // The saved HSN B2C row, also used only on the split branch.
                    var hsnb2cSummary = EvviTo.Core.GSTR1ATools.GetHSNB2CSummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                    // A placeholder for the downloaded side.
                    var hsnb2cSummaryOnline = new GSTRSummaryPanelModel();

                    // The same blanking rule for the saved HSN B2C row, applied before its Flag is
                    // set and before it is added.
                    if ((FY == "2021-2022" && Month != "04") || Convert.ToInt16(FY.Substring(0, 4)) > 2021)
                    {
                        hsnb2cSummary.TotalInvoiceNoteVoucherValue = "";
                    }
                    // Set after the blanking, like the HSN B2B row.
                    hsnb2cSummary.Flag = "0";
                    // Appended after the HSN B2B pair, or where that pair stood if it was removed.
                    Summary.Add(hsnb2cSummary);
                    // The downloaded HSN B2C row exists only with d.
                    if (d != null)
                    {
                        // Built from the downloaded record with the same filter, then blanked
                        // below like the saved row.
                        hsnb2cSummaryOnline = EvviTo.Core.GSTR1ATools.GetHSNB2CSummary(d, IncludeRejectedDeletedRecord);
                        // Kept identical to the saved-side condition so that blanked values
                        // compare equal.
                        if ((FY == "2021-2022" && Month != "04") || Convert.ToInt16(FY.Substring(0, 4)) > 2021)
                        {
                            hsnb2cSummaryOnline.TotalInvoiceNoteVoucherValue = "";
                        }
                        // Marked "1" only once its invoice value is final.
                        hsnb2cSummaryOnline.Flag = "1";
                        // Appended directly after the saved HSN B2C row.
                        Summary.Add(hsnb2cSummaryOnline);
                        // The invoice value column may already be blank on both rows here.
                        if (hsnb2cSummary.NoOfRecords != hsnb2cSummaryOnline.NoOfRecords)
                        {
                            // Example: "3" against "3" leaves the count unflagged, while a
                            // differing taxable value is still flagged below.
                            hsnb2cSummary.NoOfRecordsMismatchFlag = hsnb2cSummaryOnline.NoOfRecordsMismatchFlag = 1;
                        }
                        if (hsnb2cSummary.NoOfSupplier != hsnb2cSummaryOnline.NoOfSupplier)
                        {
                            hsnb2cSummary.NoOfSupplierMismatchFlag = hsnb2cSummaryOnline.NoOfSupplierMismatchFlag = 1;
                        }
                        if (hsnb2cSummary.TotalCess != hsnb2cSummaryOnline.TotalCess)
                        {
                            hsnb2cSummary.TotalCessMismatchFlag = hsnb2cSummaryOnline.TotalCessMismatchFlag = 1;
                        }
                        if (hsnb2cSummary.TotalCGST != hsnb2cSummaryOnline.TotalCGST)
                        {
                            hsnb2cSummary.TotalCGSTMismatchFlag = hsnb2cSummaryOnline.TotalCGSTMismatchFlag = 1;
                        }
                        if (hsnb2cSummary.TotalIGST != hsnb2cSummaryOnline.TotalIGST)
                        {
                            hsnb2cSummary.TotalIGSTMismatchFlag = hsnb2cSummaryOnline.TotalIGSTMismatchFlag = 1;
                        }
                        if (hsnb2cSummary.TotalInvoiceNoteVoucherValue != hsnb2cSummaryOnline.TotalInvoiceNoteVoucherValue)
                        {
                            hsnb2cSummary.TotalInvoiceNoteVoucherValueMismatchFlag = hsnb2cSummaryOnline.TotalInvoiceNoteVoucherValueMismatchFlag = 1;
                        }
                        if (hsnb2cSummary.TotalSGST != hsnb2cSummaryOnline.TotalSGST)
                        {
                            hsnb2cSummary.TotalSGSTMismatchFlag = hsnb2cSummaryOnline.TotalSGSTMismatchFlag = 1;
                        }
                        if (hsnb2cSummary.TotalTax != hsnb2cSummaryOnline.TotalTax)
                        {
                            hsnb2cSummary.TotalTaxMismatchFlag = hsnb2cSummaryOnline.TotalTaxMismatchFlag = 1;
                        }
                        if (hsnb2cSummary.TotalTaxableValue != hsnb2cSummaryOnline.TotalTaxableValue)
                        {
                            hsnb2cSummary.TotalTaxableValueMismatchFlag = hsnb2cSummaryOnline.TotalTaxableValueMismatchFlag = 1;
                        }
                    }
                    // Hidden only when both HSN B2C counts are "0".
                    if (DataScheduleOnly)
                    {
                        if ((hsnb2cSummary?.NoOfRecords ?? "0") == "0")
                        {
                            if ((hsnb2cSummaryOnline?.NoOfRecords ?? "0") == "0")
                            {
                                // Removes the saved HSN B2C row. The downloaded one follows under
                                // the d check.
                                Summary.Remove(hsnb2cSummary);
                                if (d != null)
                                {
                                    Summary.Remove(hsnb2cSummaryOnline);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // The single HSN row, used whenever the split rows above do not apply.
                    var hsnSummary1 = EvviTo.Core.GSTR1ATools.GetHSNSummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                    // A placeholder, so the count check can run without a download.
                    var hsnSummary1Online = new GSTRSummaryPanelModel();

                    // The same blanking rule as on the split branch. It depends only on FY and
                    // Month, not on the branch condition.
                    if ((FY == "2021-2022" && Month != "04") || Convert.ToInt16(FY.Substring(0, 4)) > 2021)
                    {
                        // Example: FY "2020-2021" parses to 2020, which is not above 2021, and is
                        // not "2021-2022". This row keeps its invoice value, and the value can be
                        // flagged below.
                        hsnSummary1.TotalInvoiceNoteVoucherValue = "";
                    }
                    // This single-row branch is reached, for example, for FY "2024-2025" outside a
                    // sandbox ASPName: 2024 is not above 2024, and the sandbox test is false.
                    hsnSummary1.Flag = "0";
                    // Also reached in a sandbox for FY "2023-2024" with Month "05": the month is
                    // excluded, and 2023 is not above 2023.
                    Summary.Add(hsnSummary1);
                    // The single downloaded HSN row and its flags exist only with d.
                    if (d != null)
                    {
                        // Built from the downloaded record, then blanked by the same rule.
                        hsnSummary1Online = EvviTo.Core.GSTR1ATools.GetHSNSummary(d, IncludeRejectedDeletedRecord);
                        // Must match the saved-side condition, or every period in range would flag
                        // the invoice value.
                        if ((FY == "2021-2022" && Month != "04") || Convert.ToInt16(FY.Substring(0, 4)) > 2021)
                        {
                            hsnSummary1Online.TotalInvoiceNoteVoucherValue = "";
                        }
                        // Marked "1" after the blanking.
                        hsnSummary1Online.Flag = "1";
                        // Appended directly after the saved HSN row.
                        Summary.Add(hsnSummary1Online);
                        // Compared after both sides were blanked.
                        if (hsnSummary1.NoOfRecords != hsnSummary1Online.NoOfRecords)
                        {
                            // Example: "8" against "9" flags the count on both HSN rows.
                            hsnSummary1.NoOfRecordsMismatchFlag = hsnSummary1Online.NoOfRecordsMismatchFlag = 1;
                        }
                        if (hsnSummary1.NoOfSupplier != hsnSummary1Online.NoOfSupplier)
                        {
                            hsnSummary1.NoOfSupplierMismatchFlag = hsnSummary1Online.NoOfSupplierMismatchFlag = 1;
                        }
                        if (hsnSummary1.TotalCess != hsnSummary1Online.TotalCess)
                        {
                            hsnSummary1.TotalCessMismatchFlag = hsnSummary1Online.TotalCessMismatchFlag = 1;
                        }
                        if (hsnSummary1.TotalCGST != hsnSummary1Online.TotalCGST)
                        {
                            hsnSummary1.TotalCGSTMismatchFlag = hsnSummary1Online.TotalCGSTMismatchFlag = 1;
                        }
                        if (hsnSummary1.TotalIGST != hsnSummary1Online.TotalIGST)
                        {
                            hsnSummary1.TotalIGSTMismatchFlag = hsnSummary1Online.TotalIGSTMismatchFlag = 1;
                        }
                        // Blank on both sides in the blanked periods, so this flag can be set only
                        // in periods that keep the invoice value.
                        if (hsnSummary1.TotalInvoiceNoteVoucherValue != hsnSummary1Online.TotalInvoiceNoteVoucherValue)
                        {
                            hsnSummary1.TotalInvoiceNoteVoucherValueMismatchFlag = hsnSummary1Online.TotalInvoiceNoteVoucherValueMismatchFlag = 1;
                        }
                        if (hsnSummary1.TotalSGST != hsnSummary1Online.TotalSGST)
                        {
                            hsnSummary1.TotalSGSTMismatchFlag = hsnSummary1Online.TotalSGSTMismatchFlag = 1;
                        }
                        if (hsnSummary1.TotalTax != hsnSummary1Online.TotalTax)
                        {
                            hsnSummary1.TotalTaxMismatchFlag = hsnSummary1Online.TotalTaxMismatchFlag = 1;
                        }
                        if (hsnSummary1.TotalTaxableValue != hsnSummary1Online.TotalTaxableValue)
                        {
                            hsnSummary1.TotalTaxableValueMismatchFlag = hsnSummary1Online.TotalTaxableValueMismatchFlag = 1;
                        }
                    }
                    // Hidden only when both HSN counts read "0".
                    if (DataScheduleOnly)
                    {
                        if ((hsnSummary1?.NoOfRecords ?? "0") == "0")
                        {
                            if ((hsnSummary1Online?.NoOfRecords ?? "0") == "0")
                            {
                                // Removes only the single HSN pair.
                                Summary.Remove(hsnSummary1);
                                if (d != null)
                                {
                                    Summary.Remove(hsnSummary1Online);
                                }
                            }
                        }
                    }
                }
                // The documents-issued row takes IncludeRejectedDeletedRecord only, and is built
                // outside the HSN branch.
                var docSummary = EvviTo.Core.GSTR1ATools.GetDocIssuedSummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                var docSummaryOnline = new GSTRSummaryPanelModel();
                // With no removals and no "R" gate passing, the grid holds 27 pairs at this point
                // on the single-HSN branch and 28 on the split branch. That is 27 or 28 rows
                // without a downloaded record, and twice as many with one.
                docSummary.Flag = "0";
                // Appended after the HSN rows, whichever branch built them.
                Summary.Add(docSummary);
                // The documents comparison runs only with d.
                if (d != null)
                {
                    // Same filter as the saved call.
                    docSummaryOnline = EvviTo.Core.GSTR1ATools.GetDocIssuedSummary(d, IncludeRejectedDeletedRecord);
                    // Marked "1" before the Add.
                    docSummaryOnline.Flag = "1";
                    Summary.Add(docSummaryOnline);
                    // Each differing field flags both document rows.
                    if (docSummary.NoOfRecords != docSummaryOnline.NoOfRecords)
                    {
                        // Example: "20" against "19" sets NoOfRecordsMismatchFlag on both
                        // documents rows.
                        docSummary.NoOfRecordsMismatchFlag = docSummaryOnline.NoOfRecordsMismatchFlag = 1;
                    }
                    if (docSummary.NoOfSupplier != docSummaryOnline.NoOfSupplier)
                    {
                        docSummary.NoOfSupplierMismatchFlag = docSummaryOnline.NoOfSupplierMismatchFlag = 1;
                    }
                    if (docSummary.TotalCess != docSummaryOnline.TotalCess)
                    {
                        docSummary.TotalCessMismatchFlag = docSummaryOnline.TotalCessMismatchFlag = 1;
                    }
                    if (docSummary.TotalCGST != docSummaryOnline.TotalCGST)
                    {
                        docSummary.TotalCGSTMismatchFlag = docSummaryOnline.TotalCGSTMismatchFlag = 1;
                    }
                    if (docSummary.TotalIGST != docSummaryOnline.TotalIGST)
                    {
                        docSummary.TotalIGSTMismatchFlag = docSummaryOnline.TotalIGSTMismatchFlag = 1;
                    }
                    if (docSummary.TotalInvoiceNoteVoucherValue != docSummaryOnline.TotalInvoiceNoteVoucherValue)
                    {
                        docSummary.TotalInvoiceNoteVoucherValueMismatchFlag = docSummaryOnline.TotalInvoiceNoteVoucherValueMismatchFlag = 1;
                    }
                    if (docSummary.TotalSGST != docSummaryOnline.TotalSGST)
                    {
                        docSummary.TotalSGSTMismatchFlag = docSummaryOnline.TotalSGSTMismatchFlag = 1;
                    }
                    if (docSummary.TotalTax != docSummaryOnline.TotalTax)
                    {
                        docSummary.TotalTaxMismatchFlag = docSummaryOnline.TotalTaxMismatchFlag = 1;
                    }
                    if (docSummary.TotalTaxableValue != docSummaryOnline.TotalTaxableValue)
                    {
                        docSummary.TotalTaxableValueMismatchFlag = docSummaryOnline.TotalTaxableValueMismatchFlag = 1;
                    }
                }
                // Removed only when neither side has records.
                if (DataScheduleOnly)
                {
                    if ((docSummary?.NoOfRecords ?? "0") == "0")
                    {
                        if ((docSummaryOnline?.NoOfRecords ?? "0") == "0")
                        {
                            // Only the documents pair is removed here. The e-commerce pairs, if
                            // any, follow.
                            Summary.Remove(docSummary);
                            if (d != null)
                            {
                                Summary.Remove(docSummaryOnline);
                            }
                        }
                    }
                }

                // The e-commerce schedules are built only when IsCorporateVersion and
                // IsEcomScheduleVisible are both true. Otherwise none of the pairs below appears.
                if (IsCorporateVersion && IsEcomScheduleVisible)
                {
                    // The first e-commerce pair, built from GetSupEcoSec52DetailSummary.
                    var docSupSummary = EvviTo.Core.GSTR1ATools.GetSupEcoSec52DetailSummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                    // A placeholder, so the count check works without a download.
                    var docSupSummaryOnline = new GSTRSummaryPanelModel();
                    // The twelve e-commerce pairs follow the same build, compare and remove
                    // pattern as the schedules above, each with IncludeRejectedDeletedRecord.
                    docSupSummary.Flag = "0";
                    // The first e-commerce row follows the documents pair.
                    Summary.Add(docSupSummary);
                    // With d null, every e-commerce pair shows only its saved row.
                    if (d != null)
                    {
                        // Same filter as the saved call.
                        docSupSummaryOnline = EvviTo.Core.GSTR1ATools.GetSupEcoSec52DetailSummary(d, IncludeRejectedDeletedRecord);
                        // Marked "1" before the Add.
                        docSupSummaryOnline.Flag = "1";
                        Summary.Add(docSupSummaryOnline);
                        // Both rows of the pair get each flag.
                        if (docSupSummary.NoOfRecords != docSupSummaryOnline.NoOfRecords)
                        {
                            // Example: "1" against "0" flags the count on both rows. The pair
                            // survives DataScheduleOnly.
                            docSupSummary.NoOfRecordsMismatchFlag = docSupSummaryOnline.NoOfRecordsMismatchFlag = 1;
                        }
                        if (docSupSummary.NoOfSupplier != docSupSummaryOnline.NoOfSupplier)
                        {
                            docSupSummary.NoOfSupplierMismatchFlag = docSupSummaryOnline.NoOfSupplierMismatchFlag = 1;
                        }
                        if (docSupSummary.TotalCess != docSupSummaryOnline.TotalCess)
                        {
                            docSupSummary.TotalCessMismatchFlag = docSupSummaryOnline.TotalCessMismatchFlag = 1;
                        }
                        if (docSupSummary.TotalCGST != docSupSummaryOnline.TotalCGST)
                        {
                            docSupSummary.TotalCGSTMismatchFlag = docSupSummaryOnline.TotalCGSTMismatchFlag = 1;
                        }
                        if (docSupSummary.TotalIGST != docSupSummaryOnline.TotalIGST)
                        {
                            docSupSummary.TotalIGSTMismatchFlag = docSupSummaryOnline.TotalIGSTMismatchFlag = 1;
                        }
                        if (docSupSummary.TotalInvoiceNoteVoucherValue != docSupSummaryOnline.TotalInvoiceNoteVoucherValue)
                        {
                            docSupSummary.TotalInvoiceNoteVoucherValueMismatchFlag = docSupSummaryOnline.TotalInvoiceNoteVoucherValueMismatchFlag = 1;
                        }
                        if (docSupSummary.TotalSGST != docSupSummaryOnline.TotalSGST)
                        {
                            docSupSummary.TotalSGSTMismatchFlag = docSupSummaryOnline.TotalSGSTMismatchFlag = 1;
                        }
                        if (docSupSummary.TotalTax != docSupSummaryOnline.TotalTax)
                        {
                            docSupSummary.TotalTaxMismatchFlag = docSupSummaryOnline.TotalTaxMismatchFlag = 1;
                        }
                        if (docSupSummary.TotalTaxableValue != docSupSummaryOnline.TotalTaxableValue)
                        {
                            docSupSummary.TotalTaxableValueMismatchFlag = docSupSummaryOnline.TotalTaxableValueMismatchFlag = 1;
                        }
                    }
                    // Hidden only when both counts read "0".
                    if (DataScheduleOnly)
                    {
                        if ((docSupSummary?.NoOfRecords ?? "0") == "0")
                        {
                            if ((docSupSummaryOnline?.NoOfRecords ?? "0") == "0")
                            {
                                // Only this pair is removed. The next e-commerce pair is decided
                                // on its own counts.
                                Summary.Remove(docSupSummary);
                                if (d != null)
                                {
                                    Summary.Remove(docSupSummaryOnline);
                                }
                            }
                        }
                    }
                    // Built from GetSupEcoSec9Of5DetailSummary with the same filter on both sides.
                    var docSupSec9SubOf5Summary = EvviTo.Core.GSTR1ATools.GetSupEcoSec9Of5DetailSummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                    // With d null it stays out of Summary, and only its count is read.
                    var docSupSec9SubOf5SummaryOnline = new GSTRSummaryPanelModel();
                    // Marked "0" before being appended.
                    docSupSec9SubOf5Summary.Flag = "0";
                    Summary.Add(docSupSec9SubOf5Summary);
                    // This comparison needs the downloaded record.
                    if (d != null)
                    {
                        // Matches the saved call.
                        docSupSec9SubOf5SummaryOnline = EvviTo.Core.GSTR1ATools.GetSupEcoSec9Of5DetailSummary(d, IncludeRejectedDeletedRecord);
                        // Marked "1" after the tool returns.
                        docSupSec9SubOf5SummaryOnline.Flag = "1";
                        Summary.Add(docSupSec9SubOf5SummaryOnline);
                        // Differing fields flag both rows.
                        if (docSupSec9SubOf5Summary.NoOfRecords != docSupSec9SubOf5SummaryOnline.NoOfRecords)
                        {
                            // Example: "0" against "0" leaves the count unflagged, and with
                            // DataScheduleOnly set this pair is then removed below.
                            docSupSec9SubOf5Summary.NoOfRecordsMismatchFlag = docSupSec9SubOf5SummaryOnline.NoOfRecordsMismatchFlag = 1;
                        }
                        if (docSupSec9SubOf5Summary.NoOfSupplier != docSupSec9SubOf5SummaryOnline.NoOfSupplier)
                        {
                            docSupSec9SubOf5Summary.NoOfSupplierMismatchFlag = docSupSec9SubOf5SummaryOnline.NoOfSupplierMismatchFlag = 1;
                        }
                        if (docSupSec9SubOf5Summary.TotalCess != docSupSec9SubOf5SummaryOnline.TotalCess)
                        {
                            docSupSec9SubOf5Summary.TotalCessMismatchFlag = docSupSec9SubOf5SummaryOnline.TotalCessMismatchFlag = 1;
                        }
                        if (docSupSec9SubOf5Summary.TotalCGST != docSupSec9SubOf5SummaryOnline.TotalCGST)
                        {
                            docSupSec9SubOf5Summary.TotalCGSTMismatchFlag = docSupSec9SubOf5SummaryOnline.TotalCGSTMismatchFlag = 1;
                        }
                        if (docSupSec9SubOf5Summary.TotalIGST != docSupSec9SubOf5SummaryOnline.TotalIGST)
                        {
                            docSupSec9SubOf5Summary.TotalIGSTMismatchFlag = docSupSec9SubOf5SummaryOnline.TotalIGSTMismatchFlag = 1;
                        }
                        if (docSupSec9SubOf5Summary.TotalInvoiceNoteVoucherValue != docSupSec9SubOf5SummaryOnline.TotalInvoiceNoteVoucherValue)
                        {
                            docSupSec9SubOf5Summary.TotalInvoiceNoteVoucherValueMismatchFlag = docSupSec9SubOf5SummaryOnline.TotalInvoiceNoteVoucherValueMismatchFlag = 1;
                        }
                        if (docSupSec9SubOf5Summary.TotalSGST != docSupSec9SubOf5SummaryOnline.TotalSGST)
                        {
                            docSupSec9SubOf5Summary.TotalSGSTMismatchFlag = docSupSec9SubOf5SummaryOnline.TotalSGSTMismatchFlag = 1;
                        }
                        if (docSupSec9SubOf5Summary.TotalTax != docSupSec9SubOf5SummaryOnline.TotalTax)
                        {
                            docSupSec9SubOf5Summary.TotalTaxMismatchFlag = docSupSec9SubOf5SummaryOnline.TotalTaxMismatchFlag = 1;
                        }
                        if (docSupSec9SubOf5Summary.TotalTaxableValue != docSupSec9SubOf5SummaryOnline.TotalTaxableValue)
                        {
                            docSupSec9SubOf5Summary.TotalTaxableValueMismatchFlag = docSupSec9SubOf5SummaryOnline.TotalTaxableValueMismatchFlag = 1;
                        }
                    }
                    // Removed only when neither side has records.
                    if (DataScheduleOnly)
                    {
                        if ((docSupSec9SubOf5Summary?.NoOfRecords ?? "0") == "0")
                        {
                            if ((docSupSec9SubOf5SummaryOnline?.NoOfRecords ?? "0") == "0")
                            {
                                // Removes the saved row. The downloaded one follows under the d
                                // check.
                                Summary.Remove(docSupSec9SubOf5Summary);
                                if (d != null)
                                {
                                    Summary.Remove(docSupSec9SubOf5SummaryOnline);
                                }
                            }
                        }
                    }
                    // Built from GetSupEcoASec52DetailSummary, filtered by
                    // IncludeRejectedDeletedRecord.
                    var docASupSummary = EvviTo.Core.GSTR1ATools.GetSupEcoASec52DetailSummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                    // Replaced when d is present. Otherwise it is read only by the count check.
                    var docASupSummaryOnline = new GSTRSummaryPanelModel();
                    // Marked "0" before the Add.
                    docASupSummary.Flag = "0";
                    Summary.Add(docASupSummary);
                    // The comparison for this pair runs only with d.
                    if (d != null)
                    {
                        // Same filter as the saved side.
                        docASupSummaryOnline = EvviTo.Core.GSTR1ATools.GetSupEcoASec52DetailSummary(d, IncludeRejectedDeletedRecord);
                        // Marked "1" before the Add.
                        docASupSummaryOnline.Flag = "1";
                        Summary.Add(docASupSummaryOnline);
                        // Each differing field marks both rows.
                        if (docASupSummary.NoOfRecords != docASupSummaryOnline.NoOfRecords)
                        {
                            // Example: "2" saved against "5" downloaded flags the count on both
                            // rows.
                            docASupSummary.NoOfRecordsMismatchFlag = docASupSummaryOnline.NoOfRecordsMismatchFlag = 1;
                        }
                        if (docASupSummary.NoOfSupplier != docASupSummaryOnline.NoOfSupplier)
                        {
                            docASupSummary.NoOfSupplierMismatchFlag = docASupSummaryOnline.NoOfSupplierMismatchFlag = 1;
                        }
                        if (docASupSummary.TotalCess != docASupSummaryOnline.TotalCess)
                        {
                            docASupSummary.TotalCessMismatchFlag = docASupSummaryOnline.TotalCessMismatchFlag = 1;
                        }
                        if (docASupSummary.TotalCGST != docASupSummaryOnline.TotalCGST)
                        {
                            docASupSummary.TotalCGSTMismatchFlag = docASupSummaryOnline.TotalCGSTMismatchFlag = 1;
                        }
                        if (docASupSummary.TotalIGST != docASupSummaryOnline.TotalIGST)
                        {
                            docASupSummary.TotalIGSTMismatchFlag = docASupSummaryOnline.TotalIGSTMismatchFlag = 1;
                        }
                        if (docASupSummary.TotalInvoiceNoteVoucherValue != docASupSummaryOnline.TotalInvoiceNoteVoucherValue)
                        {
                            docASupSummary.TotalInvoiceNoteVoucherValueMismatchFlag = docASupSummaryOnline.TotalInvoiceNoteVoucherValueMismatchFlag = 1;
                        }
                        if (docASupSummary.TotalSGST != docASupSummaryOnline.TotalSGST)
                        {
                            docASupSummary.TotalSGSTMismatchFlag = docASupSummaryOnline.TotalSGSTMismatchFlag = 1;
                        }
                        if (docASupSummary.TotalTax != docASupSummaryOnline.TotalTax)
                        {
                            docASupSummary.TotalTaxMismatchFlag = docASupSummaryOnline.TotalTaxMismatchFlag = 1;
                        }
                        if (docASupSummary.TotalTaxableValue != docASupSummaryOnline.TotalTaxableValue)
                        {
                            docASupSummary.TotalTaxableValueMismatchFlag = docASupSummaryOnline.TotalTaxableValueMismatchFlag = 1;
                        }
                    }
                    // Hidden only when both counts are "0".
                    if (DataScheduleOnly)
                    {
                        if ((docASupSummary?.NoOfRecords ?? "0") == "0")
                        {
                            if ((docASupSummaryOnline?.NoOfRecords ?? "0") == "0")
                            {
                                // Only this pair leaves Summary here.
                                Summary.Remove(docASupSummary);
                                if (d != null)
                                {
                                    Summary.Remove(docASupSummaryOnline);
                                }
                            }
                        }
                    }
                    // Built from GetSupEcoASec9Of5DetailSummary.
                    var docASupSec9SubOf5Summary = EvviTo.Core.GSTR1ATools.GetSupEcoASec9Of5DetailSummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                    // Never added to Summary. It gives the count check something to read when d is
                    // null.
                    var docASupSec9SubOf5SummaryOnline = new GSTRSummaryPanelModel();
                    // Marked "0" before being appended.
                    docASupSec9SubOf5Summary.Flag = "0";
                    Summary.Add(docASupSec9SubOf5Summary);
                    // The comparison needs the downloaded record.
                    if (d != null)
                    {
                        // Same filter as the saved call.
                        docASupSec9SubOf5SummaryOnline = EvviTo.Core.GSTR1ATools.GetSupEcoASec9Of5DetailSummary(d, IncludeRejectedDeletedRecord);
                        // Marked "1" after the tool returns.
                        docASupSec9SubOf5SummaryOnline.Flag = "1";
                        Summary.Add(docASupSec9SubOf5SummaryOnline);
                        // Both rows get each mismatch flag.
                        if (docASupSec9SubOf5Summary.NoOfRecords != docASupSec9SubOf5SummaryOnline.NoOfRecords)
                        {
                            // Example: "4" against "4" leaves the count unflagged. The other eight
                            // checks still run.
                            docASupSec9SubOf5Summary.NoOfRecordsMismatchFlag = docASupSec9SubOf5SummaryOnline.NoOfRecordsMismatchFlag = 1;
                        }
                        if (docASupSec9SubOf5Summary.NoOfSupplier != docASupSec9SubOf5SummaryOnline.NoOfSupplier)
                        {
                            docASupSec9SubOf5Summary.NoOfSupplierMismatchFlag = docASupSec9SubOf5SummaryOnline.NoOfSupplierMismatchFlag = 1;
                        }
                        if (docASupSec9SubOf5Summary.TotalCess != docASupSec9SubOf5SummaryOnline.TotalCess)
                        {
                            docASupSec9SubOf5Summary.TotalCessMismatchFlag = docASupSec9SubOf5SummaryOnline.TotalCessMismatchFlag = 1;
                        }
                        if (docASupSec9SubOf5Summary.TotalCGST != docASupSec9SubOf5SummaryOnline.TotalCGST)
                        {
                            docASupSec9SubOf5Summary.TotalCGSTMismatchFlag = docASupSec9SubOf5SummaryOnline.TotalCGSTMismatchFlag = 1;
                        }
                        if (docASupSec9SubOf5Summary.TotalIGST != docASupSec9SubOf5SummaryOnline.TotalIGST)
                        {
                            docASupSec9SubOf5Summary.TotalIGSTMismatchFlag = docASupSec9SubOf5SummaryOnline.TotalIGSTMismatchFlag = 1;
                        }
                        if (docASupSec9SubOf5Summary.TotalInvoiceNoteVoucherValue != docASupSec9SubOf5SummaryOnline.TotalInvoiceNoteVoucherValue)
                        {
                            docASupSec9SubOf5Summary.TotalInvoiceNoteVoucherValueMismatchFlag = docASupSec9SubOf5SummaryOnline.TotalInvoiceNoteVoucherValueMismatchFlag = 1;
                        }
                        if (docASupSec9SubOf5Summary.TotalSGST != docASupSec9SubOf5SummaryOnline.TotalSGST)
                        {
                            docASupSec9SubOf5Summary.TotalSGSTMismatchFlag = docASupSec9SubOf5SummaryOnline.TotalSGSTMismatchFlag = 1;
                        }
                        if (docASupSec9SubOf5Summary.TotalTax != docASupSec9SubOf5SummaryOnline.TotalTax)
                        {
                            docASupSec9SubOf5Summary.TotalTaxMismatchFlag = docASupSec9SubOf5SummaryOnline.TotalTaxMismatchFlag = 1;
                        }
                        if (docASupSec9SubOf5Summary.TotalTaxableValue != docASupSec9SubOf5SummaryOnline.TotalTaxableValue)
                        {
                            docASupSec9SubOf5Summary.TotalTaxableValueMismatchFlag = docASupSec9SubOf5SummaryOnline.TotalTaxableValueMismatchFlag = 1;
                        }
                    }
                    // Removed only when both counts read "0".
                    if (DataScheduleOnly)
                    {
                        if ((docASupSec9SubOf5Summary?.NoOfRecords ?? "0") == "0")
                        {
                            if ((docASupSec9SubOf5SummaryOnline?.NoOfRecords ?? "0") == "0")
                            {
                                // Removes the saved row. The downloaded one follows under the d
                                // check.
                                Summary.Remove(docASupSec9SubOf5Summary);
                                if (d != null)
                                {
                                    Summary.Remove(docASupSec9SubOf5SummaryOnline);
                                }
                            }
                        }
                    }
                    // The ecom B2B pair, filtered by IncludeRejectedDeletedRecord.
                    var ecomB2bSummary = EvviTo.Core.GSTR1ATools.GetEcomB2bDetailSummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                    // Read only by the count check when d is null.
                    var ecomB2bSummaryOnline = new GSTRSummaryPanelModel();
                    // Marked "0" before being appended after the previous e-commerce pair.
                    ecomB2bSummary.Flag = "0";
                    Summary.Add(ecomB2bSummary);
                    // The ecom B2B comparison runs only with d.
                    if (d != null)
                    {
                        // Same filter as the saved side.
                        ecomB2bSummaryOnline = EvviTo.Core.GSTR1ATools.GetEcomB2bDetailSummary(d, IncludeRejectedDeletedRecord);
                        // Marked "1" before the Add.
                        ecomB2bSummaryOnline.Flag = "1";
                        Summary.Add(ecomB2bSummaryOnline);
                        // Differing fields flag both rows.
                        if (ecomB2bSummary.NoOfRecords != ecomB2bSummaryOnline.NoOfRecords)
                        {
                            // Example: "3" against "2" flags the count on both ecom B2B rows.
                            ecomB2bSummary.NoOfRecordsMismatchFlag = ecomB2bSummaryOnline.NoOfRecordsMismatchFlag = 1;
                        }
                        if (ecomB2bSummary.NoOfSupplier != ecomB2bSummaryOnline.NoOfSupplier)
                        {
                            ecomB2bSummary.NoOfSupplierMismatchFlag = ecomB2bSummaryOnline.NoOfSupplierMismatchFlag = 1;
                        }
                        if (ecomB2bSummary.TotalCess != ecomB2bSummaryOnline.TotalCess)
                        {
                            ecomB2bSummary.TotalCessMismatchFlag = ecomB2bSummaryOnline.TotalCessMismatchFlag = 1;
                        }
                        if (ecomB2bSummary.TotalCGST != ecomB2bSummaryOnline.TotalCGST)
                        {
                            ecomB2bSummary.TotalCGSTMismatchFlag = ecomB2bSummaryOnline.TotalCGSTMismatchFlag = 1;
                        }
                        if (ecomB2bSummary.TotalIGST != ecomB2bSummaryOnline.TotalIGST)
                        {
                            ecomB2bSummary.TotalIGSTMismatchFlag = ecomB2bSummaryOnline.TotalIGSTMismatchFlag = 1;
                        }
                        if (ecomB2bSummary.TotalInvoiceNoteVoucherValue != ecomB2bSummaryOnline.TotalInvoiceNoteVoucherValue)
                        {
                            ecomB2bSummary.TotalInvoiceNoteVoucherValueMismatchFlag = ecomB2bSummaryOnline.TotalInvoiceNoteVoucherValueMismatchFlag = 1;
                        }
                        if (ecomB2bSummary.TotalSGST != ecomB2bSummaryOnline.TotalSGST)
                        {
                            ecomB2bSummary.TotalSGSTMismatchFlag = ecomB2bSummaryOnline.TotalSGSTMismatchFlag = 1;
                        }
                        if (ecomB2bSummary.TotalTax != ecomB2bSummaryOnline.TotalTax)
                        {
                            ecomB2bSummary.TotalTaxMismatchFlag = ecomB2bSummaryOnline.TotalTaxMismatchFlag = 1;
                        }
                        if (ecomB2bSummary.TotalTaxableValue != ecomB2bSummaryOnline.TotalTaxableValue)
                        {
                            ecomB2bSummary.TotalTaxableValueMismatchFlag = ecomB2bSummaryOnline.TotalTaxableValueMismatchFlag = 1;
                        }
                    }
                    // Hidden only when neither side has records.
                    if (DataScheduleOnly)
                    {
                        if ((ecomB2bSummary?.NoOfRecords ?? "0") == "0")
                        {
                            if ((ecomB2bSummaryOnline?.NoOfRecords ?? "0") == "0")
                            {
                                // Only the ecom B2B pair is removed here.
                                Summary.Remove(ecomB2bSummary);
                                if (d != null)
                                {
                                    Summary.Remove(ecomB2bSummaryOnline);
                                }
                            }
                        }
                    }
                    // The ecom B2C pair, built from GetEcomB2cDetailSummary.
                    var ecomB2csSummary = EvviTo.Core.GSTR1ATools.GetEcomB2cDetailSummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                    // Replaced by the real downloaded row only when d is present.
                    var ecomB2csSummaryOnline = new GSTRSummaryPanelModel();
                    // Marked "0" before the Add.
                    ecomB2csSummary.Flag = "0";
                    Summary.Add(ecomB2csSummary);
                    // The ecom B2C comparison needs the downloaded record.
                    if (d != null)
                    {
                        // Same filter as the saved call.
                        ecomB2csSummaryOnline = EvviTo.Core.GSTR1ATools.GetEcomB2cDetailSummary(d, IncludeRejectedDeletedRecord);
                        // Marked "1" after the tool returns.
                        ecomB2csSummaryOnline.Flag = "1";
                        Summary.Add(ecomB2csSummaryOnline);
                        // Both rows receive each flag.
                        if (ecomB2csSummary.NoOfRecords != ecomB2csSummaryOnline.NoOfRecords)
                        {
                            // Example: "0" against "1" flags the count on both rows and keeps the
                            // pair under DataScheduleOnly.
                            ecomB2csSummary.NoOfRecordsMismatchFlag = ecomB2csSummaryOnline.NoOfRecordsMismatchFlag = 1;
                        }
                        if (ecomB2csSummary.NoOfSupplier != ecomB2csSummaryOnline.NoOfSupplier)
                        {
                            ecomB2csSummary.NoOfSupplierMismatchFlag = ecomB2csSummaryOnline.NoOfSupplierMismatchFlag = 1;
                        }
                        if (ecomB2csSummary.TotalCess != ecomB2csSummaryOnline.TotalCess)
                        {
                            ecomB2csSummary.TotalCessMismatchFlag = ecomB2csSummaryOnline.TotalCessMismatchFlag = 1;
                        }
                        if (ecomB2csSummary.TotalCGST != ecomB2csSummaryOnline.TotalCGST)
                        {
                            ecomB2csSummary.TotalCGSTMismatchFlag = ecomB2csSummaryOnline.TotalCGSTMismatchFlag = 1;
                        }
                        if (ecomB2csSummary.TotalIGST != ecomB2csSummaryOnline.TotalIGST)
                        {
                            ecomB2csSummary.TotalIGSTMismatchFlag = ecomB2csSummaryOnline.TotalIGSTMismatchFlag = 1;
                        }
                        if (ecomB2csSummary.TotalInvoiceNoteVoucherValue != ecomB2csSummaryOnline.TotalInvoiceNoteVoucherValue)
                        {
                            ecomB2csSummary.TotalInvoiceNoteVoucherValueMismatchFlag = ecomB2csSummaryOnline.TotalInvoiceNoteVoucherValueMismatchFlag = 1;
                        }
                        if (ecomB2csSummary.TotalSGST != ecomB2csSummaryOnline.TotalSGST)
                        {
                            ecomB2csSummary.TotalSGSTMismatchFlag = ecomB2csSummaryOnline.TotalSGSTMismatchFlag = 1;
                        }
                        if (ecomB2csSummary.TotalTax != ecomB2csSummaryOnline.TotalTax)
                        {
                            ecomB2csSummary.TotalTaxMismatchFlag = ecomB2csSummaryOnline.TotalTaxMismatchFlag = 1;
                        }
                        if (ecomB2csSummary.TotalTaxableValue != ecomB2csSummaryOnline.TotalTaxableValue)
                        {
                            ecomB2csSummary.TotalTaxableValueMismatchFlag = ecomB2csSummaryOnline.TotalTaxableValueMismatchFlag = 1;
                        }
                    }
                    // Removed only when both counts are "0".
                    if (DataScheduleOnly)
                    {
                        if ((ecomB2csSummary?.NoOfRecords ?? "0") == "0")
                        {
                            if ((ecomB2csSummaryOnline?.NoOfRecords ?? "0") == "0")
                            {
                                // Removes the saved ecom B2C row. The downloaded one goes under
                                // the d check.
                                Summary.Remove(ecomB2csSummary);
                                if (d != null)
                                {
                                    Summary.Remove(ecomB2csSummaryOnline);
                                }
                            }
                        }
                    }
                    // The third argument, false, is given to both calls. Changing it on one side
                    // only would compare figures built in different ways.
                    var ecomUrpToBSummary = EvviTo.Core.GSTR1ATools.GetEcomUrpToBDetailSummary(gstr1SavedData, IncludeRejectedDeletedRecord, false);
                    // Stays out of Summary when d is null, and only its count is read.
                    var ecomUrpToBSummaryOnline = new GSTRSummaryPanelModel();
                    // Marked "0" before being appended.
                    ecomUrpToBSummary.Flag = "0";
                    Summary.Add(ecomUrpToBSummary);
                    // This comparison runs only with d.
                    if (d != null)
                    {
                        // The same false third argument as the saved call.
                        ecomUrpToBSummaryOnline = EvviTo.Core.GSTR1ATools.GetEcomUrpToBDetailSummary(d, IncludeRejectedDeletedRecord, false);
                        // Marked "1" before the Add.
                        ecomUrpToBSummaryOnline.Flag = "1";
                        Summary.Add(ecomUrpToBSummaryOnline);
                        // Each differing field marks both rows.
                        if (ecomUrpToBSummary.NoOfRecords != ecomUrpToBSummaryOnline.NoOfRecords)
                        {
                            // Example: "5" against "6" flags the count on both rows of this pair.
                            ecomUrpToBSummary.NoOfRecordsMismatchFlag = ecomUrpToBSummaryOnline.NoOfRecordsMismatchFlag = 1;
                        }
                        if (ecomUrpToBSummary.NoOfSupplier != ecomUrpToBSummaryOnline.NoOfSupplier)
                        {
                            ecomUrpToBSummary.NoOfSupplierMismatchFlag = ecomUrpToBSummaryOnline.NoOfSupplierMismatchFlag = 1;
                        }
                        if (ecomUrpToBSummary.TotalCess != ecomUrpToBSummaryOnline.TotalCess)
                        {
                            ecomUrpToBSummary.TotalCessMismatchFlag = ecomUrpToBSummaryOnline.TotalCessMismatchFlag = 1;
                        }
                        if (ecomUrpToBSummary.TotalCGST != ecomUrpToBSummaryOnline.TotalCGST)
                        {
                            ecomUrpToBSummary.TotalCGSTMismatchFlag = ecomUrpToBSummaryOnline.TotalCGSTMismatchFlag = 1;
                        }
                        if (ecomUrpToBSummary.TotalIGST != ecomUrpToBSummaryOnline.TotalIGST)
                        {
                            ecomUrpToBSummary.TotalIGSTMismatchFlag = ecomUrpToBSummaryOnline.TotalIGSTMismatchFlag = 1;
                        }
                        if (ecomUrpToBSummary.TotalInvoiceNoteVoucherValue != ecomUrpToBSummaryOnline.TotalInvoiceNoteVoucherValue)
                        {
                            ecomUrpToBSummary.TotalInvoiceNoteVoucherValueMismatchFlag = ecomUrpToBSummaryOnline.TotalInvoiceNoteVoucherValueMismatchFlag = 1;
                        }
                        if (ecomUrpToBSummary.TotalSGST != ecomUrpToBSummaryOnline.TotalSGST)
                        {
                            ecomUrpToBSummary.TotalSGSTMismatchFlag = ecomUrpToBSummaryOnline.TotalSGSTMismatchFlag = 1;
                        }
                        if (ecomUrpToBSummary.TotalTax != ecomUrpToBSummaryOnline.TotalTax)
                        {
                            ecomUrpToBSummary.TotalTaxMismatchFlag = ecomUrpToBSummaryOnline.TotalTaxMismatchFlag = 1;
                        }
                        if (ecomUrpToBSummary.TotalTaxableValue != ecomUrpToBSummaryOnline.TotalTaxableValue)
                        {
                            ecomUrpToBSummary.TotalTaxableValueMismatchFlag = ecomUrpToBSummaryOnline.TotalTaxableValueMismatchFlag = 1;
                        }
                    }
                    // Hidden only when both counts read "0".
                    if (DataScheduleOnly)
                    {
                        if ((ecomUrpToBSummary?.NoOfRecords ?? "0") == "0")
                        {
                            if ((ecomUrpToBSummaryOnline?.NoOfRecords ?? "0") == "0")
                            {
                                // Only this pair is removed here.
                                Summary.Remove(ecomUrpToBSummary);
                                if (d != null)
                                {
                                    Summary.Remove(ecomUrpToBSummaryOnline);
                                }
                            }
                        }
                    }
                    // Built from GetEcomUrpToCDetailSummary, which takes no third argument.
                    var ecomUrpToCSummary = EvviTo.Core.GSTR1ATools.GetEcomUrpToCDetailSummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                    // Read only by the count check when there is no downloaded record.
                    var ecomUrpToCSummaryOnline = new GSTRSummaryPanelModel();
                    // Marked "0" before the Add.
                    ecomUrpToCSummary.Flag = "0";                    
                    Summary.Add(ecomUrpToCSummary);
                    // The comparison for this pair needs d.
                    if (d != null)
                    {
                        // Same filter as the saved side.
                        ecomUrpToCSummaryOnline = EvviTo.Core.GSTR1ATools.GetEcomUrpToCDetailSummary(d, IncludeRejectedDeletedRecord);
                        // Marked "1" after the tool returns.
                        ecomUrpToCSummaryOnline.Flag = "1";
                        Summary.Add(ecomUrpToCSummaryOnline);
                        // Both rows get each mismatch flag.
                        if (ecomUrpToCSummary.NoOfRecords != ecomUrpToCSummaryOnline.NoOfRecords)
                        {
                            // Example: "1" against "1" leaves the count unflagged, while a
                            // differing cess value is still flagged below.
                            ecomUrpToCSummary.NoOfRecordsMismatchFlag = ecomUrpToCSummaryOnline.NoOfRecordsMismatchFlag = 1;
                        }
                        if (ecomUrpToCSummary.NoOfSupplier != ecomUrpToCSummaryOnline.NoOfSupplier)
                        {
                            ecomUrpToCSummary.NoOfSupplierMismatchFlag = ecomUrpToCSummaryOnline.NoOfSupplierMismatchFlag = 1;
                        }
                        if (ecomUrpToCSummary.TotalCess != ecomUrpToCSummaryOnline.TotalCess)
                        {
                            ecomUrpToCSummary.TotalCessMismatchFlag = ecomUrpToCSummaryOnline.TotalCessMismatchFlag = 1;
                        }
                        if (ecomUrpToCSummary.TotalCGST != ecomUrpToCSummaryOnline.TotalCGST)
                        {
                            ecomUrpToCSummary.TotalCGSTMismatchFlag = ecomUrpToCSummaryOnline.TotalCGSTMismatchFlag = 1;
                        }
                        if (ecomUrpToCSummary.TotalIGST != ecomUrpToCSummaryOnline.TotalIGST)
                        {
                            ecomUrpToCSummary.TotalIGSTMismatchFlag = ecomUrpToCSummaryOnline.TotalIGSTMismatchFlag = 1;
                        }
                        if (ecomUrpToCSummary.TotalInvoiceNoteVoucherValue != ecomUrpToCSummaryOnline.TotalInvoiceNoteVoucherValue)
                        {
                            ecomUrpToCSummary.TotalInvoiceNoteVoucherValueMismatchFlag = ecomUrpToCSummaryOnline.TotalInvoiceNoteVoucherValueMismatchFlag = 1;
                        }
                        if (ecomUrpToCSummary.TotalSGST != ecomUrpToCSummaryOnline.TotalSGST)
                        {
                            ecomUrpToCSummary.TotalSGSTMismatchFlag = ecomUrpToCSummaryOnline.TotalSGSTMismatchFlag = 1;
                        }
                        if (ecomUrpToCSummary.TotalTax != ecomUrpToCSummaryOnline.TotalTax)
                        {
                            ecomUrpToCSummary.TotalTaxMismatchFlag = ecomUrpToCSummaryOnline.TotalTaxMismatchFlag = 1;
                        }
                        if (ecomUrpToCSummary.TotalTaxableValue != ecomUrpToCSummaryOnline.TotalTaxableValue)
                        {
                            ecomUrpToCSummary.TotalTaxableValueMismatchFlag = ecomUrpToCSummaryOnline.TotalTaxableValueMismatchFlag = 1;
                        }
                    }
                    // Removed only when neither side has records.
                    if (DataScheduleOnly)
                    {
                        if ((ecomUrpToCSummary?.NoOfRecords ?? "0") == "0")
                        {
                            if ((ecomUrpToCSummaryOnline?.NoOfRecords ?? "0") == "0")
                            {
                                // Removes the saved row. The downloaded one follows under the d
                                // check.
                                Summary.Remove(ecomUrpToCSummary);
                                if (d != null)
                                {
                                    Summary.Remove(ecomUrpToCSummaryOnline);
                                }
                            }
                        }
                    }
                    // Built from GetEcomB2baDetailSummary.
                    var ecomB2baSummary = EvviTo.Core.GSTR1ATools.GetEcomB2baDetailSummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                    // Replaced only when d is present.
                    var ecomB2baSummaryOnline = new GSTRSummaryPanelModel();
                    // Marked "0" before being appended.
                    ecomB2baSummary.Flag = "0";
                    Summary.Add(ecomB2baSummary);
                    // The ecom B2BA comparison runs only with d.
                    if (d != null)
                    {
                        // Same filter as the saved call.
                        ecomB2baSummaryOnline = EvviTo.Core.GSTR1ATools.GetEcomB2baDetailSummary(d, IncludeRejectedDeletedRecord);
                        // Marked "1" before the Add.
                        ecomB2baSummaryOnline.Flag = "1";
                        Summary.Add(ecomB2baSummaryOnline);
                        // Differing fields flag both rows.
                        if (ecomB2baSummary.NoOfRecords != ecomB2baSummaryOnline.NoOfRecords)
                        {
                            // Example: "2" against "0" flags the count on both rows, and the saved
                            // count keeps the pair visible.
                            ecomB2baSummary.NoOfRecordsMismatchFlag = ecomB2baSummaryOnline.NoOfRecordsMismatchFlag = 1;
                        }
                        if (ecomB2baSummary.NoOfSupplier != ecomB2baSummaryOnline.NoOfSupplier)
                        {
                            ecomB2baSummary.NoOfSupplierMismatchFlag = ecomB2baSummaryOnline.NoOfSupplierMismatchFlag = 1;
                        }
                        if (ecomB2baSummary.TotalCess != ecomB2baSummaryOnline.TotalCess)
                        {
                            ecomB2baSummary.TotalCessMismatchFlag = ecomB2baSummaryOnline.TotalCessMismatchFlag = 1;
                        }
                        if (ecomB2baSummary.TotalCGST != ecomB2baSummaryOnline.TotalCGST)
                        {
                            ecomB2baSummary.TotalCGSTMismatchFlag = ecomB2baSummaryOnline.TotalCGSTMismatchFlag = 1;
                        }
                        if (ecomB2baSummary.TotalIGST != ecomB2baSummaryOnline.TotalIGST)
                        {
                            ecomB2baSummary.TotalIGSTMismatchFlag = ecomB2baSummaryOnline.TotalIGSTMismatchFlag = 1;
                        }
                        if (ecomB2baSummary.TotalInvoiceNoteVoucherValue != ecomB2baSummaryOnline.TotalInvoiceNoteVoucherValue)
                        {
                            ecomB2baSummary.TotalInvoiceNoteVoucherValueMismatchFlag = ecomB2baSummaryOnline.TotalInvoiceNoteVoucherValueMismatchFlag = 1;
                        }
                        if (ecomB2baSummary.TotalSGST != ecomB2baSummaryOnline.TotalSGST)
                        {
                            ecomB2baSummary.TotalSGSTMismatchFlag = ecomB2baSummaryOnline.TotalSGSTMismatchFlag = 1;
                        }
                        if (ecomB2baSummary.TotalTax != ecomB2baSummaryOnline.TotalTax)
                        {
                            ecomB2baSummary.TotalTaxMismatchFlag = ecomB2baSummaryOnline.TotalTaxMismatchFlag = 1;
                        }
                        if (ecomB2baSummary.TotalTaxableValue != ecomB2baSummaryOnline.TotalTaxableValue)
                        {
                            ecomB2baSummary.TotalTaxableValueMismatchFlag = ecomB2baSummaryOnline.TotalTaxableValueMismatchFlag = 1;
                        }
                    }
                    // Hidden only when both counts are "0".
                    if (DataScheduleOnly)
                    {
                        if ((ecomB2baSummary?.NoOfRecords ?? "0") == "0")
                        {
                            if ((ecomB2baSummaryOnline?.NoOfRecords ?? "0") == "0")
                            {
                                // Only this pair is removed here.
                                Summary.Remove(ecomB2baSummary);
                                if (d != null)
                                {
                                    Summary.Remove(ecomB2baSummaryOnline);
                                }
                            }
                        }
                    }
                    // Built from GetEcomB2caDetailSummary.
                    var ecomB2caSummary = EvviTo.Core.GSTR1ATools.GetEcomB2caDetailSummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                    // Never added to Summary. It stands in for the downloaded row in the count
                    // check.
                    var ecomB2caSummaryOnline = new GSTRSummaryPanelModel();
                    // Marked "0" before the Add.
                    ecomB2caSummary.Flag = "0";
                    Summary.Add(ecomB2caSummary);
                    // This comparison needs the downloaded record.
                    if (d != null)
                    {
                        // Same filter as the saved side.
                        ecomB2caSummaryOnline = EvviTo.Core.GSTR1ATools.GetEcomB2caDetailSummary(d, IncludeRejectedDeletedRecord);
                        // Marked "1" after the tool returns.
                        ecomB2caSummaryOnline.Flag = "1";
                        Summary.Add(ecomB2caSummaryOnline);
                        // Each differing field marks both rows.
                        if (ecomB2caSummary.NoOfRecords != ecomB2caSummaryOnline.NoOfRecords)
                        {
                            // Example: "7" against "8" flags the count on both rows.
                            ecomB2caSummary.NoOfRecordsMismatchFlag = ecomB2caSummaryOnline.NoOfRecordsMismatchFlag = 1;
                        }
                        if (ecomB2caSummary.NoOfSupplier != ecomB2caSummaryOnline.NoOfSupplier)
                        {
                            ecomB2caSummary.NoOfSupplierMismatchFlag = ecomB2caSummaryOnline.NoOfSupplierMismatchFlag = 1;
                        }
                        if (ecomB2caSummary.TotalCess != ecomB2caSummaryOnline.TotalCess)
                        {
                            ecomB2caSummary.TotalCessMismatchFlag = ecomB2caSummaryOnline.TotalCessMismatchFlag = 1;
                        }
                        if (ecomB2caSummary.TotalCGST != ecomB2caSummaryOnline.TotalCGST)
                        {
                            ecomB2caSummary.TotalCGSTMismatchFlag = ecomB2caSummaryOnline.TotalCGSTMismatchFlag = 1;
                        }
                        if (ecomB2caSummary.TotalIGST != ecomB2caSummaryOnline.TotalIGST)
                        {
                            ecomB2caSummary.TotalIGSTMismatchFlag = ecomB2caSummaryOnline.TotalIGSTMismatchFlag = 1;
                        }
                        if (ecomB2caSummary.TotalInvoiceNoteVoucherValue != ecomB2caSummaryOnline.TotalInvoiceNoteVoucherValue)
                        {
                            ecomB2caSummary.TotalInvoiceNoteVoucherValueMismatchFlag = ecomB2caSummaryOnline.TotalInvoiceNoteVoucherValueMismatchFlag = 1;
                        }
                        if (ecomB2caSummary.TotalSGST != ecomB2caSummaryOnline.TotalSGST)
                        {
                            ecomB2caSummary.TotalSGSTMismatchFlag = ecomB2caSummaryOnline.TotalSGSTMismatchFlag = 1;
                        }
                        if (ecomB2caSummary.TotalTax != ecomB2caSummaryOnline.TotalTax)
                        {
                            ecomB2caSummary.TotalTaxMismatchFlag = ecomB2caSummaryOnline.TotalTaxMismatchFlag = 1;
                        }
                        if (ecomB2caSummary.TotalTaxableValue != ecomB2caSummaryOnline.TotalTaxableValue)
                        {
                            ecomB2caSummary.TotalTaxableValueMismatchFlag = ecomB2caSummaryOnline.TotalTaxableValueMismatchFlag = 1;
                        }
                    }
                    // Removed only when both counts read "0".
                    if (DataScheduleOnly)
                    {
                        if ((ecomB2caSummary?.NoOfRecords ?? "0") == "0")
                        {
                            if ((ecomB2caSummaryOnline?.NoOfRecords ?? "0") == "0")
                            {
                                // Removes the saved row. The downloaded one follows under the d
                                // check.
                                Summary.Remove(ecomB2caSummary);
                                if (d != null)
                                {
                                    Summary.Remove(ecomB2caSummaryOnline);
                                }
                            }
                        }
                    }
                    // false is passed on both sides here too, so the saved and the downloaded rows
                    // are built alike.
                    var ecomUrpToBASummary = EvviTo.Core.GSTR1ATools.GetEcomUrpToBaDetailSummary(gstr1SavedData, IncludeRejectedDeletedRecord, false);
                    // Read only by the count check when d is null.
                    var ecomUrpToBASummaryOnline = new GSTRSummaryPanelModel();
                    // Marked "0" before being appended.
                    ecomUrpToBASummary.Flag = "0";
                    Summary.Add(ecomUrpToBASummary);
                    // This comparison runs only with d.
                    if (d != null)
                    {
                        // Matches the saved call, including the false third argument.
                        ecomUrpToBASummaryOnline = EvviTo.Core.GSTR1ATools.GetEcomUrpToBaDetailSummary(d, IncludeRejectedDeletedRecord, false);
                        // Marked "1" before the Add.
                        ecomUrpToBASummaryOnline.Flag = "1";
                        Summary.Add(ecomUrpToBASummaryOnline);
                        // Both rows receive each flag.
                        if (ecomUrpToBASummary.NoOfRecords != ecomUrpToBASummaryOnline.NoOfRecords)
                        {
                            // Example: "0" saved against "3" downloaded flags the count on both
                            // rows and keeps the pair visible.
                            ecomUrpToBASummary.NoOfRecordsMismatchFlag = ecomUrpToBASummaryOnline.NoOfRecordsMismatchFlag = 1;
                        }
                        if (ecomUrpToBASummary.NoOfSupplier != ecomUrpToBASummaryOnline.NoOfSupplier)
                        {
                            ecomUrpToBASummary.NoOfSupplierMismatchFlag = ecomUrpToBASummaryOnline.NoOfSupplierMismatchFlag = 1;
                        }
                        if (ecomUrpToBASummary.TotalCess != ecomUrpToBASummaryOnline.TotalCess)
                        {
                            ecomUrpToBASummary.TotalCessMismatchFlag = ecomUrpToBASummaryOnline.TotalCessMismatchFlag = 1;
                        }
                        if (ecomUrpToBASummary.TotalCGST != ecomUrpToBASummaryOnline.TotalCGST)
                        {
                            ecomUrpToBASummary.TotalCGSTMismatchFlag = ecomUrpToBASummaryOnline.TotalCGSTMismatchFlag = 1;
                        }
                        if (ecomUrpToBASummary.TotalIGST != ecomUrpToBASummaryOnline.TotalIGST)
                        {
                            ecomUrpToBASummary.TotalIGSTMismatchFlag = ecomUrpToBASummaryOnline.TotalIGSTMismatchFlag = 1;
                        }
                        if (ecomUrpToBASummary.TotalInvoiceNoteVoucherValue != ecomUrpToBASummaryOnline.TotalInvoiceNoteVoucherValue)
                        {
                            ecomUrpToBASummary.TotalInvoiceNoteVoucherValueMismatchFlag = ecomUrpToBASummaryOnline.TotalInvoiceNoteVoucherValueMismatchFlag = 1;
                        }
                        if (ecomUrpToBASummary.TotalSGST != ecomUrpToBASummaryOnline.TotalSGST)
                        {
                            ecomUrpToBASummary.TotalSGSTMismatchFlag = ecomUrpToBASummaryOnline.TotalSGSTMismatchFlag = 1;
                        }
                        if (ecomUrpToBASummary.TotalTax != ecomUrpToBASummaryOnline.TotalTax)
                        {
                            ecomUrpToBASummary.TotalTaxMismatchFlag = ecomUrpToBASummaryOnline.TotalTaxMismatchFlag = 1;
                        }
                        if (ecomUrpToBASummary.TotalTaxableValue != ecomUrpToBASummaryOnline.TotalTaxableValue)
                        {
                            ecomUrpToBASummary.TotalTaxableValueMismatchFlag = ecomUrpToBASummaryOnline.TotalTaxableValueMismatchFlag = 1;
                        }
                    }
                    // Hidden only when neither side has records.
                    if (DataScheduleOnly)
                    {
                        if ((ecomUrpToBASummary?.NoOfRecords ?? "0") == "0")
                        {
                            if ((ecomUrpToBASummaryOnline?.NoOfRecords ?? "0") == "0")
                            {
                                // Only this pair is removed here.
                                Summary.Remove(ecomUrpToBASummary);
                                if (d != null)
                                {
                                    Summary.Remove(ecomUrpToBASummaryOnline);
                                }
                            }
                        }
                    }
                    // Built from GetEcomUrpToCaDetailSummary, the last e-commerce pair.
                    var ecomUrpToCASummary = EvviTo.Core.GSTR1ATools.GetEcomUrpToCaDetailSummary(gstr1SavedData, IncludeRejectedDeletedRecord);
                    // Replaced by the real downloaded row only when d is present.
                    var ecomUrpToCASummaryOnline = new GSTRSummaryPanelModel();
                    // Marked "0" before the last e-commerce row is appended.
                    ecomUrpToCASummary.Flag = "0";
                    Summary.Add(ecomUrpToCASummary);
                    // The final comparison of the build, made only with d.
                    if (d != null)
                    {
                        // Same filter as the saved call.
                        ecomUrpToCASummaryOnline = EvviTo.Core.GSTR1ATools.GetEcomUrpToCaDetailSummary(d, IncludeRejectedDeletedRecord);
                        // Marked "1" before the Add.
                        ecomUrpToCASummaryOnline.Flag = "1";
                        Summary.Add(ecomUrpToCASummaryOnline);
                        // Differing fields flag both rows.
                        if (ecomUrpToCASummary.NoOfRecords != ecomUrpToCASummaryOnline.NoOfRecords)
                        {
                            // Example: "1" against "2" flags the count on both rows of the last
                            // pair.
                            ecomUrpToCASummary.NoOfRecordsMismatchFlag = ecomUrpToCASummaryOnline.NoOfRecordsMismatchFlag = 1;
                        }
                        if (ecomUrpToCASummary.NoOfSupplier != ecomUrpToCASummaryOnline.NoOfSupplier)
                        {
                            ecomUrpToCASummary.NoOfSupplierMismatchFlag = ecomUrpToCASummaryOnline.NoOfSupplierMismatchFlag = 1;
                        }
                        if (ecomUrpToCASummary.TotalCess != ecomUrpToCASummaryOnline.TotalCess)
                        {
                            ecomUrpToCASummary.TotalCessMismatchFlag = ecomUrpToCASummaryOnline.TotalCessMismatchFlag = 1;
                        }
                        if (ecomUrpToCASummary.TotalCGST != ecomUrpToCASummaryOnline.TotalCGST)
                        {
                            ecomUrpToCASummary.TotalCGSTMismatchFlag = ecomUrpToCASummaryOnline.TotalCGSTMismatchFlag = 1;
                        }
                        if (ecomUrpToCASummary.TotalIGST != ecomUrpToCASummaryOnline.TotalIGST)
                        {
                            ecomUrpToCASummary.TotalIGSTMismatchFlag = ecomUrpToCASummaryOnline.TotalIGSTMismatchFlag = 1;
                        }
                        if (ecomUrpToCASummary.TotalInvoiceNoteVoucherValue != ecomUrpToCASummaryOnline.TotalInvoiceNoteVoucherValue)
                        {
                            ecomUrpToCASummary.TotalInvoiceNoteVoucherValueMismatchFlag = ecomUrpToCASummaryOnline.TotalInvoiceNoteVoucherValueMismatchFlag = 1;
                        }
                        if (ecomUrpToCASummary.TotalSGST != ecomUrpToCASummaryOnline.TotalSGST)
                        {
                            ecomUrpToCASummary.TotalSGSTMismatchFlag = ecomUrpToCASummaryOnline.TotalSGSTMismatchFlag = 1;
                        }
                        if (ecomUrpToCASummary.TotalTax != ecomUrpToCASummaryOnline.TotalTax)
                        {
                            ecomUrpToCASummary.TotalTaxMismatchFlag = ecomUrpToCASummaryOnline.TotalTaxMismatchFlag = 1;
                        }
                        if (ecomUrpToCASummary.TotalTaxableValue != ecomUrpToCASummaryOnline.TotalTaxableValue)
                        {
                            ecomUrpToCASummary.TotalTaxableValueMismatchFlag = ecomUrpToCASummaryOnline.TotalTaxableValueMismatchFlag = 1;
                        }
                    }
                    // Removed only when both counts are "0".
                    if (DataScheduleOnly)
                    {
                        if ((ecomUrpToCASummary?.NoOfRecords ?? "0") == "0")
                        {
                            if ((ecomUrpToCASummaryOnline?.NoOfRecords ?? "0") == "0")
                            {
                                // The last removal of the method. After it, control leaves the try
                                // normally and the build is complete.
                                Summary.Remove(ecomUrpToCASummary);
                                if (d != null)
                                {
                                    // Guarded by d, because the downloaded row was added only when
                                    // d existed.
                                    Summary.Remove(ecomUrpToCASummaryOnline);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including an FY that does not parse, lands here. Summary keeps the
                // rows added before the failure, and DownloadDataPresent may already be true.
                Logger.DBError(ex, ProgressPanel);
            }
        }

    }
}
