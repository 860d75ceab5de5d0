/*
 * Tests for the Excel import screen that run without Office. Each test gets a throwaway MySQL
 * database built from the shipped FinancialYear.sql schema, and a view model pointed at it through
 * reflection. Workbooks are written with ClosedXML and read by the private ReadSheets, or
 * sheet-shaped DataTables from Sheet are handed straight to a layout's import method. Query and
 * Saved then read back the rows the import stored. Dispose drops the database and deletes the
 * workbook, so state never carries from one test to another.
 */
extern alias EvviToApp;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using ClosedXML.Excel;
using MySql.Data.MySqlClient;
using Xunit;
using static EvviTo.Core.SharedModel;
using EvviToApp::EvviTo;

namespace EvviTo.Tests.EvviToProgram
{
    /// <summary>
    /// "Import Excel Advance" (without Office): a workbook in the GSTR-1 offline template's layout, written here, is read
    /// by the screen's ReadSheets and imported sheet by sheet as its ImportGSTR1Sheets does, into a financial-year
    /// database of its own made from the shipped schema.
    /// </summary>
    public partial class ImpExcelTemplateWithoutOfficeTests : IDisposable
    {
        /// <summary>
        /// No database is named here: Sql uses this string alone for CREATE and DROP, and the other
        /// helpers append "Database=" plus the per-test name.
        /// </summary>
        const string Server = "Server=127.0.0.1;Port=3306;Uid=root;Pwd=evvito;SslMode=None;";
        const string Gstin = "27AAACT1234F1Z5";
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own database name. The
        /// random suffix keeps parallel or leftover runs from colliding.
        /// </summary>
        readonly string db = "t006imp_" + Guid.NewGuid().ToString("N").Substring(0, 10);
        readonly string file;
        readonly ImpExcelTemplateWithoutOfficeViewModel vm;

