/*
 * Downloads the cash and ITC ledger balance for one return period and turns it into an
 * ITCCashBalanceDetails linked to the current GSTR-4 record. The ledger API call is awaited. On
 * success, GSTR4Tools maps the returned JSON object into the details object. On failure, the API's
 * outcome message is passed back with no details.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using Newtonsoft.Json;
using EvviTo.Controls.Common;
using EvviTo.Core;
using System.Windows.Controls;
using EvviTo.Controls;
using Syncfusion.XlsIO;
using Syncfusion.Windows.Shared;
using Syncfusion.DocIO.DLS;
using EvviTo.API;
using GenerateUDIN;
using static EvviTo.Core.Gstr4;
using static EvviTo.Core.Gstr1;
using EvviTo.JsonModels;
using Syncfusion.Data.Extensions;
using static EvviTo.JsonModels.Gstr4Json;

using System.Runtime.CompilerServices;
#pragma warning disable 1591

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4Upload.xaml
    /// </summary>
    public partial class GSTR4Upload : ApiUCBase
    {
        public async Task<TxnRespWithObj<ITCCashBalanceDetails>> DownloadITCCashBalanceDetails(EvviTo.API.APISession ApiSession, string ReturnPeriod)
        {
            // Output starts as a success, and only the failed-call branch changes it, so callers
            // should check IsSuccess before reading RespObj.
            TxnRespWithObj<ITCCashBalanceDetails> Output = new TxnRespWithObj<ITCCashBalanceDetails> { IsSuccess = true, TxnOutcome = "" };
            ITCCashBalanceDetails CashBalanceDetails = new ITCCashBalanceDetails();
            Gstr4 LogEntry = new Gstr4()
            {
                FilingPeriod = this.FilingPeriod,
                GSTIN = this.GSTIN,
                ClientId = this.TaxPayerID,

            };
            // These keys come from DataSource, not from the API reply, so the result stays tied to
            // the record being edited.
            CashBalanceDetails.Gstr4Id = this.DataSource.Gstr4Id;
            CashBalanceDetails.GSTIN = this.DataSource.GSTIN;
            LogEntry.ViewMode = "Download Data";
            ProgressPanel.progressText = "Requesting Cash  Balance Details Data...";
            
            TxnRespWithObj<CashITCBalanceJson> CIBDetails = await LedgerAPI.GetCashITCBalanceAsync(ApiSession, ReturnPeriod);
            if (CIBDetails.IsSuccess)
            {
                GSTR4Tools.ExtractCashItcBalanceDetail(CIBDetails.RespObj, CashBalanceDetails);
                Output.TxnOutcome = "Get / Download Cash  Balance Details Data.";
                Output.RespObj = CashBalanceDetails;
            }
            else
            {
                Output.IsSuccess = false;
                // RespObj stays unset here, and the API's own message is passed on unchanged.
                Output.TxnOutcome = CIBDetails.TxnOutcome; ;
            }

            return Output;
        }
    }
}
