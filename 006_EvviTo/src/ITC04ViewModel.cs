/*
 * Holds the ITC-04 workspace state for one taxpayer and records the outcome of online ITC-04
 * actions. The constructor builds the tab header, loads authorized signatories and the default
 * signer from the main database, and opens year-specific contexts for ITC-04 data and return
 * status. It then reads the stored acknowledgement number and status. The upload, submit and file
 * completion handlers each insert or update one return-file-status row, keyed by taxpayer,
 * financial year, form number "ITC-04" and the period name found in QuarterList for
 * FormInfo.SelMonth. Every method logs and swallows its own exceptions, so a failure leaves
 * properties at whatever values were reached.
 */
using SHDocVw;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Entity;
using System.Linq;
using EvviTo.API;
using EvviTo.Controls;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using static EvviTo.Controls.SharedLists;
using static EvviTo.Shared;

namespace EvviTo
{
    /// <summary>
    /// Every property setter here returns early when the new value equals the old one, using
    /// ordinal comparison for strings and object.Equals for references. RaisePropertyChanged
    /// therefore fires only on a real change, and the name passed must match the property name for
    /// bindings to update.
    /// </summary>
    class ITC04ViewModel : Workspace
    {

        /// <summary>
        /// Chosen signing method; the constructor sets it to "DSC" and no other code in this class
        /// assigns it.
        /// </summary>
        private string _signType;
        public string signType
        {
            get
            {
                return _signType;
            }
            set
            {
                if (String.Equals(_signType, value, StringComparison.Ordinal))
                {
                    return;
                }
                _signType = value;
                RaisePropertyChanged("signType");
            }
        }

