/*
 * Fills the data tables of a Word template, held in the shared document field, for three parts of
 * the form, using the Syncfusion DocIO object model. Each Populate method reads one or two
 * collections from DataSource and writes one table row per record: a serial number, then the
 * record's fields. Tab8 and Tab9 also write column totals into named bookmarks. Tables are found
 * by their position among the first section's tables, and the first record goes into a fixed row
 * index, so the template layout and these numbers must stay in step. Each method catches any
 * exception and passes it to Logger.DBError with ProgressPanel, and anything written before the
 * failure stays in the document.
 */
using System;
using System.Collections.ObjectModel;
using Syncfusion.DocIO.DLS;
using EvviTo.API;
using EvviTo.Controls.Common;

namespace EvviTo.Controls.GSTR
{
    public partial class TRAN1Stock : ApiUCBase
    {
        /// <summary>
        /// Writes DataSource.CenvatCreditTransfers into table 22 with a serial number per row, then
        /// puts the sums of Balance and CentralTaxITC into the bookmarks CenvatTranBalTot and
        /// CenvatTranITCTot.
        /// </summary>
        private void PopulateTab8()
        {
            try
            {
                // The running totals are doubles. For example, balances 100.5 and 200 give
                // totBalance 300.5 and the bookmark text "300.5"; ToString follows the current
                // culture's number format.
                double totBalance = 0, totITC = 0;
                BookmarksNavigator bookmarkNavigator1 = new BookmarksNavigator(document);
                // The navigator is positioned here, but the table below is taken by index, not
                // through this bookmark.
                bookmarkNavigator1.MoveToBookmark("CenvatTransfer");
                // The table is picked by position. Adding or removing a table earlier in section 0
                // of the template makes this index point at a different table.
                IWTable CenvatTransfer = document.Sections[0].Tables[22];
                ObservableCollection<Core.TRAN1.CenvatCreditTransfer> CenvatCreditTransfer = DataSource.CenvatCreditTransfers;
                // cnt is both the printed serial number, starting at 1, and the count of records
                // written so far. Data starts at row 4, so the rows above it are left as the
                // template's header.
                int cnt = 1, rowIndex = 4;

                foreach (Core.TRAN1.CenvatCreditTransfer cct in CenvatCreditTransfer)
                {
                    // A row is appended for every record except the last, so N records add N - 1
                    // rows; the first record goes into the row the template already has at index
                    // 4. For example, 3 records append rows while cnt is 1 and 2, and write rows
                    // 4, 5 and 6. An empty collection adds nothing and writes no row.
                    if (cnt < CenvatCreditTransfer.Count)
                    {
                        CenvatTransfer.AddRow(true, true);
                    }
                    // AddParagraph appends a new paragraph to the cell, so the text follows any
                    // paragraph the template cell already holds. Every cell in these tables gets
                    // 9-point bold Times New Roman.
                    IWTextRange range1 = CenvatTransfer[rowIndex, 0].AddParagraph().AppendText(string.IsNullOrEmpty(cnt.ToString()) ? "" : cnt.ToString());
                    range1.CharacterFormat.FontName = "Times New Roman";
                    range1.CharacterFormat.FontSize = 9;
                    range1.CharacterFormat.Bold = true;

                    IWTextRange range2 = CenvatTransfer[rowIndex, 1].AddParagraph().AppendText(string.IsNullOrEmpty(cct.RegistrationNo) ? "" : cct.RegistrationNo);
                    range2.CharacterFormat.FontName = "Times New Roman";
                    range2.CharacterFormat.FontSize = 9;
                    range2.CharacterFormat.Bold = true;

                    IWTextRange range3 = CenvatTransfer[rowIndex, 2].AddParagraph().AppendText(string.IsNullOrEmpty(cct.TaxPeriod) ? "" : cct.TaxPeriod);
                    range3.CharacterFormat.FontName = "Times New Roman";
                    range3.CharacterFormat.FontSize = 9;
                    range3.CharacterFormat.Bold = true;

                    // A null FilingDate makes the ?. call return null, which leaves the cell
                    // empty. Otherwise the date prints as two-digit day, two-digit month and
                    // four-digit year, separated by slashes.
                    IWTextRange range4 = CenvatTransfer[rowIndex, 3].AddParagraph().AppendText(string.IsNullOrEmpty(cct.FilingDate?.ToString("dd/MM/yyyy")) ? "" : cct.FilingDate?.ToString("dd/MM/yyyy"));
                    range4.CharacterFormat.FontName = "Times New Roman";
                    range4.CharacterFormat.FontSize = 9;
                    range4.CharacterFormat.Bold = true;

                    // Balance prints with its own ToString, so no fixed number of decimals is
                    // forced. The amount columns are right-aligned so the figures line up.
                    IWTextRange range5 = CenvatTransfer[rowIndex, 4].AddParagraph().AppendText(string.IsNullOrEmpty(cct.Balance.ToString()) ? "" : cct.Balance.ToString());
                    range5.CharacterFormat.FontName = "Times New Roman";
                    range5.CharacterFormat.FontSize = 9;
                    range5.CharacterFormat.Bold = true;
                    range5.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                    IWTextRange range6 = CenvatTransfer[rowIndex, 5].AddParagraph().AppendText(string.IsNullOrEmpty(cct.ReceiverGSTIN) ? "" : cct.ReceiverGSTIN);
                    range6.CharacterFormat.FontName = "Times New Roman";
                    range6.CharacterFormat.FontSize = 9;
                    range6.CharacterFormat.Bold = true;

                    IWTextRange range7 = CenvatTransfer[rowIndex, 6].AddParagraph().AppendText(string.IsNullOrEmpty(cct.InvoiceNo) ? "" : cct.InvoiceNo);
                    range7.CharacterFormat.FontName = "Times New Roman";
                    range7.CharacterFormat.FontSize = 9;
                    range7.CharacterFormat.Bold = true;

                    IWTextRange range8 = CenvatTransfer[rowIndex, 7].AddParagraph().AppendText(string.IsNullOrEmpty(cct.InvoiceDate?.ToString("dd/MM/yyyy")) ? "" : cct.InvoiceDate?.ToString("dd/MM/yyyy"));
                    range8.CharacterFormat.FontName = "Times New Roman";
                    range8.CharacterFormat.FontSize = 9;
                    range8.CharacterFormat.Bold = true;

                    IWTextRange range9 = CenvatTransfer[rowIndex, 8].AddParagraph().AppendText(string.IsNullOrEmpty(cct.CentralTaxITC.ToString()) ? "" : cct.CentralTaxITC.ToString());
                    range9.CharacterFormat.FontName = "Times New Roman";
                    range9.CharacterFormat.FontSize = 9;
                    range9.CharacterFormat.Bold = true;
                    range9.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                    // Both counters advance together, so the next record goes one row lower with
                    // the next serial number.
                    cnt = cnt + 1;
                    rowIndex = rowIndex + 1;
                    // Each field is converted to double before it is added to the running totals,
                    // which are written to bookmarks only after the loop.
                    totBalance += Convert.ToDouble(cct.Balance);
                    totITC += Convert.ToDouble(cct.CentralTaxITC);
                }//foreach CenvatCredit Tranf              

                // Because the totals are written after the loop, they cover every record. With no
                // records the bookmark receives "0".
                bookmarkNavigator1.MoveToBookmark("CenvatTranBalTot");
                bookmarkNavigator1.InsertText(totBalance.ToString());

                bookmarkNavigator1.MoveToBookmark("CenvatTranITCTot");
                bookmarkNavigator1.InsertText(totITC.ToString());

            }//try
            catch (Exception ex)
            {
                // Any failure, such as a row index past the end of the table, is logged and
                // swallowed here, and the method returns normally, leaving a partly filled table.
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Splits DataSource.JobWorkers by JobWorkerType into two tables. Types containing "Job
        /// Worker" go to table 24 and types containing "Manufacturer" go to table 26, each with
        /// quantity and value totals in bookmarks. The collection is walked once for each table.
        /// </summary>
        private void PopulateTab9()
        {
            try
            {
                double totQuantityJ = 0, totValueJ = 0;
                BookmarksNavigator bookmarkNavigator1 = new BookmarksNavigator(document);
                bookmarkNavigator1.MoveToBookmark("JobWorker");
                IWTable JobWorker = document.Sections[0].Tables[24];
                // Writing starts at row 5 in this table, one row lower than in tables 22 and 26.
                int cnt = 1, rowIndex = 5;
                ObservableCollection<Core.TRAN1.JobWorker> JobWorkers = DataSource.JobWorkers;
                foreach (Core.TRAN1.JobWorker JW in JobWorkers)
                {
                    // A null record or a null type fails this test through ?? false and is
                    // skipped. Contains is case-sensitive, so "job worker" would not match. A type
                    // containing both phrases appears in both tables. cnt rises only for matching
                    // records, so the serial numbers have no gaps.
                    if (JW?.JobWorkerType?.Contains("Job Worker") ?? false)
                    {
                        // Here a row is appended for every matching record, not for all but the
                        // last. The table therefore grows by the full match count while writing
                        // still starts at index 5.
                        JobWorker.AddRow(true, true);

                        IWTextRange range1 = JobWorker[rowIndex, 0].AddParagraph().AppendText(string.IsNullOrEmpty(cnt.ToString()) ? "" : cnt.ToString());
                        range1.CharacterFormat.FontName = "Times New Roman";
                        range1.CharacterFormat.FontSize = 9;
                        range1.CharacterFormat.Bold = true;

                        IWTextRange range2 = JobWorker[rowIndex, 1].AddParagraph().AppendText(string.IsNullOrEmpty(JW.GSTIN) ? "" : JW.GSTIN);
                        range2.CharacterFormat.FontName = "Times New Roman";
                        range2.CharacterFormat.FontSize = 9;
                        range2.CharacterFormat.Bold = true;

                        IWTextRange range3 = JobWorker[rowIndex, 2].AddParagraph().AppendText(string.IsNullOrEmpty(JW.ChallanNo) ? "" : JW.ChallanNo);
                        range3.CharacterFormat.FontName = "Times New Roman";
                        range3.CharacterFormat.FontSize = 9;
                        range3.CharacterFormat.Bold = true;

                        // As with the other dates, a null ChallanDate gives an empty cell instead
                        // of an exception.
                        IWTextRange range4 = JobWorker[rowIndex, 3].AddParagraph().AppendText(string.IsNullOrEmpty(JW.ChallanDate?.ToString("dd/MM/yyyy")) ? "" : JW.ChallanDate?.ToString("dd/MM/yyyy"));
                        range4.CharacterFormat.FontName = "Times New Roman";
                        range4.CharacterFormat.FontSize = 9;
                        range4.CharacterFormat.Bold = true;

                        IWTextRange range5 = JobWorker[rowIndex, 4].AddParagraph().AppendText(string.IsNullOrEmpty(JW.GoodType) ? "" : JW.GoodType);
                        range5.CharacterFormat.FontName = "Times New Roman";
                        range5.CharacterFormat.FontSize = 9;
                        range5.CharacterFormat.Bold = true;

                        IWTextRange range6 = JobWorker[rowIndex, 5].AddParagraph().AppendText(string.IsNullOrEmpty(JW.HSN) ? "" : JW.HSN);
                        range6.CharacterFormat.FontName = "Times New Roman";
                        range6.CharacterFormat.FontSize = 9;
                        range6.CharacterFormat.Bold = true;

                        IWTextRange range7 = JobWorker[rowIndex, 6].AddParagraph().AppendText(string.IsNullOrEmpty(JW.Description) ? "" : JW.Description);
                        range7.CharacterFormat.FontName = "Times New Roman";
                        range7.CharacterFormat.FontSize = 9;
                        range7.CharacterFormat.Bold = true;

                        IWTextRange range8 = JobWorker[rowIndex, 7].AddParagraph().AppendText(string.IsNullOrEmpty(JW.Unit) ? "" : JW.Unit);
                        range8.CharacterFormat.FontName = "Times New Roman";
                        range8.CharacterFormat.FontSize = 9;
                        range8.CharacterFormat.Bold = true;

                        // Quantity and Value are the two numeric columns. They are right-aligned
                        // and are also the two fields summed below.
                        IWTextRange range9 = JobWorker[rowIndex, 8].AddParagraph().AppendText(string.IsNullOrEmpty(JW.Quantity.ToString()) ? "" : JW.Quantity.ToString());
                        range9.CharacterFormat.FontName = "Times New Roman";
                        range9.CharacterFormat.FontSize = 9;
                        range9.CharacterFormat.Bold = true;
                        range9.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                        IWTextRange range10 = JobWorker[rowIndex, 9].AddParagraph().AppendText(string.IsNullOrEmpty(JW.Value.ToString()) ? "" : JW.Value.ToString());
                        range10.CharacterFormat.FontName = "Times New Roman";
                        range10.CharacterFormat.FontSize = 9;
                        range10.CharacterFormat.Bold = true;
                        range10.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                        cnt = cnt + 1;
                        rowIndex = rowIndex + 1;
                        // For example, two matching records with quantities 10 and 5 leave
                        // totQuantityJ at 15, and the JobWorkerQuty bookmark then receives "15".
                        totQuantityJ += Convert.ToDouble(JW.Quantity);
                        totValueJ += Convert.ToDouble(JW.Value);
                    }
                }               

                // The job-worker totals are written before the manufacturer pass begins, so they
                // are already in the document even if that later pass fails.
                bookmarkNavigator1.MoveToBookmark("JobWorkerQuty");
                bookmarkNavigator1.InsertText(totQuantityJ.ToString());

                bookmarkNavigator1.MoveToBookmark("JobWorkerValue");
                bookmarkNavigator1.InsertText(totValueJ.ToString());


                // The second pass has its own totals and counters. Serial numbers restart at 1 in
                // table 26, whose first data row is 4.
                double totQuantityM = 0, totValueM = 0;
                bookmarkNavigator1.MoveToBookmark("Manufacturer");
                // Table 26 is also found by position, so it depends on the template's table order.
                IWTable Manufacturer = document.Sections[0].Tables[26];
                int cntM = 1, rowIndexM = 4;
                foreach (Core.TRAN1.JobWorker JW in JobWorkers)
                {
                    // Same filter rule as the first pass, here on the phrase "Manufacturer".
                    // Records of any other type appear in neither table.
                    if (JW?.JobWorkerType?.Contains("Manufacturer") ?? false)
                    {
                        // As in table 24, a row is appended for each match before the match is
                        // written.
                        Manufacturer.AddRow(true, true);

                        IWTextRange range1 = Manufacturer[rowIndexM, 0].AddParagraph().AppendText(string.IsNullOrEmpty(cntM.ToString()) ? "" : cntM.ToString());
                        range1.CharacterFormat.FontName = "Times New Roman";
                        range1.CharacterFormat.FontSize = 9;
                        range1.CharacterFormat.Bold = true;

                        IWTextRange range2 = Manufacturer[rowIndexM, 1].AddParagraph().AppendText(string.IsNullOrEmpty(JW.GSTIN) ? "" : JW.GSTIN);
                        range2.CharacterFormat.FontName = "Times New Roman";
                        range2.CharacterFormat.FontSize = 9;
                        range2.CharacterFormat.Bold = true;

                        IWTextRange range3 = Manufacturer[rowIndexM, 2].AddParagraph().AppendText(string.IsNullOrEmpty(JW.ChallanNo) ? "" : JW.ChallanNo);
                        range3.CharacterFormat.FontName = "Times New Roman";
                        range3.CharacterFormat.FontSize = 9;
                        range3.CharacterFormat.Bold = true;

                        IWTextRange range4 = Manufacturer[rowIndexM, 3].AddParagraph().AppendText(string.IsNullOrEmpty(JW.ChallanDate?.ToString("dd/MM/yyyy")) ? "" : JW.ChallanDate?.ToString("dd/MM/yyyy"));
                        range4.CharacterFormat.FontName = "Times New Roman";
                        range4.CharacterFormat.FontSize = 9;
                        range4.CharacterFormat.Bold = true;

                        IWTextRange range5 = Manufacturer[rowIndexM, 4].AddParagraph().AppendText(string.IsNullOrEmpty(JW.GoodType) ? "" : JW.GoodType);
                        range5.CharacterFormat.FontName = "Times New Roman";
                        range5.CharacterFormat.FontSize = 9;
                        range5.CharacterFormat.Bold = true;

                        IWTextRange range6 = Manufacturer[rowIndexM, 5].AddParagraph().AppendText(string.IsNullOrEmpty(JW.HSN) ? "" : JW.HSN);
                        range6.CharacterFormat.FontName = "Times New Roman";
                        range6.CharacterFormat.FontSize = 9;
                        range6.CharacterFormat.Bold = true;

                        IWTextRange range7 = Manufacturer[rowIndexM, 6].AddParagraph().AppendText(string.IsNullOrEmpty(JW.Description) ? "" : JW.Description);
                        range7.CharacterFormat.FontName = "Times New Roman";
                        range7.CharacterFormat.FontSize = 9;
                        range7.CharacterFormat.Bold = true;

                        IWTextRange range8 = Manufacturer[rowIndexM, 7].AddParagraph().AppendText(string.IsNullOrEmpty(JW.Unit) ? "" : JW.Unit);
                        range8.CharacterFormat.FontName = "Times New Roman";
                        range8.CharacterFormat.FontSize = 9;
                        range8.CharacterFormat.Bold = true;

                        IWTextRange range9 = Manufacturer[rowIndexM, 8].AddParagraph().AppendText(string.IsNullOrEmpty(JW.Quantity.ToString()) ? "" : JW.Quantity.ToString());
                        range9.CharacterFormat.FontName = "Times New Roman";
                        range9.CharacterFormat.FontSize = 9;
                        range9.CharacterFormat.Bold = true;
                        range9.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                        IWTextRange range10 = Manufacturer[rowIndexM, 9].AddParagraph().AppendText(string.IsNullOrEmpty(JW.Value.ToString()) ? "" : JW.Value.ToString());
                        range10.CharacterFormat.FontName = "Times New Roman";
                        range10.CharacterFormat.FontSize = 9;
                        range10.CharacterFormat.Bold = true;
                        range10.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                        cntM = cntM + 1;
                        rowIndexM = rowIndexM + 1;
                        totQuantityM += Convert.ToDouble(JW.Quantity);
                        totValueM += Convert.ToDouble(JW.Value);
                    }
                }               

                // The manufacturer totals cover only the records that passed the "Manufacturer"
                // test.
                bookmarkNavigator1.MoveToBookmark("ManufacturerTotQuty");
                bookmarkNavigator1.InsertText(totQuantityM.ToString());

                bookmarkNavigator1.MoveToBookmark("ManufacturerTotVal");
                bookmarkNavigator1.InsertText(totValueM.ToString());

            }//try
            catch (Exception ex)
            {
                // If the first pass throws, the manufacturer loop never runs, so table 26 and its
                // total bookmarks stay as they are in the template.
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Fills table 28 from GoodHeldAsAgents, starting at row 5, and table 29 from
        /// GoodHeldByAgents, starting at row 4. Unlike the other two methods, it writes no totals.
        /// </summary>
        private void PopulateTab10()
        {
            try
            {
                BookmarksNavigator bookmarkNavigator1 = new BookmarksNavigator(document);
                bookmarkNavigator1.MoveToBookmark("HeldAsAgent");
                // Table 28 is taken by position; the HeldAsAgent bookmark only positions the
                // navigator.
                IWTable HeldAsAgent = document.Sections[0].Tables[28];
                ObservableCollection<Core.TRAN1.GoodHeldAsAgent> GoodHeldAsAgent = DataSource.GoodHeldAsAgents;
                // cnt serves both as the serial number and as the basis of the row-count test
                // below.
                int cnt = 1, rowIndex = 5;

                foreach (Core.TRAN1.GoodHeldAsAgent gha in GoodHeldAsAgent)
                {
                    // This follows the N - 1 rule from table 22: records fill the existing row 5
                    // first, and rows are appended only for the second record onward.
                    if (cnt < GoodHeldAsAgent.Count)
                    {
                        HeldAsAgent.AddRow(true, true);
                    }
                    IWTextRange range1 = HeldAsAgent[rowIndex, 0].AddParagraph().AppendText(string.IsNullOrEmpty(cnt.ToString()) ? "" : cnt.ToString());
                    range1.CharacterFormat.FontName = "Times New Roman";
                    range1.CharacterFormat.FontSize = 9;
                    range1.CharacterFormat.Bold = true;

                    IWTextRange range2 = HeldAsAgent[rowIndex, 1].AddParagraph().AppendText(string.IsNullOrEmpty(gha.GSTIN) ? "" : gha.GSTIN);
                    range2.CharacterFormat.FontName = "Times New Roman";
                    range2.CharacterFormat.FontSize = 9;
                    range2.CharacterFormat.Bold = true;

                    IWTextRange range3 = HeldAsAgent[rowIndex, 2].AddParagraph().AppendText(string.IsNullOrEmpty(gha.Description) ? "" : gha.Description);
                    range3.CharacterFormat.FontName = "Times New Roman";
                    range3.CharacterFormat.FontSize = 9;
                    range3.CharacterFormat.Bold = true;

                    IWTextRange range4 = HeldAsAgent[rowIndex, 3].AddParagraph().AppendText(string.IsNullOrEmpty(gha.Unit) ? "" : gha.Unit);
                    range4.CharacterFormat.FontName = "Times New Roman";
                    range4.CharacterFormat.FontSize = 9;
                    range4.CharacterFormat.Bold = true;

                    // Quantity, Value and InputTax are right-aligned, and each prints with its own
                    // ToString.
                    IWTextRange range5 = HeldAsAgent[rowIndex, 4].AddParagraph().AppendText(string.IsNullOrEmpty(gha.Quantity.ToString()) ? "" : gha.Quantity.ToString());
                    range5.CharacterFormat.FontName = "Times New Roman";
                    range5.CharacterFormat.FontSize = 9;
                    range5.CharacterFormat.Bold = true;
                    range5.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                    IWTextRange range6 = HeldAsAgent[rowIndex, 5].AddParagraph().AppendText(string.IsNullOrEmpty(gha.Value.ToString()) ? "" : gha.Value.ToString());
                    range6.CharacterFormat.FontName = "Times New Roman";
                    range6.CharacterFormat.FontSize = 9;
                    range6.CharacterFormat.Bold = true;
                    range6.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                    IWTextRange range7 = HeldAsAgent[rowIndex, 6].AddParagraph().AppendText(string.IsNullOrEmpty(gha.InputTax.ToString()) ? "" : gha.InputTax.ToString());
                    range7.CharacterFormat.FontName = "Times New Roman";
                    range7.CharacterFormat.FontSize = 9;
                    range7.CharacterFormat.Bold = true;
                    range7.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                    cnt = cnt + 1;
                    rowIndex = rowIndex + 1;
                }                

                // The navigator moves to HeldByAgent but nothing is inserted there; the next table
                // is again taken by index.
                bookmarkNavigator1.MoveToBookmark("HeldByAgent");

                IWTable HeldByAgent = document.Sections[0].Tables[29];
                ObservableCollection<Core.TRAN1.GoodHeldByAgent> GoodHeldByAgent = DataSource.GoodHeldByAgents;
                // Separate counters restart the serial numbers at 1 for table 29 and begin at row
                // 4, one row higher than in table 28.
                int cntA = 1, rowIndexA = 4;
                foreach (Core.TRAN1.GoodHeldByAgent gha in GoodHeldByAgent)
                {
                    // Same N - 1 rule: the first record fills the template's row 4.
                    if (cntA < GoodHeldByAgent.Count)
                    {
                        HeldByAgent.AddRow(true, true);
                    }
                    IWTextRange range1 = HeldByAgent[rowIndexA, 0].AddParagraph().AppendText(string.IsNullOrEmpty(cntA.ToString()) ? "" : cntA.ToString());
                    range1.CharacterFormat.FontName = "Times New Roman";
                    range1.CharacterFormat.FontSize = 9;
                    range1.CharacterFormat.Bold = true;

                    IWTextRange range2 = HeldByAgent[rowIndexA, 1].AddParagraph().AppendText(string.IsNullOrEmpty(gha.GSTIN) ? "" : gha.GSTIN);
                    range2.CharacterFormat.FontName = "Times New Roman";
                    range2.CharacterFormat.FontSize = 9;
                    range2.CharacterFormat.Bold = true;

                    IWTextRange range3 = HeldByAgent[rowIndexA, 2].AddParagraph().AppendText(string.IsNullOrEmpty(gha.Description) ? "" : gha.Description);
                    range3.CharacterFormat.FontName = "Times New Roman";
                    range3.CharacterFormat.FontSize = 9;
                    range3.CharacterFormat.Bold = true;

                    IWTextRange range4 = HeldByAgent[rowIndexA, 3].AddParagraph().AppendText(string.IsNullOrEmpty(gha.Unit) ? "" : gha.Unit);
                    range4.CharacterFormat.FontName = "Times New Roman";
                    range4.CharacterFormat.FontSize = 9;
                    range4.CharacterFormat.Bold = true;

                    IWTextRange range5 = HeldByAgent[rowIndexA, 4].AddParagraph().AppendText(string.IsNullOrEmpty(gha.Quantity.ToString()) ? "" : gha.Quantity.ToString());
                    range5.CharacterFormat.FontName = "Times New Roman";
                    range5.CharacterFormat.FontSize = 9;
                    range5.CharacterFormat.Bold = true;
                    range5.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                    IWTextRange range6 = HeldByAgent[rowIndexA, 5].AddParagraph().AppendText(string.IsNullOrEmpty(gha.Value.ToString()) ? "" : gha.Value.ToString());
                    range6.CharacterFormat.FontName = "Times New Roman";
                    range6.CharacterFormat.FontSize = 9;
                    range6.CharacterFormat.Bold = true;
                    range6.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                    IWTextRange range7 = HeldByAgent[rowIndexA, 6].AddParagraph().AppendText(string.IsNullOrEmpty(gha.InputTax.ToString()) ? "" : gha.InputTax.ToString());
                    range7.CharacterFormat.FontName = "Times New Roman";
                    range7.CharacterFormat.FontSize = 9;
                    range7.CharacterFormat.Bold = true;
                    range7.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                    cntA = cntA + 1;
                    rowIndexA = rowIndexA + 1;
                }
            }//Try
            catch (Exception ex)
            {
                // If the first loop throws, table 29 is never filled, because both loops share
                // this one try block.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
