/*
 * Handles the taxpayer index screen's selection events and menu commands. Picking a group reloads
 * the taxpayer list. Picking a taxpayer loads its full record from the master database into TPInfo
 * and the bound pickers. Picking a financial year sets which return forms the toolbox shows and
 * reloads filing status, and the help menu items open pages, tools or dialogs. Shared state links
 * these steps: blnListLoadInProgress, held by LoadTPList while it rebuilds TaxPayerList, makes
 * TPSelectionChanged ignore selections. selectedClientID, set when a taxpayer loads, gates
 * AssignApiSession, while SelectedGroup, SearchOn and SearchText decide which rows LoadTPList
 * fetches. Each handler clears MsgStatusBar first and reports any caught exception there through
 * Logger.ErrorMsg.
 */
using Syncfusion.DocIO.DLS;
using NLog;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Threading.Tasks;
using static EvviTo.Core.SharedModel;
using RestSharp;
using EvviTo.Controls;
using System.Windows.Media.Imaging;
using Caliburn.Micro;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Data.Extensions;
using System.Data;
using System.Data.Entity;
using Syncfusion.Windows.Tools.Controls;
using Newtonsoft.Json;
using System.ServiceProcess;
using System.Diagnostics;
using Syncfusion.XlsIO;
using System.Text.RegularExpressions;
using System.Windows.Controls;

