/*
 * Backs the GSTR-2A screen for one taxpayer and one month. It also keeps the locally stored filing
 * status for that return. The constructor defaults the month and builds the header and licence
 * flags. It then reads the default authorised signer, opens the year-specific and master database
 * contexts, and reads any saved status. The upload, submit and file completion handlers each write
 * one shared status row in dbRetFileStatus, matched on financial year, client id, form "GSTR-2"
 * and month name. LoadGSTR2AckNo reads that row back and turns its status into display text. Every
 * handler catches and logs its own exceptions.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Data.Entity;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Caliburn.Micro;
using Syncfusion.Data.Extensions;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using Syncfusion.XlsIO;
using Syncfusion.UI.Xaml.Grid;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using Syncfusion.Pdf.Grid;
using System.IO;
using Syncfusion.Windows.Tools.Controls;
using System.Windows.Forms;
using System.Diagnostics;
using System.Data;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using RestSharp;
using System.Xml.Serialization;
using EvviTo.API;
using EvviTo.Controls;
using NLog;
using static EvviTo.Core.Shared;

namespace EvviTo
{
    class GSTR2ViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// One static logger is shared by every instance of the view model.
        /// </summary>
        private static EvviTo.Controls.NLogLogger Logger = new EvviTo.Controls.NLogLogger(typeof(GSTR2ViewModel));

        #region Property Member

        private string _signType;
        /// <summary>
        /// Sign type of the taxpayer's default authorised person, read once in the constructor;
        /// null when no person is marked as default.
        /// </summary>
        public string signType
        {
            get { return _signType; }
            set
            {
                // The static string.Equals accepts null on either side, so assigning the same
                // value, including null over null, raises no change notification.
                if (string.Equals(_signType, value)) return;
                _signType = value;
                RaisePropertyChanged("signType");
            }
        }

        private string _AuthPersonAadhaar;
        /// <summary>
        /// Aadhaar number of the same default authorised person; null when none is marked as
        /// default.
        /// </summary>
        public string AuthPersonAadhaar
        {
            get { return _AuthPersonAadhaar; }
            set
            {
                if (string.Equals(_AuthPersonAadhaar, value)) return;
                _AuthPersonAadhaar = value;
                RaisePropertyChanged("AuthPersonAadhaar");
            }
        }

        private string _AuthPersonPAN;
        /// <summary>
        /// PAN of the same default authorised person; null when none is marked as default.
        /// </summary>
        public string AuthPersonPAN
        {
            get { return _AuthPersonPAN; }
            set
            {
                if (string.Equals(_AuthPersonPAN, value)) return;
                _AuthPersonPAN = value;
                RaisePropertyChanged("AuthPersonPAN");
            }
        }

        #region "File Returns"

        private string _SummaryAsOnDate;
        public string SummaryAsOnDate
        {
            get { return _SummaryAsOnDate; }
            set
            {
                if (string.Equals(_SummaryAsOnDate, value)) return;
                _SummaryAsOnDate = value;
                RaisePropertyChanged("SummaryAsOnDate");
            }
        }

        private string _ReturnAckNo;

        /// <summary>
        /// The constructor sets this to an empty string, and LoadGSTR2AckNo later overwrites it
        /// with the stored acknowledgement number, or with null when no status row exists.
        /// </summary>
        public string ReturnAckNo
        {
            get { return _ReturnAckNo; }
            set
            {
                if (string.Equals(_ReturnAckNo, value)) return;
                _ReturnAckNo = value;
                RaisePropertyChanged("ReturnAckNo");
            }
        }

        private string _ReturnStatus;
        /// <summary>
        /// Display text built by LoadGSTR2AckNo: "Success" becomes "Return Filed (Read Only)",
        /// "Submitted" becomes "Submitted (Read Only)", and any other stored value is shown as it
        /// is.
        /// </summary>
        public string ReturnStatus
        {
            get { return _ReturnStatus; }
            set
            {
                if (string.Equals(_ReturnStatus, value)) return;
                _ReturnStatus = value;
                RaisePropertyChanged("ReturnStatus");
            }
        }

        private string _FilingPeriod;
        /// <summary>
        /// Computed once in the constructor from the selected month and year.
        /// </summary>
        public string FilingPeriod
        {
            get { return _FilingPeriod; }
            set
            {
                if (string.Equals(_FilingPeriod, value)) return;
                _FilingPeriod = value;
                RaisePropertyChanged("FilingPeriod");
            }
        }

        private string _ViewMode;
        /// <summary>
        /// The constructor sets this to "Auto Filled Data".
        /// </summary>
        public string ViewMode
        {
            get { return _ViewMode; }
            set
            {
                if (string.Equals(_ViewMode, value)) return;
                _ViewMode = value;
                RaisePropertyChanged("ViewMode");
            }
        }
        #endregion

        private ReturnStatusContext _DatabaseReturnStatusContext;
        /// <summary>
        /// Status context opened on the connection for the selected year; LoadReturnStatusData and
        /// FYChanged replace it with a new instance.
        /// </summary>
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

        private GSTR2Context _DatabaseContext;
        /// <summary>
        /// GSTR-2 context for the selected year; LoadData, LoadGSTR2FileData and FYChanged each
        /// replace it with a new instance.
        /// </summary>
        public GSTR2Context DatabaseContext
        {
            get { return _DatabaseContext; }
            set
            {
                if (Equals(_DatabaseContext, value)) return;
                _DatabaseContext = value;
                RaisePropertyChanged("DatabaseContext");
            }
        }

        private MasterContext _SearchTaxPayerDBContext;
        /// <summary>
        /// Context on the "MASTER" connection rather than a year connection; only LoadData assigns
        /// it.
        /// </summary>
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


        private TPSession _tpSession;
        /// <summary>
        /// Per-taxpayer session object, created once in the constructor from TaxPayerID.
        /// </summary>
        public TPSession tpSession
        {
            get { return _tpSession; }
            set
            {
                if (Equals(_tpSession, value)) return;
                _tpSession = value;
                RaisePropertyChanged("tpSession");
            }
        }


        private bool _LicenseVersion;
        /// <summary>
        /// True for every licence type except DemoExpired.
        /// </summary>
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

        private bool _IsCorporateVersion;

        public bool IsCorporateVersion
        {
            get { return _IsCorporateVersion; }
            set
            {
                if (_IsCorporateVersion == value) return;
                _IsCorporateVersion = value;
                RaisePropertyChanged("IsCorporateVersion");
            }
        }

        #endregion
        /// <summary>
        /// The whole body sits in one try block, so an exception at any step skips the remaining
        /// loads and is only logged.
        /// </summary>
        public GSTR2ViewModel(TPFormInfo tpfInfo)
        {
            try
            {
                Logger.Debug("Entered GSTR2ViewModel");

                //Load Form Param
                FormInfo = tpfInfo;

                //Load Default Data
                if (string.IsNullOrEmpty(FormInfo.SelMonth))
                    FormInfo.SelMonth = DateTime.Today.AddMonths(-1).ToString("MM");

                // The month is defaulted before this call, so the period always has a month; for
                // example, opening the form in March with no month chosen gives "02".
                FilingPeriod = Shared.GetReturnFilingPeriod(FormInfo.SelMonth, FormInfo.SelYear);

                //Update Tax Payer Name on Form Header
                if (FormInfo.TaxPayerName.Length > 20) { Header = "GSTR2A - " + FormInfo.TaxPayerName.Substring(0, 20) + ".."; } else { Header = "GSTR2A - " + FormInfo.TaxPayerName; }

                //Load License Code
                if (App.LicenseVersion != App.LicenseTypes.DemoExpired)
                {
                    // Any licence state other than an expired demo counts as licensed here.
                    LicenseVersion = true;
                }
                else
                {
                    LicenseVersion = false;
                }

                IsCorporateVersion = App.IsCorporateVersion;
                ViewMode = "Auto Filled Data";

                //Session Variables
                tpSession = new TPSession(FormInfo.TaxPayerID);

                //Load Auth Sign Details
                using (var db = new MainContext())
                {
                    // The three lookups use the same filter; if several rows are flagged
                    // SetAsDefault, each FirstOrDefault takes whichever row the database returns
                    // first.
                    signType = db.dbAuthorizedPersons.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.SetAsDefault).Select(x => x.SignType).FirstOrDefault();
                    AuthPersonPAN = db.dbAuthorizedPersons.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.SetAsDefault).Select(x => x.PAN).FirstOrDefault();
                    AuthPersonAadhaar = db.dbAuthorizedPersons.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.SetAsDefault).Select(x => x.AadhaarNo).FirstOrDefault();
                }

                //Load Status of Filed Returns in GSTR2
                ReturnAckNo = "";
                // LoadReturnStatusData and LoadData are async void, but they run synchronously up
                // to their await Task.Delay, so both contexts are assigned before the constructor
                // moves on.
                LoadReturnStatusData();
                LoadData();
                // This runs only until its first awaited query, so ReturnAckNo and ReturnStatus
                // are filled in after the constructor has returned; the empty ReturnAckNo is what
                // shows until then.
                LoadGSTR2AckNo(null, null);

                Logger.Debug("Exited GSTR2ViewModel");
            }
            catch (Exception ex) { Logger.Error(ex); }

        }

        #region "GSTR-2 Database Functions"
        /// <summary>
        /// Opens the master and year contexts; the connection strings come from Shared.GetCnStrFor,
        /// keyed by "MASTER" and by FormInfo.SelYear.
        /// </summary>
        public async void LoadData()
        {
            try
            {
                Logger.Debug("Entered LoadData");
                SearchTaxPayerDBContext = new MasterContext(Shared.GetCnStrFor("MASTER"));
                DatabaseContext = new GSTR2Context(Shared.GetCnStrFor(FormInfo.SelYear));
                // The delay comes after both assignments, so callers see the new contexts as soon
                // as the call returns; only the exit log line runs later.
                await Task.Delay(10);
                Logger.Debug("Exited LoadData");
            }
            catch (Exception ex) { Logger.Error(ex); }
        }

        /// <summary>
        /// Opens the return-status context for the selected year; callers rely on the assignment
        /// happening before the first await.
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
            catch (Exception ex) { Logger.Error(ex); }
        }

        /// <summary>
        /// Only refreshes DatabaseContext for the selected year; the master and status contexts are
        /// left as they are.
        /// </summary>
        public async void LoadGSTR2FileData()
        {
            try
            {
                Logger.Debug("Entered LoadGSTR1FileData");
                DatabaseContext = new GSTR2Context(Shared.GetCnStrFor(FormInfo.SelYear));
                await Task.Delay(10);
                Logger.Debug("Exited LoadGSTR1FileData");
            }
            catch (Exception ex) { Logger.Error(ex); }
        }

        #endregion

        #region "GSTR-2 Events"

        public void OpenGSTR2Return(object sender, TPFormInfo tpfInfo)
        {

        }

        /// <summary>
        /// Passes the reconciliation year and month through static ToolboxViewModel members rather
        /// than as arguments, so they must be set before ToolBoxClick is called with the current
        /// FormInfo.
        /// </summary>
        public void OpenAdvanceReconciliation(object sender, CiEntityAdvanceRenciliation e)
        {
            try
            {
                Logger.Debug("Entered OpenAdvanceReconciliation");
                GroupViewItem gvi = new GroupViewItem();
                gvi.Text = "GSTR-2A Reconciliation";
                ToolboxViewModel.AutoFillFY = e.AutoFillFY;
                ToolboxViewModel.AutoFillMonth = e.AutoFillMonth;
                ToolboxViewModel.ToolBoxClick(gvi, FormInfo);
                Logger.Debug("Exited OpenAdvanceReconciliation");
            }
            catch (Exception ex) { Logger.Error(ex); }
        }

        public void ReconcilationCompleted(object sender, EventArgs e)
        { }

        public void AcceptReconciliationCompleted(object sender, EventArgs e)
        { }

        #endregion


        /// <summary>
        /// Rebuilds both year-bound contexts from whatever FormInfo.SelYear holds when the
        /// selection event fires.
        /// </summary>
        public void FYChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                Logger.Debug("Entered FYChanged");
                DatabaseContext = new GSTR2Context(Shared.GetCnStrFor(FormInfo.SelYear));
                DatabaseReturnStatusContext = new ReturnStatusContext(Shared.GetCnStrFor(FormInfo.SelYear));

                Logger.Debug("Exited FYChanged");
            }
            catch (Exception ex) { Logger.Error(ex); }
        }

        /// <summary>
        /// On a non-empty reference or acknowledgement number, stores status "Success" for this
        /// client, year and month; a null response or an empty number leaves the database
        /// untouched.
        /// </summary>
        public async void FileGstr2DataCompleted(object sender, TxnRespWithRefAck e)
        {
            try
            {
                if (e == null)
                    return;

                Logger.Debug("Entered FileGstr2DataCompleted");

                //Update Status
                if (!string.IsNullOrEmpty(e.RefOrAckNo))
                {
                    using (var db = new MainContext())
                    {
                        // The month code is mapped to its MonthList name, because status rows are
                        // keyed by the month name, not the code.
                        string strPeriod = SharedLists.MonthList.Where(t => t.Code == FormInfo.SelMonth).Select(t => t.Name).FirstOrDefault();
                        // Upload, submit and file all look up this same key, so they share one row
                        // per client, year and month, and the most recent event overwrites the
                        // earlier status.
                        RetFileStatus rec = db.dbRetFileStatus.Where(x => x.FY == FormInfo.SelYear && x.TPClientId == FormInfo.TaxPayerID && x.FormNo == "GSTR-2" && x.RetPeriod == strPeriod).FirstOrDefault();

                        // Upsert: a missing row is created and added, while an existing row is
                        // marked Modified so every field is written back.
                        bool addnew = false;
                        if (rec == null)
                        {
                            rec = new RetFileStatus();
                            addnew = true;
                        }

                        rec.TPClientId = FormInfo.TaxPayerID;
                        rec.Status = "Success";
                        rec.AckNo = e.RefOrAckNo;
                        rec.FilingMode = "Online";
                        rec.FY = FormInfo.SelYear;
                        rec.FormNo = "GSTR-2";
                        // Only a filed return gets a date; the upload and submit handlers clear
                        // RetDate to null.
                        rec.RetDate = DateTime.Now;
                        rec.RetPeriod = SharedLists.MonthList.Where(x => x.Code == FormInfo.SelMonth).Select(x => x.Name).FirstOrDefault();

                        if (addnew)
                        {
                            db.dbRetFileStatus.Add(rec);
                        }
                        else
                        {
                            db.Entry(rec).State = System.Data.Entity.EntityState.Modified;
                        }

                        // Being async void, this method cannot be awaited, so nothing tells the
                        // caller when the save finishes; a failed save is only logged.
                        await db.SaveChangesAsync();
                    }
                }

                Logger.Debug("Exited FileGstr2DataCompleted");
            }
            catch (Exception ex) { Logger.Error(ex); }
        }

        /// <summary>
        /// Also usable as an event handler; sender and e are ignored, which is why the constructor
        /// passes null for both.
        /// </summary>
        public async void LoadGSTR2AckNo(object sender, EventArgs e)
        {
            try
            {
                using (var db1 = new MainContext())
                {
                    string RetPeriod = SharedLists.MonthList.Where(x => x.Code == FormInfo.SelMonth).Select(x => x.Name).FirstOrDefault();
                    // Acknowledgement number and status come from two separate queries with the
                    // same filter; with no matching row, both return null.
                    ReturnAckNo = await db1.dbRetFileStatus.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.RetPeriod == RetPeriod && x.FY == FormInfo.SelYear && x.FormNo == "GSTR-2").Select(x => x.AckNo).FirstOrDefaultAsync();
                    string strStatus = await db1.dbRetFileStatus.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.RetPeriod == RetPeriod && x.FY == FormInfo.SelYear && x.FormNo == "GSTR-2").Select(x => x.Status).FirstOrDefaultAsync();

                    // Only the final states get the read-only label; values such as "Data
                    // Uploaded" pass through unchanged, and a null status leaves ReturnStatus
                    // null.
                    switch (strStatus)
                    {
                        case "Success":
                            this.ReturnStatus = "Return Filed (Read Only)";
                            break;

                        case "Submitted":
                            this.ReturnStatus = "Submitted (Read Only)";
                            break;

                        default:
                            this.ReturnStatus = strStatus;
                            break;
                    }
                }
            }
            catch (Exception ex) { Logger.Error(ex); }
        }

        /// <summary>
        /// After a successful upload, the shared row is set to "Data Uploaded", and any earlier
        /// acknowledgement number and filing date are cleared.
        /// </summary>
        public async void UploadDataCompleted(object sender, TxnRespWithTransAndRefID e)
        {
            try
            {
                if (e == null)
                    return;

                Logger.Debug("Entered UploadDataCompleted");

                //Update Status
                if (e.IsSuccess)
                {
                    using (var db = new MainContext())
                    {
                        string strPeriod = SharedLists.MonthList.Where(t => t.Code == FormInfo.SelMonth).Select(t => t.Name).FirstOrDefault();
                        RetFileStatus rec = db.dbRetFileStatus.Where(x => x.FY == FormInfo.SelYear && x.TPClientId == FormInfo.TaxPayerID && x.FormNo == "GSTR-2" && x.RetPeriod == strPeriod).FirstOrDefault();

                        bool addnew = false;
                        if (rec == null)
                        {
                            rec = new RetFileStatus();
                            addnew = true;
                        }

                        rec.TPClientId = FormInfo.TaxPayerID;
                        rec.Status = "Data Uploaded";
                        rec.AckNo = "";
                        rec.FilingMode = "Online";
                        rec.FormNo = "GSTR-2";
                        rec.FY = FormInfo.SelYear;
                        // Clearing the date and acknowledgement means an upload after filing
                        // overwrites the "Success" record for that period.
                        rec.RetDate = null;
                        rec.RetPeriod = SharedLists.MonthList.Where(x => x.Code == FormInfo.SelMonth).Select(x => x.Name).FirstOrDefault();

                        if (addnew)
                        {
                            db.dbRetFileStatus.Add(rec);
                        }
                        else
                        {
                            db.Entry(rec).State = System.Data.Entity.EntityState.Modified;
                        }

                        await db.SaveChangesAsync();
                    }
                }

                Logger.Debug("Exited UploadDataCompleted");
            }
            catch (Exception ex) { Logger.Error(ex); }
        }

        /// <summary>
        /// After a successful submit, the shared row is set to "Submitted" with an empty
        /// acknowledgement and no date; LoadGSTR2AckNo shows this as "Submitted (Read Only)".
        /// </summary>
        public async void SubmitGSTR2Completed(object sender, TxnResp e)
        {
            try
            {
                if (e == null)
                    return;

                Logger.Debug("Entered SubmitGSTR2Completed");

                //Update Status
                if (e.IsSuccess)
                {
                    using (var db = new MainContext())
                    {
                        string strPeriod = SharedLists.MonthList.Where(t => t.Code == FormInfo.SelMonth).Select(t => t.Name).FirstOrDefault();
                        RetFileStatus rec = db.dbRetFileStatus.Where(x => x.FY == FormInfo.SelYear && x.TPClientId == FormInfo.TaxPayerID && x.FormNo == "GSTR-2" && x.RetPeriod == strPeriod).FirstOrDefault();

                        bool addnew = false;
                        if (rec == null)
                        {
                            rec = new RetFileStatus();
                            addnew = true;
                        }

                        rec.TPClientId = FormInfo.TaxPayerID;
                        rec.Status = "Submitted";
                        rec.AckNo = "";
                        rec.FilingMode = "Online";
                        rec.FormNo = "GSTR-2";
                        rec.FY = FormInfo.SelYear;
                        rec.RetDate = null;
                        rec.RetPeriod = SharedLists.MonthList.Where(x => x.Code == FormInfo.SelMonth).Select(x => x.Name).FirstOrDefault();

                        if (addnew)
                        {
                            db.dbRetFileStatus.Add(rec);
                        }
                        else
                        {
                            db.Entry(rec).State = System.Data.Entity.EntityState.Modified;
                        }

                        // The save is awaited inside the using block, so the context stays alive
                        // until the write completes.
                        await db.SaveChangesAsync();
                    }
                }

                Logger.Debug("Exited SubmitGSTR2Completed");
            }
            catch (Exception ex) { Logger.Error(ex); }
        }
    }
}
