/*
 * Builds GSTR-1 summary totals from the collections in DataSource, shows them beside the GSTR-3B
 * figures held in dsGSTR3B, and turns each GSTR-1 box red when its text differs from its GSTR-3B
 * counterpart. The one method works on state shared across the partial GSTR1Upload class: Month,
 * DataSource, dsGSTR3B, the SEZ checkbox and the paired text boxes. It runs in a fixed order.
 * First it resets colours, then it sums outward taxable supplies, then zero-rated supplies, then
 * nil-rated, exempt and non-GST supplies. After that it fills the GSTR-3B boxes and finally
 * compares each pair of boxes as text.
 */
using Newtonsoft.Json.Linq;
using Syncfusion.Data.Extensions;
using System;
using System.IO.Compression;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using EvviTo.Controls.Common;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>
        /// Recomputes every GSTR-1 figure on each call from the current DataSource, so it can be
        /// run again after the data or the SEZ checkbox changes. Its results go only into the text
        /// boxes and their Foreground brushes; nothing is returned or stored elsewhere. Within the
        /// outward and zero-rated sections each value is summed as invoices plus debit-side amounts
        /// minus credit-side amounts, then rounded to two decimals.
        /// </summary>
        private void ReconcileGSTR3BDataNew()
        {
            try
            {
                #region Uniform 1 Amount mapping with 3B
                // When Month is "00" the method leaves before touching any box, so all text and
                // colours keep whatever values they had from an earlier call.
                if (Month == "00")
                    return;

                // Every GSTR-1 box is set back to black before the new comparison. Without this, a
                // box marked red by an earlier mismatch would stay red even after its values came
                // to agree.
                txtGSTR1OutTaxableValue.Foreground = Brushes.Black;
                txtGSTR1OutIGSTAmt.Foreground = Brushes.Black;
                txtGSTR1OutCGSTAmt.Foreground = Brushes.Black;
                txtGSTR1OutSGSTAmt.Foreground = Brushes.Black;
                txtGSTR1OutInvCessAmt.Foreground = Brushes.Black;
                txtGSTR1ZeroTaxableValue.Foreground = Brushes.Black;
                txtGSTR1ZeroIGSTAmt.Foreground = Brushes.Black;
                txtGSTR1ZeroInvCessAmt.Foreground = Brushes.Black;
                txtGSTR1NilTaxableValue.Foreground = Brushes.Black;
                txtGSTR1NonGSTTaxableValue.Foreground = Brushes.Black;

                // The five b2b_ accumulators first collect outward invoice amounts and are later
                // zeroed and reused for zero-rated amounts. The debit and credit groups feed the
                // outward totals, and the debitExport and creditExport groups feed the zero-rated
                // totals.
                double b2b_taxablevalue = 0.0, b2b_igstamt = 0.0, b2b_cgstamt = 0.0, b2b_sgstamt = 0.0, b2b_invcessamt = 0.0;
                double debit_taxablevalue = 0.0, debit_igstamt = 0.0, debit_cgstamt = 0.0, debit_sgstamt = 0.0, debit_invcessamt = 0.0;
                double credit_taxablevalue = 0.0, credit_igstamt = 0.0, credit_cgstamt = 0.0, credit_sgstamt = 0.0, credit_invcessamt = 0.0;
                double debitExport_taxablevalue = 0.0, debitExport_igstamt = 0.0, debitExport_cgstamt = 0.0, debitExport_sgstamt = 0.0, debitExport_invcessamt = 0.0;
                double creditExport_taxablevalue = 0.0, creditExport_igstamt = 0.0, creditExport_cgstamt = 0.0, creditExport_sgstamt = 0.0, creditExport_invcessamt = 0.0;
                double subNil_nilsuppamt = 0.0, subNonGst_invamtinr = 0.0;
                // If DataSource or the collection is null, the lifted comparison null > 0 is
                // false, so the block is skipped and its accumulators stay at zero; an empty
                // collection is skipped the same way.
                if (DataSource?.CreditDebitsRegDealer?.Count > 0)
                {
                    #region Debit Credit
                    // A row counts only when at least one of CGSTIN, NoteNum, InvoiceValue or Rate
                    // is set, which leaves out entirely blank grid rows. Debit notes ("D") not
                    // marked "Export" add to the domestic debit totals. Tax amounts on a null row
                    // or a null field are taken as zero through the null-conditional and
                    // null-coalescing operators.
                    debit_taxablevalue += Convert.ToDouble(DataSource?.CreditDebitsRegDealer?.Where(x => (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null || x.Rate != null) && x.NoteType == "D" && x.CDNApplicableTo != "Export").Sum(t => t.TaxableValue));
                    debit_igstamt += Convert.ToDouble(DataSource?.CreditDebitsRegDealer?.Where(x => (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null || x.Rate != null) && x.NoteType == "D" && x.CDNApplicableTo != "Export").Sum(t => t?.IGSTAmt ?? 0));
                    debit_cgstamt += Convert.ToDouble(DataSource?.CreditDebitsRegDealer?.Where(x => (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null || x.Rate != null) && x.NoteType == "D" && x.CDNApplicableTo != "Export").Sum(t => t?.CGSTAmt ?? 0));
                    debit_sgstamt += Convert.ToDouble(DataSource?.CreditDebitsRegDealer?.Where(x => (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null || x.Rate != null) && x.NoteType == "D" && x.CDNApplicableTo != "Export").Sum(t => t?.SGSTAmt ?? 0));
                    debit_invcessamt += Convert.ToDouble(DataSource?.CreditDebitsRegDealer?.Where(x => (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null || x.Rate != null) && x.NoteType == "D" && x.CDNApplicableTo != "Export").Sum(t => t?.InvCessAmt ?? 0));
                    // Debit notes marked "Export" in CDNApplicableTo go to the debitExport totals,
                    // which affect only the zero-rated boxes and never the outward ones.
                    debitExport_taxablevalue += Convert.ToDouble(DataSource?.CreditDebitsRegDealer?.Where(x => (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null || x.Rate != null) && x.NoteType == "D" && x.CDNApplicableTo == "Export").Sum(t => t.TaxableValue));
                    debitExport_igstamt += Convert.ToDouble(DataSource?.CreditDebitsRegDealer?.Where(x => (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null || x.Rate != null) && x.NoteType == "D" && x.CDNApplicableTo == "Export").Sum(t => t?.IGSTAmt ?? 0));
                    debitExport_cgstamt += Convert.ToDouble(DataSource?.CreditDebitsRegDealer?.Where(x => (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null || x.Rate != null) && x.NoteType == "D" && x.CDNApplicableTo == "Export").Sum(t => t?.CGSTAmt ?? 0));
                    debitExport_sgstamt += Convert.ToDouble(DataSource?.CreditDebitsRegDealer?.Where(x => (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null || x.Rate != null) && x.NoteType == "D" && x.CDNApplicableTo == "Export").Sum(t => t?.SGSTAmt ?? 0));
                    debitExport_invcessamt += Convert.ToDouble(DataSource?.CreditDebitsRegDealer?.Where(x => (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null || x.Rate != null) && x.NoteType == "D" && x.CDNApplicableTo == "Export").Sum(t => t?.InvCessAmt ?? 0));
                    // Credit notes ("C") are gathered the same way but are later subtracted, so a
                    // credit note with a taxable value of 100 lowers the outward taxable total by
                    // 100.
                    credit_taxablevalue += Convert.ToDouble(DataSource?.CreditDebitsRegDealer?.Where(x => (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null || x.Rate != null) && x.NoteType == "C" && x.CDNApplicableTo != "Export").Sum(t => t.TaxableValue));
                    credit_igstamt += Convert.ToDouble(DataSource?.CreditDebitsRegDealer?.Where(x => (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null || x.Rate != null) && x.NoteType == "C" && x.CDNApplicableTo != "Export").Sum(t => t?.IGSTAmt ?? 0));
                    credit_cgstamt += Convert.ToDouble(DataSource?.CreditDebitsRegDealer?.Where(x => (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null || x.Rate != null) && x.NoteType == "C" && x.CDNApplicableTo != "Export").Sum(t => t?.CGSTAmt ?? 0));
                    credit_sgstamt += Convert.ToDouble(DataSource?.CreditDebitsRegDealer?.Where(x => (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null || x.Rate != null) && x.NoteType == "C" && x.CDNApplicableTo != "Export").Sum(t => t?.SGSTAmt ?? 0));
                    credit_invcessamt += Convert.ToDouble(DataSource?.CreditDebitsRegDealer?.Where(x => (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null || x.Rate != null) && x.NoteType == "C" && x.CDNApplicableTo != "Export").Sum(t => t?.InvCessAmt ?? 0));
                    creditExport_taxablevalue += Convert.ToDouble(DataSource?.CreditDebitsRegDealer?.Where(x => (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null || x.Rate != null) && x.NoteType == "C" && x.CDNApplicableTo == "Export").Sum(t => t.TaxableValue));
                    creditExport_igstamt += Convert.ToDouble(DataSource?.CreditDebitsRegDealer?.Where(x => (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null || x.Rate != null) && x.NoteType == "C" && x.CDNApplicableTo == "Export").Sum(t => t?.IGSTAmt ?? 0));
                    creditExport_cgstamt += Convert.ToDouble(DataSource?.CreditDebitsRegDealer?.Where(x => (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null || x.Rate != null) && x.NoteType == "C" && x.CDNApplicableTo == "Export").Sum(t => t?.CGSTAmt ?? 0));
                    creditExport_sgstamt += Convert.ToDouble(DataSource?.CreditDebitsRegDealer?.Where(x => (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null || x.Rate != null) && x.NoteType == "C" && x.CDNApplicableTo == "Export").Sum(t => t?.SGSTAmt ?? 0));
                    creditExport_invcessamt += Convert.ToDouble(DataSource?.CreditDebitsRegDealer?.Where(x => (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null || x.Rate != null) && x.NoteType == "C" && x.CDNApplicableTo == "Export").Sum(t => t?.InvCessAmt ?? 0));
                    #endregion
                }
                if (DataSource?.CreditDebitsUnRegDealer?.Count > 0)
                {
                    #region Debit Credit Un
                    // For unregistered-dealer notes a row counts when NoteNum or Rate is set. Only
                    // taxable value, IGST and cess are summed, there is no export split, and every
                    // amount lands in the domestic debit or credit totals.
                    credit_taxablevalue += Convert.ToDouble(DataSource?.CreditDebitsUnRegDealer?.Where(x => (x.NoteNum != null || x.Rate != null) && x.NoteType == "C").Sum(t => t.TaxableValue));
                    credit_igstamt += Convert.ToDouble(DataSource?.CreditDebitsUnRegDealer?.Where(x => (x.NoteNum != null || x.Rate != null) && x.NoteType == "C").Sum(t => t?.IGSTAmt ?? 0));
                    credit_invcessamt += Convert.ToDouble(DataSource?.CreditDebitsUnRegDealer?.Where(x => (x.NoteNum != null || x.Rate != null) && x.NoteType == "C").Sum(t => t?.InvCessAmt ?? 0));
                    debit_taxablevalue += Convert.ToDouble(DataSource?.CreditDebitsUnRegDealer?.Where(x => (x.NoteNum != null || x.Rate != null) && x.NoteType == "D").Sum(t => t.TaxableValue));
                    debit_igstamt += Convert.ToDouble(DataSource?.CreditDebitsUnRegDealer?.Where(x => (x.NoteNum != null || x.Rate != null) && x.NoteType == "D").Sum(t => t?.IGSTAmt ?? 0));
                    debit_invcessamt += Convert.ToDouble(DataSource?.CreditDebitsUnRegDealer?.Where(x => (x.NoteNum != null || x.Rate != null) && x.NoteType == "D").Sum(t => t?.InvCessAmt ?? 0));
                    #endregion
                }
                if (DataSource?.TaxLiabilities?.Count > 0)
                {
                    #region Tax Liabality
                    // Advance-received rows add tax only, with no taxable value, to the debit
                    // side. AdvReceiveApplicableTo decides whether the tax goes to the domestic
                    // debit totals or to the debitExport totals.
                    debit_igstamt += Convert.ToDouble(DataSource?.TaxLiabilities?.Where(x => (x.Rate != null || x.SupplyType != null || x.POS != null || x.AdvanceReceivedAmt != null) && x.AdvReceiveApplicableTo != "Export").Sum(t => t?.IGSTAmt ?? 0));
                    debit_cgstamt += Convert.ToDouble(DataSource?.TaxLiabilities?.Where(x => (x.Rate != null || x.SupplyType != null || x.POS != null || x.AdvanceReceivedAmt != null) && x.AdvReceiveApplicableTo != "Export").Sum(t => t?.CGSTAmt ?? 0));
                    debit_sgstamt += Convert.ToDouble(DataSource?.TaxLiabilities?.Where(x => (x.Rate != null || x.SupplyType != null || x.POS != null || x.AdvanceReceivedAmt != null) && x.AdvReceiveApplicableTo != "Export").Sum(t => t?.SGSTAmt ?? 0));
                    debit_invcessamt += Convert.ToDouble(DataSource?.TaxLiabilities?.Where(x => (x.Rate != null || x.SupplyType != null || x.POS != null || x.AdvanceReceivedAmt != null) && x.AdvReceiveApplicableTo != "Export").Sum(t => t?.InvCessAmt ?? 0));
                    debitExport_igstamt += Convert.ToDouble(DataSource?.TaxLiabilities?.Where(x => (x.Rate != null || x.SupplyType != null || x.POS != null || x.AdvanceReceivedAmt != null) && x.AdvReceiveApplicableTo == "Export").Sum(t => t?.IGSTAmt ?? 0));
                    debitExport_cgstamt += Convert.ToDouble(DataSource?.TaxLiabilities?.Where(x => (x.Rate != null || x.SupplyType != null || x.POS != null || x.AdvanceReceivedAmt != null) && x.AdvReceiveApplicableTo == "Export").Sum(t => t?.CGSTAmt ?? 0));
                    debitExport_sgstamt += Convert.ToDouble(DataSource?.TaxLiabilities?.Where(x => (x.Rate != null || x.SupplyType != null || x.POS != null || x.AdvanceReceivedAmt != null) && x.AdvReceiveApplicableTo == "Export").Sum(t => t?.SGSTAmt ?? 0));
                    debitExport_invcessamt += Convert.ToDouble(DataSource?.TaxLiabilities?.Where(x => (x.Rate != null || x.SupplyType != null || x.POS != null || x.AdvanceReceivedAmt != null) && x.AdvReceiveApplicableTo == "Export").Sum(t => t?.InvCessAmt ?? 0));
                    #endregion
                }
                if (DataSource?.taxPaid?.Count > 0)
                {
                    #region Advance Adj
                    // Advance-adjusted rows are the mirror case: their tax goes to the credit
                    // side, so it is subtracted from the outward total, or from the zero-rated
                    // total when AdvAdjustApplicableTo is "Export".
                    credit_igstamt += Convert.ToDouble(DataSource?.taxPaid?.Where(x => (x.Rate != null || x.SupplyType != null || x.POS != null || x.AdvanceAdjustedAmount != null) && x.AdvAdjustApplicableTo != "Export").Sum(t => t?.IGSTAmt ?? 0));
                    credit_cgstamt += Convert.ToDouble(DataSource?.taxPaid?.Where(x => (x.Rate != null || x.SupplyType != null || x.POS != null || x.AdvanceAdjustedAmount != null) && x.AdvAdjustApplicableTo != "Export").Sum(t => t?.CGSTAmt ?? 0));
                    credit_sgstamt += Convert.ToDouble(DataSource?.taxPaid?.Where(x => (x.Rate != null || x.SupplyType != null || x.POS != null || x.AdvanceAdjustedAmount != null) && x.AdvAdjustApplicableTo != "Export").Sum(t => t?.SGSTAmt ?? 0));
                    credit_invcessamt += Convert.ToDouble(DataSource?.taxPaid?.Where(x => (x.Rate != null || x.SupplyType != null || x.POS != null || x.AdvanceAdjustedAmount != null) && x.AdvAdjustApplicableTo != "Export").Sum(t => t?.InvCessAmt ?? 0));
                    creditExport_igstamt += Convert.ToDouble(DataSource?.taxPaid?.Where(x => (x.Rate != null || x.SupplyType != null || x.POS != null || x.AdvanceAdjustedAmount != null) && x.AdvAdjustApplicableTo == "Export").Sum(t => t?.IGSTAmt ?? 0));
                    creditExport_cgstamt += Convert.ToDouble(DataSource?.taxPaid?.Where(x => (x.Rate != null || x.SupplyType != null || x.POS != null || x.AdvanceAdjustedAmount != null) && x.AdvAdjustApplicableTo == "Export").Sum(t => t?.CGSTAmt ?? 0));
                    creditExport_sgstamt += Convert.ToDouble(DataSource?.taxPaid?.Where(x => (x.Rate != null || x.SupplyType != null || x.POS != null || x.AdvanceAdjustedAmount != null) && x.AdvAdjustApplicableTo == "Export").Sum(t => t?.SGSTAmt ?? 0));
                    creditExport_invcessamt += Convert.ToDouble(DataSource?.taxPaid?.Where(x => (x.Rate != null || x.SupplyType != null || x.POS != null || x.AdvanceAdjustedAmount != null) && x.AdvAdjustApplicableTo == "Export").Sum(t => t?.InvCessAmt ?? 0));

                    #endregion
                }
                if (DataSource?.B2BInvs?.Count > 0)
                {
                    #region B2B
                    // With the SEZ checkbox ticked, SEWP and SEWOP invoices and rate-zero rows are
                    // kept out of the outward totals, because the zero-rated section below counts
                    // them instead. A row with a null Rate still passes, since the lifted
                    // comparison null != 0 is true. Reverse-charge rows ("Y") are left out in both
                    // branches.
                    if (chkShowSezTransactionInZeroRated?.IsChecked == true)
                    {
                        // For example, suppose B2B holds one regular invoice of 1000 at rate 18,
                        // one SEWP invoice of 500 and one rate-0 invoice of 200. Here only the
                        // 1000 is added to b2b_taxablevalue.
                        b2b_taxablevalue += Convert.ToDouble(DataSource?.B2BInvs?.Where(x => (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null) && (x.InvoiceType != "SEWP" && x.InvoiceType != "SEWOP") && (x.Rate != 0 || x.Rate == null) && x.ReverseCharge != "Y").Sum(t => t.TaxableValue));
                        b2b_igstamt += Convert.ToDouble(DataSource?.B2BInvs?.Where(x => (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null) && (x.InvoiceType != "SEWP" && x.InvoiceType != "SEWOP") && (x.Rate != 0 || x.Rate == null) && x.ReverseCharge != "Y").Sum(t => t?.IGSTAmt ?? 0));
                        b2b_cgstamt += Convert.ToDouble(DataSource?.B2BInvs?.Where(x => (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null) && (x.InvoiceType != "SEWP" && x.InvoiceType != "SEWOP") && (x.Rate != 0 || x.Rate == null) && x.ReverseCharge != "Y").Sum(t => t?.CGSTAmt ?? 0));
                        b2b_sgstamt += Convert.ToDouble(DataSource?.B2BInvs?.Where(x => (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null) && (x.InvoiceType != "SEWP" && x.InvoiceType != "SEWOP") && (x.Rate != 0 || x.Rate == null) && x.ReverseCharge != "Y").Sum(t => t?.SGSTAmt ?? 0));
                        b2b_invcessamt += Convert.ToDouble(DataSource?.B2BInvs?.Where(x => (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null) && (x.InvoiceType != "SEWP" && x.InvoiceType != "SEWOP") && (x.Rate != 0 || x.Rate == null) && x.ReverseCharge != "Y").Sum(t => t?.InvCessAmt ?? 0));
                    }
                    else
                    {
                        // With the checkbox clear, every non-reverse-charge B2B row, SEZ and
                        // zero-rate ones included, counts as outward supply. In that case the
                        // zero-rated section adds no B2B amounts.
                        b2b_taxablevalue += Convert.ToDouble(DataSource?.B2BInvs?.Where(x => (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null) && x.ReverseCharge != "Y").Sum(t => t.TaxableValue));
                        b2b_igstamt += Convert.ToDouble(DataSource?.B2BInvs?.Where(x => (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null) && x.ReverseCharge != "Y").Sum(t => t?.IGSTAmt ?? 0));
                        b2b_cgstamt += Convert.ToDouble(DataSource?.B2BInvs?.Where(x => (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null) && x.ReverseCharge != "Y").Sum(t => t?.CGSTAmt ?? 0));
                        b2b_sgstamt += Convert.ToDouble(DataSource?.B2BInvs?.Where(x => (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null) && x.ReverseCharge != "Y").Sum(t => t?.SGSTAmt ?? 0));
                        b2b_invcessamt += Convert.ToDouble(DataSource?.B2BInvs?.Where(x => (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null) && x.ReverseCharge != "Y").Sum(t => t?.InvCessAmt ?? 0));
                    }
                    #endregion
                }
                if (DataSource?.B2CLInvs?.Count > 0)
                {
                    #region B2Cl
                    // B2CL rows feed the same outward accumulators as B2B, but only taxable value,
                    // IGST and cess are summed; CGST and SGST are not taken from this collection.
                    b2b_taxablevalue += Convert.ToDouble(DataSource?.B2CLInvs?.Where(x => x.POS != null || x.InvoiceNum != null || x.InvoiceValue != null).Sum(t => t.TaxableValue));
                    b2b_igstamt += Convert.ToDouble(DataSource?.B2CLInvs?.Where(x => x.POS != null || x.InvoiceNum != null || x.InvoiceValue != null).Sum(t => t?.IGSTAmt ?? 0));
                    b2b_invcessamt += Convert.ToDouble(DataSource?.B2CLInvs?.Where(x => x.POS != null || x.InvoiceNum != null || x.InvoiceValue != null).Sum(t => t?.InvCessAmt ?? 0));
                    #endregion
                }
                if (DataSource?.B2CS?.Count > 0)
                {
                    #region B2CS
                    // B2CS rows contribute all five amounts. A row counts when any of POS,
                    // SupplyType, Rate or TaxableValue is set.
                    b2b_taxablevalue += Convert.ToDouble(DataSource?.B2CS?.Where(x => x.POS != null || x.SupplyType != null || x.Rate != null || x.TaxableValue != null).Sum(t => t.TaxableValue));
                    b2b_igstamt += Convert.ToDouble(DataSource?.B2CS?.Where(x => x.POS != null || x.SupplyType != null || x.Rate != null || x.TaxableValue != null).Sum(t => t?.IGSTAmt ?? 0));
                    b2b_cgstamt += Convert.ToDouble(DataSource?.B2CS?.Where(x => x.POS != null || x.SupplyType != null || x.Rate != null || x.TaxableValue != null).Sum(t => t?.CGSTAmt ?? 0));
                    b2b_sgstamt += Convert.ToDouble(DataSource?.B2CS?.Where(x => x.POS != null || x.SupplyType != null || x.Rate != null || x.TaxableValue != null).Sum(t => t?.SGSTAmt ?? 0));
                    b2b_invcessamt += Convert.ToDouble(DataSource?.B2CS?.Where(x => x.POS != null || x.SupplyType != null || x.Rate != null || x.TaxableValue != null).Sum(t => t?.InvCessAmt ?? 0));
                    #endregion
                }
                // Outward figure = invoices + debits − credits, rounded to two places. For
                // example, 1000 + 200 − 150 = 1050 gives the text "1050". Rounding first keeps
                // small floating-point errors out of the text used in the comparison below.
                txtGSTR1OutTaxableValue.Text = (Math.Round(b2b_taxablevalue + debit_taxablevalue - credit_taxablevalue, 2)).ToString();
                txtGSTR1OutIGSTAmt.Text = (Math.Round(b2b_igstamt + debit_igstamt - credit_igstamt, 2)).ToString();
                txtGSTR1OutCGSTAmt.Text = (Math.Round(b2b_cgstamt + debit_cgstamt - credit_cgstamt, 2)).ToString();
                txtGSTR1OutSGSTAmt.Text = (Math.Round(b2b_sgstamt + debit_sgstamt - credit_sgstamt, 2)).ToString();
                txtGSTR1OutInvCessAmt.Text = (Math.Round(b2b_invcessamt + debit_invcessamt - credit_invcessamt, 2)).ToString();
                // The b2b_ accumulators are zeroed here so that the zero-rated section can reuse
                // them without carrying over any outward amounts.
                b2b_taxablevalue = 0.0; b2b_igstamt = 0.0; b2b_cgstamt = 0.0; b2b_sgstamt = 0.0; b2b_invcessamt = 0.0;
                if (DataSource?.B2BInvs?.Count > 0)
                {
                    #region B2B
                    // B2B rows reach the zero-rated totals only when the SEZ checkbox is ticked,
                    // matching the rows the outward branch excluded above.
                    if (chkShowSezTransactionInZeroRated?.IsChecked == true)
                    {
                        // The taxable value covers SEWP, SEWOP and rate-zero rows. In the earlier
                        // example this adds 500 + 200 = 700.
                        b2b_taxablevalue += Convert.ToDouble(DataSource?.B2BInvs?.Where(x => (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null) && ((x.InvoiceType == "SEWP" || x.InvoiceType == "SEWOP" || x.Rate == 0)) && x.ReverseCharge != "Y").Sum(t => t.TaxableValue));
                        // IGST and cess use a narrower filter: SEWP rows, plus rate-zero rows that
                        // are not SEWOP. A SEWOP invoice therefore adds to the zero-rated taxable
                        // value but adds none of its IGST or cess.
                        b2b_igstamt += Convert.ToDouble(DataSource?.B2BInvs?.Where(x => (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null) && (x.InvoiceType == "SEWP" || (x.Rate == 0 && x.InvoiceType != "SEWOP")) && x.ReverseCharge != "Y").Sum(t => t?.IGSTAmt ?? 0));
                        b2b_invcessamt += Convert.ToDouble(DataSource?.B2BInvs?.Where(x => (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null) && (x.InvoiceType == "SEWP" || (x.Rate == 0 && x.InvoiceType != "SEWOP")) && x.ReverseCharge != "Y").Sum(t => t?.InvCessAmt ?? 0));
                    }
                    #endregion
                }
                if (DataSource?.Export?.Count > 0)
                {
                    #region Export
                    // Export rows count when any of ExportType, InvoiceNo, Rate or InvoiceValue is
                    // set. Only taxable value, IGST and cess are summed, which matches the three
                    // zero-rated boxes.
                    b2b_taxablevalue += Convert.ToDouble(DataSource?.Export?.Where(x => x.ExportType != null || x.InvoiceNo != null || x.Rate != null || x.InvoiceValue != null).Sum(t => t.TaxableValue));
                    b2b_igstamt += Convert.ToDouble(DataSource?.Export?.Where(x => x.ExportType != null || x.InvoiceNo != null || x.Rate != null || x.InvoiceValue != null).Sum(t => t?.IGSTAmt ?? 0));
                    b2b_invcessamt += Convert.ToDouble(DataSource?.Export?.Where(x => x.ExportType != null || x.InvoiceNo != null || x.Rate != null || x.InvoiceValue != null).Sum(t => t?.InvCessAmt ?? 0));
                    #endregion
                }
                // Zero-rated figure = SEZ/export amounts + export debits − export credits. For
                // example, 700 + 0 − 50 shows as "650". Only taxable value, IGST and cess are
                // displayed for this section.
                txtGSTR1ZeroTaxableValue.Text = (Math.Round(b2b_taxablevalue + debitExport_taxablevalue - creditExport_taxablevalue, 2)).ToString();
                txtGSTR1ZeroIGSTAmt.Text = (Math.Round(b2b_igstamt + debitExport_igstamt - creditExport_igstamt, 2)).ToString();
                txtGSTR1ZeroInvCessAmt.Text = (Math.Round(b2b_invcessamt + debitExport_invcessamt - creditExport_invcessamt, 2)).ToString();

                if (DataSource?.Nil?.Count > 0)
                {
                    #region Non-GST
                    // Nil-rated and exempted amounts are added into one total, so nil 300 plus
                    // exempt 200 shows as 500 in a single box.
                    subNil_nilsuppamt += Convert.ToDouble(DataSource?.Nil?.Where(x => x.NilRatedOutSuppAmount != null || x.ExemptedOutSuppAmount != null).Sum(t => t?.NilRatedOutSuppAmount ?? 0));
                    subNil_nilsuppamt += Convert.ToDouble(DataSource?.Nil?.Where(x => x.NilRatedOutSuppAmount != null || x.ExemptedOutSuppAmount != null).Sum(t => t?.ExemptedOutSuppAmount ?? 0));
                    // Non-GST amounts use their own filter and are kept separate from the
                    // nil/exempt total.
                    subNonGst_invamtinr += Convert.ToDouble(DataSource?.Nil?.Where(x => x.NonGstOutSuppAmount != null).Sum(t => t?.NonGstOutSuppAmount ?? 0));
                    #endregion
                }
                // These two figures are plain sums with no debit or credit adjustment.
                txtGSTR1NilTaxableValue.Text = (Math.Round(subNil_nilsuppamt, 2)).ToString();
                txtGSTR1NonGSTTaxableValue.Text = (Math.Round(subNonGst_invamtinr, 2)).ToString();
                #endregion

                // Each GSTR-3B value falls back to 0 when dsGSTR3B or the field is null. It is
                // rounded and turned into text by the same Math.Round(...,2).ToString() used on
                // the GSTR-1 side, so equal amounts give identical strings.
                txtGSTR3BOutTaxableValue.Text = Math.Round(dsGSTR3B?.OutTaxableValue ?? 0, 2).ToString();
                txtGSTR3BOutIGSTAmt.Text = Math.Round(dsGSTR3B?.OutIGSTAmt ?? 0, 2).ToString();
                txtGSTR3BOutCGSTAmt.Text = Math.Round(dsGSTR3B?.OutCGSTAmt ?? 0, 2).ToString();
                txtGSTR3BOutSGSTAmt.Text = Math.Round(dsGSTR3B?.OutSGSTAmt ?? 0, 2).ToString();
                txtGSTR3BOutInvCessAmt.Text = Math.Round(dsGSTR3B?.OutInvCessAmt ?? 0, 2).ToString();
                txtGSTR3BZeroTaxableValue.Text = Math.Round(dsGSTR3B?.ZeroTaxableValue ?? 0, 2).ToString();
                txtGSTR3BZeroIGSTAmt.Text = Math.Round(dsGSTR3B?.ZeroIGSTAmt ?? 0, 2).ToString();
                txtGSTR3BZeroInvCessAmt.Text = Math.Round(dsGSTR3B?.ZeroInvCessAmt ?? 0, 2).ToString();
                txtGSTR3BNilTaxableValue.Text = Math.Round(dsGSTR3B?.NilTaxableValue ?? 0, 2).ToString();
                txtGSTR3BNonGSTTaxableValue.Text = Math.Round(dsGSTR3B?.NonGstOutTaxableValue ?? 0, 2).ToString();

                // The comparison is on the displayed text, not on the numbers. A sum such as 0.1 +
                // 0.2 still shows "0.3" after rounding and matches a GSTR-3B value of 0.3, while
                // any gap of 0.01 or more gives different text and marks the GSTR-1 box red. The
                // GSTR-3B boxes keep their existing colour.
                if (txtGSTR1OutTaxableValue.Text != txtGSTR3BOutTaxableValue.Text)
                    txtGSTR1OutTaxableValue.Foreground = Brushes.Red;
                if (txtGSTR1OutIGSTAmt.Text != txtGSTR3BOutIGSTAmt.Text)
                    txtGSTR1OutIGSTAmt.Foreground = Brushes.Red;
                if (txtGSTR1OutCGSTAmt.Text != txtGSTR3BOutCGSTAmt.Text)
                    txtGSTR1OutCGSTAmt.Foreground = Brushes.Red;
                if (txtGSTR1OutSGSTAmt.Text != txtGSTR3BOutSGSTAmt.Text)
                    txtGSTR1OutSGSTAmt.Foreground = Brushes.Red;
                if (txtGSTR1OutInvCessAmt.Text != txtGSTR3BOutInvCessAmt.Text)
                    txtGSTR1OutInvCessAmt.Foreground = Brushes.Red;
                if (txtGSTR1ZeroTaxableValue.Text != txtGSTR3BZeroTaxableValue.Text)
                    txtGSTR1ZeroTaxableValue.Foreground = Brushes.Red;
                if (txtGSTR1ZeroIGSTAmt.Text != txtGSTR3BZeroIGSTAmt.Text)
                    txtGSTR1ZeroIGSTAmt.Foreground = Brushes.Red;
                if (txtGSTR1ZeroInvCessAmt.Text != txtGSTR3BZeroInvCessAmt.Text)
                    txtGSTR1ZeroInvCessAmt.Foreground = Brushes.Red;
                if (txtGSTR1NilTaxableValue.Text != txtGSTR3BNilTaxableValue.Text)
                    txtGSTR1NilTaxableValue.Foreground = Brushes.Red;
                if (txtGSTR1NonGSTTaxableValue.Text != txtGSTR3BNonGSTTaxableValue.Text)
                    txtGSTR1NonGSTTaxableValue.Foreground = Brushes.Red;
            }
            catch (Exception)
            {

                // The bare throw passes any exception on to the caller with its original stack
                // trace, so boxes filled before the failure keep their new values.
                throw;
            }
        }
    }
}
