/*
 * Backs a license registration screen: it shows the license the application holds, activates one
 * online or from an imported JSON file, surrenders it, opens a password reset page and starts an
 * updater. Bindable properties mirror license values kept as static state on App, and
 * ShowLicenseStatus copies that state into them after each check or activation. Construction first
 * ensures the license table exists, then fills the server name and installation type, then runs
 * CheckForLicense. CheckForLicense loads the stored license, may mark a free copy expired, and can
 * close the screen. Imports and surrenders clear the license registration table, and the
 * activation paths close the screen once a single or multi-user license is in place.
 */
using System;
using System.Web;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Caliburn.Micro;
using PrideTor;
using Newtonsoft.Json;
using EvviTo.Controls;
using static EvviTo.Core.SharedModel;
using DialogResult = System.Windows.Forms.DialogResult;
using Screen = Caliburn.Micro.Screen;
using TextBox = System.Windows.Controls.TextBox;

namespace EvviTo;

internal class RegistrationNewViewModel : Screen, INotifyPropertyChanged
{
    private static NLogLogger Logger = new(typeof(RegistrationNewViewModel));

    private string _registeredUserID;

    /// <summary>
    /// Starts true so the user ID box can be edited until CheckForLicense finds a stored license
    /// user ID.
    /// </summary>
    private bool _isRegisteredUserIDEnable = true;

    private string _tpcrn;

    private string _registeredSiteKey;

    private string _serverPCName;

    private string _licenseComputer;

    private string _siteKey;

    private string _licLocation;

    private string _password;

    private string _installationType;

    private bool _closeFormIfLicense;

    /// <summary>
    /// Every setter here compares with the stored value (ordinally for strings) and raises a change
    /// notification only when the value differs, so assigning the same value again does not refresh
    /// the view.
    /// </summary>
    public string RegisteredUserID
    {
        get
        {
            return _registeredUserID;
        }
        set
        {
            if (!string.Equals(_registeredUserID, value, StringComparison.Ordinal))
            {
                _registeredUserID = value;
                NotifyOfPropertyChange("RegisteredUserID");
            }
        }
    }

    public bool IsRegisteredUserIDEnable
    {
        get
        {
            return _isRegisteredUserIDEnable;
        }
        set
        {
            if (_isRegisteredUserIDEnable != value)
            {
                _isRegisteredUserIDEnable = value;
                NotifyOfPropertyChange("IsRegisteredUserIDEnable");
            }
        }
    }

    public string TPCRN
    {
        get
        {
            return _tpcrn;
        }
        set
        {
            if (!string.Equals(_tpcrn, value, StringComparison.Ordinal))
            {
                _tpcrn = value;
                NotifyOfPropertyChange("TPCRN");
            }
        }
    }

    public string RegisteredSiteKey
    {
        get
        {
            return _registeredSiteKey;
        }
        set
        {
            if (!string.Equals(_registeredSiteKey, value, StringComparison.Ordinal))
            {
                _registeredSiteKey = value;
                NotifyOfPropertyChange("RegisteredSiteKey");
            }
        }
    }

    public string ServerPCName
    {
        get
        {
            return _serverPCName;
        }
        set
        {
            if (!string.Equals(_serverPCName, value, StringComparison.Ordinal))
            {
                _serverPCName = value;
                NotifyOfPropertyChange("ServerPCName");
            }
        }
    }

    public string LicenseComputer
    {
        get
        {
            return _licenseComputer;
        }
        set
        {
            if (!string.Equals(_licenseComputer, value, StringComparison.Ordinal))
            {
                _licenseComputer = value;
                NotifyOfPropertyChange("LicenseComputer");
            }
        }
    }

    public string SiteKey
    {
        get
        {
            return _siteKey;
        }
        set
        {
            if (!string.Equals(_siteKey, value, StringComparison.Ordinal))
            {
                _siteKey = value;
                NotifyOfPropertyChange("SiteKey");
            }
        }
    }

    public string LicLocation
    {
        get
        {
            return _licLocation;
        }
        set
        {
            if (!string.Equals(_licLocation, value, StringComparison.Ordinal))
            {
                _licLocation = value;
                NotifyOfPropertyChange("LicLocation");
            }
        }
    }

