/*
 * Backs a WPF user control for an annual return. Most members are dependency-property wrappers
 * that the layout binds to, because the constructor makes the control its own DataContext. Change
 * callbacks chain the work: a new FY sets FilingPeriod, and a new FilingPeriod or ViewMode first
 * saves pending edits (return status, then return data) and then reloads (return data, then return
 * status), with Begin/Completed events around each awaited step. blnPreventLoadDataEvent lets
 * DataSource and DatabaseContext updates change ViewMode without starting that save-and-load
 * chain. SignType, and changes to the person's PAN or Aadhaar, decide which identifier ends up in
 * SignID.
 */
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using Syncfusion.Pdf;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Entity;
using System.IO.Compression;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using EvviTo.Core;
namespace EvviTo.Controls.GSTR
{
	public partial class GSTR4AnnualUpload : ApiUCBase
	{
		public event EventHandler ChallanThroughChrome;

		/// <summary>
		/// System.Timers.Timer with a 1000 ms interval, so once started it raises Elapsed about
		/// once a second on a thread-pool thread, not on the UI thread.
		/// </summary>
		private Timer timOTP = new Timer(1000);

		private int FetchOTPAttempt;

		/// <summary>
		/// Starts at 300 seconds, which is five minutes at one tick per second.
		/// </summary>
		private int SecondsElapsed = 300;

		private TimeSpan tSpan;

		private bool OTPFetchInProgress;

		private string EvcOTPTxnID;

		private List<string> lstUploadSchedules;

		private List<string> lstMarkAsUploadedSchedules;

		private List<string> lstUnmarkAsUploadedSchedules;

		private List<string> lstGenerateSchedules;

		private List<string> lstDownloadSchedules;

		/// <summary>
		/// DatabaseContextCallBack sets this to true, and DataSourceCallBack sets it true and then
		/// false. While it is true, ViewModeCallBack only restyles the view and skips its save and
		/// load.
		/// </summary>
		private bool blnPreventLoadDataEvent;

		private bool blnDataValidationCompleted;

		private int SummaryLoadCallNo;

		private int ErrorSNo;

		public ObservableCollection<GSTRSummaryPanelModel> Summary { get; set; } = new ObservableCollection<GSTRSummaryPanelModel>();

		private bool blnFormLoad { get; set; } = true;

		private GSTSession _Session { get; set; }

		private int Gstr4AnnualId;

		private GSTR4Annual _DataSource { get; set; }

		public bool DownloadDataPresent { get; set; }

		/// <summary>
		/// InitializeComponent must run before ConnectNamedElementEvents, because the named
		/// elements exist only after the XAML is loaded.
		/// </summary>
		public GSTR4AnnualUpload()
		{
			InitializeComponent();
			ConnectNamedElementEvents();
			try
			{
				// Any failure to register the license is swallowed, so the control is still built
				// without it.
				Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
			}
			catch
			{
			}
			blnDataValidationCompleted = false;
			// The control starts on tab index 2.
			selectedTabIndex = 2;
			base.ProgressPanel = new ProgressControlModel();
			// Binding the layout root to this control lets XAML paths reach the dependency
			// properties below without a separate view model.
			GSTR4AnnualLayoutRoot.DataContext = this;
			base.GstSession = new GSTSession(this, true, true);
			// Both collections start empty rather than null, so bound grids have a source from the
			// start.
			this.ValidationErrorList = new ObservableCollection<SharedModel.ErrorModelNewReturn>();
			GstrErrorDetails = new ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail>();
		}

        /// <summary>
        /// These wrappers read and write through GetValue/SetValue, so bound elements see each
        /// change. Any change callback registered for a property runs only when its effective value
        /// actually changes.
        /// </summary>
        private SharedModel.BalanceTaxPayableDetails BalanceTaxPayable
        {
            get
            {
                return (SharedModel.BalanceTaxPayableDetails)GetValue(BalanceTaxPayableProperty);
            }
            set
            {
                SetValue(BalanceTaxPayableProperty, value);
            }
        }

