namespace QuadeRex
{
    partial class frmImportGSTMaster
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            FarPoint.Win.Spread.TipAppearance tipAppearance1 = new FarPoint.Win.Spread.TipAppearance();
            FarPoint.Win.Spread.CellType.CheckBoxCellType checkBoxCellType1 = new FarPoint.Win.Spread.CellType.CheckBoxCellType();
            FarPoint.Win.Spread.TipAppearance tipAppearance2 = new FarPoint.Win.Spread.TipAppearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmImportGSTMaster));
            this.sprAssessee = new FarPoint.Win.Spread.FpSpread();
            this.sprAssessee_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.cboProduct = new System.Windows.Forms.ComboBox();
            this.Label2 = new System.Windows.Forms.Label();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.txtPath = new System.Windows.Forms.TextBox();
            this.lblProduct = new System.Windows.Forms.Label();
            this.btnLoadMaster = new System.Windows.Forms.Button();
            this.chkSelectAll = new System.Windows.Forms.CheckBox();
            this.btnAppendMaster = new System.Windows.Forms.Button();
            this.sprImport = new FarPoint.Win.Spread.FpSpread();
            this.sprImport_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.linkLabel_DownloadExcelTemp = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.sprAssessee)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprAssessee_Sheet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprImport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprImport_Sheet1)).BeginInit();
            this.SuspendLayout();
            // 
            // sprAssessee
            // 
            this.sprAssessee.About = "3.0.2004.2005";
            this.sprAssessee.AccessibleDescription = "sprAssessee, Sheet1, Row 0, Column 0, ";
            this.sprAssessee.BackColor = System.Drawing.Color.Transparent;
            this.sprAssessee.Location = new System.Drawing.Point(12, 85);
            this.sprAssessee.Name = "sprAssessee";
            this.sprAssessee.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.sprAssessee.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.sprAssessee_Sheet1});
            this.sprAssessee.Size = new System.Drawing.Size(699, 292);
            this.sprAssessee.TabIndex = 22;
            tipAppearance1.BackColor = System.Drawing.SystemColors.Info;
            tipAppearance1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            tipAppearance1.ForeColor = System.Drawing.SystemColors.InfoText;
            this.sprAssessee.TextTipAppearance = tipAppearance1;
            this.sprAssessee.VisualStyles = FarPoint.Win.VisualStyles.Off;
            // 
            // sprAssessee_Sheet1
            // 
            this.sprAssessee_Sheet1.Reset();
            this.sprAssessee_Sheet1.SheetName = "Sheet1";
            this.sprAssessee_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.sprAssessee_Sheet1.ColumnCount = 4;
            this.sprAssessee_Sheet1.RowCount = 10;
            this.sprAssessee_Sheet1.ColumnHeader.Cells.Get(0, 0).Value = "AssesseeNo";
            this.sprAssessee_Sheet1.ColumnHeader.Cells.Get(0, 1).Value = "Select";
            this.sprAssessee_Sheet1.ColumnHeader.Cells.Get(0, 2).Value = "Name of TaxPayer";
            this.sprAssessee_Sheet1.ColumnHeader.Cells.Get(0, 3).Value = "PAN";
            this.sprAssessee_Sheet1.ColumnHeader.DefaultStyle.BackColor = System.Drawing.Color.Transparent;
            this.sprAssessee_Sheet1.ColumnHeader.DefaultStyle.Parent = "HeaderDefault";
            this.sprAssessee_Sheet1.ColumnHeader.Rows.Get(0).Height = 23F;
            this.sprAssessee_Sheet1.Columns.Get(0).BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.sprAssessee_Sheet1.Columns.Get(0).Label = "AssesseeNo";
            this.sprAssessee_Sheet1.Columns.Get(0).Locked = true;
            this.sprAssessee_Sheet1.Columns.Get(0).Visible = false;
            this.sprAssessee_Sheet1.Columns.Get(0).Width = 84F;
            this.sprAssessee_Sheet1.Columns.Get(1).CellType = checkBoxCellType1;
            this.sprAssessee_Sheet1.Columns.Get(1).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.sprAssessee_Sheet1.Columns.Get(1).Label = "Select";
            this.sprAssessee_Sheet1.Columns.Get(2).AllowAutoFilter = true;
            this.sprAssessee_Sheet1.Columns.Get(2).Label = "Name of TaxPayer";
            this.sprAssessee_Sheet1.Columns.Get(2).Locked = true;
            this.sprAssessee_Sheet1.Columns.Get(2).TabStop = false;
            this.sprAssessee_Sheet1.Columns.Get(2).Width = 445F;
            this.sprAssessee_Sheet1.Columns.Get(3).Label = "PAN";
            this.sprAssessee_Sheet1.Columns.Get(3).Locked = true;
            this.sprAssessee_Sheet1.Columns.Get(3).TabStop = false;
            this.sprAssessee_Sheet1.Columns.Get(3).Width = 138F;
            this.sprAssessee_Sheet1.DataAutoCellTypes = false;
            this.sprAssessee_Sheet1.DataAutoHeadings = false;
            this.sprAssessee_Sheet1.DataAutoSizeColumns = false;
            this.sprAssessee_Sheet1.GrayAreaBackColor = System.Drawing.Color.Transparent;
            this.sprAssessee_Sheet1.RowHeader.Columns.Default.Resizable = true;
            this.sprAssessee_Sheet1.RowHeader.DefaultStyle.BackColor = System.Drawing.Color.Transparent;
            this.sprAssessee_Sheet1.RowHeader.DefaultStyle.Parent = "RowHeaderDefault";
            this.sprAssessee_Sheet1.SheetCornerStyle.BackColor = System.Drawing.Color.Transparent;
            this.sprAssessee_Sheet1.SheetCornerStyle.Parent = "CornerDefault";
            this.sprAssessee_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // cboProduct
            // 
            this.cboProduct.FormattingEnabled = true;
            this.cboProduct.Items.AddRange(new object[] {
            "TaxPro IT",
            "TaxPro e-TDS",
            "TaxPro SVT",
            "ExcelTemplate"});
            this.cboProduct.Location = new System.Drawing.Point(286, 13);
            this.cboProduct.Name = "cboProduct";
            this.cboProduct.Size = new System.Drawing.Size(139, 21);
            this.cboProduct.TabIndex = 21;
            this.cboProduct.SelectedIndexChanged += new System.EventHandler(this.cboProduct_SelectedIndexChanged);
            // 
            // Label2
            // 
            this.Label2.AutoSize = true;
            this.Label2.BackColor = System.Drawing.Color.Transparent;
            this.Label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label2.Location = new System.Drawing.Point(9, 15);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(214, 16);
            this.Label2.TabIndex = 20;
            this.Label2.Text = "Import Master from TaxPro Product";
            // 
            // btnBrowse
            // 
            this.btnBrowse.BackColor = System.Drawing.Color.Transparent;
            this.btnBrowse.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnBrowse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrowse.Location = new System.Drawing.Point(596, 33);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(61, 26);
            this.btnBrowse.TabIndex = 19;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.UseVisualStyleBackColor = false;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // txtPath
            // 
            this.txtPath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPath.Location = new System.Drawing.Point(286, 35);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new System.Drawing.Size(304, 20);
            this.txtPath.TabIndex = 18;
            // 
            // lblProduct
            // 
            this.lblProduct.AutoSize = true;
            this.lblProduct.BackColor = System.Drawing.Color.Transparent;
            this.lblProduct.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProduct.Location = new System.Drawing.Point(9, 37);
            this.lblProduct.Name = "lblProduct";
            this.lblProduct.Size = new System.Drawing.Size(269, 16);
            this.lblProduct.TabIndex = 17;
            this.lblProduct.Text = "Program Folder of Selected TaxPro Product";
            // 
            // btnLoadMaster
            // 
            this.btnLoadMaster.Location = new System.Drawing.Point(287, 58);
            this.btnLoadMaster.Name = "btnLoadMaster";
            this.btnLoadMaster.Size = new System.Drawing.Size(138, 26);
            this.btnLoadMaster.TabIndex = 25;
            this.btnLoadMaster.Text = "Load Master";
            this.btnLoadMaster.UseVisualStyleBackColor = true;
            this.btnLoadMaster.Click += new System.EventHandler(this.btnLoadMaster_Click);
            // 
            // chkSelectAll
            // 
            this.chkSelectAll.AutoSize = true;
            this.chkSelectAll.Location = new System.Drawing.Point(12, 62);
            this.chkSelectAll.Name = "chkSelectAll";
            this.chkSelectAll.Size = new System.Drawing.Size(70, 17);
            this.chkSelectAll.TabIndex = 24;
            this.chkSelectAll.Text = "Select All";
            this.chkSelectAll.UseVisualStyleBackColor = true;
            this.chkSelectAll.CheckedChanged += new System.EventHandler(this.chkSelectAll_CheckedChanged);
            // 
            // btnAppendMaster
            // 
            this.btnAppendMaster.Location = new System.Drawing.Point(289, 383);
            this.btnAppendMaster.Name = "btnAppendMaster";
            this.btnAppendMaster.Size = new System.Drawing.Size(202, 29);
            this.btnAppendMaster.TabIndex = 23;
            this.btnAppendMaster.Text = "Append Master in EvviTo";
            this.btnAppendMaster.UseVisualStyleBackColor = true;
            this.btnAppendMaster.Click += new System.EventHandler(this.btnAppendMaster_Click);
            // 
            // sprImport
            // 
            this.sprImport.About = "3.0.2004.2005";
            this.sprImport.AccessibleDescription = "sprImport, Sheet1";
            this.sprImport.BackColor = System.Drawing.Color.Transparent;
            this.sprImport.Location = new System.Drawing.Point(13, 84);
            this.sprImport.Name = "sprImport";
            this.sprImport.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.sprImport.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.sprImport_Sheet1});
            this.sprImport.Size = new System.Drawing.Size(699, 292);
            this.sprImport.TabIndex = 26;
            tipAppearance2.BackColor = System.Drawing.SystemColors.Info;
            tipAppearance2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            tipAppearance2.ForeColor = System.Drawing.SystemColors.InfoText;
            this.sprImport.TextTipAppearance = tipAppearance2;
            this.sprImport.Visible = false;
            this.sprImport.VisualStyles = FarPoint.Win.VisualStyles.Off;
            // 
            // sprImport_Sheet1
            // 
            this.sprImport_Sheet1.Reset();
            this.sprImport_Sheet1.SheetName = "Sheet1";
            this.sprImport_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.sprImport_Sheet1.ColumnCount = 47;
            this.sprImport_Sheet1.RowCount = 0;
            this.sprImport_Sheet1.ColumnHeader.Cells.Get(0, 0).Value = "AssesseeNo";
            this.sprImport_Sheet1.ColumnHeader.DefaultStyle.BackColor = System.Drawing.Color.Transparent;
            this.sprImport_Sheet1.ColumnHeader.DefaultStyle.Parent = "HeaderDefault";
            this.sprImport_Sheet1.ColumnHeader.Rows.Get(0).Height = 23F;
            this.sprImport_Sheet1.Columns.Get(0).BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.sprImport_Sheet1.Columns.Get(0).Label = "AssesseeNo";
            this.sprImport_Sheet1.Columns.Get(0).Locked = true;
            this.sprImport_Sheet1.Columns.Get(0).Visible = false;
            this.sprImport_Sheet1.Columns.Get(0).Width = 84F;
            this.sprImport_Sheet1.DataAutoCellTypes = false;
            this.sprImport_Sheet1.DataAutoHeadings = false;
            this.sprImport_Sheet1.DataAutoSizeColumns = false;
            this.sprImport_Sheet1.GrayAreaBackColor = System.Drawing.Color.Transparent;
            this.sprImport_Sheet1.RowHeader.Columns.Default.Resizable = true;
            this.sprImport_Sheet1.RowHeader.DefaultStyle.BackColor = System.Drawing.Color.Transparent;
            this.sprImport_Sheet1.RowHeader.DefaultStyle.Parent = "RowHeaderDefault";
            this.sprImport_Sheet1.SheetCornerStyle.BackColor = System.Drawing.Color.Transparent;
            this.sprImport_Sheet1.SheetCornerStyle.Parent = "CornerDefault";
            this.sprImport_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            this.sprImport.SetActiveViewport(0, 1, 0);
            // 
            // linkLabel_DownloadExcelTemp
            // 
            this.linkLabel_DownloadExcelTemp.AutoSize = true;
            this.linkLabel_DownloadExcelTemp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabel_DownloadExcelTemp.Location = new System.Drawing.Point(450, 62);
            this.linkLabel_DownloadExcelTemp.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.linkLabel_DownloadExcelTemp.Name = "linkLabel_DownloadExcelTemp";
            this.linkLabel_DownloadExcelTemp.Size = new System.Drawing.Size(151, 15);
            this.linkLabel_DownloadExcelTemp.TabIndex = 27;
            this.linkLabel_DownloadExcelTemp.TabStop = true;
            this.linkLabel_DownloadExcelTemp.Text = "Download Excel Template";
            this.linkLabel_DownloadExcelTemp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // frmImportGSTMaster
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(714, 473);
            this.Controls.Add(this.linkLabel_DownloadExcelTemp);
            this.Controls.Add(this.sprAssessee);
            this.Controls.Add(this.cboProduct);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.txtPath);
            this.Controls.Add(this.lblProduct);
            this.Controls.Add(this.btnLoadMaster);
            this.Controls.Add(this.chkSelectAll);
            this.Controls.Add(this.btnAppendMaster);
            this.Controls.Add(this.sprImport);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmImportGSTMaster";
            this.Text = "EvviTo Import Master Utility";
            this.Load += new System.EventHandler(this.frmImportGSTMaster_Load);
            ((System.ComponentModel.ISupportInitialize)(this.sprAssessee)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprAssessee_Sheet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprImport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprImport_Sheet1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        internal FarPoint.Win.Spread.FpSpread sprAssessee;
        internal FarPoint.Win.Spread.SheetView sprAssessee_Sheet1;
        internal System.Windows.Forms.ComboBox cboProduct;
        internal System.Windows.Forms.Label Label2;
        internal System.Windows.Forms.Button btnBrowse;
        internal System.Windows.Forms.TextBox txtPath;
        internal System.Windows.Forms.Label lblProduct;
        internal System.Windows.Forms.Button btnLoadMaster;
        internal System.Windows.Forms.CheckBox chkSelectAll;
        internal System.Windows.Forms.Button btnAppendMaster;
        internal FarPoint.Win.Spread.FpSpread sprImport;
        internal FarPoint.Win.Spread.SheetView sprImport_Sheet1;
        private System.Windows.Forms.LinkLabel linkLabel_DownloadExcelTemp;
    }
}
