using System.Threading.Tasks;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1AUpload : ApiUCBase
    {
        /// <summary>
        /// Fetches the portal's GSTR-1A summary of the period as PDF and opens it, as
        /// GSTR1Upload.PreviewGSTR1Summary does for GSTR-1.
        /// </summary>
        public async Task PreviewGSTR1Summary()
        {
            await EvviTo.API.SharedAPI.ViewSummaryAPIPdf(GstSession, this.GSTIN, this.FilingPeriod, "GSTR1A");
        }
    }
}
