/*
 * Computes the GSTR-3B outward-supply figures from the saved GSTR-1 lists in dsGSTR1 and writes
 * them onto DataSource, replacing whatever those fields held. Two guards run first: one rejects
 * the all-months selection and the other rejects a filed return. Each section then sums its
 * matching rows into three groups of running totals: base, debit and credit. It stores base +
 * debit − credit, rounded to two decimals. The same locals are reused from section to section, so
 * they must be reset before each new section. Last, the "UR" rows of InterUnregisteredDetails are
 * rebuilt with one row per place of supply, and the old rows are removed from both the bound
 * collection and DatabaseContext.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using EvviTo.Controls.Common;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR3BUpload.xaml
    /// </summary>
    public partial class GSTR3BUpload : ApiUCBase
    {
        /// <summary>
        /// Fills the GSTR-3B outward figures (3.1 a, b, c, e, 3.1.1 ii and the 3.2 supplies to
        /// unregistered persons) from dsGSTR1, the program's own saved GSTR-1 of the period, the
        /// way btnAutoFill2A_Click fills the inward and ITC figures from the GSTR-2. Invoices and
        /// advances received add, debit notes add and credit notes and advances adjusted subtract.
        /// Any exception is logged and swallowed, so a partial fill can leave later sections
        /// untouched.
        /// </summary>
        private void btnAutoFill_Click(object sender, RoutedEventArgs e)
        {
            // Every assignment to DataSource happens inside this try. The success message is
            // reached only when all sections, including the per-place rows, have been written
            // without an exception.
            try
            {
                // "00" is the All-months selection; a whole year cannot go into a monthly return.
                if (Month == "00")
                {
                    System.Windows.MessageBox.Show("Select the Return Month other than All");
                    return;
                }

                // A null ReturnStatus counts as not filed; a filed return is not overwritten.
                if (ReturnStatus?.Contains("Return Filed") ?? false)
                {
                    // The status text is shown as it stands so the user can see why the fill was
                    // refused. Nothing on DataSource has been touched at this point.
                    System.Windows.MessageBox.Show("Auto fill allowed only before Return File. Your Return Status is '" + ReturnStatus + "'");
                    return;
                }

                // These hold the invoice totals of a section. The Debit set adds to the result and
                // the Credit set subtracts from it. A list that is null or empty leaves its block
                // skipped, because `?.Count > 0` is false when Count is null, so its totals stay
                // 0.
                double Txble = 0, Igst = 0, Cgst = 0, Sgst = 0, Cess = 0;
                double DebitTxble = 0, DebitIgst = 0, DebitCgst = 0, DebitSgst = 0, DebitCess = 0;
                double CreditTxble = 0, CreditIgst = 0, CreditCgst = 0, CreditSgst = 0, CreditCess = 0;

                //Outward taxable supplies (other than zero rated, nil rated and exempted)
                //B2B: regular and deemed export invoices; reverse charge ones are the recipient's liability
                if (dsGSTR1?.B2BInvs?.Count > 0)
                {
                    // The same filter runs once per tax column, so any change to it must go into
                    // all five lines or the columns stop matching. A row counts when at least one
                    // of CTIN, InvoiceNum or InvoiceValue is set, so fully blank rows are skipped.
                    // Rows with InvoiceType "SEWP" or "SEWOP" are left out here and summed at the
                    // zero-rated step, so a B2B invoice lands in at most one section. A null
                    // amount counts as 0.
                    Txble += dsGSTR1.B2BInvs.Where(x => (x.CTIN != null || x.InvoiceNum != null || x.InvoiceValue != null) && x.ReverseCharge != "Y" && x.InvoiceType != "SEWP" && x.InvoiceType != "SEWOP").Sum(t => t?.TaxableValue ?? 0);
                    Igst += dsGSTR1.B2BInvs.Where(x => (x.CTIN != null || x.InvoiceNum != null || x.InvoiceValue != null) && x.ReverseCharge != "Y" && x.InvoiceType != "SEWP" && x.InvoiceType != "SEWOP").Sum(t => t?.IGSTAmt ?? 0);
                    Cgst += dsGSTR1.B2BInvs.Where(x => (x.CTIN != null || x.InvoiceNum != null || x.InvoiceValue != null) && x.ReverseCharge != "Y" && x.InvoiceType != "SEWP" && x.InvoiceType != "SEWOP").Sum(t => t?.CGSTAmt ?? 0);
                    Sgst += dsGSTR1.B2BInvs.Where(x => (x.CTIN != null || x.InvoiceNum != null || x.InvoiceValue != null) && x.ReverseCharge != "Y" && x.InvoiceType != "SEWP" && x.InvoiceType != "SEWOP").Sum(t => t?.SGSTAmt ?? 0);
                    Cess += dsGSTR1.B2BInvs.Where(x => (x.CTIN != null || x.InvoiceNum != null || x.InvoiceValue != null) && x.ReverseCharge != "Y" && x.InvoiceType != "SEWP" && x.InvoiceType != "SEWOP").Sum(t => t?.InvCessAmt ?? 0);
                }
                //B2C Large: inter-state, IGST and cess only
                if (dsGSTR1?.B2CLInvs?.Count > 0)
                {
                    // A B2CL row counts when InvoiceNum or InvoiceValue is set. Only the taxable
                    // value, IGST and cess totals grow here, so Cgst and Sgst are unaffected.
                    Txble += dsGSTR1.B2CLInvs.Where(x => x.InvoiceNum != null || x.InvoiceValue != null).Sum(t => t?.TaxableValue ?? 0);
                    Igst += dsGSTR1.B2CLInvs.Where(x => x.InvoiceNum != null || x.InvoiceValue != null).Sum(t => t?.IGSTAmt ?? 0);
                    Cess += dsGSTR1.B2CLInvs.Where(x => x.InvoiceNum != null || x.InvoiceValue != null).Sum(t => t?.InvCessAmt ?? 0);
                }
                //B2C Small
                if (dsGSTR1?.B2CS?.Count > 0)
                {
                    // A B2CS row counts when POS or TaxableValue is set. Every supply type is
                    // summed here, while the per-place table later takes only rows whose
                    // SupplyType is "INTER".
                    Txble += dsGSTR1.B2CS.Where(x => x.POS != null || x.TaxableValue != null).Sum(t => t?.TaxableValue ?? 0);
                    Igst += dsGSTR1.B2CS.Where(x => x.POS != null || x.TaxableValue != null).Sum(t => t?.IGSTAmt ?? 0);
                    Cgst += dsGSTR1.B2CS.Where(x => x.POS != null || x.TaxableValue != null).Sum(t => t?.CGSTAmt ?? 0);
                    Sgst += dsGSTR1.B2CS.Where(x => x.POS != null || x.TaxableValue != null).Sum(t => t?.SGSTAmt ?? 0);
                    Cess += dsGSTR1.B2CS.Where(x => x.POS != null || x.TaxableValue != null).Sum(t => t?.InvCessAmt ?? 0);
                }
                //Advance Received
                if (dsGSTR1?.TaxLiabilities?.Count > 0)
                {
                    // Advances received go into the Debit totals and so raise the liability.
                    // AdvanceReceivedAmt serves as their taxable value.
                    DebitTxble += dsGSTR1.TaxLiabilities.Where(x => x.POS != null || x.AdvanceReceivedAmt != null).Sum(t => t?.AdvanceReceivedAmt ?? 0);
                    DebitIgst += dsGSTR1.TaxLiabilities.Where(x => x.POS != null || x.AdvanceReceivedAmt != null).Sum(t => t?.IGSTAmt ?? 0);
                    DebitCgst += dsGSTR1.TaxLiabilities.Where(x => x.POS != null || x.AdvanceReceivedAmt != null).Sum(t => t?.CGSTAmt ?? 0);
                    DebitSgst += dsGSTR1.TaxLiabilities.Where(x => x.POS != null || x.AdvanceReceivedAmt != null).Sum(t => t?.SGSTAmt ?? 0);
                    DebitCess += dsGSTR1.TaxLiabilities.Where(x => x.POS != null || x.AdvanceReceivedAmt != null).Sum(t => t?.InvCessAmt ?? 0);
                }
                //Advance Adjusted
                if (dsGSTR1?.taxPaid?.Count > 0)
                {
                    // Advances adjusted go into the Credit totals and so lower the liability. For
                    // example, invoices of 10,000, an advance received of 2,000 and an advance
                    // adjusted of 1,500 give a taxable value of 10,000 + 2,000 − 1,500 = 10,500.
                    CreditTxble += dsGSTR1.taxPaid.Where(x => x.POS != null || x.AdvanceAdjustedAmount != null).Sum(t => t?.AdvanceAdjustedAmount ?? 0);
                    CreditIgst += dsGSTR1.taxPaid.Where(x => x.POS != null || x.AdvanceAdjustedAmount != null).Sum(t => t?.IGSTAmt ?? 0);
                    CreditCgst += dsGSTR1.taxPaid.Where(x => x.POS != null || x.AdvanceAdjustedAmount != null).Sum(t => t?.CGSTAmt ?? 0);
                    CreditSgst += dsGSTR1.taxPaid.Where(x => x.POS != null || x.AdvanceAdjustedAmount != null).Sum(t => t?.SGSTAmt ?? 0);
                    CreditCess += dsGSTR1.taxPaid.Where(x => x.POS != null || x.AdvanceAdjustedAmount != null).Sum(t => t?.InvCessAmt ?? 0);
                }
                //Debit / Credit Notes of registered recipients, other than SEZ and reverse charge
                if (dsGSTR1?.CreditDebitsRegDealer?.Count > 0)
                {
                    // Notes with NoteType "D" add to the result. A row counts when CGSTIN or
                    // NoteNum is set, and it uses the same reverse-charge and "SEWP"/"SEWOP"
                    // exclusions as the B2B invoices.
                    DebitTxble += dsGSTR1.CreditDebitsRegDealer.Where(x => (x.CGSTIN != null || x.NoteNum != null) && x.NoteType == "D" && x.ReverseCharge != "Y" && x.InvoiceType != "SEWP" && x.InvoiceType != "SEWOP").Sum(t => t?.TaxableValue ?? 0);
                    DebitIgst += dsGSTR1.CreditDebitsRegDealer.Where(x => (x.CGSTIN != null || x.NoteNum != null) && x.NoteType == "D" && x.ReverseCharge != "Y" && x.InvoiceType != "SEWP" && x.InvoiceType != "SEWOP").Sum(t => t?.IGSTAmt ?? 0);
                    DebitCgst += dsGSTR1.CreditDebitsRegDealer.Where(x => (x.CGSTIN != null || x.NoteNum != null) && x.NoteType == "D" && x.ReverseCharge != "Y" && x.InvoiceType != "SEWP" && x.InvoiceType != "SEWOP").Sum(t => t?.CGSTAmt ?? 0);
                    DebitSgst += dsGSTR1.CreditDebitsRegDealer.Where(x => (x.CGSTIN != null || x.NoteNum != null) && x.NoteType == "D" && x.ReverseCharge != "Y" && x.InvoiceType != "SEWP" && x.InvoiceType != "SEWOP").Sum(t => t?.SGSTAmt ?? 0);
                    DebitCess += dsGSTR1.CreditDebitsRegDealer.Where(x => (x.CGSTIN != null || x.NoteNum != null) && x.NoteType == "D" && x.ReverseCharge != "Y" && x.InvoiceType != "SEWP" && x.InvoiceType != "SEWOP").Sum(t => t?.InvCessAmt ?? 0);

                    // Notes with NoteType "C" subtract from the result. Any NoteType other than
                    // "D" or "C" is not counted anywhere.
                    CreditTxble += dsGSTR1.CreditDebitsRegDealer.Where(x => (x.CGSTIN != null || x.NoteNum != null) && x.NoteType == "C" && x.ReverseCharge != "Y" && x.InvoiceType != "SEWP" && x.InvoiceType != "SEWOP").Sum(t => t?.TaxableValue ?? 0);
                    CreditIgst += dsGSTR1.CreditDebitsRegDealer.Where(x => (x.CGSTIN != null || x.NoteNum != null) && x.NoteType == "C" && x.ReverseCharge != "Y" && x.InvoiceType != "SEWP" && x.InvoiceType != "SEWOP").Sum(t => t?.IGSTAmt ?? 0);
                    CreditCgst += dsGSTR1.CreditDebitsRegDealer.Where(x => (x.CGSTIN != null || x.NoteNum != null) && x.NoteType == "C" && x.ReverseCharge != "Y" && x.InvoiceType != "SEWP" && x.InvoiceType != "SEWOP").Sum(t => t?.CGSTAmt ?? 0);
                    CreditSgst += dsGSTR1.CreditDebitsRegDealer.Where(x => (x.CGSTIN != null || x.NoteNum != null) && x.NoteType == "C" && x.ReverseCharge != "Y" && x.InvoiceType != "SEWP" && x.InvoiceType != "SEWOP").Sum(t => t?.SGSTAmt ?? 0);
                    CreditCess += dsGSTR1.CreditDebitsRegDealer.Where(x => (x.CGSTIN != null || x.NoteNum != null) && x.NoteType == "C" && x.ReverseCharge != "Y" && x.InvoiceType != "SEWP" && x.InvoiceType != "SEWOP").Sum(t => t?.InvCessAmt ?? 0);
                }
                //Debit / Credit Notes of unregistered recipients against B2C Large invoices
                if (dsGSTR1?.CreditDebitsUnRegDealer?.Count > 0)
                {
                    // Unregistered notes need NoteNum set. Only Type "B2CL" counts here, and
                    // "EXPWP"/"EXPWOP" notes are taken in the zero-rated step. Any other Type
                    // value is counted in neither section.
                    DebitTxble += dsGSTR1.CreditDebitsUnRegDealer.Where(x => x.NoteNum != null && x.NoteType == "D" && x.Type == "B2CL").Sum(t => t?.TaxableValue ?? 0);
                    DebitIgst += dsGSTR1.CreditDebitsUnRegDealer.Where(x => x.NoteNum != null && x.NoteType == "D" && x.Type == "B2CL").Sum(t => t?.IGSTAmt ?? 0);
                    DebitCess += dsGSTR1.CreditDebitsUnRegDealer.Where(x => x.NoteNum != null && x.NoteType == "D" && x.Type == "B2CL").Sum(t => t?.InvCessAmt ?? 0);

                    CreditTxble += dsGSTR1.CreditDebitsUnRegDealer.Where(x => x.NoteNum != null && x.NoteType == "C" && x.Type == "B2CL").Sum(t => t?.TaxableValue ?? 0);
                    CreditIgst += dsGSTR1.CreditDebitsUnRegDealer.Where(x => x.NoteNum != null && x.NoteType == "C" && x.Type == "B2CL").Sum(t => t?.IGSTAmt ?? 0);
                    CreditCess += dsGSTR1.CreditDebitsUnRegDealer.Where(x => x.NoteNum != null && x.NoteType == "C" && x.Type == "B2CL").Sum(t => t?.InvCessAmt ?? 0);
                }

                // Example: Txble 100,000, DebitTxble 5,000 and CreditTxble 12,000.456 give
                // 92,999.544, which rounds to 92,999.54. Math.Round with no mode rounds midpoints
                // to even. Nothing clamps the result, so credits larger than the sales produce a
                // negative figure.
                DataSource.OutTaxableValue = Math.Round(Txble + DebitTxble - CreditTxble, 2);
                DataSource.OutIGSTAmt = Math.Round(Igst + DebitIgst - CreditIgst, 2);
                DataSource.OutCGSTAmt = Math.Round(Cgst + DebitCgst - CreditCgst, 2);
                DataSource.OutSGSTAmt = Math.Round(Sgst + DebitSgst - CreditSgst, 2);
                DataSource.OutInvCessAmt = Math.Round(Cess + DebitCess - CreditCess, 2);

                //Outward taxable supplies (zero rated): exports, SEZ invoices and their notes
                Txble = 0; Igst = 0; Cess = 0;
                // Only the totals this section uses are reset. Cgst, Sgst and their Debit and
                // Credit forms keep the previous section's values but are not read again.
                DebitTxble = 0; DebitIgst = 0; DebitCess = 0;
                CreditTxble = 0; CreditIgst = 0; CreditCess = 0;
                // Export rows count when InvoiceNo or InvoiceValue is set. Together with the
                // "SEWP"/"SEWOP" B2B invoices and notes below, they make up the zero-rated totals.
                if (dsGSTR1?.Export?.Count > 0)
                {
                    Txble += dsGSTR1.Export.Where(x => x.InvoiceNo != null || x.InvoiceValue != null).Sum(t => t?.TaxableValue ?? 0);
                    Igst += dsGSTR1.Export.Where(x => x.InvoiceNo != null || x.InvoiceValue != null).Sum(t => t?.IGSTAmt ?? 0);
                    Cess += dsGSTR1.Export.Where(x => x.InvoiceNo != null || x.InvoiceValue != null).Sum(t => t?.InvCessAmt ?? 0);
                }
                if (dsGSTR1?.B2BInvs?.Count > 0)
                {
                    // These are the B2B rows the first section skipped. Here the filter does not
                    // check ReverseCharge.
                    Txble += dsGSTR1.B2BInvs.Where(x => (x.CTIN != null || x.InvoiceNum != null || x.InvoiceValue != null) && (x.InvoiceType == "SEWP" || x.InvoiceType == "SEWOP")).Sum(t => t?.TaxableValue ?? 0);
                    Igst += dsGSTR1.B2BInvs.Where(x => (x.CTIN != null || x.InvoiceNum != null || x.InvoiceValue != null) && (x.InvoiceType == "SEWP" || x.InvoiceType == "SEWOP")).Sum(t => t?.IGSTAmt ?? 0);
                    Cess += dsGSTR1.B2BInvs.Where(x => (x.CTIN != null || x.InvoiceNum != null || x.InvoiceValue != null) && (x.InvoiceType == "SEWP" || x.InvoiceType == "SEWOP")).Sum(t => t?.InvCessAmt ?? 0);
                }
                if (dsGSTR1?.CreditDebitsRegDealer?.Count > 0)
                {
                    // Debit and credit notes on "SEWP"/"SEWOP" invoices are split by NoteType,
                    // just as in the taxable section.
                    DebitTxble += dsGSTR1.CreditDebitsRegDealer.Where(x => (x.CGSTIN != null || x.NoteNum != null) && x.NoteType == "D" && (x.InvoiceType == "SEWP" || x.InvoiceType == "SEWOP")).Sum(t => t?.TaxableValue ?? 0);
                    DebitIgst += dsGSTR1.CreditDebitsRegDealer.Where(x => (x.CGSTIN != null || x.NoteNum != null) && x.NoteType == "D" && (x.InvoiceType == "SEWP" || x.InvoiceType == "SEWOP")).Sum(t => t?.IGSTAmt ?? 0);
                    DebitCess += dsGSTR1.CreditDebitsRegDealer.Where(x => (x.CGSTIN != null || x.NoteNum != null) && x.NoteType == "D" && (x.InvoiceType == "SEWP" || x.InvoiceType == "SEWOP")).Sum(t => t?.InvCessAmt ?? 0);
                    CreditTxble += dsGSTR1.CreditDebitsRegDealer.Where(x => (x.CGSTIN != null || x.NoteNum != null) && x.NoteType == "C" && (x.InvoiceType == "SEWP" || x.InvoiceType == "SEWOP")).Sum(t => t?.TaxableValue ?? 0);
                    CreditIgst += dsGSTR1.CreditDebitsRegDealer.Where(x => (x.CGSTIN != null || x.NoteNum != null) && x.NoteType == "C" && (x.InvoiceType == "SEWP" || x.InvoiceType == "SEWOP")).Sum(t => t?.IGSTAmt ?? 0);
                    CreditCess += dsGSTR1.CreditDebitsRegDealer.Where(x => (x.CGSTIN != null || x.NoteNum != null) && x.NoteType == "C" && (x.InvoiceType == "SEWP" || x.InvoiceType == "SEWOP")).Sum(t => t?.InvCessAmt ?? 0);
                }
                if (dsGSTR1?.CreditDebitsUnRegDealer?.Count > 0)
                {
                    // Unregistered notes whose Type is "EXPWP" or "EXPWOP" adjust the zero-rated
                    // totals.
                    DebitTxble += dsGSTR1.CreditDebitsUnRegDealer.Where(x => x.NoteNum != null && x.NoteType == "D" && (x.Type == "EXPWP" || x.Type == "EXPWOP")).Sum(t => t?.TaxableValue ?? 0);
                    DebitIgst += dsGSTR1.CreditDebitsUnRegDealer.Where(x => x.NoteNum != null && x.NoteType == "D" && (x.Type == "EXPWP" || x.Type == "EXPWOP")).Sum(t => t?.IGSTAmt ?? 0);
                    DebitCess += dsGSTR1.CreditDebitsUnRegDealer.Where(x => x.NoteNum != null && x.NoteType == "D" && (x.Type == "EXPWP" || x.Type == "EXPWOP")).Sum(t => t?.InvCessAmt ?? 0);
                    CreditTxble += dsGSTR1.CreditDebitsUnRegDealer.Where(x => x.NoteNum != null && x.NoteType == "C" && (x.Type == "EXPWP" || x.Type == "EXPWOP")).Sum(t => t?.TaxableValue ?? 0);
                    CreditIgst += dsGSTR1.CreditDebitsUnRegDealer.Where(x => x.NoteNum != null && x.NoteType == "C" && (x.Type == "EXPWP" || x.Type == "EXPWOP")).Sum(t => t?.IGSTAmt ?? 0);
                    CreditCess += dsGSTR1.CreditDebitsUnRegDealer.Where(x => x.NoteNum != null && x.NoteType == "C" && (x.Type == "EXPWP" || x.Type == "EXPWOP")).Sum(t => t?.InvCessAmt ?? 0);
                }

                // The zero-rated section sets only the taxable value, IGST and cess. No CGST or
                // SGST field is assigned here.
                DataSource.ZeroTaxableValue = Math.Round(Txble + DebitTxble - CreditTxble, 2);
                DataSource.ZeroIGSTAmt = Math.Round(Igst + DebitIgst - CreditIgst, 2);
                DataSource.ZeroInvCessAmt = Math.Round(Cess + DebitCess - CreditCess, 2);

                //Nil Rated, Exempted and Non GST outward supplies
                double NilExempt = 0, NonGst = 0;
                if (dsGSTR1?.Nil?.Count > 0)
                {
                    // Nil-rated and exempted amounts are summed into one figure, and non-GST
                    // amounts are kept apart. No row filter applies, so each row adds whatever
                    // amounts it carries.
                    NilExempt += dsGSTR1.Nil.Sum(t => t?.NilRatedOutSuppAmount ?? 0);
                    NilExempt += dsGSTR1.Nil.Sum(t => t?.ExemptedOutSuppAmount ?? 0);
                    NonGst += dsGSTR1.Nil.Sum(t => t?.NonGstOutSuppAmount ?? 0);
                }
                // Both fields are written even when Nil is missing, which sets them to 0. In the
                // same way, the e-commerce figure below becomes 0 when SupEcoSec9Of5Detail is
                // null.
                DataSource.NilTaxableValue = Math.Round(NilExempt, 2);
                DataSource.NonGstOutTaxableValue = Math.Round(NonGst, 2);

                //Supplies made through e-commerce operators on which the operator pays tax u/s 9(5)
                DataSource.EcomSuppliesMadeByRegPersonTaxableValue = Math.Round(dsGSTR1?.SupEcoSec9Of5Detail?.Sum(t => t?.SupplierVal ?? 0) ?? 0, 2);

                //Inter-State supplies to unregistered persons: B2C Large invoices and inter-state B2C Small by place of supply
                if (DataSource.InterUnregisteredDetails == null)
                {
                    // A null collection is replaced with an empty one so the removal and Add calls
                    // below have something to work on.
                    DataSource.InterUnregisteredDetails = new ObservableCollection<EvviTo.Core.GSTR3B.InterUnregisteredDetail>();
                }
                // ToList takes a snapshot first, because removing items while the Where query
                // enumerates the same ObservableCollection would throw. Rows of any other Type are
                // kept. Running the fill twice replaces the "UR" rows instead of duplicating them.
                foreach (var item in DataSource.InterUnregisteredDetails.Where(x => x.Type == "UR").ToList())
                {
                    DataSource.InterUnregisteredDetails.Remove(item);
                    // Rows with a nonzero Id are also removed from the context set, so the
                    // deletion reaches the stored data. Rows with Id 0 are only dropped from the
                    // collection.
                    if (item.Id != 0)
                        DatabaseContext.dbGstr3BInterUnregisteredDetail.Remove(item);
                }
                // Both sources go into one list before grouping, so a place of supply that appears
                // in B2CL and in B2CS still yields a single row.
                var unregistered = new List<(string POS, double TaxableValue, double IGSTAmt)>();
                // All B2CL rows with a non-empty POS are taken, whatever their supply type. Rows
                // with a null or empty POS still count in the taxable totals above but get no
                // per-place row.
                if (dsGSTR1?.B2CLInvs?.Count > 0)
                    unregistered.AddRange(dsGSTR1.B2CLInvs.Where(x => !string.IsNullOrEmpty(x.POS)).Select(x => (x.POS, x?.TaxableValue ?? 0, x?.IGSTAmt ?? 0)));
                // Only B2CS rows marked "INTER" that have a POS are taken.
                if (dsGSTR1?.B2CS?.Count > 0)
                    unregistered.AddRange(dsGSTR1.B2CS.Where(x => !string.IsNullOrEmpty(x.POS) && x.SupplyType == "INTER").Select(x => (x.POS, x?.TaxableValue ?? 0, x?.IGSTAmt ?? 0)));
                // Example: a B2CL row for place A with 50,000 taxable and 9,000 IGST, plus a B2CS
                // row for place A with 10,000 and 1,800, give one row of 60,000 and 10,800. Rows
                // are ordered by the POS text under the default string comparer.
                foreach (var pos in unregistered.GroupBy(x => x.POS).OrderBy(x => x.Key))
                {
                    EvviTo.Core.GSTR3B.InterUnregisteredDetail gstr3BInterUnregisteredDetail = new EvviTo.Core.GSTR3B.InterUnregisteredDetail();
                    // Each new row is tied to the current return and tagged "UR", which is how the
                    // next fill finds it and replaces it. Its Id is left at its default.
                    gstr3BInterUnregisteredDetail.Gstr3BId = DataSource.Gstr3BId;
                    gstr3BInterUnregisteredDetail.Type = "UR";
                    gstr3BInterUnregisteredDetail.POS = pos.Key;
                    // Rounding is applied to each group's total, not to each row, so amounts are
                    // not rounded twice.
                    gstr3BInterUnregisteredDetail.TaxableValue = Math.Round(pos.Sum(x => x.TaxableValue), 2);
                    gstr3BInterUnregisteredDetail.IGSTAmt = Math.Round(pos.Sum(x => x.IGSTAmt), 2);
                    DataSource.InterUnregisteredDetails.Add(gstr3BInterUnregisteredDetail);
                }

                System.Windows.Forms.MessageBox.Show("Auto Fill Successful. Note: Outward Supplies are filled from the Saved Data of GSTR-1 of this Return Period.");
            }
            catch (Exception ex)
            {
                // The exception is only logged and the user sees no message. Any section already
                // written keeps its new value. If the failure comes after the removal loop, the
                // old "UR" rows are already gone and some or all of the new ones are missing.
                Logger.Error(ex);
            }
        }
    }
}
