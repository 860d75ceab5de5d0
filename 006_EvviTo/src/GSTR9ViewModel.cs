/*
 * Backs a GSTR9 annual-return tab. The constructor fixes the filing period to March of the chosen
 * year and works out from the license whether filing actions are enabled. It then loads
 * signatories and portal credentials from the main database, starts the per-year database loaders,
 * and reads the saved filing status. The per-year contexts are rebuilt when the financial year
 * changes. On success, the upload, submit and file completion handlers each upsert one
 * RetFileStatus row keyed by year, client, form "GSTR-9" and the March period name, and
 * LoadReturnAckNo turns that row's status into the labels shown. The constructor and every method
 * catch their own exceptions and only log them, so callers never see a failure.
 */
using EvviTo.API;
using Caliburn.Micro;
using EvviTo.Controls;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using Syncfusion.Windows.Tools.Controls;
using System.Data.Entity;
using RestSharp;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using EvviTo.Controls.GSTR;
using Microsoft.Win32;
using System.ComponentModel.DataAnnotations;
using System.Windows.Resources;
using System.Net.NetworkInformation;
using System.Windows.Media.Media3D;

namespace EvviTo
{
    class GSTR9ViewModel : Workspace
    {

        /// <summary>
        /// One logger is shared by all instances; each method writes Entered/Exited debug lines to
        /// it and sends caught exceptions to it.
        /// </summary>
        private static NLogLogger Logger = new NLogLogger(typeof(GSTR3BViewModel));

