// Stand-in for the GST portal (see GstPortalServer.cs): the GSTR-2X download (action TDSTCS),
// which answers all the credit sections held for the period (tds, tdsa, tcs, tcsa) in one reply.
using Newtonsoft.Json.Linq;

namespace GstApiServer
{
    public partial class GstPortalServer
    {
        /// <summary>Every section held for the GSTIN, return and period, with gstin and fp.</summary>
        private JObject AllSections(string gstin, string form, string period)
        {
            lock (Sync)
            {
                if (Returns.TryGetValue(Key(gstin, form, period), out var saved))
                {
                    var result = new JObject { ["gstin"] = gstin, ["fp"] = period };
                    foreach (var prop in saved.Properties())
                    {
                        if (!prop.Name.StartsWith("__")) result[prop.Name] = prop.Value.DeepClone();
                    }
                    return result;
                }
            }
            throw new PortalError(200, "RET13509", "No data found for " + form + " for the return period " + period);
        }
    }
}
