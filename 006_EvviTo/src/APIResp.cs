/*
 * Carries a status code and a data payload, both as plain strings.
 */
namespace EvviTo
{
    public class APIResp
    {
        public string Status_cd { get; set; }
        public string Data { get; set; }
    }
}
