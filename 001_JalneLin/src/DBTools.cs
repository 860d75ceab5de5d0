using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;

namespace JalneLin
{
    /// <summary>
    /// The work behind GSTUpdate: reading Settings\DbSetting.json, bringing every database of it up to
    /// the schema shipped in DBSchema (DBUpdate), and restoring one database from a backup zip that
    /// EvviToBackup wrote. No WPF here, so it runs without a window.
    /// </summary>
    public static class DBTools
    {
        public const string MasterSchemaFile = "Master.sql";
        public const string FinancialYearSchemaFile = "FinancialYear.sql";

        /// <summary>
        /// The program's version, which DBUpdate writes into DataBaseVersion and EvviTo compares with its own.
        /// </summary>
        public static string ProgramVersion
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }

        /// <summary>
        /// Reads Settings\DbSetting.json under the given folder, or DbSetting.json beside it; null when neither exists.
        /// </summary>
        public static DBSetting LoadDBSetting(string baseDirectory)
        {
            string strPath = Path.Combine(baseDirectory, "Settings", "DbSetting.json");
            if (!File.Exists(strPath))
            {
                strPath = Path.Combine(baseDirectory, "DbSetting.json");
            }
            if (!File.Exists(strPath))
            {
                return null;
            }
            return JsonConvert.DeserializeObject<DBSetting>(File.ReadAllText(strPath));
        }

        public static bool IsMaster(DBSetting.DbConfig dbConfig)
        {
            return dbConfig.DBFor.ToUpper() == "MASTER";
        }

        /// <summary>
        /// The connection string of an entry, built as EvviTo builds it; without the database name when
        /// withDatabase is false (to create the database or to run a restore that names it).
        /// </summary>
        public static string GetConnectionString(DBSetting.DbConfig dbConfig, bool withDatabase = true)
        {
            MySqlConnectionStringBuilder connString = new MySqlConnectionStringBuilder
            {
                Server = dbConfig.DBHost,
                UserID = dbConfig.DBUserID,
                Password = dbConfig.DBPassword,
                AllowUserVariables = true
            };
            if (withDatabase)
            {
                connString.Database = dbConfig.DBName;
            }
            if (!string.IsNullOrEmpty(dbConfig.Port))
            {
                connString.Port = Convert.ToUInt32(dbConfig.Port);
            }
            return connString.ConnectionString;
        }

        /// <summary>
        /// The databases the restore screen lists.
        /// </summary>
        public static List<ListDBConnection> GetDBConnections(DBSetting dbSetting)
        {
            return dbSetting.dbConfigs.Select(x => new ListDBConnection { DBName = x.DBName, ConnectionString = GetConnectionString(x) }).ToList();
        }

        /// <summary>
        /// DBUpdate: creates each database of the settings that is missing and the tables it lacks,
        /// marks UpdateInProgress in DataBaseVersion of the MASTER database while it works, then writes the
        /// program's version there. The MASTER database goes first, since it holds DataBaseVersion.
        /// </summary>
        public static void UpdateAllDatabases(DBSetting dbSetting, string schemaDirectory, Action<string> status = null)
        {
            DBSetting.DbConfig master = dbSetting.dbConfigs.FirstOrDefault(IsMaster);
            if (master == null)
            {
                throw new InvalidOperationException("No MASTER database in the database settings.");
            }

            status?.Invoke("Updating " + master.DBName);
            CreateDatabase(master, Path.Combine(schemaDirectory, MasterSchemaFile));
            using (MySqlConnection con = new MySqlConnection(GetConnectionString(master)))
            {
                con.Open();
                MySqlCommand cmd = new MySqlCommand("SELECT COUNT(*) FROM `databaseversion`", con);
                if (Convert.ToInt32(cmd.ExecuteScalar()) == 0)
                {
                    cmd.CommandText = "INSERT INTO `databaseversion` (`DBVersion`, `UpdateInProgress`) VALUES (@ver, 'Y')";
                    cmd.Parameters.AddWithValue("@ver", ProgramVersion);
                }
                else
                {
                    cmd.CommandText = "UPDATE `databaseversion` SET `UpdateInProgress` = 'Y'";
                }
                cmd.ExecuteNonQuery();
            }

            foreach (DBSetting.DbConfig dbConfig in dbSetting.dbConfigs.Where(x => !IsMaster(x)))
            {
                status?.Invoke("Updating " + dbConfig.DBName);
                CreateDatabase(dbConfig, Path.Combine(schemaDirectory, FinancialYearSchemaFile));
            }

            using (MySqlConnection con = new MySqlConnection(GetConnectionString(master)))
            {
                con.Open();
                MySqlCommand cmd = new MySqlCommand("UPDATE `databaseversion` SET `DBVersion` = @ver, `UpdateInProgress` = 'N'", con);
                cmd.Parameters.AddWithValue("@ver", ProgramVersion);
                cmd.ExecuteNonQuery();
            }
            status?.Invoke("Database update completed.");
        }

