/*
 * Holds a host identifier and an observable list of database connection entries. Each entry
 * notifies listeners only when its version or connection string changes, so bound views refresh
 * for those two values.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace JalneLin
{
    public class DBSetting
    {
        public string HostID { get; set; }
        /// <summary>
        /// Bindings on this collection see entries added or removed, but replacing the whole
        /// collection raises no notification.
        /// </summary>
        public ObservableCollection<DbConfig> dbConfigs { get; set; }

        public class DbConfig : INotifyPropertyChanged
        {

            public string DBFor { get; set; }
            /// <summary>
            /// A private auto-property serves as backing storage for the notifying DBVersion.
            /// </summary>
            string  _DBVersion { get; set; }
            public string DBVersion { 
                get => _DBVersion;
                set
                {
                    _DBVersion = value;
                    RaisePropertyChanged("DBVersion");
                } 
            }
            /// <summary>
            /// These plain properties raise no change event, so edits made after binding stay
            /// invisible to the view.
            /// </summary>
            public string DBHost { get; set; }
            public string DBName { get; set; }
            public string DBUserID { get; set; }
            public string DBPassword { get; set; }
            public string Port { get; set; }
            public bool IsCloudHosted { get; set; }
            public bool ExcludeFromBackup { get; set; }
            string _DBConnString;
            public string DBConnString
            {
                get => _DBConnString;
                set
                {
                    _DBConnString = value;
                    RaisePropertyChanged("DBConnString");
                }
            }
            public event PropertyChangedEventHandler PropertyChanged;
            void RaisePropertyChanged(string propertyName)
            {
                // With no subscribers attached, the null-conditional call skips raising the event.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
