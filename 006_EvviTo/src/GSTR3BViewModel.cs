/*
 * Backs a GSTR3B return screen for one taxpayer and one filing month. The constructor reads
 * signatories, portal login and branch from the main database, then starts async loaders that open
 * year-specific contexts for GSTR3B, GSTR1, GSTR2, challan and return-status data and fetch the
 * GSTR1 and GSTR2 rows for the filing period. The year and month handlers rebuild those contexts
 * and fetch the rows again. Portal actions are handed on by setting the shared toolbox data source
 * and then invoking a named toolbox command. Upload, submit and filing handlers upsert a
 * return-status row per taxpayer, year, form and month, which LoadReturnAckNo reads back for
 * display.
 */
using Caliburn.Micro;
using Syncfusion.Windows.Tools.Controls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using EvviTo.API;
using EvviTo.Controls;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
namespace EvviTo
{
    /// <summary>
    /// FormInfo, Header and RaisePropertyChanged come from Workspace. FormInfo is set first in the
    /// constructor, and every query here filters on its TaxPayerID, SelMonth or SelYear.
    /// </summary>
    class GSTR3BViewModel : Workspace
    {
        #region Private variables
        /// <summary>
        /// Static, so every instance of this view model writes through the same logger.
        /// </summary>
        private static NLogLogger Logger = new NLogLogger(typeof(GSTR3BViewModel));
        private SHDocVw.InternetExplorer _wb;
        private string _signType;
        /// <summary>
        /// Each item holds a signatory's full name in Name and that person's PAN in Code.
        /// </summary>
        private ObservableCollection<ListCodeItem> _AuthSignatory;
        private string _AuthPersonAadhaar;
        private string _AuthPersonPAN;
        private string _authPersonName;
        private string _BranchName;
        private string _SummaryAsOnDate;
        private string _ReturnAckNo;
        private string _ReturnDate;
        private string _GstUserId;
        private string _GstPassword;
        private string _ReturnStatus;
        /// <summary>
        /// Both portal credential fields are filled from the same taxpayer row that
        /// LoadLoginDetails reads into GstUserId and GstPassword.
        /// </summary>
        private string _GSTPortalUserName;
        private string _GSTPortalPassword;
        /// <summary>
        /// Created by the loaders and replaced whenever the year or month changes; dsGSTR1 is
        /// queried through it.
        /// </summary>
        private GSTR1Context dbGStr1Context;
        private GSTR2Context dbGStr2Context;
        private Gstr1 _dsGSTR1;
        private Gstr2 _dsGSTR2;
        /// <summary>
        /// Always queried with the fixed view mode "Auto Filled Data", while _dsGSTR2 follows
        /// _ViewMode.
        /// </summary>
        private Gstr2 _dsGSTR2AutoFilled;
        private ChallanPMT06Model _dsChallan;
        private GSTContext _dbChallanContext;
        private ReturnStatusContext _DatabaseReturnStatusContext;
        /// <summary>
        /// The constructor sets this to "Saved Data" before LoadGSTR3BData runs, and the dsGSTR1
        /// and dsGSTR2 queries filter on it.
        /// </summary>
        private string _ViewMode;
        #endregion
        private SHDocVw.InternetExplorer wb
        {
            get { return _wb; }
            set
            {
                // Every setter follows this pattern: an unchanged value returns early, so
                // PropertyChanged is raised only on a real change.
                if (Equals(_wb, value))
                    return;
                _wb = value;
                RaisePropertyChanged("wb");
            }
        }
        public string signType
        {
            get { return _signType; }
            set
            {
                // string.Equals on two strings is ordinal and case-sensitive, and treats two nulls
                // as equal, so setting null over null raises nothing.
                if (string.Equals(_signType, value))
                    return;
                _signType = value;
                RaisePropertyChanged("signType");
            }
        }       
        public ObservableCollection<ListCodeItem> AuthSignatory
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
        public string AuthPersonAadhaar
        {
            get { return _AuthPersonAadhaar; }
            set
            {
                if (string.Equals(_AuthPersonAadhaar, value))
                    return;
                _AuthPersonAadhaar = value;
                RaisePropertyChanged("AuthPersonAadhaar");
            }
        }
        public string AuthPersonPAN
        {
            get { return _AuthPersonPAN; }
            set
            {
                if (string.Equals(_AuthPersonPAN, value))
                    return;
                _AuthPersonPAN = value;
                RaisePropertyChanged("AuthPersonPAN");
            }
        }
        public string AuthPersonName
        {
            get { return _authPersonName; }
            set
            {
                if (string.Equals(_authPersonName, value))
                    return;
                _authPersonName = value;
                RaisePropertyChanged("AuthPersonName");
            }
        }
        public string BranchName
        {
            get { return _BranchName; }
            set
            {
                if (string.Equals(_BranchName, value))
                    return;
                _BranchName = value;
                RaisePropertyChanged("BranchName");
            }
        }
        public string SummaryAsOnDate
        {
            get { return _SummaryAsOnDate; }
            set
            {
                if (string.Equals(_SummaryAsOnDate, value))
                    return;
                _SummaryAsOnDate = value;
                RaisePropertyChanged("SummaryAsOnDate");
            }
        }
        public string ReturnAckNo
        {
            get { return _ReturnAckNo; }
            set
            {
                if (string.Equals(_ReturnAckNo, value))
                    return;
                _ReturnAckNo = value;
                RaisePropertyChanged("ReturnAckNo");
            }
        }
        public string ReturnDate
        {
            get { return _ReturnDate; }
            set
            {
                if (string.Equals(_ReturnDate, value))
                    return;
                _ReturnDate = value;
                RaisePropertyChanged("ReturnDate");
            }
        }       
        public string GstUserId
        {
            get { return _GstUserId; }
            set
            {
                if (string.Equals(_GstUserId, value))
                    return;
                _GstUserId = value;
                RaisePropertyChanged("GstUserId");
            }
        }
        public string GstPassword
        {
            get { return _GstPassword; }
            set
            {
                if (string.Equals(_GstPassword, value))
                    return;
                _GstPassword = value;
                RaisePropertyChanged("GstPassword"); 
            }
        }
        public string ReturnStatus
        {
            get { return _ReturnStatus; }
            set
            {
                if (string.Equals(_ReturnStatus, value))
                    return;
                _ReturnStatus = value;
                RaisePropertyChanged("ReturnStatus");
            }
        }
        public string GSTPortalUserName
        {
            get { return _GSTPortalUserName; }
            set
            {
                if (string.Equals(_GSTPortalUserName, value))
                    return;
                _GSTPortalUserName = value;
                RaisePropertyChanged("GSTPortalUserName");
            }
        }
        public string GSTPortalPassword
        {
            get { return _GSTPortalPassword; }
            set
            {
                if (string.Equals(_GSTPortalPassword, value))
                    return;
                _GSTPortalPassword = value;
                RaisePropertyChanged("GSTPortalPassword");
            }
        }
        public Gstr1 dsGSTR1
        {
            get { return _dsGSTR1; }
            set
            {
                if (Equals(_dsGSTR1, value))
                    return;
                _dsGSTR1 = value;
                RaisePropertyChanged("dsGSTR1");
            }
        }
        public Gstr2 dsGSTR2
        {
            get { return _dsGSTR2; }
            set
            {
                if (Equals(_dsGSTR2, value))
                    return;
                _dsGSTR2 = value;
                RaisePropertyChanged("dsGSTR2");
            }
        }
        public Gstr2 dsGSTR2AutoFilled
        {
            get { return _dsGSTR2AutoFilled; }
            set
            {
                if (Equals(_dsGSTR2AutoFilled, value))
                    return;
                _dsGSTR2AutoFilled = value;
                RaisePropertyChanged("dsGSTR2AutoFilled");
            }
        }
        public ChallanPMT06Model dsChallan
        {
            get { return _dsChallan; }
            set
            {
                if (Equals(_dsChallan, value))
                    return;
                _dsChallan = value;
                RaisePropertyChanged("dsChallan");
            }
        }
        public GSTContext dbChallanContext
        {
            get { return _dbChallanContext; }
            set {
                if (Equals(_dbChallanContext, value))
                    return;
                _dbChallanContext = value;
                RaisePropertyChanged("dbChallanContext");
            }
        }
        public ReturnStatusContext DatabaseReturnStatusContext
        {
            get { return _DatabaseReturnStatusContext; }
            set
            {
                if (Equals(_DatabaseReturnStatusContext, value))
                    return;
                _DatabaseReturnStatusContext = value;
                RaisePropertyChanged("DatabaseReturnStatusContext");
            }
        }
        public string ViewMode
        {
            get { return _ViewMode; }
            set
            {
                if (string.Equals(_ViewMode, value))
                    return;
                _ViewMode = value;
                RaisePropertyChanged("ViewMode");
            }
        }

