/*
 * Sorts the amended-invoice (B2BA) supplier rows and purchase register rows into five
 * reconciliation groups and shows how many supplier rows each group holds on its tab header.
 * ProcessB2BADataAndCount reads DataSourceAutoFillB2BA and DataSourcePurchaseReg and selects
 * supplier rows by ReconcilationFlag. For each one it looks for a register partner with the same
 * flag and appends the supplier row, then that partner, to the group's ObservableCollection. Along
 * the way it fills trade names from the taxpayer's GSTIN master, sets per-field mismatch flags to
 * 0 or 2, and copies the supplier filing period onto each partner. The probable and mismatch
 * collections built here are the ones the replace-all handlers walk later, picking rows by
 * ViewMode and flag.
 */
using Microsoft.Win32;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO;
using System;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Core;
using static EvviTo.Core.AnnualPurchaseRegisterModel;
using static EvviTo.Core.SharedModel;
using Syncfusion.Windows.Controls;
using Newtonsoft.Json;
using System.Security.Cryptography;
using EvviTo.Controls.Common;
using Newtonsoft.Json.Linq;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR_4A_Annual_Reconciliation.xaml
    /// </summary>
    public partial class GSTR4AAnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// Builds the amended-invoice (B2BA) result groups from DataSourceAutoFillB2BA and
        /// DataSourcePurchaseReg using ReconcilationFlag: 1 is exact, 2 partial, 3 probable, 4
        /// mismatch and 5 not in the purchase register. It then writes each group's count into its
        /// tab header. Supplier rows and their paired register rows go into the same collection,
        /// one after the other.
        /// </summary>
        private async Task ProcessB2BADataAndCount()
        {
            // Many later steps call Trim, ToUpper or ToString on GSTINs and document numbers. A
            // null in one of those, on any row that reaches such a step, raises an exception that
            // lands in the catch at the end and abandons every stage after it.
            try
            {
                // B2baNotInGstr4A is only recreated, empty, when the purchase register is loaded.
                // Otherwise it keeps its previous contents.
                if (DataSourcePurchaseReg != null)
                {
                    // The method sets only progressText on ProgressPanel. It never sets or clears
                    // inProgress, so the busy indicator stays as the caller left it.
                    ProgressPanel.progressText = "Getting B2BA Records Not in GSTR4A...";
                    // The short delay yields to the dispatcher so the new progress text is drawn
                    // before the work continues.
                    await Task.Delay(20);

                    B2baNotInGstr4A = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                }

                // If no supplier data is loaded, none of the five groups is rebuilt, and the
                // header counts below use whatever the collections already hold.
                if (DataSourceAutoFillB2BA != null)
                {
                    // This stage and the four after it run only inside the supplier-data check, in
                    // a fixed order: exact, not in purchase register, mismatch, partial, then
                    // probable.
                    ProgressPanel.progressText = "Getting B2BA Exact Match Records...";
                    await Task.Delay(20);

                    // A fresh collection replaces the previous one rather than clearing it, so
                    // rows from an earlier run are dropped without the old instance being
                    // modified.
                    B2baExactMatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();

                    // Only flag-1 supplier rows with a GSTIN are used. Sorting by GSTIN, then
                    // date, then number fixes the order in which pairs appear in the grid.
                    var distinctInvoiceListB2BA = DataSourceAutoFillB2BA.Where(x => x.ReconcilationFlag == 1 && !String.IsNullOrEmpty(x.SupplierGstin)).OrderBy(x => x.SupplierGstin).ThenBy(x => x.DocumentDate).ThenBy(x => x.DocumentNumber).ToList();
                    // ToList fixes the set and order of rows before the loop starts, so the
                    // TradeName writes made inside the loop cannot change which rows are visited.
                    if (distinctInvoiceListB2BA != null)
                    {
                        // Each flag-1 supplier row yields one or two entries: itself, then its
                        // register partner when one is found. A supplier row with no flag-1
                        // partner still appears, on its own.
                        foreach (var B2baExactMatchInvItem in distinctInvoiceListB2BA)
                        {
                            // The pairing key is GSTIN plus document number (trimmed,
                            // case-insensitive) plus document type, restricted to register rows
                            // also flagged 1. FirstOrDefault takes the first register row. If
                            // several supplier rows share a key, the same register row is added
                            // once per supplier row.
                            var B2baExactMatchInvItmPR = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag == 1 && x.SupplierGstin.ToString().Trim().ToUpper() == B2baExactMatchInvItem.SupplierGstin.ToString().Trim().ToUpper() && x.DocumentNumber.ToString().Trim().ToUpper() == B2baExactMatchInvItem.DocumentNumber.ToString().Trim().ToUpper() && x.DocumentType == B2baExactMatchInvItem.DocumentType);

                            // The supplier row keeps a name it already has. Only an empty name is
                            // filled, using TraderName when present and otherwise LegalName.
                            if (string.IsNullOrEmpty(B2baExactMatchInvItem.TradeName))
                            {
                                // The master lookup is limited to the current TaxPayerID and
                                // compares GSTINs trimmed and upper-cased, so a stored "ab12 " and
                                // a row value "AB12" refer to the same entry.
                                var supplierInGSTINMaster = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.Trim().ToUpper() == B2baExactMatchInvItem.SupplierGstin.Trim().ToUpper());

                                // If this taxpayer has no master entry for the GSTIN, the supplier
                                // row keeps its empty name.
                                if (supplierInGSTINMaster != null)
                                {
                                    // TraderName is used when it has text. An empty or null
                                    // TraderName falls through to LegalName.
                                    if (!string.IsNullOrEmpty(supplierInGSTINMaster.TraderName))
                                    {
                                        B2baExactMatchInvItem.TradeName = supplierInGSTINMaster.TraderName ?? "";
                                    }
                                    else
                                    {
                                        // If LegalName is also null, the name becomes an empty
                                        // string rather than null, so a later IsNullOrEmpty check
                                        // still treats it as missing.
                                        B2baExactMatchInvItem.TradeName = supplierInGSTINMaster.LegalName ?? "";
                                    }
                                }
                            }

                            // The supplier row is added before its register partner so each pair
                            // sits together in the collection.
                            B2baExactMatch.Add(B2baExactMatchInvItem);

                            // The document date is not part of the exact-match key. A flag-1
                            // register row with the same GSTIN, number and type is therefore
                            // paired even if its date differs.
                            if (B2baExactMatchInvItmPR != null)
                            {
                                // The register row's own name is kept if present, and is otherwise
                                // filled from the master the same way.
                                if (string.IsNullOrEmpty(B2baExactMatchInvItmPR.TradeName))
                                {
                                    // The partner's GSTIN already equals the supplier's after
                                    // trimming and upper-casing, because the key required it, so
                                    // this lookup matches the same master entries the supplier row
                                    // would.
                                    var supplierInGSTINMaster = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.Trim().ToUpper() == B2baExactMatchInvItmPR.SupplierGstin.Trim().ToUpper());

                                    if (supplierInGSTINMaster != null)
                                    {
                                        if (!string.IsNullOrEmpty(supplierInGSTINMaster.TraderName))
                                        {
                                            B2baExactMatchInvItmPR.TradeName = supplierInGSTINMaster.TraderName ?? "";
                                        }
                                        else
                                        {
                                            B2baExactMatchInvItmPR.TradeName = supplierInGSTINMaster.LegalName ?? "";
                                        }
                                    }
                                }

                                // Copies the supplier-side filing period onto the register row so
                                // the paired register row shows which period it was reported in.
                                B2baExactMatchInvItmPR.FilingPeriodInAnx2 = B2baExactMatchInvItem.FilingPeriod;
                                // The register row is added after its supplier row. The header
                                // counts exclude it through the ViewMode filter below.
                                B2baExactMatch.Add(B2baExactMatchInvItmPR);
                            }
                        }
                    }

                    // Each group reads a different ReconcilationFlag, so the stages never share
                    // rows. Their order matters only for which groups are already built when an
                    // exception stops the method.
                    ProgressPanel.progressText = "Getting B2BA Not in Purchase Register Records...";
                    await Task.Delay(20);
                    // Flag-5 rows have no register partner, so they are taken as they are, with no
                    // flag comparison.
                    B2baNotInPurchaseRegister = new ObservableCollection<AnnualPurchaseRegisterInfo>(DataSourceAutoFillB2BA.Where(x => x.ReconcilationFlag == 5));
                    if (B2baNotInPurchaseRegister != null)
                    {
                        // Unlike the paired groups, flag-5 rows are not filtered for an empty
                        // GSTIN. A flag-5 row whose SupplierGstin is null throws at the Trim in
                        // the lookup below.
                        foreach (AnnualPurchaseRegisterInfo itemB2baNotInPR in B2baNotInPurchaseRegister)
                        {
                            // Unlike the matched groups, a master lookup here overwrites the name
                            // even when one is already set. If no master row is found, the
                            // existing name is left untouched.
                            var supplierInGSTINMaster = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.Trim().ToUpper() == itemB2baNotInPR.SupplierGstin.Trim().ToUpper());

                            // If no master entry is found, the row's existing name is left exactly
                            // as it was, empty or not.
                            if (supplierInGSTINMaster != null)
                            {
                                // TraderName is preferred. LegalName is used only for a null or
                                // empty TraderName, and a null LegalName leaves an empty string.
                                if (!string.IsNullOrEmpty(supplierInGSTINMaster.TraderName))
                                {
                                    itemB2baNotInPR.TradeName = supplierInGSTINMaster.TraderName ?? "";
                                }
                                else
                                {
                                    itemB2baNotInPR.TradeName = supplierInGSTINMaster.LegalName ?? "";
                                }
                            }
                        }
                    }

                    // The mismatch stage pairs flag-4 rows on identity alone and then records
                    // which individual fields differ between the two sides.
                    ProgressPanel.progressText = "Getting B2BA Mismatch Records...";
                    await Task.Delay(20);
                    // Assigning a new collection discards the previous mismatch rows. Every row
                    // the group ends up with is added by the flag-4 pass further down.
                    B2baMismatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                    if (B2baMismatch != null)
                    {
                        foreach (AnnualPurchaseRegisterInfo itemB2baMismatch in B2baMismatch)
                        {
                            var supplierInGSTINMaster = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.Trim().ToUpper() == itemB2baMismatch.SupplierGstin.Trim().ToUpper());

                            if (supplierInGSTINMaster != null)
                            {
                                if (!string.IsNullOrEmpty(supplierInGSTINMaster.TraderName))
                                {
                                    itemB2baMismatch.TradeName = supplierInGSTINMaster.TraderName ?? "";
                                }
                                else
                                {
                                    itemB2baMismatch.TradeName = supplierInGSTINMaster.LegalName ?? "";
                                }
                            }
                        }
                    }

                    // Flag-4 supplier rows with a GSTIN, in the same GSTIN, date, number order as
                    // the other groups.
                    var distinctInvoiceListB2BAMismatch = DataSourceAutoFillB2BA.Where(x => x.ReconcilationFlag == 4 && !String.IsNullOrEmpty(x.SupplierGstin)).OrderBy(x => x.SupplierGstin).ThenBy(x => x.DocumentDate).ThenBy(x => x.DocumentNumber).ToList();
                    // This uses the same snapshot-and-sort pattern as the exact group, so rows
                    // appear grouped by GSTIN and then in date and number order.
                    if (distinctInvoiceListB2BAMismatch != null)
                    {
                        // For each flag-4 supplier row the steps are: find a partner, reset the
                        // eleven field flags, set a provisional name, flag differing fields,
                        // refresh the name from the master, then add the supplier row and its
                        // partner.
                        foreach (var B2baMismatchInvItem in distinctInvoiceListB2BAMismatch)
                        {
                            // Pairing uses the same key as the exact group, but only against
                            // register rows flagged 4.
                            var B2baMismatchInvItmPR = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag == 4 && x.SupplierGstin.ToString().Trim().ToUpper() == B2baMismatchInvItem.SupplierGstin.ToString().Trim().ToUpper() && x.DocumentNumber.ToString().Trim().ToUpper() == B2baMismatchInvItem.DocumentNumber.ToString().Trim().ToUpper() && x.DocumentType == B2baMismatchInvItem.DocumentType);

                            // Flags are cleared first because the same objects can come back on a
                            // later run. Without the reset, a field flagged 2 before would stay
                            // flagged after the data agrees.
                            B2baMismatchInvItem.CessMismatchFlag = 0;
                            // After this block every flag holds 0, meaning no difference. The
                            // method writes only one other value, 2.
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
                            // This assigns the exact-GSTIN TraderName, or "", and overwrites any
                            // existing name. The lookup below then replaces it with a trimmed,
                            // case-insensitive match that falls back to LegalName.
                            B2baMismatchInvItem.TradeName = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN == B2baMismatchInvItem.SupplierGstin)?.TraderName ?? "";

                            // With no register partner, every field is marked 2, so the supplier
                            // row appears wholly different.
                            if (B2baMismatchInvItmPR == null)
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
                                // This is the last of the eleven flags. A new per-field flag would
                                // need its own reset, its own 2 here and its own comparison below
                                // to stay consistent with the rest.
                                B2baMismatchInvItem.TotalTaxMismatchFlag = 2;
                            }
                            else
                            {
                                // These comparisons are exact even when the rounding option
                                // matched the pair. A pair that was accepted within tolerance
                                // still shows 2 on the fields that differ by a fraction.
                                if (B2baMismatchInvItem.Cess != B2baMismatchInvItmPR.Cess) { B2baMismatchInvItem.CessMismatchFlag = 2; }
                                // Nullable amounts use lifted comparison. For example, 10 against
                                // 10 leaves 0 and 10 against 12.5 sets 2, while null against 0
                                // also sets 2 because a null differs from every value.
                                if (B2baMismatchInvItem.Cgst != B2baMismatchInvItmPR.Cgst) { B2baMismatchInvItem.CgstMismatchFlag = 2; }
                                // The flag-4 pairing key leaves out the date, so a paired register
                                // row can carry a different date and this flag can become 2.
                                if (B2baMismatchInvItem.DocumentDate != B2baMismatchInvItmPR.DocumentDate) { B2baMismatchInvItem.DocumentDateMismatchFlag = 2; }
                                // The number is compared trimmed and upper-cased, just as the
                                // pairing key required, so this flag stays 0 for every paired row.
                                if (B2baMismatchInvItem.DocumentNumber.ToString().Trim().ToUpper() != B2baMismatchInvItmPR.DocumentNumber.ToString().Trim().ToUpper()) { B2baMismatchInvItem.DocumentNumberMismatchFlag = 2; }
                                // The document type is part of the pairing key as well, so a
                                // paired row never gets 2 for its type here.
                                if (B2baMismatchInvItem.DocumentType != B2baMismatchInvItmPR.DocumentType) { B2baMismatchInvItem.DocumentTypeMismatchFlag = 2; }
                                if (B2baMismatchInvItem.Igst != B2baMismatchInvItmPR.Igst) { B2baMismatchInvItem.IgstMismatchFlag = 2; }
                                if (B2baMismatchInvItem.Sgst != B2baMismatchInvItmPR.Sgst) { B2baMismatchInvItem.SgstMismatchFlag = 2; }
                                // The GSTIN is in the key and compared the same way, so this flag
                                // is 0 for paired rows. It is 2 only in the branch with no
                                // partner.
                                if (B2baMismatchInvItem.SupplierGstin.ToString().Trim().ToUpper() != B2baMismatchInvItmPR.SupplierGstin.ToString().Trim().ToUpper()) { B2baMismatchInvItem.SupplierGstinMismatchFlag = 2; }
                                // The mismatch pairing never looks at amounts, so the taxable
                                // value and each tax amount can differ freely and be flagged here.
                                if (B2baMismatchInvItem.TaxableValue != B2baMismatchInvItmPR.TaxableValue) { B2baMismatchInvItem.TaxableValueMismatchFlag = 2; }
                                // TotalAmount is not checked by any pairing predicate in this
                                // method, so it can be the only field flagged on a pair.
                                if (B2baMismatchInvItem.TotalAmount != B2baMismatchInvItmPR.TotalAmount) { B2baMismatchInvItem.TotalAmountMismatchFlag = 2; }
                                if (B2baMismatchInvItem.TotalTax != B2baMismatchInvItmPR.TotalTax) { B2baMismatchInvItem.TotalTaxMismatchFlag = 2; }
                            }

                            // This runs regardless of the earlier assignment. When a master row
                            // exists, its TraderName, or else its LegalName, is the name the
                            // mismatch row ends up with.
                            var supplierInGSTINMaster = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.Trim().ToUpper() == B2baMismatchInvItem.SupplierGstin.Trim().ToUpper());
                            if (supplierInGSTINMaster != null)
                            {
                                if (!string.IsNullOrEmpty(supplierInGSTINMaster.TraderName))
                                {
                                    B2baMismatchInvItem.TradeName = supplierInGSTINMaster.TraderName ?? "";
                                }
                                else
                                {
                                    // If the entry has no TraderName, the earlier exact-GSTIN
                                    // lookup left an empty string, and this LegalName value
                                    // replaces it.
                                    B2baMismatchInvItem.TradeName = supplierInGSTINMaster.LegalName ?? "";
                                }
                            }

                            // The supplier row is added even without a partner, so every flag-4
                            // supplier row with a GSTIN is in the group and is counted when its
                            // ViewMode is "Auto Filled Data".
                            B2baMismatch.Add(B2baMismatchInvItem);

                            if (B2baMismatchInvItmPR != null)
                            {
                                // The register partner's name is always refreshed from the master
                                // when a master row exists, even if it already has a name.
                                var supplierInGSTINMasterP = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.Trim().ToUpper() == B2baMismatchInvItmPR.SupplierGstin.Trim().ToUpper());
                                if (supplierInGSTINMasterP != null)
                                {
                                    if (!string.IsNullOrEmpty(supplierInGSTINMasterP.TraderName))
                                    {
                                        B2baMismatchInvItmPR.TradeName = supplierInGSTINMasterP.TraderName ?? "";
                                    }
                                    else
                                    {
                                        B2baMismatchInvItmPR.TradeName = supplierInGSTINMasterP.LegalName ?? "";
                                    }
                                }

                                // Carries the supplier's filing period onto the register row for
                                // display beside it.
                                B2baMismatchInvItmPR.FilingPeriodInAnx2 = B2baMismatchInvItem.FilingPeriod;
                                // A register row matched by several flag-4 supplier rows is added
                                // once after each of them. Being the same object, it keeps the
                                // FilingPeriodInAnx2 of the last supplier row processed.
                                B2baMismatch.Add(B2baMismatchInvItmPR);
                            }
                        }
                    }

                    // A partial partner must share GSTIN and type, with at most one of eight
                    // fields allowed to disagree: Sgst, Cgst, Cess, Igst, TotalTax, TaxableValue,
                    // date or number. The GSTIN is compared upper-cased but not trimmed here, so a
                    // GSTIN with stray spaces does not pair in this group.
                    ProgressPanel.progressText = "Getting B2BA Partial Match Records...";
                    await Task.Delay(20);

                    B2baPartialMatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();

                    // Flag-2 supplier rows with a GSTIN, in the same order as the other groups.
                    var distinctInvoiceListB2BAPartialMatch = DataSourceAutoFillB2BA.Where(x => x.ReconcilationFlag == 2 && !String.IsNullOrEmpty(x.SupplierGstin)).OrderBy(x => x.SupplierGstin).ThenBy(x => x.DocumentDate).ThenBy(x => x.DocumentNumber).ToList();
                    if (distinctInvoiceListB2BAPartialMatch != null)
                    {
                        // For example, a supplier row and a flag-2 register row that agree in
                        // everything except Cgst, 900 against 950, satisfy the branch that leaves
                        // Cgst out. If both Cgst and Sgst differ, no branch holds and no partner
                        // is found.
                        foreach (var B2baPartialMatchInvItem in distinctInvoiceListB2BAPartialMatch)
                        {
                            // The new instance is always replaced by the FirstOrDefault result
                            // below. So the variable is null whenever no register row qualifies,
                            // and the null checks further down depend on that.
                            var B2baPartialMatchInvItmPR = new AnnualPurchaseRegisterInfo();

                            // IsChecked is a nullable bool, and .Value throws if the checkbox is
                            // in its indeterminate state. The checkbox must therefore be either
                            // checked or unchecked when this runs.
                            if (chkMatchWithRounding.IsChecked.Value)
                            {
                                // Rounding tolerance. Two amounts count as equal if their rounded
                                // values match, or their floors match, or they differ by at most
                                // 1; a null amount counts as 0. For example, 100.4 and 101.3 round
                                // to 100 and 101 and floor to 100 and 101, but differ by only 0.9,
                                // so they match. 100.6 and 101.7 differ by 1.1 and also fail the
                                // round and floor tests, so they do not match.
                                B2baPartialMatchInvItmPR = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag == 2 && x.SupplierGstin.ToUpper() == B2baPartialMatchInvItem.SupplierGstin.ToUpper() && x.DocumentType == B2baPartialMatchInvItem.DocumentType && (
                                    (x.DocumentNumber.Trim().ToUpper() == B2baPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2baPartialMatchInvItem.DocumentDate
                                        && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.TaxableValue ?? 0, 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2baPartialMatchInvItem?.TaxableValue ?? 0) || Math.Abs((x.TaxableValue ?? 0) - (B2baPartialMatchInvItem.TaxableValue ?? 0)) <= 1)
                                        && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2baPartialMatchInvItem?.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (B2baPartialMatchInvItem.TotalTax ?? 0)) <= 1)
                                        && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (B2baPartialMatchInvItem.Igst ?? 0)) <= 1)
                                        && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (B2baPartialMatchInvItem.Cess ?? 0)) <= 1)
                                        && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (B2baPartialMatchInvItem.Cgst ?? 0)) <= 1))
                                    || (x.DocumentNumber.Trim().ToUpper() == B2baPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2baPartialMatchInvItem.DocumentDate
                                        && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.TaxableValue ?? 0, 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2baPartialMatchInvItem?.TaxableValue ?? 0) || Math.Abs((x.TaxableValue ?? 0) - (B2baPartialMatchInvItem.TaxableValue ?? 0)) <= 1)
                                        && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2baPartialMatchInvItem?.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (B2baPartialMatchInvItem.TotalTax ?? 0)) <= 1)
                                        && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (B2baPartialMatchInvItem.Igst ?? 0)) <= 1)
                                        && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (B2baPartialMatchInvItem.Cess ?? 0)) <= 1)
                                        && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (B2baPartialMatchInvItem.Sgst ?? 0)) <= 1))
                                    || (x.DocumentNumber.Trim().ToUpper() == B2baPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2baPartialMatchInvItem.DocumentDate
                                        && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.TaxableValue ?? 0, 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2baPartialMatchInvItem?.TaxableValue ?? 0) || Math.Abs((x.TaxableValue ?? 0) - (B2baPartialMatchInvItem.TaxableValue ?? 0)) <= 1)
                                        && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2baPartialMatchInvItem?.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (B2baPartialMatchInvItem.TotalTax ?? 0)) <= 1)
                                        && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (B2baPartialMatchInvItem.Igst ?? 0)) <= 1)
                                        && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (B2baPartialMatchInvItem.Cgst ?? 0)) <= 1)
                                        && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (B2baPartialMatchInvItem.Sgst ?? 0)) <= 1))
                                    || (x.DocumentNumber.Trim().ToUpper() == B2baPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2baPartialMatchInvItem.DocumentDate
                                        && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.TaxableValue ?? 0, 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2baPartialMatchInvItem?.TaxableValue ?? 0) || Math.Abs((x.TaxableValue ?? 0) - (B2baPartialMatchInvItem.TaxableValue ?? 0)) <= 1)
                                        && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2baPartialMatchInvItem?.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (B2baPartialMatchInvItem.TotalTax ?? 0)) <= 1)
                                        && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (B2baPartialMatchInvItem.Cess ?? 0)) <= 1)
                                        && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (B2baPartialMatchInvItem.Cgst ?? 0)) <= 1)
                                        && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (B2baPartialMatchInvItem.Sgst ?? 0)) <= 1))
                                    || (x.DocumentNumber.Trim().ToUpper() == B2baPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2baPartialMatchInvItem.DocumentDate
                                        && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.TaxableValue ?? 0, 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2baPartialMatchInvItem?.TaxableValue ?? 0) || Math.Abs((x.TaxableValue ?? 0) - (B2baPartialMatchInvItem.TaxableValue ?? 0)) <= 1)
                                        && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (B2baPartialMatchInvItem.Igst ?? 0)) <= 1)
                                        && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (B2baPartialMatchInvItem.Cess ?? 0)) <= 1)
                                        && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (B2baPartialMatchInvItem.Cgst ?? 0)) <= 1)
                                        && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (B2baPartialMatchInvItem.Sgst ?? 0)) <= 1))
                                    || (x.DocumentNumber.Trim().ToUpper() == B2baPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2baPartialMatchInvItem.DocumentDate
                                        && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2baPartialMatchInvItem?.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (B2baPartialMatchInvItem.TotalTax ?? 0)) <= 1)
                                        && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (B2baPartialMatchInvItem.Igst ?? 0)) <= 1)
                                        && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (B2baPartialMatchInvItem.Cess ?? 0)) <= 1)
                                        && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (B2baPartialMatchInvItem.Cgst ?? 0)) <= 1)
                                        && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (B2baPartialMatchInvItem.Sgst ?? 0)) <= 1))
                                    || (x.DocumentNumber.Trim().ToUpper() == B2baPartialMatchInvItem.DocumentNumber.Trim().ToUpper()
                                        && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.TaxableValue ?? 0, 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2baPartialMatchInvItem?.TaxableValue ?? 0) || Math.Abs((x.TaxableValue ?? 0) - (B2baPartialMatchInvItem.TaxableValue ?? 0)) <= 1)
                                        && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2baPartialMatchInvItem?.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (B2baPartialMatchInvItem.TotalTax ?? 0)) <= 1)
                                        && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (B2baPartialMatchInvItem.Igst ?? 0)) <= 1)
                                        && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (B2baPartialMatchInvItem.Cess ?? 0)) <= 1)
                                        && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (B2baPartialMatchInvItem.Cgst ?? 0)) <= 1)
                                        && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (B2baPartialMatchInvItem.Sgst ?? 0)) <= 1))
                                    || (x.DocumentDate == B2baPartialMatchInvItem.DocumentDate
                                        && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.TaxableValue ?? 0, 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2baPartialMatchInvItem?.TaxableValue ?? 0) || Math.Abs((x.TaxableValue ?? 0) - (B2baPartialMatchInvItem.TaxableValue ?? 0)) <= 1)
                                        && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2baPartialMatchInvItem?.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (B2baPartialMatchInvItem.TotalTax ?? 0)) <= 1)
                                        && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (B2baPartialMatchInvItem.Igst ?? 0)) <= 1)
                                        && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (B2baPartialMatchInvItem.Cess ?? 0)) <= 1)
                                        && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (B2baPartialMatchInvItem.Cgst ?? 0)) <= 1)
                                        && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(B2baPartialMatchInvItem?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2baPartialMatchInvItem?.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (B2baPartialMatchInvItem.Sgst ?? 0)) <= 1))));
                            }
                            else
                            {
                                // This is the strict form of the same eight branches: every kept
                                // field must be exactly equal. Branches drop Sgst, Cgst, Cess,
                                // Igst, TotalTax, TaxableValue, date and number in turn. Nullable
                                // amounts compare with lifted equality, so two nulls are equal but
                                // null and 0 are not.
                                B2baPartialMatchInvItmPR = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag == 2 && x.SupplierGstin.ToUpper() == B2baPartialMatchInvItem.SupplierGstin.ToUpper() && x.DocumentType == B2baPartialMatchInvItem.DocumentType && (
                                    (x.DocumentNumber.Trim().ToUpper() == B2baPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2baPartialMatchInvItem.DocumentDate && x.TaxableValue == B2baPartialMatchInvItem.TaxableValue && x.TotalTax == B2baPartialMatchInvItem.TotalTax && x.Igst == B2baPartialMatchInvItem.Igst && x.Cess == B2baPartialMatchInvItem.Cess && x.Cgst == B2baPartialMatchInvItem.Cgst)
                                    || (x.DocumentNumber.Trim().ToUpper() == B2baPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2baPartialMatchInvItem.DocumentDate && x.TaxableValue == B2baPartialMatchInvItem.TaxableValue && x.TotalTax == B2baPartialMatchInvItem.TotalTax && x.Igst == B2baPartialMatchInvItem.Igst && x.Cess == B2baPartialMatchInvItem.Cess && x.Sgst == B2baPartialMatchInvItem.Sgst)
                                    || (x.DocumentNumber.Trim().ToUpper() == B2baPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2baPartialMatchInvItem.DocumentDate && x.TaxableValue == B2baPartialMatchInvItem.TaxableValue && x.TotalTax == B2baPartialMatchInvItem.TotalTax && x.Igst == B2baPartialMatchInvItem.Igst && x.Cgst == B2baPartialMatchInvItem.Cgst && x.Sgst == B2baPartialMatchInvItem.Sgst)
                                    || (x.DocumentNumber.Trim().ToUpper() == B2baPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2baPartialMatchInvItem.DocumentDate && x.TaxableValue == B2baPartialMatchInvItem.TaxableValue && x.TotalTax == B2baPartialMatchInvItem.TotalTax && x.Cess == B2baPartialMatchInvItem.Cess && x.Cgst == B2baPartialMatchInvItem.Cgst && x.Sgst == B2baPartialMatchInvItem.Sgst)
                                    || (x.DocumentNumber.Trim().ToUpper() == B2baPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2baPartialMatchInvItem.DocumentDate && x.TaxableValue == B2baPartialMatchInvItem.TaxableValue && x.Igst == B2baPartialMatchInvItem.Igst && x.Cess == B2baPartialMatchInvItem.Cess && x.Cgst == B2baPartialMatchInvItem.Cgst && x.Sgst == B2baPartialMatchInvItem.Sgst)
                                    || (x.DocumentNumber.Trim().ToUpper() == B2baPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2baPartialMatchInvItem.DocumentDate && x.TotalTax == B2baPartialMatchInvItem.TotalTax && x.Igst == B2baPartialMatchInvItem.Igst && x.Cess == B2baPartialMatchInvItem.Cess && x.Cgst == B2baPartialMatchInvItem.Cgst && x.Sgst == B2baPartialMatchInvItem.Sgst)
                                    || (x.DocumentNumber.Trim().ToUpper() == B2baPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.TaxableValue == B2baPartialMatchInvItem.TaxableValue && x.TotalTax == B2baPartialMatchInvItem.TotalTax && x.Igst == B2baPartialMatchInvItem.Igst && x.Cess == B2baPartialMatchInvItem.Cess && x.Cgst == B2baPartialMatchInvItem.Cgst && x.Sgst == B2baPartialMatchInvItem.Sgst)
                                    || (x.DocumentDate == B2baPartialMatchInvItem.DocumentDate && x.TaxableValue == B2baPartialMatchInvItem.TaxableValue && x.TotalTax == B2baPartialMatchInvItem.TotalTax && x.Igst == B2baPartialMatchInvItem.Igst && x.Cess == B2baPartialMatchInvItem.Cess && x.Cgst == B2baPartialMatchInvItem.Cgst && x.Sgst == B2baPartialMatchInvItem.Sgst)));
                            }

                            // Same reset as in the mismatch group, so stale 2 flags from an
                            // earlier run do not survive.
                            B2baPartialMatchInvItem.CessMismatchFlag = 0;
                            // The reset comes after the partner search. That order is safe because
                            // the search reads only identity fields and amounts, never these
                            // flags.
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

                            // This is a first quick lookup using an exact GSTIN match. If it
                            // leaves the name empty, the block below retries trimmed and
                            // case-insensitive, and uses LegalName when TraderName is empty.
                            if (String.IsNullOrEmpty(B2baPartialMatchInvItem.TradeName))
                            {
                                // This runs only when the row has no name, so unlike in the
                                // mismatch group, a supplier name already stored on the row is
                                // kept.
                                B2baPartialMatchInvItem.TradeName = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN == B2baPartialMatchInvItem.SupplierGstin)?.TraderName ?? "";
                            }

                            // If neither the tolerant nor the strict search found a partner, every
                            // field is flagged 2 and the supplier row is added alone.
                            if (B2baPartialMatchInvItmPR == null)
                            {
                                // Both searches restrict candidates to flag-2 rows, so a null
                                // partner also covers a register that has no flag-2 rows at all.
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

                                // Differences are recorded per field against the paired register
                                // row. Document number and GSTIN are compared trimmed and
                                // upper-cased, and all other fields are compared exactly.
                                if (B2baPartialMatchInvItem.Cess != B2baPartialMatchInvItmPR.Cess) { B2baPartialMatchInvItem.CessMismatchFlag = 2; }
                                // A partner accepted through a branch that leaves one field out
                                // can differ in that field, and the rounding option lets amounts
                                // differ slightly. Each difference shows as 2 here; for example,
                                // Cgst 900 against 950 gives a Cgst flag of 2.
                                if (B2baPartialMatchInvItem.Cgst != B2baPartialMatchInvItmPR.Cgst) { B2baPartialMatchInvItem.CgstMismatchFlag = 2; }
                                // The date can become 2 here because the branch that leaves out
                                // the date pairs rows whose dates differ.
                                if (B2baPartialMatchInvItem.DocumentDate != B2baPartialMatchInvItmPR.DocumentDate) { B2baPartialMatchInvItem.DocumentDateMismatchFlag = 2; }
                                // The number can become 2 only through the branch that leaves it
                                // out. The other seven branches require it to be equal.
                                if (B2baPartialMatchInvItem.DocumentNumber.ToString().Trim().ToUpper() != B2baPartialMatchInvItmPR.DocumentNumber.ToString().Trim().ToUpper()) { B2baPartialMatchInvItem.DocumentNumberMismatchFlag = 2; }
                                // The document type is required in every branch, so a paired row
                                // never flags it.
                                if (B2baPartialMatchInvItem.DocumentType != B2baPartialMatchInvItmPR.DocumentType) { B2baPartialMatchInvItem.DocumentTypeMismatchFlag = 2; }
                                if (B2baPartialMatchInvItem.Igst != B2baPartialMatchInvItmPR.Igst) { B2baPartialMatchInvItem.IgstMismatchFlag = 2; }
                                if (B2baPartialMatchInvItem.Sgst != B2baPartialMatchInvItmPR.Sgst) { B2baPartialMatchInvItem.SgstMismatchFlag = 2; }
                                // The key compared the GSTINs upper-cased, and equal upper-cased
                                // strings stay equal after trimming, so this flag stays 0 for
                                // paired rows.
                                if (B2baPartialMatchInvItem.SupplierGstin.ToString().Trim().ToUpper() != B2baPartialMatchInvItmPR.SupplierGstin.ToString().Trim().ToUpper()) { B2baPartialMatchInvItem.SupplierGstinMismatchFlag = 2; }
                                if (B2baPartialMatchInvItem.TaxableValue != B2baPartialMatchInvItmPR.TaxableValue) { B2baPartialMatchInvItem.TaxableValueMismatchFlag = 2; }
                                // TotalAmount is in none of the eight branches, so it can be
                                // flagged even when every branch field agrees.
                                if (B2baPartialMatchInvItem.TotalAmount != B2baPartialMatchInvItmPR.TotalAmount) { B2baPartialMatchInvItem.TotalAmountMismatchFlag = 2; }
                                if (B2baPartialMatchInvItem.TotalTax != B2baPartialMatchInvItmPR.TotalTax) { B2baPartialMatchInvItem.TotalTaxMismatchFlag = 2; }
                            }

                            // This only runs if the exact-match lookup above left the name empty.
                            // That happens when the GSTIN differs in case or spacing, or when the
                            // master has no TraderName.
                            if (String.IsNullOrEmpty(B2baPartialMatchInvItem.TradeName))
                            {
                                var supplierInGSTINMaster = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.Trim().ToUpper() == B2baPartialMatchInvItem.SupplierGstin.Trim().ToUpper());
                                // With no master entry either, the name stays the empty string
                                // left by the quick lookup.
                                if (supplierInGSTINMaster != null)
                                {
                                    if (!string.IsNullOrEmpty(supplierInGSTINMaster.TraderName))
                                    {
                                        B2baPartialMatchInvItem.TradeName = supplierInGSTINMaster.TraderName ?? "";
                                    }
                                    else
                                    {
                                        B2baPartialMatchInvItem.TradeName = supplierInGSTINMaster.LegalName ?? "";
                                    }
                                }
                            }

                            // The supplier row is added whether or not a partner was found, giving
                            // one counted supplier row for each flag-2 input row that has a GSTIN.
                            B2baPartialMatch.Add(B2baPartialMatchInvItem);

                            if (B2baPartialMatchInvItmPR != null)
                            {
                                // The partner keeps any name it already has. Only an empty name is
                                // filled, using a trimmed, case-insensitive GSTIN and TraderName
                                // before LegalName.
                                if (string.IsNullOrEmpty(B2baPartialMatchInvItmPR.TradeName))
                                {
                                    var supplierInGSTINMaster = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.Trim().ToUpper() == B2baPartialMatchInvItmPR.SupplierGstin.Trim().ToUpper());

                                    if (supplierInGSTINMaster != null)
                                    {
                                        if (!string.IsNullOrEmpty(supplierInGSTINMaster.TraderName))
                                        {
                                            B2baPartialMatchInvItmPR.TradeName = supplierInGSTINMaster.TraderName ?? "";
                                        }
                                        else
                                        {
                                            B2baPartialMatchInvItmPR.TradeName = supplierInGSTINMaster.LegalName ?? "";
                                        }
                                    }
                                }

                                // The register partner shows the supplier's filing period.
                                B2baPartialMatchInvItmPR.FilingPeriodInAnx2 = B2baPartialMatchInvItem.FilingPeriod;
                                // As in the other groups, one register row can follow several
                                // supplier rows, and its FilingPeriodInAnx2 ends up taken from the
                                // last of them.
                                B2baPartialMatch.Add(B2baPartialMatchInvItmPR);
                            }
                        }
                    }

                    // Probable matching differs from partial matching in two ways. Identity needs
                    // GSTIN or type rather than both, and no field may be left out of the
                    // comparison.
                    ProgressPanel.progressText = "Getting B2BA Probable Match Records...";
                    await Task.Delay(20);

                    B2baProbableMatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();

                    // Flag-3 supplier rows with a GSTIN, in the same order.
                    var distinctInvoiceListB2BAProbableMatch = DataSourceAutoFillB2BA.Where(x => x.ReconcilationFlag == 3 && !String.IsNullOrEmpty(x.SupplierGstin)).OrderBy(x => x.SupplierGstin).ThenBy(x => x.DocumentDate).ThenBy(x => x.DocumentNumber).ToList();
                    if (distinctInvoiceListB2BAProbableMatch != null)
                    {
                        // For example, with rounding on, a flag-3 register row with a different
                        // GSTIN but the same type, number and date, and Igst 500.40 against
                        // 500.90, is found because both amounts floor to 500. The GSTIN flag below
                        // then becomes 2.
                        foreach (var B2baProbableMatchInvItem in distinctInvoiceListB2BAProbableMatch)
                        {
                            // The new instance is always replaced by one of the two searches
                            // below, so a null afterwards means no probable partner exists.
                            var B2baProbableMatchInvItmPR = new AnnualPurchaseRegisterInfo();

                            // IsChecked.Value throws when the checkbox is indeterminate. That
                            // would end this stage through the catch and skip the tab header
                            // update.
                            if (chkMatchWithRounding.IsChecked.Value)
                            {
                                // The probable test is looser on identity and stricter on content.
                                // Either the GSTIN or the document type may match. The document
                                // number and date must both match, and every amount must be within
                                // the rounding tolerance. For example, a register row under a
                                // different GSTIN but with the same type, number, date and amounts
                                // is accepted.
                                B2baProbableMatchInvItmPR = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag == 3 && (x.SupplierGstin.ToString().Trim().ToUpper() == B2baProbableMatchInvItem.SupplierGstin.ToString().Trim().ToUpper() || x.DocumentType == B2baProbableMatchInvItem.DocumentType)
                                    && x.DocumentNumber.ToString().Trim().ToUpper() == B2baProbableMatchInvItem.DocumentNumber.ToString().Trim().ToUpper()
                                    && (Math.Round(x.TaxableValue ?? 0, 0) == Math.Round(B2baProbableMatchInvItem.TaxableValue ?? 0, 0) || Math.Floor(x.TaxableValue ?? 0) == Math.Floor(B2baProbableMatchInvItem.TaxableValue ?? 0) || Math.Abs((x.TaxableValue ?? 0) - (B2baProbableMatchInvItem.TaxableValue ?? 0)) <= 1)
                                    && x.DocumentDate == B2baProbableMatchInvItem.DocumentDate
                                    && (Math.Round(x.TotalTax ?? 0, 0) == Math.Round(B2baProbableMatchInvItem.TotalTax ?? 0, 0) || Math.Floor(x.TotalTax ?? 0) == Math.Floor(B2baProbableMatchInvItem.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (B2baProbableMatchInvItem.TotalTax ?? 0)) <= 1)
                                    && (Math.Round(x.Igst ?? 0, 0) == Math.Round(B2baProbableMatchInvItem.Igst ?? 0, 0) || Math.Floor(x.Igst ?? 0) == Math.Floor(B2baProbableMatchInvItem.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (B2baProbableMatchInvItem.Igst ?? 0)) <= 1)
                                    && (Math.Round(x.Cgst ?? 0, 0) == Math.Round(B2baProbableMatchInvItem.Cgst ?? 0, 0) || Math.Floor(x.Cgst ?? 0) == Math.Floor(B2baProbableMatchInvItem.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (B2baProbableMatchInvItem.Cgst ?? 0)) <= 1)
                                    && (Math.Round(x.Sgst ?? 0, 0) == Math.Round(B2baProbableMatchInvItem.Sgst ?? 0, 0) || Math.Floor(x.Sgst ?? 0) == Math.Floor(B2baProbableMatchInvItem.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (B2baProbableMatchInvItem.Sgst ?? 0)) <= 1)
                                    && (Math.Round(x.Cess ?? 0, 0) == Math.Round(B2baProbableMatchInvItem.Cess ?? 0, 0) || Math.Floor(x.Cess ?? 0) == Math.Floor(B2baProbableMatchInvItem.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (B2baProbableMatchInvItem.Cess ?? 0)) <= 1));
                            }
                            else
                            {
                                // Without rounding, every amount, the number and the date must be
                                // exactly equal. Only the GSTIN-or-type condition stays loose.
                                B2baProbableMatchInvItmPR = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag == 3 && (x.SupplierGstin.ToString().Trim().ToUpper() == B2baProbableMatchInvItem.SupplierGstin.ToString().Trim().ToUpper() || x.DocumentType == B2baProbableMatchInvItem.DocumentType) && ((x.DocumentNumber.ToString().Trim().ToUpper() == B2baProbableMatchInvItem.DocumentNumber.ToString().Trim().ToUpper() && x.TaxableValue == B2baProbableMatchInvItem.TaxableValue && x.DocumentDate == B2baProbableMatchInvItem.DocumentDate && x.TotalTax == B2baProbableMatchInvItem.TotalTax && x.Igst == B2baProbableMatchInvItem.Igst && x.Cgst == B2baProbableMatchInvItem.Cgst && x.Sgst == B2baProbableMatchInvItem.Sgst && x.Cess == B2baProbableMatchInvItem.Cess)));
                            }

                            // Flags are cleared before the comparison so results from an earlier
                            // run do not carry over.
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

                            // This is an exact-GSTIN lookup of TraderName only. The block below
                            // covers case or spacing differences and the LegalName fallback.
                            if (string.IsNullOrEmpty(B2baProbableMatchInvItem.TradeName))
                            {
                                // Unlike in the mismatch group, an existing name is kept here.
                                // Only an empty name triggers the exact-GSTIN TraderName lookup.
                                B2baProbableMatchInvItem.TradeName = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN == B2baProbableMatchInvItem.SupplierGstin)?.TraderName ?? "";
                            }

                            // If no probable partner is found, every field is flagged 2 and the
                            // supplier row stands alone.
                            if (B2baProbableMatchInvItmPR == null)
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

                                // Same per-field comparison as the other groups. With probable
                                // matches, the GSTIN or the type may legitimately differ and will
                                // be flagged.
                                if (B2baProbableMatchInvItem.Cess != B2baProbableMatchInvItmPR.Cess) { B2baProbableMatchInvItem.CessMismatchFlag = 2; }
                                // Each comparison is exact, so a pair found within tolerance, such
                                // as Igst 500.40 against 500.90, still flags that amount as 2.
                                if (B2baProbableMatchInvItem.Cgst != B2baProbableMatchInvItmPR.Cgst) { B2baProbableMatchInvItem.CgstMismatchFlag = 2; }
                                // Both searches required the dates to be equal, so this flag is 0
                                // for every paired row.
                                if (B2baProbableMatchInvItem.DocumentDate != B2baProbableMatchInvItmPR.DocumentDate) { B2baProbableMatchInvItem.DocumentDateMismatchFlag = 2; }
                                // Both searches required the number to be equal after the same
                                // trimming and upper-casing, so this flag also stays 0 for paired
                                // rows.
                                if (B2baProbableMatchInvItem.DocumentNumber.ToString().Trim().ToUpper() != B2baProbableMatchInvItmPR.DocumentNumber.ToString().Trim().ToUpper()) { B2baProbableMatchInvItem.DocumentNumberMismatchFlag = 2; }
                                // The type can become 2 when the partner was accepted through the
                                // GSTIN side of the either-or condition.
                                if (B2baProbableMatchInvItem.DocumentType != B2baProbableMatchInvItmPR.DocumentType) { B2baProbableMatchInvItem.DocumentTypeMismatchFlag = 2; }
                                // Every amount was required to be equal, or within tolerance with
                                // rounding on, so a 2 on any amount can come only from the
                                // rounding option.
                                if (B2baProbableMatchInvItem.Igst != B2baProbableMatchInvItmPR.Igst) { B2baProbableMatchInvItem.IgstMismatchFlag = 2; }
                                if (B2baProbableMatchInvItem.Sgst != B2baProbableMatchInvItmPR.Sgst) { B2baProbableMatchInvItem.SgstMismatchFlag = 2; }
                                // The GSTIN can become 2 when the partner was accepted through a
                                // matching document type alone.
                                if (B2baProbableMatchInvItem.SupplierGstin.ToString().Trim().ToUpper() != B2baProbableMatchInvItmPR.SupplierGstin.ToString().Trim().ToUpper()) { B2baProbableMatchInvItem.SupplierGstinMismatchFlag = 2; }
                                if (B2baProbableMatchInvItem.TaxableValue != B2baProbableMatchInvItmPR.TaxableValue) { B2baProbableMatchInvItem.TaxableValueMismatchFlag = 2; }
                                // TotalAmount is outside both probable searches, so it may differ
                                // on an otherwise matching pair.
                                if (B2baProbableMatchInvItem.TotalAmount != B2baProbableMatchInvItmPR.TotalAmount) { B2baProbableMatchInvItem.TotalAmountMismatchFlag = 2; }
                                if (B2baProbableMatchInvItem.TotalTax != B2baProbableMatchInvItmPR.TotalTax) { B2baProbableMatchInvItem.TotalTaxMismatchFlag = 2; }
                            }

                            // Second chance for the name: trimmed and case-insensitive GSTIN, with
                            // TraderName preferred over LegalName.
                            if (String.IsNullOrEmpty(B2baProbableMatchInvItem.TradeName))
                            {
                                var supplierInGSTINMaster = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.Trim().ToUpper() == B2baProbableMatchInvItem.SupplierGstin.Trim().ToUpper());

                                if (supplierInGSTINMaster != null)
                                {
                                    if (!string.IsNullOrEmpty(supplierInGSTINMaster.TraderName))
                                    {
                                        B2baProbableMatchInvItem.TradeName = supplierInGSTINMaster.TraderName ?? "";
                                    }
                                    else
                                    {
                                        B2baProbableMatchInvItem.TradeName = supplierInGSTINMaster.LegalName ?? "";
                                    }
                                }
                            }

                            // The supplier row is added even when all its flags are 2, so every
                            // flag-3 supplier row with a GSTIN is in the group.
                            B2baProbableMatch.Add(B2baProbableMatchInvItem);

                            if (B2baProbableMatchInvItmPR != null)
                            {
                                // The same fill rule applies as in the exact and partial groups:
                                // an existing partner name is kept.
                                if (string.IsNullOrEmpty(B2baProbableMatchInvItmPR.TradeName))
                                {
                                    var supplierInGSTINMaster = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.Trim().ToUpper() == B2baProbableMatchInvItmPR.SupplierGstin.Trim().ToUpper());

                                    if (supplierInGSTINMaster != null)
                                    {
                                        if (!string.IsNullOrEmpty(supplierInGSTINMaster.TraderName))
                                        {
                                            B2baProbableMatchInvItmPR.TradeName = supplierInGSTINMaster.TraderName ?? "";
                                        }
                                        else
                                        {
                                            B2baProbableMatchInvItmPR.TradeName = supplierInGSTINMaster.LegalName ?? "";
                                        }
                                    }
                                }

                                // The register partner shows the supplier's filing period.
                                B2baProbableMatchInvItmPR.FilingPeriodInAnx2 = B2baProbableMatchInvItem.FilingPeriod;
                                // The replace-all handler for probable matches later searches this
                                // collection again with its own predicate, for rows with ViewMode
                                // "Purchase Register Data" and flag 3, rather than relying on a
                                // partner sitting next to its supplier row.
                                B2baProbableMatch.Add(B2baProbableMatchInvItmPR);
                            }
                        }
                    }
                }

                // Only rows with ViewMode "Auto Filled Data" are counted, so a pair counts as one.
                // A row whose GSTIN, taxable value and document number are all null is not
                // counted. A null collection gives 0.
                int B2baExactMatchCount = B2baExactMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Count() ?? 0;
                // For example, three flag-4 supplier rows, two of them with partners, give five
                // rows in B2baMismatch and a header count of 3.
                int B2baMismatchCount = B2baMismatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Count() ?? 0;
                int B2baPartialMatchCount = B2baPartialMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Count() ?? 0;
                int B2baProbableMatchCount = B2baProbableMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Count() ?? 0;
                // This has no ViewMode filter, because this group holds only supplier rows.
                int B2baNotInPurchaseRegisterCount = B2baNotInPurchaseRegister?.Where(x => x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null).Count() ?? 0;
                // The headers are set even when DataSourceAutoFillB2BA was null. In that case they
                // reflect whatever collections already exist, or 0.
                TabB2baExactMatchRecord.Header = string.Format("Exact Match({0})", B2baExactMatchCount);
                // The count is placed in parentheses directly after the label, with no space, for
                // example "Partial Match(4)".
                TabB2baPartialMatchRecord.Header = string.Format("Partial Match({0})", B2baPartialMatchCount);
                TabB2baProbableMatchRecord.Header = string.Format("Probable Match({0})", B2baProbableMatchCount);
                TabB2baMismatchRecord.Header = string.Format("Mismatch({0})", B2baMismatchCount);
                TabB2baNotInPRData.Header = string.Format("Not in Purchase Register({0})", B2baNotInPurchaseRegisterCount);
            }
            catch (Exception ex)
            {
                // Any failure stops the rest of the grouping and is logged. Tab headers set later
                // in the method are then not updated, and groups already built stay as they are.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
