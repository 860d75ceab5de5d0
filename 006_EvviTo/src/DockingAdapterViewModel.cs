/*
 * Builds the shell's docked workspaces and handles closing them. Construction first shows a modal
 * login dialog, then fills DockingAdapter with the navigator, settings and taxpayer index panels,
 * plus an activity log panel for single-user and multi-user licenses. Static fields let other view
 * models and handlers reach this instance and the docking manager. DockingManagerLoaded stores the
 * manager, wires its close and activity-log events, and restores a saved layout. Both close paths
 * delete the current operator's form lock row before removing the workspace.
 */
using Caliburn.Micro;
using Syncfusion.Windows.Shared;
using Syncfusion.Windows.Tools.Controls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Data;
using System.Data.Entity.Migrations;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Soap;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls;

namespace EvviTo
{
    [Export(typeof(DockingAdapterViewModel))]
    public class DockingAdapterViewModel : PropertyChangedBase
    {

        #region Private property declaration

        private static NLogLogger Logger = new NLogLogger(typeof(DockingAdapterViewModel));
        ToolboxViewModel _toolbox;
        /// <summary>
        /// Static, so other code can reach the taxpayer index instance; each construction replaces
        /// it.
        /// </summary>
        public static TaxPayerIndexViewModel TPviewmodel;
        ObservableCollection<Workspace> _dockingadapter;
        AppSettingViewModel _appsettingviewmodel;
        ActivityListViewModel _activitylog;

        #endregion

        #region Public property declaration
        public ToolboxViewModel toolbox
        {
            get
            {
                return _toolbox;
            }
            set
            {
                if (object.Equals(_toolbox, value))
                {
                    return;
                }
                _toolbox = value;
                NotifyOfPropertyChange(() => toolbox);
            }
        }


        public ObservableCollection<Workspace> DockingAdapter
        {
            get
            {
                return _dockingadapter;
            }
            set
            {
                if (object.Equals(_dockingadapter, value))
                {
                    return;
                }
                _dockingadapter = value;
                NotifyOfPropertyChange(() => DockingAdapter);
            }
        }

        public AppSettingViewModel appsettingviewmodel
        {
            get
            {
                return _appsettingviewmodel;
            }
            set
            {
                if (object.Equals(_appsettingviewmodel, value))
                {
                    return;
                }
                _appsettingviewmodel = value;
                NotifyOfPropertyChange(() => appsettingviewmodel);
            }
        }

        public ActivityListViewModel ActivityLog
        {
            get
            {
                return _activitylog;
            }
            set
            {
                if (object.Equals(_activitylog, value))
                {
                    return;
                }
                _activitylog = value;
                NotifyOfPropertyChange(() => ActivityLog);
            }
        }

        #endregion


        #region Methods

