/*
 * RemoveBlankRows checks each GSTR-1 section collection held by DataSource for rows whose key and
 * amount fields are all unset, and passes those rows to RemoveRange on the matching
 * DatabaseContext set. Each section is handled on its own: a null collection is skipped, the
 * filter is turned into a list, and RemoveRange runs only when at least one row matched. The two
 * split HSN summaries are checked only when the filing period or a sandbox API session qualifies.
 * The e-commerce schedules are checked only when IsCorporateVersion and IsEcomScheduleVisible are
 * both true. Any exception is logged and swallowed, and RemoveRange calls already made for earlier
 * sections are not undone here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.Gstr1;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>
        /// A row counts as blank only when every field named in its section's filter is empty, so a
        /// row with any one of those fields filled is kept. Each section tests its own set of
        /// fields, so a new key or amount field on a section type needs its own decision about
        /// whether it joins that section's test.
        /// </summary>
        private void RemoveBlankRows()
        {
            // One try block covers all sections, so an exception in any section stops every later
            // section and ends in the catch below instead of reaching the caller.
            try
            {
                if (DataSource.B2BInvs != null)
                {
                    // For B2B, a row is blank when CTIN is null or "", Rate and InvoiceValue have
                    // no value, and InvoiceNum is null. Example: CTIN "" with everything else
                    // unset is removed, while the same row with InvoiceValue 500 is kept.
                    // InvoiceNum is compared only to null, so an InvoiceNum of "" keeps the row.
                    List<B2BInv> b2BInvs1 = DataSource.B2BInvs.Where(x => (x.CTIN == "" || x.CTIN == null) && x.Rate.HasValue == false && x.InvoiceNum == null && x.InvoiceValue.HasValue == false).ToList();
                    if (b2BInvs1 != null && b2BInvs1.Count > 0)
                    {
                        DatabaseContext.dbGstr1B2BInv.RemoveRange(b2BInvs1);
                    }
                }

                if (DataSource.B2BAInvs != null)
                {
                    // B2B amendment rows use exactly the same blank test as B2B rows.
                    List<B2BAInv> b2BAInvs1 = DataSource.B2BAInvs.Where(x => (x.CTIN == "" || x.CTIN == null) && x.Rate.HasValue == false && x.InvoiceNum == null && x.InvoiceValue.HasValue == false).ToList();
                    if (b2BAInvs1.Count > 0)
                    {
                        DatabaseContext.dbGstr1B2BAInv.RemoveRange(b2BAInvs1);
                    }
                }

                if (DataSource.B2CLInvs != null)
                {
                    // B2CL rows have no CTIN, so place of supply (POS, null or "") takes its place
                    // in the otherwise identical test.
                    List<B2CLInv> b2CLInvs1 = DataSource.B2CLInvs.Where(x => (x.POS == "" || x.POS == null) && x.Rate.HasValue == false && x.InvoiceNum == null && x.InvoiceValue.HasValue == false).ToList();
                    if (b2CLInvs1 != null && b2CLInvs1.Count > 0)
                    {
                        DatabaseContext.dbGstr1B2CLInv.RemoveRange(b2CLInvs1);
                    }
                }

                if (DataSource.B2CLAInvs != null)
                {
                    List<B2CLAInv> b2CLAInvs1 = DataSource.B2CLAInvs.Where(x => (x.POS == "" || x.POS == null) && x.Rate.HasValue == false && x.InvoiceNum == null && x.InvoiceValue.HasValue == false).ToList();
                    if (b2CLAInvs1.Count > 0)
                    {
                        DatabaseContext.dbGstr1B2CLAInv.RemoveRange(b2CLAInvs1);
                    }
                }

                if (DataSource.B2CS != null)
                {
                    // B2CS rows carry no invoice number or value. Blank here means empty POS, null
                    // SupplyType and EcomType, and no Rate or TaxableValue.
                    List<B2CSInv> b2CSInvs1 = DataSource.B2CS.Where(x => (x.POS == "" || x.POS == null) && (x.SupplyType == null) && (x.EcomType == null) && x.Rate.HasValue == false && x.TaxableValue.HasValue == false).ToList();
                    if (b2CSInvs1 != null && b2CSInvs1.Count > 0)
                    {
                        DatabaseContext.dbGstr1B2CS.RemoveRange(b2CSInvs1);
                    }
                }

                if (DataSource.B2CSA != null)
                {
                    // B2CS amendment rows use the same test as B2CS rows.
                    List<B2CSAInv> b2CSAInvs1 = DataSource.B2CSA.Where(x => (x.POS == "" || x.POS == null) && (x.SupplyType == null) && (x.EcomType == null) && x.Rate.HasValue == false && x.TaxableValue.HasValue == false).ToList();
                    if (b2CSAInvs1.Count > 0)
                    {
                        DatabaseContext.dbGstr1B2CSA.RemoveRange(b2CSAInvs1);
                    }
                }

                if (DataSource.Nil != null)
                {
                    // Nil-rated rows have no POS or rate. They are blank when SupplyType is null
                    // and all three outward-supply amounts (nil-rated, non-GST, exempted) are
                    // unset.
                    List<NilSupply> nilSupplies1 = DataSource.Nil.Where(x => x.SupplyType == null && x.NilRatedOutSuppAmount.HasValue == false && x.NonGstOutSuppAmount.HasValue == false && x.ExemptedOutSuppAmount.HasValue == false).ToList();
                    if (nilSupplies1 != null && nilSupplies1.Count > 0)
                    {
                        DatabaseContext.dbGstr1Nil.RemoveRange(nilSupplies1);
                    }
                }

                if (DataSource.Export != null)
                {
                    // Export rows use InvoiceNo rather than InvoiceNum. All of ExportType,
                    // InvoiceNo, ShippingBillNo, InvoiceValue and Rate must be unset.
                    List<ExportInv> exportInvs1 = DataSource.Export.Where(x => x.ExportType == null && x.InvoiceNo == null && x.InvoiceValue.HasValue == false && x.ShippingBillNo == null && x.Rate.HasValue == false).ToList();
                    if (exportInvs1 != null && exportInvs1.Count > 0)
                    {
                        DatabaseContext.dbGstr1ExpInv.RemoveRange(exportInvs1);
                    }
                }

                if (DataSource.ExportAmedment != null)
                {
                    // Export amendment rows share the export test field for field.
                    List<ExportInvAmedment> exportInvAmedments1 = DataSource.ExportAmedment.Where(x => x.ExportType == null && x.InvoiceNo == null && x.InvoiceValue.HasValue == false && x.ShippingBillNo == null && x.Rate.HasValue == false).ToList();
                    if (exportInvAmedments1.Count > 0)
                    {
                        DatabaseContext.dbGstr1ExpInvAmd.RemoveRange(exportInvAmedments1);
                    }
                }

                if (DataSource.TaxLiabilities != null)
                {
                    // For tax liabilities, POS is compared only to null, unlike the B2C sections
                    // where "" also counts as empty. A row with POS "" is therefore kept.
                    List<TaxLiability> taxLiabilities1 = DataSource.TaxLiabilities.Where(x => x.POS == null && x.SupplyType == null && x.AdvanceReceivedAmt.HasValue == false && x.Rate.HasValue == false).ToList();
                    if (taxLiabilities1 != null && taxLiabilities1.Count > 0)
                    {
                        DatabaseContext.dbGstr1TaxLiability.RemoveRange(taxLiabilities1);
                    }
                }

                if (DataSource.TaxLiabilitiesAmedment != null)
                {
                    List<TaxLiabilityAmedment> taxLiabilityAmedments1 = DataSource.TaxLiabilitiesAmedment.Where(x => x.POS == null && x.SupplyType == null && x.AdvanceReceivedAmt.HasValue == false && x.Rate.HasValue == false).ToList();
                    if (taxLiabilityAmedments1.Count > 0)
                    {
                        DatabaseContext.dbGstr1TaxLiabilityAmedment.RemoveRange(taxLiabilityAmedments1);
                    }
                }

                if (DataSource.taxPaid != null)
                {
                    // Tax-paid rows test AdvanceAdjustedAmount where the liability rows test
                    // AdvanceReceivedAmt. The other fields match.
                    List<TaxPaid> taxPaids1 = DataSource.taxPaid.Where(x => x.POS == null && x.SupplyType == null && x.AdvanceAdjustedAmount.HasValue == false && x.Rate.HasValue == false).ToList();
                    if (taxPaids1 != null && taxPaids1.Count > 0)
                    {
                        DatabaseContext.dbGstr1TaxPaid.RemoveRange(taxPaids1);
                    }
                }

                if (DataSource.taxPaidAmedment != null)
                {
                    List<TaxPaidAmedment> taxPaidAmedments1 = DataSource.taxPaidAmedment.Where(x => x.POS == null && x.SupplyType == null && x.AdvanceAdjustedAmount.HasValue == false && x.Rate.HasValue == false).ToList();
                    if (taxPaidAmedments1.Count > 0)
                    {
                        DatabaseContext.dbGstr1TaxPaidAmedment.RemoveRange(taxPaidAmedments1);
                    }
                }

                if (DataSource.HsnSac != null)
                {
                    // An HSN summary row is blank when HsnSac and Description are null and neither
                    // TaxableValue nor TotalValue has a value.
                    List<HsnSummary> hsnSummaries1 = DataSource.HsnSac.Where(x => x.HsnSac == null && x.Description == null && x.TaxableValue.HasValue == false && x.TotalValue.HasValue == false).ToList();
                    if (hsnSummaries1 != null && hsnSummaries1.Count > 0)
                    {
                        DatabaseContext.dbGstr1HsnSum.RemoveRange(hsnSummaries1);
                    }
                }

                // The first four characters of FY are parsed as a year. Example: FY "2025-2026"
                // gives 2025, which is greater than 2024. FilingPeriod must also equal "042025"
                // and the production flag must be set, so with FY "2025-2026" and period "052025"
                // the result is false. An FY that is shorter than four characters or not numeric
                // makes Substring or Convert.ToInt16 throw, which jumps to the catch and skips
                // every later section.
                bool isHsnBifurcated = Convert.ToInt16(FY.Substring(0, 4)) > 2024 && FilingPeriod == "042025" && IsHSNBifurcationInR1andR1AImplementedInProduction;
                bool isSandboxHsnPeriod = false;
                // The sandbox route is tried only when the production condition failed and a
                // session exists.
                if (!isHsnBifurcated && GstSession != null)
                {
                    // Each null-conditional step yields null if any link is missing, which leaves
                    // isSandbox null and the period test false. ToUpper makes the "SANDBOX" match
                    // on the ASP name case-insensitive. The cast throws if GstSession is not an
                    // APISession.
                    bool? isSandbox = ((APISession)GstSession)?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX");
                    // Worked cases with a sandbox session: FY "2023-2024" with Month "07" gives
                    // true, and with Month "05" gives false. FY "2024-2025" gives true for any
                    // month because 2024 > 2023. FY "2022-2023" gives false.
                    isSandboxHsnPeriod = isSandbox == true && ((FY == "2023-2024" && Month != "04" && Month != "05" && Month != "06") || Convert.ToInt16(FY.Substring(0, 4)) > 2023);
                }

                // Outside these conditions the split HSN B2B and B2C collections are left alone,
                // even if they hold blank rows.
                if (isHsnBifurcated || isSandboxHsnPeriod)
                {
                    if (DataSource.HsnB2BSummary != null)
                    {
                        // Both split HSN summaries use the same four-field blank test as the
                        // combined HSN summary.
                        List<HsnB2BSummaryDetail> hsnB2BSummaryDetails1 = DataSource.HsnB2BSummary.Where(x => x.HsnSac == null && x.Description == null && x.TaxableValue.HasValue == false && x.TotalValue.HasValue == false).ToList();
                        if (hsnB2BSummaryDetails1 != null && hsnB2BSummaryDetails1.Count > 0)
                        {
                            DatabaseContext.dbGstr1HsnB2BSum.RemoveRange(hsnB2BSummaryDetails1);
                        }
                    }

                    if (DataSource.HsnB2CSummary != null)
                    {
                        List<HsnB2CSummaryDetail> hsnB2CSummaryDetails1 = DataSource.HsnB2CSummary.Where(x => x.HsnSac == null && x.Description == null && x.TaxableValue.HasValue == false && x.TotalValue.HasValue == false).ToList();
                        if (hsnB2CSummaryDetails1 != null && hsnB2CSummaryDetails1.Count > 0)
                        {
                            DatabaseContext.dbGstr1HsnB2CSum.RemoveRange(hsnB2CSummaryDetails1);
                        }
                    }
                }

                if (DataSource.CreditDebitsRegDealer != null)
                {
                    // A registered-dealer credit/debit note is blank when CGSTIN, NoteType,
                    // NoteNum and Reason are null and Rate is unset.
                    List<CreditDebitRegistredDealer> creditDebitRegistredDealers1 = DataSource.CreditDebitsRegDealer.Where(x => x.CGSTIN == null && x.NoteType == null && x.NoteNum == null && x.Reason == null && x.Rate.HasValue == false).ToList();
                    if (creditDebitRegistredDealers1 != null && creditDebitRegistredDealers1.Count > 0)
                    {
                        DatabaseContext.dbGstr1CDNR.RemoveRange(creditDebitRegistredDealers1);
                    }
                }

                if (DataSource.CreditDebitsRegDealerAmedment != null)
                {
                    // The amendment test adds InvoiceValue. An amended note row with only an
                    // invoice value is kept, while a matching non-amended row without one is
                    // removed.
                    List<CreditDebitRegistredDealerAmendment> creditDebitRegistredDealerAmendments1 = DataSource.CreditDebitsRegDealerAmedment.Where(x => x.CGSTIN == null && x.NoteType == null && x.NoteNum == null && x.Reason == null && x.InvoiceValue.HasValue == false && x.Rate.HasValue == false).ToList();
                    if (creditDebitRegistredDealerAmendments1.Count > 0)
                    {
                        DatabaseContext.dbGstr1CDNRA.RemoveRange(creditDebitRegistredDealerAmendments1);
                    }
                }

                if (DataSource.CreditDebitsUnRegDealer != null)
                {
                    // Unregistered-dealer notes test Type and ReasonCode in place of CGSTIN and
                    // Reason.
                    List<CreditDebitUnRegistredDealer> creditDebitUnRegistredDealers1 = DataSource.CreditDebitsUnRegDealer.Where(x => x.Type == null && x.NoteType == null && x.NoteNum == null && x.ReasonCode == null && x.Rate.HasValue == false).ToList();
                    if (creditDebitUnRegistredDealers1 != null && creditDebitUnRegistredDealers1.Count > 0)
                    {
                        DatabaseContext.dbGstr1CDNUR.RemoveRange(creditDebitUnRegistredDealers1);
                    }
                }

                if (DataSource.CreditDebitsUnRegDealerAmedment != null)
                {
                    // Unregistered-dealer amendments use the same fields as the non-amended
                    // unregistered test, without InvoiceValue.
                    List<CreditDebitUnRegistredDealerAmedment> creditDebitUnRegistredDealerAmedments1 = DataSource.CreditDebitsUnRegDealerAmedment.Where(x => x.Type == null && x.NoteType == null && x.NoteNum == null && x.ReasonCode == null && x.Rate.HasValue == false).ToList();
                    if (creditDebitUnRegistredDealerAmedments1.Count > 0)
                    {
                        DatabaseContext.dbGstr1CDNURA.RemoveRange(creditDebitUnRegistredDealerAmedments1);
                    }
                }

                if (DataSource.DocIssued != null)
                {
                    // DocumentNo is compared with 0 rather than null, so a row whose DocumentNo is
                    // 0 counts as empty on that field. The serial numbers must be null and
                    // Cancelled, NetIssue and TotalNo unset.
                    List<DocumentIssued> documentIssueds1 = DataSource.DocIssued.Where(x => x.DocumentNo == 0 && x.FromSerailNo == null && x.ToSerialNo == null && x.Cancelled.HasValue == false && x.NetIssue.HasValue == false && !x.TotalNo.HasValue).ToList();
                    if (documentIssueds1 != null && documentIssueds1.Count > 0)
                    {
                        DatabaseContext.dbGstr1DocIssued.RemoveRange(documentIssueds1);
                    }
                }

                // The e-commerce schedules below are checked only when both flags are true.
                // Otherwise their collections are left as they are.
                if (IsCorporateVersion && IsEcomScheduleVisible)
                {
                    if (DataSource.SupEcoSec52Detail != null)
                    {
                        // From here on, string fields use string.IsNullOrEmpty, so null and ""
                        // both count as blank. Section 52 rows need an empty ETIN and no supplier
                        // value or IGST, CGST or SGST amount.
                        List<DBSupEcoSec52Detail> dBSupEcoSec52Details1 = DataSource.SupEcoSec52Detail.Where(x => string.IsNullOrEmpty(x.ETIN) && x.SupplierVal.HasValue == false && x.IGSTAmt.HasValue == false && x.CGSTAmt.HasValue == false && x.SGSTAmt.HasValue == false).ToList();
                        if (dBSupEcoSec52Details1 != null && dBSupEcoSec52Details1.Count > 0)
                        {
                            DatabaseContext.dbGstr1SupEcoSec52Detail.RemoveRange(dBSupEcoSec52Details1);
                        }
                    }

                    if (DataSource.SupEcoSec9Of5Detail != null)
                    {
                        // Section 9(5) rows use the same ETIN and amount test as section 52 rows.
                        List<DBSupEcoSec9Of5Detail> dBSupEcoSec9Of5Details1 = DataSource.SupEcoSec9Of5Detail.Where(x => string.IsNullOrEmpty(x.ETIN) && x.SupplierVal.HasValue == false && x.IGSTAmt.HasValue == false && x.CGSTAmt.HasValue == false && x.SGSTAmt.HasValue == false).ToList();
                        if (dBSupEcoSec9Of5Details1 != null && dBSupEcoSec9Of5Details1.Count > 0)
                        {
                            DatabaseContext.dbGstr1SupEcoSec9Of5Detail.RemoveRange(dBSupEcoSec9Of5Details1);
                        }
                    }

                    if (DataSource.SupEcoASec52Detail != null)
                    {
                        // The section 52 amendment also requires OrginalEtin to be empty, so a row
                        // that keeps only its original ETIN survives.
                        List<DBSupEcoASec52Detail> dBSupEcoASec52Details1 = DataSource.SupEcoASec52Detail.Where(x => string.IsNullOrEmpty(x.ETIN) && string.IsNullOrEmpty(x.OrginalEtin) && x.SupplierVal.HasValue == false && x.IGSTAmt.HasValue == false && x.CGSTAmt.HasValue == false && x.SGSTAmt.HasValue == false).ToList();
                        if (dBSupEcoASec52Details1 != null && dBSupEcoASec52Details1.Count > 0)
                        {
                            DatabaseContext.dbGstr1SupEcoASec52Detail.RemoveRange(dBSupEcoASec52Details1);
                        }
                    }

                    if (DataSource.SupEcoASec9Of5Detail != null)
                    {
                        // The section 9(5) amendment uses the same fields as the non-amended 9(5)
                        // test, with no original-ETIN field in the filter.
                        List<DBSupEcoASec9Of5Detail> dBSupEcoASec9Of5Details1 = DataSource.SupEcoASec9Of5Detail.Where(x => string.IsNullOrEmpty(x.ETIN) && x.SupplierVal.HasValue == false && x.IGSTAmt.HasValue == false && x.CGSTAmt.HasValue == false && x.SGSTAmt.HasValue == false).ToList();
                        if (dBSupEcoASec9Of5Details1 != null && dBSupEcoASec9Of5Details1.Count > 0)
                        {
                            DatabaseContext.dbGstr1SupEcoASec9Of5Detail.RemoveRange(dBSupEcoASec9Of5Details1);
                        }
                    }

                    if (DataSource.EcomB2bDetail != null)
                    {
                        // An e-commerce B2B row needs RTIN, STIN and InvNo empty and no supplier
                        // invoice value or tax amounts.
                        List<DBEcomB2bDetail> dBEcomB2bDetails1 = DataSource.EcomB2bDetail.Where(x => string.IsNullOrEmpty(x.RTIN) && string.IsNullOrEmpty(x.STIN) && string.IsNullOrEmpty(x.InvNo) && x.SupplierInvoiceVal.HasValue == false && x.IGSTAmt.HasValue == false && x.CGSTAmt.HasValue == false && x.SGSTAmt.HasValue == false).ToList();
                        if (dBEcomB2bDetails1 != null && dBEcomB2bDetails1.Count > 0)
                        {
                            DatabaseContext.dbGstr1EcomB2bDetail.RemoveRange(dBEcomB2bDetails1);
                        }
                    }

                    if (DataSource.EcomB2cDetail != null)
                    {
                        // E-commerce B2C rows have no recipient or invoice number. They test STIN,
                        // POS and TaxableValue along with the three tax amounts.
                        List<DBEcomB2cDetail> dBEcomB2cDetails1 = DataSource.EcomB2cDetail.Where(x => string.IsNullOrEmpty(x.STIN) && string.IsNullOrEmpty(x.POS) && x.TaxableValue.HasValue == false && x.IGSTAmt.HasValue == false && x.CGSTAmt.HasValue == false && x.SGSTAmt.HasValue == false).ToList();
                        if (dBEcomB2cDetails1 != null && dBEcomB2cDetails1.Count > 0)
                        {
                            DatabaseContext.dbGstr1EcomB2cDetail.RemoveRange(dBEcomB2cDetails1);
                        }
                    }

                    if (DataSource.EcomUrpToBDetail != null)
                    {
                        // Unregistered-to-business rows test RTIN, POS, SupplyType and InvNo, plus
                        // the supplier invoice value and tax amounts.
                        List<DBEcomUrpToBDetail> dBEcomUrpToBDetails1 = DataSource.EcomUrpToBDetail.Where(x => string.IsNullOrEmpty(x.RTIN) && string.IsNullOrEmpty(x.POS) && string.IsNullOrEmpty(x.SupplyType) && string.IsNullOrEmpty(x.InvNo) && x.SupplierInvoiceVal.HasValue == false && x.IGSTAmt.HasValue == false && x.CGSTAmt.HasValue == false && x.SGSTAmt.HasValue == false).ToList();
                        if (dBEcomUrpToBDetails1 != null && dBEcomUrpToBDetails1.Count > 0)
                        {
                            DatabaseContext.dbGstr1EcomUrpToBDetail.RemoveRange(dBEcomUrpToBDetails1);
                        }
                    }

                    if (DataSource.EcomUrpToCDetail != null)
                    {
                        // Unregistered-to-consumer rows test SupplyType and POS with TaxableValue
                        // and the three tax amounts.
                        List<DBEcomUrpToCDetail> dBEcomUrpToCDetails1 = DataSource.EcomUrpToCDetail.Where(x => string.IsNullOrEmpty(x.SupplyType) && string.IsNullOrEmpty(x.POS) && x.TaxableValue.HasValue == false && x.IGSTAmt.HasValue == false && x.CGSTAmt.HasValue == false && x.SGSTAmt.HasValue == false).ToList();
                        if (dBEcomUrpToCDetails1 != null && dBEcomUrpToCDetails1.Count > 0)
                        {
                            DatabaseContext.dbGstr1EcomUrpToCDetail.RemoveRange(dBEcomUrpToCDetails1);
                        }
                    }

                    if (DataSource.EcomB2baDetail != null)
                    {
                        // The B2B amendment adds OriginalInvNo to the B2B fields, so an amended
                        // row holding only its original invoice number is kept.
                        List<DBEcomB2baDetail> dBEcomB2baDetails1 = DataSource.EcomB2baDetail.Where(x => string.IsNullOrEmpty(x.RTIN) && string.IsNullOrEmpty(x.OriginalInvNo) && string.IsNullOrEmpty(x.STIN) && string.IsNullOrEmpty(x.InvNo) && x.SupplierInvoiceVal.HasValue == false && x.IGSTAmt.HasValue == false && x.CGSTAmt.HasValue == false && x.SGSTAmt.HasValue == false).ToList();
                        if (dBEcomB2baDetails1 != null && dBEcomB2baDetails1.Count > 0)
                        {
                            DatabaseContext.dbGstr1EcomB2baDetail.RemoveRange(dBEcomB2baDetails1);
                        }
                    }

                    if (DataSource.EcomB2caDetail != null)
                    {
                        // The B2C amendment adds OriginalSTIN to the B2C fields.
                        List<DBEcomB2caDetail> dBEcomB2caDetails1 = DataSource.EcomB2caDetail.Where(x => string.IsNullOrEmpty(x.STIN) && string.IsNullOrEmpty(x.OriginalSTIN) && string.IsNullOrEmpty(x.POS) && x.TaxableValue.HasValue == false && x.IGSTAmt.HasValue == false && x.CGSTAmt.HasValue == false && x.SGSTAmt.HasValue == false).ToList();
                        if (dBEcomB2caDetails1 != null && dBEcomB2caDetails1.Count > 0)
                        {
                            DatabaseContext.dbGstr1EcomB2caDetail.RemoveRange(dBEcomB2caDetails1);
                        }
                    }

                    if (DataSource.EcomUrpToBaDetail != null)
                    {
                        // This amendment has the widest test, adding OriginalInvNo and
                        // OriginalRTIN to the unregistered-to-business fields. Any one of those
                        // ten fields being set keeps the row.
                        List<DBEcomUrpToBaDetail> dBEcomUrpToBaDetails1 = DataSource.EcomUrpToBaDetail.Where(x => string.IsNullOrEmpty(x.RTIN) && string.IsNullOrEmpty(x.OriginalInvNo) && string.IsNullOrEmpty(x.POS) && string.IsNullOrEmpty(x.SupplyType) && string.IsNullOrEmpty(x.OriginalRTIN) && string.IsNullOrEmpty(x.InvNo) && x.SupplierInvoiceVal.HasValue == false && x.IGSTAmt.HasValue == false && x.CGSTAmt.HasValue == false && x.SGSTAmt.HasValue == false).ToList();
                        if (dBEcomUrpToBaDetails1 != null && dBEcomUrpToBaDetails1.Count > 0)
                        {
                            DatabaseContext.dbGstr1EcomUrpToBaDetail.RemoveRange(dBEcomUrpToBaDetails1);
                        }
                    }

                    if (DataSource.EcomUrpToCaDetail != null)
                    {
                        // The unregistered-to-consumer amendment adds OriginalMonth to the
                        // non-amended fields.
                        List<DBEcomUrpToCaDetail> dBEcomUrpToCaDetails1 = DataSource.EcomUrpToCaDetail.Where(x => string.IsNullOrEmpty(x.SupplyType) && string.IsNullOrEmpty(x.OriginalMonth) && string.IsNullOrEmpty(x.POS) && x.TaxableValue.HasValue == false && x.IGSTAmt.HasValue == false && x.CGSTAmt.HasValue == false && x.SGSTAmt.HasValue == false).ToList();
                        if (dBEcomUrpToCaDetails1 != null && dBEcomUrpToCaDetails1.Count > 0)
                        {
                            DatabaseContext.dbGstr1EcomUrpToCaDetail.RemoveRange(dBEcomUrpToCaDetails1);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // The exception is logged and not rethrown. The caller carries on without learning
                // which sections were processed before the failure.
                Logger.Error(exception);
            }
        }
    }
}
