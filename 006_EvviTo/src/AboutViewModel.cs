/*
 * Fills the About screen with product, version, registration and license details taken from App
 * settings and the running assembly, and offers commands for the privacy page and license
 * activation. Field initializers supply the product name, version, contact values and program
 * folder, and the constructor then fills the license fields according to App.LicenseVersion. Every
 * property setter returns early on an equal value, so PropertyChanged fires only on a real change.
 * OpenActivationWindow decides whether OpenRegistrationForm may run, and that method shows the
 * registration dialog modally through Caliburn's window manager.
 */
using Caliburn.Micro;
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using EvviTo.Controls;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;

namespace EvviTo
{
    public class AboutViewModel : Workspace
    {
        public string TPCRN { get => TPCRNContent; set { if (TPCRNContent == value) return; TPCRNContent = value; RaisePropertyChanged(nameof(TPCRN)); } }
        public string ProductName { get => ProductNameContent; set { if (ProductNameContent == value) return; ProductNameContent = value; RaisePropertyChanged(nameof(ProductName)); } }
        public string ProductVersion { get => ProductVersionContent; set { if (ProductVersionContent == value) return; ProductVersionContent = value; RaisePropertyChanged(nameof(ProductVersion)); } }
        public string SiteKey { get => SiteKeyContent; set { if (SiteKeyContent == value) return; SiteKeyContent = value; RaisePropertyChanged(nameof(SiteKey)); } }
        public string RegisteredMobileNo { get => RegisteredMobileNoContent; set { if (RegisteredMobileNoContent == value) return; RegisteredMobileNoContent = value; RaisePropertyChanged(nameof(RegisteredMobileNo)); } }
        public string RegisterEmailID { get => RegisterEmailIDContent; set { if (RegisterEmailIDContent == value) return; RegisterEmailIDContent = value; RaisePropertyChanged(nameof(RegisterEmailID)); } }
        public string License { get => LicenseContent; set { if (LicenseContent == value) return; LicenseContent = value; RaisePropertyChanged(nameof(License)); } }
        public string Location { get => LocationContent; set { if (LocationContent == value) return; LocationContent = value; RaisePropertyChanged(nameof(Location)); } }
        public int TransactionsSupported { get => TransactionsSupportedContent; set { if (TransactionsSupportedContent == value) return; TransactionsSupportedContent = value; RaisePropertyChanged(nameof(TransactionsSupported)); } }
        public string ProgramPath { get => ProgramPathContent; set { if (ProgramPathContent == value) return; ProgramPathContent = value; RaisePropertyChanged(nameof(ProgramPath)); } }
        public string CoDetails { get => CoDetailsContent; set { if (CoDetailsContent == value) return; CoDetailsContent = value; RaisePropertyChanged(nameof(CoDetails)); } }


        string TPCRNContent;
        string ProductNameContent = App.LicenseProduct;
        string ProductVersionContent = ver.Major.ToString() + "." + ver.Minor.ToString() + "." + ver.Build.ToString() + "." + ver.Revision.ToString();
        string SiteKeyContent;
        /// <summary>
        /// Null registration values become empty strings so the view never binds to null, and the
        /// email field below does the same.
        /// </summary>
        string RegisteredMobileNoContent = App.strRegisteredMobileNo ?? "";
        string RegisterEmailIDContent = App.strRegisteredEmailID ?? "";
        string LicenseContent;
        string LocationContent;
        int TransactionsSupportedContent;
        string ProgramPathContent = AppDomain.CurrentDomain.BaseDirectory;
        string CoDetailsContent;
        /// <summary>
        /// This is declared before ver because static initializers run in textual order and ver
        /// reads assembly. The version shown is that of the assembly holding this class.
        /// </summary>
        static Assembly assembly = Assembly.GetExecutingAssembly();
        static Version ver = assembly.GetName().Version;

        private static NLogLogger Logger = new NLogLogger(typeof(AboutViewModel));

