/*
 * Computes the summary panel figures for the B2BA section from gstr1.B2BAInvs, where one invoice
 * may be stored as several rows. Two switches pick one of four copies of the same calculations.
 * IncludeRejectedDeletedRecord drops or keeps rows whose ActionFlag is "R" or "D", and
 * IncludeReverseChargeRecord drops or keeps rows whose ReverseCharge is "Y". In every branch a row
 * counts only if it has a CTIN, an InvoiceValue or an InvoiceNum. Counts are distinct counts, the
 * invoice value total is taken over distinct invoices, and the tax totals are taken over every
 * row.
 */
using System;
using System.Linq;

namespace EvviTo.Core
{
    public static partial class GSTR1Tools
    {
        /// <summary>
        /// All figures come back as strings. NoOfSupplier counts distinct CTIN values, and rows
        /// without a CTIN together count as one more supplier. NoOfRecords counts distinct (CTIN,
        /// InvoiceNum, InvoiceDate, InvoiceValue, POS) keys. A null gstr1 or B2BAInvs leaves both
        /// counts null, while every total becomes 0 because Convert.ToInt64 turns a null sum into
        /// 0.
        /// </summary>
        public static GSTRSummaryPanelModel GetB2baSummary(Gstr1 gstr1, bool IncludeRejectedDeletedRecord = false, bool IncludeReverseChargeRecord = false)
        {
            // A new model is filled on each call. The method only reads gstr1 and sets no
            // PayLoadGeneratedFlag.
            GSTRSummaryPanelModel _GSTRSummaryPanelModel = new GSTRSummaryPanelModel();
            _GSTRSummaryPanelModel.SectionTitle = "B2BA";
            _GSTRSummaryPanelModel.ViewMode = gstr1?.ViewMode;

            // This branch keeps rejected and deleted rows. The presence test is != null, so an
            // empty-string CTIN or InvoiceNum still counts as present, unlike the IsNullOrEmpty
            // test in the txpd summary. The invoice value total sums InvoiceValue once per
            // distinct (CTIN, InvoiceType, InvoiceNum, InvoiceDate, InvoiceValue). An invoice of
            // 1000 stored as three rate rows therefore adds 1000, not 3000, but two separate
            // invoices with identical keys also add only once.
            if (IncludeRejectedDeletedRecord == true)
            {

                // This branch keeps reverse-charge rows and applies no ReverseCharge test.
                // Branches that drop reverse-charge rows drop only an exact "Y", so rows with a
                // null or any other ReverseCharge value stay in. The NoOfRecords key uses POS
                // while the invoice value key uses InvoiceType, so the two can group rows
                // differently.
                if (IncludeReverseChargeRecord == true)
                {
                    //No Of Supplier
                    _GSTRSummaryPanelModel.NoOfSupplier = gstr1?.B2BAInvs?.Where(x => (x.CTIN !=null || x.InvoiceValue!=null || x.InvoiceNum!=null)).Select(x => x.CTIN).Distinct().Count().ToString();
                    //No Of Records
                    _GSTRSummaryPanelModel.NoOfRecords = gstr1?.B2BAInvs?.Where(x => (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS }).Distinct().Count().ToString();
                    //Total Invoice Value
                    _GSTRSummaryPanelModel.TotalInvoiceNoteVoucherValue = (Convert.ToInt64(gstr1?.B2BAInvs?.Where(x => (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => new { x.CTIN, x.InvoiceType, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue }).Distinct().Sum(t => t.InvoiceValue))).ToString();
                    //Total Taxable Value
                    _GSTRSummaryPanelModel.TotalTaxableValue = (Convert.ToInt64(gstr1?.B2BAInvs?.Where(x => (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t.TaxableValue))).ToString();
                    //Total IGST
                    _GSTRSummaryPanelModel.TotalIGST = (Convert.ToInt64(gstr1?.B2BAInvs?.Where(x => (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.IGSTAmt ?? 0))).ToString();
                    //TotalCGST
                    _GSTRSummaryPanelModel.TotalCGST = (Convert.ToInt64(gstr1?.B2BAInvs?.Where(x => (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.CGSTAmt ?? 0))).ToString();
                    //Total SGST
                    _GSTRSummaryPanelModel.TotalSGST = (Convert.ToInt64(gstr1?.B2BAInvs?.Where(x => (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.SGSTAmt ?? 0))).ToString();
                    //Total Cess
                    _GSTRSummaryPanelModel.TotalCess = (Convert.ToInt64(gstr1?.B2BAInvs?.Where(x => (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.InvCessAmt ?? 0))).ToString();
                    //Total Tax
                    _GSTRSummaryPanelModel.TotalTax = (Convert.ToInt64(gstr1?.B2BAInvs?.Where(x => (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0)))).ToString();
                }
                else
                {
                    //No Of Supplier
                    _GSTRSummaryPanelModel.NoOfSupplier = gstr1?.B2BAInvs?.Where(x => x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => x.CTIN).Distinct().Count().ToString();
                    //No Of Records
                    _GSTRSummaryPanelModel.NoOfRecords = gstr1?.B2BAInvs?.Where(x => x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS }).Distinct().Count().ToString();
                    //Total Invoice Value
                    _GSTRSummaryPanelModel.TotalInvoiceNoteVoucherValue = (Convert.ToInt64(gstr1?.B2BAInvs?.Where(x => x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => new { x.CTIN, x.InvoiceType, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue }).Distinct().Sum(t => t.InvoiceValue))).ToString();
                    //Total Taxable Value
                    _GSTRSummaryPanelModel.TotalTaxableValue = (Convert.ToInt64(gstr1?.B2BAInvs?.Where(x => x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t.TaxableValue))).ToString();
                    //Total IGST
                    _GSTRSummaryPanelModel.TotalIGST = (Convert.ToInt64(gstr1?.B2BAInvs?.Where(x => x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.IGSTAmt ?? 0))).ToString();
                    //TotalCGST
                    _GSTRSummaryPanelModel.TotalCGST = (Convert.ToInt64(gstr1?.B2BAInvs?.Where(x => x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.CGSTAmt ?? 0))).ToString();
                    //Total SGST
                    _GSTRSummaryPanelModel.TotalSGST = (Convert.ToInt64(gstr1?.B2BAInvs?.Where(x => x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.SGSTAmt ?? 0))).ToString();
                    //Total Cess
                    _GSTRSummaryPanelModel.TotalCess = (Convert.ToInt64(gstr1?.B2BAInvs?.Where(x => x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.InvCessAmt ?? 0))).ToString();
                    //Total Tax
                    _GSTRSummaryPanelModel.TotalTax = (Convert.ToInt64(gstr1?.B2BAInvs?.Where(x => x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0)))).ToString();
                }
            }
            else if (IncludeReverseChargeRecord == true)
            {
                //No Of Supplier
                _GSTRSummaryPanelModel.NoOfSupplier = gstr1?.B2BAInvs?.Where(x => (x.ActionFlag != "R" && x.ActionFlag != "D") && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => x.CTIN).Distinct().Count().ToString();
                //No Of Records
                _GSTRSummaryPanelModel.NoOfRecords = gstr1?.B2BAInvs?.Where(x => (x.ActionFlag != "R" && x.ActionFlag != "D") && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS }).Distinct().Count().ToString();
                //Total Invoice Value
                _GSTRSummaryPanelModel.TotalInvoiceNoteVoucherValue = (Convert.ToInt64(gstr1?.B2BAInvs?.Where(x => (x.ActionFlag != "R" && x.ActionFlag != "D") && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => new { x.CTIN, x.InvoiceType, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue }).Distinct().Sum(t => t.InvoiceValue))).ToString();
                //Total Taxable Value
                _GSTRSummaryPanelModel.TotalTaxableValue = (Convert.ToInt64(gstr1?.B2BAInvs?.Where(x => (x.ActionFlag != "R" && x.ActionFlag != "D") && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t.TaxableValue))).ToString();
                //Total IGST
                _GSTRSummaryPanelModel.TotalIGST = (Convert.ToInt64(gstr1?.B2BAInvs?.Where(x => (x.ActionFlag != "R" && x.ActionFlag != "D") && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.IGSTAmt ?? 0))).ToString();
                //TotalCGST
                _GSTRSummaryPanelModel.TotalCGST = (Convert.ToInt64(gstr1?.B2BAInvs?.Where(x => (x.ActionFlag != "R" && x.ActionFlag != "D") && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.CGSTAmt ?? 0))).ToString();
                //Total SGST
                _GSTRSummaryPanelModel.TotalSGST = (Convert.ToInt64(gstr1?.B2BAInvs?.Where(x => (x.ActionFlag != "R" && x.ActionFlag != "D") && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.SGSTAmt ?? 0))).ToString();
                //Total Cess
                _GSTRSummaryPanelModel.TotalCess = (Convert.ToInt64(gstr1?.B2BAInvs?.Where(x => (x.ActionFlag != "R" && x.ActionFlag != "D") && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.InvCessAmt ?? 0))).ToString();
                //Total Tax
                _GSTRSummaryPanelModel.TotalTax = (Convert.ToInt64(gstr1?.B2BAInvs?.Where(x => (x.ActionFlag != "R" && x.ActionFlag != "D") && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0)))).ToString();
            }
            else
            {
                //No Of Supplier
                _GSTRSummaryPanelModel.NoOfSupplier = gstr1?.B2BAInvs?.Where(x => (x.ActionFlag != "R" && x.ActionFlag != "D" && x.ReverseCharge!="Y") && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => x.CTIN).Distinct().Count().ToString();
                //No Of Records
                _GSTRSummaryPanelModel.NoOfRecords = gstr1?.B2BAInvs?.Where(x => (x.ActionFlag != "R" && x.ActionFlag != "D" && x.ReverseCharge!="Y") && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS }).Distinct().Count().ToString();
                //Total Invoice Value
                _GSTRSummaryPanelModel.TotalInvoiceNoteVoucherValue = (Convert.ToInt64(gstr1?.B2BAInvs?.Where(x => (x.ActionFlag != "R" && x.ActionFlag != "D" && x.ReverseCharge!="Y") && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => new { x.CTIN, x.InvoiceType, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue }).Distinct().Sum(t => t.InvoiceValue))).ToString();
                //Total Taxable Value
                _GSTRSummaryPanelModel.TotalTaxableValue = (Convert.ToInt64(gstr1?.B2BAInvs?.Where(x => (x.ActionFlag != "R" && x.ActionFlag != "D" && x.ReverseCharge!="Y") && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t.TaxableValue))).ToString();
                //Total IGST
                _GSTRSummaryPanelModel.TotalIGST = (Convert.ToInt64(gstr1?.B2BAInvs?.Where(x => (x.ActionFlag != "R" && x.ActionFlag != "D" && x.ReverseCharge!="Y") && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.IGSTAmt ?? 0))).ToString();
                //TotalCGST
                _GSTRSummaryPanelModel.TotalCGST = (Convert.ToInt64(gstr1?.B2BAInvs?.Where(x => (x.ActionFlag != "R" && x.ActionFlag != "D" && x.ReverseCharge!="Y") && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.CGSTAmt ?? 0))).ToString();
                //Total SGST
                _GSTRSummaryPanelModel.TotalSGST = (Convert.ToInt64(gstr1?.B2BAInvs?.Where(x => (x.ActionFlag != "R" && x.ActionFlag != "D" && x.ReverseCharge!="Y") && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.SGSTAmt ?? 0))).ToString();
                //Total Cess
                _GSTRSummaryPanelModel.TotalCess = (Convert.ToInt64(gstr1?.B2BAInvs?.Where(x => (x.ActionFlag != "R" && x.ActionFlag != "D" && x.ReverseCharge!="Y") && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.InvCessAmt ?? 0))).ToString();
                //Total Tax
                _GSTRSummaryPanelModel.TotalTax = (Convert.ToInt64(gstr1?.B2BAInvs?.Where(x => (x.ActionFlag != "R" && x.ActionFlag != "D" && x.ReverseCharge!="Y") && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0)))).ToString();
            }

            // Every total is rounded once to a whole number with halves to even, so 2.5 becomes 2.
            // TotalTax adds the four taxes per row, counting nulls as 0, before rounding. It can
            // therefore differ from the sum of the separately rounded TotalIGST, TotalCGST,
            // TotalSGST and TotalCess: IGST 0.5 and CGST 0.5 each round to 0, while TotalTax is 1.
            return _GSTRSummaryPanelModel;
        }
    }
}
