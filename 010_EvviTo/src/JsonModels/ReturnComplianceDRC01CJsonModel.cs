/*
 * Follows the same four-part layout as the DRC01B models, with some differences. The summary adds
 * a suppdoc description and drops rtnprd from mismatch rows, and the reply and filing bodies add
 * docid. docid is gated by ShouldSerializedocid, which writes it only when it holds a non-empty
 * string. That rule is stricter than NullValueHandling.Ignore, which would still write an empty
 * string. Other optional members are dropped when null, while the plain string members and the
 * drc03arn string list are written even when null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace EvviTo.JsonModels
{
    public class ReturnComplianceDRC01CJsonModel
    {
        #region GETAPIModel

        /// <summary>
        /// Same shape as the DRC01B list model but a separate type, so an instance of one cannot be
        /// passed where the other is expected.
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
        /// Optional members stay null when absent, so each must be checked before reading.
        /// </summary>
        public class ReturnComplianceDRC01CSummaryJson
        {
            /// <summary>
            /// Unlike the DRC01B summary row, there is no rtnprd here; only the parent summary's
            /// rtnprd carries a period.
            /// </summary>
            public class MismatchDetails
            {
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

            /// <summary>
            /// Entries here are objects keyed by drc03arn, whereas the reply and filing bodies send
            /// drc03arn as bare strings.
            /// </summary>
            public class Drc03ArnDetail
            {
                

                /// <summary>
                /// Each head is a separate TaxValue and is omitted when null, so only the heads
                /// actually paid under appear in output.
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
                /// ttl is kept as received; nothing here checks it against the head amounts.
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

            /// <summary>
            /// All five members are strings, and suppdoc as a whole is left out of output when
            /// null.
            /// </summary>
            public class SupportDocumentDetail
            {
                public string id { get; set; }
                public string ty { get; set; }
                public string ct { get; set; }
                public string docname { get; set; }
                public string hash { get; set; }
            }

            public string refid { get; set; }
            public string gstin { get; set; }
            public string rtnprd { get; set; }
            public string status { get; set; }
            public string profile { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<MismatchDetails> mismatch { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public SupportDocumentDetail suppdoc { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public DiffDetails diff { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<MistmatchReason> reasons { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Drc03ArnDetail> drc03arn { get; set; }
        }

        #endregion

        #region PutAPIModel

        /// <summary>
        /// Adds deldrc03arn compared with FileReturnComplianceDRC01C; both bodies share the same
        /// docid rule.
        /// </summary>
        public class ReplyToReturnComplianceDrc01CJson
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
            public string docid { get; set; }
            
            /// <summary>
            /// Json.NET calls this before writing docid. For example, null or "" returns false and
            /// the key is left out, while any other string, even a single space, returns true and
            /// is written.
            /// </summary>
            public bool ShouldSerializedocid()
            {
                if (string.IsNullOrEmpty(docid))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }

            /// <summary>
            /// Written as null when unset, unlike reasons and deldrc03arn, which are omitted.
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
        /// Filing body with the same members as the reply except deldrc03arn.
        /// </summary>
        public class FileReturnComplianceDRC01C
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
            public string docid { get; set; }

            /// <summary>
            /// This repeats the reply's rule; changing one copy without the other makes the two
            /// bodies treat an empty docid differently.
            /// </summary>
            public bool ShouldSerializedocid()
            {
                if (string.IsNullOrEmpty(docid))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }

            public List<string> drc03arn { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<MismmatchReason> reasons { get; set; }
        }
        #endregion
    }
}
