/*
 * Reacts to changes in the control's dependency properties for a GSTR-1 return screen: financial
 * year, month, license year, filing period, view mode, database contexts, data source, sign type
 * and authorised person. Year and month changes rebuild FilingPeriod through
 * Shared.GetReturnFilingPeriod. The filing-period handler then saves pending edits, reloads
 * GSTR-1, return-status and token data, and sets which grids are editable and which HSN panel is
 * shown. Every save in these handlers runs return status first and GSTR-1 data second, each
 * wrapped in its Begin and Completed events. The instance flag blnPreventLoadDataEvent is shared
 * by the data-source, database-context and view-mode handlers, so a view mode taken from a new
 * data source only restyles the screen and does not start another save and load.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using EvviTo.Core;
using EvviTo.Controls.Common;
using Microsoft.Win32;
using Syncfusion.UI.Xaml.Grid;
using System.Collections.ObjectModel;
using Syncfusion.Data.Extensions;
using System.Windows.Media;
using System.Runtime.InteropServices.ComTypes;


namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        #region Function

        #region Load Data
        /// <summary>
        /// Handles a new financial year. It recomputes FilingPeriod and re-checks the license. It
        /// saves pending edits only when the period did not move. When GstSession is set, it
        /// records the year on the session and chooses the HSN panel. The method is async void, so
        /// whoever changed FY does not wait for the saves; the HSN visibility is set only after
        /// both saves finish.
        /// </summary>
        private static async void FYCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR1Upload obj = (GSTR1Upload)d;
            // The length check protects the Substring(0, 4) calls further down, which throw on a
            // string shorter than four characters; a null or short FY leaves every dependent
            // setting as it was.
            if (obj.FY == null || obj.FY.Length < 4)
                return;
            // The period is captured before recomputation so the save below can tell whether the
            // year change moved it.
            string oldPeriod = obj.FilingPeriod;

            // A month of "00" leaves FilingPeriod as it is, so in that case oldPeriod and
            // FilingPeriod stay equal and a pending save can still run here.
            if (obj.Month != "00")
            {
                obj.FilingPeriod = Shared.GetReturnFilingPeriod(obj.Month, obj.FY);
            }

            // Same license check as LicenseYearCallBack, because the result depends on both the
            // license year and FY; txtNote is shown only when the check returns false.
            obj.LicenseVersion = Shared.CheckFYLicenseAvailable(obj.LicenseYear, obj.FY, obj.LicenseVersion);

            if (obj.LicenseVersion == false)
            {
                obj.txtNote.Visibility = Visibility.Visible;
            }
            else
            {
                obj.txtNote.Visibility = Visibility.Collapsed;
            }

            // Saving is limited to an unchanged period; FilingPeriodCallBack, further in this
            // file, runs the same save sequence in its own body when IsFormDataChanged is set.
            if (obj.IsFormDataChanged && obj.FilingPeriod == oldPeriod)
            {
                // Return status is saved before GSTR-1 data, and each await completes before its
                // Completed event is raised.
                obj.SaveReturnStatusDataBegin?.Invoke(obj, null);
                await obj.SaveReturnStatusData();
                obj.SaveReturnStatusDataCompleted?.Invoke(obj, null);

                obj.SaveDataBegin?.Invoke(obj, null);
                await obj.SaveGSTR1Data();
                obj.SaveDataCompleted?.Invoke(obj, null);
            }

            if (obj.GstSession != null)
            {
                // The HSN panel choice that follows runs only when a session exists, and it makes
                // exactly one of HSNDetailsNew, HSNDetailsOld and HSNDetailsFromFeb2025 visible.
                // Example: FY "2025-2026" gives 2025 from its first four characters, which is
                // above 2024. With the production flag true and FilingPeriod not "042025", the
                // FromFeb2025 panel is shown. Convert.ToInt16 throws FormatException if those four
                // characters are not a number.
                obj.GstSession.ReturnFilingFY = obj.FY;
                //To fix HSN file upload issue for 2024-2025 onwards
                if (Convert.ToInt16(obj.FY.Substring(0, 4)) > 2024 && obj.FilingPeriod != "042025" && obj.IsHSNBifurcationInR1andR1AImplementedInProduction == true)
                {
                    // First branch: the start year is above 2024, the period is other than
                    // "042025" and the production flag is set; the validate-summary image is shown
                    // with this panel.
                    obj.HSNDetailsNew.Visibility = Visibility.Collapsed;
                    obj.HSNDetailsOld.Visibility = Visibility.Collapsed;
                    obj.HSNDetailsFromFeb2025.Visibility = Visibility.Visible;
                    obj.imgValidateHSNSummary.Visibility = Visibility.Visible;
                }
                //To fix HSN file upload issue for 2024-2025
                else if (((obj.FY == "2021-2022" && obj.Month != "04") || (Convert.ToInt16(obj.FY.Substring(0, 4)) > 2021)))
                {
                    // Reached for FY "2021-2022" with a month other than "04", or for any start
                    // year above 2021. When the ASP name contains "SANDBOX" in any case, the year
                    // test picks FromFeb2025 for FY "2023-2024" in months other than "04", "05"
                    // and "06", or for any later start year. For example, FY "2023-2024" with
                    // month "05" gets the New panel. The second else belongs to this outer if and
                    // covers non-sandbox sessions.
                    if (obj.GstSession != null && obj.GstSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true)
                        if ((obj.FY == "2023-2024" && (obj.Month != "04" && obj.Month != "05" && obj.Month != "06")) ||
                            (Convert.ToInt16(obj.FY.Substring(0, 4)) > 2023))
                        {
                            obj.HSNDetailsNew.Visibility = Visibility.Collapsed;
                            obj.HSNDetailsOld.Visibility = Visibility.Collapsed;
                            obj.HSNDetailsFromFeb2025.Visibility = Visibility.Visible;
                            obj.imgValidateHSNSummary.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            obj.HSNDetailsNew.Visibility = Visibility.Visible;
                            obj.HSNDetailsOld.Visibility = Visibility.Collapsed;
                            obj.HSNDetailsFromFeb2025.Visibility = Visibility.Collapsed;
                            obj.imgValidateHSNSummary.Visibility = Visibility.Visible;
                        }

                    else
                    {
                        // Non-sandbox sessions in this range always get the New panel, e.g. FY
                        // "2022-2023", or FY "2025-2026" when the production flag is false.
                        obj.HSNDetailsNew.Visibility = Visibility.Visible;
                        obj.HSNDetailsOld.Visibility = Visibility.Collapsed;
                        obj.HSNDetailsFromFeb2025.Visibility = Visibility.Collapsed;
                        obj.imgValidateHSNSummary.Visibility = Visibility.Visible;
                    }
                }
                else
                {
                    // Remaining years show the Old panel and hide the validate-summary image, e.g.
                    // FY "2021-2022" with month "04" or FY "2020-2021".
                    obj.HSNDetailsNew.Visibility = Visibility.Collapsed;
                    obj.HSNDetailsOld.Visibility = Visibility.Visible;
                    obj.HSNDetailsFromFeb2025.Visibility = Visibility.Collapsed;
                    obj.imgValidateHSNSummary.Visibility = Visibility.Collapsed;
                }
            }
        }

        public string LicenseYear
        {
            get { return (string)this.GetValue(LicenseYearProperty); }
            set { this.SetValue(LicenseYearProperty, value); }
        }

        /// <summary>
        /// Re-runs the license check when the license year changes, mirroring the check in
        /// FYCallBack; it only toggles txtNote and touches neither periods nor data.
        /// </summary>
        private static void LicenseYearCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR1Upload obj = (GSTR1Upload)d;
            obj.LicenseVersion = Shared.CheckFYLicenseAvailable(obj.LicenseYear, obj.FY, obj.LicenseVersion);

            if (obj.LicenseVersion == false)
            {
                obj.txtNote.Visibility = Visibility.Visible;
            }
            else
            {
                obj.txtNote.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Months are compared as two-character strings such as "04"; the value "00" never updates
        /// FilingPeriod.
        /// </summary>
        public string Month
        {
            get { return (string)this.GetValue(MonthProperty); }
            set { this.SetValue(MonthProperty, value); }
        }

        private static void MonthCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR1Upload obj = (GSTR1Upload)d;
            // Otherwise the new period is built from Month and the current FY.
            if (obj.Month != "00")
            {
                obj.FilingPeriod = Shared.GetReturnFilingPeriod(obj.Month, obj.FY);
            }

            // Any month change clears the validation-completed flag, even for "00", so validation
            // has to be completed again for the new month.
            obj.blnDataValidationCompleted = false;
        }

        /// <summary>
        /// Built from Month and FY by Shared.GetReturnFilingPeriod, and compared with the literal
        /// "042025" in the HSN rules.
        /// </summary>
        public string FilingPeriod
        {
            get { return (string)GetValue(FilingPeriodProperty); }
            set { SetValue(FilingPeriodProperty, value); }
        }

        /// <summary>
        /// Drives the work for a new filing period in order: e-commerce schedule and grid editing,
        /// saving pending edits, reloading, HSN and license-note visibility, and finally
        /// ReconcileGSTR3BDataNew. Each save and load is awaited in turn, so the later steps run
        /// after the loads finish. Assumes FY is non-null with four leading digits, since Substring
        /// and Convert.ToInt16 are applied to it directly.
        /// </summary>
        private static async void FilingPeriodCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR1Upload obj = (GSTR1Upload)d;

            //E-com Schedule is applicable only after period of Dec-2023
            if ((obj.FY == "2023-2024" && (obj.Month == "01" || obj.Month == "02" || obj.Month == "03")) ||
                (Convert.ToInt16(obj.FY.Substring(0, 4)) > 2023))
            {
                // Example: FY "2023-2024" with month "02", or any FY starting 2024 or later, makes
                // the schedule visible; FY "2023-2024" with month "12" does not.
                obj.IsEcomScheduleVisible = true;
            }
            else
            {
                obj.IsEcomScheduleVisible = false;
            }

            // Editing is reconfigured only while ReturnStatus mentions neither "Return Filed" nor
            // "Submitted"; a null ReturnStatus counts as neither. For a filed or submitted return
            // the grids keep whatever AllowEditing they already had.
            if(obj.ReturnStatus?.Contains("Return Filed") != true 
                && obj.ReturnStatus?.Contains("Submitted") != true)
            {
                // The twelve e-commerce grids become editable only in the corporate version while
                // the schedule applies; any other combination makes all twelve read-only.
                if(obj.IsCorporateVersion && obj.IsEcomScheduleVisible)
                {
                    obj.sfSupEcoSec52.AllowEditing = true;
                    obj.sfSupEcoSec9Of5.AllowEditing = true;
                    obj.sfSupEcoASec52.AllowEditing = true;
                    obj.sfSupEcoASec9Of5.AllowEditing = true;
                    obj.sfEcomB2binv.AllowEditing = true;
                    obj.sfEcomB2bainv.AllowEditing = true;
                    obj.sfEcomB2cinv.AllowEditing = true;
                    obj.sfEcomB2cainv.AllowEditing = true;
                    obj.sfEcomUrp2binv.AllowEditing = true;
                    obj.sfEcomUrp2bainv.AllowEditing = true;
                    obj.sfEcomUrp2cinv.AllowEditing = true;
                    obj.sfEcomUrp2cainv.AllowEditing = true;
                }
                else
                {
                    obj.sfSupEcoSec52.AllowEditing = false;
                    obj.sfSupEcoSec9Of5.AllowEditing = false;
                    obj.sfSupEcoASec52.AllowEditing = false;
                    obj.sfSupEcoASec9Of5.AllowEditing = false;
                    obj.sfEcomB2binv.AllowEditing = false;
                    obj.sfEcomB2bainv.AllowEditing = false;
                    obj.sfEcomB2cinv.AllowEditing = false;
                    obj.sfEcomB2cainv.AllowEditing = false;
                    obj.sfEcomUrp2binv.AllowEditing = false;
                    obj.sfEcomUrp2bainv.AllowEditing = false;
                    obj.sfEcomUrp2cinv.AllowEditing = false;
                    obj.sfEcomUrp2cainv.AllowEditing = false;
                }
            }

            // Pending edits are saved before the reload below, so they are written before the data
            // for the new period is loaded.
            if (obj.IsFormDataChanged)
            {
                obj.SaveReturnStatusDataBegin?.Invoke(obj, null);
                await obj.SaveReturnStatusData();
                obj.SaveReturnStatusDataCompleted?.Invoke(obj, null);

                obj.SaveDataBegin?.Invoke(obj, null);
                await obj.SaveGSTR1Data();
                obj.SaveDataCompleted?.Invoke(obj, null);
            }

            // With LoadEventOnlyOnButtonClick set, a period change loads neither GSTR-1 nor
            // return-status data; only the save above and the visibility updates below run.
            if (obj.LoadEventOnlyOnButtonClick == false)
            {
                // Only Begin events are raised here; the loads themselves are awaited one after
                // another.
                obj.LoadDataBegin?.Invoke(obj, new EventArgs());
                await obj.LoadGSTR1Data();

                obj.LoadReturnStatusDataBegin?.Invoke(obj, new EventArgs());
                await obj.LoadReturnStatusData();

                if (obj.IsCorporateVersion)
                {
                    //To reload upload status after month change
                    //LoadTokenDetailsData gets the latest data for upload status on load
                    await obj.LoadTokenDetailsData();
                }
            }

            //To fix HSN file upload issue for 2024-2025 onwards
            if (Convert.ToInt16(obj.FY.Substring(0, 4)) > 2024 && obj.FilingPeriod != "042025" && obj.IsHSNBifurcationInR1andR1AImplementedInProduction == true)
            {
                // This HSN block repeats the one in FYCallBack but does not require GstSession to
                // be set.
                obj.HSNDetailsNew.Visibility = Visibility.Collapsed;
                obj.HSNDetailsOld.Visibility = Visibility.Collapsed;
                obj.HSNDetailsFromFeb2025.Visibility = Visibility.Visible;
                obj.imgValidateHSNSummary.Visibility = Visibility.Visible;
            }
            //To fix HSN file upload issue for 2024-2025
            else if (((obj.FY == "2021-2022" && obj.Month != "04") || (Convert.ToInt16(obj.FY.Substring(0, 4)) > 2021)))
            {
                // If GstSession, ApiSetting or ASPName is null, the null-conditional chain yields
                // null, which is not equal to true, so control goes to the outer else and the New
                // panel.
                if (obj.GstSession != null && obj.GstSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true)
                    if ((obj.FY == "2023-2024" && (obj.Month != "04" && obj.Month != "05" && obj.Month != "06")) ||
                        (Convert.ToInt16(obj.FY.Substring(0, 4)) > 2023))
                    {
                        obj.HSNDetailsNew.Visibility = Visibility.Collapsed;
                        obj.HSNDetailsOld.Visibility = Visibility.Collapsed;
                        obj.HSNDetailsFromFeb2025.Visibility = Visibility.Visible;
                        obj.imgValidateHSNSummary.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        obj.HSNDetailsNew.Visibility = Visibility.Visible;
                        obj.HSNDetailsOld.Visibility = Visibility.Collapsed;
                        obj.HSNDetailsFromFeb2025.Visibility = Visibility.Collapsed;
                        obj.imgValidateHSNSummary.Visibility = Visibility.Visible;
                    }

                else
                {
                    obj.HSNDetailsNew.Visibility = Visibility.Visible;
                    obj.HSNDetailsOld.Visibility = Visibility.Collapsed;
                    obj.HSNDetailsFromFeb2025.Visibility = Visibility.Collapsed;
                    obj.imgValidateHSNSummary.Visibility = Visibility.Visible;
                }
            }
            else
            {
                obj.HSNDetailsNew.Visibility = Visibility.Collapsed;
                obj.HSNDetailsOld.Visibility = Visibility.Visible;
                obj.HSNDetailsFromFeb2025.Visibility = Visibility.Collapsed;
                obj.imgValidateHSNSummary.Visibility = Visibility.Collapsed;
            }

            // The license notes for tables 14, 14A, 15 and 15A are hidden in the corporate version
            // and shown otherwise.
            if (obj.IsCorporateVersion)
            {
                obj.LicNoteTable14.Visibility = Visibility.Collapsed;
                obj.LicNoteTable14A.Visibility = Visibility.Collapsed;
                obj.LicNoteTable15.Visibility = Visibility.Collapsed;
                obj.LicNoteTable15A.Visibility = Visibility.Collapsed;
            }
            else
            {
                obj.LicNoteTable14.Visibility = Visibility.Visible;
                obj.LicNoteTable14A.Visibility = Visibility.Visible;
                obj.LicNoteTable15.Visibility = Visibility.Visible;
                obj.LicNoteTable15A.Visibility = Visibility.Visible;
            }

            // Reconciliation runs last, after the loads when loading is enabled.
            obj.ReconcileGSTR3BDataNew();
        }

        public string ViewMode
        {
            get { return (string)this.GetValue(ViewModeProperty); }
            set { this.SetValue(ViewModeProperty, value); }
        }

        /// <summary>
        /// Applies the look of the selected view mode and then, unless suppressed, saves pending
        /// edits and reloads.
        /// </summary>
        private static async void ViewModeCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR1Upload obj = (GSTR1Upload)d;

            // Values are compared as strings, so setting the same mode again, or null over null,
            // does nothing.
            if (e.NewValue?.ToString() == e.OldValue?.ToString())
                return;

            // "Download Data" and "Reconcilation Data" show taxpayer actions and hide
            // btnUnmarkMissingData. Any other value, including null, uses the default style, hides
            // taxpayer actions and shows that button.
            switch (obj.ViewMode)
            {
                case "Download Data":
                    // FindResource throws when the key is missing from the application resources;
                    // the as cast gives null if the resource is not a Style.
                    obj.GroupAreaBackground = Application.Current.FindResource("GroupDropAreaStyleYellow") as Style;
                    obj.HideTaxPayerAction = false;
                    obj.cboViewMode.Background = Brushes.Yellow;
                    obj.btnUnmarkMissingData.Visibility = Visibility.Collapsed;
                    break;
                case "Reconcilation Data":
                    obj.GroupAreaBackground = Application.Current.FindResource("GroupDropAreaStyleBlue") as Style;
                    obj.HideTaxPayerAction = false;
                    obj.cboViewMode.Background = Brushes.PaleTurquoise;
                    obj.btnUnmarkMissingData.Visibility = Visibility.Collapsed;
                    break;
                default:
                    obj.GroupAreaBackground = Application.Current.FindResource("GroupDropAreaStyleDefault") as Style;
                    obj.HideTaxPayerAction = true;
                    BrushConverter bc = new BrushConverter();
                    // The colour string is in #AARRGGBB form, with FF making it fully opaque.
                    Brush drkPurplr = (Brush)bc.ConvertFromString("#FFBF93F3");
                    obj.cboViewMode.Background = drkPurplr;
                    obj.btnUnmarkMissingData.Visibility = Visibility.Visible;
                    break;
            }

            // blnPreventLoadDataEvent is set while DataSourceCallBack copies ViewMode from a new
            // data source, and DatabaseContextCallBack leaves it set. In those cases only the
            // styling above is applied.
            if (obj.blnPreventLoadDataEvent == false)
            {
                if (obj.IsFormDataChanged)
                {
                    obj.SaveReturnStatusDataBegin?.Invoke(obj, null);
                    await obj.SaveReturnStatusData();
                    obj.SaveReturnStatusDataCompleted?.Invoke(obj, null);

                    obj.SaveDataBegin?.Invoke(obj, null);
                    await obj.SaveGSTR1Data();
                    obj.SaveDataCompleted?.Invoke(obj, null);
                }

                if (obj.LoadEventOnlyOnButtonClick == false)
                {
                    // Unlike FilingPeriodCallBack, these load calls are not awaited, so each next
                    // call starts without waiting for the previous load to complete, and the
                    // method ends right after starting them.
                    obj.LoadDataBegin?.Invoke(obj, new EventArgs());
                    obj.LoadGSTR1Data();

                    obj.LoadReturnStatusDataBegin?.Invoke(obj, new EventArgs());
                    obj.LoadReturnStatusData();

                    if (obj.IsCorporateVersion)
                    {
                        obj.LoadTokenDetailsData();
                    }
                }
            }
        }

        public GSTR1Context DatabaseContext
        {
            get { return (GSTR1Context)this.GetValue(DatabaseContextProperty); }
            set { this.SetValue(DatabaseContextProperty, value); }
        }

        /// <summary>
        /// Starts a GSTR-1 load for the new context without awaiting it. It sets
        /// blnPreventLoadDataEvent and does not clear it, so ViewMode changes skip their save and
        /// load until DataSourceCallBack resets the flag.
        /// </summary>
        private static async void DatabaseContextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR1Upload obj = (GSTR1Upload)d;

            obj.blnPreventLoadDataEvent = true;
            obj.LoadDataBegin?.Invoke(obj, new EventArgs());
            obj.LoadGSTR1Data();
        }
        public MasterContext SearchTaxPayerDBContext
        {
            get { return (MasterContext)this.GetValue(SearchTaxPayerDBContextProperty); }
            set { this.SetValue(SearchTaxPayerDBContextProperty, value); }
        }

        public ReturnStatusContext DatabaseReturnStatusContext
        {
            get { return (ReturnStatusContext)this.GetValue(DatabaseReturnStatusContextProperty); }
            set { this.SetValue(DatabaseReturnStatusContextProperty, value); }
        }

        /// <summary>
        /// A new return-status context reloads return-status data and, in the corporate version,
        /// token details, awaiting each in turn.
        /// </summary>
        private static async void DatabaseReturnStatusContextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR1Upload obj = (GSTR1Upload)d;

            obj.LoadReturnStatusDataBegin?.Invoke(obj, new EventArgs());
            await obj.LoadReturnStatusData();

            if (obj.IsCorporateVersion)
            {
                await obj.LoadTokenDetailsData();
            }
        }

        public Gstr1 DataSource
        {
            get { return (Gstr1)this.GetValue(DataSourceProperty); }
            set { this.SetValue(DataSourceProperty, value); }
        }

        /// <summary>
        /// Takes the view mode from the new Gstr1 while loading is suppressed, so the ViewMode
        /// handler only restyles. A null new value leaves ViewMode unchanged, and the flag is
        /// cleared afterwards in every case.
        /// </summary>
        private static void DataSourceCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR1Upload obj = (GSTR1Upload)d;
            obj.blnPreventLoadDataEvent = true;

            if ((Gstr1)e.NewValue != null)
            {
                obj.ViewMode = ((Gstr1)e.NewValue).ViewMode;
            }

            obj.blnPreventLoadDataEvent = false;


            // The summary is rebuilt only while the first tab of MainTab is selected, and
            // SummaryLoadCallNo is increased before each call. Convert.ToBoolean turns an
            // unchecked, indeterminate or missing checkbox into false; for example, IsChecked null
            // gives false.
            if (obj.MainTab.SelectedIndex == 0)
            {
                obj.SummaryLoadCallNo++;
                obj.LoadSummary(Convert.ToBoolean(obj.chkIncludeRejectPending?.IsChecked), Convert.ToBoolean(obj.chkIncludeRCMRecord?.IsChecked)
                    , Convert.ToBoolean(obj.chkDataScheduleOnly?.IsChecked));
            }

            // Reconciliation runs after every data source change, whichever tab is selected.
            obj.ReconcileGSTR3BDataNew();

        }

        public Gstr1Return DataSourceReturn
        {
            get { return (Gstr1Return)this.GetValue(DataSourceReturnProperty); }
            set { this.SetValue(DataSourceReturnProperty, value); }
        }


        public ObservableCollection<ReturnStatusModel> DataSourceReturnStatus
        {
            get { return (ObservableCollection<ReturnStatusModel>)this.GetValue(DataSourceReturnStatusProperty); }
            set { this.SetValue(DataSourceReturnStatusProperty, value); }
        }
        public ObservableCollection<DownloadTokenDetailModel> DataSourceTokenDetails
        {
            get { return (ObservableCollection<DownloadTokenDetailModel>)this.GetValue(DataSourceTokenDetailsProperty); }
            set { this.SetValue(DataSourceTokenDetailsProperty, value); }
        }

        public ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail> GstrErrorDetails
        {
            get { return (ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail>)this.GetValue(GstrErrorDetailsProperty); }
            set { this.SetValue(GstrErrorDetailsProperty, value); }
        }

        /// <summary>
        /// Checked by the FY, FilingPeriod and ViewMode handlers to decide whether to save return
        /// status and GSTR-1 data before the period changes or data is reloaded.
        /// </summary>
        public bool IsFormDataChanged
        {
            get { return (bool)this.GetValue(IsFormDataChangedProperty); }
            set { this.SetValue(IsFormDataChangedProperty, value); }
        }

        public bool LogUploadDownloadJson
        {
            get { return (bool)this.GetValue(LogUploadDownloadJsonProperty); }
            set { this.SetValue(LogUploadDownloadJsonProperty, value); }
        }
        public bool HideTaxPayerAction
        {
            get { return (bool)this.GetValue(HideTaxPayerActionProperty); }
            set { this.SetValue(HideTaxPayerActionProperty, value); }
        }

        /// <summary>
        /// When true, FilingPeriod and ViewMode changes do not load data; saving and visibility
        /// changes still happen.
        /// </summary>
        public bool LoadEventOnlyOnButtonClick
        {
            get { return (bool)this.GetValue(LoadEventOnlyOnButtonClickProperty); }
            set { this.SetValue(LoadEventOnlyOnButtonClickProperty, value); }
        }

        public int NumberOfTransactionsSupported
        {
            get { return (int)this.GetValue(NumberOfTransactionsSupportedProperty); }
            set { this.SetValue(NumberOfTransactionsSupportedProperty, value); }
        }

        public int NumberOfTransactions
        {
            get { return (int)this.GetValue(NumberOfTransactionsProperty); }
            set { this.SetValue(NumberOfTransactionsProperty, value); }
        }

        public bool IsCorporateVersion
        {
            get { return (bool)this.GetValue(IsCorporateVersionProperty); }
            set { this.SetValue(IsCorporateVersionProperty, value); }
        }

        /// <summary>
        /// Gates the first HSN branch in both FYCallBack and FilingPeriodCallBack; when false,
        /// years after 2024 fall through to the New-panel or sandbox rules.
        /// </summary>
        public bool IsHSNBifurcationInR1andR1AImplementedInProduction
        {
            get { return (bool)this.GetValue(IsHSNBifurcationInR1andR1AImplementedInProductionProperty); }
            set { this.SetValue(IsHSNBifurcationInR1andR1AImplementedInProductionProperty, value); }
        }

        /// <summary>
        /// Holds the result of Shared.CheckFYLicenseAvailable; false makes txtNote visible.
        /// </summary>
        public bool LicenseVersion
        {
            get { return (bool)this.GetValue(LicenseVersionProperty); }
            set { this.SetValue(LicenseVersionProperty, value); }
        }

        public string SignType
        {
            get { return (string)this.GetValue(SignTypeProperty); }
            set { this.SetValue(SignTypeProperty, value); }
        }

        /// <summary>
        /// Picks the label and the identifier used for signing. ESIGN in any case uses the
        /// authorised person's Aadhaar number. EVC and every other value, including null, use the
        /// PAN. Setting the same value again is ignored.
        /// </summary>
        private static void SignTypeCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR1Upload obj = (GSTR1Upload)d;

            if (e.NewValue?.ToString() == e.OldValue?.ToString())
            {
                return;
            }

            switch (obj.SignType?.ToUpper())
            {
                case "ESIGN":
                    obj.signIDDesc = "Auth. Person Aadhar No.";
                    obj.SignID = obj.AuthPersonAadhaar;
                    break;
                case "EVC":
                    obj.signIDDesc = "Auth. Person PAN";
                    obj.SignID = obj.AuthPersonPAN;
                    break;
                default:
                    obj.signIDDesc = "Auth. Person PAN";
                    obj.SignID = obj.AuthPersonPAN;
                    break;
            }
        }

        public ObservableCollection<ListAuthPersonItem> AuthSignatory
        {
            get { return (ObservableCollection<ListAuthPersonItem>)this.GetValue(AuthSignatoryProperty); }
            set { this.SetValue(AuthSignatoryProperty, value); }
        }

        public string SignID
        {
            get { return (string)this.GetValue(SignIDProperty); }
            set { this.SetValue(SignIDProperty, value); }
        }

        public string EVCOTP
        {
            get { return (string)this.GetValue(EVCOTPProperty); }
            set { this.SetValue(EVCOTPProperty, value); }
        }

        public string BranchName
        {
            get { return (string)this.GetValue(BranchNameProperty); }
            set { this.SetValue(BranchNameProperty, value); }
        }

        public string Constitution
        {
            get { return (string)this.GetValue(ConstitutionProperty); }
            set { this.SetValue(ConstitutionProperty, value); }
        }

        private string AuthName
        {
            get { return (string)this.GetValue(AuthNameProperty); }
            set { this.SetValue(AuthNameProperty, value); }
        }

        public string AuthPersonName
        {
            get { return (string)this.GetValue(AuthPersonNameProperty); }
            set { this.SetValue(AuthPersonNameProperty, value); }
        }

        /// <summary>
        /// Whenever the authorised person's name changes, selects in cboSignName the entry whose
        /// value equals the current SignID.
        /// </summary>
        private static void AuthPersonNameCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR1Upload obj = (GSTR1Upload)d;

            obj.cboSignName.SelectedValue = obj.SignID;
        }
        #endregion


        #endregion
    }
}
