/*
 * Sorts CDNRA rows from GSTR-2B and the purchase register into tab lists by ReconcilationFlag,
 * pairs GSTR-2B rows with register rows where possible, and writes each group's count into its tab
 * header. Flag 5 and flag 6 rows are listed without pairing. For flags 1 to 4, each GSTR-2B row
 * searches the register for the first row with the same flag. The rules differ by group, and
 * chkMatchWithRounding widens them to about a rupee. Paired rows get per-field flags of 0 or 2 and
 * follow their GSTR-2B row. Each run replaces the lists whose source is loaded.
 */
using Syncfusion.XlsIO;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using System.Data;
using System.Linq;
using System.Collections.ObjectModel;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using Syncfusion.Data;
using static EvviTo.API.GSTR1API;
using static EvviTo.Core.AnnualPurchaseRegisterModel;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2BAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR2BAnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// Method to get CDNRA data not in GSTR2B and Count
        /// </summary>
        /// <returns></returns>
        private async Task ProcessCDNRADataAndCount()
        {
            // Every step sits in one try block. A failure in any query therefore abandons the
            // groups that follow and the header update at the end.
            try
            {
                // When the register source is null, the Not in GSTR-2B collections are left as
                // they were from any previous run.
                if (DataSourcePurchaseReg != null)
                {
                    ProgressPanel.progressText = "Getting CDNRA Records Not in GSTR2B...";
                    // The short delay yields to the dispatcher so the new progress text is painted
                    // before the next, possibly long, query runs.
                    await Task.Delay(20);

                    // Get CDNRA not in gstr2b record
                    CdnraNotInGstr2B = new ObservableCollection<AnnualPurchaseRegisterInfo>();

                    // Get CDNR not in gstr2b record
                    ProgressPanel.progressText = "Getting CDNR Records Not in GSTR2B...";
                    await Task.Delay(20);
                    // Register rows flagged 6 are counted as missing from GSTR-2B. Only debit
                    // notes ("D") and credit notes ("C") are taken here, so invoices are kept out
                    // of this tab.
                    CdnrNotInGstr2B = new ObservableCollection<AnnualPurchaseRegisterInfo>(DataSourcePurchaseReg.Where(pr => pr.ReconcilationFlag == 6 && (pr.DocumentType == "D" || pr.DocumentType == "C")).ToList());
                }

                // This block also reads DataSourcePurchaseReg in every pairing search. The
                // register is therefore expected to be loaded whenever the GSTR-2B CDNRA source
                // is.
                if (DataSourceAutoFillCDNRA != null)
                {
                    ProgressPanel.progressText = "Getting CDNRA Exact Match Records...";
                    await Task.Delay(20);

                    // Get CDNRA exact matched record
                    CdnraExactMatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();

                    //Get CDNRA exact matched record
                    var CdnraExactMatchRecord = DataSourceAutoFillCDNRA.Where(x => x.ReconcilationFlag == 1 && !string.IsNullOrEmpty(x.SupplierGstin)).OrderBy(x => x.SupplierGstin).ThenBy(x => x.DocumentDate).ThenBy(x => x.DocumentNumber).ToList();
                    // ToList never returns null, so this block always runs. An empty list simply
                    // adds nothing.
                    if (CdnraExactMatchRecord != null)
                    {
                        // Rows arrive in GSTIN, then date, then number order, and the list keeps
                        // that order, so each GSTR-2B row and its register partner appear together
                        // in sorted position. The pairing search requires flag 1, the same
                        // trimmed, upper-cased GSTIN and number, and the same document type other
                        // than "I". Dates and amounts are not compared.
                        foreach (var CdnraExactMatchInvItem in CdnraExactMatchRecord)
                        {
                            // FirstOrDefault pairs only the first qualifying register row. If
                            // several rows qualify, any later duplicates stay unpaired here.
                            var matchRecord = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag == 1 && x.SupplierGstin.ToString().Trim().ToUpper() == (CdnraExactMatchInvItem.SupplierGstin.ToString().Trim().ToUpper())
                                                       && x.DocumentNumber.ToString().Trim().ToUpper() == (CdnraExactMatchInvItem.DocumentNumber.ToString().Trim().ToUpper()) && x.DocumentType == CdnraExactMatchInvItem.DocumentType && x.DocumentType != "I");
                            // The GSTR-2B row is added first and its paired register row is added
                            // directly after it, so the grid shows each pair on adjacent lines.
                            // The count at the end depends on this mix of sources in one list.
                            CdnraExactMatch.Add(CdnraExactMatchInvItem);
                            // Nothing marks a register row as taken. If two GSTR-2B rows share a
                            // GSTIN, number and type, both pair with the same register row, and
                            // that row appears in the list twice.
                            if (matchRecord != null)
                            {
                                // The register row records the filing period of the GSTR-2B row it
                                // matched, so that period can be shown beside it.
                                matchRecord.FilingPeriodInAnx2 = CdnraExactMatchInvItem.FilingPeriod;
                                CdnraExactMatch.Add(matchRecord);
                            }
                        }
                    }


                    // Flag 5 rows are copied as they come, with no sorting, pairing or flag reset.
                    // The list keeps the source order, and any mismatch flags the rows already
                    // carry are kept.
                    ProgressPanel.progressText = "Getting CDNRA Not in Purchase Register Records...";
                    await Task.Delay(20);

                    // Get CDNRA not in purchaser register record
                    CdnraNotInPurchaseRegister = new ObservableCollection<AnnualPurchaseRegisterInfo>(DataSourceAutoFillCDNRA.Where(x => x.ReconcilationFlag == 5).ToList());


                    ProgressPanel.progressText = "Getting CDNRA Mismatch Records...";
                    await Task.Delay(20);

                    // Get CDNRA mismatch record
                    CdnraMismatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();

                    // Get CDNRA mismatch record
                    var cdnraMismatchRecord = DataSourceAutoFillCDNRA.Where(x => x.ReconcilationFlag == 4 && !string.IsNullOrEmpty(x.SupplierGstin)).OrderBy(x => x.SupplierGstin).ThenBy(x => x.DocumentDate).ThenBy(x => x.DocumentNumber).ToList();
                    if (cdnraMismatchRecord != null)
                    {
                        // The mismatch pairing key is the same as the exact-match key but uses
                        // flag 4. The comparisons below then mark which fields actually differ.
                        foreach (var CdnraMismatchInvItem in cdnraMismatchRecord)
                        {
                            var matchRecord = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag == 4 && x.SupplierGstin.ToString().Trim().ToUpper() == (CdnraMismatchInvItem.SupplierGstin.ToString().Trim().ToUpper())
                                                       && x.DocumentNumber.ToString().Trim().ToUpper() == (CdnraMismatchInvItem.DocumentNumber.ToString().Trim().ToUpper()) && x.DocumentType == CdnraMismatchInvItem.DocumentType && x.DocumentType != "I");
                            // Flags are cleared to 0 before comparing, because the same items are
                            // re-examined on every run. A flag left at 2 from an earlier run would
                            // otherwise keep highlighting a field that now agrees.
                            CdnraMismatchInvItem.CessMismatchFlag = 0;
                            CdnraMismatchInvItem.CgstMismatchFlag = 0;
                            CdnraMismatchInvItem.DocumentDateMismatchFlag = 0;
                            CdnraMismatchInvItem.DocumentNumberMismatchFlag = 0;
                            CdnraMismatchInvItem.DocumentTypeMismatchFlag = 0;
                            CdnraMismatchInvItem.IgstMismatchFlag = 0;
                            CdnraMismatchInvItem.SgstMismatchFlag = 0;
                            CdnraMismatchInvItem.SupplierGstinMismatchFlag = 0;
                            CdnraMismatchInvItem.TaxableValueMismatchFlag = 0;
                            CdnraMismatchInvItem.TotalAmountMismatchFlag = 0;
                            CdnraMismatchInvItem.TotalTaxMismatchFlag = 0;
                            // When no register row pairs with this item, every field is flagged as
                            // 2, so the whole row is shown as differing.
                            if (matchRecord == null)
                            {
                                CdnraMismatchInvItem.CessMismatchFlag = 2;
                                CdnraMismatchInvItem.CgstMismatchFlag = 2;
                                CdnraMismatchInvItem.DocumentDateMismatchFlag = 2;
                                CdnraMismatchInvItem.DocumentNumberMismatchFlag = 2;
                                CdnraMismatchInvItem.DocumentTypeMismatchFlag = 2;
                                CdnraMismatchInvItem.IgstMismatchFlag = 2;
                                CdnraMismatchInvItem.SgstMismatchFlag = 2;
                                CdnraMismatchInvItem.SupplierGstinMismatchFlag = 2;
                                CdnraMismatchInvItem.TaxableValueMismatchFlag = 2;
                                CdnraMismatchInvItem.TotalAmountMismatchFlag = 2;
                                CdnraMismatchInvItem.TotalTaxMismatchFlag = 2;
                            }
                            else
                            {
                                // The amounts are nullable, as the ?? 0 in the matching code
                                // shows, and != treats null as unequal to 0. A blank Cess against
                                // a Cess of 0 is therefore flagged here.
                                if (CdnraMismatchInvItem.Cess != matchRecord.Cess)
                                {
                                    CdnraMismatchInvItem.CessMismatchFlag = 2;
                                }
                                if (CdnraMismatchInvItem.Cgst != matchRecord.Cgst)
                                {
                                    CdnraMismatchInvItem.CgstMismatchFlag = 2;
                                }
                                if (CdnraMismatchInvItem.DocumentDate != matchRecord.DocumentDate)
                                {
                                    CdnraMismatchInvItem.DocumentDateMismatchFlag = 2;
                                }
                                // Document numbers and GSTINs are compared trimmed and
                                // upper-cased, so differences only in case or surrounding spaces
                                // are not flagged. Dates, types and amounts are compared exactly,
                                // with no rounding tolerance.
                                if (CdnraMismatchInvItem.DocumentNumber.ToString().Trim().ToUpper() != (matchRecord.DocumentNumber.ToString().Trim().ToUpper()))
                                {
                                    CdnraMismatchInvItem.DocumentNumberMismatchFlag = 2;
                                }
                                // When the row is paired, this test cannot fire, because the
                                // pairing key already required equal types. The number and GSTIN
                                // tests likewise stay at 0 for a paired row, so for a paired
                                // mismatch only the date and amount flags can become 2.
                                if (CdnraMismatchInvItem.DocumentType != matchRecord.DocumentType)
                                {
                                    CdnraMismatchInvItem.DocumentTypeMismatchFlag = 2;
                                }
                                if (CdnraMismatchInvItem.Igst != matchRecord.Igst)
                                {
                                    CdnraMismatchInvItem.IgstMismatchFlag = 2;
                                }
                                if (CdnraMismatchInvItem.Sgst != matchRecord.Sgst)
                                {
                                    CdnraMismatchInvItem.SgstMismatchFlag = 2;
                                }
                                if (CdnraMismatchInvItem.SupplierGstin.ToString().Trim().ToUpper() != (matchRecord.SupplierGstin.ToString().Trim().ToUpper()))
                                {
                                    CdnraMismatchInvItem.SupplierGstinMismatchFlag = 2;
                                }
                                if (CdnraMismatchInvItem.TaxableValue != matchRecord.TaxableValue)
                                {
                                    CdnraMismatchInvItem.TaxableValueMismatchFlag = 2;
                                }
                                // TotalAmount is not part of any pairing key, so it can be flagged
                                // even when every other field agrees.
                                if (CdnraMismatchInvItem.TotalAmount != matchRecord.TotalAmount)
                                {
                                    CdnraMismatchInvItem.TotalAmountMismatchFlag = 2;
                                }
                                if (CdnraMismatchInvItem.TotalTax != matchRecord.TotalTax)
                                {
                                    CdnraMismatchInvItem.TotalTaxMismatchFlag = 2;
                                }
                            }
                            // Unpaired rows are still listed, on their own and with every flag at
                            // 2, so the Mismatch tab shows them beside the paired ones.
                            CdnraMismatch.Add(CdnraMismatchInvItem);
                            if (matchRecord != null)
                            {
                                // This sets the period on the shared register object, so the value
                                // stays on that object after this method and appears in any other
                                // list that holds it.
                                matchRecord.FilingPeriodInAnx2 = CdnraMismatchInvItem.FilingPeriod;
                                CdnraMismatch.Add(matchRecord);
                            }
                        }
                    }

                    ProgressPanel.progressText = "Getting CDNRA Partial Match Records...";
                    await Task.Delay(20);
                    // Get CDNRA partial match record
                    CdnraPartialMatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();

                    // Get CDNRA partial match record
                    var cdnraPartialMatchRecord = DataSourceAutoFillCDNRA.Where(x => x.ReconcilationFlag == 2 && !string.IsNullOrEmpty(x.SupplierGstin)).OrderBy(x => x.SupplierGstin).ThenBy(x => x.DocumentDate).ThenBy(x => x.DocumentNumber).ToList();
                    if (cdnraPartialMatchRecord != null)
                    {
                        // In the fifth rounding alternative, TaxableValue is tested without the ±1
                        // fallback: the register value, rounded, must equal the GSTR-2B value
                        // either rounded or floored. The test is not symmetric. Register 99.60
                        // against GSTR-2B 100.90 passes (100 against floor 100) with a gap of
                        // 1.30. Register 100.60 against 99.70 fails (101 against 100 and 99) with
                        // a gap of only 0.90.
                        foreach (var CdnraPartialMatchInvItem in cdnraPartialMatchRecord)
                        {
                            // This instance is always replaced by the FirstOrDefault result below,
                            // so matchRecord is null whenever no register row qualifies.
                            AnnualPurchaseRegisterInfo matchRecord = new AnnualPurchaseRegisterInfo();
                            // With rounding on, a tax amount counts as equal when the two values
                            // round to the same whole number, share the same whole-number floor,
                            // or differ by at most 1. For example, 100.40 and 100.60 round to 100
                            // and 101 but share floor 100, so they match. 99.90 and 100.80 share
                            // neither but differ by 0.90, so they also match. A null amount on
                            // either side is read as 0.
                            if (chkMatchWithRounding.IsChecked.Value)
                            {
                                // GSTIN (case-insensitive) and document type must always agree.
                                // Beyond that, any one of seven alternatives is enough. The first
                                // four require number and date and leave out one of Sgst, Cgst,
                                // Cess or Igst. The fifth requires number and date and leaves out
                                // TotalTax. The sixth leaves out the date, and the seventh leaves
                                // out the document number. This lets exactly one field disagree
                                // beyond the rounding tolerance.
                                matchRecord = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag == 2 && x.SupplierGstin.ToUpper() == CdnraPartialMatchInvItem.SupplierGstin.ToUpper()
                                                                         && x.DocumentType == CdnraPartialMatchInvItem.DocumentType && x.DocumentType != "I" &&
                                                                         (
                                                                          ((x.DocumentNumber.Trim().ToUpper() == CdnraPartialMatchInvItem.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == CdnraPartialMatchInvItem.DocumentDate) && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.TaxableValue ?? 0, 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.TaxableValue ?? 0) || Math.Abs((x?.TaxableValue ?? 0) - (CdnraPartialMatchInvItem.TaxableValue ?? 0)) <= 1) && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.TotalTax ?? 0) || Math.Abs((x?.TotalTax ?? 0) - (CdnraPartialMatchInvItem.TotalTax ?? 0)) <= 1) && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Igst ?? 0) || Math.Abs((x?.Igst ?? 0) - (CdnraPartialMatchInvItem.Igst ?? 0)) <= 1) && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Cess ?? 0) || Math.Abs((x?.Cess ?? 0) - (CdnraPartialMatchInvItem.Cess ?? 0)) <= 1) && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Cgst ?? 0) || Math.Abs((x?.Cgst ?? 0) - (CdnraPartialMatchInvItem.Cgst ?? 0)) <= 1))
                                                                          ||
                                                                          ((x.DocumentNumber.Trim().ToUpper() == CdnraPartialMatchInvItem.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == CdnraPartialMatchInvItem.DocumentDate) && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.TaxableValue ?? 0, 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.TaxableValue ?? 0) || Math.Abs((x?.TaxableValue ?? 0) - (CdnraPartialMatchInvItem.TaxableValue ?? 0)) <= 1) && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.TotalTax ?? 0) || Math.Abs((x?.TotalTax ?? 0) - (CdnraPartialMatchInvItem.TotalTax ?? 0)) <= 1) && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Igst ?? 0) || Math.Abs((x?.Igst ?? 0) - (CdnraPartialMatchInvItem.Igst ?? 0)) <= 1) && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Cess ?? 0) || Math.Abs((x?.Cess ?? 0) - (CdnraPartialMatchInvItem.Cess ?? 0)) <= 1) && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Sgst ?? 0) || Math.Abs((x?.Sgst ?? 0) - (CdnraPartialMatchInvItem.Sgst ?? 0)) <= 1))
                                                                          ||
                                                                          ((x.DocumentNumber.Trim().ToUpper() == CdnraPartialMatchInvItem.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == CdnraPartialMatchInvItem.DocumentDate) && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.TaxableValue ?? 0, 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.TaxableValue ?? 0) || Math.Abs((x?.TaxableValue ?? 0) - (CdnraPartialMatchInvItem.TaxableValue ?? 0)) <= 1) && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.TotalTax ?? 0) || Math.Abs((x?.TotalTax ?? 0) - (CdnraPartialMatchInvItem.TotalTax ?? 0)) <= 1) && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Igst ?? 0) || Math.Abs((x?.Igst ?? 0) - (CdnraPartialMatchInvItem.Igst ?? 0)) <= 1) && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Cgst ?? 0) || Math.Abs((x?.Cgst ?? 0) - (CdnraPartialMatchInvItem.Cgst ?? 0)) <= 1) && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Sgst ?? 0) || Math.Abs((x?.Sgst ?? 0) - (CdnraPartialMatchInvItem.Sgst ?? 0)) <= 1))
                                                                          ||
                                                                          ((x.DocumentNumber.Trim().ToUpper() == CdnraPartialMatchInvItem.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == CdnraPartialMatchInvItem.DocumentDate) && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.TaxableValue ?? 0, 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.TaxableValue ?? 0) || Math.Abs((x?.TaxableValue ?? 0) - (CdnraPartialMatchInvItem.TaxableValue ?? 0)) <= 1) && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.TotalTax ?? 0) || Math.Abs((x?.TotalTax ?? 0) - (CdnraPartialMatchInvItem.TotalTax ?? 0)) <= 1) && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Cess ?? 0) || Math.Abs((x?.Cess ?? 0) - (CdnraPartialMatchInvItem.Cess ?? 0)) <= 1) && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Cgst ?? 0) || Math.Abs((x?.Cgst ?? 0) - (CdnraPartialMatchInvItem.Cgst ?? 0)) <= 1) && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Sgst ?? 0) || Math.Abs((x?.Sgst ?? 0) - (CdnraPartialMatchInvItem.Sgst ?? 0)) <= 1))
                                                                          ||
                                                                          ((x.DocumentNumber.Trim().ToUpper() == CdnraPartialMatchInvItem.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == CdnraPartialMatchInvItem.DocumentDate) && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.TaxableValue ?? 0, 0) || Math.Round(x?.TaxableValue ?? 0, 0) == Math.Floor(CdnraPartialMatchInvItem?.TaxableValue ?? 0)) && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Igst ?? 0) || Math.Abs((x?.Igst ?? 0) - (CdnraPartialMatchInvItem.Igst ?? 0)) <= 1) && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Cess ?? 0) || Math.Abs((x?.Cess ?? 0) - (CdnraPartialMatchInvItem.Cess ?? 0)) <= 1) && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Cgst ?? 0) || Math.Abs((x?.Cgst ?? 0) - (CdnraPartialMatchInvItem.Cgst ?? 0)) <= 1) && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Sgst ?? 0) || Math.Abs((x?.Sgst ?? 0) - (CdnraPartialMatchInvItem.Sgst ?? 0)) <= 1))
                                                                          ||
                                                                          ((x.DocumentNumber.Trim().ToUpper() == CdnraPartialMatchInvItem.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == CdnraPartialMatchInvItem.DocumentDate) && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.TotalTax ?? 0) || Math.Abs((x?.TotalTax ?? 0) - (CdnraPartialMatchInvItem.TotalTax ?? 0)) <= 1) && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Igst ?? 0) || Math.Abs((x?.Igst ?? 0) - (CdnraPartialMatchInvItem.Igst ?? 0)) <= 1) && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Cess ?? 0) || Math.Abs((x?.Cess ?? 0) - (CdnraPartialMatchInvItem.Cess ?? 0)) <= 1) && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Cgst ?? 0) || Math.Abs((x?.Cgst ?? 0) - (CdnraPartialMatchInvItem.Cgst ?? 0)) <= 1) && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Sgst ?? 0) || Math.Abs((x?.Sgst ?? 0) - (CdnraPartialMatchInvItem.Sgst ?? 0)) <= 1))
                                                                          ||
                                                                          ((x.DocumentNumber.Trim().ToUpper() == CdnraPartialMatchInvItem.DocumentNumber.Trim().ToUpper()) && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.TaxableValue ?? 0, 0) || Math.Round(x?.TaxableValue ?? 0, 0) == Math.Floor(CdnraPartialMatchInvItem?.TaxableValue ?? 0) || Math.Abs((x?.TaxableValue ?? 0) - (CdnraPartialMatchInvItem.TaxableValue ?? 0)) <= 1) && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.TotalTax ?? 0) || Math.Abs((x?.TotalTax ?? 0) - (CdnraPartialMatchInvItem.TotalTax ?? 0)) <= 1) && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Igst ?? 0) || Math.Abs((x?.Igst ?? 0) - (CdnraPartialMatchInvItem.Igst ?? 0)) <= 1) && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Cess ?? 0) || Math.Abs((x?.Cess ?? 0) - (CdnraPartialMatchInvItem.Cess ?? 0)) <= 1) && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Cgst ?? 0) || Math.Abs((x?.Cgst ?? 0) - (CdnraPartialMatchInvItem.Cgst ?? 0)) <= 1) && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Sgst ?? 0) || Math.Abs((x?.Sgst ?? 0) - (CdnraPartialMatchInvItem.Sgst ?? 0)) <= 1))
                                                                          ||
                                                                          ((x.DocumentDate == CdnraPartialMatchInvItem.DocumentDate) && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.TaxableValue ?? 0, 0) || Math.Round(x?.TaxableValue ?? 0, 0) == Math.Floor(CdnraPartialMatchInvItem?.TaxableValue ?? 0) || Math.Abs((x?.TaxableValue ?? 0) - (CdnraPartialMatchInvItem.TaxableValue ?? 0)) <= 1) && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.TotalTax ?? 0) || Math.Abs((x?.TotalTax ?? 0) - (CdnraPartialMatchInvItem.TotalTax ?? 0)) <= 1) && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Igst ?? 0) || Math.Abs((x?.Igst ?? 0) - (CdnraPartialMatchInvItem.Igst ?? 0)) <= 1) && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Cess ?? 0) || Math.Abs((x?.Cess ?? 0) - (CdnraPartialMatchInvItem.Cess ?? 0)) <= 1) && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Cgst ?? 0) || Math.Abs((x?.Cgst ?? 0) - (CdnraPartialMatchInvItem.Cgst ?? 0)) <= 1) && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Sgst ?? 0) || Math.Abs((x?.Sgst ?? 0) - (CdnraPartialMatchInvItem.Sgst ?? 0)) <= 1))));
                            }
                            else
                            {
                                // Without rounding, amounts must be exactly equal. The eight
                                // alternatives each leave one field out of the comparison: Sgst,
                                // Cess, Cgst, Igst, TaxableValue, TotalTax, DocumentDate or
                                // DocumentNumber. A register row therefore pairs when no more than
                                // one of these fields differs.
                                matchRecord = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag == 2 && x.SupplierGstin.ToUpper() == CdnraPartialMatchInvItem.SupplierGstin.ToUpper()
                                                                          && x.DocumentType == CdnraPartialMatchInvItem.DocumentType && x.DocumentType != "I" &&
                                                                          (
                                                                           ((x.DocumentNumber.Trim().ToUpper() == CdnraPartialMatchInvItem.DocumentNumber.Trim().ToUpper()) && x.DocumentDate == CdnraPartialMatchInvItem.DocumentDate && x.TaxableValue == CdnraPartialMatchInvItem.TaxableValue && x.TotalTax == CdnraPartialMatchInvItem.TotalTax && x.Igst == CdnraPartialMatchInvItem.Igst && x.Cess == CdnraPartialMatchInvItem.Cess && x.Cgst == CdnraPartialMatchInvItem.Cgst)
                                                                           ||
                                                                           ((x.DocumentNumber.Trim().ToUpper() == CdnraPartialMatchInvItem.DocumentNumber.Trim().ToUpper()) && x.DocumentDate == CdnraPartialMatchInvItem.DocumentDate && x.TaxableValue == CdnraPartialMatchInvItem.TaxableValue && x.TotalTax == CdnraPartialMatchInvItem.TotalTax && x.Igst == CdnraPartialMatchInvItem.Igst && x.Cess == CdnraPartialMatchInvItem.Cess && x.Sgst == CdnraPartialMatchInvItem.Sgst)
                                                                           ||
                                                                           ((x.DocumentNumber.Trim().ToUpper() == CdnraPartialMatchInvItem.DocumentNumber.Trim().ToUpper()) && x.DocumentDate == CdnraPartialMatchInvItem.DocumentDate && x.TaxableValue == CdnraPartialMatchInvItem.TaxableValue && x.TotalTax == CdnraPartialMatchInvItem.TotalTax && x.Igst == CdnraPartialMatchInvItem.Igst && x.Cgst == CdnraPartialMatchInvItem.Cgst && x.Sgst == CdnraPartialMatchInvItem.Sgst)
                                                                           ||
                                                                           ((x.DocumentNumber.Trim().ToUpper() == CdnraPartialMatchInvItem.DocumentNumber.Trim().ToUpper()) && x.DocumentDate == CdnraPartialMatchInvItem.DocumentDate && x.TaxableValue == CdnraPartialMatchInvItem.TaxableValue && x.TotalTax == CdnraPartialMatchInvItem.TotalTax && x.Cess == CdnraPartialMatchInvItem.Cess && x.Cgst == CdnraPartialMatchInvItem.Cgst && x.Sgst == CdnraPartialMatchInvItem.Sgst)
                                                                           ||
                                                                           ((x.DocumentNumber.Trim().ToUpper() == CdnraPartialMatchInvItem.DocumentNumber.Trim().ToUpper()) && x.DocumentDate == CdnraPartialMatchInvItem.DocumentDate && x.TaxableValue == CdnraPartialMatchInvItem.TaxableValue && x.Igst == CdnraPartialMatchInvItem.Igst && x.Cess == CdnraPartialMatchInvItem.Cess && x.Cgst == CdnraPartialMatchInvItem.Cgst && x.Sgst == CdnraPartialMatchInvItem.Sgst)
                                                                           ||
                                                                           ((x.DocumentNumber.Trim().ToUpper() == CdnraPartialMatchInvItem.DocumentNumber.Trim().ToUpper()) && x.DocumentDate == CdnraPartialMatchInvItem.DocumentDate && x.TotalTax == CdnraPartialMatchInvItem.TotalTax && x.Igst == CdnraPartialMatchInvItem.Igst && x.Cess == CdnraPartialMatchInvItem.Cess && x.Cgst == CdnraPartialMatchInvItem.Cgst && x.Sgst == CdnraPartialMatchInvItem.Sgst)
                                                                           ||
                                                                           ((x.DocumentNumber.Trim().ToUpper() == CdnraPartialMatchInvItem.DocumentNumber.Trim().ToUpper()) && x.TaxableValue == CdnraPartialMatchInvItem.TaxableValue && x.TotalTax == CdnraPartialMatchInvItem.TotalTax && x.Igst == CdnraPartialMatchInvItem.Igst && x.Cess == CdnraPartialMatchInvItem.Cess && x.Cgst == CdnraPartialMatchInvItem.Cgst && x.Sgst == CdnraPartialMatchInvItem.Sgst)
                                                                           ||
                                                                           ((x.DocumentDate == CdnraPartialMatchInvItem.DocumentDate) && x.TaxableValue == CdnraPartialMatchInvItem.TaxableValue && x.TotalTax == CdnraPartialMatchInvItem.TotalTax && x.Igst == CdnraPartialMatchInvItem.Igst && x.Cess == CdnraPartialMatchInvItem.Cess && x.Cgst == CdnraPartialMatchInvItem.Cgst && x.Sgst == CdnraPartialMatchInvItem.Sgst)
                                                                          )
                                                                          );
                            }

                            CdnraPartialMatchInvItem.CessMismatchFlag = 0;
                            CdnraPartialMatchInvItem.CgstMismatchFlag = 0;
                            CdnraPartialMatchInvItem.DocumentDateMismatchFlag = 0;
                            CdnraPartialMatchInvItem.DocumentNumberMismatchFlag = 0;
                            CdnraPartialMatchInvItem.DocumentTypeMismatchFlag = 0;
                            CdnraPartialMatchInvItem.IgstMismatchFlag = 0;
                            CdnraPartialMatchInvItem.SgstMismatchFlag = 0;
                            CdnraPartialMatchInvItem.SupplierGstinMismatchFlag = 0;
                            CdnraPartialMatchInvItem.TaxableValueMismatchFlag = 0;
                            CdnraPartialMatchInvItem.TotalAmountMismatchFlag = 0;
                            CdnraPartialMatchInvItem.TotalTaxMismatchFlag = 0;
                            if (matchRecord == null)
                            {
                                CdnraPartialMatchInvItem.CessMismatchFlag = 2;
                                CdnraPartialMatchInvItem.CgstMismatchFlag = 2;
                                CdnraPartialMatchInvItem.DocumentDateMismatchFlag = 2;
                                CdnraPartialMatchInvItem.DocumentNumberMismatchFlag = 2;
                                CdnraPartialMatchInvItem.DocumentTypeMismatchFlag = 2;
                                CdnraPartialMatchInvItem.IgstMismatchFlag = 2;
                                CdnraPartialMatchInvItem.SgstMismatchFlag = 2;
                                CdnraPartialMatchInvItem.SupplierGstinMismatchFlag = 2;
                                CdnraPartialMatchInvItem.TaxableValueMismatchFlag = 2;
                                CdnraPartialMatchInvItem.TotalAmountMismatchFlag = 2;
                                CdnraPartialMatchInvItem.TotalTaxMismatchFlag = 2;
                            }
                            else
                            {
                                // Each differing field is flagged 2 by exact comparison, even when
                                // the row was paired under the rounding tolerance. A 0.40
                                // difference in Cess can therefore still be highlighted.
                                if (CdnraPartialMatchInvItem.Cess != matchRecord.Cess)
                                {
                                    CdnraPartialMatchInvItem.CessMismatchFlag = 2;
                                }
                                if (CdnraPartialMatchInvItem.Cgst != matchRecord.Cgst)
                                {
                                    CdnraPartialMatchInvItem.CgstMismatchFlag = 2;
                                }
                                // A partial pair can differ in date only when it was found through
                                // the alternative that leaves DocumentDate out, so this flag marks
                                // pairs found that way.
                                if (CdnraPartialMatchInvItem.DocumentDate != matchRecord.DocumentDate)
                                {
                                    CdnraPartialMatchInvItem.DocumentDateMismatchFlag = 2;
                                }
                                // Likewise, the number flag can be set only on a pair found
                                // through the alternative that leaves DocumentNumber out.
                                if (CdnraPartialMatchInvItem.DocumentNumber.ToString().Trim().ToUpper() != (matchRecord.DocumentNumber.ToString().Trim().ToUpper()))
                                {
                                    CdnraPartialMatchInvItem.DocumentNumberMismatchFlag = 2;
                                }
                                // The pairing key required equal types and equal upper-cased
                                // GSTINs. This test and the GSTIN test below therefore stay at 0
                                // for any paired partial row.
                                if (CdnraPartialMatchInvItem.DocumentType != matchRecord.DocumentType)
                                {
                                    CdnraPartialMatchInvItem.DocumentTypeMismatchFlag = 2;
                                }
                                if (CdnraPartialMatchInvItem.Igst != matchRecord.Igst)
                                {
                                    CdnraPartialMatchInvItem.IgstMismatchFlag = 2;
                                }
                                if (CdnraPartialMatchInvItem.Sgst != matchRecord.Sgst)
                                {
                                    CdnraPartialMatchInvItem.SgstMismatchFlag = 2;
                                }
                                if (CdnraPartialMatchInvItem.SupplierGstin.ToString().Trim().ToUpper() != (matchRecord.SupplierGstin.ToString().Trim().ToUpper()))
                                {
                                    CdnraPartialMatchInvItem.SupplierGstinMismatchFlag = 2;
                                }
                                if (CdnraPartialMatchInvItem.TaxableValue != matchRecord.TaxableValue)
                                {
                                    CdnraPartialMatchInvItem.TaxableValueMismatchFlag = 2;
                                }
                                if (CdnraPartialMatchInvItem.TotalAmount != matchRecord.TotalAmount)
                                {
                                    CdnraPartialMatchInvItem.TotalAmountMismatchFlag = 2;
                                }
                                if (CdnraPartialMatchInvItem.TotalTax != matchRecord.TotalTax)
                                {
                                    CdnraPartialMatchInvItem.TotalTaxMismatchFlag = 2;
                                }
                            }
                            // Unpaired partial rows are listed alone with every flag at 2. Paired
                            // ones are followed by their register row.
                            CdnraPartialMatch.Add(CdnraPartialMatchInvItem);
                            if (matchRecord != null)
                            {
                                matchRecord.FilingPeriodInAnx2 = CdnraPartialMatchInvItem.FilingPeriod;
                                CdnraPartialMatch.Add(matchRecord);
                            }
                        }
                    }

                    ProgressPanel.progressText = "Getting CDNRA Probable Match Records...";
                    await Task.Delay(20);
                    // Get CDNRA probable match record
                    CdnraProbableMatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();

                    // Get CDNRA probable match record
                    var cdnraProbableMatchRecord = DataSourceAutoFillCDNRA.Where(x => x.ReconcilationFlag == 3 && !string.IsNullOrEmpty(x.SupplierGstin)).OrderBy(x => x.SupplierGstin).ThenBy(x => x.DocumentDate).ThenBy(x => x.DocumentNumber).ToList();
                    if (cdnraProbableMatchRecord != null)
                    {
                        // Because either the GSTIN or the type may disagree, a GSTR-2B row can
                        // pair with a register note from another supplier that shares its number,
                        // date, type and amounts.
                        foreach (var CdnraProbableMatchInvItem in cdnraProbableMatchRecord)
                        {
                            AnnualPurchaseRegisterInfo matchRecord = new AnnualPurchaseRegisterInfo();
                            // Equal rounded values, or equal floors, each already imply a gap of
                            // at most 1. Each three-part amount test here therefore accepts
                            // exactly the pairs that differ by no more than 1. For example, 99.50
                            // and 100.50 both round to 100 under the default half-to-even
                            // rounding, and their gap is exactly 1.
                            if (chkMatchWithRounding.IsChecked.Value)
                            {
                                // The condition accepts a register row when either the GSTIN or
                                // the document type agrees. The document number and date must
                                // match exactly, and every amount must match within the same
                                // whole-rupee tolerance used for partial matches.
                                matchRecord = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag == 3 && x.DocumentType != "I" &&
                                                                    (x.SupplierGstin.ToString().Trim().ToUpper() == (CdnraProbableMatchInvItem.SupplierGstin.ToString().Trim().ToUpper()) || x.DocumentType == CdnraProbableMatchInvItem.DocumentType) &&
                                                                     x.DocumentNumber.ToString().Trim().ToUpper() == (CdnraProbableMatchInvItem.DocumentNumber.ToString().Trim().ToUpper()) && (Math.Round(x.TaxableValue ?? 0, 0) == Math.Round(CdnraProbableMatchInvItem.TaxableValue ?? 0, 0) || Math.Floor(x.TaxableValue ?? 0) == Math.Floor(CdnraProbableMatchInvItem.TaxableValue ?? 0) || Math.Abs((x?.TaxableValue ?? 0) - (CdnraProbableMatchInvItem.TaxableValue ?? 0)) <= 1)
                                                                    && x.DocumentDate == CdnraProbableMatchInvItem.DocumentDate && (Math.Round(x.TotalTax ?? 0, 0) == Math.Round(CdnraProbableMatchInvItem.TotalTax ?? 0, 0) || Math.Floor(x.TotalTax ?? 0) == Math.Floor(CdnraProbableMatchInvItem.TotalTax ?? 0) || Math.Abs((x?.TotalTax ?? 0) - (CdnraProbableMatchInvItem.TotalTax ?? 0)) <= 1) && (Math.Round(x.Igst ?? 0, 0) == Math.Round(CdnraProbableMatchInvItem.Igst ?? 0, 0) || Math.Floor(x.Igst ?? 0) == Math.Floor(CdnraProbableMatchInvItem.Igst ?? 0) || Math.Abs((x?.Igst ?? 0) - (CdnraProbableMatchInvItem.Igst ?? 0)) <= 1) && (Math.Round(x.Cgst ?? 0, 0) == Math.Round(CdnraProbableMatchInvItem.Cgst ?? 0, 0) || Math.Floor(x.Cgst ?? 0) == Math.Floor(CdnraProbableMatchInvItem.Cgst ?? 0) || Math.Abs((x?.Cgst ?? 0) - (CdnraProbableMatchInvItem.Cgst ?? 0)) <= 1) && (Math.Round(x.Sgst ?? 0, 0) == Math.Round(CdnraProbableMatchInvItem.Sgst ?? 0, 0) || Math.Floor(x.Sgst ?? 0) == Math.Floor(CdnraProbableMatchInvItem.Sgst ?? 0) || Math.Abs((x?.Sgst ?? 0) - (CdnraProbableMatchInvItem.Sgst ?? 0)) <= 1) && (Math.Round(x.Cess ?? 0, 0) == Math.Round(CdnraProbableMatchInvItem.Cess ?? 0, 0) || Math.Floor(x.Cess ?? 0) == Math.Floor(CdnraProbableMatchInvItem.Cess ?? 0) || Math.Abs((x?.Cess ?? 0) - (CdnraProbableMatchInvItem.Cess ?? 0)) <= 1));
                            }
                            else
                            {
                                // Without rounding, a probable match needs the same document
                                // number and date and exactly equal amounts. It also needs either
                                // the same GSTIN or the same document type.
                                matchRecord = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag == 3 && x.DocumentType != "I" &&
                                                                    (x.SupplierGstin.ToString().Trim().ToUpper() == (CdnraProbableMatchInvItem.SupplierGstin.ToString().Trim().ToUpper()) || x.DocumentType == CdnraProbableMatchInvItem.DocumentType) &&
                                                                     x.DocumentNumber.ToString().Trim().ToUpper() == (CdnraProbableMatchInvItem.DocumentNumber.ToString().Trim().ToUpper()) && x.TaxableValue == CdnraProbableMatchInvItem.TaxableValue
                                                                    && x.DocumentDate == CdnraProbableMatchInvItem.DocumentDate && x.TotalTax == CdnraProbableMatchInvItem.TotalTax && x.Igst == CdnraProbableMatchInvItem.Igst && x.Cgst == CdnraProbableMatchInvItem.Cgst && x.Sgst == CdnraProbableMatchInvItem.Sgst && x.Cess == CdnraProbableMatchInvItem.Cess);
                            }
                            CdnraProbableMatchInvItem.CessMismatchFlag = 0;
                            CdnraProbableMatchInvItem.CgstMismatchFlag = 0;
                            CdnraProbableMatchInvItem.DocumentDateMismatchFlag = 0;
                            CdnraProbableMatchInvItem.DocumentNumberMismatchFlag = 0;
                            CdnraProbableMatchInvItem.DocumentTypeMismatchFlag = 0;
                            CdnraProbableMatchInvItem.IgstMismatchFlag = 0;
                            CdnraProbableMatchInvItem.SgstMismatchFlag = 0;
                            CdnraProbableMatchInvItem.SupplierGstinMismatchFlag = 0;
                            CdnraProbableMatchInvItem.TaxableValueMismatchFlag = 0;
                            CdnraProbableMatchInvItem.TotalAmountMismatchFlag = 0;
                            CdnraProbableMatchInvItem.TotalTaxMismatchFlag = 0;
                            if (matchRecord == null)
                            {
                                CdnraProbableMatchInvItem.CessMismatchFlag = 2;
                                CdnraProbableMatchInvItem.CgstMismatchFlag = 2;
                                CdnraProbableMatchInvItem.DocumentDateMismatchFlag = 2;
                                CdnraProbableMatchInvItem.DocumentNumberMismatchFlag = 2;
                                CdnraProbableMatchInvItem.DocumentTypeMismatchFlag = 2;
                                CdnraProbableMatchInvItem.IgstMismatchFlag = 2;
                                CdnraProbableMatchInvItem.SgstMismatchFlag = 2;
                                CdnraProbableMatchInvItem.SupplierGstinMismatchFlag = 2;
                                CdnraProbableMatchInvItem.TaxableValueMismatchFlag = 2;
                                CdnraProbableMatchInvItem.TotalAmountMismatchFlag = 2;
                                CdnraProbableMatchInvItem.TotalTaxMismatchFlag = 2;
                            }
                            else
                            {
                                if (CdnraProbableMatchInvItem.Cess != matchRecord.Cess)
                                {
                                    CdnraProbableMatchInvItem.CessMismatchFlag = 2;
                                }
                                if (CdnraProbableMatchInvItem.Cgst != matchRecord.Cgst)
                                {
                                    CdnraProbableMatchInvItem.CgstMismatchFlag = 2;
                                }
                                // Number and date had to be equal for pairing. This test and the
                                // number test below therefore stay at 0 for a paired probable row.
                                if (CdnraProbableMatchInvItem.DocumentDate != matchRecord.DocumentDate)
                                {
                                    CdnraProbableMatchInvItem.DocumentDateMismatchFlag = 2;
                                }
                                if (CdnraProbableMatchInvItem.DocumentNumber.ToString().Trim().ToUpper() != (matchRecord.DocumentNumber.ToString().Trim().ToUpper()))
                                {
                                    CdnraProbableMatchInvItem.DocumentNumberMismatchFlag = 2;
                                }
                                // A paired probable row can still differ here. If it paired
                                // through a matching GSTIN, its type may differ; if it paired
                                // through a matching type, the GSTIN test below may fire. Both
                                // flags cannot be 2 at once.
                                if (CdnraProbableMatchInvItem.DocumentType != matchRecord.DocumentType)
                                {
                                    CdnraProbableMatchInvItem.DocumentTypeMismatchFlag = 2;
                                }
                                if (CdnraProbableMatchInvItem.Igst != matchRecord.Igst)
                                {
                                    CdnraProbableMatchInvItem.IgstMismatchFlag = 2;
                                }
                                if (CdnraProbableMatchInvItem.Sgst != matchRecord.Sgst)
                                {
                                    CdnraProbableMatchInvItem.SgstMismatchFlag = 2;
                                }
                                if (CdnraProbableMatchInvItem.SupplierGstin.ToString().Trim().ToUpper() != (matchRecord.SupplierGstin.ToString().Trim().ToUpper()))
                                {
                                    CdnraProbableMatchInvItem.SupplierGstinMismatchFlag = 2;
                                }
                                if (CdnraProbableMatchInvItem.TaxableValue != matchRecord.TaxableValue)
                                {
                                    CdnraProbableMatchInvItem.TaxableValueMismatchFlag = 2;
                                }
                                if (CdnraProbableMatchInvItem.TotalAmount != matchRecord.TotalAmount)
                                {
                                    CdnraProbableMatchInvItem.TotalAmountMismatchFlag = 2;
                                }
                                if (CdnraProbableMatchInvItem.TotalTax != matchRecord.TotalTax)
                                {
                                    CdnraProbableMatchInvItem.TotalTaxMismatchFlag = 2;
                                }
                            }
                            // As in the other groups, an unpaired probable row is listed alone
                            // with every flag at 2.
                            CdnraProbableMatch.Add(CdnraProbableMatchInvItem);
                            if (matchRecord != null)
                            {
                                matchRecord.FilingPeriodInAnx2 = CdnraProbableMatchInvItem.FilingPeriod;
                                CdnraProbableMatch.Add(matchRecord);
                            }
                        }
                    }

                }

                // Lists that mix both sources count only rows whose ViewMode is "Auto Filled
                // Data". Each GSTR-2B record is therefore counted once, not once for itself and
                // once for its paired register row. Rows with no GSTIN, taxable value or document
                // number are treated as blank and are not counted.
                int exactMatchCount = CdnraExactMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Count() ?? 0;
                int mismatchCount = CdnraMismatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Count() ?? 0;
                int partialMatchCount = CdnraPartialMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Count() ?? 0;
                int probableMatchCount = CdnraProbableMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Count() ?? 0;
                // The Not in Purchase Register list comes only from the GSTR-2B source, so no
                // ViewMode filter is needed.
                int PurchaseReg = CdnraNotInPurchaseRegister?.Where(x => (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Count() ?? 0;
                // For example, three GSTR-2B rows, two of which found a partner, give a five-row
                // list and the header Exact Match(3), provided the register rows carry a different
                // ViewMode.
                TabCdnraExactMatchRecord.Header = $"Exact Match({exactMatchCount})";
                TabCdnraPartialMatchRecord.Header = $"Partial Match({partialMatchCount})";
                TabCdnraProbableMatchRecord.Header = $"Probable Match({probableMatchCount})";
                TabCdnraMismatchRecord.Header = $"Mismatch({mismatchCount})";
                TabCdnraNotInPRData.Header = $"Not in Purchase Register({PurchaseReg})";
                // Register rows with no GSTR-2B counterpart are counted with the same blank-row
                // rule as the other groups.
                int CDNRNotInGstr2BCount = CdnrNotInGstr2B?.Where(x => (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Count() ?? 0;
                TabCdnrNotInGSTR2B.Header = $"Not in GSTR-2B({CDNRNotInGstr2BCount})";
            }
            catch (Exception ex)
            {
                // Any failure is logged to the progress panel and the method returns. Tab headers
                // are set only at the end of the try block, so after a failure they can still show
                // the counts from before.
                Logger.DBError(ex, this.ProgressPanel);
            }
        }
    }
}
