/*
 * Wraps the GSP authentication endpoint: requesting a login OTP, exchanging it for an auth token
 * and session key, refreshing that token, requesting an EVC OTP, and logging out. Each method
 * first rejects a null session, then calls ApiSession.StartAPITxn and builds a REST request only
 * when that call succeeds; otherwise the start outcome becomes the logged result. Responses pass
 * through APITools.ScanAPIResponse, and a fixed success message replaces the scan result only on
 * success. Each attempt past the null check is logged once through LogAPITxn and returned as a
 * TxnResp variant. State is shared through ApiLoginDetails: the OTP request creates AppKey, the
 * token request uses it to encrypt the OTP and decrypt the session key, and refresh rotates AppKey
 * and SessionEK using the current SessionEK.
 */
using System.Net;
using System.Threading.Tasks;
using Newtonsoft.Json;
using RestSharp;
using System.Security.Cryptography;
using System;
using EvviTo.API.Properties;

namespace EvviTo.API
{
    /// <summary>
    /// API for authentication with GSP portal
    /// </summary>
    public static class AuthAPI
    {
        /// <summary>
        /// Generate & Request OTP
        /// </summary>
        /// <param name="ApiSession"></param>
        /// <returns></returns>

        public static async Task<TxnRespWithRefAck> GetOTPAsync(APISession ApiSession)
        {
            // Set first from the StartAPITxn result and then from the response scan, through
            // assignments inside the if conditions, so it always reflects the last step reached.
            bool IsSuccess = false;
            string APITitle = "Request OTP";
            // Created before the null check so it can be passed to the start-failure log, where
            // its action field has not been assigned yet and still holds the request object's
            // initial value.
            var reqToken = new ReqGetOTP();

            // A null session returns at once with a failure outcome and is not logged, because
            // logging goes through the session itself.
            if (ApiSession == null)
            {
                return new TxnRespWithRefAck
                {
                    IsSuccess = false,
                    TxnOutcome = "Error: ApiSession Not Valid. Have you selected TaxPayer?",
                    RefOrAckNo = null
                };
            }

            APITxnLogArgs ApiCallStatus;
            // The transaction must start successfully before any request is built; its status code
            // is carried into the result even when no HTTP call follows.
            TxnResp StartApiSessionResp = await ApiSession.StartAPITxn();
            var RestResponseStatusCode = StartApiSessionResp.RestResponseStatusCode;

            if (!(IsSuccess = StartApiSessionResp.IsSuccess))
            {
                // On start failure no new key is generated, so the RefOrAckNo returned below is
                // whatever AppKey the session already held.
                ApiCallStatus = APITools.SetAPITxnLogArgs(ApiSession.TxnID, reqToken.action, IsSuccess, "Auth", "", APITitle, StartApiSessionResp.TxnOutcome, "", "");
            }
            else
            {
                // A fresh AES key replaces any previous AppKey on every attempt that gets past the
                // start step; GetAuthTokenAsync reuses this key to encrypt the OTP and decrypt the
                // session key, so it must run on the same session after this call.
                ApiSession.ApiLoginDetails.AppKey = TPCrypto.GenAesKey();

                var client = new RestClient(ApiSession.ApiSetting.UrlAuth);
                var request = new RestRequest(Method.POST);
                ApiSession.AddApiHeaders(request);


                reqToken.action = "OTPREQUEST";
                // The user ID is trimmed and falls back to an empty string when any link in the
                // chain is null.
                reqToken.username = ApiSession?.ApiLoginDetails?.GstPortalUserID?.Trim() ?? "";
                // ASPName is upper-cased before the check, so any casing of SANDBOX selects the
                // false flag for EncryptUsingPubKey; a null ASPName takes the true branch.
                if (ApiSession.ApiSetting.ASPName?.ToUpper().Contains("SANDBOX") == true)
                    reqToken.app_key = TPCrypto.EncryptUsingPubKey(ApiSession.ApiLoginDetails.AppKey, false);
                else
                    reqToken.app_key = TPCrypto.EncryptUsingPubKey(ApiSession.ApiLoginDetails.AppKey, true);
                request.AddBody(reqToken);

                // Replaces the start status code with the HTTP status of the OTP call.
                var response = await client.ExecuteTaskAsync(request);
                RestResponseStatusCode = response.StatusCode;

                // The scan result stays as the outcome when it reports failure; only on success is
                // it replaced with a fixed message that records the transaction ID as the
                // reference.
                ApiCallStatus = APITools.ScanAPIResponse(ApiSession.TxnID, "OTP", "", APITitle, reqToken.action, response);
                if (IsSuccess = ApiCallStatus.IsSuccess)
                {
                    ApiCallStatus = APITools.SetAPITxnLogArgs(ApiSession.TxnID, reqToken.action, IsSuccess, "OTP", "", APITitle, "OTP Request Successful.", ApiSession.TxnID, "");
                }
            }
            ApiSession.LogAPITxn(ApiCallStatus);
            // RefOrAckNo carries the session's app key, so the caller receives the key generated
            // for this OTP request.
            return new TxnRespWithRefAck
            {
                IsSuccess = IsSuccess,
                TxnOutcome = ApiCallStatus.ErrCode + " " + ApiCallStatus.OutcomeMsg,
                RefOrAckNo = ApiSession.ApiLoginDetails.AppKey,
                ErrorCode = ApiCallStatus.ErrCode,
                RestResponseStatusCode = RestResponseStatusCode
            };
        }