        /// <summary>
        /// Signatories offered for selection: Name is first, middle and last name joined by single
        /// spaces, and Code is the PAN.
        /// </summary>
        private ObservableCollection<ListCodeItem> _AuthSignatory;
        public ObservableCollection<ListCodeItem> AuthSignatory
        {
            get { return _AuthSignatory; }
            set
            {
                if (object.Equals(_AuthSignatory, value))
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
            get
            {
                return _AuthPersonAadhaar;
            }
            set
            {
                if (String.Equals(_AuthPersonAadhaar, value, StringComparison.Ordinal))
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
            get
            {
                return _AuthPersonPAN;
            }
            set
            {
                if (String.Equals(_AuthPersonPAN, value, StringComparison.Ordinal))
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
            get
            {
                return _AuthPersonName;
            }
            set
            {
                if (String.Equals(_AuthPersonName, value, StringComparison.Ordinal))
                {
                    return;
                }
                _AuthPersonName = value;
                RaisePropertyChanged("AuthPersonName");
            }
        }

        private string _SummaryAsOnDate;
        public string SummaryAsOnDate
        {
            get
            {
                return _SummaryAsOnDate;
            }
            set
            {
                if (String.Equals(_SummaryAsOnDate, value, StringComparison.Ordinal))
                {
                    return;
                }
                _SummaryAsOnDate = value;
                RaisePropertyChanged("SummaryAsOnDate");
            }
        }

        /// <summary>
        /// Set to "" in the constructor, then replaced by LoadReturnAckNo, which leaves it null
        /// when no status row exists.
        /// </summary>
        private string _ReturnAckNo;
        public string ReturnAckNo
        {
            get
            {
                return _ReturnAckNo;
            }
            set
            {
                if (String.Equals(_ReturnAckNo, value, StringComparison.Ordinal))
                {
                    return;
                }
                _ReturnAckNo = value;
                RaisePropertyChanged("ReturnAckNo");
            }
        }

        /// <summary>
        /// Display text derived from the stored status by the switch in LoadReturnAckNo, not the
        /// raw database value for the "Success" and "Submitted" cases.
        /// </summary>
        private string _ReturnStatus;
        public string ReturnStatus
        {
            get
            {
                return _ReturnStatus;
            }
            set
            {
                if (String.Equals(_ReturnStatus, value, StringComparison.Ordinal))
                {
                    return;
                }
                _ReturnStatus = value;
                RaisePropertyChanged("ReturnStatus");
            }
        }
        /// <summary>
        /// The constructor sets this to "Saved Data" and nothing else in this class changes it.
        /// </summary>
        private string _ViewMode;
        public string ViewMode
        {
            get
            {
                return _ViewMode;
            }
            set
            {
                if (String.Equals(_ViewMode, value, StringComparison.Ordinal))
                {
                    return;
                }
                _ViewMode = value;
                RaisePropertyChanged("ViewMode");
            }
        }

        /// <summary>
        /// Replaced whenever the financial year is (re)loaded, because each instance is built from
        /// the connection string for FormInfo.SelYear.
        /// </summary>
        private ReturnStatusContext _DatabaseReturnStatusContext;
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

        /// <summary>
        /// Same per-year rule as the return status context: a new instance is created for the
        /// current SelYear in LoadITC04Data and FYChanged.
        /// </summary>
        private ITC04Context _DatabaseContext;
        public ITC04Context DatabaseContext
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

        private TPSession _tpSession;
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

        /// <summary>
        /// True for every license type except DemoExpired, as decided once in the constructor.
        /// </summary>
        private bool _LicenseVersion;
        public bool LicenseVersion
        {
            get
            {
                return _LicenseVersion;
            }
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

        private SHDocVw.InternetExplorer _wb;
        private SHDocVw.InternetExplorer wb
        {
            get { return _wb; }
            set
            {
                if (object.Equals(_wb, value))
                {
                    return;
                }
                _wb = value;
                RaisePropertyChanged("wb");
            }
        }

        /// <summary>
        /// The steps run in order, and each depends on the ones before it. First the period is
        /// fixed, then the header and signer data are loaded. After that ReturnAckNo is cleared,
        /// the contexts are opened and the status lookup starts. An exception at any step skips all
        /// later steps.
        /// </summary>
        public ITC04ViewModel(TPFormInfo tpfInfo)
        {
            try
            {

                Logger.Debug("Entered Constructor");

                // This writes into the caller's TPFormInfo object, not a copy, so the caller also
                // sees SelMonth as "13". It must come before GetReturnFilingPeriod and before
                // every QuarterList lookup, because they all read SelMonth.
                tpfInfo.SelMonth = "13";
                FormInfo = tpfInfo;
                FilingPeriod = GetReturnFilingPeriod(FormInfo.SelMonth, FormInfo.SelYear);

                // Any license type other than DemoExpired enables the licensed features, including
                // non-demo types.
                if (App.LicenseVersion != App.LicenseTypes.DemoExpired)
                {
                    LicenseVersion = true;
                }
                else
                {
                    LicenseVersion = false;
                }

                //Load Title
                if (FormInfo.TaxPayerName.Length > 20)
                {
                    Header = "ITC04 - " + FormInfo.TaxPayerName.Substring(0, 20) + "..";
                }
                else
                {
                    Header = "ITC04 - " + FormInfo.TaxPayerName;
                }

                ViewMode = "Saved Data";

                // The main context is disposed at the end of this block, so all signatory data
                // must be read inside it.
                using (var db1 = new MainContext())
                {

                    signType = "DSC";

                    AuthSignatory = new ObservableCollection<ListCodeItem>();
                    // ToList materializes the query before the loop, so the context is not
                    // enumerated while items are added. The names are joined in memory here: a
                    // null middle name becomes empty, giving two spaces between first and last
                    // name.
                    foreach (AuthorizedPersonDetails authsignatory in db1.dbAuthorizedPersons.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.AuthSignatoryFlag == true).Distinct().ToList())
                    {
                        ListCodeItem listcodeitem = new ListCodeItem();
                        listcodeitem.Name = authsignatory.FirstName + " " + authsignatory.MiddleName + " " + authsignatory.LastName;
                        listcodeitem.Code = authsignatory.PAN;
                        AuthSignatory.Add(listcodeitem);
                    }

                    // The three queries below use the same filter for the default person. Each
                    // yields null when the taxpayer has no row with SetAsDefault set.
                    AuthPersonName = db1.dbAuthorizedPersons.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.SetAsDefault == true).
                        Select(x => x.FirstName + " " + x.MiddleName + " " + x.LastName).
                        FirstOrDefault();
                    AuthPersonPAN = db1.dbAuthorizedPersons.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.SetAsDefault == true).
                       Select(x => x.PAN).
                       FirstOrDefault();
                    AuthPersonAadhaar = db1.dbAuthorizedPersons.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.SetAsDefault == true).
                        Select(x => x.AadhaarNo).
                        FirstOrDefault();
                }
                // ReturnAckNo is cleared before the asynchronous lookup, so the view shows an
                // empty value until the lookup completes.
                ReturnAckNo = "";
                // LoadReturnStatusData and LoadITC04Data contain no await, so they finish before
                // this constructor continues.
                LoadReturnStatusData();
                LoadITC04Data();
                // LoadReturnAckNo is async void and awaits database calls, so the constructor
                // reaches tpSession and returns before ReturnAckNo and ReturnStatus are filled.
                // Its errors are logged inside that method rather than by this constructor's
                // catch.
                LoadReturnAckNo(null, null);
                tpSession = new TPSession(FormInfo.TaxPayerID);
                Logger.Debug("Exited Constructor");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Despite being async, this runs synchronously because it has no await. It replaces
        /// DatabaseContext with a new context whose connection string is chosen by GetCnStrFor for
        /// the selected year.
        /// </summary>
        public async void LoadITC04Data()
        {
            try
            {
                Logger.Debug("Entered LoadITC04Data");
                DatabaseContext = new ITC04Context(GetCnStrFor(FormInfo.SelYear));
                Logger.Debug("Exited LoadITC04Data");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Static, so one logger is shared by all instances of this view model.
        /// </summary>
        private static readonly NLogLogger Logger = new NLogLogger(typeof(GSTR1ViewModel));

        /// <summary>
        /// Runs synchronously like LoadITC04Data and swaps in a return status context for
        /// FormInfo.SelYear.
        /// </summary>
        public async void LoadReturnStatusData()
        {
            try
            {
                Logger.Debug("Entered LoadReturnStatusData");
                DatabaseReturnStatusContext = new ReturnStatusContext(GetCnStrFor(FormInfo.SelYear));
                Logger.Debug("Exited LoadReturnStatusData");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Ignores sender and event arguments and reads FormInfo.SelYear as it stands when the
        /// event fires. Replacing both context properties raises change notifications, so bound
        /// views pick up the new year's data.
        /// </summary>
        public void FYChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                Logger.Debug("Entered FYChanged");
                // This rebuilds the ITC04 and return status contexts. The acknowledgement number
                // and status are not reloaded here.
                DatabaseContext = new ITC04Context(GetCnStrFor(FormInfo.SelYear));
                DatabaseReturnStatusContext = new ReturnStatusContext(GetCnStrFor(FormInfo.SelYear));
                Logger.Debug("Exited FYChanged");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Both queries use the same filter: taxpayer, the period name looked up in QuarterList for
        /// SelMonth, financial year, and form "ITC-04". They read the acknowledgement number and
        /// then the status of the first matching row. With no matching row, both ReturnAckNo and
        /// the raw status are null.
        /// </summary>
        public async void LoadReturnAckNo(object sender, EventArgs e)
        {
            try
            {
                using (var db1 = new MainContext())
                {
                    var RetPeriod = QuarterList.Where(x => x.Code == FormInfo.SelMonth).Select(x => x.Name).FirstOrDefault();
                    ReturnAckNo = await db1.dbRetFileStatus.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.RetPeriod == RetPeriod && x.FY == FormInfo.SelYear && x.FormNo == "ITC-04").Select(x => x.AckNo).FirstOrDefaultAsync();

                    var status = await db1.dbRetFileStatus.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.RetPeriod == RetPeriod && x.FY == FormInfo.SelYear && x.FormNo == "ITC-04").Select(x => x.Status).FirstOrDefaultAsync();
                    // "Success" becomes "Return Filed (Read Only)" and "Submitted" becomes
                    // "Submitted (Read Only)". Any other value, such as "Data Uploaded" or null,
                    // is shown unchanged.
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
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public void DownloadDataCompleted(object sender, TxnRespWithObj<Itc04> txnResp)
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
        /// Returns at once for a null response. Otherwise it inserts or updates the status row for
        /// this taxpayer, year and period as a filed return. The displayed ReturnAckNo and
        /// ReturnStatus are not refreshed by this handler.
        /// </summary>
        public async void FileItc04DataCompleted(object sender, TxnRespWithRefAck e)
        {
            try
            {
                if (e == null)
                {
                    return;
                }
                Logger.Debug("Entered FileItc04DataCompleted");
                // The filing result is stored only when RefOrAckNo is neither null nor empty.
                if (!string.IsNullOrEmpty(e.RefOrAckNo))
                {
                    using (var db1 = new MainContext())
                    {
                        string strPeriod = QuarterList.Where(t => t.Code == FormInfo.SelMonth).Select(t => t.Name).FirstOrDefault();
                        // At most one row is used; when none matches, a new entity is built and
                        // marked for insertion below.
                        var RetFileStatusRecord = db1.dbRetFileStatus.Where(x => x.FY == FormInfo.SelYear && x.TPClientId == FormInfo.TaxPayerID && x.FormNo == "ITC-04" && x.RetPeriod == strPeriod).FirstOrDefault();
                        var IsAddNew = false;
                        if (RetFileStatusRecord == null)
                        {
                            RetFileStatusRecord = new RetFileStatus();
                            IsAddNew = true;
                        }
                        RetFileStatusRecord.TPClientId = FormInfo.TaxPayerID;
                        // After this save, LoadReturnAckNo will show "Return Filed (Read Only)"
                        // together with this acknowledgement number.
                        RetFileStatusRecord.Status = "Success";
                        RetFileStatusRecord.AckNo = e.RefOrAckNo;
                        RetFileStatusRecord.FilingMode = "Online";
                        RetFileStatusRecord.FY = FormInfo.SelYear;
                        RetFileStatusRecord.FormNo = "ITC-04";
                        // Local machine time marks when the filing result was recorded.
                        RetFileStatusRecord.RetDate = DateTime.Now;
                        // The same QuarterList lookup as strPeriod, so the saved period matches
                        // the one used to find the row.
                        RetFileStatusRecord.RetPeriod = QuarterList.Where(x => x.Code == FormInfo.SelMonth).Select(x => x.Name).FirstOrDefault();
                        if (IsAddNew)
                        {
                            db1.dbRetFileStatus.Add(RetFileStatusRecord);
                        }
                        else
                        {
                            // Marking the entity Modified makes Entity Framework update all of its
                            // mapped columns, not only those that changed.
                            db1.Entry(RetFileStatusRecord).State = System.Data.Entity.EntityState.Modified;
                        }
                        // The caller of this async void handler cannot await the save; a save
                        // failure is caught and logged below.
                        await db1.SaveChangesAsync();
                    }
                }
                Logger.Debug("Exited FileItc04DataCompleted");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Returns at once for a null response, and writes nothing unless IsSuccess is true. On
        /// success it records "Data Uploaded" for this period, using the same find-or-create steps
        /// as the filing handler.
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
                if (e.IsSuccess)
                {
                    using (var db1 = new MainContext())
                    {
                        string strPeriod = QuarterList.Where(t => t.Code == FormInfo.SelMonth).Select(t => t.Name).FirstOrDefault();
                        var RetFileStatusRecord = db1.dbRetFileStatus.Where(x => x.FY == FormInfo.SelYear && x.TPClientId == FormInfo.TaxPayerID && x.FormNo == "ITC-04" && x.RetPeriod == strPeriod).FirstOrDefault();
                        var IsAddNew = false;
                        if (RetFileStatusRecord == null)
                        {
                            RetFileStatusRecord = new RetFileStatus();
                            IsAddNew = true;
                        }
                        RetFileStatusRecord.TPClientId = FormInfo.TaxPayerID;
                        // This overwrites any earlier status for the same row. For example, a row
                        // that was "Success" with an acknowledgement number becomes "Data
                        // Uploaded" with an empty AckNo and no RetDate.
                        RetFileStatusRecord.Status = "Data Uploaded";
                        RetFileStatusRecord.AckNo = "";
                        RetFileStatusRecord.FilingMode = "Online";
                        RetFileStatusRecord.FormNo = "ITC-04";
                        RetFileStatusRecord.FY = FormInfo.SelYear;
                        RetFileStatusRecord.RetDate = null;
                        RetFileStatusRecord.RetPeriod = QuarterList.Where(x => x.Code == FormInfo.SelMonth).Select(x => x.Name).FirstOrDefault();
                        if (IsAddNew)
                        {
                            db1.dbRetFileStatus.Add(RetFileStatusRecord);
                        }
                        else
                        {
                            // An existing row is updated in place with all columns marked changed,
                            // so the cleared AckNo and null RetDate are stored.
                            db1.Entry(RetFileStatusRecord).State = System.Data.Entity.EntityState.Modified;
                        }
                        await db1.SaveChangesAsync();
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
        /// Returns at once for a null response, and writes nothing unless IsSuccess is true. On
        /// success it records "Submitted" for this period, which LoadReturnAckNo later shows as
        /// "Submitted (Read Only)".
        /// </summary>
        public async void SubmitITC04Completed(object sender, TxnRespWithTransAndRefID e)
        {
            try
            {
                if (e == null)
                {
                    return;
                }
                Logger.Debug("Entered SubmitITC04Completed");
                if (e.IsSuccess)
                {
                    using (var db1 = new MainContext())
                    {
                        string strPeriod = QuarterList.Where(t => t.Code == FormInfo.SelMonth).Select(t => t.Name).FirstOrDefault();
                        var RetFileStatusRecord = db1.dbRetFileStatus.Where(x => x.FY == FormInfo.SelYear && x.TPClientId == FormInfo.TaxPayerID && x.FormNo == "ITC-04" && x.RetPeriod == strPeriod).FirstOrDefault();
                        var IsAddNew = false;
                        if (RetFileStatusRecord == null)
                        {
                            RetFileStatusRecord = new RetFileStatus();
                            IsAddNew = true;
                        }
                        RetFileStatusRecord.TPClientId = FormInfo.TaxPayerID;
                        RetFileStatusRecord.Status = "Submitted";
                        // Submitting clears any stored acknowledgement number and return date, so
                        // only the filing handler leaves a non-empty AckNo in the row.
                        RetFileStatusRecord.AckNo = "";
                        RetFileStatusRecord.FilingMode = "Online";
                        RetFileStatusRecord.FormNo = "ITC-04";
                        RetFileStatusRecord.FY = FormInfo.SelYear;
                        RetFileStatusRecord.RetDate = null;
                        RetFileStatusRecord.RetPeriod = QuarterList.Where(x => x.Code == FormInfo.SelMonth).Select(x => x.Name).FirstOrDefault();
                        if (IsAddNew)
                        {
                            db1.dbRetFileStatus.Add(RetFileStatusRecord);
                        }
                        else
                        {
                            db1.Entry(RetFileStatusRecord).State = System.Data.Entity.EntityState.Modified;
                        }
                        // The row is saved with the status columns set above; ReturnStatus in the
                        // view changes only when LoadReturnAckNo runs again.
                        await db1.SaveChangesAsync();
                    }
                }
                Logger.Debug("Exited SubmitITC04Completed");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
    }
}
