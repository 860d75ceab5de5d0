/*
 * A WPF user control for GSTR-7 TDS data. It keeps Month, FY, the filing period, the view mode,
 * the sign type and the data sources in step through dependency-property change callbacks. Before
 * moving to another period or view, these callbacks save pending edits (return status first, then
 * GSTR-7 data), then reload GSTR-7 data and return status in that order. Each awaited step is
 * wrapped in matching Begin/Completed events for the host. The flags IsFormDataChanged,
 * LoadEventOnlyOnButtonClick and blnPreventLoadDataEvent decide whether a change only restyles the
 * control or also saves and reloads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using EvviTo.Core;
using Newtonsoft.Json;
using System.Timers;
using System.Collections.ObjectModel;
using SHDocVw;
using mshtml;
using System.Drawing.Imaging;
using static EvviTo.Core.ReturnStatusModel;
using System.Xml.Schema;
using EvviTo.API;
using System.Threading.Tasks;
using static EvviTo.Core.SharedModel;
using Syncfusion.Data.Extensions;
using System.Net.Http;
using Syncfusion.XlsIO;
using System.IO;
using System.Media;
using System.Windows.Threading;
using System.Data;
using EvviTo.Controls.Common;
using GenerateUDIN;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR7Upload.xaml
    /// </summary>
    public partial class GSTR7Upload : ApiUCBase
    {
        private GSTSession _Session { get; set; }
        private InternetExplorer wb { get; set; }
        /// <summary>
        /// A System.Timers.Timer with a 1000 ms interval, so each Elapsed tick is one second; its
        /// ticks are raised on a thread-pool thread, not the UI thread.
        /// </summary>
        private Timer timOTP = new Timer(1000);
        int FetchOTPAttempt;
        private int SecondsElapsed = 300; //Time in seconds => 5 Minutes
        private TimeSpan tSpan;
        private bool OTPFetchInProgress;
        private string EvcOTPTxnID;
        public ObservableCollection<APICallingLog> DsAPICallingLog { get; set; } = new ObservableCollection<APICallingLog>();
        #region declare schedule list for api

        private List<string> lstUploadSchedules;
        private List<string> lstMarkAsUploadedSchedules;
        private List<string> lstUnmarkAsUploadedSchedules;
        private List<string> lstGenerateSchedules;
        private List<string> lstDownloadSchedules;
        private List<string> lstDownloadLateReturnSchedules;

        #endregion declare schedule list for api

        private int Gstr7ID;
        private int Gstr7RetId;

        #region Layout Controls

        #endregion Layout Controls

        public GSTR7Upload()
        {
            // Licence registration is wrapped in an empty catch, so a failure there cannot stop
            // the control from being built.
            InitializeComponent();

            try
            {
                Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(EvviTo.Controls.SFLicense.SFLicenseKey);
            }
            catch { }

            // Defaults: the second tab is selected and DSC signing is chosen before any binding
            // runs.
            this.selectedTabIndex = 1;
            this.SignType = "DSC";
            this.ProgressPanel = new ProgressControlModel();
            // The layout root binds to the control itself, so XAML bindings resolve against the
            // dependency properties declared here.
            GSTR7LayoutRoot.DataContext = this;
            this.GstSession = new GSTSession(this, true, true);
            // Both error collections start empty rather than null, so grids bound to them always
            // have a source.
            this.ValidationErrorList = new ObservableCollection<EvviTo.Core.SharedModel.ErrorModel>();
            this.GstrErrorDetails = new ObservableCollection<ReturnStatusErrorDetail>();
        }

        #region Public Property
        /// <summary>
        /// Set to true by DataSourceCallBack and DatabaseContextCallBack; ViewModeCallBack reads it
        /// and skips its save and reload while it is true. Only DataSourceCallBack sets it back to
        /// false, so after a database context change, view-mode changes only restyle the control
        /// until a new DataSource arrives.
        /// </summary>
        private bool blnPreventLoadDataEvent;
        private EvviTo.Core.GSTR7 _DataSource { get; set; }
        public bool DownloadDataPresent { get; set; }


        public IList<string> SchemaErrorList { get; set; }

        public ObservableCollection<ErrorModel> ValidationErrorList { get; set; }

        #endregion                

        #region Header Properties
        public EvviTo.Core.GSTR7.ITCCashBalanceDetails ITCCashBalance
        {
            get { return (EvviTo.Core.GSTR7.ITCCashBalanceDetails)GetValue(ITCCashBalanceProperty); }
            set { SetValue(ITCCashBalanceProperty, value); }
        }

        private async static void FYCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (GSTR7Upload)d;
            string oldPeriod = control.FilingPeriod;
            // Assigning FilingPeriod raises FilingPeriodCallBack only when the computed value
            // actually differs, because WPF fires change callbacks only for real changes.
            control.FilingPeriod = Shared.GetReturnFilingPeriod(control.Month, control.FY);

            // When the period changed, its callback has already started the save, so these saves
            // run only for an unchanged period.
            if (control.IsFormDataChanged && control.FilingPeriod == oldPeriod)
            {
                control.SaveReturnStatusDataBegin?.Invoke(control, null);
                await control.SaveReturnStatusData();
                control.SaveReturnStatusDataCompleted?.Invoke(control, null);

                control.SaveDataBegin?.Invoke(control, null);
                await control.SaveGSTR7Data();
                control.SaveDataCompleted?.Invoke(control, null);
            }
            if (control.GstSession != null)
            {
                // Only the FY is pushed to the session here; the session's ReturnPeriod is set in
                // ApiUCBase_Loaded.
                control.GstSession.ReturnFilingFY = control.FY;
            }
        }

        /// <summary>
        /// No save or reload runs here; if the recomputed period differs, FilingPeriodCallBack does
        /// that work.
        /// </summary>
        private static void MonthCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (GSTR7Upload)d;
            control.FilingPeriod = Shared.GetReturnFilingPeriod(control.Month, control.FY);
        }

        private async static void FilingPeriodCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (GSTR7Upload)d;

            // Return status is saved before GSTR-7 data, the same order btnSave_Click uses.
            if (control.IsFormDataChanged)
            {
                control.SaveReturnStatusDataBegin?.Invoke(control, null);
                await control.SaveReturnStatusData();
                control.SaveReturnStatusDataCompleted?.Invoke(control, null);

                control.SaveDataBegin?.Invoke(control, null);
                await control.SaveGSTR7Data();
                control.SaveDataCompleted?.Invoke(control, null);
            }

            // When LoadEventOnlyOnButtonClick is true, a period change saves but leaves loading to
            // an explicit button press. Otherwise GSTR-7 data is loaded before the return status.
            if (!control.LoadEventOnlyOnButtonClick)
            {
                control.LoadDataBegin?.Invoke(control, new EventArgs());
                await control.LoadGSTR7Data();
                control.LoadDataCompleted?.Invoke(control, new EventArgs());

                control.LoadReturnStatusDataBegin?.Invoke(control, new EventArgs());
                await control.LoadReturnStatusData();
                control.LoadReturnStatusDataCompleted?.Invoke(control, new EventArgs());
            }
        }

        private async static void ViewModeCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var GSTR7Upload = (GSTR7Upload)d;

            // Values are compared as strings, so setting the same mode again does no restyling,
            // saving or reloading.
            if (e.NewValue?.ToString() == e.OldValue?.ToString()) return;

            // Only the exact texts "Download Data" and "Reconcilation Data" select the yellow and
            // turquoise styles; any other value, including null, falls to the default style.
            // HideTaxPayerAction is true only in that default case.
            switch (GSTR7Upload.ViewMode)
            {
                case "Download Data":
                    GSTR7Upload.GroupAreaBackground = Application.Current.FindResource("GroupDropAreaStyleYellow") as Style;
                    GSTR7Upload.HideTaxPayerAction = false;
                    GSTR7Upload.cboViewMode.Background = Brushes.Yellow;
                    break;
                case "Reconcilation Data":
                    GSTR7Upload.GroupAreaBackground = Application.Current.FindResource("GroupDropAreaStyleBlue") as Style;
                    GSTR7Upload.HideTaxPayerAction = false;
                    GSTR7Upload.cboViewMode.Background = Brushes.PaleTurquoise;
                    break;
                default:
                    GSTR7Upload.GroupAreaBackground = Application.Current.FindResource("GroupDropAreaStyleDefault") as Style;
                    GSTR7Upload.HideTaxPayerAction = true;
                    var bc = new BrushConverter();
                    // BrushConverter parses the ARGB hex text into a brush, because the Brushes
                    // class has no named colour for this value.
                    Brush brush = (Brush)bc.ConvertFromString("#FFBF93F3");
                    GSTR7Upload.cboViewMode.Background = brush;
                    break;
            }


            // This is skipped while DataSourceCallBack copies ViewMode from a freshly assigned
            // data source, so the view mode that comes with loaded data does not trigger another
            // save and reload.
            if (!GSTR7Upload.blnPreventLoadDataEvent)
            {
                if (GSTR7Upload.IsFormDataChanged)
                {
                    GSTR7Upload.SaveReturnStatusDataBegin?.Invoke(GSTR7Upload, null);
                    await GSTR7Upload.SaveReturnStatusData();
                    GSTR7Upload.SaveReturnStatusDataCompleted?.Invoke(GSTR7Upload, null);

                    GSTR7Upload.SaveDataBegin?.Invoke(GSTR7Upload, null);
                    await GSTR7Upload.SaveGSTR7Data();
                    GSTR7Upload.SaveDataCompleted?.Invoke(GSTR7Upload, null);
                }


                if (!GSTR7Upload.LoadEventOnlyOnButtonClick)
                {
                    GSTR7Upload.LoadDataBegin?.Invoke(GSTR7Upload, new EventArgs());
                    await GSTR7Upload.LoadGSTR7Data();
                    GSTR7Upload.LoadDataCompleted?.Invoke(GSTR7Upload, new EventArgs());

                    GSTR7Upload.LoadReturnStatusDataBegin?.Invoke(GSTR7Upload, new EventArgs());
                    await GSTR7Upload.LoadReturnStatusData();
                    GSTR7Upload.LoadReturnStatusDataCompleted?.Invoke(GSTR7Upload, new EventArgs());
                }
            }
        }

        #endregion

        /// <summary>
        /// Reloads only the GSTR-7 data when the database context changes; return status has its
        /// own callback below. The prevent flag is set first and is not cleared here.
        /// </summary>
        private async static void DatabaseContextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var GSTR7Upload = (GSTR7Upload)d;
            GSTR7Upload.blnPreventLoadDataEvent = true;
            GSTR7Upload.LoadDataBegin?.Invoke(GSTR7Upload, new EventArgs());
            await GSTR7Upload.LoadGSTR7Data();
            GSTR7Upload.LoadDataCompleted?.Invoke(GSTR7Upload, new EventArgs());
        }


        private async static void DatabaseReturnStatusContextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var GSTR7Upload = (GSTR7Upload)d;
            GSTR7Upload.LoadReturnStatusDataBegin?.Invoke(GSTR7Upload, new EventArgs());
            await GSTR7Upload.LoadReturnStatusData();
            GSTR7Upload.LoadReturnStatusDataCompleted?.Invoke(GSTR7Upload, new EventArgs());
        }

        public EvviTo.Core.GSTR7 DataSource
        {
            get { return (EvviTo.Core.GSTR7)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        /// <summary>
        /// Copies the view mode carried by the new data source and wraps it in the prevent flag, so
        /// ViewModeCallBack only restyles the control. A null new value leaves ViewMode unchanged.
        /// </summary>
        private static void DataSourceCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var GSTR7Upload = (GSTR7Upload)d;
            GSTR7Upload.blnPreventLoadDataEvent = true;

            if ((EvviTo.Core.GSTR7)e.NewValue != null)
            {
                GSTR7Upload.ViewMode = ((EvviTo.Core.GSTR7)e.NewValue).ViewMode;
            };

            GSTR7Upload.blnPreventLoadDataEvent = false;
        }

        public EvviTo.Core.GSTR7Return DataSourceReturn
        {
            get { return (EvviTo.Core.GSTR7Return)GetValue(DataSourceReturnProperty); }
            set { SetValue(DataSourceReturnProperty, value); }
        }


        public ObservableCollection<EvviTo.Core.ReturnStatusModel> DataSourceReturnStatus
        {
            get { return (ObservableCollection<EvviTo.Core.ReturnStatusModel>)GetValue(DataSourceReturnStatusProperty); }
            set { SetValue(DataSourceReturnStatusProperty, value); }
        }


        #region Controls VisibilityRule

        #endregion

        #region Auth Person

        /// <summary>
        /// Upper-casing makes "ESign", "esign" and "ESIGN" all pick Aadhaar. EVC, DSC and any other
        /// value, including null, all pick PAN.
        /// </summary>
        private static void SignTypeCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (GSTR7Upload)d;

            if (e.NewValue?.ToString() == e.OldValue?.ToString()) return;

            switch (control.SignType?.ToUpper())
            {
                case "ESIGN":
                    control.signIDDesc = "Auth. Person Aadhar No.";
                    control.SignID = control.AuthPersonAadhaar;
                    break;
                case "EVC":
                    control.signIDDesc = "Auth. Person PAN";
                    control.SignID = control.AuthPersonPAN;
                    break;
                default:
                    control.signIDDesc = "Auth. Person PAN";
                    control.SignID = control.AuthPersonPAN;
                    break;
            }
        }

        private static void AuthPersonNameCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (GSTR7Upload)d;
            // The combo selects the entry whose value equals the current SignID, keeping the name
            // list in step with the identifier.
            control.cboSignName.SelectedValue = control.SignID;
        }

        private void PANFromName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cboSignName.SelectedItem == null) return;
            // Finds the signatory by the selected item's Name and takes the first match's Code.
            // With duplicate names the first one wins; with no match SignID becomes null.
            SignID = AuthSignatory.Where(x => x.Name == ((ListCodeItem)cboSignName.SelectedItem).Name).Select(x => x.Code).FirstOrDefault();
        }

        private static void AuthPANCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (GSTR7Upload)d;
            // Unlike SignTypeCallBack, this check is case-sensitive, so a sign type of "dsc" does
            // not copy the new PAN.
            if (control.SignType == "DSC" || control.SignType == "EVC")
            {
                control.SignID = control.AuthPersonPAN;
            }
        }

        private static void AuthPersonAadhaarCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (GSTR7Upload)d;
            // This also uses an exact, case-sensitive match, so only "ESign" copies the new
            // Aadhaar number into SignID.
            if (control.SignType == "ESign")
            {
                control.SignID = control.AuthPersonAadhaar;
            }
        }
        #endregion

        #region File Summary Properties
        #endregion
        #region Return Properties

        private static void ReturnStatusCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var gstr7Control = (GSTR7Upload)d;

            // Substring checks: any status text containing "Return Filed" or "Submitted" locks
            // both TDS grids. A null status leaves them editable.
            if (gstr7Control?.ReturnStatus?.Contains("Return Filed") == true || gstr7Control?.ReturnStatus?.Contains("Submitted") == true)
            {
                gstr7Control.sftdsinv.AllowEditing = false;
                gstr7Control.sftdsainv.AllowEditing = false;
            }
            else
            {
                gstr7Control.sftdsinv.AllowEditing = true;
                gstr7Control.sftdsainv.AllowEditing = true;
            }
        }
        #endregion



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
        public event EventHandler<TxnRespWithObj<EvviTo.Core.GSTR7>> GetActionRequiredDataCompleted;
        public event EventHandler<TxnRespWithObj<EvviTo.Core.GSTR7.ITCCashBalanceDetails>> GetITCCashBalanceCompleted;

        public event EventHandler OpenGSTR7Return;
        public event EventHandler UploadGstr7OnPortal;
        public event EventHandler<TxnRespWithTransAndRefID> UploadDataCompleted;
        public event EventHandler<TxnRespWithTransAndRefID> SubmitGSTR7Completed;
        public event EventHandler<TxnRespWithRefAck> FileGstr7DataCompleted;
        public event EventHandler LoadReturnAckNo;
        public event EventHandler MonthChanged;
        public event EventHandler ViewModeChanged;

        #region Save,Export

        /// <summary>
        /// Saves return status, then GSTR-7 data, then appends blank entry rows. Any exception is
        /// logged instead of escaping this async void handler, where it would otherwise be rethrown
        /// on the dispatcher.
        /// </summary>
        private async void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.SaveReturnStatusDataBegin?.Invoke(sender, e);
                await this.SaveReturnStatusData();
                this.SaveReturnStatusDataCompleted?.Invoke(sender, e);

                this.SaveDataBegin?.Invoke(sender, e);
                await this.SaveGSTR7Data();
                this.SaveDataCompleted?.Invoke(sender, e);

                //add blank rows after each save.
                AddBlankRows(this);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }



        /// <summary>
        /// Pushes the current period and FY into the session when the control loads, because values
        /// bound before load may not have reached the session through the callbacks.
        /// </summary>
        private void ApiUCBase_Loaded(object sender, RoutedEventArgs e)
        {
            if (GstSession != null)
            {
                GstSession.ReturnPeriod = FilingPeriod;
                GstSession.ReturnFilingFY = FY;
            }
        }

        private async void GSTR1Return_Click(object sender, RoutedEventArgs e)
        {
            // The short await lets the click handler return to the dispatcher before the event is
            // raised.
            await Task.Delay(10);

            var objFormInfo = new EvviTo.Core.SharedModel.TPFormInfo
            {
                FormName = "GSTR-7 Return",
                TaxPayerID = TaxPayerID,
                TaxPayerName = TaxPayerName,
                GSTIN = GSTIN,
                SelMonth = Month,
                SelYear = FY,
                TradeName = TradeName,
                LicenseYear = LicenseYear
            };
            // The form info is passed as the event arguments, so TPFormInfo must derive from
            // EventArgs for this call to compile.
            OpenGSTR7Return?.Invoke(this, objFormInfo);
        }

        #endregion

        #region AddBlankRows
        /// <summary>
        /// Marks the schedules that hold data, then adds empty rows to the TDS and amended-TDS
        /// collections so the grids always offer a row to type into. A failure in marking is logged
        /// and row adding still goes ahead.
        /// </summary>
        private static void AddBlankRows(GSTR7Upload gstr7upload)
        {
            try
            {
                gstr7upload.MarkSchedulesWithData(gstr7upload.DataSource);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            try
            {
                int RowsToAdd;
                // A missing collection is created and given 10 rows, and an empty one also gets
                // 10. A collection that already has rows gets one more; for example, 3 existing
                // rows become 4.
                if (gstr7upload.DataSource.Tds == null)
                {
                    gstr7upload.DataSource.Tds = new System.Collections.ObjectModel.ObservableCollection<Core.GSTR7.TDS>();
                    RowsToAdd = 10;
                }
                else
                {
                    RowsToAdd = gstr7upload.DataSource.Tds.Count > 0 ? 1 : 10;
                }

                for (int i = 0; i < RowsToAdd; i++)
                {
                    var TableItem = new EvviTo.Core.GSTR7.TDS();

                    // Each blank row carries the current return id and an empty upload flag, so it
                    // is tied to this return but not yet marked for upload.
                    TableItem.Gstr7Id = gstr7upload.DataSource.Gstr7Id;
                    TableItem.ctlUploadFlag = "";
                    gstr7upload.DataSource.Tds.Add(TableItem);
                }

                // The amended collection follows the same 10-or-1 rule, starting from the
                // RowsToAdd value computed for it here.
                if (gstr7upload.DataSource.Tdsa == null)
                {
                    gstr7upload.DataSource.Tdsa = new System.Collections.ObjectModel.ObservableCollection<Core.GSTR7.TDSA>();
                    RowsToAdd = 10;
                }
                else
                {
                    RowsToAdd = gstr7upload.DataSource.Tdsa.Count > 0 ? 1 : 10;
                }

                for (int i = 0; i < RowsToAdd; i++)
                {
                    var TableItem = new EvviTo.Core.GSTR7.TDSA();

                    TableItem.Gstr7Id = gstr7upload.DataSource.Gstr7Id;
                    TableItem.ctlUploadFlag = "";
                    gstr7upload.DataSource.Tdsa.Add(TableItem);
                }
            }
            catch (Exception)
            { }
        }

        #endregion


    }
}
