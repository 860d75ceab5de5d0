/*
 * Fetches data for a GSTR-3B return from two remote APIs and wraps each result in a TxnRespWithObj
 * for the caller. One method reads cash and ITC ledger balances, the other reads GSTR-1 liability
 * and ITC auto-calculated figures. Each stamps a fresh detail object with a GSTIN and the Gstr3BId
 * held in DataSource, sets ProgressPanel text before the call, and lets GSTR3BTools fill that
 * object from the raw response.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Core;
using static EvviTo.Core.GSTR3B;
using static EvviTo.Core.GSTR3B.Gstr3BAutoPopulationDtls;
using EvviTo.JsonModels;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR3BUpload.xaml
    /// </summary>
    public partial class GSTR3BUpload : ApiUCBase
    {
        #region Gstr 3B Auto Population

        public async Task<TxnRespWithObj<ITCCashBalanceDetails>> GetCashITCBalanceAsync(APISession ApiSession, string ReturnPeriod)
        {
            // Begins as a success with an empty outcome; only the failure branch below clears
            // IsSuccess, and RespObj is left unset in that case.
            var resp = new TxnRespWithObj<ITCCashBalanceDetails>
            {
                IsSuccess = true,
                TxnOutcome = "",
            };

            var itcCashBalDtls = new ITCCashBalanceDetails();

            var al = new GSTR3B
            {
                FilingPeriod = ReturnPeriod,
                GSTIN = this.GSTIN,
                ClientId = this.TaxPayerID,
            };

            // Both identifying fields come from DataSource, not from this.GSTIN or the
            // ReturnPeriod argument.
            itcCashBalDtls.Gstr3BId = DataSource.Gstr3BId;
            itcCashBalDtls.GSTIN = DataSource.GSTIN;

            al.ViewMode = this.ViewMode;

            ProgressPanel.progressText = "Requesting Cash ITC Balance Details Data...";
            var cashBalResponse = await LedgerAPI.GetCashITCBalanceAsync(ApiSession, ReturnPeriod);
            if (cashBalResponse.IsSuccess)
            {
                // The extractor fills itcCashBalDtls in place, so the Gstr3BId and GSTIN set
                // earlier stay on the returned object.
                GSTR3BTools.ExtractCashItcBalanceDetail(cashBalResponse.RespObj, itcCashBalDtls);
                resp.TxnOutcome = "Get / Download Cash ITC Balance Details Data.";

                resp.RespObj = itcCashBalDtls;
            }
            else
            {
                resp.IsSuccess = false;
                // The ledger call's own outcome text is passed through unchanged.
                resp.TxnOutcome = cashBalResponse.TxnOutcome;
            }

            return resp;
        }
        private async Task<TxnRespWithObj<Gstr3BAutoPopulationDtls>> GetGstr3BAutoPopulateDetails(string GSTIN, APISession ApiSession, string ReturnPeriod)
        {
            // Begins as a failure, unlike the cash-balance method; only a successful API call sets
            // IsSuccess and RespObj.
            var resp = new TxnRespWithObj<Gstr3BAutoPopulationDtls>
            {
                IsSuccess = false,
                TxnOutcome = "",
            };
            try
            {
                var GstrData = new TxnRespWithObj<Gstr3bAutoPopulatedJson>();

                var autoPopulationData = new Gstr3BAutoPopulationDtls();
                autoPopulationData.GSTIN = GSTIN;
                autoPopulationData.Gstr3BId = DataSource.Gstr3BId;

                /*====== Auto Calculations for ITC and Liabilty ====*/

                ProgressPanel.progressText = $"Requesting GSTR3B - Get GSTR1 Liability Auto Calc Details...";
                GstrData = await GSTR3BAPI.GetGstr1LiabilityAndItcAutoCalcDetailsAsync(ApiSession, " Get GSTR1 Liability and ITC Auto Calc Details", GSTIN, ReturnPeriod, LogUploadDownloadJson, "");
                if (GstrData.IsSuccess)
                {
                    // Fills autoPopulationData in place, keeping the GSTIN and Gstr3BId already
                    // assigned.
                    GSTR3BTools.ExtractAutoPopulationDetail(GstrData.RespObj, autoPopulationData);
                    resp.IsSuccess = true;
                    resp.RespObj = autoPopulationData;
                    resp.TxnOutcome = "Get GSTR1 Liability Auto Calc Details Successful.";
                }
                else
                {
                    resp.TxnOutcome = GstrData.TxnOutcome;
                }
            }
            catch (Exception ex)
            {
                // The exception is only logged, so the caller gets IsSuccess false with whatever
                // outcome text was set before the throw, possibly empty.
                Logger.APIError(ex, ProgressPanel);
            }

            return resp;
        }
        #endregion
    }
}
