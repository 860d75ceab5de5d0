/*
 * Takes a trade name, an optional branch and a PAN, and inserts them as a new taxpayerinfo row
 * over the opening index form's shared MySQL connection. It then has that form rebuild its
 * taxpayer list. Both required fields are checked before any database work. On failure the
 * exception text is shown and the dialog stays open.
 */
using System;
using System.Data;
using System.Windows.Forms;
using MySql.Data.MySqlClient;

namespace QuadeRex
{
    /// <summary>
    /// Adds a taxpayer to taxpayerinfo and refreshes the list of the form that opened it.
    /// </summary>
    public partial class AddNewTaxpayer : Form
    {
        /// <summary>
        /// Supplies both the connection used for the insert and the list that is refreshed after a
        /// save.
        /// </summary>
        private readonly frmTaxPayerIndex parentForm;

        public AddNewTaxpayer(frmTaxPayerIndex parent)
        {
            InitializeComponent();
            parentForm = parent;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Trimming first means a name of only spaces counts as empty.
            if (string.IsNullOrEmpty(txtTradeName.Text.Trim()))
            {
                MessageBox.Show("Enter Trade Name", "GalreRen GST Registration");
                txtTradeName.Focus();
                return;
            }
            if (string.IsNullOrEmpty(txtPAN.Text.Trim()))
            {
                MessageBox.Show("Enter PAN Number", "GalreRen GST Registration");
                txtPAN.Focus();
                return;
            }
            MySqlConnection dbCon = parentForm.dbCon;
            try
            {
                // The connection is opened only if it is not already open, but the finally block
                // closes it whenever it is open, even if it was open before.
                if (dbCon.State != ConnectionState.Open)
                    dbCon.Open();

                // TPHostId is always written as 0, and the PAN is stored upper-case.
                MySqlCommand cmd = new MySqlCommand("INSERT INTO taxpayerinfo (TPHostId, ClientName, BranchName, PAN) VALUES (0, @ClientName, @BranchName, @PAN)", dbCon);
                cmd.Parameters.AddWithValue("@ClientName", txtTradeName.Text.Trim());
                cmd.Parameters.AddWithValue("@BranchName", txtBranchName.Text.Trim());
                cmd.Parameters.AddWithValue("@PAN", txtPAN.Text.Trim().ToUpper());
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                // Returning keeps the dialog open with its entries so the user can retry; the
                // finally block still runs.
                return;
            }
            finally
            {
                if (dbCon.State == ConnectionState.Open)
                    dbCon.Close();
            }
            // This runs only after a successful insert, once the connection has been closed.
            parentForm.listview_Taxpayer.Items.Clear();
            parentForm.LoadTPList();
            parentForm.CheckTaxPayerIndex();
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
