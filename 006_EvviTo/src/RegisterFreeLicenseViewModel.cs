/*
 * Drives a registration window for a free license: it checks the mobile number and e-mail the user
 * typed, asks a remote service for an OTP, then checks or submits that OTP. On success it stores
 * the details Base64-encoded in App.AppSetting, writes them to Settings\AppSetting.json and closes
 * its own window. There are two flows. RegisterForFreeLicense then VerifyOTP uses a SOAP call
 * whose reply carries the OTP, which is then compared locally. GetOTP then RegisterProduct uses
 * REST calls, and the server checks the OTP. Every action raises ProgressPanel.inProgress at its
 * start, lowers it at its end, and reports its outcome through apiLastAction.
 */
using System;
using System.Windows;
using Caliburn.Micro;
using System.Threading.Tasks;
using CIGetMAC;
using Newtonsoft.Json;
using System.Xml;
using EvviTo.Controls;
using EvviTo.TaxProLicense;
using System.Windows.Forms;
using System.IO;
using Newtonsoft.Json.Linq;
using System.Text;
using RestSharp;
using Newtonsoft.Json.Schema;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Linq;
using System.Net.Security;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Dynamic;

namespace EvviTo
{
    /// <summary>
    /// View model bound to the registration window; the window-closing loops further down find that
    /// window by comparing its DataContext with this instance.
    /// </summary>
    public class RegisterFreeLicenseViewModel : Workspace
    {
        /// <summary>
        /// One static logger shared by all instances; failures in the async actions go to APIError
        /// together with the progress panel so the error can also be shown to the user.
        /// </summary>
        private static NLogLogger Logger = new NLogLogger(typeof(RegisterFreeLicenseViewModel));

        #region PUBLIC MEMBER VARIABLES

        /// <summary>
        /// Base address for the REST calls; the paths appended below begin with "/API/", so this
        /// value must not end with a slash.
        /// </summary>
        public static string RegAPIBaseUrl = "https://products.registration.example";

        #endregion PUBLIC MEMBER VARIABLES

        #region PRIVATE MEMBER VARIABLES

        private string strEmailID;
        private string strClientName;
        private string strCity;
        private string strClientState;
        private string strClientPassword;
        private string strMobileNo;
        private string strOTP;
        /// <summary>
        /// Starts true so the OTP box stays locked until GetOTP or RegisterForFreeLicense has
        /// obtained an OTP.
        /// </summary>
        private bool blnOTPReadOnly = true;
        private bool blnProductRegistered;
        /// <summary>
        /// Created here so ProgressPanel is never null when an action first touches it.
        /// </summary>
        private ProgressControlModel sobjProgressPanel = new ProgressControlModel();
        private bool blnUserNotExist;

        #endregion PRIVATE MEMBER VARIABLES

        #region  PUBLIC PROPERTIES
        /// <summary>
        /// Like every property below, the setter compares with ordinal equality and skips the
        /// change notification when the value is unchanged, so bindings are not refreshed
        /// needlessly.
        /// </summary>
        public string EmailID
        {
            get { return strEmailID; }
            set
            {
                if (string.Equals(strEmailID, value, StringComparison.Ordinal))
                {
                    return;
                }

                strEmailID = value;
                RaisePropertyChanged("EmailID");
            }
        }

        public string ClientName
        {
            get { return strClientName; }
            set
            {
                if (string.Equals(strClientName, value, StringComparison.Ordinal))
                {
                    return;
                }

                strClientName = value;
                RaisePropertyChanged("ClientName");
            }
        }

        public string City
        {
            get { return strCity; }
            set
            {
                if (string.Equals(strCity, value, StringComparison.Ordinal))
                {
                    return;
                }

                strCity = value;
                RaisePropertyChanged("City");
            }
        }

        public string ClientState
        {
            get { return strClientState; }
            set
            {
                if (string.Equals(strClientState, value, StringComparison.Ordinal))
                {
                    return;
                }

                strClientState = value;
                RaisePropertyChanged("ClientState");
            }
        }

        public string ClientPassword
        {
            get { return strClientPassword; }
            set
            {
                if (string.Equals(strClientPassword, value, StringComparison.Ordinal))
                {
                    return;
                }

                strClientPassword = value;
                RaisePropertyChanged("ClientPassword");
            }
        }


        public string MobileNo
        {
            get { return strMobileNo; }
            set
            {
                if (string.Equals(strMobileNo, value, StringComparison.Ordinal))
                {
                    return;
                }

                strMobileNo = value;
                RaisePropertyChanged("MobileNo");
            }
        }

