/*
 * Automates an embedded Chromium browser through the GST portal's login, profile, returns,
 * registration-amendment and challan pages. Which steps run is chosen by a comma-separated action
 * list. Data comes in through WPF dependency properties, and their change callbacks copy it into
 * private fields: credentials, actions, 3B estimates, offset liability, challan and return period.
 * Wb_LoadingStateChanged drives the sequence: when a page finishes loading, it matches the main
 * frame URL against the constants and, if the matching action is listed, starts one async step
 * that reads, fills or clicks the page through CefSharpTools. A click then loads the next page and
 * so starts the next step. Extraction steps fill the shared TPinfo object tab by tab, and the bank
 * step raises TPInfoExtractCompleted and logs out.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Core;
using System.Linq;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Collections.Generic;
using static EvviTo.Core.SharedModel;
using System.Globalization;

namespace EvviTo.Controls.Web
{
	/// <summary>
	/// Interaction logic for Portal.xaml
	/// </summary>
	public partial class Portal : UserControl
	{
		/// <summary>
		/// Static, so every Portal instance writes to the same logger; the try blocks in the
		/// constructor, LoginToGSTN, the profile and API-access steps and the load handler record
		/// caught exceptions here.
		/// </summary>
		private static NLogLogger Logger = new NLogLogger(typeof(Portal));

		#region Constants

		const Boolean DEBUG = false;

		const String START_URL		 = @"https://www.gst.gov.in/";
		/// <summary>
		/// The constructor sets this as the first address. It is also a switch case, and the match
		/// is exact string equality with the main frame URL, so a trailing slash or query string on
		/// the loaded page means no step runs.
		/// </summary>
		const String LOGIN_URL = @"https://services.gst.gov.in/services/login";
		/// <summary>
		/// Landing page after login, and the only URL that can start several steps at once, one for
		/// each listed action.
		/// </summary>
		const String DASHBOARD_URL = @"https://services.gst.gov.in/services/auth/fowelcome";
		const String RET_DASHBOARD_URL = @"https://return.gst.gov.in/returns/auth/dashboard";
		const String PROFILE_URL = @"https://services.gst.gov.in/services/auth/myprofile";
		const String MANAGE_API_URL = @"https://services.gst.gov.in/services/auth/manageapiaccess";
		const String GSTR3B_URL = @"https://return.gst.gov.in/returns/auth/gstr3b";
		const String GSTR3B_PYTX_URL = @"https://return.gst.gov.in/returns/auth/gstr3b/payment";

		/// <summary>
		/// The registration-amendment pages are handled one per URL; each handler ends by clicking
		/// a tabroute(n) tab, and the page that loads is dispatched by its own URL in the load
		/// handler.
		/// </summary>
		const String REG_AMEND_NONCORE_BUS_URL = @"https://reg.gst.gov.in/registration/auth/amend/noncore/business";
		const String REG_AMEND_NONCORE_PROMO_URL = @"https://reg.gst.gov.in/registration/auth/amend/noncore/promoters";
		const String REG_AMEND_NONCORE_AUTHSIG_URL = @"https://reg.gst.gov.in/registration/auth/amend/noncore/authsignatory";
		const String REG_AMEND_NONCORE_PRINPLACE_URL = @"https://reg.gst.gov.in/registration/auth/amend/noncore/business/place";
		const String REG_AMEND_NONCORE_ADDPLACE_URL = @"https://reg.gst.gov.in/registration/auth/amend/noncore/business/addlplace";
		const String REG_AMEND_NONCORE_GOODSERV_URL = @"https://reg.gst.gov.in/registration/auth/amend/noncore/goodsservices";
		const String REG_AMEND_NONCORE_BANKDET_URL = @"https://reg.gst.gov.in/registration/auth/amend/noncore/bankaccounts";


		/// <summary>
		/// Actions are matched by their ToString() names against the split PortalActions text, with
		/// no trimming or case folding. For example, "Login, EnableApi" splits into "Login" and "
		/// EnableApi", so only Login would match.
		/// </summary>
		public enum PortalAction
		{
			Login,
			EnableApi,
			UploadGSTR3B,
			ExtractTPInfo,
      PayChallan,
      GSTR3BPayChallan
		}
		#endregion


		#region Properties
		/// <summary>
		/// Created in the constructor once the browser is configured; every navigation step reads,
		/// fills and clicks the page through it.
		/// </summary>
		CefSharpTools tool;

		public Int32 ClientID
		{
			get { return (Int32)GetValue(ClientIDProperty); }
			set { SetValue(ClientIDProperty, value); }
		}

		/// <summary>
		/// ClientID is read only when APIEnableCompleted is raised, where it becomes TaxPayerID in
		/// the event args.
		/// </summary>
		public static readonly DependencyProperty ClientIDProperty =
			DependencyProperty.Register(
				"ClientID", typeof(Int32), typeof(Portal),
				new PropertyMetadata(0, ClientIDCallBack));
		private static void ClientIDCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((Portal)d).ClientID = (Int32)e.NewValue;
		}


		public String GSTPortalUserName
		{
			get { return (String)GetValue(GSTPortalUserNameProperty); }
			set { SetValue(GSTPortalUserNameProperty, value); }
		}

		public static readonly DependencyProperty GSTPortalUserNameProperty =
			DependencyProperty.Register(
				"GSTPortalUserName", typeof(String), typeof(Portal),
				new PropertyMetadata(string.Empty, GSTPortalUserNameCallBack));
		/// <summary>
		/// Mirrors the bound value into PortalUserName, which LoginToGSTN passes on; a null value
		/// becomes an empty string.
		/// </summary>
		private static void GSTPortalUserNameCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((Portal)d).PortalUserName = e.NewValue?.ToString() ?? "";
		}


		public String GSTPortalPassword
		{
			get { return (String)GetValue(GSTPortalPasswordProperty); }
			set { SetValue(GSTPortalPasswordProperty, value); }
		}

		public static readonly DependencyProperty GSTPortalPasswordProperty =
			DependencyProperty.Register(
				"GSTPortalPassword", typeof(String), typeof(Portal),
				new PropertyMetadata(string.Empty, GSTPortalPasswordCallBack));
		/// <summary>
		/// Mirrors the bound value into PortalPassword for LoginToGSTN; a null value becomes an
		/// empty string.
		/// </summary>
		private static void GSTPortalPasswordCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((Portal)d).PortalPassword = e.NewValue?.ToString() ?? "";
		}

		/// <summary>
		/// Extraction results are collected in the private TPinfo field and handed out through
		/// TPInfoExtractCompleted, not through this property.
		/// </summary>
		public TaxPayerInfo TPInfo
		{
			get { return (TaxPayerInfo)GetValue(TPInfoProperty); }
			set { SetValue(TPInfoProperty, value); }
		}

		public static readonly DependencyProperty TPInfoProperty =
			DependencyProperty.Register(
				"TPInfo", typeof(TaxPayerInfo), typeof(Portal),
				new PropertyMetadata(null, TPInfoCallBack));
		private static void TPInfoCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
		}

		/// <summary>
		/// One instance per control, shared by every extraction step. Scalar fields are overwritten
		/// on each read, while TPHsnSac and BankDetails are appended to, so a second extraction on
		/// the same control adds to the earlier entries.
		/// </summary>
		TaxPayerInfo TPinfo = new TaxPayerInfo();

		public GSTR3B GSTR3BDataSource
		{
			get { return (GSTR3B)GetValue(GSTR3BDataSourceProperty); }
			set { SetValue(GSTR3BDataSourceProperty, value); }
		}

		public static readonly DependencyProperty GSTR3BDataSourceProperty =
			DependencyProperty.Register(
				"GSTR3BDataSource", typeof(GSTR3B), typeof(Portal),
				new PropertyMetadata(null, GSTR3BDataSourceCallBack));
		/// <summary>
		/// A null new value clears nothing, and a source whose lists are empty also leaves the
		/// earlier estimate and offset liability in place, because each field is assigned only when
		/// its list has entries.
		/// </summary>
		private static void GSTR3BDataSourceCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			Portal ctrl = (Portal)d;
			var ret = e.NewValue != null ? ((GSTR3B)e.NewValue) : null;
			if (ret != null && ret.EstimateTaxCalculations.Count > 0)
			{
				// Only the first estimate calculation is kept; InsertPaymentTaxData reads the
				// payment amounts from it.
				ctrl.EstimateTaxCalculation = ret?.EstimateTaxCalculations[0];
			}
			if (ret != null && ret.OffsetLiability.Count > 0)
			{
				ctrl.OffsetLiability = ret?.OffsetLiability;
			}

			// FilingPeriod is read as two month digits followed by the year. A period shorter than
			// two characters makes Substring throw, and non-digit text makes Convert.ToInt32
			// throw.
			if (ret != null && ret.FilingPeriod != null)
			{
				var year = ret.FilingPeriod.Substring(2);
				var month = ret.FilingPeriod.Substring(0, 2);
				// The month name comes from the current culture, so it must match the option text
				// in the portal's month dropdown; for example, "04" becomes the culture's name for
				// month 4.
				ctrl.ReturnMonth = CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(Convert.ToInt32(month));
				// Builds a financial-year label from the start year: year "2023" gives 2023 + 1 =
				// 2024, whose last two digits make "2023-24", the text GoGSTR3B looks for in the
				// year dropdown.
				ctrl.ReturnYear = year + "-" + (Convert.ToInt32(year)+1).ToString().Substring(2);
			}
		}

		public ChallanPMT06Model ChallanDataSource
		{
			get { return (ChallanPMT06Model)GetValue(ChallanDataSourceProperty); }
			set { SetValue(ChallanDataSourceProperty, value); }
		}

		public static readonly DependencyProperty ChallanDataSourceProperty =
			DependencyProperty.Register(
				"ChallanDataSource", typeof(ChallanPMT06Model), typeof(Portal),
				new PropertyMetadata(null, ChallanDataSourceCallBack));
		/// <summary>
		/// Unlike the 3B callback, a null value here clears ChallanDetails, so GoPayChallan then
		/// fills every amount with "0".
		/// </summary>
		private static void ChallanDataSourceCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			Portal ctrl = (Portal)d;
			var challan = e.NewValue != null ? ((ChallanPMT06Model)e.NewValue) : null;
			ctrl.ChallanDetails = challan;
		}

    public String PortalActions
    {
      get { return (String)GetValue(PortalActionsProperty); }
      set { SetValue(PortalActionsProperty, value); }
    }

    public static readonly DependencyProperty PortalActionsProperty =
      DependencyProperty.Register(
        "PortalActions", typeof(String), typeof(Portal),
        new PropertyMetadata(string.Empty, PortalActionsCallBack));
    /// <summary>
    /// Actions stays null until PortalActions is assigned, because the default value does not
    /// invoke this callback. Until then the load handler throws on Split, its catch logs the
    /// exception, and no step runs.
    /// </summary>
    private static void PortalActionsCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      ((Portal)d).Actions = e.NewValue?.ToString() ?? "";
    }


    String PortalUserName;
    String PortalPassword;

    String Actions;

    /// <summary>
    /// Set from the first entry of GSTR3BDataSource; InsertPaymentTaxData does nothing while it is
    /// null.
    /// </summary>
    GSTR3B.EstimateTaxCalculation EstimateTaxCalculation;
    /// <summary>
    /// Set from GSTR3BDataSource; GoGSTR3BPayChallan sums the current-payable rows to get the
    /// challan amounts.
    /// </summary>
    ObservableCollection<GSTR3B.Form3BOffsetLiabilityPanelModel> OffsetLiability;
    /// <summary>
    /// Set by ChallanDataSourceCallBack and written field by field into the challan form by
    /// GoPayChallan.
    /// </summary>
    ChallanPMT06Model ChallanDetails;

		//Input Return Period values
		String ReturnYear;
		/// <summary>
		/// Both hold display texts, not numbers: GoGSTR3B selects the dropdown options whose text
		/// matches them.
		/// </summary>
		String ReturnMonth;

		#endregion

		#region Events
		/// <summary>
		/// Raised through the dispatcher with a null sender and CiEntityApiEnableEventArgs once the
		/// portal shows its success alert.
		/// </summary>
		public event EventHandler APIEnableCompleted;
		/// <summary>
		/// Raised through the dispatcher with a null sender once the bank-details step finishes,
		/// whether or not bank rows were found; the args carry the shared TPinfo object.
		/// </summary>
		public event EventHandler TPInfoExtractCompleted;
		#endregion


		#region Constructors
		/// <summary>
		/// The order matters: tpWb exists only after InitializeComponent; the load handler and tool
		/// are set up before Address, so the login page load is dispatched with a working tool. An
		/// exception is only logged, which can leave tool unset.
		/// </summary>
		public Portal()
		{
			try
			{
				InitializeComponent();
				// Bindings inside the XAML layout resolve against this control's own properties.
				rootLayout.DataContext = this;

				// These settings are applied before the first address is set, while the browser is
				// still being created.
				tpWb.BrowserSettings.FileAccessFromFileUrls = CefSharp.CefState.Enabled;
				tpWb.BrowserSettings.JavascriptOpenWindows = CefSharp.CefState.Enabled;
				tpWb.BrowserSettings.Javascript = CefSharp.CefState.Enabled;
				tpWb.BrowserSettings.JavascriptCloseWindows = CefSharp.CefState.Enabled;
				tpWb.BrowserSettings.JavascriptAccessClipboard = CefSharp.CefState.Enabled;
				tpWb.BrowserSettings.UniversalAccessFromFileUrls = CefSharp.CefState.Enabled;
				tpWb.BrowserSettings.JavascriptDomPaste = CefSharp.CefState.Enabled;

				// File downloads started by portal pages go through DownloadHandler.
				tpWb.DownloadHandler = new DownloadHandler();

        tpWb.LoadingStateChanged += Wb_LoadingStateChanged;

				tool = new CefSharpTools(tpWb);
				// Setting the address starts the first navigation; from here on, each page load
				// drives the next step through Wb_LoadingStateChanged.
				tpWb.Address = LOGIN_URL;
			}
			catch (Exception x)
			{
				Logger.Error(x);
			}
		}
		#endregion


		#region Methods

		/// <summary>
		/// Runs when the login page loads and Login is listed; the credentials are whatever the
		/// bound properties last copied in.
		/// </summary>
		public void LoginToGSTN()
		{
			try
			{
				tool.LoginToGSTN(PortalUserName, PortalPassword);
			}
			catch (Exception x)
			{
				Logger.Error(x);
			}
		}


		/// <summary>
		/// async void: the load handler starts it and does not wait for it. It first waits for the
		/// language dropdown, ignoring the result, and then clicks the first link to the profile
		/// page, which loads PROFILE_URL and starts GoManageApiAccess.
		/// </summary>
		public async void GoMyProfile()
		{
			try
			{
				await tool.waitFor("a.dropdown-toggle.lang-dpwn");
				String code;
				if (await tool.waitFor("a[href*=\"auth/myprofile\"]"))
				{
					code = "$('a[href*=\"auth/myprofile\"]').get(0).click()";
					tool.RunJS(code);
				}
				else
				{
					Debug("Profile link not found");
					return;
				}
			}
			catch (Exception x)
			{
				Logger.Error(x);
			}
		}


		/// <summary>
		/// Clicks the first Manage API Access link; when that page loads, the handler starts
		/// EnableApiSetting.
		/// </summary>
		public async void GoManageApiAccess()
		{
			try
			{
				String code;
				if (await tool.waitFor("a[href*=\"auth/manageapiaccess\"]"))
				{
					code = "$('a[href*=\"auth/manageapiaccess\"]').get(0).click()";
					tool.RunJS(code);
				}
				else
				{
					Debug("Manage API Access link not found");
					return;
				}
			}
			catch (Exception x)
			{
				Logger.Error(x);
			}
		}

		/// <summary>
		/// Clicks the first pristine, non-empty input, sets the '#districts' select and confirms
		/// the form. Success is judged only by a success alert appearing; without one, no event is
		/// raised and no logout happens.
		/// </summary>
		public async void EnableApiSetting()
		{
			try
			{
				String code;
				if (await tool.waitFor("input.ng-pristine.ng-untouched.ng-valid.ng-not-empty"))
				{
					code = "$('input.ng-pristine.ng-untouched.ng-valid.ng-not-empty').get(0).click()";
					tool.RunJS(code);
				}
				else
				{
					Debug("Input not found");
					return;
				}

				await tool.waitFor("#districts");
				// Calling change() after val() fires the change event, so the page's own handlers
				// see the new selection and not just the changed DOM value.
				code = "$('#districts').val('43200').change();";
				tool.RunJS(code);

				await tool.waitFor("button[data-ng-click=\"Confirm(forms.manageapiaccessForm)\"]");
				code = "$('button[data-ng-click=\"Confirm(forms.manageapiaccessForm)\"]').click()";
				tool.RunJS(code);

				if (await tool.waitFor("p.alert.alert-success"))
				{
					// Queued on the application dispatcher, so event handlers run on the UI thread
					// and the rest of this method does not wait for them.
					Application.Current.Dispatcher.BeginInvoke(new Action(() =>
					{
						APIEnableCompleted?.Invoke(null, new CiEntityApiEnableEventArgs() { TaxPayerID = this.ClientID });
					}));

					// MessageBox.Show blocks this method until the user closes it, so the logout
					// click below waits for the user.
					MessageBox.Show("API Access is enabled successfully!!! ");

					// Logs out of the portal session once API access has been enabled.
					code = "$('a[href=\"//services.gst.gov.in/services/logout\"]').get(0).click();";
					tool.RunJS(code);
				}
			}
			catch (Exception x)
			{
				Logger.Error(x);
			}
		}

		/// <summary>
		/// Repeats the action check from the load handler, so calling it without UploadGSTR3B
		/// listed does nothing. It clicks the button that opens the returns dashboard, and loading
		/// RET_DASHBOARD_URL starts GoGSTR3B.
		/// </summary>
		public async void GoReturnDashboard()
		{
			if (!Actions.Split(',').Contains(PortalAction.UploadGSTR3B.ToString()))
				return;

			String code = "button[onclick*=\"auth/dashboard\"]";
			await tool.waitFor(code);
			code = "$('button[onclick*=\"auth/dashboard\"]').click()";
			tool.RunJS(code);
		}

		/// <summary>
		/// Waits a fixed five seconds and then selects the return year and month by option text,
		/// using ReturnYear and ReturnMonth from the GSTR3B source. It searches, checks the filing
		/// status of the GSTR3B tile, and opens that tile unless it is already filed.
		/// </summary>
		public async void GoGSTR3B()
		{
			if (!Actions.Split(',').Contains(PortalAction.UploadGSTR3B.ToString()))
				return;

			String code;
			var cashBal = EstimateTaxCalculation?.CashCessBalance;
			await Task.Delay(5000);

      code = "select[name=\"fin\"]";
			if (await tool.waitFor("select[name=\"fin\"] option"))
			{
        // getOptionSelectorCode builds the script that selects the option whose text matches
        // ReturnYear; if ReturnYear is null, which happens when no FilingPeriod was bound, the
        // match depends on that helper.
        code = tool.getOptionSelectorCode("select[name=\"fin\"] option", ReturnYear);
				tool.RunJS(code);
			}
			else
			{
				Debug("Year Option not found");
				return;
			}

			if (await tool.waitFor("select[name=\"mon\"] option"))
			{
        code = tool.getOptionSelectorCode("select[name=\"mon\"] option", ReturnMonth);
				tool.RunJS(code);
			}
			else
			{
				Debug("Month Option not found");
				return;
			}

			code = "$('.btn.btn-primary.srchbtn').click()";
			tool.RunJS(code);

			if (await tool.waitFor("div[data-ng-if*=\"x.status==\"]"))
			{
				// Finds the paragraph that names GSTR3B and goes up three parents to the block
				// whose data-ng-if attribute holds its status expression; that attribute text is
				// returned.
				code = "var tt=$('div[data-ng-if*=\"x.status==\"]').find('p[data-ng-bind]:contains(\"GSTR3B\")').parent().parent().parent().attr('data-ng-if');  return tt;";
				String status = await tool.EvalJS(code);

				// Only the exact text "x.status=='FIL'" counts as already filed. A null or any
				// other status goes on to open the return.
				if (status != null && status.Equals("x.status=='FIL'"))
				{
					MessageBox.Show("GSTR3B for " + ReturnYear + " Month [" + ReturnMonth + "] Already Filed", "Return Already Filed");
					return;
				}

				// Clicks every return link whose bound paragraph is exactly 'GSTR3B', which opens
				// that return.
				code = " var tt=$('a[data-ng-click=\"page_rtp(x.return_ty,x.due_dt,x.status)\"]');  $(tt).each(function() { ff=$(this).find('p[data-ng-bind]').html()=='GSTR3B'; if(ff) $(this).click();    });";
				tool.RunJS(code);
			}
			else
			{
				Debug("GSTR Return Panel Not Found");
				return;
			}
		}

		/// <summary>
		/// Runs on the GSTR3B payment page and writes each amount of EstimateTaxCalculation into
		/// its input. It waits only for the first input and assumes the others are there.
		/// </summary>
		public async void InsertPaymentTaxData()
		{
			if (!Actions.Split(',').Contains(PortalAction.UploadGSTR3B.ToString()))
				return;

			String code;
			var etc = EstimateTaxCalculation;
			if (etc == null) return;

			code = "input[name=\"iigst\"]";
			if (!await tool.waitFor(code))
			{
				Debug("Input for IGSTPaidThroughItcIGST Not Found");
				return;
			}

			// In the input names, the first letter is the credit used (i, c or s) and the rest is
			// the tax head, while nr..._tx takes cash. For example, cigst gets IGST paid from CGST
			// credit. A null amount is written as "0".
			tool.PutVal("input[name=\"iigst\"]", etc.IGSTPaidThroughItcIGST?.ToString() ?? "0");
			tool.PutVal("input[name=\"cigst\"]", etc.IGSTPaidThroughItcCGST?.ToString() ?? "0");
			tool.PutVal("input[name=\"sigst\"]", etc.IGSTPaidThroughItcSGST?.ToString() ?? "0");
			tool.PutVal("input[name=\"nrigst_tx\"]", etc.IGSTPaidCash?.ToString() ?? "0");


			tool.PutVal("input[name=\"icgst\"]", etc.CGSTPaidThroughItcIGST?.ToString() ?? "0");
			tool.PutVal("input[name=\"ccgst\"]", etc.CGSTPaidThroughItcCGST?.ToString() ?? "0");
			tool.PutVal("input[name=\"nrcgst_tx\"]", etc.CGSTPaidCash?.ToString() ?? "0");

			tool.PutVal("input[name=\"isgst\"]", etc.SGSTPaidThroughItcIGST?.ToString() ?? "0");
			tool.PutVal("input[name=\"ssgst\"]", etc.SGSTPaidThroughItcSGST?.ToString() ?? "0");
			tool.PutVal("input[name=\"nrsgst_tx\"]", etc.SGSTPaidCash?.ToString() ?? "0");

			tool.PutVal("input[name=\"cess\"]", etc.CessPaidThroughItcCess?.ToString() ?? "0");
			tool.PutVal("input[name=\"nrcess_tx\"]", etc.CessPaidCash?.ToString() ?? "0");
		}

		/// <summary>
		/// Waits for the header and the profile link, then after a further fixed delay reads the
		/// GSTIN and registration date. The date's slashes become dashes, so dd/MM/yyyy text is
		/// stored as dd-MM-yyyy; a null GSTIN leaves TPinfo.GSTIN unchanged.
		/// </summary>
		public async void GetProfileData()
		{
			await Task.Delay(5000);
			var res = await tool.waitFor("a.dropdown-toggle.lang-dpwn");
			res = await tool.waitFor("a[href*=\"auth/myprofile\"]");
			if (!res)
			{
				Debug("Profile link not found");
				return;
			}

			await Task.Delay(5000);

			if (!res)
			{
				Debug("Profile data not found");
				return;
			}

			string gstn = await tool.GetVal("[data-ng-bind=\"viewuser.gstin\"]");
			string regDate = await tool.GetVal("[data-ng-bind=\"viewuser.rgdt\"]");

			if (gstn != null) TPinfo.GSTIN = gstn;
			if (!String.IsNullOrEmpty(regDate))
				TPinfo.GSTRegDate = regDate.Replace("/", "-");
		}


		/// <summary>
		/// First extraction step, started from the dashboard. get(0) clicks the first link whose
		/// href contains the business-amendment path, and loading that page starts
		/// GetBusinessDetails.
		/// </summary>
		public async void GoAmendRegNonCore()
		{
			await Task.Delay(500);
			String code;
			code = "a[href*=\"registration/auth/amend/noncore/business\"]";
			if (await tool.waitFor(code))
			{
				code = "$('" + code + "').get(0).click()";
				tool.RunJS(code);
			}
			else
			{
				Debug("Amendment of Registraion non core link not found");
				return;
			}

			await Task.Delay(500);
		}

		/// <summary>
		/// Reads business details from the label/value pairs and the table of other registrations
		/// into TPinfo. Whether or not the data is found, it ends by clicking tabroute(2), so the
		/// chain moves on to the next tab's page.
		/// </summary>
		public async void GetBusinessDetails()
		{
			await Task.Delay(500);
			String code;

			code = "label[data-ng-bind=\"trans.LBL_NM_BIZ\"]";
			if (!await tool.waitFor(code))
			{
				Debug("Business details page data not found");
				
				code = "$('a[data-ng-click=\"tabroute(2)\"]').get(0).click()";
				tool.RunJS(code);
				return;
			}

			// Each labelled value is read by finding the label, going up to its closest div and
			// taking the text of the paragraphs inside it.
			code = "return $('label[data-ng-bind=\"trans.LBL_NM_BIZ\"]').closest('div').find('p').text();";
			TPinfo.ClientName = await tool.EvalJS(code); //get TP name

			code = "return $('label[data-ng-bind=\"trans.LBL_PAN_FF\"]').closest('div').find('p').text();";
			TPinfo.PAN = await tool.EvalJS(code);


			TPinfo.GSTIN = await tool.GetVal("[data-ng-bind=\"rpayload.gstin\"]");

			code = "[data-ng-bind=\"bd.bzdtlsbz.trdnm\"]";
			TPinfo.TradeName = await tool.GetVal(code);

			code = "return $('label[data-ng-bind=\"trans.LBL_CNSTUTION_BIZ\"]').closest('div').find('p').text();";
			TPinfo.Constitution = await tool.EvalJS(code);

			code = "return $('label[data-ng-bind=\"trans.LBL_STATE\"]').closest('div').find('p').text();";
			TPinfo.State = await tool.EvalJS(code);

			code = "return $('label[data-ng-bind=\"trans.LBL_DISTRICT\"]').closest('div').find('p').text();";
			TPinfo.CityDist = await tool.EvalJS(code);

			code = "return $('tr[data-ng-repeat=\"extdetails in bd.exrgdtls\"]').length;";
			var count = await tool.EvalJS(code);

			if (!String.IsNullOrEmpty(count))
			{
				// The row count arrives as text and must parse as a 16-bit integer; non-numeric
				// text throws here.
				Int32 n = Convert.ToInt16(count);
				var OthRegList = new ObservableCollection<OtherRegDetails>();

				for (Int32 i = 0; i < n; i++)
				{
					var rec = new OtherRegDetails();
					// :eq(i) picks the i-th cell with this binding across the whole table, so each
					// row is read by its index and not by a row element.
					code = "td[data-ng-bind=\"getValueByCode(ereg, extdetails.ty)\"]:eq(" + i + ")";

					var ss = await tool.GetVal(code);
					if (ss != null)
					{
						// Maps the displayed registration type name to its code from
						// SharedLists.RegTypeList; a name not in the list becomes an empty string.
						rec.RegType = SharedLists.RegTypeList.Where(x => x.Name == ss).Select(x => x.Code).FirstOrDefault() ?? "";
					}

					code = "td[data-ng-bind=\"extdetails.id\"]:eq(" + i + ")";
					var regno = await tool.GetVal(code);
					if (regno != null) rec.RegNo = regno;

					code = "td[data-ng-bind=\"extdetails.dtreg\"]:eq(" + i + ")";
					var dtreg = await tool.GetVal(code);
					DateTime dtr;
					// Only dd/MM/yyyy dates are accepted. A date that is missing or does not parse
					// leaves RegDate unset and the row is still added.
					if (!String.IsNullOrEmpty(dtreg) && DateTime.TryParseExact(dtreg, "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out dtr))
					{
						rec.RegDate = dtr;
						// When the mapped type code is "cin", that registration's date is also
						// stored as the date of commencement, formatted dd-MM-yyyy.
						if (rec.RegType == "cin")
						{
							TPinfo.DateOfComm = dtr.ToString("dd-MM-yyyy");
						}
					}


					OthRegList.Add(rec);
				}

				TPinfo.OtherRegDetails = OthRegList;
			}

			code = "$('a[data-ng-click=\"tabroute(2)\"]').get(0).click()";
			tool.RunJS(code);
		}


		/// <summary>
		/// For each promoter/partner row, opens its edit form, reads it with AddPromPartnerDetails
		/// and cancels the form so nothing is saved. A row whose form never appears is skipped; a
		/// missing Cancel button ends the loop, but the rows read so far are still stored.
		/// </summary>
		public async void GetPromoPartnerDetails()
		{
			await Task.Delay(500);
			String code;

			var AutPerList = new ObservableCollection<AuthorizedPersonDetails>();

			code = "tr[data-ng-repeat=\"partner in rpayload.opdtls\"]";
			if (!await tool.waitFor(code))
			{
				Debug("Partner Details Data not found");
				code = "$('a[data-ng-click=\"tabroute(3)\"]').get(0).click()";
				tool.RunJS(code);
				return;
			}

			code = "return $('tr[data-ng-repeat=\"partner in rpayload.opdtls\"]').length;";
			var pcount = await tool.EvalJS(code);

			if (!String.IsNullOrEmpty(pcount))
			{
				Int32 n = Convert.ToInt16(pcount);
				for (Int32 i = 0; i < n; i++)
				{
					code = "$('button[data-ng-click=\"editPartner(partner, $index)\"]').get(" + i + ").click()";
					tool.RunJS(code);
					await Task.Delay(500);
					if (!await tool.waitFor("#pd_fname"))
					{
						Debug("Partner/Promoter Details Data not found");
						continue;
					}

					var ap = await AddPromPartnerDetails();
					AutPerList.Add(ap);

					code = "button[data-ng-bind=\"trans.LBL_SAVE_CANCEL\"]";
					if (!await tool.waitFor(code))
					{
						Debug("Cancel Button not found");
						break;
					}

					code = "$('button[data-ng-bind=\"trans.LBL_SAVE_CANCEL\"]').get(0).click() ";
					tool.RunJS(code);
					await Task.Delay(500);
				}
			}

			// Replaces any earlier AuthPersonDetails. GetAuthSignDetails relies on this list being
			// set first and appends its own entries to it.
			TPinfo.AuthPersonDetails = AutPerList;

			code = "$('a[data-ng-click=\"tabroute(3)\"]').get(0).click()";
			tool.RunJS(code);
		}

		/// <summary>
		/// Same open-read-cancel loop as the promoter step, using the authorised-signatory table
		/// and form ids, then it moves on through tabroute(5).
		/// </summary>
		public async void GetAuthSignDetails()
		{
			await Task.Delay(500);
			String code;
			var AutoPersonList = new ObservableCollection<AuthorizedPersonDetails>();

			code = "tr[data-ng-repeat=\"authourized in rpayload.asgdtls track by $index\"]";
			if (!await tool.waitFor(code))
			{
				Debug("authourized Sign. Details Data not found");
				code = "$('a[data-ng-click=\"tabroute(5)\"]').get(0).click()";
				tool.RunJS(code);
				return;
			}

			code = "return $('tr[data-ng-repeat=\"authourized in rpayload.asgdtls track by $index\"]').length;";
			var pcount = await tool.EvalJS(code);

			if (!String.IsNullOrEmpty(pcount))
			{
				Int32 n = Convert.ToInt16(pcount);
				for (Int32 i = 0; i < n; i++)
				{
					code = "$('button[data-ng-click=\"editAuth(authourized, $index)\"]').get(" + i + ").click()";
					tool.RunJS(code);
					await Task.Delay(500);
					if (!await tool.waitFor("#as_fname"))
					{
						Debug("Partner/Promoter Details Data not found");
						continue;
					}

					var ap = await AddAuthSignDetails();
					AutoPersonList.Add(ap);

					code = "button[data-ng-bind=\"trans.LBL_SAVE_CANCEL\"]";
					if (!await tool.waitFor(code))
					{
						Debug("Cancel Button not found");
						break;
					}

					code = "$('button[data-ng-bind=\"trans.LBL_SAVE_CANCEL\"]').get(0).click() ";
					tool.RunJS(code);
					await Task.Delay(500);
				}
			}

			// If the promoter step already stored people, the signatories are added after them in
			// one list. Otherwise this list becomes AuthPersonDetails, so the order in which the
			// two steps run matters.
			if (TPinfo.AuthPersonDetails != null && TPinfo.AuthPersonDetails.Count > 0)
			{
				foreach (var a in AutoPersonList)
				{
					TPinfo.AuthPersonDetails.Add(a);
				}

			}
			else
				TPinfo.AuthPersonDetails = AutoPersonList;

			code = "$('a[data-ng-click=\"tabroute(5)\"]').get(0).click()";
			tool.RunJS(code);
		}

		/// <summary>
		/// Reads the open signatory edit form; every value is whatever the tool helpers return for
		/// each selector, so fields that are absent keep the helper's result as it is.
		/// </summary>
		async Task<AuthorizedPersonDetails> AddAuthSignDetails()
		{
			var rec = new AuthorizedPersonDetails();
			rec.FirstName = await tool.GetVal("#as_fname");
			rec.MiddleName = await tool.GetVal("#as_mname");
			rec.LastName = await tool.GetVal("#as_lname");
			rec.FatherFirstName = await tool.GetVal("#as_ffname");
			rec.FatherMiddleName = await tool.GetVal("#as_fmname");
			rec.FatherLastName = await tool.GetVal("#as_flname");
			rec.DOB = await tool.GetVal("#as_dob");
			rec.MobileNo = await tool.GetVal("#as_mobile");
			rec.Email = await tool.GetVal("#as_email");
			rec.Gender = await tool.GetVal("[name=as_gender]:checked");
			// The gender radio value is mapped: "M" becomes Male, "F" becomes Female, any other
			// non-null value becomes Transgender, and null stays null.
			if (rec.Gender != null)
				rec.Gender = rec.Gender == "M" ? "Male" : rec.Gender == "F" ? "Female" : "Transgender";
			rec.STD = await tool.GetVal("[data-ng-model=\"as.tlphno.stdCd\"]");
			rec.Phone = await tool.GetVal("[data-ng-model=\"as.tlphno.telNum\"]");
			rec.Designation = await tool.GetVal("#as_desig");
			rec.DIN = await tool.GetVal("p[data-ng-bind=\"rpayload.asgdtls[editIndex].din.num\"]");

			// The checkbox state comes back from script as text, "1" or "0", and only "1" sets the
			// flag.
			var x = await tool.EvalJS(" return $('#as_cit_ind').is(':checked')? 1 : 0");
			rec.ResidanceIndFlag = x == "1" ? true : false;

			rec.PAN = await tool.GetVal("#pan");
			rec.AadhaarNo = await tool.GetVal("[data-ng-bind=\"rpayload.asgdtls[editIndex].uid.num\"]");
			rec.PassportNo = await tool.GetVal("#ppno");
			rec.BuildingNo = await tool.GetVal("#as_bdnum");
			rec.FloorNo = await tool.GetVal("#as_flrnum");
			rec.NameOfPremise = await tool.GetVal("#as_bdname");
			rec.RoadStreet = await tool.GetVal("#as_road");
			rec.Locality = await tool.GetVal("#as_locality");
			rec.State = await tool.GetSelText("#as_state");
			rec.District = await tool.GetSelText("#as_dist");
			rec.PIN = await tool.GetVal("#as_pincode");

			x = await tool.EvalJS(" return $('#auth_prim').is(':checked')? 1 : 0");
			rec.AuthSignatoryFlag = x == "1" ? true : false;
			return rec;
		}

		/// <summary>
		/// Reads the open promoter/partner edit form into the same record type as signatories. The
		/// PromoterPartnerFlag set here marks these entries once both lists are merged.
		/// </summary>
		async Task<AuthorizedPersonDetails> AddPromPartnerDetails()
		{
			var rec = new AuthorizedPersonDetails();
			rec.PromoterPartnerFlag = true;

			rec.FirstName = await tool.GetVal("#pd_fname");
			rec.MiddleName = await tool.GetVal("#pd_mname");
			rec.LastName = await tool.GetVal("#pd_lname");
			rec.FatherFirstName = await tool.GetVal("#pd_ffname");
			rec.FatherMiddleName = await tool.GetVal("#pd_fmname");
			rec.FatherLastName = await tool.GetVal("#pd_flname");
			rec.DOB = await tool.GetVal("#pd_dob");
			rec.MobileNo = await tool.GetVal("#pd_mobile");
			rec.Email = await tool.GetVal("#pd_email");
			rec.Gender = await tool.GetVal("[name=pd_gender]:checked");
			if (rec.Gender != null)
				rec.Gender = rec.Gender == "M" ? "Male" : rec.Gender == "F" ? "Female" : "Transgender";


			rec.STD = await tool.GetVal("[data-ng-model=\"pd.tlphno.stdCd\"]");
			rec.Phone = await tool.GetVal("[data-ng-model=\"pd.tlphno.telNum\"]");
			rec.Designation = await tool.GetVal("#pd_desig");
			rec.DIN = await tool.GetVal("p[data-ng-bind=\"pd.din.num\"]");

			var x = await tool.EvalJS(" return $('#pd_cit_ind').is(':checked')? 1 : 0");
			rec.ResidanceIndFlag = x == "1" ? true : false;

			rec.PAN = await tool.GetVal("p[data-ng-bind=\"pd.pan.num\"]");
			rec.AadhaarNo = await tool.GetVal("[data-ng-bind=\"pd.uid.num\"]");
			// The passport and PIN selectors use unprefixed ids (#ppno, #pincode), unlike the pd_
			// fields around them.
			rec.PassportNo = await tool.GetVal("#ppno");
			rec.BuildingNo = await tool.GetVal("#pd_bdnum");
			rec.FloorNo = await tool.GetVal("#pd_flrnum");
			rec.NameOfPremise = await tool.GetVal("#pd_bdname");
			rec.RoadStreet = await tool.GetVal("#pd_road");
			rec.Locality = await tool.GetVal("#pd_locality");
			rec.State = await tool.GetSelText("#pd_state");
			rec.District = await tool.GetSelText("#pd_dist");
			rec.PIN = await tool.GetVal("#pincode");

			x = await tool.EvalJS(" return $('#pri_auth').is(':checked')? 1 : 0");
			rec.AuthSignatoryFlag = x == "1" ? true : false;
			return rec;
		}

		/// <summary>
		/// Reads the principal place of business into TPinfo's address and contact fields and the
		/// nature-of-business codes. It waits with waitForVal on the building-number binding and
		/// moves on through tabroute(6) even when the data is missing.
		/// </summary>
		public async void GetPrincPlaceDetails()
		{
			await Task.Delay(500);
			String code;
			code = "[data-ng-bind=\"ppbzdtls.add.bno\"]";
			if (!await tool.waitForVal(code))
			{
				Debug("Principal Place of Business Details Data not found");
				code = "$('a[data-ng-click=\"tabroute(6)\"]').get(0).click()";
				tool.RunJS(code);
				return;
			}


			TPinfo.Flat = await tool.GetVal("[data-ng-bind=\"ppbzdtls.add.bno\"]");
			TPinfo.FloorNo = await tool.GetVal("[data-ng-bind=\"ppbzdtls.add.flno\"]");
			TPinfo.Premises = await tool.GetVal("[data-ng-bind=\"ppbzdtls.add.bnm\"]");
			TPinfo.Street = await tool.GetVal("[data-ng-bind=\"ppbzdtls.add.st\"]");
			TPinfo.Locality = await tool.GetVal("[data-ng-bind=\"ppbzdtls.add.loc\"]");

			TPinfo.State = await tool.GetVal("[data-ng-bind=\"getValueByCode(state, ppbzdtls.add.stcd)\"]");
			code = "return $('[data-ng-bind=\"trans.LBL_DISTRICT\"]').closest('div').find('p').text();";
			TPinfo.CityDist = await tool.EvalJS(code);

			TPinfo.PIN = await tool.GetVal("[data-ng-bind=\"ppbzdtls.add.pncd\"]");
			TPinfo.EmailId = await tool.GetVal("[data-ng-bind=\"ppbzdtls.contdtls.em\"]");

			code = "return $('[data-ng-bind=\"trans.LBL_MOB_NO\"]').closest('div').find('p').text();";
			TPinfo.MobileNo = await tool.EvalJS(code);

			// Phone is the STD code text followed directly by the number text, with no separator
			// between them.
			TPinfo.PhoneNo = await tool.GetVal("[data-ng-bind=\"ppbzdtls.contdtls.tlphno.stdCd\"]");
			TPinfo.PhoneNo = TPinfo.PhoneNo + await tool.GetVal("[data-ng-bind=\"ppbzdtls.contdtls.tlphno.telNum\"]");

			TPinfo.NatureOfPossessionOfPremises = await tool.GetVal("[data-ng-bind=\"ppbzdtls.psnt\"]");


			// Collects every displayed nature-of-business name and joins them with commas, so one
			// text holds all selected activities.
			code = "var x=[]; $('[data-ng-bind=\"getValueByCode(natbus, ba)\"]').each(function(){ x.push($(this).text());   }); return x.join();";
			var strNob = await tool.EvalJS(code);
			var NobArr = strNob.Split(',');
			var curval = "";

			var nobList = SharedLists.NatureBusinessList;

			foreach (string item in NobArr)
			{
				// Each name is mapped to its code from SharedLists.NatureBusinessList, and names
				// without a code are dropped. For example, names A,B where only A has code X give
				// "X".
				var val = nobList.Where(x => x.Name == item).Select(x => x.Code).FirstOrDefault();
				if (val != null)
					curval = (curval == "" ? val : (curval + "," + val));
			}

			TPinfo.NatureOfBusinessActivity = curval;




			code = "$('a[data-ng-click=\"tabroute(6)\"]').get(0).click()";
			tool.RunJS(code);
		}

		/// <summary>
		/// For each additional place row, clicks its edit button, reads the form with
		/// AddBusinessPlaceDetail and cancels it. The list replaces AddPlaceOfBussDetails only when
		/// a row count was returned.
		/// </summary>
		public async void GetAdditionalPlaceDetails()
		{
			var AddPlBusList = new ObservableCollection<AddlPlaceOfBuss>();

			await Task.Delay(500);
			String code;
			code = "[data-ng-repeat=\"addplc in rpayload.adbzdtls\"]";
			if (!await tool.waitFor(code))
			{
				Debug("Additional Places of Business Details Data not found");
				code = "$('a[data-ng-click=\"tabroute(7)\"]').get(0).click()";
				tool.RunJS(code);
				return;
			}

			code = "return $('" + code + "').length;";
			var pcount = await tool.EvalJS(code);

			if (!String.IsNullOrEmpty(pcount))
			{
				Int32 n = Convert.ToInt16(pcount);
				for (Int32 i = 0; i < n; i++)
				{
					code = "$('button[data-ng-click=\"editPlace(addplc,$index)\"]').get(" + i + ").click()";
					tool.RunJS(code);

					// AddBusinessPlaceDetail returns null when the form data never appears, and
					// that null is still added to the list.
					var ap = await AddBusinessPlaceDetail();
					AddPlBusList.Add(ap);

					code = "$('button[data-ng-bind=\"trans.LBL_SAVE_CANCEL\"]').get(0).click()";
					tool.RunJS(code);
					await Task.Delay(500);
				}

				TPinfo.AddPlaceOfBussDetails = AddPlBusList;
			}

			code = "$('a[data-ng-click=\"tabroute(7)\"]').get(0).click()";
			tool.RunJS(code);
		}

		/// <summary>
		/// Reads one opened additional-place form. It waits with waitForVal on the building-number
		/// binding and returns null if that fails, so no partial record is built.
		/// </summary>
		async Task<AddlPlaceOfBuss> AddBusinessPlaceDetail()
		{
			await Task.Delay(500);
			String code;
			code = "[data-ng-bind=\"ap.add.bno\"]";
			if (!await tool.waitForVal(code))
			{
				Debug("Principal Place of Business Details Data not found");
				return null;
			}


			AddlPlaceOfBuss rec = new AddlPlaceOfBuss();

			rec.BuildingNo = await tool.GetVal("[data-ng-bind=\"ap.add.bno\"]");
			rec.FloorNo = await tool.GetVal("[data-ng-bind=\"ap.add.flno\"]");
			rec.NameOfPremises = await tool.GetVal("[data-ng-bind=\"ap.add.bnm\"]");
			rec.RoadStreet = await tool.GetVal("[data-ng-bind=\"ap.add.st\"]");
			rec.LocalityVillage = await tool.GetVal("[data-ng-bind=\"ap.add.loc\"]");

			code = "return $('[data-ng-bind=\"trans.LBL_STATE\"]').closest('div').find('p').text();";
			rec.State = await tool.EvalJS(code);
			code = "return $('[data-ng-bind=\"trans.LBL_DISTRICT\"]').closest('div').find('p').text();";
			rec.District = await tool.EvalJS(code);

			rec.PinCode = await tool.GetVal("[data-ng-bind=\"ap.add.pncd\"]");
			rec.OfficeEmail = await tool.GetVal("[data-ng-bind=\"ap.contdtls.em\"]");

			code = "return $('[data-ng-bind=\"trans.LBL_MOB_NO\"]').closest('div').find('p').text();";
			rec.MobileNumber = await tool.EvalJS(code);


			// The office telephone is the STD code text followed directly by the number text.
			rec.OfficeTelephone = await tool.GetVal("[data-ng-bind=\"ap.contdtls.tlphno.stdCd\"]");
			var stdCode = rec.OfficeTelephone;
			rec.OfficeTelephone = stdCode + await tool.GetVal("[data-ng-bind=\"ap.contdtls.tlphno.telNum\"]");

			code = "return $('[data-ng-bind=\"trans.HEAD_NP_PREMISES\"]').closest('div').find('p').text();";
			rec.NatureOfPossOfPremises = await tool.EvalJS(code);

			// Nature-of-business names are mapped to codes the same way as for the principal
			// place; unmatched names are dropped.
			code = "var x=[]; $('[data-ng-bind=\"getValueByCode(natbus, ba)\"]').each(function(){ x.push($(this).text());   }); return x.join();";
			var strNob = await tool.EvalJS(code);
			var NobArr = strNob.Split(',');
			var curval = "";

			var nobList = SharedLists.NatureBusinessList;

			foreach (string item in NobArr)
			{
				var val = nobList.Where(x => x.Name == item).Select(x => x.Code).FirstOrDefault();
				if (val != null)
					curval = (curval == "" ? val : (curval + "," + val));
			}

			rec.NatureOfBusinessActivity = curval;

			return rec;
		}

		/// <summary>
		/// Reads the second cell of each goods row and each services row and stores them as HSN/SAC
		/// codes typed "G" and "S". Missing goods rows end the step after the tab click; missing
		/// services rows do not end it.
		/// </summary>
		public async void GetGoodsServicesDetails()
		{
			await Task.Delay(500);
			String code;
			code = "[ng-repeat=\"hsn in gs.hsn\"]";
			if (!await tool.waitFor(code))
			{
				Debug("List of Goods Data not found");
				code = "$('a[data-ng-click=\"tabroute(8)\"]').get(0).click()";
				tool.RunJS(code);
				return;
			}

			code = "var x=[];$('[ng-repeat=\"hsn in gs.hsn\"]').each(function(){x.push( $(this).find('td:eq(1)').text()  );}); return x.join();";
			var goods = await tool.EvalJS(code);
			AddTPHsnSac(goods, "G");


			code = "[ng-repeat=\"ssn in gs.ssn\"]";
			if (!await tool.waitFor(code))
			{
				Debug("List of Services Data not found");
				code = "$('a[data-ng-click=\"tabroute(8)\"]').get(0).click()";
				tool.RunJS(code);
			}

			code = "var x=[];$('[ng-repeat=\"ssn in gs.ssn\"]').each(function(){x.push( $(this).find('td:eq(1)').text()  );}); return x.join();";
			var services = await tool.EvalJS(code);
			AddTPHsnSac(services, "S");


			code = "$('a[data-ng-click=\"tabroute(8)\"]').get(0).click()";
			tool.RunJS(code);
		}

		/// <summary>
		/// Splits a comma-joined list and appends one entry per code with the given type; "a,b"
		/// with "G" adds two G entries. Null or empty input adds nothing, and the collection is
		/// created only when it is first needed.
		/// </summary>
		void AddTPHsnSac(String values, String type)
		{
			if (values == null || values == "") return;

			var valArr = values.Split(',');

			if (TPinfo.TPHsnSac == null)
				TPinfo.TPHsnSac = new ObservableCollection<TPHsnSac>();

			foreach (var val in valArr)
			{
				var tpv = new TPHsnSac();
				tpv.Code = val;
				tpv.Type = type;
				TPinfo.TPHsnSac.Add(tpv);
			}
		}


		/// <summary>
		/// Last extraction step. For each bank row it opens the form, appends the details and
		/// cancels; in both branches TPinfo is then published through TPInfoExtractCompleted and
		/// the session is logged out.
		/// </summary>
		public async void GetBankDetails()
		{
			await Task.Delay(500);
			String code;
			code = "[data-ng-repeat=\"account in rpayload.bkacdtls\"]";
			if (!await tool.waitFor(code))
			{
				Debug("Bank Details Data not found");
				// When there are no bank rows, this publishes the collected data and logs out
				// directly.
				Application.Current.Dispatcher.BeginInvoke(new Action(() =>
				{
					TPInfoExtractCompleted?.Invoke(null, new CiEntityTPInfoExtractEventArgs() { TaxPayerInfo = this.TPinfo });
				}));
				code = "$('a[href=\"//services.gst.gov.in/services/logout\"]').get(0).click();";
				tool.RunJS(code);
				return;
			}

			code = "return $('[data-ng-repeat=\"account in rpayload.bkacdtls\"]').length;";
			var pcount = await tool.EvalJS(code);
			if (!String.IsNullOrEmpty(pcount))
			{
				Int32 n = Convert.ToInt16(pcount);
				for (Int32 i = 0; i < n; i++)
				{
					code = "$('button[data-ng-click=\"editBank(account,$index)\"]').get(" + i + ").click()";
					tool.RunJS(code);
					await Task.Delay(500);
					// AddBankDetails appends to TPinfo.BankDetails itself, so nothing is returned
					// here.
					await AddBankDetails();

					code = "$('button[data-ng-bind=\"trans.LBL_SAVE_CANCEL\"]').get(0).click() ";
					tool.RunJS(code);
					await Task.Delay(500);
				}
			}

			// Queued on the dispatcher, so handlers run on the UI thread. The logout click below
			// is issued without waiting for them, but they receive the already-filled TPinfo
			// object.
			Application.Current.Dispatcher.BeginInvoke(new Action(() =>
			{
				TPInfoExtractCompleted?.Invoke(null, new CiEntityTPInfoExtractEventArgs() { TaxPayerInfo = this.TPinfo });
			}));

			//Logout, so not to increase session count
		  code = "$('a[href=\"//services.gst.gov.in/services/logout\"]').get(0).click();";
			tool.RunJS(code);
		}

		/// <summary>
		/// Builds one bank record from the open form. If the account number input never gets a
		/// value, it returns without adding anything; otherwise the record is appended even if some
		/// fields are empty.
		/// </summary>
		async Task AddBankDetails()
		{
			var rec = new BankDetails();
			if (TPinfo.BankDetails == null)
				TPinfo.BankDetails = new ObservableCollection<BankDetails>();

			if (!await tool.waitForVal("input[name=\"acno\"]"))
			{
				Debug("Bank Details Data not found");
			  return;
			}

			rec.AccountNumber = await tool.GetVal("#acno");
			rec.AccountType = await tool.GetSelText("#bk_acc_type");
			rec.IFSCCode = await tool.GetVal("#ifsc");

			var x = await tool.GetVal("#bk_addr");
			if (!String.IsNullOrEmpty(x))
			{
				// The bank name is the text before the first comma, and the full text is kept as
				// the branch address. For example, "A, B" gives name "A". Text without a comma
				// leaves both unset.
				if (x.Split(',').Count() > 1)
				{
					rec.BankName = x.Split(',')[0];
					rec.BranchAddress = x;
				}
			}

			TPinfo.BankDetails.Add(rec);
		}


    /// <summary>
    /// Opens Create Challan by clicking the parent of its span, waits for the form, and fills all
    /// twenty amount inputs from ChallanDetails. A null challan or null amount is written as "0";
    /// nothing is submitted here.
    /// </summary>
    async void GoPayChallan()
    {
      await Task.Delay(500);
      String code;
      code = "[title=\"Create Challan\"]";
      if (!await tool.waitFor(code))
      {
        Debug("Create Challan Button not found");
        return;
      }
      code = "$('span[title=\"Create Challan\"]').parent().click()";
      tool.RunJS(code);

      code = "input[name=\"cgst_tax_amt\"]";
      if (!await tool.waitFor(code))
      {
        Debug("Create Challan Button not found");
        return;
      }

      var c = ChallanDetails;
      tool.PutVal("input[name=\"cgst_tax_amt\"]", c?.CgstTax?.ToString() ?? "0");
      tool.PutVal("input[name=\"cgst_int_amt\"]", c?.CgstInterest?.ToString() ?? "0");
      tool.PutVal("input[name=\"cgst_pen_amt\"]", c?.CgstPenalty?.ToString() ?? "0");
      tool.PutVal("input[name=\"cgst_fee_amt\"]", c?.CgstFee?.ToString() ?? "0");
      tool.PutVal("input[name=\"cgst_oth_amt\"]", c?.CgstOthers?.ToString() ?? "0");

      tool.PutVal("input[name=\"igst_tax_amt\"]", c?.IgstTax?.ToString() ?? "0");
      tool.PutVal("input[name=\"igst_int_amt\"]", c?.IgstInterest?.ToString() ?? "0");
      tool.PutVal("input[name=\"igst_pen_amt\"]", c?.IgstPenalty?.ToString() ?? "0");
      tool.PutVal("input[name=\"igst_fee_amt\"]", c?.IgstFee?.ToString() ?? "0");
      tool.PutVal("input[name=\"igst_oth_amt\"]", c?.IgstOthers?.ToString() ?? "0");

      tool.PutVal("input[name=\"cess_tax_amt\"]", c?.CessTax?.ToString() ?? "0");
      tool.PutVal("input[name=\"cess_int_amt\"]", c?.CessInterest?.ToString() ?? "0");
      tool.PutVal("input[name=\"cess_pen_amt\"]", c?.CessPenalty?.ToString() ?? "0");
      tool.PutVal("input[name=\"cess_fee_amt\"]", c?.CessFee?.ToString() ?? "0");
      tool.PutVal("input[name=\"cess_oth_amt\"]", c?.CessOthers?.ToString() ?? "0");

      tool.PutVal("input[name=\"sgst_tax_amt\"]", c?.SgstTax?.ToString() ?? "0");
      tool.PutVal("input[name=\"sgst_int_amt\"]", c?.SgstInterest?.ToString() ?? "0");
      tool.PutVal("input[name=\"sgst_pen_amt\"]", c?.SgstPenalty?.ToString() ?? "0");
      tool.PutVal("input[name=\"sgst_fee_amt\"]", c?.SgstFee?.ToString() ?? "0");
      tool.PutVal("input[name=\"sgst_oth_amt\"]", c?.SgstOthers?.ToString() ?? "0");

    }

    /// <summary>
    /// Opens Create Challan like GoPayChallan, then fills the form with the amounts still unpaid,
    /// summed from the offset-liability rows. Penalty and other amounts are always "0", as are IGST
    /// and cess fees.
    /// </summary>
    async void GoGSTR3BPayChallan()
		{
			await Task.Delay(500);
			String code;
			code = "[title=\"Create Challan\"]";
			if (!await tool.waitFor(code))
			{
				Debug("Create Challan Button not found");
				return;
			}
			code = "$('span[title=\"Create Challan\"]').parent().click()";
			tool.RunJS(code);

			code = "input[name=\"cgst_tax_amt\"]";
			if (!await tool.waitFor(code))
			{
				Debug("Create Challan Button not found");
				return;
			}


			Double igstp = 0; Double igstipay = 0;
			Double cgstp = 0; Double cgstipay = 0; Double cgstpp = 0;
			Double csgtp = 0; Double csgipay = 0; Double csgpp = 0;
			Double ccesp = 0; Double ccespip = 0;



			// A null OffsetLiability is treated as empty, so every amount stays 0.
			foreach (var x in OffsetLiability ?? new ObservableCollection<GSTR3B.Form3BOffsetLiabilityPanelModel>())
			{
				// Only the two current-payable rows count, and the descriptions must match
				// exactly.
				if (x.Description == "OTHER THAN REVERSE CHARGE [Current Payable]" || x.Description == "REVERSE CHARGE [Current Payable]")
				{
					// For each head, unpaid amount = payable minus cash and credit already used,
					// counted only when payable is positive. For example, IGST payable 1000 with
					// 200 cash and 300 IGST credit adds 500. A null payable makes the comparison
					// false, so it is skipped.
					if (x?.IgstPayable > 0)								  igstp = igstp + ((x?.IgstPayable ?? 0) - (x?.IgstUtilizeCashIgst ?? 0) - (x?.IgstUtilizeItcIgst ?? 0) - (x?.IgstUtilizeItcCgst ?? 0) - (x?.IgstUtilizeItcSgst ?? 0));
					// Unpaid interest is payable interest minus interest paid in cash, counted
					// only when payable interest is positive.
					if (x?.IgstPayableInterest > 0)				  igstipay = igstipay + ((x?.IgstPayableInterest ?? 0) - (x?.IgstUtilizeCashInterest ?? 0));
					if (x?.CgstPayable > 0)								cgstp = cgstp + ((x?.CgstPayable ?? 0) - (x?.CgstUtilizeCashCgst ?? 0) - (x?.CgstUtilizeItcIgst ?? 0) - (x?.CgstUtilizeItcCgst ?? 0));
					if (x?.CgstPayableInterest > 0) 				  cgstipay = cgstipay + ((x?.CgstPayableInterest ?? 0) - (x?.CgstUtilizeCashInterest ?? 0));
					if (x?.CgstPayableFee > 0)						   cgstpp = cgstpp + ((x?.CgstPayableFee ?? 0) - (x?.CgstUtilizeCashFee ?? 0));
					if (x?.SgstPayable > 0)								csgtp = csgtp + ((x?.SgstPayable ?? 0) - (x?.SgstUtilizeCashSgst ?? 0) - (x?.SgstUtilizeItcIgst ?? 0) - (x?.SgstUtilizeItcSgst ?? 0));
					if (x?.SgstPayableInterest > 0)				  csgipay = csgipay + ((x?.SgstPayableInterest ?? 0) - (x?.SgstUtilizeCashInterest ?? 0));
					if (x?.SgstPayableFee > 0)						   csgpp = csgpp + ((x?.SgstPayableFee ?? 0) - (x?.SgstUtilizeCashFee ?? 0));
					if (x?.CessPayable > 0)							   ccesp = ccesp + ((x?.CessPayable ?? 0) - (x?.CessUtilizeCashCess ?? 0) - (x?.CessUtilizeItcCess ?? 0));
					if (x?.CessPayableInterest > 0)				  ccespip = ccespip + ((x?.CessPayableInterest ?? 0) - (x?.CessUtilizeCashInterest ?? 0));

				}
			}

			tool.PutVal("input[name=\"cgst_tax_amt\"]", cgstp.ToString());
			tool.PutVal("input[name=\"cgst_int_amt\"]", cgstipay.ToString());
			tool.PutVal("input[name=\"cgst_pen_amt\"]", "0");
			tool.PutVal("input[name=\"cgst_fee_amt\"]", cgstpp.ToString());
			tool.PutVal("input[name=\"cgst_oth_amt\"]",  "0");


			tool.PutVal("input[name=\"igst_tax_amt\"]", igstp.ToString());
			tool.PutVal("input[name=\"igst_int_amt\"]", igstipay.ToString());
			tool.PutVal("input[name=\"igst_pen_amt\"]", "0");
			tool.PutVal("input[name=\"igst_fee_amt\"]", "0");
			tool.PutVal("input[name=\"igst_oth_amt\"]", "0");

			tool.PutVal("input[name=\"cess_tax_amt\"]",ccesp.ToString());
			tool.PutVal("input[name=\"cess_int_amt\"]",ccespip.ToString());
			tool.PutVal("input[name=\"cess_pen_amt\"]", "0");
			tool.PutVal("input[name=\"cess_fee_amt\"]", "0");
			tool.PutVal("input[name=\"cess_oth_amt\"]", "0");

			tool.PutVal("input[name=\"sgst_tax_amt\"]",csgtp.ToString());
			tool.PutVal("input[name=\"sgst_int_amt\"]",csgipay.ToString());
			tool.PutVal("input[name=\"sgst_pen_amt\"]", "0");
			tool.PutVal("input[name=\"sgst_fee_amt\"]", csgpp.ToString());
			tool.PutVal("input[name=\"sgst_oth_amt\"]", "0");



		}




		#endregion

		#region Events

		/// <summary>
		/// On the first unload the flag becomes 2 and the browser is kept; only a later unload,
		/// with the flag already 2, disposes it.
		/// </summary>
		void UserControl_Unloaded(Object sender, RoutedEventArgs e)
		{
			if (browserCloseFlag == 2) //Dispose 
			{
				tpWb.Dispose();
			}
			else
			{
				browserCloseFlag = 2;
			}
		}

		/// <summary>
		/// 0 before the browser is initialised, 1 afterwards, 2 once the control has been unloaded.
		/// Only the value 2 changes behaviour, in UserControl_Unloaded.
		/// </summary>
		byte browserCloseFlag = 0;
		/// <summary>
		/// Moves the flag from 0 to 1 only, so a late Initialized event cannot undo an unload that
		/// already set it to 2.
		/// </summary>
		void tpWb_Initialized(Object sender, EventArgs e)
		{
			if (browserCloseFlag == 0)
			{
				browserCloseFlag = 1;
			}
		}


		/// <summary>
		/// Central dispatcher: every finished page load picks at most one URL case, and each listed
		/// action there starts an async void step. Steps started from the same case do not wait for
		/// each other.
		/// </summary>
		void Wb_LoadingStateChanged(Object sender, CefSharp.LoadingStateChangedEventArgs e)
		{
		  try
			{
				// Ignores loads still in progress, loads where the browser reports it cannot
				// reload, and frames that cannot run script yet, so steps only start on a page
				// ready for the tool's scripts.
				if (e.IsLoading || !e.CanReload || !tpWb.CanExecuteJavascriptInMainFrame)
					 return;

				var actions = Actions.Split(',');
				// Dispatch is by the main frame's exact URL; a page whose address differs in any
				// character from the constants starts nothing.
				switch (tpWb.GetMainFrame().Url)
				{
					case LOGIN_URL:
						if (actions.Contains(PortalAction.Login.ToString()))
							LoginToGSTN();
						break;
					case DASHBOARD_URL:
						if (actions.Contains(PortalAction.EnableApi.ToString()))
							GoMyProfile();
						if (actions.Contains(PortalAction.ExtractTPInfo.ToString()))
							GoAmendRegNonCore();
						if (actions.Contains(PortalAction.UploadGSTR3B.ToString()))
							GoReturnDashboard();
            if (actions.Contains(PortalAction.PayChallan.ToString()))
              GoPayChallan();
						if (actions.Contains(PortalAction.GSTR3BPayChallan.ToString()))
							GoGSTR3BPayChallan();

						break;
					case REG_AMEND_NONCORE_BUS_URL:
						if (actions.Contains(PortalAction.ExtractTPInfo.ToString()))
							GetBusinessDetails();
						break;
					case REG_AMEND_NONCORE_PROMO_URL:
						if (actions.Contains(PortalAction.ExtractTPInfo.ToString()))
							GetPromoPartnerDetails();
						break;
					case REG_AMEND_NONCORE_AUTHSIG_URL:
						if (actions.Contains(PortalAction.ExtractTPInfo.ToString()))
							GetAuthSignDetails();
						break;
					case REG_AMEND_NONCORE_PRINPLACE_URL:
						if (actions.Contains(PortalAction.ExtractTPInfo.ToString()))
							GetPrincPlaceDetails();
						break;
					case REG_AMEND_NONCORE_ADDPLACE_URL:
						if (actions.Contains(PortalAction.ExtractTPInfo.ToString()))
							GetAdditionalPlaceDetails();
						break;
					case REG_AMEND_NONCORE_GOODSERV_URL:
						if (actions.Contains(PortalAction.ExtractTPInfo.ToString()))
							GetGoodsServicesDetails();
						break;
					case REG_AMEND_NONCORE_BANKDET_URL:
						if (actions.Contains(PortalAction.ExtractTPInfo.ToString()))
							GetBankDetails();
						break;
					case RET_DASHBOARD_URL:
						if (actions.Contains(PortalAction.UploadGSTR3B.ToString()))
							GoGSTR3B();
						break;
					case GSTR3B_PYTX_URL:
						if (actions.Contains(PortalAction.UploadGSTR3B.ToString()))
							InsertPaymentTaxData();
						break;
					case PROFILE_URL:
						if (actions.Contains(PortalAction.EnableApi.ToString()))
							GoManageApiAccess();
						break;

					case MANAGE_API_URL:
						if (actions.Contains(PortalAction.EnableApi.ToString()))
							EnableApiSetting();
						break;
				}

			}
			catch (Exception x)
			{
				Logger.Error(x);
			}
		}


		#endregion

		void Debug(String msg)
		{

		}
	}

}
