/*
 * Fetches balance data for the current GstSession and FilingPeriod when the balance button is
 * clicked, then copies the returned values into ItcCashBalDetails. The handler is async void, so
 * any exception is caught and logged here rather than passed to the caller. InProgress is set
 * before the request and cleared in finally, so the busy state ends on success, failure or
 * exception. Subscribers to GetITCCashBalanceCompleted are notified before the fields are copied.
 */
using System;
using System.Runtime.Serialization.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using EvviTo.Core;
using static EvviTo.Core.Gstr2;
using static EvviTo.Core.Gstr9;
using Syncfusion.Windows.Tools.Controls;
using System.Data.Entity;
using System.Windows.Controls.Primitives;
using Microsoft.CSharp.RuntimeBinder;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
  /// Interaction logic for GSTR9Upload.xaml
  /// </summary>
  public partial class GSTR9Upload : ApiUCBase
  {

    private async void btnGetBalance_Click(object sender, RoutedEventArgs e)
    {
      // Without a license the handler shows a message and returns before InProgress or the
      // progress panel are changed, so the finally block does not run for this path.
      if (!LicenseVersion)
      {
        MessageBox.Show("Facility available only in License Version of Software.");
        return;
      }
      try
      {
        // Update Progress with no pending action
        ProgressPanel.apiLastAction = "";
        // Signal busy state
        InProgress = true;
        // Get the items 
        var GetITCCBalTxnResp = await GetItcCashBalanceDataAsync(GstSession, FilingPeriod);
        // Update User
        ProgressPanel.apiLastAction = GetITCCBalTxnResp.TxnOutcome;
        // Did it succeed?
        if (GetITCCBalTxnResp.IsSuccess)
        {
          // Inform Client
          GetITCCashBalanceCompleted?.Invoke(this, GetITCCBalTxnResp);
          // Update User
          ProgressPanel.apiLastAction = GetITCCBalTxnResp.TxnOutcome;

          // A successful response can still carry a null RespObj. In that case the completion
          // event has already fired, but ItcCashBalDetails keeps whatever values it held before.
          if(GetITCCBalTxnResp.RespObj != null)
          {
            // Each field is assigned onto the existing ItcCashBalDetails instance instead of
            // replacing the object, so other references to that instance see the new values.
            ItcCashBalDetails.BalanceAsOnDate = GetITCCBalTxnResp.RespObj.BalanceAsOnDate;
            ItcCashBalDetails.Cash_CessFee = GetITCCBalTxnResp.RespObj.Cash_CessFee;
            ItcCashBalDetails.Cash_CessInterest = GetITCCBalTxnResp.RespObj.Cash_CessInterest;
            ItcCashBalDetails.Cash_CessOther = GetITCCBalTxnResp.RespObj.Cash_CessOther;
            ItcCashBalDetails.Cash_CessPenality = GetITCCBalTxnResp.RespObj.Cash_CessPenality;
            ItcCashBalDetails.Cash_CessTax = GetITCCBalTxnResp.RespObj.Cash_CessTax;
            ItcCashBalDetails.Cash_CessTotalBalance = GetITCCBalTxnResp.RespObj.Cash_CessTotalBalance;
            ItcCashBalDetails.Cash_CgstFee = GetITCCBalTxnResp.RespObj.Cash_CgstFee;
            ItcCashBalDetails.Cash_CgstInterest = GetITCCBalTxnResp.RespObj.Cash_CgstInterest;
            ItcCashBalDetails.Cash_CgstOther = GetITCCBalTxnResp.RespObj.Cash_CgstOther;
            ItcCashBalDetails.Cash_CgstPenality = GetITCCBalTxnResp.RespObj.Cash_CgstPenality;
            ItcCashBalDetails.Cash_CgstTax = GetITCCBalTxnResp.RespObj.Cash_CgstTax;
            ItcCashBalDetails.Cash_CgstTotalBalance = GetITCCBalTxnResp.RespObj.Cash_CgstTotalBalance;
            ItcCashBalDetails.Cash_IgstFee = GetITCCBalTxnResp.RespObj.Cash_IgstFee;
            ItcCashBalDetails.Cash_IgstInterest = GetITCCBalTxnResp.RespObj.Cash_IgstInterest;
            ItcCashBalDetails.Cash_IgstOther = GetITCCBalTxnResp.RespObj.Cash_IgstOther;
            ItcCashBalDetails.Cash_IgstPenality = GetITCCBalTxnResp.RespObj.Cash_IgstPenality;
            ItcCashBalDetails.Cash_IgstTax = GetITCCBalTxnResp.RespObj.Cash_IgstTax;
            ItcCashBalDetails.Cash_IgstTotalBalance = GetITCCBalTxnResp.RespObj.Cash_IgstTotalBalance;
            ItcCashBalDetails.Cash_SgstFee = GetITCCBalTxnResp.RespObj.Cash_SgstFee;
            ItcCashBalDetails.Cash_SgstInterest = GetITCCBalTxnResp.RespObj.Cash_SgstInterest;
            ItcCashBalDetails.Cash_SgstOther = GetITCCBalTxnResp.RespObj.Cash_SgstOther;
            ItcCashBalDetails.Cash_SgstPenality = GetITCCBalTxnResp.RespObj.Cash_SgstPenality;
            ItcCashBalDetails.Cash_SgstTax = GetITCCBalTxnResp.RespObj.Cash_SgstTax;
            ItcCashBalDetails.Cash_SgstTotalBalance = GetITCCBalTxnResp.RespObj.Cash_SgstTotalBalance;
            ItcCashBalDetails.GSTIN = GetITCCBalTxnResp.RespObj.GSTIN;
            ItcCashBalDetails.Gstr9Id = GetITCCBalTxnResp.RespObj.Gstr9Id;
          }

        }
      }
      catch (Exception ex)
      {
        // Failures from the request or from the field copy are only logged through the progress
        // panel. No message box is shown, and InProgress is still reset below.
        Logger.DBError(ex, ProgressPanel);
      }
      finally
      {
        // Runs on every path after the license check, so the busy indicator never stays set after
        // an error.
        InProgress = false;
      }
    }
  }
}
