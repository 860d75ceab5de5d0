/*
 * Models a summary response: an int status plus an optional data block of string fields for
 * per-table checksums and counts. The counts and the total are strings, so they must be parsed
 * before any arithmetic. status reads 0 when absent.
 */
using Newtonsoft.Json;

namespace EvviTo.JsonModels
{
    public class Itc04SummaryJson
    {
        public class Itc04Summary
        {
            public string m2j_chksum { get; set; }
            public string table5A_chksum { get; set; }
            public string table5B_chksum { get; set; }
            public string table5B_no { get; set; }
            public string table5C_chksum { get; set; }
            public string table5C_no { get; set; }
            public string m2jNoOfChallanRec { get; set; }
            public string table5A_no { get; set; }
            public string m2j_ttl_tax { get; set; }

        }

        
        #region Main Operation Json

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Itc04Summary data { get; set; }
        public int status { get; set; }
        #endregion
    }
}
