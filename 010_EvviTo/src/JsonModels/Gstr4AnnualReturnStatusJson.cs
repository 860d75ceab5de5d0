using Newtonsoft.Json;
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    /// <summary>
    /// Apiworkflow RetType = GSTR4A; SubAPIType = RetStatus; 
    /// Code = RS; Description = Return Status; Type = Ret
    /// </summary>
    public class Gstr4AnnualReturnStatusJson
    {
        #region Global
        /// <summary>
        /// Transaction / Error Status
        /// </summary>
        /// <remarks>
        /// ER: Error; P: Processed with Error; PE: Processed; IP: In progress
        /// </remarks>
        public string status_cd { get; set; }

        /// <summary>
        /// Error Report
        /// </summary>
        /// <remarks>
        /// If return status is Error or Processed with Error
        /// </remarks>
        public ErrorReport error_report { get; set; }

        /// <summary>
        /// GSTIN of Taxpayer
        /// </summary>
        public string gstin { get; set; }

        #endregion
        /// <summary>
        /// Error report for the annual GSTR4. Each list holds the rejected rows of one section and
        /// is omitted while null.
        /// </summary>
        public class ErrorReport
        {
            /// <summary>
            /// Rejected rows for the b2bor section.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<GSTR4AnnualJson.B2borJson> b2bor { get; set; }

            /// <summary>
            /// Rejected rows for the b2br section.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<GSTR4AnnualJson.B2brJson> b2br { get; set; }

            /// <summary>
            /// Rejected rows for the b2bur section.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<GSTR4AnnualJson.B2burJson> b2bur { get; set; }

            /// <summary>
            /// Rejected rows for the imps section.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<GSTR4AnnualJson.ImpsJson> imps { get; set; }

            /// <summary>
            /// Rejected rows for the outsupply section.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<GSTR4AnnualJson.OutSupplyJson> outsupply { get; set; }
        }
    }
}
