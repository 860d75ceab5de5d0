using System.Threading.Tasks;
using EvviTo.API;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR4AnnualUpload : ApiUCBase
    {
        /// <summary>
        /// Wraps the ledger call with the current record's Gstr4AnnualId and GSTIN, as the other
        /// returns' screens do, through GSTR-3B's request. On failure RespObj stays null and the
        /// API's outcome text is passed through.
        /// </summary>
        public async Task<TxnRespWithObj<GSTR4Annual.ItcCashBalanceDetails>> GetItcCashBalanceDataAsync(APISession ApiSession, string ReturnPeriod)
        {
            return await GSTR3BUpload.GetItcCashBalanceDataAsync(ApiSession, ReturnPeriod, ProgressPanel, new GSTR4Annual.ItcCashBalanceDetails { Gstr4AnnualId = DataSource.Gstr4AnnualId, GSTIN = DataSource.GSTIN }, "Cash ", GSTR4AnnualTool.ExtractCashItcBalanceDetail);
        }
    }
}
