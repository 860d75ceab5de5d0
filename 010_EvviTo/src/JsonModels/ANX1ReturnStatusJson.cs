using Newtonsoft.Json;
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    /// <summary>
    /// Apiworkflow RetType = ANX; SubAPIType = RetStatus; 
    /// Code = RS; Description = Return Status; Type = Ret
    /// </summary>
    public class ANX1ReturnStatusJson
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
        /// ANX1 Error Report
        /// </summary>
        public class ErrorReport
        {
            /// <summary>
            /// Data Error Report
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public ErrorData data { get; set; }
            /// <summary>
            /// Data Error
            /// </summary>
            public class ErrorData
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
                /// B2C Details
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<ANX1Json.B2c> b2c { get; set; }
                /// <summary>
                /// B2B Details
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<ANX1Json.B2b> b2b { get; set; }
                /// <summary>
                /// B2B Amendment Details
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<ANX1Json.B2ba> b2ba { get; set; }
                /// <summary>
                /// Export With Payment Details
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<ANX1Json.ExpWp> expwp { get; set; }
                /// <summary>
                /// Export Without Payment Details
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<ANX1Json.ExpWop> expwop { get; set; }
                /// <summary>
                /// SEZ With Payment Details
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<ANX1Json.SezWp> sezwp { get; set; }
                /// <summary>
                /// SEZ With Payment Amendment Details
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<ANX1Json.SezWpA> sezwpa { get; set; }
                /// <summary>
                /// SEZ Without Payment Details
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<ANX1Json.SezWop> sezwop { get; set; }
                /// <summary>
                /// SEZ Without Payment Amendment Details
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<ANX1Json.SezWopA> sezwopa { get; set; }
                /// <summary>
                /// Deemed Export Details
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<ANX1Json.DeemedExp> de { get; set; }
                /// <summary>
                /// Deemed Export Amendment Details
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<ANX1Json.DeemedExpA> dea { get; set; }
                /// <summary>
                /// Reverse Charge Details
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<ANX1Json.ReverseCharge> rev { get; set; }
                /// <summary>
                /// Import of Services Details
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<ANX1Json.Imps> imps { get; set; }
                /// <summary>
                /// Import of Goods Details
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<ANX1Json.Impg> impg { get; set; }
                /// <summary>
                /// Import of Goods from SEZ Details
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<ANX1Json.Impgsez> impgsez { get; set; }
                /// <summary>
                /// Missing Documents Details
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<ANX1Json.Mis> mis { get; set; }
                /// <summary>
                /// E-Commerce Details
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<ANX1Json.Ecom> ecom { get; set; }
            }
        }
    }
}