namespace EvviTo
{
    public partial class TaxPayerIndexViewModel : Workspace, INotifyPropertyChanged
    {
        #region Events
        /// <summary>
        /// Loads the chosen taxpayer's full TaxPayerInfo row by TPClientId and spreads it across
        /// the bound properties: bank and document rows, the first authorised person, the
        /// business-activity and applicable-return pickers, the filing history and the status
        /// heading. Being async void, it runs as a fire-and-forget UI handler, and errors surface
        /// only in MsgStatusBar.
        /// </summary>
        public async void TPSelectionChanged(object sender)
        {
            MsgStatusBar = "";
            try
            {
                // Yields for 10 ms before reading the selection, so the handler hands control back
                // to its caller before any database work starts.
                await Task.Delay(10);
                Logger.Debug("Entered SelectionChangedEvent");
                // Selections raised while LoadTPList is replacing TaxPayerList are ignored, as are
                // cleared selections that arrive with a null sender.
                if (blnListLoadInProgress || sender == null)
                {
                    return;
                }
                // The sender is the selected list row, which carries only summary columns; its
                // TPClientId is the key for the full lookup below.
                TPListItem selectedTP = sender as TPListItem;
                
                using (MainContext db = new MainContext())
                {
                    // FirstOrDefaultAsync returns the first matching row, or null when no taxpayer
                    // has this TPClientId.
                    var dr = await db.dbTaxPayerInfo.Where(x => x.TPClientId == selectedTP.TPClientId).Select(p => p).FirstOrDefaultAsync();
                    TaxPayerInfo t = dr;
                    TPInfo = t;
                    AutoFillEnable = true;

                    // The bank details and the document form each get a blank row, tagged with
                    // this client, when none exist, so the bound forms always have something to
                    // edit. A null collection is first replaced with an empty one.
                    if (TPInfo.BankDetails == null || TPInfo.BankDetails.Count == 0)
                    {
                        BankDetails b = new BankDetails();
                        b.TPClientId = selectedTP.TPClientId;
                        if (TPInfo.BankDetails == null) TPInfo.BankDetails = new ObservableCollection<BankDetails>();
                        TPInfo.BankDetails.Add(b);
                    }
                    if (TPInfo.DocumentUploadMaster == null || TPInfo.DocumentUploadMaster.Count == 0)
                    {
                        DocumentUpload d = new DocumentUpload();
                        d.TPClientId = selectedTP.TPClientId;
                        if (TPInfo.DocumentUploadMaster == null) TPInfo.DocumentUploadMaster = new ObservableCollection<DocumentUpload>();
                        TPInfo.DocumentUploadMaster.Add(d);
                    }

                    // The authorised-person form shows the first entry of AuthPersonDetails, or
                    // nothing when that list is null or empty; AuthPersonSelectionChangedEvent
                    // replaces it when the grid selection changes.
                    AuthPersonInfo = null;
                    if (TPInfo.AuthPersonDetails == null || TPInfo.AuthPersonDetails.Count == 0)
                    {
                        AuthPersonInfo = null;
                    }
                    else
                    {
                        AuthPersonInfo = TPInfo.AuthPersonDetails[0];
                    }

                    // Both preference years start at the selected FY and the preference history is
                    // emptied, so no earlier taxpayer's preferences stay on screen.
                    SavePreferenceFY = SelectedFY;
                    GetPreferenceFY = SelectedFY;
                    TPPreferenceHistory = new ObservableCollection<EvviTo.JsonModels.GetPreferenceJson.PreferenceDtls>();
                    // selectedClientID records that a taxpayer is loaded; AssignApiSession refuses
                    // to run while it is still 0.
                    selectedClientID = TPInfo.TPClientId;
                    // Filing history is read separately from dbRetFileStatus, materialised with
                    // ToList and then sorted by RetDate in memory.
                    TPInfo.ReturnFileDetails = new ObservableCollection<RetFileStatus>((from x in db.dbRetFileStatus where x.TPClientId == TPInfo.TPClientId select x).ToList().OrderBy(x => x.RetDate));
                   
                    // NatureOfBusinessActivity holds comma-separated codes, matched exactly
                    // without trimming; each code found in SharedLists.NatureBusinessList becomes
                    // its list entry and others are dropped. For example "A,Z" with only A in the
                    // list adds one item.
                    NatureOfBussItems = new ObservableCollection<object>();
                    if (!string.IsNullOrEmpty(TPInfo.NatureOfBusinessActivity))
                    {
                        foreach (string strCode in TPInfo.NatureOfBusinessActivity.Split(','))
                        {
                            if (SharedLists.NatureBusinessList.Where(x => x.Code == strCode).Count() > 0)
                            {
                                NatureOfBussItems.Add(SharedLists.NatureBusinessList.Where(x => x.Code == strCode).FirstOrDefault());
                            }
                        }
                    }
                    // Assigning null and then a new copy gives the property a fresh reference on
                    // each selection instead of reusing the previous taxpayer's collection.
                    SelectedBusinessActivity = null;
                    SelectedBusinessActivity = new ObservableCollection<object>(NatureOfBussItems);

                    SelectedApplicableReturn = new ObservableCollection<string>();
                    ApplicableReturnItems = new ObservableCollection<string>();
                    // ReturnApplicable is filtered the same way against
                    // SharedLists.ApplicableReturnList, keeping only exact matches in their stored
                    // order.
                    if (!string.IsNullOrEmpty(TPInfo.ReturnApplicable))
                    {
                        foreach (string strCode in TPInfo.ReturnApplicable.Split(','))
                        {
                            if (SharedLists.ApplicableReturnList.Contains(strCode))
                            {
                                ApplicableReturnItems.Add(strCode);
                            }
                        }
                    }
                    SelectedApplicableReturn = new ObservableCollection<string>(ApplicableReturnItems);

                    // Clears any OTP text left from a previously loaded taxpayer.
                    TPInfo.OTP = "";

                    // Unset (null) flags are normalised to false.
                    if (!TPInfo.IsAPIEnabledOnGSTPortal.HasValue)
                    {
                        TPInfo.IsAPIEnabledOnGSTPortal = false;
                    }
                    if(!TPInfo.IsGroupAdmin .HasValue)
                    {
                        TPInfo.IsGroupAdmin = false;
                    }

                    // Waits for LoadReturnFiledStatus before raising notifications; because of
                    // ConfigureAwait(false), the rest of this method may continue off the UI
                    // thread.
                    await LoadReturnFiledStatus().ConfigureAwait(false);

                    // Raised explicitly because TPInfo's contents were changed after it was
                    // assigned above.
                    RaisePropertyChanged("TPInfo");
                    RaisePropertyChanged("SelectedBusinessActivity");
                    RaisePropertyChanged("SelectedApplicableReturn");
                    ReturnFileStatusText = string.Format("Return Filing Status for F.Y. {0} - {1} - {2}", SelectedFY, TPInfo.GSTIN, TPInfo.ClientName);
                }
                Logger.Debug("Exited SelectionChangedEvent");
            }
            catch (Exception ex)
            {
                MsgStatusBar = Logger.ErrorMsg(ex);
            }
        }
        /// <summary>
        /// Reloads the taxpayer list whenever a group is picked; LoadTPList reads SelectedGroup
        /// itself, so the sender only serves the null check for a cleared selection.
        /// </summary>
        public async void GroupSelectionChangedEvent(object sender)
        {
            MsgStatusBar = "";
            try
            {
                Logger.Debug("Entered GroupSelectionChangedEvent");
                if (sender == null)
                {
                    return;
                }
                await LoadTPList().ConfigureAwait(false);
                Logger.Debug("Exited GroupSelectionChangedEvent");
            }
            catch (Exception ex)
            {
                MsgStatusBar = Logger.ErrorMsg(ex);
            }
        }
        /// <summary>
        /// Applies a newly chosen financial year: enforces the licence limit, updates both heading
        /// texts, sets which return forms the toolbox shows, then reloads the filing status for
        /// that year.
        /// </summary>
        public async void FYSelectionChangedEvent(object sender)
        {
            MsgStatusBar = "";
            string strMaxAllowedFYYear = Controls.Shared.GetPrevFY();
            // Without a SingleUser or Multiuser licence only the current and previous FY are
            // allowed, compared by the first four characters. With a previous FY of "2023-2024",
            // choosing "2022-2023" (2022 < 2023) shows the message and resets SelectedFY to the
            // current FY.
            if (App.LicenseVersion != App.LicenseTypes.SingleUser && App.LicenseVersion != App.LicenseTypes.Multiuser)
            {
                if (!string.IsNullOrEmpty(SelectedFY) && Convert.ToInt32(SelectedFY.Substring(0, 4)) < Convert.ToInt32(Controls.Shared.GetPrevFY().Substring(0, 4)))
                {
                    MessageBox.Show("In Demo / Free Version, you can work for Current and Previous FY only. For Other FY support purchase License Version. Contact Example Software Services Pvt Ltd at 0000-0000000");
                    SelectedFY = Controls.Shared.GetCurrFY();
                    return;
                }
            }
            try
            {
                Logger.Debug("Entered FYSelectionChangedEvent");
                if (sender == null)
                {
                    return;
                }
                // Both headings embed the selected year; the status heading also reads TPInfo's
                // GSTIN and client name.
                ReturnFilePeriodText = string.Format("Auto Fill Return Filed For selected FY : {0}", SelectedFY);
                ReturnFileStatusText = string.Format("Return Filing Status for F.Y. {0} - {1} - {2}", SelectedFY, TPInfo.GSTIN, TPInfo.ClientName);

                // Years 2020-2021 through 2024-2025 and any unlisted year share one setting,
                // Gstr2B and Gstr4X shown and OldGstr4 and Gstr9A hidden; 2019-2020 differs only
                // by hiding Gstr2B.
                switch (SelectedFY)
                {
                    case "2019-2020":
                        _DockingAdapterViewModel.toolbox.OldGstr4Visibility = false;
                        _DockingAdapterViewModel.toolbox.Gstr2BVisibility = false;
                        _DockingAdapterViewModel.toolbox.Gstr9AVisibility = false;
                        _DockingAdapterViewModel.toolbox.Gstr4XVisibility = true;
                        break;
                    case "2020-2021":
                    case "2021-2022":
                    case "2022-2023":
                    case "2023-2024":
                    case "2024-2025":
                        _DockingAdapterViewModel.toolbox.OldGstr4Visibility = false;
                        _DockingAdapterViewModel.toolbox.Gstr2BVisibility = true;
                        _DockingAdapterViewModel.toolbox.Gstr4XVisibility = true;
                        _DockingAdapterViewModel.toolbox.Gstr9AVisibility = false;
                        break;
                    default:
                        _DockingAdapterViewModel.toolbox.OldGstr4Visibility = false;
                        _DockingAdapterViewModel.toolbox.Gstr2BVisibility = true;
                        _DockingAdapterViewModel.toolbox.Gstr4XVisibility = true;
                        _DockingAdapterViewModel.toolbox.Gstr9AVisibility = false;
                        break;
                }
                  
                // Reloads filing status for the new year with the same call TPSelectionChanged
                // makes.
                await LoadReturnFiledStatus().ConfigureAwait(false);
                Logger.Debug("Exited FYSelectionChangedEvent");
            }
            catch (Exception ex)
            {
                MsgStatusBar = Logger.ErrorMsg(ex);
            }
        }
        /// <summary>
        /// Combines the chosen month with SelectedFY into SelectedReturnFilePeriod through
        /// Shared.GetReturnFilingPeriod; a null sender leaves it unchanged.
        /// </summary>
        public void ReturnFilePeriodSelectionChangedEvent(object sender)
        {
            MsgStatusBar = "";
            try
            {
                Logger.Debug("Entered ReturnFilePeriodSelectionChangedEvent");
                if (sender == null)
                {
                    return;
                }
                SelectedReturnFilePeriod = Shared.GetReturnFilingPeriod(SelectedReturnFileMonth, SelectedFY);
                Logger.Debug("Exited ReturnFilePeriodSelectionChangedEvent");
            }
            catch (Exception ex)
            {
                MsgStatusBar = Logger.ErrorMsg(ex);
            }
        }
        /// <summary>
        /// Keeps AuthPersonInfo in step with the authorised-person grid. The first added row's data
        /// becomes the shown person and its Id is kept in selectedAuthPersonID; when nothing was
        /// added, the form is cleared. With several rows added at once, only the first counts.
        /// </summary>
        public async void AuthPersonSelectionChangedEvent(GridSelectionChangedEventArgs e)
        {
            MsgStatusBar = "";
            await Task.Delay(10);
            try
            {
                Logger.Debug("Entered AuthPersonSelectionChangedEvent");
                if (e.AddedItems.Count > 0)
                {
                    AuthPersonInfo = ((GridRowInfo)e.AddedItems[0]).RowData as AuthorizedPersonDetails;
                    selectedAuthPersonID = AuthPersonInfo.Id;
                    RaisePropertyChanged("AuthPersonInfo");
                }
                else
                {
                    AuthPersonInfo = null;
                    RaisePropertyChanged("AuthPersonInfo");
                }
                Logger.Debug("Exited AuthPersonSelectionChangedEvent");
            }
            catch (Exception ex)
            {
                MsgStatusBar = Logger.ErrorMsg(ex);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Fills GroupList with the groups this operator may see, then puts the two entries
        /// LoadTPList treats specially in front: "All" at index 0 and "Search Filter" at index 1.
        /// </summary>
        private async Task LoadGroup()
        {
            try
            {
                Logger.Debug("Entered LoadGroup");
                await Task.Delay(100);
                using (MainContext db = new MainContext())
                {
                    // Permitted groups are user-group rows for this operator, matched
                    // case-insensitively, with GroupPermission 1. An operator named ADMIN with no
                    // such rows gets every distinct taxpayer group; anyone else gets only the
                    // taxpayer groups among their permitted ones.
                    var userGroup = (from x in db.dbUserGroup where x.UserName.ToUpper() == App.strOperatorID.ToUpper() && x.GroupPermission == 1 select x.GroupName).ToList();
                    if (userGroup == null || (App.strOperatorID.ToUpper() == "ADMIN" && userGroup.Count == 0))
                    {
                        var dr = await (from x in db.dbTaxPayerInfo select x.Group).Distinct().ToListAsync();
                        GroupList = dr;
                    }
                    else
                    {
                        var dr = await (from x in db.dbTaxPayerInfo where userGroup.Contains(x.Group) select x.Group).Distinct().ToListAsync();
                        GroupList = dr;
                    }
                    GroupList.Insert(0, "All");
                    GroupList.Insert(1, "Search Filter");
                    // When the master database is cloud-hosted, SelectedGroup starts empty, so
                    // LoadTPList lists nobody until a group is picked; otherwise it starts at
                    // "All".
                    if (App.DbSetting.dbConfigs.Where(x => x.DBFor.ToUpper() == "MASTER").FirstOrDefault().IsCloudHosted)
                    {
                        SelectedGroup = "";
                    }
                    else
                    {
                        SelectedGroup = "All";
                    }
                }
                Logger.Debug("Exited LoadGroup");
            }
            catch (Exception ex)
            {
                // Failure is shown in TPListMsg and marks IsLoadTPInfoSuccess false, rather than
                // going to MsgStatusBar.
                IsLoadTPInfoSuccess = false;
                Logger.ErrorMsg(ex);
                TPListMsg = "Error Loading Groups, Check DB Connection...";
            }
        }
        /// <summary>
        /// Reloads the taxpayer list for the selected group from the master database: "All" lists
        /// every taxpayer of the groups this operator may see (as LoadGroup lists the groups),
        /// "Search Filter" those whose SearchOn field (SharedLists.SerachList: GSTIN, PAN) holds
        /// SearchText, any other group its own taxpayers, and no group none. While it loads,
        /// blnListLoadInProgress keeps selections and deletions off the half-built list and
        /// ListPrgBarInProgress shows the list's progress bar.
        /// </summary>
        private async Task LoadTPList()
        {
            try
            {
                Logger.Debug("Entered LoadTPList");
                // Both flags are cleared in the finally block, so a failed load does not leave
                // selections blocked or the progress bar running.
                blnListLoadInProgress = true;
                ListPrgBarInProgress = true;
                TPListMsg = "";
                using (MainContext db = new MainContext())
                {
                    var userGroup = (from x in db.dbUserGroup where x.UserName.ToUpper() == App.strOperatorID.ToUpper() && x.GroupPermission == 1 select x.GroupName).ToList();
                    IQueryable<TaxPayerInfo> tpQuery = db.dbTaxPayerInfo;
                    // Same permission rule as LoadGroup: unless the operator is ADMIN with no
                    // permitted groups, rows are limited to the permitted groups.
                    if (!(userGroup == null || (App.strOperatorID.ToUpper() == "ADMIN" && userGroup.Count == 0)))
                    {
                        tpQuery = tpQuery.Where(x => userGroup.Contains(x.Group));
                    }
                    if (string.IsNullOrEmpty(SelectedGroup))
                    {
                        // An empty group becomes a query that matches no rows, so the list is
                        // replaced with an empty one rather than left as it was.
                        tpQuery = tpQuery.Where(x => false);
                    }
                    else if (SelectedGroup == "Search Filter")
                    {
                        // A null SearchText counts as empty, and Contains with an empty string
                        // matches every row; any SearchOn other than GSTIN or PAN adds no filter,
                        // so all permitted taxpayers are listed.
                        string strSearch = SearchText ?? "";
                        switch (SearchOn)
                        {
                            case "GSTIN": tpQuery = tpQuery.Where(x => x.GSTIN.Contains(strSearch)); break;
                            case "PAN": tpQuery = tpQuery.Where(x => x.PAN.Contains(strSearch)); break;
                        }
                    }
                    else if (SelectedGroup != "All")
                    {
                        tpQuery = tpQuery.Where(x => x.Group == SelectedGroup);
                    }
                    // Only the columns the list shows are projected into TPListItem, ordered by
                    // ClientName; TPSelectionChanged fetches the full row later.
                    var tpList = await (from x in tpQuery orderby x.ClientName select new TPListItem { TPClientId = x.TPClientId, ClientName = x.ClientName, TradeName = x.TradeName, BranchName = x.BranchName, TokenExp = x.TokenExp }).ToListAsync();
                    // A new collection replaces the old one instead of the old one being edited in
                    // place.
                    TaxPayerList = new ObservableCollection<TPListItem>(tpList);
                }
                Logger.Debug("Exited LoadTPList");
            }
            catch (Exception ex)
            {
                IsLoadTPInfoSuccess = false;
                Logger.ErrorMsg(ex);
                TPListMsg = "Error Loading TaxPayer Info, check ErrorLogs...";
            }
            finally
            {
                blnListLoadInProgress = false;
                ListPrgBarInProgress = false;
            }
        }
        /// <summary>
        /// Reads every schema, table and column name from information_schema.columns of the master
        /// MySQL database into App.dtTableSchemaInfo. Any exception is caught and ignored, leaving
        /// the table as it was.
        /// </summary>
        private async Task LoadTableScehmaInfo()
        {
            try
            {
                await Task.Delay(100);
                CommonMethod sqlTool = new CommonMethod();
                await sqlTool.OpenMySQLConnection(Shared.GetCnStrFor("MASTER"));
                MySql.Data.MySqlClient.MySqlDataAdapter da = new MySql.Data.MySqlClient.MySqlDataAdapter("select TABLE_SCHEMA,TABLE_NAME,COLUMN_NAME from information_schema.columns", sqlTool.cnConnection);
                da.Fill(App.dtTableSchemaInfo);
            }
            catch
            {

            }
        }
        /// <summary>
        /// Replaces tpSession with a new TPSession for the loaded taxpayer; while selectedClientID
        /// is still 0 it only asks the user to pick a taxpayer.
        /// </summary>
        public void AssignApiSession(object sender, RoutedEventArgs e)
        {
            MsgStatusBar = "";
            try
            {
                Logger.Debug("Entered AssignApiSession");
                if (selectedClientID == 0)
                {
                    MessageBox.Show("No TaxPayer Selected. Please select one...", "Select TaxPayer");
                    return;
                }
                tpSession = new TPSession(TPInfo.TPClientId);
                Logger.Debug("Exited AssignApiSession");
            }
            catch (Exception ex)
            {
                MsgStatusBar = Logger.ErrorMsg(ex);
            }
        }
        /// <summary>
        /// Sets SearchOn from the clicked menu item's header and, when search text exists, switches
        /// to the "Search Filter" group. If that group or no group was already selected, the list
        /// is reloaded here; otherwise only SelectedGroup is set and no reload starts in this
        /// method.
        /// </summary>
        public async void SearchDropDownItemClick(object sender)
        {
            MsgStatusBar = "";
            try
            {
                Logger.Debug("Entered SearchDropDownItemClick");
                DropDownMenuItem d = sender as DropDownMenuItem;
                SearchOn = d.Header.ToString();
                if (SearchOn != "" && SearchText != "")
                {
                    if (SelectedGroup == "Search Filter" || SelectedGroup == "")
                    {
                        SelectedGroup = "Search Filter";
                        await LoadTPList().ConfigureAwait(false);
                    }
                    else
                    {
                        SelectedGroup = "Search Filter";
                    }
                }
                Logger.Debug("Exited SearchDropDownItemClick");
            }
            catch (Exception ex)
            {
                MsgStatusBar = Logger.ErrorMsg(ex);
            }
        }
        #endregion

        #region Help Command
        /// <summary>
        /// Opens the help page by passing its address to Process.Start.
        /// </summary>
        public void OpenHelp()
        {
            MsgStatusBar = "";
            try
            {
                Logger.Debug("Entered OpenHelp");
                Process.Start("https://help.example/evvito/tpgstfeatures.html");
                Logger.Debug("Exited OpenHelp");
            }
            catch (Exception ex)
            {
                MsgStatusBar = Logger.ErrorMsg(ex);
            }
        }
        /// <summary>
        /// Shows the About dialog through Caliburn.Micro's WindowManager as a non-modal window; the
        /// ExpandoObject carries the window settings: centred on its owner, not resizable, with a
        /// title and the application icon.
        /// </summary>
        public void AboutEvviTo()
        {
            MsgStatusBar = "";
            try
            {
                Logger.Debug("Entered AboutEvviTo");
                dynamic settings = new System.Dynamic.ExpandoObject();
                settings.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                settings.ResizeMode = ResizeMode.NoResize;
                settings.Title = "About EvviTo";
                settings.Icon = new BitmapImage(new Uri("pack://application:,,,/images/EvviTo48.png"));
                IWindowManager windowManager = new WindowManager();
                windowManager.ShowWindow(new AboutViewModel(), null, settings);
                Logger.Debug("Exited AboutEvviTo");
            }
            catch (Exception ex)
            {
                MsgStatusBar = Logger.ErrorMsg(ex);
            }
        }
        /// <summary>
        /// Opens Explorer on the Templates folder inside the application's base directory.
        /// </summary>
        public void BrowseExcelTemplate()
        {
            MsgStatusBar = "";
            try
            {
                Logger.Debug("Entered BrowseExcelTemplate");
                Process.Start("explorer.exe", String.Concat(AppDomain.CurrentDomain.BaseDirectory, @"Templates\"));
                Logger.Debug("Exited BrowseExcelTemplate");
            }
            catch (Exception ex)
            {
                MsgStatusBar = Logger.ErrorMsg(ex);
            }
        }
        /// <summary>
        /// Opens the change-log document by passing its address to explorer.exe.
        /// </summary>
        public void VersionChanges()
        {
            MsgStatusBar = "";
            try
            {
                Logger.Debug("Entered VersionChanges");
                Process.Start("explorer.exe", "https://products.example/Updates/TaxPro%20GST%20Desktop%20Application%20Changes%20And%20Enhancements.pdf");
                Logger.Debug("Exited VersionChanges");
            }
            catch (Exception ex)
            {
                MsgStatusBar = Logger.ErrorMsg(ex);
            }
        }
        /// <summary>
        /// Starts the updater program from the application folder; the running application is not
        /// closed by this method.
        /// </summary>
        public void UpdateEvviToManually()
        {
            MsgStatusBar = "";
            try
            {
                Logger.Debug("Entered UpdateEvviToManually");
                Process.Start(AppDomain.CurrentDomain.BaseDirectory + "UpdateEvviTo.exe");
                Logger.Debug("Exited UpdateEvviToManually");
            }
            catch (Exception ex)
            {
                MsgStatusBar = Logger.ErrorMsg(ex);
            }
        }
        /// <summary>
        /// After a Yes answer, sets Shared.blnRetoreUtility and then shuts the application down; a
        /// No answer changes nothing.
        /// </summary>
        public void RestoreUtility()
        {
            MsgStatusBar = "";
            try
            {
                Logger.Debug("Entered RestoreUtility");
                MessageBoxResult result  = MessageBox.Show("This will Open the Database utility and Close the Running application.Do you want to Open it?", "Open Restore Utility", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes);
                if (result == MessageBoxResult.Yes)
                {
                    Shared.blnRetoreUtility = true;
                    Application.Current.Shutdown();
                }
                Logger.Debug("Exited RestoreUtility");
            }
            catch (Exception ex)
            {
                MsgStatusBar = Logger.ErrorMsg(ex);
            }
        }
        #endregion
    }
}
