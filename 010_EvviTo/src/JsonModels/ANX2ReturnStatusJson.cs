using Newtonsoft.Json;
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    /// <summary>
    /// Apiworkflow RetType = ANX; SubAPIType = RetStatus; 
    /// Code = RS; Description = Return Status; Type = Ret
    /// </summary>
    public class ANX2ReturnStatusJson
    {

        #region Global
        /// <summary>
        /// Transaction / Error Status
        /// </summary>
        public string status_cd { get; set; }
        /// <summary>
        /// Filling Period. Mandatory for PUT
        /// </summary>
        public string fp { get; set; }
        /// <summary>
        /// Expected, 1: PART A & PART B<para/>2: PART A <para/>Send null when saving data as part wise while chunking.
        /// </summary>
        public string form_typ { get; set; }
        /// <summary>
        /// Expected, ANX1/ANX2
        /// </summary>
        public string action { get; set; }
        /// <summary>
        /// Error Report
        /// </summary>
        public ErrorReport error_report { get; set; }
        /// <summary>
        /// GST Identification Number
        /// </summary>
        public string gstin { get; set; }
        /// <summary>
        /// Current status of Annexture 1/ANX2 filling. 
        /// ER: Error.
        /// PE: Processed<para/>
        /// P: Processed with Errors<para/> 
        /// IP: Processing is in progress<para/> 
        /// S: For GSTR1 return status is Saved<para/>
        /// PS: For GSTR1 return status is Partially Saved<para/>
        /// SU: For GSTR1 return status is Submitted<para/>
        /// FI: For GSTR1 return status is Filed
        /// Division: Anx Status is common for ANX1 and ANX2.
        /// ANX1 Status: ER, IP, S, PS, SU, FI<para/> 
        /// ANX2 Status: ER, IU ,P, PE, S, SU<para/> 
        /// </summary>
        public string status { get; set; }
        #endregion
        /// <summary>
        /// ANX2 Error Report
        /// </summary>
        public class ErrorReport
        {
            /// <summary>
            /// Is Last Chunk
            /// </summary>
            public string islastchunk { get; set; }
            /// <summary>
            /// Action
            /// </summary>
            public string action { get; set; }
            /// <summary>
            /// Status
            /// </summary>
            public string status { get; set; }
            /// <summary>
            /// Data Error
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public ErrorData data { get; set; }
            /// <summary>
            /// Data Error Report
            /// </summary>
            public class ErrorData
            {


                /// <summary>
                /// B2B Details
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<ANX2Json.B2BJson> b2b { get; set; }
                /// <summary>
                /// SEZ With Payment Details
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<ANX2Json.SezWpJson> sezwp { get; set; }
                /// <summary>
                /// SEZ Without Payment Details
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<ANX2Json.SezWopJson> sezwop { get; set; }
                /// <summary>
                /// Deemed Export Details
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<ANX2Json.DEJson> de { get; set; }
            }
        }
    }
}