        #region Properties
        /// <summary>
        /// Every property below follows one pattern: the setter returns early when the new value
        /// equals the old one, comparing strings ordinally and other types with object.Equals, and
        /// raises the change notification by name only on a real change. A change that differs only
        /// in letter case still notifies.
        /// </summary>
        public string signType { get { return _signType; } set { if (string.Equals(_signType, value, System.StringComparison.Ordinal)) { return; } _signType = value; RaisePropertyChanged("signType"); } }
        private string _signType;
        /// <summary>
        /// Filled once in the constructor with the client's authorized persons flagged as
        /// signatories. Assigning a new collection notifies bindings, but adding items relies on
        /// the ObservableCollection's own events.
        /// </summary>
        public ObservableCollection<ListAuthPersonItem> AuthSignatory
        {
            get { return _AuthSignatory; }
            set { if (object.Equals(_AuthSignatory, value)) { return; } _AuthSignatory = value; RaisePropertyChanged("AuthSignatory"); }
        }
        private ObservableCollection<ListAuthPersonItem> _AuthSignatory;
        /// <summary>
        /// This value, like AuthPersonPAN and AuthPersonName, comes from the client's person marked
        /// SetAsDefault and stays null when no such person exists.
        /// </summary>
        public string AuthPersonAadhaar
        {
            get { return _AuthPersonAadhaar; }
            set { if (string.Equals(_AuthPersonAadhaar, value, StringComparison.Ordinal)) { return; } _AuthPersonAadhaar = value; RaisePropertyChanged("AuthPersonAadhaar"); }
        }
        private string _AuthPersonAadhaar;
        public string AuthPersonPAN
        {
            get { return _AuthPersonPAN; }
            set { if (string.Equals(_AuthPersonPAN, value, StringComparison.Ordinal)) { return; } _AuthPersonPAN = value; RaisePropertyChanged("AuthPersonPAN"); }
        }
        private string _AuthPersonPAN;
        public string AuthPersonName
        {
            get { return _AuthPersonName; }
            set { if (string.Equals(_AuthPersonName, value, StringComparison.Ordinal)) { return; } _AuthPersonName = value; RaisePropertyChanged("AuthPersonName"); }
        }
        private string _AuthPersonName;
        /// <summary>
        /// The constructor always prefixes the stored branch with a space, so a client without a
        /// branch row shows " " rather than null.
        /// </summary>
        public string BranchName
        {
            get { return _BranchName; }
            set
            {
                if (string.Equals(_BranchName, value, StringComparison.Ordinal))
                {
                    return;
                }
                _BranchName = value;
                RaisePropertyChanged("BranchName");
            }
        }
        private string _BranchName;
        public string SummaryAsOnDate
        {
            get { return _SummaryAsOnDate; }
            set
            {
                if (string.Equals(_SummaryAsOnDate, value, StringComparison.Ordinal))
                {
                    return;
                }
                _SummaryAsOnDate = value;
                RaisePropertyChanged("SummaryAsOnDate");
            }
        }
        private string _SummaryAsOnDate;
        /// <summary>
        /// The constructor resets this to "" first; LoadReturnAckNo then overwrites it with the
        /// stored ack number, or with null when no status row matches.
        /// </summary>
        public string ReturnAckNo
        {
            get { return _ReturnAckNo; }
            set
            {
                if (string.Equals(_ReturnAckNo, value, StringComparison.Ordinal))
                {
                    return;
                }
                _ReturnAckNo = value;
                RaisePropertyChanged("ReturnAckNo");
            }
        }
        private string _ReturnAckNo;
        public string GstUserId
        {
            get { return _GstUserId; }
            set
            {
                if (string.Equals(_GstUserId, value, StringComparison.Ordinal))
                {
                    return;
                }
                _GstUserId = value;
                RaisePropertyChanged("GstUserId");
            }
        }
        private string _GstUserId;
        public string GstPassword
        {
            get { return _GstPassword; }
            set
            {
                if (string.Equals(_GstPassword, value, StringComparison.Ordinal))
                {
                    return;
                }
                _GstPassword = value;
                RaisePropertyChanged("GstPassword");
            }
        }
        private string _GstPassword;
        /// <summary>
        /// Holds either a read-only label for filed or submitted returns, or the raw stored status
        /// such as "Data Uploaded", or null when nothing is stored.
        /// </summary>
        public string ReturnStatus
        {
            get { return _ReturnStatus; }
            set
            {
                if (string.Equals(_ReturnStatus, value, StringComparison.Ordinal))
                {
                    return;
                }
                _ReturnStatus = value;
                RaisePropertyChanged("ReturnStatus");
            }
        }
        private string _ReturnStatus;
        /// <summary>
        /// Formatted as dd/MM/yyyy, so 5 March 2024 shows as "05/03/2024".
        /// </summary>
        public string ReturnDate
        {
            get { return _ReturnDate; }
            set
            {
                if (string.Equals(_ReturnDate, value, StringComparison.Ordinal))
                {
                    return;
                }
                _ReturnDate = value;
                RaisePropertyChanged("ReturnDate");
            }
        }
        private string _ReturnDate;
        /// <summary>
        /// The client's full record, read once in the constructor; GenerateJsonCompleted takes the
        /// client id and name for its log row from it.
        /// </summary>
        public TaxPayerInfo TPInformation
        {
            get { return _TPInformation; }
            set
            {
                if (object.Equals(_TPInformation, value))
                {
                    return;
                }
                _TPInformation = value;
                RaisePropertyChanged("TPInformation");
            }
        }
        private TaxPayerInfo _TPInformation;
        public string GSTPortalUserName
        {
            get { return _GSTPortalUserName; }
            set
            {
                if (string.Equals(_GSTPortalUserName, value, StringComparison.Ordinal))
                {
                    return;
                }
                _GSTPortalUserName = value;
                RaisePropertyChanged("GSTPortalUserName");
            }
        }
        private string _GSTPortalUserName;
        public string GSTPortalPassword
        {
            get { return _GSTPortalPassword; }
            set
            {
                if (string.Equals(_GSTPortalPassword, value, StringComparison.Ordinal))
                {
                    return;
                }
                _GSTPortalPassword = value;
                RaisePropertyChanged("GSTPortalPassword");
            }
        }
        private string _GSTPortalPassword;
        /// <summary>
        /// Per-year context, rebuilt on construction and by FYChanged, so anything bound to it must
        /// rebind after a year change.
        /// </summary>
        public ReturnStatusContext DatabaseReturnStatusContext
        {
            get { return _DatabaseReturnStatusContext; }
            set
            {
                if (object.Equals(_DatabaseReturnStatusContext, value))
                {
                    return;
                }
                _DatabaseReturnStatusContext = value;
                RaisePropertyChanged("DatabaseReturnStatusContext");
            }
        }
        private ReturnStatusContext _DatabaseReturnStatusContext;
        /// <summary>
        /// The constructor fixes this to "Saved Data"; no shown code changes it afterwards.
        /// </summary>
        public string ViewMode { get { return _ViewMode; } set { if (string.Equals(_ViewMode, value, StringComparison.Ordinal)) { return; } _ViewMode = value; RaisePropertyChanged("ViewMode"); } }
        private string _ViewMode;
        /// <summary>
        /// Per-year GSTR9 context; each rebuild replaces the instance, so state tracked by the
        /// previous context is not carried over.
        /// </summary>
        public GSTR9Context DatabaseContext
        {
            get { return _DatabaseContext; }
            set
            {
                if (object.Equals(_DatabaseContext, value))
                {
                    return;
                }
                _DatabaseContext = value;
                RaisePropertyChanged("DatabaseContext");
            }
        }
        private GSTR9Context _DatabaseContext;
        public GSTR1Context Gstr1DBContext
        {
            get { return _Gstr1DBContext; }
            set
            {
                if (object.Equals(_Gstr1DBContext, value))
                {
                    return;
                }
                _Gstr1DBContext = value;
                RaisePropertyChanged("Gstr1DBContext");
            }
        }
        private GSTR1Context _Gstr1DBContext;
        /// <summary>
        /// Always built from the "MASTER" connection string, independent of the selected year.
        /// </summary>
        public MasterContext SearchTaxPayerDBContext
        {
            get { return _SearchTaxPayerDBContext; }
            set
            {
                if (object.Equals(_SearchTaxPayerDBContext, value))
                {
                    return;
                }
                _SearchTaxPayerDBContext = value;
                RaisePropertyChanged("SearchTaxPayerDBContext");
            }
        }
        private MasterContext _SearchTaxPayerDBContext;
        /// <summary>
        /// Created last in the constructor, after the async loaders have started.
        /// GenerateJsonCompleted reads the GSTIN through null-conditional access, so a session
        /// without login details simply skips logging.
        /// </summary>
        public TPSession tpSession
        {
            get { return _tpSession; }
            set
            {
                if (object.Equals(_tpSession, value))
                {
                    return;
                }
                _tpSession = value;
                RaisePropertyChanged("tpSession");
            }
        }
        private TPSession _tpSession;
        /// <summary>
        /// True when filing actions are allowed. Full single-user and multi-user licenses always
        /// get true; other licenses depend on the demo usage count checked in the constructor.
        /// </summary>
        public bool LicenseVersion
        {
            get { return _LicenseVersion; }
            set
            {
                if (_LicenseVersion == value)
                {
                    return;
                }
                _LicenseVersion = value;
                RaisePropertyChanged("LicenseVersion");
            }
        }
        private bool _LicenseVersion;
        /// <summary>
        /// Always "03" followed by part of SelYear. It is copied into the API log rows written by
        /// GenerateJsonCompleted.
        /// </summary>
        public string FilingPeriod
        {
            get { return _FilingPeriod; }
            set { if (string.Equals(_FilingPeriod, value, StringComparison.Ordinal)) { return; } _FilingPeriod = value; RaisePropertyChanged("FilingPeriod"); }
        }
        private string _FilingPeriod;
        #endregion

