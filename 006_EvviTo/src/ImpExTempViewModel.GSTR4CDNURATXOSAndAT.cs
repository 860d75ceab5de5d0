/*
 * Reads four worksheets of an Excel workbook through the OleDb connection con and writes their
 * rows into four MySQL tables that hang off one formgstr4 header row. Each method takes the same
 * path: fill a DataTable from its sheet, find the first header saved for TPClientID and
 * filingPeriod or insert one, begin a transaction on cnGST, delete that header's rows not flagged
 * 'U' unless AppendON is set, load what remains, then insert sheet rows whose key is not among
 * them. The CDNURA and AT imports group sheet rows and insert one row per rate with summed
 * amounts, while TXOS and TXOSA copy rows across one for one. State lives in class fields such as
 * con, cnGST, AppendON, dblTaxableVal and strError, and every method returns true; failure shows
 * only in strError.
 */
using MySql.Data.MySqlClient;
using Syncfusion.Windows.Controls;
using System;
using System.Data;
using System.Data.OleDb;

namespace EvviTo
{
    public partial class ImpExTempViewModel : Workspace, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Imports the 5C(CDNURA) sheet. Rows that share the same eleven values in F1–F11 form one
        /// note, and each note becomes one formgstr4cdnura row per distinct rate in F12, with
        /// F13–F17 summed for that rate. The method returns true even after a failure, so callers
        /// must check strError to tell.
        /// </summary>
        public bool ImpGSTR45CCDNURA()
        {

            // Declared outside the try so the catch can roll back; it stays null when the failure
            // comes before BeginTransaction, and then there is nothing to roll back.
            MySqlTransaction tx = null;
            try
            {
                // Columns are addressed by the provider's default F1, F2… names, so the sheet's
                // heading rows arrive as data and are dropped below by their text. Rows with an
                // empty F1 are left out here, and the order by F12 puts rows of equal rate next to
                // each other.
                da = new OleDbDataAdapter("select * from [5C(CDNURA)$] Where[F1] IS NOT NULL order by [F12]", con);

                da.TableMappings.Add("5C(CDNURA)$", "TestTable");

                dbset = new DataSet();
                da.Fill(dbset);

                DataTable dtB2BSales = dbset.Tables[0];

                // cnGST is opened only when closed and none of these methods close it, so it stays
                // open across calls.
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmd = new MySqlCommand();

                // ExecuteScalar returns the first column of the first row, so when several saved
                // headers exist for the same client and period the lowest Gstr4Id is used; it
                // returns null when there are none.
                cmd = new MySqlCommand("Select Gstr4Id from formgstr4 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by Gstr4Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);

                object Gstr4Id = cmd.ExecuteScalar();

                if (Gstr4Id == null)
                {
                    // Creates the header with zero turnovers; the trailing SELECT LAST_INSERT_ID()
                    // runs in the same batch, so ExecuteScalar hands back the new id. This runs
                    // before the transaction starts, so the header remains even if the import
                    // later rolls back.
                    cmd = new MySqlCommand("Insert Into formgstr4 (ClientId,GSTIN,FilingPeriod,ViewMode,GrossTurnOver,CurrentGrossTurnOver) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode,@GrossTurnOver,@CurrentGrossTurnOver);Select LAST_INSERT_ID()", cnGST);
                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);

                    Gstr4Id = cmd.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // Overwrite mode removes this header's rows except those flagged 'U'. The IS
                    // NULL test is needed because NULL <> 'U' is not true in SQL, so rows without
                    // a flag would otherwise survive the delete.
                    cmd = new MySqlCommand("Delete from formgstr4cdnura  where Gstr4Id=" + Gstr4Id + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.ExecuteNonQuery();
                }
                string myCDNURAtSQLString = "Select * from formgstr4cdnura  where Gstr4Id=" + Gstr4Id + "";

                cmd = new MySqlCommand(myCDNURAtSQLString, cnGST);
                MySqlDataAdapter da_gstr4cdnura = new MySqlDataAdapter(myCDNURAtSQLString, cnGST);

                DataTable dtgstr4cdnura = new DataTable("formgstr4cdnur");

                // After the delete this snapshot holds only the 'U' rows in overwrite mode, or
                // every existing row when appending. The inserts below never add to it, so the
                // duplicate checks see only what was in the table before the loop.
                da_gstr4cdnura.Fill(dtgstr4cdnura);

                // Distinct combinations of F1–F11 leave out the rate and amount columns F12–F17,
                // so each resulting row stands for one note however many rate lines it has. Three
                // sheet rows of one note at rates 5, 5 and 12 collapse to one row here.
                DataTable dtINvoice = dtB2BSales.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F8", "F9", "F10", "F11");
                double dblIGSTAmt = 0;
                double dblCGSTAMT = 0;
                double dblSGSTAmt = 0;
                double dblInvCessAmt = 0;
                foreach (DataRow dr in dtINvoice.Rows)
                {
                    // dblRate and dblTaxableVal are class fields; clearing them per note makes the
                    // first rate of each note always count as new.
                    dblRate = "";
                    dblInvCessAmt = 0;
                    dblTaxableVal = 0;
                    dblIGSTAmt = 0;
                    dblCGSTAMT = 0;
                    dblSGSTAmt = 0;
                    // Skips the sheet's label rows, where F9 reads "Document Type *" or F4 reads
                    // "nt_num", and any note with an empty F2.
                    if ((dr[8].ToString() != "Document Type *") && (dr[3].ToString() != "nt_num" && dr[1].ToString() != ""))
                    {
                        DataRow[] drinvoice;

                        string strSearch;
                        // Fetches every sheet row of this note. F1 and F8–F11 are wrapped in
                        // Isnull so a blank cell matches '', but F2–F7 are compared directly, so a
                        // note with a blank cell in one of those columns matches no rows and
                        // inserts nothing.
                        strSearch = "Isnull(F1,'')= '" + dr[0] + "' AND F2= '" + dr[1] + "' AND F3= '" + dr[2] + "' AND F4= '" + dr[3] + "' AND F5= '" + dr[4] + "' AND F6= '" + dr[5] + "' AND F7= '" + dr[6] + "' AND Isnull(F8,'')= '" + dr[7].ToString() + "' AND Isnull(F9,'')= '" + dr[8].ToString() + "' AND Isnull(F10,'')= '" + dr[9].ToString() + "' AND Isnull(F11,'')= '" + dr[10] + "'";
                        drinvoice = dtB2BSales.Select(strSearch);
                        // Clone copies only the schema, so the amount columns can still be retyped
                        // to double; a DataColumn refuses a type change once it holds data. With
                        // numeric columns, Compute sums numbers and the F12 filter compares
                        // numbers.
                        DataTable dtinvoice = dtB2BSales.Clone();

                        dtinvoice.Columns["F12"].DataType = typeof(double);
                        dtinvoice.Columns["F13"].DataType = typeof(double);
                        dtinvoice.Columns["F14"].DataType = typeof(double);
                        dtinvoice.Columns["F15"].DataType = typeof(double);
                        dtinvoice.Columns["F16"].DataType = typeof(double);
                        dtinvoice.Columns["F17"].DataType = typeof(double);
                        foreach (DataRow drInvoice in drinvoice)
                        {
                            dtinvoice.ImportRow(drInvoice);

                        }
                        foreach (DataRow drRow in drinvoice)
                        {
                            // A row is skipped only when its rate equals the last rate inserted
                            // for this note, because that rate's amounts were already summed into
                            // one insert. Rates 5, 5, 12 give two inserts: rate 5 with both rows
                            // summed, then rate 12.
                            if (dblRate != drRow[11].ToString())
                            {
                                // NoteNum (F4) is part of the note key, so if it already exists in
                                // the snapshot the whole note is skipped: dblRate never changes
                                // and every row of the note fails this test.
                                if (dtgstr4cdnura.Select("NoteNum = '" + drRow[3].ToString() + "'").Length == 0)
                                {
                                    dblRate = drRow[11].ToString();
                                    // Each amount is summed over this note's rows at the current
                                    // rate. A sum is DBNull only when every cell is blank, and
                                    // then the variable keeps its earlier value. An empty rate
                                    // yields the filter "F12=", which does not parse, throws, and
                                    // rolls back the whole import.
                                    if (!Convert.IsDBNull(dtinvoice.Compute("Sum(F13)", "F12=" + drRow[11] + "")))
                                    {
                                        dblTaxableVal = Convert.ToDouble(dtinvoice.Compute("Sum(F13)", "F12=" + drRow[11] + ""));
                                    }
                                    if (!Convert.IsDBNull(dtinvoice.Compute("Sum(F14)", "F12=" + drRow[11] + "")))
                                    {
                                        dblIGSTAmt = Convert.ToDouble(dtinvoice.Compute("Sum(F14)", "F12=" + drRow[11] + ""));
                                    }
                                    if (!Convert.IsDBNull(dtinvoice.Compute("Sum(F15)", "F12=" + drRow[11] + "")))
                                    {
                                        dblCGSTAMT = Convert.ToDouble(dtinvoice.Compute("Sum(F15)", "F12=" + drRow[11] + ""));
                                    }
                                    if (!Convert.IsDBNull(dtinvoice.Compute("Sum(F16)", "F12=" + drRow[11] + "")))
                                    {
                                        dblSGSTAmt = Convert.ToDouble(dtinvoice.Compute("Sum(F16)", "F12=" + drRow[11] + ""));
                                    }
                                    if (!Convert.IsDBNull(dtinvoice.Compute("Sum(F17)", "F12=" + drRow[11] + "")))
                                    {
                                        dblInvCessAmt = Convert.ToDouble(dtinvoice.Compute("Sum(F17)", "F12=" + drRow[11] + ""));
                                    }
                                    cmd = new MySqlCommand("Insert Into formgstr4cdnura (Gstr4Id,OriginalNoteNum,OriginalNoteDate,NoteNum,NoteDate,InvoiceNum,InvoiceDate,NoteType,NoteValue,TaxableValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,PreGSTRegime,InvoiceType,SupplyType) values (@Gstr4Id,@OriginalNoteNum,@OriginalNoteDate,@NoteNum,@NoteDate,@InvoiceNum,@InvoiceDate,@NoteType,@NoteValue,@TaxableValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@PreGSTRegime,@InvoiceType,@SupplyType)", cnGST);

                                    cmd.Parameters.AddWithValue("@Gstr4Id", Gstr4Id);

                                    string Notetype = "";

                                    // "Credit Note" maps to C and "Debit Note" to D; any other
                                    // text in F9, empty included, leaves NoteType empty.
                                    if (drRow[8].ToString() == "Credit Note")
                                    {
                                        Notetype = "C";
                                    }
                                    else if (drRow[8].ToString() == "Debit Note")
                                    {
                                        Notetype = "D";
                                    }
                                    else if (drRow[8].ToString() == "")
                                    {
                                        Notetype = "";
                                    }

                                    cmd.Parameters.AddWithValue("@NoteType", Notetype);
                                    cmd.Parameters.AddWithValue("@OriginalNoteNum", drRow[1]);
                                    // Date cells follow a three-way rule, repeated below for F5
                                    // and F7. Text containing '/' or '-' is parsed by
                                    // Convert.ToDateTime under the current culture. An empty cell
                                    // is passed through unchanged. Anything else is read as the
                                    // OLE Automation day number Excel stores for dates and
                                    // converted with FromOADate, and non-numeric text there
                                    // throws.
                                    if (drRow[2].ToString().Contains("/") || drRow[2].ToString().Contains("-"))
                                    {
                                        cmd.Parameters.AddWithValue("@OriginalNoteDate", Convert.ToDateTime(drRow[2]));
                                    }
                                    else if (string.IsNullOrEmpty(drRow[2].ToString()))
                                    {
                                        cmd.Parameters.AddWithValue("@OriginalNoteDate", drRow[2]);
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@OriginalNoteDate", DateTime.FromOADate(Convert.ToDouble(drRow[2].ToString())));
                                    }
                                    cmd.Parameters.AddWithValue("@NoteNum", drRow[3]);
                                    if (drRow[4].ToString().Contains("/") || drRow[4].ToString().Contains("-"))
                                    {
                                        cmd.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(drRow[4]));
                                    }
                                    else if (string.IsNullOrEmpty(drRow[4].ToString()))
                                    {
                                        cmd.Parameters.AddWithValue("@NoteDate", drRow[4]);
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(drRow[4].ToString())));
                                    }
                                    cmd.Parameters.AddWithValue("@InvoiceNum", drRow[5]);
                                    if (drRow[6].ToString().Contains("/") || drRow[6].ToString().Contains("-"))
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(drRow[6]));
                                    }
                                    else if (string.IsNullOrEmpty(drRow[6].ToString()))
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceDate", drRow[6]);
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(drRow[6].ToString())));
                                    }

