/*
 * Models a GSTR7 save payload for Json.NET. A header with gstin and fp holds lists of TDS rows and
 * TDSA amendment rows, and each row may carry a list of per-invoice rows. While writing, Json.NET
 * calls each ShouldSerialize<Name> method to decide whether the matching property appears, so
 * these methods, not the properties, set the shape of the output. Error fields can still be filled
 * on deserialization but are never written, and blank strings are dropped. Row-level amounts are
 * written only when the row has no invoice list, so a row carries either its own totals or its
 * invoices, never both.
 */
using System;
using System.Collections.Generic;
using EvviTo.API;

namespace EvviTo.JsonModels
{
    public class GSTR7Json
    {
        public string gstin { get; set; }
        public string fp { get; set; }
        /// <summary>
        /// When tds is null the key is left out entirely; an empty list is not null, so it is still
        /// written as [].
        /// </summary>
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public List<TDS> tds { get; set; }
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public List<TDSA> tdsa { get; set; }

        /// <summary>
        /// One deductee row. gstin_ded has no ShouldSerialize method, so it is always present,
        /// subject only to the serializer's null setting, while deductee_name, flag and chksum are
        /// dropped when blank.
        /// </summary>
        public class TDS
        {
            public string error_msg { get; set; }
            /// <summary>
            /// Returning false in every case keeps error_msg out of every serialized row; Json.NET
            /// does not consult ShouldSerialize methods when reading, so a deserialized error
            /// message still lands in this property.
            /// </summary>
            public bool ShouldSerializeerror_msg()
            {
                return false;
            }
            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd()
            {
                return false;
            }
            public string flag { get; set; }
            /// <summary>
            /// IsNullOrEmpty treats null and "" alike, so flag = "" produces no flag key at all
            /// rather than "flag":"".
            /// </summary>
            public bool ShouldSerializeflag()
            {
                if (string.IsNullOrEmpty(flag))
                {
                    return false;
                }
                return true;
            }
            public string chksum { get; set; }
            public bool ShouldSerializechksum()
            {
                if (string.IsNullOrEmpty(chksum))
                {
                    return false;
                }
                return true;
            }
            public string gstin_ded { get; set; }
            public string deductee_name { get; set; }
            public bool ShouldSerializedeductee_name()
            {
                if (string.IsNullOrEmpty(deductee_name))
                {
                    return false;
                }
                return true;
            }
            public double amt_ded { get; set; }
            /// <summary>
            /// Row totals and inv are alternatives. With inv null, amt_ded is written, as 0 if
            /// never set, since a double has no null. With inv set, even to an empty list, amt_ded,
            /// iamt, camt and samt are all omitted and the invoices carry the amounts.
            /// </summary>
            public bool ShouldSerializeamt_ded()
            {
                if (inv == null)
                {
                    return true;
                }
                return false;
            }
            public double iamt { get; set; }
            /// <summary>
            /// Uses the same inv == null rule as amt_ded, so the four totals always appear or
            /// vanish together.
            /// </summary>
            public bool ShouldSerializeiamt()
            {
                if (inv == null)
                {
                    return true;
                }
                return false;
            }
            public double camt { get; set; }
            public bool ShouldSerializecamt()
            {
                if (inv == null)
                {
                    return true;
                }
                return false;
            }
            public double samt { get; set; }
            public bool ShouldSerializesamt()
            {
                if (inv == null)
                {
                    return true;
                }
                return false;
            }
            /// <summary>
            /// A null inv leaves the key out and turns the row totals back on; an empty list writes
            /// [] and still suppresses them.
            /// </summary>
            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public List<InvoiceDdetailsJson> inv { get; set; }
            /// <summary>
            /// Per-invoice row nested in TDS. It is a distinct type from the TDSA class of the same
            /// name, so instances cannot be moved between the two lists.
            /// </summary>
            public class InvoiceDdetailsJson
            {
                public string flag { get; set; }
                public bool ShouldSerializeflag()
                {
                    if (string.IsNullOrEmpty(flag))
                    {
                        return false;
                    }
                    return true;
                }
                /// <summary>
                /// inum and the amounts have no ShouldSerialize gate, so every invoice always
                /// carries them, zeros included.
                /// </summary>
                public string inum { get; set; }
                public double amt_ded { get; set; }
                public double iamt { get; set; }
                public double camt { get; set; }
                public double samt { get; set; }
                public DateTime idt { get; set; }

                /// <summary>
                /// idt is a non-nullable DateTime, so there is no null to omit. It is written only
                /// when APITools.CheckDate(idt) returns true.
                /// </summary>
                public bool ShouldSerializeidt()
                {
                    return APITools.CheckDate(idt);
                }

                public double ival { get; set; }
                public string chksum { get; set; }
                public bool ShouldSerializechksum()
                {
                    if (string.IsNullOrEmpty(chksum))
                    {
                        return false;
                    }
                    return true;
                }
            }
        }

