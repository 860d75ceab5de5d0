/*
 * Client for the licensing and auth web services, built on RestSharp; each call returns a result
 * object instead of throwing. Every call sends its request and passes the response to
 * APITools.ScanAPIResponse to classify it. On success it unwraps the two-level APIResp envelope,
 * whose Data string holds the real JSON. Authorized calls share the static CrmAuthToken:
 * GetAuthToken fetches it on first use, later calls reuse it, and ScanAPIResponse clears it on a
 * 401. GetLicenseByTPCRN resolves a TPCRN to a user ID and password, then requests the license
 * through GetLicenseByUserID.
 */
#region Namespace list
using System;
using System.Threading.Tasks;

using RestSharp;
using System.Net;

using Newtonsoft.Json;
#endregion

namespace PrideTor
{
    public class RegistrationApi
    {
        /// <summary>
        /// Null or empty means the next authorized call must obtain a token first; a 401 response
        /// resets it to empty.
        /// </summary>
        public static string CrmAuthToken;

        #region Common API Methods

        /// <summary>
        /// Each call appends its endpoint path to these base addresses, so changing them redirects
        /// every request.
        /// </summary>
        public static String ApiBaseUrl = "https://products.example/api";
        public static String AuthApiBaseUrl = "https://crm.example/api";

        /// <summary>
        /// First fetches the TPCRN details without authorization and rejects them if no password
        /// came back. It then requests the license with the registered user ID and that password.
        /// When IsCloudHosted is true, the site key sent is the hash of the user ID rather than the
        /// caller's SiteKey, so it does not depend on the machine.
        /// </summary>
        public async static Task<TxnRespWithObj<RegistrationDetails>> GetLicenseByTPCRN(String TPCRN, String SiteKey, String Location, String ProductName, String ComputerName, Boolean IsCloudHosted = false)
        {
            Boolean strSucccess = false;
            RegistrationDetails objRegDetail = null;

            APIResp strResponse;

            TxnRespWithObj<RegistrationDetails> retResp = null;
            string strOutCome = "";
            try
            {

                var client = new RestClient(ApiBaseUrl + "/LicenseV2/GetTPCRNDetails");
                // Uses the system default proxy with the current Windows user's credentials;
                // GetAuthToken and CheckSiteKey do not set a proxy.
                var proxy = WebRequest.DefaultWebProxy;
                proxy.Credentials = CredentialCache.DefaultCredentials;
                client.Proxy = proxy;
                var request = new RestRequest(Method.GET);
                request.AddHeader("Content-Type", "application/json; charset=utf-8");
                request.RequestFormat = DataFormat.Json;
                request.AddQueryParameter("TPCRN", TPCRN);

                var response = await client.ExecuteTaskAsync(request);

                ApiTxnLogArgs ApiResp = APITools.ScanAPIResponse(response);
                strOutCome = ApiResp.OutcomeMsg;

                // This is an assignment, not a comparison: strSucccess takes the scan result, and
                // the branch runs only on success.
                if (strSucccess = ApiResp.IsSuccess)
                {
                    try
                    {
                        // Decoding takes two steps: the outer JSON gives an APIResp, whose Data
                        // field is itself a JSON string parsed as the target type.
                        strResponse = JsonConvert.DeserializeObject<APIResp>(response.Content.ToString());
                        var TpcrnDtls = JsonConvert.DeserializeObject<TPCRNDetails>(strResponse.Data);
                        // An empty password stops the flow here, before any token or license
                        // request is made.
                        if (String.IsNullOrEmpty(TpcrnDtls.OldCRMPassword))
                        {
                            strSucccess = false;
                            strOutCome = "Password for TPCRN not Retrive or might have change in new CRM.";
                        }
                        else
                        {
                            if (IsCloudHosted)
                                retResp = await GetLicenseByUserID(TpcrnDtls.RegisteredUserID, TpcrnDtls.OldCRMPassword, TPCrypto.GetHashKey(TpcrnDtls.RegisteredUserID), Location, ProductName, false, ComputerName);
                            else
                                retResp = await GetLicenseByUserID(TpcrnDtls.RegisteredUserID, TpcrnDtls.OldCRMPassword, SiteKey, Location, ProductName, false, ComputerName);
                            // Only a successful lookup with a payload returns early. Otherwise
                            // control falls through to the final result, which is built from this
                            // method's own success flag and message, with RespObj null.
                            if ((retResp.IsSuccess) && (retResp.RespObj != null))
                            {
                                // Stores the TPCRN password on the returned details, the same
                                // value that was passed to GetLicenseByUserID.
                                retResp.RespObj.UserPassword = TpcrnDtls.OldCRMPassword;
                                return retResp;
                            }


                        }
                    }
                    catch
                    {
                        // A null Data field or null parsed details also end up here, through the
                        // exception they cause.
                        strSucccess = false;
                        strOutCome = "Error decoding received data.";
                    }
                }
            }
            catch (Exception ex)
            {
                strSucccess = false;
                strOutCome = ex.Message;
            }

            // Reached on every path that did not return early.
            retResp = new TxnRespWithObj<RegistrationDetails>
            {
                IsSuccess = strSucccess,

                TxnOutcome = strOutCome,

                RespObj = objRegDetail
            };

            return retResp;
        }

