/*
 * Models DbSetting.json as Json.NET reads it: a host ID plus a list of database connection
 * entries. Form1 uses each entry's host, cloud flag and credentials to decide which local
 * databases to dump. DbConfig raises PropertyChanged for DBVersion and DBConnString, so bound
 * views refresh when those two values change.
 */
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace EvviToBackup
{
    public class DBSetting
    {
        public string HostID { get; set; }
        /// <summary>
        /// The first entry's Port also chooses which mysqldump folder is used, so a null or empty
        /// list makes the backup run fail.
        /// </summary>
        public ObservableCollection<DbConfig> dbConfigs { get; set; }
        public class DbConfig : INotifyPropertyChanged
        {
            private string _DBConnString;
            public string DBFor { get; set; }
            private string _DBVersion { get; set; }
            /// <summary>
            /// Skipped by Json.NET, and its private backing property is not serialized by default,
            /// so the version is set at runtime and never read from the file.
            /// </summary>
            [JsonIgnore]
            public string DBVersion { get { return _DBVersion; } set { _DBVersion = value; RaisePropertyChanged("DBVersion"); } }
            public string DBHost { get; set; }
            public string DBName { get; set; }
            public string DBUserID { get; set; }
            public string DBPassword { get; set; }
            public string Port { get; set; }
            public bool IsCloudHosted { get; set; }
            public bool ExcludeFromBackup { get; set; }
            public string DBConnString { get { return _DBConnString; } set { _DBConnString = value; RaisePropertyChanged("DBConnString"); } }

            public event PropertyChangedEventHandler PropertyChanged;

            private void RaisePropertyChanged(string propertyName)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
