/*
 * Loads the GSTR-1 "Download Data" and "Saved Data" records for the current TaxPayerID and
 * FilingPeriod from DatabaseContext. It flattens their B2B invoices and credit/debit notes into
 * four shared observable collections, runs the B2B and CDN processing and counting, and binds
 * result lists to the grids on the selected tabs. The two reconciliation methods walk the
 * downloaded B2B invoices still flagged 0. Each is compared against the saved invoices by customer
 * GSTIN, invoice number and invoice value within the tolerance typed in txtAmountDifference. Each
 * is then flagged 1 (matched), 2 (found but value or GSTIN differs) or 3 (no counterpart). Matched
 * saved rows are flagged 1 and saved with DatabaseContext.SaveChanges.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.Core;
using Syncfusion.Data.Extensions;
using static EvviTo.Core.Gstr1;
using Syncfusion.XlsIO;
using System.Data;
using Syncfusion.Data;
using Syncfusion.Windows.Tools.Controls;
using System.Collections.ObjectModel;
using System.Windows.Controls.Primitives;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>
        /// Load existing data.
        /// </summary>
        private async Task LoadReconcileData(bool IsExistingData, bool ResetReconciliationFlag=false)
        {
            // Everything that can fail sits inside this try; an exception is logged to the
            // progress panel and the method still falls through to clear inProgress.
            try
            {
                // All eight grids are unbound first, so none keeps showing rows from the
                // collections that are about to be replaced.
                sfB2bMatchInv.ItemsSource = null;
                sfB2bMisMatchInv.ItemsSource = null;
                sfB2bNotInSavedDataInv.ItemsSource = null;
                sfB2bNotInDownloadData.ItemsSource = null;

                sfCdnMatchRecord.ItemsSource = null;
                sfCdnMismatchRecord.ItemsSource = null;
                sfCdnNotInSavedDataRecord.ItemsSource = null;
                sfCdnNotInDownloadDataRecord.ItemsSource = null;

                // The progress panel is reset before loading starts so status text from an earlier
                // run does not linger.
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.apiLastAction = "";
                ProgressPanel.dbLastAction = "";

                // Fresh collections are created on every call, so loading twice does not append
                // the same records a second time.
                DataSourceDownloadB2B = new ObservableCollection<B2BInv>();
                DataSourceDownloadCDN = new ObservableCollection<CreditDebitRegistredDealer>();
                DataSourceSavedDataB2B = new ObservableCollection<B2BInv>();
                DataSourceSavedDataCDN = new ObservableCollection<CreditDebitRegistredDealer>();

                ProgressPanel.progressText = "Getting Download Data from DB...";
                // Awaiting a short delay hands control back to the UI thread so the new progress
                // text can render before the synchronous database query runs.
                await Task.Delay(20);

                var MyGstr1DownladDataRecords = new ObservableCollection<Gstr1>();
                ProgressPanel.progressText = "Fetching Download Data for GSTR-1 for selected period...";
                await Task.Delay(10);
                // Selects this client's records for the filing period marked "Download Data",
                // excluding those whose FormName is "GSTR1A"; ToList runs the query at once.
                MyGstr1DownladDataRecords = new ObservableCollection<Gstr1>(DatabaseContext.dbGstr1.Where(s => s.ClientId == TaxPayerID && s.FormName != "GSTR1A" && s.ViewMode == "Download Data" && s.FilingPeriod == FilingPeriod).ToList());

                foreach (var gstr1Download in MyGstr1DownladDataRecords)
                {
                    // Downloaded invoices without an invoice number are skipped; the saved side is
                    // filtered on GSTIN instead.
                    var B2bListDownload = gstr1Download.B2BInvs.Where(x => !string.IsNullOrEmpty(x.InvoiceNum)).ToList();
                    if (B2bListDownload != null)
                    {
                        await Task.Delay(1);
                        foreach (var odb in B2bListDownload)
                        {
                            // Downloaded rows are tagged Flag "4" and ViewMode "Download Data";
                            // saved rows below get Flag "3" and "Saved Data", which tells the two
                            // sources apart once mixed.
                            odb.Flag = "4";
                            odb.ViewMode = "Download Data";
                            // Resetting to 0 makes the row eligible again, because both
                            // reconciliation methods only process download rows whose flag is 0.
                            if (ResetReconciliationFlag)
                            {
                                odb.ReconcilationFlag = 0;
                            }
                            DataSourceDownloadB2B.Add(odb);
                        }
                    }
                    // Downloaded credit/debit notes are kept only when they carry a note number.
                    var CdnListDownload = gstr1Download.CreditDebitsRegDealer.Where(x => !string.IsNullOrEmpty(x.NoteNum)).ToList();
                    if (CdnListDownload != null)
                    {
                        await Task.Delay(1);
                        foreach (var cdnDownload in CdnListDownload)
                        {

                            cdnDownload.Flag = "4";
                            cdnDownload.ViewMode = "Download Data";

                            if (ResetReconciliationFlag)
                            {
                                cdnDownload.ReconcilationFlag = 0;
                            }
                            DataSourceDownloadCDN.Add(cdnDownload);
                        }
                    }
                }

                // The saved-data pass mirrors the download pass, with a different view-mode filter
                // and tag.
                ProgressPanel.progressText = "Getting Saved Data [Sales Register Data] from DB...";
                await Task.Delay(20);

                var MyGstr1SavedDataRecords = new ObservableCollection<Gstr1>();
                ProgressPanel.progressText = "Fetching Saved Data for GSTR-1 for selected period...";
                await Task.Delay(10);
                // Same query as the download one except the view mode must be "Saved Data".
                MyGstr1SavedDataRecords = new ObservableCollection<Gstr1>(DatabaseContext.dbGstr1.Where(s => s.ClientId == TaxPayerID && s.FormName != "GSTR1A" && s.ViewMode == "Saved Data" && s.FilingPeriod == FilingPeriod).ToList());

                foreach (var gstr1SavedData in MyGstr1SavedDataRecords)
                {
                    // Saved invoices need a customer GSTIN. A saved row with no invoice number is
                    // still loaded, so the match-without-invoice-number step can find it.
                    var B2bListSavedData = gstr1SavedData.B2BInvs.Where(x => !string.IsNullOrEmpty(x.CTIN)).ToList();
                    if (B2bListSavedData != null)
                    {
                        await Task.Delay(1);
                        foreach (var b2bSaved in B2bListSavedData)
                        {
                            b2bSaved.Flag = "3";
                            b2bSaved.ViewMode = "Saved Data";
                            if (ResetReconciliationFlag)
                            {
                                b2bSaved.ReconcilationFlag = 0;
                            }
                            DataSourceSavedDataB2B.Add(b2bSaved);
                        }
                    }

                    // Saved notes need both a note number and the counterparty GSTIN in
                    // CGSTIN.
                    var CdnListSavedData = gstr1SavedData.CreditDebitsRegDealer.Where(x => !string.IsNullOrEmpty(x.NoteNum) && !string.IsNullOrEmpty(x.CGSTIN)).ToList();
                    if (CdnListSavedData != null)
                    {
                        await Task.Delay(1);
                        foreach (var cdnSavedData in CdnListSavedData)
                        {
                            cdnSavedData.Flag = "3";
                            cdnSavedData.ViewMode = "Saved Data";
                            if (ResetReconciliationFlag)
                            {
                                cdnSavedData.ReconcilationFlag = 0;
                            }
                            DataSourceSavedDataCDN.Add(cdnSavedData);
                        }
                    }
                }

                // Processing runs only after both the download and saved collections are fully
                // filled; the grids are bound last, after the counts are computed.
                await ProcessB2BDataAndCount();
                await ProcessCDNDataAndCount();
                ProgressPanel.dbLastAction = "Existing Reconcile Data Loaded Successfully.";
                await AssignItemSourceToGrid();
            }
            catch (Exception ex)
            {
                // Errors are logged rather than rethrown, so a failed load leaves the grids empty
                // and only the logged message reports the failure.
                Logger.DBError(ex, ProgressPanel);
            }
            // Reached after both success and a caught exception, so the busy indicator is always
            // switched off.
            ProgressPanel.inProgress = false;
        }

        /// <summary>
        /// Normal processed to assign item source as per the core reconciliation section[value is already calculated]
        /// </summary>
        private async Task AssignItemSourceToGrid()
        {
            // Binds only the grid of the tab selected in each section and leaves the other grids
            // null. The B2B and CDN result lists are read as they are, with no recalculation here.
            ProgressPanel.inProgress = true;
            ProgressPanel.progressText = "Please Wait Loading Data....";
            await Task.Delay(20);

            sfB2bMatchInv.ItemsSource = null;
            sfB2bMisMatchInv.ItemsSource = null;
            sfB2bNotInSavedDataInv.ItemsSource = null;
            sfB2bNotInDownloadData.ItemsSource = null;

            sfCdnMatchRecord.ItemsSource = null;
            sfCdnMismatchRecord.ItemsSource = null;
            sfCdnNotInSavedDataRecord.ItemsSource = null;
            sfCdnNotInDownloadDataRecord.ItemsSource = null;

            #region B2B

            // A selected index outside 0 to 3 leaves all four B2B grids unbound.
            switch (tabB2bReconcilationMainTab.SelectedIndex)
            {
                case 0:
                    {
                        sfB2bMatchInv.ItemsSource = B2BMatchData;
                        break;
                    }
                case 1:
                    {
                        sfB2bMisMatchInv.ItemsSource = B2BMismatchData;
                        break;
                    }
                case 2:
                    {
                        sfB2bNotInSavedDataInv.ItemsSource = B2BNotInSavedData;
                        break;
                    }
                case 3:
                    {
                        sfB2bNotInDownloadData.ItemsSource = B2BNotInDownloadData;
                        break;
                    }
            }
            #endregion
            #region CDN

            // The CDN tabs follow the same index-to-grid mapping as the B2B tabs.
            switch (tabCdnReconcilationMainTab.SelectedIndex)
            {
                case 0:
                    {
                        sfCdnMatchRecord.ItemsSource = CDNMatchData;
                        break;
                    }
                case 1:
                    {
                        sfCdnMismatchRecord.ItemsSource = CDNMismatchData;
                        break;
                    }
                case 2:
                    {
                        sfCdnNotInSavedDataRecord.ItemsSource = CDNNotInSavedData;
                        break;
                    }
                case 3:
                    {
                        sfCdnNotInDownloadDataRecord.ItemsSource = CDNNotInDownloadData;
                        break;
                    }
            }
            #endregion
            ProgressPanel.inProgress = false;
        }

        /// <summary>
        /// This is for the exact match data
        /// </summary>
        private void ReconcilationOfB2BDataExactMatch()
        {
            try
            {
                // The tolerance comes from the text box; empty text means 0, so values must be
                // equal. Non-numeric text makes Convert.ToInt32 throw, which the catch logs before
                // any row is classified.
                int AmountDifferenceAllowed = 0;
                if (!string.IsNullOrEmpty(txtAmountDifference.Text))
                {
                    AmountDifferenceAllowed = Convert.ToInt32(txtAmountDifference.Text);
                }

                bool isValueMatched, isRecordFound;
                // Only downloaded invoices still flagged 0 are examined, so rows already
                // classified are left alone.
                var downloadDataList = DataSourceDownloadB2B.Where(x => x.ReconcilationFlag == 0);
                if (downloadDataList == null)
                {
                    return;
                }

                foreach (var rdB2b in downloadDataList)
                {
                    // First rule: a saved invoice with the same customer GSTIN and the same
                    // invoice number.
                    if (DataSourceSavedDataB2B.Where(y => y.CTIN == rdB2b.CTIN && y.InvoiceNum == rdB2b.InvoiceNum).Count() > 0)
                    {
                        //Step1 : Exact match on Customer GSTIN and Invoice No with difference amount ifif applicable (<= allowed difference amount)
                        isRecordFound = true;
                        // The tolerance is inclusive on both sides. Example: download value 1000,
                        // saved value 998, allowed 2 gives 1000 <= 1000 and 1000 >= 996, so it
                        // matches; with allowed 1 the upper bound is 999 and it does not.
                        if (DataSourceSavedDataB2B.Where(x => x.CTIN == rdB2b.CTIN && x.InvoiceNum == rdB2b.InvoiceNum && rdB2b.InvoiceValue <= (x.InvoiceValue + AmountDifferenceAllowed) && rdB2b.InvoiceValue >= (x.InvoiceValue - AmountDifferenceAllowed)).Count() > 0)
                        {
                            isValueMatched = true;
                            // Every saved row inside the tolerance window is flagged 1, not just
                            // the first, and SaveChanges runs once per such row.
                            foreach (var cd in DataSourceSavedDataB2B.Where(x => x.CTIN == rdB2b.CTIN && x.InvoiceNum == rdB2b.InvoiceNum && rdB2b.InvoiceValue <= (x.InvoiceValue + AmountDifferenceAllowed) && rdB2b.InvoiceValue >= (x.InvoiceValue - AmountDifferenceAllowed)).ToList())
                            {
                                cd.ReconcilationFlag = 1;
                                DatabaseContext.SaveChanges();
                            }
                        }
                        else
                        {
                            isValueMatched = false;
                        }
                        // Same GSTIN and invoice number were found, so the download row gets 1
                        // when a saved value lies within tolerance and 2 when only the value
                        // differs.
                        if (isValueMatched && isRecordFound)
                        {
                            rdB2b.ReconcilationFlag = 1;
                        }
                        else
                        {
                            rdB2b.ReconcilationFlag = 2;
                        }
                    }
                    else
                    {
                        // No saved row has this GSTIN and number together. If the invoice number
                        // appears under another GSTIN, the row is flagged 2 rather than treated as
                        // missing.
                        if (DataSourceSavedDataB2B.Where(y => y.InvoiceNum == rdB2b.InvoiceNum).Count() > 0)
                        {
                            rdB2b.ReconcilationFlag = 2;
                        }
                        else
                        {
                            // With the checkbox ticked, a download row may pair with a saved row
                            // of the same GSTIN that has no invoice number.
                            if (chkMatchWithoutInvNo.IsChecked.Value)
                            {
                                //Invoice number missing but Customer GSTIN is availble
                                if (DataSourceSavedDataB2B.Where(y => y.CTIN == rdB2b.CTIN).Count() > 0)
                                {
                                    isRecordFound = true;
                                    // Only saved rows with an empty or null invoice number count
                                    // here. A saved row under the same GSTIN with some other
                                    // number does not help, and the download row ends up as 3.
                                    if (DataSourceSavedDataB2B.Where(x => x.CTIN == rdB2b.CTIN && (x.InvoiceNum == "" || x.InvoiceNum == null) && rdB2b.InvoiceValue <= (x.InvoiceValue + AmountDifferenceAllowed) && rdB2b.InvoiceValue >= (x.InvoiceValue - AmountDifferenceAllowed)).Count() > 0)
                                    {
                                        isValueMatched = true;
                                        foreach (var cp in DataSourceSavedDataB2B.Where(x => x.CTIN == rdB2b.CTIN && (x.InvoiceNum == "" || x.InvoiceNum == null) && rdB2b.InvoiceValue <= (x.InvoiceValue + AmountDifferenceAllowed) && rdB2b.InvoiceValue >= (x.InvoiceValue - AmountDifferenceAllowed)).ToList())
                                        {
                                            cp.ReconcilationFlag = 1;
                                            DatabaseContext.SaveChanges();
                                        }
                                    }
                                    else
                                    {
                                        isValueMatched = false;
                                    }
                                    if (isValueMatched && isRecordFound)
                                    {
                                        rdB2b.ReconcilationFlag = 1;
                                    }
                                    else
                                    {
                                        // The GSTIN exists in saved data, but no number-less saved
                                        // row is within tolerance, so the download row is treated
                                        // as having no counterpart.
                                        rdB2b.ReconcilationFlag = 3;
                                    }
                                }
                                else
                                {
                                    rdB2b.ReconcilationFlag = 3;
                                }
                            }
                            else
                            {
                                // With the checkbox unticked, an invoice whose number is absent
                                // from saved data is flagged 3 straight away.
                                rdB2b.ReconcilationFlag = 3;
                            }
                        }
                    }
                }
            }
            catch (Exception tecm)
            {
                // A failure part-way leaves rows processed so far with their new flags and the
                // rest at 0.
                Logger.DBError(tecm, ProgressPanel);
            }
        }

        /// <summary>
        /// This is for the matching of Invoice Value upto nearst 0.50 or 1.00.[with or without Inv No.]
        /// </summary>
        /// <param name="IsReplaceSavedDataInCaseOfMatchWithRounding">Yes will update Saved Data and make 'same as the uploaded one[first full month data]' in the saved data as well.           
        /// </param>
        private void ReconcilationOfB2BDataWithRounding(bool IsReplaceSavedDataInCaseOfMatchWithRounding = false)
        {
            try
            {
                // Parses the tolerance the same way as the exact-match method, with empty text
                // meaning 0 and non-numeric text ending in the logged catch.
                int AmountDifferenceAllowed = 0;
                if (!string.IsNullOrEmpty(txtAmountDifference.Text))
                {
                    AmountDifferenceAllowed = Convert.ToInt32(txtAmountDifference.Text);
                }

                bool isValueMatched, isRecordFound;
                // Sees only rows still flagged 0, so rows classified by an earlier pass are not
                // reprocessed.
                var downloadDataList = DataSourceDownloadB2B.Where(x => x.ReconcilationFlag == 0);
                if (downloadDataList == null)
                {
                    return;
                }

                foreach (var rdB2b in downloadDataList)
                {

                    // Same first rule as the exact-match pass: same customer GSTIN and invoice
                    // number, with value within tolerance.
                    if (DataSourceSavedDataB2B.Where(y => y.CTIN == rdB2b.CTIN && y.InvoiceNum == rdB2b.InvoiceNum).Count() > 0)
                    {
                        isRecordFound = true;
                        if (DataSourceSavedDataB2B.Where(x => x.CTIN == rdB2b.CTIN && x.InvoiceNum == rdB2b.InvoiceNum && rdB2b.InvoiceValue <= (x.InvoiceValue + AmountDifferenceAllowed) && rdB2b.InvoiceValue >= (x.InvoiceValue - AmountDifferenceAllowed)).Count() > 0)
                        {
                            isValueMatched = true;
                            foreach (var cd in DataSourceSavedDataB2B.Where(x => x.CTIN == rdB2b.CTIN && x.InvoiceNum == rdB2b.InvoiceNum && rdB2b.InvoiceValue <= (x.InvoiceValue + AmountDifferenceAllowed) && rdB2b.InvoiceValue >= (x.InvoiceValue - AmountDifferenceAllowed)).ToList())
                            {
                                cd.ReconcilationFlag = 1;
                                // When replacement is requested, each matched saved row takes the
                                // downloaded values, tax split and cess, plus the source type,
                                // IRN, IRN date, e-invoice status and auto-draft fields. After
                                // this, saved and downloaded data agree for that invoice.
                                if (IsReplaceSavedDataInCaseOfMatchWithRounding)
                                {
                                    cd.InvoiceValue = rdB2b.InvoiceValue;
                                    cd.TaxableValue = rdB2b.TaxableValue;
                                    cd.IGSTAmt = rdB2b.IGSTAmt;
                                    cd.CGSTAmt = rdB2b.CGSTAmt;
                                    cd.SGSTAmt = rdB2b.SGSTAmt;
                                    cd.InvCessAmt = rdB2b.InvCessAmt;
                                    cd.InvoiceSourceType = rdB2b.InvoiceSourceType;
                                    cd.IRN = rdB2b.IRN;
                                    cd.IrnGenDate = rdB2b.IrnGenDate;
                                    cd.EInvoiceStatus = rdB2b.EInvoiceStatus;
                                    cd.AutoDraftStatus = rdB2b.AutoDraftStatus;
                                    cd.AutoDraftedDate = rdB2b.AutoDraftedDate;
                                }
                                // Persists the flag and any copied values for this saved row
                                // before moving to the next one.
                                DatabaseContext.SaveChanges();
                            }
                        }
                        else
                        {
                            isValueMatched = false;
                        }
                        // As in the exact pass, 1 for a value within tolerance and 2 when only the
                        // value differs.
                        if (isValueMatched && isRecordFound)
                        {
                            rdB2b.ReconcilationFlag = 1;
                        }
                        else
                        {
                            rdB2b.ReconcilationFlag = 2;
                        }
                    }
                    else
                    {
                        // An invoice number found under a different GSTIN is flagged 2.
                        if (DataSourceSavedDataB2B.Where(y => y.InvoiceNum == rdB2b.InvoiceNum).Count() > 0)
                        {
                            rdB2b.ReconcilationFlag = 2;
                        }
                        else
                        {
                            // The optional rule for saved invoices that have a GSTIN but no
                            // invoice number.
                            if (chkMatchWithoutInvNo.IsChecked.Value)
                            {
                                if (DataSourceSavedDataB2B.Where(y => y.CTIN == rdB2b.CTIN).Count() > 0)
                                {
                                    isRecordFound = true;
                                    // Same number-less, within-tolerance filter as the exact-match
                                    // method.
                                    if (DataSourceSavedDataB2B.Where(x => x.CTIN == rdB2b.CTIN && (x.InvoiceNum == "" || x.InvoiceNum == null) && rdB2b.InvoiceValue <= (x.InvoiceValue + AmountDifferenceAllowed) && rdB2b.InvoiceValue >= (x.InvoiceValue - AmountDifferenceAllowed)).Count() > 0)
                                    {
                                        isValueMatched = true;
                                        foreach (var cd in DataSourceSavedDataB2B.Where(x => x.CTIN == rdB2b.CTIN && (x.InvoiceNum == "" || x.InvoiceNum == null) && rdB2b.InvoiceValue <= (x.InvoiceValue + AmountDifferenceAllowed) && rdB2b.InvoiceValue >= (x.InvoiceValue - AmountDifferenceAllowed)).ToList())
                                        {
                                            cd.ReconcilationFlag = 1;
                                            // This branch copies only the value, taxable value,
                                            // tax and cess amounts; unlike the match by invoice
                                            // number, the IRN, e-invoice and auto-draft fields are
                                            // left unchanged.
                                            if (IsReplaceSavedDataInCaseOfMatchWithRounding)
                                            {
                                                cd.InvoiceValue = rdB2b.InvoiceValue;
                                                cd.TaxableValue = rdB2b.TaxableValue;
                                                cd.IGSTAmt = rdB2b.IGSTAmt;
                                                cd.CGSTAmt = rdB2b.CGSTAmt;
                                                cd.SGSTAmt = rdB2b.SGSTAmt;
                                                cd.InvCessAmt = rdB2b.InvCessAmt;
                                            }
                                            DatabaseContext.SaveChanges();
                                        }
                                    }
                                    else
                                    {
                                        isValueMatched = false;
                                    }
                                    if (isValueMatched && isRecordFound)
                                    {
                                        rdB2b.ReconcilationFlag = 1;
                                    }
                                    else
                                    {
                                        // Flag 3 marks a download row for which no saved
                                        // counterpart was found under any rule that applied.
                                        rdB2b.ReconcilationFlag = 3;
                                    }
                                }
                                else
                                {
                                    rdB2b.ReconcilationFlag = 3;
                                }
                            }
                            else
                            {
                                rdB2b.ReconcilationFlag = 3;
                            }
                        }
                    }
                }
            }
            catch (Exception tecm)
            {
                // As with the exact-match pass, rows flagged before a failure keep their new flags
                // and the rest stay 0.
                Logger.DBError(tecm, ProgressPanel);
            }
        }
    }
}