        /// <summary>
        /// Generate & Request OTP
        /// </summary>
        /// <param name="ApiSession"></param>
        /// <returns></returns>
        public static TxnRespWithRefAck GetOTP(APISession ApiSession)
        {
            bool IsSuccess = false;
            string APITitle = "Request OTP";
            var reqToken = new ReqGetOTP();

            if (ApiSession == null)
            {
                return new TxnRespWithRefAck
                {
                    IsSuccess = false,
                    TxnOutcome = "Error: ApiSession Not Valid. Have you selected TaxPayer?",
                    RefOrAckNo = null
                };
            }

            APITxnLogArgs ApiCallStatus;
            // Blocks on the async start call with .Result; apart from that and the synchronous
            // Execute below, the steps match GetOTPAsync.
            TxnResp StartApiSessionResp = ApiSession.StartAPITxn().Result;
            var RestResponseStatusCode = StartApiSessionResp.RestResponseStatusCode;

            if (!(IsSuccess = StartApiSessionResp.IsSuccess))
            {
                ApiCallStatus = APITools.SetAPITxnLogArgs(ApiSession.TxnID, reqToken.action, IsSuccess, "Auth", "", APITitle, StartApiSessionResp.TxnOutcome, "", "");
            }
            else
            {
                // As in the async version, each attempt past the start step replaces AppKey with a
                // new key.
                ApiSession.ApiLoginDetails.AppKey = TPCrypto.GenAesKey();

                var client = new RestClient(ApiSession.ApiSetting.UrlAuth);
                var request = new RestRequest(Method.POST);
                ApiSession.AddApiHeaders(request);

                reqToken.action = "OTPREQUEST";
                // Unlike the async version, the user ID is sent as stored, without trimming or an
                // empty-string fallback.
                reqToken.username = ApiSession.ApiLoginDetails.GstPortalUserID;
                if (ApiSession.ApiSetting.ASPName?.ToUpper().Contains("SANDBOX") == true)
                    reqToken.app_key = TPCrypto.EncryptUsingPubKey(ApiSession.ApiLoginDetails.AppKey, false);
                else
                    reqToken.app_key = TPCrypto.EncryptUsingPubKey(ApiSession.ApiLoginDetails.AppKey, true);
                request.AddBody(reqToken);

                // Synchronous execution; the response is scanned and logged the same way as in
                // GetOTPAsync.
                IRestResponse response = client.Execute(request);
                RestResponseStatusCode = response.StatusCode;

                ApiCallStatus = APITools.ScanAPIResponse(ApiSession.TxnID, "OTP", "", APITitle, reqToken.action, response);
                if (IsSuccess = ApiCallStatus.IsSuccess)
                {
                    ApiCallStatus = APITools.SetAPITxnLogArgs(ApiSession.TxnID, reqToken.action, IsSuccess, "OTP", "", APITitle, "OTP Request Successful.", ApiSession.TxnID, "");
                }
            }
            ApiSession.LogAPITxn(ApiCallStatus);
            // Returns the AppKey generated above, or the earlier one if the start step failed.
            return new TxnRespWithRefAck
            {
                IsSuccess = IsSuccess,
                TxnOutcome = ApiCallStatus.ErrCode + " " + ApiCallStatus.OutcomeMsg,
                RefOrAckNo = ApiSession.ApiLoginDetails.AppKey,
                ErrorCode = ApiCallStatus.ErrCode,
                RestResponseStatusCode = RestResponseStatusCode
            };
        }

