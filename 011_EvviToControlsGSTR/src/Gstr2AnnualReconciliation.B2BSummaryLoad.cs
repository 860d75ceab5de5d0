/*
 * Builds the B2B annual reconciliation summary as up to ten ReconciliationSmryModel rows, one Auto
 * Filled Data row and one Saved Data row for each of five groups: matched invoices, mismatched
 * invoices, invoices not in saved data, invoices not in the GST auto fill, and totals. The group
 * rows are aggregated from the lists B2BMatchData, B2BMismatchData, B2BNotInSavedData and
 * B2BNotInGSTAutoFillData, and in one branch from DataSourceSavedDataB2B. These lists are read as
 * they stand, and a null list yields a row of zeros. Each group row counts distinct invoice
 * headers and sums line amounts rounded to two decimals. The Total rows are then derived from the
 * rows already in the collection, and any exception is logged.
 */
using Syncfusion.XlsIO;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.Gstr2;

namespace EvviTo.Controls.GSTR
{
    public partial class Gstr2AnnualReconciliation : ApiUCBase
    {
        #region Load Gstr 2B Annual Reconciliation Summary

        /// <summary>
        /// Rows are added in a fixed order, Matched, Mismatch, Not in Saved Data, Not in GST Auto
        /// Fill, Total, each as an Auto Filled Data row followed by a Saved Data row. The ViewMode
        /// filters use exact, case-sensitive string equality, so the literals here must match the
        /// values stored in the source lists character for character.
        /// </summary>
        private async Task LoadB2BReconciliationSummary()
        {
            try
            {
                // Awaiting the delay hands control back to the caller before any work is done.
                // Because ConfigureAwait is not used, a call from the UI thread resumes there.
                // That matters because the code below reads a WPF CheckBox, which must be accessed
                // from its own dispatcher thread.
                await Task.Delay(10);
                // A fresh collection is assigned on every call rather than clearing the old one,
                // so repeated loads never append to earlier rows. Each later Add raises the
                // collection's change notification, so a bound grid can see rows arrive one at a
                // time.
                B2bReconciliationSummary = new ObservableCollection<ReconciliationSmryModel>();
                ReconciliationSmryModel Recdic = new ReconciliationSmryModel();
                // IsChecked is a nullable bool, and .Value throws when the box is in the
                // indeterminate state. That exception lands in the catch below and leaves the new
                // collection empty. Checked or not, the branch only decides how the two Matched
                // rows are built; all later rows are the same either way.
                if (!chkMatchWithoutInvNo.IsChecked.Value)
                {
                    //Matched Auto Fill Invoices
                    Recdic = new ReconciliationSmryModel();
                    // Flag is "0" on the Auto Filled Data rows and "1" on the Saved Data rows
                    // throughout this branch and in every group after the Matched pair.
                    Recdic.Flag = "0";
                    Recdic.RecType = "Matched Invoices";
                    Recdic.ViewMode = "Auto Filled Data";
                    // The Where keeps a row when any one of CTIN, InvoiceValue or InvoiceNum is
                    // set, so fully blank rows drop out. The anonymous-type projection compares
                    // all six fields by value, so rows that repeat one invoice header count once.
                    // For example, three rows where two share the same CTIN, number, date, value,
                    // POS and type give a RecCount of 2.
                    Recdic.RecCount = B2BMatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType })?.Distinct()?.Count() ?? 0;
                    // InvoiceValue is summed over the same distinct headers, so an invoice spread
                    // over several rows adds its value once. Two rows of one invoice, each
                    // carrying InvoiceValue 1180, contribute 1180, not 2360. Math.Round with no
                    // mode rounds midpoints to even, so 0.125 becomes 0.12.
                    Recdic.InvoiceValue = Math.Round(B2BMatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType })?.Distinct()?.Sum(x => x.InvoiceValue) ?? 0, 2);
                    // Taxable value and the tax amounts below are summed over every filtered row
                    // without de-duplication, because each row carries its own share. Continuing
                    // the example, rows with TaxableValue 500 and 500 give 1000, while
                    // InvoiceValue stays 1180.
                    Recdic.TaxableValue = Math.Round(B2BMatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(x => x.TaxableValue) ?? 0, 2);
                    Recdic.Igst = Math.Round(B2BMatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(x => x.IGSTAmt) ?? 0, 2);
                    Recdic.Cgst = Math.Round(B2BMatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(x => x.CGSTAmt) ?? 0, 2);
                    Recdic.Sgst = Math.Round(B2BMatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(x => x.SGSTAmt) ?? 0, 2);
                    Recdic.Cess = Math.Round(B2BMatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(x => x.InvCessAmt) ?? 0, 2);
                    // TotalTax adds the four already-rounded components and rounds again, so it
                    // always equals the sum of the displayed columns. For example, Igst 18.00,
                    // Cgst 0, Sgst 0 and Cess 1.50 give 19.50.
                    Recdic.TotalTax = Math.Round(Recdic.Igst + Recdic.Cgst + Recdic.Sgst + Recdic.Cess, 2);
                    B2bReconciliationSummary.Add(Recdic);