        public void DoLogin()
        {
            try
            {
                Logger.Debug("Entered DoLogin");
                // The ExpandoObject carries window property values that WindowManager applies to
                // the login window by name.
                dynamic settings = new System.Dynamic.ExpandoObject();
                settings.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                settings.ResizeMode = System.Windows.ResizeMode.NoResize;
                settings.WindowStyle = System.Windows.WindowStyle.None;
                settings.Title = "Login EvviTo";
                IWindowManager manager = new WindowManager();
                // ShowDialog blocks until the login window closes, so the workspaces below are
                // built only after it returns.
                manager.ShowDialog(new UserLoginViewModel(), null, settings);
                Logger.Debug("Exited DoLogin");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public DockingAdapterViewModel()
        {
            try
            {
                Logger.Debug("Entered Constructor");
                DoLogin();
                // From here on, the application shuts down when its main window closes.
                if (Application.Current.ShutdownMode != ShutdownMode.OnMainWindowClose)
                {
                    Application.Current.ShutdownMode = ShutdownMode.OnMainWindowClose;
                }
                DockingAdapter = new ObservableCollection<Workspace>();

                // The navigator is added first: docked on the left, 170 wide, and not closable.
                toolbox = new ToolboxViewModel() { Name = "ToolboxWindow", Header = "Navigator", State = DockingAdapterMVVM.DockState.Dock, SideInDockMode = DockingAdapterMVVM.DockSide.Left, DesiredWidthInDockedMode = 170, CanClose = false };

                toolbox.Gstr2BVisibility = true;
                toolbox.Gstr4XVisibility = true;
                DockingAdapter.Add(toolbox);

                // The static back-reference lets ToolboxViewModel call into this instance once the
                // toolbox exists.
                ToolboxViewModel._dockingAdapterViewModel = this;

                appsettingviewmodel = new AppSettingViewModel() { Name = "AppSettings", Header = "   Settings - App, DB, API   ", State = DockingAdapterMVVM.DockState.Float, SideInDockMode = DockingAdapterMVVM.DockSide.Right, DesiredWidthInDockedMode = 300, CanClose = false, CanDrag = false, CanFloat = true };
                DockingAdapter.Add(appsettingviewmodel);


                TPviewmodel = new TaxPayerIndexViewModel() { Name = "TaxPayerIndex", Header = "TaxPayer Index", State = DockingAdapterMVVM.DockState.Document, SideInDockMode = DockingAdapterMVVM.DockSide.Right, DockToFill = true, CanClose = false };
                DockingAdapter.Add(TPviewmodel);
                TaxPayerIndexViewModel._DockingAdapterViewModel = this;

                // With any other license type, ActivityLog stays null and no activity log panel is
                // added.
                if (App.LicenseVersion == App.LicenseTypes.SingleUser || App.LicenseVersion == App.LicenseTypes.Multiuser)
                {
                    ActivityLog = new ActivityListViewModel() { Name = "ActivityLog", Header = "   API Activity Log   ", State = DockingAdapterMVVM.DockState.Float, SideInDockMode = DockingAdapterMVVM.DockSide.None, DesiredHeightInDockedMode = 200, CanClose = false, CanDrag = false, CanFloat = true };
                    DockingAdapter.Add(ActivityLog);
                }
                Logger.Debug("Exited Constructor");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// "ActivityLog" must match the Name given to that workspace in the constructor. This
        /// handler runs for ProgressControl.ActivityLogClickEvent, registered in
        /// DockingManagerLoaded.
        /// </summary>
        public void ShowActivityLog(System.Object sender, RoutedEventArgs e)
        {
            AdapterDockingManager.ActivateWindow("ActivityLog");
        }

        public async Task CloseActiveWindow()
        {
            try
            {
                Logger.Debug("Entered CloseActiveWindow");
                UIHelper.SetBusyState();
                // The active window is matched to a workspace by Name; if several share a name,
                // the first one is taken.
                var _activeWindow = DockingAdapter.Where(X => X.Name == AdapterDockingManager.ActiveWindow.Name).FirstOrDefault();
                // None of the workspaces created in the constructor can close through this path,
                // because each sets CanClose = false.
                if (_activeWindow.CanClose)
                {
                    // The code after the await resumes on the UI thread, so the docking manager
                    // and the bound ObservableCollection can be used there.
                    await UnlockForm(_activeWindow.FormInfo);
                    // The workspace is removed only after its lock row has been deleted. Removing
                    // it from the bound collection is what removes its docked window.
                    DockingAdapter.Remove((Workspace)((ContentControl)AdapterDockingManager.ActiveWindow).Content);
                }
                Logger.Debug("Exited CloseActiveWindow");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        async void DockingManager_CloseButtonClick(object sender, CloseButtonEventArgs e)
        {
            try
            {
                Logger.Debug("Entered DockingManager_CloseButtonClick");
                UIHelper.SetBusyState();
                // The clicked item is a ContentControl whose Content is the workspace it shows.
                var ws = (Workspace)((ContentControl)e.TargetItem).Content;
                await UnlockForm(ws.FormInfo);
                DockingAdapter.Remove(ws);
                Logger.Debug("Exited DockingManager_CloseButtonClick");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// A lock is the row matching the form name, the taxpayer ID and the current operator. If
        /// no row matches, nothing changes; otherwise only the first match is deleted. Errors are
        /// logged and not rethrown, so both callers still remove the workspace.
        /// </summary>
        private async Task UnlockForm(Core.SharedModel.TPFormInfo FormInfo)
        {
            try
            {
                using (var db = new MainContext())
                {

                    UserFormLocking u = db.dbUserFormLocking.Where(x => x.FormName == FormInfo.FormName
                    && x.TPClientID == FormInfo.TaxPayerID
                    && x.UserName == App.strOperatorID).FirstOrDefault();

                    if (u != null)
                    {
                        db.dbUserFormLocking.Remove(u);
                        // With the entry marked Deleted, SaveChangesAsync issues the delete for
                        // this one row.
                        db.Entry(u).State = System.Data.Entity.EntityState.Deleted;
                         await  db.SaveChangesAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Null until DockingManagerLoaded sets it. CloseActiveWindow and ShowActivityLog both
        /// depend on it.
        /// </summary>
        public static DockingManager AdapterDockingManager
        {
            get; set;
        }

        public void DockingManagerLoaded(DockingAdapterViewModel model)
        {

            try
            {
                Logger.Debug("Entered DockingManagerLoaded");

                // This is the same visual-tree path GridLoaded uses in ActivityListViewModel: the
                // first child of the adapter view's Grid.
                AdapterDockingManager = ((((ShellView)Application.Current.MainWindow).Docking.Content as DockingAdapterView).DockingAdapter.Content as Grid).Children[0] as DockingManager;
                AdapterDockingManager.CloseButtonClick += new CloseButtonEventHandler(DockingManager_CloseButtonClick);
                (AdapterDockingManager.DocContainer as DocumentContainer).AddTabDocumentAtLast = true; //enable single row for documentcontainer
                // AddHandler catches the routed event as it rises from a ProgressControl inside
                // the docking manager, and sends it to ShowActivityLog.
                AdapterDockingManager.AddHandler(Controls.ProgressControl.ActivityLogClickEvent, new RoutedEventHandler(ShowActivityLog));
                Logger.Debug("Exited DockingManagerLoaded");
                // For one license user ID the saved layout is not restored, so the layout built in
                // the constructor stays as it is.
                if (App.LicenseUserId != "developer@company.example")
                {
                    try
                    {
                        // The relative path resolves against the current working directory. A
                        // missing file or a failed load leaves the constructor's layout in place,
                        // because the empty catch ignores the error.
                        if (File.Exists("Settings\\EnvironmentSettings.xml"))
                        {
                            SoapFormatter formatter = new SoapFormatter();
                            // The dock state is read back in XML form using the SOAP formatter.
                            AdapterDockingManager.LoadDockState(formatter, StorageFormat.Xml, "Settings\\EnvironmentSettings.xml");
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        #endregion
    }
}
