/*
 * Loads or creates the GSTR3B record for the chosen client, filing period and view mode, binds it
 * to DataSource, and runs the return's main actions from the form. LoadGSTR3BData fills in missing
 * child records, then reruns set-off, net payable, balance and breakup calculations. The offset
 * and file buttons check licence, filed status and month before calling the API layer, and update
 * ReturnStatus and ReturnAckNo from the responses. Text-changed handlers recompute ITC reversal
 * closing balances and the 4(A) net ITC totals on DataSource, so they do nothing until a record is
 * loaded.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using Microsoft.Win32;
using System.IO;
using System.Windows.Threading;
using EvviTo.Core;
using System.Diagnostics;
using EvviTo.Controls.Common;
using System.Data;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using EvviTo.API;
using System.Data.Entity.Infrastructure;
using System.Threading.Tasks;
using static EvviTo.Core.GSTR3B;
using Newtonsoft.Json;
using System.Runtime.InteropServices;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR3BUpload.xaml
    /// </summary>
    public partial class GSTR3BUpload : ApiUCBase
    {
        #region LoadGSTR3BData
        /// <summary>
        /// Runs as async void, so callers cannot await it or see its exceptions. Any failure inside
        /// the try goes to Logger.DBError, and InProgress is then cleared. The two early returns
        /// come before InProgress is set, so the busy flag is never left on by them.
        /// </summary>
        public async void LoadGSTR3BData()
        {
            try
            {
                // Nothing can be looked up until the context, period and view mode are all set.
                // The method then returns silently and leaves DataSource as it was.
                if (DatabaseContext == null || string.IsNullOrEmpty(FilingPeriod) || string.IsNullOrEmpty(ViewMode))
                {
                    return;
                }
                // "00" is the All-months choice, as the messages below show. An empty GSTR3B is
                // bound and nothing is loaded or saved.
                if (Month == "00")
                {
                    DataSource = new EvviTo.Core.GSTR3B();
                    return;
                }
                Logger.Debug("Entered LoadGSTR3BData");
                ProgressPanel.progressText = "Loading...";
                InProgress = true;

                // At most one record is expected per client, period and view mode. FirstOrDefault
                // takes the first match and returns null when there is none.
                EvviTo.Core.GSTR3B gstr3b = DatabaseContext.dbGstr3B.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.ViewMode == ViewMode).FirstOrDefault();

                if (gstr3b != null)
                {
                    Gstr1ID = gstr3b.Gstr3BId;
                    ProgressPanel.dbLastAction = "GSTR3B Loaded for " + FilingPeriod;
                }
                else
                {
                    // A new record is saved at once so the database assigns Gstr3BId. The ITC and
                    // estimate child rows created below copy that id, so they depend on this save
                    // completing first.
                    gstr3b = DatabaseContext.dbGstr3B.Create();
                    gstr3b.ClientId = TaxPayerID;
                    gstr3b.FilingPeriod = FilingPeriod;
                    gstr3b.GSTIN = GSTIN;
                    gstr3b.ViewMode = ViewMode;
                    DatabaseContext.dbGstr3B.Add(gstr3b);
                    await DatabaseContext.SaveChangesAsync();
                    this.Gstr1ID = gstr3b.Gstr3BId;
                }
                // GSTIN is copied onto the record on every load, including for a record that
                // already existed.
                gstr3b.GSTIN = GSTIN;

                // Only the first cash balance row is used. If there is none, one is created and
                // linked to this record's id and GSTIN so the bound fields have a target.
                if (gstr3b.ItcCashBalDetails != null && gstr3b.ItcCashBalDetails.Count > 0)
                {
                    ITCCashBalance = gstr3b.ItcCashBalDetails.FirstOrDefault();
                }
                else
                {
                    gstr3b.ItcCashBalDetails = new System.Collections.ObjectModel.ObservableCollection<ITCCashBalanceDetails>();
                    ITCCashBalance = new ITCCashBalanceDetails();
                    ITCCashBalance.Gstr3BId = gstr3b.Gstr3BId;
                    ITCCashBalance.GSTIN = gstr3b.GSTIN;
                    gstr3b.ItcCashBalDetails.Add(ITCCashBalance);
                }

                // The estimate row is chosen by matching Gstr3BId rather than by position. It can
                // still end up null if the collection has rows but none of them match.
                if (gstr3b.EstimateTaxCalculations != null && gstr3b.EstimateTaxCalculations.Count > 0)
                {
                    EstimateTaxCalculation = gstr3b.EstimateTaxCalculations.Where(x => x.Gstr3BId == gstr3b.Gstr3BId).FirstOrDefault();
                }
                else
                {
                    gstr3b.EstimateTaxCalculations = new System.Collections.ObjectModel.ObservableCollection<EstimateTaxCalculation>();
                    EstimateTaxCalculation = new EstimateTaxCalculation();
                    EstimateTaxCalculation.Gstr3BId = gstr3b.Gstr3BId;
                    EstimateTaxCalculation.FilingPeriod = FilingPeriod;
                    gstr3b.EstimateTaxCalculations.Add(EstimateTaxCalculation);
                }

                LoadReturnAckNo?.Invoke(null, null);

                DataSource = gstr3b;

                // A null breakup collection is replaced with an empty one so later Count checks
                // and bindings do not throw.
                if (DataSource.Gstr3BPastLiabilityBreakupDetails == null) DataSource.Gstr3BPastLiabilityBreakupDetails = new System.Collections.ObjectModel.ObservableCollection<Gstr3BPastLiabilityBreakup>();
                if (DataSource.Gstr3BPastLiabilityBreakupDetails.Count > 0)
                {
                    // Padding happens only when at least one breakup row already exists. The
                    // loop's start index is read once from the count. For example, with 2 rows i
                    // runs from 1 to 4, which adds four blank rows for six in total. With six or
                    // more rows nothing is added.
                    await Task.Delay(20);
                    for (int i = DataSource.Gstr3BPastLiabilityBreakupDetails.Count - 1; i < 5; i++)
                    {
                        Gstr3BPastLiabilityBreakup g = new Gstr3BPastLiabilityBreakup();
                        g.Gstr3BId = DataSource.Gstr3BId;
                        DataSource.Gstr3BPastLiabilityBreakupDetails.Add(g);
                    }
                }

                // The preview button reflects whether any auto-population row exists. When the
                // collection itself is null, the button keeps its current state.
                if (gstr3b.Gstr3BAutoPopulationDetails != null)
                {
                    Gstr3BAutoPopulationDtls p = gstr3b.Gstr3BAutoPopulationDetails.FirstOrDefault();
                    if (p != null)
                    {
                        btnPreviewSystemGenerated3B.IsEnabled = true;
                    }
                    else
                    {
                        btnPreviewSystemGenerated3B.IsEnabled = false;
                    }
                }
                LoadReturnAckNo?.Invoke(null, null);


                // The calculations run in this order: the auto set-off handler is called directly
                // with null arguments, then net payable, then the remaining balance. The breakup
                // summary is awaited last, so it sees the results of the earlier steps.
                if (this.Month != "00")
                {
                    btnAutoSetOffWithAPI_Click(null, null);
                    CalculateNetPayable(null, null);
                    GetBalancePayable();
                    await LoadBreakupSummary();
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            InProgress = false;
        }
        #endregion
        #region Events
        /// <summary>
        /// The outer catch only logs. The inner try wraps the licence check, so any error there,
        /// such as an FY shorter than four characters, is ignored and the change is still raised
        /// below.
        /// </summary>
        void FYSelectionChanged(System.Object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                try
                {
                    if (!string.IsNullOrEmpty(FY))
                    {
                        // An empty licence year or one containing "DEMO" counts as a demo install.
                        // Such installs may only use financial years whose four-digit start year
                        // is not earlier than the previous FY's start year.
                        if (string.IsNullOrEmpty(LicenseYear) || ((LicenseYear?.ToUpper()?.Contains("DEMO")) ?? false))
                        {
                            if (!string.IsNullOrEmpty(FY) && Convert.ToInt32(FY.Substring(0,4)) < Convert.ToInt32(Shared.GetPrevFY().Substring(0, 4)) )
                            {
                                System.Windows.Forms.MessageBox.Show("In Demo / Free Version, you can work for Current and Previous FY only. For Other FY support purchase License Version. Contact Contoso Software Co., Springfield at 000-0000000");
                                // The FY is reset to the current year before raising FYChanged, so
                                // listeners reload for the allowed year. The return skips the
                                // second raise at the end of the method.
                                FY = Shared.GetCurrFY();
                                if (this.Month != "00")
                                {
                                    FYChanged?.Invoke(sender, e);
                                }
                                return;
                            }
                        }
                    }
                }
                catch { }
                // FYChanged is not raised while the month is "00", so selecting a new year with
                // All months chosen does not trigger a reload.
                if (this.Month != "00")
                {
                     FYChanged?.Invoke(sender, e);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Forwards the change to MonthChanged except when the All choice ("00") is selected.
        /// Errors are only logged.
        /// </summary>
        void MonthSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                if (this.Month != "00")
                {
                    MonthChanged?.Invoke(sender, e);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #endregion




        #region Voluntary Pay      
        /// <summary>
        /// The guards run in order: licence renewal, already-filed status, then the All-month
        /// choice. Each shows a message and stops before anything is saved or sent.
        /// </summary>
        async void btnPayLiability_Click(object sender, RoutedEventArgs e)
        {
            if ((GstSession?.AlreadyLicenseUser ?? false) && (LicenseVersion == false))
            {
                MessageBox.Show(string.Format("Your Renewal is due for F.Y.{0}. Contact Contoso Software Co. - 000-0000000", this.FY));
                return;
            }
            if (ReturnStatus?.Contains("Return Filed") ?? false)
            {
                MessageBox.Show("You can not do this action as Return is already Filed.");
                return;
            }
            if (this.Month == "00")
            {
                MessageBox.Show("Select the Return Month other than All");
                return;
            }
            try
            {
                if (MessageBox.Show("Once offset, no modification will be allowed to done in return as it will get freeze. " + System.Environment.NewLine +
                     "This will now offset liabilities as per the amount in Payment of Tax against liability ids. In case liability balance even after offset liability then TaxPayer needs to check Get Liability again. Do you want to continue?", "Offset Liability", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // Local data is saved before the upload so the API call sends the latest
                    // edits. The Begin and Completed events bracket each save.
                    SaveDataBegin?.Invoke(sender, e);
                    await SaveGSTR3BData();
                    SaveDataCompleted?.Invoke(sender, e);
                    ProgressPanel.apiLastAction = "";
                    InProgress = true;
                    TxnRespWithTransAndRefID txnResp = await UplaodDataAsync(GstSession, FilingPeriod, true);
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    // Only on success is the status marked Submitted (Read Only) and saved a
                    // second time, so the new status is stored. On failure, only the outcome text
                    // is shown.
                    if (txnResp.IsSuccess)
                    {
                        SubmitGSTR3BCompleted?.Invoke(this, txnResp);
                        ReturnStatus = "Submitted (Read Only)";
                        SaveDataBegin?.Invoke(sender, e);
                        await SaveGSTR3BData();
                        SaveDataCompleted?.Invoke(sender, e);
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
            }
            InProgress = false;
        }

        
        #endregion


        #region File GSTR3
        /// <summary>
        /// Uses the same three guards as the offset button. IsNilReturn changes both the
        /// confirmation text and the payload that FileGSTR3BDetailsWithPayloadAsync sends.
        /// </summary>
        async void File3BReturn_Click(object sender, RoutedEventArgs e)
        {


            if ((GstSession?.AlreadyLicenseUser ?? false) && (LicenseVersion == false))
            {
                MessageBox.Show(string.Format("Your Renewal is due for F.Y.{0}. Contact Contoso Software Co. - 000-0000000", this.FY));
                return;
            }
            if (ReturnStatus?.Contains("Return Filed") ?? false)
            {
                MessageBox.Show("You can not File Return as it is already Filed for the selected period.");
                return;
            }
            if (this.Month == "00")
            {
                MessageBox.Show("Select the Return Month other than All");
                return;
            }
            try
            {
                string msg = "It is recommended to check the Download and check Final Data before Filing the Return using DSC/EVC. Do you want to File Return?";
                if (IsNilReturn)
                {
                    msg = string.Format("You are going to File Nil Return for {0}. No data will be uploaded. Once Nil Return will be Filed, you would not be able to upload any data for this return period. Do you want to continue?", this.FilingPeriod);
                }
                if (MessageBox.Show(msg, "File Return with DSC/EVC", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    InProgress = true;
                    ProgressPanel.progressText = "Compiling Data...";
                    TxnRespWithRefAck txnResp;
                    txnResp = await FileGSTR3BDetailsWithPayloadAsync(GstSession, this.FilingPeriod);
                    this.FileGstr3BCompleted?.Invoke(this, txnResp);
                    // ReturnAckNo and ReturnDate are set even when filing fails. ReturnStatus
                    // becomes read-only filed only when a non-empty reference or acknowledgement
                    // number comes back.
                    ReturnAckNo = txnResp.RefOrAckNo;
                    this.ReturnDate = DateTime.Now.ToString("dd-MMM-yyyy");
                    if (!string.IsNullOrEmpty(ReturnAckNo))
                    {
                        ReturnStatus = "Return Filed (Read Only)";
                    }
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                }
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
            }
            InProgress = false;
        }

        /// <summary>
        /// Builds the filing payload in one of two ways and hands it to GSTR3BAPI.FileReturn3BAsync
        /// along with the current sign type, sign id and EVC OTP.
        /// </summary>
        public async Task<TxnRespWithRefAck> FileGSTR3BDetailsWithPayloadAsync(APISession ApiSession, string ReturnPeriod)
        {
            ProgressPanel.progressText = "Communicating with server...";
            string fileReq = "";

            // A nil return sends a small JSON body built by string concatenation, holding gstin,
            // ret_period and isNil "Y". It skips fetching the summary.
            if (IsNilReturn)
            {
                fileReq = "{\"gstin\":\"" + GSTIN + "\",\"ret_period\":\"" + ReturnPeriod + "\",\"isNil\":\"Y\"}";
                TxnRespWithRefAck txnResp1;

                txnResp1 = await GSTR3BAPI.FileReturn3BAsync(ApiSession, "GSTR3B", ReturnPeriod, fileReq, SignType, SignID, this.LogUploadDownloadJson, EVCOTP);

                return txnResp1;
            }


            TxnRespWithPayload txnResp;
            // For a normal return, the RETSUM summary is fetched first and its response payload is
            // passed through unchanged as the file request.
            txnResp = await GSTR3BAPI.GetGstr3BDataSchedulePayloadAsync(ApiSession, "RETSUM", " Get GSTR3B Details", GSTIN,
                      ReturnPeriod, "", this.LogUploadDownloadJson);
            if (txnResp.IsSuccess)
            {
                fileReq = txnResp.ResponsePayload;

                TxnRespWithRefAck txnResp1;
                txnResp1 = await GSTR3BAPI.FileReturn3BAsync(ApiSession, "GSTR3B", ReturnPeriod, fileReq, SignType, SignID, this.LogUploadDownloadJson, EVCOTP); return txnResp1;
            }
            else
            {
                // If the summary fetch fails, no filing call is made. The fetch outcome is
                // returned with an empty RefOrAckNo, so the caller does not mark the return filed.
                return new TxnRespWithRefAck()
                {
                    IsSuccess = txnResp.IsSuccess,
                    RefOrAckNo = "",
                    TxnOutcome = txnResp.TxnOutcome
                };
            }
        }
        #endregion


        #region ITC Reversal Calculation      


        /// <summary>
        /// Closing IGST is opening plus other reversals minus ineligible ITC, with a missing value
        /// counting as 0. For example, opening 100, other reversal 20 and ineligible 30 give a
        /// closing balance of 90. The CGST, SGST and cess handlers below repeat this pattern for
        /// their own fields.
        /// </summary>
        void CalculateITCReversalIgstClosing(System.Object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            try
            {
                if (DataSource!=null)
                {
                    DataSource.ItcReversalClosingBalIgst = (DataSource?.ItcReversalOpeningBalIgst ?? 0) + (DataSource?.OtherRevIGSTAmt ?? 0) - (DataSource?.InelgibileIGSTAmt ?? 0);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        void CalculateITCReversalCgstClosing(System.Object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            try
            {
                if (DataSource != null)
                {
                    DataSource.ItcReversalClosingBalCgst = (DataSource?.ItcReversalOpeningBalCgst ?? 0) + (DataSource?.OtherRevCGSTAmt ?? 0) - (DataSource?.InelgibileCGSTAmt ?? 0);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

        }

        void CalculateITCReversalSgstClosing(System.Object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            try
            {
                if (DataSource!=null)
                {
                    DataSource.ItcReversalClosingBalSgst = (DataSource?.ItcReversalOpeningBalSgst ?? 0) + (DataSource?.OtherRevSGSTAmt ?? 0) - (DataSource?.InelgibileSGSTAmt ?? 0);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

        }

        void CalculateITCReversalCessClosing(System.Object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            try
            {
                if (DataSource!=null)
                {
                    DataSource.ItcReversalClosingBalCess = (DataSource?.ItcReversalOpeningBalCess ?? 0) + (DataSource?.OtherRevInvCessAmt ?? 0) - (DataSource?.InelgibileInvCessAmt ?? 0);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

        }
        #endregion

        #region 4(A) CALUCALTE NET

        /// <summary>
        /// Static, so it takes the control instance as a parameter. The net figure is the sum of
        /// the ITC available rows minus the Rule and other reversals, with a missing value counting
        /// as 0. For example, for IGST, IMPG 100, IMPS 50, ISRC 0, ISD 20, Other 30, Rule 10 and
        /// OtherRev 5 give 200 − 15 = 185.
        /// </summary>
        private static void CalculateTotal(GSTR3BUpload gstr3bupload)
        {
            try
            {
                if (gstr3bupload.DataSource != null)
                {
                    gstr3bupload.DataSource.NetIGSTAmt = (gstr3bupload.DataSource?.IMPGIGSTAmt ?? 0) + (gstr3bupload.DataSource?.IMPSIGSTAmt ?? 0) + (gstr3bupload.DataSource?.ISRCIGSTAmt ?? 0) + (gstr3bupload.DataSource?.ISDIGSTAmt ?? 0) + (gstr3bupload.DataSource?.OtherIGSTAmt ?? 0) - ((gstr3bupload.DataSource?.RuleIGSTAmt ?? 0) + (gstr3bupload.DataSource?.OtherRevIGSTAmt ?? 0));
                    // CGST and SGST have no import of goods or services terms, so only the ISRC,
                    // ISD and Other rows are summed before the reversals are subtracted.
                    gstr3bupload.DataSource.NetCGSTAmt = (gstr3bupload.DataSource?.ISRCCGSTAmt ?? 0) + (gstr3bupload.DataSource?.ISDCGSTAmt ?? 0) + (gstr3bupload.DataSource?.OtherCGSTAmt ?? 0) - ((gstr3bupload.DataSource?.RuleCGSTAmt ?? 0) + (gstr3bupload.DataSource?.OtherRevCGSTAmt ?? 0));
                    gstr3bupload.DataSource.NetSGSTAmt = (gstr3bupload.DataSource?.ISRCSGSTAmt ?? 0) + (gstr3bupload.DataSource?.ISDSGSTAmt ?? 0) + (gstr3bupload.DataSource?.OtherSGSTAmt ?? 0) - ((gstr3bupload.DataSource?.RuleSGSTAmt ?? 0) + (gstr3bupload.DataSource?.OtherRevSGSTAmt ?? 0));
                    gstr3bupload.DataSource.NetInvCessAmt = (gstr3bupload.DataSource?.IMPGInvCessAmt ?? 0) + (gstr3bupload.DataSource?.IMPSInvCessAmt ?? 0) + (gstr3bupload.DataSource?.ISRCInvCessAmt ?? 0) + (gstr3bupload.DataSource?.ISDInvCessAmt ?? 0) + (gstr3bupload.DataSource?.OtherInvCessAmt ?? 0) - ((gstr3bupload.DataSource?.RuleInvCessAmt ?? 0) + (gstr3bupload.DataSource?.OtherRevInvCessAmt ?? 0));
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Each text box handler below recomputes all four net totals, whichever field changed.
        /// This one also catches errors and logs them through DBError. The others rely only on
        /// CalculateTotal's own catch.
        /// </summary>
        void txtIMPGIGST_TextChanged(System.Object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            try
            {
                CalculateTotal(this);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        void txtIMPGCGST_TextChanged(System.Object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            CalculateTotal(this);
        }
        void txtIMPGSGST_TextChanged(System.Object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            CalculateTotal(this);
        }
        void txtIMPGCess_TextChanged(System.Object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            CalculateTotal(this);
        }

        void txtIMPSIGST_TextChanged(System.Object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            CalculateTotal(this);
        }

        void txtIMPSCGST_TextChanged(System.Object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            CalculateTotal(this);
        }
        void txtIMPSSGST_TextChanged(System.Object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            CalculateTotal(this);
        }
        void txtIMPSCess_TextChanged(System.Object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            CalculateTotal(this);
        }

        void txtISRCIGST_TextChanged(System.Object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            CalculateTotal(this);
        }

        void txtISRCCGST_TextChanged(System.Object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            CalculateTotal(this);
        }
        void txtISRCSGST_TextChanged(System.Object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            CalculateTotal(this);
        }
        void txtISRCCess_TextChanged(System.Object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            CalculateTotal(this);
        }



        void txtISDIGST_TextChanged(System.Object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            CalculateTotal(this);
        }

        void txtISDCGST_TextChanged(System.Object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            CalculateTotal(this);
        }
        void txtISDSGST_TextChanged(System.Object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            CalculateTotal(this);
        }
        void txtISDCess_TextChanged(System.Object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            CalculateTotal(this);
        }


        void txtOtherIGST_TextChanged(System.Object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            CalculateTotal(this);
        }

        void txtOtherCGST_TextChanged(System.Object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            CalculateTotal(this);
        }
        void txtOtherSGST_TextChanged(System.Object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            CalculateTotal(this);
        }
        void txtOtherCess_TextChanged(System.Object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            CalculateTotal(this);
        }



        void txtRuleIGST_TextChanged(System.Object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            CalculateTotal(this);
        }

        void txtRuleCGST_TextChanged(System.Object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            CalculateTotal(this);
        }
        void txtRuleSGST_TextChanged(System.Object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            CalculateTotal(this);
        }
        void txtRuleCess_TextChanged(System.Object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            CalculateTotal(this);
        }



        /// <summary>
        /// The RuleOth boxes also recompute, which picks up the OtherRev amounts that are
        /// subtracted in every net total.
        /// </summary>
        void txtRuleOthIGST_TextChanged(System.Object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            CalculateTotal(this);
        }

        void txtRuleOthCGST_TextChanged(System.Object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            CalculateTotal(this);
        }
        void txtRuleOthSGST_TextChanged(System.Object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            CalculateTotal(this);
        }
        void txtRuleOthCess_TextChanged(System.Object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            CalculateTotal(this);
        }
        #endregion

    }
}
