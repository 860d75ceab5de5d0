/*
 * Builds the summary panel for the CDNRA section from a Gstr1's amended credit/debit note rows
 * (CreditDebitsRegDealerAmedment). The two flags choose one of four row filters, and every branch
 * first drops rows whose CGSTIN, NoteNum and InvoiceValue are all null. The counts cover every row
 * that the filter keeps, while the money totals also drop rows whose NoteType is "C". All results
 * are stored as strings, and a null Gstr1 or a null row list gives "0" for each count and total.
 */
using System;
using System.Linq;
using EvviTo.API;

namespace EvviTo.Core
{
    public static partial class GSTR1Tools
    {
        /// <summary>
        /// Each flag widens the filter on its own. IncludeRejectedDeletedRecord keeps rows whose
        /// ActionFlag is "R" or "D", and IncludeReverseChargeRecord keeps rows whose ReverseCharge
        /// is "Y". With both false, which is the default, both kinds are dropped; with both true
        /// only the blank-row check applies. Each branch repeats the same nine assignments, so a
        /// change to one metric must be made in all four branches.
        /// </summary>
        public static GSTRSummaryPanelModel GetCdnraSummary(Gstr1 gstr1, bool IncludeRejectedDeletedRecord = false, bool IncludeReverseChargeRecord = false)
        {
            // Only the fields assigned below are set; the rest keep their values from
            // construction.
            var panel = new GSTRSummaryPanelModel();

            panel.SectionTitle = "CDNRA [Net]";
            // ViewMode is copied through unchanged and is null when gstr1 is null.
            panel.ViewMode = gstr1?.ViewMode;

            // With both flags on, neither ActionFlag nor ReverseCharge is tested; only the
            // blank-row check remains.
            if (IncludeRejectedDeletedRecord && IncludeReverseChargeRecord)
            {
                // Counts distinct CGSTIN values among the kept rows. For example, rows with CGSTIN
                // A, A and null give 2, because Distinct treats null as one value. When gstr1 or
                // the list is null, the ?. chain skips ToString and the ?? turns the null into
                // "0".
                panel.NoOfSupplier = gstr1?.CreditDebitsRegDealerAmedment?
                    .Where(x => x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null)?.Select(x => x.CGSTIN).Distinct().Count().ToString() ?? "0";


                // A record is a distinct combination of the eight projected fields. Anonymous
                // types compare by value, so two rows that match on all eight fields count once,
                // even if their tax amounts differ.
                panel.NoOfRecords = gstr1?.CreditDebitsRegDealerAmedment?
                   .Where(x => x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null)
                   .Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue }).Distinct().Count().ToString() ?? "0";


