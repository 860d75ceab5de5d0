/*
 * Drives the CMP-08 screen for one taxpayer. The constructor reads signatory, portal-login and
 * branch details from MainContext, opens contexts for the selected financial year's database, and
 * reads the stored filing status for the selected period. The financial-year and month handlers
 * rebuild both contexts for FormInfo.SelYear. The upload, submit and file completion handlers
 * create or update a single dbRetFileStatus row per financial year, taxpayer, form "CMP-08" and
 * period name. They write the statuses "Data Uploaded", "Submitted" and "Success", which
 * LoadReturnAckNo later turns into ReturnStatus text. The constructor and each named method wrap
 * their body in a try/catch that only logs, so no exception leaves them.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Collections.ObjectModel;
using System.ServiceModel;

using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using EvviTo.Controls;
using EvviTo.API;
using System.Diagnostics;
using Syncfusion.XlsIO;
using System.Data;
using System.Data.Entity;
using MySql.Data.MySqlClient;
using System.Windows.Forms;
using Syncfusion.Windows.Shared;
using EvviTo.Controls.GSTR;
using Syncfusion.Windows.Tools.Controls;
using System.IO.Compression;

namespace EvviTo
{
    /// <summary>
    /// Inherits Workspace, which supplies the FormInfo and Header members set in the constructor.
    /// FormInfo carries the taxpayer ID, the selected financial year (SelYear) and the selected
    /// month code (SelMonth), and every query and connection string here depends on them.
    /// </summary>
    class CMP08ViewModel : Workspace
    {
        /// <summary>
        /// Static, so all instances of this view model write through one logger tagged with this
        /// type.
        /// </summary>
        private static NLogLogger Logger = new NLogLogger(typeof(CMP08ViewModel));
        #region Property Members

        private string _signType;
        /// <summary>
        /// Like every property in this class, the setter does nothing when the value is unchanged
        /// (ordinal comparison for strings, Equals for objects), so bindings see PropertyChanged
        /// only on a real change. The constructor sets this one to "DSC".
        /// </summary>
        public string signType
        {
            get { return _signType; }
            set
            {
                if (string.Equals(_signType, value, StringComparison.Ordinal))
                {
                    return;
                }
                _signType = value;
                RaisePropertyChanged(nameof(signType));
            }
        }

        private ObservableCollection<ListCodeItem> _AuthSignatory;
        /// <summary>
        /// Rebuilt by the constructor with one ListCodeItem per authorized signatory of the
        /// taxpayer: Name is the first, middle and last name joined by single spaces, and Code is
        /// the PAN.
        /// </summary>
        public ObservableCollection<ListCodeItem> AuthSignatory
        {
            get { return _AuthSignatory; }
            set
            {
                if (Object.Equals(_AuthSignatory, value))
                    return;
                _AuthSignatory = value;
                RaisePropertyChanged(nameof(AuthSignatory));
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
                RaisePropertyChanged(nameof(AuthPersonAadhaar));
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
                RaisePropertyChanged(nameof(AuthPersonPAN));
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
                RaisePropertyChanged(nameof(AuthPersonName));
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
                RaisePropertyChanged(nameof(BranchName));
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
                RaisePropertyChanged(nameof(SummaryAsOnDate));
            }
        }

        /// <summary>
        /// Filled by LoadReturnAckNo from the stored filing row; it becomes null when no row exists
        /// for the selected period.
        /// </summary>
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
                RaisePropertyChanged(nameof(ReturnAckNo));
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
                RaisePropertyChanged(nameof(ReturnDate));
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
                RaisePropertyChanged(nameof(GstUserId));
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
                RaisePropertyChanged(nameof(GstPassword));
            }
        }

        private string _ReturnStatus;
        /// <summary>
        /// Display text derived by LoadReturnAckNo from the stored status, with "Success" and
        /// "Submitted" turned into read-only labels.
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
                RaisePropertyChanged(nameof(ReturnStatus));
            }
        }

        private string _GSTPortalUserName;
        /// <summary>
        /// Portal credentials are copied from the taxpayer's dbTaxPayerInfo row in the constructor
        /// and stay null when no row exists.
        /// </summary>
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
                RaisePropertyChanged(nameof(GSTPortalUserName));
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
                RaisePropertyChanged(nameof(GSTPortalPassword));
            }
        }


        private ReturnStatusContext _DatabaseReturnStatusContext;
        /// <summary>
        /// Context for the selected financial year's database, replaced whenever
        /// LoadReturnStatusData, FYChanged or MonthChanged runs.
        /// </summary>
        public ReturnStatusContext DatabaseReturnStatusContext
        {
            get
            {
                return _DatabaseReturnStatusContext;
            }
            set
            {
                if (object.Equals(_DatabaseReturnStatusContext, value))
                {
                    return;
                }
                _DatabaseReturnStatusContext = value;
                RaisePropertyChanged(nameof(DatabaseReturnStatusContext));
            }
        }

        private string _ViewMode = string.Empty;
        /// <summary>
        /// The constructor sets this to "Saved Data".
        /// </summary>
        public string ViewMode
        {
            get { return _ViewMode; }
            set
            {
                if (string.Equals(_ViewMode, value, StringComparison.Ordinal))
                {
                    return;
                }
                _ViewMode = value;
                RaisePropertyChanged(nameof(ViewMode));
            }
        }

        private CMP08Context _DatabaseContext;
        /// <summary>
        /// Year-specific CMP-08 context. A new instance is created on load and on every
        /// financial-year or month change, each time from Shared.GetCnStrFor(FormInfo.SelYear).
        /// </summary>
        public CMP08Context DatabaseContext
        {
            get
            {
                return _DatabaseContext;
            }
            set
            {
                if (object.Equals(_DatabaseContext, value))
                {
                    return;
                }
                _DatabaseContext = value;
                RaisePropertyChanged(nameof(DatabaseContext));
            }
        }

        private TPSession _TPSession = null;
        /// <summary>
        /// Created at the end of the constructor for the taxpayer ID, after the data loads have
        /// been started.
        /// </summary>
        public TPSession tpSession
        {
            get
            {
                return _TPSession;
            }
            set
            {
                if (object.Equals(_TPSession, value))
                {
                    return;
                }
                _TPSession = value;
                RaisePropertyChanged(nameof(tpSession));
            }
        }

        #endregion Property Members

        private bool islicenseVersion = false;
        /// <summary>
        /// True for every license type except DemoExpired, as set in the constructor.
        /// </summary>
        public bool LicenseVersion { get => islicenseVersion; set { if (islicenseVersion == value) return; islicenseVersion = value; RaisePropertyChanged(nameof(LicenseVersion)); } }


        private string _FilingPeriod;
        /// <summary>
        /// Set only by the constructor, and only when FormInfo.SelMonth arrived empty; otherwise it
        /// stays null.
        /// </summary>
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
                RaisePropertyChanged(nameof(FilingPeriod));
            }
        }

        public CMP08ViewModel(TPFormInfo tpfInfo)
        {
            try
            {

                Logger.Debug("Entered Constructor");

                this.FormInfo = tpfInfo;

                // When no month is preselected, the most recently ended quarter is chosen from
                // today's month: April–June selects "03", July–September "06", October–December
                // "09" and January–March "12". FilingPeriod is that month code followed by a
                // four-character year taken from SelYear.
                if (string.IsNullOrEmpty(FormInfo.SelMonth))
                {
                    var today = DateTime.Today;
                    var month = today.ToString("MM");

                    switch (month)
                    {
                        case "04":
                        case "05":
                        case "06":
                            FormInfo.SelMonth = "03";
                            // Only the April–June case takes the year from Substring(5), the text
                            // after the fifth character; for a SelYear such as "2023-2024" this
                            // gives "032024". The other cases take the first four characters, so
                            // "2023-2024" with "06" gives "062023". If SelYear is null, the result
                            // is just the month code, such as "03".
                            this.FilingPeriod = "03" + FormInfo?.SelYear?.Substring(5) ?? "";
                            break;
                        case "07":
                        case "08":
                        case "09":
                            FormInfo.SelMonth = "06";
                            this.FilingPeriod = "06" + FormInfo?.SelYear?.Substring(0, 4) ?? "";
                            break;
                        case "10":
                        case "11":
                        case "12":
                            FormInfo.SelMonth = "09";
                            this.FilingPeriod = "09" + FormInfo?.SelYear?.Substring(0, 4) ?? "";
                            break;
                        case "01":
                        case "02":
                        case "03":
                            FormInfo.SelMonth = "12";
                            this.FilingPeriod = "12" + FormInfo?.SelYear?.Substring(0, 4) ?? "";
                            break;
                    }
                }

                if (App.LicenseVersion != App.LicenseTypes.DemoExpired)
                {
                    LicenseVersion = true;
                }
                else
                {
                    LicenseVersion = false;
                }


                // Names longer than 20 characters are cut to their first 20 characters followed by
                // "..", so a 25-character name loses its last five. A null TaxPayerName throws
                // here, and the catch then skips every step after it.
                if (FormInfo.TaxPayerName.Length > 20)
                {
                    Header = $"CMP08 - {FormInfo.TaxPayerName.Substring(0, 20)}..";
                }
                else
                {
                    Header = $"CMP08 - {FormInfo.TaxPayerName}";
                }

                ViewMode = "Saved Data";

                // A short-lived MainContext used only for the signatory, login and branch lookups;
                // it is disposed before the year-specific data is loaded.
                using (MainContext db1 = new MainContext())
                {
                    signType = "DSC";

                    #region Authorized Signatory details
                    AuthSignatory = new ObservableCollection<ListCodeItem>();
                    // Only people flagged as authorized signatories for this taxpayer are listed.
                    // Distinct runs over whole entity rows, so rows that differ in any column both
                    // appear even when they share a name and PAN.
                    foreach (var item in db1.dbAuthorizedPersons.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.AuthSignatoryFlag == true).Distinct().ToList())

                    {
                        ListCodeItem tc = new ListCodeItem();
                        // A missing middle name still contributes its separator, leaving two
                        // spaces between the first and last name.
                        tc.Name = item.FirstName + " " + item.MiddleName + " " + item.LastName;
                        tc.Code = item.PAN;
                        AuthSignatory.Add(tc);
                    }

                    // The default person is found by SetAsDefault among all of the taxpayer's
                    // persons, not only the flagged signatories. Name, PAN and Aadhaar each come
                    // from a separate query, and all three become null when no default exists.
                    this.AuthPersonName = db1.dbAuthorizedPersons.Where(x => (x.TPClientId == FormInfo.TaxPayerID) && (x.SetAsDefault)).Select(x => x.FirstName + " " + x.MiddleName + " " + x.LastName).FirstOrDefault();
                    this.AuthPersonPAN = db1.dbAuthorizedPersons.Where(x => (x.TPClientId == FormInfo.TaxPayerID) && (x.SetAsDefault)).Select(x => x.PAN).FirstOrDefault();
                    this.AuthPersonAadhaar = db1.dbAuthorizedPersons.Where(x => (x.TPClientId == FormInfo.TaxPayerID) && (x.SetAsDefault)).Select(x => x.AadhaarNo).FirstOrDefault();
                    #endregion

                    #region Second Login
                    // Only the two credential columns are projected; a taxpayer without a row
                    // leaves both properties untouched.
                    var LoginDetail = db1.dbTaxPayerInfo.Where(x => x.TPClientId == FormInfo.TaxPayerID).Select(x => new { x.GSTPortalUserName, x.GSTPortalPassword }).FirstOrDefault();
                    if (LoginDetail != null)
                    {
                        this.GSTPortalUserName = LoginDetail.GSTPortalUserName;
                        this.GSTPortalPassword = LoginDetail.GSTPortalPassword;
                    }
                    #endregion

                    #region Branch Details
                    // The leading space is always added, so a missing row or a null branch gives a
                    // single space rather than null.
                    BranchName = " " + db1.dbTaxPayerInfo.Where(x => x.TPClientId == FormInfo.TaxPayerID).Select(x => x.BranchName).FirstOrDefault();
                    #endregion

                }

                // Reset before LoadReturnAckNo runs. ReturnDate keeps this empty string when the
                // stored row has no date.
                ReturnAckNo = "";
                ReturnDate = "";

                // These three loads are async void and are not awaited. The two context loads
                // create their contexts, and LoadCMP08Data applies CMP08DBChanges, before their
                // first await, so that work is done before the next line. LoadReturnAckNo yields
                // at its first database query, so ReturnAckNo, ReturnStatus and ReturnDate may be
                // filled after the constructor returns.
                LoadReturnStatusData();

                LoadCMP08Data();

                LoadReturnAckNo(null, null);

                tpSession = new TPSession(FormInfo.TaxPayerID);

                Logger.Debug("Exited Constructor");
            }
            catch (Exception ex)
            {
                // A failure is only logged: the view model is still constructed, but every step
                // after the failing one is left undone.
                Logger.Error(ex);
            }
        }




        /// <summary>
        /// Runs synchronously up to the Task.Delay, so the context exists and CMP08DBChanges has
        /// been applied for the selected year before the caller regains control.
        /// </summary>
        public async void LoadCMP08Data()
        {
            try
            {
                Logger.Debug("Entered LoadCMP08Data");

                DatabaseContext = new CMP08Context(Shared.GetCnStrFor(FormInfo.SelYear));
                CMP08DBChanges.UpdateCmp08DBChanges(Shared.GetCnStrFor(FormInfo.SelYear), Shared.GetDBName(FormInfo.SelYear));
                // Makes the remainder an async continuation; the only work left after it is the
                // exit log.
                await Task.Delay(10);

                Logger.Debug("Exited LoadCMP08Data");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Follows the same pattern as LoadCMP08Data, but creates only the filing-status context.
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
        /// Handler for the financial-year selector. It applies CMP08DBChanges to the newly selected
        /// year's database first and then opens both contexts on it. The acknowledgement fields
        /// keep their values until LoadReturnAckNo runs again.
        /// </summary>
        public void FYChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                Logger.Debug("Entered FYChanged");

                CMP08DBChanges.UpdateCmp08DBChanges(Shared.GetCnStrFor(FormInfo.SelYear), Shared.GetDBName(FormInfo.SelYear));
                DatabaseContext = new CMP08Context(Shared.GetCnStrFor(FormInfo.SelYear));
                DatabaseReturnStatusContext = new ReturnStatusContext(Shared.GetCnStrFor(FormInfo.SelYear));

                Logger.Debug("Exited FYChanged");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Handler for the month selector. The connection string depends only on SelYear, so both
        /// contexts are recreated on the same database. Here the CMP-08 context is created before
        /// CMP08DBChanges runs, the reverse of the order in FYChanged.
        /// </summary>
        public void MonthChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                Logger.Debug("Entered MonthChanged");

                DatabaseContext = new CMP08Context(Shared.GetCnStrFor(FormInfo.SelYear));
                CMP08DBChanges.UpdateCmp08DBChanges(Shared.GetCnStrFor(FormInfo.SelYear), Shared.GetDBName(FormInfo.SelYear));
                DatabaseReturnStatusContext = new ReturnStatusContext(Shared.GetCnStrFor(FormInfo.SelYear));


                Logger.Debug("Exited MonthChanged");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Has an event-handler signature so it can be wired to an event; the constructor calls it
        /// with null arguments, and the method reads neither argument.
        /// </summary>
        public async void LoadReturnAckNo(object sender, EventArgs e)
        {
            try
            {


                using (MainContext db1 = new MainContext())
                {

                    // Translates the month code in SelMonth (such as "06") into its name from
                    // SharedLists.MonthList, because filing rows store the period by that name.
                    var RetPeriod = EvviTo.Controls.SharedLists.MonthList.Where(x => x.Code == FormInfo.SelMonth).Select(x => x.Name).FirstOrDefault();

                    // The same filter (taxpayer, period name, year, form "CMP-08") runs three
                    // times to read AckNo, Status and RetDate separately; it is the same key the
                    // three completion handlers use when they write the row.
                    var x1 = await db1.dbRetFileStatus.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.RetPeriod == RetPeriod && x.FY == FormInfo.SelYear && x.FormNo == "CMP-08").Select(x => x.AckNo).FirstOrDefaultAsync();
                    // When no row matches, this is null and replaces the empty string set in the
                    // constructor.
                    ReturnAckNo = x1;

                    var status = await db1.dbRetFileStatus.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.RetPeriod == RetPeriod && x.FY == FormInfo.SelYear && x.FormNo == "CMP-08").Select(x => x.Status).FirstOrDefaultAsync();
                    var retDate = await db1.dbRetFileStatus.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.RetPeriod == RetPeriod && x.FY == FormInfo.SelYear && x.FormNo == "CMP-08").Select(x => x.RetDate).FirstOrDefaultAsync();


                    // The two final states get read-only labels. Any other stored value, such as
                    // "Data Uploaded", or null when no row exists, is shown unchanged.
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

                    // Only a stored date overwrites ReturnDate, formatted as day, abbreviated
                    // month name and four-digit year (dd-MMM-yyyy); otherwise the previous value
                    // stays.
                    if (retDate.HasValue)
                    {
                        ReturnDate = retDate == null ? null : retDate.Value.ToString("dd-MMM-yyyy");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

        }

        /// <summary>
        /// Triggers the toolbox entry whose text is "Send WAPro Msg With DataSource". ToolBoxClick
        /// receives only that item and FormInfo, so the message arguments reach the toolbox solely
        /// through the static DataSource, which is assigned first.
        /// </summary>
        public void SendWhatsApp(object sender, CiEntitySendWhatsAppMsgEventArgs e)
        {
            try
            {
                Logger.Debug("Entered SendWhatsApp");

                GroupViewItem cc = new GroupViewItem() { Text = "Send WAPro Msg With DataSource" };
                ToolboxViewModel.DataSource = e;
                ToolboxViewModel.ToolBoxClick(cc, FormInfo);

                Logger.Debug("Exited SendWhatsApp");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Called when a CMP-08 data upload finishes. A null result returns before any logging, and
        /// an unsuccessful one is only logged. On success, the period's filing row is created or
        /// overwritten with status "Data Uploaded", and its acknowledgement number and return date
        /// are cleared.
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
                    using (MainContext db1 = new MainContext())
                    {
                        string strPeriod = EvviTo.Controls.SharedLists.MonthList.Where(t => t.Code == FormInfo.SelMonth).Select(t => t.Name).FirstOrDefault();
                        // Looks up the existing row by year, taxpayer, form and period name. The
                        // submit and file handlers use the same key, so all three update one row
                        // per period.
                        var dr = db1.dbRetFileStatus.Where(x => (x.FY == FormInfo.SelYear) && (x.TPClientId == FormInfo.TaxPayerID) && x.FormNo == "CMP-08" && x.RetPeriod == strPeriod).FirstOrDefault();

                        bool isnew = false;
                        // With no row yet, a new entity is built and added below; otherwise the
                        // loaded row is updated in place.
                        if (dr == null)
                        {
                            dr = new Core.SharedModel.RetFileStatus();
                            isnew = true;
                        }

                        dr.TPClientId = FormInfo.TaxPayerID;
                        dr.Status = "Data Uploaded";
                        dr.AckNo = "";
                        dr.FilingMode = "Online";
                        dr.FormNo = "CMP-08";
                        dr.FY = FormInfo.SelYear;
                        dr.RetDate = null;
                        // RetPeriod is looked up again from MonthList, which gives the same value
                        // as strPeriod.
                        dr.RetPeriod = EvviTo.Controls.SharedLists.MonthList.Where(x => x.Code == FormInfo.SelMonth).Select(x => x.Name).FirstOrDefault();
                        if (isnew)
                        {
                            db1.dbRetFileStatus.Add(dr);
                        }
                        else
                        {
                            // The row was loaded by this same context, so it is already tracked.
                            // Setting its state to Modified marks every property as changed, so
                            // the save writes all columns.
                            db1.Entry(dr).State = System.Data.Entity.EntityState.Modified;
                        }
                        // The ReturnStatus shown on screen is not changed here; it changes only
                        // when LoadReturnAckNo runs.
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
        /// Same create-or-update as UploadDataCompleted, run on a successful submission with status
        /// "Submitted", which LoadReturnAckNo shows as "Submitted (Read Only)". The acknowledgement
        /// number and date are cleared again.
        /// </summary>
        public async void SubmitCMP08Completed(object sender, TxnRespWithTransAndRefID e)
        {
            try
            {
                if (e == null)
                    return;

                Logger.Debug("Entered SubmitCMP08Completed");

                if (e.IsSuccess)
                {
                    using (MainContext db1 = new MainContext())
                    {
                        string strPeriod = EvviTo.Controls.SharedLists.MonthList.Where(t => t.Code == FormInfo.SelMonth).Select(t => t.Name).FirstOrDefault();
                        var dr = db1.dbRetFileStatus.Where(x => (x.FY == FormInfo.SelYear) && (x.TPClientId == FormInfo.TaxPayerID) && x.FormNo == "CMP-08" && x.RetPeriod == strPeriod).FirstOrDefault();

                        bool isnew = false;
                        if (dr == null)
                        {
                            dr = new Core.SharedModel.RetFileStatus();
                            isnew = true;
                        }

                        dr.TPClientId = FormInfo.TaxPayerID;
                        dr.Status = "Submitted";
                        dr.AckNo = "";
                        dr.FilingMode = "Online";
                        dr.FormNo = "CMP-08";
                        dr.FY = FormInfo.SelYear;
                        dr.RetDate = null;
                        dr.RetPeriod = EvviTo.Controls.SharedLists.MonthList.Where(x => x.Code == FormInfo.SelMonth).Select(x => x.Name).FirstOrDefault();
                        if (isnew)
                        {
                            db1.dbRetFileStatus.Add(dr);
                        }
                        else
                        {
                            db1.Entry(dr).State = System.Data.Entity.EntityState.Modified;
                        }
                        await db1.SaveChangesAsync();
                    }
                }

                Logger.Debug("Exited SubmitCMP08Completed");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

        }

        /// <summary>
        /// Filing counts as successful whenever the reference or acknowledgement is not empty. A
        /// null value counts as empty and leaves the stored status as it was.
        /// </summary>
        public async void FileCMP08Completed(object sender, TxnRespWithRefAck e)
        {
            try
            {

                // A null response returns before the entry log, as in the other completion
                // handlers.
                if (e == null)
                    return;

                Logger.Debug("Entered FileCMP08Completed");

                // This is the only path that stores an acknowledgement number; the upload and
                // submit handlers blank it.
                if (!string.IsNullOrEmpty(e.RefOrAckNo))
                {
                    using (MainContext db1 = new MainContext())
                    {
                        string strPeriod = EvviTo.Controls.SharedLists.MonthList.Where(t => t.Code == FormInfo.SelMonth).Select(t => t.Name).FirstOrDefault();
                        var dr = db1.dbRetFileStatus.Where(x => (x.FY == FormInfo.SelYear) && (x.TPClientId == FormInfo.TaxPayerID) && x.FormNo == "CMP-08" && x.RetPeriod == strPeriod).FirstOrDefault();

                        bool isnew = false;
                        if (dr == null)
                        {
                            dr = new Core.SharedModel.RetFileStatus();
                            isnew = true;
                        }

                        dr.TPClientId = FormInfo.TaxPayerID;
                        // LoadReturnAckNo turns the status "Success" into "Return Filed (Read
                        // Only)".
                        dr.Status = "Success";
                        dr.AckNo = e.RefOrAckNo;
                        dr.FilingMode = "Online";
                        dr.FY = FormInfo.SelYear;
                        dr.FormNo = "CMP-08";
                        // The filing date comes from the local clock at the moment this handler
                        // runs.
                        dr.RetDate = DateTime.Now;
                        dr.RetPeriod = EvviTo.Controls.SharedLists.MonthList.Where(x => x.Code == FormInfo.SelMonth).Select(x => x.Name).FirstOrDefault();

                        if (isnew)
                        {
                            db1.dbRetFileStatus.Add(dr);
                        }
                        else
                        {
                            db1.Entry(dr).State = System.Data.Entity.EntityState.Modified;
                        }
                        await db1.SaveChangesAsync();

                    }
                }
                Logger.Debug("Exited FileCMP08Completed");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

        }
        /// <summary>
        /// Builds a PMT-06 challan model from the balance of tax payable and passes it to the
        /// toolbox entry "Login with DataSource". Its 24 amounts cover IGST, CGST, SGST and cess,
        /// each with tax, interest, penalty, others, late fee and total, and a null amount becomes
        /// 0.
        /// </summary>
        public void ChallanThroughChrome(object sender, CiEntityBalanceTaxPayableEventArgs e)
        {
            try
            {
                Logger.Debug("Entered ChallanThroughChrome");

                GroupViewItem cc = new GroupViewItem() { Text = "Login with DataSource" };
                var challan = new ChallanPMT06Model();
                var ser = e.EntityBalanceTaxPayableDataSource;
                // Without a balance data source the challan is still sent, as a freshly
                // constructed model with none of these amounts assigned.
                if (ser != null)
                {
                    challan.IgstTax = ser?.IgstTaxPayable ?? 0;
                    challan.IgstInterest = ser?.IgstInterestPayable ?? 0;
                    challan.IgstPenalty = ser?.IgstPenaltyPayable ?? 0;
                    challan.IgstOthers = ser?.IgstOthersPayable ?? 0;
                    challan.IgstFee = ser?.IgstLateFeePayable ?? 0;
                    challan.IgstTotal = ser?.IgstTotalPayable ?? 0;
                    challan.CgstTax = ser?.CgstTaxPayable ?? 0;
                    challan.CgstInterest = ser?.CgstInterestPayable ?? 0;
                    challan.CgstPenalty = ser?.CgstPenaltyPayable ?? 0;
                    challan.CgstOthers = ser?.CgstOthersPayable ?? 0;
                    challan.CgstFee = ser?.CgstLateFeePayable ?? 0;
                    challan.CgstTotal = ser?.CgstTotalPayable ?? 0;
                    challan.SgstTax = ser?.SgstTaxPayable ?? 0;
                    challan.SgstInterest = ser?.SgstInterestPayable ?? 0;
                    challan.SgstPenalty = ser?.SgstPenaltyPayable ?? 0;
                    challan.SgstOthers = ser?.SgstOthersPayable ?? 0;
                    challan.SgstFee = ser?.SgstLateFeePayable ?? 0;
                    challan.SgstTotal = ser?.SgstTotalPayable ?? 0;
                    challan.CessTax = ser?.CessTaxPayable ?? 0;
                    challan.CessInterest = ser?.CessInterestPayable ?? 0;
                    challan.CessPenalty = ser?.CessPenaltyPayable ?? 0;
                    challan.CessOthers = ser?.CessOthersPayable ?? 0;
                    challan.CessFee = ser?.CessLateFeePayable ?? 0;
                    challan.CessTotal = ser?.CessTotalPayable ?? 0;
                };


                // As in SendWhatsApp, the challan reaches the toolbox only through the static
                // DataSource, which is set before ToolBoxClick.
                ToolboxViewModel.DataSource = challan;

                ToolboxViewModel.ToolBoxClick(cc, FormInfo);

                Logger.Debug("Exited ChallanThroughChrome");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

        }
    }
}
