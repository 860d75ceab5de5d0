/*
 * Two Json.NET models for a taxpayer's profile: one carries a profile for a financial year and
 * optional return period, and one reads back profile and taxpayer-type history. The
 * ShouldSerialize method drops rtnprd when it is null or empty. History is split into one list
 * property per fixed financial-year key.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace EvviTo.JsonModels
{
    public class ProfileJson
    {
        public string gstin { get; set; }

        public string fy { get; set; }

        public string rtnprd { get; set; }

        /// <summary>
        /// Json.NET calls this before writing rtnprd, so an empty string is omitted just like null.
        /// Gstin, fy and profile have no such check and are written as null when unset.
        /// </summary>
        public bool ShouldSerializertnprd()
        {
            return (string.IsNullOrEmpty(this.rtnprd) == false);
        }

        public string profile { get; set; }
    }

    public class GetProfileJson
    {
        public string gstin { get; set; }

        /// <summary>
        /// This is written back as "FY", which differs from the lowercase "fy" key in ProfileJson.
        /// </summary>
        public string FY { get; set; }

        public Prohis prohis { get; set; }

        public Tphis tphis { get; set; }
        /// <summary>
        /// Only the three mapped year keys bind. Under default serializer settings, a history entry
        /// under any other key is silently ignored on read.
        /// </summary>
        public class Prohis
        {
            [JsonProperty("201920")]
            public List<ProfHistoryDetail> ProfHistory201920 { get; set; }
            [JsonProperty("202021")]
            public List<ProfHistoryDetail> ProfHistory202021 { get; set; }
            [JsonProperty("202122")]
            public List<ProfHistoryDetail> ProfHistory202122 { get; set; }

            public class ProfHistoryDetail
            {
                public string startDt { get; set; }
                public string endDt { get; set; }
                public string profile { get; set; }
            }           
        }

        /// <summary>
        /// This uses the same year-key mapping as Prohis, with lowercase startdt and enddt rather
        /// than startDt and endDt.
        /// </summary>
        public class Tphis
        {
            [JsonProperty("201920")]
            public List<TaxPayerHistory> TaxPayerHistory201920 { get; set; }
            [JsonProperty("202021")]
            public List<TaxPayerHistory> TaxPayerHistory202021 { get; set; }
            [JsonProperty("202122")]
            public List<TaxPayerHistory> TaxPayerHistory202122 { get; set; }

            public class TaxPayerHistory
            {
                public string startdt { get; set; }
                public string enddt { get; set; }
                public string txptyp { get; set; }
            }
        }
    }       
}
