/*
 * Backs a GSTR-9A screen for one taxpayer: the constructor reads authorised signatories, the
 * default signatory, GST portal credentials and the branch name from MainContext, then opens
 * year-specific GSTR9AContext and ReturnStatusContext instances through
 * Shared.GetCnStrFor(FormInfo.SelYear). The filing state shown to the user comes from a
 * dbRetFileStatus row keyed by taxpayer, FY, form number "GSTR-9A" and the month name whose code
 * is "03". The upload, submit and file completion handlers upsert that same row with the statuses
 * "Data Uploaded", "Submitted" and "Success", and LoadReturnAckNo turns the stored status into
 * display text. Each method catches and logs its own exceptions, so a failure leaves properties at
 * earlier values instead of propagating. Most methods are async void, so callers cannot await
 * them, and any work after their first await finishes later.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using Caliburn.Micro;
using EvviTo.API;
using EvviTo.Controls;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;

namespace EvviTo
{
    class GSTR9AViewModel : Workspace
    {
        /// <summary>
        /// One static logger is shared by all instances; every method writes Entered/Exited debug
        /// lines and logs caught exceptions through it.
        /// </summary>
        static NLogLogger Logger = new NLogLogger(typeof(GSTR9AViewModel));

        /// <summary>
        /// Backing fields for the bindable properties below; they are written only through the
        /// property setters so that change notifications are raised.
        /// </summary>
        private string _signType;
        private ObservableCollection<ListCodeItem> _AuthSignatory;
        private string _AuthPersonAadhaar;
        private string _AuthPersonPAN;
        private string _AuthPersonName;
        private string _BranchName;
        private string _SummaryAsOnDate;
        private string _ReturnAckNo;
        private string _GstUserId;
        private string _GstPassword;
        private string _ReturnStatus;
        private string _ReturnDate;
        private string _GSTPortalUserName;
        private string _GSTPortalPassword;
        private ReturnStatusContext _DatabaseReturnStatusContext;
        private string _viewMode;
        private GSTR9AContext _DatabaseContext;
        private TPSession _tpSession;
        private bool _LicenseVersion;
        private string _filingPeriod;

        /// <summary>
        /// Each setter below uses the same pattern: an ordinal string compare, or Equals for
        /// reference types, returns early on an equal value so no PropertyChanged is raised when
        /// nothing changed.
        /// </summary>
        public string signType { get { return _signType; }
            set
            {
                if (String.Equals(_signType, value, StringComparison.Ordinal)) return;
                _signType = value;
                RaisePropertyChanged(nameof(signType));
            }
        }
        /// <summary>
        /// Filled once in the constructor with one item per authorised signatory, where Name is the
        /// joined full name and Code is the PAN.
        /// </summary>
        public ObservableCollection<ListCodeItem> AuthSignatory
        {
            get { return _AuthSignatory; }
            set {
                if (Equals(_AuthSignatory, value)) return;
                _AuthSignatory = value;
                RaisePropertyChanged(nameof(AuthSignatory));
            }
        }

        public string AuthPersonAadhaar
        { 
            get { return _AuthPersonAadhaar; }
            set {
                if (String.Equals(_AuthPersonAadhaar, value, StringComparison.Ordinal)) return;
                _AuthPersonAadhaar = value;
                RaisePropertyChanged(nameof(AuthPersonAadhaar));
            }
        }
        public string AuthPersonPAN
        { 
            get { return _AuthPersonPAN; }
            set {
                if (String.Equals(_AuthPersonPAN, value, StringComparison.Ordinal)) return;
                _AuthPersonPAN = value;
                RaisePropertyChanged(nameof(AuthPersonPAN));
            }
        }
        public string AuthPersonName
        { 
            get { return _AuthPersonName; }
            set {
                if (String.Equals(_AuthPersonName, value, StringComparison.Ordinal)) return;
                _AuthPersonName = value;
                RaisePropertyChanged(nameof(AuthPersonName));
            }
        }
        public string BranchName
        { 
            get { return _BranchName; }
            set
            {
                if (String.Equals(_BranchName, value, StringComparison.Ordinal)) return;
                _BranchName = value;
                RaisePropertyChanged(nameof(BranchName));
            }
        }
        public string SummaryAsOnDate
        { 
            get { return _SummaryAsOnDate; }
            set {
                if (String.Equals(_SummaryAsOnDate, value, StringComparison.Ordinal)) return;
                _SummaryAsOnDate = value;
                RaisePropertyChanged(nameof(SummaryAsOnDate));
            }
        }
        public string ReturnAckNo
        { 
            get { return _ReturnAckNo; }
            set {
                if (String.Equals(_ReturnAckNo, value, StringComparison.Ordinal)) return;
                _ReturnAckNo = value;
                RaisePropertyChanged(nameof(ReturnAckNo));
            }
        }
        public string GstUserId
        { 
            get { return _GstUserId; }
            set {
                if (String.Equals(_GstUserId, value, StringComparison.Ordinal)) return;
                _GstUserId = value;
                RaisePropertyChanged(nameof(GstUserId));
            }
        }
        public string GstPassword
        { 
            get { return _GstPassword; }
            set {
                if (String.Equals(_GstPassword, value, StringComparison.Ordinal)) return;
                _GstPassword = value;
                RaisePropertyChanged(nameof(GstPassword));
            }
        }
        public string ReturnStatus
        { 
            get { return _ReturnStatus; }
            set {
                if (String.Equals(_ReturnStatus, value, StringComparison.Ordinal)) return;
                _ReturnStatus = value;
                RaisePropertyChanged(nameof(ReturnStatus));
            }
        }
        public string ReturnDate
        { 
            get { return _ReturnDate; }
            set {
                if (String.Equals(_ReturnDate, value, StringComparison.Ordinal)) return;
                _ReturnDate = value;
                RaisePropertyChanged(nameof(ReturnDate));
            }
        }
        public string GSTPortalUserName
        { 
            get { return _GSTPortalUserName; }
            set {
                if (String.Equals(_GSTPortalUserName, value, StringComparison.Ordinal)) return;
                _GSTPortalUserName = value;
                RaisePropertyChanged(nameof(GSTPortalUserName));
            }
        }
        public string GSTPortalPassword
        { 
            get { return _GSTPortalPassword; }
            set {
                if (String.Equals(_GSTPortalPassword, value, StringComparison.Ordinal)) return;
                _GSTPortalPassword = value;
                RaisePropertyChanged(nameof(GSTPortalPassword));
            }
        }

        /// <summary>
        /// Rebuilt in LoadReturnStatusData and FYChanged from the SelYear connection string, so it
        /// always points at the database for the currently chosen year.
        /// </summary>
        public ReturnStatusContext DatabaseReturnStatusContext
        {
            get { return _DatabaseReturnStatusContext; }
            set
            {
                if (Equals(_DatabaseReturnStatusContext, value)) return;
                _DatabaseReturnStatusContext = value;
                RaisePropertyChanged(nameof(DatabaseReturnStatusContext));
            }
        }

        public string ViewMode
        {
            get { return _viewMode; }
            set {
                if (string.Equals(_viewMode, value, StringComparison.Ordinal)) return;
                _viewMode = value;
                RaisePropertyChanged(nameof(ViewMode));
            }
        }
        /// <summary>
        /// Like DatabaseReturnStatusContext, this is replaced rather than reused whenever the
        /// year-specific connection is rebuilt.
        /// </summary>
        public GSTR9AContext DatabaseContext
        {
            get { return _DatabaseContext; }
            set {
                if (Equals(_DatabaseContext, value)) return;
                _DatabaseContext = value;
                RaisePropertyChanged(nameof(DatabaseContext));
            }
        }

        /// <summary>
        /// Created last in the constructor for FormInfo.TaxPayerID, so it stays null if anything
        /// before it throws.
        /// </summary>
        public TPSession tpSession
        {
            get { return _tpSession; }
            set {
                if (Equals(_tpSession, value)) return;
                _tpSession = value;
                RaisePropertyChanged(nameof(tpSession));
            }
        }
        /// <summary>
        /// True only for the SingleUser and Multiuser license types; every other type leaves it
        /// false.
        /// </summary>
        public bool LicenseVersion
        {
            get { return _LicenseVersion; }
            set
            {
                if (_LicenseVersion == value) return;
                _LicenseVersion = value;
                RaisePropertyChanged(nameof(LicenseVersion));
            }
        }
        /// <summary>
        /// Set once in the constructor and not recomputed by FYChanged.
        /// </summary>
        public string FilingPeriod
        {
            get { return _filingPeriod; }set
            {
                if (string.Equals(_filingPeriod, value, StringComparison.Ordinal)) return;
                _filingPeriod = value;
                RaisePropertyChanged(nameof(FilingPeriod));
            }
        }
        /// <summary>
        /// Steps run in order inside one try block, so an exception at any step logs the error and
        /// leaves every later property unset, e.g. a null TaxPayerName skips the header, the
        /// database reads and tpSession.
        /// </summary>
        public GSTR9AViewModel(Core.SharedModel.TPFormInfo tpfInfo)
        {
            try
            {
                Logger.Debug("Entered Constructor");
                FormInfo = tpfInfo;
                // GSTR-9A is handled for the month code "03" only, so an empty selection is filled
                // with that code before any lookup runs.
                if (string.IsNullOrEmpty(FormInfo.SelMonth))
                {
                    FormInfo.SelMonth = "03";
                }

                // The period is "03" followed by SelYear from index 5 onward; for a SelYear such
                // as "2019-20" this gives "0320". A null SelYear yields just "03", and a SelYear
                // shorter than five characters throws ArgumentOutOfRangeException, which the outer
                // catch logs.
                FilingPeriod = $"03{FormInfo?.SelYear?.Substring(5)}" ?? "";

                if (App.LicenseVersion == App.LicenseTypes.SingleUser || App.LicenseVersion == App.LicenseTypes.Multiuser)
                {
                    LicenseVersion = true;
                }
                else
                {
                    LicenseVersion = false;
                }
                // Long names are cut so the tab header stays short: a 25-character name becomes
                // its first 20 characters plus "..", while a name of exactly 20 characters is
                // shown whole.
                if (FormInfo.TaxPayerName.Length > 20)
                {
                    Header = "GSTR9A - " + FormInfo.TaxPayerName.Substring(0, 20) + "..";
                }
                else
                {
                    Header = "GSTR9A - " + FormInfo.TaxPayerName;
                }

                this.ViewMode = "Saved Data";
                // MainContext is opened only for these reads and disposed before the year-specific
                // contexts are created below.
                using (MainContext db = new MainContext())
                {
                    signType = "DSC";
                    AuthSignatory = new ObservableCollection<ListCodeItem>();
                    // Only signatories flagged AuthSignatoryFlag for this taxpayer are listed;
                    // Distinct runs in the query, and ToList materialises the rows before the
                    // loop.
                    var aList = db.dbAuthorizedPersons.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.AuthSignatoryFlag == true).Distinct().ToList();

                    foreach (var auth in aList)
                    {
                        ListCodeItem lst = new ListCodeItem();
                        // The parts are joined in memory after ToList, so a null MiddleName
                        // becomes an empty string and leaves two spaces between first and last
                        // name.
                        lst.Name = auth.FirstName + " " + auth.MiddleName + " " + auth.LastName;
                        lst.Code = auth.PAN;
                        AuthSignatory.Add(lst);
                    }

                    // These three queries each read the first row marked SetAsDefault; with no
                    // default row all three stay null, and with several default rows they are
                    // separate queries with no ordering.
                    AuthPersonName = db.dbAuthorizedPersons.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.SetAsDefault == true).Select(x =>
                     x.FirstName + " " + x.MiddleName + " " + x.LastName).FirstOrDefault();
                    AuthPersonPAN = db.dbAuthorizedPersons.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.SetAsDefault == true).Select(x => x.PAN).FirstOrDefault();
                    AuthPersonAadhaar = db.dbAuthorizedPersons.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.SetAsDefault == true).Select(x => x.AadhaarNo).FirstOrDefault();


                    // Only the two credential columns are projected; when the taxpayer has no row
                    // the credentials keep their previous values, which are null for a new
                    // instance.
                    var vGSTPortalUserId = db.dbTaxPayerInfo.Where(x => x.TPClientId == FormInfo.TaxPayerID).Select(x => new { x.GSTPortalUserName, x.GSTPortalPassword }).FirstOrDefault();

                    if (vGSTPortalUserId != null)
                    {
                        this.GSTPortalUserName = vGSTPortalUserId.GSTPortalUserName;
                        this.GSTPortalPassword = vGSTPortalUserId.GSTPortalPassword;
                    }

                    // A leading space is always added, so a missing branch still gives " " rather
                    // than null.
                    this.BranchName = " " + db.dbTaxPayerInfo.Where(x => x.TPClientId == FormInfo.TaxPayerID).Select(x => x.BranchName).FirstOrDefault() + "";

                }
                // Cleared before LoadReturnAckNo, so the screen shows an empty acknowledgement
                // until that query completes.
                ReturnAckNo = "";
                // Both loaders are async void, but each assigns its context before its first
                // await, so the contexts are already set when these calls return.
                LoadReturnStatusData();
                LoadGSTR9AData();
                // LoadReturnAckNo returns at its first database await, so the status, date and
                // acknowledgement fields may be filled after the constructor has finished and
                // after tpSession is created.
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
        /// Creates only the year-specific GSTR9AContext; the short delay is the only awaited work,
        /// and the context assignment happens synchronously before it.
        /// </summary>
        public async void LoadGSTR9AData()
        {
            try
            {
                Logger.Debug("Entered LoadGSTR9AData");
                DatabaseContext = new GSTR9AContext(Shared.GetCnStrFor(FormInfo.SelYear));
                await Task.Delay(10);

                Logger.Debug("Exited LoadGSTR9AData");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

        }

        /// <summary>
        /// Mirrors LoadGSTR9AData for the return status context, using the same SelYear connection
        /// string.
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
        /// This rebuilds the return and return status contexts whenever the financial year changes, so the data follows the
        /// new SelYear connection string.
        /// </summary>
        public void FYChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                Logger.Debug("Entered FYChanged");
                // Only the two contexts are rebuilt; ReturnAckNo, ReturnStatus, ReturnDate and
                // FilingPeriod keep the values read for the earlier year until they are loaded
                // again.
                DatabaseContext = new GSTR9AContext(Shared.GetCnStrFor(FormInfo.SelYear));
                DatabaseReturnStatusContext = new ReturnStatusContext(Shared.GetCnStrFor(FormInfo.SelYear));

                Logger.Debug("Exited FYChanged");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Reads the saved filing row for this taxpayer, FY and form and turns it into display
        /// text; the sender and event arguments are not used, so it can also be called directly as
        /// the constructor does.
        /// </summary>
        public async void LoadReturnAckNo(object sender, EventArgs e)
        {
            try
            {
                using (MainContext db1 = new MainContext())
                {
                    // The saved status row is found by the name of month code "03", which
                    // matches the period the completion handlers write.
                    var RetPeriod = EvviTo.Controls.SharedLists.MonthList.Where(x => x.Code == "03").Select(x => x.Name)
                     .FirstOrDefault();
                    // Three separate queries on the same filter each take the first matching row's
                    // column; with no row, AckNo and Status come back null and RetDate has no
                    // value.
                    ReturnAckNo = await db1.dbRetFileStatus.Where(x => x.TPClientId == FormInfo.TaxPayerID &&
                                                        x.RetPeriod == RetPeriod && x.FY == FormInfo.SelYear &&
                                                        x.FormNo == "GSTR-9A").Select(x => x.AckNo).FirstOrDefaultAsync();
                    var status = await db1.dbRetFileStatus.Where(x => x.TPClientId == FormInfo.TaxPayerID &&
                                                        x.RetPeriod == RetPeriod && x.FY == FormInfo.SelYear &&
                                                        x.FormNo == "GSTR-9A")
                        .Select(x => x.Status).FirstOrDefaultAsync();
                    var retDate = await db1.dbRetFileStatus.Where(x => x.TPClientId == FormInfo.TaxPayerID &&
                                                                       x.RetPeriod == RetPeriod && x.FY == FormInfo.SelYear &&
                                                                       x.FormNo == "GSTR-9A")
                                                            .Select(x => x.RetDate).FirstOrDefaultAsync();
                    // Only the two final states are rewritten as read-only labels; any other
                    // stored value, such as "Data Uploaded" from UploadDataCompleted or null when
                    // no row exists, is shown as it stands.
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

                    // When no date is stored, ReturnDate is left at its earlier value instead of
                    // being cleared.
                    if (retDate.HasValue)
                    {
                        // The custom "dd/MM/yyyy" format gives, for example, 05/04/2020 for 5
                        // April 2020; "/" is replaced by the current culture's date separator.
                        ReturnDate = retDate.HasValue ? retDate.GetValueOrDefault().ToString("dd/MM/yyyy") : (null);
                    }

                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Forwards the event arguments to the toolbox: DataSource is assigned before ToolBoxClick
        /// is called, with a new item whose only content is its text and with the current FormInfo.
        /// </summary>
        public void SendWhatsApp(object sender, CiEntitySendWhatsAppMsgEventArgs e)
        {
            try
            {
                Logger.Debug("Entered SendWhatsApp");
                var toolboxtime = new Syncfusion.Windows.Tools.Controls.GroupViewItem { Text = "Send WAPro Msg With DataSource" };
                ToolboxViewModel.DataSource = e;
                ToolboxViewModel.ToolBoxClick(toolboxtime, FormInfo);
                Logger.Debug("Exited SendWhatsApp");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// On a successful upload the single status row for this taxpayer, FY, form and month code
        /// "03" is created or overwritten with "Data Uploaded", clearing any acknowledgement number
        /// and date.
        /// </summary>
        public async void UploadDataCompleted(object sender, TxnRespWithTransAndRefID e)
        {
            try
            {
                // A null response returns before the debug log, so nothing at all is recorded for
                // it.
                if (e == null) return;
                Logger.Debug("Entered UploadDataCompleted");
                // A failed response writes nothing; only the Exited log line runs.
                if (e.IsSuccess)
                {
                    using (MainContext db = new MainContext())
                    {
                        var strPeriod = EvviTo.Controls.SharedLists.MonthList.Where(t => t.Code == "03").Select(t => t.Name).FirstOrDefault();

                        // The lookup uses the same four keys that LoadReturnAckNo filters on, so
                        // the row written here is the one that method reads back.
                        var rfso = db.dbRetFileStatus.Where(x => x.FY == FormInfo.SelYear && x.TPClientId == FormInfo.TaxPayerID &&
                                                              x.FormNo == "GSTR-9A" && x.RetPeriod == strPeriod).FirstOrDefault();
                        bool isNew = false;
                        // When no row matches, a new entity is built and added; otherwise the
                        // tracked row is updated in place, so there is at most one insert per
                        // call.
                        if (rfso == null)
                        {
                            rfso = new RetFileStatus();
                            isNew = true;
                        }
                        rfso.TPClientId = FormInfo.TaxPayerID;
                        // Moving back to "Data Uploaded" also blanks AckNo and RetDate, so after a
                        // re-upload LoadReturnAckNo shows no acknowledgement or date.
                        rfso.Status = "Data Uploaded";
                        rfso.AckNo = "";
                        rfso.FilingMode = "Online";
                        rfso.FormNo = "GSTR-9A";
                        rfso.FY = FormInfo.SelYear;
                        rfso.RetDate = null;
                        rfso.RetPeriod = EvviTo.Controls.SharedLists.MonthList.Where(x => x.Code == "03").Select(x => x.Name)
                        .FirstOrDefault();
                        // The status properties on this view-model are not refreshed here; they
                        // change only when LoadReturnAckNo runs again.
                        if (isNew)
                        {
                            db.dbRetFileStatus.Add(rfso);
                        }
                        else
                        {
                            // Marking the whole entity Modified makes SaveChangesAsync write every
                            // mapped column, not only those changed above.
                            db.Entry(rfso).State = EntityState.Modified;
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

        /// <summary>
        /// Same upsert as UploadDataCompleted with the status "Submitted", which LoadReturnAckNo
        /// shows as "Submitted (Read Only)".
        /// </summary>
        public async void SubmitGSTR9ACompleted(object sender, TxnRespWithTransAndRefID e)
        {
            try
            {
                if (e == null) return;
                Logger.Debug("Entered SubmitGSTR9ACompleted");
                if (e.IsSuccess)
                {
                    using (MainContext db = new MainContext())
                    {
                        var strPeriod = EvviTo.Controls.SharedLists.MonthList.Where(t => t.Code == "03").Select(t => t.Name).FirstOrDefault();

                        var rfso = db.dbRetFileStatus.Where(x => x.FY == FormInfo.SelYear && x.TPClientId == FormInfo.TaxPayerID &&
                                                              x.FormNo == "GSTR-9A" && x.RetPeriod == strPeriod).FirstOrDefault();
                        bool isNew = false;
                        if (rfso == null)
                        {
                            rfso = new RetFileStatus();
                            isNew = true;
                        }
                        rfso.TPClientId = FormInfo.TaxPayerID;
                        // AckNo and RetDate are cleared just as for an upload, because a
                        // submission carries no acknowledgement number.
                        rfso.Status = "Submitted";
                        rfso.AckNo = "";
                        rfso.FilingMode = "Online";
                        rfso.FormNo = "GSTR-9A";
                        rfso.FY = FormInfo.SelYear;
                        // RetPeriod is looked up again from the month list with code "03", which
                        // gives the same name as strPeriod above.
                        rfso.RetDate = null;
                        rfso.RetPeriod = EvviTo.Controls.SharedLists.MonthList.Where(x => x.Code == "03").Select(x => x.Name)
                        .FirstOrDefault();

                        if (isNew)
                        {
                            db.dbRetFileStatus.Add(rfso);
                        }
                        else
                        {
                            db.Entry(rfso).State = EntityState.Modified;
                        }
                        await db.SaveChangesAsync();

                    }
                }

                Logger.Debug("Exited SubmitGSTR9ACompleted");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Filing counts as done only when a reference or acknowledgement number comes back. An
        /// empty or null value writes nothing.
        /// </summary>
        public async void FileGstr9ACompleted(object sender, TxnRespWithRefAck e)
        {
            try
            {
                // As in the other handlers, a null response returns before any log line.
                if (e == null) return;
                Logger.Debug("Entered FileGstr9ACompleted");
                // Success is judged by the returned number, not by an IsSuccess flag, unlike the
                // upload and submit handlers.
                if (!string.IsNullOrEmpty(e.RefOrAckNo))
                {
                    using (MainContext db = new MainContext())
                    {
                        var strPeriod = EvviTo.Controls.SharedLists.MonthList.Where(t => t.Code == "03").Select(t => t.Name).FirstOrDefault();

                        var rfso = db.dbRetFileStatus.Where(x => x.FY == FormInfo.SelYear && x.TPClientId == FormInfo.TaxPayerID &&
                            x.FormNo == "GSTR-9A" && x.RetPeriod == strPeriod).FirstOrDefault();
                        bool isNew = false;
                        if (rfso == null)
                        {
                            rfso = new RetFileStatus();
                            isNew = true;
                        }
                        rfso.TPClientId = FormInfo.TaxPayerID;
                        // "Success" is the status that LoadReturnAckNo maps to "Return Filed (Read
                        // Only)".
                        rfso.Status = "Success";
                        rfso.AckNo = e.RefOrAckNo;
                        rfso.FilingMode = "Online";
                        rfso.FY = FormInfo.SelYear;
                        rfso.FormNo = "GSTR-9A";
                        // The filing date is the local machine time when the response is handled;
                        // LoadReturnAckNo later formats it as dd/MM/yyyy.
                        rfso.RetDate = DateTime.Now;
                        rfso.RetPeriod = EvviTo.Controls.SharedLists.MonthList.Where(x => x.Code == "03").Select(x => x.Name)
                       .FirstOrDefault();

                        if (isNew)
                        {
                            db.dbRetFileStatus.Add(rfso);
                        }
                        else
                        {
                            db.Entry(rfso).State = EntityState.Modified;
                        }
                        // Exceptions from the save are caught below and only logged, so the row
                        // may stay at its previous status with no error shown to the user.
                        await db.SaveChangesAsync();


                    }
                }

                Logger.Debug("Exited FileGstr9ACompleted");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
    }
}
