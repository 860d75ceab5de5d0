/*
 * Tests DBTools schema update and single-database restore against a live server, using databases
 * named for this run only. Each test instance writes a DbSetting.json for a master and one
 * financial-year database, loads it through DBTools, and drops both databases before and after.
 * The update test compares table counts with the CREATE TABLE statements in the shipped schema
 * files, and compares a checksum of all columns plus the version row before and after a second
 * update. The restore test makes its zip with the backup tool's own test helpers.
 */
using System;
using System.IO;
using System.Linq;
using global::JalneLin;
using MySql.Data.MySqlClient;
using Xunit;

namespace EvviTo.Tests.JalneLin
{
    /// <summary>
    /// DBUpdate and restore against MariaDB on 127.0.0.1, with settings that name this part's own databases.
    /// </summary>
    [Collection("EvviToBackup")]   // the backup runs in the process's working directory
    public class DBToolsTests : IDisposable
    {
        // Names of this run only: the server is shared with other runs of these tests.
        static readonly string Run = Guid.NewGuid().ToString("N").Substring(0, 8), Master = "t001_master_" + Run, Year = "t001_fy2425_" + Run;
        const string ServerCnStr = "Server=127.0.0.1;Port=3306;User Id=root;Password=evvito";
        /// <summary>
        /// A temporary folder for each instance. It holds Settings/DbSetting.json and, for the
        /// restore tests, the backup settings and zips.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "t001_" + Guid.NewGuid().ToString("N"));
        readonly string schemaDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DBSchema");
        readonly DBSetting setting;

        public DBToolsTests()
        {
            // Every test in this run shares the same database names, so each one starts by
            // dropping them.
            Drop();
            Directory.CreateDirectory(Path.Combine(dir, "Settings"));
            File.WriteAllText(Path.Combine(dir, "Settings", "DbSetting.json"),
                "{\"HostID\":\"H1\",\"dbConfigs\":[" + Config("Master", Master) + "," + Config("2024-2025", Year) + "]}");
            setting = DBTools.LoadDBSetting(dir);
        }

        static string Config(string dbFor, string name) =>
            "{\"DBFor\":\"" + dbFor + "\",\"DBHost\":\"127.0.0.1\",\"DBName\":\"" + name + "\",\"DBUserID\":\"root\",\"DBPassword\":\"evvito\",\"Port\":\"3306\"}";

        public void Dispose()
        {
            Drop();
            Directory.Delete(dir, true);
        }

        static void Drop() => Sql("DROP DATABASE IF EXISTS `" + Master + "`; DROP DATABASE IF EXISTS `" + Year + "`");

        static object Sql(string sql)
        {
            using (var con = new MySqlConnection(ServerCnStr))
            {
                con.Open();
                return new MySqlCommand(sql, con).ExecuteScalar();
            }
        }

        /// <summary>
        /// Combines the column count and the summed CRC32 of schema, table, column and type over
        /// both databases, plus the master's version row. An added, dropped or retyped column, or a
        /// version change, alters the string.
        /// </summary>
        static string Snapshot() => Convert.ToString(Sql(
            "SELECT CONCAT(COUNT(*), ':', SUM(CRC32(CONCAT(TABLE_SCHEMA, TABLE_NAME, COLUMN_NAME, COLUMN_TYPE)))) FROM information_schema.COLUMNS WHERE TABLE_SCHEMA IN ('" + Master + "','" + Year + "')"))
            + "|" + Sql("SELECT CONCAT(DBVersion, UpdateInProgress, COUNT(*)) FROM `" + Master + "`.databaseversion");

        /// <summary>The number of tables the shipped schema file creates.</summary>
        long InSchema(string file) => System.Text.RegularExpressions.Regex.Matches(File.ReadAllText(Path.Combine(schemaDir, file)), "CREATE TABLE").Count;

        static long Tables(string db) => Convert.ToInt64(Sql("SELECT COUNT(*) FROM information_schema.TABLES WHERE TABLE_SCHEMA = '" + db + "'"));

        [Fact]
        public void DBUpdate_CreatesDatabasesTablesAndVersion_AndASecondRunChangesNothing()
        {
            DBTools.UpdateAllDatabases(setting, schemaDir);

            // Each database must have one table for each CREATE TABLE in its schema file.
            Assert.Equal(InSchema(DBTools.MasterSchemaFile), Tables(Master));
            Assert.Equal(InSchema(DBTools.FinancialYearSchemaFile), Tables(Year));
            // "N1" means UpdateInProgress is "N" and there is exactly one version row.
            Assert.Equal(StatedVersion() + "N1", Convert.ToString(Sql("SELECT CONCAT(DBVersion, UpdateInProgress, COUNT(*)) FROM `" + Master + "`.databaseversion")));

            string before = Snapshot();
            // One year table is dropped before the second run. The snapshot then matching the
            // earlier one shows the update recreated the table exactly and changed nothing else.
            Sql("DROP TABLE `" + Year + "`.formgstr3b");
            DBTools.UpdateAllDatabases(setting, schemaDir);
            Assert.Equal(before, Snapshot());
        }