        /// <summary>
        /// Reuquest for Authentication token
        /// </summary>
        /// <param name="ApiSession"></param>
        /// <param name="OTP"></param>
        /// <returns></returns>
        public static async Task<TxnRespWithObj<APISession>> GetAuthTokenAsync(APISession ApiSession, string OTP)
        {
            bool IsSuccess = false;
            string APITitle = "Request for Authorization token";
            // Passed to the start-failure log before its action is assigned, as in the OTP
            // request.
            var reqToken = new ReqAuthToken();

            if (ApiSession == null)
            {
                return new TxnRespWithObj<APISession>
                {
                    IsSuccess = false,
                    TxnOutcome = "Error: ApiSession Not Valid. Have you selected TaxPayer?",
                    RespObj = null
                };
            }

            APITxnLogArgs APICallStatus;
            // No new AppKey is created here; the one left by the preceding OTP request is used for
            // both app_key and the OTP encryption.
            TxnResp StartApiSessionResp = await ApiSession.StartAPITxn();
            var RestResponseStatusCode = StartApiSessionResp.RestResponseStatusCode;

            if (!(IsSuccess = StartApiSessionResp.IsSuccess))
            {
                APICallStatus = APITools.SetAPITxnLogArgs(ApiSession.TxnID, reqToken.action, IsSuccess, "Auth", "", APITitle, StartApiSessionResp.TxnOutcome, "", "");
            }
            else
            {
                var client = new RestSharp.RestClient(ApiSession.ApiSetting.UrlAuth);
                var request = new RestSharp.RestRequest(Method.POST);
                ApiSession.AddApiHeaders(request);


                reqToken.action = "AUTHTOKEN";
                // Same trimming and empty fallback as the async OTP request.
                reqToken.username = ApiSession?.ApiLoginDetails?.GstPortalUserID?.Trim() ?? "";
                if (ApiSession.ApiSetting.ASPName?.ToUpper().Contains("SANDBOX") == true)
                    reqToken.app_key = TPCrypto.EncryptUsingPubKey(ApiSession.ApiLoginDetails.AppKey, false);
                else
                    reqToken.app_key = TPCrypto.EncryptUsingPubKey(ApiSession.ApiLoginDetails.AppKey, true);
                // The OTP is AES-encrypted as UTF-8 text with the AppKey, and the same key is sent
                // alongside it public-key encrypted as app_key.
                reqToken.otp = TPCrypto.AesEncryptUTF8(OTP, ApiSession.ApiLoginDetails.AppKey);

                request.AddBody(reqToken);

                var response = await client.ExecuteTaskAsync(request);
                RestResponseStatusCode = response.StatusCode;

                // Scanned under the Auth category, whereas the OTP requests use the OTP category.
                APICallStatus = APITools.ScanAPIResponse(ApiSession.TxnID, "Auth", "", APITitle, reqToken.action, response);
                if (IsSuccess = APICallStatus.IsSuccess)
                {
                    try
                    {
                        // Parsing and key handling sit inside the try block, so a malformed body,
                        // a null result, a bad expiry or a failed decryption all end in the catch.
                        var respToken = JsonConvert.DeserializeObject<RespAuthToken>(response.Content);
                        // The received expiry is overwritten with 360 minutes, so with the minus
                        // one below TokenExp becomes local time plus 359 minutes; a token received
                        // at 10:00 gets 15:59.
                        respToken.expiry = "360";
                        ApiSession.ApiLoginDetails.TokenExp = DateTime.Now.AddMinutes(Convert.ToInt32(respToken.expiry) - 1);
                        ApiSession.ApiLoginDetails.AuthToken = respToken.auth_token;
                        // The session key arrives encrypted under AppKey and is stored decrypted;
                        // refresh and the GSTR-1A data download use it later.
                        ApiSession.ApiLoginDetails.SessionEK = TPCrypto.AesDecryptBase64(respToken.sek, ApiSession.ApiLoginDetails.AppKey);
                        APICallStatus = APITools.SetAPITxnLogArgs(ApiSession.TxnID, reqToken.action, IsSuccess, "Auth", "", APITitle, "AuthToken Received Successfully.", ApiSession.TxnID, "");
                    }
                    catch
                    {
                        // The error code from the scan is kept, but the message becomes the
                        // decryption error text and the returned result reports failure.
                        IsSuccess = false;
                        APICallStatus.OutcomeMsg = Resources.DecryptionError;
                    }
                }
            }

            ApiSession.LogAPITxn(APICallStatus);
            // Returns the same session object, updated in place on success, so callers can keep
            // using their existing reference.
            return new TxnRespWithObj<APISession>
            {
                IsSuccess = IsSuccess,
                TxnOutcome = APICallStatus.ErrCode + " " + APICallStatus.OutcomeMsg,
                RespObj = ApiSession,
                ErrorCode = APICallStatus.ErrCode,
                RestResponseStatusCode = RestResponseStatusCode
            };
        }

