/*
 * Decides the application's license state at startup and keeps it in static App fields.
 * CheckLicenseFromDB reads the first saved registration row, decrypts its license payload with the
 * site key and maps it to Demo, SingleUser or Multiuser. When no row exists, it falls back to
 * CheckOldLicense, which matches machine keys from GetSiteKey against legacy rows, and may then
 * download a fresh license by TPCRN. CheckOnlineLicense asks the registration service by user ID,
 * replaces the registration table with the one returned row and writes a registry value. Whenever
 * a single-user license results, CheckLicenseLoginUser ties the seat to the first computer
 * recorded and shuts the application down on any other computer.
 */
using CIGetMAC;
using PrideTor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using System.Windows;

namespace EvviTo
{
    public static class LicenseTool
    {
        /// <summary>
        /// Holds the site key that this installation expects to find in a registration row.
        /// CheckLicenseFromDB fills it only on a server installation: first from
        /// LicenseKey.GetServerBoundSiteKey, then, if that is empty, from the registration row
        /// whose LicenseComputerName equals this machine's name. It becomes an empty string when no
        /// row matches.
        /// </summary>
        public static string ThisMachineSiteKey { get; set; }
        static EvviTo.Controls.NLogLogger Logger = new EvviTo.Controls.NLogLogger(typeof(LicenseTool));
        /// <summary>
        /// Entry point of the license check, and it never throws to its caller. The site-key lookup
        /// and the main body each catch their own exceptions, so a failure leaves the App license
        /// fields at whatever values they had reached. Callers read the outcome afterwards from
        /// App.LicenseVersion and the other App.License* fields.
        /// </summary>
        public static async Task CheckLicenseFromDB()
        {
            // Any exception while resolving the server site key is discarded, so
            // ThisMachineSiteKey keeps its prior value and the checks below compare against that.
            try
            {
                if (App.blnServerInstallation)
                {
                    LicenseTool.ThisMachineSiteKey = LicenseKey.GetServerBoundSiteKey();
                    if (string.IsNullOrEmpty(LicenseTool.ThisMachineSiteKey))
                    {
                        using (var mdb = new MainContext())
                        {
                            // The null-conditional chain and the ?? turn a missing matching row
                            // into an empty string, so later comparisons see empty rather than
                            // null on this path.
                            LicenseTool.ThisMachineSiteKey = mdb.dbLicenseRegistrationDetails?.FirstOrDefault(x => x.LicenseComputerName == Environment.MachineName)?.SiteKey ?? "";
                        }
                    }
                }
            }
            catch { }

            // The key resolved above is used twice: in the local-server match of the stored row
            // and in the by-TPCRN request further down.
            string strSiteKey = LicenseTool.ThisMachineSiteKey;
            using (MainContext db = new MainContext())
            {
                try
                {
                    // Only the first registration row is read. Both save paths below delete every
                    // row before adding one, so after a save there is only one row.
                    var lstlicDetail = db.dbLicenseRegistrationDetails.FirstOrDefault();
                    if (lstlicDetail != null)
                    {
                        // These App fields are copied from the row before the match test below.
                        // They therefore hold the stored values even when the row does not qualify
                        // and no license details are decoded.
                        App.LicenseUserId = lstlicDetail.UserID ?? "";
                        App.LicenseSiteKey = lstlicDetail.SiteKey ?? "";
                        App.LicenseTPCRN = lstlicDetail.TPCRN ?? "";
                        App.LicensePWD = lstlicDetail.Password ?? "";
                        LicenseDetailsV2 licDetails = null;
                        // The stored license is used in three cases. First, a cloud-hosted
                        // database whose saved site key equals the hash of the user ID. Second, a
                        // server installation, or this machine named as the server, with the saved
                        // site key equal to the resolved one. Third, a client of a multi-user
                        // license whose saved computer name equals the server name,
                        // case-insensitively. In every case the encrypted LicenseKey must be
                        // non-empty. If none of these holds, App.LicenseVersion is left unchanged.
                        if ((App.IsDatabaseCloudHosted && lstlicDetail.SiteKey == TPCrypto.GetHashKey(App.LicenseUserId) || //CloudServer
                            ((App.blnServerInstallation || App.ServerName.ToUpper() == Environment.MachineName.ToUpper()) && lstlicDetail.SiteKey == strSiteKey) || //LocalServer
                            (!App.blnServerInstallation && lstlicDetail.IsMultiuser && lstlicDetail.LicenseComputerName.ToUpper() == App.ServerName.ToUpper()))
                            && !string.IsNullOrEmpty(lstlicDetail.LicenseKey))
                        {
                            // The first three characters of the stored key are dropped before
                            // base64 AES decryption with the site key, and the resulting UTF-8
                            // text is parsed as JSON. A key shorter than three characters, or a
                            // failed decryption, throws and is logged by the outer catch.
                            licDetails = Newtonsoft.Json.JsonConvert.DeserializeObject<LicenseDetailsV2>(TPCrypto.AesDecryptBase64ToUTF8(lstlicDetail.LicenseKey.Substring(3), App.LicenseSiteKey));
                            if (licDetails == null)
                            {
                                App.LicenseVersion = App.LicenseTypes.Demo;
                            }
                            else
                            {
                                App.LicenseProduct = licDetails.PN;
                                // IsCorporateVersion is only ever set to true here, never back to
                                // false, so it stays true once any decoded product name contains
                                // the corporate name.
                                if (App.LicenseProduct.Contains("EvviTo Corporate"))
                                {
                                    App.IsCorporateVersion = true;
                                }
                                App.LicenseFY = licDetails.Ver;
                                App.LicenseLocation = licDetails.LO;
                                App.IsLicenseBlocked = licDetails.IsLicenseBlocked;
                                App.IsLicenseMultiuser = licDetails.IsMultiuser;
                                // A blocked license always ends as Demo, whatever its multi-user
                                // flag says.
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
                                else
                                {
                                    App.LicenseVersion = App.LicenseTypes.Demo;
                                }

                                // Refresh order: a forced check or a blocked license refreshes
                                // with ShowResponse false. Otherwise the licensed year is compared
                                // by the integer value of its first four characters, first against
                                // Shared.GetFYFromdate and then against LicenseCheckForFY, and an
                                // older license triggers a refresh. All three calls pass
                                // IsAutoRenewal true, so no update or error message is shown. A
                                // Ver that is shorter than four characters or not numeric throws,
                                // and the outer catch ends the method, skipping the steps below.
                                if (App.blnRequireToCheckOnlineLicense || App.IsLicenseBlocked)
                                {
                                    await LicenseTool.CheckOnlineLicense(App.LicenseUserId, App.LicensePWD, App.LicenseSiteKey, App.LicenseLocation, App.ServerName, App.ServerName, false, false, true);
                                }
                                else if (Convert.ToInt32(App.LicenseFY.Substring(0, 4)) < Convert.ToInt32(Shared.GetFYFromdate().Substring(0, 4)))
                                {
                                    await LicenseTool.CheckOnlineLicense(App.LicenseUserId, App.LicensePWD, App.LicenseSiteKey, App.LicenseLocation, App.ServerName, App.ServerName, true, false, true);
                                }
                                else if (Convert.ToInt32(App.LicenseFY.Substring(0, 4)) < Convert.ToInt32(LicenseCheckForFY.Substring(0, 4)))
                                {
                                    await LicenseTool.CheckOnlineLicense(App.LicenseUserId, App.LicensePWD, App.LicenseSiteKey, App.LicenseLocation, App.ServerName, App.ServerName, true, false, true);
                                }

                                // Features are read from the locally decoded licDetails. The
                                // refresh above updates App fields, not this variable.
                                GSTLicenseFeatures oGSTLicenseFeatures;
                                if (!string.IsNullOrEmpty(licDetails.FE))
                                {
                                    oGSTLicenseFeatures = Newtonsoft.Json.JsonConvert.DeserializeObject<GSTLicenseFeatures>(licDetails.FE);
                                    if (oGSTLicenseFeatures != null)
                                    {
                                        App.NumberOfTransactionsSupported = oGSTLicenseFeatures.NoOfTransaction;
                                    }

                                    // Worked example: a corporate product whose features give
                                    // NoOfTransaction 0 ends with 8000, while a non-corporate
                                    // product stays at 0. This fallback applies only when FE is
                                    // non-empty.
                                    if (App.NumberOfTransactionsSupported == 0 && App.IsCorporateVersion)
                                    {
                                        App.NumberOfTransactionsSupported = 8000;
                                    }
                                }
                                // Only single-user licenses claim a seat, and
                                // CheckLicenseLoginUser may reset the license to Demo and shut the
                                // application down.
                                if (App.LicenseVersion == App.LicenseTypes.SingleUser)
                                {
                                    CheckLicenseLoginUser();
                                }

                                App.LicenseSiteKeyComputerName = App.ServerName;
                            }
                        }
                    }
                    else if (App.blnServerInstallation || (!App.blnServerInstallation && App.ServerName.ToUpper() == Environment.MachineName.ToUpper()))
                    {
                        // CheckOldLicense fills App.LicenseTPCRN, App.LicenseLocation and
                        // App.LicenseVersion from the legacy table. The download below runs only
                        // if it found a single-user or multi-user license.
                        CheckOldLicense();
                        if (App.LicenseVersion == App.LicenseTypes.SingleUser || App.LicenseVersion == App.LicenseTypes.Multiuser)
                        {
                            TxnRespWithObj<RegistrationDetails> reg = null;

                            // A null response would throw on reg.IsSuccess, and the outer catch
                            // would log it.
                            reg = await RegistrationApi.GetLicenseByTPCRN(App.LicenseTPCRN, strSiteKey, App.LicenseLocation, "EvviTo", Environment.MachineName, App.IsDatabaseCloudHosted);
                            if (reg.IsSuccess && reg.RespObj != null)
                            {
                                App.LicenseUserId = reg.RespObj.UserId ?? "";
                                App.LicensePWD = reg.RespObj.UserPassword ?? "";
                                // A cloud-hosted database derives the decryption key from the
                                // returned user ID, which matches the cloud test used when the row
                                // is read back on the next start. Otherwise the locally resolved
                                // site key is used.
                                if (App.IsDatabaseCloudHosted)
                                    App.LicenseSiteKey = TPCrypto.GetHashKey(App.LicenseUserId);
                                else
                                    App.LicenseSiteKey = strSiteKey;
                                if (!string.IsNullOrEmpty(reg.RespObj.EncLicDetail))
                                {
                                    LicenseDetailsV2 licDetails2 = Newtonsoft.Json.JsonConvert.DeserializeObject<LicenseDetailsV2>(TPCrypto.AesDecryptBase64ToUTF8(reg.RespObj.EncLicDetail.Substring(3), App.LicenseSiteKey));
                                    if (licDetails2 != null)
                                    {
                                        App.LicenseProduct = licDetails2.PN;
                                        if (App.LicenseProduct.Contains("EvviTo Corporate"))
                                        {
                                            App.IsCorporateVersion = true;
                                        }
                                        App.LicenseFY = licDetails2.Ver;
                                        App.LicenseLocation = licDetails2.LO;
                                        App.IsLicenseBlocked = licDetails2.IsLicenseBlocked;
                                        App.IsLicenseMultiuser = licDetails2.IsMultiuser;
                                        App.LicenseSiteKeyComputerName = Environment.MachineName;
                                        // Unlike the stored-row path, a blocked license here
                                        // leaves App.LicenseVersion unchanged, so it keeps the
                                        // value CheckOldLicense set.
                                        if (App.IsLicenseMultiuser && !App.IsLicenseBlocked)
                                        {
                                            App.LicenseVersion = App.LicenseTypes.Multiuser;
                                        }
                                        else if (!App.IsLicenseBlocked)
                                        {
                                            App.LicenseVersion = App.LicenseTypes.SingleUser;
                                        }
                                        GSTLicenseFeatures oGSTLicenseFeatures;
                                        if (!string.IsNullOrEmpty(licDetails2.FE))
                                        {
                                            oGSTLicenseFeatures = Newtonsoft.Json.JsonConvert.DeserializeObject<GSTLicenseFeatures>(licDetails2.FE);
                                            if (oGSTLicenseFeatures != null)
                                            {
                                                App.NumberOfTransactionsSupported = oGSTLicenseFeatures.NoOfTransaction;
                                            }

                                            if (App.NumberOfTransactionsSupported == 0 && App.IsCorporateVersion)
                                            {
                                                App.NumberOfTransactionsSupported = 8000;
                                            }
                                        }

                                        // The table is emptied before the new row is inserted, so
                                        // the next start's FirstOrDefault reads this license. Both
                                        // branches remove every row; the split only chooses
                                        // between RemoveRange and Remove.
                                        var lstlicDetail2 = db.dbLicenseRegistrationDetails.ToList();
                                        if (lstlicDetail2 != null)
                                        {
                                            if (lstlicDetail2.Count > 1)
                                            {
                                                db.dbLicenseRegistrationDetails.RemoveRange(lstlicDetail2);
                                                await db.SaveChangesAsync();
                                            }
                                            else if (lstlicDetail2.Count == 1)
                                            {
                                                db.dbLicenseRegistrationDetails.Remove(lstlicDetail2.FirstOrDefault());
                                                await db.SaveChangesAsync();
                                            }

                                        }

                                        // The new row stores the server name in both computer
                                        // fields. It keeps the raw EncLicDetail, including its
                                        // three leading characters, in the form the stored-row
                                        // path decodes.
                                        LicenseRegistrationDetails licDetail = new LicenseRegistrationDetails();
                                        licDetail.UserID = App.LicenseUserId;
                                        licDetail.Location = App.LicenseLocation;
                                        licDetail.Password = App.LicensePWD;
                                        licDetail.LicenseComputerName = App.ServerName;
                                        licDetail.SiteKeyComputerName = App.ServerName;
                                        licDetail.TPCRN = App.LicenseTPCRN;
                                        licDetail.SiteKey = App.LicenseSiteKey;
                                        licDetail.LicenseKey = reg.RespObj.EncLicDetail;
                                        licDetail.BlockLicense = licDetails2.IsLicenseBlocked;
                                        licDetail.IsMultiuser = licDetails2.IsMultiuser;
                                        db.dbLicenseRegistrationDetails.Add(licDetail);
                                        await db.SaveChangesAsync();
                                        try
                                        {
                                            // The current date, formatted as day, abbreviated
                                            // month and year, is written under the application's
                                            // key in HKEY_CURRENT_USER. If the key does not exist
                                            // the write is skipped silently, and any registry
                                            // error is only logged.
                                            var reguser = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Northwind Works\EvviTo", true);
                                            if (reguser != null)
                                            {
                                                reguser.SetValue("LLCD", DateTime.Now.ToString("dd-MMM-yyyy"));
                                            }

                                        }
                                        catch (Exception exp) { Logger.Error(exp); }
                                        if (App.LicenseVersion == App.LicenseTypes.SingleUser)
                                        {
                                            CheckLicenseLoginUser();
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Clients with no saved registration row rely only on the legacy table
                        // match.
                        CheckOldLicense();
                    }
                }
                catch (Exception ex) { Logger.Error(ex); }
            }
        }

        /// <summary>
        /// Threshold year for the stored-row refresh. Only its first four characters are read, and
        /// they are parsed as an integer.
        /// </summary>
        public static string LicenseCheckForFY { get; set; } = "2026-2027";

        /// <summary>
        /// Reads the legacy dbLicenseDetails table, whose fields are decrypted with
        /// Shared.DecryptString. A row qualifies when any comma-separated value from GetSiteKey
        /// equals any comma-separated value in the row's decrypted site key; for example, machine
        /// value "A,B" and stored "B,C" match on B. The first qualifying row sets the App license
        /// fields and the method returns. With no match, nothing changes.
        /// </summary>
        private static void CheckOldLicense()
        {
            try
            {
                string strVal = "";
                Logger.Debug("Entered CheckForLicense");
                var strMac = GetSiteKey();
                // GetSiteKey returns text containing "error" when the key lookup fails. The legacy
                // check is then skipped and the App fields stay as they were.
                if (strMac.Contains("error"))
                {
                    return;
                }
                using (var db = new MainContext())
                {
                    strVal = "";
                    List<string> lstmac = new List<string>();
                    List<string> lstmac2 = new List<string>();
                    // An empty machine key leaves lstmac empty, so no legacy row can match.
                    if (strMac != "")
                    {
                        lstmac = strMac.Split(',').ToList();
                    }
                    string strpwd = Shared.EncryptString("EvviTo");
                    var lstlicDetail = db.dbLicenseDetails.ToList();
                    // The whole legacy table is serialized as indented JSON into
                    // App.LicensePayload before any matching.
                    if (lstlicDetail != null)
                        App.LicensePayload = Newtonsoft.Json.JsonConvert.SerializeObject(lstlicDetail, Newtonsoft.Json.Formatting.Indented);
                    // Each field is fetched by projecting the whole table to a list and taking
                    // element i.
                    for (int i = 0; i < db.dbLicenseDetails.Count(); i++)
                    {
                        strVal = (db.dbLicenseDetails?.Select(x => x.SiteKey).ToList()[i])?.ToString() ?? "";
                        if (!String.IsNullOrEmpty(strVal))
                        {
                            strVal = Shared.DecryptString(strVal);
                        }
                        string strTPCRN = (db.dbLicenseDetails?.Select(x => x.TPCRN).ToList()[i])?.ToString() ?? "";
                        if (!String.IsNullOrEmpty(strTPCRN))
                        {
                            strTPCRN = Shared.DecryptString(strTPCRN);
                        }
                        string strlocation = (db.dbLicenseDetails?.Select(x => x.Location).ToList()[i])?.ToString() ?? "";
                        if (!String.IsNullOrEmpty(strlocation))
                        {
                            strlocation = Shared.DecryptString(strlocation);
                        }

                        if (!String.IsNullOrEmpty(strVal))
                        {
                            lstmac2 = strVal.Split(',').ToList();
                        }

                        foreach (string strs in lstmac)
                        {
                            foreach (string str in lstmac2)
                            {
                                if (str == strs)
                                {
                                    string strPdt = (db.dbLicenseDetails?.Select(x => x.ProductName).ToList()[i])?.ToString() ?? "";
                                    string strUnlimitedClientFlag = (db.dbLicenseDetails?.Select(x => x.UnlimitedClientFlag).ToList()[i])?.ToString() ?? "";

                                    if (!String.IsNullOrEmpty(strPdt))
                                    {
                                        strPdt = Shared.DecryptString(strPdt).Trim();
                                    }
                                    if (!String.IsNullOrEmpty(strUnlimitedClientFlag))
                                    {
                                        strUnlimitedClientFlag = Shared.DecryptString(strUnlimitedClientFlag).Trim();
                                    }
                                    // The licensed year is cut from fixed positions in the
                                    // decrypted product name: nine characters from offset 27 for
                                    // corporate names and from offset 17 otherwise. A shorter name
                                    // throws before any App field is assigned for that row, and
                                    // the outer catch logs it.
                                    if (strPdt.Contains("EvviTo Corporate"))
                                    {
                                        App.LicenseFY = strPdt.Substring(27, 9);
                                        App.IsCorporateVersion = true;
                                    }
                                    else
                                    {
                                        App.LicenseFY = strPdt.Substring(17, 9);
                                    }
                                    App.LicenseLocation = strlocation;
                                    App.LicenseTPCRN = strTPCRN;

                                    App.LicenseSiteKey = strVal;
                                    App.LicenseProduct = strPdt;
                                    // A decrypted flag of exactly "1" means multi-user. Anything
                                    // else, including empty, means single-user and goes through
                                    // the seat check.
                                    if (strUnlimitedClientFlag == "1")
                                    {
                                        App.LicenseVersion = App.LicenseTypes.Multiuser;
                                    }
                                    else
                                    {
                                        App.LicenseVersion = App.LicenseTypes.SingleUser;
                                        CheckLicenseLoginUser();
                                    }

                                    // Returning here skips the exit debug log.
                                    return;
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
        }
        /// <summary>
        /// Enforces one seat for single-user licenses through dbLicenseUserLogin. With no rows,
        /// this computer and App.strOperatorID are recorded as the seat holder. With rows present
        /// and none naming this computer, the license fields are cleared to Demo, a message names
        /// the first row's user and computer, and the application is shut down. Errors are logged
        /// and leave the license as it was.
        /// </summary>
        private static void CheckLicenseLoginUser()
        {
            try
            {
                using (var db = new MainContext())
                {
                    List<LicenseUserLogin> lstUserLogin = new List<LicenseUserLogin>(db.dbLicenseUserLogin.ToList());
                    if (lstUserLogin == null || lstUserLogin.Count == 0)
                    {
                        LicenseUserLogin objUserLogin = new LicenseUserLogin();
                        objUserLogin.ComputerName = Environment.MachineName;
                        objUserLogin.UserName = App.strOperatorID;

                        db.dbLicenseUserLogin.Add(objUserLogin);
                        db.Entry(objUserLogin).State = System.Data.Entity.EntityState.Added;
                        db.SaveChanges();
                    }
                    else if (lstUserLogin.Count >= 1)
                    {
                        // Computer names are compared exactly and case-sensitively with
                        // Environment.MachineName, unlike the upper-cased server-name comparisons
                        // elsewhere.
                        if (lstUserLogin.Where(x => x.ComputerName == Environment.MachineName).Count() == 0)
                        {
                            string StrUserName = lstUserLogin[0].UserName;
                            string StrComputer = lstUserLogin[0].ComputerName;
                            App.LicenseVersion = App.LicenseTypes.Demo;
                            App.LicenseFY = "";
                            App.LicenseLocation = "";
                            App.LicenseSiteKey = "";
                            App.LicenseTPCRN = "";
                            MessageBox.Show("You have License of EvviTo for Single User only. You are already login as License User with User :" + StrUserName + " on Computer :" + StrComputer);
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
        /// Builds the machine key that is compared with stored site keys. The value comes from
        /// GetMacClass.GetMACAddress for the server name. The third argument is false when this
        /// machine is the server and true otherwise, and a result containing "error" is retried
        /// once with true. When the settings mark the Master database as cloud hosted, a fixed
        /// twelve-character entry is prepended as an extra comma-separated value, so a legacy row
        /// storing that entry matches. On an exception, the value built so far, possibly empty, is
        /// returned.
        /// </summary>
        private static string GetSiteKey()
        {
            string strVal = "";
            try
            {
                Logger.Debug("Entered GetSiteKey");
                CIGetMAC.GetMacClass getMac = new CIGetMAC.GetMacClass();
                if (App.ServerName.ToUpper() == Environment.MachineName.ToUpper())
                {
                    strVal = getMac.GetMACAddress(App.ServerName.Trim(), "", false);
                }
                else
                {
                    strVal = getMac.GetMACAddress(App.ServerName.Trim(), "", true);
                }
                if (strVal.Contains("error"))
                {
                    strVal = getMac.GetMACAddress(App.ServerName.Trim(), "", true);
                }


                if (App.DbSetting != null)
                {
                    // The ?? false treats a missing config list, or no cloud-hosted Master entry,
                    // as not cloud hosted.
                    if (App.DbSetting?.dbConfigs?.FirstOrDefault(x => x.IsCloudHosted && x.DBFor == "Master")?.IsCloudHosted ?? false)
                    {
                        strVal = "CCCCCCCCCCCC," + strVal;
                    }
                }


                Logger.Debug("Exited GetSiteKey");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return strVal;
        }

        /// <summary>
        /// Downloads the license by user ID and, when the service succeeds, applies it to App
        /// fields and replaces the saved registration row. The update message and error messages
        /// appear only when ShowResponse is true and IsAutoRenewal is false. ShowAllResponse shows
        /// an activation message after any successful response where the update message is not
        /// shown. LicenseMachineName and strSiteKeyMachineName are saved as the row's two computer
        /// names.
        /// </summary>
        public static async Task CheckOnlineLicense(string strUserID, string strPassword, string strSiteKey, string strLocation, string LicenseMachineName, string strSiteKeyMachineName, bool ShowResponse = true, bool ShowAllResponse = false, bool IsAutoRenewal = false)
        {
            try
            {
                var txnResp = await PrideTor.RegistrationApi.GetLicenseByUserID(strUserID, strPassword, strSiteKey, strLocation, "EvviTo", false, strSiteKeyMachineName);
                if (txnResp.IsSuccess && txnResp.RespObj != null)
                {
                    // These App fields are set before decoding, so they change even when the
                    // license payload is empty or fails to decrypt.
                    App.LicenseUserId = txnResp.RespObj.UserId;
                    App.LicensePWD = strPassword;
                    App.LicenseSiteKey = strSiteKey;
                    bool IsLicenseUpdated = false;
                    if (!string.IsNullOrEmpty(txnResp.RespObj.EncLicDetail))
                    {
                        // Decrypted with the caller's strSiteKey after dropping the three leading
                        // characters, as on the stored-row path.
                        LicenseDetailsV2 licDetails = Newtonsoft.Json.JsonConvert.DeserializeObject<LicenseDetailsV2>(TPCrypto.AesDecryptBase64ToUTF8(txnResp.RespObj.EncLicDetail.Substring(3), strSiteKey));

                        if (licDetails == null)
                        {
                            App.LicenseVersion = App.LicenseTypes.Demo;
                        }
                        else
                        {
                            // An update is reported only when the decoded Ver differs from the
                            // year held before this call. For example, a previous empty LicenseFY
                            // and any non-empty Ver counts as updated.
                            if (App.LicenseFY != licDetails.Ver)
                            {
                                IsLicenseUpdated = true;
                            }
                            App.LicenseProduct = licDetails.PN;
                            if (App.LicenseProduct.Contains("EvviTo Corporate"))
                            {
                                App.IsCorporateVersion = true;
                            }
                            App.LicenseFY = licDetails.Ver;
                            App.LicenseLocation = licDetails.LO;
                            App.IsLicenseBlocked = licDetails.IsLicenseBlocked;
                            App.IsLicenseMultiuser = licDetails.IsMultiuser;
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
                            else
                            {
                                App.LicenseVersion = App.LicenseTypes.Demo;
                            }

                            App.LicenseSiteKeyComputerName = strSiteKeyMachineName;

                            GSTLicenseFeatures oGSTLicenseFeatures;
                            if (!string.IsNullOrEmpty(licDetails.FE))
                            {
                                oGSTLicenseFeatures = Newtonsoft.Json.JsonConvert.DeserializeObject<GSTLicenseFeatures>(licDetails.FE);
                                if (oGSTLicenseFeatures != null)
                                {
                                    App.NumberOfTransactionsSupported = oGSTLicenseFeatures.NoOfTransaction;
                                }

                                if (App.NumberOfTransactionsSupported == 0 && App.IsCorporateVersion)
                                {
                                    App.NumberOfTransactionsSupported = 8000;
                                }
                            }
                            // The saved table is emptied and the new row added, so the next
                            // CheckLicenseFromDB reads this license. LicenseTPCRN keeps whatever
                            // App already held, because this response does not supply one.
                            using (MainContext db = new MainContext())
                            {
                                var lstlicDetail = db.dbLicenseRegistrationDetails.ToList();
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

                                LicenseRegistrationDetails licDetail = new LicenseRegistrationDetails();
                                licDetail.UserID = App.LicenseUserId;
                                licDetail.Location = App.LicenseLocation;
                                licDetail.Password = App.LicensePWD;
                                licDetail.LicenseComputerName = LicenseMachineName;
                                licDetail.SiteKeyComputerName = strSiteKeyMachineName;
                                licDetail.TPCRN = App.LicenseTPCRN;
                                licDetail.SiteKey = strSiteKey;
                                licDetail.LicenseKey = txnResp.RespObj.EncLicDetail;
                                licDetail.BlockLicense = licDetails.IsLicenseBlocked;
                                licDetail.IsMultiuser = licDetails.IsMultiuser;
                                db.dbLicenseRegistrationDetails.Add(licDetail);
                                await db.SaveChangesAsync();
                                try
                                {
                                    var reguser = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Northwind Works\EvviTo", true);
                                    if (reguser != null)
                                    {
                                        reguser.SetValue("LLCD", DateTime.Now.ToString("dd-MMM-yyyy"));
                                    }

                                }
                                catch (Exception exp) { Logger.Error(exp); }
                            }
                        }
                    }
                    // When neither message condition holds, a successful call shows nothing.
                    if (IsLicenseUpdated && ShowResponse && !IsAutoRenewal)
                    {
                        MessageBox.Show("Dear Valued Client Your License Updated for F.Y." + App.LicenseFY);
                    }
                    else if (ShowAllResponse)
                    {
                        MessageBox.Show("Dear Valued Client Your License Activated for F.Y." + App.LicenseFY);
                    }
                }
                else
                {
                    // A service failure shows the error code and outcome text only for interactive
                    // calls, and the App fields are left as they were.
                    if (ShowResponse && !IsAutoRenewal)
                    {
                        MessageBox.Show(string.Format("{0} - {1}", txnResp.ErrorCode, txnResp.TxnOutcome));
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the request, the decryption or the database saves are always
                // logged. Any database writes completed before the failure stay saved.
                if (ShowResponse && !IsAutoRenewal)
                {
                    MessageBox.Show("Error in CheckOnlineLicense :" + ex.Message);
                }
                Logger.Error(ex);
            }
        }
    }
}
