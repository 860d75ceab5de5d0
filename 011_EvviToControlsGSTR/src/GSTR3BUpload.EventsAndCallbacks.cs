/*
 * Keeps the GSTR-3B upload control's screen, saved data and signing details in step when its bound
 * properties change. When FilingPeriod or ViewMode changes, unsaved edits (IsFormDataChanged) are
 * saved first: return status synchronously, then the GSTR3B data awaited. After that the screen is
 * adjusted, and the GSTR3B data and return status are reloaded. Each save and load step is wrapped
 * in its Begin/Completed event pair. The shared blnPreventLoadDataEvent flag lets
 * DatabaseContextCallBack and DataSourceCallBack change state without ViewModeCallBack starting
 * another save and reload. Exceptions in the callbacks are logged through Logger.Error, or
 * swallowed, and never reach the caller.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Syncfusion.Windows.Tools.Controls;
using EvviTo.Core;
using Microsoft.Win32;
using Newtonsoft.Json;
using Syncfusion.XlsIO;
using EvviTo.API;
using System.Data.Entity;
using EvviTo.Controls.Common;
using Application = System.Windows.Application;
using CheckBox = System.Windows.Controls.CheckBox;
using Cursor = System.Windows.Input.Cursor;
using Cursors = System.Windows.Input.Cursors;
using Syncfusion.DocIO.DLS;
using Syncfusion.Pdf;
using Syncfusion.UI.Xaml.Grid;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR3BUpload.xaml
    /// </summary>
    public partial class GSTR3BUpload : ApiUCBase
    {
        #region Events
        /// <summary>
        /// Raised in Begin/Completed pairs around each save and load step in this class. The
        /// callbacks pass the control as sender; btnSave_Click passes its own sender and routed
        /// args.
        /// </summary>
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
        public event EventHandler MonthChanged;
        /// <summary>
        /// These typed events carry the API response object as their argument rather than plain
        /// EventArgs.
        /// </summary>
        public event EventHandler<TxnRespWithObj<GSTR3B>> DownloadDataCompleted;
        public event EventHandler<TxnRespWithObj<GSTR3B.ITCCashBalanceDetails>> GetITCCashBalanceCompleted;
        public event EventHandler PayTaxOnGSTPortal;
        public event EventHandler PayChallanOnGSTPortal;
        public event EventHandler SendWhatsApp;
        public event EventHandler LoadReturnAckNo;
        public event EventHandler<TxnRespWithTransAndRefID> UploadDataCompleted;
        public event EventHandler<TxnRespWithRefAck> FileGstr3BCompleted;
        public event EventHandler<TxnRespWithTransAndRefID> SubmitGSTR3BCompleted;
        #endregion Events

        #region Dependency Properties

        #region FilingPeriod Methods
        /// <summary>
        /// Runs on every FilingPeriod change. As async void, an exception after the await is still
        /// caught by the surrounding try and logged, so callers never see failures.
        /// </summary>
        private async static void FilingPeriodCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                GSTR3BUpload usrCtrl = (GSTR3BUpload)d;

                // Pending edits are saved before anything is reloaded. The return status is saved
                // synchronously, then the GSTR3B data is awaited, so both finish before the
                // period's data is loaded below.
                if (usrCtrl.IsFormDataChanged == true)
                {
                    usrCtrl.SaveReturnStatusDataBegin?.Invoke(usrCtrl, null);
                    usrCtrl.SaveReturnStatusData();
                    usrCtrl.SaveReturnStatusDataCompleted?.Invoke(usrCtrl, null);

                    usrCtrl.SaveDataBegin?.Invoke(usrCtrl, null);
                    await usrCtrl.SaveGSTR3BData(); // The save should be happen before read data to avoid problems,
                    usrCtrl.SaveDataCompleted?.Invoke(usrCtrl, null);
                }

                // The unregistered-detail grid is locked when FY starts after 2024, except for
                // FilingPeriod 042025, 052025 and 062025. For example, FY 2025-2026 with 072025
                // gives 2025 > 2024 and no listed period, so the grid is disabled; 052025 stays
                // editable. A null FY falls back to "0", which leaves the grid enabled.
                if (Convert.ToInt16(usrCtrl?.FY?.Substring(0, 4) ?? "0") > 2024 && !(usrCtrl.FilingPeriod == "042025" || usrCtrl.FilingPeriod == "052025" || usrCtrl.FilingPeriod == "062025"))
                {
                    usrCtrl.sfUnregDetail.IsEnabled = false;
                    usrCtrl.sfUnregDetail.AllowEditing = false;
                }
                else
                {
                    usrCtrl.sfUnregDetail.IsEnabled = true;
                    usrCtrl.sfUnregDetail.AllowEditing = true;
                }
                // && binds tighter than ||, so this reads as (FY 2022-2023 and Month not 04-07) or
                // FY start year > 2022. For example, 2022-2023 with Month 08 gets the newer Table
                // 4 labels, Month 05 keeps the older ones, and 2023-2024 always gets the newer
                // ones.
                if (usrCtrl.FY == "2022-2023" &&
                    (usrCtrl.Month != "04" && usrCtrl.Month != "05" && usrCtrl.Month != "06" && usrCtrl.Month != "07")
                    || Convert.ToInt16(usrCtrl.FY.Substring(0, 4)) > 2022)
                {
                    usrCtrl.lbl4B1.Text = "1. As per rules 38,42 and 43 of CGST Rules and Section 17(5) ";
                    usrCtrl.lbl4D.Text = "D. Other Details ";
                    usrCtrl.lbl4D1.Text = "1.  ITC reclaimed which was reversed under Table 4(B)(2) in earlier tax period ";
                    usrCtrl.lbl4D2.Text = "2. Ineligible ITC under section 16(4) and ITC restricted due to PoS provisions";

                    usrCtrl.NoteForRreclaimITC.Visibility = Visibility.Visible;
                }
                else
                {
                    // Older label set for periods before the switch. The reclaim note is hidden
                    // because table 4D1 does not describe reclaimed ITC here.
                    usrCtrl.lbl4B1.Text = "1. As per rules 42,43 of CGST Rules ";
                    usrCtrl.lbl4D.Text = "D. Ineligible ITC ";
                    usrCtrl.lbl4D1.Text = "1. As per section 17(5) ";
                    usrCtrl.lbl4D2.Text = "2. Others ";

                    usrCtrl.NoteForRreclaimITC.Visibility = Visibility.Collapsed;
                }
                // The highlight moves from lbl4B2 to lbl4D2 for FY 2022 months 01-03 and for every
                // FY from 2023. For example, 2022-2023 with Month 02 turns 4D2 blue, while Month
                // 12 keeps 4B2 blue.
                if ((Convert.ToInt32(usrCtrl.FY.Substring(0, 4)) == 2022 && (usrCtrl.Month == "01" || usrCtrl.Month == "02" || usrCtrl.Month == "03")) || Convert.ToInt32(usrCtrl.FY.Substring(0, 4)) >= 2023)
                {
                    usrCtrl.lbl4D2.Foreground = Brushes.Blue;
                    usrCtrl.lbl4B2.Foreground = Brushes.Black;
                }
                else
                {
                    usrCtrl.lbl4D2.Foreground = Brushes.Black;
                    usrCtrl.lbl4B2.Foreground = Brushes.Blue;
                }

                // Loading starts only after the labels and grid state are set. LoadGSTR3BData is
                // not awaited, and the return status is loaded after it in the same order every
                // time.
                usrCtrl.LoadDataBegin?.Invoke(usrCtrl, new EventArgs());

                usrCtrl.LoadGSTR3BData();

                usrCtrl.LoadDataCompleted?.Invoke(usrCtrl, new EventArgs());

                usrCtrl.LoadReturnStatusDataBegin?.Invoke(usrCtrl, new EventArgs());

                usrCtrl.LoadReturnStatusData();

                usrCtrl.LoadReturnStatusDataCompleted?.Invoke(usrCtrl, new EventArgs());
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #endregion FilingPeriod Methods

        #region ViewMode Methods
        /// <summary>
        /// Restyles the control for the chosen view mode and, unless blnPreventLoadDataEvent is
        /// set, saves pending edits and reloads.
        /// </summary>
        private async static void ViewModeCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                GSTR3BUpload usrCtrl = (GSTR3BUpload)d;
                
                // Values are compared as strings, so reassigning the same mode skips both
                // restyling and reloading.
                if (e.NewValue?.ToString() ==  e.OldValue?.ToString())
                    return;

                // Download Data mode shows the liability breakup and chooses ITC columns from
                // ReturnStatus. With Return Filed, ITC utilized is shown and balance is hidden.
                // With Submit, both are hidden. Otherwise, including a null status, balance after
                // setoff is shown.
                if (usrCtrl.ViewMode == "Download Data")
                {
                    usrCtrl.GroupAreaBackground = Application.Current.FindResource("GroupDropAreaStyleYellow") as Style;
                    usrCtrl.cboViewMode.Background = Brushes.Yellow;

                    // The switch value is a bool?, so a null ReturnStatus gives null and falls to
                    // default, as false does.
                    switch (usrCtrl?.ReturnStatus?.Contains("Return Filed"))
                    {
                        case true:
                            usrCtrl.ItcUtilizedAfterReturnFileVisibility = Visibility.Visible;
                            usrCtrl.BalanceItcAfterSetoffVisibility = Visibility.Collapsed;
                            break;
                        default:
                            usrCtrl.ItcUtilizedAfterReturnFileVisibility = Visibility.Collapsed;
                            switch (usrCtrl?.ReturnStatus?.Contains("Submit"))
                            {
                                case true:
                                    usrCtrl.BalanceItcAfterSetoffVisibility = Visibility.Collapsed;
                                    break;
                                default:
                                    usrCtrl.BalanceItcAfterSetoffVisibility = Visibility.Visible;
                                    break;
                            }
                            break;
                    }
                    
                    usrCtrl.taxTaxLiabilityBreakup.Visibility = Visibility.Visible;
                }
                else
                {
                    // Any other mode hides both ITC columns and the liability breakup and uses the
                    // default group style with a fixed brush. The visibility rules match those in
                    // ReturnStatusCallBack, so the result does not depend on which property
                    // changes first.
                    usrCtrl.BalanceItcAfterSetoffVisibility = Visibility.Collapsed;
                    usrCtrl.ItcUtilizedAfterReturnFileVisibility = Visibility.Collapsed;
                    usrCtrl.GroupAreaBackground = Application.Current.FindResource("GroupDropAreaStyleDefault") as Style;

                    BrushConverter bc = new BrushConverter();
                    Brush brush = (Brush)bc.ConvertFromString("#FFBF93F3");
                    usrCtrl.cboViewMode.Background = brush;
                    
                    usrCtrl.taxTaxLiabilityBreakup.Visibility = Visibility.Collapsed;
                }

                // DataSourceCallBack sets this flag while it copies ViewMode from freshly loaded
                // data. In that case only the styling above runs, and no save or reload is started
                // from here.
                if (usrCtrl.blnPreventLoadDataEvent == false)
                {
                    if (usrCtrl.IsFormDataChanged == true)
                    {
                        usrCtrl.SaveReturnStatusDataBegin?.Invoke(usrCtrl, null);

                        usrCtrl.SaveReturnStatusData();

                        usrCtrl.SaveReturnStatusDataCompleted?.Invoke(usrCtrl, null);

                        usrCtrl.SaveDataBegin?.Invoke(usrCtrl, null);
                        await usrCtrl.SaveGSTR3BData();
                        usrCtrl.SaveDataCompleted?.Invoke(usrCtrl, null);
                    }

                    usrCtrl.LoadDataBegin?.Invoke(usrCtrl, new EventArgs());

                    usrCtrl.LoadGSTR3BData();

                    usrCtrl.LoadDataCompleted?.Invoke(usrCtrl, new EventArgs());

                    usrCtrl.LoadReturnStatusDataBegin?.Invoke(usrCtrl, new EventArgs());

                    usrCtrl.LoadReturnStatusData();

                    usrCtrl.LoadReturnStatusDataCompleted?.Invoke(usrCtrl, new EventArgs());
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #endregion ViewMode Methods

        #region DatabaseContext Methods

        /// <summary>
        /// Reloads only the GSTR3B data, not the return status, when the data context changes.
        /// </summary>
        private static void DatabaseContextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                GSTR3BUpload usrCtrl = (GSTR3BUpload)d;

                // Month "00" stands for all months (see btnSave_Click). Only with a specific month
                // is the flag raised, so ViewMode changes during this load skip their own save and
                // reload. The flag is cleared once loading ends.
                if (usrCtrl.Month != "00")
                    usrCtrl.blnPreventLoadDataEvent = true;
                else
                    usrCtrl.blnPreventLoadDataEvent = false;

                usrCtrl.LoadDataBegin?.Invoke(usrCtrl, new EventArgs());

                usrCtrl.LoadGSTR3BData();

                usrCtrl.LoadDataCompleted?.Invoke(usrCtrl, new EventArgs());

                usrCtrl.blnPreventLoadDataEvent = false;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #endregion

        #region DatabaseReturnStatusContext Methods
        /// <summary>
        /// Reloads only the return status, wrapped in its Begin/Completed events, when the
        /// return-status context changes.
        /// </summary>
        private static void DatabaseReturnStatusContextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                GSTR3BUpload usrCtrl = (GSTR3BUpload)d;

                usrCtrl.LoadReturnStatusDataBegin?.Invoke(usrCtrl, new EventArgs());

                usrCtrl.LoadReturnStatusData();

                usrCtrl.LoadReturnStatusDataCompleted?.Invoke(usrCtrl, new EventArgs());
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #endregion DatabaseReturnStatusContext Methods

        #region DataSource Methods

        /// <summary>
        /// Applies a new GSTR3B data source by taking its ViewMode and refreshing the summary.
        /// </summary>
        private static void DataSourceCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                GSTR3BUpload usrCtrl = (GSTR3BUpload)d;

                // With a specific month, the flag makes the ViewMode assignment below restyle
                // only. With Month "00" the flag stays false, so that assignment can also save
                // edits and reload.
                if (usrCtrl.Month != "00")
                    usrCtrl.blnPreventLoadDataEvent = true;
                else
                    usrCtrl.blnPreventLoadDataEvent = false;


                // Casting a null NewValue yields null, so clearing the data source leaves ViewMode
                // unchanged.
                if ((GSTR3B)e.NewValue != null)
                {
                    usrCtrl.ViewMode = ((GSTR3B)e.NewValue).ViewMode;
                }

                usrCtrl.blnPreventLoadDataEvent = false;

                // The summary is rebuilt only while the first tab is selected. Other tabs are not
                // refreshed here.
                if (usrCtrl.MainTab.SelectedIndex == 0)
                    usrCtrl.LoadSummary();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #endregion DataSource Methods

        #region DataSourceReturnStatus Methods
        #endregion DataSourceReturnStatus Methods

        #region GstrErrorDetails Methods
        public ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail> GstrErrorDetails
        {
            get { return (ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail>)GetValue(GstrErrorDetailsProperty); }
            set { SetValue(GstrErrorDetailsProperty, value); }
        }
        #endregion GstrErrorDetails Methods

        #region IsFormDataChanged Methods
        /// <summary>
        /// Read by the FilingPeriod and ViewMode callbacks to decide whether edits are saved before
        /// a reload. Nothing in this class resets it.
        /// </summary>
        public bool IsFormDataChanged
        {
            get { return (bool)GetValue(IsFormDataChangedProperty); }
            set { SetValue(IsFormDataChangedProperty, value); }
        }
        #endregion IsFormDataChanged Methods

        #region LogUploadDownloadJson Methods
        public bool LogUploadDownloadJson
        {
            get { return (bool)GetValue(LogUploadDownloadJsonProperty); }
            set { SetValue(LogUploadDownloadJsonProperty, value); }
        }
        #endregion LogUploadDownloadJson Methods
        #region SignType Methods
        /// <summary>
        /// Chooses the identifier used for signing. ToUpper makes the match case-insensitive: ESIGN
        /// uses the Aadhaar number, while EVC, any other type and null use the PAN.
        /// </summary>
        private static void SignTypeCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                GSTR3BUpload usrCtrl = (GSTR3BUpload)d;
                // An unchanged value returns early, so SignID is not overwritten with the stored
                // identifier.
                if (e.NewValue?.ToString() == e.OldValue?.ToString())
                    return;
                switch (usrCtrl.SignType?.ToUpper())
                {
                    case "ESIGN":
                        usrCtrl.signIDDesc = "Auth. Person Aadhar No.";
                        usrCtrl.SignID = usrCtrl.AuthPersonAadhaar;
                        break;
                    case "EVC":
                        usrCtrl.signIDDesc = "Auth. Person PAN";
                        usrCtrl.SignID = usrCtrl.AuthPersonPAN;
                        break;
                    default:
                        usrCtrl.signIDDesc = "Auth. Person PAN";
                        usrCtrl.SignID = usrCtrl.AuthPersonPAN;
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #endregion SignType Methods
        #region AuthSignatory
        #endregion AuthSignatory
        #region SignID Methods
        #endregion SignID Methods
        #region EVCOTP Methods

        #endregion EVCOTP Methods

        #region BranchName Methods
        #endregion BranchName Methods

        #region AuthPersonName Methods
        /// <summary>
        /// Copies SignID into the signatory combo box selection. Any exception is swallowed without
        /// logging.
        /// </summary>
        private static void AuthPersonNameCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                GSTR3BUpload usrCtrl = (GSTR3BUpload)d;
                usrCtrl.cboSignName.SelectedValue = usrCtrl.SignID;
            }
            catch { }
        }
        #endregion AuthPersonName Methods

        #region TotalSummary Methods
        #endregion

        /// <summary>
        /// Sets SignID to the Code of the first AuthSignatory whose Name matches the selected item.
        /// No match, or a null AuthSignatory, gives "". If a signatory is compared while
        /// SelectedItem is null, the exception lands in the empty catch and SignID keeps its value.
        /// </summary>
        private void PANFromName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                SignID = AuthSignatory?
              .Where(x => x.Name == ((ListCodeItem)cboSignName.SelectedItem).Name)
              .Select(x => x.Code)
              .FirstOrDefault() ?? "";
            }
            catch
            {

            }
        }
        #region AuthPersonPAN Methods
        /// <summary>
        /// Only exact, case-sensitive DSC or EVC copy the new PAN into SignID, unlike the ToUpper
        /// switch in SignTypeCallBack. ESign and other types leave SignID as it is.
        /// </summary>
        private static void AuthPANCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR3BUpload usrCtrl = (GSTR3BUpload)d;
            if (usrCtrl.SignType == "DSC" || usrCtrl.SignType == "EVC")
                usrCtrl.SignID = usrCtrl.AuthPersonPAN;
        }
        #endregion AuthPersonPAN Methods

        #region AuthPersonAadhaar Methods
        /// <summary>
        /// Only the exact string ESign copies the new Aadhaar number into SignID. Other casings and
        /// types leave it as it is.
        /// </summary>
        private static void AuthPersonAadhaarCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                GSTR3BUpload usrCtrl = (GSTR3BUpload)d;
                if (usrCtrl.SignType == "ESign")
                {
                    usrCtrl.SignID = usrCtrl.AuthPersonAadhaar;
                }
            }
            catch { }
        }
        #endregion AuthPersonAadhaar Methods

        #region GSTPortalUserName Methods
        #endregion GSTPortalUserName Methods

        #region GSTPortalPassword Methods
        public string GSTPortalPassword
        {
            get { return (string)GetValue(GSTPortalPasswordProperty); }
            set { SetValue(GSTPortalPasswordProperty, value); }
        }
        #endregion GSTPortalPassword Methods

        #region selectedTabIndex Methods
        public int selectedTabIndex
        {
            get { return (int)GetValue(selectedTabIndexProperty); }
            set { SetValue(selectedTabIndexProperty, value); }
        }
 
        #endregion selectedTabIndex Methods


        #region ValidationTab Methods
        public Visibility ValidationTab
        {
            get { return (Visibility)GetValue(ValidationTabProperty); }
            set { SetValue(ValidationTabProperty, value); }
        }
        #endregion ValidationTab Methods

        #region ReturnStatus Methods
        public string ReturnStatus
        {
            get { return (string)GetValue(ReturnStatusProperty); }
            set { SetValue(ReturnStatusProperty, value); }
        }
        /// <summary>
        /// Locks or unlocks the editors from ReturnStatus. With Return Filed, the supply, eligible
        /// ITC, nil/exempt and interest sections are disabled and unregistered-detail editing is
        /// off. The liability breakup and payment of tax stay usable in every case.
        /// </summary>
        private static void ReturnStatusCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                GSTR3BUpload usrCtrl = (GSTR3BUpload)d;
                switch (usrCtrl?.ReturnStatus?.Contains("Return Filed"))
                {
                    case true:
                        usrCtrl.docOutInSupply.IsEnabled = false;
                        usrCtrl.sfUnregDetail.AllowEditing = false;
                        usrCtrl.sfLiabilityBreakup.AllowEditing = true;
                        usrCtrl.sfLiabilityBreakup.IsEnabled = true;

                        usrCtrl.docEligibleITC.IsEnabled = false;
                        usrCtrl.docNilOrExempt.IsEnabled = false;
                        usrCtrl.grdInterest.IsEnabled = false;
                        // ITC utilized is shown after filing only in Download Data mode, matching
                        // the rule in ViewModeCallBack.
                        if (usrCtrl.ViewMode == "Download Data")
                        {
                            usrCtrl.ItcUtilizedAfterReturnFileVisibility = Visibility.Visible;
                        }
                        else
                        {
                            usrCtrl.ItcUtilizedAfterReturnFileVisibility = Visibility.Collapsed;
                        }
                        usrCtrl.BalanceItcAfterSetoffVisibility = Visibility.Collapsed;

                        usrCtrl.docPaymentOfTax.IsEnabled = true;

                        break;
                    // Any status other than Return Filed, including null, reopens the editors.
                    // Balance ITC after setoff is shown only in Download Data mode and only when
                    // the status lacks Submit.
                    default:
                        usrCtrl.ItcUtilizedAfterReturnFileVisibility = Visibility.Collapsed;

                        switch (usrCtrl?.ReturnStatus?.Contains("Submit"))
                        {
                            case true:
                                usrCtrl.BalanceItcAfterSetoffVisibility = Visibility.Collapsed;
                                break;
                            default:
                                if (usrCtrl.ViewMode == "Download Data")
                                {
                                    usrCtrl.BalanceItcAfterSetoffVisibility = Visibility.Visible;
                                }
                                else
                                {
                                    usrCtrl.BalanceItcAfterSetoffVisibility = Visibility.Collapsed;
                                }
                                break;
                        }

                        usrCtrl.docOutInSupply.IsEnabled = true;
                        // This turns on AllowEditing but does not touch IsEnabled, which
                        // FilingPeriodCallBack may have set false for the same grid.
                        usrCtrl.sfUnregDetail.AllowEditing = true;

                        usrCtrl.sfLiabilityBreakup.AllowEditing = true;
                        usrCtrl.sfLiabilityBreakup.IsEnabled = true;

                        usrCtrl.docEligibleITC.IsEnabled = true;
                        usrCtrl.docNilOrExempt.IsEnabled = true;
                        usrCtrl.grdInterest.IsEnabled = true;

                        usrCtrl.docPaymentOfTax.IsEnabled = true;
                        break;


                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        #endregion ReturnStatus Methods

        #region LicenseVersion Methods
        public bool LicenseVersion
        {
            get { return (bool)GetValue(LicenseVersionProperty); }
            set { SetValue(LicenseVersionProperty, value); }
        }
        #endregion LicenseVersion Methods

        #region LicenseYear Methods

        public string LicenseYear
        {
            get { return (string)GetValue(LicenseYearProperty); }
            set { SetValue(LicenseYearProperty, value); }
        }

        /// <summary>
        /// Recomputes LicenseVersion from LicenseYear, FY and its current value whenever the
        /// licence year changes. Any failure leaves the previous value and is not logged.
        /// </summary>
        private static void LicenseYearCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                GSTR3BUpload usrCtrl = (GSTR3BUpload)d;
                usrCtrl.LicenseVersion = Shared.CheckFYLicenseAvailable(usrCtrl.LicenseYear, usrCtrl.FY, usrCtrl.LicenseVersion);

            }
            catch { }
        }

        #endregion LicenseYear Methods

        #region BalanceItcAfterSetoffVisibility
        /// <summary>
        /// Written by both ViewModeCallBack and ReturnStatusCallBack, which use the same rules.
        /// </summary>
        public Visibility BalanceItcAfterSetoffVisibility
        {
            get { return (Visibility)GetValue(BalanceItcAfterSetoffVisibilityProperty); }
            set { SetValue(BalanceItcAfterSetoffVisibilityProperty, value); }
        }
        #endregion

        #region ItcUtilizedAfterReturnFileVisibility
        public Visibility ItcUtilizedAfterReturnFileVisibility
        {
            get { return (Visibility)GetValue(ItcUtilizedAfterReturnFileVisibilityProperty); }
            set { SetValue(ItcUtilizedAfterReturnFileVisibilityProperty, value); }
        }
        #endregion

        #endregion Dependency Properties

        /// <summary>
        /// Saves without reloading: the return status first, then the awaited GSTR3B data, the same
        /// order the callbacks use.
        /// </summary>
        private async void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Month "00" means all months, and a save needs one specific month, so nothing is
                // saved and no events are raised.
                if (Month == "00")
                {
                    MessageBox.Show("Select the Return Month other than All");
                    return;
                }
                SaveReturnStatusDataBegin?.Invoke(sender, e);

                SaveReturnStatusData();

                SaveReturnStatusDataCompleted?.Invoke(sender, e);

                SaveDataBegin?.Invoke(sender, e);
                await SaveGSTR3BData();
                SaveDataCompleted?.Invoke(sender, e);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

    }
}