        /// <summary>
        /// Creates the database when it is missing, then runs the schema file on it (each table is
        /// created only when missing).
        /// </summary>
        public static void CreateDatabase(DBSetting.DbConfig dbConfig, string schemaFile)
        {
            using (MySqlConnection con = new MySqlConnection(GetConnectionString(dbConfig, false)))
            {
                con.Open();
                new MySqlCommand("CREATE DATABASE IF NOT EXISTS `" + dbConfig.DBName.Replace("`", "``") + "`", con).ExecuteNonQuery();
            }
            using (MySqlConnection con = new MySqlConnection(GetConnectionString(dbConfig)))
            {
                con.Open();
                new MySqlScript(con, File.ReadAllText(schemaFile)).Execute();
            }
        }

        /// <summary>
        /// Restores one database from a backup zip of EvviToBackup: either the zip of that database
        /// (EvviTo_DBNAME_Backup.sql) or the zip of all databases (EvviTo_AllDatabaseBackup.sql), of
        /// which only the part of this database is run. The dump itself drops and recreates its tables.
        /// </summary>
        public static void RestoreDatabase(DBSetting.DbConfig dbConfig, string zipPath)
        {
            string strSql;
            using (ZipArchive zip = ZipFile.OpenRead(zipPath))
            {
                ZipArchiveEntry entry = zip.Entries.FirstOrDefault(x => x.Name.Equals("EvviTo_" + dbConfig.DBName + "_Backup.sql", StringComparison.OrdinalIgnoreCase))
                    ?? zip.Entries.FirstOrDefault(x => x.Name.Equals("EvviTo_AllDatabaseBackup.sql", StringComparison.OrdinalIgnoreCase));
                if (entry == null)
                {
                    throw new InvalidDataException("The zip holds no EvviTo backup of " + dbConfig.DBName + ".");
                }
                using (StreamReader reader = new StreamReader(entry.Open()))
                {
                    strSql = reader.ReadToEnd();
                }
            }
            strSql = GetDatabasePart(strSql, dbConfig.DBName);

            using (MySqlConnection con = new MySqlConnection(GetConnectionString(dbConfig, false)))
            {
                con.Open();
                new MySqlCommand("CREATE DATABASE IF NOT EXISTS `" + dbConfig.DBName.Replace("`", "``") + "`", con).ExecuteNonQuery();
                con.ChangeDatabase(dbConfig.DBName);
                new MySqlScript(con, strSql).Execute();
            }
        }

        /// <summary>
        /// mysqldump --databases starts each database with a "-- Current Database: `NAME`" comment. Keeps
        /// the settings at the head of the dump and the part of the given database; a dump without such
        /// parts is kept whole. Throws when the dump holds other databases but not this one.
        /// </summary>
        public static string GetDatabasePart(string strSql, string dbName)
        {
            const string marker = "--\n-- Current Database: `";
            strSql = strSql.Replace("\r\n", "\n");
            string[] parts = strSql.Split(new[] { marker }, StringSplitOptions.None);
            if (parts.Length == 1)
            {
                return strSql;
            }
            string part = parts.Skip(1).FirstOrDefault(x => x.StartsWith(dbName + "`\n"));
            if (part == null)
            {
                throw new InvalidDataException("The backup holds no database named " + dbName + ".");
            }
            return parts[0] + marker + part;
        }
    }
}
