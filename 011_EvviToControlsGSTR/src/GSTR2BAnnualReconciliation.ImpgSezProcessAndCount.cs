/*
 * Groups import and special-economic-zone invoices by the ReconcilationFlag each record already
 * carries. Flag 6 purchase rows and flag 5 auto-filled rows form the two one-sided lists, and
 * flags 1, 4, 2 and 3 drive the exact, mismatch, partial and probable groups, built in that order.
 * In each paired group, every auto-filled record is looked up against DataSourcePurchaseReg rows
 * that carry the same flag. The mismatch, partial and probable groups then rewrite eleven
 * per-field flags on the auto-filled record, and each found purchase row gets FilingPeriodInAnx2
 * copied onto it, so the method changes objects in both sources. chkMatchWithRounding chooses
 * between tolerant and exact amount tests for the partial and probable lookups.
 */
namespace EvviTo.Controls.GSTR
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using static EvviTo.Core.AnnualPurchaseRegisterModel;

    public partial class GSTR2BAnnualReconciliation
    {
        /// <summary>
        /// Splits the import and special-economic-zone invoices into six tab collections and writes
        /// each tab header's count. In the matched groups, each auto-filled record is followed by
        /// its purchase register counterpart, when one is found, so the grid shows them as adjacent
        /// pairs. Any exception stops the remaining steps and goes to the logger, so headers not
        /// yet written keep their previous text.
        /// </summary>
        async Task ProcessImpgSezDataAndCount()
        {
            // Everything runs inside this try, including the header writes at the end. Each paired
            // collection is assigned before its loop fills it. An exception partway through a
            // group therefore leaves that collection holding only the pairs added so far, and the
            // groups after it keep their earlier collections.
            try
            {
                // When DataSourcePurchaseReg is null, ImpgSezNotInGstr2B is not rebuilt and keeps
                // its earlier contents, and the header count further down reports those contents.
                if (DataSourcePurchaseReg != null)
                {
                    // Each stage sets its own status text and then yields. Only the next stage
                    // replaces the text, and nothing in this method clears it after the last
                    // stage.
                    ProgressPanel.progressText = "Getting ImpgSez Records Not in GSTR2B...";
                    // The short delay lets the new progress text render before the synchronous
                    // LINQ work starts. In WPF the await resumes on the UI thread, so the code
                    // after it can still update ProgressPanel and the tab headers directly.
                    await Task.Delay(20);

                    // Only purchase register invoices ("I") flagged 6, with supply type SEZWP or
                    // SEZWOP, go into this one-sided list. Other supply types with flag 6 are left
                    // out of this tab.
                    ImpgSezNotInGstr2B = new ObservableCollection<AnnualPurchaseRegisterInfo>(
                            DataSourcePurchaseReg.Where(pr => pr.ReconcilationFlag == 6 && pr.DocumentType == "I" && (pr.TypeOfInwardSupply == "SEZWP" || pr.TypeOfInwardSupply == "SEZWOP")).ToList());
                }

                // When the auto-filled source is null, the five auto-filled collections are not
                // rebuilt and keep whatever they held before, and the headers below count those
                // old contents.
                if (DataSourceAutoFillImpgSez != null)
                {
                    // The five auto-filled groups below look up counterparts in
                    // DataSourcePurchaseReg without testing it for null. If it is null and a group
                    // has records to pair, the LINQ call throws ArgumentNullException, and the
                    // catch below ends the run at that group.
                    ProgressPanel.progressText = "Getting ImpgSez Exact Match Records...";
                    // With both sources present, the method awaits six of these delays, so every
                    // run waits at least about 120 ms on top of the matching work.
                    await Task.Delay(20);

                    // A fresh collection replaces the previous one instead of clearing it, so
                    // anything still holding the earlier collection keeps its old rows.
                    ImpgSezExactMatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                    // Records with a null or empty supplier GSTIN are dropped here, so they appear
                    // in no exact-match row. The sort by GSTIN, then date, then number sets the
                    // order of the pairs in the grid.
                    var ImpgSezExactMatchData = DataSourceAutoFillImpgSez
                            .Where(x => x.ReconcilationFlag == 1 && !string.IsNullOrEmpty(x.SupplierGstin))
                            .OrderBy(x => x.SupplierGstin)
                            .ThenBy(x => x.DocumentDate)
                            .ThenBy(x => x.DocumentNumber).ToList();
                    // ToList never returns null, so this test always passes. An empty flag-1 group
                    // skips the loop, which leaves an empty collection and an Exact Match(0)
                    // header.
                    if (ImpgSezExactMatchData != null)
                    {
                        // Each iteration scans DataSourcePurchaseReg from the start, so the work
                        // grows with the product of the two sizes. For example, 2,000 flag-1
                        // records against 5,000 purchase rows can mean up to 10 million predicate
                        // calls, and no await falls inside the loop.
                        foreach (var ImpgSezExactMatchInvItem in ImpgSezExactMatchData)
                        {
                            // GSTIN and document number are compared after trimming and
                            // upper-casing, so " 29abc " and "29ABC" are equal. FirstOrDefault
                            // takes the first qualifying purchase row, and nothing removes it from
                            // the source, so the same purchase row can be paired with more than
                            // one auto-filled record.
                            var purchaseExistInvItem = DataSourcePurchaseReg
                                    .FirstOrDefault(x => x.ReconcilationFlag == 1
                                            && x.SupplierGstin.ToString().Trim().ToUpper() == ImpgSezExactMatchInvItem.SupplierGstin.ToString().Trim().ToUpper()
                                            && x.DocumentNumber.ToString().Trim().ToUpper() == ImpgSezExactMatchInvItem.DocumentNumber.ToString().Trim().ToUpper()
                                            && x.DocumentType == ImpgSezExactMatchInvItem.DocumentType && x.DocumentType == "I");
                            // The auto-filled record is added before its counterpart, and an
                            // unpaired auto-filled record is still added on its own. The header
                            // counts below rely on the ViewMode filter, not on this order, to
                            // count each pair once.
                            ImpgSezExactMatch.Add(ImpgSezExactMatchInvItem);

                            // A counterpart here needs flag 1, the same trimmed and upper-cased
                            // GSTIN and document number, and type "I" on both records. Dates and
                            // amounts are not compared in this group, and it writes no mismatch
                            // flags on either record. An auto-filled record whose type is not "I"
                            // is always listed alone.
                            if (purchaseExistInvItem != null)
                            {
                                // Sets the filing period on the shared purchase object itself, so
                                // if that row is paired again later, the last pairing's period is
                                // the one shown.
                                purchaseExistInvItem.FilingPeriodInAnx2 = ImpgSezExactMatchInvItem.FilingPeriod;
                                // Appending the counterpart right after its auto-filled record
                                // keeps each pair on adjacent rows. An unpaired record is followed
                                // directly by the next auto-filled record.
                                ImpgSezExactMatch.Add(purchaseExistInvItem);
                            }
                        }
                    }

                    // Flag 5 marks auto-filled records that are listed without a counterpart. This
                    // stage does no lookup against the purchase register and sets no flags.
                    ProgressPanel.progressText = "Getting ImpgSez Not in Purchase Register Records...";
                    // The UI thread is free during each yield, so other UI handlers can run before
                    // the next group is built. They see the collections as built so far.
                    await Task.Delay(20);

                    // Unlike the other groups, this list has no GSTIN filter and no sort, so
                    // flag-5 records with an empty GSTIN are included and keep source order.
                    ImpgSezNotInPurchaseRegister = new ObservableCollection<AnnualPurchaseRegisterInfo>(DataSourceAutoFillImpgSez.Where(x => x.ReconcilationFlag == 5));

                    // The mismatch group is the first of three that reset and rewrite the
                    // per-field flags. The exact group above leaves them untouched.
                    ProgressPanel.progressText = "Getting ImpgSez Mismatch Records...";
                    await Task.Delay(20);

                    // The mismatch pairs are built like the exact pairs, but each auto-filled
                    // record also gets per-field flags. A flag of 2 marks a field that differs
                    // from the counterpart, and 0 marks one that agrees.
                    ImpgSezMismatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                    // Flag-4 records are filtered and sorted as in the exact group. The default
                    // string comparer orders the raw, untrimmed values, so "INV-10" sorts ahead of
                    // "INV-9", and stored spacing can change the order even though pairing ignores
                    // it.
                    var ImpgSezMismatchData = DataSourceAutoFillImpgSez
                            .Where(x => x.ReconcilationFlag == 4 && !string.IsNullOrEmpty(x.SupplierGstin))
                            .OrderBy(x => x.SupplierGstin)
                            .ThenBy(x => x.DocumentDate)
                            .ThenBy(x => x.DocumentNumber).ToList();
                    // With no flag-4 records the loop is skipped, and ImpgSezMismatch stays empty,
                    // giving a Mismatch(0) header.
                    if (ImpgSezMismatchData != null && ImpgSezMismatchData.Count > 0)
                    {
                        // No await occurs inside this loop, so the lookups, flags and pairs for
                        // the whole group are written in one uninterrupted pass.
                        foreach (var ImpgSezMismatchInvItem in ImpgSezMismatchData)
                        {
                            // The lookup needs flag 4, type "I" on both records, and the same
                            // GSTIN and document number after trimming and culture-sensitive
                            // upper-casing. So when a counterpart is found, the GSTIN, number and
                            // type flags below come out 0. Only the date and the seven amount
                            // fields can be flagged 2.
                            var PurchaseInvItem = DataSourcePurchaseReg
                                    .FirstOrDefault(x => x.ReconcilationFlag == 4
                                            && x.SupplierGstin.ToString().Trim().ToUpper() == ImpgSezMismatchInvItem.SupplierGstin.ToString().Trim().ToUpper()
                                            && x.DocumentNumber.ToString().Trim().ToUpper() == ImpgSezMismatchInvItem.DocumentNumber.ToString().Trim().ToUpper()
                                            && x.DocumentType == ImpgSezMismatchInvItem.DocumentType && x.DocumentType == "I");

                            // Every flag is cleared first because these objects persist between
                            // runs, and a flag of 2 left from an earlier comparison would
                            // otherwise remain.
                            ImpgSezMismatchInvItem.CessMismatchFlag = 0;
                            ImpgSezMismatchInvItem.CgstMismatchFlag = 0;
                            ImpgSezMismatchInvItem.DocumentDateMismatchFlag = 0;
                            ImpgSezMismatchInvItem.DocumentNumberMismatchFlag = 0;
                            ImpgSezMismatchInvItem.DocumentTypeMismatchFlag = 0;
                            ImpgSezMismatchInvItem.IgstMismatchFlag = 0;
                            ImpgSezMismatchInvItem.SgstMismatchFlag = 0;
                            ImpgSezMismatchInvItem.SupplierGstinMismatchFlag = 0;
                            ImpgSezMismatchInvItem.TaxableValueMismatchFlag = 0;
                            ImpgSezMismatchInvItem.TotalAmountMismatchFlag = 0;
                            // The reset, the all-2 block and the comparisons name the same eleven
                            // flag properties, and the partial and probable groups repeat all
                            // three lists. A flag left out of any one list keeps its earlier value
                            // on that path.
                            ImpgSezMismatchInvItem.TotalTaxMismatchFlag = 0;
                            // Without a counterpart there is nothing to compare against, so every
                            // field is flagged 2.
                            if (PurchaseInvItem == null)
                            {
                                // For an unpaired record the GSTIN, number and type flags are set
                                // to 2 as well, so the flags do not show which lookup criterion
                                // failed.
                                ImpgSezMismatchInvItem.CessMismatchFlag = 2;
                                ImpgSezMismatchInvItem.CgstMismatchFlag = 2;
                                ImpgSezMismatchInvItem.DocumentDateMismatchFlag = 2;
                                ImpgSezMismatchInvItem.DocumentNumberMismatchFlag = 2;
                                ImpgSezMismatchInvItem.DocumentTypeMismatchFlag = 2;
                                ImpgSezMismatchInvItem.IgstMismatchFlag = 2;
                                ImpgSezMismatchInvItem.SgstMismatchFlag = 2;
                                ImpgSezMismatchInvItem.SupplierGstinMismatchFlag = 2;
                                ImpgSezMismatchInvItem.TaxableValueMismatchFlag = 2;
                                ImpgSezMismatchInvItem.TotalAmountMismatchFlag = 2;
                                ImpgSezMismatchInvItem.TotalTaxMismatchFlag = 2;
                            }
                            else
                            {
                                // Amount comparisons here are exact, with no rounding tolerance.
                                // With nullable amounts, null compared to 0 counts as different,
                                // while null compared to null counts as equal.
                                if (ImpgSezMismatchInvItem.Cess != PurchaseInvItem.Cess)
                                {
                                    ImpgSezMismatchInvItem.CessMismatchFlag = 2;
                                }
                                if (ImpgSezMismatchInvItem.Cgst != PurchaseInvItem.Cgst)
                                {
                                    ImpgSezMismatchInvItem.CgstMismatchFlag = 2;
                                }
                                // The lookup in this group does not test the date. A paired record
                                // whose counterpart is dated one day later therefore gets
                                // DocumentDateMismatchFlag 2, while its GSTIN and number flags
                                // stay 0.
                                if (ImpgSezMismatchInvItem.DocumentDate != PurchaseInvItem.DocumentDate)
                                {
                                    ImpgSezMismatchInvItem.DocumentDateMismatchFlag = 2;
                                }
                                // Document number and GSTIN are compared trimmed and upper-cased,
                                // matching the lookup, so "inv-7 " against "INV-7" is not flagged.
                                // The date and the type are compared as stored.
                                if (ImpgSezMismatchInvItem.DocumentNumber.ToString().Trim().ToUpper() != PurchaseInvItem.DocumentNumber.ToString().Trim().ToUpper())
                                {
                                    ImpgSezMismatchInvItem.DocumentNumberMismatchFlag = 2;
                                }
                                if (ImpgSezMismatchInvItem.DocumentType != PurchaseInvItem.DocumentType)
                                {
                                    ImpgSezMismatchInvItem.DocumentTypeMismatchFlag = 2;
                                }
                                if (ImpgSezMismatchInvItem.Igst != PurchaseInvItem.Igst)
                                {
                                    ImpgSezMismatchInvItem.IgstMismatchFlag = 2;
                                }
                                if (ImpgSezMismatchInvItem.Sgst != PurchaseInvItem.Sgst)
                                {
                                    ImpgSezMismatchInvItem.SgstMismatchFlag = 2;
                                }
                                if (ImpgSezMismatchInvItem.SupplierGstin.ToString().Trim().ToUpper() != PurchaseInvItem.SupplierGstin.ToString().Trim().ToUpper())
                                {
                                    ImpgSezMismatchInvItem.SupplierGstinMismatchFlag = 2;
                                }
                                // The mismatch lookup tests no amounts, so a paired record can
                                // have any number of amount flags set to 2. For example, 1000.00
                                // against 999.99 is flagged here.
                                if (ImpgSezMismatchInvItem.TaxableValue != PurchaseInvItem.TaxableValue)
                                {
                                    ImpgSezMismatchInvItem.TaxableValueMismatchFlag = 2;
                                }
                                // TotalAmount appears in none of the lookups in this method, so in
                                // every group it affects only its own flag. A gap of 0.01 here
                                // gives a flag of 2 even when every other field agrees.
                                if (ImpgSezMismatchInvItem.TotalAmount != PurchaseInvItem.TotalAmount)
                                {
                                    ImpgSezMismatchInvItem.TotalAmountMismatchFlag = 2;
                                }
                                // TotalTax is compared as its own stored value, not as the sum of
                                // Cgst, Sgst, Igst and Cess. Each flag reflects only its own
                                // field.
                                if (ImpgSezMismatchInvItem.TotalTax != PurchaseInvItem.TotalTax)
                                {
                                    ImpgSezMismatchInvItem.TotalTaxMismatchFlag = 2;
                                }
                            }
                            // Flags are written to the auto-filled record only. The purchase row
                            // added after it carries no flags of its own from this step.
                            ImpgSezMismatch.Add(ImpgSezMismatchInvItem);
                            // A found counterpart is appended even when every flag ended up 0, so
                            // a flag-4 pair can appear here with no field marked.
                            if (PurchaseInvItem != null)
                            {
                                // A purchase row carries one ReconcilationFlag, and each group's
                                // lookup tests for its own flag. So a row can be paired in only
                                // one group per run, and any overwrite of FilingPeriodInAnx2 comes
                                // from other records in this same group.
                                PurchaseInvItem.FilingPeriodInAnx2 = ImpgSezMismatchInvItem.FilingPeriod;
                                // Apart from FilingPeriodInAnx2, the counterpart is added as it
                                // stands. Its own flag properties are not written in this group.
                                ImpgSezMismatch.Add(PurchaseInvItem);
                            }
                        }
                    }

                    // In the partial group the lookup itself decides which fields may differ,
                    // unlike the mismatch group, whose lookup tests only identity fields.
                    ProgressPanel.progressText = "Getting ImpgSez Partial Match Records...";
                    await Task.Delay(20);

                    // A partial-match counterpart must have flag 2, the same supplier GSTIN
                    // (upper-cased but not trimmed here) and document type "I". It must then
                    // satisfy at least one of eight alternatives, each of which leaves out exactly
                    // one of: Sgst, Cgst, Cess, Igst, TotalTax, TaxableValue, date, document
                    // number. So at most one of those fields may differ.
                    ImpgSezPartialMatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                    // The partial lookup upper-cases GSTINs but does not trim them. A purchase
                    // GSTIN with a trailing space, which would pair in the exact and mismatch
                    // groups, finds no counterpart in this group.
                    var ImpgSezPartialMatchData = DataSourceAutoFillImpgSez
                            .Where(x => x.ReconcilationFlag == 2 && !string.IsNullOrEmpty(x.SupplierGstin))
                            .OrderBy(x => x.SupplierGstin)
                            .ThenBy(x => x.DocumentDate)
                            .ThenBy(x => x.DocumentNumber).ToList();
                    // As with the other ToList results, this list is never null. An empty flag-2
                    // group leaves ImpgSezPartialMatch empty.
                    if (ImpgSezPartialMatchData != null)
                    {
                        // Each record is paired with the first purchase row, in
                        // DataSourcePurchaseReg order, that meets any one of the eight
                        // alternatives. A row equal on every field also meets them, so a fully
                        // equal row and a row differing in one field compete only by source
                        // position.
                        foreach (var ImpgSezPartialMatchInvItem in ImpgSezPartialMatchData)
                        {
                            // chkMatchWithRounding is read through IsChecked.Value, so the check
                            // box must be checked or unchecked here; a null state throws
                            // InvalidOperationException into the catch. Taken together, the round,
                            // floor and gap tests accept two amounts whenever they lie at most 1
                            // apart. Math.Round with zero digits sends a midpoint to the even
                            // neighbour, so 100.5 and 101.5 become 100 and 102 and fail that test,
                            // but their gap of 1 still passes.
                            AnnualPurchaseRegisterInfo purchaseExistInvItem = new AnnualPurchaseRegisterInfo();
                            // With rounding on, each amount counts as equal when the rounded
                            // values match, the floored values match, or the gap is at most 1. For
                            // example, 100.4 and 100.6 round to 100 and 101, but both floor to
                            // 100, so they match. 99.9 and 100.8 differ on both rounding and
                            // flooring, but the gap is 0.9, so they match. 100 and 101.2 fail all
                            // three tests. A null amount counts as 0 in this branch.
                            if (chkMatchWithRounding.IsChecked.Value)
                            {
                                // The eight alternatives in this lookup are ordered Sgst, Cgst,
                                // Cess, Igst, TotalTax, TaxableValue, then date, then number, each
                                // being the field left out. The first purchase row that satisfies
                                // any of them is taken.
                                purchaseExistInvItem = DataSourcePurchaseReg
                                .FirstOrDefault(x =>
                                x.ReconcilationFlag == 2
                                && x.SupplierGstin.ToUpper() == ImpgSezPartialMatchInvItem.SupplierGstin.ToUpper()
                                && x.DocumentType == ImpgSezPartialMatchInvItem.DocumentType && x.DocumentType == "I"
                                    && (
                                    (x.DocumentNumber.Trim().ToUpper() == ImpgSezPartialMatchInvItem.DocumentNumber.Trim().ToUpper()
                                    && x.DocumentDate == ImpgSezPartialMatchInvItem.DocumentDate
                                    && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(ImpgSezPartialMatchInvItem?.TaxableValue ?? 0, 0) ||
                                    Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(ImpgSezPartialMatchInvItem?.TaxableValue ?? 0) ||
                                    Math.Abs((x?.TaxableValue ?? 0) - (ImpgSezPartialMatchInvItem.TaxableValue ?? 0)) <= 1)
                                    && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(ImpgSezPartialMatchInvItem?.TotalTax ?? 0, 0) ||
                                       Math.Floor(x?.TotalTax ?? 0) == Math.Floor(ImpgSezPartialMatchInvItem?.TotalTax ?? 0) ||
                                        Math.Abs((x?.TotalTax ?? 0) - (ImpgSezPartialMatchInvItem.TotalTax ?? 0)) <= 1)
                                    && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(ImpgSezPartialMatchInvItem?.Igst ?? 0, 0) ||
                                        Math.Floor(x?.Igst ?? 0) == Math.Floor(ImpgSezPartialMatchInvItem?.Igst ?? 0) ||
                                        Math.Abs((x?.Igst ?? 0) - (ImpgSezPartialMatchInvItem.Igst ?? 0)) <= 1)
                                    && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(ImpgSezPartialMatchInvItem?.Cess ?? 0, 0) ||
                                        Math.Floor(x?.Cess ?? 0) == Math.Floor(ImpgSezPartialMatchInvItem?.Cess ?? 0) ||
                                        Math.Abs((x?.Cess ?? 0) - (ImpgSezPartialMatchInvItem.Cess ?? 0)) <= 1)
                                    && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(ImpgSezPartialMatchInvItem?.Cgst ?? 0, 0) ||
                                        Math.Floor(x?.Cgst ?? 0) == Math.Floor(ImpgSezPartialMatchInvItem?.Cgst ?? 0) ||
                                        Math.Abs((x?.Cgst ?? 0) - (ImpgSezPartialMatchInvItem.Cgst ?? 0)) <= 1))
                                    ||
                                    (x.DocumentNumber.Trim().ToUpper() == ImpgSezPartialMatchInvItem.DocumentNumber.Trim().ToUpper()
                                    && x.DocumentDate == ImpgSezPartialMatchInvItem.DocumentDate
                                    && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(ImpgSezPartialMatchInvItem?.TaxableValue ?? 0, 0) ||
                                    Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(ImpgSezPartialMatchInvItem?.TaxableValue ?? 0) ||
                                    Math.Abs((x?.TaxableValue ?? 0) - (ImpgSezPartialMatchInvItem.TaxableValue ?? 0)) <= 1)
                                    && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(ImpgSezPartialMatchInvItem?.TotalTax ?? 0, 0) ||
                                       Math.Floor(x?.TotalTax ?? 0) == Math.Floor(ImpgSezPartialMatchInvItem?.TotalTax ?? 0) ||
                                        Math.Abs((x?.TotalTax ?? 0) - (ImpgSezPartialMatchInvItem.TotalTax ?? 0)) <= 1)
                                    && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(ImpgSezPartialMatchInvItem?.Igst ?? 0, 0) ||
                                        Math.Floor(x?.Igst ?? 0) == Math.Floor(ImpgSezPartialMatchInvItem?.Igst ?? 0) ||
                                        Math.Abs((x?.Igst ?? 0) - (ImpgSezPartialMatchInvItem.Igst ?? 0)) <= 1)
                                    && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(ImpgSezPartialMatchInvItem?.Cess ?? 0, 0) ||
                                        Math.Floor(x?.Cess ?? 0) == Math.Floor(ImpgSezPartialMatchInvItem?.Cess ?? 0) ||
                                        Math.Abs((x?.Cess ?? 0) - (ImpgSezPartialMatchInvItem.Cess ?? 0)) <= 1)
                                    && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(ImpgSezPartialMatchInvItem?.Sgst ?? 0, 0) ||
                                        Math.Floor(x?.Sgst ?? 0) == Math.Floor(ImpgSezPartialMatchInvItem?.Sgst ?? 0) ||
                                        Math.Abs((x?.Sgst ?? 0) - (ImpgSezPartialMatchInvItem.Sgst ?? 0)) <= 1))
                                    ||
                                    (x.DocumentNumber.Trim().ToUpper() == ImpgSezPartialMatchInvItem.DocumentNumber.Trim().ToUpper()
                                    && x.DocumentDate == ImpgSezPartialMatchInvItem.DocumentDate
                                    && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(ImpgSezPartialMatchInvItem?.TaxableValue ?? 0, 0) ||
                                    Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(ImpgSezPartialMatchInvItem?.TaxableValue ?? 0) ||
                                    Math.Abs((x?.TaxableValue ?? 0) - (ImpgSezPartialMatchInvItem.TaxableValue ?? 0)) <= 1)
                                    && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(ImpgSezPartialMatchInvItem?.TotalTax ?? 0, 0) ||
                                       Math.Floor(x?.TotalTax ?? 0) == Math.Floor(ImpgSezPartialMatchInvItem?.TotalTax ?? 0) ||
                                        Math.Abs((x?.TotalTax ?? 0) - (ImpgSezPartialMatchInvItem.TotalTax ?? 0)) <= 1)
                                    && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(ImpgSezPartialMatchInvItem?.Igst ?? 0, 0) ||
                                        Math.Floor(x?.Igst ?? 0) == Math.Floor(ImpgSezPartialMatchInvItem?.Igst ?? 0) ||
                                        Math.Abs((x?.Igst ?? 0) - (ImpgSezPartialMatchInvItem.Igst ?? 0)) <= 1)
                                    && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(ImpgSezPartialMatchInvItem?.Cgst ?? 0, 0) ||
                                        Math.Floor(x?.Cgst ?? 0) == Math.Floor(ImpgSezPartialMatchInvItem?.Cgst ?? 0) ||
                                        Math.Abs((x?.Cgst ?? 0) - (ImpgSezPartialMatchInvItem.Cgst ?? 0)) <= 1)
                                    && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(ImpgSezPartialMatchInvItem?.Sgst ?? 0, 0) ||
                                        Math.Floor(x?.Sgst ?? 0) == Math.Floor(ImpgSezPartialMatchInvItem?.Sgst ?? 0) ||
                                        Math.Abs((x?.Sgst ?? 0) - (ImpgSezPartialMatchInvItem.Sgst ?? 0)) <= 1))
                                    ||
                                    (x.DocumentNumber.Trim().ToUpper() == ImpgSezPartialMatchInvItem.DocumentNumber.Trim().ToUpper()
                                    && x.DocumentDate == ImpgSezPartialMatchInvItem.DocumentDate
                                    && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(ImpgSezPartialMatchInvItem?.TaxableValue ?? 0, 0) ||
                                    Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(ImpgSezPartialMatchInvItem?.TaxableValue ?? 0) ||
                                    Math.Abs((x?.TaxableValue ?? 0) - (ImpgSezPartialMatchInvItem.TaxableValue ?? 0)) <= 1)
                                    && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(ImpgSezPartialMatchInvItem?.TotalTax ?? 0, 0) ||
                                       Math.Floor(x?.TotalTax ?? 0) == Math.Floor(ImpgSezPartialMatchInvItem?.TotalTax ?? 0) ||
                                        Math.Abs((x?.TotalTax ?? 0) - (ImpgSezPartialMatchInvItem.TotalTax ?? 0)) <= 1)
                                    && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(ImpgSezPartialMatchInvItem?.Cess ?? 0, 0) ||
                                        Math.Floor(x?.Cess ?? 0) == Math.Floor(ImpgSezPartialMatchInvItem?.Cess ?? 0) ||
                                        Math.Abs((x?.Cess ?? 0) - (ImpgSezPartialMatchInvItem.Cess ?? 0)) <= 1)
                                    && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(ImpgSezPartialMatchInvItem?.Cgst ?? 0, 0) ||
                                        Math.Floor(x?.Cgst ?? 0) == Math.Floor(ImpgSezPartialMatchInvItem?.Cgst ?? 0) ||
                                        Math.Abs((x?.Cgst ?? 0) - (ImpgSezPartialMatchInvItem.Cgst ?? 0)) <= 1)
                                    && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(ImpgSezPartialMatchInvItem?.Sgst ?? 0, 0) ||
                                        Math.Floor(x?.Sgst ?? 0) == Math.Floor(ImpgSezPartialMatchInvItem?.Sgst ?? 0) ||
                                        Math.Abs((x?.Sgst ?? 0) - (ImpgSezPartialMatchInvItem.Sgst ?? 0)) <= 1))
                                    ||
                                    (x.DocumentNumber.Trim().ToUpper() == ImpgSezPartialMatchInvItem.DocumentNumber.Trim().ToUpper()
                                    && x.DocumentDate == ImpgSezPartialMatchInvItem.DocumentDate
                                    && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(ImpgSezPartialMatchInvItem?.TaxableValue ?? 0, 0) ||
                                    Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(ImpgSezPartialMatchInvItem?.TaxableValue ?? 0) ||
                                    Math.Abs((x?.TaxableValue ?? 0) - (ImpgSezPartialMatchInvItem.TaxableValue ?? 0)) <= 1)
                                    && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(ImpgSezPartialMatchInvItem?.Igst ?? 0, 0) ||
                                        Math.Floor(x?.Igst ?? 0) == Math.Floor(ImpgSezPartialMatchInvItem?.Igst ?? 0) ||
                                        Math.Abs((x?.Igst ?? 0) - (ImpgSezPartialMatchInvItem.Igst ?? 0)) <= 1)
                                    && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(ImpgSezPartialMatchInvItem?.Cess ?? 0, 0) ||
                                        Math.Floor(x?.Cess ?? 0) == Math.Floor(ImpgSezPartialMatchInvItem?.Cess ?? 0) ||
                                        Math.Abs((x?.Cess ?? 0) - (ImpgSezPartialMatchInvItem.Cess ?? 0)) <= 1)
                                    && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(ImpgSezPartialMatchInvItem?.Cgst ?? 0, 0) ||
                                        Math.Floor(x?.Cgst ?? 0) == Math.Floor(ImpgSezPartialMatchInvItem?.Cgst ?? 0) ||
                                        Math.Abs((x?.Cgst ?? 0) - (ImpgSezPartialMatchInvItem.Cgst ?? 0)) <= 1)
                                    && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(ImpgSezPartialMatchInvItem?.Sgst ?? 0, 0) ||
                                        Math.Floor(x?.Sgst ?? 0) == Math.Floor(ImpgSezPartialMatchInvItem?.Sgst ?? 0) ||
                                        Math.Abs((x?.Sgst ?? 0) - (ImpgSezPartialMatchInvItem.Sgst ?? 0)) <= 1))
                                    ||
                                    (x.DocumentNumber.Trim().ToUpper() == ImpgSezPartialMatchInvItem.DocumentNumber.Trim().ToUpper()
                                    && x.DocumentDate == ImpgSezPartialMatchInvItem.DocumentDate
                                    && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(ImpgSezPartialMatchInvItem?.TotalTax ?? 0, 0) ||
                                       Math.Floor(x?.TotalTax ?? 0) == Math.Floor(ImpgSezPartialMatchInvItem?.TotalTax ?? 0) ||
                                        Math.Abs((x?.TotalTax ?? 0) - (ImpgSezPartialMatchInvItem.TotalTax ?? 0)) <= 1)
                                    && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(ImpgSezPartialMatchInvItem?.Igst ?? 0, 0) ||
                                        Math.Floor(x?.Igst ?? 0) == Math.Floor(ImpgSezPartialMatchInvItem?.Igst ?? 0) ||
                                        Math.Abs((x?.Igst ?? 0) - (ImpgSezPartialMatchInvItem.Igst ?? 0)) <= 1)
                                    && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(ImpgSezPartialMatchInvItem?.Cess ?? 0, 0) ||
                                        Math.Floor(x?.Cess ?? 0) == Math.Floor(ImpgSezPartialMatchInvItem?.Cess ?? 0) ||
                                        Math.Abs((x?.Cess ?? 0) - (ImpgSezPartialMatchInvItem.Cess ?? 0)) <= 1)
                                    && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(ImpgSezPartialMatchInvItem?.Cgst ?? 0, 0) ||
                                        Math.Floor(x?.Cgst ?? 0) == Math.Floor(ImpgSezPartialMatchInvItem?.Cgst ?? 0) ||
                                        Math.Abs((x?.Cgst ?? 0) - (ImpgSezPartialMatchInvItem.Cgst ?? 0)) <= 1)
                                    && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(ImpgSezPartialMatchInvItem?.Sgst ?? 0, 0) ||
                                        Math.Floor(x?.Sgst ?? 0) == Math.Floor(ImpgSezPartialMatchInvItem?.Sgst ?? 0) ||
                                        Math.Abs((x?.Sgst ?? 0) - (ImpgSezPartialMatchInvItem.Sgst ?? 0)) <= 1))
                                    ||
                                    (x.DocumentNumber.Trim().ToUpper() == ImpgSezPartialMatchInvItem.DocumentNumber.Trim().ToUpper()
                                    && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(ImpgSezPartialMatchInvItem?.TaxableValue ?? 0, 0) ||
                                    Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(ImpgSezPartialMatchInvItem?.TaxableValue ?? 0) ||
                                    Math.Abs((x?.TaxableValue ?? 0) - (ImpgSezPartialMatchInvItem.TaxableValue ?? 0)) <= 1)
                                    && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(ImpgSezPartialMatchInvItem?.TotalTax ?? 0, 0) ||
                                       Math.Floor(x?.TotalTax ?? 0) == Math.Floor(ImpgSezPartialMatchInvItem?.TotalTax ?? 0) ||
                                        Math.Abs((x?.TotalTax ?? 0) - (ImpgSezPartialMatchInvItem.TotalTax ?? 0)) <= 1)
                                    && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(ImpgSezPartialMatchInvItem?.Igst ?? 0, 0) ||
                                        Math.Floor(x?.Igst ?? 0) == Math.Floor(ImpgSezPartialMatchInvItem?.Igst ?? 0) ||
                                        Math.Abs((x?.Igst ?? 0) - (ImpgSezPartialMatchInvItem.Igst ?? 0)) <= 1)
                                    && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(ImpgSezPartialMatchInvItem?.Cess ?? 0, 0) ||
                                        Math.Floor(x?.Cess ?? 0) == Math.Floor(ImpgSezPartialMatchInvItem?.Cess ?? 0) ||
                                        Math.Abs((x?.Cess ?? 0) - (ImpgSezPartialMatchInvItem.Cess ?? 0)) <= 1)
                                    && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(ImpgSezPartialMatchInvItem?.Cgst ?? 0, 0) ||
                                        Math.Floor(x?.Cgst ?? 0) == Math.Floor(ImpgSezPartialMatchInvItem?.Cgst ?? 0) ||
                                        Math.Abs((x?.Cgst ?? 0) - (ImpgSezPartialMatchInvItem.Cgst ?? 0)) <= 1)
                                    && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(ImpgSezPartialMatchInvItem?.Sgst ?? 0, 0) ||
                                        Math.Floor(x?.Sgst ?? 0) == Math.Floor(ImpgSezPartialMatchInvItem?.Sgst ?? 0) ||
                                        Math.Abs((x?.Sgst ?? 0) - (ImpgSezPartialMatchInvItem.Sgst ?? 0)) <= 1))
                                    ||
                                    (x.DocumentDate == ImpgSezPartialMatchInvItem.DocumentDate
                                    && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(ImpgSezPartialMatchInvItem?.TaxableValue ?? 0, 0) ||
                                    Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(ImpgSezPartialMatchInvItem?.TaxableValue ?? 0) ||
                                    Math.Abs((x?.TaxableValue ?? 0) - (ImpgSezPartialMatchInvItem.TaxableValue ?? 0)) <= 1)
                                    && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(ImpgSezPartialMatchInvItem?.TotalTax ?? 0, 0) ||
                                       Math.Floor(x?.TotalTax ?? 0) == Math.Floor(ImpgSezPartialMatchInvItem?.TotalTax ?? 0) ||
                                        Math.Abs((x?.TotalTax ?? 0) - (ImpgSezPartialMatchInvItem.TotalTax ?? 0)) <= 1)
                                    && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(ImpgSezPartialMatchInvItem?.Igst ?? 0, 0) ||
                                        Math.Floor(x?.Igst ?? 0) == Math.Floor(ImpgSezPartialMatchInvItem?.Igst ?? 0) ||
                                        Math.Abs((x?.Igst ?? 0) - (ImpgSezPartialMatchInvItem.Igst ?? 0)) <= 1)
                                    && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(ImpgSezPartialMatchInvItem?.Cess ?? 0, 0) ||
                                        Math.Floor(x?.Cess ?? 0) == Math.Floor(ImpgSezPartialMatchInvItem?.Cess ?? 0) ||
                                        Math.Abs((x?.Cess ?? 0) - (ImpgSezPartialMatchInvItem.Cess ?? 0)) <= 1)
                                    && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(ImpgSezPartialMatchInvItem?.Cgst ?? 0, 0) ||
                                        Math.Floor(x?.Cgst ?? 0) == Math.Floor(ImpgSezPartialMatchInvItem?.Cgst ?? 0) ||
                                        Math.Abs((x?.Cgst ?? 0) - (ImpgSezPartialMatchInvItem.Cgst ?? 0)) <= 1)
                                    && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(ImpgSezPartialMatchInvItem?.Sgst ?? 0, 0) ||
                                        Math.Floor(x?.Sgst ?? 0) == Math.Floor(ImpgSezPartialMatchInvItem?.Sgst ?? 0) ||
                                        Math.Abs((x?.Sgst ?? 0) - (ImpgSezPartialMatchInvItem.Sgst ?? 0)) <= 1))
                                    )
                                );
                            }
                            else
                            {
                                // Without rounding, every compared amount must be exactly equal,
                                // including null equalling null. A null amount on one side and 0
                                // on the other is not a match here, although it is with rounding
                                // on.
                                purchaseExistInvItem = DataSourcePurchaseReg
                                .FirstOrDefault(x =>
                                x.ReconcilationFlag == 2
                                && x.SupplierGstin.ToUpper() == ImpgSezPartialMatchInvItem.SupplierGstin.ToUpper()
                                && x.DocumentType == ImpgSezPartialMatchInvItem.DocumentType && x.DocumentType == "I"
                                && (
                                (x.DocumentNumber.Trim().ToUpper() == ImpgSezPartialMatchInvItem.DocumentNumber.Trim().ToUpper()
                                && x.DocumentDate == ImpgSezPartialMatchInvItem.DocumentDate
                                && x.TaxableValue == ImpgSezPartialMatchInvItem.TaxableValue
                                && x.TotalTax == ImpgSezPartialMatchInvItem.TotalTax
                                && x.Igst == ImpgSezPartialMatchInvItem.Igst
                                && x.Cess == ImpgSezPartialMatchInvItem.Cess
                                && x.Cgst == ImpgSezPartialMatchInvItem.Cgst)
                                ||
                                (x.DocumentNumber.Trim().ToUpper() == ImpgSezPartialMatchInvItem.DocumentNumber.Trim().ToUpper()
                                && x.DocumentDate == ImpgSezPartialMatchInvItem.DocumentDate
                                && x.TaxableValue == ImpgSezPartialMatchInvItem.TaxableValue
                                && x.TotalTax == ImpgSezPartialMatchInvItem.TotalTax
                                && x.Igst == ImpgSezPartialMatchInvItem.Igst
                                && x.Cess == ImpgSezPartialMatchInvItem.Cess
                                && x.Sgst == ImpgSezPartialMatchInvItem.Sgst)
                                ||
                                (x.DocumentNumber.Trim().ToUpper() == ImpgSezPartialMatchInvItem.DocumentNumber.Trim().ToUpper()
                                && x.DocumentDate == ImpgSezPartialMatchInvItem.DocumentDate
                                && x.TaxableValue == ImpgSezPartialMatchInvItem.TaxableValue
                                && x.TotalTax == ImpgSezPartialMatchInvItem.TotalTax
                                && x.Igst == ImpgSezPartialMatchInvItem.Igst
                                && x.Cgst == ImpgSezPartialMatchInvItem.Cgst
                                && x.Sgst == ImpgSezPartialMatchInvItem.Sgst)
                                ||
                                (x.DocumentNumber.Trim().ToUpper() == ImpgSezPartialMatchInvItem.DocumentNumber.Trim().ToUpper()
                                && x.DocumentDate == ImpgSezPartialMatchInvItem.DocumentDate
                                && x.TaxableValue == ImpgSezPartialMatchInvItem.TaxableValue
                                && x.TotalTax == ImpgSezPartialMatchInvItem.TotalTax
                                && x.Cess == ImpgSezPartialMatchInvItem.Cess
                                && x.Cgst == ImpgSezPartialMatchInvItem.Cgst
                                && x.Sgst == ImpgSezPartialMatchInvItem.Sgst)
                                ||
                                (x.DocumentNumber.Trim().ToUpper() == ImpgSezPartialMatchInvItem.DocumentNumber.Trim().ToUpper()
                                && x.DocumentDate == ImpgSezPartialMatchInvItem.DocumentDate
                                && x.TaxableValue == ImpgSezPartialMatchInvItem.TaxableValue
                                && x.Igst == ImpgSezPartialMatchInvItem.Igst
                                && x.Cess == ImpgSezPartialMatchInvItem.Cess
                                && x.Cgst == ImpgSezPartialMatchInvItem.Cgst
                                && x.Sgst == ImpgSezPartialMatchInvItem.Sgst)
                                ||
                                (x.DocumentNumber.Trim().ToUpper() == ImpgSezPartialMatchInvItem.DocumentNumber.Trim().ToUpper()
                                && x.DocumentDate == ImpgSezPartialMatchInvItem.DocumentDate
                                && x.TotalTax == ImpgSezPartialMatchInvItem.TotalTax
                                && x.Igst == ImpgSezPartialMatchInvItem.Igst
                                && x.Cess == ImpgSezPartialMatchInvItem.Cess
                                && x.Cgst == ImpgSezPartialMatchInvItem.Cgst
                                && x.Sgst == ImpgSezPartialMatchInvItem.Sgst)
                                ||
                                (x.DocumentNumber.Trim().ToUpper() == ImpgSezPartialMatchInvItem.DocumentNumber.Trim().ToUpper()
                                && x.TaxableValue == ImpgSezPartialMatchInvItem.TaxableValue
                                && x.TotalTax == ImpgSezPartialMatchInvItem.TotalTax
                                && x.Igst == ImpgSezPartialMatchInvItem.Igst
                                && x.Cess == ImpgSezPartialMatchInvItem.Cess
                                && x.Cgst == ImpgSezPartialMatchInvItem.Cgst
                                && x.Sgst == ImpgSezPartialMatchInvItem.Sgst)
                                ||
                                (x.DocumentDate == ImpgSezPartialMatchInvItem.DocumentDate
                                && x.TaxableValue == ImpgSezPartialMatchInvItem.TaxableValue
                                && x.TotalTax == ImpgSezPartialMatchInvItem.TotalTax
                                && x.Igst == ImpgSezPartialMatchInvItem.Igst
                                && x.Cess == ImpgSezPartialMatchInvItem.Cess
                                && x.Cgst == ImpgSezPartialMatchInvItem.Cgst
                                && x.Sgst == ImpgSezPartialMatchInvItem.Sgst)
                                )
                                );
                            }

                            // The flags are reset before use, as in the mismatch group. Because
                            // the later field comparisons are exact, an amount accepted by the
                            // rounding tolerance is still flagged 2 when its stored values differ,
                            // e.g. 100.4 against 100.6.
                            ImpgSezPartialMatchInvItem.CessMismatchFlag = 0;
                            ImpgSezPartialMatchInvItem.CgstMismatchFlag = 0;
                            ImpgSezPartialMatchInvItem.DocumentDateMismatchFlag = 0;
                            ImpgSezPartialMatchInvItem.DocumentNumberMismatchFlag = 0;
                            ImpgSezPartialMatchInvItem.DocumentTypeMismatchFlag = 0;
                            ImpgSezPartialMatchInvItem.IgstMismatchFlag = 0;
                            ImpgSezPartialMatchInvItem.SgstMismatchFlag = 0;
                            ImpgSezPartialMatchInvItem.SupplierGstinMismatchFlag = 0;
                            ImpgSezPartialMatchInvItem.TaxableValueMismatchFlag = 0;
                            ImpgSezPartialMatchInvItem.TotalAmountMismatchFlag = 0;
                            // The lookup required the same upper-cased GSTIN and type "I" on both
                            // records. A found counterpart therefore leaves the GSTIN and type
                            // flags at 0, since the trimmed comparison below is at least as loose
                            // as the lookup's.
                            ImpgSezPartialMatchInvItem.TotalTaxMismatchFlag = 0;

                            // With no counterpart found, every field is flagged 2 and the record
                            // is still listed, on its own.
                            if (purchaseExistInvItem == null)
                            {
                                // An unpaired partial record gets the same all-2 marking as an
                                // unpaired mismatch record, so the two cannot be told apart by
                                // their flags.
                                ImpgSezPartialMatchInvItem.CessMismatchFlag = 2;
                                ImpgSezPartialMatchInvItem.CgstMismatchFlag = 2;
                                ImpgSezPartialMatchInvItem.DocumentDateMismatchFlag = 2;
                                ImpgSezPartialMatchInvItem.DocumentNumberMismatchFlag = 2;
                                ImpgSezPartialMatchInvItem.DocumentTypeMismatchFlag = 2;
                                ImpgSezPartialMatchInvItem.IgstMismatchFlag = 2;
                                ImpgSezPartialMatchInvItem.SgstMismatchFlag = 2;
                                ImpgSezPartialMatchInvItem.SupplierGstinMismatchFlag = 2;
                                ImpgSezPartialMatchInvItem.TaxableValueMismatchFlag = 2;
                                ImpgSezPartialMatchInvItem.TotalAmountMismatchFlag = 2;
                                ImpgSezPartialMatchInvItem.TotalTaxMismatchFlag = 2;
                            }
                            else
                            {
                                // With rounding off, the lookup lets at most one of the eight
                                // looked-up fields differ. So at most one of the date, number and
                                // six tax and value flags can be 2 here, plus the TotalAmount
                                // flag, which the lookup never tested.
                                if (ImpgSezPartialMatchInvItem.Cess != purchaseExistInvItem.Cess)
                                {
                                    ImpgSezPartialMatchInvItem.CessMismatchFlag = 2;
                                }
                                if (ImpgSezPartialMatchInvItem.Cgst != purchaseExistInvItem.Cgst)
                                {
                                    ImpgSezPartialMatchInvItem.CgstMismatchFlag = 2;
                                }
                                // The date can differ only through the alternative that leaves it
                                // out, which needs an equal number and all six amounts to match.
                                if (ImpgSezPartialMatchInvItem.DocumentDate != purchaseExistInvItem.DocumentDate)
                                {
                                    ImpgSezPartialMatchInvItem.DocumentDateMismatchFlag = 2;
                                }
                                // The number can differ only through the last alternative, which
                                // needs an equal date and all six amounts. Trimming and
                                // upper-casing here match the lookup, so "inv-7" against "INV-7"
                                // is not flagged.
                                if (ImpgSezPartialMatchInvItem.DocumentNumber.ToString().Trim().ToUpper() != purchaseExistInvItem.DocumentNumber.ToString().Trim().ToUpper())
                                {
                                    ImpgSezPartialMatchInvItem.DocumentNumberMismatchFlag = 2;
                                }
                                if (ImpgSezPartialMatchInvItem.DocumentType != purchaseExistInvItem.DocumentType)
                                {
                                    ImpgSezPartialMatchInvItem.DocumentTypeMismatchFlag = 2;
                                }
                                if (ImpgSezPartialMatchInvItem.Igst != purchaseExistInvItem.Igst)
                                {
                                    ImpgSezPartialMatchInvItem.IgstMismatchFlag = 2;
                                }
                                if (ImpgSezPartialMatchInvItem.Sgst != purchaseExistInvItem.Sgst)
                                {
                                    ImpgSezPartialMatchInvItem.SgstMismatchFlag = 2;
                                }
                                if (ImpgSezPartialMatchInvItem.SupplierGstin.ToString().Trim().ToUpper() != purchaseExistInvItem.SupplierGstin.ToString().Trim().ToUpper())
                                {
                                    ImpgSezPartialMatchInvItem.SupplierGstinMismatchFlag = 2;
                                }
                                // With rounding off, a TaxableValue flag of 2 means the
                                // alternative without TaxableValue paired the records. The number,
                                // the date and the other five amounts were then all exactly equal.
                                if (ImpgSezPartialMatchInvItem.TaxableValue != purchaseExistInvItem.TaxableValue)
                                {
                                    ImpgSezPartialMatchInvItem.TaxableValueMismatchFlag = 2;
                                }
                                // TotalAmount is not among the looked-up fields, so it can differ
                                // by any amount, for example 1180 against 1000, without stopping
                                // the pairing.
                                if (ImpgSezPartialMatchInvItem.TotalAmount != purchaseExistInvItem.TotalAmount)
                                {
                                    ImpgSezPartialMatchInvItem.TotalAmountMismatchFlag = 2;
                                }
                                if (ImpgSezPartialMatchInvItem.TotalTax != purchaseExistInvItem.TotalTax)
                                {
                                    ImpgSezPartialMatchInvItem.TotalTaxMismatchFlag = 2;
                                }
                            }
                            // The auto-filled record is added first and then its counterpart, the
                            // same pairing order as in the other groups.
                            ImpgSezPartialMatch.Add(ImpgSezPartialMatchInvItem);
                            // Counterparts found through different alternatives are appended the
                            // same way, and nothing records which alternative matched.
                            if (purchaseExistInvItem != null)
                            {
                                // Copies the period onto the shared purchase object, so a later
                                // pairing of the same row overwrites it.
                                purchaseExistInvItem.FilingPeriodInAnx2 = ImpgSezPartialMatchInvItem.FilingPeriod;
                                // A purchase row chosen by two auto-filled records appears twice
                                // in this collection, and the header below still counts only the
                                // auto-filled rows.
                                ImpgSezPartialMatch.Add(purchaseExistInvItem);
                            }
                        }
                    }

                    // In the probable group both lookup branches require an equal trimmed document
                    // number and an equal date, which the partial group allows to differ.
                    ProgressPanel.progressText = "Getting ImpgSez Probable Match Records...";
                    await Task.Delay(20);

                    // The collection is created before its records are looked up, so an exception
                    // in the long lookup below leaves it partly filled.
                    ImpgSezProbableMatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                    // Probable matches use flag 3 on both sides, with the same GSTIN filter and
                    // sort as the other groups.
                    var ImpgSezProbableMatchData = DataSourceAutoFillImpgSez
                            .Where(x => x.ReconcilationFlag == 3 && !string.IsNullOrEmpty(x.SupplierGstin))
                            .OrderBy(x => x.SupplierGstin)
                            .ThenBy(x => x.DocumentDate)
                            .ThenBy(x => x.DocumentNumber).ToList();
                    // ToList never returns null. An empty flag-3 group gives an empty collection
                    // and a Probable Match(0) header.
                    if (ImpgSezProbableMatchData != null)
                    {
                        // Each flag-3 record is looked up on its own, so two records with the same
                        // number and date can both pick the same purchase row.
                        foreach (var ImpgSezProbableMatchInvItem in ImpgSezProbableMatchData)
                        {
                            // Both branches overwrite this placeholder with the FirstOrDefault
                            // result, so the null test below sees only the lookup's outcome.
                            AnnualPurchaseRegisterInfo purchaseExistInvItem = new AnnualPurchaseRegisterInfo();
                            // The check box is read again here, after one more await. A change
                            // made during that yield applies to this group but not to the partial
                            // group already built, while within one group every record sees the
                            // same setting.
                            if (chkMatchWithRounding.IsChecked.Value)
                            {
                                // The GSTIN test is ORed with the document-type test. Since the
                                // counterpart must be type "I", any auto-filled record of type "I"
                                // passes this part whatever its GSTIN. Document number and date
                                // must be equal, and every amount must pass the same round, floor
                                // or within-1 tolerance used for partial matches.
                                purchaseExistInvItem = DataSourcePurchaseReg
                                .FirstOrDefault(x =>
                                x.ReconcilationFlag == 3 && x.DocumentType == "I"
                                && ((x.SupplierGstin.ToString().Trim().ToUpper() == ImpgSezProbableMatchInvItem.SupplierGstin.ToString().Trim().ToUpper()
                                    || x.DocumentType == ImpgSezProbableMatchInvItem.DocumentType)
                                && (x.DocumentNumber.ToString().Trim().ToUpper() == ImpgSezProbableMatchInvItem.DocumentNumber.ToString().Trim().ToUpper())
                                && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(ImpgSezProbableMatchInvItem?.TaxableValue ?? 0, 0) ||
                                    Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(ImpgSezProbableMatchInvItem?.TaxableValue ?? 0) ||
                                    Math.Abs((x?.TaxableValue ?? 0) - (ImpgSezProbableMatchInvItem.TaxableValue ?? 0)) <= 1)
                                && (x.DocumentDate == ImpgSezProbableMatchInvItem.DocumentDate)
                                && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(ImpgSezProbableMatchInvItem?.TotalTax ?? 0, 0) ||
                                    Math.Floor(x?.TotalTax ?? 0) == Math.Floor(ImpgSezProbableMatchInvItem?.TotalTax ?? 0) ||
                                    Math.Abs((x?.TotalTax ?? 0) - (ImpgSezProbableMatchInvItem.TotalTax ?? 0)) <= 1)
                                && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(ImpgSezProbableMatchInvItem?.Igst ?? 0, 0) ||
                                    Math.Floor(x?.Igst ?? 0) == Math.Floor(ImpgSezProbableMatchInvItem?.Igst ?? 0) ||
                                    Math.Abs((x?.Igst ?? 0) - (ImpgSezProbableMatchInvItem.Igst ?? 0)) <= 1)
                                && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(ImpgSezProbableMatchInvItem?.Cgst ?? 0, 0) ||
                                    Math.Floor(x?.Cgst ?? 0) == Math.Floor(ImpgSezProbableMatchInvItem?.Cgst ?? 0) ||
                                    Math.Abs((x?.Cgst ?? 0) - (ImpgSezProbableMatchInvItem.Cgst ?? 0)) <= 1)
                                && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(ImpgSezProbableMatchInvItem?.Sgst ?? 0, 0) ||
                                    Math.Floor(x?.Sgst ?? 0) == Math.Floor(ImpgSezProbableMatchInvItem?.Sgst ?? 0) ||
                                    Math.Abs((x?.Sgst ?? 0) - (ImpgSezProbableMatchInvItem.Sgst ?? 0)) <= 1)
                                && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(ImpgSezProbableMatchInvItem?.Cess ?? 0, 0) ||
                                    Math.Floor(x?.Cess ?? 0) == Math.Floor(ImpgSezProbableMatchInvItem?.Cess ?? 0) ||
                                    Math.Abs((x?.Cess ?? 0) - (ImpgSezProbableMatchInvItem.Cess ?? 0)) <= 1)));
                            }
                            else
                            {
                                // The exact branch compares all amounts for equality and, unlike
                                // the rounding branch, also requires supply type SEZWP or SEZWOP
                                // on the purchase row.
                                purchaseExistInvItem = DataSourcePurchaseReg
                                .FirstOrDefault(x =>
                                x.ReconcilationFlag == 3 && x.DocumentType == "I"
                                && ((x.SupplierGstin.ToString().Trim().ToUpper() == ImpgSezProbableMatchInvItem.SupplierGstin.ToString().Trim().ToUpper()
                                    || x.DocumentType == ImpgSezProbableMatchInvItem.DocumentType)
                                && (x.DocumentNumber.ToString().Trim().ToUpper() == ImpgSezProbableMatchInvItem.DocumentNumber.ToString().Trim().ToUpper())
                                && (x.TaxableValue == ImpgSezProbableMatchInvItem.TaxableValue)
                                && (x.DocumentDate == ImpgSezProbableMatchInvItem.DocumentDate)
                                && (x.TotalTax == ImpgSezProbableMatchInvItem.TotalTax)
                                && (x.Igst == ImpgSezProbableMatchInvItem.Igst)
                                && (x.Cgst == ImpgSezProbableMatchInvItem.Cgst)
                                && (x.Sgst == ImpgSezProbableMatchInvItem.Sgst)
                                && (x.Cess == ImpgSezProbableMatchInvItem.Cess)
                                && (x.TypeOfInwardSupply == "SEZWP" || x.TypeOfInwardSupply == "SEZWOP")));
                            }

                            // Flags are reset, then set from exact comparisons, as in the other
                            // groups.
                            ImpgSezProbableMatchInvItem.CessMismatchFlag = 0;
                            ImpgSezProbableMatchInvItem.CgstMismatchFlag = 0;
                            ImpgSezProbableMatchInvItem.DocumentDateMismatchFlag = 0;
                            ImpgSezProbableMatchInvItem.DocumentNumberMismatchFlag = 0;
                            ImpgSezProbableMatchInvItem.DocumentTypeMismatchFlag = 0;
                            ImpgSezProbableMatchInvItem.IgstMismatchFlag = 0;
                            ImpgSezProbableMatchInvItem.SgstMismatchFlag = 0;
                            ImpgSezProbableMatchInvItem.SupplierGstinMismatchFlag = 0;
                            ImpgSezProbableMatchInvItem.TaxableValueMismatchFlag = 0;
                            ImpgSezProbableMatchInvItem.TotalAmountMismatchFlag = 0;
                            ImpgSezProbableMatchInvItem.TotalTaxMismatchFlag = 0;
                            // As in the other groups, an unpaired record is kept and flagged 2 on
                            // every field.
                            if (purchaseExistInvItem == null)
                            {
                                ImpgSezProbableMatchInvItem.CessMismatchFlag = 2;
                                ImpgSezProbableMatchInvItem.CgstMismatchFlag = 2;
                                ImpgSezProbableMatchInvItem.DocumentDateMismatchFlag = 2;
                                ImpgSezProbableMatchInvItem.DocumentNumberMismatchFlag = 2;
                                ImpgSezProbableMatchInvItem.DocumentTypeMismatchFlag = 2;
                                ImpgSezProbableMatchInvItem.IgstMismatchFlag = 2;
                                ImpgSezProbableMatchInvItem.SgstMismatchFlag = 2;
                                ImpgSezProbableMatchInvItem.SupplierGstinMismatchFlag = 2;
                                ImpgSezProbableMatchInvItem.TaxableValueMismatchFlag = 2;
                                ImpgSezProbableMatchInvItem.TotalAmountMismatchFlag = 2;
                                ImpgSezProbableMatchInvItem.TotalTaxMismatchFlag = 2;
                            }
                            else
                            {
                                // A found counterpart matched on trimmed number and on date, so
                                // the number and date flags stay 0 here. Because the GSTIN test is
                                // ORed with the type test, a purchase row with another GSTIN but
                                // the same type can pair, and its GSTIN flag becomes 2.
                                if (ImpgSezProbableMatchInvItem.Cess != purchaseExistInvItem.Cess)
                                {
                                    ImpgSezProbableMatchInvItem.CessMismatchFlag = 2;
                                }
                                if (ImpgSezProbableMatchInvItem.Cgst != purchaseExistInvItem.Cgst)
                                {
                                    ImpgSezProbableMatchInvItem.CgstMismatchFlag = 2;
                                }
                                if (ImpgSezProbableMatchInvItem.DocumentDate != purchaseExistInvItem.DocumentDate)
                                {
                                    ImpgSezProbableMatchInvItem.DocumentDateMismatchFlag = 2;
                                }
                                if (ImpgSezProbableMatchInvItem.DocumentNumber.ToString().Trim().ToUpper() != purchaseExistInvItem.DocumentNumber.ToString().Trim().ToUpper())
                                {
                                    ImpgSezProbableMatchInvItem.DocumentNumberMismatchFlag = 2;
                                }
                                // The counterpart always has type "I", so this flag becomes 2 only
                                // when the GSTINs matched and the auto-filled record has another
                                // type.
                                if (ImpgSezProbableMatchInvItem.DocumentType != purchaseExistInvItem.DocumentType)
                                {
                                    ImpgSezProbableMatchInvItem.DocumentTypeMismatchFlag = 2;
                                }
                                if (ImpgSezProbableMatchInvItem.Igst != purchaseExistInvItem.Igst)
                                {
                                    ImpgSezProbableMatchInvItem.IgstMismatchFlag = 2;
                                }
                                if (ImpgSezProbableMatchInvItem.Sgst != purchaseExistInvItem.Sgst)
                                {
                                    ImpgSezProbableMatchInvItem.SgstMismatchFlag = 2;
                                }
                                if (ImpgSezProbableMatchInvItem.SupplierGstin.ToString().Trim().ToUpper() != purchaseExistInvItem.SupplierGstin.ToString().Trim().ToUpper())
                                {
                                    ImpgSezProbableMatchInvItem.SupplierGstinMismatchFlag = 2;
                                }
                                // With rounding off, every amount passed an exact test, so only
                                // the GSTIN, type and TotalAmount flags can be 2. With rounding
                                // on, an amount inside the tolerance, such as 250.30 against
                                // 250.70, is still flagged here.
                                if (ImpgSezProbableMatchInvItem.TaxableValue != purchaseExistInvItem.TaxableValue)
                                {
                                    ImpgSezProbableMatchInvItem.TaxableValueMismatchFlag = 2;
                                }
                                if (ImpgSezProbableMatchInvItem.TotalAmount != purchaseExistInvItem.TotalAmount)
                                {
                                    ImpgSezProbableMatchInvItem.TotalAmountMismatchFlag = 2;
                                }
                                if (ImpgSezProbableMatchInvItem.TotalTax != purchaseExistInvItem.TotalTax)
                                {
                                    ImpgSezProbableMatchInvItem.TotalTaxMismatchFlag = 2;
                                }
                            }
                            // The auto-filled record is added first, followed by its counterpart
                            // if one was found.
                            ImpgSezProbableMatch.Add(ImpgSezProbableMatchInvItem);
                            // The auto-filled record is added whether or not a counterpart was
                            // found, so every flag-3 record with a non-empty GSTIN appears exactly
                            // once as an auto-filled row.
                            if (purchaseExistInvItem != null)
                            {
                                // As in the other groups, the period is written onto the purchase
                                // row itself, so it stays on that object after this method
                                // returns.
                                purchaseExistInvItem.FilingPeriodInAnx2 = ImpgSezProbableMatchInvItem.FilingPeriod;
                                // A purchase row picked by several flag-3 records is appended once
                                // for each of them.
                                ImpgSezProbableMatch.Add(purchaseExistInvItem);
                            }
                        }
                    }
                }

                // Only rows with ViewMode "Auto Filled Data" are counted, so each pair counts
                // once. Rows whose GSTIN, taxable value and document number are all null are
                // excluded. For example, three auto-filled rows with two counterparts give a
                // header count of 3, not 5. When the collection is null, the ?. chain yields a
                // null count, which becomes 0.
                var ImpgSezExactMatchCount = this.ImpgSezExactMatch?.Where(x => x.ViewMode == "Auto Filled Data"
                            && !(x.SupplierGstin == null && x.TaxableValue == null && x.DocumentNumber == null))?.Count();
                // HasValue ? Value : 0 gives the same result as ?? 0. The count is nullable only
                // because of the ?. applied to the collection.
                int ImpgSezExactMatchInvoicesCount = ImpgSezExactMatchCount.HasValue ? ImpgSezExactMatchCount.Value : 0;
                // ViewMode is compared with ==, which is ordinal and case-sensitive. A row whose
                // ViewMode differs from "Auto Filled Data" in case or spacing is not counted.
                var ImpgSezMismatchCount = this.ImpgSezMismatch?.Where(x => x.ViewMode == "Auto Filled Data"
                            && !(x.SupplierGstin == null && x.TaxableValue == null && x.DocumentNumber == null))?.Count();
                int ImpgSezMismatchInvoicesCount = ImpgSezMismatchCount.HasValue ? ImpgSezMismatchCount.Value : 0;
                // Unpaired partial records are auto-filled rows, so they still count. A partial
                // group with four records and one counterpart reports 4.
                var ImpgSezPartialMatchCount = this.ImpgSezPartialMatch?.Where(x => x.ViewMode == "Auto Filled Data"
                            && !(x.SupplierGstin == null && x.TaxableValue == null && x.DocumentNumber == null))?.Count();
                int ImpgSezPartialMatchInvoicesCount = ImpgSezPartialMatchCount.HasValue ? ImpgSezPartialMatchCount.Value : 0;
                // Every auto-filled row added in the four paired groups has a non-empty GSTIN, so
                // the all-null exclusion never removes one of them. Each of these counts is the
                // number of that group's auto-filled rows whose ViewMode matches, paired or not.
                var ImpgSezProbableMatchCount = this.ImpgSezProbableMatch?.Where(x => x.ViewMode == "Auto Filled Data"
                            && !(x.SupplierGstin == null && x.TaxableValue == null && x.DocumentNumber == null))?.Count();
                int ImpgSezProbableMatchInvoicesCount = ImpgSezProbableMatchCount.HasValue ? ImpgSezProbableMatchCount.Value : 0;
                // The two one-sided lists have no ViewMode filter, so every row that is not
                // entirely blank is counted.
                var ImpgSezNotInGSTR2BCount = this.ImpgSezNotInGstr2B?.Where(x => !(x.SupplierGstin == null && x.TaxableValue == null && x.DocumentNumber == null))?.Count();
                // Every listed row counts here unless all three tested fields are null. Five
                // flag-6 purchase rows, one of them with GSTIN, taxable value and number all null,
                // give a count of 4.
                int ImpgSezNotInGSTR2BInvoicesCount = ImpgSezNotInGSTR2BCount.HasValue ? ImpgSezNotInGSTR2BCount.Value : 0;
                // A row with an empty GSTIN but a non-null document number still counts, because
                // the exclusion needs all three fields to be null.
                var ImpgSezNotInPRDataCount = this.ImpgSezNotInPurchaseRegister?.Where(x => !(x.SupplierGstin == null && x.TaxableValue == null && x.DocumentNumber == null))?.Count();
                int ImpgSezNotInPRDataInvoicesCount = ImpgSezNotInPRDataCount.HasValue ? ImpgSezNotInPRDataCount.Value : 0;

                // Headers have no space before the count, e.g. "Exact Match(3)".
                TabImpgSezExactMatchRecord.Header = $"Exact Match({ImpgSezExactMatchInvoicesCount})";
                // Headers are rewritten on every run that reaches this point, replacing any
                // earlier count. The order of the six writes does not change the values shown.
                TabImpgSezPartialMatchRecord.Header = $"Partial Match({ImpgSezPartialMatchInvoicesCount})";
                TabImpgSezProbableMatchRecord.Header = $"Probable Match({ImpgSezProbableMatchInvoicesCount})";
                TabImpgSezMismatchRecord.Header = $"Mismatch({ImpgSezMismatchInvoicesCount})";
                // This header reports flag-5 auto-filled rows, and the next one reports flag-6
                // purchase rows.
                TabImpgSezNotInPRData.Header = $"Not in Purchase Register({ImpgSezNotInPRDataInvoicesCount})";
                TabImpgSezNotInGSTR2B.Header = $"Not in GSTR-2B({ImpgSezNotInGSTR2BInvoicesCount})";
            }
            catch (Exception ex)
            {
                // Errors are logged through the progress panel instead of propagating, so callers
                // awaiting this method never see the exception.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
