/*
 * Turns the GSTR-2 data already held in dsGSTR2AutoFilled into the GSTR-3B inward-supply and
 * input-tax-credit fields of DataSource when the auto-fill button is clicked. After the month and
 * filing-status guards, the handler runs six sections in a fixed order: overall inward supplies,
 * import of goods, import of services, inward supplies under reverse charge, all other ITC, and
 * nil-rated, exempt and non-GST supplies. Each section picks rows by list and by the applicable-to
 * or reverse-charge flag. It nets them against matching debit notes, credit notes and
 * reverse-charge advances, and writes one rounded figure per tax head.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.Licensing;
using Syncfusion.XlsIO;
using EvviTo.Controls.Common;
using Newtonsoft.Json;
using EvviTo.Core;
using System.Windows.Forms;
using System.Security;
using DataTable = System.Data.DataTable;
using System.Data.OleDb;
using Syncfusion.Windows.Shared;
using System.Security.Policy;
using EvviTo.API;
using System.Runtime.ConstrainedExecution;
using System.Windows.Threading;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR3BUpload.xaml
    /// </summary>
    public partial class GSTR3BUpload : ApiUCBase
    {
        /// <summary>
        /// Fills the GSTR-3B inward and ITC figures from dsGSTR2AutoFilled, overwriting whatever
        /// DataSource held in those fields. Each section resets its own Debit/Credit/base
        /// accumulators before summing, so the sections are computed independently and the order
        /// between them only matters for those resets. Any exception is logged and swallowed, so a
        /// partial fill can leave some sections updated and later ones untouched.
        /// </summary>
        private void btnAutoFill2A_Click(object sender, RoutedEventArgs e)
        {
            // Both guards sit inside the try, so an exception raised while evaluating Month or
            // ReturnStatus is also logged rather than shown.
            try
            {
                // "00" is the All-months selection; summing a whole year into a monthly return
                // would be meaningless, so the fill stops before touching DataSource.
                if(Month == "00")
                {
                    // The type is written out in full because System.Windows and
                    // System.Windows.Forms are both imported and each defines MessageBox, so the
                    // short name would be ambiguous; this guard uses the WPF box while the success
                    // message uses the Windows Forms one.
                    System.Windows.MessageBox.Show("Select the Return Month other than All");
                    // Returning here leaves every DataSource field as it was, since no assignment
                    // has run yet.
                    return;
                }

                // A null ReturnStatus counts as not filed and the fill proceeds; any status
                // containing "Return Filed" blocks it so filed figures are not overwritten.
                if (ReturnStatus?.Contains("Return Filed") ?? false)
                {
                    // String.Contains is an ordinal, case-sensitive match, so only that exact
                    // casing blocks the fill, but it may appear anywhere in the status text, with
                    // other words before or after it.
                    System.Windows.MessageBox.Show("Auto fill allowed only before Return File. Your Return Status is '" + ReturnStatus + "'");
                    // As with the month guard, this return writes nothing to DataSource.
                    return;
                }

                // Base totals from invoices. Debit notes and advances paid add to them, credit
                // notes and advances adjusted subtract, giving net = base + debit - credit for
                // each tax head.
                double Txble = 0, Igst = 0, Cgst = 0, Sgst = 0, Cess = 0;
                // Debit-side totals collect debit notes and reverse-charge advances paid. Only the
                // first section fills DebitTxble, because taxable value is written only to
                // InTaxableValue.
                double DebitTxble = 0, DebitIgst = 0, DebitCgst = 0, DebitSgst = 0, DebitCess = 0;
                // Credit-side totals for credit notes and advances adjusted. The import sections
                // reset only the IGST and cess members, which is enough because they never read
                // the CGST or SGST ones.
                double CreditTxble = 0, CreditIgst = 0, CreditCgst = 0, CreditSgst = 0, CreditCess = 0;
                // Nil-rated, exempt and non-GST inward totals, split by inter-state and
                // intra-state; these are never netted against notes.
                double GstInter = 0, NonGstInter = 0, GstIntra = 0, NonGstIntra = 0;

                //Debit Note
                if (dsGSTR2AutoFilled?.CreditDebits?.Count > 0)
                {
                    // Only notes with at least one of party, number or value present, and with a
                    // non-empty CheckSum, are counted; rows lacking a CheckSum are excluded from
                    // every CreditDebits and B2BInvs total in this method. Here the applicable-to
                    // set is every reverse-charge and import category, so this first block feeds
                    // the overall inward taxable and tax figures.
                    DebitTxble += dsGSTR2AutoFilled.CreditDebits.Where(x => (x.CTIN != null || x.NoteNum != null || x.NoteValue != null) && x.NoteType == "D" && (x.CDNApplicableTo == "B2B Reverse Charge" || x.CDNApplicableTo == "B2BUR" || x.CDNApplicableTo == "IMPS" || x.CDNApplicableTo == "IMPG") && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t.TaxableValue) ?? 0;
                    // The taxable-value line above uses the nullable Sum, which skips null
                    // TaxableValue entries. Each of these five lines re-runs the same Where over
                    // the whole list and differs only in the tax head summed, so any change to the
                    // filter must be made identically in all five.
                    DebitIgst += dsGSTR2AutoFilled.CreditDebits.Where(x => (x.CTIN != null || x.NoteNum != null || x.NoteValue != null) && x.NoteType == "D" && (x.CDNApplicableTo == "B2B Reverse Charge" || x.CDNApplicableTo == "B2BUR" || x.CDNApplicableTo == "IMPS" || x.CDNApplicableTo == "IMPG") && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.IGSTAmt ?? 0);
                    // The filter reads x.CTIN on each element, so a null entry in CreditDebits
                    // would throw before the selector runs; the t?. with ?? 0 in the selector
                    // makes a null amount count as zero.
                    DebitCgst += dsGSTR2AutoFilled.CreditDebits.Where(x => (x.CTIN != null || x.NoteNum != null || x.NoteValue != null) && x.NoteType == "D" && (x.CDNApplicableTo == "B2B Reverse Charge" || x.CDNApplicableTo == "B2BUR" || x.CDNApplicableTo == "IMPS" || x.CDNApplicableTo == "IMPG") && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.CGSTAmt ?? 0);
                    // A note passes the presence check if any one of CTIN, NoteNum or NoteValue is
                    // non-null, so a note with only a number and no party still counts.
                    DebitSgst += dsGSTR2AutoFilled.CreditDebits.Where(x => (x.CTIN != null || x.NoteNum != null || x.NoteValue != null) && x.NoteType == "D" && (x.CDNApplicableTo == "B2B Reverse Charge" || x.CDNApplicableTo == "B2BUR" || x.CDNApplicableTo == "IMPS" || x.CDNApplicableTo == "IMPG") && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.SGSTAmt ?? 0);
                    // Note types other than exactly "D" or "C", including lowercase or null, fall
                    // into neither the debit nor the credit total in any section.
                    DebitCess += dsGSTR2AutoFilled.CreditDebits.Where(x => (x.CTIN != null || x.NoteNum != null || x.NoteValue != null) && x.NoteType == "D" && (x.CDNApplicableTo == "B2B Reverse Charge" || x.CDNApplicableTo == "B2BUR" || x.CDNApplicableTo == "IMPS" || x.CDNApplicableTo == "IMPG") && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.InvCessAmt ?? 0);
                }

                // Credit Note
                if (dsGSTR2AutoFilled?.CreditDebits?.Count > 0)
                {
                    // Same filter as the debit notes with NoteType "C"; these amounts are
                    // subtracted. Example: base IGST 1000, debit 50, credit 120 gives InIGSTAmt
                    // 930.
                    CreditTxble += dsGSTR2AutoFilled.CreditDebits.Where(x => (x.CTIN != null || x.NoteNum != null || x.NoteValue != null) && x.NoteType == "C" && (x.CDNApplicableTo == "B2B Reverse Charge" || x.CDNApplicableTo == "B2BUR" || x.CDNApplicableTo == "IMPS" || x.CDNApplicableTo == "IMPG") && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t.TaxableValue) ?? 0;
                    // Worked taxable example: invoices 10000, plus debit notes 500, minus credit
                    // notes 1500 gives InTaxableValue 9000.
                    CreditIgst += dsGSTR2AutoFilled.CreditDebits.Where(x => (x.CTIN != null || x.NoteNum != null || x.NoteValue != null) && x.NoteType == "C" && (x.CDNApplicableTo == "B2B Reverse Charge" || x.CDNApplicableTo == "B2BUR" || x.CDNApplicableTo == "IMPS" || x.CDNApplicableTo == "IMPG") && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.IGSTAmt ?? 0);
                    // A note whose CDNApplicableTo is none of the values checked in this method is
                    // left out of every section. Those values are the four here plus "B2B" and
                    // null or empty.
                    CreditCgst += dsGSTR2AutoFilled.CreditDebits.Where(x => (x.CTIN != null || x.NoteNum != null || x.NoteValue != null) && x.NoteType == "C" && (x.CDNApplicableTo == "B2B Reverse Charge" || x.CDNApplicableTo == "B2BUR" || x.CDNApplicableTo == "IMPS" || x.CDNApplicableTo == "IMPG") && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.CGSTAmt ?? 0);
                    // Debit and credit notes come from the same CreditDebits list and differ only
                    // by NoteType, which is why both blocks use the same Count guard.
                    CreditSgst += dsGSTR2AutoFilled.CreditDebits.Where(x => (x.CTIN != null || x.NoteNum != null || x.NoteValue != null) && x.NoteType == "C" && (x.CDNApplicableTo == "B2B Reverse Charge" || x.CDNApplicableTo == "B2BUR" || x.CDNApplicableTo == "IMPS" || x.CDNApplicableTo == "IMPG") && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.SGSTAmt ?? 0);
                    // A credit note lacking a CheckSum is dropped here just as a debit note would
                    // be, so it never reduces any figure.
                    CreditCess += dsGSTR2AutoFilled.CreditDebits.Where(x => (x.CTIN != null || x.NoteNum != null || x.NoteValue != null) && x.NoteType == "C" && (x.CDNApplicableTo == "B2B Reverse Charge" || x.CDNApplicableTo == "B2BUR" || x.CDNApplicableTo == "IMPS" || x.CDNApplicableTo == "IMPG") && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.InvCessAmt ?? 0);
                }

                //Advance Paid on Reverse Charge
                if (dsGSTR2AutoFilled?.AdvTaxPaidForReverseCharge?.Count > 0)
                {
                    // Advances paid are added on the debit side and advances adjusted on the
                    // credit side. Each block runs only when the list it sums is non-empty.
                    DebitIgst += dsGSTR2AutoFilled.AdvTaxPaidForReverseCharge?.Where(x => x.AdvAdApplicableTo == "B2B Reverse Charge" || x.AdvAdApplicableTo == "B2BUR" || x.AdvAdApplicableTo == "IMPS" || x.AdvAdApplicableTo == "IMPG").Sum(t => t?.IGSTAmt ?? 0) ?? 0;
                    // Advances carry no CheckSum or presence test: every row with a matching
                    // AdvAdApplicableTo counts. No taxable value is taken from them, so advances
                    // shift only the tax figures. The ?. here sits inside the Count guard, so the
                    // list is already known to be non-null.
                    DebitCgst += dsGSTR2AutoFilled.AdvTaxPaidForReverseCharge?.Where(x => x.AdvAdApplicableTo == "B2B Reverse Charge" || x.AdvAdApplicableTo == "B2BUR" || x.AdvAdApplicableTo == "IMPS" || x.AdvAdApplicableTo == "IMPG").Sum(t => t?.CGSTAmt ?? 0) ?? 0;
                    // Advances use AdvAdApplicableTo instead of CDNApplicableTo but the same
                    // category strings, so notes and advances for one category always land in the
                    // same section.
                    DebitSgst += dsGSTR2AutoFilled.AdvTaxPaidForReverseCharge?.Where(x => x.AdvAdApplicableTo == "B2B Reverse Charge" || x.AdvAdApplicableTo == "B2BUR" || x.AdvAdApplicableTo == "IMPS" || x.AdvAdApplicableTo == "IMPG").Sum(t => t?.SGSTAmt ?? 0) ?? 0;
                    DebitCess += dsGSTR2AutoFilled.AdvTaxPaidForReverseCharge?.Where(x => x.AdvAdApplicableTo == "B2B Reverse Charge" || x.AdvAdApplicableTo == "B2BUR" || x.AdvAdApplicableTo == "IMPS" || x.AdvAdApplicableTo == "IMPG").Sum(t => t?.InvCessAmt ?? 0) ?? 0;
                }
                //Advance Adjusted for Reverse Charge
                if (dsGSTR2AutoFilled?.AdvanceAdjustedForReverseCharge?.Count > 0)
                {
                    // Advances adjusted reduce the total.
                    CreditIgst += dsGSTR2AutoFilled.AdvanceAdjustedForReverseCharge?.Where(x => x.AdvAdApplicableTo == "B2B Reverse Charge" || x.AdvAdApplicableTo == "B2BUR" || x.AdvAdApplicableTo == "IMPS" || x.AdvAdApplicableTo == "IMPG").Sum(t => t?.IGSTAmt ?? 0) ?? 0;
                    // Example: advance paid IGST 200 and advance adjusted IGST 80, both for B2BUR,
                    // net to +120 on top of the invoice IGST.
                    CreditCgst += dsGSTR2AutoFilled.AdvanceAdjustedForReverseCharge?.Where(x => x.AdvAdApplicableTo == "B2B Reverse Charge" || x.AdvAdApplicableTo == "B2BUR" || x.AdvAdApplicableTo == "IMPS" || x.AdvAdApplicableTo == "IMPG").Sum(t => t?.CGSTAmt ?? 0) ?? 0;
                    // Because both advance lists add into the shared debit and credit totals, an
                    // advance paid and an equal advance adjusted in the same category cancel out.
                    CreditSgst += dsGSTR2AutoFilled.AdvanceAdjustedForReverseCharge?.Where(x => x.AdvAdApplicableTo == "B2B Reverse Charge" || x.AdvAdApplicableTo == "B2BUR" || x.AdvAdApplicableTo == "IMPS" || x.AdvAdApplicableTo == "IMPG").Sum(t => t?.SGSTAmt ?? 0) ?? 0;
                    CreditCess += dsGSTR2AutoFilled.AdvanceAdjustedForReverseCharge?.Where(x => x.AdvAdApplicableTo == "B2B Reverse Charge" || x.AdvAdApplicableTo == "B2BUR" || x.AdvAdApplicableTo == "IMPS" || x.AdvAdApplicableTo == "IMPG").Sum(t => t?.InvCessAmt ?? 0) ?? 0;
                }
                //B2B
                if (dsGSTR2AutoFilled?.B2BInvs?.Count > 0)
                {
                    // Only reverse-charge B2B invoices ("Y") go into the overall inward totals;
                    // normal B2B invoices go only to All Other ITC below.
                    Txble += dsGSTR2AutoFilled.B2BInvs.Where(x => (x.CTIN != null || (x.InvoiceValue != null || x.InvoiceNum != null)) && x.ReverseCharge == "Y" && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t.TaxableValue) ?? 0;
                    // The presence check accepts any row with CTIN, InvoiceValue or InvoiceNum
                    // set. Together with ReverseCharge "Y" and a CheckSum, this picks the same
                    // invoices that the reverse-charge section sums again further down.
                    Igst += dsGSTR2AutoFilled.B2BInvs.Where(x => (x.CTIN != null || (x.InvoiceValue != null || x.InvoiceNum != null)) && x.ReverseCharge == "Y" && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.IGSTAmt ?? 0);
                    // B2B invoices whose ReverseCharge is neither "Y" nor "N", such as null or
                    // lowercase, are counted in no section of this method.
                    Cgst += dsGSTR2AutoFilled.B2BInvs.Where(x => (x.CTIN != null || (x.InvoiceValue != null || x.InvoiceNum != null)) && x.ReverseCharge == "Y" && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.CGSTAmt ?? 0);
                    Sgst += dsGSTR2AutoFilled.B2BInvs.Where(x => (x.CTIN != null || (x.InvoiceValue != null || x.InvoiceNum != null)) && x.ReverseCharge == "Y" && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.SGSTAmt ?? 0);
                    Cess += dsGSTR2AutoFilled.B2BInvs.Where(x => (x.CTIN != null || (x.InvoiceValue != null || x.InvoiceNum != null)) && x.ReverseCharge == "Y" && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.InvCessAmt ?? 0);
                }
                // The guard uses null-conditional access with Count > 0, so a null list and an
                // empty list both skip the block and leave the running totals unchanged.
                if (dsGSTR2AutoFilled?.B2burs?.Count > 0)
                {
                    // Unregistered-supplier invoices have no CheckSum filter; any row with a value
                    // or number is counted.
                    Txble += dsGSTR2AutoFilled.B2burs.Where(x => x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => t.TaxableValue) ?? 0;
                    // These rows feed only the overall inward totals; the reverse-charge section
                    // sums only B2BInvs, so B2burs tax appears in InIGSTAmt but not in
                    // ISRCIGSTAmt.
                    Igst += dsGSTR2AutoFilled.B2burs.Where(x => x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => t?.IGSTAmt ?? 0);
                    Cgst += dsGSTR2AutoFilled.B2burs.Where(x => x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => t?.CGSTAmt ?? 0);
                    Sgst += dsGSTR2AutoFilled.B2burs.Where(x => x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => t?.SGSTAmt ?? 0);
                    Cess += dsGSTR2AutoFilled.B2burs.Where(x => x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => t?.InvCessAmt ?? 0);
                }
                // Here ImportServices rows qualify on POS, InvoiceValue or InvoiceNum, a wider
                // test than the import-of-services section uses later.
                if (dsGSTR2AutoFilled?.ImportServices?.Count > 0)
                {
                    // Import-of-services rows contribute only IGST and cess, as no CGST/SGST is
                    // summed for them.
                    Txble += dsGSTR2AutoFilled.ImportServices.Where(x => (x.POS != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t.TaxableValue) ?? 0;
                    // IGSTAmt, the tax charged, is summed here for the overall figure.
                    Igst += dsGSTR2AutoFilled.ImportServices.Where(x => (x.POS != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.IGSTAmt ?? 0);
                    Cess += dsGSTR2AutoFilled.ImportServices.Where(x => (x.POS != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.InvCessAmt ?? 0);
                }

                // Results are rounded to 2 decimals after netting, so rounding happens once per
                // figure, e.g. 930.004 becomes 930.00. A negative result is stored as is when
                // credits exceed base plus debits.
                DataSource.InTaxableValue = Math.Round(Txble + DebitTxble - CreditTxble, 2);
                // The import-goods lists importGoods, Impg and ImpgSez are not in these base
                // totals, although IMPG notes and advances were included in the debit and credit
                // sums above.
                DataSource.InIGSTAmt = Math.Round(Igst + DebitIgst - CreditIgst, 2);
                // CGST and SGST here come only from reverse-charge B2B and unregistered invoices
                // and their notes and advances, since import services add none.
                DataSource.InCGSTAmt = Math.Round(Cgst + DebitCgst - CreditCgst, 2);
                DataSource.InSGSTAmt = Math.Round(Sgst + DebitSgst - CreditSgst, 2);
                DataSource.InInvCessAmt = Math.Round(Cess + DebitCess - CreditCess, 2);

                //Import of Goods
                DebitIgst = 0; DebitCess = 0;
                // The CGST and SGST debit and credit totals keep their overall-section values
                // here. The import sections never read them, and the reverse-charge section clears
                // them before use.
                CreditIgst = 0; CreditCess = 0;
                // Same note filter as the overall section, narrowed to applicable-to "IMPG" only.
                if (dsGSTR2AutoFilled?.CreditDebits?.Count > 0)
                {
                    DebitIgst += dsGSTR2AutoFilled.CreditDebits.Where(x => (x.CTIN != null || x.NoteNum != null || x.NoteValue != null) && x.NoteType == "D" && x.CDNApplicableTo == "IMPG" && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.IGSTAmt ?? 0);
                    DebitCess += dsGSTR2AutoFilled.CreditDebits.Where(x => (x.CTIN != null || x.NoteNum != null || x.NoteValue != null) && x.NoteType == "D" && x.CDNApplicableTo == "IMPG" && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.InvCessAmt ?? 0);
                }

                if (dsGSTR2AutoFilled?.CreditDebits?.Count > 0)
                {
                    CreditIgst += dsGSTR2AutoFilled.CreditDebits.Where(x => (x.CTIN != null || x.NoteNum != null || x.NoteValue != null) && x.NoteType == "C" && x.CDNApplicableTo == "IMPG" && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.IGSTAmt ?? 0);
                    // IMPG credit notes reduce both IGST and cess of import of goods; no CGST or
                    // SGST is read from them.
                    CreditCess += dsGSTR2AutoFilled.CreditDebits.Where(x => (x.CTIN != null || x.NoteNum != null || x.NoteValue != null) && x.NoteType == "C" && x.CDNApplicableTo == "IMPG" && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.InvCessAmt ?? 0);
                }

                if (dsGSTR2AutoFilled?.AdvTaxPaidForReverseCharge?.Count > 0)
                {
                    DebitIgst += dsGSTR2AutoFilled.AdvTaxPaidForReverseCharge?.Where(x => x.AdvAdApplicableTo == "IMPG").Sum(t => t?.IGSTAmt ?? 0) ?? 0;
                    // Advances tagged "IMPG" count both here and in the overall section, the same
                    // as IMPG notes.
                    DebitCess += dsGSTR2AutoFilled.AdvTaxPaidForReverseCharge?.Where(x => x.AdvAdApplicableTo == "IMPG").Sum(t => t?.InvCessAmt ?? 0) ?? 0;
                }
                if (dsGSTR2AutoFilled?.AdvanceAdjustedForReverseCharge?.Count > 0)
                {
                    CreditIgst += dsGSTR2AutoFilled.AdvanceAdjustedForReverseCharge?.Where(x => x.AdvAdApplicableTo == "IMPG").Sum(t => t?.IGSTAmt ?? 0) ?? 0;
                    CreditCess += dsGSTR2AutoFilled.AdvanceAdjustedForReverseCharge?.Where(x => x.AdvAdApplicableTo == "IMPG").Sum(t => t?.InvCessAmt ?? 0) ?? 0;
                }

                // Base totals are cleared here, after the notes and advances, because they still
                // held the overall inward sums.
                Txble = 0; Igst = 0; Cgst = 0; Sgst = 0; Cess = 0;
                // importGoods rows need only EntryBillNum or EntryBillValue to be counted; no
                // CheckSum is checked for any import-of-goods list.
                if (dsGSTR2AutoFilled?.importGoods?.Count > 0)
                {
                    // Three sources are added together: importGoods uses the available-ITC
                    // amounts, while Impg and ImpgSez use the tax amounts. A bill present in more
                    // than one list is counted once per list.
                    Igst += dsGSTR2AutoFilled.importGoods.Where(x => (x.EntryBillNum != null || x.EntryBillValue != null)).Sum(t => t?.TotalITCAvailableIGST ?? 0);
                    Cess += dsGSTR2AutoFilled.importGoods.Where(x => (x.EntryBillNum != null || x.EntryBillValue != null)).Sum(t => t?.TotalITCAvailableCess ?? 0);
                }

                // Impg and ImpgSez use the same presence test, BillOfEntryNumber or TaxableValue,
                // so a row with only a taxable value and no bill number is still counted.
                if (dsGSTR2AutoFilled?.Impg?.Count > 0)
                {
                    Igst += dsGSTR2AutoFilled.Impg.Where(x => (x.BillOfEntryNumber != null || x.TaxableValue != null)).Sum(t => t?.IGSTAmt ?? 0);
                    // Cess for these two lists comes from CessAmt, not the InvCessAmt field used
                    // by the invoice and note lists.
                    Cess += dsGSTR2AutoFilled.Impg.Where(x => (x.BillOfEntryNumber != null || x.TaxableValue != null)).Sum(t => t?.CessAmt ?? 0);
                }

                if (dsGSTR2AutoFilled?.ImpgSez?.Count > 0)
                {
                    Igst += dsGSTR2AutoFilled.ImpgSez.Where(x => (x.BillOfEntryNumber != null || x.TaxableValue != null)).Sum(t => t?.IGSTAmt ?? 0);
                    Cess += dsGSTR2AutoFilled.ImpgSez.Where(x => (x.BillOfEntryNumber != null || x.TaxableValue != null)).Sum(t => t?.CessAmt ?? 0);
                }

                // Worked example: importGoods ITC 1500, Impg 400, ImpgSez 100, no IMPG debit notes
                // and IMPG credit notes 200 give IMPGIGSTAmt 1800.
                DataSource.IMPGIGSTAmt = Math.Round(Igst + DebitIgst - CreditIgst, 2);
                // Imports attract only integrated tax, so the central and state fields are forced
                // to zero.
                DataSource.IMPGCGSTAmt = 0;
                DataSource.IMPGSGSTAmt = 0;
                // Cess follows the same netting as IGST, using the IMPG-only cess debit and credit
                // totals.
                DataSource.IMPGInvCessAmt = Math.Round(Cess + DebitCess - CreditCess, 2);

                //Import of Services
                DebitIgst = 0; DebitCess = 0;
                // Only the IGST and cess debit and credit totals are reset for import of services,
                // mirroring the goods section.
                CreditIgst = 0; CreditCess = 0;
                // Same note filter again, now limited to "IMPS". An IMPS or IMPG note is therefore
                // counted in the overall totals and in exactly one import section.
                if (dsGSTR2AutoFilled?.CreditDebits?.Count > 0)
                {
                    DebitIgst += dsGSTR2AutoFilled.CreditDebits.Where(x => (x.CTIN != null || x.NoteNum != null || x.NoteValue != null) && x.NoteType == "D" && x.CDNApplicableTo == "IMPS" && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.IGSTAmt ?? 0);
                    DebitCess += dsGSTR2AutoFilled.CreditDebits.Where(x => (x.CTIN != null || x.NoteNum != null || x.NoteValue != null) && x.NoteType == "D" && x.CDNApplicableTo == "IMPS" && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.InvCessAmt ?? 0);
                }

                if (dsGSTR2AutoFilled?.CreditDebits?.Count > 0)
                {
                    CreditIgst += dsGSTR2AutoFilled.CreditDebits.Where(x => (x.CTIN != null || x.NoteNum != null || x.NoteValue != null) && x.NoteType == "C" && x.CDNApplicableTo == "IMPS" && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.IGSTAmt ?? 0);
                    CreditCess += dsGSTR2AutoFilled.CreditDebits.Where(x => (x.CTIN != null || x.NoteNum != null || x.NoteValue != null) && x.NoteType == "C" && x.CDNApplicableTo == "IMPS" && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.InvCessAmt ?? 0);
                }

                if (dsGSTR2AutoFilled?.AdvTaxPaidForReverseCharge?.Count > 0)
                {
                    DebitIgst += dsGSTR2AutoFilled.AdvTaxPaidForReverseCharge?.Where(x => x.AdvAdApplicableTo == "IMPS").Sum(t => t?.IGSTAmt ?? 0) ?? 0;
                    DebitCess += dsGSTR2AutoFilled.AdvTaxPaidForReverseCharge?.Where(x => x.AdvAdApplicableTo == "IMPS").Sum(t => t?.InvCessAmt ?? 0) ?? 0;
                }
                if (dsGSTR2AutoFilled?.AdvanceAdjustedForReverseCharge?.Count > 0)
                {
                    CreditIgst += dsGSTR2AutoFilled.AdvanceAdjustedForReverseCharge?.Where(x => x.AdvAdApplicableTo == "IMPS").Sum(t => t?.IGSTAmt ?? 0) ?? 0;
                    CreditCess += dsGSTR2AutoFilled.AdvanceAdjustedForReverseCharge?.Where(x => x.AdvAdApplicableTo == "IMPS").Sum(t => t?.InvCessAmt ?? 0) ?? 0;
                }

                // Only IGST and cess are cleared, since only those are written for this section.
                Igst = 0; Cess = 0;
                // The test here is InvoiceNum or InvoiceValue only, so a row carrying just a POS
                // is included in the overall inward totals but not in this section.
                if (dsGSTR2AutoFilled?.ImportServices?.Count > 0)
                {
                    // Uses the available-ITC amounts for imported services; the overall totals
                    // above used the tax amounts of the same rows instead.
                    Igst += dsGSTR2AutoFilled.ImportServices.Where(x => x.InvoiceNum != null || x.InvoiceValue != null).Sum(t => t?.TotalITCAvailableIGST ?? 0);
                    Cess += dsGSTR2AutoFilled.ImportServices.Where(x => x.InvoiceNum != null || x.InvoiceValue != null).Sum(t => t?.TotalITCAvailableCess ?? 0);
                }

                // Example: available ITC 800, IMPS credit notes 50 and advance paid 20, with no
                // debit notes or advances adjusted, give IMPSIGSTAmt 770.
                DataSource.IMPSIGSTAmt = Math.Round(Igst + DebitIgst - CreditIgst, 2);
                // Central and state fields are forced to zero, as for goods.
                DataSource.IMPSCGSTAmt = 0;
                DataSource.IMPSSGSTAmt = 0;
                DataSource.IMPSInvCessAmt = Math.Round(Cess + DebitCess - CreditCess, 2);

                //Inward Supplies liable to Reverse Charge
                DebitIgst = 0; DebitCgst = 0; DebitSgst = 0; DebitCess = 0;
                // All four credit heads are reset here because this section writes CGST and SGST
                // as well, and those totals still held the overall-section values.
                CreditIgst = 0; CreditCgst = 0; CreditSgst = 0; CreditCess = 0;
                // Notes count here when applicable-to is "B2B Reverse Charge" or "B2BUR": the
                // reverse-charge categories from the overall section without the two import ones.
                if (dsGSTR2AutoFilled?.CreditDebits?.Count > 0)
                {
                    DebitIgst += dsGSTR2AutoFilled.CreditDebits.Where(x => (x.CTIN != null || x.NoteNum != null || x.NoteValue != null) && x.NoteType == "D" && (x.CDNApplicableTo == "B2B Reverse Charge" || x.CDNApplicableTo == "B2BUR") && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.IGSTAmt ?? 0);
                    DebitCgst += dsGSTR2AutoFilled.CreditDebits.Where(x => (x.CTIN != null || x.NoteNum != null || x.NoteValue != null) && x.NoteType == "D" && (x.CDNApplicableTo == "B2B Reverse Charge" || x.CDNApplicableTo == "B2BUR") && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.CGSTAmt ?? 0);
                    DebitSgst += dsGSTR2AutoFilled.CreditDebits.Where(x => (x.CTIN != null || x.NoteNum != null || x.NoteValue != null) && x.NoteType == "D" && (x.CDNApplicableTo == "B2B Reverse Charge" || x.CDNApplicableTo == "B2BUR") && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.SGSTAmt ?? 0);
                    DebitCess += dsGSTR2AutoFilled.CreditDebits.Where(x => (x.CTIN != null || x.NoteNum != null || x.NoteValue != null) && x.NoteType == "D" && (x.CDNApplicableTo == "B2B Reverse Charge" || x.CDNApplicableTo == "B2BUR") && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.InvCessAmt ?? 0);
                }

                if (dsGSTR2AutoFilled?.CreditDebits?.Count > 0)
                {
                    CreditIgst += dsGSTR2AutoFilled.CreditDebits.Where(x => (x.CTIN != null || x.NoteNum != null || x.NoteValue != null) && x.NoteType == "C" && (x.CDNApplicableTo == "B2B Reverse Charge" || x.CDNApplicableTo == "B2BUR") && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.IGSTAmt ?? 0);
                    CreditCgst += dsGSTR2AutoFilled.CreditDebits.Where(x => (x.CTIN != null || x.NoteNum != null || x.NoteValue != null) && x.NoteType == "C" && (x.CDNApplicableTo == "B2B Reverse Charge" || x.CDNApplicableTo == "B2BUR") && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.CGSTAmt ?? 0);
                    CreditSgst += dsGSTR2AutoFilled.CreditDebits.Where(x => (x.CTIN != null || x.NoteNum != null || x.NoteValue != null) && x.NoteType == "C" && (x.CDNApplicableTo == "B2B Reverse Charge" || x.CDNApplicableTo == "B2BUR") && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.SGSTAmt ?? 0);
                    CreditCess += dsGSTR2AutoFilled.CreditDebits.Where(x => (x.CTIN != null || x.NoteNum != null || x.NoteValue != null) && x.NoteType == "C" && (x.CDNApplicableTo == "B2B Reverse Charge" || x.CDNApplicableTo == "B2BUR") && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.InvCessAmt ?? 0);
                }

                // Advances for the same two categories, again with no CheckSum test.
                if (dsGSTR2AutoFilled?.AdvTaxPaidForReverseCharge?.Count > 0)
                {
                    DebitIgst += dsGSTR2AutoFilled.AdvTaxPaidForReverseCharge?.Where(x => x.AdvAdApplicableTo == "B2B Reverse Charge" || x.AdvAdApplicableTo == "B2BUR").Sum(t => t?.IGSTAmt ?? 0) ?? 0;
                    DebitCgst += dsGSTR2AutoFilled.AdvTaxPaidForReverseCharge?.Where(x => x.AdvAdApplicableTo == "B2B Reverse Charge" || x.AdvAdApplicableTo == "B2BUR").Sum(t => t?.CGSTAmt ?? 0) ?? 0;
                    DebitSgst += dsGSTR2AutoFilled.AdvTaxPaidForReverseCharge?.Where(x => x.AdvAdApplicableTo == "B2B Reverse Charge" || x.AdvAdApplicableTo == "B2BUR").Sum(t => t?.SGSTAmt ?? 0) ?? 0;
                    DebitCess += dsGSTR2AutoFilled.AdvTaxPaidForReverseCharge?.Where(x => x.AdvAdApplicableTo == "B2B Reverse Charge" || x.AdvAdApplicableTo == "B2BUR").Sum(t => t?.InvCessAmt ?? 0) ?? 0;
                }
                if (dsGSTR2AutoFilled?.AdvanceAdjustedForReverseCharge?.Count > 0)
                {
                    CreditIgst += dsGSTR2AutoFilled.AdvanceAdjustedForReverseCharge?.Where(x => x.AdvAdApplicableTo == "B2B Reverse Charge" || x.AdvAdApplicableTo == "B2BUR").Sum(t => t?.IGSTAmt ?? 0) ?? 0;
                    CreditCgst += dsGSTR2AutoFilled.AdvanceAdjustedForReverseCharge?.Where(x => x.AdvAdApplicableTo == "B2B Reverse Charge" || x.AdvAdApplicableTo == "B2BUR").Sum(t => t?.CGSTAmt ?? 0) ?? 0;
                    CreditSgst += dsGSTR2AutoFilled.AdvanceAdjustedForReverseCharge?.Where(x => x.AdvAdApplicableTo == "B2B Reverse Charge" || x.AdvAdApplicableTo == "B2BUR").Sum(t => t?.SGSTAmt ?? 0) ?? 0;
                    CreditCess += dsGSTR2AutoFilled.AdvanceAdjustedForReverseCharge?.Where(x => x.AdvAdApplicableTo == "B2B Reverse Charge" || x.AdvAdApplicableTo == "B2BUR").Sum(t => t?.InvCessAmt ?? 0) ?? 0;
                }

                // Txble is left out of this reset; it was zeroed before import of goods and
                // nothing adds to it after that.
                Igst = 0; Cgst = 0; Sgst = 0; Cess = 0;
                // Only registered reverse-charge invoices are counted here; B2burs invoices are
                // not added to the base, though their notes and advances are.
                if (dsGSTR2AutoFilled?.B2BInvs?.Count > 0)
                {
                    // The presence test lists the same three fields as the overall block in a
                    // different order, so both select the same invoices.
                    Igst += dsGSTR2AutoFilled.B2BInvs.Where(x => (x.CTIN != null || x.InvoiceNum != null || x.InvoiceValue != null) && x.ReverseCharge == "Y" && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.IGSTAmt ?? 0);
                    Cgst += dsGSTR2AutoFilled.B2BInvs.Where(x => (x.CTIN != null || x.InvoiceNum != null || x.InvoiceValue != null) && x.ReverseCharge == "Y" && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.CGSTAmt ?? 0);
                    Sgst += dsGSTR2AutoFilled.B2BInvs.Where(x => (x.CTIN != null || x.InvoiceNum != null || x.InvoiceValue != null) && x.ReverseCharge == "Y" && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.SGSTAmt ?? 0);
                    // Rows with a null or empty CheckSum are skipped here too, as in the overall
                    // block.
                    Cess += dsGSTR2AutoFilled.B2BInvs.Where(x => (x.CTIN != null || x.InvoiceNum != null || x.InvoiceValue != null) && x.ReverseCharge == "Y" && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.InvCessAmt ?? 0);
                }

                // Example: reverse-charge invoice IGST 600, a B2BUR debit note of 30 and an
                // advance adjusted of 100 give ISRCIGSTAmt 530.
                DataSource.ISRCIGSTAmt = Math.Round(Igst + DebitIgst - CreditIgst, 2);
                DataSource.ISRCCGSTAmt = Math.Round(Cgst + DebitCgst - CreditCgst, 2);
                DataSource.ISRCSGSTAmt = Math.Round(Sgst + DebitSgst - CreditSgst, 2);
                DataSource.ISRCInvCessAmt = Math.Round(Cess + DebitCess - CreditCess, 2);

                //All Other ITC
                DebitIgst = 0; DebitCgst = 0; DebitSgst = 0; DebitCess = 0;
                // From here the debit and credit totals cover only entries whose applicable-to is
                // "B2B" or null or empty.
                CreditIgst = 0; CreditCgst = 0; CreditSgst = 0; CreditCess = 0;
                if (dsGSTR2AutoFilled?.CreditDebits?.Count > 0)
                {
                    // string.IsNullOrEmpty treats null and empty alike, but a value of only spaces
                    // is not empty and matches no section.
                    DebitIgst += dsGSTR2AutoFilled.CreditDebits.Where(x => (x.CTIN != null || x.NoteNum != null || x.NoteValue != null) && x.NoteType == "D" && (x.CDNApplicableTo == "B2B" || string.IsNullOrEmpty(x.CDNApplicableTo)) && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.IGSTAmt ?? 0);
                    DebitCgst += dsGSTR2AutoFilled.CreditDebits.Where(x => (x.CTIN != null || x.NoteNum != null || x.NoteValue != null) && x.NoteType == "D" && (x.CDNApplicableTo == "B2B" || string.IsNullOrEmpty(x.CDNApplicableTo)) && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.CGSTAmt ?? 0);
                    DebitSgst += dsGSTR2AutoFilled.CreditDebits.Where(x => (x.CTIN != null || x.NoteNum != null || x.NoteValue != null) && x.NoteType == "D" && (x.CDNApplicableTo == "B2B" || string.IsNullOrEmpty(x.CDNApplicableTo)) && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.SGSTAmt ?? 0);
                    DebitCess += dsGSTR2AutoFilled.CreditDebits.Where(x => (x.CTIN != null || x.NoteNum != null || x.NoteValue != null) && x.NoteType == "D" && (x.CDNApplicableTo == "B2B" || string.IsNullOrEmpty(x.CDNApplicableTo)) && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.InvCessAmt ?? 0);
                }

                //Credit Note
                if (dsGSTR2AutoFilled?.CreditDebits?.Count > 0)
                {
                    // These note filters never look at ReverseCharge, so which section a note
                    // lands in depends entirely on CDNApplicableTo.
                    CreditIgst += dsGSTR2AutoFilled.CreditDebits.Where(x => (x.CTIN != null || x.NoteNum != null || x.NoteValue != null) && x.NoteType == "C" && (x.CDNApplicableTo == "B2B" || string.IsNullOrEmpty(x.CDNApplicableTo)) && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.IGSTAmt ?? 0);
                    CreditCgst += dsGSTR2AutoFilled.CreditDebits.Where(x => (x.CTIN != null || x.NoteNum != null || x.NoteValue != null) && x.NoteType == "C" && (x.CDNApplicableTo == "B2B" || string.IsNullOrEmpty(x.CDNApplicableTo)) && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.CGSTAmt ?? 0);
                    CreditSgst += dsGSTR2AutoFilled.CreditDebits.Where(x => (x.CTIN != null || x.NoteNum != null || x.NoteValue != null) && x.NoteType == "C" && (x.CDNApplicableTo == "B2B" || string.IsNullOrEmpty(x.CDNApplicableTo)) && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.SGSTAmt ?? 0);
                    CreditCess += dsGSTR2AutoFilled.CreditDebits.Where(x => (x.CTIN != null || x.NoteNum != null || x.NoteValue != null) && x.NoteType == "C" && (x.CDNApplicableTo == "B2B" || string.IsNullOrEmpty(x.CDNApplicableTo)) && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.InvCessAmt ?? 0);
                }

                //Advance Paid on Reverse Charge
                if (dsGSTR2AutoFilled?.AdvTaxPaidForReverseCharge?.Count > 0)
                {
                    // Advances with a blank or "B2B" applicable-to land here, so All Other ITC is
                    // the only section that picks up advances with no category.
                    DebitIgst += dsGSTR2AutoFilled.AdvTaxPaidForReverseCharge?.Where(x => (x.AdvAdApplicableTo == "B2B" || string.IsNullOrEmpty(x.AdvAdApplicableTo))).Sum(t => t?.IGSTAmt ?? 0) ?? 0;
                    DebitCgst += dsGSTR2AutoFilled.AdvTaxPaidForReverseCharge?.Where(x => (x.AdvAdApplicableTo == "B2B" || string.IsNullOrEmpty(x.AdvAdApplicableTo))).Sum(t => t?.CGSTAmt ?? 0) ?? 0;
                    DebitSgst += dsGSTR2AutoFilled.AdvTaxPaidForReverseCharge?.Where(x => (x.AdvAdApplicableTo == "B2B" || string.IsNullOrEmpty(x.AdvAdApplicableTo))).Sum(t => t?.SGSTAmt ?? 0) ?? 0;
                    DebitCess += dsGSTR2AutoFilled.AdvTaxPaidForReverseCharge?.Where(x => (x.AdvAdApplicableTo == "B2B" || string.IsNullOrEmpty(x.AdvAdApplicableTo))).Sum(t => t?.InvCessAmt ?? 0) ?? 0;
                }
                //Advance Adjusted for Reverse Charge
                if (dsGSTR2AutoFilled?.AdvanceAdjustedForReverseCharge?.Count > 0)
                {
                    CreditIgst += dsGSTR2AutoFilled.AdvanceAdjustedForReverseCharge?.Where(x => (x.AdvAdApplicableTo == "B2B" || string.IsNullOrEmpty(x.AdvAdApplicableTo))).Sum(t => t?.IGSTAmt ?? 0) ?? 0;
                    CreditCgst += dsGSTR2AutoFilled.AdvanceAdjustedForReverseCharge?.Where(x => (x.AdvAdApplicableTo == "B2B" || string.IsNullOrEmpty(x.AdvAdApplicableTo))).Sum(t => t?.CGSTAmt ?? 0) ?? 0;
                    CreditSgst += dsGSTR2AutoFilled.AdvanceAdjustedForReverseCharge?.Where(x => (x.AdvAdApplicableTo == "B2B" || string.IsNullOrEmpty(x.AdvAdApplicableTo))).Sum(t => t?.SGSTAmt ?? 0) ?? 0;
                    CreditCess += dsGSTR2AutoFilled.AdvanceAdjustedForReverseCharge?.Where(x => (x.AdvAdApplicableTo == "B2B" || string.IsNullOrEmpty(x.AdvAdApplicableTo))).Sum(t => t?.InvCessAmt ?? 0) ?? 0;
                }

                // Reset so that reverse-charge invoice tax from the previous section does not
                // carry into All Other ITC.
                Igst = 0; Cgst = 0; Sgst = 0; Cess = 0;
                if (dsGSTR2AutoFilled?.B2BInvs?.Count > 0)
                {
                    // Only normal-charge invoices ("N") are counted; reverse-charge ones were
                    // counted in the section above.
                    Igst += dsGSTR2AutoFilled.B2BInvs.Where(x => (x.CTIN != null || x.InvoiceNum != null || x.InvoiceValue != null) && x.ReverseCharge == "N" && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.IGSTAmt ?? 0);
                    // B2burs, ImportServices and the import-goods lists are not added here, so All
                    // Other ITC is built only from B2BInvs and, from 2023, EcomInvs.
                    Cgst += dsGSTR2AutoFilled.B2BInvs.Where(x => (x.CTIN != null || x.InvoiceNum != null || x.InvoiceValue != null) && x.ReverseCharge == "N" && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.CGSTAmt ?? 0);
                    Sgst += dsGSTR2AutoFilled.B2BInvs.Where(x => (x.CTIN != null || x.InvoiceNum != null || x.InvoiceValue != null) && x.ReverseCharge == "N" && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.SGSTAmt ?? 0);
                    Cess += dsGSTR2AutoFilled.B2BInvs.Where(x => (x.CTIN != null || x.InvoiceNum != null || x.InvoiceValue != null) && x.ReverseCharge == "N" && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.InvCessAmt ?? 0);
                }

                // FY is expected to start with a four-digit year. E-commerce invoices are added
                // only from 2023 onward, and a malformed FY throws here and aborts the rest of the
                // fill.
                if (System.Convert.ToInt32(FY.Substring(0, 4)) >= 2023)
                {
                    // Example: FY "2022-23" yields 2022 and skips e-commerce invoices; FY
                    // "2023-24" yields 2023 and includes them.
                    if (dsGSTR2AutoFilled?.EcomInvs?.Count > 0)
                    {
                        // E-commerce rows use the same presence, normal-charge and CheckSum tests
                        // as the B2B invoices above and add into the same totals.
                        Igst += dsGSTR2AutoFilled.EcomInvs.Where(x => (x.CTIN != null || x.InvoiceNum != null || x.InvoiceValue != null) && x.ReverseCharge == "N" && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.IGSTAmt ?? 0);
                        Cgst += dsGSTR2AutoFilled.EcomInvs.Where(x => (x.CTIN != null || x.InvoiceNum != null || x.InvoiceValue != null) && x.ReverseCharge == "N" && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.CGSTAmt ?? 0);
                        Sgst += dsGSTR2AutoFilled.EcomInvs.Where(x => (x.CTIN != null || x.InvoiceNum != null || x.InvoiceValue != null) && x.ReverseCharge == "N" && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.SGSTAmt ?? 0);
                        Cess += dsGSTR2AutoFilled.EcomInvs.Where(x => (x.CTIN != null || x.InvoiceNum != null || x.InvoiceValue != null) && x.ReverseCharge == "N" && !string.IsNullOrEmpty(x.CheckSum)).Sum(t => t?.InvCessAmt ?? 0);
                    }
                }

                // Net All Other ITC, e.g. IGST 5000 + debit 0 - credit 300 gives 4700.
                DataSource.OtherIGSTAmt = Math.Round(Igst + DebitIgst - CreditIgst, 2);
                // If the FY parse above throws, execution never reaches these assignments. The
                // Other and nil-rated fields then keep their earlier values while the earlier
                // sections are already updated.
                DataSource.OtherCGSTAmt = Math.Round(Cgst + DebitCgst - CreditCgst, 2);
                DataSource.OtherSGSTAmt = Math.Round(Sgst + DebitSgst - CreditSgst, 2);
                DataSource.OtherInvCessAmt = Math.Round(Cess + DebitCess - CreditCess, 2);

                //Nil Rated, Exempted and Non GST
                if (dsGSTR2AutoFilled?.nilData?.Count > 0)
                {
                    // Composition, nil-rated and exempt amounts all add into the GST bucket; only
                    // the non-GST amount is kept in its own bucket.
                    GstInter = GstInter + System.Convert.ToDouble(dsGSTR2AutoFilled.nilData.Sum(t => t?.InterCompundingTaxableAmt ?? 0));
                    GstInter = GstInter + System.Convert.ToDouble(dsGSTR2AutoFilled.nilData.Sum(t => t?.InterNilSupply ?? 0));
                    // Example: inter-state composition 25, nil-rated 100 and exempt 50 give
                    // GSTInter 175.
                    GstInter = GstInter + System.Convert.ToDouble(dsGSTR2AutoFilled.nilData.Sum(t => t?.InterExemptedsupply ?? 0));
                    // Only the non-GST amount goes to NonGstInter; it is not netted against
                    // anything.
                    NonGstInter = NonGstInter + System.Convert.ToDouble(dsGSTR2AutoFilled.nilData.Sum(t => t?.InterNonGSTSupply ?? 0));
                    // Intra-state follows the same split as inter-state, reading the Intra fields
                    // of the same rows.
                    GstIntra = GstIntra + System.Convert.ToDouble(dsGSTR2AutoFilled.nilData.Sum(t => t?.IntraCompundingTaxableAmt ?? 0));
                    GstIntra = GstIntra + System.Convert.ToDouble(dsGSTR2AutoFilled.nilData.Sum(t => t?.IntraNilSupply ?? 0));
                    GstIntra = GstIntra + System.Convert.ToDouble(dsGSTR2AutoFilled.nilData.Sum(t => t?.IntraExemptedsupply ?? 0));
                    NonGstIntra = NonGstIntra + System.Convert.ToDouble(dsGSTR2AutoFilled.nilData.Sum(t => t?.IntraNonGSTSupply ?? 0));
                }

                // When nilData is empty these are written as 0, clearing any earlier values.
                DataSource.GSTInter = Math.Round(GstInter, 2);
                DataSource.NonGSTInter = Math.Round(NonGstInter, 2);
                DataSource.GSTIntra = Math.Round(GstIntra, 2);
                // These four fields are the last DataSource writes before the success message,
                // rounded to 2 decimals like the other sections.
                DataSource.NonGSTIntra = Math.Round(NonGstIntra, 2);

                // This message appears only when every step succeeded; a failure is only logged,
                // so the user sees no message.
                System.Windows.Forms.MessageBox.Show("Auto Fill Successful. Note: If In GSTR-2 Credit / Debit Note Applicable to not selected in Schedule CDN then by default it will be consider for All Other ITC.");
            }
            catch (Exception ex)
            {
                // The exception is not rethrown and the user sees nothing; DataSource may hold a
                // mix of new and old values.
                Logger.Error(ex);
            }
        }
    }
}
