/*
 * Overwrites partially matched purchase-register rows in the IMPG/SEZ reconciliation list with the
 * auto-filled rows they pair with. The click handler walks the auto-filled rows and looks for a
 * saved row that IsImpgSezPartialMatch accepts. If it finds one, it copies the auto-filled values
 * onto that row, sets its flag to 1 and saves. It also flags the matching B2B documents in the
 * auto-fill store. The rounding checkbox chooses exact amount comparison or the two tolerant
 * helpers at the end. When the loop finishes, the reconciliation data is reloaded; any exception
 * is logged, and the progress panel is cleared in both cases.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.AnnualPurchaseRegisterModel;
using static EvviTo.Core.Gstr2B;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2BAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR2BAnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// The shared ImpgSezPartialMatch list supplies both the auto-filled rows and the saved
        /// candidates. Changes are written through DatabaseContextSavedData and
        /// DatabaseContextAutoFill.
        /// </summary>
        private async void btnReplaceAllPurchaseRegisterDataWithAutoFillDataForPartialMatchImpgSez_Click(object sender, RoutedEventArgs e)
        {
            if (ImpgSezPartialMatch == null)
                return;

            try
            {
                // The converted value is not kept. Text that is not a whole number within int
                // range throws here, before any progress or data change, and the catch below logs
                // it.
                if (!string.IsNullOrEmpty(txtAmountDifference.Text))
                    Convert.ToInt32(txtAmountDifference.Text);

                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";

                // Sorting by GSTIN, then date, then number fixes which auto-filled row claims a
                // saved row first when several could match the same one.
                var autoFillData = ImpgSezPartialMatch.Where(x => x.ViewMode == "Auto Filled Data").OrderBy(x => x.SupplierGstin).ThenBy(x => x.DocumentDate).ThenBy(x => x.DocumentNumber).ToList();
                if (autoFillData != null)
                {
                    foreach (var ImpgSezAutoFillItem in autoFillData)
                    {
                        ProgressPanel.progressText = string.Format("Processing Autofill Document No. {0}", ImpgSezAutoFillItem.DocumentNumber);
                        // The short delay gives the UI a chance to show the new progress text
                        // before the next lookup.
                        await Task.Delay(20);

                        AnnualPurchaseRegisterInfo directAtMatch = new AnnualPurchaseRegisterInfo();
                        if (chkMatchWithRounding.IsChecked.Value)
                        {
                            // A candidate must be a saved row still flagged 2, for the same GSTIN
                            // (case-insensitive), with type "I". Because a matched row is set to
                            // flag 1 below, it cannot be claimed again by a later auto-filled row.
                            directAtMatch = ImpgSezPartialMatch.FirstOrDefault(x => x.ViewMode == "Purchase Register Data" &&
                                                                                                            x.ReconcilationFlag == 2 &&
                                                                                                            x.SupplierGstin.ToUpper() == ImpgSezAutoFillItem.SupplierGstin.ToUpper() &&
                                                                                                            x.DocumentType == ImpgSezAutoFillItem.DocumentType &&
                                                                                                            x.DocumentType == "I" &&
                                                                                                            IsImpgSezPartialMatch(x, ImpgSezAutoFillItem, true));
                        }
                        else
                        {
                            directAtMatch = ImpgSezPartialMatch.FirstOrDefault(x => x.ViewMode == "Purchase Register Data" &&
                                                                                                            x.ReconcilationFlag == 2 &&
                                                                                                            x.SupplierGstin.ToUpper() == ImpgSezAutoFillItem.SupplierGstin.ToUpper() &&
                                                                                                            x.DocumentType == ImpgSezAutoFillItem.DocumentType &&
                                                                                                            x.DocumentType == "I" &&
                                                                                                            IsImpgSezPartialMatch(x, ImpgSezAutoFillItem, false));
                        }

                        // When no saved row qualifies, this auto-filled row is skipped and nothing
                        // is written for it.
                        if (directAtMatch != null)
                        {
                            // Copies the tax amounts, identity and filing details from the
                            // auto-filled row, so the saved row ends up holding the auto-fill
                            // values.
                            directAtMatch.ActionFlag = ImpgSezAutoFillItem.ActionFlag;
                            directAtMatch.Cess = ImpgSezAutoFillItem.Cess;
                            directAtMatch.Cgst = ImpgSezAutoFillItem.Cgst;
                            directAtMatch.CounterPartyFilingStatus = ImpgSezAutoFillItem.CounterPartyFilingStatus;
                            directAtMatch.DocumentDate = ImpgSezAutoFillItem.DocumentDate;
                            directAtMatch.DocumentNumber = ImpgSezAutoFillItem.DocumentNumber;
                            directAtMatch.DocumentType = ImpgSezAutoFillItem.DocumentType;
                            directAtMatch.Igst = ImpgSezAutoFillItem.Igst;
                            directAtMatch.ITCEntitlement = ImpgSezAutoFillItem.ITCEntitlement;
                            directAtMatch.Sgst = ImpgSezAutoFillItem.Sgst;
                            directAtMatch.SupplierGstin = ImpgSezAutoFillItem.SupplierGstin;
                            directAtMatch.TaxableValue = ImpgSezAutoFillItem.TaxableValue;
                            directAtMatch.TotalAmount = ImpgSezAutoFillItem.TotalAmount;
                            directAtMatch.TotalTax = ImpgSezAutoFillItem.TotalTax;
                            directAtMatch.TradeName = ImpgSezAutoFillItem.TradeName;
                            directAtMatch.SupplierFilingDate = ImpgSezAutoFillItem.SupplierFilingDate;
                            directAtMatch.SupplierFilingPeriod = ImpgSezAutoFillItem.SupplierFilingPeriod;
                            directAtMatch.ITCAvailability = ImpgSezAutoFillItem.ITCAvailability;
                            directAtMatch.ReasonItcUnavailability = ImpgSezAutoFillItem.ReasonItcUnavailability;
                            directAtMatch.ReconcilationFlag = 1;
                            directAtMatch.ReconcilationFlag = 1;
                            // The auto-filled FilingPeriod is stored in the saved row's
                            // FilingPeriodInAnx2 field.
                            directAtMatch.FilingPeriodInAnx2 = ImpgSezAutoFillItem.FilingPeriod;
                            // Saving once per matched row means rows already handled stay saved if
                            // a later row throws.
                            await DatabaseContextSavedData.SaveChangesAsync();

                            //For Offline Tool also save data in 2B
                            var b2bData = DatabaseContextAutoFill.dbDocB2b.Where(x => x.Ctin.ToUpper().Trim() == ImpgSezAutoFillItem.SupplierGstin.ToUpper().Trim() && x.InvoiceNumber == ImpgSezAutoFillItem.DocumentNumber && x.InvoiceDate == ImpgSezAutoFillItem.DocumentDate)?.ToList();
                            if (b2bData != null)
                            {
                                // Matches B2B documents on trimmed, case-insensitive GSTIN but on
                                // exact invoice number and date. Each one is flagged 1 and saved
                                // on its own.
                                foreach (var docItem in b2bData)
                                {
                                    docItem.ReconcilationFlag = 1;
                                    await DatabaseContextAutoFill.SaveChangesAsync();
                                }
                            }
                        }
                    }
                }

                ProgressPanel.progressText = "Refreshing Updated Data...";
                await Task.Delay(20);
                // The reload runs after the whole loop, so the view only shows the replaced rows
                // once every save has finished.
                await LoadReconcileData(true, false);
                ProgressPanel.dbLastAction = "Overwrite Saved Data with Autofill Data completed successfully";
            }
            catch (Exception ex)
            {
                // On failure the success message below is never set, and the error goes to the
                // logger together with the progress panel.
                Logger.DBError(ex, ProgressPanel);
            }
            // This runs on both the success and the error path, so the panel never stays in
            // progress.
            ProgressPanel.inProgress = false;
        }

        // A saved entry matches the auto-filled one when all but one of document number, date and amounts agree.
        private static bool IsImpgSezPartialMatch(AnnualPurchaseRegisterInfo saved, AnnualPurchaseRegisterInfo autoFill, bool withRounding)
        {
            // Trimming and upper-casing make " inv-7" and "INV-7" count as the same number.
            bool sameNumber = saved.DocumentNumber.Trim().ToUpper() == autoFill.DocumentNumber.Trim().ToUpper();
            bool sameDate = saved.DocumentDate == autoFill.DocumentDate;

            bool taxable, totalTax, igst, cess, cgst, sgst, sgstLoose;
            if (withRounding)
            {
                taxable = AmountsMatchWithRounding(saved.TaxableValue, autoFill.TaxableValue);
                totalTax = AmountsMatchWithRounding(saved.TotalTax, autoFill.TotalTax);
                igst = AmountsMatchWithRounding(saved.Igst, autoFill.Igst);
                cess = AmountsMatchWithRounding(saved.Cess, autoFill.Cess);
                cgst = AmountsMatchWithRounding(saved.Cgst, autoFill.Cgst);
                sgst = AmountsMatchWithRounding(saved.Sgst, autoFill.Sgst);
                // This looser SGST test compares the floor of the saved value with the rounded
                // auto-filled value, so the argument order matters.
                sgstLoose = AmountsMatchFloorToRound(saved.Sgst, autoFill.Sgst);
            }
            else
            {
                // Without rounding, amounts must be exactly equal, so 100.4 against 100 fails.
                taxable = saved.TaxableValue == autoFill.TaxableValue;
                totalTax = saved.TotalTax == autoFill.TotalTax;
                igst = saved.Igst == autoFill.Igst;
                cess = saved.Cess == autoFill.Cess;
                cgst = saved.Cgst == autoFill.Cgst;
                sgst = saved.Sgst == autoFill.Sgst;
                sgstLoose = sgst;
            }

            // Each clause leaves out one of the eight checks. The looser SGST result is used only
            // in the clauses that leave out taxable value or total tax. A pair that agrees on
            // everything passes the first clause.
            return (sameNumber && sameDate && taxable && totalTax && igst && cess && cgst)
                || (sameNumber && sameDate && taxable && totalTax && igst && cess && sgst)
                || (sameNumber && sameDate && taxable && totalTax && igst && cgst && sgst)
                || (sameNumber && sameDate && taxable && totalTax && cess && cgst && sgst)
                || (sameNumber && sameDate && taxable && igst && cess && cgst && sgstLoose)
                || (sameNumber && sameDate && totalTax && igst && cess && cgst && sgstLoose)
                || (sameNumber && taxable && totalTax && igst && cess && cgst && sgst)
                || (sameDate && taxable && totalTax && igst && cess && cgst && sgst);
        }

        /// <summary>
        /// Null counts as 0. With the default midpoint-to-even rounding, 100.4 and 99.6 both round
        /// to 100 and pass. 100.9 and 101.8 round to 101 and 102, floor to 100 and 101, and pass
        /// only because they differ by 0.9. 100 and 102.5 fail all three tests.
        /// </summary>
        private static bool AmountsMatchWithRounding(double? first, double? second)
        {
            double firstValue = first ?? 0d;
            double secondValue = second ?? 0d;
            return Math.Round(firstValue, 0) == Math.Round(secondValue, 0)
                || Math.Floor(firstValue) == Math.Floor(secondValue)
                || Math.Abs(firstValue - secondValue) <= 1d;
        }

        /// <summary>
        /// Unlike the helper above, the middle test mixes floor and round. For example, 10.9 and
        /// 9.5 differ by 1.4 and round to 11 and 10. Floor(10.9) equals Round(9.5), which is 10
        /// under midpoint-to-even rounding, so the pair still matches.
        /// </summary>
        private static bool AmountsMatchFloorToRound(double? first, double? second)
        {
            double firstValue = first ?? 0d;
            double secondValue = second ?? 0d;
            return Math.Round(firstValue, 0) == Math.Round(secondValue, 0)
                || Math.Floor(firstValue) == Math.Round(secondValue)
                || Math.Abs(firstValue - secondValue) <= 1d;
        }
    }
}
