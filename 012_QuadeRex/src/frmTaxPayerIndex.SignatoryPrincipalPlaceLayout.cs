/*
 * Builds the signatory grid's 33 typed columns and the place-of-business panel, and wires their
 * clicks and cell events to handlers in this form.
 */
#pragma warning disable CS0108
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using QuadeRex;

namespace QuadeRex
{
    public partial class frmTaxPayerIndex : Form
    {
        /// <summary>
        /// The State and Proof Document Type columns store the ItemData code as the cell value, not
        /// the displayed name.
        /// </summary>
        private void InitializeComponentPart2()
        {
            FarPoint.Win.Spread.CellType.ComboBoxCellType comboBoxCellType5 = new FarPoint.Win.Spread.CellType.ComboBoxCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType4 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType5 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType6 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType7 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType8 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType9 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.MaskCellType maskCellType2 = new FarPoint.Win.Spread.CellType.MaskCellType();
            FarPoint.Win.Spread.CellType.NumberCellType numberCellType2 = new FarPoint.Win.Spread.CellType.NumberCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType10 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.ComboBoxCellType comboBoxCellType6 = new FarPoint.Win.Spread.CellType.ComboBoxCellType();
            FarPoint.Win.Spread.CellType.MaskCellType maskCellType3 = new FarPoint.Win.Spread.CellType.MaskCellType();
            FarPoint.Win.Spread.CellType.NumberCellType numberCellType3 = new FarPoint.Win.Spread.CellType.NumberCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType11 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.MaskCellType maskCellType4 = new FarPoint.Win.Spread.CellType.MaskCellType();
            FarPoint.Win.Spread.CellType.NumberCellType numberCellType4 = new FarPoint.Win.Spread.CellType.NumberCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType12 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.ComboBoxCellType comboBoxCellType7 = new FarPoint.Win.Spread.CellType.ComboBoxCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType13 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType14 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType15 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType16 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType17 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType18 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.ComboBoxCellType comboBoxCellType8 = new FarPoint.Win.Spread.CellType.ComboBoxCellType();
            FarPoint.Win.Spread.CellType.ComboBoxCellType comboBoxCellType9 = new FarPoint.Win.Spread.CellType.ComboBoxCellType();
            FarPoint.Win.Spread.CellType.NumberCellType numberCellType5 = new FarPoint.Win.Spread.CellType.NumberCellType();
            FarPoint.Win.Spread.CellType.ButtonCellType buttonCellType2 = new FarPoint.Win.Spread.CellType.ButtonCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType19 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.ButtonCellType buttonCellType3 = new FarPoint.Win.Spread.CellType.ButtonCellType();
            FarPoint.Win.Spread.CellType.TextCellType textCellType20 = new FarPoint.Win.Spread.CellType.TextCellType();
            FarPoint.Win.Spread.CellType.ComboBoxCellType comboBoxCellType10 = new FarPoint.Win.Spread.CellType.ComboBoxCellType();
            groupBox18.Name = "groupBox18";
            groupBox18.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            groupBox18.Size = new System.Drawing.Size(1121, 662);
            groupBox18.TabIndex = 161;
            groupBox18.TabStop = false;
            // 
            // btn_asig_SaveContinue
            // 
            this.btn_asig_SaveContinue.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.btn_asig_SaveContinue.Location = new System.Drawing.Point(389, 282);
            this.btn_asig_SaveContinue.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btn_asig_SaveContinue.Name = "btn_asig_SaveContinue";
            this.btn_asig_SaveContinue.Size = new System.Drawing.Size(141, 33);
            this.btn_asig_SaveContinue.TabIndex = 3;
            this.btn_asig_SaveContinue.Text = "&Save";
            this.btn_asig_SaveContinue.UseVisualStyleBackColor = true;
            this.btn_asig_SaveContinue.Click += new System.EventHandler(this.btn_asig_SaveContinue_Click);
            // 
            // fpSpread_asig_Details
            // 
            this.fpSpread_asig_Details.AccessibleDescription = "fpSpread_asig_Details, Sheet1, Row 0, Column 0, ";
            this.fpSpread_asig_Details.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.fpSpread_asig_Details.BackColor = System.Drawing.Color.Transparent;
            this.fpSpread_asig_Details.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.fpSpread_asig_Details.ClipboardOptions = FarPoint.Win.Spread.ClipboardOptions.AllHeaders;
            this.fpSpread_asig_Details.ContextMenuStrip = this.mnuDelete;
            this.fpSpread_asig_Details.EditModeReplace = true;
            this.fpSpread_asig_Details.Font = new System.Drawing.Font("Arial", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.fpSpread_asig_Details.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.AsNeeded;
            this.fpSpread_asig_Details.Location = new System.Drawing.Point(19, 21);
            this.fpSpread_asig_Details.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.fpSpread_asig_Details.Name = "fpSpread_asig_Details";
            this.fpSpread_asig_Details.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fpSpread_asig_Details.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.fpSpread_asig_Details_Sheet1});
            this.fpSpread_asig_Details.Size = new System.Drawing.Size(1085, 228);
            this.fpSpread_asig_Details.TabIndex = 159;
            this.fpSpread_asig_Details.VisualStyles = FarPoint.Win.VisualStyles.Off;
            this.fpSpread_asig_Details.Advance += new FarPoint.Win.Spread.AdvanceEventHandler(this.fpSpread_asig_Details_Advance);
            this.fpSpread_asig_Details.EnterCell += new FarPoint.Win.Spread.EnterCellEventHandler(this.fpSpread_asig_Details_EnterCell);
            this.fpSpread_asig_Details.ButtonClicked += new FarPoint.Win.Spread.EditorNotifyEventHandler(this.fpSpread_asig_Details_ButtonClicked);
            this.fpSpread_asig_Details.ComboCloseUp += new FarPoint.Win.Spread.EditorNotifyEventHandler(this.fpSpread_asig_Details_ComboCloseUp);
            this.fpSpread_asig_Details.MouseDown += new System.Windows.Forms.MouseEventHandler(this.fpSpread_asig_Details_MouseDown_1);
            // 
            // fpSpread_asig_Details_Sheet1
            // 
            this.fpSpread_asig_Details_Sheet1.Reset();
            this.fpSpread_asig_Details_Sheet1.SheetName = "Sheet1";
            // Formulas and custom names must be loaded with R1C1 reference style
            this.fpSpread_asig_Details_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.fpSpread_asig_Details_Sheet1.ColumnCount = 33;
            this.fpSpread_asig_Details_Sheet1.RowCount = 1;
            this.fpSpread_asig_Details_Sheet1.ColumnHeader.Cells.Get(0, 0).Value = "ID";
            this.fpSpread_asig_Details_Sheet1.ColumnHeader.Cells.Get(0, 1).Value = "Primary Auth.Sign.";
            this.fpSpread_asig_Details_Sheet1.ColumnHeader.Cells.Get(0, 2).Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.fpSpread_asig_Details_Sheet1.ColumnHeader.Cells.Get(0, 2).Value = "First Name";
            this.fpSpread_asig_Details_Sheet1.ColumnHeader.Cells.Get(0, 3).Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.fpSpread_asig_Details_Sheet1.ColumnHeader.Cells.Get(0, 3).Value = "Middle Name";
            this.fpSpread_asig_Details_Sheet1.ColumnHeader.Cells.Get(0, 4).Value = "Last Name";
            this.fpSpread_asig_Details_Sheet1.ColumnHeader.Cells.Get(0, 5).Value = "Father First Name";
            this.fpSpread_asig_Details_Sheet1.ColumnHeader.Cells.Get(0, 6).Value = "Father Middle Name";
            this.fpSpread_asig_Details_Sheet1.ColumnHeader.Cells.Get(0, 7).Value = "Father Last Name";
            this.fpSpread_asig_Details_Sheet1.ColumnHeader.Cells.Get(0, 8).Value = "Date of Birth";
            this.fpSpread_asig_Details_Sheet1.ColumnHeader.Cells.Get(0, 9).Value = "Mobile Number";
            this.fpSpread_asig_Details_Sheet1.ColumnHeader.Cells.Get(0, 10).Value = "Email Address";
            this.fpSpread_asig_Details_Sheet1.ColumnHeader.Cells.Get(0, 11).Value = "Gender";
            this.fpSpread_asig_Details_Sheet1.ColumnHeader.Cells.Get(0, 12).Value = "STD";
            this.fpSpread_asig_Details_Sheet1.ColumnHeader.Cells.Get(0, 13).Value = "Telephone Number";
            this.fpSpread_asig_Details_Sheet1.ColumnHeader.Cells.Get(0, 14).Value = "Designation";
            this.fpSpread_asig_Details_Sheet1.ColumnHeader.Cells.Get(0, 15).Value = "PAN";
            this.fpSpread_asig_Details_Sheet1.ColumnHeader.Cells.Get(0, 16).Value = "Direct Identification Number";
            this.fpSpread_asig_Details_Sheet1.ColumnHeader.Cells.Get(0, 17).Value = "Aadhar Number";
            this.fpSpread_asig_Details_Sheet1.ColumnHeader.Cells.Get(0, 18).Value = "Indian";
            this.fpSpread_asig_Details_Sheet1.ColumnHeader.Cells.Get(0, 19).Value = "Passport Number";
            this.fpSpread_asig_Details_Sheet1.ColumnHeader.Cells.Get(0, 20).Value = "Building No/Flat No";
            this.fpSpread_asig_Details_Sheet1.ColumnHeader.Cells.Get(0, 21).Value = "Floor No";
            this.fpSpread_asig_Details_Sheet1.ColumnHeader.Cells.Get(0, 22).Value = "Name of Primises/Building";
            this.fpSpread_asig_Details_Sheet1.ColumnHeader.Cells.Get(0, 23).Value = "Road/Street";
            this.fpSpread_asig_Details_Sheet1.ColumnHeader.Cells.Get(0, 24).Value = "Locality/Village";
            this.fpSpread_asig_Details_Sheet1.ColumnHeader.Cells.Get(0, 25).Value = "State";
            this.fpSpread_asig_Details_Sheet1.ColumnHeader.Cells.Get(0, 26).Value = "District";
            this.fpSpread_asig_Details_Sheet1.ColumnHeader.Cells.Get(0, 27).Value = "Pin Code";
            this.fpSpread_asig_Details_Sheet1.ColumnHeader.Cells.Get(0, 28).Value = "Proof of appoinment of authorized signatory *";
            this.fpSpread_asig_Details_Sheet1.ColumnHeader.Cells.Get(0, 29).Value = "File Name";
            this.fpSpread_asig_Details_Sheet1.ColumnHeader.Cells.Get(0, 30).Value = "Upload Photograph";
            this.fpSpread_asig_Details_Sheet1.ColumnHeader.Cells.Get(0, 31).Value = "File Name";
            this.fpSpread_asig_Details_Sheet1.ColumnHeader.Cells.Get(0, 32).Value = "Proof Document Type";
            this.fpSpread_asig_Details_Sheet1.ColumnHeader.Columns.Default.VisualStyles = FarPoint.Win.VisualStyles.Off;
            this.fpSpread_asig_Details_Sheet1.ColumnHeader.DefaultStyle.BackColor = System.Drawing.Color.Transparent;
            this.fpSpread_asig_Details_Sheet1.ColumnHeader.DefaultStyle.Parent = "HeaderDefault";
            this.fpSpread_asig_Details_Sheet1.ColumnHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.Off;
            this.fpSpread_asig_Details_Sheet1.ColumnHeader.Rows.Default.VisualStyles = FarPoint.Win.VisualStyles.Off;
            this.fpSpread_asig_Details_Sheet1.ColumnHeader.Rows.Get(0).Height = 55F;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(0).Label = "ID";
            this.fpSpread_asig_Details_Sheet1.Columns.Get(0).Visible = false;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(0).Width = 229F;
            comboBoxCellType5.ButtonAlign = FarPoint.Win.ButtonAlign.Right;
            comboBoxCellType5.Items = new string[] {
        "Yes",
        "No"};
            this.fpSpread_asig_Details_Sheet1.Columns.Get(1).CellType = comboBoxCellType5;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(1).Label = "Primary Auth.Sign.";
            this.fpSpread_asig_Details_Sheet1.Columns.Get(1).Width = 92F;
            textCellType4.MaxLength = 2147483647;
            textCellType4.Multiline = true;
            textCellType4.WordWrap = true;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(2).CellType = textCellType4;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(2).Label = "First Name";
            this.fpSpread_asig_Details_Sheet1.Columns.Get(2).Locked = false;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(2).Width = 105F;
            textCellType5.MaxLength = 2147483647;
            textCellType5.Multiline = true;
            textCellType5.WordWrap = true;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(3).CellType = textCellType5;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(3).Label = "Middle Name";
            this.fpSpread_asig_Details_Sheet1.Columns.Get(3).Locked = false;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(3).Width = 116F;
            textCellType6.MaxLength = 2147483647;
            textCellType6.Multiline = true;
            textCellType6.WordWrap = true;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(4).CellType = textCellType6;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(4).Label = "Last Name";
            this.fpSpread_asig_Details_Sheet1.Columns.Get(4).Width = 111F;
            textCellType7.MaxLength = 2147483647;
            textCellType7.Multiline = true;
            textCellType7.WordWrap = true;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(5).CellType = textCellType7;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(5).Label = "Father First Name";
            this.fpSpread_asig_Details_Sheet1.Columns.Get(5).Width = 121F;
            textCellType8.MaxLength = 2147483647;
            textCellType8.Multiline = true;
            textCellType8.WordWrap = true;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(6).CellType = textCellType8;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(6).Label = "Father Middle Name";
            this.fpSpread_asig_Details_Sheet1.Columns.Get(6).Width = 139F;
            textCellType9.MaxLength = 2147483647;
            textCellType9.Multiline = true;
            textCellType9.WordWrap = true;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(7).CellType = textCellType9;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(7).Label = "Father Last Name";
            this.fpSpread_asig_Details_Sheet1.Columns.Get(7).Width = 107F;
            maskCellType2.Mask = "##-##-####";
            this.fpSpread_asig_Details_Sheet1.Columns.Get(8).CellType = maskCellType2;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(8).Label = "Date of Birth";
            this.fpSpread_asig_Details_Sheet1.Columns.Get(8).Width = 112F;
            numberCellType2.DecimalPlaces = 0;
            numberCellType2.MaximumValue = 9999999999D;
            numberCellType2.MinimumValue = 0D;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(9).CellType = numberCellType2;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(9).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Left;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(9).Label = "Mobile Number";
            this.fpSpread_asig_Details_Sheet1.Columns.Get(9).Width = 156F;
            textCellType10.MaxLength = 2147483647;
            textCellType10.Multiline = true;
            textCellType10.WordWrap = true;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(10).CellType = textCellType10;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(10).Label = "Email Address";
            this.fpSpread_asig_Details_Sheet1.Columns.Get(10).Width = 187F;
            comboBoxCellType6.ButtonAlign = FarPoint.Win.ButtonAlign.Right;
            comboBoxCellType6.ItemData = new string[] {
        "Male",
        "Female",
        "Others"};
            comboBoxCellType6.Items = new string[] {
        "Male",
        "Female",
        "Others"};
            this.fpSpread_asig_Details_Sheet1.Columns.Get(11).CellType = comboBoxCellType6;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(11).Label = "Gender";
            this.fpSpread_asig_Details_Sheet1.Columns.Get(11).Width = 83F;
            maskCellType3.Mask = "####";
            this.fpSpread_asig_Details_Sheet1.Columns.Get(12).CellType = maskCellType3;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(12).Label = "STD";
            numberCellType3.DecimalPlaces = 0;
            numberCellType3.MaximumValue = 99999999999999D;
            numberCellType3.MinimumValue = 0D;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(13).CellType = numberCellType3;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(13).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Left;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(13).Label = "Telephone Number";
            this.fpSpread_asig_Details_Sheet1.Columns.Get(13).Width = 161F;
            textCellType11.MaxLength = 2147483647;
            textCellType11.Multiline = true;
            textCellType11.WordWrap = true;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(14).CellType = textCellType11;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(14).Label = "Designation";
            this.fpSpread_asig_Details_Sheet1.Columns.Get(14).Width = 163F;
            maskCellType4.Mask = "UUUUU####U";
            this.fpSpread_asig_Details_Sheet1.Columns.Get(15).CellType = maskCellType4;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(15).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Left;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(15).Label = "PAN";
            this.fpSpread_asig_Details_Sheet1.Columns.Get(15).Width = 116F;
            numberCellType4.FixedPoint = false;
            numberCellType4.MaximumValue = 99999999999999D;
            numberCellType4.MinimumValue = -99999999999999D;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(16).CellType = numberCellType4;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(16).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Left;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(16).Label = "Direct Identification Number";
            this.fpSpread_asig_Details_Sheet1.Columns.Get(16).Width = 153F;
            textCellType12.MaxLength = 15;
            textCellType12.Multiline = true;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(17).CellType = textCellType12;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(17).Label = "Aadhar Number";
            this.fpSpread_asig_Details_Sheet1.Columns.Get(17).Width = 124F;
            comboBoxCellType7.ButtonAlign = FarPoint.Win.ButtonAlign.Right;
            comboBoxCellType7.Items = new string[] {
        "Yes",
        "No"};
            this.fpSpread_asig_Details_Sheet1.Columns.Get(18).CellType = comboBoxCellType7;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(18).Label = "Indian";
            this.fpSpread_asig_Details_Sheet1.Columns.Get(18).Width = 80F;
            textCellType13.MaxLength = 2147483647;
            textCellType13.Multiline = true;
            textCellType13.WordWrap = true;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(19).CellType = textCellType13;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(19).Label = "Passport Number";
            this.fpSpread_asig_Details_Sheet1.Columns.Get(19).Width = 159F;
            textCellType14.MaxLength = 2147483647;
            textCellType14.Multiline = true;
            textCellType14.WordWrap = true;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(20).CellType = textCellType14;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(20).Label = "Building No/Flat No";
            this.fpSpread_asig_Details_Sheet1.Columns.Get(20).Width = 128F;
            textCellType15.MaxLength = 2147483647;
            textCellType15.Multiline = true;
            textCellType15.WordWrap = true;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(21).CellType = textCellType15;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(21).Label = "Floor No";
            this.fpSpread_asig_Details_Sheet1.Columns.Get(21).Width = 90F;
            textCellType16.MaxLength = 2147483647;
            textCellType16.Multiline = true;
            textCellType16.WordWrap = true;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(22).CellType = textCellType16;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(22).Label = "Name of Primises/Building";
            this.fpSpread_asig_Details_Sheet1.Columns.Get(22).Width = 214F;
            textCellType17.MaxLength = 2147483647;
            textCellType17.Multiline = true;
            textCellType17.WordWrap = true;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(23).CellType = textCellType17;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(23).Label = "Road/Street";
            this.fpSpread_asig_Details_Sheet1.Columns.Get(23).Width = 229F;
            textCellType18.MaxLength = 2147483647;
            textCellType18.Multiline = true;
            textCellType18.WordWrap = true;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(24).CellType = textCellType18;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(24).Label = "Locality/Village";
            this.fpSpread_asig_Details_Sheet1.Columns.Get(24).Width = 195F;
            comboBoxCellType8.ButtonAlign = FarPoint.Win.ButtonAlign.Right;
            comboBoxCellType8.EditorValue = FarPoint.Win.Spread.CellType.EditorValue.ItemData;
            comboBoxCellType8.ItemData = new string[] {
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
            comboBoxCellType8.Items = new string[] {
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
            comboBoxCellType8.MaxDrop = 28;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(25).CellType = comboBoxCellType8;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(25).Label = "State";
            this.fpSpread_asig_Details_Sheet1.Columns.Get(25).Width = 229F;
            comboBoxCellType9.ButtonAlign = FarPoint.Win.ButtonAlign.Right;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(26).CellType = comboBoxCellType9;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(26).Label = "District";
            this.fpSpread_asig_Details_Sheet1.Columns.Get(26).Width = 229F;
            numberCellType5.DecimalPlaces = 0;
            numberCellType5.MaximumValue = 999999D;
            numberCellType5.MinimumValue = 0D;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(27).CellType = numberCellType5;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(27).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Left;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(27).Label = "Pin Code";
            this.fpSpread_asig_Details_Sheet1.Columns.Get(27).Width = 113F;
            buttonCellType2.ButtonColor2 = System.Drawing.SystemColors.ButtonFace;
            buttonCellType2.Text = "Browse";
            this.fpSpread_asig_Details_Sheet1.Columns.Get(28).CellType = buttonCellType2;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(28).Label = "Proof of appoinment of authorized signatory *";
            this.fpSpread_asig_Details_Sheet1.Columns.Get(28).Width = 128F;
            textCellType19.MaxLength = 2147483647;
            textCellType19.Multiline = true;
            textCellType19.WordWrap = true;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(29).CellType = textCellType19;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(29).Label = "File Name";
            this.fpSpread_asig_Details_Sheet1.Columns.Get(29).Width = 229F;
            buttonCellType3.ButtonColor2 = System.Drawing.SystemColors.ButtonFace;
            buttonCellType3.Text = "Browse";
            this.fpSpread_asig_Details_Sheet1.Columns.Get(30).CellType = buttonCellType3;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(30).Label = "Upload Photograph";
            this.fpSpread_asig_Details_Sheet1.Columns.Get(30).Width = 98F;
            textCellType20.MaxLength = 2147483647;
            textCellType20.Multiline = true;
            textCellType20.WordWrap = true;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(31).CellType = textCellType20;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(31).Label = "File Name";
            comboBoxCellType10.ButtonAlign = FarPoint.Win.ButtonAlign.Right;
            comboBoxCellType10.EditorValue = FarPoint.Win.Spread.CellType.EditorValue.ItemData;
            comboBoxCellType10.ItemData = new string[] {
        "LOAU",
        "CRBC"};
            comboBoxCellType10.Items = new string[] {
        "Letter of Authorisation",
        "Copy of resolution passed by BoD / Managing Committee"};
            this.fpSpread_asig_Details_Sheet1.Columns.Get(32).CellType = comboBoxCellType10;
            this.fpSpread_asig_Details_Sheet1.Columns.Get(32).Label = "Proof Document Type";
            this.fpSpread_asig_Details_Sheet1.Columns.Get(32).Width = 128F;
            this.fpSpread_asig_Details_Sheet1.FrozenColumnCount = 4;
            this.fpSpread_asig_Details_Sheet1.RowHeader.Columns.Default.Resizable = true;
            this.fpSpread_asig_Details_Sheet1.RowHeader.Columns.Default.VisualStyles = FarPoint.Win.VisualStyles.Off;
            this.fpSpread_asig_Details_Sheet1.RowHeader.DefaultStyle.BackColor = System.Drawing.Color.Transparent;
            this.fpSpread_asig_Details_Sheet1.RowHeader.DefaultStyle.Parent = "RowHeaderDefault";
            this.fpSpread_asig_Details_Sheet1.RowHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.Off;
            this.fpSpread_asig_Details_Sheet1.RowHeader.Rows.Default.VisualStyles = FarPoint.Win.VisualStyles.Off;
            this.fpSpread_asig_Details_Sheet1.Rows.Get(0).Height = 30F;
            this.fpSpread_asig_Details_Sheet1.SheetCornerStyle.BackColor = System.Drawing.Color.Transparent;
            this.fpSpread_asig_Details_Sheet1.SheetCornerStyle.Parent = "CornerDefault";
            this.fpSpread_asig_Details_Sheet1.SheetCornerStyle.VisualStyles = FarPoint.Win.VisualStyles.Off;
            this.fpSpread_asig_Details_Sheet1.VisualStyles = FarPoint.Win.VisualStyles.Off;
            this.fpSpread_asig_Details_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            this.fpSpread_asig_Details.SetViewportLeftColumn(0, 0, 4);
            this.fpSpread_asig_Details.SetActiveViewport(0, 0, -1);
            // 
            // label54
            // 
            this.label54.AutoSize = true;
            this.label54.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.label54.Location = new System.Drawing.Point(11, 10);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(155, 18);
            this.label54.TabIndex = 87;
            this.label54.Text = "Autorized Signatory";
            // 
            // tpPricPlaceBusiness
            // 
            this.tpPricPlaceBusiness.AutoScroll = true;
            this.tpPricPlaceBusiness.Controls.Add(this.panel5);
            this.tpPricPlaceBusiness.Location = new System.Drawing.Point(4, 54);
            this.tpPricPlaceBusiness.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tpPricPlaceBusiness.Name = "tpPricPlaceBusiness";
            this.tpPricPlaceBusiness.Size = new System.Drawing.Size(1122, 715);
            this.tpPricPlaceBusiness.TabIndex = 3;
            this.tpPricPlaceBusiness.Text = "Principle Place of Business";
            this.tpPricPlaceBusiness.UseVisualStyleBackColor = true;
            // 
            // panel5
            // 
            this.panel5.AutoScroll = true;
            this.panel5.BackColor = System.Drawing.Color.AliceBlue;
            this.panel5.Controls.Add(this.chk_ppb_HaveAddPB);
            this.panel5.Controls.Add(this.label91);
            this.panel5.Controls.Add(this.label16);
            this.panel5.Controls.Add(this.btn_ppb_SaveContinue);
            this.panel5.Controls.Add(this.label100);
            this.panel5.Controls.Add(this.Grp_PPBNatureBusinessActivity);
            this.panel5.Controls.Add(this.cmb_ppb_ProofPPB);
            this.panel5.Controls.Add(this.label112);
            this.panel5.Controls.Add(this.cmb_ppb_NatPosPremises);
            this.panel5.Controls.Add(this.txt_ppb_Longitude);
            this.panel5.Controls.Add(this.label111);
            this.panel5.Controls.Add(this.txt_ppb_Latitude);
            this.panel5.Controls.Add(this.label114);
            this.panel5.Controls.Add(this.label101);
            this.panel5.Controls.Add(this.label106);
            this.panel5.Controls.Add(this.label102);
            this.panel5.Controls.Add(this.label110);
            this.panel5.Controls.Add(this.cmb_ppb_district);
            this.panel5.Controls.Add(this.btn_ppb_proofPPB);
            this.panel5.Controls.Add(this.cmb_ppb_state);
            this.panel5.Controls.Add(this.label105);
            this.panel5.Controls.Add(this.label93);
            this.panel5.Controls.Add(this.txt_ppb_proofPPB);
            this.panel5.Controls.Add(this.txt_ppb_PINCode);
            this.panel5.Controls.Add(this.label108);
            this.panel5.Controls.Add(this.label94);
            this.panel5.Controls.Add(this.txt_ppb_Mobile);
            this.panel5.Controls.Add(this.label95);
            this.panel5.Controls.Add(this.txt_ppb_Telephone);
            this.panel5.Controls.Add(this.txt_ppb_Street);
            this.panel5.Controls.Add(this.label104);
            this.panel5.Controls.Add(this.txt_ppb_LocalityVillage);
            this.panel5.Controls.Add(this.label103);
            this.panel5.Controls.Add(this.txt_ppb_OfficeEmail);
            this.panel5.Controls.Add(this.label96);
            this.panel5.Controls.Add(this.label116);
            this.panel5.Controls.Add(this.label97);
            this.panel5.Controls.Add(this.txt_ppb_BuildFlatNo);
            this.panel5.Controls.Add(this.label107);
            this.panel5.Controls.Add(this.label99);
            this.panel5.Controls.Add(this.txt_ppb_FaxNo);
            this.panel5.Controls.Add(this.label92);
            this.panel5.Controls.Add(this.label98);
            this.panel5.Controls.Add(this.txt_ppb_PremiseName);
            this.panel5.Controls.Add(this.txt_ppb_FloorNo);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(1122, 715);
            this.panel5.TabIndex = 169;
            // 
            // chk_ppb_HaveAddPB
            // 
            this.chk_ppb_HaveAddPB.AutoSize = true;
            this.chk_ppb_HaveAddPB.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.chk_ppb_HaveAddPB.Location = new System.Drawing.Point(196, 761);
            this.chk_ppb_HaveAddPB.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.chk_ppb_HaveAddPB.Name = "chk_ppb_HaveAddPB";
            this.chk_ppb_HaveAddPB.Size = new System.Drawing.Size(289, 24);
            this.chk_ppb_HaveAddPB.TabIndex = 19;
            this.chk_ppb_HaveAddPB.Text = "Have Additional Place of Business";
            this.chk_ppb_HaveAddPB.UseVisualStyleBackColor = true;
            // 
            // label91
            // 
            this.label91.AutoSize = true;
            this.label91.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.label91.Location = new System.Drawing.Point(21, 10);
            this.label91.Name = "label91";
            this.label91.Size = new System.Drawing.Size(291, 18);
            this.label91.TabIndex = 72;
            this.label91.Text = "Details of Principle Place of Business";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.label16.Location = new System.Drawing.Point(29, 761);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(140, 18);
            this.label16.TabIndex = 18;
            this.label16.Text = "Other Information";
            // 
            // btn_ppb_SaveContinue
            // 
            this.btn_ppb_SaveContinue.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.btn_ppb_SaveContinue.Location = new System.Drawing.Point(323, 790);
            this.btn_ppb_SaveContinue.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btn_ppb_SaveContinue.Name = "btn_ppb_SaveContinue";
            this.btn_ppb_SaveContinue.Size = new System.Drawing.Size(124, 31);
            this.btn_ppb_SaveContinue.TabIndex = 20;
            this.btn_ppb_SaveContinue.Text = "&Save";
            this.btn_ppb_SaveContinue.UseVisualStyleBackColor = true;
            this.btn_ppb_SaveContinue.Click += new System.EventHandler(this.btn_ppb_SaveContinue_Click);
            // 
            // label100
            // 
            this.label100.AutoSize = true;
            this.label100.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label100.Location = new System.Drawing.Point(21, 60);
            this.label100.Name = "label100";
            this.label100.Size = new System.Drawing.Size(183, 20);
            this.label100.TabIndex = 89;
            this.label100.Text = "Building No. / Flat No. *";
            // 
            // Grp_PPBNatureBusinessActivity
            // 
            this.Grp_PPBNatureBusinessActivity.BackColor = System.Drawing.Color.AliceBlue;
            this.Grp_PPBNatureBusinessActivity.Controls.Add(this.chk_ppb_bwh);
            this.Grp_PPBNatureBusinessActivity.Controls.Add(this.chk_ppb_ese);
            this.Grp_PPBNatureBusinessActivity.Controls.Add(this.label115);
            this.Grp_PPBNatureBusinessActivity.Controls.Add(this.chk_ppb_fmf);
            this.Grp_PPBNatureBusinessActivity.Controls.Add(this.chk_ppb_isd);
            this.Grp_PPBNatureBusinessActivity.Controls.Add(this.chk_ppb_lbu);
            this.Grp_PPBNatureBusinessActivity.Controls.Add(this.chk_ppb_oso);
            this.Grp_PPBNatureBusinessActivity.Controls.Add(this.chk_ppb_rbu);
            this.Grp_PPBNatureBusinessActivity.Controls.Add(this.chk_ppb_oth);
            this.Grp_PPBNatureBusinessActivity.Controls.Add(this.chk_ppb_sez);
            this.Grp_PPBNatureBusinessActivity.Controls.Add(this.chk_ppb_spr);
            this.Grp_PPBNatureBusinessActivity.Controls.Add(this.chk_ppb_sre);
            this.Grp_PPBNatureBusinessActivity.Controls.Add(this.chk_ppb_whd);
            this.Grp_PPBNatureBusinessActivity.Controls.Add(this.chk_ppb_wbu);
            this.Grp_PPBNatureBusinessActivity.Controls.Add(this.chk_ppb_wco);
            this.Grp_PPBNatureBusinessActivity.Location = new System.Drawing.Point(29, 545);
            this.Grp_PPBNatureBusinessActivity.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Grp_PPBNatureBusinessActivity.Name = "Grp_PPBNatureBusinessActivity";
            this.Grp_PPBNatureBusinessActivity.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Grp_PPBNatureBusinessActivity.Size = new System.Drawing.Size(904, 204);
            this.Grp_PPBNatureBusinessActivity.TabIndex = 166;
            this.Grp_PPBNatureBusinessActivity.TabStop = false;
            // 
            // chk_ppb_bwh
            // 
            this.chk_ppb_bwh.AutoSize = true;
            this.chk_ppb_bwh.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.chk_ppb_bwh.Location = new System.Drawing.Point(9, 28);
            this.chk_ppb_bwh.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.chk_ppb_bwh.Name = "chk_ppb_bwh";
            this.chk_ppb_bwh.Size = new System.Drawing.Size(178, 24);
            this.chk_ppb_bwh.TabIndex = 0;
            this.chk_ppb_bwh.Text = "Bonded Warehouse";
            this.chk_ppb_bwh.UseVisualStyleBackColor = true;
            // 
            // chk_ppb_ese
            // 
            this.chk_ppb_ese.AutoSize = true;
            this.chk_ppb_ese.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.chk_ppb_ese.Location = new System.Drawing.Point(304, 28);
            this.chk_ppb_ese.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.chk_ppb_ese.Name = "chk_ppb_ese";
            this.chk_ppb_ese.Size = new System.Drawing.Size(174, 24);
            this.chk_ppb_ese.TabIndex = 1;
            this.chk_ppb_ese.Text = "EOU / STP / EHTP";
            this.chk_ppb_ese.UseVisualStyleBackColor = true;
            // 
            // label115
            // 
            this.label115.AutoSize = true;
            this.label115.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.label115.Location = new System.Drawing.Point(3, -2);
            this.label115.Name = "label115";
            this.label115.Size = new System.Drawing.Size(582, 18);
            this.label115.TabIndex = 140;
            this.label115.Text = "Nature of Business Activity being carried out by above mentioned premises *";
            // 
            // chk_ppb_fmf
            // 
            this.chk_ppb_fmf.AutoSize = true;
            this.chk_ppb_fmf.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.chk_ppb_fmf.Location = new System.Drawing.Point(661, 28);
            this.chk_ppb_fmf.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.chk_ppb_fmf.Name = "chk_ppb_fmf";
            this.chk_ppb_fmf.Size = new System.Drawing.Size(208, 24);
            this.chk_ppb_fmf.TabIndex = 2;
            this.chk_ppb_fmf.Text = "Factory / Manufacturing";
            this.chk_ppb_fmf.UseVisualStyleBackColor = true;
            // 
            // chk_ppb_isd
            // 
            this.chk_ppb_isd.AutoSize = true;
            this.chk_ppb_isd.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.chk_ppb_isd.Location = new System.Drawing.Point(8, 65);
            this.chk_ppb_isd.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.chk_ppb_isd.Name = "chk_ppb_isd";
            this.chk_ppb_isd.Size = new System.Drawing.Size(257, 24);
            this.chk_ppb_isd.TabIndex = 3;
            this.chk_ppb_isd.Text = "Input Service Distributor (ISD)";
            this.chk_ppb_isd.UseVisualStyleBackColor = true;
            // 
            // chk_ppb_lbu
            // 
            this.chk_ppb_lbu.AutoSize = true;
            this.chk_ppb_lbu.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.chk_ppb_lbu.Location = new System.Drawing.Point(303, 65);
            this.chk_ppb_lbu.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.chk_ppb_lbu.Name = "chk_ppb_lbu";
            this.chk_ppb_lbu.Size = new System.Drawing.Size(183, 24);
            this.chk_ppb_lbu.TabIndex = 4;
            this.chk_ppb_lbu.Text = "Leasing Businesses";
            this.chk_ppb_lbu.UseVisualStyleBackColor = true;
            // 
            // chk_ppb_oso
            // 
            this.chk_ppb_oso.AutoSize = true;
            this.chk_ppb_oso.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.chk_ppb_oso.Location = new System.Drawing.Point(661, 65);
            this.chk_ppb_oso.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.chk_ppb_oso.Name = "chk_ppb_oso";
            this.chk_ppb_oso.Size = new System.Drawing.Size(174, 24);
            this.chk_ppb_oso.TabIndex = 5;
            this.chk_ppb_oso.Text = "Office / Sale Office";
            this.chk_ppb_oso.UseVisualStyleBackColor = true;
            // 
            // chk_ppb_rbu
            // 
            this.chk_ppb_rbu.AutoSize = true;
            this.chk_ppb_rbu.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.chk_ppb_rbu.Location = new System.Drawing.Point(8, 98);
            this.chk_ppb_rbu.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.chk_ppb_rbu.Name = "chk_ppb_rbu";
            this.chk_ppb_rbu.Size = new System.Drawing.Size(149, 24);
            this.chk_ppb_rbu.TabIndex = 6;
            this.chk_ppb_rbu.Text = "Retail Business";
            this.chk_ppb_rbu.UseVisualStyleBackColor = true;
            // 
            // chk_ppb_oth
            // 
            this.chk_ppb_oth.AutoSize = true;
            this.chk_ppb_oth.Location = new System.Drawing.Point(303, 176);
            this.chk_ppb_oth.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.chk_ppb_oth.Name = "chk_ppb_oth";
            this.chk_ppb_oth.Size = new System.Drawing.Size(75, 22);
            this.chk_ppb_oth.TabIndex = 12;
            this.chk_ppb_oth.Text = "Others";
            this.chk_ppb_oth.UseVisualStyleBackColor = true;
            // 
            // chk_ppb_sez
            // 
            this.chk_ppb_sez.AutoSize = true;
            this.chk_ppb_sez.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.chk_ppb_sez.Location = new System.Drawing.Point(303, 98);
            this.chk_ppb_sez.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.chk_ppb_sez.Name = "chk_ppb_sez";
            this.chk_ppb_sez.Size = new System.Drawing.Size(62, 24);
            this.chk_ppb_sez.TabIndex = 7;
            this.chk_ppb_sez.Text = "SEZ";
            this.chk_ppb_sez.UseVisualStyleBackColor = true;
            // 
            // chk_ppb_spr
            // 
            this.chk_ppb_spr.AutoSize = true;
            this.chk_ppb_spr.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.chk_ppb_spr.Location = new System.Drawing.Point(661, 98);
            this.chk_ppb_spr.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.chk_ppb_spr.Name = "chk_ppb_spr";
            this.chk_ppb_spr.Size = new System.Drawing.Size(161, 24);
            this.chk_ppb_spr.TabIndex = 8;
            this.chk_ppb_spr.Text = "Service Provision";
            this.chk_ppb_spr.UseVisualStyleBackColor = true;
            // 
            // chk_ppb_sre
            // 
            this.chk_ppb_sre.AutoSize = true;
            this.chk_ppb_sre.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.chk_ppb_sre.Location = new System.Drawing.Point(7, 135);
            this.chk_ppb_sre.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.chk_ppb_sre.Name = "chk_ppb_sre";
            this.chk_ppb_sre.Size = new System.Drawing.Size(158, 24);
            this.chk_ppb_sre.TabIndex = 9;
            this.chk_ppb_sre.Text = "Service Recipent";
            this.chk_ppb_sre.UseVisualStyleBackColor = true;
            // 
            // chk_ppb_whd
            // 
            this.chk_ppb_whd.AutoSize = true;
            this.chk_ppb_whd.Location = new System.Drawing.Point(7, 176);
            this.chk_ppb_whd.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.chk_ppb_whd.Name = "chk_ppb_whd";
            this.chk_ppb_whd.Size = new System.Drawing.Size(159, 22);
            this.chk_ppb_whd.TabIndex = 12;
            this.chk_ppb_whd.Text = "Warehouse / Depot";
            this.chk_ppb_whd.UseVisualStyleBackColor = true;
            // 
            // chk_ppb_wbu
            // 
            this.chk_ppb_wbu.AutoSize = true;
            this.chk_ppb_wbu.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.chk_ppb_wbu.Location = new System.Drawing.Point(301, 135);
            this.chk_ppb_wbu.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.chk_ppb_wbu.Name = "chk_ppb_wbu";
            this.chk_ppb_wbu.Size = new System.Drawing.Size(184, 24);
            this.chk_ppb_wbu.TabIndex = 10;
            this.chk_ppb_wbu.Text = "Wholesale Business";
            this.chk_ppb_wbu.UseVisualStyleBackColor = true;
            // 
            // chk_ppb_wco
            // 
            this.chk_ppb_wco.AutoSize = true;
            this.chk_ppb_wco.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.chk_ppb_wco.Location = new System.Drawing.Point(660, 135);
            this.chk_ppb_wco.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.chk_ppb_wco.Name = "chk_ppb_wco";
            this.chk_ppb_wco.Size = new System.Drawing.Size(148, 24);
            this.chk_ppb_wco.TabIndex = 11;
            this.chk_ppb_wco.Text = "Works Contract";
            this.chk_ppb_wco.UseVisualStyleBackColor = true;
            // 
            // cmb_ppb_ProofPPB
            // 
            this.cmb_ppb_ProofPPB.DisplayMember = "Text";
            this.cmb_ppb_ProofPPB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_ppb_ProofPPB.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.cmb_ppb_ProofPPB.FormattingEnabled = true;
            this.cmb_ppb_ProofPPB.Location = new System.Drawing.Point(348, 439);
            this.cmb_ppb_ProofPPB.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cmb_ppb_ProofPPB.Name = "cmb_ppb_ProofPPB";
            this.cmb_ppb_ProofPPB.Size = new System.Drawing.Size(372, 28);
            this.cmb_ppb_ProofPPB.TabIndex = 15;
            this.cmb_ppb_ProofPPB.ValueMember = "Value";
            // 
            // label112
            // 
            this.label112.AutoSize = true;
            this.label112.Location = new System.Drawing.Point(21, 70);
            this.label112.Name = "label112";
            this.label112.Size = new System.Drawing.Size(88, 18);
            this.label112.TabIndex = 124;
            this.label112.Text = "                    ";
            // 
            // cmb_ppb_NatPosPremises
            // 
            this.cmb_ppb_NatPosPremises.DisplayMember = "Text";
            this.cmb_ppb_NatPosPremises.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_ppb_NatPosPremises.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.cmb_ppb_NatPosPremises.FormattingEnabled = true;
            this.cmb_ppb_NatPosPremises.Location = new System.Drawing.Point(347, 385);
            this.cmb_ppb_NatPosPremises.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cmb_ppb_NatPosPremises.Name = "cmb_ppb_NatPosPremises";
            this.cmb_ppb_NatPosPremises.Size = new System.Drawing.Size(373, 28);
            this.cmb_ppb_NatPosPremises.TabIndex = 14;
            this.cmb_ppb_NatPosPremises.ValueMember = "Value";
            // 
            // txt_ppb_Longitude
            // 
            this.txt_ppb_Longitude.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.txt_ppb_Longitude.Location = new System.Drawing.Point(27, 251);
            this.txt_ppb_Longitude.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txt_ppb_Longitude.Name = "txt_ppb_Longitude";
            this.txt_ppb_Longitude.Size = new System.Drawing.Size(233, 27);
            this.txt_ppb_Longitude.TabIndex = 8;
            // 
            // label111
            // 
            this.label111.AutoSize = true;
            this.label111.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label111.Location = new System.Drawing.Point(21, 446);
            this.label111.Name = "label111";
            this.label111.Size = new System.Drawing.Size(290, 20);
            this.label111.TabIndex = 122;
            this.label111.Text = "Proof of Principle Place of Business *";
            // 
            // txt_ppb_Latitude
            // 
            this.txt_ppb_Latitude.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.txt_ppb_Latitude.Location = new System.Drawing.Point(319, 251);
            this.txt_ppb_Latitude.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txt_ppb_Latitude.Name = "txt_ppb_Latitude";
            this.txt_ppb_Latitude.Size = new System.Drawing.Size(311, 27);
            this.txt_ppb_Latitude.TabIndex = 9;
            // 
            // label114
            // 
            this.label114.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label114.Location = new System.Drawing.Point(20, 475);
            this.label114.Name = "label114";
            this.label114.Size = new System.Drawing.Size(285, 41);
            this.label114.TabIndex = 136;
            this.label114.Text = "File with PDF or JPEG format is only allowed (Maximum file size for upload is 1 M" +
    "B)";
            // 
            // label101
            // 
            this.label101.AutoSize = true;
            this.label101.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F);
            this.label101.Location = new System.Drawing.Point(317, 231);
            this.label101.Name = "label101";
            this.label101.Size = new System.Drawing.Size(69, 20);
            this.label101.TabIndex = 106;
            this.label101.Text = "Latitude";
            // 
            // label106
            // 
            this.label106.AutoSize = true;
            this.label106.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F);
            this.label106.Location = new System.Drawing.Point(21, 316);
            this.label106.Name = "label106";
            this.label106.Size = new System.Drawing.Size(179, 20);
            this.label106.TabIndex = 110;
            this.label106.Text = "Office Email Address *";
            // 
            // label102
            // 
            this.label102.AutoSize = true;
            this.label102.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F);
            this.label102.Location = new System.Drawing.Point(25, 231);
            this.label102.Name = "label102";
            this.label102.Size = new System.Drawing.Size(82, 20);
            this.label102.TabIndex = 105;
            this.label102.Text = "Longitude";
            // 
            // label110
            // 
            this.label110.AutoSize = true;
            this.label110.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.label110.Location = new System.Drawing.Point(23, 418);
            this.label110.Name = "label110";
            this.label110.Size = new System.Drawing.Size(143, 18);
            this.label110.TabIndex = 121;
            this.label110.Text = "Document Upload";
            // 
            // cmb_ppb_district
            // 
            this.cmb_ppb_district.DisplayMember = "Text";
            this.cmb_ppb_district.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_ppb_district.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.cmb_ppb_district.FormattingEnabled = true;
            this.cmb_ppb_district.Location = new System.Drawing.Point(319, 198);
            this.cmb_ppb_district.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cmb_ppb_district.Name = "cmb_ppb_district";
            this.cmb_ppb_district.Size = new System.Drawing.Size(311, 28);
            this.cmb_ppb_district.TabIndex = 6;
            this.cmb_ppb_district.ValueMember = "Value";
            // 
            // btn_ppb_proofPPB
            // 
            this.btn_ppb_proofPPB.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.btn_ppb_proofPPB.Location = new System.Drawing.Point(733, 466);
            this.btn_ppb_proofPPB.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btn_ppb_proofPPB.Name = "btn_ppb_proofPPB";
            this.btn_ppb_proofPPB.Size = new System.Drawing.Size(115, 33);
            this.btn_ppb_proofPPB.TabIndex = 17;
            this.btn_ppb_proofPPB.Text = "Browse";
            this.btn_ppb_proofPPB.UseVisualStyleBackColor = true;
            this.btn_ppb_proofPPB.Click += new System.EventHandler(this.btn_ppb_proof_Click);
            // 
            // cmb_ppb_state
            // 
            this.cmb_ppb_state.DisplayMember = "Text";
            this.cmb_ppb_state.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_ppb_state.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.cmb_ppb_state.FormattingEnabled = true;
            this.cmb_ppb_state.Location = new System.Drawing.Point(25, 198);
            this.cmb_ppb_state.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cmb_ppb_state.Name = "cmb_ppb_state";
            this.cmb_ppb_state.Size = new System.Drawing.Size(235, 28);
            this.cmb_ppb_state.TabIndex = 5;
            this.cmb_ppb_state.ValueMember = "Value";
            this.cmb_ppb_state.SelectedIndexChanged += new System.EventHandler(this.cmb_ppb_state_SelectedIndexChanged);
            // 
            // label105
            // 
            this.label105.AutoSize = true;
            this.label105.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F);
            this.label105.Location = new System.Drawing.Point(317, 316);
            this.label105.Name = "label105";
            this.label105.Size = new System.Drawing.Size(133, 20);
            this.label105.TabIndex = 111;
            this.label105.Text = "Mobile Number *";
            // 
            // label93
            // 
            this.label93.AutoSize = true;
            this.label93.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F);
            this.label93.Location = new System.Drawing.Point(691, 175);
            this.label93.Name = "label93";
            this.label93.Size = new System.Drawing.Size(91, 20);
            this.label93.TabIndex = 102;
            this.label93.Text = "PIN Code *";
            // 
            // txt_ppb_proofPPB
            // 
            this.txt_ppb_proofPPB.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.txt_ppb_proofPPB.Location = new System.Drawing.Point(347, 475);
            this.txt_ppb_proofPPB.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txt_ppb_proofPPB.Name = "txt_ppb_proofPPB";
            this.txt_ppb_proofPPB.ReadOnly = true;
            this.txt_ppb_proofPPB.Size = new System.Drawing.Size(373, 27);
            this.txt_ppb_proofPPB.TabIndex = 16;
            this.txt_ppb_proofPPB.TabStop = false;
            // 
            // txt_ppb_PINCode
            // 
            this.txt_ppb_PINCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.txt_ppb_PINCode.Location = new System.Drawing.Point(692, 198);
            this.txt_ppb_PINCode.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txt_ppb_PINCode.MaxLength = 6;
            this.txt_ppb_PINCode.Name = "txt_ppb_PINCode";
            this.txt_ppb_PINCode.Size = new System.Drawing.Size(239, 27);
            this.txt_ppb_PINCode.TabIndex = 7;
            // 
            // label108
            // 
            this.label108.AutoSize = true;
            this.label108.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.label108.Location = new System.Drawing.Point(21, 385);
            this.label108.Name = "label108";
            this.label108.Size = new System.Drawing.Size(259, 18);
            this.label108.TabIndex = 118;
            this.label108.Text = "Nature of Possesion of Premises";
            // 
            // label94
            // 
            this.label94.AutoSize = true;
            this.label94.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F);
            this.label94.Location = new System.Drawing.Point(316, 175);
            this.label94.Name = "label94";
            this.label94.Size = new System.Drawing.Size(75, 20);
            this.label94.TabIndex = 100;
            this.label94.Text = "District *";
            // 
            // txt_ppb_Mobile
            // 
            this.txt_ppb_Mobile.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.txt_ppb_Mobile.Location = new System.Drawing.Point(316, 343);
            this.txt_ppb_Mobile.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txt_ppb_Mobile.MaxLength = 10;
            this.txt_ppb_Mobile.Name = "txt_ppb_Mobile";
            this.txt_ppb_Mobile.Size = new System.Drawing.Size(153, 27);
            this.txt_ppb_Mobile.TabIndex = 11;
            // 
            // label95
            // 
            this.label95.AutoSize = true;
            this.label95.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F);
            this.label95.Location = new System.Drawing.Point(24, 171);
            this.label95.Name = "label95";
            this.label95.Size = new System.Drawing.Size(59, 20);
            this.label95.TabIndex = 99;
            this.label95.Text = "State *";
            // 
            // txt_ppb_Telephone
            // 
            this.txt_ppb_Telephone.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.txt_ppb_Telephone.Location = new System.Drawing.Point(491, 343);
            this.txt_ppb_Telephone.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txt_ppb_Telephone.Name = "txt_ppb_Telephone";
            this.txt_ppb_Telephone.Size = new System.Drawing.Size(180, 27);
            this.txt_ppb_Telephone.TabIndex = 12;
            // 
            // txt_ppb_Street
            // 
            this.txt_ppb_Street.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.txt_ppb_Street.Location = new System.Drawing.Point(24, 139);
            this.txt_ppb_Street.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txt_ppb_Street.Name = "txt_ppb_Street";
            this.txt_ppb_Street.Size = new System.Drawing.Size(233, 27);
            this.txt_ppb_Street.TabIndex = 3;
            // 
            // label104
            // 
            this.label104.AutoSize = true;
            this.label104.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F);
            this.label104.Location = new System.Drawing.Point(489, 316);
            this.label104.Name = "label104";
            this.label104.Size = new System.Drawing.Size(200, 20);
            this.label104.TabIndex = 114;
            this.label104.Text = "Office Telephone Number";
            // 
            // txt_ppb_LocalityVillage
            // 
            this.txt_ppb_LocalityVillage.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.txt_ppb_LocalityVillage.Location = new System.Drawing.Point(316, 139);
            this.txt_ppb_LocalityVillage.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        }
    }
}
