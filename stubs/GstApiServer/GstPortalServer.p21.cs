// Stand-in for the GST portal (see GstPortalServer.cs): the B2B section of the recipient's
// GSTR-2A / GSTR-4A, built from the GSTR-1 invoices its suppliers saved for the period naming it
// (cfs "Y" once the supplier has filed).
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GstApiServer
{
    public partial class GstPortalServer
    {
        /// <summary>{"b2b":[{ctin: supplier, cfs, inv:[...]}]} for the recipient and period.</summary>
        private JObject CounterpartyB2b(string gstin, string period)
        {
            var b2b = new JArray();
            lock (Sync)
            {
                foreach (var ret in Returns.Where(r => r.Key.EndsWith("|GSTR1|" + period) && !r.Key.StartsWith(gstin + "|")).OrderBy(r => r.Key))
                {
                    string supplier = ret.Key.Split('|')[0];
                    var invs = (ret.Value["b2b"] as JArray ?? new JArray()).Where(r => (string)r["ctin"] == gstin).SelectMany(r => r["inv"] as JArray ?? new JArray()).ToList();
                    if (invs.Count > 0)
                        b2b.Add(new JObject { ["ctin"] = supplier, ["cfs"] = Filed.ContainsKey(ret.Key) ? "Y" : "N", ["inv"] = new JArray(invs.Select(i => i.DeepClone())) });
                }
            }
            if (b2b.Count == 0) throw new PortalError(200, "RET13509", "No data found for B2B for the return period " + period);
            return new JObject { ["b2b"] = b2b };
        }
    }
}
