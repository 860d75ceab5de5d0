/*
 * Holds track_ret entries. Every field, including filing_dt, is a plain string, so no date parsing
 * or checking happens in this type.
 */
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    public class RetFiledListJson
    {
        public class ViewRet
        {
            public string gstin { get; set; }
            public string type { get; set; }
            public string filing_dt{ get; set; }
            public string filing_pd { get; set; }
            public string filing_md { get; set; }
            public string ack_num { get; set; }
            public string status { get; set; }
        }

        /// <summary>
        /// Initialized empty, so iterating is safe when the key is missing.
        /// </summary>
        public List<ViewRet> track_ret { get; set; } = new List<ViewRet>();
    }
}
