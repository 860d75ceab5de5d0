using Newtonsoft.Json;
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    /// <summary>
    /// Status reply for GSTR7 and GSTR7A uploads. Property names match the JSON keys exactly, so
    /// renaming any of them breaks reading and writing of the portal reply.
    /// </summary>
    public class Gstr7ReturnStatusJson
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
        /// Filling Period. Mandatory for PUT, Invalid for GET
        /// </summary>
        /// <remarks>
        /// Format: MMYYYY.Example: 072021
        /// </remarks>
        public string fp { get; set; }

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
        /// Holds the rejected entries when the status is error or processed with error. Only one of
        /// the two lists is expected, depending on the return type; the other stays null and is
        /// left out when written.
        /// </summary>
        public class ErrorReport
        {
            /// <summary>
            /// Array of erroneous TDS Entries
            /// </summary>
            /// <remarks>
            /// if return type = GSTR7
            /// </remarks>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<GSTR7Json.TDS> tds { get; set; }

            /// <summary>
            /// Array of erroneous TDS Entries
            /// </summary>
            ///<remarks>
            /// if return type = GSTR7A
            /// </remarks>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<GSTR7Json.TDSA> tdsa { get; set; }

        }
    }
}
