/*
 * Runs the product licensing screen. It imports a pending license file, works out this machine's
 * site key from a COM component, and matches that key against the encrypted license rows in the
 * local database. From that match it sets the application-wide license state in the static App
 * members: LicenseVersion, LicenseFY, LicenseTPCRN, LicenseLocation and LicenseSiteKey. Order
 * matters: ServerName must be set before GetSiteKey, and GetSiteKey before CheckForLicense,
 * because matching compares the computed SiteKey with the decrypted stored keys. The view then
 * calls the public methods to import a license file, activate online, refresh a license or
 * continue as a demo; activation and renewal query a remote SOAP license service and parse its XML
 * reply. License columns are stored through Shared.EncryptString, so every lookup encrypts its
 * search value before comparing it with the stored column.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows;
using System.Xml;

namespace EvviTo
{
    /// <summary>
    /// Caliburn.Micro screen bound to the registration view. Property setters raise change
    /// notifications for the bindings, and TryClose dismisses the screen once a license decision
    /// has been made.
    /// </summary>
    class RegistrationViewModel : Caliburn.Micro.Screen
    {
        #region Private Member Variable 
        /// <summary>
        /// Decrypted TPCRN of the license row last examined by CheckForLicense, or the raw column
        /// value loaded by LoadLicenseDetails.
        /// </summary>
        private String _TPCRN;
        /// <summary>
        /// Decrypted location of the license row last examined by CheckForLicense. ImportLicense
        /// reads it to decide which stored rows to replace.
        /// </summary>
        private String _LocationCode;
        /// <summary>
        /// Decrypted site key of the license row last examined by CheckForLicense. GetSiteKey also
        /// passes it to the MAC lookup.
        /// </summary>
        private String _StoredSiteKey;
        /// <summary>
        /// Machine name the site key is computed for, taken from App.AppSetting.SiteKeyMachineName
        /// in the constructor.
        /// </summary>
        private String _ServerName;
        /// <summary>
        /// Comma-separated list of keys produced by GetSiteKey. CheckForLicense and UpdateLicense
        /// split it on commas and compare each part separately.
        /// </summary>
        private String _SiteKey;
        /// <summary>
        /// TPCRN typed by the user in the activation panel, sent to the license service during
        /// online activation.
        /// </summary>
        private String _ActivationTPCRN;
        private String _ActivationLocation;
        private String _ActivationPassword;
        /// <summary>
        /// Shown state of the activation panel: hidden at construction, made visible by
        /// ActivateProduct.
        /// </summary>
        private Visibility _ActivationVisibility;
        /// <summary>
        /// Height bound to the view, set to 570 during construction.
        /// </summary>
        private int _RegHeight;
        /// <summary>
        /// One logger shared by all instances of this screen, tagged with this type.
        /// </summary>
        private static EvviTo.Controls.NLogLogger Logger = new EvviTo.Controls.NLogLogger(typeof(RegistrationViewModel));
        #endregion

        #region Public Properties
        public String TPCRN
        {
            get
            {
                return _TPCRN;
            }
            set
            {
                // Ordinal comparison means only an exact character-for-character change raises
                // PropertyChanged, so rewriting the same value in CheckForLicense's loop causes no
                // extra binding updates. The other string properties below follow the same
                // pattern.
                if (string.Equals(_TPCRN, value, StringComparison.Ordinal))
                {
                    return;
                }
                _TPCRN = value;
                // The lambda form lets Caliburn.Micro take the property name from the expression,
                // so renaming the property keeps the notification correct.
                NotifyOfPropertyChange(() => TPCRN);
            }
        }

        public String LocationCode
        {
            get
            {
                return _LocationCode;
            }
            set
            {
                if (string.Equals(_LocationCode, value, StringComparison.Ordinal))
                {
                    return;
                }
                _LocationCode = value;
                NotifyOfPropertyChange(() => LocationCode);
            }
        }

        public String StoredSiteKey
        {
            get
            {
                return _StoredSiteKey;
            }
            set
            {
                if (string.Equals(_StoredSiteKey, value, StringComparison.Ordinal))
                {
                    return;
                }
                _StoredSiteKey = value;
                NotifyOfPropertyChange(() => StoredSiteKey);
            }
        }

        public String ServerName
        {
            get
            {
                return _ServerName;
            }
            set
            {
                if (string.Equals(_ServerName, value, StringComparison.Ordinal))
                {
                    return;
                }
                _ServerName = value;
                NotifyOfPropertyChange(() => ServerName);
            }
        }

        /// <summary>
        /// The value may carry a fixed prefix key added in GetSiteKey for cloud-hosted databases,
        /// for example "CCCCCCCCCCCC,&lt;mac keys&gt;".
        /// </summary>
        public String SiteKey
        {
            get
            {
                return _SiteKey;
            }
            set
            {
                if (string.Equals(_SiteKey, value, StringComparison.Ordinal))
                {
                    return;
                }
                _SiteKey = value;
                NotifyOfPropertyChange(() => SiteKey);
            }
        }

        public String ActivationTPCRN
        {
            get
            {
                return _ActivationTPCRN;
            }
            set
            {
                if (string.Equals(_ActivationTPCRN, value, StringComparison.Ordinal))
                {
                    return;
                }
                _ActivationTPCRN = value;
                NotifyOfPropertyChange(() => ActivationTPCRN);
            }
        }

        public String ActivationLocation
        {
            get
            {
                return _ActivationLocation;
            }
            set
            {
                if (string.Equals(_ActivationLocation, value, StringComparison.Ordinal))
                {
                    return;
                }
                _ActivationLocation = value;
                NotifyOfPropertyChange(() => ActivationLocation);
            }
        }

        public String ActivationPassword
        {
            get
            {
                return _ActivationPassword;
            }
            set
            {
                if (string.Equals(_ActivationPassword, value, StringComparison.Ordinal))
                {
                    return;
                }
                _ActivationPassword = value;
                NotifyOfPropertyChange(() => ActivationPassword);
            }
        }

        public Visibility ActivationVisibility
        {
            get
            {
                return _ActivationVisibility;
            }
            set
            {
                // Visibility is an enum, so plain equality is enough for the no-change check.
                if (_ActivationVisibility == value)
                {
                    return;
                }
                _ActivationVisibility = value;
                NotifyOfPropertyChange(() => ActivationVisibility);
            }
        }

        public int RegHeight
        {
            get
            {
                return _RegHeight;
            }
            set
            {
                if (_RegHeight == value)
                {
                    return;
                }
                _RegHeight = value;
                NotifyOfPropertyChange(() => RegHeight);
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Sets up license state in a fixed order: import any pending file, compute the site key,
        /// match stored licenses, check the demo expiry, then prepare the activation panel. Any
        /// exception is only logged, so the screen still opens with whatever state had been
        /// reached.
        /// </summary>
        public RegistrationViewModel()
        {
            try
            {
                Logger.Debug("Entered Constructor");

                // ImportLicense is async void: it runs synchronously until its first
                // SaveChangesAsync await and then returns here. The rest of the import, including
                // inserting the new row, can therefore finish after CheckForLicense below has
                // already read the table. The relative file name is resolved against the process
                // working directory.
                ImportLicense("TPLicense.tpl");

                // Must be set before GetSiteKey, which compares ServerName with the local machine
                // name and throws on null.
                ServerName = App.AppSetting.SiteKeyMachineName;
                GetSiteKey();

                #region Check for License Type
                // Uses SiteKey, so it must follow GetSiteKey. It sets App.LicenseVersion to
                // SingleUser or Multiuser when a stored key matches, and leaves it unchanged
                // otherwise.
                CheckForLicense();
                // Only a demo install has an expiry date to check. Paid licenses are renewed later
                // in OnViewLoaded.
                if (App.LicenseVersion == App.LicenseTypes.Demo)
                {
                    CheckExpiry();
                }
                #endregion

                #region Activation Variables
                ActivationVisibility = Visibility.Hidden;
                // Default location shown in the activation panel before the user types one.
                ActivationLocation = "GST";
                RegHeight = 570;
                #endregion

                // Runs in the background so the constructor does not wait on the database. It
                // filters by the LocationCode that CheckForLicense has just set.
                Task.Run(() => LoadLicenseDetails());

                Logger.Debug("Exited Constructor");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Treats LogDateTime on the first dbDataBaseVersion row as the demo expiry date. On first
        /// run it stores now plus 365 days; once the current time passes that date,
        /// App.LicenseVersion becomes DemoExpired. For example, a date stored on day 0 gives expiry
        /// on day 365. If the table has no row, nothing happens.
        /// </summary>
        private void CheckExpiry()
        {
            try
            {
                using (MainContext dbContext = new MainContext())
                {
                    var vrsion = dbContext.dbDataBaseVersion.FirstOrDefault();
                    if (vrsion != null)
                    {
                        if (vrsion.LogDateTime != null)
                        {
                            // DateTime.Compare returns a positive value only when now is strictly
                            // later than the stored date.
                            if (DateTime.Compare(DateTime.Now, (DateTime)vrsion.LogDateTime) > 0)
                            {
                                App.LicenseVersion = App.LicenseTypes.DemoExpired;
                            }
                            else
                            {
                                int intDays = (vrsion.LogDateTime - DateTime.Now).Value.Days;
                            }
                        }
                        else
                        {
                            // A null date means the trial has not started yet, so this first call
                            // starts a one-year window and saves it.
                            vrsion.LogDateTime = DateTime.Now.AddDays(365);
                            // The entity was loaded by this same context, so marking it Modified
                            // makes SaveChanges write the new date back.
                            dbContext.Entry(vrsion).State = EntityState.Modified;
                            dbContext.SaveChanges();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Asks the online product registration service how many days have passed since the demo
        /// was registered, using the stored email and mobile number. It marks the license
        /// DemoExpired and tells the user when the service reports more than 365 days. Network,
        /// parse or service failures are only logged and leave the license state unchanged. The
        /// method contains no await, so it runs to completion on the caller's thread.
        /// </summary>
        private async Task CheckFreeVersionForExpiry()
        {

            try
            {
                // Both registration values must be present, because the query string needs them to
                // identify the registration.
                if (!string.IsNullOrEmpty(App.strRegisteredEmailID) && !string.IsNullOrEmpty(App.strRegisteredMobileNo))
                {
                    String URL = "https://crm.vendor.example/api/ProductRegistration?ProductCode=TPGST&RegisteredEmailID=" + App.strRegisteredEmailID + "&RegisteredMobileNo=" + App.strRegisteredMobileNo;
                    ProductRegistrationDetails oProductRegistrationDetails = new ProductRegistrationDetails();
                    using (WebClient wc = new WebClient())
                    {
                        string json = wc.DownloadString(URL);
                        if (!string.IsNullOrEmpty(json))
                        {
                            oProductRegistrationDetails = JsonConvert.DeserializeObject<ProductRegistrationDetails>(json);
                            // Days are only checked when the service says the lookup succeeded. An
                            // unsuccessful reply leaves App.LicenseVersion alone.
                            if (oProductRegistrationDetails.IsSuccess)
                            {
                                if (oProductRegistrationDetails.NoOfDaysAsOnCurrentDate > 365)
                                {
                                    App.LicenseVersion = App.LicenseTypes.DemoExpired;
                                    MessageBox.Show("Your Demo Free License Version Expired. Contact Contoso Software Co. 0000-0000000" + Environment.NewLine + "Registered Email ID : " + App.strRegisteredEmailID + " and Registered Mobile No :" + App.strRegisteredMobileNo);
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

            }
        }
        #endregion Constructor

        #region Event
        /// <summary>
        /// Renews a paid license for the latest financial year and closes the view.
        /// </summary>
        /// <param name="view"></param>
        protected override void OnViewLoaded(Object view)
        {
            // For paid licenses, tries to renew against the license service for a newer financial
            // year, then closes the screen whatever the outcome. Demo installs keep the screen
            // open so the user can choose an action.
            base.OnViewLoaded(view);
            try
            {
                Logger.Debug("Entered OnViewLoaded");
                if (App.LicenseVersion == App.LicenseTypes.SingleUser || App.LicenseVersion == App.LicenseTypes.Multiuser)
                {
                    // The year to try comes from the first four characters of LicenseFY. For
                    // example, "2019-2020" gives 2019; 2021 >= 2019, so renewal for "2021-2022" is
                    // attempted. With "2021-2022" this test fails because the strings are equal. A
                    // LicenseFY shorter than four characters or not numeric throws, which lands in
                    // the catch and closes the screen.
                    if (!string.IsNullOrEmpty(App.LicenseFY) && App.LicenseFY != "2021-2022" && Convert.ToInt16("2021") >= Convert.ToInt16(App.LicenseFY.Substring(0, 4)))
                    {
                        // AutoRenewal's result is not checked; a failed renewal simply leaves
                        // LicenseFY as it was.
                        AutoRenewal("2021-2022", false);
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(App.LicenseFY) && App.LicenseFY != "2020-2021" && Convert.ToInt16("2020") >= Convert.ToInt16(App.LicenseFY.Substring(0, 4)))
                        {
                            AutoRenewal("2020-2021", false);
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(App.LicenseFY) && App.LicenseFY != "2019-2020" && Convert.ToInt16("2019") >= Convert.ToInt16(App.LicenseFY.Substring(0, 4)))
                            {
                                AutoRenewal("2019-2020", false);
                            }
                        }
                    }

                    // Reached for every paid license, renewed or not, so the user goes straight
                    // past this screen.
                    TryClose();
                }
                Logger.Debug("Exited OnViewLoaded");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // Closes even on failure, so a paid user is never left on the registration screen
                // by an exception here.
                TryClose();
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Fetches the license record for a TPCRN and location from the license service. It looks
        /// for a product whose site key contains this machine's key and whose name starts with
        /// "EvviTo" and contains strCheckForFY. If one is found, it either inserts a new encrypted
        /// license row (NewActivation) or updates the stored row for App.LicenseTPCRN, then sets
        /// LicenseFY and LicenseVersion. It returns true only on a saved match; service failures,
        /// missing records and exceptions all give false.
        /// </summary>
        private bool AutoRenewal(String strCheckForFY, Boolean NewActivation)
        {
            try
            {
                Logger.Debug("Entered AutoRenewal");

                EvviTo.TaxProLicense.GetLicenseFileSoapClient oGetLecenseFile = new TaxProLicense.GetLicenseFileSoapClient();
                System.Xml.Linq.XElement LicenseFile;
                // A new activation uses the values the user typed. A renewal uses the identity
                // already stored in App by CheckForLicense.
                if (NewActivation == true)
                {
                    LicenseFile = oGetLecenseFile.GetLicenseFile(ActivationTPCRN, ActivationLocation);
                }
                else
                {
                    LicenseFile = oGetLecenseFile.GetLicenseFile(App.LicenseTPCRN, App.LicenseLocation);
                }


                // Converts the LINQ to XML reply into an XmlElement so the DOM tag lookups below
                // can be used.
                XmlElement xmlLicenseFileData = new XmlDocument().ReadNode(LicenseFile.CreateReader()) as XmlElement;
                string strSiteKey = "", strProductName = "", strPCName = "", strUnlimitedFlag = "";

                String strSrverSiteKey;
                if (NewActivation == true)
                {
                    // Here the whole key string, commas included, is tested as one substring.
                    // UpdateLicense instead splits it and tests each part.
                    strSrverSiteKey = SiteKey;
                }
                else
                {
                    strSrverSiteKey = App.LicenseSiteKey;
                }
                Boolean blnSiteKeyMatch = false;

                // Any Response text other than exactly "Records found" ends the attempt with false
                // before any database work.
                if (xmlLicenseFileData.GetElementsByTagName("Response").Item(0).InnerText == "Records found")
                {
                    for (Int32 intI = 0, j = xmlLicenseFileData.GetElementsByTagName("ProductInfo").Count; intI < j; intI++)
                    {
                        // Each ProductInfo element must have SiteKey, ProductName, ClientPCName
                        // and UnlimitedFlag children. A missing child gives a null indexer result,
                        // which throws and ends in the catch.
                        strSiteKey = xmlLicenseFileData.GetElementsByTagName("ProductInfo").Item(intI)["SiteKey"].InnerText;
                        strProductName = xmlLicenseFileData.GetElementsByTagName("ProductInfo").Item(intI)["ProductName"].InnerText;
                        strPCName = xmlLicenseFileData.GetElementsByTagName("ProductInfo").Item(intI)["ClientPCName"].InnerText;
                        strUnlimitedFlag = xmlLicenseFileData.GetElementsByTagName("ProductInfo").Item(intI)["UnlimitedFlag"].InnerText;

                        // An empty server key is contained in every string, so the inner check can
                        // only fire when the product's SiteKey is empty and the local key is not.
                        // For example, "" against "ABC" returns false at once, and the remaining
                        // products are not scanned.
                        if (!strSiteKey.Contains(strSrverSiteKey.Trim()))
                        {
                            if (strSiteKey == "" || strSrverSiteKey == "")
                            {
                                return false;
                            }
                        }

                        if (strSiteKey.Contains(strSrverSiteKey.Trim()))
                        {
                            // Both tests must pass, so a product for another financial year with a
                            // matching key is skipped and the scan continues.
                            if (strProductName.StartsWith("EvviTo") && strProductName.Contains(strCheckForFY))
                            {
                                // The last product's fields stay in the str variables after the
                                // break, and they are what gets saved below.
                                blnSiteKeyMatch = true;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    return false;
                }

                if (blnSiteKeyMatch)
                {
                    using (MainContext dbContext = new MainContext())
                    {
                        if (NewActivation == true)
                        {
                            // Every column except LicenseTaxPayerCount is stored encrypted,
                            // matching how CheckForLicense and ImportLicense read and compare
                            // rows.
                            LicenseDetails oLicenseDetails = new LicenseDetails();
                            // The activation cycle starts at "1" for a row created by online
                            // activation.
                            oLicenseDetails.ActivationCycleNo = Shared.EncryptString("1");
                            oLicenseDetails.LicenseTaxPayerCount = "0";
                            oLicenseDetails.ProductName = Shared.EncryptString(strProductName.Trim());
                            oLicenseDetails.Location = Shared.EncryptString(ActivationLocation.Trim());
                            oLicenseDetails.PCName = Shared.EncryptString(strPCName.Trim());
                            oLicenseDetails.SiteKey = Shared.EncryptString(strSiteKey.Trim());
                            oLicenseDetails.TPCRN = Shared.EncryptString(ActivationTPCRN);
                            oLicenseDetails.UnlimitedClientFlag = Shared.EncryptString(strUnlimitedFlag);
                            dbContext.dbLicenseDetails.Add(oLicenseDetails);
                            dbContext.Entry(oLicenseDetails).State = EntityState.Added;
                            dbContext.SaveChanges();

                            App.LicenseFY = strCheckForFY;
                            if (strUnlimitedFlag == "1")
                            {
                                App.LicenseVersion = App.LicenseTypes.Multiuser;
                            }
                            else
                            {
                                App.LicenseVersion = App.LicenseTypes.SingleUser;
                            }
                            MessageBox.Show("Your License Activation for EvviTo F.Y." + strCheckForFY + " done successfully");
                            // Returns from inside the using block, so the later SaveChanges and
                            // renewal message are only reached on the renewal path.
                            return true;
                        }
                        else
                        {
                            string EncryptedTPCRN = Shared.EncryptString(App.LicenseTPCRN);
                            // The lookup compares encrypted TPCRN values, which relies on
                            // EncryptString giving the same output for the same input. If no row
                            // matches, oLicense is null, the next line throws, and the method
                            // returns false through the catch.
                            var oLicense = dbContext.dbLicenseDetails.FirstOrDefault(x => x.TPCRN == EncryptedTPCRN);
                            oLicense.ProductName = Shared.EncryptString(strProductName);
                            oLicense.UnlimitedClientFlag = Shared.EncryptString(strUnlimitedFlag);
                            dbContext.Entry(oLicense).State = EntityState.Modified;
                        }

                        // Saves the changes made to the renewal row.
                        dbContext.SaveChanges();

                        App.LicenseFY = strCheckForFY;
                        // The service sends "1" for an unlimited-client product, which maps to
                        // Multiuser. Any other value maps to SingleUser.
                        if (strUnlimitedFlag == "1")
                        {
                            App.LicenseVersion = App.LicenseTypes.Multiuser;
                        }
                        else
                        {
                            App.LicenseVersion = App.LicenseTypes.SingleUser;
                        }
                        MessageBox.Show("Your License Renewal for EvviTo F.Y." + strCheckForFY + " done successfully");
                        Logger.Debug("Exited AutoRenewal");
                        return true;
                    }
                }
                Logger.Debug("Exited AutoRenewal");
                return false;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return false;
        }

        /// <summary>
        /// Retrive the Store License details before login on basis of Location
        /// </summary>
        private async void LoadLicenseDetails()
        {
            try
            {
                Logger.Debug("Entered LoadLicenseDetails");
                using (MainContext mainContext = new MainContext())
                {
                    // Location is compared with LocationCode exactly as each is held, and the
                    // column values are copied below without decryption.
                    LicenseDetails oStoreLicense = await mainContext.dbLicenseDetails.FirstOrDefaultAsync(x => x.Location == LocationCode);
                    if (oStoreLicense != null)
                    {
                        TPCRN = oStoreLicense.TPCRN;
                        LocationCode = oStoreLicense.Location;
                        StoredSiteKey = oStoreLicense.Location;
                    }
                }
                Logger.Debug("Exited LoadLicenseDetails");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #region GetSite Key

        /// <summary>
        /// This function is retirve System MAC Address
        /// </summary>
        public void GetSiteKey()
        {
            try
            {
                Logger.Debug("Entered GetSiteKey");
                CIGetMAC.GetMacClass GetMac = (CIGetMAC.GetMacClass)Activator.CreateInstance(System.Runtime.InteropServices.Marshal.GetTypeFromCLSID(new Guid("6E173AEF-D826-49A4-AD2A-938C473F27D6")));
                // The third argument is false only when the site key is for this computer itself,
                // compared case-insensitively. For any other server name it is true.
                if (this.ServerName.ToUpper() == System.Environment.MachineName.ToUpper())
                {
                    SiteKey = GetMac.GetMACAddress(this.ServerName.Trim(), StoredSiteKey, false);
                }
                else
                {
                    SiteKey = GetMac.GetMACAddress(this.ServerName.Trim(), StoredSiteKey, true);

                }
                // A result containing "error" is retried once with the third argument set to true.
                // If the retry also fails, the "error" text stays in SiteKey and CheckForLicense
                // later returns early because of it.
                if (SiteKey.Contains("error"))
                {
                    SiteKey = GetMac.GetMACAddress(this.ServerName.Trim(), StoredSiteKey, true);
                }
                if (App.DbSetting != null)
                {
                    // The prefix is added only when a database config for "Master" is marked cloud
                    // hosted. The null-conditional chain treats a missing config list or missing
                    // entry as not cloud hosted.
                    if (App.DbSetting.dbConfigs?.FirstOrDefault(x => x.IsCloudHosted && x.DBFor == "Master")?.IsCloudHosted == true)
                    {
                        // The fixed key goes first and is separated by a comma, so code that
                        // splits on commas sees it as one more candidate key.
                        SiteKey = "CCCCCCCCCCCC" + "," + SiteKey;
                    }
                }
                Logger.Debug("Exited GetSiteKey");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        #endregion

        /// <summary>
        /// Lets the user pick a license file and import it, then re-reads the stored licenses. The
        /// screen closes when a paid license or an expired demo results; otherwise the user is
        /// asked to check the file. Cancelling the dialog closes the screen without importing.
        /// </summary>
        public void ActivateProductUsingImportLicenseFile()
        {
            try
            {
                Logger.Debug("Entered ActivateProduct");
                var oFileDialog = new System.Windows.Forms.OpenFileDialog();
                oFileDialog.Filter = "TaxPro License File (*.*) | *.*";
                oFileDialog.Title = "Select TaxPro License File for the Activation of EvviTo";
                if (oFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    TryClose();
                    return;
                }
                // The same async void ordering as in the constructor applies: CheckForLicense
                // below can run before the imported row has been saved.
                ImportLicense(oFileDialog.FileName);
                CheckForLicense();
                // DemoExpired also closes the screen. CheckForLicense does not set that value, so
                // it can only survive here from the earlier expiry check.
                if (App.LicenseVersion == App.LicenseTypes.SingleUser || App.LicenseVersion == App.LicenseTypes.Multiuser || App.LicenseVersion == App.LicenseTypes.DemoExpired)
                {
                    TryClose();
                }
                else
                {
                    MessageBox.Show("License not activate. Please check you have imported valid License File");
                }
                Logger.Debug("Exited ActivateProduct");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Only reveals the activation panel. The actual activation happens in
        /// SubmittAndActivateLicense or UpdateLicense.
        /// </summary>
        public void ActivateProduct()
        {
            ActivationVisibility = Visibility.Visible;
        }

        /// <summary>
        /// Refreshes the license from the license service for any supported financial year from
        /// 2017-2018 to 2021-2022. If no license is stored yet (App.LicenseTPCRN empty), it uses
        /// the activation fields and inserts a new row. Otherwise it uses the stored identity and
        /// updates that row. On success it copies the activation fields and SiteKey into App and
        /// closes the screen; otherwise it shows a failure message.
        /// </summary>
        public void UpdateLicense()
        {
            try
            {
                Logger.Debug("Entered UpdateLicense");
                Boolean blnValidOperator = false;
                EvviTo.TaxProLicense.GetLicenseFileSoapClient oGetLecenseFile = new TaxProLicense.GetLicenseFileSoapClient();

                System.Xml.Linq.XElement LicenseFile;
                // An empty App.LicenseTPCRN means CheckForLicense found no matching license, so
                // the user's typed values identify the license.
                if (string.IsNullOrEmpty(App.LicenseTPCRN))
                {
                    LicenseFile = oGetLecenseFile.GetLicenseFile(ActivationTPCRN, ActivationLocation);
                }
                else
                {
                    LicenseFile = oGetLecenseFile.GetLicenseFile(App.LicenseTPCRN, App.LicenseLocation);
                }


                XmlElement xmlLicenseFileData = new XmlDocument().ReadNode(LicenseFile.CreateReader()) as XmlElement;
                string strSiteKey = "", strProductName = "", strPCName = "", strUnlimitedFlag = "";
                String strSrverSiteKey = SiteKey;
                Boolean blnSiteKeyMatch = false;

                // Anything other than "Records found" leaves blnSiteKeyMatch false, so the failure
                // message is shown below.
                if (xmlLicenseFileData.GetElementsByTagName("Response").Item(0).InnerText == "Records found")
                {
                    // Each comma-separated local key is tried on its own, so a prefixed key list
                    // from GetSiteKey can still match on its MAC part.
                    string[] strLocalSiteKeys = strSrverSiteKey.Split(',');
                    for (Int32 intI = 0, j = xmlLicenseFileData.GetElementsByTagName("ProductInfo").Count; intI < j; intI++)
                    {
                        strSiteKey = xmlLicenseFileData.GetElementsByTagName("ProductInfo").Item(intI)["SiteKey"].InnerText;
                        strProductName = xmlLicenseFileData.GetElementsByTagName("ProductInfo").Item(intI)["ProductName"].InnerText;
                        strPCName = xmlLicenseFileData.GetElementsByTagName("ProductInfo").Item(intI)["ClientPCName"].InnerText;
                        strUnlimitedFlag = xmlLicenseFileData.GetElementsByTagName("ProductInfo").Item(intI)["UnlimitedFlag"].InnerText;

                        Boolean blnSitKeyMatch;
                        blnSitKeyMatch = false;
                        foreach (var item in strLocalSiteKeys)
                        {
                            // Substring containment: the product's SiteKey may itself list several
                            // keys, and one local key found anywhere inside it counts as a match.
                            if (strSiteKey.Contains(item.Trim()))
                            {
                                if (!blnSitKeyMatch)
                                {
                                    blnSitKeyMatch = true;
                                    break;
                                }
                            }
                        }

                        if (!blnSitKeyMatch)
                        {
                            // A product with an empty SiteKey, or an empty local key list, is
                            // skipped with continue rather than ending the scan.
                            if (strSiteKey == "" || strSrverSiteKey == "")
                            {
                                blnValidOperator = false;
                                continue;
                            }
                        }

                        if (!blnSitKeyMatch)
                        {
                            blnValidOperator = false;
                        }
                        else if (blnSitKeyMatch && strProductName.StartsWith("EvviTo"))
                        {
                            // The first product whose key matches and whose name carries any
                            // supported year wins. A name for an unsupported year leaves the scan
                            // going.
                            if (strProductName.Contains("2017-2018") || strProductName.Contains("2018-2019") || strProductName.Contains("2019-2020") || strProductName.Contains("2020-2021") || strProductName.Contains("2021-2022"))
                            {
                                blnSiteKeyMatch = true;
                                blnValidOperator = true;
                                break;
                            }
                        }
                    }

                }
                else
                {
                    blnValidOperator = false;
                }

                if (blnSiteKeyMatch)
                {
                    using (MainContext dbContext = new MainContext())
                    {
                        if (string.IsNullOrEmpty(App.LicenseTPCRN))
                        {
                            LicenseDetails oLicenseDetails = new LicenseDetails();
                            oLicenseDetails.ActivationCycleNo = Shared.EncryptString("1");
                            oLicenseDetails.LicenseTaxPayerCount = "0";
                            oLicenseDetails.ProductName = Shared.EncryptString(strProductName);
                            oLicenseDetails.Location = Shared.EncryptString(ActivationLocation);
                            oLicenseDetails.PCName = Shared.EncryptString(strPCName);
                            oLicenseDetails.SiteKey = Shared.EncryptString(strSiteKey);
                            oLicenseDetails.TPCRN = Shared.EncryptString(ActivationTPCRN);
                            oLicenseDetails.UnlimitedClientFlag = Shared.EncryptString(strUnlimitedFlag);
                            dbContext.dbLicenseDetails.Add(oLicenseDetails);
                            dbContext.Entry(oLicenseDetails).State = EntityState.Added;
                            dbContext.SaveChanges();

                            // Sets LicenseFY to the first supported year found in the product
                            // name, checked oldest first. For example, a name containing
                            // "2020-2021" fails the three earlier tests and sets "2020-2021".
                            if (strProductName.Contains("2017-2018"))
                            {
                                App.LicenseFY = "2017-2018";
                            }
                            else
                            {
                                if (strProductName.Contains("2018-2019"))
                                {
                                    App.LicenseFY = "2018-2019";
                                }
                                else
                                {
                                    if (strProductName.Contains("2019-2020"))
                                    {
                                        App.LicenseFY = "2019-2020";
                                    }
                                    else
                                    {
                                        if (strProductName.Contains("2020-2021"))
                                        {
                                            App.LicenseFY = "2020-2021";
                                        }
                                        else
                                        {
                                            if (strProductName.Contains("2021-2022"))
                                            {
                                                App.LicenseFY = "2021-2022";
                                            }
                                            else
                                            {
                                                if (strProductName.Contains("2022-2023"))
                                                {
                                                    App.LicenseFY = "2022-2023";
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            if (strUnlimitedFlag == "1")
                            {
                                App.LicenseVersion = App.LicenseTypes.Multiuser;
                            }
                            else
                            {
                                App.LicenseVersion = App.LicenseTypes.SingleUser;
                            }

                            MessageBox.Show("Your License Activation for EvviTo F.Y." + App.LicenseFY + " done successfully");

                            blnValidOperator = true;
                        }
                        else
                        {
                            string EncryptedTPCRN = Shared.EncryptString(App.LicenseTPCRN);
                            string EncryptedLocation = Shared.EncryptString(App.LicenseLocation);
                            // The row must match both the encrypted TPCRN and a location
                            // containing the encrypted location. If nothing matches, oLicense is
                            // null and the exception is only logged.
                            var oLicense = dbContext.dbLicenseDetails.FirstOrDefault(x => x.Location.Contains(EncryptedLocation) && x.TPCRN == EncryptedTPCRN);
                            oLicense.ProductName = Shared.EncryptString(strProductName);
                            oLicense.UnlimitedClientFlag = Shared.EncryptString(strUnlimitedFlag);
                            // Unlike AutoRenewal's renewal path, this also stores the service's
                            // SiteKey, so a changed key list is kept for the next CheckForLicense.
                            oLicense.SiteKey = Shared.EncryptString(strSiteKey);
                            dbContext.Entry(oLicense).State = EntityState.Modified;
                            dbContext.SaveChanges();

                            if (strProductName.Contains("2017-2018"))
                            {
                                App.LicenseFY = "2017-2018";
                            }
                            else
                            {
                                if (strProductName.Contains("2018-2019"))
                                {
                                    App.LicenseFY = "2018-2019";
                                }
                                else
                                {
                                    if (strProductName.Contains("2019-2020"))
                                    {
                                        App.LicenseFY = "2019-2020";
                                    }
                                    else
                                    {
                                        if (strProductName.Contains("2020-2021"))
                                        {
                                            App.LicenseFY = "2020-2021";
                                        }
                                        else
                                        {
                                            if (strProductName.Contains("2021-2022"))
                                            {
                                                App.LicenseFY = "2021-2022";
                                            }
                                        }
                                    }
                                }
                            }

                            if (strUnlimitedFlag == "1")
                            {
                                App.LicenseVersion = App.LicenseTypes.Multiuser;
                            }
                            else
                            {
                                App.LicenseVersion = App.LicenseTypes.SingleUser;
                            }
                            MessageBox.Show("Your License Renewal for EvviTo F.Y." + App.LicenseFY + "  done successfully");
                            blnValidOperator = true;
                        }
                    }
                }
                else
                {
                    blnValidOperator = false;
                }

                if (blnValidOperator)
                {
                    // App takes the values from the activation fields in both the insert and
                    // update paths.
                    App.LicenseTPCRN = ActivationTPCRN;
                    App.LicenseLocation = ActivationLocation;
                    App.LicenseSiteKey = SiteKey;
                    TryClose();
                }
                else
                {
                    // Shown for every non-matching outcome: no records, no key match, or no
                    // product for a supported year.
                    MessageBox.Show("Activation Fail. Contact Contoso Software Co., 910000000000");
                }

                Logger.Debug("Exited UpdateLicense");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Registers this machine with the license service using the typed TPCRN, password and
        /// location together with SiteKey and ServerName. After a "success" reply it fetches the
        /// license, trying each financial year from newest to oldest through AutoRenewal in
        /// new-activation mode. The first year that succeeds stores the identity in App and closes
        /// the screen.
        /// </summary>
        public void SubmittAndActivateLicense()
        {
            try
            {
                Logger.Debug("Entered SubmittAndActivateLicense");
                EvviTo.TaxProLicense.GetLicenseFileSoapClient oActivateProduct = new TaxProLicense.GetLicenseFileSoapClient();
                // The product label sent to the service is fixed, while the year actually granted
                // is found by the fallback chain below.
                System.Xml.Linq.XElement LicenseFile = oActivateProduct.ActivateProduct(ActivationTPCRN, ActivationPassword, ActivationLocation, "EvviTo (F.Y. 2020-2021)", SiteKey, ServerName);
                XmlElement xmlLicenseFileData = new XmlDocument().ReadNode(LicenseFile.CreateReader()) as XmlElement;
                // The Response element's text is used as-is, both for the success test and in the
                // failure message.
                string strResponse = xmlLicenseFileData.GetElementsByTagName("Response").Item(0).InnerText;
                if (strResponse == "success")
                {
                    // Each failed attempt makes a fresh service call. Because AutoRenewal inserts
                    // a row only when it succeeds, at most one row is added.
                    if (AutoRenewal("2021-2022", true))
                    {
                        // AutoRenewal does not set LicenseSiteKey on the new-activation path, so
                        // it is set here together with the typed identity.
                        App.LicenseTPCRN = ActivationTPCRN;
                        App.LicenseLocation = ActivationLocation;
                        App.LicenseSiteKey = SiteKey;
                        TryClose();
                    }
                    else
                    {
                        if (AutoRenewal("2020-2021", true))
                        {
                            App.LicenseTPCRN = ActivationTPCRN;
                            App.LicenseLocation = ActivationLocation;
                            App.LicenseSiteKey = SiteKey;
                            TryClose();
                        }
                        else
                        {
                            if (AutoRenewal("2019-2020", true))
                            {
                                App.LicenseTPCRN = ActivationTPCRN;
                                App.LicenseLocation = ActivationLocation;
                                App.LicenseSiteKey = SiteKey;
                                TryClose();
                            }
                            else
                            {
                                if (AutoRenewal("2018-2019", true))
                                {
                                    App.LicenseTPCRN = ActivationTPCRN;
                                    App.LicenseLocation = ActivationLocation;
                                    App.LicenseSiteKey = SiteKey;
                                    TryClose();
                                }
                                else
                                {
                                    if (AutoRenewal("2017-2018", true))
                                    {
                                        App.LicenseTPCRN = ActivationTPCRN;
                                        App.LicenseLocation = ActivationLocation;
                                        App.LicenseSiteKey = SiteKey;
                                        TryClose();
                                    }
                                    else
                                    {
                                        MessageBox.Show("Activation Fail. Contact Contoso Software Co., 910000000000");
                                    }
                                }
                            }
                        }
                    }

                }
                else
                {
                    MessageBox.Show("Activation Fail with error " + strResponse + ". Contact Contoso Software Co., 910000000000");
                }
                Logger.Debug("Exited SubmittAndActivateLicense");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Continues without a paid license. A demo or expired demo is allowed only on a server
        /// installation whose configured site-key machine is this computer; otherwise the user is
        /// told to get a license and the application shuts down. In every other case the screen
        /// simply closes.
        /// </summary>
        public void ProductDemo()
        {
            try
            {
                Logger.Debug("Entered ProductDemo");
                if (App.LicenseVersion == App.LicenseTypes.Demo || App.LicenseVersion == App.LicenseTypes.DemoExpired)
                {
                    // The null-coalescing fallback to "" means a missing AppSetting counts as a
                    // different machine, which leads to shutdown.
                    if (!(App.blnServerInstallation && (App.AppSetting?.SiteKeyMachineName ?? "").ToUpper() == System.Environment.MachineName.ToUpper()))
                    {
                        MessageBox.Show("To enjoy the LAN connectivity of EvviTo please contact 0000-0000000 for License Copy");
                        try
                        {
                            // Any exception from the shutdown calls is swallowed, so the method
                            // still logs and returns.
                            Application.Current.ShutdownMode = ShutdownMode.OnMainWindowClose;
                            Application.Current.Shutdown();
                        }
                        catch
                        {
                        }
                        Logger.Debug("Exited ProductDemo");
                        return;
                    }
                }

                if (App.LicenseVersion == App.LicenseTypes.DemoExpired)
                {
                    TryClose();
                }
                else
                {
                    TryClose();
                }
                Logger.Debug("Exited ProductDemo");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Decides the license type by matching this machine's keys against the site keys stored in
        /// each license row. On the first exact match it decrypts the row's product name and
        /// unlimited flag, sets the App license fields and returns. For a single-user license it
        /// then enforces the one-computer rule through CheckLicenseLoginUser. With no match,
        /// App.LicenseVersion is left as it was.
        /// </summary>
        private void CheckForLicense()
        {
            try
            {
                Logger.Debug("Entered CheckForLicense");
                // A failed site key lookup leaves "error" in SiteKey. Matching is skipped so that
                // error text is never compared with stored keys.
                if (SiteKey.Contains("error"))
                {
                    return;
                }
                using (MainContext dbContext = new MainContext())
                {
                    StoredSiteKey = "";
                    List<string> lstLocalSiteKeys = new List<string>();
                    List<string> lstServerSiteKeys = new List<string>();

                    // An empty SiteKey leaves the local list empty, so the inner loops never run
                    // and nothing can match.
                    if (SiteKey != "")
                    {
                        lstLocalSiteKeys = SiteKey.Split(',').ToList();
                    }

                    List<LicenseDetails> oLicenseDetails = dbContext.dbLicenseDetails.ToList();
                    if (oLicenseDetails != null)
                    {
                        // Copies every stored row, still in encrypted form, to App.LicensePayload
                        // as indented JSON before any matching starts.
                        App.LicensePayload = JsonConvert.SerializeObject(oLicenseDetails, Newtonsoft.Json.Formatting.Indented);
                    }

                    // Each column for row i is fetched by its own query and indexed at i. This
                    // relies on the table returning rows in the same order every time.
                    for (int i = 0; i < dbContext.dbLicenseDetails.Count(); i++)
                    {
                        StoredSiteKey = dbContext.dbLicenseDetails?.Select(x => x.SiteKey).ToList()[i]?.ToString() ?? "";

                        if (!string.IsNullOrEmpty(StoredSiteKey))
                        {
                            StoredSiteKey = Shared.DecryptString(StoredSiteKey);
                        }

                        TPCRN = dbContext.dbLicenseDetails?.Select(x => x.TPCRN).ToList()[i]?.ToString() ?? "";

                        if (!string.IsNullOrEmpty(TPCRN))
                        {
                            TPCRN = Shared.DecryptString(TPCRN);
                        }

                        LocationCode = dbContext.dbLicenseDetails?.Select(x => x.Location).ToList()[i]?.ToString() ?? "";
                        if (!string.IsNullOrEmpty(LocationCode))
                        {
                            LocationCode = Shared.DecryptString(LocationCode);
                        }
                        // A row with an empty stored site key keeps the previous row's key list in
                        // lstServerSiteKeys.
                        if (!string.IsNullOrEmpty(StoredSiteKey))
                        {
                            lstServerSiteKeys = StoredSiteKey.Split(',').ToList();
                        }

                        for (int j = 0; j < lstLocalSiteKeys.Count(); j++)
                        {
                            var strNewLocalSiteKey = lstLocalSiteKeys[j];

                            for (int k = 0; k < lstServerSiteKeys.Count(); k++)
                            {
                                // Exact equality, unlike the substring test in UpdateLicense. For
                                // example, local keys "A,B" match a stored "X,B" on "B".
                                if (lstServerSiteKeys[k] == strNewLocalSiteKey)
                                {
                                    {
                                        string ProductName = dbContext.dbLicenseDetails?.Select(x => x.ProductName).ToList()[i]?.ToString() ?? "";
                                        string strUnlimitedFlag = dbContext.dbLicenseDetails?.Select(x => x.UnlimitedClientFlag).ToList()[i]?.ToString() ?? "";

                                        if (!string.IsNullOrEmpty(ProductName))
                                        {
                                            ProductName = Shared.DecryptString(ProductName).Trim();
                                        }

                                        if (!string.IsNullOrEmpty(strUnlimitedFlag))
                                        {
                                            strUnlimitedFlag = Shared.DecryptString(strUnlimitedFlag).Trim();
                                        }
                                        
                                        if (ProductName.Contains("EvviTo Corporate"))
                                        {
                                            // The financial year is read by position: nine
                                            // characters, the length of a span like 2020-2021,
                                            // starting at index 27 for corporate names and 17
                                            // otherwise. A product name shorter than that throws,
                                            // and the exception is only logged.
                                            App.LicenseFY = ProductName.Substring(27, 9);
                                            App.IsCorporateVersion = true;
                                        }
                                        else
                                        {
                                            App.LicenseFY = ProductName.Substring(17, 9);
                                        }

                                        App.LicenseLocation = LocationCode;
                                        App.LicenseTPCRN = TPCRN;
                                        App.LicenseSiteKey = StoredSiteKey;
                                        if (strUnlimitedFlag == "1")
                                        {
                                            App.LicenseVersion = App.LicenseTypes.Multiuser;
                                            App.LicenseProduct = ProductName;
                                        }
                                        else
                                        {
                                            App.LicenseVersion = App.LicenseTypes.SingleUser;
                                            App.LicenseProduct = ProductName;
                                            // Only single-user licenses are tied to one computer.
                                            // This call may reset the license to Demo and shut the
                                            // application down.
                                            CheckLicenseLoginUser();
                                        }
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
                Logger.Debug("Exited CheckForLicense");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return;
        }

        /// <summary>
        /// Enforces one computer per single-user license using the dbLicenseUserLogin table. The
        /// first computer to run records its machine name and the current operator. A different
        /// computer then gets its license reset to Demo, is told who holds the license, and the
        /// application shuts down. A computer already recorded passes unchanged.
        /// </summary>
        private void CheckLicenseLoginUser()
        {
            try
            {
                using (MainContext dbContext = new MainContext())
                {
                    var question = new List<LicenseUserLogin>(dbContext.dbLicenseUserLogin.ToList());
                    if (question == null || question.Count == 0)
                    {
                        LicenseUserLogin oLicenseUserLogin = new LicenseUserLogin();
                        oLicenseUserLogin.ComputerName = System.Environment.MachineName;
                        oLicenseUserLogin.UserName = App.strOperatorID;
                        dbContext.dbLicenseUserLogin.Add(oLicenseUserLogin);
                        dbContext.Entry(oLicenseUserLogin).State = EntityState.Added;
                        dbContext.SaveChanges();
                    }
                    else if (question.Count >= 1)
                    {
                        // Comparison is by machine name only, so any operator on the recorded
                        // computer is accepted.
                        if (question.Where(x => x.ComputerName == System.Environment.MachineName).Count() == 0)
                        {
                            // The first recorded login names the current holder in the message.
                            string strUserName = question[0].UserName;
                            string strComputerName = question[0].ComputerName;
                            App.LicenseVersion = App.LicenseTypes.Demo;
                            App.LicenseFY = "";
                            App.LicenseLocation = "";
                            App.LicenseSiteKey = "";
                            App.LicenseTPCRN = "";
                            MessageBox.Show("You have License of EvviTo for Single User only. You are already login as License User with User :" + strUserName + " on Computer :" + strComputerName);
                            TryClose();
                            // The screen is closed first and then the whole application shuts
                            // down, so the demoted state is never used further.
                            Application.Current.Shutdown();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Reads a fixed-width license record from the first line of the file, replaces the
        /// matching stored license rows with it, and then overwrites the file. Field widths from
        /// the start are: flag 1, validity 1, activation cycle 10, TPCRN 10, location 25, site key
        /// 70 and surrender date 22. Then 45 characters are skipped, followed by a 5-character
        /// product count and 67-character product entries (name 50, PC name 16, unlimited flag 1).
        /// A line too short for these widths throws, and the exception is only logged, leaving the
        /// file untouched.
        /// </summary>
        private async void ImportLicense(string strFileName)
        {


            try
            {
                Logger.Debug("Entered ProductDemo");
                // Import the License File
                if (!System.IO.File.Exists(strFileName))
                {
                    // A missing file is normal when there is nothing to import, so the method
                    // returns quietly.
                    return;
                }
                string[] strLines = System.IO.File.ReadAllLines(strFileName);
                Int32 intLine = 0;
                // When the first character decrypts to "1", the import stops here. A successful
                // import ends by overwriting this file with Shared.EncryptString("1").
                if (Shared.DecryptString(strLines[0].Substring(intLine, 1)) == "1")
                {
                    return;
                }
                intLine = intLine + 1;

                string strKeyValidity, strProductCount;
                string strUnlimitedFlag = "";
                string strPCName = "";
                string strProductName = "";
                string strFL_ACN;
                string strFileSurrenderDate;
                string strFileSiteKey;
                string strFileLocation;
                string strFileTPCRN;

                strKeyValidity = strLines[0].Substring(intLine, 1);
                intLine = intLine + 1;

                strFL_ACN = strLines[0].Substring(intLine, 10);
                intLine = intLine + 10;

                strFileTPCRN = strLines[0].Substring(intLine, 10);
                intLine = intLine + 10;

                strFileLocation = strLines[0].Substring(intLine, 25);
                intLine = intLine + 25;

                strFileSiteKey = strLines[0].Substring(intLine, 70);
                intLine = intLine + 70;

                strFileSurrenderDate = strLines[0].Substring(intLine, 22);

                intLine = intLine + 22;
                // Skips 45 characters after the surrender date. The product count therefore starts
                // at offset 184: 2 + 10 + 10 + 25 + 70 + 22 + 45.
                intLine = intLine + 45;

                strProductCount = strLines[0].Substring(intLine, 5);
                strProductCount = Shared.DecryptString(strProductCount);
                // The count is decrypted before conversion. A value that is not numeric throws and
                // ends the import.
                Int32 intProductCount = Convert.ToInt32(strProductCount);
                intLine = intLine + 5;

                // Product entries start at offset 189 and are 67 characters each, so the second
                // begins at 256. The loop stops at the first decrypted name containing "EvviTo".
                // With no such name, the last entry's fields are kept; with a count of zero, they
                // stay empty.
                for (int x = 0; x < intProductCount; x++)
                {
                    strProductName = strLines[0].Substring(intLine, 50);
                    intLine = intLine + 50;
                    strPCName = strLines[0].Substring(intLine, 16);
                    intLine = intLine + 16;

                    strUnlimitedFlag = strLines[0].Substring(intLine, 1);
                    intLine = intLine + 1;

                    if (Shared.DecryptString(strProductName).Contains("EvviTo"))
                    {
                        break;
                    }
                }

                using (MainContext dbContext = new MainContext())
                {
                    List<LicenseDetails> oLicenseType = new List<LicenseDetails>();
                    // With a known location, only rows whose encrypted location contains it are
                    // replaced, falling back to all rows when none match. In the constructor call
                    // LocationCode is still empty, so the else branch selects every row with a
                    // non-empty location.
                    if (!string.IsNullOrEmpty(LocationCode))
                    {
                        string EncryptedLocationCode = Shared.EncryptString(LocationCode);
                        oLicenseType = new List<LicenseDetails>(dbContext.dbLicenseDetails.Where(x => x.Location.Contains(EncryptedLocationCode)).ToList());
                        if (oLicenseType.Count() == 0)
                        {
                            oLicenseType = new List<LicenseDetails>(dbContext.dbLicenseDetails.ToList());
                        }
                    }
                    else
                    {
                        oLicenseType = new List<LicenseDetails>(dbContext.dbLicenseDetails.Where(x => x.Location != "").ToList());
                    }


                    if (oLicenseType.Count() >= 0)
                    {
                        // The selected rows are deleted and saved before the new row is added, so
                        // the table ends with the imported license in their place.
                        dbContext.dbLicenseDetails.RemoveRange(oLicenseType);
                        await dbContext.SaveChangesAsync();
                    }
                    LicenseDetails oLicenseDetails = new LicenseDetails();
                    oLicenseDetails.ActivationCycleNo = strFL_ACN;
                    oLicenseDetails.LicenseTaxPayerCount = "0";
                    // Location and site key are decrypted, trimmed of their fixed-width padding,
                    // and re-encrypted so they compare correctly with values encrypted elsewhere.
                    // The other file fields are stored exactly as read.
                    oLicenseDetails.Location = Shared.EncryptString(Shared.DecryptString(strFileLocation).Trim());
                    oLicenseDetails.PCName = strPCName;
                    oLicenseDetails.ProductName = strProductName;
                    oLicenseDetails.SiteKey = Shared.EncryptString(Shared.DecryptString(strFileSiteKey).Trim());
                    oLicenseDetails.SurrenderDate = strFileSurrenderDate;
                    oLicenseDetails.TPCRN = strFileTPCRN;
                    oLicenseDetails.UnlimitedClientFlag = strUnlimitedFlag;

                    dbContext.dbLicenseDetails.Add(oLicenseDetails);
                    dbContext.Entry(oLicenseDetails).State = EntityState.Added;
                    await dbContext.SaveChangesAsync();
                }



                // Runs only after both saves, so a failed import leaves the file ready to be tried
                // again.
                System.IO.File.WriteAllText(strFileName, Shared.EncryptString("1"));
                MessageBox.Show("License File Imported Sucessfully");
                Logger.Debug("Exited ProductDemo");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #endregion
    }
}
