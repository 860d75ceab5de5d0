/*
 * Builds the data behind a GST return status screen: it reads return filing records and taxpayer
 * records through the MainContext entity model and merges them in memory into row objects for
 * bound grids. The constructor seeds the selected year, month and form from a TPFormInfo. After
 * that, View, ViewConsolidateReturnStatusReport and ViewTaxPayerInfo each replace one bound
 * collection with freshly built rows. The report methods read SelectedFY, SelectedMonth and
 * SelectedForm when they run, so a selection change shows up only after the matching report method
 * is called again. Every property setter skips unchanged values and then raises a change
 * notification, which keeps the grids in step.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using EvviTo.Controls;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using System.Windows;
using System.ComponentModel;
using System.Windows.Threading;

namespace EvviTo
{
    public class ReturnFileReportViewModel : Workspace, INotifyPropertyChanged
    {
        #region Class Variables
        /// <summary>
        /// Shared by every instance of this view model, because the field is static.
        /// </summary>
        private static NLogLogger Logger = new NLogLogger(typeof(ReturnFileReportViewModel));
        /// <summary>
        /// Built in the constructor from the connection string for FormInfo.SelYear. It is rebuilt
        /// in FYSelectionChanged.
        /// </summary>
        MySqlConnection cnGST;
        private string _filingPeriod;
        /// <summary>
        /// Copied from FormInfo in the constructor. None of the report queries below filter by this
        /// value or by GSTIN; they cover every taxpayer that has a GSTIN.
        /// </summary>
        public int TPClientID;
        public string GSTIN;
        private string _SelectedFY;
        private string _SelectedMonth;
        private string _SelectedForm;

        /// <summary>
        /// Backing fields for the bound properties below. Each setter compares the incoming value
        /// with the stored one before it notifies.
        /// </summary>
        private ObservableCollection<ReturnFileReportModel> retrndata;
        private TaxPayerInfo tPInfo;
        private List<RetFileStatus> _RetrnStatusDetails;
        private List<TaxPayerInfo> _taxpayerdetials;
        private ObservableCollection<TPListItem> _TaxPayerList;

        /// <summary>
        /// Bound report collections. Each report method assigns a new empty collection and then
        /// adds rows to it, so a grid gets the collection change first and then one item
        /// notification per row.
        /// </summary>
        private ObservableCollection<ReturnFileReportModel> _dsRetrndata;
        private ObservableCollection<ConsolidateReturnFileReportModel> _dsConsolidateReturnStatusReport;
        private ObservableCollection<TaxPayerInfo> _dsTaxpayerInfoList;
        #endregion

        #region Properties
        public string filingPeriod
        {
            get
            {
                return _filingPeriod;
            }
            set
            {
                // An ordinal comparison means a value that differs only in letter case still
                // counts as a change and raises a notification.
                if (string.Equals(_filingPeriod, value, StringComparison.Ordinal))
                    return;
                _filingPeriod = value;
                RaisePropertyChanged("filingPeriod");
            }
        }
        public string SelectedFY
        {
            get
            {
                return _SelectedFY;
            }
            set
            {
                if (string.Equals(_SelectedFY, value, StringComparison.Ordinal))
                    return;
                _SelectedFY = value;
                RaisePropertyChanged("SelectedFY");
            }
        }
        public string SelectedMonth
        {
            get
            {
                return _SelectedMonth;
            }
            set
            {
                if (string.Equals(_SelectedMonth, value, StringComparison.Ordinal))
                    return;
                _SelectedMonth = value;
                RaisePropertyChanged("SelectedMonth");
            }
        }
        public string SelectedForm
        {
            get
            {
                return _SelectedForm;
            }
            set
            {
                if (string.Equals(_SelectedForm, value, StringComparison.Ordinal))
                    return;
                _SelectedForm = value;
                RaisePropertyChanged("SelectedForm");
            }
        }
        public ObservableCollection<ReturnFileReportModel> Retrndata
        {
            get
            {
                return retrndata;
            }
            set
            {
                // ObservableCollection does not override Equals, so this is a reference check.
                // Assigning the same instance again raises nothing, and changes inside the
                // collection are reported by the collection itself.
                if (object.Equals(retrndata, value))
                    return;
                retrndata = value;
                RaisePropertyChanged("Retrndata");
            }
        }
        public TaxPayerInfo TPInfo
        {
            get
            {
                return tPInfo;
            }
            set
            {
                if (object.Equals(tPInfo, value))
                    return;
                tPInfo = value;
                RaisePropertyChanged("TPInfo");
            }
        }
        public List<RetFileStatus> RetrnStatusDetails
        {
            get
            {
                return _RetrnStatusDetails;
            }
            set
            {
                if (object.Equals(_RetrnStatusDetails, value))
                    return;
                _RetrnStatusDetails = value;
                RaisePropertyChanged("RetrnStatusDetails");
            }
        }
        public List<TaxPayerInfo> taxpayerdetials
        {
            get
            {
                return _taxpayerdetials;
            }
            set
            {
                if (object.Equals(_taxpayerdetials, value))
                    return;
                _taxpayerdetials = value;
                RaisePropertyChanged("taxpayerdetials");
            }
        }
        public ObservableCollection<TPListItem> TaxPayerList
        {
            get
            {
                return _TaxPayerList;
            }
            set
            {
                if (object.Equals(_TaxPayerList, value))
                    return;
                _TaxPayerList = value;
                RaisePropertyChanged("TaxPayerList");
            }
        }
        public ObservableCollection<ReturnFileReportModel> dsRetrndata
        {
            get
            {
                return _dsRetrndata;
            }
            set
            {
                if (object.Equals(_dsRetrndata, value))
                    return;
                _dsRetrndata = value;
                RaisePropertyChanged("dsRetrndata");
            }
        }
        public ObservableCollection<ConsolidateReturnFileReportModel> dsConsolidateReturnStatusReport
        {
            get
            {
                return _dsConsolidateReturnStatusReport;
            }
            set
            {
                if (object.Equals(_dsConsolidateReturnStatusReport, value))
                    return;
                _dsConsolidateReturnStatusReport = value;
                RaisePropertyChanged("dsConsolidateReturnStatusReport");
            }
        }
        /// <summary>
        /// Stores into _dsTaxpayerInfoList and raises notifications under both its own name and
        /// "dsTaxpayerInfo", so bindings on either name refresh.
        /// </summary>
        public ObservableCollection<TaxPayerInfo> _dsTaxpayerInfo
        {
            get
            {
                return _dsTaxpayerInfoList;
            }
            set
            {
                if (object.Equals(_dsTaxpayerInfoList, value))
                    return;
                _dsTaxpayerInfoList = value;
                RaisePropertyChanged("dsTaxpayerInfo");
                RaisePropertyChanged("_dsTaxpayerInfo");
            }
        }
        public ObservableCollection<TaxPayerInfo> dsTaxpayerInfo
        {
            get
            {
                return _dsTaxpayerInfo;
            }
            set
            {
                // Compares against the current value through the getter, which returns the same
                // _dsTaxpayerInfoList instance.
                if (object.Equals(dsTaxpayerInfo, value))
                    return;
                _dsTaxpayerInfo = value;
                RaisePropertyChanged("dsTaxpayerInfo");
            }
        }
        private bool _AllowResizingHiddenColumns;
        /// <summary>
        /// Plain bound flag with the same skip-if-equal guard as the other properties. No code in
        /// this class reads it.
        /// </summary>
        public bool AllowResizingHiddenColumns
        {
            get
            {
                return _AllowResizingHiddenColumns;
            }
            set
            {
                if (_AllowResizingHiddenColumns == value)
                    return;
                _AllowResizingHiddenColumns = value;
                RaisePropertyChanged("AllowResizingHiddenColumns");
            }
        }
        #endregion

        #region Constructor
        public ReturnFileReportViewModel(TPFormInfo tpfInfo)
        {
            // FormInfo is assigned first because every later step in the constructor reads from
            // it.
            FormInfo = tpfInfo;
            SelectedFY = FormInfo.SelYear;
            // When no month was chosen, the month before today is used. For example, a day in
            // March gives February, formatted with "MMM" under the current culture. A day in
            // January gives December; only the month text is kept and SelYear is left unchanged.
            if (string.IsNullOrEmpty(FormInfo.SelMonth))
            {
                // This writes the default back into the passed TPFormInfo, so the caller's object
                // also sees the chosen month afterwards.
                FormInfo.SelMonth = DateTime.Today.AddMonths(-1).ToString("MMM");
            }
            SelectedMonth = FormInfo.SelMonth;
            // The single-period report always starts on this form name. Only a later change to
            // SelectedForm moves it to another form.
            SelectedForm = "GSTR-1";

            Header = "Return Status";
            // Computed once from the starting month and year. MonthSelectionChanged does not
            // recompute it.
            filingPeriod = Shared.GetReturnFilingPeriod(FormInfo.SelMonth, FormInfo.SelYear);
            TPClientID = FormInfo.TaxPayerID;
            GSTIN = FormInfo.GSTIN;

            // The connection string depends on the financial year, so a separate connection is
            // built per year. FYSelectionChanged repeats this step.
            cnGST = new MySqlConnection(Shared.GetCnStrFor(FormInfo.SelYear));
        }
        #endregion

        /// <summary>
        /// Builds one row per taxpayer with a GSTIN, showing that taxpayer's filing for the
        /// selected year, month and form. As an async void method it returns to its caller at the
        /// first await and cannot be awaited. Under WPF the code after each await resumes on the UI
        /// thread, so the bound collection is filled there.
        /// </summary>
        public async void View()
        {
            try
            {
                var db = new MainContext();
                // A new context is created on every call, so each run reads current database rows
                // and keeps no tracked entities from earlier runs.
                db.Configuration.LazyLoadingEnabled = true;

                List<RetFileStatus> dsReturn = new List<RetFileStatus>();
                // Assigning this raises a change notification for taxpayerdetials. View does not
                // fill it after this point.
                taxpayerdetials = new List<TaxPayerInfo>();

                // All three filters are translated into the SQL query, so only the matching
                // period's records are loaded. RetPeriod must equal SelectedMonth exactly as
                // stored; no case folding is done on this side.
                dsReturn = await db.dbRetFileStatus.Where(x => x.FY == SelectedFY && x.RetPeriod == SelectedMonth && x.FormNo == SelectedForm).ToListAsync();
                // Taxpayers whose GSTIN is null or empty are left out of the report entirely. The
                // list comes in the order the database returns it, without sorting.
                List<TaxPayerInfo> dsTP= await db.dbTaxPayerInfo.Where(x => x.GSTIN != null && x.GSTIN != "").ToListAsync();
                // Replaced before any rows are added, so a grid bound to dsRetrndata switches to
                // the new empty collection and then fills as rows arrive.
                dsRetrndata = new ObservableCollection<ReturnFileReportModel>();
                if (dsTP != null)
                {
                    foreach (TaxPayerInfo r in dsTP)
                    {
                        int taxpayerclientId = r.TPClientId;
                        ReturnFileReportModel retrnstatus = new ReturnFileReportModel();
                        retrnstatus.ClientId = taxpayerclientId;
                        retrnstatus.GSTIN = r.GSTIN;
                        retrnstatus.LegalName = r.ClientName;
                        retrnstatus.DateOfRegistration = r.GSTRegDate;
                        retrnstatus.AssesseeGroup = r.Group;
                        // The match is done in memory with a linear scan over the loaded records
                        // for each taxpayer. If a taxpayer has several records for the same period
                        // and form, only the first in load order is shown.
                        var rets = dsReturn.Where(x => x.TPClientId == taxpayerclientId).FirstOrDefault();
                        // A taxpayer with no matching record still gets a row. Its identity
                        // columns are filled and Form, FilingDate, status, AckNo and FilingMode
                        // keep the defaults of ReturnFileReportModel.
                        if (rets != null)
                        {
                            retrnstatus.Form = rets.FormNo;
                            // RetDate is nullable. A missing date shows as an empty string; a
                            // present date is formatted as two-digit day, two-digit month and
                            // four-digit year, separated by hyphens.
                            if (rets.RetDate != null)
                            {
                                retrnstatus.FilingDate = rets.RetDate.Value.ToString("dd-MM-yyyy");
                            }
                            else
                            {
                                retrnstatus.FilingDate = "";
                            }
                            retrnstatus.ReturnPeriod = rets.RetPeriod;
                            retrnstatus.FilingStatus = rets.Status;
                            retrnstatus.AckNo = rets.AckNo;
                            retrnstatus.FilingMode = rets.FilingMode;
                        }
                        dsRetrndata.Add(retrnstatus);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the queries or row building shows only the exception message.
                // Rows added before the failure stay in dsRetrndata.
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Builds the year-wide grid: one row per taxpayer per distinct form found in the selected
        /// year's records, with twelve groups of month columns holding date, status, AckNo and
        /// filing mode. A taxpayer with no form records gets a single row that shows only identity
        /// columns.
        /// </summary>
        public async void ViewConsolidateReturnStatusReport()
        {
            try
            {
                var db = new MainContext();
                db.Configuration.LazyLoadingEnabled = true;

                taxpayerdetials = new List<TaxPayerInfo>();
                List<RetFileStatus> dsReturn = new List<RetFileStatus>();
                // This load runs synchronously, before the first await, so it runs on the calling
                // thread. It loads every record for the year, whatever its month or form; grouping
                // happens in memory below.
                dsReturn = db.dbRetFileStatus.Where(x => x.FY == SelectedFY).ToList();

                List<TaxPayerInfo> dsTP;
                // The application setting chooses whether taxpayers are sorted by TradeName or by
                // ClientName. Rows are added in that order, with forms in first-seen order within
                // each taxpayer.
                if (App.AppSetting.TPListSortByTradeName)
                {
                    dsTP = await db.dbTaxPayerInfo.Where(x => x.GSTIN != null && x.GSTIN != "").OrderBy(x => x.TradeName).ToListAsync();
                }
                else
                {
                    dsTP = await db.dbTaxPayerInfo.Where(x => x.GSTIN != null && x.GSTIN != "").OrderBy(x => x.ClientName).ToListAsync();
                }
                dsConsolidateReturnStatusReport = new ObservableCollection<ConsolidateReturnFileReportModel>();
                if (dsTP != null)
                {
                    foreach (TaxPayerInfo r in dsTP)
                    {
                        int taxpayerclientId = r.TPClientId;
                        // Collects the distinct, non-empty form numbers this taxpayer has in the
                        // year. For example, records for GSTR-1 in Apr and May plus GSTR-3B in
                        // APR-JUN give two rows. The GSTR-1 row fills the Apr and May columns, and
                        // the GSTR-3B row fills the Jun column.
                        List<string> lstForms = dsReturn.Where(x => x.TPClientId == taxpayerclientId && (!string.IsNullOrEmpty(x.FormNo))).Select(x => x.FormNo).Distinct().ToList();
                        if (lstForms != null && lstForms.Count() > 0)
                        {
                            foreach (string strForm in lstForms)
                            {
                                // Picks this taxpayer's records for one form. Each month lookup
                                // below searches only within this list.
                                List<RetFileStatus> lstRets = dsReturn.Where(x => x.TPClientId == taxpayerclientId && x.FormNo == strForm).ToList();
                                ConsolidateReturnFileReportModel retrnstatus = new ConsolidateReturnFileReportModel();
                                retrnstatus.ClientId = taxpayerclientId;
                                retrnstatus.GSTIN = r.GSTIN;
                                retrnstatus.AssesseeGroup = r.Group;
                                retrnstatus.LegalName = r.ClientName;
                                retrnstatus.TradeName = r.TradeName;
                                retrnstatus.Branch = r.BranchName;
                                retrnstatus.DateOfRegistration = r.GSTRegDate;
                                retrnstatus.Form = strForm;
                                if (lstRets != null && lstRets.Count() > 0)
                                {
                                    RetFileStatus rets = null;
                                    // RetPeriod is upper-cased before comparing, so "Apr", "apr"
                                    // and "APR" all match. A null RetPeriod is skipped rather than
                                    // throwing. When several records match, the first in load
                                    // order is shown.
                                    rets = lstRets != null ? lstRets.FirstOrDefault(x => x.RetPeriod != null && x.RetPeriod.ToUpper() == "APR") : null;
                                    if (rets != null)
                                    {
                                        if (rets.RetDate != null)
                                        {
                                            retrnstatus.RetAprFilingDate = rets.RetDate.Value.ToString("dd-MM-yyyy");
                                        }
                                        else
                                        {
                                            retrnstatus.RetAprFilingDate = "";
                                        }
                                        retrnstatus.RetAprFilingStatus = rets.Status;
                                        retrnstatus.RetAprAckNo = rets.AckNo;
                                        retrnstatus.RetAprFilingMode = rets.FilingMode;
                                    }
                                    rets = lstRets != null ? lstRets.FirstOrDefault(x => x.RetPeriod != null && x.RetPeriod.ToUpper() == "MAY") : null;
                                    if (rets != null)
                                    {
                                        if (rets.RetDate != null)
                                        {
                                            retrnstatus.RetMayFilingDate = rets.RetDate.Value.ToString("dd-MM-yyyy");
                                        }
                                        else
                                        {
                                            retrnstatus.RetMayFilingDate = "";
                                        }
                                        retrnstatus.RetMayFilingStatus = rets.Status;
                                        retrnstatus.RetMayAckNo = rets.AckNo;
                                        retrnstatus.RetMayFilingMode = rets.FilingMode;
                                    }
                                    // June also accepts the quarter label "APR-JUN", so quarterly
                                    // filers show their return in the quarter's last month. The
                                    // same rule applies to September, December and March. If both
                                    // "JUN" and "APR-JUN" records exist, the first in load order
                                    // is shown.
                                    rets = lstRets != null ? lstRets.FirstOrDefault(x => x.RetPeriod != null && (x.RetPeriod.ToUpper() == "JUN" || x.RetPeriod.ToUpper() == "APR-JUN")) : null;
                                    if (rets != null)
                                    {
                                        if (rets.RetDate != null)
                                        {
                                            retrnstatus.RetJunFilingDate = rets.RetDate.Value.ToString("dd-MM-yyyy");
                                        }
                                        else
                                        {
                                            retrnstatus.RetJunFilingDate = "";
                                        }
                                        retrnstatus.RetJunFilingStatus = rets.Status;
                                        retrnstatus.RetJunAckNo = rets.AckNo;
                                        retrnstatus.RetJunFilingMode = rets.FilingMode;
                                    }
                                    // Months that are not the last month of a quarter match only
                                    // the month label, so a quarterly return never fills them.
                                    rets = lstRets != null ? lstRets.FirstOrDefault(x => x.RetPeriod != null && x.RetPeriod.ToUpper() == "JUL") : null;
                                    if (rets != null)
                                    {
                                        if (rets.RetDate != null)
                                        {
                                            retrnstatus.RetJulFilingDate = rets.RetDate.Value.ToString("dd-MM-yyyy");
                                        }
                                        else
                                        {
                                            retrnstatus.RetJulFilingDate = "";
                                        }
                                        retrnstatus.RetJulFilingStatus = rets.Status;
                                        retrnstatus.RetJulAckNo = rets.AckNo;
                                        retrnstatus.RetJulFilingMode = rets.FilingMode;
                                    }
                                    rets = lstRets != null ? lstRets.FirstOrDefault(x => x.RetPeriod != null && x.RetPeriod.ToUpper() == "AUG") : null;
                                    if (rets != null)
                                    {
                                        if (rets.RetDate != null)
                                        {
                                            retrnstatus.RetAugFilingDate = rets.RetDate.Value.ToString("dd-MM-yyyy");
                                        }
                                        else
                                        {
                                            retrnstatus.RetAugFilingDate = "";
                                        }
                                        retrnstatus.RetAugFilingStatus = rets.Status;
                                        retrnstatus.RetAugAckNo = rets.AckNo;
                                        retrnstatus.RetAugFilingMode = rets.FilingMode;
                                    }
                                    // Same quarter rule as June: "SEP" or "JUL-SEP" fills the
                                    // September columns.
                                    rets = lstRets != null ? lstRets.FirstOrDefault(x => x.RetPeriod != null && (x.RetPeriod.ToUpper() == "SEP" || x.RetPeriod.ToUpper() == "JUL-SEP")) : null;
                                    if (rets != null)
                                    {
                                        if (rets.RetDate != null)
                                        {
                                            retrnstatus.RetSepFilingDate = rets.RetDate.Value.ToString("dd-MM-yyyy");
                                        }
                                        else
                                        {
                                            retrnstatus.RetSepFilingDate = "";
                                        }
                                        retrnstatus.RetSepFilingStatus = rets.Status;
                                        retrnstatus.RetSepAckNo = rets.AckNo;
                                        retrnstatus.RetSepFilingMode = rets.FilingMode;
                                    }
                                    rets = lstRets != null ? lstRets.FirstOrDefault(x => x.RetPeriod != null && x.RetPeriod.ToUpper() == "OCT") : null;
                                    if (rets != null)
                                    {
                                        if (rets.RetDate != null)
                                        {
                                            retrnstatus.RetOctFilingDate = rets.RetDate.Value.ToString("dd-MM-yyyy");
                                        }
                                        else
                                        {
                                            retrnstatus.RetOctFilingDate = "";
                                        }
                                        retrnstatus.RetOctFilingStatus = rets.Status;
                                        retrnstatus.RetOctAckNo = rets.AckNo;
                                        retrnstatus.RetOctFilingMode = rets.FilingMode;
                                    }
                                    rets = lstRets != null ? lstRets.FirstOrDefault(x => x.RetPeriod != null && x.RetPeriod.ToUpper() == "NOV") : null;
                                    if (rets != null)
                                    {
                                        if (rets.RetDate != null)
                                        {
                                            retrnstatus.RetNovFilingDate = rets.RetDate.Value.ToString("dd-MM-yyyy");
                                        }
                                        else
                                        {
                                            retrnstatus.RetNovFilingDate = "";
                                        }
                                        retrnstatus.RetNovFilingStatus = rets.Status;
                                        retrnstatus.RetNovAckNo = rets.AckNo;
                                        retrnstatus.RetNovFilingMode = rets.FilingMode;
                                    }
                                    // Same quarter rule: "DEC" or "OCT-DEC" fills the December
                                    // columns.
                                    rets = lstRets != null ? lstRets.FirstOrDefault(x => x.RetPeriod != null && (x.RetPeriod.ToUpper() == "DEC" || x.RetPeriod.ToUpper() == "OCT-DEC")) : null;
                                    if (rets != null)
                                    {
                                        if (rets.RetDate != null)
                                        {
                                            retrnstatus.RetDecFilingDate = rets.RetDate.Value.ToString("dd-MM-yyyy");
                                        }
                                        else
                                        {
                                            retrnstatus.RetDecFilingDate = "";
                                        }
                                        retrnstatus.RetDecFilingStatus = rets.Status;
                                        retrnstatus.RetDecAckNo = rets.AckNo;
                                        retrnstatus.RetDecFilingMode = rets.FilingMode;
                                    }
                                    rets = lstRets != null ? lstRets.FirstOrDefault(x => x.RetPeriod != null && x.RetPeriod.ToUpper() == "JAN") : null;
                                    if (rets != null)
                                    {
                                        if (rets.RetDate != null)
                                        {
                                            retrnstatus.RetJanFilingDate = rets.RetDate.Value.ToString("dd-MM-yyyy");
                                        }
                                        else
                                        {
                                            retrnstatus.RetJanFilingDate = "";
                                        }
                                        retrnstatus.RetJanFilingStatus = rets.Status;
                                        retrnstatus.RetJanAckNo = rets.AckNo;
                                        retrnstatus.RetJanFilingMode = rets.FilingMode;
                                    }
                                    rets = lstRets != null ? lstRets.FirstOrDefault(x => x.RetPeriod != null && x.RetPeriod.ToUpper() == "FEB") : null;
                                    if (rets != null)
                                    {
                                        if (rets.RetDate != null)
                                        {
                                            retrnstatus.RetFebFilingDate = rets.RetDate.Value.ToString("dd-MM-yyyy");
                                        }
                                        else
                                        {
                                            retrnstatus.RetFebFilingDate = "";
                                        }
                                        retrnstatus.RetFebFilingStatus = rets.Status;
                                        retrnstatus.RetFebAckNo = rets.AckNo;
                                        retrnstatus.RetFebFilingMode = rets.FilingMode;
                                    }
                                    // Same quarter rule: "MAR" or "JAN-MAR" fills the March
                                    // columns.
                                    rets = lstRets != null ? lstRets.FirstOrDefault(x => x.RetPeriod != null && (x.RetPeriod.ToUpper() == "MAR" || x.RetPeriod.ToUpper() == "JAN-MAR")) : null;
                                    if (rets != null)
                                    {
                                        if (rets.RetDate != null)
                                        {
                                            retrnstatus.RetMarFilingDate = rets.RetDate.Value.ToString("dd-MM-yyyy");
                                        }
                                        else
                                        {
                                            retrnstatus.RetMarFilingDate = "";
                                        }
                                        retrnstatus.RetMarFilingStatus = rets.Status;
                                        retrnstatus.RetMarAckNo = rets.AckNo;
                                        retrnstatus.RetMarFilingMode = rets.FilingMode;
                                    }
                                }
                                // The row is added whether or not any month matched. A form whose
                                // records all carry unrecognised period labels still shows with
                                // empty month columns.
                                dsConsolidateReturnStatusReport.Add(retrnstatus);
                            }
                        }
                        else
                        {
                            // This branch runs for taxpayers with no record in the year, or whose
                            // records all have an empty FormNo. It keeps them visible in the grid
                            // with Form left at its default.
                            ConsolidateReturnFileReportModel retrnstatus = new ConsolidateReturnFileReportModel();
                            retrnstatus.ClientId = taxpayerclientId;
                            retrnstatus.GSTIN = r.GSTIN;
                            retrnstatus.LegalName = r.ClientName;
                            retrnstatus.TradeName = r.TradeName;
                            retrnstatus.DateOfRegistration = r.GSTRegDate;
                            dsConsolidateReturnStatusReport.Add(retrnstatus);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is reported only as a message box. Rows already added stay in
                // dsConsolidateReturnStatusReport.
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Fills dsTaxpayerInfo with every taxpayer row, including those without a GSTIN, which the
        /// two report methods leave out. Only the database load is inside the try block, so a load
        /// failure shows a message and leaves the existing collection untouched.
        /// </summary>
        public async void ViewTaxPayerInfo()
        {
            var db = new MainContext();
            db.Configuration.LazyLoadingEnabled = true;

            // This local list receives the loaded rows. The taxpayerdetials property is not
            // assigned here.
            List<TaxPayerInfo> taxpayerdetials = new List<TaxPayerInfo>();
            try
            {
                taxpayerdetials = await db.dbTaxPayerInfo.ToListAsync();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }

            // The collection is replaced only after the load succeeds, so a failed load never
            // blanks the grid.
            dsTaxpayerInfo = new ObservableCollection<TaxPayerInfo>();
            foreach (TaxPayerInfo tpInfo in taxpayerdetials)
            {
                // Each row is a new TaxPayerInfo built by hand, so the grid holds objects the
                // context does not track. Fields not copied below, such as TPClientId and Group,
                // keep their default values in the grid rows.
                TaxPayerInfo taxpayerinfo = new TaxPayerInfo();
                taxpayerinfo.GSTIN = tpInfo.GSTIN;
                taxpayerinfo.ClientName = tpInfo.ClientName;
                taxpayerinfo.BranchName = tpInfo.BranchName;
                taxpayerinfo.TradeName = tpInfo.TradeName;
                taxpayerinfo.GSTRegDate = tpInfo.GSTRegDate;
                taxpayerinfo.PAN = tpInfo.PAN;
                taxpayerinfo.ContactPerson = tpInfo.ContactPerson;
                taxpayerinfo.PhoneNo = tpInfo.PhoneNo;
                taxpayerinfo.MobileNo = tpInfo.MobileNo;
                taxpayerinfo.EmailId = tpInfo.EmailId;
                taxpayerinfo.CityDist = tpInfo.CityDist;
                taxpayerinfo.State = tpInfo.State;
                taxpayerinfo.GSTPortalUserName = tpInfo.GSTPortalUserName;
                taxpayerinfo.GSTPortalPassword = tpInfo.GSTPortalPassword;
                taxpayerinfo.ReturnApplicable = tpInfo.ReturnApplicable;
                taxpayerinfo.ReturnPeriod = tpInfo.ReturnPeriod;
                taxpayerinfo.OptComposition = tpInfo.OptComposition;
                dsTaxpayerInfo.Add(taxpayerinfo);
            }
        }
        /// <summary>
        /// Rebuilds the year-specific connection from FormInfo.SelYear, not from objFY. The caller
        /// must update FormInfo.SelYear before calling this. SelectedFY, which the report queries
        /// filter on, is not changed here.
        /// </summary>
        public void FYSelectionChanged(object objFY)
        {
            cnGST = new MySqlConnection(Shared.GetCnStrFor(FormInfo.SelYear));
        }
        /// <summary>
        /// Stores the chosen month's Name as SelectedMonth; retMonth must not be null. The reports
        /// and filingPeriod are not refreshed here, so View has to run again for the grid to show
        /// the new month.
        /// </summary>
        public void MonthSelectionChanged(ListCodeItem retMonth, object objMon)
        {
            SelectedMonth = retMonth.Name;
        }
        public void FormSelectionChanged()
        {
        }
    }
}
