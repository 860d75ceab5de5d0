/*
 * Holds the downloaded GSTR6A data for Newtonsoft binding. It has four optional top-level lists,
 * and each original list shares one type with its amendment list, so both bind the same fields.
 * Every list groups documents under a counterparty. Invoices and notes both inherit Doc, so
 * totals, flags and item lines read the same way for either, and only the numbers and dates that
 * identify a document differ.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace EvviTo.JsonModels
{
    /// <summary>
    /// GSTR6A (ISD inward supplies) as downloaded: B2B and credit/debit notes, with amendments.
    /// </summary>
    public class GSTR6AJson
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<B2B> b2b { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<B2B> b2ba { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<CDN> cdn { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<CDN> cdna { get; set; }

        public class B2B
        {
            public string ctin { get; set; }
            /// <summary>
            /// Neither this list nor Doc.itms has a null-ignore attribute, so under default
            /// settings a null list is written as an explicit null rather than left out.
            /// </summary>
            public List<Inv> inv { get; set; }
        }

        public class CDN
        {
            public string ctin { get; set; }
            public List<Note> nt { get; set; }
        }

        /// <summary>Document totals and filing status shared by invoices and notes.</summary>
        public class Doc
        {
            public string cfs { get; set; }
            public string cfp { get; set; }
            public string chksum { get; set; }
            public string inv_typ { get; set; }
            public string pos { get; set; }
            public string rchrg { get; set; }
            public string srctyp { get; set; }
            public string irn { get; set; }
            public DateTime? irngendate { get; set; }
            /// <summary>
            /// Amounts are nullable, so a key missing from the download stays null instead of
            /// becoming 0; any sum over them has to decide how to treat null.
            /// </summary>
            public double? val { get; set; }
            public double? txval { get; set; }
            public double? iamt { get; set; }
            public double? camt { get; set; }
            public double? samt { get; set; }
            public double? csamt { get; set; }
            public List<Itm> itms { get; set; }
        }

        public class Inv : Doc
        {
            public string inum { get; set; }
            public DateTime? idt { get; set; }
            public string oinum { get; set; }
            public DateTime? oidt { get; set; }
        }

        public class Note : Doc
        {
            public string ntty { get; set; }
            public string nt_num { get; set; }
            public DateTime? nt_dt { get; set; }
            public string ont_num { get; set; }
            public DateTime? ont_dt { get; set; }
            public string p_gst { get; set; }
            public string d_flag { get; set; }
            /// <summary>
            /// A note carries an invoice number and date of its own, separate from nt_num and
            /// nt_dt.
            /// </summary>
            public string inum { get; set; }
            public DateTime? idt { get; set; }
        }

        public class Itm
        {
            /// <summary>
            /// The line number is nullable, and item rows keep the order of the JSON array; nothing
            /// here sorts them or removes duplicates by num.
            /// </summary>
            public int? num { get; set; }
            public ItmDet itm_det { get; set; }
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
