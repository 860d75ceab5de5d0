/*
 * Imports four GSTR1A sheets from an Excel workbook into MySQL: three HSN summary sheets and a
 * documents-issued sheet. Each method reads its sheet through the shared OleDb connection `con`
 * into `dbset`. It then finds or creates the FormGstr1 header row for `TPClientID` and
 * `filingPeriod`, and writes child rows keyed by that header's Gstr1Id inside one transaction on
 * `cnGST`. `AppendON` decides whether existing child rows are first deleted. Each method returns
 * true on commit. On any exception it returns false after logging and adding its sheet tag to
 * `strError`, so a caller can run several imports and report every failed sheet at once.
 */
using DockingAdapterMVVM;
using MySql.Data.MySqlClient;
using NLog;
using Syncfusion.XlsIO;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Forms;
using EvviTo.Controls;

namespace EvviTo
{
    public partial class ImpExTempViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// Reads the "hsn" sheet and groups its rows by HSN code (F1), unit (F3) and rate (F6). For
        /// each group it adds up the quantity, total, taxable, IGST, CGST, SGST and cess columns
        /// and inserts one row per group into formgstr1hsnsummary under the GSTR1A header for the
        /// current client and period.
        /// </summary>
        public bool ImpGSTR1AhsnWithRateFromMay2021()
        {
            MySqlTransaction tx = null;
            try
            {
                // The sheet columns are addressed as F1, F2 and so on. The filter keeps only rows
                // that have both an HSN code and a unit, and it drops any row whose F3 cell is
                // literally "UQC", which removes the sheet's own heading row.
                da = new OleDbDataAdapter("select * from [hsn$] Where ([F1] IS NOT NULL And [F3] IS NOT NULL AND [F3] <> 'UQC')", con);


                // A new adapter is built on every call, so this mapping is added only once per
                // adapter. The code then reads `dbset.Tables[0]` by position, so nothing depends
                // on the mapped table name.
                da.TableMappings.Add("hsn$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dt = dbset.Tables[0];

                // `cnGST` is opened here only when it is closed and is not closed again by this
                // method, so later imports reuse the same open connection.
                if (cnGST.State == System.Data.ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand com = new MySqlCommand();
                object result;
                int sNo = 0;
                double quantity = 0, totVal = 0, taxVal = 0, iAmt = 0, cAmt = 0, sAmt = 0, cess = 0;


                // When several saved GSTR1A headers exist for the client and period, the ascending
                // order makes ExecuteScalar return the lowest Gstr1Id. ExecuteScalar returns null
                // when none exists.
                com = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                com.Parameters.AddWithValue("@ClientId", TPClientID);
                com.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                result = com.ExecuteScalar();

                // When no header exists, one is inserted with zero turnover and empty version,
                // hash and mode fields. The trailing LAST_INSERT_ID() in the same batch makes
                // ExecuteScalar return the new id, so `result` is the foreign key on both paths.
                // This insert runs before BeginTransaction, so a later rollback leaves the new
                // header in place.
                if (result == null)
                {
                    com = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    com.Parameters.AddWithValue("@ClientId", TPClientID);
                    com.Parameters.AddWithValue("@GSTIN", gstin);
                    com.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    com.Parameters.AddWithValue("@GrossTurnOver", 0);
                    com.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    com.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    com.Parameters.AddWithValue("@AppVersion", "");
                    com.Parameters.AddWithValue("@HashCode", "");
                    com.Parameters.AddWithValue("@AppMode", "");
                    com.Parameters.AddWithValue("@FormName", "GSTR1A");
                    result = com.ExecuteScalar();
                }



                // The transaction covers the delete and every summary insert, so a failure partway
                // through the sheet leaves the previous summary rows for this header unchanged.
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // The IS NULL branch is needed because in SQL `NULL <> 'U'` is not true.
                    // Without it, rows with no upload flag would survive the delete. Rows flagged
                    // 'U' are kept in every case.
                    com = new MySqlCommand("Delete from formgstr1hsnsummary  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    com.Parameters.AddWithValue("@Gstr1Id", result);
                    com.ExecuteNonQuery();
                }


                string strsql = "Select * from formgstr1hsnsummary  where Gstr1Id=@Gstr1Id";


                com = new MySqlCommand(strsql, cnGST);
                MySqlDataAdapter daMySQL = new MySqlDataAdapter(strsql, cnGST);
                daMySQL.SelectCommand.Parameters.AddWithValue("@Gstr1Id", result);
                System.Data.DataTable dtMySQL = new System.Data.DataTable("formgstr1hsnsummary");
                // The fill runs after the delete. When `AppendON` is false, `dtMySQL` therefore
                // holds only the surviving 'U' rows. When it is true, it holds all existing rows,
                // so the skip check below prevents duplicate groups when the same sheet is
                // appended twice.
                daMySQL.Fill(dtMySQL);

                // HSN codes are trimmed in place before grouping, so "1234 " and "1234" land in
                // one group and match stored codes exactly.
                foreach (DataRow dr in dt.Rows)
                {
                    dr[0] = dr[0].ToString().Trim();
                }

                // ToTable(true, ...) yields one row per distinct (F1, F3, F6) combination. For
                // example, three sheet rows (A, U1, 5), (A, U1, 5) and (A, U1, 12) give two
                // groups. Within each group row, index 0 is F1, index 1 is F3 and index 2 is F6.
                foreach (System.Data.DataRow dataRow in dt.DefaultView.ToTable(true, new string[] { "F1", "F3", "F6" }).Rows)
                {
                    quantity = 0;
                    totVal = 0;
                    taxVal = 0;
                    iAmt = 0;
                    cAmt = 0;
                    sAmt = 0;
                    cess = 0;
                    // The serial number is incremented before the skip check, so a skipped group
                    // still uses a number. If the second of three groups already exists in the
                    // table, the inserted rows get SNo 1 and 3.
                    sNo++;
                    // A group is skipped if a stored row has the same HSN code, unit and rate.
                    if (dtMySQL.Select("HsnSac = '" + dataRow[0].ToString().Replace("'", "''") + "' AND UnitOfMeasure = '" + dataRow[1].ToString().Split('-')[0].Replace("'", "''") + "' AND Isnull(Rate,0) = " + Convert.ToDouble(string.IsNullOrEmpty(dataRow[2].ToString()) ? 0 : dataRow[2]).ToString(System.Globalization.CultureInfo.InvariantCulture)).Length != 0)
                    { continue; }
                    // This gathers every sheet row of the current group. Isnull(...,'') turns
                    // missing cells into empty strings, so a group whose rate cell is empty still
                    // matches its own rows. Each quote is doubled so that a value containing an
                    // apostrophe keeps the filter expression valid.
                    foreach (System.Data.DataRow db in dt.Select("Isnull(F1,'')= '" + dataRow[0].ToString().Replace("'", "''") + "' AND Isnull(F6,'')= '" + dataRow[2].ToString().Replace("'", "''") + "' AND Isnull(F3,'')= '" + dataRow[1].ToString().Replace("'", "''") + "'"))
                    {
                        // An empty cell counts as 0 instead of failing conversion. For example, F4
                        // values 2, empty and 3 give a quantity of 5.
                        quantity = quantity + Convert.ToDouble((string.IsNullOrEmpty(db["F4"].ToString()) ? 0 : db["F4"]));
                        totVal = totVal + Convert.ToDouble((string.IsNullOrEmpty(db["F5"].ToString()) ? 0 : db["F5"]));
                        taxVal = taxVal + Convert.ToDouble((string.IsNullOrEmpty(db["F7"].ToString()) ? 0 : db["F7"]));
                        iAmt = iAmt + Convert.ToDouble((string.IsNullOrEmpty(db["F8"].ToString()) ? 0 : db["F8"]));
                        cAmt = cAmt + Convert.ToDouble((string.IsNullOrEmpty(db["F9"].ToString()) ? 0 : db["F9"]));
                        sAmt = sAmt + Convert.ToDouble((string.IsNullOrEmpty(db["F10"].ToString()) ? 0 : db["F10"]));
                        cess = cess + Convert.ToDouble((string.IsNullOrEmpty(db["F11"].ToString()) ? 0 : db["F11"]));
                    }

                    // One summary row is written per group, with an empty description. The stored
                    // unit and rate use the same transformations as the skip check above, so a row
                    // inserted now would be matched on a later append.
                    com = new MySqlCommand("Insert Into formgstr1hsnsummary (Gstr1Id,SNo,HsnSac,Description,UnitOfMeasure,Quantity,TotalValue,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,Rate) values (@Gstr1Id,@SNo,@HsnSac,@Description,@UnitOfMeasure,@Quantity,@TotalValue,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@Rate)", cnGST);
                    com.Parameters.AddWithValue("@Gstr1Id", result);
                    com.Parameters.AddWithValue("@HsnSac", dataRow[0]);
                    com.Parameters.AddWithValue("@SNo", sNo);
                    com.Parameters.AddWithValue("@Description", "");
                    // Only the text before the first '-' is stored. "ABC-XYZ" becomes "ABC", and a
                    // value with no '-' is stored whole.
                    com.Parameters.AddWithValue("@UnitOfMeasure", dataRow[1].ToString().Split('-')[0]);
                    com.Parameters.AddWithValue("@Quantity", quantity);
                    com.Parameters.AddWithValue("@TotalValue", totVal);
                    com.Parameters.AddWithValue("@TaxableValue", taxVal);
                    com.Parameters.AddWithValue("@IGSTAmt", iAmt);
                    com.Parameters.AddWithValue("@CGSTAmt", cAmt);
                    com.Parameters.AddWithValue("@SGSTAmt", sAmt);
                    com.Parameters.AddWithValue("@InvCessAmt", cess);
                    // An empty rate cell is stored as 0. The skip check compares against
                    // Isnull(Rate,0) so that this case still matches.
                    com.Parameters.AddWithValue("@Rate", Convert.ToDouble(string.IsNullOrEmpty(dataRow[2].ToString()) ? 0 : dataRow[2]));
                    com.ExecuteNonQuery();


                }
                // Commit happens only after every group has been inserted, and only then does the
                // method report success.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // The rollback has its own try so that an error while rolling back cannot replace
                // the original exception, which is still logged below.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // A failure logs the error and appends this sheet's tag to the comma-separated
                // error list. The delete and the rows inserted before the exception are rolled
                // back.
                Logger.DBError(ex, prgBar);
                strError = strError + "HSN" + ",";
                return false;
            }
        }
        /// <summary>
        /// Follows the same steps as the "hsn" import, but reads the "hsn(b2b)" sheet and writes
        /// formgstr1hsnb2bsummary. A failure is reported with the tag "HSN(B2B)".
        /// </summary>
        public bool ImpGSTR1Ahsnb2b()
        {
            MySqlTransaction tx = null;
            try
            {
                // As in the "hsn" import, this keeps rows with an HSN code and a unit and drops
                // the heading row whose F3 cell reads "UQC".
                da = new OleDbDataAdapter("select * from [hsn(b2b)$] Where ([F1] IS NOT NULL And [F3] IS NOT NULL AND [F3] <> 'UQC')", con);


                da.TableMappings.Add("hsn(b2b)$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dt = dbset.Tables[0];

                if (cnGST.State == System.Data.ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand com = new MySqlCommand();
                object result;
                int sNo = 0;
                double quantity = 0, totVal = 0, taxVal = 0, iAmt = 0, cAmt = 0, sAmt = 0, cess = 0;


                com = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                com.Parameters.AddWithValue("@ClientId", TPClientID);
                com.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                // Takes the lowest saved GSTR1A Gstr1Id for this client and period, or null when
                // there is none.
                result = com.ExecuteScalar();

                // This shares the same header lookup as the other imports in this file. Whichever
                // import runs first for a new period creates the header, and the others then find
                // it.
                if (result == null)
                {
                    com = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    com.Parameters.AddWithValue("@ClientId", TPClientID);
                    com.Parameters.AddWithValue("@GSTIN", gstin);
                    com.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    com.Parameters.AddWithValue("@GrossTurnOver", 0);
                    com.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    com.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    com.Parameters.AddWithValue("@AppVersion", "");
                    com.Parameters.AddWithValue("@HashCode", "");
                    com.Parameters.AddWithValue("@AppMode", "");
                    com.Parameters.AddWithValue("@FormName", "GSTR1A");
                    result = com.ExecuteScalar();
                }



                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // Deletes only rows that are not flagged 'U' (NULL flags included) and only
                    // when not appending. The transaction started just above lets a later failure
                    // undo the delete.
                    com = new MySqlCommand("Delete from formgstr1hsnb2bsummary  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    com.Parameters.AddWithValue("@Gstr1Id", result);
                    com.ExecuteNonQuery();
                }

                string strsql = "Select * from formgstr1hsnb2bsummary  where Gstr1Id=@Gstr1Id";


                com = new MySqlCommand(strsql, cnGST);
                MySqlDataAdapter daMySQL = new MySqlDataAdapter(strsql, cnGST);
                daMySQL.SelectCommand.Parameters.AddWithValue("@Gstr1Id", result);
                System.Data.DataTable dtMySQL = new System.Data.DataTable("formgstr1hsnb2bsummary");
                // Loaded after the delete, this table is the set of stored B2B groups. The loop
                // below uses it to skip groups that already exist.
                daMySQL.Fill(dtMySQL);

                foreach (DataRow dr in dt.Rows)
                {
                    // Trimming F1 before the distinct step merges codes that differ only by
                    // surrounding spaces.
                    dr[0] = dr[0].ToString().Trim();
                }

                // One iteration runs per distinct HSN code, unit and rate. Sums are reset at the
                // top of each pass so values do not carry over between groups.
                foreach (System.Data.DataRow dataRow in dt.DefaultView.ToTable(true, new string[] { "F1", "F3", "F6" }).Rows)
                {
                    quantity = 0;
                    totVal = 0;
                    taxVal = 0;
                    iAmt = 0;
                    cAmt = 0;
                    sAmt = 0;
                    cess = 0;
                    // As in the "hsn" import, SNo advances even for groups skipped just below.
                    sNo++;
                    // A group is skipped if a stored row has the same HSN code, unit and rate.
                    if (dtMySQL.Select("HsnSac = '" + dataRow[0].ToString().Replace("'", "''") + "' AND UnitOfMeasure = '" + dataRow[1].ToString().Split('-')[0].Replace("'", "''") + "' AND Isnull(Rate,0) = " + Convert.ToDouble(string.IsNullOrEmpty(dataRow[2].ToString()) ? 0 : dataRow[2]).ToString(System.Globalization.CultureInfo.InvariantCulture)).Length != 0)
                    { continue; }
                    // This selects the sheet rows of this group, with empty cells treated as empty
                    // strings and apostrophes escaped.
                    foreach (System.Data.DataRow db in dt.Select("Isnull(F1,'')= '" + dataRow[0].ToString().Replace("'", "''") + "' AND Isnull(F6,'')= '" + dataRow[2].ToString().Replace("'", "''") + "' AND Isnull(F3,'')= '" + dataRow[1].ToString().Replace("'", "''") + "'"))
                    {
                        // Each amount column is summed with empty cells as 0. Two rows with F5 of
                        // 100 and 250.5 give a TotalValue of 350.5.
                        quantity = quantity + Convert.ToDouble((string.IsNullOrEmpty(db["F4"].ToString()) ? 0 : db["F4"]));
                        totVal = totVal + Convert.ToDouble((string.IsNullOrEmpty(db["F5"].ToString()) ? 0 : db["F5"]));
                        taxVal = taxVal + Convert.ToDouble((string.IsNullOrEmpty(db["F7"].ToString()) ? 0 : db["F7"]));
                        iAmt = iAmt + Convert.ToDouble((string.IsNullOrEmpty(db["F8"].ToString()) ? 0 : db["F8"]));
                        cAmt = cAmt + Convert.ToDouble((string.IsNullOrEmpty(db["F9"].ToString()) ? 0 : db["F9"]));
                        sAmt = sAmt + Convert.ToDouble((string.IsNullOrEmpty(db["F10"].ToString()) ? 0 : db["F10"]));
                        cess = cess + Convert.ToDouble((string.IsNullOrEmpty(db["F11"].ToString()) ? 0 : db["F11"]));
                    }

                    // One row is inserted per new group. The unit is cut at the first '-' and an
                    // empty rate becomes 0, the same values the skip check compares against.
                    com = new MySqlCommand("Insert Into formgstr1hsnb2bsummary (Gstr1Id,SNo,HsnSac,Description,UnitOfMeasure,Quantity,TotalValue,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,Rate) values (@Gstr1Id,@SNo,@HsnSac,@Description,@UnitOfMeasure,@Quantity,@TotalValue,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@Rate)", cnGST);
                    com.Parameters.AddWithValue("@Gstr1Id", result);
                    com.Parameters.AddWithValue("@HsnSac", dataRow[0]);
                    com.Parameters.AddWithValue("@SNo", sNo);
                    com.Parameters.AddWithValue("@Description", "");
                    com.Parameters.AddWithValue("@UnitOfMeasure", dataRow[1].ToString().Split('-')[0]);
                    com.Parameters.AddWithValue("@Quantity", quantity);
                    com.Parameters.AddWithValue("@TotalValue", totVal);
                    com.Parameters.AddWithValue("@TaxableValue", taxVal);
                    com.Parameters.AddWithValue("@IGSTAmt", iAmt);
                    com.Parameters.AddWithValue("@CGSTAmt", cAmt);
                    com.Parameters.AddWithValue("@SGSTAmt", sAmt);
                    com.Parameters.AddWithValue("@InvCessAmt", cess);
                    com.Parameters.AddWithValue("@Rate", Convert.ToDouble(string.IsNullOrEmpty(dataRow[2].ToString()) ? 0 : dataRow[2]));
                    com.ExecuteNonQuery();


                }
                // The delete and all inserts become visible together here.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rolls back the delete and any inserted rows, logs the error and records
                // "HSN(B2B)" in the error list.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = strError + "HSN(B2B)" + ",";
                return false;
            }
        }
        /// <summary>
        /// Follows the same steps as the "hsn" import, but reads the "hsn(b2c)" sheet and writes
        /// formgstr1hsnb2csummary. A failure adds the tag "HSN(B2C)" to `strError`.
        /// </summary>
        public bool ImpGSTR1Ahsnb2c()
        {
            MySqlTransaction tx = null;
            try
            {
                // Uses the same row filter as the other HSN sheets: code and unit present, and the
                // "UQC" heading row excluded.
                da = new OleDbDataAdapter("select * from [hsn(b2c)$] Where ([F1] IS NOT NULL And [F3] IS NOT NULL AND [F3] <> 'UQC')", con);


                da.TableMappings.Add("hsn(b2c)$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dt = dbset.Tables[0];

                if (cnGST.State == System.Data.ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand com = new MySqlCommand();
                object result;
                int sNo = 0;
                double quantity = 0, totVal = 0, taxVal = 0, iAmt = 0, cAmt = 0, sAmt = 0, cess = 0;


                com = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                com.Parameters.AddWithValue("@ClientId", TPClientID);
                com.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                result = com.ExecuteScalar();

                // A missing header is created outside the transaction, and its id comes back
                // through LAST_INSERT_ID().
                if (result == null)
                {
                    com = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    com.Parameters.AddWithValue("@ClientId", TPClientID);
                    com.Parameters.AddWithValue("@GSTIN", gstin);
                    com.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    com.Parameters.AddWithValue("@GrossTurnOver", 0);
                    com.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    com.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    com.Parameters.AddWithValue("@AppVersion", "");
                    com.Parameters.AddWithValue("@HashCode", "");
                    com.Parameters.AddWithValue("@AppMode", "");
                    com.Parameters.AddWithValue("@FormName", "GSTR1A");
                    result = com.ExecuteScalar();
                }



                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // Runs only when not appending. It removes the B2C summary rows for this
                    // header except those flagged 'U', and treats a NULL flag as not flagged.
                    com = new MySqlCommand("Delete from formgstr1hsnb2csummary  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    com.Parameters.AddWithValue("@Gstr1Id", result);
                    com.ExecuteNonQuery();
                }

                string strsql = "Select * from formgstr1hsnb2csummary  where Gstr1Id=@Gstr1Id";


                com = new MySqlCommand(strsql, cnGST);
                MySqlDataAdapter daMySQL = new MySqlDataAdapter(strsql, cnGST);
                daMySQL.SelectCommand.Parameters.AddWithValue("@Gstr1Id", result);
                System.Data.DataTable dtMySQL = new System.Data.DataTable("formgstr1hsnb2bsummary");
                // Holds the B2C rows left after the delete. The skip check below matches against
                // them by HSN code, unit and rate, with a NULL rate read as 0.
                daMySQL.Fill(dtMySQL);

                foreach (DataRow dr in dt.Rows)
                {
                    dr[0] = dr[0].ToString().Trim();
                }

                // Grouping is by the trimmed HSN code, the raw unit cell and the rate cell. Two
                // units that differ only after the '-' form separate groups here, yet both would
                // be stored under the same unit.
                foreach (System.Data.DataRow dataRow in dt.DefaultView.ToTable(true, new string[] { "F1", "F3", "F6" }).Rows)
                {
                    quantity = 0;
                    totVal = 0;
                    taxVal = 0;
                    iAmt = 0;
                    cAmt = 0;
                    sAmt = 0;
                    cess = 0;
                    sNo++;
                    // A group is skipped if a stored row has the same HSN code, unit and rate.
                    if (dtMySQL.Select("HsnSac = '" + dataRow[0].ToString().Replace("'", "''") + "' AND UnitOfMeasure = '" + dataRow[1].ToString().Split('-')[0].Replace("'", "''") + "' AND Isnull(Rate,0) = " + Convert.ToDouble(string.IsNullOrEmpty(dataRow[2].ToString()) ? 0 : dataRow[2]).ToString(System.Globalization.CultureInfo.InvariantCulture)).Length != 0)
                    { continue; }
                    foreach (System.Data.DataRow db in dt.Select("Isnull(F1,'')= '" + dataRow[0].ToString().Replace("'", "''") + "' AND Isnull(F6,'')= '" + dataRow[2].ToString().Replace("'", "''") + "' AND Isnull(F3,'')= '" + dataRow[1].ToString().Replace("'", "''") + "'"))
                    {
                        // The seven accumulators start at 0 for each group and each adds its
                        // column with empty cells as 0.
                        quantity = quantity + Convert.ToDouble((string.IsNullOrEmpty(db["F4"].ToString()) ? 0 : db["F4"]));
                        totVal = totVal + Convert.ToDouble((string.IsNullOrEmpty(db["F5"].ToString()) ? 0 : db["F5"]));
                        taxVal = taxVal + Convert.ToDouble((string.IsNullOrEmpty(db["F7"].ToString()) ? 0 : db["F7"]));
                        iAmt = iAmt + Convert.ToDouble((string.IsNullOrEmpty(db["F8"].ToString()) ? 0 : db["F8"]));
                        cAmt = cAmt + Convert.ToDouble((string.IsNullOrEmpty(db["F9"].ToString()) ? 0 : db["F9"]));
                        sAmt = sAmt + Convert.ToDouble((string.IsNullOrEmpty(db["F10"].ToString()) ? 0 : db["F10"]));
                        cess = cess + Convert.ToDouble((string.IsNullOrEmpty(db["F11"].ToString()) ? 0 : db["F11"]));
                    }

                    // Writes the group's totals with the running serial number and an empty
                    // description.
                    com = new MySqlCommand("Insert Into formgstr1hsnb2csummary (Gstr1Id,SNo,HsnSac,Description,UnitOfMeasure,Quantity,TotalValue,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,Rate) values (@Gstr1Id,@SNo,@HsnSac,@Description,@UnitOfMeasure,@Quantity,@TotalValue,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@Rate)", cnGST);
                    com.Parameters.AddWithValue("@Gstr1Id", result);
                    com.Parameters.AddWithValue("@HsnSac", dataRow[0]);
                    com.Parameters.AddWithValue("@SNo", sNo);
                    com.Parameters.AddWithValue("@Description", "");
                    com.Parameters.AddWithValue("@UnitOfMeasure", dataRow[1].ToString().Split('-')[0]);
                    com.Parameters.AddWithValue("@Quantity", quantity);
                    com.Parameters.AddWithValue("@TotalValue", totVal);
                    com.Parameters.AddWithValue("@TaxableValue", taxVal);
                    com.Parameters.AddWithValue("@IGSTAmt", iAmt);
                    com.Parameters.AddWithValue("@CGSTAmt", cAmt);
                    com.Parameters.AddWithValue("@SGSTAmt", sAmt);
                    com.Parameters.AddWithValue("@InvCessAmt", cess);
                    com.Parameters.AddWithValue("@Rate", Convert.ToDouble(string.IsNullOrEmpty(dataRow[2].ToString()) ? 0 : dataRow[2]));
                    com.ExecuteNonQuery();


                }
                // Committing here makes the B2C import all-or-nothing for this header.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // The "HSN(B2C)" tag lets the caller tell this failure apart from the other HSN
                // sheets.
                strError = strError + "HSN(B2C)" + ",";
                return false;
            }
        }
        /// <summary>
        /// Reads the "docs" sheet and inserts one formgstr1docissued row per data row. Each row
        /// gets a numeric document code taken from its name in F1, a serial number counting
        /// repeated names, the from and to numbers, and total, cancelled and net counts.
        /// </summary>
        public bool ImpGSTR1Adocs()
        {
            MySqlTransaction tx = null;
            try
            {
                // Rows are sorted by F1 so that rows with the same document name sit next to each
                // other. The serial numbering below relies on this.
                da = new OleDbDataAdapter("select * from [docs$] Where [F1] IS NOT NULL order by [F1]", con);


                da.TableMappings.Add("docs$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dt = dbset.Tables[0];

                if (cnGST.State == System.Data.ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand com = new MySqlCommand();
                object result;
                // These two values carry state from row to row: the previous row's trimmed
                // document name and the serial number within the current run of that name.
                string strDocCode = "";
                int SrNo = 1;


                com = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                com.Parameters.AddWithValue("@ClientId", TPClientID);
                com.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                result = com.ExecuteScalar();

                // The header is found or created exactly as in the HSN imports, so all four sheets
                // attach to the same Gstr1Id.
                if (result == null)
                {
                    com = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    com.Parameters.AddWithValue("@ClientId", TPClientID);
                    com.Parameters.AddWithValue("@GSTIN", gstin);
                    com.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    com.Parameters.AddWithValue("@GrossTurnOver", 0);
                    com.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    com.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    com.Parameters.AddWithValue("@AppVersion", "");
                    com.Parameters.AddWithValue("@HashCode", "");
                    com.Parameters.AddWithValue("@AppMode", "");
                    com.Parameters.AddWithValue("@FormName", "GSTR1A");
                    result = com.ExecuteScalar();
                }



                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {

                    // Unlike the HSN tables, this delete has no upload-flag condition, so every
                    // document row for the header is removed when not appending.
                    com = new MySqlCommand("Delete from formgstr1docissued  where Gstr1Id=@Gstr1Id", cnGST);
                    com.Parameters.AddWithValue("@Gstr1Id", result);
                    com.ExecuteNonQuery();
                }
                foreach (DataRow dr in dt.Rows)
                {
                    if (dt.Rows.IndexOf(dr) >= 0)
                    {
                        com = new MySqlCommand("Insert Into formgstr1docissued (Gstr1Id,DocumentNo,SerialNo,FromSerailNo,ToSerialNo,TotalNo,NetIssue,Cancelled) values (@Gstr1Id,@DocumentNo,@SerialNo,@FromSerailNo,@ToSerialNo,@TotalNo,@NetIssue,@Cancelled)", cnGST);
                        // Heading rows are skipped by their exact text. Both the single- and
                        // double-spaced spellings are listed because the comparison is exact and
                        // untrimmed.
                        if (!((dr[0].ToString() == "Nature  of Document") || (dr[0].ToString() == "Nature of Document") || (dr[0].ToString() == "Summary of documents issued during the tax period (13)")))
                        {
                            com.Parameters.AddWithValue("@Gstr1Id", result);
                            string docName = dr[0].ToString().Trim();
                            // The serial number restarts at 1 whenever the name changes. With
                            // sorted names X, X, X, Y, the rows get 1, 2, 3, 1. Only adjacent rows
                            // are compared, so appending a second import starts again at 1.
                            if (strDocCode.ToString().Trim() == docName.Trim())
                            {
                                SrNo++;
                            }
                            else
                            {
                                SrNo = 1;
                            }
                            strDocCode = docName.Trim();
                            // The trimmed name is mapped by exact text to a document code from "1"
                            // to "12". Any name not in the list, including one with a different
                            // spelling, is stored with code "0".
                            if (docName.Trim() == "Invoices for outward supply")
                            {
                                com.Parameters.AddWithValue("@DocumentNo", "1");

                            }
                            else if (docName.Trim() == "Invoices for inward supply from unregistered person")
                            {
                                com.Parameters.AddWithValue("@DocumentNo", "2");
                            }
                            else if (docName.Trim() == "Revised Invoice")
                            {
                                com.Parameters.AddWithValue("@DocumentNo", "3");
                            }
                            else if (docName.Trim() == "Debit Note")
                            {
                                com.Parameters.AddWithValue("@DocumentNo", "4");
                            }
                            else if (docName.Trim() == "Credit Note")
                            {
                                com.Parameters.AddWithValue("@DocumentNo", "5");
                            }
                            else if (docName.Trim() == "Receipt Voucher")
                            {
                                com.Parameters.AddWithValue("@DocumentNo", "6");
                            }
                            else if (docName.Trim() == "Payment Voucher")
                            {
                                com.Parameters.AddWithValue("@DocumentNo", "7");
                            }
                            else if (docName.Trim() == "Refund Voucher")
                            {
                                com.Parameters.AddWithValue("@DocumentNo", "8");
                            }
                            else if (docName.Trim() == "Delivery Challan for job work")
                            {
                                com.Parameters.AddWithValue("@DocumentNo", "9");
                            }
                            else if (docName.Trim() == "Delivery Challan for supply on approval")
                            {
                                com.Parameters.AddWithValue("@DocumentNo", "10");
                            }
                            else if (docName.Trim() == "Delivery Challan in case of liquid gas")
                            {
                                com.Parameters.AddWithValue("@DocumentNo", "11");
                            }
                            else if (docName.Trim() == "Delivery Challan in case other than by way of supply (excluding at S no. 9 to 11)")
                            {
                                com.Parameters.AddWithValue("@DocumentNo", "12");
                            }
                            else
                            {
                                com.Parameters.AddWithValue("@DocumentNo", "0");
                            }
                            com.Parameters.AddWithValue("@SerialNo", SrNo);

                            // The from and to numbers are passed as the raw cell values without
                            // conversion.
                            com.Parameters.AddWithValue("@FromSerailNo", dr[1]);
                            com.Parameters.AddWithValue("@ToSerialNo", dr[2]);
                            // Empty total or cancelled cells count as 0. Converting to Int64 means
                            // a cell that does not hold a whole number will throw, which sends the
                            // whole sheet to the rollback path.
                            Int64 Total = Convert.ToInt64(string.IsNullOrEmpty(dr[3].ToString()) ? 0 : dr[3]);
                            Int64 cancel = Convert.ToInt64(string.IsNullOrEmpty(dr[4].ToString()) ? 0 : dr[4]);

                            com.Parameters.AddWithValue("@TotalNo", Total);
                            com.Parameters.AddWithValue("@Cancelled", cancel);
                            // Net issued is total minus cancelled. A total of 50 with 2 cancelled
                            // stores 48, and empty cells for both store 0.
                            com.Parameters.AddWithValue("@NetIssue", Total - cancel);

                            com.ExecuteNonQuery();
                        }
                    }
                }
                // Commits every document row along with the earlier delete as one unit.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // A failure is recorded as "DOCS" in the comma-separated error list after the
                // rollback and logging.
                strError = strError + "DOCS" + ",";
                return false;
            }
        }

    }
}
