using Newtonsoft.Json;
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    /// <summary>
    /// Apiworkflow RetType = GSTR9A; SubAPIType = RetStatus; 
    /// Code = RS; Description = Return Status; Type = Ret
    /// </summary>
    public class Gstr9AReturnStatusJson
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
        /// Error report for GSTR9A. It starts at table5 and stops at table16, unlike GSTR9, so the
        /// two cannot share a type. Single tables are objects while tax_pay and offset are lists,
        /// and each member is omitted when null.
        /// </summary>
        public class ErrorReport
        {  
            /// <summary>
            /// Gstr9AJson.Table5
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GSTR9AJson.Table5 table5 { get; set; }

            /// <summary>
            /// Gstr9AJson.Table6
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GSTR9AJson.Table6 table6 { get; set; }

            /// <summary>
            /// Gstr9AJson.Table7
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GSTR9AJson.Table7 table7 { get; set; }

            /// <summary>
            /// Gstr9AJson.Table8
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GSTR9AJson.Table8 table8 { get; set; }

            /// <summary>
            /// Gstr9AJson.Table9
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GSTR9AJson.Table9 table9 { get; set; }

            /// <summary>
            /// Gstr9AJson.Table10
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GSTR9AJson.Table10 table10 { get; set; }

            /// <summary>
            /// Gstr9AJson.Table14
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GSTR9AJson.Table14 table14 { get; set; }

            /// <summary>
            /// Gstr9AJson.Table15
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GSTR9AJson.Table15 table15 { get; set; }

            /// <summary>
            /// Gstr9AJson.Table16
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GSTR9AJson.Table16 table16 { get; set; }
            
            /// <summary>
            /// Gstr9AJson.TaxPay
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<GSTR9AJson.TaxPay> tax_pay { get; set; }

            /// <summary>
            /// Gstr9AJson.TaxPaid
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GSTR9AJson.TaxPaid tax_paid { get; set; }

            /// <summary>
            /// Gstr9AJson.Offset
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<GSTR9AJson.Offset> offset { get; set; }

        }
    }
}
