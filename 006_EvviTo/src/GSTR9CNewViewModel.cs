/*
 * Backs a GSTR9C workspace for one taxpayer and financial year. The constructor reads signatories,
 * portal credentials, branch and taxpayer records from MainContext, then starts the loaders that
 * build the per-year GSTR9C, GSTR9, return-status and master database contexts and read the saved
 * return status. The year-specific contexts come from Shared.GetCnStrFor(FormInfo.SelYear), so
 * FormInfo must be set before any loader or handler runs. The year and view-mode handlers rebuild
 * contexts. The three completion handlers upsert one RetFileStatus row per taxpayer and year for
 * month code "03", which LoadReturnAckNo reads back into ReturnAckNo, ReturnStatus and ReturnDate.
 * The constructor, loaders and handlers each log and swallow their own exceptions.
 */
using System;
using System.Collections.ObjectModel;
using Caliburn.Micro;
using System.Linq;
using System.Windows;
using System.Data.Entity;
using System.Threading.Tasks;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.Windows.Shared;

namespace EvviTo
{
    class GSTR9CNewViewModel : Workspace
    {
        #region Member variables
        /// <summary>
        /// One logger is shared by all instances. Debug entries mark where each method starts and
        /// ends, and Error entries record the exceptions the catch blocks swallow.
        /// </summary>
        private static NLogLogger Logger = new NLogLogger(typeof(GSTR9CNewViewModel));
        #endregion

        #region Constructor
        public GSTR9CNewViewModel(TPFormInfo tpfInfo)
        {
            // Any exception from here on is only logged, so the steps after the failing one never
            // run and the tab opens with those fields left null. For example, a null TaxPayerName
            // fails at the length check and skips every database read below.
            try
            {
                Logger.Debug("Entered Constructor");
                FormInfo = tpfInfo;
                // An empty month defaults to code "03", the same code the completion handlers use
                // for RetPeriod, so LoadReturnAckNo then looks up the row they write.
                if(string.IsNullOrEmpty(FormInfo.SelMonth))
                {
                    FormInfo.SelMonth = "03";
                }
                // Concatenating "03" with a null string gives "03", so a missing SelYear yields
                // "03". Otherwise the characters from index 5 onward are appended, so a SelYear
                // shaped like "AAAA-BBBB" gives "03BBBB". A SelYear shorter than five characters
                // throws in Substring, and the catch below logs it.
                FilingPeriod = ("03" + FormInfo?.SelYear?.Substring(5)) ?? "";

                // LicenseVersion is true only for the single-user and multi-user license types;
                // any other type leaves it false.
                if (App.LicenseVersion == App.LicenseTypes.SingleUser || App.LicenseVersion == App.LicenseTypes.Multiuser)
                {
                    LicenseVersion = true;
                }
                else
                {
                    LicenseVersion = false;
                }

                // Names longer than 20 characters are cut for the tab header: a 25-character name
                // shows its first 20 characters followed by "..", while a name of exactly 20
                // characters is shown whole.
                if (FormInfo.TaxPayerName.Length > 20)
                {
                    Header = "GSTR9C - " + FormInfo.TaxPayerName.Substring(0, 20) + "..";
                }
                else
                {
                    Header = "GSTR9C - " + FormInfo.TaxPayerName;
                }


                ViewMode = "Saved Data";

                // MainContext is open only for these reads and is disposed at the end of the
                // block. The lists are materialised with ToList before it closes, so they hold no
                // open query.
                using (MainContext db = new MainContext())
                {
                    // Signing defaults to "DSC" for each new tab.
                    signType = "DSC";
                    AuthSignatory = new ObservableCollection<ListAuthPersonItem>();

                    // Only persons flagged as authorised signatories for this taxpayer are listed.
                    // ToList runs the query before the loop, so the name is joined in memory, and
                    // a null MiddleName leaves two spaces between the first and last names.
                    foreach (var item in db.dbAuthorizedPersons.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.AuthSignatoryFlag == true).Distinct().ToList())
                    {
                        var itemObject = new ListAuthPersonItem();
                        itemObject.Name = item.FirstName + " " + item.MiddleName + " " + item.LastName;
                        itemObject.PAN = item.PAN;
                        itemObject.Designation = item.Designation;
                        itemObject.CityDistrict = item.District;
                        AuthSignatory.Add(itemObject);
                    }

                    // The default person is chosen by SetAsDefault, independently of the signatory
                    // flag, and each of the three fields comes from its own query. When the
                    // taxpayer has no default person, name, PAN and Aadhaar all stay null.
                    AuthPersonName = db.dbAuthorizedPersons.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.SetAsDefault == true)
                                                                   .Select(x => x.FirstName + " " + x.MiddleName + " " + x.LastName).FirstOrDefault();
                    AuthPersonPAN = db.dbAuthorizedPersons.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.SetAsDefault == true)
                                                                   .Select(x => x.PAN).FirstOrDefault();
                    AuthPersonAadhaar = db.dbAuthorizedPersons.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.SetAsDefault == true)
                                                                  .Select(x => x.AadhaarNo).FirstOrDefault();

