/*
 * Maps the result of a GSTIN search onto plain properties, keeping every value as text, including
 * dates and coordinates, so nothing is parsed on load. The principal place is a single Pradr
 * object and the additional places are a list of Adadr. Each of these wraps an address object and
 * a separate ntr string.
 */
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    /// <summary>
    /// Public search of a GSTIN: registration details, principal place (pradr) and additional
    /// places (adadr) of business.
    /// </summary>
    public class SearchTaxpayerJson
    {
        public string gstin { get; set; }
        public string lgnm { get; set; }
        public string tradeNam { get; set; }
        public string ctb { get; set; }
        public string dty { get; set; }
        public string sts { get; set; }
        /// <summary>
        /// rgdt, cxdt and lstupdt are strings, so any date handling is left to the caller. A value
        /// the data leaves out stays null rather than becoming a default date.
        /// </summary>
        public string rgdt { get; set; }
        public string cxdt { get; set; }
        public string lstupdt { get; set; }
        public string stj { get; set; }
        public string stjCd { get; set; }
        public string ctj { get; set; }
        public string ctjCd { get; set; }
        public string einvoiceStatus { get; set; }
        public List<string> nba { get; set; }
        public Pradr pradr { get; set; }
        public List<Adadr> adadr { get; set; }

        public class Pradr
        {
            public Addr addr { get; set; }
            public string ntr { get; set; }

            public class Addr
            {
                public string bnm { get; set; }
                public string bno { get; set; }
                public string flno { get; set; }
                public string st { get; set; }
                public string loc { get; set; }
                public string city { get; set; }
                public string dst { get; set; }
                public string stcd { get; set; }
                public string pncd { get; set; }
                public string lt { get; set; }
                public string lg { get; set; }
            }
        }

        public class Adadr
        {
            public Addr addr { get; set; }
            public string ntr { get; set; }

            /// <summary>
            /// Adadr.Addr repeats the fields of Pradr.Addr but is a distinct nested type, so an
            /// instance of one cannot be assigned to the other. Code that handles both must copy
            /// them field by field or treat them separately.
            /// </summary>
            public class Addr
            {
                public string bnm { get; set; }
                public string bno { get; set; }
                public string flno { get; set; }
                public string st { get; set; }
                public string loc { get; set; }
                public string city { get; set; }
                public string dst { get; set; }
                public string stcd { get; set; }
                public string pncd { get; set; }
                public string lt { get; set; }
                public string lg { get; set; }
            }
        }
    }
}
