using System;
using System.Collections.Generic;

namespace EvviTo.API
{
    /// <summary>
    /// Encrypted request body: data is AES(SEK) of the payload, hmac its HMAC under the same key.
    /// </summary>
    public class ReqPlWoSign
    {
        public string action { get; set; }
        public string data { get; set; }
        public string hmac { get; set; }
    }

    /// <summary>
    /// Encrypted response: rek is the data key encrypted with SEK, data the payload encrypted with it.
    /// </summary>
    public class RespPlWoSign
    {
        public string status_cd { get; set; }
        public string data { get; set; }
        public string rek { get; set; }
        public string hmac { get; set; }
    }

    /// <summary>
    /// Reply of a save or submit.
    /// </summary>
    public class RespSavePlData
    {
        public string trans_id { get; set; }
        public string reference_id { get; set; }
    }

    /// <summary>
    /// Error report inside a decrypted status reply.
    /// </summary>
    public class RespErrorPl
    {
        public string status_cd { get; set; }
        public ErrorReport error_report { get; set; }

        public class ErrorReport
        {
            public string error_cd { get; set; }
            public string error_msg { get; set; }
        }
    }

    /// <summary>
    /// The other shape of the error report (e-invoice files).
    /// </summary>
    public class RespErrorPlOther
    {
        public ErrorReport error_report { get; set; }

        public class ErrorReport
        {
            public string errCd { get; set; }
            public string errMsg { get; set; }
        }
    }

    /// <summary>
    /// Reply of a save that names the reference ref_id.
    /// </summary>
    public class RespSavePlDataOther
    {
        public string trans_id { get; set; }
        public string ref_id { get; set; }
    }

    /// <summary>
    /// A large download answered with a token and the estimated minutes to wait.
    /// </summary>
    public class TxnTokenResp
    {
        public string token { get; set; }
        public string est { get; set; }
    }

    /// <summary>
    /// File details of a token: the key the files are encrypted with and the file urls.
    /// </summary>
    public class FileDetailResponse
    {
        public int fc { get; set; }
        public string ek { get; set; }
        public List<FileDetail> urls { get; set; }

        public class FileDetail
        {
            public string ul { get; set; }
            public string hash { get; set; }
            public int ic { get; set; }
        }
    }

    /// <summary>
    /// Split of a large reply: the number of files (fc) and of records across them (rc).
    /// </summary>
    public class TxnFileDetailResp
    {
        public int fc { get; set; }
        public int rc { get; set; }
    }

    public class RespDocStatus
    {
        public string doc_status { get; set; }
    }

    public class RespWithHash
    {
        public string hash { get; set; }
    }

    public class RespWithDocId
    {
        public string doc_id { get; set; }
    }

    public class RespWithNotificationId
    {
        public string notify_id { get; set; }
    }

    public class ResetGSTR
    {
        public string gstin { get; set; }
        public string ret_period { get; set; }
    }

    public class LogoutRequest
    {
        public string action { get; set; }
        public string app_key { get; set; }
        public string username { get; set; }
        public string auth_token { get; set; }
    }

    /// <summary>
    /// Body of the submit / proceed-to-file calls.
    /// </summary>
    public class SubmitGSTR
    {
        /// <summary>"Y" for a nil return; left null (and so not sent) otherwise.</summary>
        public string isnil { get; set; }
        public string gstin { get; set; }
        public string ret_period { get; set; }
        /// <summary>"Y" asks the portal to generate the summary; left null (not sent) otherwise.</summary>
        public string generate_summary { get; set; }
    }

    public class AspApiBalance
    {
        public decimal ApiBal { get; set; }
        public DateTime ApiBalExpDt { get; set; }
    }

    /// <summary>
    /// API transactions the GSP counted for the ASP (daily list or summary).
    /// </summary>
    public class GSPApiTxnLog
    {
        public List<GSPApiTxn> TxnList { get; set; }

        public class GSPApiTxn
        {
            public string TxnID { get; set; }
            public string Gstin { get; set; }
            public string ApiAction { get; set; }
            public DateTime TxnDateTime { get; set; }
            public int TxnCount { get; set; }
        }
    }
}
