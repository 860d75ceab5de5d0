/*
 * Maps one Gstr-4A JSON document onto nested classes that Newtonsoft.Json reads and writes by
 * property name, so every C# property name is also its JSON key. The root holds four plain strings
 * and five optional lists (b2b, b2ba, cdnr, cdnra, tds), and each list is left out of the output
 * when null. The b2b, b2ba, cdnr and cdnra entries nest invoices or notes, which nest numbered
 * items, and each item holds one object of rate and amount values. All five list-entry classes
 * carry error_msg and error_cd. Newtonsoft's ShouldSerialize naming rule fills these when reading
 * but never writes them back.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    //Gstr-4A
    public class GSTR4AJson
    {
        /// <summary>
        /// gstin, rtnprd, sec_num and ctin have no NullValueHandling attribute. Under default
        /// serializer settings a null here is written as JSON null rather than dropped, unlike the
        /// lists below.
        /// </summary>
        public string gstin { get; set; }
        public string rtnprd { get; set; }
        public string sec_num { get; set; }
        public string ctin { get; set; }
        /// <summary>
        /// With NullValueHandling.Ignore a null b2b is left out of the output entirely, while an
        /// empty list is still written as []. When reading, a JSON null here leaves the property
        /// unset instead of assigning it.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<B2b> b2b { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<B2ba> b2ba { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Cdnr> cdnr { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Cdnra> cdnra { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Tds> tds { get; set; }

        public class B2b
        {
            public string error_msg { get; set; }
            /// <summary>
            /// Newtonsoft.Json looks for a public bool method named ShouldSerialize plus the exact
            /// property name. Because this returns false, error_msg is kept out of every serialized
            /// B2b, yet deserialization still fills it. If the property is renamed and this method
            /// is not, the error text starts appearing in the output.
            /// </summary>
            public bool ShouldSerializeerror_msg()
            {
                return false;
            }
            public string error_cd { get; set; }
            /// <summary>
            /// The same rule applies to error_cd: it can be read from input but is never written.
            /// </summary>
            public bool ShouldSerializeerror_cd()
            {
                return false;
            }
            public string cfs { get; set; }
            public string ctin { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Inv> inv { get; set; }
            /// <summary>
            /// This is one entry of the inv list. It is a separate type from B2ba.Inv, which adds
            /// the oinum and oidt fields, so instances of the two cannot be passed for each other.
            /// </summary>
            public class Inv
            {
                public string inum { get; set; }
                public string chksum { get; set; }
                /// <summary>
                /// idt is a non-nullable DateTime. A missing key leaves DateTime.MinValue, and a
                /// JSON null makes Newtonsoft throw during deserialization, so input must carry a
                /// date it can parse.
                /// </summary>
                public DateTime idt { get; set; }
                public string inv_typ { get; set; }
                public string pos { get; set; }
                public string rchrg { get; set; }
                /// <summary>
                /// val, like every double in these classes, is always written, so an unset amount
                /// appears as 0 rather than being omitted.
                /// </summary>
                public double val { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<Itms> itms { get; set; }
                public class Itms
                {
                    public int num { get; set; }
                    /// <summary>
                    /// itm_det is a single object, not a list. When it is null it is left out, so
                    /// an item with no detail serializes as just {"num":...}.
                    /// </summary>
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public Itmdet itm_det { get; set; }
                    public class Itmdet
                    {
                        public double rt { get; set; }
                        public double iamt { get; set; }
                        public double camt { get; set; }
                        public double samt { get; set; }
                        public double csamt { get; set; }
                        public double txval { get; set; }
                    }
                }
            }

        }

        /// <summary>
        /// B2ba has the same outer shape as B2b, though ctin is declared before cfs, which changes
        /// their key order in the produced JSON.
        /// </summary>
        public class B2ba
        {
            public string error_msg { get; set; }
            public bool ShouldSerializeerror_msg()
            {
                return false;
            }
            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd()
            {
                return false;
            }
            public string ctin { get; set; }
            public string cfs { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Inv> inv { get; set; }
            /// <summary>
            /// Besides inum and idt, each entry carries oinum and oidt. That makes two non-nullable
            /// DateTime fields per entry, and both follow the missing-or-null rules described for
            /// B2b's idt.
            /// </summary>
            public class Inv
            {
                public string oinum { get; set; }
                public DateTime oidt { get; set; }
                public string inum { get; set; }
                public DateTime idt { get; set; }
                public double val { get; set; }
                public string chksum { get; set; }
                public string pos { get; set; }
                public string rchrg { get; set; }
                public string inv_typ { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<Itms> itms { get; set; }
                public class Itms
                {
                    public int num { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public Itmdet itm_det { get; set; }
                    /// <summary>
                    /// These are the same members as B2b's Itmdet, declared in a different order.
                    /// Newtonsoft normally writes properties in declaration order, so txval comes
                    /// second here but last in B2b output.
                    /// </summary>
                    public class Itmdet
                    {
                        public double rt { get; set; }
                        public double txval { get; set; }
                        public double iamt { get; set; }
                        public double camt { get; set; }
                        public double samt { get; set; }
                        public double csamt { get; set; }
                    }
                }
            }
        }
        /// <summary>
        /// Cdnr keeps its entries in a list keyed nt instead of inv. Each note carries its own
        /// nt_num and nt_dt as well as the inum and idt it points at.
        /// </summary>
        public class Cdnr
        {
            public string error_msg { get; set; }
            public bool ShouldSerializeerror_msg()
            {
                return false;
            }
            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd()
            {
                return false;
            }
            public string cfs { get; set; }
            public string ctin { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<CreditDebitNotedetails> nt { get; set; }
            /// <summary>
            /// Both nt_dt and idt are non-nullable DateTime, so a note must supply both dates.
            /// Otherwise deserialization leaves MinValue when a key is missing, or throws when a
            /// value is null.
            /// </summary>
            public class CreditDebitNotedetails
            {
                public string chksum { get; set; }
                public string ntty { get; set; }
                public string nt_num { get; set; }
                public DateTime nt_dt { get; set; }
                public string inum { get; set; }
                public DateTime idt { get; set; }
                public string p_gst { get; set; }
                public double val { get; set; }
                public string pos { get; set; }
                public string inv_typ { get; set; }
                public string rchrg { get; set; }
                public string d_flag { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<Itms> itms { get; set; }
                public class Itms
                {
                    public int num { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public Itmdet itm_det { get; set; }
                    public class Itmdet
                    {
                        public double rt { get; set; }
                        public double txval { get; set; }
                        public double iamt { get; set; }
                        public double camt { get; set; }
                        public double samt { get; set; }
                        public double csamt { get; set; }
                    }
                }
            }

        }
        /// <summary>
        /// Cdnra's note type adds ont_num and ont_dt to the fields of the Cdnr note. That gives
        /// three required DateTime values per note: ont_dt, nt_dt and idt.
        /// </summary>
        public class Cdnra
        {
            public string error_msg { get; set; }
            public bool ShouldSerializeerror_msg()
            {
                return false;
            }
            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd()
            {
                return false;
            }
            public string cfs { get; set; }
            public string ctin { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<CreditDebitNotedetails> nt { get; set; }
            /// <summary>
            /// Like the other nested types here, this is distinct from Cdnr.CreditDebitNotedetails
            /// despite the shared name, and its members are declared in a different order.
            /// </summary>
            public class CreditDebitNotedetails
            {
                public string ont_num { get; set; }
                public DateTime ont_dt { get; set; }
                public string nt_num { get; set; }
                public DateTime nt_dt { get; set; }
                public string inum { get; set; }
                public DateTime idt { get; set; }
                public string p_gst { get; set; }
                public string ntty { get; set; }
                public string chksum { get; set; }
                public double val { get; set; }
                public string inv_typ { get; set; }
                public string pos { get; set; }
                public string rchrg { get; set; }
                public string d_flag { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<Itms> itms { get; set; }
                public class Itms
                {
                    public int num { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public Itmdet itm_det { get; set; }
                    public class Itmdet
                    {
                        public double rt { get; set; }
                        public double txval { get; set; }
                        public double iamt { get; set; }
                        public double camt { get; set; }
                        public double samt { get; set; }
                        public double csamt { get; set; }
                    }
                }
            }

        }

        /// <summary>
        /// Tds is flat, with no nested list. amt_ded, camt and samt are plain doubles written even
        /// when zero, and only the two error fields are suppressed on output.
        /// </summary>
        public class Tds
        {
            public string error_msg { get; set; }
            public bool ShouldSerializeerror_msg()
            {
                return false;
            }
            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd()
            {
                return false;
            }
            public string gstin_ded { get; set; }
            public double amt_ded { get; set; }
            public double camt { get; set; }
            public double samt { get; set; }
            public string chksum { get; set; }

        }
    }
}
