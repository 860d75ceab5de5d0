/*
 * Imports taxpayer master records into the MySQL table taxpayerinfo, either from the SQL Server
 * database of the product chosen in the combo box or from an Excel sheet. The MySQL connection
 * cnGST opens when the form loads and stays open. The SQL Server connection cnAppend opens only
 * when Load Master finds a settings file in the chosen folder. Indexes 0 to 2 bind a checklist of
 * source taxpayers into sprAssessee, while index 3 loads a spreadsheet into sprImport. Append
 * inserts only PANs not already present, copies bank rows for the newly inserted clients, and
 * colours each processed row green when it was inserted or pink when it was skipped.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using FarPoint.Excel;
using MySql.Data.MySqlClient;
using System.Data.SqlClient;
using System.Data.OleDb;
using Newtonsoft.Json.Linq;
using System.IO;


namespace QuadeRex
{
    public partial class frmImportGSTMaster : Form
    {
        public frmImportGSTMaster()
        {
            InitializeComponent();
        }
        /// <summary>
        /// MySQL target connection string, set in the Load handler just before cnGST is rebuilt
        /// from it.
        /// </summary>
        public string strGSTConnectionString;
        /// <summary>
        /// SQL Server source connection string read from the chosen folder's settings file by
        /// btnLoadMaster_Click; it stays unset until a folder containing that file is loaded.
        /// </summary>
        public string strAppendProductConnectionString;
        /// <summary>
        /// The initializer creates an unopened placeholder that frmImportGSTMaster_Load replaces
        /// with an open connection, so every MySQL query below assumes the Load event has already
        /// run.
        /// </summary>
        public MySqlConnection cnGST = new MySqlConnection();
        /// <summary>
        /// Until Load Master finds the settings file, this stays a closed, unconfigured connection.
        /// Both Load Master and Append check its State and do nothing with the source while it is
        /// not Open.
        /// </summary>
        public SqlConnection cnAppend = new SqlConnection();

        private void frmImportGSTMaster_Load(object sender, EventArgs e)
        {
            // Opens the target connection once for the life of the form. Nothing in this form
            // closes it, so every MySQL adapter below shares this single open connection.
            strGSTConnectionString = Constants.GetMasterCnStr();
            cnGST = new MySqlConnection(strGSTConnectionString);
            cnGST.Open();
        }

        /// <summary>
        /// Every change first restores the folder-based layout and then switches to Excel mode only
        /// for index 3. Resetting first means that leaving Excel mode brings the checklist controls
        /// back without a separate branch.
        /// </summary>
        private void cboProduct_SelectedIndexChanged(object sender, EventArgs e)
        {
            chkSelectAll.Visible = true;
            sprAssessee.Visible = true;
            lblProduct.Visible = true;
            txtPath.Visible = true;
            btnBrowse.Visible = true;
            sprImport.Visible = false;
            btnLoadMaster.Text = "Load Master";

            // Indexes 0 to 2 prefill a default program folder, which the user can still edit or
            // replace with Browse. An index outside 0 to 3, such as -1 when nothing is selected,
            // keeps the folder-based layout and leaves the previous path unchanged.
            switch (cboProduct.SelectedIndex)
            {
                case 0:
                    txtPath.Text = @"C:\TaxPro\TaxPro IT 2015";
                    break;
                case 1:
                    txtPath.Text = @"C:\TaxPro\TaxPro e-TDS 2015";
                    break;
                case 2:
                    txtPath.Text = @"C:\TaxPro\TaxPro SVT 2015";
                    break;
                // Excel mode hides every control tied to a program folder and shows sprImport. The
                // designer places sprImport at almost the same position and size as sprAssessee,
                // so only one grid is visible at a time.
                case 3:
                    chkSelectAll.Visible = false;
                    sprAssessee.Visible = false;
                    lblProduct.Visible = false;
                    txtPath.Visible = false;
                    btnBrowse.Visible = false;
                    sprImport.Visible = true;
                    btnLoadMaster.Text = "Import Excel File";
                    break;
            }
        }

        private void btnBrowse_Click(System.Object sender, System.EventArgs e)
        {
            // The dialog result is not checked, so whatever SelectedPath holds when the dialog
            // closes is copied into txtPath, including after Cancel.
            FolderBrowserDialog dlgFolder = new FolderBrowserDialog();
            dlgFolder.ShowDialog();
            txtPath.Text = dlgFolder.SelectedPath;
        }

        /// <summary>
        /// Handles both modes. In Excel mode it loads a workbook into sprImport; otherwise it
        /// connects to the source database named in the folder's settings file and binds the source
        /// taxpayer list into sprAssessee.
        /// </summary>
        private void btnLoadMaster_Click(System.Object sender, System.EventArgs e)
        {
            if (cboProduct.SelectedIndex == 3)
            {
                OpenFileDialog fDialog = new OpenFileDialog();
                fDialog.Filter = "GST TaxPayer Master Excel Files (*.xls)| *.xls";
                fDialog.FilterIndex = 1;

                //Browse Save file Path
                if (fDialog.ShowDialog() == DialogResult.Cancel)
                {
                    // Cancelling leaves whatever sprImport already shows untouched.
                    return;
                }
                string strPath = fDialog.FileName;
                // DataOnly loads cell values without formatting. Trimming the sheet to 30 columns
                // keeps indexes 0 to 29, the range btnAppendMaster_Click reads, where column 29
                // holds the remark and row 0 is treated as the header.
                sprImport.OpenExcel(strPath, ExcelOpenFlags.DataOnly); sprImport.Sheets[0].ColumnCount = 30;
            }
            else
            {
                DataTable dt;
                // The source connection string is stored in an XML settings file inside the
                // program folder. If the file is missing, cnAppend keeps its previous state, so a
                // connection opened by an earlier load is reused and a never-opened one makes this
                // load bind nothing.
                if (System.IO.File.Exists(txtPath.Text + @"\ApplicationSetting.xml"))
                {
                    DataSet ds = new DataSet();
                    // ReadXml turns the settings file into tables, and the first table is expected
                    // to hold KeyName and KeyValue columns. Indexing [0] on the Select result
                    // throws when no row has the key SQLConnectionString.
                    ds.ReadXml(txtPath.Text + @"\ApplicationSetting.xml");
                    DataRow dr = ds.Tables[0].Select("KeyName='SQLConnectionString'")[0];
                    strAppendProductConnectionString = dr["KeyValue"].ToString();
                    cnAppend = new SqlConnection(strAppendProductConnectionString);
                    cnAppend.Open();
                }
                // Clearing the rows before rebinding drops the old list and its checkbox states,
                // so selections made for another product cannot carry over into an append.
                sprAssessee_Sheet1.RowCount = 0;
                dt = new DataTable();
                if (cnAppend.State == ConnectionState.Open)
                {
                    switch (cboProduct.SelectedIndex)
                    {
                        case 0:
                            // Each query returns four columns in the grid's order: AssesseeNo for
                            // hidden column 0, an empty literal that fills checkbox column 1, the
                            // name, and the PAN. Rows with a null or blank PAN are left out
                            // because PAN is the key Append uses to detect duplicates.
                            SqlDataAdapter daAssessee = new SqlDataAdapter("Select AssesseeNo,'',AssesseeName,PAN From AssesseeInfo Where IsNull(PAN,'') <> '' order by AssesseeName", cnAppend);
                            daAssessee.Fill(dt);
                            sprAssessee_Sheet1.DataSource = dt;
                            break;
                        case 1:
                            // Same four-column shape as case 0, read from the TDS source table
                            // with its own name column.
                            SqlDataAdapter daAssessee1 = new SqlDataAdapter("Select AssesseeNo,'',Assessee_Name,PAN From TDS_AssesseeInfo Where IsNull(PAN,'') <> '' order by Assessee_Name", cnAppend);
                            daAssessee1.Fill(dt);
                            sprAssessee_Sheet1.DataSource = dt;
                            break;
                        case 2:
                            // Same four-column shape again, read from AssesseeDetails.
                            SqlDataAdapter daAssessee2 = new SqlDataAdapter("Select AssesseeNo,'',AssesseeName,PAN From AssesseeDetails Where IsNull(PAN,'') <> '' order by AssesseeName", cnAppend);
                            daAssessee2.Fill(dt);
                            sprAssessee_Sheet1.DataSource = dt;
                            break;
                    }
                 }
                dt.Dispose();
            }
        }

        /// <summary>
        /// Ticks or clears column 1 on every row up to NonEmptyRowCount. It covers every bound
        /// taxpayer but never adds rows, and with an empty grid the loop does nothing.
        /// </summary>
        private void chkSelectAll_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            if (chkSelectAll.Checked == true)
            {
                for (int i = 0; i < sprAssessee_Sheet1.NonEmptyRowCount; i++)
                {
                    sprAssessee_Sheet1.Cells[i, 1].Value = true;
                }
            }
            else
            {
                for (int i = 0; i < sprAssessee_Sheet1.NonEmptyRowCount; i++)
                {
                    sprAssessee_Sheet1.Cells[i, 1].Value = false;
                }
            }
        }

        private static string BuildInClause(DbCommand cmd, string strPrefix, List<object> lstValues)
        {
            List<string> lstNames = new List<string>();
            foreach (object value in lstValues)
            {
                DbParameter param = cmd.CreateParameter();
                param.ParameterName = "@" + strPrefix + lstNames.Count;
                param.Value = value ?? DBNull.Value;
                cmd.Parameters.Add(param);
                lstNames.Add(param.ParameterName);
            }
            return string.Join(",", lstNames);
        }

        /// <summary>
        /// Flow: gather the checked rows, load the existing target clients, insert clients whose
        /// PAN is new, look up the ids of the clients just created, copy bank rows for those
        /// clients, then colour the grid rows.
        /// </summary>
        private void btnAppendMaster_Click(System.Object sender, System.EventArgs e)
        {
            StringBuilder sbAssesseeNo = new StringBuilder();
            List<object> lstAssesseeNo = new List<object>();
            List<object> lstPAN = new List<object>();
            List<object> lstAppendPAN = new List<object>();
            StringBuilder strAppendPAN = new StringBuilder();
            StringBuilder strAppendAssesseeNo = new StringBuilder();
            // Collects every checked row by comparing the checkbox value's text with "True".
            // sbAssesseeNo only signals whether anything was selected; the lists carry the values
            // used as query parameters.
            for (int i = 0; i < sprAssessee_Sheet1.NonEmptyRowCount; i++)
            {
                if (sprAssessee_Sheet1.Cells[i, 1].Value.ToString() == "True")
                {
                    if (sbAssesseeNo.ToString() == "")
                    {
                        sbAssesseeNo.Append(sprAssessee_Sheet1.Cells[i, 0].Value);
                        lstAssesseeNo.Add(sprAssessee_Sheet1.Cells[i, 0].Value);
                        lstPAN.Add(sprAssessee_Sheet1.Cells[i, 3].Text);
                    }
                    else
                    {
                        sbAssesseeNo.Append(",");
                        sbAssesseeNo.Append(sprAssessee_Sheet1.Cells[i, 0].Value);
                        lstAssesseeNo.Add(sprAssessee_Sheet1.Cells[i, 0].Value);
                        lstPAN.Add(sprAssessee_Sheet1.Cells[i, 3].Text);
                    }
                }
            }

            // dt holds every target client with TPHostId 0 and serves two roles. It is the lookup
            // for existing PANs and also the insert buffer: rows added to it are in Added state,
            // so daGST.Update sends only those rows, as inserts built by the command builder
            // attached to daGST.
            DataTable dt = new DataTable();
            string sqlGST = "Select * From taxpayerinfo where TPHostId=0";
            MySqlDataAdapter daGST = new MySqlDataAdapter(sqlGST, cnGST);
            daGST.Fill(dt);
            MySqlCommandBuilder cmdBuilder = new MySqlCommandBuilder(daGST);

            DataTable dt1 = new DataTable();

            // The source branch runs only when at least one row is checked and cnAppend is open.
            // The Excel branch is the else of this test, so it runs only when no checklist row is
            // checked and index 3 is selected.
            if (sbAssesseeNo.ToString() != "")
            {
                if (cnAppend.State == ConnectionState.Open)
                {
                    switch (cboProduct.SelectedIndex)
                    {
                        case 0:
                            SqlCommand cmdAssessee = new SqlCommand();
                            cmdAssessee.Connection = cnAppend;
                            // The checked AssesseeNo values are passed as parameters, so exactly
                            // the checked source rows are fetched, in whatever order the server
                            // returns them.
                            cmdAssessee.CommandText = "Select* From AssesseeInfo Where AssesseeNo IN (" + BuildInClause(cmdAssessee, "AssesseeNo", lstAssesseeNo) + ")";
                            SqlDataAdapter ad = new SqlDataAdapter(cmdAssessee);
                            ad.Fill(dt1);
                            for (int iRow = 0; iRow < dt1.Rows.Count; iRow++)
                            {
                                DataRow dr = dt1.Rows[iRow];
                                // A PAN already in dt is skipped. Each new row is added to dt
                                // straight away, so a PAN that occurs twice among the selected
                                // rows is inserted once and its second occurrence is treated as
                                // existing.
                                if (dt.Select("PAN='" + dr["PAN"].ToString() + "'").Length == 0)
                                {
                                    DataRow newrow = dt.NewRow();
                                    newrow["TPHostId"] = 0;
                                    newrow["ClientName"] = dr["AssesseeName"].ToString();
                                    newrow["Flat"] = dr["PAFlat"].ToString();
                                    newrow["FloorNo"] = "";
                                    newrow["Premises"] = dr["PAPremises"].ToString();
                                    newrow["Street"] = dr["PARoad"].ToString();
                                    newrow["Locality"] = dr["PAArea"].ToString();
                                    // CityDist joins town and district with a comma, so a town
                                    // with an empty district gives a value such as "Town,".
                                    newrow["CityDist"] = dr["PATown"].ToString() + "," + dr["PADistrict"].ToString();
                                    newrow["State"] = dr["PAState"].ToString();
                                    newrow["PIN"] = dr["PAPin"].ToString();
                                    newrow["ContactPerson"] = "";
                                    newrow["PhoneNo"] = dr["PASTDCode"].ToString() + "-" + dr["PAPhone"].ToString();
                                    newrow["MobileNo"] = dr["PAMobileNo"].ToString();
                                    newrow["Group"] = dr["Assessee_Group"].ToString();
                                    newrow["SubGroup"] = "";
                                    newrow["FileNo"] = dr["File_No"].ToString();
                                    newrow["EmailId"] = dr["eFileMail"].ToString();
                                    newrow["BranchName"] = "";
                                    DateTime tempDate;
                                    // DOB is stored as dd-MM-yyyy text only when it parses;
                                    // otherwise DateOfComm is left unset on the new row.
                                    if (DateTime.TryParse(dr["DOB"].ToString(), out tempDate))
                                    {
                                        newrow["DateOfComm"] = DateTime.Parse(dr["DOB"].ToString()).ToString("dd-MM-yyyy");
                                    }
                                    newrow["PAN"] = dr["PAN"].ToString();
                                    newrow["GSTIN"] = "";
                                    newrow["OTP"] = "";
                                    newrow["Constitution"] = "";
                                    newrow["OptComposition"] = 0;
                                    newrow["GSTPortalUserName"] = "";
                                    newrow["AppKey"] = "";
                                    newrow["AuthToken"] = "";
                                    // TokenExp starts at the current time, while the portal token
                                    // fields start empty.
                                    newrow["TokenExp"] = DateTime.Now;
                                    newrow["SEK"] = "";
                                    newrow["Remark"] = "";

                                    dt.Rows.Add(newrow);
                                }
                                else
                                {
                                    // For an existing PAN, the PAN and the AssesseeNo are recorded
                                    // in quoted, comma-separated lists; two skipped PANs give
                                    // 'P1','P2'. strAppendPAN is searched later when filtering
                                    // bank rows, strAppendAssesseeNo drives the pink colouring,
                                    // and lstAppendPAN feeds the parameterised NOT IN.
                                    if (strAppendPAN.ToString() == "")
                                    {
                                        strAppendPAN.Append("'" + dr["PAN"].ToString() + "'");
                                    }
                                    else
                                    {
                                        strAppendPAN.Append(",'" + dr["PAN"].ToString() + "'");
                                    }
                                    lstAppendPAN.Add(dr["PAN"].ToString());
                                    if (strAppendAssesseeNo.ToString() == "")
                                    {
                                        strAppendAssesseeNo.Append("'" + dr["AssesseeNo"].ToString() + "'");
                                    }
                                    else
                                    {
                                        strAppendAssesseeNo.Append(",'" + dr["AssesseeNo"].ToString() + "'");
                                    }
                                }
                            }
                            // Inserts the new clients. The lookup that follows depends on this
                            // running first, so that the generated TPClientId values exist.
                            daGST.Update(dt);

                            ////For Assesseeinfo
                            MySqlCommand cmdClient = new MySqlCommand();
                            cmdClient.Connection = cnGST;
                            if (strAppendPAN.ToString() != "")
                            {
                                // Selects ids for the checked PANs minus those that already
                                // existed, which leaves the clients just inserted. The NOT IN form
                                // is used only when a PAN was skipped. lstAppendPAN is filled
                                // alongside strAppendPAN, and lstPAN has an entry for every
                                // checked row, so neither IN list is empty here.
                                sqlGST = "Select TPClientId,PAN From taxpayerinfo where TPHostId=0 And PAN IN( " + BuildInClause(cmdClient, "PAN", lstPAN) + ") And PAN Not IN(" + BuildInClause(cmdClient, "AppendPAN", lstAppendPAN) + ")";
                            }
                            else
                            {
                                sqlGST = "Select TPClientId,PAN From taxpayerinfo where TPHostId=0 And PAN IN( " + BuildInClause(cmdClient, "PAN", lstPAN) + ") ";
                            }
                            cmdClient.CommandText = sqlGST;
                            MySqlDataAdapter adClient = new MySqlDataAdapter(cmdClient);
                            dt = new DataTable();
                            // dt now holds only the new clients' ids and PANs; the earlier
                            // contents are no longer needed because the insert has already run.
                            adClient.Fill(dt);

                            // Every bankdetails row is loaded so that new rows can be appended to
                            // the table and inserted by daBank.Update through the builder created
                            // for daBank.
                            sqlGST = "Select * From bankdetails";
                            MySqlDataAdapter daBank = new MySqlDataAdapter(sqlGST, cnGST);
                            DataTable dtBank = new DataTable();
                            daBank.Fill(dtBank);
                            cmdBuilder = new MySqlCommandBuilder(daBank);

                            // The whole source Bank table is read once and then filtered per
                            // taxpayer in memory.
                            string strAppendQuery = "Select * From Bank";
                            SqlDataAdapter daAppendBankInfo = new SqlDataAdapter(strAppendQuery, cnAppend);
                            DataTable dtTDS = new DataTable();
                            daAppendBankInfo.Fill(dtTDS);

                            for (int i = 0; i <= sprAssessee_Sheet1.NonEmptyRowCount - 1; i++)
                            {
                                if (sprAssessee_Sheet1.Cells[i, 1].Value.ToString() == "True")
                                {
                                    // Bank rows are copied only for a checked row whose PAN is
                                    // among the new clients and does not appear in the skipped-PAN
                                    // text. That second condition is a substring test on the
                                    // quoted list.
                                    if (dt.Select("PAN='"+ sprAssessee_Sheet1.Cells[i, 3].Text+"'").Length != 0)
                                    {
                                        if (!strAppendPAN.ToString().Contains(sprAssessee_Sheet1.Cells[i, 3].Text))
                                        {
                                            // AssesseeNo is compared without quotes in the filter
                                            // expression, so the grid text is read as a number.
                                            // The same Select is run again for the count and for
                                            // each row fetched.
                                            if (dtTDS.Select("AssesseeNo=" + sprAssessee_Sheet1.Cells[i, 0].Text + "").Length != 0)
                                            {
                                                // The cast expects TPClientId to come back as an
                                                // int. The first matching row supplies the id for
                                                // every bank row of this taxpayer.
                                                int iClientID = (int)dt.Select("PAN='" + sprAssessee_Sheet1.Cells[i, 3].Text + "'")[0]["TPClientId"];
                                                for (int j = 0; j <= dtTDS.Select("AssesseeNo=" + sprAssessee_Sheet1.Cells[i, 0].Text + "").Length - 1; j++)
                                                {
                                                    DataRow drAppend = dtTDS.Select("AssesseeNo=" + sprAssessee_Sheet1.Cells[i, 0].Text + "")[j];
                                                    DataRow BankRow = dtBank.NewRow();
                                                    BankRow["TPClientID"] = iClientID;
                                                    BankRow["BankName"] = drAppend["BankName"].ToString();
                                                    BankRow["BranchAddress"] = drAppend["BranchAddress"].ToString();
                                                    BankRow["BSRCode"] = drAppend["BSRCode"].ToString();
                                                    BankRow["AccountType"] = drAppend["AccountType"].ToString();
                                                    BankRow["ECS"] = drAppend["ECS"].ToString();
                                                    BankRow["MICRCode"] = drAppend["MICRCode"].ToString();
                                                    BankRow["AccountNumber"] = drAppend["AccountNumber"].ToString();
                                                    BankRow["IFSCCode"] = drAppend["IFSCCode"].ToString();
                                                    // UseForRefund starts at 0 for every copied account.
                                                    BankRow["UseForRefund"] = 0;

                                                    dtBank.Rows.Add(BankRow);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // Inserts all the bank rows added above in one Update call.
                            daBank.Update(dtBank);
                            break;

                        /////For TDS_AssesseeInfo
                        case 1:
                            // Same flow as case 0, run against the TDS source tables, whose column
                            // names use underscores.
                            cmdAssessee = new SqlCommand();
                            cmdAssessee.Connection = cnAppend;
                            cmdAssessee.CommandText = "Select * From TDS_AssesseeInfo  Where AssesseeNo IN (" + BuildInClause(cmdAssessee, "AssesseeNo", lstAssesseeNo) + ")";
                            SqlDataAdapter ad1 = new SqlDataAdapter(cmdAssessee);
                            ad1.Fill(dt1);
                            for (int iRow = 0; iRow < dt1.Rows.Count; iRow++)
                            {
                                DataRow dr = dt1.Rows[iRow];
                                if (dt.Select("PAN='" + dr["PAN"].ToString() + "'").Length == 0)
                                {
                                    DataRow newrow = dt.NewRow();
                                    newrow["TPHostId"] = 0;
                                    newrow["ClientName"] = dr["Assessee_Name"].ToString();
                                    newrow["Flat"] = dr["Address1"].ToString();
                                    newrow["FloorNo"] = "";
                                    newrow["Premises"] = dr["Address2"].ToString();
                                    newrow["Street"] = dr["Address3"].ToString();
                                    newrow["Locality"] = dr["Address4"].ToString();
                                    newrow["CityDist"] = dr["City"].ToString() + "," + dr["District"].ToString();
                                    newrow["State"] = dr["State"].ToString();
                                    newrow["PIN"] = dr["PIN"].ToString();
                                    newrow["ContactPerson"] = "";
                                    newrow["PhoneNo"] = dr["STDCode"].ToString() + "-" + dr["Phone"].ToString();
                                    newrow["MobileNo"] = dr["MobileNo"].ToString();
                                    newrow["Group"] = dr["Assessee_Group"].ToString();
                                    newrow["SubGroup"] = dr["SubGroup"].ToString();
                                    newrow["FileNo"] = dr["File_No"].ToString();
                                    newrow["EmailId"] = dr["eMail"].ToString();
                                    newrow["BranchName"] = dr["BranchName"].ToString();
                                    DateTime tempDate;
                                    if (DateTime.TryParse(dr["Date_of_Birth"].ToString(), out tempDate))
                                    {
                                        newrow["DateOfComm"] = DateTime.Parse(dr["Date_of_Birth"].ToString()).ToString("dd-MM-yyyy");
                                    }
                                    newrow["PAN"] = dr["PAN"].ToString();
                                    newrow["GSTIN"] = "";
                                    newrow["OTP"] = "";
                                    newrow["Constitution"] = "";
                                    newrow["OptComposition"] = 0;
                                    newrow["GSTPortalUserName"] = "";
                                    newrow["AppKey"] = "";
                                    newrow["AuthToken"] = "";
                                    newrow["TokenExp"] = DateTime.Now;
                                    newrow["SEK"] = "";
                                    // Remark copies the raw value without ToString, so a null
                                    // remark stays DBNull instead of becoming an empty string.
                                    newrow["Remark"] = dr["Remarks"];

                                    dt.Rows.Add(newrow);
                                }
                                else
                                {
                                    if (strAppendPAN.ToString() == "")
                                    {
                                        strAppendPAN.Append("'" + dr["PAN"].ToString() + "'");
                                    }
                                    else
                                    {
                                        strAppendPAN.Append(",'" + dr["PAN"].ToString() + "'");
                                    }
                                    lstAppendPAN.Add(dr["PAN"].ToString());
                                    if (strAppendAssesseeNo.ToString() == "")
                                    {
                                        strAppendAssesseeNo.Append("'" + dr["AssesseeNo"].ToString() + "'");
                                    }
                                    else
                                    {
                                        strAppendAssesseeNo.Append(",'" + dr["AssesseeNo"].ToString() + "'");
                                    }
                                }
                            }
                            daGST.Update(dt);

                            ////For Assesseeinfo
                            cmdClient = new MySqlCommand();
                            cmdClient.Connection = cnGST;
                            if (strAppendPAN.ToString() != "")
                            {
                                sqlGST = "Select TPClientId,PAN From taxpayerinfo where TPHostId=0 And PAN IN( " + BuildInClause(cmdClient, "PAN", lstPAN) + ") And PAN Not IN(" + BuildInClause(cmdClient, "AppendPAN", lstAppendPAN) + ")";
                            }
                            else
                            {
                                sqlGST = "Select TPClientId,PAN From taxpayerinfo where TPHostId=0 And PAN IN( " + BuildInClause(cmdClient, "PAN", lstPAN) + ") ";
                            }
                            cmdClient.CommandText = sqlGST;
                            adClient = new MySqlDataAdapter(cmdClient);
                            dt = new DataTable();
                            adClient.Fill(dt);

                            sqlGST = "Select * From bankdetails";
                            daBank = new MySqlDataAdapter(sqlGST, cnGST);
                            dtBank = new DataTable();
                            daBank.Fill(dtBank);
                            cmdBuilder = new MySqlCommandBuilder(daBank);

                            strAppendQuery = "Select * From TDS_Bank";
                            daAppendBankInfo = new SqlDataAdapter(strAppendQuery, cnAppend);
                            dtTDS = new DataTable();
                            daAppendBankInfo.Fill(dtTDS);

                            for (int i = 0; i <= sprAssessee_Sheet1.NonEmptyRowCount - 1; i++)
                            {
                                if (sprAssessee_Sheet1.Cells[i, 1].Value.ToString() == "True")
                                {
                                    // Both conditions are combined here. No separate existence
                                    // check is needed, because the loop simply runs zero times
                                    // when the taxpayer has no TDS_Bank rows.
                                    if (dt.Select("PAN='" + sprAssessee_Sheet1.Cells[i, 3].Text + "'").Length != 0 && !strAppendPAN.ToString().Contains(sprAssessee_Sheet1.Cells[i, 3].Text))
                                    {
                                        int iClientID = (int)dt.Select("PAN='" + sprAssessee_Sheet1.Cells[i, 3].Text + "'")[0]["TPClientId"];
                                        for (int j = 0; j <= dtTDS.Select("AssesseeNo=" + sprAssessee_Sheet1.Cells[i, 0].Text + "").Length - 1; j++)
                                        {
                                            DataRow drAppend = dtTDS.Select("AssesseeNo=" + sprAssessee_Sheet1.Cells[i, 0].Text + "")[j];
                                            DataRow BankRow = dtBank.NewRow();
                                            BankRow["TPClientID"] = iClientID;
                                            BankRow["BankName"] = drAppend["BankName"].ToString();
                                            BankRow["BranchAddress"] = drAppend["BranchAddress"].ToString();
                                            BankRow["BSRCode"] = drAppend["BSRCode"].ToString();
                                            BankRow["AccountType"] = drAppend["Account_Type"].ToString();
                                            BankRow["ECS"] = drAppend["ECS"].ToString();
                                            BankRow["MICRCode"] = drAppend["MICR_Code"].ToString();
                                            BankRow["AccountNumber"] = drAppend["Account_Number"].ToString();
                                            BankRow["IFSCCode"] = drAppend["IFSCCode"].ToString();
                                            BankRow["UseForRefund"] = 0;

                                            dtBank.Rows.Add(BankRow);
                                        }
                                    }
                                }
                            }
                            daBank.Update(dtBank);
                            break;

                        case 2:
                            // Same flow for index 2. This source has a single address field, so it
                            // lands in Flat while Premises and Street stay empty, and no date is
                            // carried over.
                            cmdAssessee = new SqlCommand();
                            cmdAssessee.Connection = cnAppend;
                            cmdAssessee.CommandText = "Select * From AssesseeDetails  Where AssesseeNo IN (" + BuildInClause(cmdAssessee, "AssesseeNo", lstAssesseeNo) + ")";
                            SqlDataAdapter ad2 = new SqlDataAdapter(cmdAssessee);
                            ad2.Fill(dt1);
                            for (int iRow = 0; iRow < dt1.Rows.Count; iRow++)
                            {
                                DataRow dr = dt1.Rows[iRow];
                                if (dt.Select("PAN='" + dr["PAN"].ToString() + "'").Length == 0)
                                {
                                    DataRow newrow = dt.NewRow();
                                    newrow["TPHostId"] = 0;
                                    newrow["ClientName"] = dr["AssesseeName"].ToString();
                                    newrow["Flat"] = dr["AssesseeAddress"].ToString();
                                    newrow["FloorNo"] = "";
                                    newrow["Premises"] = "";
                                    newrow["Street"] = "";
                                    newrow["Locality"] = dr["City"].ToString();
                                    newrow["CityDist"] = dr["District"].ToString();
                                    newrow["State"] = dr["State"].ToString();
                                    newrow["PIN"] = dr["PIN"].ToString();
                                    newrow["ContactPerson"] = dr["AuthoPerson"].ToString();
                                    newrow["PhoneNo"] = dr["Phone"].ToString();
                                    newrow["MobileNo"] = "";
                                    newrow["Group"] = dr["GroupName"].ToString();
                                    newrow["SubGroup"] = "";
                                    newrow["FileNo"] = dr["FileNo"].ToString();
                                    newrow["EmailId"] = dr["EmailID"].ToString();
                                    newrow["BranchName"] = "";
                                    newrow["PAN"] = dr["PAN"].ToString();
                                    newrow["GSTIN"] = "";
                                    newrow["OTP"] = "";
                                    newrow["Constitution"] = "";
                                    newrow["OptComposition"] = 0;
                                    newrow["GSTPortalUserName"] = "";
                                    newrow["AppKey"] = "";
                                    newrow["AuthToken"] = "";
                                    newrow["TokenExp"] = DateTime.Now;
                                    newrow["SEK"] = "";
                                    newrow["Remark"] = dr["Remark"].ToString();

                                    dt.Rows.Add(newrow);
                                }
                                else
                                {
                                    if (strAppendPAN.ToString() == "")
                                    {
                                        strAppendPAN.Append("'" + dr["PAN"].ToString() + "'");
                                    }
                                    else
                                    {
                                        strAppendPAN.Append(",'" + dr["PAN"].ToString() + "'");
                                    }
                                    lstAppendPAN.Add(dr["PAN"].ToString());
                                    if (strAppendAssesseeNo.ToString() == "")
                                    {
                                        strAppendAssesseeNo.Append("'" + dr["AssesseeNo"].ToString() + "'");
                                    }
                                    else
                                    {
                                        strAppendAssesseeNo.Append(",'" + dr["AssesseeNo"].ToString() + "'");
                                    }
                                }
                            }
                            daGST.Update(dt);

                            ////For Assesseeinfo
                            cmdClient = new MySqlCommand();
                            cmdClient.Connection = cnGST;
                            if (strAppendPAN.ToString() != "")
                            {
                                sqlGST = "Select TPClientId,PAN From taxpayerinfo where TPHostId=0 And PAN IN( " + BuildInClause(cmdClient, "PAN", lstPAN) + ") And PAN Not IN(" + BuildInClause(cmdClient, "AppendPAN", lstAppendPAN) + ")";
                            }
                            else
                            {
                                sqlGST = "Select TPClientId,PAN From taxpayerinfo where TPHostId=0 And PAN IN( " + BuildInClause(cmdClient, "PAN", lstPAN) + ") ";
                            }
                            cmdClient.CommandText = sqlGST;
                            adClient = new MySqlDataAdapter(cmdClient);
                            dt = new DataTable();
                            adClient.Fill(dt);

                            sqlGST = "Select * From bankdetails";
                            daBank = new MySqlDataAdapter(sqlGST, cnGST);
                            dtBank = new DataTable();
                            daBank.Fill(dtBank);
                            cmdBuilder = new MySqlCommandBuilder(daBank);

                            // Bank data is read from AssesseeDetails itself, so each matching row
                            // yields one bankdetails row that carries only BankName, with the
                            // other account fields left empty.
                            strAppendQuery = "Select * From AssesseeDetails";
                            daAppendBankInfo = new SqlDataAdapter(strAppendQuery, cnAppend);
                            dtTDS = new DataTable();
                            daAppendBankInfo.Fill(dtTDS);

                            for (int i = 0; i < sprAssessee_Sheet1.NonEmptyRowCount; i++)
                            {
                                if (sprAssessee_Sheet1.Cells[i, 1].Value.ToString() == "True")
                                {
                                    if (dt.Select("PAN='" + sprAssessee_Sheet1.Cells[i, 3].Text + "'").Length != 0 && !strAppendPAN.ToString().Contains(sprAssessee_Sheet1.Cells[i, 3].Text))
                                    {
                                        int iClientID = (int)dt.Select("PAN='" + sprAssessee_Sheet1.Cells[i, 3].Text + "'")[0]["TPClientId"];
                                        for (int j = 0; j < dtTDS.Select("AssesseeNo=" + sprAssessee_Sheet1.Cells[i, 0].Text + "").Length; j++)
                                        {
                                            DataRow drAppend = dtTDS.Select("AssesseeNo=" + sprAssessee_Sheet1.Cells[i, 0].Text + "")[j];
                                            DataRow BankRow = dtBank.NewRow();
                                            BankRow["TPClientID"] = iClientID;
                                            BankRow["BankName"] = drAppend["BankName"].ToString();
                                            BankRow["BranchAddress"] = "";
                                            BankRow["BSRCode"] = "";
                                            BankRow["AccountType"] = "";
                                            BankRow["ECS"] = "";
                                            BankRow["MICRCode"] = "";
                                            BankRow["AccountNumber"] = "";
                                            BankRow["IFSCCode"] = "";
                                            BankRow["UseForRefund"] = 0;

                                            dtBank.Rows.Add(BankRow);
                                        }
                                    }
                                }
                            }
                            daBank.Update(dtBank);
                            break;
                    }
                }
            }
            /// For Excel
            else if (cboProduct.SelectedIndex == 3)
            {
                // Reads rows 1 through NonEmptyRowCount - 1, with row 0 treated as the header.
                for (int iRow = 1; iRow <= (sprImport.Sheets[0].NonEmptyRowCount - 1); iRow++)
                {
                    // A row whose PAN in column 1 is already in dt, including one added earlier in
                    // this same loop, is coloured pink and not inserted. New rows are inserted and
                    // turn pale green.
                    if (dt.Select("PAN='" + sprImport.Sheets[0].Cells[iRow, 1].Text + "'").Length == 0)
                    {
                        DataRow newrow = dt.NewRow();
                        newrow["TPHostId"] = 0;
                        // Column layout read here: 0 name, 1 PAN, 2 GSTIN, 3 constitution, 4
                        // composition flag, 5 portal user name, 6 to 21 address, contact and file
                        // fields, 22 date, 29 remark. Every value is trimmed before it is stored.
                        newrow["ClientName"] = sprImport.Sheets[0].Cells[iRow, 0].Text.Trim();
                        newrow["Flat"] = sprImport.Sheets[0].Cells[iRow, 6].Text.Trim();
                        newrow["FloorNo"] = sprImport.Sheets[0].Cells[iRow, 7].Text.Trim();
                        newrow["Premises"] = sprImport.Sheets[0].Cells[iRow, 8].Text.Trim();
                        newrow["Street"] = sprImport.Sheets[0].Cells[iRow, 9].Text.Trim();
                        newrow["Locality"] = sprImport.Sheets[0].Cells[iRow, 10].Text.Trim();
                        newrow["CityDist"] = sprImport.Sheets[0].Cells[iRow, 11].Text.Trim();
                        newrow["State"] = sprImport.Sheets[0].Cells[iRow, 12].Text.Trim();
                        newrow["PIN"] = sprImport.Sheets[0].Cells[iRow, 13].Text.Trim();
                        newrow["ContactPerson"] = sprImport.Sheets[0].Cells[iRow, 14].Text.Trim();
                        newrow["PhoneNo"] = sprImport.Sheets[0].Cells[iRow, 15].Text.Trim();
                        newrow["MobileNo"] = sprImport.Sheets[0].Cells[iRow, 16].Text.Trim();
                        newrow["Group"] = sprImport.Sheets[0].Cells[iRow, 17].Text.Trim();
                        newrow["SubGroup"] = sprImport.Sheets[0].Cells[iRow, 18].Text.Trim();
                        newrow["FileNo"] = sprImport.Sheets[0].Cells[iRow, 19].Text.Trim();
                        newrow["EmailId"] = sprImport.Sheets[0].Cells[iRow, 20].Text.Trim();
                        newrow["BranchName"] = sprImport.Sheets[0].Cells[iRow, 21].Text.Trim();
                        DateTime tempDate;
                        // Same date handling as the product paths: a value that parses is stored
                        // as dd-MM-yyyy, and anything else leaves DateOfComm unset.
                        if (DateTime.TryParse(sprImport.Sheets[0].Cells[iRow, 22].Text.Trim(), out tempDate))
                        {
                            newrow["DateOfComm"] = DateTime.Parse(sprImport.Sheets[0].Cells[iRow, 22].Text.Trim()).ToString("dd-MM-yyyy");
                        }
                        newrow["PAN"] = sprImport.Sheets[0].Cells[iRow, 1].Text.Trim();
                        newrow["GSTIN"] = sprImport.Sheets[0].Cells[iRow, 2].Text.Trim();
                        newrow["OTP"] = "";
                        newrow["Constitution"] = sprImport.Sheets[0].Cells[iRow, 3].Text.Trim();
                        // Only the exact text Yes sets OptComposition to 1. Any other text,
                        // including a differently cased yes, gives 0.
                        if (sprImport.Sheets[0].Cells[iRow, 4].Text.Trim() == "Yes")
                        {
                            newrow["OptComposition"] = 1;
                        }
                        else
                        {
                            newrow["OptComposition"] = 0;
                        }
                        newrow["GSTPortalUserName"] = sprImport.Sheets[0].Cells[iRow, 5].Text.Trim();
                        newrow["AppKey"] = "";
                        newrow["AuthToken"] = "";
                        newrow["TokenExp"] = DateTime.Now;
                        newrow["SEK"] = "";
                        newrow["Remark"] = sprImport.Sheets[0].Cells[iRow, 29].Text.Trim();

                        dt.Rows.Add(newrow);

                        sprImport.Sheets[0].Rows[iRow].BackColor = System.Drawing.Color.PaleGreen;
                    }
                    else
                    {
                        sprImport.Sheets[0].Rows[iRow].BackColor = System.Drawing.Color.LightPink;
                    }
                }

                // Excel rows are inserted without any bank details.
                daGST.Update(dt);
            }

            // Colours only checked rows: pink when the AssesseeNo was skipped because its PAN
            // already existed, green otherwise. The quotes around each number prevent partial
            // matches; with '12','7' in the list, AssesseeNo 1 searches for '1', finds nothing and
            // is coloured green.
            if (cboProduct.SelectedIndex != 3)
            {
                for (int i = 0; i < sprAssessee_Sheet1.NonEmptyRowCount; i++)
                {
                    if (sprAssessee_Sheet1.Cells[i, 1].Value.ToString() == "True")
                    {
                        if (strAppendAssesseeNo.ToString().Contains("'" + sprAssessee_Sheet1.Cells[i, 0].Text + "'"))
                        {
                            sprAssessee_Sheet1.Rows[i].BackColor = System.Drawing.Color.LightPink;
                        }
                        else
                        {
                            sprAssessee_Sheet1.Rows[i].BackColor = System.Drawing.Color.PaleGreen;
                        }
                    }
                }
            }
            // The message appears on every path through this handler, including when nothing was
            // checked or no row was inserted.
            MessageBox.Show("Data Imported Successfully");
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the Excel template address with the system's default handler through
            // Process.Start.
            System.Diagnostics.Process.Start("https://downloads.example/Temp/GST%20TaxPayer%20Master.xls");


        }
    }
}