        #region Constructor
        public GSTR9ViewModel(TPFormInfo tpfInfo)
        {
            try
            {

                Logger.Debug("Entered Constructor");


                // FormInfo must be set before anything else, because every query and loader below
                // filters by its TaxPayerID and SelYear.
                FormInfo = tpfInfo;

                // An empty month defaults to March. LoadReturnAckNo looks up its period name from
                // SelMonth, while the completion handlers always write the March name, so the two
                // match only when SelMonth is "03".
                if (string.IsNullOrEmpty(FormInfo.SelMonth))
                {
                    FormInfo.SelMonth = "03";
                }
                // Takes SelYear from index 5 onward. For a SelYear such as "2023-2024" that is
                // "2024", giving "032024". A null SelYear yields just "03", and a SelYear shorter
                // than five characters throws, which the outer catch logs and the rest of the
                // constructor is skipped.
                FilingPeriod = ("03" + FormInfo?.SelYear?.Substring(5)) ?? "";

                #region LicenseCheck

                if (App.LicenseVersion == App.LicenseTypes.SingleUser || App.LicenseVersion == App.LicenseTypes.Multiuser)
                {
                    LicenseVersion = true;
                }
                else
                {
                    LicenseVersion = false;


                    // An expired demo keeps LicenseVersion false with no query. Other licenses
                    // count successful "RETSAVE" or "GenerateJson" log rows for form "GSTR9"
                    // across all clients: up to 5 rows keeps actions enabled, and a sixth disables
                    // them. A database error leaves the false set just above.
                    if (App.LicenseVersion != App.LicenseTypes.DemoExpired)
                    {
                        try
                        {
                            using (MainContext dbMain = new MainContext())
                            {
                                var cnt = dbMain.dbApiTxnLog.Where(x => (x.ApiAction == "RETSAVE" || x.ApiAction == "GenerateJson") && x.FormNo == ("GSTR9") && x.IsSuccess == true).Count();
                                if (cnt <= 5)
                                {
                                    LicenseVersion = true;
                                }
                                else
                                {
                                    LicenseVersion = false;
                                }
                            }
                        }
                        catch
                        {

                        }
                    }
                }
                #endregion

                // Names longer than 20 characters are cut to their first 20 plus "..": a
                // 25-character name shows 20 characters then "..". A null TaxPayerName throws here
                // and aborts the constructor into the outer catch.
                if (FormInfo.TaxPayerName.Length > 20)
                {
                    Header = "GSTR9 - " + FormInfo.TaxPayerName.Substring(0, 20) + "..";
                }
                else
                {
                    Header = "GSTR9 - " + FormInfo.TaxPayerName;
                }

                ViewMode = "Saved Data";

                using (MainContext dbMain = new MainContext())
                {

                    signType = "DSC";
                    AuthSignatory = new ObservableCollection<ListAuthPersonItem>();


                    // Distinct works on whole rows, so two persons with the same name are both
                    // listed. The name is joined with single spaces, so a null or empty middle
                    // name leaves a double space.
                    var query3 = dbMain.dbAuthorizedPersons.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.AuthSignatoryFlag == true).Distinct().ToList();
                    foreach (var recItem in query3)
                    {
                        ListAuthPersonItem item = new ListAuthPersonItem();

                        item.Name = recItem.FirstName + " " + recItem.MiddleName + " " + recItem.LastName;
                        item.PAN = recItem.PAN;
                        item.Designation = recItem.Designation;
                        item.CityDistrict = recItem.District;

                        AuthSignatory.Add(item);

                    }
                    // These three lookups repeat the same default-person filter with no ordering,
                    // so if several persons are marked default each value comes from whichever row
                    // the database returns first.
                    AuthPersonName = dbMain.dbAuthorizedPersons.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.SetAsDefault == true).Select(x => x.FirstName + " " + x.MiddleName + " " + x.LastName).FirstOrDefault();
                    AuthPersonPAN = dbMain.dbAuthorizedPersons.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.SetAsDefault == true).Select(x => x.PAN).FirstOrDefault();
                    AuthPersonAadhaar = dbMain.dbAuthorizedPersons.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.SetAsDefault == true).Select(x => x.AadhaarNo).FirstOrDefault();

