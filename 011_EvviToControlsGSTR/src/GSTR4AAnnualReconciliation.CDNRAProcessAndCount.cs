/*
 * Sorts auto-filled CDNRA records into reconciliation categories by ReconcilationFlag (1 exact, 2
 * partial, 3 probable, 4 mismatch, 5 not in purchase register) and pairs each one with a purchase
 * register row that carries the same flag. The stages run in a fixed order, and each first sets
 * ProgressPanel.progressText and awaits a short delay. In the exact, mismatch, partial and
 * probable stages, each selected auto-filled row is added to its ObservableCollection, followed at
 * once by its purchase partner when one is found. Missing trade names come from the GSTIN master
 * list for TaxPayerID. The last three of those stages also set eleven per-field flags to 0 or 2,
 * and the counts then fill the tab headers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Entity;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using EvviTo.API;
using EvviTo.Controls.Common;
using static EvviTo.Core.AnnualPurchaseRegisterModel;
using static EvviTo.Core.SharedModel;
using MessageBox = System.Windows.MessageBox;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4AAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR4AAnnualReconciliation : ApiUCBase
    {

        #region Data Process Methods

        /// <summary>
        /// Process the CDNRA Data and Calculate the Missing Input and the Count.
        /// </summary>
        /// <returns>The Task.</returns>
        private async Task ProcessCDNRADataAndCount()
        {
            // All stages run inside one try, so an exception at any stage stops the rest.
            // Collections already rebuilt keep their new contents, later ones keep whatever they
            // held before, and the tab headers are not updated. DataSourcePurchaseReg is guarded
            // only by the first if. When it is null but DataSourceAutoFillCDNRA is not, the first
            // purchase lookup that actually runs throws, and the catch logs it. Each await
            // Task.Delay(20) after a progressText change hands control back briefly, so the new
            // text can be shown before the next stage's work starts.
            try
            {
                /* Check if the Data Source is not NULL. */
                if (DataSourcePurchaseReg != null)
                {
                    /* Update the Progress Text. */
                    ProgressPanel.progressText = "Getting CDNRA Records Not in GSTR4A...";

                    /* Assign a Delay. */
                    await Task.Delay(20);

                    /* Initialize the CDNRA Records that are not in GSTR4A. */
                    CdnraNotInGstr4A = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                }

                /* Check if the Auto Filled CDNRA Data Source is not NULL */
                if (DataSourceAutoFillCDNRA != null)
                {
                    /* Update the Progress Text. */
                    ProgressPanel.progressText = "Getting CDNRA Exact Match Records...";

                    /* Assign a Delay. */
                    await Task.Delay(20);

                    /* Initialize a new instance of Invoice Category Collection. */
                    CdnraExactMatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();

                    /* Get the CDNRA Exact Match Records. */
                    var CdnraExactMatchInvoices = (from x in DataSourceAutoFillCDNRA
                                                   where x.ReconcilationFlag == 1 && !string.IsNullOrEmpty(x.SupplierGstin)
                                                   orderby x.SupplierGstin, x.DocumentDate, x.DocumentNumber
                                                   select x).ToList();
                    // ToList never yields null, so this test always passes, and an empty list
                    // simply skips the loop. The partner must have flag 1, the same GSTIN and
                    // document number after Trim and ToUpper, and an equal DocumentType. For
                    // example, auto ' 29abc ' pairs with purchase '29ABC'. Rows come in GSTIN,
                    // date, number order, and each partner is added right after its auto row, so
                    // CdnraExactMatch holds adjacent pairs. Each partner's FilingPeriodInAnx2
                    // takes the auto row's FilingPeriod. A blank trade name takes TraderName, or
                    // LegalName when TraderName is empty. A GSTIN missing from the master list
                    // leaves the name as it was.
                    if (CdnraExactMatchInvoices != null)
                    {
                        /* Iterate through the Exact Match Records. */
                        foreach (var CdnraExactMatchInvItem in CdnraExactMatchInvoices)
                        {
                            /* Get the Matching Data from Purchase Register Table. */
                            var CdnraExactMatchInvItmPR = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag == 1 && x.SupplierGstin.ToString().Trim().ToUpper() == CdnraExactMatchInvItem.SupplierGstin.ToString().Trim().ToUpper() && x.DocumentNumber.ToString().Trim().ToUpper() == CdnraExactMatchInvItem.DocumentNumber.ToString().Trim().ToUpper() && x.DocumentType == CdnraExactMatchInvItem.DocumentType);

                            /* Supplier Gstin Trade Name is Missing. Get the Trade Name from Gstin Tables. */
                            if (string.IsNullOrEmpty(CdnraExactMatchInvItem.TradeName))
                            {
                                /* Get the Supplier Gstin Master List. */
                                var SupplierGstinFilter = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.Trim().ToUpper() == CdnraExactMatchInvItem.SupplierGstin.Trim().ToUpper());

                                /* Check if the Supplier Gstin Master List is not NULL. */
                                if (SupplierGstinFilter != null)
                                {
                                    /* Check if the Supplier Gstin Trade Name is not NULL or Empty, Set the Trade Name. */
                                    if (!string.IsNullOrEmpty(SupplierGstinFilter.TraderName))
                                    {
                                        /* Set the Trade Name. */
                                        CdnraExactMatchInvItem.TradeName = SupplierGstinFilter.TraderName ?? "";
                                    }
                                    /* Set the Legal Name. */
                                    else
                                    {
                                        /* Set the Legal Name. */
                                        CdnraExactMatchInvItem.TradeName = SupplierGstinFilter.LegalName ?? "";
                                    }
                                }
                            }

                            /* Add the Data to the Collection. */
                            CdnraExactMatch.Add(CdnraExactMatchInvItem);

                            /* Check if the Purchase Data is Not Null. */
                            if (CdnraExactMatchInvItmPR != null)
                            {
                                /* Supplier Gstin Trade Name is Missing. Get the Trade Name from Gstin Tables. */
                                if (string.IsNullOrEmpty(CdnraExactMatchInvItmPR.TradeName))
                                {
                                    /* Get the Supplier Gstin Master List. */
                                    var SupplierGstinFilter = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.Trim().ToUpper() == CdnraExactMatchInvItmPR.SupplierGstin.Trim().ToUpper());

                                    /* Check if the Supplier Gstin Master List is not NULL. */
                                    if (SupplierGstinFilter != null)
                                    {
                                        /* Check if the Supplier Gstin Trade Name is not NULL or Empty, Set the Trade Name. */
                                        if (!string.IsNullOrEmpty(SupplierGstinFilter.TraderName))
                                        {
                                            /* Set the Trade Name. */
                                            CdnraExactMatchInvItmPR.TradeName = SupplierGstinFilter.TraderName ?? "";
                                        }
                                        /* Set the Legal Name. */
                                        else
                                        {
                                            /* Set the Legal Name. */
                                            CdnraExactMatchInvItmPR.TradeName = SupplierGstinFilter.LegalName ?? "";
                                        }
                                    }
                                }

                                /* Update the Filing Period from the Auto Filled Record. */
                                CdnraExactMatchInvItmPR.FilingPeriodInAnx2 = CdnraExactMatchInvItem.FilingPeriod;

                                /* Add the Data to the Collection. */
                                CdnraExactMatch.Add(CdnraExactMatchInvItmPR);
                            }
                        }
                    }

                    /* Update the Progress Text. */
                    ProgressPanel.progressText = "Getting CDNRA Not in Purchase Register Records...";

                    /* Assign a Delay. */
                    await Task.Delay(20);

                    /* Initialize a new instance of Invoice Category Collection. */
                    CdnraNotInPurchaseRegister = new ObservableCollection<AnnualPurchaseRegisterInfo>(DataSourceAutoFillCDNRA.Where(x => x.ReconcilationFlag == 5));

                    /* Check if the CDNRA Data Source is not NULL. */
                    if (CdnraNotInPurchaseRegister != null)
                    {
                        /* Process the Supplier Trade Name. */
                        foreach (var itemCdnraNotInPR in CdnraNotInPurchaseRegister)
                        {
                            /* Supplier Gstin Trade Name is Missing. Get the Trade Name from Gstin Tables. */
                            if (string.IsNullOrEmpty(itemCdnraNotInPR.TradeName))
                            {
                                /* Get the Supplier Gstin Master List. */
                                var SupplierGstinFilter = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.Trim().ToUpper() == itemCdnraNotInPR.SupplierGstin.Trim().ToUpper());

                                /* Check if the Supplier Gstin Master List is not NULL. */
                                if (SupplierGstinFilter != null)
                                {
                                    /* Check if the Supplier Gstin Trade Name is not NULL or Empty, Set the Trade Name. */
                                    if (!string.IsNullOrEmpty(SupplierGstinFilter.TraderName))
                                    {
                                        /* Set the Trade Name. */
                                        itemCdnraNotInPR.TradeName = SupplierGstinFilter.TraderName ?? "";
                                    }
                                    /* Set the Legal Name. */
                                    else
                                    {
                                        /* Set the Legal Name. */
                                        itemCdnraNotInPR.TradeName = SupplierGstinFilter.LegalName ?? "";
                                    }
                                }
                            }
                        }
                    }

                    /* Update the Progress Text. */
                    ProgressPanel.progressText = "Getting CDNRA Mismatch Records...";

                    /* Assign a Delay. */
                    await Task.Delay(20);

                    /* Initialize a new instance of Invoice Category Collection. */
                    CdnraMismatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();

                    /* Check if the Mismatch CDNRA Data Source is not NULL. */
                    if (CdnraMismatch != null)
                    {
                        /* Process the Supplier Trade Name. */
                        foreach (var itemCdnraMismatch in CdnraMismatch)
                        {
                            /* Supplier Gstin Trade Name is Missing. Get the Trade Name from Gstin Tables. */
                            if (string.IsNullOrEmpty(itemCdnraMismatch.TradeName))
                            {
                                /* Get the Supplier Gstin Master List. */
                                var SupplierGstinFilter = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.Trim().ToUpper() == itemCdnraMismatch.SupplierGstin.Trim().ToUpper());

                                /* Check if the Supplier Gstin Master List is not NULL. */
                                if (SupplierGstinFilter != null)
                                {
                                    /* Check if the Supplier Gstin Trade Name is not NULL or Empty, Set the Trade Name. */
                                    if (!string.IsNullOrEmpty(SupplierGstinFilter.TraderName))
                                    {
                                        /* Set the Trade Name. */
                                        itemCdnraMismatch.TradeName = SupplierGstinFilter.TraderName ?? "";
                                    }
                                    /* Set the Legal Name. */
                                    else
                                    {
                                        /* Set the Legal Name. */
                                        itemCdnraMismatch.TradeName = SupplierGstinFilter.LegalName ?? "";
                                    }
                                }
                            }
                        }
                    }

                    /* Get the CDNRA Mismatch Records. */
                    var CdnraMismatchInvoices = (from x in DataSourceAutoFillCDNRA
                                                 where x.ReconcilationFlag == 4 && !string.IsNullOrEmpty(x.SupplierGstin)
                                                 orderby x.SupplierGstin, x.DocumentDate, x.DocumentNumber
                                                 select x).ToList();
                    // Pairs each flag-4 auto row with the first flag-4 purchase row that has the
                    // same GSTIN, the same document number (both after Trim and ToUpper) and the
                    // same DocumentType. Field differences are then flagged on the auto row only,
                    // and the purchase row's own flags are left as they were. Because
                    // FirstOrDefault does not skip rows already used, a purchase row matched by
                    // two auto rows is appended twice. Its FilingPeriodInAnx2 then ends with the
                    // later auto row's FilingPeriod.
                    if (CdnraMismatchInvoices != null)
                    {
                        /* Iterate through the Mismatch Records. */
                        foreach (var CdnraMismatchInvItem in CdnraMismatchInvoices)
                        {
                            /* Get the Matching Data from Purchase Register Table. */
                            var CdnraMismatchInvItmPR = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag == 4 && x.SupplierGstin.ToString().Trim().ToUpper() == CdnraMismatchInvItem.SupplierGstin.ToString().Trim().ToUpper() && x.DocumentNumber.ToString().Trim().ToUpper() == CdnraMismatchInvItem.DocumentNumber.ToString().Trim().ToUpper() && x.DocumentType == CdnraMismatchInvItem.DocumentType);

                            /* Reset the Mismatch Flags. */
                            CdnraMismatchInvItem.CessMismatchFlag = 0;
                            // The auto-filled rows are the same objects held in
                            // DataSourceAutoFillCDNRA and are changed in place, so every flag is
                            // first reset to 0. Without this, a 2 left by an earlier call would
                            // survive even when the fields now agree. After the checks below, 0
                            // means the field agrees with the partner and 2 means it differs or
                            // that no partner was found.
                            CdnraMismatchInvItem.CgstMismatchFlag = 0;
                            CdnraMismatchInvItem.DocumentDateMismatchFlag = 0;
                            CdnraMismatchInvItem.DocumentNumberMismatchFlag = 0;
                            // The lookup above demands an equal DocumentType, so in this stage
                            // this flag can become 2 only when no partner is found.
                            CdnraMismatchInvItem.DocumentTypeMismatchFlag = 0;
                            CdnraMismatchInvItem.IgstMismatchFlag = 0;
                            CdnraMismatchInvItem.SgstMismatchFlag = 0;
                            // GSTIN and document number are lookup keys compared with Trim and
                            // ToUpper, the same way the checks below compare them. Their flags
                            // therefore also stay 0 whenever a partner exists.
                            CdnraMismatchInvItem.SupplierGstinMismatchFlag = 0;
                            CdnraMismatchInvItem.TaxableValueMismatchFlag = 0;
                            CdnraMismatchInvItem.TotalAmountMismatchFlag = 0;
                            // TotalTaxMismatchFlag is kept apart from the per-head flags. A pair
                            // can agree on total tax while the split between IGST, CGST and SGST
                            // differs, or the reverse.
                            CdnraMismatchInvItem.TotalTaxMismatchFlag = 0;

                            /* Supplier Gstin Trade Name is Missing. Get the Trade Name from Gstin Tables. */
                            if (string.IsNullOrEmpty(CdnraMismatchInvItem.TradeName))
                            {
                                // This first attempt at a name uses an exact, case-sensitive GSTIN
                                // match in the master list for this TaxPayerID. It takes only
                                // TraderName and falls back to an empty string when there is no
                                // row or no TraderName. An empty result keeps the later
                                // IsNullOrEmpty test true, so the second lookup retries with Trim
                                // and ToUpper on both sides and uses LegalName when TraderName is
                                // empty. For example, a master row stored in lower case is missed
                                // here but found there.
                                CdnraMismatchInvItem.TradeName = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN == CdnraMismatchInvItem.SupplierGstin)?.TraderName ?? "";
                            }

                            /* Check if the Purchase Data is NULL. */
                            if (CdnraMismatchInvItmPR == null)
                            {
                                /* Update the Flags. */
                                CdnraMismatchInvItem.CessMismatchFlag = 2;
                                // No flag-4 purchase row shares this GSTIN, document number and
                                // type, so all eleven flags are set to 2. Only the auto row is
                                // then added to CdnraMismatch, because the partner block further
                                // down is skipped when the partner is null.
                                CdnraMismatchInvItem.CgstMismatchFlag = 2;
                                CdnraMismatchInvItem.DocumentDateMismatchFlag = 2;
                                CdnraMismatchInvItem.DocumentNumberMismatchFlag = 2;
                                CdnraMismatchInvItem.DocumentTypeMismatchFlag = 2;
                                CdnraMismatchInvItem.IgstMismatchFlag = 2;
                                CdnraMismatchInvItem.SgstMismatchFlag = 2;
                                CdnraMismatchInvItem.SupplierGstinMismatchFlag = 2;
                                CdnraMismatchInvItem.TaxableValueMismatchFlag = 2;
                                CdnraMismatchInvItem.TotalAmountMismatchFlag = 2;
                                // Setting TotalTaxMismatchFlag last completes the all-2 state.
                                // Every field of an unpaired row therefore shows as differing,
                                // whatever its values are.
                                CdnraMismatchInvItem.TotalTaxMismatchFlag = 2;
                            }
                            else
                            {
                                /* Calculate the Mismatches. */
                                if (CdnraMismatchInvItem.Cess != CdnraMismatchInvItmPR.Cess)
                                {
                                    // The comparisons use != on the fields as declared, with no
                                    // rounding and no null-to-zero step. Null against 0 counts as
                                    // different, while null against null counts as equal. For
                                    // example, Cess 0 on the auto row and no Cess on the purchase
                                    // row sets this flag to 2.
                                    CdnraMismatchInvItem.CessMismatchFlag = 2;
                                }
                                // Each check is independent, so several flags can be 2 at once.
                                // For example, Cgst 90.00 against 90.50 and Sgst 90.00 against
                                // 90.50 set both of those flags while the others stay 0.
                                if (CdnraMismatchInvItem.Cgst != CdnraMismatchInvItmPR.Cgst)
                                {
                                    CdnraMismatchInvItem.CgstMismatchFlag = 2;
                                }
                                // DocumentDate is not a lookup key in this stage. A partner with
                                // the same GSTIN, number and type but another date is still found,
                                // and this check marks the date.
                                if (CdnraMismatchInvItem.DocumentDate != CdnraMismatchInvItmPR.DocumentDate)
                                {
                                    CdnraMismatchInvItem.DocumentDateMismatchFlag = 2;
                                }
                                // Document numbers are compared after Trim and ToUpper, as in the
                                // lookup, so 'cn-01 ' and 'CN-01' count as equal and this flag
                                // stays 0 for a found partner.
                                if (CdnraMismatchInvItem.DocumentNumber.ToString().Trim().ToUpper() != CdnraMismatchInvItmPR.DocumentNumber.ToString().Trim().ToUpper())
                                {
                                    CdnraMismatchInvItem.DocumentNumberMismatchFlag = 2;
                                }
                                if (CdnraMismatchInvItem.DocumentType != CdnraMismatchInvItmPR.DocumentType)
                                {
                                    CdnraMismatchInvItem.DocumentTypeMismatchFlag = 2;
                                }
                                // Tax heads are compared one by one. Suppose the auto row has Igst
                                // 180 with Cgst and Sgst 0, and the purchase row has Igst 0 with
                                // Cgst 90 and Sgst 90. The IGST, CGST and SGST flags all become 2,
                                // while the TotalTax flag stays 0 if both totals are 180.
                                if (CdnraMismatchInvItem.Igst != CdnraMismatchInvItmPR.Igst)
                                {
                                    CdnraMismatchInvItem.IgstMismatchFlag = 2;
                                }
                                // SGST uses the same exact nullable comparison as the other heads,
                                // so an SGST of 0 against a missing SGST is flagged.
                                if (CdnraMismatchInvItem.Sgst != CdnraMismatchInvItmPR.Sgst)
                                {
                                    CdnraMismatchInvItem.SgstMismatchFlag = 2;
                                }
                                // This check uses the same Trim and ToUpper form as the lookup
                                // key, so it can only differ when no partner was found. That case
                                // is already covered by the all-2 branch.
                                if (CdnraMismatchInvItem.SupplierGstin.ToString().Trim().ToUpper() != CdnraMismatchInvItmPR.SupplierGstin.ToString().Trim().ToUpper())
                                {
                                    CdnraMismatchInvItem.SupplierGstinMismatchFlag = 2;
                                }
                                // TaxableValue is compared exactly, so 1000.00 against 1000.01
                                // sets this flag.
                                if (CdnraMismatchInvItem.TaxableValue != CdnraMismatchInvItmPR.TaxableValue)
                                {
                                    CdnraMismatchInvItem.TaxableValueMismatchFlag = 2;
                                }
                                // TotalAmount takes no part in the lookup, so it can differ on any
                                // found partner and is flagged only by this check.
                                if (CdnraMismatchInvItem.TotalAmount != CdnraMismatchInvItmPR.TotalAmount)
                                {
                                    CdnraMismatchInvItem.TotalAmountMismatchFlag = 2;
                                }
                                // TotalTax is checked on its own, so a pair whose heads differ but
                                // whose totals match still shows 0 here.
                                if (CdnraMismatchInvItem.TotalTax != CdnraMismatchInvItmPR.TotalTax)
                                {
                                    CdnraMismatchInvItem.TotalTaxMismatchFlag = 2;
                                }
                            }

                            /* Supplier Gstin Trade Name is Missing. Get the Trade Name from Gstin Tables. */
                            if (string.IsNullOrEmpty(CdnraMismatchInvItem.TradeName))
                            {
                                /* Get the Supplier Gstin Master List. */
                                var SupplierGstinFilter = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.Trim().ToUpper() == CdnraMismatchInvItem.SupplierGstin.Trim().ToUpper());

                                /* Check if the Supplier Gstin Master List is not NULL. */
                                if (SupplierGstinFilter != null)
                                {
                                    /* Check if the Supplier Gstin Trade Name is not NULL or Empty, Set the Trade Name. */
                                    if (!string.IsNullOrEmpty(SupplierGstinFilter.TraderName))
                                    {
                                        /* Set the Trade Name. */
                                        CdnraMismatchInvItem.TradeName = SupplierGstinFilter.TraderName ?? "";
                                    }
                                    /* Set the Legal Name. */
                                    else
                                    {
                                        /* Set the Legal Name. */
                                        CdnraMismatchInvItem.TradeName = SupplierGstinFilter.LegalName ?? "";
                                    }
                                }
                            }

                            /* Add the Data to the Collection. */
                            CdnraMismatch.Add(CdnraMismatchInvItem);

                            /* Check if the Purchase Data is Not Null. */
                            if (CdnraMismatchInvItmPR != null)
                            {
                                /* Supplier Gstin Trade Name is Missing. Get the Trade Name from Gstin Tables. */
                                if (string.IsNullOrEmpty(CdnraMismatchInvItmPR.TradeName))
                                {
                                    /* Get the Supplier Gstin Master List. */
                                    var SupplierGstinFilter = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.Trim().ToUpper() == CdnraMismatchInvItmPR.SupplierGstin.Trim().ToUpper());

                                    /* Check if the Supplier Gstin Master List is not NULL. */
                                    if (SupplierGstinFilter != null)
                                    {
                                        /* Check if the Supplier Gstin Trade Name is not NULL or Empty, Set the Trade Name. */
                                        if (!string.IsNullOrEmpty(SupplierGstinFilter.TraderName))
                                        {
                                            /* Set the Trade Name. */
                                            CdnraMismatchInvItmPR.TradeName = SupplierGstinFilter.TraderName ?? "";
                                        }
                                        /* Set the Legal Name. */
                                        else
                                        {
                                            /* Set the Legal Name. */
                                            CdnraMismatchInvItmPR.TradeName = SupplierGstinFilter.LegalName ?? "";
                                        }
                                    }
                                }

                                /* Update the Filing Period from the Auto Filled Record. */
                                CdnraMismatchInvItmPR.FilingPeriodInAnx2 = CdnraMismatchInvItem.FilingPeriod;

                                /* Add the Data to the Collection. */
                                CdnraMismatch.Add(CdnraMismatchInvItmPR);
                            }
                        }
                    }

                    /* Update the Progress Text. */
                    ProgressPanel.progressText = "Getting CDNRA Partial Match Records...";

                    /* Assign a Delay. */
                    await Task.Delay(20);

                    /* Initialize a new instance of Invoice Category Collection. */
                    CdnraPartialMatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();

                    /* Get the CDNRA Partial Match Records. */
                    var CdnraPartialMatchInvoices = (from x in DataSourceAutoFillCDNRA
                                                     where x.ReconcilationFlag == 2 && !string.IsNullOrEmpty(x.SupplierGstin)
                                                     orderby x.SupplierGstin, x.DocumentDate, x.DocumentNumber
                                                     select x).ToList();
                    // Each flag-2 auto row is paired with a flag-2 purchase row that agrees on
                    // GSTIN and DocumentType. It must also agree on all but at most one of eight
                    // fields: document number, document date, taxable value, total tax, IGST,
                    // CGST, SGST and cess. Rows are walked in GSTIN, date, number order, and each
                    // found purchase row is appended right after its auto row. A purchase row can
                    // also be picked by more than one auto row.
                    if (CdnraPartialMatchInvoices != null)
                    {
                        /* Iterate through the Partial Match Records. */
                        foreach (var CdnraPartialMatchInvItem in CdnraPartialMatchInvoices)
                        {
                            /* Get the Matching Data from Purchase Register Table. */
                            var CdnraPartialMatchInvItmPR = new AnnualPurchaseRegisterInfo();

                            // IsChecked is a nullable bool, and .Value throws when it is null,
                            // which ends the method through the catch. When the box is checked,
                            // amounts are compared with a rounding tolerance; otherwise they must
                            // be exactly equal. In both branches the placeholder instance from the
                            // line above is replaced by the FirstOrDefault result, which is null
                            // when nothing matches.
                            if (chkMatchWithRounding.IsChecked.Value)
                            {
                                // Each amount passes if its whole-number rounding agrees, its
                                // floor agrees, or it differs by at most 1, with null taken as 0.
                                // For TaxableValue 1000.40 against 1001.30, rounding gives 1000
                                // and 1001 and floors give 1000 and 1001, but the difference of
                                // 0.90 is within 1, so it passes. For 1000.00 against 1001.60, all
                                // three tests fail. The eight OR groups leave out, in order, SGST,
                                // CGST, cess, IGST, total tax, taxable value, document date and
                                // document number. GSTIN here is uppercased but not trimmed.
                                CdnraPartialMatchInvItmPR = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag == 2 && x.SupplierGstin.ToUpper() == CdnraPartialMatchInvItem.SupplierGstin.ToUpper() && x.DocumentType == CdnraPartialMatchInvItem.DocumentType && ((x.DocumentNumber.Trim().ToUpper() == CdnraPartialMatchInvItem.DocumentNumber.Trim().ToUpper()
                                && x.DocumentDate == CdnraPartialMatchInvItem.DocumentDate
                                && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.TaxableValue ?? 0, 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.TaxableValue ?? 0) || Math.Abs((x.TaxableValue ?? 0) - (CdnraPartialMatchInvItem.TaxableValue ?? 0)) <= 1)
                                && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (CdnraPartialMatchInvItem.TotalTax ?? 0)) <= 1)
                                && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (CdnraPartialMatchInvItem.Igst ?? 0)) <= 1)
                                && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (CdnraPartialMatchInvItem.Cess ?? 0)) <= 1)
                                && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (CdnraPartialMatchInvItem.Cgst ?? 0)) <= 1))
                                || (x.DocumentNumber.Trim().ToUpper() == CdnraPartialMatchInvItem.DocumentNumber.Trim().ToUpper()
                                && x.DocumentDate == CdnraPartialMatchInvItem.DocumentDate
                                && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.TaxableValue ?? 0, 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.TaxableValue ?? 0) || Math.Abs((x.TaxableValue ?? 0) - (CdnraPartialMatchInvItem.TaxableValue ?? 0)) <= 1)
                                && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (CdnraPartialMatchInvItem.TotalTax ?? 0)) <= 1)
                                && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (CdnraPartialMatchInvItem.Igst ?? 0)) <= 1)
                                && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (CdnraPartialMatchInvItem.Cess ?? 0)) <= 1)
                                && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (CdnraPartialMatchInvItem.Sgst ?? 0)) <= 1))
                                || (x.DocumentNumber.Trim().ToUpper() == CdnraPartialMatchInvItem.DocumentNumber.Trim().ToUpper()
                                && x.DocumentDate == CdnraPartialMatchInvItem.DocumentDate
                                && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.TaxableValue ?? 0, 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.TaxableValue ?? 0) || Math.Abs((x.TaxableValue ?? 0) - (CdnraPartialMatchInvItem.TaxableValue ?? 0)) <= 1)
                                && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (CdnraPartialMatchInvItem.TotalTax ?? 0)) <= 1)
                                && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (CdnraPartialMatchInvItem.Igst ?? 0)) <= 1)
                                && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (CdnraPartialMatchInvItem.Cgst ?? 0)) <= 1)
                                && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (CdnraPartialMatchInvItem.Sgst ?? 0)) <= 1))
                                || (x.DocumentNumber.Trim().ToUpper() == CdnraPartialMatchInvItem.DocumentNumber.Trim().ToUpper()
                                && x.DocumentDate == CdnraPartialMatchInvItem.DocumentDate
                                && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.TaxableValue ?? 0, 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.TaxableValue ?? 0) || Math.Abs((x.TaxableValue ?? 0) - (CdnraPartialMatchInvItem.TaxableValue ?? 0)) <= 1)
                                && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (CdnraPartialMatchInvItem.TotalTax ?? 0)) <= 1)
                                && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (CdnraPartialMatchInvItem.Cess ?? 0)) <= 1)
                                && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (CdnraPartialMatchInvItem.Cgst ?? 0)) <= 1)
                                && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (CdnraPartialMatchInvItem.Sgst ?? 0)) <= 1))
                                || (x.DocumentNumber.Trim().ToUpper() == CdnraPartialMatchInvItem.DocumentNumber.Trim().ToUpper()
                                && x.DocumentDate == CdnraPartialMatchInvItem.DocumentDate
                                && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.TaxableValue ?? 0, 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.TaxableValue ?? 0) || Math.Abs((x.TaxableValue ?? 0) - (CdnraPartialMatchInvItem.TaxableValue ?? 0)) <= 1)
                                && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (CdnraPartialMatchInvItem.Igst ?? 0)) <= 1)
                                && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (CdnraPartialMatchInvItem.Cess ?? 0)) <= 1)
                                && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (CdnraPartialMatchInvItem.Cgst ?? 0)) <= 1)
                                && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (CdnraPartialMatchInvItem.Sgst ?? 0)) <= 1))
                                || (x.DocumentNumber.Trim().ToUpper() == CdnraPartialMatchInvItem.DocumentNumber.Trim().ToUpper()
                                && x.DocumentDate == CdnraPartialMatchInvItem.DocumentDate
                                && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (CdnraPartialMatchInvItem.TotalTax ?? 0)) <= 1)
                                && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (CdnraPartialMatchInvItem.Igst ?? 0)) <= 1)
                                && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (CdnraPartialMatchInvItem.Cess ?? 0)) <= 1)
                                && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (CdnraPartialMatchInvItem.Cgst ?? 0)) <= 1)
                                && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (CdnraPartialMatchInvItem.Sgst ?? 0)) <= 1))
                                || (x.DocumentNumber.Trim().ToUpper() == CdnraPartialMatchInvItem.DocumentNumber.Trim().ToUpper()
                                && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.TaxableValue ?? 0, 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.TaxableValue ?? 0) || Math.Abs((x.TaxableValue ?? 0) - (CdnraPartialMatchInvItem.TaxableValue ?? 0)) <= 1)
                                && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (CdnraPartialMatchInvItem.TotalTax ?? 0)) <= 1)
                                && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (CdnraPartialMatchInvItem.Igst ?? 0)) <= 1)
                                && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (CdnraPartialMatchInvItem.Cess ?? 0)) <= 1)
                                && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (CdnraPartialMatchInvItem.Cgst ?? 0)) <= 1)
                                && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (CdnraPartialMatchInvItem.Sgst ?? 0)) <= 1))
                                || (x.DocumentDate == CdnraPartialMatchInvItem.DocumentDate
                                && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.TaxableValue ?? 0, 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.TaxableValue ?? 0) || Math.Abs((x.TaxableValue ?? 0) - (CdnraPartialMatchInvItem.TaxableValue ?? 0)) <= 1)
                                && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (CdnraPartialMatchInvItem.TotalTax ?? 0)) <= 1)
                                && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (CdnraPartialMatchInvItem.Igst ?? 0)) <= 1)
                                && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (CdnraPartialMatchInvItem.Cess ?? 0)) <= 1)
                                && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (CdnraPartialMatchInvItem.Cgst ?? 0)) <= 1)
                                && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(CdnraPartialMatchInvItem?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(CdnraPartialMatchInvItem?.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (CdnraPartialMatchInvItem.Sgst ?? 0)) <= 1))));
                            }
                            else
                            {
                                // The exact branch has the same eight groups in the same order,
                                // each leaving out one field, but every compared amount must be
                                // equal, and null matches only null. For example, IGST 180.00
                                // against 180.50 with everything else equal still pairs through
                                // the fourth group, which leaves out IGST. A second differing
                                // field would leave the auto row without a partner.
                                CdnraPartialMatchInvItmPR = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag == 2 && x.SupplierGstin.ToUpper() == CdnraPartialMatchInvItem.SupplierGstin.ToUpper() && x.DocumentType == CdnraPartialMatchInvItem.DocumentType && ((x.DocumentNumber.Trim().ToUpper() == CdnraPartialMatchInvItem.DocumentNumber.Trim().ToUpper()
                                && x.DocumentDate == CdnraPartialMatchInvItem.DocumentDate
                                && x.TaxableValue == CdnraPartialMatchInvItem.TaxableValue
                                && x.TotalTax == CdnraPartialMatchInvItem.TotalTax
                                && x.Igst == CdnraPartialMatchInvItem.Igst
                                && x.Cess == CdnraPartialMatchInvItem.Cess
                                && x.Cgst == CdnraPartialMatchInvItem.Cgst)
                                || (x.DocumentNumber.Trim().ToUpper() == CdnraPartialMatchInvItem.DocumentNumber.Trim().ToUpper()
                                && x.DocumentDate == CdnraPartialMatchInvItem.DocumentDate
                                && x.TaxableValue == CdnraPartialMatchInvItem.TaxableValue
                                && x.TotalTax == CdnraPartialMatchInvItem.TotalTax
                                && x.Igst == CdnraPartialMatchInvItem.Igst
                                && x.Cess == CdnraPartialMatchInvItem.Cess
                                && x.Sgst == CdnraPartialMatchInvItem.Sgst)
                                || (x.DocumentNumber.Trim().ToUpper() == CdnraPartialMatchInvItem.DocumentNumber.Trim().ToUpper()
                                && x.DocumentDate == CdnraPartialMatchInvItem.DocumentDate
                                && x.TaxableValue == CdnraPartialMatchInvItem.TaxableValue
                                && x.TotalTax == CdnraPartialMatchInvItem.TotalTax
                                && x.Igst == CdnraPartialMatchInvItem.Igst
                                && x.Cgst == CdnraPartialMatchInvItem.Cgst
                                && x.Sgst == CdnraPartialMatchInvItem.Sgst)
                                || (x.DocumentNumber.Trim().ToUpper() == CdnraPartialMatchInvItem.DocumentNumber.Trim().ToUpper()
                                && x.DocumentDate == CdnraPartialMatchInvItem.DocumentDate
                                && x.TaxableValue == CdnraPartialMatchInvItem.TaxableValue
                                && x.TotalTax == CdnraPartialMatchInvItem.TotalTax
                                && x.Cess == CdnraPartialMatchInvItem.Cess
                                && x.Cgst == CdnraPartialMatchInvItem.Cgst
                                && x.Sgst == CdnraPartialMatchInvItem.Sgst)
                                || (x.DocumentNumber.Trim().ToUpper() == CdnraPartialMatchInvItem.DocumentNumber.Trim().ToUpper()
                                && x.DocumentDate == CdnraPartialMatchInvItem.DocumentDate
                                && x.TaxableValue == CdnraPartialMatchInvItem.TaxableValue
                                && x.Igst == CdnraPartialMatchInvItem.Igst
                                && x.Cess == CdnraPartialMatchInvItem.Cess
                                && x.Cgst == CdnraPartialMatchInvItem.Cgst
                                && x.Sgst == CdnraPartialMatchInvItem.Sgst)
                                || (x.DocumentNumber.Trim().ToUpper() == CdnraPartialMatchInvItem.DocumentNumber.Trim().ToUpper()
                                && x.DocumentDate == CdnraPartialMatchInvItem.DocumentDate
                                && x.TotalTax == CdnraPartialMatchInvItem.TotalTax
                                && x.Igst == CdnraPartialMatchInvItem.Igst
                                && x.Cess == CdnraPartialMatchInvItem.Cess
                                && x.Cgst == CdnraPartialMatchInvItem.Cgst
                                && x.Sgst == CdnraPartialMatchInvItem.Sgst)
                                || (x.DocumentNumber.Trim().ToUpper() == CdnraPartialMatchInvItem.DocumentNumber.Trim().ToUpper()
                                && x.TaxableValue == CdnraPartialMatchInvItem.TaxableValue
                                && x.TotalTax == CdnraPartialMatchInvItem.TotalTax
                                && x.Igst == CdnraPartialMatchInvItem.Igst
                                && x.Cess == CdnraPartialMatchInvItem.Cess
                                && x.Cgst == CdnraPartialMatchInvItem.Cgst
                                && x.Sgst == CdnraPartialMatchInvItem.Sgst)
                                || (x.DocumentDate == CdnraPartialMatchInvItem.DocumentDate
                                && x.TaxableValue == CdnraPartialMatchInvItem.TaxableValue
                                && x.TotalTax == CdnraPartialMatchInvItem.TotalTax
                                && x.Igst == CdnraPartialMatchInvItem.Igst
                                && x.Cess == CdnraPartialMatchInvItem.Cess
                                && x.Cgst == CdnraPartialMatchInvItem.Cgst
                                && x.Sgst == CdnraPartialMatchInvItem.Sgst)));
                            }

                            /* Update the Flags */
                            CdnraPartialMatchInvItem.CessMismatchFlag = 0;
                            // Flags are reset before comparing for the same reason as in the
                            // mismatch stage. These auto-filled objects are changed in place and
                            // may carry 2s from an earlier call.
                            CdnraPartialMatchInvItem.CgstMismatchFlag = 0;
                            CdnraPartialMatchInvItem.DocumentDateMismatchFlag = 0;
                            CdnraPartialMatchInvItem.DocumentNumberMismatchFlag = 0;
                            // Document number can be the one field a group leaves out, so this
                            // flag is not guaranteed to stay 0 for a found partner.
                            CdnraPartialMatchInvItem.DocumentTypeMismatchFlag = 0;
                            CdnraPartialMatchInvItem.IgstMismatchFlag = 0;
                            CdnraPartialMatchInvItem.SgstMismatchFlag = 0;
                            // GSTIN is a lookup key in every group, so this flag stays 0 whenever
                            // a partner is found.
                            CdnraPartialMatchInvItem.SupplierGstinMismatchFlag = 0;
                            CdnraPartialMatchInvItem.TaxableValueMismatchFlag = 0;
                            CdnraPartialMatchInvItem.TotalAmountMismatchFlag = 0;
                            // The TotalTax flag is reset together with the others, so an earlier 2
                            // cannot survive a now-agreeing total.
                            CdnraPartialMatchInvItem.TotalTaxMismatchFlag = 0;

                            /* Supplier Gstin Trade Name is Missing. Get the Trade Name from Gstin Tables. */
                            if (string.IsNullOrEmpty(CdnraPartialMatchInvItem.TradeName))
                            {
                                // Naming uses the same two steps as in the mismatch stage. This
                                // exact-GSTIN lookup yields TraderName or an empty string. An
                                // empty result lets the later trimmed, uppercased lookup try
                                // again, with LegalName as its fallback.
                                CdnraPartialMatchInvItem.TradeName = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN == CdnraPartialMatchInvItem.SupplierGstin)?.TraderName ?? "";
                            }

                            /* Check if the Purchase Data is NULL. */
                            if (CdnraPartialMatchInvItmPR == null)
                            {
                                /* Update the Flags. */
                                CdnraPartialMatchInvItem.CessMismatchFlag = 2;
                                // With no partner found, every flag becomes 2, so the row shows as
                                // differing in all eleven fields and stands alone in
                                // CdnraPartialMatch.
                                CdnraPartialMatchInvItem.CgstMismatchFlag = 2;
                                CdnraPartialMatchInvItem.DocumentDateMismatchFlag = 2;
                                CdnraPartialMatchInvItem.DocumentNumberMismatchFlag = 2;
                                CdnraPartialMatchInvItem.DocumentTypeMismatchFlag = 2;
                                CdnraPartialMatchInvItem.IgstMismatchFlag = 2;
                                CdnraPartialMatchInvItem.SgstMismatchFlag = 2;
                                CdnraPartialMatchInvItem.SupplierGstinMismatchFlag = 2;
                                CdnraPartialMatchInvItem.TaxableValueMismatchFlag = 2;
                                CdnraPartialMatchInvItem.TotalAmountMismatchFlag = 2;
                                // After the all-2 assignment, the partner block further down is
                                // skipped because the partner is null, so no purchase row follows
                                // this auto row.
                                CdnraPartialMatchInvItem.TotalTaxMismatchFlag = 2;
                            }
                            else
                            {
                                /* Calculate the Mismatches. */
                                if (CdnraPartialMatchInvItem.Cess != CdnraPartialMatchInvItmPR.Cess)
                                {
                                    // Nulls count as 0 in the rounding lookup but not here. A null
                                    // Cess against 0 can pass the lookup and still set this flag.
                                    CdnraPartialMatchInvItem.CessMismatchFlag = 2;
                                }
                                // Flags use exact comparison even when the lookup used the
                                // tolerance. For example, CGST 90.40 against 90.90 passes the
                                // rounding lookup but sets CgstMismatchFlag to 2.
                                if (CdnraPartialMatchInvItem.Cgst != CdnraPartialMatchInvItmPR.Cgst)
                                {
                                    CdnraPartialMatchInvItem.CgstMismatchFlag = 2;
                                }
                                // The group that leaves out the document date lets a partner with
                                // a different date through, and this check is what marks that
                                // date.
                                if (CdnraPartialMatchInvItem.DocumentDate != CdnraPartialMatchInvItmPR.DocumentDate)
                                {
                                    CdnraPartialMatchInvItem.DocumentDateMismatchFlag = 2;
                                }
                                // Likewise, the group without document number can pair rows whose
                                // numbers differ. This check, made after Trim and ToUpper, marks
                                // that case.
                                if (CdnraPartialMatchInvItem.DocumentNumber.ToString().Trim().ToUpper() != CdnraPartialMatchInvItmPR.DocumentNumber.ToString().Trim().ToUpper())
                                {
                                    CdnraPartialMatchInvItem.DocumentNumberMismatchFlag = 2;
                                }
                                // DocumentType is a lookup key in this stage, so this flag stays 0
                                // whenever a partner exists.
                                if (CdnraPartialMatchInvItem.DocumentType != CdnraPartialMatchInvItmPR.DocumentType)
                                {
                                    CdnraPartialMatchInvItem.DocumentTypeMismatchFlag = 2;
                                }
                                // IGST can be the field left out of the fourth group, so a found
                                // partner may differ here even with rounding off.
                                if (CdnraPartialMatchInvItem.Igst != CdnraPartialMatchInvItmPR.Igst)
                                {
                                    CdnraPartialMatchInvItem.IgstMismatchFlag = 2;
                                }
                                // SGST is the field left out of the first group. A pair that
                                // differs only in SGST is found and then flagged here.
                                if (CdnraPartialMatchInvItem.Sgst != CdnraPartialMatchInvItmPR.Sgst)
                                {
                                    CdnraPartialMatchInvItem.SgstMismatchFlag = 2;
                                }
                                // The lookup compared GSTINs after ToUpper only. Strings equal
                                // that way are also equal after Trim and ToUpper, so this flag
                                // stays 0 for a found partner.
                                if (CdnraPartialMatchInvItem.SupplierGstin.ToString().Trim().ToUpper() != CdnraPartialMatchInvItmPR.SupplierGstin.ToString().Trim().ToUpper())
                                {
                                    CdnraPartialMatchInvItem.SupplierGstinMismatchFlag = 2;
                                }
                                // Taxable value is the field left out of the sixth group. It can
                                // also differ by up to 1 under the rounding tolerance, and both
                                // cases land here.
                                if (CdnraPartialMatchInvItem.TaxableValue != CdnraPartialMatchInvItmPR.TaxableValue)
                                {
                                    CdnraPartialMatchInvItem.TaxableValueMismatchFlag = 2;
                                }
                                // TotalAmount is in none of the eight groups, so it can differ
                                // freely on a matched pair.
                                if (CdnraPartialMatchInvItem.TotalAmount != CdnraPartialMatchInvItmPR.TotalAmount)
                                {
                                    CdnraPartialMatchInvItem.TotalAmountMismatchFlag = 2;
                                }
                                // Total tax is the field left out of the fifth group, so with
                                // rounding off this is the only way a found pair shows a total-tax
                                // difference.
                                if (CdnraPartialMatchInvItem.TotalTax != CdnraPartialMatchInvItmPR.TotalTax)
                                {
                                    CdnraPartialMatchInvItem.TotalTaxMismatchFlag = 2;
                                }
                            }

                            /* Supplier Gstin Trade Name is Missing. Get the Trade Name from Gstin Tables. */
                            if (string.IsNullOrEmpty(CdnraPartialMatchInvItem.TradeName))
                            {
                                /* Get the Supplier Gstin Master List. */
                                var SupplierGstinFilter = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.Trim().ToUpper() == CdnraPartialMatchInvItem.SupplierGstin.Trim().ToUpper());

                                /* Check if the Supplier Gstin Master List is not NULL. */
                                if (SupplierGstinFilter != null)
                                {
                                    /* Check if the Supplier Gstin Trade Name is not NULL or Empty, Set the Trade Name. */
                                    if (!string.IsNullOrEmpty(SupplierGstinFilter.TraderName))
                                    {
                                        /* Set the Trade Name. */
                                        CdnraPartialMatchInvItem.TradeName = SupplierGstinFilter.TraderName ?? "";
                                    }
                                    /* Set the Legal Name. */
                                    else
                                    {
                                        /* Set the Legal Name. */
                                        CdnraPartialMatchInvItem.TradeName = SupplierGstinFilter.LegalName ?? "";
                                    }
                                }
                            }

                            /* Add the Data to the Collection. */
                            CdnraPartialMatch.Add(CdnraPartialMatchInvItem);

                            /* Check if the Purchase Data is Not Null. */
                            if (CdnraPartialMatchInvItmPR != null)
                            {
                                /* Supplier Gstin Trade Name is Missing. Get the Trade Name from Gstin Tables. */
                                if (string.IsNullOrEmpty(CdnraPartialMatchInvItmPR.TradeName))
                                {
                                    /* Get the Supplier Gstin Master List. */
                                    var SupplierGstinFilter = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.Trim().ToUpper() == CdnraPartialMatchInvItmPR.SupplierGstin.Trim().ToUpper());

                                    /* Check if the Supplier Gstin Master List is not NULL. */
                                    if (SupplierGstinFilter != null)
                                    {
                                        /* Check if the Supplier Gstin Trade Name is not NULL or Empty, Set the Trade Name. */
                                        if (!string.IsNullOrEmpty(SupplierGstinFilter.TraderName))
                                        {
                                            /* Set the Trade Name. */
                                            CdnraPartialMatchInvItmPR.TradeName = SupplierGstinFilter.TraderName ?? "";
                                        }
                                        /* Set the Legal Name. */
                                        else
                                        {
                                            /* Set the Legal Name. */
                                            CdnraPartialMatchInvItmPR.TradeName = SupplierGstinFilter.LegalName ?? "";
                                        }
                                    }
                                }

                                /* Update the Filing Period from the Auto Filled Record. */
                                CdnraPartialMatchInvItmPR.FilingPeriodInAnx2 = CdnraPartialMatchInvItem.FilingPeriod;

                                /* Add the Data to the Collection. */
                                CdnraPartialMatch.Add(CdnraPartialMatchInvItmPR);
                            }
                        }
                    }

                    /* Update the Progress Text. */
                    ProgressPanel.progressText = "Getting CDNRA Probable Match Records...";

                    /* Assign a Delay. */
                    await Task.Delay(20);

                    /* Initialize a new instance of Probable Match Collection. */
                    CdnraProbableMatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();

                    /* Get the CDNRA Probable Match Records. */
                    var cdnraProbableMatchInvoices = (from x in DataSourceAutoFillCDNRA
                                                      where x.ReconcilationFlag == 3 && !string.IsNullOrEmpty(x.SupplierGstin)
                                                      orderby x.SupplierGstin, x.DocumentDate, x.DocumentNumber
                                                      select x).ToList();
                    // Each flag-3 auto row is paired with a flag-3 purchase row whose document
                    // number, date and every amount agree. Either the GSTIN or the DocumentType
                    // may differ, as long as the other one matches. Rows are walked in GSTIN,
                    // date, number order, and a found purchase row follows its auto row in
                    // CdnraProbableMatch.
                    if (cdnraProbableMatchInvoices != null)
                    {
                        /* Iterate through the Probable Match Records. */
                        foreach (var CdnraProbableMatchInvItem in cdnraProbableMatchInvoices)
                        {
                            /* Get the Probable Match Data from Purchase Register Table. */
                            var CdnraProbableMatchInvItmPR = new AnnualPurchaseRegisterInfo();
                            // This is the same nullable checkbox as in the partial stage. When
                            // checked, the tolerance is used on amounts; when unchecked, amounts
                            // must be exactly equal. The placeholder instance is replaced by the
                            // lookup result or by null.
                            if (chkMatchWithRounding.IsChecked.Value)
                            {

                                // Here the tolerance applies to all six amounts at once, with no
                                // field allowed to drop out. The document number must match after
                                // Trim and ToUpper. For example, rows with the same number, date,
                                // amounts and DocumentType still pair even when GSTIN is '29AAA'
                                // against '29AAB'. The flag checks below then mark
                                // SupplierGstinMismatchFlag as 2.
                                CdnraProbableMatchInvItmPR = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag == 3 &&
                                ((x.SupplierGstin.ToString().Trim().ToUpper() == CdnraProbableMatchInvItem.SupplierGstin.ToString().Trim().ToUpper() ||
                                x.DocumentType == CdnraProbableMatchInvItem.DocumentType) && x.DocumentNumber.ToString().Trim().ToUpper() == CdnraProbableMatchInvItem.DocumentNumber.ToString().Trim().ToUpper() &&
                                ((Math.Round(x.TaxableValue ?? 0, 0) == Math.Round(CdnraProbableMatchInvItem.TaxableValue ?? 0, 0) || Math.Floor(x.TaxableValue ?? 0) == Math.Floor(CdnraProbableMatchInvItem.TaxableValue ?? 0) || Math.Abs((x.TaxableValue ?? 0) - (CdnraProbableMatchInvItem.TaxableValue ?? 0)) <= 1) &&
                                x.DocumentDate == CdnraProbableMatchInvItem.DocumentDate &&
                                (Math.Round(x.TotalTax ?? 0, 0) == Math.Round(CdnraProbableMatchInvItem.TotalTax ?? 0, 0) || Math.Floor(x.TotalTax ?? 0) == Math.Floor(CdnraProbableMatchInvItem.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (CdnraProbableMatchInvItem.TotalTax ?? 0)) <= 1) &&
                                (Math.Round(x.Igst ?? 0, 0) == Math.Round(CdnraProbableMatchInvItem.Igst ?? 0, 0) || Math.Floor(x.Igst ?? 0) == Math.Floor(CdnraProbableMatchInvItem.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (CdnraProbableMatchInvItem.Igst ?? 0)) <= 1) &&
                                (Math.Round(x.Cgst ?? 0, 0) == Math.Round(CdnraProbableMatchInvItem.Cgst ?? 0, 0) || Math.Floor(x.Cgst ?? 0) == Math.Floor(CdnraProbableMatchInvItem.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (CdnraProbableMatchInvItem.Cgst ?? 0)) <= 1) &&
                                (Math.Round(x.Sgst ?? 0, 0) == Math.Round(CdnraProbableMatchInvItem.Sgst ?? 0, 0) || Math.Floor(x.Sgst ?? 0) == Math.Floor(CdnraProbableMatchInvItem.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (CdnraProbableMatchInvItem.Sgst ?? 0)) <= 1) &&
                                (Math.Round(x.Cess ?? 0, 0) == Math.Round(CdnraProbableMatchInvItem.Cess ?? 0, 0) || Math.Floor(x.Cess ?? 0) == Math.Floor(CdnraProbableMatchInvItem.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (CdnraProbableMatchInvItem.Cess ?? 0)) <= 1))));
                            }
                            else
                            {
                                // This is the exact form of the same test. GSTIN or DocumentType
                                // must agree, and document number, date and all six amounts must
                                // be equal, with null equal only to null.
                                CdnraProbableMatchInvItmPR = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag == 3 &&
                                ((x.SupplierGstin.ToString().Trim().ToUpper() == CdnraProbableMatchInvItem.SupplierGstin.ToString().Trim().ToUpper() ||
                                x.DocumentType == CdnraProbableMatchInvItem.DocumentType) && x.DocumentNumber.ToString().Trim().ToUpper() == CdnraProbableMatchInvItem.DocumentNumber.ToString().Trim().ToUpper() &&
                                (x.TaxableValue == CdnraProbableMatchInvItem.TaxableValue &&
                                x.DocumentDate == CdnraProbableMatchInvItem.DocumentDate &&
                                x.TotalTax == CdnraProbableMatchInvItem.TotalTax &&
                                x.Igst == CdnraProbableMatchInvItem.Igst &&
                                x.Cgst == CdnraProbableMatchInvItem.Cgst &&
                                x.Sgst == CdnraProbableMatchInvItem.Sgst &&
                                x.Cess == CdnraProbableMatchInvItem.Cess)));
                            }


                            /* Update the Flags */
                            CdnraProbableMatchInvItem.CessMismatchFlag = 0;
                            // Flags are reset to 0 first, since these auto-filled objects are
                            // changed in place and keep their flags between calls.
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

                            /* Supplier Gstin Trade Name is Missing. Get the Trade Name from Gstin Tables. */
                            if (string.IsNullOrEmpty(CdnraProbableMatchInvItem.TradeName))
                            {
                                // Naming follows the same two steps as the other stages: an exact
                                // GSTIN match for TraderName here, then a trimmed, uppercased
                                // retry with LegalName as fallback further down when this leaves
                                // an empty name.
                                CdnraProbableMatchInvItem.TradeName = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN == CdnraProbableMatchInvItem.SupplierGstin)?.TraderName ?? "";
                            }

                            /* Check if the Purchase Data is NULL. */
                            if (CdnraProbableMatchInvItmPR == null)
                            {
                                /* Update the Flags. */
                                CdnraProbableMatchInvItem.CessMismatchFlag = 2;
                                // With no probable partner, all eleven flags become 2 and the auto
                                // row is added alone.
                                CdnraProbableMatchInvItem.CgstMismatchFlag = 2;
                                CdnraProbableMatchInvItem.DocumentDateMismatchFlag = 2;
                                CdnraProbableMatchInvItem.DocumentNumberMismatchFlag = 2;
                                CdnraProbableMatchInvItem.DocumentTypeMismatchFlag = 2;
                                CdnraProbableMatchInvItem.IgstMismatchFlag = 2;
                                CdnraProbableMatchInvItem.SgstMismatchFlag = 2;
                                CdnraProbableMatchInvItem.SupplierGstinMismatchFlag = 2;
                                CdnraProbableMatchInvItem.TaxableValueMismatchFlag = 2;
                                CdnraProbableMatchInvItem.TotalAmountMismatchFlag = 2;
                                // Once every flag is 2, the field-by-field checks are skipped, and
                                // so is the partner block, because the partner is null.
                                CdnraProbableMatchInvItem.TotalTaxMismatchFlag = 2;
                            }
                            else
                            {
                                /* Calculate the Mismatches. */
                                if (CdnraProbableMatchInvItem.Cess != CdnraProbableMatchInvItmPR.Cess)
                                {
                                    // With rounding on, amounts can pass the lookup while
                                    // differing by up to 1, so these exact checks may flag any of
                                    // the six amounts. With rounding off, a found partner leaves
                                    // all six at 0.
                                    CdnraProbableMatchInvItem.CessMismatchFlag = 2;
                                }
                                if (CdnraProbableMatchInvItem.Cgst != CdnraProbableMatchInvItmPR.Cgst)
                                {
                                    CdnraProbableMatchInvItem.CgstMismatchFlag = 2;
                                }
                                // Document date and document number must match in both lookup
                                // forms, so this flag and the next stay 0 for a found partner.
                                if (CdnraProbableMatchInvItem.DocumentDate != CdnraProbableMatchInvItmPR.DocumentDate)
                                {
                                    CdnraProbableMatchInvItem.DocumentDateMismatchFlag = 2;
                                }
                                if (CdnraProbableMatchInvItem.DocumentNumber.ToString().Trim().ToUpper() != CdnraProbableMatchInvItmPR.DocumentNumber.ToString().Trim().ToUpper())
                                {
                                    CdnraProbableMatchInvItem.DocumentNumberMismatchFlag = 2;
                                }
                                // Only one of DocumentType and GSTIN had to agree, so for a found
                                // partner at most one of this flag and SupplierGstinMismatchFlag
                                // can be 2.
                                if (CdnraProbableMatchInvItem.DocumentType != CdnraProbableMatchInvItmPR.DocumentType)
                                {
                                    CdnraProbableMatchInvItem.DocumentTypeMismatchFlag = 2;
                                }
                                if (CdnraProbableMatchInvItem.Igst != CdnraProbableMatchInvItmPR.Igst)
                                {
                                    CdnraProbableMatchInvItem.IgstMismatchFlag = 2;
                                }
                                if (CdnraProbableMatchInvItem.Sgst != CdnraProbableMatchInvItmPR.Sgst)
                                {
                                    CdnraProbableMatchInvItem.SgstMismatchFlag = 2;
                                }
                                // GSTIN is compared with Trim and ToUpper, just as in the lookup's
                                // GSTIN branch, so a partner found through DocumentType with a
                                // different GSTIN is marked here.
                                if (CdnraProbableMatchInvItem.SupplierGstin.ToString().Trim().ToUpper() != CdnraProbableMatchInvItmPR.SupplierGstin.ToString().Trim().ToUpper())
                                {
                                    CdnraProbableMatchInvItem.SupplierGstinMismatchFlag = 2;
                                }
                                // With rounding on, TaxableValue 1000.40 against 1001.30 passes
                                // the lookup but is flagged 2 here.
                                if (CdnraProbableMatchInvItem.TaxableValue != CdnraProbableMatchInvItmPR.TaxableValue)
                                {
                                    CdnraProbableMatchInvItem.TaxableValueMismatchFlag = 2;
                                }
                                // TotalAmount is outside the lookup and can differ on a found
                                // partner.
                                if (CdnraProbableMatchInvItem.TotalAmount != CdnraProbableMatchInvItmPR.TotalAmount)
                                {
                                    CdnraProbableMatchInvItem.TotalAmountMismatchFlag = 2;
                                }
                                if (CdnraProbableMatchInvItem.TotalTax != CdnraProbableMatchInvItmPR.TotalTax)
                                {
                                    CdnraProbableMatchInvItem.TotalTaxMismatchFlag = 2;
                                }
                            }

                            /* Supplier Gstin Trade Name is Missing. Get the Trade Name from Gstin Tables. */
                            if (string.IsNullOrEmpty(CdnraProbableMatchInvItem.TradeName))
                            {
                                /* Get the Supplier Gstin Master List. */
                                var SupplierGstinFilter = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.Trim().ToUpper() == CdnraProbableMatchInvItem.SupplierGstin.Trim().ToUpper());

                                /* Check if the Supplier Gstin Master List is not NULL. */
                                if (SupplierGstinFilter != null)
                                {
                                    /* Check if the Supplier Gstin Trade Name is not NULL or Empty, Set the Trade Name. */
                                    if (!string.IsNullOrEmpty(SupplierGstinFilter.TraderName))
                                    {
                                        /* Set the Trade Name. */
                                        CdnraProbableMatchInvItem.TradeName = SupplierGstinFilter.TraderName ?? "";
                                    }
                                    /* Set the Legal Name. */
                                    else
                                    {
                                        /* Set the Legal Name. */
                                        CdnraProbableMatchInvItem.TradeName = SupplierGstinFilter.LegalName ?? "";
                                    }
                                }
                            }

                            /* Add the Data to the Collection. */
                            CdnraProbableMatch.Add(CdnraProbableMatchInvItem);

                            /* Check if the Purchase Data is Not Null. */
                            if (CdnraProbableMatchInvItmPR != null)
                            {
                                /* Supplier Gstin Trade Name is Missing. Get the Trade Name from Gstin Tables. */
                                if (string.IsNullOrEmpty(CdnraProbableMatchInvItmPR.TradeName))
                                {
                                    /* Get the Supplier Gstin Master List. */
                                    var SupplierGstinFilter = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.Trim().ToUpper() == CdnraProbableMatchInvItmPR.SupplierGstin.Trim().ToUpper());

                                    /* Check if the Supplier Gstin Master List is not NULL. */
                                    if (SupplierGstinFilter != null)
                                    {
                                        /* Check if the Supplier Gstin Trade Name is not NULL or Empty, Set the Trade Name. */
                                        if (!string.IsNullOrEmpty(SupplierGstinFilter.TraderName))
                                        {
                                            /* Set the Trade Name. */
                                            CdnraProbableMatchInvItmPR.TradeName = SupplierGstinFilter.TraderName ?? "";
                                        }
                                        /* Set the Legal Name. */
                                        else
                                        {
                                            /* Set the Legal Name. */
                                            CdnraProbableMatchInvItmPR.TradeName = SupplierGstinFilter.LegalName ?? "";
                                        }
                                    }
                                }

                                /* Update the Filing Period from Probable Match */
                                CdnraProbableMatchInvItmPR.FilingPeriodInAnx2 = CdnraProbableMatchInvItem.FilingPeriod;

                                /* Add the Data to the Collection. */
                                CdnraProbableMatch.Add(CdnraProbableMatchInvItmPR);
                            }
                        }
                    }
                }

                /* Calculate the Counts. */
                var CdnraExactMatchCount = CdnraExactMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Count() ?? 0;
                // Each count keeps only rows whose ViewMode equals 'Auto Filled Data' and that
                // have at least one of SupplierGstin, TaxableValue or DocumentNumber set. Purchase
                // partners are therefore left out unless they carry that ViewMode. For example,
                // two auto rows and two partners with another ViewMode count as 2. A null
                // collection counts as 0 through ?. and ?? 0.
                var CdnraMismatchCount = CdnraMismatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Count() ?? 0;
                // When DataSourceAutoFillCDNRA was null, the match collections were not rebuilt in
                // this call, so these counts reflect whatever they held before.
                var CdnraPartialMatchCount = CdnraPartialMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Count() ?? 0;
                var CdnraProbableMatchCount = CdnraProbableMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Count() ?? 0;
                // The two 'not in' counts apply the same null test without the ViewMode filter.
                var CdnraNotInGstr4ACount = CdnraNotInGstr4A?.Where(x => x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null).Count() ?? 0;
                // CdnraNotInPurchaseRegister holds only flag-5 auto-filled rows and no purchase
                // partners, so each of them counts unless all three tested fields are null.
                var CdnraNotInPurchaseRegisterCount = CdnraNotInPurchaseRegister?.Where(x => x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null).Count() ?? 0;

                /* Update the Tab Headers. */
                TabCdnraExactMatchRecord.Header = $"Exact Match({CdnraExactMatchCount})";
                // Each header is the category name followed by its count in parentheses, for
                // example 'Partial Match(3)'. The headers are set only when every stage above
                // finished without an exception.
                TabCdnraPartialMatchRecord.Header = $"Partial Match({CdnraPartialMatchCount})";
                TabCdnraProbableMatchRecord.Header = $"Probable Match({CdnraProbableMatchCount})";
                TabCdnraMismatchRecord.Header = $"Mismatch({CdnraMismatchCount})";
                // The Not in Purchase Register tab takes the flag-5 count computed above.
                TabCdnraNotInPRData.Header = $"Not in Purchase Register({CdnraNotInPurchaseRegisterCount})";
            }
            catch (Exception ex)
            {
                // The exception goes to Logger.DBError along with ProgressPanel. The method then
                // returns normally, so a caller awaiting it sees no exception, and collections
                // already rebuilt stay as they are.
                Logger.DBError(ex, ProgressPanel);
            }
        }


        #endregion
    }
}
