/*
 * Files a GSTR1 return from the upload control and supports its summary and entry grids. The
 * file-return click checks the selected month, the signing inputs and the current return status.
 * It then compares the record counts in the downloaded summary (`DataSourceReturn`) with the rows
 * stored as "Download Data" in the database, section by section, and asks for confirmation before
 * filing. `FileGSTR1SummaryWithPayloadAsync` fetches the summary payload and files it, and the
 * click handler stores the returned acknowledgement in `ReturnAckNo` and `ReturnStatus`. The
 * remaining handlers merge cells in the summary grid, limit HSN descriptions while typing, and
 * save then validate data.
 */
using Microsoft.Win32;
using Syncfusion.Licensing;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Grid;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO;
using System;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.Gstr1Return;
using static EvviTo.Core.Gstr1;
using System.Windows.Controls;
using Syncfusion.UI.Xaml.Grid;
#nullable enable
namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1 filing .
    /// PWU     - Payload With Upload
    /// CDNR    - Credit and Debit Note Registered
    /// CDNUR   - Credit and Debit Note UnRegistered
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>
        /// Every guard shows a message and returns before `InProgress` is set, so nothing is sent
        /// to the server unless all checks pass and the user confirms. Being async void, the
        /// handler catches its own exceptions and logs them through `Logger`.
        /// </summary>
        private async void btnGSTR1Return_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Month "00" is the "All" choice, and a return can only be filed for a single
                // month.
                if (Month == "00")
                {
                    System.Windows.MessageBox.Show("Select Return Filing Month other than All.");
                    return;
                }

                // Only the EVC sign type needs an OTP here. Other sign types pass this check even
                // with no OTP.
                if (SignType == "EVC" && string.IsNullOrEmpty(EVCOTP))
                {
                    System.Windows.MessageBox.Show("EVC OTP Not provided. Please click on Get EVC OTP and enter EVC OTP and then click on File Return");
                    return;
                }
                if (string.IsNullOrEmpty(SignID))
                {
                    System.Windows.MessageBox.Show("PAN of Authorize Person Not given. Please provide the PAN and then try");
                    return;
                }
                // A null `ReturnStatus` counts as not filed, because `?? false` turns the null
                // result into false.
                if (ReturnStatus?.Contains("Return Filed") ?? false)
                {
                    System.Windows.MessageBox.Show("You can not File Return as it is already Filed for the selected period.");
                    return;
                }

                #region Counter Check with Summary
                // If the comparison throws, for example during the database query, the error is
                // logged as a database error and filing is abandoned.
                try
                {
                    if (DataSourceReturn is null)
                    {
                        System.Windows.MessageBox.Show("Download Summary Not Present. First Download Summary and check and then File Return.");
                        return;
                    }

                    if (DataSourceReturn.Gstr1Summaries is null)
                    {
                        System.Windows.MessageBox.Show("Download Summary Not Present. First Download Summary and check and then File Return.");
                        return;
                    }

                    // Only the first summary in `Gstr1Summaries` is compared.
                    Gstr1Return.Gstr1Summary? R1Summary = DataSourceReturn.Gstr1Summaries.FirstOrDefault();
                    // R1Summary can be null here when Gstr1Summaries is empty; the count checks
                    // below are then skipped.
                    Gstr1Return.Gstr1Summary.SectionSummary? B2BSummary = R1Summary?.SectionSummaries?.FirstOrDefault(x => x.SectionName.ToLower() == "b2b");

                    //Downloaded Data fetch
                    Core.Gstr1? DownloadData = await DatabaseContext.dbGstr1.Where(x => x.ClientId == this.TaxPayerID && x.FormName != "GSTR1A" && x.ViewMode == "Download Data" && x.FilingPeriod == this.FilingPeriod).FirstOrDefaultAsync();

                    //Invoice count
                    int d_b2bInv = DownloadData?.B2BInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS }).Distinct().Count() ?? 0;
                    // In the corporate version the section checks run only when at least one B2B
                    // invoice was downloaded. With `IsCorporateVersion` true and zero downloaded
                    // invoices, the B2B, B2CS and HSN checks are all skipped.
                    if (R1Summary is not null && (!IsCorporateVersion || d_b2bInv > 0))
                    {
                        // The downloaded count includes only invoices with a CTIN, value or
                        // number. It counts distinct combinations of CTIN, number, date, value and
                        // POS, so three rows where two share all five fields count as 2. If the
                        // summary has no "b2b" section, this check is skipped.
                        if (B2BSummary is not null && B2BSummary.TotalRecordCount != d_b2bInv)
                        {
                            MessageBox.Show("B2B Invoice count in Download Summary not matching with Downloaded Data B2B Invoice Count. Generate Latest Summary using Proceed to File and again download summary after that try to File Return.");
                            return;
                        }

                        Gstr1Return.Gstr1Summary.SectionSummary? B2CSSummary = R1Summary.SectionSummaries.FirstOrDefault(x => x.SectionName.ToLower() == "b2cs");
                        // Rows whose `ActionFlag` is "R" or "D" are left out. The rest are counted
                        // as distinct combinations of POS, supply type, rate and taxable value.
                        int d_b2cs = DownloadData?.B2CS?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && ((x.POS != null && x.SupplyType != null) || x.Rate != null || x.TaxableValue != null)).Select(x => new { x.POS, x.SupplyType, x.Rate, x.TaxableValue }).Distinct().Count() ?? 0;
                        if (B2CSSummary is not null && B2CSSummary.TotalRecordCount != d_b2cs)
                        {
                            MessageBox.Show("B2CS Record count in Download Summary not matching with Downloaded Data B2CS Record Count. Generate Latest Summary using Proceed to File and again download summary after that try to File Return.");
                            return;
                        }

                        //Separate HSN B2B / B2C check in production from FY 2025-26 (except April 2025) and in Sandbox from July 2023. In other cases the combined HSN check is used.
                        if ((Convert.ToInt16(FY.Substring(0, 4)) > 2024 && FilingPeriod != "042025" && IsHSNBifurcationInR1andR1AImplementedInProduction) || (GstSession is not null && GstSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") is true && (FY == "2023-2024" && Month != "04" && Month != "05" && Month != "06" || Convert.ToInt16(FY.Substring(0, 4)) > 2023)))
                        {
                            // Split HSN check: "hsn_b2b" and "hsn_b2c" are compared separately
                            // with their own downloaded collections. It applies from FY start
                            // years after 2024 when
                            // `IsHSNBifurcationInR1andR1AImplementedInProduction` is set, or
                            // against a sandbox ASP for the later months of 2023-2024 and after.
                            Gstr1Return.Gstr1Summary.SectionSummary? hsnB2BSummary = R1Summary.SectionSummaries.FirstOrDefault(x => x.SectionName.ToLower() == "hsn_b2b");
                            // A B2B HSN row counts only when the HSN code is non-empty or a value
                            // or quantity is present. Distinct rows are keyed on unit, quantity,
                            // code, taxable value and rate, without total value.
                            int d_hsnB2BSummary = DownloadData?.HsnB2BSummary?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.TotalValue != null || x.Quantity != null || !string.IsNullOrEmpty(x.HsnSac) || x.TaxableValue != null)).Select(x => new { x.UnitOfMeasure, x.Quantity, x.HsnSac, x.TaxableValue, x.Rate }).Distinct().Count() ?? 0;
                            if (hsnB2BSummary is not null && hsnB2BSummary.TotalRecordCount != d_hsnB2BSummary)
                            {
                                MessageBox.Show("HSN B2B Summary Record count in Download Summary not matching with Downloaded Data HSN B2B Summary Record Count. Generate Latest Summary using Proceed to File and again download summary after that try to File Return.");
                                return;
                            }

                            Gstr1Return.Gstr1Summary.SectionSummary? HsnB2CSummary = R1Summary.SectionSummaries.FirstOrDefault(x => x.SectionName.ToLower() == "hsn_b2c");
                            // The B2C key also includes total value, so two rows that differ only
                            // in total value count twice here.
                            int d_HsnB2CSummary = DownloadData?.HsnB2CSummary?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.TaxableValue != null)).Select(x => new { x.UnitOfMeasure, x.TotalValue, x.Quantity, x.HsnSac, x.TaxableValue, x.Rate }).Distinct().Count() ?? 0;
                            if (HsnB2CSummary is not null && HsnB2CSummary.TotalRecordCount != d_HsnB2CSummary)
                            {
                                MessageBox.Show("HSN B2C Summary Record count in Download Summary not matching with Downloaded Data HSN B2C Summary Record Count. Generate Latest Summary using Proceed to File and again download summary after that try to File Return.");
                                return;
                            }
                        }
                        else
                        {
                            // Combined HSN check, used whenever the split condition above is
                            // false.
                            Gstr1Return.Gstr1Summary.SectionSummary? HsnSummary = R1Summary.SectionSummaries.FirstOrDefault(x => x.SectionName.ToLower() == "hsn");
                            // Distinct rows are keyed on total value, quantity, code, description
                            // and taxable value. Rows flagged "R" or "D" are excluded.
                            int d_hsnSummary = DownloadData?.HsnSac?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null)).Select(x => new { x.TotalValue, x.Quantity, x.HsnSac, x.Description, x.TaxableValue }).Distinct().Count() ?? 0;
                            if (HsnSummary is not null && HsnSummary.TotalRecordCount != d_hsnSummary)
                            {
                                MessageBox.Show("HSN Summary Record count in Download Summary not matching with Downloaded Data HSN Summary Record Count. Generate Latest Summary using Proceed to File and again download summary after that try to File Return.");
                                return;
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    // Returning here stops filing even though the checks did not finish.
                    Logger.DBError(ex, ProgressPanel);
                    return;
                }
                #endregion

                // Any answer other than Yes ends the handler without contacting the server.
                if (MessageBox.Show("It is recommended to check the downloaded summary before Filing the Return using DSC / EVC. Do you want to File Return?", "File Return with DSC / EVC", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    InProgress = true;
                    ProgressPanel.progressText = "Compiling Data...";
                    TxnRespWithRefAck resp = await FileGSTR1SummaryWithPayloadAsync(GstSession, FilingPeriod);
                    // An empty acknowledgement leaves `ReturnStatus` unchanged, so the return can
                    // be tried again.
                    ReturnAckNo = resp.RefOrAckNo;
                    #region Return Status
                    // The new status contains "Return Filed", so the already-filed guard blocks
                    // any later attempt for this period.
                    if (!string.IsNullOrEmpty(ReturnAckNo))
                        ReturnStatus = "Return Filed (Read Only)";
                    #endregion
                    ProgressPanel.apiLastAction = resp.TxnOutcome;
                    // `InProgress` is cleared before `FileGstr1DataCompleted` is raised, so
                    // subscribers see the control as idle. They receive the response whether
                    // filing succeeded or not.
                    InProgress = false;
                    FileGstr1DataCompleted?.Invoke(this, resp);
                }
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, this.ProgressPanel);
            }
            // Reached after normal completion, after a No answer, and after a logged exception.
            InProgress = false;
        }

        /// <summary>
        /// Fetches the GSTR1 summary payload and files the return with it.
        /// </summary>
        /// <returns>GSTR1 Filing Response</returns>
        public async Task<TxnRespWithRefAck> FileGSTR1SummaryWithPayloadAsync(APISession ApiSession, string ReturnPeriod)
        {
            // Filing is a two-step call: fetch the summary payload, then submit that same payload
            // with the signing details.
            string? payload = "";
            ProgressPanel.progressText = "Converting Response....";

            // The fetch uses this control's `GSTIN` and `FilingPeriod` with mode "S", while filing
            // uses the `ReturnPeriod` argument. The click handler passes `FilingPeriod` for both.
            var txnResp = await GSTR1API.GetGstr1SummaryPayloadAsync(ApiSession, this.GSTIN, this.FilingPeriod, this.LogUploadDownloadJson, "S");
            if (txnResp.IsSuccess && !string.IsNullOrEmpty(txnResp.ResponsePayload))
            {
                payload = txnResp.ResponsePayload;
                ProgressPanel.progressText = "Communicating with server...";
                // The caller has already checked that `SignID` is non-empty. `EVCOTP` was checked
                // only for the EVC sign type.
                return await GSTR1API.FileGstr1WithPayloadAsync(ApiSession, ReturnPeriod, payload!, this.SignType!, this.SignID!, this.LogUploadDownloadJson, this.EVCOTP!);
            }
            // If the fetch fails or returns an empty payload, no filing call is made. The response
            // keeps the fetch's success flag and outcome with an empty acknowledgement, so a
            // successful but empty fetch still gives `IsSuccess` true, and the caller does not
            // mark the return filed.
            return new TxnRespWithRefAck() { IsSuccess = txnResp.IsSuccess, RefOrAckNo = "", TxnOutcome = txnResp.TxnOutcome };
        }

        #region Render Customization
        /// <summary>
        /// Cells are merged only when downloaded data is present. Negative row or column indices
        /// return without merging.
        /// </summary>
        private void sfSummary_QueryCoveredRange(object sender, GridQueryCoveredRangeEventArgs e)
        {
            try
            {
                if (DownloadDataPresent)
                {
                    if (e.RowColumnIndex.ColumnIndex == -1 || e.RowColumnIndex.RowIndex == -1)
                    {
                        return;
                    }

                    if (e.RowColumnIndex.ColumnIndex == 0)
                    {
                        // In the first column, each odd row is merged with the row below it. Row 3
                        // gets a covered range from row 3 to row 4 in column 0. Even rows are left
                        // to the covering range of the row above.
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
        #endregion

        private void GridPreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            try
            {
                // A sender that is not an `SfDataGrid` throws here, and the exception is caught
                // and logged below.
                SfDataGrid? sfDataGrid = (Syncfusion.UI.Xaml.Grid.SfDataGrid)sender;
                if (sfDataGrid.CurrentItem is null) return;
                TextBox? textBox = e.OriginalSource as TextBox;
                // The match is on the row type's simple class name. Row types not listed here get
                // no input limit.
                switch (sfDataGrid.CurrentItem.GetType().Name)
                {
                    case "B2BInv":
                    case "B2CSInv":
                    case "CreditDebitRegistredDealer":
                        break;
                    case "HsnSummary":
                    case "HsnB2BSummaryDetail":
                    case "HsnB2CSummaryDetail":
                        // The limit applies only to the Description column while it is being
                        // edited in a `TextBox`.
                        if (sfDataGrid.CurrentColumn.MappingName == "Description" && textBox != null)
                        {
                            int? textLength = textBox?.Text?.ToString().Length;
                            // The length checked is the text before the new character is added. At
                            // 30 characters one more is accepted, giving 31, and further input is
                            // then rejected.
                            if ((textLength ?? 0) > 30)
                            {
                                e.Handled = true;
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        private async void btnValidate_Click(object sender, RoutedEventArgs e)
        {
            // Errors from the previous validation are cleared first, so only this run's errors
            // remain.
            if (SchemaErrorList != null && SchemaErrorList.Count > 0)
            {
                SchemaErrorList.Clear();
            }

            // With month "All" selected, nothing is saved or validated, although old errors were
            // still cleared.
            if (Month == "00")
            {
                return;
            }
            else
            {
                // Data and return status are saved and awaited in order before
                // `ValidateData(false)` runs, so validation works on the saved data.
                await SaveGSTR1Data();
                await SaveReturnStatusData();
                await ValidateData(false);
            }
        }
    }
}
