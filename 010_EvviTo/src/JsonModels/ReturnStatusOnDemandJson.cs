/*
 * Holds three JSON models. IrnListJson is a response that groups IRN detail rows under each ctin
 * and adds a RequestDate. IrnCollectionJson is a flat data list of the same detail rows.
 * GSTR1AReturnJsonOld is a summary model marked Obsolete. The Newtonsoft attribute is written
 * fully qualified because the file has no using for it. Values such as docDt, ackDt, ewbDt and
 * cnldt are plain strings, so reading them does no date parsing or format check.
 */
using System;
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    public class IrnListJson
    {
        /// <summary>
        /// A null irnList is omitted on output, but irnDtl below has no such attribute, so a null
        /// inner list is written as null by default.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public List<IrnListRespJson> irnList { get; set; }
        public string RequestDate { get; set; }

        public class IrnListRespJson
        {
            public string ctin { get; set; }
            public List<IrnDetailJson> irnDtl { get; set; }

            public class IrnDetailJson
            {
                public string docNum { get; set; }
                public string docDt { get; set; }
                public string docType { get; set; }
                public string supplyType { get; set; }
                /// <summary>
                /// totInvAmt is the only numeric member of a row and stays 0 when the key is
                /// absent.
                /// </summary>
                public double totInvAmt { get; set; }
                public string irn { get; set; }
                public string irnStatus { get; set; }
                public string ackNo { get; set; }
                public string ackDt { get; set; }
                public string ewbNo { get; set; }
                public string ewbDt { get; set; }
                public string cnldt { get; set; }
            }
        }
    }

    public class IrnCollectionJson
    {
        /// <summary>
        /// data reuses the nested IrnDetailJson type directly, so rows held here carry no ctin.
        /// </summary>
        public List<IrnListJson.IrnListRespJson.IrnDetailJson> data { get; set; }
    }


    /// <summary>
    /// Obsolete makes the compiler warn wherever GSTR1AReturnJsonOld is referenced, while the class
    /// still compiles and serializes normally.
    /// </summary>
    [Obsolete]
    public class GSTR1AReturnJsonOld
    {
        public string gstin { get; set; }
        public string ret_period { get; set; }
        public string checksum { get; set; }
        public string summ_typ { get; set; }

        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public List<SecSum> sec_sum { get; set; }

        public class SecSum
        {
            public string sec_nm { get; set; }
            public string chksum { get; set; }
            public int ttl_rec { get; set; }
            public double ttl_val { get; set; }
            /// <summary>
            /// Returning true always gives the same result as having no ShouldSerialize method:
            /// ttl_val, like the five ttl_ totals that follow, is written on every serialization.
            /// </summary>
            public bool ShouldSerializettl_val()
            {
                return true;
            }
            public double ttl_tax { get; set; }
            public bool ShouldSerializettl_tax()
            {
                return true;
            }
            public double ttl_igst { get; set; }
            public bool ShouldSerializettl_igst()
            {
                return true;
            }
            public double ttl_cgst { get; set; }
            public bool ShouldSerializettl_cgst()
            {
                return true;
            }
            public double ttl_sgst { get; set; }
            public bool ShouldSerializettl_sgst()
            {
                return true;
            }
            public double ttl_cess { get; set; }
            public bool ShouldSerializettl_cess()
            {
                return true;
            }

            /// <summary>
            /// cpty_sum is virtual, so a subclass can override it, and Json.NET omits it when null.
            /// </summary>
            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public virtual List<CptySum> cpty_sum { get; set; }

            /// <summary>
            /// CptySum repeats the SecSum totals for each ctin but has no ShouldSerialize methods,
            /// which makes no difference for these doubles because they are written by default
            /// anyway.
            /// </summary>
            public class CptySum
            {
                public string ctin { get; set; }
                public string chksum { get; set; }
                public int ttl_rec { get; set; }
                public double ttl_val { get; set; }
                public double ttl_tax { get; set; }
                public double ttl_igst { get; set; }
                public double ttl_cgst { get; set; }
                public double ttl_sgst { get; set; }
                public double ttl_cess { get; set; }
            }
        }
    }
}
