/*
 * Backs a WPF user control for GSTR-3B returns: the constructor binds the layout to the control
 * itself, opens a GST session and sets the initial tab and progress state. When FY changes,
 * FYCallBack recomputes FilingPeriod, rechecks the licence and may auto-save. It then enables or
 * locks the unregistered-detail grid and swaps the Table 4 row captions and colours for the chosen
 * period. MonthCallBack only recomputes FilingPeriod. Both callbacks share FY, Month and
 * FilingPeriod, and FYCallBack reads the old period before recomputing it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.ReturnStatusModel;
using Syncfusion.Windows.Tools.Controls;
using Application = System.Windows.Application;
using CheckBox = System.Windows.Controls.CheckBox;
using ComboBox = System.Windows.Controls.ComboBox;
using Control = System.Windows.Controls.Control;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using MessageBox = System.Windows.MessageBox;
using MessageBoxButton = System.Windows.MessageBoxButton;
using MessageBoxImage = System.Windows.MessageBoxImage;
using Path = System.IO.Path;
using RadioButton = System.Windows.Controls.RadioButton;
using TabControl = System.Windows.Controls.TabControl;
using TextBox = System.Windows.Controls.TextBox;
using UserControl = System.Windows.Controls.UserControl;
using Syncfusion.SfSkinManager;
using System.Windows.Media;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using Syncfusion.XlsIO;
using Syncfusion.Pdf.Grid;
using GenerateUDIN;
using Newtonsoft.Json.Linq;
using System.Windows.Threading;
using SHDocVw;
using mshtml;
using Newtonsoft.Json;
using System.Windows.Media.Media3D;
using System.Data;
using Syncfusion.UI.Xaml.Grid.Converter;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR3BUpload : ApiUCBase
    {
        private int FetchOTPAttempt;
        TimeSpan tSpan;
        private bool OTPFetchInProgress = false;
        private string EvcOTPTxnID;
        bool blnPreventLoadDataEvent = false;

        int Gstr1ID;
        public bool ApplyNewITCRule86B { get; set; }
        /// <summary>
        /// Defaults to true, and FYCallBack sets it back to true on every FY change, so a false
        /// value lasts only until the next year switch.
        /// </summary>
        public bool ApplyNewITCRule { get; set; } = true;
        private GSTSession _Session { get; set; }
        private EvviTo.Core.GSTR3B _DataSource { get; set; }
        private InternetExplorer wb { get; set; }
        private InternetExplorer wbChallan { get; set; }

        public bool DownloadDataPresent { get; set; } = false;
        /// <summary>
        /// A System.Timers.Timer raises Elapsed every 1000 ms once enabled, on a thread-pool thread
        /// rather than the WPF dispatcher thread, so handlers touching controls must marshal back.
        /// </summary>
        private System.Timers.Timer timOTP = new System.Timers.Timer(1000);
        /// <summary>
        /// Starts at 300, which is five minutes of one-second ticks.
        /// </summary>
        private int SecondsElapsed = 300;
        public ObservableCollection<GSTRSummaryPanelModel> Summary { get; set; } = new ObservableCollection<GSTRSummaryPanelModel>();
        public ObservableCollection<APICallingLog> DsAPICallingLog { get; set; } = new ObservableCollection<APICallingLog>();
        public GSTR3BUpload()
        {
            // Any construction failure is logged rather than thrown, so the control may still
            // appear partly initialised.
            try
            {
                InitializeComponent();
                try
                {
                    // A licence registration failure is swallowed on its own so the rest of the
                    // setup still runs.
                    Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
                }
                catch { }
                this.ReturnStatus = "";
                this.selectedTabIndex = 2;
                this.ValidationTab = Visibility.Hidden;
                this.ProgressPanel = new ProgressControlModel();
                // Bindings under the layout root resolve against this control's own properties,
                // such as Summary and ProgressPanel.
                this.GSTR3BLayoutRoot.DataContext = this;
                GstSession = new GSTSession(this, true, true);

                GstrErrorDetails = new ObservableCollection<ReturnStatusErrorDetail>();

                radOptimise.IsChecked = true;
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }


        #region
        private Style GroupAreaBackground
        {
            get { return (Style)base.GetValue(GroupAreaBackgroundProperty); }
            set { base.SetValue(GroupAreaBackgroundProperty, value); }
        }
        #endregion

        public IList<string> SchemaErrorList { get; set; }
        #region Dependency Property
        /// <summary>
        /// Gstr2 dependency property declared to bind the Gstr2 dependency property from the ViewModel 
        /// </summary>
        public Gstr2 dsGSTR2
        {
            get { return (Gstr2)GetValue(dsGSTR2Property); }
            set { SetValue(dsGSTR2Property, value); }
        }

        /// <summary>
        /// Gstr1 dependency property declared to bind the Gstr1 dependency property from the ViewModel 
        /// </summary>
        public Gstr1 dsGSTR1
        {
            get { return (Gstr1)GetValue(dsGSTR1Property); }
            set { SetValue(dsGSTR1Property, value); }
        }

        /// <summary>
        /// The handler is async void, so WPF does not wait for the save below. Exceptions raised
        /// after the await are still caught by the try block in here.
        /// </summary>
        private static async void FYCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                var viewModel = (GSTR3BUpload)d;
                // The old value is kept so the auto-save runs only when this FY change leaves
                // FilingPeriod the same. That happens, for example, when Month is "00" and no
                // recomputation occurs.
                string oldPeriod = viewModel.FilingPeriod;

                // Month "00" means no month is chosen yet, so FilingPeriod keeps its previous
                // value.
                if (viewModel.Month != "00")
                {
                    viewModel.FilingPeriod = Shared.GetReturnFilingPeriod(viewModel.Month, viewModel.FY);
                }

                //if it is a new financial year and month then ApplyNewITCRule should be true/If want to show Opening and ITC reversal in table 4B-2
                viewModel.ApplyNewITCRule = true;

                #region Check License
                viewModel.LicenseVersion = Shared.CheckFYLicenseAvailable(viewModel.LicenseYear, viewModel.FY, viewModel.LicenseVersion);
                #endregion

                #region auto save to update the Balance ITC
                // Return status is saved first and synchronously, then the GSTR-3B data is
                // awaited, each step wrapped in its begin and completed events.
                if (viewModel.IsFormDataChanged == true && viewModel.FilingPeriod == oldPeriod)
                {
                    viewModel.SaveReturnStatusDataBegin?.Invoke(viewModel, null);
                    viewModel.SaveReturnStatusData();
                    viewModel.SaveReturnStatusDataCompleted?.Invoke(viewModel, null);

                    viewModel.SaveDataBegin?.Invoke(viewModel, null);
                    await viewModel.SaveGSTR3BData();
                    viewModel.SaveDataCompleted?.Invoke(viewModel, null);
                }
                #endregion

                #region To Allow Editing According Filing Period
                // For FY "2025-2026", 2025 is greater than 2024, so period "072025" locks the grid
                // while "042025" to "062025" keep it editable. FY "2024-2025" or a null FY, which
                // reads as "0", leaves it editable. An FY shorter than four characters throws in
                // Substring, and the catch logs it.
                if (Convert.ToInt16(viewModel?.FY?.Substring(0, 4) ?? "0") > 2024 && viewModel.FilingPeriod != "042025"
                    && viewModel.FilingPeriod != "052025" && viewModel.FilingPeriod != "062025")
                {
                    viewModel.sfUnregDetail.IsEnabled = false;
                    viewModel.sfUnregDetail.AllowEditing = false;

                }
                else
                {
                    viewModel.sfUnregDetail.IsEnabled = true;
                    viewModel.sfUnregDetail.AllowEditing = true;
                }
                #endregion
                // Captions and the session's filing FY change only when a session exists.
                if (viewModel.GstSession != null)
                {
                    viewModel.GstSession.ReturnFilingFY = viewModel.FY;
                    // Because && binds tighter than ||, this is true for FY "2022-2023" outside
                    // months 04 to 07, or for any FY starting after 2022. For example, "2022-2023"
                    // with Month "08" gets the new captions, with Month "05" the old ones, and
                    // "2021-2022" always the old ones.
                    if (viewModel.FY == "2022-2023" && (viewModel.Month != "04" && viewModel.Month != "05" && viewModel.Month != "06" && viewModel.Month != "07") ||
                        Convert.ToInt16(viewModel.FY.Substring(0, 4)) > 2022)
                    {
                        viewModel.lbl4B1.Text = "1. As per rules 38,42 and 43 of CGST Rules and Section 17(5) ";
                        viewModel.lbl4D.Text = "D. Other Details ";
                        viewModel.lbl4D1.Text = "1.  ITC reclaimed which was reversed under Table 4(B)(2) in earlier tax period ";
                        viewModel.lbl4D2.Text = "2. Ineligible ITC under section 16(4) and ITC restricted due to PoS provisions";
                        viewModel.NoteForRreclaimITC.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        viewModel.lbl4B1.Text = "1. As per rules 42,43 of CGST Rules ";
                        viewModel.lbl4D.Text = "D. Ineligible ITC ";
                        viewModel.lbl4D1.Text = "1. As per section 17(5) ";
                        viewModel.lbl4D2.Text = "2. Others ";
                        viewModel.NoteForRreclaimITC.Visibility = Visibility.Hidden;
                    }
                    // Blue marks the row that now holds the second line of the split. For FY
                    // "2022-2023", Month "02" highlights 4D2 and Month "11" highlights 4B2, while
                    // from FY "2023-2024" onward 4D2 is always highlighted.
                    if ((Convert.ToInt32(viewModel.FY.Substring(0, 4)) == 2022 && (viewModel.Month == "01" || viewModel.Month == "02" || viewModel.Month == "03")) || Convert.ToInt32(viewModel.FY.Substring(0, 4)) >= 2023)
                    {
                        viewModel.lbl4D2.Foreground = System.Windows.Media.Brushes.Blue;
                        viewModel.lbl4B2.Foreground = System.Windows.Media.Brushes.Black;
                    }
                    else
                    {
                        viewModel.lbl4D2.Foreground = System.Windows.Media.Brushes.Black;
                        viewModel.lbl4B2.Foreground = System.Windows.Media.Brushes.Blue;
                    }
                }

            }
            catch (System.Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Unlike FYCallBack, this only recomputes the period: it does no licence check, no
        /// auto-save and no relabelling.
        /// </summary>
        private static void MonthCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                var viewModel = (GSTR3BUpload)d;
                // Same "00" guard as FYCallBack, so clearing the month keeps the last filing
                // period.
                if (viewModel.Month != "00")
                {
                    viewModel.FilingPeriod = Shared.GetReturnFilingPeriod(viewModel.Month, viewModel.FY);
                }
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// ReturnAckNo for which GSTR3B is filed.
        /// </summary>
        public string ReturnAckNo
        {
            // The value is stored in ReturnAckNoProperty, so bindings and property-changed
            // callbacks see each assignment.
            get { return (string)GetValue(ReturnAckNoProperty); }
            set { SetValue(ReturnAckNoProperty, value); }
        }

        /// <summary>
        /// ReturnDate for which GSTR3B is filed.
        /// </summary>
        public string ReturnDate
        {
            // The date is held as a plain string and is not parsed or validated here.
            get { return (string)GetValue(ReturnDateProperty); }
            set { SetValue(ReturnDateProperty, value); }
        }
        #endregion
    }
}
