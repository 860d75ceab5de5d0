/*
 * Binds a GST API session to one taxpayer client record kept in the MainContext database. The
 * ClientID constructor reads that client's stored login details and the default active API
 * setting, then subscribes to the base session's events. StartingApiTxn runs the licence checks,
 * which can cancel a call. RefreshSessionCompleted and RefreshAuthTokenCompleted write refreshed
 * settings and tokens back to the database. Overrides add the app's request headers, store OTP and
 * auth-token results, prompt for a new token once the stored one has expired, and write a log row
 * for each API transaction.
 */
using System;
using System.IO;
using System.Windows;
using Caliburn.Micro;
using RestSharp;
using System.Reflection;
using System.Linq;
using EvviTo.API;
using EvviTo.Controls;
using System.Windows.Forms;
using System.Data.Entity;

namespace EvviTo
{
    /// <summary>
    /// Session for one taxpayer client, identified by TPClientId; the parameterless constructor
    /// loads only the API setting and wires no events.
    /// </summary>
    public class TPSession : GSTSession
    {
        private int _TPClientId;
        public int TPClientId
        {
            get { return _TPClientId; }
            set
            {
                // Returning early on an equal value means bound views get a PropertyChanged
                // notification only on a real change.
                if (_TPClientId == value)
                { return; }
                _TPClientId = value;
                RaisePropertyChanged(nameof(TPClientId));
            }
        }

        private string _TPClientName;
        public string TPClientName
        {
            get { return _TPClientName; }
            set
            {
                // string.Equals treats two nulls as equal, so clearing an already-null name raises
                // no notification.
                if (string.Equals(_TPClientName, value))
                { return; }
                _TPClientName = value;
                RaisePropertyChanged(nameof(TPClientName));
            }
        }

        public TPSession() : base()
        {
            LoadApiSetting();
            // The sandbox check is case-insensitive because ASPName is upper-cased first; if
            // ApiSetting or ASPName is null the comparison is false and the desktop value is used.
            if (ApiSetting?.ASPName?.ToUpper() == "GSTN_SANDBOX") UserIP = "123.123.123.123"; else UserIP = "DeskTopApp";
        }

        #region ConstructionATestClienr
        public TPSession(int ClientID) : base()
        {
            try
            {
                // Any exception while loading the client's login details is swallowed, so
                // construction still goes on to load the API setting and hook the events.
                LoadLoginSettings(ClientID);
            }
            catch { }
            LoadApiSetting();
            
            if (ApiSetting?.ASPName?.ToUpper() == "GSTN_SANDBOX") UserIP = "123.123.123.123"; else UserIP = "DeskTopApp";
            // The three subscriptions below connect this session to the base class: licence checks
            // before each call and persistence after each refresh.
            EnableAutoRefreshTokenOnApiCall = true;
            StartingApiTxn += CheckForLic;
            RefreshSessionCompleted += StoreRefreshedSession;
            RefreshAuthTokenCompleted += StoreRefreshedAuth;
        }

        private void LoadApiSetting()
        {
            using (var db = new MainContext())
            {
                // Picks the first setting that is both active and default and whose AspUserId
                // equals the fixed id string; ApiSetting stays null if none matches.
                ApiSetting = db.dbApiSetting.FirstOrDefault(p => p.IsActive == true && p.IsDefault == true && p.AspUserId == "DEMO010018");
            }

            // On one specific licence user and machine name, the stored DSC pfx bytes are replaced
            // by the base64 copy held in App whenever the two differ.
            if (!string.IsNullOrEmpty(App.LicenseUserId) && App.LicenseUserId.ToLower() == "customer.office@mail.example" && Environment.MachineName.ToUpper()== "SERVER")
            {
                if (Convert.ToBase64String(ApiSetting.AspDscPfx) != App.AspDSCPfxB64)
                {
                    ApiSetting.AspDscPfx = Convert.FromBase64String(App.AspDSCPfxB64);
                }                
            }
        }

