/*
 * Builds the summary panel for the SUPECOA-Sec52 section of a Gstr1 object from its
 * SupEcoASec52Detail rows. Rows where both ETIN fields and all of SupplierVal, IGSTAmt, CGSTAmt
 * and SGSTAmt are null are skipped. The supplier count, record count and amount totals are written
 * to the panel as strings. A flag decides whether rows with ActionFlag "R" or "D" are counted.
 */
using System;
using System.Data;
using System.Linq;

namespace EvviTo.Core
{
    public static partial class GSTR1ATools
    {
        /// <summary>
        /// The two branches differ only in the ActionFlag filter. Each property re-runs its own
        /// query over the rows, so every total uses the same filter as the counts only while all
        /// the Where clauses stay identical.
        /// </summary>
        public static GSTRSummaryPanelModel GetSupEcoASec52DetailSummary(Gstr1 gstr1A, bool IncludeRejectedDeletedRecord=false)
        {
            GSTRSummaryPanelModel gSTRSummaryPanelModel = new GSTRSummaryPanelModel();
            gSTRSummaryPanelModel.SectionTitle = "SUPECOA-Sec52";
            // A null gstr1A gives a null ViewMode. The null-conditional chains below then give "0"
            // for NoOfSupplier, null for NoOfRecords, and "0" for the amount totals, since
            // Convert.ToInt64 turns a null argument into 0.
            gSTRSummaryPanelModel.ViewMode = gstr1A?.ViewMode;
            // When true, no ActionFlag filter is applied. Rows with a null ActionFlag are counted
            // in both branches.
            if (IncludeRejectedDeletedRecord)
            {

                // A row drops out only if all six checked fields are null; InvCessAmt is not
                // checked. A null ETIN still counts as one distinct supplier: rows with ETINs A, A
                // and null give "2".
                gSTRSummaryPanelModel.NoOfSupplier = gstr1A?.SupEcoASec52Detail?.Where(x => ((x.ETIN == null && x.OrginalEtin == null) && x.SupplierVal == null && x.IGSTAmt == null && x.CGSTAmt == null && x.SGSTAmt == null) == false)?.Select(x => x.ETIN)?.Distinct().Count().ToString()??"0";
                // No ?? "0" here, unlike NoOfSupplier, so a null detail list leaves NoOfRecords
                // null.
                gSTRSummaryPanelModel.NoOfRecords = gstr1A?.SupEcoASec52Detail?.Where(x => ((x.ETIN == null && x.OrginalEtin == null) && x.SupplierVal == null && x.IGSTAmt == null && x.CGSTAmt == null && x.SGSTAmt == null) == false).Count().ToString();
                // Sum skips null SupplierVal values. Convert.ToInt64 then rounds any fractional
                // part: for a decimal sum, 10.5 becomes 10 and 11.5 becomes 12.
                gSTRSummaryPanelModel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1A?.SupEcoASec52Detail?.Where(x => ((x.ETIN == null && x.OrginalEtin == null) && x.SupplierVal == null && x.IGSTAmt == null && x.CGSTAmt == null && x.SGSTAmt == null) == false).Sum(t => t.SupplierVal)).ToString();
                // This section has no taxable value, so the panel shows the fixed text "NA".
                gSTRSummaryPanelModel.TotalTaxableValue = "NA";
                gSTRSummaryPanelModel.TotalIGST = Convert.ToInt64(gstr1A?.SupEcoASec52Detail?.Where(x => ((x.ETIN == null && x.OrginalEtin == null) && x.SupplierVal == null && x.IGSTAmt == null && x.CGSTAmt == null && x.SGSTAmt == null) == false).Sum(t => t.IGSTAmt)).ToString();
                gSTRSummaryPanelModel.TotalCGST = Convert.ToInt64(gstr1A?.SupEcoASec52Detail?.Where(x => ((x.ETIN == null && x.OrginalEtin == null) && x.SupplierVal == null && x.IGSTAmt == null && x.CGSTAmt == null && x.SGSTAmt == null) == false).Sum(t => t.CGSTAmt)).ToString();
                gSTRSummaryPanelModel.TotalSGST = Convert.ToInt64(gstr1A?.SupEcoASec52Detail?.Where(x => ((x.ETIN == null && x.OrginalEtin == null) && x.SupplierVal == null && x.IGSTAmt == null && x.CGSTAmt == null && x.SGSTAmt == null) == false).Sum(t => t.SGSTAmt)).ToString();
                gSTRSummaryPanelModel.TotalCess = Convert.ToInt64(gstr1A?.SupEcoASec52Detail?.Where(x => ((x.ETIN == null && x.OrginalEtin == null) && x.SupplierVal == null && x.IGSTAmt == null && x.CGSTAmt == null && x.SGSTAmt == null) == false).Sum(t => t.InvCessAmt)).ToString();
                // Each row's four amounts are added with nulls taken as 0 before summing. A row
                // with IGST 100, CGST null, SGST null and cess 5 adds 105, so TotalTax can differ
                // from the rounded sum of the four separate totals.
                gSTRSummaryPanelModel.TotalTax = Convert.ToInt64(gstr1A?.SupEcoASec52Detail?.Where(x => ((x.ETIN == null && x.OrginalEtin == null) && x.SupplierVal == null && x.IGSTAmt == null && x.CGSTAmt == null && x.SGSTAmt == null) == false).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();

            }
            else
            {
                // Rows whose ActionFlag is exactly "R" or "D" are excluded before the same
                // all-null test. The comparison is case-sensitive, so "r" is kept.
                gSTRSummaryPanelModel.NoOfSupplier = gstr1A?.SupEcoASec52Detail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && ((x.ETIN == null && x.OrginalEtin == null) && x.SupplierVal == null && x.IGSTAmt == null && x.CGSTAmt == null && x.SGSTAmt == null) == false)?.Select(x => x.ETIN)?.Distinct()?.Count().ToString() ?? "0";
                gSTRSummaryPanelModel.NoOfRecords = gstr1A?.SupEcoASec52Detail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && ((x.ETIN == null && x.OrginalEtin == null) && x.SupplierVal == null && x.IGSTAmt == null && x.CGSTAmt == null && x.SGSTAmt == null) == false).Count().ToString();
                gSTRSummaryPanelModel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1A?.SupEcoASec52Detail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && ((x.ETIN == null && x.OrginalEtin == null) && x.SupplierVal == null && x.IGSTAmt == null && x.CGSTAmt == null && x.SGSTAmt == null) == false).Sum(t => t.SupplierVal)).ToString();
                gSTRSummaryPanelModel.TotalTaxableValue = "NA";
                gSTRSummaryPanelModel.TotalIGST = Convert.ToInt64(gstr1A?.SupEcoASec52Detail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && ((x.ETIN == null && x.OrginalEtin == null) && x.SupplierVal == null && x.IGSTAmt == null && x.CGSTAmt == null && x.SGSTAmt == null) == false).Sum(t => t.IGSTAmt)).ToString();
                gSTRSummaryPanelModel.TotalCGST = Convert.ToInt64(gstr1A?.SupEcoASec52Detail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && ((x.ETIN == null && x.OrginalEtin == null) && x.SupplierVal == null && x.IGSTAmt == null && x.CGSTAmt == null && x.SGSTAmt == null) == false).Sum(t => t.CGSTAmt)).ToString();
                gSTRSummaryPanelModel.TotalSGST = Convert.ToInt64(gstr1A?.SupEcoASec52Detail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && ((x.ETIN == null && x.OrginalEtin == null) && x.SupplierVal == null && x.IGSTAmt == null && x.CGSTAmt == null && x.SGSTAmt == null) == false).Sum(t => t.SGSTAmt)).ToString();
                gSTRSummaryPanelModel.TotalCess = Convert.ToInt64(gstr1A?.SupEcoASec52Detail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && ((x.ETIN == null && x.OrginalEtin == null) && x.SupplierVal == null && x.IGSTAmt == null && x.CGSTAmt == null && x.SGSTAmt == null) == false).Sum(t => t.InvCessAmt)).ToString();
                gSTRSummaryPanelModel.TotalTax = Convert.ToInt64(gstr1A?.SupEcoASec52Detail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && ((x.ETIN == null && x.OrginalEtin == null) && x.SupplierVal == null && x.IGSTAmt == null && x.CGSTAmt == null && x.SGSTAmt == null) == false).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            
            // Always returns a new model; it never returns null.
            return gSTRSummaryPanelModel;
           
                
        }
    }
}
