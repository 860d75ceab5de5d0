/*
 * Groups four payload shapes for one compliance exchange: a refid list, a per-refid summary, a
 * reply body and a filing body. The summary nests mismatch rows, a diff, reasons and drc03arn
 * entries, with paid amounts under up to five heads. In the summary, drc03arn entries are objects,
 * while the reply and filing bodies hold drc03arn as plain strings. Members marked
 * NullValueHandling.Ignore are dropped from Json.NET output when null instead of being written as
 * null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    public class ReturnComplianceDRC01BJsonModel
    {
        #region GETAPIModel

        /// <summary>
        /// refidlist is omitted from output when null, but gstin and frmtyp are written even when
        /// unset.
        /// </summary>
        public class ReturnComplianceListJson
        {
            public class RefIdDetail
            {
                public string profile { get; set; }
                public string rtnprd { get; set; }
                public string refid { get; set; }
                public string status { get; set; }
            }

            public string gstin { get; set; }
            public string frmtyp { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<RefIdDetail> refidlist { get; set; }
        }

        #endregion

        #region GetSummaryApiModel

        /// <summary>
        /// mismatch, diff, reasons and drc03arn are all optional here. When a response leaves one
        /// out, that property stays null, so readers must check each one before use.
        /// </summary>
        public class ReturnComplianceSummaryJson
        {
            /// <summary>
            /// Each row carries its own rtnprd and rtntyp alongside per-head amounts and a ttl.
            /// </summary>
            public class MismatchDetails
            {
                public string rtnprd { get; set; }
                public string rtntyp { get; set; }
                public double igst { get; set; }
                public double cgst { get; set; }
                public double sgst { get; set; }
                public double cess { get; set; }
                public double ttl { get; set; }
            }

            public class DiffDetails
            {
                public double igst { get; set; }
                public double cgst { get; set; }
                public double sgst { get; set; }
                public double cess { get; set; }
                public double ttl { get; set; }
            }

            public class MistmatchReason
            {
                public string rsncd { get; set; }
                public string rsn { get; set; }
            }

            public class Drc03ArnDetail
            {

                /// <summary>
                /// Each head is a separate TaxValue and is skipped when null, so a payment recorded
                /// under only tx serializes just the tx key.
                /// </summary>
                public class PaidUnderHead
                {
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxValue oth { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxValue intr { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxValue tx { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxValue fee { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxValue pen { get; set; }
                }

                /// <summary>
                /// ttl is stored as given; nothing here checks it against the sum of igst, cgst,
                /// sgst and cess.
                /// </summary>
                public class TaxValue {
                    public double igst { get; set; }
                    public double cgst { get; set; }
                    public double sgst { get; set; }
                    public double cess { get; set; }
                    public double ttl { get; set; }
                }



                public string drc03arn { get; set; }
                public string rtnprd { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public PaidUnderHead head { get; set; }
            }

            public string refid { get; set; }
            public string gstin { get; set; }
            public string rtnprd { get; set; }
            public string status { get; set; }
            public string profile { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<MismatchDetails> mismatch { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public DiffDetails diff { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<MistmatchReason> reasons { get; set; }

            /// <summary>
            /// This uses the same JSON key as the request bodies' drc03arn, but here each entry is
            /// an object carrying its own rtnprd and paid heads.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Drc03ArnDetail> drc03arn { get; set; }
        }

        #endregion

        #region PutAPIModel

        /// <summary>
        /// Differs from FileReturnCompliance only by deldrc03arn, which is dropped from output when
        /// null.
        /// </summary>
        public class ReplyToReturnComplianceJson
        {
            public class MismmatchReason
            {
                public string rsn { get; set; }
                public string rsncd { get; set; }
            }

            public string frmtyp { get; set; }
            public string refid { get; set; }
            public string rtnprd { get; set; }
            public string gstin { get; set; }
            /// <summary>
            /// This has no Ignore setting, so a null list is written as an explicit null rather
            /// than omitted; assign an empty list to send an empty array.
            /// </summary>
            public List<string> drc03arn { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<MismmatchReason> reasons { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<string> deldrc03arn { get; set; }
        }

        #endregion

        #region POST APIModel
        /// <summary>
        /// MismmatchReason is declared again here rather than shared, so the reply and filing
        /// reason types are distinct and cannot be assigned to each other.
        /// </summary>
        public class FileReturnCompliance
        {
            public class MismmatchReason
            {
                public string rsn { get; set; }
                public string rsncd { get; set; }
            }

            public string frmtyp { get; set; }
            public string refid { get; set; }
            public string rtnprd { get; set; }
            public string gstin { get; set; }
            public List<string> drc03arn { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<MismmatchReason> reasons { get; set; }
        }
        #endregion
    }
}
