/*
 * Holds tds_dtls rows. Each row has string members for gstin, inv_num, inv_dt and crdt, plus
 * whole-number amounts for inv_val, tds and the paired per-head figures.
 */
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    public class TDSDetailJson
    {
        public class TDS_Detail
        {
            public string gstin { get; set; }
            public string inv_num { get; set; }
            public string inv_dt { get; set; }
            public long inv_val { get; set; }
            public long tds { get; set; }
            public long igac { get; set; }
            public long igcl { get; set; }
            public long cgac { get; set; }
            public long cgcl { get; set; }
            public long sgac { get; set; }
            public long sgcl { get; set; }
            public string crdt { get; set; }
        }

        /// <summary>
        /// A new instance starts with an empty list, so a response lacking tds_dtls yields zero
        /// rows rather than null.
        /// </summary>
        public List<TDS_Detail> tds_dtls { get; set; } = new List<TDS_Detail>();
    }
}
