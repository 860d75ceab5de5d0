/*
 * Builds the B2CL summary panel from a Gstr1 return as display strings. Invoice counts and totals
 * come from B2CLInvs, and unless rejected or deleted records are requested, rows whose ActionFlag
 * is "R" or "D" are left out. Invoice count and invoice value are de-duplicated on the POS,
 * number, date and value of each row, while the tax totals add up every row.
 */
using System;
using System.Linq;

namespace EvviTo.Core
{
    public static partial class GSTR1Tools
    {
        /// <summary>
        /// When IncludeRejectedDeletedRecord is false, both branches apply the same rules and
        /// differ only in the added ActionFlag filter.
        /// </summary>
        public static GSTRSummaryPanelModel GetB2CLSummary(Gstr1 gstr1, bool IncludeRejectedDeletedRecord = false)
        {
            GSTRSummaryPanelModel panel = new GSTRSummaryPanelModel();
            panel.SectionTitle = "B2CL";
            panel.ViewMode = gstr1?.ViewMode;
            panel.NoOfSupplier = "NA";
            if (IncludeRejectedDeletedRecord)
            {
                // A row is counted only if POS, InvoiceNum and InvoiceValue are all non-null.
                // Anonymous types compare by value, so two rows with identical POS, number, date
                // and value count as one invoice.
                panel.NoOfRecords = gstr1?.B2CLInvs?.Where(x => x.POS != null 
                && x.InvoiceNum != null 
                && x.InvoiceValue != null).Select(x => new { x.POS, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue })
                .Distinct()
                .Count()
                .ToString();

                // The filter here needs just one of the three fields to be non-null, which is
                // looser than the count filter. Convert.ToInt64 receives null when gstr1 or
                // B2CLInvs is null, and turns it into 0.
                panel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1?.B2CLInvs?.Where(x => x.POS != null
                    || x.InvoiceValue != null
                    || x.InvoiceNum != null).Select(x => new { x.POS, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue })
                    .Distinct()
                    .Sum(t => t.InvoiceValue))
                    .ToString();

                // This total has no Distinct, so each duplicated row adds its taxable value again.
                // With two identical rows of 100 each, the total is 200, while the count above is
                // 1.
                panel.TotalTaxableValue = Convert.ToInt64(gstr1?.B2CLInvs?.Where(x => x.POS != null
                    || x.InvoiceValue != null
                    || x.InvoiceNum != null).Sum(t => t.TaxableValue))
                    .ToString();

                panel.TotalIGST = Convert.ToInt64(gstr1?.B2CLInvs?.Where(x => x.POS != null
                    || x.InvoiceValue != null
                    || x.InvoiceNum != null).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                // CGST and SGST are shown as "NA" because only IGST and cess are read from the
                // invoices.
                panel.TotalCGST = "NA";
                panel.TotalSGST = "NA";
                panel.TotalCess = Convert.ToInt64(gstr1?.B2CLInvs?.Where(x => x.POS != null
                    || x.InvoiceValue != null
                    || x.InvoiceNum != null).Sum(t => t?.InvCessAmt ?? 0)).ToString();

                // The total tax is IGST plus cess for each row, and a null amount counts as 0.
                panel.TotalTax = Convert.ToInt64(gstr1?.B2CLInvs?.Where(x => x.POS != null
                    || x.InvoiceValue != null
                    || x.InvoiceNum != null).Sum(t => (t?.IGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();

            }
            else
            {
                // The same counting rule as above, applied after dropping "R" and "D" rows.
                panel.NoOfRecords = gstr1?.B2CLInvs?.Where(x => x.ActionFlag != "R"
                && x.ActionFlag != "D" 
                && x.POS != null
                && x.InvoiceNum != null
                && x.InvoiceValue != null).Select(x => new { x.POS, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue })
                .Distinct()
                .Count()
                .ToString();

                // The parentheses make the ActionFlag checks hold together with the
                // any-field-present test, rather than being OR-ed with it.
                panel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1?.B2CLInvs?.Where(x => x.ActionFlag != "R"
                && x.ActionFlag != "D"
                && (x.POS != null
                || x.InvoiceValue != null
                || x.InvoiceNum != null)).Select(x => new { x.POS, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue })
                .Distinct()
                .Sum(t => t.InvoiceValue))
                .ToString();

                panel.TotalTaxableValue = Convert.ToInt64(gstr1?.B2CLInvs?.Where(x => x.ActionFlag != "R"
                && x.ActionFlag != "D"
                && (x.POS != null
                || x.InvoiceValue != null
                || x.InvoiceNum != null)).Sum(t => t.TaxableValue))
                .ToString();

                panel.TotalIGST = Convert.ToInt64(gstr1?.B2CLInvs?.Where(x => x.ActionFlag != "R"
                && x.ActionFlag != "D"
                && (x.POS != null
                || x.InvoiceValue != null
                || x.InvoiceNum != null)).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                panel.TotalCGST = "NA";
                panel.TotalSGST = "NA";
                panel.TotalCess = Convert.ToInt64(gstr1?.B2CLInvs?.Where(x => x.ActionFlag != "R"
                && x.ActionFlag != "D"
                && (x.POS != null
                || x.InvoiceValue != null
                || x.InvoiceNum != null)).Sum(t => t?.InvCessAmt ?? 0)).ToString();

                panel.TotalTax = Convert.ToInt64(gstr1?.B2CLInvs?.Where(x => x.ActionFlag != "R"
                && x.ActionFlag != "D"
                && (x.POS != null
                || x.InvoiceValue != null
                || x.InvoiceNum != null)).Sum(t => (t?.IGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            // If gstr1 or B2CLInvs is null, NoOfRecords stays null while the money totals read
            // "0".
            return panel;
        }
    }
}
