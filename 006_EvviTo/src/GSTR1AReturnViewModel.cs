/*
 * A view model that shows one taxpayer's GSTR1A return for a single filing period and keeps its
 * summary row in a year-specific database. The constructor fills in the header, the license flag,
 * the filing period and the default authorized person's details, then starts LoadGSTR1AReturnData.
 * That method opens the context kept in db and either finds the return row for this client and
 * period or creates one. DownloadDataCompleted later swaps that row for a downloaded one through
 * the same context, so it relies on db and dsGSTR1AReturn having been set by the load first. Each
 * property raises a change notification only when its value actually changes.
 */
using System;
using System.IO;
using System.Linq;
using System.Data.Entity;
using System.Globalization;

using Caliburn.Micro;
using System.Windows;
using EvviTo.Core;
using EvviTo.API;
using TaxPro.Update;
using System.Diagnostics;
using EvviTo.Controls;
using static EvviTo.Core.SharedModel;

namespace EvviTo
{
    class GSTR1AReturnViewModel : Workspace
    {        
        /// <summary>
        /// Created per selected year in LoadGSTR1AReturnData and kept open afterwards, so
        /// DownloadDataCompleted can delete and re-add the return through the same change tracker.
        /// </summary>
        public GSTR1AContext db;

        /// <summary>
        /// Key of the return row currently in dsGSTR1AReturn. It is refreshed after a load, after a
        /// create and after a downloaded replacement.
        /// </summary>
        int Gstr1ARetId;
        private bool _LicenseVersion;
        private string _ViewMode;
        private string _signType;
        private string _signID;
        private string _AuthPersonAadhaar;
        private string _AuthPersonPAN;
        private string _SummaryAsOnDate;
        private ProgressControlModel _prgBar;
        private string _ReturnAckNo;
        private TPSession _tpSession;
        private string _FilingPeriod;
        private Gstr1AReturn _dsGSTR1AReturn;
        private bool _InProgress;

        /// <summary>
        /// One static logger shared by every instance. Failures go through DBError together with
        /// prgBar so they can also be shown to the user.
        /// </summary>
        private static NLogLogger Logger = new NLogLogger(typeof(GSTR1AReturnViewModel));


        #region Public Variables
        /// <summary>
        /// True unless the application license is DemoExpired; set once in the constructor.
        /// </summary>
        public bool LicenseVersion
        {
            get
            {
                return _LicenseVersion;
            }
            set
            {
                if (_LicenseVersion != value)
                {
                    _LicenseVersion = value;
                    RaisePropertyChanged("LicenseVersion");
                }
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
                // Ordinal comparison means a change of letter case alone still counts as a change.
                // Null replacing null raises nothing.
                if (!string.Equals(_ViewMode, value, StringComparison.Ordinal))
                {
                    _ViewMode = value;
                    RaisePropertyChanged("ViewMode");
                }
            }
        }

        public string signType
        {
            get
            {
                return _signType;
            }
            set
            {
                if (!string.Equals(_signType, value, StringComparison.Ordinal))
                {
                    _signType = value;
                    RaisePropertyChanged("signType");
                }
            }
        }

        public string signID
        {
            get
            {
                return _signID;
            }
            set
            {
                if (!string.Equals(_signID, value, StringComparison.Ordinal))
                {
                    _signID = value;
                    RaisePropertyChanged("signID");
                }
            }
        }

        public string AuthPersonAadhaar
        {
            get
            {
                return _AuthPersonAadhaar;
            }
            set
            {
                if (!string.Equals(_AuthPersonAadhaar, value, StringComparison.Ordinal))
                {
                    _AuthPersonAadhaar = value;
                    RaisePropertyChanged("AuthPersonAadhaar");
                }
            }
        }

        public string AuthPersonPAN
        {
            get
            {
                return _AuthPersonPAN;
            }
            set
            {
                if (!string.Equals(_AuthPersonPAN, value, StringComparison.Ordinal))
                {
                    _AuthPersonPAN = value;
                    RaisePropertyChanged("AuthPersonPAN");
                }
            }
        }

        public string SummaryAsOnDate
        {
            get
            {
                return _SummaryAsOnDate;
            }
            set
            {
                if (!string.Equals(_SummaryAsOnDate, value, StringComparison.Ordinal))
                {
                    _SummaryAsOnDate = value;
                    RaisePropertyChanged("SummaryAsOnDate");
                }
            }
        }

        public ProgressControlModel prgBar
        {
            get
            {
                return _prgBar;
            }
            set
            {
                // object.Equals means assigning the same instance again raises no notification.
                if (!object.Equals(_prgBar, value))
                {
                    _prgBar = value;
                    RaisePropertyChanged("prgBar");
                }
            }
        }

