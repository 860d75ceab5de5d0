/*
 * Moves a taxpayer's registration data between this form's controls and MySQL tables, always
 * scoped by the form's ClientId and run over the shared dbCon connection. Business details go
 * straight to taxpayerinfo through a parameterized UPDATE. Grid-backed lists (other registrations,
 * authorized signatories) are merged into a DataTable filled from their table and written back
 * through an adapter whose commands come from MySqlCommandBuilder. Picked files are copied by
 * CopyFile into a GalreRenUtil folder under the startup path, and only the generated file name is
 * stored. A shared activeSheet field, set by each grid's MouseDown handler, tells the context-menu
 * delete which grid and table a row belongs to; errors are shown in a message box rather than
 * thrown, so callers carry on after a failed save.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using System.IO;
using FarPoint.Win.Spread;
using Newtonsoft.Json;
using FarPoint.Win.Spread.CellType;

namespace QuadeRex
{
    public partial class frmTaxPayerIndex : Form
    {
        /// <summary>
        /// Writes the business-details controls to the taxpayer's taxpayerinfo row, adding the
        /// proof-document columns only when a new file has been picked.
        /// </summary>
        private void SaveBusinessDetails()
        {
            // The base statement leaves BusDetailsProofDocument and its type untouched, so a save
            // without a newly picked file keeps the stored document.
            string SqlQry = @"UPDATE taxpayerinfo SET PAN=@PAN, Constitution=@Constitution, LegalNameByTax=@LegalNameByTax, LegalNameByPAN=@LegalNameByPAN, ClientName=@ClientName,  State=@State, WardSectorCircle=@WardSectorCircle, GSTPortalUserName=@GSTPortalUserName,GSTPortalPassword=@GSTPortalPassword where TPClientId=@TPClientId";
            // The same flag-and-exists test is repeated further down when parameters are added, so
            // the longer statement always gets its two extra parameters.
            if (bd_DocFileFlag && File.Exists(txt_bd_DucumentFile.Text))
            {
                SqlQry = @"UPDATE taxpayerinfo SET PAN=@PAN, Constitution=@Constitution, LegalNameByTax=@LegalNameByTax, LegalNameByPAN=@LegalNameByPAN, ClientName=@ClientName,  State=@State, WardSectorCircle=@WardSectorCircle, BusDetailsProofDocument=@BusDetailsProofDocument, BusDetailsProofDocumentType=@BusDetailsProofDocumentType, GSTPortalUserName=@GSTPortalUserName,GSTPortalPassword=@GSTPortalPassword where TPClientId=@TPClientId";
            }
            try
            {
                // Opens only when needed; the finally block closes the connection whether the
                // update succeeds or throws.
                if (dbCon.State != ConnectionState.Open)
                    dbCon.Open();

                MySqlCommand com = new MySqlCommand(SqlQry, dbCon);

                com.Parameters.AddWithValue("@PAN", txt_bd_PAN.Text);
                // A combo with no selection casts to null and .Text then throws, which the catch
                // below reports and the update is skipped.
                com.Parameters.AddWithValue("@Constitution", ((ComboboxItem)cmb_bd_ConstBuss.SelectedItem).Text);
                com.Parameters.AddWithValue("@LegalNameByTax", txt_bd_BussNameTax.Text);
                com.Parameters.AddWithValue("@LegalNameByPAN", txt_bd_BussNamePan.Text);
                com.Parameters.AddWithValue("@ClientName", txt_bd_TradeName.Text);
                // Stored in upper case, the same form the load methods use as the key into
                // Constants.StateCodeDict.
                com.Parameters.AddWithValue("@State", ((ComboboxItem)cmb_bd_state.SelectedItem).Text.ToUpper());
                com.Parameters.AddWithValue("@WardSectorCircle", cmb_bd_wcsNo.Text);
                if (bd_DocFileFlag && File.Exists(txt_bd_DucumentFile.Text))
                {
                    // The file is copied before the UPDATE runs, and the row receives only the
                    // generated name, not the full path.
                    string filename = CopyFile(txt_bd_DucumentFile.Text);
                    com.Parameters.AddWithValue("@BusDetailsProofDocument", filename);
                    com.Parameters.AddWithValue("@BusDetailsProofDocumentType", cmb_bd_proofConsBusiness.SelectedValue.ToString());
                    // Clearing the flag makes the next save use the shorter statement and copy
                    // nothing, until another file is picked.
                    bd_DocFileFlag = false;
                }
                com.Parameters.AddWithValue("@GSTPortalUserName", txtUserID.Text.Trim());
                com.Parameters.AddWithValue("@GSTPortalPassword", txtPassword.Text.Trim());
                // ClientId is the only row filter, so exactly one taxpayer's row is updated.
                com.Parameters.AddWithValue("@TPClientId", ClientId);

                com.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                if (dbCon.State == ConnectionState.Open)
                    dbCon.Close();
            }
        }
        /// <summary>
        /// Merges the other-registrations grid into this client's otherregdetails rows: column 0
        /// holds the row ID, columns 1 to 3 type, number and date.
        /// </summary>
        private void saveOtherRegiDetails()
        {
            DataTable ds = new DataTable();
            try
            {
                String query;
                // The SELECT must include the ID key column, because MySqlCommandBuilder needs it
                // to build UPDATE statements.
                query = "select ID,RegType,RegNo,RegDate,TPClientId from otherregdetails where TPClientId=" + ClientId;
                // No explicit open here: a data adapter opens a closed connection for Fill and
                // Update and closes it again afterwards.
                MySqlDataAdapter mda = new MySqlDataAdapter(new MySqlCommand(query, dbCon));
                mda.Fill(ds);
                for (int i = 0; i < sprOtherRegDetails_Sheet1.NonEmptyRowCount; i++)
                {
                    DataRow row;
                    // A blank ID cell holds null, which Convert.ToInt32 turns into 0 and marks the
                    // row as not yet saved.
                    int ID = Convert.ToInt32(sprOtherRegDetails_Sheet1.Cells[i, 0].Value);
                    // ID 0 gets a new row, an ID missing from this client's rows gets a detached
                    // new row, and a found ID reuses the loaded row so its edits become an UPDATE.
                    if (ID == 0)
                    {
                        row = ds.NewRow();
                    }
                    else if (ds.Select("ID=" + ID).Length == 0)
                    {
                        row = ds.NewRow();
                    }
                    else
                    {
                        row = ds.Select("ID=" + ID)[0];
                    }
                    row["RegType"] = sprOtherRegDetails_Sheet1.Cells[i, 1].Value;
                    row["RegNo"] = sprOtherRegDetails_Sheet1.Cells[i, 2].Value;
                    DateTime date1;
                    // A date that fails to parse leaves date1 at DateTime.MinValue, so an empty
                    // date cell is written as 01/01/0001.
                    DateTime.TryParse(sprOtherRegDetails_Sheet1.Cells[i, 3].Text, out date1);
                    row["RegDate"] = date1;
                    row["TPClientId"] = ClientId;
                    // Only ID 0 rows are appended; rows found by ID are already in the table and
                    // are changed in place.
                    if (ID == 0)
                        ds.Rows.Add(row);
                }
                // The builder must exist before Update so the adapter has generated INSERT and
                // UPDATE commands for added and modified rows.
                MySqlCommandBuilder cmd = new MySqlCommandBuilder(mda);
                mda.Update(ds);

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());

            }
            finally
            {
                if (ds != null)
                    ds.Dispose();
            }
        }
        /// <summary>
        /// Context-menu delete for whichever grid was last clicked; activeSheet must already have
        /// been set by that grid's MouseDown handler.
        /// </summary>
        private void delteRowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Do you want to delete", "GalreRen GST Registration", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                SheetView sprGoodList_Sheet = (activeSheet as FpSpread).ActiveSheet;
                int selectedrow = sprGoodList_Sheet.ActiveRowIndex;
                string query = "";
                // Column 0 of the active row is taken as the database ID for the tables handled
                // below.
                object rowId = sprGoodList_Sheet.Cells[selectedrow, 0].Value;
                if (activeSheet.Name == "sprOtherRegDetails")
                {
                    query = "delete from otherregdetails where ID=@ID and TPClientID=@TPClientId";
                }
                if (activeSheet.Name == "fpSpread_pd_Directors")
                {
                    query = "delete from authorizedpersons where ID=@ID and TPClientID=@TPClientId";
                }
                if (activeSheet.Name == "fpSpread_asig_Details")
                {
                    query = "delete from authorizedpersons where ID=@ID and TPClientID=@TPClientId";
                }
                if (activeSheet.Name == "fpSpreadAddPlaceBus")
                {
                    query = "delete from addlplaceofbuss where ID=@ID and TPClientID=@TPClientId";
                }
                // Goods, search and services rows are only removed from their sheets and the
                // method returns before any connection is opened.
                if (activeSheet.Name == "spr_Goods")
                {
                    spr_Goods_Sheet1.RemoveRows(spr_Goods_Sheet1.ActiveRowIndex, 1);
                    return;
                }
                if (activeSheet.Name == "spr_Search")
                {
                    sprSearchGS_Sheet1.RemoveRows(sprSearchGS_Sheet1.ActiveRowIndex, 1);
                    return;
                }
                if (activeSheet.Name == "spr_Services")
                {
                    spr_Services_Sheet1.RemoveRows(spr_Services_Sheet1.ActiveRowIndex, 1);
                    return;
                }
                if (activeSheet.Name == "spr_BankDetailsList")
                {
                    // Bank details read the ID from their own sheet at the same row index as the
                    // active sheet.
                    query = "delete from bankdetails where ID=@ID and TPClientID=@TPClientId";
                    rowId = spr_BankDetailsList_Sheet1.Cells[selectedrow, 0].Value;
                }
                if (dbCon.State != ConnectionState.Open)
                    dbCon.Open();

                MySqlCommand com = new MySqlCommand(query, dbCon);
                com.Parameters.AddWithValue("@ID", rowId);
                com.Parameters.AddWithValue("@TPClientId", ClientId);
                // An empty ID means the row was never saved, so it is only removed from the grid
                // and no DELETE runs.
                if (String.IsNullOrEmpty(sprGoodList_Sheet.Cells[selectedrow, 0].Text))
                {
                    sprGoodList_Sheet.RemoveRows(sprGoodList_Sheet.ActiveRowIndex, 1);
                }
                else
                {
                    // The DELETE also matches TPClientId, so an ID belonging to another taxpayer
                    // removes nothing from the database.
                    com.ExecuteNonQuery();
                    sprGoodList_Sheet.RemoveRows(sprGoodList_Sheet.ActiveRowIndex, 1);
                }
                // Keeps at least one row in the sheet after the last one is deleted.
                if (sprGoodList_Sheet.RowCount == 0)
                {
                    sprGoodList_Sheet.RowCount += 1;
                }
                if (dbCon.State == ConnectionState.Open)
                    dbCon.Close();
            }
        }

        private void btnAddTaxPayer_Click(object sender, EventArgs e)
        {
            // Passes this form to the dialog and shows it modally with this form as owner.
            AddNewTaxpayer ad = new AddNewTaxpayer(this);
            ad.ShowDialog(this);
        }

        /// <summary>
        /// Builds a short text tag for unique file names from a random number and the current
        /// millisecond.
        /// </summary>
        public string GenerateRandomNo()
        {
            int _min = 1000;
            int _max = 9999;
            Random _rdm = new Random();
            // Next's upper bound is exclusive, so the value is 1000 to 9998 and always four
            // digits.
            int randomvalue = _rdm.Next(_min, _max);
            // The millisecond (0 to 999) is appended unpadded, so 4821 with 7 ms gives "48217" and
            // with 345 ms gives "4821345", five to seven characters in all.
            return string.Format("{0:0000}", randomvalue) + DateTime.Now.Millisecond;
        }
        public void ClearTabs()
        {
            foreach (Object obj in TabRegistration.TabPages)
            {
                TabPage tp = (TabPage)obj;
            }
        }

        /// <summary>
        /// Records this grid as the target of the context-menu delete.
        /// </summary>
        private void sprOtherRegDetails_MouseDown(object sender, MouseEventArgs e)
        {
            activeSheet = sprOtherRegDetails;
        }

        private void cmb_bd_state_SelectedIndexChanged(object sender, EventArgs e)
        {
            
        }

        private void btn_pd_SaveContinue_Click(object sender, EventArgs e)
        {
            savePramotor();
            MessageBox.Show(this, "Promoter / Partner Details Updated", "GalreRen GST Registration");
        }

        /// <summary>
        /// Only direct children of the page are visited, so text boxes nested in group boxes or
        /// panels keep their text.
        /// </summary>
        public void ClearControlText(TabPage TBPage)
        {
            foreach (Control ctrl in TBPage.Controls)
            {
                if (ctrl is TextBox)
                {
                    ctrl.Text = "";
                }
            }
        }
        /// <summary>
        /// Copies a picked file into GalreRenUtil under a new name and returns that name: ClientId
        /// 42, tag "48217" and "pan.pdf" give "42_48217pan.pdf".
        /// </summary>
        private string CopyFile(string filepath)
        {

            string filename = ClientId + "_" + GenerateRandomNo() + Path.GetFileName(filepath);
            // Creates the folder on first use so File.Copy has a target directory.
            if (!Directory.Exists(Application.StartupPath + "\\GalreRenUtil"))
            {
                Directory.CreateDirectory(Application.StartupPath + "\\GalreRenUtil");
            }
            // File.Copy without overwrite throws if the name already exists; callers catch and
            // show the error.
            File.Copy(filepath, Application.StartupPath + "\\GalreRenUtil\\" + filename);
            return filename;
        }

        private void ClearPromoterDetails()
        {
            PromPartnerId = 0;
            pd_PhotoFileFlag = false;            
        }

        private void fpSpread_pd_Directors_MouseDown(object sender, MouseEventArgs e)
        {
            activeSheet = fpSpread_pd_Directors;
        }

        

        private void btn_asig_AddNew_Click(object sender, EventArgs e)
        {
            ClearAuthSingDetails();
        }
        /// <summary>
        /// Clearing both file flags stops the next save from copying a photo or document picked
        /// earlier.
        /// </summary>
        private void ClearAuthSingDetails()
        {
            asig_PhotoFileFlag = asig_DocFileFlag = false;
            AuthoSignId = 0;
        }

        private void fpSpread_asig_Details_MouseDown(object sender, MouseEventArgs e)
        {
            activeSheet = fpSpread_asig_Details;
        }

        /// <summary>
        /// Reloading after the save puts database IDs into column 0 of newly inserted rows; without
        /// it a second save would see ID 0 again and insert them once more.
        /// </summary>
        private void btn_asig_SaveContinue_Click(object sender, EventArgs e)
        {
            SaveAuthSignDetails();
            MessageBox.Show(this, "Authorized Signatory Details Updated", "GalreRen GST Registration");
            LoadAuthSignDetails();
        }

        /// <summary>
        /// Merges the signatory grid into this client's authorizedpersons rows, matching on the ID
        /// in column 0 the same way as the other-registrations save.
        /// </summary>
        private void SaveAuthSignDetails()
        {
            int Ctr = 0;
            DataTable ds = new DataTable();
            try
            {


                String query;
                query = "select * from authorizedpersons where TPClientId=" + ClientId;
                MySqlDataAdapter mda = new MySqlDataAdapter(new MySqlCommand(query, dbCon));
                mda.Fill(ds);
                // Counts rows already marked "Yes" as default before any row is written.
                for (int i = 0; i < fpSpread_asig_Details_Sheet1.NonEmptyRowCount; i++)
                {
                    if (fpSpread_asig_Details_Sheet1.Cells[i, 1].Text == "Yes")
                    {
                        Ctr++;
                    }

                }
                for (int i = 0; i < fpSpread_asig_Details_Sheet1.NonEmptyRowCount; i++)
                {

                    DataRow row;
                    int ID = Convert.ToInt32(fpSpread_asig_Details_Sheet1.Cells[i, 0].Value);
                    if (ID == 0)
                    {
                        row = ds.NewRow();
                    }
                    else if (ds.Select("ID=" + ID).Length == 0)
                    {
                        row = ds.NewRow();
                    }
                    else
                    {
                        row = ds.Select("ID=" + ID)[0];
                    }
                    // When no row is marked default, the first row is saved as default, so three
                    // rows all set to "No" still store row 0 as default.
                    if (Ctr == 0 && i == 0)
                    {
                        row["SetAsDefault"] = true;
                    }
                    else
                    {
                        row["SetAsDefault"] = SetBoolStatus(fpSpread_asig_Details_Sheet1.Cells[i, 1].Text);
                    }
                    row["FirstName"] = fpSpread_asig_Details_Sheet1.Cells[i, 2].Value;
                    row["MiddleName"] = fpSpread_asig_Details_Sheet1.Cells[i, 3].Value;
                    row["LastName"] = fpSpread_asig_Details_Sheet1.Cells[i, 4].Value;
                    row["FatherFirstName"] = fpSpread_asig_Details_Sheet1.Cells[i, 5].Value;
                    row["FatherMiddleName"] = fpSpread_asig_Details_Sheet1.Cells[i, 6].Value;
                    row["FatherLastName"] = fpSpread_asig_Details_Sheet1.Cells[i, 7].Value;
                    DateTime date1;
                    DateTime.TryParse(fpSpread_asig_Details_Sheet1.Cells[i, 8].Text, out date1);
                    // DOB is stored as a dd/MM/yyyy string; text that fails to parse under the
                    // current culture is stored as "01/01/0001".
                    row["DOB"] = date1.ToString("dd/MM/yyyy");
                    row["MobileNo"] = fpSpread_asig_Details_Sheet1.Cells[i, 9].Value;
                    row["Email"] = fpSpread_asig_Details_Sheet1.Cells[i, 10].Value;
                    row["Gender"] = fpSpread_asig_Details_Sheet1.Cells[i, 11].Value;
                    row["STD"] = fpSpread_asig_Details_Sheet1.Cells[i, 12].Value;
                    row["Phone"] = fpSpread_asig_Details_Sheet1.Cells[i, 13].Value;
                    row["Designation"] = fpSpread_asig_Details_Sheet1.Cells[i, 14].Value;
                    row["PAN"] = fpSpread_asig_Details_Sheet1.Cells[i, 15].Value;
                    row["DIN"] = fpSpread_asig_Details_Sheet1.Cells[i, 16].Value;
                    row["AadhaarNo"] = fpSpread_asig_Details_Sheet1.Cells[i, 17].Value;
                    row["ResidanceIndFlag"] = SetBoolStatus(fpSpread_asig_Details_Sheet1.Cells[i, 18].Text);
                    row["PassportNo"] = fpSpread_asig_Details_Sheet1.Cells[i, 19].Value;
                    // Every row from this grid is saved with both AuthSignatoryFlag and
                    // PromoterPartnerFlag set to true.
                    row["AuthSignatoryFlag"] = true;
                    row["BuildingNo"] = fpSpread_asig_Details_Sheet1.Cells[i, 20].Value;
                    // Column 22 feeds NameOfPremise and column 21 FloorNo, the same columns
                    // LoadAuthSignDetails writes them back to.
                    row["NameOfPremise"] = fpSpread_asig_Details_Sheet1.Cells[i, 22].Value;
                    row["FloorNo"] = fpSpread_asig_Details_Sheet1.Cells[i, 21].Value;
                    row["RoadStreet"] = fpSpread_asig_Details_Sheet1.Cells[i, 23].Value;
                    row["Locality"] = fpSpread_asig_Details_Sheet1.Cells[i, 24].Value;
                    // Upper-cased to match the upper-case key lookup used when the grid is
                    // reloaded.
                    row["State"] = fpSpread_asig_Details_Sheet1.Cells[i, 25].Text.ToUpper();
                    row["District"] = fpSpread_asig_Details_Sheet1.Cells[i, 26].Text;
                    row["PIN"] = fpSpread_asig_Details_Sheet1.Cells[i, 27].Value;
                    // The flag is cleared after the first copy, so at most one document per save
                    // is copied, from the first row whose column 29 names an existing file; column
                    // 31 photos follow the same rule.
                    if (asig_DocFileFlag && File.Exists(fpSpread_asig_Details_Sheet1.Cells[i, 29].Text.ToString()))
                    {
                        string filename = CopyFile(fpSpread_asig_Details_Sheet1.Cells[i, 29].Text.ToString());
                        row["ProofDocumentFile"] = filename;
                        asig_DocFileFlag = false;
                    }
                    row["PromoterPartnerFlag"] = true;
                    if (asig_PhotoFileFlag && File.Exists(fpSpread_asig_Details_Sheet1.Cells[i, 31].Text))
                    {
                        string filename = CopyFile(fpSpread_asig_Details_Sheet1.Cells[i, 31].Text);
                        row["PhotoFile"] = filename;
                        asig_PhotoFileFlag = false;
                    }
                    row["ProofDocumentType"] = fpSpread_asig_Details_Sheet1.Cells[i, 32].Text;
                    row["TPClientId"] = ClientId;
                    if (ID == 0)
                        ds.Rows.Add(row);
                }
                MySqlCommandBuilder cmd = new MySqlCommandBuilder(mda);
                mda.Update(ds);

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());

            }
            finally
            {
                if (ds != null)
                    ds.Dispose();
            }
        }

        private void btn_pd_Back_Click(object sender, EventArgs e)
        {
            TabRegistration.SelectTab("tpBusDetails");
        }

        private void btn_asig_Back_Click(object sender, EventArgs e)
        {
            TabRegistration.SelectTab("tpPromoters");
        }

        /// <summary>
        /// Rebuilds the signatory grid from the database and refills the verification combo and its
        /// parallel lists from the rows marked default.
        /// </summary>
        private void LoadAuthSignDetails()
        {
            // Everything is reset first so rows, combo items and list entries from a previous
            // taxpayer do not remain.
            fpSpread_asig_Details_Sheet1.RowCount = 0;
            ClearSpread(fpSpread_asig_Details);
            cmb_ver_asig.Items.Clear();
            VerAuthPrimary = new List<string>();
            VerDesignation = new List<string>();
            txt_ver_desi.Clear();
            try
            {
                MySqlCommand Com = new MySqlCommand("SELECT * FROM authorizedpersons WHERE TPClientId=" + ClientId.ToString(), dbCon);
                if (dbCon.State != ConnectionState.Open)
                    dbCon.Open();

                MySqlDataReader rd = Com.ExecuteReader();
                int ctr = 0;
                while (rd.Read())
                {
                    // Rows are added one at a time as records arrive, since the sheet starts
                    // empty.
                    if (ctr >= fpSpread_asig_Details_Sheet1.RowCount)
                    {
                        fpSpread_asig_Details_Sheet1.RowCount++;
                    }
                    fpSpread_asig_Details_Sheet1.Cells[ctr, 0].Text = rd["ID"].ToString();
                    fpSpread_asig_Details_Sheet1.Cells[ctr, 1].Text = SetStatus(rd["SetAsDefault"].ToString());
                    fpSpread_asig_Details_Sheet1.Cells[ctr, 2].Text = rd["FirstName"].ToString();
                    fpSpread_asig_Details_Sheet1.Cells[ctr, 3].Text = rd["MiddleName"].ToString();
                    fpSpread_asig_Details_Sheet1.Cells[ctr, 4].Text = rd["LastName"].ToString();
                    // Names go into VerAuthPrimary and cmb_ver_asig and designations into
                    // VerDesignation in the same order, so an index in the combo matches the same
                    // index in both lists.
                    if (rd.GetBoolean("SetAsDefault"))
                    {
                        // Parts are joined with single spaces, so an empty middle name leaves a
                        // double space.
                        VerAuthPrimary.Add(rd["FirstName"].ToString() + " " + rd["MiddleName"].ToString() + " " + rd["LastName"].ToString());
                        cmb_ver_asig.Items.Add(rd["FirstName"].ToString() + " " + rd["MiddleName"].ToString() + " " + rd["LastName"].ToString());
                        VerDesignation.Add(rd["Designation"].ToString());
                    }
                    fpSpread_asig_Details_Sheet1.Cells[ctr, 5].Text = rd["FatherFirstName"].ToString();
                    fpSpread_asig_Details_Sheet1.Cells[ctr, 6].Text = rd["FatherMiddleName"].ToString();
                    fpSpread_asig_Details_Sheet1.Cells[ctr, 7].Text = rd["FatherLastName"].ToString();

                    fpSpread_asig_Details_Sheet1.Cells[ctr, 8].Text = rd["DOB"].ToString();

                    fpSpread_asig_Details_Sheet1.Cells[ctr, 9].Text = rd["MobileNo"].ToString();
                    fpSpread_asig_Details_Sheet1.Cells[ctr, 10].Text = rd["Email"].ToString();
                    fpSpread_asig_Details_Sheet1.Cells[ctr, 11].Text = rd["Gender"].ToString();
                    fpSpread_asig_Details_Sheet1.Cells[ctr, 12].Text = rd["STD"].ToString();
                    fpSpread_asig_Details_Sheet1.Cells[ctr, 13].Text = rd["Phone"].ToString();

                    fpSpread_asig_Details_Sheet1.Cells[ctr, 14].Text = rd["Designation"].ToString();

                    fpSpread_asig_Details_Sheet1.Cells[ctr, 15].Text = rd["PAN"].ToString();
                    fpSpread_asig_Details_Sheet1.Cells[ctr, 16].Text = rd["DIN"].ToString();
                    fpSpread_asig_Details_Sheet1.Cells[ctr, 17].Text = rd["AadhaarNo"].ToString(); 

                    fpSpread_asig_Details_Sheet1.Cells[ctr, 18].Text = SetStatus(rd["ResidanceIndFlag"].ToString());
                    fpSpread_asig_Details_Sheet1.Cells[ctr, 19].Text = rd["PassportNo"].ToString();
                    
                    fpSpread_asig_Details_Sheet1.Cells[ctr, 20].Text = rd["BuildingNo"].ToString();
                    fpSpread_asig_Details_Sheet1.Cells[ctr, 21].Text = rd["FloorNo"].ToString();
                    fpSpread_asig_Details_Sheet1.Cells[ctr, 22].Text = rd["NameOfPremise"].ToString();
                    fpSpread_asig_Details_Sheet1.Cells[ctr, 23].Text = rd["RoadStreet"].ToString();
                    fpSpread_asig_Details_Sheet1.Cells[ctr, 24].Text = rd["Locality"].ToString();

                    string stat = rd["State"].ToString() ?? "";
                    if (stat.Length > 0)
                    {
                        int x = -1;
                        // For a name not in the dictionary, TryGetValue overwrites x with 0, and 0
                        // is written to the cell.
                        Constants.StateCodeDict.TryGetValue(stat.ToUpper(), out x);
                        fpSpread_asig_Details_Sheet1.Cells[ctr, 25].Value = x;
                    }
                    // Runs after the state cell is set and before the district value is written
                    // into column 26.
                    GetDistrictAuth(ctr);
                    fpSpread_asig_Details_Sheet1.Cells[ctr, 26].Value = rd["District"].ToString();

                    fpSpread_asig_Details_Sheet1.Cells[ctr, 27].Text = rd["PIN"].ToString();

                    fpSpread_asig_Details_Sheet1.Cells[ctr, 29].Text = rd["ProofDocumentFile"].ToString();

                    fpSpread_asig_Details_Sheet1.Cells[ctr, 31].Text = rd["PhotoFile"].ToString();
                    fpSpread_asig_Details_Sheet1.Cells[ctr, 32].Text = rd["ProofDocumentType"].ToString();
                    ctr++;
                }
                // Adds one empty row after the loaded records, so the sheet has a blank entry row
                // even when the taxpayer has no signatories.
                fpSpread_asig_Details_Sheet1.RowCount++;
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                if (dbCon.State == ConnectionState.Open)
                    dbCon.Close();
            }
        }
        /// <summary>
        /// Clears the principal-place controls, then fills them from the client's taxpayerinfo row;
        /// with no row found they stay cleared.
        /// </summary>
        private void LoadPriPlacDetails()
        {
            ResetPrinciplePlaceofBusiness();

            DataTable ds = new DataTable();
            try
            {
                MySqlDataAdapter apt = new MySqlDataAdapter(new MySqlCommand(" SELECT* FROM taxpayerinfo where TPClientId=" + ClientId, dbCon));
                apt.Fill(ds);
                if (ds != null)
                {
                    if (ds.Rows.Count >= 1)
                    {
                        txt_ppb_BuildFlatNo.Text = ds.Rows[0]["Flat"].ToString() ?? "";
                        txt_ppb_FloorNo.Text = ds.Rows[0]["FloorNo"].ToString() ?? "";
                        txt_ppb_PremiseName.Text = ds.Rows[0]["Premises"].ToString() ?? "";                        
                        txt_ppb_Street.Text = ds.Rows[0]["Street"].ToString() ?? "";
                        txt_ppb_LocalityVillage.Text = ds.Rows[0]["Locality"].ToString() ?? "";
                        string stat = ds.Rows[0]["State"].ToString() ?? "";
                        if (stat.Length > 0)
                        {
                            int x = -1;
                            Constants.StateCodeDict.TryGetValue(stat.ToUpper(), out x);
                            // The code is formatted as two digits to match the combo's values, so
                            // 7 becomes "07" and an unknown name gives "00".
                            cmb_ppb_state.SelectedValue = x.ToString("D2");
                        }
                        else
                        {
                            cmb_ppb_state.SelectedValue = "";
                        }
                        cmb_ppb_district.Text = ds.Rows[0]["CityDist"].ToString() ?? "";
                        txt_ppb_PINCode.Text = ds.Rows[0]["PIN"].ToString() ?? "";
                        txt_ppb_OfficeEmail.Text = ds.Rows[0]["EmailId"].ToString() ?? "";
                        txt_ppb_Mobile.Text = ds.Rows[0]["MobileNo"].ToString() ?? "";
                        txt_ppb_Telephone.Text = ds.Rows[0]["PhoneNo"].ToString() ?? "";
                        cmb_ppb_NatPosPremises.Text = ds.Rows[0]["NatureOfPossessionOfPremises"].ToString() ?? "";
                        cmb_ppb_ProofPPB .SelectedValue = ds.Rows[0]["BusDetailsProofDocumentType"].ToString() ?? "";
                        // Checked for DBNull first because Convert.ToBoolean cannot convert a
                        // database null.
                        if (ds.Rows[0]["HaveAddationalPlacesOfBus"]!=DBNull.Value)
                        {
                            chk_ppb_HaveAddPB.Checked = Convert.ToBoolean(ds.Rows[0]["HaveAddationalPlacesOfBus"]);
                        }
                        else
                        {
                            chk_ppb_HaveAddPB.Checked = false;
                        }
                        txt_ppb_proofPPB.Text = ds.Rows[0]["BusDetailsProofDocument"].ToString() ?? "";                       
                        // The activity column holds comma-separated codes that are ticked in the
                        // group box.
                        LoadNatureofBusinessActivity(Grp_PPBNatureBusinessActivity, ds.Rows[0]["NatureOfBusinessActivity"].ToString());
                    }
                }
                ds.Dispose();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                if (ds != null)
                    ds.Dispose();
            }
        }

        /// <summary>
        /// Empties the principal-place text boxes, proof fields and the additional-places checkbox,
        /// and unticks every activity checkbox.
        /// </summary>
        private void ResetPrinciplePlaceofBusiness()
        {
            cmb_ppb_ProofPPB.Text = string.Empty;
            txt_ppb_proofPPB.Clear();                 
            txt_ppb_BuildFlatNo.Clear();
            txt_ppb_FloorNo.Clear();
            txt_ppb_PremiseName.Clear();
            txt_ppb_Street.Clear();
            txt_ppb_LocalityVillage.Clear();
            txt_ppb_PINCode.Clear();
            txt_ppb_OfficeEmail.Clear();
            txt_ppb_Mobile.Clear();
            txt_ppb_Telephone.Clear();
            chk_ppb_HaveAddPB.Checked = false;
            ClearCheckboxNatureofBusinessActivity(Grp_PPBNatureBusinessActivity);
        }

        /// <summary>
        /// Ticks the checkboxes in Grp whose codes appear in the comma-separated string, after
        /// first unticking all of them.
        /// </summary>
        private void LoadNatureofBusinessActivity(GroupBox Grp, string NaturebA)
        {
            ClearCheckboxNatureofBusinessActivity(Grp);
            int i = 0;
            // An empty string splits into one empty entry, which matches no checkbox, so nothing
            // is ticked.
            string[] NbA = NaturebA.Split(',');
            foreach (Control ctl in Grp.Controls)
            {
                if (ctl is CheckBox)
                {
                    // The three characters from index 8 of the checkbox name are compared with the
                    // next expected code, so a checkbox name shorter than 11 characters makes
                    // Substring throw.
                    if (ctl.Name.Substring(8,3) == NbA[i].ToString())
                    {
                        ((CheckBox)ctl).Checked = true;
                        // The index moves on only after a match, so codes must appear in the same
                        // order as the checkboxes in Grp.Controls: with "101,104", 101 matches,
                        // 102 and 103 are skipped while waiting for 104, then 104 matches.
                        i++;
                    }
                    // Stops once every code has been matched, so later checkboxes are not
                    // examined.
                    if (i==NbA.Length)
                    {
                        break;
                    }
                    
                }
            }
        }

        private void btn_ppb_SaveContinue_Click(object sender, EventArgs e)
        {
            // Saves the principal-place tab.
            UpdatePrinciplePlacesofBusiness();
            
        }

    }
}