        private void LoadLoginSettings(int ClientID)
        {
            // Set first so TPClientId is known even if the lookup below fails.
            TPClientId = ClientID;
            
            var xyz = new Core.SharedModel.TaxPayerInfo();
            using (var db = new MainContext())
            {
                // Reads the single TaxPayerInfo row for this client; only the first match is used
                // if there are several.
                xyz = db.dbTaxPayerInfo.FirstOrDefault(t => t.TPClientId == ClientID);
            }

            ApiLoginDetails = new APILoginDetails();           
            ApiLoginDetails.AppKey = xyz.AppKey;
            ApiLoginDetails.AuthToken = xyz.AuthToken;
            // A null portal user name becomes an empty string before trimming.
            ApiLoginDetails.GstPortalUserID = (xyz?.GSTPortalUserName??"").Trim();
            ApiLoginDetails.SessionEK = xyz.SEK;
            // Only a GSTIN longer than 15 characters is trimmed and cut to its first 15; shorter
            // values are stored unchanged and untrimmed.
            if (xyz?.GSTIN?.Length > 15)
                ApiLoginDetails.GSTIN = xyz.GSTIN.Trim().Substring(0, 15);
            else ApiLoginDetails.GSTIN = xyz.GSTIN;
            // With no stored expiry, the token is treated as expiring now, so a later expiry check
            // sees it as already due.
            ApiLoginDetails.TokenExp = xyz.TokenExp ?? DateTime.Now;
            TPClientName = xyz.ClientName;
            IsOTPEmailForwarded = xyz?.IsOTPEmailForwarded ?? false;

            // For paid licences, a non-empty licence TPCRN marks the session as belonging to an
            // already licensed user.
            if (App.LicenseVersion == App.LicenseTypes.SingleUser || App.LicenseVersion == App.LicenseTypes.Multiuser)
            {
                if (!string.IsNullOrEmpty(App.LicenseTPCRN))
                    AlreadyLicenseUser = true;
            }
                 
        }

