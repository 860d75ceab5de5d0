/*
 * Polls a cloud service for an OTP forwarded by email for the current transaction and starts a
 * challan payment from the return screen. Each poll stops the OTP timer once a six-character OTP
 * is present, or otherwise shows why the fetch failed. The challan button checks licence renewal
 * and month before raising an event that carries the data source.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using EvviTo.Controls;
using EvviTo.Core;
using EvviTo.API;
using Syncfusion.UI.Xaml.Grid;
using System.Windows.Forms;
using EvviTo.Controls.Common;
using System.IO.Compression;
using System.Timers;
using Newtonsoft.Json;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR3BUpload.xaml
    /// </summary>
    public partial class GSTR3BUpload : ApiUCBase
    {
        private async void CheckForOTPonCloud()
        {

            ProgressPanel.progressText = string.Format("Querying for Forwarded OTP for TxnID {0}...", EvcOTPTxnID);
            ProgressPanel.inProgress = true;
            InProgress = true;
            // Counted before the call, so failed and throwing attempts are numbered too.
            FetchOTPAttempt++;
            try
            {
                var str = await API.GspAPI.GetEmailFwdOTPAsync(_Session, EvcOTPTxnID);
                // Also succeeds when EVCOTP already holds six characters; for example, an empty
                // reply with EVCOTP "123456" still stops the timer.
                if ((!string.IsNullOrEmpty(str) && str.Length == 6) || (!string.IsNullOrEmpty(EVCOTP) && EVCOTP.Length == 6))
                {
                    ProgressPanel.apiLastAction = "OTP Fetched Successfully";
                    timOTP.Stop();
                    // Overwrites only with a valid reply, so an existing OTP is never replaced by
                    // an empty one.
                    if (!string.IsNullOrEmpty(str) && str.Length == 6)
                        EVCOTP = str;
                }
                else
                {
                    OTPFetchInProgress = false;
                    if (!string.IsNullOrEmpty(str))
                    {
                        // A non-empty reply that is not six characters is read as a JSON error
                        // payload.
                        var er = JsonConvert.DeserializeObject<RespErrPl>(str);
                        ProgressPanel.apiLastAction = "Fetch OTP from eMail attempt: " + FetchOTPAttempt.ToString() + Environment.NewLine + er.error.error_cd + ":" + er.error.message;
                    }
                    else
                    {
                        ProgressPanel.apiLastAction = "Failed to Get OTP Response from OTP Server";
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // As after a failed reply, clearing the flag lets the next timer tick try again.
                OTPFetchInProgress = false;
            }
            // Reached after success, failure and exceptions alike, so the progress display always
            // clears.
            ProgressPanel.inProgress = false;
            InProgress = false;
        }
        private void btnPayBalChallan_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A null session counts as a non-licence user and skips this check.
                if ((base.GstSession?.AlreadyLicenseUser ?? false) && !LicenseVersion)
                {
                    System.Windows.MessageBox.Show(string.Format("Your Renewal is due for F.Y.{0}. Contact Northwind Softworks - 0000-0000000", FY));
                    return;
                }
                // "00" means all months, and a challan needs a single month.
                if (Month == "00")
                {
                    System.Windows.MessageBox.Show("Select the Return Month other than All");
                    return;
                }
                PayChallanOnGSTPortal?.Invoke(sender, new CiEntityGstr3BDataSourceEventArgs() { EntityGstr3BDataSource = DataSource });
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
    }
}
