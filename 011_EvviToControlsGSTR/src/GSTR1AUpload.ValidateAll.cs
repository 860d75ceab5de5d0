/*
 * Validates the grids of every return schedule in this upload control, one schedule at a time, on
 * the UI thread. ValidateData first refuses to run when the return status mentions filing or
 * submission. Otherwise it clears the shared error list and serial counter and repaints every tab
 * header black. It then awaits each schedule's validator in a fixed order, after selecting the
 * matching outer tab and inner sub-tab and pausing briefly, and puts inner tabs back to index 0
 * afterwards. The InProgress and blnDataValidationCompleted fields report the state of the run to
 * the rest of the control, and exceptions are logged rather than rethrown.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Serialization;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using Syncfusion.UI.Xaml.Grid;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1AUpload.xaml
    /// </summary>
    public partial class GSTR1AUpload : ApiUCBase
    {
        /// <summary>
        /// Checks every schedule, or, with ValidationFromUploadDropdown true, only those whose
        /// codes are in lstUploadSchedules. For example, with the flag true and the list holding
        /// "B2B" and "HSN", only ValidateB2B and ValidateHSN run. With the flag false, all
        /// schedules run in the order below, and the SUPECO and ECOM ones also need the corporate
        /// and ecom conditions. The method does not throw; failures go to the logger.
        /// </summary>
        private async Task ValidateData(bool ValidationFromUploadDropdown = false)
        {
            // Set before the try so the busy state also covers the status check. It is cleared at
            // the bottom of the method, or inside the refusal branch before its early return.
            InProgress = true;
            ProgressPanel.progressText = "Validating Data...";
            try
            {
                // The flag reads false while a check is running. It is set back to true by the
                // refusal and normal completion, but stays false after an exception.
                blnDataValidationCompleted = false;
                // A null ReturnStatus makes both Contains calls yield null, and comparing with ==
                // true treats that as not filed, so validation proceeds.
                if (ReturnStatus?.Contains("Return Filed") == true || ReturnStatus?.Contains("Submitted") == true)
                {
                    MessageBox.Show("This Action not allowed as Return Status is " + ReturnStatus ?? "");
                    InProgress = false;
                    // The refusal counts as a finished run for this flag, even though no schedule
                    // was checked.
                    blnDataValidationCompleted = true;
                    return;
                }
                // Errors and their serial numbers start fresh on each run, so numbering restarts
                // at 1 rather than continuing from the previous validation.
                ValidationErrorList.Clear();
                ErrorSNo = 1;
                // Resets every schedule tab header, both outer and inner, to black before any
                // validator runs, so a colour set during an earlier run is not left behind.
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
                // Shown on every permitted run, before any validator starts. MessageBox.Show is
                // modal, so validation waits until the user dismisses it.
                MessageBox.Show("This will validate data only for those records for which software upload flag is not U i.e. Uploaded." +
                    " If it is invalid then it will mark the cell with red color." +
                    " Validation done are standard validation and validation as per schema." +
                    " GSTIN validation is only for structural validation and not for whether it exist or not.");
                // lstUploadSchedules is read only when the flag is true, because || stops as soon
                // as !ValidationFromUploadDropdown is true. The & between two bools then gives the
                // same result as && would. Every block below uses this same test with its own
                // schedule code.
                if (!ValidationFromUploadDropdown || (lstUploadSchedules.Contains("B2B") & ValidationFromUploadDropdown))
                {
                    // The progress text is replaced before each schedule, so the panel names the
                    // one currently being checked.
                    ProgressPanel.progressText = "Validating B2B...";
                    // Outer index 3 with inner index 0 puts the original B2B grid in view. The
                    // amendment block that follows uses the same outer index with inner index 1.
                    selectedTabIndex = 3;
                    TabB2BOrB2BAMain.SelectedIndex = 0;
                    // Awaiting the short delay lets the dispatcher process the tab switch and the
                    // new progress text, so both are shown before the validator starts.
                    await Task.Delay(200);
                    // Each validator is awaited, so schedules are checked one after another and
                    // never overlap on the shared error list and counter.
                    await ValidateB2B();
                }
                if (!ValidationFromUploadDropdown || (lstUploadSchedules.Contains("B2BA") & ValidationFromUploadDropdown))
                {
                    ProgressPanel.progressText = "Validating B2BA...";
                    selectedTabIndex = 3;
                    TabB2BOrB2BAMain.SelectedIndex = 1;
                    await Task.Delay(200);
                    await ValidateB2BA();
                    // The inner tab goes back to 0 after the amendment check, leaving the original
                    // schedule showing. The same reset follows every amendment block below.
                    TabB2BOrB2BAMain.SelectedIndex = 0;
                }
                if (!ValidationFromUploadDropdown || (lstUploadSchedules.Contains("B2CL") & ValidationFromUploadDropdown))
                {
                    ProgressPanel.progressText = "Validating B2CL...";
                    selectedTabIndex = 4;
                    TabB2CLOrB2CLAMain.SelectedIndex = 0;
                    await Task.Delay(200);
                    await ValidateB2CL();
                }
                if (!ValidationFromUploadDropdown || (lstUploadSchedules.Contains("B2CLA") & ValidationFromUploadDropdown))
                {
                    ProgressPanel.progressText = "Validating B2CLA...";
                    selectedTabIndex = 4;
                    TabB2CLOrB2CLAMain.SelectedIndex = 1;
                    await Task.Delay(200);
                    await ValidateB2CLA();
                    TabB2CLOrB2CLAMain.SelectedIndex = 0;
                }
                if (!ValidationFromUploadDropdown || (lstUploadSchedules.Contains("EXP") & ValidationFromUploadDropdown))
                {
                    ProgressPanel.progressText = "Validating Export...";
                    // Outer indices rise from 3 to 15 in the order the schedules are checked.
                    // Index 7 is not used, and the jump goes straight from B2CS at 6 to CDNR at 8.
                    selectedTabIndex = 5;
                    TabExportOrExport_AMain.SelectedIndex = 0;
                    await Task.Delay(200);
                    await ValidateExport();
                }
                if (!ValidationFromUploadDropdown || (lstUploadSchedules.Contains("EXPA") & ValidationFromUploadDropdown))
                {
                    ProgressPanel.progressText = "Validating ExportAmedment...";
                    selectedTabIndex = 5;
                    TabExportOrExport_AMain.SelectedIndex = 1;
                    await Task.Delay(200);
                    await ValidateExportAmedment();
                    TabExportOrExport_AMain.SelectedIndex = 0;
                }
                if (!ValidationFromUploadDropdown || (lstUploadSchedules.Contains("B2CS") & ValidationFromUploadDropdown))
                {
                    ProgressPanel.progressText = "Validating B2CS...";
                    selectedTabIndex = 6;
                    TabB2CSOrB2CSAMain.SelectedIndex = 0;
                    await Task.Delay(200);
                    await ValidateB2CS();
                }
                if (!ValidationFromUploadDropdown || (lstUploadSchedules.Contains("B2CSA") & ValidationFromUploadDropdown))
                {
                    ProgressPanel.progressText = "Validating B2CSA...";
                    selectedTabIndex = 6;
                    TabB2CSOrB2CSAMain.SelectedIndex = 1;
                    await Task.Delay(200);
                    await ValidateB2CSA();
                    TabB2CSOrB2CSAMain.SelectedIndex = 0;
                }
                if (!ValidationFromUploadDropdown || (lstUploadSchedules.Contains("CDNR") & ValidationFromUploadDropdown))
                {
                    ProgressPanel.progressText = "Validating CDNR...";
                    selectedTabIndex = 8;
                    TabCDNROrCDNRAMain.SelectedIndex = 0;
                    await Task.Delay(200);
                    await ValidateCDNR();
                }
                if (!ValidationFromUploadDropdown || (lstUploadSchedules.Contains("CDNRA") & ValidationFromUploadDropdown))
                {
                    ProgressPanel.progressText = "Validating CDNRA...";
                    selectedTabIndex = 8;
                    TabCDNROrCDNRAMain.SelectedIndex = 1;
                    await Task.Delay(200);
                    await ValidateCDNRA();
                    TabCDNROrCDNRAMain.SelectedIndex = 0;
                }
                if (!ValidationFromUploadDropdown || (lstUploadSchedules.Contains("CDNUR") & ValidationFromUploadDropdown))
                {
                    ProgressPanel.progressText = "Validating CDNUR...";
                    selectedTabIndex = 9;
                    TabCDNUROrCDNURAMain.SelectedIndex = 0;
                    await Task.Delay(200);
                    await ValidateCDNUR();
                }
                if (!ValidationFromUploadDropdown || (lstUploadSchedules.Contains("CDNURA") & ValidationFromUploadDropdown))
                {
                    ProgressPanel.progressText = "Validating CDNURA...";
                    selectedTabIndex = 9;
                    TabCDNUROrCDNURAMain.SelectedIndex = 1;
                    await Task.Delay(200);
                    await ValidateCDNURA();
                    TabCDNUROrCDNURAMain.SelectedIndex = 0;
                }
                if (!ValidationFromUploadDropdown || (lstUploadSchedules.Contains("AT") & ValidationFromUploadDropdown))
                {
                    ProgressPanel.progressText = "Validating AT - AdvReceived...";
                    selectedTabIndex = 10;
                    TabATorATAMain.SelectedIndex = 0;
                    await Task.Delay(200);
                    await ValidateAdvReceived();
                }
                if (!ValidationFromUploadDropdown || (lstUploadSchedules.Contains("ATA") & ValidationFromUploadDropdown))
                {
                    ProgressPanel.progressText = "Validating AT - AdvReceived Amedment...";
                    selectedTabIndex = 10;
                    TabATorATAMain.SelectedIndex = 1;
                    await Task.Delay(200);
                    await ValidateAdvReceivedAmedment();
                    TabATorATAMain.SelectedIndex = 0;
                }
                if (!ValidationFromUploadDropdown || (lstUploadSchedules.Contains("TXPD") & ValidationFromUploadDropdown))
                {
                    ProgressPanel.progressText = "Validating TXPD - AdvAdjusted...";
                    selectedTabIndex = 11;
                    TabTxpdOrTxpdaMain.SelectedIndex = 0;
                    await Task.Delay(200);
                    await ValidateAdvAdjusted();
                }
                if (!ValidationFromUploadDropdown || (lstUploadSchedules.Contains("TXPDA") & ValidationFromUploadDropdown))
                {
                    ProgressPanel.progressText = "Validating TXPD - AdvAdjusted Amedment...";
                    selectedTabIndex = 11;
                    TabTxpdOrTxpdaMain.SelectedIndex = 1;
                    await Task.Delay(200);
                    await ValidateAdvAdjustedAmedment();
                    TabTxpdOrTxpdaMain.SelectedIndex = 0;
                }
                // HSN and Doc Issue have no amendment pair, so only the outer index is set.
                // TabHSNB2B and TabHSNB2C are recoloured above but are not selected here.
                if (!ValidationFromUploadDropdown || (lstUploadSchedules.Contains("HSN") & ValidationFromUploadDropdown))
                {
                    ProgressPanel.progressText = "Validating HSN Summary...";
                    selectedTabIndex = 12;
                    await Task.Delay(200);
                    await ValidateHSN();
                }
                if (!ValidationFromUploadDropdown || (lstUploadSchedules.Contains("DOC_ISSUE") & ValidationFromUploadDropdown))
                {
                    ProgressPanel.progressText = "Validating Doc Issue...";
                    selectedTabIndex = 13;
                    await Task.Delay(200);
                    await ValidateDocIssue();
                }
                // SUPECO, SUPECOA, ECOM and ECOMA run only when both conditions hold, even if the
                // upload dropdown put their codes in lstUploadSchedules.
                if (IsCorporateVersion && IsEcomScheduleVisible)
                {                    
                    if (!ValidationFromUploadDropdown || (lstUploadSchedules.Contains("SUPECO") & ValidationFromUploadDropdown))
                    {
                        ProgressPanel.progressText = "Validating SUPECO...";
                        selectedTabIndex = 14;
                        // Here the delay comes before the inner tabs are switched, unlike the
                        // blocks above. The sub-tab changes therefore get no pause of their own
                        // before ValidateSupecoCollectTaxSec52 starts.
                        await Task.Delay(200);
                        TabSUPECOorSUBECOAMain.SelectedIndex = 0;
                        TabSubSUPECO.SelectedIndex = 0;
                        // One schedule code covers two validators, each run with its own sub-tab
                        // selected: 0, then 1, then back to 0.
                        await ValidateSupecoCollectTaxSec52();
                        TabSubSUPECO.SelectedIndex = 1;
                        await ValidateSupecoPayTaxSec9Of5();
                        TabSubSUPECO.SelectedIndex = 0;
                    }
                    if (!ValidationFromUploadDropdown || (lstUploadSchedules.Contains("SUPECOA") & ValidationFromUploadDropdown))
                    {
                        ProgressPanel.progressText = "Validating SUPECOA...";
                        selectedTabIndex = 14;
                        await Task.Delay(200);
                        TabSUPECOorSUBECOAMain.SelectedIndex = 1;
                        TabSubSUPECOA.SelectedIndex = 0;
                        await ValidateSupecoaCollectTaxSec52();
                        TabSubSUPECOA.SelectedIndex = 1;
                        await ValidateSupecoaPayTaxSec9Of5();
                        TabSubSUPECOA.SelectedIndex = 0;
                        // Both the inner and the outer SUPECO tabs are reset, so the original
                        // SUPECO view is left showing.
                        TabSUPECOorSUBECOAMain.SelectedIndex = 0;
                    }
                    // One ECOM code drives four validators in turn. Before each, its sub-tab (0 to
                    // 3) is selected, the progress text is updated and a 200 ms pause is taken, so
                    // the four checks alone add at least 800 ms.
                    if (!ValidationFromUploadDropdown || (lstUploadSchedules.Contains("ECOM") & ValidationFromUploadDropdown))
                    {
                        ProgressPanel.progressText = "Validating ECOM B2B...";
                        selectedTabIndex = 15;
                        TabEcomOrEcomAMain.SelectedIndex = 0;
                        TabSubECOM.SelectedIndex = 0;
                        await Task.Delay(200);
                        await ValidateEcomB2B();
                        TabSubECOM.SelectedIndex = 1;
                        ProgressPanel.progressText = "Validating ECOM B2C...";
                        await Task.Delay(200);
                        await ValidateEcomB2C();
                        TabSubECOM.SelectedIndex = 2;
                        ProgressPanel.progressText = "Validating ECOM URP2B...";
                        await Task.Delay(200);
                        await ValidateEcomURP2B();
                        TabSubECOM.SelectedIndex = 3;
                        ProgressPanel.progressText = "Validating ECOM URP2C...";
                        await Task.Delay(200);
                        await ValidateEcomURP2C();
                        TabSubECOM.SelectedIndex = 0;
                    }
                    if (!ValidationFromUploadDropdown || (lstUploadSchedules.Contains("ECOMA") & ValidationFromUploadDropdown))
                    {
                        ProgressPanel.progressText = "Validating ECOM B2BA...";
                        selectedTabIndex = 15;
                        TabEcomOrEcomAMain.SelectedIndex = 1;
                        TabSubECOMA.SelectedIndex = 0;
                        await Task.Delay(200);
                        await ValidateEcomB2BA();
                        TabSubECOMA.SelectedIndex = 1;
                        ProgressPanel.progressText = "Validating ECOM B2CA...";
                        await Task.Delay(200);
                        await ValidateEcomB2CA();
                        TabSubECOMA.SelectedIndex = 2;
                        ProgressPanel.progressText = "Validating ECOM URP2BA...";
                        await Task.Delay(200);
                        await ValidateEcomURP2BA();
                        TabSubECOMA.SelectedIndex = 3;
                        ProgressPanel.progressText = "Validating ECOM URP2CA...";
                        await Task.Delay(200);
                        await ValidateEcomURP2CA();
                        TabSubECOMA.SelectedIndex = 0;
                        // Both the inner and the outer ECOM tabs are reset after the amendment
                        // checks, leaving the original ECOM view showing.
                        TabEcomOrEcomAMain.SelectedIndex = 0;
                    }

                }
                // Reached only when no validator threw. The outer selection moves to index 17 and
                // the run is marked complete.
                selectedTabIndex = 17;
                blnDataValidationCompleted = true;
            }
            catch (Exception ex)
            {
                // An exception from any validator ends the run at that schedule, and every later
                // schedule is skipped. It is logged with the progress panel rather than rethrown.
                Logger.DBError(ex, this.ProgressPanel);
            }
            // Reached after success and after a caught exception. The refusal branch clears the
            // flag itself before returning early.
            InProgress = false;
        }
    }
}