        public ImpExcelTemplateWithoutOfficeTests()
        {
            // The workbook path reuses the unique database name so that tests never share a file.
            file = Path.Combine(Path.GetTempPath(), db + "_" + Gstin + ".xlsx");
            Sql(Server, "CREATE DATABASE " + db);
            // MySqlScript runs the whole schema file, statement by statement, against the fresh
            // database.
            using (var con = new MySqlConnection(Server + "Database=" + db))
                new MySqlScript(con, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DBSchema", "FinancialYear.sql"))).Execute();

            // TaxPayerID, GSTIN, year and month describe the taxpayer and period the imports file
            // rows under.
            vm = new ImpExcelTemplateWithoutOfficeViewModel(new TPFormInfo { TaxPayerID = 7, GSTIN = Gstin, TaxPayerName = "Test Traders", SelYear = "2024-2025", SelMonth = "05" });
            // The settings file that names the year's database is read by the WPF App class, which can't load here.
            typeof(ImpExcelTemplateWithoutOfficeViewModel).GetField("cnGST", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(vm, new MySqlConnection(Server + "Database=" + db));
            // The filing period is month followed by year, matching SelMonth "05" and the year
            // range above.
            vm.filingPeriod = "052024";
            vm.ImportFilePath = file;
        }

        public void Dispose()
        {
            // IF EXISTS keeps Dispose from failing when the database is already gone.
            Sql(Server, "DROP DATABASE IF EXISTS " + db);
            File.Delete(file);
        }

        static void Sql(string cs, string sql)
        {
            // The connection is opened and disposed around a single statement.
            using (var con = new MySqlConnection(cs)) { con.Open(); new MySqlCommand(sql, con).ExecuteNonQuery(); }
        }

        DataTable Saved(string formName)
        {
            var dt = new DataTable();
            // Joining to FormGstr1 on FormName separates GSTR1 invoice lines from GSTR1A ones in
            // the shared invoice table. Ordering by invoice number, then rate, gives the fixed
            // order that the tests' sequence asserts rely on.
            using (var con = new MySqlConnection(Server + "Database=" + db))
                new MySqlDataAdapter("SELECT i.* FROM formgstr1b2binv i JOIN FormGstr1 f ON f.Gstr1Id = i.Gstr1Id WHERE f.FormName = '" + formName + "' ORDER BY i.InvoiceNum, i.Rate", con).Fill(dt);
            return dt;
        }

        /// <summary>The b2b,sez,de sheet as the offline tool gives it: summary rows, the heading row, then the invoices.</summary>
        void WriteWorkbook(bool receiverNameLayout, params object[][] rows)
        {
            // The workbook holds a help sheet plus the b2b,sez,de sheet. The test at 465 expects
            // only the latter to be listed, so the help sheet must not count as an importable
            // sheet.
            using (var book = new XLWorkbook())
            {
                book.AddWorksheet("Help Instruction").Cell(1, 1).Value = "Help";
                var ws = book.AddWorksheet("b2b,sez,de");
                ws.Cell(1, 1).Value = "Summary For B2B, SEZ, DE (4A, 4B, 6B, 6C)";
                ws.Cell(2, 1).Value = "No. of Recipients";
                // The two headings differ only by the "Applicable % of Tax Rate" column after
                // Reverse Charge, which shifts every later column by one. The rows passed in must
                // match the chosen layout.
                string[] head = receiverNameLayout
                    ? new[] { "GSTIN/UIN of Recipient", "Receiver Name", "Invoice Number", "Invoice date", "Invoice Value", "Place Of Supply", "Reverse Charge", "Invoice Type", "E-Commerce GSTIN", "Rate", "Taxable Value", "Cess Amount" }
                    : new[] { "GSTIN/UIN of Recipient", "Receiver Name", "Invoice Number", "Invoice date", "Invoice Value", "Place Of Supply", "Reverse Charge", "Applicable % of Tax Rate", "Invoice Type", "E-Commerce GSTIN", "Rate", "Taxable Value", "Cess Amount" };
                // Rows 1 and 2 hold the summary and row 3 is left blank, so the heading is on row
                // 4 and invoices start on row 5.
                for (int c = 0; c < head.Length; c++) ws.Cell(4, c + 1).Value = head[c];
                for (int r = 0; r < rows.Length; r++)
                    for (int c = 0; c < rows[r].Length; c++)
                        if (rows[r][c] != null) ws.Cell(5 + r, c + 1).Value = XLCellValue.FromObject(rows[r][c]);
                book.SaveAs(file);
            }
            // ReadSheets is private and asynchronous, so it is invoked by reflection and blocked
            // on with Result. A false result fails the test before any import runs.
            Assert.True(((Task<bool>)typeof(ImpExcelTemplateWithoutOfficeViewModel).GetMethod("ReadSheets", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(vm, null)).Result);
        }

        [Fact]
        public void Gstr1B2bSheet_SavesOneLinePerInvoiceAndRate_SplitsTaxByPlaceOfSupply_DropsRowsWithoutDate()
        {
            // The first two rows are one invoice at one rate. The fourth row has no date and is
            // expected to be dropped.
            var may = new DateTime(2024, 5, 10);
            WriteWorkbook(false,
                new object[] { "29AABCS1429B1ZB", "Sun", "INV-1", may, 2360, "29-Karnataka", "N", null, "Regular B2B", "NA", 18, 1200, 10 },
                new object[] { "29AABCS1429B1ZB", "Sun", "INV-1", may, 2360, "29-Karnataka", "N", null, "Regular B2B", "NA", 18, 800, 5 },
                new object[] { "27AADCB2230M1Z3", "Moon", "INV-2", may, 1050, "27-Maharashtra", "N", null, "Regular B2B", null, 5, 1000, null },
                new object[] { "27AADCB2230M1Z3", "Moon", "INV-3", null, 500, "27-Maharashtra", "N", null, "Regular B2B", null, 5, 500, null });

            Assert.Equal("b2b,sez,de", vm.lstImportSheetItems.Single().SheetName);
            // InvoiceNum order yields INV-1 then INV-2. INV-3, which has no date, is absent.
            Assert.True(vm.ImpGSTR1b2b());

            var rows = Saved("GSTR1");
            Assert.Equal(new[] { "INV-1", "INV-2" }, rows.Rows.Cast<DataRow>().Select(r => (string)r["InvoiceNum"]));
            DataRow inter = rows.Rows[0], intra = rows.Rows[1];
            // INV-1's place of supply, 29, differs from the leading 27 of the taxpayer's GSTIN, so
            // all tax is IGST. Taxable 1200 + 800 = 2000, IGST 2000 × 18% = 360, cess 10 + 5 = 15.
            // "Regular B2B" is stored as "R" and an e-commerce GSTIN of "NA" as empty.
            Assert.Equal(("29", 2000d, 360d, 0d, 15d, "R", ""), ((string)inter["POS"], (double)inter["TaxableValue"], (double)inter["IGSTAmt"], (double)inter["CGSTAmt"], (double)inter["InvCessAmt"], (string)inter["InvoiceType"], (string)inter["EcomCTIN"]));
            // INV-2 is supplied within state 27, so 1000 × 5% = 50 is split into CGST 25 and SGST
            // 25, with no IGST.
            Assert.Equal(("27", 1000d, 0d, 25d, 25d), ((string)intra["POS"], (double)intra["TaxableValue"], (double)intra["IGSTAmt"], (double)intra["CGSTAmt"], (double)intra["SGSTAmt"]));
        }

        [Fact]
        public void Gstr1AB2bSheet_ReceiverNameLayout_SavesUnderTheGstr1AReturnOnly()
        {
            WriteWorkbook(true,
                new object[] { "29AABCS1429B1ZB", "Sun", "A-1", new DateTime(2024, 5, 3), 1120, "29-Karnataka", "N", "Regular B2B", null, 12, 1000, null });
            // With AppendON off, the import replaces the period's earlier rows instead of adding
            // to them.
            vm.AppendON = false;

            Assert.True(vm.ImpGSTR1Ab2b());

            // The GSTR-1A import must not write under the GSTR1 form name. Its single line is
            // numbered 1, with IGST 1000 × 12% = 120.
            Assert.Empty(Saved("GSTR1").Rows);
            var line = Saved("GSTR1A").Rows.Cast<DataRow>().Single();
            Assert.Equal(("A-1", 1, 12d, 120d), ((string)line["InvoiceNum"], (int)line["LineNo"], (double)line["Rate"], (double)line["IGSTAmt"]));
        }

        // The cases below hand a sheet table as ExportDataTable gives it (columns F1, F2 ... typed object; numbers
        // as double, dates as DateTime) straight to the public import method of its layout.

        static DataTable Sheet(params object[][] rows)
        {
            // Columns F1 to Fn are made as many as the longest row, so shorter rows leave trailing
            // cells blank.
            var t = new DataTable();
            for (int c = 1; c <= rows.Max(r => r.Length); c++) t.Columns.Add("F" + c, typeof(object));
            // Nulls become DBNull.Value, as a blank cell would be.
            foreach (var r in rows) t.Rows.Add(r.Select(v => v ?? DBNull.Value).ToArray());
            return t;
        }

        DataTable Query(string sql)
        {
            var dt = new DataTable();
            // The adapter opens and closes the connection itself.
            using (var con = new MySqlConnection(Server + "Database=" + db)) new MySqlDataAdapter(sql, con).Fill(dt);
            return dt;
        }

        [Fact]
        public void Gstr1AB2bOldLayout_RateRepeatedAfterAnotherRate_SavesOneLinePerRate()
        {
            var may = new DateTime(2024, 5, 10);
            // The 18% rate reappears after a 5% line. It must still be merged into one 18% line
            // rather than starting a new one.
            Assert.True(vm.ImpGSTR1Ab2bOld(Sheet(
                new object[] { "29AABCS1429B1ZB", "A-1", may, 2006d, "29-Karnataka", "N", "Regular B2B", null, 18d, 1000d, null },
                new object[] { "29AABCS1429B1ZB", "A-1", may, 2006d, "29-Karnataka", "N", "Regular B2B", null, 5d, 500d, null },
                new object[] { "29AABCS1429B1ZB", "A-1", may, 2006d, "29-Karnataka", "N", "Regular B2B", null, 18d, 200d, null })));

            // The 5% line gives 500 × 5% = 25. The 18% lines give 1000 + 200 = 1200 taxable and
            // 1200 × 18% = 216 IGST. Saved orders by rate, so 5% comes first.
            Assert.Equal(new[] { (5d, 500d, 25d), (18d, 1200d, 216d) },
                Saved("GSTR1A").Rows.Cast<DataRow>().Select(r => ((double)r["Rate"], (double)r["TaxableValue"], (double)r["IGSTAmt"])));
        }

        [Fact]
        public void Gstr1B2clSheet_AppendedTwice_SavesTheInvoiceOnce()
        {
            var sheet = Sheet(new object[] { "L-1", new DateTime(2024, 5, 12), 295000d, "29-Karnataka", 18d, 250000d, null, null });
            // Appending the same B2CL invoice twice must leave a single row.
            vm.AppendON = true;

            Assert.True(vm.ImpGSTR1b2clold(sheet));
            Assert.True(vm.ImpGSTR1b2clold(sheet));

            Assert.Equal(1L, Query("SELECT COUNT(*) FROM formgstr1b2clinv").Rows[0][0]);
        }

        [Fact]
        public void Gstr1ACdnrNote_IntraStateSupplyAttractingIgst_StoresIgst()
        {
            // The place of supply (27) matches the taxpayer's state, but the supply is marked as
            // attracting IGST. The full 1000 × 18% = 180 is expected as IGST, with no CGST or
            // SGST.
            Assert.True(vm.ImpGSTR1AcdnrWithPosAndReverseCharge(Sheet(new object[] { "27AADCB2230M1Z3", "Moon", "N-1",
                new DateTime(2024, 5, 20), "C", "27-Maharashtra", "N", "Intra-State supplies attracting IGST", 1180d, null, 18d, 1000d, null })));

            var note = Query("SELECT IGSTAmt, CGSTAmt, SGSTAmt FROM formgstr1cdnr").Rows.Cast<DataRow>().Single();
            Assert.Equal((180d, 0d, 0d), ((double)note[0], (double)note[1], (double)note[2]));
        }

        [Fact]
        public void Itc04JwToMfgSheet_ReplaceImportFailsOnABadCell_KeepsTheSavedRows()
        {
            // Each import writes a JW_to_Mfg sheet whose rows start at row 7 and reads it back
            // through ReadSheets.
            void Import(params object[][] rows)
            {
                using (var book = new XLWorkbook())
                {
                    var ws = book.AddWorksheet("JW_to_Mfg");
                    ws.Cell(1, 1).Value = "ITC-04";
                    for (int r = 0; r < rows.Length; r++)
                        for (int c = 0; c < rows[r].Length; c++) ws.Cell(7 + r, c + 1).Value = XLCellValue.FromObject(rows[r][c]);
                    book.SaveAs(file);
                }
                Assert.True(((Task<bool>)typeof(ImpExcelTemplateWithoutOfficeViewModel).GetMethod("ReadSheets", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(vm, null)).Result);
            }
            // The quantity is the fourteenth cell, the one the second import fills with text.
            object[] Row(string challan, object quantity) => new object[] { "27AADCB2230M1Z3", "27-Maharashtra", "Goods Received back from JW",
                challan, new DateTime(2024, 5, 2), "J-" + challan, new DateTime(2024, 5, 9), "", "", "", "", "Bolts", "", quantity, 1000d };
            // AppendON off makes the second import a replace import of the period's rows.
            vm.AppendON = false;

            Import(Row("C-1", 5d));
            Assert.True(vm.ImpITC04JW_to_Mfg());
            // C-2 is valid but C-3's quantity "seven" is not a number, so the whole import must
            // fail. C-2 must not be saved, and C-1 from the first import must survive.
            Import(Row("C-2", 7d), Row("C-3", "seven"));
            Assert.False(vm.ImpITC04JW_to_Mfg());

            Assert.Equal(new[] { "C-1" }, Query("SELECT OriginalChallanNum FROM formitc04jobworkertomanufacture").Rows.Cast<DataRow>().Select(r => (string)r[0]));
        }

        [Fact]
        public void Gstr1B2bAndCdnurSheets_ReimportFailingOnALaterRow_KeepsTheSavedRows()
        {
            object[] Inv(string no, string date) => new object[] { "29AABCS1429B1ZB", "Sun", no, date, 1180d, "29-Karnataka", "N", null, "Regular B2B", null, 18d, 1000d, null };
            object[] Note(string no, string date) => new object[] { "B2CL", no, date, "C", "29-Karnataka", 1180d, null, 18d, 1000d, null };
            // Both imports below replace rather than append.
            vm.AppendON = false;
            Assert.True(vm.ImpGSTR1b2bWithDP(Sheet(Inv("B-1", "2024-05-10"))));
            Assert.True(vm.ImpGSTR1cdnurWithInvoiceDelinking(Sheet(Note("N-1", "2024-05-20"))));

            // Each second import has a later row whose date ("10th May", "20th May") cannot be
            // read. The import must return false and leave the earlier invoice and note in place
            // rather than half-replacing them.
            Assert.False(vm.ImpGSTR1b2bWithDP(Sheet(Inv("B-2", "2024-05-10"), Inv("B-3", "10th May"))));
            Assert.False(vm.ImpGSTR1cdnurWithInvoiceDelinking(Sheet(Note("N-2", "2024-05-20"), Note("N-3", "20th May"))));

            Assert.Equal(new[] { "B-1", "N-1" }, Query("SELECT InvoiceNum FROM formgstr1b2binv UNION ALL SELECT NoteNum FROM formgstr1cdnur")
                .Rows.Cast<DataRow>().Select(r => (string)r[0]));
        }

        [Fact]
        public void Gstr1B2bReceiverNameLayout_RateRepeatedAfterAnotherRate_SavesOneLinePerRate()
        {
            var may = new DateTime(2024, 5, 10);
            // The same repeated-rate case as at 507, for the GSTR-1 receiver-name layout.
            Assert.True(vm.ImpGSTR1b2bNew(Sheet(
                new object[] { "29AABCS1429B1ZB", "Sun", "B-1", may, 2006d, "29-Karnataka", "N", "Regular B2B", null, 18d, 1000d, null },
                new object[] { "29AABCS1429B1ZB", "Sun", "B-1", may, 2006d, "29-Karnataka", "N", "Regular B2B", null, 5d, 500d, null },
                new object[] { "29AABCS1429B1ZB", "Sun", "B-1", may, 2006d, "29-Karnataka", "N", "Regular B2B", null, 18d, 200d, null })));

            Assert.Equal(new[] { (5d, 500d, 25d), (18d, 1200d, 216d) },
                Saved("GSTR1").Rows.Cast<DataRow>().Select(r => ((double)r["Rate"], (double)r["TaxableValue"], (double)r["IGSTAmt"])));
        }

        [Fact]
        public void Gstr1B2bWithDP_FirstLineOfARateWithBlankTaxableOrCess_SumsTheRatesOtherLines()
        {
            var may = new DateTime(2024, 5, 10);
            // The first 5% line has blank taxable value and cess. The rate's total comes only from
            // its other line: 400, IGST 400 × 5% = 20, cess 0. The 18% lines sum to 1000 + 500 =
            // 1500, IGST 270, cess 15.
            Assert.True(vm.ImpGSTR1b2bWithDP(Sheet(
                new object[] { "29AABCS1429B1ZB", "Sun", "B-1", may, 2005d, "29-Karnataka", "N", null, "Regular B2B", null, 5d, null, null },
                new object[] { "29AABCS1429B1ZB", "Sun", "B-1", may, 2005d, "29-Karnataka", "N", null, "Regular B2B", null, 5d, 400d, null },
                new object[] { "29AABCS1429B1ZB", "Sun", "B-1", may, 2005d, "29-Karnataka", "N", null, "Regular B2B", null, 18d, 1000d, null },
                new object[] { "29AABCS1429B1ZB", "Sun", "B-1", may, 2005d, "29-Karnataka", "N", null, "Regular B2B", null, 18d, 500d, 15d })));

            Assert.Equal(new[] { (5d, 400d, 20d, 0d), (18d, 1500d, 270d, 15d) }, Saved("GSTR1").Rows.Cast<DataRow>()
                .Select(r => ((double)r["Rate"], (double)r["TaxableValue"], (double)r["IGSTAmt"], (double)r["InvCessAmt"])));
        }

        [Fact]
        public void Gstr1B2clAndCdnrSheets_FirstLineOfARateWithBlankCess_SumsTheRatesOtherLines()
        {
            var may = new DateTime(2024, 5, 12);
            // The first line's cess is blank and the second's is 500, so the B2CL invoice expects
            // taxable 250000 + 50000 = 300000 with cess 500.
            Assert.True(vm.ImpGSTR1b2clold(Sheet(
                new object[] { "L-1", may, 300500d, "29-Karnataka", 18d, 250000d, null, null },
                new object[] { "L-1", may, 300500d, "29-Karnataka", 18d, 50000d, 500d, null })));
            // The credit note's two 18% lines give taxable 1000 + 500 = 1500, with cess 15 taken
            // from the second line alone.
            Assert.True(vm.ImpGSTR1cdnrWithPosAndReverseCharge(Sheet(
                new object[] { "27AADCB2230M1Z3", "Moon", "N-1", may, "C", "27-Maharashtra", "N", "Regular B2B", 1785d, null, 18d, 1000d, null },
                new object[] { "27AADCB2230M1Z3", "Moon", "N-1", may, "C", "27-Maharashtra", "N", "Regular B2B", 1785d, null, 18d, 500d, 15d })));

            var b2cl = Query("SELECT TaxableValue, InvCessAmt FROM formgstr1b2clinv").Rows.Cast<DataRow>().Single();
            var note = Query("SELECT TaxableValue, InvCessAmt FROM formgstr1cdnr").Rows.Cast<DataRow>().Single();
            Assert.Equal((300000d, 500d, 1500d, 15d), ((double)b2cl[0], (double)b2cl[1], (double)note[0], (double)note[1]));
        }

        [Fact]
        public void Gstr1CdnrNotes_IntraStateSupplyAttractingIgst_StoresIgst_AndNumbersLinesPerNote()
        {
            var may = new DateTime(2024, 5, 20);
            // N-1 is intra-state yet attracts IGST, giving IGST 180. N-2 is a regular intra-state
            // note at 5%, so 50 is split and CGST is 25. Each note's line numbering starts again
            // at 1.
            Assert.True(vm.ImpGSTR1cdnrWithPosAndReverseCharge(Sheet(
                new object[] { "27AADCB2230M1Z3", "Moon", "N-1", may, "C", "27-Maharashtra", "N", "Intra-State supplies attracting IGST", 1180d, null, 18d, 1000d, null },
                new object[] { "27AADCB2230M1Z3", "Moon", "N-2", may, "C", "27-Maharashtra", "N", "Regular B2B", 1050d, null, 5d, 1000d, null })));

            Assert.Equal(new[] { ("N-1", 1, 180d, 0d), ("N-2", 1, 0d, 25d) }, Query("SELECT NoteNum, LineNo, IGSTAmt, CGSTAmt FROM formgstr1cdnr ORDER BY NoteNum")
                .Rows.Cast<DataRow>().Select(r => ((string)r[0], (int)r[1], (double)r[2], (double)r[3])));
        }

        [Fact]
        public void ExpSheetAndEcoSheet_RateRepeatedAfterAnotherRate_AndBlankCess_SaveOneLinePerRateAndOperator()
        {
            var may = new DateTime(2024, 5, 10);
            // This sheet uses plain integers instead of doubles. The 18% lines sum to 1500 with
            // IGST 270, and the 5% line gives 500 with IGST 25.
            Assert.True(vm.ImpGSTR1expWithoutDP(Sheet(
                new object[] { "WPAY", "E-1", may, 2000, "INBOM4", "SB-1", null, 18, 1000, null },
                new object[] { "WPAY", "E-1", may, 2000, "INBOM4", "SB-1", null, 5, 500, null },
                new object[] { "WPAY", "E-1", may, 2000, "INBOM4", "SB-1", null, 18, 500, null })));
            Assert.Equal(new[] { (5d, 500d, 25d), (18d, 1500d, 270d) },
                Query("SELECT Rate, TaxableValue, IGSTAmt FROM formgstr1exportinv ORDER BY Rate").Rows.Cast<DataRow>().Select(r => ((double)r[0], (double)r[1], (double)r[2])));

            // The same operator appears on two rows. Their values and tax are summed (1000 + 500 =
            // 1500, 180 + 90 = 270), and the blank cess is stored as 0.
            var eco = Sheet(
                new object[] { "Liable to pay tax u/s 9(5)", "29AAACE1234F1Z1", "Eco One", 1000, 180, null, null, null },
                new object[] { "Liable to pay tax u/s 9(5)", "29AAACE1234F1Z1", "Eco One", 500, 90, null, null, null });
            Assert.True(vm.ImpGSTR1SupEcoSec9Of5(eco));
            // The sheet has no section 52 rows, and that import is still expected to succeed.
            Assert.True(vm.ImpGSTR1SupEcoSec52(eco));
            var op = Query("SELECT SupplierVal, IGSTAmt, InvCessAmt FROM formgstr1supecosec9of5detail").Rows.Cast<DataRow>().Single();
            Assert.Equal((1500d, 270d, 0d), ((double)op[0], (double)op[1], (double)op[2]));
        }

        [Fact]
        public void Gstr1AExpSheet_WopayRateRepeatedAfterAnotherRate_SavesOneLinePerRate()
        {
            var may = new DateTime(2024, 5, 10);
            // Under WOPAY both rates are expected to be saved as 0 with no IGST. The two 18% lines
            // merge into 1500 and the 5% line stays 500. Since every rate is 0, the query orders
            // by taxable value instead.
            Assert.True(vm.ImpGSTR1AexpWithoutDP(Sheet(
                new object[] { "WOPAY", "E-1", may, 2000d, "INBOM4", "SB-1", null, 18d, 1000d, null },
                new object[] { "WOPAY", "E-1", may, 2000d, "INBOM4", "SB-1", null, 5d, 500d, null },
                new object[] { "WOPAY", "E-1", may, 2000d, "INBOM4", "SB-1", null, 18d, 500d, null })));

            Assert.Equal(new[] { (0d, 500d, 0d), (0d, 1500d, 0d) },
                Query("SELECT Rate, TaxableValue, IGSTAmt FROM formgstr1exportinv ORDER BY TaxableValue").Rows.Cast<DataRow>().Select(r => ((double)r[0], (double)r[1], (double)r[2])));
        }

        [Fact]
        public void Gstr1AExpSheetsOfEachLayout_FirstLineWithBlankRate_IsSavedAtRateZero()
        {
            var may = new DateTime(2024, 5, 10);
            // Appending lets the three layouts' invoices E-1, E-2 and E-3 accumulate in one table.
            vm.AppendON = true;
            Assert.True(vm.ImpGSTR1AexpWithoutDP(Sheet(
                new object[] { "WPAY", "E-1", may, 2000d, "INBOM4", "SB-1", null, null, 100d, null },
                new object[] { "WPAY", "E-1", may, 2000d, "INBOM4", "SB-1", null, 18d, 1000d, null })));
            // The old layout has nine columns and no cess column. The other two layouts differ by
            // one column before the rate, which moves the rate to the eighth or ninth cell.
            Assert.True(vm.ImpGSTR1AexpOld(Sheet(
                new object[] { "WPAY", "E-2", may, 2000d, "INBOM4", "SB-2", null, null, 100d },
                new object[] { "WPAY", "E-2", may, 2000d, "INBOM4", "SB-2", null, 18d, 1000d })));
            Assert.True(vm.ImpGSTR1AexpWithDP(Sheet(
                new object[] { "WPAY", "E-3", may, 2000d, "INBOM4", "SB-3", null, null, null, 100d, null },
                new object[] { "WPAY", "E-3", may, 2000d, "INBOM4", "SB-3", null, null, 18d, 1000d, null })));

            // Every layout must keep its blank-rate line as a rate-0 line of 100, beside an 18%
            // line of 1000 with IGST 180.
            Assert.Equal(new[] { ("E-1", 0d, 100d, 0d), ("E-1", 18d, 1000d, 180d), ("E-2", 0d, 100d, 0d), ("E-2", 18d, 1000d, 180d), ("E-3", 0d, 100d, 0d), ("E-3", 18d, 1000d, 180d) },
                Query("SELECT InvoiceNo, Rate, TaxableValue, IGSTAmt FROM formgstr1exportinv ORDER BY InvoiceNo, Rate").Rows.Cast<DataRow>().Select(r => ((string)r[0], (double)r[1], (double)r[2], (double)r[3])));
        }

        [Fact]
        public void Gstr1AEcoSheet_OperatorOnTwoRowsWithBlankCess_SavesOneRow_MissingSectionIsNoError()
        {
            var eco = Sheet(
                new object[] { "Liable to pay tax u/s 9(5)", "29AAACE1234F1Z1", "Eco One", 1000d, 180d, null, null, null },
                new object[] { "Liable to pay tax u/s 9(5)", "29AAACE1234F1Z1", "Eco One", 500d, 90d, null, null, null });

            // The GSTR-1A counterparts of the e-commerce imports at 654 and 655, with the same
            // expected sums.
            Assert.True(vm.ImpGSTR1ASupEcoSec9Of5(eco));
            Assert.True(vm.ImpGSTR1ASupEcoSec52(eco));

            var op = Query("SELECT SupplierVal, IGSTAmt, InvCessAmt FROM formgstr1supecosec9of5detail").Rows.Cast<DataRow>().Single();
            Assert.Equal((1500d, 270d, 0d), ((double)op[0], (double)op[1], (double)op[2]));
        }

        [Fact]
        public void HsnSheetFromMay2021_AppendedTwice_SavesEachGroupOnce()
        {
            // The sheet's first row is the heading row itself, and the data row follows it.
            var hsn = Sheet(new object[] { "HSN", "Description", "UQC", "Total Quantity", "Total Value", "Rate", "Taxable Value", "Integrated Tax Amount", "Central Tax Amount", "State/UT Tax Amount", "Cess Amount" },
                new object[] { "1001", null, "NOS-NUMBERS", 10d, 1180d, 18d, 1000d, 180d, 0d, 0d, null });
            vm.AppendON = true;

            // Each form's import runs twice with appending on. Exactly one summary row per form
            // name is expected: one for GSTR1 and one for GSTR1A.
            Assert.True(vm.ImpGSTR1AhsnWithRateFromMay2021(hsn));
            Assert.True(vm.ImpGSTR1AhsnWithRateFromMay2021(hsn));
            Assert.True(vm.ImpGSTR1hsnWithRateFromMay2021(hsn));
            Assert.True(vm.ImpGSTR1hsnWithRateFromMay2021(hsn));

            Assert.Equal(new[] { ("GSTR1", 1000d), ("GSTR1A", 1000d) }, Query("SELECT f.FormName, h.TaxableValue FROM formgstr1hsnsummary h JOIN FormGstr1 f ON f.Gstr1Id = h.Gstr1Id ORDER BY f.FormName")
                .Rows.Cast<DataRow>().Select(r => ((string)r[0], (double)r[1])));
        }

        [Fact]
        public void Gstr1AHsnB2cSheet_SavesToTheB2cSummary_AppendedTwiceSavesEachGroupOnce()
        {
            using (var book = new XLWorkbook())
            {
                // This is the B2C HSN sheet, which is written and read through ReadSheets so that
                // the parameterless import can find it.
                var ws = book.AddWorksheet("hsn(b2c)");
                ws.Cell(1, 1).Value = "Summary For HSN(12)";
                object[] head = { "HSN", "Description", "UQC", "Total Quantity", "Total Value", "Rate", "Taxable Value", "Integrated Tax Amount", "Central Tax Amount", "State/UT Tax Amount", "Cess Amount" };
                object[] row = { "1001", "", "NOS-NUMBERS", 10d, 1180d, 18d, 1000d, 0d, 90d, 90d, 0d };
                for (int c = 0; c < head.Length; c++) { ws.Cell(4, c + 1).Value = XLCellValue.FromObject(head[c]); ws.Cell(5, c + 1).Value = XLCellValue.FromObject(row[c]); }
                book.SaveAs(file);
            }
            Assert.True(((Task<bool>)typeof(ImpExcelTemplateWithoutOfficeViewModel).GetMethod("ReadSheets", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(vm, null)).Result);
            vm.AppendON = true;

            Assert.True(vm.ImpGSTR1Ahsnb2c());
            Assert.True(vm.ImpGSTR1Ahsnb2c());

            // Nothing may reach the B2B HSN summary. The unit "NOS-NUMBERS" is expected to be
            // stored as "NOS", and the second appended import must not duplicate the group.
            Assert.Equal(0L, Query("SELECT COUNT(*) FROM formgstr1hsnb2bsummary").Rows[0][0]);
            Assert.Equal(new[] { ("1001", "NOS", 1000d) }, Query("SELECT HsnSac, UnitOfMeasure, TaxableValue FROM formgstr1hsnb2csummary")
                .Rows.Cast<DataRow>().Select(r => ((string)r[0], (string)r[1], (double)r[2])));
        }

        [Fact]
        public void Gstr1ACdnurDifferentialLayout_BlankNoteValue_SavesTheNote()
        {
            // The dates are text here: the layout's header check compares F3 with the header label.
            Assert.True(vm.ImpGSTR1AcdnurWithDP(Sheet(new object[] { "B2CL", "N-1", "2024-05-20", "C", "INV-1", "2024-04-02", "29-Karnataka", null, null, 18d, 1000d, null, "N" })));

            // The blank note value is stored as 0, while IGST is still worked out from the taxable
            // value: 1000 × 18% = 180.
            var note = Query("SELECT NoteNum, TotalNoteValue, IGSTAmt FROM formgstr1cdnur").Rows.Cast<DataRow>().Single();
            Assert.Equal(("N-1", 0d, 180d), ((string)note[0], (double)note[1], (double)note[2]));
        }
    }
}
