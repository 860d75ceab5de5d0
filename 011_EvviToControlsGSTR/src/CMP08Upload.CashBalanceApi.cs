/*
 * Fetches the cash and ITC balance for the control's filing period through the ledger API and
 * returns it as a transaction response. The details object is tagged with the DataSource's Cmp08Id
 * and GSTIN. The response starts as a success with an empty outcome, and only a failed API call
 * turns it into a failure.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using Microsoft.Win32;


using System.Data.Entity;
using System.Windows.Threading;

using System.Threading.Tasks;

using Syncfusion.Windows.Shared;
using Syncfusion.UI.Xaml.Grid;

using EvviTo.Core;
using static EvviTo.Core.CMP08;

using EvviTo.JsonModels;

using EvviTo.API;


using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for CMP08Upload.xaml
    /// </summary>
    public partial class CMP08Upload : ApiUCBase
    {
        /// <summary>
        /// Makes one awaited API call, so callers should read RespObj only when IsSuccess is true.
        /// </summary>
        public async Task<TxnRespWithObj<ItcCashBalanceDetails>> ProceedCashBalanceDetailsAsync(APISession ApiSession)
        {
            TxnRespWithObj<ItcCashBalanceDetails> _ProceedCashBalaneDetailsResp = new TxnRespWithObj<ItcCashBalanceDetails>
            {
                IsSuccess = true,
                TxnOutcome = "",
            };

            ItcCashBalanceDetails _ItcCashBalanceDetails = new ItcCashBalanceDetails();

            // The ids are set before the call because the extractor later writes into this same
            // object.
            _ItcCashBalanceDetails.Cmp08Id = this.DataSource.Cmp08Id;
            _ItcCashBalanceDetails.GSTIN = this.DataSource.GSTIN;


            // Request Cash Balance Details
            this.ProgressPanel.progressText = "Requesting Cash  Balance Details Data...";

            TxnRespWithObj<CashITCBalanceJson> _RawCashItcBalanceResp = await LedgerAPI.GetCashITCBalanceAsync(ApiSession, this.FilingPeriod);
            if (_RawCashItcBalanceResp.IsSuccess)
            {
                CMP08Tool.ExtractCashItcBalanceDetail(_RawCashItcBalanceResp.RespObj, _ItcCashBalanceDetails);
                _ProceedCashBalaneDetailsResp.TxnOutcome = "Get / Download Cash  Balance Details Data.";
                _ProceedCashBalaneDetailsResp.RespObj = _ItcCashBalanceDetails;
            }
            else
            {
                // RespObj stays unset here, and the API's own outcome text replaces the empty
                // default so the caller can show why it failed.
                _ProceedCashBalaneDetailsResp.IsSuccess = false;
                _ProceedCashBalaneDetailsResp.TxnOutcome = _RawCashItcBalanceResp.TxnOutcome;
            }
            return _ProceedCashBalaneDetailsResp;
        }
    }
}
