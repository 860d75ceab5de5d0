/*
 * Fetches the cash and ITC ledger balance for the current filing period and returns it in a
 * transaction result. It copies this return's id and GSTIN into a new details object and updates
 * the progress text. It then calls the ledger API; on success the tool fills the details from the
 * response, and on failure the API's outcome text is passed through.
 */
using GenerateUDIN;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using System;
using System.Data.Entity;
using System.IO;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.GSTR4A;
using static EvviTo.Core.GSTR4Annual;
using EvviTo.JsonModels;
using static EvviTo.JsonModels.GSTR4AnnualJson;
using File = System.IO.File;
using Label = System.Windows.Controls.Label;
using TextBox = System.Windows.Controls.TextBox;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR4AnnualUpload : ApiUCBase
    {
        private async Task<TxnRespWithObj<ItcCashBalanceDetails>> GetCashITCBalance(APISession ApiSession)
        {
            // Starts as a success with an empty outcome; only the failure branch clears IsSuccess.
            var result = new TxnRespWithObj<ItcCashBalanceDetails>
            {
                IsSuccess = true,
                TxnOutcome = "",
            };

            var details = new ItcCashBalanceDetails();

            // These identifiers are set before the call so the extracted details are tied to this
            // return.
            details.Gstr4AnnualId = DataSource.Gstr4AnnualId;
            details.GSTIN = DataSource.GSTIN;

            ProgressPanel.progressText = "Requesting Cash  Balance Details Data...";

            var response = await LedgerAPI.GetCashITCBalanceAsync(ApiSession, FilingPeriod);

            if (response.IsSuccess)
            {
                GSTR4AnnualTool.ExtractCashItcBalanceDetail(response.RespObj, details);
                result.TxnOutcome = $"Get / Download Cash  Balance Details Data.";
                result.RespObj = details;
            }
            else
            {
                // RespObj is not assigned in this branch, so callers should check IsSuccess before
                // reading it.
                result.IsSuccess = false;
                result.TxnOutcome = response.TxnOutcome;
            }

            return result;
        }
    }
}
