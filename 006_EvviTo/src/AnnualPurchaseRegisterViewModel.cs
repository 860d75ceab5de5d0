/*
 * Backs the annual purchase register screen for one taxpayer and financial year. The constructor
 * reads the given TPFormInfo to set license flags, the header and the branch name, opens a
 * TPSession for the taxpayer and then starts loading. Loading builds one context on the selected
 * year's database and one on the master database, then runs UpdateAnnualPurchaseRegisterInfo
 * against the year database. FYChanged repeats only the year-specific part, so FormInfo.SelYear is
 * the state both paths read.
 */
using Caliburn.Micro;
using System;
using System.Diagnostics;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using EvviTo.Controls;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;

namespace EvviTo
{
    class AnnualPurchaseRegisterViewModel : Workspace
    {

        public string BranchName { get => BranchNameContent; set { if (BranchNameContent == value) return; BranchNameContent = value; RaisePropertyChanged(nameof(BranchName)); } }

        /// <summary>
        /// These reference-typed setters compare with Equals, so assigning the same instance raises
        /// no PropertyChanged.
        /// </summary>
        public TPSession tpSession { get => tpSessionContent; set { if (Equals(tpSessionContent, value)) return; tpSessionContent = value; RaisePropertyChanged(nameof(tpSession)); } }

        public AnnualPurchaseRegContext DatabaseContext { get => _DatabaseContext; set { if (Equals(_DatabaseContext, value)) return; _DatabaseContext = value; RaisePropertyChanged(nameof(DatabaseContext)); } }


        public MasterContext SearchTaxPayerDBContext { get => _SearchTaxPayerDBContext; set { if (Equals(_SearchTaxPayerDBContext, value)) return; _SearchTaxPayerDBContext = value; RaisePropertyChanged(nameof(SearchTaxPayerDBContext)); } }



        private static NLogLogger Logger = new NLogLogger(typeof(AnnualPurchaseRegisterViewModel));

        string BranchNameContent;
        TPSession tpSessionContent;
        private AnnualPurchaseRegContext _DatabaseContext;
        private MasterContext _SearchTaxPayerDBContext;

        private bool licenseVersion;
        public bool LicenseVersion
        {
            get { return licenseVersion; }
            set
            {
                if (licenseVersion == value)
                    return;

                licenseVersion = value;
                RaisePropertyChanged(nameof(LicenseVersion));
            }
        }

        private bool isCorporateVersion;
        public bool IsCorporateVersion
        {
            get { return isCorporateVersion; }
            set
            {
                if (isCorporateVersion == value)
                    return;

                isCorporateVersion = value;
                RaisePropertyChanged(nameof(IsCorporateVersion));
            }
        }

        public AnnualPurchaseRegisterViewModel(TPFormInfo tpfInfo)
        {
            try
            {
                Logger.Debug("Entered Constructor");

                FormInfo = tpfInfo;
                // Every license type except DemoExpired sets this flag to true.
                if (App.LicenseVersion != App.LicenseTypes.DemoExpired)
                    LicenseVersion = true;
                else
                    LicenseVersion = false;

                IsCorporateVersion = App.IsCorporateVersion;

                if (FormInfo.TaxPayerName.Length > 10)
                    Header = "Annual Purchase Register - " + FormInfo.TaxPayerName.Substring(0, 10) + "..";
                else
                    Header = "Annual Purchase Register - " + FormInfo.TaxPayerName;

                Header = "Annual Purchase Register - " + FormInfo.TaxPayerName;
                using (var db = new MainContext())
                {
                    // Takes the branch of the first taxpayer row whose TPClientId matches. With no
                    // match, FirstOrDefault yields null, which concatenates as empty and leaves a
                    // single space.
                    BranchName = " " + db.dbTaxPayerInfo.Where(x => x.TPClientId == FormInfo.TaxPayerID).Select(x => x.BranchName).FirstOrDefault();
                }

                tpSession = new TPSession(FormInfo.TaxPayerID);
                // The load method is async void, so the constructor does not wait for it. Its
                // exceptions are caught inside the method itself, not by the catch here.
                LoadAnnualPurchaseRegisterData();
                Logger.Debug("Exited Constructor");

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }


        public async void LoadAnnualPurchaseRegisterData()
        {
            try
            {
                Logger.Debug("Entered LoadAnnualPurchaseRegisterData");
                // Awaiting this short delay hands control back to the caller first, so the
                // database work below runs after the constructor has finished.
                await Task.Delay(10);

                // The connection string comes from the DbSetting entry named by FormInfo.SelYear.
                // If that entry is missing, the lookup throws and the catch logs it, and no
                // context is set.
                DatabaseContext = new AnnualPurchaseRegContext(Shared.GetCnStrFor(FormInfo.SelYear));

                SearchTaxPayerDBContext = new MasterContext(Shared.GetCnStrFor("MASTER"));

                AnnualPurchaseRegisterDBChanges.UpdateAnnualPurchaseRegisterInfo(Shared.GetCnStrFor(FormInfo.SelYear), Shared.GetDBName(FormInfo.SelYear));

                Logger.Debug("Exited LoadAnnualPurchaseRegisterData");

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// The handler ignores its arguments and reads FormInfo.SelYear, so SelYear must already
        /// hold the new year when it runs. The master context is left unchanged because it does not
        /// depend on the year.
        /// </summary>
        public void FYChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                Logger.Debug("Entered FYChanged");
                DatabaseContext = new AnnualPurchaseRegContext(Shared.GetCnStrFor(FormInfo.SelYear));
                AnnualPurchaseRegisterDBChanges.UpdateAnnualPurchaseRegisterInfo(Shared.GetCnStrFor(FormInfo.SelYear), Shared.GetDBName(FormInfo.SelYear));
                Logger.Debug("Exited FYChanged");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

    }
}