                    // Only the two credential columns are projected. When the taxpayer has no
                    // TaxPayerInfo row, the portal properties keep their null defaults.
                    var gstPortalDeatil = db.dbTaxPayerInfo.Where(x => x.TPClientId == FormInfo.TaxPayerID).Select(x => new 
                    {
                        x.GSTPortalUserName,
                        x.GSTPortalPassword
                    }).FirstOrDefault();

                    if(gstPortalDeatil != null)
                    {
						GSTPortalUserName = gstPortalDeatil.GSTPortalUserName;
						GSTPortalPassword = gstPortalDeatil.GSTPortalPassword;
					}

					var branchData = db.dbTaxPayerInfo.Where(x => x.TPClientId == FormInfo.TaxPayerID)
							 .Select(x => x.BranchName).FirstOrDefault();

					// A leading space is added for display, so a missing branch gives a single
					// space rather than null.
					BranchName = " " + branchData;

                    // The full taxpayer record is read again with the same filter and is null when
                    // no row matches.
                    TPInformation = db.dbTaxPayerInfo.Where(x => x.TPClientId == FormInfo.TaxPayerID).FirstOrDefault();

                    AddPlaceOfBusinessList = new ObservableCollection<AddlPlaceOfBuss>(db.dbAdditionalPlacesOfBusiness.Where(x => x.TPClientId == FormInfo.TaxPayerID).ToList());
                    DocUploadMasterList = new ObservableCollection<DocumentUpload>(db.dbDocumentUploadMaster.Where(x => x.TPClientId == FormInfo.TaxPayerID).ToList());
                }

                // ReturnAckNo is cleared here and later replaced by LoadReturnAckNo with the saved
                // ack number, or with null when no status row exists.
                ReturnAckNo = "";
                // These loaders are async void, so each runs only up to its first await before the
                // constructor moves on. Properties they assign after an await, such as
                // MasterDBContext and DatabaseContextGstr9, are set later on the constructor's
                // context. Their failures are logged inside them and never reach this catch.
                LoadReturnStatusData();
                LoadGSTR9CData();
                LoadReturnAckNo(null, null);
                // The session is created for the same taxpayer ID after the loaders have started,
                // not after they finish.
                tpSession = new TPSession(FormInfo.TaxPayerID);

                Logger.Debug("Exited Constructor");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #endregion

        #region Properties


        private string _signType;
        /// <summary>
        /// Like every property below, the setter raises PropertyChanged only when the value
        /// actually changes. Strings compare ordinally, so a change of letter case alone counts as
        /// a change.
        /// </summary>
        public string signType
        {
            get => _signType;

            set
            {
                if (string.Equals(_signType, value, StringComparison.Ordinal))
                {
                    return;
                }

                _signType = value;

                RaisePropertyChanged("signType");
            }
        }
        private ObservableCollection<ListAuthPersonItem> _AuthSignatory;
        public ObservableCollection<ListAuthPersonItem> AuthSignatory
        {
            get { return _AuthSignatory; }
            set
            {
                if (Equals(_AuthSignatory, value))
                {
                    return;
                }

                _AuthSignatory = value;
                RaisePropertyChanged("AuthSignatory");
            }
        }

        private string _AuthPersonAadhaar;
        public string AuthPersonAadhaar
        {
            get { return _AuthPersonAadhaar; }
            set
            {
                if (string.Equals(_AuthPersonAadhaar, value, StringComparison.Ordinal))
                {
                    return;
                }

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
                if (string.Equals(_AuthPersonPAN, value, StringComparison.Ordinal))
                {
                    return;
                }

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
                {
                    return;
                }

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
                if (string.Equals(_BranchName, value, StringComparison.Ordinal))
                {
                    return;
                }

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
                if (string.Equals(_SummaryAsOnDate, value, StringComparison.Ordinal))
                {
                    return;
                }

                _SummaryAsOnDate = value;
                RaisePropertyChanged("SummaryAsOnDate");
            }
        }

        private string _ReturnAckNo;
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

        private string _ReturnDate;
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

        private string _GstUserId;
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

        private string _GstPassword;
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

        private string _ReturnStatus;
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

        private string _GSTPortalUserName;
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

        private string _GSTPortalPassword;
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

        /// <summary>
        /// Reference-typed properties are compared with Equals. The year and view-mode handlers
        /// rely on a newly created context passing this check, so PropertyChanged reaches the bound
        /// controls.
        /// </summary>
        private ReturnStatusContext _DatabaseReturnStatusContext;
        public ReturnStatusContext DatabaseReturnStatusContext
        {
            get => _DatabaseReturnStatusContext;

            set
            {
                if (Equals(_DatabaseReturnStatusContext, value))
                {
                    return;
                }

                _DatabaseReturnStatusContext = value;
                RaisePropertyChanged("DatabaseReturnStatusContext");
            }
        }
        private string _viewMode;
        public string ViewMode
        {
            get => _viewMode;

            set
            {
                if (string.Equals(_viewMode, value, StringComparison.Ordinal))
                {
                    return;
                }

                _viewMode = value;

                RaisePropertyChanged("ViewMode");
            }
        }

        private GSTR9CContext _DatabaseContext;
        public GSTR9CContext DatabaseContext
        {
            get => _DatabaseContext;

            set
            {
                if (Equals(_DatabaseContext, value))
                {
                    return;
                }

                _DatabaseContext = value;
                RaisePropertyChanged("DatabaseContext");
            }
        }

        private GSTR9Context _DatabaseContextGstr9;
        public GSTR9Context DatabaseContextGstr9
        {
            get => _DatabaseContextGstr9;

            set
            {
                if (Equals(_DatabaseContextGstr9, value))
                {
                    return;
                }

                _DatabaseContextGstr9 = value;
                RaisePropertyChanged("DatabaseContextGstr9");
            }
        }

        private TPSession _tpSession;
        public TPSession tpSession
        {
            get => _tpSession;

            set
            {
                if (Equals(_tpSession, value))
                {
                    return;
                }

                _tpSession = value;
                RaisePropertyChanged("tpSession");
            }
        }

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
        /// Set once in the constructor from the "03" prefix and the tail of SelYear. Nothing shown
        /// here updates it when the year changes.
        /// </summary>
        private string _FilingPeriod;
        public string FilingPeriod
        {
            get { return _FilingPeriod; }

            set
            {
                if (string.Equals(_FilingPeriod, value, StringComparison.Ordinal))
                {
                    return;
                }

                _FilingPeriod = value;
                RaisePropertyChanged("FilingPeriod");
            }
        }

        private TaxPayerInfo _TPInformation;
        public TaxPayerInfo TPInformation
        {
            get { return _TPInformation; }

            set
            {
                if (Equals(_TPInformation, value))
                {
                    return;
                }

                _TPInformation = value;
                RaisePropertyChanged("TPInformation");
            }
        }
        private MasterContext _MasterDBContext;
        public MasterContext MasterDBContext
        {
            get => _MasterDBContext;

            set
            {
                if (Equals(_MasterDBContext, value))
                {
                    return;
                }

                _MasterDBContext = value;
                RaisePropertyChanged("MasterDBContext");
            }
        }
        private ObservableCollection<AddlPlaceOfBuss> _AddPlaceOfBusinessList;
        public ObservableCollection<AddlPlaceOfBuss> AddPlaceOfBusinessList
        {
            get { return _AddPlaceOfBusinessList; }
            set
            {
                if (Equals(_AddPlaceOfBusinessList, value))
                {
                    return;
                }

                _AddPlaceOfBusinessList = value;
                RaisePropertyChanged("AddPlaceOfBusinessList");
            }
        }

        private ObservableCollection<DocumentUpload> _DocUploadMasterList;
        public ObservableCollection<DocumentUpload> DocUploadMasterList
        {
            get { return _DocUploadMasterList; }
            set
            {
                if (Equals(_DocUploadMasterList, value))
                {
                    return;
                }

                _DocUploadMasterList = value;
                RaisePropertyChanged("DocUploadMasterList");
            }
        }
        #endregion

        #region Public functions
        /// <summary>
        /// Initialize the GSTR9C, Master and GSTR9 Database objects with the selected year connection string and apply pending schema changes.
        /// </summary>
        public async void LoadGSTR9CData()
        {
            try
            {
                Logger.Debug("Entered LoadGSTR9CData");
                // The GSTR9C context is assigned before its schema update is awaited, so bindings
                // can see it while pending changes are applied. The master and GSTR9 contexts are
                // assigned only after that first update completes.
                DatabaseContext = new GSTR9CContext(Shared.GetCnStrFor(FormInfo.SelYear));
                // ConfigureAwait(true) resumes on the caller's captured context, so the
                // assignments after each await raise PropertyChanged there and not on a pool
                // thread.
                await GSTR9CDBChanges.UpdateGstr9CDBChanges(Shared.GetCnStrFor(FormInfo.SelYear),
                                                            Shared.GetDBName(FormInfo.SelYear))
                                                        .ConfigureAwait(true);
                // The master context uses the fixed "MASTER" key instead of the selected year,
                // which is why FYChanged does not rebuild it.
                MasterDBContext = new MasterContext(Shared.GetCnStrFor("MASTER"));
                DatabaseContextGstr9 = new GSTR9Context(Shared.GetCnStrFor(FormInfo.SelYear));
                await GSTR9DBChanges.UpdateGstr9DBChanges(Shared.GetCnStrFor(FormInfo.SelYear),
                                                          Shared.GetDBName(FormInfo.SelYear))
                                                     .ConfigureAwait(true);
                // A 10 ms pause follows the last schema update before the exit is logged.
                await Task.Delay(10).ConfigureAwait(true);

                Logger.Debug("Exited LoadGSTR9CData");
            }
            catch(Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public async void LoadReturnStatusData()
        {
            try
            {
                Logger.Debug("Entered LoadReturnStatusData");
                // The return-status context reads from the selected year's database. FYChanged
                // builds a fresh one when the year changes.
                DatabaseReturnStatusContext = new ReturnStatusContext(Shared.GetCnStrFor(FormInfo.SelYear));
                await Task.Delay(10).ConfigureAwait(true);
                Logger.Debug("Exited LoadReturnStatusData");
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

                // The event args reach the toolbox through ToolboxViewModel.DataSource rather than
                // as an argument, so they must be assigned before ToolBoxClick. The GroupViewItem
                // carries only the command text, and FormInfo supplies the taxpayer.
                var groupViewItem = new GroupViewItem();
                groupViewItem.Text = "Send WAPro Msg With DataSource";
                ToolboxViewModel.DataSource = e;
                ToolboxViewModel.ToolBoxClick(groupViewItem, FormInfo);
                Logger.Debug("Exited SendWhatsApp");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Invoked When the Finalcial Year Combo box value is changed. 
        /// Re-creates the GSTR9C, GSTR9 and return status Database objects for the selected year.
        /// </summary>
        /// <param name="sender">Object Refernece of sender</param>
        /// <param name="e">Instance of SelectionChangedEventArgs</param>
        public void FYChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                Logger.Debug("Entered FYChanged");
                // The contexts are rebuilt from FormInfo.SelYear as it stands when this handler
                // runs.
                DatabaseContext = new GSTR9CContext(Shared.GetCnStrFor(FormInfo.SelYear));
                // Unlike LoadGSTR9CData, the two schema updates are started without being awaited.
                // The new contexts are assigned while the updates may still be running, and the
                // handler returns before they finish.
                GSTR9CDBChanges.UpdateGstr9CDBChanges(Shared.GetCnStrFor(FormInfo.SelYear), Shared.GetDBName(FormInfo.SelYear));
                DatabaseContextGstr9 = new GSTR9Context(Shared.GetCnStrFor(FormInfo.SelYear));
                GSTR9DBChanges.UpdateGstr9DBChanges(Shared.GetCnStrFor(FormInfo.SelYear), Shared.GetDBName(FormInfo.SelYear));
                // The return status context lives in the year's database too, so it is rebuilt
                // for the selected year. The ack number and status need no call here: the new
                // DatabaseContext makes the control reload its data and raise LoadReturnAckNo.
                DatabaseReturnStatusContext = new ReturnStatusContext(Shared.GetCnStrFor(FormInfo.SelYear));
                Logger.Debug("Exited FYChanged");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Loads the GSTR-9C Ack No, Return Date and Return Status fields from the saved return file status.
        /// </summary>
        /// <param name="sender">Object Refernece of sender</param>
        /// <param name="e">Instance of EventArgs</param>
        public async void LoadReturnAckNo(object sender, EventArgs e)
        {
            try
            {
                using (MainContext db = new MainContext())
                {
                    // The saved period is matched by month name: SelMonth's code is mapped through
                    // SharedLists.MonthList, and an unknown code gives a null name.
                    var RetPeriod = SharedLists.MonthList.Where(x => x.Code == FormInfo.SelMonth).Select(x => x.Name).FirstOrDefault();

                    // Three queries with the same filter read AckNo, Status and RetDate in turn.
                    // FirstOrDefaultAsync gives null for each when no GSTR-9C row exists for this
                    // taxpayer, year and period.
                    var ackNo = await db.dbRetFileStatus.Where(x => x.TPClientId == FormInfo.TaxPayerID &&
                                                    x.RetPeriod == RetPeriod && x.FY == FormInfo.SelYear &&
                                                  x.FormNo == "GSTR-9C").Select(x => x.AckNo).FirstOrDefaultAsync().ConfigureAwait(true);

                    ReturnAckNo = ackNo;
                    var status = await db.dbRetFileStatus.Where(x => x.TPClientId == FormInfo.TaxPayerID &&
                                                    x.RetPeriod == RetPeriod && x.FY == FormInfo.SelYear &&
                                                    x.FormNo == "GSTR-9C").Select(x => x.Status).FirstOrDefaultAsync().ConfigureAwait(true);

                    var retDate = await db.dbRetFileStatus.Where(x => x.TPClientId == FormInfo.TaxPayerID &&
                                                    x.RetPeriod == RetPeriod && x.FY == FormInfo.SelYear &&
                                                    x.FormNo == "GSTR-9C").Select(x => x.RetDate).FirstOrDefaultAsync().ConfigureAwait(true);

                    // Filed and submitted returns are labelled read-only. Any other saved status,
                    // such as "Data Uploaded", is shown as stored, and a missing row leaves
                    // ReturnStatus null.
                    if (status == "Success")
                    {
                        ReturnStatus = "Return Filed (Read Only)";
                    }
                    else if (status == "Submitted")
                    {
                        ReturnStatus = "Submitted (Read Only)";
                    }
                    else
                    {
                        ReturnStatus = status;
                    }

                    // ReturnDate is written only when the row has a date, in
                    // day/month/four-digit-year form. Rows saved by the upload and submit handlers
                    // have no date, so an earlier displayed date stays in place for them.
                    if (retDate.HasValue)
                    {
                        ReturnDate = retDate.HasValue ? retDate.Value.ToString("dd/MM/yyyy") : null;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// This method is invoked when the data upload response is received.
        /// Insert the records to ret file status table or update the status as "Data Uploaded"
        /// </summary>
        /// <param name="sender">object reference of sender</param>
        /// <param name="e">Response containing the success flag</param>
        public async void UploadDataCompleted(object sender, TxnRespWithTransAndRefID e)
        {
            try
            {
                // A null response returns before anything is logged or written.
                if (e == null) return;
                Logger.Debug("Entered UploadDataCompleted");
                // Only a true IsSuccess writes to the database; otherwise any existing row stays
                // as it was.
                if (e.IsSuccess == true)
                {
                    using (MainContext db = new MainContext())
                    {
                        // The period is always the name for month code "03", whatever SelMonth
                        // holds. The same name is used to find the row and to set RetPeriod below.
                        var strPeriod = SharedLists.MonthList.Where(t => t.Code == "03").Select(t => t.Name).FirstOrDefault();
                        // FY, taxpayer, form number and period together pick the row. The first
                        // match is updated; when there is none, a new row is inserted.
                        var retFileStatus = db.dbRetFileStatus.Where(x => x.FY == FormInfo.SelYear && x.TPClientId == FormInfo.TaxPayerID && x.FormNo == "GSTR-9C" && x.RetPeriod == strPeriod).FirstOrDefault();
                        var isnewFileStatus = false;
                        if (retFileStatus == null)
                        {
                            retFileStatus = new RetFileStatus();
                            isnewFileStatus = true;
                        }
                        retFileStatus.TPClientId = FormInfo.TaxPayerID;
                        // Recording the upload resets AckNo to an empty string and RetDate to
                        // null. An ack number and date saved by an earlier filing are overwritten.
                        retFileStatus.Status = "Data Uploaded";
                        retFileStatus.AckNo = "";
                        retFileStatus.FilingMode = "Online";
                        retFileStatus.FormNo = "GSTR-9C";
                        retFileStatus.FY = FormInfo.SelYear;
                        retFileStatus.RetDate = null;
                        retFileStatus.RetPeriod = SharedLists.MonthList.Where(x => x.Code == "03").Select(x => x.Name).FirstOrDefault();

                        if (isnewFileStatus == true)
                        {
                            db.dbRetFileStatus.Add(retFileStatus);
                        }
                        else
                        {
                            // Setting the state to Modified marks every mapped column for update,
                            // so SaveChangesAsync writes the whole row.
                            db.Entry(retFileStatus).State = EntityState.Modified;
                        }
                        // Only the database row changes here. The view model's ReturnStatus and
                        // ReturnAckNo show the new state only after LoadReturnAckNo runs again.
                        await db.SaveChangesAsync().ConfigureAwait(true);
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
        /// This method will be called after the GSTR-9C submission is completed. Will change the status to "Submitted"
        /// </summary>
        /// <param name="sender">object reference of sender</param>
        /// <param name="e">Response containing the success flag</param>
        public async void SubmitGSTR9CCompleted(object sender, TxnRespWithTransAndRefID e)
        {
            try
            {
                // A null response returns before anything is logged or written.
                if (e == null) return;
                Logger.Debug("Entered SubmitGSTR9CCompleted");
                // This is the same upsert as UploadDataCompleted with only the Status value
                // different. LoadReturnAckNo shows this status as "Submitted (Read Only)".
                if (e.IsSuccess == true)
                {
                    using (MainContext db = new MainContext())
                    {
                        var strPeriod = SharedLists.MonthList.Where(t => t.Code == "03").Select(t => t.Name).FirstOrDefault();
                        var retFileStatus = db.dbRetFileStatus.Where(x => x.FY == FormInfo.SelYear && x.TPClientId == FormInfo.TaxPayerID && x.FormNo == "GSTR-9C" && x.RetPeriod == strPeriod).FirstOrDefault();
                        var isnewFileStatus = false;
                        if (retFileStatus == null)
                        {
                            retFileStatus = new RetFileStatus();
                            isnewFileStatus = true;
                        }
                        retFileStatus.TPClientId = FormInfo.TaxPayerID;
                        // The ack number and return date are cleared here as well, just as after
                        // an upload.
                        retFileStatus.Status = "Submitted";
                        retFileStatus.AckNo = "";
                        retFileStatus.FilingMode = "Online";
                        retFileStatus.FormNo = "GSTR-9C";
                        retFileStatus.FY = FormInfo.SelYear;
                        retFileStatus.RetDate = null;
                        retFileStatus.RetPeriod = SharedLists.MonthList.Where(x => x.Code == "03").Select(x => x.Name).FirstOrDefault();

                        if (isnewFileStatus == true)
                        {
                            db.dbRetFileStatus.Add(retFileStatus);
                        }
                        else
                        {
                            db.Entry(retFileStatus).State = EntityState.Modified;
                        }
                        // As in the upload handler, this view model's displayed status is not
                        // refreshed by the save.
                        await db.SaveChangesAsync().ConfigureAwait(true);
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
        /// This method will be called after the GSTR-9C is filed. When an ack no is received, the ret file status is saved as "Success".
        /// </summary>
        /// <param name="sender">Refence of ViewModel</param>
        /// <param name="e">Response containing the reference or ack no</param>
        public async void FileGstr9CCompleted(object sender, TxnRespWithRefAck e)
        {
            try
            {
                // A null response returns before anything is logged or written.
                if (e == null) return;
                Logger.Debug("Entered FileGstr9CCompleted");
                // An empty or null RefOrAckNo skips the save.
                if (!string.IsNullOrEmpty(e.RefOrAckNo))
                {
                    using (MainContext db = new MainContext())
                    {
                        var strPeriod = SharedLists.MonthList.Where(t => t.Code == "03").Select(t => t.Name).FirstOrDefault();
                        // This uses the same row key as the upload and submit handlers, so a row
                        // they wrote becomes the filed record here; with no earlier row, a new one
                        // is inserted.
                        var retFileStatus = db.dbRetFileStatus.Where(x => x.FY == FormInfo.SelYear && x.TPClientId == FormInfo.TaxPayerID && x.FormNo == "GSTR-9C" && x.RetPeriod == strPeriod).FirstOrDefault();
                        var isnewFileStatus = false;
                        if (retFileStatus == null)
                        {
                            retFileStatus = new RetFileStatus();
                            isnewFileStatus = true;
                        }
                        retFileStatus.TPClientId = FormInfo.TaxPayerID;
                        // Status "Success" with the received ack number is what LoadReturnAckNo
                        // shows as "Return Filed (Read Only)". RetDate is stamped with the local
                        // machine time.
                        retFileStatus.Status = "Success";
                        retFileStatus.AckNo = e.RefOrAckNo;
                        retFileStatus.FilingMode = "Online";
                        retFileStatus.FY = FormInfo.SelYear;
                        retFileStatus.FormNo = "GSTR-9C";
                        retFileStatus.RetDate = System.DateTime.Now;
                        retFileStatus.RetPeriod = SharedLists.MonthList.Where(x => x.Code == "03").Select(x => x.Name).FirstOrDefault();

                        if (isnewFileStatus == true)
                        {
                            db.dbRetFileStatus.Add(retFileStatus);
                        }
                        else
                        {
                            // Modified marks every column for update, so the new status, ack
                            // number and date are all written to the existing row.
                            db.Entry(retFileStatus).State = EntityState.Modified;
                        }
                        await db.SaveChangesAsync().ConfigureAwait(true);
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
        /// Invoked When the View Mode(Saved Date and Gov Data) combo box value is changed. 
        /// Re-creates the GSTR9 Database object for the selected year.
        /// </summary>
        /// <param name="sender">Object Refernece of sender</param>
        /// <param name="e">Instance of SelectionChangedEventArgs</param>
        public void ViewModeChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                Logger.Debug("Entered ViewModeChanged");
                // Only the GSTR9 context is replaced, and the new instance raises PropertyChanged
                // so bound controls reload. The GSTR9C and return-status contexts keep their
                // current instances.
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