    public string Password
    {
        get
        {
            return _password;
        }
        set
        {
            if (!string.Equals(_password, value, StringComparison.Ordinal))
            {
                _password = value;
                NotifyOfPropertyChange("Password");
            }
        }
    }

    public string InstallationType
    {
        get
        {
            return _installationType;
        }
        set
        {
            if (!string.Equals(_installationType, value, StringComparison.Ordinal))
            {
                _installationType = value;
                NotifyOfPropertyChange("InstallationType");
            }
        }
    }

    /// <summary>
    /// When true, the screen closes itself as soon as a single or multi-user license is seen, in
    /// CheckForLicense and in OnViewLoaded; the constructor sets it to true unless told otherwise.
    /// </summary>
    private bool CloseFormIfLicense
    {
        get
        {
            return _closeFormIfLicense;
        }
        set
        {
            if (_closeFormIfLicense != value)
            {
                _closeFormIfLicense = value;
                NotifyOfPropertyChange("CloseFormIfLicense");
            }
        }
    }

    public RegistrationNewViewModel(bool blnCloseFormIfLicense = true)
    {
        try
        {
            Logger.Debug("Entered Constructor");
            // Runs before CheckForLicense because the license check and later imports use the
            // licenseregistrationdetails table.
            CreateLicenseRegistrationTable();
            CloseFormIfLicense = blnCloseFormIfLicense;
            ServerPCName = App.AppSetting.SiteKeyMachineName;
            // The configured site key machine name becomes the server name only when none is set
            // yet, so an existing App.ServerName is kept.
            if (string.IsNullOrEmpty(App.ServerName))
            {
                App.ServerName = ServerPCName;
            }
            if (!App.blnServerInstallation)
            {
                InstallationType = "Client";
            }
            else
            {
                InstallationType = "Server";
            }
            CheckForLicense();
            Logger.Debug("Exited Constructor");
        }
        catch (Exception ex)
        {
            Logger.Error(ex);
        }
    }

    /// <summary>
    /// Loads the stored license through LicenseTool, then updates the screen from the resulting App
    /// state. A free copy goes through CheckExpiry first, so a lapsed one reaches ShowLicenseStatus
    /// already downgraded to DemoExpired.
    /// </summary>
    private async Task CheckForLicense()
    {
        try
        {
            await LicenseTool.CheckLicenseFromDB();
            // Once a licensed user ID exists, the user ID field is locked so activation and
            // surrender use that ID.
            if (!string.IsNullOrEmpty(App.LicenseUserId))
            {
                IsRegisteredUserIDEnable = false;
            }
            if (App.LicenseVersion == App.LicenseTypes.Free)
            {
                CheckExpiry();
            }
            ShowLicenseStatus();
            if (CloseFormIfLicense && (App.LicenseVersion == App.LicenseTypes.SingleUser || App.LicenseVersion == App.LicenseTypes.Multiuser))
            {
                TryClose();
            }
        }
        catch (Exception ex)
        {
            Logger.Error(ex);
        }
    }

    /// <summary>
    /// Creates the license registration table with MySQL syntax. The statement has no existence
    /// check, so when the table is already there it throws and the empty catch ignores the error.
    /// This lets the constructor call it on every start.
    /// </summary>
    private void CreateLicenseRegistrationTable()
    {
        try
        {
            using MainContext mainContext = new();
            mainContext.Database.Connection.Open();
            System.Data.Common.DbCommand dbCommand = mainContext.Database.Connection.CreateCommand();
            dbCommand.CommandText = "CREATE TABLE `licenseregistrationdetails` (`Id` int(11) NOT NULL AUTO_INCREMENT,`UserID` varchar(255) DEFAULT NULL, `Location` varchar(255) DEFAULT NULL,`TPCRN` varchar(20) DEFAULT NULL,`Password` varchar(50) DEFAULT NULL,`LicenseComputerName` varchar(50) DEFAULT NULL,`SiteKeyComputerName` varchar(50) DEFAULT NULL,`SiteKey` varchar(255) DEFAULT NULL, `LicenseKey` text,`BlockLicense` tinyint(1) DEFAULT '0',`IsMultiuser` tinyint(1) DEFAULT '0',PRIMARY KEY (`Id`)) ENGINE=InnoDB DEFAULT CHARSET=utf8;";
            dbCommand.ExecuteNonQuery();
        }
        catch
        {
        }
    }

