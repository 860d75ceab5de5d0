/*
 * Same shape as Gstr3BGetItcReversalBalanceJson: a gstin plus one Gstr3BBalanceDetail under
 * clsbal.
 */
using Newtonsoft.Json;

namespace EvviTo.JsonModels
{    
    public class Gstr3BGetRCMBalanceJson
    {
        public string gstin { get; set; }

        public Gstr3BBalanceDetail clsbal { get; set; }
    }
}
