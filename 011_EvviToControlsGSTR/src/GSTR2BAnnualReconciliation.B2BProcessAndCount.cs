/*
 * Sorts the annual B2B reconciliation results into six tab collections and writes a count into
 * each tab header. Rows from the auto-filled 2B source (DataSourceAutoFillB2B) and the purchase
 * register source (DataSourcePurchaseReg) are grouped by their ReconcilationFlag value, which this
 * method reads but never sets. For the exact, mismatch, partial and probable groups, each 2B row
 * is looked up against the first register row with the same flag that passes that group's test.
 * The two rows are then added next to each other, 2B row first. The paired register row gets the
 * 2B row's filing period, and in three groups the 2B row gets per-field mismatch flags of 0 or 2.
 * Progress text changes before each step, and any exception stops the run and is logged.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using EvviTo.Core;
using EvviTo.Controls.Common;
using EvviTo.API;
using static EvviTo.Core.AnnualPurchaseRegisterModel;
namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2BAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR2BAnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// Rebuilds B2bNotInGstr2B, B2bExactMatch, B2bNotInPurchaseRegister, B2bMismatch,
        /// B2bPartialMatch and B2bProbableMatch, then counts rows in each and writes the counts
        /// into the six tab headers. The rows placed in these collections are the same objects held
        /// by the two sources, so the flag and filing-period writes below change those objects in
        /// place. Steps run in a fixed order; each await only pauses for the short delay after a
        /// progress message.
        /// </summary>
        private async Task ProcessB2BDataAndCount()
        {
            // Any exception from grouping, lookups or header updates jumps to the catch below.
            // Later groups and all six headers then keep their previous values, while collections
            // already rebuilt stay assigned.
            try
            {
                // The register source alone feeds the Not in GSTR-2B tab; when it is null, that
                // collection is left as it was.
                if (DataSourcePurchaseReg != null)
                {
                    // Each progress message is followed by a 20 ms await. When this runs on the UI
                    // thread, that await lets the dispatcher draw the new text before the next
                    // synchronous LINQ step blocks it again.
                    ProgressPanel.progressText = "Getting B2B Records Not in GSTR2B...";
                    await Task.Delay(20);
                    
                    // Flag 6 marks register rows with no 2B counterpart. Only documents of type
                    // "I" are kept, and rows whose TypeOfInwardSupply is "SEZWP" or "SEZWOP" are
                    // left out. These string comparisons are case-sensitive, so a value such as
                    // "sezwp" would stay in.
                    B2bNotInGstr2B = new ObservableCollection<AnnualPurchaseRegisterInfo>(DataSourcePurchaseReg.Where(pr => pr.ReconcilationFlag == 6 && pr.DocumentType == "I" && pr.TypeOfInwardSupply != "SEZWP" && pr.TypeOfInwardSupply != "SEZWOP").ToList());
                }

                // All five 2B-driven groups sit inside this block. When DataSourceAutoFillB2B is
                // null, none of them is rebuilt, and their counts below use whatever the
                // collections held before, or 0 if they are null. The lookups in this block read
                // DataSourcePurchaseReg directly, so they expect it to be non-null here.
                if (DataSourceAutoFillB2B != null)
                {
                    ProgressPanel.progressText = "Getting B2B Exact Match Records...";
                    await Task.Delay(20);
                    

                    // Exact matches are stored in alternating order: a 2B row, then its register
                    // row when one is found.
                    B2bExactMatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                    // Flag 1 rows without a supplier GSTIN are dropped. The rest are sorted by
                    // GSTIN, then date, then number, so each supplier's documents appear together
                    // in date order.
                    var B2bExactMatchList = DataSourceAutoFillB2B.Where(x => x.ReconcilationFlag == 1 && !string.IsNullOrEmpty(x.SupplierGstin)).OrderBy(x => x.SupplierGstin).ThenBy(x => x.DocumentDate).ThenBy(x => x.DocumentNumber).ToList();
                    if (B2bExactMatchList != null)
                    {
                        // Iterating in the sorted order keeps each pair in the grid in supplier,
                        // date and number order.
                        foreach (var B2bExactMatchInvItem in B2bExactMatchList)
                        {
                            // The register partner must also carry flag 1, be of type "I" and have
                            // the same DocumentType. GSTIN and DocumentNumber are compared after
                            // trimming and upper-casing, so " 27abc " matches "27ABC". Amounts are
                            // not compared. FirstOrDefault does not remove the row from the
                            // source, so if two 2B rows resolve to the same register row, that row
                            // is appended after each of them.
                            AnnualPurchaseRegisterInfo matchedItem = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag == 1 && x.SupplierGstin.ToString().Trim().ToUpper() == B2bExactMatchInvItem.SupplierGstin.ToString().Trim().ToUpper() && x.DocumentNumber.ToString().Trim().ToUpper() == B2bExactMatchInvItem.DocumentNumber.ToString().Trim().ToUpper() && x.DocumentType == B2bExactMatchInvItem.DocumentType && x.DocumentType == "I");
                            // The 2B row is added even without a partner and then stands alone in
                            // the list. Its mismatch flags are not touched in this group, so they
                            // keep whatever values they already held.
                            B2bExactMatch.Add(B2bExactMatchInvItem);

                            if (matchedItem != null)
                            {
                                // Copies the 2B filing period onto the register row so both halves
                                // of the pair show it. If the same register row pairs more than
                                // once, the last 2B row's period is the one kept.
                                matchedItem.FilingPeriodInAnx2 = B2bExactMatchInvItem.FilingPeriod;
                                // The register row goes directly after its 2B row, so the pair
                                // sits on consecutive grid lines.
                                B2bExactMatch.Add(matchedItem);
                            }
                        }
                    }

                    ProgressPanel.progressText = "Getting B2B Not in Purchase Register Records...";
                    await Task.Delay(20);
                    
                    // Flag 5 rows are 2B documents with no register counterpart. Unlike the paired
                    // groups, no GSTIN filter, sort or DocumentType filter is applied here.
                    B2bNotInPurchaseRegister = new ObservableCollection<AnnualPurchaseRegisterInfo>(DataSourceAutoFillB2B.Where(x => x.ReconcilationFlag == 5).ToList()); ;

                    ProgressPanel.progressText = "Getting B2B Mismatch Records...";
                    await Task.Delay(20);

                    // The collection is recreated on every call, so pairs from an earlier run
                    // never carry over.
                    B2bMismatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                    // Uses the same GSTIN filter and ordering as the exact group, but selects flag
                    // 4.
                    var B2bMismatchList = DataSourceAutoFillB2B.Where(x => x.ReconcilationFlag == 4 && !string.IsNullOrEmpty(x.SupplierGstin)).OrderBy(x => x.SupplierGstin).ThenBy(x => x.DocumentDate).ThenBy(x => x.DocumentNumber).ToList();
                    if (B2bMismatchList != null && B2bMismatchList.Count > 0)
                    {
                        foreach (var B2bMismatchInvItem in B2bMismatchList)
                        {
                            // Uses the same key as the exact lookup: flag 4, type "I", equal
                            // DocumentType, and trimmed, upper-cased GSTIN and DocumentNumber.
                            // Because those keys must agree, a paired row always ends with
                            // SupplierGstinMismatchFlag, DocumentNumberMismatchFlag and
                            // DocumentTypeMismatchFlag at 0. Only the amounts and the date can be
                            // flagged.
                            AnnualPurchaseRegisterInfo matchedItem = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag == 4 && x.SupplierGstin.ToString().Trim().ToUpper() == B2bMismatchInvItem.SupplierGstin.ToString().Trim().ToUpper() && x.DocumentNumber.ToString().Trim().ToUpper() == B2bMismatchInvItem.DocumentNumber.ToString().Trim().ToUpper() && x.DocumentType == B2bMismatchInvItem.DocumentType && x.DocumentType == "I");

                            // All eleven flags are cleared first because these objects stay in
                            // DataSourceAutoFillB2B and may carry flags from an earlier call.
                            // Without the reset, an old 2 would survive even where the values now
                            // agree.
                            B2bMismatchInvItem.CessMismatchFlag = 0;
                            B2bMismatchInvItem.CgstMismatchFlag = 0;
                            B2bMismatchInvItem.DocumentDateMismatchFlag = 0;
                            B2bMismatchInvItem.DocumentNumberMismatchFlag = 0;
                            B2bMismatchInvItem.DocumentTypeMismatchFlag = 0;
                            B2bMismatchInvItem.IgstMismatchFlag = 0;
                            B2bMismatchInvItem.SgstMismatchFlag = 0;
                            B2bMismatchInvItem.SupplierGstinMismatchFlag = 0;
                            B2bMismatchInvItem.TaxableValueMismatchFlag = 0;
                            B2bMismatchInvItem.TotalAmountMismatchFlag = 0;
                            B2bMismatchInvItem.TotalTaxMismatchFlag = 0;

                            // With no register partner, every field is flagged 2, so the whole row
                            // shows as differing.
                            if (matchedItem == null)
                            {
                                B2bMismatchInvItem.CessMismatchFlag = 2;
                                B2bMismatchInvItem.CgstMismatchFlag = 2;
                                B2bMismatchInvItem.DocumentDateMismatchFlag = 2;
                                B2bMismatchInvItem.DocumentNumberMismatchFlag = 2;
                                B2bMismatchInvItem.DocumentTypeMismatchFlag = 2;
                                B2bMismatchInvItem.IgstMismatchFlag = 2;
                                B2bMismatchInvItem.SgstMismatchFlag = 2;
                                B2bMismatchInvItem.SupplierGstinMismatchFlag = 2;
                                B2bMismatchInvItem.TaxableValueMismatchFlag = 2;
                                B2bMismatchInvItem.TotalAmountMismatchFlag = 2;
                                B2bMismatchInvItem.TotalTaxMismatchFlag = 2;
                            }
                            else
                            {
                                // Each field is now compared with plain equality on the stored
                                // values. Any difference, even 0.01, sets that field's flag to 2,
                                // and fields that agree stay 0. For nullable amounts, null equals
                                // null, but null does not equal 0.
                                if (B2bMismatchInvItem.Cess != matchedItem.Cess)
                                {
                                    B2bMismatchInvItem.CessMismatchFlag = 2;
                                }

                                if (B2bMismatchInvItem.Cgst != matchedItem.Cgst)
                                {
                                    B2bMismatchInvItem.CgstMismatchFlag = 2;
                                }

                                if (B2bMismatchInvItem.DocumentDate != matchedItem.DocumentDate)
                                {
                                    B2bMismatchInvItem.DocumentDateMismatchFlag = 2;
                                }

                                // Document number and GSTIN are trimmed and upper-cased before
                                // comparing, the same way the lookup keyed them.
                                if (B2bMismatchInvItem.DocumentNumber.ToString().Trim().ToUpper() != matchedItem.DocumentNumber.ToString().Trim().ToUpper())
                                {
                                    B2bMismatchInvItem.DocumentNumberMismatchFlag = 2;
                                }

                                if (B2bMismatchInvItem.DocumentType != matchedItem.DocumentType)
                                {
                                    B2bMismatchInvItem.DocumentTypeMismatchFlag = 2;
                                }

                                if (B2bMismatchInvItem.Igst != matchedItem.Igst)
                                {
                                    B2bMismatchInvItem.IgstMismatchFlag = 2;
                                }

                                if (B2bMismatchInvItem.Sgst != matchedItem.Sgst)
                                {
                                    B2bMismatchInvItem.SgstMismatchFlag = 2;
                                }

                                if (B2bMismatchInvItem.SupplierGstin.ToString().Trim().ToUpper() != matchedItem.SupplierGstin.ToString().Trim().ToUpper())
                                {
                                    B2bMismatchInvItem.SupplierGstinMismatchFlag = 2;
                                }

                                // For example, TaxableValue 1000.00 against 1000.50 sets
                                // TaxableValueMismatchFlag to 2, while TotalAmount may still agree
                                // and stay 0.
                                if (B2bMismatchInvItem.TaxableValue != matchedItem.TaxableValue)
                                {
                                    B2bMismatchInvItem.TaxableValueMismatchFlag = 2;
                                }

                                if (B2bMismatchInvItem.TotalAmount != matchedItem.TotalAmount)
                                {
                                    B2bMismatchInvItem.TotalAmountMismatchFlag = 2;
                                }

                                if (B2bMismatchInvItem.TotalTax != matchedItem.TotalTax)
                                {
                                    B2bMismatchInvItem.TotalTaxMismatchFlag = 2;
                                }
                            }

                            // The flagged 2B row goes first and its register partner directly
                            // after, as in the exact group.
                            B2bMismatch.Add(B2bMismatchInvItem);
                            if (matchedItem != null)
                            {
                                // Copies the filing period the same way as in the exact group,
                                // with the same last-one-kept effect for duplicates.
                                matchedItem.FilingPeriodInAnx2 = B2bMismatchInvItem.FilingPeriod;
                                B2bMismatch.Add(matchedItem);
                            }
                        }
                    }

                    ProgressPanel.progressText = "Getting B2B Partial Match Records...";
                    await Task.Delay(20);
                    
                    // Partial matches are paired and flagged like mismatches, but which lookup is
                    // used depends on the Match With Rounding check box.
                    B2bPartialMatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                    // Selects flag 2 rows, with the same GSTIN filter and ordering as the other
                    // paired groups.
                    var B2bPartialMatchList = DataSourceAutoFillB2B.Where(x => x.ReconcilationFlag == 2 && !string.IsNullOrEmpty(x.SupplierGstin)).OrderBy(x => x.SupplierGstin).ThenBy(x => x.DocumentDate).ThenBy(x => x.DocumentNumber).ToList();
                    if (B2bPartialMatchList != null)
                    {
                        foreach (var B2bPartialMatchInvItem in B2bPartialMatchList)
                        {
                            // Both branches below overwrite this with the FirstOrDefault result,
                            // which is null when no register row qualifies.
                            AnnualPurchaseRegisterInfo matchedItem = new AnnualPurchaseRegisterInfo();
                            // IsChecked is a nullable bool, and .Value needs it to hold true or
                            // false. Worked example with rounding on: TaxableValue 100.40 against
                            // 101.30 rounds to 100 and 101 and floors to 100 and 101, but the
                            // difference 0.90 is within 1, so it passes. Against 101.60 all three
                            // tests fail. Math.Round rounds halves to even by default, so 100.5
                            // becomes 100.
                            if (chkMatchWithRounding.IsChecked.Value)
                            {
                                // Besides flag 2, type "I" and equal DocumentType, the GSTINs must
                                // agree after upper-casing, without trimming. The rest is eight
                                // alternatives. Each requires seven of DocumentNumber,
                                // DocumentDate, TaxableValue, TotalTax, Igst, Cess, Cgst and Sgst
                                // and ignores one, so a row may differ on any single field. Number
                                // and date must be equal. Each amount, with null read as 0, passes
                                // if both round to the same integer, share a floor, or differ by
                                // at most 1.
                                matchedItem = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag == 2 && x.SupplierGstin.ToUpper() == B2bPartialMatchInvItem.SupplierGstin.ToUpper() && x.DocumentType == B2bPartialMatchInvItem.DocumentType && x.DocumentType == "I" && (
                                    (x.DocumentNumber.Trim().ToUpper() == B2bPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2bPartialMatchInvItem.DocumentDate && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(B2bPartialMatchInvItem?.TaxableValue ?? 0, 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2bPartialMatchInvItem?.TaxableValue ?? 0) || Math.Abs((x?.TaxableValue ?? 0) - (B2bPartialMatchInvItem.TaxableValue ?? 0)) <= 1) && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(B2bPartialMatchInvItem?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2bPartialMatchInvItem?.TotalTax ?? 0) || Math.Abs((x?.TotalTax ?? 0) - (B2bPartialMatchInvItem.TotalTax ?? 0)) <= 1) && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(B2bPartialMatchInvItem?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Igst ?? 0) || Math.Abs((x?.Igst ?? 0) - (B2bPartialMatchInvItem.Igst ?? 0)) <= 1) && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(B2bPartialMatchInvItem?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Cess ?? 0) || Math.Abs((x?.Cess ?? 0) - (B2bPartialMatchInvItem.Cess ?? 0)) <= 1) && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(B2bPartialMatchInvItem?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Cgst ?? 0) || Math.Abs((x?.Cgst ?? 0) - (B2bPartialMatchInvItem.Cgst ?? 0)) <= 1)) ||
                                    (x.DocumentNumber.Trim().ToUpper() == B2bPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2bPartialMatchInvItem.DocumentDate && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(B2bPartialMatchInvItem?.TaxableValue ?? 0, 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2bPartialMatchInvItem?.TaxableValue ?? 0) || Math.Abs((x?.TaxableValue ?? 0) - (B2bPartialMatchInvItem.TaxableValue ?? 0)) <= 1) && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(B2bPartialMatchInvItem?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2bPartialMatchInvItem?.TotalTax ?? 0) || Math.Abs((x?.TotalTax ?? 0) - (B2bPartialMatchInvItem.TotalTax ?? 0)) <= 1) && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(B2bPartialMatchInvItem?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Igst ?? 0) || Math.Abs((x?.Igst ?? 0) - (B2bPartialMatchInvItem.Igst ?? 0)) <= 1) && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(B2bPartialMatchInvItem?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Cess ?? 0) || Math.Abs((x?.Cess ?? 0) - (B2bPartialMatchInvItem.Cess ?? 0)) <= 1) && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(B2bPartialMatchInvItem?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Sgst ?? 0) || Math.Abs((x?.Sgst ?? 0) - (B2bPartialMatchInvItem.Sgst ?? 0)) <= 1)) ||
                                    (x.DocumentNumber.Trim().ToUpper() == B2bPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2bPartialMatchInvItem.DocumentDate && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(B2bPartialMatchInvItem?.TaxableValue ?? 0, 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2bPartialMatchInvItem?.TaxableValue ?? 0) || Math.Abs((x?.TaxableValue ?? 0) - (B2bPartialMatchInvItem.TaxableValue ?? 0)) <= 1) && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(B2bPartialMatchInvItem?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2bPartialMatchInvItem?.TotalTax ?? 0) || Math.Abs((x?.TotalTax ?? 0) - (B2bPartialMatchInvItem.TotalTax ?? 0)) <= 1) && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(B2bPartialMatchInvItem?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Igst ?? 0) || Math.Abs((x?.Igst ?? 0) - (B2bPartialMatchInvItem.Igst ?? 0)) <= 1) && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(B2bPartialMatchInvItem?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Cgst ?? 0) || Math.Abs((x?.Cgst ?? 0) - (B2bPartialMatchInvItem.Cgst ?? 0)) <= 1) && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(B2bPartialMatchInvItem?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Sgst ?? 0) || Math.Abs((x?.Sgst ?? 0) - (B2bPartialMatchInvItem.Sgst ?? 0)) <= 1)) ||
                                    (x.DocumentNumber.Trim().ToUpper() == B2bPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2bPartialMatchInvItem.DocumentDate && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(B2bPartialMatchInvItem?.TaxableValue ?? 0, 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2bPartialMatchInvItem?.TaxableValue ?? 0) || Math.Abs((x?.TaxableValue ?? 0) - (B2bPartialMatchInvItem.TaxableValue ?? 0)) <= 1) && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(B2bPartialMatchInvItem?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2bPartialMatchInvItem?.TotalTax ?? 0) || Math.Abs((x?.TotalTax ?? 0) - (B2bPartialMatchInvItem.TotalTax ?? 0)) <= 1) && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(B2bPartialMatchInvItem?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Cess ?? 0) || Math.Abs((x?.Cess ?? 0) - (B2bPartialMatchInvItem.Cess ?? 0)) <= 1) && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(B2bPartialMatchInvItem?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Cgst ?? 0) || Math.Abs((x?.Cgst ?? 0) - (B2bPartialMatchInvItem.Cgst ?? 0)) <= 1) && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(B2bPartialMatchInvItem?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Sgst ?? 0) || Math.Abs((x?.Sgst ?? 0) - (B2bPartialMatchInvItem.Sgst ?? 0)) <= 1)) ||
                                    (x.DocumentNumber.Trim().ToUpper() == B2bPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2bPartialMatchInvItem.DocumentDate && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(B2bPartialMatchInvItem?.TaxableValue ?? 0, 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2bPartialMatchInvItem?.TaxableValue ?? 0) || Math.Abs((x?.TaxableValue ?? 0) - (B2bPartialMatchInvItem.TaxableValue ?? 0)) <= 1) && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(B2bPartialMatchInvItem?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Igst ?? 0) || Math.Abs((x?.Igst ?? 0) - (B2bPartialMatchInvItem.Igst ?? 0)) <= 1) && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(B2bPartialMatchInvItem?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Cess ?? 0) || Math.Abs((x?.Cess ?? 0) - (B2bPartialMatchInvItem.Cess ?? 0)) <= 1) && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(B2bPartialMatchInvItem?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Cgst ?? 0) || Math.Abs((x?.Cgst ?? 0) - (B2bPartialMatchInvItem.Cgst ?? 0)) <= 1) && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(B2bPartialMatchInvItem?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Sgst ?? 0) || Math.Abs((x?.Sgst ?? 0) - (B2bPartialMatchInvItem.Sgst ?? 0)) <= 1)) ||
                                    (x.DocumentNumber.Trim().ToUpper() == B2bPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2bPartialMatchInvItem.DocumentDate && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(B2bPartialMatchInvItem?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2bPartialMatchInvItem?.TotalTax ?? 0) || Math.Abs((x?.TotalTax ?? 0) - (B2bPartialMatchInvItem.TotalTax ?? 0)) <= 1) && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(B2bPartialMatchInvItem?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Igst ?? 0) || Math.Abs((x?.Igst ?? 0) - (B2bPartialMatchInvItem.Igst ?? 0)) <= 1) && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(B2bPartialMatchInvItem?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Cess ?? 0) || Math.Abs((x?.Cess ?? 0) - (B2bPartialMatchInvItem.Cess ?? 0)) <= 1) && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(B2bPartialMatchInvItem?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Cgst ?? 0) || Math.Abs((x?.Cgst ?? 0) - (B2bPartialMatchInvItem.Cgst ?? 0)) <= 1) && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(B2bPartialMatchInvItem?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Sgst ?? 0) || Math.Abs((x?.Sgst ?? 0) - (B2bPartialMatchInvItem.Sgst ?? 0)) <= 1)) ||
                                    (x.DocumentNumber.Trim().ToUpper() == B2bPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(B2bPartialMatchInvItem?.TaxableValue ?? 0, 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2bPartialMatchInvItem?.TaxableValue ?? 0) || Math.Abs((x?.TaxableValue ?? 0) - (B2bPartialMatchInvItem.TaxableValue ?? 0)) <= 1) && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(B2bPartialMatchInvItem?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2bPartialMatchInvItem?.TotalTax ?? 0) || Math.Abs((x?.TotalTax ?? 0) - (B2bPartialMatchInvItem.TotalTax ?? 0)) <= 1) && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(B2bPartialMatchInvItem?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Igst ?? 0) || Math.Abs((x?.Igst ?? 0) - (B2bPartialMatchInvItem.Igst ?? 0)) <= 1) && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(B2bPartialMatchInvItem?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Cess ?? 0) || Math.Abs((x?.Cess ?? 0) - (B2bPartialMatchInvItem.Cess ?? 0)) <= 1) && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(B2bPartialMatchInvItem?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Cgst ?? 0) || Math.Abs((x?.Cgst ?? 0) - (B2bPartialMatchInvItem.Cgst ?? 0)) <= 1) && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(B2bPartialMatchInvItem?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Sgst ?? 0) || Math.Abs((x?.Sgst ?? 0) - (B2bPartialMatchInvItem.Sgst ?? 0)) <= 1)) ||
                                    (x.DocumentDate == B2bPartialMatchInvItem.DocumentDate && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(B2bPartialMatchInvItem?.TaxableValue ?? 0, 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2bPartialMatchInvItem?.TaxableValue ?? 0) || Math.Abs((x?.TaxableValue ?? 0) - (B2bPartialMatchInvItem.TaxableValue ?? 0)) <= 1) && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(B2bPartialMatchInvItem?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2bPartialMatchInvItem?.TotalTax ?? 0) || Math.Abs((x?.TotalTax ?? 0) - (B2bPartialMatchInvItem.TotalTax ?? 0)) <= 1) && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(B2bPartialMatchInvItem?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Igst ?? 0) || Math.Abs((x?.Igst ?? 0) - (B2bPartialMatchInvItem.Igst ?? 0)) <= 1) && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(B2bPartialMatchInvItem?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Cess ?? 0) || Math.Abs((x?.Cess ?? 0) - (B2bPartialMatchInvItem.Cess ?? 0)) <= 1) && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(B2bPartialMatchInvItem?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Cgst ?? 0) || Math.Abs((x?.Cgst ?? 0) - (B2bPartialMatchInvItem.Cgst ?? 0)) <= 1) && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(B2bPartialMatchInvItem?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Sgst ?? 0) || Math.Abs((x?.Sgst ?? 0) - (B2bPartialMatchInvItem.Sgst ?? 0)) <= 1))));
                            }
                            else
                            {
                                // Without rounding, the same eight alternatives apply with plain
                                // equality, so each required amount must match exactly. Here a
                                // null on one side and 0 on the other do not match, whereas the
                                // rounding branch reads null as 0.
                                matchedItem = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag == 2 && x.SupplierGstin.ToUpper() == B2bPartialMatchInvItem.SupplierGstin.ToUpper() && x.DocumentType == B2bPartialMatchInvItem.DocumentType && x.DocumentType == "I" && (
                                    (x.DocumentNumber.Trim().ToUpper() == B2bPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2bPartialMatchInvItem.DocumentDate && x.TaxableValue == B2bPartialMatchInvItem.TaxableValue && x.TotalTax == B2bPartialMatchInvItem.TotalTax && x.Igst == B2bPartialMatchInvItem.Igst && x.Cess == B2bPartialMatchInvItem.Cess && x.Cgst == B2bPartialMatchInvItem.Cgst) ||
                                    (x.DocumentNumber.Trim().ToUpper() == B2bPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2bPartialMatchInvItem.DocumentDate && x.TaxableValue == B2bPartialMatchInvItem.TaxableValue && x.TotalTax == B2bPartialMatchInvItem.TotalTax && x.Igst == B2bPartialMatchInvItem.Igst && x.Cess == B2bPartialMatchInvItem.Cess && x.Sgst == B2bPartialMatchInvItem.Sgst) ||
                                    (x.DocumentNumber.Trim().ToUpper() == B2bPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2bPartialMatchInvItem.DocumentDate && x.TaxableValue == B2bPartialMatchInvItem.TaxableValue && x.TotalTax == B2bPartialMatchInvItem.TotalTax && x.Igst == B2bPartialMatchInvItem.Igst && x.Cgst == B2bPartialMatchInvItem.Cgst && x.Sgst == B2bPartialMatchInvItem.Sgst) ||
                                    (x.DocumentNumber.Trim().ToUpper() == B2bPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2bPartialMatchInvItem.DocumentDate && x.TaxableValue == B2bPartialMatchInvItem.TaxableValue && x.TotalTax == B2bPartialMatchInvItem.TotalTax && x.Cess == B2bPartialMatchInvItem.Cess && x.Cgst == B2bPartialMatchInvItem.Cgst && x.Sgst == B2bPartialMatchInvItem.Sgst) ||
                                    (x.DocumentNumber.Trim().ToUpper() == B2bPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2bPartialMatchInvItem.DocumentDate && x.TaxableValue == B2bPartialMatchInvItem.TaxableValue && x.Igst == B2bPartialMatchInvItem.Igst && x.Cess == B2bPartialMatchInvItem.Cess && x.Cgst == B2bPartialMatchInvItem.Cgst && x.Sgst == B2bPartialMatchInvItem.Sgst) ||
                                    (x.DocumentNumber.Trim().ToUpper() == B2bPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2bPartialMatchInvItem.DocumentDate && x.TotalTax == B2bPartialMatchInvItem.TotalTax && x.Igst == B2bPartialMatchInvItem.Igst && x.Cess == B2bPartialMatchInvItem.Cess && x.Cgst == B2bPartialMatchInvItem.Cgst && x.Sgst == B2bPartialMatchInvItem.Sgst) ||
                                    (x.DocumentNumber.Trim().ToUpper() == B2bPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.TaxableValue == B2bPartialMatchInvItem.TaxableValue && x.TotalTax == B2bPartialMatchInvItem.TotalTax && x.Igst == B2bPartialMatchInvItem.Igst && x.Cess == B2bPartialMatchInvItem.Cess && x.Cgst == B2bPartialMatchInvItem.Cgst && x.Sgst == B2bPartialMatchInvItem.Sgst) ||
                                    (x.DocumentDate == B2bPartialMatchInvItem.DocumentDate && x.TaxableValue == B2bPartialMatchInvItem.TaxableValue && x.TotalTax == B2bPartialMatchInvItem.TotalTax && x.Igst == B2bPartialMatchInvItem.Igst && x.Cess == B2bPartialMatchInvItem.Cess && x.Cgst == B2bPartialMatchInvItem.Cgst && x.Sgst == B2bPartialMatchInvItem.Sgst)));
                            }
                                

                            // Flags are reset for the same reason as in the mismatch group. The
                            // comparisons below use exact equality even when the tolerant lookup
                            // made the pair, so 100.40 against 101.30 is paired yet still flagged
                            // 2.
                            B2bPartialMatchInvItem.CessMismatchFlag = 0;
                            B2bPartialMatchInvItem.CgstMismatchFlag = 0;
                            B2bPartialMatchInvItem.DocumentDateMismatchFlag = 0;
                            B2bPartialMatchInvItem.DocumentNumberMismatchFlag = 0;
                            B2bPartialMatchInvItem.DocumentTypeMismatchFlag = 0;
                            B2bPartialMatchInvItem.IgstMismatchFlag = 0;
                            B2bPartialMatchInvItem.SgstMismatchFlag = 0;
                            B2bPartialMatchInvItem.SupplierGstinMismatchFlag = 0;
                            B2bPartialMatchInvItem.TaxableValueMismatchFlag = 0;
                            B2bPartialMatchInvItem.TotalAmountMismatchFlag = 0;
                            B2bPartialMatchInvItem.TotalTaxMismatchFlag = 0;

                            // With no register partner, every field is flagged 2.
                            if (matchedItem == null)
                            {
                                B2bPartialMatchInvItem.CessMismatchFlag = 2;
                                B2bPartialMatchInvItem.CgstMismatchFlag = 2;
                                B2bPartialMatchInvItem.DocumentDateMismatchFlag = 2;
                                B2bPartialMatchInvItem.DocumentNumberMismatchFlag = 2;
                                B2bPartialMatchInvItem.DocumentTypeMismatchFlag = 2;
                                B2bPartialMatchInvItem.IgstMismatchFlag = 2;
                                B2bPartialMatchInvItem.SgstMismatchFlag = 2;
                                B2bPartialMatchInvItem.SupplierGstinMismatchFlag = 2;
                                B2bPartialMatchInvItem.TaxableValueMismatchFlag = 2;
                                B2bPartialMatchInvItem.TotalAmountMismatchFlag = 2;
                                B2bPartialMatchInvItem.TotalTaxMismatchFlag = 2;
                            }
                            else
                            {
                                // Uses the same field-by-field exact comparison as the mismatch
                                // group.
                                if (B2bPartialMatchInvItem.Cess != matchedItem.Cess)
                                {
                                    B2bPartialMatchInvItem.CessMismatchFlag = 2;
                                }

                                if (B2bPartialMatchInvItem.Cgst != matchedItem.Cgst)
                                {
                                    B2bPartialMatchInvItem.CgstMismatchFlag = 2;
                                }

                                // One lookup alternative ignores DocumentDate and another ignores
                                // DocumentNumber, so either flag can be 2 for a paired row. GSTIN
                                // and DocumentType already agreed in the lookup, so their flags
                                // stay 0.
                                if (B2bPartialMatchInvItem.DocumentDate != matchedItem.DocumentDate)
                                {
                                    B2bPartialMatchInvItem.DocumentDateMismatchFlag = 2;
                                }

                                if (B2bPartialMatchInvItem.DocumentNumber.ToString().Trim().ToUpper() != matchedItem.DocumentNumber.ToString().Trim().ToUpper())
                                {
                                    B2bPartialMatchInvItem.DocumentNumberMismatchFlag = 2;
                                }

                                if (B2bPartialMatchInvItem.DocumentType != matchedItem.DocumentType)
                                {
                                    B2bPartialMatchInvItem.DocumentTypeMismatchFlag = 2;
                                }

                                if (B2bPartialMatchInvItem.Igst != matchedItem.Igst)
                                {
                                    B2bPartialMatchInvItem.IgstMismatchFlag = 2;
                                }

                                if (B2bPartialMatchInvItem.Sgst != matchedItem.Sgst)
                                {
                                    B2bPartialMatchInvItem.SgstMismatchFlag = 2;
                                }

                                if (B2bPartialMatchInvItem.SupplierGstin.ToString().Trim().ToUpper() != matchedItem.SupplierGstin.ToString().Trim().ToUpper())
                                {
                                    B2bPartialMatchInvItem.SupplierGstinMismatchFlag = 2;
                                }

                                if (B2bPartialMatchInvItem.TaxableValue != matchedItem.TaxableValue)
                                {
                                    B2bPartialMatchInvItem.TaxableValueMismatchFlag = 2;
                                }

                                // TotalAmount is not part of the partial lookup, so it can be
                                // flagged 2 even when all eight lookup fields agree.
                                if (B2bPartialMatchInvItem.TotalAmount != matchedItem.TotalAmount)
                                {
                                    B2bPartialMatchInvItem.TotalAmountMismatchFlag = 2;
                                }

                                if (B2bPartialMatchInvItem.TotalTax != matchedItem.TotalTax)
                                {
                                    B2bPartialMatchInvItem.TotalTaxMismatchFlag = 2;
                                }
                            }

                            // Adds the 2B row first and the register partner, if any, right after.
                            B2bPartialMatch.Add(B2bPartialMatchInvItem);
                            if (matchedItem != null)
                            {
                                // Copies the filing period as in the other paired groups.
                                matchedItem.FilingPeriodInAnx2 = B2bPartialMatchInvItem.FilingPeriod;
                                B2bPartialMatch.Add(matchedItem);
                            }
                        }
                    }

                    ProgressPanel.progressText = "Getting B2B Probable Match Records...";
                    await Task.Delay(20);
                    
                    // Probable matches use flag 3 and the same reset, flag and pairing pattern,
                    // with their own lookup.
                    B2bProbableMatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                    // Uses the same GSTIN filter and ordering as the other paired groups.
                    var B2bProbableMatchList = DataSourceAutoFillB2B.Where(x => x.ReconcilationFlag == 3 && !string.IsNullOrEmpty(x.SupplierGstin)).OrderBy(x => x.SupplierGstin).ThenBy(x => x.DocumentDate).ThenBy(x => x.DocumentNumber).ToList();
                    if (B2bProbableMatchList != null)
                    {
                        foreach (var B2bProbableMatchInvItem in B2bProbableMatchList)
                        {
                            AnnualPurchaseRegisterInfo matchedItem = new AnnualPurchaseRegisterInfo();
                            // The check box chooses tolerant or exact amount comparison, as in the
                            // partial group.
                            if (chkMatchWithRounding.IsChecked.Value)
                            {
                                // The register row must carry flag 3 and be of type "I", and
                                // either its trimmed, upper-cased GSTIN or its DocumentType must
                                // equal the 2B row's. The register row is already type "I", so a
                                // 2B row of type "I" meets that either-or by itself, and the
                                // GSTINs then need not agree. DocumentNumber and DocumentDate must
                                // be equal. All six amounts must pass the same round, floor or
                                // within-1 test, with no field left out.
                                matchedItem = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag == 3 && x.DocumentType == "I" && (x.SupplierGstin.ToString().Trim().ToUpper() == B2bProbableMatchInvItem.SupplierGstin.ToString().Trim().ToUpper() || x.DocumentType == B2bProbableMatchInvItem.DocumentType) && x.DocumentNumber.ToString().Trim().ToUpper() == B2bProbableMatchInvItem.DocumentNumber.ToString().Trim().ToUpper() && (Math.Round(x.TaxableValue ?? 0, 0) == Math.Round(B2bProbableMatchInvItem.TaxableValue ?? 0, 0) || Math.Floor(x.TaxableValue ?? 0) == Math.Floor(B2bProbableMatchInvItem.TaxableValue ?? 0) || Math.Abs((x?.TaxableValue ?? 0) - (B2bProbableMatchInvItem.TaxableValue ?? 0)) <= 1) && x.DocumentDate == B2bProbableMatchInvItem.DocumentDate && (Math.Round(x.TotalTax ?? 0, 0) == Math.Round(B2bProbableMatchInvItem.TotalTax ?? 0, 0) || Math.Floor(x.TotalTax ?? 0) == Math.Floor(B2bProbableMatchInvItem.TotalTax ?? 0) || Math.Abs((x?.TotalTax ?? 0) - (B2bProbableMatchInvItem.TotalTax ?? 0)) <= 1) && (Math.Round(x.Igst ?? 0, 0) == Math.Round(B2bProbableMatchInvItem.Igst ?? 0, 0) || Math.Floor(x.Igst ?? 0) == Math.Floor(B2bProbableMatchInvItem.Igst ?? 0) || Math.Abs((x?.Igst ?? 0) - (B2bProbableMatchInvItem.Igst ?? 0)) <= 1) && (Math.Round(x.Cgst ?? 0, 0) == Math.Round(B2bProbableMatchInvItem.Cgst ?? 0, 0) || Math.Floor(x.Cgst ?? 0) == Math.Floor(B2bProbableMatchInvItem.Cgst ?? 0) || Math.Abs((x?.Cgst ?? 0) - (B2bProbableMatchInvItem.Cgst ?? 0)) <= 1) && (Math.Round(x.Sgst ?? 0, 0) == Math.Round(B2bProbableMatchInvItem.Sgst ?? 0, 0) || Math.Floor(x.Sgst ?? 0) == Math.Floor(B2bProbableMatchInvItem.Sgst ?? 0) || Math.Abs((x?.Sgst ?? 0) - (B2bProbableMatchInvItem.Sgst ?? 0)) <= 1) && (Math.Round(x.Cess ?? 0, 0) == Math.Round(B2bProbableMatchInvItem.Cess ?? 0, 0) || Math.Floor(x.Cess ?? 0) == Math.Floor(B2bProbableMatchInvItem.Cess ?? 0) || Math.Abs((x?.Cess ?? 0) - (B2bProbableMatchInvItem.Cess ?? 0)) <= 1));
                            }
                            else
                            {
                                // The exact variant requires the date and all six amounts to be
                                // equal as stored. A null amount matches only another null.
                                matchedItem = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag == 3 && x.DocumentType == "I" && (x.SupplierGstin.ToString().Trim().ToUpper() == B2bProbableMatchInvItem.SupplierGstin.ToString().Trim().ToUpper() || x.DocumentType == B2bProbableMatchInvItem.DocumentType) && x.DocumentNumber.ToString().Trim().ToUpper() == B2bProbableMatchInvItem.DocumentNumber.ToString().Trim().ToUpper() && (x.TaxableValue == B2bProbableMatchInvItem.TaxableValue && x.DocumentDate == B2bProbableMatchInvItem.DocumentDate && x.TotalTax == B2bProbableMatchInvItem.TotalTax && x.Igst == B2bProbableMatchInvItem.Igst && x.Cgst == B2bProbableMatchInvItem.Cgst && x.Sgst == B2bProbableMatchInvItem.Sgst && x.Cess == B2bProbableMatchInvItem.Cess));
                            }
                                
                            // Flags are cleared so values from an earlier call do not linger.
                            B2bProbableMatchInvItem.CessMismatchFlag = 0;
                            B2bProbableMatchInvItem.CgstMismatchFlag = 0;
                            B2bProbableMatchInvItem.DocumentDateMismatchFlag = 0;
                            B2bProbableMatchInvItem.DocumentNumberMismatchFlag = 0;
                            B2bProbableMatchInvItem.DocumentTypeMismatchFlag = 0;
                            B2bProbableMatchInvItem.IgstMismatchFlag = 0;
                            B2bProbableMatchInvItem.SgstMismatchFlag = 0;
                            B2bProbableMatchInvItem.SupplierGstinMismatchFlag = 0;
                            B2bProbableMatchInvItem.TaxableValueMismatchFlag = 0;
                            B2bProbableMatchInvItem.TotalAmountMismatchFlag = 0;
                            B2bProbableMatchInvItem.TotalTaxMismatchFlag = 0;
                            // With no register partner, every field is flagged 2.
                            if (matchedItem == null)
                            {
                                B2bProbableMatchInvItem.CessMismatchFlag = 2;
                                B2bProbableMatchInvItem.CgstMismatchFlag = 2;
                                B2bProbableMatchInvItem.DocumentDateMismatchFlag = 2;
                                B2bProbableMatchInvItem.DocumentNumberMismatchFlag = 2;
                                B2bProbableMatchInvItem.DocumentTypeMismatchFlag = 2;
                                B2bProbableMatchInvItem.IgstMismatchFlag = 2;
                                B2bProbableMatchInvItem.SgstMismatchFlag = 2;
                                B2bProbableMatchInvItem.SupplierGstinMismatchFlag = 2;
                                B2bProbableMatchInvItem.TaxableValueMismatchFlag = 2;
                                B2bProbableMatchInvItem.TotalAmountMismatchFlag = 2;
                                B2bProbableMatchInvItem.TotalTaxMismatchFlag = 2;
                            }
                            else
                            {
                                // Uses the same field-by-field exact comparison as the other
                                // groups.
                                if (B2bProbableMatchInvItem.Cess != matchedItem.Cess)
                                {
                                    B2bProbableMatchInvItem.CessMismatchFlag = 2;
                                }

                                if (B2bProbableMatchInvItem.Cgst != matchedItem.Cgst)
                                {
                                    B2bProbableMatchInvItem.CgstMismatchFlag = 2;
                                }

                                if (B2bProbableMatchInvItem.DocumentDate != matchedItem.DocumentDate)
                                {
                                    B2bProbableMatchInvItem.DocumentDateMismatchFlag = 2;
                                }

                                if (B2bProbableMatchInvItem.DocumentNumber.ToString().Trim().ToUpper() != matchedItem.DocumentNumber.ToString().Trim().ToUpper())
                                {
                                    B2bProbableMatchInvItem.DocumentNumberMismatchFlag = 2;
                                }

                                // A 2B row with the same GSTIN but a type other than "I" can still
                                // pair with a type "I" register row, so this flag can be 2 here.
                                if (B2bProbableMatchInvItem.DocumentType != matchedItem.DocumentType)
                                {
                                    B2bProbableMatchInvItem.DocumentTypeMismatchFlag = 2;
                                }

                                if (B2bProbableMatchInvItem.Igst != matchedItem.Igst)
                                {
                                    B2bProbableMatchInvItem.IgstMismatchFlag = 2;
                                }

                                if (B2bProbableMatchInvItem.Sgst != matchedItem.Sgst)
                                {
                                    B2bProbableMatchInvItem.SgstMismatchFlag = 2;
                                }

                                // Because the lookup can pair rows whose GSTINs differ, this is
                                // the only group where a paired row can end with
                                // SupplierGstinMismatchFlag set to 2.
                                if (B2bProbableMatchInvItem.SupplierGstin.ToString().Trim().ToUpper() != matchedItem.SupplierGstin.ToString().Trim().ToUpper())
                                {
                                    B2bProbableMatchInvItem.SupplierGstinMismatchFlag = 2;
                                }

                                if (B2bProbableMatchInvItem.TaxableValue != matchedItem.TaxableValue)
                                {
                                    B2bProbableMatchInvItem.TaxableValueMismatchFlag = 2;
                                }

                                if (B2bProbableMatchInvItem.TotalAmount != matchedItem.TotalAmount)
                                {
                                    B2bProbableMatchInvItem.TotalAmountMismatchFlag = 2;
                                }

                                if (B2bProbableMatchInvItem.TotalTax != matchedItem.TotalTax)
                                {
                                    B2bProbableMatchInvItem.TotalTaxMismatchFlag = 2;
                                }
                            }

                            // Adds the 2B row and its partner as consecutive entries, like the
                            // other groups.
                            B2bProbableMatch.Add(B2bProbableMatchInvItem);
                            if (matchedItem != null)
                            {
                                // Copies the filing period onto the register row as in the other
                                // paired groups.
                                matchedItem.FilingPeriodInAnx2 = B2bProbableMatchInvItem.FilingPeriod;
                                B2bProbableMatch.Add(matchedItem);
                            }
                        }
                    }
                }

                // The paired tabs count only rows whose ViewMode is "Auto Filled Data", so a
                // register partner with another ViewMode adds nothing. A row also needs at least
                // one of SupplierGstin, TaxableValue or DocumentNumber to be non-null. A null
                // collection counts as 0.
                int TotalExactMatchCount = B2bExactMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Count() ?? 0;
                int TotalMismatchCount = B2bMismatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Count() ?? 0;
                int TotalPartialMatchCount = B2bPartialMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Count() ?? 0;
                int TotalProbableMatchCount = B2bProbableMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Count() ?? 0;
                // The two unpaired tabs count every row that has one of the three fields set,
                // whatever its ViewMode.
                int TotalNotInGstr2bCount = B2bNotInGstr2B?.Where(x => x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)?.Count() ?? 0;
                int TotalNotInPurCount = B2bNotInPurchaseRegister?.Where(x => x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)?.Count() ?? 0;

                // Each header is the label followed by the count in parentheses, with no space,
                // e.g. "Exact Match(12)" for twelve counted rows.
                TabB2bExactMatchRecord.Header = string.Format("Exact Match({0})", TotalExactMatchCount);
                TabB2bPartialMatchRecord.Header = string.Format("Partial Match({0})", TotalPartialMatchCount);
                TabB2bProbableMatchRecord.Header = string.Format("Probable Match({0})", TotalProbableMatchCount);
                TabB2bMismatchRecord.Header = string.Format("Mismatch({0})", TotalMismatchCount);
                TabB2bNotInPRData.Header = string.Format("Not in Purchase Register({0})", TotalNotInPurCount);
                TabB2bNotInGSTR2B.Header = string.Format("Not in GSTR-2B({0})", TotalNotInGstr2bCount);
            }
            catch (Exception ex)
            {
                // Logger.DBError receives the exception together with the progress panel. The
                // method then returns normally, so a caller awaiting it sees no exception.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
