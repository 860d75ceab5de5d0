/*
 * Builds the row collections for an annual GSTR-2B reconciliation screen by reading auto-filled
 * GSTR-2B records and saved purchase-register records from two database contexts. Auto-filled B2B,
 * B2BA, CDNR, CDNRA and IMPG-SEZ lines are grouped per supplier GSTIN and document, their tax
 * columns are summed into one AnnualPurchaseRegisterInfo row per document, and the rows go into
 * the DataSourceAutoFill* collections. Purchase-register detail rows are normalised and added to
 * DataSourcePurchaseReg. When asked to, the stored reconciliation flags are zeroed in both
 * contexts and saved. The per-category processing steps then run for existing data, and the
 * reconciliation summaries are loaded last. Progress text is pushed to ProgressPanel throughout
 * and its busy flag is cleared at the end, also after a logged exception.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvviTo.Core;
using EvviTo.Controls.GSTR.Tools;
using static EvviTo.Core.Gstr2B;
using static EvviTo.Core.AnnualPurchaseRegisterModel;


namespace EvviTo.Controls.GSTR
{

    public partial class GSTR2BAnnualReconciliation : ApiUCBase
    {

        /// <summary>
        /// Rebuilds every data source and summary for the screen. IsExistingData true additionally
        /// runs the Process*DataAndCount steps and AssignItemSourceToGrid before the summaries.
        /// ResetReconciliationFlag true zeroes ReconcilationFlag on the built rows and on the
        /// loaded entities, then saves both contexts. Callers await this on the UI thread, since it
        /// sets grid ItemsSource and reads chkMatchPRFY directly. The period inputs
        /// FromMonthAutoFill, ToMonthAutoFill and FYAutoFill, and FYSavedData with TaxPayerID, must
        /// already be set.
        /// </summary>
        private async Task LoadReconcileData(bool IsExistingData, bool ResetReconciliationFlag = false)
        {
            // Every result grid is detached from its old collection before any rebuilding starts.
            // If a load fails or returns early, the grids stay empty rather than showing rows from
            // a previous load mixed with new ones.
            sfB2bExactMatchInv.ItemsSource = null;
            sfB2bPartialMatchInv.ItemsSource = null;
            sfB2bProbableMatchInv.ItemsSource = null;
            sfB2bMismatchInv.ItemsSource = null;
            sfB2bNotInPRDataInv.ItemsSource = null;
            sfB2bNotInGSTR2BInv.ItemsSource = null;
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
            sfCdnrNotInGSTR2BInv.ItemsSource = null;
            sfCdnraExactMatchInv.ItemsSource = null;
            sfCdnraPartialMatchInv.ItemsSource = null;
            sfCdnraProbableMatchInv.ItemsSource = null;
            sfCdnraMismatchInv.ItemsSource = null;
            sfCdnraNotInPRDataInv.ItemsSource = null;
            //------------------------------------------------------------
            ProgressPanel.inProgress = true;
            // Progress text and both last-action messages are cleared so that nothing from an
            // earlier run stays on the panel while this load is in progress.
            ProgressPanel.progressText = "";
            ProgressPanel.apiLastAction = "";
            ProgressPanel.dbLastAction = "";
            // Fresh collections are created instead of clearing the old ones. Anything still
            // holding a reference to a previous collection keeps the old rows, and everything
            // below fills only these new instances.
            DataSourceAutoFillB2B = new ObservableCollection<AnnualPurchaseRegisterInfo>();
            DataSourceAutoFillB2BA = new ObservableCollection<AnnualPurchaseRegisterInfo>();

            DataSourceAutoFillCDNR = new ObservableCollection<AnnualPurchaseRegisterInfo>();
            DataSourceAutoFillCDNRA = new ObservableCollection<AnnualPurchaseRegisterInfo>();
            DataSourceAutoFillImpgSez = new ObservableCollection<AnnualPurchaseRegisterInfo>();
            DataSourcePurchaseReg = new ObservableCollection<AnnualPurchaseRegisterInfo>();

            // The short awaited delay hands control back to the dispatcher, so the new progress
            // text can be drawn before the synchronous database query blocks the UI thread. The
            // same pattern is used before each later step.
            ProgressPanel.progressText = "Getting Auto Filled Data from DB...";
            await Task.Delay(20);
            try
            {
                // Holds the MMyyyy filing periods to query when a from/to range is selected. It
                // stays empty when the whole year is loaded through the "00" branch.
                List<string> FilingPeriodCollection = new List<string>();
                ObservableCollection<Gstr2B> gstr2BData = new ObservableCollection<Gstr2B>();
                // A month value of "00" in either box means the whole financial year. In that case
                // the range walk is skipped and all twelve periods from April to March are
                // queried.
                if (FromMonthAutoFill == "00" || ToMonthAutoFill == "00")
                {
                    // Filing periods are month plus year. April to December take the first four
                    // characters of FYAutoFill, and January to March take the four characters
                    // starting at index 5. For FYAutoFill "2023-2024" the list is 042023 … 122023,
                    // 012024, 022024, 032024.
                    var FilingPeriodList = new[]
                    {
                        "04" + FYAutoFill.Substring(0, 4),"05" + FYAutoFill.Substring(0, 4),"06" + FYAutoFill.Substring(0, 4),"07" + FYAutoFill.Substring(0, 4),
                        "08" + FYAutoFill.Substring(0, 4),"09" + FYAutoFill.Substring(0, 4),"10" + FYAutoFill.Substring(0, 4),
                        "11" + FYAutoFill.Substring(0, 4),"12" + FYAutoFill.Substring(0, 4),"01" + FYAutoFill.Substring(5, 4),
                        "02" + FYAutoFill.Substring(5, 4),"03" + FYAutoFill.Substring(5, 4) };

                    // Loads every GSTR-2B header of this taxpayer whose FilingPeriod is in the
                    // list. Contains over a local array becomes an IN filter in the database
                    // query. Materialising with ToList means the foreach further down works on
                    // in-memory entities tracked by DatabaseContextAutoFill.
                    gstr2BData = new ObservableCollection<Gstr2B>(DatabaseContextAutoFill.dbGstr2B
                     .Where(s => s.ClientId == TaxPayerID
                     && FilingPeriodList.Contains(s.FilingPeriod)).ToList());

                }
                else
                {
                    // "01" is prefixed and the result is parsed with ddMMyyyy, so both periods
                    // must be six-digit MMyyyy strings, or ParseExact throws and the catch block
                    // logs the error. The dates are used only to compare the two ends of the
                    // range.
                    string fromPeriod = Shared.GetReturnFilingPeriod(FromMonthAutoFill, FYAutoFill);
                    string toPeriod = Shared.GetReturnFilingPeriod(ToMonthAutoFill, FYAutoFill);
                    DateTime fromDate = DateTime.ParseExact("01" + fromPeriod, "ddMMyyyy", new CultureInfo("en-US"));
                    DateTime toDate = DateTime.ParseExact("01" + toPeriod, "ddMMyyyy", new CultureInfo("en-US"));

                    // A range that starts after it ends is rejected with a message. The busy flag
                    // is cleared here because this return skips the final reset at the end of the
                    // method.
                    if (fromDate > toDate)
                    {
                        System.Windows.MessageBox.Show("Auto Filled Data From period must be before To Period");
                        ProgressPanel.inProgress = false;
                        return;
                    }
                    if (FromMonthAutoFill == null && ToMonthAutoFill == null)
                    {
                        System.Windows.MessageBox.Show("Auto Filled Data From period & To Period not selected.");
                        ProgressPanel.inProgress = false;
                        return;
                    }
                    // The range is walked month by month from fromPeriod and each period is
                    // collected, including both ends. When from and to are the same month, only
                    // that one period is added and the loop is skipped.
                    string s1 = fromPeriod;
                    FilingPeriodCollection.Add(s1);
                    if (fromDate != toDate)
                    {
                        do
                        {
                            // The stepping follows the financial year order. December rolls over
                            // to January of the second year. January to March stay in the second
                            // year. Any other month moves forward within the first year. For
                            // 112023 to 022024 with FYAutoFill "2023-2024", the walk collects
                            // 112023, 122023, 012024, 022024. The loop stops only when s1 equals
                            // toPeriod exactly, so toPeriod must be one of the strings this
                            // stepping produces.
                            if (s1.Substring(0, 2) == "12")
                                s1 = "01" + FYAutoFill.Substring(5);
                            else if (s1.Substring(0, 2) == "01" || s1.Substring(0, 2) == "02" || s1.Substring(0, 2) == "03")
                            {
                                int temp = Convert.ToInt16(s1.Substring(0, 2)) + 1;
                                s1 = temp.ToString("D2") + FYAutoFill.Substring(5);
                            }
                            else
                            {
                                int temp = Convert.ToInt16(s1.Substring(0, 2)) + 1;
                                s1 = temp.ToString("D2") + FYAutoFill.Substring(0, 4);
                            }
                            FilingPeriodCollection.Add(s1);
                        } while (s1 != toPeriod);
                    }
                    // The query runs only when both months are non-null. If it is skipped,
                    // gstr2BData stays the empty collection created above and no auto-filled rows
                    // are built.
                    if (FromMonthAutoFill != null && ToMonthAutoFill != null)
                    {
                        ProgressPanel.progressText = "Fetching Auto Filled Data for GSTR-2B for selected period...";
                        await Task.Delay(10);
                        gstr2BData = new ObservableCollection<Gstr2B>(DatabaseContextAutoFill.dbGstr2B
                        .Where(s => s.ClientId == TaxPayerID
                        && FilingPeriodCollection.Contains(s.FilingPeriod)).ToList());
                    }
                }
                // Each loaded GSTR-2B header is one filing period. Its five document lists are
                // turned into rows in turn, and every row records that header's FilingPeriod. The
                // B2BA and CDNRA removal passes inside this loop scan the whole accumulated
                // collections, not only the current period's rows.
                foreach (var item in gstr2BData)
                {
                    // Supplier GSTINs are trimmed and upper-cased before Distinct. Lines that
                    // differ only in case or padding therefore land under one key, and every later
                    // match compares against the same normalised form.
                    var distinctCtins = item.DocB2b.Select(x => x.Ctin.Trim().ToUpper()).Distinct().ToList();
                    if (distinctCtins != null)
                    {
                        foreach (var b2bCtin in distinctCtins)
                        {
                            // Projects each line onto an anonymous type and applies Distinct.
                            // Anonymous types compare every property by value, so invoice lines
                            // that repeat the same header fields collapse into one entry. Two
                            // lines of one invoice that differ in any listed field, for example
                            // SupplierFilingDate, stay separate and produce two rows. The order is
                            // by type, then date, then number, which is the order rows are added.
                            var distinctItemB2BAutoFill = item.DocB2b.Where(x => x.Ctin.Trim().ToUpper() == b2bCtin)
                            .Select(x => new
                            {
                                InvoiceDate = x.InvoiceDate,
                                InvoiceNumber = x.InvoiceNumber,
                                InvoiceValue = x.InvoiceValue,
                                InvoiceType = x.InvoiceType,
                                SupplierFilingDate = x.SupplierFilingDate,
                                SupplierFilingPeriod = x.SupplierFilingPeriod,
                                ITCAvailability = x.ITCAvailability,
                                ReasonItcUnavailability = x.ReasonItcUnavailability
                            })
                            .Distinct().OrderBy(x => x.InvoiceType).ThenBy(x => x.InvoiceDate).ThenBy(x => x.InvoiceNumber).ToList();

                            if (distinctItemB2BAutoFill != null)
                            {
                                foreach (var itemB2BAutoFill in distinctItemB2BAutoFill)
                                {
                                    // One row per distinct invoice entry. Id and
                                    // PurchaseRegisterId are 0, which marks the row as not coming
                                    // from a saved purchase-register record.
                                    AnnualPurchaseRegisterInfo info = new AnnualPurchaseRegisterInfo();
                                    info.Id = 0;
                                    info.ActionFlag = "";
                                    // Each tax column is the total over every line of the same
                                    // GSTIN, invoice type, date and number. The match ignores the
                                    // other projected fields, so an invoice with two rate lines
                                    // gets both lines added together. If Distinct produced two
                                    // entries for that invoice, each of them carries the full
                                    // total.
                                    info.Cess = item.DocB2b.Where(x => x.Ctin.Trim().ToUpper() == b2bCtin
                                    && x.InvoiceType == itemB2BAutoFill.InvoiceType
                                    && x.InvoiceDate == itemB2BAutoFill.InvoiceDate
                                    && x.InvoiceNumber == itemB2BAutoFill.InvoiceNumber).Sum(x => x.Cess) ?? 0;
                                    info.Cgst = item.DocB2b.Where(x => x.Ctin.Trim().ToUpper() == b2bCtin
                                    && x.InvoiceType == itemB2BAutoFill.InvoiceType
                                    && x.InvoiceDate == itemB2BAutoFill.InvoiceDate
                                    && x.InvoiceNumber == itemB2BAutoFill.InvoiceNumber).Sum(x => x.Cgst) ?? 0;
                                    info.SupplierFilingDate = itemB2BAutoFill.SupplierFilingDate;
                                    info.SupplierFilingPeriod = itemB2BAutoFill.SupplierFilingPeriod;
                                    // Takes the trade name from the first line of this GSTIN. Such
                                    // a line always exists because the GSTIN came from the same
                                    // list. A null name becomes an empty string so the fallback
                                    // below can check it.
                                    info.TradeName = item.DocB2b.FirstOrDefault(x => x.Ctin.Trim().ToUpper() == b2bCtin).TradeName ?? "";

                                    // When GSTR-2B gives no trade name, the GSTIN master list for
                                    // this taxpayer is searched. Its trader name is preferred and
                                    // the legal name is used when the trader name is empty. No
                                    // lookup happens if SearchTaxPayerDBContext is null.
                                    if (String.IsNullOrEmpty(info.TradeName) && SearchTaxPayerDBContext != null)
                                    {
                                        var taxPayerInfo = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x =>
                                        x.TPClientId == TaxPayerID &&
                                        x.GSTIN.Trim().ToUpper() == b2bCtin.Trim().ToUpper());

                                        if (taxPayerInfo != null)
                                        {
                                            if (!String.IsNullOrEmpty(taxPayerInfo.TraderName))
                                            {
                                                info.TradeName = taxPayerInfo.TraderName ?? "";
                                            }
                                            else
                                            {
                                                info.TradeName = taxPayerInfo.LegalName ?? "";
                                            }
                                        }
                                    }


                                    info.ITCAvailability = itemB2BAutoFill.ITCAvailability;
                                    info.ReasonItcUnavailability = itemB2BAutoFill.ReasonItcUnavailability;
                                    info.DocumentDate = itemB2BAutoFill.InvoiceDate;
                                    info.DocumentNumber = itemB2BAutoFill.InvoiceNumber;
                                    info.DocumentType = "I";
                                    info.FilingPeriod = item.FilingPeriod;
                                    info.Igst = item.DocB2b.Where(x => x.Ctin.Trim().ToUpper() == b2bCtin
                                    && x.InvoiceType == itemB2BAutoFill.InvoiceType
                                    && x.InvoiceDate == itemB2BAutoFill.InvoiceDate
                                    && x.InvoiceNumber == itemB2BAutoFill.InvoiceNumber).Sum(x => x.Igst) ?? 0;
                                    info.ITCEntitlement = "";
                                    info.Sgst = item.DocB2b.Where(x => x.Ctin.Trim().ToUpper() == b2bCtin
                                    && x.InvoiceType == itemB2BAutoFill.InvoiceType
                                    && x.InvoiceDate == itemB2BAutoFill.InvoiceDate
                                    && x.InvoiceNumber == itemB2BAutoFill.InvoiceNumber).Sum(x => x.Sgst) ?? 0;
                                    info.SupplierGstin = b2bCtin;
                                    info.TaxableValue = item.DocB2b.Where(x => x.Ctin.Trim().ToUpper() == b2bCtin
                                    && x.InvoiceType == itemB2BAutoFill.InvoiceType
                                    && x.InvoiceDate == itemB2BAutoFill.InvoiceDate
                                    && x.InvoiceNumber == itemB2BAutoFill.InvoiceNumber).Sum(x => x.TaxableValue) ?? 0;
                                    // Only the taxable value is rounded to two decimals. The tax
                                    // columns keep whatever precision their sums produced.
                                    info.TaxableValue = Math.Round(info.TaxableValue ?? 0, 2);
                                    // The total tax is the sum of the four tax heads, and the
                                    // total amount adds the taxable value. For example, CGST 90,
                                    // SGST 90, IGST 0, cess 0 and taxable 1000 give a TotalTax of
                                    // 180 and a TotalAmount of 1180.
                                    info.TotalTax = info?.Cgst + info?.Sgst + info?.Igst + info?.Cess;
                                    info.TotalAmount = info?.TotalTax + info?.TaxableValue;
                                    // Invoice types become the supply-type labels used by the
                                    // rows. "R" becomes "B2B" and "SEWP" becomes "SEZWP". "DE",
                                    // "SEWOP" and "CBW" keep their own text. Any other type leaves
                                    // TypeOfInwardSupply unset.
                                    switch (itemB2BAutoFill.InvoiceType)
                                    {
                                        case "R":
                                            info.TypeOfInwardSupply = "B2B";
                                            break;
                                        case "DE":
                                            info.TypeOfInwardSupply = "DE";
                                            break;
                                        case "SEWP":
                                            info.TypeOfInwardSupply = "SEZWP";
                                            break;
                                        case "SEWOP":
                                            info.TypeOfInwardSupply = "SEWOP";
                                            break;
                                        case "CBW":
                                            info.TypeOfInwardSupply = "CBW";
                                            break;
                                        default:
                                            break;
                                    }
                                    info.PurchaseRegisterId = 0;
                                    info.ViewMode = "Auto Filled Data";

                                    // Flag "4" and the "Auto Filled Data" view mode mark rows that
                                    // come from GSTR-2B. Purchase-register rows further down get
                                    // "3" and their own view mode.
                                    info.Flag = "4";
                                    // The stored reconciliation state is read from the first
                                    // matching line only. When no line matches, the flag defaults
                                    // to 0.
                                    info.ReconcilationFlag = item.DocB2b.FirstOrDefault(x => x.Ctin.Trim().ToUpper() == b2bCtin
                                    && x.InvoiceType == itemB2BAutoFill.InvoiceType
                                    && x.InvoiceDate == itemB2BAutoFill.InvoiceDate
                                    && x.InvoiceNumber == itemB2BAutoFill.InvoiceNumber)?.ReconcilationFlag ?? 0;
                                    // On reset, the row's flag is zeroed, and so is the flag on
                                    // every matching source line. Those lines are entities of
                                    // DatabaseContextAutoFill, so the SaveChangesAsync after the
                                    // period loop writes the zeros to the database.
                                    if (ResetReconciliationFlag == true)
                                    {
                                        info.ReconcilationFlag = 0;
                                        var b2bData = item.DocB2b.Where(x => x.Ctin.Trim().ToUpper() == b2bCtin
                                        && x.InvoiceType == itemB2BAutoFill.InvoiceType
                                        && x.InvoiceDate == itemB2BAutoFill.InvoiceDate
                                        && x.InvoiceNumber == itemB2BAutoFill.InvoiceNumber).ToList();
                                        if (b2bData != null)
                                        {
                                            foreach (var b2b in b2bData)
                                            {
                                                b2b.ReconcilationFlag = 0;
                                            }
                                        }
                                    }

                                    // The financial year is derived from the document date and is
                                    // used for the optional year filter below. When the date is
                                    // null, FYAsPerDocumentDate keeps its unset value.
                                    if (info.DocumentDate != null)
                                    {
                                        info.FYAsPerDocumentDate = SharedMethod.GetFYFromDocDate(info.DocumentDate);
                                    }

                                    // With the match-FY box ticked, a row is kept only if its
                                    // document-date year equals FYSavedData, the year of the saved
                                    // purchase register. With the box unticked, every row is kept.
                                    if (chkMatchPRFY.IsChecked == true)
                                    {
                                        if (info.FYAsPerDocumentDate == FYSavedData)
                                        {
                                            DataSourceAutoFillB2B.Add(info);
                                        }
                                    }
                                    else
                                    {
                                        DataSourceAutoFillB2B.Add(info);
                                    }

                                }
                            }
                        }
                    }

                    // B2BA lines go through the same grouping, summing, naming, flag and filter
                    // steps as B2B, but they are read from DocB2ba and added to
                    // DataSourceAutoFillB2BA.
                    var distinctCtinsB2BA = item.DocB2ba.Select(x => x.Ctin.Trim().ToUpper()).Distinct().ToList();
                    if (distinctCtinsB2BA != null)
                    {
                        foreach (var b2baCtin in distinctCtinsB2BA)
                        {
                            // Distinct works on the full projected header, just as for B2B. The
                            // sums below still cover every line with the same GSTIN, type, date
                            // and number.
                            var distinctItemB2BAAutoFill = item.DocB2ba.Where(x => x.Ctin.Trim().ToUpper() == b2baCtin)
                            .Select(x => new
                            {
                                InvoiceDate = x.InvoiceDate,
                                InvoiceNumber = x.InvoiceNumber,
                                InvoiceValue = x.InvoiceValue,
                                InvoiceType = x.InvoiceType,
                                SupplierFilingDate = x.SupplierFilingDate,
                                SupplierFilingPeriod = x.SupplierFilingPeriod,
                                ITCAvailability = x.ITCAvailability,
                                ReasonItcUnavailability = x.ReasonItcUnavailability
                            })
                            .Distinct().OrderBy(x => x.InvoiceType).ThenBy(x => x.InvoiceDate).ThenBy(x => x.InvoiceNumber).ToList();

                            if (distinctItemB2BAAutoFill != null)
                            {
                                foreach (var itemB2BAAutoFill in distinctItemB2BAAutoFill)
                                {
                                    AnnualPurchaseRegisterInfo infoB2BA = new AnnualPurchaseRegisterInfo();
                                    infoB2BA.Id = 0;
                                    infoB2BA.ActionFlag = "";
                                    infoB2BA.Cess = item.DocB2ba.Where(x => x.Ctin.Trim().ToUpper() == b2baCtin
                                    && x.InvoiceType == itemB2BAAutoFill.InvoiceType
                                    && x.InvoiceDate == itemB2BAAutoFill.InvoiceDate
                                    && x.InvoiceNumber == itemB2BAAutoFill.InvoiceNumber).Sum(x => x.Cess) ?? 0;
                                    infoB2BA.Cgst = item.DocB2ba.Where(x => x.Ctin.Trim().ToUpper() == b2baCtin
                                    && x.InvoiceType == itemB2BAAutoFill.InvoiceType
                                    && x.InvoiceDate == itemB2BAAutoFill.InvoiceDate
                                    && x.InvoiceNumber == itemB2BAAutoFill.InvoiceNumber).Sum(x => x.Cgst) ?? 0;
                                    infoB2BA.SupplierFilingDate = itemB2BAAutoFill.SupplierFilingDate;
                                    infoB2BA.SupplierFilingPeriod = itemB2BAAutoFill.SupplierFilingPeriod;
                                    infoB2BA.ITCAvailability = itemB2BAAutoFill.ITCAvailability;
                                    infoB2BA.ReasonItcUnavailability = itemB2BAAutoFill.ReasonItcUnavailability;
                                    infoB2BA.DocumentDate = itemB2BAAutoFill.InvoiceDate;
                                    infoB2BA.DocumentNumber = itemB2BAAutoFill.InvoiceNumber;
                                    infoB2BA.DocumentType = "I";
                                    infoB2BA.FilingPeriod = item.FilingPeriod;
                                    infoB2BA.Igst = item.DocB2ba.Where(x => x.Ctin.Trim().ToUpper() == b2baCtin
                                    && x.InvoiceType == itemB2BAAutoFill.InvoiceType
                                    && x.InvoiceDate == itemB2BAAutoFill.InvoiceDate
                                    && x.InvoiceNumber == itemB2BAAutoFill.InvoiceNumber).Sum(x => x.Igst) ?? 0;
                                    infoB2BA.ITCEntitlement = "";
                                    infoB2BA.Sgst = item.DocB2ba.Where(x => x.Ctin.Trim().ToUpper() == b2baCtin
                                    && x.InvoiceType == itemB2BAAutoFill.InvoiceType
                                    && x.InvoiceDate == itemB2BAAutoFill.InvoiceDate
                                    && x.InvoiceNumber == itemB2BAAutoFill.InvoiceNumber).Sum(x => x.Sgst) ?? 0;
                                    infoB2BA.SupplierGstin = b2baCtin;
                                    // Trade-name resolution is the same as for B2B. The name comes
                                    // from the first B2BA line of the GSTIN, with the GSTIN master
                                    // list as fallback.
                                    infoB2BA.TradeName = item.DocB2ba.FirstOrDefault(x => x.Ctin.Trim().ToUpper() == b2baCtin).TradeName ?? "";

                                    if (String.IsNullOrEmpty(infoB2BA.TradeName) && SearchTaxPayerDBContext != null)
                                    {
                                        var taxPayerInfo = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x =>
                                        x.TPClientId == TaxPayerID &&
                                        x.GSTIN.Trim().ToUpper() == b2baCtin.Trim().ToUpper());

                                        if (taxPayerInfo != null)
                                        {
                                            if (!String.IsNullOrEmpty(taxPayerInfo.TraderName))
                                            {
                                                infoB2BA.TradeName = taxPayerInfo.TraderName ?? "";
                                            }
                                            else
                                            {
                                                infoB2BA.TradeName = taxPayerInfo.LegalName ?? "";
                                            }
                                        }

                                    }


                                    infoB2BA.TaxableValue = item.DocB2ba.Where(x => x.Ctin.Trim().ToUpper() == b2baCtin
                                    && x.InvoiceType == itemB2BAAutoFill.InvoiceType
                                    && x.InvoiceDate == itemB2BAAutoFill.InvoiceDate
                                    && x.InvoiceNumber == itemB2BAAutoFill.InvoiceNumber).Sum(x => x.TaxableValue) ?? 0;
                                    // The rounding and totals follow the B2B rows, so B2B and B2BA
                                    // values are comparable in the grids and summaries.
                                    infoB2BA.TaxableValue = Math.Round(infoB2BA.TaxableValue ?? 0, 2);
                                    infoB2BA.TotalTax = infoB2BA?.Cgst + infoB2BA?.Sgst + infoB2BA?.Igst + infoB2BA?.Cess;
                                    infoB2BA.TotalAmount = infoB2BA?.TotalTax + infoB2BA?.TaxableValue;
                                    // The supply-type mapping for B2BA is the same as for B2B, and
                                    // unknown invoice types again leave TypeOfInwardSupply unset.
                                    switch (itemB2BAAutoFill.InvoiceType)
                                    {
                                        case "R":
                                            infoB2BA.TypeOfInwardSupply = "B2B";
                                            break;
                                        case "DE":
                                            infoB2BA.TypeOfInwardSupply = "DE";
                                            break;
                                        case "SEWP":
                                            infoB2BA.TypeOfInwardSupply = "SEZWP";
                                            break;
                                        case "SEWOP":
                                            infoB2BA.TypeOfInwardSupply = "SEWOP";
                                            break;
                                        case "CBW":
                                            infoB2BA.TypeOfInwardSupply = "CBW";
                                            break;
                                        default:
                                            break;
                                    }
                                    infoB2BA.PurchaseRegisterId = 0;
                                    infoB2BA.ViewMode = "Auto Filled Data";

                                    infoB2BA.Flag = "4";
                                    infoB2BA.ReconcilationFlag = item.DocB2ba.FirstOrDefault(x => x.Ctin.Trim().ToUpper() == b2baCtin
                                    && x.InvoiceType == itemB2BAAutoFill.InvoiceType
                                    && x.InvoiceDate == itemB2BAAutoFill.InvoiceDate
                                    && x.InvoiceNumber == itemB2BAAutoFill.InvoiceNumber)?.ReconcilationFlag ?? 0;
                                    // The reset handling is the same as for B2B. It zeroes the row
                                    // and the tracked DocB2ba lines so that the later save
                                    // persists the change.
                                    if (ResetReconciliationFlag == true)
                                    {
                                        infoB2BA.ReconcilationFlag = 0;
                                        var b2baData = item.DocB2ba.Where(x => x.Ctin.Trim().ToUpper() == b2baCtin
                                        && x.InvoiceType == itemB2BAAutoFill.InvoiceType
                                        && x.InvoiceDate == itemB2BAAutoFill.InvoiceDate
                                        && x.InvoiceNumber == itemB2BAAutoFill.InvoiceNumber).ToList();
                                        if (b2baData != null)
                                        {
                                            foreach (var b2a in b2baData)
                                            {
                                                b2a.ReconcilationFlag = 0;
                                            }
                                        }
                                    }

                                    if (infoB2BA.DocumentDate != null)
                                    {
                                        infoB2BA.FYAsPerDocumentDate = SharedMethod.GetFYFromDocDate(infoB2BA.DocumentDate);
                                    }

                                    // The year filter for B2BA uses FYSavedData, as for B2B.
                                    if (chkMatchPRFY.IsChecked == true)
                                    {
                                        if (infoB2BA.FYAsPerDocumentDate == FYSavedData)
                                        {
                                            DataSourceAutoFillB2BA.Add(infoB2BA);
                                        }
                                    }
                                    else
                                    {
                                        DataSourceAutoFillB2BA.Add(infoB2BA);
                                    }
                                }
                            }
                        }
                    }

                    //Delete those entries which were included in B2B but later amended in B2BA
                    var removeB2BFromList = DataSourceAutoFillB2BA.Where(x => x.ReconcilationFlag == 0).ToList();
                    // For each B2BA row whose flag is 0, the first B2B row with the same GSTIN,
                    // document number and document type is removed. Only one B2B row goes per B2BA
                    // row. After a reset every B2BA flag is 0, so every B2B row with a matching
                    // amendment is dropped. A B2BA row with a non-zero stored flag leaves its B2B
                    // counterpart in place.
                    if (removeB2BFromList != null)
                    {
                        foreach (var item2 in removeB2BFromList)
                        {
                            // Date and invoice type are not part of this match, so an amendment
                            // also removes a B2B row whose date differs. Document type is always
                            // "I" on both sides.
                            var itemToBeRemoved = DataSourceAutoFillB2B.FirstOrDefault(x => x.SupplierGstin == item2.SupplierGstin
                            && x.DocumentNumber == item2.DocumentNumber
                            && x.DocumentType == item2.DocumentType);
                            if (itemToBeRemoved != null)
                            {
                                DataSourceAutoFillB2B.Remove(itemToBeRemoved);
                            }
                        }
                    }

                    //---------------------------------
                    var distinctCtinsCdnr = item.DocCdnr.Select(x => x.Ctin.Trim().ToUpper()).Distinct().ToList();
                    //**********************Note*******************************************
                    //in JSON 2B, there exist an entry in ItemCDNR for CDNR as well as CDNR-A
                    //and value of the params is same too
                    //Distinct Clause avoid adding duplicate entries in DataSource of CDNR by checking all params passed
                    //-------------------------------
                    if (distinctCtinsCdnr != null)
                    {
                        // Credit and debit notes follow the same per-GSTIN steps as invoices. The
                        // grouping keys are note type, date and number, and the type mapping uses
                        // NoteSupplyType.
                        foreach (var cdnrCtin in distinctCtinsCdnr)
                        {
                            // The projection includes NoteSupplyType and NoteValue. Entries that
                            // differ only in these fields stay separate, while each of them still
                            // gets the sums of all lines sharing the GSTIN, note type, date and
                            // number.
                            var distinctItemCdnrAutoFill = item.DocCdnr.Where(x => x.Ctin.Trim().ToUpper() == cdnrCtin)
                            .Select(x => new
                            {
                                NoteDate = x.NoteDate,
                                NoteNumber = x.NoteNumber,
                                NoteValue = x.NoteValue,
                                NoteType = x.NoteType,
                                NoteSupplyType = x.NoteSupplyType,
                                SupplierFilingDate = x.SupplierFilingDate,
                                SupplierFilingPeriod = x.SupplierFilingPeriod,
                                ITCAvailability = x.ITCAvailability,
                                ReasonItcUnavailability = x.ReasonItcUnavailability
                            })
                            .Distinct().OrderBy(x => x.NoteType).ThenBy(x => x.NoteSupplyType).ThenBy(x => x.NoteDate).ThenBy(x => x.NoteNumber).ToList();
                            if (distinctItemCdnrAutoFill != null)
                            {
                                foreach (var itemCdnrAutoFill in distinctItemCdnrAutoFill)
                                {
                                    AnnualPurchaseRegisterInfo info = new AnnualPurchaseRegisterInfo();
                                    info.Id = 0;
                                    info.ActionFlag = "";
                                    info.Cess = item.DocCdnr.Where(x => x.Ctin.Trim().ToUpper() == cdnrCtin
                                    && x.NoteType == itemCdnrAutoFill.NoteType
                                    && x.NoteDate == itemCdnrAutoFill.NoteDate
                                    && x.NoteNumber == itemCdnrAutoFill.NoteNumber).Sum(x => x.Cess) ?? 0;
                                    info.Cgst = item.DocCdnr.Where(x => x.Ctin.Trim().ToUpper() == cdnrCtin
                                    && x.NoteType == itemCdnrAutoFill.NoteType
                                    && x.NoteDate == itemCdnrAutoFill.NoteDate
                                    && x.NoteNumber == itemCdnrAutoFill.NoteNumber).Sum(x => x.Cgst) ?? 0;
                                    info.SupplierFilingDate = itemCdnrAutoFill.SupplierFilingDate;
                                    info.SupplierFilingPeriod = itemCdnrAutoFill.SupplierFilingPeriod;
                                    info.ITCAvailability = itemCdnrAutoFill.ITCAvailability;
                                    info.ReasonItcUnavailability = itemCdnrAutoFill.ReasonItcUnavailability;
                                    info.DocumentDate = itemCdnrAutoFill.NoteDate;
                                    info.DocumentNumber = itemCdnrAutoFill.NoteNumber;
                                    // DocumentType is the first character of NoteType. This is the
                                    // value that the CDNRA removal pass matches on. A null or
                                    // empty NoteType leaves DocumentType unset.
                                    if (!String.IsNullOrEmpty(itemCdnrAutoFill.NoteType))
                                    {
                                        info.DocumentType = itemCdnrAutoFill.NoteType.Substring(0, 1);
                                    }

                                    info.FilingPeriod = item.FilingPeriod;
                                    info.Igst = item.DocCdnr.Where(x => x.Ctin.Trim().ToUpper() == cdnrCtin
                                    && x.NoteType == itemCdnrAutoFill.NoteType
                                    && x.NoteDate == itemCdnrAutoFill.NoteDate
                                    && x.NoteNumber == itemCdnrAutoFill.NoteNumber).Sum(x => x.Igst) ?? 0;
                                    info.ITCEntitlement = "";
                                    info.Sgst = item.DocCdnr.Where(x => x.Ctin.Trim().ToUpper() == cdnrCtin
                                    && x.NoteType == itemCdnrAutoFill.NoteType
                                    && x.NoteDate == itemCdnrAutoFill.NoteDate
                                    && x.NoteNumber == itemCdnrAutoFill.NoteNumber).Sum(x => x.Sgst) ?? 0;
                                    info.SupplierGstin = cdnrCtin;
                                    // The trade name comes from the first CDNR line of this GSTIN,
                                    // with the same master-list fallback as invoices.
                                    info.TradeName = item.DocCdnr.FirstOrDefault(x => x.Ctin.Trim().ToUpper() == cdnrCtin).TradeName ?? "";

                                    if (String.IsNullOrEmpty(info.TradeName) && SearchTaxPayerDBContext != null)
                                    {
                                        var taxPayerInfo = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x =>
                                        x.TPClientId == TaxPayerID &&
                                        x.GSTIN.Trim().ToUpper() == cdnrCtin.Trim().ToUpper());

                                        if (taxPayerInfo != null)
                                        {
                                            if (!String.IsNullOrEmpty(taxPayerInfo.TraderName))
                                            {
                                                info.TradeName = taxPayerInfo.TraderName ?? "";
                                            }
                                            else
                                            {
                                                info.TradeName = taxPayerInfo.LegalName ?? "";
                                            }
                                        }

                                    }


                                    info.TaxableValue = item.DocCdnr.Where(x => x.Ctin.Trim().ToUpper() == cdnrCtin
                                    && x.NoteType == itemCdnrAutoFill.NoteType
                                    && x.NoteDate == itemCdnrAutoFill.NoteDate
                                    && x.NoteNumber == itemCdnrAutoFill.NoteNumber).Sum(x => x.TaxableValue) ?? 0;
                                    // Rounding and totals are the same as for invoices: TotalTax
                                    // sums four heads and TotalAmount adds the rounded taxable
                                    // value.
                                    info.TaxableValue = Math.Round(info.TaxableValue ?? 0, 2);
                                    info.TotalTax = info?.Cgst + info?.Sgst + info?.Igst + info?.Cess;
                                    info.TotalAmount = info?.TotalTax + info?.TaxableValue;
                                    // Note rows are labelled by their supply type, using the same
                                    // mapping table as invoices. Values outside the table leave
                                    // TypeOfInwardSupply unset.
                                    switch (itemCdnrAutoFill.NoteSupplyType)
                                    {
                                        case "R":
                                            info.TypeOfInwardSupply = "B2B";
                                            break;
                                        case "DE":
                                            info.TypeOfInwardSupply = "DE";
                                            break;
                                        case "SEWP":
                                            info.TypeOfInwardSupply = "SEZWP";
                                            break;
                                        case "SEWOP":
                                            info.TypeOfInwardSupply = "SEWOP";
                                            break;
                                        case "CBW":
                                            info.TypeOfInwardSupply = "CBW";
                                            break;
                                        default:
                                            break;
                                    }
                                    info.PurchaseRegisterId = 0;
                                    info.ViewMode = "Auto Filled Data";

                                    info.Flag = "4";
                                    // The reconciliation flag is read from the first line matching
                                    // GSTIN, note type, date and number, or defaults to 0.
                                    info.ReconcilationFlag = item.DocCdnr.FirstOrDefault(x => x.Ctin.Trim().ToUpper() == cdnrCtin
                                    && x.NoteType == itemCdnrAutoFill.NoteType
                                    && x.NoteDate == itemCdnrAutoFill.NoteDate
                                    && x.NoteNumber == itemCdnrAutoFill.NoteNumber)?.ReconcilationFlag ?? 0;

                                    // On reset, the row and every matching tracked DocCdnr line
                                    // are zeroed, and the database save after the period loop
                                    // persists them.
                                    if (ResetReconciliationFlag == true)
                                    {
                                        info.ReconcilationFlag = 0;
                                        var cdnrData = item.DocCdnr.Where(x => x.Ctin.Trim().ToUpper() == cdnrCtin
                                    && x.NoteType == itemCdnrAutoFill.NoteType
                                    && x.NoteDate == itemCdnrAutoFill.NoteDate
                                    && x.NoteNumber == itemCdnrAutoFill.NoteNumber).ToList();
                                        if (cdnrData != null)
                                        {
                                            foreach (var cdnr in cdnrData)
                                            {
                                                cdnr.ReconcilationFlag = 0;
                                            }

                                        }
                                    }

                                    if (info.DocumentDate != null)
                                    {
                                        info.FYAsPerDocumentDate = SharedMethod.GetFYFromDocDate(info.DocumentDate);
                                    }

                                    // The year filter for notes compares against FYSavedData, as
                                    // for invoices.
                                    if (chkMatchPRFY.IsChecked == true)
                                    {
                                        if (info.FYAsPerDocumentDate == FYSavedData)
                                        {
                                            DataSourceAutoFillCDNR.Add(info);
                                        }
                                    }
                                    else
                                    {
                                        DataSourceAutoFillCDNR.Add(info);
                                    }
                                }
                            }

                        }
                    }

                    // CDNRA lines are processed exactly like CDNR lines and are added to
                    // DataSourceAutoFillCDNRA.
                    var distinctCtinsCdnrA = item.DocCdnra.Select(x => x.Ctin.Trim().ToUpper()).Distinct().ToList();
                    //**********************Note*******************************************
                    //in JSON 2B, there exist an entry in ItemCDNR for CDNR as well as CDNR-A
                    //and value of the params is same too
                    //Distinct Clause avoid adding duplicate entries in DataSource of CDNR by checking all params passed
                    //-------------------------------
                    if (distinctCtinsCdnrA != null)
                    {
                        foreach (var cdnraCtin in distinctCtinsCdnrA)
                        {
                            var distinctItemCdnraAutoFill = item.DocCdnra.Where(x => x.Ctin.Trim().ToUpper() == cdnraCtin)
                            .Select(x => new
                            {
                                NoteDate = x.NoteDate,
                                NoteNumber = x.NoteNumber,
                                NoteValue = x.NoteValue,
                                NoteType = x.NoteType,
                                NoteSupplyType = x.NoteSupplyType,
                                SupplierFilingDate = x.SupplierFilingDate,
                                SupplierFilingPeriod = x.SupplierFilingPeriod,
                                ITCAvailability = x.ITCAvailability,
                                ReasonItcUnavailability = x.ReasonItcUnavailability
                            })
                            .Distinct().OrderBy(x => x.NoteType).ThenBy(x => x.NoteSupplyType).ThenBy(x => x.NoteDate).ThenBy(x => x.NoteNumber).ToList();
                            if (distinctItemCdnraAutoFill != null)
                            {
                                foreach (var itemCdnraAutoFill in distinctItemCdnraAutoFill)
                                {
                                    AnnualPurchaseRegisterInfo info = new AnnualPurchaseRegisterInfo();
                                    info.Id = 0;
                                    info.ActionFlag = "";
                                    info.Cess = item.DocCdnra.Where(x => x.Ctin.Trim().ToUpper() == cdnraCtin
                                    && x.NoteType == itemCdnraAutoFill.NoteType
                                    && x.NoteDate == itemCdnraAutoFill.NoteDate
                                    && x.NoteNumber == itemCdnraAutoFill.NoteNumber).Sum(x => x.Cess) ?? 0;
                                    info.Cgst = item.DocCdnra.Where(x => x.Ctin.Trim().ToUpper() == cdnraCtin
                                    && x.NoteType == itemCdnraAutoFill.NoteType
                                    && x.NoteDate == itemCdnraAutoFill.NoteDate
                                    && x.NoteNumber == itemCdnraAutoFill.NoteNumber).Sum(x => x.Cgst) ?? 0;
                                    info.SupplierFilingDate = itemCdnraAutoFill.SupplierFilingDate;
                                    info.SupplierFilingPeriod = itemCdnraAutoFill.SupplierFilingPeriod;
                                    info.ITCAvailability = itemCdnraAutoFill.ITCAvailability;
                                    info.ReasonItcUnavailability = itemCdnraAutoFill.ReasonItcUnavailability;
                                    info.DocumentDate = itemCdnraAutoFill.NoteDate;
                                    info.DocumentNumber = itemCdnraAutoFill.NoteNumber;
                                    if (!String.IsNullOrEmpty(itemCdnraAutoFill.NoteType))
                                    {
                                        // DocumentType is taken from the first character of the
                                        // amended note type. It must match the CDNR row's type for
                                        // the removal pass below to find that row.
                                        info.DocumentType = itemCdnraAutoFill.NoteType.Substring(0, 1);
                                    }

                                    info.FilingPeriod = item.FilingPeriod;
                                    info.Igst = item.DocCdnra.Where(x => x.Ctin.Trim().ToUpper() == cdnraCtin
                                    && x.NoteType == itemCdnraAutoFill.NoteType
                                    && x.NoteDate == itemCdnraAutoFill.NoteDate
                                    && x.NoteNumber == itemCdnraAutoFill.NoteNumber).Sum(x => x.Igst) ?? 0;
                                    info.ITCEntitlement = "";
                                    info.Sgst = item.DocCdnra.Where(x => x.Ctin.Trim().ToUpper() == cdnraCtin
                                    && x.NoteType == itemCdnraAutoFill.NoteType
                                    && x.NoteDate == itemCdnraAutoFill.NoteDate
                                    && x.NoteNumber == itemCdnraAutoFill.NoteNumber).Sum(x => x.Sgst) ?? 0;
                                    info.SupplierGstin = cdnraCtin;
                                    // The trade name is looked up the same way as for the other
                                    // categories.
                                    info.TradeName = item.DocCdnra.FirstOrDefault(x => x.Ctin.Trim().ToUpper() == cdnraCtin).TradeName ?? "";

                                    if (String.IsNullOrEmpty(info.TradeName) && SearchTaxPayerDBContext != null)
                                    {
                                        var taxPayerInfo = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x =>
                                        x.TPClientId == TaxPayerID &&
                                        x.GSTIN.Trim().ToUpper() == cdnraCtin.Trim().ToUpper());

                                        if (taxPayerInfo != null)
                                        {
                                            if (!String.IsNullOrEmpty(taxPayerInfo.TraderName))
                                            {
                                                info.TradeName = taxPayerInfo.TraderName ?? "";
                                            }
                                            else
                                            {
                                                info.TradeName = taxPayerInfo.LegalName ?? "";
                                            }
                                        }

                                    }


                                    info.TaxableValue = item.DocCdnra.Where(x => x.Ctin.Trim().ToUpper() == cdnraCtin
                                    && x.NoteType == itemCdnraAutoFill.NoteType
                                    && x.NoteDate == itemCdnraAutoFill.NoteDate
                                    && x.NoteNumber == itemCdnraAutoFill.NoteNumber).Sum(x => x.TaxableValue) ?? 0;
                                    info.TaxableValue = Math.Round(info.TaxableValue ?? 0, 2);
                                    info.TotalTax = info?.Cgst + info?.Sgst + info?.Igst + info?.Cess;
                                    info.TotalAmount = info?.TotalTax + info?.TaxableValue;
                                    // The supply-type mapping is the same as for CDNR.
                                    switch (itemCdnraAutoFill.NoteSupplyType)
                                    {
                                        case "R":
                                            info.TypeOfInwardSupply = "B2B";
                                            break;
                                        case "DE":
                                            info.TypeOfInwardSupply = "DE";
                                            break;
                                        case "SEWP":
                                            info.TypeOfInwardSupply = "SEZWP";
                                            break;
                                        case "SEWOP":
                                            info.TypeOfInwardSupply = "SEWOP";
                                            break;
                                        case "CBW":
                                            info.TypeOfInwardSupply = "CBW";
                                            break;
                                        default:
                                            break;
                                    }
                                    info.PurchaseRegisterId = 0;
                                    info.ViewMode = "Auto Filled Data";

                                    info.Flag = "4";
                                    info.ReconcilationFlag = item.DocCdnra.FirstOrDefault(x => x.Ctin.Trim().ToUpper() == cdnraCtin
                                    && x.NoteType == itemCdnraAutoFill.NoteType
                                    && x.NoteDate == itemCdnraAutoFill.NoteDate
                                    && x.NoteNumber == itemCdnraAutoFill.NoteNumber)?.ReconcilationFlag ?? 0;
                                    // The reset zeroes the row and the DocCdnra entity lines, to
                                    // be saved with the auto-fill context.
                                    if (ResetReconciliationFlag == true)
                                    {
                                        info.ReconcilationFlag = 0;
                                        var cdnraData = item.DocCdnra.Where(x => x.Ctin.Trim().ToUpper() == cdnraCtin
                                    && x.NoteType == itemCdnraAutoFill.NoteType
                                    && x.NoteDate == itemCdnraAutoFill.NoteDate
                                    && x.NoteNumber == itemCdnraAutoFill.NoteNumber).ToList();
                                        if (cdnraData != null)
                                        {
                                            foreach (var cdnra in cdnraData)
                                            {
                                                cdnra.ReconcilationFlag = 0;
                                            }
                                        }
                                    }

                                    if (info.DocumentDate != null)
                                    {
                                        info.FYAsPerDocumentDate = SharedMethod.GetFYFromDocDate(info.DocumentDate);
                                    }

                                    if (chkMatchPRFY.IsChecked == true)
                                    {
                                        if (info.FYAsPerDocumentDate == FYSavedData)
                                        {
                                            DataSourceAutoFillCDNRA.Add(info);
                                        }
                                    }
                                    else
                                    {
                                        DataSourceAutoFillCDNRA.Add(info);
                                    }
                                }
                            }

                        }
                    }


                    // Same rule as for B2B and B2BA. Each CDNRA row with flag 0 removes the first
                    // CDNR row with the same GSTIN, note number and first-letter note type, so a
                    // note and its amendment are not both listed.
                    var removeCDNRFromList = DataSourceAutoFillCDNRA.Where(x => x.ReconcilationFlag == 0).ToList();
                    if (removeCDNRFromList != null)
                    {
                        foreach (var item2 in removeCDNRFromList)
                        {
                            var itemToBeRemoved = DataSourceAutoFillCDNR.FirstOrDefault(x => x.SupplierGstin == item2.SupplierGstin
                            && x.DocumentNumber == item2.DocumentNumber
                            && x.DocumentType == item2.DocumentType);
                            if (itemToBeRemoved != null)
                            {
                                DataSourceAutoFillCDNR.Remove(itemToBeRemoved);
                            }
                        }
                    }


                    //-------------------Import SEZ-----------------------

                    var distinctCtinsImpgSez = item.DocImpgSez.Select(x => x.Ctin.Trim().ToUpper()).Distinct().ToList();
                    if (distinctCtinsImpgSez != null)
                    {
                        foreach (var impgSezCtin in distinctCtinsImpgSez)
                        {
                            // Bill-of-entry lines are grouped on date, number, total taxable value
                            // and supplier filing period. The sums below match only on GSTIN, date
                            // and number.
                            var distinctItemImpgSezAutoFill = item.DocImpgSez.Where(x => x.Ctin.Trim().ToUpper() == impgSezCtin)
                            .Select(x => new
                            {
                                BillOfEntryDate = x.BillOfEntryDate,
                                BillOfEntryNumber = x.BillOfEntryNumber,
                                TotalTaxableValue = x.TotalTaxableValue,
                                SupplierFilingPeriod = x.SupplierFilingPeriod
                            })
                            .Distinct().
                            OrderBy(x => x.BillOfEntryDate).
                            ThenBy(x => x.BillOfEntryNumber).
                            ToList();
                            if (distinctItemImpgSezAutoFill != null)
                            {
                                foreach (var itemImpgSezAutoFill in distinctItemImpgSezAutoFill)
                                {
                                    AnnualPurchaseRegisterInfo info = new AnnualPurchaseRegisterInfo();
                                    info.Id = 0;
                                    info.ActionFlag = "";
                                    // Only IGST and cess are summed for these rows. CGST and SGST
                                    // are never set, and the total tax below is just IGST plus
                                    // cess.
                                    info.Igst = item.DocImpgSez.Where(x => x.Ctin.Trim().ToUpper() == impgSezCtin
                                     && x.BillOfEntryDate == itemImpgSezAutoFill.BillOfEntryDate
                                     && x.BillOfEntryNumber == itemImpgSezAutoFill.BillOfEntryNumber).Sum(x => x.TotalIgst) ?? 0;
                                    info.Cess = item.DocImpgSez.Where(x => x.Ctin.Trim().ToUpper() == impgSezCtin
                                     && x.BillOfEntryDate == itemImpgSezAutoFill.BillOfEntryDate
                                     && x.BillOfEntryNumber == itemImpgSezAutoFill.BillOfEntryNumber).Sum(x => x.TotalCess) ?? 0;
                                    info.SupplierFilingPeriod = itemImpgSezAutoFill.SupplierFilingPeriod;
                                    // The trade name comes from the first line of this GSTIN, with
                                    // the same master-list fallback.
                                    info.TradeName = item.DocImpgSez.FirstOrDefault(x => x.Ctin.Trim().ToUpper() == impgSezCtin).TradeName ?? "";

                                    if (String.IsNullOrEmpty(info.TradeName) && SearchTaxPayerDBContext != null)
                                    {
                                        var taxPayerInfo = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x =>
                                        x.TPClientId == TaxPayerID &&
                                        x.GSTIN.Trim().ToUpper() == impgSezCtin.Trim().ToUpper());

                                        if (taxPayerInfo != null)
                                        {
                                            if (!String.IsNullOrEmpty(taxPayerInfo.TraderName))
                                            {
                                                info.TradeName = taxPayerInfo.TraderName ?? "";
                                            }
                                            else
                                            {
                                                info.TradeName = taxPayerInfo.LegalName ?? "";
                                            }
                                        }

                                    }


                                    // DocumentType is fixed to "I". SupplierFilingDate, ITC
                                    // availability and the unavailability reason are not set for
                                    // these rows.
                                    info.DocumentDate = itemImpgSezAutoFill.BillOfEntryDate;
                                    info.DocumentNumber = itemImpgSezAutoFill.BillOfEntryNumber;
                                    info.DocumentType = "I";
                                    info.FilingPeriod = item.FilingPeriod;
                                    info.ITCEntitlement = "";
                                    info.SupplierGstin = impgSezCtin;
                                    info.TaxableValue = item.DocImpgSez.Where(x => x.Ctin.Trim().ToUpper() == impgSezCtin
                                    && x.BillOfEntryDate == itemImpgSezAutoFill.BillOfEntryDate
                                     && x.BillOfEntryNumber == itemImpgSezAutoFill.BillOfEntryNumber).Sum(x => x.TotalTaxableValue) ?? 0;
                                    info.TaxableValue = Math.Round(info.TaxableValue ?? 0, 2);
                                    info.TotalTax = info?.Igst + info?.Cess;
                                    info.TotalAmount = info?.TotalTax + info?.TaxableValue;
                                    // The supply type depends on the tax amount. Any positive IGST
                                    // plus cess gives "SEZWP", and zero or less gives "SEZWOP".
                                    // For example, IGST 180 with cess 0 gives "SEZWP".
                                    info.TypeOfInwardSupply = info.TotalTax > 0 ? "SEZWP" : "SEZWOP";
                                    info.PurchaseRegisterId = 0;
                                    info.ViewMode = "Auto Filled Data";

                                    info.Flag = "4";
                                    info.ReconcilationFlag = item.DocImpgSez.FirstOrDefault(x => x.Ctin.Trim().ToUpper() == impgSezCtin
                                     && x.BillOfEntryDate == itemImpgSezAutoFill.BillOfEntryDate
                                     && x.BillOfEntryNumber == itemImpgSezAutoFill.BillOfEntryNumber)?.ReconcilationFlag ?? 0;

                                    // The reset step for bills of entry zeroes the row and the
                                    // tracked DocImpgSez lines.
                                    if (ResetReconciliationFlag == true)
                                    {
                                        info.ReconcilationFlag = 0;
                                        var impgSezData = item.DocImpgSez.Where(x => x.Ctin.Trim().ToUpper() == impgSezCtin
                                     && x.BillOfEntryDate == itemImpgSezAutoFill.BillOfEntryDate
                                     && x.BillOfEntryNumber == itemImpgSezAutoFill.BillOfEntryNumber).ToList();
                                        if (impgSezData != null)
                                        {
                                            foreach (var impgSez in impgSezData)
                                            {
                                                impgSez.ReconcilationFlag = 0;
                                            }
                                        }
                                    }

                                    if (info.DocumentDate != null)
                                    {
                                        info.FYAsPerDocumentDate = SharedMethod.GetFYFromDocDate(info.DocumentDate);
                                    }

                                    // The year filter for bills of entry compares against
                                    // FYSavedData, like the other auto-filled categories.
                                    if (chkMatchPRFY.IsChecked == true)
                                    {
                                        if (info.FYAsPerDocumentDate == FYSavedData)
                                        {
                                            DataSourceAutoFillImpgSez.Add(info);
                                        }
                                    }
                                    else
                                    {
                                        DataSourceAutoFillImpgSez.Add(info);
                                    }
                                }
                            }

                        }
                    }







                }
                //--------------Important Step to save reset ReconcilationFlag of Auto Filled Data into database--------------

                if (ResetReconciliationFlag == true)
                {
                    // Writes the zeroed flags of every tracked GSTR-2B line in one save. It runs
                    // only after all periods are processed, so a failure part way through the loop
                    // leaves the database flags unchanged.
                    await DatabaseContextAutoFill.SaveChangesAsync();
                }


                //---------------------Load Data From Database for PurchaseRegister for Grid-------------------------------------
                ProgressPanel.progressText = "Getting Saved Data [Purchase Register Data] from DB...";
                await Task.Delay(20);

                ObservableCollection<AnnualPurchaseRegisterModel> result = new ObservableCollection<AnnualPurchaseRegisterModel>();
                // Purchase-register headers are selected by taxpayer and by FY equal to
                // FYSavedData, regardless of the auto-fill period range. Their detail rows are
                // entities of DatabaseContextSavedData, and those entities are added to the grid
                // collection directly.
                result = new ObservableCollection<AnnualPurchaseRegisterModel>(DatabaseContextSavedData.dbAnnualPurchaseRegister
                .Where(s => s.ClientId == TaxPayerID && s.FY == FYSavedData).ToList());
                foreach (var gstrPurchaseRegData in result)
                {
                    // Detail rows with IsDeleted other than 0 are skipped, so soft-deleted entries
                    // never reach the grids.
                    var AnnualPurchaseRegisterDetails = gstrPurchaseRegData.AnnualPurchaseRegisterDetails.Where(x => x.IsDeleted == 0).ToList();
                    if (AnnualPurchaseRegisterDetails != null)
                    {
                        // Yields once per header so the UI can stay responsive while many headers
                        // are processed.
                        await Task.Delay(1);
                        foreach (var prData in AnnualPurchaseRegisterDetails)
                        {
                            // Supplies a missing trade name from the GSTIN master list, preferring
                            // the trader name over the legal name. The name is set on the entity
                            // itself, so a later save of this context can also store it.
                            if (String.IsNullOrEmpty(prData.TradeName) && SearchTaxPayerDBContext != null)
                            {
                                var taxPayerInfo = SearchTaxPayerDBContext.dbGSTINMasterList.FirstOrDefault(x =>
                                x.TPClientId == TaxPayerID &&
                                x.GSTIN.Trim().ToUpper() == prData.SupplierGstin.Trim().ToUpper());

                                if (taxPayerInfo != null)
                                {
                                    if (!String.IsNullOrEmpty(taxPayerInfo.TraderName))
                                    {
                                        prData.TradeName = taxPayerInfo.TraderName ?? "";
                                    }
                                    else
                                    {
                                        prData.TradeName = taxPayerInfo.LegalName ?? "";
                                    }
                                }

                            }

                            // Flag "3" and the "Purchase Register Data" view mode set these rows
                            // apart from the auto-filled rows, which use "4".
                            prData.ViewMode = "Purchase Register Data";
                            prData.Flag = "3";
                            // Null tax columns and a null taxable value are turned into 0. The
                            // taxable value is rounded to two decimals before the totals are
                            // computed, so a row with only a taxable value of 1000.456 ends with
                            // TotalTax 0 and TotalAmount 1000.46.
                            prData.Cess = prData?.Cess ?? 0;
                            prData.Cgst = prData?.Cgst ?? 0;
                            prData.Igst = prData?.Igst ?? 0;
                            prData.Sgst = prData?.Sgst ?? 0;
                            prData.TaxableValue = prData?.TaxableValue ?? 0;
                            prData.TaxableValue = Math.Round(prData.TaxableValue ?? 0, 2);
                            prData.TotalTax = prData?.Cgst + prData?.Sgst + prData?.Igst + prData?.Cess;
                            prData.TotalAmount = prData?.TotalTax + prData?.TaxableValue;
                            // On reset, only the in-memory entity flag is zeroed here. The save
                            // after the loop writes it to the database.
                            if (ResetReconciliationFlag == true)
                            {
                                prData.ReconcilationFlag = 0;
                            }

                            if (prData.DocumentDate != null)
                            {
                                prData.FYAsPerDocumentDate = SharedMethod.GetFYFromDocDate(prData.DocumentDate);
                            }

                            // With the match-FY box ticked, purchase-register rows are compared
                            // with FYAutoFill, whereas the auto-filled rows above are compared
                            // with FYSavedData.
                            if (chkMatchPRFY.IsChecked == true)
                            {
                                if (prData.FYAsPerDocumentDate == FYAutoFill)
                                {
                                    DataSourcePurchaseReg.Add(prData);
                                }
                            }
                            else
                            {
                                DataSourcePurchaseReg.Add(prData);
                            }
                        }
                    }

                }


                if (ResetReconciliationFlag == true)
                {
                    // Persists the zeroed purchase-register flags, along with any trade names
                    // filled in above, in one save on the saved-data context.
                    await DatabaseContextSavedData.SaveChangesAsync();
                }

                //-----------add count of records existing in databases

                if (IsExistingData == true)
                {
                    // For existing data, the categories are processed one after another in a fixed
                    // order: B2B, B2BA, CDNR, CDNRA, IMPGSEZ. Each step reads the collections
                    // built above, and the grids are assigned only after all five have finished.
                    ProgressPanel.progressText = "Processing B2B Data and Count...";
                    await Task.Delay(20);
                    await ProcessB2BDataAndCount();
                    ProgressPanel.progressText = "Processing B2BA Data and Count...";
                    await Task.Delay(20);
                    await ProcessB2BADataAndCount();
                    ProgressPanel.progressText = "Processing CDNR Data and Count...";
                    await Task.Delay(20);
                    await ProcessCDNRDataAndCount();
                    ProgressPanel.progressText = "Processing CDNRA Data and Count...";
                    await Task.Delay(20);
                    await ProcessCDNRADataAndCount();
                    ProgressPanel.progressText = "Processing IMPGSEZ Data and Count...";
                    await Task.Delay(20);
                    await ProcessImpgSezDataAndCount();

                    // The success message is set before the grids are assigned, so it shows even
                    // if the assignment then throws into the catch block.
                    ProgressPanel.dbLastAction = "Existing Reconcile Data Loaded Successfully.";
                    await AssignItemSourceToGrid();
                }


                // The five summaries always load, whether or not existing data was processed. They
                // run in the same category order and each waits for the previous one to finish.
                ProgressPanel.progressText = "Loading B2B Reconciliation Summary...";
                await Task.Delay(20);
                await LoadB2BReconciliationSummary();

                ProgressPanel.progressText = "Loading B2BA Reconciliation Summary...";
                await Task.Delay(20);
                await LoadB2BAReconciliationSummary();

                ProgressPanel.progressText = "Loading CDNR Reconciliation Summary...";
                await Task.Delay(20);
                await LoadCdnReconciliationSummary();

                ProgressPanel.progressText = "Loading CDNRA Reconciliation Summary...";
                await Task.Delay(20);
                await LoadCdnaReconciliationSummary();


                ProgressPanel.progressText = "Loading IMPGSEZ Reconciliation Summary...";
                await Task.Delay(20);
                await LoadImpgSezReconciliationSummary();







            }
            catch (Exception ex)
            {
                // Any exception from parsing, querying, saving or the called steps ends the load
                // here and is passed to the logger along with the progress panel. Collections that
                // were already filled keep whatever rows they had reached.
                Logger.DBError(ex, ProgressPanel);
            }
            // The busy flag is cleared after both normal completion and a logged exception. The
            // early returns for bad periods clear it themselves before leaving.
            ProgressPanel.inProgress = false;


        }


    }
}
