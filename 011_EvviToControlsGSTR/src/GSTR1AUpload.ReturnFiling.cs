/*
 * Files a GSTR-1A return from the upload control. The File Return handler checks the month,
 * signing details, filed status and the downloaded summary. It then compares each section's record
 * count in that summary with the distinct rows in the stored "Download Data" record, and only then
 * asks the user to confirm. On confirmation it fetches the summary payload, files it with the
 * chosen sign type, stores the acknowledgement number and raises FileGstr1ADataCompleted. The file
 * also merges cells in the summary grid, limits typing in HSN Description cells, and saves data
 * and status before validation, all through state shared on the partial class.
 */
using Microsoft.Win32;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Data;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EvviTo.API;
using EvviTo.Core;
using static EvviTo.API.GSTR1AAPI;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1AUpload : ApiUCBase
    {
        /// <summary>
        /// Each check ends with a message and a return, and an exception in the checks is logged
        /// and also stops the handler, so the confirmation dialog is reached only when every check
        /// passes.
        /// </summary>
        private async void btnGSTR1Return_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Going by the message, Month "00" is the All option, which covers no single
                // filing period.
                if (Month == "00")
                {
                    MessageBox.Show("Select Return Filing Month other than All.");
                    return;
                }

                // The OTP is required only for EVC; for any other SignType an empty EVCOTP passes
                // this check.
                if (SignType == "EVC" && String.IsNullOrEmpty(EVCOTP))
                {
                    MessageBox.Show("EVC OTP Not provided. Please click on Get EVC OTP and enter EVC OTP and then click on File Return");
                    return;
                }

                if (String.IsNullOrEmpty(SignID))
                {
                    MessageBox.Show("PAN of Authorize Person Not given. Please provide the PAN and then try");
                    return;
                }

                // A null ReturnStatus counts as not filed; the status set after a successful
                // filing further down blocks a second attempt.
                if (ReturnStatus?.Contains("Return Filed") ?? false)
                {
                    MessageBox.Show("You can not File Return as it is already Filed for the selected period.");
                    return;
                }


                if (DataSourceReturn == null)
                {
                    MessageBox.Show("Download Summary Not Present. First Download Summary and check and then File Return.");
                    return;
                }

                if (DataSourceReturn.Gstr1Summaries == null)
                {
                    MessageBox.Show("Download Summary Not Present. First Download Summary and check and then File Return.");
                    return;
                }

                Gstr1Return.Gstr1Summary R1Summary = DataSourceReturn.Gstr1Summaries.FirstOrDefault();
                // R1Summary is null when the summary list is empty; the count checks below are
                // then skipped.
                Gstr1Return.Gstr1Summary.SectionSummary B2BSummary = R1Summary?.SectionSummaries?.FirstOrDefault(x => x.SectionName.ToLower() == "b2b");

                // Loads the first stored row for this client, form GSTR1A, view mode "Download
                // Data" and period; when none exists every database count below becomes 0.
                var gstr1data = await DatabaseContext.dbGstr1.Where(x => x.ClientId == TaxPayerID && x.FormName == "GSTR1A" && x.ViewMode == "Download Data" && x.FilingPeriod == FilingPeriod).FirstOrDefaultAsync();
                // Counts distinct invoices over the five projected fields, skipping rows whose
                // CTIN, value and number are all null; for example three rows, two of them
                // identical in all five fields, give 2.
                int dbB2BCount = gstr1data?.B2BInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)?.Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS })
                    ?.Distinct()?.Count() ?? 0;
                if (R1Summary != null)
                {


                    // In the corporate version the section checks run only when B2B data was
                    // downloaded; otherwise they always run.
                    if (IsCorporateVersion == false || dbB2BCount > 0)
                    {
                        // A summary without a "b2b" section skips this check; section names are
                        // matched in lower case.
                        if (B2BSummary != null && dbB2BCount != B2BSummary.TotalRecordCount)
                        {
                            MessageBox.Show("B2B Invoice count in Download Summary not matching with Downloaded Data B2B Invoice Count. Generate Latest Summary using Proceed to File and again download summary after that try to File Return.");
                            return;
                        }

                        Gstr1Return.Gstr1Summary.SectionSummary B2CSSummary = R1Summary.SectionSummaries.FirstOrDefault(x => x.SectionName.ToLower() == "b2cs");
                        // Rows flagged R or D are left out; a kept row needs POS and supply type
                        // together, or a rate, or a taxable value.
                        int dbB2CSCount = gstr1data?.B2CS?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && ((x.POS != null && x.SupplyType != null) || x.Rate != null || x.TaxableValue != null))?.Select(x => new { x.POS, x.SupplyType, x.Rate, x.TaxableValue })?.Distinct()?.Count() ?? 0;
                        if (B2CSSummary != null && B2CSSummary.TotalRecordCount != dbB2CSCount)
                        {
                            MessageBox.Show("B2CS Record count in Download Summary not matching with Downloaded Data B2CS Record Count. Generate Latest Summary using Proceed to File and again download summary after that try to File Return.");
                            return;
                        }


                        // Picks split HSN sections (hsn_b2b, hsn_b2c) over the single "hsn"
                        // section when the FY start year is after 2024, the period is not 042025
                        // and the flag is set, or when the ASP name contains SANDBOX and the FY is
                        // 2023-2024 outside months 04 to 06 or starts after 2023. Example: FY
                        // "2025-2026", period "052025", flag set gives split; period "042025"
                        // outside sandbox gives single. A non-numeric FY start makes Convert
                        // throw, which is logged and stops filing.
                        if ((Convert.ToInt16(FY.Substring(0, 4)) > 2024 && FilingPeriod != "042025" && IsHSNBifurcationInR1andR1AImplementedInProduction) ||
                            (GstSession != null && GstSession.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true &&
                            ((FY == "2023-2024" && Month != "04" && Month != "05" && Month != "06") || Convert.ToInt16(FY.Substring(0, 4)) > 2023)))
                        {
                            Gstr1Return.Gstr1Summary.SectionSummary hsnB2BSummary = R1Summary.SectionSummaries.FirstOrDefault(x => x.SectionName.ToLower() == "hsn_b2b");
                            // Here an empty HsnSac counts as absent, and the distinct key is unit,
                            // quantity, HSN, taxable value and rate.
                            int dbHsnB2BCount = gstr1data?.HsnB2BSummary?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.TotalValue != null || x.Quantity != null || !String.IsNullOrEmpty(x.HsnSac) || x.TaxableValue != null))?.
                                Select(x => new { x.UnitOfMeasure, x.Quantity, x.HsnSac, x.TaxableValue, x.Rate })?.Distinct()?.Count() ?? 0;
                            if (hsnB2BSummary != null && hsnB2BSummary.TotalRecordCount != dbHsnB2BCount)
                            {
                                MessageBox.Show("HSN B2B Summary Record count in Download Summary not matching with Downloaded Data HSN B2B Summary Record Count. Generate Latest Summary using Proceed to File and again download summary after that try to File Return.");
                                return;
                            }

                            Gstr1Return.Gstr1Summary.SectionSummary hsnB2CSummary = R1Summary.SectionSummaries.FirstOrDefault(x => x.SectionName.ToLower() == "hsn_b2c");
                            // The B2C key differs from the B2B one: it uses total value and
                            // description instead of unit and rate.
                            int dbHsnB2CCount = gstr1data?.HsnB2CSummary?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null))?.
                                Select(x => new { x.TotalValue, x.Quantity, x.HsnSac, x.Description, x.TaxableValue })?.Distinct()?.Count() ?? 0;
                            if (hsnB2CSummary != null && hsnB2CSummary.TotalRecordCount != dbHsnB2CCount)
                            {
                                MessageBox.Show("HSN B2C Summary Record count in Download Summary not matching with Downloaded Data HSN B2C Summary Record Count. Generate Latest Summary using Proceed to File and again download summary after that try to File Return.");
                                return;
                            }
                        }
                        else
                        {
                            Gstr1Return.Gstr1Summary.SectionSummary hsnSummary = R1Summary.SectionSummaries.FirstOrDefault(x => x.SectionName.ToLower() == "hsn");
                            int dbHsnCount = gstr1data?.HsnSac?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null))?.Select(x => new { x.TotalValue, x.Quantity, x.HsnSac, x.Description, x.TaxableValue })?.Distinct()?.Count() ?? 0;
                            if (hsnSummary != null && hsnSummary.TotalRecordCount != dbHsnCount)
                            {
                                MessageBox.Show("HSN Summary Record count in Download Summary not matching with Downloaded Data HSN Summary Record Count. Generate Latest Summary using Proceed to File and again download summary after that try to File Return.");
                                return;
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Returning here keeps the confirmation dialog from showing after a failed check.
                Logger.DBError(ex, ProgressPanel);
                return;
            }


            // Runs only when the checks above passed; an early return from a failed check or an
            // error in the checks stops filing.
            if (MessageBox.Show("It is recommended to check the downloaded summary before Filing the Return using DSC / EVC. Do you want to File Return?",
                    "File Return with DSC / EVC", MessageBoxButton.YesNo, MessageBoxImage.Question)
                            == MessageBoxResult.Yes)
            {
                try
                {
                    // InProgress is cleared both after a response and again at the end, so it ends
                    // false even when filing throws.
                    InProgress = true;

                    ProgressPanel.progressText = "Compiling Data...";
                    TxnRespWithRefAck response = await FileGSTR1ASummaryWithPayloadAsync(GstSession, FilingPeriod);

                    // An empty acknowledgement leaves ReturnStatus unchanged, while the outcome
                    // text is still shown on the panel.
                    ReturnAckNo = response.RefOrAckNo;
                    if (!String.IsNullOrEmpty(ReturnAckNo))
                    {
                        ReturnStatus = "Return Filed (Read Only)";
                    }
                    ProgressPanel.apiLastAction = response.TxnOutcome;
                    InProgress = false;
                    // Subscribers get the response whether or not an acknowledgement number came
                    // back.
                    FileGstr1ADataCompleted?.Invoke(this, response);

                }
                catch (Exception ex)
                {
                    // API errors are only logged; the InProgress reset after this block still
                    // runs.
                    Logger.APIError(ex, ProgressPanel);
                }

            }
            InProgress = false;
        }

        /// <summary>
        /// Works in two steps: it fetches the summary payload for GSTIN and the FilingPeriod
        /// property, then files it for the ReturnPeriod argument with the sign details and OTP.
        /// Filing happens only on a successful fetch with a non-empty payload. Otherwise it returns
        /// the fetch outcome with an empty RefOrAckNo, so a successful fetch with an empty payload
        /// yields IsSuccess true and no acknowledgement.
        /// </summary>
        public async Task<TxnRespWithRefAck> FileGSTR1ASummaryWithPayloadAsync(APISession ApiSession, string ReturnPeriod)
        {
            string Gstr1Payload = "";
            ProgressPanel.progressText = "Converting Response....";
            TxnRespWithPayload txnResp = await GSTR1AAPI.GetGstr1ASummaryPayloadAsync(ApiSession, GSTIN, FilingPeriod, LogUploadDownloadJson, "S");

            if (txnResp.IsSuccess && !String.IsNullOrEmpty(txnResp.ResponsePayload))
            {
                Gstr1Payload = txnResp.ResponsePayload;
                ProgressPanel.progressText = "Communicating with server...";
                return await GSTR1AAPI.FileGstr1AWithPayloadAsync(ApiSession, ReturnPeriod, Gstr1Payload, SignType, SignID, LogUploadDownloadJson, EVCOTP);
            }
            return new TxnRespWithRefAck() { IsSuccess = txnResp.IsSuccess, RefOrAckNo = "", TxnOutcome = txnResp.TxnOutcome };
        }

        /// <summary>
        /// When download data is shown, merges column 0 over pairs of rows: each odd row r is
        /// covered together with r+1, so row 1 spans rows 1–2 and row 3 spans rows 3–4. Header
        /// cells with index -1 are ignored.
        /// </summary>
        private void sfSummary_QueryCoveredRange(object sender, GridQueryCoveredRangeEventArgs e)
        {
            try
            {
                if (DownloadDataPresent)
                {
                    if (e.RowColumnIndex.ColumnIndex == -1 || e.RowColumnIndex.RowIndex == -1)
                        return;

                    if (e.RowColumnIndex.ColumnIndex == 0)
                    {
                        if (e.RowColumnIndex.RowIndex % 2 > 0)
                        {
                            e.Range = new CoveredCellInfo(0, 0, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex + 1);
                            e.Handled = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Limits typing in the Description column of HSN rows by checking the editor's text length
        /// before each input. At 30 characters a keystroke is still accepted, giving 31, and from
        /// 31 on typed text is rejected.
        /// </summary>
        private void GridPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                SfDataGrid dg = (SfDataGrid)sender;
                var item = dg.CurrentItem;
                TextBox tb = e.OriginalSource as TextBox;
                if (item == null)
                    return;
                // Dispatches on the runtime class name string, so a type not listed by name falls
                // to the default case and is not limited.
                var typeName = dg.CurrentItem.GetType().Name;
                switch (typeName)
                {
                    case "B2BInv":
                    case "B2CSInv":
                    case "CreditDebitRegistredDealer":
                        break;
                    case "HsnSummary":
                    case "HsnB2BSummaryDetail":
                    case "HsnB2CSummaryDetail":
                        if (dg.CurrentColumn.MappingName == "Description" && tb != null)
                        {
                            if (tb?.Text?.ToString().Length > 30)
                            {
                                e.Handled = true;
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Clears earlier schema errors and skips the All month, then awaits the data save and the
        /// status save in turn before ValidateData(false) runs.
        /// </summary>
        private async void btnValidate_Click(object sender, RoutedEventArgs e)
        {
            if (SchemaErrorList != null && SchemaErrorList.Count > 0)
                SchemaErrorList.Clear();

            if (Month == "00")
                return;

            await SaveGSTR1AData();
            await SaveReturnStatusData();

            await ValidateData(false);
        }


    }
}
