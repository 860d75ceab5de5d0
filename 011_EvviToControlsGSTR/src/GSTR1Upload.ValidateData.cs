using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using Syncfusion.Windows.Tools.Controls;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using EvviTo.JsonModels;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>
        /// Runs validation for the GSTR-1 schedules. When ValidationFromUploadDropdown is false,
        /// every schedule is validated. When it is true, only the schedules named in
        /// lstUploadSchedules are validated. blnDataValidationCompleted ends true on completion
        /// and on the early return for filed returns, but stays false after the catch. InProgress
        /// ends false on every path.
        /// </summary>
        private async Task ValidateData(bool ValidationFromUploadDropdown = false)
        {
            InProgress = true;
            ProgressPanel.progressText = "Validating Data...";

            try
            {
                #region Get Preference
                List<GetPreferenceJson.PreferenceDtls> TPPreferenceHistory = null;
                try
                {
                    var txnRespPreference = new TxnRespWithObj<GetPreferenceJson>();
                    // When public API access is disabled, the call is skipped and a failed
                    // response is built locally, with GstSession.PublicAPIMsg as its outcome. This
                    // leaves TPPreferenceHistory null.
                    if (GstSession.IsPublicAPIAccessEnabled)
                        txnRespPreference = await PublicAPI.GetPreferenceAsync(GstSession, GSTIN.Trim(), FY.Replace("-20", "-"), LogUploadDownloadJson, "");
                    else
                    {
                        txnRespPreference.IsSuccess = false;
                        txnRespPreference.TxnOutcome = GstSession.PublicAPIMsg;
                    }
                    await Task.Delay(20);

                    if (txnRespPreference.IsSuccess && txnRespPreference.RespObj != null && txnRespPreference.RespObj.response != null)
                    {
                        TPPreferenceHistory = new List<GetPreferenceJson.PreferenceDtls>(txnRespPreference.RespObj.response.ToList());
                    }

                    // CurrentPeriodReturnFrequency is only assigned when the history is non-empty.
                    // An empty or failed response leaves whatever value it already held.
                    if (TPPreferenceHistory != null && TPPreferenceHistory.Count() > 0)
                    {
                        // Month must be a two-digit string with a leading zero. For example, "4"
                        // hits the default case and is treated as "M".
                        switch (Month)
                        {
                            case "04":
                            case "05":
                            case "06":
                                // Months 04 to 06 map to Q1 because the quarters count from April.
                                // The same pattern gives 07 to 09 as Q2, 10 to 12 as Q3, and 01 to
                                // 03 as Q4. If the history has no entry for that quarter, or the
                                // entry's preference is null, the frequency falls back to "M".
                                CurrentPeriodReturnFrequency = TPPreferenceHistory.FirstOrDefault(x => x.quarter == "Q1")?.preference ?? "M";
                                break;
                            case "07":
                            case "08":
                            case "09":
                                CurrentPeriodReturnFrequency = TPPreferenceHistory.FirstOrDefault(x => x.quarter == "Q2")?.preference ?? "M";
                                break;
                            case "10":
                            case "11":
                            case "12":
                                CurrentPeriodReturnFrequency = TPPreferenceHistory.FirstOrDefault(x => x.quarter == "Q3")?.preference ?? "M";
                                break;
                            case "01":
                            case "02":
                            case "03":
                                CurrentPeriodReturnFrequency = TPPreferenceHistory.FirstOrDefault(x => x.quarter == "Q4")?.preference ?? "M";
                                break;
                            default:
                                CurrentPeriodReturnFrequency = "M";
                                break;
                        }
                    }
                }
                catch (Exception) { }
                #endregion
                                
                // The flag is cleared only after the preference fetch. From this point on, callers
                // see validation as in progress.
                blnDataValidationCompleted = false;

                #region Check if Return Status filed Than Don't allow
                // Only statuses containing "Return Filed" or "Submitted" block validation. A null
                // ReturnStatus falls through, and validation runs.
                if ((ReturnStatus?.Contains("Return Filed") ?? false) || (ReturnStatus?.Contains("Submitted") ?? false))
                {
                    // The + is evaluated before ??, so the ?? applies to the concatenated string,
                    // not to ReturnStatus. A null ReturnStatus cannot reach this line anyway,
                    // because the condition above treats null as false.
                    MessageBox.Show("This Action not allowed as Return Status is " + ReturnStatus ?? "");
                    InProgress = false;
                    blnDataValidationCompleted = true;
                    return;
                }
                #endregion

                #region Reset whole data validation process
                // Errors and tab colours from an earlier run are cleared so that only this run's
                // findings are shown. ErrorSNo starts numbering again from 1.
                ValidationErrorList.Clear();
                ErrorSNo = 1;
                //By default changing forecolor to black
                TabB2BOrB2BA.Foreground = Brushes.Black;
                TabB2CLOrB2CLA.Foreground = Brushes.Black;
                TabExportOrExport_A.Foreground = Brushes.Black;
                TabB2CSOrB2CSA.Foreground = Brushes.Black;
                TabCDNROrCDNRA.Foreground = Brushes.Black;
                TabCDNUROrCDNURA.Foreground = Brushes.Black;
                TabATorATA.Foreground = Brushes.Black;
                TabTxpdOrTxpda.Foreground = Brushes.Black;
                TabHSN.Foreground = Brushes.Black;
                TabHSNB2B.Foreground = Brushes.Black;
                TabHSNB2C.Foreground = Brushes.Black;
                TabDoc.Foreground = Brushes.Black;
                TabSUPECOorSUBECOA.Foreground = Brushes.Black;
                TabSUPECO.Foreground = Brushes.Black;
                TabSUPECOA.Foreground = Brushes.Black;
                TabEcomOrEcomA.Foreground = Brushes.Black;
                TabEcom.Foreground = Brushes.Black;
                TabEcomA.Foreground = Brushes.Black;
                #endregion
                
                #region Validate data
                // This message box is modal, so every schedule's validation waits until the user
                // dismisses it.
                MessageBox.Show("This will validate data only for those records for which software upload flag is not U i.e. Uploaded. If it is invalid then it will mark the cell with red color. Validation done are standard validation and validation as per schema. GSTIN validation is only for structural validation and not for whether it exist or not.");

                // The check works out to "not from the dropdown, or the schedule is in
                // lstUploadSchedules". The non-short-circuit & makes no difference here because
                // both operands are plain bools with no side effects. The same guard repeats for
                // every schedule below, so a new schedule needs its own key in lstUploadSchedules.
                if (!ValidationFromUploadDropdown || ((lstUploadSchedules.Contains("B2B")) & ValidationFromUploadDropdown))
                {
                    ProgressPanel.progressText = "Validating B2B...";
                    ///Setting Selected Tab Index
                    selectedTabIndex = 3;
                    ///Setting Status on ParentMainTab(In-case any programer forget to set these values while programming)
                    TabB2BOrB2BAMain.SelectedIndex = 0;
                    // The short delay yields to the dispatcher so the newly selected tab and the
                    // progress text can render before validation starts. Each schedule below
                    // repeats this step.
                    await Task.Delay(200);
                    await ValidateB2B();
                }

                if (!ValidationFromUploadDropdown || ((lstUploadSchedules.Contains("B2BA")) & ValidationFromUploadDropdown))
                {
                    ProgressPanel.progressText = "Validating B2BA...";
                    ///Setting Selected Tab Index
                    selectedTabIndex = 3;
                    ///Setting Status on ParentMainTab(In-case any programer forget to set these values while programming)
                    TabB2BOrB2BAMain.SelectedIndex = 1;
                    await Task.Delay(200);
                    await ValidateB2BA();
                    ///Reverting to original after validation
                    TabB2BOrB2BAMain.SelectedIndex = 0;
                }

                if (!ValidationFromUploadDropdown || ((lstUploadSchedules.Contains("B2CL")) & ValidationFromUploadDropdown))
                {
                    ProgressPanel.progressText = "Validating B2CL...";
                    ///Setting Selected Tab Index
                    selectedTabIndex = 4;
                    ///Setting Status on ParentMainTab(In-case any programer forget to set these values while programming)
                    TabB2CLOrB2CLAMain.SelectedIndex = 0;
                    await Task.Delay(200);
                    await ValidateB2CL();
                }

                if (!ValidationFromUploadDropdown || ((lstUploadSchedules.Contains("B2CLA")) & ValidationFromUploadDropdown))
                {
                    ProgressPanel.progressText = "Validating B2CLA...";
                    ///Setting Selected Tab Index
                    selectedTabIndex = 4;
                    ///Setting Status on ParentMainTab(In-case any programer forget to set these values while programming)
                    TabB2CLOrB2CLAMain.SelectedIndex = 1;
                    await Task.Delay(200);
                    await ValidateB2CLA();
                    ///Reverting to original after validation
                    TabB2CLOrB2CLAMain.SelectedIndex = 0;
                }

                if (!ValidationFromUploadDropdown || ((lstUploadSchedules.Contains("EXP")) & ValidationFromUploadDropdown))
                {
                    ProgressPanel.progressText = "Validating Export...";
                    ///Setting Selected Tab Index
                    selectedTabIndex = 5;
                    ///Setting Status on ParentMainTab(In-case any programer forget to set these values while programming)
                    TabExportOrExport_AMain.SelectedIndex = 0;
                    await Task.Delay(200);
                    await ValidateExport();
                }

                if (!ValidationFromUploadDropdown || ((lstUploadSchedules.Contains("EXPA")) & ValidationFromUploadDropdown))
                {
                    ProgressPanel.progressText = "Validating ExportAmedment...";
                    ///Setting Selected Tab Index
                    selectedTabIndex = 5;
                    ///Setting Status on ParentMainTab(In-case any programer forget to set these values while programming)
                    TabExportOrExport_AMain.SelectedIndex = 1;
                    await Task.Delay(200);
                    await ValidateExportAmedment();
                    ///Reverting to original after validation
                    TabExportOrExport_AMain.SelectedIndex = 0;
                }

                if (!ValidationFromUploadDropdown || ((lstUploadSchedules.Contains("B2CS")) & ValidationFromUploadDropdown))
                {
                    ProgressPanel.progressText = "Validating B2CS...";
                    ///Setting Selected Tab Index
                    selectedTabIndex = 6;
                    ///Setting Status on ParentMainTab(In-case any programer forget to set these values while programming)
                    TabB2CSOrB2CSAMain.SelectedIndex = 0;
                    await Task.Delay(200);
                    await ValidateB2CS();
                }

                if (!ValidationFromUploadDropdown || ((lstUploadSchedules.Contains("B2CSA")) & ValidationFromUploadDropdown))
                {
                    ProgressPanel.progressText = "Validating B2CSA...";
                    ///Setting Selected Tab Index
                    selectedTabIndex = 6;
                    ///Setting Status on ParentMainTab(In-case any programer forget to set these values while programming)
                    TabB2CSOrB2CSAMain.SelectedIndex = 1;
                    await Task.Delay(200);
                    await ValidateB2CSA();
                    ///Reverting to original after validation
                    TabB2CSOrB2CSAMain.SelectedIndex = 0;
                }

                if (!ValidationFromUploadDropdown || ((lstUploadSchedules.Contains("CDNR")) & ValidationFromUploadDropdown))
                {
                    ProgressPanel.progressText = "Validating CDNR...";
                    ///Setting Selected Tab Index
                    selectedTabIndex = 8;
                    ///Setting Status on ParentMainTab(In-case any programer forget to set these values while programming)
                    TabCDNROrCDNRAMain.SelectedIndex = 0;
                    await Task.Delay(200);
                    await ValidateCDNR();
                }

                if (!ValidationFromUploadDropdown || ((lstUploadSchedules.Contains("CDNRA")) & ValidationFromUploadDropdown))
                {
                    ProgressPanel.progressText = "Validating CDNRA...";
                    ///Setting Selected Tab Index
                    selectedTabIndex = 8;
                    ///Setting Status on ParentMainTab(In-case any programer forget to set these values while programming)
                    TabCDNROrCDNRAMain.SelectedIndex = 1;
                    await Task.Delay(200);
                    await ValidateCDNRA();
                    ///Reverting to original after validation
                    TabCDNROrCDNRAMain.SelectedIndex = 0;
                }

                if (!ValidationFromUploadDropdown || ((lstUploadSchedules.Contains("CDNUR")) & ValidationFromUploadDropdown))
                {
                    ProgressPanel.progressText = "Validating CDNUR...";
                    ///Setting Selected Tab Index
                    selectedTabIndex = 9;
                    ///Setting Status on ParentMainTab(In-case any programer forget to set these values while programming)
                    TabCDNUROrCDNURAMain.SelectedIndex = 0;
                    await Task.Delay(200);
                    await ValidateCDNUR();
                }

                if (!ValidationFromUploadDropdown || ((lstUploadSchedules.Contains("CDNURA")) & ValidationFromUploadDropdown))
                {
                    ProgressPanel.progressText = "Validating CDNURA...";
                    ///Setting Selected Tab Index
                    selectedTabIndex = 9;
                    ///Setting Status on ParentMainTab(In-case any programer forget to set these values while programming)
                    TabCDNUROrCDNURAMain.SelectedIndex = 1;
                    await Task.Delay(200);
                    await ValidateCDNURA();
                    ///Reverting to original after validation
                    TabCDNUROrCDNURAMain.SelectedIndex = 0;
                }

                if (!ValidationFromUploadDropdown || ((lstUploadSchedules.Contains("AT")) & ValidationFromUploadDropdown))
                {
                    ProgressPanel.progressText = "Validating AT - AdvReceived...";
                    ///Setting Selected Tab Index
                    selectedTabIndex = 10;
                    ///Setting Status on ParentMainTab(In-case any programer forget to set these values while programming)
                    TabATorATAMain.SelectedIndex = 0;
                    await Task.Delay(200);
                    await ValidateAdvReceived();
                }

                if (!ValidationFromUploadDropdown || ((lstUploadSchedules.Contains("ATA")) & ValidationFromUploadDropdown))
                {
                    ProgressPanel.progressText = "Validating AT - AdvReceived Amedment...";
                    ///Setting Selected Tab Index
                    selectedTabIndex = 10;
                    ///Setting Status on ParentMainTab(In-case any programer forget to set these values while programming)
                    TabATorATAMain.SelectedIndex = 1;
                    await Task.Delay(200);
                    await ValidateAdvReceivedAmedment();
                    ///Reverting to original after validation
                    TabATorATAMain.SelectedIndex = 0;
                }

                if (!ValidationFromUploadDropdown || ((lstUploadSchedules.Contains("TXPD")) & ValidationFromUploadDropdown))
                {
                    ProgressPanel.progressText = "Validating TXPD - AdvAdjusted...";
                    ///Setting Selected Tab Index
                    selectedTabIndex = 11;
                    ///Setting Status on ParentMainTab(In-case any programer forget to set these values while programming)
                    TabTxpdOrTxpdaMain.SelectedIndex = 0;
                    await Task.Delay(200);
                    await ValidateAdvAdjusted();
                }

                if (!ValidationFromUploadDropdown || ((lstUploadSchedules.Contains("TXPDA")) & ValidationFromUploadDropdown))
                {
                    ProgressPanel.progressText = "Validating TXPD - AdvAdjusted Amedment...";
                    ///Setting Selected Tab Index
                    selectedTabIndex = 11;
                    ///Setting Status on ParentMainTab(In-case any programer forget to set these values while programming)
                    TabTxpdOrTxpdaMain.SelectedIndex = 1;
                    await Task.Delay(200);
                    await ValidateAdvAdjustedAmedment();
                    ///Reverting to original after validation
                    TabTxpdOrTxpdaMain.SelectedIndex = 0;
                }

                // HSN and Doc Issue have no inner amendment tab, so only selectedTabIndex is set.
                if (!ValidationFromUploadDropdown || ((lstUploadSchedules.Contains("HSN")) & ValidationFromUploadDropdown))
                {
                    ProgressPanel.progressText = "Validating HSN Summary...";
                    ///Setting Selected Tab Index
                    selectedTabIndex = 12;
                    await Task.Delay(200);
                    await ValidateHSN();
                }

                if (!ValidationFromUploadDropdown || ((lstUploadSchedules.Contains("DOC_ISSUE")) & ValidationFromUploadDropdown))
                {
                    ProgressPanel.progressText = "Validating Doc Issue...";
                    ///Setting Selected Tab Index
                    selectedTabIndex = 13;
                    await Task.Delay(200);
                    await ValidateDocIssue();
                }

                // The SUPECO, SUPECOA, ECOM and ECOMA schedules are only validated when the
                // corporate version is active and the ecom schedule is visible. Otherwise they are
                // skipped even if lstUploadSchedules names them.
                if (IsCorporateVersion)
                {
                    if (IsEcomScheduleVisible)
                    {
                        if (!ValidationFromUploadDropdown || ((lstUploadSchedules.Contains("SUPECO")) & ValidationFromUploadDropdown))
                        {
                            ProgressPanel.progressText = "Validating SUPECO...";
                            ///Setting Selected Tab Index
                            selectedTabIndex = 14;
                            ///Setting Status on ParentMainTab(In-case any programer forget to set these values while programming)
                            await Task.Delay(200);
                            //* SUPECO And SUPECOA
                            TabSUPECOorSUBECOAMain.SelectedIndex = 0;
                            /*      SUPECO
                             *          Collect Tax
                             *          Pay Tax
                             * - SUPECO
                             *          Collect Tax
                             *          Pay Tax
                             */
                            TabSubSUPECO.SelectedIndex = 0;//Tab SUPECO - Section-52 Tax Collected
                            // Each sub-tab is selected before its own validator runs. The sub-tab
                            // index has to match the validator that follows it: 0 for Section-52
                            // collected, 1 for Section-9(5) paid.
                            await ValidateSupecoCollectTaxSec52();
                            TabSubSUPECO.SelectedIndex = 1;//Tab SUPECO - Section-9(5) Tax Paid
                            await ValidateSupecoPayTaxSec9Of5();
                            ///Reverting to original after validation
                            TabSubSUPECO.SelectedIndex = 0;
                        }

                        if (!ValidationFromUploadDropdown || ((lstUploadSchedules.Contains("SUPECOA")) & ValidationFromUploadDropdown))
                        {
                            ProgressPanel.progressText = "Validating SUPECOA...";
                            ///Setting Selected Tab Index
                            selectedTabIndex = 14;
                            ///Setting Status on ParentMainTab(In-case any programer forget to set these values while programming)
                            await Task.Delay(200);
                            //* SUPECO And SUPECOA
                            TabSUPECOorSUBECOAMain.SelectedIndex = 1;
                            /*      SUPECOA
                             *          Collect Tax
                             *          Pay Tax
                             * - SUPECOA
                             *          Collect Tax
                             *          Pay Tax
                             */
                            TabSubSUPECOA.SelectedIndex = 0;//Tab SUPECOA - Section-52 Tax Collected
                            await ValidateSupecoaCollectTaxSec52();
                            TabSubSUPECOA.SelectedIndex = 1;//Tab SUPECOA - Section-9(5) Tax Paid
                            await ValidateSupecoaPayTaxSec9Of5();
                            ///Reverting to original after validation
                            TabSubSUPECOA.SelectedIndex = 0;
                            //* SUPECO And SUPECOA
                            TabSUPECOorSUBECOAMain.SelectedIndex = 0;
                        }

                        if (!ValidationFromUploadDropdown || ((lstUploadSchedules.Contains("ECOM")) & ValidationFromUploadDropdown))
                        {
                            ProgressPanel.progressText = "Validating ECOM B2B...";
                            ///Setting Selected Tab Index
                            selectedTabIndex = 15;
                            ///Setting Status on ParentMainTab(In-case any programer forget to set these values while programming)
                            TabEcomOrEcomAMain.SelectedIndex = 0;
                            /* ecom 
                             *      - B2B
                             *      - B2C
                             *      - URP2B
                             *      - URP2C
                             * 
                             * ecoma 
                             *      - B2B
                             *      - B2C
                             *      - URP2B
                             *      - URP2C
                             */
                            TabSubECOM.SelectedIndex = 0;//B2B
                            await Task.Delay(200);
                            // ECOM holds four sub-schedules, validated in sub-tab order: 0 B2B, 1
                            // B2C, 2 URP2B, 3 URP2C. Each one gets its own progress text and
                            // delay.
                            await ValidateEcomB2B();

                            TabSubECOM.SelectedIndex = 1;//B2C
                            ProgressPanel.progressText = "Validating ECOM B2C...";
                            await Task.Delay(200);
                            await ValidateEcomB2C();

                            TabSubECOM.SelectedIndex = 2;//URP2B
                            ProgressPanel.progressText = "Validating ECOM URP2B...";
                            await Task.Delay(200);
                            await ValidateEcomURP2B();

                            TabSubECOM.SelectedIndex = 3;//URP2C
                            ProgressPanel.progressText = "Validating ECOM URP2C...";
                            await Task.Delay(200);
                            await ValidateEcomURP2C();

                            ///Reverting to original after validation
                            TabSubECOM.SelectedIndex = 0;
                        }

                        if (!ValidationFromUploadDropdown || ((lstUploadSchedules.Contains("ECOMA")) & ValidationFromUploadDropdown))
                        {
                            ProgressPanel.progressText = "Validating ECOM B2BA...";
                            ///Setting Selected Tab Index
                            selectedTabIndex = 15;
                            ///Setting Status on ParentMainTab(In-case any programer forget to set these values while programming)
                            TabEcomOrEcomAMain.SelectedIndex = 1;
                            /* ecom 
                             *      - B2BA
                             *      - B2CA
                             *      - URP2BA
                             *      - URP2CA
                             * 
                             */
                            TabSubECOMA.SelectedIndex = 0;//B2BA
                            await Task.Delay(200);
                            // ECOMA follows the same order as ECOM, using amendment sub-tabs 0 to
                            // 3. At the end it resets both the sub-tab and the main ecom tab to 0.
                            await ValidateEcomB2BA();

                            TabSubECOMA.SelectedIndex = 1;//B2CA
                            ProgressPanel.progressText = "Validating ECOM B2CA...";
                            await Task.Delay(200);
                            await ValidateEcomB2CA();

                            TabSubECOMA.SelectedIndex = 2;//URP2BA
                            ProgressPanel.progressText = "Validating ECOM URP2BA...";
                            await Task.Delay(200);
                            await ValidateEcomURP2BA();

                            TabSubECOMA.SelectedIndex = 3;//URP2CA
                            ProgressPanel.progressText = "Validating ECOM URP2CA...";
                            await Task.Delay(200);
                            await ValidateEcomURP2CA();

                            ///Reverting to original after validation
                            TabSubECOMA.SelectedIndex = 0;
                            TabEcomOrEcomAMain.SelectedIndex = 0;
                        }
                    }
                }

                ///Setting Selected Tab Index
                selectedTabIndex = 17;
                // This is reached only when every selected schedule has run without throwing.
                blnDataValidationCompleted = true;
                #endregion
            }
            catch (Exception e)
            {
                // An exception here stops the remaining schedules. The error is logged, and
                // InProgress below is still reset.
                Logger.DBError(e, ProgressPanel);
            }
            InProgress = false;
        }
    }
}
