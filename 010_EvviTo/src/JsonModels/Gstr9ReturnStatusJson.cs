using Newtonsoft.Json;
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    /// <summary>
    /// Apiworkflow RetType = GSTR9; SubAPIType = RetStatus; 
    /// Code = RS; Description = Return Status; Type = Ret
    /// </summary>
    public class Gstr9ReturnStatusJson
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
        /// Form Type
        /// </summary>
        /// <remarks>
        /// Use 9 for normal GSTR9, 9A for GSTR-9A non annual aggregate turnover up to Rs.5 crore.9C for GSTR-9C
        /// </remarks>
        public string form_typ { get; set; }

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
        /// Error report for GSTR9. Tables 11 to 13 have no property here, so any such key in a
        /// reply is dropped when read. Single tables are objects while tax_pay and offset are
        /// lists, so the shape must match the reply or deserialization fails. Every member is
        /// skipped when null, so only the tables the portal rejected appear when the report is
        /// written back.
        /// </summary>
        public class ErrorReport
        {   
            /// <summary>
            /// Gstr9Json.Table4
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GSTR9Json.Table4 table4 { get; set; }
            
            /// <summary>
            /// Gstr9Json.Table5
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GSTR9Json.Table5 table5 { get; set; }

            /// <summary>
            /// Gstr9Json.Table6
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GSTR9Json.Table6 table6 { get; set; }

            /// <summary>
            /// Gstr9Json.Table7
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GSTR9Json.Table7 table7 { get; set; }

            /// <summary>
            /// Gstr9Json.Table8
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GSTR9Json.Table8 table8 { get; set; }

            /// <summary>
            /// Gstr9Json.Table9
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GSTR9Json.Table9 table9 { get; set; }

            /// <summary>
            /// Gstr9Json.Table10
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GSTR9Json.Table10 table10 { get; set; }

            /// <summary>
            /// Gstr9Json.Table14
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GSTR9Json.Table14 table14 { get; set; }

            /// <summary>
            /// Gstr9Json.Table15
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GSTR9Json.Table15 table15 { get; set; }

            /// <summary>
            /// Gstr9Json.Table16
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GSTR9Json.Table16 table16 { get; set; }

            /// <summary>
            /// Gstr9Json.Table17
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GSTR9Json.Table17 table17 { get; set; }

            /// <summary>
            /// Gstr9Json.Table18
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GSTR9Json.Table18 table18 { get; set; }

            /// <summary>
            /// Gstr9Json.TaxPay
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<GSTR9Json.TaxPay> tax_pay { get; set; }

            /// <summary>
            /// Gstr9Json.TaxPaid
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GSTR9Json.TaxPaid tax_paid { get; set; }

            /// <summary>
            /// Gstr9Json.Offset
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<GSTR9Json.Offset> offset { get; set; }

        }
    }
}
