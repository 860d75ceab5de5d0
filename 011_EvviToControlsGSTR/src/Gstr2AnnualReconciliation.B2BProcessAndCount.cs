/*
 * Builds the B2B reconciliation views from two shared sources: the saved purchase-register rows in
 * DataSourceSavedDataB2B and the GST auto-fill rows in DataSourceAutoFillB2B. The
 * ReconcilationFlag on each row decides its group: 1 and 3 are kept out of the saved-only
 * comparison, 3 marks auto-fill-only rows, and 2 picks the CTINs to examine for mismatches.
 * Field-level mismatch flags are written straight onto the shared auto-fill row objects. The
 * awaited ProceccB2BMatchData call must finish before the counts, because the match count reads
 * B2BMatchData, which this method never assigns.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.Data;
using Syncfusion.Windows.Tools.Controls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Core;
using static EvviTo.Core.Gstr1;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for Gstr2AnnualReconciliation.xaml
    /// </summary>
    public partial class Gstr2AnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// Sorts B2B invoices into four groups: saved-only, matched, auto-fill-only and mismatched.
        /// It then writes the distinct invoice count of each group into its tab header. Unlike the
        /// saved-data guard, DataSourceAutoFillB2B is read here with a null-conditional access.
        /// </summary>
        private async System.Threading.Tasks.Task ProcessB2BDataAndCount()
        {
            #region SavedDataAndAutofillData
            // When the saved source is null, B2BNotInGSTAutoFillData is not reassigned and keeps
            // whatever it held before.
            if (DataSourceSavedDataB2B != null)
            {
                ProgressPanel.progressText = "Getting B2B Records Not in GST Auto Fill...";
                // Each short awaited delay returns control after the progress text changes, so the
                // text can be shown before the next stage runs.
                await System.Threading.Tasks.Task.Delay(20);
                // Auto-fill rows flagged 3 are left out of the candidates, so they never count as
                // a counterpart for a saved row. If the auto-fill source is null this stays null
                // and the next block is skipped.
                List<EvviTo.Core.Gstr2.B2BInv> B2BAutoFillDataToCheck = DataSourceAutoFillB2B?.Where(rd => rd.ReconcilationFlag != 3).ToList();
                if (B2BAutoFillDataToCheck != null)
                {
                    // A saved row is kept unless it is flagged 1 or some candidate has the same
                    // invoice number, CTIN and invoice type. Number and CTIN are compared trimmed
                    // and upper-cased, so " inv-7 " matches "INV-7". Two null values also count as
                    // equal.
                    B2BNotInGSTAutoFillData = new ObservableCollection<EvviTo.Core.Gstr2.B2BInv>(DataSourceSavedDataB2B.Where(pr => pr.ReconcilationFlag != 1 && !B2BAutoFillDataToCheck.Any(rd => rd.InvoiceNum?.ToString().Trim().ToUpper() == pr.InvoiceNum?.ToString().Trim().ToUpper() && rd.CTIN?.ToString().Trim().ToUpper() == pr.CTIN?.ToString().Trim().ToUpper() && rd.InvoiceType == pr.InvoiceType)).ToList());
                }
            }

            if (DataSourceAutoFillB2B != null)
            {
                ProgressPanel.progressText = "Getting B2B Match Records...";
                await System.Threading.Tasks.Task.Delay(20);
                await ProceccB2BMatchData();

                ProgressPanel.progressText = "Getting B2B Not in Saved Data Records...";
                await System.Threading.Tasks.Task.Delay(20);
                // These rows form the auto-fill-only group, and the selection relies on flag 3
                // alone.
                B2BNotInSavedData = new ObservableCollection<EvviTo.Core.Gstr2.B2BInv>(DataSourceAutoFillB2B.Where(x => x.ReconcilationFlag == 3));

                ProgressPanel.progressText = "Getting B2B Mismatch Records...";
                await System.Threading.Tasks.Task.Delay(20);

                // The collection is rebuilt on every run, so rows from an earlier run are not
                // carried over.
                B2BMismatchData = new ObservableCollection<EvviTo.Core.Gstr2.B2BInv>();

                // The anonymous type gives value equality, so Distinct reduces this to one entry
                // per CTIN. Empty or null CTINs are dropped.
                var listofctin = DataSourceAutoFillB2B.Where(x => x.ReconcilationFlag == 2 && !string.IsNullOrEmpty(x.CTIN)).Select(x => new { x.CTIN }).Distinct().OrderBy(x => x.CTIN).ToList();
                if (listofctin != null)
                {
                    foreach (var ctin in listofctin)
                    {
                        // All auto-fill rows of the CTIN are read here, whatever their flag, so
                        // every invoice of a CTIN that has a flag-2 row gets examined. Unlike the
                        // saved-only check, CTIN and invoice number are compared exactly, with no
                        // trimming or case folding.
                        var listofinvnum = DataSourceAutoFillB2B.Where(x => x.CTIN == ctin.CTIN).Select(x => new { x.InvoiceNum }).Distinct().OrderBy(x => x.InvoiceNum).ToList();
                        if (listofinvnum != null)
                        {
                            foreach (var inv in listofinvnum)
                            {
                                // One row per tax rate of the invoice, in ascending rate order, so
                                // the grid lists the rates of an invoice together.
                                var listofrates = DataSourceAutoFillB2B.Where(x => x.CTIN == ctin.CTIN && x.InvoiceNum == inv.InvoiceNum).ToList().OrderBy(x => x.Rate).ToList();
                                if (listofrates != null)
                                {
                                    foreach (var rt in listofrates)
                                    {
                                        // The saved counterpart is the first saved row with the
                                        // same exact CTIN, invoice number and rate. If the saved
                                        // source is null this is null, and every field is flagged.
                                        var matchdata = DataSourceSavedDataB2B?.FirstOrDefault(x => x.CTIN == ctin.CTIN && x.InvoiceNum == inv.InvoiceNum && x.Rate == rt.Rate);
                                        // All flags are cleared first, so values left on these
                                        // shared row objects by an earlier run cannot survive.
                                        rt.CGSTAmtMismatchFlag = 0;
                                        rt.CTINMismatchFlag = 0;
                                        rt.IGSTAmtMismatchFlag = 0;
                                        rt.InvCessAmtMismatchFlag = 0;
                                        rt.InvoiceDateMismatchFlag = 0;
                                        rt.InvoiceNumMismatchFlag = 0;
                                        rt.InvoiceTypeMismatchFlag = 0;
                                        rt.InvoiceValueMismatchFlag = 0;
                                        rt.POSMismatchFlag = 0;
                                        rt.RateMismatchFlag = 0;
                                        rt.ReverseChargeMismatchFlag = 0;
                                        rt.SGSTAmtMismatchFlag = 0;
                                        rt.TaxableValueMismatchFlag = 0;
                                        // With no saved row at that rate, the whole auto-fill row
                                        // is flagged as differing.
                                        if (matchdata == null)
                                        {
                                            rt.CGSTAmtMismatchFlag = 2;
                                            rt.CTINMismatchFlag = 2;
                                            rt.IGSTAmtMismatchFlag = 2;
                                            rt.InvCessAmtMismatchFlag = 2;
                                            rt.InvoiceDateMismatchFlag = 2;
                                            rt.InvoiceNumMismatchFlag = 2;
                                            rt.InvoiceTypeMismatchFlag = 2;
                                            rt.InvoiceValueMismatchFlag = 2;
                                            rt.POSMismatchFlag = 2;
                                            rt.RateMismatchFlag = 2;
                                            rt.ReverseChargeMismatchFlag = 2;
                                            rt.SGSTAmtMismatchFlag = 2;
                                            rt.TaxableValueMismatchFlag = 2;
                                        }
                                        else
                                        {
                                            // Each field is compared on its own, so a row can
                                            // differ in several fields. CTIN, invoice number and
                                            // rate were already required to match by the lookup,
                                            // so their checks cannot raise a flag in this branch.
                                            if (rt.CGSTAmt != matchdata.CGSTAmt)
                                            {
                                                rt.CGSTAmtMismatchFlag = 2;
                                            }
                                            if (rt.CTIN.ToString().Trim().ToUpper() != matchdata.CTIN.ToString().Trim().ToUpper())
                                            {
                                                rt.CTINMismatchFlag = 2;
                                            }
                                            if (rt.IGSTAmt != matchdata.IGSTAmt)
                                            {
                                                rt.IGSTAmtMismatchFlag = 2;
                                            }
                                            if (rt.InvCessAmt != matchdata.InvCessAmt)
                                            {
                                                rt.InvCessAmtMismatchFlag = 2;
                                            }
                                            if (rt.InvoiceDate != matchdata.InvoiceDate)
                                            {
                                                rt.InvoiceDateMismatchFlag = 2;
                                            }
                                            if (rt.InvoiceNum?.ToString().Trim().ToUpper() != matchdata.InvoiceNum?.ToString().Trim().ToUpper())
                                            {
                                                rt.InvoiceNumMismatchFlag = 2;
                                            }
                                            if (rt.InvoiceType != matchdata.InvoiceType)
                                            {
                                                rt.InvoiceTypeMismatchFlag = 2;
                                            }
                                            if (rt.InvoiceValue != matchdata.InvoiceValue)
                                            {
                                                rt.InvoiceValueMismatchFlag = 2;
                                            }
                                            if (rt.POS != matchdata.POS)
                                            {
                                                rt.POSMismatchFlag = 2;
                                            }
                                            if (rt.Rate != matchdata.Rate)
                                            {
                                                rt.RateMismatchFlag = 2;
                                            }
                                            if (rt.ReverseCharge != matchdata.ReverseCharge)
                                            {
                                                rt.ReverseChargeMismatchFlag = 2;
                                            }
                                            if (rt.SGSTAmt != matchdata.SGSTAmt)
                                            {
                                                rt.SGSTAmtMismatchFlag = 2;
                                            }
                                            if (rt.TaxableValue != matchdata.TaxableValue)
                                            {
                                                rt.TaxableValueMismatchFlag = 2;
                                            }
                                        }
                                        // Every auto-fill rate row of the invoice is added,
                                        // including rows whose flags all stayed 0.
                                        B2BMismatchData.Add(rt);
                                    }
                                }

                                // Saved rows for the same CTIN and invoice are appended right
                                // after its auto-fill rows, at every rate, so the two sources sit
                                // side by side in the grid.
                                var mydataitems = DataSourceSavedDataB2B?.Where(x => x.CTIN == ctin.CTIN && x.InvoiceNum == inv.InvoiceNum).ToList().OrderBy(x => x.Rate).ToList();
                                if (mydataitems != null)
                                {
                                    foreach (var mt in mydataitems)
                                    {
                                        B2BMismatchData.Add(mt);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Only rows with ViewMode "Auto Filled Data" are counted. Rows with CTIN, invoice
            // value and invoice number all null are skipped. Distinct over the six invoice-level
            // fields counts each invoice once across its rates: one invoice with rows at rates 5
            // and 18 counts as 1. A null collection gives 0.
            var b2bmatchcount = B2BMatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType }).Distinct().Count() ?? 0;
            // Uses the same invoice-level count as the match tab, so the saved rows added to the
            // mismatch list are left out only if their ViewMode differs.
            var b2bmismatchcount = B2BMismatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType }).Distinct().Count() ?? 0;
            // No ViewMode filter applies to the two single-source groups, so every non-blank row
            // takes part in the distinct count.
            var b2bgstmissingcount = B2BNotInGSTAutoFillData?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType }).Distinct().Count() ?? 0;
            var b2bopbookmissingcount = B2BNotInSavedData?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType }).Distinct().Count() ?? 0;

            // The counts appear inside the tab headers, and all four headers are reset on every
            // run, even when a source was null and its count fell to 0.
            TabB2bMatchRecord.Header = string.Format("Match Invoices({0})", b2bmatchcount);
            TabB2bMismatchRecord.Header = string.Format("Mismatch Invoices({0})", b2bmismatchcount);
            TabB2bNotInSavedData.Header = string.Format("Not in Saved Data [Purchase Register]({0})", b2bopbookmissingcount);
            TabB2bNotInGSTN.Header = string.Format("Not in GST Auto Fill [Missing Invoices]({0})", b2bgstmissingcount);
            #endregion
        }
    }
}
