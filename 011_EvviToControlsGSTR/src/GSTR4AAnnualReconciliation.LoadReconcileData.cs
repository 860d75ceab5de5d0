/*
 * Builds the two sides of an annual GSTR-4A reconciliation and puts them into the collections
 * behind the reconciliation grids. Supplier-reported returns are read from the auto-fill database
 * for the chosen financial year and months. Their B2B, B2BA, CDNR and CDNRA line rows are merged
 * into one row per supplier document, with tax amounts summed and totals worked out. Purchase
 * register details for the saved-data year are then read, tagged and totalled the same way. When
 * earlier results are wanted, four per-section processing steps run before the grids are rebound.
 * The four section summaries load last, and an optional reset sets the stored reconciliation flags
 * on both sides back to zero.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using Syncfusion.DocIO;
using Syncfusion.DocIO.DLS;
using Syncfusion.DocToPDFConverter;
using Syncfusion.Pdf;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls.Common;
using EvviTo.Controls.GSTR.Tools;
using EvviTo.Core;
using static EvviTo.Core.AnnualPurchaseRegisterModel;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR4AAnnualReconciliation : ApiUCBase
    {
        #region Load Reconcile Data

        /// <summary>
        /// Rebuilds all five source collections from the databases on every call. IsExistingData
        /// decides whether the per-section processing and grid binding run before the summaries
        /// load. ResetReconciliationFlag clears the stored ReconcilationFlag on every loaded
        /// auto-filled and purchase register row, in the databases as well as in memory. The method
        /// returns early, with a message, when the monthly From period comes after the To period.
        /// Any exception is logged through Logger.DBError and the progress panel is switched off.
        /// The method does not rethrow.
        /// </summary>
        private async Task LoadReconcileData(bool IsExistingData, bool ResetReconciliationFlag = false)
        {
            try
            {
                // Unbinds every reconciliation grid before the collections behind them are
                // replaced, so no grid shows rows from the previous load while this one runs. B2B
                // and CDNR have six grids each, including a Not-in-GSTR-4A grid. B2BA and CDNRA
                // have five each.
                sfB2bExactMatchInv.ItemsSource = null;
                sfB2bPartialMatchInv.ItemsSource = null;
                sfB2bProbableMatchInv.ItemsSource = null;
                sfB2bMismatchInv.ItemsSource = null;
                sfB2bNotInPRDataInv.ItemsSource = null;
                sfB2bNotInGSTR4AInv.ItemsSource = null;

                sfB2baExactMatchInv.ItemsSource = null;
                sfB2baPartialMatchInv.ItemsSource = null;
                sfB2baProbableMatchInv.ItemsSource = null;
                sfB2baMismatchInv.ItemsSource = null;
                sfB2baNotInPRDataInv.ItemsSource = null;

                sfCdnrExactMatchInv.ItemsSource = null;
                sfCdnrPartialMatchInv.ItemsSource = null;
                sfCdnrProbableMatchInv.ItemsSource = null;
                sfCdnrMismatchInv.ItemsSource = null;
                sfCdnrNotInPRDataInv.ItemsSource = null;
                sfCdnrNotInGSTR4AInv.ItemsSource = null;

                sfCdnraExactMatchInv.ItemsSource = null;
                sfCdnraPartialMatchInv.ItemsSource = null;
                sfCdnraProbableMatchInv.ItemsSource = null;
                sfCdnraMismatchInv.ItemsSource = null;
                sfCdnraNotInPRDataInv.ItemsSource = null;
                // Marks the panel busy and clears its text and last-action messages. The early
                // returns below and the final line of the method set inProgress back to false.
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.apiLastAction = "";
                ProgressPanel.dbLastAction = "";

                // New empty collections are made each call, so rows from an earlier load are
                // dropped rather than merged with the new ones.
                DataSourceAutoFillB2B = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                DataSourceAutoFillB2BA = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                DataSourceAutoFillCDNR = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                DataSourceAutoFillCDNRA = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                DataSourcePurchaseReg = new ObservableCollection<AnnualPurchaseRegisterInfo>();

                ProgressPanel.progressText = "Getting Auto Filled Data from DB...";
                // Awaiting a short delay on the UI thread lets the progress text render before the
                // synchronous database query runs.
                await Task.Delay(20);

                ObservableCollection<GSTR4A> lstAutoDataGstr4A = new ObservableCollection<GSTR4A>();

                #region Get GSTR 4A Data From DB

                // When either month is "00", the whole year is loaded as four quarter-end periods.
                // The first three use the year from the first four characters of FYAutoFill, and
                // March uses the four characters that start at index 5. With FYAutoFill as
                // 2019-2020 the periods are 062019, 092019, 122019 and 032020, and only rows of
                // this TaxPayerID whose FilingPeriod is in that list are read.
                if (FromMonthAutoFill == "00" || ToMonthAutoFill == "00")
                {
                    string[] FilingPeriodList = { "06" + FYAutoFill.Substring(0, 4), "09" + FYAutoFill.Substring(0, 4), "12" + FYAutoFill.Substring(0, 4), "03" + FYAutoFill.Substring(5, 4) };
                    lstAutoDataGstr4A = new ObservableCollection<GSTR4A>(DatabaseContextAutoFill.dbGstr4A.Where(s => s.ClientId == TaxPayerID && FilingPeriodList.Contains(s.FilingPeriod)).ToList());
                }
                else
                {
                    // Each selected month is turned into a filing period string and parsed with a
                    // "01" day prefix in ddMMyyyy form. This only works if GetReturnFilingPeriod
                    // returns six characters as MMyyyy, for example 102019 becoming 1 October
                    // 2019.
                    string fromperiod = Shared.GetReturnFilingPeriod(FromMonthAutoFill, FYAutoFill);
                    string toperiod = Shared.GetReturnFilingPeriod(ToMonthAutoFill, FYAutoFill);
                    DateTime d1 = DateTime.ParseExact("01" + fromperiod, "ddMMyyyy", new CultureInfo("en-US"));
                    DateTime d2 = DateTime.ParseExact("01" + toperiod, "ddMMyyyy", new CultureInfo("en-US"));
                    // The dates are compared only to check the order. The list below is built from
                    // the strings, not the dates.
                    if (d1 > d2)
                    {
                        MessageBox.Show("Auto Filled Data From period must be before To Period");
                        ProgressPanel.inProgress = false;
                        return;
                    }
                    if (FromMonthAutoFill == null && ToMonthAutoFill == null)
                    {
                        MessageBox.Show("Auto Filled Data From period & To Period not selected.");
                        ProgressPanel.inProgress = false;
                        return;
                    }
                    // Walks from the From period to the To period one month at a time, collecting
                    // each period string and including both ends. With FYAutoFill as 2019-2020,
                    // From 102019 and To 022020, the list becomes 102019, 112019, 122019, 012020,
                    // 022020. When both periods are the same month, the list holds just that one
                    // period.
                    List<string> FilingPeriodCollection = new List<string>();
                    string tmpStr = fromperiod;
                    FilingPeriodCollection.Add(tmpStr);
                    if (d1 != d2)
                    {
                        do
                        {
                            // December rolls over to January of the second year of the financial
                            // year, taken from FYAutoFill starting at index 5.
                            if (tmpStr.Substring(0, 2) == "12")
                            {
                                tmpStr = "01" + FYAutoFill.Substring(5);
                            }
                            else if (tmpStr.Substring(0, 2) == "01" || tmpStr.Substring(0, 2) == "02" || tmpStr.Substring(0, 2) == "03")
                            {
                                // January to March belong to the second year, so the incremented
                                // month keeps that year, for example 012020 becoming 022020.
                                int month = Convert.ToInt16(tmpStr.Substring(0, 2)) + 1;
                                tmpStr = month.ToString("D2") + FYAutoFill.Substring(5);
                            }
                            else
                            {
                                // Months from April to November move forward within the first year
                                // of the financial year, for example 102019 becoming 112019.
                                int month = Convert.ToInt16(tmpStr.Substring(0, 2)) + 1;
                                tmpStr = month.ToString("D2") + FYAutoFill.Substring(0, 4);
                            }

                            // The loop stops only when the generated string equals toperiod
                            // exactly. Both must use the same MMyyyy layout for the walk to end on
                            // it.
                            FilingPeriodCollection.Add(tmpStr);
                        } while (tmpStr != toperiod);
                    }
                    if (FromMonthAutoFill != null && ToMonthAutoFill != null)
                    {
                        ProgressPanel.progressText = "Fetching Auto Filled Data for GSTR-4A for selected period...";
                        await Task.Delay(10);
                        // Only GSTR-4A records of the current TaxPayerID whose FilingPeriod is one
                        // of the generated months are read into memory.
                        lstAutoDataGstr4A = new ObservableCollection<GSTR4A>(DatabaseContextAutoFill.dbGstr4A.Where(s => s.ClientId == TaxPayerID && FilingPeriodCollection.Contains(s.FilingPeriod)).ToList());
                    }
                }

                #endregion Get GSTR 4A Data From DB

                #region Map GSTR 4A Data To Grids

                // Each GSTR-4A record is one filing period. Its B2B, B2BA, CDNR and CDNRA child
                // rows are flattened into grid rows that keep that record's FilingPeriod.
                foreach (var itemAutoFill in lstAutoDataGstr4A)
                {
                    // Supplier GSTINs are trimmed and upper-cased before Distinct. Rows that
                    // differ only in case or surrounding spaces are therefore grouped under one
                    // SupplierGstin, and every lookup below uses the same normalisation.
                    var lstb2bCtinItemAutoFill = itemAutoFill.B2B.Select(x => x.Ctin.Trim().ToUpper()).Distinct().ToList();
                    if (lstb2bCtinItemAutoFill != null)
                    {
                        foreach (var itemb2bCtinAutoFill in lstb2bCtinItemAutoFill)
                        {
                            // One grid row is made for each distinct invoice header of this
                            // supplier, sorted by invoice type, then date, then number. The header
                            // includes invoice value, type and supplier filing date and period.
                            // Rows of one invoice that differ in any of these give separate
                            // headers, and each of those headers still sums every row with the
                            // same GSTIN, date and number.
                            var lstB2BAutoFill = itemAutoFill.B2B.Where(s => s.Ctin.Trim().ToUpper() == itemb2bCtinAutoFill).Select(x => new { x.InvoiceDate, x.InvoiceNumber, x.InvoiceValue, x.InvoiceType, x.SupplierFilingDate, x.SupplierFilingPeriod }).Distinct().OrderBy(x => x.InvoiceType).ThenBy(y => y.InvoiceDate).ThenBy(z => z.InvoiceNumber).ToList();
                            if (lstB2BAutoFill != null)
                            {
                                foreach (var itemB2BAutoFill in lstB2BAutoFill)
                                {
                                    // The tax and taxable amounts are summed over all rows that
                                    // share the supplier, invoice date and invoice number, so
                                    // line-level rows collapse into one invoice total. TradeName
                                    // comes from the first row of the supplier. Id 0 and an empty
                                    // ActionFlag mark the row as built here rather than read from
                                    // a saved row.
                                    AnnualPurchaseRegisterInfo objb2bvc = new AnnualPurchaseRegisterInfo
                                    {
                                        Id = 0,
                                        ActionFlag = "",
                                        Cess = itemAutoFill.B2B.Where(s => s.Ctin.Trim().ToUpper() == itemb2bCtinAutoFill && s.InvoiceDate == itemB2BAutoFill.InvoiceDate && s.InvoiceNumber == itemB2BAutoFill.InvoiceNumber).Sum(x => x.CessAmount) ?? 0,
                                        Cgst = itemAutoFill.B2B.Where(s => s.Ctin.Trim().ToUpper() == itemb2bCtinAutoFill && s.InvoiceDate == itemB2BAutoFill.InvoiceDate && s.InvoiceNumber == itemB2BAutoFill.InvoiceNumber).Sum(x => x.CgstAmount) ?? 0,
                                        SupplierFilingDate = itemB2BAutoFill.SupplierFilingDate,
                                        SupplierFilingPeriod = itemB2BAutoFill.SupplierFilingPeriod,
                                        TradeName = itemAutoFill.B2B.Where(s => s.Ctin.Trim().ToUpper() == itemb2bCtinAutoFill).FirstOrDefault().CtinTradeName ?? "",
                                        DocumentDate = itemB2BAutoFill.InvoiceDate,
                                        DocumentNumber = itemB2BAutoFill.InvoiceNumber,
                                        DocumentType = "I", //Regular
                                        FilingPeriod = itemAutoFill.FilingPeriod,
                                        Igst = itemAutoFill.B2B.Where(s => s.Ctin.Trim().ToUpper() == itemb2bCtinAutoFill && s.InvoiceDate == itemB2BAutoFill.InvoiceDate && s.InvoiceNumber == itemB2BAutoFill.InvoiceNumber).Sum(x => x.IgstAmount) ?? 0,
                                        ITCEntitlement = "",
                                        Sgst = itemAutoFill.B2B.Where(s => s.Ctin.Trim().ToUpper() == itemb2bCtinAutoFill && s.InvoiceDate == itemB2BAutoFill.InvoiceDate && s.InvoiceNumber == itemB2BAutoFill.InvoiceNumber).Sum(x => x.SgstAmount) ?? 0,
                                        SupplierGstin = itemb2bCtinAutoFill,
                                        TaxableValue = itemAutoFill.B2B.Where(s => s.Ctin.Trim().ToUpper() == itemb2bCtinAutoFill && s.InvoiceDate == itemB2BAutoFill.InvoiceDate && s.InvoiceNumber == itemB2BAutoFill.InvoiceNumber).Sum(x => x.TaxableValue) ?? 0
                                    };
                                    // TotalTax adds the four tax heads, and TotalAmount adds
                                    // TaxableValue to it. For example, Cgst 90, Sgst 90, Igst 0
                                    // and Cess 10 with a taxable value of 1000 give a TotalTax of
                                    // 190 and a TotalAmount of 1190.
                                    objb2bvc.TotalTax = (objb2bvc?.Cgst ?? 0) + (objb2bvc?.Sgst ?? 0) + (objb2bvc?.Igst ?? 0) + (objb2bvc?.Cess ?? 0);
                                    objb2bvc.TotalAmount = (objb2bvc?.TotalTax ?? 0) + (objb2bvc?.TaxableValue ?? 0);
                                    // Maps the invoice type code to the inward-supply label. Only
                                    // R and SEWP are renamed, to B2B and SEZWP. Any code not
                                    // listed leaves TypeOfInwardSupply at its default.
                                    switch (itemB2BAutoFill.InvoiceType)
                                    {
                                        case "R":
                                            objb2bvc.TypeOfInwardSupply = "B2B";
                                            break;

                                        case "DE":
                                            objb2bvc.TypeOfInwardSupply = "DE";
                                            break;

                                        case "SEWP":
                                            objb2bvc.TypeOfInwardSupply = "SEZWP";
                                            break;

                                        case "SEWOP":
                                            objb2bvc.TypeOfInwardSupply = "SEWOP";
                                            break;

                                        case "CBW":
                                            objb2bvc.TypeOfInwardSupply = "CBW";
                                            break;
                                    }
                                    // Auto-filled rows are tagged with Flag "4", a ViewMode of
                                    // "Auto Filled Data" and no purchase register link. Purchase
                                    // register rows below get Flag "3", which keeps the two sides
                                    // apart in the shared row type.
                                    objb2bvc.PurchaseRegisterId = 0;
                                    objb2bvc.ViewMode = "Auto Filled Data";
                                    objb2bvc.Flag = "4";
                                    // The stored reconciliation state is read from the first
                                    // matching row only, or set to 0 when none is found.
                                    objb2bvc.ReconcilationFlag = itemAutoFill.B2B.Where(s => s.Ctin.Trim().ToUpper() == itemb2bCtinAutoFill && s.InvoiceDate == itemB2BAutoFill.InvoiceDate && s.InvoiceNumber == itemB2BAutoFill.InvoiceNumber).FirstOrDefault()?.ReconcilationFlag ?? 0;
                                    // A reset clears the flag on the grid row and on every stored
                                    // row of this invoice. SaveChanges runs once for each row
                                    // changed, so a database failure partway through leaves the
                                    // earlier rows already saved.
                                    if (ResetReconciliationFlag == true)
                                    {
                                        objb2bvc.ReconcilationFlag = 0;
                                        var lstb2b = itemAutoFill.B2B.Where(s => s.Ctin.Trim().ToUpper() == itemb2bCtinAutoFill && s.InvoiceDate == itemB2BAutoFill.InvoiceDate && s.InvoiceNumber == itemB2BAutoFill.InvoiceNumber).ToList();
                                        if (lstb2b != null)
                                        {
                                            foreach (var item in lstb2b)
                                            {
                                                item.ReconcilationFlag = 0;
                                                DatabaseContextAutoFill.SaveChanges();
                                            }
                                        }
                                    }
                                    // The financial year is worked out from the document date only
                                    // when a date exists. Otherwise FYAsPerDocumentDate is left
                                    // unset.
                                    if (objb2bvc.DocumentDate.HasValue)
                                    {
                                        objb2bvc.FYAsPerDocumentDate = EvviTo.Controls.GSTR.Tools.SharedMethod.GetFYFromDocDate(objb2bvc.DocumentDate);
                                    }
                                    // Rows go into the collections in the order the loops meet
                                    // them: by filing period record, then supplier, then the
                                    // sorted invoice headers.
                                    DataSourceAutoFillB2B.Add(objb2bvc);
                                }
                            }
                        }
                    }

                    // Amended B2B invoices follow the same grouping, summing, type mapping, flag
                    // and reset steps as B2B, but read the B2BA rows and fill
                    // DataSourceAutoFillB2BA.
                    var lstCtinb2baAutoFill = itemAutoFill.B2BA.Select(x => x.Ctin.Trim().ToUpper()).Distinct().ToList();
                    if (lstCtinb2baAutoFill != null)
                    {
                        foreach (var itemCtinb2baAutoFill in lstCtinb2baAutoFill)
                        {
                            // The same header key and sort order as B2B are used, so amended rows
                            // with the same GSTIN, date and number but a different value or filing
                            // detail become separate entries.
                            var lstINVb2baAutoFill = itemAutoFill.B2BA.Where(s => s.Ctin.Trim().ToUpper() == itemCtinb2baAutoFill).Select(x => new { x.InvoiceDate, x.InvoiceNumber, x.InvoiceValue, x.InvoiceType, x.SupplierFilingDate, x.SupplierFilingPeriod }).Distinct().OrderBy(x => x.InvoiceType).ThenBy(y => y.InvoiceDate).ThenBy(z => z.InvoiceNumber).ToList();
                            if (lstINVb2baAutoFill != null)
                            {
                                foreach (var itemINVb2baAutoFill in lstINVb2baAutoFill)
                                {
                                    // The amounts are totals over every amended row with this
                                    // GSTIN, date and number. DocumentType is fixed to "I" as for
                                    // B2B.
                                    AnnualPurchaseRegisterInfo objb2ba = new AnnualPurchaseRegisterInfo
                                    {
                                        Id = 0,
                                        ActionFlag = "",
                                        Cess = itemAutoFill.B2BA.Where(s => s.Ctin.Trim().ToUpper() == itemCtinb2baAutoFill && s.InvoiceDate == itemINVb2baAutoFill.InvoiceDate && s.InvoiceNumber == itemINVb2baAutoFill.InvoiceNumber).Sum(x => x.CessAmount) ?? 0,
                                        Cgst = itemAutoFill.B2BA.Where(s => s.Ctin.Trim().ToUpper() == itemCtinb2baAutoFill && s.InvoiceDate == itemINVb2baAutoFill.InvoiceDate && s.InvoiceNumber == itemINVb2baAutoFill.InvoiceNumber).Sum(x => x.CgstAmount) ?? 0,
                                        SupplierFilingDate = itemINVb2baAutoFill.SupplierFilingDate,
                                        SupplierFilingPeriod = itemINVb2baAutoFill.SupplierFilingPeriod,
                                        DocumentDate = itemINVb2baAutoFill.InvoiceDate,
                                        DocumentNumber = itemINVb2baAutoFill.InvoiceNumber,
                                        DocumentType = "I", //Regular
                                        FilingPeriod = itemAutoFill.FilingPeriod,
                                        Igst = itemAutoFill.B2BA.Where(s => s.Ctin.Trim().ToUpper() == itemCtinb2baAutoFill && s.InvoiceDate == itemINVb2baAutoFill.InvoiceDate && s.InvoiceNumber == itemINVb2baAutoFill.InvoiceNumber).Sum(x => x.IgstAmount) ?? 0,
                                        ITCEntitlement = "",
                                        Sgst = itemAutoFill.B2BA.Where(s => s.Ctin.Trim().ToUpper() == itemCtinb2baAutoFill && s.InvoiceDate == itemINVb2baAutoFill.InvoiceDate && s.InvoiceNumber == itemINVb2baAutoFill.InvoiceNumber).Sum(x => x.SgstAmount) ?? 0,
                                        SupplierGstin = itemCtinb2baAutoFill,
                                        TradeName = itemAutoFill.B2BA.Where(s => s.Ctin.Trim().ToUpper() == itemCtinb2baAutoFill).FirstOrDefault().CtinTradeName ?? "",
                                        TaxableValue = itemAutoFill.B2BA.Where(s => s.Ctin.Trim().ToUpper() == itemCtinb2baAutoFill && s.InvoiceDate == itemINVb2baAutoFill.InvoiceDate && s.InvoiceNumber == itemINVb2baAutoFill.InvoiceNumber).Sum(x => x.TaxableValue) ?? 0
                                    };
                                    // The totals are worked out the same way as for B2B: the four
                                    // tax heads, then taxable value plus tax.
                                    objb2ba.TotalTax = (objb2ba?.Cgst ?? 0) + (objb2ba?.Sgst ?? 0) + (objb2ba?.Igst ?? 0) + (objb2ba?.Cess ?? 0);
                                    objb2ba.TotalAmount = (objb2ba?.TotalTax ?? 0) + (objb2ba?.TaxableValue ?? 0);

                                    // Uses the same code-to-label mapping as B2B. Unknown codes
                                    // leave the label unset.
                                    switch (itemINVb2baAutoFill.InvoiceType)
                                    {
                                        case "R":
                                            objb2ba.TypeOfInwardSupply = "B2B";
                                            break;

                                        case "DE":
                                            objb2ba.TypeOfInwardSupply = "DE";
                                            break;

                                        case "SEWP":
                                            objb2ba.TypeOfInwardSupply = "SEZWP";
                                            break;

                                        case "SEWOP":
                                            objb2ba.TypeOfInwardSupply = "SEWOP";
                                            break;

                                        case "CBW":
                                            objb2ba.TypeOfInwardSupply = "CBW";
                                            break;
                                    }
                                    objb2ba.PurchaseRegisterId = 0;
                                    objb2ba.ViewMode = "Auto Filled Data";
                                    objb2ba.Flag = "4";
                                    // The first matching amended row supplies the stored flag, or
                                    // 0 when none is found.
                                    objb2ba.ReconcilationFlag = itemAutoFill.B2BA.Where(s => s.Ctin.Trim().ToUpper() == itemCtinb2baAutoFill && s.InvoiceDate == itemINVb2baAutoFill.InvoiceDate && s.InvoiceNumber == itemINVb2baAutoFill.InvoiceNumber).FirstOrDefault()?.ReconcilationFlag ?? 0;
                                    // A reset clears the flag on this row and saves every matching
                                    // B2BA row one at a time.
                                    if (ResetReconciliationFlag == true)
                                    {
                                        objb2ba.ReconcilationFlag = 0;
                                        var lstest = itemAutoFill.B2BA.Where(s => s.Ctin.Trim().ToUpper() == itemCtinb2baAutoFill && s.InvoiceDate == itemINVb2baAutoFill.InvoiceDate && s.InvoiceNumber == itemINVb2baAutoFill.InvoiceNumber).ToList();
                                        if (lstest != null)
                                        {
                                            foreach (var item in lstest)
                                            {
                                                item.ReconcilationFlag = 0;
                                                DatabaseContextAutoFill.SaveChanges();
                                            }
                                        }
                                    }
                                    if (objb2ba.DocumentDate.HasValue)
                                    {
                                        objb2ba.FYAsPerDocumentDate = EvviTo.Controls.GSTR.Tools.SharedMethod.GetFYFromDocDate(objb2ba.DocumentDate);
                                    }
                                    DataSourceAutoFillB2BA.Add(objb2ba);
                                }
                            }
                        }
                    }

                    // Credit and debit notes are grouped by note date and number rather than
                    // invoice fields. They are sorted by note type, invoice type, note date, then
                    // note number.
                    var lstCtincdnrAutoFill = itemAutoFill.CDNR.Select(x => x.Ctin.Trim().ToUpper()).Distinct().ToList();
                    if (lstCtincdnrAutoFill != null)
                    {
                        foreach (var itemCtincdnrAutoFill in lstCtincdnrAutoFill)
                        {
                            // The distinct header includes NoteValue and both type fields. Notes
                            // with the same number and date but a different value or type give
                            // separate rows, each with the full summed amounts.
                            var lstCDNRAutoFill = itemAutoFill.CDNR.Where(s => s.Ctin.Trim().ToUpper() == itemCtincdnrAutoFill).Select(x => new { x.NoteDate, x.NoteNumber, x.NoteValue, x.NoteType, x.InvoiceType, x.SupplierFilingDate, x.SupplierFilingPeriod }).Distinct().OrderBy(x => x.NoteType).ThenBy(y => y.InvoiceType).ThenBy(y => y.NoteDate).ThenBy(z => z.NoteNumber).ToList();
                            if (lstCDNRAutoFill != null)
                            {
                                foreach (var itemCDNRAutoFill in lstCDNRAutoFill)
                                {
                                    // Amounts are summed over all CDNR rows of this supplier, note
                                    // date and note number. The document date and number come from
                                    // the note, not from the original invoice.
                                    AnnualPurchaseRegisterInfo objcdnr = new AnnualPurchaseRegisterInfo
                                    {
                                        Id = 0,
                                        ActionFlag = "",
                                        Cess = itemAutoFill.CDNR.Where(s => s.Ctin.Trim().ToUpper() == itemCtincdnrAutoFill && s.NoteDate == itemCDNRAutoFill.NoteDate && s.NoteNumber == itemCDNRAutoFill.NoteNumber).Sum(x => x.CessAmount) ?? 0,
                                        Cgst = itemAutoFill.CDNR.Where(s => s.Ctin.Trim().ToUpper() == itemCtincdnrAutoFill && s.NoteDate == itemCDNRAutoFill.NoteDate && s.NoteNumber == itemCDNRAutoFill.NoteNumber).Sum(x => x.CgstAmount) ?? 0,
                                        SupplierFilingDate = itemCDNRAutoFill.SupplierFilingDate,
                                        SupplierFilingPeriod = itemCDNRAutoFill.SupplierFilingPeriod,
                                        DocumentDate = itemCDNRAutoFill.NoteDate,
                                        DocumentNumber = itemCDNRAutoFill.NoteNumber,
                                        FilingPeriod = itemAutoFill.FilingPeriod,
                                        Igst = itemAutoFill.CDNR.Where(s => s.Ctin.Trim().ToUpper() == itemCtincdnrAutoFill && s.NoteDate == itemCDNRAutoFill.NoteDate && s.NoteNumber == itemCDNRAutoFill.NoteNumber).Sum(x => x.IgstAmount) ?? 0,
                                        ITCEntitlement = "",
                                        Sgst = itemAutoFill.CDNR.Where(s => s.Ctin.Trim().ToUpper() == itemCtincdnrAutoFill && s.NoteDate == itemCDNRAutoFill.NoteDate && s.NoteNumber == itemCDNRAutoFill.NoteNumber).Sum(x => x.SgstAmount) ?? 0,
                                        SupplierGstin = itemCtincdnrAutoFill,
                                        TaxableValue = itemAutoFill.CDNR.Where(s => s.Ctin.Trim().ToUpper() == itemCtincdnrAutoFill && s.NoteDate == itemCDNRAutoFill.NoteDate && s.NoteNumber == itemCDNRAutoFill.NoteNumber).Sum(x => x.TaxableValue) ?? 0,
                                        TradeName = itemAutoFill.CDNR.Where(s => s.Ctin.Trim().ToUpper() == itemCtincdnrAutoFill).FirstOrDefault().CtinTradeName ?? ""
                                    };
                                    // DocumentType is the first character of NoteType. It is set
                                    // only when NoteType is non-empty and is otherwise left at its
                                    // default, unlike B2B where it is always "I".
                                    if (!string.IsNullOrEmpty(itemCDNRAutoFill.NoteType))
                                    {
                                        objcdnr.DocumentType = itemCDNRAutoFill.NoteType.Substring(0, 1);
                                    }
                                    // The totals are worked out as for invoices. The amounts are
                                    // taken as stored, with no sign change for the note type.
                                    objcdnr.TotalTax = (objcdnr?.Cgst ?? 0) + (objcdnr?.Sgst ?? 0) + (objcdnr?.Igst ?? 0) + (objcdnr?.Cess ?? 0);
                                    objcdnr.TotalAmount = (objcdnr?.TotalTax ?? 0) + (objcdnr?.TaxableValue ?? 0);
                                    // The label comes from the note's InvoiceType using the same
                                    // mapping as the invoice sections.
                                    switch (itemCDNRAutoFill.InvoiceType)
                                    {
                                        case "R":
                                            objcdnr.TypeOfInwardSupply = "B2B";
                                            break;

                                        case "DE":
                                            objcdnr.TypeOfInwardSupply = "DE";
                                            break;

                                        case "SEWP":
                                            objcdnr.TypeOfInwardSupply = "SEZWP";
                                            break;

                                        case "SEWOP":
                                            objcdnr.TypeOfInwardSupply = "SEWOP";
                                            break;

                                        case "CBW":
                                            objcdnr.TypeOfInwardSupply = "CBW";
                                            break;
                                    }
                                    objcdnr.PurchaseRegisterId = 0;
                                    objcdnr.ViewMode = "Auto Filled Data";
                                    objcdnr.Flag = "4";
                                    // The stored flag comes from the first row matching the
                                    // supplier, note date and note number.
                                    objcdnr.ReconcilationFlag = itemAutoFill.CDNR.Where(s => s.Ctin.Trim().ToUpper() == itemCtincdnrAutoFill && s.NoteDate == itemCDNRAutoFill.NoteDate && s.NoteNumber == itemCDNRAutoFill.NoteNumber).FirstOrDefault()?.ReconcilationFlag ?? 0;
                                    // A reset clears the flag on the grid row and saves each
                                    // matching CDNR row separately.
                                    if (ResetReconciliationFlag == true)
                                    {
                                        objcdnr.ReconcilationFlag = 0;
                                        var lstest = itemAutoFill.CDNR.Where(s => s.Ctin.Trim().ToUpper() == itemCtincdnrAutoFill && s.NoteDate == itemCDNRAutoFill.NoteDate && s.NoteNumber == itemCDNRAutoFill.NoteNumber).ToList();
                                        if (lstest != null)
                                        {
                                            foreach (var item in lstest)
                                            {
                                                item.ReconcilationFlag = 0;
                                                DatabaseContextAutoFill.SaveChanges();
                                            }
                                        }
                                    }
                                    if (objcdnr.DocumentDate.HasValue)
                                    {
                                        objcdnr.FYAsPerDocumentDate = EvviTo.Controls.GSTR.Tools.SharedMethod.GetFYFromDocDate(objcdnr.DocumentDate);
                                    }
                                    DataSourceAutoFillCDNR.Add(objcdnr);
                                }
                            }
                        }
                    }

                    // Amended notes repeat the CDNR steps on the CDNRA rows. The only difference
                    // is that TotalNoteValue, rather than NoteValue, is part of the distinct
                    // header.
                    var lstCtincdnraAutoFill = itemAutoFill.CDNRA.Select(x => x.Ctin.Trim().ToUpper()).Distinct().ToList();
                    if (lstCtincdnraAutoFill != null)
                    {
                        foreach (var itemCtincdnraAutoFill in lstCtincdnraAutoFill)
                        {
                            var lstCDNRAAutoFill = itemAutoFill.CDNRA.Where(s => s.Ctin.Trim().ToUpper() == itemCtincdnraAutoFill).Select(x => new { x.NoteDate, x.NoteNumber, x.TotalNoteValue, x.NoteType, x.InvoiceType, x.SupplierFilingDate, x.SupplierFilingPeriod }).Distinct().OrderBy(x => x.NoteType).ThenBy(y => y.InvoiceType).ThenBy(y => y.NoteDate).ThenBy(z => z.NoteNumber).ToList();
                            if (lstCDNRAAutoFill != null)
                            {
                                foreach (var itemCDNRAAutoFill in lstCDNRAAutoFill)
                                {
                                    // The sums, note date, note number and trade name are read
                                    // from CDNRA rows matched by the same GSTIN, date and number
                                    // key.
                                    AnnualPurchaseRegisterInfo objcdnra = new AnnualPurchaseRegisterInfo
                                    {
                                        Id = 0,
                                        ActionFlag = "",
                                        Cess = itemAutoFill.CDNRA.Where(s => s.Ctin.Trim().ToUpper() == itemCtincdnraAutoFill && s.NoteDate == itemCDNRAAutoFill.NoteDate && s.NoteNumber == itemCDNRAAutoFill.NoteNumber).Sum(x => x.CessAmount) ?? 0,
                                        Cgst = itemAutoFill.CDNRA.Where(s => s.Ctin.Trim().ToUpper() == itemCtincdnraAutoFill && s.NoteDate == itemCDNRAAutoFill.NoteDate && s.NoteNumber == itemCDNRAAutoFill.NoteNumber).Sum(x => x.CgstAmount) ?? 0,
                                        SupplierFilingDate = itemCDNRAAutoFill.SupplierFilingDate,
                                        SupplierFilingPeriod = itemCDNRAAutoFill.SupplierFilingPeriod,
                                        DocumentDate = itemCDNRAAutoFill.NoteDate,
                                        DocumentNumber = itemCDNRAAutoFill.NoteNumber,
                                        FilingPeriod = itemAutoFill.FilingPeriod,
                                        Igst = itemAutoFill.CDNRA.Where(s => s.Ctin.Trim().ToUpper() == itemCtincdnraAutoFill && s.NoteDate == itemCDNRAAutoFill.NoteDate && s.NoteNumber == itemCDNRAAutoFill.NoteNumber).Sum(x => x.IgstAmount) ?? 0,
                                        ITCEntitlement = "",
                                        Sgst = itemAutoFill.CDNRA.Where(s => s.Ctin.Trim().ToUpper() == itemCtincdnraAutoFill && s.NoteDate == itemCDNRAAutoFill.NoteDate && s.NoteNumber == itemCDNRAAutoFill.NoteNumber).Sum(x => x.SgstAmount) ?? 0,
                                        SupplierGstin = itemCtincdnraAutoFill,
                                        TradeName = itemAutoFill.CDNRA.Where(s => s.Ctin.Trim().ToUpper() == itemCtincdnraAutoFill).FirstOrDefault().CtinTradeName ?? "",
                                        TaxableValue = itemAutoFill.CDNRA.Where(s => s.Ctin.Trim().ToUpper() == itemCtincdnraAutoFill && s.NoteDate == itemCDNRAAutoFill.NoteDate && s.NoteNumber == itemCDNRAAutoFill.NoteNumber).Sum(x => x.TaxableValue) ?? 0
                                    };
                                    // DocumentType again takes the first character of NoteType
                                    // when one is present.
                                    if (!string.IsNullOrEmpty(itemCDNRAAutoFill.NoteType))
                                    {
                                        objcdnra.DocumentType = itemCDNRAAutoFill.NoteType.Substring(0, 1);
                                    }
                                    // Totals work as in every other section: tax heads first, then
                                    // taxable value added.
                                    objcdnra.TotalTax = (objcdnra?.Cgst ?? 0) + (objcdnra?.Sgst ?? 0) + (objcdnra?.Igst ?? 0) + (objcdnra?.Cess ?? 0);
                                    objcdnra.TotalAmount = (objcdnra?.TotalTax ?? 0) + (objcdnra?.TaxableValue ?? 0);
                                    switch (itemCDNRAAutoFill.InvoiceType)
                                    {
                                        case "R":
                                            objcdnra.TypeOfInwardSupply = "B2B";
                                            break;

                                        case "DE":
                                            objcdnra.TypeOfInwardSupply = "DE";
                                            break;

                                        case "SEWP":
                                            objcdnra.TypeOfInwardSupply = "SEZWP";
                                            break;

                                        case "SEWOP":
                                            objcdnra.TypeOfInwardSupply = "SEWOP";
                                            break;

                                        case "CBW":
                                            objcdnra.TypeOfInwardSupply = "CBW";
                                            break;
                                    }
                                    objcdnra.PurchaseRegisterId = 0;
                                    objcdnra.ViewMode = "Auto Filled Data";
                                    objcdnra.Flag = "4";
                                    // The reconciliation state comes from the first matching CDNRA
                                    // row, or is 0.
                                    objcdnra.ReconcilationFlag = itemAutoFill.CDNRA.Where(s => s.Ctin.Trim().ToUpper() == itemCtincdnraAutoFill && s.NoteDate == itemCDNRAAutoFill.NoteDate && s.NoteNumber == itemCDNRAAutoFill.NoteNumber).FirstOrDefault()?.ReconcilationFlag ?? 0;
                                    // A reset zeroes the grid row and each matching CDNRA row,
                                    // saving after each one.
                                    if (ResetReconciliationFlag == true)
                                    {
                                        objcdnra.ReconcilationFlag = 0;
                                        var lstest = itemAutoFill.CDNRA.Where(s => s.Ctin.Trim().ToUpper() == itemCtincdnraAutoFill && s.NoteDate == itemCDNRAAutoFill.NoteDate && s.NoteNumber == itemCDNRAAutoFill.NoteNumber).ToList();
                                        if (lstest != null)
                                        {
                                            foreach (var item in lstest)
                                            {
                                                item.ReconcilationFlag = 0;
                                                DatabaseContextAutoFill.SaveChanges();
                                            }
                                        }
                                    }
                                    if (objcdnra.DocumentDate.HasValue)
                                    {
                                        objcdnra.FYAsPerDocumentDate = EvviTo.Controls.GSTR.Tools.SharedMethod.GetFYFromDocDate(objcdnra.DocumentDate);
                                    }
                                    DataSourceAutoFillCDNRA.Add(objcdnra);
                                }
                            }
                        }
                    }
                }

                #endregion Map GSTR 4A Data To Grids

                #region Load Purchase Register Data

                // The purchase register side is read from the saved-data context, which is
                // separate from the auto-fill context used above.
                ProgressPanel.progressText = "Getting Saved Data [Purchase Register Data] from DB...";
                await Task.Delay(20);
                ObservableCollection<AnnualPurchaseRegisterModel> lstPRData = new ObservableCollection<AnnualPurchaseRegisterModel>();
                // Registers are chosen by TaxPayerID and FYSavedData. FYSavedData can differ from
                // the FYAutoFill used for the GSTR-4A side, and no month filter is applied here.
                lstPRData = new ObservableCollection<AnnualPurchaseRegisterModel>(DatabaseContextSavedData.dbAnnualPurchaseRegister.Where(s => s.ClientId == TaxPayerID && s.FY == FYSavedData).ToList());

                foreach (var gstrPurchaseRegData in lstPRData)
                {
                    // Only details with both a document number and a supplier GSTIN are kept, and
                    // only those whose PurchaseRegisterId matches the parent register. Detail rows
                    // without either field never reach the grids.
                    var lst = gstrPurchaseRegData.AnnualPurchaseRegisterDetails.Where(x => !string.IsNullOrEmpty(x.DocumentNumber) && !string.IsNullOrEmpty(x.SupplierGstin) && x.PurchaseRegisterId == gstrPurchaseRegData.PurchaseRegisterId).ToList();
                    if (lst != null)
                    {
                        // A one-millisecond await for each register lets the UI stay responsive
                        // during a long load.
                        await Task.Delay(1);
                        foreach (var iList in lst)
                        {
                            // The detail objects themselves are tagged and added to
                            // DataSourcePurchaseReg. The changes below are made to the same
                            // instances held by the saved-data context's parent records.
                            iList.ViewMode = "Purchase Register Data";
                            iList.Flag = "3";
                            // Null amounts are replaced with 0 on the row itself, so later totals
                            // and comparisons never see nulls.
                            iList.Cess = iList?.Cess ?? 0;
                            iList.Cgst = iList?.Cgst ?? 0;
                            iList.Igst = iList?.Igst ?? 0;
                            iList.Sgst = iList?.Sgst ?? 0;
                            iList.TaxableValue = iList?.TaxableValue ?? 0;
                            // TotalTax and TotalAmount are worked out from the now non-null
                            // amounts in the same way as on the auto-filled side.
                            iList.TotalTax = (iList?.Cgst ?? 0) + (iList?.Sgst ?? 0) + (iList?.Igst ?? 0) + (iList?.Cess ?? 0);
                            iList.TotalAmount = (iList?.TotalTax ?? 0) + (iList?.TaxableValue ?? 0);
                            // A reset zeroes this detail's flag and calls SaveChanges once for
                            // each detail row.
                            if (ResetReconciliationFlag == true)
                            {
                                iList.ReconcilationFlag = 0;
                                DatabaseContextSavedData.SaveChanges();
                            }
                            // The financial year by document date is set only when the row has a
                            // DocumentDate.
                            if (iList.DocumentDate.HasValue)
                            {
                                iList.FYAsPerDocumentDate = EvviTo.Controls.GSTR.Tools.SharedMethod.GetFYFromDocDate(iList.DocumentDate);
                            }
                            // Purchase register rows are added in register order, then detail
                            // order, with no sorting applied.
                            DataSourcePurchaseReg.Add(iList);
                        }
                    }
                }
                #endregion Load Purchase Register Data

                #region Load Existing Reconciliation Data

                // With existing data requested, the four section processors run one after another
                // on the freshly filled collections. Only then are the grids rebound, so the grids
                // show the processed results rather than the raw lists.
                if (IsExistingData == true)
                {
                    await ProcessB2BDataAndCount();

                    await ProcessB2BADataAndCount();

                    await ProcessCDNRDataAndCount();

                    await ProcessCDNRADataAndCount();

                    ProgressPanel.dbLastAction = "Existing Reconcile Data Loaded Successfully.";
                    // The grids are rebound only on this path. A fresh load leaves them unbound
                    // after the clearing at the top.
                    await AssignItemSourceToGrid();
                }

                #endregion Load Existing Reconciliation Data

                // The section summaries are reloaded on both paths, after any processing, so their
                // figures reflect the collections just built.
                await LoadB2BReconciliationSummary();
                await LoadB2BAReconciliationSummary();
                await LoadCdnReconciliationSummary();
                await LoadCdnaReconciliationSummary();
            }
            catch (Exception ex)
            {
                // Failures from the database reads, the parsing or the saves are logged through
                // the progress panel. The method then continues to the last line instead of
                // throwing.
                Logger.DBError(ex, ProgressPanel);
            }
            // Reached after both success and a caught failure. The two early validation returns
            // set this flag themselves because they skip this line.
            ProgressPanel.inProgress = false;
        }

        #endregion Load Reconcile Data
    }
}
