using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using QuadeRex;
using Xunit;

namespace EvviTo.Tests.QuadeRex
{
    [Collection("QuadeRex")]
    public class ImportGSTMasterTests
    {
        private readonly MasterDb db;

        public ImportGSTMasterTests(MasterDb db)
        {
            this.db = db;
            db.Reset();
        }

        /// <summary>The taxpayer master template: a heading row, then one taxpayer per row in 30 columns.</summary>
        private static string WriteTemplate(params object[][] rows)
        {
            string path = Path.Combine(Path.GetTempPath(), "t012_" + Guid.NewGuid().ToString("N") + ".xls");
            var book = new HSSFWorkbook();
            ISheet sheet = book.CreateSheet("Sheet1");
            IRow head = sheet.CreateRow(0);
            for (int c = 0; c < 30; c++) head.CreateCell(c).SetCellValue("Column " + c);
            for (int r = 0; r < rows.Length; r++)
            {
                IRow row = sheet.CreateRow(r + 1);
                for (int c = 0; c < rows[r].Length; c++)
                {
                    if (rows[r][c] is double d) row.CreateCell(c).SetCellValue(d);
                    else if (rows[r][c] != null) row.CreateCell(c).SetCellValue((string)rows[r][c]);
                }
            }
            using (FileStream f = File.Create(path)) book.Write(f);
            return path;
        }

        private static object[] Taxpayer(string name, string pan, string gstin, string composition)
        {
            var row = new object[30];
            row[0] = name; row[1] = pan; row[2] = gstin; row[3] = "Partnership"; row[4] = composition; row[5] = "user1";
            row[6] = "12"; row[9] = "MG Road"; row[11] = "Udupi"; row[12] = "KARNATAKA"; row[13] = 576104d;
            row[16] = "9876543210"; row[20] = "a@b.example"; row[21] = "Head Office"; row[22] = "2019-07-01"; row[29] = "imported";
            return row;
        }

        [Fact]
        public void ImportsTaxpayersFromAnXlsTemplateSkippingKnownPans()
        {
            db.Insert("INSERT INTO taxpayerinfo (TPHostId, ClientName, PAN) VALUES (0, 'Known Firm', 'KKKPK1234K')");
            string xls = WriteTemplate(Taxpayer("New Firm", "NNNPN1234N", "29NNNPN1234N1Z5", "Yes"), Taxpayer("Known Firm again", "KKKPK1234K", "", "No"));
            try
            {
                var ui = Ui.Run(u =>
                {
                    var index = Ui.Open(new frmTaxPayerIndex());
                    u.OnForm = f =>
                    {
                        var form = (frmImportGSTMaster)f;
                        Ui.Get<ComboBox>(form, "cboProduct").SelectedIndex = 3;
                        u.FileToPick = xls;
                        Ui.Call(form, "btnLoadMaster_Click");
                        var sheet = Ui.Get<FpSpread>(form, "sprImport").Sheets[0];
                        Ui.Call(form, "btnAppendMaster_Click");
                        Assert.Equal(System.Drawing.Color.PaleGreen, sheet.Rows[1].BackColor);
                        Assert.Equal(System.Drawing.Color.LightPink, sheet.Rows[2].BackColor);
                    };
                    Ui.Call(index, "btnImportTaxPayer_Click");
                });
                Assert.Equal(new[] { "Data Imported Successfully" }, ui.Messages);
            }
            finally
            {
                File.Delete(xls);
            }
            DataTable all = db.Rows("SELECT * FROM taxpayerinfo ORDER BY TPClientId");
            Assert.Equal(2, all.Rows.Count);
            DataRow tp = all.Rows[1];
            Assert.Equal("New Firm", tp["ClientName"]);
            Assert.Equal("29NNNPN1234N1Z5", tp["GSTIN"]);
            Assert.Equal(true, tp["OptComposition"]);
            Assert.Equal("576104", tp["PIN"]);
            Assert.Equal("01-07-2019", tp["DateOfComm"]);
            Assert.Equal("Head Office", tp["BranchName"]);
            Assert.Equal("imported", tp["Remark"]);
        }
    }
}
