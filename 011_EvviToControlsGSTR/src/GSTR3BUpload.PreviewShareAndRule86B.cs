/*
 * Code-behind for the GSTR-3B upload control. It fetches the portal's auto-filled 3B figures and
 * builds a system-generated 3B preview, choosing the template from the financial year, the
 * selected month and whether any stored auto-populated row is split by quarter. It also raises a
 * WhatsApp message event once a return has been filed, and opens reference documents. Ticking Rule
 * 86B re-runs the automatic set-off. The handlers share the control's state: Month, FY,
 * FilingPeriod, TaxPayerID, ViewMode and ReturnAckNo.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.GSTR3B;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR3BUpload.xaml
    /// </summary>
    public partial class GSTR3BUpload : ApiUCBase
    {
        /// <summary>
        /// Fetches the auto-filled figures for one GSTIN and return period: the liability and ITC
        /// the portal calculates (GetGstr3BAutoPopulateDetails); failures come back in the returned
        /// transaction object.
        /// </summary>
        public async Task<TxnRespWithObj<Gstr3BAutoPopulationDtls>> GetGstr3BAutoFillDataAsync(APISession ApiSession, string GSTIN, string ReturnPeriod)
        {
            // Only passes the arguments on, in a different order (GSTIN, session, period);
            // whatever the call returns, including a failure, goes back to the caller unchanged.
            return await GetGstr3BAutoPopulateDetails(GSTIN, ApiSession, ReturnPeriod);
        }
        /// <summary>
        /// Being async void, this handler must catch its own exceptions; the try block below does
        /// this, so preview failures are logged instead of escaping to the dispatcher.
        /// </summary>
        private async void btnPreviewSystemGenerated3B_Click(object sender, RoutedEventArgs e)
        {
            // Month code "00" is refused, as the message says it stands for All; a preview covers
            // one month only.
            if (Month == "00")
            {
                MessageBox.Show("Select the Return Month other than All");
                return;
            }
            try
            {
                #region Decide when to use quarterly details and when not

                // Reads the saved 3B for this client, filing period and view mode, with its
                // auto-population details loaded eagerly. If nothing is saved, the
                // null-conditional chain leaves the quarterly flag false and the monthly layout is
                // used.
                var Gstr3B = DatabaseContext.dbGstr3B.Include(s => s.Gstr3BAutoPopulationDetails).Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.ViewMode == ViewMode).FirstOrDefault();
                var Gstr3BAutoPopulationDetails = Gstr3B?.Gstr3BAutoPopulationDetails?.FirstOrDefault();
                bool IsQuarterlyDetailsPresent = false;

                // A row counts as quarterly when its PointNo contains a hyphen. The sections are
                // checked in order, and the first section that has such a row sets the flag.
                if ((Gstr3BAutoPopulationDetails?.DetailsOfOutSupplyOtherThanZeroNilExempt?.Where(x => x.PointNo.Contains("-"))?.Count() ?? 0) > 0)
                {
                    IsQuarterlyDetailsPresent = true;
                }
                else if ((Gstr3BAutoPopulationDetails?.DetailsOfInwardSupplyLiableToRevCharge?.Where(x => x.PointNo.Contains("-"))?.Count() ?? 0) > 0)
                {
                    IsQuarterlyDetailsPresent = true;
                }
                else if ((Gstr3BAutoPopulationDetails?.DetailsOfNonGstOutSupply?.Where(x => x.PointNo.Contains("-"))?.Count() ?? 0) > 0)
                {
                    IsQuarterlyDetailsPresent = true;
                }
                else if ((Gstr3BAutoPopulationDetails?.DetailsOfNilRatedExempted?.Where(x => x.PointNo.Contains("-"))?.Count() ?? 0) > 0)
                {
                    IsQuarterlyDetailsPresent = true;
                }
                else if ((Gstr3BAutoPopulationDetails?.DetailsOfZeroRated?.Where(x => x.PointNo.Contains("-"))?.Count() ?? 0) > 0)
                {
                    IsQuarterlyDetailsPresent = true;
                }
                else if ((Gstr3BAutoPopulationDetails?.DetailsEligibleItcAllOtherItc?.Where(x => x.PointNo.Contains("-"))?.Count() ?? 0) > 0){
                    IsQuarterlyDetailsPresent = true;
                }
                else if ((Gstr3BAutoPopulationDetails?.DetailsEligibleItcInSupplyLiableToRevCharge
                    ?.Where(x => x.PointNo.Contains("-"))?.Count() ?? 0) > 0)
                {
                    IsQuarterlyDetailsPresent = true;
                }
                else if ((Gstr3BAutoPopulationDetails?.DetailsEligibleItcReversedOther?.Where(x => x.PointNo.Contains("-"))?.Count() ?? 0) > 0)
                {
                    IsQuarterlyDetailsPresent = true;
                }
                else if ((Gstr3BAutoPopulationDetails?.DetailsOfInterStateSupplyToUnRegisteredPerson?.Where(x => x.PointNo.Contains("-"))?.Count() ?? 0) > 0)
                {
                    IsQuarterlyDetailsPresent = true;
                }
                else if ((Gstr3BAutoPopulationDetails?.DetailsOfInterStateSupplyToComposition?.Where(x => x.PointNo.Contains("-"))?.Count() ?? 0) > 0)
                {
                    IsQuarterlyDetailsPresent = true;
                }
                #endregion Decide when to use quarterly details and when not

                // The first four characters of FY are parsed as the start year, e.g. "2025-26"
                // gives 2025. The branches are tested top-down and the first match wins, so the
                // order of these conditions decides which template each year gets.
                if (Convert.ToInt32(FY.Substring(0, 4)) >= 2025)
                {
                    if (IsQuarterlyDetailsPresent)
                    {
                        // Only FY 2025 onwards passes explicit template paths, relative to the
                        // working directory; the other branches use each method's default
                        // template.
                        await PopulatedSystemGenerated3BQuarterlyJan2023Onwards("Templates\\GSTR3B-System-Generated-Quarterly-2025-2026.docx");
                    }
                    else
                    {
                        await PopulatedSystemGenerated3BJan2024Onwards("Templates\\GSTR3B-System-Generated-2025-2026.docx");
                    }
                }
                else if (Convert.ToInt32(FY.Substring(0, 4)) == 2023 && (Month == "01" || Month == "02" || Month == "03"))
                {
                    if(IsQuarterlyDetailsPresent)
                    {
                        await PopulatedSystemGenerated3BQuarterlyJan2023Onwards();
                    }
                    else
                    {
                        await PopulatedSystemGenerated3BJan2024Onwards();
                    }
                }
                else if (Convert.ToInt32(FY.Substring(0, 4)) >= 2024)
                {
                    if (IsQuarterlyDetailsPresent)
                    {
                        await PopulatedSystemGenerated3BQuarterlyJan2023Onwards();
                    }
                    else
                    {
                        await PopulatedSystemGenerated3BJan2024Onwards();
                    }
                }
                else if (Convert.ToInt32(FY.Substring(0, 4)) == 2022 && (Month == "01" || Month == "02" || Month == "03"))
                {
                    if (IsQuarterlyDetailsPresent)
                    {
                        await PopulatedSystemGenerated3BQuarterlyJan2023Onwards();
                    }
                    else
                    {
                        await PopulatedSystemGenerated3BJan2023Onwards();
                    }
                }
                else if (Convert.ToInt32(FY.Substring(0, 4)) >= 2023)
                {
                    if (IsQuarterlyDetailsPresent)
                    {
                        await PopulatedSystemGenerated3BQuarterlyJan2023Onwards();
                    }
                    else
                    {
                        await PopulatedSystemGenerated3BJan2023Onwards();
                    }
                }
                else
                {
                    // Covers start years before 2023, except FY 2022 months 01–03.
                    await PopulatedSystemGenerated3B();
                }
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Builds a filing confirmation text and passes it to whoever handles SendWhatsApp; it does
        /// not send anything itself.
        /// </summary>
        private void btnSendWhatsApp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Month == "00")
                {
                    MessageBox.Show("Select the Return Month other than All");
                    return;
                }
                // An empty acknowledgement number is treated as not filed, so no message is
                // raised.
                if (string.IsNullOrEmpty(this.ReturnAckNo))
                {
                    MessageBox.Show("Return Not Filed");
                    return;
                }

                // Copied into a local before the lambda below uses it.
                string monthToSearch = Month;

                // Looks up the month's display name from its code in the same list that contains
                // the All entry.
                string ReturnMonth = SharedLists.MonthListWithAll.Where(x => x.Code == monthToSearch).FirstOrDefault().Name;
                // The null-conditional invoke does nothing when no handler is subscribed. The
                // period text uses FilingPeriod from its third character on.
                this.SendWhatsApp?.Invoke(sender, new CiEntitySendWhatsAppMsgEventArgs()
                {
                    base64data = "",
                    WhatsAppMsgText =
                    $"Dear {TaxPayerName} ({GSTIN}) , " +
                    $"Your GSTR-3B for {ReturnMonth}-{FilingPeriod.Substring(2)} has been filed on {ReturnDate} with ARN {ReturnAckNo} "
                });
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }


        }

        /// <summary>
        /// Opens the Rule 86B notes document through Process.Start; if that fails, the error is
        /// only logged.
        /// </summary>
        private void btnNotesRule86B_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Diagnostics.ProcessStartInfo processStartInfo = new System.Diagnostics.ProcessStartInfo("https://products.vendor.example/Temp/GST%20Rule%2086B.pdf");
                System.Diagnostics.Process.Start(processStartInfo);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// Toggling Rule 86B re-runs the automatic set-off so the figures reflect the new setting.
        /// It passes null event arguments, so btnAutoSetOffWithAPI_Click must not read its event
        /// arguments.
        /// </summary>
        private void chkRule86B_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                    btnAutoSetOffWithAPI_Click(sender, null);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Opens the portal advisory on the GSTR-3B label change; errors are logged and the UI
        /// carries on.
        /// </summary>
        private void btnViewGstr3BChanges_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Diagnostics.ProcessStartInfo processStartInfo = new System.Diagnostics.ProcessStartInfo("https://tutorial.gst.gov.in/downloads/news/advisory_of_label_change_in_GSTR_3B_02_09_2022.pdf");
                System.Diagnostics.Process.Start(processStartInfo);
            }
            catch (Exception ex) { 
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Opens the PMT-09 user manual from the portal tutorial site; a failure to launch is only
        /// logged.
        /// </summary>
        private void btnPMT09UserManual_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Diagnostics.ProcessStartInfo processStartInfo = new System.Diagnostics.ProcessStartInfo("https://tutorial.gst.gov.in/userguide/ledgers/index.htm#t=Manual_pmt09.htm");
                System.Diagnostics.Process.Start(processStartInfo);
            }
            catch (Exception ex) { 
                Logger.Error(ex);
            }
        }


    }
}
