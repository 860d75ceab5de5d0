/*
 * Loads the database settings from the program folder and lists the configured databases. Its mode
 * is chosen by the first command-line argument. With DBUpdate it runs the schema update for every
 * database on a background task and shuts the process down with exit code 0 on success, or 1 on
 * failure or missing settings. With no argument it stays open as a restore screen, where the user
 * picks a database and a backup zip. The DBSetting read on Loaded is reused by the restore click,
 * and the restore panel stays disabled when no settings were found.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace JalneLin
{
    /// <summary>
    /// Started by EvviTo as "JalneLin.exe DBUpdate" it updates every database and exits; started
    /// with no argument it is the restore screen. The work itself is in DBTools.
    /// </summary>
    public partial class GSTUpdate : Window
    {
        /// <summary>
        /// Set once in Window_Loaded. btnRestore_Click looks up the selected database's
        /// configuration in it, so it is only used after Loaded has found settings.
        /// </summary>
        DBSetting dbSetting;

        public GSTUpdate()
        {
            InitializeComponent();
        }

        private async void Window_Loaded(object sender, RoutedEventArgs e)
        {
            dbSetting = DBTools.LoadDBSetting(AppDomain.CurrentDomain.BaseDirectory);
            // Without settings nothing can be listed or updated, so the restore panel is disabled.
            // In update mode the process also ends with exit code 1, so the waiting caller sees a
            // failure instead of a window that never closes.
            if (dbSetting == null)
            {
                txtStatus.Text = "Database Settings file not found. Please Create Settings from EvviTo => Settings.";
                pnlRestore.IsEnabled = false;
                if (IsDBUpdate())
                {
                    Application.Current.Shutdown(1);
                }
                return;
            }
            lstDatabases.ItemsSource = DBTools.GetDBConnections(dbSetting);

            if (IsDBUpdate())
            {
                // EvviTo waits for this process, so it ends on failure too, without a message box.
                pnlRestore.IsEnabled = false;
                int exitCode = 0;
                try
                {
                    string schemaDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DBSchema");
                    // The update runs off the UI thread. Its progress callback goes through
                    // Dispatcher.Invoke because txtStatus may only be touched on the UI thread.
                    // Schema files are taken from the DBSchema folder beside the executable.
                    await Task.Run(() => DBTools.UpdateAllDatabases(dbSetting, schemaDirectory, s => Dispatcher.Invoke(() => txtStatus.Text = s)));
                }
                catch (Exception ex)
                {
                    txtStatus.Text = ex.Message;
                    exitCode = 1;
                }
                // Reached after both success and failure, so update mode always ends the process
                // itself. An exception message is only visible for the moment before shutdown.
                Application.Current.Shutdown(exitCode);
            }
        }

        static bool IsDBUpdate()
        {
            string[] args = Environment.GetCommandLineArgs();
            // GetCommandLineArgs puts the executable path at index 0, so the first real argument
            // is args[1]. The match is exact and case-sensitive, so "dbupdate" opens the restore
            // screen.
            return args.Length > 1 && args[1] == "DBUpdate";
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog { Filter = "Backup zip (*.zip)|*.zip" };
            if (dlg.ShowDialog(this) == true)
            {
                txtBackupZip.Text = dlg.FileName;
            }
        }

        private async void btnRestore_Click(object sender, RoutedEventArgs e)
        {
            ListDBConnection selected = lstDatabases.SelectedItem as ListDBConnection;
            // File.Exists is false for an empty text box as well as a missing file. One check
            // therefore covers both before the confirmation is shown.
            if (selected == null || !File.Exists(txtBackupZip.Text))
            {
                txtStatus.Text = "Select a database and a backup zip.";
                return;
            }
            if (MessageBox.Show(this, "Restore " + selected.DBName + " from " + txtBackupZip.Text + "? Its tables in the backup will be replaced.", "JalneLin", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
            {
                return;
            }
            // Matched by DBName against the same settings the list was built from. First needs a
            // configuration with that name to exist.
            DBSetting.DbConfig dbConfig = dbSetting.dbConfigs.First(x => x.DBName == selected.DBName);
            // Read here on the UI thread, because the background task below cannot read the text
            // box. The captured copy also stays fixed if the box is edited during the restore.
            string zipPath = txtBackupZip.Text;
            // Disabled for the length of the restore so a second restore can't start. It is
            // re-enabled after the try whatever the outcome.
            pnlRestore.IsEnabled = false;
            txtStatus.Text = "Restoring " + selected.DBName + "...";
            try
            {
                await Task.Run(() => DBTools.RestoreDatabase(dbConfig, zipPath));
                txtStatus.Text = selected.DBName + " restored.";
            }
            catch (Exception ex)
            {
                txtStatus.Text = "Restore failed: " + ex.Message;
            }
            pnlRestore.IsEnabled = true;
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
