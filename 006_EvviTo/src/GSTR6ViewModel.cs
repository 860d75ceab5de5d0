/*
 * Backs a GSTR-6 return screen for one taxpayer. The constructor fills in the filing month,
 * header, license flag and signing type, which comes from the taxpayer's constitution. It also
 * lists the authorized signatories and the default signatory, builds the database contexts for the
 * selected year and loads any stored filing acknowledgement. Later calls rebuild those contexts
 * from FormInfo.SelYear. A filing callback with an acknowledgement writes a status row that
 * LoadReturnAckNo can read back. Every property setter raises a change notification only when the
 * new value differs from the stored one.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo;
using EvviTo.Controls;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using System.Security.Policy;
using System.Windows.Resources;
using Syncfusion.XlsIO;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Shared;
using Syncfusion.UI.Xaml.Grid.Converter;
using Newtonsoft.Json;
using System.Windows.Forms;
using System.Diagnostics;
using System.Windows.Media.Animation;

namespace EvviTo
{
    internal class GSTR6ViewModel : Workspace
    {
        private static NLogLogger Logger = new NLogLogger(typeof(GSTR1ViewModel));

        private string _signType;
        /// <summary>
        /// Holds "DSC" or "EVC", picked in the constructor from Constitution.
        /// </summary>
        public string signType
        {
            get => _signType;
            set
            {
                // The comparison is ordinal, so a change in letter case notifies, and so does
                // going from null to "" or back.
                if (!string.Equals(_signType, value, StringComparison.Ordinal))
                {
                    _signType = value;
                    RaisePropertyChanged("signType");
                }
            }
        }

        private ObservableCollection<ListCodeItem> _AuthSignatory;
        /// <summary>
        /// Each item's Name is the person's full name and its Code is their PAN; the constructor
        /// fills it once.
        /// </summary>
        public ObservableCollection<ListCodeItem> AuthSignatory
        {
            get => _AuthSignatory;
            set
            {
                // ObservableCollection keeps reference equality here, so only assigning the very
                // same instance skips the notification.
                if (Equals(_AuthSignatory, value))
                {
                    return;
                }
                _AuthSignatory = value;
                RaisePropertyChanged("AuthSignatory");
            }
        }

        private string _AuthPersonAadhaar;
        /// <summary>
        /// Filled from the authorized person marked SetAsDefault; stays null when there is no such
        /// person.
        /// </summary>
        public string AuthPersonAadhaar
        {
            get => _AuthPersonAadhaar;
            set
            {
                if (!string.Equals(_AuthPersonAadhaar, value, StringComparison.Ordinal))
                {
                    _AuthPersonAadhaar = value;
                    RaisePropertyChanged("AuthPersonAadhaar");
                }
            }
        }

        private string _AuthPersonPAN;
        public string AuthPersonPAN
        {
            get => _AuthPersonPAN;
            set
            {
                if (!string.Equals(_AuthPersonPAN, value, StringComparison.Ordinal))
                {
                    _AuthPersonPAN = value;
                    RaisePropertyChanged("AuthPersonPAN");
                }
            }
        }

        private string _AuthPersonName;
        public string AuthPersonName
        {
            get => _AuthPersonName;
            set
            {
                if (!string.Equals(_AuthPersonName, value, StringComparison.Ordinal))
                {
                    _AuthPersonName = value;
                    RaisePropertyChanged("AuthPersonName");
                }
            }
        }

        private string _SummaryAsOnDate;
        public string SummaryAsOnDate
        {
            get => _SummaryAsOnDate;
            set
            {
                if (!string.Equals(_SummaryAsOnDate, value, StringComparison.Ordinal))
                {
                    _SummaryAsOnDate = value;
                    RaisePropertyChanged("SummaryAsOnDate");
                }
            }
        }

        private string _ReturnAckNo;
        /// <summary>
        /// The constructor sets this to "" and LoadReturnAckNo then overwrites it, with null when
        /// no filing row matches.
        /// </summary>
        public string ReturnAckNo
        {
            get => _ReturnAckNo;
            set
            {
                if (!string.Equals(_ReturnAckNo, value, StringComparison.Ordinal))
                {
                    _ReturnAckNo = value;
                    RaisePropertyChanged("ReturnAckNo");
                }
            }
        }

        private string _ReturnDate;
        /// <summary>
        /// Set as "dd-MMM-yyyy" text only when a matching filing row has a date; otherwise the ""
        /// from the constructor stays.
        /// </summary>
        public string ReturnDate
        {
            get => _ReturnDate;
            set
            {
                if (!string.Equals(_ReturnDate, value, StringComparison.Ordinal))
                {
                    _ReturnDate = value;
                    RaisePropertyChanged("ReturnDate");
                }
            }
        }

        private string _ReturnStatus;
        /// <summary>
        /// Display text built by LoadReturnAckNo from the stored status, with read-only wording for
        /// filed or submitted returns.
        /// </summary>
        public string ReturnStatus
        {
            get => _ReturnStatus;
            set
            {
                if (!string.Equals(_ReturnStatus, value, StringComparison.Ordinal))
                {
                    _ReturnStatus = value;
                    RaisePropertyChanged("ReturnStatus");
                }
            }
        }

        private string _FilingPeriod;
        /// <summary>
        /// Computed once in the constructor from the selected month and year.
        /// </summary>
        public string FilingPeriod
        {
            get => _FilingPeriod;
            set
            {
                if (!string.Equals(_FilingPeriod, value, StringComparison.Ordinal))
                {
                    _FilingPeriod = value;
                    RaisePropertyChanged("FilingPeriod");
                }
            }
        }

        private string _Constitution;
        /// <summary>
        /// Drives signType in the constructor; null when the taxpayer has no row.
        /// </summary>
        public string Constitution
        {
            get => _Constitution;
            set
            {
                if (!string.Equals(_Constitution, value, StringComparison.Ordinal))
                {
                    _Constitution = value;
                    RaisePropertyChanged("Constitution");
                }
            }
        }

        private bool _LicenseVersion;
        /// <summary>
        /// True for every license type except DemoExpired.
        /// </summary>
        public bool LicenseVersion
        {
            get { return _LicenseVersion; }
            set
            {
                if (_LicenseVersion == value)
                    return;
                _LicenseVersion = value;
                RaisePropertyChanged(nameof(LicenseVersion));
            }
        }

        private string _ViewMode;
        public string ViewMode
        {
            get => _ViewMode;
            set
            {
                if (!string.Equals(_ViewMode, value, StringComparison.Ordinal))
                {
                    _ViewMode = value;
                    RaisePropertyChanged("ViewMode");
                }
            }
        }




        private ReturnStatusContext _DatabaseReturnStatusContext;
        /// <summary>
        /// Context for the selected year; replaced, not updated, by LoadReturnStatusData and
        /// FYChanged.
        /// </summary>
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

        private GSTR6Context _DatabaseContext;
        /// <summary>
        /// Context for the selected year; replaced each time LoadData, LoadGSTR6Data,
        /// LoadGSTR2FileData or FYChanged runs.
        /// </summary>
        public GSTR6Context DatabaseContext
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

        /// <summary>
        /// Any exception stops the remaining steps and is only logged by the catch at the end, so
        /// the view model can come back partly filled.
        /// </summary>
        public GSTR6ViewModel(TPFormInfo tpfInfo)
        {
            try
            {
                Logger.Debug("Entered Constructor");

                FormInfo = tpfInfo;

                // With no month chosen, the previous calendar month is used as two digits: run in
                // January, AddMonths(-1) gives December and so "12". SelYear is left as it is.
                if (string.IsNullOrEmpty(FormInfo.SelMonth))
                {
                    FormInfo.SelMonth = DateTime.Today.AddMonths(-1).ToString("MM");
                }
                FilingPeriod = Shared.GetReturnFilingPeriod(FormInfo.SelMonth, FormInfo.SelYear);

                if (App.LicenseVersion != App.LicenseTypes.DemoExpired) { LicenseVersion = true; }
                else { LicenseVersion = false; }

                // Names longer than 20 characters are cut: a 25-character name keeps its first 20
                // characters plus "..". A null name throws here and the catch skips the rest.
                if (FormInfo.TaxPayerName.Length > 20)
                {
                    Header = $"GSTR6 - {FormInfo.TaxPayerName.Substring(0, 20)}..";
                }
                else
                {
                    Header = $"GSTR6 - {FormInfo.TaxPayerName}";
                }

                ViewMode = "Saved Data";

                tpSession = new TPSession(FormInfo.TaxPayerID);

                // One MainContext serves all the taxpayer lookups and is disposed at the end of
                // the block.
                using (var db = new MainContext())
                {
                    Constitution = db.dbTaxPayerInfo.Where(x => x.TPClientId == FormInfo.TaxPayerID).Select(x => x.Constitution).FirstOrDefault();

                    // A missing or empty constitution falls back to DSC.
                    if (string.IsNullOrEmpty(Constitution)) { signType = "DSC"; }
                    else
                    {
                        // Matching is exact and case-sensitive; only the listed company and
                        // partnership forms get DSC, and any other text gets EVC.
                        switch (Constitution)
                        {
                            case "Limited Liability Partnership":
                            case "Public Limited Company":
                            case "Private Limited Company":
                            case "Unlimied Company":
                            case "Unlimited Company":
                            case "Foreign Company":
                            case "Public Sector Undertaking":
                            case "Foreign Limited Liability Partnership":
                                signType = "DSC"; break;
                            default:
                                signType = "EVC"; break;
                        }
                    }

                    AuthSignatory = new ObservableCollection<ListCodeItem>();

                    // Only persons with AuthSignatoryFlag set are listed. The names are joined in
                    // memory after ToList, so a null middle name leaves two spaces between the
                    // first and last names.
                    foreach (var obj in db.dbAuthorizedPersons.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.AuthSignatoryFlag == true).Distinct().ToList())
                    {
                        ListCodeItem item = new ListCodeItem();
                        item.Name = obj.FirstName + " " + obj.MiddleName + " " + obj.LastName;
                        item.Code = obj.PAN;
                        AuthSignatory.Add(item);
                    }

                    // Each of the three values comes from its own query over the SetAsDefault
                    // rows. With no default person, all three stay null.
                    var drAuth = db.dbAuthorizedPersons.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.SetAsDefault);
                    AuthPersonName = drAuth.Select(x => x.FirstName + " " + x.MiddleName + " " + x.LastName).FirstOrDefault();
                    AuthPersonPAN = db.dbAuthorizedPersons.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.SetAsDefault).Select(x => x.PAN).FirstOrDefault();
                    AuthPersonAadhaar = db.dbAuthorizedPersons.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.SetAsDefault).Select(x => x.AadhaarNo).FirstOrDefault();
                }

                // Cleared first so the screen shows empty text, not null, when no filing row
                // exists.
                ReturnAckNo = "";
                ReturnDate = "";

                // Each of these async void calls runs up to its first await at once. The contexts
                // are therefore assigned before the constructor goes on, while the acknowledgement
                // fields fill in after their queries complete.
                LoadReturnStatusData();
                LoadGSTR6Data();
                LoadReturnAckNo(null, null);
                tpSession = new TPSession(FormInfo.TaxPayerID);

                Logger.Debug("Exited Constructor");
            }
            catch (Exception ex) { Logger.Error(ex); }
        }

        /// <summary>
        /// Being async void, callers can't await it; failures are caught and logged here rather
        /// than passed on.
        /// </summary>
        public async void LoadData()
        {
            try
            {
                Logger.Debug("Entered LoadData");
                // The context is built from the string Shared.GetCnStrFor returns for
                // FormInfo.SelYear, so changing the year points at a different store.
                DatabaseContext = new GSTR6Context(Shared.GetCnStrFor(FormInfo.SelYear));
                // This short delay is the only awaited step; everything before it runs
                // synchronously on the caller's thread.
                await Task.Delay(10);
                Logger.Debug("Exited LoadData");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Replaces DatabaseContext the same way LoadData does, and the constructor relies on it to
        /// have a context for the selected year.
        /// </summary>
        public async void LoadGSTR6Data()
        {
            try
            {
                Logger.Debug("Entered LoadGSTR6Data");
                DatabaseContext = new GSTR6Context(Shared.GetCnStrFor(FormInfo.SelYear));
                await Task.Delay(10);
                Logger.Debug("Exited LoadGSTR6Data");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Builds the return-status context for the selected year; the constructor calls it before
        /// LoadGSTR6Data.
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
        /// Also builds a GSTR6Context for the selected year and replaces DatabaseContext.
        /// </summary>
        public async void LoadGSTR2FileData()
        {
            try
            {
                Logger.Debug("Entered LoadGSTR1FileData");
                DatabaseContext = new GSTR6Context(Shared.GetCnStrFor(FormInfo.SelYear));
                await Task.Delay(10);
                Logger.Debug("Exited LoadGSTR1FileData");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public void DownloadDataCompleted(object sender, EvviTo.API.TxnRespWithObj<Gstr6> txnResp)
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
        /// Rebuilds both contexts from FormInfo.SelYear, so the new year must already be stored in
        /// FormInfo when this handler runs.
        /// </summary>
        public void FYChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                Logger.Debug("Entered FYChanged");
                DatabaseContext = new GSTR6Context(Shared.GetCnStrFor(FormInfo.SelYear));
                DatabaseReturnStatusContext = new ReturnStatusContext(Shared.GetCnStrFor(FormInfo.SelYear));
                Logger.Debug("Exited FYChanged");
            }
            catch (Exception ex) { Logger.Error(ex); }
        }

        /// <summary>
        /// Records a completed GSTR-6 filing in the main store.
        /// </summary>
        public async void FileGstr6DataCompleted(object sender, EvviTo.API.TxnRespWithRefAck e)
        {
            try
            {
                // Returns before any logging when no event data arrives.
                if (e == null) { return; }

                Logger.Debug("Entered FileGstr6DataCompleted");

                // An empty or null acknowledgement number means nothing is recorded.
                if (!string.IsNullOrEmpty(e.RefOrAckNo))
                {
                    using (var db = new MainContext())
                    {
                        RetFileStatus rfStatus = new RetFileStatus();
                        rfStatus.TPClientId = FormInfo.TaxPayerID;
                        rfStatus.Status = "Success";
                        rfStatus.AckNo = e.RefOrAckNo;
                        rfStatus.FilingMode = "Online";
                        rfStatus.FormNo = "GSTR-6";
                        rfStatus.FY = FormInfo.SelYear;
                        rfStatus.RetDate = DateTime.Now;
                        // The period is saved as the month's Name from MonthList, matched on the
                        // SelMonth code ("04" gives the Name whose Code is "04"). That is the same
                        // key LoadReturnAckNo filters on, so it can find this row again.
                        rfStatus.RetPeriod = SharedLists.MonthList.Where(x => x.Code == FormInfo.SelMonth).Select(x => x.Name).FirstOrDefault();
                        db.dbRetFileStatus.Add(rfStatus);
                        // A new row is added on every call with an acknowledgement; existing rows
                        // for the same period are left in place.
                        await db.SaveChangesAsync();
                    }
                }

                Logger.Debug("Exited FileGstr6DataCompleted");
            }
            catch (Exception ex) { Logger.Error(ex); }
        }

        /// <summary>
        /// Has an event-handler signature but never reads its arguments, which is why the
        /// constructor can pass nulls.
        /// </summary>
        public async void LoadReturnAckNo(object sender, EventArgs e)
        {
            try
            {
                using (var db1 = new MainContext())
                {
                    // Turns the two-digit month code into the name that FileGstr6DataCompleted
                    // stores; null when the code isn't listed.
                    var RetPeriod = SharedLists.MonthList.Where(x => x.Code == FormInfo.SelMonth).Select(x => x.Name).FirstOrDefault();

                    // These three queries use the same filter with no ordering, so when several
                    // rows match, which one each returns is up to the database.
                    var ackno = await db1.dbRetFileStatus.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.RetPeriod == RetPeriod && x.FY == FormInfo.SelYear && x.FormNo == "GSTR-6")
                      .Select(t => t.AckNo).FirstOrDefaultAsync();
                    ReturnAckNo = ackno;

                    var status = await db1.dbRetFileStatus.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.RetPeriod == RetPeriod && x.FY == FormInfo.SelYear && x.FormNo == "GSTR-6")
                                             .Select(t => t.Status).FirstOrDefaultAsync();

                    DateTime? retDate = await db1.dbRetFileStatus.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.RetPeriod == RetPeriod && x.FY == FormInfo.SelYear && x.FormNo == "GSTR-6")
                                             .Select(t => t.RetDate).FirstOrDefaultAsync();

                    // "Success" shows as "Return Filed (Read Only)" and "Submitted" as "Submitted
                    // (Read Only)". Any other status is shown as it is, including null when no row
                    // exists.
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

                    // For the fifth of March this gives "05-Mar-" and then the four-digit year;
                    // the month abbreviation follows the current culture.
                    if (retDate != null) { ReturnDate = retDate?.ToString("dd-MMM-yyyy"); }
                }
            }
            catch (Exception ex) { Logger.Error(ex); }
        }

        /// <summary>
        /// Starts a toolbox action for sending a message, using the event args as its data.
        /// </summary>
        public void SendWhatsApp(object sender, CiEntitySendWhatsAppMsgEventArgs e)
        {
            try
            {
                Logger.Debug("Entered SendWhatsApp");
                // The item is not shown anywhere; its Text is what names the toolbox action being
                // started.
                Syncfusion.Windows.Tools.Controls.GroupViewItem groupViewItem = new Syncfusion.Windows.Tools.Controls.GroupViewItem();
                groupViewItem.Text = "Send WAPro Msg With DataSource";
                // The event args go through ToolboxViewModel.DataSource rather than as an
                // argument, and they are assigned before ToolBoxClick is called.
                ToolboxViewModel.DataSource = e;
                ToolboxViewModel.ToolBoxClick(groupViewItem, FormInfo);
                Logger.Debug("Exited SendWhatsApp");
            }
            catch(Exception ex) { Logger.Error(ex); }
        }
    }
}
