/*
 * Button handlers for a GSTR-4 upload control: requesting an EVC OTP, and submitting the return
 * for the filing period. Each API call sets InProgress while it runs and writes its outcome to
 * ProgressPanel.apiLastAction. On a successful submission the handler records a return-status
 * entry and switches to tab index 2. It then saves the status data and the GSTR-4 data in that
 * order, raising begin and completed events around each save.
 */
using Newtonsoft.Json;
using System;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls;
using EvviTo.Controls.Common;
using EvviTo.Controls.GSTR;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4Upload.xaml
    /// </summary>
    public partial class GSTR4Upload : ApiUCBase
    {
        #region Form Events
        private async void btnFinalData_Click(object sender, RoutedEventArgs e)
        {
            MessageBox.Show(SharedAPI.ApiNotAvailable);
            await Task.Delay(10);
        }

        private async void btnGetEVCOTP_Click(object sender, RoutedEventArgs e)
        {
            ProgressPanel.apiLastAction = "";
            InProgress = true;
            TxnRespWithRefAck txnResp;
            try
            {
                // The OTP is requested for form code "R4" with the current session, GSTIN and
                // SignID.
                txnResp = await AuthAPI.GetEVCOTPAsync(GstSession, GSTIN, "R4", SignID);
            }
            catch (Exception ex)
            {
                // On an exception the handler logs it, clears the busy flag and returns before
                // checking any response.
                Logger.APIError(ex, ProgressPanel);
                InProgress = false;
                return;
            }
            if (txnResp.IsSuccess)
            {
                ProgressPanel.apiLastAction = "EVC OTP Receive Succesfully";
            }
            else
            {
                ProgressPanel.apiLastAction = "Failed";
            }
            InProgress = false;
        }

        private async void btnProceedToFile_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only a Yes answer submits; otherwise the handler just clears InProgress at the
                // end.
                if (MessageBox.Show("Do you want to submitt return? once submitted, no modification will be allowed", "Submitt Return", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    ProgressPanel.apiLastAction = "";
                    InProgress = true;
                    var txnResp = await SubmitGSTR4Async(GstSession, ReturnPeriodForFiling);
                    // Subscribers get the response whether or not the submission succeeded.
                    SubmitGSTR4Completed?.Invoke(this, txnResp);
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    if (txnResp.IsSuccess)
                    {
                        ReturnStatus = "Submitted (Read Only)";

                        
                        var rssModel = new ReturnStatusModel();
                        rssModel.ClientId = TaxPayerID;
                        rssModel.GSTIN = GSTIN;
                        rssModel.TransID = txnResp.TransactionID;
                        rssModel.FilingPeriod = FilingPeriod;
                        rssModel.FormName = "GSTR4";
                        rssModel.RefID = txnResp.ReferenceID;
                        rssModel.TransID = GstSession.TxnID;
                        DataSourceReturnStatus?.Add(rssModel);
                        // The new status row is added before switching to the status tab.
                        selectedTabIndex = 2;

                        SaveReturnStatusDataBegin?.Invoke(this, null);
                        await SaveReturnStatusData();
                        SaveReturnStatusDataCompleted?.Invoke(this, null);

                        SaveDataBegin?.Invoke(sender, e);
                        await SaveGSTR4Data();
                        SaveDataCompleted?.Invoke(sender, e);

                        // Shows the submission outcome again once both saves have finished.
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the submission or either save land here, and InProgress is still
                // cleared below.
                Logger.APIError(ex, ProgressPanel);
            }
            InProgress = false;
        }
        #endregion

    }

}