                // Only this total is deduplicated: it sums InvoiceValue over the same distinct
                // combinations used for NoOfRecords, after also excluding NoteType "C".
                // Convert.ToInt64 turns a null result from the ?. chain into 0.
                panel.TotalInvoiceNoteVoucherValue = (Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?.Where(x => x.NoteType != "C" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                   .Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue }).Distinct().Sum(t => t.InvoiceValue))).ToString();


                // Unlike the invoice value, the taxable value and the tax sums run over the raw
                // filtered rows without Distinct. For example, two rows that match on the eight
                // fields, each with InvoiceValue 118 and TaxableValue 100, add 118 above but 200
                // here.
                panel.TotalTaxableValue = Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?
                    .Where(x => x.NoteType != "C" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))?
                    .Sum(t => t.TaxableValue)).ToString();

                // A null IGST amount counts as 0; CGST, SGST and cess below follow the same
                // pattern.
                panel.TotalIGST = Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?
                    .Where(x => x.NoteType != "C" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))?
                    .Sum(t => t?.IGSTAmt ?? 0)).ToString();

                panel.TotalCGST = Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?
                    .Where(x => x.NoteType != "C" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))?
                    .Sum(t => t?.CGSTAmt ?? 0)).ToString();

                panel.TotalSGST = Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?
                    .Where(x => x.NoteType != "C" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))?
                    .Sum(t => t?.SGSTAmt ?? 0)).ToString();

                panel.TotalCess = Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?
                    .Where(x => x.NoteType != "C" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))?
                    .Sum(t => t?.InvCessAmt ?? 0)).ToString();

                // Adds the four components for each row, with each null taken as 0; a row with
                // IGST 18 and null CGST, SGST and cess adds 18. The result matches the four
                // separate totals above taken over the same rows, before each is converted to a
                // whole number.
                panel.TotalTax = Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?
                   .Where(x => x.NoteType != "C" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))?
                   .Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();

            }
            else if (IncludeRejectedDeletedRecord)
            {
                // With rejected and deleted rows kept, only rows with ReverseCharge "Y" are
                // dropped, and rows with any ActionFlag stay in.
                panel.NoOfSupplier =
                    gstr1?.CreditDebitsRegDealerAmedment?
                    .Where(x => x.ReverseCharge != "Y" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                    ?.Select(x => x.CGSTIN).Distinct().Count().ToString() ?? "0";


                // Uses the same eight-field distinct key as the first branch, applied after the
                // ReverseCharge filter.
                panel.NoOfRecords =
                    gstr1?.CreditDebitsRegDealerAmedment?
                    .Where(x => x.ReverseCharge != "Y" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                    .Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue })
                    .Distinct().Count().ToString() ?? "0";


                // Rows with NoteType "C" are left out of the totals here as well, on top of the
                // reverse-charge rows; the counts above still include them.
                panel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(
                    gstr1?.CreditDebitsRegDealerAmedment?
                    .Where(x => x.NoteType != "C" && x.ReverseCharge != "Y" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                    .Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue })
                    .Distinct().Sum(t => t.InvoiceValue)).ToString();


                panel.TotalTaxableValue = Convert.ToInt64(
                    gstr1?.CreditDebitsRegDealerAmedment?
                    .Where(x => x.NoteType != "C" && x.ReverseCharge != "Y" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                    ?.Sum(t => t.TaxableValue)).ToString();

                panel.TotalIGST = Convert.ToInt64(
                    gstr1?.CreditDebitsRegDealerAmedment?
                    .Where(x => x.NoteType != "C" && x.ReverseCharge != "Y" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                    ?.Sum(t => t?.IGSTAmt ?? 0)).ToString();

                panel.TotalCGST = Convert.ToInt64(
                    gstr1?.CreditDebitsRegDealerAmedment?
                    .Where(x => x.NoteType != "C" && x.ReverseCharge != "Y" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                    ?.Sum(t => t?.CGSTAmt ?? 0)).ToString();

                panel.TotalSGST = Convert.ToInt64(
                    gstr1?.CreditDebitsRegDealerAmedment?
                    .Where(x => x.NoteType != "C" && x.ReverseCharge != "Y" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                    ?.Sum(t => t?.SGSTAmt ?? 0)).ToString();

                panel.TotalCess = Convert.ToInt64(
                    gstr1?.CreditDebitsRegDealerAmedment?
                    .Where(x => x.NoteType != "C" && x.ReverseCharge != "Y" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                    ?.Sum(t => t?.InvCessAmt ?? 0)).ToString();

                // Applies the same per-row four-component sum to rows that are neither NoteType
                // "C" nor reverse charge.
                panel.TotalTax = Convert.ToInt64(
                    gstr1?.CreditDebitsRegDealerAmedment?
                    .Where(x => x.NoteType != "C" && x.ReverseCharge != "Y" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                    ?.Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            else if (IncludeReverseChargeRecord)
            {
                // With reverse-charge rows kept, rows whose ActionFlag is "R" or "D" are dropped
                // and ReverseCharge is not tested. A row with a null ActionFlag passes both tests
                // and is kept.
                panel.NoOfSupplier = gstr1?.CreditDebitsRegDealerAmedment?
                    .Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                    ?.Select(x => x.CGSTIN).Distinct().Count().ToString() ?? "0";



                // Counts distinct eight-field records among rows flagged neither "R" nor "D".
                panel.NoOfRecords = gstr1?.CreditDebitsRegDealerAmedment?
                   .Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                   .Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue }).Distinct().Count().ToString() ?? "0";



                // Sums InvoiceValue once per distinct record over the kept rows, leaving out
                // NoteType "C".
                panel.TotalInvoiceNoteVoucherValue = (Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?
                   .Where(x => x.NoteType != "C" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                   .Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue }).Distinct().Sum(t => t.InvoiceValue))).ToString();



                panel.TotalTaxableValue = Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?
                    .Where(x => x.NoteType != "C" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))?
                    .Sum(t => t.TaxableValue)).ToString();

                panel.TotalIGST = Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?
                    .Where(x => x.NoteType != "C" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))?
                    .Sum(t => t?.IGSTAmt ?? 0)).ToString();

                panel.TotalCGST = Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?
                    .Where(x => x.NoteType != "C" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))?
                    .Sum(t => t?.CGSTAmt ?? 0)).ToString();

                panel.TotalSGST = Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?
                    .Where(x => x.NoteType != "C" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))?
                    .Sum(t => t?.SGSTAmt ?? 0)).ToString();

                panel.TotalCess = Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?
                    .Where(x => x.NoteType != "C" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))?
                    .Sum(t => t?.InvCessAmt ?? 0)).ToString();

                panel.TotalTax = Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?
                    .Where(x => x.NoteType != "C" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))?
                    .Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            else
            {
                // The default case drops reverse-charge rows as well as rows flagged "R" or "D",
                // so its kept rows are a subset of those kept by each of the other three branches.
                panel.NoOfSupplier = gstr1?.CreditDebitsRegDealerAmedment?
                    .Where(x => x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                    ?.Select(x => x.CGSTIN).Distinct().Count().ToString() ?? "0";



                // Uses the same record key as the other branches, so counts under different flag
                // settings can be compared directly.
                panel.NoOfRecords = gstr1?.CreditDebitsRegDealerAmedment?
                   .Where(x => x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                   .Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue }).Distinct().Count().ToString() ?? "0";



                // This is the narrowest total: NoteType "C", reverse-charge, and "R" or "D" rows
                // are all excluded before the distinct InvoiceValue sum.
                panel.TotalInvoiceNoteVoucherValue = (Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?
                   .Where(x => x.NoteType != "C" && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                   .Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue }).Distinct().Sum(t => t.InvoiceValue))).ToString();



                // The taxable value and the tax sums below use the same row filter as the invoice
                // value total, but without Distinct.
                panel.TotalTaxableValue = Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?
                    .Where(x => x.NoteType != "C" && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))?
                    .Sum(t => t.TaxableValue)).ToString();

                panel.TotalIGST = Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?
                    .Where(x => x.NoteType != "C" && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))?
                    .Sum(t => t?.IGSTAmt ?? 0)).ToString();

                panel.TotalCGST = Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?
                    .Where(x => x.NoteType != "C" && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))?
                    .Sum(t => t?.CGSTAmt ?? 0)).ToString();

                panel.TotalSGST = Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?
                    .Where(x => x.NoteType != "C" && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))?
                    .Sum(t => t?.SGSTAmt ?? 0)).ToString();

                panel.TotalCess = Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?
                    .Where(x => x.NoteType != "C" && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))?
                    .Sum(t => t?.InvCessAmt ?? 0)).ToString();

                panel.TotalTax = Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?
                    .Where(x => x.NoteType != "C" && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))?
                    .Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();

            }

            // The panel is returned even when gstr1 is null, with its counts and totals set to
            // "0".
            return panel;
        }
    }
}
