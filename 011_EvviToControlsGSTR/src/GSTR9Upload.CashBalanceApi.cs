/*
 * Fetches the cash and ITC balance for a return period through the ledger API and returns it,
 * stamped with the current record's Gstr9Id and GSTIN, or passes the ledger's failure message
 * through.
 */
using Newtonsoft.Json;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.Entity;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using EvviTo.JsonModels;
using static EvviTo.Core.Gstr9;
using MessageBox = System.Windows.MessageBox;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR9Upload : ApiUCBase
    {
        #region "Common Section"

        #endregion


        #region "Get EVCOTP Authentication Section"
        #endregion

       
        #region "Get Cash  Balance Section"


        /// <summary>
        /// Wraps the ledger call for ReturnPeriod with the current record's Gstr9Id and GSTIN.
        /// </summary>
        public async Task<TxnRespWithObj<ItcCashBalanceDetails>> GetItcCashBalanceDataAsync(APISession ApiSession, string ReturnPeriod)
        {
            // Starts as a success with an empty outcome; only the failure branch sets IsSuccess to
            // false.
            TxnRespWithObj<ItcCashBalanceDetails> ITCCashBalanceData = new TxnRespWithObj<ItcCashBalanceDetails> { IsSuccess = true, TxnOutcome = "" };
            ItcCashBalanceDetails dataITCCashBalance = new ItcCashBalanceDetails();
            // The ids are read from DataSource before the await, so they reflect the record that
            // is current when the call starts.
            dataITCCashBalance.Gstr9Id = DataSource.Gstr9Id;
            dataITCCashBalance.GSTIN = DataSource.GSTIN;

            // The shared progress panel text is set before the network call so the user sees the
            // pending request.
            ProgressPanel.progressText = "Requesting Cash  Balance Details Data...";
            var txnResp = await LedgerAPI.GetCashITCBalanceAsync(ApiSession, ReturnPeriod);
            if (txnResp.IsSuccess)
            {
                // Extraction fills dataITCCashBalance in place, and RespObj is set only on this
                // success path.
                GSTR9Tools.ExtractCashItcBalanceDetail(txnResp.RespObj, dataITCCashBalance);
                ITCCashBalanceData.TxnOutcome = "Get / Download Cash  Balance Details Data.";
                ITCCashBalanceData.RespObj = dataITCCashBalance;
            }
            else
            {
                // RespObj stays unset here, and the ledger's own TxnOutcome is passed through
                // unchanged.
                ITCCashBalanceData.IsSuccess = false;
                ITCCashBalanceData.TxnOutcome = txnResp.TxnOutcome;
            }
            return ITCCashBalanceData;
        }

        #endregion
    }
}
