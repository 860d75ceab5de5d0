namespace QuadeRex
{
    public partial class frmTaxPayerIndex
    {
        /// <summary>
        /// Head of the form's layout: creates every control, lays out the list panel and the
        /// Business Details tab, then hands on to InitializeComponentPart2..Part5 in turn.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            FarPoint.Win.Spread.CellType.TextCellType textCellType1 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.ComboBoxCellType comboBoxCellType1 = new FarPoint.Win.Spread.CellType.ComboBoxCellType();
            FarPoint.Win.Spread.CellType.MaskCellType maskCellType1 = new FarPoint.Win.Spread.CellType.MaskCellType();
            this.label1 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tpBusDetails = new System.Windows.Forms.TabPage();
            this.tpAuthSignatory = new System.Windows.Forms.TabPage();
            this.tpPricPlaceBusiness = new System.Windows.Forms.TabPage();
            this.tpAddPlaceBusiness = new System.Windows.Forms.TabPage();
            this.tpGoodsServices = new System.Windows.Forms.TabPage();
            this.listview_Taxpayer = new System.Windows.Forms.ListView();
            this.sprOtherRegiDetails = new FarPoint.Win.Spread.FpSpread();
            this.btn_bd_SaveContinue = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.label91 = new System.Windows.Forms.Label();
            this.label92 = new System.Windows.Forms.Label();
            this.cmb_ppb_district = new System.Windows.Forms.ComboBox();
            this.cmb_ppb_state = new System.Windows.Forms.ComboBox();
            this.label93 = new System.Windows.Forms.Label();
            this.txt_ppb_PINCode = new System.Windows.Forms.TextBox();
            this.label94 = new System.Windows.Forms.Label();
            this.label95 = new System.Windows.Forms.Label();
            this.txt_ppb_Street = new System.Windows.Forms.TextBox();
            this.txt_ppb_LocalityVillage = new System.Windows.Forms.TextBox();
            this.label96 = new System.Windows.Forms.Label();
            this.label97 = new System.Windows.Forms.Label();
            this.txt_ppb_BuildFlatNo = new System.Windows.Forms.TextBox();
            this.label98 = new System.Windows.Forms.Label();
            this.txt_ppb_PremiseName = new System.Windows.Forms.TextBox();
            this.txt_ppb_FloorNo = new System.Windows.Forms.TextBox();
            this.label99 = new System.Windows.Forms.Label();
            this.label100 = new System.Windows.Forms.Label();
            this.txt_ppb_Longitude = new System.Windows.Forms.TextBox();
            this.txt_ppb_Latitude = new System.Windows.Forms.TextBox();
            this.label101 = new System.Windows.Forms.Label();
            this.label102 = new System.Windows.Forms.Label();
            this.txt_ppb_OfficeEmail = new System.Windows.Forms.TextBox();
            this.label104 = new System.Windows.Forms.Label();
            this.txt_ppb_Telephone = new System.Windows.Forms.TextBox();
            this.txt_ppb_Mobile = new System.Windows.Forms.TextBox();
            this.label105 = new System.Windows.Forms.Label();
            this.label106 = new System.Windows.Forms.Label();
            this.txt_ppb_FaxNo = new System.Windows.Forms.TextBox();
            this.label107 = new System.Windows.Forms.Label();
            this.label108 = new System.Windows.Forms.Label();
            this.cmb_ppb_NatPosPremises = new System.Windows.Forms.ComboBox();
            this.label110 = new System.Windows.Forms.Label();
            this.cmb_ppb_ProofPPB = new System.Windows.Forms.ComboBox();
            this.label111 = new System.Windows.Forms.Label();
            this.label112 = new System.Windows.Forms.Label();
            this.label114 = new System.Windows.Forms.Label();
            this.txt_ppb_proofPPB = new System.Windows.Forms.TextBox();
            this.btn_ppb_proofPPB = new System.Windows.Forms.Button();
            this.label115 = new System.Windows.Forms.Label();
            this.chk_ppb_fmf = new System.Windows.Forms.CheckBox();
            this.chk_ppb_ese = new System.Windows.Forms.CheckBox();
            this.chk_ppb_bwh = new System.Windows.Forms.CheckBox();
            this.chk_ppb_oso = new System.Windows.Forms.CheckBox();
            this.chk_ppb_lbu = new System.Windows.Forms.CheckBox();
            this.chk_ppb_isd = new System.Windows.Forms.CheckBox();
            this.chk_ppb_whd = new System.Windows.Forms.CheckBox();
            this.chk_ppb_wco = new System.Windows.Forms.CheckBox();
            this.chk_ppb_wbu = new System.Windows.Forms.CheckBox();
            this.chk_ppb_sre = new System.Windows.Forms.CheckBox();
            this.chk_ppb_spr = new System.Windows.Forms.CheckBox();
            this.chk_ppb_sez = new System.Windows.Forms.CheckBox();
            this.chk_ppb_rbu = new System.Windows.Forms.CheckBox();
            this.btn_ppb_SaveContinue = new System.Windows.Forms.Button();
            this.label116 = new System.Windows.Forms.Label();
            this.tpPromoters = new System.Windows.Forms.TabPage();
            this.btn_pd_SaveContinue = new System.Windows.Forms.Button();
            this.rad_apb_whd = new System.Windows.Forms.CheckBox();
            this.rad_apb_wco = new System.Windows.Forms.CheckBox();
            this.rad_apb_wbu = new System.Windows.Forms.CheckBox();
            this.rad_apb_sre = new System.Windows.Forms.CheckBox();
            this.rad_apb_spr = new System.Windows.Forms.CheckBox();
            this.rad_apb_sez = new System.Windows.Forms.CheckBox();
            this.rad_apb_rbu = new System.Windows.Forms.CheckBox();
            this.rad_apb_oso = new System.Windows.Forms.CheckBox();
            this.rad_apb_lbu = new System.Windows.Forms.CheckBox();
            this.rad_apb_isd = new System.Windows.Forms.CheckBox();
            this.rad_apb_fmf = new System.Windows.Forms.CheckBox();
            this.rad_apb_ese = new System.Windows.Forms.CheckBox();
            this.rad_apb_bwh = new System.Windows.Forms.CheckBox();
            this.label164 = new System.Windows.Forms.Label();
            this.rad_apb_oth = new System.Windows.Forms.CheckBox();
            this.btn_apb_SaveContinue = new System.Windows.Forms.Button();
            this.label54 = new System.Windows.Forms.Label();
            this.btn_asig_SaveContinue = new System.Windows.Forms.Button();
            this.TPClientId = new System.Windows.Forms.ColumnHeader();
            this.ClientName = new System.Windows.Forms.ColumnHeader();
            this.BranchName = new System.Windows.Forms.ColumnHeader();
            this.sprOtherRegDet = new FarPoint.Win.Spread.FpSpread();
            this.DummyText = new System.Windows.Forms.Label();
            this.chk_ppb_oth = new System.Windows.Forms.CheckBox();
            this.label16 = new System.Windows.Forms.Label();
            this.chk_ppb_HaveAddPB = new System.Windows.Forms.CheckBox();
            this.label17 = new System.Windows.Forms.Label();
            this.fpSpreadAddPlaceBus = new FarPoint.Win.Spread.FpSpread();
            this.fpSpreadAddPlaceBus_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.mnuDelete = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.delteRowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmb_bd_wcsNo = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txt_bd_wcs = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cmb_bd_ConstBuss = new System.Windows.Forms.ComboBox();
            this.txt_bd_BussNamePan = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.txt_bd_TradeName = new System.Windows.Forms.TextBox();
            this.txt_bd_BussNameTax = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.sprOtherRegDetails = new FarPoint.Win.Spread.FpSpread();
            this.sprOtherRegDetails_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.label11 = new System.Windows.Forms.Label();
            this.txt_bd_DucumentFile = new System.Windows.Forms.TextBox();
            this.btn_bd_DoumentFile = new System.Windows.Forms.Button();
            this.label14 = new System.Windows.Forms.Label();
            this.cmb_bd_proofConsBusiness = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.groupBox12 = new System.Windows.Forms.GroupBox();
            this.fpSpread_pd_Directors = new FarPoint.Win.Spread.FpSpread();
            this.fpSpread_pd_Directors_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.label19 = new System.Windows.Forms.Label();
            this.groupBox18 = new System.Windows.Forms.GroupBox();
            this.label103 = new System.Windows.Forms.Label();
            this.Grp_PPBNatureBusinessActivity = new System.Windows.Forms.GroupBox();
            this.grp_APBNatureofBusinessActivity = new System.Windows.Forms.GroupBox();
            this.groupBox29 = new System.Windows.Forms.GroupBox();
            this.btnSaveBankDetails = new System.Windows.Forms.Button();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.label30 = new System.Windows.Forms.Label();
            this.txt_ver_desi = new System.Windows.Forms.TextBox();
            this.label31 = new System.Windows.Forms.Label();
            this.txt_ver_Place = new System.Windows.Forms.TextBox();
            this.label32 = new System.Windows.Forms.Label();
            this.cmb_ver_asig = new System.Windows.Forms.ComboBox();
            this.label33 = new System.Windows.Forms.Label();
            this.chkVer = new System.Windows.Forms.CheckBox();
            this.btnAddTaxPayer = new System.Windows.Forms.Button();
            this.cmb_bd_state = new System.Windows.Forms.ComboBox();
            this.cmb_Goods = new System.Windows.Forms.ComboBox();
            this.btn_Add = new System.Windows.Forms.Button();
            this.spr_Goods = new FarPoint.Win.Spread.FpSpread();
            this.spr_Goods_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.cmb_Services = new System.Windows.Forms.ComboBox();
            this.btn_AddServices = new System.Windows.Forms.Button();
            this.spr_Services = new FarPoint.Win.Spread.FpSpread();
            this.spr_Services_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.spr_BankDetailsList = new FarPoint.Win.Spread.FpSpread();
            this.spr_BankDetailsList_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.txtUserID = new System.Windows.Forms.TextBox();
            this.TabRegistration = new System.Windows.Forms.TabControl();
            this.label29 = new System.Windows.Forms.Label();
            this.btnSearch = new System.Windows.Forms.Button();
            this.txtSearch = new System.Windows.Forms.TextBox();
            this.cmbSearchBy = new System.Windows.Forms.ComboBox();
            this.fpSpread_asig_Details = new FarPoint.Win.Spread.FpSpread();
            this.fpSpread_asig_Details_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.btn_AddPlacesCancel = new System.Windows.Forms.Button();
            this.btn_AddPlacesOk = new System.Windows.Forms.Button();
            this.btn_AddPlacesClear = new System.Windows.Forms.Button();
            this.label20 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.chkShowPassword = new System.Windows.Forms.CheckBox();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label18 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.label39 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.label41 = new System.Windows.Forms.Label();
            this.label40 = new System.Windows.Forms.Label();
            this.ChkNewUShowNewPass = new System.Windows.Forms.CheckBox();
            this.ChkNewUShowPass = new System.Windows.Forms.CheckBox();
            this.txt_NewUserProId = new System.Windows.Forms.TextBox();
            this.txt_NewUserPass = new System.Windows.Forms.TextBox();
            this.txt_NewUserMobile = new System.Windows.Forms.TextBox();
            this.txt_NewUserEmail = new System.Windows.Forms.TextBox();
            this.txt_NewUserCommser = new System.Windows.Forms.TextBox();
            this.txt_NewUserReconfPass = new System.Windows.Forms.TextBox();
            this.txt_NewUserMother = new System.Windows.Forms.TextBox();
            this.txt_NewUserNewPass = new System.Windows.Forms.TextBox();
            this.txt_NewUserName = new System.Windows.Forms.TextBox();
            this.txt_NewUserPMobile = new System.Windows.Forms.TextBox();
            this.txt_NewUserEmp = new System.Windows.Forms.TextBox();
            this.btn_UploadNewUser = new System.Windows.Forms.Button();
            this.msk_DOB = new System.Windows.Forms.MaskedTextBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.btnImportTaxPayer = new System.Windows.Forms.Button();
            this.contextMenuStripForTaxPayerIndex = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemDeleteTaxPayer = new System.Windows.Forms.ToolStripMenuItem();
            this.btn_Search = new System.Windows.Forms.Button();
            this.txt_SearchGS = new System.Windows.Forms.TextBox();
            this.sprSearchGS = new FarPoint.Win.Spread.FpSpread();
            this.sprSearchGS_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.contextMenuStripAdd = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addGoodsServicesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.label42 = new System.Windows.Forms.Label();
            this.chkSearchMaximise = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.addGoodsAndServicesSheetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.pnlRight = new System.Windows.Forms.Panel();
            this.pnlLeft = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.label43 = new System.Windows.Forms.Label();
            this.label46 = new System.Windows.Forms.Label();
            this.label45 = new System.Windows.Forms.Label();
            this.label44 = new System.Windows.Forms.Label();
            this.btnUpload = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.chkFillGS = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.lblemSigner = new System.Windows.Forms.LinkLabel();
            this.txt_bd_PAN = new System.Windows.Forms.MaskedTextBox();
            this.lblMessage = new System.Windows.Forms.Label();
            this.btnTaxpayer = new System.Windows.Forms.Button();
            this.btnGstpractioner = new System.Windows.Forms.Button();
            this.label24 = new System.Windows.Forms.Label();
            this.cboTaxpayer = new System.Windows.Forms.ComboBox();
            this.lnklblWeb = new System.Windows.Forms.LinkLabel();
            this.lnkCBEC = new System.Windows.Forms.LinkLabel();
            this.lblFirstTime = new System.Windows.Forms.LinkLabel();
            this.lblHSNlist = new System.Windows.Forms.LinkLabel();
            this.panel2.SuspendLayout();
            this.tpBusDetails.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sprOtherRegDetails)).BeginInit();
            this.mnuDelete.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sprOtherRegDetails_Sheet1)).BeginInit();
            this.tpAuthSignatory.SuspendLayout();
            this.groupBox18.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fpSpread_asig_Details)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fpSpread_asig_Details_Sheet1)).BeginInit();
            this.tpPricPlaceBusiness.SuspendLayout();
            this.panel5.SuspendLayout();
            this.Grp_PPBNatureBusinessActivity.SuspendLayout();
            this.tpAddPlaceBusiness.SuspendLayout();
            this.groupBox29.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fpSpreadAddPlaceBus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fpSpreadAddPlaceBus_Sheet1)).BeginInit();
            this.grp_APBNatureofBusinessActivity.SuspendLayout();
            this.tpGoodsServices.SuspendLayout();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spr_BankDetailsList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spr_BankDetailsList_Sheet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprSearchGS)).BeginInit();
            this.contextMenuStripAdd.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sprSearchGS_Sheet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spr_Goods)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spr_Goods_Sheet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spr_Services)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spr_Services_Sheet1)).BeginInit();
            this.TabRegistration.SuspendLayout();
            this.tpPromoters.SuspendLayout();
            this.groupBox12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fpSpread_pd_Directors)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fpSpread_pd_Directors_Sheet1)).BeginInit();
            this.tabPage1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.contextMenuStripForTaxPayerIndex.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.pnlRight.SuspendLayout();
            this.pnlLeft.SuspendLayout();
            this.panel7.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(12, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(130, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "List of Taxpayers";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.AliceBlue;
            this.panel2.Controls.Add(this.label29);
            this.panel2.Controls.Add(this.cmbSearchBy);
            this.panel2.Controls.Add(this.txtSearch);
            this.panel2.Controls.Add(this.btnSearch);
            this.panel2.Controls.Add(this.btnAddTaxPayer);
            this.panel2.Controls.Add(this.btnImportTaxPayer);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 675);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(395, 98);
            this.panel2.TabIndex = 3;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label29.Location = new System.Drawing.Point(9, 12);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(70, 18);
            this.label29.TabIndex = 0;
            this.label29.Text = "Search By";
            // 
            // cmbSearchBy
            // 
            this.cmbSearchBy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSearchBy.FormattingEnabled = true;
            this.cmbSearchBy.Items.AddRange(new object[] {
            "Show All",
            "Trade Name",
            "GSTIN",
            "PAN",
            "State",
            "District"});
            this.cmbSearchBy.Location = new System.Drawing.Point(85, 9);
            this.cmbSearchBy.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cmbSearchBy.Name = "cmbSearchBy";
            this.cmbSearchBy.Size = new System.Drawing.Size(110, 24);
            this.cmbSearchBy.TabIndex = 1;
            this.cmbSearchBy.SelectedIndexChanged += new System.EventHandler(this.cmbSearchBy_SelectedIndexChanged);
            // 
            // txtSearch
            // 
            this.txtSearch.Location = new System.Drawing.Point(201, 9);
            this.txtSearch.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(115, 22);
            this.txtSearch.TabIndex = 2;
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(322, 7);
            this.btnSearch.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(64, 27);
            this.btnSearch.TabIndex = 3;
            this.btnSearch.Text = "Search";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnAddTaxPayer
            // 
            this.btnAddTaxPayer.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAddTaxPayer.Location = new System.Drawing.Point(12, 50);
            this.btnAddTaxPayer.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnAddTaxPayer.Name = "btnAddTaxPayer";
            this.btnAddTaxPayer.Size = new System.Drawing.Size(175, 35);
            this.btnAddTaxPayer.TabIndex = 4;
            this.btnAddTaxPayer.Text = "&Add New Taxpayer";
            this.btnAddTaxPayer.UseVisualStyleBackColor = true;
            this.btnAddTaxPayer.Click += new System.EventHandler(this.btnAddTaxPayer_Click);
            // 
            // btnImportTaxPayer
            // 
            this.btnImportTaxPayer.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnImportTaxPayer.Location = new System.Drawing.Point(201, 50);
            this.btnImportTaxPayer.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnImportTaxPayer.Name = "btnImportTaxPayer";
            this.btnImportTaxPayer.Size = new System.Drawing.Size(185, 35);
            this.btnImportTaxPayer.TabIndex = 5;
            this.btnImportTaxPayer.Text = "&Import Taxpayers";
            this.btnImportTaxPayer.UseVisualStyleBackColor = true;
            this.btnImportTaxPayer.Click += new System.EventHandler(this.btnImportTaxPayer_Click);
            // 
            // tpBusDetails
            // 
            this.tpBusDetails.AutoScroll = true;
            this.tpBusDetails.Controls.Add(this.panel4);
            this.tpBusDetails.Location = new System.Drawing.Point(4, 54);
            this.tpBusDetails.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tpBusDetails.Name = "tpBusDetails";
            this.tpBusDetails.Size = new System.Drawing.Size(1122, 715);
            this.tpBusDetails.TabIndex = 0;
            this.tpBusDetails.Text = "Business Details";
            this.tpBusDetails.UseVisualStyleBackColor = true;
            // 
            // panel4
            // 
            this.panel4.AutoScroll = true;
            this.panel4.BackColor = System.Drawing.Color.AliceBlue;
            this.panel4.Controls.Add(this.label3);
            this.panel4.Controls.Add(this.label4);
            this.panel4.Controls.Add(this.txt_bd_PAN);
            this.panel4.Controls.Add(this.txt_bd_BussNamePan);
            this.panel4.Controls.Add(this.label5);
            this.panel4.Controls.Add(this.txt_bd_BussNameTax);
            this.panel4.Controls.Add(this.label6);
            this.panel4.Controls.Add(this.txt_bd_TradeName);
            this.panel4.Controls.Add(this.label7);
            this.panel4.Controls.Add(this.cmb_bd_ConstBuss);
            this.panel4.Controls.Add(this.label8);
            this.panel4.Controls.Add(this.cmb_bd_state);
            this.panel4.Controls.Add(this.label9);
            this.panel4.Controls.Add(this.cmb_bd_wcsNo);
            this.panel4.Controls.Add(this.label20);
            this.panel4.Controls.Add(this.txtUserID);
            this.panel4.Controls.Add(this.label21);
            this.panel4.Controls.Add(this.txtPassword);
            this.panel4.Controls.Add(this.chkShowPassword);
            this.panel4.Controls.Add(this.label10);
            this.panel4.Controls.Add(this.sprOtherRegDetails);
            this.panel4.Controls.Add(this.label11);
            this.panel4.Controls.Add(this.label12);
            this.panel4.Controls.Add(this.cmb_bd_proofConsBusiness);
            this.panel4.Controls.Add(this.label13);
            this.panel4.Controls.Add(this.txt_bd_DucumentFile);
            this.panel4.Controls.Add(this.btn_bd_DoumentFile);
            this.panel4.Controls.Add(this.label14);
            this.panel4.Controls.Add(this.btn_bd_SaveContinue);
            this.panel4.Controls.Add(this.btnUpload);
            this.panel4.Controls.Add(this.label24);
            this.panel4.Controls.Add(this.btnTaxpayer);
            this.panel4.Controls.Add(this.btnGstpractioner);
            this.panel4.Controls.Add(this.lnklblWeb);
            this.panel4.Controls.Add(this.lnkCBEC);
            this.panel4.Controls.Add(this.lblFirstTime);
            this.panel4.Controls.Add(this.lblHSNlist);
            this.panel4.Controls.Add(this.lblemSigner);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(1122, 715);
            this.panel4.TabIndex = 0;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(21, 10);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(128, 18);
            this.label3.TabIndex = 0;
            this.label3.Text = "Business Details";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F);
            this.label4.Location = new System.Drawing.Point(21, 40);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(51, 20);
            this.label4.TabIndex = 1;
            this.label4.Text = "PAN *";
            // 
            // txt_bd_PAN
            // 
            this.txt_bd_PAN.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F);
            this.txt_bd_PAN.Location = new System.Drawing.Point(24, 63);
            this.txt_bd_PAN.Mask = ">LLLLL0000L";
            this.txt_bd_PAN.Name = "txt_bd_PAN";
            this.txt_bd_PAN.Size = new System.Drawing.Size(233, 27);
            this.txt_bd_PAN.TabIndex = 2;
            this.txt_bd_PAN.TextMaskFormat = System.Windows.Forms.MaskFormat.ExcludePromptAndLiterals;
            // 
            // txt_bd_BussNamePan
            // 
            this.txt_bd_BussNamePan.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F);
            this.txt_bd_BussNamePan.Location = new System.Drawing.Point(316, 63);
            this.txt_bd_BussNamePan.Name = "txt_bd_BussNamePan";
            this.txt_bd_BussNamePan.Size = new System.Drawing.Size(340, 27);
            this.txt_bd_BussNamePan.TabIndex = 4;
            this.txt_bd_BussNamePan.Leave += new System.EventHandler(this.txt_bd_BussNamePan_Leave);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F);
            this.label5.Location = new System.Drawing.Point(313, 40);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(300, 20);
            this.label5.TabIndex = 3;
            this.label5.Text = "Legal Name of Business (as per PAN) *";
            // 
            // txt_bd_BussNameTax
            // 
            this.txt_bd_BussNameTax.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F);
            this.txt_bd_BussNameTax.Location = new System.Drawing.Point(691, 63);
            this.txt_bd_BussNameTax.Name = "txt_bd_BussNameTax";
            this.txt_bd_BussNameTax.Size = new System.Drawing.Size(340, 27);
            this.txt_bd_BussNameTax.TabIndex = 6;
            this.txt_bd_BussNameTax.Leave += new System.EventHandler(this.txt_bd_BussNameTax_Leave);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F);
            this.label6.Location = new System.Drawing.Point(688, 40);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(390, 20);
            this.label6.TabIndex = 5;
            this.label6.Text = "Legal Name of Business (as per current tax Act) *";
            // 
            // txt_bd_TradeName
            // 
            this.txt_bd_TradeName.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F);
            this.txt_bd_TradeName.Location = new System.Drawing.Point(24, 123);
            this.txt_bd_TradeName.Name = "txt_bd_TradeName";
            this.txt_bd_TradeName.Size = new System.Drawing.Size(340, 27);
            this.txt_bd_TradeName.TabIndex = 8;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F);
            this.label7.Location = new System.Drawing.Point(21, 100);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(108, 20);
            this.label7.TabIndex = 7;
            this.label7.Text = "Trade Name *";
            // 
            // cmb_bd_ConstBuss
            // 
            this.cmb_bd_ConstBuss.DisplayMember = "Text";
            this.cmb_bd_ConstBuss.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_bd_ConstBuss.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F);
            this.cmb_bd_ConstBuss.FormattingEnabled = true;
            this.cmb_bd_ConstBuss.Location = new System.Drawing.Point(391, 123);
            this.cmb_bd_ConstBuss.Name = "cmb_bd_ConstBuss";
            this.cmb_bd_ConstBuss.Size = new System.Drawing.Size(340, 28);
            this.cmb_bd_ConstBuss.TabIndex = 10;
            this.cmb_bd_ConstBuss.ValueMember = "Value";
            this.cmb_bd_ConstBuss.SelectedIndexChanged += new System.EventHandler(this.cmb_bd_ConstBuss_SelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F);
            this.label8.Location = new System.Drawing.Point(388, 100);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(215, 20);
            this.label8.TabIndex = 9;
            this.label8.Text = "Constitution of Business *";
            // 
            // cmb_bd_state
            // 
            this.cmb_bd_state.DisplayMember = "Text";
            this.cmb_bd_state.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_bd_state.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F);
            this.cmb_bd_state.FormattingEnabled = true;
            this.cmb_bd_state.Location = new System.Drawing.Point(24, 183);
            this.cmb_bd_state.Name = "cmb_bd_state";
            this.cmb_bd_state.Size = new System.Drawing.Size(340, 28);
            this.cmb_bd_state.TabIndex = 12;
            this.cmb_bd_state.ValueMember = "Value";
            this.cmb_bd_state.SelectedIndexChanged += new System.EventHandler(this.cmb_bd_state_SelectedIndexChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F);
            this.label9.Location = new System.Drawing.Point(21, 160);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(59, 20);
            this.label9.TabIndex = 11;
            this.label9.Text = "State *";
            // 
            // cmb_bd_wcsNo
            // 
            this.cmb_bd_wcsNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F);
            this.cmb_bd_wcsNo.FormattingEnabled = true;
            this.cmb_bd_wcsNo.Location = new System.Drawing.Point(391, 183);
            this.cmb_bd_wcsNo.Name = "cmb_bd_wcsNo";
            this.cmb_bd_wcsNo.Size = new System.Drawing.Size(340, 28);
            this.cmb_bd_wcsNo.TabIndex = 14;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F);
            this.label10.Location = new System.Drawing.Point(388, 160);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(234, 20);
            this.label10.TabIndex = 13;
            this.label10.Text = "Ward / Circle / Sector No. *";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F);
            this.label20.Location = new System.Drawing.Point(21, 220);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(175, 20);
            this.label20.TabIndex = 15;
            this.label20.Text = "GST Portal User ID *";
            // 
            // txtUserID
            // 
            this.txtUserID.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F);
            this.txtUserID.Location = new System.Drawing.Point(24, 243);
            this.txtUserID.Name = "txtUserID";
            this.txtUserID.Size = new System.Drawing.Size(340, 27);
            this.txtUserID.TabIndex = 16;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F);
            this.label21.Location = new System.Drawing.Point(388, 220);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(200, 20);
            this.label21.TabIndex = 17;
            this.label21.Text = "GST Portal Password *";
            // 
            // txtPassword
            // 
            this.txtPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F);
            this.txtPassword.Location = new System.Drawing.Point(391, 243);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(260, 27);
            this.txtPassword.TabIndex = 18;
            // 
            // chkShowPassword
            // 
            this.chkShowPassword.AutoSize = true;
            this.chkShowPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F);
            this.chkShowPassword.Location = new System.Drawing.Point(659, 245);
            this.chkShowPassword.Name = "chkShowPassword";
            this.chkShowPassword.Size = new System.Drawing.Size(72, 24);
            this.chkShowPassword.TabIndex = 19;
            this.chkShowPassword.Text = "Show";
            this.chkShowPassword.UseVisualStyleBackColor = true;
            this.chkShowPassword.CheckedChanged += new System.EventHandler(this.chkShowPassword_CheckedChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.label11.Location = new System.Drawing.Point(21, 285);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(350, 18);
            this.label11.TabIndex = 20;
            this.label11.Text = "Other Existing Registrations (if applicable)";
            // 
            // sprOtherRegDetails
            // 
            this.sprOtherRegDetails.AccessibleDescription = "sprOtherRegDetails, Sheet1, Row 0, Column 0, ";
            this.sprOtherRegDetails.BackColor = System.Drawing.Color.Transparent;
            this.sprOtherRegDetails.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.sprOtherRegDetails.ContextMenuStrip = this.mnuDelete;
            this.sprOtherRegDetails.EditModeReplace = true;
            this.sprOtherRegDetails.Font = new System.Drawing.Font("Arial", 10.2F);
            this.sprOtherRegDetails.Location = new System.Drawing.Point(24, 308);
            this.sprOtherRegDetails.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.sprOtherRegDetails.Name = "sprOtherRegDetails";
            this.sprOtherRegDetails.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.sprOtherRegDetails_Sheet1});
            this.sprOtherRegDetails.Size = new System.Drawing.Size(1007, 150);
            this.sprOtherRegDetails.TabIndex = 21;
            this.sprOtherRegDetails.VisualStyles = FarPoint.Win.VisualStyles.Off;
            this.sprOtherRegDetails.Advance += new FarPoint.Win.Spread.AdvanceEventHandler(this.sprOtherRegDetails_Advance);
            this.sprOtherRegDetails.MouseDown += new System.Windows.Forms.MouseEventHandler(this.sprOtherRegDetails_MouseDown);
            // 
            // mnuDelete
            // 
            this.mnuDelete.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.mnuDelete.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.delteRowToolStripMenuItem});
            this.mnuDelete.Name = "mnuDelete";
            this.mnuDelete.Size = new System.Drawing.Size(147, 28);
            // 
            // delteRowToolStripMenuItem
            // 
            this.delteRowToolStripMenuItem.Name = "delteRowToolStripMenuItem";
            this.delteRowToolStripMenuItem.Size = new System.Drawing.Size(146, 24);
            this.delteRowToolStripMenuItem.Text = "Delete Row";
            this.delteRowToolStripMenuItem.Click += new System.EventHandler(this.delteRowToolStripMenuItem_Click);
            // 
            // sprOtherRegDetails_Sheet1
            // 
            this.sprOtherRegDetails_Sheet1.Reset();
            this.sprOtherRegDetails_Sheet1.SheetName = "Sheet1";
            // Formulas and custom names must be loaded with R1C1 reference style
            this.sprOtherRegDetails_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.sprOtherRegDetails_Sheet1.ColumnCount = 4;
            this.sprOtherRegDetails_Sheet1.RowCount = 1;
            this.sprOtherRegDetails_Sheet1.ColumnHeader.Cells.Get(0, 0).Value = "ID";
            this.sprOtherRegDetails_Sheet1.ColumnHeader.Cells.Get(0, 1).Value = "Type of Registration";
            this.sprOtherRegDetails_Sheet1.ColumnHeader.Cells.Get(0, 2).Value = "Registration No.";
            this.sprOtherRegDetails_Sheet1.ColumnHeader.Cells.Get(0, 3).Value = "Date of Registration";
            this.sprOtherRegDetails_Sheet1.Columns.Get(0).Label = "ID";
            this.sprOtherRegDetails_Sheet1.Columns.Get(0).Visible = false;
            comboBoxCellType1.ButtonAlign = FarPoint.Win.ButtonAlign.Right;
            comboBoxCellType1.EditorValue = FarPoint.Win.Spread.CellType.EditorValue.ItemData;
            comboBoxCellType1.ItemData = new string[] {
        "svat",
        "cst",
        "et",
        "ent",
        "hlt",
        "ce",
        "svtax",
        "cin",
        "llp",
        "iec",
        "mnt",
        "oth"};
            comboBoxCellType1.Items = new string[] {
        "TIN under Value Added Tax",
        "Central Sales Tax Registration Number",
        "Entry Tax Registration Number",
        "Entertainment Tax Registration Number",
        "Hotel and Luxury Tax Registration Number",
        "Central Excise Registration Number",
        "Service Tax Registration Number",
        "Corporate Identity Number / Foreign Company Registration Number",
        "Limited Liability Partnership Identification Number / Foreign Limited Liability Partnership Identification Number",
        "Importer / Exporter Code Number",
        "Registration under Duty of Excise on Medicinal and Toilet Preparation Act",
        "Others"};
            this.sprOtherRegDetails_Sheet1.Columns.Get(1).CellType = comboBoxCellType1;
            this.sprOtherRegDetails_Sheet1.Columns.Get(1).Label = "Type of Registration";
            this.sprOtherRegDetails_Sheet1.Columns.Get(1).Width = 420F;
            textCellType1.MaxLength = 2147483647;
            this.sprOtherRegDetails_Sheet1.Columns.Get(2).CellType = textCellType1;
            this.sprOtherRegDetails_Sheet1.Columns.Get(2).Label = "Registration No.";
            this.sprOtherRegDetails_Sheet1.Columns.Get(2).Width = 300F;
            maskCellType1.Mask = "##-##-####";
            this.sprOtherRegDetails_Sheet1.Columns.Get(3).CellType = maskCellType1;
            this.sprOtherRegDetails_Sheet1.Columns.Get(3).Label = "Date of Registration";
            this.sprOtherRegDetails_Sheet1.Columns.Get(3).Width = 200F;
            this.sprOtherRegDetails_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.sprOtherRegDetails_Sheet1.VisualStyles = FarPoint.Win.VisualStyles.Off;
            this.sprOtherRegDetails_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.label12.Location = new System.Drawing.Point(21, 470);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(143, 18);
            this.label12.TabIndex = 22;
            this.label12.Text = "Document Upload";
            // 
            // cmb_bd_proofConsBusiness
            // 
            this.cmb_bd_proofConsBusiness.DisplayMember = "Text";
            this.cmb_bd_proofConsBusiness.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_bd_proofConsBusiness.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F);
            this.cmb_bd_proofConsBusiness.FormattingEnabled = true;
            this.cmb_bd_proofConsBusiness.Location = new System.Drawing.Point(347, 495);
            this.cmb_bd_proofConsBusiness.Name = "cmb_bd_proofConsBusiness";
            this.cmb_bd_proofConsBusiness.Size = new System.Drawing.Size(373, 28);
            this.cmb_bd_proofConsBusiness.TabIndex = 24;
            this.cmb_bd_proofConsBusiness.ValueMember = "Value";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F);
            this.label13.Location = new System.Drawing.Point(21, 498);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(300, 20);
            this.label13.TabIndex = 23;
            this.label13.Text = "Proof of Constitution of Business *";
            // 
            // txt_bd_DucumentFile
            // 
            this.txt_bd_DucumentFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F);
            this.txt_bd_DucumentFile.Location = new System.Drawing.Point(347, 535);
            this.txt_bd_DucumentFile.Name = "txt_bd_DucumentFile";
            this.txt_bd_DucumentFile.ReadOnly = true;
            this.txt_bd_DucumentFile.Size = new System.Drawing.Size(373, 27);
            this.txt_bd_DucumentFile.TabIndex = 25;
            this.txt_bd_DucumentFile.TabStop = false;
            // 
            // btn_bd_DoumentFile
            // 
            this.btn_bd_DoumentFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.btn_bd_DoumentFile.Location = new System.Drawing.Point(733, 531);
            this.btn_bd_DoumentFile.Name = "btn_bd_DoumentFile";
            this.btn_bd_DoumentFile.Size = new System.Drawing.Size(115, 33);
            this.btn_bd_DoumentFile.TabIndex = 26;
            this.btn_bd_DoumentFile.Text = "Browse";
            this.btn_bd_DoumentFile.UseVisualStyleBackColor = true;
            this.btn_bd_DoumentFile.Click += new System.EventHandler(this.btnBusDetailBrowse_Click);
            // 
            // label14
            // 
            this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F);
            this.label14.Location = new System.Drawing.Point(20, 530);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(285, 41);
            this.label14.TabIndex = 27;
            this.label14.Text = "File with PDF or JPEG format is only allowed (Maximum file size for upload is 1 M" +
    "B)";
            // 
            // btn_bd_SaveContinue
            // 
            this.btn_bd_SaveContinue.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.btn_bd_SaveContinue.Location = new System.Drawing.Point(323, 585);
            this.btn_bd_SaveContinue.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btn_bd_SaveContinue.Name = "btn_bd_SaveContinue";
            this.btn_bd_SaveContinue.Size = new System.Drawing.Size(124, 31);
            this.btn_bd_SaveContinue.TabIndex = 28;
            this.btn_bd_SaveContinue.Text = "&Save";
            this.btn_bd_SaveContinue.UseVisualStyleBackColor = true;
            this.btn_bd_SaveContinue.Click += new System.EventHandler(this.btn_bd_SaveContinue_Click);
            // 
            // btnUpload
            // 
            this.btnUpload.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.btnUpload.Location = new System.Drawing.Point(463, 585);
            this.btnUpload.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new System.Drawing.Size(220, 31);
            this.btnUpload.TabIndex = 29;
            this.btnUpload.Text = "&Upload to GST Portal";
            this.btnUpload.UseVisualStyleBackColor = true;
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.label24.Location = new System.Drawing.Point(21, 635);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(230, 18);
            this.label24.TabIndex = 30;
            this.label24.Text = "New User on the GST Portal";
            // 
            // btnTaxpayer
            // 
            this.btnTaxpayer.Location = new System.Drawing.Point(24, 660);
            this.btnTaxpayer.Name = "btnTaxpayer";
            this.btnTaxpayer.Size = new System.Drawing.Size(160, 31);
            this.btnTaxpayer.TabIndex = 31;
            this.btnTaxpayer.Text = "Taxpayer";
            this.btnTaxpayer.UseVisualStyleBackColor = true;
            this.btnTaxpayer.Click += new System.EventHandler(this.btnTaxpayer_Click);
            // 
            // btnGstpractioner
            // 
            this.btnGstpractioner.Location = new System.Drawing.Point(196, 660);
            this.btnGstpractioner.Name = "btnGstpractioner";
            this.btnGstpractioner.Size = new System.Drawing.Size(160, 31);
            this.btnGstpractioner.TabIndex = 32;
            this.btnGstpractioner.Text = "GST Practitioner";
            this.btnGstpractioner.UseVisualStyleBackColor = true;
            this.btnGstpractioner.Click += new System.EventHandler(this.btnGstpractioner_Click);
            // 
            // lnklblWeb
            // 
            this.lnklblWeb.AutoSize = true;
            this.lnklblWeb.Location = new System.Drawing.Point(880, 590);
            this.lnklblWeb.Name = "lnklblWeb";
            this.lnklblWeb.Size = new System.Drawing.Size(80, 18);
            this.lnklblWeb.TabIndex = 33;
            this.lnklblWeb.TabStop = true;
            this.lnklblWeb.Text = "GST Portal";
            this.lnklblWeb.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
            // 
            // lnkCBEC
            // 
            this.lnkCBEC.AutoSize = true;
            this.lnkCBEC.Location = new System.Drawing.Point(880, 615);
            this.lnkCBEC.Name = "lnkCBEC";
            this.lnkCBEC.Size = new System.Drawing.Size(45, 18);
            this.lnkCBEC.TabIndex = 34;
            this.lnkCBEC.TabStop = true;
            this.lnkCBEC.Text = "CBEC";
            this.lnkCBEC.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkCBEC_LinkClicked);
            // 
            // lblFirstTime
            // 
            this.lblFirstTime.AutoSize = true;
            this.lblFirstTime.Location = new System.Drawing.Point(880, 640);
            this.lblFirstTime.Name = "lblFirstTime";
            this.lblFirstTime.Size = new System.Drawing.Size(110, 18);
            this.lblFirstTime.TabIndex = 35;
            this.lblFirstTime.TabStop = true;
            this.lblFirstTime.Text = "First Time Login";
            this.lblFirstTime.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblFirstTime_LinkClicked);
            // 
            // lblHSNlist
            // 
            this.lblHSNlist.AutoSize = true;
            this.lblHSNlist.Location = new System.Drawing.Point(880, 665);
            this.lblHSNlist.Name = "lblHSNlist";
            this.lblHSNlist.Size = new System.Drawing.Size(100, 18);
            this.lblHSNlist.TabIndex = 36;
            this.lblHSNlist.TabStop = true;
            this.lblHSNlist.Text = "HSN Code List";
            this.lblHSNlist.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblHSNlist_LinkClicked);
            // 
            // lblemSigner
            // 
            this.lblemSigner.AutoSize = true;
            this.lblemSigner.Location = new System.Drawing.Point(880, 690);
            this.lblemSigner.Name = "lblemSigner";
            this.lblemSigner.Size = new System.Drawing.Size(130, 18);
            this.lblemSigner.TabIndex = 37;
            this.lblemSigner.TabStop = true;
            this.lblemSigner.Text = "Download emSigner";
            this.lblemSigner.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblemSigner_LinkClicked);
            // 
            // tpAuthSignatory
            // 
            this.tpAuthSignatory.AutoScroll = true;
            this.tpAuthSignatory.Controls.Add(this.label54);
            this.tpAuthSignatory.Controls.Add(this.groupBox18);
            this.tpAuthSignatory.Location = new System.Drawing.Point(4, 54);
            this.tpAuthSignatory.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tpAuthSignatory.Name = "tpAuthSignatory";
            this.tpAuthSignatory.Size = new System.Drawing.Size(1122, 715);
            this.tpAuthSignatory.TabIndex = 2;
            this.tpAuthSignatory.Text = "Authorized Signatory";
            this.tpAuthSignatory.UseVisualStyleBackColor = true;
            // 
            // groupBox18
            // 
            this.groupBox18.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox18.BackColor = System.Drawing.Color.AliceBlue;
            this.groupBox18.Controls.Add(this.fpSpread_asig_Details);
            this.groupBox18.Controls.Add(this.btn_asig_SaveContinue);
            this.groupBox18.Location = new System.Drawing.Point(15, 32);
            this.groupBox18.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            InitializeComponentPart2();
            InitializeComponentPart3();
            InitializeComponentPart4();
            InitializeComponentPart5();
        }
    }
}