        public string ReturnAckNo
        {
            get
            {
                return _ReturnAckNo;
            }
            set
            {
                if (!string.Equals(_ReturnAckNo, value, StringComparison.Ordinal))
                {
                    _ReturnAckNo = value;
                    RaisePropertyChanged("ReturnAckNo");
                }
            }
        }

        public TPSession tpSession
        {
            get
            {
                return _tpSession;
            }
            set
            {
                if (!object.Equals(_tpSession, value))
                {
                    _tpSession = value;
                    RaisePropertyChanged("tpSession");
                }
            }
        }

        public string FilingPeriod
        {
            get
            {
                return _FilingPeriod;
            }
            set
            {
                if (!string.Equals(_FilingPeriod, value, StringComparison.Ordinal))
                {
                    _FilingPeriod = value;
                    RaisePropertyChanged("FilingPeriod");
                }
            }
        }

        public Gstr1AReturn dsGSTR1AReturn
        {
            get
            {
                return _dsGSTR1AReturn;
            }
            set
            {
                if (!object.Equals(_dsGSTR1AReturn, value))
                {
                    _dsGSTR1AReturn = value;
                    RaisePropertyChanged("dsGSTR1AReturn");
                }
            }
        }

        public bool InProgress
        {
            get
            {
                return _InProgress;
            }
            set
            {
                if (_InProgress != value)
                {
                    _InProgress = value;
                    RaisePropertyChanged("InProgress");
                }
            }
        }
        #endregion

        #region Events-Functions Calls

        /// <summary>
        /// Each step reads FormInfo, so tpfInfo must be non-null with TaxPayerName set. A failure
        /// part-way is logged, and the steps after it are skipped.
        /// </summary>
        public GSTR1AReturnViewModel(TPFormInfo tpfInfo)
        {
            try
            {
                Logger.Debug("Entered Constructor");

                 
                FormInfo = tpfInfo;
                if (App.LicenseVersion != App.LicenseTypes.DemoExpired)
                {
                    LicenseVersion = true;
                }
                else
                {
                    LicenseVersion = false;
                }
                
                prgBar = new ProgressControlModel();
                // Only the month is filled in, as two digits from the previous calendar month.
                // SelYear is left as given.
                if (string.IsNullOrEmpty(FormInfo.SelMonth))
                    FormInfo.SelMonth = DateTime.Today.AddMonths(-1).ToString("MM");

                FilingPeriod = Shared.GetReturnFilingPeriod(FormInfo.SelMonth, FormInfo.SelYear);
                // Long names are cut so the tab header stays short. A 25-character name shows its
                // first 20 characters followed by "..".
                if (FormInfo.TaxPayerName.Length > 20)
                {
                    Header = "GSTR1A Return - " + FormInfo.TaxPayerName.Substring(0, 20) + "..";
                }
                else
                {
                    Header = "GSTR1A Return - " + FormInfo.TaxPayerName;
                }
                tpSession = new TPSession(FormInfo.TaxPayerID);
                // Each of the three queries filters on the taxpayer's default authorized person.
                // When no such row exists, all three values stay null.
                using (MainContext dbLocal = new MainContext())
                {
                    signType = dbLocal.dbAuthorizedPersons.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.SetAsDefault == true).Select(x => x.SignType).FirstOrDefault();
                    AuthPersonPAN = dbLocal.dbAuthorizedPersons.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.SetAsDefault == true).Select(x => x.PAN).FirstOrDefault();
                    AuthPersonAadhaar = dbLocal.dbAuthorizedPersons.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.SetAsDefault == true).Select(x => x.AadhaarNo).FirstOrDefault();
                }                
                ReturnAckNo = "";                
                // The method is async void, so the constructor returns while the database save may
                // still be pending. Its exceptions are caught inside the method, not here.
                LoadGSTR1AReturnData();
                
