using System;
using System.ComponentModel;
using System.Threading.Tasks;
using RestSharp;

namespace EvviTo.API
{
    /// <summary>
    /// One taxpayer's API session: the ASP setting, the portal login, the period being worked on and
    /// the current transaction id. Every call starts with StartAPITxn, adds the session headers and
    /// logs its outcome through LogAPITxn. The program's sessions (GSTSession, TPSession) override
    /// the header, log and token handlers.
    /// </summary>
    public class APISession : INotifyPropertyChanged
    {
        public APISetting ApiSetting { get; set; }
        public APILoginDetails ApiLoginDetails { get; set; }
        public string ReturnPeriod { get; set; }
        public string TxnID { get; set; }
        /// <summary>Sent as the ip-usr header.</summary>
        public string UserIP { get; set; }
        /// <summary>When set, an expired auth token is refreshed before the call.</summary>
        public bool EnableAutoRefreshTokenOnApiCall { get; set; }

        /// <summary>
        /// Set by a StartingApiTxn handler to stop the call; CancelApiMsg becomes its outcome.
        /// </summary>
        public bool CancleApiTxn { get; set; }
        public string CancelApiMsg { get; set; }

        /// <summary>Raised at the start of every call, before anything is sent.</summary>
        public event EventHandler StartingApiTxn;
        /// <summary>Raised after the GSP session was renewed (ApiSetting holds the new one).</summary>
        public event EventHandler RefreshSessionCompleted;
        /// <summary>Raised after the auth token was refreshed (ApiLoginDetails holds the new one).</summary>
        public event EventHandler RefreshAuthTokenCompleted;

        public event PropertyChangedEventHandler PropertyChanged;

        private bool InAutoRefresh;

        public APISession()
        {
            ApiSetting = new APISetting();
            ApiLoginDetails = new APILoginDetails();
        }

        public APISession(APISetting apiSetting, APILoginDetails apiLoginDetails) : this()
        {
            ApiSetting = apiSetting;
            ApiLoginDetails = apiLoginDetails;
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Whether the starting call wants the return-status / already-filed checks that the
        /// program's StartingApiTxn handlers make.
        /// </summary>
        public bool CheckForInvalidRetStatus { get; private set; }
        public bool CheckForAlreadyFiled { get; private set; }

        /// <summary>
        /// Starts a transaction: a new TxnID, the StartingApiTxn handlers (their cancel flag stops
        /// the call), the GSP session renewal when a signing certificate is set and the session
        /// has expired, and with IsAuthToken the refresh of an expired auth token.
        /// </summary>
        public async Task<TxnResp> StartAPITxn(bool checkForInvalidRetStatus = true, bool checkForAlreadyFiled = true, bool IsAuthToken = true)
        {
            CheckForInvalidRetStatus = checkForInvalidRetStatus;
            CheckForAlreadyFiled = checkForAlreadyFiled;
            TxnID = "GalreRen" + ((ApiLoginDetails?.GSTIN?.Length ?? 0) >= 4 ? ApiLoginDetails.GSTIN.Substring(0, 4) : "0000") + DateTime.Now.ToString("ddMMyHHmmssfff");

            StartingApiTxn?.Invoke(this, EventArgs.Empty);
            if (CancleApiTxn)
            {
                CancleApiTxn = false;
                return new TxnResp { IsSuccess = false, TxnOutcome = String.IsNullOrEmpty(CancelApiMsg) ? "API Transaction Cancelled." : CancelApiMsg };
            }

            if (ApiSetting == null)
            {
                return new TxnResp { IsSuccess = false, TxnOutcome = "API Setting not found." };
            }

            if (ApiSetting.AspDscPfx != null && ApiSetting.AspDscPfx.Length > 0 && (ApiSetting.AspSessionExp == null || ApiSetting.AspSessionExp < DateTime.Now))
            {
                var SessionResp = await GspAPI.RefreshGSPSessionAsync(this);
                if (!SessionResp.IsSuccess)
                {
                    return new TxnResp { IsSuccess = false, TxnOutcome = SessionResp.TxnOutcome, ErrorCode = SessionResp.ErrorCode, RestResponseStatusCode = SessionResp.RestResponseStatusCode };
                }
                RefreshSessionCompleted?.Invoke(this, EventArgs.Empty);
            }

            if (IsAuthToken && EnableAutoRefreshTokenOnApiCall && !InAutoRefresh && !String.IsNullOrEmpty(ApiLoginDetails?.AuthToken) && ApiLoginDetails.TokenExp < DateTime.Now)
            {
                string CallTxnID = TxnID;
                InAutoRefresh = true;
                try
                {
                    if ((await AuthAPI.RefreshAuthTokenAsync(this)).IsSuccess)
                        RefreshAuthTokenCompleted?.Invoke(this, EventArgs.Empty);
                }
                finally
                {
                    InAutoRefresh = false;
                }
                TxnID = CallTxnID;
            }

            return new TxnResp { IsSuccess = true, TxnOutcome = "" };
        }

        /// <summary>
        /// Headers of the taxpayer API calls; the body is sent as JSON.
        /// </summary>
        public virtual void AddApiHeaders(RestRequest request)
        {
            request.RequestFormat = DataFormat.Json;
            AddGspSessionHeaders(request);
            request.AddHeader("ip-usr", UserIP ?? "");
            request.AddHeader("gstin", ApiLoginDetails?.GSTIN ?? "");
            request.AddHeader("state-cd", (ApiLoginDetails?.GSTIN?.Length ?? 0) >= 2 ? ApiLoginDetails.GSTIN.Substring(0, 2) : "");
            request.AddHeader("username", ApiLoginDetails?.GstPortalUserID ?? "");
            request.AddHeader("auth-token", ApiLoginDetails?.AuthToken ?? "");
            request.AddHeader("ret_period", ReturnPeriod ?? "");
        }

        /// <summary>
        /// Headers of the GSP's own services (session key, settings, balance, logs).
        /// </summary>
        public virtual void AddGspApiHeaders(RestRequest request)
        {
            request.RequestFormat = DataFormat.Json;
            request.AddHeader("aspid", ApiSetting?.AspUserId ?? "");
            request.AddHeader("asp-secret", ApiSetting?.AspAccountPassword ?? "");
            request.AddHeader("txn", TxnID ?? "");
        }

        /// <summary>
        /// Headers of the public (search / track) calls.
        /// </summary>
        public virtual void AddPublicApiHeaders(RestRequest request)
        {
            request.RequestFormat = DataFormat.Json;
            AddGspSessionHeaders(request);
            request.AddHeader("ip-usr", UserIP ?? "");
        }

        private void AddGspSessionHeaders(RestRequest request)
        {
            request.AddHeader("aspid", ApiSetting?.AspUserId ?? "");
            request.AddHeader("asp-secret", ApiSetting?.AspAccountPassword ?? "");
            request.AddHeader("session-id", ApiSetting?.AspSessionID ?? "");
            request.AddHeader("txn", TxnID ?? "");
        }

        /// <summary>
        /// Records one transaction outcome. The program's session writes it to its log table.
        /// </summary>
        public virtual void LogAPITxn(APITxnLogArgs e)
        {
        }

        public virtual void GetOTPSuccessHandler(object sender, EventArgs e)
        {
        }

        public virtual void GetAuthTokenSuccessHandler(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handler the program's sessions attach where an expired token has to be obtained again
        /// (OTP and token); it does nothing here.
        /// </summary>
        public virtual void ReEstablisingOTPandAuthToken(object sender, EventArgs e)
        {
        }
    }
}
