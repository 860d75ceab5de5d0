/*
 * Overwrites saved purchase-register entries flagged PartialMatch with the values of the
 * auto-filled rows they pair with, all taken from the CdnraPartialMatch collection. Auto-filled
 * rows are walked in sorted order. For each one, a single saved row with the same GSTIN and
 * document type is sought, using either tolerant or strict amount comparison as
 * chkMatchWithRounding chooses. A found row gets the autofill fields copied in, and both rows are
 * flagged ExactMatch. The saved context and the matching dbDocCdnra rows in the autofill context
 * are then saved. ProgressPanel reports each stage, LoadReconcileData refreshes the data at the
 * end, and any exception is logged before the busy state is cleared.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvviTo.Core;
using static EvviTo.Core.AnnualPurchaseRegisterModel;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2BAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR2BAnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// Click handler for the replace-all button. It is async void with no ConfigureAwait, so
        /// each await resumes on the UI thread, and the try/catch keeps exceptions inside the
        /// handler. The saved row it edits is the element FirstOrDefault returns from
        /// CdnraPartialMatch itself, so edits land on the objects that collection holds.
        /// </summary>
        private async void btnReplaceAllPurchaseRegisterDataWithAutoFillDataForPartialMatchCdnra_Click(object sender, RoutedEventArgs e)
        {
            // A null collection ends the click before the panel is touched, so inProgress stays
            // false. An empty collection passes this check and still reaches the reload and
            // success message below.
            if (CdnraPartialMatch == null)
                return;

            try
            {
                // Raise the busy flag and clear the three panel texts so messages from an earlier
                // action don't linger during this run.
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";

                // Text that is not a whole number, such as 1.5, makes Convert.ToInt32 throw a
                // FormatException, which the catch logs before any row has been changed. Empty
                // text skips the check.
                if (!string.IsNullOrEmpty(txtAmountDifference.Text))
                    Convert.ToInt32(txtAmountDifference.Text);

                // This sort fixes which autofill row claims a saved entry first. Once a saved
                // entry is flagged ExactMatch, it fails the PartialMatch filter in both lookups, so
                // each saved entry is overwritten at most once. Earlier rows in GSTIN, date,
                // number order win any contest.
                var CdnraAutoFillItemsList = CdnraPartialMatch.Where(x => x.ViewMode == "Auto Filled Data")

                    .OrderBy(x => x.SupplierGstin)
                    .ThenBy(x => x.DocumentDate)
                    .ThenBy(x => x.DocumentNumber).ToList();

                // Amounts match when equal after rounding, equal after truncation, or within one rupee
                Func<double?, double?, bool> isAmountMatch = (savedAmount, autoFillAmount) =>
                    Math.Round(savedAmount ?? 0, 0) == Math.Round(autoFillAmount ?? 0, 0)
                    || Math.Floor(savedAmount ?? 0) == Math.Floor(autoFillAmount ?? 0)
                    || Math.Abs((savedAmount ?? 0) - (autoFillAmount ?? 0)) <= 1;

                // The list comes from ToList. With no auto-filled rows the loop does nothing, but
                // the reload and the success message still run.
                if (CdnraAutoFillItemsList != null)
                {
                    // Each auto-filled row gets at most one saved partner. FirstOrDefault returns
                    // the first qualifying saved row in CdnraPartialMatch's own order, not in the
                    // sorted order used for the auto-filled side.
                    foreach (var CdnraAutoFillItem in CdnraAutoFillItemsList)
                    {
                        ProgressPanel.progressText = $"Processing Autofill Document No. {CdnraAutoFillItem.DocumentNumber}";
                        // The short await frees the UI thread so the new progress text can be
                        // drawn before this row's lookup runs.
                        await Task.Delay(20);

                        var partialMatchWithMatchingData = new AnnualPurchaseRegisterInfo();

                        // The checkbox chooses between the tolerant isAmountMatch comparison and
                        // strict equality of the nullable amounts. Examples for isAmountMatch:
                        // 100.4 and 100.6 round to 100 and 101 but both floor to 100, so they
                        // match. 100.9 and 101.8 fail rounding and flooring but differ by 0.9, so
                        // they match. 100 and 101.5 fail all three tests.
                        if (chkMatchWithRounding.IsChecked.Value)
                        {
                            // A saved candidate must be Purchase Register Data, still
                            // PartialMatch, not of type I, and share the auto-filled row's GSTIN
                            // (case-insensitive) and document type. Eight items are then compared:
                            // document number (trimmed, case-insensitive), date and the six
                            // amounts. Each alternative drops exactly one of them, so one
                            // differing item is tolerated and two are not. Example: a different
                            // number plus a Cgst off by 5 fails every alternative.
                            partialMatchWithMatchingData = CdnraPartialMatch.FirstOrDefault(x => x.ViewMode == "Purchase Register Data" && x.ReconcilationFlag == (byte)ReconcilationFlag.PartialMatch
                                    && x.DocumentType != "I"
                                    && (x.SupplierGstin.ToUpper() == CdnraAutoFillItem.SupplierGstin.ToUpper() && x.DocumentType == CdnraAutoFillItem.DocumentType)
                                    && (
                                    (x.DocumentNumber.Trim().ToUpper() == CdnraAutoFillItem.DocumentNumber.Trim().ToUpper()
                                        && x.DocumentDate == CdnraAutoFillItem.DocumentDate
                                        && isAmountMatch(x.TaxableValue, CdnraAutoFillItem.TaxableValue)
                                        && isAmountMatch(x.TotalTax, CdnraAutoFillItem.TotalTax)
                                        && isAmountMatch(x.Igst, CdnraAutoFillItem.Igst)
                                        && isAmountMatch(x.Cess, CdnraAutoFillItem.Cess)
                                        && isAmountMatch(x.Cgst, CdnraAutoFillItem.Cgst)
                                    )
                                    ||
                                    (x.DocumentNumber.Trim().ToUpper() == CdnraAutoFillItem.DocumentNumber.Trim().ToUpper()
                                        && x.DocumentDate == CdnraAutoFillItem.DocumentDate
                                        && isAmountMatch(x.TaxableValue, CdnraAutoFillItem.TaxableValue)
                                        && isAmountMatch(x.TotalTax, CdnraAutoFillItem.TotalTax)
                                        && isAmountMatch(x.Igst, CdnraAutoFillItem.Igst)
                                        && isAmountMatch(x.Cess, CdnraAutoFillItem.Cess)
                                        && isAmountMatch(x.Sgst, CdnraAutoFillItem.Sgst)
                                    )
                                    ||
                                    (x.DocumentNumber.Trim().ToUpper() == CdnraAutoFillItem.DocumentNumber.Trim().ToUpper()
                                        && x.DocumentDate == CdnraAutoFillItem.DocumentDate
                                        && isAmountMatch(x.TaxableValue, CdnraAutoFillItem.TaxableValue)
                                        && isAmountMatch(x.TotalTax, CdnraAutoFillItem.TotalTax)
                                        && isAmountMatch(x.Igst, CdnraAutoFillItem.Igst)
                                        && isAmountMatch(x.Cgst, CdnraAutoFillItem.Cgst)
                                        && isAmountMatch(x.Sgst, CdnraAutoFillItem.Sgst)
                                    )
                                    ||
                                    (x.DocumentNumber.Trim().ToUpper() == CdnraAutoFillItem.DocumentNumber.Trim().ToUpper()
                                        && x.DocumentDate == CdnraAutoFillItem.DocumentDate
                                        && isAmountMatch(x.TaxableValue, CdnraAutoFillItem.TaxableValue)
                                        && isAmountMatch(x.TotalTax, CdnraAutoFillItem.TotalTax)
                                        && isAmountMatch(x.Cess, CdnraAutoFillItem.Cess)
                                        && isAmountMatch(x.Cgst, CdnraAutoFillItem.Cgst)
                                        && isAmountMatch(x.Sgst, CdnraAutoFillItem.Sgst)
                                    )
                                    ||
                                    (x.DocumentNumber.Trim().ToUpper() == CdnraAutoFillItem.DocumentNumber.Trim().ToUpper()
                                        && x.DocumentDate == CdnraAutoFillItem.DocumentDate
                                        && isAmountMatch(x.TaxableValue, CdnraAutoFillItem.TaxableValue)
                                        && isAmountMatch(x.Igst, CdnraAutoFillItem.Igst)
                                        && isAmountMatch(x.Cess, CdnraAutoFillItem.Cess)
                                        && isAmountMatch(x.Cgst, CdnraAutoFillItem.Cgst)
                                        && isAmountMatch(x.Sgst, CdnraAutoFillItem.Sgst)
                                    )
                                    ||
                                    (x.DocumentNumber.Trim().ToUpper() == CdnraAutoFillItem.DocumentNumber.Trim().ToUpper()
                                        && x.DocumentDate == CdnraAutoFillItem.DocumentDate
                                        && isAmountMatch(x.TotalTax, CdnraAutoFillItem.TotalTax)
                                        && isAmountMatch(x.Igst, CdnraAutoFillItem.Igst)
                                        && isAmountMatch(x.Cess, CdnraAutoFillItem.Cess)
                                        && isAmountMatch(x.Cgst, CdnraAutoFillItem.Cgst)
                                        && isAmountMatch(x.Sgst, CdnraAutoFillItem.Sgst)
                                    )
                                    ||
                                    (x.DocumentNumber.Trim().ToUpper() == CdnraAutoFillItem.DocumentNumber.Trim().ToUpper()
                                        && isAmountMatch(x.TaxableValue, CdnraAutoFillItem.TaxableValue)
                                        && isAmountMatch(x.TotalTax, CdnraAutoFillItem.TotalTax)
                                        && isAmountMatch(x.Igst, CdnraAutoFillItem.Igst)
                                        && isAmountMatch(x.Cess, CdnraAutoFillItem.Cess)
                                        && isAmountMatch(x.Cgst, CdnraAutoFillItem.Cgst)
                                        && isAmountMatch(x.Sgst, CdnraAutoFillItem.Sgst)
                                    )
                                    ||
                                    (x.DocumentDate == CdnraAutoFillItem.DocumentDate
                                        && isAmountMatch(x.TaxableValue, CdnraAutoFillItem.TaxableValue)
                                        && isAmountMatch(x.TotalTax, CdnraAutoFillItem.TotalTax)
                                        && isAmountMatch(x.Igst, CdnraAutoFillItem.Igst)
                                        && isAmountMatch(x.Cess, CdnraAutoFillItem.Cess)
                                        && isAmountMatch(x.Cgst, CdnraAutoFillItem.Cgst)
                                        && isAmountMatch(x.Sgst, CdnraAutoFillItem.Sgst)
                                    )
                                    ));
                        }
                        else
                        {
                            // This has the same shape as the rounding branch. Because && binds
                            // tighter than ||, each group of && terms forms one alternative, again
                            // dropping one of the eight items. Amounts are compared as nullable
                            // doubles with ==, so two nulls match, null never matches 0, and 100.0
                            // against 100.01 fails.
                            partialMatchWithMatchingData = CdnraPartialMatch.FirstOrDefault(x => x.ViewMode == "Purchase Register Data" && x.ReconcilationFlag == (byte)ReconcilationFlag.PartialMatch
                                    && (x.SupplierGstin.ToUpper() == CdnraAutoFillItem.SupplierGstin.ToUpper() && x.DocumentType == CdnraAutoFillItem.DocumentType)
                                    && x.DocumentType != "I"
                                    && (
                                    (x.DocumentNumber.Trim().ToUpper() == CdnraAutoFillItem.DocumentNumber.Trim().ToUpper())
                                        && (x.DocumentDate == CdnraAutoFillItem.DocumentDate)
                                        && (x.TaxableValue == CdnraAutoFillItem.TaxableValue)
                                        && (x.TotalTax == CdnraAutoFillItem.TotalTax)
                                        && (x.Igst == CdnraAutoFillItem.Igst)
                                        && (x.Cess == CdnraAutoFillItem.Cess)
                                        && (x.Cgst == CdnraAutoFillItem.Cgst)
                                    ||
                                    (x.DocumentNumber.Trim().ToUpper() == CdnraAutoFillItem.DocumentNumber.Trim().ToUpper())
                                        && (x.DocumentDate == CdnraAutoFillItem.DocumentDate)
                                        && (x.TaxableValue == CdnraAutoFillItem.TaxableValue)
                                        && (x.TotalTax == CdnraAutoFillItem.TotalTax)
                                        && (x.Igst == CdnraAutoFillItem.Igst)
                                        && (x.Cess == CdnraAutoFillItem.Cess)
                                        && (x.Sgst == CdnraAutoFillItem.Sgst)
                                    ||
                                    (x.DocumentNumber.Trim().ToUpper() == CdnraAutoFillItem.DocumentNumber.Trim().ToUpper())
                                        && (x.DocumentDate == CdnraAutoFillItem.DocumentDate)
                                        && (x.TaxableValue == CdnraAutoFillItem.TaxableValue)
                                        && (x.TotalTax == CdnraAutoFillItem.TotalTax)
                                        && (x.Igst == CdnraAutoFillItem.Igst)
                                        && (x.Cgst == CdnraAutoFillItem.Cgst)
                                        && (x.Sgst == CdnraAutoFillItem.Sgst)
                                    ||
                                    (x.DocumentNumber.Trim().ToUpper() == CdnraAutoFillItem.DocumentNumber.Trim().ToUpper())
                                        && (x.DocumentDate == CdnraAutoFillItem.DocumentDate)
                                        && (x.TaxableValue == CdnraAutoFillItem.TaxableValue)
                                        && (x.TotalTax == CdnraAutoFillItem.TotalTax)
                                        && (x.Cess == CdnraAutoFillItem.Cess)
                                        && (x.Cgst == CdnraAutoFillItem.Cgst)
                                        && (x.Sgst == CdnraAutoFillItem.Sgst)
                                    ||
                                    (x.DocumentNumber.Trim().ToUpper() == CdnraAutoFillItem.DocumentNumber.Trim().ToUpper())
                                        && (x.DocumentDate == CdnraAutoFillItem.DocumentDate)
                                        && (x.TaxableValue == CdnraAutoFillItem.TaxableValue)
                                        && (x.Igst == CdnraAutoFillItem.Igst)
                                        && (x.Cess == CdnraAutoFillItem.Cess)
                                        && (x.Cgst == CdnraAutoFillItem.Cgst)
                                        && (x.Sgst == CdnraAutoFillItem.Sgst)
                                    ||
                                    (x.DocumentNumber.Trim().ToUpper() == CdnraAutoFillItem.DocumentNumber.Trim().ToUpper())
                                        && (x.DocumentDate == CdnraAutoFillItem.DocumentDate)
                                        && (x.TotalTax == CdnraAutoFillItem.TotalTax)
                                        && (x.Igst == CdnraAutoFillItem.Igst)
                                        && (x.Cess == CdnraAutoFillItem.Cess)
                                        && (x.Cgst == CdnraAutoFillItem.Cgst)
                                        && (x.Sgst == CdnraAutoFillItem.Sgst)
                                    ||
                                    (x.DocumentNumber.Trim().ToUpper() == CdnraAutoFillItem.DocumentNumber.Trim().ToUpper())
                                        && (x.TaxableValue == CdnraAutoFillItem.TaxableValue)
                                        && (x.TotalTax == CdnraAutoFillItem.TotalTax)
                                        && (x.Igst == CdnraAutoFillItem.Igst)
                                        && (x.Cess == CdnraAutoFillItem.Cess)
                                        && (x.Cgst == CdnraAutoFillItem.Cgst)
                                        && (x.Sgst == CdnraAutoFillItem.Sgst)
                                    ||
                                    (x.DocumentDate == CdnraAutoFillItem.DocumentDate)
                                        && (x.TaxableValue == CdnraAutoFillItem.TaxableValue)
                                        && (x.TotalTax == CdnraAutoFillItem.TotalTax)
                                        && (x.Igst == CdnraAutoFillItem.Igst)
                                        && (x.Cess == CdnraAutoFillItem.Cess)
                                        && (x.Cgst == CdnraAutoFillItem.Cgst)
                                        && (x.Sgst == CdnraAutoFillItem.Sgst)
                                    )
                            );
                        }

                        // When no saved row qualifies, both rows are left as they are and nothing
                        // is saved for this auto-filled row.
                        if (partialMatchWithMatchingData != null)
                        {
                            // The saved row takes the auto-filled row's identity as well as its
                            // amounts. Number, date, type and GSTIN are overwritten, so the two
                            // rows carry the same key afterwards even if the match tolerated a
                            // different number or date. ViewMode is not copied, so the row stays
                            // on the Purchase Register Data side.
                            partialMatchWithMatchingData.ActionFlag = CdnraAutoFillItem.ActionFlag;
                            partialMatchWithMatchingData.Cess = CdnraAutoFillItem.Cess;
                            partialMatchWithMatchingData.Cgst = CdnraAutoFillItem.Cgst;
                            partialMatchWithMatchingData.CounterPartyFilingStatus = CdnraAutoFillItem.CounterPartyFilingStatus;
                            partialMatchWithMatchingData.DocumentDate = CdnraAutoFillItem.DocumentDate;
                            partialMatchWithMatchingData.DocumentNumber = CdnraAutoFillItem.DocumentNumber;
                            partialMatchWithMatchingData.DocumentType = CdnraAutoFillItem.DocumentType;
                            partialMatchWithMatchingData.Igst = CdnraAutoFillItem.Igst;
                            partialMatchWithMatchingData.ITCEntitlement = CdnraAutoFillItem.ITCEntitlement;
                            partialMatchWithMatchingData.Sgst = CdnraAutoFillItem.Sgst;
                            partialMatchWithMatchingData.SupplierGstin = CdnraAutoFillItem.SupplierGstin;
                            partialMatchWithMatchingData.TaxableValue = CdnraAutoFillItem.TaxableValue;
                            partialMatchWithMatchingData.TotalAmount = CdnraAutoFillItem.TotalAmount;
                            partialMatchWithMatchingData.TotalTax = CdnraAutoFillItem.TotalTax;
                            partialMatchWithMatchingData.TradeName = CdnraAutoFillItem.TradeName;
                            // Filing date, filing period and the ITC availability fields are
                            // copied as well, so the saved row shows the supplier filing details
                            // from the autofill data.
                            partialMatchWithMatchingData.SupplierFilingDate = CdnraAutoFillItem.SupplierFilingDate;
                            partialMatchWithMatchingData.SupplierFilingPeriod = CdnraAutoFillItem.SupplierFilingPeriod;
                            partialMatchWithMatchingData.ITCAvailability = CdnraAutoFillItem.ITCAvailability;
                            partialMatchWithMatchingData.ReasonItcUnavailability = CdnraAutoFillItem.ReasonItcUnavailability;

                            // Both rows are flagged together. The auto-filled row's flag does not
                            // affect later lookups in this loop, because those only consider
                            // Purchase Register Data rows.
                            CdnraAutoFillItem.ReconcilationFlag = (byte)ReconcilationFlag.ExactMatch;
                            partialMatchWithMatchingData.ReconcilationFlag = (byte)ReconcilationFlag.ExactMatch;

                            // The autofill FilingPeriod goes into a field with a different name,
                            // FilingPeriodInAnx2. It is set before the save below, so it is
                            // written with the other copied fields.
                            partialMatchWithMatchingData.FilingPeriodInAnx2 = CdnraAutoFillItem.FilingPeriod;
                            // Saving happens per matched item, not once at the end. If a later
                            // item throws, entries already saved stay overwritten and ExactMatch,
                            // and the catch only logs them.
                            await DatabaseContextSavedData.SaveChangesAsync();

                            //Update CDNRA Also
                            var CdnraList = DatabaseContextAutoFill.dbDocCdnra.Where(x => x.Ctin.ToUpper().Trim() == CdnraAutoFillItem.SupplierGstin.ToUpper().Trim() && x.NoteNumber == CdnraAutoFillItem.DocumentNumber && x.NoteDate == CdnraAutoFillItem.DocumentDate).ToList();
                            // The dbDocCdnra rows are matched on GSTIN compared trimmed and
                            // case-insensitive, but on note number and date compared exactly,
                            // using the auto-filled row's values. When no row is found, nothing is
                            // flagged in the autofill store and the loop moves on.
                            if (CdnraList != null)
                            {
                                foreach (var item in CdnraList)
                                {
                                    item.ReconcilationFlag = (byte)ReconcilationFlag.ExactMatch;
                                    // Each row is flagged and saved separately. If one of these
                                    // saves fails partway, the earlier rows stay ExactMatch in the
                                    // autofill store, and the saved-data change above has already
                                    // been committed.
                                    await DatabaseContextAutoFill.SaveChangesAsync();
                                }
                            }
                        }
                    }

                    // This runs once after all auto-filled rows, so the panel shows the refresh
                    // stage before the reload starts.
                    ProgressPanel.progressText = $"Refreshing Updated Data...";
                    await Task.Delay(20);

                    // The reload picks up the overwritten saved rows and the new ExactMatch flags,
                    // so matched pairs no longer appear as they did before the run.
                    await LoadReconcileData(true, false);
                    // The success message is set only after the reload finishes. An exception
                    // anywhere earlier skips it.
                    ProgressPanel.dbLastAction = "Overwrite Saved Data with Autofill Data completed successfully";
                }
            }
            catch (Exception ex)
            {
                // Any failure, whether from the amount-difference check, a lookup, a save or the
                // reload, ends the loop at that row, and later auto-filled rows are not processed.
                Logger.DBError(ex, ProgressPanel);
            }

            // This is reached after both success and a caught exception, so the busy state is
            // cleared whenever it was raised. The early null return never raised it.
            ProgressPanel.inProgress = false;
        }

    }
}
