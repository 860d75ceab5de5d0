/*
 * Form logic for the taxpayer registration screen. It covers the principal place of business,
 * additional places of business, and the goods and services codes a taxpayer deals in. The
 * principal place is checked field by field and then written as one UPDATE to the taxpayerinfo row
 * for ClientId. Additional places are edited in a spread sheet and written to addlplaceofbuss
 * through a DataTable and a command builder, then read back into the sheet. Goods and services are
 * picked from master lists read over a separate master connection, collected in two sheets, and
 * stored in tphsnsac with Type "G" or "S". Methods that open the shared dbCon close it again in
 * finally, and nature-of-business checkboxes are stored as three-character codes cut from their
 * control names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using System.Data.OleDb;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using System.Security.Cryptography;
using Microsoft.Win32;
using FarPoint.Win.Spread;
using FarPoint.Excel;
using FarPoint.Win.Spread.CellType;
using System.Media;

namespace QuadeRex
{
    public partial class frmTaxPayerIndex : Form
    {
        #region Validation Applicant Details

        /// <summary>
        /// Checks the fields in a fixed order and stops at the first one that fails: it shows a
        /// message, moves focus there and returns false. It returns true only when every check
        /// passes. Floor number, premises name, telephone and state are not checked here. The PIN
        /// code and the upload path are tested without Trim, so a value of only spaces passes those
        /// two checks.
        /// </summary>
        bool ValidatePrinciplePlaceofBusiness()
        {            
            //Applicant details address of principal place of Business
            if (string.IsNullOrEmpty(txt_ppb_BuildFlatNo.Text.Trim()))
            {
                MessageBox.Show("Please enter building no", "GalreRen GST Registration");
                txt_ppb_BuildFlatNo.Focus();
                return false;
            }
            if (string.IsNullOrEmpty(txt_ppb_Street.Text.Trim()))
            {
                MessageBox.Show("Please enter street", "GalreRen GST Registration");
                txt_ppb_Street.Focus();
                return false;
            }
            if (string.IsNullOrEmpty(txt_ppb_LocalityVillage.Text.Trim()))
            {
                MessageBox.Show("Please enter locality or village", "GalreRen GST Registration");
                txt_ppb_LocalityVillage.Focus();
                return false;
            }
            // SelectedItem is null when no list entry has been chosen.
            if (cmb_ppb_district.SelectedItem == null)
            {
                MessageBox.Show("Please select district", "GalreRen GST Registration");
                cmb_ppb_district.Focus();
                return false;
            }
            if (string.IsNullOrEmpty(txt_ppb_PINCode.Text))
            {
                MessageBox.Show("Please enter pin code", "GalreRen GST Registration");
                txt_ppb_PINCode.Focus();
                return false;
            }
            if (string.IsNullOrEmpty(txt_ppb_OfficeEmail.Text.Trim()))
            {
                MessageBox.Show("Please enter office email address", "GalreRen GST Registration");
                txt_ppb_OfficeEmail.Focus();
                return false;
            }
            // The format check comes after the empty check, so an empty box gets the "enter"
            // message rather than the "valid" message.
            if (!EmailIsValid(txt_ppb_OfficeEmail.Text.Trim()))//Using Regular Expression
            {
                MessageBox.Show("Please enter valid office email address", "GalreRen GST Registration");
                txt_ppb_OfficeEmail.Focus();
                return false;
            }
            if (string.IsNullOrEmpty(txt_ppb_Mobile.Text.Trim()))
            {
                MessageBox.Show("Please enter mobile no", "GalreRen GST Registration");
                txt_ppb_Mobile.Focus();
                return false;
            }
            if (cmb_ppb_NatPosPremises.SelectedItem == null)
            {
                MessageBox.Show("Please  select nature of possession of preimises", "GalreRen GST Registration");
                cmb_ppb_NatPosPremises.Focus();
                return false;
            }
            if (cmb_ppb_ProofPPB.SelectedItem == null)
            {
                MessageBox.Show("Please select  proof of document type", "GalreRen GST Registration");
                cmb_ppb_ProofPPB.Focus();
                return false;
            }
            // The text box holds the path of the chosen proof file. Here it is only required to be
            // non-empty; whether the file exists is checked when saving.
            if(string.IsNullOrEmpty(txt_ppb_proofPPB.Text))
            {
                MessageBox.Show("Please upload a file", "GalreRen GST Registration");
                txt_ppb_proofPPB.Focus();
                return false;
            }
            // Any checked box in the group is enough. No control is focused because the failure
            // belongs to the whole group.
            if (!ValidateNatureOfbusinessActivity(Grp_PPBNatureBusinessActivity))
            {
                MessageBox.Show("Please select atleast one nature business activity", "GalreRen GST Registration");
                return false;
            }
            
            return true;
        }
        /// <summary>
        /// Writes the principal place fields to the taxpayerinfo row whose TPClientId equals
        /// ClientId. There are two forms of the statement. The second also sets
        /// BusDetailsProofDocument, so the stored proof path changes only when a new file was
        /// picked and still exists. Otherwise the first form leaves that column as it was.
        /// </summary>
        void UpdatePrinciplePlacesofBusiness()
        {
            MySqlCommand SqlCmd;
            string query =
                @"UPDATE `taxpayerinfo` SET `Flat` = @Flat,`FloorNo` = @FloorNo,`Premises` =@Premises,`Street` = @Street,`Locality` = @Locality,`State` =@State,`CityDist` =@CityDist,`PIN` = @PIN,`EmailId` = @EmailId,`MobileNo` =@MobileNo,`PhoneNo` =@PhoneNo,`NatureOfPossessionOfPremises` = @NatureOfPossessionOfPremises,`NatureOfBusinessActivity` =@NatureOfBusinessActivity,`HaveAddationalPlacesOfBus` = @HaveAddationalPlacesOfBus,`BusDetailsProofDocumentType` = @BusDetailsProofDocumentType WHERE `TPClientId` =" + ClientId;
            // This condition is tested again before the @BusDetailsProofDocument parameter is
            // added. Both tests must stay identical so that the placeholders in the statement and
            // the parameters supplied match.
            if (PPB_DOCFileFlag == true && File.Exists(txt_ppb_proofPPB.Text.ToString()))
                query =
               @"UPDATE `taxpayerinfo` SET `Flat` = @Flat,`FloorNo` = @FloorNo,`Premises` =@Premises,`Street` = @Street,`Locality` = @Locality,`State` =@State,`CityDist` =@CityDist,`PIN` = @PIN,`EmailId` = @EmailId,`MobileNo` =@MobileNo,`PhoneNo` =@PhoneNo,`NatureOfPossessionOfPremises` = @NatureOfPossessionOfPremises,`NatureOfBusinessActivity` =@NatureOfBusinessActivity,`BusDetailsProofDocument` = @BusDetailsProofDocument,`HaveAddationalPlacesOfBus` = @HaveAddationalPlacesOfBus,`BusDetailsProofDocumentType` = @BusDetailsProofDocumentType WHERE `TPClientId` =" + ClientId;
           

            try
            {
                // The connection is opened only if needed, but finally closes it whenever it is
                // open, so it is closed after this call even if it was open on entry.
                if (dbCon.State != System.Data.ConnectionState.Open)
                {
                    dbCon.Open();
                }

                SqlCmd = new MySqlCommand(query, dbCon);
                SqlCmd.Parameters.AddWithValue("@Flat", txt_ppb_BuildFlatNo.Text.ToString());
                SqlCmd.Parameters.AddWithValue("@FloorNo", txt_ppb_FloorNo.Text.ToString());
                SqlCmd.Parameters.AddWithValue("@Premises", txt_ppb_PremiseName.Text.ToString());
                SqlCmd.Parameters.AddWithValue("@Street", txt_ppb_Street.Text.ToString());
                SqlCmd.Parameters.AddWithValue("@Locality", txt_ppb_LocalityVillage.Text.ToString());
                // The state name is stored in upper case.
                SqlCmd.Parameters.AddWithValue("@State", cmb_ppb_state.Text.ToString().ToUpper());
                SqlCmd.Parameters.AddWithValue("@CityDist", cmb_ppb_district.Text.ToString());
                SqlCmd.Parameters.AddWithValue("@PIN", txt_ppb_PINCode.Text.ToString());
                SqlCmd.Parameters.AddWithValue("@EmailId", txt_ppb_OfficeEmail.Text.ToString());
                SqlCmd.Parameters.AddWithValue("@MobileNo", txt_ppb_Mobile.Text.ToString());
                SqlCmd.Parameters.AddWithValue("@PhoneNo", txt_ppb_Telephone.Text.ToString());
                // This field takes the combo's SelectedValue (its value member), while the other
                // combos supply their displayed Text.
                SqlCmd.Parameters.AddWithValue("@BusDetailsProofDocumentType", cmb_ppb_ProofPPB.SelectedValue);
                SqlCmd.Parameters.AddWithValue("@NatureOfPossessionOfPremises", cmb_ppb_NatPosPremises.Text.ToString());
                if (PPB_DOCFileFlag == true && File.Exists(txt_ppb_proofPPB.Text.ToString()))
                {
                    // CopyFile's returned path is what gets stored. Clearing the flag means a
                    // later save without a new upload uses the first statement and keeps the
                    // stored path.
                    string filepath = CopyFile(txt_ppb_proofPPB.Text.ToString());
                    SqlCmd.Parameters.AddWithValue("@BusDetailsProofDocument", filepath);
                    PPB_DOCFileFlag = false;
                }
                // Stores the checked codes as a comma-separated list. Validation has already
                // required at least one checked box, so this is not null when it runs after
                // ValidatePrinciplePlaceofBusiness.
                SqlCmd.Parameters.AddWithValue("@NatureOfBusinessActivity", GetCheckboxSelValues(Grp_PPBNatureBusinessActivity));
                SqlCmd.Parameters.AddWithValue("@TPClientId", ClientId);
                SqlCmd.Parameters.AddWithValue("@HaveAddationalPlacesOfBus", chk_ppb_HaveAddPB.Checked?true:false);
                int result = SqlCmd.ExecuteNonQuery();
                // The confirmation appears only when at least one row was affected. If no row
                // matches ClientId, nothing is shown.
                if (result >= 1)
                {
                    MessageBox.Show(this, "Principle Place of Business Details Updated", "GalreRen GST Registration");  
                }
            }
            catch (Exception ex)
            {
                // The full exception text is shown and the exception is swallowed, so the caller
                // cannot tell that the update failed.
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                if (dbCon.State == System.Data.ConnectionState.Open)
                {
                    dbCon.Close();
                }
            }
        }

        /// <summary>
        /// Walks only the direct children of the group, in Controls order, and collects three
        /// characters starting at index 8 of each checked CheckBox's name. For example, checked
        /// boxes whose names carry "ABC" and then "DEF" at that position give "ABC,DEF". With
        /// nothing checked the result stays null. A checkbox name shorter than 11 characters makes
        /// Substring throw.
        /// </summary>
        public string GetCheckboxSelValues(GroupBox grp)
        {
            string retVal = null;
            int i = 0;
            foreach (Control ctrl in grp.Controls)
            {
                if (ctrl is CheckBox)
                {
                    if(((CheckBox)ctrl).Checked)
                    {
                        i++;
                        // The first code is appended without a leading comma; every later one gets
                        // a comma in front.
                        if (i == 1)
                            retVal += ctrl.Name.Substring(8, 3);
                        else
                            retVal += "," +ctrl.Name.Substring(8, 3);
                    }
                   
                }
            }
            return retVal;
        }

        /// <summary>
        /// Does the reverse of GetCheckboxSelValues, using the same three characters from index 8
        /// of each name. It only sets boxes to checked, so boxes whose code is not in the list keep
        /// their current state. Clear the group first to get an exact match.
        /// </summary>
        public void SetCheckboxSelValues(GroupBox grp, List<string> checkboxname)
        {
            foreach (Control ctrl in grp.Controls)
            {
                if (ctrl is CheckBox)
                {
                    if (checkboxname.Contains(ctrl.Name.Substring(8, 3)))
                        ((CheckBox)ctrl).Checked = true;

                }
            }
        }

        /// <summary>
        /// Returns true when any direct CheckBox child is checked. The loop visits every control
        /// without breaking early.
        /// </summary>
        bool ValidateNatureOfbusinessActivity(GroupBox grp)
        {
            bool retVal = false;
            foreach (Control ctrl in grp.Controls)
            {
                if (ctrl is CheckBox)
                {
                    if (((CheckBox)ctrl).Checked)
                    {
                        retVal = true;
                    }
                }
            }
            return retVal;
        }

        public bool EmailIsValid(string email)
        {
            string expression = @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";
            if (Regex.IsMatch(email, expression))
                return true;
            else
                return false;
        }
        #endregion

        /// <summary>
        /// The success message appears after the save even if SaveAddPlacesofBusiness hit an
        /// exception, which shows its own message first. The reload then refills the sheet from the
        /// table so that newly inserted rows show their database IDs.
        /// </summary>
        private void btn_apb_SaveContinue_Click(object sender, EventArgs e)
        {
            SaveAddPlacesofBusiness();
            MessageBox.Show(this, "Additional Place of Business Details Updated", "GalreRen GST Registration");  
            LoadAddPlaceDetails();
        }
        /// <summary>
        /// Loads this client's addlplaceofbuss rows into a DataTable and merges the sheet into it.
        /// Column 0 of each sheet row holds the ID that picks the matching DataTable row. Sheet
        /// columns 1–12 and 14 map to table columns, and column 13 is not saved. Rows removed from
        /// the sheet are not deleted from the table. The adapter's Fill and Update open and close
        /// dbCon themselves when it is closed.
        /// </summary>
        void SaveAddPlacesofBusiness()
        {
            DataTable taxpayeraddtblplace_dt = new DataTable();
            try
            {
                MySqlDataAdapter SqlAdapter = new MySqlDataAdapter(new MySqlCommand("select * from addlplaceofbuss where TPClientId=" + ClientId, dbCon));
                SqlAdapter.Fill(taxpayeraddtblplace_dt);
                int id;
                DataRow drInsertRow;
                // NonEmptyRowCount stops at the last row holding data, so the blank entry row that
                // LoadAddPlaceDetails appends is skipped while it stays empty.
                for (int rc = 0; rc < fpSpreadAddPlaceBus_Sheet1.NonEmptyRowCount; rc++)
                {
                    // Convert.ToInt32 turns a null or empty cell into 0.
                    id = Convert.ToInt32(fpSpreadAddPlaceBus_Sheet1.Cells[rc, 0].Value);
                    // An ID of 0 marks a sheet row that has no database record yet. Only these
                    // rows are added to the table, after their fields are filled.
                    if (id == 0) 
                    {
                        drInsertRow = taxpayeraddtblplace_dt.NewRow();
                    }
                    else if (taxpayeraddtblplace_dt.Select("ID=" + id).Length == 0)
                    {
                        drInsertRow = taxpayeraddtblplace_dt.NewRow();
                    }
                    else
                    {
                        // A filter such as "ID=7" returns the loaded row with that key. Editing it
                        // in place marks it Modified, so Update turns it into an UPDATE.
                        drInsertRow = taxpayeraddtblplace_dt.Select("ID=" + id)[0];
                    }
                    drInsertRow["BuildingNo"] = fpSpreadAddPlaceBus_Sheet1.Cells[rc, 1].Text;
                    drInsertRow["FloorNo"] = fpSpreadAddPlaceBus_Sheet1.Cells[rc, 2].Text;
                    drInsertRow["NameOfPremises"] = fpSpreadAddPlaceBus_Sheet1.Cells[rc, 3].Text;
                    drInsertRow["RoadStreet"] = fpSpreadAddPlaceBus_Sheet1.Cells[rc, 4].Text;
                    drInsertRow["LocalityVillage"] = fpSpreadAddPlaceBus_Sheet1.Cells[rc, 5].Text;
                    // The state text is upper-cased, which matches the key form that
                    // LoadAddPlaceDetails looks up in Constants.StateCodeDict.
                    drInsertRow["State"] = fpSpreadAddPlaceBus_Sheet1.Cells[rc, 6].Text.ToUpper();
                    drInsertRow["District"] = fpSpreadAddPlaceBus_Sheet1.Cells[rc, 7].Text;
                    drInsertRow["PinCode"] = fpSpreadAddPlaceBus_Sheet1.Cells[rc, 8].Text;
                    drInsertRow["OfficeEmail"] = fpSpreadAddPlaceBus_Sheet1.Cells[rc, 9].Text;
                    drInsertRow["MobileNumber"] = fpSpreadAddPlaceBus_Sheet1.Cells[rc, 10].Text;
                    drInsertRow["OfficeTelephone"] = fpSpreadAddPlaceBus_Sheet1.Cells[rc, 11].Text;
                    drInsertRow["NatureOfPossOfPremises"]= fpSpreadAddPlaceBus_Sheet1.Cells[rc, 12].Text;
                    drInsertRow["NatureOfBusinessActivity"] = fpSpreadAddPlaceBus_Sheet1.Cells[rc, 14].Text;
                    drInsertRow["TPClientId"] = ClientId;
                    if (id == 0)
                    {
                        taxpayeraddtblplace_dt.Rows.Add(drInsertRow);
                    }
                }
                // The builder must exist before Update. It generates the INSERT and UPDATE
                // commands from the adapter's SELECT *, and it needs the selected columns to
                // include a primary key to build UPDATE.
                MySqlCommandBuilder builder = new MySqlCommandBuilder(SqlAdapter);
                SqlAdapter.Update(taxpayeraddtblplace_dt);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                if (taxpayeraddtblplace_dt != null)
                {
                    taxpayeraddtblplace_dt.Dispose();
                } 
            }
        }
        #region AdditionalplaceOfbussiness
        /// <summary>
        /// Records which spread the user last clicked. The same activeSheet field is set by the
        /// goods and services spreads.
        /// </summary>
        private void fpSpreadAddPlaceBus_MouseDown(object sender, MouseEventArgs e)
        {
            activeSheet = fpSpreadAddPlaceBus;
        }
        
        /// <summary>
        /// Unchecks every direct CheckBox child of the group; nested controls are not reached.
        /// </summary>
        void ClearCheckboxNatureofBusinessActivity(GroupBox grp)
        {
            foreach (Control ctrl in grp.Controls)
            {
                if (ctrl is CheckBox)
                {
                    ((CheckBox)ctrl).Checked = false;
                }
            }
        }    
        /// <summary>
        /// Rebuilds the additional-places sheet from addlplaceofbuss, one sheet row per database
        /// row, growing RowCount one row at a time as the reader advances. The stored state name is
        /// turned into a code through Constants.StateCodeDict before it is placed in column 6.
        /// </summary>
        void LoadAddPlaceDetails()
        {
            fpSpreadAddPlaceBus_Sheet1.RowCount = 0;
            ClearSpread(fpSpreadAddPlaceBus);
            
            MySqlCommand SqlCmd;
            string query = "SELECT * FROM addlplaceofbuss WHERE TPClientId=" + ClientId;
            SqlCmd = new MySqlCommand(query, dbCon);

            try
            {
                if (dbCon.State != System.Data.ConnectionState.Open)
                {
                    dbCon.Open();
                }
                MySqlDataReader SqlReader = SqlCmd.ExecuteReader();
                int rc = 0;
                while (SqlReader.Read())
                {
                    if (rc >= fpSpreadAddPlaceBus_Sheet1.RowCount)
                    {
                        fpSpreadAddPlaceBus_Sheet1.RowCount += 1;
                    }
                    fpSpreadAddPlaceBus_Sheet1.Cells[rc, 0].Text = SqlReader["ID"].ToString();
                    fpSpreadAddPlaceBus_Sheet1.Cells[rc, 1].Text = SqlReader["BuildingNo"].ToString();
                    fpSpreadAddPlaceBus_Sheet1.Cells[rc, 2].Text = SqlReader["FloorNo"].ToString();
                    fpSpreadAddPlaceBus_Sheet1.Cells[rc, 3].Text = SqlReader["NameOfPremises"].ToString();
                    fpSpreadAddPlaceBus_Sheet1.Cells[rc, 4].Text = SqlReader["RoadStreet"].ToString();
                    fpSpreadAddPlaceBus_Sheet1.Cells[rc, 5].Text = SqlReader["LocalityVillage"].ToString();
                    // An empty state leaves column 6 unset for this row.
                    string state = SqlReader["State"].ToString()??"";
                    if (state.Length > 0)
                    {
                        int statecode = -1;
                        // When the name is not in the dictionary, TryGetValue sets the out value
                        // to 0, so 0 is written rather than the initial -1.
                        Constants.StateCodeDict.TryGetValue(state.ToUpper(), out statecode);
                        fpSpreadAddPlaceBus_Sheet1.Cells[rc, 6].Value = statecode;
                    }
                    // This runs after the row's state cell is set and before its district text is
                    // written.
                    GetDistrictAddPlaces(rc);
                    fpSpreadAddPlaceBus_Sheet1.Cells[rc, 7].Text = SqlReader["District"].ToString();
                    fpSpreadAddPlaceBus_Sheet1.Cells[rc, 8].Text = SqlReader["PinCode"].ToString();
                    fpSpreadAddPlaceBus_Sheet1.Cells[rc, 9].Text = SqlReader["OfficeEmail"].ToString();
                    fpSpreadAddPlaceBus_Sheet1.Cells[rc, 10].Text = SqlReader["MobileNumber"].ToString();
                    fpSpreadAddPlaceBus_Sheet1.Cells[rc, 11].Text = SqlReader["OfficeTelephone"].ToString();
                    fpSpreadAddPlaceBus_Sheet1.Cells[rc, 12].Text = SqlReader["NatureOfPossOfPremises"].ToString();
                    fpSpreadAddPlaceBus_Sheet1.Cells[rc, 14].Text = SqlReader["NatureOfBusinessActivity"].ToString();
                    rc++;
                }  
                // One extra empty row is left at the end for entering a new place. Its empty ID
                // cell converts to 0, so saving it inserts a new record.
                fpSpreadAddPlaceBus_Sheet1.RowCount += 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                if (dbCon.State == System.Data.ConnectionState.Open)
                {
                    dbCon.Close();
                }
            }
        }
        /// <summary>
        /// Sets AddPlaceBussId back to 0 and unchecks the additional-place nature-of-business
        /// boxes.
        /// </summary>
        void ResetAddtionalPlaceofBusiness()
        {
            AddPlaceBussId = 0;
            ClearCheckboxNatureofBusinessActivity(grp_APBNatureofBusinessActivity);
        }
        private void btn_apb_AddNew_Click(object sender, EventArgs e)
        {
            ResetAddtionalPlaceofBusiness();
        }
        /// <summary>
        /// Fills the same sheet as LoadAddPlaceDetails but with a summary layout: the ID in column
        /// 0, and building, street, locality and PIN joined by commas in column 1. For example,
        /// "4", "Main St", "Eastside" and "100001" become "4,Main St,Eastside,100001".
        /// </summary>
        void LoadAddPlaceList()
        {
            DataTable dt = new DataTable();
            try
            {
                MySqlDataAdapter dAdapter = new MySqlDataAdapter(new MySqlCommand("SELECT * FROM addlplaceofbuss where TPClientId=" + ClientId, dbCon));
                fpSpreadAddPlaceBus_Sheet1.RowCount = 0;

                dAdapter.Fill(dt);
                if (dt != null && dt.Rows.Count >= 1)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        if (i >= fpSpreadAddPlaceBus_Sheet1.RowCount)
                        {
                            fpSpreadAddPlaceBus_Sheet1.RowCount += 1;
                        }
                        fpSpreadAddPlaceBus_Sheet1.Cells[i, 0].Text = dt.Rows[i]["ID"].ToString();
                        fpSpreadAddPlaceBus_Sheet1.Cells[i, 1].Text = dt.Rows[i]["BuildingNo"].ToString() + "," + dt.Rows[i]["RoadStreet"].ToString() + "," + dt.Rows[i]["LocalityVillage"].ToString() + "," + dt.Rows[i]["PinCode"].ToString();
                    }
                }
                dt.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                if (dt != null)
                {
                    dt.Dispose();
                }
            }
        }
        #endregion

        #region HSN Codes
        /// <summary>
        /// Reads hsnmaster over its own connection built from Constants.GetMasterCnStr, not dbCon,
        /// and binds it to the goods combo. The combo's value is HSNCode and its text is
        /// Description. With zero rows the combo is left unbound.
        /// </summary>
        void LoadHSNCodesList()
        {
            MySqlConnection dbMasterCon = new MySqlConnection(Constants.GetMasterCnStr());
            DataTable dt = new DataTable();
            try
            {
                // Fill opens this new connection and closes it again, because it starts closed.
                MySqlDataAdapter dAdapter = new MySqlDataAdapter(new MySqlCommand("SELECT * FROM hsnmaster", dbMasterCon));
                dAdapter.Fill(dt);
                if (dt != null && dt.Rows.Count >= 1)
                {
                    cmb_Goods.DataSource = dt;
                    cmb_Goods.ValueMember = "HSNCode";
                    cmb_Goods.DisplayMember = "Description";
                    
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                
            }
        }
        #endregion

        #region Goods
        /// <summary>
        /// Scans every row's code in column 0. If the selected code is already there, it reports it
        /// and adds nothing. Otherwise it appends a row at the old row count. For example, with 2
        /// rows i is 2, RowCount becomes 3, and the code and description go into row 2.
        /// </summary>
        private void btn_AddGoods_Click(object sender, EventArgs e)
        {
            int i = spr_Goods_Sheet1.RowCount;

            for (int row = 0; row < i; row++)
            {
                if (spr_Goods_Sheet1.Cells[row, 0].Text.Equals(cmb_Goods.SelectedValue.ToString()))
                {
                    MessageBox.Show("Already Added!");
                    return;
                }
            }
            spr_Goods_Sheet1.RowCount += 1;
            spr_Goods_Sheet1.Cells[i, 0].Text = cmb_Goods.SelectedValue.ToString();
            spr_Goods_Sheet1.Cells[i, 1].Text = cmb_Goods.Text;
            
        }

        private void spr_Goods_MouseDown(object sender, MouseEventArgs e)
        {
            activeSheet = spr_Goods;
        }
        private void spr_Services_MouseDown(object sender, MouseEventArgs e)
        {
            activeSheet = spr_Services;
        }
        /// <summary>
        /// Inserts one tphsnsac row per non-empty goods row, with Type "G", and builds a new
        /// command for each row. Existing rows for the client are not removed here; RemoveGoods
        /// deletes them. The success message appears only when the loop finishes, since an
        /// exception jumps to catch first.
        /// </summary>
        void SaveGoods()
        {
            int count = 0;
            string query = @"INSERT INTO `tphsnsac`(`TPClientId`,`Type`,`Code`,`Description`)VALUES(@TPClientId,@Type,@Code,@Description)";
            try
            {
                if (dbCon.State != System.Data.ConnectionState.Open)
                {
                    dbCon.Open();
                }
                for (int ir = 0; ir < spr_Goods_Sheet1.NonEmptyRowCount; ir++)
                {
                   
                    MySqlCommand SqlCmd = new MySqlCommand(query, dbCon);
                    SqlCmd.Parameters.AddWithValue("@TPClientId", ClientId);
                    SqlCmd.Parameters.AddWithValue("@Type", "G");
                    SqlCmd.Parameters.AddWithValue("@Code", spr_Goods_Sheet1.Cells[ir, 0].Text.ToString());
                    SqlCmd.Parameters.AddWithValue("@Description", spr_Goods_Sheet1.Cells[ir, 1].Text.ToString());
                    SqlCmd.ExecuteNonQuery();
                    count = count + 1;
                }
                if(count==spr_Goods_Sheet1.NonEmptyRowCount)
                    MessageBox.Show("Goods Saved Successfully");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                if (dbCon.State == System.Data.ConnectionState.Open)
                {
                    dbCon.Close();
                }
            }
        }
        /// <summary>
        /// Deletes every tphsnsac row of Type "G" for ClientId.
        /// </summary>
        void RemoveGoods()
        {
            string query = @"DELETE FROM `tphsnsac`WHERE TPClientId=@TPClientId and Type=@Type";
            try
            {
                if (dbCon.State != System.Data.ConnectionState.Open)
                {
                    dbCon.Open();

                    MySqlCommand SqlCmd = new MySqlCommand(query, dbCon);
                    SqlCmd.Parameters.AddWithValue("@TPClientId", ClientId);
                    SqlCmd.Parameters.AddWithValue("@Type", "G");
                    SqlCmd.ExecuteNonQuery();
               }
             }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                if (dbCon.State == System.Data.ConnectionState.Open)
                {
                    dbCon.Close();
                }
            }
        }
        /// <summary>
        /// Deletes every tphsnsac row of Type "S" for ClientId. It mirrors RemoveGoods with only
        /// the type letter changed.
        /// </summary>
        void RemoveServices()
        {
            string query = @"DELETE FROM `tphsnsac`WHERE TPClientId=@TPClientId and Type=@Type";
            try
            {
                if (dbCon.State != System.Data.ConnectionState.Open)
                {
                    dbCon.Open();

                    MySqlCommand SqlCmd = new MySqlCommand(query, dbCon);
                    SqlCmd.Parameters.AddWithValue("@TPClientId", ClientId);
                    SqlCmd.Parameters.AddWithValue("@Type", "S");
                    SqlCmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                if (dbCon.State == System.Data.ConnectionState.Open)
                {
                    dbCon.Close();
                }
            }
        }
        /// <summary>
        /// Inserts one tphsnsac row per non-empty services row, with Type "S", and builds a command
        /// per row like SaveGoods. Existing service rows are not removed here; RemoveServices
        /// deletes them. The message appears only if every row was inserted without an exception.
        /// </summary>
        void SaveServices()
        {
            int count = 0;
            string query = @"INSERT INTO `tphsnsac`(`TPClientId`,`Type`,`Code`,`Description`)VALUES(@TPClientId,@Type,@Code,@Description)";
            try
            {
                if (dbCon.State != System.Data.ConnectionState.Open)
                {
                    dbCon.Open();
                }
                for (int ir = 0; ir < spr_Services_Sheet1.NonEmptyRowCount; ir++)
                {

                    MySqlCommand SqlCmd = new MySqlCommand(query, dbCon);
                    SqlCmd.Parameters.AddWithValue("@TPClientId", ClientId);
                    SqlCmd.Parameters.AddWithValue("@Type", "S");
                    SqlCmd.Parameters.AddWithValue("@Code", spr_Services_Sheet1.Cells[ir, 0].Text.ToString());
                    SqlCmd.Parameters.AddWithValue("@Description", spr_Services_Sheet1.Cells[ir, 1].Text.ToString());
                    SqlCmd.ExecuteNonQuery();
                    count = count + 1;
                }
                if (count == spr_Services_Sheet1.NonEmptyRowCount)
                    MessageBox.Show("Services Saved Successfully");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                if (dbCon.State == System.Data.ConnectionState.Open)
                {
                    dbCon.Close();
                }
            }
        }
        #endregion
        #region Services
        /// <summary>
        /// Reads sacmaster over its own master connection and binds it to the services combo. Its
        /// value column is "code", not "HSNCode" as for goods. With zero rows the combo stays
        /// unbound.
        /// </summary>
        void LoadSACCodeList()
        {
            MySqlConnection dbMasterCon = new MySqlConnection(Constants.GetMasterCnStr());
            DataTable dt = new DataTable();
            try
            {
                MySqlDataAdapter dAdapter = new MySqlDataAdapter(new MySqlCommand("SELECT * FROM sacmaster", dbMasterCon));
                dAdapter.Fill(dt);
                if (dt != null && dt.Rows.Count >= 1)
                {
                    cmb_Services.DataSource = dt;
                    cmb_Services.ValueMember = "code";
                    cmb_Services.DisplayMember = "Description";

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            finally
            {

            }
        }
        #endregion

        /// <summary>
        /// Clears the goods sheet and refills it with this client's Type 'G' rows from tphsnsac:
        /// the code in column 0 and the description in column 1. Each row's height is set to its
        /// preferred height so that longer descriptions fit.
        /// </summary>
        void LoadGoods()
        {
            ClearSpread(spr_Goods);
            DataTable dt = new DataTable();
            try
            {
                MySqlDataAdapter dAdapter = new MySqlDataAdapter(new MySqlCommand("SELECT * FROM tphsnsac where TPClientId=" + ClientId+ " and Type='G'", dbCon));
                dAdapter.Fill(dt);
                spr_Goods_Sheet1.RowCount = 0;
                if (dt != null && dt.Rows.Count >= 1)
                {
                    
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        if (i >= spr_Goods_Sheet1.RowCount)
                        {
                            spr_Goods_Sheet1.RowCount += 1;
                        }
                        spr_Goods_Sheet1.Cells[i, 0].Text = dt.Rows[i]["code"].ToString()??"";
                        spr_Goods_Sheet1.Cells[i, 1].Text = dt.Rows[i]["Description"].ToString()??"";
                        spr_Goods_Sheet1.Rows[i].Height = spr_Goods_Sheet1.Rows[i].GetPreferredHeight();
                        
                    }
                }
                dt.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                if (dt != null)
                {
                    dt.Dispose();
                }
            }
        }
        /// <summary>
        /// Same as LoadGoods but for Type 'S' rows and the services sheet.
        /// </summary>
        void LoadServices()
        {
            ClearSpread(spr_Services);
            DataTable dt = new DataTable();
            try
            {
                MySqlDataAdapter dAdapter = new MySqlDataAdapter(new MySqlCommand("SELECT * FROM tphsnsac where TPClientId=" + ClientId + " and Type='S'", dbCon));
                dAdapter.Fill(dt);
                spr_Services_Sheet1.RowCount = 0;
                if (dt != null && dt.Rows.Count >= 1)
                {

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        if (i >= spr_Services_Sheet1.RowCount)
                        {
                            spr_Services_Sheet1.RowCount += 1;
                        }
                        spr_Services_Sheet1.Cells[i, 0].Text = dt.Rows[i]["code"].ToString()??"";
                        spr_Services_Sheet1.Cells[i, 1].Text = dt.Rows[i]["Description"].ToString()??"";
                        spr_Services_Sheet1.Rows[i].Height = spr_Services_Sheet1.Rows[i].GetPreferredHeight();
                    }
                }
                dt.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                if (dt != null)
                {
                    dt.Dispose();
                }
            }
        }

        /// <summary>
        /// Rejects a service code that is already in column 0. Otherwise it appends a row at the
        /// old row count with the selected code and its displayed description.
        /// </summary>
        private void btn_AddServices_Click(object sender, EventArgs e)
        {
            int i = spr_Services_Sheet1.RowCount;

            for (int row = 0; row < i; row++)
            {
                if (spr_Services_Sheet1.Cells[row, 0].Text.Equals(cmb_Services.SelectedValue.ToString()))
                {
                    MessageBox.Show("Already Added!");
                    return;
                }
            }
            spr_Services_Sheet1.RowCount += 1;
            spr_Services_Sheet1.Cells[i, 0].Text = cmb_Services.SelectedValue.ToString();
            spr_Services_Sheet1.Cells[i, 1].Text = cmb_Services.Text;
        }
        /// <summary>
        /// Blanks both Value and Text of every cell inside the non-empty block of fp.ActiveSheet.
        /// It does not change the row count. It acts on the spread's active sheet, which is not
        /// necessarily the Sheet1 field used elsewhere.
        /// </summary>
        void ClearSpread(FpSpread fp)
        {
            for (int rc = 0; rc < fp.ActiveSheet.NonEmptyRowCount; rc++)
            {
                for (int cc = 0; cc < fp.ActiveSheet.NonEmptyColumnCount; cc++)
                {
                    fp.ActiveSheet.Cells[rc, cc].Value = "";
                    fp.ActiveSheet.Cells[rc, cc].Text = "";
                    
                }
            }
        }
    }
}
