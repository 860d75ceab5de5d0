using System.Collections.Generic;
using System.Net;
using EvviTo.JsonModels;

namespace EvviTo.API
{
    /// <summary>
    /// Outcome of one API call: TxnOutcome is "ErrCode OutcomeMsg", ErrorCode the portal's error
    /// code, RestResponseStatusCode the HTTP status of the last request made.
    /// </summary>
    public class TxnResp : System.EventArgs
    {
        public bool IsSuccess { get; set; }
        public string TxnOutcome { get; set; }
        public string ErrorCode { get; set; }
        public HttpStatusCode RestResponseStatusCode { get; set; }
    }

    /// <summary>
    /// Outcome carrying the parsed object, or, for a large download, the token and its estimated wait.
    /// </summary>
    public class TxnRespWithObj<T> : TxnResp
    {
        public T RespObj { get; set; }
        public string TokenNumber { get; set; }
        public string EstimatedTime { get; set; }
    }

    public class TxnRespWithObjAndMultipleFileDetail<T> : TxnRespWithObj<T>
    {
        public int TotalNoOfJsonFiles { get; set; }
        public int TotalInvoiceOrNoteCount { get; set; }
    }

    public class TxnRespWithRefAck : TxnResp
    {
        public string RefOrAckNo { get; set; }
    }

    public class TxnRespWithTransAndRefID : TxnResp
    {
        /// <summary>Warning the portal gave with an otherwise successful reply; the controls show it when set.</summary>
        public string WarningMsg { get; set; }
        public string TransactionID { get; set; }
        public string ReferenceID { get; set; }
        /// <summary>"Y" when the reply already carries the outcome, so no status check is needed.</summary>
        public string isSync { get; set; }
    }

    public class TxnRespWithRefID : TxnResp
    {
        public string ReferenceID { get; set; }
    }

    public class TxnRespWithPayload : TxnResp
    {
        public string ResponsePayload { get; set; }
    }

    public class TxnRespWithToken : TxnResp
    {
        public string TokenNumber { get; set; }
        public string EstimatedTime { get; set; }
    }

    public class TxnRespWithNotificationId : TxnResp
    {
        public string NotificationId { get; set; }
    }

    public class TxnRespWithDocumentId : TxnResp
    {
        public string DocumentId { get; set; }
    }

    public class TxnRespWithDocumentStatus : TxnResp
    {
        public string DocumentStatus { get; set; }
    }

    public class TxnRespWithHash : TxnResp
    {
        public string Hash { get; set; }
    }
}
