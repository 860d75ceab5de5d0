/*
 * Handles the help and renewal links, user management, taxpayer deletion, the database version
 * check and the background software update for the taxpayer index view. CheckAndUpdate guards with
 * IsUpdating and UpdateRestartPending, then runs CheckForUpdate on a pool thread. CheckForUpdate
 * reads version data from a web service, fills NotificationList through the dispatcher and may
 * start Updater.Update. DownloadUpdate later reuses the blnNewVersionAvailable and UpdateLink
 * values that CheckForUpdate set. CheckDBCompatibility compares the database version row with the
 * running assembly version, runs JalneLin.exe with the DBUpdate argument to update the database,
 * and then checks once more. Many public methods clear MsgStatusBar first and show any caught
 * error's message there.
 */
using Caliburn.Micro;
using DockingAdapterMVVM;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using Notifications.Wpf;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using System;
using System.Web;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls;
using static EvviTo.Core.SharedModel;
using TaxPro.Update;

namespace EvviTo
{
    public partial class TaxPayerIndexViewModel :Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// Opens a PDF by passing its web address to explorer.exe, so the document opens outside
        /// the application. A launch failure is caught and its message is shown in MsgStatusBar.
        /// </summary>
        public void OTPForwarding()
        {
            MsgStatusBar = "";
            try
            {
                Logger.Debug("Entered OTPForwarding");
                Process.Start("explorer.exe", "https://products.vendor.example/Temp/apiotp-Forwarding.pdf");
                Logger.Debug("Exited OTPForwarding");
            }
            catch (Exception ex)
            {
               MsgStatusBar = Logger.ErrorMsg(ex);
            }
        }
        /// <summary>
        /// Same pattern as OTPForwarding, for the usage guide PDF. The %20 in the address is an
        /// already encoded space.
        /// </summary>
        public void HowToUseWAProAPI()
        {
            MsgStatusBar = "";
            try
            {
                Logger.Debug("Entered HowToUseWAProAPI");
                Process.Start("explorer.exe", "https://products.vendor.example/WAProAPI/EvviTo-How%20to%20Use%20WAPro-API.pdf");
                Logger.Debug("Exited HowToUseWAProAPI");
            }
            catch (Exception ex)
            {
               MsgStatusBar = Logger.ErrorMsg(ex);
            }
        }
        public void SendRenewalRequest()
        {
            MsgStatusBar = "";
            try
            {
                Logger.Debug("Entered SendRenewalRequest");
                // HttpUtility.UrlEncode keeps characters such as & or spaces in the licence values
                // from breaking the query string. If the named browser executable cannot be
                // started, Process.Start throws and the message goes to MsgStatusBar.
                Process.Start("chrome.exe", "https://crm.vendor.example/CRM/Account/Login?username=" + HttpUtility.UrlEncode(App.LicenseUserId) + "&UserPassword=" + HttpUtility.UrlEncode(App.LicensePWD) + "&Returnurl=https://products.vendor.example/user/renewalrequest");
                Logger.Debug("Exited SendRenewalRequest");
            }
            catch (Exception ex)
            {
               MsgStatusBar = Logger.ErrorMsg(ex);
            }
        }