                    //Matched Saved Data Invoices
                    Recdic = new ReconciliationSmryModel();
                    Recdic.Flag = "1";
                    Recdic.RecType = "Matched Invoices";
                    Recdic.ViewMode = "Saved Data";
                    // The Saved Data side of the matched group comes from the same B2BMatchData
                    // list, split only by ViewMode.
                    Recdic.RecCount = B2BMatchData?.Where(x => x.ViewMode == "Saved Data" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType })?.Distinct()?.Count() ?? 0;
                    Recdic.InvoiceValue = Math.Round(B2BMatchData?.Where(x => x.ViewMode == "Saved Data" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType })?.Distinct()?.Sum(x => x.InvoiceValue) ?? 0, 2);
                    Recdic.TaxableValue = Math.Round(B2BMatchData?.Where(x => x.ViewMode == "Saved Data" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(x => x.TaxableValue) ?? 0, 2);
                    Recdic.Igst = Math.Round(B2BMatchData?.Where(x => x.ViewMode == "Saved Data" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(x => x.IGSTAmt) ?? 0, 2);
                    Recdic.Cgst = Math.Round(B2BMatchData?.Where(x => x.ViewMode == "Saved Data" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(x => x.CGSTAmt) ?? 0, 2);
                    Recdic.Sgst = Math.Round(B2BMatchData?.Where(x => x.ViewMode == "Saved Data" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(x => x.SGSTAmt) ?? 0, 2);
                    Recdic.Cess = Math.Round(B2BMatchData?.Where(x => x.ViewMode == "Saved Data" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(x => x.InvCessAmt) ?? 0, 2);
                    Recdic.TotalTax = Math.Round(Recdic.Igst + Recdic.Cgst + Recdic.Sgst + Recdic.Cess, 2);
                    B2bReconciliationSummary.Add(Recdic);
                }
                else
                {
                    //Matched Auto Fill Invoices
                    Recdic = new ReconciliationSmryModel();
                    // In this branch the matched Auto Filled Data row carries Flag "1", and its
                    // figures are still computed from B2BMatchData exactly as in the other branch.
                    Recdic.Flag = "1";
                    Recdic.RecType = "Matched Invoices";
                    Recdic.ViewMode = "Auto Filled Data";
                    Recdic.RecCount = B2BMatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType })?.Distinct()?.Count() ?? 0;
                    Recdic.InvoiceValue = Math.Round(B2BMatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType })?.Distinct()?.Sum(x => x.InvoiceValue) ?? 0, 2);
                    Recdic.TaxableValue = Math.Round(B2BMatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(x => x.TaxableValue) ?? 0, 2);
                    Recdic.Igst = Math.Round(B2BMatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(x => x.IGSTAmt) ?? 0, 2);
                    Recdic.Cgst = Math.Round(B2BMatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(x => x.CGSTAmt) ?? 0, 2);
                    Recdic.Sgst = Math.Round(B2BMatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(x => x.SGSTAmt) ?? 0, 2);
                    Recdic.Cess = Math.Round(B2BMatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(x => x.InvCessAmt) ?? 0, 2);
                    Recdic.TotalTax = Math.Round(Recdic.Igst + Recdic.Cgst + Recdic.Sgst + Recdic.Cess, 2);
                    B2bReconciliationSummary.Add(Recdic);

                    //Matched Saved Data Invoices
                    Recdic = new ReconciliationSmryModel();
                    Recdic.Flag = "1";
                    Recdic.RecType = "Matched Invoices";
                    Recdic.ViewMode = "Saved Data";
                    // Here the matched Saved Data figures come from DataSourceSavedDataB2B
                    // instead, taking only rows whose ReconcilationFlag is 1. The same blank-row
                    // filter, distinct-header count and per-row tax sums apply as elsewhere.
                    Recdic.RecCount = DataSourceSavedDataB2B?.Where(x => x.ReconcilationFlag == 1 && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType })?.Distinct()?.Count() ?? 0;
                    Recdic.InvoiceValue = Math.Round(DataSourceSavedDataB2B?.Where(x => x.ReconcilationFlag == 1 && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType })?.Distinct()?.Sum(x => x.InvoiceValue) ?? 0, 2);
                    Recdic.TaxableValue = Math.Round(DataSourceSavedDataB2B?.Where(x => x.ReconcilationFlag == 1 && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(x => x.TaxableValue) ?? 0, 2);
                    Recdic.Igst = Math.Round(DataSourceSavedDataB2B?.Where(x => x.ReconcilationFlag == 1 && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(x => x.IGSTAmt) ?? 0, 2);
                    Recdic.Cgst = Math.Round(DataSourceSavedDataB2B?.Where(x => x.ReconcilationFlag == 1 && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(x => x.CGSTAmt) ?? 0, 2);
                    Recdic.Sgst = Math.Round(DataSourceSavedDataB2B?.Where(x => x.ReconcilationFlag == 1 && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(x => x.SGSTAmt) ?? 0, 2);
                    Recdic.Cess = Math.Round(DataSourceSavedDataB2B?.Where(x => x.ReconcilationFlag == 1 && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(x => x.InvCessAmt) ?? 0, 2);
                    Recdic.TotalTax = Math.Round(Recdic.Igst + Recdic.Cgst + Recdic.Sgst + Recdic.Cess, 2);
                    B2bReconciliationSummary.Add(Recdic);

                }

                //Mismatch Auto Fill Invoices
                Recdic = new ReconciliationSmryModel();
                Recdic.RecType = "Mismatch Invoices";
                Recdic.Flag = "0";
                Recdic.ViewMode = "Auto Filled Data";
                // The mismatch pair applies the same rules to B2BMismatchData, split by ViewMode,
                // so one list feeds both sides of this group.
                Recdic.RecCount = B2BMismatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType })?.Distinct()?.Count() ?? 0;
                Recdic.InvoiceValue = Math.Round(B2BMismatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType })?.Distinct()?.Sum(x => x.InvoiceValue) ?? 0, 2);
                Recdic.TaxableValue = Math.Round(B2BMismatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(x => x.TaxableValue) ?? 0, 2);
                Recdic.Igst = Math.Round(B2BMismatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(x => x.IGSTAmt) ?? 0, 2);
                Recdic.Cgst = Math.Round(B2BMismatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(x => x.CGSTAmt) ?? 0, 2);
                Recdic.Sgst = Math.Round(B2BMismatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(x => x.SGSTAmt) ?? 0, 2);
                Recdic.Cess = Math.Round(B2BMismatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(x => x.InvCessAmt) ?? 0, 2);
                Recdic.TotalTax = Math.Round(Recdic.Igst + Recdic.Cgst + Recdic.Sgst + Recdic.Cess, 2);
                B2bReconciliationSummary.Add(Recdic);

                //Mismatch Saved Data Invoices
                Recdic = new ReconciliationSmryModel();
                Recdic.RecType = "Mismatch Invoices";
                Recdic.Flag = "1";
                Recdic.ViewMode = "Saved Data";
                // Saved Data rows of the mismatch list are aggregated the same way. An invoice
                // present on both sides therefore contributes to both rows.
                Recdic.RecCount = B2BMismatchData?.Where(x => x.ViewMode == "Saved Data" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType })?.Distinct()?.Count() ?? 0;
                Recdic.InvoiceValue = Math.Round(B2BMismatchData?.Where(x => x.ViewMode == "Saved Data" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType })?.Distinct()?.Sum(x => x.InvoiceValue) ?? 0, 2);
                Recdic.TaxableValue = Math.Round(B2BMismatchData?.Where(x => x.ViewMode == "Saved Data" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(x => x.TaxableValue) ?? 0, 2);
                Recdic.Igst = Math.Round(B2BMismatchData?.Where(x => x.ViewMode == "Saved Data" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(x => x.IGSTAmt) ?? 0, 2);
                Recdic.Cgst = Math.Round(B2BMismatchData?.Where(x => x.ViewMode == "Saved Data" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(x => x.CGSTAmt) ?? 0, 2);
                Recdic.Sgst = Math.Round(B2BMismatchData?.Where(x => x.ViewMode == "Saved Data" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(x => x.SGSTAmt) ?? 0, 2);
                Recdic.Cess = Math.Round(B2BMismatchData?.Where(x => x.ViewMode == "Saved Data" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(x => x.InvCessAmt) ?? 0, 2);
                Recdic.TotalTax = Math.Round(Recdic.Igst + Recdic.Cgst + Recdic.Sgst + Recdic.Cess, 2);
                B2bReconciliationSummary.Add(Recdic);


                //Auto Fill Data Invoices Not in Saved Data
                Recdic = new ReconciliationSmryModel();
                Recdic.RecType = "Not in Saved Data (Purchase Register)";
                Recdic.Flag = "0";
                Recdic.ViewMode = "Auto Filled Data";
                // This group has no ViewMode filter: every non-blank row in B2BNotInSavedData
                // counts on the Auto Filled Data side, whatever ViewMode it carries.
                Recdic.RecCount = B2BNotInSavedData?.Where(x => (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType })?.Distinct()?.Count() ?? 0;
                Recdic.InvoiceValue = Math.Round(B2BNotInSavedData?.Where(x => (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType })?.Distinct()?.Sum(x => x.InvoiceValue) ?? 0, 2);
                Recdic.TaxableValue = Math.Round(B2BNotInSavedData?.Where(x => (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(x => x.TaxableValue) ?? 0, 2);
                Recdic.Igst = Math.Round(B2BNotInSavedData?.Where(x => (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(x => x.IGSTAmt) ?? 0, 2);
                Recdic.Cgst = Math.Round(B2BNotInSavedData?.Where(x => (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(x => x.CGSTAmt) ?? 0, 2);
                Recdic.Sgst = Math.Round(B2BNotInSavedData?.Where(x => (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(x => x.SGSTAmt) ?? 0, 2);
                Recdic.Cess = Math.Round(B2BNotInSavedData?.Where(x => (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(x => x.InvCessAmt) ?? 0, 2);
                Recdic.TotalTax = Math.Round(Recdic.Igst + Recdic.Cgst + Recdic.Sgst + Recdic.Cess, 2);
                B2bReconciliationSummary.Add(Recdic);

                // The Saved Data row for this group is all zeros by construction, since these
                // invoices exist only on the auto fill side. It is still added so the group
                // appears as a pair like the others.
                Recdic = new ReconciliationSmryModel();
                Recdic.RecType = "Not in Saved Data (Purchase Register)";
                Recdic.Flag = "1";
                Recdic.ViewMode = "Saved Data";
                // Setting the zeros explicitly keeps this row from depending on the model's
                // default values.
                Recdic.RecCount = 0;
                Recdic.InvoiceValue = 0;
                Recdic.TaxableValue = 0;
                Recdic.Igst = 0;
                Recdic.Cgst = 0;
                Recdic.Sgst = 0;
                Recdic.Cess = 0;
                Recdic.TotalTax = 0;
                B2bReconciliationSummary.Add(Recdic);


                //Saved Data Invoices Not in Auto Fill Data
                Recdic = new ReconciliationSmryModel();
                // The Not in GST Auto Fill group mirrors the previous one: its Auto Filled Data
                // side is a fixed zero row.
                Recdic.RecType = "Not in GST Auto Fill";
                Recdic.Flag = "0";
                Recdic.ViewMode = "Auto Filled Data";
                // The zero row contributes nothing to the Auto Filled Data total computed below.
                Recdic.RecCount = 0;
                Recdic.InvoiceValue = 0;
                Recdic.TaxableValue = 0;
                Recdic.Igst = 0;
                Recdic.Cgst = 0;
                Recdic.Sgst = 0;
                Recdic.Cess = 0;
                Recdic.TotalTax = 0;
                B2bReconciliationSummary.Add(Recdic);

                Recdic = new ReconciliationSmryModel();
                Recdic.RecType = "Not in GST Auto Fill";
                Recdic.Flag = "1";
                Recdic.ViewMode = "Saved Data";
                // Every non-blank row in B2BNotInGSTAutoFillData counts on the Saved Data side,
                // again with no ViewMode filter.
                Recdic.RecCount = B2BNotInGSTAutoFillData?.Where(x => (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType })?.Distinct()?.Count() ?? 0;
                Recdic.InvoiceValue = Math.Round(B2BNotInGSTAutoFillData?.Where(x => (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType })?.Distinct()?.Sum(x => x.InvoiceValue) ?? 0, 2);
                Recdic.TaxableValue = Math.Round(B2BNotInGSTAutoFillData?.Where(x => (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(x => x.TaxableValue) ?? 0, 2);
                Recdic.Igst = Math.Round(B2BNotInGSTAutoFillData?.Where(x => (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(x => x.IGSTAmt) ?? 0, 2);
                Recdic.Cgst = Math.Round(B2BNotInGSTAutoFillData?.Where(x => (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(x => x.CGSTAmt) ?? 0, 2);
                Recdic.Sgst = Math.Round(B2BNotInGSTAutoFillData?.Where(x => (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(x => x.SGSTAmt) ?? 0, 2);
                Recdic.Cess = Math.Round(B2BNotInGSTAutoFillData?.Where(x => (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(x => x.InvCessAmt) ?? 0, 2);
                Recdic.TotalTax = Math.Round(Recdic.Igst + Recdic.Cgst + Recdic.Sgst + Recdic.Cess, 2);
                B2bReconciliationSummary.Add(Recdic);

                //Total Auto Fill Invoices
                Recdic = new ReconciliationSmryModel();
                // The Total rows must be added after every group row, because they are computed by
                // reading the collection itself. A group row added after them would be missing
                // from the totals.
                Recdic.RecType = "Total";
                Recdic.Flag = "0";
                Recdic.ViewMode = "Auto Filled Data";
                // RecCount sums the per-group distinct counts rather than re-counting invoices.
                // For example, Auto Filled Data counts of 4, 2, 3 and 0 give a total of 9, even if
                // one header were to appear in two groups.
                Recdic.RecCount = B2bReconciliationSummary?.Where(x => x.ViewMode == "Auto Filled Data")?.Sum(x => x.RecCount) ?? 0;
                // The Auto Filled Data totals are sums of already-rounded group values and are not
                // passed through Math.Round again, unlike the Saved Data totals below.
                Recdic.InvoiceValue = B2bReconciliationSummary?.Where(x => x.ViewMode == "Auto Filled Data")?.Sum(x => x.InvoiceValue) ?? 0;
                Recdic.TaxableValue = B2bReconciliationSummary?.Where(x => x.ViewMode == "Auto Filled Data")?.Sum(x => x.TaxableValue) ?? 0;
                Recdic.Igst = B2bReconciliationSummary?.Where(x => x.ViewMode == "Auto Filled Data")?.Sum(x => x.Igst) ?? 0;
                Recdic.Cgst = B2bReconciliationSummary?.Where(x => x.ViewMode == "Auto Filled Data")?.Sum(x => x.Cgst) ?? 0;
                Recdic.Sgst = B2bReconciliationSummary?.Where(x => x.ViewMode == "Auto Filled Data")?.Sum(x => x.Sgst) ?? 0;
                Recdic.Cess = B2bReconciliationSummary?.Where(x => x.ViewMode == "Auto Filled Data")?.Sum(x => x.Cess) ?? 0;
                // As with the group rows, TotalTax is rebuilt from the four total components
                // rather than summed from the groups' TotalTax values.
                Recdic.TotalTax = Math.Round(Recdic.Igst + Recdic.Cgst + Recdic.Sgst + Recdic.Cess, 2);
                B2bReconciliationSummary.Add(Recdic);

                //Total Saved Data Invoices
                Recdic = new ReconciliationSmryModel();
                // The Saved Data total is added after the Auto Filled Data total, but the ViewMode
                // filter keeps that earlier Total row out of these sums.
                Recdic.RecType = "Total";
                Recdic.Flag = "1";
                Recdic.ViewMode = "Saved Data";
                // Only the five Saved Data group rows are summed here. For example, counts of 5,
                // 1, 0 and 2 plus the zero placeholder give 8.
                Recdic.RecCount = B2bReconciliationSummary?.Where(x => x.ViewMode == "Saved Data")?.Sum(x => x.RecCount) ?? 0;
                // Each Saved Data total is rounded to two decimals again after summing, so any
                // residue from adding rounded values is trimmed.
                Recdic.InvoiceValue = Math.Round(B2bReconciliationSummary?.Where(x => x.ViewMode == "Saved Data")?.Sum(x => x.InvoiceValue) ?? 0, 2);
                Recdic.TaxableValue = Math.Round(B2bReconciliationSummary?.Where(x => x.ViewMode == "Saved Data")?.Sum(x => x.TaxableValue) ?? 0, 2);
                Recdic.Igst = Math.Round(B2bReconciliationSummary?.Where(x => x.ViewMode == "Saved Data")?.Sum(x => x.Igst) ?? 0, 2);
                Recdic.Cgst = Math.Round(B2bReconciliationSummary?.Where(x => x.ViewMode == "Saved Data")?.Sum(x => x.Cgst) ?? 0, 2);
                Recdic.Sgst = Math.Round(B2bReconciliationSummary?.Where(x => x.ViewMode == "Saved Data")?.Sum(x => x.Sgst) ?? 0, 2);
                Recdic.Cess = Math.Round(B2bReconciliationSummary?.Where(x => x.ViewMode == "Saved Data")?.Sum(x => x.Cess) ?? 0, 2);
                Recdic.TotalTax = Math.Round(Recdic.Igst + Recdic.Cgst + Recdic.Sgst + Recdic.Cess, 2);
                // This is the last of the ten rows when no exception occurs.
                B2bReconciliationSummary.Add(Recdic);
            }
            catch (Exception ex)
            {
                // Errors are only logged, not rethrown, so the caller's await completes normally.
                // B2bReconciliationSummary then holds whatever rows were added before the failure,
                // possibly without the Total rows.
                Logger.Error(ex);
            }
        }
        #endregion
    }
}
