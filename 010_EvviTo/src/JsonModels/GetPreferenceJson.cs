/*
 * Holds a response list of quarter and preference string pairs, and the list is left out of
 * serialized JSON when null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace EvviTo.JsonModels
{
    public class GetPreferenceJson
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<PreferenceDtls> response { get; set; }

        public class PreferenceDtls
        {
            public string quarter { get; set; }
            public string preference { get; set; }
        }
    }   
}
