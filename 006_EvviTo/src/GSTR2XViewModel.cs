/*
 * Drives one taxpayer's GSTR-2X return screen for the month and year held in FormInfo. The
 * constructor fills the header, signing type and authorized-person fields from MainContext, opens
 * the per-year contexts, then reads any stored filing row into ReturnAckNo, ReturnStatus and
 * ReturnDate. The upload, submit and file completion handlers each insert or update that same
 * RetFileStatus row, matched on year, client id, form "GSTR-2X" and month name, setting its status
 * to "Data Uploaded", "Submitted" or "Success". LoadReturnAckNo reads the row back and maps
 * "Success" and "Submitted" to read-only labels.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Notifications.Wpf;
using RestSharp;
using Syncfusion.Windows.Tools.Controls;
using System;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using System.ServiceProcess;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using EvviTo.API;
using EvviTo.Controls;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;

namespace EvviTo
{
    /// <summary>
    /// Every public handler wraps its body in try/catch and only logs failures, so a failing step
    /// leaves the bound properties as they were and the UI gets no error.
    /// </summary>
    class GSTR2XViewModel : Workspace
    {
        /// <summary>
        /// Holds "DSC" or "EVC" as chosen from the constitution, unless the default authorized
        /// person's stored SignType replaces it.
        /// </summary>
        private string _signType;
        /// <summary>
        /// One entry per authorized person flagged as signatory: Name is the joined full name and
        /// Code is the PAN.
        /// </summary>
        private ObservableCollection<ListCodeItem> _AuthSignatory;
        private string _AuthPersonAadhaar;
        private string _BranchName;
        private string _AuthPersonPAN;
        private string _AuthPersonName;
        private string _SummaryAsOnDate;
        private string _RegistrationDate;
        private string _ReturnAckNo;
        private string _ReturnStatus;
        private string _Constitution;
        private string _ReturnDate;
        /// <summary>
        /// Set once to "Download Data" in the constructor; the ViewModeChanged handler does not
        /// change it.
        /// </summary>
        private string _ViewMode;
        /// <summary>
        /// Opened for the year in FormInfo.SelYear, with the same connection string as the GSTR2X
        /// context, and rebuilt when the year changes.
        /// </summary>
        private ReturnStatusContext _DatabaseReturnStatusContext;
        /// <summary>
        /// Per-year context built from Shared.GetCnStrFor(FormInfo.SelYear); a new instance
        /// replaces it on each load or year change.
        /// </summary>
        private GSTR2XContext _DatabaseContext;
        /// <summary>
        /// Unlike the two per-year contexts, this one always uses the "MASTER" connection string.
        /// </summary>
        private MasterContext _SearchTaxPayerDBContext;
        /// <summary>
        /// Created last in the constructor, after every load call, from the taxpayer id alone.
        /// </summary>
        private TPSession _tpSession;
        /// <summary>
        /// True for every licence type except DemoExpired.
        /// </summary>
        private bool _LicenseVersion;
        private bool _IsCorporateVersion;
        /// <summary>
        /// Text from Shared.GetReturnFilingPeriod for the month and year at construction; the month
        /// and year handlers do not recompute it.
        /// </summary>
        private string _FilingPeriod;

        /// <summary>
        /// Each setter in this class returns early when the value is unchanged, so bindings get no
        /// redundant PropertyChanged events; strings use ordinal, case-sensitive comparison.
        /// </summary>
        public string signType
        {
            get
            { return _signType; }
            set
            {
                if (string.Equals(_signType, value, StringComparison.Ordinal))
                    return;
                _signType = value;
                RaisePropertyChanged("signType");
            }
        }
        /// <summary>
        /// Equals on two collections compares references, so assigning a new collection always
        /// notifies, even when its contents match the old one.
        /// </summary>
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
                if (string.Equals(_AuthPersonAadhaar, value, StringComparison.Ordinal))
                    return;
                _AuthPersonAadhaar = value;
                RaisePropertyChanged("AuthPersonAadhaar");
            }
        }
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
        public string SummaryAsOnDate
        {
            get { return _SummaryAsOnDate; }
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
            get { return _RegistrationDate; }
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
            get { return _ReturnAckNo; }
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
            get { return _ReturnStatus; }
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
            get { return _Constitution; }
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
            get { return _ReturnDate; }
            set
            {
                if (string.Equals(_ReturnDate, value, StringComparison.Ordinal))
                    return;
                _ReturnDate = value;
                RaisePropertyChanged("ReturnDate");
            }
        }
        public string ViewMode
        {
            get { return _ViewMode; }
            set
            {
                if (string.Equals(_ViewMode, value, StringComparison.Ordinal))
                    return;
                _ViewMode = value;
                RaisePropertyChanged("ViewMode");
            }
        }
        /// <summary>
        /// Context instances are compared with object.Equals, so each freshly created context
        /// raises a change notification.
        /// </summary>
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
        public GSTR2XContext DatabaseContext
        {
            get { return _DatabaseContext; }
            set
            {
                if (object.Equals(_DatabaseContext, value))
                    return;
                _DatabaseContext = value;
                RaisePropertyChanged("DatabaseContext");
            }
        }
        public MasterContext SearchTaxPayerDBContext
        {
            get => _SearchTaxPayerDBContext;
            set
            {
                if (object.Equals(_SearchTaxPayerDBContext, value))
                    return;
                _SearchTaxPayerDBContext = value;
                RaisePropertyChanged("SearchTaxPayerDBContext");
            }
        }
        public TPSession tpSession
        {
            get => _tpSession;
            set
            {
                if (object.Equals(_tpSession, value))
                    return;
                _tpSession = value;
                RaisePropertyChanged("tpSession");
            }
        }

        /// <summary>
        /// Compared by value, so setting the same flag twice raises one notification at most.
        /// </summary>
        public bool LicenseVersion
        {
            get { return _LicenseVersion; }
            set
            {
                if (_LicenseVersion == value)
                    return;
                _LicenseVersion = value;
                RaisePropertyChanged("LicenseVersion");
            }
        }
        public bool IsCorporateVersion
        {
            get { return _IsCorporateVersion; }
            set
            {
                if (_IsCorporateVersion == value)
                    return;
                _IsCorporateVersion = value;
                RaisePropertyChanged("IsCorporateVersion");
            }
        }

        /// <summary>
        /// Uses an ordinal comparison like the other string properties, so a value that differs
        /// only in letter case still counts as a change.
        /// </summary>
        public string FilingPeriod
        {
            get => _FilingPeriod;
            set
            {
                if (string.Equals(_FilingPeriod, value, StringComparison.Ordinal))
                    return;
                _FilingPeriod = value;
                RaisePropertyChanged("FilingPeriod");
            }
        }

        /// <summary>
        /// One static logger shared by all instances; the Entered/Exited debug pairs in each method
        /// show how far a call got.
        /// </summary>
        private static readonly NLogLogger Logger = new NLogLogger(typeof(GSTR2XViewModel));

        /// <summary>
        /// Steps run in order: defaults, header, signing data, per-year contexts, filing status,
        /// session. An exception at any step, such as a null TaxPayerName, is logged and every
        /// later step is skipped, which leaves those properties null.
        /// </summary>
        public GSTR2XViewModel(TPFormInfo tpfInfo)
        {
            try
            {
                Logger.Debug("Entered Constructor");
                FormInfo = tpfInfo;

                // Defaults to the previous calendar month as two digits, e.g. "02" when today is
                // in March. In January this gives "12" while SelYear stays as passed in.
                if (string.IsNullOrEmpty(FormInfo.SelMonth))
                    FormInfo.SelMonth = DateTime.Today.AddMonths(-1).ToString("MM");

                // Computed after the month default so the period text never has an empty month.
                FilingPeriod = Shared.GetReturnFilingPeriod(FormInfo.SelMonth, FormInfo.SelYear);

                // Any licence state other than DemoExpired, including demo or full, sets the flag
                // true.
                if (App.LicenseVersion != App.LicenseTypes.DemoExpired)
                {
                    LicenseVersion = true;
                }
                else
                {
                    LicenseVersion = false;
                }

                IsCorporateVersion = App.IsCorporateVersion;

                // Update Header
                if (FormInfo.TaxPayerName.Length > 20)
                {
                    // Names longer than 20 characters are cut: a 25-character name shows its first
                    // 20 characters followed by "..", so the tab text stays short.
                    Header = "GSTR2X - " + FormInfo.TaxPayerName.Substring(0, 20) + "..";
                }
                else
                {
                    Header = "GSTR2X - " + FormInfo.TaxPayerName;
                }

                ViewMode = "Download Data";

                using (var db = new MainContext())
                {
                    // FirstOrDefault gives null when the taxpayer has no info row; the empty check
                    // below treats that like a blank constitution.
                    Constitution = db.dbTaxPayerInfo.Where(x => x.TPClientId == FormInfo.TaxPayerID).Select(x => x.Constitution).FirstOrDefault();

                    // A missing constitution falls back to DSC.
                    if (string.IsNullOrEmpty(Constitution))
                    {
                        signType = "DSC";
                    }
                    else
                    {
                        // Company and LLP constitutions listed here get DSC; any other value, such
                        // as an individual or partnership string, gets EVC. Matching is exact, so
                        // a variation in case or spacing falls to EVC.
                        switch (Constitution)
                        {
                            case "Limited Liability Partnership":
                            case "Foreign Limited Liability Partnership":
                            case "Private Limited Company":
                            case "Public Limited Company":
                            case "Public Sector Undertaking":
                            case "Unlimied Company":
                            case "Unlimited Company":
                            case "Foreign Company":
                                signType = "DSC";
                                break;
                            default:
                                signType = "EVC";
                                break;
                        }
                    }

                    // A new collection is built on each construction and filled with all rows, so
                    // no earlier entries carry over.
                    AuthSignatory = new ObservableCollection<ListCodeItem>();

                    foreach (var o in db.dbAuthorizedPersons.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.AuthSignatoryFlag == true).Distinct().ToList())
                    {
                        ListCodeItem item = new ListCodeItem();
                        // Middle name is joined with single spaces regardless of content, so a
                        // blank middle name yields two spaces between first and last name.
                        item.Name = o.FirstName + " " + o.MiddleName + " " + o.LastName;
                        item.Code = o.PAN;
                        AuthSignatory.Add(item);
                    }

                    // Name, PAN and Aadhaar come from three separate queries with the same filter.
                    // With no default person all three are null, and the bound fields show empty.
                    AuthPersonName = db.dbAuthorizedPersons.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.SetAsDefault).Select(x => x.FirstName + " " + x.MiddleName + " " + x.LastName).FirstOrDefault();
                    AuthPersonPAN = db.dbAuthorizedPersons.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.SetAsDefault).Select(x => x.PAN).FirstOrDefault();
                    AuthPersonAadhaar = db.dbAuthorizedPersons.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.SetAsDefault).Select(x => x.AadhaarNo).FirstOrDefault();
                    // The leading space is always added, so a missing branch name produces " "
                    // rather than null.
                    BranchName = " " + db.dbTaxPayerInfo.Where(x => x.TPClientId == FormInfo.TaxPayerID).Select(x => x.BranchName).FirstOrDefault();

                    // A default person's stored SignType wins over the constitution rule above; a
                    // null or empty value keeps the constitution-based choice.
                    var Sign = db.dbAuthorizedPersons.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.SetAsDefault).Select(x => x.SignType).FirstOrDefault();

                    if (!string.IsNullOrEmpty(Sign))
                    {
                        signType = Sign;
                    }
                }

                // These are cleared before the loads below. LoadReturnStatusData and
                // LoadGSTR2XData are async void and are not awaited, but each sets its contexts
                // before its first await. Those contexts therefore exist when the constructor
                // moves on, while the database update call may still be running.
                ReturnAckNo = "";
                ReturnDate = "";

                // Load Return Status Data
                LoadReturnStatusData();

                // Load Database
                LoadGSTR2XData();

                // Passing nulls reuses the event-handler signature. Only the code before the first
                // await runs here, so ReturnAckNo, ReturnStatus and ReturnDate are filled after
                // the constructor has returned.
                LoadReturnAckNo(null, null);

                // Created after the data loads, so a failure in an earlier synchronous step means
                // no session object exists.
                tpSession = new TPSession(FormInfo.TaxPayerID);

                Logger.Debug("Exited Constructor");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        // Database Loading
        public async void LoadGSTR2XData()
        {
            // The master and per-year contexts are assigned before any await, so callers see them
            // at once. UpdateGSTR2X then runs for the same year's connection string and database
            // name, and its failure is logged here.
            try
            {
                Logger.Debug("Entered LoadGSTR2XData");

                // Opened on every call, so each reload replaces the previous master context
                // instance.
                SearchTaxPayerDBContext = new MasterContext(Shared.GetCnStrFor("MASTER"));
                DatabaseContext = new GSTR2XContext(Shared.GetCnStrFor(FormInfo.SelYear));
                // The year passed to both Shared helpers is read once per call; if SelYear changes
                // mid-await, the contexts above still point at the old year.
                await GSTR2XDBChanges.UpdateGSTR2X(Shared.GetCnStrFor(FormInfo.SelYear), Shared.GetDBName(FormInfo.SelYear));
                // A short delay after the update; the method then only logs its exit.
                await Task.Delay(10);

                Logger.Debug("Exited LoadGSTR2XData");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        // Event Handlers
        public void SendWhatsApp(object sender, CiEntitySendWhatsAppMsgEventArgs e)
        {
            // Forwards a send request to the shared toolbox logic. The event args go into the
            // static ToolboxViewModel.DataSource first, so they are in place when ToolBoxClick
            // runs. The item text picks which toolbox action to run.
            try
            {
                Logger.Debug("Entered SendWhatsApp");
                // Send WhatsApp Message Click
                GroupViewItem tbanySummary = new GroupViewItem();
                // The text must match what ToolBoxClick expects exactly; a different string would
                // select another action or none.
                tbanySummary.Text = "Send WAPro Msg With DataSource";

                // DataSource is static, so the last sender's args stay there for any later toolbox
                // call.
                ToolboxViewModel.DataSource = e;
                ToolboxViewModel.ToolBoxClick(tbanySummary, FormInfo);

                Logger.Debug("Exited SendWhatsApp");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Builds the return-status context for FormInfo.SelYear before its only await, so the
        /// constructor sees it assigned at once.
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
        /// <summary>
        /// Receives the download result but changes no state; only the entry and exit are logged.
        /// </summary>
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
        /// Rebuilds both per-year contexts and reruns UpdateGSTR2X using whatever FormInfo.SelYear
        /// holds when the event fires. The master context, acknowledgement fields and FilingPeriod
        /// are not reloaded here.
        /// </summary>
        public void FYChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                Logger.Debug("Entered FYChanged");
                DatabaseContext = new GSTR2XContext(Shared.GetCnStrFor(FormInfo.SelYear));
                DatabaseReturnStatusContext = new ReturnStatusContext(Shared.GetCnStrFor(FormInfo.SelYear));
                GSTR2XDBChanges.UpdateGSTR2X(Shared.GetCnStrFor(FormInfo.SelYear), Shared.GetDBName(FormInfo.SelYear));
                Logger.Debug("Exited FYChanged");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Reads the stored GSTR-2X filing row for the current client, year and month into the
        /// bound status fields. It is called with nulls from the constructor and can be wired to an
        /// event through the same signature.
        /// </summary>
        public async void LoadReturnAckNo(object sender, EventArgs e)
        {
            try
            {
                using (var db = new MainContext())
                {
                    // Rows store the period as the month name, not the code. So SelMonth "04" is
                    // looked up in MonthList and its Name is used; a code missing from the list
                    // gives null, which matches no row.
                    string RetPeriod = SharedLists.MonthList.Where(x => x.Code == FormInfo.SelMonth).Select(x => x.Name).FirstOrDefault();
                    // Acknowledgement, status and date come from three separate queries with the
                    // same filter. With no matching row each is null, so ReturnAckNo becomes null
                    // rather than keeping "".
                    ReturnAckNo = await db.dbRetFileStatus.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.RetPeriod == RetPeriod && x.FY == FormInfo.SelYear && x.FormNo == "GSTR-2X").Select(x => x.AckNo).FirstOrDefaultAsync();
                    var status = await db.dbRetFileStatus.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.RetPeriod == RetPeriod && x.FY == FormInfo.SelYear && x.FormNo == "GSTR-2X").Select(x => x.Status).FirstOrDefaultAsync();
                    var dt = await db.dbRetFileStatus.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.RetPeriod == RetPeriod && x.FY == FormInfo.SelYear && x.FormNo == "GSTR-2X").Select(x => x.RetDate).FirstOrDefaultAsync();

                    // "Success", as written by FileGstr2xDataCompleted, and "Submitted", as
                    // written by SubmitGSTR2XDataCompleted, get read-only labels for display.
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
                        // Any other stored value, such as "Data Uploaded", is shown unchanged; no
                        // row shows null.
                        ReturnStatus = status;
                    }

                    // When no date is stored, ReturnDate keeps its prior value (the "" from the
                    // constructor). A stored date shows as day, short month name and four-digit
                    // year.
                    if (dt != null)
                    {
                        ReturnDate = dt.HasValue ? dt.Value.ToString("dd-MMM-yyyy") : null;
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        // ----- GSTR2X Filing Functions --- ///
        public async void FileGstr2xDataCompleted(object sender, TxnRespWithRefAck e)
        {
            // Records a successful filing with its reference number. It updates the database only,
            // so the displayed ReturnStatus and ReturnAckNo change only when LoadReturnAckNo runs
            // again.
            try
            {
                // A null result returns before any logging, so nothing marks the call in the log.
                if (e == null)
                    return;
                Logger.Debug("Entered FileGstr2xDataCompleted");

                // An empty or null reference number leaves the stored status untouched.
                if (!string.IsNullOrEmpty(e.RefOrAckNo))
                {
                    using (MainContext db = new MainContext())
                    {
                        // Maps the month code to the stored month name, so the lookup below
                        // matches rows written by the upload and submit handlers.
                        var strPeriod = SharedLists.MonthList.Where(t => t.Code == FormInfo.SelMonth).Select(t => t.Name).FirstOrDefault();
                        // At most one row per year, client, form and period is used: an existing
                        // one is overwritten, otherwise a new one is added.
                        var retStatus = db.dbRetFileStatus.Where(x => x.FY == FormInfo.SelYear && x.TPClientId == FormInfo.TaxPayerID && x.FormNo == "GSTR-2X" && x.RetPeriod == strPeriod).FirstOrDefault();
                        bool Add = false;

                        // No earlier row means this is the first status for the period, so a new
                        // entity is created and flagged for Add.
                        if (retStatus == null)
                        {
                            retStatus = new RetFileStatus();
                            Add = true;
                        }

                        // All key fields are set again even on an existing row, so an added row
                        // and an updated row end up with identical fields.
                        retStatus.TPClientId = FormInfo.TaxPayerID;
                        retStatus.Status = "Success";
                        retStatus.AckNo = e.RefOrAckNo;
                        retStatus.FilingMode = "Online";
                        retStatus.FY = FormInfo.SelYear;
                        retStatus.FormNo = "GSTR-2X";
                        // The filing date is the local machine time when this handler runs, not a
                        // time taken from the response.
                        retStatus.RetDate = DateTime.Now;
                        // Looks up the month name again the same way as strPeriod, so the stored
                        // period equals the value the lookup matched on.
                        retStatus.RetPeriod = SharedLists.MonthList.Where(x => x.Code == FormInfo.SelMonth).Select(x => x.Name).FirstOrDefault();

                        // A fetched row is marked Modified so that all its columns are written on
                        // save; a new one is inserted.
                        if (Add)
                            db.dbRetFileStatus.Add(retStatus);
                        else
                            db.Entry(retStatus).State = System.Data.Entity.EntityState.Modified;

                        // The save is awaited inside the using block, so the context is disposed
                        // only after it completes.
                        await db.SaveChangesAsync();
                    }
                }
                // Also logged when the reference number is empty and nothing was saved.
                Logger.Debug("Exited FileGstr2xDataCompleted");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// On a successful upload, marks the period's row "Data Uploaded" and clears AckNo and
        /// RetDate. An earlier "Submitted" or "Success" row for the same period is overwritten the
        /// same way.
        /// </summary>
        public async void UploadDataCompleted(object sender, TxnRespWithTransAndRefID e)
        {
            try
            {
                if (e == null)
                    return;

                Logger.Debug("Entered UploadDataCompleted");

                // A failed upload leaves the stored row untouched and only logs entry and exit.
                if (e.IsSuccess)
                {
                    using (MainContext db = new MainContext())
                    {
                        var strPeriod = SharedLists.MonthList.Where(t => t.Code == FormInfo.SelMonth).Select(t => t.Name).FirstOrDefault();
                        var retStatus = db.dbRetFileStatus.Where(x => x.FY == FormInfo.SelYear && x.TPClientId == FormInfo.TaxPayerID && x.FormNo == "GSTR-2X" && x.RetPeriod == strPeriod).FirstOrDefault();
                        bool Add = false;

                        if (retStatus == null)
                        {
                            retStatus = new RetFileStatus();
                            Add = true;
                        }

                        retStatus.TPClientId = FormInfo.TaxPayerID;
                        // This status is not one of the two read-only ones, so LoadReturnAckNo
                        // shows it as plain text.
                        retStatus.Status = "Data Uploaded";
                        retStatus.AckNo = "";
                        retStatus.FilingMode = "Online";
                        retStatus.FormNo = "GSTR-2X";
                        retStatus.FY = FormInfo.SelYear;
                        // The date is cleared because only a filed return records a filing date.
                        retStatus.RetDate = null;
                        retStatus.RetPeriod = SharedLists.MonthList.Where(x => x.Code == FormInfo.SelMonth).Select(x => x.Name).FirstOrDefault();

                        if (Add)
                            db.dbRetFileStatus.Add(retStatus);
                        else
                            db.Entry(retStatus).State = System.Data.Entity.EntityState.Modified;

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
        /// On a successful submit, marks the period's row "Submitted" with no acknowledgement or
        /// date, using the same insert-or-update steps as the upload handler.
        /// </summary>
        public async void SubmitGSTR2XDataCompleted(object sender, TxnRespWithTransAndRefID e)
        {
            try
            {
                if (e == null)
                    return;

                Logger.Debug("Entered SubmitGSTR2XDataCompleted");

                if (e.IsSuccess)
                {
                    using (MainContext db = new MainContext())
                    {
                        var strPeriod = SharedLists.MonthList.Where(t => t.Code == FormInfo.SelMonth).Select(t => t.Name).FirstOrDefault();
                        var retStatus = db.dbRetFileStatus.Where(x => x.FY == FormInfo.SelYear && x.TPClientId == FormInfo.TaxPayerID && x.FormNo == "GSTR-2X" && x.RetPeriod == strPeriod).FirstOrDefault();
                        bool Add = false;

                        if (retStatus == null)
                        {
                            retStatus = new RetFileStatus();
                            Add = true;
                        }

                        retStatus.TPClientId = FormInfo.TaxPayerID;
                        // LoadReturnAckNo maps this value to "Submitted (Read Only)".
                        retStatus.Status = "Submitted";
                        retStatus.AckNo = "";
                        retStatus.FilingMode = "Online";
                        retStatus.FormNo = "GSTR-2X";
                        retStatus.FY = FormInfo.SelYear;
                        retStatus.RetDate = null;
                        retStatus.RetPeriod = SharedLists.MonthList.Where(x => x.Code == FormInfo.SelMonth).Select(x => x.Name).FirstOrDefault();

                        if (Add)
                            db.dbRetFileStatus.Add(retStatus);
                        else
                            db.Entry(retStatus).State = System.Data.Entity.EntityState.Modified;

                        await db.SaveChangesAsync();
                    }
                }

                Logger.Debug("Exited SubmitGSTR2XDataCompleted");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        // Control Events
        public void MonthChanged(object sender, SelectionChangedEventArgs e)
        {
            // Logs only; FilingPeriod, the acknowledgement fields and the contexts are not
            // refreshed when the month changes.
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
        /// Logs only; ViewMode keeps the value the constructor set.
        /// </summary>
        public void ViewModeChanged(object sender, SelectionChangedEventArgs e)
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
    }
}