        public string OTP
        {
            get { return strOTP; }
            set
            {
                if (string.Equals(strOTP, value, StringComparison.Ordinal))
                {
                    return;
                }

                strOTP = value;
                RaisePropertyChanged("OTP");
            }
        }

        public bool IsOTPReadOnly
        {
            get { return blnOTPReadOnly; }
            set
            {
                if (blnOTPReadOnly == value)
                {
                    return;
                }

                blnOTPReadOnly = value;
                RaisePropertyChanged("IsOTPReadOnly");
            }
        }

        public ProgressControlModel ProgressPanel
        {
            get { return sobjProgressPanel; }
            set
            {
                if (object.Equals(sobjProgressPanel, value))
                {
                    return;
                }

                sobjProgressPanel = value;
                RaisePropertyChanged("ProgressPanel");
            }
        }
        /// <summary>
        /// Set to true by GetOTP when the server reports the user as unknown; nothing in this class
        /// sets it back to false.
        /// </summary>
        public bool UserNotExist
        {
            get { return blnUserNotExist; }
            set
            {
                if (blnUserNotExist == value)
                {
                    return;
                }

                blnUserNotExist = value;
                RaisePropertyChanged("UserNotExist");
            }
        }
        #endregion PUBLIC PROPERTIES

        #region PUBLIC METHODS

        public RegisterFreeLicenseViewModel()
        {
            blnProductRegistered = false;

            // ServicePointManager is process-wide, so this assignment limits every later
            // connection in the application to TLS 1.2, not just the calls made here.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
        }

        public async void RegisterForFreeLicense()
        {
            // The progress flag is raised before the first await so the busy indicator shows at
            // once; every early return below must lower it again, because the final reset after
            // the try block is skipped on return.
            ProgressPanel.inProgress = true;

            // Awaiting a short delay yields to the UI thread so the binding can render the busy
            // state before the work starts.
            await Task.Delay(20);

            try
            {
                ProgressPanel.apiLastAction = "";
                ProgressPanel.progressText = "";
                ProgressPanel.dbLastAction = "";

                // Requires a digit 6–9 followed by nine digits. The pattern has no anchors, so
                // Match succeeds if such a run appears anywhere in the text, for example
                // "9876543210". A null MobileNo makes Match throw, and the catch block below
                // handles that.
                Regex regexMobileNo = new System.Text.RegularExpressions.Regex(@"[6-9]{1}[0-9]{9}");

                if (!regexMobileNo.Match(MobileNo).Success)
                {
                    ProgressPanel.apiLastAction = "Error : Please Provide Valid Mobile No.";
                    ProgressPanel.inProgress = false;
                    return;
                }

                // Unanchored as well: it checks that the text contains an address-shaped
                // substring, meaning characters, "@", a domain part and at least one dot-separated
                // segment.
                Regex regexEmail = new System.Text.RegularExpressions.Regex(@"([\.a-zA-Z0-9_\-])+@([a-zA-Z0-9_\-])+(([a-zA-Z0-9_\-])*\.([a-zA-Z0-9_\-])+)+");

                if (!regexEmail.Match(EmailID).Success)
                {
                    ProgressPanel.apiLastAction = "Error : Please Provide Valid e-Mail ID.";
                    ProgressPanel.inProgress = false;
                    return;
                }

                GetLicenseFileSoapClient sobjProductLicenceService = new GetLicenseFileSoapClient();

                GetMacClass obj = new GetMacClass();
                // The value GetMACAddress returns for the trimmed machine name is sent to the
                // service as the site key.
                string RegSitekey = obj.GetMACAddress(Environment.MachineName.Trim(), "", true);

                ProgressPanel.progressText = "Wait...Registration is in progress...";
                // This yield lets the "in progress" text appear before the SOAP call below, which
                // runs synchronously on the UI thread and blocks it until the reply arrives.
                await Task.Delay(20);

                XElement response = sobjProductLicenceService.RegisterFreeUser(EmailID, MobileNo, "TPGST", RegSitekey, Environment.MachineName.Trim());

                // Converts the XElement reply into an XmlElement so GetElementsByTagName can find
                // the first "Response" element at any depth. If there is none, Item(0) is null and
                // the resulting exception ends up in the catch block.
                string strResp = ((XmlElement)((new XmlDocument()).ReadNode(response.CreateReader()))).GetElementsByTagName("Response").Item(0).InnerText;

                // A reply starting with "OTP" carries the issued code; any other text is shown to
                // the user unchanged as the error.
                if (strResp.StartsWith("OTP"))
                {

                    ProgressPanel.apiLastAction = "Registration Successful : OTP Send on Registered Mobile and Email ID.";

                    // Strips the "OTP :" prefix, so "OTP :4821" becomes "4821". VerifyOTP later
                    // compares this text exactly with what the user types, so any characters left
                    // after the prefix are part of the expected code.
                    App.strLastOTPReceived = strResp.Replace("OTP :", "");
                    // Base64 here only changes the encoding, for example "1234" becomes
                    // "MTIzNA==". It is kept in AppSetting in memory and only reaches disk when
                    // SaveSettings runs.
                    App.AppSetting.LastOTPReceived = Convert.ToBase64String(Encoding.UTF8.GetBytes(App.strLastOTPReceived));

                    // Unlocks the OTP box now that there is an OTP to verify.
                    IsOTPReadOnly = false;
                }
                else
                {
                    ProgressPanel.apiLastAction = strResp;
                }

                await Task.Delay(20);
            }
            catch (Exception excErr)
            {
                Logger.APIError(excErr, ProgressPanel);
            }

            ProgressPanel.inProgress = false;
        }

