/*
 * Windows form that lists taxpayer records from the MySQL taxpayerinfo table, lets the user filter
 * that list, and loads the chosen taxpayer into a set of tabs for editing. The constructor reads
 * database settings from JSON, binds lookup lists to combo boxes and fills the list. Selecting a
 * list row stores its ID in ClientId and calls FillTabs, which runs each per-tab loader for that
 * ID. SearchTP and LoadTPList share the searchSQL and searchValue fields: the first builds a
 * filtered query and the second runs it, or the unfiltered default. All queries go through the
 * single dbCon connection, and the business-details tab has a validation routine and a save
 * handler that also saves an editable grid of other registrations.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using FarPoint.Win.Spread.CellType;
using MySql.Data.MySqlClient;
using FarPoint.Win.Spread;

namespace QuadeRex
{
    public partial class frmTaxPayerIndex : Form
    {
        /// <summary>
        /// The connection string comes from Constants.GetMasterCnStr in the constructor, and dbCon
        /// is the one MySqlConnection built from it. Every query in this form runs on dbCon.
        /// LoadTPList opens it and closes it in its finally block. The data adapters in
        /// LoadBusinessDetails work whether it is open or closed, because Fill opens a closed
        /// connection and closes it again afterwards.
        /// </summary>
        private string myConString;
        public MySqlConnection dbCon;
        /// <summary>
        /// ID of the taxpayer currently shown in the tabs. It is set from the selected list row's
        /// text and read by the loaders, for example in the WHERE clauses of LoadBusinessDetails.
        /// </summary>
        private long ClientId;
        private int AddPlaceBussId;
        private int BankRecordId;
        /// <summary>
        /// These flags mark a document or photo path chosen through the file dialog during this
        /// session. LoadBusinessDetails clears bd_DocFileFlag, so a path that only came from the
        /// stored record leaves it false, and btnBusDetailBrowse_Click sets it when the user picks
        /// a file.
        /// </summary>
        private bool bd_DocFileFlag;
        private bool pd_PhotoFileFlag;
        private bool asig_PhotoFileFlag;
        private bool asig_DocFileFlag;
        private bool PPB_DOCFileFlag;
        private bool BankFileUpload;
        private System.Windows.Forms.Control activeSheet;
        private int PromPartnerId;
        private int AuthoSignId;
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.Label label1;
        public System.Windows.Forms.Panel panel2;
        public System.Windows.Forms.TabPage tpBusDetails;
        public System.Windows.Forms.TabPage tpAuthSignatory;
        public System.Windows.Forms.TabPage tpPricPlaceBusiness;
        public System.Windows.Forms.TabPage tpAddPlaceBusiness;
        public System.Windows.Forms.TabPage tpGoodsServices;
        public System.Windows.Forms.ListView listview_Taxpayer;
        internal FarPoint.Win.Spread.FpSpread sprOtherRegiDetails;
        public System.Windows.Forms.Button btn_bd_SaveContinue;
        public System.Windows.Forms.OpenFileDialog openFileDialog1;
        public System.Windows.Forms.Label label91;
        public System.Windows.Forms.Label label92;
        public System.Windows.Forms.ComboBox cmb_ppb_district;
        public System.Windows.Forms.ComboBox cmb_ppb_state;
        public System.Windows.Forms.Label label93;
        public System.Windows.Forms.TextBox txt_ppb_PINCode;
        public System.Windows.Forms.Label label94;
        public System.Windows.Forms.Label label95;
        public System.Windows.Forms.TextBox txt_ppb_Street;
        public System.Windows.Forms.TextBox txt_ppb_LocalityVillage;
        public System.Windows.Forms.Label label96;
        public System.Windows.Forms.Label label97;
        public System.Windows.Forms.TextBox txt_ppb_BuildFlatNo;
        public System.Windows.Forms.Label label98;
        public System.Windows.Forms.TextBox txt_ppb_PremiseName;
        public System.Windows.Forms.TextBox txt_ppb_FloorNo;
        public System.Windows.Forms.Label label99;
        public System.Windows.Forms.Label label100;
        public System.Windows.Forms.TextBox txt_ppb_Longitude;
        public System.Windows.Forms.TextBox txt_ppb_Latitude;
        public System.Windows.Forms.Label label101;
        public System.Windows.Forms.Label label102;
        public System.Windows.Forms.TextBox txt_ppb_OfficeEmail;
        public System.Windows.Forms.Label label104;
        public System.Windows.Forms.TextBox txt_ppb_Telephone;
        public System.Windows.Forms.TextBox txt_ppb_Mobile;
        public System.Windows.Forms.Label label105;
        public System.Windows.Forms.Label label106;
        public System.Windows.Forms.TextBox txt_ppb_FaxNo;
        public System.Windows.Forms.Label label107;
        public System.Windows.Forms.Label label108;
        public System.Windows.Forms.ComboBox cmb_ppb_NatPosPremises;
        public System.Windows.Forms.Label label110;
        public System.Windows.Forms.ComboBox cmb_ppb_ProofPPB;
        public System.Windows.Forms.Label label111;
        public System.Windows.Forms.Label label112;
        public System.Windows.Forms.Label label114;
        public System.Windows.Forms.TextBox txt_ppb_proofPPB;
        public System.Windows.Forms.Button btn_ppb_proofPPB;
        public System.Windows.Forms.Label label115;
        public System.Windows.Forms.CheckBox chk_ppb_fmf;
        public System.Windows.Forms.CheckBox chk_ppb_ese;
        public System.Windows.Forms.CheckBox chk_ppb_bwh;
        public System.Windows.Forms.CheckBox chk_ppb_oso;
        public System.Windows.Forms.CheckBox chk_ppb_lbu;
        public System.Windows.Forms.CheckBox chk_ppb_isd;
        public System.Windows.Forms.CheckBox chk_ppb_whd;
        public System.Windows.Forms.CheckBox chk_ppb_wco;
        public System.Windows.Forms.CheckBox chk_ppb_wbu;
        public System.Windows.Forms.CheckBox chk_ppb_sre;
        public System.Windows.Forms.CheckBox chk_ppb_spr;
        public System.Windows.Forms.CheckBox chk_ppb_sez;
        public System.Windows.Forms.CheckBox chk_ppb_rbu;
        public System.Windows.Forms.Button btn_ppb_SaveContinue;
        public System.Windows.Forms.Label label116;
        public System.Windows.Forms.TabPage tpPromoters;
        public System.Windows.Forms.Button btn_pd_SaveContinue;
        public System.Windows.Forms.CheckBox rad_apb_whd;
        public System.Windows.Forms.CheckBox rad_apb_wco;
        public System.Windows.Forms.CheckBox rad_apb_wbu;
        public System.Windows.Forms.CheckBox rad_apb_sre;
        public System.Windows.Forms.CheckBox rad_apb_spr;
        public System.Windows.Forms.CheckBox rad_apb_sez;
        public System.Windows.Forms.CheckBox rad_apb_rbu;
        public System.Windows.Forms.CheckBox rad_apb_oso;
        public System.Windows.Forms.CheckBox rad_apb_lbu;
        public System.Windows.Forms.CheckBox rad_apb_isd;
        public System.Windows.Forms.CheckBox rad_apb_fmf;
        public System.Windows.Forms.CheckBox rad_apb_ese;
        public System.Windows.Forms.CheckBox rad_apb_bwh;
        public System.Windows.Forms.Label label164;
        public System.Windows.Forms.CheckBox rad_apb_oth;
        public System.Windows.Forms.Button btn_apb_SaveContinue;
        public System.Windows.Forms.Label label54;
        public System.Windows.Forms.Button btn_asig_SaveContinue;
        public System.Windows.Forms.ColumnHeader TPClientId;
        public System.Windows.Forms.ColumnHeader ClientName;
        public System.Windows.Forms.ColumnHeader BranchName;
        internal FarPoint.Win.Spread.FpSpread sprOtherRegDet;
        public System.Windows.Forms.Label DummyText;
        public System.Windows.Forms.CheckBox chk_ppb_oth;
        public System.Windows.Forms.Label label16;
        public System.Windows.Forms.CheckBox chk_ppb_HaveAddPB;
        public System.Windows.Forms.Label label17;
        public FarPoint.Win.Spread.FpSpread fpSpreadAddPlaceBus;
        public FarPoint.Win.Spread.SheetView fpSpreadAddPlaceBus_Sheet1;
        public System.Windows.Forms.ContextMenuStrip mnuDelete;
        public System.Windows.Forms.ToolStripMenuItem delteRowToolStripMenuItem;
        public System.Windows.Forms.ComboBox cmb_bd_wcsNo;
        public System.Windows.Forms.Label label10;
        public System.Windows.Forms.TextBox txt_bd_wcs;
        public System.Windows.Forms.Label label9;
        public System.Windows.Forms.ComboBox cmb_bd_ConstBuss;
        public System.Windows.Forms.TextBox txt_bd_BussNamePan;
        public System.Windows.Forms.Label label8;
        public System.Windows.Forms.Label label7;
        public System.Windows.Forms.Label label6;
        public System.Windows.Forms.TextBox txt_bd_TradeName;
        public System.Windows.Forms.TextBox txt_bd_BussNameTax;
        public System.Windows.Forms.Label label5;
        public System.Windows.Forms.Label label4;
        public System.Windows.Forms.Label label3;
        internal FarPoint.Win.Spread.FpSpread sprOtherRegDetails;
        internal FarPoint.Win.Spread.SheetView sprOtherRegDetails_Sheet1;
        public System.Windows.Forms.Label label11;
        public System.Windows.Forms.TextBox txt_bd_DucumentFile;
        public System.Windows.Forms.Button btn_bd_DoumentFile;
        public System.Windows.Forms.Label label14;
        public System.Windows.Forms.ComboBox cmb_bd_proofConsBusiness;
        public System.Windows.Forms.Label label13;
        public System.Windows.Forms.Label label12;
        public System.Windows.Forms.GroupBox groupBox12;
        public FarPoint.Win.Spread.FpSpread fpSpread_pd_Directors;
        public FarPoint.Win.Spread.SheetView fpSpread_pd_Directors_Sheet1;
        public System.Windows.Forms.Label label19;
        public System.Windows.Forms.GroupBox groupBox18;
        public System.Windows.Forms.Label label103;
        public System.Windows.Forms.GroupBox Grp_PPBNatureBusinessActivity;
        public System.Windows.Forms.GroupBox grp_APBNatureofBusinessActivity;
        public System.Windows.Forms.GroupBox groupBox29;
        public System.Windows.Forms.Button btnSaveBankDetails;
        public System.Windows.Forms.DateTimePicker dateTimePicker1;
        public System.Windows.Forms.Label label30;
        public System.Windows.Forms.TextBox txt_ver_desi;
        public System.Windows.Forms.Label label31;
        public System.Windows.Forms.TextBox txt_ver_Place;
        public System.Windows.Forms.Label label32;
        public System.Windows.Forms.ComboBox cmb_ver_asig;
        public System.Windows.Forms.Label label33;
        public System.Windows.Forms.CheckBox chkVer;
        public System.Windows.Forms.Button btnAddTaxPayer;
        public System.Windows.Forms.ComboBox cmb_bd_state;
        public System.Windows.Forms.ComboBox cmb_Goods;
        public System.Windows.Forms.Button btn_Add;
        public FarPoint.Win.Spread.FpSpread spr_Goods;
        public FarPoint.Win.Spread.SheetView spr_Goods_Sheet1;
        public System.Windows.Forms.ComboBox cmb_Services;
        public System.Windows.Forms.Button btn_AddServices;
        public FarPoint.Win.Spread.FpSpread spr_Services;
        public FarPoint.Win.Spread.SheetView spr_Services_Sheet1;
        public FarPoint.Win.Spread.FpSpread spr_BankDetailsList;
        public FarPoint.Win.Spread.SheetView spr_BankDetailsList_Sheet1;
        public System.Windows.Forms.TextBox txtPassword;
        public System.Windows.Forms.TextBox txtUserID;
        public System.Windows.Forms.TabControl TabRegistration;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Button btnSearch;
        public System.Windows.Forms.TextBox txtSearch;
        public System.Windows.Forms.ComboBox cmbSearchBy;
        public FarPoint.Win.Spread.FpSpread fpSpread_asig_Details;
        public FarPoint.Win.Spread.SheetView fpSpread_asig_Details_Sheet1;
        public System.Windows.Forms.Button btn_AddPlacesCancel;
        public System.Windows.Forms.Button btn_AddPlacesOk;
        public System.Windows.Forms.Button btn_AddPlacesClear;
        public System.Windows.Forms.Label label20;
        public System.Windows.Forms.Label label21;
        private System.Windows.Forms.CheckBox chkShowPassword;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label22;
        public System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label36;
        public System.Windows.Forms.Label label37;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Label label39;
        public System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.CheckBox ChkNewUShowNewPass;
        private System.Windows.Forms.CheckBox ChkNewUShowPass;
        public System.Windows.Forms.TextBox txt_NewUserProId;
        public System.Windows.Forms.TextBox txt_NewUserPass;
        public System.Windows.Forms.TextBox txt_NewUserMobile;
        public System.Windows.Forms.TextBox txt_NewUserEmail;
        public System.Windows.Forms.TextBox txt_NewUserCommser;
        public System.Windows.Forms.TextBox txt_NewUserReconfPass;
        public System.Windows.Forms.TextBox txt_NewUserMother;
        public System.Windows.Forms.TextBox txt_NewUserNewPass;
        public System.Windows.Forms.TextBox txt_NewUserName;
        public System.Windows.Forms.TextBox txt_NewUserPMobile;
        public System.Windows.Forms.TextBox txt_NewUserEmp;
        public System.Windows.Forms.Button btn_UploadNewUser;
        public System.Windows.Forms.MaskedTextBox msk_DOB;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel6;
        public System.Windows.Forms.Button btnImportTaxPayer;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripForTaxPayerIndex;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDeleteTaxPayer;
        private System.Windows.Forms.Button btn_Search;
        private System.Windows.Forms.TextBox txt_SearchGS;
        private FarPoint.Win.Spread.FpSpread sprSearchGS;
        private FarPoint.Win.Spread.SheetView sprSearchGS_Sheet1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripAdd;
        private System.Windows.Forms.ToolStripMenuItem addGoodsServicesToolStripMenuItem;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.CheckBox chkSearchMaximise;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolStripMenuItem addGoodsAndServicesSheetToolStripMenuItem;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Panel pnlRight;
        private System.Windows.Forms.Panel pnlLeft;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.Button btnUpload;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.CheckBox chkFillGS;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.Label label15;
        private System.Windows.Forms.LinkLabel lblemSigner;
        public System.Windows.Forms.MaskedTextBox txt_bd_PAN;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Button btnTaxpayer;
        private System.Windows.Forms.Button btnGstpractioner;
        private System.Windows.Forms.Label label24;
        public System.Windows.Forms.ComboBox cboTaxpayer;
        private System.Windows.Forms.LinkLabel lnklblWeb;
        private System.Windows.Forms.LinkLabel lnkCBEC;
        private System.Windows.Forms.LinkLabel lblFirstTime;
        private System.Windows.Forms.LinkLabel lblHSNlist;
        /// <summary>
        /// Filtered query text and its LIKE pattern, written by SearchTP and read by LoadTPList.
        /// When both are empty, LoadTPList runs its unfiltered query.
        /// </summary>
        private string searchSQL = "";
        private string searchValue = "";
        /// <summary>
        /// Stays true for the whole constructor, including the tab fill that LoadTPList triggers by
        /// selecting the first row. It is cleared only on the constructor's last line.
        /// </summary>
        private bool blnFormLoadInProgress = true;
        private string NatureofBusinessAct = string.Empty;
        List<string> VerAuthPrimary = new List<string>();
        List<string> VerDesignation = new List<string>();

        public frmTaxPayerIndex()
        {
            // Controls are created first because every following step sets a property on one of
            // them. Settings are loaded before the connection string is read from Constants.
            InitializeComponent();
            LoadDBSetting();
            myConString = Constants.GetMasterCnStr();
            openFileDialog1.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
            dbCon = new MySqlConnection(myConString);
            cmb_bd_ConstBuss.DataSource = Constants.BussConstList;
            cmb_bd_state.DataSource = Constants.StateList;
            cmb_ppb_state.DataSource = Constants.StateList;
            cmb_bd_proofConsBusiness.DataSource = Constants.DocUploadTypeList;
            cmb_ppb_NatPosPremises.DataSource = Constants.NaturePremisesList;
            cmb_ppb_ProofPPB.DataSource = Constants.DocUploadTypeList;
            LoadHSNCodesList();
            LoadSACCodeList();
            // Selecting index 0 guarantees SearchTP always finds a SelectedItem. LoadTPList then
            // runs with an empty searchSQL, lists every taxpayer and auto-selects the first one.
            cmbSearchBy.SelectedIndex = 0;
            LoadTPList();
            blnFormLoadInProgress = false; // Exit  form load       
        }

        /// <summary>
        /// Reads the database settings JSON into Constants.DbSetting before any connection is made.
        /// It is static and touches no controls.
        /// </summary>
        private static void LoadDBSetting()
        {
            try
            {
                // A settings file in the Settings subfolder of the startup directory takes
                // precedence over one next to the executable. If both exist, only the Settings
                // copy is read.
                string customDbSettingFilePath = System.Windows.Forms.Application.StartupPath + @"\Settings\DbSetting.json";
                string defaultDbSettingFilePath = System.Windows.Forms.Application.StartupPath + "\\DbSetting.json";

                if (File.Exists(customDbSettingFilePath))
                    Constants.DbSetting = JsonConvert.DeserializeObject<DBSetting>(File.ReadAllText(customDbSettingFilePath));
                else if (File.Exists(defaultDbSettingFilePath))
                    Constants.DbSetting = JsonConvert.DeserializeObject<DBSetting>(File.ReadAllText(defaultDbSettingFilePath));
                else
                {
                    // With neither file present, an empty DBSetting is stored and its dbConfigs
                    // list is created, so readers see an empty list instead of null.
                    Constants.DbSetting = new DBSetting();
                    Constants.DbSetting.dbConfigs = new List<DBSetting.DbConfig>();
                }
            }
            catch (Exception ex)
            {
                // A read or JSON parse failure is only reported. Constants.DbSetting keeps
                // whatever value it had before, and construction carries on.
                System.Windows.Forms.MessageBox.Show("Error Reading or Parsing Database Settings.\n" + ex.ToString());
            }
        }

        private void SearchTP()
        {
            string searchType = txtSearch.Text.Trim();
            // Requires an item to be selected in cmbSearchBy; the constructor selects index 0, so
            // this holds after load.
            string selectedOption = cmbSearchBy.SelectedItem.ToString();
            string _char = "";

            switch (selectedOption)
            {
                case "Trade Name":
                    _char = "ClientName LIKE @search";
                    break;
                case "GSTIN":
                    _char = "GSTIN LIKE @search";
                    break;
                case "PAN":
                    _char = "PAN LIKE @search";
                    break;
                case "State":
                    _char = "State LIKE @search";
                    break;
                case "District":
                    _char = "CityDist LIKE @search ";
                    break;
                // Any option not listed leaves _char empty, which clears the filter below so that
                // all taxpayers are listed.
                default:
                    break;
            }

            if (_char.Length > 0)
            {
                // Only a fixed column condition from the switch is joined into the SQL text.
                // Results are ordered by ClientName, the same as the unfiltered query.
                searchSQL = "select TPClientId, ClientName, BranchName from taxpayerinfo WHERE " + _char + " ORDER BY ClientName ASC";
                // An empty search box gives %%, which matches every non-null value in the chosen
                // column.
                searchValue = "%" + searchType + "%";
            }
            else
            {
                searchSQL = "";
                searchValue = "";
            }

            // LoadTPList only appends rows, so the old items are removed first. Clearing drops the
            // selection, and the selection handler ignores that because it needs exactly one
            // selected item.
            listview_Taxpayer.Items.Clear();
            LoadTPList();
        }

        public void LoadTPList()
        {
            MySqlCommand cmd;
            MySqlDataReader dr = null;
            try
            {
                // Opened only when not already open, since calling Open on an open connection
                // throws.
                if (dbCon.State != ConnectionState.Open)
                    dbCon.Open();

                if (searchSQL.Length > 0)
                {
                    cmd = new MySqlCommand(searchSQL, dbCon);
                    cmd.Parameters.AddWithValue("@search", searchValue);
                }
                else
                {
                    cmd = new MySqlCommand("select TPClientId, ClientName, BranchName from taxpayerinfo ORDER BY ClientName ASC", dbCon);
                }

                dr = cmd.ExecuteReader();
                // BeginUpdate and EndUpdate hold back repainting, so the list redraws once after
                // all rows are added.
                listview_Taxpayer.BeginUpdate();
                while (dr.Read())
                {
                    // The first column is TPClientId; the selection handler later converts this
                    // text back into ClientId.
                    ListViewItem item = new ListViewItem(dr["TPClientId"].ToString());
                    item.SubItems.Add(dr["ClientName"].ToString());
                    item.SubItems.Add(dr["BranchName"].ToString());
                    listview_Taxpayer.Items.Add(item);
                }
                listview_Taxpayer.EndUpdate();
                // The reader is closed before a row is selected because selecting fires
                // listview_Taxpayer_SelectedIndexChanged. Its loaders issue more commands on
                // dbCon, and a MySQL connection allows only one open reader at a time.
                dr.Close();

                if (listview_Taxpayer.Items.Count > 0)
                {
                    // Selecting the first row triggers FillTabs for it at once, still inside this
                    // try block with dbCon open. With an empty result nothing is selected, and the
                    // tabs keep their previous contents.
                    listview_Taxpayer.Items[0].Focused = true;
                    listview_Taxpayer.Items[0].Selected = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                // Closing happens again here so the reader and connection are released even when
                // reading or the triggered tab fill throws.
                if (dr != null)
                    dr.Close();

                if (dbCon.State == ConnectionState.Open)
                    dbCon.Close();

            }
        }

        /// <summary>
        /// Stores the picked path and sets bd_DocFileFlag to mark that the proof document was
        /// chosen now rather than loaded. Cancelling the dialog leaves both unchanged.
        /// </summary>
        private void btnBusDetailBrowse_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                txt_bd_DucumentFile.Text = openFileDialog1.FileName;
                bd_DocFileFlag = true;
            }
        }

        #region TaxPayer Business Details
        private void cmb_bd_ConstBuss_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboboxItem item = (ComboboxItem)cmb_bd_ConstBuss.SelectedItem;
        }

        /// <summary>
        /// Rebuilds the district list for the chosen state. The item's Value is converted to a
        /// 16-bit state code and passed to Constants.GetDistrictList. Items are cleared first so
        /// the previous state's districts do not remain, and a null selection leaves the list as it
        /// is.
        /// </summary>
        private void cmb_ppb_state_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboboxItem item = (ComboboxItem)cmb_ppb_state.SelectedItem;
            if (item != null)
            {
                List<string> districtList = Constants.GetDistrictList(Convert.ToInt16(item.Value));
                cmb_ppb_district.Items.Clear();
                cmb_ppb_district.Items.AddRange(districtList.ToArray());
            }
        }

        /// <summary>
        /// Stores the chosen proof-of-premises path and sets PPB_DOCFileFlag; cancelling changes
        /// neither.
        /// </summary>
        private void btn_ppb_proof_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                txt_ppb_proofPPB.Text = openFileDialog1.FileName;
                PPB_DOCFileFlag = true;

            }
        }

        #endregion TaxPayer Business Details

        /// <summary>
        /// Acts only when exactly one row is selected, so the clear in SearchTP and multi-selection
        /// do nothing. A row whose first column is empty is skipped as well.
        /// </summary>
        private void listview_Taxpayer_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listview_Taxpayer.SelectedItems.Count == 1)
            {
                ListViewItem item = listview_Taxpayer.SelectedItems[0];
                if (item.Text.Length > 0)
                {
                    // The text comes from the TPClientId column filled in LoadTPList;
                    // Convert.ToInt32 throws on text that is not a whole number.
                    this.ClientId = Convert.ToInt32(item.Text);
                    FillTabs();
                }
            }
        }

        /// <summary>
        /// Runs the eight tab loaders for the current ClientId one after another, all sharing
        /// dbCon.
        /// </summary>
        private void FillTabs()
        {
            LoadBusinessDetails();
            LoadPramotor();
            LoadAuthSignDetails();
            LoadPriPlacDetails();
            LoadAddPlaceDetails();
            LoadGoods();
            LoadServices();
            LoadBankDetails();
        }

        /// <summary>
        /// Loads the taxpayerinfo row for ClientId into the business-details controls, then
        /// rebuilds the other-registrations grid from otherregdetails. Errors from either query are
        /// shown in a message box, and anything already filled stays on screen.
        /// </summary>
        private void LoadBusinessDetails()
        {
            // Cleared before loading so that a document path coming from the database is not
            // marked as newly chosen.
            bd_DocFileFlag = false;
            DataTable dtRes = new DataTable();
            try
            {
                MySqlDataAdapter adapter = new MySqlDataAdapter(new MySqlCommand("select * from taxpayerinfo where TPClientId=" + this.ClientId.ToString(), dbCon));
                adapter.Fill(dtRes);
                // Fields are filled only when exactly one row matches. With zero or several rows,
                // the controls keep the previous taxpayer's values.
                if (dtRes != null && dtRes.Rows.Count == 1)
                {
                    txt_bd_PAN.Text = ((dtRes.Rows[0]["PAN"].ToString()) != "") ? dtRes.Rows[0]["PAN"].ToString() : "";
                    cmb_bd_ConstBuss.Text = (dtRes.Rows[0]["Constitution"].ToString());
                    txt_bd_TradeName.Text = ((dtRes.Rows[0]["ClientName"].ToString()) != "") ? dtRes.Rows[0]["ClientName"].ToString() : "";
                    txt_bd_BussNamePan.Text = ((dtRes.Rows[0]["LegalNameByPAN"].ToString()) != "") ? dtRes.Rows[0]["LegalNameByPAN"].ToString() : "";
                    txt_bd_BussNameTax.Text = ((dtRes.Rows[0]["LegalNameByTax"].ToString()) != "") ? dtRes.Rows[0]["LegalNameByTax"].ToString() : "";
                    txtUserID.Text = ((dtRes.Rows[0]["GSTPortalUserName"].ToString()) != "") ? dtRes.Rows[0]["GSTPortalUserName"].ToString() : "";
                    txtPassword.Text = ((dtRes.Rows[0]["GSTPortalPassword"].ToString()) != "") ? dtRes.Rows[0]["GSTPortalPassword"].ToString() : "";
                    // The password is masked again and the show-password box unticked each time a
                    // taxpayer is loaded.
                    txtPassword.PasswordChar = '*';
                    chkShowPassword.Checked = false;

                    string state = dtRes.Rows[0]["State"].ToString();
                    if (state.Length > 0)
                    {
                        int stateCode = -1;
                        Constants.StateCodeDict.TryGetValue(state.ToUpper(), out stateCode);

                        // A Select placeholder is inserted at index 0 of the ward list once; the
                        // IndexOf check stops a second copy from being added when another taxpayer
                        // is loaded. validateBusinessDetails treats index 0 as no choice made.
                        if (cmb_bd_wcsNo.Items.IndexOf("Select") < 0)
                            cmb_bd_wcsNo.Items.Insert(0, "Select");
                    }
                    else
                        cmb_bd_state.SelectedText = "";

                    cmb_bd_wcsNo.Text = (dtRes.Rows[0]["WardSectorCircle"].ToString());

                    txt_bd_DucumentFile.Text = ((dtRes.Rows[0]["BusDetailsProofDocument"].ToString()) != "") ? dtRes.Rows[0]["BusDetailsProofDocument"].ToString() : "";
                }
                // The first table is disposed and replaced by a new one for the second query. The
                // finally block disposes whichever table dtRes holds last.
                dtRes.Dispose();

                // The grid is emptied first so rows from the previous taxpayer disappear even when
                // the new one has fewer registrations.
                sprOtherRegDetails_Sheet1.RowCount = 0;

                MySqlDataAdapter adpter = new MySqlDataAdapter(new MySqlCommand("select ID,RegType,RegNo,RegDate from otherregdetails where TPClientId=" + this.ClientId.ToString(), dbCon));
                dtRes = new DataTable();
                adpter.Fill(dtRes);
                for (int i = 0; i < dtRes.Rows.Count; i++)
                {
                    // After the reset to zero rows this test holds on every pass, so the grid
                    // grows by one row per record; three records end with RowCount 3.
                    if (i >= sprOtherRegDetails_Sheet1.RowCount)
                        sprOtherRegDetails_Sheet1.RowCount += 1;
                    sprOtherRegDetails_Sheet1.Cells[i, 0].Text = dtRes.Rows[i]["ID"].ToString();
                    sprOtherRegDetails_Sheet1.Cells[i, 1].Value = (dtRes.Rows[i]["RegType"].ToString());
                    sprOtherRegDetails_Sheet1.Cells[i, 2].Text = dtRes.Rows[i]["RegNo"].ToString();
                    // RegDate is cast straight to DateTime, so a NULL value throws
                    // InvalidCastException. The catch reports it, and the rows after it are not
                    // filled.
                    DateTime dt = (DateTime)dtRes.Rows[i]["RegDate"];
                    // Shown as a two-digit day, two-digit month and four-digit year joined by
                    // hyphens.
                    sprOtherRegDetails_Sheet1.Cells[i, 3].Text = dt.ToString("dd-MM-yyyy");
                }


                // A taxpayer with no other registrations still gets one empty row, so the user has
                // a place to start typing.
                if (sprOtherRegDetails_Sheet1.RowCount <= 0)
                    sprOtherRegDetails_Sheet1.RowCount += 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                if (dtRes != null)
                    dtRes.Dispose();
            }
        }

        /// <summary>
        /// When the Advance event reports forward movement (AdvanceNext), one row is appended so
        /// entry can continue into a new row.
        /// </summary>
        private void sprOtherRegDetails_Advance(object sender, AdvanceEventArgs e)
        {
            if (e.AdvanceNext)
                sprOtherRegDetails_Sheet1.RowCount = sprOtherRegDetails_Sheet1.RowCount + 1;
        }

        /// <summary>
        /// Saves the business row first and the other-registration rows second, then shows the
        /// confirmation. The message appears once both calls return, without checking any result.
        /// The password is masked again afterwards.
        /// </summary>
        private void btn_bd_SaveContinue_Click(object sender, EventArgs e)
        {
            SaveBusinessDetails();
            saveOtherRegiDetails();
            MessageBox.Show(this, "Business Details Updated", "GalreRen GST Registration");
            txtPassword.PasswordChar = '*';
            chkShowPassword.Checked = false;
        }
        /// <summary>
        /// Saves only the other-registrations grid, with no business-details save and no message.
        /// </summary>
        private void btnSaveOtherRegi_Click(object sender, EventArgs e)
        {
            saveOtherRegiDetails();
        }

        /// <summary>
        /// Checks the business-details inputs in a fixed order and stops at the first gap. At that
        /// point it shows a message, moves focus to the control to fix and returns false. It
        /// returns true only when every check passes. IsNullOrEmpty is used, so text made only of
        /// spaces counts as filled.
        /// </summary>
        private bool validateBusinessDetails()
        {
            if (string.IsNullOrEmpty(txt_bd_PAN.Text))
            {
                MessageBox.Show("Enter PAN Number", "GalreRen GST Registration");
                txt_bd_PAN.Focus();
                return false;
            }
            if (string.IsNullOrEmpty(txt_bd_BussNamePan.Text))
            {
                MessageBox.Show("Enter Legal Name of Business (as per PAN)", "GalreRen GST Registration");
                txt_bd_BussNamePan.Focus();
                return false;
            }
            if (string.IsNullOrEmpty(txt_bd_BussNameTax.Text))
            {
                MessageBox.Show("Enter Legal Name of Business (as per current tax Act)", "GalreRen GST Registration");
                txt_bd_BussNameTax.Focus();
                return false;
            }
            if (string.IsNullOrEmpty(txt_bd_TradeName.Text))
            {
                MessageBox.Show("Enter Legal Name of Business (as per current tax Act)", "GalreRen GST Registration");
                txt_bd_TradeName.Focus();
                return false;
            }
            // A combo box counts as unset when its SelectedItem is null.
            if (cmb_bd_ConstBuss.SelectedItem == null)
            {
                MessageBox.Show("Select Constitution of Business", "GalreRen GST Registration");
                cmb_bd_ConstBuss.Focus();
                return false;
            }
            if (cmb_bd_state.SelectedItem == null)
            {
                MessageBox.Show("Select State", "GalreRen GST Registration");
                cmb_bd_state.Focus();
                return false;
            }
            // Index 0 is the Select placeholder that LoadBusinessDetails inserts. Only that index
            // is rejected here, so an index of -1 passes this test.
            if (cmb_bd_wcsNo.SelectedIndex == 0)
            {
                MessageBox.Show("Select Ward/Circle/Sector Number", "GalreRen GST Registration");
                cmb_bd_wcsNo.Focus();
                return false;
            }
            if (string.IsNullOrEmpty(txtUserID.Text))
            {
                MessageBox.Show("Enter GST Portal User ID ", "GalreRen GST Registration");
                txtUserID.Focus();
                return false;
            }
            if (string.IsNullOrEmpty(txtPassword.Text))
            {
                MessageBox.Show("Enter GST Portal Password ", "GalreRen GST Registration");
                txtPassword.Focus();
                return false;
            }
            // Only checks that the text box holds a path; whether the file exists is not tested
            // here.
            if (string.IsNullOrEmpty(txt_bd_DucumentFile.Text))
            {
                MessageBox.Show("Upload Proof of Constitution of business", "GalreRen GST Registration");
                btn_bd_DoumentFile.Focus();
                return false;
            }
            return true;
        }
    }
}