    /// <summary>
    /// Once the view is loaded, the screen is closed if closing on license is requested and the
    /// license type is single or multi-user. Any error here also closes the screen.
    /// </summary>
    protected override void OnViewLoaded(object view)
    {
        base.OnViewLoaded(view);
        try
        {
            Logger.Debug("Entered OnViewLoaded");
            if (CloseFormIfLicense && (App.LicenseVersion == App.LicenseTypes.SingleUser || App.LicenseVersion == App.LicenseTypes.Multiuser))
            {
                TryClose();
            }
            Logger.Debug("Exited OnViewLoaded");
        }
        catch (Exception ex)
        {
            Logger.Error(ex);
            TryClose();
        }
    }

    /// <summary>
    /// Copies the license values held on App into the bound properties. LicenseComputer falls back
    /// to App.ServerName and the location falls back to "GST" when they are empty.
    /// </summary>
    private void ShowLicenseStatus()
    {
        if (App.blnServerInstallation)
        {
            InstallationType = "Server";
        }
        else
        {
            InstallationType = "Client";
        }
        RegisteredUserID = App.LicenseUserId;
        Password = App.LicensePWD;
        RegisteredSiteKey = App.LicenseSiteKey;
        TPCRN = App.LicenseTPCRN;
        LicLocation = App.LicenseLocation;
        LicenseComputer = App.LicenseSiteKeyComputerName;
        if (string.IsNullOrEmpty(LicenseComputer))
        {
            LicenseComputer = App.ServerName;
        }
        if (string.IsNullOrEmpty(LicLocation))
        {
            LicLocation = "GST";
        }
        // The site key depends on where the database is hosted. A cloud-hosted database hashes the
        // user ID, but only when one is present. A non-cloud server installation uses the
        // server-bound key. A non-cloud client installation leaves SiteKey unchanged.
        if (App.IsDatabaseCloudHosted)
        {
            if (!string.IsNullOrEmpty(RegisteredUserID))
            {
                SiteKey = TPCrypto.GetHashKey(RegisteredUserID);
            }
        }
        else if (App.blnServerInstallation)
        {
            SiteKey = LicenseKey.GetServerBoundSiteKey();
        }
    }

    /// <summary>
    /// Keeps the free period's end date in the first DataBaseVersion row. It returns without change
    /// when there is no such row.
    /// </summary>
    private void CheckExpiry()
    {
        try
        {
            using MainContext mainContext = new();
            DataBaseVersion dataBaseVersion = mainContext.dbDataBaseVersion.FirstOrDefault();
            if (dataBaseVersion == null)
            {
                return;
            }
            DateTime? logDateTime = dataBaseVersion.LogDateTime;
            if (logDateTime.HasValue)
            {
                // CompareTo returns a positive value only when the current time is past the stored
                // date. For example, a date stored 365 days ago plus 365 days is today; one day
                // later Now is greater, so the license becomes DemoExpired.
                int num = DateTime.Now.CompareTo(dataBaseVersion.LogDateTime);
                if (num > 0)
                {
                    App.LicenseVersion = App.LicenseTypes.DemoExpired;
                }
            }
            else
            {
                // On the first check no date exists yet, so one is written as 365 days from now.
                // This check leaves the license type unchanged.
                dataBaseVersion.LogDateTime = DateTime.Now.AddDays(365.0);
                mainContext.Entry(dataBaseVersion).State = EntityState.Modified;
                mainContext.SaveChanges();
            }
        }
        catch (Exception ex)
        {
            Logger.Error(ex);
        }
    }

    /// <summary>
    /// A WPF PasswordBox does not expose its password for binding, so the view passes the box
    /// itself. Any other argument fails the cast and the error is only logged.
    /// </summary>
    public void PasswordChange(object Pwd)
    {
        try
        {
            PasswordBox passwordBox = (PasswordBox)Pwd;
            Password = passwordBox.Password;
        }
        catch (Exception ex)
        {
            Logger.Error(ex);
        }
    }

    /// <summary>
    /// With a cloud-hosted database the site key is a hash of the user ID, so it is rebuilt
    /// whenever the ID changes.
    /// </summary>
    public void UserIDChanged()
    {
        try
        {
            if (App.IsDatabaseCloudHosted)
            {
                SiteKey = TPCrypto.GetHashKey(RegisteredUserID);
            }
        }
        catch (Exception ex)
        {
            Logger.Error(ex);
        }
    }