        public void SaveSettings()
        {
            try
            {
                Logger.Debug("Entered SaveSettings");
                // This is a relative path, so the folder is created under the process's current
                // working directory.
                string strFolderPath = "Settings";

                if (!Directory.Exists(strFolderPath))
                {
                    Directory.CreateDirectory(strFolderPath);
                }

                if (App.AppSetting != null)
                {
                    string strJson = JsonConvert.SerializeObject(App.AppSetting, Newtonsoft.Json.Formatting.Indented);

                    // Overwrites any existing AppSetting.json with the whole current AppSetting
                    // object, including fields this class never touches. Errors are logged but not
                    // rethrown, so callers carry on (and close the window) even if the save fails.
                    File.WriteAllText(strFolderPath + "\\" + "AppSetting.json", strJson);
                }
            }
            catch (Exception excErr)
            {
                Logger.Error(excErr);
            }
        }

        public async void VerifyOTP()
        {
            ProgressPanel.inProgress = true;

            await Task.Delay(20);

            try
            {
                ProgressPanel.apiLastAction = "";
                ProgressPanel.progressText = "Please Wait...Verifying OTP...";
                await Task.Delay(20);
                ProgressPanel.dbLastAction = "";

                // The string == operator compares ordinally. The extra emptiness check means a
                // null or empty stored OTP never counts as a match, even when the user's entry is
                // also empty.
                if (OTP == App.strLastOTPReceived && !string.IsNullOrEmpty(App.strLastOTPReceived))
                {
                    App.AppSetting.RegisteredMobileNo = Convert.ToBase64String(Encoding.UTF8.GetBytes(MobileNo));
                    App.AppSetting.RegisterEmailID = Convert.ToBase64String(Encoding.UTF8.GetBytes(EmailID));
                    // The flag is stored Base64-encoded: "Yes" becomes "WWVz" and the "No" in the
                    // failure branch becomes "Tm8=".
                    App.AppSetting.Flag = Convert.ToBase64String(Encoding.UTF8.GetBytes("Yes"));
                    App.AppSetting.LastOTPReceived = Convert.ToBase64String(Encoding.UTF8.GetBytes(App.strLastOTPReceived));

                    // MessageBox.Show blocks until the user dismisses it, so saving and closing
                    // happen only after the user acknowledges the message.
                    System.Windows.Forms.MessageBox.Show("Product Registeredf Successfully. OTP Verified");
                    blnProductRegistered = true;

                    SaveSettings();

                    // Finds the window whose DataContext is this view model and closes it. The
                    // loop stops at the first match, so at most one window is closed.
                    foreach (var window in System.Windows.Application.Current.Windows)
                    {
                        if ((window as Window).DataContext == this)
                        {
                            (window as Window).Close();
                            break;
                        }
                    }
                }
                else
                {
                    // This updates AppSetting only in memory; this branch never calls
                    // SaveSettings, so the file keeps whatever flag it last had.
                    App.AppSetting.Flag = Convert.ToBase64String(Encoding.UTF8.GetBytes("No"));
                    ProgressPanel.apiLastAction = "Error : OTP Not Match. Enter Valid OTP and Try again.";
                    await Task.Delay(20);
                }

                ProgressPanel.progressText = "";

            }
            catch (Exception excErr)
            {
                Logger.APIError(excErr, ProgressPanel);
            }

            ProgressPanel.inProgress = false;
        }

