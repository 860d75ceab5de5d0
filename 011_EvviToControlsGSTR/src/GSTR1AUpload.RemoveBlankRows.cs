/*
 * Deletes placeholder rows from each return section held in DataSource, where a placeholder row is
 * one whose listed identifying and amount fields are all empty. For each section the code filters
 * the in-memory collection, copies the matches into a list and passes them to RemoveRange on the
 * matching set of DatabaseContext. No save call appears here, so the deletions are only staged on
 * that shared context and reach storage only if the caller saves it afterwards. Two HSN summary
 * sections depend on the financial year, filing period, month and API session, and the e-commerce
 * sections depend on two flags. One exception stops every section after it.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using EvviTo.API;
using EvviTo.Controls;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.Gstr1;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1AUpload : ApiUCBase
    {
        /// <summary>
        /// Each section uses its own set of fields to decide that a row is blank. A row is removed
        /// only when every tested field is empty, so one filled value anywhere in that set keeps
        /// the row. Sections run in a fixed order. Rows staged before a failure stay staged, and
        /// later sections are not touched.
        /// </summary>
        private void RemoveBlankRows()
        {
            // One try block covers all sections. A throw in any section, including the FY parsing
            // in the HSN conditions, skips every section that follows it.
            try
            {
                // A null collection means the section has no data, so it is skipped, not treated
                // as an error.
                if (DataSource.B2BInvs != null)
                {
                    List<B2BInv> B2BRemoveList = new List<B2BInv>();
                    // Only CTIN accepts both "" and null as blank. The other fields must be
                    // exactly null. For example, a row with CTIN "" and Rate, InvoiceNum and
                    // InvoiceValue all null is removed, but setting any one of those fields to a
                    // value, even an empty string where the field is text, keeps it. ToList fixes
                    // the matches as a snapshot, so RemoveRange gets a set list and not a live
                    // query over the collection.
                    B2BRemoveList = DataSource.B2BInvs.Where(x => (x.CTIN == "" || x.CTIN == null) && x.Rate == null && x.InvoiceNum == null && x.InvoiceValue == null).ToList().ToList();
                    if (B2BRemoveList != null)
                    {
                        if (B2BRemoveList.Count > 0)
                        {
                            // RemoveRange only marks the rows on DatabaseContext. They are not
                            // written out here.
                            DatabaseContext.dbGstr1B2BInv.RemoveRange(B2BRemoveList);
                        }
                    }
                }
                if (DataSource.B2BAInvs != null)
                {
                    List<B2BAInv> B2BARemoveList = new List<B2BAInv>();
                    // The amendment section uses the same blank test as the original B2B section,
                    // so the two sections agree on what a placeholder row is.
                    B2BARemoveList = DataSource.B2BAInvs.Where(x => (x.CTIN == "" || x.CTIN == null) && x.Rate == null && x.InvoiceNum == null && x.InvoiceValue == null).ToList().ToList();
                    if (B2BARemoveList.Count > 0)
                    {
                        DatabaseContext.dbGstr1B2BAInv.RemoveRange(B2BARemoveList);
                    }
                }
                if (DataSource.B2CLInvs != null)
                {
                    List<B2CLInv> B2CLRemoveList = new List<B2CLInv>();
                    // These sections have no counterparty CTIN, so POS is the text key, and both
                    // "" and null count as empty.
                    B2CLRemoveList = DataSource.B2CLInvs.Where(x => (x.POS == "" || x.POS == null) && x.Rate == null && x.InvoiceNum == null && x.InvoiceValue == null).ToList().ToList();
                    if (B2CLRemoveList != null)
                    {
                        if (B2CLRemoveList.Count > 0)
                        {
                            DatabaseContext.dbGstr1B2CLInv.RemoveRange(B2CLRemoveList);
                        }
                    }
                }
                if (DataSource.B2CLAInvs != null)
                {
                    List<B2CLAInv> B2CLARemoveList = new List<B2CLAInv>();
                    B2CLARemoveList = DataSource.B2CLAInvs.Where(x => (x.POS == "" || x.POS == null) && x.Rate == null && x.InvoiceNum == null && x.InvoiceValue == null).ToList().ToList();
                    if (B2CLARemoveList.Count > 0)
                    {
                        DatabaseContext.dbGstr1B2CLAInv.RemoveRange(B2CLARemoveList);
                    }
                }
                if (DataSource.B2CS != null)
                {
                    List<B2CSInv> B2CSRemove = new List<B2CSInv>();
                    // This section has no invoice number, so the test uses SupplyType, EcomType,
                    // Rate and TaxableValue along with POS. All five must be empty.
                    B2CSRemove = DataSource.B2CS.Where(x => (x.POS == "" || x.POS == null) && x.SupplyType == null && x.EcomType == null && x.Rate == null && x.TaxableValue == null).ToList().ToList();
                    if (B2CSRemove != null)
                    {
                        if (B2CSRemove.Count > 0)
                        {
                            DatabaseContext.dbGstr1B2CS.RemoveRange(B2CSRemove);
                        }
                    }
                }
                if (DataSource.B2CSA != null)
                {
                    List<B2CSAInv> B2CSARemoveList = new List<B2CSAInv>();
                    B2CSARemoveList = DataSource.B2CSA.Where(x => (x.POS == "" || x.POS == null) && x.SupplyType == null && x.EcomType == null && x.Rate == null && x.TaxableValue == null).ToList().ToList();
                    if (B2CSARemoveList.Count > 0)
                    {
                        DatabaseContext.dbGstr1B2CSA.RemoveRange(B2CSARemoveList);
                    }
                }
                if (DataSource.Nil != null)
                {
                    List<NilSupply> NilRemoveList = new List<NilSupply>();
                    // A nil row has no text key. It is removed only when SupplyType and all three
                    // amount fields are null. A row with only NilRatedOutSuppAmount set, for
                    // example, is kept.
                    NilRemoveList = DataSource.Nil.Where(x => x.SupplyType == null && x.NilRatedOutSuppAmount == null && x.NonGstOutSuppAmount == null && x.ExemptedOutSuppAmount == null).ToList().ToList();
                    if (NilRemoveList != null)
                    {
                        if (NilRemoveList.Count > 0)
                        {
                            DatabaseContext.dbGstr1Nil.RemoveRange(NilRemoveList);
                        }
                    }
                }
                if (DataSource.Export != null)
                {
                    List<ExportInv> ExportRemoveList = new List<ExportInv>();
                    // Export rows must have all five listed fields null. A row that has only a
                    // shipping bill number is kept.
                    ExportRemoveList = DataSource.Export.Where(x => x.ExportType == null && x.InvoiceNo == null && x.InvoiceValue == null && x.ShippingBillNo == null && x.Rate == null).ToList().ToList();
                    if (ExportRemoveList != null)
                    {
                        if (ExportRemoveList.Count > 0)
                        {
                            DatabaseContext.dbGstr1ExpInv.RemoveRange(ExportRemoveList);
                        }
                    }
                }
                if (DataSource.ExportAmedment != null)
                {
                    List<ExportInvAmedment> ExportAmendmentRemoveList = new List<ExportInvAmedment>();
                    // The amendment uses exactly the same five fields as the original export
                    // section.
                    ExportAmendmentRemoveList = DataSource.ExportAmedment.Where(x => x.ExportType == null && x.InvoiceNo == null && x.InvoiceValue == null && x.ShippingBillNo == null && x.Rate == null).ToList().ToList();
                    if (ExportAmendmentRemoveList.Count > 0)
                    {
                        DatabaseContext.dbGstr1ExpInvAmd.RemoveRange(ExportAmendmentRemoveList);
                    }
                }
                if (DataSource.TaxLiabilities != null)
                {
                    List<TaxLiability> TaxLiabilityList = new List<TaxLiability>();
                    // Unlike the B2CL and B2CS tests, POS is compared only with null here. A row
                    // whose POS is "" and whose other fields are null is therefore kept.
                    TaxLiabilityList = DataSource.TaxLiabilities.Where(x => x.POS == null && x.SupplyType == null && x.AdvanceReceivedAmt == null && x.Rate == null).ToList().ToList();
                    if (TaxLiabilityList != null)
                    {
                        if (TaxLiabilityList.Count > 0)
                        {
                            DatabaseContext.dbGstr1TaxLiability.RemoveRange(TaxLiabilityList);
                        }
                    }
                }
                if (DataSource.TaxLiabilitiesAmedment != null)
                {
                    List<TaxLiabilityAmedment> TaxLiabilityAmendmentList = new List<TaxLiabilityAmedment>();
                    // This uses the same four-field test as the non-amendment tax liability
                    // section, so the two stay in step.
                    TaxLiabilityAmendmentList = DataSource.TaxLiabilitiesAmedment.Where(x => x.POS == null && x.SupplyType == null && x.AdvanceReceivedAmt == null && x.Rate == null).ToList().ToList();
                    if (TaxLiabilityAmendmentList.Count > 0)
                    {
                        DatabaseContext.dbGstr1TaxLiabilityAmedment.RemoveRange(TaxLiabilityAmendmentList);
                    }
                }
                if (DataSource.taxPaid != null)
                {
                    List<TaxPaid> TaxPaidList = new List<TaxPaid>();
                    // This is the same pattern as tax liability, but the amount field is
                    // AdvanceAdjustedAmount and not AdvanceReceivedAmt.
                    TaxPaidList = DataSource.taxPaid.Where(x => x.POS == null && x.SupplyType == null && x.AdvanceAdjustedAmount == null && x.Rate == null).ToList().ToList();
                    if (TaxPaidList != null)
                    {
                        if (TaxPaidList.Count > 0)
                        {
                            DatabaseContext.dbGstr1TaxPaid.RemoveRange(TaxPaidList);
                        }
                    }
                }
                if (DataSource.taxPaidAmedment != null)
                {
                    List<TaxPaidAmedment> TaxPaidAmendmentList = new List<TaxPaidAmedment>();
                    TaxPaidAmendmentList = DataSource.taxPaidAmedment.Where(x => x.POS == null && x.SupplyType == null && x.AdvanceAdjustedAmount == null && x.Rate == null).ToList().ToList();
                    if (TaxPaidAmendmentList.Count > 0)
                    {
                        DatabaseContext.dbGstr1TaxPaidAmedment.RemoveRange(TaxPaidAmendmentList);
                    }
                }
                if (DataSource.HsnSac != null)
                {
                    List<HsnSummary> HsnSacRemoveList = new List<HsnSummary>();
                    // An HSN row is blank only when its code, description, taxable value and total
                    // value are all null.
                    HsnSacRemoveList = DataSource.HsnSac.Where(x => x.HsnSac == null && x.Description == null && x.TaxableValue == null && x.TotalValue == null).ToList().ToList();
                    if (HsnSacRemoveList != null)
                    {
                        if (HsnSacRemoveList.Count > 0)
                        {
                            DatabaseContext.dbGstr1HsnSum.RemoveRange(HsnSacRemoveList);
                        }
                    }
                }
                #region HSNB2BSummary
                // The split B2B HSN section is cleaned only under this condition. Example: FY
                // "2025-2026" gives Substring(0, 4) = "2025", and 2025 > 2024 is true, so the
                // section is cleaned when FilingPeriod is not "042025" and the flag is set.
                // Otherwise it is cleaned only when the session's ASPName, upper-cased, contains
                // "SANDBOX", and either FY is "2023-2024" with Month not "04", "05" or "06", or
                // the year is above 2023. For example, sandbox with FY "2023-2024" and Month "05"
                // gives false. The FY prefix is parsed first, so a null or non-numeric FY throws
                // into the catch block.
                if ((Convert.ToInt16(FY.Substring(0, 4)) > 2024 && FilingPeriod != "042025" && IsHSNBifurcationInR1andR1AImplementedInProduction) || (this.GstSession != null && (this.GstSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX")) == true && ((FY == "2023-2024" && Month != "04" && Month != "05" && Month != "06") || Convert.ToInt16(FY.Substring(0, 4)) > 2023)))
                {
                    if (DataSource.HsnB2BSummary != null)
                    {
                        List<HsnB2BSummaryDetail> HsnB2BSummaryRemoveList = new List<HsnB2BSummaryDetail>();
                        // This uses the same four-field test as the combined HSN section above.
                        HsnB2BSummaryRemoveList = DataSource.HsnB2BSummary.Where(x => x.HsnSac == null && x.Description == null && x.TaxableValue == null && x.TotalValue == null).ToList().ToList();
                        if (HsnB2BSummaryRemoveList != null)
                        {
                            if (HsnB2BSummaryRemoveList.Count > 0)
                            {
                                DatabaseContext.dbGstr1HsnB2BSum.RemoveRange(HsnB2BSummaryRemoveList);
                            }
                        }
                    }
                }
                #endregion HSNB2BSummary
                #region HSNB2CSummary
                // This repeats the condition for the B2B summary exactly. If the two copies drift
                // apart, one HSN split section is cleaned while the other is not, so change them
                // together.
                if ((Convert.ToInt16(FY.Substring(0, 4)) > 2024 && FilingPeriod != "042025" && IsHSNBifurcationInR1andR1AImplementedInProduction) || (this.GstSession != null && (this.GstSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX")) == true && ((FY == "2023-2024" && Month != "04" && Month != "05" && Month != "06") || Convert.ToInt16(FY.Substring(0, 4)) > 2023)))
                {
                    if (DataSource.HsnB2CSummary != null)
                    {
                        List<HsnB2CSummaryDetail> HsnB2CSummaryRemoveList = new List<HsnB2CSummaryDetail>();
                        // This uses the same four-field blank test as the HSN sections above.
                        HsnB2CSummaryRemoveList = DataSource.HsnB2CSummary.Where(x => x.HsnSac == null && x.Description == null && x.TaxableValue == null && x.TotalValue == null).ToList().ToList();
                        if (HsnB2CSummaryRemoveList != null)
                        {
                            if (HsnB2CSummaryRemoveList.Count > 0)
                            {
                                DatabaseContext.dbGstr1HsnB2CSum.RemoveRange(HsnB2CSummaryRemoveList);
                            }
                        }
                    }
                }
                #endregion HSNB2CSummary
                if (DataSource.CreditDebitsRegDealer != null)
                {
                    List<CreditDebitRegistredDealer> CDNRRemoveList = new List<CreditDebitRegistredDealer>();
                    // For registered-dealer notes, the counterparty GSTIN, note type, number,
                    // reason and rate must all be null.
                    CDNRRemoveList = DataSource.CreditDebitsRegDealer.Where(x => x.CGSTIN == null && x.NoteType == null && x.NoteNum == null && x.Reason == null && x.Rate == null).ToList().ToList();
                    if (CDNRRemoveList != null)
                    {
                        if (CDNRRemoveList.Count > 0)
                        {
                            DatabaseContext.dbGstr1CDNR.RemoveRange(CDNRRemoveList);
                        }
                    }
                }
                if (DataSource.CreditDebitsRegDealerAmedment != null)
                {
                    List<CreditDebitRegistredDealerAmendment> CDNRAmendmentRemoveList = new List<CreditDebitRegistredDealerAmendment>();
                    // The amendment also requires InvoiceValue to be null. A row that the
                    // non-amendment test would remove is kept here if it carries an invoice value.
                    CDNRAmendmentRemoveList = DataSource.CreditDebitsRegDealerAmedment.Where(x => x.CGSTIN == null && x.NoteType == null && x.NoteNum == null && x.Reason == null && x.InvoiceValue == null && x.Rate == null).ToList().ToList();
                    if (CDNRAmendmentRemoveList.Count > 0)
                    {
                        DatabaseContext.dbGstr1CDNRA.RemoveRange(CDNRAmendmentRemoveList);
                    }
                }
                if (DataSource.CreditDebitsUnRegDealer != null)
                {
                    List<CreditDebitUnRegistredDealer> CDNURRemoveList = new List<CreditDebitUnRegistredDealer>();
                    // For unregistered-dealer notes there is no GSTIN, so Type and ReasonCode take
                    // its place in the blank test.
                    CDNURRemoveList = DataSource.CreditDebitsUnRegDealer.Where(x => x.Type == null && x.NoteType == null && x.NoteNum == null && x.ReasonCode == null && x.Rate == null).ToList().ToList();
                    if (CDNURRemoveList != null)
                    {
                        if (CDNURRemoveList.Count > 0)
                        {
                            DatabaseContext.dbGstr1CDNUR.RemoveRange(CDNURRemoveList);
                        }
                    }
                }
                if (DataSource.CreditDebitsUnRegDealerAmedment != null)
                {
                    List<CreditDebitUnRegistredDealerAmedment> CDNURAmendmentRemoveList = new List<CreditDebitUnRegistredDealerAmedment>();
                    // The amendment uses the same five fields as the non-amendment
                    // unregistered-dealer section.
                    CDNURAmendmentRemoveList = DataSource.CreditDebitsUnRegDealerAmedment.Where(x => x.Type == null && x.NoteType == null && x.NoteNum == null && x.ReasonCode == null && x.Rate == null).ToList().ToList();
                    if (CDNURAmendmentRemoveList.Count > 0)
                    {
                        DatabaseContext.dbGstr1CDNURA.RemoveRange(CDNURAmendmentRemoveList);
                    }
                }
                if (DataSource.DocIssued != null)
                {
                    List<DocumentIssued> DOCRemoveList = new List<DocumentIssued>();
                    // DocumentNo is compared with 0 and not with null. A row with DocumentNo 0 and
                    // null serial range, cancelled, net-issue and total fields is removed. Any
                    // non-zero DocumentNo keeps the row.
                    DOCRemoveList = DataSource.DocIssued.Where(x => x.DocumentNo == 0 && x.FromSerailNo == null && x.ToSerialNo == null && x.Cancelled == null && x.NetIssue == null && x.TotalNo == null).ToList().ToList();
                    if (DOCRemoveList != null)
                    {
                        if (DOCRemoveList.Count > 0)
                        {
                            DatabaseContext.dbGstr1DocIssued.RemoveRange(DOCRemoveList);
                        }
                    }
                }
                // The e-commerce sections are cleaned only when both flags are true. Otherwise
                // blank rows in all of them are left in place.
                if (IsCorporateVersion && IsEcomScheduleVisible)
                {
                    if (DataSource.SupEcoSec52Detail != null)
                    {
                        List<DBSupEcoSec52Detail> Sec52SupplierRemoveList = new List<DBSupEcoSec52Detail>();
                        // string.IsNullOrEmpty treats an ETIN of "" or null as empty. The supplier
                        // value and all three tax amounts must also be null.
                        Sec52SupplierRemoveList = DataSource.SupEcoSec52Detail.Where(x => string.IsNullOrEmpty(x.ETIN) && x.SupplierVal == null && x.IGSTAmt == null && x.CGSTAmt == null && x.SGSTAmt == null).ToList().ToList();
                        if (Sec52SupplierRemoveList != null)
                        {
                            if (Sec52SupplierRemoveList.Count > 0)
                            {
                                DatabaseContext.dbGstr1SupEcoSec52Detail.RemoveRange(Sec52SupplierRemoveList);
                            }
                        }
                    }
                    if (DataSource.SupEcoSec9Of5Detail != null)
                    {
                        List<DBSupEcoSec9Of5Detail> Sec95SupplierRemoveList = new List<DBSupEcoSec9Of5Detail>();
                        // This uses the same test as the Section 52 list, applied to the Section
                        // 9(5) collection and its own set.
                        Sec95SupplierRemoveList = DataSource.SupEcoSec9Of5Detail.Where(x => string.IsNullOrEmpty(x.ETIN) && x.SupplierVal == null && x.IGSTAmt == null && x.CGSTAmt == null && x.SGSTAmt == null).ToList().ToList();
                        if (Sec95SupplierRemoveList != null)
                        {
                            if (Sec95SupplierRemoveList.Count > 0)
                            {
                                DatabaseContext.dbGstr1SupEcoSec9Of5Detail.RemoveRange(Sec95SupplierRemoveList);

                            }
                        }
                    }
                    if (DataSource.SupEcoASec52Detail != null)
                    {
                        List<DBSupEcoASec52Detail> Sec52SupplierRemoveList = new List<DBSupEcoASec52Detail>();
                        // This amendment also requires OrginalEtin to be empty. A row that keeps
                        // only the original ETIN is not removed.
                        Sec52SupplierRemoveList = DataSource.SupEcoASec52Detail.Where(x => string.IsNullOrEmpty(x.ETIN) && string.IsNullOrEmpty(x.OrginalEtin) && x.SupplierVal == null && x.IGSTAmt == null && x.CGSTAmt == null && x.SGSTAmt == null).ToList().ToList();
                        if (Sec52SupplierRemoveList != null)
                        {
                            if (Sec52SupplierRemoveList.Count > 0)
                            {
                                DatabaseContext.dbGstr1SupEcoASec52Detail.RemoveRange(Sec52SupplierRemoveList);
                            }
                        }
                    }
                    if (DataSource.SupEcoASec9Of5Detail != null)
                    {
                        List<DBSupEcoASec9Of5Detail> Sec95SupplierRemoveList = new List<DBSupEcoASec9Of5Detail>();
                        // Unlike the Section 52 amendment above, this test does not look at any
                        // original-ETIN field. Only the current ETIN and the amounts decide.
                        Sec95SupplierRemoveList = DataSource.SupEcoASec9Of5Detail.Where(x => string.IsNullOrEmpty(x.ETIN) && x.SupplierVal == null && x.IGSTAmt == null && x.CGSTAmt == null && x.SGSTAmt == null).ToList().ToList();
                        if (Sec95SupplierRemoveList != null)
                        {
                            if (Sec95SupplierRemoveList.Count > 0)
                            {
                                DatabaseContext.dbGstr1SupEcoASec9Of5Detail.RemoveRange(Sec95SupplierRemoveList);
                            }
                        }
                    }
                    if (DataSource.EcomB2bDetail != null)
                    {
                        List<DBEcomB2bDetail> EcomB2BRemoveList = new List<DBEcomB2bDetail>();
                        // An e-commerce B2B row needs RTIN, STIN and InvNo all null or empty, plus
                        // a null invoice value and null IGST, CGST and SGST.
                        EcomB2BRemoveList = DataSource.EcomB2bDetail.Where(x => string.IsNullOrEmpty(x.RTIN) && string.IsNullOrEmpty(x.STIN) && string.IsNullOrEmpty(x.InvNo) && x.SupplierInvoiceVal == null && x.IGSTAmt == null && x.CGSTAmt == null && x.SGSTAmt == null).ToList().ToList();
                        if (EcomB2BRemoveList != null)
                        {
                            if (EcomB2BRemoveList.Count > 0)
                            {
                                DatabaseContext.dbGstr1EcomB2bDetail.RemoveRange(EcomB2BRemoveList);
                            }
                        }
                    }
                    if (DataSource.EcomB2cDetail != null)
                    {
                        List<DBEcomB2cDetail> EcomB2CRemoveList = new List<DBEcomB2cDetail>();
                        // For B2C there are no recipient or invoice fields. STIN and POS must be
                        // empty, and the taxable value and the three tax amounts must be null.
                        EcomB2CRemoveList = DataSource.EcomB2cDetail.Where(x => string.IsNullOrEmpty(x.STIN) && string.IsNullOrEmpty(x.POS) && x.TaxableValue == null && x.IGSTAmt == null && x.CGSTAmt == null && x.SGSTAmt == null).ToList().ToList();
                        if (EcomB2CRemoveList != null)
                        {
                            if (EcomB2CRemoveList.Count > 0)
                            {
                                DatabaseContext.dbGstr1EcomB2cDetail.RemoveRange(EcomB2CRemoveList);
                            }
                        }
                    }
                    if (DataSource.EcomUrpToBDetail != null)
                    {
                        List<DBEcomUrpToBDetail> URPToBRemoveList = new List<DBEcomUrpToBDetail>();
                        // This test checks eight fields. Four are text fields, where "" counts as
                        // empty, and four are amounts, which must be null.
                        URPToBRemoveList = DataSource.EcomUrpToBDetail.Where(x => string.IsNullOrEmpty(x.RTIN) && string.IsNullOrEmpty(x.POS) && string.IsNullOrEmpty(x.SupplyType) && string.IsNullOrEmpty(x.InvNo) && x.SupplierInvoiceVal == null && x.IGSTAmt == null && x.CGSTAmt == null && x.SGSTAmt == null).ToList().ToList();
                        if (URPToBRemoveList != null)
                        {
                            if (URPToBRemoveList.Count > 0)
                            {
                                DatabaseContext.dbGstr1EcomUrpToBDetail.RemoveRange(URPToBRemoveList);
                            }
                        }
                    }
                    if (DataSource.EcomUrpToCDetail != null)
                    {
                        List<DBEcomUrpToCDetail> URPToCRemoveList = new List<DBEcomUrpToCDetail>();
                        // SupplyType and POS are the text keys here, and the taxable value and
                        // three tax amounts must be null.
                        URPToCRemoveList = DataSource.EcomUrpToCDetail.Where(x => string.IsNullOrEmpty(x.SupplyType) && string.IsNullOrEmpty(x.POS) && x.TaxableValue == null && x.IGSTAmt == null && x.CGSTAmt == null && x.SGSTAmt == null).ToList().ToList();
                        if (URPToCRemoveList != null)
                        {
                            if (URPToCRemoveList.Count > 0)
                            {
                                DatabaseContext.dbGstr1EcomUrpToCDetail.RemoveRange(URPToCRemoveList);
                            }
                        }
                    }
                    if (DataSource.EcomB2baDetail != null)
                    {
                        List<DBEcomB2baDetail> EcomB2BaRemoveList = new List<DBEcomB2baDetail>();
                        // This amendment adds OriginalInvNo to the B2B test, so a row holding only
                        // the original invoice number is kept.
                        EcomB2BaRemoveList = DataSource.EcomB2baDetail.Where(x => string.IsNullOrEmpty(x.RTIN) && string.IsNullOrEmpty(x.OriginalInvNo) && string.IsNullOrEmpty(x.STIN) && string.IsNullOrEmpty(x.InvNo) && x.SupplierInvoiceVal == null && x.IGSTAmt == null && x.CGSTAmt == null && x.SGSTAmt == null).ToList().ToList();
                        if (EcomB2BaRemoveList != null)
                        {
                            if (EcomB2BaRemoveList.Count > 0)
                            {
                                DatabaseContext.dbGstr1EcomB2baDetail.RemoveRange(EcomB2BaRemoveList);
                            }
                        }
                    }
                    if (DataSource.EcomB2caDetail != null)
                    {
                        List<DBEcomB2caDetail> EcomB2CaRemoveList = new List<DBEcomB2caDetail>();
                        // This amendment adds OriginalSTIN to the B2C test.
                        EcomB2CaRemoveList = DataSource.EcomB2caDetail.Where(x => string.IsNullOrEmpty(x.STIN) && string.IsNullOrEmpty(x.OriginalSTIN) && string.IsNullOrEmpty(x.POS) && x.TaxableValue == null && x.IGSTAmt == null && x.CGSTAmt == null && x.SGSTAmt == null).ToList().ToList();
                        if (EcomB2CaRemoveList != null)
                        {
                            if (EcomB2CaRemoveList.Count > 0)
                            {
                                DatabaseContext.dbGstr1EcomB2caDetail.RemoveRange(EcomB2CaRemoveList);
                            }
                        }
                    }

                    if (DataSource.EcomUrpToBaDetail != null)
                    {
                        List<DBEcomUrpToBaDetail> UrpToBaRemoveList = new List<DBEcomUrpToBaDetail>();
                        // This is the widest test. Six text fields, including the original invoice
                        // number and original RTIN, must be empty, and four amounts must be null.
                        UrpToBaRemoveList = DataSource.EcomUrpToBaDetail.Where(x => string.IsNullOrEmpty(x.RTIN) && string.IsNullOrEmpty(x.OriginalInvNo) && string.IsNullOrEmpty(x.OriginalRTIN) && string.IsNullOrEmpty(x.POS) && string.IsNullOrEmpty(x.SupplyType) && string.IsNullOrEmpty(x.InvNo) && x.SupplierInvoiceVal == null && x.IGSTAmt == null && x.CGSTAmt == null && x.SGSTAmt == null).ToList().ToList();
                        if (UrpToBaRemoveList != null)
                        {
                            if (UrpToBaRemoveList.Count > 0)
                            {
                                DatabaseContext.dbGstr1EcomUrpToBaDetail.RemoveRange(UrpToBaRemoveList);
                            }
                        }
                    }


                    if (DataSource.EcomUrpToCaDetail != null)
                    {
                        List<DBEcomUrpToCaDetail> UrpToCaRemoveList = new List<DBEcomUrpToCaDetail>();
                        // This amendment also requires OriginalMonth to be empty, in addition to
                        // the B2C-style fields.
                        UrpToCaRemoveList = DataSource.EcomUrpToCaDetail.Where(x => string.IsNullOrEmpty(x.SupplyType) && string.IsNullOrEmpty(x.OriginalMonth) && string.IsNullOrEmpty(x.POS) && x.TaxableValue == null && x.IGSTAmt == null && x.CGSTAmt == null && x.SGSTAmt == null).ToList().ToList();
                        if (UrpToCaRemoveList != null)
                        {
                            if (UrpToCaRemoveList.Count > 0)
                            {
                                DatabaseContext.dbGstr1EcomUrpToCaDetail.RemoveRange(UrpToCaRemoveList);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown, so the caller is not told that later
                // sections were skipped. Rows already staged for removal stay on the context.
                Logger.Error(ex);
            }
        }
    }
}
