/*
 * Fetches the cash balance for a GSTR-9A return when the balance button is clicked and copies it
 * into the control's cash balance details. The handler checks the license flag, marks the control
 * busy, awaits calculateCashItcBalance with the current GstSession and shows the outcome text on
 * the progress panel. On success it raises GetITCCashBalanceCompleted and then copies the cash
 * fields from the response. Caught exceptions are logged to the progress panel, and the busy flag
 * is cleared afterwards.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls.Common;
using EvviTo.Core;
using EvviTo.API;
using System.Windows.Threading;
using Newtonsoft.Json.Linq;
using System.Dynamic;
using Newtonsoft.Json;
using static EvviTo.Core.Gstr2B;
using static EvviTo.Core.Gstr9A;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9AUpload.xaml
    /// </summary>
    public partial class GSTR9AUpload : ApiUCBase
    {
        /// <summary>
        /// Because this is an async void handler, its caller cannot observe an exception that
        /// escapes it, so the body is wrapped in a try/catch.
        /// </summary>
        private async void btnGetBalance_Click(object sender, RoutedEventArgs e)
        {
            // This returns before InProgress is set, so there is no busy state to undo.
            if (!LicenseVersion)
            {
                MessageBox.Show("Facility available only in License Version of Software.");
                return;
            }
            try
            {
                // Clearing the last action here keeps an earlier outcome message from showing
                // while the new request runs.
                ProgressPanel.apiLastAction = "";
                InProgress = true;

                var cashBal = await calculateCashItcBalance(GstSession);

                // The outcome text is shown whether the call succeeded or failed.
                ProgressPanel.apiLastAction = cashBal.TxnOutcome;
                if (cashBal.IsSuccess)
                {
                    // The event fires before the fields below are copied, so a subscriber that
                    // reads ItcCashBalDetails still sees the previous values.
                    GetITCCashBalanceCompleted?.Invoke(this, cashBal);
                    ProgressPanel.apiLastAction = cashBal.TxnOutcome;

                    // A successful result with a null RespObj leaves ItcCashBalDetails unchanged.
                    if (cashBal.RespObj !=null)
                    {
                        // Each value is copied onto the existing ItcCashBalDetails rather than
                        // assigning the response object itself.
                        ItcCashBalDetails.BalanceAsOnDate = cashBal.RespObj.BalanceAsOnDate;
                        ItcCashBalDetails.Cash_CessFee = cashBal.RespObj.Cash_CessFee;
                        ItcCashBalDetails.Cash_CessInterest = cashBal.RespObj.Cash_CessInterest;
                        ItcCashBalDetails.Cash_CessOther = cashBal.RespObj.Cash_CessOther;
                        ItcCashBalDetails.Cash_CessPenality = cashBal.RespObj.Cash_CessPenality;
                        ItcCashBalDetails.Cash_CessTax = cashBal.RespObj.Cash_CessTax;
                        ItcCashBalDetails.Cash_CessTotalBalance = cashBal.RespObj.Cash_CessTotalBalance;
                        ItcCashBalDetails.Cash_CgstFee = cashBal.RespObj.Cash_CgstFee;
                        ItcCashBalDetails.Cash_CgstInterest = cashBal.RespObj.Cash_CgstInterest;
                        ItcCashBalDetails.Cash_CgstOther = cashBal.RespObj.Cash_CgstOther;
                        ItcCashBalDetails.Cash_CgstPenality = cashBal.RespObj.Cash_CgstPenality;
                        ItcCashBalDetails.Cash_CgstTax = cashBal.RespObj.Cash_CgstTax;
                        ItcCashBalDetails.Cash_CgstTotalBalance = cashBal.RespObj.Cash_CgstTotalBalance;
                        ItcCashBalDetails.Cash_IgstFee = cashBal.RespObj.Cash_IgstFee;
                        ItcCashBalDetails.Cash_IgstInterest = cashBal.RespObj.Cash_IgstInterest;
                        ItcCashBalDetails.Cash_IgstOther = cashBal.RespObj.Cash_IgstOther;
                        ItcCashBalDetails.Cash_IgstPenality = cashBal.RespObj.Cash_IgstPenality;
                        ItcCashBalDetails.Cash_IgstTax = cashBal.RespObj.Cash_IgstTax;
                        ItcCashBalDetails.Cash_IgstTotalBalance = cashBal.RespObj.Cash_IgstTotalBalance;
                        ItcCashBalDetails.Cash_SgstFee = cashBal.RespObj.Cash_SgstFee;
                        ItcCashBalDetails.Cash_SgstInterest = cashBal.RespObj.Cash_SgstInterest;
                        ItcCashBalDetails.Cash_SgstOther = cashBal.RespObj.Cash_SgstOther;
                        ItcCashBalDetails.Cash_SgstPenality = cashBal.RespObj.Cash_SgstPenality;
                        ItcCashBalDetails.Cash_SgstTax = cashBal.RespObj.Cash_SgstTax;
                        ItcCashBalDetails.Cash_SgstTotalBalance = cashBal.RespObj.Cash_SgstTotalBalance;
                        ItcCashBalDetails.GSTIN = cashBal.RespObj.GSTIN;
                        ItcCashBalDetails.Gstr9AId = cashBal.RespObj.Gstr9AId;
                   }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            // This sits outside the try block, so it runs after a success, a failure outcome or a
            // caught exception.
            InProgress = false;
        }
    }
}
