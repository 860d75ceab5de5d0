/*
 * Saves GSTR-3B return figures to the local database and uploads them from this user control.
 * SaveGSTR3BData rounds every amount on DataSource to two decimals and saves the database context,
 * showing progress through ProgressPanel and InProgress. The upload button handler first checks
 * the licence, the return status and the month. It then warns about negative ITC reversal balances
 * and about reverse-charge ITC above what is available. After the user confirms, it saves, calls
 * UplaodDataAsync, records a ReturnStatusModel, saves again and checks the return status. The
 * Loaded handler copies the filing period and FY into GstSession.
 */
using GenerateUDIN;
using Newtonsoft.Json.Linq;
using Syncfusion.XlsIO;
using System;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using System.IO.Compression;
using System.Windows.Documents;
using Syncfusion.Data.Extensions;



namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR3BUpload.xaml
    /// </summary>
    public partial class GSTR3BUpload : ApiUCBase
    {
        /// <summary>
        /// Rounds each amount on DataSource to two decimals and saves all pending context changes.
        /// Errors are logged through Logger.DBError instead of being thrown, so callers that await
        /// this method always continue.
        /// </summary>
        public async Task SaveGSTR3BData()
        {
            try
            {
                // "00" is the month value that the upload handler's message calls "All", and
                // nothing is saved for it; the early return happens before InProgress is set.
                if (Month == "00")
                {
                    return;
                }
                Logger.Debug("Entered SaveGSTR3BData");
                ProgressPanel.progressText = "Saving...";
                // The rounded values are written straight back to DataSource so that the saved
                // figures match what is uploaded next.
                InProgress = true;
                // update the round off values also in DataSource (property change not required)
                DataSource.OutTaxableValue = Math.Round(Convert.ToDouble(DataSource.OutTaxableValue), 2);
                DataSource.OutIGSTAmt = Math.Round(Convert.ToDouble(DataSource.OutIGSTAmt), 2);
                DataSource.OutCGSTAmt = Math.Round(Convert.ToDouble(DataSource.OutCGSTAmt), 2);
                DataSource.OutSGSTAmt = Math.Round(Convert.ToDouble(DataSource.OutSGSTAmt), 2);
                DataSource.OutInvCessAmt = Math.Round(Convert.ToDouble(DataSource.OutInvCessAmt), 2);
                DataSource.ZeroTaxableValue = Math.Round(Convert.ToDouble(DataSource.ZeroTaxableValue), 2);
                DataSource.ZeroIGSTAmt = Math.Round(Convert.ToDouble(DataSource.ZeroIGSTAmt), 2);
                DataSource.ZeroInvCessAmt = Math.Round(Convert.ToDouble(DataSource.ZeroInvCessAmt), 2);
                DataSource.NilTaxableValue = Math.Round(Convert.ToDouble(DataSource.NilTaxableValue), 2);
                DataSource.InTaxableValue = Math.Round(Convert.ToDouble(DataSource.InTaxableValue), 2);
                DataSource.InIGSTAmt = Math.Round(Convert.ToDouble(DataSource.InIGSTAmt), 2);
                DataSource.InCGSTAmt = Math.Round(Convert.ToDouble(DataSource.InCGSTAmt), 2);
                DataSource.InSGSTAmt = Math.Round(Convert.ToDouble(DataSource.InSGSTAmt), 2);
                DataSource.InInvCessAmt = Math.Round(Convert.ToDouble(DataSource.InInvCessAmt), 2);
                DataSource.NonGstOutTaxableValue = Math.Round(Convert.ToDouble(DataSource.NonGstOutTaxableValue), 2);
                DataSource.IMPGIGSTAmt = Math.Round(Convert.ToDouble(DataSource.IMPGIGSTAmt), 2);
                DataSource.IMPGInvCessAmt = Math.Round(Convert.ToDouble(DataSource.IMPGInvCessAmt), 2);
                DataSource.IMPSIGSTAmt = Math.Round(Convert.ToDouble(DataSource.IMPSIGSTAmt), 2);
                DataSource.IMPSInvCessAmt = Math.Round(Convert.ToDouble(DataSource.IMPSInvCessAmt), 2);
                DataSource.ISRCIGSTAmt = Math.Round(Convert.ToDouble(DataSource.ISRCIGSTAmt), 2);
                DataSource.ISRCCGSTAmt = Math.Round(Convert.ToDouble(DataSource.ISRCCGSTAmt), 2);
                DataSource.ISRCSGSTAmt = Math.Round(Convert.ToDouble(DataSource.ISRCSGSTAmt), 2);
                DataSource.ISRCInvCessAmt = Math.Round(Convert.ToDouble(DataSource.ISRCInvCessAmt), 2);
                DataSource.ISDIGSTAmt = Math.Round(Convert.ToDouble(DataSource.ISDIGSTAmt), 2);
                DataSource.ISDCGSTAmt = Math.Round(Convert.ToDouble(DataSource.ISDCGSTAmt), 2);
                DataSource.ISDSGSTAmt = Math.Round(Convert.ToDouble(DataSource.ISDSGSTAmt), 2);
                DataSource.ISDInvCessAmt = Math.Round(Convert.ToDouble(DataSource.ISDInvCessAmt), 2);
                DataSource.OtherIGSTAmt = Math.Round(Convert.ToDouble(DataSource.OtherIGSTAmt), 2);
                DataSource.OtherCGSTAmt = Math.Round(Convert.ToDouble(DataSource.OtherCGSTAmt), 2);
                DataSource.OtherSGSTAmt = Math.Round(Convert.ToDouble(DataSource.OtherSGSTAmt), 2);
                DataSource.OtherInvCessAmt = Math.Round(Convert.ToDouble(DataSource.OtherInvCessAmt), 2);
                DataSource.RuleIGSTAmt = Math.Round(Convert.ToDouble(DataSource.RuleIGSTAmt), 2);
                DataSource.RuleCGSTAmt = Math.Round(Convert.ToDouble(DataSource.RuleCGSTAmt), 2);
                DataSource.RuleSGSTAmt = Math.Round(Convert.ToDouble(DataSource.RuleSGSTAmt), 2);
                DataSource.RuleInvCessAmt = Math.Round(Convert.ToDouble(DataSource.RuleInvCessAmt), 2);
                DataSource.OtherRevIGSTAmt = Math.Round(Convert.ToDouble(DataSource.OtherRevIGSTAmt), 2);
                DataSource.OtherRevCGSTAmt = Math.Round(Convert.ToDouble(DataSource.OtherRevCGSTAmt), 2);
                DataSource.OtherRevSGSTAmt = Math.Round(Convert.ToDouble(DataSource.OtherRevSGSTAmt), 2);
                DataSource.OtherRevInvCessAmt = Math.Round(Convert.ToDouble(DataSource.OtherRevInvCessAmt), 2);
                DataSource.NetIGSTAmt = Math.Round(Convert.ToDouble(DataSource.NetIGSTAmt), 2);
                DataSource.NetCGSTAmt = Math.Round(Convert.ToDouble(DataSource.NetCGSTAmt), 2);
                DataSource.NetSGSTAmt = Math.Round(Convert.ToDouble(DataSource.NetSGSTAmt), 2);
                DataSource.NetInvCessAmt = Math.Round(Convert.ToDouble(DataSource.NetInvCessAmt), 2);
                DataSource.InelgibileIGSTAmt = Math.Round(Convert.ToDouble(DataSource.InelgibileIGSTAmt), 2);
                DataSource.InelgibileCGSTAmt = Math.Round(Convert.ToDouble(DataSource.InelgibileCGSTAmt), 2);
                DataSource.InelgibileSGSTAmt = Math.Round(Convert.ToDouble(DataSource.InelgibileSGSTAmt), 2);
                DataSource.InelgibileInvCessAmt = Math.Round(Convert.ToDouble(DataSource.InelgibileInvCessAmt), 2);
                DataSource.InelgOthIGSTAmt = Math.Round(Convert.ToDouble(DataSource.InelgOthIGSTAmt), 2);
                DataSource.InelgOthCGSTAmt = Math.Round(Convert.ToDouble(DataSource.InelgOthCGSTAmt), 2);
                DataSource.InelgOthSGSTAmt = Math.Round(Convert.ToDouble(DataSource.InelgOthSGSTAmt), 2);
                DataSource.InelgOthInvCessAmt = Math.Round(Convert.ToDouble(DataSource.InelgOthInvCessAmt), 2);
                DataSource.GSTInter = Math.Round(Convert.ToDouble(DataSource.GSTInter), 2);
                DataSource.GSTIntra = Math.Round(Convert.ToDouble(DataSource.GSTIntra), 2);
                DataSource.NonGSTInter = Math.Round(Convert.ToDouble(DataSource.NonGSTInter), 2);
                DataSource.NonGSTIntra = Math.Round(Convert.ToDouble(DataSource.NonGSTIntra), 2);
                DataSource.InterestIGSTAmt = Math.Round(Convert.ToDouble(DataSource.InterestIGSTAmt), 2);
                DataSource.InterestCGSTAmt = Math.Round(Convert.ToDouble(DataSource.InterestCGSTAmt), 2);
                DataSource.InterestSGSTAmt = Math.Round(Convert.ToDouble(DataSource.InterestSGSTAmt), 2);
                DataSource.InterestInvCessAmt = Math.Round(Convert.ToDouble(DataSource.InterestInvCessAmt), 2);
                // Saves the changes tracked by DatabaseContext, including the rounded amounts set
                // above.
                await DatabaseContext.SaveChangesAsync();
                ProgressPanel.dbLastAction = "Local: GSTR3B Saved to Database.";
                ProgressPanel.progressText = "";
                Logger.Debug("Exited SaveGSTR3BData");
            }
            catch (Exception ex)
            { Logger.DBError(ex, ProgressPanel); }
            // This line sits after the catch, so InProgress is cleared whether the save succeeded
            // or failed.
            InProgress = false;
        }

        /// <summary>
        /// Copies FilingPeriod and FY into the shared GstSession when the control loads, but only
        /// when a session exists; otherwise nothing is set.
        /// </summary>
        private void ApiUCBase_Loaded(object sender, RoutedEventArgs e)
        {
            if (GstSession != null)
            {
                GstSession.ReturnPeriod = FilingPeriod;
                GstSession.ReturnFilingFY = FY;
            }
        }

        private async void btnUpLoad_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Blocks an upload for a licensed user whose licence does not cover this FY. A
                // null GstSession skips the check because the comparison with true fails.
                if (GstSession?.AlreadyLicenseUser == true && LicenseVersion == false)
                {
                    MessageBox.Show("Your Renewal is due for F.Y." + FY + ". Contact Sample Tax Solutions - 0000-0000000");
                    return;
                }
            
                    // The null-conditional call means a null ReturnStatus is treated as not filed,
                    // so the upload is allowed.
                    if (ReturnStatus?.Contains("Return Filed")== true)
                    {
                        MessageBox.Show("You can not upload data now because your Return Status is '" + ReturnStatus + "'");
                        return;
                    }
                    if (Month == "00")
                    {
                        MessageBox.Show("Select the Return Month other than All");
                        return;
                    }
                // A negative closing balance on any of the four ITC reversal heads only shows a
                // warning. The handler does not return here, so the user can still confirm the
                // upload below.
                if ((DataSource.ItcReversalClosingBalCess < 0 && DataSource.ItcReversalClosingBalCess != null) ||
                  (DataSource.ItcReversalClosingBalCgst < 0 && DataSource.ItcReversalClosingBalCgst != null) ||
                  (DataSource.ItcReversalClosingBalSgst < 0 && DataSource.ItcReversalClosingBalSgst != null) ||
                  (DataSource.ItcReversalClosingBalIgst < 0 && DataSource.ItcReversalClosingBalIgst != null))
                {
                    MessageBox.Show("ITC reclaimed by you in Table 4D(1) is more than the available ITC Reversed " +
                                    " including the reported/amended opening balance. Kindly report the correct values for proceeding further",
                                    "EvviTo", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }

                var msg = "Input tax Credit taken in table 4(A)(2) and 4(A)(3) exceeds the liabilities declared " +
                       " in table 3.1(d) and closing balance of RCM liability ledger. kindly correct the values to proceed further";
                // Compares the reverse-charge ITC claimed with the amount available for claim,
                // treating nulls as 0. For IGST and cess, the import-of-services amount and the
                // ISRC amount are added together; CGST and SGST use ISRC only. For example,
                // IMPSIGSTAmt 100 plus ISRCIGSTAmt 50 gives 150, which exceeds an available 120
                // and shows the warning. As above, this is only a warning.
                if (((DataSource?.IMPSIGSTAmt ?? 0) + (DataSource?.ISRCIGSTAmt ?? 0)) > (DataSource?.RCMITCAvailableForClaimIgst ?? 0)
                    || ((DataSource?.ISRCCGSTAmt ?? 0)) > (DataSource?.RCMITCAvailableForClaimCgst ?? 0)
                    || ((DataSource?.ISRCSGSTAmt ?? 0)) > (DataSource?.RCMITCAvailableForClaimSgst ?? 0)
                    || ((DataSource?.IMPSInvCessAmt ?? 0) + (DataSource?.ISRCInvCessAmt ?? 0)) > (DataSource?.RCMITCAvailableForClaimCess ?? 0))
                {
                    MessageBox.Show(msg, "EvviTo", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
                // All work past this point happens only when the user answers Yes; No leaves the
                // data unsaved and nothing is uploaded.
                if ((MessageBox.Show("Do you want to upload the data?", "Upload Data", MessageBoxButton.YesNo, MessageBoxImage.Question)) == MessageBoxResult.Yes)
                {
                    // Saves before uploading so the rounded, stored figures are the ones sent. The
                    // Begin and Completed events bracket the save for any listeners.
                    SaveDataBegin?.Invoke(sender, e);
                    await SaveGSTR3BData();
                    SaveDataCompleted?.Invoke(sender, e);
                    ProgressPanel.apiLastAction = "";
                    // InProgress is set again because SaveGSTR3BData clears it when it finishes.
                    InProgress = true;
                    // The upload outcome text is shown in ProgressPanel whether the upload
                    // succeeded or failed.
                    var txnResp = await UplaodDataAsync(GstSession, FilingPeriod, false);
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    if (txnResp.IsSuccess == true)
                    {
                        // On success, listeners receive the full transaction response before the
                        // local status record is built.
                        UploadDataCompleted?.Invoke(this, txnResp);
                        ReturnStatus = "Data Uploaded";
                        // Builds a status record that ties this client, GSTIN and filing period to
                        // the upload's transaction and reference IDs. It is added to
                        // DataSourceReturnStatus only when that collection exists.
                        ReturnStatusModel returnStatusModelObj = new ReturnStatusModel();
                        returnStatusModelObj.ClientId = TaxPayerID;
                        returnStatusModelObj.GSTIN = GSTIN;
                        returnStatusModelObj.TransID = txnResp.TransactionID;
                        returnStatusModelObj.FilingPeriod = FilingPeriod;
                        returnStatusModelObj.FormName = "GSTR3B";
                        returnStatusModelObj.RefID = txnResp.ReferenceID;
                        returnStatusModelObj.TransID = GstSession.TxnID;
                        DataSourceReturnStatus?.Add(returnStatusModelObj);
                        selectedTabIndex = 1;

                        // Saves the return status record, bracketed by its own Begin and Completed
                        // events.
                        SaveReturnStatusDataBegin?.Invoke(this, null);
                        SaveReturnStatusData();
                        SaveReturnStatusDataCompleted?.Invoke(this, null);

                        // Saves the GSTR-3B data a second time after the status changed to "Data
                        // Uploaded", then shows the upload outcome again in ProgressPanel.
                        SaveDataBegin?.Invoke(sender, e);
                        await SaveGSTR3BData();
                        SaveDataCompleted?.Invoke(sender, e);
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    }
                    if (txnResp.IsSuccess == true)
                    {
                        // Runs the return status check handler directly, and only after a
                        // successful upload.
                        btnCheckReturnStatus_Click(sender, e);
                    }
                }
            }
            catch (Exception ex)
            { Logger.Error(ex); }
            // Reached after either a completed upload or a logged exception, so the busy state is
            // cleared on both paths; the earlier returns never set it.
            InProgress = false;
        }

    }
    
}