        private Style GroupAreaBackground
        {
            get
            {
                return (Style)GetValue(GroupAreaBackgroundProperty);
            }
            set
            {
                SetValue(GroupAreaBackgroundProperty, value);
            }
        }

        private string signIDDesc
        {
            get
            {
                return (string)GetValue(signIDDescProperty);
            }
            set
            {
                SetValue(signIDDescProperty, value);
            }
        }

        private GSTR4Annual.CMP08Summary Table5_CmpSmry
        {
            get
            {
                return (GSTR4Annual.CMP08Summary)GetValue(Table5_CmpSmryProperty);
            }
            set
            {
                SetValue(Table5_CmpSmryProperty, value);
            }
        }

        private GSTR4Annual.ItcCashBalanceDetails ItcCashBalDetails
        {
            get
            {
                return (GSTR4Annual.ItcCashBalanceDetails)GetValue(ItcCashBalDetailsProperty);
            }
            set
            {
                SetValue(ItcCashBalDetailsProperty, value);
            }
        }

        private GSTR4AnnualReturnSummary.OffsetDtls OffsetDetailOtherThanRevCharge
        {
            get
            {
                return (GSTR4AnnualReturnSummary.OffsetDtls)GetValue(OffsetDetailOtherThanRevChargeProperty);
            }
            set
            {
                SetValue(OffsetDetailOtherThanRevChargeProperty, value);
            }
        }

        private GSTR4AnnualReturnSummary.OffsetDtls OffsetDetailRevCharge
        {
            get
            {
                return (GSTR4AnnualReturnSummary.OffsetDtls)GetValue(OffsetDetailRevChargeProperty);
            }
            set
            {
                SetValue(OffsetDetailRevChargeProperty, value);
            }
        }

        public bool IsWhatsAppEnabled
        {
            get { return (bool)GetValue(IsWhatsAppEnabledProperty); }
            set { SetValue(IsWhatsAppEnabledProperty, value); }
        }

		public IList<string> SchemaErrorList { get; set; }

		public string FY
		{
			get
			{
				return (string)GetValue(FYProperty);
			}
			set
			{
				SetValue(FYProperty, value);
			}
		}

		/// <summary>
		/// Derives the filing period from FY and refreshes LicenseVersion for that FY. It saves
		/// pending edits only when the period did not change. Being async void, the caller does not
		/// wait for the saves.
		/// </summary>
		private static async void FYCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			GSTR4AnnualUpload obj = (GSTR4AnnualUpload)(object)d;
			if (obj.FY == null || obj.FY.Length < 5)
				return;
			// Builds the period as "03" plus everything from index 5 of FY on, so FY is expected
			// to carry at least five characters before the part kept. A value shaped like
			// "AAAA-BB" gives "03BB". A null or shorter FY returns above, and exactly five gives
			// just "03".
			string oldPeriod = obj.FilingPeriod;
			obj.FilingPeriod = "03" + obj.FY.Substring(5);
			// The current LicenseVersion is passed in along with LicenseYear and FY, and the
			// returned value replaces it.
			obj.LicenseVersion = Shared.CheckFYLicenseAvailable(obj.LicenseYear, obj.FY, obj.LicenseVersion);
			// Assigning FilingPeriod above fires its own callback (when the value changes), and
			// that callback saves changed data, so this block saves only when the period is unchanged.
			if (obj.IsFormDataChanged && obj.FilingPeriod == oldPeriod)
			{
				// Each save is awaited before the next starts, so return status data is written
				// before the annual data. Subscribers see Begin and Completed around each save, in
				// that order.
				obj.SaveReturnStatusDataBegin?.Invoke(obj, null);
				await obj.SaveReturnStatusData();
				obj.SaveReturnStatusDataCompleted?.Invoke(obj, null);
				obj.SaveDataBegin?.Invoke(obj, null);
				await obj.SaveGSTR4AnnualData();
				obj.SaveDataCompleted?.Invoke(obj, null);
			}
		}

		
		public string ReturnAckNo
		{
			get
			{
				return (string)GetValue(ReturnAckNoProperty);
			}
			set
			{
				SetValue(ReturnAckNoProperty, value);
			}
		}