        [Fact]
        public void Restore_FromAllDatabasesBackupZip_BringsBackADroppedTablesRows_OfThatDatabaseOnly()
        {
            DBTools.UpdateAllDatabases(setting, schemaDir);
            // One row is written in each database so that what the restore brings back can be told
            // apart by database.
            Sql("INSERT INTO `" + Year + "`.formgstr3b (ClientId, GSTIN, FilingPeriod) VALUES (1, '27AAAAA0000A1Z5', '042024'); INSERT INTO `" + Master + "`.usermanagement (UserName, AllowDeletion) VALUES ('Admin', 1)");
            string zip = Backup();
            Sql("DROP TABLE `" + Year + "`.formgstr3b; DROP TABLE `" + Master + "`.usermanagement");

            // Only the year database is restored: its row and all its tables come back. The master
            // still lacks usermanagement, so it has one table fewer.
            DBTools.RestoreDatabase(setting.dbConfigs.Single(x => x.DBName == Year), zip);

            Assert.Equal("042024", Sql("SELECT FilingPeriod FROM `" + Year + "`.formgstr3b WHERE GSTIN = '27AAAAA0000A1Z5'"));
            Assert.Equal(InSchema(DBTools.FinancialYearSchemaFile), Tables(Year));
            Assert.Equal(InSchema(DBTools.MasterSchemaFile) - 1, Tables(Master));
        }

        [Fact]
        public void Restore_FromABackupWithoutTheDatabase_Throws()
        {
            // This zip uses the backup's entry name, but its dump names only the database `other`.
            // Restoring the year database from it must throw InvalidDataException.
            string zip = Path.Combine(dir, "other.zip");
            using (var archive = System.IO.Compression.ZipFile.Open(zip, System.IO.Compression.ZipArchiveMode.Create))
            using (var writer = new StreamWriter(archive.CreateEntry("EvviTo_AllDatabaseBackup.sql").Open()))
                writer.Write("-- dump\n--\n-- Current Database: `other`\n--\nCREATE TABLE t (i int);\n");

            Assert.Throws<InvalidDataException>(() => DBTools.RestoreDatabase(setting.dbConfigs.Single(x => x.DBName == Year), zip));
        }

        /// <summary>The version the program states (Version.props at the repository's root).</summary>
        static string StatedVersion()
        {
            // Walks up from the test binaries until a folder holds Version.props.
            var d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(d.FullName, "Version.props"))) d = d.Parent;
            return System.Text.RegularExpressions.Regex.Match(File.ReadAllText(Path.Combine(d.FullName, "Version.props")), "<Version>(.*)</Version>").Groups[1].Value;
        }

        /// <summary>The all-databases backup as the restore's users make it: EvviToBackup's own BackupAllDatabase.</summary>
        string Backup()
        {
            // These backup settings make one all-databases file for the two run databases, written
            // to dir.
            File.WriteAllText(Path.Combine(dir, "AppSetting.json"), "{\"AutoBackupPath\":\"" + dir + "\",\"BackupEachDatabaseSeperately\":false}");
            File.WriteAllText(Path.Combine(dir, "DbSetting.json"), "{\"dbConfigs\":[" + EvviToBackup.BackupAllDatabaseTests.Entry(Master) + "," + EvviToBackup.BackupAllDatabaseTests.Entry(Year) + "]}");
            string old = Environment.CurrentDirectory;
            // The backup helpers work in the process's working directory. So it is switched to dir
            // and set back in finally, even when the backup fails.
            Environment.CurrentDirectory = dir;
            try
            {
                EvviToBackup.BackupAllDatabaseTests.LinkDumpFolder();
                EvviToBackup.BackupAllDatabaseTests.RunBackup();
            }
            finally
            {
                Environment.CurrentDirectory = old;
            }
            // The zip name begins with the current day in yyyy-MM-dd, so the path is built the
            // same way here.
            return Path.Combine(dir, DateTime.Now.ToString("yyyy-MM-dd") + " EvviTo_AllDatabaseBackup.zip");
        }
    }
}
