/*
 * Holds a host identifier and an observable list of per-database connection entries, shaped for
 * data binding and for JSON through Newtonsoft. Every setter returns early when the new value
 * equals the old one, so PropertyChanged fires only on a real change. Editing a DbConfig raises
 * only that entry's own event, not one on the outer DBSetting. Adding or removing entries is
 * reported only by the collection's CollectionChanged.
 */
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace EvviTo
{
    public class DBSetting : INotifyPropertyChanged
    {
        #region Properties
        private string _HostID; public string HostID { get { return _HostID; } set { if (string.Equals(_HostID, value, StringComparison.Ordinal)) { return; } _HostID = value; OnPropertyChanged("HostID"); } }

        /// <summary>
        /// object.Equals compares collections by reference, since ObservableCollection does not
        /// override Equals. Assigning a different collection with the same items still raises
        /// "dbConfigs", while assigning the same instance again does not.
        /// </summary>
        private ObservableCollection<DbConfig> _dbconfigs; public ObservableCollection<DbConfig> dbConfigs { get { return _dbconfigs; } set { if (object.Equals(_dbconfigs, value)) { return; } _dbconfigs = value; OnPropertyChanged("dbConfigs"); } }
        #endregion

        #region DbConfig Inner class
        public class DbConfig : INotifyPropertyChanged
        {
            /// <summary>
            /// Strings are compared ordinally, so a change only in letter case, such as "master" to
            /// "MASTER", counts as a change and raises the event.
            /// </summary>
            private string _DBFor; public string DBFor { get { return _DBFor; } set { if (string.Equals(_DBFor, value, StringComparison.Ordinal)) { return; } _DBFor = value; RaisePropertyChanged("DBFor"); } }
            /// <summary>
            /// JsonIgnore leaves DBVersion out of both serialized output and deserialization, so it
            /// holds only what running code assigns after loading.
            /// </summary>
            private string _DBVersion; [JsonIgnore] public string DBVersion { get { return _DBVersion; } set { if (string.Equals(_DBVersion, value, StringComparison.Ordinal)) { return; } _DBVersion = value; RaisePropertyChanged("DBVersion"); } }
            private string _DBHost; public string DBHost { get { return _DBHost; } set { if (string.Equals(_DBHost, value, StringComparison.Ordinal)) { return; } _DBHost = value; RaisePropertyChanged("DBHost"); } }
            private string _DBName; public string DBName { get { return _DBName; } set { if (string.Equals(_DBName, value, StringComparison.Ordinal)) { return; } _DBName = value; RaisePropertyChanged("DBName"); } }
            private string _DBUserID; public string DBUserID { get { return _DBUserID; } set { if (string.Equals(_DBUserID, value, StringComparison.Ordinal)) { return; } _DBUserID = value; RaisePropertyChanged("DBUserID"); } }
            private string _DBPassword; public string DBPassword { get { return _DBPassword; } set { if (string.Equals(_DBPassword, value, StringComparison.Ordinal)) { return; } _DBPassword = value; RaisePropertyChanged("DBPassword"); } }
            private string _port; public string Port { get { return _port; } set { if (string.Equals(_port, value, StringComparison.Ordinal)) { return; } _port = value; RaisePropertyChanged("Port"); } }
            private bool _iscloudhosted; public bool IsCloudHosted { get { return _iscloudhosted; } set { if (_iscloudhosted == value) { return; } _iscloudhosted = value; RaisePropertyChanged("IsCloudHosted"); } }
            private bool _ExcludeFromBackup; public bool ExcludeFromBackup { get { return _ExcludeFromBackup; } set { if (_ExcludeFromBackup == value) { return; } _ExcludeFromBackup = value; RaisePropertyChanged("ExcludeFromBackup"); } }
            private string _DBConnString; public string DBConnString { get { return _DBConnString; } set { if (string.Equals(_DBConnString, value, StringComparison.Ordinal)) { return; } _DBConnString = value; RaisePropertyChanged("DBConnString"); } }

            public event PropertyChangedEventHandler PropertyChanged;

            private void RaisePropertyChanged(string propertyName)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion Inner Class DbConfig

        /// <summary>
        /// Applies to the event's backing field, so serializers that work on fields do not try to
        /// persist the attached handlers.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The handler is copied to a local before the null check, so an unsubscribe on another
        /// thread between the check and the call cannot cause a null invocation.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName) { var propHandler = PropertyChanged; if (propHandler != null) { propHandler(this, new PropertyChangedEventArgs(propertyName)); } }
    }
}
