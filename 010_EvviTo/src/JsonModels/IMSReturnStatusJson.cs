using Newtonsoft.Json;
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    /// <summary>
    /// Apiworkflow RetType = IMS; SubAPIType = RetStatus; 
    /// ReturnStatus Code = RSID; Description = IMS Return Status; Type = Ret
    /// </summary>
    public class IMSReturnStatusJson
    {
        #region Global
        /// <summary>
        /// Current status of IMS record.<para />
        /// ER: Error, P: Processed with error, <para />
        /// PE: Processed, PR: Pending, <para />
        /// RR: Reset Received, RJ: Response Rejected, <para />
        /// RP: Response Processed, RC: Response Completed, <para />
        /// </summary>
        public string status_cd { get; set; }
        /// <summary>
        /// Type of transaction.<para />
        /// A = Accept, R = Reject , P = Pending
        /// </summary>
        public string transTypCd { get; set; }
        /// <summary>
        /// Number of records processed without error.
        /// </summary>
        public string proc_cnt { get; set; }
        /// <summary>
        /// Number of records processed with error.
        /// </summary>
        public string err_cnt { get; set; }
        /// <summary>
        /// Error Code.
        /// </summary>
        public string err_cd { get; set; }
        /// <summary>
        /// Error Message.
        /// </summary>
        public string err_msg { get; set; }
        /// <summary>
        /// Error Report containg b2b invoices, amendments, credit / debit notes and impg / impgsez bills of entry.
        /// </summary>
        public ErrorReport error_report { get; set; }

        #endregion

        /// <summary>
        /// Error Report
        /// </summary>
        public class ErrorReport
        {
            /// <summary>
            /// b2b invoices
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<IMSErrorDetail> b2b { get; set; }

            /// <summary>
            /// b2b invoices amendments
            /// </summary>
            public List<IMSErrorDetail> b2ba { get; set; }

            /// <summary>
            /// debit notes
            /// </summary>
            public List<IMSErrorDetail> b2bdn { get; set; }

            /// <summary>
            /// debit notes amendments
            /// </summary>
            public List<IMSErrorDetail> b2bdna { get; set; }

            /// <summary>
            /// credit notes
            /// </summary>
            public List<IMSErrorDetail> b2bcn { get; set; }

            /// <summary>
            /// credit notes amendments
            /// </summary>
            public List<IMSErrorDetail> b2bcna { get; set; }

            /// <summary>
            /// ecommerce
            /// </summary>
            public List<IMSErrorDetail> ecom { get; set; }

            /// <summary>
            /// ecom amendments
            /// </summary>
            public List<IMSErrorDetail> ecoma { get; set; }

            /// <summary>
            /// import goods
            /// </summary>
            public List<BOEErrorDetail> impg { get; set; }

            /// <summary>
            /// import goods amendments
            /// </summary>
            public List<BOEErrorDetail> impga { get; set; }

            /// <summary>
            /// sez import goods
            /// </summary>
            public List<BOEErrorDetail> impgsez { get; set; }

            /// <summary>
            /// sez import goods amendments
            /// </summary>
            public List<BOEErrorDetail> impgseza { get; set; }

            /// <summary>
            /// IMS error details
            /// </summary>
            public class IMSErrorDetail
            {
                /// <summary>
                /// statutory identification number (gstin, temporary registration id, etc)
                /// </summary>
                public string stin { get; set; }
                /// <summary>
                /// error code
                /// </summary>
                public string error_cd { get; set; }
                /// <summary>
                /// error message
                /// </summary>
                public string error_msg { get; set; }
                /// <summary>
                /// invoices
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<InvDetail> inv { get; set; }

                /// <summary>
                /// One rejected document, identified by its number and filing period. Both are kept
                /// as strings, so the period keeps any leading zero.
                /// </summary>
                public class InvDetail
                {
                    /// <summary>
                    /// document number
                    /// </summary>
                    public string inum { get; set; }
                    /// <summary>
                    /// filing period
                    /// </summary>
                    public string rtnprd { get; set; }
                }
            }
            /// <summary>
            /// BOE error details
            /// </summary>
            public class BOEErrorDetail
            {
                /// <summary>
                /// statutory identification number (gstin, temporary registration id, etc)
                /// </summary>
                public string rtin { get; set; }
                /// <summary>
                /// error code
                /// </summary>
                public string error_cd { get; set; }
                /// <summary>
                /// error message
                /// </summary>
                public string error_msg { get; set; }
                /// <summary>
                /// bill of entry
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<BOEDetail> referenceId { get; set; }

                /// <summary>
                /// One rejected bill of entry. Its referenceId has the same name as the list that
                /// holds it in BOEErrorDetail, because both follow the JSON keys of the reply.
                /// </summary>
                public class BOEDetail
                {
                    /// <summary>
                    /// unique reference number
                    /// </summary>
                    public string referenceId { get; set; }
                    /// <summary>
                    /// filing period
                    /// </summary>
                    public string rtnprd { get; set; }
                }
            }
        }
    }
}
