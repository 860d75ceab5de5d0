/*
 * Backs a GSTR-4 screen for one taxpayer. It forces the period code to "14", derives the filing
 * period, header and license flag, and reads the default authorized person's PAN and Aadhaar. It
 * then opens the GSTR-4 and return-status contexts for the selected year and asynchronously loads
 * the stored acknowledgement number and status. Three completion handlers record a filing stage in
 * the shared RetFileStatus table after a portal call: upload, submit and final filing. Each
 * handler finds the row by year, taxpayer, form "GSTR-4" and quarter name, inserting the row if
 * none exists. LoadReturnAckNo turns that stored status back into display text, so the two sides
 * share the status strings "Success" and "Submitted".
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.TextFormatting;
using static EvviTo.Core.SharedModel;
using EvviTo.Core;
using EvviTo.Controls;
using Syncfusion.Data.Extensions;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.SfSkinManager;
using System.Windows.Threading;
using System.Security.Cryptography;
using Microsoft.Win32;
using Syncfusion.UI.Xaml.Grid;
using Newtonsoft.Json;
using System.Windows.Interop;
using Notifications;
using System.Windows.Threading;
using static EvviTo.Controls.SharedLists;
using EvviTo.API;
using System.Net.Sockets;
using System.Security.Authentication;
using SHDocVw;
using Microsoft.Win32;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.ServiceModel.Security;
using System.Runtime.Serialization.Formatters.Soap;

namespace EvviTo
{
    class GSTR4ViewModel : Workspace
    {
        private string _signType;
        private string _AuthPersonAadhaar;
        private string _AuthPersonPAN;
        private string _SummaryAsOnDate;
        private string _ReturnAckNo;
        private string _ReturnStatus;
        private string _ViewMode;
        private ReturnStatusContext _DatabaseReturnStatusContext;
        private GSTR4Context _DatabaseContext;
        private TPSession _tpSession;
        private bool _LicenseVersion;
        private string _FilingPeriod;
        private InternetExplorer _wb;

        public string signType
        {
            get { return _signType; }
            set
            {
                if (string.Equals(_signType, value, StringComparison.Ordinal)) return;
                _signType = value;
                RaisePropertyChanged("signType");
            }
        }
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

        public ReturnStatusContext DatabaseReturnStatusContext
        {
            get { return _DatabaseReturnStatusContext; }
            set
            {
                if (object.Equals(_DatabaseReturnStatusContext, value)) return;
                _DatabaseReturnStatusContext = value;
                RaisePropertyChanged("DatabaseReturnStatusContext");
            }
        }
        public GSTR4Context DatabaseContext
        {
            get { return _DatabaseContext; }
            set
            {
                if (object.Equals(_DatabaseContext, value)) return;
                _DatabaseContext = value;
                RaisePropertyChanged("DatabaseContext");
            }
        }
        public TPSession tpSession {
            get { return _tpSession; }
            set {
                if (object.Equals(_tpSession, value)) return;
                _tpSession = value;
                RaisePropertyChanged("tpSession");
            }
        }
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

        private InternetExplorer wb
        {
            get { return _wb; }
            set
            {
                if (object.Equals(_wb, value)) return;
                _wb = value;
                RaisePropertyChanged("wb");
            }
        }
        public GSTR4ViewModel(TPFormInfo tpfInfo)
        {
            try
            {
                Logger.Debug("Entered Constructor");                
                // The incoming SelMonth is overwritten unconditionally, and this changes the
                // caller's TPFormInfo object. Every later period lookup in this class uses this
                // code, both through GetReturnFilingPeriod and through QuarterList.
                tpfInfo.SelMonth = "14";
                FormInfo = tpfInfo;

                FilingPeriod = Shared.GetReturnFilingPeriod(FormInfo.SelMonth, FormInfo.SelYear);
                // The flag is true for every license type except DemoExpired. This differs from
                // the GSTR4A screen, which tests against Multiuser.
                if (App.LicenseVersion != App.LicenseTypes.DemoExpired)
                {
                    LicenseVersion = true;
                }
                else 
                {
                    LicenseVersion = false;
                }
                // The header is capped at 20 name characters. A 25-character name becomes "GSTR4 -
                // " plus its first 20 characters and "..".
                if (FormInfo.TaxPayerName.Length > 20)
                {
                    Header = "GSTR4 - " + FormInfo.TaxPayerName.Substring(0, 20) + "..";
                }
                else
                {
                    Header = "GSTR4 - " + FormInfo.TaxPayerName;
                }

                ViewMode = "Saved Data";
                
                using (var db = new MainContext()) 
                {
                    // The sign type always starts as "DSC".
                    signType = "DSC";
                    // Each identity number comes from its own query against the taxpayer's
                    // SetAsDefault authorized person. A value is null when no default person
                    // exists.
                    AuthPersonPAN = db.dbAuthorizedPersons.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.SetAsDefault == true).Select(x => x.PAN).FirstOrDefault();
                    AuthPersonAadhaar = db.dbAuthorizedPersons.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.SetAsDefault == true).Select(x => x.AadhaarNo).FirstOrDefault(); 
                }                
                // ReturnAckNo starts as an empty string. LoadReturnAckNo may later replace it with
                // null if no status row is found.
                ReturnAckNo = "";
                // The two context loaders assign their contexts before their first await, so both
                // contexts exist when this line finishes. LoadReturnAckNo returns at its first
                // database await, which means tpSession is created before the acknowledgement
                // number and status arrive.
                LoadReturnStatusData();
                LoadGSTR4Data();
                LoadReturnAckNo(null, null);                
                tpSession = new TPSession(FormInfo.TaxPayerID);
                Logger.Debug("Exited Constructor");

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        public async void LoadGSTR4Data()
        {
            try
            {
                Logger.Debug("Entered LoadGSTR4Data");
                // The connection string is chosen by FormInfo.SelYear. The await only yields
                // briefly after the context is set, and any exception is logged here.
                DatabaseContext = new GSTR4Context(Shared.GetCnStrFor(FormInfo.SelYear));
                await Task.Delay(10);
                Logger.Debug("Exited LoadGSTR4Data");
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
                // This loader follows the same pattern as LoadGSTR4Data but uses the return-status
                // context. It runs first in the constructor, though neither loader depends on the
                // other.
                DatabaseReturnStatusContext = new ReturnStatusContext(Shared.GetCnStrFor(FormInfo.SelYear));
                await Task.Delay(10);
                Logger.Debug("Exited LoadReturnStatusData");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

        }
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
        public void FYChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                Logger.Debug("Entered FYChanged");
                // FormInfo.SelYear must already hold the new year when this handler runs. Both
                // year-specific contexts are replaced, but the acknowledgement number and status
                // are not reloaded.
                DatabaseContext = new GSTR4Context(Shared.GetCnStrFor(FormInfo.SelYear));
                DatabaseReturnStatusContext = new ReturnStatusContext(Shared.GetCnStrFor(FormInfo.SelYear));
                Logger.Debug("Exited FYChanged");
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
                using (MainContext db = new MainContext())
                {
                    // The period code is mapped to a quarter name through QuarterList. A code with
                    // no entry yields null, and that null is then used as the RetPeriod filter.
                    string RetPeriod = QuarterList.Where(x => x.Code == FormInfo.SelMonth).Select(x => x.Name).FirstOrDefault();
                    // The acknowledgement number and the status are read with two separate queries
                    // that use the same filter.
                    string AckNo = await db.dbRetFileStatus.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.RetPeriod == RetPeriod && x.FY == FormInfo.SelYear && x.FormNo == "GSTR-4").Select(x => x.AckNo).FirstOrDefaultAsync();
                    ReturnAckNo = AckNo;
                    string Status = await db.dbRetFileStatus.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.RetPeriod == RetPeriod && x.FY == FormInfo.SelYear && x.FormNo == "GSTR-4").Select(x => x.Status).FirstOrDefaultAsync();
                    // The two stored statuses written by the completion handlers are shown with a
                    // "(Read Only)" suffix. Any other value is shown unchanged, for example "Data
                    // Uploaded" or null when no row matches.
                    switch (Status)
                    {
                        case "Success":
                            ReturnStatus = "Return Filed (Read Only)";
                            break;
                        case "Submitted":
                            ReturnStatus = "Submitted (Read Only)";
                            break;
                        default:
                            ReturnStatus = Status;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Final filing is recorded only when an acknowledgement number comes back. A null or
        /// empty RefOrAckNo writes nothing.
        /// </summary>
        public async void FileGstr4DataCompleted(object sender, TxnRespWithRefAck e)
        {
            // The null check runs before the entry log, so a null result leaves no trace in the
            // log.
            try
            {
                if (e == null) return;
                Logger.Debug("Entered FileGstr4DataCompleted");

                if (!string.IsNullOrEmpty(e.RefOrAckNo))
                {
                    using (MainContext db = new MainContext())
                    {
                        // The quarter name computed here is used only for the lookup. RetPeriod is
                        // computed again from the same QuarterList query further down.
                        string strPeriod = QuarterList.Where(t => t.Code == FormInfo.SelMonth).Select(t => t.Name).FirstOrDefault();
                        // At most one row per year, taxpayer, form and quarter is read. A missing
                        // row is created and added, while an existing one is marked Modified, so
                        // every column is written on save.
                        RetFileStatus stus = db.dbRetFileStatus.Where(x => x.FY == FormInfo.SelYear && x.TPClientId == FormInfo.TaxPayerID && x.FormNo == "GSTR-4" && x.RetPeriod == strPeriod).FirstOrDefault();
                        bool isnew = false;
                        if (stus == null)
                        {
                            stus = new RetFileStatus();
                            isnew = true;
                        }
                        stus.TPClientId = FormInfo.TaxPayerID;
                        // "Success" is the value LoadReturnAckNo shows as "Return Filed (Read
                        // Only)". This handler does not refresh ReturnAckNo or ReturnStatus
                        // itself.
                        stus.Status = "Success";
                        stus.AckNo = e.RefOrAckNo;
                        stus.FilingMode = "Online";
                        stus.FY = FormInfo.SelYear;
                        stus.FormNo = "GSTR-4";
                        // The filing date is the local machine time when the response is handled.
                        stus.RetDate = DateTime.Now;
                        stus.RetPeriod = QuarterList.Where(x => x.Code == FormInfo.SelMonth).Select(x => x.Name).FirstOrDefault();
                        if (isnew) db.dbRetFileStatus.Add(stus);
                        else db.Entry(stus).State = EntityState.Modified;
                        // The context is disposed only after the save completes, because the await
                        // sits inside the using block.
                        await db.SaveChangesAsync();
                    }
                }
                Logger.Debug("Exited FileGstr4DataCompleted");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public async void UploadDataCompleted(object sender, TxnRespWithTransAndRefID e)
        {
            try
            {
                if (e == null) return;
                Logger.Debug("Entered UploadDataCompleted");

                // Only a successful upload is recorded. A failed one leaves the row untouched and
                // is logged only through the entry and exit messages.
                if (e.IsSuccess)
                {
                    using (MainContext db = new MainContext())
                    {
                        string strPeriod = QuarterList.Where(t => t.Code == FormInfo.SelMonth).Select(t => t.Name).FirstOrDefault();
                        RetFileStatus stus = db.dbRetFileStatus.Where(x => x.FY == FormInfo.SelYear && x.TPClientId == FormInfo.TaxPayerID && x.FormNo == "GSTR-4" && x.RetPeriod == strPeriod).FirstOrDefault(); bool isnew = false;
                        if (stus == null)
                        {
                            stus = new RetFileStatus();
                            isnew = true;
                        }
                        stus.TPClientId = FormInfo.TaxPayerID;
                        // Recording an upload clears any earlier acknowledgement number and filing
                        // date. This also happens when the row was previously marked "Success",
                        // because no earlier status is checked.
                        stus.Status = "Data Uploaded";
                        stus.AckNo = "";
                        stus.FilingMode = "Online";
                        stus.FormNo = "GSTR-4";
                        stus.FY = FormInfo.SelYear;
                        stus.RetDate = null;
                        stus.RetPeriod = QuarterList.Where(x => x.Code == FormInfo.SelMonth).Select(x => x.Name).FirstOrDefault();
                        if (isnew) db.dbRetFileStatus.Add(stus);
                        else db.Entry(stus).State = EntityState.Modified;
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
        public async void SubmitGSTR4Completed(object sender, TxnRespWithTransAndRefID e)
        {
            try
            {
                if (e == null) return;
                Logger.Debug("Entered SubmitGSTR4Completed");

                // As with upload, only a successful submit writes a row.
                if (e.IsSuccess)
                {
                    using (MainContext db = new MainContext())
                    {
                        string strPeriod = QuarterList.Where(t => t.Code == FormInfo.SelMonth).Select(t => t.Name).FirstOrDefault();
                        RetFileStatus stus = db.dbRetFileStatus.Where(x => x.FY == FormInfo.SelYear && x.TPClientId == FormInfo.TaxPayerID && x.FormNo == "GSTR-4" && x.RetPeriod == strPeriod).FirstOrDefault(); 
                        bool isnew = false;
                        if (stus == null)
                        {
                            stus = new RetFileStatus();
                            isnew = true;
                        }
                        stus.TPClientId = FormInfo.TaxPayerID;
                        // "Submitted" is shown as "Submitted (Read Only)" once LoadReturnAckNo
                        // runs again. The acknowledgement number and date are cleared here, just
                        // as in UploadDataCompleted.
                        stus.Status = "Submitted";
                        stus.AckNo = "";
                        stus.FilingMode = "Online";
                        stus.FormNo = "GSTR-4";
                        stus.FY = FormInfo.SelYear;
                        stus.RetDate = null;
                        stus.RetPeriod = QuarterList.Where(x => x.Code == FormInfo.SelMonth).Select(x => x.Name).FirstOrDefault();
                        if (isnew) db.dbRetFileStatus.Add(stus);
                        else db.Entry(stus).State = EntityState.Modified;
                        // Any failure during the save, such as a database error, is caught and
                        // logged, so the caller receives no indication that the save failed.
                        await db.SaveChangesAsync();
                    }
                }
                Logger.Debug("Exited SubmitGSTR4Completed");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private static NLogLogger Logger = new NLogLogger(typeof(GSTR1ViewModel));
    }
}
