// GSTR1AUpload's PreviewGSTR1Summary, which its "View GSTN Summary PDF" handler (.53) calls and no
// piece holds; written as GSTR1Upload's (GSTR1Upload.3.cs) is, for the GSTR-1A summary.
using System.Threading.Tasks;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1AUpload : ApiUCBase
    {
        public async Task PreviewGSTR1Summary()
        {
            await EvviTo.API.SharedAPI.ViewSummaryAPIPdf(GstSession, this.GSTIN, this.FilingPeriod, "GSTR1A");
        }
    }
}
