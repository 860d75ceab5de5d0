/*
 * Backs a GSTR-9C screen for one taxpayer and financial year, all keyed on FormInfo: TaxPayerID
 * selects rows and SelYear picks the database through Shared.GetCnStrFor. On construction it reads
 * the taxpayer's authorized signatories, default signer, portal login, branch, extra places of
 * business, uploaded documents and the auditor list from MainContext. It then opens the
 * year-specific return-status, GSTR-9C and GSTR-9 contexts and reads back the filing status. Three
 * completion handlers write a RetFileStatus row for this taxpayer, year, form and the period whose
 * MonthList code is "03", moving it through "Data Uploaded", "Submitted" and "Success", and
 * LoadReturnAckNo turns that row into the shown acknowledgement number, status and date. The
 * constructor and every method catch and log any exception without rethrowing.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;

namespace EvviTo
{
    /// <summary>
    /// Every public property raises a change notification only when the new value differs from the
    /// stored one, so setting a property again to the same value causes no refresh.
    /// </summary>
    class GSTR9CViewModel : Workspace
    {
        #region "Private Declarations"
        /// <summary>
        /// Signing method chosen on the screen; the constructor starts it at "DSC".
        /// </summary>
        string _signType;
        /// <summary>
        /// Filled in the constructor from authorized persons flagged as signatories for this
        /// taxpayer.
        /// </summary>
        private ObservableCollection<ListAuthPersonItem> _AuthSignatory;
        private string _AuthPersonAadhaar;
        private string _AuthPersonPAN;
        private string _AuthPersonName;
        private string _BranchName;
        private string _SummaryAsOnDate;
        private string _ReturnAckNo;
        private string _ReturnDate;
        private string _GstUserId;
        private string _GstPassword;
        private string _ReturnStatus;
        /// <summary>
        /// Portal login read from the taxpayer record in the constructor; stays null when no such
        /// record exists.
        /// </summary>
        private string _GSTPortalUserName;
        private string _GSTPortalPassword;
        private ReturnStatusContext _DatabaseReturnStatusContext;
        private string _ViewMode;
        /// <summary>
        /// Both return contexts point at the database for FormInfo.SelYear and are replaced by new
        /// instances, not reused, when the year changes.
        /// </summary>
        private GSTR9CContext _DatabaseContext;
        private GSTR9Context _DatabaseContextGstr9;
        private TPSession _tpSession;
        private bool _LicenseVersion;
        private string _FilingPeriod;
        private TaxPayerInfo _TPInformation;
        private MasterContext _MasterDBContext;
        private ObservableCollection<AddlPlaceOfBuss> _AddPlaceOfBusinessList;
        private ObservableCollection<AuditorDetails> _AuditorMasterList;
        private ObservableCollection<DocumentUpload> _DocUploadMasterList;
        /// <summary>
        /// Shared by all instances; tags log lines with this type.
        /// </summary>
        private static NLogLogger Logger = new NLogLogger(typeof(GSTR9CViewModel));
        #endregion

        #region "Public Methods"

        /// <summary>
        /// Strings compare ordinally, so a change only in letter case still counts as a change and
        /// raises a notification.
        /// </summary>
        public string signType
        {
            get
            {
                return _signType;
            }
            set
            {
                if (String.Equals(_signType, value, StringComparison.Ordinal))
                    return;
                _signType = value;
                RaisePropertyChanged(nameof(signType));
            }
        }
        /// <summary>
        /// Collection properties compare with Equals, which for ObservableCollection is reference
        /// equality: assigning a new instance notifies, while adding items to the current one
        /// relies on the collection's own change events.
        /// </summary>
        public ObservableCollection<ListAuthPersonItem> AuthSignatory
        {
            get
            { return _AuthSignatory; }
            set
            {
                if (Equals(_AuthSignatory, value))
                    return;

                _AuthSignatory = value;
                RaisePropertyChanged(nameof(AuthSignatory));
            }
        }
        public string AuthPersonAadhaar
        {
            get { return _AuthPersonAadhaar; }
            set
            {
                if (String.Equals(_AuthPersonAadhaar, value, StringComparison.Ordinal))
                    return;

                _AuthPersonAadhaar = value;
                RaisePropertyChanged(nameof(AuthPersonAadhaar));
            }
        }
        public string AuthPersonPAN
        {
            get { return _AuthPersonPAN; }
            set
            {
                if (String.Equals(_AuthPersonPAN, value, StringComparison.Ordinal))
                    return;

                _AuthPersonPAN = value;
                RaisePropertyChanged(nameof(AuthPersonPAN));
            }
        }
        public string AuthPersonName
        {
            get { return _AuthPersonName; }
            set
            {
                if (String.Equals(_AuthPersonName, value, StringComparison.Ordinal))
                    return;

                _AuthPersonName = value;
                RaisePropertyChanged(nameof(AuthPersonName));
            }
        }

        public string BranchName
        {
            get { return _BranchName; }
            set
            {
                if (String.Equals(_BranchName, value, StringComparison.Ordinal))
                    return;

                _BranchName = value;
                RaisePropertyChanged(nameof(BranchName));
            }
        }
        public string SummaryAsOnDate
        {
            get { return _SummaryAsOnDate; }
            set
            {
                if (String.Equals(_SummaryAsOnDate, value, StringComparison.Ordinal))
                    return;

                _SummaryAsOnDate = value;
                RaisePropertyChanged(nameof(SummaryAsOnDate));
            }
        }
        public string ReturnAckNo
        {
            get { return _ReturnAckNo; }
            set
            {
                if (String.Equals(_ReturnAckNo, value, StringComparison.Ordinal))
                    return;

                _ReturnAckNo = value;
                RaisePropertyChanged(nameof(ReturnAckNo));
            }
        }
        public string ReturnDate
        {
            get { return _ReturnDate; }
            set
            {
                if (String.Equals(_ReturnDate, value, StringComparison.Ordinal))
                    return;

                _ReturnDate = value;
                RaisePropertyChanged(nameof(ReturnDate));
            }
        }
        public string GstUserId
        {
            get { return _GstUserId; }
            set
            {
                if (String.Equals(_GstUserId, value, StringComparison.Ordinal))
                    return;

                _GstUserId = value;
                RaisePropertyChanged(nameof(GstUserId));
            }
        }
        public string GstPassword
        {
            get { return _GstPassword; }
            set
            {
                if (String.Equals(_GstPassword, value, StringComparison.Ordinal))
                    return;

                _GstPassword = value;
                RaisePropertyChanged(nameof(GstPassword));
            }
        }
        public string ReturnStatus
        {
            get { return _ReturnStatus; }
            set
            {
                if (String.Equals(_ReturnStatus, value, StringComparison.Ordinal))
                    return;

                _ReturnStatus = value;
                RaisePropertyChanged(nameof(ReturnStatus));
            }
        }
        public string GSTPortalUserName
        {
            get { return _GSTPortalUserName; }
            set
            {
                if (String.Equals(_GSTPortalUserName, value, StringComparison.Ordinal))
                    return;

                _GSTPortalUserName = value;
                RaisePropertyChanged(nameof(GSTPortalUserName));
            }
        }
        public string GSTPortalPassword
        {
            get { return _GSTPortalPassword; }
            set
            {
                if (String.Equals(_GSTPortalPassword, value, StringComparison.Ordinal))
                    return;

                _GSTPortalPassword = value;
                RaisePropertyChanged(nameof(GSTPortalPassword));
            }
        }
        /// <summary>
        /// Assigned by LoadReturnStatusData and FYChanged; each assignment is a new instance, so
        /// the notification always fires.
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
                RaisePropertyChanged(nameof(DatabaseReturnStatusContext));
            }
        }
        public string ViewMode
        {
            get
            {
                return _ViewMode;
            }
            set
            {
                if (String.Equals(_ViewMode, value, StringComparison.Ordinal))
                    return;
                _ViewMode = value;
                RaisePropertyChanged(nameof(ViewMode));
            }
        }
        /// <summary>
        /// Assigned by LoadGSTR9CData and FYChanged, each time as a new context for the current
        /// SelYear.
        /// </summary>
        public GSTR9CContext DatabaseContext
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
                RaisePropertyChanged(nameof(DatabaseContext));
            }
        }
        public GSTR9Context DatabaseContextGstr9
        {
            get
            {
                return _DatabaseContextGstr9;
            }

            set
            {
                if (Equals(_DatabaseContextGstr9, value))
                    return;

                _DatabaseContextGstr9 = value;
                RaisePropertyChanged(nameof(DatabaseContextGstr9));
            }
        }

        /// <summary>
        /// Created last in the constructor from the taxpayer ID.
        /// </summary>
        public TPSession tpSession { get => _tpSession; set { if (Equals(_tpSession, value)) return; _tpSession = value; RaisePropertyChanged(nameof(tpSession)); } }

        /// <summary>
        /// True only for SingleUser or Multiuser licences; set once in the constructor.
        /// </summary>
        public bool LicenseVersion
        {
            get
            {
                return _LicenseVersion;
            }
            set
            {
                if (_LicenseVersion == value)
                    return;
                _LicenseVersion = value;
                RaisePropertyChanged(nameof(LicenseVersion));
            }
        }
        /// <summary>
        /// Built in the constructor as "03" followed by the tail of SelYear.
        /// </summary>
        public string FilingPeriod
        {
            get
            {
                return _FilingPeriod;
            }
            set
            {
                if (String.Equals(_FilingPeriod, value, StringComparison.Ordinal))
                    return;
                _FilingPeriod = value;
                RaisePropertyChanged(nameof(FilingPeriod));
            }
        }
        /// <summary>
        /// Whole taxpayer row, read by its own query apart from the portal login and branch
        /// lookups; null when none exists.
        /// </summary>
        public TaxPayerInfo TPInformation { get => _TPInformation; set { if (Equals(_TPInformation, value)) return; _TPInformation = value; RaisePropertyChanged(nameof(TPInformation)); } }
        // Master DbContext
        public MasterContext MasterDBContext
        {
            get
            {
                return _MasterDBContext;
            }

            set
            {
                if (Equals(_MasterDBContext, value))
                    return;

                _MasterDBContext = value;
                RaisePropertyChanged(nameof(MasterDBContext));
            }
        }

        /// <summary>
        /// Lists read once in the constructor; AuditorMasterList holds every auditor, not only this
        /// taxpayer's.
        /// </summary>
        public ObservableCollection<AddlPlaceOfBuss> AddPlaceOfBusinessList { get => _AddPlaceOfBusinessList; set { if (Equals(_AddPlaceOfBusinessList, value)) return; _AddPlaceOfBusinessList = value; RaisePropertyChanged(nameof(AddPlaceOfBusinessList)); } }
        public ObservableCollection<AuditorDetails> AuditorMasterList { get => _AuditorMasterList; set { if (Equals(_AuditorMasterList, value)) return; _AuditorMasterList = value; RaisePropertyChanged(nameof(AuditorMasterList)); } }
        public ObservableCollection<DocumentUpload> DocUploadMasterList { get => _DocUploadMasterList; set { if (Equals(_DocUploadMasterList, value)) return; _DocUploadMasterList = value; RaisePropertyChanged(nameof(DocUploadMasterList)); } }
        #endregion

        #region "Constructor"

        /// <summary>
        /// Runs all loading up front: the synchronous parts of LoadReturnStatusData and
        /// LoadGSTR9CData open their contexts before each call returns, but LoadReturnAckNo awaits
        /// database queries, so its properties may be filled in after the constructor has returned.
        /// </summary>
        public GSTR9CViewModel(TPFormInfo tpfInfo)
        {
            try
            {
                Logger.Debug("Entered Constructor");
                FormInfo = tpfInfo;
                // An empty month defaults to "03", which makes LoadReturnAckNo look up the same
                // period the completion handlers write.
                if (String.IsNullOrEmpty(FormInfo.SelMonth))
                {
                    FormInfo.SelMonth = "03";
                }

                // Takes SelYear from its sixth character on: for a value such as "2020-2021" that
                // gives "2021" and FilingPeriod "032021". A null SelYear yields just "03"; a
                // SelYear shorter than five characters makes Substring throw, and the catch below
                // then leaves the rest of the constructor undone.
                FilingPeriod = "03" + FormInfo?.SelYear?.Substring(5);
                if (App.LicenseVersion == App.LicenseTypes.SingleUser || App.LicenseVersion == App.LicenseTypes.Multiuser)
                {
                    LicenseVersion = true;
                }
                else
                {
                    LicenseVersion = false;
                }
                // Names over 20 characters are cut to the first 20 plus "..", so a 26-character
                // name shows 20 characters then "..". A null TaxPayerName throws here and is only
                // logged.
                if (FormInfo.TaxPayerName.Length > 20)
                {
                    Header = "GSTR9C - " + FormInfo.TaxPayerName.Substring(0, 20) + "..";
                }
                else
                {
                    Header = "GSTR9C - " + FormInfo.TaxPayerName;
                }
                ViewMode = "Saved Data";
                // One short-lived MainContext serves every lookup below and is disposed before the
                // year-specific contexts are opened.
                using (MainContext dbLocal = new MainContext())
                {
                    signType = "DSC";
                    AuthSignatory = new ObservableCollection<ListAuthPersonItem>();
                    // ToList runs the query before the loop and the name is joined in memory, so a
                    // null MiddleName leaves two spaces between first and last name.
                    foreach (AuthorizedPersonDetails authPersons in dbLocal.dbAuthorizedPersons.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.AuthSignatoryFlag == true).Distinct().ToList())
                    {
                        ListAuthPersonItem p = new ListAuthPersonItem()
                        {
                            Name = authPersons.FirstName + " " + authPersons.MiddleName + " " + authPersons.LastName,
                            PAN = authPersons.PAN,
                            Designation = authPersons.Designation,
                            CityDistrict = authPersons.District
                        };
                        AuthSignatory.Add(p);
                    }
                    // The default person is queried three times, once per field; with no row
                    // marked SetAsDefault all three properties end up null.
                    AuthPersonName = dbLocal.dbAuthorizedPersons.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.SetAsDefault).Select(x => x.FirstName + " " + x.MiddleName + " " + x.LastName).FirstOrDefault();
                    AuthPersonPAN = dbLocal.dbAuthorizedPersons.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.SetAsDefault).Select(x => x.PAN).FirstOrDefault();
                    AuthPersonAadhaar = dbLocal.dbAuthorizedPersons.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.SetAsDefault).Select(x => x.AadhaarNo).FirstOrDefault();
                    var userName = dbLocal.dbTaxPayerInfo.Where(x => x.TPClientId == FormInfo.TaxPayerID).Select(x => new { x.GSTPortalUserName, x.GSTPortalPassword }).FirstOrDefault();
                    // Without a taxpayer row the portal login properties keep their previous,
                    // initially null, values.
                    if (userName != null)
                    {
                        GSTPortalUserName = userName.GSTPortalUserName;
                        GSTPortalPassword = userName.GSTPortalPassword;
                    }
                    // The leading space is always added, so a missing branch gives a single space
                    // rather than null.
                    BranchName = " " + dbLocal.dbTaxPayerInfo.Where(x => x.TPClientId == FormInfo.TaxPayerID).Select(x => x.BranchName).FirstOrDefault();
                    TPInformation = dbLocal.dbTaxPayerInfo.Where(x => x.TPClientId == FormInfo.TaxPayerID).FirstOrDefault();
                    // Both lists are materialized with ToList while dbLocal is still open, since
                    // the context is disposed at the end of this block.
                    AddPlaceOfBusinessList = new ObservableCollection<AddlPlaceOfBuss>(dbLocal.dbAdditionalPlacesOfBusiness.Where(x => x.TPClientId == FormInfo.TaxPayerID).ToList());
                    DocUploadMasterList = new ObservableCollection<DocumentUpload>(dbLocal.dbDocumentUploadMaster.Where(x => x.TPClientId == FormInfo.TaxPayerID).ToList());
                    // Unlike the other lists, this query has no taxpayer filter.
                    AuditorMasterList = new ObservableCollection<AuditorDetails>(dbLocal.dbAuditorMaster.ToList());
                }
                // Cleared first; LoadReturnAckNo then overwrites it, with null when no status row
                // exists.
                ReturnAckNo = "";
                // Return-status context first, then the return contexts, then the status lookup;
                // tpSession is created after LoadReturnAckNo has started but possibly before its
                // queries finish.
                LoadReturnStatusData();
                LoadGSTR9CData();
                LoadReturnAckNo(null, null);
                tpSession = new TPSession(FormInfo.TaxPayerID);
                Logger.Debug("Exited Constructor");
            }
            catch (Exception ex)
            {
                // Any failure above is logged and swallowed, so a constructed instance may have
                // only some of its properties set.
                Logger.Error(ex);
            }
        }

       
        #endregion

        #region "Private Methods"
        /// <summary>
        /// Everything before the await runs synchronously on the caller, so the contexts exist and
        /// the schema updates have run by the time the call returns; as async void, any exception
        /// is caught here rather than reaching the caller.
        /// </summary>
        public async void LoadGSTR9CData()
        {
            try
            {
                Logger.Debug("Entered LoadGSTR9CData");

                // Each context is created before its database's schema update is applied, and both
                // use the connection string for SelYear; the master context uses the fixed
                // "MASTER" key instead.
                DatabaseContext = new GSTR9CContext(Shared.GetCnStrFor(FormInfo.SelYear));
                GSTR9CDBChanges.UpdateGstr9CDBChanges(Shared.GetCnStrFor(FormInfo.SelYear), Shared.GetDBName(FormInfo.SelYear));
                MasterDBContext = new MasterContext(Shared.GetCnStrFor("MASTER"));
                DatabaseContextGstr9 = new GSTR9Context(Shared.GetCnStrFor(FormInfo.SelYear));
                GSTR9DBChanges.UpdateGstr9DBChanges(Shared.GetCnStrFor(FormInfo.SelYear), Shared.GetDBName(FormInfo.SelYear));

                // To Show the "Loading..." CircularProgressBar
                await System.Threading.Tasks.Task.Delay(10);
                Logger.Debug("Exited LoadGSTR9CData");
            }



            catch (Exception ex)
            {
                Logger.Error(ex);
            }

        }
        /// <summary>
        /// Same pattern as LoadGSTR9CData for the return-status context alone; the await comes
        /// after the assignment, so the context is set before the call returns.
        /// </summary>
        public async void LoadReturnStatusData()
        {
            try
            {
                Logger.Debug("Entered LoadReturnStatusData");

                DatabaseReturnStatusContext = new ReturnStatusContext(Shared.GetCnStrFor(FormInfo.SelYear));

                // To Show the "Loading..." CircularProgressBar
                await System.Threading.Tasks.Task.Delay(10);
                Logger.Debug("Exited LoadReturnStatusData");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Hands the WhatsApp message request on: the event args go into
        /// ToolboxViewModel.DataSource first so they are in place when ToolBoxClick runs with a
        /// freshly built item and FormInfo.
        /// </summary>
        public void SendWhatsApp(object sender, CiEntitySendWhatsAppMsgEventArgs e)
        {
            try
            {
                Logger.Debug("Entered SendWhatsApp");
                
                Syncfusion.Windows.Tools.Controls.GroupViewItem gvi = new Syncfusion.Windows.Tools.Controls.GroupViewItem();
                gvi.Text = "Send WAPro Msg With DataSource";
                ToolboxViewModel.DataSource = e;
                ToolboxViewModel.ToolBoxClick(gvi, FormInfo);
                Logger.Debug("Exited SendWhatsApp");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Reopens both return contexts and the return status context for the new FormInfo.SelYear and reapplies schema updates;
        /// the master context is not touched since it does not depend on the year.
        /// </summary>
        public void FYChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                Logger.Debug("Entered FYChanged");

                // As in LoadGSTR9CData, each context is created before its schema update; unlike
                // the constructor, the acknowledgement number and status are not reloaded here.
                DatabaseContext = new GSTR9CContext(Shared.GetCnStrFor(FormInfo.SelYear));
                GSTR9CDBChanges.UpdateGstr9CDBChanges(Shared.GetCnStrFor(FormInfo.SelYear), Shared.GetDBName(FormInfo.SelYear));
                DatabaseContextGstr9 = new GSTR9Context(Shared.GetCnStrFor(FormInfo.SelYear));
                GSTR9DBChanges.UpdateGstr9DBChanges(Shared.GetCnStrFor(FormInfo.SelYear), Shared.GetDBName(FormInfo.SelYear));
                DatabaseReturnStatusContext = new ReturnStatusContext(Shared.GetCnStrFor(FormInfo.SelYear));

                Logger.Debug("Exited FYChanged");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// The signature fits an event handler, and the constructor calls it with null arguments;
        /// neither argument is read.
        /// </summary>
        public async void LoadReturnAckNo(object sender, EventArgs e)
        {
            try
            {
                using (MainContext db1 = new MainContext())
                {
                    // Translates the month code in SelMonth to its MonthList name, which is how
                    // RetPeriod is stored; a code not in the list gives null.
                    var RetPeriod = EvviTo.Controls.SharedLists.MonthList.Where(x => x.Code == FormInfo.SelMonth).Select(x => x.Name).FirstOrDefault();
                    // Three separate queries on the same filter read the acknowledgement number,
                    // status and return date; when no row matches each returns null, so
                    // ReturnAckNo becomes null.
                    var AckNo = await db1.dbRetFileStatus.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.RetPeriod == RetPeriod && x.FY == FormInfo.SelYear && x.FormNo == "GSTR-9C").Select(x => x.AckNo).FirstOrDefaultAsync();
                    ReturnAckNo = AckNo;
                    var status = await db1.dbRetFileStatus.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.RetPeriod == RetPeriod && x.FY == FormInfo.SelYear && x.FormNo == "GSTR-9C").Select(x => x.Status).FirstOrDefaultAsync();
                    var returnDate = await db1.dbRetFileStatus.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.RetPeriod == RetPeriod && x.FY == FormInfo.SelYear && x.FormNo == "GSTR-9C").Select(x => x.RetDate).FirstOrDefaultAsync();

                    // Only "Success" and "Submitted" are rewritten for display with a read-only
                    // note; any other stored status, such as "Data Uploaded", and null are shown
                    // as stored.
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
                    // A missing date leaves ReturnDate at its previous value instead of clearing
                    // it; a found date is shown day first, then month, then four-digit year.
                    if (returnDate != null)
                    {
                        ReturnDate = returnDate?.ToString("dd/MM/yyyy");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Called after a data upload; a null response is ignored without logging, and an
        /// unsuccessful one writes nothing.
        /// </summary>
        public async void UploadDataCompleted(object sender, TxnRespWithTransAndRefID e)
        {
            try
            {
                if (e == null)
                    return;

                Logger.Debug("Entered UploadDataCompleted");

                if (e.IsSuccess)
                {
                    using (MainContext db = new MainContext())
                    {
                        // The period is always the MonthList name for code "03", regardless of
                        // FormInfo.SelMonth, and the same name is computed again for RetPeriod
                        // below.
                        string strPeriod = EvviTo.Controls.SharedLists.MonthList.Where(t => t.Code == "03").Select(t => t.Name).FirstOrDefault();

                        // Finds the status row for this taxpayer, year, form and period; a new one
                        // is created when none matches.
                        var retStatus = db.dbRetFileStatus.Where(x => x.FY == FormInfo.SelYear && x.TPClientId == FormInfo.TaxPayerID && x.FormNo == "GSTR-9C" && x.RetPeriod == strPeriod).FirstOrDefault();
                        bool add = false;
                        if (retStatus == null)
                        {
                            retStatus = new RetFileStatus();
                            add = true;
                        }
                        // Every field is rewritten whatever status the row had, so AckNo and
                        // RetDate are cleared even on a row already marked "Success".
                        retStatus.TPClientId = FormInfo.TaxPayerID;
                        retStatus.Status = "Data Uploaded";
                        retStatus.AckNo = "";
                        retStatus.FilingMode = "Online";
                        retStatus.FormNo = "GSTR-9C";
                        retStatus.FY = FormInfo.SelYear;
                        retStatus.RetDate = null;
                        retStatus.RetPeriod = EvviTo.Controls.SharedLists.MonthList.Where(x => x.Code == "03").Select(x => x.Name).FirstOrDefault();
                        // A found row is already tracked by this context; marking it Modified
                        // makes SaveChangesAsync update every column, while a new row is inserted.
                        if (add)
                            db.dbRetFileStatus.Add(retStatus);
                        else
                            db.Entry(retStatus).State = EntityState.Modified;
                        // Nothing here refreshes ReturnStatus or ReturnAckNo; LoadReturnAckNo
                        // reads the saved row back.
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
        /// Same upsert as UploadDataCompleted with status "Submitted", which LoadReturnAckNo shows
        /// as "Submitted (Read Only)"; null or unsuccessful responses write nothing.
        /// </summary>
        public async void SubmitGSTR9CCompleted(object sender, TxnRespWithTransAndRefID e)
        {
            try
            {
                if (e == null)
                    return;

                Logger.Debug("Entered SubmitGSTR9CCompleted");

                if (e.IsSuccess)
                {
                    using (MainContext db = new MainContext())
                    {
                        string strPeriod = EvviTo.Controls.SharedLists.MonthList.Where(t => t.Code == "03").Select(t => t.Name).FirstOrDefault();

                        var retStatus = db.dbRetFileStatus.Where(x => x.FY == FormInfo.SelYear && x.TPClientId == FormInfo.TaxPayerID && x.FormNo == "GSTR-9C" && x.RetPeriod == strPeriod).FirstOrDefault();
                        bool add = false;
                        if (retStatus == null)
                        {
                            retStatus = new RetFileStatus();
                            add = true;
                        }
                        retStatus.TPClientId = FormInfo.TaxPayerID;
                        retStatus.Status = "Submitted";
                        retStatus.AckNo = "";
                        retStatus.FilingMode = "Online";
                        retStatus.FormNo = "GSTR-9C";
                        retStatus.FY = FormInfo.SelYear;
                        retStatus.RetDate = null;
                        retStatus.RetPeriod = EvviTo.Controls.SharedLists.MonthList.Where(x => x.Code == "03").Select(x => x.Name).FirstOrDefault();
                        if (add)
                            db.dbRetFileStatus.Add(retStatus);
                        else
                            db.Entry(retStatus).State = EntityState.Modified;
                        await db.SaveChangesAsync();
                    }
                }
                Logger.Debug("Exited SubmitGSTR9CCompleted");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

        }
        /// <summary>
        /// Records a filed return; unlike the other two handlers it checks for an acknowledgement
        /// number rather than IsSuccess.
        /// </summary>
        public async void FileGstr9CCompleted(object sender, TxnRespWithRefAck e)
        {
            try
            {
                if (e == null)
                    return;

                Logger.Debug("Entered FileGstr9CCompleted");

                // A null or empty RefOrAckNo is not recorded as filed.
                if (!String.IsNullOrEmpty(e.RefOrAckNo))
                {
                    using (MainContext db = new MainContext())
                    {
                        string strPeriod = EvviTo.Controls.SharedLists.MonthList.Where(t => t.Code == "03").Select(t => t.Name).FirstOrDefault();

                        // Period and filter match the other two handlers, so all three write the
                        // same row.
                        var retStatus = db.dbRetFileStatus.Where(x => x.FY == FormInfo.SelYear && x.TPClientId == FormInfo.TaxPayerID && x.FormNo == "GSTR-9C" && x.RetPeriod == strPeriod).FirstOrDefault();

                        bool add = false;
                        if (retStatus == null)
                        {
                            retStatus = new RetFileStatus();
                            add = true;
                        }
                        retStatus.TPClientId = FormInfo.TaxPayerID;
                        // Stored as "Success", which LoadReturnAckNo displays as "Return Filed
                        // (Read Only)".
                        retStatus.Status = "Success";
                        // This number from the response is what LoadReturnAckNo later puts into
                        // ReturnAckNo.
                        retStatus.AckNo = e.RefOrAckNo;
                        retStatus.FilingMode = "Online";
                        retStatus.FY = FormInfo.SelYear;
                        retStatus.FormNo = "GSTR-9C";
                        // Local time when this handler runs, not a date taken from the response.
                        retStatus.RetDate = DateTime.Now;
                        retStatus.RetPeriod = EvviTo.Controls.SharedLists.MonthList.Where(x => x.Code == "03").Select(x => x.Name).FirstOrDefault();
                        if (add)
                            db.dbRetFileStatus.Add(retStatus);
                        else
                            db.Entry(retStatus).State = EntityState.Modified;
                        await db.SaveChangesAsync();
                    }
                }
                Logger.Debug("Exited FileGstr9CCompleted");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Replaces only the GSTR-9 context, with no schema update and without reading ViewMode;
        /// the new instance always differs from the old one, so listeners of DatabaseContextGstr9
        /// are notified.
        /// </summary>
        public void ViewModeChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                Logger.Debug("Entered ViewModeChanged");

                DatabaseContextGstr9 = new GSTR9Context(Shared.GetCnStrFor(FormInfo.SelYear));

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
