/*
 * More cases for the import screen's note and e-commerce layouts, in the same test class. Each
 * case either hands rows shaped like the sheet table to one layout's public import method, or
 * writes a workbook and reads it through the private ReadSheets. It then queries the per-test
 * database to check what was saved. Several cases check that a line with a blank rate is kept as
 * its own line at rate 0 rather than dropped, and that lines sharing a rate are summed.
 */
extern alias EvviToApp;
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using ClosedXML.Excel;
using EvviToApp::EvviTo;
using Xunit;

namespace EvviTo.Tests.EvviToProgram
{
    public partial class ImpExcelTemplateWithoutOfficeTests
    {
        /// <summary>
        /// The blank-rate line is expected as a rate-0 line with no IGST, while the 18% line gets
        /// 1000 × 18% = 180 IGST. Ordering by Rate puts the rate-0 line first.
        /// </summary>
        [Fact]
        public void Gstr1CdnrNoteWithDP_LineWithBlankRate_IsSavedAtRateZero()
        {
            var may = new DateTime(2024, 5, 20);
            // The two rows differ only in the rate column and the taxable value.
            Assert.True(vm.ImpGSTR1cdnrWithDP(Sheet(
                new object[] { "29AABCS1429B1ZB", "Sun", "I-1", may, "N-1", may, "C", "29-Karnataka", 1280d, null, null, 100d, null, "N" },
                new object[] { "29AABCS1429B1ZB", "Sun", "I-1", may, "N-1", may, "C", "29-Karnataka", 1280d, null, 18d, 1000d, null, "N" })));

            Assert.Equal(new[] { (0d, 100d, 0d), (18d, 1000d, 180d) }, Query("SELECT Rate, TaxableValue, IGSTAmt FROM formgstr1cdnr ORDER BY Rate")
                .Rows.Cast<DataRow>().Select(r => ((double)r[0], (double)r[1], (double)r[2])));
        }

        /// <summary>
        /// The same blank-rate case for the GSTR-1A unregistered-note differential layout, whose
        /// dates are given as text.
        /// </summary>
        [Fact]
        public void Gstr1ACdnurDifferentialLayout_LineWithBlankRate_IsSavedAtRateZero()
        {
            Assert.True(vm.ImpGSTR1AcdnurWithDP(Sheet(
                new object[] { "B2CL", "N-1", "2024-05-20", "C", "INV-1", "2024-04-02", "29-Karnataka", 1280d, null, null, 100d, null, "N" },
                new object[] { "B2CL", "N-1", "2024-05-20", "C", "INV-1", "2024-04-02", "29-Karnataka", 1280d, null, 18d, 1000d, null, "N" })));

            Assert.Equal(new[] { (0d, 100d, 0d), (18d, 1000d, 180d) }, Query("SELECT Rate, TaxableValue, IGSTAmt FROM formgstr1cdnur ORDER BY Rate")
                .Rows.Cast<DataRow>().Select(r => ((double)r[0], (double)r[1], (double)r[2])));
        }

        /// <summary>
        /// AppendON is on, so each of the three layouts adds its note to the same table instead of
        /// replacing the previous one. Notes C-1, C-2 and C-3 therefore all stay.
        /// </summary>
        [Fact]
        public void Gstr1ACdnuraSheetsOfEachLayout_ExportNoteWithBlankRateLines_AreSavedAtRateZero()
        {
            vm.AppendON = true;
            Assert.True(vm.ImpGSTR1AcdnuraWithInvoiceDelinking(Sheet(
                new object[] { "EXPWOP", "C-0", "2024-04-20", "C-1", "2024-05-20", "C", "96-Other Countries", 1100d, null, null, 100d, null },
                new object[] { "EXPWOP", "C-0", "2024-04-20", "C-1", "2024-05-20", "C", "96-Other Countries", 1100d, null, 18d, 1000d, null })));
            Assert.True(vm.ImpGSTR1AcdnuraOld(Sheet(
                new object[] { "EXPWOP", "C-0", "2024-04-20", "I-0", "2024-04-02", "C-2", "2024-05-20", "C", "01-Sales Return", "96-Other Countries", 1100d, null, 100d, null, "N" },
                new object[] { "EXPWOP", "C-0", "2024-04-20", "I-0", "2024-04-02", "C-2", "2024-05-20", "C", "01-Sales Return", "96-Other Countries", 1100d, 18d, 1000d, null, "N" })));
            // Two blank-rate lines for C-3 (100 and 50) are expected to merge into one rate-0 line
            // of 150.
            Assert.True(vm.ImpGSTR1AcdnuraWithDP(Sheet(
                new object[] { "EXPWOP", "C-0", "2024-04-20", "I-0", "2024-04-02", "C-3", "2024-05-20", "C", "96-Other Countries", 1150d, null, null, 100d, null, "N" },
                new object[] { "EXPWOP", "C-0", "2024-04-20", "I-0", "2024-04-02", "C-3", "2024-05-20", "C", "96-Other Countries", 1150d, null, 18d, 1000d, null, "N" },
                new object[] { "EXPWOP", "C-0", "2024-04-20", "I-0", "2024-04-02", "C-3", "2024-05-20", "C", "96-Other Countries", 1150d, null, null, 50d, null, "N" })));

            Assert.Equal(new[] { ("C-1", 0d, 100d, 0d), ("C-1", 18d, 1000d, 180d), ("C-2", 0d, 100d, 0d), ("C-2", 18d, 1000d, 180d), ("C-3", 0d, 150d, 0d), ("C-3", 18d, 1000d, 180d) },
                Query("SELECT NoteNum, Rate, TaxableValue, IGSTAmt FROM formgstr1cdnura ORDER BY NoteNum, Rate").Rows.Cast<DataRow>().Select(r => ((string)r[0], (double)r[1], (double)r[2], (double)r[3])));
        }

