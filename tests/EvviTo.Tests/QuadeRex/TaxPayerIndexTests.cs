using System.Data;
using System.Linq;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using QuadeRex;
using Xunit;

namespace EvviTo.Tests.QuadeRex
{
    [Collection("QuadeRex")]
    public class TaxPayerIndexTests
    {
        private readonly MasterDb db;

        public TaxPayerIndexTests(MasterDb db)
        {
            this.db = db;
            db.Reset();
        }

        private int AddTaxpayer(string name, string pan, string state, string district)
        {
            return db.Insert("INSERT INTO taxpayerinfo (ClientName, BranchName, PAN, State, CityDist) VALUES (@p0, '', @p1, @p2, @p3)", name, pan, state, district);
        }

        private static string[] Listed(frmTaxPayerIndex form)
        {
            return form.listview_Taxpayer.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToArray();
        }

        [Fact]
        public void ListsTaxpayersByNameAndSearchesByTheChosenField()
        {
            AddTaxpayer("Zeta Mills", "ZZZPZ1234Z", "KARNATAKA", "Udupi");
            AddTaxpayer("Alpha Traders", "AAAPA1234A", "DELHI", "New Delhi");
            AddTaxpayer("Beta Stores", "BBBPB1234B", "DELHI", "Shahdara");

            var ui = Ui.Run(u =>
            {
                var form = Ui.Open(new frmTaxPayerIndex());
                Assert.Equal(new[] { "Alpha Traders", "Beta Stores", "Zeta Mills" }, Listed(form));
                // The first taxpayer is selected and loaded into the tabs.
                Assert.Equal("Alpha Traders", form.txt_bd_TradeName.Text);

                form.cmbSearchBy.SelectedItem = "District";
                form.txtSearch.Text = "shah";
                Ui.Call(form, "btnSearch_Click");
                Assert.Equal(new[] { "Beta Stores" }, Listed(form));
                Assert.Equal("Beta Stores", form.txt_bd_TradeName.Text);

                form.cmbSearchBy.SelectedItem = "Show All";
                Assert.Equal(3, form.listview_Taxpayer.Items.Count);
            });
            Assert.Empty(ui.Messages);
        }
    }
}
