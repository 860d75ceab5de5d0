/*
 * Takes every row that holds no entered data out of each section collection of the upload's
 * DataSource. RemoveBlankRows goes through the sections in a fixed order. For each section it
 * picks the rows whose tested identifying and amount fields are all null or empty, then passes
 * them to RemoveRange on the matching DatabaseContext set. The method never saves, so committing
 * the removals is left to the caller. A missing section is skipped, and any exception stops the
 * scan and is only logged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{

    public partial class GSTR2Upload : ApiUCBase
    {
        /// <summary>
        /// Every section follows one pattern. It skips the section if the collection is null. It
        /// builds a list of rows whose tested fields are all unset. It calls RemoveRange on the
        /// section's own DatabaseContext set only when that list holds at least one row. Each
        /// section has its own field test, so a change to one section's rule does not touch the
        /// others.
        /// </summary>
        private async Task RemoveBlankRows()
        {
            try
            {
                // Yields once before scanning; callers await the whole scan before saving, and
                // any failure after this point is only logged below.
                await Task.Delay(10);

                // A null collection means the section has nothing loaded and is passed over
                // without error. An empty collection gets through the check and yields an empty
                // list.
                if (DataSource.B2BInvs != null)
                {
                    List<Gstr2.B2BInv> deleteInvB2B = new List<Gstr2.B2BInv>();
                    // A row counts as blank only when all four fields are unset, and filling any
                    // one keeps it. For example, a row with CTIN, Rate and InvoiceValue null but
                    // InvoiceNum "A1" survives. string.IsNullOrEmpty treats "" as blank but not "
                    // ", and a Rate of 0 is not null, so both keep the row. Fields outside the
                    // test are not looked at, so data held only in them does not save it.
                    deleteInvB2B = DataSource.B2BInvs.Where(x => string.IsNullOrEmpty(x.CTIN) && x.Rate == null && string.IsNullOrEmpty(x.InvoiceNum) && x.InvoiceValue == null).ToList();
                    // The guard skips RemoveRange when nothing matched. ToList has already taken a
                    // fixed snapshot, so RemoveRange gets a list rather than a lazy query over the
                    // collection it may change.
                    if (deleteInvB2B.Count > 0)
                    {
                        DatabaseContext.dbGstr2B2BInv.RemoveRange(deleteInvB2B);
                    }
                }
                if (DataSource.B2BAInvs != null)
                {
                    List<Gstr2.B2BAInv> deleteInvB2BA = new List<Gstr2.B2BAInv>();
                    // Amended invoice rows use the same four-field test as the B2B rows above.
                    deleteInvB2BA = DataSource.B2BAInvs.Where(x => string.IsNullOrEmpty(x.CTIN) && x.Rate == null && string.IsNullOrEmpty(x.InvoiceNum) && x.InvoiceValue == null).ToList();
                    if (deleteInvB2BA.Count > 0)
                    {
                        DatabaseContext.dbGstr2B2BAInv.RemoveRange(deleteInvB2BA);
                    }
                }
                if (DataSource.B2burs != null)
                {
                    List<Gstr2.B2BUr> deleteInvB2UR = new List<Gstr2.B2BUr>();
                    // Unregistered-supplier rows are tested on POS in place of CTIN. Otherwise the
                    // rule matches the B2B one.
                    deleteInvB2UR = DataSource.B2burs.Where(x => string.IsNullOrEmpty(x.POS) && x.Rate == null && string.IsNullOrEmpty(x.InvoiceNum) && x.InvoiceValue == null).ToList();
                    if (deleteInvB2UR.Count > 0)
                    {
                        DatabaseContext.dbGstr2B2BUr.RemoveRange(deleteInvB2UR);
                    }
                }
                if (DataSource.importGoods != null)
                {
                    List<Gstr2.ImportGoods> deleteInvImportGoods = new List<Gstr2.ImportGoods>();
                    // Goods import rows are tested on five fields, including TaxableValue and the
                    // entry bill number and value. All five must be unset for the row to go.
                    deleteInvImportGoods = DataSource.importGoods.Where(x => string.IsNullOrEmpty(x.Stin) && string.IsNullOrEmpty(x.EntryBillNum) && x.EntryBillValue == null && x.Rate == null && x.TaxableValue == null).ToList();
                    if (deleteInvImportGoods.Count > 0)
                    {
                        DatabaseContext.dbGstr2ImportGoods.RemoveRange(deleteInvImportGoods);
                    }
                }
                if (DataSource.Impg != null)
                {
                    List<Gstr2.ImpgDetail> deleteInvImpg = new List<Gstr2.ImpgDetail>();
                    // Neither rate nor invoice number is in this test. The bill of entry number
                    // and three amounts decide, so a row with only an IGST amount is kept.
                    deleteInvImpg = DataSource.Impg.Where(x => string.IsNullOrEmpty(x.BillOfEntryNumber) && x.TaxableValue == null && x.IGSTAmt == null && x.CessAmt == null).ToList();
                    if (deleteInvImpg.Count > 0)
                    {
                        DatabaseContext.dbGstr2Impg.RemoveRange(deleteInvImpg);
                    }
                }
                if (DataSource.ImpgSez != null)
                {
                    List<Gstr2.ImpgSezDetail> deleteInvImpgSez = new List<Gstr2.ImpgSezDetail>();
                    // This is the test above plus GstinOfSezSupplier, so five fields must be empty
                    // before the row is dropped.
                    deleteInvImpgSez = DataSource.ImpgSez.Where(x => string.IsNullOrEmpty(x.BillOfEntryNumber) && string.IsNullOrEmpty(x.GstinOfSezSupplier) && x.TaxableValue == null && x.IGSTAmt == null && x.CessAmt == null).ToList();
                    if (deleteInvImpgSez.Count > 0)
                    {
                        DatabaseContext.dbGstr2ImpgSez.RemoveRange(deleteInvImpgSez);
                    }
                }
                if (DataSource.ImportServices != null)
                {
                    List<Gstr2.ImportService> deleteInvImportService = new List<Gstr2.ImportService>();
                    // Service import rows go only when POS, InvoiceNum, InvoiceValue, Rate and
                    // TaxableValue are all unset.
                    deleteInvImportService = DataSource.ImportServices.Where(x => string.IsNullOrEmpty(x.POS) && string.IsNullOrEmpty(x.InvoiceNum) && x.InvoiceValue == null && x.Rate == null && x.TaxableValue == null).ToList();
                    if (deleteInvImportService.Count > 0)
                    {
                        DatabaseContext.dbGstr2ImportService.RemoveRange(deleteInvImportService);
                    }
                }
                if (DataSource.CreditDebits != null)
                {
                    List<Gstr2.CreditDebit> deleteInvCDN = new List<Gstr2.CreditDebit>();
                    // Note rows are blank only when counterparty, type, number, reason, value and
                    // rate are all unset. A note with just a reason typed in stays.
                    deleteInvCDN = DataSource.CreditDebits.Where(x => string.IsNullOrEmpty(x.CTIN) && string.IsNullOrEmpty(x.NoteType)
                    && string.IsNullOrEmpty(x.NoteNum) && string.IsNullOrEmpty(x.Reason) && x.NoteValue == null && x.Rate == null).ToList();
                    if (deleteInvCDN.Count > 0)
                    {
                        DatabaseContext.dbGstr2CDN.RemoveRange(deleteInvCDN);
                    }
                }
                if (DataSource.CreditDebitsAmendment != null)
                {
                    List<Gstr2.CreditDebitAmendment> deleteInvCDNA = new List<Gstr2.CreditDebitAmendment>();
                    // Amended notes share the six-field test of the notes above but are removed
                    // from their own set.
                    deleteInvCDNA = DataSource.CreditDebitsAmendment.Where(x => string.IsNullOrEmpty(x.CTIN) && string.IsNullOrEmpty(x.NoteType)
                    && string.IsNullOrEmpty(x.NoteNum) && string.IsNullOrEmpty(x.Reason) && x.NoteValue == null && x.Rate == null).ToList();
                    if (deleteInvCDNA.Count > 0)
                    {
                        DatabaseContext.dbGstr2CDNA.RemoveRange(deleteInvCDNA);
                    }
                }
                if (DataSource.CreditDebitsUnregister != null)
                {
                    List<Gstr2.CDNur> deleteInvCDNUr = new List<Gstr2.CDNur>();
                    // Unregistered notes use RTIN where the other note sections use CTIN.
                    deleteInvCDNUr = DataSource.CreditDebitsUnregister.Where(x => string.IsNullOrEmpty(x.RTIN) && string.IsNullOrEmpty(x.NoteType)
                    && string.IsNullOrEmpty(x.NoteNum) && string.IsNullOrEmpty(x.Reason) && x.NoteValue == null && x.Rate == null).ToList();
                    if (deleteInvCDNUr.Count > 0)
                    {
                        DatabaseContext.dbGstr2CDNUr.RemoveRange(deleteInvCDNUr);
                    }
                }
                if (DataSource.nilData != null)
                {
                    List<Gstr2.NilData> deleteInvNilData = new List<Gstr2.NilData>();
                    // Nil-rated data has no text fields, so all seven supply amounts must be null.
                    // A single amount of 0 keeps the row.
                    deleteInvNilData = DataSource.nilData.Where(x => x.InterNilSupply == null && x.InterNonGSTSupply == null && x.InterExemptedsupply == null
                    && x.IntraCompundingTaxableAmt == null && x.IntraExemptedsupply == null && x.IntraNilSupply == null && x.IntraNonGSTSupply == null).ToList();
                    if (deleteInvNilData.Count > 0)
                    {
                        DatabaseContext.dbGstr2NilData.RemoveRange(deleteInvNilData);
                    }
                }
                if (DataSource.AdvTaxPaidForReverseCharge != null)
                {
                    List<Gstr2.Txi> deleteInvAdvTaxPaidForReverseCharge = new List<Gstr2.Txi>();
                    // Advance tax rows test POS, SupplyType, AdvanceReceivedAmt and Rate.
                    deleteInvAdvTaxPaidForReverseCharge = DataSource.AdvTaxPaidForReverseCharge.Where(x => string.IsNullOrEmpty(x.POS) && string.IsNullOrEmpty(x.SupplyType) && x.AdvanceReceivedAmt == null && x.Rate == null).ToList();
                    if (deleteInvAdvTaxPaidForReverseCharge.Count > 0)
                    {
                        DatabaseContext.dbGstr2TxiAdvTaxPaidForReverseCharge.RemoveRange(deleteInvAdvTaxPaidForReverseCharge);
                    }
                }
                if (DataSource.AdvanceAdjustedForReverseCharge != null)
                {
                    List<Gstr2.TaxPaid> deleteInvAdvanceAdjustedForReverseCharge = new List<Gstr2.TaxPaid>();
                    // Adjusted advance rows use the same four fields as the advance tax rows but
                    // go to a separate context set.
                    deleteInvAdvanceAdjustedForReverseCharge = DataSource.AdvanceAdjustedForReverseCharge.Where(x => string.IsNullOrEmpty(x.POS) && string.IsNullOrEmpty(x.SupplyType) && x.AdvanceReceivedAmt == null && x.Rate == null).ToList();
                    if (deleteInvAdvanceAdjustedForReverseCharge.Count > 0)
                    {
                        DatabaseContext.dbGstr2TaxPaidAdvTaxAdjusted.RemoveRange(deleteInvAdvanceAdjustedForReverseCharge);
                    }
                }
                if (DataSource.HsnSummary != null)
                {
                    List<Gstr2.HsnSum> deleteInvHsnSummary = new List<Gstr2.HsnSum>();
                    // HSN rows drop only when code, description, total value and taxable value are
                    // all unset. Fields beyond these four are not looked at.
                    deleteInvHsnSummary = DataSource.HsnSummary.Where(x => string.IsNullOrEmpty(x.HsnSac) && string.IsNullOrEmpty(x.Description) && x.TotalValue == null && x.TaxableValue == null).ToList();
                    if (deleteInvHsnSummary.Count > 0)
                    {
                        DatabaseContext.dbGstr2HsnSum.RemoveRange(deleteInvHsnSummary);
                    }
                }
                if (DataSource.ItcReversal != null)
                {
                    List<Gstr2.ITCReversal> deleteInvItcReversal = new List<Gstr2.ITCReversal>();
                    // All 28 amount fields must be null for a reversal row to be dropped. They are
                    // four taxes (CGST, IGST, SGST, cess) across the Other, RevItc and five Rule
                    // groups. Any one non-null amount keeps the row.
                    deleteInvItcReversal = DataSource.ItcReversal.Where(x => x.OtherCGSTAmt == null && x.OtherIGSTAmt == null && x.OtherInvCessAmt == null && x.OtherSGSTAmt == null && x.RevItcCGSTAmt == null && x.RevItcIGSTAmt == null
                                        && x.RevItcInvCessAmt == null && x.RevItcSGSTAmt == null && x.Rule372CGSTAmt == null && x.Rule372IGSTAmt == null && x.Rule372InvCessAmt == null && x.Rule372SGSTAmt == null
                                        && x.Rule421mCGSTAmt == null && x.Rule421mIGSTAmt == null && x.Rule421mInvCessAmt == null && x.Rule421mSGSTAmt == null && x.Rule422aCGSTAmt == null && x.Rule422aIGSTAmt == null
                                        && x.Rule422aInvCessAmt == null && x.Rule422aSGSTAmt == null && x.Rule422bCGSTAmt == null && x.Rule422bIGSTAmt == null && x.Rule422bInvCessAmt == null && x.Rule422bSGSTAmt == null
                                        && x.Rule431hCGSTAmt == null && x.Rule431hIGSTAmt == null && x.Rule431hInvCessAmt == null && x.Rule431hSGSTAmt == null).ToList();
                    if (deleteInvItcReversal.Count > 0)
                    {
                        DatabaseContext.dbGstr2ITCReversal.RemoveRange(deleteInvItcReversal);
                    }
                }
                if (DataSource.EcomInvs != null)
                {
                    List<Gstr2.EcomDetails> deleteInvEcom = new List<Gstr2.EcomDetails>();
                    // E-commerce invoice rows use the same four-field test as B2B invoices.
                    deleteInvEcom= DataSource.EcomInvs.Where(x => string.IsNullOrEmpty(x.CTIN) && x.Rate == null && string.IsNullOrEmpty(x.InvoiceNum) && x.InvoiceValue == null).ToList();
                    if (deleteInvEcom.Count > 0)
                    {
                        DatabaseContext.dbGstr2EcomInv.RemoveRange(deleteInvEcom);
                    }
                }
                if (DataSource.EcomaInvs != null)
                {
                    List<Gstr2.EcomaDetails> deleteInvEcoma = new List<Gstr2.EcomaDetails>();
                    // Amended e-commerce rows repeat that four-field test against their own
                    // collection and set.
                    deleteInvEcoma = DataSource.EcomaInvs.Where(x => string.IsNullOrEmpty(x.CTIN) && x.Rate == null && string.IsNullOrEmpty(x.InvoiceNum) && x.InvoiceValue == null).ToList();
                    if (deleteInvEcoma.Count > 0)
                    {
                        DatabaseContext.dbGstr2EcomaInv.RemoveRange(deleteInvEcoma);
                    }
                }
            }
            catch (Exception ex)
            {
                // Catching here means the awaiting caller never sees the exception. Rows already
                // handed to RemoveRange for earlier sections stay removed, and sections after the
                // failing one are not scanned.
                Logger.Error(ex);
            }
        }
    }
}
