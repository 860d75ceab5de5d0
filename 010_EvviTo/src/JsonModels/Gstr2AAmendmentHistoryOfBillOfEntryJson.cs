/*
 * Maps an amendment-history reply to a header of four values plus an optional list of
 * AmendmentDetailJson entries, omitted on write when null.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    public class Gstr2AAmendmentHistoryOfBillOfEntryJson
    {
        public String gstin { get; set; }
        public String portcd { get; set; }
        public String benum { get; set; }
        /// <summary>
        /// DateTime is non-nullable, so a JSON null here makes Newtonsoft.Json throw, while a
        /// missing key leaves DateTime.MinValue.
        /// </summary>
        public DateTime bedt { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<AmendmentDetailJson> amddtl { get; set; }

        public class AmendmentDetailJson
        {
            public DateTime refdt { get; set; }
            public String sgstin { get; set; }
            public String tdname { get; set; }
            /// <summary>
            /// The Double amounts behave the same way: null throws, absence leaves 0.
            /// </summary>
            public Double txval { get; set; }
            public Double iamt { get; set; }
            public Double csamt { get; set; }
            public String amendType { get; set; }
        }
    }
}
