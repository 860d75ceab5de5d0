/*
 * Holds a JSON document with a single r3bautopop object. That object has four DateTime fields, an
 * error list of code and description pairs, and three liability sections that share one type; the
 * sections and r3bautopop itself are omitted when null.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;


namespace EvviTo.JsonModels
{
  public class Gstr3bAutoPopulatedJson
    {


        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public GSTR3bAutoPopulatedDetailJson r3bautopop { get; set; }

        public class GSTR3bAutoPopulatedDetailJson
        {
            /// <summary>
            /// DateTime is non-nullable, so an absent date reads as default(DateTime), and every
            /// date is always written.
            /// </summary>
            public DateTime r1fildt { get; set; }
            public DateTime r2bgendt { get; set; }
            public DateTime r3bgendt { get; set; }
            public DateTime r1afildt { get; set; }

            /// <summary>
            /// This list has no ignore rule, so a null error list is written as null under default
            /// settings.
            /// </summary>
            public List<ErrorDetail> error { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public Gstr3bAutoCalcGstr1LiabilityJson liabitc { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public Gstr3bAutoCalcGstr1LiabilityJson liabitcr1 { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public Gstr3bAutoCalcGstr1LiabilityJson liabitcr1a { get; set; }
            

            public class ErrorDetail
            {
                public string error_cd { get; set; }
                public string error_desc { get; set; }
            }

          
        }
    }
}