    public void ProductDemo()
    {
        try
        {
            Logger.Debug("Entered ProductDemo");
            // Shuts the application down when the license is free or expired and either this is a
            // client installation or the configured site key machine name differs from this
            // machine. The name comparison is trimmed and case-insensitive. For example, on a
            // server installation, " pc1 " on machine "PC1" matches, so the screen is only closed.
            if ((App.LicenseVersion == App.LicenseTypes.Free || App.LicenseVersion == App.LicenseTypes.DemoExpired) && (!App.blnServerInstallation || !(App.AppSetting?.SiteKeyMachineName ?? "").Trim().ToUpper().Equals(Environment.MachineName.ToUpper())))
            {
                System.Windows.MessageBox.Show("To enjoy the LAN connectivity of EvviTo please contact 0700-5550100 for License Copy");
                try
                {
                    // Explicit shutdown mode is set before Shutdown so that closing windows during
                    // shutdown does not decide the application's exit on its own.
                    System.Windows.Application.Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;
                    System.Windows.Application.Current.Shutdown();
                }
                catch
                {
                }
            }
            else if (App.LicenseVersion == App.LicenseTypes.DemoExpired)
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

    private async Task CheckFreeVersionForExpiry()
    {
        try
        {
            if (string.IsNullOrEmpty(App.strRegisteredEmailID) || string.IsNullOrEmpty(App.strRegisteredMobileNo))
            {
                return;
            }
            MainContext ctx = new();
            long NoOfAssessee = ctx.dbTaxPayerInfo.Count();
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            string url = "https://products.vendor.example/api/ProductRegistration?ProductCode=TPGST&RegisteredEmailID=" + HttpUtility.UrlEncode(App.strRegisteredEmailID) + "&RegisteredMobileNo=" + App.strRegisteredMobileNo + "&SiteKey=" + HttpUtility.UrlEncode(LicenseKey.GetServerBoundSiteKey()) + "&PCName=" + HttpUtility.UrlEncode(Environment.MachineName) + "&NoOfAssessee=" + NoOfAssessee;
            ProductRegistrationDetails regDetails = new();
            using WebClient wc = new();
            string response = wc.DownloadString(url);
            if (string.IsNullOrEmpty(response))
            {
                return;
            }
            regDetails = JsonConvert.DeserializeObject<ProductRegistrationDetails>(response);
            if (regDetails.IsSuccess && regDetails.NoOfDaysAsOnCurrentDate > 365)
            {
                App.LicenseVersion = App.LicenseTypes.DemoExpired;
                System.Windows.MessageBox.Show("Your Demo Free License Version Expired. Contact Example Tax Software Ltd. 0700-5550100" + Environment.NewLine + "Registered Email ID : " + App.strRegisteredEmailID + " and Registered Mobile No :" + App.strRegisteredMobileNo);
            }
        }
        catch (Exception ex)
        {
            Logger.Error(ex);
        }
    }

    /// <summary>
    /// Sends the values bound on screen to the online license check, then refreshes the display
    /// from the updated App state. The screen closes only if the result is a single or multi-user
    /// license.
    /// </summary>
    public async void ActivateOrUpdateLicense()
    {
        await LicenseTool.CheckOnlineLicense(RegisteredUserID, Password, SiteKey, LicLocation, ServerPCName, LicenseComputer, true, true, false);
        ShowLicenseStatus();
        if (App.LicenseVersion == App.LicenseTypes.SingleUser || App.LicenseVersion == App.LicenseTypes.Multiuser)
        {
            TryClose();
        }
    }

    public void ActivateProductUsingImportLicenseFile()
    {
        try
        {
            Logger.Debug("Entered ActivateProduct");
            OpenFileDialog myOpenFileDialog = new();
            myOpenFileDialog.Filter = "TaxPro License File (*.json) | *.json";
            myOpenFileDialog.Title = "Select TaxPro License File for the Activation of EvviTo";
            // Cancelling the file dialog closes the whole screen, not just the dialog.
            if (myOpenFileDialog.ShowDialog() == DialogResult.Cancel)
            {
                TryClose();
                return;
            }
            ImportLicense(myOpenFileDialog.FileName);
            // ImportLicense sets App.LicenseVersion before its first await, so this check already
            // sees the imported type, while the database save continues afterward. An import that
            // leaves the copy expired also closes the screen.
            if (App.LicenseVersion == App.LicenseTypes.SingleUser || App.LicenseVersion == App.LicenseTypes.Multiuser || App.LicenseVersion == App.LicenseTypes.DemoExpired)
            {
                TryClose();
            }
            else
            {
                System.Windows.MessageBox.Show("License not activate. Please check you have imported valid License File");
            }
            Logger.Debug("Exited ActivateProduct");
        }
        catch (Exception ex)
        {
            System.Windows.MessageBox.Show(ex.Message);
            Logger.Error(ex);
        }
    }

    /// <summary>
    /// Reads a JSON registration file, decrypts its license detail with the site key, and only
    /// accepts it if the product name has the expected prefix. On success it copies the license
    /// into App state and the bound properties, and replaces the stored registration row. A missing
    /// file returns silently; any other rejection shows "Invalid License File".
    /// </summary>
    private async void ImportLicense(string strFileName)
    {
        try
        {
            Logger.Debug("Entered ProductDemo");
            if (!File.Exists(strFileName))
            {
                return;
            }
            RegistrationDetails RegDetails = JsonConvert.DeserializeObject<RegistrationDetails>(File.ReadAllText(strFileName));
            if (RegDetails != null && !string.IsNullOrEmpty(RegDetails.EncLicDetail))
            {
                // The decryption key must match the key used when the license was issued. That is
                // the server-bound site key, or, for a cloud-hosted database, the hash of the user
                // ID currently entered.
                string strSiteKey = LicenseKey.GetServerBoundSiteKey();
                if (App.IsDatabaseCloudHosted)
                {
                    strSiteKey = TPCrypto.GetHashKey(RegisteredUserID);
                }
                // The first three characters of EncLicDetail are dropped before the Base64 text is
                // decrypted as AES into UTF-8 JSON.
                LicenseDetailsV2 licDetails = JsonConvert.DeserializeObject<LicenseDetailsV2>(TPCrypto.AesDecryptBase64ToUTF8(RegDetails.EncLicDetail.Substring(3), strSiteKey));
                if (licDetails != null && (licDetails?.PN?.StartsWith("EvviTo") ?? false))
                {
                    RegisteredUserID = RegDetails.UserId;
                    App.LicenseUserId = RegDetails.UserId;
                    RegisteredSiteKey = strSiteKey;
                    TPCRN = App.LicenseTPCRN;
                    App.LicenseSiteKey = RegisteredSiteKey;
                    App.LicenseProduct = licDetails.PN;
                    if (App.LicenseProduct.Contains("EvviTo Corporate"))
                    {
                        App.IsCorporateVersion = true;
                    }
                    App.LicenseFY = licDetails.Ver;
                    LicLocation = licDetails.LO;
                    App.LicenseLocation = LicLocation;
                    App.IsLicenseBlocked = licDetails.IsLicenseBlocked;
                    App.IsLicenseMultiuser = licDetails.IsMultiuser;
                    // A blocked license still has its details copied, but the license version
                    // stays whatever it was before.
                    if (!App.IsLicenseBlocked)
                    {
                        if (App.IsLicenseMultiuser)
                        {
                            App.LicenseVersion = App.LicenseTypes.Multiuser;
                        }
                        else
                        {
                            App.LicenseVersion = App.LicenseTypes.SingleUser;
                        }
                    }
                    ServerPCName = App.ServerName;
                    LicenseComputer = Environment.MachineName;
                    App.LicenseSiteKeyComputerName = Environment.MachineName;
                    SiteKey = strSiteKey;
                    if (!string.IsNullOrEmpty(licDetails.FE))
                    {
                        GSTLicenseFeatures gSTLicenseFeatures = JsonConvert.DeserializeObject<GSTLicenseFeatures>(licDetails.FE);
                        if (gSTLicenseFeatures != null)
                        {
                            App.NumberOfTransactionsSupported = gSTLicenseFeatures.NoOfTransaction;
                        }
                        // A corporate license whose features give zero transactions falls back to
                        // 8000.
                        if (App.NumberOfTransactionsSupported == 0 && App.IsCorporateVersion)
                        {
                            App.NumberOfTransactionsSupported = 8000;
                        }
                    }
                    using (MainContext db = new())
                    {
                        // Every existing registration row is removed, whether there is one or
                        // many, and the new record is added afterward. After an import the table
                        // therefore holds only this license. An empty table skips the removal.
                        List<LicenseRegistrationDetails> lstlicDetail = db.dbLicenseRegistrationDetails.ToList();
                        if (lstlicDetail != null)
                        {
                            if (lstlicDetail.Count > 1)
                            {
                                db.dbLicenseRegistrationDetails.RemoveRange(lstlicDetail);
                                await db.SaveChangesAsync();
                            }
                            else if (lstlicDetail.Count == 1)
                            {
                                db.dbLicenseRegistrationDetails.Remove(lstlicDetail.FirstOrDefault());
                                await db.SaveChangesAsync();
                            }
                        }
                        LicenseRegistrationDetails regDetail = new()
                        {
                            UserID = App.LicenseUserId,
                            Location = App.LicenseLocation,
                            Password = App.LicensePWD,
                            LicenseComputerName = App.ServerName,
                            SiteKeyComputerName = Environment.MachineName,
                            TPCRN = App.LicenseTPCRN,
                            SiteKey = strSiteKey,
                            LicenseKey = RegDetails.EncLicDetail,
                            BlockLicense = licDetails.IsLicenseBlocked,
                            IsMultiuser = licDetails.IsMultiuser
                        };
                        db.dbLicenseRegistrationDetails.Add(regDetail);
                        await db.SaveChangesAsync();
                    }
                    System.Windows.MessageBox.Show("License File Imported Successfully");
                    Logger.Debug("Exited ProductDemo");
                    return;
                }
            }
            System.Windows.MessageBox.Show("Invalid License File");
        }
        catch (Exception ex)
        {
            Logger.Error(ex);
        }
    }

    /// <summary>
    /// Asks the registration service to surrender the license for the shown user, password,
    /// RegisteredSiteKey and location. Local registration rows are deleted only when the service
    /// reports success. A failure shows its error code and outcome text instead.
    /// </summary>
    public async void SurrenderLicense()
    {
        try
        {
            TxnResp surrenderResp = await RegistrationApi.SurrenderLicense(RegisteredUserID, Password, "EvviTo", RegisteredSiteKey, LicLocation);
            if (surrenderResp.isSuccess)
            {
                using (MainContext db = new())
                {
                    List<LicenseRegistrationDetails> lstlicDetail = db.dbLicenseRegistrationDetails.ToList();
                    if (lstlicDetail != null)
                    {
                        if (lstlicDetail.Count > 1)
                        {
                            db.dbLicenseRegistrationDetails.RemoveRange(lstlicDetail);
                            await db.SaveChangesAsync();
                        }
                        else if (lstlicDetail.Count == 1)
                        {
                            db.dbLicenseRegistrationDetails.Remove(lstlicDetail.FirstOrDefault());
                            await db.SaveChangesAsync();
                        }
                    }
                }
                System.Windows.MessageBox.Show("License Surrendered Successfully.");
            }
            else
            {
                System.Windows.MessageBox.Show(surrenderResp.ErrorCode + " : " + surrenderResp.txnOutCome);
            }
        }
        catch (Exception ex)
        {
            System.Windows.MessageBox.Show(ex.Message);
            Logger.Error(ex);
        }
    }

    public async void ResetPassword()
    {
        try
        {
            // Opens the password reset page in the default browser, passing the URL-encoded user
            // ID as a query value.
            Process.Start("https://crm.vendor.example/CRM/CrmResetPassword?UserID=" + HttpUtility.UrlEncode(RegisteredUserID));
        }
        catch (Exception ex)
        {
            System.Windows.MessageBox.Show(ex.Message);
            Logger.Error(ex);
        }
    }

    /// <summary>
    /// Starts the updater executable that sits in the application's base directory, with that
    /// directory as its working directory, and does not wait for it to finish. Failures to start it
    /// are ignored.
    /// </summary>
    public async void UpdateEvviToLatestVersion()
    {
        try
        {
            Process process = new();
            process.StartInfo.FileName = AppDomain.CurrentDomain.BaseDirectory + "UpdateEvviTo.exe";
            process.StartInfo.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
            process.StartInfo.Arguments = "";
            process.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
            process.Start();
        }
        catch
        {
        }
    }
}
