/*
 * Partial piece of the GSTR-1A upload control: it declares the notifications the control raises to
 * its host and wraps the dependency properties that hold the B2B and CDN row collections.
 * ReturnStatusCallBack locks or unlocks the turnover boxes and every schedule grid from the
 * current ReturnStatus text. The e-commerce grids also depend on the corporate-version and
 * e-commerce visibility flags. btnSave_Click saves the return status and then the GSTR-1A data,
 * raising a Begin/Completed pair around each await, and then refreshes counts, totals and blank
 * rows. ApiUCBase_Loaded pushes the period and FY into the session, and GSTR1Return_Click asks the
 * host to open the return form.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using static EvviTo.Core.Gstr1;
using static EvviTo.Core.SharedModel;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1AUpload : ApiUCBase
    {
        #region Global Declaration  
        /// <summary>
        /// Notifications for the hosting screen; the generic ones carry the portal transaction
        /// response as their event data, so handlers receive it without casting.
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
        public event EventHandler<TxnResp> DownloadDataCompleted;
        public event EventHandler OpenGSTR1AReturn;
        public event EventHandler UploadGstr1AOnPortal;
        public event EventHandler<TxnRespWithTransAndRefID> UploadDataCompleted;
        public event EventHandler<TxnRespWithTransAndRefID> SubmitGSTR1ACompleted;
        public event EventHandler<TxnRespWithRefAck> FileGstr1ADataCompleted;
        public event EventHandler LoadReturnAckNo;
        public event EventHandler MonthChanged;
        public event EventHandler ViewModeChanged;

        /// <summary>
        /// Static change callback: it ignores e and re-reads ReturnStatus from the control, so the
        /// result depends only on the current value. The hard cast throws InvalidCastException if d
        /// is any other type.
        /// </summary>
        private static void ReturnStatusCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR1AUpload d1 = (GSTR1AUpload)d;
            // Matching is case-sensitive and by substring, so "Submitted to portal" locks the form
            // but "submitted" does not. A null ReturnStatus makes both tests false and falls
            // through to the unlocking branch.
            if (d1?.ReturnStatus?.Contains("Return Filed") == true || d1?.ReturnStatus?.Contains("Submitted") == true)
            {
                // Filed or submitted: both turnover boxes become read-only and every grid,
                // e-commerce ones included, stops allowing edits whatever the corporate or
                // e-commerce flags say.
                d1.txtCurrAgrTurnover.IsReadOnly = true;
                d1.txtAgrTurnover.IsReadOnly = true;
                d1.sfb2binv.AllowEditing = false;
                d1.sfb2bainv.AllowEditing = false;
                d1.sfb2clinv.AllowEditing = false;
                d1.sfb2clainv.AllowEditing = false;
                d1.sfb2csinv.AllowEditing = false;
                d1.sfb2csainv.AllowEditing = false;
                d1.sfAT.AllowEditing = false;
                d1.sfATA.AllowEditing = false;
                d1.sfcdninv.AllowEditing = false;
                d1.sfcdnainv.AllowEditing = false;
                d1.sfcdnurinv.AllowEditing = false;
                d1.sfcdnurainv.AllowEditing = false;
                d1.sfDocIssue.AllowEditing = false;
                d1.sfHSNSummaryNew.AllowEditing = false;
                d1.sfHSNB2BSummaryNew.AllowEditing = false;
                d1.sfHSNB2CSummaryNew.AllowEditing = false;
                d1.sfnil.AllowEditing = false;
                d1.sfTxpd.AllowEditing = false;
                d1.sfTxpda.AllowEditing = false;
                d1.sfexpinv.AllowEditing = false;
                d1.sfexpainv.AllowEditing = false;
                d1.sfSupEcoSec52.AllowEditing = false;
                d1.sfSupEcoSec9Of5.AllowEditing = false;
                d1.sfSupEcoASec52.AllowEditing = false;
                d1.sfSupEcoASec9Of5.AllowEditing = false;
                d1.sfEcomB2binv.AllowEditing = false;
                d1.sfEcomB2bainv.AllowEditing = false;
                d1.sfEcomB2cinv.AllowEditing = false;
                d1.sfEcomB2cainv.AllowEditing = false;
                d1.sfEcomUrp2binv.AllowEditing = false;
                d1.sfEcomUrp2bainv.AllowEditing = false;
                d1.sfEcomUrp2cinv.AllowEditing = false;
                d1.sfEcomUrp2cainv.AllowEditing = false;
            }
            else
            {
                // Not filed: the turnover boxes and all non-e-commerce grids are unlocked
                // unconditionally.
                d1.txtCurrAgrTurnover.IsReadOnly = false;
                d1.txtAgrTurnover.IsReadOnly = false;
                d1.sfb2binv.AllowEditing = true;
                d1.sfb2bainv.AllowEditing = true;
                d1.sfb2clinv.AllowEditing = true;
                d1.sfb2clainv.AllowEditing = true;
                d1.sfb2csinv.AllowEditing = true;
                d1.sfb2csainv.AllowEditing = true;
                d1.sfAT.AllowEditing = true;
                d1.sfATA.AllowEditing = true;
                d1.sfcdninv.AllowEditing = true;
                d1.sfcdnainv.AllowEditing = true;
                d1.sfcdnurinv.AllowEditing = true;
                d1.sfcdnurainv.AllowEditing = true;
                d1.sfDocIssue.AllowEditing = true;
                d1.sfHSNSummaryNew.AllowEditing = true;
                d1.sfHSNB2BSummaryNew.AllowEditing = true;
                d1.sfHSNB2CSummaryNew.AllowEditing = true;
                d1.sfnil.AllowEditing = true;
                d1.sfTxpd.AllowEditing = true;
                d1.sfTxpda.AllowEditing = true;
                d1.sfexpinv.AllowEditing = true;
                d1.sfexpainv.AllowEditing = true;
                // E-commerce grids become editable only when both flags are true. For example, a
                // corporate version with the e-commerce schedule hidden goes to the else branch
                // and stays locked.
                if (d1.IsCorporateVersion && d1.IsEcomScheduleVisible)
                {
                    d1.sfSupEcoSec52.AllowEditing = true;
                    d1.sfSupEcoSec9Of5.AllowEditing = true;
                    d1.sfSupEcoASec52.AllowEditing = true;
                    d1.sfSupEcoASec9Of5.AllowEditing = true;
                    d1.sfEcomB2binv.AllowEditing = true;
                    d1.sfEcomB2bainv.AllowEditing = true;
                    d1.sfEcomB2cinv.AllowEditing = true;
                    d1.sfEcomB2cainv.AllowEditing = true;
                    d1.sfEcomUrp2binv.AllowEditing = true;
                    d1.sfEcomUrp2bainv.AllowEditing = true;
                    d1.sfEcomUrp2cinv.AllowEditing = true;
                    d1.sfEcomUrp2cainv.AllowEditing = true;
                }
                else
                {
                    // Explicitly set false rather than left alone, so a grid unlocked by an
                    // earlier status change does not stay editable once a flag turns off.
                    d1.sfSupEcoSec52.AllowEditing = false;
                    d1.sfSupEcoSec9Of5.AllowEditing = false;
                    d1.sfSupEcoASec52.AllowEditing = false;
                    d1.sfSupEcoASec9Of5.AllowEditing = false;
                    d1.sfEcomB2binv.AllowEditing = false;
                    d1.sfEcomB2bainv.AllowEditing = false;
                    d1.sfEcomB2cinv.AllowEditing = false;
                    d1.sfEcomB2cainv.AllowEditing = false;
                    d1.sfEcomUrp2binv.AllowEditing = false;
                    d1.sfEcomUrp2bainv.AllowEditing = false;
                    d1.sfEcomUrp2cinv.AllowEditing = false;
                    d1.sfEcomUrp2cainv.AllowEditing = false;
                }
            }
        }

        #endregion

        #region Parameters

        /// <summary>
        /// Private wrapper over its dependency property; reads and writes go through
        /// GetValue/SetValue, not a backing field.
        /// </summary>
        private string signIDDesc
        {
            get { return (string)base.GetValue(signIDDescProperty); }
            set { base.SetValue(signIDDescProperty, value); }
        }

        /// <summary>
        /// Assigning any of these wrappers replaces the whole collection through the dependency
        /// property system, which bindings observe. Adding or removing items in the existing
        /// collection never calls the setter, so only ObservableCollection change notifications
        /// fire then.
        /// </summary>
        public ObservableCollection<B2BInv> DataSourceDownloadB2B
        {
            get { return (ObservableCollection<B2BInv>)base.GetValue(DataSourceDownloadB2BProperty); }
            set { base.SetValue(DataSourceDownloadB2BProperty, value); }
        }

        public ObservableCollection<CreditDebitRegistredDealer> DataSourceDownloadCDN
        {
            get { return (ObservableCollection<CreditDebitRegistredDealer>)base.GetValue(DataSourceDownloadCDNProperty); }
            set { base.SetValue(DataSourceDownloadCDNProperty, value); }
        }
        public ObservableCollection<B2BInv> DataSourceSavedDataB2B
        {
            get { return (ObservableCollection<B2BInv>)base.GetValue(DataSourceSavedDataB2BProperty); }
            set { base.SetValue(DataSourceSavedDataB2BProperty, value); }
        }
        public ObservableCollection<CreditDebitRegistredDealer> DataSourceSavedDataCDN
        {
            get { return (ObservableCollection<CreditDebitRegistredDealer>)base.GetValue(DataSourceSavedDataCDNProperty); }
            set { base.SetValue(DataSourceSavedDataCDNProperty, value); }
        }
        /// <summary>
        /// B2B and CDN each have a parallel set of four result collections (match, mismatch and the
        /// two "not in" sets), all typed like their source collections, so one row type flows
        /// through both the inputs and the results.
        /// </summary>
        public ObservableCollection<B2BInv> B2BMatchData
        {
            get { return (ObservableCollection<B2BInv>)base.GetValue(B2BMatchDataProperty); }
            set { base.SetValue(B2BMatchDataProperty, value); }
        }
        public ObservableCollection<B2BInv> B2BMismatchData
        {
            get { return (ObservableCollection<B2BInv>)base.GetValue(B2BMismatchDataProperty); }
            set { base.SetValue(B2BMismatchDataProperty, value); }
        }
        public ObservableCollection<B2BInv> B2BNotInSavedData
        {
            get { return (ObservableCollection<B2BInv>)base.GetValue(B2BNotInSavedDataProperty); }
            set { base.SetValue(B2BNotInSavedDataProperty, value); }
        }
        public ObservableCollection<B2BInv> B2BNotInDownloadData
        {
            get { return (ObservableCollection<B2BInv>)base.GetValue(B2BNotInDownloadDataProperty); }
            set { base.SetValue(B2BNotInDownloadDataProperty, value); }
        }
        public ObservableCollection<CreditDebitRegistredDealer> CDNMatchData
        {
            get { return (ObservableCollection<CreditDebitRegistredDealer>)base.GetValue(CDNMatchDataProperty); }
            set { base.SetValue(CDNMatchDataProperty, value); }
        }
        public ObservableCollection<CreditDebitRegistredDealer> CDNMismatchData
        {
            get { return (ObservableCollection<CreditDebitRegistredDealer>)base.GetValue(CDNMismatchDataProperty); }
            set { base.SetValue(CDNMismatchDataProperty, value); }
        }
        public ObservableCollection<CreditDebitRegistredDealer> CDNNotInSavedData
        {
            get { return (ObservableCollection<CreditDebitRegistredDealer>)base.GetValue(CDNNotInSavedDataProperty); }
            set { base.SetValue(CDNNotInSavedDataProperty, value); }
        }
        public ObservableCollection<CreditDebitRegistredDealer> CDNNotInDownloadData
        {
            get { return (ObservableCollection<CreditDebitRegistredDealer>)base.GetValue(CDNNotInDownloadDataProperty); }
            set { base.SetValue(CDNNotInDownloadDataProperty, value); }
        }
        #endregion

        #region Events  

        /// <summary>
        /// async void handler: every failure is caught below and only logged, so the user sees no
        /// error. Any step after the failing one does not run.
        /// </summary>
        private async void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // "00" is the All selection according to the message. Saving is refused for it
                // because the save needs a single filing month.
                if (Month == "00")
                {
                    MessageBox.Show("Select Return Filing Month other than All.");
                    return;
                }

                // The return status is saved before the GSTR-1A data. If SaveReturnStatusData
                // throws, its Completed event is never raised and the data save is skipped, so the
                // host sees a Begin without a matching Completed.
                SaveReturnStatusDataBegin?.Invoke(sender, e);
                await SaveReturnStatusData();
                SaveReturnStatusDataCompleted?.Invoke(sender, e);

                SaveDataBegin?.Invoke(sender, e);
                // SaveDataCompleted fires only after the await finishes without throwing, so hosts
                // can use the pair to show and hide progress.
                await SaveGSTR1AData();
                SaveDataCompleted?.Invoke(sender, e);

                // The transaction count is recomputed only after both saves succeed, so a failed
                // save leaves the previous count in place.
                NumberOfTransactions = GetCountOfTotalTransactionsInAllSchedules();

                // Totals are computed before AddBlankRows appends empty rows to the grids. In this
                // order, totals come from the saved rows alone.
                LoadTotal(this);

                AddBlankRows(this);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

        }
        /// <summary>
        /// If GstSession is null when the control loads, nothing is pushed and the session keeps
        /// whatever period and FY it already had.
        /// </summary>
        private void ApiUCBase_Loaded(object sender, RoutedEventArgs e)
        {
            if (GstSession != null)
            {
                // FilingPeriod and FY are copied once at load time. Later changes to them are not
                // written to the session by this handler.
                GstSession.ReturnPeriod = FilingPeriod;
                GstSession.ReturnFilingFY = FY;
            }
        }
        private void GSTR1Return_Click(object sender, RoutedEventArgs e)
        {
            // Snapshot of the taxpayer and the selected month and FY, built at click time so the
            // host opens the form for the current selection.
            TPFormInfo info = new TPFormInfo
            {
                FormName = "GSTR-1A Return",
                TaxPayerID = TaxPayerID,
                TaxPayerName = TaxPayerName,
                GSTIN = GSTIN,
                SelMonth = Month,
                SelYear = FY,
                TradeName = TradeName,
                LicenseYear = LicenseYear
            };
            // TPFormInfo is passed as the EventArgs argument, which compiles only because it
            // derives from EventArgs. Handlers must cast e to read it. With no subscribers the
            // click does nothing.
            OpenGSTR1AReturn?.Invoke(this, info);
        }
        #endregion
    }
}
