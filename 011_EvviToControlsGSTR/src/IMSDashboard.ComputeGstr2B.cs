/*
 * Two button handlers for the IMS dashboard. The first opens a GST portal advisory page in the
 * system shell. The second asks the GSTR-2B API to generate the return for the current period and
 * GSTIN. On success it records a status row and keeps the returned reference ID, while a busy flag
 * and progress text frame the whole call.
 */
using GenerateUDIN;
using Microsoft.Win32;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using EvviTo.API;
using EvviTo.Core;
using static EvviTo.Core.IMSModel;
using Newtonsoft.Json;
using System.Diagnostics;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for IMSDashboard.xaml
    /// </summary>
    public partial class IMSDashboard : ApiUCBase
    {
        private void btnAdvisoryNotes_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Logger.Debug("Entered PrivacyPolicy");
                // Passes the address to explorer.exe so the default handler opens it, and logs any
                // launch failure instead of raising it.
                Process.Start("explorer.exe", "https://services.gst.gov.in/services/advisoryandreleases/read/517");
                Logger.Debug("Exited PrivacyPolicy");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private async void btnComputeGstr2B_Click(object sender, RoutedEventArgs e)
        {
            // Clears the last outcome so stale text is not shown while the new request runs.
            ProgressPanel.apiLastAction = "";
            InProgress = true;
            try
            {
                GenerateGstr2BJson _Gstr2BJon = new GenerateGstr2BJson();
                _Gstr2BJon.itcprd = Gstr2BRetPeriod;
                _Gstr2BJon.rtin = GSTIN;

                // The period is sent both as an argument and inside the request body.
                var txnResp = await GSTR2BAPI.Generate2BAsync(GstSession, Gstr2BRetPeriod, _Gstr2BJon);
                ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                await Task.Delay(50);
                // Only the outcome text reports a failure; no row or reference is kept.
                if (txnResp.IsSuccess)
                {
                    IMSReturnStatus _IMSReturnStatus = new IMSReturnStatus();

                    _IMSReturnStatus.ClientId = TaxPayerID;
                    _IMSReturnStatus.GSTIN = GSTIN;
                    _IMSReturnStatus.FilingPeriod = Gstr2BRetPeriod;
                    _IMSReturnStatus.IMSType = "IN";
                    // These fixed codes mark the row as a generate-2B entry.
                    _IMSReturnStatus.TransTypCode = "GEN2B";
                    _IMSReturnStatus.RefID = txnResp.ReferenceID;
                    _IMSReturnStatus.TransID = GstSession.TxnID;
                    DataSourceReturnStatus.Add(_IMSReturnStatus);

                    lstReferenceID.Add(txnResp.ReferenceID);

                    selectedTabIndex = 0;

                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            // The catch logs the error without rethrowing, so this also runs after a logged
            // failure and the busy state is cleared.
            InProgress = false;
        }
    }

}
