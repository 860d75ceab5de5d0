/*
 * Runs a one-shot MySQL backup and then exits the application. On load the form calls
 * BackupAllDatabase, which takes its mode from the first command-line argument. It reads the
 * install type from the registry and loads AppSetting.json and DbSetting.json into the shared
 * fields. It then picks a mysqldump folder, dumps the selected local databases into a dated folder
 * under AutoBackupPath and zips the result. Finally it reports through a message box and calls
 * Application.Exit. QuoteArgument builds the quoted user, password and file arguments.
 * BackupAllDatabaseOld repeats the single-dump path as a separate method.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace EvviToBackup
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Replaced wholesale by the deserialized DbSetting.json. This empty instance has a null
        /// dbConfigs, so if loading throws, the later dbConfigs access throws and the outer catch
        /// handles it.
        /// </summary>
        DBSetting dbSetting = new DBSetting();
        /// <summary>
        /// Starts as defaults and is replaced when AppSetting.json is found; if reading or parsing
        /// that file throws, the previous value stays.
        /// </summary>
        APPSetting AppSetting = new APPSetting();
        /// <summary>
        /// Set by ReadInstallationType; when true, the database filter keeps only configs whose
        /// host names this machine.
        /// </summary>
        bool blnClientInstallation = false;

        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// GetCommandLineArgs puts the program path at index 0, so args[1] is the first user
        /// argument. Exactly "DBBackup" runs in automatic mode (IsManuallyBackup false); any other
        /// argument, or none, runs in manual mode. Backup errors are handled inside
        /// BackupAllDatabase, because its Task is not awaited here.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            var args = Environment.GetCommandLineArgs();
            if (args.Length > 1)
            {
                if (args[1] == "DBBackup")
                { 
                    try
                    {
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
                        BackupAllDatabase(true);
                    }
                    catch
                    {

                    }
                }
            }
            else
            {
                try
                {
                    BackupAllDatabase(true);
                }
                catch
                {

                }                
            }
        }

        /// <summary>
        /// Sets blnClientInstallation when the current user's registry key for the app holds an
        /// InstallationType whose string form is "2". A missing key or value, any other value, or a
        /// registry error leaves the flag false.
        /// </summary>
        private void ReadInstallationType()
        {
            try
            {
                RegistryKey rgKeyHKCU = Registry.CurrentUser.OpenSubKey("Software\\JalviDex\\EvviTo");

                if (rgKeyHKCU != null)
                {
                    object objInstallationType = rgKeyHKCU.GetValue("InstallationType");
                    if (objInstallationType != null)
                    {
                        string strInstallationType = objInstallationType.ToString();
                        if (strInstallationType == "2")
                        {
                            blnClientInstallation = true;
                        }

                    }
                }

            }
            catch
            {

            }

        }

        /// <summary>
        /// Wraps a value in double quotes so the Windows command-line parser passes it to mysqldump
        /// as one argument with its characters unchanged. Null and empty both give "", which still
        /// counts as an explicit empty argument.
        /// </summary>
        private static string QuoteArgument(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return "\"\"";
            }
            StringBuilder quoted = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char c in value)
            {
                // Backslashes are held back and counted, because how many to write depends on the
                // character that follows them.
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                if (c == '"')
                {
                    // Before a quote, the pending backslashes are doubled and one more escapes the
                    // quote itself. Example: a\"b has one pending backslash, so 1*2+1 = 3 are
                    // written and the result is "a\\\"b".
                    quoted.Append('\\', backslashes * 2 + 1);
                }
                else
                {
                    // Before any other character, backslashes are literal and are copied
                    // unchanged, so C:\dir\file keeps single separators.
                    quoted.Append('\\', backslashes);
                }
                backslashes = 0;
                quoted.Append(c);
            }
            // Trailing backslashes are doubled so the closing quote isn't read as escaped.
            // Example: C:\dir\ becomes "C:\dir\\".
            quoted.Append('\\', backslashes * 2);
            quoted.Append('"');
            return quoted.ToString();
        }

        /// <summary>
        /// Does the whole run: settings, one or more mysqldump runs, zipping, a result message and
        /// Application.Exit. IsManuallyBackup false demands AutoBackupPath and suppresses the error
        /// message box; true lets an empty path fall through and shows errors. The two early
        /// returns (no DbSetting.json, no path in automatic mode) skip the cursor reset and
        /// Application.Exit at the end, so the form stays open after their message.
        /// </summary>
        public async Task BackupAllDatabase(bool IsManuallyBackup)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // The short await lets Form1_Load return so the form can finish showing its
                // waiting label. The rest of the method then runs as a continuation on the UI
                // thread.
                await Task.Delay(100);
                #region Load App Setting
                string AppSettingPath = "AppSetting.json";
                try
                {
                    // Called first so the client flag is known before the database filter below;
                    // its own catch keeps registry errors from stopping settings loading.
                    ReadInstallationType();
                    // Lookup order: Settings\AppSetting.json under the application base directory,
                    // then AppSetting.json relative to the current working directory, else all
                    // defaults.
                    if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "Settings\\" + AppSettingPath))
                    {
                        string data = File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "Settings\\" + AppSettingPath);
                        AppSetting = JsonConvert.DeserializeObject<APPSetting>(data);
                    }
                    else if (File.Exists(AppSettingPath))
                    {
                        string data = File.ReadAllText(AppSettingPath);
                        AppSetting = JsonConvert.DeserializeObject<APPSetting>(data);
                    }
                    else
                    {
                        AppSetting = new APPSetting();
                    }
                }
                catch (Exception ExpAppSetting)
                {
                    
                }

                #endregion            
                #region Get DB Setting
                try
                {
                    string DbPath = "DbSetting.json";
                    // Same two-place lookup as the app settings, except that finding no file at
                    // all ends the run here with a message.
                    if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "Settings\\" + DbPath))
                    {
                        string data = File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "Settings\\" + DbPath);
                        dbSetting = JsonConvert.DeserializeObject<DBSetting>(data);
                    }
                    else if (File.Exists(DbPath))
                    {
                        string data = File.ReadAllText(DbPath);
                        dbSetting = JsonConvert.DeserializeObject<DBSetting>(data);
                    }
                    else
                    {

                        MessageBox.Show("Database Settings file not found. Please Create Settings from EvviTo => Settings.");
                        Cursor.Current = Cursors.Default;
                        return;
                    }
                }
                catch
                {

                }
                #endregion
                #region Backup Full Database
                // Automatic runs need a target folder. In manual mode an empty or null path is not
                // stopped here; Directory.CreateDirectory below then throws and the outer catch
                // shows the error.
                if (string.IsNullOrEmpty(AppSetting.AutoBackupPath) && IsManuallyBackup == false)
                {
                    MessageBox.Show("Database Auto Backup Path not given App Setting");
                    Cursor.Current = Cursors.Default;
                    return;
                }
                
                #region Data Backup Ready
                string BackupPath = "";
                BackupPath = AppSetting.AutoBackupPath;
                if (!Directory.Exists(BackupPath))
                {
                    Directory.CreateDirectory(BackupPath);
                }

                #endregion

                ProcessStartInfo cmdInfo = new ProcessStartInfo();
                string mySQLPath = AppDomain.CurrentDomain.BaseDirectory + "TPMySQL\\bin";
                string mySqlBinFolder = "";
                // The first configured database's port, taken before any filtering, decides which
                // mysqldump runs. Port 33061 selects TPMySQL\bin under the application directory.
                // Any other port selects the MySQL Server 5.7 bin folder, or the 8.0 one when 5.7
                // is absent, without checking that 8.0 exists. An empty dbConfigs makes
                // FirstOrDefault return null, so this line throws.
                if (dbSetting.dbConfigs.FirstOrDefault().Port == "33061")
                {
                    mySqlBinFolder = mySQLPath + "\\";
                }
                else
                {
                    mySQLPath = @"C:\Program Files\MySQL\MySQL Server 5.7\bin";
                    if (!Directory.Exists(mySQLPath))
                    {
                        mySQLPath = @"C:\Program Files\MySQL\MySQL Server 8.0\bin";
                    }
                    mySqlBinFolder = mySQLPath + "\\";
                }

                // One Process object serves every dump. Close after WaitForExit releases the
                // finished process so Start can run again with new Arguments. The dump is written
                // through --result-file rather than read from the redirected output.
                Process p = new Process();
                p.StartInfo = new ProcessStartInfo
                {
                    FileName = mySQLPath + "\\mysqldump.exe",
                    UseShellExecute = false,
                    WorkingDirectory = mySqlBinFolder,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    CreateNoWindow = true
                };
                bool blnDumpSuccess = false;
                // One folder and zip per calendar day. Example: a backup path of D:\B on
                // 2024-03-05 gives D:\B\2024-03-05 EvviTo_AllDatabaseBackup.
                string Path = BackupPath + "\\" + DateTime.Now.ToString("yyyy-MM-dd") + " EvviTo_AllDatabaseBackup";
                // The combined-mode zip sits next to the dated folder, not inside it; per-database
                // mode reassigns this inside the loop.
                string ZipFilePath = BackupPath + "\\" + DateTime.Now.ToString("yyyy-MM-dd") + " EvviTo_AllDatabaseBackup.zip";
                if (!Directory.Exists(Path))
                {
                    Directory.CreateDirectory(Path);
                }
                string Port = "";
                string DBUserID = "";
                string DBPassword = "";
                string eBillDBBackupPath = "";
                string DBBackupPath = "";
                string DumpCMD;
                StringBuilder sb = new StringBuilder();
                // Per-database mode gives each selected database its own subfolder, .sql file and
                // zip inside the dated folder, and keeps the dated folder itself.
                if (AppSetting?.BackupEachDatabaseSeperately == true)
                {
                    bool SmallFilePresent = false;

                    foreach (var x in dbSetting.dbConfigs.Where(x => x.IsCloudHosted == false && (x.DBHost.ToUpper() == "LOCALHOST" || x.DBHost.ToUpper() == "127.0.0.1" || x.DBHost.ToUpper() == Environment.MachineName.ToUpper() || blnClientInstallation == false)))
                    {
                        // Example: DBName sales gives <dated
                        // folder>\sales\EvviTo_sales_Backup.sql, zipped to <dated
                        // folder>\sales.zip.
                        DBBackupPath = $"{Path}\\{x.DBName}";
                        ZipFilePath = $"{Path}\\{x.DBName}.zip";
                        if (!Directory.Exists(DBBackupPath))
                        {
                            Directory.CreateDirectory(DBBackupPath);
                        }
                        // ZipFile.CreateFromDirectory throws if the destination file exists, so a
                        // zip from an earlier run on the same day is removed first.
                        if (File.Exists(ZipFilePath))
                        {
                            File.Delete(ZipFilePath);

                        }
                        eBillDBBackupPath = $"{DBBackupPath}\\EvviTo_{x.DBName}_Backup.sql";
                        if (File.Exists(eBillDBBackupPath))
                        {
                            File.Delete(eBillDBBackupPath);

                        }


                        #region Backup Client DB

                        // Port, user and password come from the first selected config that
                        // supplies a non-empty value, and then stick for every later database.
                        // Example: configs on ports 3307 and 3306 are both dumped with
                        // --port=3307. A null Port falls back to 3306.
                        if (string.IsNullOrEmpty(Port))
                        {
                            Port = x?.Port ?? "3306";
                        }
                        if (string.IsNullOrEmpty(DBUserID))
                        {
                            DBUserID = x?.DBUserID ?? "";

                        }
                        if (string.IsNullOrEmpty(DBPassword))
                        {
                            DBPassword = x?.DBPassword ?? "";
                        }
                        #endregion
                        // Both branches build the same options; this one writes the port
                        // literally. --single-transaction dumps InnoDB tables from one consistent
                        // snapshot, --quick streams rows instead of buffering whole tables, and
                        // --databases adds CREATE DATABASE and USE statements so the file restores
                        // under the same name.
                        if (Port == "33061")
                        {
                            DumpCMD = "--user=" + QuoteArgument(DBUserID)
                                    + " --password=" + QuoteArgument(DBPassword) + " --port=33061"
                                    + " --single-transaction --quick --databases " + QuoteArgument(x.DBName.Trim()) + " --result-file=" + QuoteArgument(eBillDBBackupPath);
                            p.StartInfo.Arguments = DumpCMD;
                            p.Start();
                            // The dump must finish before zipping, or the zip would capture a
                            // partial .sql file.
                            p.WaitForExit();
                            p.Close();
                            blnDumpSuccess = true;

                        }
                        else
                        {

                            DumpCMD = "--user=" + QuoteArgument(DBUserID)
                                    + " --password=" + QuoteArgument(DBPassword)
                                    + " --port=" + QuoteArgument(Port)
                                    + " --single-transaction --quick --databases " + QuoteArgument(x.DBName.Trim()) + " --result-file=" + QuoteArgument(eBillDBBackupPath);
                            p.StartInfo.Arguments = DumpCMD;
                            p.Start();
                            p.WaitForExit();
                            p.Close();
                            blnDumpSuccess = true;
                        }
                        // Zips the subfolder, which holds just this database's .sql file.
                        System.IO.Compression.ZipFile.CreateFromDirectory(DBBackupPath, ZipFilePath);
                        await Task.Delay(2000);

                        // After a two-second wait, the raw subfolder is deleted only when the zip
                        // is present, so the .sql file survives if no zip was written.
                        if (File.Exists(ZipFilePath))
                        {
                            Directory.Delete(DBBackupPath, true);
                        }
                        try
                        {

                            // Size in whole kilobytes by integer division, so under 10 means under
                            // 10240 bytes. Example: 10239 bytes gives 9 and is flagged, while
                            // 10240 gives 10 and is not. A failure to read the size is ignored.
                            long length = new System.IO.FileInfo(ZipFilePath).Length / 1024;
                            if (length < 10)
                            {
                                SmallFilePresent = true;
                            }
                        }
                        catch
                        {

                        }
                    }
                    // A single undersized zip is enough for the warning, and it is shown in
                    // automatic mode too.
                    if (SmallFilePresent)
                    {
                        MessageBox.Show($"Database Backup at {Path}{Environment.NewLine}." +
                             $"Your EvviTo one of database backup size is below 10KB. Your backup is not proper contact EvviTo Support Team.");
                    }
                    else
                    {
                        MessageBox.Show("Database Backup at " + Path); ;
                    }
                    
                }
                else
                {
                    // Combined mode puts every selected database into one .sql file inside the
                    // dated folder, then zips that folder beside itself and deletes it.
                    sb = new StringBuilder();
                    eBillDBBackupPath = $"{Path}\\EvviTo_AllDatabaseBackup.sql";
                    if (File.Exists(ZipFilePath))
                    {
                        File.Delete(ZipFilePath);
                    }
                    if (File.Exists(eBillDBBackupPath))
                    {
                        File.Delete(eBillDBBackupPath);
                    }

                    // Same filter and credential rule as per-database mode; here the loop only
                    // gathers names.
                    foreach (var x in dbSetting.dbConfigs.Where(x => x.IsCloudHosted == false && (x.DBHost.ToUpper() == "LOCALHOST" || x.DBHost.ToUpper() == "127.0.0.1" || x.DBHost.ToUpper() == Environment.MachineName.ToUpper() || blnClientInstallation == false)))
                    {

                        #region Backup Client DB

                        if (string.IsNullOrEmpty(Port))
                        {
                            Port = x?.Port ?? "3306";
                        }
                        if (string.IsNullOrEmpty(DBUserID))
                        {
                            DBUserID = x?.DBUserID ?? "";

                        }
                        if (string.IsNullOrEmpty(DBPassword))
                        {
                            DBPassword = x?.DBPassword ?? "";
                        }
                        #endregion

                        // Names are space-separated and inserted unquoted. Example: sales and
                        // stock give --databases sales stock once the trailing space is trimmed.
                        sb.Append(x.DBName).Append(" ");




                    }
                    if (Port == "33061")
                    {
                        DumpCMD = "--user=" + QuoteArgument(DBUserID)
                                    + " --password=" + QuoteArgument(DBPassword) + " --port=33061"
                                    + " --single-transaction --quick --databases " + sb.ToString().Trim() + " --result-file=" + QuoteArgument(eBillDBBackupPath);
                        p.StartInfo.Arguments = DumpCMD;
                        p.Start();
                        p.WaitForExit();
                        p.Close();
                        blnDumpSuccess = true;

                    }
                    else
                    {

                        DumpCMD = "--user=" + QuoteArgument(DBUserID)
                                    + " --password=" + QuoteArgument(DBPassword)
                                    + " --port=" + QuoteArgument(Port)
                                    + " --single-transaction --quick --databases " + sb.ToString().Trim() + " --result-file=" + QuoteArgument(eBillDBBackupPath);
                        p.StartInfo.Arguments = DumpCMD;
                        p.Start();
                        p.WaitForExit();
                        p.Close();
                        blnDumpSuccess = true;
                    }
                    // The whole dated folder is zipped, so anything else left in it goes into the
                    // zip too. After a ten-second wait the folder is deleted if the zip exists.
                    System.IO.Compression.ZipFile.CreateFromDirectory(Path, ZipFilePath);
                    await Task.Delay(10000);
                    if (File.Exists(ZipFilePath))
                    {
                        Directory.Delete(Path, true);
                    }
                    // blnDumpSuccess is true whenever mysqldump ran to exit, whatever its exit
                    // code.
                    if (blnDumpSuccess)
                    {
                        MessageBox.Show("Database Backup at " + Path);
                    }
                    
                }
                #endregion               
            }
            catch (Exception EX)
            {
                // Errors are reported only in manual mode; an automatic run exits silently.
                if (IsManuallyBackup == true)
                {
                    MessageBox.Show("EvviToBackup : Error" + EX.Message);
                }
            }

            // Reached after success or a caught error, so in these cases the waiting form closes
            // and the process ends.
            Cursor.Current = Cursors.Default;
            Application.Exit();
        }

        /// <summary>
        /// Follows the combined branch of BackupAllDatabase without the
        /// BackupEachDatabaseSeperately choice and without waiting between zipping and deleting the
        /// folder. Its two early returns also skip Application.Exit.
        /// </summary>
        public async Task BackupAllDatabaseOld(bool IsManuallyBackup)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                await Task.Delay(100);
                #region Load App Setting
                string AppSettingPath = "AppSetting.json";
                try
                {
                    ReadInstallationType();
                    if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "Settings\\" + AppSettingPath))
                    {
                        string data = File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "Settings\\" + AppSettingPath);
                        AppSetting = JsonConvert.DeserializeObject<APPSetting>(data);
                    }
                    else if (File.Exists(AppSettingPath))
                    {
                        string data = File.ReadAllText(AppSettingPath);
                        AppSetting = JsonConvert.DeserializeObject<APPSetting>(data);
                    }
                    else
                    {
                        AppSetting = new APPSetting();
                    }
                }
                catch (Exception)
                {

                }
                #endregion
                #region Get DB Setting
                try
                {
                    string DbPath = "DbSetting.json";
                    if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "Settings\\" + DbPath))
                    {
                        string data = File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "Settings\\" + DbPath);
                        dbSetting = JsonConvert.DeserializeObject<DBSetting>(data);
                    }
                    else if (File.Exists(DbPath))
                    {
                        string data = File.ReadAllText(DbPath);
                        dbSetting = JsonConvert.DeserializeObject<DBSetting>(data);
                    }
                    else
                    {
                        MessageBox.Show("Database Settings file not found. Please Create Settings from EvviTo => Settings.");
                        Cursor.Current = Cursors.Default;
                        return;
                    }
                }
                catch
                {

                }
                #endregion
                #region Backup Full Database
                if (string.IsNullOrEmpty(AppSetting.AutoBackupPath) && IsManuallyBackup == false)
                {
                    MessageBox.Show("Database Auto Backup Path not given App Setting");
                    Cursor.Current = Cursors.Default;
                    return;
                }

                string BackupPath = AppSetting.AutoBackupPath;
                if (!Directory.Exists(BackupPath))
                {
                    Directory.CreateDirectory(BackupPath);
                }

                string mySQLPath = AppDomain.CurrentDomain.BaseDirectory + "TPMySQL\\bin";
                string mySqlBinFolder = "";
                // As in BackupAllDatabase, the first config's port picks the mysqldump folder, and
                // an empty list throws here.
                if (dbSetting.dbConfigs.FirstOrDefault().Port == "33061")
                {
                    mySqlBinFolder = mySQLPath + "\\";
                }
                else
                {
                    mySQLPath = @"C:\Program Files\MySQL\MySQL Server 5.7\bin";
                    if (!Directory.Exists(mySQLPath))
                    {
                        mySQLPath = @"C:\Program Files\MySQL\MySQL Server 8.0\bin";
                    }
                    mySqlBinFolder = mySQLPath + "\\";
                }

                Process p = new Process();
                p.StartInfo = new ProcessStartInfo
                {
                    FileName = mySQLPath + "\\mysqldump.exe",
                    UseShellExecute = false,
                    WorkingDirectory = mySqlBinFolder,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    CreateNoWindow = true
                };
                bool blnDumpSuccess = false;
                string Port = "";
                string DBUserID = "";
                string DBPassword = "";
                string DumpCMD;
                StringBuilder sb = new StringBuilder();
                string Path = BackupPath + "\\" + DateTime.Now.ToString("yyyy-MM-dd") + " EvviTo_AllDatabaseBackup";
                string ZipFilePath = BackupPath + "\\" + DateTime.Now.ToString("yyyy-MM-dd") + " EvviTo_AllDatabaseBackup.zip";
                if (!Directory.Exists(Path))
                {
                    Directory.CreateDirectory(Path);
                }
                string eBillDBBackupPath = Path + "\\EvviTo_AllDatabaseBackup.sql";
                // The old zip and .sql file are removed first, because CreateFromDirectory refuses
                // an existing destination and the dump should start from a fresh file.
                if (File.Exists(ZipFilePath))
                {
                    File.Delete(ZipFilePath);
                }
                if (File.Exists(eBillDBBackupPath))
                {
                    File.Delete(eBillDBBackupPath);
                }

                // Credentials stick from the first selected config that supplies them, and every
                // selected name is gathered for one dump.
                foreach (var x in dbSetting.dbConfigs.Where(x => x.IsCloudHosted == false && (x.DBHost.ToUpper() == "LOCALHOST" || x.DBHost.ToUpper() == "127.0.0.1" || x.DBHost.ToUpper() == Environment.MachineName.ToUpper() || blnClientInstallation == false)))
                {
                    if (string.IsNullOrEmpty(Port))
                    {
                        Port = x?.Port ?? "3306";
                    }
                    if (string.IsNullOrEmpty(DBUserID))
                    {
                        DBUserID = x?.DBUserID ?? "";
                    }
                    if (string.IsNullOrEmpty(DBPassword))
                    {
                        DBPassword = x?.DBPassword ?? "";
                    }
                    sb.Append(x.DBName).Append(" ");
                }
                if (Port == "33061")
                {
                    DumpCMD = "--user=" + QuoteArgument(DBUserID)
                            + " --password=" + QuoteArgument(DBPassword) + " --port=33061"
                            + " --single-transaction --quick --databases " + sb.ToString().Trim() + " --result-file=" + QuoteArgument(eBillDBBackupPath);
                    p.StartInfo.Arguments = DumpCMD;
                    p.Start();
                    p.WaitForExit();
                    p.Close();
                    blnDumpSuccess = true;
                }
                else
                {
                    DumpCMD = "--user=" + QuoteArgument(DBUserID)
                            + " --password=" + QuoteArgument(DBPassword)
                            + " --port=" + QuoteArgument(Port)
                            + " --single-transaction --quick --databases " + sb.ToString().Trim() + " --result-file=" + QuoteArgument(eBillDBBackupPath);
                    p.StartInfo.Arguments = DumpCMD;
                    p.Start();
                    p.WaitForExit();
                    p.Close();
                    blnDumpSuccess = true;
                }
                // The dated folder is deleted straight after zipping, only if the zip exists.
                System.IO.Compression.ZipFile.CreateFromDirectory(Path, ZipFilePath);
                if (File.Exists(ZipFilePath))
                {
                    Directory.Delete(Path, true);
                }
                if (blnDumpSuccess)
                {
                    MessageBox.Show("Database Backup at " + Path);
                }
                #endregion
            }
            catch (Exception EX)
            {
                // Manual runs show the error; automatic runs end silently.
                if (IsManuallyBackup == true)
                {
                    MessageBox.Show("EvviToBackup : Error" + EX.Message);
                }
            }

            Cursor.Current = Cursors.Default;
            Application.Exit();
        }
    }
}
