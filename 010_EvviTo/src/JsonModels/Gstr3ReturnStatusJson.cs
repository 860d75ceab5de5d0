/*
 * Binds a flat status reply of four strings; none carries an attribute, so nulls are written out.
 */
using Newtonsoft.Json;

namespace EvviTo.JsonModels
{
    public class Gstr3ReturnStatusJson
    {
        public string status_cd { get; set; }
        public string arn_no { get; set; }
        public string error_cd { get; set; }
        public string error_det { get; set; }
    }
}