                                    // An empty F11 is stored as 0; any other text must parse as a
                                    // number or the import fails.
                                    cmd.Parameters.AddWithValue("@NoteValue", Convert.ToDouble(string.IsNullOrEmpty(drRow[10].ToString()) ? 0 : drRow[10]));

                                    // F10 decides the tax split. For Intra State the summed sheet
                                    // tax amounts are ignored and both halves come from rate and
                                    // taxable value: rate 18 on 1000 gives 180, stored as 90 CGST
                                    // and 90 SGST with IGST 0.
                                    if (drRow[9].ToString() == "Intra State")
                                    {
                                        cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                        dblCGSTAMT = (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2;
                                        dblSGSTAmt = (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2;
                                        cmd.Parameters.AddWithValue("@CGSTAmt", dblCGSTAMT);
                                        cmd.Parameters.AddWithValue("@SGSTAmt", dblSGSTAmt);
                                        cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                                    }
                                    else if (drRow[9].ToString() == "Inter State")
                                    {
                                        // For inter-state supply, IGST is worked out as rate ×
                                        // taxable ÷ 100, so 18 on 1000 gives 180, and CGST and
                                        // SGST are stored as 0. For any other supply type text, the
                                        // summed sheet amounts are stored with an empty SupplyType.
                                        dblIGSTAmt = (Convert.ToDouble(dblRate) * dblTaxableVal) / 100;
                                        cmd.Parameters.AddWithValue("@IGSTAmt", dblIGSTAmt);
                                        cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@IGSTAmt", dblIGSTAmt);
                                        cmd.Parameters.AddWithValue("@CGSTAmt", dblCGSTAMT);
                                        cmd.Parameters.AddWithValue("@SGSTAmt", dblSGSTAmt);
                                        cmd.Parameters.AddWithValue("@SupplyType", "");
                                    }

                                    // F1 is stored as the invoice type text without mapping.
                                    cmd.Parameters.AddWithValue("@InvoiceType", drRow[0].ToString());

                                    // Any F8 text containing Y in either case marks the note as
                                    // pre-GST regime: "Yes" or "y" give Y, while "No" or a blank
                                    // cell give N.
                                    string preReg = drRow[7].ToString().ToUpper().Contains("Y") ? "Y" : "N";

                                    cmd.Parameters.AddWithValue("@PreGSTRegime", preReg);
                                    // Rate is stored as the F12 text kept in dblRate, the same
                                    // string used in the sum filters.
                                    cmd.Parameters.AddWithValue("@Rate", dblRate);
                                    cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                    cmd.Parameters.AddWithValue("@InvCessAmt", dblInvCessAmt);

                                    cmd.ExecuteNonQuery();
                                }
                            }
                        }
                    }

                }

                // Commit is reached only after every note has been handled; an exception on any
                // row skips it and goes to the rollback.
                tx.Commit();
            }
            catch (Exception ex)
            {
                // Errors from the rollback itself are swallowed, so the exception that is logged
                // is the one that stopped the import.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, this.prgBar);
                strError = "Error in Importing the excel file.";
            }

            return true;
        }

        /// <summary>
        /// Imports the 6(TXOS) sheet into formgstr4taxoutsupply, copying rate, turnover, CGST and
        /// SGST from F2–F5 as raw cell values with no summing. A rate already present before the
        /// import is skipped, but two sheet rows with the same new rate are both inserted because
        /// the snapshot is not updated. The method returns true even when it fails.
        /// </summary>
        public bool ImpGSTR46TXOS()
        {
            MySqlTransaction tx = null;
            try
            {
                // Rows with an empty rate in F2 are dropped while reading.
                da = new OleDbDataAdapter("select * from [6(TXOS)$] Where[F2] IS NOT NULL", con);

                da.TableMappings.Add("6(TXOS)$", "TestTable");

                dbset = new DataSet();
                da.Fill(dbset);

                DataTable dtB2BSales = dbset.Tables[0];

                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmd = new MySqlCommand();

                cmd = new MySqlCommand("Select Gstr4Id from formgstr4 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by Gstr4Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);

                object Gstr4Id = cmd.ExecuteScalar();

                if (Gstr4Id == null)
                {
                    cmd = new MySqlCommand("Insert Into formgstr4 (ClientId,GSTIN,FilingPeriod,ViewMode,GrossTurnOver,CurrentGrossTurnOver) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode,@GrossTurnOver,@CurrentGrossTurnOver);Select LAST_INSERT_ID()", cnGST);
                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);

                    Gstr4Id = cmd.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // Overwrite mode keeps only rows flagged 'U'; the IS NULL test also removes
                    // rows that carry no flag.
                    cmd = new MySqlCommand("Delete from formgstr4taxoutsupply  where Gstr4Id=" + Gstr4Id + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.ExecuteNonQuery();
                }
                string myB2B1SQLString = "Select * from formgstr4taxoutsupply  where Gstr4Id=" + Gstr4Id + "";

                cmd = new MySqlCommand(myB2B1SQLString, cnGST);
                MySqlDataAdapter da_gstr4b2bb4b2bb4 = new MySqlDataAdapter(myB2B1SQLString, cnGST);

                DataTable dtgstr4b2bb4b2bb4 = new DataTable("formgstr4taxoutsupply");

                // The snapshot is loaded after the delete, so in overwrite mode only the 'U' rows
                // can block a rate.
                da_gstr4b2bb4b2bb4.Fill(dtgstr4b2bb4b2bb4);

                foreach (DataRow dr in dtB2BSales.Rows)
                {
                    // Skips the label rows, where F2 reads "Rate of Tax *" or "rt", and rows whose
                    // turnover in F3 is empty.
                    if ((dr[1].ToString() != "Rate of Tax *") && (dr[2].ToString() != "" && dr[1].ToString() != "rt"))
                    {
                        // The rate goes into the filter unquoted and is compared as a number, so a
                        // rate cell that is not a plain number makes the expression invalid and
                        // fails the whole import.
                        if (dtgstr4b2bb4b2bb4.Select("Rate = " + dr[1] + "").Length == 0)
                        {
                            {
                                cmd = new MySqlCommand("Insert Into formgstr4taxoutsupply (Gstr4Id,Rate,Turnover,CGSTAmt,SGSTAmt) values (@Gstr4Id,@Rate,@Turnover,@CGSTAmt,@SGSTAmt)", cnGST);
                                cmd.Parameters.AddWithValue("@Gstr4Id", Gstr4Id);
                                // The cells are passed as they came from the sheet; any conversion
                                // to the column types happens in MySQL.
                                cmd.Parameters.AddWithValue("@Rate", dr[1]);
                                cmd.Parameters.AddWithValue("@Turnover", dr[2]);
                                cmd.Parameters.AddWithValue("@CGSTAmt", dr[3]);
                                cmd.Parameters.AddWithValue("@SGSTAmt", dr[4]);
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
                tx.Commit();
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }

                Logger.DBError(ex, this.prgBar);
                strError = "Error in Importing the excel file.";
            }

            return true;
        }

        /// <summary>
        /// Imports the 7(TXOSA) sheet into formgstr4taxoutsupplyamedment, one row per sheet row,
        /// with rate, turnover, CGST and SGST from F4–F7. It adds an original return period built
        /// from the quarter in F2 and the year text in F3. A rate already present before the import
        /// is skipped, and the method returns true even when it fails.
        /// </summary>
        public bool ImpGSTR47TXOSA()
        {

            MySqlTransaction tx = null;
            try
            {
                // Rows with an empty original rate in F4 are dropped while reading.
                da = new OleDbDataAdapter("select * from [7(TXOSA)$] Where[F4] IS NOT NULL", con);

                da.TableMappings.Add("7(TXOSA)$", "TestTable");

                dbset = new DataSet();
                da.Fill(dbset);

                DataTable dtB2BSales = dbset.Tables[0];

                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmd = new MySqlCommand();

                // Every branch of the quarter test below sets both values, so nothing carries over
                // from one row to the next.
                string orgTaxPeriod = "";
                string orgFilingPeriod = "";

                cmd = new MySqlCommand("Select Gstr4Id from formgstr4 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by Gstr4Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);

                object Gstr4Id = cmd.ExecuteScalar();

                if (Gstr4Id == null)
                {
                    cmd = new MySqlCommand("Insert Into formgstr4 (ClientId,GSTIN,FilingPeriod,ViewMode,GrossTurnOver,CurrentGrossTurnOver) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode,@GrossTurnOver,@CurrentGrossTurnOver);Select LAST_INSERT_ID()", cnGST);
                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);

                    Gstr4Id = cmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    cmd = new MySqlCommand("Delete from formgstr4taxoutsupplyamedment  where Gstr4Id=" + Gstr4Id + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.ExecuteNonQuery();
                }

                string myB2BSQLString = "Select * from formgstr4taxoutsupplyamedment  where Gstr4Id=" + Gstr4Id + "";

                cmd = new MySqlCommand(myB2BSQLString, cnGST);
                MySqlDataAdapter da_gstr4b2bb4b2ba4 = new MySqlDataAdapter(myB2BSQLString, cnGST);

                DataTable dtgstr4b2bb4b2ba4 = new DataTable("formgstr4taxoutsupplyamedment");

                da_gstr4b2bb4b2ba4.Fill(dtgstr4b2bb4b2ba4);

                {
                    {
                        foreach (DataRow dr in dtB2BSales.Rows)
                        {
                            // Skips the label rows, where F4 reads "Original Rate of Tax *" or
                            // "rt", and rows with no quarter in F2.
                            if ((dr[3].ToString() != "Original Rate of Tax *") && (dr[1].ToString() != "" && dr[3].ToString() != "rt"))
                            {

                                // Same unquoted numeric comparison of the rate as in
                                // ImpGSTR46TXOS, checked only against rows present before the
                                // loop.
                                if (dtgstr4b2bb4b2ba4.Select("Rate = " + dr[3] + "").Length == 0)
                                {

                                    cmd = new MySqlCommand("Insert Into formgstr4taxoutsupplyamedment (Gstr4Id,OriginalReturnPeriod,Rate,Turnover,CGSTAmt,SGSTAmt) values (@Gstr4Id,@OriginalReturnPeriod,@Rate,@Turnover,@CGSTAmt,@SGSTAmt)", cnGST);
                                    cmd.Parameters.AddWithValue("@Gstr4Id", Gstr4Id);

                                    // For F3 written as YYYY-YY, the first three quarters give
                                    // their closing month ("06", "09", "12") followed by the first
                                    // four characters. Jan-Mar gives "03" followed by "20" and the
                                    // two characters after the dash, because that quarter falls in
                                    // the second year. Contains is case-sensitive, so "Apr-Jun"
                                    // matches no branch and stores an empty period. An F3 too
                                    // short for its Substring throws and fails the import.
                                    if (dr[1].ToString().Trim().Contains("Apr-jun"))
                                    {
                                        orgFilingPeriod = "06";
                                        orgTaxPeriod = dr[2].ToString().Trim().Substring(0, 4);
                                    }
                                    else if (dr[1].ToString().Trim().Contains("July-Sep"))
                                    {
                                        orgFilingPeriod = "09";
                                        orgTaxPeriod = dr[2].ToString().Trim().Substring(0, 4);
                                    }
                                    else if (dr[1].ToString().Trim().Contains("Oct-Dec"))
                                    {
                                        orgFilingPeriod = "12";
                                        orgTaxPeriod = dr[2].ToString().Trim().Substring(0, 4);
                                    }
                                    else if (dr[1].ToString().Trim().Contains("Jan-Mar"))
                                    {
                                        orgFilingPeriod = "03";
                                        orgTaxPeriod = "20" + dr[2].ToString().Trim().Substring(5, 2);
                                    }
                                    else
                                    {
                                        orgFilingPeriod = "";
                                        orgTaxPeriod = "";
                                    }
                                    // Month first, then year, for example "06" followed by the
                                    // four-digit year; the value is empty when the quarter is not
                                    // recognised.
                                    cmd.Parameters.AddWithValue("@OriginalReturnPeriod", orgFilingPeriod + orgTaxPeriod);
                                    cmd.Parameters.AddWithValue("@Rate", dr[3]);
                                    cmd.Parameters.AddWithValue("@Turnover", dr[4]);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", dr[5]);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", dr[6]);
                                    cmd.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                }
                tx.Commit();
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }

                Logger.DBError(ex, this.prgBar);
                strError = "Error in Importing the excel file.";
            }

            return true;
        }
        /// <summary>
        /// Imports the 8A(AT) sheet. Rows are grouped by place of supply (F1) and supply type (F2),
        /// and each group gives one formgstr4advtaxpaid row per distinct rate in F3, with F4–F8
        /// summed. Unlike the CDNURA import, the tax amounts are stored as summed from the sheet,
        /// with no recomputation from the rate. The method returns true even when it fails.
        /// </summary>
        public bool ImpGSTR48AAT()
        {

            MySqlTransaction tx = null;
            try
            {
                // Uses its own adapter and dataset rather than the shared da and dbset; ordering
                // by F3 puts rows of equal rate next to each other.
                OleDbDataAdapter daAdvTax = new OleDbDataAdapter("select * from [8A(AT)$] Where [F1] IS NOT NULL order by [F3]", con);

                daAdvTax.TableMappings.Add("8A(AT)$", "TestTable");

                DataSet dsAdvTax = new DataSet();
                daAdvTax.Fill(dsAdvTax);

                DataTable dtB2BSales = dsAdvTax.Tables[0];
                // The workbook connection is closed once the sheet is in memory; the other three
                // methods leave con as they found it.
                con.Close();

                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmd = new MySqlCommand();

                cmd = new MySqlCommand("Select Gstr4Id from formgstr4 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by Gstr4Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);

                object Gstr4Id = cmd.ExecuteScalar();

                if (Gstr4Id == null)
                {
                    cmd = new MySqlCommand("Insert Into formgstr4 (ClientId,GSTIN,FilingPeriod,ViewMode,GrossTurnOver,CurrentGrossTurnOver) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode,@GrossTurnOver,@CurrentGrossTurnOver);Select LAST_INSERT_ID()", cnGST);
                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);

                    Gstr4Id = cmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    cmd = new MySqlCommand("Delete from formgstr4advtaxpaid where Gstr4Id=" + Gstr4Id + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.ExecuteNonQuery();
                }

                string myB2BSQLString = "Select * from formgstr4advtaxpaid  where Gstr4Id=" + Gstr4Id + "";

                cmd = new MySqlCommand(myB2BSQLString, cnGST);
                MySqlDataAdapter da_gstr4b2bb4b2bb4 = new MySqlDataAdapter(myB2BSQLString, cnGST);

                DataTable dtgstr4b2bb4b2bb4 = new DataTable("formgstr4advtaxpaid");

                da_gstr4b2bb4b2bb4.Fill(dtgstr4b2bb4b2bb4);

                // One row per distinct F1/F2 pair. Three sheet rows with the same place and supply
                // type at rates 5, 5 and 18 form one group and give two inserts, rate 5 with its
                // two rows summed.
                DataTable dtINvoice = dtB2BSales.DefaultView.ToTable(true, "F1", "F2");
                string dblRateVal = "";
                // These amounts and the class field dblTaxableVal, which here carries the advance
                // received, are cleared per group below.
                double dblCessAmt = 0;
                double dblSGSTAMT = 0;
                double dblCGSTAmt = 0;
                double dblIGSTAmt = 0;

                foreach (DataRow dr in dtINvoice.Rows)
                {
                    dblCessAmt = 0;
                    dblTaxableVal = 0;
                    dblIGSTAmt = 0;
                    dblCGSTAmt = 0;
                    dblSGSTAMT = 0;
                    dblRateVal = "";

                    // Skips the label rows, where F1 reads "Place of supply *" or "pos", and rows
                    // with an empty supply type in F2.
                    if ((dr[0].ToString() != "Place of supply *" && dr[0].ToString() != "pos") && (dr[1].ToString() != ""))
                    {
                        DataRow[] drInvoice;

                        string strSearch;
                        // Both keys are non-empty at this point, so plain equality finds every row
                        // of the group.
                        strSearch = "F1= '" + dr[0] + "'  AND F2= '" + dr[1] + "'";
                        drInvoice = dtB2BSales.Select(strSearch);
                        // Schema-only clone, so F3–F8 can be retyped to double before rows are
                        // imported. Compute then sums numbers, and the F3 filter compares the rate
                        // as a number.
                        DataTable dtInvoice = dtB2BSales.Clone();

                        dtInvoice.Columns["F3"].DataType = typeof(double);
                        dtInvoice.Columns["F4"].DataType = typeof(double);
                        dtInvoice.Columns["F5"].DataType = typeof(double);
                        dtInvoice.Columns["F6"].DataType = typeof(double);
                        dtInvoice.Columns["F7"].DataType = typeof(double);
                        dtInvoice.Columns["F8"].DataType = typeof(double);
                        foreach (DataRow drInvoice1 in drInvoice)
                        {
                            dtInvoice.ImportRow(drInvoice1);

                        }
                        foreach (DataRow drRow in drInvoice)
                        {
                            // dblRateVal is reset for each group. A row is skipped when its rate
                            // equals the last rate handled in the same group.
                            if (dblRateVal != drRow[2].ToString())
                            {
                                // The POS key is the first two characters of F1 after left-padding
                                // it to two with '0': "9" gives "09" and "27-Name" gives "27". If
                                // the snapshot already holds that POS with this rate, the rate is
                                // skipped and dblRateVal stays unchanged.
                                if (dtgstr4b2bb4b2bb4.Select("POS = " + drRow[0].ToString().PadLeft(2, '0').Substring(0, 2) + " AND Rate= " + drRow[2] + "").Length == 0)
                                {
                                    dblRateVal = drRow[2].ToString();
                                    // Sums run over this group's rows at the current rate. A
                                    // DBNull sum, where every cell is blank, keeps the earlier
                                    // value, and an empty rate gives an unparsable filter that
                                    // throws.
                                    if (!Convert.IsDBNull(dtInvoice.Compute("Sum(F4)", "F3=" + drRow[2] + "")))
                                    {
                                        dblTaxableVal = Convert.ToDouble(dtInvoice.Compute("Sum(F4)", "F3=" + drRow[2] + ""));
                                    }
                                    if (!Convert.IsDBNull(dtInvoice.Compute("Sum(F5)", "F3=" + drRow[2] + "")))
                                    {
                                        dblIGSTAmt = Convert.ToDouble(dtInvoice.Compute("Sum(F5)", "F3=" + drRow[2] + ""));
                                    }
                                    if (!Convert.IsDBNull(dtInvoice.Compute("Sum(F6)", "F3=" + drRow[2] + "")))
                                    {
                                        dblCGSTAmt = Convert.ToDouble(dtInvoice.Compute("Sum(F6)", "F3=" + drRow[2] + ""));
                                    }
                                    if (!Convert.IsDBNull(dtInvoice.Compute("Sum(F7)", "F3=" + drRow[2] + "")))
                                    {
                                        dblSGSTAMT = Convert.ToDouble(dtInvoice.Compute("Sum(F7)", "F3=" + drRow[2] + ""));
                                    }
                                    if (!Convert.IsDBNull(dtInvoice.Compute("Sum(F8)", "F3=" + drRow[2] + "")))
                                    {
                                        dblCessAmt = Convert.ToDouble(dtInvoice.Compute("Sum(F8)", "F3=" + drRow[2] + ""));
                                    }
                                    cmd = new MySqlCommand("Insert Into formgstr4advtaxpaid (Gstr4Id,POS,Rate,SupplyType,AdvanceReceivedAmt,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) values (@Gstr4Id,@POS,@Rate,@SupplyType,@AdvanceReceivedAmt,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt)", cnGST);
                                    cmd.Parameters.AddWithValue("@Gstr4Id", Gstr4Id);
                                    if (drRow[2].ToString() != "")
                                    {
                                        dblRateVal = drRow[2].ToString();
                                    }
                                    else
                                    {
                                        dblRateVal = "0";
                                    }
                                    // Stored with the same two-character derivation used in the
                                    // existence check above.
                                    cmd.Parameters.AddWithValue("@POS", drRow[0].ToString().PadLeft(2, '0').Substring(0, 2));
                                    // For a supply type other than these two, SupplyType is
                                    // stored empty.
                                    if (drRow[1].ToString() == "Inter State")
                                    {
                                        cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                                    }
                                    else if (drRow[1].ToString() == "Intra State")
                                    {
                                        cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@SupplyType", "");
                                    }
                                    cmd.Parameters.AddWithValue("@Rate", dblRateVal);
                                    // The F4 sum, held in dblTaxableVal, becomes the advance
                                    // received amount.
                                    cmd.Parameters.AddWithValue("@AdvanceReceivedAmt", dblTaxableVal);
                                    cmd.Parameters.AddWithValue("@IGSTAmt", dblIGSTAmt);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", dblCGSTAmt);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", dblSGSTAMT);
                                    cmd.Parameters.AddWithValue("@InvCessAmt", dblCessAmt);

                                    cmd.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                }
                // Commit is reached only when every group has been handled; any exception goes to
                // the rollback instead.
                tx.Commit();
            }

            catch (Exception ex)
            {

                // Rollback errors are swallowed so that the exception that stopped the import is
                // the one logged.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, this.prgBar);
                strError = "Error in Importing the excel file.";

            }
            return true;
        }
    }
}
