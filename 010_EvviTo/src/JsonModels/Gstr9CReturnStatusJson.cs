using Newtonsoft.Json;
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    /// <summary>
    /// Apiworkflow RetType = GSTR9C; SubAPIType = RetStatus; 
    /// Code = RS; Description = Return Status; Type = Ret
    /// </summary>
    public class Gstr9CReturnStatusJson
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
        /// Error report for GSTR9C. audited_sign and errors carry no null handling, so a null
        /// audited_sign is still written out as null.
        /// </summary>
        public class ErrorReport
        {
            /// <summary>
            /// certificates
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GSTR9CJson.GSTR9CData.GSTR9CCertificate certificate { get; set; }

            /// <summary>
            /// audited_sign
            /// </summary>
            public string audited_sign { get; set; }

            /// <summary>
            /// audited_data
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GSTR9CJson.GSTR9CData.GSTR9CAuditedData audited_data { get; set; }

            /// <summary>
            /// dcupdtls
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GSTR9CJson.GSTR9CDocumentUploadDetails dcupdtls { get; set; }
            
            /// <summary>
            /// errors
            /// </summary>
            public List<Errors> errors { get; set; }

            /// <summary>
            /// Should Serialise errors
            /// </summary>
            /// <remarks>
            /// Need to make this false to stop empty output in search.
            /// </remarks>
            public bool ShouldSerializeerrors()
            {
                // Newtonsoft.Json calls this by name convention, so errors is never written out
                // whatever it holds. It is still read from incoming JSON, because the method
                // affects only serialization.
                return false;
            }

            /// <summary>
            /// Error
            /// </summary>
            public class Errors
            {
                /// <summary>
                /// Attribute the portal flagged; the value is kept as sent.
                /// </summary>
                public string err_attr { get; set; }

                /// <summary>
                /// Text of the portal error message.
                /// </summary>
                public string err_msg { get; set; }

                /// <summary>
                /// Code of the portal error.
                /// </summary>
                public string err_cd { get; set; }

            }
        }
    }
}
