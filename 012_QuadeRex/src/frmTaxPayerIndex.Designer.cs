using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using System.Collections.Generic;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;

namespace QuadeRex
{
    partial class frmTaxPayerIndex 
    {
        private void toolStripMenuItemDeleteTaxPayer_Click(object sender, EventArgs e)
        {

            if (MessageBox.Show("Do you want to delete", "EvviTo Registration", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                string strSQl = "delete from taxpayerinfo where TPClientID=" + ClientId;

                if (dbCon.State != ConnectionState.Open)
                    dbCon.Open();

                MySqlCommand cmd = new MySqlCommand(strSQl, dbCon);
                if (cmd.ExecuteNonQuery() > 0)
                {
                    MessageBox.Show("TaxPayer deleted successfully");
                    listview_Taxpayer.Items.Clear();
                    LoadTPList();
                    CheckTaxPayerIndex();
                }
            }
        }

        private void frmTaxPayerIndex_Load(object sender, EventArgs e)
        {
            CheckTaxPayerIndex();
        }
        public void CheckTaxPayerIndex()
        {
            if (listview_Taxpayer.Items.Count == 0)
            {
                TabRegistration.Enabled = false;
            }
            else
            {
                TabRegistration.Enabled = true;
            }
        }

        private void TabRegistration_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (TabRegistration.SelectedTab == TabRegistration.TabPages["tpPromoters"])
            {
                LoadPramotor();
            }
            if (TabRegistration.SelectedTab == TabRegistration.TabPages["tpAuthSignatory"])
            {
                LoadAuthSignDetails();
            }
        }


