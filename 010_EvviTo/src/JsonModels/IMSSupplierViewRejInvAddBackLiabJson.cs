/*
 * Shapes rejected documents for one gstin and rtnprd, grouped into four optional lists under
 * rejInvAddBackLiab: cdnr, b2ba, cdnra and ecoma. The four detail classes repeat the same amounts
 * (val, txval, iamt, camt, samt and csamt, all double) plus remarks, supPrd and form. They differ
 * only in how the document is identified: a note with its type, an invoice with its original, or a
 * note with its original note. ECOMADetail has no ctin or tradenm and carries rtin and stin with
 * their names instead. Json.NET fills the fields by property name.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    public class IMSSupplierViewRejInvAddBackLiabJson
    {        
        public class RejectedInvAddBackLiab
        {
            /// <summary>
            /// The dates here are non-nullable DateTime, so a key absent from the JSON leaves
            /// DateTime.MinValue. Under default settings, a JSON null for nt_dt fails
            /// deserialization, and any string value must be one Json.NET can parse as a date.
            /// </summary>
            public class CDNRDetail
            {
                public string ctin { get; set; }
                public string tradenm { get; set; }
                public string inv_typ { get; set; }
                public double val { get; set; }
                public double txval { get; set; }
                public double iamt { get; set; }
                public double camt { get; set; }
                public double samt { get; set; }
                public double csamt { get; set; }
                public string remarks { get; set; }
                public string supPrd { get; set; }
                public string form { get; set; }
                public string nt_num { get; set; }
                public DateTime nt_dt { get; set; }
                public string ntty { get; set; }

            }
            /// <summary>
            /// Holds both the current invoice (inum, idt) and the one it replaces (oinum, oidt).
            /// Both dates follow the same DateTime rules as CDNRDetail.nt_dt.
            /// </summary>
            public class B2BADetail
            {
                public string ctin { get; set; }
                public string tradenm { get; set; }
                public string inv_typ { get; set; }
                public double val { get; set; }
                public double txval { get; set; }
                public double iamt { get; set; }
                public double camt { get; set; }
                public double samt { get; set; }
                public double csamt { get; set; }
                public string remarks { get; set; }
                public string supPrd { get; set; }
                public string form { get; set; }
                public string inum { get; set; }
                public DateTime idt { get; set; }
                public string oinum { get; set; }
                public DateTime oidt { get; set; }
            }
            /// <summary>
            /// Same fields as CDNRDetail plus the original note pair ont_num and ont_dt, so any
            /// code mapping one type to the other must handle the two extra fields.
            /// </summary>
            public class CDNRADetail
            {
                public string ctin { get; set; }
                public string tradenm { get; set; }
                public string inv_typ { get; set; }
                public double val { get; set; }
                public double txval { get; set; }
                public double iamt { get; set; }
                public double camt { get; set; }
                public double samt { get; set; }
                public double csamt { get; set; }
                public string remarks { get; set; }
                public string supPrd { get; set; }
                public string form { get; set; }
                public string nt_num { get; set; }
                public DateTime nt_dt { get; set; }
                public string ntty { get; set; }
                public string ont_num { get; set; }
                public DateTime ont_dt { get; set; }
            }
            public class ECOMADetail
            {
                public double val { get; set; }
                public double txval { get; set; }
                public double iamt { get; set; }
                public double camt { get; set; }
                public double samt { get; set; }
                public double csamt { get; set; }
                public string remarks { get; set; }
                public string supPrd { get; set; }
                public string form { get; set; }
                public string rtin { get; set; }
                public string rtinNam { get; set; }
                public string stin { get; set; }
                public string stinNam { get; set; }
                public string inum { get; set; }
                public DateTime idt { get; set; }
                public string oinum { get; set; }
                public DateTime oidt { get; set; }
            }

            /// <summary>
            /// Each list is omitted when null on write. On read, a missing or null list stays null,
            /// so callers must null-check before iterating even when rejInvAddBackLiab itself
            /// exists.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<CDNRDetail> cdnr { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<B2BADetail> b2ba { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<CDNRADetail> cdnra { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<ECOMADetail> ecoma { get; set; }
        }

        #region Main Operation Json
        public string gstin { get; set; }
        public string rtnprd { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public RejectedInvAddBackLiab rejInvAddBackLiab { get; set; }
        #endregion
    }
}
