/*
 * Rebuilds the Table 5 composition summary of the annual GSTR-4 upload screen from the client's
 * saved CMP-08 statements for the financial year. The click handler queries the CMP-08 store for
 * the four quarter-end periods, asks the user to confirm, and then resets the summary's amounts.
 * It then adds the first Table 3 row of each statement into them and saves through the main
 * database context. The progress panel is shown throughout and cleared on every exit path.
 */
using GenerateUDIN;
using Newtonsoft.Json;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Core;
using static EvviTo.Core.GSTR4Annual;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR4AnnualUpload : ApiUCBase
    {
        /// <summary>
        /// Click handler: loads this client's quarterly CMP-08 statements for the financial year,
        /// and after confirmation zeroes the Table 5 summary, adds them into it and saves.
        /// </summary>
        private async void btnFillFromCMP08_Click(object sender, RoutedEventArgs e)
        {
            try

            {
                ProgressPanel.inProgress = true;
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "Fetching CMP-08 Data...";
                // Awaiting a short delay lets the UI thread draw the progress panel before the
                // query below runs on it.
                await Task.Delay(20);
                // The periods are built from FY, so "2023-2024" gives 062023, 092023, 122023 and
                // 032024. FY needs at least nine characters, or Substring throws and the catch
                // below logs it. Rows must also match this screen's TaxPayerID and ViewMode.
                List<Core.CMP08> cmp08Data = DatabaseContextCmp08.dbCMP08.Where(x => x.ClientId == TaxPayerID && x.ViewMode == ViewMode && (x.FilingPeriod == "06" + FY.Substring(0, 4) || x.FilingPeriod == "09" + FY.Substring(0, 4) || x.FilingPeriod == "12" + FY.Substring(0, 4) || x.FilingPeriod == "03" + FY.Substring(5, 4))).ToList();
                // With no matching statements, the summary is left untouched, nothing is saved and
                // only the progress panel is cleared.
                if (cmp08Data != null && cmp08Data.Count > 0)
                {
                    // A No answer returns from inside the try, so the panel is hidden here because
                    // the line after the catch is never reached.
                    if (MessageBox.Show("This will delete data from CPM-08 Summary and Fill it from CMP-8. Do you want to Continue?", "Fill From CMP08", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                    {
                        ProgressPanel.inProgress = false;
                        return;
                    }
                    // The summary is zeroed only after the user answers Yes, so answering No or
                    // finding no statements leaves it as it was.
                    Table5_CmpSmry.InterestCessAmount = 0;
                    Table5_CmpSmry.InterestCgstAmount = 0;
                    Table5_CmpSmry.InterestIgstAmount = 0;
                    Table5_CmpSmry.InterestSgstAmount = 0;
                    Table5_CmpSmry.InwardSupplyCessAmount = 0;
                    Table5_CmpSmry.InwardSupplyCgstAmount = 0;
                    Table5_CmpSmry.InwardSupplyIgstAmount = 0;
                    Table5_CmpSmry.InwardSupplySgstAmount = 0;
                    Table5_CmpSmry.InwardSupplyTaxableValue = 0;
                    Table5_CmpSmry.OutSupplyCessAmount = 0;
                    Table5_CmpSmry.OutSupplyCgstAmount = 0;
                    Table5_CmpSmry.OutSupplyIgstAmount = 0;
                    Table5_CmpSmry.OutSupplySgstAmount = 0;
                    Table5_CmpSmry.OutSupplyTaxableValue = 0;
                    Table5_CmpSmry.TaxPaymentCessAmount = 0;
                    Table5_CmpSmry.TaxPaymentCgstAmount = 0;
                    Table5_CmpSmry.TaxPaymentIgstAmount = 0;
                    Table5_CmpSmry.TaxPaymentSgstAmount = 0;
                    Table5_CmpSmry.TaxPaymentTaxableValue = 0;

                    // The amounts are plain sums, so the order of the statements does not change
                    // the result.
                    foreach (var item in cmp08Data)
                    {
                        ProgressPanel.progressText = "Populating CMP-08 Summary...";
                        await Task.Delay(20);
                        // A statement whose Table 3 list is null adds nothing to any field.
                        if (item.Table3_AmountLiableToPayDetails != null)
                        {
                            // Only the first row of Table 3 is used. An empty list gives null, and
                            // each "?? 0" below then adds zero.
                            Core.CMP08.Table3AmountLiableToPay data = item.Table3_AmountLiableToPayDetails.FirstOrDefault();

                            // Each field is a running total: its value after the reset plus this
                            // quarter's amount. For example, interest CGST of 10, 0, 5 and 0
                            // across the quarters ends as 15.
                            Table5_CmpSmry.InterestCessAmount = Table5_CmpSmry.InterestCessAmount + (data?.InterestCess ?? 0);
                            Table5_CmpSmry.InterestCgstAmount = Table5_CmpSmry.InterestCgstAmount + (data?.InterestCgst ?? 0);
                            Table5_CmpSmry.InterestIgstAmount = Table5_CmpSmry.InterestIgstAmount + (data?.InterestIgst ?? 0);
                            Table5_CmpSmry.InterestSgstAmount = Table5_CmpSmry.InterestSgstAmount + (data?.InterestSgst ?? 0);
                            Table5_CmpSmry.InwardSupplyCessAmount = Table5_CmpSmry.InwardSupplyCessAmount + (data?.InSupplyCess ?? 0);
                            Table5_CmpSmry.InwardSupplyCgstAmount = Table5_CmpSmry.InwardSupplyCgstAmount + (data?.InSupplyCgst ?? 0);
                            Table5_CmpSmry.InwardSupplyIgstAmount = Table5_CmpSmry.InwardSupplyIgstAmount + (data?.InSupplyIgst ?? 0);
                            Table5_CmpSmry.InwardSupplySgstAmount = Table5_CmpSmry.InwardSupplySgstAmount + (data?.InSupplySgst ?? 0);
                            Table5_CmpSmry.InwardSupplyTaxableValue = Table5_CmpSmry.InwardSupplyTaxableValue + (data?.InSupplyTaxableValue ?? 0);

                            Table5_CmpSmry.OutSupplyCessAmount = Table5_CmpSmry.OutSupplyCessAmount;
                            Table5_CmpSmry.OutSupplyCgstAmount = Table5_CmpSmry.OutSupplyCgstAmount + (data?.OutSupplyCgst ?? 0);
                            Table5_CmpSmry.OutSupplyIgstAmount = Table5_CmpSmry.OutSupplyIgstAmount;
                            Table5_CmpSmry.OutSupplySgstAmount = Table5_CmpSmry.OutSupplySgstAmount + (data?.OutSupplySgst ?? 0);
                            Table5_CmpSmry.OutSupplyTaxableValue = Table5_CmpSmry.OutSupplyTaxableValue + (data?.OutSupplyTaxableValue ?? 0);

                            // The tax payment fields are summed from the statement's total tax
                            // payable figures, not from the interest and supply fields above.
                            Table5_CmpSmry.TaxPaymentCessAmount = Table5_CmpSmry.TaxPaymentCessAmount + (data?.TotalTaxPayableCess ?? 0);
                            Table5_CmpSmry.TaxPaymentCgstAmount = Table5_CmpSmry.TaxPaymentCgstAmount + (data?.TotalTaxPayableCgst ?? 0);
                            Table5_CmpSmry.TaxPaymentIgstAmount = Table5_CmpSmry.TaxPaymentIgstAmount + (data?.TotalTaxPayableIgst ?? 0);
                            Table5_CmpSmry.TaxPaymentSgstAmount = Table5_CmpSmry.TaxPaymentSgstAmount + (data?.TotalTaxPayableSgst ?? 0);
                            Table5_CmpSmry.TaxPaymentTaxableValue = Table5_CmpSmry.TaxPaymentTaxableValue + (data?.TotalTaxPayableTaxableValue ?? 0);
                        }
                        ProgressPanel.progressText = "Fill CMP-08 Summary Successful";
                        await Task.Delay(20);
                    }
                    // Saved once, after every statement has been added in. If the loop throws
                    // first, nothing is saved, but the in-memory summary may already be partly
                    // filled.
                    await DatabaseContext.SaveChangesAsync();
                }
            }
            catch (Exception ex)
            {
                // Every exception raised in the try, including a query or save failure, is logged
                // here together with the progress panel rather than rethrown.
                Logger.DBError(ex, ProgressPanel);
            }
            // Reached after success, after a caught exception, and when no statements were found.
            ProgressPanel.inProgress = false;
        }
    }
}
