/*
 * Backs the due-date reminder settings screen. The constructor sets the license flags and header,
 * then starts LoadReminderData without waiting for it. That method, after a short delay, creates a
 * DueDateReminderContext on the master connection string. It then adds or updates the reminder
 * tables in the master database. Any failure in either method is logged and swallowed.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using EvviTo.Controls;
using EvviTo.Core;

namespace EvviTo
{
    public class DueDateNotificationSettingViewModel : Workspace
    {
        private static readonly NLogLogger Logger = new NLogLogger(typeof(DueDateNotificationSettingViewModel));

        #region "Private Variables"
        private string _BranchName;
        private DueDateReminderContext _DatabaseContext;
        private bool _LicenseVersion;
        private bool _IsCorporateVersion;
        #endregion


        #region "Public Properties"

        public string BranchName
        {
            get { return _BranchName; }
            set
            {
                if (string.Equals(_BranchName, value, StringComparison.Ordinal))
                {
                    return;
                }
                _BranchName = value;
                RaisePropertyChanged("BranchName");
            }
        }
        public DueDateReminderContext DatabaseContext
        {
            get { return _DatabaseContext; }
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
        public bool LicenseVersion
        {
            get { return _LicenseVersion; }
            set
            {
                if (_LicenseVersion == value)
                {
                    return;
                }
                _LicenseVersion = value;
                RaisePropertyChanged("LicenseVersion");
            }
        }
        public bool IsCorporateVersion
        {
            get { return _IsCorporateVersion; }
            set
            {
                if (_IsCorporateVersion == value)
                {
                    return;
                }
                _IsCorporateVersion = value;
                RaisePropertyChanged("IsCorporateVersion");
            }
        }

        #endregion


        public DueDateNotificationSettingViewModel()
        {
            try
            {
                Logger.Debug("Entered Constructor");

                // Only an expired demo license clears LicenseVersion.
                if (App.LicenseVersion != App.LicenseTypes.DemoExpired)
                {
                    LicenseVersion = true;
                }
                else
                {
                    LicenseVersion = false;
                }

                IsCorporateVersion = App.IsCorporateVersion;


                this.Header = "Due Date Reminder";
                // This is an async void call, so it returns at its first await. The context and
                // tables are set up after the constructor has finished, and the constructor's
                // catch never sees errors from that later part.
                LoadReminderData();


                Logger.Debug("Exited Constructor");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        public async void LoadReminderData()
        {
            try
            {
                Logger.Debug("Entered LoadReminderData");

                // Yields here, so the rest of the method runs after the caller has moved on.
                await Task.Delay(10);
                // DatabaseContext is assigned before the table update is awaited, so bindings can
                // see the context while that update is still running.
                DatabaseContext = new DueDateReminderContext(Shared.GetCnStrFor("MASTER"));
                // If the table update fails, the exception is caught below and logged, and
                // DatabaseContext stays assigned.
                await DueDateReminderDBChanges.AddOrUpdateDueDateReminderTables(Shared.GetCnStrFor("MASTER"), Shared.GetDBName("MASTER"));

                Logger.Debug("Exited LoadReminderData");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
    }
}
