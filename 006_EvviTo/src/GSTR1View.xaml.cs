/*
 * Holds the state and handlers of one taxpayer's GSTR-1 return tab for a chosen month and year.
 * The constructor works out the filing period, license flags and tab header, then reads the
 * constitution, sign type and authorised signatories from MainContext. It then starts the
 * return-status, data-context and acknowledgement loaders without awaiting them. Selection
 * handlers rebuild the year-specific database contexts and fetch the saved GSTR3B row again, keyed
 * by client id, filing period and view mode. Completion handlers insert or update one
 * RetFileStatus row per year, taxpayer, form and month name, and LoadReturnAckNo reads that row
 * back for display. UploadGstr1OnPortal opens an Internet Explorer window and fills in the portal
 * login.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using EvviTo.API;
using EvviTo.Controls;
using EvviTo.Core;
using Syncfusion.Windows.Tools.Controls;
using static EvviTo.Core.SharedModel;
using SHDocVw;

namespace EvviTo
{
    /// <summary>
    /// Every notifying property below skips RaisePropertyChanged when the new value equals the old
    /// one. Strings are compared ordinally and objects with Equals, so assigning the same value
    /// again does not refresh bindings.
    /// </summary>
    internal class GSTR1ViewModel : Workspace
    {
        /// <summary>
        /// A single logger is shared by all instances. Each method logs Entered and Exited at debug
        /// level and sends any caught exception to Error instead of rethrowing it.
        /// </summary>
        private static NLogLogger Logger = new NLogLogger(typeof(GSTR1ViewModel));
        /// <summary>
        /// The constructor sets this to "DSC" or "EVC" from the constitution, and a non-empty sign
        /// type on the default signatory then replaces that choice.
        /// </summary>
        private string _signType;
        public string signType
        {
            get { return _signType; }
            set
            {
                if (string.Equals(_signType, value, StringComparison.Ordinal))
                    return;
                _signType = value;
                RaisePropertyChanged("signType");
            }
        }

        /// <summary>
        /// Rebuilt in the constructor with one item per taxpayer row flagged AuthSignatoryFlag; it
        /// is empty when no row is flagged.
        /// </summary>
        private ObservableCollection<ListAuthPersonItem> _AuthSignatory;
        public ObservableCollection<ListAuthPersonItem> AuthSignatory
        {
            get { return _AuthSignatory; }
            set
            {
                if (Equals(_AuthSignatory, value))
                    return;
                _AuthSignatory = value;
                RaisePropertyChanged("AuthSignatory");
            }
        }

        /// <summary>
        /// This and the PAN and name properties below are filled from the signatory row marked
        /// SetAsDefault, and stay null when no such row exists.
        /// </summary>
        private string _AuthPersonAadhaar;
        public string AuthPersonAadhaar
        {
            get { return _AuthPersonAadhaar; }
            set
            {
                if (string.Equals(_AuthPersonAadhaar, value, StringComparison.Ordinal))
                    return;
                _AuthPersonAadhaar = value;
                RaisePropertyChanged("AuthPersonAadhaar");
            }
        }

        /// <summary>
        /// The constructor stores the branch with a leading space, so a branch "North" is shown as
        /// " North" and a missing branch as a single space.
        /// </summary>
        private string _BranchName;
        public string BranchName
        {
            get { return _BranchName; }
            set
            {
                if (string.Equals(_BranchName, value, StringComparison.Ordinal))
                    return;
                _BranchName = value;
                RaisePropertyChanged("BranchName");
            }
        }

        private string _AuthPersonPAN;
        public string AuthPersonPAN
        {
            get { return _AuthPersonPAN; }
            set
            {
                if (string.Equals(_AuthPersonPAN, value, StringComparison.Ordinal))
                    return;
                _AuthPersonPAN = value;
                RaisePropertyChanged("AuthPersonPAN");
            }
        }

        private string _AuthPersonName;
        public string AuthPersonName
        {
            get { return _AuthPersonName; }
            set
            {
                if (string.Equals(_AuthPersonName, value, StringComparison.Ordinal))
                    return;
                _AuthPersonName = value;
                RaisePropertyChanged("AuthPersonName");
            }
        }

        private string _SummaryAsOnDate;

        private string _RegistrationDate;

        /// <summary>
        /// Set by LoadReturnAckNo from the stored acknowledgement number; it is "" until that load
        /// finishes.
        /// </summary>
        private string _ReturnAckNo;

        /// <summary>
        /// Holds the display text that LoadReturnAckNo maps from the stored filing status.
        /// </summary>
        private string _ReturnStatus;

        /// <summary>
        /// Read once in the constructor and used to choose the default sign type.
        /// </summary>
        private string _Constitution;

        /// <summary>
        /// Holds the filing date formatted as dd-MMM-yyyy, for example "05-Aug-2021"; it stays ""
        /// when no date is stored.
        /// </summary>
        private string _ReturnDate;
        public string SummaryAsOnDate
        {
            get
            {
                return _SummaryAsOnDate;
            }
            set
            {
                if (string.Equals(_SummaryAsOnDate, value, StringComparison.Ordinal))
                    return;
                _SummaryAsOnDate = value;
                RaisePropertyChanged("SummaryAsOnDate");
            }
        }
        public string RegistrationDate
        {
            get
            {
                return _RegistrationDate;
            }
            set
            {
                if (string.Equals(_RegistrationDate, value, StringComparison.Ordinal))
                    return;
                _RegistrationDate = value;
                RaisePropertyChanged("RegistrationDate");
            }
        }
        public string ReturnAckNo
        {
            get
            {
                return _ReturnAckNo;
            }
            set
            {
                if (string.Equals(_ReturnAckNo, value, StringComparison.Ordinal))
                    return;
                _ReturnAckNo = value;
                RaisePropertyChanged("ReturnAckNo");
            }
        }
        public string ReturnStatus
        {
            get
            {
                return _ReturnStatus;
            }
            set
            {
                if (string.Equals(_ReturnStatus, value, StringComparison.Ordinal))
                    return;
                _ReturnStatus = value;
                RaisePropertyChanged("ReturnStatus");
            }
        }
        public string Constitution
        {
            get
            {
                return _Constitution;
            }
            set
            {
                if (string.Equals(_Constitution, value, StringComparison.Ordinal))
                    return;
                _Constitution = value;
                RaisePropertyChanged("Constitution");
            }
        }
        public string ReturnDate
        {
            get
            {
                return _ReturnDate;
            }
            set
            {
                if (string.Equals(_ReturnDate, value, StringComparison.Ordinal))
                    return;
                _ReturnDate = value;
                RaisePropertyChanged("ReturnDate");
            }
        }
        private string _ViewMode;


        /// <summary>
        /// Starts as "Saved Data" and forms part of the key of every GSTR3B lookup here, so
        /// changing it changes which row dsGSTR3B holds.
        /// </summary>
        public string ViewMode
        {
            get
            {
                return _ViewMode;
            }
            set
            {
                if (string.Equals(_ViewMode, value, StringComparison.Ordinal))
                    return;
                _ViewMode = value;
                RaisePropertyChanged("ViewMode");
            }
        }

        private GSTR3B _dsGSTR3B;
        /// <summary>
        /// Holds the saved GSTR3B row matching the taxpayer, FilingPeriod and ViewMode, or null
        /// when none matches.
        /// </summary>
        public GSTR3B dsGSTR3B
        {
            get
            {
                return _dsGSTR3B;
            }
            set
            {
                if (Equals(_dsGSTR3B, value))
                    return;
                _dsGSTR3B = value;
                RaisePropertyChanged("dsGSTR3B");
            }
        }
        private ReturnStatusContext _DatabaseReturnStatusContext;

        /// <summary>
        /// Bound to the selected year's database; the constructor loaders and FYChanged replace it.
        /// </summary>
        public ReturnStatusContext DatabaseReturnStatusContext
        {
            get
            {
                return _DatabaseReturnStatusContext;
            }
            set
            {
                if (Equals(_DatabaseReturnStatusContext, value))
                    return;
                _DatabaseReturnStatusContext = value;
                RaisePropertyChanged("DatabaseReturnStatusContext");
            }
        }
        private GSTR1Context _DatabaseContext;

        /// <summary>
        /// The GSTR1 context for the selected year's database; FYChanged replaces it after a year
        /// switch.
        /// </summary>
        public GSTR1Context DatabaseContext
        {
            get
            {
                return _DatabaseContext;
            }
            set
            {
                if (Equals(_DatabaseContext, value))
                    return;
                _DatabaseContext = value;
                RaisePropertyChanged("DatabaseContext");
            }
        }
        private MasterContext _SearchTaxPayerDBContext;
        /// <summary>
        /// Built from the "MASTER" connection string, so unlike the other contexts it does not
        /// depend on SelYear and FYChanged leaves it as it is.
        /// </summary>
        public MasterContext SearchTaxPayerDBContext
        {
            get
            {
                return _SearchTaxPayerDBContext;
            }
            set
            {
                if (Equals(_SearchTaxPayerDBContext, value))
                    return;
                _SearchTaxPayerDBContext = value;
                RaisePropertyChanged("SearchTaxPayerDBContext");
            }
        }
        /// <summary>
        /// A plain field with no change notification; each loader and selection handler replaces it
        /// before querying dbGstr3B.
        /// </summary>
        public GSTR3BContext dbGStr3bContext;
        
        public GSTR1ViewModel(TPFormInfo tpfInfo)
        {
            try
            {
                Logger.Debug("Entered Constructor");
                this.FormInfo = tpfInfo;

                // An empty month defaults to last month as a two-digit code. For example, on any
                // day in March this gives "02", and in January it gives "12" while SelYear stays
                // as passed.
                if (string.IsNullOrEmpty(this.FormInfo.SelMonth))
                {
                    FormInfo.SelMonth = DateTime.Today.AddMonths(-1).ToString("MM");
                }

                // FilingPeriod is the key for every GSTR3B lookup, and its first two characters
                // choose the month on the portal page, so it must be set before the loaders start.
                FilingPeriod = Shared.GetReturnFilingPeriod(this.FormInfo.SelMonth, this.FormInfo.SelYear);

                // Every license type except an expired demo enables LicenseVersion.
                if (App.LicenseVersion != App.LicenseTypes.DemoExpired)
                {
                    this.LicenseVersion = true;
                }
                else
                {
                    this.LicenseVersion = false;
                }

                this.IsCorporateVersion = App.IsCorporateVersion;

                this.NumberOfTransactionsSupported = App.NumberOfTransactionsSupported;

                // Names longer than 20 characters are cut. A 26-character name keeps its first 20
                // characters followed by "..", while shorter names are used whole. A null name
                // throws here, and the catch below then skips every later step.
                var TabTitle = FormInfo.TaxPayerName;

                if (TabTitle.Length > 20)
                    Header = "GSTR1 - " + TabTitle.Substring(0, 20) + "..";
                else
                    Header = "GSTR1 - " + TabTitle;

                // Must be set before the loaders run, because their GSTR3B queries filter on
                // ViewMode.
                ViewMode = "Saved Data";
                using (var db = new MainContext())
                {
                    // Yields null when the taxpayer has no row or no constitution stored.
                    this.Constitution = db.dbTaxPayerInfo.Where(x => x.TPClientId == this.FormInfo.TaxPayerID).Select(x => x.Constitution).FirstOrDefault();

                    // default is EVC and for some types of constitution DSC is a necessity.
                    if (string.IsNullOrEmpty(this.Constitution))
                        signType = "DSC";
                    else 
                    {
                        // A null or empty constitution has already chosen DSC. Otherwise the
                        // company, LLP and public-sector types listed here choose DSC, and any
                        // other text falls to EVC.
                        switch (this.Constitution)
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
                    }

                    // prepare a list of auth signatories
                    this.AuthSignatory = new ObservableCollection<ListAuthPersonItem>();
                    // Only the taxpayer id and the signatory flag filter the rows. Distinct
                    // compares whole rows, so two people with the same name remain as two items.
                    var AuthSignatoryList = db.dbAuthorizedPersons.Where(x => x.TPClientId == this.FormInfo.TaxPayerID && x.AuthSignatoryFlag == true).Distinct().ToList();
                    foreach(var auth in AuthSignatoryList)
                    {
                        var tempAuthSig = new ListAuthPersonItem();
                        // Concatenating a null middle name adds nothing, so first and last name
                        // end up separated by two spaces.
                        tempAuthSig.Name = auth.FirstName + " " + auth.MiddleName+ " " + auth.LastName;
                        tempAuthSig.PAN = auth.PAN;
                        tempAuthSig.Designation = auth.Designation;
                        tempAuthSig.CityDistrict = auth.District;
                        this.AuthSignatory.Add(tempAuthSig);
                    }

                    // The default signatory is read by four separate queries, each taking the
                    // first row that has SetAsDefault set.
                    this.AuthPersonName = db.dbAuthorizedPersons.Where(x => x.TPClientId == this.FormInfo.TaxPayerID && x.SetAsDefault == true).Select(x => x.FirstName + " " + x.MiddleName+ " " + x.LastName).FirstOrDefault();
                    this.AuthPersonPAN = db.dbAuthorizedPersons.Where(x => x.TPClientId == this.FormInfo.TaxPayerID && x.SetAsDefault == true).Select(x => x.PAN).FirstOrDefault();
                    this.AuthPersonAadhaar = db.dbAuthorizedPersons.Where(x => x.TPClientId == this.FormInfo.TaxPayerID && x.SetAsDefault == true).Select(x => x.AadhaarNo).FirstOrDefault();
                    // The leading space is prepended even when the query returns null, giving " ".
                    this.BranchName = " " + db.dbTaxPayerInfo.Where(x => x.TPClientId == this.FormInfo.TaxPayerID).Select(x => x.BranchName).FirstOrDefault();
                    var default_signType = db.dbAuthorizedPersons.Where(x => x.TPClientId == this.FormInfo.TaxPayerID && x.SetAsDefault == true).Select(x => x.SignType).FirstOrDefault();
                    // A non-empty sign type on the default signatory overrides the choice made
                    // from the constitution.
                    if(!string.IsNullOrEmpty(default_signType))
                    {
                        signType = default_signType;
                    }
                }

                // The bound fields show empty text rather than null until LoadReturnAckNo
                // finishes; ReturnDate keeps "" if no date is stored.
                this.ReturnAckNo = "";
                this.ReturnDate = "";

                // Each of these async void loaders runs until its first await and then returns.
                // The constructor therefore carries on before their queries finish, and their
                // failures are logged inside each loader, not by the catch here.
                this.LoadReturnStatusData();
                this.LoadGSTR1Data();
                this.LoadReturnAckNo(null, null);

                // Created last, so an exception in any earlier step leaves tpSession null.
                tpSession = new TPSession(this.FormInfo.TaxPayerID);
                Logger.Debug("Exited Constructor");
            }
            catch (Exception ex)
            {
                // A failure here leaves the view model partly initialised, and the constructor
                // does not rethrow.
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// This method loads MasterContext, GSTR1Context, GSTR3BContext and ReturnStatusContext
        /// and the saved GSTR3B of the selected filing period.
        /// </summary>
        public async void LoadGSTR1Data()
        {
            try
            {
                Logger.Debug("Entered LoadGSTR1Data");
                // The master context is built from a fixed connection name, independent of the
                // year.
                this.SearchTaxPayerDBContext = new MasterContext(Shared.GetCnStrFor("MASTER"));
                this.DatabaseContext = new GSTR1Context(Shared.GetCnStrFor(FormInfo.SelYear));
                // The GSTR1 database update runs against the year database, identified by both its
                // connection string and its database name.
                GSTR1DBChanges.UpdateGstr1DBChanges(Shared.GetCnStrFor(FormInfo.SelYear), Shared.GetDBName(FormInfo.SelYear));
                this.dbGStr3bContext = new GSTR3BContext(Shared.GetCnStrFor(FormInfo.SelYear));
                // Awaited, so dsGSTR3B is set only after the query completes. LoadReturnStatusData
                // runs the same lookup at the same time, and the one that finishes last sets the
                // value.
                this.dsGSTR3B = await this.dbGStr3bContext.dbGstr3B.FirstOrDefaultAsync(s => s.ClientId == this.FormInfo.TaxPayerID && s.FilingPeriod == this.FilingPeriod && s.ViewMode == this.ViewMode);
                // Runs after the GSTR3B fetch and is given the same year's connection string and
                // database name.
                GSTR3BDBChanges.UpdateGSTR3B(Shared.GetCnStrFor(FormInfo.SelYear), Shared.GetDBName(FormInfo.SelYear));

                // Replaces the context that LoadReturnStatusData may already have assigned.
                this.DatabaseReturnStatusContext = new ReturnStatusContext(Shared.GetCnStrFor(FormInfo.SelYear));


                Logger.Debug("Exited LoadGSTR1Data");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        public void SendWhatsApp(object sender, CiEntitySendWhatsAppMsgEventArgs e)
        {
            try
            {
                Logger.Debug("Entered SendWhatsApp");

                // The item text names the toolbox entry to run, as in the other toolbox handlers
                // here.
                GroupViewItem item = new GroupViewItem() { Text = "Send WAPro Msg With DataSource" };
                // The event args are placed in the shared static DataSource before ToolBoxClick
                // runs.
                ToolboxViewModel.DataSource = e;
                ToolboxViewModel.ToolBoxClick(item, this.FormInfo);

                Logger.Debug("Exited SendWhatsApp");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public async void LoadReturnStatusData()
        {
            try
            {
                Logger.Debug("Entered LoadReturnStatusData");
                // Rebuilds the return-status and GSTR3B contexts for SelYear, then fetches the
                // saved GSTR3B row with the same key as LoadGSTR1Data.
                this.DatabaseReturnStatusContext = new ReturnStatusContext(Shared.GetCnStrFor(FormInfo.SelYear));
                this.dbGStr3bContext = new GSTR3BContext(Shared.GetCnStrFor(FormInfo.SelYear));
                // Overlaps with LoadGSTR1Data, because the constructor starts both without
                // waiting; either may finish last.
                dsGSTR3B = await this.dbGStr3bContext.dbGstr3B.FirstOrDefaultAsync(s => s.ClientId == this.FormInfo.TaxPayerID && s.FilingPeriod == this.FilingPeriod && s.ViewMode == this.ViewMode);
                GSTR3BDBChanges.UpdateGSTR3B(Shared.GetCnStrFor(FormInfo.SelYear), Shared.GetDBName(FormInfo.SelYear));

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

        public void OpenGSTR1Return(object sender, TPFormInfo tpfInfo)
        {
            try
            {
                Logger.Debug("Entered OpenGSTR1Return");

                // Uses the tpfInfo passed with the event rather than this.FormInfo, so the opened
                // tab follows the sender's taxpayer and period.
                GroupViewItem item = new GroupViewItem() { Text = "GSTR-1 Return" };
                ToolboxViewModel.ToolBoxClick(item, tpfInfo);

                Logger.Debug("Exited OpenGSTR1Return");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        public void OpenGSTR1A(object sender, TPFormInfo tpfInfo)
        {
            try
            {
                Logger.Debug("Entered OpenGSTR1A");

                // Like OpenGSTR1Return, this passes the event's tpfInfo unchanged to the toolbox.
                GroupViewItem item = new GroupViewItem() { Text = "GSTR-1A" };
                ToolboxViewModel.ToolBoxClick(item, tpfInfo);

                Logger.Debug("Exited OpenGSTR1A");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public void FYChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                Logger.Debug("Entered FYChanged");
                // Reads the year from FormInfo.SelYear, so the binding must have stored the new
                // year before this handler runs.
                this.DatabaseContext = new GSTR1Context(Shared.GetCnStrFor(FormInfo.SelYear));
                GSTR1DBChanges.UpdateGstr1DBChanges(Shared.GetCnStrFor(FormInfo.SelYear), Shared.GetDBName(FormInfo.SelYear));
                this.dbGStr3bContext = new GSTR3BContext(Shared.GetCnStrFor(FormInfo.SelYear));
                // Unlike the constructor loaders, this lookup runs synchronously on the calling
                // thread.
                this.dsGSTR3B = this.dbGStr3bContext.dbGstr3B.FirstOrDefault(s => s.ClientId == this.FormInfo.TaxPayerID && s.FilingPeriod == this.FilingPeriod && s.ViewMode == this.ViewMode);
                GSTR3BDBChanges.UpdateGSTR3B(Shared.GetCnStrFor(FormInfo.SelYear), Shared.GetDBName(FormInfo.SelYear));

                // The return-status context is replaced last, after the GSTR3B database update has
                // run.
                this.DatabaseReturnStatusContext = new ReturnStatusContext(Shared.GetCnStrFor(FormInfo.SelYear));


                Logger.Debug("Exited FYChanged");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        public async void UploadGstr1OnPortal(object sender, EventArgs e)
        {
            try
            {
                string gstPortalUserName = "", gstPortalPassword = "";
                mshtml.IHTMLElementCollection coll;
                mshtml.HTMLDocument doc;

                using (var db = new MainContext())
                {
                    // Reads the stored portal credentials; with no matching taxpayer row both stay
                    // empty, and the user ID message below is shown.
                    var res = db.dbTaxPayerInfo.Where(x => x.TPClientId == this.FormInfo.TaxPayerID).Select(x => new
                    {
                        GSTPortalUserName = x.GSTPortalUserName,
                        GSTPortalPassword = x.GSTPortalPassword
                    }).FirstOrDefault();
                    if (res != null)
                    {
                        gstPortalUserName = res.GSTPortalUserName;
                        gstPortalPassword = res.GSTPortalPassword;
                    }
                }

                // The user ID is checked before the password, and either message returns before
                // any browser window opens.
                if (string.IsNullOrEmpty(gstPortalUserName))
                {
                    MessageBox.Show("GST Portal User ID Not given in TaxPayer Index. First give it then try.");
                    return;
                }
                if (string.IsNullOrEmpty(gstPortalPassword))
                {
                    MessageBox.Show("GST Portal Password Not given in TaxPayer Index. First give it then try.");
                    return;
                }

                // Each run creates a new Internet Explorer window through COM, sized to the
                // primary screen's working area and placed at its top-left corner.
                wb = new InternetExplorer();
                wb.Left = 0;
                wb.Top = 0;
                wb.Width = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
                wb.Height = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;

                // Silent suppresses the browser's dialog boxes.
                wb.Silent = true;
                // Type.Missing fills Navigate's optional by-reference arguments.
                object null_value = System.Type.Missing;

                wb.Navigate("https://services.gst.gov.in/services/login", ref null_value, ref null_value, ref null_value, ref null_value);


                // Spins on the calling thread until the page reports READYSTATE_COMPLETE, without
                // pumping messages.
                do
                {

                } while (wb.ReadyState != tagREADYSTATE.READYSTATE_COMPLETE);
                wb.Visible = true;
                try
                {
                    // Each DOM or keyboard step has its own empty catch, so a missing element
                    // skips only that step and the sequence continues.
                    wb.Document.GetElementById("username").Focus();
                }
                catch
                {

                }
                await Task.Delay(20);

                try
                {
                    // Setting InnerText fills the field but raises no key events on the page.
                    wb.Document.GetElementById("username").InnerText = gstPortalUserName;
                }
                catch
                {

                }
                await Task.Delay(100);
                try
                {
                    // Backspace then retyping the last character produces real key events. For
                    // "abc", InnerText sets "abc", Backspace leaves "ab" and "{c}" restores "abc".
                    // Keys go to the foreground window, so the browser must have focus.
                    System.Windows.Forms.SendKeys.SendWait("{BS}");

                }
                catch
                {

                }
                await Task.Delay(100);
                try
                {
                    // Substring(Length - 1, 1) takes the last character, which is valid because
                    // empty values returned earlier. The braces make SendKeys type it literally.
                    System.Windows.Forms.SendKeys.SendWait("{" + gstPortalUserName.Substring(gstPortalUserName.Length - 1, 1) + "}");
                }
                catch
                {

                }
                await Task.Delay(100);

                try
                {
                    wb.Document.GetElementById("user_pass").Focus();
                }
                catch
                {

                }
                try
                {
                    // The password field is filled with the same set, Backspace and retype
                    // sequence as the user ID.
                    wb.Document.GetElementById("user_pass").InnerText = gstPortalPassword;
                }
                catch
                {

                }

                try
                {
                    System.Windows.Forms.SendKeys.SendWait("{BS}");
                }
                catch
                {

                }
                await Task.Delay(100);
                try
                {
                    System.Windows.Forms.SendKeys.SendWait("{" + gstPortalPassword.Substring(gstPortalPassword.Length - 1, 1) + "}");
                }
                catch
                {

                }
                await Task.Delay(100);
                try
                {
                    // Focus is left on the captcha field for the user to type into.
                    wb.Document.GetElementById("captcha").Focus();
                }
                catch
                {

                }

                try
                {
                    // Pumps messages with DoEvents until the browser reaches the services
                    // dashboard, which happens only after the user finishes logging in. An
                    // exception while reading the URL ends the wait early.
                    while (!wb.LocationURL.ToString().Equals("https://services.gst.gov.in/services/auth/dashboard"))
                    {
                        System.Windows.Forms.Application.DoEvents();
                    }
                }
                catch
                {

                }

                try
                {
                    // Focus the Login Button
                    wb.Document.GetElementsByTagName("button")[1].Focus();

                }
                catch
                {

                }
                // The delays give the page time to settle between the focus, key press and
                // navigation steps.
                await Task.Delay(500);
                try
                {
                    System.Windows.Forms.SendKeys.SendWait("{Enter}");
                }
                catch
                {

                }
                await Task.Delay(1000);

                try
                {
                    // Waits in the same way until the returns dashboard address is reached before
                    // reading the page.
                    while (!wb.LocationURL.ToString().Equals("https://return.gst.gov.in/returns/auth/dashboard"))
                    {
                        System.Windows.Forms.Application.DoEvents();
                    }
                }
                catch
                {

                }
                await Task.Delay(1000);
                doc = new mshtml.HTMLDocument();
                // Casting to mshtml.HTMLDocument gives the getElementsByTagName and getAttribute
                // calls used below.
                doc = (mshtml.HTMLDocument)wb.Document;

                try
                {
                    coll = doc.getElementsByTagName("select");
                    await Task.Delay(300);
                    foreach (mshtml.IHTMLElement el in coll)
                    {
                        // Only the select named "mon" is changed, and only when FilingPeriod
                        // starts with "07", "08" or "09". For example, "08" picks the second case,
                        // and any other month leaves the select as the page set it.
                        if (el.getAttribute("name", 0) == "mon")
                        {
                            switch (FilingPeriod.Substring(0, 2))
                            {
                                case "07":
                                    el.setAttribute("value", "object:81", 1);
                                    break;
                                case "08":
                                    el.setAttribute("value", "object:82", 1);
                                    break;
                                case "09":
                                    el.setAttribute("value", "object:80", 1);
                                    break;
                            }
                        }

                    }
                }
                catch
                {

                }
                await Task.Delay(300);
                try
                {
                    coll = doc.getElementsByTagName("button");
                    foreach (mshtml.IHTMLElement el in coll)
                    {
                        // Clicks every button whose text is exactly "Search", with case and
                        // surrounding spaces both significant.
                        if (el.innerText == "Search")
                            el.click();

                    }
                }
                catch
                {

                }
                await Task.Delay(300);

                try
                {
                    coll = doc.getElementsByTagName("button");
                    foreach (mshtml.IHTMLElement el in coll)
                    {
                        // The comparison ignores case through ToUpper, and a null innerText counts
                        // as empty. Unlike the earlier steps, a failure here is shown to the user
                        // in a message box.
                        if ((el.innerText ?? "").ToUpper() == "PREPARE OFFLINE")
                            el.click();

                    }
                }
                catch (Exception ee)
                {

                    MessageBox.Show(ee.Message);
                }
                await Task.Delay(500);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        private SHDocVw.InternetExplorer _wb;
        /// <summary>
        /// Holds the browser from the latest upload run; each run replaces it with a new window.
        /// </summary>
        private SHDocVw.InternetExplorer wb
        {
            get { return _wb; }
            set
            {
                if (Equals(_wb, value))
                    return;
                _wb = value;
                RaisePropertyChanged("wb");
            }
        }

        /// <summary>
        /// Updates Ack Number and return filing date
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public async void LoadReturnAckNo(object sender, EventArgs e)
        {
            try
            {
                // Stays null when no row matches, and the date update below is then skipped.
                Nullable<DateTime> RetDate;

                using (var db1 = new MainContext())
                {
                    // Turns the month code in SelMonth into the month name that RetFileStatus
                    // stores as RetPeriod.
                    var RetPeriod = EvviTo.Controls.SharedLists.MonthList.Where(x => x.Code == this.FormInfo.SelMonth).Select(x => x.Name).FirstOrDefault();
                    // The number, status and date come from three queries with one shared filter:
                    // taxpayer, month name, year and form "GSTR-1".
                    var RetAckNo = await db1.dbRetFileStatus.Where(x => x.TPClientId == this.FormInfo.TaxPayerID && x.RetPeriod == RetPeriod && x.FY == FormInfo.SelYear && x.FormNo == "GSTR-1").Select(x => x.AckNo).FirstOrDefaultAsync();
                    this.ReturnAckNo = RetAckNo;

                    var RetFileSt = await db1.dbRetFileStatus.Where(x => x.TPClientId == this.FormInfo.TaxPayerID && x.RetPeriod == RetPeriod && x.FY == FormInfo.SelYear && x.FormNo == "GSTR-1").Select(x => x.Status).FirstOrDefaultAsync();
                    string status = RetFileSt;
                    RetDate = await db1.dbRetFileStatus.Where(x => x.TPClientId == this.FormInfo.TaxPayerID && x.RetPeriod == RetPeriod && x.FY == FormInfo.SelYear && x.FormNo == "GSTR-1").Select(x => x.RetDate).FirstOrDefaultAsync();
                    // "Success" and "Submitted" become read-only labels, and any other status is
                    // shown as stored. With no row, status is null, so ReturnStatus becomes null.
                    switch (status)
                    {
                        case "Success":
                            ReturnStatus = "Return Filed (Read Only)";
                            break;
                        case "Submitted":
                            ReturnStatus = "Submitted (Read Only)";
                            break;
                        default:
                            ReturnStatus = status;
                            break;
                    }
                }
                // ReturnDate changes only when a date exists, so it otherwise keeps its earlier
                // value, such as the "" set in the constructor.
                if (RetDate.HasValue)
                {
                    this.ReturnDate = RetDate.HasValue ? RetDate.Value.ToString("dd-MMM-yyyy"):null;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public async void FileGstr1DataCompleted(object sender, TxnRespWithRefAck e)
        {
            try
            {
                // A null event is ignored, and nothing is logged.
                if (e == null)
                    return;
                Logger.Debug("Entered FileGstr1DataCompleted");


                // An empty or null acknowledgement number leaves the stored status unchanged.
                if (!string.IsNullOrEmpty(e.RefOrAckNo))
                {
                    // Inserts or updates the single status row matching year, taxpayer, form
                    // "GSTR-1" and month name.
                    using (var db = new MainContext())
                    {
                        string strPeriod = EvviTo.Controls.SharedLists.MonthList.Where(t => t.Code == this.FormInfo.SelMonth).Select(t => t.Name).FirstOrDefault();
                        RetFileStatus objFileStatus = db.dbRetFileStatus.Where(x => x.FY == this.FormInfo.SelYear && x.TPClientId == this.FormInfo.TaxPayerID && x.FormNo == "GSTR-1" && x.RetPeriod == strPeriod).FirstOrDefault();
                        bool add = false;
                        if (objFileStatus == null)
                        {
                            objFileStatus = new RetFileStatus();
                            add = true;
                        }
                        objFileStatus.TPClientId = this.FormInfo.TaxPayerID;
                        // A successful filing stores status "Success" with the acknowledgement
                        // number and the current local time as the filing date.
                        objFileStatus.Status = "Success";
                        objFileStatus.AckNo = e.RefOrAckNo;
                        objFileStatus.FilingMode = "Online";
                        objFileStatus.FY = this.FormInfo.SelYear;
                        objFileStatus.FormNo = "GSTR-1";
                        objFileStatus.RetDate = DateTime.Now;
                        // Recomputes the same month name as strPeriod, so an existing row keeps
                        // its period key.
                        objFileStatus.RetPeriod = EvviTo.Controls.SharedLists.MonthList.Where(x => x.Code == this.FormInfo.SelMonth).Select(x => x.Name).FirstOrDefault();
                        if (add)
                        {
                            db.dbRetFileStatus.Add(objFileStatus);
                        }
                        else
                        {
                            // Marking the whole entity Modified makes SaveChanges write every
                            // mapped column, not only those that changed.
                            db.Entry(objFileStatus).State = System.Data.Entity.EntityState.Modified;
                        }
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

        private async void SendSMS()
        {
            // Builds a bulk SMS request with a fixed recipient, text and host login, then awaits
            // its submission.
            LorlaBex.BulkSMS objSMS = new LorlaBex.BulkSMS();

            objSMS.MobileNos = "9000000000";
            objSMS.SmsText = "Test SMS from EvviTo";

            objSMS.SmsHostName = "sms-gateway.example";
            objSMS.SmsHostUserID = "<SMS_USER_ID>";
            objSMS.SmsHostPassword = "<SMS_PASSWORD>";

            bool blnRetCode = await objSMS.submitSMS();

            // A false result from submitSMS only shows a message naming the recipient list;
            // nothing is logged or retried.
            if (blnRetCode == false)
            {
                MessageBox.Show("SMS Failed on " + objSMS.MobileNos + " For more details login to SMS portal and check the status of each number");
            }
        }

        public async void UploadDataCompleted(object sender, TxnRespWithTransAndRefID e)
        {
            try
            {
                if (e == null)
                    return;
                Logger.Debug("Entered UploadDataCompleted");

                // Only a successful upload changes the stored status; a failed one leaves the row
                // as it was.
                if (e.IsSuccess)
                {
                    using (var db = new MainContext())
                    {
                        string strPeriod = EvviTo.Controls.SharedLists.MonthList.Where(t => t.Code == this.FormInfo.SelMonth).Select(t => t.Name).FirstOrDefault();
                        RetFileStatus objFileStatus = db.dbRetFileStatus.Where(x => x.FY == this.FormInfo.SelYear && x.TPClientId == this.FormInfo.TaxPayerID && x.FormNo == "GSTR-1" && x.RetPeriod == strPeriod).FirstOrDefault();
                        bool add = false;
                        if (objFileStatus == null)
                        {
                            objFileStatus = new RetFileStatus();
                            add = true;
                        }
                        objFileStatus.TPClientId = this.FormInfo.TaxPayerID;
                        // Writes "Data Uploaded", clears AckNo and sets RetDate to null,
                        // overwriting an earlier "Success" or "Submitted" on the same row.
                        objFileStatus.Status = "Data Uploaded";
                        objFileStatus.AckNo = "";
                        objFileStatus.FilingMode = "Online";
                        objFileStatus.FormNo = "GSTR-1";
                        objFileStatus.FY = this.FormInfo.SelYear;
                        objFileStatus.RetDate = new DateTime?();
                        objFileStatus.RetPeriod = EvviTo.Controls.SharedLists.MonthList.Where(x => x.Code == this.FormInfo.SelMonth).Select(x => x.Name).FirstOrDefault();
                        if (add)
                        {
                            db.dbRetFileStatus.Add(objFileStatus);
                        }
                        else
                        {
                            // As in the filing handler, the whole row is marked Modified before
                            // saving.
                            db.Entry(objFileStatus).State = System.Data.Entity.EntityState.Modified;
                        }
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

        public async void SubmitGSTR1Completed(object sender, TxnRespWithTransAndRefID e)
        {
            try
            {
                if (e == null)
                    return;
                Logger.Debug("Entered SubmitGSTR1Completed");

                // As with uploads, only a successful response writes the status row.
                if (e.IsSuccess)
                {
                    using (var db = new MainContext())
                    {
                        string strPeriod = EvviTo.Controls.SharedLists.MonthList.Where(t => t.Code == this.FormInfo.SelMonth).Select(t => t.Name).FirstOrDefault();
                        RetFileStatus objFileStatus = db.dbRetFileStatus.Where(x => x.FY == this.FormInfo.SelYear && x.TPClientId == this.FormInfo.TaxPayerID && x.FormNo == "GSTR-1" && x.RetPeriod == strPeriod).FirstOrDefault();
                        bool add = false;
                        if (objFileStatus == null)
                        {
                            objFileStatus = new RetFileStatus();
                            add = true;
                        }
                        objFileStatus.TPClientId = this.FormInfo.TaxPayerID;
                        // Writes "Submitted", which LoadReturnAckNo later shows as "Submitted
                        // (Read Only)". The acknowledgement number and filing date are cleared as
                        // for an upload.
                        objFileStatus.Status = "Submitted";
                        objFileStatus.AckNo = "";
                        objFileStatus.FilingMode = "Online";
                        objFileStatus.FormNo = "GSTR-1";
                        objFileStatus.FY = this.FormInfo.SelYear;
                        objFileStatus.RetDate = new DateTime?();
                        objFileStatus.RetPeriod = EvviTo.Controls.SharedLists.MonthList.Where(x => x.Code == this.FormInfo.SelMonth).Select(x => x.Name).FirstOrDefault();
                        if (add)
                        {
                            db.dbRetFileStatus.Add(objFileStatus);
                        }
                        else
                        {
                            db.Entry(objFileStatus).State = System.Data.Entity.EntityState.Modified;
                        }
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

        public void MonthChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                Logger.Debug("Entered MonthChanged");
                // Only the GSTR3B lookup runs again here. It uses whatever FilingPeriod currently
                // holds, because this method does not recompute it from SelMonth.
                this.dbGStr3bContext = new GSTR3BContext(Shared.GetCnStrFor(FormInfo.SelYear));
                this.dsGSTR3B = this.dbGStr3bContext.dbGstr3B.FirstOrDefault(s => s.ClientId == this.FormInfo.TaxPayerID && s.FilingPeriod == this.FilingPeriod && s.ViewMode == this.ViewMode);

                Logger.Debug("Exited MonthChanged");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        public void ViewModeChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                Logger.Debug("Entered ViewModeChanged");
                this.dbGStr3bContext = new GSTR3BContext(Shared.GetCnStrFor(FormInfo.SelYear));
                // The lookup runs again with the newly selected ViewMode; the other contexts are
                // left untouched.
                this.dsGSTR3B = this.dbGStr3bContext.dbGstr3B.FirstOrDefault(s => s.ClientId == this.FormInfo.TaxPayerID && s.FilingPeriod == this.FilingPeriod && s.ViewMode == this.ViewMode);

                Logger.Debug("Exited ViewModeChanged");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private bool _LicenseVersion;
        /// <summary>
        /// False only when the license is an expired demo, as set in the constructor.
        /// </summary>
        public bool LicenseVersion { get { return _LicenseVersion; } set { if (_LicenseVersion != value) { _LicenseVersion = value; RaisePropertyChanged("LicenseVersion"); } } }
        private bool _IsCorporateVersion;
        public bool IsCorporateVersion { get { return _IsCorporateVersion; } set { if (_IsCorporateVersion != value) { _IsCorporateVersion = value; RaisePropertyChanged("IsCorporateVersion"); } } }
        private int _NumberOfTransactionsSupported;
        /// <summary>
        /// Copied once from App in the constructor; nothing in this class changes it later.
        /// </summary>
        public int NumberOfTransactionsSupported { get { return _NumberOfTransactionsSupported; } set { if (_NumberOfTransactionsSupported != value) { _NumberOfTransactionsSupported = value; RaisePropertyChanged("NumberOfTransactionsSupported"); } } }
        private string _FilingPeriod;
        /// <summary>
        /// Derived in the constructor from SelMonth and SelYear, and read by every GSTR3B lookup
        /// and by the portal month selection.
        /// </summary>
        public string FilingPeriod { get { return _FilingPeriod; } set { if (string.Equals(_FilingPeriod, value, StringComparison.Ordinal)) return; _FilingPeriod = value; RaisePropertyChanged("FilingPeriod"); } }

        private TPSession _tpSession;
        /// <summary>
        /// Created in the constructor for the taxpayer id, after all the loaders have been started.
        /// </summary>
        public TPSession tpSession { get { return _tpSession; } set { if (object.Equals(_tpSession, value)) return; _tpSession = value; RaisePropertyChanged("tpSession"); } }
    }
}