        public AboutViewModel()
        {
            try
            {
                Logger.Debug("Entered AboutViewModel Constructor");

                // ProductName already holds App.LicenseProduct from its field initializer, so the
                // text starts with the licensed product name.
                CoDetails = ProductName + " is developed and distributed by \n" +
                    "  Northwind Soft Services \n" +
                    "  'Northwind House', 1 Sample Road, \n" +
                    "  Sample Town - 000000 \n" +
                    "  Ph: (000) 0000000\n" +
                    "  Fax: (000) 0000001 \n" +
                    "  Email : gsp@vendor.example, support@vendor.example \n" +
                    "  All rights are reserved.";

                Logger.Debug("Exited Constructor");

                // Both licensed branches copy the same App values and differ only in the label.
                // For example, LicenseFY "X" on a single-user license shows "F.Y. X - Single
                // User".
                if (App.LicenseVersion == App.LicenseTypes.SingleUser)
                {
                    TPCRN = App.LicenseTPCRN;
                    License = "F.Y. " + App.LicenseFY + " - Single User";
                    // Trim throws if App.LicenseLocation is null. The catch below then logs the
                    // error, and SiteKey and TransactionsSupported keep their defaults.
                    Location = App.LicenseLocation.Trim();
                    SiteKey = App.LicenseSiteKey;
                    TransactionsSupported = App.NumberOfTransactionsSupported;
                }
                else if (App.LicenseVersion == App.LicenseTypes.Multiuser)
                {
                    TPCRN = App.LicenseTPCRN;
                    License = "F.Y. " + App.LicenseFY + " - Multiuser";
                    Location = App.LicenseLocation.Trim();
                    SiteKey = App.LicenseSiteKey;
                    TransactionsSupported = App.NumberOfTransactionsSupported;

                }
                else
                {
                    // Any other license type is shown as the free version, and TPCRN, Location and
                    // SiteKey stay null while TransactionsSupported stays 0.
                    string strExpiredDate = "";
                    using (var db = new MainContext())
                    {
                        var Data = db.dbDataBaseVersion.FirstOrDefault();
                    }
                    if (!string.IsNullOrEmpty(strExpiredDate))
                        License = "Free Version Expired on " + strExpiredDate;
                    else
                        License = "Free Version ";
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, so the view still opens with whatever properties were
                // set before the failure.
                Logger.Error(ex);
            }
        }



        public void PrivacyPolicy()
        {
            try
            {
                Logger.Debug("Entered PrivacyPolicy");
                // Passing the address to explorer.exe lets the shell open it with the default
                // browser. A failure to start is logged, not shown to the user.
                Process.Start("explorer.exe", "https://vendor.example/Policy");
                Logger.Debug("Exited PrivacyPolicy");

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public void OpenActivationWindow()
        {
            try
            {
                // Activation is allowed only on the server installation or when the database is
                // cloud hosted. Other clients get a message box and no dialog.
                if (App.blnServerInstallation || App.IsDatabaseCloudHosted)
                {
                    OpenRegistrationForm();
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("License Activation or Updation can be done only from Server Machine");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public void OpenRegistrationForm()
        {
            // Caliburn's WindowManager sets each entry of this dictionary on the created window as
            // the property of the same name, which gives a centred, fixed-size, borderless window.
            dynamic settings = new System.Dynamic.ExpandoObject();
            settings.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            settings.ResizeMode = System.Windows.ResizeMode.NoResize;
            settings.WindowStyle = System.Windows.WindowStyle.None;
            settings.Title = "EvviTo Authorization";
            IWindowManager windowManager = new WindowManager();
            // ShowDialog blocks until the registration window closes, and the null argument passes
            // no context. This method has no try/catch of its own, so errors reach whoever calls
            // it directly.
            windowManager.ShowDialog(new RegistrationNewViewModel(false), null, settings);

        }




    }
}
