// Stand-in for the GST portal (see GstPortalServer.cs): the GSTR-1A section downloads, whose
// actions name the return (R1AB2B, R1AHSNSUM, ATR1A ...) and answer the saved section of that name.
namespace GstApiServer
{
    public partial class GstPortalServer
    {
        /// <summary>The section a GSTR-1A download action asks for, e.g. R1AHSNSUM -> HSN, ATAR1A -> ATA.</summary>
        private static string Gstr1ASection(string action)
        {
            string sec = action.StartsWith("R1A") ? action.Substring(3) : action.EndsWith("R1A") ? action.Substring(0, action.Length - 3) : action;
            switch (sec)
            {
                case "HSNSUM": return "HSN";
                case "DOCISS": return "DOC_ISSUE";
                case "TXP": return "TXPD";
                case "TXPA": return "TXPDA";
                default: return sec;
            }
        }
    }
}