        /// <summary>
        /// Reuquest for Authentication token refresh
        /// </summary>
        /// <param name="ApiSession"></param>
        /// <returns></returns>
        public static async Task<TxnRespWithObj<APISession>> RefreshAuthTokenAsync(APISession ApiSession)
        {
            bool IsSuccess = false;
            string APITitle = "Refresh Authorization token";
            var refToken = new RefAuthToken();

            if (ApiSession == null)
            {
                return new TxnRespWithObj<APISession>
                {
                    IsSuccess = false,
                    TxnOutcome = "Error: ApiSession Not Valid. Have you selected TaxPayer?",
                    RespObj = null
                };
            }

            // The refresh request is sent only when the transaction start succeeded.
            TxnResp StartApiSessionResp = await ApiSession.StartAPITxn();
            // Kept so that a start failure still reports its status code.
            var RestResponseStatusCode = StartApiSessionResp.RestResponseStatusCode;

            if (!StartApiSessionResp.IsSuccess)
            {
                // The action is given as a literal because refToken.action is not set until after
                // this check.
                var StartFailStatus = APITools.SetAPITxnLogArgs(ApiSession.TxnID, "REFRESHTOKEN", false, "Auth", "", APITitle, StartApiSessionResp.TxnOutcome, "", "");
                ApiSession.LogAPITxn(StartFailStatus);
                return new TxnRespWithObj<APISession>
                {
                    IsSuccess = false,
                    TxnOutcome = StartFailStatus.ErrCode + " " + StartFailStatus.OutcomeMsg,
                    RespObj = ApiSession,
                    ErrorCode = StartFailStatus.ErrCode,
                    RestResponseStatusCode = RestResponseStatusCode
                };
            }

            var client = new RestSharp.RestClient(ApiSession.ApiSetting.UrlAuth);
            var request = new RestSharp.RestRequest(Method.POST);
            ApiSession.AddApiHeaders(request);


            refToken.action = "REFRESHTOKEN";
            refToken.username = ApiSession.ApiLoginDetails.GstPortalUserID;
            // A new app key is generated for the refresh but stored into the session only after
            // the response scan succeeds.
            var NewAppKey = TPCrypto.GenAesKey();
            // Unlike the login calls, the new key is sent AES-encrypted with the current SessionEK
            // instead of the public key, so refresh needs a prior successful GetAuthTokenAsync on
            // this session.
            refToken.app_key = TPCrypto.AesEncryptBase64(NewAppKey, ApiSession.ApiLoginDetails.SessionEK);
            // The current token is sent so the server can identify the session being refreshed.
            refToken.auth_token = ApiSession.ApiLoginDetails.AuthToken;
            request.AddBody(refToken);

            var response = await client.ExecuteTaskAsync(request);
            RestResponseStatusCode = response.StatusCode;

            var APICallStatus = APITools.ScanAPIResponse(ApiSession.TxnID, "Auth", "", APITitle, refToken.action, response);
            if (IsSuccess = APICallStatus.IsSuccess)
            {
                try
                {
                    // Commits the new key before parsing; on scan failure the session keeps its
                    // old AppKey.
                    ApiSession.ApiLoginDetails.AppKey = NewAppKey;
                    var respToken = JsonConvert.DeserializeObject<RespAuthToken>(response.Content);
                    respToken.expiry = "360";
                    // Same fixed 360-minute expiry as the token request, giving local time plus
                    // 359 minutes.
                    ApiSession.ApiLoginDetails.TokenExp = DateTime.Now.AddMinutes(Convert.ToInt32(respToken.expiry) - 1);
                    ApiSession.ApiLoginDetails.AuthToken = respToken.auth_token;
                    // The new session key is decrypted with the new app key, not the one it
                    // replaces.
                    ApiSession.ApiLoginDetails.SessionEK = TPCrypto.AesDecryptBase64(respToken.sek, NewAppKey);
                    APICallStatus = APITools.SetAPITxnLogArgs(ApiSession.TxnID, refToken.action, IsSuccess, "Auth", "", APITitle, "AuthToken Refreshed Successfully.", ApiSession.TxnID, "");
                }
                catch
                {
                    IsSuccess = false;
                    APICallStatus.OutcomeMsg = Resources.DecryptionError;
                }
            }

            ApiSession.LogAPITxn(APICallStatus);
            return new TxnRespWithObj<APISession>
            {
                IsSuccess = IsSuccess,
                TxnOutcome = APICallStatus.ErrCode + " " + APICallStatus.OutcomeMsg,
                RespObj = ApiSession,
                ErrorCode = APICallStatus.ErrCode,
                RestResponseStatusCode = RestResponseStatusCode
            };
        }

