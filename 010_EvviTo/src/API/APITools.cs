using System;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;

namespace EvviTo.API
{
    /// <summary>
    /// Shared helpers of the API calls: reading a reply into a log entry, the JSON settings, the
    /// public API addresses, and the predicates the JSON models' ShouldSerialize methods use.
    /// </summary>
    public static class APITools
    {
        /// <summary>Portal dates are dd-MM-yyyy; nulls are left out.</summary>
        public static JsonSerializerSettings jsonSettings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
            DateFormatString = "dd-MM-yyyy",
            MissingMemberHandling = MissingMemberHandling.Ignore
        };

        /// <summary>Fallback for replies whose dates come as dd/MM/yyyy.</summary>
        public static JsonSerializerSettings jsonSettings2 = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
            DateFormatString = "dd/MM/yyyy",
            MissingMemberHandling = MissingMemberHandling.Ignore
        };

        /// <summary>Nulls kept, dates dd-MM-yyyy.</summary>
        public static JsonSerializerSettings jsonSettings3 = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Include,
            DateFormatString = "dd-MM-yyyy",
            MissingMemberHandling = MissingMemberHandling.Ignore
        };

        /// <summary>jsonSettings writing whole doubles as integers.</summary>
        public static JsonSerializerSettings jsonSettingsWithDoubleConverter = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
            DateFormatString = "dd-MM-yyyy",
            MissingMemberHandling = MissingMemberHandling.Ignore,
            Converters = { new DoubleFormatConverter() }
        };

        /// <summary>Public search API (taxpayer search); a setting.</summary>
        public static string PublicAPIUrl { get; set; } = "https://api.gsp-provider.example/commonapi/v1.1/search";
        public static string PublicAPISandboxUrl { get; set; } = "https://sandbox.gsp-provider.example/commonapi/v1.1/search";
        /// <summary>Public returns API (track returns, preference); a setting.</summary>
        public static string PublicReturnAPIUrl { get; set; } = "https://api.gsp-provider.example/commonapi/v1.0/returns";
        public static string PublicSandBoxReturnAPIUrl { get; set; } = "https://sandbox.gsp-provider.example/commonapi/v1.0/returns";

        /// <summary>
        /// Builds the log entry of one call.
        /// </summary>
        public static APITxnLogArgs SetAPITxnLogArgs(string TxnID, string ApiAction, bool IsSuccess, string FormNo, string FilingPeriod, string ApiTitle, string OutcomeMsg, string Info1 = "", string Info2 = "", string ErrCode = "")
        {
            return new APITxnLogArgs
            {
                TxnID = TxnID,
                ApiAction = ApiAction,
                IsSuccess = IsSuccess,
                FormNo = FormNo,
                FilingPeriod = FilingPeriod,
                ApiTitle = ApiTitle,
                OutcomeMsg = OutcomeMsg,
                Info1 = Info1,
                Info2 = Info2,
                ErrCode = ErrCode ?? "",
                TxnDateTime = DateTime.Now
            };
        }

        /// <summary>
        /// Reads a reply into a log entry: success for HTTP 200/202 without status_cd "0". A
        /// failure carries the portal's error_cd in ErrCode and its message in OutcomeMsg; a reply
        /// that never arrived carries the transport error.
        /// </summary>
        public static APITxnLogArgs ScanAPIResponse(string TxnID, string FormNo, string FilingPeriod, string ApiTitle, string ApiAction, IRestResponse response)
        {
            if (response == null || response.ResponseStatus != ResponseStatus.Completed || response.StatusCode == 0)
            {
                string msg = response?.ErrorMessage ?? response?.ErrorException?.Message ?? "No response received.";
                return SetAPITxnLogArgs(TxnID, ApiAction, false, FormNo, FilingPeriod, ApiTitle, "Unable to reach the API server: " + msg);
            }

            string ErrCode = "", ErrMsg = null, StatusCd = null;
            try
            {
                var jContent = JToken.Parse(response.Content ?? "");
                if (jContent is JObject jObj)
                {
                    StatusCd = jObj["status_cd"]?.ToString();
                    var jError = jObj["error"];
                    if (jError is JObject jErr)
                    {
                        ErrCode = jErr["error_cd"]?.ToString() ?? "";
                        ErrMsg = jErr["message"]?.ToString();
                    }
                    else if (jError != null && jError.Type != JTokenType.Null)
                    {
                        ErrMsg = jError.ToString();
                    }
                    if (ErrMsg == null) ErrMsg = jObj["message"]?.ToString();
                }
            }
            catch
            {
            }

            bool HttpOk = response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.Accepted;
            if (HttpOk && StatusCd != "0")
            {
                return SetAPITxnLogArgs(TxnID, ApiAction, true, FormNo, FilingPeriod, ApiTitle, "", "", "");
            }

            if (String.IsNullOrEmpty(ErrMsg))
            {
                ErrMsg = ((int)response.StatusCode).ToString() + " " + response.StatusDescription + " " + response.Content;
            }
            return SetAPITxnLogArgs(TxnID, ApiAction, false, FormNo, FilingPeriod, ApiTitle, ErrMsg, "", "", ErrCode);
        }

        #region ShouldSerialize predicates of the JSON models
        /// <summary>False for a delete flag "D": a deleted row carries its keys only.</summary>
        public static bool CheckDFlag(string flag)
        {
            return !IsFlag(flag, "D");
        }

        /// <summary>False for the action flags A (accept) and R (reject).</summary>
        public static bool CheckARFlag(string flag)
        {
            return !IsFlag(flag, "A", "R");
        }

        /// <summary>False for the action flags A, R and P (accept, reject, pending).</summary>
        public static bool CheckARPFlag(string flag)
        {
            return !IsFlag(flag, "A", "R", "P");
        }

        /// <summary>False for the action flags A, R, P and D.</summary>
        public static bool CheckARPDFlag(string flag)
        {
            return !IsFlag(flag, "A", "R", "P", "D");
        }

        /// <summary>A value is written when it is not empty and the flag is no action flag.</summary>
        public static bool CheckNonEmpty(string value, string flag)
        {
            return !String.IsNullOrEmpty(value) && CheckARPDFlag(flag);
        }

        /// <summary>An unset date (DateTime.MinValue) is not written.</summary>
        public static bool CheckDate(DateTime date)
        {
            return date != DateTime.MinValue;
        }

        public static bool CheckDate(DateTime? date)
        {
            return date.HasValue && CheckDate(date.Value);
        }

        /// <summary>A differential percentage of 0 (none) is not written.</summary>
        public static bool CheckDifferentialPercent(double diff_percent)
        {
            return diff_percent != 0;
        }

        public static bool CheckDifferentialPercent(double? diff_percent)
        {
            return diff_percent.HasValue && CheckDifferentialPercent(diff_percent.Value);
        }

        /// <summary>CGST and SGST are written only when there is no IGST.</summary>
        public static bool CheckIgstForSgstCgst(double iamt)
        {
            return iamt == 0;
        }

        /// <summary>IGST is written only when there is no CGST and SGST.</summary>
        public static bool CheckCgstSgstForIgst(double camt, double samt)
        {
            return camt == 0 && samt == 0;
        }

        public static bool CheckDFlagAndIgstForCgstAndSgst(string flag, double iamt)
        {
            return CheckDFlag(flag) && CheckIgstForSgstCgst(iamt);
        }

        public static bool CheckDFlagAndCgstSgstForIgst(string flag, double camt, double samt)
        {
            return CheckDFlag(flag) && CheckCgstSgstForIgst(camt, samt);
        }

        private static bool IsFlag(string flag, params string[] flags)
        {
            if (String.IsNullOrEmpty(flag)) return false;
            return Array.IndexOf(flags, flag.Trim().ToUpper()) >= 0;
        }
        #endregion
    }
}
