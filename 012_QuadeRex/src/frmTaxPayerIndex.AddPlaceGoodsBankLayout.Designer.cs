namespace QuadeRex
{
    public partial class frmTaxPayerIndex
    {
        private void InitializeComponentPart3()
        {
            FarPoint.Win.Spread.CellType.TextCellType textCellType1 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType2 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType3 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType4 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType5 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.ComboBoxCellType comboBoxCellType1 = new FarPoint.Win.Spread.CellType.ComboBoxCellType();
            FarPoint.Win.Spread.CellType.ComboBoxCellType comboBoxCellType2 = new FarPoint.Win.Spread.CellType.ComboBoxCellType();
            FarPoint.Win.Spread.CellType.NumberCellType numberCellType1 = new FarPoint.Win.Spread.CellType.NumberCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType6 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.NumberCellType numberCellType2 = new FarPoint.Win.Spread.CellType.NumberCellType();
            FarPoint.Win.Spread.CellType.NumberCellType numberCellType3 = new FarPoint.Win.Spread.CellType.NumberCellType();
            FarPoint.Win.Spread.CellType.ComboBoxCellType comboBoxCellType3 = new FarPoint.Win.Spread.CellType.ComboBoxCellType();
            FarPoint.Win.Spread.CellType.ButtonCellType buttonCellType1 = new FarPoint.Win.Spread.CellType.ButtonCellType();
            FarPoint.Win.Spread.CellType.NumberCellType numberCellType4 = new FarPoint.Win.Spread.CellType.NumberCellType();
            FarPoint.Win.Spread.CellType.MaskCellType maskCellType1 = new FarPoint.Win.Spread.CellType.MaskCellType();
            FarPoint.Win.Spread.CellType.ComboBoxCellType comboBoxCellType4 = new FarPoint.Win.Spread.CellType.ComboBoxCellType();
            FarPoint.Win.Spread.CellType.MaskCellType maskCellType2 = new FarPoint.Win.Spread.CellType.MaskCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType7 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType8 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.ComboBoxCellType comboBoxCellType5 = new FarPoint.Win.Spread.CellType.ComboBoxCellType();
            FarPoint.Win.Spread.CellType.ButtonCellType buttonCellType2 = new FarPoint.Win.Spread.CellType.ButtonCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType9 = new FarPoint.Win.Spread.CellType.TextCellType();
            this.txt_ppb_LocalityVillage.Name = "txt_ppb_LocalityVillage";
            this.txt_ppb_LocalityVillage.Size = new System.Drawing.Size(311, 27);
            this.txt_ppb_LocalityVillage.TabIndex = 4;
            // label103
            this.label103.AutoSize = true;
            this.label103.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.label103.Location = new System.Drawing.Point(21, 288);
            this.label103.Name = "label103";
            this.label103.Size = new System.Drawing.Size(157, 18);
            this.label103.TabIndex = 161;
            this.label103.Text = "Contact Information";
            // txt_ppb_OfficeEmail
            this.txt_ppb_OfficeEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txt_ppb_OfficeEmail.Location = new System.Drawing.Point(24, 343);
            this.txt_ppb_OfficeEmail.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txt_ppb_OfficeEmail.Name = "txt_ppb_OfficeEmail";
            this.txt_ppb_OfficeEmail.Size = new System.Drawing.Size(233, 27);
            this.txt_ppb_OfficeEmail.TabIndex = 10;
            // label96
            this.label96.AutoSize = true;
            this.label96.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label96.Location = new System.Drawing.Point(315, 119);
            this.label96.Name = "label96";
            this.label96.Size = new System.Drawing.Size(143, 20);
            this.label96.TabIndex = 96;
            this.label96.Text = "Locality / Village *";
            // label116
            this.label116.AutoSize = true;
            this.label116.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label116.Location = new System.Drawing.Point(275, 348);
            this.label116.Name = "label116";
            this.label116.Size = new System.Drawing.Size(35, 17);
            this.label116.TabIndex = 156;
            this.label116.Text = "+91";
            // label97
            this.label97.AutoSize = true;
            this.label97.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label97.Location = new System.Drawing.Point(21, 119);
            this.label97.Name = "label97";
            this.label97.Size = new System.Drawing.Size(119, 20);
            this.label97.TabIndex = 95;
            this.label97.Text = "Road / Street *";
            // txt_ppb_BuildFlatNo
            this.txt_ppb_BuildFlatNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txt_ppb_BuildFlatNo.Location = new System.Drawing.Point(24, 90);
            this.txt_ppb_BuildFlatNo.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txt_ppb_BuildFlatNo.Name = "txt_ppb_BuildFlatNo";
            this.txt_ppb_BuildFlatNo.Size = new System.Drawing.Size(233, 27);
            this.txt_ppb_BuildFlatNo.TabIndex = 0;
            // label107
            this.label107.AutoSize = true;
            this.label107.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F);
            this.label107.Location = new System.Drawing.Point(724, 316);
            this.label107.Name = "label107";
            this.label107.Size = new System.Drawing.Size(150, 20);
            this.label107.TabIndex = 116;
            this.label107.Text = "Office Fax Number";
            // label99
            this.label99.AutoSize = true;
            this.label99.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label99.Location = new System.Drawing.Point(315, 60);
            this.label99.Name = "label99";
            this.label99.Size = new System.Drawing.Size(77, 20);
            this.label99.TabIndex = 90;
            this.label99.Text = "Floor No.";
            // txt_ppb_FaxNo
            this.txt_ppb_FaxNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txt_ppb_FaxNo.Location = new System.Drawing.Point(725, 343);
            this.txt_ppb_FaxNo.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txt_ppb_FaxNo.Name = "txt_ppb_FaxNo";
            this.txt_ppb_FaxNo.Size = new System.Drawing.Size(203, 27);
            this.txt_ppb_FaxNo.TabIndex = 13;
            // label92
            this.label92.AutoSize = true;
            this.label92.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.label92.Location = new System.Drawing.Point(21, 34);
            this.label92.Name = "label92";
            this.label92.Size = new System.Drawing.Size(69, 18);
            this.label92.TabIndex = 73;
            this.label92.Text = "Address";
            // label98
            this.label98.AutoSize = true;
            this.label98.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label98.Location = new System.Drawing.Point(688, 60);
            this.label98.Name = "label98";
            this.label98.Size = new System.Drawing.Size(218, 20);
            this.label98.TabIndex = 93;
            this.label98.Text = "Name of Primises / Building";
            // txt_ppb_PremiseName
            this.txt_ppb_PremiseName.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txt_ppb_PremiseName.Location = new System.Drawing.Point(691, 90);
            this.txt_ppb_PremiseName.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txt_ppb_PremiseName.Name = "txt_ppb_PremiseName";
            this.txt_ppb_PremiseName.Size = new System.Drawing.Size(239, 27);
            this.txt_ppb_PremiseName.TabIndex = 2;
            // txt_ppb_FloorNo
            this.txt_ppb_FloorNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txt_ppb_FloorNo.Location = new System.Drawing.Point(316, 90);
            this.txt_ppb_FloorNo.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txt_ppb_FloorNo.Name = "txt_ppb_FloorNo";
            this.txt_ppb_FloorNo.Size = new System.Drawing.Size(311, 27);
            this.txt_ppb_FloorNo.TabIndex = 1;
            // tpAddPlaceBusiness
            this.tpAddPlaceBusiness.AutoScroll = true;
            this.tpAddPlaceBusiness.Controls.Add(this.label17);
            this.tpAddPlaceBusiness.Controls.Add(this.groupBox29);
            this.tpAddPlaceBusiness.Location = new System.Drawing.Point(4, 54);
            this.tpAddPlaceBusiness.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tpAddPlaceBusiness.Name = "tpAddPlaceBusiness";
            this.tpAddPlaceBusiness.Size = new System.Drawing.Size(1122, 715);
            this.tpAddPlaceBusiness.TabIndex = 4;
            this.tpAddPlaceBusiness.Text = "Additional Place of Business";
            this.tpAddPlaceBusiness.UseVisualStyleBackColor = true;
            // label17
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.label17.Location = new System.Drawing.Point(11, 10);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(346, 18);
            this.label17.TabIndex = 217;
            this.label17.Text = "Details of Additional Places of your Business";
            // groupBox29
            this.groupBox29.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox29.BackColor = System.Drawing.Color.AliceBlue;
            this.groupBox29.Controls.Add(this.btn_apb_SaveContinue);
            this.groupBox29.Controls.Add(this.fpSpreadAddPlaceBus);
            this.groupBox29.Controls.Add(this.grp_APBNatureofBusinessActivity);
            this.groupBox29.Location = new System.Drawing.Point(13, 39);
            this.groupBox29.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox29.Name = "groupBox29";
            this.groupBox29.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox29.Size = new System.Drawing.Size(1121, 662);
            this.groupBox29.TabIndex = 240;
            this.groupBox29.TabStop = false;
            // btn_apb_SaveContinue
            this.btn_apb_SaveContinue.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_apb_SaveContinue.Location = new System.Drawing.Point(381, 286);
            this.btn_apb_SaveContinue.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btn_apb_SaveContinue.Name = "btn_apb_SaveContinue";
            this.btn_apb_SaveContinue.Size = new System.Drawing.Size(141, 33);
            this.btn_apb_SaveContinue.TabIndex = 235;
            this.btn_apb_SaveContinue.Text = "&Save";
            this.btn_apb_SaveContinue.UseVisualStyleBackColor = true;
            this.btn_apb_SaveContinue.Click += new System.EventHandler(this.btn_apb_SaveContinue_Click);
            // fpSpreadAddPlaceBus
            this.fpSpreadAddPlaceBus.AccessibleDescription = "fpSpreadAddPlaceBus, Sheet1, Row 0, Column 0, ";
            this.fpSpreadAddPlaceBus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fpSpreadAddPlaceBus.BackColor = System.Drawing.Color.Transparent;
            this.fpSpreadAddPlaceBus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.fpSpreadAddPlaceBus.ClipboardOptions = FarPoint.Win.Spread.ClipboardOptions.NoHeaders;
            this.fpSpreadAddPlaceBus.ContextMenuStrip = this.mnuDelete;
            this.fpSpreadAddPlaceBus.EditModeReplace = true;
            this.fpSpreadAddPlaceBus.Font = new System.Drawing.Font("Arial", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fpSpreadAddPlaceBus.Location = new System.Drawing.Point(12, 37);
            this.fpSpreadAddPlaceBus.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.fpSpreadAddPlaceBus.Name = "fpSpreadAddPlaceBus";
            this.fpSpreadAddPlaceBus.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fpSpreadAddPlaceBus.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.fpSpreadAddPlaceBus_Sheet1});
            this.fpSpreadAddPlaceBus.Size = new System.Drawing.Size(1091, 219);
            this.fpSpreadAddPlaceBus.TabIndex = 239;
            this.fpSpreadAddPlaceBus.VisualStyles = FarPoint.Win.VisualStyles.Off;
            this.fpSpreadAddPlaceBus.EnterCell += new FarPoint.Win.Spread.EnterCellEventHandler(this.fpSpreadAddPlaceBus_EnterCell);
            this.fpSpreadAddPlaceBus.ButtonClicked += new FarPoint.Win.Spread.EditorNotifyEventHandler(this.fpSpreadAddPlaceBus_ButtonClicked);
            this.fpSpreadAddPlaceBus.ComboCloseUp += new FarPoint.Win.Spread.EditorNotifyEventHandler(this.fpSpreadAddPlaceBus_ComboCloseUp);
            this.fpSpreadAddPlaceBus.MouseDown += new System.Windows.Forms.MouseEventHandler(this.fpSpreadAddPlaceBus_MouseDown);
            // fpSpreadAddPlaceBus_Sheet1
            this.fpSpreadAddPlaceBus_Sheet1.Reset();
            this.fpSpreadAddPlaceBus_Sheet1.SheetName = "Sheet1";
            this.fpSpreadAddPlaceBus_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            // Column Count/Row Count
            this.fpSpreadAddPlaceBus_Sheet1.ColumnCount = 15;
            this.fpSpreadAddPlaceBus_Sheet1.RowCount = 5;
            // Column Header
            this.fpSpreadAddPlaceBus_Sheet1.ColumnHeader.Cells.Get(0, 0).Value = "ID";
            this.fpSpreadAddPlaceBus_Sheet1.ColumnHeader.Cells.Get(0, 1).Value = "Building No. / Flat No. *";
            this.fpSpreadAddPlaceBus_Sheet1.ColumnHeader.Cells.Get(0, 2).Value = "Floor No.";
            this.fpSpreadAddPlaceBus_Sheet1.ColumnHeader.Cells.Get(0, 3).Value = "Name of Primises / Building";
            this.fpSpreadAddPlaceBus_Sheet1.ColumnHeader.Cells.Get(0, 4).Value = "Road / Street *";
            this.fpSpreadAddPlaceBus_Sheet1.ColumnHeader.Cells.Get(0, 5).Value = "Locality / Village";
            this.fpSpreadAddPlaceBus_Sheet1.ColumnHeader.Cells.Get(0, 6).Value = "State *";
            this.fpSpreadAddPlaceBus_Sheet1.ColumnHeader.Cells.Get(0, 7).Value = "District *";
            this.fpSpreadAddPlaceBus_Sheet1.ColumnHeader.Cells.Get(0, 8).Value = "PIN Code *";
            this.fpSpreadAddPlaceBus_Sheet1.ColumnHeader.Cells.Get(0, 9).Value = "Office Email Address *";
            this.fpSpreadAddPlaceBus_Sheet1.ColumnHeader.Cells.Get(0, 10).Value = "Mobile Number *";
            this.fpSpreadAddPlaceBus_Sheet1.ColumnHeader.Cells.Get(0, 11).Value = "Office Telephone Number";
            this.fpSpreadAddPlaceBus_Sheet1.ColumnHeader.Cells.Get(0, 12).Value = "Nature of Possesion of Premises *";
            this.fpSpreadAddPlaceBus_Sheet1.ColumnHeader.Cells.Get(0, 13).Value = "Nature of Business";
            this.fpSpreadAddPlaceBus_Sheet1.ColumnHeader.Cells.Get(0, 14).Value = "Business Code";
            this.fpSpreadAddPlaceBus_Sheet1.ColumnHeader.DefaultStyle.BackColor = System.Drawing.Color.Transparent;
            this.fpSpreadAddPlaceBus_Sheet1.ColumnHeader.DefaultStyle.Parent = "HeaderDefault";
            this.fpSpreadAddPlaceBus_Sheet1.ColumnHeader.Rows.Get(0).Height = 59F;
            // Columns
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(0).Label = "ID";
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(0).Visible = false;
            textCellType1.MaxLength = 2147483647;
            textCellType1.Multiline = true;
            textCellType1.WordWrap = true;
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(1).CellType = textCellType1;
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(1).Label = "Building No. / Flat No. *";
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(1).Locked = false;
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(1).Width = 115F;
            textCellType2.MaxLength = 2147483647;
            textCellType2.Multiline = true;
            textCellType2.WordWrap = true;
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(2).CellType = textCellType2;
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(2).Label = "Floor No.";
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(2).Width = 101F;
            textCellType3.MaxLength = 2147483647;
            textCellType3.Multiline = true;
            textCellType3.WordWrap = true;
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(3).CellType = textCellType3;
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(3).Label = "Name of Primises / Building";
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(3).Width = 96F;
            textCellType4.MaxLength = 2147483647;
            textCellType4.Multiline = true;
            textCellType4.WordWrap = true;
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(4).CellType = textCellType4;
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(4).Label = "Road / Street *";
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(4).Width = 92F;
            textCellType5.MaxLength = 2147483647;
            textCellType5.Multiline = true;
            textCellType5.WordWrap = true;
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(5).CellType = textCellType5;
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(5).Label = "Locality / Village";
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(5).Width = 76F;
            comboBoxCellType1.ButtonAlign = FarPoint.Win.ButtonAlign.Right;
            comboBoxCellType1.EditorValue = FarPoint.Win.Spread.CellType.EditorValue.ItemData;
            comboBoxCellType1.ItemData = new string[] {
        "37",
        "35",
        "12",
        "18",
        "10",
        "4",
        "22",
        "26",
        "25",
        "7",
        "30",
        "24",
        "6",
        "2",
        "1",
        "20",
        "29",
        "32",
        "31",
        "23",
        "27",
        "14",
        "17",
        "15",
        "13",
        "21",
        "34",
        "3",
        "8",
        "11",
        "33",
        "36",
        "16",
        "9",
        "5",
        "19"};
            comboBoxCellType1.Items = new string[] {
        "Andhra Pradesh",
        "Andaman and Nicobar Islands",
        "Arunachal Pradesh",
        "Assam",
        "Bihar",
        "Chandigarh",
        "Chhattisgarh",
        "Dadra and Nagar Haveli",
        "Daman and Diu",
        "Delhi",
        "Goa",
        "Gujarat",
        "Haryana",
        "Himachal Pradesh",
        "Jammu and Kashmir",
        "Jharkhand",
        "Karnataka",
        "Kerala",
        "Lakshadweep",
        "Madhya Pradesh",
        "Maharashtra",
        "Manipur",
        "Meghalaya",
        "Mizoram",
        "Nagaland",
        "Odisha",
        "Puducherry",
        "Punjab",
        "Rajasthan",
        "Sikkim",
        "Tamil Nadu",
        "Telangana",
        "Tripura",
        "Uttar Pradesh",
        "Uttarakhand",
        "West Bengal"};
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(6).CellType = comboBoxCellType1;
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(6).Label = "State *";
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(6).Locked = false;
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(6).Width = 109F;
            comboBoxCellType2.ButtonAlign = FarPoint.Win.ButtonAlign.Right;
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(7).CellType = comboBoxCellType2;
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(7).Label = "District *";
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(7).Width = 99F;
            numberCellType1.DecimalPlaces = 0;
            numberCellType1.MaximumValue = 999999D;
            numberCellType1.MinimumValue = 0D;
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(8).CellType = numberCellType1;
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(8).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Left;
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(8).Label = "PIN Code *";
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(8).Width = 91F;
            textCellType6.MaxLength = 2147483647;
            textCellType6.Multiline = true;
            textCellType6.WordWrap = true;
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(9).CellType = textCellType6;
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(9).Label = "Office Email Address *";
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(9).Width = 104F;
            numberCellType2.DecimalPlaces = 0;
            numberCellType2.MaximumValue = 9999999999D;
            numberCellType2.MinimumValue = 0D;
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(10).CellType = numberCellType2;
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(10).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Left;
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(10).Label = "Mobile Number *";
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(10).Width = 134F;
            numberCellType3.DecimalPlaces = 0;
            numberCellType3.MaximumValue = 9999999999D;
            numberCellType3.MinimumValue = 0D;
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(11).CellType = numberCellType3;
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(11).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Left;
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(11).Label = "Office Telephone Number";
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(11).Width = 92F;
            comboBoxCellType3.ButtonAlign = FarPoint.Win.ButtonAlign.Right;
            comboBoxCellType3.EditorValue = FarPoint.Win.Spread.CellType.EditorValue.ItemData;
            comboBoxCellType3.ItemData = new string[] {
        "CON",
        "LES",
        "OWN",
        "REN",
        "SHA"};
            comboBoxCellType3.Items = new string[] {
        "Consent",
        "Leased",
        "Own",
        "Rented",
        "Shared"};
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(12).CellType = comboBoxCellType3;
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(12).Label = "Nature of Possesion of Premises *";
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(12).Width = 128F;
            buttonCellType1.ButtonColor2 = System.Drawing.SystemColors.ButtonFace;
            buttonCellType1.Text = "Details";
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(13).CellType = buttonCellType1;
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(13).Label = "Nature of Business";
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(13).Width = 109F;
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(14).Label = "Business Code";
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(14).Locked = true;
            this.fpSpreadAddPlaceBus_Sheet1.Columns.Get(14).Width = 100F;
            // RowHeader
            this.fpSpreadAddPlaceBus_Sheet1.RowHeader.Columns.Default.Resizable = true;
            this.fpSpreadAddPlaceBus_Sheet1.RowHeader.DefaultStyle.BackColor = System.Drawing.Color.Transparent;
            this.fpSpreadAddPlaceBus_Sheet1.RowHeader.DefaultStyle.Parent = "RowHeaderDefault";
            this.fpSpreadAddPlaceBus_Sheet1.Rows.Default.Height = 25F;
            // Sheet Corner
            this.fpSpreadAddPlaceBus_Sheet1.SheetCornerStyle.BackColor = System.Drawing.Color.Transparent;
            this.fpSpreadAddPlaceBus_Sheet1.SheetCornerStyle.Parent = "CornerDefault";
            this.fpSpreadAddPlaceBus_Sheet1.VisualStyles = FarPoint.Win.VisualStyles.Off;
            this.fpSpreadAddPlaceBus_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // grp_APBNatureofBusinessActivity
            this.grp_APBNatureofBusinessActivity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grp_APBNatureofBusinessActivity.BackColor = System.Drawing.Color.AliceBlue;
            this.grp_APBNatureofBusinessActivity.Controls.Add(this.btn_AddPlacesClear);
            this.grp_APBNatureofBusinessActivity.Controls.Add(this.btn_AddPlacesCancel);
            this.grp_APBNatureofBusinessActivity.Controls.Add(this.label164);
            this.grp_APBNatureofBusinessActivity.Controls.Add(this.btn_AddPlacesOk);
            this.grp_APBNatureofBusinessActivity.Controls.Add(this.rad_apb_lbu);
            this.grp_APBNatureofBusinessActivity.Controls.Add(this.rad_apb_bwh);
            this.grp_APBNatureofBusinessActivity.Controls.Add(this.rad_apb_ese);
            this.grp_APBNatureofBusinessActivity.Controls.Add(this.rad_apb_fmf);
            this.grp_APBNatureofBusinessActivity.Controls.Add(this.rad_apb_isd);
            this.grp_APBNatureofBusinessActivity.Controls.Add(this.rad_apb_oso);
            this.grp_APBNatureofBusinessActivity.Controls.Add(this.rad_apb_rbu);
            this.grp_APBNatureofBusinessActivity.Controls.Add(this.rad_apb_oth);
            this.grp_APBNatureofBusinessActivity.Controls.Add(this.rad_apb_sez);
            this.grp_APBNatureofBusinessActivity.Controls.Add(this.rad_apb_whd);
            this.grp_APBNatureofBusinessActivity.Controls.Add(this.rad_apb_spr);
            this.grp_APBNatureofBusinessActivity.Controls.Add(this.rad_apb_wco);
            this.grp_APBNatureofBusinessActivity.Controls.Add(this.rad_apb_sre);
            this.grp_APBNatureofBusinessActivity.Controls.Add(this.rad_apb_wbu);
            this.grp_APBNatureofBusinessActivity.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.grp_APBNatureofBusinessActivity.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grp_APBNatureofBusinessActivity.Location = new System.Drawing.Point(12, 329);
            this.grp_APBNatureofBusinessActivity.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.grp_APBNatureofBusinessActivity.Name = "grp_APBNatureofBusinessActivity";
            this.grp_APBNatureofBusinessActivity.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.grp_APBNatureofBusinessActivity.Size = new System.Drawing.Size(964, 294);
            this.grp_APBNatureofBusinessActivity.TabIndex = 240;
            this.grp_APBNatureofBusinessActivity.TabStop = false;
            this.grp_APBNatureofBusinessActivity.Visible = false;
            // btn_AddPlacesClear
            this.btn_AddPlacesClear.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_AddPlacesClear.Location = new System.Drawing.Point(389, 241);
            this.btn_AddPlacesClear.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btn_AddPlacesClear.Name = "btn_AddPlacesClear";
            this.btn_AddPlacesClear.Size = new System.Drawing.Size(83, 33);
            this.btn_AddPlacesClear.TabIndex = 239;
            this.btn_AddPlacesClear.Text = "Clear";
            this.btn_AddPlacesClear.UseVisualStyleBackColor = true;
            this.btn_AddPlacesClear.Click += new System.EventHandler(this.btn_AddPlacesClear_Click);
            // btn_AddPlacesCancel
            this.btn_AddPlacesCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_AddPlacesCancel.Location = new System.Drawing.Point(493, 241);
            this.btn_AddPlacesCancel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btn_AddPlacesCancel.Name = "btn_AddPlacesCancel";
            this.btn_AddPlacesCancel.Size = new System.Drawing.Size(83, 33);
            this.btn_AddPlacesCancel.TabIndex = 238;
            this.btn_AddPlacesCancel.Text = "Cancel";
            this.btn_AddPlacesCancel.UseVisualStyleBackColor = true;
            this.btn_AddPlacesCancel.Click += new System.EventHandler(this.btn_AddPlacesCancel_Click);
            // label164
            this.label164.AutoSize = true;
            this.label164.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.label164.Location = new System.Drawing.Point(9, 17);
            this.label164.Name = "label164";
            this.label164.Size = new System.Drawing.Size(582, 18);
            this.label164.TabIndex = 219;
            this.label164.Text = "Nature of Business Activity being carried out by above mentioned premises *";
            // btn_AddPlacesOk
            this.btn_AddPlacesOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_AddPlacesOk.Location = new System.Drawing.Point(277, 241);
            this.btn_AddPlacesOk.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btn_AddPlacesOk.Name = "btn_AddPlacesOk";
            this.btn_AddPlacesOk.Size = new System.Drawing.Size(93, 33);
            this.btn_AddPlacesOk.TabIndex = 237;
            this.btn_AddPlacesOk.Text = "OK";
            this.btn_AddPlacesOk.UseVisualStyleBackColor = true;
            this.btn_AddPlacesOk.Click += new System.EventHandler(this.btn_AddPlacesOk_Click);
            // rad_apb_lbu
            this.rad_apb_lbu.AutoSize = true;
            this.rad_apb_lbu.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rad_apb_lbu.Location = new System.Drawing.Point(307, 89);
            this.rad_apb_lbu.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.rad_apb_lbu.Name = "rad_apb_lbu";
            this.rad_apb_lbu.Size = new System.Drawing.Size(183, 24);
            this.rad_apb_lbu.TabIndex = 224;
            this.rad_apb_lbu.Text = "Leasing Businesses";
            this.rad_apb_lbu.UseVisualStyleBackColor = true;
            // rad_apb_bwh
            this.rad_apb_bwh.AutoSize = true;
            this.rad_apb_bwh.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rad_apb_bwh.Location = new System.Drawing.Point(12, 52);
            this.rad_apb_bwh.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.rad_apb_bwh.Name = "rad_apb_bwh";
            this.rad_apb_bwh.Size = new System.Drawing.Size(178, 24);
            this.rad_apb_bwh.TabIndex = 220;
            this.rad_apb_bwh.Text = "Bonded Warehouse";
            this.rad_apb_bwh.UseVisualStyleBackColor = true;
            // rad_apb_ese
            this.rad_apb_ese.AutoSize = true;
            this.rad_apb_ese.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rad_apb_ese.Location = new System.Drawing.Point(307, 52);
            this.rad_apb_ese.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.rad_apb_ese.Name = "rad_apb_ese";
            this.rad_apb_ese.Size = new System.Drawing.Size(174, 24);
            this.rad_apb_ese.TabIndex = 221;
            this.rad_apb_ese.Text = "EOU / STP / EHTP";
            this.rad_apb_ese.UseVisualStyleBackColor = true;
            // rad_apb_fmf
            this.rad_apb_fmf.AutoSize = true;
            this.rad_apb_fmf.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rad_apb_fmf.Location = new System.Drawing.Point(585, 52);
            this.rad_apb_fmf.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.rad_apb_fmf.Name = "rad_apb_fmf";
            this.rad_apb_fmf.Size = new System.Drawing.Size(208, 24);
            this.rad_apb_fmf.TabIndex = 222;
            this.rad_apb_fmf.Text = "Factory / Manufacturing";
            this.rad_apb_fmf.UseVisualStyleBackColor = true;
            // rad_apb_isd
            this.rad_apb_isd.AutoSize = true;
            this.rad_apb_isd.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rad_apb_isd.Location = new System.Drawing.Point(11, 89);
            this.rad_apb_isd.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.rad_apb_isd.Name = "rad_apb_isd";
            this.rad_apb_isd.Size = new System.Drawing.Size(257, 24);
            this.rad_apb_isd.TabIndex = 223;
            this.rad_apb_isd.Text = "Input Service Distributor (ISD)";
            this.rad_apb_isd.UseVisualStyleBackColor = true;
            // rad_apb_oso
            this.rad_apb_oso.AutoSize = true;
            this.rad_apb_oso.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rad_apb_oso.Location = new System.Drawing.Point(585, 89);
            this.rad_apb_oso.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.rad_apb_oso.Name = "rad_apb_oso";
            this.rad_apb_oso.Size = new System.Drawing.Size(174, 24);
            this.rad_apb_oso.TabIndex = 225;
            this.rad_apb_oso.Text = "Office / Sale Office";
            this.rad_apb_oso.UseVisualStyleBackColor = true;
            // rad_apb_rbu
            this.rad_apb_rbu.AutoSize = true;
            this.rad_apb_rbu.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rad_apb_rbu.Location = new System.Drawing.Point(11, 122);
            this.rad_apb_rbu.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.rad_apb_rbu.Name = "rad_apb_rbu";
            this.rad_apb_rbu.Size = new System.Drawing.Size(149, 24);
            this.rad_apb_rbu.TabIndex = 226;
            this.rad_apb_rbu.Text = "Retail Business";
            this.rad_apb_rbu.UseVisualStyleBackColor = true;
            // rad_apb_oth
            this.rad_apb_oth.AutoSize = true;
            this.rad_apb_oth.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rad_apb_oth.Location = new System.Drawing.Point(307, 198);
            this.rad_apb_oth.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.rad_apb_oth.Name = "rad_apb_oth";
            this.rad_apb_oth.Size = new System.Drawing.Size(82, 24);
            this.rad_apb_oth.TabIndex = 233;
            this.rad_apb_oth.Text = "Others";
            this.rad_apb_oth.UseVisualStyleBackColor = true;
            // rad_apb_sez
            this.rad_apb_sez.AutoSize = true;
            this.rad_apb_sez.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rad_apb_sez.Location = new System.Drawing.Point(307, 122);
            this.rad_apb_sez.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.rad_apb_sez.Name = "rad_apb_sez";
            this.rad_apb_sez.Size = new System.Drawing.Size(62, 24);
            this.rad_apb_sez.TabIndex = 227;
            this.rad_apb_sez.Text = "SEZ";
            this.rad_apb_sez.UseVisualStyleBackColor = true;
            // rad_apb_whd
            this.rad_apb_whd.AutoSize = true;
            this.rad_apb_whd.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rad_apb_whd.Location = new System.Drawing.Point(9, 198);
            this.rad_apb_whd.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.rad_apb_whd.Name = "rad_apb_whd";
            this.rad_apb_whd.Size = new System.Drawing.Size(176, 24);
            this.rad_apb_whd.TabIndex = 232;
            this.rad_apb_whd.Text = "Warehouse / Depot";
            this.rad_apb_whd.UseVisualStyleBackColor = true;
            // rad_apb_spr
            this.rad_apb_spr.AutoSize = true;
            this.rad_apb_spr.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rad_apb_spr.Location = new System.Drawing.Point(585, 122);
            this.rad_apb_spr.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.rad_apb_spr.Name = "rad_apb_spr";
            this.rad_apb_spr.Size = new System.Drawing.Size(161, 24);
            this.rad_apb_spr.TabIndex = 228;
            this.rad_apb_spr.Text = "Service Provision";
            this.rad_apb_spr.UseVisualStyleBackColor = true;
            // rad_apb_wco
            this.rad_apb_wco.AutoSize = true;
            this.rad_apb_wco.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rad_apb_wco.Location = new System.Drawing.Point(585, 158);
            this.rad_apb_wco.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.rad_apb_wco.Name = "rad_apb_wco";
            this.rad_apb_wco.Size = new System.Drawing.Size(148, 24);
            this.rad_apb_wco.TabIndex = 231;
            this.rad_apb_wco.Text = "Works Contract";
            this.rad_apb_wco.UseVisualStyleBackColor = true;
            // rad_apb_sre
            this.rad_apb_sre.AutoSize = true;
            this.rad_apb_sre.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rad_apb_sre.Location = new System.Drawing.Point(11, 158);
            this.rad_apb_sre.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.rad_apb_sre.Name = "rad_apb_sre";
            this.rad_apb_sre.Size = new System.Drawing.Size(158, 24);
            this.rad_apb_sre.TabIndex = 229;
            this.rad_apb_sre.Text = "Service Recipent";
            this.rad_apb_sre.UseVisualStyleBackColor = true;
            // rad_apb_wbu
            this.rad_apb_wbu.AutoSize = true;
            this.rad_apb_wbu.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rad_apb_wbu.Location = new System.Drawing.Point(307, 158);
            this.rad_apb_wbu.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.rad_apb_wbu.Name = "rad_apb_wbu";
            this.rad_apb_wbu.Size = new System.Drawing.Size(184, 24);
            this.rad_apb_wbu.TabIndex = 230;
            this.rad_apb_wbu.Text = "Wholesale Business";
            this.rad_apb_wbu.UseVisualStyleBackColor = true;
            // tpGoodsServices
            this.tpGoodsServices.AutoScroll = true;
            this.tpGoodsServices.Controls.Add(this.panel6);
            this.tpGoodsServices.Location = new System.Drawing.Point(4, 54);
            this.tpGoodsServices.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tpGoodsServices.Name = "tpGoodsServices";
            this.tpGoodsServices.Size = new System.Drawing.Size(1122, 715);
            this.tpGoodsServices.TabIndex = 5;
            this.tpGoodsServices.Text = "Goods & Services / Bank / Verification";
            this.tpGoodsServices.UseVisualStyleBackColor = true;
            // panel6
            this.panel6.AutoScroll = true;
            this.panel6.BackColor = System.Drawing.Color.AliceBlue;
            this.panel6.Controls.Add(this.spr_BankDetailsList);
            this.panel6.Controls.Add(this.lblMessage);
            this.panel6.Controls.Add(this.label2);
            this.panel6.Controls.Add(this.label30);
            this.panel6.Controls.Add(this.btn_Add);
            this.panel6.Controls.Add(this.button2);
            this.panel6.Controls.Add(this.label32);
            this.panel6.Controls.Add(this.chkFillGS);
            this.panel6.Controls.Add(this.button1);
            this.panel6.Controls.Add(this.cmb_Goods);
            this.panel6.Controls.Add(this.btn_AddServices);
            this.panel6.Controls.Add(this.cmb_Services);
            this.panel6.Controls.Add(this.label42);
            this.panel6.Controls.Add(this.label45);
            this.panel6.Controls.Add(this.label46);
            this.panel6.Controls.Add(this.label44);
            this.panel6.Controls.Add(this.sprSearchGS);
            this.panel6.Controls.Add(this.dateTimePicker1);
            this.panel6.Controls.Add(this.txt_SearchGS);
            this.panel6.Controls.Add(this.btnSaveBankDetails);
            this.panel6.Controls.Add(this.btn_Search);
            this.panel6.Controls.Add(this.chkSearchMaximise);
            this.panel6.Controls.Add(this.txt_ver_desi);
            this.panel6.Controls.Add(this.spr_Goods);
            this.panel6.Controls.Add(this.label43);
            this.panel6.Controls.Add(this.label31);
            this.panel6.Controls.Add(this.spr_Services);
            this.panel6.Controls.Add(this.txt_ver_Place);
            this.panel6.Controls.Add(this.chkVer);
            this.panel6.Controls.Add(this.label33);
            this.panel6.Controls.Add(this.cmb_ver_asig);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(0, 0);
            this.panel6.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(1122, 715);
            this.panel6.TabIndex = 296;
            // spr_BankDetailsList
            this.spr_BankDetailsList.AccessibleDescription = "spr_BankDetailsList, Sheet1, Row 0, Column 0, ";
            this.spr_BankDetailsList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.spr_BankDetailsList.BackColor = System.Drawing.Color.AliceBlue;
            this.spr_BankDetailsList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.spr_BankDetailsList.ClipboardOptions = FarPoint.Win.Spread.ClipboardOptions.NoHeaders;
            this.spr_BankDetailsList.ContextMenuStrip = this.mnuDelete;
            this.spr_BankDetailsList.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.spr_BankDetailsList.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.AsNeeded;
            this.spr_BankDetailsList.Location = new System.Drawing.Point(19, 655);
            this.spr_BankDetailsList.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.spr_BankDetailsList.Name = "spr_BankDetailsList";
            this.spr_BankDetailsList.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.spr_BankDetailsList.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.spr_BankDetailsList_Sheet1});
            this.spr_BankDetailsList.Size = new System.Drawing.Size(1077, 152);
            this.spr_BankDetailsList.TabIndex = 0;
            this.spr_BankDetailsList.VerticalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.AsNeeded;
            this.spr_BankDetailsList.Advance += new FarPoint.Win.Spread.AdvanceEventHandler(this.spr_BankDetailsList_Advance);
            this.spr_BankDetailsList.ButtonClicked += new FarPoint.Win.Spread.EditorNotifyEventHandler(this.spr_BankDetailsList_ButtonClicked);
            this.spr_BankDetailsList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.spr_BankDetailsList_MouseDown);
            // spr_BankDetailsList_Sheet1
            this.spr_BankDetailsList_Sheet1.Reset();
            this.spr_BankDetailsList_Sheet1.SheetName = "Sheet1";
            this.spr_BankDetailsList_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            // Column Count/Row Count
            this.spr_BankDetailsList_Sheet1.ColumnCount = 9;
            this.spr_BankDetailsList_Sheet1.RowCount = 5;
            // Column Header
            this.spr_BankDetailsList_Sheet1.ColumnHeader.Cells.Get(0, 0).Value = "ID";
            this.spr_BankDetailsList_Sheet1.ColumnHeader.Cells.Get(0, 1).Value = "Account Number *";
            this.spr_BankDetailsList_Sheet1.ColumnHeader.Cells.Get(0, 2).Value = "Type of Account *";
            this.spr_BankDetailsList_Sheet1.ColumnHeader.Cells.Get(0, 3).Value = "Enter Bank IFSC Code *";
            this.spr_BankDetailsList_Sheet1.ColumnHeader.Cells.Get(0, 4).Value = "Bank Name";
            this.spr_BankDetailsList_Sheet1.ColumnHeader.Cells.Get(0, 5).Value = "Bank Address";
            this.spr_BankDetailsList_Sheet1.ColumnHeader.Cells.Get(0, 6).Value = "Supporing Doc Type *";
            this.spr_BankDetailsList_Sheet1.ColumnHeader.Cells.Get(0, 7).Value = "Supporing Doc";
            this.spr_BankDetailsList_Sheet1.ColumnHeader.Cells.Get(0, 8).Value = "File Name";
            this.spr_BankDetailsList_Sheet1.ColumnHeader.Rows.Get(0).Height = 28F;
            // Columns
            numberCellType4.DecimalPlaces = 0;
            numberCellType4.MaximumValue = 99999999999999D;
            numberCellType4.MinimumValue = 0D;
            this.spr_BankDetailsList_Sheet1.Columns.Get(0).CellType = numberCellType4;
            this.spr_BankDetailsList_Sheet1.Columns.Get(0).Label = "ID";
            this.spr_BankDetailsList_Sheet1.Columns.Get(0).Visible = false;
            maskCellType1.Mask = "################";
            this.spr_BankDetailsList_Sheet1.Columns.Get(1).CellType = maskCellType1;
            this.spr_BankDetailsList_Sheet1.Columns.Get(1).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Left;
            this.spr_BankDetailsList_Sheet1.Columns.Get(1).Label = "Account Number *";
            this.spr_BankDetailsList_Sheet1.Columns.Get(1).Locked = false;
            this.spr_BankDetailsList_Sheet1.Columns.Get(1).Width = 223F;
            comboBoxCellType4.ButtonAlign = FarPoint.Win.ButtonAlign.Right;
            comboBoxCellType4.EditorValue = FarPoint.Win.Spread.CellType.EditorValue.ItemData;
            comboBoxCellType4.ItemData = new string[] {
        "CC",
        "C",
        "S",
        "O"};
            comboBoxCellType4.Items = new string[] {
        "Cash Credit",
        "Current",
        "Savings",
        "Others"};
            this.spr_BankDetailsList_Sheet1.Columns.Get(2).CellType = comboBoxCellType4;
            this.spr_BankDetailsList_Sheet1.Columns.Get(2).Label = "Type of Account *";
            this.spr_BankDetailsList_Sheet1.Columns.Get(2).Locked = false;
            this.spr_BankDetailsList_Sheet1.Columns.Get(2).Width = 196F;
            maskCellType2.Mask = "UUUU#WWWWWW";
            this.spr_BankDetailsList_Sheet1.Columns.Get(3).CellType = maskCellType2;
            this.spr_BankDetailsList_Sheet1.Columns.Get(3).Label = "Enter Bank IFSC Code *";
            this.spr_BankDetailsList_Sheet1.Columns.Get(3).Locked = false;
            this.spr_BankDetailsList_Sheet1.Columns.Get(3).Width = 190F;
            textCellType7.MaxLength = 2147483647;
            textCellType7.Multiline = true;
            textCellType7.WordWrap = true;
            this.spr_BankDetailsList_Sheet1.Columns.Get(4).CellType = textCellType7;
            this.spr_BankDetailsList_Sheet1.Columns.Get(4).Label = "Bank Name";
            this.spr_BankDetailsList_Sheet1.Columns.Get(4).Width = 92F;
            textCellType8.MaxLength = 2147483647;
            textCellType8.Multiline = true;
            textCellType8.WordWrap = true;
            this.spr_BankDetailsList_Sheet1.Columns.Get(5).CellType = textCellType8;
            this.spr_BankDetailsList_Sheet1.Columns.Get(5).Label = "Bank Address";
            this.spr_BankDetailsList_Sheet1.Columns.Get(5).Width = 151F;
            comboBoxCellType5.ButtonAlign = FarPoint.Win.ButtonAlign.Right;
            comboBoxCellType5.EditorValue = FarPoint.Win.Spread.CellType.EditorValue.ItemData;
            comboBoxCellType5.ItemData = new string[] {
        "BANS",
        "PASB"};
            comboBoxCellType5.Items = new string[] {
        "Bank Statement",
        "First Page of Passbook"};
            this.spr_BankDetailsList_Sheet1.Columns.Get(6).CellType = comboBoxCellType5;
            this.spr_BankDetailsList_Sheet1.Columns.Get(6).Label = "Supporing Doc Type *";
            this.spr_BankDetailsList_Sheet1.Columns.Get(6).Width = 106F;
            buttonCellType2.ButtonColor2 = System.Drawing.SystemColors.ButtonFace;
            buttonCellType2.Text = "Browse";
            this.spr_BankDetailsList_Sheet1.Columns.Get(7).CellType = buttonCellType2;
            this.spr_BankDetailsList_Sheet1.Columns.Get(7).Label = "Supporing Doc";
            this.spr_BankDetailsList_Sheet1.Columns.Get(7).Width = 78F;
            textCellType9.MaxLength = 2147483647;
            textCellType9.Multiline = true;
            textCellType9.WordWrap = true;
            this.spr_BankDetailsList_Sheet1.Columns.Get(8).CellType = textCellType9;
            this.spr_BankDetailsList_Sheet1.Columns.Get(8).Label = "File Name";
            this.spr_BankDetailsList_Sheet1.Columns.Get(8).Width = 151F;
            // RowHeader
            this.spr_BankDetailsList_Sheet1.RowHeader.Columns.Default.Resizable = true;
            this.spr_BankDetailsList_Sheet1.VisualStyles = FarPoint.Win.VisualStyles.Off;
            this.spr_BankDetailsList_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // lblMessage
            this.lblMessage.AutoSize = true;
            this.lblMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMessage.Location = new System.Drawing.Point(675, 23);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(224, 20);
            this.lblMessage.TabIndex = 307;
            this.lblMessage.Text = "Please wait data is loading....";
            this.lblMessage.Visible = false;
            // label2
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(27, 21);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(214, 20);
            this.label2.TabIndex = 305;
            this.label2.Text = "Search HSN / SAC Details.";
            // label30
            this.label30.AutoSize = true;
            this.label30.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label30.Location = new System.Drawing.Point(573, 942);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(45, 20);
            this.label30.TabIndex = 295;
            this.label30.Text = "Date";
            // btn_Add
            this.btn_Add.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Add.Enabled = false;
            this.btn_Add.Location = new System.Drawing.Point(625, 1028);
            this.btn_Add.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btn_Add.Name = "btn_Add";
            this.btn_Add.Size = new System.Drawing.Size(39, 34);
            this.btn_Add.TabIndex = 1;
            this.btn_Add.Text = "Add Goods";
            this.btn_Add.UseVisualStyleBackColor = true;
            this.btn_Add.Visible = false;
            this.btn_Add.Click += new System.EventHandler(this.btn_AddGoods_Click);
            // button2
            this.button2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button2.Location = new System.Drawing.Point(915, 910);
            this.button2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(52, 36);
            this.button2.TabIndex = 303;
            this.button2.Text = "Submit With E-SIGNATURE";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Visible = false;
            // label32
            this.label32.AutoSize = true;
            this.label32.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label32.Location = new System.Drawing.Point(573, 914);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(51, 20);
            this.label32.TabIndex = 291;
            this.label32.Text = "Place";
            // chkFillGS
            this.chkFillGS.AutoSize = true;
            this.chkFillGS.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkFillGS.Location = new System.Drawing.Point(317, 21);
            this.chkFillGS.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.chkFillGS.Name = "chkFillGS";
            this.chkFillGS.Size = new System.Drawing.Size(241, 24);
            this.chkFillGS.TabIndex = 304;
            this.chkFillGS.Text = "Tick, to Load All HSN / SAC";
            this.chkFillGS.UseVisualStyleBackColor = true;
            this.chkFillGS.CheckedChanged += new System.EventHandler(this.chkFillGS_CheckedChanged);
            // button1
            this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.Location = new System.Drawing.Point(844, 910);
            this.button1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(47, 36);
            this.button1.TabIndex = 302;
            this.button1.Text = "Submit With DSC";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            // cmb_Goods
            this.cmb_Goods.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmb_Goods.Enabled = false;
            this.cmb_Goods.Location = new System.Drawing.Point(911, 274);
            this.cmb_Goods.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cmb_Goods.MaxDropDownItems = 15;
            this.cmb_Goods.Name = "cmb_Goods";
            this.cmb_Goods.Size = new System.Drawing.Size(2, 26);
            this.cmb_Goods.TabIndex = 0;
            this.cmb_Goods.Visible = false;
            // btn_AddServices
            this.btn_AddServices.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_AddServices.Enabled = false;
            this.btn_AddServices.Location = new System.Drawing.Point(522, 991);
            this.btn_AddServices.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btn_AddServices.Name = "btn_AddServices";
            this.btn_AddServices.Size = new System.Drawing.Size(21, 33);
            this.btn_AddServices.TabIndex = 1;
            this.btn_AddServices.Text = "Add Services";
            this.btn_AddServices.UseVisualStyleBackColor = true;
            this.btn_AddServices.Visible = false;
            this.btn_AddServices.Click += new System.EventHandler(this.btn_AddServices_Click);
            // cmb_Services
            this.cmb_Services.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmb_Services.Enabled = false;
            this.cmb_Services.FormattingEnabled = true;
            this.cmb_Services.Location = new System.Drawing.Point(940, 491);
            this.cmb_Services.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cmb_Services.Name = "cmb_Services";
            this.cmb_Services.Size = new System.Drawing.Size(2, 26);
            this.cmb_Services.TabIndex = 0;
            this.cmb_Services.Visible = false;
            // label42
            this.label42.AutoSize = true;
            this.label42.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label42.Location = new System.Drawing.Point(27, 64);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(254, 20);
            this.label42.TabIndex = 245;
            this.label42.Text = "Enter Goods and Services Name";
            // label45
            this.label45.AutoSize = true;
            this.label45.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label45.Location = new System.Drawing.Point(33, 830);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(92, 18);
            this.label45.TabIndex = 299;
            this.label45.Text = "Verification";
            // label46
            this.label46.AutoSize = true;
            this.label46.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label46.Location = new System.Drawing.Point(19, 231);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(316, 18);
            this.label46.TabIndex = 300;
            this.label46.Text = "Details of Goods offered by the business";
            // label44
            this.label44.AutoSize = true;
            this.label44.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label44.Location = new System.Drawing.Point(16, 626);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(522, 18);
            this.label44.TabIndex = 298;
            this.label44.Text = "Bank Accounts Maintained By the Applicant for Conducting Business";
            // sprSearchGS
            this.sprSearchGS.AccessibleDescription = "sprSearchGS, Sheet1, Row 0, Column 0, ";
            this.sprSearchGS.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.sprSearchGS.BackColor = System.Drawing.Color.AliceBlue;
            this.sprSearchGS.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.sprSearchGS.ClipboardOptions = FarPoint.Win.Spread.ClipboardOptions.NoHeaders;
            this.sprSearchGS.ContextMenuStrip = this.contextMenuStripAdd;
            this.sprSearchGS.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sprSearchGS.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.AsNeeded;
            this.sprSearchGS.Location = new System.Drawing.Point(21, 94);
            this.sprSearchGS.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.sprSearchGS.Name = "sprSearchGS";
            this.sprSearchGS.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.sprSearchGS.SelectionBlockOptions = FarPoint.Win.Spread.SelectionBlockOptions.Rows;
            this.sprSearchGS.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.sprSearchGS_Sheet1});
            this.sprSearchGS.Size = new System.Drawing.Size(1075, 100);
            this.sprSearchGS.TabIndex = 242;
            this.sprSearchGS.VerticalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.AsNeeded;
            this.sprSearchGS.CellDoubleClick += new FarPoint.Win.Spread.CellClickEventHandler(this.sprSearchGS_CellDoubleClick);
            this.sprSearchGS.DoubleClick += new System.EventHandler(this.sprSearchGS_DoubleClick);
            this.contextMenuStripAdd.ImageScalingSize = new System.Drawing.Size(20, 20);
        }
    }
}
