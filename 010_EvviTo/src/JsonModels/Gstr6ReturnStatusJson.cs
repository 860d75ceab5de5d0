using Newtonsoft.Json;
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    /// <summary>
    /// Apiworkflow RetType = GSTR6; SubAPIType = RetStatus; 
    /// Code = RS; Description = Return Status; Type = Ret
    /// </summary>
    public class Gstr6ReturnStatusJson
    {
        /// <summary>
        /// Transaction / Error Status
        /// </summary>
        public string status_cd { get; set; }

        /// <summary>
        ///ARN Number in case of successful upload
        /// </summary>
        public string arn_no { get; set; }

        /// <summary>
        /// JSON Data
        /// </summary>
        public ErrorReports error_report { get; set; }

        /// <summary>
        /// Error Reports
        /// </summary>
        public class ErrorReports
        {
            /// <summary>
            /// B2B invoices
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr6Json.B2b> b2b { get; set; }

            /// <summary>
            /// Debit / Credit Notes
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr6Json.Cdn> cdn { get; set; }

            /// <summary>
            /// ISD Distribution
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr6Json.Isd> isd { get; set; }

            /// <summary>
            /// B2B invoices Amendment
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr6Json.B2ba> b2ba { get; set; }

            /// <summary>
            /// Debit / Credit Notes Amendment
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr6Json.Cdna> cdna { get; set; }

            /// <summary>
            /// ISD Distribution Amendment
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr6Json.Isda> isda { get; set; }
        }
    }
}
