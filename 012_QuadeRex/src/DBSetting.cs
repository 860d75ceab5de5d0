/*
 * Holds database settings: a HostID and a list of DbConfig entries, each describing one database's
 * host, name, credentials, version, cloud flag and a ready connection string.
 * Constants.GetMasterCnStr reads only DBFor and DBConnString.
 */
using MySql.Data.MySqlClient;
using System.Collections.Generic;

namespace QuadeRex
{
    public class DBSetting
    {
        public string HostID { get; set; }
        public List<DbConfig> dbConfigs{ get; set; }
        public class DbConfig
        {
            public string DBFor { get; set; }
            public string DBVersion { get; set; }
            public string DBHost { get; set; }
            public string DBName { get; set; }
            public string DBUserID { get; set; }
            public string DBPassword { get; set; }
            public bool IsCloudHosted { get; set; }
            public string DBConnString { get; set; }
        }
    }
}
