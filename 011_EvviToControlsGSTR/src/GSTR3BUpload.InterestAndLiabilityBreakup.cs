/*
 * Handles four GSTR-3B actions against the portal: fetching system-computed interest, fetching
 * added-back liability records, uploading the past-period liability breakup, and refreshing the
 * breakup summary. Each handler resets the shared ProgressPanel text, calls a GSTR3BAPI or IMSAPI
 * method with the control's GstSession, GSTIN and FilingPeriod, and reports the transaction
 * outcome in apiLastAction. Results are written into DataSource, and the added-back records and
 * breakup data are also saved through DatabaseContext. The upload path is the strictest: it runs
 * several guards and asks for confirmation, then saves local data before and after the upload, and
 * finally re-checks the return status.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Data.Entity;
using static EvviTo.Core.GSTR3B;
using static EvviTo.Core.GSTR3BTools;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.JsonModels;
using Newtonsoft.Json;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR3BUpload : ApiUCBase
    {
        /// <summary>
        /// Copies the four interest components from the portal response into DataSource. When the
        /// call fails, or succeeds with no response object, the outcome text is shown in
        /// txtSystemComputedInterestResponse instead and the DataSource amounts are left as they
        /// were.
        /// </summary>
        private async void btnSystemComputedInterest_Click(object sender, RoutedEventArgs e)
        {
            // InProgress is set before the try and cleared after the catch, so the busy state ends
            // even when the call throws.
            InProgress = true;
            ProgressPanel.apiLastAction = "";
            ProgressPanel.progressText = "";
            try
            {
                txtSystemComputedInterestResponse.Text = "";

                ProgressPanel.progressText = $"Please wait getting system computed interest for {FilingPeriod} from portal usisng API...";
                var txnResp = await GSTR3BAPI.GetSystemCalculatedInterestAsync(GstSession, "Get System Computed Interest", GSTIN, FilingPeriod, LogUploadDownloadJson, "");
                if (txnResp.IsSuccess && txnResp.RespObj != null)
                {
                    // A response without an interest block sets each component to 0.00 rather than
                    // keeping the previous value.
                    DataSource.InterestCGSTAmt = txnResp?.RespObj?.interest?.camt ?? 0.00;
                    DataSource.InterestIGSTAmt = txnResp?.RespObj?.interest?.iamt ?? 0.00;
                    DataSource.InterestSGSTAmt = txnResp?.RespObj?.interest?.samt ?? 0.00;
                    DataSource.InterestInvCessAmt = txnResp?.RespObj?.interest?.csamt ?? 0.00;
                }
                else
                {
                    txtSystemComputedInterestResponse.Text = txnResp.TxnOutcome;
                }
                ProgressPanel.apiLastAction = txnResp.TxnOutcome;
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }

            InProgress = false;
        }

        /// <summary>
        /// Shows the added back liability records (the rejected tabs btnGetAddedBackLiability
        /// fills), starting at the first of them.
        /// </summary>
        private void btnViewAddedBackLiability_Click(object sender, RoutedEventArgs e)
        {
            // Selecting the tab only switches the view; it neither fetches nor reloads records, so
            // it shows whatever btnGetAddedBackLiability_Click last stored.
            MainTab.SelectedItem = TabB2BARejected;
        }

        /// <summary>
        /// Replaces all locally stored rejected records with those from the portal. The four
        /// rejected sets are deleted and that deletion is saved first. DataSource then gets fresh
        /// empty collections, ExtractIMSAddedBackLiabilityDetails is handed the response, and a
        /// second save commits whatever it leaves tracked. If the call fails, nothing is deleted.
        /// </summary>
        private async void btnGetAddedBackLiability_Click(object sender, RoutedEventArgs e)
        {
            InProgress = true;
            ProgressPanel.apiLastAction = "";
            ProgressPanel.progressText = "";
            try
            {
                ProgressPanel.progressText = $"Please wait getting Get Added Back Liability Records for {FilingPeriod} from portal usisng API...";
                var txnResp = await IMSAPI.GetIMSSupplierAddedBackLiabilityRecordsAsync(GstSession, GSTIN, FilingPeriod, "B2BA", LogUploadDownloadJson, "");
                if (txnResp.IsSuccess && txnResp.RespObj != null)
                {
                    // Each set is removed only when it is non-null and non-empty, because
                    // RemoveRange is given the DataSource collection directly.
                    if (DataSource.SupB2BARejectedInvs != null && DataSource.SupB2BARejectedInvs.Count > 0)
                        DatabaseContext.dbSupB2BARejectedInvs.RemoveRange(DataSource.SupB2BARejectedInvs);
                    if (DataSource.SupCDNRRejected != null && DataSource.SupCDNRRejected.Count > 0)
                        DatabaseContext.dbSupCDNRRejected.RemoveRange(DataSource.SupCDNRRejected);
                    if (DataSource.SupCDNRARejected != null && DataSource.SupCDNRARejected.Count > 0)
                        DatabaseContext.dbSupCDNRARejected.RemoveRange(DataSource.SupCDNRARejected);
                    if (DataSource.SupEcomaRejectedInvs != null && DataSource.SupEcomaRejectedInvs.Count > 0)
                        DatabaseContext.dbSupEcomaRejectedInvs.RemoveRange(DataSource.SupEcomaRejectedInvs);
                    // The deletion is saved while the old entities are still referenced, before
                    // the collections are swapped for new empty ones.
                    await DatabaseContext.SaveChangesAsync();

                    DataSource.SupB2BARejectedInvs = new ObservableCollection<B2BARejInv>();
                    DataSource.SupCDNRRejected = new ObservableCollection<CDNRRejDetail>();
                    DataSource.SupCDNRARejected = new ObservableCollection<CDNRARejDetail>();
                    DataSource.SupEcomaRejectedInvs = new ObservableCollection<EcomaRejInv>();
                    ExtractIMSAddedBackLiabilityDetails(txnResp.RespObj, DataSource);
                    await DatabaseContext.SaveChangesAsync();
                }
                ProgressPanel.apiLastAction = txnResp.TxnOutcome;
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }

            InProgress = false;
        }

        /// <summary>
        /// Guards run in this order: licence renewal, return status containing "Submitted", a
        /// specific month, and at least one uploadable breakup row. Each failed guard shows a
        /// message and stops.
        /// </summary>
        private async void btnUploadPastLiabilityBreakup_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (GstSession?.AlreadyLicenseUser == true && LicenseVersion == false)
                {
                    MessageBox.Show(String.Format("Your Renewal is due for F.Y.{0}. Contact Sample Soft Private Limited - 0000-0000000", FY));
                    return;
                }

                // A null ReturnStatus counts as not submitted.
                if (!(ReturnStatus?.Contains("Submitted") ?? false))
                {
                    MessageBox.Show("Not allowed as your Return Status is" + ReturnStatus + ". Confirm and Acknowledge Liability Breakup allowed only after offset data i.e. when Return Status is Submitted.");
                    return;
                }

                // "00" is the month selection the message calls All; the upload needs a single
                // month.
                if (Month == "00")
                {
                    MessageBox.Show("Select the Return Month other than All");
                    return;
                }

                // A row counts only if it has a ReturnPeriod and at least one amount above zero.
                // For example, a row with an empty period and IGST 100 is skipped, and so is a row
                // with a period and all amounts 0 or negative. UplaodLiabilityBreakupDataAsync
                // applies the same filter.
                if ((DataSource?.Gstr3BPastLiabilityBreakupDetails?.Where(x =>
                                                                  !string.IsNullOrEmpty(x.ReturnPeriod) &&
                                                                  ((x.IGSTAmt > 0 || x.CGSTAmt > 0
                                                                  || x.SGSTAmt > 0 || x.CessAmt > 0)))
                                                              .Count() ?? 0) == 0)
                {
                    var result1 = MessageBox.Show("Liability Breakup details having any amount > 0 not present.");
                    return;
                }

                // A mismatch in the "Difference" summary row only produces a warning; execution
                // continues to the confirmation prompt.
                var totalDiff = TotalSummary.FirstOrDefault(x => x.Description == "Difference");
                if (totalDiff != null)
                {
                    if (totalDiff.IgstMismatchFlag == 1 || totalDiff.CgstMismatchFlag == 1 || totalDiff.SgstMismatchFlag == 1 || totalDiff.CessMismatchFlag == 1 || totalDiff.TotalTaxMismatchFlag == 1)
                    {
                        var result1 = MessageBox.Show("Total of Liability Breakup details not matching with Current Return Period Liability.",
                            "Tax Liability Breakup",
                            MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    }
                }

                var result = MessageBox.Show("Do you want to Upload and Acknowledge Liability Breakup provided by you? Breakup Records for which any amount > 0 and return period is not empty will be uploaded.", "Upload Data", MessageBoxButton.YesNo, MessageBoxImage.Question);

                if (result == MessageBoxResult.Yes)
                {
                    // Local GSTR-3B data is saved before uploading, with the Begin and Completed
                    // events raised around the save.
                    SaveDataBegin?.Invoke(sender, e);
                    await SaveGSTR3BData();
                    SaveDataCompleted?.Invoke(sender, e);

                    ProgressPanel.apiLastAction = "";
                    // The busy state starts only after the user confirms; the earlier guard
                    // returns never set it.
                    InProgress = true;
                    var txnResp = await UplaodLiabilityBreakupDataAsync(GstSession, FilingPeriod);
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;

                    if (txnResp.IsSuccess)
                    {
                        // On success, a status record keyed by the portal reference ID and the
                        // session transaction ID is added and saved, and then GSTR-3B data is
                        // saved again.
                        var returnStatusModel = new ReturnStatusModel
                        {
                            ClientId = TaxPayerID,
                            GSTIN = GSTIN,
                            FilingPeriod = FilingPeriod,
                            FormName = "GSTR3B",
                            RefID = txnResp.ReferenceID,
                            TransID = GstSession.TxnID
                        };

                        DataSourceReturnStatus?.Add(returnStatusModel);
                        selectedTabIndex = 1;
                        SaveReturnStatusDataBegin?.Invoke(this, null);
                        SaveReturnStatusData();
                        SaveReturnStatusDataCompleted?.Invoke(this, null);

                        SaveDataBegin?.Invoke(sender, e);
                        await SaveGSTR3BData();
                        SaveDataCompleted?.Invoke(sender, e);

                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    }
                    if (txnResp.IsSuccess)
                    {
                        // A successful upload is followed by a return-status check through the
                        // same handler the button uses.
                        btnCheckReturnStatus_Click(sender, e);
                    }

                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged, and InProgress is then cleared below.
                Logger.Error(ex);
            }

            InProgress = false;
        }

        /// <summary>
        /// Builds a Gstr3BPastLiabilityJson from the control's GSTIN and FilingPeriod, with one
        /// breakup entry per filtered row that carries its return period and four amounts. It then
        /// sends that object through GSTR3BAPI.SavePastLiabilityBreakup and returns the portal's
        /// transaction response.
        /// </summary>
        public virtual async Task<TxnRespWithTransAndRefID> UplaodLiabilityBreakupDataAsync(APISession ApiSesssion, string ReturnPeriod)
        {
            Gstr3BPastLiabilityJson jGSTR3B = null;

            try
            {
                jGSTR3B = new Gstr3BPastLiabilityJson();
                jGSTR3B.gstin = GSTIN;
                jGSTR3B.ret_period = FilingPeriod;
                jGSTR3B.breakup = new List<Gstr3BPastLiabilityJson.LiabilityBreakupDetail>();

                // If DataSource or its breakup list is null, records is null and the foreach
                // throws. The catch logs it, and the upload still proceeds with the entries added
                // so far.
                var records = DataSource?.Gstr3BPastLiabilityBreakupDetails?.Where(x =>
                                                                   !string.IsNullOrEmpty(x.ReturnPeriod) &&
                                                                   ((x.IGSTAmt > 0 || x.CGSTAmt > 0
                                                                   || x.SGSTAmt > 0 || x.CessAmt > 0))).ToList();

                foreach (Gstr3BPastLiabilityBreakup item in records)
                {
                    var obj = new Gstr3BPastLiabilityJson.LiabilityBreakupDetail();
                    obj.ret_period = item.ReturnPeriod;
                    obj.liability = new Gstr3BPastLiabilityJson.LiabilityBreakupDetail.LiabilityDetail();
                    // A null item maps each amount to 0.
                    obj.liability.iamt = item?.IGSTAmt ?? 0;
                    obj.liability.camt = item?.CGSTAmt ?? 0;
                    obj.liability.samt = item?.SGSTAmt ?? 0;
                    obj.liability.csamt = item?.CessAmt ?? 0;

                    jGSTR3B.breakup.Add(obj);
                }
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
            }

            var dataJson = Newtonsoft.Json.JsonConvert.SerializeObject(jGSTR3B, Formatting.Indented, APITools.jsonSettings);

            ProgressPanel.progressText = "Uploading Tax Liability Breakup...";
            // The method yields for 20 ms before the progress text is replaced.
            await Task.Delay(20);
            ProgressPanel.progressText = "Communicating with server...";
            // The object itself is passed to the API call, not a JSON string.
            var respTuple3 = await GSTR3BAPI.SavePastLiabilityBreakup(GstSession, FilingPeriod, jGSTR3B, LogUploadDownloadJson);
            var txnResp = respTuple3;
            return txnResp;
        }

        /// <summary>
        /// Reloads the breakup summary, logging any exception; the busy state and progress text are
        /// not touched here.
        /// </summary>
        private async void btnRefreshBreakupSummary_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                await LoadBreakupSummary();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
    }
}
