/*
 * Turns a RestSharp response into an ApiTxnLogArgs outcome record. The file also defines the plain
 * data shapes that the registration calls deserialize server JSON into. ScanAPIResponse tests the
 * response in a fixed order: unauthorized first, then an empty body, then any other non-OK status.
 * It builds failure records through SetAPITxnLogArgs, and callers read IsSuccess, OutcomeMsg and
 * ErrCode from the result. An unauthorized reply also clears the shared
 * RegistrationApi.CrmAuthToken, so the next authorized call fetches a fresh token.
 */
using System;
using System.Net;
using Newtonsoft.Json;
using RestSharp;

namespace PrideTor
{
    public static class APITools
    {
        /// <summary>
        /// The 401 check comes first, so an expired token is reported even when the body is empty.
        /// A 200 or 202 reply with any content always yields IsSuccess true with no message.
        /// </summary>
        public static ApiTxnLogArgs ScanAPIResponse(IRestResponse response)
        {
            ApiTxnLogArgs strOutCome = null;
            if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
                // Emptying the shared token makes the next GetLicenseByUserID or SurrenderLicense
                // call obtain a new one before sending its request.
                RegistrationApi.CrmAuthToken = "";
                return SetAPITxnLogArgs(false, response.StatusCode.ToString(), response.ErrorMessage + " Auth Token Expired. Please try again.");
            }
            if (string.IsNullOrEmpty(response.Content))
            {
                return SetAPITxnLogArgs(false, "", "Failed to get Response. Check connectivity or API settings. " + response.ErrorMessage);
            }
            // For an error status the body is read as a TxnResp, so the server's own isSuccess,
            // ErrorCode and txnOutCome pass through. For example, a 400 reply with ErrorCode "E1"
            // and txnOutCome "bad" yields ErrCode "E1" and OutcomeMsg "bad".
            if (response.StatusCode != HttpStatusCode.OK && response.StatusCode != HttpStatusCode.Accepted)
            {
                TxnResp strResponse = null;
                // A body that is not valid JSON is swallowed here and leads to the generic
                // "Unexpected response" message below.
                try { strResponse = JsonConvert.DeserializeObject<TxnResp>(response.Content); }
                catch (JsonException) { }
                if (strResponse == null)
                    return SetAPITxnLogArgs(false, response.StatusCode.ToString(), "Unexpected response from API. " + response.StatusDescription + " " + response.ErrorMessage);
                // If the server reports isSuccess true on an error status, SetAPITxnLogArgs leaves
                // ErrCode and OutcomeMsg null, and the caller sees success.
                strOutCome = SetAPITxnLogArgs(strResponse.isSuccess, strResponse.ErrorCode, strResponse.txnOutCome);
            }


            if (strOutCome == null)
                return new ApiTxnLogArgs { IsSuccess = true };

            return strOutCome;
        }


        /// <summary>
        /// Stamps the local time and keeps the error code and message only when IsSuccess is false.
        /// A success record therefore carries null ErrCode and OutcomeMsg, whatever arguments were
        /// passed.
        /// </summary>
        public static ApiTxnLogArgs SetAPITxnLogArgs(bool IsSuccess, String ErrorCode = "", String ErrorMsg = "")
        {
            ApiTxnLogArgs objLog = new ApiTxnLogArgs();
            objLog.TxnDateTime = DateTime.Now;
            objLog.IsSuccess = IsSuccess;
            objLog.AppUserName = objLog.AppUserName;
            if (!IsSuccess)
            {
                objLog.ErrCode = ErrorCode;
                objLog.OutcomeMsg = ErrorMsg;
            }
            return objLog;
        }

    }
    public class ApiTxnLogArgs
    {
        public DateTime TxnDateTime { get; set; }

        public string TxnID { get; set; }

        public Boolean IsSuccess { get; set; }

        public string SigningProfile { get; set; }

        public string ApiAction { get; set; }

        public string ApiTitle { get; set; }

        public string ErrCode { get; set; }

        public string OutcomeMsg { get; set; }

        public string Info1 { get; set; }

        public string Info2 { get; set; }

        public string AppUserName { get; set; }

        public string ASPName { get; set; }
    }
    public class TxnResp
    {
        public Boolean isSuccess { get; set; }

        public string txnOutCome { get; set; }

        public string ErrorCode { get; set; }
    }
    public class TxnRespWithClientInfoId
    {
        public Boolean IsSuccess { get; set; }

        public int clientInfoId { get; set; }

        public string ErrorMsg { get; set; }
    }
    public class TxnRespWithInvNo
    {
        public Boolean isSuccess { get; set; }

        public string txnOutCome { get; set; }

        public string InvNo { get; set; }
        public string InvNoWithPrefix { get; set; }

        public string ErrorCode { get; set; }
    }
    /// <summary>
    /// Generic result wrapper: IsSuccess and TxnOutcome describe the call, and RespObj holds the
    /// decoded payload, or null when the call failed.
    /// </summary>
    public class TxnRespWithObj<T> : System.EventArgs
    {
        public Boolean IsSuccess { get; set; }

        public string TxnOutcome { get; set; }

        public T RespObj { get; set; }

        public string ErrorCode { get; set; }
    }

    /// <summary>
    /// Outer envelope of licensing responses. Data holds a second JSON document that callers
    /// deserialize again into the concrete type.
    /// </summary>
    public class APIResp
    {
        public string Status_cd { get; set; }

        public string Data { get; set; }

    }
}
