/*
 * Lays out part of the form: the goods/services search and code grids, the verification fields,
 * the promoter grid with thirty typed columns, and the new-user login panel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.Common;
using MySql.Data.MySqlClient;
using FarPoint.Win.Spread.CellType;
using Newtonsoft.Json;
using System.IO;
using FarPoint.Win.Spread;
using FarPoint.Excel;
using FarPoint.Win;

namespace QuadeRex
{
    public partial class frmTaxPayerIndex : Form
    {
        /// <summary>
        /// Every control it sets must already exist. In the state column, each name's item data is
        /// the code at the same index, and that code is what the cell stores.
        /// </summary>
        private void InitializeComponentPart4()
        {
            FarPoint.Win.Spread.CellType.TextCellType textCellType74 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType75 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType76 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.CheckBoxCellType checkBoxCellType142 = new FarPoint.Win.Spread.CellType.CheckBoxCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType77 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType78 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType79 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType80 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType81 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType82 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType83 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType84 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType85 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType86 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType87 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.MaskCellType maskCellType25 = new FarPoint.Win.Spread.CellType.MaskCellType();
            FarPoint.Win.Spread.CellType.NumberCellType numberCellType25 = new FarPoint.Win.Spread.CellType.NumberCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType88 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.ComboBoxCellType comboBoxCellType59 = new FarPoint.Win.Spread.CellType.ComboBoxCellType();
            FarPoint.Win.Spread.CellType.MaskCellType maskCellType26 = new FarPoint.Win.Spread.CellType.MaskCellType();
            FarPoint.Win.Spread.CellType.NumberCellType numberCellType26 = new FarPoint.Win.Spread.CellType.NumberCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType89 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.MaskCellType maskCellType27 = new FarPoint.Win.Spread.CellType.MaskCellType();
            FarPoint.Win.Spread.CellType.NumberCellType numberCellType27 = new FarPoint.Win.Spread.CellType.NumberCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType90 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.ComboBoxCellType comboBoxCellType60 = new FarPoint.Win.Spread.CellType.ComboBoxCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType91 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType92 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType93 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType94 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType95 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType96 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.ComboBoxCellType comboBoxCellType61 = new FarPoint.Win.Spread.CellType.ComboBoxCellType();
            FarPoint.Win.Spread.CellType.ComboBoxCellType comboBoxCellType62 = new FarPoint.Win.Spread.CellType.ComboBoxCellType();
            FarPoint.Win.Spread.CellType.NumberCellType numberCellType28 = new FarPoint.Win.Spread.CellType.NumberCellType();
            FarPoint.Win.Spread.CellType.ButtonCellType buttonCellType15 = new FarPoint.Win.Spread.CellType.ButtonCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType97 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.ComboBoxCellType comboBoxCellType63 = new FarPoint.Win.Spread.CellType.ComboBoxCellType();
            this.contextMenuStripAdd.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addGoodsServicesToolStripMenuItem,
            this.addGoodsAndServicesSheetToolStripMenuItem});
            this.contextMenuStripAdd.Name = "contextMenuStripAdd";
            this.contextMenuStripAdd.Size = new System.Drawing.Size(395, 52);
            // 
            // addGoodsServicesToolStripMenuItem
            // 
            this.addGoodsServicesToolStripMenuItem.Name = "addGoodsServicesToolStripMenuItem";
            this.addGoodsServicesToolStripMenuItem.Size = new System.Drawing.Size(394, 24);
            this.addGoodsServicesToolStripMenuItem.Text = "Add in Goods and Services Sheet";
            this.addGoodsServicesToolStripMenuItem.Click += new System.EventHandler(this.addGoodsServicesToolStripMenuItem_Click);
            // 
            // addGoodsAndServicesSheetToolStripMenuItem
            // 
            this.addGoodsAndServicesSheetToolStripMenuItem.Name = "addGoodsAndServicesSheetToolStripMenuItem";
            this.addGoodsAndServicesSheetToolStripMenuItem.Size = new System.Drawing.Size(394, 24);
            this.addGoodsAndServicesSheetToolStripMenuItem.Text = "Add checked Items in Goods and Services Sheet";
            this.addGoodsAndServicesSheetToolStripMenuItem.Click += new System.EventHandler(this.addGoodsAndServicesSheetToolStripMenuItem_Click);
            // 
            // sprSearchGS_Sheet1
            // 
            this.sprSearchGS_Sheet1.Reset();
            this.sprSearchGS_Sheet1.SheetName = "Sheet1";
            // Formulas and custom names must be loaded with R1C1 reference style
            this.sprSearchGS_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.sprSearchGS_Sheet1.ColumnCount = 4;
            this.sprSearchGS_Sheet1.RowCount = 1;
            this.sprSearchGS_Sheet1.ColumnHeader.Cells.Get(0, 0).Value = "HSN/SAC Code";
            this.sprSearchGS_Sheet1.ColumnHeader.Cells.Get(0, 1).Value = "Description";
            this.sprSearchGS_Sheet1.ColumnHeader.Cells.Get(0, 2).Value = "Type";
            this.sprSearchGS_Sheet1.ColumnHeader.Cells.Get(0, 3).Value = "Tick";
            this.sprSearchGS_Sheet1.Columns.Get(0).AllowAutoFilter = true;
            textCellType74.MaxLength = 2147483647;
            textCellType74.Multiline = true;
            textCellType74.WordWrap = true;
            this.sprSearchGS_Sheet1.Columns.Get(0).CellType = textCellType74;
            this.sprSearchGS_Sheet1.Columns.Get(0).Label = "HSN/SAC Code";
            this.sprSearchGS_Sheet1.Columns.Get(0).Locked = true;
            this.sprSearchGS_Sheet1.Columns.Get(0).Width = 153F;
            this.sprSearchGS_Sheet1.Columns.Get(1).AllowAutoFilter = true;
            textCellType75.MaxLength = 2147483647;
            textCellType75.Multiline = true;
            textCellType75.WordWrap = true;
            this.sprSearchGS_Sheet1.Columns.Get(1).CellType = textCellType75;
            this.sprSearchGS_Sheet1.Columns.Get(1).Label = "Description";
            this.sprSearchGS_Sheet1.Columns.Get(1).Locked = true;
            this.sprSearchGS_Sheet1.Columns.Get(1).Width = 515F;
            this.sprSearchGS_Sheet1.Columns.Get(2).AllowAutoFilter = true;
            textCellType76.MaxLength = 2147483647;
            textCellType76.Multiline = true;
            textCellType76.WordWrap = true;
            this.sprSearchGS_Sheet1.Columns.Get(2).CellType = textCellType76;
            this.sprSearchGS_Sheet1.Columns.Get(2).Label = "Type";
            this.sprSearchGS_Sheet1.Columns.Get(2).Locked = true;
            this.sprSearchGS_Sheet1.Columns.Get(2).Width = 98F;
            this.sprSearchGS_Sheet1.Columns.Get(3).CellType = checkBoxCellType142;
            this.sprSearchGS_Sheet1.Columns.Get(3).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.sprSearchGS_Sheet1.Columns.Get(3).Label = "Tick";
            this.sprSearchGS_Sheet1.Columns.Get(3).Locked = false;
            this.sprSearchGS_Sheet1.Columns.Get(3).Width = 76F;
            this.sprSearchGS_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.sprSearchGS_Sheet1.VisualStyles = FarPoint.Win.VisualStyles.On;
            this.sprSearchGS_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.CustomFormat = "dd/MM/yyyy";
            this.dateTimePicker1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker1.Location = new System.Drawing.Point(632, 940);
            this.dateTimePicker1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(193, 27);
            this.dateTimePicker1.TabIndex = 4;
            // 
            // txt_SearchGS
            // 
            this.txt_SearchGS.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.txt_SearchGS.Location = new System.Drawing.Point(321, 63);
            this.txt_SearchGS.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txt_SearchGS.Name = "txt_SearchGS";
            this.txt_SearchGS.Size = new System.Drawing.Size(351, 27);
            this.txt_SearchGS.TabIndex = 243;
            this.txt_SearchGS.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_SearchGS_KeyDown);
            // 
            // btnSaveBankDetails
            // 
            this.btnSaveBankDetails.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.btnSaveBankDetails.Location = new System.Drawing.Point(205, 1022);
            this.btnSaveBankDetails.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnSaveBankDetails.Name = "btnSaveBankDetails";
            this.btnSaveBankDetails.Size = new System.Drawing.Size(127, 36);
            this.btnSaveBankDetails.TabIndex = 1;
            this.btnSaveBankDetails.Text = "Save";
            this.btnSaveBankDetails.UseVisualStyleBackColor = true;
            this.btnSaveBankDetails.Click += new System.EventHandler(this.btnSaveBankDetails_Click);
            // 
            // btn_Search
            // 
            this.btn_Search.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.btn_Search.Location = new System.Drawing.Point(675, 60);
            this.btn_Search.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btn_Search.Name = "btn_Search";
            this.btn_Search.Size = new System.Drawing.Size(92, 30);
            this.btn_Search.TabIndex = 244;
            this.btn_Search.Text = "Search";
            this.btn_Search.UseVisualStyleBackColor = true;
            this.btn_Search.Click += new System.EventHandler(this.btn_Search_Click);
            // 
            // chkSearchMaximise
            // 
            this.chkSearchMaximise.AutoSize = true;
            this.chkSearchMaximise.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.chkSearchMaximise.Location = new System.Drawing.Point(781, 62);
            this.chkSearchMaximise.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.chkSearchMaximise.Name = "chkSearchMaximise";
            this.chkSearchMaximise.Size = new System.Drawing.Size(135, 24);
            this.chkSearchMaximise.TabIndex = 246;
            this.chkSearchMaximise.Text = "Maximize List";
            this.toolTip1.SetToolTip(this.chkSearchMaximise, "Tick, To maximised search data list");
            this.chkSearchMaximise.UseVisualStyleBackColor = true;
            this.chkSearchMaximise.CheckedChanged += new System.EventHandler(this.chkSearchMaximise_CheckedChanged);
            // 
            // txt_ver_desi
            // 
            this.txt_ver_desi.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.txt_ver_desi.Location = new System.Drawing.Point(239, 944);
            this.txt_ver_desi.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txt_ver_desi.Name = "txt_ver_desi";
            this.txt_ver_desi.ReadOnly = true;
            this.txt_ver_desi.Size = new System.Drawing.Size(309, 27);
            this.txt_ver_desi.TabIndex = 2;
            // 
            // spr_Goods
            // 
            this.spr_Goods.AccessibleDescription = "spr_Goods, Sheet1, Row 0, Column 0, ";
            this.spr_Goods.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right;
            this.spr_Goods.BackColor = System.Drawing.Color.Transparent;
            this.spr_Goods.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.spr_Goods.ClipboardOptions = FarPoint.Win.Spread.ClipboardOptions.NoHeaders;
            this.spr_Goods.ContextMenuStrip = this.mnuDelete;
            this.spr_Goods.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.spr_Goods.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.AsNeeded;
            this.spr_Goods.Location = new System.Drawing.Point(20, 260);
            this.spr_Goods.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.spr_Goods.Name = "spr_Goods";
            this.spr_Goods.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.spr_Goods.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.spr_Goods_Sheet1});
            this.spr_Goods.Size = new System.Drawing.Size(1061, 142);
            this.spr_Goods.TabIndex = 2;
            this.spr_Goods.VerticalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.AsNeeded;
            this.spr_Goods.VisualStyles = FarPoint.Win.VisualStyles.On;
            this.spr_Goods.MouseDown += new System.Windows.Forms.MouseEventHandler(this.spr_Goods_MouseDown);
            // 
            // spr_Goods_Sheet1
            // 
            this.spr_Goods_Sheet1.Reset();
            this.spr_Goods_Sheet1.SheetName = "Sheet1";
            // Formulas and custom names must be loaded with R1C1 reference style
            this.spr_Goods_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.spr_Goods_Sheet1.ColumnCount = 2;
            this.spr_Goods_Sheet1.RowCount = 5;
            this.spr_Goods_Sheet1.ColumnHeader.Cells.Get(0, 0).Value = "HSN Code";
            this.spr_Goods_Sheet1.ColumnHeader.Cells.Get(0, 1).Value = "Description of Goods";
            this.spr_Goods_Sheet1.ColumnHeader.Columns.Default.VisualStyles = FarPoint.Win.VisualStyles.On;
            this.spr_Goods_Sheet1.ColumnHeader.DefaultStyle.Parent = "HeaderDefault";
            this.spr_Goods_Sheet1.ColumnHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.On;
            this.spr_Goods_Sheet1.ColumnHeader.Rows.Default.VisualStyles = FarPoint.Win.VisualStyles.On;
            this.spr_Goods_Sheet1.ColumnHeader.Rows.Get(0).Height = 28F;
            textCellType77.MaxLength = 2147483647;
            textCellType77.Multiline = true;
            textCellType77.WordWrap = true;
            this.spr_Goods_Sheet1.Columns.Get(0).CellType = textCellType77;
            this.spr_Goods_Sheet1.Columns.Get(0).Label = "HSN Code";
            this.spr_Goods_Sheet1.Columns.Get(0).Locked = true;
            this.spr_Goods_Sheet1.Columns.Get(0).Width = 162F;
            textCellType78.MaxLength = 2147483647;
            textCellType78.Multiline = true;
            textCellType78.WordWrap = true;
            this.spr_Goods_Sheet1.Columns.Get(1).CellType = textCellType78;
            this.spr_Goods_Sheet1.Columns.Get(1).Label = "Description of Goods";
            this.spr_Goods_Sheet1.Columns.Get(1).Locked = true;
            this.spr_Goods_Sheet1.Columns.Get(1).Width = 628F;
            this.spr_Goods_Sheet1.RowHeader.Columns.Default.Resizable = true;
            this.spr_Goods_Sheet1.RowHeader.Columns.Default.VisualStyles = FarPoint.Win.VisualStyles.On;
            this.spr_Goods_Sheet1.RowHeader.DefaultStyle.Parent = "RowHeaderDefault";
            this.spr_Goods_Sheet1.RowHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.On;
            this.spr_Goods_Sheet1.RowHeader.Rows.Default.VisualStyles = FarPoint.Win.VisualStyles.On;
            this.spr_Goods_Sheet1.Rows.Default.Height = 25F;
            this.spr_Goods_Sheet1.Rows.Get(0).Height = 20F;
            this.spr_Goods_Sheet1.Rows.Get(1).Height = 19F;
            this.spr_Goods_Sheet1.VisualStyles = FarPoint.Win.VisualStyles.On;
            this.spr_Goods_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.label43.Location = new System.Drawing.Point(17, 425);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(330, 18);
            this.label43.TabIndex = 297;
            this.label43.Text = "Details of Services offered by the business";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label31.Location = new System.Drawing.Point(33, 949);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(98, 20);
            this.label31.TabIndex = 293;
            this.label31.Text = "Designation";
            // 
            // spr_Services
            // 
            this.spr_Services.AccessibleDescription = "spr_Services, Sheet1, Row 0, Column 0, ";
            this.spr_Services.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right;
            this.spr_Services.BackColor = System.Drawing.Color.Transparent;
            this.spr_Services.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.spr_Services.ClipboardOptions = FarPoint.Win.Spread.ClipboardOptions.NoHeaders;
            this.spr_Services.ContextMenuStrip = this.mnuDelete;
            this.spr_Services.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.spr_Services.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.AsNeeded;
            this.spr_Services.Location = new System.Drawing.Point(19, 462);
            this.spr_Services.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.spr_Services.Name = "spr_Services";
            this.spr_Services.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.spr_Services.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.spr_Services_Sheet1});
            this.spr_Services.Size = new System.Drawing.Size(911, 147);
            this.spr_Services.TabIndex = 2;
            this.spr_Services.VerticalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.AsNeeded;
            this.spr_Services.VisualStyles = FarPoint.Win.VisualStyles.On;
            this.spr_Services.MouseDown += new System.Windows.Forms.MouseEventHandler(this.spr_Services_MouseDown);
            // 
            // spr_Services_Sheet1
            // 
            this.spr_Services_Sheet1.Reset();
            this.spr_Services_Sheet1.SheetName = "Sheet1";
            // Formulas and custom names must be loaded with R1C1 reference style
            this.spr_Services_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.spr_Services_Sheet1.ColumnCount = 2;
            this.spr_Services_Sheet1.RowCount = 5;
            this.spr_Services_Sheet1.ColumnHeader.Cells.Get(0, 0).Value = "SAC Code";
            this.spr_Services_Sheet1.ColumnHeader.Cells.Get(0, 1).Value = "Description of Services";
            this.spr_Services_Sheet1.ColumnHeader.Columns.Default.VisualStyles = FarPoint.Win.VisualStyles.On;
            this.spr_Services_Sheet1.ColumnHeader.DefaultStyle.Parent = "HeaderDefault";
            this.spr_Services_Sheet1.ColumnHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.On;
            this.spr_Services_Sheet1.ColumnHeader.Rows.Default.VisualStyles = FarPoint.Win.VisualStyles.On;
            this.spr_Services_Sheet1.ColumnHeader.Rows.Get(0).Height = 28F;
            textCellType79.MaxLength = 2147483647;
            textCellType79.Multiline = true;
            textCellType79.WordWrap = true;
            this.spr_Services_Sheet1.Columns.Get(0).CellType = textCellType79;
            this.spr_Services_Sheet1.Columns.Get(0).Label = "SAC Code";
            this.spr_Services_Sheet1.Columns.Get(0).Locked = true;
            this.spr_Services_Sheet1.Columns.Get(0).Width = 162F;
            textCellType80.MaxLength = 2147483647;
            textCellType80.Multiline = true;
            textCellType80.WordWrap = true;
            this.spr_Services_Sheet1.Columns.Get(1).CellType = textCellType80;
            this.spr_Services_Sheet1.Columns.Get(1).Label = "Description of Services";
            this.spr_Services_Sheet1.Columns.Get(1).Locked = true;
            this.spr_Services_Sheet1.Columns.Get(1).Width = 454F;
            this.spr_Services_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.spr_Services_Sheet1.RowHeader.Columns.Default.VisualStyles = FarPoint.Win.VisualStyles.On;
            this.spr_Services_Sheet1.RowHeader.DefaultStyle.Parent = "RowHeaderDefault";
            this.spr_Services_Sheet1.RowHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.On;
            this.spr_Services_Sheet1.RowHeader.Rows.Default.VisualStyles = FarPoint.Win.VisualStyles.On;
            this.spr_Services_Sheet1.Rows.Default.Height = 25F;
            this.spr_Services_Sheet1.Rows.Get(0).Height = 20F;
            this.spr_Services_Sheet1.Rows.Get(1).Height = 19F;
            this.spr_Services_Sheet1.VisualStyles = FarPoint.Win.VisualStyles.On;
            this.spr_Services_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // txt_ver_Place
            // 
            this.txt_ver_Place.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.txt_ver_Place.Location = new System.Drawing.Point(632, 910);
            this.txt_ver_Place.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txt_ver_Place.Name = "txt_ver_Place";
            this.txt_ver_Place.Size = new System.Drawing.Size(195, 27);
            this.txt_ver_Place.TabIndex = 3;
            // 
            // chkVer
            // 
            this.chkVer.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.chkVer.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.chkVer.Location = new System.Drawing.Point(51, 859);
            this.chkVer.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.chkVer.Name = "chkVer";
            this.chkVer.Size = new System.Drawing.Size(840, 38);
            this.chkVer.TabIndex = 0;
            this.chkVer.Text = " I hereby solemnly affirm and declare that the information given herein above is tr" +
                "ue and correct to the best of my knowledge and belief and \r\n nothing has been co" +
                "ncealed therefrom.\r\n";
            this.chkVer.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.chkVer.UseVisualStyleBackColor = true;
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label33.Location = new System.Drawing.Point(33, 908);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(164, 20);
            this.label33.TabIndex = 289;
            this.label33.Text = "Authorized Signatory";
            // 
            // cmb_ver_asig
            // 
            this.cmb_ver_asig.DisplayMember = "Text";
            this.cmb_ver_asig.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_ver_asig.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.cmb_ver_asig.FormattingEnabled = true;
            this.cmb_ver_asig.Location = new System.Drawing.Point(239, 908);
            this.cmb_ver_asig.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cmb_ver_asig.Name = "cmb_ver_asig";
            this.cmb_ver_asig.Size = new System.Drawing.Size(311, 28);
            this.cmb_ver_asig.TabIndex = 1;
            this.cmb_ver_asig.ValueMember = "Value";
            this.cmb_ver_asig.SelectedIndexChanged += new System.EventHandler(this.cmb_ver_asig_SelectedIndexChanged);
            // 
            // TabRegistration
            // 
            this.TabRegistration.ContextMenuStrip = this.mnuDelete;
            // Sized before its pages are added: Mono gives each page its size then, and anchors the page's controls to it.
            this.TabRegistration.Size = new System.Drawing.Size(1130, 773);
            this.TabRegistration.Controls.Add(this.tpBusDetails);
            this.TabRegistration.Controls.Add(this.tpPromoters);
            this.TabRegistration.Controls.Add(this.tpAuthSignatory);
            this.TabRegistration.Controls.Add(this.tpPricPlaceBusiness);
            this.TabRegistration.Controls.Add(this.tpAddPlaceBusiness);
            this.TabRegistration.Controls.Add(this.tpGoodsServices);
            this.TabRegistration.Controls.Add(this.tabPage1);
            this.TabRegistration.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabRegistration.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.TabRegistration.ItemSize = new System.Drawing.Size(20, 50);
            this.TabRegistration.Location = new System.Drawing.Point(0, 0);
            this.TabRegistration.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.TabRegistration.Name = "TabRegistration";
            this.TabRegistration.Padding = new System.Drawing.Point(10, 10);
            this.TabRegistration.SelectedIndex = 0;
            this.TabRegistration.TabIndex = 0;
            this.TabRegistration.SelectedIndexChanged += new System.EventHandler(this.TabRegistration_SelectedIndexChanged);
            // 
            // tpPromoters
            // 
            this.tpPromoters.AutoScroll = true;
            this.tpPromoters.Controls.Add(this.label19);
            this.tpPromoters.Controls.Add(this.groupBox12);
            this.tpPromoters.Location = new System.Drawing.Point(4, 54);
            this.tpPromoters.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tpPromoters.Name = "tpPromoters";
            this.tpPromoters.Padding = new System.Windows.Forms.Padding(0, 0, 0, 20);
            this.tpPromoters.Size = new System.Drawing.Size(1122, 715);
            this.tpPromoters.TabIndex = 1;
            this.tpPromoters.Text = "Promoters/Partners";
            this.tpPromoters.UseVisualStyleBackColor = true;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.label19.Location = new System.Drawing.Point(11, 10);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(201, 18);
            this.label19.TabIndex = 157;
            this.label19.Text = "List of Promoter / Partner";
            // 
            // groupBox12
            // 
            this.groupBox12.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.groupBox12.BackColor = System.Drawing.Color.AliceBlue;
            this.groupBox12.Controls.Add(this.fpSpread_pd_Directors);
            this.groupBox12.Controls.Add(this.btn_pd_SaveContinue);
            this.groupBox12.Location = new System.Drawing.Point(15, 32);
            this.groupBox12.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox12.Size = new System.Drawing.Size(1107, 670);
            this.groupBox12.TabIndex = 157;
            this.groupBox12.TabStop = false;
            // 
            // fpSpread_pd_Directors
            // 
            this.fpSpread_pd_Directors.AccessibleDescription = "fpSpread_pd_Directors, Sheet1, Row 0, Column 0, ";
            this.fpSpread_pd_Directors.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right;
            this.fpSpread_pd_Directors.BackColor = System.Drawing.Color.Transparent;
            this.fpSpread_pd_Directors.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.fpSpread_pd_Directors.ClipboardOptions = FarPoint.Win.Spread.ClipboardOptions.NoHeaders;
            this.fpSpread_pd_Directors.ContextMenuStrip = this.mnuDelete;
            this.fpSpread_pd_Directors.EditModeReplace = true;
            this.fpSpread_pd_Directors.Font = new System.Drawing.Font("Arial", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.fpSpread_pd_Directors.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.AsNeeded;
            this.fpSpread_pd_Directors.Location = new System.Drawing.Point(15, 21);
            this.fpSpread_pd_Directors.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.fpSpread_pd_Directors.Name = "fpSpread_pd_Directors";
            this.fpSpread_pd_Directors.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fpSpread_pd_Directors.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.fpSpread_pd_Directors_Sheet1});
            this.fpSpread_pd_Directors.Size = new System.Drawing.Size(1074, 240);
            this.fpSpread_pd_Directors.TabIndex = 158;
            this.fpSpread_pd_Directors.VisualStyles = FarPoint.Win.VisualStyles.On;
            this.fpSpread_pd_Directors.Advance += new FarPoint.Win.Spread.AdvanceEventHandler(this.fpSpread_pd_Directors_Advance);
            this.fpSpread_pd_Directors.EnterCell += new FarPoint.Win.Spread.EnterCellEventHandler(this.fpSpread_pd_Directors_EnterCell);
            this.fpSpread_pd_Directors.ButtonClicked += new FarPoint.Win.Spread.EditorNotifyEventHandler(this.fpSpread_pd_Directors_ButtonClicked);
            this.fpSpread_pd_Directors.ComboCloseUp += new FarPoint.Win.Spread.EditorNotifyEventHandler(this.fpSpread_pd_Directors_ComboCloseUp);
            this.fpSpread_pd_Directors.MouseDown += new System.Windows.Forms.MouseEventHandler(this.fpSpread_pd_Directors_MouseDown);
            // 
            // fpSpread_pd_Directors_Sheet1
            // 
            this.fpSpread_pd_Directors_Sheet1.Reset();
            this.fpSpread_pd_Directors_Sheet1.SheetName = "Sheet1";
            // Formulas and custom names must be loaded with R1C1 reference style
            this.fpSpread_pd_Directors_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.fpSpread_pd_Directors_Sheet1.ColumnCount = 30;
            this.fpSpread_pd_Directors_Sheet1.RowCount = 1;
            this.fpSpread_pd_Directors_Sheet1.Cells.Get(0, 0).Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.fpSpread_pd_Directors_Sheet1.Cells.Get(0, 0).VisualStyles = FarPoint.Win.VisualStyles.On;
            this.fpSpread_pd_Directors_Sheet1.Cells.Get(0, 1).VisualStyles = FarPoint.Win.VisualStyles.On;
            this.fpSpread_pd_Directors_Sheet1.Cells.Get(0, 2).VisualStyles = FarPoint.Win.VisualStyles.On;
            this.fpSpread_pd_Directors_Sheet1.ColumnHeader.Cells.Get(0, 0).Value = "ID";
            this.fpSpread_pd_Directors_Sheet1.ColumnHeader.Cells.Get(0, 1).Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.fpSpread_pd_Directors_Sheet1.ColumnHeader.Cells.Get(0, 1).Value = "First Name";
            this.fpSpread_pd_Directors_Sheet1.ColumnHeader.Cells.Get(0, 2).Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.fpSpread_pd_Directors_Sheet1.ColumnHeader.Cells.Get(0, 2).Value = "Middle Name";
            this.fpSpread_pd_Directors_Sheet1.ColumnHeader.Cells.Get(0, 3).Value = "Last Name";
            this.fpSpread_pd_Directors_Sheet1.ColumnHeader.Cells.Get(0, 4).Value = "Father First Name";
            this.fpSpread_pd_Directors_Sheet1.ColumnHeader.Cells.Get(0, 5).Value = "Father Middle Name";
            this.fpSpread_pd_Directors_Sheet1.ColumnHeader.Cells.Get(0, 6).Value = "Father Last Name";
            this.fpSpread_pd_Directors_Sheet1.ColumnHeader.Cells.Get(0, 7).Value = "Date of Birth";
            this.fpSpread_pd_Directors_Sheet1.ColumnHeader.Cells.Get(0, 8).Value = "Mobile Number";
            this.fpSpread_pd_Directors_Sheet1.ColumnHeader.Cells.Get(0, 9).Value = "Email Address";
            this.fpSpread_pd_Directors_Sheet1.ColumnHeader.Cells.Get(0, 10).Value = "Gender";
            this.fpSpread_pd_Directors_Sheet1.ColumnHeader.Cells.Get(0, 11).Value = "STD";
            this.fpSpread_pd_Directors_Sheet1.ColumnHeader.Cells.Get(0, 12).Value = "Telephone Number";
            this.fpSpread_pd_Directors_Sheet1.ColumnHeader.Cells.Get(0, 13).Value = "Designation";
            this.fpSpread_pd_Directors_Sheet1.ColumnHeader.Cells.Get(0, 14).Value = "PAN";
            this.fpSpread_pd_Directors_Sheet1.ColumnHeader.Cells.Get(0, 15).Value = "Direct Identification Number";
            this.fpSpread_pd_Directors_Sheet1.ColumnHeader.Cells.Get(0, 16).Value = "Aadhar Number";
            this.fpSpread_pd_Directors_Sheet1.ColumnHeader.Cells.Get(0, 17).Value = "Indian";
            this.fpSpread_pd_Directors_Sheet1.ColumnHeader.Cells.Get(0, 18).Value = "Passport Number";
            this.fpSpread_pd_Directors_Sheet1.ColumnHeader.Cells.Get(0, 19).Value = "Building No/Flat No";
            this.fpSpread_pd_Directors_Sheet1.ColumnHeader.Cells.Get(0, 20).Value = "Floor No";
            this.fpSpread_pd_Directors_Sheet1.ColumnHeader.Cells.Get(0, 21).Value = "Name of Primises/Building";
            this.fpSpread_pd_Directors_Sheet1.ColumnHeader.Cells.Get(0, 22).Value = "Road/Street";
            this.fpSpread_pd_Directors_Sheet1.ColumnHeader.Cells.Get(0, 23).Value = "Locality/Village";
            this.fpSpread_pd_Directors_Sheet1.ColumnHeader.Cells.Get(0, 24).Value = "State";
            this.fpSpread_pd_Directors_Sheet1.ColumnHeader.Cells.Get(0, 25).Value = "District";
            this.fpSpread_pd_Directors_Sheet1.ColumnHeader.Cells.Get(0, 26).Value = "Pin Code";
            this.fpSpread_pd_Directors_Sheet1.ColumnHeader.Cells.Get(0, 27).Value = "Upload Photograph";
            this.fpSpread_pd_Directors_Sheet1.ColumnHeader.Cells.Get(0, 28).Value = "File Name";
            this.fpSpread_pd_Directors_Sheet1.ColumnHeader.Cells.Get(0, 29).Value = "Authrize Signatory";
            this.fpSpread_pd_Directors_Sheet1.ColumnHeader.Columns.Default.VisualStyles = FarPoint.Win.VisualStyles.On;
            this.fpSpread_pd_Directors_Sheet1.ColumnHeader.DefaultStyle.BackColor = System.Drawing.Color.Transparent;
            this.fpSpread_pd_Directors_Sheet1.ColumnHeader.DefaultStyle.Parent = "HeaderDefault";
            this.fpSpread_pd_Directors_Sheet1.ColumnHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.On;
            this.fpSpread_pd_Directors_Sheet1.ColumnHeader.Rows.Default.VisualStyles = FarPoint.Win.VisualStyles.On;
            this.fpSpread_pd_Directors_Sheet1.ColumnHeader.Rows.Get(0).Height = 50F;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(0).Label = "ID";
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(0).Visible = false;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(0).Width = 229F;
            textCellType81.MaxLength = 2147483647;
            textCellType81.Multiline = true;
            textCellType81.WordWrap = true;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(1).CellType = textCellType81;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(1).Label = "First Name";
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(1).Locked = false;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(1).VisualStyles = FarPoint.Win.VisualStyles.On;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(1).Width = 121F;
            textCellType82.MaxLength = 2147483647;
            textCellType82.Multiline = true;
            textCellType82.WordWrap = true;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(2).CellType = textCellType82;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(2).Label = "Middle Name";
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(2).Locked = false;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(2).VisualStyles = FarPoint.Win.VisualStyles.On;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(2).Width = 118F;
            textCellType83.MaxLength = 2147483647;
            textCellType83.Multiline = true;
            textCellType83.WordWrap = true;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(3).CellType = textCellType83;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(3).Label = "Last Name";
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(3).Width = 108F;
            textCellType84.MaxLength = 2147483647;
            textCellType84.Multiline = true;
            textCellType84.WordWrap = true;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(4).CellType = textCellType84;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(4).Label = "Father First Name";
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(4).Width = 129F;
            textCellType85.MaxLength = 2147483647;
            textCellType85.Multiline = true;
            textCellType85.WordWrap = true;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(5).CellType = textCellType85;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(5).Label = "Father Middle Name";
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(5).Width = 140F;
            textCellType86.MaxLength = 2147483647;
            textCellType86.Multiline = true;
            textCellType86.WordWrap = true;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(6).CellType = textCellType86;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(6).Label = "Father Last Name";
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(6).Width = 104F;
            maskCellType25.Mask = "##-##-####";
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(7).CellType = maskCellType25;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(7).Label = "Date of Birth";
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(7).Width = 99F;
            numberCellType25.DecimalPlaces = 0;
            numberCellType25.MaximumValue = 9999999999D;
            numberCellType25.MinimumValue = 0D;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(8).CellType = numberCellType25;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(8).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Left;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(8).Label = "Mobile Number";
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(8).Width = 114F;
            textCellType87.MaxLength = 2147483647;
            textCellType87.Multiline = true;
            textCellType87.WordWrap = true;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(9).CellType = textCellType87;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(9).Label = "Email Address";
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(9).Width = 187F;
            comboBoxCellType59.ButtonAlign = FarPoint.Win.ButtonAlign.Right;
            comboBoxCellType59.ItemData = new string[] {
            "Male",
            "Female",
            "Others"};
            comboBoxCellType59.Items = new string[] {
            "Male",
            "Female",
            "Others"};
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(10).CellType = comboBoxCellType59;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(10).Label = "Gender";
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(10).Width = 83F;
            maskCellType26.Mask = "####";
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(11).CellType = maskCellType26;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(11).Label = "STD";
            numberCellType26.DecimalPlaces = 0;
            numberCellType26.MaximumValue = 9999999999D;
            numberCellType26.MinimumValue = 0D;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(12).CellType = numberCellType26;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(12).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Left;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(12).Label = "Telephone Number";
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(12).Width = 161F;
            textCellType88.MaxLength = 2147483647;
            textCellType88.Multiline = true;
            textCellType88.WordWrap = true;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(13).CellType = textCellType88;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(13).Label = "Designation";
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(13).Width = 122F;
            maskCellType27.Mask = "UUUUU####U";
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(14).CellType = maskCellType27;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(14).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Left;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(14).Label = "PAN";
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(14).Width = 116F;
            numberCellType27.DecimalPlaces = 0;
            numberCellType27.FixedPoint = false;
            numberCellType27.MaximumValue = 99999999D;
            numberCellType27.MinimumValue = 0D;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(15).CellType = numberCellType27;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(15).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Left;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(15).Label = "Direct Identification Number";
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(15).Width = 153F;
            textCellType89.MaxLength = 15;
            textCellType89.Multiline = true;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(16).CellType = textCellType89;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(16).Label = "Aadhar Number";
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(16).Width = 124F;
            comboBoxCellType60.ButtonAlign = FarPoint.Win.ButtonAlign.Right;
            comboBoxCellType60.Items = new string[] {
            "Yes",
            "No"};
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(17).CellType = comboBoxCellType60;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(17).Label = "Indian";
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(17).Width = 80F;
            textCellType90.MaxLength = 2147483647;
            textCellType90.Multiline = true;
            textCellType90.WordWrap = true;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(18).CellType = textCellType90;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(18).Label = "Passport Number";
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(18).Width = 159F;
            textCellType91.MaxLength = 2147483647;
            textCellType91.Multiline = true;
            textCellType91.WordWrap = true;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(19).CellType = textCellType91;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(19).Label = "Building No/Flat No";
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(19).Width = 133F;
            textCellType92.MaxLength = 2147483647;
            textCellType92.Multiline = true;
            textCellType92.WordWrap = true;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(20).CellType = textCellType92;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(20).Label = "Floor No";
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(20).Width = 102F;
            textCellType93.MaxLength = 2147483647;
            textCellType93.Multiline = true;
            textCellType93.WordWrap = true;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(21).CellType = textCellType93;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(21).Label = "Name of Primises/Building";
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(21).Width = 151F;
            textCellType94.MaxLength = 2147483647;
            textCellType94.Multiline = true;
            textCellType94.WordWrap = true;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(22).CellType = textCellType94;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(22).Label = "Road/Street";
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(22).Width = 185F;
            textCellType95.MaxLength = 2147483647;
            textCellType95.Multiline = true;
            textCellType95.WordWrap = true;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(23).CellType = textCellType95;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(23).Label = "Locality/Village";
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(23).Width = 117F;
            comboBoxCellType61.ButtonAlign = FarPoint.Win.ButtonAlign.Right;
            comboBoxCellType61.EditorValue = FarPoint.Win.Spread.CellType.EditorValue.ItemData;
            comboBoxCellType61.ItemData = new string[] {
            "37",
            "35",
            "12",
            "18",
            "10",
            "04",
            "22",
            "26",
            "25",
            "07",
            "30",
            "24",
            "06",
            "02",
            "01",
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
            "03",
            "08",
            "11",
            "33",
            "36",
            "16",
            "09",
            "05",
            "19"};
            comboBoxCellType61.Items = new string[] {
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
            comboBoxCellType61.MaxDrop = 28;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(24).CellType = comboBoxCellType61;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(24).Label = "State";
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(24).Width = 229F;
            comboBoxCellType62.ButtonAlign = FarPoint.Win.ButtonAlign.Right;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(25).CellType = comboBoxCellType62;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(25).Label = "District";
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(25).Width = 229F;
            numberCellType28.DecimalPlaces = 0;
            numberCellType28.MaximumValue = 999999D;
            numberCellType28.MinimumValue = 0D;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(26).CellType = numberCellType28;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(26).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Left;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(26).Label = "Pin Code";
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(26).Width = 113F;
            buttonCellType15.ButtonColor2 = System.Drawing.SystemColors.ButtonFace;
            buttonCellType15.Text = "Browse";
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(27).CellType = buttonCellType15;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(27).Label = "Upload Photograph";
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(27).Width = 136F;
            textCellType96.MaxLength = 2147483647;
            textCellType96.Multiline = true;
            textCellType96.WordWrap = true;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(28).CellType = textCellType96;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(28).Label = "File Name";
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(28).Width = 229F;
            comboBoxCellType63.ButtonAlign = FarPoint.Win.ButtonAlign.Right;
            comboBoxCellType63.Items = new string[] {
            "Yes",
            "No"};
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(29).CellType = comboBoxCellType63;
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(29).Label = "Authrize Signatory";
            this.fpSpread_pd_Directors_Sheet1.Columns.Get(29).Width = 107F;
            this.fpSpread_pd_Directors_Sheet1.FrozenColumnCount = 3;
            this.fpSpread_pd_Directors_Sheet1.RowHeader.Columns.Default.Resizable = true;
            this.fpSpread_pd_Directors_Sheet1.RowHeader.Columns.Default.VisualStyles = FarPoint.Win.VisualStyles.On;
            this.fpSpread_pd_Directors_Sheet1.RowHeader.DefaultStyle.BackColor = System.Drawing.Color.Transparent;
            this.fpSpread_pd_Directors_Sheet1.RowHeader.DefaultStyle.Parent = "RowHeaderDefault";
            this.fpSpread_pd_Directors_Sheet1.RowHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.On;
            this.fpSpread_pd_Directors_Sheet1.RowHeader.Rows.Default.VisualStyles = FarPoint.Win.VisualStyles.On;
            this.fpSpread_pd_Directors_Sheet1.Rows.Get(0).Height = 30F;
            this.fpSpread_pd_Directors_Sheet1.SheetCornerStyle.BackColor = System.Drawing.Color.Transparent;
            this.fpSpread_pd_Directors_Sheet1.SheetCornerStyle.Parent = "CornerDefault";
            this.fpSpread_pd_Directors_Sheet1.SheetCornerStyle.VisualStyles = FarPoint.Win.VisualStyles.On;
            this.fpSpread_pd_Directors_Sheet1.VisualStyles = FarPoint.Win.VisualStyles.On;
            this.fpSpread_pd_Directors_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            this.fpSpread_pd_Directors.SetViewportLeftColumn(0, 0, 3);
            this.fpSpread_pd_Directors.SetActiveViewport(0, 0, -1);
            // 
            // btn_pd_SaveContinue
            // 
            this.btn_pd_SaveContinue.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.btn_pd_SaveContinue.Location = new System.Drawing.Point(381, 286);
            this.btn_pd_SaveContinue.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btn_pd_SaveContinue.Name = "btn_pd_SaveContinue";
            this.btn_pd_SaveContinue.Size = new System.Drawing.Size(141, 33);
            this.btn_pd_SaveContinue.TabIndex = 3;
            this.btn_pd_SaveContinue.Text = "&Save";
            this.btn_pd_SaveContinue.UseVisualStyleBackColor = true;
            this.btn_pd_SaveContinue.Click += new System.EventHandler(this.btn_pd_SaveContinue_Click);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.panel3);
            this.tabPage1.Location = new System.Drawing.Point(4, 54);
            this.tabPage1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(1122, 715);
            this.tabPage1.TabIndex = 6;
            this.tabPage1.Text = "New User Creation";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // panel3
            // 
            this.panel3.AutoScroll = true;
            this.panel3.BackColor = System.Drawing.Color.AliceBlue;
            this.panel3.Controls.Add(this.label15);
            this.panel3.Controls.Add(this.msk_DOB);
            this.panel3.Controls.Add(this.linkLabel1);
            this.panel3.Controls.Add(this.btn_UploadNewUser);
            this.panel3.Controls.Add(this.txt_NewUserPMobile);
            this.panel3.Controls.Add(this.label18);
            this.panel3.Controls.Add(this.label41);
            this.panel3.Controls.Add(this.ChkNewUShowNewPass);
            this.panel3.Controls.Add(this.txt_NewUserEmp);
            this.panel3.Controls.Add(this.txt_NewUserProId);
            this.panel3.Controls.Add(this.label40);
            this.panel3.Controls.Add(this.ChkNewUShowPass);
            this.panel3.Controls.Add(this.txt_NewUserCommser);
            this.panel3.Controls.Add(this.label22);
            this.panel3.Controls.Add(this.label36);
            this.panel3.Controls.Add(this.txt_NewUserPass);
            this.panel3.Controls.Add(this.txt_NewUserMother);
            this.panel3.Controls.Add(this.label26);
            this.panel3.Controls.Add(this.label37);
            this.panel3.Controls.Add(this.txt_NewUserEmail);
            this.panel3.Controls.Add(this.label38);
            this.panel3.Controls.Add(this.label34);
            this.panel3.Controls.Add(this.label39);
            this.panel3.Controls.Add(this.txt_NewUserName);
            this.panel3.Controls.Add(this.label23);
            this.panel3.Controls.Add(this.txt_NewUserReconfPass);
            this.panel3.Controls.Add(this.label28);
            this.panel3.Controls.Add(this.label27);
            this.panel3.Controls.Add(this.txt_NewUserMobile);
            this.panel3.Controls.Add(this.txt_NewUserNewPass);
            this.panel3.Controls.Add(this.label25);
            this.panel3.Controls.Add(this.label35);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1122, 715);
            this.panel3.TabIndex = 0;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.label15.Location = new System.Drawing.Point(13, 18);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(106, 18);
            this.label15.TabIndex = 85;
            this.label15.Text = "Login Details";
            // 
            // msk_DOB
            // 
            this.msk_DOB.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.msk_DOB.Location = new System.Drawing.Point(601, 345);
            this.msk_DOB.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.msk_DOB.Mask = "##-##-####";
            this.msk_DOB.Name = "msk_DOB";
            this.msk_DOB.Size = new System.Drawing.Size(317, 27);
            this.msk_DOB.TabIndex = 83;
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.linkLabel1.Location = new System.Drawing.Point(935, 52);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(44, 20);
            this.linkLabel1.TabIndex = 84;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Help";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // btn_UploadNewUser
            // 
            this.btn_UploadNewUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.btn_UploadNewUser.Location = new System.Drawing.Point(776, 556);
            this.btn_UploadNewUser.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btn_UploadNewUser.Name = "btn_UploadNewUser";
            this.btn_UploadNewUser.Size = new System.Drawing.Size(120, 28);
            this.btn_UploadNewUser.TabIndex = 81;
            this.btn_UploadNewUser.Text = "Upload Data";
            this.btn_UploadNewUser.UseVisualStyleBackColor = true;
            this.btn_UploadNewUser.Click += new System.EventHandler(this.btn_UploadNewUser_Click);
            // 
            // txt_NewUserPMobile
            // 
            this.txt_NewUserPMobile.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.txt_NewUserPMobile.Location = new System.Drawing.Point(601, 514);
            this.txt_NewUserPMobile.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txt_NewUserPMobile.Multiline = true;
            this.txt_NewUserPMobile.Name = "txt_NewUserPMobile";
            this.txt_NewUserPMobile.Size = new System.Drawing.Size(317, 22);
            this.txt_NewUserPMobile.TabIndex = 80;
            // 
            // label18
            // 
            this.label18.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label18.Location = new System.Drawing.Point(36, 50);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(179, 25);
            this.label18.TabIndex = 0;
            this.label18.Text = "Provisional ID *";
            this.toolTip1.SetToolTip(this.label18, "as provided by Tax Authority");
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label41.Location = new System.Drawing.Point(36, 519);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(457, 20);
            this.label41.TabIndex = 79;
            this.label41.Text = "Personal mobile number of proprietor/Authorized Signatory *";
            // 
            // ChkNewUShowNewPass
            // 
            this.ChkNewUShowNewPass.AutoSize = true;
            this.ChkNewUShowNewPass.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.ChkNewUShowNewPass.Location = new System.Drawing.Point(877, 194);
            this.ChkNewUShowNewPass.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ChkNewUShowNewPass.Name = "ChkNewUShowNewPass";
            this.ChkNewUShowNewPass.Size = new System.Drawing.Size(72, 24);
            this.ChkNewUShowNewPass.TabIndex = 82;
            this.ChkNewUShowNewPass.Text = "Show";
            this.ChkNewUShowNewPass.UseVisualStyleBackColor = true;
        }
    }
}