        public void ActivateLicenseCopy()
        {
            try
            {
                // Caliburn.Micro's WindowManager reads these ExpandoObject entries as property
                // values for the created window, giving a centered, fixed-size window with no
                // chrome and the given title.
                dynamic settings = new ExpandoObject();
                settings.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                settings.ResizeMode = ResizeMode.NoResize;
                settings.WindowStyle = WindowStyle.None;
                settings.Title = "EvviTo Authorization";
                IWindowManager manager = new WindowManager();
                // ShowDialog is modal, so this method returns only after the new registration
                // window is closed.
                manager.ShowDialog(new RegistrationNewViewModel(true), null, settings);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void CloseApplication()
        {
            try
            {
                // Any exception from Shutdown is caught and discarded, so this method never
                // throws.
                System.Windows.Application.Current.Shutdown();
            }
            catch (Exception excErr)
            {
                
            }
        }

        public async void GetOTP()
        {
            ProgressPanel.inProgress = true;

            await Task.Delay(20);

            try
            {
                ProgressPanel.apiLastAction = "";
                ProgressPanel.progressText = "";
                ProgressPanel.dbLastAction = "";

                Regex regexMobileNo = new System.Text.RegularExpressions.Regex(@"[6-9]{1}[0-9]{9}");

                if (!regexMobileNo.Match(MobileNo).Success)
                {
                    ProgressPanel.apiLastAction = "Error : Please Provide Valid Mobile No.";
                    ProgressPanel.inProgress = false;
                    return;
                }

                Regex regexEmail = new System.Text.RegularExpressions.Regex(@"([\.a-zA-Z0-9_\-])+@([a-zA-Z0-9_\-])+(([a-zA-Z0-9_\-])*\.([a-zA-Z0-9_\-])+)+");

                if (!regexEmail.Match(EmailID).Success)
                {
                    ProgressPanel.apiLastAction = "Error : Please Provide Valid e-Mail ID.";
                    ProgressPanel.inProgress = false;
                    return;
                }

                // The e-mail is URL-encoded because it goes into the query string; characters such
                // as "@" and "+" would otherwise change the meaning of the URL. The mobile number
                // is added unencoded.
                string strUserID = System.Web.HttpUtility.UrlEncode(EmailID);
                string strPass = System.Web.HttpUtility.UrlEncode(ClientPassword);

                var client = new RestClient(RegAPIBaseUrl + "/API/ProductRegistration/GetOTP?UserID=" + strUserID + "&MobileNo=" + MobileNo + "&ProductCode=TPGST");
                var request = new RestRequest(Method.GET);
                request.AddHeader("Content-Type", "application/json; charset=utf-8");
                request.RequestFormat = RestSharp.DataFormat.Json;

                // ExecuteTaskAsync does not throw on HTTP error codes, so success is decided by
                // the status check below. A non-200 reply shows the server's status description
                // instead.
                IRestResponse response = await client.ExecuteTaskAsync(request);

                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    // If the body is empty or not the expected JSON, deserialization either throws
                    // or returns null, and the member access that follows throws. Either way the
                    // catch block reports the failure.
                    TxnOTPResp sobjResp = JsonConvert.DeserializeObject<TxnOTPResp>(response.Content);

                    if (sobjResp.IsSuccess)
                    {
                        if (!sobjResp.IsUserExist)
                        {
                            UserNotExist = true;
                        }

                        // The OTP box is unlocked whenever the server reports success, whether or
                        // not the user already exists.
                        IsOTPReadOnly = false;
                        ProgressPanel.apiLastAction = sobjResp.ResponseMsg;
                    }
                    else
                    {
                        ProgressPanel.apiLastAction = sobjResp.ResponseMsg;
                    }
                }
                else
                {
                    ProgressPanel.apiLastAction = response.StatusDescription;
                }
            }
            catch (Exception excErr)
            {
                Logger.APIError(excErr, ProgressPanel);
            }

            ProgressPanel.inProgress = false;
        }

        public async void RegisterProduct()
        {
            ProgressPanel.inProgress = true;
 
            await Task.Delay(20);

            try
            {
                ProgressPanel.apiLastAction = "";
                ProgressPanel.progressText = "";
                ProgressPanel.dbLastAction = "";

                Regex regexMobileNo = new System.Text.RegularExpressions.Regex(@"[6-9]{1}[0-9]{9}");

                if (!regexMobileNo.Match(MobileNo).Success)
                {
                    ProgressPanel.apiLastAction = "Error : Please Provide Valid Mobile No.";
                    ProgressPanel.inProgress = false;
                    return;
                }

                Regex regexEmail = new System.Text.RegularExpressions.Regex(@"([\.a-zA-Z0-9_\-])+@([a-zA-Z0-9_\-])+(([a-zA-Z0-9_\-])*\.([a-zA-Z0-9_\-])+)+");
                if (!regexEmail.Match(EmailID).Success)
                {
                    ProgressPanel.apiLastAction = "Error : Please Provide Valid e-Mail ID.";
                    ProgressPanel.inProgress = false;
                    return;
                }

                RegisterProduct sobjRegProduct = new RegisterProduct();

                sobjRegProduct.UserID = EmailID;
                sobjRegProduct.Password = ClientPassword;
                sobjRegProduct.ClientName = ClientName;
                sobjRegProduct.City = City;
                sobjRegProduct.StateName = ClientState;
                // The site key comes from a different source than the one used in
                // RegisterForFreeLicense.
                sobjRegProduct.SiteKey = PrideTor.LicenseKey.GetServerBoundSiteKey();
                sobjRegProduct.MachineName = Environment.MachineName;
                sobjRegProduct.OTP = OTP;
                sobjRegProduct.MobileNo = MobileNo;
                sobjRegProduct.ProductCode = "TPGST";

                // The typed OTP is recorded before the request is sent, so it stays in
                // App.strLastOTPReceived even if registration then fails.
                App.strLastOTPReceived = OTP;

                var client = new RestClient(RegAPIBaseUrl + "/API/ProductRegistration/RegisterFreeProduct");
                var request = new RestRequest(Method.POST);
                request.AddHeader("Content-Type", "application/json; charset=utf-8");
                // RequestFormat must be set before AddBody, because RestSharp picks the serializer
                // from it; with Json the DTO is sent as a JSON body.
                request.RequestFormat = RestSharp.DataFormat.Json;
                request.AddBody(sobjRegProduct);
                IRestResponse response = await client.ExecuteTaskAsync(request);

                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    RegisterProductResp sobjResp = JsonConvert.DeserializeObject<RegisterProductResp>(response.Content);

                    if (sobjResp.IsSuccess)
                    {
                        ProgressPanel.apiLastAction = sobjResp.ResponseMsg;

                        App.AppSetting.RegisteredMobileNo = Convert.ToBase64String(Encoding.UTF8.GetBytes(MobileNo));
                        App.AppSetting.RegisterEmailID = Convert.ToBase64String(Encoding.UTF8.GetBytes(EmailID));

                        // The password is stored only when one was entered; otherwise any
                        // previously saved RegisteredPassword is left unchanged.
                        if (!string.IsNullOrEmpty(ClientPassword))
                        {
                            App.AppSetting.RegisteredPassword = Convert.ToBase64String(Encoding.UTF8.GetBytes(ClientPassword));
                        }
                        App.AppSetting.Flag = Convert.ToBase64String(Encoding.UTF8.GetBytes("Yes"));
                        App.AppSetting.LastOTPReceived = Convert.ToBase64String(Encoding.UTF8.GetBytes(App.strLastOTPReceived));

                        System.Windows.Forms.MessageBox.Show("Product Registeredf Successfully. OTP Verified");
                        blnProductRegistered = true;

                        // Unlike VerifyOTP, this path also saves the password and relies on the
                        // server's OTP check rather than a local comparison. It then saves and
                        // closes the window the same way.
                        SaveSettings();

                        foreach (var window in System.Windows.Application.Current.Windows)
                        {
                            if ((window as Window).DataContext == this)
                            {
                                (window as Window).Close();
                                break;
                            }
                        }
                    }
                    else
                    {
                        ProgressPanel.apiLastAction = sobjResp.ResponseMsg;
                    }
                }
                else{
                        // Non-200 replies show the HTTP status description; the response body is
                        // not read in this case.
                        ProgressPanel.apiLastAction = response.StatusDescription;
                }
            }
            catch (Exception excErr)
            {
                Logger.APIError(excErr, ProgressPanel);
            }

            // Reached after success, failure or a caught exception, so the busy indicator always
            // clears unless a validation check returned early, and those returns clear it
            // themselves.
            ProgressPanel.inProgress = false;
        }
        #endregion PUBLIC METHODS

    }
}
