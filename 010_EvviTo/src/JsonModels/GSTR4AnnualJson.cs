/*
 * Models an annual return as a tree of plain objects that Newtonsoft.Json converts to and from
 * JSON. The root holds a few base fields and one list per supply section, and each list element
 * carries its own item rows of rate and amount values. While writing, Json.NET calls each public
 * ShouldSerializeX method to decide whether property X is emitted. Those methods, together with
 * the NullValueHandling.Ignore attributes on the lists, shape the written JSON without affecting
 * what is read. Error and checksum fields are suppressed on output, and several optional strings
 * are written only when non-empty.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    /// <summary>
    /// gstin, fp and agg_turnover have no serialization rule, so they are written on every
    /// serialization, and agg_turnover is written as an integer even when it is 0.
    /// </summary>
    public class GSTR4AnnualJson
    {
        #region BaseFields
        public string gstin { get; set; }
        public int agg_turnover { get; set; }
        public string fp { get; set; }
        public string isnil { get; set; }
        /// <summary>
        /// Json.NET finds this method through the ShouldSerialize naming convention. When isnil is
        /// null or "" it returns false and the isnil key is left out, while any non-empty text such
        /// as "X" is written as is. The isreset and version methods below follow the same rule.
        /// </summary>
        public bool ShouldSerializeisnil()
        {
            if (!string.IsNullOrEmpty(isnil))
                return true;
            else
                return false;
        }
        public string isreset { get; set; }
        public bool ShouldSerializeisreset()
        {
            if (!string.IsNullOrEmpty(isreset))
                return true;
            else
                return false;
        }
        public string version { get; set; }
        public bool ShouldSerializeversion()
        {
            if (!string.IsNullOrEmpty(version))
                return true;
            else
                return false;
        }
        /// <summary>
        /// Each section list is omitted when null, but an empty list is not null and is written as
        /// []. For example, b2bor = new List&lt;B2borJson&gt;() produces "b2bor":[], while leaving
        /// it unset produces no key.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<B2borJson> b2bor { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<B2brJson> b2br { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<B2burJson> b2bur { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<ImpsJson> imps { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<OutSupplyJson> outsupply { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<InSupplyJson> insupply { get; set; }
        #endregion

        #region B2B Classes
        /// <summary>
        /// error_msg, error_cd, trdnm and chksum can be filled when reading JSON but are never
        /// written back. flag is written only when non-empty, and ctin and pos have no rule and are
        /// always written.
        /// </summary>
        public class B2borJson
        {
            public string error_msg { get; set; }
            public bool ShouldSerializeerror_msg() { return false; }
            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd() { return false; }
            public string flag { get; set; }
            public bool ShouldSerializeflag() { if (string.IsNullOrEmpty(flag)) return false; else return true; }
            public string ctin { get; set; }
            public string trdnm { get; set; }
            public bool ShouldSerializetrdnm() { return false; }
            public string chksum { get; set; }
            public bool ShouldSerializechksum() { return false; }
            public string pos { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<B2borItem> itms { get; set; }
            public bool ShouldSerializeitems() { return false; }
            /// <summary>
            /// Item row of a rate and its amounts, all doubles with no serialization rule, so a
            /// zero amount is still written.
            /// </summary>
            public class B2borItem
            {
                public double rt { get; set; }
                public double txval { get; set; }
                public double iamt { get; set; }
                public double camt { get; set; }
                public double samt { get; set; }
                public double csamt { get; set; }
            }
        }
        /// <summary>
        /// Follows the same output rules as B2borJson: the error fields, trdnm and chksum are never
        /// written, and flag appears only when non-empty.
        /// </summary>
        public class B2brJson
        {
            public string error_msg { get; set; }
            public bool ShouldSerializeerror_msg() { return false; }
            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd() { return false; }
            public string flag { get; set; }
            public bool ShouldSerializeflag() { if (string.IsNullOrEmpty(flag)) return false; else return true; }
            public string ctin { get; set; }
            public string trdnm { get; set; }
            public bool ShouldSerializetrdnm() { return false; }
            public string chksum { get; set; }
            public bool ShouldSerializechksum() { return false; }
            public string pos { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<B2brItem> itms { get; set; }
            public class B2brItem
            {
                public double rt { get; set; }
                public double txval { get; set; }
                public double iamt { get; set; }
                public double camt { get; set; }
                public double samt { get; set; }
                public double csamt { get; set; }
            }
        }
        /// <summary>
        /// Unlike the two classes above, trdnm is written when non-empty rather than always
        /// suppressed, and pos, sply_ty and cpan are likewise dropped when null or "". rchrg has no
        /// rule and is always written.
        /// </summary>
        public class B2burJson
        {
            public string error_msg { get; set; }
            public bool ShouldSerializeerror_msg() { return false; }
            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd() { return false; }
            public string flag { get; set; }
            public bool ShouldSerializeflag() { if (string.IsNullOrEmpty(flag)) return false; else return true; }
            public string rchrg { get; set; }
            public string pos { get; set; }
            public bool ShouldSerializepos()
            {
                if (!string.IsNullOrEmpty(pos))
                    return true;
                else
                    return false;
            }
            public string trdnm { get; set; }
            public bool ShouldSerializetrdnm()
            {
                if (!string.IsNullOrEmpty(trdnm))
                    return true;
                else
                    return false;
            }
            public string sply_ty { get; set; }
            public bool ShouldSerializesply_ty()
            {
                if (!string.IsNullOrEmpty(sply_ty))
                    return true;
                else
                    return false;
            }
            public string cpan { get; set; }
            public bool ShouldSerializecpan()
            {
                if (!string.IsNullOrEmpty(cpan))
                    return true;
                else
                    return false;
            }
            public string chksum { get; set; }
            public bool ShouldSerializechksum() { return false; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<B2burItem> itms { get; set; }
            public class B2burItem
            {
                public double rt { get; set; }
                public double txval { get; set; }
                public double iamt { get; set; }
                public double camt { get; set; }
                public double samt { get; set; }
                public double csamt { get; set; }
            }
        }
        #endregion

        #region Imports
        /// <summary>
        /// Import entry with no counterparty fields; its items carry only rt, txval, iamt and
        /// csamt, so camt and samt have no place in this section.
        /// </summary>
        public class ImpsJson
        {
            public string error_msg { get; set; }
            public bool ShouldSerializeerror_msg() { return false; }
            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd() { return false; }
            public string flag { get; set; }
            public bool ShouldSerializeflag() { if (string.IsNullOrEmpty(flag)) return false; else return true; }
            public string pos { get; set; }
            public string chksum { get; set; }
            public bool ShouldSerializechksum() { return false; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<ImpsItem> itms { get; set; }
            public class ImpsItem
            {
                public double rt { get; set; }
                public double txval { get; set; }
                public double iamt { get; set; }
                public double csamt { get; set; }
            }
        }
        #endregion

        #region Outward & Inward Supplies
        /// <summary>
        /// Flat row rather than a list of items, with the error fields and all four tax amounts
        /// suppressed. Serializing one with rt = 5, txval = 1000 and iamt = 50 writes only rt and
        /// txval, yet the amounts can still be populated when reading.
        /// </summary>
        public class OutSupplyJson
        {
            public string error_msg { get; set; }
            public bool ShouldSerializeerror_msg() { return false; }
            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd() { return false; }
            public double rt { get; set; }
            public double txval { get; set; }
            public double iamt { get; set; }
            public bool ShouldSerializeiamt() { return false; }
            public double camt { get; set; }
            public bool ShouldSerializecamt() { return false; }
            public double samt { get; set; }
            public bool ShouldSerializesamt() { return false; }
            public double csamt { get; set; }
            public bool ShouldSerializecsamt() { return false; }
        }
        /// <summary>
        /// Unlike OutSupplyJson, only camt and samt are suppressed here, so rt, txval, iamt and
        /// csamt are written. A row with camt = 25 keeps that value in memory but drops it from
        /// output.
        /// </summary>
        public class InSupplyJson
        {
            public string error_msg { get; set; }
            public bool ShouldSerializeerror_msg() { return false; }
            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd() { return false; }
            public double rt { get; set; }
            public double txval { get; set; }
            public double iamt { get; set; }
            public bool ShouldSerializechksum() { return false; }
            public double camt { get; set; }
            public bool ShouldSerializecamt() { return false; }
            public double samt { get; set; }
            public bool ShouldSerializesamt() { return false; }
            public double csamt { get; set; }
        }
        #endregion
    }
}
