using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace EvviTo.Tests.EvviToBackup
{
    // The backup reads its settings from the working directory, which is the whole process's: run alone.
    [CollectionDefinition("EvviToBackup", DisableParallelization = true)]
    public class EvviToBackupCollection { }

    /// <summary>
    /// Runs the program's own BackupAllDatabase against MariaDB through the bundled-server path (port 33061,
    /// the mysqldump stand-in under TPMySQL/bin). Settings are written to the working directory.
    /// </summary>
    [Collection("EvviToBackup")]
    public class BackupAllDatabaseTests : IDisposable
    {
        // Names of this run only: the server is shared with other runs of these tests.
        static readonly string Suffix = Guid.NewGuid().ToString("N").Substring(0, 8), A = "t009_a_" + Suffix, B = "t009_b_" + Suffix;
        readonly string dir = Path.Combine(Path.GetTempPath(), "t009_" + Guid.NewGuid().ToString("N"));
        readonly string outDir;
        readonly string oldDirectory = Environment.CurrentDirectory;

        public BackupAllDatabaseTests()
        {
            outDir = Path.Combine(dir, "out");
            Directory.CreateDirectory(dir);
            Environment.CurrentDirectory = dir;
            LinkDumpFolder();
            Sql("DROP DATABASE IF EXISTS " + A + "; DROP DATABASE IF EXISTS " + B + "; CREATE DATABASE " + A + "; CREATE DATABASE " + B + ";" +
                " CREATE TABLE " + A + ".items (id INT, name VARCHAR(20)); INSERT INTO " + A + ".items VALUES (1,'pen'),(2,'ink');" +
                " CREATE TABLE " + B + ".parties (gstin VARCHAR(15)); INSERT INTO " + B + ".parties VALUES ('27AAAAA0000A1Z5');");
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = oldDirectory;
            Sql("DROP DATABASE IF EXISTS " + A + "; DROP DATABASE IF EXISTS " + B + ";");
            Directory.Delete(dir, true);
        }

        [Fact]
        public void BackupAllDatabase_DumpsTheDatabasesIntoOneSqlInTheDatedZip()
        {
            WriteSettings(false, Entry(A));

            RunBackup();

            var zip = Directory.GetFiles(outDir, "*.zip").Single();
            Assert.EndsWith(DateTime.Now.ToString("yyyy-MM-dd") + " EvviTo_AllDatabaseBackup.zip", zip);
            var sql = ReadSql(zip, "EvviTo_AllDatabaseBackup.sql");
            Assert.Contains("CREATE TABLE `items`", sql);
            Assert.Contains("(1,'pen')", sql);
            Assert.Contains("(2,'ink')", sql);
        }

        [Fact]
        public void BackupAllDatabase_EachDatabaseSeperately_ZipsEachSelectedDatabaseApart()
        {
            WriteSettings(true, Entry(A), Entry(B),
                Entry("t009_cloud_" + Suffix, "\"IsCloudHosted\":true"), Entry("t009_excluded_" + Suffix, "\"ExcludeFromBackup\":true"));

            RunBackup();

            var folder = Path.Combine(outDir, DateTime.Now.ToString("yyyy-MM-dd") + " EvviTo_AllDatabaseBackup");
            Assert.Equal(new[] { A + ".zip", B + ".zip" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(x => x));
            var a = ReadSql(Path.Combine(folder, A + ".zip"), "EvviTo_" + A + "_Backup.sql");
            var b = ReadSql(Path.Combine(folder, B + ".zip"), "EvviTo_" + B + "_Backup.sql");
            Assert.Contains("(2,'ink')", a);
            Assert.DoesNotContain("parties", a);
            Assert.Contains("('27AAAAA0000A1Z5')", b);
        }

        [Fact]
        public void BackupAllDatabase_FailedDump_LeavesNoZip()
        {
            WriteSettings(false, Entry(A), Entry("t009_missing_" + Suffix));

            RunBackup();

            Assert.Empty(Directory.GetFiles(outDir, "*.zip"));
        }

        [Fact]
        public void BackupAllDatabase_WithoutDbSetting_WritesNothing()
        {
            WriteSettings(false);
            File.Delete("DbSetting.json");

            RunBackup();

            Assert.False(Directory.Exists(outDir));
        }

        void WriteSettings(bool eachDatabase, params string[] entries)
        {
            File.WriteAllText("AppSetting.json", "{\"AutoBackupPath\":\"" + outDir + "\",\"BackupEachDatabaseSeperately\":" + (eachDatabase ? "true" : "false") + "}");
            File.WriteAllText("DbSetting.json", "{\"dbConfigs\":[" + string.Join(",", entries) + "]}");
        }

        // The code starts mysqldump in "<app dir>TPMySQL\bin\", which Mono hands on as "TPMySQL/bin\":
        // the build lays that link beside the program (EvviToBackup.csproj), this lays it beside the tests.
        internal static void LinkDumpFolder()
        {
            Run("ln", "-sfn bin bin\\\\", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TPMySQL"));
        }

        internal static string Entry(string name, string extra = "\"IsCloudHosted\":false")
        {
            return "{\"DBHost\":\"127.0.0.1\",\"DBName\":\"" + name + "\",\"DBUserID\":\"root\",\"DBPassword\":\"evvito\",\"Port\":\"33061\"," + extra + "}";
        }

        static string ReadSql(string zip, string entry)
        {
            using (var archive = ZipFile.OpenRead(zip))
            using (var reader = new StreamReader(archive.GetEntry(entry).Open()))
            {
                return reader.ReadToEnd();
            }
        }

        // Runs the backup on its own UI thread, in a domain whose base directory ends in a separator as the
        // program's does (the code appends "TPMySQL\bin" to it; the test host's has no trailing separator).
        internal static void RunBackup()
        {
            var domain = AppDomain.CreateDomain("t009", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/" });
            var worker = new Thread(() => domain.DoCallBack(Backup)) { IsBackground = true };
            worker.SetApartmentState(ApartmentState.STA);
            worker.Start();
            Assert.True(worker.Join(TimeSpan.FromSeconds(60)), "the backup did not finish");
            AppDomain.Unload(domain);
        }

        // A timer on the backup's thread closes each message box once its modal loop pumps.
        static void Backup()
        {
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (s, e) => { foreach (var form in Application.OpenForms.Cast<Form>().ToArray()) form.Close(); };
                timer.Start();
                global::EvviToBackup.Program.BackupAllDatabase(true);
            }
        }

        static void Sql(string sql)
        {
            Run("mysql", "-h127.0.0.1 -P3306 -uroot -pevvito -e \"" + sql + "\"", null);
        }

        static void Run(string file, string arguments, string workingDirectory)
        {
            using (var p = Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false, WorkingDirectory = workingDirectory ?? "" }))
            {
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
            }
        }
    }
}