        /// <summary>
        /// Makes sure a token exists, then requests the license with product, location, site key,
        /// computer name and NewLocation as query parameters. If the token request fails, it
        /// returns at once with RespObj null and the auth message. On success RespObj.UserPassword
        /// is replaced with the Password argument, so callers get back the credential they supplied
        /// whatever the server sent.
        /// </summary>
        public async static Task<TxnRespWithObj<RegistrationDetails>> GetLicenseByUserID(String UserId, String Password, String SiteKey, String Location, String ProductName, Boolean NewLocation, String ComputerName)
        {
            RegistrationDetails objRegDetail = null;
            Boolean strSucccess;
            string strOutCome;
            APIResp strResponse;
            TxnRespWithObj<RegistrationDetails> objReturn;
            try
            {
                // A token is fetched only when none is cached. An expired token is caught only
                // through the 401 handling in ScanAPIResponse, so the first call after expiry
                // fails and the next one re-authenticates.
                if (String.IsNullOrEmpty(CrmAuthToken))
                {
                    var AuthResp = await GetAuthToken(UserId, Password);
                    if (AuthResp.isSuccess)
                    {
                        // On success the auth service returns the token in txnOutCome.
                        CrmAuthToken = AuthResp.txnOutCome;
                    }
                    else
                    {
                        objReturn = new TxnRespWithObj<RegistrationDetails>();
                        objReturn.IsSuccess = AuthResp.isSuccess;
                        objReturn.TxnOutcome = AuthResp.txnOutCome;
                        return objReturn;
                    }
                }

                var client = new RestClient(ApiBaseUrl + "/LicenseV2/GetLicense");
                var proxy = WebRequest.DefaultWebProxy;
                proxy.Credentials = CredentialCache.DefaultCredentials;
                client.Proxy = proxy;
                var request = new RestRequest(Method.GET);
                request.AddHeader("Authorization", "Bearer " + CrmAuthToken);
                request.AddHeader("Content-Type", "application/json; charset=utf-8");
                request.RequestFormat = DataFormat.Json;
                request.AddQueryParameter("ProductName", ProductName);
                request.AddQueryParameter("Location", Location);
                request.AddQueryParameter("SiteKey", SiteKey);
                request.AddQueryParameter("ComputerName", ComputerName);
                // Convert.ToString on a Boolean yields "True" or "False".
                request.AddQueryParameter("NewLocation", Convert.ToString(NewLocation));

                var response = await client.ExecuteTaskAsync(request);

                ApiTxnLogArgs ApiResp = APITools.ScanAPIResponse(response);
                strOutCome = ApiResp.OutcomeMsg;

                if (strSucccess = ApiResp.IsSuccess)
                {
                    try
                    {
                        strResponse = JsonConvert.DeserializeObject<APIResp>(response.Content.ToString());
                        objRegDetail = JsonConvert.DeserializeObject<RegistrationDetails>(strResponse.Data);
                        // Fixed text replaces the null message that a successful scan leaves.
                        strOutCome = "Success";
                    }
                    catch
                    {
                        strSucccess = false;
                        strOutCome = "Error decoding received data.";
                    }
                }
            }
            catch (Exception ex)
            {
                strSucccess = false;
                strOutCome = ex.Message;
            }
            objReturn = new TxnRespWithObj<RegistrationDetails>
            {
                IsSuccess = strSucccess,

                TxnOutcome = strOutCome,

                RespObj = objRegDetail
            };
            if ((objReturn.IsSuccess) && (objReturn.RespObj != null))
            {
                objReturn.RespObj.UserPassword = Password;
            }
            return objReturn;
        }
        /// <summary>
        /// Synchronous TPCRN lookup: it blocks on client.Execute and returns the TPCRNDetails as
        /// received, without checking the password or requesting a license.
        /// </summary>
        public static TxnRespWithObj<TPCRNDetails> GetTPCRNDetailsFromOldCRM(String TPCRN)
        {
            TPCRNDetails objRegDetail = null;
            Boolean strSucccess;
            string strOutCome;

            try
            {

                var client = new RestClient(ApiBaseUrl + "/LicenseV2/GetTPCRNDetails");
                var proxy = WebRequest.DefaultWebProxy;
                proxy.Credentials = CredentialCache.DefaultCredentials;
                client.Proxy = proxy;
                var request = new RestRequest(Method.GET);
                request.AddHeader("Content-Type", "application/json; charset=utf-8");
                request.RequestFormat = DataFormat.Json;
                request.AddQueryParameter("TPCRN", TPCRN);

                var response = client.Execute(request);

                ApiTxnLogArgs ApiResp = APITools.ScanAPIResponse(response);
                strOutCome = ApiResp.OutcomeMsg;

                if (strSucccess = ApiResp.IsSuccess)
                {
                    try
                    {
                        APIResp strResponse = JsonConvert.DeserializeObject<APIResp>(response.Content.ToString());
                        objRegDetail = JsonConvert.DeserializeObject<TPCRNDetails>(strResponse.Data);
                    }
                    catch
                    {
                        strSucccess = false;
                        strOutCome = "Error decoding received data.";
                    }
                }
            }
            catch (Exception ex)
            {
                strSucccess = false;
                strOutCome = ex.Message;
            }
            TxnRespWithObj<TPCRNDetails> objReturn = new TxnRespWithObj<TPCRNDetails>
            {
                IsSuccess = strSucccess,

                TxnOutcome = strOutCome,

                RespObj = objRegDetail
            };
            return objReturn;
        }
        /// <summary>
        /// Uses the same token handling as GetLicenseByUserID; an auth failure returns the
        /// GetAuthToken result itself. The outcome comes only from the status scan and the body is
        /// not decoded, so a 200 or 202 reply with any content counts as success with a null
        /// message.
        /// </summary>
        public async static Task<TxnResp> SurrenderLicense(String UserId, String Password, String ProductName, string SiteKey, String Location)
        {
            TxnResp ApiResp = new TxnResp();

            try
            {
                if (String.IsNullOrEmpty(CrmAuthToken))
                {
                    var AuthResp = await GetAuthToken(UserId, Password);
                    if (AuthResp.isSuccess)
                    {
                        CrmAuthToken = AuthResp.txnOutCome;
                    }
                    else
                    {
                        return AuthResp;
                    }
                }


                var client = new RestClient(ApiBaseUrl + "/LicenseV2/SurrenderLicense");
                var proxy = WebRequest.DefaultWebProxy;
                proxy.Credentials = CredentialCache.DefaultCredentials;
                client.Proxy = proxy;
                var request = new RestRequest(Method.GET);
                request.AddHeader("Authorization", "Bearer " + CrmAuthToken);
                request.AddHeader("Content-Type", "application/json; charset=utf-8");
                request.RequestFormat = DataFormat.Json;
                request.AddQueryParameter("ProductName", ProductName);
                request.AddQueryParameter("Location", Location);
                request.AddQueryParameter("SiteKey", SiteKey);


                var response = await client.ExecuteTaskAsync(request);
                ApiTxnLogArgs Resp = APITools.ScanAPIResponse(response);
                ApiResp.isSuccess = Resp.IsSuccess;
                ApiResp.txnOutCome = Resp.OutcomeMsg;
            }
            catch (Exception ex)
            {
                ApiResp.isSuccess = false;
                ApiResp.txnOutCome = ex.Message;
            }
            return ApiResp;
        }
        /// <summary>
        /// Posts the login name and password as JSON and expects a TxnResp whose txnOutCome carries
        /// the token on success. Empty content or a non-200 status raise exceptions inside the try,
        /// which are turned into the returned result.
        /// </summary>
        public async static Task<TxnResp> GetAuthToken(String UserId, String Password)
        {
            var RespObj = new TxnResp { isSuccess = false };
            try
            {

                var RestClient = new RestClient(AuthApiBaseUrl + "/AuthTokenV1/AuthToken");

                var request = new RestRequest(Method.POST);

                request.AddHeader("Content-Type", "application/json; charset=utf-8");
                request.AddJsonBody(new { CRMLoginName = UserId, CRMLoginPass = Password });

                // execute the request
                IRestResponse response = await RestClient.ExecuteTaskAsync(request);
                IRestResponse strResObj = response;
                if (string.IsNullOrEmpty(strResObj.Content))
                {
                    throw new Exception("Failed to get Response. Check connectivity or API settings.");
                }
                // The body is parsed before the status check so that the server's own message can
                // go into the exception text for a non-200 reply.
                RespObj = JsonConvert.DeserializeObject<TxnResp>(strResObj.Content.ToString());
                if (strResObj.StatusCode != HttpStatusCode.OK)
                {
                    throw new Exception(string.Format("{0} - {1} - {2}", strResObj.StatusCode, strResObj.StatusDescription, RespObj.txnOutCome));
                }
            }
            catch (Exception ex)
            {
                // Keeps a message already parsed from the server, and otherwise uses the exception
                // text.
                RespObj.txnOutCome = RespObj.txnOutCome ?? ex.Message;
            }
            return RespObj;
        }
        /// <summary>
        /// Returns the server's error code for this user, location, site key and host, or an empty
        /// string when an exception occurs. A successful scan leaves ErrCode null, so a passing
        /// check returns null.
        /// </summary>
        public static String CheckSiteKey(String UserId, String Location, String SiteKey, String ProductName)
        {
            String ErrorCode = "";
            try
            {
                var client = new RestClient(ApiBaseUrl + "/LicenseV2/CheckSiteKey");
                var request = new RestRequest(Method.GET);
                request.AddHeader("Content-Type", "application/json; charset=utf-8");
                request.RequestFormat = DataFormat.Json;
                request.AddQueryParameter("UserId", UserId);
                request.AddQueryParameter("Location", Location);
                request.AddQueryParameter("SiteKey", SiteKey);
                request.AddQueryParameter("ProductName", ProductName);
                // Environment.MachineName sends the local computer's NetBIOS name.
                request.AddQueryParameter("HostName", Environment.MachineName);
                IRestResponse respResp = client.Execute(request);
                ApiTxnLogArgs Resp = APITools.ScanAPIResponse(respResp);
                ErrorCode = Resp.ErrCode;
            }
            catch
            {
            }
            return ErrorCode;
        }
        #endregion

    }
}
