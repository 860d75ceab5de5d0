/*
 * Sorts rows from DataSourcePurchaseReg and DataSourceAutoFillB2BA into the collections behind the
 * B2BA and B2B reconciliation tabs, then writes each tab's record count into its header.
 * ProcessB2BADataAndCount only reads the ReconcilationFlag already set on each row: flags 1 to 4
 * are paired categories, 5 is listed alone, and 6 on the purchase-register side gives the B2B rows
 * missing from GSTR-2B. In each paired category, every auto-filled row is added to its collection
 * with its purchase-register partner, when one is found, placed directly after it. Per-field
 * mismatch flags are written onto the auto-filled row objects, and a filing period is copied onto
 * the partner objects, so both source collections are changed in place. ProgressPanel text is
 * updated and the method briefly yields before each step.
 */
#region Using Directives

using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using static EvviTo.Core.AnnualPurchaseRegisterModel;
using System.Threading.Tasks;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using Newtonsoft.Json;
using GenerateUDIN;
using System.Windows.Threading;
using Syncfusion.Data;
using Syncfusion.Data.Extensions;

#endregion Using Directives

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2BAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR2BAnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// Runs a full categorisation pass over both sources and never assigns ReconcilationFlag
        /// itself. Each category collection is replaced with a new ObservableCollection rather than
        /// cleared. When a source is null its block is skipped, and the matching collections keep
        /// whatever they held before, whether a previous pass's rows or null. The header counts at
        /// the end then report those values.
        /// </summary>
        private async Task ProcessB2BADataAndCount()
        {
            // Any exception in the steps below goes to the catch at the end. Collections assigned
            // before the failure stay assigned, and if the failure comes before the headers are
            // written they keep their previous text.
            try
            {
                // The purchase-register-only lists are rebuilt only when that source is loaded.
                if (DataSourcePurchaseReg != null)
                {
                    ProgressPanel.progressText = "Getting B2B Records Not in GSTR2B...";
                    // The short delay yields back to the caller so the new progress text can be
                    // shown before the next filter runs. The same text-then-delay pattern comes
                    // before every step below.
                    await Task.Delay(20);
                    
                    // Flag 6 marks purchase-register rows with no GSTR-2B counterpart. Only
                    // document type "I" is kept, and rows whose TypeOfInwardSupply is "SEZWP" or
                    // "SEZWOP" are dropped. ToList takes a snapshot, so rows added to
                    // DataSourcePurchaseReg later do not appear here.
                    B2bNotInGstr2B = new ObservableCollection<AnnualPurchaseRegisterInfo>((DataSourcePurchaseReg.Where(pr => pr.ReconcilationFlag == 6 && pr.DocumentType == "I" && pr.TypeOfInwardSupply != "SEZWP" && pr.TypeOfInwardSupply != "SEZWOP").ToList()));

                    ProgressPanel.progressText = "Getting B2BA Records Not in GSTR2B...";
                    await Task.Delay(20);
                    
                    // Starts empty and nothing in this method adds to it, so after this pass it
                    // holds no rows.
                    B2baNotInGstr2B = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                }

                // Every B2BA category is driven by the auto-filled rows. The partner lookups
                // inside this block read DataSourcePurchaseReg, so that source is expected to be
                // loaded whenever this one is.
                if (DataSourceAutoFillB2BA != null)
                {
                    ProgressPanel.progressText = "Getting B2BA Exact Match Records...";
                    await Task.Delay(20);
                    
                    B2baExactMatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                    // Flag 1 rows that have a supplier GSTIN are sorted by GSTIN, then document
                    // date, then document number, so the grid groups them by supplier. Rows with a
                    // null or empty GSTIN never reach this tab.
                    var B2baExactMatchInv = DataSourceAutoFillB2BA.Where(x => x.ReconcilationFlag == 1 && !string.IsNullOrEmpty(x.SupplierGstin)).OrderBy(x => x.SupplierGstin).ThenBy(x => x.DocumentDate).ThenBy(x => x.DocumentNumber).ToList();
                    if (B2baExactMatchInv != null)
                        foreach (var B2baExactMatchInvItem in B2baExactMatchInv)
                        {
                            // The partner is the first purchase-register row that is also flagged
                            // 1 and has the same GSTIN and document number after trimming and
                            // upper-casing, plus the same document type, which must be "I". For
                            // example " inv-7 " and "INV-7" count as the same number. An
                            // auto-filled row of any other type finds no partner. A
                            // purchase-register row that fits two auto-filled rows is returned for
                            // both of them.
                            var PRData = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag == 1 && x.SupplierGstin.ToString().Trim().ToUpper() == B2baExactMatchInvItem.SupplierGstin.ToString().Trim().ToUpper() && x.DocumentNumber.ToString().Trim().ToUpper() == B2baExactMatchInvItem.DocumentNumber.ToString().Trim().ToUpper() && x.DocumentType == B2baExactMatchInvItem.DocumentType && x.DocumentType == "I");
                            // The auto-filled row goes in first and its partner straight after it,
                            // so each pair sits on adjacent grid rows.
                            B2baExactMatch.Add(B2baExactMatchInvItem);
                            // Without a partner the auto-filled row is listed alone and no
                            // purchase-register row is touched.
                            if (PRData != null)
                            {
                                // Writes the auto-filled row's filing period onto the
                                // purchase-register object itself, so the value is also visible
                                // through DataSourcePurchaseReg. If the same partner is matched
                                // twice, the later auto-filled row's period is the one kept.
                                PRData.FilingPeriodInAnx2 = B2baExactMatchInvItem.FilingPeriod;
                                B2baExactMatch.Add(PRData);

                            }
                        }

                    ProgressPanel.progressText = "Getting B2BA Not in Purchase Register Records...";
                    await Task.Delay(20);
                    
                    // Flag 5 rows have no purchase-register counterpart. They are listed as they
                    // come, unsorted and without the non-empty GSTIN filter that the paired
                    // categories apply.
                    B2baNotInPurchaseRegister = new ObservableCollection<AnnualPurchaseRegisterInfo>(DataSourceAutoFillB2BA.Where(x => x.ReconcilationFlag == 5));

                    ProgressPanel.progressText = "Getting B2BA Mismatch Records...";
                    await Task.Delay(20);
                    
                    B2baMismatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                    // Flag 4 rows, filtered and sorted exactly like the exact-match list.
                    var B2baMismatchInv = DataSourceAutoFillB2BA.Where(x => x.ReconcilationFlag == 4 && !string.IsNullOrEmpty(x.SupplierGstin)).OrderBy(x => x.SupplierGstin).ThenBy(x => x.DocumentDate).ThenBy(x => x.DocumentNumber).ToList();
                    if (B2baMismatchInv != null)
                        foreach (var B2baMismatchInvItem in B2baMismatchInv)
                        {
                            // The partner lookup uses the same keys as the exact-match step but
                            // requires flag 4. Amounts and dates are not part of the key, so they
                            // are what the flags below report.
                            var PRData = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag == 4 && x.SupplierGstin.ToString().Trim().ToUpper() == B2baMismatchInvItem.SupplierGstin.ToString().Trim().ToUpper() && x.DocumentNumber.ToString().Trim().ToUpper() == B2baMismatchInvItem.DocumentNumber.ToString().Trim().ToUpper() && x.DocumentType == B2baMismatchInvItem.DocumentType && x.DocumentType == "I");

                            // All eleven flags are reset to 0 first. They live on the auto-filled
                            // row object, and the code below only ever sets them to 2, so without
                            // this reset a 2 from an earlier pass would survive.
                            B2baMismatchInvItem.CessMismatchFlag = 0;
                            B2baMismatchInvItem.CgstMismatchFlag = 0;
                            B2baMismatchInvItem.DocumentDateMismatchFlag = 0;
                            B2baMismatchInvItem.DocumentNumberMismatchFlag = 0;
                            B2baMismatchInvItem.DocumentTypeMismatchFlag = 0;
                            B2baMismatchInvItem.IgstMismatchFlag = 0;
                            B2baMismatchInvItem.SgstMismatchFlag = 0;
                            B2baMismatchInvItem.SupplierGstinMismatchFlag = 0;
                            B2baMismatchInvItem.TaxableValueMismatchFlag = 0;
                            B2baMismatchInvItem.TotalAmountMismatchFlag = 0;
                            B2baMismatchInvItem.TotalTaxMismatchFlag = 0;
                            // With no partner every field is marked 2, so the grid shows the whole
                            // row as differing.
                            if (PRData == null)
                            {
                                B2baMismatchInvItem.CessMismatchFlag = 2;
                                B2baMismatchInvItem.CgstMismatchFlag = 2;
                                B2baMismatchInvItem.DocumentDateMismatchFlag = 2;
                                B2baMismatchInvItem.DocumentNumberMismatchFlag = 2;
                                B2baMismatchInvItem.DocumentTypeMismatchFlag = 2;
                                B2baMismatchInvItem.IgstMismatchFlag = 2;
                                B2baMismatchInvItem.SgstMismatchFlag = 2;
                                B2baMismatchInvItem.SupplierGstinMismatchFlag = 2;
                                B2baMismatchInvItem.TaxableValueMismatchFlag = 2;
                                B2baMismatchInvItem.TotalAmountMismatchFlag = 2;
                                B2baMismatchInvItem.TotalTaxMismatchFlag = 2;
                            }
                            else
                            {
                                // Nullable amounts are compared with !=, so two nulls count as
                                // equal while null against 0 counts as different. For example,
                                // Cgst 900.00 against 900.50 sets CgstMismatchFlag to 2. No
                                // rounding tolerance applies here, whatever the checkbox says.
                                if (B2baMismatchInvItem.Cess != PRData.Cess) B2baMismatchInvItem.CessMismatchFlag = 2;

                                if (B2baMismatchInvItem.Cgst != PRData.Cgst) B2baMismatchInvItem.CgstMismatchFlag = 2;

                                // The empty branch leaves the flag at 0 when the dates are equal;
                                // only a differing date sets it to 2.
                                if (!(B2baMismatchInvItem.DocumentDate != PRData.DocumentDate)) { }
                                else B2baMismatchInvItem.DocumentDateMismatchFlag = 2;

                                // Number and GSTIN are trimmed and upper-cased just as in the
                                // lookup. So when a partner came from that lookup, these two flags
                                // and the document type flag always stay 0.
                                if (B2baMismatchInvItem.DocumentNumber.ToString().Trim().ToUpper() != PRData.DocumentNumber.ToString().Trim().ToUpper())
                                    B2baMismatchInvItem.DocumentNumberMismatchFlag = 2;

                                // Document type is compared exactly, with no trimming or case
                                // change.
                                if (B2baMismatchInvItem.DocumentType != PRData.DocumentType) B2baMismatchInvItem.DocumentTypeMismatchFlag = 2;

                                if (B2baMismatchInvItem.Igst != PRData.Igst) B2baMismatchInvItem.IgstMismatchFlag = 2;

                                if (B2baMismatchInvItem.Sgst != PRData.Sgst) B2baMismatchInvItem.SgstMismatchFlag = 2;

                                if (B2baMismatchInvItem.SupplierGstin.ToString().Trim().ToUpper() != PRData.SupplierGstin.ToString().Trim().ToUpper())
                                    B2baMismatchInvItem.SupplierGstinMismatchFlag = 2;

                                if (B2baMismatchInvItem.TaxableValue != PRData.TaxableValue)
                                    B2baMismatchInvItem.TaxableValueMismatchFlag = 2;

                                // TotalAmount is not a lookup key in any category, so this flag
                                // can be 2 even for an otherwise identical pair.
                                if (B2baMismatchInvItem.TotalAmount != PRData.TotalAmount) B2baMismatchInvItem.TotalAmountMismatchFlag = 2;

                                if (B2baMismatchInvItem.TotalTax != PRData.TotalTax) B2baMismatchInvItem.TotalTaxMismatchFlag = 2;
                            }

                            // Pair order matches the exact-match list: auto-filled row first, then
                            // its partner.
                            B2baMismatch.Add(B2baMismatchInvItem);
                            if (PRData != null)
                            {
                                PRData.FilingPeriodInAnx2 = B2baMismatchInvItem.FilingPeriod;
                                B2baMismatch.Add(PRData);
                            }
                        }

                    ProgressPanel.progressText = "Getting B2BA Partial Match Records...";
                    await Task.Delay(20);
                    
                    B2baPartialMatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                    // Flag 2 rows, filtered and sorted like the other paired lists.
                    var B2baPartialMatchInv = DataSourceAutoFillB2BA.Where(x => x.ReconcilationFlag == 2 && !string.IsNullOrEmpty(x.SupplierGstin)).OrderBy(x => x.SupplierGstin).ThenBy(x => x.DocumentDate).ThenBy(x => x.DocumentNumber).ToList();
                    if (B2baPartialMatchInv != null)
                        foreach (var B2baPartialMatchInvItem in B2baPartialMatchInv)
                        {
                            // Both branches below overwrite this instance with the result of
                            // FirstOrDefault, so PRData ends up null when nothing matches.
                            AnnualPurchaseRegisterInfo PRData = new AnnualPurchaseRegisterInfo();
                            // chkMatchWithRounding chooses between tolerant and exact comparison
                            // of amounts in the lookup. With tolerance, taxable values 1000.40 and
                            // 1001.30 round to 1000 and 1001 and have different floors. Their gap
                            // of 0.90 is still within 1, so they agree. 1000.00 and 1001.50 do not
                            // agree.
                            if (chkMatchWithRounding.IsChecked.Value)
                            {
                                // A partner must be flagged 2 and have the same document type,
                                // which must be "I". Its GSTIN must also be equal, compared
                                // case-insensitively but without trimming. On top of that there
                                // are eight alternatives, each leaving out one of DocumentNumber,
                                // DocumentDate, TaxableValue, TotalTax, Igst, Cess, Cgst and Sgst,
                                // and requiring the other seven to agree. So at most one of those
                                // eight may differ. Two amounts agree when they round to the same
                                // whole number, share a floor, or differ by at most 1. The first
                                // two already imply a gap of at most 1, so in effect the test is a
                                // difference of 1 or less, with null read as 0.
                                PRData = DataSourcePurchaseReg.FirstOrDefault(x =>
                                   x.ReconcilationFlag == 2 && x.SupplierGstin.ToUpper() == B2baPartialMatchInvItem.SupplierGstin.ToUpper() && x.DocumentType == B2baPartialMatchInvItem.DocumentType && x.DocumentType == "I" && (
                                   (x.DocumentNumber.Trim().ToUpper() == B2baPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2baPartialMatchInvItem.DocumentDate && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.TaxableValue ?? 0, 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2baPartialMatchInvItem?.TaxableValue ?? 0) || Math.Abs((x?.TaxableValue ?? 0) - (B2baPartialMatchInvItem.TaxableValue ?? 0)) <= 1) && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2baPartialMatchInvItem?.TotalTax ?? 0) || Math.Abs((x?.TotalTax ?? 0) - (B2baPartialMatchInvItem.TotalTax ?? 0)) <= 1) && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Igst ?? 0) || Math.Abs((x?.Igst ?? 0) - (B2baPartialMatchInvItem.Igst ?? 0)) <= 1) && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Cess ?? 0) || Math.Abs((x?.Cess ?? 0) - (B2baPartialMatchInvItem.Cess ?? 0)) <= 1) && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Cgst ?? 0) || Math.Abs((x?.Cgst ?? 0) - (B2baPartialMatchInvItem.Cgst ?? 0)) <= 1)) ||
                                   (x.DocumentNumber.Trim().ToUpper() == B2baPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2baPartialMatchInvItem.DocumentDate && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.TaxableValue ?? 0, 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2baPartialMatchInvItem?.TaxableValue ?? 0) || Math.Abs((x?.TaxableValue ?? 0) - (B2baPartialMatchInvItem.TaxableValue ?? 0)) <= 1) && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2baPartialMatchInvItem?.TotalTax ?? 0) || Math.Abs((x?.TotalTax ?? 0) - (B2baPartialMatchInvItem.TotalTax ?? 0)) <= 1) && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Igst ?? 0) || Math.Abs((x?.Igst ?? 0) - (B2baPartialMatchInvItem.Igst ?? 0)) <= 1) && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Cess ?? 0) || Math.Abs((x?.Cess ?? 0) - (B2baPartialMatchInvItem.Cess ?? 0)) <= 1) && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Sgst ?? 0) || Math.Abs((x?.Sgst ?? 0) - (B2baPartialMatchInvItem.Sgst ?? 0)) <= 1)) ||
                                   (x.DocumentNumber.Trim().ToUpper() == B2baPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2baPartialMatchInvItem.DocumentDate && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.TaxableValue ?? 0, 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2baPartialMatchInvItem?.TaxableValue ?? 0) || Math.Abs((x?.TaxableValue ?? 0) - (B2baPartialMatchInvItem.TaxableValue ?? 0)) <= 1) && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2baPartialMatchInvItem?.TotalTax ?? 0) || Math.Abs((x?.TotalTax ?? 0) - (B2baPartialMatchInvItem.TotalTax ?? 0)) <= 1) && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Igst ?? 0) || Math.Abs((x?.Igst ?? 0) - (B2baPartialMatchInvItem.Igst ?? 0)) <= 1) && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Cgst ?? 0) || Math.Abs((x?.Cgst ?? 0) - (B2baPartialMatchInvItem.Cgst ?? 0)) <= 1) && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Sgst ?? 0) || Math.Abs((x?.Sgst ?? 0) - (B2baPartialMatchInvItem.Sgst ?? 0)) <= 1)) ||
                                   (x.DocumentNumber.Trim().ToUpper() == B2baPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2baPartialMatchInvItem.DocumentDate && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.TaxableValue ?? 0, 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2baPartialMatchInvItem?.TaxableValue ?? 0) || Math.Abs((x?.TaxableValue ?? 0) - (B2baPartialMatchInvItem.TaxableValue ?? 0)) <= 1) && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2baPartialMatchInvItem?.TotalTax ?? 0) || Math.Abs((x?.TotalTax ?? 0) - (B2baPartialMatchInvItem.TotalTax ?? 0)) <= 1) && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Cess ?? 0) || Math.Abs((x?.Cess ?? 0) - (B2baPartialMatchInvItem.Cess ?? 0)) <= 1) && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Cgst ?? 0) || Math.Abs((x?.Cgst ?? 0) - (B2baPartialMatchInvItem.Cgst ?? 0)) <= 1) && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Sgst ?? 0) || Math.Abs((x?.Sgst ?? 0) - (B2baPartialMatchInvItem.Sgst ?? 0)) <= 1)) ||
                                   (x.DocumentNumber.Trim().ToUpper() == B2baPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2baPartialMatchInvItem.DocumentDate && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.TaxableValue ?? 0, 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2baPartialMatchInvItem?.TaxableValue ?? 0) || Math.Abs((x?.TaxableValue ?? 0) - (B2baPartialMatchInvItem.TaxableValue ?? 0)) <= 1) && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Igst ?? 0) || Math.Abs((x?.Igst ?? 0) - (B2baPartialMatchInvItem.Igst ?? 0)) <= 1) && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Cess ?? 0) || Math.Abs((x?.Cess ?? 0) - (B2baPartialMatchInvItem.Cess ?? 0)) <= 1) && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Cgst ?? 0) || Math.Abs((x?.Cgst ?? 0) - (B2baPartialMatchInvItem.Cgst ?? 0)) <= 1) && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Sgst ?? 0) || Math.Abs((x?.Sgst ?? 0) - (B2baPartialMatchInvItem.Sgst ?? 0)) <= 1)) ||
                                   (x.DocumentNumber.Trim().ToUpper() == B2baPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2baPartialMatchInvItem.DocumentDate && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2baPartialMatchInvItem?.TotalTax ?? 0) || Math.Abs((x?.TotalTax ?? 0) - (B2baPartialMatchInvItem.TotalTax ?? 0)) <= 1) && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Igst ?? 0) || Math.Abs((x?.Igst ?? 0) - (B2baPartialMatchInvItem.Igst ?? 0)) <= 1) && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Cess ?? 0) || Math.Abs((x?.Cess ?? 0) - (B2baPartialMatchInvItem.Cess ?? 0)) <= 1) && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Cgst ?? 0) || Math.Abs((x?.Cgst ?? 0) - (B2baPartialMatchInvItem.Cgst ?? 0)) <= 1) && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Sgst ?? 0) || Math.Abs((x?.Sgst ?? 0) - (B2baPartialMatchInvItem.Sgst ?? 0)) <= 1)) ||
                                   (x.DocumentNumber.Trim().ToUpper() == B2baPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.TaxableValue ?? 0, 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2baPartialMatchInvItem?.TaxableValue ?? 0) || Math.Abs((x?.TaxableValue ?? 0) - (B2baPartialMatchInvItem.TaxableValue ?? 0)) <= 1) && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2baPartialMatchInvItem?.TotalTax ?? 0) || Math.Abs((x?.TotalTax ?? 0) - (B2baPartialMatchInvItem.TotalTax ?? 0)) <= 1) && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Igst ?? 0) || Math.Abs((x?.Igst ?? 0) - (B2baPartialMatchInvItem.Igst ?? 0)) <= 1) && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Cess ?? 0) || Math.Abs((x?.Cess ?? 0) - (B2baPartialMatchInvItem.Cess ?? 0)) <= 1) && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Cgst ?? 0) || Math.Abs((x?.Cgst ?? 0) - (B2baPartialMatchInvItem.Cgst ?? 0)) <= 1) && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Sgst ?? 0) || Math.Abs((x?.Sgst ?? 0) - (B2baPartialMatchInvItem.Sgst ?? 0)) <= 1)) ||
                                   (x.DocumentDate == B2baPartialMatchInvItem.DocumentDate && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.TaxableValue ?? 0, 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2baPartialMatchInvItem?.TaxableValue ?? 0) || Math.Abs((x?.TaxableValue ?? 0) - (B2baPartialMatchInvItem.TaxableValue ?? 0)) <= 1) && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2baPartialMatchInvItem?.TotalTax ?? 0) || Math.Abs((x?.TotalTax ?? 0) - (B2baPartialMatchInvItem.TotalTax ?? 0)) <= 1) && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Igst ?? 0) || Math.Abs((x?.Igst ?? 0) - (B2baPartialMatchInvItem.Igst ?? 0)) <= 1) && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Cess ?? 0) || Math.Abs((x?.Cess ?? 0) - (B2baPartialMatchInvItem.Cess ?? 0)) <= 1) && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Cgst ?? 0) || Math.Abs((x?.Cgst ?? 0) - (B2baPartialMatchInvItem.Cgst ?? 0)) <= 1) && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Sgst ?? 0) || Math.Abs((x?.Sgst ?? 0) - (B2baPartialMatchInvItem.Sgst ?? 0)) <= 1))));
                            }
                            else
                            {
                                // Uses the same eight leave-one-out alternatives with plain
                                // equality. Here a null amount only equals another null, and
                                // 1000.00 never equals 1000.01.
                                PRData = DataSourcePurchaseReg.FirstOrDefault(x =>
                                   x.ReconcilationFlag == 2 && x.SupplierGstin.ToUpper() == B2baPartialMatchInvItem.SupplierGstin.ToUpper() && x.DocumentType == B2baPartialMatchInvItem.DocumentType && x.DocumentType == "I" && (
                                   (x.DocumentNumber.Trim().ToUpper() == B2baPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2baPartialMatchInvItem.DocumentDate && x.TaxableValue == B2baPartialMatchInvItem.TaxableValue && x.TotalTax == B2baPartialMatchInvItem.TotalTax && x.Igst == B2baPartialMatchInvItem.Igst && x.Cess == B2baPartialMatchInvItem.Cess && x.Cgst == B2baPartialMatchInvItem.Cgst) ||
                                   (x.DocumentNumber.Trim().ToUpper() == B2baPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2baPartialMatchInvItem.DocumentDate && x.TaxableValue == B2baPartialMatchInvItem.TaxableValue && x.TotalTax == B2baPartialMatchInvItem.TotalTax && x.Igst == B2baPartialMatchInvItem.Igst && x.Cess == B2baPartialMatchInvItem.Cess && x.Sgst == B2baPartialMatchInvItem.Sgst) ||
                                   (x.DocumentNumber.Trim().ToUpper() == B2baPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2baPartialMatchInvItem.DocumentDate && x.TaxableValue == B2baPartialMatchInvItem.TaxableValue && x.TotalTax == B2baPartialMatchInvItem.TotalTax && x.Igst == B2baPartialMatchInvItem.Igst && x.Cgst == B2baPartialMatchInvItem.Cgst && x.Sgst == B2baPartialMatchInvItem.Sgst) ||
                                   (x.DocumentNumber.Trim().ToUpper() == B2baPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2baPartialMatchInvItem.DocumentDate && x.TaxableValue == B2baPartialMatchInvItem.TaxableValue && x.TotalTax == B2baPartialMatchInvItem.TotalTax && x.Cess == B2baPartialMatchInvItem.Cess && x.Cgst == B2baPartialMatchInvItem.Cgst && x.Sgst == B2baPartialMatchInvItem.Sgst) ||
                                   (x.DocumentNumber.Trim().ToUpper() == B2baPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2baPartialMatchInvItem.DocumentDate && x.TaxableValue == B2baPartialMatchInvItem.TaxableValue && x.Igst == B2baPartialMatchInvItem.Igst && x.Cess == B2baPartialMatchInvItem.Cess && x.Cgst == B2baPartialMatchInvItem.Cgst && x.Sgst == B2baPartialMatchInvItem.Sgst) ||
                                   (x.DocumentNumber.Trim().ToUpper() == B2baPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2baPartialMatchInvItem.DocumentDate && x.TotalTax == B2baPartialMatchInvItem.TotalTax && x.Igst == B2baPartialMatchInvItem.Igst && x.Cess == B2baPartialMatchInvItem.Cess && x.Cgst == B2baPartialMatchInvItem.Cgst && x.Sgst == B2baPartialMatchInvItem.Sgst) ||
                                   (x.DocumentNumber.Trim().ToUpper() == B2baPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.TaxableValue == B2baPartialMatchInvItem.TaxableValue && x.TotalTax == B2baPartialMatchInvItem.TotalTax && x.Igst == B2baPartialMatchInvItem.Igst && x.Cess == B2baPartialMatchInvItem.Cess && x.Cgst == B2baPartialMatchInvItem.Cgst && x.Sgst == B2baPartialMatchInvItem.Sgst) ||
                                   (x.DocumentDate == B2baPartialMatchInvItem.DocumentDate && x.TaxableValue == B2baPartialMatchInvItem.TaxableValue && x.TotalTax == B2baPartialMatchInvItem.TotalTax && x.Igst == B2baPartialMatchInvItem.Igst && x.Cess == B2baPartialMatchInvItem.Cess && x.Cgst == B2baPartialMatchInvItem.Cgst && x.Sgst == B2baPartialMatchInvItem.Sgst)));
                            }    
                            
                            // The reset and flagging rules are the same as in the mismatch step.
                            B2baPartialMatchInvItem.CessMismatchFlag = 0;
                            B2baPartialMatchInvItem.CgstMismatchFlag = 0;
                            B2baPartialMatchInvItem.DocumentDateMismatchFlag = 0;
                            B2baPartialMatchInvItem.DocumentNumberMismatchFlag = 0;
                            B2baPartialMatchInvItem.DocumentTypeMismatchFlag = 0;
                            B2baPartialMatchInvItem.IgstMismatchFlag = 0;
                            B2baPartialMatchInvItem.SgstMismatchFlag = 0;
                            B2baPartialMatchInvItem.SupplierGstinMismatchFlag = 0;
                            B2baPartialMatchInvItem.TaxableValueMismatchFlag = 0;
                            B2baPartialMatchInvItem.TotalAmountMismatchFlag = 0;
                            B2baPartialMatchInvItem.TotalTaxMismatchFlag = 0;
                            // Flag-2 rows on the two sides need not satisfy any alternative, so a
                            // missing partner can happen here too. The auto-filled row is then
                            // shown alone with every field flagged.
                            if (PRData == null)
                            {
                                B2baPartialMatchInvItem.CessMismatchFlag = 2;
                                B2baPartialMatchInvItem.CgstMismatchFlag = 2;
                                B2baPartialMatchInvItem.DocumentDateMismatchFlag = 2;
                                B2baPartialMatchInvItem.DocumentNumberMismatchFlag = 2;
                                B2baPartialMatchInvItem.DocumentTypeMismatchFlag = 2;
                                B2baPartialMatchInvItem.IgstMismatchFlag = 2;
                                B2baPartialMatchInvItem.SgstMismatchFlag = 2;
                                B2baPartialMatchInvItem.SupplierGstinMismatchFlag = 2;
                                B2baPartialMatchInvItem.TaxableValueMismatchFlag = 2;
                                B2baPartialMatchInvItem.TotalAmountMismatchFlag = 2;
                                B2baPartialMatchInvItem.TotalTaxMismatchFlag = 2;
                            }
                            else
                            {
                                // These checks are exact even when the lookup used tolerance. A
                                // partner accepted with taxable value 1001.30 against 1000.40
                                // still gets TaxableValueMismatchFlag 2. The one field an
                                // alternative left out can also differ and be flagged here.
                                if (B2baPartialMatchInvItem.Cess != PRData.Cess) B2baPartialMatchInvItem.CessMismatchFlag = 2;

                                if (B2baPartialMatchInvItem.Cgst != PRData.Cgst) B2baPartialMatchInvItem.CgstMismatchFlag = 2;

                                if (!(B2baPartialMatchInvItem.DocumentDate != PRData.DocumentDate)) { }
                                else B2baPartialMatchInvItem.DocumentDateMismatchFlag = 2;

                                if (B2baPartialMatchInvItem.DocumentNumber.ToString().Trim().ToUpper() != PRData.DocumentNumber.ToString().Trim().ToUpper())
                                    B2baPartialMatchInvItem.DocumentNumberMismatchFlag = 2;

                                if (B2baPartialMatchInvItem.DocumentType != PRData.DocumentType) B2baPartialMatchInvItem.DocumentTypeMismatchFlag = 2;

                                if (B2baPartialMatchInvItem.Igst != PRData.Igst) B2baPartialMatchInvItem.IgstMismatchFlag = 2;

                                if (B2baPartialMatchInvItem.Sgst != PRData.Sgst) B2baPartialMatchInvItem.SgstMismatchFlag = 2;

                                // The lookup required an untrimmed, case-insensitive GSTIN match.
                                // For any partner it returned, this trimmed comparison therefore
                                // finds them equal and the flag stays 0.
                                if (B2baPartialMatchInvItem.SupplierGstin.ToString().Trim().ToUpper() != PRData.SupplierGstin.ToString().Trim().ToUpper())
                                    B2baPartialMatchInvItem.SupplierGstinMismatchFlag = 2;

                                if (B2baPartialMatchInvItem.TaxableValue != PRData.TaxableValue)
                                    B2baPartialMatchInvItem.TaxableValueMismatchFlag = 2;

                                if (B2baPartialMatchInvItem.TotalAmount != PRData.TotalAmount) B2baPartialMatchInvItem.TotalAmountMismatchFlag = 2;

                                if (B2baPartialMatchInvItem.TotalTax != PRData.TotalTax) B2baPartialMatchInvItem.TotalTaxMismatchFlag = 2;
                            }

                            // The auto-filled row is added first and its partner after it, as in
                            // the other paired lists.
                            B2baPartialMatch.Add(B2baPartialMatchInvItem);
                            if (PRData != null)
                            {
                                PRData.FilingPeriodInAnx2 = B2baPartialMatchInvItem.FilingPeriod;
                                B2baPartialMatch.Add(PRData);
                            }
                        }

                    ProgressPanel.progressText = "Getting B2BA Probable Match Records...";
                    await Task.Delay(20);
                    
                    B2baProbableMatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                    // Flag 3 rows, filtered and sorted like the other paired lists.
                    var B2baProbableMatchInv = DataSourceAutoFillB2BA.Where(x => x.ReconcilationFlag == 3 && !string.IsNullOrEmpty(x.SupplierGstin)).OrderBy(x => x.SupplierGstin).ThenBy(x => x.DocumentDate).ThenBy(x => x.DocumentNumber).ToList();
                    if (B2baProbableMatchInv != null)
                        foreach (var B2baProbableMatchInvItem in B2baProbableMatchInv)
                        {
                            // Overwritten by one of the lookups below, so it is null when no
                            // partner is found.
                            AnnualPurchaseRegisterInfo PRData = new AnnualPurchaseRegisterInfo();
                            if (chkMatchWithRounding.IsChecked.Value)
                            {
                                // A partner must be flagged 3 with document type "I", and must
                                // either share the GSTIN (trimmed, upper-cased) or share the
                                // document type. Since the partner's type is "I", any auto-filled
                                // row of type "I" passes that test even with a different GSTIN.
                                // Document number and date must be equal. TaxableValue, TotalTax,
                                // Igst, Cgst, Sgst and Cess must each be within 1 under the same
                                // tolerance as the partial match.
                                PRData = DataSourcePurchaseReg.FirstOrDefault(x =>
                                   x.ReconcilationFlag == 3 && x.DocumentType == "I" && ((x.SupplierGstin.ToString().Trim().ToUpper() == B2baProbableMatchInvItem.SupplierGstin.ToString().Trim().ToUpper() || x.DocumentType == B2baProbableMatchInvItem.DocumentType) && ((x.DocumentNumber.ToString().Trim().ToUpper() == B2baProbableMatchInvItem.DocumentNumber.ToString().Trim().ToUpper() && (Math.Round(x.TaxableValue ?? 0, 0) == Math.Round(B2baProbableMatchInvItem.TaxableValue ?? 0, 0) || Math.Floor(x.TaxableValue ?? 0) == Math.Floor(B2baProbableMatchInvItem.TaxableValue ?? 0) || Math.Abs((x?.TaxableValue ?? 0) - (B2baProbableMatchInvItem.TaxableValue ?? 0)) <= 1) && (x.DocumentDate == B2baProbableMatchInvItem.DocumentDate && (Math.Round(x.TotalTax ?? 0, 0) == Math.Round(B2baProbableMatchInvItem.TotalTax ?? 0, 0) || Math.Floor(x.TotalTax ?? 0) == Math.Floor(B2baProbableMatchInvItem.TotalTax ?? 0) || Math.Abs((x?.TotalTax ?? 0) - (B2baProbableMatchInvItem.TotalTax ?? 0)) <= 1) && (Math.Round(x.Igst ?? 0, 0) == Math.Round(B2baProbableMatchInvItem.Igst ?? 0, 0) || Math.Floor(x.Igst ?? 0) == Math.Floor(B2baProbableMatchInvItem.Igst ?? 0) || Math.Abs((x?.Igst ?? 0) - (B2baProbableMatchInvItem.Igst ?? 0)) <= 1) && (Math.Round(x.Cgst ?? 0, 0) == Math.Round(B2baProbableMatchInvItem.Cgst ?? 0, 0) || Math.Floor(x.Cgst ?? 0) == Math.Floor(B2baProbableMatchInvItem.Cgst ?? 0) || Math.Abs((x?.Cgst ?? 0) - (B2baProbableMatchInvItem.Cgst ?? 0)) <= 1) && (Math.Round(x.Sgst ?? 0, 0) == Math.Round(B2baProbableMatchInvItem.Sgst ?? 0, 0) || Math.Floor(x.Sgst ?? 0) == Math.Floor(B2baProbableMatchInvItem.Sgst ?? 0) || Math.Abs((x?.Sgst ?? 0) - (B2baProbableMatchInvItem.Sgst ?? 0)) <= 1) && (Math.Round(x.Cess ?? 0, 0) == Math.Round(B2baProbableMatchInvItem.Cess ?? 0, 0) || Math.Floor(x.Cess ?? 0) == Math.Floor(B2baProbableMatchInvItem.Cess ?? 0) || Math.Abs((x?.Cess ?? 0) - (B2baProbableMatchInvItem.Cess ?? 0)) <= 1))))));
                            }
                            else
                            {
                                // Same keys, with every amount compared by plain equality. For
                                // example, an auto-filled row of type "I" whose GSTIN differs from
                                // the partner's, but whose number, date and amounts all match, is
                                // still paired. Its SupplierGstinMismatchFlag is then set to 2
                                // below.
                                PRData = DataSourcePurchaseReg.FirstOrDefault(x =>
                                  x.ReconcilationFlag == 3 && x.DocumentType == "I" && ((x.SupplierGstin.ToString().Trim().ToUpper() == B2baProbableMatchInvItem.SupplierGstin.ToString().Trim().ToUpper() || x.DocumentType == B2baProbableMatchInvItem.DocumentType) && ((x.DocumentNumber.ToString().Trim().ToUpper() == B2baProbableMatchInvItem.DocumentNumber.ToString().Trim().ToUpper() && x.TaxableValue == B2baProbableMatchInvItem.TaxableValue && x.DocumentDate == B2baProbableMatchInvItem.DocumentDate && x.TotalTax == B2baProbableMatchInvItem.TotalTax && x.Igst == B2baProbableMatchInvItem.Igst && x.Cgst == B2baProbableMatchInvItem.Cgst && x.Sgst == B2baProbableMatchInvItem.Sgst && x.Cess == B2baProbableMatchInvItem.Cess))));
                            }

                            // The reset and flagging rules are the same as in the mismatch step.
                            B2baProbableMatchInvItem.CessMismatchFlag = 0;
                            B2baProbableMatchInvItem.CgstMismatchFlag = 0;
                            B2baProbableMatchInvItem.DocumentDateMismatchFlag = 0;
                            B2baProbableMatchInvItem.DocumentNumberMismatchFlag = 0;
                            B2baProbableMatchInvItem.DocumentTypeMismatchFlag = 0;
                            B2baProbableMatchInvItem.IgstMismatchFlag = 0;
                            B2baProbableMatchInvItem.SgstMismatchFlag = 0;
                            B2baProbableMatchInvItem.SupplierGstinMismatchFlag = 0;
                            B2baProbableMatchInvItem.TaxableValueMismatchFlag = 0;
                            B2baProbableMatchInvItem.TotalAmountMismatchFlag = 0;
                            B2baProbableMatchInvItem.TotalTaxMismatchFlag = 0;
                            if (PRData == null)
                            {
                                B2baProbableMatchInvItem.CessMismatchFlag = 2;
                                B2baProbableMatchInvItem.CgstMismatchFlag = 2;
                                B2baProbableMatchInvItem.DocumentDateMismatchFlag = 2;
                                B2baProbableMatchInvItem.DocumentNumberMismatchFlag = 2;
                                B2baProbableMatchInvItem.DocumentTypeMismatchFlag = 2;
                                B2baProbableMatchInvItem.IgstMismatchFlag = 2;
                                B2baProbableMatchInvItem.SgstMismatchFlag = 2;
                                B2baProbableMatchInvItem.SupplierGstinMismatchFlag = 2;
                                B2baProbableMatchInvItem.TaxableValueMismatchFlag = 2;
                                B2baProbableMatchInvItem.TotalAmountMismatchFlag = 2;
                                B2baProbableMatchInvItem.TotalTaxMismatchFlag = 2;
                            }
                            else
                            {
                                if (B2baProbableMatchInvItem.Cess != PRData.Cess) B2baProbableMatchInvItem.CessMismatchFlag = 2;

                                if (B2baProbableMatchInvItem.Cgst != PRData.Cgst) B2baProbableMatchInvItem.CgstMismatchFlag = 2;

                                if (!(B2baProbableMatchInvItem.DocumentDate != PRData.DocumentDate)) { }
                                else B2baProbableMatchInvItem.DocumentDateMismatchFlag = 2;

                                if (B2baProbableMatchInvItem.DocumentNumber.ToString().Trim().ToUpper() != PRData.DocumentNumber.ToString().Trim().ToUpper())
                                    B2baProbableMatchInvItem.DocumentNumberMismatchFlag = 2;

                                if (B2baProbableMatchInvItem.DocumentType != PRData.DocumentType) B2baProbableMatchInvItem.DocumentTypeMismatchFlag = 2;

                                if (B2baProbableMatchInvItem.Igst != PRData.Igst) B2baProbableMatchInvItem.IgstMismatchFlag = 2;

                                if (B2baProbableMatchInvItem.Sgst != PRData.Sgst) B2baProbableMatchInvItem.SgstMismatchFlag = 2;

                                // This is the flag that can turn 2 for a found partner, because
                                // the lookup lets GSTINs differ when the document types agree.
                                if (B2baProbableMatchInvItem.SupplierGstin.ToString().Trim().ToUpper() != PRData.SupplierGstin.ToString().Trim().ToUpper())
                                    B2baProbableMatchInvItem.SupplierGstinMismatchFlag = 2;

                                if (B2baProbableMatchInvItem.TaxableValue != PRData.TaxableValue)
                                    B2baProbableMatchInvItem.TaxableValueMismatchFlag = 2;

                                if (B2baProbableMatchInvItem.TotalAmount != PRData.TotalAmount) B2baProbableMatchInvItem.TotalAmountMismatchFlag = 2;

                                if (B2baProbableMatchInvItem.TotalTax != PRData.TotalTax) B2baProbableMatchInvItem.TotalTaxMismatchFlag = 2;
                            }

                            // The pair order and the copying of the filing period onto the partner
                            // are the same as in the other paired lists.
                            B2baProbableMatch.Add(B2baProbableMatchInvItem);
                            if (PRData != null)
                            {
                                PRData.FilingPeriodInAnx2 = B2baProbableMatchInvItem.FilingPeriod;
                                B2baProbableMatch.Add(PRData);
                            }
                        }
                }

                // Each paired tab counts only items whose ViewMode is "Auto Filled Data", and only
                // those with a non-null GSTIN, taxable value or document number. The ?. with ?? 0
                // gives 0 for a collection that was never created. For example, three flag-1
                // auto-filled rows, two with partners, make five grid rows. If the auto-filled
                // rows carry that ViewMode and the partners do not, the header reads Exact
                // Match(3).
                int B2baExact = B2baExactMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Count() ?? 0;
                int B2baMis = B2baMismatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Count() ?? 0;
                int B2baPart = B2baPartialMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Count() ?? 0;
                int B2baProb = B2baProbableMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Count() ?? 0;
                // The not-in-purchase-register list has no partners, so every item that passes the
                // null test is counted, whatever its ViewMode.
                int B2baNotInPr = B2baNotInPurchaseRegister?.Where(x => x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null).Count() ?? 0;

                // Headers take the form title then count in brackets, so an empty or never-built
                // list gives, for example, Partial Match(0).
                TabB2baExactMatchRecord.Header = string.Format("Exact Match({0})", B2baExact);
                TabB2baPartialMatchRecord.Header = string.Format("Partial Match({0})", B2baPart);
                TabB2baProbableMatchRecord.Header = string.Format("Probable Match({0})", B2baProb);
                TabB2baMismatchRecord.Header = string.Format("Mismatch({0})", B2baMis);
                TabB2baNotInPRData.Header = string.Format("Not in Purchase Register({0})", B2baNotInPr);

                // The B2B not-in-GSTR-2B count has no ViewMode filter. B2baNotInGstr2B gets no
                // count or header in this method.
                int B2bNotInGst = B2bNotInGstr2B?.Where(x => x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null).Count() ?? 0;
                TabB2bNotInGSTR2B.Header = string.Format("Not in GSTR-2B({0})", B2bNotInGst);
            }
            catch (Exception ex)
            {
                // The exception is logged together with the progress panel and not rethrown, so a
                // caller awaiting this method sees it complete normally after a failure.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