                    // Portal credentials are copied only when the client row exists; otherwise
                    // both properties keep their previous values.
                    var queryGSTREPS = dbMain.dbTaxPayerInfo.Where(x => x.TPClientId == FormInfo.TaxPayerID).Select(x => new { x.GSTPortalUserName, x.GSTPortalPassword }).FirstOrDefault();
                    if (queryGSTREPS != null)
                    {
                        GSTPortalUserName = queryGSTREPS.GSTPortalUserName;
                        GSTPortalPassword = queryGSTREPS.GSTPortalPassword;
                    }

                    BranchName = " " + dbMain.dbTaxPayerInfo.Where(x => x.TPClientId == FormInfo.TaxPayerID).Select(x => x.BranchName).FirstOrDefault();

                    TPInformation = dbMain.dbTaxPayerInfo.Where(x => x.TPClientId == FormInfo.TaxPayerID).FirstOrDefault();

                }

                ReturnAckNo = "";

                // These loaders are async void and are not awaited. Each runs synchronously up to
                // its first await and then finishes later, so the per-year contexts may still be
                // pending when the constructor returns.
                LoadReturnStatusData();
                LoadGSTR9Data();
                LoadReturnAckNo(null, null);

                // The session is created only after the loaders have been started, so it is not
                // available to their synchronous parts.
                tpSession = new TPSession(FormInfo.TaxPayerID);

                Logger.Debug("Exited Constructor");

            }
            catch (Exception ex)
            {
                // Any failure above leaves the view model partly initialised, with whatever
                // properties were set before the exception.
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Creates the master and GSTR9 contexts synchronously, then awaits the GSTR9 schema update
        /// before creating the GSTR1 context. Exceptions, including those raised after an await,
        /// land in the catch, because an async void method has no task to carry them to a caller.
        /// </summary>
        public async void LoadGSTR9Data()
        {

            try
            {
                Logger.Debug("Entered LoadGSTR9Data");

                SearchTaxPayerDBContext = new MasterContext(Shared.GetCnStrFor("MASTER"));

                DatabaseContext = new GSTR9Context(Shared.GetCnStrFor(FormInfo.SelYear));

                await GSTR9DBChanges.UpdateGstr9DBChanges(Shared.GetCnStrFor(FormInfo.SelYear), Shared.GetDBName(FormInfo.SelYear));

                Gstr1DBContext = new GSTR1Context(Shared.GetCnStrFor(FormInfo.SelYear));
                // The GSTR1 schema update is started without awaiting it, so the following delay
                // and the exit log do not wait for it to complete.
                GSTR1DBChanges.UpdateGstr1DBChanges(Shared.GetCnStrFor(FormInfo.SelYear), Shared.GetDBName(FormInfo.SelYear));
                await Task.Delay(10);

                Logger.Debug("Exited LoadGSTR9Data");

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Builds the return status context for the selected year; it completes its only real work
        /// before the short delay, so the context is set by the time the constructor continues.
        /// </summary>
        public async void LoadReturnStatusData()
        {
            try
            {
                Logger.Debug("Entered LoadReturnStatusData");

                DatabaseReturnStatusContext = new ReturnStatusContext(Shared.GetCnStrFor(FormInfo.SelYear));
                await Task.Delay(10);

                Logger.Debug("Exited LoadReturnStatusData");

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Rebuilds the master, GSTR9, GSTR1 and return status contexts for the year now held in FormInfo.SelYear.
        /// Errors are logged only, and earlier contexts stay in place.
        /// </summary>
        public async void FYChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                Logger.Debug("Entered FYChanged");

                // Unlike LoadGSTR9Data, this handler awaits each schema update before creating the
                // matching context, so the new contexts open only after both updates have
                // finished.
                SearchTaxPayerDBContext = new MasterContext(Shared.GetCnStrFor("MASTER"));

                await GSTR9DBChanges.UpdateGstr9DBChanges(Shared.GetCnStrFor(FormInfo.SelYear), Shared.GetDBName(FormInfo.SelYear));

                DatabaseContext = new GSTR9Context(Shared.GetCnStrFor(FormInfo.SelYear));

                await GSTR1DBChanges.UpdateGstr1DBChanges(Shared.GetCnStrFor(FormInfo.SelYear), Shared.GetDBName(FormInfo.SelYear));
                Gstr1DBContext = new GSTR1Context(Shared.GetCnStrFor(FormInfo.SelYear));
                // The return status context is rebuilt as well, but ReturnAckNo, ReturnStatus and
                // ReturnDate are not reloaded here.
                DatabaseReturnStatusContext = new ReturnStatusContext(Shared.GetCnStrFor(FormInfo.SelYear));


                Logger.Debug("Exited FYChanged");

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// The sender and event args are ignored, which lets the constructor call this with nulls.
        /// Three separate queries with the same filter and no ordering read the ack number, status
        /// and date, each taking the first matching row.
        /// </summary>
        public async void LoadReturnAckNo(object sender, EventArgs e)
        {

            try
            {
                using (MainContext dbMain = new MainContext())
                {
                    // Converts the month code to the period name that status rows store; an
                    // unmatched code gives null, which then matches only rows whose period is
                    // null.
                    string RetPeriod = SharedLists.MonthList.Where(x => x.Code == FormInfo.SelMonth).Select(x => x.Name).FirstOrDefault();

                    string ackno = await dbMain.dbRetFileStatus.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.RetPeriod == RetPeriod && x.FY == FormInfo.SelYear && x.FormNo == "GSTR-9").Select(x => x.AckNo).FirstOrDefaultAsync();
                    ReturnAckNo = ackno;

                    string status = await dbMain.dbRetFileStatus.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.RetPeriod == RetPeriod && x.FY == FormInfo.SelYear && x.FormNo == "GSTR-9").Select(x => x.Status).FirstOrDefaultAsync();
                    DateTime? dt = await dbMain.dbRetFileStatus.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.RetPeriod == RetPeriod && x.FY == FormInfo.SelYear && x.FormNo == "GSTR-9").Select(x => x.RetDate).FirstOrDefaultAsync();


                    // "Success" and "Submitted" are the values written by FileGstr9DataCompleted
                    // and SubmitGSTR9Completed, and they map to read-only labels. Any other
                    // status, including "Data Uploaded" or null, is shown unchanged.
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

                    // ReturnDate is assigned only when a date exists, so a row without one leaves
                    // any earlier ReturnDate on screen.
                    if (dt != null)
                    {
                        this.ReturnDate = dt != null ? ((DateTime)dt).ToString("dd/MM/yyyy") : null;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #endregion

        #region GenerateJson Events

        public async void GenerateJsonCompleted(object sender, EventArgs e)
        {
            try
            {
                // Only the Singleuser_AD license logs JSON generation. It is not SingleUser or
                // Multiuser, so its rows fall under the demo count the constructor checks.
                if (App.LicenseVersion == App.LicenseTypes.Singleuser_AD)
                {

                    // Logging is skipped when the session has no GSTIN, because the transaction id
                    // is built from the GSTIN's first four characters.
                    if (!string.IsNullOrEmpty(tpSession?.ApiLoginDetails?.GSTIN ?? ""))
                    {
                        try
                        {
                            using (MainContext dbMain = new MainContext())
                            {

                                EvviTo.Core.SharedModel.APITxnItem APIRig = new EvviTo.Core.SharedModel.APITxnItem();
                                // A null TPInformation throws here; the inner catch drops the log
                                // row without any error being logged.
                                APIRig.TPClientId = TPInformation.TPClientId;
                                APIRig.TPClientName = TPInformation.ClientName;
                                APIRig.ApiAction = "GenerateJson";
                                APIRig.ApiTitle = "GenerateJson";
                                APIRig.AppUserName = "Admin";
                                APIRig.ASPName = "DesktopApp";
                                APIRig.FilingPeriod = this.FilingPeriod;
                                APIRig.FormNo = "GSTR9";
                                APIRig.IsSuccess = true;
                                APIRig.TxnDateTime = System.DateTime.Now;
                                // The transaction id is "GalreRen", then the first four GSTIN
                                // characters, then a timestamp from "ddMMyHHmmssfff". The "y"
                                // specifier writes the year modulo 100 without padding: 5 March
                                // 2024 14:07:09.123 gives "05032414070 9123" without the space. A
                                // GSTIN shorter than four characters throws, and the inner catch
                                // drops the log entry silently.
                                APIRig.TxnID = "GalreRen" + tpSession?.ApiLoginDetails?.GSTIN?.Substring(0, 4) + System.DateTime.Now.ToString("ddMMyHHmmssfff");
                                dbMain.dbApiTxnLog.Add(APIRig);
                                await dbMain.SaveChangesAsync();


                            }
                        }
                        catch
                        {

                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        #endregion

        #region MosaicApi Events

        /// <summary>
        /// Runs when the upload call returns; a null result is ignored, and a result with IsSuccess
        /// not true writes nothing.
        /// </summary>
        public async void UploadDataCompleted(object sender, TxnRespWithTransAndRefID e)
        {
            try
            {
                if (e == null)
                {
                    return;
                }

                Logger.Debug("Entered UploadDataCompleted");

                if (e.IsSuccess == true)
                {
                    using (MainContext dbMain = new MainContext())
                    {
                        // The filing period is always March's name, independent of
                        // FormInfo.SelMonth, so every GSTR9 status row for a year shares one
                        // period key.
                        string strPeriod = SharedLists.MonthList.Where(t => t.Code == "03").Select(t => t.Name).FirstOrDefault();

                        // Upsert: the first row matching year, client, form and period is updated,
                        // otherwise a new one is inserted, so repeated uploads keep a single row
                        // per year and client.
                        var recentry1 = dbMain.dbRetFileStatus.Where(x => x.FY == FormInfo.SelYear && x.TPClientId == FormInfo.TaxPayerID && x.FormNo == "GSTR-9" && x.RetPeriod == strPeriod).FirstOrDefault();
                        bool isInsert = false;
                        if (recentry1 == null)
                        {
                            recentry1 = new EvviTo.Core.SharedModel.RetFileStatus();
                            isInsert = true;
                        }
                        recentry1.TPClientId = FormInfo.TaxPayerID;
                        recentry1.Status = "Data Uploaded";
                        // The ack number and date are cleared, because uploaded data is not yet
                        // filed; LoadReturnAckNo then shows "Data Uploaded" as the status.
                        recentry1.AckNo = "";
                        recentry1.FilingMode = "Online";
                        recentry1.FormNo = "GSTR-9";
                        recentry1.FY = FormInfo.SelYear;
                        recentry1.RetDate = null;
                        recentry1.RetPeriod = SharedLists.MonthList.Where(x => x.Code == "03").Select(x => x.Name).FirstOrDefault();

                        if (isInsert == true)
                        {
                            dbMain.dbRetFileStatus.Add(recentry1);
                        }
                        else
                        {
                            // The row was loaded through this same context, and marking it
                            // Modified makes the save write every column, not only the ones that
                            // changed.
                            dbMain.Entry(recentry1).State = System.Data.Entity.EntityState.Modified;
                        }

                        await dbMain.SaveChangesAsync();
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
        /// Same upsert as UploadDataCompleted, but with the status "Submitted", which
        /// LoadReturnAckNo shows as read-only. It runs only for a non-null result with IsSuccess
        /// true.
        /// </summary>
        public async void SubmitGSTR9Completed(object sender, TxnRespWithTransAndRefID e)
        {
            try
            {
                if (e == null) { return; }

                Logger.Debug("Entered SubmitGSTR9Completed");

                if (e.IsSuccess == true)
                {
                    using (MainContext dbMain = new MainContext())
                    {
                        string strPeriod = SharedLists.MonthList.Where(t => t.Code == "03").Select(t => t.Name).FirstOrDefault();
                        var recentry1 = dbMain.dbRetFileStatus.Where(x => x.FY == FormInfo.SelYear && x.TPClientId == FormInfo.TaxPayerID && x.FormNo == "GSTR-9" && x.RetPeriod == strPeriod).FirstOrDefault();
                        bool isInsert = false;
                        if (recentry1 == null)
                        {
                            recentry1 = new EvviTo.Core.SharedModel.RetFileStatus();
                            isInsert = true;
                        }

                        recentry1.TPClientId = FormInfo.TaxPayerID;
                        recentry1.Status = "Submitted";
                        // Submission also clears any ack number and date, so a row that was filed
                        // earlier loses them when it is submitted again.
                        recentry1.AckNo = "";
                        recentry1.FilingMode = "Online";
                        recentry1.FormNo = "GSTR-9";
                        recentry1.FY = FormInfo.SelYear;
                        recentry1.RetDate = null;
                        recentry1.RetPeriod = SharedLists.MonthList.Where(x => x.Code == "03").Select(x => x.Name).FirstOrDefault();

                        if (isInsert == true)
                        {
                            dbMain.dbRetFileStatus.Add(recentry1);
                        }
                        else
                        {
                            dbMain.Entry(recentry1).State = System.Data.Entity.EntityState.Modified;
                        }

                        await dbMain.SaveChangesAsync();

                    }
                }

                Logger.Debug("Exited SubmitGSTR9Completed");

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Unlike the other completion handlers, this one does not check IsSuccess; the presence of
        /// an ack number alone decides whether the filing is recorded.
        /// </summary>
        public async void FileGstr9DataCompleted(object sender, TxnRespWithRefAck e)
        {
            try
            {
                if (e == null) { return; }

                Logger.Debug("Entered FileGstr9DataCompleted");

                // Filing is recorded only when an ack number came back; a null or empty one writes
                // nothing.
                if (!string.IsNullOrEmpty(e.RefOrAckNo))
                {

                    using (MainContext dbMain = new MainContext())
                    {
                        string strPeriod = SharedLists.MonthList.Where(t => t.Code == "03").Select(t => t.Name).FirstOrDefault();
                        var recentry1 = dbMain.dbRetFileStatus.Where(x => x.FY == FormInfo.SelYear && x.TPClientId == FormInfo.TaxPayerID && x.FormNo == "GSTR-9" && x.RetPeriod == strPeriod).FirstOrDefault();
                        bool isInsert = false;
                        if (recentry1 == null)
                        {
                            recentry1 = new EvviTo.Core.SharedModel.RetFileStatus();
                            isInsert = true;
                        }

                        recentry1.TPClientId = FormInfo.TaxPayerID;
                        // "Success" with the returned ack number and the current local time marks
                        // the return as filed; LoadReturnAckNo shows it as "Return Filed (Read
                        // Only)" with that date.
                        recentry1.Status = "Success";
                        recentry1.AckNo = e.RefOrAckNo;
                        recentry1.FilingMode = "Online";
                        recentry1.FY = FormInfo.SelYear;
                        recentry1.FormNo = "GSTR-9";
                        recentry1.RetDate = DateTime.Now;
                        recentry1.RetPeriod = SharedLists.MonthList.Where(x => x.Code == "03").Select(x => x.Name).FirstOrDefault();

                        if (isInsert == true)
                        {
                            dbMain.dbRetFileStatus.Add(recentry1);
                        }
                        else
                        {
                            dbMain.Entry(recentry1).State = System.Data.Entity.EntityState.Modified;
                        }

                        await dbMain.SaveChangesAsync();
                    }

                }

                Logger.Debug("Exited FileGstr9DataCompleted");

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        #endregion

        #region WAPro Events

        /// <summary>
        /// Forwards a WhatsApp send request to the toolbox. The event args are placed in
        /// ToolboxViewModel.DataSource before the click is raised, because ToolBoxClick itself
        /// receives only the group item and FormInfo.
        /// </summary>
        public void SendWhatsApp(object sender, CiEntitySendWhatsAppMsgEventArgs e)
        {
            try
            {
                Logger.Debug("Entered SendWhatsApp");

                GroupViewItem vgroupDCR = new GroupViewItem();
                // The group item is created only to carry this text, which is what the toolbox
                // click receives to pick the action.
                vgroupDCR.Text = "Send WAPro Msg With DataSource";

                ToolboxViewModel.DataSource = e;
                ToolboxViewModel.ToolBoxClick(vgroupDCR, FormInfo);

                Logger.Debug("Exited SendWhatsApp");

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        #endregion

    }
}
