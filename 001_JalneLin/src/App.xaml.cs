/*
 * Registers the Syncfusion license at startup, then shuts down when another process with this name
 * is already running.
 */
using Syncfusion.Licensing;
using System.Diagnostics;
using System.Linq;
using System.Windows;

namespace JalneLin
{
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            SyncfusionLicenseProvider.RegisterLicense("YOUR-SYNCFUSION-LICENSE-KEY");
            base.OnStartup(e);

            // The count includes the current process, so more than one means another instance
            // exists.
            if (Process.GetProcessesByName("JalneLin").Count() > 1)
            {
                // Process is already running. Exit the program.
                Current.Shutdown();
            }
        }
    }
}