                Logger.Debug("Exited Constructor");
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, prgBar);
            }
        }
        #endregion

        #region DATA related events
        /// <summary>
        /// Finds or creates the GSTR1A return row for FormInfo.TaxPayerID and FilingPeriod. It sets
        /// db, dsGSTR1AReturn, Gstr1ARetId and, when one is stored, SummaryAsOnDate. It also
        /// reports progress through prgBar.
        /// </summary>
        public async void LoadGSTR1AReturnData()
        {
            try
            {
                Logger.Debug("Entered LoadGSTR1AReturnData");

                // The label joins the current culture's short month name for SelMonth with four
                // characters of FilingPeriod starting at index 2. For example, SelMonth "03"
                // converts to 3, which gives "Mar" in English cultures. FilingPeriod shorter than
                // six characters throws here, and the catch below handles it.
                string strPeriod = CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedMonthName(Convert.ToInt16(FormInfo.SelMonth)) + "-" + FilingPeriod.Substring(2, 4);
                prgBar.progressText = "Loading.." + strPeriod;
                // Cleared after the try/catch, so the busy state ends on both success and failure.
                InProgress = true;

                // The context depends on SelYear, so a new one is opened for every load. Lazy
                // loading lets the return's related data load when it is first accessed.
                db = new GSTR1AContext(FormInfo.SelYear);
                db.Configuration.LazyLoadingEnabled = true;

                // The first row matching client and period is used. If none exists, a new one is
                // created below.
                dsGSTR1AReturn = db.dbGstr1AReturn.Where(s => s.ClientId == FormInfo.TaxPayerID && s.FilingPeriod == FilingPeriod).FirstOrDefault();
                if (dsGSTR1AReturn != null)
                {
                    Gstr1ARetId = dsGSTR1AReturn.Gstr1ARetId;
                    // Left unchanged when the stored row has no summary date. Otherwise it is
                    // formatted as day-month-year with 24-hour time.
                    if (dsGSTR1AReturn.SummaryAsOnDate != null)
                        SummaryAsOnDate = dsGSTR1AReturn.SummaryAsOnDate.Value.ToString("dd-MM-yyyy HH:mm");
                    prgBar.apiLastAction = "Summary Loaded for " + strPeriod;
                }
                else
                {
                    // DbSet.Create is used rather than new so the instance can be an Entity
                    // Framework proxy, which lazy loading needs.
                    dsGSTR1AReturn = db.dbGstr1AReturn.Create();
                    dsGSTR1AReturn.ClientId = FormInfo.TaxPayerID;
                    dsGSTR1AReturn.FilingPeriod = FilingPeriod;
                    db.dbGstr1AReturn.Add(dsGSTR1AReturn);
                    // Awaiting the save returns control to the caller, which may be the
                    // constructor that has already finished.
                    await db.SaveChangesAsync();

                    // Read only after the save, so it holds the key as stored rather than the
                    // value before insertion.
                    Gstr1ARetId = dsGSTR1AReturn.Gstr1ARetId;

                    prgBar.apiLastAction = "Summary Record Created for " + strPeriod;                    
                }                
                prgBar.progressText = "";                

                Logger.Debug("Exited LoadGSTR1AReturnData");
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, prgBar);
            }
            // Reached whether the try succeeded or the catch ran, so the progress indicator is
            // always released.
            InProgress = false;
        }

        //Download Summary
        public async void DownloadDataCompleted(object sender, TxnRespWithObj<Gstr1AReturn> txnResp)
        {
            // The stored summary is deleted first and the downloaded one added after, in two
            // saves inside one transaction. If the second save fails, the delete is rolled back.
            try
            {
                // Requires db and dsGSTR1AReturn from LoadGSTR1AReturnData; both are null until
                // that load has run.
                using (var tx = db.Database.BeginTransaction())
                {
                    //Remove existing entry
                    db.Entry(dsGSTR1AReturn).State = EntityState.Deleted;
                    await db.SaveChangesAsync();
                    // The bound summary and its id are replaced once the transaction commits.
                    db.dbGstr1AReturn.Add(txnResp.RespObj);
                    await db.SaveChangesAsync();
                    tx.Commit();
                }

                dsGSTR1AReturn = txnResp.RespObj;
                Gstr1ARetId = dsGSTR1AReturn.Gstr1ARetId;
                // A download without a summary date keeps the previously shown SummaryAsOnDate
                // text.
                if (dsGSTR1AReturn.SummaryAsOnDate != null)
                    SummaryAsOnDate = dsGSTR1AReturn.SummaryAsOnDate.Value.ToString("dd-MM-yyyy HH:mm");

                // Recorded as a database action, separate from the apiLastAction set during
                // loading.
                prgBar.dbLastAction = "Saved newly downloaded Summary";
            }
            catch (Exception ex)
            {
                // On failure the transaction is not committed, and dsGSTR1AReturn and Gstr1ARetId
                // keep their previous values.
                Logger.DBError(ex, prgBar);
            }
        }

        //File GSTR1A
        public void FileGstr1ADataCompleted(object sender, EvviTo.API.TxnRespWithRefAck txnResp)
        {
        }
        #endregion

        #region USER ACTIONS
        //Submit & File GSTR1A
        public void SubmitGSTR1A()
        {
            
        }
        #endregion
    }
}
