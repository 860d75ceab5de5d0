/*
 * Backs the GSTR-7 return workspace for one taxpayer, keyed by FormInfo.TaxPayerID, SelMonth and
 * SelYear. The constructor reads taxpayer and authorised-person details from MainContext and picks
 * a signing type from the constitution. It then starts the loaders that open the per-year
 * databases and reads the return's acknowledgement and status. Completion handlers write one
 * RetFileStatus row per taxpayer, financial year, form and period. That row's RetPeriod is the
 * month name that SharedLists.MonthList maps from SelMonth. Another handler drives an Internet
 * Explorer window through the GST portal login and return search.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using SHDocVw;
using EvviTo.API;
using EvviTo.Controls;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using MessageBox = System.Windows.MessageBox;

namespace EvviTo
{
    /// <summary>
    /// FormInfo and Header are not declared here, so they come from Workspace; every query below
    /// reads FormInfo, so it must be set before anything else runs.
    /// </summary>
    internal class GSTR7ViewModel : Workspace
    {
        /// <summary>
        /// Set by the constructor to either "DSC" or "EVC", based on the taxpayer's constitution.
        /// </summary>
        private String _signType;
        /// <summary>
        /// Each entry's Name is the person's first, middle and last name joined by spaces, and its
        /// Code is the person's PAN.
        /// </summary>
        private ObservableCollection<ListCodeItem> _AuthSignatory;
        private String _AuthPersonAadhaar;
        private String _BranchName;
        private String _AuthPersonPAN;
        private String _AuthPersonName;
        private String _SummaryAsOnDate;
        private String _RegistrationDate;
        private String _ReturnAckNo;
        private String _ReturnDate;
        private String _ReturnStatus;
        private String _Constitution;
        /// <summary>
        /// Starts as "Saved Data" in the constructor; ViewModeChanged does nothing with a new
        /// value.
        /// </summary>
        private String _ViewMode;

        /// <summary>
        /// Both per-year contexts are built from the connection string for SelYear, and FYChanged
        /// replaces them with new instances.
        /// </summary>
        private ReturnStatusContext _DatabaseReturnStatusContext;
        private GSTR7Context _DatabaseContext;
        /// <summary>
        /// Built on the connection string named "MASTER", not on a per-year database.
        /// </summary>
        private MasterContext _SearchTaxPayerDBContext;
        /// <summary>
        /// Static, so every instance of this view model writes through the same logger.
        /// </summary>
        private static NLogLogger Logger = new NLogLogger(typeof(GSTR7ViewModel));
        private TPSession _tpSession;
        /// <summary>
        /// True for every license type except DemoExpired.
        /// </summary>
        private Boolean _LicenseVersion;
        private Boolean _IsCorporateVersion;
        private String _FilingPeriod;
        /// <summary>
        /// Holds the browser window opened by UploadGstr7OnPortal; each call replaces it with a new
        /// window.
        /// </summary>
        private InternetExplorer _wb;

        /// <summary>
        /// Like the other string properties, PropertyChanged is raised only when the new value
        /// differs by ordinal comparison, so assigning the same text again does not notify
        /// bindings.
        /// </summary>
        public String signType { get { return _signType; } set { if (!String.Equals(this._signType, value, StringComparison.Ordinal)) { this._signType = value; RaisePropertyChanged("signType"); } } }

        /// <summary>
        /// For these reference-typed properties, Object.Equals uses the type's own Equals;
        /// ObservableCollection keeps reference equality, so only a different instance raises the
        /// event.
        /// </summary>
        public ObservableCollection<ListCodeItem> AuthSignatory { get { return _AuthSignatory; } set { if (!Object.Equals(this._AuthSignatory, value)) { this._AuthSignatory = value; RaisePropertyChanged("AuthSignatory"); } } }
        public String AuthPersonAadhaar { get { return _AuthPersonAadhaar; } set { if (!String.Equals(this._AuthPersonAadhaar, value, StringComparison.Ordinal)) { this._AuthPersonAadhaar = value; RaisePropertyChanged("AuthPersonAadhaar"); } } }
        public String BranchName { get { return _BranchName; } set { if (!String.Equals(this._BranchName, value, StringComparison.Ordinal)) { this._BranchName = value; RaisePropertyChanged("BranchName"); } } }

        public String AuthPersonPAN { get { return _AuthPersonPAN; } set { if (!String.Equals(this._AuthPersonPAN, value, StringComparison.Ordinal)) { this._AuthPersonPAN = value; RaisePropertyChanged("AuthPersonPAN"); } } }
        public String AuthPersonName { get { return _AuthPersonName; } set { if (!String.Equals(this._AuthPersonName, value, StringComparison.Ordinal)) { this._AuthPersonName = value; RaisePropertyChanged("AuthPersonName"); } } }
        public String SummaryAsOnDate { get { return _SummaryAsOnDate; } set { if (!String.Equals(this._SummaryAsOnDate, value, StringComparison.Ordinal)) { this._SummaryAsOnDate = value; RaisePropertyChanged("SummaryAsOnDate"); } } }
        public String RegistrationDate { get { return _RegistrationDate; } set { if (!String.Equals(this._RegistrationDate, value, StringComparison.Ordinal)) { this._RegistrationDate = value; RaisePropertyChanged("RegistrationDate"); } } }
        public String ReturnAckNo { get { return _ReturnAckNo; } set { if (!String.Equals(this._ReturnAckNo, value, StringComparison.Ordinal)) { this._ReturnAckNo = value; RaisePropertyChanged("ReturnAckNo"); } } }
        public String ReturnDate { get { return _ReturnDate; } set { if (!String.Equals(this._ReturnDate, value, StringComparison.Ordinal)) { this._ReturnDate = value; RaisePropertyChanged("ReturnDate"); } } }
        public String ReturnStatus { get { return _ReturnStatus; } set { if (!String.Equals(this._ReturnStatus, value, StringComparison.Ordinal)) { this._ReturnStatus = value; RaisePropertyChanged("ReturnStatus"); } } }
        public String Constitution { get { return _Constitution; } set { if (!String.Equals(this._Constitution, value, StringComparison.Ordinal)) { this._Constitution = value; RaisePropertyChanged("Constitution"); } } }
        public String ViewMode { get { return _ViewMode; } set { if (!String.Equals(this._ViewMode, value, StringComparison.Ordinal)) { this._ViewMode = value; RaisePropertyChanged("ViewMode"); } } }

        public ReturnStatusContext DatabaseReturnStatusContext { get { return _DatabaseReturnStatusContext; } set { if (!Object.Equals(this._DatabaseReturnStatusContext, value)) { this._DatabaseReturnStatusContext = value; RaisePropertyChanged("DatabaseReturnStatusContext"); } } }
        public GSTR7Context DatabaseContext { get { return _DatabaseContext; } set { if (!Object.Equals(this._DatabaseContext, value)) { this._DatabaseContext = value; RaisePropertyChanged("DatabaseContext"); } } }
        public MasterContext SearchTaxPayerDBContext { get { return _SearchTaxPayerDBContext; } set { if (!Object.Equals(this._SearchTaxPayerDBContext, value)) { this._SearchTaxPayerDBContext = value; RaisePropertyChanged("SearchTaxPayerDBContext"); } } }
        public TPSession tpSession { get { return _tpSession; } set { if (!Object.Equals(this._tpSession, value)) { this._tpSession = value; RaisePropertyChanged("tpSession"); } } }

        /// <summary>
        /// An unchanged value returns early, so no PropertyChanged is raised.
        /// </summary>
        public Boolean LicenseVersion
        {
            get => _LicenseVersion;
            set
            {
                if (this._LicenseVersion == value)
                    return;

                this._LicenseVersion = value;
                RaisePropertyChanged("LicenseVersion");
            }
        }
        public Boolean IsCorporateVersion
        {
            get => _IsCorporateVersion;
            set
            {
                if (this._IsCorporateVersion == value)
                    return;

                this._IsCorporateVersion = value;
                RaisePropertyChanged("IsCorporateVersion");
            }
        }
        public String FilingPeriod { get { return _FilingPeriod; } set { if (!String.Equals(this._FilingPeriod, value, StringComparison.Ordinal)) { this._FilingPeriod = value; RaisePropertyChanged("FilingPeriod"); } } }

        /// <summary>
        /// Private, but it still raises PropertyChanged when replaced.
        /// </summary>
        private InternetExplorer wb { get { return _wb; } set { if (!Object.Equals(this._wb, value)) { this._wb = value; RaisePropertyChanged("wb"); } } }

        /// <summary>
        /// Any exception is logged and swallowed, so a failure partway leaves the later properties
        /// and loaders unset, and construction still completes.
        /// </summary>
        public GSTR7ViewModel(TPFormInfo tpfInfo)
        {
            try
            {
                Logger.Debug("Entered Constructor");

                this.FormInfo = tpfInfo;
                // Defaults to the previous month as a two-digit code: in March this gives "02",
                // and in January it gives "12". Only the month changes; SelYear is left as it is.
                if (String.IsNullOrEmpty(this.FormInfo.SelMonth))
                    this.FormInfo.SelMonth = DateTime.Today.AddMonths(-1).ToString("MM");
                // UploadGstr7OnPortal later matches the first two characters of this value against
                // month codes.
                this.FilingPeriod = Shared.GetReturnFilingPeriod(this.FormInfo.SelMonth, this.FormInfo.SelYear);

                if (App.LicenseVersion != App.LicenseTypes.DemoExpired)
                    this.LicenseVersion = true;
                else
                    this.LicenseVersion = false;
                this.IsCorporateVersion = App.IsCorporateVersion;

                // Long names are cut so the tab header stays short: a 25-character name becomes
                // its first 20 characters followed by "..".
                if (this.FormInfo.TaxPayerName.Length > 20)
                    this.Header = "GSTR7 - " + this.FormInfo.TaxPayerName.Substring(0, 20) + "..";
                else
                    this.Header = "GSTR7 - " + this.FormInfo.TaxPayerName;

                this.ViewMode = "Saved Data";
                // All lookups in this block are synchronous, and the context is disposed when the
                // block ends.
                using (MainContext db = new MainContext())
                {
                    // FirstOrDefault gives null when no taxpayer row exists, which leads to "DSC"
                    // below.
                    this.Constitution = db.dbTaxPayerInfo.Where(x => x.TPClientId == this.FormInfo.TaxPayerID).Select(x => x.Constitution).FirstOrDefault();
                    if (String.IsNullOrEmpty(Constitution))
                        this.signType = "DSC";
                    else
                    {
                        // The listed company-type constitutions map to "DSC", and any other
                        // non-empty value maps to "EVC". Both spellings "Unlimied" and "Unlimited"
                        // are listed, so either stored form matches.
                        switch (Constitution)
                        {
                            //Public Limited Company,Private Limited Company,Limited Liability Partnership,Foreign Limited Liability Partnership,Unlimied Company,Foreign Company,Public Sector Undertaking
                            case "Public Limited Company":
                            case "Private Limited Company":
                            case "Limited Liability Partnership":
                            case "Foreign Limited Liability Partnership":
                            case "Unlimied Company":
                            case "Unlimited Company":
                            case "Foreign Company":
                            case "Public Sector Undertaking": signType = "DSC";
                                break;
                            default: signType = "EVC";
                                break;
                        }
                    }
                    this.AuthSignatory = new ObservableCollection<ListCodeItem>();
                    // Only persons flagged as authorised signatories are added. A missing middle
                    // name still gets its separator, giving two spaces between the first and last
                    // names.
                    foreach (var items in db.dbAuthorizedPersons.Where(x => x.TPClientId == this.FormInfo.TaxPayerID && x.AuthSignatoryFlag == true).Distinct().ToList())
                    {
                        ListCodeItem newItem = new ListCodeItem();
                        newItem.Name = items.FirstName + " " + items.MiddleName + " " + items.LastName;
                        newItem.Code = items.PAN;
                        this.AuthSignatory.Add(newItem);
                    }

                    // These three queries each read the default person's field separately, and
                    // each yields null when no person has SetAsDefault set.
                    this.AuthPersonName = db.dbAuthorizedPersons.Where(x => x.TPClientId == this.FormInfo.TaxPayerID && x.SetAsDefault == true).Select(x => x.FirstName + " " + x.MiddleName + " " + x.LastName).FirstOrDefault();
                    this.AuthPersonPAN = db.dbAuthorizedPersons.Where(x => x.TPClientId == this.FormInfo.TaxPayerID && x.SetAsDefault == true).Select(x => x.PAN).FirstOrDefault();
                    this.AuthPersonAadhaar = db.dbAuthorizedPersons.Where(x => x.TPClientId == this.FormInfo.TaxPayerID && x.SetAsDefault == true).Select(x => x.AadhaarNo).FirstOrDefault();
                    // A leading space is always added, so a missing branch shows as a single space
                    // rather than null.
                    this.BranchName = " " + db.dbTaxPayerInfo.Where(x => x.TPClientId == this.FormInfo.TaxPayerID).Select(x => x.BranchName).FirstOrDefault();
                }
                // Cleared first; LoadReturnAckNo fills them from the stored status row when one
                // exists.
                this.ReturnAckNo = "";
                this.ReturnDate = "";

                // These async void calls are not awaited. The constructor continues once each
                // reaches its first await, and their exceptions are logged inside them, not caught
                // by the catch block here. LoadReturnStatusData sets its context before its first
                // await, but LoadGSTR7Data sets SearchTaxPayerDBContext only after UpdateGSTR7
                // finishes.
                LoadReturnStatusData();
                LoadGSTR7Data();
                LoadReturnAckNo(null, null);
                tpSession = new TPSession(this.FormInfo.TaxPayerID);

                Logger.Debug("Exited Constructor");
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        /// <summary>
        /// Runs in order: build the year context, await UpdateGSTR7 on that year's database, then
        /// open the master context.
        /// </summary>
        public async void LoadGSTR7Data()
        {
            try
            {
                Logger.Debug("Entered LoadGSTR7Data");

                DatabaseContext = new GSTR7Context(Shared.GetCnStrFor(this.FormInfo.SelYear));

                // Awaited, so SearchTaxPayerDBContext is not replaced until this update completes;
                // if it throws, the master context is not created.
                await GSTR7DBChanges.UpdateGSTR7(Shared.GetCnStrFor(this.FormInfo.SelYear), Shared.GetDBName(this.FormInfo.SelYear));


                SearchTaxPayerDBContext = new MasterContext(Shared.GetCnStrFor("MASTER"));

                // The short delay only yields control back to the caller before the exit is
                // logged.
                await Task.Delay(10);

                Logger.Debug("Exited LoadGSTR7Data");
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }
        /// <summary>
        /// Sets the status context synchronously, then yields once with a short delay.
        /// </summary>
        public async void LoadReturnStatusData()
        {
            try
            {
                Logger.Debug("Entered LoadReturnStatusData");

                DatabaseReturnStatusContext = new ReturnStatusContext(Shared.GetCnStrFor(this.FormInfo.SelYear));

                await Task.Delay(10);

                Logger.Debug("Exited LoadReturnStatusData");
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        /// <summary>
        /// Only logs entry and exit; the downloaded response is not read.
        /// </summary>
        public void DownloadDataCompleted(object sender, TxnRespWithObj<Gstr1> txnResp)
        {
            try
            {
                Logger.Debug("Entered DownloadDataCompleted");

                Logger.Debug("Exited DownloadDataCompleted");
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        /// <summary>
        /// Builds a toolbox item whose only set property is the text "GSTR-7 Return", and passes it
        /// with tpfInfo to ToolboxViewModel.ToolBoxClick through the same path a toolbox click
        /// uses.
        /// </summary>
        public void OpenGSTR7Return(object sender, TPFormInfo tpfInfo)
        {
            try
            {
                Logger.Debug("Entered OpenGSTR7Return");

                Syncfusion.Windows.Tools.Controls.GroupViewItem groupItem = new Syncfusion.Windows.Tools.Controls.GroupViewItem();
                groupItem.Text = "GSTR-7 Return";
                ToolboxViewModel.ToolBoxClick(groupItem, tpfInfo);

                Logger.Debug("Exited OpenGSTR7Return");
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        /// <summary>
        /// Uses FormInfo.SelYear as it stands when the event fires, so the selection must already
        /// be written to FormInfo. UpdateGSTR7 is not awaited here: the handler returns before it
        /// completes, and an exception it raises later does not reach this catch.
        /// </summary>
        public void FYChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                Logger.Debug("Entered FYChanged");

                DatabaseContext = new GSTR7Context(Shared.GetCnStrFor(this.FormInfo.SelYear));
                DatabaseReturnStatusContext = new ReturnStatusContext(Shared.GetCnStrFor(this.FormInfo.SelYear));
                GSTR7DBChanges.UpdateGSTR7(Shared.GetCnStrFor(this.FormInfo.SelYear), Shared.GetDBName(this.FormInfo.SelYear));
                Logger.Debug("Exited FYChanged");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Reads the portal user name and password stored for the taxpayer, and shows a message and
        /// stops if either is empty. It then opens a full-screen browser, fills both fields and
        /// waits for the user to finish logging in. After that it sets the month selector and
        /// clicks the Search and Prepare Offline buttons.
        /// </summary>
        public async void UploadGstr7OnPortal(object sender, EventArgs e)
        {
            try
            {
                String UserID = "", Password = "";
                using (MainContext db = new MainContext())
                {
                    var UserDetails = db.dbTaxPayerInfo.Where(x => x.TPClientId == this.FormInfo.TaxPayerID).Select(x => new { x.GSTPortalUserName, x.GSTPortalPassword }).FirstOrDefault();
                    if (UserDetails != null)
                    {
                        UserID = UserDetails.GSTPortalUserName;
                        Password = UserDetails.GSTPortalPassword;
                    }
                }
                if (String.IsNullOrEmpty(UserID))
                {
                    MessageBox.Show("GST Portal User ID Not given in TaxPayer Index. First give it then try.");
                    return;
                }
                if (String.IsNullOrEmpty(Password))
                {
                    MessageBox.Show("GST Portal Password Not given in TaxPayer Index. First give it then try.");
                    return;
                }

                // The window covers the primary screen's working area, and Silent suppresses the
                // browser's own dialog boxes.
                wb = new InternetExplorer();
                wb.Left = 0;
                wb.Top = 0;
                wb.Width = Screen.PrimaryScreen.WorkingArea.Width;
                wb.Height = Screen.PrimaryScreen.WorkingArea.Height;
                wb.Silent = true;
                wb.Navigate("https://services.gst.gov.in/services/login");
                // This loop spins on the calling thread without pumping messages until the login
                // page reports it has loaded.
                while (wb.ReadyState != tagREADYSTATE.READYSTATE_COMPLETE) { }
                wb.Visible = true;
                try { wb.Document.GetElementById("username").Focus(); } catch { }
                await Task.Delay(20);
                // The field is filled by script, then its last character is deleted with a
                // backspace and retyped through SendKeys, so the value ends with a real keystroke.
                // For a user name "abc1", "abc1" is set, the "1" is removed, and "{1}" types it
                // again. The braces make SendKeys send the character literally.
                try { wb.Document.GetElementById("username").InnerText = UserID; } catch { }
                await Task.Delay(100);
                try { SendKeys.SendWait("{BS}"); } catch { }
                await Task.Delay(100);
                try { SendKeys.SendWait("{" + UserID.Substring(UserID.Length - 1, 1) + "}"); } catch { }
                await Task.Delay(100);

                // The password field is filled with the same set, backspace and retype sequence as
                // the user name.
                try { wb.Document.GetElementById("user_pass").Focus(); } catch { }
                try { wb.Document.GetElementById("user_pass").InnerText = Password; } catch { }
                try { SendKeys.SendWait("{BS}"); } catch { }
                await Task.Delay(100);
                try { SendKeys.SendWait("{" + Password.Substring(Password.Length - 1, 1) + "}"); } catch { }
                await Task.Delay(100);

                // The captcha field is focused, and the loop then waits with DoEvents until the
                // browser reaches the services dashboard. Entering the captcha and signing in is
                // left to the user. An exception inside the loop ends the wait.
                try { wb.Document.GetElementById("captcha").Focus(); } catch { }
                try { while (!wb.LocationURL.ToString().Equals("https://services.gst.gov.in/services/auth/dashboard")) { System.Windows.Forms.Application.DoEvents(); } } catch { }
                // On the dashboard, the second button on the page is focused and Enter is sent.
                // The next loop waits the same way until the returns dashboard address is reached.
                try { wb.Document.GetElementsByTagName("button")[1].Focus(); } catch { }
                await Task.Delay(500);
                try { SendKeys.SendWait("{Enter}"); } catch { }
                await Task.Delay(1000);
                try { while (!wb.LocationURL.ToString().Equals("https://return.gst.gov.in/returns/auth/dashboard")) { System.Windows.Forms.Application.DoEvents(); } } catch { }
                await Task.Delay(1000);
                // The newly created document is replaced at once by the browser's current
                // document, which all later lookups use.
                mshtml.HTMLDocument pageDoc = new mshtml.HTMLDocument();
                pageDoc = (mshtml.HTMLDocument)wb.Document;
                mshtml.IHTMLElementCollection NoOfOptions = null;
                try
                {
                    NoOfOptions = pageDoc.getElementsByTagName("select");
                    await Task.Delay(300);
                    // Only the select element named "mon" is changed, and only for month codes
                    // "07", "08" and "09". Any other month leaves its value alone, and continue
                    // moves on to the next element.
                    foreach (mshtml.IHTMLElement item in NoOfOptions)
                    {
                        if (item.getAttribute("name") == "mon")
                        {
                            switch (FilingPeriod.Substring(0, 2))
                            {
                                case "07":
                                    item.setAttribute("value", "object:81");
                                    continue;
                                case "08":
                                    item.setAttribute("value", "object:82");
                                    continue;
                                case "09":
                                    item.setAttribute("value", "object:80");
                                    continue;
                                default:
                                    continue;
                            }
                        }
                    }
                }
                catch { }
                await Task.Delay(300);

                try
                {
                    NoOfOptions = pageDoc.getElementsByTagName("button");
                    foreach (mshtml.IHTMLElement item in NoOfOptions)
                    {
                        // Clicks every button whose text is exactly "Search", so case and
                        // surrounding spaces must match.
                        if (item.innerText == "Search") item.click();
                    }
                }
                catch { }
                await Task.Delay(300);

                try
                {
                    NoOfOptions = pageDoc.getElementsByTagName("button");
                    foreach (mshtml.IHTMLElement item in NoOfOptions)
                    {
                        // The comparison is upper-cased, so any casing of "Prepare Offline"
                        // matches, and null text counts as empty. Unlike the steps before it, a
                        // failure here is shown to the user in a message box.
                        if ((item.innerText ?? "").ToUpper() == "PREPARE OFFLINE") item.click();
                    }
                }
                catch (Exception ex) { MessageBox.Show(ex.Message); }
                await Task.Delay(500);

                // The locals holding the credentials and page objects are cleared before the
                // method returns.
                UserID = null;
                Password = null;
                pageDoc = null;
                NoOfOptions = null;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Maps SelMonth to its month name, then reads the acknowledgement number, status and
        /// filing date from the same GSTR-7 row in three queries. With no matching row all three
        /// are null: ReturnAckNo and ReturnStatus become null, and ReturnDate keeps its previous
        /// value.
        /// </summary>
        public async void LoadReturnAckNo(object sender, EventArgs e)        {
            try
            {
                using (MainContext db1 = new MainContext())
                {
                    String RetPeriod = EvviTo.Controls.SharedLists.MonthList.Where(x => x.Code == this.FormInfo.SelMonth).Select(x => x.Name).FirstOrDefault();

                    String SummaryRetNo = await db1.dbRetFileStatus.Where(x => x.TPClientId == this.FormInfo.TaxPayerID && x.RetPeriod == RetPeriod && x.FY == this.FormInfo.SelYear && x.FormNo == "GSTR-7").Select(x => x.AckNo).FirstOrDefaultAsync();
                    this.ReturnAckNo = SummaryRetNo;

                    String status = await db1.dbRetFileStatus.Where(x => x.TPClientId == this.FormInfo.TaxPayerID && x.RetPeriod == RetPeriod && x.FY == this.FormInfo.SelYear && x.FormNo == "GSTR-7").Select(x => x.Status).FirstOrDefaultAsync();

                    var retDate = await db1.dbRetFileStatus.Where(x => x.TPClientId == this.FormInfo.TaxPayerID && x.RetPeriod == RetPeriod && x.FY == this.FormInfo.SelYear && x.FormNo == "GSTR-7").Select(x => x.RetDate).FirstOrDefaultAsync();

                    // "Success" shows as "Return Filed (Read Only)" and "Submitted" shows as
                    // "Submitted (Read Only)". Any other value, such as "Data Uploaded", is shown
                    // as stored.
                    if (status != null && status == "Success") this.ReturnStatus = "Return Filed (Read Only)";
                    else if (status != null && status == "Submitted") this.ReturnStatus = "Submitted (Read Only)";
                    else this.ReturnStatus = status;

                    // The dd-MMM-yyyy format gives a two-digit day, the culture's abbreviated
                    // month name and a four-digit year, separated by hyphens.
                    if (retDate != null)
                        this.ReturnDate = retDate != null ? retDate.Value.ToString("dd-MMM-yyyy") : null;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Saves a filed return only when the response carries a non-empty reference or
        /// acknowledgement number. A null response returns before anything is logged.
        /// </summary>
        public async void FileGstr7DataCompleted(object sender, TxnRespWithRefAck e)
        {
            try
            {
                if (e == null) return;

                Logger.Debug("Entered FileGstr7DataCompleted");

                // An empty or null RefOrAckNo skips saving.
                if (!string.IsNullOrEmpty(e.RefOrAckNo))
                {
                    using (MainContext db = new MainContext())
                    {
                        String strPeriod = SharedLists.MonthList.Where(t => t.Code == this.FormInfo.SelMonth).Select(t => t.Name).FirstOrDefault();
                        // The row is keyed by financial year, taxpayer, form number and month
                        // name. Either the one found is updated or a new one is created, so
                        // repeated filings overwrite the same period's row.
                        RetFileStatus newObj = db.dbRetFileStatus.Where(x => x.FY == this.FormInfo.SelYear && x.TPClientId == this.FormInfo.TaxPayerID && x.FormNo == "GSTR-7" && x.RetPeriod == strPeriod).FirstOrDefault();
                        var isNew = false;
                        if (newObj == null) { newObj = new RetFileStatus(); isNew = true; }
                        newObj.TPClientId = this.FormInfo.TaxPayerID;
                        newObj.Status = "Success";
                        newObj.AckNo = e.RefOrAckNo;
                        newObj.FilingMode = "Online";
                        newObj.FY = this.FormInfo.SelYear;
                        newObj.FormNo = "GSTR-7";
                        // Records the local time of this callback as the filing date.
                        newObj.RetDate = DateTime.Now;
                        // Computed with the same lookup as strPeriod, so the key field keeps the
                        // value the row was found by.
                        newObj.RetPeriod = SharedLists.MonthList.Where(x => x.Code == this.FormInfo.SelMonth).Select(x => x.Name).FirstOrDefault();

                        // New rows are added; existing rows are marked Modified, so every column
                        // is written on save.
                        if (isNew) db.dbRetFileStatus.Add(newObj); else db.Entry(newObj).State = EntityState.Modified;
                        await db.SaveChangesAsync();
                    }
                }
                Logger.Debug("Exited FileGstr7DataCompleted");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// On a successful upload, the period's row is set to "Data Uploaded" with an empty
        /// acknowledgement number and no filing date. This happens even if the row was already
        /// "Success" or "Submitted".
        /// </summary>
        public async void UploadDataCompleted(object sender, TxnRespWithTransAndRefID e)
        {
            try
            {
                if (e == null) return;

                Logger.Debug("Entered UploadDataCompleted");

                if (e.IsSuccess)
                {
                    using (MainContext db = new MainContext())
                    {
                        String strPeriod = SharedLists.MonthList.Where(t => t.Code == this.FormInfo.SelMonth).Select(t => t.Name).FirstOrDefault();
                        RetFileStatus newObj = db.dbRetFileStatus.Where(x => x.FY == this.FormInfo.SelYear && x.TPClientId == this.FormInfo.TaxPayerID && x.FormNo == "GSTR-7" && x.RetPeriod == strPeriod).FirstOrDefault();
                        var isNew = false;
                        if (newObj == null) { newObj = new RetFileStatus(); isNew = true; }
                        newObj.TPClientId = this.FormInfo.TaxPayerID;
                        newObj.Status = "Data Uploaded";
                        newObj.AckNo = "";
                        newObj.FilingMode = "Online";
                        newObj.FormNo = "GSTR-7";
                        newObj.FY = this.FormInfo.SelYear;
                        newObj.RetDate = null;
                        newObj.RetPeriod = SharedLists.MonthList.Where(x => x.Code == this.FormInfo.SelMonth).Select(x => x.Name).FirstOrDefault();

                        if (isNew) db.dbRetFileStatus.Add(newObj); else db.Entry(newObj).State = EntityState.Modified;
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
        /// On success the row becomes "Submitted", which LoadReturnAckNo shows as read only. The
        /// acknowledgement number and filing date are cleared.
        /// </summary>
        public async void SubmitGSTR7Completed(object sender, TxnRespWithTransAndRefID e)
        {
            try
            {
                if (e == null) return;
                Logger.Debug("Entered SubmitGSTR7Completed");

                if (e.IsSuccess)
                {
                    using (MainContext db = new MainContext())
                    {
                        String strPeriod = SharedLists.MonthList.Where(t => t.Code == this.FormInfo.SelMonth).Select(t => t.Name).FirstOrDefault();
                        RetFileStatus newObj = db.dbRetFileStatus.Where(x => x.FY == this.FormInfo.SelYear && x.TPClientId == this.FormInfo.TaxPayerID && x.FormNo == "GSTR-7" && x.RetPeriod == strPeriod).FirstOrDefault();
                        var isNew = false;
                        if (newObj == null) { newObj = new RetFileStatus(); isNew = true; }
                        newObj.TPClientId = this.FormInfo.TaxPayerID;
                        newObj.Status = "Submitted";
                        newObj.AckNo = "";
                        newObj.FilingMode = "Online";
                        newObj.FormNo = "GSTR-7";
                        newObj.FY = this.FormInfo.SelYear;
                        newObj.RetDate = null;
                        newObj.RetPeriod = SharedLists.MonthList.Where(x => x.Code == this.FormInfo.SelMonth).Select(x => x.Name).FirstOrDefault();

                        if (isNew) db.dbRetFileStatus.Add(newObj); else db.Entry(newObj).State = EntityState.Modified;
                        await db.SaveChangesAsync();
                    }
                }
                Logger.Debug("Exited SubmitGSTR7Completed");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Only logs; a month change here does not reload the contexts or the status row.
        /// </summary>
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

        /// <summary>
        /// Only logs; the new ViewMode value is not acted on.
        /// </summary>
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

        /// <summary>
        /// The event args are stored on ToolboxViewModel.DataSource before ToolBoxClick is called.
        /// This order lets the toolbox action triggered by this item text read them.
        /// </summary>
        public void SendWhatsApp(object sender, CiEntitySendWhatsAppMsgEventArgs e)
        {
            try
            {
                Logger.Debug("Entered SendWhatsApp");
                Syncfusion.Windows.Tools.Controls.GroupViewItem groupItem = new Syncfusion.Windows.Tools.Controls.GroupViewItem();
                groupItem.Text = "Send WAPro Msg With DataSource";
                ToolboxViewModel.DataSource = e;
                ToolboxViewModel.ToolBoxClick(groupItem, this.FormInfo);
                Logger.Debug("Exited SendWhatsApp");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
    }
}