        #region SearchHSNandSACCODES
        private void LoadGS()
        {
            lblMessage.Visible = true;
            MySqlDataReader rdr = null;
            string strSQl = string.Empty;

            sprSearchGS_Sheet1.RowCount = 0;

            try
            {
                if (dbCon.State != ConnectionState.Open)
                    dbCon.Open();

                if (chkFillGS.Checked == true)
                {
                    strSQl = "SELECT hsnmaster.HSNCode,hsnmaster.Description,\'Goods\' FROM hsnmaster union " +
                    "SELECT sacmaster.code, sacmaster.description,\'Services\' FROM sacmaster ;";
                }
                else
                {
                    if (!string.IsNullOrEmpty(txt_SearchGS.Text))
                    {
                        strSQl = "SELECT hsnmaster.HSNCode,hsnmaster.Description,\'Goods\' FROM hsnmaster WHERE " +
                        "hsnmaster.Description  LIKE @search or hsnmaster.HSNCode " +
                        "LIKE @search union " +
                        "SELECT sacmaster.code, sacmaster.description,\'Services\' FROM sacmaster WHERE " +
                        "sacmaster.Description  LIKE @search or sacmaster.code LIKE @search";
                    }
                    else
                    {
                        strSQl = "SELECT hsnmaster.HSNCode,hsnmaster.Description,\'Goods\' FROM hsnmaster WHERE " +
                            "hsnmaster.Description NOT LIKE \'%" + txt_SearchGS.Text + "%\' union " +
                            "SELECT sacmaster.code, sacmaster.description,\'Services\' FROM sacmaster WHERE " +
                            "sacmaster.Description NOT LIKE \'%" + txt_SearchGS.Text + "%\';";
                    }
                }
                MySqlCommand cmd = new MySqlCommand(strSQl, dbCon);
                if (!chkFillGS.Checked && !string.IsNullOrEmpty(txt_SearchGS.Text))
                    cmd.Parameters.AddWithValue("@search", "%" + txt_SearchGS.Text + "%");
                MySqlDataAdapter adapter = new MySqlDataAdapter(cmd);
                DataTable dt = new DataTable();
                adapter.Fill(dt);
                sprSearchGS_Sheet1.DataAutoCellTypes = false;
                sprSearchGS_Sheet1.DataAutoSizeColumns = false;
                sprSearchGS_Sheet1.DataSource = dt;
                CheckBoxCellType checkbox = new CheckBoxCellType();
                   sprSearchGS_Sheet1.Columns.Count = 4;
                sprSearchGS_Sheet1.Columns[3].Label = "Tick";
                sprSearchGS_Sheet1.Columns[3].HorizontalAlignment = CellHorizontalAlignment.Center;
                sprSearchGS_Sheet1.Columns[3].VerticalAlignment = CellVerticalAlignment.Center;
                sprSearchGS_Sheet1.Columns[3].CellType = checkbox;
                for (int i = 0; i < sprSearchGS_Sheet1.NonEmptyRowCount; i++)
                {
                    sprSearchGS_Sheet1.Rows[i].Height = sprSearchGS_Sheet1.Rows[i].GetPreferredHeight();
                }
                lblMessage.Visible = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                if (rdr != null)
                {
                    rdr.Close();
                }
                if (dbCon.State == System.Data.ConnectionState.Open)
                {
                    dbCon.Close();
                }
            }
        }
        private void SearchGS()
        {
            MySqlDataReader rdr = null;
            string strSQl = string.Empty;
            sprSearchGS_Sheet1.RowCount = 0;

            int i = 0;
            try
            {
                if (dbCon.State != ConnectionState.Open)
                    dbCon.Open();

                MySqlCommand cmdgs = new MySqlCommand(strSQl, dbCon);
                rdr = cmdgs.ExecuteReader();
                while (rdr.Read())
                {
                    sprSearchGS_Sheet1.RowCount = sprSearchGS_Sheet1.RowCount + 1; ;
                    sprSearchGS_Sheet1.Cells[i, 0].Text = rdr["HSNCode"].ToString();
                    sprSearchGS_Sheet1.Cells[i, 1].Text = rdr["Description"].ToString();
                    sprSearchGS_Sheet1.Cells[i, 2].Text = rdr[2].ToString();

                    sprSearchGS_Sheet1.Rows[i].Height = sprSearchGS_Sheet1.Rows[i].GetPreferredHeight();

                    i++;
                }
                rdr.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                if (rdr != null)
                {
                    rdr.Close();
                }
                if (dbCon.State == System.Data.ConnectionState.Open)
                {
                    dbCon.Close();
                }
            }
        }
        private void btn_Search_Click(object sender, EventArgs e)
        {
            chkFillGS.Checked = false;
            LoadGS();
        }

        private void addGoodsServicesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddinGSSheet(-1);
        }
        private void AddinGSSheet(int r = -1)
        {
            int i = spr_Goods_Sheet1.RowCount;
            int j = spr_Services_Sheet1.RowCount;
            int row;
            if (r == -1)
            {
                row = sprSearchGS_Sheet1.ActiveRowIndex;               
            }
            else
            {
                row= r;
            }

            
            for (int n = 0; n < i; n++)
            {
                if (spr_Goods_Sheet1.Cells[n, 0].Text.Equals(sprSearchGS_Sheet1.Cells[row, 0].Text))
                {
                    MessageBox.Show("Already Added!");
                    return;
                }
            }

            for (int n = 0; n < j; n++)
            {
                if (spr_Services_Sheet1.Cells[n, 0].Text.Equals(sprSearchGS_Sheet1.Cells[row, 0].Text))
                {
                    MessageBox.Show("Already Added!");
                    return;
                }
            }
            if (sprSearchGS_Sheet1.Cells[row, 2].Text == "Goods")
            {
                spr_Goods_Sheet1.RowCount += 1;
                spr_Goods_Sheet1.Cells[i, 0].Text = sprSearchGS_Sheet1.Cells[row, 0].Text;
                spr_Goods_Sheet1.Cells[i, 1].Text = sprSearchGS_Sheet1.Cells[row, 1].Text;

                spr_Goods_Sheet1.Rows[i].Height = spr_Goods_Sheet1.Rows[i].GetPreferredHeight();
            }
            else
            {
                spr_Services_Sheet1.RowCount += 1;
                spr_Services_Sheet1.Cells[j, 0].Text = sprSearchGS_Sheet1.Cells[row, 0].Text;
                spr_Services_Sheet1.Cells[j, 1].Text = sprSearchGS_Sheet1.Cells[row, 1].Text;
                spr_Services_Sheet1.Rows[j].Height = spr_Services_Sheet1.Rows[j].GetPreferredHeight();
            }
            sprSearchGS.Height = 101;
            chkSearchMaximise.Checked = false;
        }