        #region Public variables
        private GSTR3BContext _DatabaseContext;
        /// <summary>
        /// The GSTR3B context for the selected year, replaced by LoadGSTR3BData, FYChanged and
        /// MonthChanged.
        /// </summary>
        public GSTR3BContext DatabaseContext
        {
            get { return _DatabaseContext; }
            set
            {
                if (Equals(_DatabaseContext, value))
                    return;
                _DatabaseContext = value;
                RaisePropertyChanged("DatabaseContext");
            }
        }
        private TPSession _tpSession;
        /// <summary>
        /// Created at the end of the constructor, so it stays null if any earlier step throws.
        /// </summary>
        public TPSession tpSession
        {
            get { return _tpSession; }
            set
            {
                if (Equals(_tpSession, value))
                    return;
                _tpSession = value;
                RaisePropertyChanged("tpSession");
            }
        }
        private string _FilingPeriod;
        /// <summary>
        /// Worked out once in the constructor from SelMonth and SelYear; every GSTR1 and GSTR2
        /// query matches its FilingPeriod column against this value.
        /// </summary>
        public string FilingPeriod
        {
            get { return _FilingPeriod; }
            set
            {
                if (string.Equals(_FilingPeriod, value))
                    return;
                _FilingPeriod = value;
                RaisePropertyChanged("FilingPeriod");
            }
        }
        private bool _LicenseVersion;
        public bool LicenseVersion
        {
            get { return _LicenseVersion; }
            set
            {
                // A bool needs no Equals call; the plain comparison gives the same early return as
                // the other setters.
                if (_LicenseVersion == value)
                    return;
                _LicenseVersion = value;
                RaisePropertyChanged("LicenseVersion");
            }
        }
        #endregion

