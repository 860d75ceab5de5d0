/*
 * Runs a login screen: it holds the user ID, password and error text, and keeps a busy flag and
 * its inverse for binding. It checks the entered credentials against the user table and, if they
 * pass, opens the registration dialog and then closes itself. UserControlLoaded may skip the
 * prompt when password login is off and the user table has at most one row. The password reaches
 * the view model through PasswordChange, not through a bound property. Login and UserControlLoaded
 * set the shutdown mode to explicit before closing, so closing this window does not end the
 * application; CancelLogin sets it to close with the main window instead.
 */
namespace EvviTo
{
    using System;
    using Caliburn.Micro;
    using System.Data.Entity;
    using System.Dynamic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using EvviTo.Controls;
    using System.Windows.Controls;

    class UserLoginViewModel : Screen, System.ComponentModel.INotifyPropertyChanged
    {
        #region Private Variable    
        string _UserID;
        string _Password;
        String _ErrMsg;
        bool _InProgress;
        /// <summary>
        /// Starts true so the inverse flag matches _InProgress being false before any change.
        /// </summary>
        bool _NotInProgress = true;

        private static NLogLogger Logger = new NLogLogger(typeof(UserLoginViewModel));
        #endregion

        #region Property Declaration
        #region User ID
        public string UserID
        {
            get { return _UserID; }
            set
            {
                // Ordinal comparison; assigning an identical string returns early and raises no
                // notification.
                if (String.Equals(_UserID, value, StringComparison.Ordinal))
                    return;
                _UserID = value;
                RaisePropertyChanged("UserID");
            }
        }

        public string ErrMsg
        {
            get
            {
                return _ErrMsg;
            }

            set
            {
                if (String.Equals(_ErrMsg, value, StringComparison.Ordinal))
                    return;

                _ErrMsg = value;
                RaisePropertyChanged("ErrMsg");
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
                if (_InProgress == value)
                    return;

                _InProgress = value;
                RaisePropertyChanged("InProgress");
                // Keeps NotInProgress the opposite of InProgress, so setting InProgress to true
                // raises InProgress and then NotInProgress.
                NotInProgress = !value;
            }
        }

        public bool NotInProgress
        {
            get
            {
                return _NotInProgress;
            }
            set
            {
                if (_NotInProgress == value)
                    return;

                _NotInProgress = value;
                RaisePropertyChanged("NotInProgress");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        private void RaisePropertyChanged(String propertyName)
        {
            // With no subscribers the change is simply not announced.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
        #endregion

        #region constructor                
        public static DBSetting DbSetting { get; set; }
        public UserLoginViewModel()
        {
            // Prefills the ID; UserControlLoaded also uses this value as the operator ID when it
            // skips the prompt.
            UserID = "Admin";
        }
        #endregion

        #region Methods
        /// <summary>
        /// Method to Cancel Login
        /// </summary>
        public void CancelLogin()
        {
            try
            {
                Logger.Debug("Entered CancelLogin");
                //If the User presses cancel, close the application.
                System.Windows.Application.Current.ShutdownMode = ShutdownMode.OnMainWindowClose;
                TryClose();
                Logger.Debug("Exited CancelLogin");
            }
            catch (Exception ee)
            {
                Logger.Error(ee);
            }
        }

        public void PasswordChange(object Pwd)
        {
            try
            {
                // A non-PasswordBox argument throws on the cast and a null one throws on Password;
                // both are logged and _Password keeps its last value.
                PasswordBox Pass = (PasswordBox)Pwd;
                _Password = Pass.Password;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public async void Login()
        {
            try
            {
                InProgress = true;
                Logger.Debug("Entered Login");

                // The async void method returns to its caller at this await, so the UI thread is
                // free before the database work starts.
                await Task.Delay(50);
                System.Windows.Application.Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;

                using (MainContext CI = new MainContext())
                {
                    // With no database the window just closes, without opening registration.
                    if (!CI.Database.Exists())
                    {
                        Logger.Debug("Entered Database Does Not Exist");
                        TryClose();
                    }
                    else
                    {
                        // The user-name filter runs in the database, while PasswordMatches runs in
                        // memory on the loaded rows; two "Admin" rows with one matching password
                        // give Count 1.
                        int Count = (await CI.dbUserManagement.Where(x => x.UserName == UserID).ToListAsync()).Count(x => x.PasswordMatches(_Password));

                        if (Count > 0)
                        {
                            Logger.Debug("Entered Login Successful");
                            App.strOperatorID = UserID;
                            OpenRegistrationForm();
                            TryClose();
                        }
                        else if (CI.dbUserManagement.Count() == 0)
                        {
                            App.strOperatorID = UserID;
                            OpenRegistrationForm();
                            TryClose();
                        }
                        else
                        {
                            // Only a wrong name or password shows this message; the window stays
                            // open for another try.
                            ErrMsg = "User ID or Password does not match.";
                        }
                    }
                    Logger.Debug("Exited Login");
                }
            }
            catch (Exception ex)
            {
                // Any exception closes the window; if it came after the shutdown-mode change
                // above, the application keeps running.
                TryClose();
                Logger.Error(ex);
            }
            finally
            {
                // Clears the busy flags on every exit path, including errors.
                InProgress = false;
            }
        }

        /// <summary>
        /// Method to open registration from
        /// </summary>
        public void OpenRegistrationForm()
        {
            dynamic settings = new ExpandoObject();
            settings.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.WindowStyle = WindowStyle.None;
            settings.Title = "EvviTo Authorization";
            IWindowManager AuthWindow = new WindowManager();
            // ShowDialog is modal, so callers reach their TryClose only after the registration
            // dialog closes.
            AuthWindow.ShowDialog(new RegistrationNewViewModel(true), null, settings);
        }

        public void UserControlLoaded()
        {
            // Stays false when the database is missing, the table has one row or none, or the
            // query throws.
            bool isClienTMachine = false;
            try
            {
                try
                {
                    using (var ctx = new MainContext())
                    {
                        // More than one user row forces password login on for this session.
                        if (ctx.Database.Exists() && ctx.dbUserManagement.Count() > 1)
                        {
                            Logger.Info("Client Installation Machine");
                            Logger.Info("User Management Contains More Than one rows");
                            isClienTMachine = true;
                            if (App.AppSetting != null)
                            {
                                App.AppSetting.EnableUserLoginWithPassword = true;
                            }
                        }
                    }
                }
                catch
                {

                }

                // Skips the prompt only when password login is off and the table check did not
                // mark a client machine; the prefilled user ID becomes the operator.
                if (!App.AppSetting.EnableUserLoginWithPassword && !isClienTMachine)
                {
                    System.Windows.Application.Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;
                    App.strOperatorID = UserID;
                    OpenRegistrationForm();
                    TryClose();
                }
            }
            catch (Exception Ex)
            {
                Logger.Error(Ex);
            }
        }
        #endregion
    }
}
