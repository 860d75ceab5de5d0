/*
 * Backs a GSTR-1A workspace for one taxpayer. The constructor takes the form info, fills in a
 * default month, works out the filing period, and reads the constitution, authorised signatories
 * and default signer from MainContext. It then opens the per-year database contexts and loads the
 * stored return status. Event handlers from the view reopen the year contexts when the financial
 * year changes, pass requests on to ToolboxViewModel, or write upload, submit and filing outcomes
 * into the dbRetFileStatus row keyed by taxpayer, year, form number "GSTR-1A" and month name.
 * UploadGstr1AOnPortal drives an Internet Explorer window through the portal login and return
 * dashboard. Every method catches its own exceptions and logs them instead of rethrowing.
 */
using Syncfusion.Windows.Controls;
using Syncfusion.XlsIO;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Entity;
using System.Diagnostics;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using Syncfusion.Windows.Tools.Controls;
using w = System.Windows;
using wf = System.Windows.Forms;
using mshtml;
using SHDocVw;

namespace EvviTo
{
    /// <summary>
    /// View model for one GSTR-1A tab; FormInfo and Header come from the Workspace base, and
    /// FormInfo must be set before anything else here runs, because every load and save reads the
    /// taxpayer ID, month and year from it.
    /// </summary>
    class GSTR1AViewModel : Workspace
    {
        #region Properties
        /// <summary>
        /// One logger shared by every instance; each method writes an entry and exit debug line
        /// through it, and errors go to it instead of being rethrown.
        /// </summary>
        private static NLogLogger Logger = new NLogLogger(typeof(GSTR1AViewModel));
        /// <summary>
        /// Holds "DSC" or "EVC" as chosen from the taxpayer's constitution in the constructor.
        /// </summary>
        private string _signType;
        private ObservableCollection<ListAuthPersonItem> _authSignatory;
        private string _authPersonAadhaar;
        private string _branchName;
        private string _authPersonPAN;
        private string _authPersonName;
        private string _summaryAsOnDate;
        private string _registrationDate;
        private string _returnAckNo;
        private string _returnStatus;
        private string _constitution;
        private string _returnDate;
        private string _viewMode;
        /// <summary>
        /// The three database contexts below are rebuilt from the selected year's connection string
        /// whenever the year changes, so a reference taken from them earlier may point at an older
        /// year.
        /// </summary>
        private ReturnStatusContext _DatabaseReturnStatusContext;
        private GSTR1Context _DatabaseContext;
        private MasterContext _SearchTaxPayerDBContext;
        private TPSession _tpSession;
        private bool _licenseVersion;
        private bool _isCorporateVersion;
        private int _numberOfTransactionsSupported;
        private string _filingPeriod;
        /// <summary>
        /// Browser window created fresh on each portal upload and kept here until the next upload
        /// replaces it.
        /// </summary>
        private InternetExplorer _wb;
        /// <summary>
        /// Every setter in this region returns early when the new value equals the old one, so
        /// bindings get a change notification only on a real change; strings are compared
        /// ordinally, so a change in letter case alone still notifies.
        /// </summary>
        public string signType
        {
            get { return _signType; }
            set
            {
                if (String.Equals(_signType, value, StringComparison.Ordinal))
                    return;

                _signType = value;
                RaisePropertyChanged("signType");
            }
        }
        /// <summary>
        /// Object.Equals compares collection references here, so assigning the same instance raises
        /// nothing, while a new collection holding the same items still notifies.
        /// </summary>
        public ObservableCollection<ListAuthPersonItem> AuthSignatory
        {
            get { return _authSignatory; }
            set
            {
                if (Object.Equals(_authSignatory, value))
                    return;

                _authSignatory = value;
                RaisePropertyChanged("AuthSignatory");
            }
        }
        public string AuthPersonAadhaar
        {
            get { return _authPersonAadhaar; }
            set
            {
                if (String.Equals(_authPersonAadhaar, value, StringComparison.Ordinal))
                    return;

                _authPersonAadhaar = value;
                RaisePropertyChanged("AuthPersonAadhaar");
            }
        }
        public string BranchName
        {
            get { return _branchName; }
            set
            {
                if (String.Equals(_branchName, value, StringComparison.Ordinal))
                    return;

                _branchName = value;
                RaisePropertyChanged("BranchName");
            }
        }
        public string AuthPersonPAN
        {
            get { return _authPersonPAN; }
            set
            {
                if (String.Equals(_authPersonPAN, value, StringComparison.Ordinal))
                    return;

                _authPersonPAN = value;
                RaisePropertyChanged("AuthPersonPAN");
            }
        }
        public string AuthPersonName
        {
            get { return _authPersonName; }
            set
            {
                if (String.Equals(_authPersonName, value, StringComparison.Ordinal))
                    return;

                _authPersonName = value;
                RaisePropertyChanged("AuthPersonName");
            }
        }
        public string SummaryAsOnDate
        {
            get { return _summaryAsOnDate; }
            set
            {
                if (String.Equals(_summaryAsOnDate, value, StringComparison.Ordinal))
                    return;

                _summaryAsOnDate = value;
                RaisePropertyChanged("SummaryAsOnDate");
            }
        }
        public string RegistrationDate
        {
            get { return _registrationDate; }
            set
            {
                if (String.Equals(_registrationDate, value, StringComparison.Ordinal))
                    return;

                _registrationDate = value;
                RaisePropertyChanged("RegistrationDate");
            }
        }
        public string ReturnAckNo
        {
            get { return _returnAckNo; }
            set
            {
                if (String.Equals(_returnAckNo, value, StringComparison.Ordinal))
                    return;

                _returnAckNo = value;
                RaisePropertyChanged("ReturnAckNo");
            }
        }
        public string ReturnStatus
        {
            get { return _returnStatus; }
            set
            {
                if (String.Equals(_returnStatus, value, StringComparison.Ordinal))
                    return;

                _returnStatus = value;
                RaisePropertyChanged("ReturnStatus");
            }
        }
        public string Constitution
        {
            get { return _constitution; }
            set
            {
                if (String.Equals(_constitution, value, StringComparison.Ordinal))
                    return;

                _constitution = value;
                RaisePropertyChanged("Constitution");
            }
        }
        public string ReturnDate
        {
            get { return _returnDate; }
            set
            {
                if (String.Equals(_returnDate, value, StringComparison.Ordinal))
                    return;

                _returnDate = value;
                RaisePropertyChanged("ReturnDate");
            }
        }
        public string ViewMode
        {
            get { return _viewMode; }
            set
            {
                if (String.Equals(_viewMode, value, StringComparison.Ordinal))
                    return;

                _viewMode = value;
                RaisePropertyChanged("ViewMode");
            }
        }
        public ReturnStatusContext DatabaseReturnStatusContext
        {
            get { return _DatabaseReturnStatusContext; }
            set
            {
                if (Object.Equals(_DatabaseReturnStatusContext, value))
                    return;

                _DatabaseReturnStatusContext = value;
                RaisePropertyChanged("DatabaseReturnStatusContext");
            }
        }
        public GSTR1Context DatabaseContext
        {
            get { return _DatabaseContext; }
            set
            {
                if (Object.Equals(_DatabaseContext, value))
                    return;

                _DatabaseContext = value;
                RaisePropertyChanged("DatabaseContext");
            }
        }
        public MasterContext SearchTaxPayerDBContext
        {
            get { return _SearchTaxPayerDBContext; }
            set
            {
                if (Object.Equals(_SearchTaxPayerDBContext, value))
                    return;

                _SearchTaxPayerDBContext = value;
                RaisePropertyChanged("SearchTaxPayerDBContext");
            }
        }
        public TPSession tpSession
        {
            get { return _tpSession; }
            set
            {
                if (Object.Equals(_tpSession, value))
                    return;

                _tpSession = value;
                RaisePropertyChanged("tpSession");
            }
        }
        /// <summary>
        /// True for every license state except an expired demo, as set in the constructor.
        /// </summary>
        public Boolean LicenseVersion
        {
            get { return _licenseVersion; }
            set
            {
                if (_licenseVersion == value)
                    return;
                _licenseVersion = value;
                RaisePropertyChanged("LicenseVersion");
            }
        }
        public Boolean IsCorporateVersion
        {
            get { return _isCorporateVersion; }
            set
            {
                if (_isCorporateVersion == value)
                    return;
                _isCorporateVersion = value;
                RaisePropertyChanged("IsCorporateVersion");
            }
        }
        /// <summary>
        /// Copied once from App in the constructor and not refreshed afterwards.
        /// </summary>
        public int NumberOfTransactionsSupported
        {
            get { return _numberOfTransactionsSupported; }
            set
            {
                if (_numberOfTransactionsSupported == value)
                    return;
                _numberOfTransactionsSupported = value;
                RaisePropertyChanged("NumberOfTransactionsSupported");
            }
        }
        /// <summary>
        /// Built by Shared.GetReturnFilingPeriod from the selected month and year; the portal
        /// upload reads its first two characters as the month code.
        /// </summary>
        public string FilingPeriod
        {
            get { return _filingPeriod; }
            set
            {
                if (String.Equals(_filingPeriod, value, StringComparison.Ordinal))
                    return;

                _filingPeriod = value;
                RaisePropertyChanged("FilingPeriod");
            }
        }
        /// <summary>
        /// Declared without an access modifier, so it is private, yet it still raises a change
        /// notification like the public properties.
        /// </summary>
        InternetExplorer wb
        {
            get { return _wb; }
            set
            {
                if (Object.Equals(_wb, value))
                    return;

                _wb = value;
                RaisePropertyChanged("wb");
            }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// Order matters: FormInfo is assigned first because every later step reads it, and if
        /// anything throws part way through, the catch logs it and leaves the remaining properties
        /// at their defaults, with tpSession still null.
        /// </summary>
        public GSTR1AViewModel(TPFormInfo tpfInfo)
        {
            try
            {
                Logger.Debug("Entered Constructor");
                this.FormInfo = tpfInfo;
                // Defaults to last month's two-digit code; run in March this gives "02", and in
                // January it gives "12". Only the month string is written; SelYear stays as it was
                // passed in.
                if (String.IsNullOrEmpty(this.FormInfo.SelMonth))
                    this.FormInfo.SelMonth = DateTime.Today.AddMonths(-1).ToString("MM");

                this.FilingPeriod = Shared.GetReturnFilingPeriod(this.FormInfo.SelMonth, this.FormInfo.SelYear);

                if (App.LicenseVersion != App.LicenseTypes.DemoExpired)
                {
                    LicenseVersion = true;
                }
                else
                {
                    LicenseVersion = false;
                }
                IsCorporateVersion = App.IsCorporateVersion;
                NumberOfTransactionsSupported = App.NumberOfTransactionsSupported;
                // Keeps the tab header short; a 25-character name shows its first 20 characters
                // followed by "..", and a name of 20 characters or fewer shows whole. A null
                // TaxPayerName throws here and is caught below.
                if (this.FormInfo.TaxPayerName.Length > 20)
                {
                    this.Header = "GSTR1A - " + this.FormInfo.TaxPayerName.Substring(0, 20) + "..";
                }
                else
                {
                    this.Header = "GSTR1A - " + this.FormInfo.TaxPayerName;
                }
                // The workspace always opens showing saved data.
                ViewMode = "Saved Data";
                using (MainContext d = new MainContext())
                {
                    // Takes the first matching constitution, or null when the taxpayer has no row.
                    Constitution = d.dbTaxPayerInfo.Where(x => x.TPClientId == this.FormInfo.TaxPayerID).Select(x => x.Constitution).FirstOrDefault();
                    // Missing constitution and the company and partnership types listed below all
                    // select "DSC"; any other text, including a listed type written with different
                    // case or spacing, falls to "EVC", because the switch matches the stored
                    // string exactly.
                    if (string.IsNullOrEmpty(Constitution))
                        signType = "DSC";
                    else
                        switch (Constitution)
                        {
                            case "Public Limited Company":
                            case "Private Limited Company":
                            case "Unlimied Company":
                            case "Unlimited Company":
                            case "Foreign Company":
                            case "Limited Liability Partnership":
                            case "Foreign Limited Liability Partnership":
                            case "Public Sector Undertaking":
                                signType = "DSC";
                                break;
                            default:
                                signType = "EVC";
                                break;
                        }

                    // Rebuilt as a new collection, so the binding is notified once here and again
                    // for each item added. Distinct runs in the query before ToList, and the name
                    // is joined in memory, so a null middle name turns into an empty string and
                    // leaves two spaces between first and last name.
                    AuthSignatory = new ObservableCollection<ListAuthPersonItem>();
                    foreach (var lap in d.dbAuthorizedPersons.Where(x => x.TPClientId == this.FormInfo.TaxPayerID && x.AuthSignatoryFlag == true).Distinct().ToList())
                    {
                        ListAuthPersonItem lapie = new ListAuthPersonItem();
                        lapie.Name = lap.FirstName + " " + lap.MiddleName + " " + lap.LastName;
                        lapie.PAN = lap.PAN;
                        lapie.Designation = lap.Designation;
                        lapie.CityDistrict = lap.District;
                        AuthSignatory.Add(lapie);
                    }
                    // The default signer's name, PAN and Aadhaar come from three separate queries
                    // on SetAsDefault; when no person is marked default, all three are null.
                    AuthPersonName = d.dbAuthorizedPersons.Where(x => x.TPClientId == this.FormInfo.TaxPayerID && x.SetAsDefault).Select(x => x.FirstName + " " + x.MiddleName + " " + x.LastName).FirstOrDefault();
                    AuthPersonPAN = d.dbAuthorizedPersons.Where(x => x.TPClientId == this.FormInfo.TaxPayerID && x.SetAsDefault).Select(x => x.PAN).FirstOrDefault();
                    AuthPersonAadhaar = d.dbAuthorizedPersons.Where(x => x.TPClientId == this.FormInfo.TaxPayerID && x.SetAsDefault).Select(x => x.AadhaarNo).FirstOrDefault();
                    // The branch name gets a leading space, so a taxpayer with no row or no branch
                    // shows a single space.
                    BranchName = " " + d.dbTaxPayerInfo.Where(x => x.TPClientId == this.FormInfo.TaxPayerID).Select(x => x.BranchName).FirstOrDefault();
                }
                // Cleared before LoadReturnAckNo, which is async void; its results arrive after
                // the constructor has returned, and until then these empty strings are what the
                // view shows.
                ReturnAckNo = "";
                ReturnDate = "";
                // LoadGSTR1AData also sets DatabaseReturnStatusContext, so the instance it creates
                // is the one kept after both calls.
                LoadReturnStatusData();
                LoadGSTR1AData();
                LoadReturnAckNo(null, null);
                // Created last, so tpSession exists only if every earlier step in the constructor
                // succeeded.
                this.tpSession = new TPSession(this.FormInfo.TaxPayerID);
                Logger.Debug("Exited Constructor");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Declared async but never awaits, so it runs to completion synchronously inside the
        /// caller. It opens the master context, then the selected year's GSTR1 context, passes that
        /// year's connection string and database name to GSTR1DBChanges.UpdateGstr1DBChanges, and
        /// only after that creates the return-status context.
        /// </summary>
        public async void LoadGSTR1AData()
        {
            try
            {
                Logger.Debug("Entered LoadGSTR1AData");
                this.SearchTaxPayerDBContext = new MasterContext(Shared.GetCnStrFor("MASTER"));
                DatabaseContext = new GSTR1Context(Shared.GetCnStrFor(FormInfo.SelYear));
                GSTR1DBChanges.UpdateGstr1DBChanges(Shared.GetCnStrFor(FormInfo.SelYear), Shared.GetDBName(FormInfo.SelYear));
                DatabaseReturnStatusContext = new ReturnStatusContext(Shared.GetCnStrFor(FormInfo.SelYear));
                Logger.Debug("Exited LoadGSTR1AData");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Passes the event args to the toolbox through the static ToolboxViewModel.DataSource,
        /// which is set before ToolBoxClick runs. The toolbox item is picked by its text, so the
        /// text here has to match the toolbox entry exactly.
        /// </summary>
        public void SendWhatsApp(object sender, CiEntitySendWhatsAppMsgEventArgs e)
        {
            try
            {
                Logger.Debug("Entered SendWhatsApp");
                var groupViewItem = new GroupViewItem();
                groupViewItem.Text = @"Send WAPro Msg With DataSource";
                ToolboxViewModel.DataSource = e;
                ToolboxViewModel.ToolBoxClick(groupViewItem, this.FormInfo);
                Logger.Debug("Exited SendWhatsApp");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Runs synchronously despite async; it replaces the return-status context with one for
        /// FormInfo.SelYear.
        /// </summary>
        public async void LoadReturnStatusData()
        {
            try
            {
                Logger.Debug("Entered LoadReturnStatusData");
                DatabaseReturnStatusContext = new ReturnStatusContext(Shared.GetCnStrFor(FormInfo.SelYear));
                Logger.Debug("Exited LoadReturnStatusData");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        public void DownloadDataCompleted(object sender, TxnRespWithObj<Gstr1> txnResp)
        {
            try
            {
                Logger.Debug("Entered DownloadDataCompleted");

                Logger.Debug("Exited DownloadDataCompleted");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Opens the return through the toolbox item named "GSTR-1A Return", using the form info
        /// passed in the event rather than this view model's FormInfo.
        /// </summary>
        public void OpenGSTR1AReturn(object sender, TPFormInfo tpfInfo)
        {
            try
            {
                Logger.Debug("Entered OpenGSTR1Return");
                var groupViewItem = new GroupViewItem();
                groupViewItem.Text = @"GSTR-1A Return";
                ToolboxViewModel.ToolBoxClick(groupViewItem, tpfInfo);
                Logger.Debug("Exited OpenGSTR1Return");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Same routing as OpenGSTR1AReturn, but through the toolbox item named "GSTR-1A".
        /// </summary>
        public void OpenGSTR1A(object sender, TPFormInfo tpfInfo)
        {
            try
            {
                Logger.Debug("Entered OpenGSTR1A");
                var groupViewItem = new GroupViewItem();
                groupViewItem.Text = @"GSTR-1A";
                ToolboxViewModel.ToolBoxClick(groupViewItem, tpfInfo);
                Logger.Debug("Exited OpenGSTR1A");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Reads FormInfo.SelYear when the selection changes, so the binding must already have
        /// written the new year into FormInfo. It rebuilds only the year-specific contexts; the
        /// master context uses a fixed name and is left as it is.
        /// </summary>
        public void FYChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                Logger.Debug("Entered FYChanged");

                DatabaseContext = new GSTR1Context(Shared.GetCnStrFor(FormInfo.SelYear));
                GSTR1DBChanges.UpdateGstr1DBChanges(Shared.GetCnStrFor(FormInfo.SelYear), Shared.GetDBName(FormInfo.SelYear));
                DatabaseReturnStatusContext = new ReturnStatusContext(Shared.GetCnStrFor(FormInfo.SelYear));
                Logger.Debug("Exited FYChanged");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Logs into the GST portal in an Internet Explorer window and moves to the return
        /// dashboard, then picks the month, clicks Search and clicks Prepare Offline. Each page
        /// step sits in its own try with an empty catch, so a missing element silently skips that
        /// step and the sequence carries on.
        /// </summary>
        public async void UploadGstr1AOnPortal(object sender, EventArgs e)
        {
            try
            {
                #region Click Login Button
                // Both values stay empty when the taxpayer has no row.
                string usrxx = "";
                string pwdxx = "";
                using (MainContext db = new MainContext())
                {
                    var t1 = db.dbTaxPayerInfo.Where(x => x.TPClientId == this.FormInfo.TaxPayerID).Select(x => new { x.GSTPortalUserName, x.GSTPortalPassword }).FirstOrDefault();
                    if (t1 != null)
                    {
                        usrxx = t1.GSTPortalUserName;
                        pwdxx = t1.GSTPortalPassword;
                    }
                }
                // Either value left empty shows a message and returns before any browser window
                // opens.
                if (usrxx == "")
                {
                    MessageBox.Show("GST Portal User ID Not given in TaxPayer Index. First give it then try.");
                    return;
                }
                if (pwdxx == "")
                {
                    MessageBox.Show("GST Portal Password Not given in TaxPayer Index. First give it then try.");
                    return;
                }

                // The window fills the primary screen's working area, and Silent stops the browser
                // from showing its own dialog boxes.
                this.wb = new InternetExplorer();
                this.wb.Left = 0;
                this.wb.Top = 0;
                this.wb.Width = wf.Screen.PrimaryScreen.WorkingArea.Width;
                this.wb.Height = wf.Screen.PrimaryScreen.WorkingArea.Height;
                this.wb.Silent = true;
                // Opens the portal login page.
                this.wb.Navigate("https://services.gst.gov.in/services/login");
                // Waits in a tight loop until the page reports READYSTATE_COMPLETE; the window is
                // made visible only after that.
                while (this.wb.ReadyState != tagREADYSTATE.READYSTATE_COMPLETE) { }
                wb.Visible = true;
                try
                {
                    wb.Document.GetElementById("username").Focus();
                }
                catch { }
                await Task.Delay(20);
                try
                {
                    // Writes the whole user ID into the field, then the backspace and single-key
                    // send below replace its last character with a real keystroke. For "abc123",
                    // backspace leaves "abc12" and "{3}" types the 3 back. SendKeys goes to
                    // whichever window has focus, so the browser must stay in the foreground.
                    wb.Document.GetElementById("username").InnerText = usrxx;
                }
                catch { }
                await Task.Delay(100);
                try
                {
                    wf.SendKeys.SendWait("{BS}");
                }
                catch { }
                await Task.Delay(100);
                try
                {
                    // Braces make SendKeys treat the character as a literal key; an empty user ID
                    // never gets here because of the check above.
                    wf.SendKeys.SendWait("{" + usrxx.Substring(usrxx.Length - 1, 1) + "}");
                }
                catch { }
                await Task.Delay(100);
                try
                {
                    // Same pattern as the user ID: fill the field, delete the last character, then
                    // type it again as a keystroke. Unlike the user ID, there is no delay between
                    // focusing and filling.
                    wb.Document.GetElementById("user_pass").Focus();
                }
                catch { }
                try
                {
                    wb.Document.GetElementById("user_pass").InnerText = pwdxx;
                }
                catch { }
                try
                {
                    wf.SendKeys.SendWait("{BS}");
                }
                catch { }
                await Task.Delay(100);
                try
                {
                    wf.SendKeys.SendWait("{" + pwdxx.Substring(pwdxx.Length - 1, 1) + "}");
                }
                catch { }
                await Task.Delay(100);

                try
                {
                    // Leaves the cursor in the captcha field. The loop below keeps pumping Windows
                    // messages until the browser reaches the services dashboard, so the user has
                    // to type the captcha and log in by hand before the method moves on.
                    wb.Document.GetElementById("captcha").Focus();
                }
                catch { }
                try
                {
                    while (!wb.LocationURL.ToString().Equals("https://services.gst.gov.in/services/auth/dashboard")) { wf.Application.DoEvents(); }
                }
                catch { }
                try
                {
                    // Focuses the page's second button and presses Enter on it, then waits with
                    // message pumping until the returns dashboard address is loaded.
                    wb.Document.GetElementsByTagName("button")[1].Focus();
                }
                catch { }
                await Task.Delay(500);
                try
                {
                    wf.SendKeys.SendWait("{Enter}");
                }
                catch { }
                await Task.Delay(1000);
                try
                {
                    while (!wb.LocationURL.ToString().Equals("https://return.gst.gov.in/returns/auth/dashboard")) { wf.Application.DoEvents(); }
                }
                catch { }

                #endregion
                await Task.Delay(1000);
                mshtml.HTMLDocument hd;
                hd = new mshtml.HTMLDocument();
                // The document is cast to mshtml.HTMLDocument so its elements can be read and
                // changed through the COM interfaces below.
                hd = (mshtml.HTMLDocument)wb.Document;
                #region Click Upload
                try
                {
                    // For each select named "mon", the first two characters of FilingPeriod choose
                    // a fixed option value; a period starting "08" takes the second case. Only
                    // "07", "08" and "09" are handled, so any other month leaves the select as it
                    // was.
                    IHTMLElementCollection elemc = hd.getElementsByTagName("select");
                    await Task.Delay(300);
                    foreach (IHTMLElement elem in elemc)
                    {
                        if (elem.getAttribute("name", 0) == "mon")
                        {
                            switch (this.FilingPeriod.Substring(0, 2))
                            {
                                case "07":
                                    {
                                        elem.setAttribute("value", "object:81", 1);
                                        break;
                                    }
                                case "08":
                                    {
                                        elem.setAttribute("value", "object:82", 1);
                                        break;
                                    }
                                case "09":
                                    {
                                        elem.setAttribute("value", "object:80", 1);
                                        break;
                                    }
                            }
                        }
                    }
                }
                catch { }
                await Task.Delay(300);
                try {
                    // Clicks every button whose text is exactly "Search".
                    IHTMLElementCollection elemca = hd.getElementsByTagName("button");
                    foreach (IHTMLElement elem in elemca)
                    {
                        if (elem.innerText == "Search")
                            elem.click();
                    }
                }
                catch { }
                await Task.Delay(300);
                try {
                    // Matches "Prepare Offline" in any letter case and treats a button with null
                    // text as empty. This is the only step here whose failure is shown to the user
                    // in a message box.
                    IHTMLElementCollection elemcb = hd.getElementsByTagName("button");
                    foreach (IHTMLElement elem in elemcb)
                    {
                        if ((elem.innerText ?? "").ToUpper() == "PREPARE OFFLINE")
                            elem.click();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                await Task.Delay(500);

                #endregion
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Looks up the stored GSTR-1A filing row for this taxpayer, year and month name and shows
        /// its acknowledgement number, status and date. SharedLists.MonthList turns the month code
        /// into the name stored in RetPeriod; an unknown code gives null. The three queries share
        /// one filter and each takes its first match, so ReturnAckNo and the status are null when
        /// no row exists.
        /// </summary>
        public async void LoadReturnAckNo(object sender, EventArgs e)
        {
            try
            {
                using (MainContext db = new MainContext())
                {
                    var RetPeriod = SharedLists.MonthList.Where(x => x.Code == this.FormInfo.SelMonth).Select(x => x.Name).FirstOrDefault();
                    ReturnAckNo = await db.dbRetFileStatus.Where(x => x.TPClientId == this.FormInfo.TaxPayerID && x.RetPeriod == RetPeriod && x.FY == FormInfo.SelYear && x.FormNo == "GSTR-1A").Select(x => x.AckNo).FirstOrDefaultAsync();
                    var status = await db.dbRetFileStatus.Where(x => x.TPClientId == this.FormInfo.TaxPayerID && x.RetPeriod == RetPeriod && x.FY == FormInfo.SelYear && x.FormNo == "GSTR-1A").Select(x => x.Status).FirstOrDefaultAsync();
                    var retDate = await db.dbRetFileStatus.Where(x => x.TPClientId == this.FormInfo.TaxPayerID && x.RetPeriod == RetPeriod && x.FY == FormInfo.SelYear && x.FormNo == "GSTR-1A").Select(x => x.RetDate).FirstOrDefaultAsync();
                    // "Success" and "Submitted" are shown as read-only labels; any other status,
                    // including null, is shown as it is.
                    if (status == "Success")
                        ReturnStatus = "Return Filed (Read Only)";
                    else if (status == "Submitted")
                        ReturnStatus = "Submitted (Read Only)";
                    else
                        ReturnStatus = status;
                    // A date is shown as day, three-letter month and four-digit year. With no
                    // date, ReturnDate keeps its earlier value, which the constructor sets to "".
                    if (retDate.HasValue)
                        ReturnDate = retDate.HasValue ? retDate.Value.ToString("dd-MMM-yyyy") : null;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Records a successful filing. A null response returns before logging, and an empty or
        /// null acknowledgement number writes nothing. Otherwise it updates or creates the single
        /// row keyed by year, taxpayer, "GSTR-1A" and month name, marking it "Success" with the
        /// acknowledgement number and the current time. It does not refresh the displayed status;
        /// LoadReturnAckNo does that.
        /// </summary>
        public async void FileGstr1ADataCompleted(object sender, TxnRespWithRefAck e)
        {
            try
            {
                if (e == null) return;
                Logger.Debug("Entered FileGstr1ADataCompleted");
                // An empty or null number skips the save.
                if (!string.IsNullOrEmpty(e.RefOrAckNo))
                {
                    using (MainContext db = new MainContext())
                    {
                        var strPeriod = SharedLists.MonthList.Where(t => t.Code == this.FormInfo.SelMonth).Select(t => t.Name).FirstOrDefault();
                        var aa = db.dbRetFileStatus.Where(x => x.FY == FormInfo.SelYear && x.TPClientId == this.FormInfo.TaxPayerID && x.FormNo == "GSTR-1A" && x.RetPeriod == strPeriod).FirstOrDefault();
                        bool NewData = false;
                        if (aa == null)
                        {
                            aa = new RetFileStatus();
                            NewData = true;
                        }
                        aa.TPClientId = this.FormInfo.TaxPayerID;
                        aa.Status = "Success";
                        aa.AckNo = e.RefOrAckNo;
                        aa.FilingMode = "Online";
                        aa.FY = this.FormInfo.SelYear;
                        aa.FormNo = "GSTR-1A";
                        aa.RetDate = DateTime.Now;
                        // Recomputes the same month name as strPeriod, so a new row is saved under
                        // the key the lookup above used.
                        aa.RetPeriod = SharedLists.MonthList.Where(x => x.Code == this.FormInfo.SelMonth).Select(x => x.Name).FirstOrDefault();
                        // A new row is added. An existing row, already tracked from the query, is
                        // marked Modified, which makes Entity Framework write every column rather
                        // than only the ones changed.
                        if (NewData)
                            db.dbRetFileStatus.Add(aa);
                        else
                            db.Entry(aa).State = EntityState.Modified;
                        await db.SaveChangesAsync();
                    }
                }
                Logger.Debug("Exited FileGstr1DataCompleted");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Runs only when the upload reports IsSuccess true. It sets the row's status to "Data
        /// Uploaded" and clears the acknowledgement number and return date, so a row that was
        /// already "Success" with an acknowledgement loses both. It uses the same lookup-or-create
        /// and save steps as FileGstr1ADataCompleted.
        /// </summary>
        public async void UploadDataCompleted(object sender, TxnRespWithTransAndRefID e)
        {
            try
            {
                if (e == null) return;
                Logger.Debug("Entered UploadDataCompleted");
                if (e.IsSuccess == true)
                {
                    using (MainContext db = new MainContext())
                    {
                        var strPeriod = SharedLists.MonthList.Where(t => t.Code == this.FormInfo.SelMonth).Select(t => t.Name).FirstOrDefault();
                        var aa = db.dbRetFileStatus.Where(x => x.FY == FormInfo.SelYear && x.TPClientId == this.FormInfo.TaxPayerID && x.FormNo == "GSTR-1A" && x.RetPeriod == strPeriod).FirstOrDefault();
                        bool NewData = false;
                        if (aa == null)
                        {
                            aa = new RetFileStatus();
                            NewData = true;
                        }
                        aa.TPClientId = this.FormInfo.TaxPayerID;
                        aa.Status = "Data Uploaded";
                        aa.AckNo = "";
                        aa.FilingMode = "Online";
                        aa.FormNo = "GSTR-1A";
                        aa.FY = this.FormInfo.SelYear;
                        aa.RetDate = null;
                        aa.RetPeriod = SharedLists.MonthList.Where(x => x.Code == this.FormInfo.SelMonth).Select(x => x.Name).FirstOrDefault();
                        if (NewData)
                            db.dbRetFileStatus.Add(aa);
                        else
                            db.Entry(aa).State = EntityState.Modified;
                        await db.SaveChangesAsync();
                    }
                }
                Logger.Debug("Exited UploadDataCompleted");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Runs only on IsSuccess true and stores "Submitted" with an empty acknowledgement number
        /// and no date; LoadReturnAckNo then shows that row as "Submitted (Read Only)". Like the
        /// other completion handlers, it leaves the displayed properties unchanged until that
        /// method runs again.
        /// </summary>
        public async void SubmitGSTR1ACompleted(object sender, TxnRespWithTransAndRefID e)
        {
            try
            {
                if (e == null) return;
                Logger.Debug("Entered SubmitGSTR1ACompleted");
                if (e.IsSuccess == true)
                {
                    using (MainContext db = new MainContext())
                    {
                        var strPeriod = SharedLists.MonthList.Where(t => t.Code == this.FormInfo.SelMonth).Select(t => t.Name).FirstOrDefault();
                        var aa = db.dbRetFileStatus.Where(x => x.FY == FormInfo.SelYear && x.TPClientId == this.FormInfo.TaxPayerID && x.FormNo == "GSTR-1A" && x.RetPeriod == strPeriod).FirstOrDefault();
                        bool NewData = false;
                        if (aa == null)
                        {
                            aa = new RetFileStatus();
                            NewData = true;
                        }
                        aa.TPClientId = this.FormInfo.TaxPayerID;
                        aa.Status = "Submitted";
                        aa.AckNo = "";
                        aa.FilingMode = "Online";
                        aa.FormNo = "GSTR-1A";
                        aa.FY = this.FormInfo.SelYear;
                        aa.RetDate = null;
                        aa.RetPeriod = SharedLists.MonthList.Where(x => x.Code == this.FormInfo.SelMonth).Select(x => x.Name).FirstOrDefault();
                        if (NewData)
                            db.dbRetFileStatus.Add(aa);
                        else
                            db.Entry(aa).State = EntityState.Modified;
                        await db.SaveChangesAsync();
                    }
                }
                Logger.Debug("Exited SubmitGSTR1Completed");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        public void MonthChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                Logger.Debug("Entered MonthChanged");
                Logger.Debug("Exited MonthChanged");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        public void ViewModeChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                Logger.Debug("Entered ViewModeChanged");
                Logger.Debug("Exited ViewModeChanged");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #endregion
    }
}
