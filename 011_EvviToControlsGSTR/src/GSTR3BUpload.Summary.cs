/*
 * Builds a two-sided summary grid for one client and filing period from two records in dbGstr3B: a
 * "Saved Data" record and a "Download Data" record, whose section totals become formatted display
 * rows. LoadSummary first checks Month, DatabaseContext and selectedTabIndex. It then empties the
 * shared Summary collection, resets DownloadDataPresent and awaits the two single-row queries.
 * Next it walks ten sections in a fixed order, from 3.1 (a) to 5.1, adding a saved row for each
 * and, when a downloaded record exists, a downloaded row right after it. Each pair is compared
 * column by column as formatted text, and any column that differs is flagged on both rows.
 */
using System;
using System.Data;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO.Compression;
using System.Linq;
using Syncfusion.XlsIO;
using EvviTo.Core;
using EvviTo.API;
using EvviTo.Controls;
using EvviTo.Controls.Common;
using Newtonsoft.Json;
using System.Security.Cryptography;
using Newtonsoft.Json.Linq;
using System.Windows.Threading;
using System.Data.Entity;
using System.Windows;
using System.IO.Packaging;
using System.Collections.ObjectModel;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR3BUpload : ApiUCBase
    {
        /// <summary>
        /// This is async void so callers cannot await it or see its exceptions. Every failure must
        /// therefore be handled by the catch at the end, and the method returns before Summary is
        /// fully rebuilt.
        /// </summary>
        internal async void LoadSummary()
        {
            // The try opens before the guard checks, so even an exception thrown while reading
            // Month, DatabaseContext or selectedTabIndex reaches the catch below instead of
            // leaving the method.
            try
            {
                // A month of "00" exits before Summary is cleared, so rows from the previous load
                // stay on screen.
                if (Month == "00")
                {
                    // This return also leaves DownloadDataPresent untouched, so the flag keeps the
                    // value the last completed load gave it, which matches the rows still on
                    // screen.
                    return;
                }               
                // Like the month check, a missing context returns before anything is cleared or
                // queried, so the previous rows and the DownloadDataPresent flag stay exactly as
                // they were.
                if (DatabaseContext == null)
                {
                    return;
                }
                // The summary is only rebuilt while the first tab is selected. Other tabs return
                // early and keep whatever rows were already there.
                if (selectedTabIndex != 0)
                {
                    // A caller that changes the client, period or month while another tab is
                    // selected has to call this method again once the first tab is back. Otherwise
                    // the grid keeps the rows of the earlier load.
                    return;
                }
                // Summary is only created when it is still null. Every later load reuses the same
                // collection object and only replaces its contents.
                if (Summary == null)
                {
                    Summary = new ObservableCollection<GSTRSummaryPanelModel>();
                }
                // Summary is cleared, and the flag reset, before the first await. The grid shows
                // an empty list while the two records load.
                Summary.Clear();
                // The flag starts false on every load. Only a non-null download record sets it
                // true again further down.
                DownloadDataPresent = false;
                // Saved and downloaded figures are stored as separate rows of the same table. The
                // ViewMode text tells them apart, so these literals must match what was written
                // when the rows were stored.
                var savedData = DatabaseContext.dbGstr3B.Where(x => x.ClientId == TaxPayerID && x.ViewMode == "Saved Data" && x.FilingPeriod == FilingPeriod);
                // Both queries are only built here. They reach the database when their
                // FirstOrDefaultAsync calls run below, one after the other. Summary is already
                // empty by now, and rows are added only after both awaits. A second call that
                // starts during these awaits therefore clears the list again, and each call then
                // appends its own rows, so callers need to let one load finish before starting the
                // next to get a single set of rows.
                var downloadData = DatabaseContext.dbGstr3B.Where(x => x.ClientId == TaxPayerID && x.ViewMode == "Download Data" && x.FilingPeriod == FilingPeriod);
                // FirstOrDefaultAsync returns null when no row exists for this client and period.
                // Each ?. and ?? 0 below then makes the saved rows show zeros instead of failing.
                var gstr3BSavedData = await savedData.FirstOrDefaultAsync();
                // When this is null, the method adds only the saved rows. No download rows are
                // shown, no mismatch flags are set and DownloadDataPresent stays false.
                var gstr3BDownloadData = await downloadData.FirstOrDefaultAsync();

                #region 3.1a Outward taxable supplies (other than Zero/Nil/Exempted)
                // The saved row for every section is always added, even when no saved record
                // exists. The downloaded row follows it directly, so rows come in saved then
                // downloaded pairs for each section.
                var data = new GSTRSummaryPanelModel
                {
                    Flag = "0",
                    ViewMode = "Saved Data",
                    NoOfRecords = "NA",
                    NoOfSupplier = "NA",
                    SectionTitle = "3.1 (a) Outward taxable supplies (other than Zero/Nil/Exempted)",
                    TotalInvoiceNoteVoucherValue = "0",
                };
                // Each amount is stored as display text with two decimals and Indian digit
                // grouping. For example, 1234567.891 becomes "12,34,567.89".
                data.TotalTaxableValue = Convert.ToDouble(gstr3BSavedData?.OutTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN"));
                // Every amount on this row falls back the same way. A missing saved record gives
                // 0, which formats as "0.00", and where a field allows null the ?? 0 turns that
                // into "0.00" as well.
                data.TotalIGST = Convert.ToDouble(gstr3BSavedData?.OutIGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                data.TotalCGST = Convert.ToDouble(gstr3BSavedData?.OutCGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                data.TotalSGST = Convert.ToDouble(gstr3BSavedData?.OutSGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                data.TotalCess = Convert.ToDouble(gstr3BSavedData?.OutInvCessAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                // Summary is an ObservableCollection, so every Add raises its own
                // collection-changed event. Bound views see the rows arrive one at a time, not as
                // one batch.
                Summary.Add(data);

                // The downloaded record is null-checked once per section, so the ?. on
                // gstr3BDownloadData inside these blocks never sees null.
                if (gstr3BDownloadData != null)
                {
                    // Every section sets the same flag under the same condition, so setting it
                    // once would give the same result.
                    DownloadDataPresent = true;
                    // The downloaded row gets the same section title and fixed cells as the saved
                    // row above, so only the amounts read from the two records can make the pair
                    // differ.
                    var data1 = new GSTRSummaryPanelModel
                    {
                        Flag = "1",
                        ViewMode = "Download Data",
                        NoOfRecords = "NA",
                        NoOfSupplier = "NA",
                        SectionTitle = "3.1 (a) Outward taxable supplies (other than Zero/Nil/Exempted)",
                        TotalInvoiceNoteVoucherValue = "0",
                    };
                    // The downloaded row reads the same five Out* fields as the saved row. Keeping
                    // the two field lists identical is what lets each comparison below line up
                    // column for column.
                    data1.TotalTaxableValue = Convert.ToDouble(gstr3BDownloadData?.OutTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN"));
                    data1.TotalIGST = Convert.ToDouble(gstr3BDownloadData?.OutIGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                    data1.TotalCGST = Convert.ToDouble(gstr3BDownloadData?.OutCGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                    data1.TotalSGST = Convert.ToDouble(gstr3BDownloadData?.OutSGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                    data1.TotalCess = Convert.ToDouble(gstr3BDownloadData?.OutInvCessAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                    // Both rows are already in Summary when the flags below are set. A view that
                    // is already showing the rows learns of the flags only through change notices
                    // raised by the row objects themselves.
                    Summary.Add(data1);

                    //Added mismatch flags
                    if (data.TotalCess != data1.TotalCess)
                    {
                        // The flag is set on both rows of the pair so the saved and downloaded
                        // cells are highlighted together. Flags are only ever set to 1 here. Each
                        // load builds new row objects, so no flag carries over from an earlier
                        // load.
                        data.TotalCessMismatchFlag = data1.TotalCessMismatchFlag = 1;
                    }
                    // Each check compares the two-decimal strings, not the stored numbers. Saved
                    // 100.004 and downloaded 100.001 both format as "100.00" and are not flagged.
                    // Saved 100.016 and downloaded 100.011 give "100.02" and "100.01" and are
                    // flagged on both rows.
                    if (data.TotalCGST != data1.TotalCGST)
                    {
                        data.TotalCGSTMismatchFlag = data1.TotalCGSTMismatchFlag = 1;
                    }
                    // Here both IGST cells come from OutIGSTAmt, so this check can fire. In
                    // sections whose IGST is a fixed "0.00" on both rows, the same check never
                    // does.
                    if (data.TotalIGST != data1.TotalIGST)
                    {
                        data.TotalIGSTMismatchFlag = data1.TotalIGSTMismatchFlag = 1;
                    }
                    if (data.TotalSGST != data1.TotalSGST)
                    {
                        data.TotalSGSTMismatchFlag = data1.TotalSGSTMismatchFlag = 1;
                    }
                    // Both rows are formatted with the same culture, so grouping separators never
                    // cause a false mismatch on their own.
                    if (data.TotalTaxableValue != data1.TotalTaxableValue)
                    {
                        data.TotalTaxableValueMismatchFlag = data1.TotalTaxableValueMismatchFlag = 1;
                    }
                } 
                #endregion

                #region 3.1b Outward taxable supplies (zero rated)
                // Section 3.1 (b) reads ZeroTaxableValue, ZeroIGSTAmt and ZeroInvCessAmt. The
                // saved row is added even when no saved record exists, and it then shows "0.00" in
                // all five columns.
                var data2 = new GSTRSummaryPanelModel
                {
                    Flag = "0",
                    ViewMode = "Saved Data",
                    NoOfRecords = "NA",
                    NoOfSupplier = "NA",
                    SectionTitle = "3.1 (b) Outward taxable supplies (zero rated )",
                    TotalInvoiceNoteVoucherValue = "0",
                };
                data2.TotalTaxableValue = Convert.ToDouble(gstr3BSavedData?.ZeroTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN"));
                data2.TotalIGST = Convert.ToDouble(gstr3BSavedData?.ZeroIGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                // Zero-rated supplies carry no CGST or SGST here. Both rows hold the same
                // constant, so these two columns can never be flagged for this section.
                data2.TotalCGST = "0.00";
                data2.TotalSGST = "0.00";
                data2.TotalCess = Convert.ToDouble(gstr3BSavedData?.ZeroInvCessAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                Summary.Add(data2);

                // With no downloaded record, every section contributes only its saved row, so the
                // finished list holds ten rows instead of twenty.
                if (gstr3BDownloadData != null)
                {
                    DownloadDataPresent = true;
                    var data3 = new GSTRSummaryPanelModel
                    {
                        Flag = "1",
                        ViewMode = "Download Data",
                        NoOfRecords = "NA",
                        NoOfSupplier = "NA",
                        SectionTitle = "3.1 (b) Outward taxable supplies (zero rated )",
                        TotalInvoiceNoteVoucherValue = "0",
                    };
                    // The same three Zero* fields are read from the downloaded record. A saved
                    // ZeroIGSTAmt of 1800 against a downloaded 1900 shows "1,800.00" and
                    // "1,900.00" and flags only the IGST column.
                    data3.TotalTaxableValue = Convert.ToDouble(gstr3BDownloadData?.ZeroTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN"));
                    data3.TotalIGST = Convert.ToDouble(gstr3BDownloadData?.ZeroIGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                    // These constants match the saved row's text exactly. A "0" on one side and
                    // "0.00" on the other would differ as strings and flag the column on every
                    // pair.
                    data3.TotalCGST = "0.00";
                    data3.TotalSGST = "0.00";
                    data3.TotalCess = Convert.ToDouble(gstr3BDownloadData?.ZeroInvCessAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                    Summary.Add(data3);

                    //Added mismatch flags
                    if (data2.TotalCess != data3.TotalCess)
                    {
                        data2.TotalCessMismatchFlag = data3.TotalCessMismatchFlag = 1;
                    }
                    if (data2.TotalCGST != data3.TotalCGST)
                    {
                        data2.TotalCGSTMismatchFlag = data3.TotalCGSTMismatchFlag = 1;
                    }
                    if (data2.TotalIGST != data3.TotalIGST)
                    {
                        data2.TotalIGSTMismatchFlag = data3.TotalIGSTMismatchFlag = 1;
                    }
                    if (data2.TotalSGST != data3.TotalSGST)
                    {
                        data2.TotalSGSTMismatchFlag = data3.TotalSGSTMismatchFlag = 1;
                    }
                    // For 3.1 (b) a flag can come only from this taxable value check, the IGST
                    // check or the cess check. A pair that differs only beyond two decimals gets
                    // none.
                    if (data2.TotalTaxableValue != data3.TotalTaxableValue)
                    {
                        data2.TotalTaxableValueMismatchFlag = data3.TotalTaxableValueMismatchFlag = 1;
                    }
                } 
                #endregion

                #region 3.1c Other outward supplies (Nil rated, exempted)
                // Section 3.1 (c) reads only NilTaxableValue from each record. A saved value of
                // 1500 shows "1,500.00", and the four tax cells stay fixed at "0.00".
                var data4 = new GSTRSummaryPanelModel
                {
                    Flag = "0",
                    ViewMode = "Saved Data",
                    NoOfRecords = "NA",
                    NoOfSupplier = "NA",
                    SectionTitle = "3.1 (c) Other outward supplies (Nil rated, exempted)",
                    TotalInvoiceNoteVoucherValue = "0",
                };
                data4.TotalTaxableValue = Convert.ToDouble(gstr3BSavedData?.NilTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN"));
                // Nil-rated and exempt supplies show only a taxable value. All tax columns are
                // fixed at "0.00" on both sides, so only the taxable value can be flagged.
                data4.TotalIGST = "0.00";
                data4.TotalCGST = "0.00";
                data4.TotalSGST = "0.00";
                data4.TotalCess = "0.00";
                Summary.Add(data4);

                // DownloadDataPresent turns true in this block, as in every section. It therefore
                // ends true whenever the downloaded record exists, even if every amount in it is
                // zero.
                if (gstr3BDownloadData != null)
                {
                    DownloadDataPresent = true;
                    var data5 = new GSTRSummaryPanelModel
                    {
                        Flag = "1",
                        ViewMode = "Download Data",
                        NoOfRecords = "NA",
                        NoOfSupplier = "NA",
                        SectionTitle = "3.1 (c) Other outward supplies (Nil rated, exempted)",
                        TotalInvoiceNoteVoucherValue = "0",
                    };
                    // When both records hold the same NilTaxableValue after rounding, this pair
                    // carries no flag at all, because its other four columns are identical
                    // constants.
                    data5.TotalTaxableValue = Convert.ToDouble(gstr3BDownloadData?.NilTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN"));
                    data5.TotalIGST = "0.00";
                    data5.TotalCGST = "0.00";
                    data5.TotalSGST = "0.00";
                    data5.TotalCess = "0.00";
                    Summary.Add(data5);

                    //Added mismatch flags
                    if (data4.TotalCess != data5.TotalCess)
                    {
                        data4.TotalCessMismatchFlag = data5.TotalCessMismatchFlag = 1;
                    }
                    if (data4.TotalCGST != data5.TotalCGST)
                    {
                        data4.TotalCGSTMismatchFlag = data5.TotalCGSTMismatchFlag = 1;
                    }
                    if (data4.TotalIGST != data5.TotalIGST)
                    {
                        data4.TotalIGSTMismatchFlag = data5.TotalIGSTMismatchFlag = 1;
                    }
                    if (data4.TotalSGST != data5.TotalSGST)
                    {
                        data4.TotalSGSTMismatchFlag = data5.TotalSGSTMismatchFlag = 1;
                    }
                    if (data4.TotalTaxableValue != data5.TotalTaxableValue)
                    {
                        data4.TotalTaxableValueMismatchFlag = data5.TotalTaxableValueMismatchFlag = 1;
                    }
                } 
                #endregion

                #region 3.1d Inward supplies (liable to reverse charge)
                // Section 3.1 (d) reads the five In* fields. Unlike 3.1 (b), (c) and (e), CGST and
                // SGST come from the record here, so any of the five columns can be flagged.
                var data6 = new GSTRSummaryPanelModel
                {
                    Flag = "0",
                    ViewMode = "Saved Data",
                    NoOfRecords = "NA",
                    NoOfSupplier = "NA",
                    SectionTitle = "3.1 (d) Inward supplies (liable to reverse charge)",
                    TotalInvoiceNoteVoucherValue = "0",
                };
                data6.TotalTaxableValue = Convert.ToDouble(gstr3BSavedData?.InTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN"));
                data6.TotalIGST = Convert.ToDouble(gstr3BSavedData?.InIGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                data6.TotalCGST = Convert.ToDouble(gstr3BSavedData?.InCGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                data6.TotalSGST = Convert.ToDouble(gstr3BSavedData?.InSGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                data6.TotalCess = Convert.ToDouble(gstr3BSavedData?.InInvCessAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                Summary.Add(data6);

                if (gstr3BDownloadData != null)
                {
                    DownloadDataPresent = true;
                    var data7 = new GSTRSummaryPanelModel
                    {
                        Flag = "1",
                        ViewMode = "Download Data",
                        NoOfRecords = "NA",
                        NoOfSupplier = "NA",
                        SectionTitle = "3.1 (d) Inward supplies (liable to reverse charge)",
                        TotalInvoiceNoteVoucherValue = "0",
                    };
                    // With no saved record, a downloaded InCGSTAmt of 450 gives "0.00" against
                    // "450.00" and flags CGST on both rows of this section.
                    data7.TotalTaxableValue = Convert.ToDouble(gstr3BDownloadData?.InTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN"));
                    data7.TotalIGST = Convert.ToDouble(gstr3BDownloadData?.InIGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                    data7.TotalCGST = Convert.ToDouble(gstr3BDownloadData?.InCGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                    data7.TotalSGST = Convert.ToDouble(gstr3BDownloadData?.InSGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                    data7.TotalCess = Convert.ToDouble(gstr3BDownloadData?.InInvCessAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                    Summary.Add(data7);

                    //Added mismatch flags
                    if (data6.TotalCess != data7.TotalCess)
                    {
                        data6.TotalCessMismatchFlag = data7.TotalCessMismatchFlag = 1;
                    }
                    if (data6.TotalCGST != data7.TotalCGST)
                    {
                        data6.TotalCGSTMismatchFlag = data7.TotalCGSTMismatchFlag = 1;
                    }
                    if (data6.TotalIGST != data7.TotalIGST)
                    {
                        data6.TotalIGSTMismatchFlag = data7.TotalIGSTMismatchFlag = 1;
                    }
                    if (data6.TotalSGST != data7.TotalSGST)
                    {
                        data6.TotalSGSTMismatchFlag = data7.TotalSGSTMismatchFlag = 1;
                    }
                    if (data6.TotalTaxableValue != data7.TotalTaxableValue)
                    {
                        data6.TotalTaxableValueMismatchFlag = data7.TotalTaxableValueMismatchFlag = 1;
                    }
                } 
                #endregion

                #region 3.1e Non-GST outward supplies  
                // Section 3.1 (e) reads only NonGstOutTaxableValue. With no saved record this row
                // shows "0.00", so a downloaded value of 800 gives "0.00" against "800.00" and the
                // taxable value is flagged.
                var data8 = new GSTRSummaryPanelModel
                {
                    Flag = "0",
                    ViewMode = "Saved Data",
                    NoOfRecords = "NA",
                    NoOfSupplier = "NA",
                    SectionTitle = "3.1 (e) Non-GST outward supplies",
                    TotalInvoiceNoteVoucherValue = "0",
                };
                // Non-GST supplies show only a taxable value. The tax columns are constants on
                // both sides and can never be flagged.
                data8.TotalTaxableValue = Convert.ToDouble(gstr3BSavedData?.NonGstOutTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN"));
                data8.TotalIGST = "0.00";
                data8.TotalCGST = "0.00";
                data8.TotalSGST = "0.00";
                data8.TotalCess = "0.00";
                Summary.Add(data8);

                if (gstr3BDownloadData != null)
                {
                    DownloadDataPresent = true;
                    var data9 = new GSTRSummaryPanelModel
                    {
                        Flag = "1",
                        ViewMode = "Download Data",
                        NoOfRecords = "NA",
                        NoOfSupplier = "NA",
                        SectionTitle = "3.1 (e) Non-GST outward supplies",
                        TotalInvoiceNoteVoucherValue = "0",
                    };
                    data9.TotalTaxableValue = Convert.ToDouble(gstr3BDownloadData?.NonGstOutTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN"));
                    data9.TotalIGST = "0.00";
                    data9.TotalCGST = "0.00";
                    data9.TotalSGST = "0.00";
                    data9.TotalCess = "0.00";
                    Summary.Add(data9);

                    //Added mismatch flags
                    if (data8.TotalCess != data9.TotalCess)
                    {
                        data8.TotalCessMismatchFlag = data9.TotalCessMismatchFlag = 1;
                    }
                    if (data8.TotalCGST != data9.TotalCGST)
                    {
                        data8.TotalCGSTMismatchFlag = data9.TotalCGSTMismatchFlag = 1;
                    }
                    if (data8.TotalIGST != data9.TotalIGST)
                    {
                        data8.TotalIGSTMismatchFlag = data9.TotalIGSTMismatchFlag = 1;
                    }
                    if (data8.TotalSGST != data9.TotalSGST)
                    {
                        data8.TotalSGSTMismatchFlag = data9.TotalSGSTMismatchFlag = 1;
                    }
                    if (data8.TotalTaxableValue != data9.TotalTaxableValue)
                    {
                        // Only this check can flag 3.1 (e). A saved 800 and a downloaded 800.001
                        // both format as "800.00" and raise nothing.
                        data8.TotalTaxableValueMismatchFlag = data9.TotalTaxableValueMismatchFlag = 1;
                    }
                } 
                #endregion

                #region 3.1Ai Taxable supplies on which ECOM operator pays tax u/s 9(5)
                // Section 3.1A(i) reads the five EcomSupplies* amounts. As in 3.1 (a) and 3.1 (d),
                // all five columns come from the record and each can be flagged.
                var data10 = new GSTRSummaryPanelModel
                {
                    Flag = "0",
                    ViewMode = "Saved Data",
                    NoOfRecords = "NA",
                    NoOfSupplier = "NA",
                    SectionTitle = "3.1A(i) Taxable supplies on which ECOM operator pays tax u/s 9(5)",
                    TotalInvoiceNoteVoucherValue = "0",
                };
                data10.TotalTaxableValue = Convert.ToDouble(gstr3BSavedData?.EcomSuppliesTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN"));
                data10.TotalIGST = Convert.ToDouble(gstr3BSavedData?.EcomSuppliesIgstAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                data10.TotalCGST = Convert.ToDouble(gstr3BSavedData?.EcomSuppliesCgstAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                data10.TotalSGST = Convert.ToDouble(gstr3BSavedData?.EcomSuppliesSgstAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                data10.TotalCess = Convert.ToDouble(gstr3BSavedData?.EcomSuppliesCessAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                Summary.Add(data10);

                // Each downloaded block builds its row, adds it and only then compares. If
                // formatting this row's amounts throws, control goes to the catch after the saved
                // row was added. That saved row stays in Summary without its downloaded partner,
                // and every later section is missing.
                if (gstr3BDownloadData != null)
                {
                    DownloadDataPresent = true;
                    var data11 = new GSTRSummaryPanelModel
                    {
                        Flag = "1",
                        ViewMode = "Download Data",
                        NoOfRecords = "NA",
                        NoOfSupplier = "NA",
                        SectionTitle = "3.1A(i) Taxable supplies on which ECOM operator pays tax u/s 9(5)",
                        TotalInvoiceNoteVoucherValue = "0",
                    };
                    data11.TotalTaxableValue = Convert.ToDouble(gstr3BDownloadData?.EcomSuppliesTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN"));
                    data11.TotalIGST = Convert.ToDouble(gstr3BDownloadData?.EcomSuppliesIgstAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                    data11.TotalCGST = Convert.ToDouble(gstr3BDownloadData?.EcomSuppliesCgstAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                    data11.TotalSGST = Convert.ToDouble(gstr3BDownloadData?.EcomSuppliesSgstAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                    data11.TotalCess = Convert.ToDouble(gstr3BDownloadData?.EcomSuppliesCessAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                    Summary.Add(data11);

                    //Added mismatch flags
                    if (data10.TotalCess != data11.TotalCess)
                    {
                        data10.TotalCessMismatchFlag = data11.TotalCessMismatchFlag = 1;
                    }
                    if (data10.TotalCGST != data11.TotalCGST)
                    {
                        data10.TotalCGSTMismatchFlag = data11.TotalCGSTMismatchFlag = 1;
                    }
                    if (data10.TotalIGST != data11.TotalIGST)
                    {
                        data10.TotalIGSTMismatchFlag = data11.TotalIGSTMismatchFlag = 1;
                    }
                    if (data10.TotalSGST != data11.TotalSGST)
                    {
                        data10.TotalSGSTMismatchFlag = data11.TotalSGSTMismatchFlag = 1;
                    }
                    if (data10.TotalTaxableValue != data11.TotalTaxableValue)
                    {
                        data10.TotalTaxableValueMismatchFlag = data11.TotalTaxableValueMismatchFlag = 1;
                    }
                } 
                #endregion

                #region 3.1Aii Taxable supplies made by registered person through ECOM operator
                // Section 3.1A(ii) reads only EcomSuppliesMadeByRegPersonTaxableValue. The long
                // section title is repeated word for word on the downloaded row below.
                var data12 = new GSTRSummaryPanelModel
                {
                    Flag = "0",
                    ViewMode = "Saved Data",
                    NoOfRecords = "NA",
                    NoOfSupplier = "NA",
                    SectionTitle = "3.1A(ii) Taxable supplies made by registered person through ECOM operator, on which ECOM operator is required to pay tax u/s 9(5)",
                    TotalInvoiceNoteVoucherValue = "0",
                };
                // Only the taxable value is read for this section. The fixed tax columns match on
                // both rows, so only the taxable value can differ.
                data12.TotalTaxableValue = Convert.ToDouble(gstr3BSavedData?.EcomSuppliesMadeByRegPersonTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN"));
                data12.TotalIGST = "0.00";
                data12.TotalCGST = "0.00";
                data12.TotalSGST = "0.00";
                data12.TotalCess = "0.00";
                Summary.Add(data12);

                if (gstr3BDownloadData != null)
                {
                    DownloadDataPresent = true;
                    var data13 = new GSTRSummaryPanelModel
                    {
                        Flag = "1",
                        ViewMode = "Download Data",
                        NoOfRecords = "NA",
                        NoOfSupplier = "NA",
                        SectionTitle = "3.1A(ii) Taxable supplies made by registered person through ECOM operator, on which ECOM operator is required to pay tax u/s 9(5)",
                        TotalInvoiceNoteVoucherValue = "0",
                    };
                    // The downloaded row reads the same single field. A saved 1200 against a
                    // downloaded 1200.004 both show "1,200.00", so the pair raises no flag even
                    // though the stored numbers differ.
                    data13.TotalTaxableValue = Convert.ToDouble(gstr3BDownloadData?.EcomSuppliesMadeByRegPersonTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN"));
                    data13.TotalIGST = "0.00";
                    data13.TotalCGST = "0.00";
                    data13.TotalSGST = "0.00";
                    data13.TotalCess = "0.00";
                    Summary.Add(data13);

                    //Added mismatch flags
                    if (data12.TotalCess != data13.TotalCess)
                    {
                        data12.TotalCessMismatchFlag = data13.TotalCessMismatchFlag = 1;
                    }
                    if (data12.TotalCGST != data13.TotalCGST)
                    {
                        data12.TotalCGSTMismatchFlag = data13.TotalCGSTMismatchFlag = 1;
                    }
                    if (data12.TotalIGST != data13.TotalIGST)
                    {
                        data12.TotalIGSTMismatchFlag = data13.TotalIGSTMismatchFlag = 1;
                    }
                    if (data12.TotalSGST != data13.TotalSGST)
                    {
                        data12.TotalSGSTMismatchFlag = data13.TotalSGSTMismatchFlag = 1;
                    }
                    if (data12.TotalTaxableValue != data13.TotalTaxableValue)
                    {
                        data12.TotalTaxableValueMismatchFlag = data13.TotalTaxableValueMismatchFlag = 1;
                    }
                } 
                #endregion

                #region 3.2 Details of Inter-State supplies made
                // Section 3.2 is the only section built from detail entries. Only entries in
                // InterUnregisteredDetails with a non-empty POS are counted. The ?. chain stops at
                // the first null, so a missing record or a null list gives "0" rather than "NA".
                // Three entries with one blank POS give "2".
                var data14 = new GSTRSummaryPanelModel
                {
                    Flag = "0",
                    ViewMode = "Saved Data",
                    NoOfRecords = gstr3BSavedData?.InterUnregisteredDetails?.Where(x => !string.IsNullOrEmpty(x.POS)).Count().ToString() ?? "0",
                    NoOfSupplier = "NA",
                    SectionTitle = "3.2 Details of Inter-State supplies made",
                    TotalInvoiceNoteVoucherValue = "0",
                };
                // The taxable value sums the same filtered entries, so the count and both sums
                // always cover one set. When no entries match, the sum is 0 and shows "0.00".
                // Entries of 1000.5 and 250 give "1,250.50".
                data14.TotalTaxableValue = Convert.ToDouble(gstr3BSavedData?.InterUnregisteredDetails?.Where(x => !string.IsNullOrEmpty(x.POS)).Sum(x => x.TaxableValue) ?? 0).ToString("N2", new CultureInfo("en-IN"));
                // IGST is summed under the same POS filter. An entry with a blank POS drops out of
                // the IGST total exactly as it drops out of the count and the taxable value.
                data14.TotalIGST = Convert.ToDouble(gstr3BSavedData?.InterUnregisteredDetails?.Where(x => !string.IsNullOrEmpty(x.POS)).Sum(x => x.IGSTAmt) ?? 0).ToString("N2", new CultureInfo("en-IN"));
                // CGST and SGST are shown as "NA" for inter-state supplies. Cess is the plain "0",
                // not "0.00". Both rows use the same literals, so these columns can never be
                // flagged.
                data14.TotalCGST = "NA";
                data14.TotalSGST = "NA";
                data14.TotalCess = "0";
                Summary.Add(data14);

                if (gstr3BDownloadData != null)
                {
                    DownloadDataPresent = true;
                    var data15 = new GSTRSummaryPanelModel
                    {
                        Flag = "0",
                        ViewMode = "Download Data",
                        NoOfRecords = gstr3BDownloadData.InterUnregisteredDetails?.Where(x => !string.IsNullOrEmpty(x.POS)).Count().ToString() ?? "0",
                        NoOfSupplier = "NA",
                        SectionTitle = "3.2 Details of Inter-State supplies made",
                        TotalInvoiceNoteVoucherValue = "0",
                    };
                    // These sums mirror the saved row's but read the downloaded record's entries.
                    // The downloaded list is filtered three times: once for the count and once for
                    // each sum.
                    data15.TotalTaxableValue = Convert.ToDouble(gstr3BDownloadData?.InterUnregisteredDetails?.Where(x => !string.IsNullOrEmpty(x.POS)).Sum(x => x.TaxableValue) ?? 0).ToString("N2", new CultureInfo("en-IN"));
                    // A different number of POS entries is not flagged by itself. Only the taxable
                    // value and IGST totals are compared.
                    data15.TotalIGST = Convert.ToDouble(gstr3BDownloadData?.InterUnregisteredDetails?.Where(x => !string.IsNullOrEmpty(x.POS)).Sum(x => x.IGSTAmt) ?? 0).ToString("N2", new CultureInfo("en-IN"));
                    data15.TotalCGST = "NA";
                    data15.TotalSGST = "NA";
                    data15.TotalCess = "0";
                    Summary.Add(data15);

                    //Added mismatch flags
                    if (data14.TotalCess != data15.TotalCess)
                    {
                        data14.TotalCessMismatchFlag = data15.TotalCessMismatchFlag = 1;
                    }
                    if (data14.TotalCGST != data15.TotalCGST)
                    {
                        data14.TotalCGSTMismatchFlag = data15.TotalCGSTMismatchFlag = 1;
                    }
                    if (data14.TotalIGST != data15.TotalIGST)
                    {
                        data14.TotalIGSTMismatchFlag = data15.TotalIGSTMismatchFlag = 1;
                    }
                    if (data14.TotalSGST != data15.TotalSGST)
                    {
                        data14.TotalSGSTMismatchFlag = data15.TotalSGSTMismatchFlag = 1;
                    }
                    if (data14.TotalTaxableValue != data15.TotalTaxableValue)
                    {
                        // Equal totals hide differing entries. Saved entries of 100 and 200
                        // against a single downloaded entry of 300 both give "300.00" and raise no
                        // flag, because only totals are compared.
                        data14.TotalTaxableValueMismatchFlag = data15.TotalTaxableValueMismatchFlag = 1;
                    }
                } 
                #endregion

                #region 4 Eligible ITC (Net ITC Available)
                // Section 4 shows only tax amounts, read from the four Net* fields. A missing
                // saved record gives "0.00" in each of them.
                var data16 = new GSTRSummaryPanelModel
                {
                    Flag = "0",
                    ViewMode = "Saved Data",
                    NoOfRecords = "NA",
                    NoOfSupplier = "NA",
                    SectionTitle = "4 Eligible ITC (Net ITC Available)",
                    TotalInvoiceNoteVoucherValue = "0",
                    TotalTaxableValue = "NA",
                };
                // These are the net ITC amounts as stored on the record. They are not summed from
                // detail rows here.
                data16.TotalIGST = Convert.ToDouble(gstr3BSavedData?.NetIGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                data16.TotalCGST = Convert.ToDouble(gstr3BSavedData?.NetCGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                data16.TotalSGST = Convert.ToDouble(gstr3BSavedData?.NetSGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                data16.TotalCess = Convert.ToDouble(gstr3BSavedData?.NetInvCessAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                Summary.Add(data16);

                if (gstr3BDownloadData != null)
                {
                    DownloadDataPresent = true;
                    var data17 = new GSTRSummaryPanelModel
                    {
                        Flag = "1",
                        ViewMode = "Download Data",
                        NoOfRecords = "NA",
                        NoOfSupplier = "NA",
                        SectionTitle = "4 Eligible ITC (Net ITC Available)",
                        TotalInvoiceNoteVoucherValue = "0",
                        TotalTaxableValue = "NA",
                    };
                    // A saved NetIGSTAmt of 5000 against a downloaded 4999.99 gives "5,000.00" and
                    // "4,999.99". That flags the IGST column on both rows of section 4.
                    data17.TotalIGST = Convert.ToDouble(gstr3BDownloadData?.NetIGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                    data17.TotalCGST = Convert.ToDouble(gstr3BDownloadData?.NetCGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                    data17.TotalSGST = Convert.ToDouble(gstr3BDownloadData?.NetSGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                    data17.TotalCess = Convert.ToDouble(gstr3BDownloadData?.NetInvCessAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                    Summary.Add(data17);

                    //Added mismatch flags
                    if (data16.TotalCess != data17.TotalCess)
                    {
                        data16.TotalCessMismatchFlag = data17.TotalCessMismatchFlag = 1;
                    }
                    if (data16.TotalCGST != data17.TotalCGST)
                    {
                        data16.TotalCGSTMismatchFlag = data17.TotalCGSTMismatchFlag = 1;
                    }
                    if (data16.TotalIGST != data17.TotalIGST)
                    {
                        data16.TotalIGSTMismatchFlag = data17.TotalIGSTMismatchFlag = 1;
                    }
                    if (data16.TotalSGST != data17.TotalSGST)
                    {
                        data16.TotalSGSTMismatchFlag = data17.TotalSGSTMismatchFlag = 1;
                    }
                    // This comparison always sees "NA" on both sides, so this flag is never set
                    // for this section.
                    if (data16.TotalTaxableValue != data17.TotalTaxableValue)
                    {
                        data16.TotalTaxableValueMismatchFlag = data17.TotalTaxableValueMismatchFlag = 1;
                    }
                } 
                #endregion

                #region 5.1 Interest Paid
                // Section 5.1 is the last section and reads the four Interest* amounts. Nothing
                // after it sorts or regroups the rows, so the list order is exactly the order of
                // the regions in this method.
                var data18 = new GSTRSummaryPanelModel
                {
                    Flag = "0",
                    ViewMode = "Saved Data",
                    NoOfRecords = "NA",
                    NoOfSupplier = "NA",
                    SectionTitle = "5.1 Interest Paid",
                    TotalInvoiceNoteVoucherValue = "0",
                    TotalTaxableValue = "NA",
                };
                // With no saved record these cells show "0.00". A downloaded interest of 0 formats
                // the same way, so a missing saved record is not flagged against an all-zero
                // download.
                data18.TotalIGST = Convert.ToDouble(gstr3BSavedData?.InterestIGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                data18.TotalCGST = Convert.ToDouble(gstr3BSavedData?.InterestCGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                data18.TotalSGST = Convert.ToDouble(gstr3BSavedData?.InterestSGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                data18.TotalCess = Convert.ToDouble(gstr3BSavedData?.InterestInvCessAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                Summary.Add(data18);

                // This block is the last place DownloadDataPresent can change. After a load that
                // reaches the end, the flag is true exactly when the downloaded record exists.
                if (gstr3BDownloadData != null)
                {
                    DownloadDataPresent = true;
                    var data19 = new GSTRSummaryPanelModel
                    {
                        Flag = "1",
                        ViewMode = "Download Data",
                        NoOfRecords = "NA",
                        NoOfSupplier = "NA",
                        SectionTitle = "5.1 Interest Paid",
                        TotalInvoiceNoteVoucherValue = "0",
                        TotalTaxableValue = "NA",
                    };
                    // The Interest* fields are read in the same order as on the saved row, and
                    // each of the four can raise its flag independently of the others.
                    data19.TotalIGST = Convert.ToDouble(gstr3BDownloadData?.InterestIGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                    data19.TotalCGST = Convert.ToDouble(gstr3BDownloadData?.InterestCGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                    data19.TotalSGST = Convert.ToDouble(gstr3BDownloadData?.InterestSGSTAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                    data19.TotalCess = Convert.ToDouble(gstr3BDownloadData?.InterestInvCessAmt ?? 0).ToString("N2", new CultureInfo("en-IN"));
                    // When the method reaches this point without error and a downloaded record
                    // exists, Summary holds twenty rows: ten sections, each with a saved and a
                    // downloaded row.
                    Summary.Add(data19);

                    //Added mismatch flags
                    if (data18.TotalCess != data19.TotalCess)
                    {
                        data18.TotalCessMismatchFlag = data19.TotalCessMismatchFlag = 1;
                    }
                    if (data18.TotalCGST != data19.TotalCGST)
                    {
                        data18.TotalCGSTMismatchFlag = data19.TotalCGSTMismatchFlag = 1;
                    }
                    if (data18.TotalIGST != data19.TotalIGST)
                    {
                        data18.TotalIGSTMismatchFlag = data19.TotalIGSTMismatchFlag = 1;
                    }
                    if (data18.TotalSGST != data19.TotalSGST)
                    {
                        data18.TotalSGSTMismatchFlag = data19.TotalSGSTMismatchFlag = 1;
                    }
                    // Both sides are "NA" here too, so only the four tax columns can be flagged
                    // for interest.
                    if (data18.TotalTaxableValue != data19.TotalTaxableValue)
                    {
                        data18.TotalTaxableValueMismatchFlag = data19.TotalTaxableValueMismatchFlag = 1;
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Any failure in the queries or formatting lands here. Summary keeps whatever rows
                // were added before the failure, and the error is reported through the progress
                // panel.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
