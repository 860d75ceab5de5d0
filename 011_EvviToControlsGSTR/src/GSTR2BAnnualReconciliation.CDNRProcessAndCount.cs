/*
 * Sorts the CDNR rows of an annual GSTR-2B reconciliation into six lists, using the
 * ReconcilationFlag each row already carries. For four of the lists it pairs each GSTR-2B row with
 * a purchase-register row, marks the fields that differ on the GSTR-2B row, and at the end writes
 * row counts into six tab headers. Purchase-register rows flagged 6 go to CdnrNotInGstr2B.
 * Auto-filled CDNR rows flagged 1, 5, 4, 2 and 3 go to the exact, not-in-purchase-register,
 * mismatch, partial and probable lists. Before each stage the code sets ProgressPanel text and
 * awaits a short delay. The chkMatchWithRounding checkbox decides whether the partial and probable
 * lookups compare amounts exactly or with a tolerance of about one unit.
 */
#nullable disable
#pragma warning disable
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO.Compression;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Threading;
using EvviTo.Core;
using static EvviTo.Core.AnnualPurchaseRegisterModel;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR2BAnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// Reads chkMatchWithRounding and writes ProgressPanel and tab headers, which are WPF
        /// objects, so it must be awaited from the thread that owns those controls. It returns
        /// after all stages and header updates, or after the first exception. Lists assigned before
        /// that exception stay assigned.
        /// </summary>
        private async Task ProcessCDNRDataAndCount()
        {
            try
            {
                // When the purchase register is not loaded, CdnrNotInGstr2B is not replaced and
                // keeps whatever it held before, and the final count reads that older value.
                if ((this.DataSourcePurchaseReg != null))
                {
                    // Setting the text and then awaiting a 20 ms delay lets the dispatcher render
                    // the new progress text before the synchronous filtering below takes over the
                    // thread. The same pattern precedes every stage.
                    this.ProgressPanel.progressText = "Getting CDNR Records Not in GSTR2B...";
                    await Task.Delay(20);
                    // Takes purchase-register rows flagged 6 whose DocumentType is exactly "D" or
                    // "C", so invoices and any other type are left out. The non-short-circuit |
                    // gives the same result as || here, because both sides are plain string
                    // comparisons.
                    this.CdnrNotInGstr2B = new ObservableCollection<AnnualPurchaseRegisterInfo>(((System.Collections.Generic.IEnumerable<AnnualPurchaseRegisterInfo>)this.DataSourcePurchaseReg).Where<AnnualPurchaseRegisterInfo>((Func<AnnualPurchaseRegisterInfo, bool>)(pr => pr.ReconcilationFlag == (byte)6 && (pr.DocumentType == "D" | pr.DocumentType == "C"))).ToList<AnnualPurchaseRegisterInfo>());
                }

                // All five lists built from the auto-filled CDNR data are skipped together when it
                // is null. They then keep their earlier contents, and the counts below still read
                // them. The lookups inside this block also enumerate DataSourcePurchaseReg, so
                // both sources are expected to be loaded.
                if ((this.DataSourceAutoFillCDNR != null))
                {
                    this.ProgressPanel.progressText = "Getting CDNR Exact Match Records...";
                    await Task.Delay(20);
                    // A new collection is assigned, not cleared, so any view bound to the old
                    // instance must pick up the property change to show the new rows.
                    this.CdnrExactMatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                    // Exact-match candidates are rows flagged 1 with a non-empty GSTIN. They are
                    // sorted by GSTIN, then document date, then document number, and that order is
                    // the display order of the pairs. Null dates sort before any real date under
                    // the default nullable comparer.
                    var exactMatchRecords = ((System.Collections.Generic.IEnumerable<AnnualPurchaseRegisterInfo>)this.DataSourceAutoFillCDNR)
                        .Where<AnnualPurchaseRegisterInfo>(x => x.ReconcilationFlag == 1 && !string.IsNullOrEmpty(x.SupplierGstin))
                        .OrderBy<AnnualPurchaseRegisterInfo, string>(x => x.SupplierGstin)
                        .ThenBy<AnnualPurchaseRegisterInfo, DateTime?>(x => x.DocumentDate)
                        .ThenBy<AnnualPurchaseRegisterInfo, string>(x => x.DocumentNumber)
                        .ToList<AnnualPurchaseRegisterInfo>();

                    if (exactMatchRecords != null)
                    {
                        foreach (var CdnrExactMatchInvItem in exactMatchRecords)
                        {
                            // Finds the first purchase row flagged 1 with the same supplier GSTIN
                            // and document number (trimmed, case-insensitive) and the same
                            // document type, excluding type "I". Amounts are not compared here,
                            // because the flag already classes the pair as exact. If several
                            // purchase rows qualify, only the first one in DataSourcePurchaseReg
                            // order is used.
                            AnnualPurchaseRegisterInfo matchedPurchase = this.DataSourcePurchaseReg.FirstOrDefault<AnnualPurchaseRegisterInfo>(x => x.ReconcilationFlag == 1 && x.SupplierGstin.ToString().Trim().ToUpper() == CdnrExactMatchInvItem.SupplierGstin.ToString().Trim().ToUpper() && x.DocumentNumber.ToString().Trim().ToUpper() == CdnrExactMatchInvItem.DocumentNumber.ToString().Trim().ToUpper() && x.DocumentType == CdnrExactMatchInvItem.DocumentType && x.DocumentType != "I");
                            // The GSTR-2B row is added even when no purchase row is found, so the
                            // list holds pairs interleaved with unpaired GSTR-2B rows.
                            this.CdnrExactMatch.Add(CdnrExactMatchInvItem);
                            if (matchedPurchase != null)
                            {
                                // Copies the GSTR-2B row's FilingPeriod onto the purchase row, so
                                // the pair shows which return period the matching document came
                                // from. Nothing excludes a purchase row that was already paired,
                                // so the same purchase row can be stamped and added again by a
                                // later GSTR-2B row.
                                matchedPurchase.FilingPeriodInAnx2 = CdnrExactMatchInvItem.FilingPeriod;
                                this.CdnrExactMatch.Add(matchedPurchase);
                            }
                        }
                    }
                    this.ProgressPanel.progressText = "Getting CDNR Not in Purchase Register Records...";
                    await Task.Delay(20);
                    // Rows flagged 5 are taken as they are. There is no GSTIN filter, no sorting
                    // and no pairing, because these have no purchase-register counterpart to pair
                    // with.
                    this.CdnrNotInPurchaseRegister = new ObservableCollection<AnnualPurchaseRegisterInfo>(((System.Collections.Generic.IEnumerable<AnnualPurchaseRegisterInfo>)this.DataSourceAutoFillCDNR).Where<AnnualPurchaseRegisterInfo>((Func<AnnualPurchaseRegisterInfo, bool>)(x => x.ReconcilationFlag == 5)));
                    this.ProgressPanel.progressText = "Getting CDNR Mismatch Records...";
                    await Task.Delay(20);
                    this.CdnrMismatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                    // Mismatch candidates are rows flagged 4 with a non-empty GSTIN, in the same
                    // GSTIN, date, number order as the exact matches.
                    var mismatchRecords = ((System.Collections.Generic.IEnumerable<AnnualPurchaseRegisterInfo>)this.DataSourceAutoFillCDNR)
                        .Where<AnnualPurchaseRegisterInfo>(x => x.ReconcilationFlag == 4 && !string.IsNullOrEmpty(x.SupplierGstin))
                        .OrderBy<AnnualPurchaseRegisterInfo, string>(x => x.SupplierGstin)
                        .ThenBy<AnnualPurchaseRegisterInfo, DateTime?>(x => x.DocumentDate)
                        .ThenBy<AnnualPurchaseRegisterInfo, string>(x => x.DocumentNumber)
                        .ToList<AnnualPurchaseRegisterInfo>();
                    if (mismatchRecords != null)
                    {
                        foreach (var CdnrMismatchInvItem in mismatchRecords)
                        {
                            // Uses the same key as the exact lookup (GSTIN, number, type, not
                            // "I"), but on purchase rows flagged 4. Amounts and date are left out
                            // of the key so that the pair can be found even though those fields
                            // differ.
                            var matchedPurchase = this.DataSourcePurchaseReg.FirstOrDefault<AnnualPurchaseRegisterInfo>(x => x.ReconcilationFlag == 4 && x.SupplierGstin.ToString().Trim().ToUpper() == CdnrMismatchInvItem.SupplierGstin.ToString().Trim().ToUpper() && x.DocumentNumber.ToString().Trim().ToUpper() == CdnrMismatchInvItem.DocumentNumber.ToString().Trim().ToUpper() && x.DocumentType == CdnrMismatchInvItem.DocumentType && x.DocumentType != "I");
                            // Every mismatch flag is cleared first. The row objects come straight
                            // from DataSourceAutoFillCDNR and are reused across calls, so flags
                            // left from an earlier run would otherwise survive.
                            CdnrMismatchInvItem.CessMismatchFlag = (byte)0;
                            CdnrMismatchInvItem.CgstMismatchFlag = (byte)0;
                            CdnrMismatchInvItem.DocumentDateMismatchFlag = (byte)0;
                            CdnrMismatchInvItem.DocumentNumberMismatchFlag = (byte)0;
                            CdnrMismatchInvItem.DocumentTypeMismatchFlag = (byte)0;
                            CdnrMismatchInvItem.IgstMismatchFlag = (byte)0;
                            CdnrMismatchInvItem.SgstMismatchFlag = (byte)0;
                            CdnrMismatchInvItem.SupplierGstinMismatchFlag = (byte)0;
                            CdnrMismatchInvItem.TaxableValueMismatchFlag = (byte)0;
                            CdnrMismatchInvItem.TotalAmountMismatchFlag = (byte)0;
                            CdnrMismatchInvItem.TotalTaxMismatchFlag = (byte)0;


                            // With no counterpart, every field is flagged 2, so an unpaired
                            // mismatch row shows all eleven fields as differing.
                            if (matchedPurchase is null)
                            {
                                CdnrMismatchInvItem.CessMismatchFlag = (byte)2;
                                CdnrMismatchInvItem.CgstMismatchFlag = (byte)2;
                                CdnrMismatchInvItem.DocumentDateMismatchFlag = (byte)2;
                                CdnrMismatchInvItem.DocumentNumberMismatchFlag = (byte)2;
                                CdnrMismatchInvItem.DocumentTypeMismatchFlag = (byte)2;
                                CdnrMismatchInvItem.IgstMismatchFlag = (byte)2;
                                CdnrMismatchInvItem.SgstMismatchFlag = (byte)2;
                                CdnrMismatchInvItem.SupplierGstinMismatchFlag = (byte)2;
                                CdnrMismatchInvItem.TaxableValueMismatchFlag = (byte)2;
                                CdnrMismatchInvItem.TotalAmountMismatchFlag = (byte)2;
                                CdnrMismatchInvItem.TotalTaxMismatchFlag = (byte)2;
                            }
                            else
                            {
                                // Each field is compared exactly, with no rounding, and only the
                                // GSTR-2B row receives the flag; the purchase row's flags are left
                                // untouched. Nullable amounts compare equal when both are null,
                                // and unequal when only one side is null.
                                if (CdnrMismatchInvItem.Cess != matchedPurchase.Cess)
                                {
                                    CdnrMismatchInvItem.CessMismatchFlag = (byte)2;
                                }

                                if (CdnrMismatchInvItem.Cgst != matchedPurchase.Cgst)
                                {
                                    CdnrMismatchInvItem.CgstMismatchFlag = (byte)2;
                                }

                                // Dates are compared with full DateTime equality, so two dates on
                                // the same day with different time parts are flagged as different.
                                if (CdnrMismatchInvItem.DocumentDate != matchedPurchase.DocumentDate)
                                {
                                    CdnrMismatchInvItem.DocumentDateMismatchFlag = (byte)2;
                                }

                                // Number and GSTIN are compared trimmed and upper-cased, like the
                                // lookup key, so " cn-01" and "CN-01" are not flagged.
                                if (CdnrMismatchInvItem.DocumentNumber.ToString().Trim().ToUpper() != matchedPurchase.DocumentNumber.ToString().Trim().ToUpper())
                                {
                                    CdnrMismatchInvItem.DocumentNumberMismatchFlag = (byte)2;
                                }

                                if (CdnrMismatchInvItem.DocumentType != matchedPurchase.DocumentType)
                                {
                                    CdnrMismatchInvItem.DocumentTypeMismatchFlag = (byte)2;
                                }

                                if (CdnrMismatchInvItem.Igst != matchedPurchase.Igst)
                                {
                                    CdnrMismatchInvItem.IgstMismatchFlag = (byte)2;
                                }

                                if (CdnrMismatchInvItem.Sgst != matchedPurchase.Sgst)
                                {
                                    CdnrMismatchInvItem.SgstMismatchFlag = (byte)2;
                                }

                                if (CdnrMismatchInvItem.SupplierGstin.ToString().Trim().ToUpper() != matchedPurchase.SupplierGstin.ToString().Trim().ToUpper())
                                {
                                    CdnrMismatchInvItem.SupplierGstinMismatchFlag = (byte)2;
                                }

                                if (CdnrMismatchInvItem.TaxableValue != matchedPurchase.TaxableValue)
                                {
                                    CdnrMismatchInvItem.TaxableValueMismatchFlag = (byte)2;
                                }

                                if (CdnrMismatchInvItem.TotalAmount != matchedPurchase.TotalAmount)
                                {
                                    CdnrMismatchInvItem.TotalAmountMismatchFlag = (byte)2;
                                }

                                if (CdnrMismatchInvItem.TotalTax != matchedPurchase.TotalTax)
                                {
                                    CdnrMismatchInvItem.TotalTaxMismatchFlag = (byte)2;
                                }
                            }

                            // Same order as the exact list: the GSTR-2B row first, then its
                            // purchase row if one was found, with the filing period stamped onto
                            // the purchase row.
                            this.CdnrMismatch.Add(CdnrMismatchInvItem);
                            if (matchedPurchase != null)
                            {
                                matchedPurchase.FilingPeriodInAnx2 = CdnrMismatchInvItem.FilingPeriod;
                                this.CdnrMismatch.Add(matchedPurchase);
                            }
                        }
                    }

                    // Two amounts count as matching if any of three tests holds, with null treated
                    // as 0. The tests are: equal after rounding, equal integer floor, or within
                    // 1.0 of each other. For example, 100.4 and 100.6 round to 100 and 101 but
                    // both floor to 100, so they match. 99.9 and 100.8 fail the first two tests
                    // but differ by 0.9, so they match. 10 and 11.5 fail all three and do not
                    // match. Math.Round uses banker's rounding, so 2.5 rounds to 2.
                    Func<double?, double?, bool> isRoundedMatch = (first, second) =>
                        Math.Round(first ?? 0.0, 0) == Math.Round(second ?? 0.0, 0)
                        || Math.Floor(first ?? 0.0) == Math.Floor(second ?? 0.0)
                        || Math.Abs((first ?? 0.0) - (second ?? 0.0)) <= 1.0;

                    this.ProgressPanel.progressText = "Getting CDNR Partial Match Records...";
                    await Task.Delay(20);
                    this.CdnrPartialMatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                    // Partial candidates are rows flagged 2 with a non-empty GSTIN, sorted by
                    // GSTIN, date and number.
                    var partialMatchRecords = ((System.Collections.Generic.IEnumerable<AnnualPurchaseRegisterInfo>)this.DataSourceAutoFillCDNR)
                        .Where<AnnualPurchaseRegisterInfo>(x => x.ReconcilationFlag == 2 && !string.IsNullOrEmpty(x.SupplierGstin))
                        .OrderBy<AnnualPurchaseRegisterInfo, string>(x => x.SupplierGstin)
                        .ThenBy<AnnualPurchaseRegisterInfo, DateTime?>(x => x.DocumentDate)
                        .ThenBy<AnnualPurchaseRegisterInfo, string>(x => x.DocumentNumber)
                        .ToList<AnnualPurchaseRegisterInfo>();
                    if (partialMatchRecords != null)
                    {
                        foreach (var CdnrPartialMatchInvItem in partialMatchRecords)
                        {
                            // This placeholder is always replaced by one of the two FirstOrDefault
                            // calls below, so a failed lookup leaves purchasedata null, not an
                            // empty row.
                            var purchasedata = new AnnualPurchaseRegisterInfo();
                            // IsChecked is a nullable bool and .Value is read directly, so the
                            // checkbox must be in its checked or unchecked state; a null value
                            // throws and ends the run in the catch block.
                            bool? isChecked = this.chkMatchWithRounding.IsChecked;
                            if (isChecked.Value)
                            {
                                purchasedata = this.DataSourcePurchaseReg.FirstOrDefault<AnnualPurchaseRegisterInfo>(x =>
                                {
                                    // Candidates must be flagged 2, have the same GSTIN
                                    // upper-cased but not trimmed, and have the same document type
                                    // other than "I". Only then are the eight fields below tested.
                                    if (!(x.ReconcilationFlag == 2 && x.SupplierGstin.ToUpper() == CdnrPartialMatchInvItem.SupplierGstin.ToUpper() && x.DocumentType == CdnrPartialMatchInvItem.DocumentType && x.DocumentType != "I"))
                                    {
                                        return false;
                                    }
                                    // Number and date are always compared exactly. Only the six
                                    // amounts go through the rounding test in this branch.
                                    bool sameNumber = x.DocumentNumber.Trim().ToUpper() == CdnrPartialMatchInvItem.DocumentNumber.Trim().ToUpper();
                                    bool sameDate = x.DocumentDate == CdnrPartialMatchInvItem.DocumentDate;
                                    bool taxableValue = isRoundedMatch(x.TaxableValue, CdnrPartialMatchInvItem.TaxableValue);
                                    bool totalTax = isRoundedMatch(x.TotalTax, CdnrPartialMatchInvItem.TotalTax);
                                    bool igst = isRoundedMatch(x.Igst, CdnrPartialMatchInvItem.Igst);
                                    bool cess = isRoundedMatch(x.Cess, CdnrPartialMatchInvItem.Cess);
                                    bool cgst = isRoundedMatch(x.Cgst, CdnrPartialMatchInvItem.Cgst);
                                    bool sgst = isRoundedMatch(x.Sgst, CdnrPartialMatchInvItem.Sgst);
                                    // Each of the eight alternatives drops exactly one of the
                                    // eight fields, so a purchase row qualifies when at most one
                                    // field differs. Example: number, date and five amounts match
                                    // but Sgst differs, so the first alternative holds. If both
                                    // the number and Cgst differ, no alternative holds.
                                    return sameNumber && sameDate && taxableValue && totalTax && igst && cess && cgst
                                        || sameNumber && sameDate && taxableValue && totalTax && igst && cess && sgst
                                        || sameNumber && sameDate && taxableValue && totalTax && igst && cgst && sgst
                                        || sameNumber && sameDate && taxableValue && totalTax && cess && cgst && sgst
                                        || sameNumber && sameDate && taxableValue && igst && cess && cgst && sgst
                                        || sameNumber && sameDate && totalTax && igst && cess && cgst && sgst
                                        || sameNumber && taxableValue && totalTax && igst && cess && cgst && sgst
                                        || sameDate && taxableValue && totalTax && igst && cess && cgst && sgst;
                                });
                            }
                            else
                            {
                                // Same structure as the rounding branch, but every amount is
                                // compared exactly, so 100.40 and 100.41 count as different.
                                purchasedata = this.DataSourcePurchaseReg.FirstOrDefault<AnnualPurchaseRegisterInfo>(x =>
                                {
                                    // Same gate as the rounding branch: flag 2, the same GSTIN
                                    // upper-cased and untrimmed, the same type, and no "I".
                                    if (!(x.ReconcilationFlag == 2 && x.SupplierGstin.ToUpper() == CdnrPartialMatchInvItem.SupplierGstin.ToUpper() && x.DocumentType == CdnrPartialMatchInvItem.DocumentType && x.DocumentType != "I"))
                                    {
                                        return false;
                                    }
                                    bool sameNumber = x.DocumentNumber.Trim().ToUpper() == CdnrPartialMatchInvItem.DocumentNumber.Trim().ToUpper();
                                    bool sameDate = x.DocumentDate == CdnrPartialMatchInvItem.DocumentDate;
                                    bool taxableValue = x.TaxableValue == CdnrPartialMatchInvItem.TaxableValue;
                                    bool totalTax = x.TotalTax == CdnrPartialMatchInvItem.TotalTax;
                                    bool igst = x.Igst == CdnrPartialMatchInvItem.Igst;
                                    bool cess = x.Cess == CdnrPartialMatchInvItem.Cess;
                                    bool cgst = x.Cgst == CdnrPartialMatchInvItem.Cgst;
                                    bool sgst = x.Sgst == CdnrPartialMatchInvItem.Sgst;
                                    // The same at-most-one-difference rule applies, with exact
                                    // equality for every field.
                                    return sameNumber && sameDate && taxableValue && totalTax && igst && cess && cgst
                                        || sameNumber && sameDate && taxableValue && totalTax && igst && cess && sgst
                                        || sameNumber && sameDate && taxableValue && totalTax && igst && cgst && sgst
                                        || sameNumber && sameDate && taxableValue && totalTax && cess && cgst && sgst
                                        || sameNumber && sameDate && taxableValue && igst && cess && cgst && sgst
                                        || sameNumber && sameDate && totalTax && igst && cess && cgst && sgst
                                        || sameNumber && taxableValue && totalTax && igst && cess && cgst && sgst
                                        || sameDate && taxableValue && totalTax && igst && cess && cgst && sgst;
                                });
                            }
                            // Flags are cleared for the same reason as in the mismatch stage: the
                            // row objects carry results from earlier runs.
                            CdnrPartialMatchInvItem.CessMismatchFlag = (byte)0;
                            CdnrPartialMatchInvItem.CgstMismatchFlag = (byte)0;
                            CdnrPartialMatchInvItem.DocumentDateMismatchFlag = (byte)0;
                            CdnrPartialMatchInvItem.DocumentNumberMismatchFlag = (byte)0;
                            CdnrPartialMatchInvItem.DocumentTypeMismatchFlag = (byte)0;
                            CdnrPartialMatchInvItem.IgstMismatchFlag = (byte)0;
                            CdnrPartialMatchInvItem.SgstMismatchFlag = (byte)0;
                            CdnrPartialMatchInvItem.SupplierGstinMismatchFlag = (byte)0;
                            CdnrPartialMatchInvItem.TaxableValueMismatchFlag = (byte)0;
                            CdnrPartialMatchInvItem.TotalAmountMismatchFlag = (byte)0;
                            CdnrPartialMatchInvItem.TotalTaxMismatchFlag = (byte)0;

                            // An unpaired partial row gets all eleven fields flagged 2, just like
                            // an unpaired mismatch row.
                            if (purchasedata is null)
                            {
                                CdnrPartialMatchInvItem.CessMismatchFlag = (byte)2;
                                CdnrPartialMatchInvItem.CgstMismatchFlag = (byte)2;
                                CdnrPartialMatchInvItem.DocumentDateMismatchFlag = (byte)2;
                                CdnrPartialMatchInvItem.DocumentNumberMismatchFlag = (byte)2;
                                CdnrPartialMatchInvItem.DocumentTypeMismatchFlag = (byte)2;
                                CdnrPartialMatchInvItem.IgstMismatchFlag = (byte)2;
                                CdnrPartialMatchInvItem.SgstMismatchFlag = (byte)2;
                                CdnrPartialMatchInvItem.SupplierGstinMismatchFlag = (byte)2;
                                CdnrPartialMatchInvItem.TaxableValueMismatchFlag = (byte)2;
                                CdnrPartialMatchInvItem.TotalAmountMismatchFlag = (byte)2;
                                CdnrPartialMatchInvItem.TotalTaxMismatchFlag = (byte)2;
                            }
                            else
                            {
                                // These comparisons are exact even when the pair was found with
                                // rounding. A pair matched on 100.4 versus 100.6 still has that
                                // field flagged 2, so the small difference stays visible.
                                if (CdnrPartialMatchInvItem.Cess != purchasedata.Cess)
                                {
                                    CdnrPartialMatchInvItem.CessMismatchFlag = (byte)2;
                                }

                                if (CdnrPartialMatchInvItem.Cgst != purchasedata.Cgst)
                                {
                                    CdnrPartialMatchInvItem.CgstMismatchFlag = (byte)2;
                                }

                                if (CdnrPartialMatchInvItem.DocumentDate != purchasedata.DocumentDate)
                                {
                                    CdnrPartialMatchInvItem.DocumentDateMismatchFlag = (byte)2;
                                }

                                // The number check trims and upper-cases both sides here, while
                                // the lookup compared the trimmed value; so a pair found by the
                                // lookup is never flagged on case or spacing alone.
                                if (CdnrPartialMatchInvItem.DocumentNumber.ToString().Trim().ToUpper() != purchasedata.DocumentNumber.ToString().Trim().ToUpper())
                                {
                                    CdnrPartialMatchInvItem.DocumentNumberMismatchFlag = (byte)2;
                                }

                                if (CdnrPartialMatchInvItem.DocumentType != purchasedata.DocumentType)
                                {
                                    CdnrPartialMatchInvItem.DocumentTypeMismatchFlag = (byte)2;
                                }

                                if (CdnrPartialMatchInvItem.Igst != purchasedata.Igst)
                                {
                                    CdnrPartialMatchInvItem.IgstMismatchFlag = (byte)2;
                                }

                                if (CdnrPartialMatchInvItem.Sgst != purchasedata.Sgst)
                                {
                                    CdnrPartialMatchInvItem.SgstMismatchFlag = (byte)2;
                                }

                                if (CdnrPartialMatchInvItem.SupplierGstin.ToString().Trim().ToUpper() != purchasedata.SupplierGstin.ToString().Trim().ToUpper())
                                {
                                    CdnrPartialMatchInvItem.SupplierGstinMismatchFlag = (byte)2;
                                }

                                if (CdnrPartialMatchInvItem.TaxableValue != purchasedata.TaxableValue)
                                {
                                    CdnrPartialMatchInvItem.TaxableValueMismatchFlag = (byte)2;
                                }

                                // TotalAmount takes no part in any lookup, so it can be flagged on
                                // a pair that otherwise matched on every field.
                                if (CdnrPartialMatchInvItem.TotalAmount != purchasedata.TotalAmount)
                                {
                                    CdnrPartialMatchInvItem.TotalAmountMismatchFlag = (byte)2;
                                }

                                if (CdnrPartialMatchInvItem.TotalTax != purchasedata.TotalTax)
                                {
                                    CdnrPartialMatchInvItem.TotalTaxMismatchFlag = (byte)2;
                                }
                            }

                            // Appended as a GSTR-2B row followed by its purchase row when one was
                            // found, as in the lists above.
                            this.CdnrPartialMatch.Add(CdnrPartialMatchInvItem);
                            if (purchasedata != null)
                            {
                                purchasedata.FilingPeriodInAnx2 = CdnrPartialMatchInvItem.FilingPeriod;
                                this.CdnrPartialMatch.Add(purchasedata);
                            }
                        }
                    }

                    this.ProgressPanel.progressText = "Getting CDNR Probable Match Records...";
                    await Task.Delay(20);
                    this.CdnrProbableMatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                    // Probable candidates are rows flagged 3 with a non-empty GSTIN, sorted by
                    // GSTIN, date and number.
                    var probableMatchRecords = ((System.Collections.Generic.IEnumerable<AnnualPurchaseRegisterInfo>)this.DataSourceAutoFillCDNR)
                        .Where<AnnualPurchaseRegisterInfo>(x => x.ReconcilationFlag == 3 && !string.IsNullOrEmpty(x.SupplierGstin))
                        .OrderBy<AnnualPurchaseRegisterInfo, string>(x => x.SupplierGstin)
                        .ThenBy<AnnualPurchaseRegisterInfo, DateTime?>(x => x.DocumentDate)
                        .ThenBy<AnnualPurchaseRegisterInfo, string>(x => x.DocumentNumber)
                        .ToList<AnnualPurchaseRegisterInfo>();
                    if (probableMatchRecords != null)
                    {
                        foreach (var CdnrProbableMatchInvItem in probableMatchRecords)
                        {
                            var purchasedata = new AnnualPurchaseRegisterInfo();
                            // The same nullable read of the rounding checkbox as in the partial
                            // stage, so the same non-null precondition applies.
                            bool? isChecked = this.chkMatchWithRounding.IsChecked;
                            if (isChecked.Value)
                            {
                                // Candidates must be flagged 3 and not of type "I", and must match
                                // on either GSTIN or document type; the parentheses make that an
                                // OR inside the AND chain. After that, number and date must match
                                // exactly and all six amounts must pass the rounding test. Unlike
                                // the partial rule, no field may differ beyond the tolerance.
                                purchasedata = this.DataSourcePurchaseReg.FirstOrDefault<AnnualPurchaseRegisterInfo>(x => x.ReconcilationFlag == 3 && x.DocumentType != "I"
                                    && (x.SupplierGstin.ToString().Trim().ToUpper() == CdnrProbableMatchInvItem.SupplierGstin.ToString().Trim().ToUpper() || x.DocumentType == CdnrProbableMatchInvItem.DocumentType)
                                    && x.DocumentNumber.ToString().Trim().ToUpper() == CdnrProbableMatchInvItem.DocumentNumber.ToString().Trim().ToUpper()
                                    && isRoundedMatch(x.TaxableValue, CdnrProbableMatchInvItem.TaxableValue)
                                    && x.DocumentDate == CdnrProbableMatchInvItem.DocumentDate
                                    && isRoundedMatch(x.TotalTax, CdnrProbableMatchInvItem.TotalTax)
                                    && isRoundedMatch(x.Igst, CdnrProbableMatchInvItem.Igst)
                                    && isRoundedMatch(x.Cgst, CdnrProbableMatchInvItem.Cgst)
                                    && isRoundedMatch(x.Sgst, CdnrProbableMatchInvItem.Sgst)
                                    && isRoundedMatch(x.Cess, CdnrProbableMatchInvItem.Cess));
                            }
                            else
                            {
                                // Same conditions as the rounding branch, but every amount must be
                                // exactly equal, so a GSTIN or a type difference, not both, is the
                                // only slack allowed.
                                purchasedata = this.DataSourcePurchaseReg.FirstOrDefault<AnnualPurchaseRegisterInfo>(x => x.ReconcilationFlag == 3 && x.DocumentType != "I"
                                    && (x.SupplierGstin.ToString().Trim().ToUpper() == CdnrProbableMatchInvItem.SupplierGstin.ToString().Trim().ToUpper() || x.DocumentType == CdnrProbableMatchInvItem.DocumentType)
                                    && x.DocumentNumber.ToString().Trim().ToUpper() == CdnrProbableMatchInvItem.DocumentNumber.ToString().Trim().ToUpper()
                                    && x.TaxableValue == CdnrProbableMatchInvItem.TaxableValue
                                    && x.DocumentDate == CdnrProbableMatchInvItem.DocumentDate
                                    && x.TotalTax == CdnrProbableMatchInvItem.TotalTax
                                    && x.Igst == CdnrProbableMatchInvItem.Igst
                                    && x.Cgst == CdnrProbableMatchInvItem.Cgst
                                    && x.Sgst == CdnrProbableMatchInvItem.Sgst
                                    && x.Cess == CdnrProbableMatchInvItem.Cess);
                            }
                            // Flags are reset so that only this pass's comparison decides which
                            // fields show as different.
                            CdnrProbableMatchInvItem.CessMismatchFlag = (byte)0;
                            CdnrProbableMatchInvItem.CgstMismatchFlag = (byte)0;
                            CdnrProbableMatchInvItem.DocumentDateMismatchFlag = (byte)0;
                            CdnrProbableMatchInvItem.DocumentNumberMismatchFlag = (byte)0;
                            CdnrProbableMatchInvItem.DocumentTypeMismatchFlag = (byte)0;
                            CdnrProbableMatchInvItem.IgstMismatchFlag = (byte)0;
                            CdnrProbableMatchInvItem.SgstMismatchFlag = (byte)0;
                            CdnrProbableMatchInvItem.SupplierGstinMismatchFlag = (byte)0;
                            CdnrProbableMatchInvItem.TaxableValueMismatchFlag = (byte)0;
                            CdnrProbableMatchInvItem.TotalAmountMismatchFlag = (byte)0;
                            CdnrProbableMatchInvItem.TotalTaxMismatchFlag = (byte)0;

                            // With no qualifying purchase row, all eleven fields are flagged 2.
                            if (purchasedata is null)
                            {
                                CdnrProbableMatchInvItem.CessMismatchFlag = (byte)2;
                                CdnrProbableMatchInvItem.CgstMismatchFlag = (byte)2;
                                CdnrProbableMatchInvItem.DocumentDateMismatchFlag = (byte)2;
                                CdnrProbableMatchInvItem.DocumentNumberMismatchFlag = (byte)2;
                                CdnrProbableMatchInvItem.DocumentTypeMismatchFlag = (byte)2;
                                CdnrProbableMatchInvItem.IgstMismatchFlag = (byte)2;
                                CdnrProbableMatchInvItem.SgstMismatchFlag = (byte)2;
                                CdnrProbableMatchInvItem.SupplierGstinMismatchFlag = (byte)2;
                                CdnrProbableMatchInvItem.TaxableValueMismatchFlag = (byte)2;
                                CdnrProbableMatchInvItem.TotalAmountMismatchFlag = (byte)2;
                                CdnrProbableMatchInvItem.TotalTaxMismatchFlag = (byte)2;
                            }
                            else
                            {
                                if (CdnrProbableMatchInvItem.Cess != purchasedata.Cess)
                                {
                                    CdnrProbableMatchInvItem.CessMismatchFlag = (byte)2;
                                }

                                if (CdnrProbableMatchInvItem.Cgst != purchasedata.Cgst)
                                {
                                    CdnrProbableMatchInvItem.CgstMismatchFlag = (byte)2;
                                }

                                if (CdnrProbableMatchInvItem.DocumentDate != purchasedata.DocumentDate)
                                {
                                    CdnrProbableMatchInvItem.DocumentDateMismatchFlag = (byte)2;
                                }

                                if (CdnrProbableMatchInvItem.DocumentNumber.ToString().Trim().ToUpper() != purchasedata.DocumentNumber.ToString().Trim().ToUpper())
                                {
                                    CdnrProbableMatchInvItem.DocumentNumberMismatchFlag = (byte)2;
                                }

                                // Likewise, a pair found on GSTIN alone may differ in type and is
                                // flagged here.
                                if (CdnrProbableMatchInvItem.DocumentType != purchasedata.DocumentType)
                                {
                                    CdnrProbableMatchInvItem.DocumentTypeMismatchFlag = (byte)2;
                                }

                                if (CdnrProbableMatchInvItem.Igst != purchasedata.Igst)
                                {
                                    CdnrProbableMatchInvItem.IgstMismatchFlag = (byte)2;
                                }

                                if (CdnrProbableMatchInvItem.Sgst != purchasedata.Sgst)
                                {
                                    CdnrProbableMatchInvItem.SgstMismatchFlag = (byte)2;
                                }

                                // Because the lookup accepts a matching type in place of a
                                // matching GSTIN, a found pair can still differ in GSTIN, and this
                                // check flags it.
                                if (CdnrProbableMatchInvItem.SupplierGstin.ToString().Trim().ToUpper() != purchasedata.SupplierGstin.ToString().Trim().ToUpper())
                                {
                                    CdnrProbableMatchInvItem.SupplierGstinMismatchFlag = (byte)2;
                                }

                                if (CdnrProbableMatchInvItem.TaxableValue != purchasedata.TaxableValue)
                                {
                                    CdnrProbableMatchInvItem.TaxableValueMismatchFlag = (byte)2;
                                }

                                if (CdnrProbableMatchInvItem.TotalAmount != purchasedata.TotalAmount)
                                {
                                    CdnrProbableMatchInvItem.TotalAmountMismatchFlag = (byte)2;
                                }

                                if (CdnrProbableMatchInvItem.TotalTax != purchasedata.TotalTax)
                                {
                                    CdnrProbableMatchInvItem.TotalTaxMismatchFlag = (byte)2;
                                }
                            }

                            // Appended in GSTR-2B-then-purchase order, with the filing period
                            // stamped onto the purchase row.
                            this.CdnrProbableMatch.Add(CdnrProbableMatchInvItem);
                            if (purchasedata != null)
                            {
                                purchasedata.FilingPeriodInAnx2 = CdnrProbableMatchInvItem.FilingPeriod;
                                this.CdnrProbableMatch.Add(purchasedata);
                            }
                        }
                    }
                }

                // A row counts only if it has a GSTIN, a taxable value or a document number, so
                // rows that are empty in all three fields add nothing to any header.
                Func<AnnualPurchaseRegisterInfo, bool> hasContent = x => x.SupplierGstin != null || x.TaxableValue.HasValue || x.DocumentNumber != null;
                // In the four paired lists, only rows whose ViewMode is "Auto Filled Data" are
                // counted. A purchase row in a pair adds to the count only if it carries that same
                // ViewMode. A null list gives 0 through ?? instead of throwing.
                int exactMatchCount = this.CdnrExactMatch?.Where<AnnualPurchaseRegisterInfo>(x => x.ViewMode == "Auto Filled Data" && hasContent(x)).Count<AnnualPurchaseRegisterInfo>() ?? 0;
                int mismatchCount = this.CdnrMismatch?.Where<AnnualPurchaseRegisterInfo>(x => x.ViewMode == "Auto Filled Data" && hasContent(x)).Count<AnnualPurchaseRegisterInfo>() ?? 0;
                int partialMatchCount = this.CdnrPartialMatch?.Where<AnnualPurchaseRegisterInfo>(x => x.ViewMode == "Auto Filled Data" && hasContent(x)).Count<AnnualPurchaseRegisterInfo>() ?? 0;
                int probableMatchCount = this.CdnrProbableMatch?.Where<AnnualPurchaseRegisterInfo>(x => x.ViewMode == "Auto Filled Data" && hasContent(x)).Count<AnnualPurchaseRegisterInfo>() ?? 0;
                // The two unpaired lists have no ViewMode filter; every row with content is
                // counted, and a null list gives 0.
                int notInGstr2BCount = this.CdnrNotInGstr2B?.Where<AnnualPurchaseRegisterInfo>(hasContent).Count<AnnualPurchaseRegisterInfo>() ?? 0;
                int notInPurchaseRegisterCount = this.CdnrNotInPurchaseRegister?.Where<AnnualPurchaseRegisterInfo>(hasContent).Count<AnnualPurchaseRegisterInfo>() ?? 0;
                // Header text is the tab label followed by the count in parentheses, such as
                // "Exact Match(12)". These assignments run only if every earlier stage finished
                // without throwing.
                this.TabCdnrExactMatchRecord.Header = (object)string.Format("Exact Match({0})", (object)exactMatchCount);
                this.TabCdnrPartialMatchRecord.Header = (object)string.Format("Partial Match({0})", (object)partialMatchCount);
                this.TabCdnrProbableMatchRecord.Header = (object)string.Format("Probable Match({0})", (object)probableMatchCount);
                this.TabCdnrMismatchRecord.Header = (object)string.Format("Mismatch({0})", (object)mismatchCount);
                this.TabCdnrNotInPRData.Header = (object)string.Format("Not in Purchase Register({0})", (object)notInPurchaseRegisterCount);
                this.TabCdnrNotInGSTR2B.Header = (object)string.Format("Not in GSTR-2B({0})", (object)notInGstr2BCount);
            }
            catch (Exception ex)
            {
                // Any exception from any stage, including a null source list or an unset checkbox,
                // is handed to Logger.DBError along with ProgressPanel. It is not rethrown, so the
                // awaiting caller sees a completed task.
                Logger.DBError(ex, this.ProgressPanel);
            }
        }
    }
}