        /// <summary>
        /// Initiate OTP request for EVC OTP
        /// </summary>
        /// <param name="ApiSession"></param>
        /// <param name="GSTIN"></param>
        /// <param name="Formtype"></param>
        /// <param name="PAN"></param>
        /// <returns></returns>

        public static async Task<TxnRespWithRefAck> GetEVCOTPAsync(APISession ApiSession, string GSTIN, string Formtype, string PAN)
        {
            bool IsSuccess = false;
            string APITitle = "Initiate OTP EVC";

            if (ApiSession == null)
            {
                return new TxnRespWithRefAck
                {
                    IsSuccess = false,
                    TxnOutcome = "Error: ApiSession Not Valid. Have you selected TaxPayer?",
                    RefOrAckNo = null
                };
            }

            APITxnLogArgs ApiCallStatus;
            // Starts the transaction with IsAuthToken set to false, as the logout and GSTR-1A data
            // calls also do, while the OTP and token requests use the default.
            TxnResp StartApiSessionResp = await ApiSession.StartAPITxn(IsAuthToken: false);
            var RestResponseStatusCode = StartApiSessionResp.RestResponseStatusCode;

            if (!(IsSuccess = StartApiSessionResp.IsSuccess))
            {
                ApiCallStatus = APITools.SetAPITxnLogArgs(ApiSession.TxnID, "EVCOTP", IsSuccess, "Auth", "", APITitle, StartApiSessionResp.TxnOutcome, "", "");
            }
            else
            {
                // For sandbox ASP names every occurrence of the substring 0.2 in the auth URL is
                // replaced with 1.0 before the client is built; other names use the URL unchanged.
                var client = ApiSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true ? new RestClient(ApiSession.ApiSetting.UrlAuth.Replace("0.2", "1.0")) :
                              new RestClient(ApiSession.ApiSetting.UrlAuth);
                // A GET carrying only query parameters; no body and no app key are sent.
                var request = new RestRequest(Method.GET);
                ApiSession.AddApiHeaders(request);

                request.AddParameter("action", "EVCOTP", ParameterType.QueryString);
                request.AddParameter("gstin", GSTIN, ParameterType.QueryString);
                request.AddParameter("pan", PAN, ParameterType.QueryString);
                request.AddParameter("form_type", Formtype, ParameterType.QueryString);

                var response = await client.ExecuteTaskAsync(request);
                RestResponseStatusCode = response.StatusCode;
                // Scanned with the literal action EVCOTP because no request object is built for
                // this call.
                ApiCallStatus = APITools.ScanAPIResponse(ApiSession.TxnID, "OTP", "", APITitle, "EVCOTP", response);
                if (IsSuccess = ApiCallStatus.IsSuccess)
                {
                    ApiCallStatus = APITools.SetAPITxnLogArgs(ApiSession.TxnID, "EVCOTP", IsSuccess, "OTP", "", APITitle, "OTP Request Successful.", ApiSession.TxnID, "");
                }
            }
            ApiSession.LogAPITxn(ApiCallStatus);
            // RefOrAckNo returns the session's existing AppKey, since this call does not generate
            // one.
            return new TxnRespWithRefAck
            {
                IsSuccess = IsSuccess,
                TxnOutcome = ApiCallStatus.ErrCode + " " + ApiCallStatus.OutcomeMsg,
                RefOrAckNo = ApiSession.ApiLoginDetails.AppKey,
                ErrorCode = ApiCallStatus.ErrCode,
                RestResponseStatusCode = RestResponseStatusCode
            };
        }

