/*
 * Holds the events, dependency-property wrappers and handlers for the GSTR-1 upload control's
 * signatory, dates, return status and reconciliation data. Signatory selection and the PAN and
 * Aadhaar callbacks write SignID, and which value wins depends on SignType. ReturnStatusCallBack
 * reads ReturnStatus and locks or unlocks the turnover boxes and every schedule grid together. The
 * save button saves return status first and return data second, wrapping each in begin and
 * completed events, then rebuilds the transaction count, totals and blank rows. The Loaded handler
 * copies filing period and FY into the session, and the return button raises OpenGSTR1Return with
 * a form-info snapshot.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GenerateUDIN;
using Newtonsoft.Json.Linq;
using Syncfusion.Data.Extensions;
using Syncfusion.XlsIO;
using System.Data;
using System.Windows.Threading;
using System.Data.Entity.Validation;
using EvviTo.API;
using System.Data.Entity;
using EvviTo.Controls.Common;
using static EvviTo.Core.SharedModel;
using EvviTo.Core;
using static EvviTo.Core.Gstr1;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// GSTR-1 Upload Controller UI
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {

        #region "E-EVENTS"
        public event EventHandler SendWhatsApp;
        #endregion

        #region "P-PROPERTIES"

        /// <summary>
        /// Copies PAN, designation and name of the chosen signatory from AuthSignatory into SignID,
        /// AuthDesignation and AuthName, matching on Name. The selected item is cast to
        /// ListAuthPersonItem, so the combo must hold only that type. If AuthSignatory is null, all
        /// three properties become null through the null-conditional.
        /// </summary>
        private void PANFromName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // With nothing selected, for example after the combo is cleared, the previous
            // signatory values are kept rather than reset.
            if (cboSignName.SelectedItem == null)
            {
                return;
            }

            // Each of the three queries scans the list separately and takes the first match. If
            // two entries share the name "A", all three values come from the first "A" entry. If
            // no entry matches, all three become null.
            this.SignID = AuthSignatory?.Where(x => x.Name == ((ListAuthPersonItem)cboSignName.SelectedItem).Name).Select(x => x.PAN).FirstOrDefault();
            this.AuthDesignation = AuthSignatory?.Where(x => x.Name == ((ListAuthPersonItem)cboSignName.SelectedItem).Name).Select(x => x.Designation).FirstOrDefault();
            this.AuthName = AuthSignatory?.Where(x => x.Name == ((ListAuthPersonItem)cboSignName.SelectedItem).Name).Select(x => x.Name).FirstOrDefault();
        }

        /// <summary>
        /// Gets/Sets gst Authorized Signtory PAN
        /// </summary>
        public string AuthPersonPAN
        {
            get { return (string)GetValue(AuthPersonPANProperty); }
            set { SetValue(AuthPersonPANProperty, value); }
        }

        /// <summary>
        /// Copies the PAN into SignID only for the DSC and EVC sign types. Under ESign a PAN change
        /// leaves SignID alone, so the Aadhaar value written by AuthPersonAadhaarCallBack is kept.
        /// </summary>
        private static void AuthPANCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The direct cast requires d to be a GSTR1Upload, and any other dependency object
            // throws here.
            GSTR1Upload userControl = (GSTR1Upload)d;
            // The comparison is exact and case-sensitive, so a SignType of "dsc" or "Evc" does not
            // update SignID.
            if (userControl.SignType == "DSC" || userControl.SignType == "EVC")
            {
                userControl.SignID = userControl.AuthPersonPAN;
            }
        }

        /// <summary>
        /// Gets/Sets gst Authorized Signtory Aadhaar
        /// </summary>
        public string AuthPersonAadhaar
        {
            get { return (string)GetValue(AuthPersonAadhaarProperty); }
            set { SetValue(AuthPersonAadhaarProperty, value); }
        }

        /// <summary>
        /// Mirrors the PAN callback: the Aadhaar becomes SignID only when SignType is exactly
        /// "ESign", and any other type leaves SignID untouched.
        /// </summary>
        private static void AuthPersonAadhaarCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR1Upload userControl = (GSTR1Upload)d;
            if (userControl.SignType == "ESign")
            {
                userControl.SignID = userControl.AuthPersonAadhaar;
            }
        }

        /// <summary>
        /// Gets/Sets gst registration date
        /// </summary>

        public string RegistrationDate
        {
            // Kept as a string, so no date parsing or validation happens in this wrapper.
            get { return (string)GetValue(RegistrationDateProperty); }
            set { SetValue(RegistrationDateProperty, value); }
        }


        /// <summary>
        /// Gets/Sets summary date
        /// </summary>

        public string SummaryAsOnDate
        {
            get { return (string)GetValue(SummaryAsOnDateProperty); }
            set { SetValue(SummaryAsOnDateProperty, value); }
        }

        #endregion

        #region "Return Status Dependency props"

        /// <summary>
        /// ARN
        /// </summary>
        /// 
        public string ReturnAckNo
        {
            get { return (string)GetValue(ReturnAckNoProperty); }
            set { SetValue(ReturnAckNoProperty, value); }
        }

        /// <summary>
        /// Decides editability from the control's current ReturnStatus rather than from the change
        /// arguments. Each call rewrites every flag, so the last status to arrive determines the
        /// lock state.
        /// </summary>
        private static void ReturnStatusCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {

            GSTR1Upload userControl = (GSTR1Upload)d;
            // Substring match, case-sensitive: "Return Filed on portal" or "Submitted" locks the
            // grids, but "submitted" does not. A null status makes both tests false and falls to
            // the editable branch.
            if (userControl?.ReturnStatus?.Contains("Return Filed") == true ||
                userControl?.ReturnStatus?.Contains("Submitted") == true)
            {
                //set the flag to which disables editing of the grid element
                userControl.txtCurrAgrTurnover.IsReadOnly = true;
                // Both turnover text boxes are locked along with the grids, so a filed or
                // submitted return keeps its turnover figures as well.
                userControl.txtAgrTurnover.IsReadOnly = true;


                // This list of grids is repeated in the editable branch below. A new schedule grid
                // has to be added to both branches, or it keeps whatever editing state it last
                // had.
                userControl.sfb2binv.AllowEditing = false;
                userControl.sfb2bainv.AllowEditing = false;
                userControl.sfb2clinv.AllowEditing = false;
                userControl.sfb2clainv.AllowEditing = false;
                userControl.sfb2csinv.AllowEditing = false;
                userControl.sfb2csainv.AllowEditing = false;
                userControl.sfAT.AllowEditing = false;
                userControl.sfATA.AllowEditing = false;
                userControl.sfcdninv.AllowEditing = false;
                userControl.sfcdnainv.AllowEditing = false;
                userControl.sfcdnurinv.AllowEditing = false;
                userControl.sfcdnurainv.AllowEditing = false;
                userControl.sfDocIssue.AllowEditing = false;
                userControl.sfHSNSummary.AllowEditing = false;
                userControl.sfHSNSummaryNew.AllowEditing = false;
                userControl.sfHSNB2BSummaryNew.AllowEditing = false;
                userControl.sfHSNB2CSummaryNew.AllowEditing = false;
                userControl.sfnil.AllowEditing = false;
                userControl.sfTxpd.AllowEditing = false;
                userControl.sfTxpda.AllowEditing = false;
                userControl.sfexpinv.AllowEditing = false;
                userControl.sfexpainv.AllowEditing = false;
                userControl.sfSupEcoSec52.AllowEditing = false;
                userControl.sfSupEcoSec9Of5.AllowEditing = false;
                userControl.sfSupEcoASec52.AllowEditing = false;
                userControl.sfSupEcoASec9Of5.AllowEditing = false;
                userControl.sfEcomB2binv.AllowEditing = false;
                userControl.sfEcomB2bainv.AllowEditing = false;
                userControl.sfEcomB2cinv.AllowEditing = false;
                userControl.sfEcomB2cainv.AllowEditing = false;
                userControl.sfEcomUrp2binv.AllowEditing = false;
                userControl.sfEcomUrp2bainv.AllowEditing = false;
                userControl.sfEcomUrp2cinv.AllowEditing = false;
                userControl.sfEcomUrp2cainv.AllowEditing = false;
            }
            else
            {
                //set the flag to which enables editing of the grid element
                userControl.txtCurrAgrTurnover.IsReadOnly = false;
                userControl.txtAgrTurnover.IsReadOnly = false;

                // Unlocking restores editing for the standard schedules unconditionally. The
                // e-commerce grids are handled separately below.
                userControl.sfb2binv.AllowEditing = true;
                userControl.sfb2bainv.AllowEditing = true;
                userControl.sfb2clinv.AllowEditing = true;
                userControl.sfb2clainv.AllowEditing = true;
                userControl.sfb2csinv.AllowEditing = true;
                userControl.sfb2csainv.AllowEditing = true;
                userControl.sfAT.AllowEditing = true;
                userControl.sfATA.AllowEditing = true;
                userControl.sfcdninv.AllowEditing = true;
                userControl.sfcdnainv.AllowEditing = true;
                userControl.sfcdnurinv.AllowEditing = true;
                userControl.sfcdnurainv.AllowEditing = true;
                userControl.sfDocIssue.AllowEditing = true;
                userControl.sfHSNSummary.AllowEditing = true;
                userControl.sfHSNSummaryNew.AllowEditing = true;
                userControl.sfHSNB2BSummaryNew.AllowEditing = true;
                userControl.sfHSNB2CSummaryNew.AllowEditing = true;
                userControl.sfnil.AllowEditing = true;
                userControl.sfTxpd.AllowEditing = true;
                userControl.sfTxpda.AllowEditing = true;
                userControl.sfexpinv.AllowEditing = true;
                userControl.sfexpainv.AllowEditing = true;
                // E-commerce grids become editable only when both IsCorporateVersion and
                // IsEcomScheduleVisible are true. For example, a corporate version with the
                // schedule hidden still keeps them locked on an unfiled return.
                if (userControl.IsCorporateVersion && userControl.IsEcomScheduleVisible)
                {
                    userControl.sfSupEcoSec52.AllowEditing = true;
                    userControl.sfSupEcoSec9Of5.AllowEditing = true;
                    userControl.sfSupEcoASec52.AllowEditing = true;
                    userControl.sfSupEcoASec9Of5.AllowEditing = true;
                    userControl.sfEcomB2binv.AllowEditing = true;
                    userControl.sfEcomB2bainv.AllowEditing = true;
                    userControl.sfEcomB2cinv.AllowEditing = true;
                    userControl.sfEcomB2cainv.AllowEditing = true;
                    userControl.sfEcomUrp2binv.AllowEditing = true;
                    userControl.sfEcomUrp2bainv.AllowEditing = true;
                    userControl.sfEcomUrp2cinv.AllowEditing = true;
                    userControl.sfEcomUrp2cainv.AllowEditing = true;
                }
                else
                {
                    // These grids are set to false explicitly so that a status change from filed
                    // back to unfiled does not leave them in an editable state when the e-commerce
                    // schedule is not available.
                    userControl.sfSupEcoSec52.AllowEditing = false;
                    userControl.sfSupEcoSec9Of5.AllowEditing = false;
                    userControl.sfSupEcoASec52.AllowEditing = false;
                    userControl.sfSupEcoASec9Of5.AllowEditing = false;
                    userControl.sfEcomB2binv.AllowEditing = false;
                    userControl.sfEcomB2bainv.AllowEditing = false;
                    userControl.sfEcomB2cinv.AllowEditing = false;
                    userControl.sfEcomB2cainv.AllowEditing = false;
                    userControl.sfEcomUrp2binv.AllowEditing = false;
                    userControl.sfEcomUrp2bainv.AllowEditing = false;
                    userControl.sfEcomUrp2cinv.AllowEditing = false;
                    userControl.sfEcomUrp2cainv.AllowEditing = false;
                }
            }
        }

  
        /// <summary>
        /// Private wrapper over signIDDescProperty, read and written only from inside this control.
        /// </summary>
        private string signIDDesc
        {
            get { return (string)GetValue(signIDDescProperty); }
            set { SetValue(signIDDescProperty, value); }
        }




        /// <summary>
        /// DataSourceDownloadB2B
        /// </summary>
        public ObservableCollection<B2BInv> DataSourceDownloadB2B
        {
            // These collection properties are dependency properties, so assigning a new collection
            // updates any bound view. Changes to the items of an ObservableCollection raise
            // CollectionChanged without reassignment.
            get { return (ObservableCollection<B2BInv>)GetValue(DataSourceDownloadB2BProperty); }
            set { SetValue(DataSourceDownloadB2BProperty, value); }
        }

        /// <summary>
        /// DataSourceDownloadCDN
        /// </summary>
        public ObservableCollection<CreditDebitRegistredDealer> DataSourceDownloadCDN
        {
            get { return (ObservableCollection<CreditDebitRegistredDealer>)GetValue(DataSourceDownloadCDNProperty); }
            set { SetValue(DataSourceDownloadCDNProperty, value); }
        }
        /// <summary>
        /// DataSourceSavedDataB2B
        /// </summary>
        public ObservableCollection<B2BInv> DataSourceSavedDataB2B
        {
            // Pairs with DataSourceDownloadB2B. Both hold B2BInv rows, which lets them be compared
            // row for row.
            get { return (ObservableCollection<B2BInv>)GetValue(DataSourceSavedDataB2BProperty); }
            set { SetValue(DataSourceSavedDataB2BProperty, value); }
        }

        /// <summary>
        /// DataSourceSavedDataCDN
        /// </summary>
        public ObservableCollection<CreditDebitRegistredDealer> DataSourceSavedDataCDN
        {
            get { return (ObservableCollection<CreditDebitRegistredDealer>)GetValue(DataSourceSavedDataCDNProperty); }
            set { SetValue(DataSourceSavedDataCDNProperty, value); }
        }

        /// <summary>
        /// B2BMatchData
        /// </summary>
        public ObservableCollection<B2BInv> B2BMatchData
        {
            // The four B2B result sets below (match, mismatch, not in saved, not in download)
            // share the B2BInv type with the two source collections. Rows can therefore move
            // between them without conversion.
            get { return (ObservableCollection<B2BInv>)GetValue(B2BMatchDataProperty); }
            set { SetValue(B2BMatchDataProperty, value); }
        }

        /// <summary>
        /// B2BMismatchData
        /// </summary>
        public ObservableCollection<B2BInv> B2BMismatchData
        {
            get { return (ObservableCollection<B2BInv>)GetValue(B2BMismatchDataProperty); }
            set { SetValue(B2BMismatchDataProperty, value); }
        }

        /// <summary>
        /// B2BNotInSavedData
        /// </summary>
        public ObservableCollection<B2BInv> B2BNotInSavedData
        {
            get { return (ObservableCollection<B2BInv>)GetValue(B2BNotInSavedDataProperty); }
            set { SetValue(B2BNotInSavedDataProperty, value); }
        }
        /// <summary>
        /// B2BNotInDownloadData
        /// </summary>
        public ObservableCollection<B2BInv> B2BNotInDownloadData
        {
            get { return (ObservableCollection<B2BInv>)GetValue(B2BNotInDownloadDataProperty); }
            set { SetValue(B2BNotInDownloadDataProperty, value); }
        }

        /// <summary>
        /// CDNMatchData
        /// </summary>
        public ObservableCollection<CreditDebitRegistredDealer> CDNMatchData
        {
            // The CDN result sets mirror the B2B ones but hold CreditDebitRegistredDealer rows,
            // pairing with DataSourceDownloadCDN and DataSourceSavedDataCDN.
            get { return (ObservableCollection<CreditDebitRegistredDealer>)GetValue(CDNMatchDataProperty); }
            set { SetValue(CDNMatchDataProperty, value); }
        }

        /// <summary>
        /// CDNMismatchData
        /// </summary>
        public ObservableCollection<CreditDebitRegistredDealer> CDNMismatchData
        {
            get { return (ObservableCollection<CreditDebitRegistredDealer>)GetValue(CDNMismatchDataProperty); }
            set { SetValue(CDNMismatchDataProperty, value); }
        }

        /// <summary>
        /// CDNNotInSavedData
        /// </summary>
        public ObservableCollection<CreditDebitRegistredDealer> CDNNotInSavedData
        {
            get { return (ObservableCollection<CreditDebitRegistredDealer>)GetValue(CDNNotInSavedDataProperty); }
            set { SetValue(CDNNotInSavedDataProperty, value); }
        }
        /// <summary>CDNNotInDownloadData
        /// </summary>
        public ObservableCollection<CreditDebitRegistredDealer> CDNNotInDownloadData
        {
            get { return (ObservableCollection<CreditDebitRegistredDealer>)GetValue(CDNNotInDownloadDataProperty); }
            set { SetValue(CDNNotInDownloadDataProperty, value); }
        }


        #endregion

        #region "P-EVENTS"
        /// <summary>
        /// Event to notify data saving begin
        /// </summary>
        public event EventHandler SaveDataBegin;

        /// <summary>
        /// Event to notify data saving complete
        /// </summary>
        public event EventHandler SaveDataCompleted;

        /// <summary>
        /// Event to notify data loading start
        /// </summary>
        public event EventHandler LoadDataBegin;

        /// <summary>
        /// Event to notify data loading complete
        /// </summary>
        public event EventHandler LoadDataCompleted;

        /// <summary>
        /// Event to notify financial year changed
        /// </summary>
        public event EventHandler FYChanged;

        /// <summary>
        /// Event to notify return status download is complete
        /// </summary>
        public event EventHandler CheckReturnStatusCompleted;

        /// <summary>
        /// Event to notify return status saving begin
        /// </summary>
        public event EventHandler SaveReturnStatusDataBegin;

        /// <summary>
        /// Event to notify return status saving complete
        /// </summary>
        public event EventHandler SaveReturnStatusDataCompleted;

        /// <summary>
        /// Event to notify data loading start
        /// </summary>
        public event EventHandler LoadReturnStatusDataBegin;

        /// <summary>
        /// Event to notify data loading complete
        /// </summary>
        public event EventHandler LoadReturnStatusDataCompleted;

        /// <summary>
        /// Event to notify downloading data completed
        /// </summary>
        public event EventHandler DownloadDataCompleted;

        /// <summary>
        /// Event to notify opening the GSTR-1 return
        /// </summary>
        public event EventHandler OpenGSTR1Return;

        /// <summary>
        /// Event to notify data uploading on portal
        /// </summary>
        public event EventHandler UploadGstr1OnPortal;

        /// <summary>
        /// Event to notify uploading data compeleted
        /// </summary>
        public event EventHandler UploadDataCompleted;

        /// <summary>
        /// Event to notify submit GSTR1 completed
        /// </summary>
        public event EventHandler SubmitGSTR1Completed;

        /// <summary>
        /// Event to notify file GSTR1 data completed
        /// </summary>
        public event EventHandler FileGstr1DataCompleted;

        /// <summary>
        /// Event to notify get ARN
        /// </summary>
        public event EventHandler LoadReturnAckNo;

        /// <summary>
        /// Event to notify month changed
        /// </summary>
        public event EventHandler MonthChanged;

        /// <summary>
        /// Event to notify My Client mode changed
        /// </summary>
        public event EventHandler ViewModeChanged;
        #endregion

        #region "EF methods"
        /// <summary>
        /// Async void click handler: the await points let the UI stay responsive while the saves
        /// run. Subscribers to the begin and completed events run on the calling thread, before and
        /// after each await.
        /// </summary>
        private async void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // "00" is the month value the message calls All. Saving needs a single month, so
                // the method returns before any event fires or any save starts.
                if (Month == "00")
                {
                    MessageBox.Show("Select Return Filing Month other than All.");
                    return;
                }
                // The return status is saved before the return data, and each save is wrapped in
                // its own begin and completed events. Both saves catch their own errors and show
                // them in the progress panel, so a failed save does not stop the events below.
                SaveReturnStatusDataBegin?.Invoke(sender, e);
                await SaveReturnStatusData();
                SaveReturnStatusDataCompleted?.Invoke(sender, e);

                SaveDataBegin?.Invoke(sender, e);
                await SaveGSTR1Data();
                SaveDataCompleted?.Invoke(sender, e);

                // Runs only after both saves finish. The count is recomputed across all schedules,
                // then totals are reloaded, and blank rows are appended last, each call taking
                // this control as its argument.
                this.NumberOfTransactions = this.GetCountOfTotalTransactionsInAllSchedules();
                LoadTotal(this);
                AddBlankRows(this);
            }
            catch (Exception ex)
            {
                // The handler is async void, so any exception that is not caught here would end up
                // on the dispatcher. Only an event handler or the rebuild of count, totals and
                // blank rows can throw here, and such an error is logged only.
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Does nothing when GstSession is null. WPF can raise Loaded more than once, for instance
        /// when the control is re-added to a visual tree, and each time FilingPeriod and FY
        /// overwrite the session's values.
        /// </summary>
        private void ApiUCBase_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.GstSession != null)
            {
                GstSession.ReturnPeriod = this.FilingPeriod;
                this.GstSession.ReturnFilingFY = this.FY;
            }
        }

        private void GSTR1Return_Click(object sender, RoutedEventArgs e)
        {
            // Snapshots the taxpayer, GSTIN, month and FY as they are at click time. Later changes
            // to these properties do not reach handlers that keep this object. TPFormInfo is
            // passed where EventHandler expects EventArgs, so it must derive from EventArgs.
            var cmpInfo = new TPFormInfo
            {
                FormName = "GSTR-1 Return",
                TaxPayerID = this.TaxPayerID,
                TaxPayerName = this.TaxPayerName,
                GSTIN = this.GSTIN,
                SelMonth = this.Month,
                SelYear = this.FY,
                TradeName = this.TradeName,
                LicenseYear = this.LicenseYear,
            };
            // Sender is the control rather than the clicked button. With no subscriber the
            // null-conditional makes the click a no-op.
            OpenGSTR1Return?.Invoke(this, cmpInfo);
        }
        #endregion
    }
}