        /// <summary>
        /// Handler for StartingApiTxn. It signals cancellation through CancleApiTxn and
        /// CancelApiMsg; each later check that fails overwrites the message, so the user sees the
        /// last failing reason.
        /// </summary>
        private void CheckForLic(object sender, EventArgs e)
        {
            try
            {
                if (App.LicenseVersion == App.LicenseTypes.Demo)
                {
                    // A Demo licence on the fixed demo ASP id returns at once and skips every
                    // later check, including the GST access check.
                    if (App.ApiSetting?.AspUserId == "DEMO010018") return;
                }
                
                // An expired demo, or a lapsed free-API period, blocks calls only while the fixed
                // demo ASP id is in use.
                if (App.LicenseVersion == App.LicenseTypes.DemoExpired || App.FreeAPIValidity == false)
                {
                    if (App.ApiSetting?.AspUserId == "DEMO010018")
                    {
                        CancelApiMsg= @"Free Version Period with API Expired. API will not work. Purchase EvviTo for using API. For more details Contact Sample Softworks Pvt. Ltd., Springfield. Helpdesk- 915550100100";
                        CancleApiTxn = true;
                    }
                }
                   

                // With no ASP user id at all, every API call is cancelled.
                if (string.IsNullOrEmpty(App.ApiSetting?.AspUserId))
                {
                    CancelApiMsg = "ASP User ID Not Found. Do the API Setting and ASP Registration to use API Features like Upload, Download, Submitt ...etc.";
                    CancleApiTxn = true;
                }

                if (App.LicenseVersion == App.LicenseTypes.SingleUser || App.LicenseVersion == App.LicenseTypes.Multiuser)
                {
                        // Compares the first four characters of each financial-year string as
                        // years. For example, ReturnFilingFY "2024-25" against LicenseFY "2023-24"
                        // gives 2024 > 2023, so the call is cancelled as a renewal.
                        if (!string.IsNullOrEmpty(ReturnFilingFY) && !string.IsNullOrEmpty(App.LicenseFY) && Convert.ToInt16(ReturnFilingFY.Substring(0, 4)) > Convert.ToInt16(App.LicenseFY.Substring(0, 4)))
                        {
                            CancelApiMsg = $"Your Renewal is due for F.Y. {ReturnFilingFY}.  For more details contact Sample Softworks Pvt. Ltd. - 0000-5550100.";
                            CancleApiTxn = true;
                        }
                }

                // Runs last, so when GST access is disabled its message replaces any earlier one.
                if (!IsGSTAPIAccessEnabled)
                {
                    CancelApiMsg = GSTAPIMsg;
                    CancleApiTxn = true;
                }
            }
            catch (Exception ex)
            {
                // Any exception here, such as a short or non-numeric FY string, is shown in a
                // message box instead of being passed to the caller.
                System.Windows.MessageBox.Show(ex.Message);
            }
        }
        private void CheckForLicOld(object sender, EventArgs e)
        {
            try
            {
                if (App.LicenseVersion == App.LicenseTypes.Demo)
                {
                    if (App.ApiSetting?.AspUserId == "DEMO010018") return;
                }

                if (App.LicenseVersion == App.LicenseTypes.SingleUser || App.LicenseVersion == App.LicenseTypes.Multiuser)
                {
                    if (App.ApiSetting?.AspUserId == "DEMO010018")
                    {
                        CancelApiMsg = "ASP Registration is required for Licese Version User for using API. For more details contact Sample Softworks Pvt. Ltd. - 0000-5550100.";
                        CancleApiTxn = true;
                    }
                }

                if (App.LicenseVersion == App.LicenseTypes.DemoExpired)
                {
                    if (App.ApiSetting?.AspUserId == "DEMO010018")
                    {
                        CancelApiMsg = @"Free Version Period with API Expired. API will not work. Purchase License copy for using API. For more details Contact Sample Softworks Pvt. Ltd., Springfield. Helpdesk- 915550100100";
                        CancleApiTxn = true;
                    }
                }

                if (string.IsNullOrEmpty(App.ApiSetting?.AspUserId))
                {
                    CancelApiMsg = "ASP User ID Not Found. Do the API Setting and ASP Registration to use API Features like Upload, Download, Submitt ...etc.";
                    CancleApiTxn = true;
                }

                if (App.LicenseVersion == App.LicenseTypes.SingleUser || App.LicenseVersion == App.LicenseTypes.Multiuser)
                {
                    if (App.ApiSetting.AspUserId != "DEMO010018" && !string.IsNullOrEmpty(ReturnFilingFY) && !string.IsNullOrEmpty(App.LicenseFY) && Convert.ToInt16(ReturnFilingFY.Substring(0, 4)) > Convert.ToInt16(App.LicenseFY.Substring(0, 4)))
                    {
                        CancelApiMsg = $"Your Renewal is due for F.Y. {ReturnFilingFY}.  For more details contact Sample Softworks Pvt. Ltd. - 0000-5550100.";
                        CancleApiTxn = true;
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Handler for RefreshSessionCompleted. It saves the whole ApiSetting entity as modified
        /// and only then publishes it to App.ApiSetting.
        /// </summary>
        private async void StoreRefreshedSession(object sender, EventArgs e)
        {
            using (var db = new MainContext())
            {
                db.Entry(ApiSetting).State = EntityState.Modified;
                await db.SaveChangesAsync();
            }
            App.ApiSetting = this.ApiSetting;
        }

        public override void AddApiHeaders(RestRequest request)
        {
            // App-specific headers are added before the base headers are appended.
            request.AddHeader("appverkey", "YOUR_APP_VERSION_KEY");
            //App Ver
            request.AddHeader("appver", "TPDT" + Assembly.GetExecutingAssembly().GetName().Version.ToString());
            // EndUserId comes from the licence user id or, failing that, from the registered
            // email; it is omitted when both are empty.
            if (!string.IsNullOrEmpty(App.LicenseUserId))
                request.AddHeader("EndUserId", App.LicenseUserId);
            else if (!string.IsNullOrEmpty(App.strRegisteredEmailID))
                request.AddHeader("EndUserId", App.strRegisteredEmailID);
            base.AddApiHeaders(request);
        }

        public override void AddGspApiHeaders(RestRequest request)
        {
            request.AddHeader("appverkey", "YOUR_APP_VERSION_KEY");
            request.AddHeader("appver", "TPDT" + Assembly.GetExecutingAssembly().GetName().Version.ToString());
            base.AddGspApiHeaders(request);
        }

        /// <summary>
        /// Runs after the OTP popup obtains an app key and stores only that key on the client's
        /// row.
        /// </summary>
        public override async void GetOTPSuccessHandler(object sender, EventArgs e)
        {
            using (var db = new MainContext())
            {
                var xyz = await db.dbTaxPayerInfo.FirstOrDefaultAsync(t => t.TPClientId == TPClientId);
                xyz.AppKey = ApiLoginDetails.AppKey;
                db.Entry(xyz).State = EntityState.Modified;
                await db.SaveChangesAsync();
            }
        }
        /// <summary>
        /// Saves the new token, session key, expiry and app key. It then updates the matching
        /// in-memory taxpayer list entry so the view shows the new expiry without reloading.
        /// </summary>
        public override async void GetAuthTokenSuccessHandler(object sender, EventArgs e)
        {
            using (var db = new MainContext())
            {
                var xyz = await db.dbTaxPayerInfo.FirstOrDefaultAsync(t => t.TPClientId == TPClientId);
                xyz.AuthToken = ApiLoginDetails.AuthToken;
                xyz.SEK = ApiLoginDetails.SessionEK;
                xyz.TokenExp = ApiLoginDetails.TokenExp;
                xyz.AppKey = ApiLoginDetails.AppKey;
                db.Entry(xyz).State = EntityState.Modified;
                await db.SaveChangesAsync();

                var x = DockingAdapterViewModel.TPviewmodel.TaxPayerList.Where(p => p.TPClientId == TPClientId).FirstOrDefault();
                if (x != null) x.TokenExp = ApiLoginDetails.TokenExp;
            }
        }
        /// <summary>
        /// Handler for RefreshAuthTokenCompleted; it persists the refreshed credentials the same
        /// way as a newly obtained auth token.
        /// </summary>
        private async void StoreRefreshedAuth(object sender, EventArgs e)
        {
            using (var db = new MainContext())
            {
                var xyz = await db.dbTaxPayerInfo.FirstOrDefaultAsync(t => t.TPClientId == TPClientId);
                xyz.AuthToken = ApiLoginDetails.AuthToken;
                xyz.SEK = ApiLoginDetails.SessionEK;
                xyz.TokenExp = ApiLoginDetails.TokenExp;
                xyz.AppKey = ApiLoginDetails.AppKey;
                db.Entry(xyz).State = EntityState.Modified;
                await db.SaveChangesAsync();

                var x = DockingAdapterViewModel.TPviewmodel.TaxPayerList.Where(p => p.TPClientId == TPClientId).FirstOrDefault();
                if (x != null) x.TokenExp = ApiLoginDetails.TokenExp;
            }
        }

        /// <summary>
        /// Reloads the login details from the database first so the expiry check uses the latest
        /// stored token rather than stale in-memory values.
        /// </summary>
        public override async void ReEstablisingOTPandAuthToken(object sender, EventArgs e)
        {
            LoadLoginSettings(TPClientId);
            // The prompt appears only when auto OTP/auth is enabled and the current time is later
            // than TokenExp.
            if (EnableAutoOTPAuth && DateTime.Compare(DateTime.Now, ApiLoginDetails.TokenExp) > 0)
            {
                if (System.Windows.MessageBox.Show("API Authorization Token for the TaxPayer is Expired, Get new AuthToken?", "TaxPro API Authorization", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // The popup gets the calling session, this client's id and the
                    // email-forwarding flag, and tries to fetch the OTP every 20 seconds.
                    var d = new AutoOTPAndAuth()
                    {
                        GstSession = sender as GSTSession,
                        TaxPayerID = TPClientId,
                        IsOTPEmailForwarded = this.IsOTPEmailForwarded,
                        TryFetchOTPEverySeconds = 20
                    };

                    // These subscriptions make the popup's results reach the database through the
                    // two handlers above.
                    d.GetOTPSuccess += this.GetOTPSuccessHandler;
                    d.GetAuthTokenSuccess += GetAuthTokenSuccessHandler;
                    new WpfPopupManager().Show(d, 280, 400, true, System.Windows.Application.Current.MainWindow);
                }
            }
        }

        /// <summary>
        /// Writes one ApiTxnLog row per API transaction. Any exception is swallowed so that a
        /// logging failure never reaches the API call that triggered it.
        /// </summary>
        public override async void LogAPITxn(APITxnLogArgs e)
        {
            try
            {
                using (var db = new MainContext())
                {
                        var t = db.dbApiTxnLog.Create();
                        t.TPClientId = TPClientId;
                        t.TPClientName = TPClientName;
                        // A 16-character TxnID gets the time appended as HHmmssfff, making it 25
                        // characters. For example, at 14:30:05.123 the suffix is "143005123". Ids
                        // of any other length are stored unchanged.
                        if (TxnID.Length == 16) t.TxnID = TxnID+ DateTime.Now.ToString("HHmmssfff"); else t.TxnID = TxnID;
                        t.IsSuccess = e.IsSuccess;
                        t.FilingPeriod = e.FilingPeriod;
                        t.FormNo = e.FormNo;
                        t.ApiAction = e.ApiAction;
                        t.ApiTitle = e.ApiTitle;
                        t.OutcomeMsg = e.OutcomeMsg;
                        // A successful call stores Info1; a failed call stores ErrCode instead.
                        if (e.IsSuccess) t.Info1 = e.Info1; else t.ErrCode = e.ErrCode;
                        t.Info2 = e.Info2;
                        t.TxnDateTime = e.TxnDateTime;
                        t.ASPName = "DesktopApp";
                        t.AppUserName = App.strOperatorID;
                        db.dbApiTxnLog.Add(t);
                        await db.SaveChangesAsync();
                }
            }
            catch
            {
            }
        }

    }
#endregion
}
