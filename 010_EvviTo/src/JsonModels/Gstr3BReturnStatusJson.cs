/*
 * Reads a two-field status reply: status_cd and arn_no, both strings.
 */
namespace EvviTo.JsonModels
{
    public class Gstr3BReturnStatusJson
    {
        public string status_cd { get; set; }
        public string arn_no { get; set; }
    }
}
