/*
 * Backs a GSTR-4 annual return workspace for one taxpayer. The constructor works out whether
 * saving is allowed under the licence, loads authorized signatories, portal credentials and
 * taxpayer details from the main database, and opens data contexts for the selected financial
 * year. Return status, acknowledgement number and filing date come from the return-file-status
 * table, from rows of either GSTR-4 or GSTR-4X for the period named by the selected month. Upload,
 * filing and JSON-generation handlers write back to that table or to the API transaction log, and
 * those log rows feed the count the constructor checks on later opens. Every method body sits in
 * try/catch, so a failure is logged or swallowed and leaves the properties at their earlier
 * values.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Controls;
using System;
using System.Linq;
using System.Windows;
using Caliburn.Micro;

using Syncfusion.Windows.Tools.Controls;
using EvviTo.Core;
using RestSharp;
using EvviTo.Controls;
using EvviTo.Controls.Common;
using GenerateUDIN;
using System.Data;
using System.Data.Entity;
using TaxPro.Update;
using System.Diagnostics;
using Newtonsoft.Json;
using EvviTo.API;
using EvviTo.Controls.Web;
using MySql.Data.MySqlClient;
using Syncfusion.XlsIO;
using Microsoft.Win32.TaskScheduler;
using static EvviTo.Core.SharedModel;
using Newtonsoft.Json.Linq;
using PrideTor;
using EvviTo.Controls.GSTR;
using Syncfusion.Pdf.Grid;
using LorlaBex;

namespace EvviTo
{
    /// <summary>
    /// Workspace view model whose properties are bound by the view. FormInfo, Header and
    /// ToolboxViewModel come from the base class and must be usable before the constructor reads
    /// them.
    /// </summary>
    class GSTR4AnnualViewModel : Workspace
    {
        /// <summary>
        /// Shared by all instances, and keyed to this type so its log lines can be told apart from
        /// other workspaces.
        /// </summary>
        private static NLogLogger Logger = new NLogLogger(typeof(GSTR4AnnualViewModel));
        #region ViewModel Properties

        /// <summary>
        /// Defaults to "DSC" in the constructor. Like the other string properties below, its setter
        /// compares with ordinal equality and raises a change notification only when the value
        /// really changes, so bindings are not refreshed needlessly.
        /// </summary>
        string _SignType;
        public string signType
        {
            get { return _SignType; }
            set
            {
                if (string.Equals(_SignType, value, StringComparison.Ordinal))
                    return;

                _SignType = value;
                RaisePropertyChanged("signType");
            }
        }
        /// <summary>
        /// Replaced as a whole collection in the constructor, so a binding to it sees one change
        /// notification and not one per added item.
        /// </summary>
        private ObservableCollection<ListCodeItem> _AuthSignatory;
        public ObservableCollection<ListCodeItem> AuthSignatory
        {
            get { return _AuthSignatory; }
            set
            {
                if (Equals(_AuthSignatory, value)) return;

                _AuthSignatory = value;
                RaisePropertyChanged("AuthSignatory");
            }
        }
        /// <summary>
        /// These three fields hold the single person marked as the default signatory. If no such
        /// person exists, all three are null.
        /// </summary>
        private string _AuthPersonAadhaar;
        public string AuthPersonAadhaar
        {
            get { return _AuthPersonAadhaar; }
            set
            {
                if (string.Equals(_AuthPersonAadhaar, value, StringComparison.Ordinal)) return;
                _AuthPersonAadhaar = value;
                RaisePropertyChanged("AuthPersonAadhaar");
            }
        }


        private string _AuthPersonPAN;
        public string AuthPersonPAN
        {
            get { return _AuthPersonPAN; }
            set
            {
                if (string.Equals(_AuthPersonPAN, value, StringComparison.Ordinal)) return;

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
                if (string.Equals(_AuthPersonName, value, StringComparison.Ordinal)) return;

                _AuthPersonName = value;
                RaisePropertyChanged("AuthPersonName");
            }
        }
        private string _BranchName;
        public string BranchName
        {
            get { return _BranchName; }
            set
            {
                if (string.Equals(_BranchName, value, StringComparison.Ordinal)) return;

                _BranchName = value;
                RaisePropertyChanged("BranchName");
            }
        }

        private string _SummaryAsOnDate;
        public string SummaryAsOnDate
        {
            get { return _SummaryAsOnDate; }
            set
            {
                if (string.Equals(_SummaryAsOnDate, value, StringComparison.Ordinal)) return;

                _SummaryAsOnDate = value;
                RaisePropertyChanged("SummaryAsOnDate");
            }
        }

        /// <summary>
        /// Cleared to empty in the constructor, then filled by LoadReturnAckNo from the first
        /// matching return-file-status row. It keeps the empty value when no row matches.
        /// </summary>
        private string _ReturnAckNo;
        public string ReturnAckNo
        {
            get { return _ReturnAckNo; }
            set
            {
                if (string.Equals(_ReturnAckNo, value, StringComparison.Ordinal)) return;

                _ReturnAckNo = value;
                RaisePropertyChanged("ReturnAckNo");
            }
        }
        private string _GstUserId;
        public string GstUserId
        {
            get { return _GstUserId; }
            set
            {
                if (string.Equals(_GstUserId, value, StringComparison.Ordinal)) return;

                _GstUserId = value;
                RaisePropertyChanged("GstUserId");
            }
        }
        private string _GstPassword;
        public string GstPassword
        {
            get { return _GstPassword; }
            set
            {
                if (string.Equals(_GstPassword, value, StringComparison.Ordinal)) return;

                _GstPassword = value;
                RaisePropertyChanged("GstPassword");
            }
        }
        /// <summary>
        /// Holds the raw stored status, except that "Success" and "Submitted" are rewritten as
        /// read-only labels by LoadReturnAckNo.
        /// </summary>
        private string _ReturnStatus;
        public string ReturnStatus
        {
            get { return _ReturnStatus; }
            set
            {
                if (string.Equals(_ReturnStatus, value, StringComparison.Ordinal)) return;

                _ReturnStatus = value;
                RaisePropertyChanged("ReturnStatus");
            }
        }
        /// <summary>
        /// Text in day/month/four-digit-year form. It is set only when the stored return date is
        /// present.
        /// </summary>
        private string _ReturnDate;
        public string ReturnDate
        {
            get { return _ReturnDate; }
            set
            {
                if (string.Equals(_ReturnDate, value, StringComparison.Ordinal)) return;

                _ReturnDate = value;
                RaisePropertyChanged("ReturnDate");
            }
        }
        /// <summary>
        /// Full taxpayer record for the client. GenerateJsonCompleted reads its client id and name
        /// when writing log rows.
        /// </summary>
        private TaxPayerInfo _TPInformation;
        public TaxPayerInfo TPInformation
        {
            get { return _TPInformation; }
            set
            {
                if (Equals(_TPInformation, value)) return;

                _TPInformation = value;
                RaisePropertyChanged("TPInformation");
            }
        }


        /// <summary>
        /// Filled from the taxpayer record only when a record for the client exists. Otherwise both
        /// properties stay null.
        /// </summary>
        private string _GSTPortalUserName;
        public string GSTPortalUserName
        {
            get { return _GSTPortalUserName; }
            set
            {
                if (string.Equals(_GSTPortalUserName, value, StringComparison.Ordinal)) return;

                _GSTPortalUserName = value;
                RaisePropertyChanged("GSTPortalUserName");
            }
        }
        private string _GSTPortalPassword;
        public string GSTPortalPassword
        {
            get { return _GSTPortalPassword; }
            set
            {
                if (string.Equals(_GSTPortalPassword, value, StringComparison.Ordinal)) return;

                _GSTPortalPassword = value;
                RaisePropertyChanged("GSTPortalPassword");
            }
        }

        /// <summary>
        /// Context for the selected year, built with the connection string for FormInfo.SelYear.
        /// FYChanged replaces it with a new instance for the new year.
        /// </summary>
        public ReturnStatusContext _DatabaseReturnStatusContext;
        public ReturnStatusContext DatabaseReturnStatusContext
        {
            get { return _DatabaseReturnStatusContext; }
            set
            {
                if (Equals(_DatabaseReturnStatusContext, value)) return;

                _DatabaseReturnStatusContext = value;
                RaisePropertyChanged("DatabaseReturnStatusContext");
            }
        }

        private string _ViewMode;
        public string ViewMode
        {
            get { return _ViewMode; }
            set
            {
                if (string.Equals(_ViewMode, value, StringComparison.Ordinal)) return;
                _ViewMode = value;
                RaisePropertyChanged("ViewMode");
            }
        }

        /// <summary>
        /// Main year-specific context. Like the GSTR-4A and CMP-08 contexts below, it is rebuilt by
        /// LoadGSTR4AnnualData and again by FYChanged.
        /// </summary>
        public GSTR4AnnualContext _DatabaseContext;
        public GSTR4AnnualContext DatabaseContext
        {
            get { return _DatabaseContext; }
            set
            {
                if (Equals(_DatabaseContext, value)) return;
                _DatabaseContext = value;
                RaisePropertyChanged("DatabaseContext");
            }
        }

        /// <summary>
        /// Built once from the "MASTER" connection string. FYChanged leaves it alone because that
        /// string does not depend on the year.
        /// </summary>
        public MasterContext _SearchTaxPayerDBContext;
        public MasterContext SearchTaxPayerDBContext
        {
            get { return _SearchTaxPayerDBContext; }
            set
            {
                if (Equals(_SearchTaxPayerDBContext, value)) return;
                _SearchTaxPayerDBContext = value;
                RaisePropertyChanged("SearchTaxPayerDBContext");
            }
        }

        public CMP08Context _DatabaseContextCmp08;
        public CMP08Context DatabaseContextCmp08
        {
            get { return _DatabaseContextCmp08; }
            set
            {
                if (Equals(_DatabaseContextCmp08, value)) return;
                _DatabaseContextCmp08 = value;
                RaisePropertyChanged("DatabaseContextCmp08");
            }
        }


        public GSTR4AContext _DatabaseContextGstr4A;
        public GSTR4AContext DatabaseContextGstr4A
        {
            get { return _DatabaseContextGstr4A; }
            set
            {
                if (Equals(_DatabaseContextGstr4A, value)) return;
                _DatabaseContextGstr4A = value;
                RaisePropertyChanged("DatabaseContextGstr4A");
            }
        }

        /// <summary>
        /// Created at the end of the constructor for the taxpayer id. GenerateJsonCompleted reads
        /// the GSTIN from its login details, and with no login details it writes no log row.
        /// </summary>
        TPSession _TPSession;
        public TPSession tpSession
        {
            get { return _TPSession; }
            set
            {
                if (Equals(_TPSession, value)) return;
                _TPSession = value;
                RaisePropertyChanged("tpSession");
            }
        }
        /// <summary>
        /// True for single-user and multi-user licences. For other licence types it is true only
        /// while the count of successful GSTR4X save or generate log entries is five or fewer.
        /// </summary>
        private bool _LicenseVersion;
        public bool LicenseVersion
        {
            get { return _LicenseVersion; }
            set
            {
                if (_LicenseVersion == value) return;

                _LicenseVersion = value;
                RaisePropertyChanged("LicenseVersion");
            }
        }

        /// <summary>
        /// Set to "03" followed by the part of SelYear after its fifth character.
        /// GenerateJsonCompleted copies it into log rows.
        /// </summary>
        private string _FilingPeriod;
        public string FilingPeriod
        {
            get { return _FilingPeriod; }
            set
            {
                if (string.Equals(_FilingPeriod, value, StringComparison.Ordinal)) return;
                _FilingPeriod = value;
                RaisePropertyChanged("FilingPeriod");
            }
        }

        #endregion Properties
        #region Constructor

        /// <summary>
        /// Runs every load step in order within one try block. An exception at any point, for
        /// example a null TaxPayerName, is logged, and the steps after it are skipped.
        /// </summary>
        public GSTR4AnnualViewModel(TPFormInfo tpfInfo)
        {
            try
            {
                Logger.Debug("Entered Constructor");
                FormInfo = tpfInfo;

                // An empty month falls back to "03". Every later period lookup goes through
                // SharedLists.MonthList with this code, so it must never be empty.
                if (string.IsNullOrEmpty(FormInfo.SelMonth))
                {
                    FormInfo.SelMonth = "03";
                }

                // Substring(5) drops the first five characters of the year text. For a
                // nine-character year string, the last four characters follow "03". A null SelYear
                // gives null, and concatenating null yields just "03".
                FilingPeriod = ("03" + FormInfo?.SelYear?.Substring(5)) ?? "";

                // Full licences skip the usage check entirely. Every other type starts from false
                // and can only be raised to true below.
                if ((App.LicenseVersion == App.LicenseTypes.SingleUser) || (App.LicenseVersion == App.LicenseTypes.Multiuser))
                {
                    LicenseVersion = true;
                }
                else
                {
                    LicenseVersion = false;
                    // An expired demo stays false without a database query. If the query throws,
                    // the empty catch also leaves it false.
                    if (App.LicenseVersion != App.LicenseTypes.DemoExpired)
                    {
                        try
                        {
                            using (var db = new MainContext())
                            {
                                // Counts successful GSTR4X log rows for the three actions. Four or
                                // five rows still allow saving, and a sixth turns it off. Each
                                // JSON generation under a desktop-only licence adds one such row,
                                // in GenerateJsonCompleted.
                                if ((from x in db.dbApiTxnLog
                                     where (x.ApiAction == "RETSAVE" || x.ApiAction == "GenerateJson" || x.ApiAction == "SAVE4X")
                                     && (x.FormNo == "GSTR4X")
                                     && (x.IsSuccess == true)
                                     select x).Count() <= 5)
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

                // Keeps the tab title short. A 25-character name shows its first 20 characters
                // plus "..", while a name of 20 characters or fewer shows in full.
                if (FormInfo.TaxPayerName.Length > 20)
                {
                    Header = "GSTR4 - " + FormInfo.TaxPayerName.Substring(0, 20) + "..";
                }
                else
                {
                    Header = "GSTR4 - " + FormInfo.TaxPayerName;
                }

                // Starts the view on saved data rather than data fetched from the portal.
                ViewMode = "Saved Data";

                using (var db = new MainContext())
                {
                    #region SignType
                    signType = "DSC";
                    #endregion

                    #region AuthSignatory
                    AuthSignatory = new ObservableCollection<ListCodeItem>();
                    // Only people flagged as authorized signatories for this client are listed.
                    // Distinct removes rows that are duplicated as whole rows.
                    var asp = db.dbAuthorizedPersons.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.AuthSignatoryFlag == true).Distinct().ToList();
                    foreach (var authperson in asp)
                    {
                        ListCodeItem newItem = new ListCodeItem();
                        // Joins the three name parts with single spaces, so an empty middle name
                        // leaves a double space. The PAN serves as the item code.
                        newItem.Name = authperson.FirstName + " " + authperson.MiddleName + " " + authperson.LastName;
                        newItem.Code = authperson.PAN;
                        AuthSignatory.Add(newItem);
                    }
                    // Three separate queries each take the first default person. If several are
                    // marked default, the database decides the order, so the three values are only
                    // consistent when the order is the same each time.
                    AuthPersonName = (db.dbAuthorizedPersons.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.SetAsDefault == true).Select(x => x.FirstName + " " + x.MiddleName + " " + x.LastName).FirstOrDefault()); ;
                    AuthPersonPAN = (db.dbAuthorizedPersons.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.SetAsDefault == true).Select(x => x.PAN).FirstOrDefault());
                    AuthPersonAadhaar = (db.dbAuthorizedPersons.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.SetAsDefault == true).Select(x => x.AadhaarNo).FirstOrDefault());
                    #endregion

                    // Projects only the two credential columns, so the whole taxpayer row is not
                    // loaded just to read them.
                    var info = db.dbTaxPayerInfo.Where(x => x.TPClientId == FormInfo.TaxPayerID)
                                                .Select(x => new { x.GSTPortalUserName, x.GSTPortalPassword })
                                                .FirstOrDefault();
                    if (info != null)
                    {
                        GSTPortalUserName = info.GSTPortalUserName;
                        GSTPortalPassword = info.GSTPortalPassword;
                    }

                    // A space is always prefixed. When no branch name exists, the result is a
                    // single space rather than null.
                    BranchName = " " + (db.dbTaxPayerInfo.Where(x => x.TPClientId == FormInfo.TaxPayerID).Select(x => x.BranchName).FirstOrDefault());
                    TPInformation = db.dbTaxPayerInfo.Where(x => x.TPClientId == FormInfo.TaxPayerID).FirstOrDefault();
                }

                // Cleared before LoadReturnAckNo runs, so values from an earlier state do not show
                // while the query is in flight.
                ReturnAckNo = "";
                ReturnDate = "";

                #region Return Status
                // This async void method runs synchronously until its first await. The status
                // context is therefore assigned before the constructor moves on, and only the
                // logging after the delay runs later.
                LoadReturnStatusData();
                #endregion

                #region GSTR4 Annual Initialization
                // Like the step above, it creates its contexts synchronously before the delay.
                // After this line the year-specific contexts can be used.
                LoadGSTR4AnnualData();
                #endregion

                // Called directly with null arguments; the sender and event args are not read. Its
                // database awaits mean that ReturnAckNo, ReturnStatus and ReturnDate may be filled
                // only after the constructor has returned.
                LoadReturnAckNo(null, null);

                // Created last, so it depends on the taxpayer id alone and none of the earlier
                // steps need it.
                tpSession = new TPSession(FormInfo.TaxPayerID);

                Logger.Debug("Exited Constructor");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Opens the master context and the three year-specific contexts. Between creating the
        /// GSTR-4 annual context and the other two, it runs CMP08DBChanges for the year's database.
        /// </summary>
        public async void LoadGSTR4AnnualData()
        {
            try
            {
                Logger.Debug("Entered LoadGSTR4AnnualData");
                SearchTaxPayerDBContext = new MasterContext(Shared.GetCnStrFor("MASTER"));
                DatabaseContext = new GSTR4AnnualContext(Shared.GetCnStrFor(FormInfo.SelYear));
                // Takes both the connection string and the database name for the selected year,
                // and runs before the CMP-08 and GSTR-4A contexts are built on that database.
                CMP08DBChanges.UpdateCmp08DBChanges(Shared.GetCnStrFor(FormInfo.SelYear),
                                                    Shared.GetDBName(FormInfo.SelYear));
                DatabaseContextGstr4A = new GSTR4AContext(Shared.GetCnStrFor(FormInfo.SelYear));
                DatabaseContextCmp08 = new CMP08Context(Shared.GetCnStrFor(FormInfo.SelYear));
                // The only await. Everything above it runs synchronously on the caller's thread.
                await System.Threading.Tasks.Task.Delay(10);
                Logger.Debug("Exited LoadGSTR4AnnualData");
            }
            catch (Exception ex) { Logger.Error(ex); }
        }

        /// <summary>
        /// Creates the return-status context for the selected year. Being async void, its errors
        /// cannot reach the caller, so they are logged here.
        /// </summary>
        public async void LoadReturnStatusData()
        {
            try
            {
                Logger.Debug("Entered LoadReturnStatusData");
                DatabaseReturnStatusContext = new ReturnStatusContext(Shared.GetCnStrFor(FormInfo.SelYear));
                await System.Threading.Tasks.Task.Delay(10);
                Logger.Debug("Exited LoadReturnStatusData");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Looks up the filing record for the month selected in FormInfo. It accepts either form
        /// number, so a period filed under GSTR-4 or GSTR-4X is found. Its event-handler signature
        /// lets it also be wired to refresh the status after an action.
        /// </summary>
        public async void LoadReturnAckNo(object sender, EventArgs e)
        {
            try
            {
                using (var db1 = new MainContext())
                {
                    // Converts the month code into the period name stored in the table. An unknown
                    // code gives null, and then no rows match.
                    string RetPeriod = SharedLists.MonthList.Where(x => x.Code == FormInfo.SelMonth).Select(x => x.Name).FirstOrDefault();
                    // The acknowledgement, status and date each come from a separate query with
                    // the same filter. When more than one row matches, they are read from
                    // whichever row comes first for each query.
                    ReturnAckNo = await db1.dbRetFileStatus.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.RetPeriod == RetPeriod && x.FY == FormInfo.SelYear && (x.FormNo == "GSTR-4" || x.FormNo == "GSTR-4X")).Select(x => x.AckNo).FirstOrDefaultAsync();
                    string status = await db1.dbRetFileStatus.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.RetPeriod == RetPeriod && x.FY == FormInfo.SelYear && (x.FormNo == "GSTR-4" || x.FormNo == "GSTR-4X")).Select(x => x.Status).FirstOrDefaultAsync();
                    DateTime? retDate = await db1.dbRetFileStatus.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.RetPeriod == RetPeriod && x.FY == FormInfo.SelYear && (x.FormNo == "GSTR-4" || x.FormNo == "GSTR-4X")).Select(x => x.RetDate).FirstOrDefaultAsync();

                    // "Success" and "Submitted" get read-only labels. Any other value, including
                    // "Data Uploaded" or null, is shown as stored.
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

                    // With no stored date, ReturnDate keeps its current value, which is the empty
                    // string after the constructor.
                    if (retDate != null)
                    {
                        ReturnDate = retDate?.ToString("dd/MM/yyyy");
                    }

                    
                    return;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }


        /// <summary>
        /// An empty or null acknowledgement number records nothing.
        /// </summary>
        public async void FileGstr4AnnualDataCompleted(object sender, TxnRespWithRefAck e)
        {
            try
            {
                // A null result leaves the stored status unchanged and skips even the entry log
                // line.
                if (e == null) return;
                Logger.Debug("Entered FileGstr4AnnualDataCompleted");
                if (!string.IsNullOrEmpty(e.RefOrAckNo))
                {
                    using (var db = new MainContext())
                    {
                        string strPeriod = SharedLists.MonthList.Where(t => t.Code == FormInfo.SelMonth)?.Select(t => t.Name).FirstOrDefault();
                        // Looks for an existing row with GSTR-4X only. A period recorded only
                        // under GSTR-4 therefore gets a second, new row rather than an updated
                        // one.
                        var rfs = db.dbRetFileStatus.Where(x => x.FY == FormInfo.SelYear && x.TPClientId == FormInfo.TaxPayerID && x.FormNo == "GSTR-4X" && x.RetPeriod == strPeriod).FirstOrDefault();
                        bool newrec = false;
                        if (rfs == null)
                        {
                            rfs = new RetFileStatus();
                            newrec = true;
                        }
                        // Every field is overwritten whether the row is new or existing. This
                        // turns a "Data Uploaded" row into "Success", with this acknowledgement
                        // and the current local time.
                        rfs.TPClientId = FormInfo.TaxPayerID;
                        rfs.Status = "Success";
                        rfs.AckNo = e.RefOrAckNo;
                        rfs.FilingMode = "Online";
                        rfs.FY = FormInfo.SelYear;
                        rfs.FormNo = "GSTR-4X";
                        rfs.RetDate = DateTime.Now;
                        rfs.RetPeriod = SharedLists.MonthList.Where(x => x.Code == FormInfo.SelMonth).Select(x => x.Name).FirstOrDefault();
                        if (newrec)
                        {
                            db.dbRetFileStatus.Add(rfs);
                        }
                        else
                        {

                            // Marks the whole entity as modified, so every column is written and
                            // not only those whose values differ.
                            db.Entry(rfs).State = System.Data.Entity.EntityState.Modified;
                        }
                        await db.SaveChangesAsync();
                    }
                }
                Logger.Debug("Exited FileGstr4AnnualDataCompleted");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Logs one successful GenerateJson transaction for desktop-only licences when the session
        /// has a GSTIN. These rows count toward the limit of five that the constructor checks for
        /// other licence types.
        /// </summary>
        public async void GenerateJsonCompleted(object sender, EventArgs e)
        {
            try
            {

                // Other licence types write nothing here.
                if (App.LicenseVersion == App.LicenseTypes.OnlyDesktopUser)
                {
                    // A null session or missing login details collapse to an empty string, which
                    // skips logging.
                    if (!string.IsNullOrEmpty(tpSession?.ApiLoginDetails?.GSTIN ?? ""))
                    {
                        try
                        {
                            using (var db = new MainContext())
                            {
                                APITxnItem apiCallItem = new APITxnItem();
                                apiCallItem.TPClientId = TPInformation.TPClientId;
                                apiCallItem.TPClientName = TPInformation.ClientName;
                                apiCallItem.ApiAction = "GenerateJson";
                                apiCallItem.ApiTitle = "GenerateJson";
                                apiCallItem.AppUserName = "Admin";
                                apiCallItem.ASPName = "DesktopApp";
                                apiCallItem.FilingPeriod = FilingPeriod;
                                apiCallItem.FormNo = "GSTR4X";
                                apiCallItem.IsSuccess = true;
                                apiCallItem.TxnDateTime = DateTime.Now;
                                // Built from a fixed prefix, the first four GSTIN characters and a
                                // timestamp down to milliseconds. The "y" specifier gives the year
                                // without century and without padding, so the id length can vary.
                                // A GSTIN shorter than four characters throws, and the inner catch
                                // swallows it.
                                apiCallItem.TxnID = "TaxPro" + tpSession?.ApiLoginDetails?.GSTIN?.Substring(0, 4) + DateTime.Now.ToString("ddMMyHHmmssfff");
                                db.dbApiTxnLog.Add(apiCallItem);
                                await db.SaveChangesAsync();
                                return;
                            }
                        }
                        catch
                        {
                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Records that data reached the portal without filing. It runs only when the result
        /// reports success.
        /// </summary>
        public async void UploadDataCompleted(object sender, TxnRespWithTransAndRefID e)
        {
            try
            {
                if (e == null) return;
                Logger.Debug("Entered UploadDataCompleted");
                if (e.IsSuccess)
                {
                    using (var db = new MainContext())
                    {
                        string strPeriod = SharedLists.MonthList.Where(t => t.Code == FormInfo.SelMonth)?.Select(t => t.Name).FirstOrDefault();
                        // Matches either form number, then rewrites the form number to GSTR-4X, so
                        // an existing GSTR-4 row for the period is converted in place.
                        var rfs = db.dbRetFileStatus.Where(x => x.FY == FormInfo.SelYear && x.TPClientId == FormInfo.TaxPayerID && (x.FormNo == "GSTR-4" || x.FormNo == "GSTR-4X") && x.RetPeriod == strPeriod).FirstOrDefault();
                        bool newrec = false;
                        if (rfs == null)
                        {
                            rfs = new RetFileStatus();
                            newrec = true;
                        }
                        rfs.TPClientId = FormInfo.TaxPayerID;
                        // Clears the acknowledgement and the return date. After this,
                        // LoadReturnAckNo shows "Data Uploaded" and keeps any earlier ReturnDate
                        // text, because a null date does not overwrite it.
                        rfs.Status = "Data Uploaded";
                        rfs.AckNo = "";
                        rfs.FilingMode = "Online";
                        rfs.FormNo = "GSTR-4X";
                        rfs.FY = FormInfo.SelYear;
                        rfs.RetDate = null;
                        rfs.RetPeriod = SharedLists.MonthList.Where(x => x.Code == FormInfo.SelMonth).Select(x => x.Name).FirstOrDefault();
                        if (newrec)
                        {
                            db.dbRetFileStatus.Add(rfs);
                        }
                        else
                        {
                            db.Entry(rfs).State = System.Data.Entity.EntityState.Modified;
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

        #region CIMainViewModel Shared Events for ChromeTabs

        /// <summary>
        /// Builds a challan model from the balance payable that the event supplies and passes it to
        /// the toolbox along with the form info. The toolbox receives the item text set on
        /// toolitem.
        /// </summary>
        public void ChallanThroughChrome(object sender, CiEntityBalanceTaxPayableEventArgs e)
        {
            try
            {
                Logger.Debug("Entered ChallanThroughChrome");
                GroupViewItem toolitem = new GroupViewItem();
                toolitem.Text = "Login with DataSource";
                ChallanPMT06Model shareentity = new ChallanPMT06Model()
                {

                };
                // Copies 24 amounts, six components for each of four tax heads. Any missing amount
                // becomes zero. If the event has no data source, an empty challan model is still
                // passed on.
                var sharedEntity = e.EntityBalanceTaxPayableDataSource;
                if (sharedEntity != null)
                {
                    shareentity.IgstTax = (sharedEntity?.IgstTaxPayable ?? 0);
                    shareentity.IgstInterest = (sharedEntity?.IgstInterestPayable ?? 0);
                    shareentity.IgstPenalty = (sharedEntity?.IgstPenaltyPayable ?? 0);
                    shareentity.IgstOthers = (sharedEntity?.IgstOthersPayable ?? 0);
                    shareentity.IgstFee = (sharedEntity?.IgstLateFeePayable ?? 0);
                    shareentity.IgstTotal = (sharedEntity?.IgstTotalPayable ?? 0);
                    shareentity.CgstTax = (sharedEntity?.CgstTaxPayable ?? 0);
                    shareentity.CgstInterest = (sharedEntity?.CgstInterestPayable ?? 0);
                    shareentity.CgstPenalty = (sharedEntity?.CgstPenaltyPayable ?? 0);
                    shareentity.CgstOthers = (sharedEntity?.CgstOthersPayable ?? 0);
                    shareentity.CgstFee = (sharedEntity?.CgstLateFeePayable ?? 0);
                    shareentity.CgstTotal = (sharedEntity?.CgstTotalPayable ?? 0);
                    shareentity.SgstTax = (sharedEntity?.SgstTaxPayable ?? 0);
                    shareentity.SgstInterest = (sharedEntity?.SgstInterestPayable ?? 0);
                    shareentity.SgstPenalty = (sharedEntity?.SgstPenaltyPayable ?? 0);
                    shareentity.SgstOthers = (sharedEntity?.SgstOthersPayable ?? 0);
                    shareentity.SgstFee = (sharedEntity?.SgstLateFeePayable ?? 0);
                    shareentity.SgstTotal = (sharedEntity?.SgstTotalPayable ?? 0);
                    shareentity.CessTax = (sharedEntity?.CessTaxPayable ?? 0);
                    shareentity.CessInterest = (sharedEntity?.CessInterestPayable ?? 0);
                    shareentity.CessPenalty = (sharedEntity?.CessPenaltyPayable ?? 0);
                    shareentity.CessOthers = (sharedEntity?.CessOthersPayable ?? 0);
                    shareentity.CessFee = (sharedEntity?.CessLateFeePayable ?? 0);
                    shareentity.CessTotal = (sharedEntity?.CessTotalPayable ?? 0);
                }
                // DataSource has to be set before ToolBoxClick so that the toolbox sees this
                // challan when it handles the click.
                ToolboxViewModel.DataSource = shareentity;
                ToolboxViewModel.ToolBoxClick(toolitem, FormInfo);
                Logger.Debug("Exited ChallanThroughChrome");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Expects FormInfo.SelYear to already hold the newly selected year. It rebuilds every
        /// year-specific context and reruns the CMP-08 database update. It does not reload the
        /// return status or the acknowledgement number.
        /// </summary>
        public void FYChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                Logger.Debug("Entered FYChanged");
                // Old context instances are just replaced, and bindings refresh through each
                // property's change notification.
                DatabaseContext = new GSTR4AnnualContext(Shared.GetCnStrFor(FormInfo.SelYear));
                DatabaseContextGstr4A = new GSTR4AContext(Shared.GetCnStrFor(FormInfo.SelYear));
                DatabaseContextCmp08 = new CMP08Context(Shared.GetCnStrFor(FormInfo.SelYear));
                DatabaseReturnStatusContext = new ReturnStatusContext(Shared.GetCnStrFor(FormInfo.SelYear));
                CMP08DBChanges.UpdateCmp08DBChanges(Shared.GetCnStrFor(FormInfo.SelYear),
                                                    Shared.GetDBName(FormInfo.SelYear));
                Logger.Debug("Exited FYChanged");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Passes the event args themselves to the toolbox as its data source, then triggers the
        /// message action through a toolbox item.
        /// </summary>
        public void SendWhatsApp(object sender, CiEntitySendWhatsAppMsgEventArgs e)
        {
            try
            {
                Logger.Debug("Entered SendWhatsApp");
                GroupViewItem toolitem = new GroupViewItem();
                toolitem.Text = "Send WAPro Msg With DataSource";
                // Set before the click so the toolbox handler can read the message details.
                ToolboxViewModel.DataSource = e;
                ToolboxViewModel.ToolBoxClick(toolitem, FormInfo);
                Logger.Debug("Exited SendWhatsApp");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #endregion CIMainViewModel Shared Events for ChromeTabs
        #endregion Constructor
    }
}
