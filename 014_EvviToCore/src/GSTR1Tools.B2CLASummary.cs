/*
 * Builds the summary panel for the B2CLA section of a Gstr1 by running LINQ queries over its
 * B2CLAInvs rows. Record counts and invoice values are taken once per distinct invoice, while
 * taxable value and tax amounts add up every row. Each total is rounded to a whole number and
 * stored as a string.
 */
using System;
using System.Linq;
using EvviTo;




namespace EvviTo.Core
{
    public static partial class GSTR1Tools
    {
        /// <summary>
        /// When IncludeRejectedDeletedRecord is false, rows whose ActionFlag is exactly "R" or "D"
        /// are left out of every figure. The comparison is case-sensitive.
        /// </summary>
        public static GSTRSummaryPanelModel GetB2CLASummary(Gstr1 gstr1, bool IncludeRejectedDeletedRecord = false)
        {
            var B2CLASummary = new GSTRSummaryPanelModel();
            B2CLASummary.SectionTitle = "B2CLA";
            B2CLASummary.ViewMode = gstr1?.ViewMode;
            if (IncludeRejectedDeletedRecord)
            {
                B2CLASummary.NoOfSupplier = "NA";
                // A row is counted only if POS, InvoiceNum and InvoiceValue are all set. Rows
                // sharing POS, number, date and value collapse into one, so three item lines of
                // one invoice count as 1. If gstr1 or its list is null, the chain yields null
                // rather than "0".
                B2CLASummary.NoOfRecords = gstr1?.B2CLAInvs?.Where(x => x.POS != null && x.InvoiceNum != null && x.InvoiceValue != null).Select(x => new
                {
                    x.POS,
                    x.InvoiceNum,
                    x.InvoiceDate,
                    x.InvoiceValue

                }).Distinct().Count().ToString();
                // This filter drops only rows where all three fields are null, unlike the count
                // above. The distinct projection adds each invoice value once, so two lines of a
                // 1000 invoice give 1000, not 2000. Convert.ToInt64 rounds halves to even and
                // turns a null sum into 0.
                B2CLASummary.TotalInvoiceNoteVoucherValue = Convert.ToString(Convert.ToInt64(gstr1?.B2CLAInvs?.Where(x => !(x.POS == null && x.InvoiceValue == null && x.InvoiceNum == null)).Select(x => new
                {
                    x.POS,
                    x.InvoiceNum,
                    x.InvoiceDate,
                    x.InvoiceValue

                }).Distinct().Sum(x => x.InvoiceValue)));

                // No distinct step here, so every row's taxable value is added.
                B2CLASummary.TotalTaxableValue = Convert.ToString(Convert.ToInt64(gstr1?.B2CLAInvs?.Where(x => !(x.POS == null && x.InvoiceValue == null && x.InvoiceNum == null)).Sum(t => t.TaxableValue)));


                B2CLASummary.TotalIGST = Convert.ToString(Convert.ToInt64(gstr1?.B2CLAInvs?.Where(x => !(x.POS == null && x.InvoiceValue == null && x.InvoiceNum == null)).Sum(t => t?.IGSTAmt ?? 0)));


                // CGST and SGST are always reported as "NA" for this section.
                B2CLASummary.TotalCGST = "NA";
                B2CLASummary.TotalSGST = "NA";
                B2CLASummary.TotalCess = Convert.ToString(Convert.ToInt64(gstr1?.B2CLAInvs?.Where(x => !(x.POS == null && x.InvoiceValue == null && x.InvoiceNum == null)).Sum(t => t?.InvCessAmt ?? 0)));

                // Per row, a null IGST or cess counts as 0. A row with IGST 180 and cess 20 adds
                // 200.
                B2CLASummary.TotalTax = Convert.ToString(Convert.ToInt64(gstr1?.B2CLAInvs?.Where(x => !(x.POS == null && x.InvoiceValue == null && x.InvoiceNum == null)).Sum(t => (t?.IGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))));
            }
            else
            {
                B2CLASummary.NoOfSupplier = "NA";
                // Same as the include branch, with rejected and deleted rows removed first.
                B2CLASummary.NoOfRecords = gstr1?.B2CLAInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && x.POS != null && x.InvoiceNum != null && x.InvoiceValue != null).Select(x => new
                {
                    x.POS,
                    x.InvoiceNum,
                    x.InvoiceDate,
                    x.InvoiceValue

                }).Distinct().Count().ToString();
                B2CLASummary.TotalInvoiceNoteVoucherValue = Convert.ToString(Convert.ToInt64(gstr1?.B2CLAInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && !(x.POS == null && x.InvoiceValue == null && x.InvoiceNum == null)).Select(x => new
                {
                    x.POS,
                    x.InvoiceNum,
                    x.InvoiceDate,
                    x.InvoiceValue

                }).Distinct().Sum(x => x.InvoiceValue)));
                B2CLASummary.TotalTaxableValue = Convert.ToString(Convert.ToInt64(gstr1?.B2CLAInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && !(x.POS == null && x.InvoiceValue == null && x.InvoiceNum == null)).Sum(t => t.TaxableValue)));

                B2CLASummary.TotalIGST = Convert.ToString(Convert.ToInt64(gstr1?.B2CLAInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && !(x.POS == null && x.InvoiceValue == null && x.InvoiceNum == null)).Sum(t => t?.IGSTAmt ?? 0)));


                B2CLASummary.TotalCGST = "NA";
                B2CLASummary.TotalSGST = "NA";
                B2CLASummary.TotalCess = Convert.ToString(Convert.ToInt64(gstr1?.B2CLAInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && !(x.POS == null && x.InvoiceValue == null && x.InvoiceNum == null)).Sum(t => t?.InvCessAmt ?? 0)));

                B2CLASummary.TotalTax = Convert.ToString(Convert.ToInt64(gstr1?.B2CLAInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && !(x.POS == null && x.InvoiceValue == null && x.InvoiceNum == null)).Sum(t => (t?.IGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))));

            }



            return B2CLASummary;
        }
    }
}
