/*
 * Reconciles credit/debit note records from saved data against downloaded data and sorts them into
 * four observable collections: not in download data, match, not in saved data and mismatch. It
 * then writes the distinct count of each collection into a tab header. Downloaded rows are split
 * by ReconcilationFlag: 1 goes to match, 3 to not in saved data, and 2 to a per-field comparison.
 * Saved rows with no downloaded counterpart (ignoring flag-3 rows) become not in download data.
 * Every record placed in a collection gets CGSTINTradeName from the GSTIN master list for the
 * current TaxPayerID. Progress text is updated before each phase.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using static EvviTo.Core.Gstr1;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>
        /// Rebuilds CDNNotInDownloadData, CDNMatchData, CDNNotInSavedData and CDNMismatchData from
        /// DataSourceSavedDataCDN and DataSourceDownloadCDN, then refreshes the four tab headers.
        /// If a source is null, the collections that depend on it are not reassigned and keep
        /// whatever they held before. The headers are still recomputed from them.
        /// </summary>
        private async Task ProcessCDNDataAndCount()
        {
            if (DataSourceSavedDataCDN != null)
            {

                // The await after this assignment yields for 20 ms so the new progress text can be
                // shown before the synchronous work that follows; the same pattern repeats before
                // every phase.
                ProgressPanel.progressText = "Getting CDN Records Not in Download Data...";
                await Task.Delay(20);
                // Flag-3 rows are left out of the comparison set. A saved row whose only
                // downloaded twin has flag 3 is therefore reported as not in download data. A null
                // download source becomes an empty list, so every saved row lands in
                // CDNNotInDownloadData.
                List<CreditDebitRegistredDealer> CDNDownloadDataToCheck = (DataSourceDownloadCDN ?? Enumerable.Empty<CreditDebitRegistredDealer>()).Where(rd => !(rd.ReconcilationFlag == 3)).ToList();
                if (CDNDownloadDataToCheck != null)
                {
                    // A saved row counts as present in the download when all seven key fields
                    // agree. CGSTIN is compared after trimming and upper-casing; the other six
                    // fields must be exactly equal. For example, " 27abc" and "27ABC" match, but
                    // NoteNum "N1" and "n1" do not. This scans the download list once for each
                    // saved row.
                    CDNNotInDownloadData = new ObservableCollection<CreditDebitRegistredDealer>(DataSourceSavedDataCDN.Where(rd => !(CDNDownloadDataToCheck.Any(w => rd.CGSTIN.Trim().ToUpper() == w.CGSTIN.Trim().ToUpper() && rd.NoteNum == w.NoteNum && rd.NoteDate == w.NoteDate && rd.InvoiceNum == w.InvoiceNum && rd.InvoiceDate == w.InvoiceDate && rd.NoteType == w.NoteType && rd.ViewMode == w.ViewMode))).ToList());
                    if (CDNNotInDownloadData != null)
                    {
                        foreach (var item in CDNNotInDownloadData)
                        {

                            // Looks up the counterparty GSTIN case- and whitespace-insensitively,
                            // restricted to rows of the current TaxPayerID, and takes the first
                            // hit. When no master row exists, CGSTINTradeName is left unchanged.
                            var TaxPayer = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == this.TaxPayerID && x.GSTIN.Trim().ToUpper() == item.CGSTIN.Trim().ToUpper());
                            if (TaxPayer != null)
                            {
                                // TraderName is preferred. When it is null or empty, LegalName is
                                // used instead, and a null LegalName yields "".
                                if (!string.IsNullOrEmpty(TaxPayer.TraderName)) { item.CGSTINTradeName = TaxPayer.TraderName ?? ""; } else { item.CGSTINTradeName = TaxPayer.LegalName ?? ""; }
                            }
                        }
                    }
                }
            }

            if (DataSourceDownloadCDN != null)
            {
                ProgressPanel.progressText = "Getting CDN Match Records...";
                await Task.Delay(20);

                // Flag 1 marks rows already reconciled as matching; they are copied into the
                // collection as they are, apart from the trade name.
                CDNMatchData = new ObservableCollection<CreditDebitRegistredDealer>(DataSourceDownloadCDN.Where(x => x.ReconcilationFlag == 1));

                if (CDNMatchData != null)
                {
                    foreach (var item in CDNMatchData)
                    {
                        var TaxPayer = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == this.TaxPayerID && x.GSTIN.Trim().ToUpper() == item.CGSTIN.Trim().ToUpper());
                        if (TaxPayer != null)
                        {
                            if (!string.IsNullOrEmpty(TaxPayer.TraderName)) { item.CGSTINTradeName = TaxPayer.TraderName ?? ""; } else { item.CGSTINTradeName = TaxPayer.LegalName ?? ""; }
                        }
                    }
                }
                ProgressPanel.progressText = "Getting CDN Not in Saved Data Records...";
                await Task.Delay(20);

                // Flag 3 rows exist only in the download and feed the "Not in Saved Data" tab.
                CDNNotInSavedData = new ObservableCollection<CreditDebitRegistredDealer>(DataSourceDownloadCDN.Where(x => x.ReconcilationFlag == 3));
                if (CDNNotInSavedData != null)
                {
                    foreach (var item in CDNNotInSavedData)
                    {
                        var TaxPayer = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == this.TaxPayerID && x.GSTIN.Trim().ToUpper() == item.CGSTIN.Trim().ToUpper());
                        if (TaxPayer != null)
                        {
                            if (!string.IsNullOrEmpty(TaxPayer.TraderName)) { item.CGSTINTradeName = TaxPayer.TraderName ?? ""; } else { item.CGSTINTradeName = TaxPayer.LegalName ?? ""; }
                        }
                    }
                }



                ProgressPanel.progressText = "Getting CDN Mismatch Records...";
                await Task.Delay(20);
                // Starts empty on every run; it is filled only by the flag-2 comparison below,
                // which appends downloaded rows and their saved counterparts.
                CDNMismatchData = new ObservableCollection<CreditDebitRegistredDealer>();

                if (CDNMismatchData != null)
                {
                    foreach (var item in CDNMismatchData)
                    {
                        var TaxPayer = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == this.TaxPayerID && x.GSTIN.Trim().ToUpper() == item.CGSTIN.Trim().ToUpper());
                        if (TaxPayer != null)
                        {
                            if (!string.IsNullOrEmpty(TaxPayer.TraderName)) { item.CGSTINTradeName = TaxPayer.TraderName ?? ""; } else { item.CGSTINTradeName = TaxPayer.LegalName ?? ""; }
                        }
                    }
                }

                // Distinct non-empty GSTINs among flag-2 rows, sorted. This order, then note
                // number, then Rate, fixes the row order in CDNMismatchData. Distinct here is
                // exact, so GSTINs differing only in case or spaces form separate groups.
                var CDNMisMatchGSTIN = DataSourceDownloadCDN.Where(x => x.ReconcilationFlag == 2 && !string.IsNullOrEmpty(x.CGSTIN)).Select(x => new { CGSTIN = x.CGSTIN }).Distinct().OrderBy(x => x.CGSTIN).ToList();
                if (CDNMisMatchGSTIN != null)
                {
                    foreach (var ctin in CDNMisMatchGSTIN)
                    {
                        // Distinct non-empty note numbers for this GSTIN among flag-2 rows. Flag-2
                        // rows with an empty NoteNum are never added to the mismatch collection.
                        var CDNMisMatchNote = DataSourceDownloadCDN.Where(x => x.ReconcilationFlag == 2 && x.CGSTIN == ctin.CGSTIN && !string.IsNullOrEmpty(x.NoteNum)).Select(x => new { NoteNum = x.NoteNum }).Distinct().OrderBy(x => x.NoteNum).ToList();
                        if (CDNMisMatchNote != null)
                        {
                            foreach (var note in CDNMisMatchNote)
                            {
                                // All flag-2 rows for this GSTIN and note, one per rate line,
                                // ordered by Rate so that downloaded and saved lines appear in the
                                // same sequence.
                                var CDNDataMismatchCompare = DataSourceDownloadCDN.Where(x => x.ReconcilationFlag == 2 && x.CGSTIN == ctin.CGSTIN && x.NoteNum == note.NoteNum).OrderBy(x => x.Rate).ToList();
                                if (CDNDataMismatchCompare != null)
                                {
                                    foreach (var InvItem in CDNDataMismatchCompare)
                                    {
                                        // Finds the saved line with the same seven-field key used
                                        // at the top, plus an equal Rate. If the saved source is
                                        // null, or no line agrees on every field, SavedItem is
                                        // null.
                                        var SavedItem = DataSourceSavedDataCDN?.FirstOrDefault(rd => rd.CGSTIN.Trim().ToUpper() == InvItem.CGSTIN.Trim().ToUpper() && rd.NoteNum == InvItem.NoteNum && rd.NoteDate == InvItem.NoteDate && rd.InvoiceNum == InvItem.InvoiceNum && rd.InvoiceDate == InvItem.InvoiceDate && rd.NoteType == InvItem.NoteType && rd.ViewMode == InvItem.ViewMode && rd.Rate == InvItem.Rate);
                                        // Clears every mismatch flag first, so values left by an
                                        // earlier run cannot survive on a row that now matches.
                                        InvItem.CGSTAmtMismatchFlag = 0; InvItem.CGSTINMismatchFlag = 0; InvItem.IGSTAmtMismatchFlag = 0;
                                        InvItem.InvCessAmtMismatchFlag = 0; InvItem.InvoiceDateMismatchFlag = 0; InvItem.InvoiceNumMismatchFlag = 0;
                                        InvItem.NoteDateMismatchFlag = 0; InvItem.NoteNumMismatchFlag = 0; InvItem.NoteTypeMismatchFlag = 0;
                                        InvItem.InvoiceValueMismatchFlag = 0; InvItem.RateMismatchFlag = 0; InvItem.SGSTAmtMismatchFlag = 0; InvItem.TaxableValueMismatchFlag = 0;
                                        // With no saved counterpart, every field is flagged 2, so
                                        // the whole row shows as mismatched.
                                        if (SavedItem == null)
                                        {
                                            InvItem.CGSTAmtMismatchFlag = 2;
                                            InvItem.CGSTINMismatchFlag = 2;
                                            InvItem.IGSTAmtMismatchFlag = 2;
                                            InvItem.InvCessAmtMismatchFlag = 2;
                                            InvItem.InvoiceDateMismatchFlag = 2;
                                            InvItem.InvoiceNumMismatchFlag = 2;
                                            InvItem.NoteDateMismatchFlag = 2;
                                            InvItem.NoteNumMismatchFlag = 2;
                                            InvItem.NoteTypeMismatchFlag = 2;
                                            InvItem.InvoiceValueMismatchFlag = 2;
                                            InvItem.RateMismatchFlag = 2;
                                            InvItem.SGSTAmtMismatchFlag = 2;
                                            InvItem.TaxableValueMismatchFlag = 2;
                                        }
                                        else
                                        {
                                            // Compares field by field and sets a flag to 2 only on
                                            // inequality. Amounts, dates, type, value and rate use
                                            // exact equality. CGSTIN and NoteNum ignore case and
                                            // surrounding spaces, so they can differ only in case
                                            // or whitespace, since the lookup required exact
                                            // equality for NoteNum and trimmed equality for
                                            // CGSTIN.
                                            if (InvItem.CGSTAmt != SavedItem.CGSTAmt) { InvItem.CGSTAmtMismatchFlag = 2; }
                                            if (InvItem.CGSTIN.Trim().ToUpper() != SavedItem.CGSTIN.Trim().ToUpper()) { InvItem.CGSTINMismatchFlag = 2; }
                                            if (InvItem.IGSTAmt != SavedItem.IGSTAmt) { InvItem.IGSTAmtMismatchFlag = 2; }
                                            if (InvItem.InvCessAmt != SavedItem.InvCessAmt) { InvItem.InvCessAmtMismatchFlag = 2; }
                                            if (InvItem.InvoiceDate != SavedItem.InvoiceDate) { InvItem.InvoiceDateMismatchFlag = 2; }
                                            // InvoiceNum is flagged only when both sides are
                                            // non-empty and still differ after trimming and
                                            // upper-casing. For example, "inv-7 " against "INV-7"
                                            // gives 0, and "" against "INV-7" also gives 0.
                                            if (!string.IsNullOrEmpty(InvItem.InvoiceNum) && !string.IsNullOrEmpty(SavedItem.InvoiceNum) && InvItem.InvoiceNum.Trim().ToUpper() != SavedItem.InvoiceNum.Trim().ToUpper()) { InvItem.InvoiceNumMismatchFlag = 2; }
                                            if (InvItem.NoteDate != SavedItem.NoteDate) { InvItem.NoteDateMismatchFlag = 2; }
                                            if (InvItem.NoteNum.Trim().ToUpper() != SavedItem.NoteNum.Trim().ToUpper()) { InvItem.NoteNumMismatchFlag = 2; }
                                            if (InvItem.NoteType != SavedItem.NoteType) { InvItem.NoteTypeMismatchFlag = 2; }
                                            if (InvItem.InvoiceValue != SavedItem.InvoiceValue) { InvItem.InvoiceValueMismatchFlag = 2; }
                                            if (InvItem.Rate != SavedItem.Rate) { InvItem.RateMismatchFlag = 2; }
                                            if (InvItem.SGSTAmt != SavedItem.SGSTAmt) { InvItem.SGSTAmtMismatchFlag = 2; }
                                            if (InvItem.TaxableValue != SavedItem.TaxableValue) { InvItem.TaxableValueMismatchFlag = 2; }
                                        }

                                        var TaxPayer = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == this.TaxPayerID && x.GSTIN.Trim().ToUpper() == InvItem.CGSTIN.Trim().ToUpper());
                                        if (TaxPayer != null)
                                        {
                                            if (!string.IsNullOrEmpty(TaxPayer.TraderName)) { InvItem.CGSTINTradeName = TaxPayer.TraderName ?? ""; } else { InvItem.CGSTINTradeName = TaxPayer.LegalName ?? ""; }
                                        }
                                        // Adds the downloaded line with its flags set; its saved
                                        // counterparts are appended after the downloaded lines of
                                        // the same note.
                                        CDNMismatchData.Add(InvItem);
                                    }
                                }


                                // Collects every saved line for the same GSTIN and note number,
                                // matching both exactly with no trimming, ordered by Rate. These
                                // are placed after the downloaded lines of the same note so the
                                // two sides can be viewed together. Their mismatch flags are not
                                // touched here.
                                var CDNDataSavedCompare = DataSourceSavedDataCDN?.Where(x => x.CGSTIN == ctin.CGSTIN && x.NoteNum == note.NoteNum).OrderBy(x => x.Rate).ToList();
                                if (CDNDataSavedCompare != null)
                                {
                                    foreach (var InvItem in CDNDataSavedCompare)
                                    {
                                        var TaxPayer = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == this.TaxPayerID && x.GSTIN.Trim().ToUpper() == InvItem.CGSTIN.Trim().ToUpper());
                                        if (TaxPayer != null)
                                        {
                                            if (!string.IsNullOrEmpty(TaxPayer.TraderName)) { InvItem.CGSTINTradeName = TaxPayer.TraderName ?? ""; } else { InvItem.CGSTINTradeName = TaxPayer.LegalName ?? ""; }
                                        }
                                        CDNMismatchData.Add(InvItem);
                                    }
                                }


                            }


                        }
                    }
                }
            }
            // Counts distinct notes, not rows. Rows are projected onto nine note-level fields, so
            // the 5% and 12% rate lines of a single note, for example, count as 1. Rows with
            // CGSTIN, NoteNum and InvoiceValue all null are excluded from the count.
            TabCdnMatchRecord.Header = string.Format("Match Cr/Dr Note({0})", CDNMatchData == null ? 0 : CDNMatchData.Where(x => x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null).Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.Reason, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue }).Distinct().Count());
            // Only rows with ViewMode "Download Data" are counted. The saved-side rows appended to
            // the same collection would otherwise count the same note a second time.
            TaCdnMismatchRecord.Header = string.Format("Mismatch Cr/Dr Note({0})", CDNMismatchData == null ? 0 : CDNMismatchData.Where(x => x.ViewMode == "Download Data" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null)).Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.Reason, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue }).Distinct().Count());
            // Same distinct note-level count as the match tab, taken over the flag-3 download
            // rows.
            TabCdnNotInSavedData.Header = string.Format("Not in Saved Data [Purchase Register]({0})", CDNNotInSavedData == null ? 0 : CDNNotInSavedData.Where(x => x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null).Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.Reason, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue }).Distinct().Count());
            // Same distinct note-level count, taken over the saved rows that found no downloaded
            // counterpart.
            TabCdnNotInDownloadData.Header = string.Format("Not in Download Data [Missing Cr/Dr]({0})", CDNNotInDownloadData == null ? 0 : CDNNotInDownloadData.Where(x => x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null).Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.Reason, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue }).Distinct().Count());
        }
    }

}
