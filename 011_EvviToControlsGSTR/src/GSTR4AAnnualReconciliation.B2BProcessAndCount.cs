/*
 * Rebuilds the six B2B reconciliation tabs from two lists held on the control:
 * DataSourcePurchaseReg for the register side and DataSourceAutoFillB2B for the auto-filled side.
 * ProcessB2BDataAndCount filters each list by ReconcilationFlag and pairs each auto-filled invoice
 * with at most one register row. It raises per-field flags on the auto-filled row of a pair and
 * fills blank trade names from SearchTaxPayerDBContext for TaxPayerID. The grouped rows are the
 * same objects held by the two source lists, so every name, flag and filing period written here
 * stays on them for the next run. Header counts are written last, from the finished collections.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Pdf;
using Syncfusion.XlsIO;
using EvviTo.Core;
using System.Windows.Threading;
using System.Threading.Tasks;
using static EvviTo.Core.AnnualPurchaseRegisterModel;
using static EvviTo.Core.SharedModel;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4AAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR4AAnnualReconciliation : ApiUCBase
    {
       /// <summary>
       /// Builds the B2B groups from the register and auto-filled sources using their
       /// reconciliation flags: 1 exact, 2 partial, 3 probable, 4 mismatch, 5 not in register, 7
       /// not in the auto-filled data. It pairs each auto-filled invoice with a register row, flags
       /// differing fields with 2, fills missing trade names from the master list and writes the
       /// counts into the tab headers.
       /// </summary>
       private async Task ProcessB2BDataAndCount()
        {
            // No exception leaves this method because the catch below takes every failure. The
            // task a caller awaits therefore always completes normally, and the caller cannot tell
            // from it whether the groups were rebuilt.
            try
            {
                #region bind B2b Not in GSTR4A Source
                // With no register list this first tab is not rebuilt at all. B2bNotInGstr4A then
                // keeps the rows of the previous run, and the count at the end still reports them.
                if (DataSourcePurchaseReg != null)
                {
                    // Every phase below repeats this pattern: message first, a short yield second,
                    // then the synchronous filtering that rebuilds one group.
                    ProgressPanel.progressText = "Getting B2B Records Not in GSTR4A...";
                    // The short delay yields back to the dispatcher so the new progress text is
                    // drawn before the synchronous work that follows.
                    await Task.Delay(20);
                    // Only register rows with flag 7 and document type "I" are listed as absent
                    // from the supplier data; other document types with flag 7 are left out of
                    // this tab.
                    B2bNotInGstr4A = new ObservableCollection<AnnualPurchaseRegisterInfo>(DataSourcePurchaseReg.Where(pr => pr.ReconcilationFlag == 7 && pr.DocumentType == "I").ToList());
                    // The master-list context is checked for null only here. Every later section
                    // queries it without a check, so those sections need it loaded.
                    if (B2bNotInGstr4A != null && SearchTaxPayerDBContext != null)
                    {
                        // The loop changes rows in place and never adds or removes any. The tab
                        // keeps the filtered order of DataSourcePurchaseReg, and the new names are
                        // written onto the register objects themselves.
                        foreach (var itemB2bNotIn4A in B2bNotInGstr4A)
                        {
                            // Only a null or empty TradeName triggers a query. A row named on an
                            // earlier run, or named in the register itself, costs no database call
                            // and keeps its name even if the master list now says otherwise.
                            if (string.IsNullOrEmpty(itemB2bNotIn4A.TradeName))
                            {
                                // This runs one master-list query per row with an empty trade
                                // name, matching the tax payer and the GSTIN after trimming and
                                // upper-casing on both sides.
                                GSTINMasterList People = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.Trim().ToUpper() == itemB2bNotIn4A.SupplierGstin.Trim().ToUpper());
                                // When the master list has no entry for this tax payer and GSTIN,
                                // the row is left untouched. Its blank name survives, and the same
                                // query runs again the next time this method is called.
                                if (People != null)
                                {
                                    // TraderName is preferred. LegalName is used only when the
                                    // trader name is null or empty, and a row stays unnamed when
                                    // no master entry exists.
                                    if (!string.IsNullOrEmpty(People.TraderName))
                                    {
                                        itemB2bNotIn4A.TradeName = People.TraderName ?? "";
                                    }
                                    else
                                    {
                                        // LegalName may be null as well, and the ?? then stores
                                        // "". That still counts as blank, so the row shows no name
                                        // and is looked up again on a later run.
                                        itemB2bNotIn4A.TradeName = People.LegalName ?? "";
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion
                #region B2B Match Records
                // Paired groups are built only when auto-filled data exists; otherwise they keep
                // whatever they held before, while the counts below are still recomputed.
                if (DataSourceAutoFillB2B != null)
                {
                    // The phases below could run in any order without changing which rows pair.
                    // Each one reads a single flag value on both lists, and no phase changes a
                    // ReconcilationFlag.
                    ProgressPanel.progressText = "Getting B2B Exact Match Records...";
                    await Task.Delay(20);
                    // Each run starts this group from a new, empty collection, so pairs from an
                    // earlier run never mix with the current ones even when the source lists have
                    // changed in between.
                    B2bExactMatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                    // Only flag-1 auto-filled rows with a GSTIN are taken, sorted by GSTIN, date
                    // and number, so pairs appear grouped by supplier.
                    var exactMatchList = DataSourceAutoFillB2B.Where(x => x.ReconcilationFlag == 1 && !string.IsNullOrEmpty(x.SupplierGstin)).OrderBy(x => x.SupplierGstin).ThenBy(x => x.DocumentDate).ThenBy(x => x.DocumentNumber).ToList();
                    // GSTIN and number sort as text. Within one GSTIN and date, INV10 comes before
                    // INV2 because the character 1 sorts before 2. An empty list simply leaves the
                    // group empty with a count of 0.
                    if (exactMatchList != null)
                    {
                        // Document type plays no part in the sort. An invoice and a note with the
                        // same GSTIN, date and number sit next to each other in the order the
                        // stable OrderBy keeps from DataSourceAutoFillB2B.
                        foreach (var B2bExactMatchInvItem in exactMatchList)
                        {
                            // FirstOrDefault takes the first register row with the same flag,
                            // GSTIN, number and type, compared after trimming and upper-casing.
                            // Nothing marks a register row as used, so a second auto-filled row
                            // with the same keys pairs with the same register row and adds it
                            // again.
                            AnnualPurchaseRegisterInfo B2bExactMatchInvItmPR = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag == 1
                            && x.SupplierGstin.ToString().Trim().ToUpper() == B2bExactMatchInvItem.SupplierGstin.ToString().Trim().ToUpper() 
                            && x.DocumentNumber.ToString().Trim().ToUpper() == B2bExactMatchInvItem.DocumentNumber.ToString().Trim().ToUpper() 
                            && x.DocumentType == B2bExactMatchInvItem.DocumentType);
                            // Exact rows use only the trimmed, case-insensitive lookup, with no
                            // exact-GSTIN quick fill before it. The name is set before the row is
                            // added, so it is already present when the row enters the group.
                            if (string.IsNullOrEmpty(B2bExactMatchInvItem.TradeName))
                            {
                                // The auto-filled GSTIN cannot be null or empty here because the
                                // exact list was filtered on it, so this Trim always has a string
                                // to work on.
                                GSTINMasterList People = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.Trim().ToUpper() == B2bExactMatchInvItem.SupplierGstin.Trim().ToUpper());
                                if (People != null)
                                {
                                    // IsNullOrEmpty decides the fallback, so a TraderName of ""
                                    // also moves on to LegalName. A TraderName made only of spaces
                                    // is not empty, so it is stored as it is.
                                    if (!string.IsNullOrEmpty(People.TraderName))
                                    {
                                        B2bExactMatchInvItem.TradeName = People.TraderName ?? "";
                                    }
                                    else
                                    {
                                        B2bExactMatchInvItem.TradeName = People.LegalName ?? "";
                                    }
                                }
                            }
                            // The auto-filled row is always listed, paired or not. Its register
                            // row follows only when the lookup found one.
                            B2bExactMatch.Add(B2bExactMatchInvItem);
                            // An unpaired exact row is still shown and counted. It then sits
                            // alone, and the next row in the group is the next auto-filled invoice
                            // rather than a register row.
                            if (B2bExactMatchInvItmPR != null)
                            {
                                // Names are filled separately on each side. When the register row
                                // already holds a name, it keeps it even if its auto-filled
                                // partner received a different one from the master list.
                                if (string.IsNullOrEmpty(B2bExactMatchInvItmPR.TradeName))
                                {
                                    // The register GSTIN is not null at this point. The pairing
                                    // predicate already trimmed it, and a null value would have
                                    // thrown there and ended the run through the catch.
                                    GSTINMasterList People = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.Trim().ToUpper() == B2bExactMatchInvItmPR.SupplierGstin.Trim().ToUpper());
                                    if (People != null)
                                    {
                                        if (!string.IsNullOrEmpty(People.TraderName))
                                        {
                                            // The name written here stays on the register object,
                                            // so later runs find it already set and skip this
                                            // query.
                                            B2bExactMatchInvItmPR.TradeName = People.TraderName ?? "";
                                        }
                                        else
                                        {
                                            B2bExactMatchInvItmPR.TradeName = People.LegalName ?? "";
                                        }
                                    }
                                }
                                // The register row shows the filing period of the auto-filled
                                // invoice it was paired with. A later pairing of the same row
                                // overwrites it.
                                B2bExactMatchInvItmPR.FilingPeriodInAnx2 = B2bExactMatchInvItem.FilingPeriod;
                                // The exact group never sets or clears mismatch flags on either
                                // side. Both rows of a pair show whatever flags they carried
                                // before this run.
                                B2bExactMatch.Add(B2bExactMatchInvItmPR);
                            }
                        }
                    }

                    // Unlike the paired groups, this filter has no GSTIN test. Flag-5 rows with a
                    // blank GSTIN are listed here even though every paired group leaves such rows
                    // out.
                    ProgressPanel.progressText = "Getting B2B Not in Purchase Register Records...";
                    await Task.Delay(20);
                    // Flag 5 rows are supplier invoices with no register counterpart. They are not
                    // sorted and have no mismatch flags set.
                    B2bNotInPurchaseRegister = new ObservableCollection<AnnualPurchaseRegisterInfo>(DataSourceAutoFillB2B.Where(x => x.ReconcilationFlag == 5));
                    // Names filled here are written onto the shared auto-filled objects, so a row
                    // named in this run skips the master query on every later run.
                    if (B2bNotInPurchaseRegister != null)
                    {
                        foreach (var itemB2bNotInPR in B2bNotInPurchaseRegister)
                        {
                            // This query trims SupplierGstin, so an unnamed flag-5 row needs a
                            // non-null GSTIN. A null one throws here, and the catch then stops
                            // every phase that follows, including the header update.
                            if (string.IsNullOrEmpty(itemB2bNotInPR.TradeName))
                            {
                                GSTINMasterList People = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.Trim().ToUpper() == itemB2bNotInPR.SupplierGstin.Trim().ToUpper());
                                if (People != null)
                                {
                                    // The master entry is matched on tax payer as well as GSTIN.
                                    // Only entries of TaxPayerID are read, so another tax payer's
                                    // entry for the same supplier is never used.
                                    if (!string.IsNullOrEmpty(People.TraderName))
                                    {
                                        itemB2bNotInPR.TradeName = People.TraderName ?? "";
                                    }
                                    else
                                    {
                                        // A master entry with neither name leaves the row holding
                                        // "", so the supplier appears unnamed in this tab.
                                        itemB2bNotInPR.TradeName = People.LegalName ?? "";
                                    }
                                }
                            }
                        }
                    }
                    // From here the mismatch group is rebuilt by pairing flag-4 auto-filled rows
                    // with flag-4 register rows and comparing them field by field.
                    ProgressPanel.progressText = "Getting B2B Mismatch Records...";
                    await Task.Delay(20);
                    // B2bMismatch starts empty for this run and receives its rows only in the
                    // pairing loop over mismatchList further down.
                    B2bMismatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                    if (B2bMismatch != null)
                    {
                        foreach (var itemB2bMismatch in B2bMismatch)
                        {
                            if (string.IsNullOrEmpty(itemB2bMismatch.TradeName))
                            {
                                GSTINMasterList People = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.Trim().ToUpper() == itemB2bMismatch.SupplierGstin.Trim().ToUpper());
                                if (People != null)
                                {
                                    if (!string.IsNullOrEmpty(People.TraderName))
                                    {
                                        itemB2bMismatch.TradeName = People.TraderName ?? "";
                                    }
                                    else
                                    {
                                        itemB2bMismatch.TradeName = People.LegalName ?? "";
                                    }
                                }
                            }
                        }
                    }

                    // Flag 4 marks mismatches. Rows without a GSTIN are dropped because the
                    // pairing lookup trims and upper-cases the GSTIN.
                    var mismatchList = DataSourceAutoFillB2B.Where(x => x.ReconcilationFlag == 4 && !string.IsNullOrEmpty(x.SupplierGstin)).OrderBy(x => x.SupplierGstin).ThenBy(x => x.DocumentDate).ThenBy(x => x.DocumentNumber).ToList();
                    // Example: an auto-filled row and a register row with the same GSTIN, number
                    // and type but Igst 180 against 170 pair here. IgstMismatchFlag becomes 2, and
                    // the TotalTax and TotalAmount flags follow if those totals differ too.
                    if (mismatchList != null && mismatchList.Count > 0)
                    {
                        // Within each pass the partner is found, the flags are cleared, the name
                        // is filled, the fields are compared, and only then are the rows added.
                        // Each row therefore enters the group in its final state.
                        foreach (var B2bMismatchInvItem in mismatchList)
                        {
                            // Pairing uses only GSTIN, number and type, so dates and amounts may
                            // differ freely, and the comparisons below report exactly those
                            // differences. Register rows with other flags are passed over before
                            // any string work, because the flag test comes first and && stops
                            // there.
                            AnnualPurchaseRegisterInfo B2bMismatchInvItmPR = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag == 4
                            && x.SupplierGstin.ToString().Trim().ToUpper() == B2bMismatchInvItem.SupplierGstin.ToString().Trim().ToUpper()
                            && x.DocumentNumber.ToString().Trim().ToUpper() == B2bMismatchInvItem.DocumentNumber.ToString().Trim().ToUpper()
                            && x.DocumentType == B2bMismatchInvItem.DocumentType);
                            // All eleven flags are reset first because these objects persist in
                            // the data source between runs. A field that agreed this time must not
                            // keep a 2 from an earlier comparison.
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
                            // This quick fill compares the GSTIN exactly and takes only
                            // TraderName. When it yields nothing it stores "", which IsNullOrEmpty
                            // still treats as empty, so the trimmed, case-insensitive lookup below
                            // runs next with its LegalName fallback.
                            if (string.IsNullOrEmpty(B2bMismatchInvItem.TradeName))
                                B2bMismatchInvItem.TradeName = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN == B2bMismatchInvItem.SupplierGstin)?.TraderName ?? "";

                            // When no register row pairs, every field is flagged 2 so the whole
                            // auto-filled row is highlighted as unmatched.
                            if (B2bMismatchInvItmPR == null)
                            {
                                // Example: a flag-4 invoice whose number exists in the register
                                // only on a flag-1 row gets no partner, because the register row
                                // must carry flag 4 as well. That invoice lands here with every
                                // field at 2.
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
                                // All eleven flags, TotalAmount included, are raised because there
                                // is no register row to compare any field against.
                                B2bMismatchInvItem.TotalTaxMismatchFlag = 2;
                            }
                            else
                            {
                                //Cess Mismatch
                                if (B2bMismatchInvItem.Cess != B2bMismatchInvItmPR.Cess)
                                {
                                    // For a found partner the GSTIN, number and type checks below
                                    // always stay 0, since the pairing required those three to
                                    // agree in the same form. Only the date and amount checks can
                                    // raise a flag.
                                    B2bMismatchInvItem.CessMismatchFlag = 2;
                                }

                                //CGST Mismatch
                                if (B2bMismatchInvItem.Cgst != B2bMismatchInvItmPR.Cgst)
                                {
                                    // Amount checks use != on the stored values with no rounding.
                                    // 50.00 against 50.01 sets the flag, and so does a null on one
                                    // side against 0 on the other.
                                    B2bMismatchInvItem.CgstMismatchFlag = 2;
                                }

                                //Document Date Mismatch
                                if (B2bMismatchInvItem.DocumentDate != B2bMismatchInvItmPR.DocumentDate)
                                {
                                    // Dates must be exactly equal. A register date one day off
                                    // from the supplier's date keeps the pair together but
                                    // highlights this cell.
                                    B2bMismatchInvItem.DocumentDateMismatchFlag = 2;
                                }

                                //Document Number Mismatch
                                if (B2bMismatchInvItem.DocumentNumber.ToString().Trim().ToUpper() != B2bMismatchInvItmPR.DocumentNumber.ToString().Trim().ToUpper())
                                {
                                    // The number is compared after Trim and ToUpper, as in the
                                    // pairing, so " inv-7 " and "INV-7" count as equal and leave
                                    // the flag at 0.
                                    B2bMismatchInvItem.DocumentNumberMismatchFlag = 2;
                                }

                                //Document Type Mismatch
                                if (B2bMismatchInvItem.DocumentType != B2bMismatchInvItmPR.DocumentType)
                                {
                                    // Type is compared as stored, without trimming or case change,
                                    // exactly as the pairing test did.
                                    B2bMismatchInvItem.DocumentTypeMismatchFlag = 2;
                                }

                                //IGST Mismatch
                                if (B2bMismatchInvItem.Igst != B2bMismatchInvItmPR.Igst)
                                {
                                    B2bMismatchInvItem.IgstMismatchFlag = 2;
                                }

                                //SGST Mismatch
                                if (B2bMismatchInvItem.Sgst != B2bMismatchInvItmPR.Sgst)
                                {
                                    B2bMismatchInvItem.SgstMismatchFlag = 2;
                                }

                                //Supplier GSTIN Mismatch
                                if (B2bMismatchInvItem.SupplierGstin.ToString().Trim().ToUpper() != B2bMismatchInvItmPR.SupplierGstin.ToString().Trim().ToUpper())
                                {
                                    B2bMismatchInvItem.SupplierGstinMismatchFlag = 2;
                                }

                                //Taxable Value Mismatch
                                if (B2bMismatchInvItem.TaxableValue != B2bMismatchInvItmPR.TaxableValue)
                                {
                                    // Each amount is flagged on its own. A pair that differs only
                                    // in taxable value shows one highlighted cell and leaves the
                                    // tax cells at 0.
                                    B2bMismatchInvItem.TaxableValueMismatchFlag = 2;
                                }

                                //Total Amount Mismatch
                                if (B2bMismatchInvItem.TotalAmount != B2bMismatchInvItmPR.TotalAmount)
                                {
                                    // TotalAmount is not used by the pairing, so this flag is the
                                    // only place a difference in it becomes visible for a mismatch
                                    // pair.
                                    B2bMismatchInvItem.TotalAmountMismatchFlag = 2;
                                }

                                //Total Tax Mismatch
                                if (B2bMismatchInvItem.TotalTax != B2bMismatchInvItmPR.TotalTax)
                                {
                                    B2bMismatchInvItem.TotalTaxMismatchFlag = 2;
                                }
                            }

                            if (string.IsNullOrEmpty(B2bMismatchInvItem.TradeName))
                            {
                                // When both this lookup and the quick fill above find nothing
                                // usable, the row keeps "". It then shows no supplier name and is
                                // queried again on the next run.
                                GSTINMasterList People = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.Trim().ToUpper() == B2bMismatchInvItem.SupplierGstin.Trim().ToUpper());
                                if (People != null)
                                {
                                    if (!string.IsNullOrEmpty(People.TraderName))
                                    {
                                        B2bMismatchInvItem.TradeName = People.TraderName ?? "";
                                    }
                                    else
                                    {
                                        B2bMismatchInvItem.TradeName = People.LegalName ?? "";
                                    }
                                }
                            }
                            // The auto-filled row is added before its register counterpart. The
                            // grid then shows each pair as adjacent rows in the order GSTIN, date,
                            // number set by the sort above.
                            B2bMismatch.Add(B2bMismatchInvItem);
                            // Only the first flag-4 register row with these keys is ever added.
                            // Any other register row sharing that GSTIN, number and type never
                            // appears in this group.
                            if (B2bMismatchInvItmPR != null)
                            {
                                if (string.IsNullOrEmpty(B2bMismatchInvItmPR.TradeName))
                                {
                                    // The register row is named only through this trimmed lookup.
                                    // The exact-GSTIN quick fill used for its auto-filled partner
                                    // is not applied to it.
                                    GSTINMasterList People = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.Trim().ToUpper() == B2bMismatchInvItmPR.SupplierGstin.Trim().ToUpper());
                                    if (People != null)
                                    {
                                        if (!string.IsNullOrEmpty(People.TraderName))
                                        {
                                            B2bMismatchInvItmPR.TradeName = People.TraderName ?? "";
                                        }
                                        else
                                        {
                                            B2bMismatchInvItmPR.TradeName = People.LegalName ?? "";
                                        }
                                    }
                                }
                                // The register row takes the filing period of the auto-filled row
                                // it paired with, so the pair shows one period. If the same
                                // register row pairs twice, the last pairing's period remains.
                                B2bMismatchInvItmPR.FilingPeriodInAnx2 = B2bMismatchInvItem.FilingPeriod;
                                // Only the auto-filled row of each pair is reset and flagged. The
                                // register row keeps whatever mismatch flags it already had.
                                B2bMismatch.Add(B2bMismatchInvItmPR);
                            }

                        }
                    }
                    // Partial pairing depends on chkMatchWithRounding. With it on, amounts agree
                    // within a tolerance; with it off, they must be equal.
                    ProgressPanel.progressText = "Getting B2B Partial Match Records...";
                    await Task.Delay(20);
                    // Like the other paired groups, this one is rebuilt from nothing on every run,
                    // so its previous pairs are dropped here.
                    B2bPartialMatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                    // Flag 2 marks partial matches. Blank-GSTIN rows are excluded for the same
                    // reason as above.
                    var partialMatchList = DataSourceAutoFillB2B.Where(x => x.ReconcilationFlag == 2 && !string.IsNullOrEmpty(x.SupplierGstin)).OrderBy(x => x.SupplierGstin).ThenBy(x => x.DocumentDate).ThenBy(x => x.DocumentNumber).ToList();
                    // In both branches below, each alternative leaves out one of eight fields
                    // (number, date, taxable value, total tax, Igst, Cess, Cgst and Sgst) and
                    // requires the other seven, so a pair forms when at most one of them differs.
                    // Example: same GSTIN, type, number, date and taxes but taxable value 1000
                    // against 1050 pairs through the alternative without taxable value.
                    if (partialMatchList != null)
                    {
                        // Two fields differing at once, say the date and Igst by 20, satisfy no
                        // alternative. The invoice then stays unpaired and is flagged 2 on every
                        // field further down.
                        foreach (var B2bPartialMatchInvItem in partialMatchList)
                        {
                            // This placeholder is always replaced by one of the two FirstOrDefault
                            // calls below, so the row can still end up null and the null branch
                            // further down is reachable.
                            AnnualPurchaseRegisterInfo B2bPartialMatchInvItmPR = new AnnualPurchaseRegisterInfo();
                            // IsChecked is a nullable bool. Reading Value throws
                            // InvalidOperationException when the box is in its indeterminate
                            // state, which the catch below then logs.
                            if (chkMatchWithRounding.IsChecked.Value)
                            {
                                // With rounding on, a register row pairs when flag, GSTIN
                                // (case-insensitive, untrimmed) and document type agree and any
                                // one of seven alternatives holds. In each alternative an amount
                                // counts as equal if Math.Round agrees, Math.Floor agrees, or the
                                // gap is at most 1. For example, 100.40 and 100.60 round to 100
                                // and 101 but both floor to 100, so they match. 100.9 and 101.8
                                // differ on Round (101, 102) and Floor (100, 101), but the gap of
                                // 0.9 is within 1, so they match.
                                B2bPartialMatchInvItmPR = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag == 2 && x.SupplierGstin.ToUpper() == B2bPartialMatchInvItem.SupplierGstin.ToUpper() && x.DocumentType == B2bPartialMatchInvItem.DocumentType && (
                                (x.DocumentNumber.Trim().ToUpper() == B2bPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2bPartialMatchInvItem.DocumentDate
                                    && (Math.Round(x?.TaxableValue ?? 0) == Math.Round(B2bPartialMatchInvItem?.TaxableValue ?? 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2bPartialMatchInvItem?.TaxableValue ?? 0) || Math.Abs((x.TaxableValue ?? 0) - (B2bPartialMatchInvItem.TaxableValue ?? 0)) <= 1)
                                    && (Math.Round(x?.TotalTax ?? 0) == Math.Round(B2bPartialMatchInvItem?.TotalTax ?? 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2bPartialMatchInvItem?.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (B2bPartialMatchInvItem.TotalTax ?? 0)) <= 1)
                                    && (Math.Round(x?.Igst ?? 0) == Math.Round(B2bPartialMatchInvItem?.Igst ?? 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (B2bPartialMatchInvItem.Igst ?? 0)) <= 1)
                                    && (Math.Round(x?.Cess ?? 0) == Math.Round(B2bPartialMatchInvItem?.Cess ?? 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (B2bPartialMatchInvItem.Cess ?? 0)) <= 1)
                                    && (Math.Round(x?.Cgst ?? 0) == Math.Round(B2bPartialMatchInvItem?.Cgst ?? 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (B2bPartialMatchInvItem.Cgst ?? 0)) <= 1))
                                || (x.DocumentNumber.Trim().ToUpper() == B2bPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2bPartialMatchInvItem.DocumentDate
                                    && (Math.Round(x?.TaxableValue ?? 0) == Math.Round(B2bPartialMatchInvItem?.TaxableValue ?? 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2bPartialMatchInvItem?.TaxableValue ?? 0) || Math.Abs((x.TaxableValue ?? 0) - (B2bPartialMatchInvItem.TaxableValue ?? 0)) <= 1)
                                    && (Math.Round(x?.TotalTax ?? 0) == Math.Round(B2bPartialMatchInvItem?.TotalTax ?? 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2bPartialMatchInvItem?.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (B2bPartialMatchInvItem.TotalTax ?? 0)) <= 1)
                                    && (Math.Round(x?.Igst ?? 0) == Math.Round(B2bPartialMatchInvItem?.Igst ?? 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (B2bPartialMatchInvItem.Igst ?? 0)) <= 1)
                                    && (Math.Round(x?.Cess ?? 0) == Math.Round(B2bPartialMatchInvItem?.Cess ?? 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (B2bPartialMatchInvItem.Cess ?? 0)) <= 1)
                                    && (Math.Round(x?.Sgst ?? 0) == Math.Round(B2bPartialMatchInvItem?.Sgst ?? 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (B2bPartialMatchInvItem.Sgst ?? 0)) <= 1))
                                || (x.DocumentNumber.Trim().ToUpper() == B2bPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2bPartialMatchInvItem.DocumentDate
                                    && (Math.Round(x?.TaxableValue ?? 0) == Math.Round(B2bPartialMatchInvItem?.TaxableValue ?? 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2bPartialMatchInvItem?.TaxableValue ?? 0))
                                    && (Math.Round(x?.TotalTax ?? 0) == Math.Round(B2bPartialMatchInvItem?.TotalTax ?? 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2bPartialMatchInvItem?.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (B2bPartialMatchInvItem.TotalTax ?? 0)) <= 1)
                                    && (Math.Round(x?.Igst ?? 0) == Math.Round(B2bPartialMatchInvItem?.Igst ?? 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (B2bPartialMatchInvItem.Igst ?? 0)) <= 1)
                                    && (Math.Round(x?.Cgst ?? 0) == Math.Round(B2bPartialMatchInvItem?.Cgst ?? 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (B2bPartialMatchInvItem.Cgst ?? 0)) <= 1)
                                    && (Math.Round(x?.Sgst ?? 0) == Math.Round(B2bPartialMatchInvItem?.Sgst ?? 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (B2bPartialMatchInvItem.Sgst ?? 0)) <= 1))
                                || (x.DocumentNumber.Trim().ToUpper() == B2bPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2bPartialMatchInvItem.DocumentDate
                                    && (Math.Round(x?.TaxableValue ?? 0) == Math.Round(B2bPartialMatchInvItem?.TaxableValue ?? 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2bPartialMatchInvItem?.TaxableValue ?? 0) || Math.Abs((x.TaxableValue ?? 0) - (B2bPartialMatchInvItem.TaxableValue ?? 0)) <= 1)
                                    && (Math.Round(x?.TotalTax ?? 0) == Math.Round(B2bPartialMatchInvItem?.TotalTax ?? 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2bPartialMatchInvItem?.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (B2bPartialMatchInvItem.TotalTax ?? 0)) <= 1)
                                    && (Math.Round(x?.Cess ?? 0) == Math.Round(B2bPartialMatchInvItem?.Cess ?? 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (B2bPartialMatchInvItem.Cess ?? 0)) <= 1)
                                    && (Math.Round(x?.Cgst ?? 0) == Math.Round(B2bPartialMatchInvItem?.Cgst ?? 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (B2bPartialMatchInvItem.Cgst ?? 0)) <= 1)
                                    && (Math.Round(x?.Sgst ?? 0) == Math.Round(B2bPartialMatchInvItem?.Sgst ?? 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (B2bPartialMatchInvItem.Sgst ?? 0)) <= 1))
                                || (x.DocumentNumber.Trim().ToUpper() == B2bPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2bPartialMatchInvItem.DocumentDate
                                    && (Math.Round(x?.TaxableValue ?? 0) == Math.Round(B2bPartialMatchInvItem?.TaxableValue ?? 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2bPartialMatchInvItem?.TaxableValue ?? 0) || Math.Abs((x.TaxableValue ?? 0) - (B2bPartialMatchInvItem.TaxableValue ?? 0)) <= 1)
                                    && (Math.Round(x?.Igst ?? 0) == Math.Round(B2bPartialMatchInvItem?.Igst ?? 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (B2bPartialMatchInvItem.Igst ?? 0)) <= 1)
                                    && (Math.Round(x?.Cess ?? 0) == Math.Round(B2bPartialMatchInvItem?.Cess ?? 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (B2bPartialMatchInvItem.Cess ?? 0)) <= 1)
                                    && (Math.Round(x?.Cgst ?? 0) == Math.Round(B2bPartialMatchInvItem?.Cgst ?? 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (B2bPartialMatchInvItem.Cgst ?? 0)) <= 1)
                                    && (Math.Round(x?.Sgst ?? 0) == Math.Round(B2bPartialMatchInvItem?.Sgst ?? 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (B2bPartialMatchInvItem.Sgst ?? 0)) <= 1))
                                || (x.DocumentNumber.Trim().ToUpper() == B2bPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2bPartialMatchInvItem.DocumentDate
                                    && (Math.Round(x?.TotalTax ?? 0) == Math.Round(B2bPartialMatchInvItem?.TotalTax ?? 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2bPartialMatchInvItem?.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (B2bPartialMatchInvItem.TotalTax ?? 0)) <= 1)
                                    && (Math.Round(x?.Igst ?? 0) == Math.Round(B2bPartialMatchInvItem?.Igst ?? 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (B2bPartialMatchInvItem.Igst ?? 0)) <= 1)
                                    && (Math.Round(x?.Cess ?? 0) == Math.Round(B2bPartialMatchInvItem?.Cess ?? 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (B2bPartialMatchInvItem.Cess ?? 0)) <= 1)
                                    && (Math.Round(x?.Cgst ?? 0) == Math.Round(B2bPartialMatchInvItem?.Cgst ?? 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (B2bPartialMatchInvItem.Cgst ?? 0)) <= 1)
                                    && (Math.Round(x?.Sgst ?? 0) == Math.Round(B2bPartialMatchInvItem?.Sgst ?? 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (B2bPartialMatchInvItem.Sgst ?? 0)) <= 1))
                                || (x.DocumentNumber.Trim().ToUpper() == B2bPartialMatchInvItem.DocumentNumber.Trim().ToUpper()
                                    && (Math.Round(x?.TaxableValue ?? 0) == Math.Round(B2bPartialMatchInvItem?.TaxableValue ?? 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2bPartialMatchInvItem?.TaxableValue ?? 0) || Math.Abs((x.TaxableValue ?? 0) - (B2bPartialMatchInvItem.TaxableValue ?? 0)) <= 1)
                                    && (Math.Round(x?.TotalTax ?? 0) == Math.Round(B2bPartialMatchInvItem?.TotalTax ?? 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2bPartialMatchInvItem?.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (B2bPartialMatchInvItem.TotalTax ?? 0)) <= 1)
                                    && (Math.Round(x?.Igst ?? 0) == Math.Round(B2bPartialMatchInvItem?.Igst ?? 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (B2bPartialMatchInvItem.Igst ?? 0)) <= 1)
                                    && (Math.Round(x?.Cess ?? 0) == Math.Round(B2bPartialMatchInvItem?.Cess ?? 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (B2bPartialMatchInvItem.Cess ?? 0)) <= 1)
                                    && (Math.Round(x?.Cgst ?? 0) == Math.Round(B2bPartialMatchInvItem?.Cgst ?? 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (B2bPartialMatchInvItem.Cgst ?? 0)) <= 1)
                                    && (Math.Round(x?.Sgst ?? 0) == Math.Round(B2bPartialMatchInvItem?.Sgst ?? 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (B2bPartialMatchInvItem.Sgst ?? 0)) <= 1))
                                || (x.DocumentDate == B2bPartialMatchInvItem.DocumentDate
                                    && (Math.Round(x?.TaxableValue ?? 0) == Math.Round(B2bPartialMatchInvItem?.TaxableValue ?? 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2bPartialMatchInvItem?.TaxableValue ?? 0) || Math.Abs((x.TaxableValue ?? 0) - (B2bPartialMatchInvItem.TaxableValue ?? 0)) <= 1)
                                    && (Math.Round(x?.TotalTax ?? 0) == Math.Round(B2bPartialMatchInvItem?.TotalTax ?? 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2bPartialMatchInvItem?.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (B2bPartialMatchInvItem.TotalTax ?? 0)) <= 1)
                                    && (Math.Round(x?.Igst ?? 0) == Math.Round(B2bPartialMatchInvItem?.Igst ?? 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (B2bPartialMatchInvItem.Igst ?? 0)) <= 1)
                                    && (Math.Round(x?.Cess ?? 0) == Math.Round(B2bPartialMatchInvItem?.Cess ?? 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (B2bPartialMatchInvItem.Cess ?? 0)) <= 1)
                                    && (Math.Round(x?.Cgst ?? 0) == Math.Round(B2bPartialMatchInvItem?.Cgst ?? 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (B2bPartialMatchInvItem.Cgst ?? 0)) <= 1)
                                    && (Math.Round(x?.Sgst ?? 0) == Math.Round(B2bPartialMatchInvItem?.Sgst ?? 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2bPartialMatchInvItem?.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (B2bPartialMatchInvItem.Sgst ?? 0)) <= 1))));
                            }
                            else
                            {
                                // Without rounding, amounts must be exactly equal. There are eight
                                // alternatives, and each drops one of Sgst, Cgst, Cess, Igst,
                                // total tax, taxable value, document date or document number;
                                // everything else, including the GSTIN and type above, must agree.
                                B2bPartialMatchInvItmPR = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag == 2 && x.SupplierGstin.ToUpper() == B2bPartialMatchInvItem.SupplierGstin.ToUpper() && x.DocumentType == B2bPartialMatchInvItem.DocumentType && (
                                (x.DocumentNumber.Trim().ToUpper() == B2bPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2bPartialMatchInvItem.DocumentDate && x.TaxableValue == B2bPartialMatchInvItem.TaxableValue && x.TotalTax == B2bPartialMatchInvItem.TotalTax && x.Igst == B2bPartialMatchInvItem.Igst && x.Cess == B2bPartialMatchInvItem.Cess && x.Cgst == B2bPartialMatchInvItem.Cgst)
                                || (x.DocumentNumber.Trim().ToUpper() == B2bPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2bPartialMatchInvItem.DocumentDate && x.TaxableValue == B2bPartialMatchInvItem.TaxableValue && x.TotalTax == B2bPartialMatchInvItem.TotalTax && x.Igst == B2bPartialMatchInvItem.Igst && x.Cess == B2bPartialMatchInvItem.Cess && x.Sgst == B2bPartialMatchInvItem.Sgst)
                                || (x.DocumentNumber.Trim().ToUpper() == B2bPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2bPartialMatchInvItem.DocumentDate && x.TaxableValue == B2bPartialMatchInvItem.TaxableValue && x.TotalTax == B2bPartialMatchInvItem.TotalTax && x.Igst == B2bPartialMatchInvItem.Igst && x.Cgst == B2bPartialMatchInvItem.Cgst && x.Sgst == B2bPartialMatchInvItem.Sgst)
                                || (x.DocumentNumber.Trim().ToUpper() == B2bPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2bPartialMatchInvItem.DocumentDate && x.TaxableValue == B2bPartialMatchInvItem.TaxableValue && x.TotalTax == B2bPartialMatchInvItem.TotalTax && x.Cess == B2bPartialMatchInvItem.Cess && x.Cgst == B2bPartialMatchInvItem.Cgst && x.Sgst == B2bPartialMatchInvItem.Sgst)
                                || (x.DocumentNumber.Trim().ToUpper() == B2bPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2bPartialMatchInvItem.DocumentDate && x.TaxableValue == B2bPartialMatchInvItem.TaxableValue && x.Igst == B2bPartialMatchInvItem.Igst && x.Cess == B2bPartialMatchInvItem.Cess && x.Cgst == B2bPartialMatchInvItem.Cgst && x.Sgst == B2bPartialMatchInvItem.Sgst)
                                || (x.DocumentNumber.Trim().ToUpper() == B2bPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2bPartialMatchInvItem.DocumentDate && x.TotalTax == B2bPartialMatchInvItem.TotalTax && x.Igst == B2bPartialMatchInvItem.Igst && x.Cess == B2bPartialMatchInvItem.Cess && x.Cgst == B2bPartialMatchInvItem.Cgst && x.Sgst == B2bPartialMatchInvItem.Sgst)
                                || (x.DocumentNumber.Trim().ToUpper() == B2bPartialMatchInvItem.DocumentNumber.Trim().ToUpper() && x.TaxableValue == B2bPartialMatchInvItem.TaxableValue && x.TotalTax == B2bPartialMatchInvItem.TotalTax && x.Igst == B2bPartialMatchInvItem.Igst && x.Cess == B2bPartialMatchInvItem.Cess && x.Cgst == B2bPartialMatchInvItem.Cgst && x.Sgst == B2bPartialMatchInvItem.Sgst)
                                || (x.DocumentDate == B2bPartialMatchInvItem.DocumentDate && x.TaxableValue == B2bPartialMatchInvItem.TaxableValue && x.TotalTax == B2bPartialMatchInvItem.TotalTax && x.Igst == B2bPartialMatchInvItem.Igst && x.Cess == B2bPartialMatchInvItem.Cess && x.Cgst == B2bPartialMatchInvItem.Cgst && x.Sgst == B2bPartialMatchInvItem.Sgst)));
                            }
                            // The reset follows the lookup, whose result does not depend on these
                            // flags, and precedes the comparisons, which only ever raise a flag to
                            // 2. In the reverse order the flags set in this run would be wiped.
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
                            // Here the quick fill reads TraderName alone. A supplier whose master
                            // entry has only a LegalName stays blank at this point and is named by
                            // the second lookup after the comparisons.
                            if (string.IsNullOrEmpty(B2bPartialMatchInvItem.TradeName))
                                B2bPartialMatchInvItem.TradeName = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN == B2bPartialMatchInvItem.SupplierGstin)?.TraderName ?? "";

                            // With no register row found, the partial-match row is flagged on
                            // every field so it shows as wholly unmatched.
                            if (B2bPartialMatchInvItmPR == null)
                            {
                                // The unpaired row is still added and counted, so the Partial
                                // Match total includes invoices for which no register partner was
                                // found.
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
                                //Cess Mismatch
                                if (B2bPartialMatchInvItem.Cess != B2bPartialMatchInvItmPR.Cess)
                                {
                                    // These checks use exact != even when rounding is on, so a
                                    // pair accepted by the tolerance still shows the difference.
                                    // Cess 100.40 against 100.60 pairs, yet this flag becomes 2.
                                    B2bPartialMatchInvItem.CessMismatchFlag = 2;
                                }

                                //CGST Mismatch
                                if (B2bPartialMatchInvItem.Cgst != B2bPartialMatchInvItmPR.Cgst)
                                {
                                    B2bPartialMatchInvItem.CgstMismatchFlag = 2;
                                }

                                //Document Date Mismatch
                                if (B2bPartialMatchInvItem.DocumentDate != B2bPartialMatchInvItmPR.DocumentDate)
                                {
                                    // The date can differ only through the alternative that leaves
                                    // out the date, since every other alternative demanded equal
                                    // dates. This flag marks that case.
                                    B2bPartialMatchInvItem.DocumentDateMismatchFlag = 2;
                                }

                                //Document Number Mismatch
                                if (B2bPartialMatchInvItem.DocumentNumber.ToString().Trim().ToUpper() != B2bPartialMatchInvItmPR.DocumentNumber.ToString().Trim().ToUpper())
                                {
                                    // The number can differ only through the alternative without
                                    // the document number. For all other pairs this check finds
                                    // the same trimmed, upper-cased number and leaves 0.
                                    B2bPartialMatchInvItem.DocumentNumberMismatchFlag = 2;
                                }

                                //Document Type Mismatch
                                if (B2bPartialMatchInvItem.DocumentType != B2bPartialMatchInvItmPR.DocumentType)
                                {
                                    // The lookup required the same document type, so this flag
                                    // stays 0 for any found partner.
                                    B2bPartialMatchInvItem.DocumentTypeMismatchFlag = 2;
                                }

                                //IGST Mismatch
                                if (B2bPartialMatchInvItem.Igst != B2bPartialMatchInvItmPR.Igst)
                                {
                                    B2bPartialMatchInvItem.IgstMismatchFlag = 2;
                                }

                                //SGST Mismatch
                                if (B2bPartialMatchInvItem.Sgst != B2bPartialMatchInvItmPR.Sgst)
                                {
                                    B2bPartialMatchInvItem.SgstMismatchFlag = 2;
                                }

                                //Supplier GSTIN Mismatch
                                if (B2bPartialMatchInvItem.SupplierGstin.ToString().Trim().ToUpper() != B2bPartialMatchInvItmPR.SupplierGstin.ToString().Trim().ToUpper())
                                {
                                    // The lookup compared upper-cased GSTINs, and equal
                                    // upper-cased strings stay equal after trimming, so this flag
                                    // also stays 0 for a found partner.
                                    B2bPartialMatchInvItem.SupplierGstinMismatchFlag = 2;
                                }

                                //Taxable Value Mismatch
                                if (B2bPartialMatchInvItem.TaxableValue != B2bPartialMatchInvItmPR.TaxableValue)
                                {
                                    // With rounding off, a 2 here means the pair came through the
                                    // alternative without taxable value. With rounding on, it can
                                    // also mean a gap within the tolerance.
                                    B2bPartialMatchInvItem.TaxableValueMismatchFlag = 2;
                                }

                                //Total Amount Mismatch
                                if (B2bPartialMatchInvItem.TotalAmount != B2bPartialMatchInvItmPR.TotalAmount)
                                {
                                    // TotalAmount is never part of the partial rules. It can
                                    // therefore differ, and this flag can show 2, even when every
                                    // compared field agreed exactly.
                                    B2bPartialMatchInvItem.TotalAmountMismatchFlag = 2;
                                }

                                //Total Tax Mismatch
                                if (B2bPartialMatchInvItem.TotalTax != B2bPartialMatchInvItmPR.TotalTax)
                                {
                                    // Total tax is compared separately from its parts. A pair can
                                    // show 2 here while each tax column agrees, if the stored
                                    // totals disagree.
                                    B2bPartialMatchInvItem.TotalTaxMismatchFlag = 2;
                                }
                            }

                            if (string.IsNullOrEmpty(B2bPartialMatchInvItem.TradeName))
                            {
                                // By this point the auto-filled row has already had the
                                // exact-GSTIN quick fill. This trimmed lookup, with its LegalName
                                // fallback, is the second and last chance to name it in this run.
                                GSTINMasterList People = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.Trim().ToUpper() == B2bPartialMatchInvItem.SupplierGstin.Trim().ToUpper());
                                if (People != null)
                                {
                                    if (!string.IsNullOrEmpty(People.TraderName))
                                    {
                                        B2bPartialMatchInvItem.TradeName = People.TraderName ?? "";
                                    }
                                    else
                                    {
                                        B2bPartialMatchInvItem.TradeName = People.LegalName ?? "";
                                    }
                                }
                            }
                            // The partner is the first flag-2 register row, in
                            // DataSourcePurchaseReg order, that satisfies any alternative, not the
                            // row closest in value. A second qualifying register row never appears
                            // beside this invoice.
                            B2bPartialMatch.Add(B2bPartialMatchInvItem);
                            if (B2bPartialMatchInvItmPR != null)
                            {
                                // The register row is named from its own GSTIN, which equals its
                                // partner's after upper-casing. Both sides therefore normally draw
                                // the same master entry, unless one side already had a name.
                                if (string.IsNullOrEmpty(B2bPartialMatchInvItmPR.TradeName))
                                {
                                    // The partner's GSTIN is not null here, because the lookup
                                    // already upper-cased it and a null would have thrown there.
                                    GSTINMasterList People = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.Trim().ToUpper() == B2bPartialMatchInvItmPR.SupplierGstin.Trim().ToUpper());
                                    if (People != null)
                                    {
                                        if (!string.IsNullOrEmpty(People.TraderName))
                                        {
                                            B2bPartialMatchInvItmPR.TradeName = People.TraderName ?? "";
                                        }
                                        else
                                        {
                                            B2bPartialMatchInvItmPR.TradeName = People.LegalName ?? "";
                                        }
                                    }
                                }
                                // This copies the auto-filled filing period onto the register row
                                // so both rows of the pair show the same period.
                                B2bPartialMatchInvItmPR.FilingPeriodInAnx2 = B2bPartialMatchInvItem.FilingPeriod;
                                // Each pair fills two consecutive rows, auto-filled first, and an
                                // unpaired invoice fills one. The grid order follows the sort of
                                // partialMatchList.
                                B2bPartialMatch.Add(B2bPartialMatchInvItmPR);
                            }
                        }
                    }

                    // Probable matches are rebuilt last. They use the check box the same way,
                    // choosing between tolerant and exact amounts.
                    ProgressPanel.progressText = "Getting B2B Probable Match Records...";
                    await Task.Delay(20);
                    // A new collection again replaces the old one, so the probable group holds
                    // only this run's pairs.
                    B2bProbableMatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                    // Flag 3 marks probable matches. Sorting matches the other groups so pairs
                    // line up the same way.
                    var probableMatchList = DataSourceAutoFillB2B.Where(x => x.ReconcilationFlag == 3 && !string.IsNullOrEmpty(x.SupplierGstin)).OrderBy(x => x.SupplierGstin).ThenBy(x => x.DocumentDate).ThenBy(x => x.DocumentNumber).ToList();
                    // Only flag-3 register rows are candidates here. The GSTIN filter on the
                    // auto-filled side also keeps a null auto-filled GSTIN away from the Trim in
                    // the pairing predicate.
                    if (probableMatchList != null)
                    {
                        // The check box is read once per row, but no await runs inside this loop,
                        // so its state cannot change partway through the probable phase.
                        foreach (var B2bProbableMatchInvItem in probableMatchList)
                        {
                            // As in the partial phase, whichever lookup runs next replaces this
                            // new object, so it never reaches the group.
                            AnnualPurchaseRegisterInfo B2bProbableMatchInvItmPR = new AnnualPurchaseRegisterInfo();

                            // Math.Round here uses the default midpoint rule, which rounds halves
                            // to the even neighbour. 100.5 gives 100 and 101.5 gives 102, and they
                            // also floor to 100 and 101, so that pair passes only because the gap
                            // is exactly 1.
                            if (chkMatchWithRounding.IsChecked.Value)
                            {
                                // A probable pair needs flag 3, and then either the same supplier
                                // GSTIN or the same document type, not both. The document number
                                // and date must match, and all six amounts must match. Amounts use
                                // the same Round/Floor/one-unit tolerance as the partial branch.
                                B2bProbableMatchInvItmPR = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag == 3 && (x.SupplierGstin.ToString().Trim().ToUpper() == B2bProbableMatchInvItem.SupplierGstin.ToString().Trim().ToUpper() || x.DocumentType == B2bProbableMatchInvItem.DocumentType) && x.DocumentNumber.ToString().Trim().ToUpper() == B2bProbableMatchInvItem.DocumentNumber.ToString().Trim().ToUpper() && (Math.Round(x.TaxableValue ?? 0) == Math.Round(B2bProbableMatchInvItem.TaxableValue ?? 0) || (Math.Floor(x.TaxableValue ?? 0) == Math.Floor(B2bProbableMatchInvItem.TaxableValue ?? 0) || Math.Abs((x.TaxableValue ?? 0) - (B2bProbableMatchInvItem.TaxableValue ?? 0)) <= 1)) && x.DocumentDate == B2bProbableMatchInvItem.DocumentDate && (Math.Round(x.TotalTax ?? 0) == Math.Round(B2bProbableMatchInvItem.TotalTax ?? 0) || (Math.Floor(x.TotalTax ?? 0) == Math.Floor(B2bProbableMatchInvItem.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (B2bProbableMatchInvItem.TotalTax ?? 0)) <= 1)) && (Math.Round(x.Igst ?? 0) == Math.Round(B2bProbableMatchInvItem.Igst ?? 0) || (Math.Floor(x.Igst ?? 0) == Math.Floor(B2bProbableMatchInvItem.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (B2bProbableMatchInvItem.Igst ?? 0)) <= 1)) && (Math.Round(x.Cgst ?? 0) == Math.Round(B2bProbableMatchInvItem.Cgst ?? 0) || (Math.Floor(x.Cgst ?? 0) == Math.Floor(B2bProbableMatchInvItem.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (B2bProbableMatchInvItem.Cgst ?? 0)) <= 1)) && (Math.Round(x.Sgst ?? 0) == Math.Round(B2bProbableMatchInvItem.Sgst ?? 0) || (Math.Floor(x.Sgst ?? 0) == Math.Floor(B2bProbableMatchInvItem.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (B2bProbableMatchInvItem.Sgst ?? 0)) <= 1)) && (Math.Round(x.Cess ?? 0) == Math.Round(B2bProbableMatchInvItem.Cess ?? 0) || (Math.Floor(x.Cess ?? 0) == Math.Floor(B2bProbableMatchInvItem.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (B2bProbableMatchInvItem.Cess ?? 0)) <= 1)));
                            }
                            else
                            {
                                // The exact form of the probable rule compares every amount with
                                // ==, so a null on one side and 0 on the other does not pair.
                                B2bProbableMatchInvItmPR = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag == 3 && (x.SupplierGstin.ToString().Trim().ToUpper() == B2bProbableMatchInvItem.SupplierGstin.ToString().Trim().ToUpper() || x.DocumentType == B2bProbableMatchInvItem.DocumentType) && x.DocumentNumber.ToString().Trim().ToUpper() == B2bProbableMatchInvItem.DocumentNumber.ToString().Trim().ToUpper() && x.TaxableValue == B2bProbableMatchInvItem.TaxableValue && x.DocumentDate == B2bProbableMatchInvItem.DocumentDate && x.TotalTax == B2bProbableMatchInvItem.TotalTax && x.Igst == B2bProbableMatchInvItem.Igst && x.Cgst == B2bProbableMatchInvItem.Cgst && x.Sgst == B2bProbableMatchInvItem.Sgst && x.Cess == B2bProbableMatchInvItem.Cess);
                            }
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
                            // The exact-GSTIN quick fill runs before the comparisons here as well.
                            // A blank result is retried by the trimmed lookup after them.
                            if (string.IsNullOrEmpty(B2bProbableMatchInvItem.TradeName))
                                B2bProbableMatchInvItem.TradeName = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN == B2bProbableMatchInvItem.SupplierGstin)?.TraderName ?? "";

                            // An unpaired probable row gets 2 on every field.
                            if (B2bProbableMatchInvItmPR == null)
                            {
                                // Example: an invoice whose Igst differs by 5 from every flag-3
                                // register row with the same number and date fails both probable
                                // rules and lands in this branch.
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
                                //Cess Mismatch
                                if (B2bProbableMatchInvItem.Cess != B2bProbableMatchInvItmPR.Cess)
                                {
                                    // Without rounding, the probable rule already required Cess,
                                    // Cgst, Igst, Sgst, taxable value and total tax to be equal,
                                    // so those flags stay 0 there. With rounding, they can be 2
                                    // for differences within the tolerance.
                                    B2bProbableMatchInvItem.CessMismatchFlag = 2;
                                }

                                //CGST Mismatch
                                if (B2bProbableMatchInvItem.Cgst != B2bProbableMatchInvItmPR.Cgst)
                                {
                                    B2bProbableMatchInvItem.CgstMismatchFlag = 2;
                                }

                                //Document Date Mismatch
                                if (B2bProbableMatchInvItem.DocumentDate != B2bProbableMatchInvItmPR.DocumentDate)
                                {
                                    // Both probable rules required equal dates, so this flag stays
                                    // 0 for a found partner.
                                    B2bProbableMatchInvItem.DocumentDateMismatchFlag = 2;
                                }

                                //Document Number Mismatch
                                if (B2bProbableMatchInvItem.DocumentNumber.ToString().Trim().ToUpper() != B2bProbableMatchInvItmPR.DocumentNumber.ToString().Trim().ToUpper())
                                {
                                    // The number was required equal in the same trimmed,
                                    // upper-cased form, so this flag also stays 0 when a partner
                                    // exists.
                                    B2bProbableMatchInvItem.DocumentNumberMismatchFlag = 2;
                                }

                                //Document Type Mismatch
                                if (B2bProbableMatchInvItem.DocumentType != B2bProbableMatchInvItmPR.DocumentType)
                                {
                                    // Type can differ only when the GSTIN agreed, because the
                                    // lookup needed at least one of the two to match.
                                    B2bProbableMatchInvItem.DocumentTypeMismatchFlag = 2;
                                }

                                //IGST Mismatch
                                if (B2bProbableMatchInvItem.Igst != B2bProbableMatchInvItmPR.Igst)
                                {
                                    B2bProbableMatchInvItem.IgstMismatchFlag = 2;
                                }

                                //SGST Mismatch
                                if (B2bProbableMatchInvItem.Sgst != B2bProbableMatchInvItmPR.Sgst)
                                {
                                    B2bProbableMatchInvItem.SgstMismatchFlag = 2;
                                }

                                //Supplier GSTIN Mismatch
                                if (B2bProbableMatchInvItem.SupplierGstin.ToString().Trim().ToUpper() != B2bProbableMatchInvItmPR.SupplierGstin.ToString().Trim().ToUpper())
                                {
                                    // Example: a register row from another GSTIN with the same
                                    // type, number, date and amounts pairs here, and this check
                                    // then marks the GSTIN cell with 2.
                                    B2bProbableMatchInvItem.SupplierGstinMismatchFlag = 2;
                                }

                                //Taxable Value Mismatch
                                if (B2bProbableMatchInvItem.TaxableValue != B2bProbableMatchInvItmPR.TaxableValue)
                                {
                                    B2bProbableMatchInvItem.TaxableValueMismatchFlag = 2;
                                }

                                //Total Amount Mismatch
                                if (B2bProbableMatchInvItem.TotalAmount != B2bProbableMatchInvItmPR.TotalAmount)
                                {
                                    // TotalAmount is outside both probable rules, so a difference
                                    // there shows only through this flag.
                                    B2bProbableMatchInvItem.TotalAmountMismatchFlag = 2;
                                }

                                //Total Tax Mismatch
                                if (B2bProbableMatchInvItem.TotalTax != B2bProbableMatchInvItmPR.TotalTax)
                                {
                                    B2bProbableMatchInvItem.TotalTaxMismatchFlag = 2;
                                }
                            }

                            if (string.IsNullOrEmpty(B2bProbableMatchInvItem.TradeName))
                            {
                                // This lookup trims and upper-cases both GSTINs. It finds master
                                // entries that the exact quick fill above missed because of spaces
                                // or letter case.
                                GSTINMasterList People = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.Trim().ToUpper() == B2bProbableMatchInvItem.SupplierGstin.Trim().ToUpper());
                                if (People != null)
                                {
                                    if (!string.IsNullOrEmpty(People.TraderName))
                                    {
                                        B2bProbableMatchInvItem.TradeName = People.TraderName ?? "";
                                    }
                                    else
                                    {
                                        B2bProbableMatchInvItem.TradeName = People.LegalName ?? "";
                                    }
                                }
                            }
                            // Every flag-3 auto-filled row with a GSTIN is listed once, in sorted
                            // order, whether or not a partner was found.
                            B2bProbableMatch.Add(B2bProbableMatchInvItem);
                            if (B2bProbableMatchInvItmPR != null)
                            {
                                if (string.IsNullOrEmpty(B2bProbableMatchInvItmPR.TradeName))
                                {
                                    // The probable partner may have a different GSTIN from its
                                    // auto-filled row, so the two sides can draw different names
                                    // from the master list.
                                    GSTINMasterList People = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.Trim().ToUpper() == B2bProbableMatchInvItmPR.SupplierGstin.Trim().ToUpper());
                                    if (People != null)
                                    {
                                        if (!string.IsNullOrEmpty(People.TraderName))
                                        {
                                            B2bProbableMatchInvItmPR.TradeName = People.TraderName ?? "";
                                        }
                                        else
                                        {
                                            B2bProbableMatchInvItmPR.TradeName = People.LegalName ?? "";
                                        }
                                    }
                                }
                                // The filing period is copied even when the two rows have
                                // different GSTINs. A register row paired through a matching type
                                // then shows the period of that invoice.
                                B2bProbableMatchInvItmPR.FilingPeriodInAnx2 = B2bProbableMatchInvItem.FilingPeriod;
                                // The partner follows its auto-filled row directly, keeping the
                                // two-row layout of the other paired groups.
                                B2bProbableMatch.Add(B2bProbableMatchInvItmPR);
                            }
                        }
                    }
                }
                // Paired groups count only rows whose ViewMode is "Auto Filled Data", so each pair
                // counts once. For example, three invoices with two register counterparts show 3,
                // not 5.
                int B2bExactMatchCount = B2bExactMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Count() ?? 0;
                // The ?. guards cover a group that was never assigned, which counts as 0 instead
                // of throwing.
                int B2bMismatchCount = B2bMismatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Count() ?? 0;
                // Every auto-filled row in the paired groups was filtered to a non-empty GSTIN, so
                // the blank-row test never removes one of them from these counts.
                int B2bPartialMatchCount = B2bPartialMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Count() ?? 0;
                // The probable count likewise includes unpaired flag-3 invoices, since the
                // auto-filled row is added whether or not a partner was found.
                int B2bProbableMatchCount = B2bProbableMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Count() ?? 0;
                // The two "not in" tabs hold one side only, so every non-blank row is counted
                // without a ViewMode filter.
                int B2bNotInGSTR4ACount = B2bNotInGstr4A?.Where(x => x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)?.Count() ?? 0;
                // Example: a flag-5 row whose SupplierGstin, TaxableValue and DocumentNumber are
                // all null is listed in its tab but left out of this count. A row with only a
                // taxable value is counted.
                int B2bNotInPRCount = B2bNotInPurchaseRegister?.Where(x => x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)?.Count() ?? 0;
                // The headers are set only after all groups are built. An exception earlier leaves
                // the previous counts on the tabs.
                TabB2bExactMatchRecord.Header = string.Format("Exact Match({0})", B2bExactMatchCount);
                // The headers take plain formatted text; 12 partial rows, for example, give the
                // header "Partial Match(12)".
                TabB2bPartialMatchRecord.Header = string.Format("Partial Match({0})", B2bPartialMatchCount);
                TabB2bProbableMatchRecord.Header = string.Format("Probable Match({0})", B2bProbableMatchCount);
                // The mismatch figure counts auto-filled flag-4 rows, paired or not.
                TabB2bMismatchRecord.Header = string.Format("Mismatch({0})", B2bMismatchCount);
                // A flag-5 row with an empty-string GSTIN passes the blank test on the GSTIN
                // alone, because only null counts as missing here.
                TabB2bNotInPRData.Header = string.Format("Not in Purchase Register({0})", B2bNotInPRCount);
                // This count covers only the type "I" flag-7 rows chosen at the start, so flag-7
                // register rows of other types add nothing here.
                TabB2bNotInGSTR4A.Header = string.Format("Not in GSTR-4A({0})", B2bNotInGSTR4ACount);
                #endregion
            }
            catch (Exception ex)
            {
                // Any failure is logged through the progress panel. Collections already rebuilt
                // before the failure keep their new contents, and later ones keep their old ones.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
