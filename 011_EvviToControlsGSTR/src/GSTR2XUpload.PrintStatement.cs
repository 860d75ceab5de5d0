/*
 * Builds a printable GSTR-2X statement. The click handler fills a Word template with the
 * taxpayer's header details and the TDS, TDSA, TCS and TCSA tables, converts it to PDF, saves it
 * under the application folder and opens it. The financial year picks both the template and the
 * column layout of the two TDS tables; the TCS tables have a single layout. Table rows come from
 * the in-memory DataSource collections. Each section also queries the database by
 * DataSource.Gstr2xId, and that result only decides when a new table row is appended. Afterwards
 * the user may be offered to send the PDF through the SendWhatsApp event, and any exception is
 * logged by the catch.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Odbc;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Shapes;
using EvviTo.Core;
using Gstr2x = EvviTo.Core.Gstr2x;
using static EvviTo.Core.Gstr2x;
using Cp = EvviTo.Controls.Common;
using Syncfusion.Data;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using System.Diagnostics;
using System.IO;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using EvviTo.Controls;
using Syncfusion.Data.Extensions;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2XUpload.xaml
    /// </summary>
    public partial class GSTR2XUpload : ApiUCBase
    {
        /// <summary>
        /// Runs the whole print flow from the button. The awaits on the database queries and the
        /// delay hand control back to the UI while they run. Because the handler is async void, the
        /// catch around the body is the only place its exceptions are handled.
        /// </summary>
        private async void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            // The panel stays on until the PDF has been opened. It is cleared before the WhatsApp
            // prompt and cleared again at the end, so it also turns off after a logged failure.
            ProgressPanel.inProgress = true;

            try
            {                
                // Finds the stored return for the current client, period and view mode. The result
                // may be null, and its only use is the null-guarded GSTIN read below.
                Gstr2x gSTR2x = DatabaseContext.dbGstr2x.FirstOrDefault(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.ViewMode == ViewMode);

                Syncfusion.DocIO.DLS.WordDocument document;

                // The first four characters of FY are parsed as a year. For example, "2025-26"
                // gives 2025 and selects the 2025 template, while "2024-25" gives 2024 and selects
                // the older one. An empty FY skips the parse and uses the older template. A
                // non-empty FY shorter than four characters, or not starting with four digits,
                // throws into the catch. The template path is relative, so it resolves against the
                // process's current directory.
                if (!string.IsNullOrEmpty(FY) && Convert.ToInt32(FY.Substring(0, 4)) >= 2025)
                {
                    document = new Syncfusion.DocIO.DLS.WordDocument("Templates\\GSTR2X - 2025.docx", Syncfusion.DocIO.FormatType.Docx);
                }
                else
                {
                    document = new Syncfusion.DocIO.DLS.WordDocument("Templates\\GSTR2X.docx", Syncfusion.DocIO.FormatType.Docx);
                }


                // The navigator is moved onto each bookmark before inserting text, so each value
                // lands at that bookmark's position in the template.
                Syncfusion.DocIO.DLS.BookmarksNavigator bookmarkNavigator = new Syncfusion.DocIO.DLS.BookmarksNavigator(document);

                bookmarkNavigator.MoveToBookmark("FY");
                bookmarkNavigator.InsertText(FY);

                bookmarkNavigator.MoveToBookmark("GSTIN");
                bookmarkNavigator.InsertText(gSTR2x?.GSTIN);

                bookmarkNavigator.MoveToBookmark("LegalName");
                bookmarkNavigator.InsertText(TaxPayerName);

                bookmarkNavigator.MoveToBookmark("TradeName");
                bookmarkNavigator.InsertText(TradeName);

                // The ARN and DateOfARN bookmarks are visited in every case but only filled when
                // the value is non-empty, so a return without an acknowledgement leaves both
                // places blank.
                bookmarkNavigator.MoveToBookmark("ARN");

                if (!string.IsNullOrEmpty(ReturnAckNo))
                {
                    bookmarkNavigator.InsertText(ReturnAckNo);
                }

                bookmarkNavigator.MoveToBookmark("DateOfARN");

                if (!string.IsNullOrEmpty(ReturnDate))
                {
                    bookmarkNavigator.InsertText(ReturnDate);
                }

                List<TdsCreditReceived> tds = new List<TdsCreditReceived>();
                // This list serves only as a position reference. IndexOf below checks it to decide
                // whether the current DataSource item needs a freshly appended row.
                tds = await DatabaseContext.dbTds.Where(s => s.Gstr2xId == DataSource.Gstr2xId).ToListAsync();

                // Nothing is inserted at this bookmark. The table is addressed by index instead,
                // so the template must keep its tables in this order: 1 TDS, 2 TDSA, 3 TCS, 4
                // TCSA.
                bookmarkNavigator.MoveToBookmark("TDS");

                Syncfusion.DocIO.DLS.IWTable TDSTable = document.Sections[0].Tables[1];
                // Zero-based row 4 is the first data row of the TDS table, and the rows above it
                // are the template's headings. The index i advances once per non-null item.
                int i = 4;
                var tdsCount = tds?.Count;

                // From 2025 the TDS table has nine columns, adding invoice number, invoice date
                // and invoice value. Earlier years use six columns.
                if (!string.IsNullOrEmpty(FY) && Convert.ToInt32(FY.Substring(0, 4)) >= 2025)
                {
                    foreach (TdsCreditReceived tdsCreditReceived in DataSource.TDS)
                    {
                        if (tdsCreditReceived != null)
                        {
                            // Position 0 in the queried list fills the empty data row the template
                            // already holds, and each item at position 1 or later first appends a
                            // row at the end. IndexOf gives -1 for an item absent from that list,
                            // and that also appends nothing. For three matching items, two rows
                            // are appended and rows 4, 5 and 6 are filled.
                            if (tds.IndexOf(tdsCreditReceived) > 0)
                            {
                                TDSTable.AddRow(true, true);
                            }

                            // Each cell gets a new paragraph with its own alignment. Text and
                            // invoice number are left-aligned, while the return month and all
                            // amounts are right-aligned.
                            TDSTable[i, 0].AddParagraph().AppendText(tdsCreditReceived?.Ctin ?? "").OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Left;
                            TDSTable[i, 1].AddParagraph().AppendText(tdsCreditReceived.ReturnMonth ?? "").OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                            TDSTable[i, 2].AddParagraph().AppendText(tdsCreditReceived?.InvoiceNum ?? "").OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Left;

                            // A date equal to default(DateTime) is treated like a missing date and
                            // leaves the cell empty. Otherwise the date prints as day/month/year,
                            // e.g. 05/11/2025.
                            if (tdsCreditReceived.InvoiceDate != null && tdsCreditReceived.InvoiceDate != new DateTime())
                            {
                                TDSTable[i, 3].AddParagraph().AppendText(tdsCreditReceived.InvoiceDate.Value.ToString("dd/MM/yyyy")).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Center;
                            }

                            // Amounts print with two decimals and Indian digit grouping, so
                            // 1234567.5 becomes "12,34,567.50". A null amount prints as "0.00".
                            TDSTable[i, 4].AddParagraph().AppendText(tdsCreditReceived.InvoiceValue.GetValueOrDefault().ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                            TDSTable[i, 5].AddParagraph().AppendText(tdsCreditReceived.AmountDedctedByDeductor.GetValueOrDefault().ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                            TDSTable[i, 6].AddParagraph().AppendText(tdsCreditReceived.IgstAmount.GetValueOrDefault().ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                            TDSTable[i, 7].AddParagraph().AppendText(tdsCreditReceived.CgstAmount.GetValueOrDefault().ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                            TDSTable[i, 8].AddParagraph().AppendText(tdsCreditReceived.SgstAmount.GetValueOrDefault().ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                            i++;
                        }
                    }
                }
                else
                {
                    // The pre-2025 layout has no invoice columns, so the deducted amount and the
                    // three tax amounts move to columns 2 to 5.
                    foreach (TdsCreditReceived tdsCreditReceived in DataSource.TDS)
                    {
                        if (tdsCreditReceived != null)
                        {
                            if (tds.IndexOf(tdsCreditReceived) > 0)
                            {
                                TDSTable.AddRow(true, true);
                            }

                            TDSTable[i, 0].AddParagraph().AppendText(tdsCreditReceived?.Ctin ?? "").OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Left;
                            TDSTable[i, 1].AddParagraph().AppendText(tdsCreditReceived.ReturnMonth ?? "").OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                            TDSTable[i, 2].AddParagraph().AppendText(tdsCreditReceived.AmountDedctedByDeductor.GetValueOrDefault().ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                            TDSTable[i, 3].AddParagraph().AppendText(tdsCreditReceived.IgstAmount.GetValueOrDefault().ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                            TDSTable[i, 4].AddParagraph().AppendText(tdsCreditReceived.CgstAmount.GetValueOrDefault().ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                            TDSTable[i, 5].AddParagraph().AppendText(tdsCreditReceived.SgstAmount.GetValueOrDefault().ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                            i++;
                        }
                    }
                }
                List<TdsaCreditReceived> tdsa = new List<TdsaCreditReceived>();
                // This query plays the same role for TDSA as the TDS query above: it only decides,
                // through IndexOf, when a row is appended.
                tdsa = await DatabaseContext.dbTdsa.Where(s => s.Gstr2xId == DataSource.Gstr2xId).ToListAsync();

                bookmarkNavigator.MoveToBookmark("TDSA");

                // TDSA uses Tables[2] and, like TDS, has its first data row at row 4. It adds an
                // original return month column after the return month.
                Syncfusion.DocIO.DLS.IWTable TDSATable = document.Sections[0].Tables[2];
                int j = 4;
                var tdsCountA = tdsa?.Count;
                // From 2025 the TDSA table has ten columns, including invoice number, date and
                // value. Earlier years use seven columns, with the amounts in columns 3 to 6.
                if (!string.IsNullOrEmpty(FY) && Convert.ToInt32(FY.Substring(0, 4)) >= 2025)
                {
                    foreach (TdsaCreditReceived tdsaCreditReceived in DataSource.TDSA)
                    {
                        if (tdsaCreditReceived != null)
                        {
                            // This uses the same rule as the TDS table: only an item found at
                            // position 1 or later in the queried list appends a row before it is
                            // written.
                            if (tdsa.IndexOf(tdsaCreditReceived) > 0)
                            {
                                TDSATable.AddRow(true, true);
                            }

                            TDSATable[j, 0].AddParagraph().AppendText(tdsaCreditReceived?.Ctin ?? "").OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Left;
                            TDSATable[j, 1].AddParagraph().AppendText(tdsaCreditReceived.ReturnMonth ?? "").OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Left;
                            TDSATable[j, 2].AddParagraph().AppendText(tdsaCreditReceived.OriginalReturnMonth ?? "").OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Left;
                            TDSATable[j, 3].AddParagraph().AppendText(tdsaCreditReceived?.InvoiceNum ?? "").OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Left;

                            // A missing or default date leaves the invoice-date cell blank, as in
                            // the TDS table.
                            if (tdsaCreditReceived.InvoiceDate != null && tdsaCreditReceived.InvoiceDate != new DateTime())
                            {
                                TDSATable[j, 4].AddParagraph().AppendText(tdsaCreditReceived.InvoiceDate.Value.ToString("dd/MM/yyyy")).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Center;
                            }

                            TDSATable[j, 5].AddParagraph().AppendText(tdsaCreditReceived.InvoiceValue.GetValueOrDefault().ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                            TDSATable[j, 6].AddParagraph().AppendText(tdsaCreditReceived.AmountDeductedByDeductor.GetValueOrDefault().ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                            TDSATable[j, 7].AddParagraph().AppendText(tdsaCreditReceived.IgstAmount.GetValueOrDefault().ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                            TDSATable[j, 8].AddParagraph().AppendText(tdsaCreditReceived.CgstAmount.GetValueOrDefault().ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                            TDSATable[j, 9].AddParagraph().AppendText(tdsaCreditReceived.SgstAmount.GetValueOrDefault().ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                            j++;
                        }
                    }
                }
                else
                {
                    foreach (TdsaCreditReceived tdsaCreditReceived in DataSource.TDSA)
                    {
                        if (tdsaCreditReceived != null)
                        {
                            if (tdsa.IndexOf(tdsaCreditReceived) > 0)
                            {
                                TDSATable.AddRow(true, true);
                            }

                            // In the older TDSA layout the return month and the original month are
                            // followed directly by the deducted and tax amounts.
                            TDSATable[j, 0].AddParagraph().AppendText(tdsaCreditReceived?.Ctin ?? "").OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Left;
                            TDSATable[j, 1].AddParagraph().AppendText(tdsaCreditReceived.ReturnMonth ?? "").OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Left;
                            TDSATable[j, 2].AddParagraph().AppendText(tdsaCreditReceived.OriginalReturnMonth ?? "").OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Left;
                            TDSATable[j, 3].AddParagraph().AppendText(tdsaCreditReceived.AmountDeductedByDeductor.GetValueOrDefault().ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                            TDSATable[j, 4].AddParagraph().AppendText(tdsaCreditReceived.IgstAmount.GetValueOrDefault().ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                            TDSATable[j, 5].AddParagraph().AppendText(tdsaCreditReceived.CgstAmount.GetValueOrDefault().ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                            TDSATable[j, 6].AddParagraph().AppendText(tdsaCreditReceived.SgstAmount.GetValueOrDefault().ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                            j++;
                        }
                    }
                }
                List<TcsCreditReceived> tcs = new List<TcsCreditReceived>();
                // This query only serves the row-append check for the TCS table.
                tcs = await DatabaseContext.dbTcs.Where(s => s.Gstr2xId == DataSource.Gstr2xId).ToListAsync();

                bookmarkNavigator.MoveToBookmark("TCS");

                // TCS uses Tables[3]. Its headings take five rows, so data starts at row 5. TCS
                // and TCSA have one layout for every financial year.
                Syncfusion.DocIO.DLS.IWTable TCSTable = document.Sections[0].Tables[3];
                int k = 5;
                var tcsCount = tcs?.Count;

                foreach (TcsCreditReceived tcsCreditReceived in DataSource.TCS)
                {
                    if (tcsCreditReceived != null)
                    {
                        // Position 0 in the queried list reuses the template's data row, and later
                        // positions append a row first.
                        if (tcs.IndexOf(tcsCreditReceived) > 0)
                        {
                            TCSTable.AddRow(true, true);
                        }

                        TCSTable[k, 0].AddParagraph().AppendText(tcsCreditReceived?.Ctin ?? "").OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Left;
                        TCSTable[k, 1].AddParagraph().AppendText(tcsCreditReceived.ReturnMonth ?? "").OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        // Columns 2 to 6 hold the gross, returned, unregistered-receiver and net
                        // values, and columns 7 to 9 hold the three tax amounts. All of them
                        // default to 0.00 when null.
                        TCSTable[k, 2].AddParagraph().AppendText(tcsCreditReceived.GrossValueOfSuppliesMade.GetValueOrDefault().ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        TCSTable[k, 3].AddParagraph().AppendText(tcsCreditReceived.GrossValueOfSuppliesReturn.GetValueOrDefault().ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        TCSTable[k, 4].AddParagraph().AppendText(tcsCreditReceived.GrossValueofSuppliesMadeToUnRegisterReceiver.GetValueOrDefault().ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        TCSTable[k, 5].AddParagraph().AppendText(tcsCreditReceived.GrossValueSuppliesReturnedByUnRegisterReceiver.GetValueOrDefault().ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        TCSTable[k, 6].AddParagraph().AppendText(tcsCreditReceived.NetAmountLiableForTCS.GetValueOrDefault().ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        TCSTable[k, 7].AddParagraph().AppendText(tcsCreditReceived.IgstAmount.GetValueOrDefault().ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        TCSTable[k, 8].AddParagraph().AppendText(tcsCreditReceived.CgstAmount.GetValueOrDefault().ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        TCSTable[k, 9].AddParagraph().AppendText(tcsCreditReceived.SgstAmount.GetValueOrDefault().ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                        k++;
                    }
                }

                List<TcsaCreditReceived> tcsa = new List<TcsaCreditReceived>();
                // This query only serves the row-append check for the TCSA table.
                tcsa = await DatabaseContext.dbTcsa.Where(s => s.Gstr2xId == DataSource.Gstr2xId).ToListAsync();

                bookmarkNavigator.MoveToBookmark("TCSA");

                // TCSA uses Tables[4] and starts at row 5 like TCS. It has eleven columns because
                // of the extra original return month column.
                Syncfusion.DocIO.DLS.IWTable TCSATable = document.Sections[0].Tables[4];
                int l = 5;
                var tcsCountA = tcsa?.Count;

                foreach (TcsaCreditReceived tcsaCreditReceived in DataSource.TCSA)
                {
                    if (tcsaCreditReceived != null)
                    {
                        // The same append rule applies: only items found at position 1 or later
                        // add a row.
                        if (tcsa.IndexOf(tcsaCreditReceived) > 0)
                        {
                            TCSATable.AddRow(true, true);
                        }

                        TCSATable[l, 0].AddParagraph().AppendText(tcsaCreditReceived?.Ctin ?? "").OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Left;
                        TCSATable[l, 1].AddParagraph().AppendText(tcsaCreditReceived.ReturnMonth ?? "").OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        TCSATable[l, 2].AddParagraph().AppendText(tcsaCreditReceived.OriginalReturnMonth ?? "").OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        TCSATable[l, 3].AddParagraph().AppendText(tcsaCreditReceived.GrossValueOfSuppliesMade.GetValueOrDefault().ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        TCSATable[l, 4].AddParagraph().AppendText(tcsaCreditReceived.GrossValueSuppliesReturn.GetValueOrDefault().ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        TCSATable[l, 5].AddParagraph().AppendText(tcsaCreditReceived.GrossValueOfSuppliesMadeToUnRegisterReceiver.GetValueOrDefault().ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        TCSATable[l, 6].AddParagraph().AppendText(tcsaCreditReceived.GrossValueOfSuppliesReturnedFromUnRegisterReceiver.GetValueOrDefault().ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        TCSATable[l, 7].AddParagraph().AppendText(tcsaCreditReceived.NetAmountLiableForTCS.GetValueOrDefault().ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        TCSATable[l, 8].AddParagraph().AppendText(tcsaCreditReceived.IgstAmount.GetValueOrDefault().ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        TCSATable[l, 9].AddParagraph().AppendText(tcsaCreditReceived.CgstAmount.GetValueOrDefault().ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        TCSATable[l, 10].AddParagraph().AppendText(tcsaCreditReceived.SgstAmount.GetValueOrDefault().ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                        l++;
                    }
                }

                // Conversion runs only after all four tables are filled. The Word document itself
                // is never written to disk; only the PDF is saved.
                Syncfusion.DocToPDFConverter.DocToPDFConverter converter = new Syncfusion.DocToPDFConverter.DocToPDFConverter();

                Syncfusion.Pdf.PdfDocument pdfDocument = converter.ConvertToPDF(document);

                // The output folder sits under the application base directory and is created on
                // the first print.
                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory.ToString() + "\\PDF Files"))
                {
                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory.ToString() + "\\PDF Files");
                }

                // The path is built from this control's GSTIN and FilingPeriod, not from the
                // looked-up record. Printing the same client and period again therefore targets
                // the same file name.
                string pdfFileName = string.Format("{0}\\PDF Files\\{1}-{2}-GSTR2X.pdf", AppDomain.CurrentDomain.BaseDirectory.ToString(), GSTIN, FilingPeriod);

                pdfDocument.Save(pdfFileName);

                // The PDF is closed once saved and the converter is disposed. The file stays on
                // disk because the viewer and the WhatsApp step both read it.
                pdfDocument.Close();

                converter.Dispose();

                // Starts the saved PDF through a process start with only the file path.
                Process.Start(new ProcessStartInfo(pdfFileName));
                // The panel is cleared here so it is not shown during the wait and the prompt that
                // follow.
                ProgressPanel.inProgress = false;

                // Waits five seconds without blocking the UI thread, so the question below appears
                // only after this delay.
                await Task.Delay(5000);

                if (IsWhatsAppEnabled)
                {
                    if (MessageBox.Show("Do you want to WhatsApp this PDF to TaxPayer", "Send WhatsApp With DataSource", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        // Month is matched against the month list by code. If nothing matches,
                        // FirstOrDefault returns null, reading Name throws, and the exception is
                        // logged by the catch.
                        var monthName = SharedLists.MonthListWithAll.FirstOrDefault(x => x.Code == Month).Name;
                        // The message uses the month name followed by FilingPeriod with its first
                        // two characters removed.
                        var whatsappText = $"Dear {TaxPayerName} ({GSTIN}) , Your GSTR-2X for {monthName}-{FilingPeriod.Substring(2)} is as attach";
                        // The saved PDF is read back from disk and encoded as base64, and only its
                        // bare file name is passed along.
                        var base64data = Convert.ToBase64String(File.ReadAllBytes(pdfFileName));
                        var FileName = System.IO.Path.GetFileName(pdfFileName);
                        // The event is raised with a null sender, and the null-conditional call
                        // does nothing when no handler is attached.
                        SendWhatsApp?.Invoke(null, new CiEntitySendWhatsAppMsgEventArgs() { base64data = base64data, WhatsAppMsgText = whatsappText, FileName = FileName });
                    }
                }
            }
            catch (Exception exp) { Logger.DBError(exp, ProgressPanel); }

            // This runs both after success and after an exception has been logged, leaving the
            // progress panel off.
            ProgressPanel.inProgress = false;
        }
    }
}