        /// <summary>
        /// Logout for GSP Api session
        /// </summary>
        /// <param name="ApiSession"></param>
        /// <returns></returns>
        public static async Task<TxnResp> LogoutAPISessionAsync(APISession ApiSession)
        {
            bool IsSuccess = false;
            string APITitle = "Logout API Session";
            // Filled only on the success path of the start step; on start failure it is never
            // sent.
            var LogoutReq = new LogoutRequest();

            if (ApiSession == null)
            {
                return new TxnResp
                {
                    IsSuccess = false,
                    TxnOutcome = "Error: ApiSession Not Valid. Have you selected TaxPayer?"
                };
            }

            APITxnLogArgs APICallStatus;
            // Logout also starts the transaction with IsAuthToken set to false.
            TxnResp StartApiSessionResp = await ApiSession.StartAPITxn(IsAuthToken: false);
            var RestResponseStatusCode = StartApiSessionResp.RestResponseStatusCode;

            if (!(IsSuccess = StartApiSessionResp.IsSuccess))
            {
                APICallStatus = APITools.SetAPITxnLogArgs(ApiSession.TxnID, "LOGOUT", IsSuccess, "Auth", "", APITitle, StartApiSessionResp.TxnOutcome, "", "");
            }
            else
            {
                var client = new RestClient(ApiSession.ApiSetting.UrlAuth);
                var request = new RestRequest(Method.POST);
                ApiSession.AddApiHeaders(request);

                // LOGOUT is sent both as the action query parameter and inside the body.
                request.AddParameter("action", "LOGOUT", ParameterType.QueryString);
                LogoutReq.action = "LOGOUT";
                // The app key is public-key encrypted with the same sandbox rule as the login
                // requests.
                if (ApiSession.ApiSetting.ASPName?.ToUpper().Contains("SANDBOX") == true)
                    LogoutReq.app_key = TPCrypto.EncryptUsingPubKey(ApiSession.ApiLoginDetails.AppKey, false);
                else
                    LogoutReq.app_key = TPCrypto.EncryptUsingPubKey(ApiSession.ApiLoginDetails.AppKey, true);
                // A missing token or user ID becomes an empty string instead of throwing.
                LogoutReq.auth_token = ApiSession?.ApiLoginDetails?.AuthToken ?? "";
                LogoutReq.username = ApiSession?.ApiLoginDetails?.GstPortalUserID ?? "";

                request.AddBody(LogoutReq);


                var response = await client.ExecuteTaskAsync(request);
                RestResponseStatusCode = response.StatusCode;
                APICallStatus = APITools.ScanAPIResponse(ApiSession.TxnID, "Auth", "", APITitle, "LOGOUT", response);
                if (IsSuccess = APICallStatus.IsSuccess)
                {
                    APICallStatus = APITools.SetAPITxnLogArgs(ApiSession.TxnID, "LOGOUT", IsSuccess, "Auth", "", APITitle, "Logout Request Successful.", ApiSession.TxnID, "");
                }
            }
            // The shown code does not clear the session on logout; AuthToken, AppKey and SessionEK
            // remain in ApiLoginDetails after a successful logout.
            ApiSession.LogAPITxn(APICallStatus);
            // Returns a plain TxnResp carrying no reference or object, only the outcome, error
            // code and status code.
            return new TxnResp
            {
                IsSuccess = IsSuccess,
                TxnOutcome = APICallStatus.ErrCode + " " + APICallStatus.OutcomeMsg,
                ErrorCode = APICallStatus.ErrCode,
                RestResponseStatusCode = RestResponseStatusCode
            };
        }
    }
}
