/*
 * Fills seven tables in the first section of a Word document loaded through Syncfusion DocIO,
 * using the TRAN1 collections exposed by DataSource. Each block picks a table by its position in
 * Sections[0].Tables (15 to 21), appends rows and writes one row per entry. The entries are either
 * filtered by their DutyType or InputType text, or written unfiltered. Every block keeps its own
 * row cursor and its own serial counter, so the order of the blocks does not change which row or
 * number an entry gets. The document field must already hold a loaded template whose table layout
 * matches these indexes before PopulateTab7 runs. Any exception stops the remaining blocks and is
 * passed to Logger.DBError.
 */
using GenerateUDIN;
using Microsoft.Win32;
using Newtonsoft.Json;
using Syncfusion.Data.Extensions;
using Syncfusion.DocIO.DLS;
using Syncfusion.DocToPDFConverter;
using Syncfusion.Windows.Controls.Notification;
using Syncfusion.XlsIO;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.Controls.Common;
using HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment;
namespace EvviTo.Controls.GSTR
{
    public partial class TRAN1Stock : ApiUCBase
    {
        /// <summary>
        /// Writes the rows for tab 7 straight into the shared document object and returns nothing.
        /// Rows it appends stay in the document, so calling it twice on the same loaded template
        /// adds a second set of rows after the first. Every cell uses the same look: Times New
        /// Roman, 9 pt, bold. Only the numeric columns are switched to right alignment.
        /// </summary>
        private void PopulateTab7()
        {
            // One try block covers all seven tables, so a failure in any block skips every block
            // after it. Rows already written by earlier blocks remain in the document.
            try
            {
                // The same DutyAndTax collection is walked three times below, once for each of
                // tables 15, 16 and 17. Each pass keeps only the entries that match that table's
                // filter.
                ObservableCollection<EvviTo.Core.TRAN1.DutiesAndTaxes> dutyAndTax = DataSource.DutyAndTax;

                // One navigator is reused for every bookmark move below. The table that receives
                // data is always taken by index from Sections[0].Tables, not from the navigator's
                // current position.
                BookmarksNavigator bookmarksNavigator3 = new BookmarksNavigator(document);
                #region Duty and tax
                // Moving to this bookmark does not select the table written next. That table comes
                // from the fixed index on the following line, so a template with its tables in a
                // different order would receive data in the wrong place.
                bookmarksNavigator3.MoveToBookmark("DuityTaxAvailableInput");
                // Table 15 takes the duty-paid entries whose InputType is exactly "Inputs".
                IWTable input = document.Sections[0].Tables[15];
                // Data rows start at row index 7. AddRow appends at the end, so the template must
                // have exactly seven rows (0 to 6) for the first appended row to be the one
                // written. With seven template rows, three matches append rows 7, 8 and 9 and fill
                // them in that order.
                int dutyStockTabRowStartIndex = 7;
                // The serial number counts matches only, so it stays continuous even when entries
                // in between are filtered out. For example, if entries 1 and 3 match and entry 2
                // does not, they are numbered 1 and 2.
                int dutyStockTabTableindex = 1;
                // Entries are written in the collection's own order, and duplicates each get their
                // own row.
                foreach (var item in dutyAndTax)
                {
                    // DutyType and InputType are both null-checked, so an entry missing either is
                    // skipped here. The match on InputType is exact and case-sensitive, so
                    // "inputs" does not land in this table.
                    if (item?.DutyType?.Contains("Duty paid invoices available") == true && item.InputType?.Equals("Inputs") == true)
                    {
                        // Appends a new row at the end of the table, copying the format of the
                        // last row. This must run before the cells at dutyStockTabRowStartIndex
                        // are read, or the index would point past the last row and throw.
                        input.AddRow(true, true);

                        // An int's ToString is never empty, so this cell always shows the serial
                        // number.
                        IWTextRange txtRange7Col = input[dutyStockTabRowStartIndex, 0].AddParagraph().AppendText(String.IsNullOrEmpty(dutyStockTabTableindex.ToString()) ? "" : dutyStockTabTableindex.ToString());
                        txtRange7Col.CharacterFormat.FontName = "Times New Roman";
                        txtRange7Col.CharacterFormat.FontSize = 9.0f;
                        txtRange7Col.CharacterFormat.Bold = true;
                        // Column 1 gets the HSN code. A null or empty HSN is written as an empty
                        // string, leaving the cell blank.
                        IWTextRange txtRange7supplierName = input[dutyStockTabRowStartIndex, 1].AddParagraph().AppendText(String.IsNullOrEmpty(item.HSN) ? "" : item.HSN);
                        txtRange7supplierName.CharacterFormat.FontName = "Times New Roman";
                        txtRange7supplierName.CharacterFormat.FontSize = 9.0f;
                        txtRange7supplierName.CharacterFormat.Bold = true;

                        IWTextRange txtRange7invoice = input[dutyStockTabRowStartIndex, 2].AddParagraph().AppendText(String.IsNullOrEmpty(item.Unit) ? "" : item.Unit);
                        txtRange7invoice.CharacterFormat.FontName = "Times New Roman";
                        txtRange7invoice.CharacterFormat.FontSize = 9.0f;
                        txtRange7invoice.CharacterFormat.Bold = true;

                        IWParagraph txtRange7Qty = input[dutyStockTabRowStartIndex, 3].AddParagraph();
                        // Quantity is written as whatever its own ToString produces, with no fixed
                        // number format applied here. The IsNullOrEmpty check only decides between
                        // that text and an empty string.
                        IWTextRange txtRange7Quantity = txtRange7Qty.AppendText(!String.IsNullOrEmpty(item.Quantity.ToString()) ? item.Quantity.ToString() : "");
                        txtRange7Quantity.CharacterFormat.FontName = "Times New Roman";
                        txtRange7Quantity.CharacterFormat.FontSize = 9.0f;
                        txtRange7Quantity.CharacterFormat.Bold = true;
                        // Numeric columns (quantity, value, duty paid) are right-aligned by
                        // setting the alignment on the paragraph that owns the text range. The
                        // text columns keep the template's alignment.
                        txtRange7Quantity.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                        IWParagraph txtRange7value = input[dutyStockTabRowStartIndex, 4].AddParagraph();
                        IWTextRange txtRange7dvalue = txtRange7value.AppendText(!String.IsNullOrEmpty(item.Value.ToString()) ? item.Value.ToString() : "");
                        txtRange7dvalue.CharacterFormat.FontName = "Times New Roman";
                        txtRange7dvalue.CharacterFormat.FontSize = 9.0f;
                        txtRange7dvalue.CharacterFormat.Bold = true;
                        txtRange7dvalue.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                        IWParagraph txtRange7vou = input[dutyStockTabRowStartIndex, 5].AddParagraph();
                        IWTextRange txtRange7dvou = txtRange7vou.AppendText(!String.IsNullOrEmpty(item.DutyPaid.ToString()) ? item.DutyPaid.ToString() : "");
                        txtRange7dvou.CharacterFormat.FontName = "Times New Roman";
                        txtRange7dvou.CharacterFormat.FontSize = 9.0f;
                        txtRange7dvou.CharacterFormat.Bold = true;
                        txtRange7dvou.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                        // Both counters advance only after a matching entry has been written,
                        // which keeps the serial number and the row cursor in step.
                        dutyStockTabTableindex++;
                        dutyStockTabRowStartIndex++;
                    }
                }
                #endregion Duty and tax
                #region Input contained
                // This moves to the same bookmark as the previous block. As before, table 16 is
                // picked by index, not by this move.
                bookmarksNavigator3.MoveToBookmark("DuityTaxAvailableInput");
                // Table 16 takes the duty-paid entries whose InputType is exactly the
                // semi-finished and finished goods text.
                IWTable table = document.Sections[0].Tables[16];
                // Here data starts at row index 1, so the template table must have exactly one row
                // (the header) for the appended row to be the one written.
                int rowstart = 1;
                int inputtableIndex = 1;
                foreach (var item in dutyAndTax)
                {
                    // The InputType match is exact and case-sensitive. An entry whose InputType
                    // differs by a space or a letter appears in neither table 15 nor table 16.
                    if (item?.DutyType?.Contains("Duty paid invoices available") == true && item.InputType?.Equals("Inputs contained in semi-finished and finished goods") == true)
                    {
                        table.AddRow(true, true);

                        IWTextRange txtRange7Col = table[rowstart, 0].AddParagraph().AppendText(String.IsNullOrEmpty(inputtableIndex.ToString()) ? "" : inputtableIndex.ToString());
                        txtRange7Col.CharacterFormat.FontName = "Times New Roman";
                        txtRange7Col.CharacterFormat.FontSize = 9.0f;
                        txtRange7Col.CharacterFormat.Bold = true;
                        IWTextRange txtRange7supplierName = table[rowstart, 1].AddParagraph().AppendText(String.IsNullOrEmpty(item.HSN) ? "" : item.HSN);
                        txtRange7supplierName.CharacterFormat.FontName = "Times New Roman";
                        txtRange7supplierName.CharacterFormat.FontSize = 9.0f;
                        txtRange7supplierName.CharacterFormat.Bold = true;

                        IWTextRange txtRange7invoice = table[rowstart, 2].AddParagraph().AppendText(String.IsNullOrEmpty(item.Unit) ? "" : item.Unit);
                        txtRange7invoice.CharacterFormat.FontName = "Times New Roman";
                        txtRange7invoice.CharacterFormat.FontSize = 9.0f;
                        txtRange7invoice.CharacterFormat.Bold = true;

                        IWParagraph txtRange7Qty = table[rowstart, 3].AddParagraph();
                        IWTextRange txtRange7Quantity = txtRange7Qty.AppendText(!String.IsNullOrEmpty(item.Quantity.ToString()) ? item.Quantity.ToString() : "");
                        txtRange7Quantity.CharacterFormat.FontName = "Times New Roman";
                        txtRange7Quantity.CharacterFormat.FontSize = 9.0f;
                        txtRange7Quantity.CharacterFormat.Bold = true;
                        txtRange7Quantity.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                        IWParagraph txtRange7value = table[rowstart, 4].AddParagraph();
                        IWTextRange txtRange7dvalue = txtRange7value.AppendText(!String.IsNullOrEmpty(item.Value.ToString()) ? item.Value.ToString() : "");
                        txtRange7dvalue.CharacterFormat.FontName = "Times New Roman";
                        txtRange7dvalue.CharacterFormat.FontSize = 9.0f;
                        txtRange7dvalue.CharacterFormat.Bold = true;
                        txtRange7dvalue.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;


                        IWParagraph txtRange7vou = table[rowstart, 5].AddParagraph();
                        IWTextRange txtRange7dvou = txtRange7vou.AppendText(!String.IsNullOrEmpty(item.DutyPaid.ToString()) ? item.DutyPaid.ToString() : "");
                        txtRange7dvou.CharacterFormat.FontName = "Times New Roman";
                        txtRange7dvou.CharacterFormat.FontSize = 9.0f;
                        txtRange7dvou.CharacterFormat.Bold = true;
                        txtRange7dvou.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                        inputtableIndex++;
                        rowstart++;
                    }
                }
                #endregion Input
                // The bookmark move again does not decide the target. The table comes from index
                // 17 on the next line.
                bookmarksNavigator3.MoveToBookmark("DuityTaxNotAvailableInput");
                // Table 17 takes every entry whose DutyType contains "Duty paid invoices not
                // available", whatever its InputType.
                IWTable itable = document.Sections[0].Tables[17];
                // Data rows start at index 2, which assumes a template with two rows (0 and 1)
                // before any data.
                int tstart = 2;
                int itableindex = 1;
                foreach (var item in dutyAndTax)
                {
                    // Only DutyType is tested here, so entries of both input types share this one
                    // table and one serial sequence.
                    if (item?.DutyType?.Contains("Duty paid invoices not available") == true)
                    {
                        itable.AddRow(true, true);

                        IWTextRange txtRange7Col = itable[tstart, 0].AddParagraph().AppendText(String.IsNullOrEmpty(itableindex.ToString()) ? "" : itableindex.ToString());
                        txtRange7Col.CharacterFormat.FontName = "Times New Roman";
                        txtRange7Col.CharacterFormat.FontSize = 9.0f;
                        txtRange7Col.CharacterFormat.Bold = true;
                        IWTextRange txtRange7supplierName = itable[tstart, 1].AddParagraph().AppendText(String.IsNullOrEmpty(item.HSN) ? "" : item.HSN);
                        txtRange7supplierName.CharacterFormat.FontName = "Times New Roman";
                        txtRange7supplierName.CharacterFormat.FontSize = 9.0f;
                        txtRange7supplierName.CharacterFormat.Bold = true;

                        IWTextRange txtRange7invoice = itable[tstart, 2].AddParagraph().AppendText(String.IsNullOrEmpty(item.Unit) ? "" : item.Unit);
                        txtRange7invoice.CharacterFormat.FontName = "Times New Roman";
                        txtRange7invoice.CharacterFormat.FontSize = 9.0f;
                        txtRange7invoice.CharacterFormat.Bold = true;

                        IWParagraph txtRange7Qty = itable[tstart, 3].AddParagraph();
                        IWTextRange txtRange7Quantity = txtRange7Qty.AppendText(!String.IsNullOrEmpty(item.Quantity.ToString()) ? item.Quantity.ToString() : "");
                        txtRange7Quantity.CharacterFormat.FontName = "Times New Roman";
                        txtRange7Quantity.CharacterFormat.FontSize = 9.0f;
                        txtRange7Quantity.CharacterFormat.Bold = true;
                        txtRange7Quantity.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                        IWParagraph txtRange7value = itable[tstart, 4].AddParagraph();
                        IWTextRange txtRange7dvalue = txtRange7value.AppendText(!String.IsNullOrEmpty(item.Value.ToString()) ? item.Value.ToString() : "");
                        txtRange7dvalue.CharacterFormat.FontName = "Times New Roman";
                        txtRange7dvalue.CharacterFormat.FontSize = 9.0f;
                        txtRange7dvalue.CharacterFormat.Bold = true;
                        txtRange7dvalue.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                        IWParagraph txtRange7vou = itable[tstart, 5].AddParagraph();
                        IWTextRange txtRange7dvou = txtRange7vou.AppendText(!String.IsNullOrEmpty(item.DutyPaid.ToString()) ? item.DutyPaid.ToString() : "");
                        txtRange7dvou.CharacterFormat.FontName = "Times New Roman";
                        txtRange7dvou.CharacterFormat.FontSize = 9.0f;
                        txtRange7dvou.CharacterFormat.Bold = true;
                        txtRange7dvou.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                        // The serial number and row cursor advance together, as in the two tables
                        // above.
                        itableindex++;
                        tstart++;
                    }
                }
                #region Eligible Duties And taxes
                // Eligible duties are written without a filter. Every entry in this collection
                // gets a row in table 18.
                ObservableCollection<EvviTo.Core.TRAN1.EligibleDutiesandTaxes> eligibleduty = DataSource.EligibleDutyandTax;
                bookmarksNavigator3.MoveToBookmark("EligibleDutiesAmt");
                // Table 18 is chosen by index. The EligibleDutiesAmt bookmark move above does not
                // affect which table is written.
                IWTable input1 = document.Sections[0].Tables[18];
                // The first entry is written into row index 3, which must already exist in the
                // template. The template needs four rows (0 to 3), the last being an empty data
                // row.
                int tabRowStartIndex = 3;
                int tableindex = 1;
                foreach (var item in eligibleduty)
                {
                    // A row is appended only while tableindex is below the count, so n entries
                    // append n-1 rows and the first entry fills the template's existing row. With
                    // 3 entries: tableindex 1 appends row 4, tableindex 2 appends row 5,
                    // tableindex 3 appends nothing, and rows 3, 4 and 5 are filled. With no
                    // entries the template row stays empty.
                    if (tableindex < eligibleduty.Count)
                    {
                        input1.AddRow(true, true);
                    }

                    // This loop has no null guard on item. A null entry throws at the first
                    // property read, and the catch below then ends the whole method, leaving table
                    // 19 onwards unfilled.
                    IWTextRange txtRange7Col = input1[tabRowStartIndex, 0].AddParagraph().AppendText(String.IsNullOrEmpty(tableindex.ToString()) ? "" : tableindex.ToString());
                    txtRange7Col.CharacterFormat.FontName = "Times New Roman";
                    txtRange7Col.CharacterFormat.FontSize = 9.0f;
                    txtRange7Col.CharacterFormat.Bold = true;
                    IWTextRange txtRange7supplierName = input1[tabRowStartIndex, 1].AddParagraph().AppendText(String.IsNullOrEmpty(item.SupplierName) ? "" : item.SupplierName);
                    txtRange7supplierName.CharacterFormat.FontName = "Times New Roman";
                    txtRange7supplierName.CharacterFormat.FontSize = 9.0f;
                    txtRange7supplierName.CharacterFormat.Bold = true;

                    IWTextRange txtRange7invoice = input1[tabRowStartIndex, 2].AddParagraph().AppendText(String.IsNullOrEmpty(item.InvoiceNo) ? "" : item.InvoiceNo);
                    txtRange7invoice.CharacterFormat.FontName = "Times New Roman";
                    txtRange7invoice.CharacterFormat.FontSize = 9.0f;
                    txtRange7invoice.CharacterFormat.Bold = true;

                    // The date uses the custom format dd/MM/yyyy. In .NET the "/" in a custom
                    // format is replaced by the current culture's date separator, and a null
                    // argument formats as an empty string.
                    IWTextRange txtRange7invoicedate = input1[tabRowStartIndex, 3].AddParagraph().AppendText(String.Format("{0:dd/MM/yyyy}", item.InvoiceDate));
                    txtRange7invoicedate.CharacterFormat.FontName = "Times New Roman";
                    txtRange7invoicedate.CharacterFormat.FontSize = 9.0f;
                    txtRange7invoicedate.CharacterFormat.Bold = true;
                    IWTextRange txtRange7desc = input1[tabRowStartIndex, 4].AddParagraph().AppendText(String.IsNullOrEmpty(item.Desc) ? "" : item.Desc);
                    txtRange7desc.CharacterFormat.FontName = "Times New Roman";
                    txtRange7desc.CharacterFormat.FontSize = 9.0f;
                    txtRange7desc.CharacterFormat.Bold = true;
                    IWParagraph txtRange7Qty = input1[tabRowStartIndex, 5].AddParagraph();
                    IWTextRange txtRange7Quantity = txtRange7Qty.AppendText(!String.IsNullOrEmpty(item.Quantity.ToString()) ? item.Quantity.ToString() : "");
                    txtRange7Quantity.CharacterFormat.FontName = "Times New Roman";
                    txtRange7Quantity.CharacterFormat.FontSize = 9.0f;
                    txtRange7Quantity.CharacterFormat.Bold = true;
                    txtRange7Quantity.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                    // Column 6 holds UQC text, left at the template's alignment. Quantity sits in
                    // column 5 and value in column 7.
                    IWTextRange txtRange7uqc = input1[tabRowStartIndex, 6].AddParagraph().AppendText(String.IsNullOrEmpty(item.UQC) ? "" : item.UQC);
                    txtRange7uqc.CharacterFormat.FontName = "Times New Roman";
                    txtRange7uqc.CharacterFormat.FontSize = 9.0f;
                    txtRange7uqc.CharacterFormat.Bold = true;

                    IWParagraph txtRange7value = input1[tabRowStartIndex, 7].AddParagraph();
                    IWTextRange txtRange7dvalue = txtRange7value.AppendText(!String.IsNullOrEmpty(item.Value.ToString()) ? item.Value.ToString() : "");
                    txtRange7dvalue.CharacterFormat.FontName = "Times New Roman";
                    txtRange7dvalue.CharacterFormat.FontSize = 9.0f;
                    txtRange7dvalue.CharacterFormat.Bold = true;
                    txtRange7dvalue.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                    IWParagraph txtRange7Duties = input1[tabRowStartIndex, 8].AddParagraph();
                    // DutiesValue and VAT (columns 8 and 9) are right-aligned like the other
                    // amounts. Column 10 then holds a second date.
                    IWTextRange txtRange7dDuties = txtRange7Duties.AppendText(!String.IsNullOrEmpty(item.DutiesValue.ToString()) ? item.DutiesValue.ToString() : "");
                    txtRange7dDuties.CharacterFormat.FontName = "Times New Roman";
                    txtRange7dDuties.CharacterFormat.FontSize = 9.0f;
                    txtRange7dDuties.CharacterFormat.Bold = true;
                    txtRange7dDuties.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;


                    IWParagraph txtRange7vat = input1[tabRowStartIndex, 9].AddParagraph();
                    IWTextRange txtRange7dvat = txtRange7vat.AppendText(!String.IsNullOrEmpty(item.VAT.ToString()) ? item.VAT.ToString() : "");
                    txtRange7dvat.CharacterFormat.FontName = "Times New Roman";
                    txtRange7dvat.CharacterFormat.FontSize = 9.0f;
                    txtRange7dvat.CharacterFormat.Bold = true;
                    txtRange7dvat.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                    // AccountDate uses the same dd/MM/yyyy formatting, so a null date also leaves
                    // this cell blank.
                    IWTextRange txtRange7accountDate = input1[tabRowStartIndex, 10].AddParagraph().AppendText(string.Format("{0:dd/MM/yyyy}", item.AccountDate));
                    txtRange7accountDate.CharacterFormat.FontName = "Times New Roman";
                    txtRange7accountDate.CharacterFormat.FontSize = 9.0f;
                    txtRange7accountDate.CharacterFormat.Bold = true;
                    
                    // tableindex drives both the serial number and the row-append test above, so
                    // it must be incremented once per entry.
                    tableindex++;
                    tabRowStartIndex++;
                }
                #endregion Eligible Duties And taxes

                #region C7
                // Tables 19 and 20 both read VATTaxPaids and split it by InputType.
                ObservableCollection<EvviTo.Core.TRAN1.VATTaxPaid> vATTaxPaid = DataSource.VATTaxPaids;
                bookmarksNavigator3.MoveToBookmark("c7Input");
                // Table 19 is taken by index. The c7Input bookmark move above does not select it.
                IWTable C7Stock = document.Sections[0].Tables[19];
                // Data starts at row index 4, so the template needs exactly four rows before the
                // first appended row. The serial counter starts at 1.
                int TabRowStartIndex = 4; int tab7ind = 1;
                foreach (var item in vATTaxPaid)
                {
                    // This test uses Equals, an exact and case-sensitive match. The semi-finished
                    // block below uses Contains instead.
                    if (item?.InputType?.Equals("Inputs") == true)
                    {
                        C7Stock.AddRow(true, true);

                        // Each matching entry fills nine cells in this order: serial, description,
                        // unit, quantity, tax value, VAT, claimed, exempted and admissible ITC.
                        IWTextRange txtRange7duty1 = C7Stock[TabRowStartIndex, 0].AddParagraph().AppendText(String.IsNullOrEmpty(tab7ind.ToString()) ? "" : tab7ind.ToString());
                        txtRange7duty1.CharacterFormat.FontName = "Times New Roman";
                        txtRange7duty1.CharacterFormat.FontSize = 9.0f;
                        txtRange7duty1.CharacterFormat.Bold = true;

                        IWTextRange txtRange27duty = C7Stock[TabRowStartIndex, 1].AddParagraph().AppendText(String.IsNullOrEmpty(item.Description) ? "" : item.Description);
                        txtRange27duty.CharacterFormat.FontName = "Times New Roman";
                        txtRange27duty.CharacterFormat.FontSize = 9.0f;
                        txtRange27duty.CharacterFormat.Bold = true;

                        IWTextRange txtRange37duty = C7Stock[TabRowStartIndex, 2].AddParagraph().AppendText(String.IsNullOrEmpty(item.Unit) ? "" : item.Unit);
                        txtRange37duty.CharacterFormat.FontName = "Times New Roman";
                        txtRange37duty.CharacterFormat.FontSize = 9.0f;
                        txtRange37duty.CharacterFormat.Bold = true;

                        IWParagraph txtRange47duty = C7Stock[TabRowStartIndex, 3].AddParagraph();
                        IWTextRange txtRange57duty = txtRange47duty.AppendText(!String.IsNullOrEmpty(item.Quantity.ToString()) ? item.Quantity.ToString() : "");
                        txtRange57duty.CharacterFormat.FontName = "Times New Roman";
                        txtRange57duty.CharacterFormat.FontSize = 9.0f;
                        txtRange57duty.CharacterFormat.Bold = true;
                        txtRange57duty.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;


                        IWParagraph txtRange5duty = C7Stock[TabRowStartIndex, 4].AddParagraph();
                        // TaxValue and all the columns after it are written with their own
                        // ToString and right-aligned.
                        IWTextRange txtRange6duty = txtRange5duty.AppendText(!String.IsNullOrEmpty(item.TaxValue.ToString()) ? item.TaxValue.ToString() : "");
                        txtRange6duty.CharacterFormat.FontName = "Times New Roman";
                        txtRange6duty.CharacterFormat.FontSize = 9.0f;
                        txtRange6duty.CharacterFormat.Bold = true;
                        txtRange6duty.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                        IWParagraph txtRange7duty = C7Stock[TabRowStartIndex, 5].AddParagraph();
                        IWTextRange txtRange8duty = txtRange7duty.AppendText(!String.IsNullOrEmpty(item.VAT.ToString()) ? item.VAT.ToString() : "");
                        txtRange8duty.CharacterFormat.FontName = "Times New Roman";
                        txtRange8duty.CharacterFormat.FontSize = 9.0f;
                        txtRange8duty.CharacterFormat.Bold = true;
                        txtRange8duty.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                        IWParagraph txtRange8dutyPara = C7Stock[TabRowStartIndex, 6].AddParagraph();
                        // Columns 6 to 8 carry the three ITC totals, claimed, exempted and
                        // admissible, read directly from the entry with no sum or check between
                        // them.
                        IWTextRange txtRange9duty = txtRange8dutyPara.AppendText(!String.IsNullOrEmpty(item.TotClaimedITC.ToString()) ? item.TotClaimedITC.ToString() : "");
                        txtRange9duty.CharacterFormat.FontName = "Times New Roman";
                        txtRange9duty.CharacterFormat.FontSize = 9.0f;
                        txtRange9duty.CharacterFormat.Bold = true;
                        txtRange9duty.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                        IWParagraph txtRange9duty1 = C7Stock[TabRowStartIndex, 7].AddParagraph();
                        IWTextRange txtRange10duty = txtRange9duty1.AppendText(!String.IsNullOrEmpty(item.TotExemptedITC.ToString()) ? item.TotExemptedITC.ToString() : "");
                        txtRange10duty.CharacterFormat.FontName = "Times New Roman";
                        txtRange10duty.CharacterFormat.FontSize = 9.0f;
                        txtRange10duty.CharacterFormat.Bold = true;
                        txtRange10duty.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                        IWParagraph txtRange11duty = C7Stock[TabRowStartIndex, 8].AddParagraph();
                        // The admissible ITC is printed as stored and is not derived here from the
                        // claimed and exempted values.
                        IWTextRange txtRange12duty = txtRange11duty.AppendText(!String.IsNullOrEmpty(item.TotadmissibleITC.ToString()) ? item.TotadmissibleITC.ToString() : "");
                        txtRange12duty.CharacterFormat.FontName = "Times New Roman";
                        txtRange12duty.CharacterFormat.FontSize = 9.0f;
                        txtRange12duty.CharacterFormat.Bold = true;
                        txtRange12duty.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                        tab7ind++;
                        TabRowStartIndex++;
                    }
                }
                // This reads the same VATTaxPaids collection again. The second walk filters for
                // the semi-finished input type.
                ObservableCollection<EvviTo.Core.TRAN1.VATTaxPaid> vATTaxPaid3 = DataSource.VATTaxPaids;
                bookmarksNavigator3.MoveToBookmark("c7InputSemiFinished");
                // Table 20 is chosen by index, independent of the c7InputSemiFinished bookmark
                // move.
                IWTable C7Stock3 = document.Sections[0].Tables[20];
                // Rows start at index 1, which assumes a single header row in the template table.
                int semiRowStartIndex = 1; int semiTabInd = 1;

                foreach (var item in vATTaxPaid3)
                {
                    // Contains accepts any InputType that includes this text, such as one with
                    // extra words around it. An entry exactly equal to "Inputs" cannot match here,
                    // so no entry lands in both tables 19 and 20.
                    if (item?.InputType?.Contains("Inputs contained in semi-finished and finished goods") == true)
                    {
                        C7Stock3.AddRow(true, true);

                        IWTextRange txtRange7duty1 = C7Stock3[semiRowStartIndex, 0].AddParagraph().AppendText(String.IsNullOrEmpty(semiTabInd.ToString()) ? "" : semiTabInd.ToString());
                        txtRange7duty1.CharacterFormat.FontName = "Times New Roman";
                        txtRange7duty1.CharacterFormat.FontSize = 9.0f;
                        txtRange7duty1.CharacterFormat.Bold = true;

                        IWTextRange txtRange27duty = C7Stock3[semiRowStartIndex, 1].AddParagraph().AppendText(String.IsNullOrEmpty(item.Description) ? "" : item.Description);
                        txtRange27duty.CharacterFormat.FontName = "Times New Roman";
                        txtRange27duty.CharacterFormat.FontSize = 9.0f;
                        txtRange27duty.CharacterFormat.Bold = true;

                        IWTextRange txtRange37duty = C7Stock3[semiRowStartIndex, 2].AddParagraph().AppendText(String.IsNullOrEmpty(item.Unit) ? "" : item.Unit);
                        txtRange37duty.CharacterFormat.FontName = "Times New Roman";
                        txtRange37duty.CharacterFormat.FontSize = 9.0f;
                        txtRange37duty.CharacterFormat.Bold = true;

                        IWParagraph txtRange47duty = C7Stock3[semiRowStartIndex, 3].AddParagraph();
                        IWTextRange txtRange57duty = txtRange47duty.AppendText(!String.IsNullOrEmpty(item.Quantity.ToString()) ? item.Quantity.ToString() : "");
                        txtRange57duty.CharacterFormat.FontName = "Times New Roman";
                        txtRange57duty.CharacterFormat.FontSize = 9.0f;
                        txtRange57duty.CharacterFormat.Bold = true;
                        txtRange57duty.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;


                        IWParagraph txtRange5duty = C7Stock3[semiRowStartIndex, 4].AddParagraph();
                        IWTextRange txtRange6duty = txtRange5duty.AppendText(!String.IsNullOrEmpty(item.TaxValue.ToString()) ? item.TaxValue.ToString() : "");
                        txtRange6duty.CharacterFormat.FontName = "Times New Roman";
                        txtRange6duty.CharacterFormat.FontSize = 9.0f;
                        txtRange6duty.CharacterFormat.Bold = true;
                        txtRange6duty.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                        IWParagraph txtRange7duty = C7Stock3[semiRowStartIndex, 5].AddParagraph();
                        IWTextRange txtRange8duty = txtRange7duty.AppendText(!String.IsNullOrEmpty(item.VAT.ToString()) ? item.VAT.ToString() : "");
                        txtRange8duty.CharacterFormat.FontName = "Times New Roman";
                        txtRange8duty.CharacterFormat.FontSize = 9.0f;
                        txtRange8duty.CharacterFormat.Bold = true;
                        txtRange8duty.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                        IWParagraph txtRange8dutyPara = C7Stock3[semiRowStartIndex, 6].AddParagraph();
                        IWTextRange txtRange9duty = txtRange8dutyPara.AppendText(!String.IsNullOrEmpty(item.TotClaimedITC.ToString()) ? item.TotClaimedITC.ToString() : "");
                        txtRange9duty.CharacterFormat.FontName = "Times New Roman";
                        txtRange9duty.CharacterFormat.FontSize = 9.0f;
                        txtRange9duty.CharacterFormat.Bold = true;
                        txtRange9duty.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                        IWParagraph txtRange9duty1 = C7Stock3[semiRowStartIndex, 7].AddParagraph();
                        IWTextRange txtRange10duty = txtRange9duty1.AppendText(!String.IsNullOrEmpty(item.TotExemptedITC.ToString()) ? item.TotExemptedITC.ToString() : "");
                        txtRange10duty.CharacterFormat.FontName = "Times New Roman";
                        txtRange10duty.CharacterFormat.FontSize = 9.0f;
                        txtRange10duty.CharacterFormat.Bold = true;
                        txtRange10duty.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                        IWParagraph txtRange11duty = C7Stock3[semiRowStartIndex, 8].AddParagraph();
                        IWTextRange txtRange12duty = txtRange11duty.AppendText(!String.IsNullOrEmpty(item.TotadmissibleITC.ToString()) ? item.TotadmissibleITC.ToString() : "");
                        txtRange12duty.CharacterFormat.FontName = "Times New Roman";
                        txtRange12duty.CharacterFormat.FontSize = 9.0f;
                        txtRange12duty.CharacterFormat.Bold = true;
                        txtRange12duty.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                        semiTabInd++;
                        semiRowStartIndex++;
                    }
                }
                #endregion C7

                #region stock not supported invoices
                // The StockNotSupportedInvoice bookmark move does not choose the table. Table 21
                // is taken by index below.
                bookmarksNavigator3.MoveToBookmark("StockNotSupportedInvoice");

                // Table 21 receives every GoodStocks entry, with no filter.
                IWTable GoodStock = document.Sections[0].Tables[21];
                // A null entry in this collection throws when its Description is read, and the
                // catch then ends the method.
                ObservableCollection<EvviTo.Core.TRAN1.GoodStock> goodStock = DataSource.GoodStocks;
                // The first entry goes into the existing template row at index 4, so the template
                // needs five rows (0 to 4). The serial number starts at 1.
                int SNo1 = 4; int tab = 1;
                foreach (var item in goodStock)
                {
                    // As in table 18, only n-1 rows are appended for n entries because the
                    // template already holds one data row. Two entries append one row and fill
                    // rows 4 and 5.
                    if(tab < goodStock.Count)
                    {
                        GoodStock.AddRow(true, true);
                    }

                    // Columns 0 to 2 hold serial, description and unit as text. Columns 3 to 5
                    // hold quantity, value and tax paid, right-aligned.
                    IWTextRange txtRange4 = GoodStock[SNo1, 0].AddParagraph().AppendText(String.IsNullOrEmpty(tab.ToString()) ? "" : tab.ToString());
                    txtRange4.CharacterFormat.FontName = "Times New Roman";
                    txtRange4.CharacterFormat.FontSize = 9.0f;
                    txtRange4.CharacterFormat.Bold = true;

                    IWTextRange txtRange2 = GoodStock[SNo1, 1].AddParagraph().AppendText(String.IsNullOrEmpty(item.Description) ? "" : item.Description);
                    txtRange2.CharacterFormat.FontName = "Times New Roman";
                    txtRange2.CharacterFormat.FontSize = 9.0f;
                    txtRange2.CharacterFormat.Bold = true;
                    IWTextRange txtRange3 = GoodStock[SNo1, 2].AddParagraph().AppendText(String.IsNullOrEmpty(item.Unit) ? "" : item.Unit);
                    txtRange3.CharacterFormat.FontName = "Times New Roman";
                    txtRange3.CharacterFormat.FontSize = 9.0f;
                    txtRange3.CharacterFormat.Bold = true;

                    IWParagraph txtRange33Qty = GoodStock[SNo1, 3].AddParagraph();
                    IWTextRange txtRange4Quantity = txtRange33Qty.AppendText(!String.IsNullOrEmpty(item.Quantity.ToString()) ? item.Quantity.ToString() : "");
                    txtRange4Quantity.CharacterFormat.FontName = "Times New Roman";
                    txtRange4Quantity.CharacterFormat.FontSize = 9.0f;
                    txtRange4Quantity.CharacterFormat.Bold = true;
                    txtRange4Quantity.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                    // Value is written with its own ToString, so its formatting depends on the
                    // property's type and the current culture.
                    IWParagraph txtRange5duty = GoodStock[SNo1, 4].AddParagraph();
                    IWTextRange txtRange6duty1 = txtRange5duty.AppendText(!String.IsNullOrEmpty(item.Value.ToString()) ? item.Value.ToString() : "");
                    txtRange6duty1.CharacterFormat.FontName = "Times New Roman";
                    txtRange6duty1.CharacterFormat.FontSize = 9.0f;
                    txtRange6duty1.CharacterFormat.Bold = true;
                    txtRange6duty1.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                    IWParagraph txtRange7duty = GoodStock[SNo1, 5].AddParagraph();
                    // TaxPaid fills the last column (5). The table has no total row computed here.
                    IWTextRange txtRange8duty = txtRange7duty.AppendText(!String.IsNullOrEmpty(item.TaxPaid.ToString()) ? item.TaxPaid.ToString() : "");
                    txtRange8duty.CharacterFormat.FontName = "Times New Roman";
                    txtRange8duty.CharacterFormat.FontSize = 9.0f;
                    txtRange8duty.CharacterFormat.Bold = true;
                    txtRange8duty.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                    // tab is both the serial number and the counter for the append test, so it
                    // must be incremented once per entry.
                    tab++;
                    SNo1++;
                }
                #endregion stock not supported invoices
            }
            catch (Exception ex)
            {
                // Any exception from any of the seven blocks ends up here. It is passed to
                // Logger.DBError together with ProgressPanel and not rethrown, so the caller
                // continues with a partly filled document.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
