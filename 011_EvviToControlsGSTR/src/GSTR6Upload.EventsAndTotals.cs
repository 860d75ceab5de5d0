/*
 * Handles the GSTR-6 upload control's button actions and keeps its invoice grids ready for
 * editing. The save, auto-fill and upload handlers persist through SaveGSTR6Data, and save and
 * upload also call SaveReturnStatusData. Each of these awaited saves is bracketed by a Begin event
 * before it and a Completed event after it, so host screens can react. After a manual save,
 * LoadTotal recomputes row totals and AddBlankRows appends empty entry rows to the bound
 * DataSource. LoadSummary rebuilds the Summary collection from the saved, downloaded and
 * auto-filled copies of the return stored for the same client and filing period. ReturnStatus
 * decides whether the grids accept edits, and the upload handler refuses to run for the same
 * statuses.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Threading.Tasks;
using Syncfusion.Windows.Tools.Controls;
using EvviTo;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using EvviTo.API;
using Syncfusion.XlsIO;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Data.Entity;
using Syncfusion.UI.Xaml.Grid;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR6Upload.xaml
    /// </summary>
    public partial class GSTR6Upload : ApiUCBase
    {
        #region Events

        /// <summary>
        /// Hosts subscribe to these notifications. The save Begin/Completed pairs are raised around
        /// awaited calls, so a Completed event is skipped whenever the awaited call throws.
        /// </summary>
        public event EventHandler SendWhatsApp;
        public event EventHandler SaveDataBegin;
        public event EventHandler SaveDataCompleted;
        public event EventHandler LoadDataBegin;
        public event EventHandler LoadDataCompleted;
        public event EventHandler FYChanged;
        public event EventHandler CheckReturnStatusCompleted;
        public event EventHandler SaveReturnStatusDataBegin;
        public event EventHandler SaveReturnStatusDataCompleted;
        public event EventHandler LoadReturnStatusDataBegin;
        public event EventHandler LoadReturnStatusDataCompleted;
        /// <summary>
        /// Raised once the auto-fill handler finishes without an exception, whether or not the
        /// server call succeeded. It carries the raw response, so subscribers must check IsSuccess
        /// and TxnOutcome themselves.
        /// </summary>
        public event EventHandler<TxnRespWithObj<Gstr6>> AutoFillCompleted;
        /// <summary>
        /// Raised only after a successful upload, before the upload flags and the return-status
        /// record are saved.
        /// </summary>
        public event EventHandler<TxnRespWithTransAndRefID> UploadDataCompleted;
        public event EventHandler<TxnResp> DownloadDataCompleted;
        /// <summary>
        /// Raised with a TPFormInfo as its event argument, so subscribers cast e to TPFormInfo to
        /// learn which taxpayer, GSTIN, month and year to open.
        /// </summary>
        public event EventHandler OpenGSTR6Return;
        public event EventHandler<TxnRespWithObj<Gstr6.CashBalanceDetails>> GetITCCashBalanceCompleted;
        public event EventHandler<TxnRespWithTransAndRefID> SubmitGSTR6Completed;
        public event EventHandler<TxnRespWithRefAck> FileGstr6DataCompleted;
        public event EventHandler LoadReturnAckNo;

        #endregion


        #region Methods

        /// <summary>
        /// Runs with the signature of a dependency-property change callback and switches the whole
        /// entry form between read-only and editable from the current ReturnStatus.
        /// </summary>
        static void ReturnStatusCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR6Upload objGSTR6Upload = (GSTR6Upload)d;
            // Matching is by case-sensitive substring. A status such as "Submitted to portal"
            // locks the form, while "submitted" does not. A null ReturnStatus makes both tests
            // false and so unlocks the form.
            if (objGSTR6Upload?.ReturnStatus?.Contains("Return Filed") == true || objGSTR6Upload?.ReturnStatus?.Contains("Submitted") == true)
            {
                // Locks the turnover box and all six invoice grids together, so no section stays
                // editable once the return is filed or submitted.
                objGSTR6Upload.txtAgrTurnover.IsReadOnly = true;
                objGSTR6Upload.sfb2binv.AllowEditing = false;
                objGSTR6Upload.sfb2bainv.AllowEditing = false;
                objGSTR6Upload.sfcdninv.AllowEditing = false;
                objGSTR6Upload.sfcdnainv.AllowEditing = false;
                objGSTR6Upload.sfISD.AllowEditing = false;
                objGSTR6Upload.sfISDA.AllowEditing = false;
            }
            else
            {
                // Any other status reopens every field, so the same control becomes editable again
                // when the status changes to one that is neither filed nor submitted.
                objGSTR6Upload.txtAgrTurnover.IsReadOnly = false;
                objGSTR6Upload.sfb2binv.AllowEditing = true;
                objGSTR6Upload.sfb2bainv.AllowEditing = true;
                objGSTR6Upload.sfcdninv.AllowEditing = true;
                objGSTR6Upload.sfcdnainv.AllowEditing = true;
                objGSTR6Upload.sfISD.AllowEditing = true;
                objGSTR6Upload.sfISDA.AllowEditing = true;
            }
        }

        public IList<string> SchemaErrorList { get; set; }

        /// <summary>
        /// The upload handler reads its Count after ValidateData to decide whether to ask about
        /// skipping validation errors.
        /// </summary>
        public ObservableCollection<ErrorModel> ValidationErrorList { get; set; }

        /// <summary>
        /// Saves the return-status rows before the GSTR-6 data, then recomputes totals and pads the
        /// grids with blank rows. Each step is awaited in turn, so a failure in
        /// SaveReturnStatusData stops the invoice save and every later step; the exception is only
        /// logged.
        /// </summary>
        private async void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // Clearing both last-action texts first means the progress panel shows only outcomes
            // from this save.
            ProgressPanel.apiLastAction = "";
            ProgressPanel.dbLastAction = "";

            try
            {

                SaveReturnStatusDataBegin?.Invoke(sender, e);
                await SaveReturnStatusData();
                SaveReturnStatusDataCompleted?.Invoke(sender, e);

                SaveDataBegin?.Invoke(sender, e);
                await SaveGSTR6Data();
                SaveDataCompleted?.Invoke(sender, e);

                // Runs only after both saves complete. A save that throws skips it, leaving totals
                // and blank rows as they were.
                LoadTotal(this);
                AddBlankRows(this);


            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Pushes this control's FilingPeriod and FY into the shared GstSession when the control
        /// loads, so the session carries the period shown here. With no session, nothing is set.
        /// </summary>
        private void ApiUCBase_Loaded(object sender, RoutedEventArgs e)
        {

            if (GstSession != null)
            {
                GstSession.ReturnPeriod = FilingPeriod;
                GstSession.ReturnFilingFY = FY;
            }

        }

        /// <summary>
        /// Builds a TPFormInfo from the control's taxpayer and period fields and hands it to
        /// OpenGSTR6Return subscribers; the control opens nothing itself.
        /// </summary>
        private async void GSTR6Return_Click(object sender, RoutedEventArgs e)
        {
            // Yields for 10 ms before building the form info, so the click handler first returns
            // control to the dispatcher.
            await Task.Delay(10);

            TPFormInfo objTPFormInfo = new TPFormInfo
            {
                FormName = "GSTR-6 Return",

                TaxPayerID = this.TaxPayerID,
                TaxPayerName = this.TaxPayerName,
                GSTIN = this.GSTIN,

                SelMonth = Month,
                SelYear = FY
            };

            OpenGSTR6Return?.Invoke(this, objTPFormInfo);
        }

        /// <summary>
        /// Recomputes TotalAmount for B2B, B2BA, CDN and CDNA rows whose id is above zero, as
        /// taxable value plus IGST, SGST, CGST and cess, counting a missing amount as 0. For
        /// example, 1000 taxable, 180 IGST and 20 cess gives 1200. Rows with an id of 0 or less
        /// keep whatever TotalAmount they had.
        /// </summary>
        static void LoadTotal(GSTR6Upload gstr6upload)
        {
            // Any exception ends the pass quietly, so sections after the failing one stay
            // untotalled.
            try
            {
                /*B2B*/

                if (gstr6upload.DataSource.B2BInvs != null)
                {
                    foreach (var item in gstr6upload.DataSource.B2BInvs)
                    {
                        if (item.InvId > 0)
                        {
                            item.TotalAmount = (item?.TaxableValue ?? 0) + (item?.IGSTAmt ?? 0) + (item?.SGSTAmt ?? 0) + (item?.CGSTAmt ?? 0) + (item?.InvCessAmt ?? 0);
                        }
                    }
                }

                /*B2BA*/

                if (gstr6upload.DataSource.B2BAInvs != null)
                {
                    foreach (var item in gstr6upload.DataSource.B2BAInvs)
                    {
                        if (item.InvId > 0)
                        {
                            item.TotalAmount = (item?.TaxableValue ?? 0) + (item?.IGSTAmt ?? 0) + (item?.SGSTAmt ?? 0) + (item?.CGSTAmt ?? 0) + (item?.InvCessAmt ?? 0);
                        }
                    }
                }

                /*CreditDebit*/

                if (gstr6upload.DataSource.CreditDebit != null)
                {
                    foreach (var item in gstr6upload.DataSource.CreditDebit)
                    {
                        if (item.CdnId > 0)
                        {
                            item.TotalAmount = (item?.TaxableValue ?? 0) + (item?.IGSTAmt ?? 0) + (item?.SGSTAmt ?? 0) + (item?.CGSTAmt ?? 0) + (item?.InvCessAmt ?? 0);
                        }
                    }
                }

                /*CreditDebitAmedment*/

                if (gstr6upload.DataSource.CreditDebitAmedment != null)
                {
                    foreach (var item in gstr6upload.DataSource.CreditDebitAmedment)
                    {
                        if (item.CdnId > 0)
                        {
                            item.TotalAmount = (item?.TaxableValue ?? 0) + (item?.IGSTAmt ?? 0) + (item?.SGSTAmt ?? 0) + (item?.CGSTAmt ?? 0) + (item?.InvCessAmt ?? 0);
                        }
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Appends empty rows to the six grid collections so there is always a row to type into. A
        /// missing or empty collection gets 10 new rows, and one that already holds rows gets a
        /// single extra row. For example, a CDN list of 3 ends with 4, and a null ISD list becomes
        /// a new collection of 10. Each added row is stamped with DataSource.Gstr6Id, and repeated
        /// calls keep adding one row each time to non-empty lists.
        /// </summary>
        static void AddBlankRows(GSTR6Upload gstr6upload)
        {
            // A failure in one section stops the remaining sections from being padded, without any
            // message.
            try
            {
                // row is reused as the count for each section in turn and is reassigned before
                // every loop.
                int row;

                if (gstr6upload.DataSource.B2BInvs == null)
                {
                    gstr6upload.DataSource.B2BInvs = new ObservableCollection<Gstr6.B2BInv>();
                    row = 10;
                }
                else
                {
                    row = gstr6upload.DataSource.B2BInvs.Count > 0 ? 1 : 10;
                }

                for (int i = 0; i < row; i++)
                {
                    Gstr6.B2BInv invoice = new Gstr6.B2BInv();
                    invoice.Gstr6Id = gstr6upload.DataSource.Gstr6Id;
                    gstr6upload.DataSource.B2BInvs.Add(invoice);
                }


                if (gstr6upload.DataSource.B2BAInvs == null)
                {
                    gstr6upload.DataSource.B2BAInvs = new ObservableCollection<Gstr6.B2BAInv>();
                    row = 10;
                }
                else
                {
                    row = gstr6upload.DataSource.B2BAInvs.Count > 0 ? 1 : 10;
                }


                for (int i = 0; i < row; i++)
                {
                    Gstr6.B2BAInv invoice = new Gstr6.B2BAInv();
                    invoice.Gstr6Id = gstr6upload.DataSource.Gstr6Id;
                    gstr6upload.DataSource.B2BAInvs.Add(invoice);
                }

                if (gstr6upload.DataSource.CreditDebit == null)
                {
                    gstr6upload.DataSource.CreditDebit = new ObservableCollection<Gstr6.CDN>();
                    row = 10;
                }
                else
                {
                    row = gstr6upload.DataSource.CreditDebit.Count > 0 ? 1 : 10;
                }

                for (int i = 0; i < row; i++)
                {
                    Gstr6.CDN cdn = new Gstr6.CDN();
                    cdn.Gstr6Id = gstr6upload.DataSource.Gstr6Id;
                    gstr6upload.DataSource.CreditDebit.Add(cdn);
                }



                if (gstr6upload.DataSource.CreditDebitAmedment == null)
                {
                    gstr6upload.DataSource.CreditDebitAmedment = new ObservableCollection<Gstr6.CDNA>();
                    row = 10;
                }
                else
                {
                    row = gstr6upload.DataSource.CreditDebitAmedment.Count > 0 ? 1 : 10;
                }

                for (int i = 0; i < row; i++)
                {

                    Gstr6.CDNA cdnA = new Gstr6.CDNA();
                    cdnA.Gstr6Id = gstr6upload.DataSource.Gstr6Id;
                    gstr6upload.DataSource.CreditDebitAmedment.Add(cdnA);
                }

                if (gstr6upload.DataSource.Isd == null)
                {
                    gstr6upload.DataSource.Isd = new ObservableCollection<Gstr6.ISD>();
                    row = 10;
                }
                else
                {
                    row = gstr6upload.DataSource.Isd.Count > 0 ? 1 : 10;
                }

                for (int i = 0; i < row; i++)
                {
                    Gstr6.ISD isd = new Gstr6.ISD();
                    isd.Gstr6Id = gstr6upload.DataSource.Gstr6Id;
                    gstr6upload.DataSource.Isd.Add(isd);
                }


                if (gstr6upload.DataSource.Isda == null)
                {
                    gstr6upload.DataSource.Isda = new ObservableCollection<Gstr6.ISDA>();
                    row = 10;
                }
                else
                {
                    row = gstr6upload.DataSource.Isda.Count > 0 ? 1 : 10;
                }

                for (int i = 0; i < row; i++)
                {

                    Gstr6.ISDA Isda = new Gstr6.ISDA();
                    Isda.Gstr6Id = gstr6upload.DataSource.Gstr6Id;
                    gstr6upload.DataSource.Isda.Add(Isda);
                }

            }
            catch
            {

            }
        }


        /// <summary>
        /// Rebuilds Summary from up to three stored copies of this client's return for
        /// FilingPeriod, told apart by ViewMode. For each section in the order B2B, B2BA, CDN,
        /// CDNA, it adds the saved summary, then the downloaded and auto-filled ones when those
        /// copies exist. With all three copies present the collection ends with 12 entries; with
        /// only saved data it has 4. Being async void, it cannot be awaited, so callers regain
        /// control at the first database query.
        /// </summary>
        internal async void LoadSummary(bool IncludeRejectedDeletedRecord = false)
        {
            try
            {
                // Without a database context, the existing Summary is left untouched.
                if (DatabaseContext == null)
                {
                    return;
                }

                if (Summary == null)
                {
                    Summary = new ObservableCollection<GSTRSummaryPanelModel>();
                }

                // Summary is cleared before the queries, so entries from another period never mix
                // with the new ones. If a query throws, the collection stays empty and the error
                // is logged to the progress panel.
                Summary.Clear();

                // Both presence flags are reset here and set again only when the matching copy is
                // found, so they describe the current period.
                DownloadDataPresent = false;
                AutoFilledDataPresent = false;

                // FirstOrDefaultAsync yields null when no row matches, which the later null checks
                // depend on. The saved copy is summarised even when it is null.
                Gstr6 gstr6SavedData = await DatabaseContext.dbGstr6.Where(x => x.ClientId == TaxPayerID && x.ViewMode == "Saved Data" && x.FilingPeriod == FilingPeriod).FirstOrDefaultAsync();
                Gstr6 gstr6DownloadData = await DatabaseContext.dbGstr6.Where(x => x.ClientId == TaxPayerID && x.ViewMode == "Download Data" && x.FilingPeriod == FilingPeriod).FirstOrDefaultAsync();
                Gstr6 gstr6AutoFilledData = await DatabaseContext.dbGstr6.Where(x => x.ClientId == TaxPayerID && x.ViewMode == "Auto Filled Data" && x.FilingPeriod == FilingPeriod).FirstOrDefaultAsync();

                /*B2b*/

                var B2bSaved = GSTR6Tools.GetB2bSummary(gstr6SavedData, IncludeRejectedDeletedRecord);
                // The Flag string marks which copy an entry came from: "0" saved, "1" downloaded,
                // "2" auto-filled.
                B2bSaved.Flag = "0";
                Summary.Add(B2bSaved);


                if (gstr6DownloadData != null)
                {
                    DownloadDataPresent = true;
                    var B2bDownload = GSTR6Tools.GetB2bSummary(gstr6DownloadData, IncludeRejectedDeletedRecord);
                    B2bDownload.Flag = "1";
                    Summary.Add(B2bDownload);
                }

                if (gstr6AutoFilledData != null)
                {
                    AutoFilledDataPresent = true;
                    var B2bAutoFilled = GSTR6Tools.GetB2bSummary(gstr6AutoFilledData, IncludeRejectedDeletedRecord);
                    B2bAutoFilled.Flag = "2";
                    Summary.Add(B2bAutoFilled);

                }

                /*B2ba*/

                var B2baSaved = GSTR6Tools.GetB2baSummary(gstr6SavedData, IncludeRejectedDeletedRecord);
                B2baSaved.Flag = "0";
                Summary.Add(B2baSaved);


                if (gstr6DownloadData != null)
                {
                    DownloadDataPresent = true;
                    var B2baDownload = GSTR6Tools.GetB2baSummary(gstr6DownloadData, IncludeRejectedDeletedRecord);
                    B2baDownload.Flag = "1";
                    Summary.Add(B2baDownload);
                }

                if (gstr6AutoFilledData != null)
                {
                    AutoFilledDataPresent = true;
                    var B2baAutoFilled = GSTR6Tools.GetB2baSummary(gstr6AutoFilledData, IncludeRejectedDeletedRecord);
                    B2baAutoFilled.Flag = "2";
                    Summary.Add(B2baAutoFilled);

                }

                /*Cdn Data*/

                var cdnSaved = GSTR6Tools.GetCdnSummary(gstr6SavedData, IncludeRejectedDeletedRecord);
                cdnSaved.Flag = "0";
                Summary.Add(cdnSaved);

                if (gstr6DownloadData != null)
                {

                    var cdnDownload = GSTR6Tools.GetCdnSummary(gstr6DownloadData, IncludeRejectedDeletedRecord);
                    cdnDownload.Flag = "1";
                    Summary.Add(cdnDownload);
                }

                if (gstr6AutoFilledData != null)
                {
                    AutoFilledDataPresent = true;
                    var cdnAutoFilled = GSTR6Tools.GetCdnSummary(gstr6AutoFilledData, IncludeRejectedDeletedRecord);
                    cdnAutoFilled.Flag = "2";
                    Summary.Add(cdnAutoFilled);
                }

                /*Cdna Data*/

                var cdnaSaved = GSTR6Tools.GetCdnaSummary(gstr6SavedData, IncludeRejectedDeletedRecord);
                cdnaSaved.Flag = "0";
                Summary.Add(cdnaSaved);

                if (gstr6DownloadData != null)
                {

                    var cdnaDownload = GSTR6Tools.GetCdnaSummary(gstr6DownloadData, IncludeRejectedDeletedRecord);
                    cdnaDownload.Flag = "1";
                    Summary.Add(cdnaDownload);
                }

                if (gstr6AutoFilledData != null)
                {
                    AutoFilledDataPresent = true;

                    var cdnaAutoFilled = GSTR6Tools.GetCdnaSummary(gstr6AutoFilledData, IncludeRejectedDeletedRecord);
                    cdnaAutoFilled.Flag = "2";
                    Summary.Add(cdnaAutoFilled);
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }

        }

        /// <summary>
        /// After confirmation, fetches GSTR-6 data from the GST server for the schedules checked in
        /// the drop-down and stores it as the "Auto Filled Data" copy for this client and period.
        /// When such a copy already exists, the B2B, B2BA, CDN and CDNA sections the user did not
        /// select are carried over from it, and the old record is removed before the merged result
        /// is saved as a new one. InProgress is cleared after the catch, so the busy state ends
        /// even when the fetch or save throws.
        /// </summary>
        private async void btnAutoFillGSTR6_DropDownClosed(object sender, RoutedEventArgs e)
        {
            ProgressPanel.apiLastAction = "";
            ProgressPanel.dbLastAction = "";

            try
            {
                // Answering No leaves before any state changes; InProgress has not been set yet,
                // so there is nothing to reset.
                if (MessageBox.Show("Continue with Auto Fill GSTR-6 Data from GST Server?", "Auto Fill GSTR-6 Data", MessageBoxButton.YesNo) == MessageBoxResult.No)
                {
                    return;
                }

                // Schedule names come from the checked items' Content text, and the Contains
                // checks below compare against exactly those strings, such as "B2B" or "CDNA".
                lstAutoFillSchedules = new List<string>();
                foreach (CheckListBoxItem item in ((sender as DropDownButtonAdv).Content as CheckListBox).SelectedItems)
                {
                    lstAutoFillSchedules.Add(item.Content.ToString());
                }

                ProgressPanel.apiLastAction = "";
                this.InProgress = true;

                // On failure only TxnOutcome is used, shown on the progress panel, and nothing is
                // saved.
                TxnRespWithObj<Gstr6> txnResp = await GetGstr6FullDataAsync(GstSession, GSTIN, FilingPeriod, "Y", lstAutoFillSchedules, true);

                ProgressPanel.apiLastAction = txnResp.TxnOutcome;

                if (txnResp.IsSuccess)
                {
                    txnResp.RespObj.ViewMode = "Auto Filled Data";

                    var gstr6DownloadedData = await DatabaseContext.dbGstr6.
                        Where(x => x.ClientId == TaxPayerID && x.FilingPeriod == FilingPeriod && x.ViewMode == "Auto Filled Data").FirstOrDefaultAsync();

                    if (gstr6DownloadedData != null)
                    {
                        if (txnResp.RespObj != null)
                        {
                            // A schedule that was not refetched keeps its previously auto-filled
                            // rows. Each row's Gstr6Id is reset to 0, so it no longer points at
                            // the record removed below.
                            if (!lstAutoFillSchedules.Contains("B2B"))
                            {
                                if (gstr6DownloadedData.B2BInvs != null)
                                {
                                    txnResp.RespObj.B2BInvs = new ObservableCollection<Gstr6.B2BInv>();
                                    foreach (Gstr6.B2BInv item in gstr6DownloadedData.B2BInvs)
                                    {
                                        item.Gstr6Id = 0;
                                        txnResp.RespObj.B2BInvs.Add(item);

                                    }

                                }
                            }

                            if (!lstAutoFillSchedules.Contains("B2BA"))
                            {
                                if (gstr6DownloadedData.B2BAInvs != null)
                                {
                                    txnResp.RespObj.B2BAInvs = new ObservableCollection<Gstr6.B2BAInv>();
                                    foreach (Gstr6.B2BAInv item in gstr6DownloadedData.B2BAInvs)
                                    {
                                        item.Gstr6Id = 0;
                                        txnResp.RespObj.B2BAInvs.Add(item);
                                    }
                                }
                            }

                            if (!lstAutoFillSchedules.Contains("CDN"))
                            {
                                if (gstr6DownloadedData.CreditDebit != null)
                                {
                                    txnResp.RespObj.CreditDebit = new ObservableCollection<Gstr6.CDN>();
                                    foreach (Gstr6.CDN item in gstr6DownloadedData.CreditDebit)
                                    {
                                        item.Gstr6Id = 0;
                                        txnResp.RespObj.CreditDebit.Add(item);

                                    }
                                }
                            }

                            if (!lstAutoFillSchedules.Contains("CDNA"))
                            {
                                if (gstr6DownloadedData.CreditDebitAmedment != null)
                                {
                                    txnResp.RespObj.CreditDebitAmedment = new ObservableCollection<Gstr6.CDNA>();
                                    foreach (Gstr6.CDNA item in gstr6DownloadedData.CreditDebitAmedment)
                                    {
                                        item.Gstr6Id = 0;
                                        txnResp.RespObj.CreditDebitAmedment.Add(item);
                                    }
                                }

                            }


                            // The old auto-filled record is removed from the context before the
                            // new one is marked Added, so the context holds both the removal and
                            // the new record when SaveGSTR6Data runs.
                            DatabaseContext.dbGstr6.Remove(gstr6DownloadedData);
                        }
                        DataSource = txnResp.RespObj;

                        // SetUploadFlag runs on the new DataSource before it is marked Added and
                        // saved.
                        await SetUploadFlag(lstAutoFillSchedules);

                        // Marking the entry Added makes the context insert DataSource as a new row
                        // rather than update one, even though it came from the server and not from
                        // a query.
                        DatabaseContext.Entry(DataSource).State = EntityState.Added;

                        SaveDataBegin?.Invoke(this, null);
                        await SaveGSTR6Data();
                        SaveDataCompleted?.Invoke(this, null);
                    }
                    else
                    {
                        // With no stored auto-filled copy, the server response is saved as it is,
                        // with no carry-over.
                        DataSource = txnResp.RespObj;

                        await SetUploadFlag(lstAutoFillSchedules);

                        DatabaseContext.Entry(DataSource).State = EntityState.Added;

                        SaveDataBegin?.Invoke(this, null);
                        await SaveGSTR6Data();
                        SaveDataCompleted?.Invoke(this, null);

                    }
                }

                // Raised after both success and failure, but not when an exception was thrown
                // above.
                AutoFillCompleted?.Invoke(this, txnResp);
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
            }
            this.InProgress = false;

        }

        /// <summary>
        /// Saves the current data, then uploads the checked schedules for FilingPeriod, unless the
        /// return is filed or submitted. The confirmation warns that only records with a blank
        /// upload flag are sent. On success, the schedules are flagged, a return-status record
        /// holding the reference ID is added and saved, and the data is saved again.
        /// </summary>
        private async void btnUploadGSTR6_DropDownClosed(object sender, RoutedEventArgs e)
        {
            try
            {
                // Saving happens before the status and selection checks, so the current grid
                // contents are persisted even when the upload is then refused.
                SaveDataBegin?.Invoke(sender, e);
                await SaveGSTR6Data();
                SaveDataCompleted?.Invoke(sender, e);

                // Uses the same substring test as ReturnStatusCallBack, so a filed or submitted
                // return cannot be uploaded again from here.
                if (ReturnStatus?.Contains("Return Filed") == true || ReturnStatus?.Contains("Submitted") == true)
                {
                    MessageBox.Show("You can not upload data now because your Return Status is " + (ReturnStatus ?? ""));
                    return;
                }

                CheckListBox statkeholder = (sender as DropDownButtonAdv).Content as CheckListBox;

                // An empty selection stops here with a message, and nothing is sent.
                if (statkeholder.SelectedItems.Count == 0)
                {
                    MessageBox.Show("You have not selected any option for uploading Invoice Data");
                    return;
                }

                lstUploadSchedules = new List<string>();
                foreach (CheckListBoxItem item in statkeholder.SelectedItems)
                {
                    lstUploadSchedules.Add(item.Content.ToString());
                }

                // Validation is offered only when it has not been completed. Answering No skips it
                // and goes straight to the upload prompt.
                if (blnDataValidationCompleted == false)
                {
                    if (MessageBox.Show("Software Data Validation not done. Do you want to continue with data validation? ", "Data Validation", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        await ValidateData(true);

                        // The fixed 2.5 s pause runs before ValidationErrorList is read; its Count
                        // then decides whether to ask about skipping errors.
                        await Task.Delay(2500);

                        if (this.ValidationErrorList.Count > 0)
                        {
                            if (MessageBox.Show("Error Found in Software Data Validation. Do you want to continue upload by skipping the software validation error?", "Upload Data", MessageBoxButton.YesNo, MessageBoxImage.Error) == MessageBoxResult.No)
                            {
                                return;
                            }
                        }
                    }
                }

                // Copies the bound DataSource into the _DataSource field before the upload call.
                _DataSource = DataSource;

                if (MessageBox.Show("Do you want to upload the data? Note: Records with Software Upload Flag  blank will be uploaded. Records already marked as uploaded will not be consider for upload. ", "Upload Data", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    ProgressPanel.apiLastAction = "";
                    this.InProgress = true;

                    ProgressPanel.progressText = "Generating Json for Upload...";

                    TxnRespWithTransAndRefID txnResp = await this.UplaodDataAsync(GstSession, FilingPeriod, false);

                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;

                    if (txnResp.IsSuccess)
                    {
                        // Subscribers hear of the upload before the flags and status are saved, so
                        // they see the response even if the later saves throw.
                        UploadDataCompleted?.Invoke(this, txnResp);

                        await SetUploadFlag(lstUploadSchedules);

                        // Describes this upload for the return-status list: client, GSTIN, period,
                        // form name and the reference ID returned by the upload.
                        ReturnStatusModel returnStatusModel = new ReturnStatusModel();
                        returnStatusModel.ClientId = TaxPayerID;
                        returnStatusModel.GSTIN = GSTIN;
                        returnStatusModel.TransID = txnResp.TransactionID;
                        returnStatusModel.FilingPeriod = FilingPeriod;
                        returnStatusModel.FormName = "GSTR6";
                        returnStatusModel.RefID = txnResp.ReferenceID;
                        returnStatusModel.TransID = GstSession.TxnID;

                        // With no status collection, the record is dropped but the status save
                        // below still runs.
                        DataSourceReturnStatus?.Add(returnStatusModel);
                        selectedTabIndex = 1;
                        SaveReturnStatusDataBegin?.Invoke(this, null);
                        await SaveReturnStatusData();
                        SaveReturnStatusDataCompleted?.Invoke(this, null);

                        // A second data save, run after SetUploadFlag has been applied to the
                        // uploaded schedules.
                        SaveDataBegin?.Invoke(sender, e);
                        await SaveGSTR6Data();
                        SaveDataCompleted?.Invoke(sender, e);

                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
            }
            // The reset sits after the catch, so the busy state ends on success, failure or
            // exception. The early returns above leave before InProgress was set.
            this.InProgress = false;

        }

        #endregion


    }
}
