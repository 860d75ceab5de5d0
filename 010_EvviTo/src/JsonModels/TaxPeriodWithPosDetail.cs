/*
 * Models a JSON object with a form label and an optional pos_det list, where each PosDetail pairs
 * pos with txval and iamt; a null pos_det is omitted from output, while an empty one is still
 * written.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    public class TaxPeriodWithPosDetail
    {
        public string form
        {
            get;
            set;
        }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<PosDetail> pos_det
        {
            get;
            set;
        }

        public class PosDetail
        {
            public string pos
            {
                get;
                set;
            }
            public double txval
            {
                get;
                set;
            }
            public double iamt
            {
                get;
                set;
            }
        }
    }
}