        /// <summary>
        /// Amendment row that mirrors TDS and adds the original deductee (ogstin_ded,
        /// odeductee_name), the original amount and month, and the source and act_tkn strings.
        /// </summary>
        public class TDSA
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
            public string flag { get; set; }
            public bool ShouldSerializeflag()
            {
                if (string.IsNullOrEmpty(flag))
                {
                    return false;
                }
                return true;
            }
            public string chksum { get; set; }
            public bool ShouldSerializechksum()
            {
                if (string.IsNullOrEmpty(chksum))
                {
                    return false;
                }
                return true;
            }
            public string gstin_ded { get; set; }
            public string deductee_name { get; set; }
            public bool ShouldSerializedeductee_name()
            {
                if (string.IsNullOrEmpty(deductee_name))
                {
                    return false;
                }
                return true;
            }
            /// <summary>
            /// ogstin_ded, like gstin_ded, is never suppressed, while odeductee_name below is
            /// dropped when blank.
            /// </summary>
            public string ogstin_ded { get; set; }
            public string odeductee_name { get; set; }
            public bool ShouldSerializeodeductee_name()
            {
                if (string.IsNullOrEmpty(odeductee_name))
                {
                    return false;
                }
                return true;
            }
            public double amt_ded { get; set; }
            public bool ShouldSerializeamt_ded()
            {
                if (inv == null)
                {
                    return true;
                }
                return false;
            }
            /// <summary>
            /// oamt_ded and omonth follow the same inv == null rule as the current amounts, so
            /// originals and totals appear or vanish together. Because omonth is a string, an unset
            /// value is null rather than 0.
            /// </summary>
            public double oamt_ded { get; set; }
            public bool ShouldSerializeoamt_ded()
            {
                if (inv == null)
                {
                    return true;
                }
                return false;
            }
            public string omonth { get; set; }
            public bool ShouldSerializeomonth()
            {
                if (inv == null)
                {
                    return true;
                }
                return false;
            }
            public double iamt { get; set; }
            public bool ShouldSerializeiamt()
            {
                if (inv == null)
                {
                    return true;
                }
                return false;
            }
            public double camt { get; set; }
            public bool ShouldSerializecamt()
            {
                if (inv == null)
                {
                    return true;
                }
                return false;
            }
            public double samt { get; set; }
            public bool ShouldSerializesamt()
            {
                if (inv == null)
                {
                    return true;
                }
                return false;
            }
            /// <summary>
            /// source and act_tkn are dropped when null or empty, both here and on the amended
            /// invoice rows.
            /// </summary>
            public string source { get; set; }
            public bool ShouldSerializesource()
            {
                if (string.IsNullOrEmpty(source))
                {
                    return false;
                }
                return true;
            }
            public string act_tkn { get; set; }
            public bool ShouldSerializeact_tkn()
            {
                if (string.IsNullOrEmpty(act_tkn))
                {
                    return false;
                }
                return true;
            }
            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public List<InvoiceDdetailsJson> inv { get; set; }
            /// <summary>
            /// Amended invoice row that pairs original values (oinum, oidt, oival, oamt_ded,
            /// omonth) with current ones. Only the dates, flag, chksum, source and act_tkn are
            /// conditional.
            /// </summary>
            public class InvoiceDdetailsJson
            {
                public string flag { get; set; }
                public bool ShouldSerializeflag()
                {
                    if (string.IsNullOrEmpty(flag))
                    {
                        return false;
                    }
                    return true;
                }
                public string oinum { get; set; }
                public string inum { get; set; }
                /// <summary>
                /// oidt and idt are checked independently, so an invoice may carry one date without
                /// the other.
                /// </summary>
                public DateTime oidt { get; set; }
                public bool ShouldSerializeoidt()
                {
                    return APITools.CheckDate(oidt);
                }
                public double oival { get; set; }
                public DateTime idt { get; set; }
                public bool ShouldSerializeidt()
                {
                    return APITools.CheckDate(idt);
                }
                public double ival { get; set; }
                public double oamt_ded { get; set; }
                public string omonth { get; set; }
                public double amt_ded { get; set; }
                public double iamt { get; set; }
                public double camt { get; set; }
                public double samt { get; set; }
                public string chksum { get; set; }
                public bool ShouldSerializechksum()
                {
                    if (string.IsNullOrEmpty(chksum))
                    {
                        return false;
                    }
                    return true;
                }
                public string source { get; set; }
                public bool ShouldSerializesource()
                {
                    if (string.IsNullOrEmpty(source))
                    {
                        return false;
                    }
                    return true;
                }
                public string act_tkn { get; set; }
                public bool ShouldSerializeact_tkn()
                {
                    if (string.IsNullOrEmpty(act_tkn))
                    {
                        return false;
                    }
                    return true;
                }
            }
        }
    }
}