        /// <summary>
        /// Opens the QRMP advisory PDF in the same way as OTPForwarding.
        /// </summary>
        public void AdvisoryOnQRMP()
        {
            MsgStatusBar = "";
            try
            {
                Logger.Debug("Entered AdvisoryOnQRMP");
                Process.Start("explorer.exe", "https://products.vendor.example/Temp/QRMP_Advisory.pdf");
                Logger.Debug("Exited AdvisoryOnQRMP");
            }
            catch (Exception ex)
            {
                MsgStatusBar = Logger.ErrorMsg(ex);
            }
        }
        public void ShowUserManagement()
        {
            MsgStatusBar = "";
            try
            {
                // The operator check ignores case, so "admin" and "Admin" both pass. It runs
                // before the debug log, so a non-admin only sees the message box and nothing is
                // logged.
                if (App.strOperatorID.ToUpper() != "ADMIN")
                {
                    MessageBox.Show("You Don't have Permission for User Management. Contact Admin User or Login with Admin.");
                    return;
                }
                Logger.Debug("Entered ShowUserManagement");
                string strItemName = "UserManagement";

                //If Any Window with the same item name already open set focus to it else open new window 
                if (_DockingAdapterViewModel.DockingAdapter.Where(x => x.Name == strItemName).Count() > 0)
                {
                    // Activation goes by Name, so this name must match the one given to the new
                    // view model below. If they differed, each click would open another copy.
                    DockingAdapterViewModel.AdapterDockingManager.ActivateWindow(strItemName);
                    return;
                }
                // The window is opened only by adding the view model to the DockingAdapter
                // collection, with DockState.Document and DockToFill set.
                dynamic ObjectWindow = new UserManagementViewModel()
                {
                    Name = strItemName,
                    Header = "User Management",
                    State = DockingAdapterMVVM.DockState.Document,
                    DockToFill = true
                };
                _DockingAdapterViewModel.DockingAdapter.Add(ObjectWindow);
                Logger.Debug("Exited ShowUserManagement");
            }
            catch (Exception ex)
            {
                MsgStatusBar = Logger.ErrorMsg(ex);
            }
        }
        /// <summary>
        /// Copies the text box contents into AuthPersonInfo.FatherMiddleName when the box loses
        /// focus. If sender is not a TextBox, txt is null, the property access throws, and the
        /// message goes to MsgStatusBar.
        /// </summary>
        public void MiddleNameLostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                Logger.Debug("Entered MiddleNameLostFocus");
                TextBox txt = sender as TextBox;
                AuthPersonInfo.FatherMiddleName = txt.Text;
                Logger.Debug("Exited MiddleNameLostFocus");
            }
            catch (Exception ex)
            {
                MsgStatusBar = Logger.ErrorMsg(ex);
            }
        }
        /// <summary>
        /// Same as MiddleNameLostFocus, for FatherLastName.
        /// </summary>
        public void LastNameLostFocus(object sender,RoutedEventArgs e)
        {
            try
            {
                Logger.Debug("Entered LastNameLostFocus");
                TextBox txt= sender as TextBox;
                AuthPersonInfo.FatherLastName = txt.Text;
                Logger.Debug("Exited LastNameLostFocus");
            }
            catch (Exception ex)
            {
                MsgStatusBar = Logger.ErrorMsg(ex);
            }
        }
        /// <summary>
        /// Deletes the grid's removed record in a new context: the item is attached, marked Deleted
        /// and saved. Only index 0 of e.Items is used, and the cast needs Items to be a
        /// List&lt;object&gt;. Otherwise it throws and the error is shown in MsgStatusBar.
        /// </summary>
        public async void RecordDeleted(object sender, RecordDeletedEventArgs e)
        {
            MsgStatusBar = "";
            try
            {
                Logger.Debug("Entered RecordDeleted");
                using (MainContext db = new MainContext())
                {
                    db.Entry(((System.Collections.Generic.List<object>)e.Items)[0]).State = System.Data.Entity.EntityState.Deleted;
                    await db.SaveChangesAsync();
                }
                Logger.Debug("Exited RecordDeleted");
            }
            catch (Exception ex)
            {
               MsgStatusBar = Logger.ErrorMsg(ex);
            }

        }

        public async void DeleteTaxPayer(object sender)
        {
            MsgStatusBar = "";
            // The confirmation sits outside the try, so answering No returns before anything is
            // logged.
            if (MessageBox.Show("Confirm Delete: TaxPayer: " + TPInfo.ClientName, "EvviTo - Delete TaxPayer", MessageBoxButton.YesNo) == MessageBoxResult.No)
            {
                return;
            }
            try
            {
                Logger.Debug("Entered DeleteTaxPayer");
                // While blnListLoadInProgress is set, nothing is deleted and no message is shown,
                // but the method still logs its exit.
                if (!blnListLoadInProgress)
                {
                    using (MainContext db = new MainContext())
                    {
                        // Deletion rights are checked only when password login is on. The user row
                        // is found by its trimmed, upper-cased name. If no row matches, the
                        // deletion goes ahead with no permission or password check.
                        if (App.AppSetting.EnableUserLoginWithPassword)
                        {
                            var objUM = db.dbUserManagement.FirstOrDefault(x => x.UserName.ToUpper().Trim() == App.strOperatorID.ToUpper().Trim());
                            if (objUM != null)
                            {
                                // AllowDeletion must be exactly 1. The entered text is then
                                // compared with DeletionPassword as an exact, case-sensitive
                                // string.
                                if (objUM.AllowDeletion != 1)
                                {
                                    MessageBox.Show("You don't have permission to Delete TaxPayer");
                                    return;
                                }
                                else
                                {
                                    var strPWD = Controls.Shared.ShowPasswordBox("EvviTo", "Enter Password for Deletion :");
                                    if (strPWD != objUM.DeletionPassword)
                                    {
                                        MessageBox.Show("Invalid Password.");
                                        return;
                                    }
                                }
                            }
                        }
                        // The taxpayer is matched on both TPClientId and TPHostId of TPInfo. If no
                        // row matches, objTaxpayer is null, the next lines throw, and the error
                        // goes to MsgStatusBar with nothing removed.
                        TaxPayerInfo objTaxpayer = db.dbTaxPayerInfo.Where(x => x.TPClientId == TPInfo.TPClientId && x.TPHostId == TPInfo.TPHostId).FirstOrDefault();

                        // The log row copies GSTIN and the names before Remove. Both changes go to
                        // one SaveChangesAsync call, so the delete and its log entry are stored
                        // together.
                        taxpayerdeletionlog objtaxpayerdeletionlog = new taxpayerdeletionlog();
                        objtaxpayerdeletionlog.ComputerName = Environment.MachineName;
                        objtaxpayerdeletionlog.GSTIN = objTaxpayer.GSTIN;
                        objtaxpayerdeletionlog.LegalName = objTaxpayer.ClientName;
                        objtaxpayerdeletionlog.TradeName = objTaxpayer.TradeName;
                        objtaxpayerdeletionlog.TransDate = DateTime.Now;
                        objtaxpayerdeletionlog.UserName = App.strOperatorID;
                        db.dbTaxPayerInfo.Remove(objTaxpayer);
                        db.dbtaxpayerdeletionlog.Add(objtaxpayerdeletionlog);
                        await db.SaveChangesAsync();

                        // The on-screen row removed is the one passed as sender, so it must be a
                        // TPListItem from TaxPayerList for the list to change.
                        TPListItem obj = sender as TPListItem;
                        TaxPayerList.Remove(obj);
                    }
                }
                Logger.Debug("Exited DeleteTaxPayer");
            }
            catch (Exception ex)
            {
                MsgStatusBar = Logger.ErrorMsg(ex);
            }
        }

        public void ImportTaxPayerMaster()
        {
            MsgStatusBar = "";
            try
            {
                Logger.Debug("Entered ImportTaxPayerMaster");
                // Starts EvviToRegistration.exe from the application folder and returns without
                // waiting for it.
                Process.Start(AppDomain.CurrentDomain.BaseDirectory + "EvviToRegistration.exe");
                Logger.Debug("Exited ImportTaxPayerMaster");
            }
            catch (Exception ex)
            {
                MsgStatusBar = Logger.ErrorMsg(ex);
            }
        }

        public void CheckDBCompatibility()
        {
            MsgStatusBar = "";
            // The counter goes up on every call, and the recheck further down uses it to recurse
            // at most once.
            DBCompatibilityCheckAttempt++;
            try
            {
                int intDBMajorVer = 0;
                int intDBMinorVer = 0;
                DataBaseVersion dbVer = new DataBaseVersion();
                try
                {
                    using (var context = new MainContext())
                    {
                        // The first DataBaseVersion row holds text like "5.3": the part before the
                        // first dot is the major and the next part is the minor. An empty table
                        // leaves dbVer null, a value without a dot has no index 1, and a
                        // non-number fails to convert, so each of these throws into the catch
                        // below.
                        dbVer = context.dbDataBaseVersion.FirstOrDefault();
                        intDBMajorVer = Convert.ToInt16(dbVer.DBVersion.ToString().Split('.')[0]);
                        intDBMinorVer = Convert.ToInt16(dbVer.DBVersion.ToString().Split('.')[1]);
                    }
                }
                catch (Exception ex)
                {
                    MsgStatusBar = "Error in Reading Database Version :" + Logger.ErrorMsg(ex);

                    // When the version cannot be read and JalneLin.exe is present, it is started
                    // hidden with DBUpdate and is not waited for. The flag records that it is
                    // running, and the method ends here, so LoadTPInfo is not started on this
                    // path.
                    if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "JalneLin.exe"))
                    {
                        Process pUpdate = new Process()
                        {
                            StartInfo = new ProcessStartInfo()
                            {
                                FileName = AppDomain.CurrentDomain.BaseDirectory + "JalneLin.exe",
                                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                                Arguments = "DBUpdate",
                                WindowStyle = ProcessWindowStyle.Hidden
                            }
                        };
                        pUpdate.Start();
                        IsJalneLinRunningFromDBCompatibility = true;
                        return;
                    }
                    else
                    {
                        // Without JalneLin.exe the method goes on with whatever numbers were
                        // parsed, defaulting to 0. The check below then treats the database as
                        // older whenever the program's major version is above 0.
                        Logger.Debug("File does not exist JalneLin.exe");
                    }
                }
              
                IsJalneLinRunningFromDBCompatibility = false;
                // Only Major and Minor of the assembly version count here. Build and revision are
                // ignored.
                int sMajorVer = Assembly.GetExecutingAssembly().GetName().Version.Major;
                int sMinorVer = Assembly.GetExecutingAssembly().GetName().Version.Minor;
                // An update is needed when the database major is lower than the program's, or when
                // the majors match and the minors differ. With program 5.3, a database at 4.9, 5.1
                // or 5.7 triggers it, 5.3 does not, and 6.0 is treated as compatible.
                if ((intDBMajorVer != sMajorVer && intDBMajorVer < sMajorVer) ||
                    ((intDBMajorVer == sMajorVer && intDBMinorVer != sMinorVer)))
                {
                    IsDBCompatible = false;

                    // BeginInvoke only queues the add on the UI dispatcher, so the entry may
                    // appear after this method has moved on.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        NotificationList.Add(new ListCodeItem()
                        {
                            Name = "● Program Version(" + Assembly.GetExecutingAssembly().GetName().Version.ToString() + ") and Database Version(" + dbVer.DBVersion + ") not Matching.",
                            Code = "DBUpdate"
                        });
                    }));

                    Logger.Debug("Calling JalneLin.exe");
                    MsgStatusBar = "Starting DB Update, If this takes longer than expected, please check status of EvviTo Update process.";
                    if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "JalneLin.exe"))
                    {
                        Process pUpdate = new Process()
                        {
                            StartInfo = new ProcessStartInfo()
                            {
                                FileName = AppDomain.CurrentDomain.BaseDirectory + "JalneLin.exe",
                                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                                Arguments = "DBUpdate",
                                WindowStyle = ProcessWindowStyle.Hidden
                            }
                        };
                        // Here the update is waited for, so App.LoadDBSetting and the recheck
                        // below see the updated database.
                        pUpdate.Start();
                        pUpdate.WaitForExit();
                    }
                    else
                    {
                        Logger.Debug("File does not exist JalneLin.exe");
                    }
                    App.LoadDBSetting();
                    IsDBCompatible = true;
                    // The recheck runs only on the first call, because the recursive call raises
                    // DBCompatibilityCheckAttempt to 2 and cannot recurse again. Old DBUpdate
                    // entries are removed first, and ToList gives a copy so removing inside the
                    // loop does not break the enumeration.
                    if(DBCompatibilityCheckAttempt<2)
                    {
                        try
                        {
                            foreach(var itm in NotificationList.ToList())
                            {
                                if(itm.Code=="DBUpdate")
                                {
                                    NotificationList.Remove(itm);
                                }
                            }
                            CheckDBCompatibility();
                        }
                        catch
                        {

                        }
                    }
                    Logger.Debug("Call to JalneLin.exe Returned");
                }
                else
                {
                    // When the versions match, any leftover DBUpdate notice is removed, and errors
                    // in that cleanup are ignored.
                    try
                    {
                        foreach (var itm in NotificationList.ToList())
                        {
                            if (itm.Code == "DBUpdate")
                            {
                                NotificationList.Remove(itm);
                            }
                        }
                    }
                    catch
                    {

                    }
                }

                // The taxpayer info load starts on a pool thread, is not awaited, and runs only if
                // an earlier load has not succeeded.
                if (!IsLoadTPInfoSuccess)
                {
                    Task.Run(() => LoadTPInfo());
                }

            }
            catch (Exception ex)
            {
               MsgStatusBar = Logger.ErrorMsg(ex);
            }
        }
        
        private void CheckAndUpdate()
        {
            // IsUpdating is set before the task starts, so a second call made in the meantime
            // returns here. CheckForUpdate clears the flag when it is done. A true
            // UpdateRestartPending, which comes from Updater.Update, stops further checks while it
            // stays true.
            if (IsUpdating == true)
            {
                Logger.Info("[Auto Update] Updater is already updating.");
                return;
            }
            if (UpdateRestartPending == true)
            {
                Logger.Info("[Auto Update] Restart pending after Update.");
                return;
            }
            IsUpdating = true;
            Task.Run(() => CheckForUpdate());
        }
        private void CheckForUpdate()
        {
            // Runs on a pool thread. Any exception in the request, parsing or update is logged and
            // swallowed, and IsUpdating is cleared on every path out.
            MsgStatusBar = "";
            try
            {
                Logger.Debug("Entered CheckForUpdate");
                // This sets the protocol for the whole process, not just this request.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                string strURL = "https://products.vendor.example/api/productversion?productname=TaxPro%20GST&type=AutoUpdate";
                APIResp respAutoUpdt = new APIResp();
                DownloadProductLink dpl = new DownloadProductLink();

                using (WebClient wc = new WebClient())
                {
                    // The response is an APIResp envelope. When Status_cd is "1", its Data is a
                    // JSON string holding a DownloadProductLink, and that object's UpdateDetails
                    // is a further JSON string holding VersionUpdateDetails.
                    string jsonresponse = wc.DownloadString(strURL);
                    if (!string.IsNullOrEmpty(jsonresponse))
                    {
                        respAutoUpdt = JsonConvert.DeserializeObject<APIResp>(jsonresponse);
                        if (respAutoUpdt != null && respAutoUpdt.Status_cd == "1")
                        {
                            dpl = JsonConvert.DeserializeObject<DownloadProductLink>(respAutoUpdt.Data);
                            if (dpl != null)
                            {
                                UpdateLink = dpl.ProductLink;
                                // NotificationObj is assigned only when UpdateDetails is
                                // non-empty. Otherwise the checks below use whatever value it held
                                // before this call.
                                if (!string.IsNullOrEmpty(dpl.UpdateDetails))
                                {
                                    NotificationObj = JsonConvert.DeserializeObject<VersionUpdateDetails>(dpl.UpdateDetails);
                                    NotificationObj.CurrentSoftwareVersion = dpl.Version;
                                    App.PopupMsg = NotificationObj?.PopupMsg ?? "";
                                    App.PopupLink = NotificationObj?.PopupLink ?? "";
                                }
                            }
                        }
                        else if (respAutoUpdt != null)
                        {
                            // Any status other than "1" logs the Data text and leaves early. It
                            // clears IsUpdating itself because the later reset is skipped, and the
                            // popup check is skipped too.
                            Logger.Info(string.Format("Error CheckForUpdate : {0}",respAutoUpdt.Data));
                            IsUpdating = false;
                            return;
                        }

                        if (NotificationObj != null)
                        {
                            // The Clear is queued ahead of the adds below at the same priority, so
                            // it runs first and the list keeps only this run's entries. It also
                            // removes any DBUpdate notice.
                            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                NotificationList.Clear();
                            }));

                            //API Version check
                            if (App.ApiSetting.AuthVer != NotificationObj.APIAuthVer || App.ApiSetting.ReturnVer != NotificationObj.APIReturnVer || App.ApiSetting.LedgerVer != NotificationObj.APILedgerVer)
                            {
                                // This notice is added if any one of the three API version values
                                // differs from the server's.
                                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    NotificationList.Add(new ListCodeItem()
                                    {
                                        Name = "● Incompatible API Version. Click to Download New API Settings...",
                                        Code = "API"
                                    });
                                }));
                            }

                            // An empty AlertMsg or NotificationMsg adds no entry.
                            if (NotificationObj.AlertMsg != "")
                            {
                                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    NotificationList.Add(new ListCodeItem()
                                    {
                                        Name = "● " + NotificationObj.AlertMsg,
                                        Code = "Alert"
                                    });
                                }));
                            }
                            if (NotificationObj.NotificationMsg != "")
                            {
                                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    NotificationList.Add(new ListCodeItem()
                                    {
                                        Name = "● " + NotificationObj.NotificationMsg,
                                        Code = "Notify"
                                    });
                                }));
                            }
                            if (!string.IsNullOrEmpty(NotificationObj?.CurrentSoftwareVersion ?? ""))
                            {
                                int intDBMajorVer = Convert.ToInt16(NotificationObj.CurrentSoftwareVersion.Split('.')[0]);
                                int intDBMinorVer = Convert.ToInt16(NotificationObj.CurrentSoftwareVersion.Split('.')[1]);
                                App.CurrentDBVersion = string.Format("{0}.{1}", intDBMajorVer, intDBMinorVer);

                                int intDBSubVer = Convert.ToInt16(NotificationObj.CurrentSoftwareVersion.Split('.')[3]);

                                int sMajorVer = Convert.ToInt16(Assembly.GetExecutingAssembly().GetName().Version.ToString().Split('.')[0]);
                                int sMinorVer = Convert.ToInt16(Assembly.GetExecutingAssembly().GetName().Version.ToString().Split('.')[1]);
                                int sSubVer = Convert.ToInt16(Assembly.GetExecutingAssembly().GetName().Version.ToString().Split('.')[3]);

                                if (intDBMajorVer > sMajorVer || ((intDBMajorVer == sMajorVer && intDBMinorVer > sMinorVer) || (intDBMajorVer == sMajorVer && intDBMinorVer == sMinorVer && intDBSubVer > sSubVer)))
                                {
                                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                    {
                                        NotificationList.Add(new ListCodeItem()
                                        {
                                            Name = "● Trying to Upgrade to new Version EvviTo " + NotificationObj.CurrentSoftwareVersion + " in background...",
                                            Code = "Update"
                                        });
                                    }));
                                    blnNewVersionAvailable = true;
                                    // The toast stays for 20 seconds, and clicking it calls
                                    // VersionChanges.
                                    _notificationManager.Show(new NotificationContent
                                    {
                                        Title = "TaxPro Auto Update",
                                        Message = "Update available.\nTrying to Download and Install new Version EvviTo " + NotificationObj.CurrentSoftwareVersion + " in background.",
                                        Type = NotificationType.Information
                                    }, "", new TimeSpan(0, 0, 20), () =>
                                    {
                                        VersionChanges();
                                    });
                                    if (!String.IsNullOrEmpty(UpdateLink))
                                    {
                                        UpdatorLog.Event += UpdaterLog_Event;
                                        UpdatorLog.Prefix = "[Auto Update]";
                                        // The install runs right here on the pool thread. Its
                                        // result is kept in UpdateRestartPending, and while that
                                        // is true later CheckAndUpdate calls return early.
                                        UpdateRestartPending = Updater.Update(UpdateLink);
                                    }

                                }
                                
                            }
                        }
                    }
                }
                Logger.Debug("Exited CheckForUpdate");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            IsUpdating = false;
            try
            {
                // The popup opens only when both PopupMsg and PopupLink are non-empty. They are
                // App-level values assigned only when update details were parsed, so values from
                // an earlier run can still open it.
                if (!string.IsNullOrEmpty(App.PopupMsg) && !string.IsNullOrEmpty(App.PopupLink))
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        OpenNotificationAlert();
                    }));
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Shows NotificationViewModel as a modal dialog through Caliburn.Micro's WindowManager.
        /// The ExpandoObject supplies window property values such as title, centring and border
        /// style. Any error is swallowed, so a failure shows nothing.
        /// </summary>
        public void OpenNotificationAlert()
        {
            try
            {
                dynamic settings = new System.Dynamic.ExpandoObject();
                settings.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                settings.ResizeMode = ResizeMode.CanResize;
                settings.WindowStyle = WindowStyle.SingleBorderWindow;
                settings.Title = "EvviTo Notification";
                Caliburn.Micro.IWindowManager manager = new WindowManager();
                manager.ShowDialog(new NotificationViewModel()
                , null, settings);
            }
            catch
            {

            }
        }
        /// <summary>
        /// Forwards each updater log line to the application log. The [Auto Update] prefix is set
        /// on UpdatorLog just before this handler is attached.
        /// </summary>
        private void UpdaterLog_Event(object sender, LogEventArgs e)
        {
            Logger.Info(e.Message);
        }
        /// <summary>
        /// Manual counterpart of the install in CheckForUpdate, relying on the
        /// blnNewVersionAvailable and UpdateLink values it set. With no UpdateLink, neither branch
        /// runs and the click shows nothing.
        /// </summary>
        public void DownloadUpdate()
        {
            try
            {
                if (blnNewVersionAvailable && !String.IsNullOrEmpty(UpdateLink))
                {
                    if (MessageBox.Show("New Version of EvviTo is available. Do you want to download the update?", "Download EvviTo Update", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        UpdatorLog.Event += UpdaterLog_Event;
                        UpdatorLog.Prefix = "[Auto Update]";
                        UpdateRestartPending = Updater.Update(UpdateLink);
                    }
                }
                else if (!blnNewVersionAvailable && !String.IsNullOrEmpty(UpdateLink))
                {
                    MessageBox.Show("You are already using updated version.");
                }

            }
            catch (Exception ex)
            {
                MsgStatusBar = Logger.ErrorMsg(ex);
            }
        }
        /// <summary>
        /// Rebuilds NatureOfBussItems from the combo box's current selection, then copies it into
        /// SelectedBusinessActivity, so the two hold separate collections with the same items. Each
        /// selected item must be a ListCodeItem; there is no try here, so any other type throws to
        /// the caller.
        /// </summary>
        public void SelectionChangeBusinessActivity(ComboBoxAdv sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            NatureOfBussItems = new ObservableCollection<object>();
            foreach (ListCodeItem obj in sender.SelectedItems)
            {
                NatureOfBussItems.Add(obj);
            }
          
            SelectedBusinessActivity = new ObservableCollection<object>(NatureOfBussItems);
        }
        /// <summary>
        /// Same as the business activity handler, for string items, filling ApplicableReturnItems
        /// and SelectedApplicableReturn.
        /// </summary>
        public void SelectionChangeApplicableReturn(ComboBoxAdv sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            ApplicableReturnItems = new ObservableCollection<string>();
            foreach (string str in sender.SelectedItems)
            {
                ApplicableReturnItems.Add(str);
            }
            SelectedApplicableReturn = new ObservableCollection<string>(ApplicableReturnItems);
        }
        
    }
}