		public string ReturnDate
		{
			get
			{
				return (string)GetValue(ReturnDateProperty);
			}
			set
			{
				SetValue(ReturnDateProperty, value);
			}
		}

		public string FilingPeriod
		{
			get
			{
				return (string)GetValue(FilingPeriodProperty);
			}
			set
			{
				SetValue(FilingPeriodProperty, value);
			}
		}

		/// <summary>
		/// Awaiting the saves before the loads means the loads for the new period do not start
		/// until pending edits are written.
		/// </summary>
		private static async void FilingPeriodCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			GSTR4AnnualUpload obj = (GSTR4AnnualUpload)(object)d;
			if (obj.IsFormDataChanged)
			{
				obj.SaveReturnStatusDataBegin?.Invoke(obj, null);
				await obj.SaveReturnStatusData();
				obj.SaveReturnStatusDataCompleted?.Invoke(obj, null);
				obj.SaveDataBegin?.Invoke(obj, null);
				await obj.SaveGSTR4AnnualData();
				obj.SaveDataCompleted?.Invoke(obj, null);
			}

			// When loading is limited to a button click, the save above still runs but no reload
			// follows.
			if (obj.LoadEventOnlyOnButtonClick)
			{
				return;
			}

			// Annual data loads first and return status second, each bracketed by its
			// Begin/Completed events.
			obj.LoadDataBegin?.Invoke(obj, new EventArgs());
			await obj.LoadGSTR4AnnualData();
			obj.LoadDataCompleted?.Invoke(obj, new EventArgs());
			obj.LoadReturnStatusDataBegin?.Invoke(obj, new EventArgs());
			await obj.LoadReturnStatusData();
			obj.LoadReturnStatusDataCompleted?.Invoke(obj, new EventArgs());
		}

		public string ViewMode
		{
			get
			{
				return (string)GetValue(ViewModeProperty);
			}
			set
			{
				SetValue(ViewModeProperty, value);
			}
		}

		/// <summary>
		/// Restyles the view-mode area for the new mode. Unless DataSourceCallBack is setting the
		/// mode, it then saves and reloads in the same order as FilingPeriodCallBack.
		/// </summary>
		private static async void ViewModeCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			GSTR4AnnualUpload gSTR4AnnualUpload = (GSTR4AnnualUpload)(object)d;
			// Compares the string forms, so two nulls or two equal strings count as no change and
			// nothing is restyled.
			if (e.NewValue?.ToString() == e.OldValue?.ToString())
			{
				return;
			}

			switch (gSTR4AnnualUpload.ViewMode)
			{
				// Only the exact text "Download Data" turns on the yellow style and shows the tax
				// payer action. Every other value, null included, takes the default branch.
				case "Download Data":
					gSTR4AnnualUpload.GroupAreaBackground = Application.Current.FindResource("GroupDropAreaStyleYellow") as Style;
					gSTR4AnnualUpload.HideTaxPayerAction = false;
					((Control)(object)gSTR4AnnualUpload.cboViewMode).Background = Brushes.Yellow;
					break;
				default:
					gSTR4AnnualUpload.GroupAreaBackground = Application.Current.FindResource("GroupDropAreaStyleDefault") as Style;
					gSTR4AnnualUpload.HideTaxPayerAction = true;
					var converter = new BrushConverter();
					// BrushConverter parses the ARGB hex string into a brush, and the object it
					// returns is cast to Brush.
					Brush newBrush = (Brush)converter.ConvertFromString("#FFBF93F3");
					((Control)(object)gSTR4AnnualUpload.cboViewMode).Background = newBrush;
					break;
			}

			// Set while DataSourceCallBack copies ViewMode from the data source, so a mode that
			// arrives with the data causes no save or reload.
			if (gSTR4AnnualUpload.blnPreventLoadDataEvent)
			{
				return;
			}

			if (gSTR4AnnualUpload.IsFormDataChanged)
			{
				gSTR4AnnualUpload.SaveReturnStatusDataBegin?.Invoke(gSTR4AnnualUpload, null);
				await gSTR4AnnualUpload.SaveReturnStatusData();
				gSTR4AnnualUpload.SaveReturnStatusDataCompleted?.Invoke(gSTR4AnnualUpload, null);
				gSTR4AnnualUpload.SaveDataBegin?.Invoke(gSTR4AnnualUpload, null);
				await gSTR4AnnualUpload.SaveGSTR4AnnualData();
				gSTR4AnnualUpload.SaveDataCompleted?.Invoke(gSTR4AnnualUpload, null);
			}
			if (!gSTR4AnnualUpload.LoadEventOnlyOnButtonClick)
			{
				gSTR4AnnualUpload.LoadDataBegin?.Invoke(gSTR4AnnualUpload, new EventArgs());
				await gSTR4AnnualUpload.LoadGSTR4AnnualData();
				gSTR4AnnualUpload.LoadDataCompleted?.Invoke(gSTR4AnnualUpload, new EventArgs());
				gSTR4AnnualUpload.LoadReturnStatusDataBegin?.Invoke(gSTR4AnnualUpload, new EventArgs());
				await gSTR4AnnualUpload.LoadReturnStatusData();
				gSTR4AnnualUpload.LoadReturnStatusDataCompleted?.Invoke(gSTR4AnnualUpload, new EventArgs());
			}
		}

		
		public GSTR4AnnualContext DatabaseContext
		{
			get
			{
				return (GSTR4AnnualContext)GetValue(DatabaseContextProperty);
			}
			set
			{
				SetValue(DatabaseContextProperty, value);
			}
		}

		/// <summary>
		/// Raises the prevent flag before loading, so ViewMode changes made during this load only
		/// restyle the view. Only the annual data is reloaded here, because return status has its
		/// own context callback.
		/// </summary>
		private static async void DatabaseContextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			GSTR4AnnualUpload obj = (GSTR4AnnualUpload)(object)d;
			obj.blnPreventLoadDataEvent = true;
			obj.LoadDataBegin?.Invoke(obj, new EventArgs());
			await obj.LoadGSTR4AnnualData();
			obj.LoadDataCompleted?.Invoke(obj, new EventArgs());
		}


		public GSTR4AContext DatabaseContextGstr4A
		{
			get
			{
				return (GSTR4AContext)GetValue(DatabaseContextGstr4AProperty);
			}
			set
			{
				SetValue(DatabaseContextGstr4AProperty, value);
			}
		}
		public CMP08Context DatabaseContextCmp08
		{
			get
			{
				return (CMP08Context)GetValue(DatabaseContextCmp08Property);
			}
			set
			{
				SetValue(DatabaseContextCmp08Property, value);
			}
		}
		public ReturnStatusContext DatabaseReturnStatusContext
		{
			get
			{
				return (ReturnStatusContext)GetValue(DatabaseReturnStatusContextProperty);
			}
			set
			{
				SetValue(DatabaseReturnStatusContextProperty, value);
			}
		}

		/// <summary>
		/// Reloads only the return status data, between its Begin/Completed events. It does not
		/// touch blnPreventLoadDataEvent.
		/// </summary>
		private static async void DatabaseReturnStatusContextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			GSTR4AnnualUpload obj = (GSTR4AnnualUpload)(object)d;
			obj.LoadReturnStatusDataBegin?.Invoke(obj, new EventArgs());
			await obj.LoadReturnStatusData();
			obj.LoadReturnStatusDataCompleted?.Invoke(obj, new EventArgs());
		}



		public GSTR4Annual DataSource
		{
			get
			{
				return (GSTR4Annual)GetValue(DataSourceProperty);
			}
			set
			{
				SetValue(DataSourceProperty, value);
			}
		}

		/// <summary>
		/// Takes ViewMode from the new data source with the prevent flag raised, so the ViewMode
		/// callback only restyles the view.
		/// </summary>
		private static void DataSourceCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			GSTR4AnnualUpload gSTR4AnnualUpload = (GSTR4AnnualUpload)(object)d;
			gSTR4AnnualUpload.blnPreventLoadDataEvent = true;
			// A null new source leaves ViewMode as it was, but the flag is still raised and then
			// cleared.
			if (((GSTR4Annual)e.NewValue) != null)
			{
				gSTR4AnnualUpload.ViewMode = ((GSTR4Annual)e.NewValue).ViewMode;
			}
			// The flag is cleared unconditionally, so it ends false even if
			// DatabaseContextCallBack had set it true earlier.
			gSTR4AnnualUpload.blnPreventLoadDataEvent = false;
			// The summary is rebuilt only when the first tab is showing.
			if (gSTR4AnnualUpload.MainTab.SelectedIndex == 0)
			{
				gSTR4AnnualUpload.LoadSummary();
			}
		}
		public ObservableCollection<ReturnStatusModel> DataSourceReturnStatus
		{
			get
			{
				return (ObservableCollection<ReturnStatusModel>)GetValue(DataSourceReturnStatusProperty);
			}
			set
			{
				SetValue(DataSourceReturnStatusProperty, value);
			}
		}



		public ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail> GstrErrorDetails
		{
			get
			{
				return (ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail>)GetValue(GSTR4AnnualErrorDetailsProperty);
			}
			set
			{
				SetValue(GSTR4AnnualErrorDetailsProperty, value);
			}
		}

		public bool LogUploadDownloadJson
		{
			get
			{
				return (bool)GetValue(LogUploadDownloadJsonProperty);
			}
			set
			{
				SetValue(LogUploadDownloadJsonProperty, value);
			}
		}

		public string SignType
		{
			get
			{
				return (string)GetValue(SignTypeProperty);
			}
			set
			{
				SetValue(SignTypeProperty, value);
			}
		}

		/// <summary>
		/// Chooses the label and the identifier copied into SignID from SignType. The check ignores
		/// case, so "esign" and "ESign" both pick the Aadhaar number. "EVC", any other value and
		/// null all pick the PAN.
		/// </summary>
		private static void SignTypeCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			GSTR4AnnualUpload gSTR4AnnualUpload = (GSTR4AnnualUpload)(object)d;
			if (e.NewValue?.ToString() == e.OldValue?.ToString())
			{
				return;
			}
			switch (gSTR4AnnualUpload.SignType?.ToUpper())
			{
				case "ESIGN":
					gSTR4AnnualUpload.signIDDesc = "Auth. Person Aadhar No.";
					gSTR4AnnualUpload.SignID = gSTR4AnnualUpload.AuthPersonAadhaar;
					break;
				case "EVC":
					gSTR4AnnualUpload.signIDDesc = "Auth. Person PAN";
					gSTR4AnnualUpload.SignID = gSTR4AnnualUpload.AuthPersonPAN;
					break;
				default:
					gSTR4AnnualUpload.signIDDesc = "Auth. Person PAN";
					gSTR4AnnualUpload.SignID = gSTR4AnnualUpload.AuthPersonPAN;
					break;
			}
		}

		public ObservableCollection<ListCodeItem> AuthSignatory
		{
			get
			{
				return (ObservableCollection<ListCodeItem>)GetValue(AuthSignatoryProperty);
			}
			set
			{
				SetValue(AuthSignatoryProperty, value);
			}
		}

		private string SignID
		{
			get
			{
				return (string)GetValue(SignIDProperty);
			}
			set
			{
				SetValue(SignIDProperty, value);
			}
		}

		private string EVCOTP
		{
			get
			{
				return (string)GetValue(EVCOTPProperty);
			}
			set
			{
				SetValue(EVCOTPProperty, value);
			}
		}

		public string BranchName
		{
			get
			{
				return (string)GetValue(BranchNameProperty);
			}
			set
			{
				SetValue(BranchNameProperty, value);
			}
		}


		public string AuthPersonName
		{
			get
			{
				return (string)GetValue(AuthPersonNameProperty);
			}
			set
			{
				SetValue(AuthPersonNameProperty, value);
			}
		}

		/// <summary>
		/// Selects the signatory combo item whose value equals the current SignID. A name change on
		/// its own does not change SignID.
		/// </summary>
		private static void AuthPersonNameCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			GSTR4AnnualUpload gSTR4AnnualUpload = (GSTR4AnnualUpload)(object)d;
			gSTR4AnnualUpload.cboSignName.SelectedValue = gSTR4AnnualUpload.SignID;
		}

		/// <summary>
		/// Copies the Code of the first AuthSignatory entry whose Name matches the selected item
		/// into SignID. With duplicate names the first match wins. With no match, SignID becomes
		/// null. With nothing selected, SignID is left unchanged.
		/// </summary>
		private void PANFromName_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			ListCodeItem selectedItem = cboSignName.SelectedItem as ListCodeItem;
			if (selectedItem == null)
			{
				return;
			}
			SignID = AuthSignatory.Where((ListCodeItem x) => x.Name == selectedItem.Name).Select((ListCodeItem x) => x.Code)
				.FirstOrDefault();
		}

		public string AuthPersonPAN
		{
			get
			{
				return (string)GetValue(AuthPersonPANProperty);
			}
			set
			{
				SetValue(AuthPersonPANProperty, value);
			}
		}

		/// <summary>
		/// Refreshes SignID from the new PAN only when SignType is exactly "DSC" or "EVC". This
		/// comparison is case-sensitive, unlike the one in SignTypeCallBack.
		/// </summary>
		private static void AuthPANCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			GSTR4AnnualUpload gSTR4AnnualUpload = (GSTR4AnnualUpload)(object)d;
			if (gSTR4AnnualUpload.SignType == "DSC" || gSTR4AnnualUpload.SignType == "EVC")
			{
				gSTR4AnnualUpload.SignID = gSTR4AnnualUpload.AuthPersonPAN;
			}
		}

		public string AuthPersonAadhaar
		{
			get
			{
				return (string)GetValue(AuthPersonAadhaarProperty);
			}
			set
			{
				SetValue(AuthPersonAadhaarProperty, value);
			}
		}

		/// <summary>
		/// Refreshes SignID from the new Aadhaar number only when SignType is exactly "ESign",
		/// compared with case.
		/// </summary>
		private static void AuthPersonAadhaarCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			GSTR4AnnualUpload gSTR4AnnualUpload = (GSTR4AnnualUpload)(object)d;
			if (gSTR4AnnualUpload.SignType == "ESign")
			{
				gSTR4AnnualUpload.SignID = gSTR4AnnualUpload.AuthPersonAadhaar;
			}
		}

		private string AuthDesignation
		{
			get
			{
				return (string)GetValue(AuthDesignationProperty);
			}
			set
			{
				SetValue(AuthDesignationProperty, value);
			}
		}

		

		private string AuthCityDistrict
		{
			get
			{
				return (string)GetValue(AuthCityDistrictProperty);
			}
			set
			{
				SetValue(AuthCityDistrictProperty, value);
			}
		}

		public SharedModel.TaxPayerInfo TPInformation
		{
			get
			{
				return (SharedModel.TaxPayerInfo)GetValue(TPInformationProperty);
			}
			set
			{
				SetValue(TPInformationProperty, value);
			}
		}

		public int selectedTabIndex
		{
			get
			{
				return (int)GetValue(selectedTabIndexProperty);
			}
			set
			{
				SetValue(selectedTabIndexProperty, value);
			}
		}

		public Visibility ValidationTab
		{
			get
			{
				return (Visibility)GetValue(ValidationTabProperty);
			}
			set
			{
				SetValue(ValidationTabProperty, value);
			}
		}
	}
}
