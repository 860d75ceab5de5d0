/*
 * Builds the summary panel for the AT section of a GSTR-1 return from its tax liability rows. A
 * row qualifies when it has a place of supply, a supply type or an advance amount. Rows flagged R
 * or D can optionally be left out. The panel gets the count of distinct place and supply-type
 * pairs, plus the advance and tax column totals as whole-number strings.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using EvviTo.API;
using System.ComponentModel.DataAnnotations;

namespace EvviTo.Core
{
    public static partial class GSTR1Tools
    {
        /// <summary>
        /// If IncludeRejectedDeletedRecord is false, rows whose ActionFlag is exactly "R" or "D"
        /// are skipped, while rows with a null or any other flag are kept. A null gstr1 or
        /// TaxLiabilities gives "0" for the record count and every total, since the chain yields
        /// null and Convert.ToInt64(null) is 0.
        /// </summary>
        public static GSTRSummaryPanelModel GetAtSummary(Gstr1 gstr1, Boolean IncludeRejectedDeletedRecord = false)
        {
            GSTRSummaryPanelModel model = new GSTRSummaryPanelModel();
            model.SectionTitle = "AT - Adv. Paid";
            model.ViewMode = gstr1?.ViewMode;

            if (IncludeRejectedDeletedRecord == true)
            {

                model.NoOfSupplier = "NA";

                // Anonymous types compare by value, so Distinct merges rows sharing POS and
                // SupplyType. For example, rows ("27","INTRA"), ("27","INTRA") and ("29","INTER")
                // count as 2.
                model.NoOfRecords = gstr1?.TaxLiabilities?.Where(x => !String.IsNullOrEmpty(x.POS) || !String.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null).Select(x => new { x.POS, x.SupplyType }).Distinct()?.Count().ToString() ?? "0";

                model.TotalInvoiceNoteVoucherValue = "NA";

                // The nullable Sum ignores rows whose amount is null. Convert.ToInt64 rounds a
                // fractional total to the nearest whole number, with halves going to the even
                // neighbour, so 1234.5 becomes 1234 and 1235.5 becomes 1236.
                model.TotalTaxableValue = Convert.ToInt64(gstr1?.TaxLiabilities?.Where(x => !String.IsNullOrEmpty(x.POS) || !String.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null).Sum(t => t?.AdvanceReceivedAmt)).ToString();

                model.TotalIGST = Convert.ToInt64(gstr1?.TaxLiabilities?.Where(x => !String.IsNullOrEmpty(x.POS) || !String.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null).Sum(t => t?.IGSTAmt)).ToString();

                model.TotalCGST = Convert.ToInt64(gstr1?.TaxLiabilities?.Where(x => !String.IsNullOrEmpty(x.POS) || !String.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null).Sum(t => t?.CGSTAmt)).ToString();

                model.TotalSGST = Convert.ToInt64(gstr1?.TaxLiabilities?.Where(x => !String.IsNullOrEmpty(x.POS) || !String.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null).Sum(t => t?.SGSTAmt)).ToString();

                model.TotalCess = Convert.ToInt64(gstr1?.TaxLiabilities?.Where(x => !String.IsNullOrEmpty(x.POS) || !String.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null).Sum(t => t?.InvCessAmt)).ToString();

                // Each row's missing tax amounts count as 0 before the four are added, so one null
                // column does not drop the row's other taxes from the total.
                model.TotalTax = Convert.ToInt64(gstr1?.TaxLiabilities?.Where(x => !String.IsNullOrEmpty(x.POS) || !String.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();

            }
            else
            {

                model.NoOfSupplier = "NA";

                // The flag test is an ordinal, case-sensitive comparison, so a lowercase "r" or
                // "d" row still counts here.
                model.NoOfRecords = gstr1?.TaxLiabilities?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (!String.IsNullOrEmpty(x.POS) || !String.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null)).Select(x => new { x.POS, x.SupplyType }).Distinct()?.Count().ToString() ?? "0";

                model.TotalInvoiceNoteVoucherValue = "NA";

                model.TotalTaxableValue = Convert.ToInt64(gstr1?.TaxLiabilities?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (!String.IsNullOrEmpty(x.POS) || !String.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null)).Sum(t => t?.AdvanceReceivedAmt)).ToString();

                model.TotalIGST = Convert.ToInt64(gstr1?.TaxLiabilities?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (!String.IsNullOrEmpty(x.POS) || !String.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null)).Sum(t => t?.IGSTAmt)).ToString();

                model.TotalCGST = Convert.ToInt64(gstr1?.TaxLiabilities?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (!String.IsNullOrEmpty(x.POS) || !String.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null)).Sum(t => t?.CGSTAmt)).ToString();

                model.TotalSGST = Convert.ToInt64(gstr1?.TaxLiabilities?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (!String.IsNullOrEmpty(x.POS) || !String.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null)).Sum(t => t?.SGSTAmt)).ToString();

                model.TotalCess = Convert.ToInt64(gstr1?.TaxLiabilities?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (!String.IsNullOrEmpty(x.POS) || !String.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null)).Sum(t => t?.InvCessAmt)).ToString();

                model.TotalTax = Convert.ToInt64(gstr1?.TaxLiabilities?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (!String.IsNullOrEmpty(x.POS) || !String.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null)).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }

            return model;
        }
    }
}
