/*
 * Exposes the control's bindable state as dependency-property wrappers and holds the static change
 * callbacks that react to it. Each callback casts the changed object to GSTR1AUpload and then
 * recomputes derived values, toggles visibility or editing on schedule grids and declaration
 * controls, or starts save and load routines. The filing-period and view-mode callbacks first save
 * pending edits (return status, then GSTR-1A data) when IsFormDataChanged is set, and then reload
 * unless LoadEventOnlyOnButtonClick is set. The shared flag blnPreventLoadDataEvent lets
 * DataSourceCallBack assign ViewMode without ViewModeCallBack saving or reloading. The signing
 * properties keep SignID in step with the sign type and the authorised person's details.
 */
#region Namespaces
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.IO.Compression;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Xml.Serialization;
using EvviTo.Core;
using EvviTo.API;
using Syncfusion.XlsIO;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.DocToPDFConverter;
using Syncfusion.Pdf;
using System.Security.Cryptography;
using Syncfusion.Data.Extensions;
using Syncfusion.Windows.Shared;
using System.Windows.Controls;

#endregion

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1AUpload.xaml
    /// </summary>
    public partial class GSTR1AUpload : ApiUCBase
    {
        #region Dependancy Properties

       

        /// <summary>
        /// Recomputes LicenseVersion from LicenseYear, FY and the current LicenseVersion, then
        /// shows txtNote only when the result is false and collapses it otherwise.
        /// </summary>
        private static void LicenseYearCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR1AUpload ctrl = (GSTR1AUpload)d;

            // The current LicenseVersion is passed in as the third argument, and the returned
            // value overwrites it.
            ctrl.LicenseVersion = Shared.CheckFYLicenseAvailable(ctrl.LicenseYear, ctrl.FY, ctrl.LicenseVersion);

            if (ctrl.LicenseVersion == false)
            {
                ctrl.txtNote.Visibility = Visibility.Visible;
            }
            else
            {
                ctrl.txtNote.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// The value "00" gets special handling in MonthCallBack: no filing period is derived from
        /// it.
        /// </summary>
        public string Month
        {
            get { return (string)GetValue(MonthProperty); }
            set { SetValue(MonthProperty, value); }
        }

        
        /// <summary>
        /// For any month other than "00", derives FilingPeriod from Month and FY. A "00" month
        /// leaves FilingPeriod unchanged. In both cases blnDataValidationCompleted is cleared, so
        /// validation has to run again for the new month.
        /// </summary>
        private static void MonthCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR1AUpload ctrl = (GSTR1AUpload)d;

            if (ctrl.Month != "00")
            {
                // Assigning FilingPeriod goes through its dependency property, so any change
                // handling on that property starts from this assignment.
                ctrl.FilingPeriod = Shared.GetReturnFilingPeriod(ctrl.Month, ctrl.FY);
            }

            ctrl.blnDataValidationCompleted = false;
        }

        public string FilingPeriod
        {
            get { return (string)GetValue(FilingPeriodProperty); }
            set { SetValue(FilingPeriodProperty, value); }
        }

        /// <summary>
        /// Reacts to a new period in these steps: it decides whether the e-commerce schedules
        /// apply, sets grid editability, saves pending edits, reloads data, and picks the HSN
        /// layout, declaration controls and license notes. Each save is awaited before the next
        /// step, so a reload cannot start while a save is still running. FY must begin with four
        /// digits, because Substring(0, 4) or Convert.ToInt16 throws otherwise.
        /// </summary>
        private static async void FilingPeriodCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR1AUpload ctrl = (GSTR1AUpload)d;
            // Worked cases: FY "2023-2024" with Month "02" is true; FY "2024-2025" gives 2024 >
            // 2023, so true; FY "2022-2023" with Month "01" is false.
            if ((ctrl.FY == "2023-2024" &&
                (ctrl.Month is "01" or "02" or "03"))
                || Convert.ToInt16(ctrl.FY.Substring(0, 4)) > 2023)
            {
                ctrl.IsEcomScheduleVisible = true;
            }
            else
            {
                ctrl.IsEcomScheduleVisible = false;
            }

            // A null ReturnStatus makes both checks non-true, so it counts as not filed. When the
            // status contains "Return Filed" or "Submitted", the grids keep whatever editability
            // they already had.
            if (ctrl?.ReturnStatus?.Contains("Return Filed") != true
                && ctrl?.ReturnStatus?.Contains("Submitted") != true)
            {
                // All twelve e-commerce grids become editable only for the corporate version when
                // the e-commerce schedules apply. In every other case they are locked.
                if (ctrl.IsCorporateVersion == true && ctrl.IsEcomScheduleVisible)
                {
                    ctrl.sfSupEcoSec52.AllowEditing = true;
                    ctrl.sfSupEcoSec9Of5.AllowEditing = true;
                    ctrl.sfSupEcoASec52.AllowEditing = true;
                    ctrl.sfSupEcoASec9Of5.AllowEditing = true;
                    ctrl.sfEcomB2binv.AllowEditing = true;
                    ctrl.sfEcomB2bainv.AllowEditing = true;
                    ctrl.sfEcomB2cinv.AllowEditing = true;
                    ctrl.sfEcomB2cainv.AllowEditing = true;
                    ctrl.sfEcomUrp2binv.AllowEditing = true;
                    ctrl.sfEcomUrp2bainv.AllowEditing = true;
                    ctrl.sfEcomUrp2cinv.AllowEditing = true;
                    ctrl.sfEcomUrp2cainv.AllowEditing = true;
                }
                else
                {
                    ctrl.sfSupEcoSec52.AllowEditing = false;
                    ctrl.sfSupEcoSec9Of5.AllowEditing = false;
                    ctrl.sfSupEcoASec52.AllowEditing = false;
                    ctrl.sfSupEcoASec9Of5.AllowEditing = false;
                    ctrl.sfEcomB2binv.AllowEditing = false;
                    ctrl.sfEcomB2bainv.AllowEditing = false;
                    ctrl.sfEcomB2cinv.AllowEditing = false;
                    ctrl.sfEcomB2cainv.AllowEditing = false;
                    ctrl.sfEcomUrp2binv.AllowEditing = false;
                    ctrl.sfEcomUrp2bainv.AllowEditing = false;
                    ctrl.sfEcomUrp2cinv.AllowEditing = false;
                    ctrl.sfEcomUrp2cainv.AllowEditing = false;
                }
            }

            // Return status is saved before GSTR-1A data, and each save is bracketed by its Begin
            // and Completed events so listeners can track progress.
            if (ctrl.IsFormDataChanged == true)
            {
                ctrl.SaveReturnStatusDataBegin?.Invoke(ctrl, null);
                await ctrl.SaveReturnStatusData();
                ctrl.SaveReturnStatusDataCompleted?.Invoke(ctrl, null);

                ctrl.SaveDataBegin?.Invoke(ctrl, null);
                await ctrl.SaveGSTR1AData();
                ctrl.SaveDataCompleted?.Invoke(ctrl, null);
            }

            // The loads are started without awaiting. Token details are loaded only for the
            // corporate version.
            if (ctrl.LoadEventOnlyOnButtonClick == false)
            {
                ctrl.LoadDataBegin?.Invoke(ctrl, new EventArgs());
                ctrl.LoadGSTR1AData();
                ctrl.LoadReturnStatusDataBegin?.Invoke(ctrl, new EventArgs());
                ctrl.LoadReturnStatusData();
                if (ctrl.IsCorporateVersion == true)
                {

                    ctrl.LoadTokenDetailsData();
                }
            }
            // Chooses the HSN layout. Worked cases: FY "2024-2025" gives 2024 <= 2024, so the
            // first branch runs. FY "2025-2026" with FilingPeriod "042025" also takes the first
            // branch. FY "2025-2026" with another period takes the else branch when
            // IsHSNBifurcationInR1andR1AImplementedInProduction is true, and the first branch when
            // it is false.
            if (Convert.ToInt16(ctrl.FY.Substring(0, 4)) <= 2024 || ctrl.FilingPeriod == "042025" || !ctrl.IsHSNBifurcationInR1andR1AImplementedInProduction)
            {
                // A sandbox ASP (the name is matched case-insensitively through ToUpper) shows
                // HSNDetailsFromFeb2025 for FY "2023-2024" outside months 04–06 and for any later
                // FY. For example, sandbox with FY "2023-2024" and Month "07" shows that grid.
                if (ctrl.GstSession is not null && ctrl?.GstSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true && ((ctrl?.FY == "2023-2024" && ctrl?.Month != "04" && ctrl?.Month != "05" && ctrl?.Month != "06") || Convert.ToInt16(ctrl?.FY.Substring(0, 4)) > 2023))
                {
                    ctrl.HSNDetailsNew.Visibility = Visibility.Collapsed;
                    ctrl.HSNDetailsFromFeb2025.Visibility = Visibility.Visible;
                    ctrl.imgValidateHSNSummary.Visibility = Visibility.Visible;
                }
                else
                {
                    // && binds tighter than ||, so this reads as (FY "2021-2022" and Month not
                    // "04") or start year above 2021. FY "2021-2022" with Month "04", or FY
                    // "2020-2021", collapses all three HSN controls.
                    if (ctrl.FY == "2021-2022" && ctrl.Month != "04" || Convert.ToInt16(ctrl.FY.Substring(0, 4)) > 2021)
                    {
                        ctrl.HSNDetailsNew.Visibility = Visibility.Visible;
                        ctrl.imgValidateHSNSummary.Visibility = Visibility.Visible;
                        ctrl.HSNDetailsFromFeb2025.Visibility = Visibility.Collapsed;

                    }
                    else
                    {
                        ctrl.HSNDetailsNew.Visibility = Visibility.Collapsed;
                        ctrl.imgValidateHSNSummary.Visibility = Visibility.Collapsed;
                        ctrl.HSNDetailsFromFeb2025.Visibility = Visibility.Collapsed;
                    }
                }
            }
            else
            {
                ctrl.HSNDetailsNew.Visibility = Visibility.Collapsed;
                ctrl.HSNDetailsFromFeb2025.Visibility = Visibility.Visible;
                ctrl.imgValidateHSNSummary.Visibility = Visibility.Visible;
            }
            // Declaration controls appear from FY 2025 onward, except for the three listed
            // periods. A sandbox ASP with a start year above 2024 shows them even for those
            // periods. For example, FY "2025-2026" with "072025" shows them, and with "052025"
            // they stay hidden unless the ASP is a sandbox.
            if ((Convert.ToInt16(ctrl.FY.Substring(0, 4)) > 2024 && ctrl.FilingPeriod != "042025" && ctrl.FilingPeriod != "052025" && ctrl.FilingPeriod != "062025") || (ctrl.GstSession is not null && ctrl?.GstSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true && Convert.ToInt16(ctrl.FY.Substring(0, 4)) > 2024))
            {
                ctrl.btnGetDeclaration.Visibility = Visibility.Visible;
                ctrl.imgGetDeclaration.Visibility = Visibility.Visible;

                ctrl.btnViewGSTR1ADeclaration.Visibility = Visibility.Visible;

                ctrl.btnConfirmDeclaration.Visibility = Visibility.Visible;
                ctrl.imgConfirmDeclaration.Visibility = Visibility.Visible;
                ctrl.TabGstr1ADeclaration.Visibility = Visibility.Visible;
            }
            else
            {

                ctrl.btnGetDeclaration.Visibility = Visibility.Collapsed;
                ctrl.imgGetDeclaration.Visibility = Visibility.Collapsed;

                ctrl.btnViewGSTR1ADeclaration.Visibility = Visibility.Collapsed;

                ctrl.btnConfirmDeclaration.Visibility = Visibility.Collapsed;
                ctrl.imgConfirmDeclaration.Visibility = Visibility.Collapsed;
                ctrl.TabGstr1ADeclaration.Visibility = Visibility.Collapsed;
            }
            // License notes for tables 14, 14A, 15 and 15A are hidden for the corporate version
            // and shown otherwise.
            if (ctrl.IsCorporateVersion == true)
            {
                ctrl.LicNoteTable14.Visibility = Visibility.Collapsed;
                ctrl.LicNoteTable14A.Visibility = Visibility.Collapsed;
                ctrl.LicNoteTable15.Visibility = Visibility.Collapsed;
                ctrl.LicNoteTable15A.Visibility = Visibility.Collapsed;
            }
            else
            {
                ctrl.LicNoteTable14.Visibility = Visibility.Visible;
                ctrl.LicNoteTable14A.Visibility = Visibility.Visible;
                ctrl.LicNoteTable15.Visibility = Visibility.Visible;
                ctrl.LicNoteTable15A.Visibility = Visibility.Visible;
            }
        }

        public string ViewMode
        {
            get { return (string)GetValue(ViewModeProperty); }
            set { SetValue(ViewModeProperty, value); }
        }
        /// <summary>
        /// Restyles the view for the new mode. Unless loading is suppressed, it then saves pending
        /// edits and reloads, in the same order as FilingPeriodCallBack.
        /// </summary>
        private static async void ViewModeCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR1AUpload ctrl = (GSTR1AUpload)d;
            // Old and new values are compared as strings, so an unchanged mode, or null replaced
            // by null, exits before any restyling or reload.
            if(e.NewValue?.ToString() == e.OldValue?.ToString())
            {
                return;
            }

            // The two named modes show taxpayer actions and get their own group-area style and
            // combo colour. Any other value, including null, hides taxpayer actions and uses the
            // default style. FindResource throws if a style key is absent from the application
            // resources.
            switch (ctrl.ViewMode)
            {
                case "Download Data":
                    ctrl.GroupAreaBackground = Application.Current.FindResource("GroupDropAreaStyleYellow") as Style;
                    ctrl.HideTaxPayerAction = false;
                    ctrl.cboViewMode.Background = Brushes.Yellow;
                    break;
                case "Reconcilation Data":
                    ctrl.GroupAreaBackground = Application.Current.FindResource("GroupDropAreaStyleBlue") as Style;
                    ctrl.HideTaxPayerAction = false;
                    ctrl.cboViewMode.Background = Brushes.PaleTurquoise;
                    break;
                default:
                    ctrl.GroupAreaBackground = Application.Current.FindResource("GroupDropAreaStyleDefault") as Style;
                    ctrl.HideTaxPayerAction = true;
                    // The default combo background is parsed from a hex colour string through
                    // BrushConverter.
                    var converter = new System.Windows.Media.BrushConverter();
                    var brush = (Brush)converter.ConvertFromString("#FFBF93F3");
                    ctrl.cboViewMode.Background = brush;
                    break;
            }

            // This is skipped while blnPreventLoadDataEvent is true, which DataSourceCallBack
            // arranges when it assigns ViewMode from freshly supplied data.
            if (ctrl.blnPreventLoadDataEvent == false)
            {
                if (ctrl.IsFormDataChanged == true)
                {
                    ctrl.SaveReturnStatusDataBegin?.Invoke(ctrl, null);
                    await ctrl.SaveReturnStatusData();
                    ctrl.SaveReturnStatusDataCompleted?.Invoke(ctrl, null);

                    ctrl.SaveDataBegin?.Invoke(ctrl, null);
                    await ctrl.SaveGSTR1AData();
                    ctrl.SaveDataCompleted?.Invoke(ctrl, null);
                }

                if (ctrl.LoadEventOnlyOnButtonClick == false)
                {
                    ctrl.LoadDataBegin?.Invoke(ctrl, new EventArgs());
                    ctrl.LoadGSTR1AData();
                    ctrl.LoadReturnStatusDataBegin?.Invoke(ctrl, new EventArgs());
                    ctrl.LoadReturnStatusData();

                    if (ctrl.IsCorporateVersion == true)
                    {
                        ctrl.LoadTokenDetailsData();
                    }
                }
            }
        }

        public GSTR1Context DatabaseContext
        {
            get { return (GSTR1Context)GetValue(DatabaseContextProperty); }
            set { SetValue(DatabaseContextProperty, value); }
        }

        /// <summary>
        /// Reloads GSTR-1A data for the new context. It sets blnPreventLoadDataEvent and does not
        /// clear it; DataSourceCallBack resets it to false after applying its view mode.
        /// </summary>
        private static async void DatabaseContextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR1AUpload ctrl = (GSTR1AUpload)d;
            ctrl.blnPreventLoadDataEvent = true;
            ctrl.LoadDataBegin?.Invoke(ctrl, new EventArgs());
            ctrl.LoadGSTR1AData();
        }

        public MasterContext SearchTaxPayerDBContext
        {
            get { return (MasterContext)GetValue(SearchTaxPayerDBContextProperty); }
            set { SetValue(SearchTaxPayerDBContextProperty, value); }
        }

        public ReturnStatusContext DatabaseReturnStatusContext
        {
            get { return (ReturnStatusContext)GetValue(DatabaseReturnStatusContextProperty); }
            set { SetValue(DatabaseReturnStatusContextProperty, value); }
        }

        /// <summary>
        /// Reloads return status for the new context, plus token details for the corporate version.
        /// </summary>
        private static async void DatabaseReturnStatusContextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR1AUpload ctrl = (GSTR1AUpload)d;
            ctrl.LoadReturnStatusDataBegin?.Invoke(ctrl, new EventArgs());
            ctrl.LoadReturnStatusData();
            if (ctrl.IsCorporateVersion == true)
            {

                ctrl.LoadTokenDetailsData();
            }
        }

        public Gstr1 DataSource
        {
            get { return (Gstr1)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        /// <summary>
        /// Applies the incoming data's ViewMode with the prevent flag raised, so ViewModeCallBack
        /// only restyles and does not save or reload the data that has just arrived. A null new
        /// value leaves ViewMode unchanged.
        /// </summary>
        private static void DataSourceCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR1AUpload ctrl = (GSTR1AUpload)d;
            ctrl.blnPreventLoadDataEvent = true;
            if (e.NewValue != null)
            {
                ctrl.ViewMode = ((Gstr1)e.NewValue).ViewMode;
            }
            ctrl.blnPreventLoadDataEvent = false;
            // The summary is rebuilt only while the first tab is selected. SummaryLoadCallNo is
            // incremented before each such load.
            if (ctrl.MainTab.SelectedIndex == 0)
            {
                ctrl.SummaryLoadCallNo = ctrl.SummaryLoadCallNo + 1;
                // A null checkbox counts as unchecked, because each state is compared with "==
                // true".
                ctrl.LoadSummary(ctrl.chkIncludeRejectPending?.IsChecked == true, ctrl.chkIncludeRCMRecord?.IsChecked == true, ctrl.chkDataScheduleOnly?.IsChecked == true);
            }
        }

        public Gstr1Return DataSourceReturn
        {
            get { return (Gstr1Return)GetValue(DataSourceReturnProperty); }
            set { SetValue(DataSourceReturnProperty, value); }
        }

        public ObservableCollection<ReturnStatusModel> DataSourceReturnStatus
        {
            get { return (ObservableCollection<ReturnStatusModel>)GetValue(DataSourceReturnStatusProperty); }
            set { SetValue(DataSourceReturnStatusProperty, value); }
        }

        public ObservableCollection<DownloadTokenDetailModel> DataSourceTokenDetails
        {
            get { return (ObservableCollection<DownloadTokenDetailModel>)GetValue(DataSourceTokenDetailsProperty); }
            set { SetValue(DataSourceTokenDetailsProperty, value); }
        }

        public ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail> GstrErrorDetails
        {
            get { return (ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail>)GetValue(GstrErrorDetailsProperty); }
            set { SetValue(GstrErrorDetailsProperty, value); }
        }

        /// <summary>
        /// When true, the period and view-mode callbacks save return status and GSTR-1A data before
        /// reloading.
        /// </summary>
        public bool IsFormDataChanged
        {
            get { return (bool)GetValue(IsFormDataChangedProperty); }
            set { SetValue(IsFormDataChangedProperty, value); }
        }

        public bool LogUploadDownloadJson
        {
            get { return (bool)GetValue(LogUploadDownloadJsonProperty); }
            set { SetValue(LogUploadDownloadJsonProperty, value); }
        }

        public bool HideTaxPayerAction
        {
            get { return (bool)GetValue(HideTaxPayerActionProperty); }
            set { SetValue(HideTaxPayerActionProperty, value); }
        }

        /// <summary>
        /// When true, the period and view-mode callbacks skip their automatic reloads.
        /// </summary>
        public bool LoadEventOnlyOnButtonClick
        {
            get { return (bool)GetValue(LoadEventOnlyOnButtonClickProperty); }
            set { SetValue(LoadEventOnlyOnButtonClickProperty, value); }
        }

        public int selectedTabIndex
        {
            get { return (int)GetValue(selectedTabIndexProperty); }
            set { SetValue(selectedTabIndexProperty, value); }
        }


        public int NumberOfTransactionsSupported
        {
            get { return (int)GetValue(NumberOfTransactionsSupportedProperty); }
            set { SetValue(NumberOfTransactionsSupportedProperty, value); }
        }

        public int NumberOfTransactions
        {
            get { return (int)GetValue(NumberOfTransactionsProperty); }
            set { SetValue(NumberOfTransactionsProperty, value); }
        }

        public bool IsCorporateVersion
        {
            get { return (bool)GetValue(IsCorporateVersionProperty); }
            set { SetValue(IsCorporateVersionProperty, value); }
        }

        /// <summary>
        /// When false, FilingPeriodCallBack keeps the older HSN layout choice even for FY 2025
        /// onward.
        /// </summary>
        public bool IsHSNBifurcationInR1andR1AImplementedInProduction
        {
            get { return (bool)GetValue(IsHSNBifurcationInR1andR1AImplementedInProductionProperty); }
            set { SetValue(IsHSNBifurcationInR1andR1AImplementedInProductionProperty, value); }
        }

        public bool LicenseVersion
        {
            get { return (bool)GetValue(LicenseVersionProperty); }
            set { SetValue(LicenseVersionProperty, value); }
        }


        public string SignType
        {
            get { return (string)GetValue(SignTypeProperty); }
            set { SetValue(SignTypeProperty, value); }
        }

        /// <summary>
        /// Sets the signer label and SignID by sign type, matched case-insensitively. ESIGN takes
        /// the Aadhaar number. EVC and every other value, including DSC and null, take the PAN. An
        /// unchanged value exits early.
        /// </summary>
        private static void SignTypeCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR1AUpload ctrl = (GSTR1AUpload)d;

            if (e.NewValue?.ToString() == e.OldValue?.ToString())
            {
                return;
            }

            switch (ctrl.SignType?.ToUpper())
            {
                case "ESIGN":
                    ctrl.signIDDesc = "Auth. Person Aadhar No.";
                    ctrl.SignID = ctrl.AuthPersonAadhaar;
                    break;
                case "EVC":
                    ctrl.signIDDesc = "Auth. Person PAN";
                    ctrl.SignID = ctrl.AuthPersonPAN;
                    break;
                default:
                    ctrl.signIDDesc = "Auth. Person PAN";
                    ctrl.SignID = ctrl.AuthPersonPAN;
                    break;
            }
        }

        public ObservableCollection<ListAuthPersonItem> AuthSignatory
        {
            get { return (ObservableCollection<ListAuthPersonItem>)GetValue(AuthSignatoryProperty); }
            set { SetValue(AuthSignatoryProperty, value); }
        }
        public string SignID
        {
            get { return (string)GetValue(SignIDProperty); }
            set { SetValue(SignIDProperty, value); }
        }

        public string EVCOTP
        {
            get { return (string)GetValue(EVCOTPProperty); }
            set { SetValue(EVCOTPProperty, value); }
        }
        public string BranchName
        {
            get { return (string)GetValue(BranchNameProperty); }
            set { SetValue(BranchNameProperty, value); }
        }
        public string Constitution
        {
            get { return (string)GetValue(ConstitutionProperty); }
            set { SetValue(ConstitutionProperty, value); }
        }
        private string AuthName
        {
            get { return (string)GetValue(AuthNameProperty); }
            set { SetValue(AuthNameProperty, value); }
        }
        public string AuthPersonName
        {
            get { return (string)GetValue(AuthPersonNameProperty); }
            set { SetValue(AuthPersonNameProperty, value); }
        }

        /// <summary>
        /// Selects the signatory combo entry whose value matches the current SignID.
        /// </summary>
        private static void AuthPersonNameCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR1AUpload ctrl = (GSTR1AUpload)d;
            ctrl.cboSignName.SelectedValue = ctrl.SignID;
        }

        /// <summary>
        /// Looks up the selected signatory by Name in AuthSignatory and takes the first match's
        /// PAN, Designation and Name. With duplicate names, the first entry wins; with no match,
        /// each value becomes null. SignID is set to the PAN whatever SignType currently holds.
        /// </summary>
        private void PANFromName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cboSignName.SelectedItem == null)
                return;

            SignID = AuthSignatory?.Where(x => x.Name == ((ListAuthPersonItem)cboSignName.SelectedItem).Name).Select(x => x.PAN).FirstOrDefault();
            AuthDesignation = AuthSignatory.Where(x => x.Name == ((ListAuthPersonItem)cboSignName.SelectedItem).Name).Select(x => x.Designation).FirstOrDefault();
            AuthName = AuthSignatory.Where(x => x.Name == ((ListAuthPersonItem)cboSignName.SelectedItem).Name).Select(x => x.Name).FirstOrDefault();
        }

        public string AuthPersonPAN
        {
            get { return (string)GetValue(AuthPersonPANProperty); }
            set { SetValue(AuthPersonPANProperty, value); }
        }

        /// <summary>
        /// Copies the new PAN into SignID only when SignType is exactly "DSC" or "EVC"; the
        /// comparison is case-sensitive, unlike SignTypeCallBack.
        /// </summary>
        private static void AuthPANCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR1AUpload ctrl = (GSTR1AUpload)d;
            if (ctrl.SignType == "DSC" || ctrl.SignType == "EVC")
            {
                ctrl.SignID = ctrl.AuthPersonPAN;
            }
        }

        public string AuthPersonAadhaar
        {
            get { return (string)GetValue(AuthPersonAadhaarProperty); }
            set { SetValue(AuthPersonAadhaarProperty, value); }
        }

        /// <summary>
        /// Copies the new Aadhaar number into SignID only when SignType is exactly "ESign"; the
        /// ordinal comparison means other casings leave SignID unchanged.
        /// </summary>
        private static void AuthPersonAadhaarCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR1AUpload ctrl = (GSTR1AUpload)d;
            if (ctrl.SignType == "ESign")
            {
                ctrl.SignID = ctrl.AuthPersonAadhaar;
            }
        }

        public string RegistrationDate
        {
            get { return (string)GetValue(RegistrationDateProperty); }
            set { SetValue(RegistrationDateProperty, value); }
        }

        public string SummaryAsOnDate
        {
            get { return (string)GetValue(SummaryAsOnDateProperty); }
            set { SetValue(SummaryAsOnDateProperty, value); }
        }

        public string ReturnAckNo
        {
            get { return (string)GetValue(ReturnAckNoProperty); }
            set { SetValue(ReturnAckNoProperty, value); }
        }
        /// <summary>
        /// FilingPeriodCallBack reads this text for "Return Filed" or "Submitted" to decide whether
        /// e-commerce grid editability may change.
        /// </summary>
        public string ReturnStatus
        {
            get { return (string)GetValue(ReturnStatusProperty); }
            set { SetValue(ReturnStatusProperty, value); }
        }
        #endregion //Dependancy Properties

    }

}
