/*
 * Request model of two strings whose property names serve as the JSON keys.
 */
namespace EvviTo.JsonModels
{
    public class GSTR9Create8ADataRequestJson
    {
        public string gstin { get; set; }
        public string fy { get; set; }
    }



}
