/*
 * Loads and saves the taxpayer form's bank accounts and promoters/directors, and wires the
 * signatory, business-place and new-user controls. Bank rows come from the MySQL table bankdetails
 * and promoter rows from authorizedpersons, each filtered by the form's ClientId and shown in a
 * FarPoint Spread grid. Saving fetches the client's current rows into a DataTable, matches each
 * grid row by the ID in column 0 (0 means insert), and lets a MySqlCommandBuilder generate the
 * commands for the adapter's Update. Cell buttons store a picked file path in the next column and
 * set a flag that the save step checks before calling CopyFile. State combos rebuild the district
 * combo list of the neighbouring cell from Constants.
 */
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using MySql.Data.MySqlClient;
using Newtonsoft.Json.Linq;
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace QuadeRex {
  public partial class frmTaxPayerIndex : Form{

    #region Bank Details

    /// <summary>Paths picked through the bank grid's column 7 button and not yet saved.</summary>
    private readonly System.Collections.Generic.HashSet<string> BankDocPicked = new System.Collections.Generic.HashSet<string>();

    /// <summary>
    /// Rebuilds the bank grid from bankdetails with a data reader on the shared dbCon. The
    /// connection is opened if needed and closed in finally. Column 7 holds the file button and is
    /// not written; column 8 gets the stored document name.
    /// </summary>
    private void LoadBankDetails() {
      this.spr_BankDetailsList_Sheet1.RowCount = 0;
      this.ClearSpread(this.spr_BankDetailsList);
      try {
        MySqlCommand cmd = new MySqlCommand("SELECT * FROM bankdetails WHERE TPClientId=@TPClientId", this.dbCon);
        cmd.Parameters.AddWithValue("@TPClientId", this.ClientId);
        if(this.dbCon.State != ConnectionState.Open) {
          this.dbCon.Open();
        }

        MySqlDataReader Myreader = cmd.ExecuteReader();
        int RecordNo = 0;
        while(Myreader.Read()) {
          // The sheet grows one row per record, so three records leave RowCount at 3 before the
          // trailing row is added.
          if(RecordNo >= spr_BankDetailsList_Sheet1.RowCount) {
            this.spr_BankDetailsList_Sheet1.RowCount += 1;
          }

          this.spr_BankDetailsList_Sheet1.Cells[RecordNo, 0].Text = Myreader["ID"].ToString();
          this.spr_BankDetailsList_Sheet1.Cells[RecordNo, 1].Value = Myreader["AccountNumber"].ToString();
          this.spr_BankDetailsList_Sheet1.Cells[RecordNo, 2].Text = Myreader["AccountType"].ToString();
          this.spr_BankDetailsList_Sheet1.Cells[RecordNo, 3].Value = Myreader["IFSCCode"].ToString();
          this.spr_BankDetailsList_Sheet1.Cells[RecordNo, 4].Text = Myreader["BankName"].ToString();
          this.spr_BankDetailsList_Sheet1.Cells[RecordNo, 5].Text = Myreader["BranchAddress"].ToString();
          this.spr_BankDetailsList_Sheet1.Cells[RecordNo, 6].Value = Myreader["SuppDocType"].ToString();
          this.spr_BankDetailsList_Sheet1.Cells[RecordNo, 8].Text = Myreader["SuppDocFile"].ToString();
          RecordNo++;
        }
        // Adds one blank row after the records for a new entry. Its empty ID cell reads as 0 in
        // SaveBankDetails and so becomes an insert.
        this.spr_BankDetailsList_Sheet1.RowCount += 1;
      } catch(Exception ex) {
        // Shows the full exception text. The finally block still closes the connection.
        MessageBox.Show(ex.ToString());
      } finally {
        if(this.dbCon.State == ConnectionState.Open) {
          this.dbCon.Close();
        }
      }
    }

    private void ResetBankDetailsAll() {
      this.ClearSpread(this.spr_BankDetailsList);
    }

    /// <summary>
    /// Fills a DataTable through an adapter, which opens and closes the connection on its own. Only
    /// ID, account number, bank name and branch address are written, into columns 0 to 3.
    /// </summary>
    private void LoadBankList() {
      DataTable BankDt = new DataTable();
      try {
        MySqlCommand selectCmd = new MySqlCommand("SELECT * FROM bankdetails where TPClientId=@TPClientId", this.dbCon);
        selectCmd.Parameters.AddWithValue("@TPClientId", ClientId);
        MySqlDataAdapter da = new MySqlDataAdapter(selectCmd);
        this.spr_BankDetailsList_Sheet1.RowCount = 0;
        da.Fill(BankDt);
        if(BankDt != null) {
          if(BankDt.Rows.Count >= 1) {
            for(int i = 0; i < BankDt.Rows.Count; i++) {
              // RowCount grows before the cells are written, so grid row i always exists for table
              // row i.
              this.spr_BankDetailsList_Sheet1.RowCount++;
              this.spr_BankDetailsList_Sheet1.Cells[i, 0].Text = BankDt.Rows[i]["ID"].ToString();
              this.spr_BankDetailsList_Sheet1.Cells[i, 1].Text = BankDt.Rows[i]["AccountNumber"].ToString();
              this.spr_BankDetailsList_Sheet1.Cells[i, 2].Text = BankDt.Rows[i]["BankName"].ToString();
              this.spr_BankDetailsList_Sheet1.Cells[i, 3].Text = BankDt.Rows[i]["BranchAddress"].ToString();
            }
          }
        }
        BankDt.Dispose();
      } catch(Exception ex) {
        MessageBox.Show(ex.ToString());
      } finally {
        if(BankDt != null) {
          BankDt.Dispose();
        }
      }
    }

    /// <summary>
    /// Goods and services are each removed and saved again only when their grid has a non-empty
    /// row. An empty grid shows a prompt but does not stop the bank save.
    /// </summary>
    private void btnSaveBankDetails_Click(object sender, EventArgs e) {
      if(spr_Goods_Sheet1.NonEmptyRowCount == 0) {
        MessageBox.Show("Please select Goods");
      } else {
        RemoveGoods();
        SaveGoods();
      }
      if(spr_Services_Sheet1.NonEmptyRowCount == 0) {
        MessageBox.Show("Please Add services");

      } else {
        RemoveServices();
        SaveServices();
      }
      // The confirmation shows even when SaveBankDetails reported an exception in its own message
      // box. The reload that follows puts the new database IDs into column 0.
      SaveBankDetails();
      MessageBox.Show(this, "Bank Details Updated", "GalreRen GST Registration");
      LoadBankDetails();
    }


    /// <summary>
    /// Applies the bank grid to the client's bankdetails rows. Rows are fetched with the same
    /// SELECT the adapter later uses to generate its commands. Matching rows are edited in place
    /// and ID-0 rows are added, so one Update call sends both UPDATEs and INSERTs. Rows missing
    /// from the grid are left in the table, since nothing here marks a row deleted.
    /// </summary>
    private void SaveBankDetails() {
      DataTable BankDt = new DataTable();
      try {
        MySqlCommand selectCmd = new MySqlCommand("select * from bankdetails where TPClientId=@TPClientId", this.dbCon);
        selectCmd.Parameters.AddWithValue("@TPClientId", ClientId);
        MySqlDataAdapter da = new MySqlDataAdapter(selectCmd);
        da.Fill(BankDt);

        // Visits rows 0 up to NonEmptyRowCount of the sheet.
        for(int RecordNo = 0; RecordNo < this.spr_BankDetailsList_Sheet1.NonEmptyRowCount; RecordNo++) {
          DataRow SelectedRow;
          // Convert.ToInt32 turns an empty cell (null) into 0, so an untouched new row counts as
          // an insert. IDs beyond the int range throw and end up in the catch.
          int RecordId = Convert.ToInt32(this.spr_BankDetailsList_Sheet1.Cells[RecordNo, 0].Value);
          if(RecordId == 0) {
            SelectedRow = BankDt.NewRow();
          } else if(BankDt.Select("ID=" + RecordId).Length == 0) {
            SelectedRow = BankDt.NewRow();
          } else {
            // Select("ID=17") returns the fetched row with ID 17. Editing it in place sets its
            // state to Modified, so Update emits an UPDATE for it.
            SelectedRow = BankDt.Select("ID=" + RecordId).ElementAt(0);
          }

          SelectedRow["AccountNumber"] = this.spr_BankDetailsList_Sheet1.Cells[RecordNo, 1].Text;
          SelectedRow["AccountType"] = this.spr_BankDetailsList_Sheet1.Cells[RecordNo, 2].Text;
          SelectedRow["IFSCCode"] = this.spr_BankDetailsList_Sheet1.Cells[RecordNo, 3].Text;
          SelectedRow["BankName"] = this.spr_BankDetailsList_Sheet1.Cells[RecordNo, 4].Text;
          SelectedRow["BranchAddress"] = this.spr_BankDetailsList_Sheet1.Cells[RecordNo, 5].Text;
          // Value is used instead of Text, so the combo's stored value is saved rather than its
          // display text.
          SelectedRow["SuppDocType"] = this.spr_BankDetailsList_Sheet1.Cells[RecordNo, 6].Value;
          // The document is copied only when a file was chosen through the column 7 button. The
          // picks are forgotten once every row is gone through, so each pick is copied only once.
          if(this.BankFileUpload && this.BankDocPicked.Contains(this.spr_BankDetailsList_Sheet1.Cells[RecordNo, 8].Text) && File.Exists(this.spr_BankDetailsList_Sheet1.Cells[RecordNo, 8].Text)) {
            String FileName = this.CopyFile(this.spr_BankDetailsList_Sheet1.Cells[RecordNo, 8].Text);
            SelectedRow["SuppDocFile"] = FileName;
          }
          // Every handled row is tied to the current client, including new ones.
          SelectedRow["TPClientId"] = ClientId;
          // Only new rows need Rows.Add; fetched rows already belong to BankDt.
          if(RecordId == 0) {
            BankDt.Rows.Add(SelectedRow);
          }
        }
        this.BankDocPicked.Clear();

        // Creating the builder attaches it to the adapter, which then uses it to build INSERT and
        // UPDATE from the SELECT. It has to exist before Update is called.
        MySqlCommandBuilder cb = new MySqlCommandBuilder(da);
        da.Update(BankDt);

      } catch(Exception ex) {
        MessageBox.Show(ex.ToString());
      } finally {
        if(BankDt != null) {
          BankDt.Dispose();
        }
      }
    }


    /// <summary>
    /// Marks the bank grid as activeSheet whenever it is pressed.
    /// </summary>
    private void spr_BankDetailsList_MouseDown(object sender, MouseEventArgs e) {
      this.activeSheet = this.spr_BankDetailsList;
    }

    private void btnAddBankDetails_Click(object sender, EventArgs e) {
      this.BankRecordId = 0;
    }
    /// <summary>
    /// Opens the browser form without blocking and passes this form to it. Unlike the new-user
    /// upload, strNewUser is left unset.
    /// </summary>
    private void btnUpload_Click(object sender, EventArgs e) {
      frmWebBrowser newForm = new frmWebBrowser(this);
      newForm.Show();
    }
    #endregion


    /// <summary>
    /// Same save pattern as SaveBankDetails, applied to authorizedpersons from the directors grid,
    /// columns 1 to 29. The reload through LoadPramotor sits inside the try, so it is skipped when
    /// the save throws.
    /// </summary>
    private void savePramotor() {
      DataTable PramotorDt = new DataTable();

      try {
        MySqlCommand selectCmd = new MySqlCommand("select * from authorizedpersons where TPClientId=@TPClientId", this.dbCon);
        selectCmd.Parameters.AddWithValue("@TPClientId", ClientId);
        MySqlDataAdapter da = new MySqlDataAdapter(selectCmd);
        da.Fill(PramotorDt);
        DataRow SelectedRow = null;
        int RecordId=0;
        for(int RecordNo = 0; RecordNo < this.fpSpread_pd_Directors_Sheet1.NonEmptyRowCount; RecordNo++) {
          RecordId = Convert.ToInt32(this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 0].Value);
          if(RecordId == 0) { // row is new
            SelectedRow = PramotorDt.NewRow();
          } else {
            if(PramotorDt.Select("ID=" + RecordId).Length == 0) {// record deleted
              SelectedRow = PramotorDt.NewRow();
            } else {
              SelectedRow = PramotorDt.Select("ID=" + RecordId).ElementAt(0);
            }
          }
          SelectedRow["FirstName"] = this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 1].Value;
          SelectedRow["MiddleName"] = this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 2].Value;
          SelectedRow["LastName"] = this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 3].Value;
          SelectedRow["FatherFirstName"] = this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 4].Value;
          SelectedRow["FatherMiddleName"] = this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 5].Value;
          SelectedRow["FatherLastName"] = this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 6].Value;
          DateTime Dob;
          // When the text does not parse, Dob stays DateTime.MinValue and is stored as 01/01/0001.
          // The slashes become the current culture's date separator.
          DateTime.TryParse(this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 7].Text, out Dob);
          SelectedRow["DOB"] = Dob.ToString("dd/MM/yyyy");
          SelectedRow["MobileNo"] = this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 8].Value;
          SelectedRow["Email"] = this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 9].Value;
          SelectedRow["Gender"] = this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 10].Value;
          SelectedRow["STD"] = this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 11].Value;
          SelectedRow["Phone"] = this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 12].Value;
          SelectedRow["Designation"] = this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 13].Value;
          SelectedRow["PAN"] = this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 14].Value;
          SelectedRow["DIN"] = this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 15].Value;
          SelectedRow["AadhaarNo"] = this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 16].Value;
          // The Yes/No text becomes a bool; any text other than "yes" (in any case) gives false.
          SelectedRow["ResidanceIndFlag"] = this.SetBoolStatus(this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 17].Text);
          SelectedRow["PassportNo"] = this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 18].Value;
          SelectedRow["BuildingNo"] = this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 19].Value;
          SelectedRow["FloorNo"] = this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 20].Value;
          SelectedRow["NameOfPremise"] = this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 21].Value;
          SelectedRow["RoadStreet"] = this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 22].Value;
          SelectedRow["Locality"] = this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 23].Value;
          // Stores the combo's display text in upper case. LoadPramotor maps that name back to a
          // code through StateCodeDict.
          SelectedRow["State"] = this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 24].Text.ToUpper();
          SelectedRow["District"] = this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 25].Text;
          SelectedRow["PIN"] = this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 26].Value;
          // The photo is copied only when the column 27 button set pd_PhotoFileFlag and the column
          // 28 path exists on disk. The flag is then cleared.
          if(this.pd_PhotoFileFlag && File.Exists(this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 28].Text)) {
            String FileName = this.CopyFile(this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 28].Value.ToString());
            SelectedRow["ProofDocumentFile"] = FileName;
            this.pd_PhotoFileFlag = false;
          }
          // Every row saved from this grid is marked as default and as promoter/partner.
          SelectedRow["SetAsDefault"] = true;
          SelectedRow["PromoterPartnerFlag"] = true;
          SelectedRow["AuthSignatoryFlag"] = this.SetBoolStatus(this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 29].Text);
          SelectedRow["TPClientId"] = this.ClientId;
          if(RecordId == 0) {
            PramotorDt.Rows.Add(SelectedRow);
          }
        }
        MySqlCommandBuilder cb = new MySqlCommandBuilder(da);
        da.Update(PramotorDt);
        this.LoadPramotor();
      } catch(Exception ex) {
        MessageBox.Show(ex.ToString());
      } finally {
        if(PramotorDt != null) {
          PramotorDt.Dispose();
        }
      }
    }


    /// <summary>
    /// Rebuilds the directors grid from authorizedpersons with a reader on dbCon, which is closed
    /// in finally. Stored booleans are shown as Yes/No through SetStatus.
    /// </summary>
    private void LoadPramotor() {
      this.fpSpread_pd_Directors_Sheet1.RowCount = 0;
      this.ClearSpread(this.fpSpread_pd_Directors);
      try {
        MySqlCommand cmd = new MySqlCommand("SELECT * FROM authorizedpersons WHERE TPClientId=@TPClientId", this.dbCon);
        cmd.Parameters.AddWithValue("@TPClientId", this.ClientId);
        if(this.dbCon.State != ConnectionState.Open) {
          this.dbCon.Open();
        }

        MySqlDataReader Myreader = cmd.ExecuteReader();
        Int32 RecordNo = 0;
        while(Myreader.Read()) {
          if(RecordNo >= this.fpSpread_pd_Directors_Sheet1.RowCount) {
            fpSpread_pd_Directors_Sheet1.RowCount += 1;
          }
          this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 0].Text = Myreader["ID"].ToString();
          this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 1].Text = Myreader["FirstName"].ToString();
          this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 2].Text = Myreader["MiddleName"].ToString();
          this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 3].Text = Myreader["LastName"].ToString();
          this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 4].Text = Myreader["FatherFirstName"].ToString();
          this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 5].Text = Myreader["FatherMiddleName"].ToString();
          this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 6].Text = Myreader["FatherLastName"].ToString();
          this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 7].Text = Myreader["DOB"].ToString();
          this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 8].Text = Myreader["MobileNo"].ToString();
          this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 9].Text = Myreader["Email"].ToString();
          this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 10].Text = Myreader["Gender"].ToString();
          this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 11].Text = Myreader["STD"].ToString();
          this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 12].Text = Myreader["Phone"].ToString();
          this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 13].Text = Myreader["Designation"].ToString();
          this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 14].Text = Myreader["PAN"].ToString();
          this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 15].Text = Myreader["DIN"].ToString();
          this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 16].Text = Myreader["AadhaarNo"].ToString();
          this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 17].Text = this.SetStatus(Myreader["ResidanceIndFlag"].ToString());
          this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 18].Text = Myreader["PassportNo"].ToString();
          this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 19].Text = Myreader["BuildingNo"].ToString();
          this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 20].Text = Myreader["FloorNo"].ToString();
          this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 21].Text = Myreader["NameOfPremise"].ToString();
          this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 22].Text = Myreader["RoadStreet"].ToString();
          this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 23].Text = Myreader["Locality"].ToString();

          String State = Myreader["State"].ToString() ?? "";
          if(State.Length > 0) {
            // When the upper-cased name is not a key, TryGetValue writes 0 into outValue. The cell
            // then holds 0, which GetDistrict skips because it needs a code above 0.
            int outValue = -1;
            Constants.StateCodeDict.TryGetValue(State.ToUpper(), out outValue);
            this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 24].Value = outValue;
          }

          // Builds the district combo for column 25 from the state code just written, before the
          // stored district is placed in it.
          this.GetDistrict(RecordNo);
          this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 25].Value = Myreader["District"].ToString();
          this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 26].Text = Myreader["PIN"].ToString();
          // Column 27 is the file button; column 28 keeps the stored file name.
          this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 28].Text = Myreader["ProofDocumentFile"].ToString();
          this.fpSpread_pd_Directors_Sheet1.Cells[RecordNo, 29].Text = this.SetStatus(Myreader["AuthSignatoryFlag"].ToString());
          RecordNo++;
        }
        // Leaves one blank row after the records for a new director.
        this.fpSpread_pd_Directors_Sheet1.RowCount += 1;
      } catch(Exception ex) {
        MessageBox.Show(ex.ToString());
      } finally {
        if(this.dbCon.State == ConnectionState.Open) {
          this.dbCon.Close();
        }
      }
    }


    private void fpSpread_pd_Directors_ButtonClicked(object sender, EditorNotifyEventArgs e) {
      // The button in column 27 writes the chosen path into column 28 and raises the flag that
      // savePramotor checks.
      if(e.Column == 27) {
        if(this.openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
          this.fpSpread_pd_Directors_Sheet1.Cells[e.Row, e.Column + 1].Value = this.openFileDialog1.FileName;
          this.pd_PhotoFileFlag = true;
        }
      }
    }

    /// <summary>
    /// bool.TryParse ignores case, so "True" or "true" gives "Yes". "False", "1", empty text or
    /// anything else gives "No".
    /// </summary>
    private String SetStatus(String Status) {
      String strStatus;
      bool boolStatus;
      if(bool.TryParse(Status, out boolStatus) == true && boolStatus) {
        strStatus = "Yes";
      } else {
        strStatus = "No";
      }
      return strStatus;
    }


    private void btnSearch_Click(object sender, EventArgs e) {
      this.SearchTP();
    }
    private void fpSpread_pd_Directors_ComboCloseUp(object sender, EditorNotifyEventArgs e) {
      // Closing the state combo in column 24 rebuilds the district list for that row.
      if(e.Column == 24) {
        this.GetDistrict(e.Row);
      }
    }




    /// <summary>
    /// Inverse of SetStatus: "Yes", "YES" or "yes" gives true, and any other text gives false.
    /// </summary>
    private bool SetBoolStatus(String Status) {
      if(Status.Equals("Yes", StringComparison.OrdinalIgnoreCase)) {
        return true;
      } else {
        return false;
      }
    }

    /// <summary>
    /// Each Advance event adds one row, so the grid keeps a free row to move into.
    /// </summary>
    private void fpSpread_pd_Directors_Advance(object sender, AdvanceEventArgs e) {
      fpSpread_pd_Directors_Sheet1.RowCount += 1;
    }

    private void fpSpread_asig_Details_Advance(object sender, AdvanceEventArgs e) {
      fpSpread_asig_Details_Sheet1.RowCount += 1;
    }

    /// <summary>
    /// Two buttons share one dialog. Column 28 stores a document path in 29 and sets
    /// asig_DocFileFlag; column 30 stores a photo path in 31 and sets asig_PhotoFileFlag.
    /// </summary>
    private void fpSpread_asig_Details_ButtonClicked(object sender, EditorNotifyEventArgs e) {
      if (e.Column == 28) {
        if (this.openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
          fpSpread_asig_Details_Sheet1.Cells[e.Row, e.Column + 1].Value = this.openFileDialog1.FileName;
          this.asig_DocFileFlag = true;
        }
      }

      if (e.Column == 30) {
        if (this.openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
          fpSpread_asig_Details_Sheet1.Cells[e.Row, e.Column + 1].Value = this.openFileDialog1.FileName;
          this.asig_PhotoFileFlag = true;
        }
      }
    }

    private void fpSpread_asig_Details_ComboCloseUp(object sender, EditorNotifyEventArgs e) {
      if (e.Column == 25) {
        this.GetDistrictAuth(e.Row);
      }
    }


    /// <summary>
    /// Reads the state code from column 24 and turns column 25 into an editable combo listing that
    /// state's districts, with up to ten shown at once. A null cell, non-numeric text or a code of
    /// 0 or below leaves column 25 unchanged. Because the combo is editable, a district outside the
    /// list can still be typed.
    /// </summary>
    private void GetDistrict(Int32 row) {
      if (fpSpread_pd_Directors_Sheet1.Cells[row, 24].Value != null) {
        Int32 StateCode = 0;
        Int32.TryParse(this.fpSpread_pd_Directors_Sheet1.Cells[row, 24].Value.ToString(), out StateCode);
        if (StateCode > 0) {
          string[] string_data = Constants.GetDistrictList(StateCode).ToArray();
          ComboBoxCellType type1 = new ComboBoxCellType();
          type1.Items = string_data;
          type1.MaxDrop = 10;
          type1.ListOffset = 0;
          type1.ListWidth = 0;
          type1.Editable = true;
          this.fpSpread_pd_Directors_Sheet1.Cells[row, 25].CellType = type1;
        }
      }
    }

    private void fpSpread_asig_Details_MouseDown_1(object sender, MouseEventArgs e) {
      this.activeSheet = this.fpSpread_asig_Details;
    }

    /// <summary>
    /// The column 13 button shows the business-activity panel at a fixed position and size,
    /// pre-checked from the row's column 14 text. The row index is kept in the OK button's Tag for
    /// btn_AddPlacesOk_Click.
    /// </summary>
    private void fpSpreadAddPlaceBus_ButtonClicked(object sender, EditorNotifyEventArgs e) {
      if(e.Column == 13) {
        this.LoadNatureofBusinessActivity(this.grp_APBNatureofBusinessActivity, this.fpSpreadAddPlaceBus_Sheet1.Cells[e.Row, 14].Text);
        this.grp_APBNatureofBusinessActivity.BringToFront();
        this.grp_APBNatureofBusinessActivity.Left = 60;
        this.grp_APBNatureofBusinessActivity.Top = 30;
        this.grp_APBNatureofBusinessActivity.Width = 821;
        this.grp_APBNatureofBusinessActivity.Height = 294;
        this.grp_APBNatureofBusinessActivity.Visible = true;
        this.grp_APBNatureofBusinessActivity.Focus();
        this.btn_AddPlacesOk.Tag = e.Row;
      }
    }

    private void btn_AddPlacesOk_Click(object sender, EventArgs e) {
      Int32 iRowIndex = 0;
      // Reads back the row stored by the column 13 button. Text that does not parse leaves the
      // index at 0.
      Int32.TryParse(this.btn_AddPlacesOk.Tag.ToString(), out iRowIndex);
      // The checked values go both into the shared NatureofBusinessAct field and into column 14 of
      // that row.
      this.NatureofBusinessAct = this.GetCheckboxSelValues(this.grp_APBNatureofBusinessActivity);
      this.fpSpreadAddPlaceBus_Sheet1.Cells[iRowIndex, 14].Text = this.NatureofBusinessAct;
      this.grp_APBNatureofBusinessActivity.Visible = false;
    }

    private void fpSpreadAddPlaceBus_ComboCloseUp(object sender, EditorNotifyEventArgs e) {
      // Closing the state combo in column 6 refreshes the district list; entering column 7 does
      // the same in fpSpreadAddPlaceBus_EnterCell.
      if(e.Column == 6) {
        this.GetDistrictAddPlaces(e.Row);
      }
    }


    /// <summary>
    /// Same as GetDistrict, but the signatory grid keeps the state code in column 25 and the
    /// district in column 26.
    /// </summary>
    private void GetDistrictAuth(Int32 row) {
      if (fpSpread_asig_Details_Sheet1.Cells[row, 25].Value != null) {
        Int32 StateCode = 0;
        Int32.TryParse(this.fpSpread_asig_Details_Sheet1.Cells[row, 25].Value.ToString(), out StateCode);
        if (StateCode > 0) {
          string[] string_data = Constants.GetDistrictList(StateCode).ToArray();
          ComboBoxCellType type1 = new ComboBoxCellType();
          type1.Items = string_data;
          type1.MaxDrop = 10;
          type1.ListOffset = 0;
          type1.ListWidth = 0;
          type1.Editable = true;
          this.fpSpread_asig_Details_Sheet1.Cells[row, 26].CellType = type1;
        }
      }
    }

    private void btn_AddPlacesClear_Click(object sender, EventArgs e) {
      this.ClearCheckboxNatureofBusinessActivity(this.grp_APBNatureofBusinessActivity);
    }

    private void btn_AddPlacesCancel_Click(object sender, EventArgs e) {
      this.grp_APBNatureofBusinessActivity.Visible = false;
    }

    private void fpSpreadAddPlaceBus_EnterCell(object sender, EnterCellEventArgs e) {
      if(e.Column == 7) {
        this.GetDistrictAddPlaces(e.Row);
      }
    }

    private void spr_BankDetailsList_Advance(object sender, AdvanceEventArgs e) {
      spr_BankDetailsList_Sheet1.RowCount += 1;
    }

    /// <summary>
    /// The path goes into column 8 and into BankDocPicked. Only paths recorded here are copied by
    /// SaveBankDetails; a name loaded from the database is not.
    /// </summary>
    private void spr_BankDetailsList_ButtonClicked(object sender, EditorNotifyEventArgs e) {
      if(e.Column == 7) {
        if(this.openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
          this.spr_BankDetailsList_Sheet1.Cells[e.Row, e.Column + 1].Value = this.openFileDialog1.FileName;
          this.BankDocPicked.Add(this.openFileDialog1.FileName);
          this.BankFileUpload = true;
        }
      }
    }

    private void fpSpread_asig_Details_EnterCell(object sender, EnterCellEventArgs e) {
      // Entering the district cell rebuilds its list, so it matches the state code even if the
      // state combo never closed.
      if(e.Column == 26) {
        this.GetDistrictAuth(e.Row);
      }
    }

    private void chkShowPassword_CheckedChanged(object sender, EventArgs e) {
      if(this.chkShowPassword.Checked) {
        // A PasswordChar of '\0' shows the text unmasked; '*' masks it again.
        this.txtPassword.PasswordChar = '\0';
      } else {
        this.txtPassword.PasswordChar = '*';
      }
    }

    private void fpSpread_pd_Directors_EnterCell(object sender, EnterCellEventArgs e) {
      if(e.Column == 25) {
        this.GetDistrict(e.Row);
      }
    }

    /// <summary>
    /// Copies the PAN business name into the tax-name box only when that box is blank after
    /// trimming.
    /// </summary>
    private void txt_bd_BussNamePan_Leave(object sender, EventArgs e) {
      if (this.txt_bd_BussNameTax.Text.Trim().Length == 0) {
        this.txt_bd_BussNameTax.Text = this.txt_bd_BussNamePan.Text.Trim();
      }
    }

    private void txt_bd_BussNameTax_Leave(object sender, EventArgs e) {
      // The trade name is filled only when the tax name equals the PAN name after trimming.
      if (this.txt_bd_BussNameTax.Text.Trim().Equals(this.txt_bd_BussNamePan.Text.Trim())) {
        this.txt_bd_TradeName.Text = this.txt_bd_BussNamePan.Text.Trim();
      }
    }

    /// <summary>
    /// VerAuthPrimary and VerDesignation are read as parallel lists: the designation at the
    /// selected signatory's index is shown. If the item is not found, IndexOf gives -1 and
    /// ElementAt throws.
    /// </summary>
    private void cmb_ver_asig_SelectedIndexChanged(object sender, EventArgs e) {
      Int32 SelIndex = this.VerAuthPrimary.IndexOf(this.cmb_ver_asig.SelectedItem.ToString());
      this.txt_ver_desi.Text = this.VerDesignation.ElementAt(SelIndex).ToString();
    }

    #region New User
    private void ChkNewUShowNewPass_CheckedChanged(object sender, EventArgs e) {
      if (this.ChkNewUShowNewPass.Checked) {
        this.txt_NewUserNewPass.PasswordChar = '\0';
      } else {
        this.txt_NewUserNewPass.PasswordChar = '*';
      }
    }

    private void ChkNewUShowPass_CheckedChanged(object sender, EventArgs e) {
      if (this.ChkNewUShowPass.Checked) {
        this.txt_NewUserPass.PasswordChar = '\0';
      } else {
        this.txt_NewUserPass.PasswordChar = '*';
      }
    }

    /// <summary>
    /// Checks the fields in a fixed order and stops at the first failure, which shows a message and
    /// focuses that field. The first seven checks test the raw text, so a field holding only spaces
    /// passes them. The later checks trim first.
    /// </summary>
    private bool ValidateNewUserCreation() {
      if (string.IsNullOrEmpty(this.txt_NewUserProId.Text)) {
        MessageBox.Show("Please enter provisional id");
        this.txt_NewUserProId.Focus();
        return false;
      }

      if (string.IsNullOrEmpty(this.txt_NewUserPass.Text)) {
        MessageBox.Show("Please enter password");
        this.txt_NewUserPass.Focus();
        return false;
      }

      if (string.IsNullOrEmpty(this.txt_NewUserMobile.Text)) {
        MessageBox.Show("Please enter mobile no");
        this.txt_NewUserMobile.Focus();
        return false;
      }

      if (string.IsNullOrEmpty(this.txt_NewUserEmail.Text)) {
        MessageBox.Show("Please enter email address");
        this.txt_NewUserEmail.Focus();
        return false;
      }

      if (string.IsNullOrEmpty(this.txt_NewUserName.Text)) {
        MessageBox.Show("Please enter new user name");
        this.txt_NewUserName.Focus();
        return false;
      }

      if (string.IsNullOrEmpty(this.txt_NewUserNewPass.Text)) {
        MessageBox.Show("Please enter new password");
        this.txt_NewUserNewPass.Focus();
        return false;
      }

      if (string.IsNullOrEmpty(this.txt_NewUserReconfPass.Text)) {
        MessageBox.Show("Please enter reconfirm password");
        this.txt_NewUserReconfPass.Focus();
        return false;
      }

      // Both entries are trimmed before comparing, so "abc " and "abc" count as a match.
      if (this.txt_NewUserReconfPass.Text.Trim().Equals(this.txt_NewUserNewPass.Text.Trim()) == false) {
        MessageBox.Show("Reconfirm password not match with password");
        this.txt_NewUserReconfPass.Focus();
        return false;
      }

      // MaskCompleted is true only when every required position of the date mask is filled.
      if (!this.msk_DOB.MaskCompleted) {
        MessageBox.Show("Please enter date of birth");
        this.msk_DOB.Focus();
        return false;
      }

      if (string.IsNullOrEmpty(this.txt_NewUserMother.Text.Trim())) {
        MessageBox.Show("Please enter mother name");
        this.txt_NewUserMother.Focus();
        return false;
      }

      if (string.IsNullOrEmpty(this.txt_NewUserCommser.Text.Trim())) {
        MessageBox.Show("Please enter commodity/service");
        this.txt_NewUserCommser.Focus();
        return false;
      }

      if (string.IsNullOrEmpty(this.txt_NewUserEmp.Text.Trim())) {
        MessageBox.Show("Please enter name of first employee");
        this.txt_NewUserEmp.Focus();
        return false;
      }

      if (string.IsNullOrEmpty(this.txt_NewUserPMobile.Text.Trim())) {
        MessageBox.Show("Please enter proprietor mobile number");
        this.txt_NewUserPMobile.Focus();
        return false;
      }

      return true;
    }

    private void btn_UploadNewUser_Click(object sender, EventArgs e) {
      // strNewUser is set to "NewUser" before the form is shown, which separates this upload from
      // the bank upload.
      frmWebBrowser newForm = new frmWebBrowser(this);
      newForm.strNewUser = "NewUser";
      newForm.Show();
    }
    #endregion


    private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
      // Opens the guide document with the system's default handler.
      Process.Start("https://www.aces.gov.in/Documents/Step%20by%20step%20guide%20to%20Taxpayers.pdf");
    }

    private void cmbSearchBy_SelectedIndexChanged(object sender, EventArgs e) {
      if(this.cmbSearchBy.SelectedItem == null) {
        return;
      }
      // Reloads the whole list only for "Show All" and not while the form is still loading. The
      // search filter is cleared first so LoadTPList runs without it.
      if(this.cmbSearchBy.SelectedItem.ToString().Equals("Show All") && this.blnFormLoadInProgress == false) {
        searchSQL = "";
        this.listview_Taxpayer.Items.Clear();
        this.LoadTPList();
      }
    }

    private void btnImportTaxPayer_Click(object sender, EventArgs e) {
      // Opens the import form as a modal dialog, so this form waits until it closes.
      frmImportGSTMaster newImport = new frmImportGSTMaster();
      newImport.ShowDialog();
    }
  }
}