        /// <summary>
        /// The blank-rate line keeps its own cess of 3 at rate 0. The two 18% lines merge into 1000
        /// + 500 = 1500 taxable, with cess 10 + 5 = 15.
        /// </summary>
        [Fact]
        public void Gstr1CdnrOldLayout_BlankRateLineWithCess_AndTwoLinesAtOneRate_SumCessPerRate()
        {
            var may = new DateTime(2024, 5, 20);
            Assert.True(vm.ImpGSTR1cdnrOld(Sheet(
                new object[] { "29AABCS1429B1ZB", "I-1", may, "N-1", may, "C", "29-Karnataka", 1600d, null, 100d, 3d, "N" },
                new object[] { "29AABCS1429B1ZB", "I-1", may, "N-1", may, "C", "29-Karnataka", 1600d, 18d, 1000d, 10d, "N" },
                new object[] { "29AABCS1429B1ZB", "I-1", may, "N-1", may, "C", "29-Karnataka", 1600d, 18d, 500d, 5d, "N" })));

            Assert.Equal(new[] { (0d, 100d, 3d), (18d, 1500d, 15d) }, Query("SELECT Rate, TaxableValue, InvCessAmt FROM formgstr1cdnr ORDER BY Rate")
                .Rows.Cast<DataRow>().Select(r => ((double)r[0], (double)r[1], (double)r[2])));
        }

        /// <summary>
        /// A blank invoice value does not stop the amended note from being saved, and it is stored
        /// as 0 beside the taxable value of 1000.
        /// </summary>
        [Fact]
        public void Gstr1CdnraOldLayout_BlankInvoiceValue_NoteIsSaved()
        {
            var may = new DateTime(2024, 5, 20);
            Assert.True(vm.ImpGSTR1cdnraOld(Sheet(new object[] { "29AABCS1429B1ZB", "Sun", "N-0", may, "I-1", may, "N-1", may, "C", "01-Sales Return",
                "29-Karnataka", null, 18d, 1000d, null, "N" })));

            var note = Query("SELECT NoteNum, InvoiceValue, TaxableValue FROM formgstr1cdnra").Rows.Cast<DataRow>().Single();
            Assert.Equal(("N-1", 0d, 1000d), ((string)note[0], (double)note[1], (double)note[2]));
        }

        /// <summary>
        /// The same sheet is imported twice with AppendON on, and only one detail row may result.
        /// Appending must skip an invoice that is already saved instead of adding it again.
        /// </summary>
        [Fact]
        public void Gstr1AEcoB2baSheet_AppendedTwice_SavesTheInvoiceOnce()
        {
            var may = new DateTime(2024, 5, 10);
            var sheet = Sheet(new object[] { "29AAACE1234F1Z1", "Eco One", "29AABCS1429B1ZB", "Sun", "O-1", may, "A-1", may, 1180d, "29-Karnataka", "Regular B2B", 18d, 1000d, null });
            vm.AppendON = true;

            Assert.True(vm.ImpGSTR1AEcomAB2BA(sheet));
            Assert.True(vm.ImpGSTR1AEcomAB2BA(sheet));

            Assert.Equal(1L, Query("SELECT COUNT(*) FROM formgstr1ecomb2badetail").Rows[0][0]);
        }

        /// <summary>
        /// The sheet's heading row carries "Applicable % of Tax Rate". After ReadSheets, the
        /// parameterless ImpGSTR1cdnura must pick the percent layout for it, and exactly one note
        /// may be saved. That note is C-1 at 18%, with IGST 1000 × 18% = 180.
        /// </summary>
        [Fact]
        public void Gstr1CdnuraSheetWithPercentColumn_IsImportedOnlyByThePercentLayout()
        {
            const string may = "2024-05-20";
            object[][] rows = {
                new object[] { "UR Type", "Original Note Number", "Original Note date", "Original Invoice Number", "Original Invoice date", "Revised Note Number",
                    "Revised Note/Refund Voucher date", "Note Type", "Place Of Supply", "Note Value", "Applicable % of Tax Rate", "Rate", "Taxable Value", "Cess Amount", "Pre GST" },
                new object[] { "B2CL", "C-0", may, "I-0", may, "C-1", may, "C", "29-Karnataka", 1180d, null, 18d, 1000d, null, "N" } };
            using (var book = new XLWorkbook())
            {
                // Row 1 holds the summary title and row 2 the summary label, so the heading row
                // sits at row 4 and the note at row 5, matching the b2b workbook written elsewhere
                // in the class.
                var ws = book.AddWorksheet("cdnura");
                ws.Cell(1, 1).Value = "Summary For CDNURA";
                ws.Cell(2, 1).Value = "No. of Notes/Vouchers";
                for (int r = 0; r < rows.Length; r++)
                    for (int c = 0; c < rows[r].Length; c++)
                        if (rows[r][c] != null) ws.Cell(4 + r, c + 1).Value = XLCellValue.FromObject(rows[r][c]);
                book.SaveAs(file);
            }
            // ReadSheets is private and returns Task<bool>, so it is reached by reflection and
            // waited on with Result. It must succeed before the import can find the sheet.
            Assert.True(((Task<bool>)typeof(ImpExcelTemplateWithoutOfficeViewModel).GetMethod("ReadSheets", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(vm, null)).Result);
            vm.AppendON = false;

            Assert.True(vm.ImpGSTR1cdnura());

            var note = Query("SELECT NoteNum, Rate, TaxableValue, IGSTAmt FROM formgstr1cdnura").Rows.Cast<DataRow>().Single();
            Assert.Equal(("C-1", 18d, 1000d, 180d), ((string)note[0], (double)note[1], (double)note[2], (double)note[3]));
        }
    }
}
