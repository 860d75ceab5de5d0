/*
 * Loads one taxpayer's GSTR-2 records from two databases, auto-filled data and saved purchase
 * register data, and prepares their B2B invoices and credit/debit notes for reconciliation. For
 * each side it builds a list of MMyyyy filing periods (the whole financial year or a chosen month
 * range) and queries dbGstr2 by ClientId, ViewMode and period. It then flattens each header's
 * child records into four shared DataSource collections. On the way it copies the header's period
 * and view mode onto each record, turns null text fields into empty strings, looks up a trade name
 * in the GSTIN master list, stamps a Flag and can reset ReconcilationFlag. Only for existing data
 * does it go on to compute counts, bind the grids and build the summaries, reporting progress
 * through ProgressPanel throughout.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Linq;
using System.Threading.Tasks;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.Gstr2;
using static EvviTo.Core.SharedModel;

namespace EvviTo.Controls.GSTR
{
    public partial class Gstr2AnnualReconciliation : ApiUCBase
    {
        #region "Method"
        /// <summary>
        /// IsExistingData decides whether the counts, grid bindings and summaries are rebuilt after
        /// both sides load; when false, the method only refills the four DataSource collections.
        /// ResetReconciliationFlag turns on resetting of ReconcilationFlag on every loaded record,
        /// governed by chkResetAlreadyMatchInvoice.
        /// </summary>
        private async Task LoadReconcileData(bool IsExistingData, bool ResetReconciliationFlag = false)
        {
            // The whole load runs inside this try, so a failing query, period parse or later step
            // is logged rather than thrown to the caller; records appended before the failure stay
            // in the collections.
            try
            {
                // The grids are unbound first so none of them keeps showing records from a
                // previous load while the collections below are replaced and refilled.
                sfB2bMatchInv.ItemsSource = null;
                sfB2bMisMatchInv.ItemsSource = null;
                sfB2bNotInSavedDataInv.ItemsSource = null;
                sfB2bNotInGSTAutoFillInv.ItemsSource = null;
                sfCdnMatchRecord.ItemsSource = null;
                sfCdnMismatchRecord.ItemsSource = null;
                sfCdnNotInSavedDataRecord.ItemsSource = null;
                sfCdnNotInGstAutoFillDataRecord.ItemsSource = null;
                // Progress state is reset before the first await so the panel shows only messages
                // from this run.
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.apiLastAction = "";
                ProgressPanel.dbLastAction = "";
                // Fresh collections are created on every call, so records from an earlier load
                // never mix with the new ones; the loops below only append to these.
                DataSourceAutoFillB2B = new ObservableCollection<B2BInv>();
                DataSourceAutoFillCDN = new ObservableCollection<CreditDebit>();
                DataSourceSavedDataB2B = new ObservableCollection<B2BInv>();
                DataSourceSavedDataCDN = new ObservableCollection<CreditDebit>();

                // Getting Records
                ProgressPanel.progressText = "Getting Auto Filled Data from DB...";
                // Awaiting a short delay hands control back to the WPF dispatcher so the new
                // progress text can render before the synchronous database query runs; the same
                // pattern recurs throughout.
                await Task.Delay(20);
                // Get Gstr2 list from DB as per selection criteria.

                var Gstr2ListAutoFill = new ObservableCollection<Gstr2>();
                // A month of "00" on either end selects the whole financial year, so the
                // month-by-month range walk below is skipped.
                if (FromMonthAutoFill == "00" || ToMonthAutoFill == "00")
                {
                    // All
                    var FilingPeriodList = new string[]
                    {
                            "04" + FYAutoFill.Substring(0,4) ?? "", "05" + FYAutoFill.Substring(0,4) ?? "", "06" + FYAutoFill.Substring(0,4) ?? "", "07" + FYAutoFill.Substring(0,4) ?? "",
                            "08" + FYAutoFill.Substring(0,4) ?? "", "09" + FYAutoFill.Substring(0,4) ?? "", "10" + FYAutoFill.Substring(0,4) ?? "", "11" + FYAutoFill.Substring(0,4) ?? "",
                            "12" + FYAutoFill.Substring(0,4) ?? "", "01" + FYAutoFill.Substring(5,4) ?? "", "02" + FYAutoFill.Substring(5,4) ?? "", "03" + FYAutoFill.Substring(5,4) ?? ""
                    };
                    // Periods are MMyyyy strings: April to December take the first four characters
                    // of FYAutoFill as the year, and January to March take characters 5 to 8. So a
                    // value starting "2022" with "2023" at index 5 gives "042022" through "122022"
                    // and "012023" through "032023". Only rows for this TaxPayerID whose ViewMode
                    // is "Auto Filled Data" are read.
                    Gstr2ListAutoFill = new ObservableCollection<Gstr2>(DatabaseContextAutoFill.dbGstr2.Where(s => s.ClientId == TaxPayerID && s.ViewMode == "Auto Filled Data"
                    && FilingPeriodList.Contains(s.FilingPeriod)).ToList());
                }
                else
                {
                    // Date Range
                    var fromMonth = Shared.GetReturnFilingPeriod(FromMonthAutoFill, FYAutoFill); // 072022
                    var ToMonth = Shared.GetReturnFilingPeriod(ToMonthAutoFill, FYAutoFill); // 062023
                    // Prefixing "01" turns an MMyyyy period into the first day of that month so
                    // the two ends can be compared as dates; a period in any other shape makes
                    // ParseExact throw, which lands in the catch.
                    var FromDate = DateTime.ParseExact("01" + fromMonth, "ddMMyyyy", new CultureInfo("en-US", true));
                    var ToDate = DateTime.ParseExact("01" + ToMonth, "ddMMyyyy", new CultureInfo("en-US", true));
                    // A reversed range stops the load with a message; returning here skips the
                    // ProgressPanel reset at the end of the method, so the busy flag is cleared
                    // before the return.
                    if (FromDate > ToDate)
                    {
                        MessageBox.Show("Auto Filled Data From period must be before To Period");
                        ProgressPanel.inProgress = false;
                        return;
                    }
                    else if (FromMonthAutoFill == null && ToMonthAutoFill == null)
                    {
                        MessageBox.Show("Auto Filled Data From period & To Period not selected.");
                        return;
                    }
                    else
                    {
                        // The list starts with the From period and, unless From and To are the
                        // same month, the loop appends each following month up to and including
                        // ToMonth.
                        List<string> FilingPeriodCollection = new List<string>();
                        string current = fromMonth; // 072022
                        FilingPeriodCollection.Add(current);
                        if (FromDate != ToDate)
                        {
                            // Trace from "112022" to "022023": November steps to "122022",
                            // December rolls to "012023", January steps to "022023", which equals
                            // ToMonth and ends the loop, giving four periods in total.
                            do
                            {
                                // December rolls over to January, taking the year from FYAutoFill
                                // starting at index 5, the second year of the financial year.
                                if (current.Substring(0, 2) == "12")
                                {
                                    current = "01" + FYAutoFill.Substring(5); // Start again from the 1st
                                }
                                else if (current.Substring(0, 2) == "01" || current.Substring(0, 2) == "02" || current.Substring(0, 2) == "03")
                                {
                                    // January to March stay in the second year and only the month
                                    // is incremented, so "022023" becomes "032023".
                                    var intSecondHalf = Convert.ToInt16(current.Substring(0, 2));
                                    current = (++intSecondHalf).ToString("D2") + FYAutoFill.Substring(5); // Add from 6-9
                                }
                                else
                                {
                                    // April to November stay in the first year, so "112022"
                                    // becomes "122022".
                                    var intFirstHalf = Convert.ToInt16(current.Substring(0, 2));
                                    current = (++intFirstHalf).ToString("D2") + FYAutoFill.Substring(0, 4); // Add from 4-5
                                }
                                FilingPeriodCollection.Add(current);
                            } while (current != ToMonth);
                        }
                        // The query runs only when both ends are set; otherwise Gstr2ListAutoFill
                        // stays empty and no auto-filled records are loaded.
                        if (FromMonthAutoFill != null && ToMonthAutoFill != null)
                        {
                            ProgressPanel.progressText = "Fetching Auto Filled Data for GSTR-2A for selected period...";
                            await Task.Delay(10);
                            Gstr2ListAutoFill = new ObservableCollection<Gstr2>(DatabaseContextAutoFill.dbGstr2.Where(s => s.ClientId == TaxPayerID && s.ViewMode == "Auto Filled Data"
                                        && FilingPeriodCollection.Contains(s.FilingPeriod)).ToList());
                        }
                    }
                }

                // Each Gstr2 header contributes its B2B invoices and its credit/debit notes;
                // copying the header's FilingPeriod and ViewMode onto every child keeps that
                // information on each record once they are flattened into one collection.
                foreach (var gstr2AutoFill in Gstr2ListAutoFill) // Take Gstr2 List one by one from Database code.
                {
                    // Auto-filled invoices with an empty or null CheckSum are skipped and never
                    // reach the collection.
                    var B2bListAutoFill = gstr2AutoFill.B2BInvs.Where(x => !string.IsNullOrEmpty(x.CheckSum)).ToList();
                    if (B2bListAutoFill != null)
                    {
                        // Yields once per header list so the UI stays responsive when many periods
                        // are loaded.
                        await Task.Delay(1);
                        foreach (var b2bAutoFill in B2bListAutoFill)
                        {
                            // Setting record property 
                            b2bAutoFill.FilingPeriod = gstr2AutoFill.FilingPeriod;
                            b2bAutoFill.ViewMode = gstr2AutoFill.ViewMode;

                            // CTIN is normalized first; an empty CTIN or a null
                            // SearchTaxPayerDBContext skips the trade name lookup and leaves
                            // CTINTradeName as it was.
                            b2bAutoFill.CTIN = b2bAutoFill.CTIN ?? "";
                            if (!string.IsNullOrEmpty(b2bAutoFill.CTIN) && SearchTaxPayerDBContext != null)
                            {
                                // The GSTIN match ignores case and surrounding spaces and is
                                // limited to this taxpayer's master entries; the first match wins.
                                var item = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.Trim().ToUpper() == b2bAutoFill.CTIN.Trim().ToUpper());
                                if (item != null)
                                {
                                    // TraderName is preferred, and LegalName is used when the
                                    // trader name is empty; when no master entry matches,
                                    // CTINTradeName is left untouched.
                                    if (!string.IsNullOrEmpty(item.TraderName))
                                    {
                                        b2bAutoFill.CTINTradeName = item.TraderName ?? "";
                                    }
                                    else
                                    {
                                        b2bAutoFill.CTINTradeName = item.LegalName ?? "";
                                    }
                                }
                            }

                            // The remaining text fields get "" in place of null, so each holds a
                            // string for later code and for grid display.
                            b2bAutoFill.InvoiceNum = b2bAutoFill.InvoiceNum ?? "";
                            b2bAutoFill.InvoiceType = b2bAutoFill.InvoiceType ?? "";
                            b2bAutoFill.ITCEligibilityType = b2bAutoFill.ITCEligibilityType ?? "";
                            b2bAutoFill.POS = b2bAutoFill.POS ?? "";
                            b2bAutoFill.ReverseCharge = b2bAutoFill.ReverseCharge ?? "";
                            b2bAutoFill.AmendmentType = b2bAutoFill.AmendmentType ?? "";
                            b2bAutoFill.Flag = "4"; //for auto filled data flag is 4

                            // With reset on and chkResetAlreadyMatchInvoice checked, every record
                            // goes back to 0. With it unchecked, records whose ReconcilationFlag
                            // is 1 keep it and all others become 0. For example, flags 1, 2 and 0
                            // become 0, 0, 0 when checked and 1, 0, 0 when unchecked.
                            if (ResetReconciliationFlag)
                            {
                                if (chkResetAlreadyMatchInvoice.IsChecked.Value)
                                {
                                    b2bAutoFill.ReconcilationFlag = 0;
                                }
                                else if (b2bAutoFill.ReconcilationFlag != 1)
                                {
                                    b2bAutoFill.ReconcilationFlag = 0;
                                }
                            }

                            // Adding record in collection.
                            DataSourceAutoFillB2B.Add(b2bAutoFill);
                        }
                    }

                    // Credit/debit notes go through the same CheckSum filter, period copy, trade
                    // name lookup and normalization as the B2B invoices above, with the
                    // note-specific fields added.
                    var CdnListAutoFill = gstr2AutoFill.CreditDebits.Where(x => !string.IsNullOrEmpty(x.CheckSum)).ToList();
                    if (CdnListAutoFill != null)
                    {
                        await Task.Delay(1);
                        foreach (var cdnAutoFill in CdnListAutoFill)
                        {
                            // Setting record property 
                            cdnAutoFill.FilingPeriod = gstr2AutoFill.FilingPeriod;
                            cdnAutoFill.ViewMode = gstr2AutoFill.ViewMode;

                            cdnAutoFill.AmendmentType = cdnAutoFill.AmendmentType ?? "";
                            cdnAutoFill.CDNApplicableTo = cdnAutoFill.CDNApplicableTo ?? "";
                            cdnAutoFill.CTIN = cdnAutoFill.CTIN ?? "";
                            if (!string.IsNullOrEmpty(cdnAutoFill.CTIN) && SearchTaxPayerDBContext != null)
                            {
                                var itemcdn = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(
                                    x => x.TPClientId == TaxPayerID && x.GSTIN.Trim().ToUpper() == cdnAutoFill.CTIN.Trim().ToUpper());
                                if (itemcdn != null)
                                {
                                    if (!string.IsNullOrEmpty(itemcdn.TraderName))
                                    {
                                        cdnAutoFill.CTINTradeName = itemcdn.TraderName ?? "";
                                    }
                                    else
                                    {
                                        cdnAutoFill.CTINTradeName = itemcdn.LegalName ?? "";
                                    }
                                }
                            }
                            // The same null-to-empty normalization as the B2B loop, extended to
                            // the note fields.
                            cdnAutoFill.InvoiceNum = cdnAutoFill.InvoiceNum ?? "";
                            cdnAutoFill.InvoiceType = cdnAutoFill.InvoiceType ?? "";
                            cdnAutoFill.ITCEligibilityType = cdnAutoFill.ITCEligibilityType ?? "";
                            cdnAutoFill.NoteNum = cdnAutoFill.NoteNum ?? "";
                            cdnAutoFill.NoteType = cdnAutoFill.NoteType ?? "";
                            cdnAutoFill.OriginalPeriod = cdnAutoFill.OriginalPeriod ?? "";
                            cdnAutoFill.PlaceOfSupply = cdnAutoFill.PlaceOfSupply ?? "";
                            cdnAutoFill.PreGSTRegime = cdnAutoFill.PreGSTRegime ?? "";
                            cdnAutoFill.Reason = cdnAutoFill.Reason ?? "";
                            cdnAutoFill.ReverseCharge = cdnAutoFill.ReverseCharge ?? "";

                            cdnAutoFill.Flag = "4"; //for auto filled data flag is 4

                            // The same reset rule as for auto-filled invoices, so invoices and
                            // notes react the same way to the checkbox.
                            if (ResetReconciliationFlag)
                            {
                                if (chkResetAlreadyMatchInvoice.IsChecked.Value)
                                {
                                    cdnAutoFill.ReconcilationFlag = 0;
                                }
                                else if (cdnAutoFill.ReconcilationFlag != 1)
                                {
                                    cdnAutoFill.ReconcilationFlag = 0;
                                }
                            }

                            // Adding record in collection.
                            DataSourceAutoFillCDN.Add(cdnAutoFill);
                        }
                    }
                }

                // The saved purchase register side repeats the period selection using its own
                // FYSavedData, FromMonthSavedData and ToMonthSavedData, so the two sides may cover
                // different ranges.
                ProgressPanel.progressText = "Getting Saved Data [Purchase Register Data] from DB...";
                await Task.Delay(20);
                // Get Gstr2 list from DB as per selection criteria.

                var Gstr2ListSavedData = new ObservableCollection<Gstr2>();
                if (FromMonthSavedData == "00" || ToMonthSavedData == "00")
                {
                    //All
                    var FilingPeriodList = new string[]
                    {
                        "04" + FYSavedData.Substring(0,4) ?? "", "05" + FYSavedData.Substring(0,4) ?? "", "06" + FYSavedData.Substring(0,4) ?? "", "07" + FYSavedData.Substring(0,4) ?? "",
                        "08" + FYSavedData.Substring(0,4) ?? "", "09" + FYSavedData.Substring(0,4) ?? "", "10" + FYSavedData.Substring(0,4) ?? "", "11" + FYSavedData.Substring(0,4) ?? "",
                        "12" + FYSavedData.Substring(0,4) ?? "", "01" + FYSavedData.Substring(5,4) ?? "", "02" + FYSavedData.Substring(5,4) ?? "", "03" + FYSavedData.Substring(5,4) ?? ""
                    };
                    // Reads through DatabaseContextSavedData with ViewMode "Saved Data", a
                    // separate context from the auto-filled query above.
                    Gstr2ListSavedData = new ObservableCollection<Gstr2>(DatabaseContextSavedData.dbGstr2.Where(s => s.ClientId == TaxPayerID && s.ViewMode == "Saved Data"
                    && FilingPeriodList.Contains(s.FilingPeriod)).ToList());
                }
                else
                {
                    //Date Range
                    var fromMonth = Shared.GetReturnFilingPeriod(FromMonthSavedData, FYSavedData); // 072022
                    var ToMonth = Shared.GetReturnFilingPeriod(ToMonthSavedData, FYSavedData); // 062023
                    var FromDate = DateTime.ParseExact("01" + fromMonth, "ddMMyyyy", new CultureInfo("en-US", true));
                    var ToDate = DateTime.ParseExact("01" + ToMonth, "ddMMyyyy", new CultureInfo("en-US", true));
                    // The same reversed-range check as the auto-filled side; returning here leaves
                    // the auto-filled collections already filled.
                    if (FromDate > ToDate)
                    {
                        MessageBox.Show("Saved Data From period must be before To Period");
                        ProgressPanel.inProgress = false;
                        return;
                    }
                    else if (FromMonthSavedData == null && ToMonthSavedData == null)
                    {
                        MessageBox.Show("Saved Data From period & To Period not selected.");
                        return;
                    }
                    else
                    {
                        // The same month walk as the auto-filled side, using FYSavedData for both
                        // year parts.
                        List<string> FilingPeriodCollection = new List<string>();
                        string current = fromMonth; // 072022
                        FilingPeriodCollection.Add(current);
                        if (FromDate != ToDate)
                        {
                            do
                            {
                                if (current.Substring(0, 2) == "12")
                                {
                                    current = "01" + FYSavedData.Substring(5); // Start again from the 1st
                                }
                                else if (current.Substring(0, 2) == "01" || current.Substring(0, 2) == "02" || current.Substring(0, 2) == "03")
                                {
                                    var intSecondHalf = Convert.ToInt16(current.Substring(0, 2));
                                    current = (++intSecondHalf).ToString("D2") + FYSavedData.Substring(5); // Add from 6-9
                                }
                                else
                                {
                                    var intFirstHalf = Convert.ToInt16(current.Substring(0, 2));
                                    current = (++intFirstHalf).ToString("D2") + FYSavedData.Substring(0, 4); // Add from 4-5
                                }
                                FilingPeriodCollection.Add(current);
                            } while (current != ToMonth);
                        }
                        if (FromMonthSavedData != null && ToMonthSavedData != null)
                        {
                            ProgressPanel.progressText = "Fetching Saved Data for GSTR-2A for selected period...";
                            await Task.Delay(10);
                            Gstr2ListSavedData = new ObservableCollection<Gstr2>(DatabaseContextSavedData.dbGstr2.Where(s => s.ClientId == TaxPayerID && s.ViewMode == "Saved Data"
                                        && FilingPeriodCollection.Contains(s.FilingPeriod)).ToList());
                        }
                    }
                }
                // Saved records are filtered differently: instead of a CheckSum, a B2B invoice
                // needs both InvoiceNum and CTIN to be loaded.
                foreach (var gstr2SavedData in Gstr2ListSavedData) // Take Gstr2 List one by one from Database code.
                {
                    //B2B
                    var B2bListSavedData = gstr2SavedData.B2BInvs.Where(x => !string.IsNullOrEmpty(x.InvoiceNum) && !string.IsNullOrEmpty(x.CTIN)).ToList();
                    if (B2bListSavedData != null)
                    {
                        await Task.Delay(1);
                        foreach (var b2bSavedData in B2bListSavedData)
                        {
                            // Setting record property 
                            b2bSavedData.FilingPeriod = gstr2SavedData.FilingPeriod;
                            b2bSavedData.ViewMode = gstr2SavedData.ViewMode;
                            // Flag 3 marks purchase register rows, against 4 for auto-filled rows,
                            // so records can be told apart by side.
                            b2bSavedData.Flag = "3"; //for saved data flag is 3
                            b2bSavedData.CTIN = b2bSavedData.CTIN ?? "";
                            if (!string.IsNullOrEmpty(b2bSavedData.CTIN) && SearchTaxPayerDBContext != null)
                            {
                                var itempr = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.Trim().ToUpper() == b2bSavedData.CTIN.Trim().ToUpper());
                                if (itempr != null)
                                {
                                    if (!string.IsNullOrEmpty(itempr.TraderName))
                                    {
                                        b2bSavedData.CTINTradeName = itempr.TraderName ?? "";
                                    }
                                    else
                                    {
                                        b2bSavedData.CTINTradeName = itempr.LegalName ?? "";
                                    }
                                }
                            }
                            b2bSavedData.InvoiceNum = b2bSavedData.InvoiceNum ?? "";
                            b2bSavedData.InvoiceType = b2bSavedData.InvoiceType ?? "";
                            b2bSavedData.ITCEligibilityType = b2bSavedData.ITCEligibilityType ?? "";
                            b2bSavedData.POS = b2bSavedData.POS ?? "";
                            b2bSavedData.ReverseCharge = b2bSavedData.ReverseCharge ?? "";
                            b2bSavedData.AmendmentType = b2bSavedData.AmendmentType ?? "";

                            // The same reset rule as the auto-filled records, so both sides are
                            // reset under one checkbox state.
                            if (ResetReconciliationFlag)
                            {
                                _ = b2bSavedData.InvoiceNum;

                                if (chkResetAlreadyMatchInvoice.IsChecked.Value)
                                {
                                    b2bSavedData.ReconcilationFlag = 0;
                                }
                                else if (b2bSavedData.ReconcilationFlag != 1)
                                {
                                    b2bSavedData.ReconcilationFlag = 0;
                                }
                            }
                            // Adding record in collection.
                            DataSourceSavedDataB2B.Add(b2bSavedData);
                        }
                    }

                    //CDN
                    var CdnListSavedData = gstr2SavedData.CreditDebits.Where(x => !string.IsNullOrEmpty(x.NoteNum) && !string.IsNullOrEmpty(x.CTIN)).ToList();
                    // Saved notes are loaded only when both NoteNum and CTIN are non-empty; the
                    // rest are dropped.
                    if (CdnListSavedData != null)
                    {
                        await Task.Delay(1);
                        foreach (var cdnSavedData in CdnListSavedData)
                        {
                            // Setting record property 
                            cdnSavedData.FilingPeriod = gstr2SavedData.FilingPeriod;
                            cdnSavedData.ViewMode = gstr2SavedData.ViewMode;

                            cdnSavedData.AmendmentType = cdnSavedData.AmendmentType ?? "";
                            cdnSavedData.CDNApplicableTo = cdnSavedData.CDNApplicableTo ?? "";
                            cdnSavedData.CTIN = cdnSavedData.CTIN ?? "";
                            if (!string.IsNullOrEmpty(cdnSavedData.CTIN) && SearchTaxPayerDBContext != null)
                            {
                                var itemcdnsdt = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN.Trim().ToUpper() == cdnSavedData.CTIN.Trim().ToUpper());
                                if (itemcdnsdt != null)
                                {
                                    if (!string.IsNullOrEmpty(itemcdnsdt.TraderName))
                                    {
                                        cdnSavedData.CTINTradeName = itemcdnsdt.TraderName ?? "";
                                    }
                                    else
                                    {
                                        cdnSavedData.CTINTradeName = itemcdnsdt.LegalName ?? "";
                                    }
                                }
                            }
                            cdnSavedData.InvoiceNum = cdnSavedData.InvoiceNum ?? "";
                            cdnSavedData.InvoiceType = cdnSavedData.InvoiceType ?? "";
                            cdnSavedData.ITCEligibilityType = cdnSavedData.ITCEligibilityType ?? "";
                            cdnSavedData.NoteNum = cdnSavedData.NoteNum ?? "";
                            cdnSavedData.NoteType = cdnSavedData.NoteType ?? "";
                            cdnSavedData.OriginalPeriod = cdnSavedData.OriginalPeriod ?? "";
                            cdnSavedData.PlaceOfSupply = cdnSavedData.PlaceOfSupply ?? "";
                            cdnSavedData.PreGSTRegime = cdnSavedData.PreGSTRegime ?? "";
                            cdnSavedData.Reason = cdnSavedData.Reason ?? "";
                            cdnSavedData.ReverseCharge = cdnSavedData.ReverseCharge ?? "";

                            cdnSavedData.Flag = "3"; //for saved data flag is 3

                            if (ResetReconciliationFlag)
                            {
                                if (chkResetAlreadyMatchInvoice.IsChecked.Value)
                                {
                                    cdnSavedData.ReconcilationFlag = 0;
                                }
                                else if (cdnSavedData.ReconcilationFlag != 1)
                                {
                                    cdnSavedData.ReconcilationFlag = 0;
                                }
                            }

                            // Adding record in collection.
                            DataSourceSavedDataCDN.Add(cdnSavedData);
                        }
                    }
                }
                // Only for existing data does the load continue: B2B and CDN counts are processed
                // first, then the grids are bound and the two summaries are built, in that order.
                // A fresh load returns with the collections filled and the grids left unbound.
                if (IsExistingData)
                {
                    await ProcessB2BDataAndCount();
                    await ProcessCDNDataAndCount();
                    ProgressPanel.dbLastAction = "Existing Reconcile Data Loaded Successfully.";

                    await AssignItemSourceToGrid();
                    await LoadB2BReconciliationSummary();
                    await LoadCdnReconciliationSummary();
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a ParseExact error on a malformed period, is passed to
                // Logger.DBError together with ProgressPanel and is not rethrown.
                Logger.DBError(ex, ProgressPanel);
            }
            // Runs after both success and a caught exception; the early returns inside the try
            // skip it.
            ProgressPanel.inProgress = false;
        }
        #endregion
    }
}
