/*
 * Runs a one-shot database backup. Main chooses manual or automatic mode from the command line and
 * calls BackupAllDatabase. That method reads the installation type from the registry, loads JSON
 * settings, runs mysqldump for the selected databases and zips the result. The static fields hold
 * the state these steps share: the loaded application and database settings, and the
 * client-installation flag that narrows which hosts are backed up. Settings must be loaded before
 * the dump tool folder is chosen, because that choice reads the first database entry's port. A
 * setting decides whether each database gets its own dump and zip, or all go into one file.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace EvviToBackup
{
    static class Program
    {
        /// <summary>
        /// Starts false and is only ever set to true, by ReadInstallationType. When true, the
        /// backup loops keep only entries whose host is the local machine.
        /// </summary>
        public static bool blnClientInstallation = false;
        /// <summary>
        /// Replaced by the DbSetting.json contents on each BackupAllDatabase call. If that file is
        /// missing the method returns before any backup runs.
        /// </summary>
        public static DBSetting dbSetting = new DBSetting();
        /// <summary>
        /// Replaced by AppSetting.json when that file exists, otherwise by a fresh default
        /// instance. It supplies the backup folder and the per-database option.
        /// </summary>
        public static APPSetting AppSetting = new APPSetting();
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                // Element 0 is the program path, so a first real argument of exactly "DBBackup"
                // selects automatic mode. Automatic mode requires a configured backup path and
                // shows no error dialog.
                string[] CD = System.Environment.GetCommandLineArgs();
                if ((CD.Length > 1) && (CD[1] == "DBBackup"))
                {
                    try
                    {
                        // Automatic mode: exceptions escaping here are dropped silently by the
                        // empty catch below.
                        BackupAllDatabase(false);
                    }
                    catch
                    {
                    }
                }
                else
                {
                    try
                    {
                        // Any other start, including no arguments, runs as a manual backup. A
                        // manual backup may use an empty backup path check result and reports
                        // caught errors in a dialog.
                        BackupAllDatabase(true);
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception Ex)
            {
                // Reached only for failures outside the two BackupAllDatabase calls, since each of
                // those has its own empty catch.
                MessageBox.Show(Ex.Message);
            }

        }

        /// <summary>
        /// Sets the client-installation flag when the current user's registry key has an
        /// InstallationType value whose text is "2". A missing key, a missing value, any other
        /// value or any exception leaves the flag as it was.
        /// </summary>
        static void ReadInstallationType()
        {
            try
            {
                var r = Registry.CurrentUser.OpenSubKey(@"Software\Chartered Information System\EvviTo");
                if ((r != null))
                {
                    var v = r.GetValue("InstallationType");
                    if ((v != null))
                    {
                        if ((v.ToString() == "2"))
                        {
                            Program.blnClientInstallation = true;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Wraps a value in double quotes so the Windows command-line parser returns the original
        /// text as one argument. Null becomes an empty quoted string. For example, a"b becomes
        /// "a\"b"; x\"y becomes "x\\\"y"; and a value ending in a backslash, such as C:\dir\,
        /// becomes "C:\dir\\", so the closing quote is not escaped.
        /// </summary>
        static string QuoteArgument(string value)
        {
            value = value ?? "";
            // Each run of backslashes before a quote is doubled and the quote escaped, because
            // backslashes count as escapes only when they precede a quote.
            value = Regex.Replace(value, @"(\\*)""", @"$1$1\""");
            // Trailing backslashes are doubled because the closing quote added next would
            // otherwise turn them into an escape.
            value = Regex.Replace(value, @"(\\+)$", @"$1$1");
            return "\"" + value + "\"";
        }

        public static void BackupAllDatabase(bool IsManuallyBackup)
        {
            try
            {
                // The wait cursor is reset before each early return and once more after the outer
                // catch.
                Cursor.Current = Cursors.WaitCursor;
                string strPath = "AppSetting.json";
                try
                {
                    ReadInstallationType();
                    // The Settings folder under the executable's directory is tried first, then
                    // the current working directory, then defaults. A parse error is swallowed and
                    // keeps the previous AppSetting.
                    if ((File.Exists(AppDomain.CurrentDomain.BaseDirectory + "Settings\\" + strPath)))
                    {
                        AppSetting = JsonConvert.DeserializeObject<APPSetting>(File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "Settings\\" + strPath));
                    }
                    else if ((File.Exists(strPath)))
                    {
                        AppSetting = JsonConvert.DeserializeObject<APPSetting>(File.ReadAllText(strPath));
                    }
                    else
                    {
                        AppSetting = new APPSetting();
                    }
                }
                catch (Exception ex)
                {
                }
                try
                {
                    strPath = "DbSetting.json";
                    if ((File.Exists(AppDomain.CurrentDomain.BaseDirectory + "Settings\\" + strPath)))
                    {
                        dbSetting = JsonConvert.DeserializeObject<DBSetting>(File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "Settings\\" + strPath));
                    }
                    else if ((File.Exists(strPath)))
                    {
                        dbSetting = JsonConvert.DeserializeObject<DBSetting>(File.ReadAllText(strPath));
                    }
                    else
                    {
                        // Returning here also skips the Application.Exit call at the end of the
                        // method.
                        MessageBox.Show("Database Settings file not found. Please Create Settings from EvviTo => Settings.");
                        Cursor.Current = Cursors.Default;
                        return;
                    }
                }
                catch
                {

                }
                // The single & evaluates both sides, with the same result as &&. In manual mode an
                // empty path passes this check; Directory.CreateDirectory then throws on it, and
                // the outer handler reports the error.
                if ((String.IsNullOrEmpty(AppSetting.AutoBackupPath) & IsManuallyBackup == false))
                {
                    MessageBox.Show("Database Auto Backup Path not given App Setting");
                    Cursor.Current = Cursors.Default;
                    return;
                }
                string remarks = "";
                remarks = AppSetting.AutoBackupPath;
                if ((!Directory.Exists(remarks)))
                {
                    Directory.CreateDirectory(remarks);
                }
                var psi = new ProcessStartInfo();
                String strDirectory = AppDomain.CurrentDomain.BaseDirectory + @"TPMySQL\bin";
                String strDirInNewVersion = "";
                // The tool folder depends only on the first entry's port. An empty entry list
                // makes FirstOrDefault return null, and the resulting exception goes to the outer
                // handler. With port 33061 the TPMySQL\bin folder beside the executable is used.
                if (dbSetting.dbConfigs.FirstOrDefault().Port == "33061")
                {
                    strDirInNewVersion = strDirectory + "\\";
                }
                else
                {
                    // The 5.7 folder is preferred. The 8.0 folder is taken whenever 5.7 is absent,
                    // without checking that 8.0 exists.
                    strDirectory = @"C:\Program Files\MySQL\MySQL Server 5.7\bin";
                    if (!Directory.Exists(strDirectory))
                    {
                        strDirectory = @"C:\Program Files\MySQL\MySQL Server 8.0\bin";
                    }
                    strDirInNewVersion = strDirectory + "\\";
                }
                // One Process object is reused for every dump, with Arguments set before each
                // Start. Output goes to the result file, and standard input is closed right after
                // start.
                Process p = new Process
                {
                    StartInfo = new ProcessStartInfo
                    {
                        FileName = strDirectory + "\\mysqldump.exe",
                        UseShellExecute = false,
                        WorkingDirectory = strDirInNewVersion,
                        RedirectStandardInput = true,
                        RedirectStandardOutput = true,
                        CreateNoWindow = true
                    }
                };
                bool blnIsSuccess = false;
                // A null AppSetting or an unset option selects the combined single-file mode.
                bool blnIsEachDatabaseBackup = (AppSetting?.BackupEachDatabaseSeperately == true) ? true : false;
                // The folder name begins with the current date in year-month-day form. A second
                // run on the same day therefore reuses the folder and replaces that day's archive.
                String strBackupPath = remarks + "\\" + DateTime.Now.ToString("yyyy-MM-dd") + " EvviTo_AllDatabaseBackup";
                String strBackupPathZip = remarks + "\\" + DateTime.Now.ToString("yyyy-MM-dd") + " EvviTo_AllDatabaseBackup.zip";
                if (!Directory.Exists(strBackupPath))
                {
                    Directory.CreateDirectory(strBackupPath);
                }
                // ZipFile.CreateFromDirectory throws if the destination file exists, so a same-day
                // archive is removed first.
                if (File.Exists(strBackupPathZip))
                {
                    File.Delete(strBackupPathZip);
                }
                string port;
                string user;
                string password;
                string host = "";
                port = "";
                user = "";
                password = "";
                String fileName = "";
                string DatabasePath = "";
                string zipPath = "";
                // Collects the quoted, space-separated database names for the single mysqldump
                // call in combined mode.
                StringBuilder complete = new StringBuilder();
                if (blnIsEachDatabaseBackup)
                {
                    bool blnIsWarning = false;
                    foreach (DBSetting.DbConfig dbConfig in dbSetting.dbConfigs.Where(x => x.IsCloudHosted == false && x.ExcludeFromBackup == false && (x.DBHost.ToUpper() == "LOCALHOST" || x.DBHost.ToUpper() == "127.0.0.1" || x.DBHost.ToUpper() == Environment.MachineName.ToUpper() || Program.blnClientInstallation == false)))
                    {
                        DatabasePath = string.Format("{0}\\{1}", strBackupPath, dbConfig.DBName);
                        // Each database's archive sits beside its own subfolder, so zipping the
                        // subfolder never includes the archive itself.
                        zipPath = string.Format("{0}\\{1}.zip", strBackupPath, dbConfig.DBName);
                        if (!Directory.Exists(DatabasePath))
                        {
                            Directory.CreateDirectory(DatabasePath);
                        }
                        if (File.Exists(zipPath))
                        {
                            File.Delete(zipPath);
                        }


                        fileName = string.Format("{0}\\EvviTo_{1}_Backup.sql", DatabasePath, dbConfig.DBName);
                        if (File.Exists(fileName))
                        {
                            File.Delete(fileName);
                        }

                        // Port, user and password are taken from each selected entry in turn, so
                        // every database is dumped with its own settings.
                        port = "";
                        user = "";
                        password = "";
                        if (String.IsNullOrEmpty(port))
                        {
                            // The 3306 default applies only when the entry's Port is null; an
                            // empty Port stays empty and is passed as an empty --port value.
                            port = dbConfig?.Port ?? "3306";
                        }
                        if (String.IsNullOrEmpty(user))
                        {
                            user = dbConfig?.DBUserID ?? "";
                        }
                        if (String.IsNullOrEmpty(password))
                        {
                            password = dbConfig?.DBPassword ?? "";
                        }
                        String fn;
                        // Both branches build the same command and differ only in whether the port
                        // is quoted. A nonzero exit code raises the size warning, but the loop
                        // continues with the next database.
                        if (port == "33061")
                        {
                            fn = "--user=" + QuoteArgument(user) + " --password=" + QuoteArgument(password) + " --host=" + QuoteArgument(dbConfig.DBHost) + " --port=" + "33061" + " --single-transaction --quick --databases " + QuoteArgument(dbConfig.DBName.Trim()) + " --result-file=\"" + fileName + "\"";
                            p.StartInfo.Arguments = fn;
                            p.Start();
                            StreamWriter s = p.StandardInput;
                            StreamReader r = p.StandardOutput;
                            s.Close();
                            p.WaitForExit();
                            if (p.ExitCode != 0)
                            {
                                blnIsWarning = true;
                            }
                            p.Close();
                            blnIsSuccess = true;
                        }
                        else
                        {
                            fn = "--user=" + QuoteArgument(user) + " --password=" + QuoteArgument(password) + " --host=" + QuoteArgument(dbConfig.DBHost) + " --port=" + QuoteArgument(port) + " --single-transaction --quick --databases " + QuoteArgument(dbConfig.DBName.Trim()) + " --result-file=\"" + fileName + "\"";
                            p.StartInfo.Arguments = fn;
                            p.Start();
                            StreamWriter s = p.StandardInput;
                            StreamReader r = p.StandardOutput;
                            s.Close();
                            p.WaitForExit();
                            if (p.ExitCode != 0)
                            {
                                blnIsWarning = true;
                            }
                            p.Close();
                            blnIsSuccess = true;
                        }
                        ZipFile.CreateFromDirectory(DatabasePath, zipPath);
                        Task.Delay(2000);
                        if (File.Exists(zipPath))
                        {
                            // The subfolder with the .sql file is removed only once the archive
                            // exists, leaving one zip per database inside the dated folder.
                            Directory.Delete(DatabasePath, true);
                        }
                        try
                        {
                            // Integer division in kilobytes: an archive of 10239 bytes gives 9 and
                            // triggers the warning, while 10240 bytes gives 10 and does not.
                            if (new FileInfo(zipPath).Length / 1024 < 10)
                            {
                                blnIsWarning = true;
                            }
                        }
                        catch
                        {

                        }
                    }
                    // In this mode the dated folder itself is not zipped; the message points at
                    // the folder that holds the per-database archives.
                    if (blnIsWarning)
                    {
                        MessageBox.Show(String.Format("Database Backup at {0}.{1}" + "Your EvviTo one of database backup size is below 10KB. Your backup is not proper contact EvviTo Support Team." + "", strBackupPath, System.Environment.NewLine));
                    }
                    else
                    {
                        MessageBox.Show("Database Backup at " + strBackupPath);
                    }
                }
                else
                {
                    complete = new StringBuilder();
                    fileName = string.Format("{0}\\EvviTo_AllDatabaseBackup.sql", strBackupPath);
                    if (File.Exists(fileName))
                    {
                        File.Delete(fileName);
                    }
                    foreach (DBSetting.DbConfig dbConfig in dbSetting.dbConfigs.Where(x => x.IsCloudHosted == false && x.ExcludeFromBackup == false && (x.DBHost.ToUpper() == "LOCALHOST" || x.DBHost.ToUpper() == "127.0.0.1" || x.DBHost.ToUpper() == Environment.MachineName.ToUpper() || Program.blnClientInstallation == false)))
                    {
                        // These values are not reset inside the loop, so they are filled from the
                        // first selected entry only. For example, with entries on ports 3306 and
                        // 3307, both databases are dumped through port 3306. Later entries
                        // contribute just their names.
                        if (String.IsNullOrEmpty(port))
                        {
                            port = dbConfig?.Port ?? "3306";
                        }
                        if (String.IsNullOrEmpty(user))
                        {
                            user = dbConfig?.DBUserID ?? "";
                        }
                        if (String.IsNullOrEmpty(password))
                        {
                            password = dbConfig?.DBPassword ?? "";
                        }
                        if (String.IsNullOrEmpty(host))
                        {
                            host = dbConfig.DBHost;
                        }
                        complete.Append(QuoteArgument(dbConfig.DBName.Trim()) + " ");
                    }
                    if (port == "33061")
                    {
                        String fn = "--user=" + QuoteArgument(user) + " --password=" + QuoteArgument(password) + " --host=" + QuoteArgument(host) + " --port=" + "33061" + " --single-transaction --quick --databases " + complete.ToString().Trim() + " --result-file=\"" + fileName + "\"";
                        p.StartInfo.Arguments = fn;
                        p.Start();
                        StreamWriter s = p.StandardInput;
                        StreamReader r = p.StandardOutput;
                        s.Close();
                        p.WaitForExit();
                        if (p.ExitCode != 0)
                        {
                            // The exception skips zipping and goes to the outer handler, which
                            // shows it only in manual mode. Application.Exit still runs
                            // afterwards.
                            throw new Exception("mysqldump exited with code " + p.ExitCode);
                        }
                        p.Close();
                        blnIsSuccess = true;
                    }
                    else
                    {
                        String fn = "--user=" + QuoteArgument(user) + " --password=" + QuoteArgument(password) + " --host=" + QuoteArgument(host) + " --port=" + QuoteArgument(port) + " --single-transaction --quick --databases " + complete.ToString().Trim() + " --result-file=\"" + fileName + "\"";
                        p.StartInfo.Arguments = fn;
                        p.Start();
                        StreamWriter s = p.StandardInput;
                        StreamReader r = p.StandardOutput;
                        s.Close();
                        p.WaitForExit();
                        if (p.ExitCode != 0)
                        {
                            throw new Exception("mysqldump exited with code " + p.ExitCode);
                        }
                        p.Close();
                        blnIsSuccess = true;
                    }
                    // Zips the whole dated folder into the archive beside it. The folder is then
                    // deleted only if that archive was written.
                    ZipFile.CreateFromDirectory(strBackupPath, strBackupPathZip);
                    if (File.Exists(strBackupPathZip))
                    {
                        Directory.Delete(strBackupPath, true);
                    }
                    if ((blnIsSuccess))
                    {
                        MessageBox.Show("Database Backup at " + strBackupPath);
                    }
                }

            }
            catch (Exception ex)
            {
                // In automatic mode failures produce no dialog at all.
                if (IsManuallyBackup == true)
                {
                    MessageBox.Show("EvviToBackup : Error" + ex.Message);
                }
            }
            Cursor.Current = Cursors.Default;
            // Reached after success or a caught failure, so the program ends after one backup
            // pass.
            Application.Exit();
        }
    }
}