        /// <summary>
        /// Everything runs inside one try block, so an exception at any step is logged and the
        /// steps after it do not run, which leaves those properties at their defaults.
        /// </summary>
        public GSTR3BViewModel(TPFormInfo tpfInfo)
        {
            try
            {
                Logger.Debug("Entered Constructor");
                this.FormInfo = tpfInfo;

                // With no month chosen, the previous calendar month is used as a two-digit code;
                // run in March, this gives "02".
                if (string.IsNullOrEmpty(FormInfo.SelMonth))
                    FormInfo.SelMonth = DateTime.Today.AddMonths(-1).ToString("MM");

                this.FilingPeriod = Shared.GetReturnFilingPeriod(this.FormInfo.SelMonth, this.FormInfo.SelYear);

                // Every licence type except DemoExpired counts as licensed.
                if (App.LicenseVersion != App.LicenseTypes.DemoExpired)
                {
                    this.LicenseVersion = true;
                }
                else
                {
                    this.LicenseVersion = false;
                }

                #region Header settings
                // TaxPayerName must not be null here. A name of 25 characters becomes its first 20
                // characters plus "..", so the header is "GSTR3B - " followed by 22 characters.
                if (FormInfo.TaxPayerName.Length > 20)
                {
                    Header = "GSTR3B - " + FormInfo.TaxPayerName.Substring(0, 20) + "..";
                }
                else
                {
                    Header = "GSTR3B - " + FormInfo.TaxPayerName;
                }
                #endregion

                // Must be set before LoadGSTR3BData, whose GSTR1 and GSTR2 queries filter on
                // ViewMode.
                ViewMode = "Saved Data";
                #region Load Authorized Signatory & Branch Details
                using (var db = new MainContext())
                {
                    // Default signing type, replaced below only when the default signatory has a
                    // non-empty SignType.
                    signType = "DSC";
                    AuthSignatory = new ObservableCollection<ListCodeItem>();
                    // Only persons flagged as authorised signatories for this taxpayer are listed;
                    // Distinct runs in the query before the rows are turned into list items.
                    foreach (AuthorizedPersonDetails person in (from x in db.dbAuthorizedPersons where x.TPClientId == FormInfo.TaxPayerID && x.AuthSignatoryFlag == true select x).Distinct().ToList())
                    {
                        ListCodeItem item = new ListCodeItem();
                        // The name is built in memory, so a null middle name is joined as an empty
                        // string and leaves two spaces between first and last name.
                        item.Name = person.FirstName + " " + person.MiddleName + " " + person.LastName;
                        item.Code = person.PAN;
                        AuthSignatory.Add(item);
                    }
                    // These three queries pick the person marked SetAsDefault; with no such person
                    // each result is null.
                    AuthPersonName = (from x in db.dbAuthorizedPersons where x.TPClientId == FormInfo.TaxPayerID && x.SetAsDefault select x.FirstName + " " + x.MiddleName + " " + x.LastName).FirstOrDefault();
                    AuthPersonPAN = (from x in db.dbAuthorizedPersons where x.TPClientId == FormInfo.TaxPayerID && x.SetAsDefault select x.PAN).FirstOrDefault();
                    AuthPersonAadhaar = (from x in db.dbAuthorizedPersons where x.TPClientId == FormInfo.TaxPayerID && x.SetAsDefault select x.AadhaarNo).FirstOrDefault();
                    var result = (from x in db.dbTaxPayerInfo where x.TPClientId == FormInfo.TaxPayerID select new { GSTPortalUserName = x.GSTPortalUserName, GSTPortalPassword = x.GSTPortalPassword }).FirstOrDefault();
                    if (result != null)
                    {
                        GSTPortalUserName = result.GSTPortalUserName;
                        GSTPortalPassword = result.GSTPortalPassword;
                    }
                    // The leading space stays even when no branch is found, so BranchName is then
                    // just " ".
                    BranchName = " " + (from x in db.dbTaxPayerInfo where x.TPClientId == FormInfo.TaxPayerID select x.BranchName).FirstOrDefault();
                    string defaultSignType = (from x in db.dbAuthorizedPersons where x.TPClientId == FormInfo.TaxPayerID && x.SetAsDefault select x.SignType).FirstOrDefault();
                    if (!string.IsNullOrEmpty(defaultSignType))
                        this.signType = defaultSignType;
                }
                #endregion

                // Reset first because LoadReturnAckNo only overwrites ReturnDate when a stored
                // date exists, so "" remains when there is none.
                ReturnAckNo = "";
                ReturnDate = "";

                // These loaders are async void and are not awaited, so each runs until its first
                // unfinished await and the constructor then goes on; properties set after that
                // await arrive later through change notifications.
                LoadLoginDetails();
                LoadReturnStatusData();
                LoadGSTR3BData();

                // The handler ignores both arguments, so null is passed for each.
                LoadReturnAckNo(null, null);

                tpSession = new TPSession(this.FormInfo.TaxPayerID);
                Logger.Debug("Exited Constructor");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        public async void LoadLoginDetails()
        {
            try
            {
                using (var db = new MainContext())
                {
                    // Reads the same two columns the constructor read for GSTPortalUserName and
                    // GSTPortalPassword; nothing changes when no taxpayer row exists.
                    var result = await (from x in db.dbTaxPayerInfo where x.TPClientId == FormInfo.TaxPayerID select new { GSTPortalUserName = x.GSTPortalUserName, GSTPortalPassword = x.GSTPortalPassword }).FirstOrDefaultAsync();
                    if (result != null)
                    {
                        GstUserId = result.GSTPortalUserName;
                        GstPassword = result.GSTPortalPassword;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public async void LoadGSTR3BData()
        {
            try
            {
                Logger.Debug("Entered LoadGSTR3BData");
                // The GSTR3B schema update for the year's database is awaited before the GSTR3B
                // context is created, so DatabaseContext stays unset until that update finishes.
                await GSTR3BDBChanges.UpdateGSTR3B(Shared.GetCnStrFor(this.FormInfo.SelYear), Shared.GetDBName(this.FormInfo.SelYear));
                DatabaseContext = new GSTR3BContext(Shared.GetCnStrFor(this.FormInfo.SelYear));

                dbGStr1Context = new GSTR1Context(Shared.GetCnStrFor(this.FormInfo.SelYear));
                // The GSTR1 update runs synchronously after the context is built but before the
                // first GSTR1 query.
                GSTR1DBChanges.UpdateGstr1DBChanges(Shared.GetCnStrFor(this.FormInfo.SelYear), Shared.GetDBName(this.FormInfo.SelYear));
                // Rows with FormName "GSTR1A" are excluded; the first remaining row for this
                // taxpayer, period and view mode is taken, or null if none match.
                dsGSTR1 = await dbGStr1Context.dbGstr1.Where(s => s.ClientId == FormInfo.TaxPayerID && s.FormName != "GSTR1A" && s.FilingPeriod == this.FilingPeriod && s.ViewMode == this.ViewMode).FirstOrDefaultAsync();

                dbGStr2Context = new GSTR2Context(Shared.GetCnStrFor(this.FormInfo.SelYear));
                // The auto-filled copy is fetched separately from the copy for the current view
                // mode; either may be null.
                dsGSTR2AutoFilled = await dbGStr2Context.dbGstr2.Where(s => s.ClientId == FormInfo.TaxPayerID && s.FilingPeriod == this.FilingPeriod && s.ViewMode == "Auto Filled Data").FirstOrDefaultAsync();
                dsGSTR2 = await dbGStr2Context.dbGstr2.Where(s => s.ClientId == FormInfo.TaxPayerID && s.FilingPeriod == this.FilingPeriod && s.ViewMode == this.ViewMode).FirstOrDefaultAsync();
                // Created last, so it is only set if every query above succeeded.
                dbChallanContext = new GSTContext(Shared.GetCnStrFor(this.FormInfo.SelYear));
                Logger.Debug("Exited LoadGSTR3BData");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        public async void PayTaxOnGSTPortal(object sender, CiEntityGstr3BDataSourceEventArgs e)
        {
            try
            {
                Logger.Debug("Entered PayTaxOnGSTPortal");
                // The item's Text names the toolbox command to run; ToolBoxClick is given this
                // item and the current form info.
                GroupViewItem grpView = new GroupViewItem();
                grpView.Text = "Login with DataSource";
                // The shared DataSource must be set before ToolBoxClick, which is where the
                // toolbox uses it.
                ToolboxViewModel.DataSource = e.EntityGstr3BDataSource;
                ToolboxViewModel.ToolBoxClick(grpView, this.FormInfo);
                // The short delay is the method's only await; the exit log entry is written after
                // it.
                await Task.Delay(10);
                Logger.Debug("Exited PayTaxOnGSTPortal");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        public async void PayChallanOnGSTPortal(object sender, CiEntityGstr3BDataSourceEventArgs e)
        {
            try
            {
                Logger.Debug("Entered PayChallanOnGSTPortal");
                GroupViewItem grpView = new GroupViewItem();
                // Same hand-off as PayTaxOnGSTPortal, but with the challan payment command text.
                grpView.Text = "Login with GSTR3BPayChallan";
                ToolboxViewModel.DataSource = e.EntityGstr3BDataSource;
                ToolboxViewModel.ToolBoxClick(grpView, this.FormInfo);
                await Task.Delay(10);
                Logger.Debug("Exited PayChallanOnGSTPortal");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        public async void SendWhatsApp(object sender, CiEntitySendWhatsAppMsgEventArgs e)
        {
            try
            {
                Logger.Debug("Entered SendWhatsApp");
                GroupViewItem grpView = new GroupViewItem();
                grpView.Text = "Send WAPro Msg With DataSource";
                // Unlike the two portal handlers, the whole event argument object is passed as
                // DataSource rather than one of its properties.
                ToolboxViewModel.DataSource = e;
                ToolboxViewModel.ToolBoxClick(grpView, this.FormInfo);
                await Task.Delay(10);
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
                // Created before the method's only await, so this context is already set when the
                // constructor moves on.
                DatabaseReturnStatusContext = new ReturnStatusContext(Shared.GetCnStrFor(this.FormInfo.SelYear));
                await Task.Delay(10);
                Logger.Debug("Exited LoadReturnStatusData");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        public void DownloadDataCompleted(object sender, TxnRespWithObj<GSTR3B> txnResp)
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
        /// Rebuilds every context for the newly selected year and runs that year's GSTR3B and GSTR1
        /// schema updates. Like LoadGSTR3BData and MonthChanged, it also reloads
        /// dsGSTR2AutoFilled.
        /// </summary>
        public async void FYChanged(object sender, SelectionChangedEventArgs e)
        {
            // Unlike MonthChanged, this handler also runs the GSTR3B schema update and replaces
            // DatabaseReturnStatusContext, since a different year means a different database.
            try
            {
                Logger.Debug("Entered FYChanged");
                await GSTR3BDBChanges.UpdateGSTR3B(Shared.GetCnStrFor(this.FormInfo.SelYear), Shared.GetDBName(this.FormInfo.SelYear));
                DatabaseContext = new GSTR3BContext(Shared.GetCnStrFor(this.FormInfo.SelYear));

                dbGStr1Context = new GSTR1Context(Shared.GetCnStrFor(this.FormInfo.SelYear));
                GSTR1DBChanges.UpdateGstr1DBChanges(Shared.GetCnStrFor(this.FormInfo.SelYear), Shared.GetDBName(this.FormInfo.SelYear));
                // The GSTR1 and GSTR2 lookups use synchronous FirstOrDefault, so the handler
                // blocks until these queries return.
                this.dsGSTR1 = dbGStr1Context.dbGstr1.Where(s => s.ClientId == FormInfo.TaxPayerID && s.FormName != "GSTR1A" && s.FilingPeriod == this.FilingPeriod && s.ViewMode == this.ViewMode).FirstOrDefault();

                dbGStr2Context = new GSTR2Context(Shared.GetCnStrFor(this.FormInfo.SelYear));
                this.dsGSTR2AutoFilled = this.dbGStr2Context.dbGstr2.Where(s => s.ClientId == FormInfo.TaxPayerID && s.FilingPeriod == this.FilingPeriod && s.ViewMode == "Auto Filled Data").FirstOrDefault();
                this.dsGSTR2 = this.dbGStr2Context.dbGstr2.Where(s => s.ClientId == FormInfo.TaxPayerID && s.FilingPeriod == this.FilingPeriod && s.ViewMode == this.ViewMode).FirstOrDefault();
                dbChallanContext = new GSTContext(Shared.GetCnStrFor(this.FormInfo.SelYear));
                DatabaseReturnStatusContext = new ReturnStatusContext(Shared.GetCnStrFor(this.FormInfo.SelYear));
                Logger.Debug("Exited FYChanged");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Called on a month change. It keeps the same year database, so it skips the GSTR3B schema
        /// update and keeps the existing return-status context, but still builds new GSTR3B, GSTR1,
        /// GSTR2 and challan contexts.
        /// </summary>
        public void MonthChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                Logger.Debug("Entered MonthChanged");
                DatabaseContext = new GSTR3BContext(Shared.GetCnStrFor(this.FormInfo.SelYear));

                dbGStr1Context = new GSTR1Context(Shared.GetCnStrFor(this.FormInfo.SelYear));
                // The GSTR1 update runs again here, before the GSTR1 query.
                GSTR1DBChanges.UpdateGstr1DBChanges(Shared.GetCnStrFor(this.FormInfo.SelYear), Shared.GetDBName(this.FormInfo.SelYear));
                dsGSTR1 = dbGStr1Context.dbGstr1.Where(s => s.ClientId == FormInfo.TaxPayerID && s.FormName != "GSTR1A" && s.FilingPeriod == this.FilingPeriod && s.ViewMode == this.ViewMode).FirstOrDefault();

                dbGStr2Context = new GSTR2Context(Shared.GetCnStrFor(this.FormInfo.SelYear));
                // Both GSTR2 rows are fetched again through the new context; each is null when no
                // matching row exists.
                dsGSTR2AutoFilled = dbGStr2Context.dbGstr2.Where(s => s.ClientId == FormInfo.TaxPayerID && s.FilingPeriod == this.FilingPeriod && s.ViewMode == "Auto Filled Data").FirstOrDefault();
                dsGSTR2 = dbGStr2Context.dbGstr2.Where(s => s.ClientId == FormInfo.TaxPayerID && s.FilingPeriod == this.FilingPeriod && s.ViewMode == this.ViewMode).FirstOrDefault();

                dbChallanContext = new GSTContext(Shared.GetCnStrFor(this.FormInfo.SelYear));
                Logger.Debug("Exited MonthChanged");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        public async void FileGstr3BCompleted(object sender, TxnRespWithRefAck e)
        {
            try
            {
                // A null response returns before any logging or database work.
                if (e == null)
                {
                    return;
                }
                Logger.Debug("Entered FileGstr3BCompleted");
                // An empty or null acknowledgement number writes nothing, so the earlier status row
                // stays as it was.
                if (!string.IsNullOrEmpty(e.RefOrAckNo))
                {
                    using (var db = new MainContext())
                    {
                        // The month code is mapped to its name in SharedLists.MonthList; that name
                        // is what the RetPeriod column stores.
                        string strPeriod = (from t in SharedLists.MonthList where t.Code == this.FormInfo.SelMonth select t.Name).FirstOrDefault();
                        // The lookup key is year, taxpayer, form "GSTR-3B" and month name, the
                        // same key used by the upload and submit handlers, so all three update one
                        // shared row.
                        var RetFlg = db.dbRetFileStatus.Where(x => x.FY == this.FormInfo.SelYear && x.TPClientId == this.FormInfo.TaxPayerID && x.FormNo == "GSTR-3B" && x.RetPeriod == strPeriod).FirstOrDefault();
                        bool Isnew = false;
                        if (RetFlg == null)
                        {
                            RetFlg = new RetFileStatus();
                            Isnew = true;
                        }
                        RetFlg.TPClientId = FormInfo.TaxPayerID;
                        // "Success" is what LoadReturnAckNo shows as "Return Filed (Read Only)".
                        RetFlg.Status = "Success";
                        RetFlg.AckNo = e.RefOrAckNo;
                        RetFlg.FilingMode = "Online";
                        RetFlg.FY = FormInfo.SelYear;
                        RetFlg.FormNo = "GSTR-3B";
                        // Only a successful filing stores a return date; upload and submit clear
                        // it.
                        RetFlg.RetDate = DateTime.Now;
                        RetFlg.RetPeriod = (from t in SharedLists.MonthList where t.Code == FormInfo.SelMonth select t.Name).FirstOrDefault();
                        // A new row is added; an existing tracked row is marked Modified so that
                        // every column is written on save.
                        if (Isnew)
                            db.dbRetFileStatus.Add(RetFlg);
                        else
                            db.Entry(RetFlg).State = System.Data.Entity.EntityState.Modified;
                        await db.SaveChangesAsync();
                    }
                }
                Logger.Debug("Exited FileGstr3BCompleted");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public async void LoadReturnAckNo(object sender, EventArgs e)
        {
            try
            {
                // The three lookups below use one filter (taxpayer, month name, year, form
                // "GSTR-3B"), so they read the same status row when exactly one exists.
                using (var db = new MainContext())
                {
                    string RetPeriod = (from x in SharedLists.MonthList where x.Code == this.FormInfo.SelMonth select x.Name).FirstOrDefault();
                    // Null when no row exists, which overwrites the "" set in the constructor.
                    ReturnAckNo = await (from x in db.dbRetFileStatus where x.TPClientId == this.FormInfo.TaxPayerID && x.RetPeriod == RetPeriod && x.FY == this.FormInfo.SelYear && x.FormNo == "GSTR-3B" select x.AckNo).FirstOrDefaultAsync();
                    string status = await (from x in db.dbRetFileStatus where x.TPClientId == this.FormInfo.TaxPayerID && x.RetPeriod == RetPeriod && x.FY == this.FormInfo.SelYear && x.FormNo == "GSTR-3B" select x.Status).FirstOrDefaultAsync();
                    DateTime? tempDate = await (from x in db.dbRetFileStatus where x.TPClientId == this.FormInfo.TaxPayerID && x.RetPeriod == RetPeriod && x.FY == this.FormInfo.SelYear && x.FormNo == "GSTR-3B" select x.RetDate).FirstOrDefaultAsync();
                    // Only "Success" and "Submitted" get display text; any other stored status,
                    // such as "Data Uploaded", is shown as it is, and a missing row sets
                    // ReturnStatus to null.
                    if (status != null && status == "Success")
                    {
                        ReturnStatus = "Return Filed (Read Only)";
                    }
                    else if (status != null && status == "Submitted")
                    {
                        ReturnStatus = "Submitted (Read Only)";
                    }
                    else
                    {
                        ReturnStatus = status;
                    }
                    if (tempDate != null)
                    {
                        // Formatted as a two-digit day, the abbreviated month name under the
                        // current culture, and a four-digit year, joined by hyphens.
                        ReturnDate = tempDate != null ? tempDate.GetValueOrDefault().ToString("dd-MMM-yyyy") : null;
                    }
                }
            }
            catch(Exception ex)
            {
                Logger.Error(ex);
            }
        }
        public async void UploadDataCompleted(object sender, TxnRespWithTransAndRefID e)
        {
            try
            {
                if (e == null)
                {
                    return;
                }
                Logger.Debug("Entered UploadDataCompleted");
                // Only a successful upload changes the status row; a failed one leaves the row as
                // it was.
                if (e.IsSuccess)
                {
                    using (var db = new MainContext())
                    {
                        string strPeriod = (from t in SharedLists.MonthList where t.Code == this.FormInfo.SelMonth select t.Name).FirstOrDefault();
                        var RetFlg = db.dbRetFileStatus.Where(x => x.FY == this.FormInfo.SelYear && x.TPClientId == this.FormInfo.TaxPayerID && x.FormNo == "GSTR-3B" && x.RetPeriod == strPeriod).FirstOrDefault();
                        bool Isnew = false;
                        if (RetFlg == null)
                        {
                            RetFlg = new RetFileStatus();
                            Isnew = true;
                        }
                        RetFlg.TPClientId = FormInfo.TaxPayerID;
                        // Uploading resets the row: the acknowledgement number becomes "" and the
                        // return date null, even if an earlier filing had stored them.
                        RetFlg.Status = "Data Uploaded";
                        RetFlg.AckNo = "";
                        RetFlg.FilingMode = "Online";
                        RetFlg.FormNo = "GSTR-3B";
                        RetFlg.FY = FormInfo.SelYear;
                        RetFlg.RetDate = null;
                        RetFlg.RetPeriod = (from t in SharedLists.MonthList where t.Code == FormInfo.SelMonth select t.Name).FirstOrDefault();
                        if (Isnew)
                            db.dbRetFileStatus.Add(RetFlg);
                        else
                            db.Entry(RetFlg).State = System.Data.Entity.EntityState.Modified;
                        // The changes are saved together, whether the row was added or modified.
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
        /// Runs for any non-null response; IsSuccess is not checked, unlike UploadDataCompleted.
        /// </summary>
        public async void SubmitGSTR3BCompleted(object sender, TxnRespWithTransAndRefID e)
        {
            try
            {
                if (e == null)
                {
                    return;
                }
                Logger.Debug("Entered SubmitGSTR3BCompleted");
                using (var db = new MainContext())
                {
                    string strPeriod = (from t in SharedLists.MonthList where t.Code == this.FormInfo.SelMonth select t.Name).FirstOrDefault();
                    // Same key as the filing and upload handlers, so this updates the same row if
                    // one exists.
                    var RetFlg = db.dbRetFileStatus.Where(x => x.FY == this.FormInfo.SelYear && x.TPClientId == this.FormInfo.TaxPayerID && x.FormNo == "GSTR-3B" && x.RetPeriod == strPeriod).FirstOrDefault();
                    bool Isnew = false;
                    if (RetFlg == null)
                    {
                        RetFlg = new RetFileStatus();
                        Isnew = true;
                    }
                    RetFlg.TPClientId = FormInfo.TaxPayerID;
                    // Shown by LoadReturnAckNo as "Submitted (Read Only)"; the acknowledgement
                    // number and return date are cleared as in the upload handler.
                    RetFlg.Status = "Submitted";
                    RetFlg.AckNo = "";
                    RetFlg.FilingMode = "Online";
                    RetFlg.FormNo = "GSTR-3B";
                    RetFlg.FY = FormInfo.SelYear;
                    RetFlg.RetDate = null;
                    RetFlg.RetPeriod = (from t in SharedLists.MonthList where t.Code == this.FormInfo.SelMonth select t.Name).FirstOrDefault();
                    if (Isnew)
                        db.dbRetFileStatus.Add(RetFlg);
                    else
                        db.Entry(RetFlg).State = System.Data.Entity.EntityState.Modified;
                    // Any database error here is caught and logged, and the status row stays as it
                    // was.
                    await db.SaveChangesAsync();
                }
                Logger.Debug("Exited SubmitGSTR3BCompleted");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
    }
}
