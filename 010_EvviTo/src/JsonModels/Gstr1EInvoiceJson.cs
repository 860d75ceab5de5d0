/*
 * Describes the e-invoice payload of one GSTR1 period as plain serializable classes, with
 * Newtonsoft.Json attributes only on the four top-level sections. B2B and export entries both hold
 * Inv records, and Inv and Cdnur share the Itm line type. Notes to registered buyers use their own
 * Itms type, which carries only num and itm_det. Amounts are nullable doubles and every
 * identifier, flag and date is a string, so the classes do no parsing or checking of their own.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace EvviTo.JsonModels
{
    /// <summary>
    /// E-invoices of a GSTR1 period (EINV): B2B by counterparty, exports, credit/debit notes to
    /// registered (by counterparty) and unregistered buyers; dates as dd-MM-yyyy text.
    /// </summary>
    public class Gstr1EInvoiceJson
    {
        /// <summary>
        /// NullValueHandling.Ignore makes Newtonsoft.Json leave a null section out of the
        /// serialized output and skip a JSON null for it when reading. A period with no B2B
        /// invoices therefore has no b2b key at all. The nested lists carry no such attribute.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<B2B> b2b { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Exp> exp { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<CdnrJson> cdnr { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Cdnur> cdnur { get; set; }

        public class B2B
        {
            public string ctin { get; set; }
            public string trdname { get; set; }
            /// <summary>
            /// B2B and export entries use the same Inv type, so fields such as etin, sbpcode and
            /// sbnum exist on both, and any field the data leaves out stays null.
            /// </summary>
            public List<Inv> inv { get; set; }
        }

        public class Exp
        {
            public string exp_typ { get; set; }
            public List<Inv> inv { get; set; }
        }

        public class CdnrJson
        {
            public string ctin { get; set; }
            public string trdname { get; set; }
            public List<Note> nt { get; set; }

            public class Note
            {
                public string chksum { get; set; }
                public string ntty { get; set; }
                public string nt_num { get; set; }
                public string nt_dt { get; set; }
                public double? val { get; set; }
                public string pos { get; set; }
                public string rchrg { get; set; }
                public string inv_typ { get; set; }
                public string srctyp { get; set; }
                public string irn { get; set; }
                public string irngendate { get; set; }
                public string autodft { get; set; }
                public string autodftdt { get; set; }
                public List<Itms> itms { get; set; }

                /// <summary>
                /// Note.Itms is a separate type from Itm. It has no direct amount fields, so every
                /// amount on a registered-buyer note sits under itm_det.
                /// </summary>
                public class Itms
                {
                    public int? num { get; set; }
                    public ItmDet itm_det { get; set; }
                }
            }
        }

        public class Cdnur
        {
            public string chksum { get; set; }
            public string typ { get; set; }
            public string ntty { get; set; }
            public string nt_num { get; set; }
            public string nt_dt { get; set; }
            public double? val { get; set; }
            public string pos { get; set; }
            public string srctyp { get; set; }
            public string irn { get; set; }
            public string irngendate { get; set; }
            public string autodft { get; set; }
            public string autodftdt { get; set; }
            /// <summary>
            /// Notes to unregistered buyers reuse Itm, so their lines can carry either itm_det or
            /// the direct amount fields.
            /// </summary>
            public List<Itm> itms { get; set; }
        }

        public class Inv
        {
            public string chksum { get; set; }
            public string inum { get; set; }
            public string idt { get; set; }
            public double? val { get; set; }
            public string pos { get; set; }
            public string rchrg { get; set; }
            public string etin { get; set; }
            public string inv_typ { get; set; }
            public string sbpcode { get; set; }
            public string sbnum { get; set; }
            public string srctyp { get; set; }
            public string irn { get; set; }
            public string irngendate { get; set; }
            public string autodft { get; set; }
            public string autodftdt { get; set; }
            public List<Itm> itms { get; set; }
        }

        /// <summary>B2B items carry itm_det; export items carry the amounts directly.</summary>
        public class Itm
        {
            /// <summary>
            /// The line number and the amounts are nullable, so a line that leaves one out
            /// deserializes to null rather than 0, and callers must decide how to treat that.
            /// </summary>
            public int? num { get; set; }
            public ItmDet itm_det { get; set; }
            public double? txval { get; set; }
            public double? rt { get; set; }
            public double? iamt { get; set; }
            public double? csamt { get; set; }
        }

        public class ItmDet
        {
            public double? rt { get; set; }
            public double? txval { get; set; }
            public double? iamt { get; set; }
            public double? camt { get; set; }
            public double? samt { get; set; }
            public double? csamt { get; set; }
        }
    }
}
