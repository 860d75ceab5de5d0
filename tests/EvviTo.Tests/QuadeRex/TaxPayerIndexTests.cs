/*
 * Exercises the taxpayer index form against the database behind MasterDb. Each test seeds rows,
 * opens the form inside Ui.Run, drives its controls, grid cells and handlers by name, then checks
 * the listed names, cell texts, shown messages and stored rows. The constructor resets the
 * database before every test, so seeded rows never carry over from one test to the next. Dialog
 * answers, picked files and the add-taxpayer dialog's input come from the object Ui.Run passes in.
 * Ui.Run returns the texts of the messages raised during the run, in order.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using QuadeRex;
using Xunit;

namespace EvviTo.Tests.QuadeRex
{
    /// <summary>
    /// The collection groups these tests so xUnit runs them one after another, not in parallel with
    /// each other, which matters because every test resets and writes the same database.
    /// </summary>
    [Collection("QuadeRex")]
    public class TaxPayerIndexTests
    {
        /// <summary>
        /// Shared database handle that the xUnit runner passes in through the constructor, used
        /// both to seed rows and to read back what the form stored.
        /// </summary>
        private readonly MasterDb db;

        public TaxPayerIndexTests(MasterDb db)
        {
            this.db = db;
            // Resetting here, not per test body, gives every fact a fresh database before any
            // seeding happens.
            db.Reset();
        }

        private int AddTaxpayer(string name, string pan = "AAAPA1234A", string state = "DELHI", string district = "New Delhi")
        {
            return db.Insert("INSERT INTO taxpayerinfo (ClientName, BranchName, PAN, State, CityDist) VALUES (@p0, '', @p1, @p2, @p3)", name, pan, state, district);
        }

        /// <summary>
        /// Reads the second column of each list item, which holds the trade name the tests compare.
        /// The names come back in list order, so a sorting change shows up as an order mismatch.
        /// </summary>
        private static string[] Listed(frmTaxPayerIndex form)
        {
            return form.listview_Taxpayer.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToArray();
        }

        /// <summary>
        /// Looks up a sheet by its field name, the grid name followed by "_Sheet1", since the tests
        /// reach it by name rather than through a typed member.
        /// </summary>
        private static SheetView Sheet(frmTaxPayerIndex form, string name)
        {
            return Ui.Get<SheetView>(form, name);
        }

        /// <summary>
        /// Fails the test unless the query returns exactly one row. This is also how later saves
        /// are shown to update a row rather than insert a second one.
        /// </summary>
        private DataRow One(string sql)
        {
            DataTable dt = db.Rows(sql);
            Assert.Equal(1, dt.Rows.Count);
            return dt.Rows[0];
        }

        [Fact]
        public void ListsTaxpayersByNameAndSearchesByTheChosenField()
        {
            // Seeded out of name order, so the list's Alpha, Beta, Zeta order can only come from
            // the form sorting by name.
            AddTaxpayer("Zeta Mills", "ZZZPZ1234Z", "KARNATAKA", "Udupi");
            AddTaxpayer("Alpha Traders", "AAAPA1234A", "DELHI", "New Delhi");
            AddTaxpayer("Beta Stores", "BBBPB1234B", "DELHI", "Shahdara");

            var ui = Ui.Run(u =>
            {
                var form = Ui.Open(new frmTaxPayerIndex());
                // Opening the form alone both fills and sorts the list, with no search run first.
                Assert.Equal(new[] { "Alpha Traders", "Beta Stores", "Zeta Mills" }, Listed(form));
                // The first taxpayer is selected and loaded into the tabs.
                Assert.Equal("Alpha Traders", form.txt_bd_TradeName.Text);

                // The lower-case fragment "shah" matches the stored district "Shahdara", so the
                // search matches part of a value and ignores case.
                form.cmbSearchBy.SelectedItem = "District";
                form.txtSearch.Text = "shah";
                Ui.Call(form, "btnSearch_Click");
                Assert.Equal(new[] { "Beta Stores" }, Listed(form));
                // After a search, the first remaining taxpayer is selected and loaded into the
                // tabs.
                Assert.Equal("Beta Stores", form.txt_bd_TradeName.Text);

                // Choosing "Show All" refills the list by itself, with no search button press.
                form.cmbSearchBy.SelectedItem = "Show All";
                Assert.Equal(3, form.listview_Taxpayer.Items.Count);
            });
            // None of these steps should raise a message.
            Assert.Empty(ui.Messages);
        }

        [Fact]
        public void SelectingATaxpayerFillsEveryTab()
        {
            // A first taxpayer is seeded so that the one under test sits at list index 1 and has
            // to be selected explicitly.
            AddTaxpayer("Alpha Traders");
            int id = AddTaxpayer("Delta Foods", "DDDPD1234D", "KARNATAKA", "Udupi");
            // db.Insert also runs updates here, filling stored-only fields. The comma list of
            // activity codes should tick the matching boxes, and the flag value 1 should tick the
            // additional-places box.
            db.Insert("UPDATE taxpayerinfo SET WardSectorCircle='Ward 5', GSTPortalUserName='delta', Flat='12', NatureOfBusinessActivity='bwh,fmf', HaveAddationalPlacesOfBus=1 WHERE TPClientId=@p0", id);
            // Stored as the code "cst" with an ISO date. The grid shows the long registration name
            // and the date as day-month-year: '2020-03-05' becomes "05-03-2020".
            db.Insert("INSERT INTO otherregdetails (TPClientId, RegType, RegNo, RegDate) VALUES (@p0, 'cst', 'CST-1', '2020-03-05')", id);
            // One person flagged both promoter and signatory, so the same row must appear in both
            // grids. The upper-case stored state "DELHI" is shown in the promoter grid as "Delhi".
            db.Insert("INSERT INTO authorizedpersons (TPClientId, SetAsDefault, AuthSignatoryFlag, PromoterPartnerFlag, FirstName, LastName, Designation, State, District) VALUES (@p0, 1, 1, 1, 'Ravi', 'Rao', 'Director', 'DELHI', 'Shahdara')", id);
            db.Insert("INSERT INTO addlplaceofbuss (TPClientId, BuildingNo, RoadStreet, State, District) VALUES (@p0, '7', 'Mill Road', 'KARNATAKA', 'Udupi')", id);
            // Two code rows for one taxpayer; Type G should go to the goods grid and Type S to the
            // services grid.
            db.Insert("INSERT INTO tphsnsac (TPClientId, Type, Code, Description) VALUES (@p0, 'G', '1001', 'Wheat'), (@p0, 'S', '9983', 'Consulting')", id);
            db.Insert("INSERT INTO bankdetails (TPClientId, AccountNumber, AccountType, BankName) VALUES (@p0, '111222', 'Savings', 'State Bank')", id);

            var ui = Ui.Run(u =>
            {
                var form = Ui.Open(new frmTaxPayerIndex());
                // Selecting the item is what loads every tab; no load method is called directly.
                form.listview_Taxpayer.Items[1].Selected = true;

                Assert.Equal("Delta Foods", form.txt_bd_TradeName.Text);
                Assert.Equal("Ward 5", form.cmb_bd_wcsNo.Text);
                Assert.Equal("delta", form.txtUserID.Text);
                SheetView other = Sheet(form, "sprOtherRegDetails_Sheet1");
                Assert.Equal("Central Sales Tax Registration Number", other.Cells[0, 1].Text);
                Assert.Equal("05-03-2020", other.Cells[0, 3].Text);

                SheetView promoters = Sheet(form, "fpSpread_pd_Directors_Sheet1");
                Assert.Equal("Ravi", promoters.Cells[0, 1].Text);
                Assert.Equal("Delhi", promoters.Cells[0, 24].Text);
                Assert.Equal("Shahdara", promoters.Cells[0, 25].Text);
                // Column 29 shows "Yes" because the seeded row has AuthSignatoryFlag set.
                Assert.Equal("Yes", promoters.Cells[0, 29].Text);

                SheetView signatories = Sheet(form, "fpSpread_asig_Details_Sheet1");
                Assert.Equal("Yes", signatories.Cells[0, 1].Text);
                Assert.Equal("Ravi", signatories.Cells[0, 2].Text);
                // The verification list holds only signatories. The expected entry has two spaces
                // between the first and last names.
                Assert.Equal(new object[] { "Ravi  Rao" }, form.cmb_ver_asig.Items.Cast<object>().ToArray());

                // The flat number, state and district come from the taxpayerinfo row itself. The
                // state turns from "KARNATAKA" to "Karnataka" for display.
                Assert.Equal("12", form.txt_ppb_BuildFlatNo.Text);
                Assert.Equal("Karnataka", form.cmb_ppb_state.Text);
                Assert.Equal("Udupi", form.cmb_ppb_district.Text);
                Assert.True(form.chk_ppb_HaveAddPB.Checked);
                // Only the codes in the stored list are ticked; a box whose code is absent stays
                // clear.
                Assert.True(form.chk_ppb_bwh.Checked && form.chk_ppb_fmf.Checked && !form.chk_ppb_ese.Checked);

                SheetView places = Sheet(form, "fpSpreadAddPlaceBus_Sheet1");
                Assert.Equal("Mill Road", places.Cells[0, 4].Text);
                Assert.Equal("Karnataka", places.Cells[0, 6].Text);
                Assert.Equal("1001", Sheet(form, "spr_Goods_Sheet1").Cells[0, 0].Text);
                Assert.Equal("9983", Sheet(form, "spr_Services_Sheet1").Cells[0, 0].Text);
                SheetView bank = Sheet(form, "spr_BankDetailsList_Sheet1");
                Assert.Equal("111222", bank.Cells[0, 1].Text);
                Assert.Equal("Savings", bank.Cells[0, 2].Text);
                Assert.Equal("State Bank", bank.Cells[0, 4].Text);
            });
            Assert.Empty(ui.Messages);
        }

        [Fact]
        public void SavesBusinessDetailsAndOtherRegistrations()
        {
            // No item is selected, so the save acts on the taxpayer that was loaded when the form
            // opened, the only one here.
            int id = AddTaxpayer("Alpha Traders");
            var ui = Ui.Run(u =>
            {
                var form = Ui.Open(new frmTaxPayerIndex());
                form.txt_bd_TradeName.Text = "Alpha Traders & Co";
                form.txt_bd_BussNamePan.Text = "Alpha Traders Pvt Ltd";
                // Combo values are codes. The stored Constitution is the text "Private Limited
                // Company", and choosing state value "29" stores "KARNATAKA", as the assertions
                // below require.
                form.cmb_bd_ConstBuss.SelectedValue = "PVT";
                form.cmb_bd_state.SelectedValue = "29";
                form.cmb_bd_wcsNo.Text = "Circle 3";
                // The padded " alpha " must be stored trimmed as "alpha".
                form.txtUserID.Text = " alpha ";
                form.txtPassword.Text = "secret";
                SheetView other = Sheet(form, "sprOtherRegDetails_Sheet1");
                // Typed using the long name; the save stores the short code "iec" and parses
                // "2021-04-01" into a DateTime.
                other.Cells[0, 1].Text = "Importer / Exporter Code Number";
                other.Cells[0, 2].Text = "IEC-77";
                other.Cells[0, 3].Text = "2021-04-01";
                Ui.Call(form, "btn_bd_SaveContinue_Click");
            });
            Assert.Equal(new[] { "Business Details Updated" }, ui.Messages);
            DataRow tp = One("SELECT * FROM taxpayerinfo WHERE TPClientId=" + id);
            Assert.Equal("Alpha Traders & Co", tp["ClientName"]);
            Assert.Equal("Alpha Traders Pvt Ltd", tp["LegalNameByPAN"]);
            Assert.Equal("Private Limited Company", tp["Constitution"]);
            Assert.Equal("KARNATAKA", tp["State"]);
            Assert.Equal("Circle 3", tp["WardSectorCircle"]);
            Assert.Equal("alpha", tp["GSTPortalUserName"]);
            DataRow reg = One("SELECT * FROM otherregdetails WHERE TPClientId=" + id);
            Assert.Equal("iec", reg["RegType"]);
            Assert.Equal("IEC-77", reg["RegNo"]);
            Assert.Equal(new DateTime(2021, 4, 1), reg["RegDate"]);
        }

        [Fact]
        public void SavingBusinessDetailsAndPrincipalPlaceKeepsTheStoredState()
        {
            // The two taxpayers have different states, so the check after each save can tell
            // whether the selected taxpayer's stored "DELHI" survived an unedited save.
            AddTaxpayer("Alpha Traders", "AAAPA1234A", "KARNATAKA", "Udupi");
            int id = AddTaxpayer("Beta Stores", "BBBPB1234B", "DELHI", "Shahdara");
            var ui = Ui.Run(u =>
            {
                var form = Ui.Open(new frmTaxPayerIndex());
                form.listview_Taxpayer.Items[1].Selected = true;
                // Both save handlers run without any edits, and the stored state is read again
                // after each one.
                foreach (string save in new[] { "btn_bd_SaveContinue_Click", "btn_ppb_SaveContinue_Click" })
                {
                    Ui.Call(form, save);
                    Assert.Equal("DELHI", One("SELECT State FROM taxpayerinfo WHERE TPClientId=" + id)["State"]);
                }
            });
            // The exact message texts and their order are part of what is checked.
            Assert.Equal(new[] { "Business Details Updated", "Principle Place of Business Details Updated" }, ui.Messages);
        }

        [Fact]
        public void SavesRowsWhoseIdsAreAbove32767()
        {
            int id = AddTaxpayer("Alpha Traders");
            // The largest value a 16-bit signed integer holds is 32767. Every seeded ID here lies
            // past it, from 40000 to 40004, one per table that a save handler writes.
            db.Insert("INSERT INTO otherregdetails (ID, TPClientId, RegType, RegNo, RegDate) VALUES (40000, @p0, 'cst', 'CST-1', '2020-03-05')", id);
            db.Insert("INSERT INTO authorizedpersons (ID, TPClientId, PromoterPartnerFlag, FirstName, State) VALUES (40001, @p0, 1, 'Ravi', 'DELHI')", id);
            db.Insert("INSERT INTO authorizedpersons (ID, TPClientId, AuthSignatoryFlag, SetAsDefault, FirstName, State) VALUES (40002, @p0, 1, 1, 'Meena', 'DELHI')", id);
            db.Insert("INSERT INTO addlplaceofbuss (ID, TPClientId, BuildingNo, State) VALUES (40003, @p0, '7', 'KARNATAKA')", id);
            db.Insert("INSERT INTO bankdetails (ID, TPClientId, AccountNumber) VALUES (40004, @p0, '111222')", id);
            var ui = Ui.Run(u =>
            {
                var form = Ui.Open(new frmTaxPayerIndex());
                // Only the registration number and account number change. The other saves resubmit
                // the loaded rows as they are.
                Sheet(form, "sprOtherRegDetails_Sheet1").Cells[0, 2].Text = "CST-2";
                Sheet(form, "spr_BankDetailsList_Sheet1").Cells[0, 1].Text = "333444";
                Ui.Call(form, "btn_bd_SaveContinue_Click");
                Ui.Call(form, "btn_pd_SaveContinue_Click");
                Ui.Call(form, "btn_asig_SaveContinue_Click");
                Ui.Call(form, "btn_apb_SaveContinue_Click");
                // Called directly rather than through the button, this bank save adds no message,
                // so the list below has four entries.
                Ui.Call(form, "SaveBankDetails");
            });
            Assert.Equal(new[] { "Business Details Updated", "Promoter / Partner Details Updated", "Authorized Signatory Details Updated", "Additional Place of Business Details Updated" }, ui.Messages);
            Assert.Equal("CST-2", One("SELECT RegNo FROM otherregdetails")["RegNo"]);
            // Still two persons after both the promoter save and the signatory save, so the
            // existing rows were updated, not copied.
            Assert.Equal(2, db.Rows("SELECT * FROM authorizedpersons").Rows.Count);
            // The additional place keeps its original ID 40003 after saving.
            Assert.Equal(40003, Convert.ToInt32(One("SELECT ID FROM addlplaceofbuss")["ID"]));
            Assert.Equal("333444", One("SELECT AccountNumber FROM bankdetails")["AccountNumber"]);
        }

        [Fact]
        public void SavesPromotersAndReloadsThemWithTheirIds()
        {
            int id = AddTaxpayer("Alpha Traders");
            var ui = Ui.Run(u =>
            {
                var form = Ui.Open(new frmTaxPayerIndex());
                SheetView promoters = Sheet(form, "fpSpread_pd_Directors_Sheet1");
                // Promoter columns used: 1 first name, 3 last name, 7 date of birth, 13
                // designation, 17 and 29 yes/no flags, 24 and 25 state and district.
                promoters.Cells[0, 1].Text = "Ravi";
                promoters.Cells[0, 3].Text = "Rao";
                // An ISO date entered here is stored as the text "07/03/1985", day first.
                promoters.Cells[0, 7].Text = "1985-03-07";
                promoters.Cells[0, 13].Text = "Partner";
                promoters.Cells[0, 17].Text = "Yes";
                promoters.Cells[0, 24].Text = "Delhi";
                promoters.Cells[0, 25].Text = "Shahdara";
                // With column 29 "No" the row is stored with AuthSignatoryFlag false, while
                // PromoterPartnerFlag is still set.
                promoters.Cells[0, 29].Text = "No";
                Ui.Call(form, "btn_pd_SaveContinue_Click");
                // After saving, the grid is reloaded and column 0 holds the new row's id, so a
                // second save can update that row instead of inserting it again.
                Assert.False(string.IsNullOrEmpty(promoters.Cells[0, 0].Text));
            });
            Assert.Equal(new[] { "Promoter / Partner Details Updated" }, ui.Messages);
            DataRow p = One("SELECT * FROM authorizedpersons WHERE TPClientId=" + id);
            Assert.Equal("Ravi", p["FirstName"]);
            Assert.Equal("07/03/1985", p["DOB"]);
            Assert.Equal("DELHI", p["State"]);
            Assert.Equal("Shahdara", p["District"]);
            // Column 17 "Yes" is what sets ResidanceIndFlag in the stored row.
            Assert.Equal(true, p["ResidanceIndFlag"]);
            Assert.Equal(true, p["PromoterPartnerFlag"]);
            Assert.Equal(false, p["AuthSignatoryFlag"]);
        }

        [Fact]
        public void SavesTheFirstSignatoryAsPrimaryWhenNoneIsMarked()
        {
            int id = AddTaxpayer("Alpha Traders");
            var ui = Ui.Run(u =>
            {
                var form = Ui.Open(new frmTaxPayerIndex());
                SheetView sig = Sheet(form, "fpSpread_asig_Details_Sheet1");
                // The primary flag column says "No", yet the assertions expect SetAsDefault true,
                // because no row is marked and this is the first signatory.
                sig.Cells[0, 1].Text = "No";
                sig.Cells[0, 2].Text = "Meena";
                sig.Cells[0, 14].Text = "Manager";
                // The state "Kerala" is stored upper-case as "KERALA". Columns 21 and 22 become
                // FloorNo and NameOfPremise.
                sig.Cells[0, 25].Text = "Kerala";
                sig.Cells[0, 21].Text = "3";
                sig.Cells[0, 22].Text = "Orchid Plaza";
                Ui.Call(form, "btn_asig_SaveContinue_Click");
                // Reloaded: the saved signatory is offered for verification with her designation.
                form.cmb_ver_asig.SelectedIndex = 0;
                // The designation comes from column 14 of the saved row.
                Assert.Equal("Manager", form.txt_ver_desi.Text);
            });
            Assert.Equal(new[] { "Authorized Signatory Details Updated" }, ui.Messages);
            DataRow s = One("SELECT * FROM authorizedpersons WHERE TPClientId=" + id);
            Assert.Equal("Meena", s["FirstName"]);
            Assert.Equal("3", s["FloorNo"]);
            Assert.Equal("Orchid Plaza", s["NameOfPremise"]);
            Assert.Equal("KERALA", s["State"]);
            Assert.Equal(true, s["SetAsDefault"]);
            Assert.Equal(true, s["AuthSignatoryFlag"]);
        }

        [Fact]
        public void SavesPrincipalPlaceOfBusiness()
        {
            int id = AddTaxpayer("Alpha Traders");
            var ui = Ui.Run(u =>
            {
                var form = Ui.Open(new frmTaxPayerIndex());
                form.txt_ppb_BuildFlatNo.Text = "4B";
                form.txt_ppb_Street.Text = "MG Road";
                form.txt_ppb_LocalityVillage.Text = "Manipal";
                // The state is set before the district is picked, and state value "29" is stored
                // as "KARNATAKA".
                form.cmb_ppb_state.SelectedValue = "29";
                form.cmb_ppb_district.SelectedItem = "Udupi";
                form.txt_ppb_PINCode.Text = "576104";
                form.txt_ppb_OfficeEmail.Text = "office@alpha.example";
                form.txt_ppb_Mobile.Text = "9876543210";
                // The possession code "OWN" is stored as "Own", while the proof code "ELCB" is
                // stored unchanged.
                form.cmb_ppb_NatPosPremises.SelectedValue = "OWN";
                form.cmb_ppb_ProofPPB.SelectedValue = "ELCB";
                // Ticked activity boxes are stored as a comma-joined code list, expected here as
                // "fmf,rbu".
                form.chk_ppb_fmf.Checked = true;
                form.chk_ppb_rbu.Checked = true;
                form.chk_ppb_HaveAddPB.Checked = true;
                Ui.Call(form, "btn_ppb_SaveContinue_Click");
            });
            Assert.Equal(new[] { "Principle Place of Business Details Updated" }, ui.Messages);
            DataRow tp = One("SELECT * FROM taxpayerinfo WHERE TPClientId=" + id);
            Assert.Equal("4B", tp["Flat"]);
            Assert.Equal("KARNATAKA", tp["State"]);
            Assert.Equal("Udupi", tp["CityDist"]);
            Assert.Equal("Own", tp["NatureOfPossessionOfPremises"]);
            Assert.Equal("ELCB", tp["BusDetailsProofDocumentType"]);
            Assert.Equal("fmf,rbu", tp["NatureOfBusinessActivity"]);
            Assert.Equal(true, tp["HaveAddationalPlacesOfBus"]);
        }

        [Fact]
        public void SavesAnAdditionalPlaceWithTheActivitiesTickedInItsPanel()
        {
            int id = AddTaxpayer("Alpha Traders");
            var ui = Ui.Run(u =>
            {
                var form = Ui.Open(new frmTaxPayerIndex());
                SheetView places = Sheet(form, "fpSpreadAddPlaceBus_Sheet1");
                places.Cells[0, 1].Text = "7";
                places.Cells[0, 4].Text = "Mill Road";
                places.Cells[0, 6].Text = "Karnataka";
                places.Cells[0, 7].Text = "Udupi";
                // A click on column 13 of row 0 opens the activity panel for that place. The radio
                // choices are applied to the row by the OK button, before the grid is saved.
                Ui.Call(form, "fpSpreadAddPlaceBus_ButtonClicked", null, new EditorNotifyEventArgs(0, 13));
                form.rad_apb_whd.Checked = true;
                form.rad_apb_wbu.Checked = true;
                Ui.Call(form, "btn_AddPlacesOk_Click");
                Ui.Call(form, "btn_apb_SaveContinue_Click");
            });
            Assert.Equal(new[] { "Additional Place of Business Details Updated" }, ui.Messages);
            DataRow p = One("SELECT * FROM addlplaceofbuss WHERE TPClientId=" + id);
            Assert.Equal("Mill Road", p["RoadStreet"]);
            Assert.Equal("KARNATAKA", p["State"]);
            Assert.Equal("Udupi", p["District"]);
            // The panel's choices are stored as the comma list "whd,wbu".
            Assert.Equal("whd,wbu", p["NatureOfBusinessActivity"]);
        }

        [Fact]
        public void ClosingAStateListOffersThatStatesDistrictsInTheRowsDistrictCell()
        {
            AddTaxpayer("Alpha Traders");
            var ui = Ui.Run(u =>
            {
                var form = Ui.Open(new frmTaxPayerIndex());
                // Promoters keep state and district in columns 24/25, signatories in 25/26, additional places in 6/7.
                foreach (var g in new[] { Tuple.Create("fpSpread_pd_Directors", 24), Tuple.Create("fpSpread_asig_Details", 25), Tuple.Create("fpSpreadAddPlaceBus", 6) })
                {
                    // The grid control raises the close-up event, and the sheet holds the cells
                    // being checked.
                    FpSpread grid = Ui.Get<FpSpread>(form, g.Item1);
                    SheetView sheet = Sheet(form, g.Item1 + "_Sheet1");
                    int state = g.Item2;
                    // A second row is added so the check runs on row 1, not only on the default
                    // first row.
                    sheet.RowCount = 2;
                    foreach (string picked in new[] { "Karnataka", "Delhi" })
                    {
                        // The list stores the picked state before it raises ComboCloseUp.
                        sheet.Cells[1, state].Text = picked;
                        // Raised on the grid itself with the row and state column, the same as the
                        // list closing would do.
                        Ui.Call(grid, "OnComboCloseUp", new EditorNotifyEventArgs(1, state));
                        // The cast fails the test unless the district cell next to the state cell
                        // is a combo.
                        string[] districts = ((ComboBoxCellType)sheet.Cells[1, state + 1].CellType).Items;
                        // States are picked Karnataka then Delhi. The DoesNotContain check shows
                        // the second pick replaces the district list instead of adding to it.
                        Assert.Contains(picked == "Delhi" ? "Shahdara" : "Udupi", districts);
                        Assert.DoesNotContain(picked == "Delhi" ? "Udupi" : "Shahdara", districts);
                    }
                }
            });
            Assert.Empty(ui.Messages);
        }

        [Fact]
        public void SavesGoodsServicesAndBankAccounts()
        {
            int id = AddTaxpayer("Alpha Traders");
            // Master rows are inserted without a column list, so the values follow the table's
            // column order: code, then description.
            db.Insert("INSERT INTO hsnmaster VALUES ('1001', 'Wheat'), ('8471', 'Computers')");
            db.Insert("INSERT INTO sacmaster VALUES ('9983', 'Consulting')");
            var ui = Ui.Run(u =>
            {
                var form = Ui.Open(new frmTaxPayerIndex());
                form.cmb_Goods.SelectedValue = "8471";
                Ui.Call(form, "btn_AddGoods_Click");
                // The second add of the same code should only raise "Already Added!" and store
                // nothing twice.
                Ui.Call(form, "btn_AddGoods_Click");
                form.cmb_Services.SelectedValue = "9983";
                Ui.Call(form, "btn_AddServices_Click");
                SheetView bank = Sheet(form, "spr_BankDetailsList_Sheet1");
                bank.Cells[0, 1].Text = "5550001";
                bank.Cells[0, 2].Text = "Current";
                bank.Cells[0, 3].Text = "SBIN0001234";
                bank.Cells[0, 4].Text = "State Bank";
                // The document choice "Bank Statement" is stored as the code "BANS".
                bank.Cells[0, 6].Text = "Bank Statement";
                Ui.Call(form, "btnSaveBankDetails_Click");
                // After saving and reloading, the account number is still in the grid's first row.
                Assert.Equal("5550001", bank.Cells[0, 1].Text);
            });
            // The goods and services saves report before the bank update. With both grids filled,
            // neither "Please ..." prompt appears.
            Assert.Equal(new[] { "Already Added!", "Goods Saved Successfully", "Services Saved Successfully", "Bank Details Updated" }, ui.Messages);
            // Ordered by Type, so goods rows (G) come before services (S). Only the added codes
            // are stored, not every master row.
            DataTable codes = db.Rows("SELECT Type, Code, Description FROM tphsnsac WHERE TPClientId=" + id + " ORDER BY Type");
            Assert.Equal(new[] { "G|8471|Computers", "S|9983|Consulting" },
                codes.Rows.Cast<DataRow>().Select(r => r[0] + "|" + r[1] + "|" + r[2]).ToArray());
            DataRow b = One("SELECT * FROM bankdetails WHERE TPClientId=" + id);
            Assert.Equal("Current", b["AccountType"]);
            Assert.Equal("BANS", b["SuppDocType"]);
            Assert.Equal("State Bank", b["BankName"]);
        }

        [Fact]
        public void StoresTheDocumentPickedForEachBankAccount()
        {
            int id = AddTaxpayer("Alpha Traders");
            // Two accounts whose numbers sort as "1" then "2", matching the row order read back
            // below.
            db.Insert("INSERT INTO bankdetails (TPClientId, AccountNumber) VALUES (@p0, '1'), (@p0, '2')", id);
            // Real temporary files, so each picked path exists on disk.
            string[] docs = { System.IO.Path.GetTempFileName(), System.IO.Path.GetTempFileName() };
            var ui = Ui.Run(u =>
            {
                var form = Ui.Open(new frmTaxPayerIndex());
                for (int row = 0; row < 2; row++)
                {
                    // The file to pick is set before each click on column 7, the document button
                    // of that row.
                    u.FileToPick = docs[row];
                    Ui.Call(form, "spr_BankDetailsList_ButtonClicked", null, new EditorNotifyEventArgs(row, 7));
                }
                Ui.Call(form, "SaveBankDetails");
            });
            Assert.Empty(ui.Messages);
            string[] stored = db.Rows("SELECT SuppDocFile FROM bankdetails ORDER BY AccountNumber").Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToArray();
            // Only the ending is checked, so the stored value may carry a different directory than
            // the picked file.
            Assert.EndsWith(System.IO.Path.GetFileName(docs[0]), stored[0]);
            Assert.EndsWith(System.IO.Path.GetFileName(docs[1]), stored[1]);
        }

        [Fact]
        public void SavingBankDetailsAsksForGoodsAndServicesWhenTheirGridsAreEmpty()
        {
            int id = AddTaxpayer("Alpha Traders");
            db.Insert("INSERT INTO tphsnsac (TPClientId, Type, Code, Description) VALUES (@p0, 'G', '1001', 'Wheat')", id);
            var ui = Ui.Run(u =>
            {
                var form = Ui.Open(new frmTaxPayerIndex());
                // Emptying the goods grid while a goods row is still stored shows what the save
                // does to stored goods when its grid is empty.
                Sheet(form, "spr_Goods_Sheet1").RowCount = 0;
                Ui.Call(form, "btnSaveBankDetails_Click");
            });
            // Both prompts appear, yet the bank details are still saved, so the prompts do not
            // stop the save.
            Assert.Equal(new[] { "Please select Goods", "Please Add services", "Bank Details Updated" }, ui.Messages);
            // Without goods in the grid the stored goods stay as they were.
            Assert.Equal(1, db.Rows("SELECT * FROM tphsnsac WHERE TPClientId=" + id).Rows.Count);
        }

        [Fact]
        public void DeletesTheActiveRowOnlyAfterConfirmation()
        {
            int id = AddTaxpayer("Alpha Traders");
            db.Insert("INSERT INTO bankdetails (TPClientId, AccountNumber, BankName) VALUES (@p0, '1', 'A'), (@p0, '2', 'B')", id);
            var ui = Ui.Run(u =>
            {
                var form = Ui.Open(new frmTaxPayerIndex());
                // A right-button press on the bank grid comes first, as it would before choosing
                // the context menu's delete.
                Ui.Call(form, "spr_BankDetailsList_MouseDown", null, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
                SheetView bank = Sheet(form, "spr_BankDetailsList_Sheet1");
                bank.ActiveRowIndex = 1;
                // Answering No must leave row 1 in place; answering Yes then clears it, leaving
                // its bank name cell empty.
                u.Answer = DialogResult.No;
                Ui.Call(form, "delteRowToolStripMenuItem_Click");
                Assert.Equal("B", bank.Cells[1, 4].Text);
                u.Answer = DialogResult.Yes;
                Ui.Call(form, "delteRowToolStripMenuItem_Click");
                Assert.Equal("", bank.Cells[1, 4].Text);
            });
            Assert.Equal(new[] { "Do you want to delete", "Do you want to delete" }, ui.Messages);
            // Only the account that was not deleted is left in the database.
            Assert.Equal(new object[] { "A" }, db.Rows("SELECT BankName FROM bankdetails").Rows.Cast<DataRow>().Select(r => r[0]).ToArray());
        }

        [Fact]
        public void DeletesTheSelectedTaxpayer()
        {
            AddTaxpayer("Alpha Traders");
            AddTaxpayer("Beta Stores");
            var ui = Ui.Run(u =>
            {
                var form = Ui.Open(new frmTaxPayerIndex());
                // No item is selected explicitly, so the delete acts on the first listed taxpayer,
                // which the form selects on opening.
                Ui.Call(form, "toolStripMenuItemDeleteTaxPayer_Click");
                Assert.Equal(new[] { "Beta Stores" }, Listed(form));
            });
            Assert.Equal(new[] { "Do you want to delete", "TaxPayer deleted successfully" }, ui.Messages);
            Assert.Equal(new object[] { "Beta Stores" }, db.Rows("SELECT ClientName FROM taxpayerinfo").Rows.Cast<DataRow>().Select(r => r[0]).ToArray());
        }

        [Fact]
        public void SearchesGoodsAndServicesAndAddsTheChosenRowToItsGrid()
        {
            AddTaxpayer("Alpha Traders");
            db.Insert("INSERT INTO hsnmaster VALUES ('1001', 'Wheat and meslin'), ('8471', 'Computers')");
            db.Insert("INSERT INTO sacmaster VALUES ('9983', 'Other professional services')");
            var ui = Ui.Run(u =>
            {
                var form = Ui.Open(new frmTaxPayerIndex());
                // The search box is looked up through nested containers by name rather than
                // through a field.
                form.Controls.Find("txt_SearchGS", true)[0].Text = "wheat";
                Ui.Call(form, "btn_Search_Click");
                SheetView found = Sheet(form, "sprSearchGS_Sheet1");
                // "wheat" matches only one master description, ignoring case, and the type column
                // names it as Goods.
                Assert.Equal(1, found.NonEmptyRowCount);
                Assert.Equal("Goods", found.Cells[0, 2].Text);

                found.ActiveRowIndex = 0;
                // Adds the active search row to the goods grid; the second add of the same code
                // raises "Already Added!".
                Ui.Call(form, "addGoodsServicesToolStripMenuItem_Click");
                Assert.Equal("1001", Sheet(form, "spr_Goods_Sheet1").Cells[0, 0].Text);
                Ui.Call(form, "addGoodsServicesToolStripMenuItem_Click");
            });
            Assert.Equal(new[] { "Already Added!" }, ui.Messages);
        }

        [Fact]
        public void AddsANewTaxpayerToTheList()
        {
            AddTaxpayer("Beta Stores");
            var ui = Ui.Run(u =>
            {
                var form = Ui.Open(new frmTaxPayerIndex());
                // Runs against the dialog opened by the add handler. It fills the trade name and a
                // lower-case PAN, then presses save.
                u.OnForm = f =>
                {
                    f.Controls["txtTradeName"].Text = "Alpha Traders";
                    f.Controls["txtPAN"].Text = "aaapa1234a";
                    ((Button)f.Controls["btnSave"]).PerformClick();
                };
                Ui.Call(form, "btnAddTaxPayer_Click");
                // The new taxpayer appears in the list in name order, ahead of the existing one.
                Assert.Equal(new[] { "Alpha Traders", "Beta Stores" }, Listed(form));
            });
            Assert.Empty(ui.Messages);
            // The PAN entered in lower case is stored upper-case.
            Assert.Equal("AAAPA1234A", One("SELECT PAN FROM taxpayerinfo WHERE ClientName='Alpha Traders'")["PAN"]);
        }
    }
}
