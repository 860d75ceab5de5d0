using Newtonsoft.Json;
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    /// <summary>
    /// Status reply for GSTR8 and GSTR8A uploads, with the same status codes as the other returns.
    /// </summary>
    public class Gstr8ReturnStatusJson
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
        #endregion

        /// <summary>
        /// Rejected TCS entries. Each list is omitted from output while null, so an empty report
        /// serializes as an empty object.
        /// </summary>
        public class ErrorReport
        {
            /// <remarks>
            /// if return type = GSTR8
            /// </remarks>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr8Json.TCS> tcs { get; set; }

            ///<remarks>
            /// if return type = GSTR8A
            /// </remarks>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr8Json.TCSA> tcsa { get; set; }

        }
    }
}
