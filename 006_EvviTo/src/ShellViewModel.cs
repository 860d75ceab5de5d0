/*
 * Shell view model that MEF creates, supplying the docking adapter through its importing
 * constructor. It exposes that adapter and a visual style name, both raising change notifications.
 * It also handles application closing: a running JalneLin process vetoes the close. Otherwise the
 * dock layout is saved, and then one of three cases applies: an update-in-progress prompt, a
 * silent launch of JalneLin.exe, or a plain quit confirmation.
 */
using Caliburn.Micro;
using System.ComponentModel.Composition;
using System.ComponentModel;
using System;
using EvviTo.Controls;
using System.Runtime.Serialization.Formatters.Soap;
using System.Windows;

namespace EvviTo
{
    [Export(typeof(ShellViewModel))]
    public class ShellViewModel : PropertyChangedBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Initial style name; the setter raises a change only when a different string is assigned.
        /// </summary>
        private string m_shellvisualstyle = "Office2010Blue";
        private DockingAdapterViewModel _docking;
        [ImportingConstructor]
        public ShellViewModel(DockingAdapterViewModel docking)
        {
            try
            {
                Logger.Debug("Entered Constructor");
                this.Docking = docking;
                Logger.Debug("Exited Constructor");
            }
            catch (Exception ex)
            {
                // Construction errors are logged rather than rethrown, so composition of the shell
                // still completes.
                Logger.Error(ex);
            }
        }
        public DockingAdapterViewModel Docking
        {
            get { return _docking; }
            private set
            {
                // Skips the assignment and the notification when the same adapter is set again,
                // avoiding redundant change events.
                if (object.Equals(_docking, value))
                    return;
                _docking = value;
                this.NotifyOfPropertyChange("Docking");
            }
        }
        public string ShellVisualStyle
        {
            get { return m_shellvisualstyle; }
            set
            {
                if (m_shellvisualstyle == value)
                    return;

                m_shellvisualstyle = value;
                NotifyOfPropertyChange("ShellVisualStyle");
            }
        }

        private static readonly NLogLogger Logger = new NLogLogger(typeof(ShellViewModel));

        public void App_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Any running process with this name cancels the close and returns before the dock
                // layout is saved.
                if (System.Diagnostics.Process.GetProcessesByName("JalneLin").Length > 0)
                {
                    System.Windows.MessageBox.Show("Database Update Activity i.e JalneLin.exe is running in background. It will be automatically closed once activitity is completed. Software will not be allow to close if DBUpdate is running in progress. It is requested to close software after some time.", "EvviTo", MessageBoxButton.OK);
                    e.Cancel = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                // A failure while checking processes is only logged, and closing continues as if
                // none were running.
                Logger.Error(ex);
            }
            // The layout is written to a relative XML path before any prompt, so it is saved even
            // when the user later cancels.
            SoapFormatter soapFormatter = new SoapFormatter();
            DockingAdapterViewModel.AdapterDockingManager.SaveDockState(soapFormatter, Syncfusion.Windows.Shared.StorageFormat.Xml, "Settings\\EnvironmentSettings.xml");


            if (TaxPayerIndexViewModel.IsUpdating == true)
            {
                // The prompt defaults to No, and answering No cancels the close.
                if (System.Windows.MessageBox.Show("Applicatin Auto Update is in Progress. It's strongly recommanded to wait for few minutes before closing application. Do you want to Close Anyway?", "TaxPro Auto Update In Progress", MessageBoxButton.YesNo, MessageBoxImage.Stop, MessageBoxResult.No) == MessageBoxResult.No)
                {
                    e.Cancel = true;
                    return;
                }
            }

            else
            {
                if (Shared.blnRetoreUtility == true)
                {
                    // Clearing the flag first means the utility is launched once; closing then
                    // proceeds without asking.
                    Shared.blnRetoreUtility = false;
                    System.Diagnostics.Process p = new System.Diagnostics.Process();
                    p.StartInfo.FileName = AppDomain.CurrentDomain.BaseDirectory + "JalneLin.exe";
                    p.Start();
                }

                else
                {
                    // This is the ordinary path: a quit confirmation that defaults to No.
                    if (System.Windows.MessageBox.Show("Do you Want to Close EvviTo?", "Quit Application?", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.No)
                    {
                        e.Cancel = true;
                        return;
                    }
                }

            }

        }
    }
}
