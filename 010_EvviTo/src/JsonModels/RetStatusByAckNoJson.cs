/*
 * Wraps one ARN_sts object holding status and ref_id strings; ARN_sts is null when the key is
 * absent.
 */
namespace EvviTo.JsonModels
{
    public class RetStatusByAckNoJson
    {
        public class ARNSts
        {
            public string status { get; set; }
            public string ref_id { get; set; }
        }
        public ARNSts ARN_sts { get; set; }

    }
}
