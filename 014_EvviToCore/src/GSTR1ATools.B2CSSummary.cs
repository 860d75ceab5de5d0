using System;
using System.Linq;
using EvviTo.API;

namespace EvviTo.Core
{
    public static partial class GSTR1ATools
    {
        /// <summary>
        /// gstr1A may be null. Every figure is returned as a string, and the supplier count and
        /// invoice value are always "NA" for this section.
        /// </summary>
        public static GSTRSummaryPanelModel GetB2CSSummary(Gstr1 gstr1A, bool IncludeRejectedDeletedRecord = false)
        {
            GSTRSummaryPanelModel gSTR1AIssueMAmneCDNE1Summary;
            gSTR1AIssueMAmneCDNE1Summary = new GSTRSummaryPanelModel();
            gSTR1AIssueMAmneCDNE1Summary.SectionTitle = "B2CS";
            gSTR1AIssueMAmneCDNE1Summary.ViewMode = gstr1A?.ViewMode;
            // Rows flagged "R" or "D" are left out of every figure in this branch. Any other flag,
            // including null, is kept.
            if (!IncludeRejectedDeletedRecord)
            {
                gSTR1AIssueMAmneCDNE1Summary.NoOfSupplier = "NA";
                // The count filter differs from the totals filter: it needs both POS and
                // SupplyType (or a rate or taxable value), so a row with only one of POS or
                // SupplyType is summed below but not counted. Rows with equal POS, SupplyType,
                // Rate and TaxableValue count once, because the anonymous type compares by value.
                gSTR1AIssueMAmneCDNE1Summary.NoOfRecords = gstr1A?.B2CS?.Where((Gstr1.B2CSInv x) => x.ActionFlag != "R" && x.ActionFlag != "D" && ((x.POS != null && x.SupplyType != null) || x.Rate.HasValue || x.TaxableValue.HasValue)).Select(x => new { x.POS, x.SupplyType, x.Rate, x.TaxableValue }).Distinct().Count().ToString();
                gSTR1AIssueMAmneCDNE1Summary.TotalInvoiceNoteVoucherValue = "NA";
                // Sum over nullable values skips nulls and returns zero for no rows.
                // Convert.ToInt64 then rounds to the nearest whole number, with halves going to
                // even, so 10.5 gives 10 and 11.5 gives 12.
                gSTR1AIssueMAmneCDNE1Summary.TotalTaxableValue = Convert.ToInt64((from t in (gstr1A?.B2CS ?? Enumerable.Empty<Gstr1.B2CSInv>())
                                                                                  where t.ActionFlag != "R" && t.ActionFlag != "D" && (t.POS != null || t.SupplyType != null || t.Rate.HasValue || t.TaxableValue.HasValue)
                                                                                  select t.TaxableValue).Sum()).ToString();
                // Each tax total rounds once after summing, so the shown components may not add up
                // to TotalTax: IGST 0.6 and CGST 0.6 show as 1 and 1, while TotalTax of 1.2 shows
                // as 1.
                gSTR1AIssueMAmneCDNE1Summary.TotalIGST = Convert.ToInt64((from t in (gstr1A?.B2CS ?? Enumerable.Empty<Gstr1.B2CSInv>())
                                                                          where t.ActionFlag != "R" && t.ActionFlag != "D" && (t.POS != null || t.SupplyType != null || t.Rate.HasValue || t.TaxableValue.HasValue)
                                                                          select t?.IGSTAmt ?? 0.0).Sum()).ToString();
                gSTR1AIssueMAmneCDNE1Summary.TotalCGST = Convert.ToInt64((from t in (gstr1A?.B2CS ?? Enumerable.Empty<Gstr1.B2CSInv>())
                                                                          where t.ActionFlag != "R" && t.ActionFlag != "D" && (t.POS != null || t.SupplyType != null || t.Rate.HasValue || t.TaxableValue.HasValue)
                                                                          select t?.CGSTAmt ?? 0.0).Sum()).ToString();
                gSTR1AIssueMAmneCDNE1Summary.TotalSGST = Convert.ToInt64((from t in (gstr1A?.B2CS ?? Enumerable.Empty<Gstr1.B2CSInv>())
                                                                          where t.ActionFlag != "R" && t.ActionFlag != "D" && (t.POS != null || t.SupplyType != null || t.Rate.HasValue || t.TaxableValue.HasValue)
                                                                          select t?.SGSTAmt ?? 0.0).Sum()).ToString();
                gSTR1AIssueMAmneCDNE1Summary.TotalCess = Convert.ToInt64((from t in (gstr1A?.B2CS ?? Enumerable.Empty<Gstr1.B2CSInv>())
                                                                          where t.ActionFlag != "R" && t.ActionFlag != "D" && (t.POS != null || t.SupplyType != null || t.Rate.HasValue || t.TaxableValue.HasValue)
                                                                          select t?.InvCessAmt ?? 0.0).Sum()).ToString();
                // TotalTax adds IGST, CGST, SGST and cess for each row before summing, with each
                // missing amount taken as zero.
                gSTR1AIssueMAmneCDNE1Summary.TotalTax = Convert.ToInt64((from t in (gstr1A?.B2CS ?? Enumerable.Empty<Gstr1.B2CSInv>())
                                                                         where t.ActionFlag != "R" && t.ActionFlag != "D" && (t.POS != null || t.SupplyType != null || t.Rate.HasValue || t.TaxableValue.HasValue)
                                                                         select ((t?.IGSTAmt ?? 0.0) + (t?.CGSTAmt ?? 0.0) + (t?.SGSTAmt ?? 0.0)) + (t?.InvCessAmt ?? 0.0)).Sum()).ToString();
            }
            else
            {
                gSTR1AIssueMAmneCDNE1Summary.NoOfSupplier = "NA";
                // This branch applies the same filters as above but without the ActionFlag check,
                // so rejected and deleted rows count toward every figure.
                gSTR1AIssueMAmneCDNE1Summary.NoOfRecords = gstr1A?.B2CS?.Where((Gstr1.B2CSInv x) => (x.POS != null && x.SupplyType != null) || x.Rate.HasValue || x.TaxableValue.HasValue).Select(x => new { x.POS, x.SupplyType, x.Rate, x.TaxableValue }).Distinct().Count().ToString();
                gSTR1AIssueMAmneCDNE1Summary.TotalInvoiceNoteVoucherValue = "NA";
                gSTR1AIssueMAmneCDNE1Summary.TotalTaxableValue = Convert.ToInt64((from t in (gstr1A?.B2CS ?? Enumerable.Empty<Gstr1.B2CSInv>())
                                                                                  where t.POS != null || t.SupplyType != null || t.Rate.HasValue || t.TaxableValue.HasValue
                                                                                  select t.TaxableValue).Sum()).ToString();
                gSTR1AIssueMAmneCDNE1Summary.TotalIGST = Convert.ToInt64((from t in (gstr1A?.B2CS ?? Enumerable.Empty<Gstr1.B2CSInv>())
                                                                          where t.POS != null || t.SupplyType != null || t.Rate.HasValue || t.TaxableValue.HasValue
                                                                          select t?.IGSTAmt ?? 0.0).Sum()).ToString();
                gSTR1AIssueMAmneCDNE1Summary.TotalCGST = Convert.ToInt64((from t in (gstr1A?.B2CS ?? Enumerable.Empty<Gstr1.B2CSInv>())
                                                                          where t.POS != null || t.SupplyType != null || t.Rate.HasValue || t.TaxableValue.HasValue
                                                                          select t?.CGSTAmt ?? 0.0).Sum()).ToString();
                gSTR1AIssueMAmneCDNE1Summary.TotalSGST = Convert.ToInt64((from t in (gstr1A?.B2CS ?? Enumerable.Empty<Gstr1.B2CSInv>())
                                                                          where t.POS != null || t.SupplyType != null || t.Rate.HasValue || t.TaxableValue.HasValue
                                                                          select t?.SGSTAmt ?? 0.0).Sum()).ToString();
                gSTR1AIssueMAmneCDNE1Summary.TotalCess = Convert.ToInt64((from t in (gstr1A?.B2CS ?? Enumerable.Empty<Gstr1.B2CSInv>())
                                                                          where t.POS != null || t.SupplyType != null || t.Rate.HasValue || t.TaxableValue.HasValue
                                                                          select t?.InvCessAmt ?? 0.0).Sum()).ToString();
                gSTR1AIssueMAmneCDNE1Summary.TotalTax = Convert.ToInt64((from t in (gstr1A?.B2CS ?? Enumerable.Empty<Gstr1.B2CSInv>())
                                                                         where t.POS != null || t.SupplyType != null || t.Rate.HasValue || t.TaxableValue.HasValue
                                                                         select ((t?.IGSTAmt ?? 0.0) + (t?.CGSTAmt ?? 0.0) + (t?.SGSTAmt ?? 0.0)) + (t?.InvCessAmt ?? 0.0)).Sum()).ToString();
            }
            return gSTR1AIssueMAmneCDNE1Summary;
        }
    }
}
