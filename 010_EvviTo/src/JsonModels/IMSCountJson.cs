/*
 * Holds per-category counts in three sections: all_oth, inv_supp_isd and imp_gds. Newtonsoft.Json
 * reads and writes these classes, and each section has an int ttl_cnt plus several CountDetail
 * objects, each holding four int tallies. Every section and CountDetail property carries
 * NullValueHandling.Ignore: a null member is left out when writing, and a JSON null leaves the
 * property unset when reading. The int counts have no attribute, so they are always written and
 * read as 0 when their key is missing.
 */
using Newtonsoft.Json;

namespace EvviTo.JsonModels
{
    public class IMSCountJson
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public AllOthType all_oth { get; set; }


        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public InwardIsdSupply inv_supp_isd { get; set; }


        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public ImpgSupply imp_gds { get; set; }


        /// <summary>
        /// ttl_cnt is stored apart from the CountDetail members; nothing here computes it or checks
        /// it against their sums, so a payload whose total and details disagree is kept as given.
        /// </summary>
        public class AllOthType
        {
            public int ttl_cnt { get; set; }


            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public CountDetail b2b { get; set; }


            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public CountDetail b2ba { get; set; }


            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public CountDetail b2bcn { get; set; }


            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public CountDetail b2bcna { get; set; }


            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public CountDetail b2bdn { get; set; }


            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public CountDetail b2bdna { get; set; }


            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public CountDetail ecom { get; set; }


            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public CountDetail ecoma { get; set; }
        }


        public class InwardIsdSupply
        {
            public int ttl_cnt { get; set; }


            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public CountDetail isd { get; set; }


            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public CountDetail isda { get; set; }


            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public CountDetail isdcn { get; set; }


            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public CountDetail isdcna { get; set; }
        }


        public class ImpgSupply
        {
            public int ttl_cnt { get; set; }


            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public CountDetail impg { get; set; }


            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public CountDetail impga { get; set; }


            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public CountDetail impgsez { get; set; }


            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public CountDetail impgseza { get; set; }
        }


        /// <summary>
        /// Example: reading {"accept":2} gives accept 2 and noaction, reject and pending 0, because
        /// an int cannot be null and a missing key keeps its default, so an absent tally looks the
        /// same as a real zero.
        /// </summary>
        public class CountDetail
        {
            public int noaction { get; set; }
            public int reject { get; set; }
            public int pending { get; set; }
            public int accept { get; set; }
        }
    }
}