        private void chkSearchMaximise_CheckedChanged(object sender, EventArgs e)
        {
            SpreadMaximize();
        }
        private void SpreadMaximize()
        {
            if (chkSearchMaximise.Checked == true)
            {
                sprSearchGS.Height = 320;
                sprSearchGS.BringToFront();
            }
            else
            {
                sprSearchGS.Height = 101;
            }
        }

        private void addGoodsAndServicesSheetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < sprSearchGS_Sheet1.NonEmptyRowCount; i++)
            {
                if (sprSearchGS_Sheet1.Cells[i, 3].Text.Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                        AddinGSSheet(i);
                }
            }
        }
        #endregion
        #region EventHandlers
        private void txt_SearchGS_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                btn_Search_Click(sender, e);
            }
        }

        private void chkFillGS_CheckedChanged(object sender, EventArgs e)
        {
         
            this.Cursor = Cursors.WaitCursor;
            LoadGS();
            this.Cursor = Cursors.Default;
        }
        #endregion

        private void sprSearchGS_DoubleClick(object sender, EventArgs e)
        {
          
            AddinGSSheet(-1);
        }

        private void sprSearchGS_CellDoubleClick(object sender, FarPoint.Win.Spread.CellClickEventArgs e)
        {
            AddinGSSheet(e.Row);
        }

        private void lblemSigner_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("https://files.example/emSigner-v1.2.rar");
        }

        private void btnTaxpayer_Click(object sender, EventArgs e)
        {
            frmWebBrowser fwb = new frmWebBrowser(this);
            fwb.strNewUser = "NewTaxPayerUser";
            fwb.Show();
        }

        private void btnGstpractioner_Click(object sender, EventArgs e)
        {
            frmWebBrowser fwb = new frmWebBrowser(this);
            fwb.strNewUser = "NewGstPractionerUser";
            fwb.Show();
        }

        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("https://www.gst.gov.in/");
        }

        private void lnkCBEC_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.cbec.gov.in/");
        }

        private void lblFirstTime_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("https://www.gst.gov.in/help/video/firstlogin");
        }

        private void lblHSNlist_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://downloads.example/temp/GSTHSNcode.pdf");
        }

        private void GetDistrictAddPlaces(int row)
        {

            if (fpSpreadAddPlaceBus_Sheet1.Cells[row, 6].Value != null)
            {
                Int32.TryParse(fpSpreadAddPlaceBus_Sheet1.Cells[row, 6].Value.ToString(), out Int32 StateCode);
                if (StateCode > 0)
                {
                    List<string> allDistricts = new List<string>();
                    allDistricts = Constants.GetDistrictList(StateCode);
                    string[] dst = allDistricts.ToArray();

                    ComboBoxCellType cmbPlaceOfBus_District = new ComboBoxCellType();
                    cmbPlaceOfBus_District.Items = dst;
                    cmbPlaceOfBus_District.MaxDrop = 10;
                    cmbPlaceOfBus_District.ListOffset = 0;
                    cmbPlaceOfBus_District.ListWidth = 0;
                    cmbPlaceOfBus_District.Editable = true;
                    fpSpreadAddPlaceBus_Sheet1.Cells[row, 7].CellType = cmbPlaceOfBus_District;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
