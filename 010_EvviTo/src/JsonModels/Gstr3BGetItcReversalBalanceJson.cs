/*
 * Pairs a gstin string with one Gstr3BBalanceDetail under the JSON key clsbal.
 */
using Newtonsoft.Json;

namespace EvviTo.JsonModels
{        
    public class Gstr3BGetItcReversalBalanceJson
    {
        public string gstin { get; set; }

        public Gstr3BBalanceDetail clsbal { get; set; }
    }
}
