/*
 * Sets up the new-user credential and security-question fields, the taxpayer list with its Delete
 * menu, and the docked panels, then ends layout suspension.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.IO;
using System.Data.OleDb;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using FarPoint.Win.Spread;


namespace QuadeRex
{
    public partial class frmTaxPayerIndex : Form
    {

        /// <summary>
        /// Its EndInit and ResumeLayout calls close the form's setup, so controls configured
        /// afterwards miss this layout pass.
        /// </summary>
        private void InitializeComponentPart5()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTaxPayerIndex));
            this.ChkNewUShowNewPass.CheckedChanged += new System.EventHandler(this.ChkNewUShowNewPass_CheckedChanged);
            this.txt_NewUserEmp.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.txt_NewUserEmp.Location = new System.Drawing.Point(601, 473);
            this.txt_NewUserEmp.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txt_NewUserEmp.Multiline = true;
            this.txt_NewUserEmp.Name = "txt_NewUserEmp";
            this.txt_NewUserEmp.Size = new System.Drawing.Size(317, 22);
            this.txt_NewUserEmp.TabIndex = 78;

            this.txt_NewUserProId.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.txt_NewUserProId.Location = new System.Drawing.Point(235, 52);
            this.txt_NewUserProId.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txt_NewUserProId.Multiline = true;
            this.txt_NewUserProId.Name = "txt_NewUserProId";
            this.txt_NewUserProId.Size = new System.Drawing.Size(189, 22);
            this.txt_NewUserProId.TabIndex = 1;

            this.label40.AutoSize = true;
            this.label40.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label40.Location = new System.Drawing.Point(36, 478);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(221, 20);
            this.label40.TabIndex = 77;
            this.label40.Text = "Name of the first employee *";

            this.ChkNewUShowPass.AutoSize = true;
            this.ChkNewUShowPass.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.ChkNewUShowPass.Location = new System.Drawing.Point(861, 52);
            this.ChkNewUShowPass.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ChkNewUShowPass.Name = "ChkNewUShowPass";
            this.ChkNewUShowPass.Size = new System.Drawing.Size(72, 24);
            this.ChkNewUShowPass.TabIndex = 11;
            this.ChkNewUShowPass.Text = "Show";
            this.ChkNewUShowPass.UseVisualStyleBackColor = true;
            this.ChkNewUShowPass.CheckedChanged += new System.EventHandler(this.ChkNewUShowPass_CheckedChanged);

            this.txt_NewUserCommser.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.txt_NewUserCommser.Location = new System.Drawing.Point(601, 430);
            this.txt_NewUserCommser.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txt_NewUserCommser.Multiline = true;
            this.txt_NewUserCommser.Name = "txt_NewUserCommser";
            this.txt_NewUserCommser.Size = new System.Drawing.Size(317, 22);
            this.txt_NewUserCommser.TabIndex = 76;

            this.label22.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label22.Location = new System.Drawing.Point(445, 50);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(156, 25);
            this.label22.TabIndex = 2;
            this.label22.Text = "Password *";
            this.toolTip1.SetToolTip(this.label22, "as provided by Tax Authority");

            this.label36.AutoSize = true;
            this.label36.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label36.Location = new System.Drawing.Point(36, 434);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(306, 20);
            this.label36.TabIndex = 75;
            this.label36.Text = "Name of your main commodity/service *";

            this.txt_NewUserPass.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.txt_NewUserPass.Location = new System.Drawing.Point(615, 52);
            this.txt_NewUserPass.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txt_NewUserPass.Multiline = false;
            this.txt_NewUserPass.Name = "txt_NewUserPass";
            this.txt_NewUserPass.PasswordChar = '*';
            this.txt_NewUserPass.Size = new System.Drawing.Size(215, 22);
            this.txt_NewUserPass.TabIndex = 3;
            this.txt_NewUserPass.Text = "YOUR_PASSWORD";

            this.txt_NewUserMother.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.txt_NewUserMother.Location = new System.Drawing.Point(601, 386);
            this.txt_NewUserMother.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txt_NewUserMother.Multiline = true;
            this.txt_NewUserMother.Name = "txt_NewUserMother";
            this.txt_NewUserMother.Size = new System.Drawing.Size(317, 22);
            this.txt_NewUserMother.TabIndex = 3;

            this.label26.AutoSize = true;
            this.label26.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label26.Location = new System.Drawing.Point(445, 130);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(129, 20);
            this.label26.TabIndex = 0;
            this.label26.Text = "Email Address *";

            this.label37.AutoSize = true;
            this.label37.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.label37.Location = new System.Drawing.Point(13, 292);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(151, 18);
            this.label37.TabIndex = 74;
            this.label37.Text = "Security Questions";

            this.txt_NewUserEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.txt_NewUserEmail.Location = new System.Drawing.Point(615, 128);
            this.txt_NewUserEmail.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txt_NewUserEmail.Multiline = true;
            this.txt_NewUserEmail.Name = "txt_NewUserEmail";
            this.txt_NewUserEmail.Size = new System.Drawing.Size(301, 22);
            this.txt_NewUserEmail.TabIndex = 1;

            this.label38.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label38.Location = new System.Drawing.Point(36, 379);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(495, 44);
            this.label38.TabIndex = 2;
            this.label38.Text = "What is your mother\'s name (In case proprietorship)/ mother\'s name primary autho" +
    "rized Signatory? *";

            this.label34.AutoSize = true;
            this.label34.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label34.Location = new System.Drawing.Point(36, 201);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(143, 20);
            this.label34.TabIndex = 0;
            this.label34.Text = "New User Name *";

            this.label39.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label39.Location = new System.Drawing.Point(36, 337);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(477, 39);
            this.label39.TabIndex = 0;
            this.label39.Text = "What is date of birth of proprietor(In case proprietorship)/Year of commencement " +
    "of business(others)? *";

            this.txt_NewUserName.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.txt_NewUserName.Location = new System.Drawing.Point(235, 198);
            this.txt_NewUserName.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txt_NewUserName.Multiline = true;
            this.txt_NewUserName.Name = "txt_NewUserName";
            this.txt_NewUserName.Size = new System.Drawing.Size(189, 22);
            this.txt_NewUserName.TabIndex = 1;

            this.label23.AutoSize = true;
            this.label23.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.label23.Location = new System.Drawing.Point(13, 98);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(92, 18);
            this.label23.TabIndex = 74;
            this.label23.Text = "Otp Details";

            this.txt_NewUserReconfPass.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.txt_NewUserReconfPass.Location = new System.Drawing.Point(235, 245);
            this.txt_NewUserReconfPass.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txt_NewUserReconfPass.Multiline = false;
            this.txt_NewUserReconfPass.Name = "txt_NewUserReconfPass";
            this.txt_NewUserReconfPass.PasswordChar = '*';
            this.txt_NewUserReconfPass.Size = new System.Drawing.Size(189, 22);
            this.txt_NewUserReconfPass.TabIndex = 76;

            this.label28.AutoSize = true;
            this.label28.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label28.Location = new System.Drawing.Point(445, 198);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(132, 20);
            this.label28.TabIndex = 2;
            this.label28.Text = "New Password *";

            this.label27.AutoSize = true;
            this.label27.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.label27.Location = new System.Drawing.Point(13, 166);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(122, 18);
            this.label27.TabIndex = 74;
            this.label27.Text = "New Credential";

            this.txt_NewUserMobile.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.txt_NewUserMobile.Location = new System.Drawing.Point(235, 127);
            this.txt_NewUserMobile.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txt_NewUserMobile.Multiline = true;
            this.txt_NewUserMobile.Name = "txt_NewUserMobile";
            this.txt_NewUserMobile.Size = new System.Drawing.Size(189, 22);
            this.txt_NewUserMobile.TabIndex = 3;

            this.txt_NewUserNewPass.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.txt_NewUserNewPass.Location = new System.Drawing.Point(615, 194);
            this.txt_NewUserNewPass.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txt_NewUserNewPass.Multiline = false;
            this.txt_NewUserNewPass.Name = "txt_NewUserNewPass";
            this.txt_NewUserNewPass.PasswordChar = '*';
            this.txt_NewUserNewPass.Size = new System.Drawing.Size(239, 22);
            this.txt_NewUserNewPass.TabIndex = 3;

            this.label25.AutoSize = true;
            this.label25.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label25.Location = new System.Drawing.Point(36, 129);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(133, 20);
            this.label25.TabIndex = 2;
            this.label25.Text = "Mobile Number *";

            this.label35.AutoSize = true;
            this.label35.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label35.Location = new System.Drawing.Point(36, 245);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(188, 20);
            this.label35.TabIndex = 75;
            this.label35.Text = "Re_Confirm Password *";

            this.listview_Taxpayer.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.TPClientId,
            this.ClientName,
            this.BranchName});
            this.listview_Taxpayer.ContextMenuStrip = this.contextMenuStripForTaxPayerIndex;
            this.listview_Taxpayer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listview_Taxpayer.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.listview_Taxpayer.FullRowSelect = true;
            this.listview_Taxpayer.HideSelection = false;
            this.listview_Taxpayer.Location = new System.Drawing.Point(0, 0);
            this.listview_Taxpayer.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.listview_Taxpayer.MultiSelect = false;
            this.listview_Taxpayer.Name = "listview_Taxpayer";
            this.listview_Taxpayer.Size = new System.Drawing.Size(395, 617);
            this.listview_Taxpayer.TabIndex = 0;
            this.listview_Taxpayer.UseCompatibleStateImageBehavior = false;
            this.listview_Taxpayer.View = System.Windows.Forms.View.Details;
            this.listview_Taxpayer.SelectedIndexChanged += new System.EventHandler(this.listview_Taxpayer_SelectedIndexChanged);

            this.TPClientId.Width = 0;
            this.ClientName.Text = "Name";
            this.ClientName.Width = 208;
            this.BranchName.Text = "Branch";
            this.BranchName.Width = 165;

            contextMenuStripForTaxPayerIndex.ImageScalingSize = new System.Drawing.Size(20, 20);
            contextMenuStripForTaxPayerIndex.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { toolStripMenuItemDeleteTaxPayer });
            contextMenuStripForTaxPayerIndex.Name = "contextMenuStripForTaxPayerIndex";
            contextMenuStripForTaxPayerIndex.Size = new System.Drawing.Size(123, 28);

            toolStripMenuItemDeleteTaxPayer.Name = "toolStripMenuItemDeleteTaxPayer";
            toolStripMenuItemDeleteTaxPayer.Size = new System.Drawing.Size(122, 24);
            toolStripMenuItemDeleteTaxPayer.Text = "Delete";
            toolStripMenuItemDeleteTaxPayer.Click += new System.EventHandler(toolStripMenuItemDeleteTaxPayer_Click);


            openFileDialog1.FileName = "openFileDialog1";
            openFileDialog1.Filter = "JPEG or PDF |*.jpeg;*.jpg;*.pdf;";
            openFileDialog1.Title = "Save File";
            pnlMain.Controls.Add(this.pnlRight);
            pnlMain.Controls.Add(this.pnlLeft);
            pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            pnlMain.Location = new System.Drawing.Point(0, 0);
            pnlMain.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            pnlMain.Name = "pnlMain";
            pnlMain.Size = new System.Drawing.Size(1525, 773);
            pnlMain.TabIndex = 4;
            pnlRight.Controls.Add(this.TabRegistration);
            pnlRight.Dock = System.Windows.Forms.DockStyle.Fill;
            pnlRight.Location = new System.Drawing.Point(395, 0);
            pnlRight.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            pnlRight.Name = "pnlRight";
            pnlRight.Size = new System.Drawing.Size(1130, 773);
            pnlRight.TabIndex = 5;
            pnlLeft.Controls.Add(this.panel7);
            pnlLeft.Controls.Add(this.pnlTop);
            pnlLeft.Controls.Add(this.panel2);
            pnlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            pnlLeft.Location = new System.Drawing.Point(0, 0);
            pnlLeft.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            pnlLeft.Name = "pnlLeft";
            pnlLeft.Size = new System.Drawing.Size(395, 773);
            pnlLeft.TabIndex = 4;
            panel7.Controls.Add(this.listview_Taxpayer);
            panel7.Dock = System.Windows.Forms.DockStyle.Fill;
            panel7.Location = new System.Drawing.Point(0, 58);
            panel7.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            panel7.Name = "panel7";
            panel7.Size = new System.Drawing.Size(395, 617);
            panel7.TabIndex = 5;
            pnlTop.Controls.Add(this.label1);
            pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            pnlTop.Location = new System.Drawing.Point(0, 0);
            pnlTop.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            pnlTop.Name = "pnlTop";
            pnlTop.Size = new System.Drawing.Size(395, 58);
            pnlTop.TabIndex = 4;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = false;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(1525, 773);
            this.Controls.Add(this.pnlMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "frmTaxPayerIndex";
            this.Text = "GalreRen GST Registration";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmTaxPayerIndex_Load);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.tpBusDetails.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sprOtherRegDetails)).EndInit();
            this.mnuDelete.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sprOtherRegDetails_Sheet1)).EndInit();
            this.tpAuthSignatory.ResumeLayout(false);
            this.tpAuthSignatory.PerformLayout();
            this.groupBox18.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fpSpread_asig_Details)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fpSpread_asig_Details_Sheet1)).EndInit();
            this.tpPricPlaceBusiness.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.Grp_PPBNatureBusinessActivity.ResumeLayout(false);
            this.Grp_PPBNatureBusinessActivity.PerformLayout();
            this.tpAddPlaceBusiness.ResumeLayout(false);
            this.tpAddPlaceBusiness.PerformLayout();
            this.groupBox29.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fpSpreadAddPlaceBus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fpSpreadAddPlaceBus_Sheet1)).EndInit();
            this.grp_APBNatureofBusinessActivity.ResumeLayout(false);
            this.grp_APBNatureofBusinessActivity.PerformLayout();
            this.tpGoodsServices.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spr_BankDetailsList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spr_BankDetailsList_Sheet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprSearchGS)).EndInit();
            this.contextMenuStripAdd.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sprSearchGS_Sheet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spr_Goods)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spr_Goods_Sheet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spr_Services)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spr_Services_Sheet1)).EndInit();
            this.TabRegistration.ResumeLayout(false);
            this.tpPromoters.ResumeLayout(false);
            this.tpPromoters.PerformLayout();
            this.groupBox12.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fpSpread_pd_Directors)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fpSpread_pd_Directors_Sheet1)).EndInit();
            this.tabPage1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.contextMenuStripForTaxPayerIndex.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            this.pnlRight.ResumeLayout(false);
            this.pnlLeft.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
