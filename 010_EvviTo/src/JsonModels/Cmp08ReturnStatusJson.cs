using Newtonsoft.Json;

namespace EvviTo.JsonModels
{
    /// <summary>
    /// Apiworkflow RetType = CMP08; SubAPIType = RetStatus; 
    /// Code = RS; Description = Return Status; Type = Ret
    /// </summary>
    public class Cmp08ReturnStatusJson
    {
        #region Global
        /// <summary>
        /// Transaction / Error Status
        /// </summary>
        public string status_cd { get; set; }

        /// <summary>
        /// Error Report
        /// </summary>
        public ErrorReport error_report { get; set; }

        /// <summary>
        /// GST Identification Number
        /// </summary>
        public string gstin { get; set; }
        #endregion

        /// <summary>
        /// Error report for CMP08. Only table3 is carried, as a single object, and it is omitted
        /// when null.
        /// </summary>
        public class ErrorReport
        {
            /// <summary>
            /// CMP08Json.Table3
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public CMP08Json.Table3 table3 { get; set; }
        }
    }
}
