/*
 * Holds partial_itc rows: inv_num, inv_dt and rgstin as strings, with paired whole-number amounts
 * for each tax head.
 */
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    public class PartialITCDetailJson
    {
        public class PartialITC
        {
            public string inv_num { get; set; }
            public string inv_dt{ get; set; }
            public string rgstin { get; set; }
            public long igav { get; set; }
            public long igbl { get; set; }
            public long cgav { get; set; }
            public long cgbl { get; set; }
            public long sgav { get; set; }
            public long sgbl { get; set; }
        }

        /// <summary>
        /// A new instance starts with an empty list, so a payload without partial_itc leaves zero
        /// rows instead of null.
        /// </summary>
        public List<PartialITC> partial_itc { get; set; } = new List<PartialITC>();
    }
}
