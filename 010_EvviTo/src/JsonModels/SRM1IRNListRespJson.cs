/*
 * JSON model for a response that lists filing records: top-level status, count, startDate and
 * endDate strings, plus a list of ARNDetailJson entries that hold only string fields such as
 * gstin, rtnPrd, filingDate, filingMode and reqStatus.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace EvviTo.JsonModels
{
    public class SRM1IRNListRespJson
    {

        public class ARNDetailJson
        {
            public string rtnTyp { get; set; }
            public string jurdStCode { get; set; }
            public string dg { get; set; }
            public string filingDate { get; set; }
            public string docType { get; set; }
            public string rtnPrd { get; set; }
            public string financialYr { get; set; }
            public string stJurdLvl { get; set; }
            public string gstin { get; set; }
            public string relatedTo { get; set; }
            public string authSigPan { get; set; }
            public string reqStatus { get; set; }
            public string refNumber { get; set; }
            public string stateCode { get; set; }
            public string signatoryName { get; set; }
            public string filingMode { get; set; }
            public string formNum { get; set; }
        }

        public string endDate { get; set; }
        public int count { get; set; }

        /// <summary>
        /// A null list is left out when serialized; an empty list is still written as [].
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<ARNDetailJson> arnDetlsList { get; set; }
        public string startDate { get; set; }
        public string status { get; set; }
    }
}
