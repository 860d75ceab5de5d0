/*
 * Imports the advance-adjustment sheets of a workbook into the MySQL tables formgstr1taxpaid and
 * formgstr1taxpaidamedment. Each import reads its sheet through the OLE DB connection con and
 * finds the client's lowest saved FormGstr1 header for the filing period, creating one if none
 * exists. Inside a MySQL transaction it can clear unflagged rows, then loads the existing rows as
 * a duplicate check and inserts one row per sheet line, with tax either split into central and
 * state halves or put wholly into integrated tax. ImpGSTR1atadja picks between the two amendment
 * imports by a heading found in the sheet. The imports share the fields da, dbset, dblRate and
 * dblTaxableVal and the connection cnGST, and they report failure by appending a sheet tag to
 * strError.
 */
using System;
using System.Data.OleDb;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Microsoft.Win32;
using System.Linq;
using EvviTo.Controls;
using System.Data.Odbc;
using System.Data;
using MySql.Data.MySqlClient;
using MessageBox = System.Windows.MessageBox;
using UserControl = System.Windows.Controls.UserControl;
using System.Windows.Forms;
using Application = System.Windows.Application;
using System.Text.RegularExpressions;

namespace EvviTo
{
    public partial class ImpExTempViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// Imports the advance-adjustment sheet laid out without a differential-rate column.
        /// Columns are place of supply, rate, adjusted amount and cess. Returns false and appends
        /// "ATADJ," to strError on any failure.
        /// </summary>
        public bool ImpGSTR1atadjold()
        {
            // Starts as null so the catch can tell whether BeginTransaction was reached before the
            // failure.
            MySqlTransaction tx = null;
            try
            {
                // Only rows with a value in the first column are read. Blank spacer rows never
                // reach the loop.
                da = new OleDbDataAdapter("select * from [atadj$] Where [F1] IS NOT NULL", con);
                // The mapped name is not relied on, because the rows are read back by position
                // through Tables[0].
                da.TableMappings.Add("atadj$", "TestTable");
                // da and dbset are fields, not locals, so each import replaces whatever the
                // previous import left in them.
                dbset = new System.Data.DataSet();
                da.Fill(dbset);
                System.Data.DataTable dt = dbset.Tables[0];

                if (cnGST.State == System.Data.ConnectionState.Closed)
                {
                    // The connection is not closed at the end, so a later import finds it open and
                    // skips this step.
                    cnGST.Open();
                }
                // This empty command is replaced at once by the header lookup.
                MySqlCommand cmd = new MySqlCommand();

                // Uses the lowest saved-data header for this client and period, leaving GSTR1A
                // headers out. All imported rows attach to that header.
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                // ExecuteScalar returns the first column of the first row, which is the smallest
                // Gstr1Id because of the ORDER BY, or null when no header matches.
                object iGstr1Id = cmd.ExecuteScalar();
                // If no header exists yet, one is created with zero turnover so the rows have a
                // parent. The trailing LAST_INSERT_ID makes ExecuteScalar return the new id.
                if (iGstr1Id == null)
                {
                    // This insert runs before the transaction starts, so a header created here
                    // stays even if the row import later fails and rolls back.
                    cmd = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);

                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@AppVersion", "");
                    cmd.Parameters.AddWithValue("@HashCode", "");
                    cmd.Parameters.AddWithValue("@AppMode", "");
                    // FormName "GSTR1" keeps the new header visible to the lookup above, which
                    // leaves out 'GSTR1A' headers.
                    cmd.Parameters.AddWithValue("@FormName", "GSTR1");
                    // The returned id replaces the null, so every later statement binds the new
                    // header's id.
                    iGstr1Id = cmd.ExecuteScalar();
                }


                // In replace mode, existing rows are cleared first. Rows flagged 'U' are kept, and
                // so are rows whose flag is null only if it differs from 'U'; a null flag row is
                // deleted.
                tx = cnGST.BeginTransaction();
                // AppendON true skips the delete entirely, and only the duplicate check below then
                // keeps existing rows from being doubled.
                if (AppendON == false)
                {
                    cmd = new MySqlCommand("Delete from formgstr1taxpaid  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", iGstr1Id);
                    cmd.ExecuteNonQuery();
                }

                // Loaded once, before the loop, to act as the duplicate check. Rows inserted
                // during this loop are not added to it.
                string sel = "Select * from formgstr1taxpaid  where Gstr1Id=@Gstr1Id";
                // In replace mode the delete has already run, so this snapshot holds only rows
                // flagged 'U'. In append mode it holds every row under the header.
                cmd = new MySqlCommand(sel, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", iGstr1Id);
                MySqlDataAdapter sda = new MySqlDataAdapter(cmd);
                System.Data.DataTable dt1 = new System.Data.DataTable("formgstr1taxpaid");
                sda.Fill(dt1);

                // The position test inside uses IndexOf on the filled table, so index 0 is the
                // first non-blank row read, not necessarily the sheet's first line.
                foreach (System.Data.DataRow dr in dt.Rows)
                {

                    // Row 0 and the sheet's own caption and heading rows are skipped, because they
                    // hold text rather than data.
                    if (dt.Rows.IndexOf(dr) >= 1 && Convert.ToString(dr[0]) != "Summary For Advance Adjusted (11B)" && Convert.ToString(dr[0]) != "Place Of Supply")
                    {
                        // A row is skipped if a saved row already has the same two-character place
                        // of supply and rate. That is what keeps append mode from doubling
                        // existing entries.
                        if (dt1.Select("POS = '" + Convert.ToString(dr[0]).PadLeft(2, '0').Substring(0, 2) + "' AND Rate= " + (Convert.ToString(dr[1]) == "" ? "0" : Convert.ToString(dr[1]))).Length == 0)
                        {
                            // A fresh command is built for each row. Its parameters are added in a
                            // different order from the column list, which works because they bind
                            // by name.
                            cmd = new MySqlCommand("Insert Into formgstr1taxpaid (Gstr1Id,POS,Rate,SupplyType,AdvanceAdjustedAmount,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) values (@Gstr1Id,@POS,@Rate,@SupplyType,@AdvanceAdjustedAmount,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt)", cnGST);
                            cmd.Parameters.AddWithValue("@Gstr1Id", iGstr1Id);

                            // A blank rate is stored as "0", so the tax computed for that row is
                            // zero.
                            if (Convert.ToString(dr[1]) != "")
                            {
                                // dblRate is a string field shared with the other imports. It
                                // keeps the sheet's text so the stored Rate matches what the
                                // filter compared.
                                dblRate = Convert.ToString(dr[1]);
                            }
                            else
                            {
                                dblRate = "0";
                            }

                            // An empty amount cell counts as 0.
                            dblTaxableVal = Convert.ToDouble(string.IsNullOrEmpty(dr[2].ToString()) ? 0 : dr[2]);

                            // The place of supply is cut to its first two characters after
                            // left-padding. For example, "9" becomes "09", and "27-Name" becomes
                            // "27".
                            cmd.Parameters.AddWithValue("@POS", Convert.ToString(dr[0]).Trim().PadLeft(2, '0').Substring(0, 2));

                            // The first two characters of the GSTIN are compared with the
                            // place-of-supply code. A match means an intra-state supply.
                            if (gstin.ToString().Substring(0, 2).Trim() == Convert.ToString(dr[0]).Trim().PadLeft(2, '0').Substring(0, 2))
                            {
                                // Intra-state rows carry no integrated tax.
                                cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                // Intra-state tax is split evenly. For example, rate 18 on 1000
                                // gives central 90 and state 90, with integrated 0.
                                cmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                cmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                // The SupplyType label follows the same GSTIN test that chose the
                                // tax split.
                                cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                            }
                            else
                            {
                                // Inter-state tax goes entirely to integrated tax. For example,
                                // rate 18 on 1000 gives 180.
                                cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                            }
                            // Rate is bound as the sheet text, or "0", not as a converted number.
                            cmd.Parameters.AddWithValue("@Rate", dblRate);
                            cmd.Parameters.AddWithValue("@AdvanceAdjustedAmount", dblTaxableVal);
                            // Cess is copied as entered from column index 3. It is not derived
                            // from the rate or the amount.
                            cmd.Parameters.AddWithValue("@InvCessAmt", Convert.ToDouble(string.IsNullOrEmpty(dr[3].ToString()) ? 0 : dr[3]));

                            // Rows inserted before a later failure are rolled back with the delete.
                            cmd.ExecuteNonQuery();
                        }
                    }
                }

                // Commit is reached only after every row is inserted, so a single bad row makes
                // the method return false for the whole sheet.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // A failure while reading the sheet or finding the header leaves tx null, so
                // nothing is rolled back. A rollback error is swallowed so the logging and the
                // error tag still happen.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // The error is logged and the sheet name is recorded. The caller learns of the
                // failure only through the false return and strError.
                Logger.DBError(ex, prgBar);
                // strError is not cleared here, so tags from several failed sheets build up, for
                // example "ATADJ,ATADJA,".
                strError = strError + "ATADJ,";
                return false;
            }
        }

        /// <summary>
        /// Same import as the plain layout, for the sheet carrying a differential-percent column.
        /// Every column from the rate onward shifts right by one: percent, rate, amount, cess.
        /// </summary>
        public bool ImpGSTR1atadjWithDP()
        {
            MySqlTransaction tx = null;
            try
            {
                // This reads the same sheet and filter as the plain import. The two layouts differ
                // only in the column indexes used below.
                da = new OleDbDataAdapter("select * from [atadj$] Where [F1] IS NOT NULL", con);
                da.TableMappings.Add("atadj$", "TestTable");
                dbset = new System.Data.DataSet();
                da.Fill(dbset);
                System.Data.DataTable dt = dbset.Tables[0];

                if (cnGST.State == System.Data.ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmd = new MySqlCommand();

                // Header lookup and creation work exactly as in the plain import, again outside
                // the transaction.
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object iGstr1Id = cmd.ExecuteScalar();
                if (iGstr1Id == null)
                {
                    cmd = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);

                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@AppVersion", "");
                    cmd.Parameters.AddWithValue("@HashCode", "");
                    cmd.Parameters.AddWithValue("@AppMode", "");
                    cmd.Parameters.AddWithValue("@FormName", "GSTR1");
                    iGstr1Id = cmd.ExecuteScalar();
                }


                // Replace mode clears the same table with the same upload-flag rule as the plain
                // import.
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    cmd = new MySqlCommand("Delete from formgstr1taxpaid  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", iGstr1Id);
                    cmd.ExecuteNonQuery();
                }

                string sel = "Select * from formgstr1taxpaid  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(sel, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", iGstr1Id);
                MySqlDataAdapter sda = new MySqlDataAdapter(cmd);
                System.Data.DataTable dt1 = new System.Data.DataTable("formgstr1taxpaid");
                sda.Fill(dt1);

                foreach (System.Data.DataRow dr in dt.Rows)
                {

                    // Rows are skipped by the same position, caption and heading tests as the
                    // plain layout.
                    if (dt.Rows.IndexOf(dr) >= 1 && Convert.ToString(dr[0]) != "Summary For Advance Adjusted (11B)" && Convert.ToString(dr[0]) != "Place Of Supply")
                    {

                        // The duplicate key uses the rate from the shifted column, not the
                        // differential percent.
                        if (dt1.Select("POS = '" + Convert.ToString(dr[0]).PadLeft(2, '0').Substring(0, 2) + "' AND Rate= " + (Convert.ToString(dr[2]) == "" ? "0" : Convert.ToString(dr[2]))).Length == 0)
                        {
                            cmd = new MySqlCommand("Insert Into formgstr1taxpaid (Gstr1Id,POS,Rate,SupplyType,AdvanceAdjustedAmount,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,DifferentialPercent) values (@Gstr1Id,@POS,@Rate,@SupplyType,@AdvanceAdjustedAmount,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@DifferentialPercent)", cnGST);
                            cmd.Parameters.AddWithValue("@Gstr1Id", iGstr1Id);

                            // The rate is taken from index 2 because the differential percent
                            // occupies index 1.
                            if (Convert.ToString(dr[2]) != "")
                            {
                                dblRate = Convert.ToString(dr[2]);
                            }
                            else
                            {
                                dblRate = "0";
                            }

                            // The amount moves to index 3.
                            dblTaxableVal = Convert.ToDouble(string.IsNullOrEmpty(dr[3].ToString()) ? 0 : dr[3]);
                            // A blank, single-space or "0" percent becomes 1, meaning full tax.
                            // Any other value multiplies the tax directly, with no division by
                            // 100. For example, 0.65 scales tax to 65%, while a cell holding 65
                            // would scale it 65-fold. A cell of "0" therefore gives full tax, not
                            // zero.
                            double dblApplicablePct = (Convert.ToString(dr[1]) == "" || Convert.ToString(dr[1]) == " " || Convert.ToString(dr[1]) == "0") ? 1 : Convert.ToDouble(dr[1]);
                            cmd.Parameters.AddWithValue("@POS", Convert.ToString(dr[0]).Trim().PadLeft(2, '0').Substring(0, 2));

                            if (gstin.ToString().Substring(0, 2).Trim() == Convert.ToString(dr[0]).Trim().PadLeft(2, '0').Substring(0, 2))
                            {
                                cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                // For example, rate 18 on 1000 with percent 0.65 gives 18 / 100 *
                                // 1000 / 2 * 0.65 = 58.5 each for central and state.
                                cmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                cmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                            }
                            else
                            {
                                // For example, rate 18 on 1000 with percent 0.65 gives 18 * 1000 /
                                // 100 * 0.65 = 117 integrated tax.
                                cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                            }
                            cmd.Parameters.AddWithValue("@Rate", dblRate);
                            cmd.Parameters.AddWithValue("@AdvanceAdjustedAmount", dblTaxableVal);
                            // Cess comes from index 4 and is not scaled by the differential
                            // percent.
                            cmd.Parameters.AddWithValue("@InvCessAmt", Convert.ToDouble(string.IsNullOrEmpty(dr[4].ToString()) ? 0 : dr[4]));

                            // A differential percent that is empty, a single space, or "0" is
                            // stored as NULL. Only a real percentage is saved.
                            if (Convert.ToString(dr[1]) == "" || Convert.ToString(dr[1]) == " " || Convert.ToString(dr[1]) == "0")
                            {
                                cmd.Parameters.AddWithValue("@DifferentialPercent", null);
                            }
                            else
                            {
                                // The inner emptiness test cannot fire, since the outer branch
                                // already excludes an empty cell. The number is stored as read,
                                // for example 0.65.
                                cmd.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(dr[1].ToString()) ? 0 : dr[1]));
                            }

                            cmd.ExecuteNonQuery();
                        }
                    }
                }

                // As in the plain import, the commit happens only after all rows succeed.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // tx stays null if the failure came before BeginTransaction. Rollback errors are
                // swallowed so the error is still logged.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // Both layouts append the same "ATADJ," tag, so strError does not show which
                // layout failed.
                strError = strError + "ATADJ,";
                return false;
            }
        }

        /// <summary>
        /// Chooses the amendment layout by looking for the differential-column heading in column
        /// F4. The chosen import's own result is not passed on, so this always returns true unless
        /// reading the sheet throws.
        /// </summary>
        public bool ImpGSTR1atadja()
        {
            // Amendment rows are filtered on the third column, the original place of supply, since
            // the first column can be blank on continuation rows.
            da = new OleDbDataAdapter("select * from [atadja$] Where [F3] IS NOT NULL", con);
            // This read serves only the layout check. Each chosen import reads the sheet again
            // into dbset itself.
            da.TableMappings.Add("atadja$", "TestTable");
            dbset = new System.Data.DataSet();
            da.Fill(dbset);

            // Only a cell whose whole text equals the heading counts, and one such row anywhere
            // selects the differential layout. This method has no catch, so if the table has no F4
            // column, the Select exception reaches the caller.
            if (dbset.Tables[0].Select("F4 = 'Applicable % of Tax Rate'").Length != 0)
            {
                // The bool result is dropped, so a failure shows only as "ATADJA," in strError.
                ImpGSTR1atadjaWithDP();
            }
            else
            {
                ImpGSTR1atadjaold();
            }

            return true;
        }

        /// <summary>
        /// Imports amendment rows without a differential column. Columns are financial year, month,
        /// place of supply, rate, amount and cess. Returns false and appends "ATADJA," to strError
        /// on failure.
        /// </summary>
        public bool ImpGSTR1atadjaold()
        {
            MySqlTransaction tx = null;
            try
            {
                // This re-reads the sheet that ImpGSTR1atadja already read, replacing dbset.
                da = new OleDbDataAdapter("select * from [atadja$] Where [F3] IS NOT NULL", con);
                da.TableMappings.Add("atadja$", "TestTable");
                dbset = new System.Data.DataSet();
                da.Fill(dbset);
                System.Data.DataTable dt = dbset.Tables[0];

                if (cnGST.State == System.Data.ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmd = new MySqlCommand();
                // Declared outside the loop on purpose. A row with an empty year cell reuses the
                // financial year of the previous row.
                string strYear = "";
                // Until the first non-empty year cell appears, both year strings stay empty.
                string strFinYear = "";
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object iGstr1Id = cmd.ExecuteScalar();
                if (iGstr1Id == null)
                {
                    cmd = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);

                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@AppVersion", "");
                    cmd.Parameters.AddWithValue("@HashCode", "");
                    cmd.Parameters.AddWithValue("@AppMode", "");
                    cmd.Parameters.AddWithValue("@FormName", "GSTR1");
                    iGstr1Id = cmd.ExecuteScalar();
                }


                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // Replace mode targets the amendment table with the same upload-flag rule as
                    // the plain import.
                    cmd = new MySqlCommand("Delete from formgstr1taxpaidamedment  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", iGstr1Id);
                    cmd.ExecuteNonQuery();
                }

                // The snapshot holds the amendment rows left after the delete, or all of them in
                // append mode. New inserts are not added to it.
                string sel = "Select * from formgstr1taxpaidamedment  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(sel, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", iGstr1Id);
                MySqlDataAdapter sda = new MySqlDataAdapter(cmd);
                System.Data.DataTable dt1 = new System.Data.DataTable("formgstr1taxpaidamedment");
                sda.Fill(dt1);



                // The year column holds the caption text, so the caption is matched by a prefix of
                // column 0 and the heading by column 2.
                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    // Skips row 0, the summary caption row and the heading row, matched here by
                    // the place-of-supply column text.
                    if (dt.Rows.IndexOf(dr) >= 1 && !Convert.ToString(dr[0]).StartsWith("Summary For Amendement Of Adjustment Advances") && Convert.ToString(dr[2]) != "Original Place Of Supply")
                    {

                            // January to March belong to the second calendar year of a financial
                            // year. Later months belong to the first.
                            MatchCollection mcollection = Regex.Matches(dr[1].ToString(), "^(?i)(jan(uary)?|feb(ruary)?|mar(ch)?)", RegexOptions.IgnoreCase);
                            if (!string.IsNullOrEmpty(Convert.ToString(dr[0])))
                            {
                                strFinYear = Convert.ToString(dr[0]);
                            }
                            // If no year has been seen yet, strYear keeps its earlier value, which
                            // is empty at first. month1 then becomes just the two-digit month, for
                            // example "02".
                            if (!string.IsNullOrEmpty(strFinYear))
                            {
                                // The regex is anchored and ignores case, so "Feb" and "MARCH"
                                // count as first-quarter months. " Jan" with a leading space does
                                // not match and falls to the first-year branch.
                                if (mcollection.Count > 0)
                                {
                                    // For a year such as "2017-18", a January-to-March month gives
                                    // "2018". This relies on the suffix after the dash being two
                                    // digits.
                                    strYear = "20" + strFinYear.Split('-')[1];
                                }
                                else
                                {
                                    // Any other month gives "2017", the part before the dash.
                                    strYear = strFinYear.Split('-')[0];
                                }
                            }

                            string month1 = "";
                            DateTime fDOB = new DateTime(2017, 1, 1);

                            // Month names come from the current culture's three-letter
                            // abbreviation. The year 2017 only supplies a valid date for
                            // formatting.
                            for (int i = 1; i <= 12; i++)
                            {
                                fDOB = new DateTime(2017, i, 1);

                                // Both sides are upper-cased and compared as a prefix, so "Sept"
                                // and "September" both match month 9 when the culture abbreviation
                                // is "Sep". The first matching month wins.
                                if (Convert.ToString(dr[1]).ToUpper().StartsWith(fDOB.ToString("MMM").ToUpper()))
                                {
                                    // The original month is stored as a two-digit month followed
                                    // by the year. For example, "Feb" with "2017-18" gives
                                    // "022018". It stays empty if no month name matches.
                                    month1 = i.ToString().PadLeft(2, '0') + strYear;
                                    break;
                                }
                            }

                        // The amendment duplicate key adds OriginalMonth, so one place and rate
                        // can appear once for each original month. month1 goes into the filter
                        // text unchanged, even when empty.
                        if (dt1.Select("POS = '" + Convert.ToString(dr[2]).PadLeft(2, '0').Substring(0, 2) + "' AND Rate= " + (Convert.ToString(dr[3]) == "" ? "0" : Convert.ToString(dr[3])) + " AND OriginalMonth = '" + month1 + "'").Length == 0)
                        {
                            cmd = new MySqlCommand("Insert Into formgstr1taxpaidamedment (Gstr1Id,OriginalMonth,POS,Rate,SupplyType,AdvanceAdjustedAmount,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) values (@Gstr1Id,@OriginalMonth,@POS,@Rate,@SupplyType,@AdvanceAdjustedAmount,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt)", cnGST);
                            cmd.Parameters.AddWithValue("@Gstr1Id", iGstr1Id);
                            // month1 is an empty string when the month cell matched no month name.
                            cmd.Parameters.AddWithValue("@OriginalMonth", month1);

                            // The rate sits at index 3, after year, month and place of supply.
                            if (Convert.ToString(dr[3]) != "")
                            {
                                dblRate = Convert.ToString(dr[3]);
                            }
                            else
                            {
                                dblRate = "0";
                            }

                            // The amount is read from index 4. An empty cell counts as 0.
                            dblTaxableVal = Convert.ToDouble(string.IsNullOrEmpty(dr[4].ToString()) ? 0 : dr[4]);

                            // The place of supply comes from column 2, the original place of
                            // supply, because columns 0 and 1 hold the year and month.
                            cmd.Parameters.AddWithValue("@POS", Convert.ToString(dr[2]).Trim().PadLeft(2, '0').Substring(0, 2));

                            // The intra-state test compares the GSTIN prefix with that same
                            // column-2 code.
                            if (gstin.ToString().Substring(0, 2).Trim() == Convert.ToString(dr[2]).Trim().PadLeft(2, '0').Substring(0, 2))
                            {
                                cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                cmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                cmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                            }
                            cmd.Parameters.AddWithValue("@Rate", dblRate);
                            cmd.Parameters.AddWithValue("@AdvanceAdjustedAmount", dblTaxableVal);
                            // Cess is read from index 5 and copied as entered.
                            cmd.Parameters.AddWithValue("@InvCessAmt", Convert.ToDouble(string.IsNullOrEmpty(dr[5].ToString()) ? 0 : dr[5]));

                            cmd.ExecuteNonQuery();
                        }
                    }
                }

                // All amendment rows commit together, only after the loop finishes without error.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // This tag is the only failure signal, because ImpGSTR1atadja ignores the returned
                // bool.
                strError = strError + "ATADJA,";
                return false;
            }
        }

        /// <summary>
        /// Amendment import for the layout with a differential-percent column at index 3. Rate,
        /// amount and cess move to indexes 4, 5 and 6.
        /// </summary>
        public bool ImpGSTR1atadjaWithDP()
        {
            MySqlTransaction tx = null;
            try
            {
                // The filter and re-read are the same as in the plain amendment import.
                da = new OleDbDataAdapter("select * from [atadja$] Where [F3] IS NOT NULL", con);
                da.TableMappings.Add("atadja$", "TestTable");
                dbset = new System.Data.DataSet();
                da.Fill(dbset);
                System.Data.DataTable dt = dbset.Tables[0];

                if (cnGST.State == System.Data.ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmd = new MySqlCommand();
                // strYear and strFinYear carry across rows exactly as in the plain amendment
                // import.
                string strYear = "";
                string strFinYear = "";
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object iGstr1Id = cmd.ExecuteScalar();
                if (iGstr1Id == null)
                {
                    cmd = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);

                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@AppVersion", "");
                    cmd.Parameters.AddWithValue("@HashCode", "");
                    cmd.Parameters.AddWithValue("@AppMode", "");
                    cmd.Parameters.AddWithValue("@FormName", "GSTR1");
                    iGstr1Id = cmd.ExecuteScalar();
                }


                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    cmd = new MySqlCommand("Delete from formgstr1taxpaidamedment  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", iGstr1Id);
                    cmd.ExecuteNonQuery();
                }

                string sel = "Select * from formgstr1taxpaidamedment  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(sel, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", iGstr1Id);
                MySqlDataAdapter sda = new MySqlDataAdapter(cmd);
                System.Data.DataTable dt1 = new System.Data.DataTable("formgstr1taxpaidamedment");
                sda.Fill(dt1);
                


                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    if (dt.Rows.IndexOf(dr) >= 1 && !Convert.ToString(dr[0]).StartsWith("Summary For Amendement Of Adjustment Advances") && Convert.ToString(dr[2]) != "Original Place Of Supply")
                    {

                            MatchCollection mcollection = Regex.Matches(dr[1].ToString(), "^(?i)(jan(uary)?|feb(ruary)?|mar(ch)?)", RegexOptions.IgnoreCase);
                            // A blank year cell keeps the year taken from an earlier row.
                            if (!string.IsNullOrEmpty(Convert.ToString(dr[0])))
                            {
                                strFinYear = Convert.ToString(dr[0]);
                            }
                            if (!string.IsNullOrEmpty(strFinYear))
                            {
                                if (mcollection.Count > 0)
                                {
                                    // For example, "2018-19" with "Jan" gives "2019".
                                    strYear = "20" + strFinYear.Split('-')[1];
                                }
                                else
                                {
                                    // For example, "2018-19" with "Nov" gives "2018".
                                    strYear = strFinYear.Split('-')[0];
                                }
                            }

                            string month1 = "";
                            DateTime fDOB = new DateTime(2017, 1, 1);

                            for (int i = 1; i <= 12; i++)
                            {
                                fDOB = new DateTime(2017, i, 1);

                                if (Convert.ToString(dr[1]).ToUpper().StartsWith(fDOB.ToString("MMM").ToUpper()))
                                {
                                    // For example, "Nov" with year "2018-19" gives "112018".
                                    month1 = i.ToString().PadLeft(2, '0') + strYear;
                                    break;
                                }
                            }

                        // The duplicate check keys on the place of supply, the rate at index 4 and
                        // the original month.
                        if (dt1.Select("POS = '" + Convert.ToString(dr[2]).PadLeft(2, '0').Substring(0, 2) + "' AND Rate= " + (Convert.ToString(dr[4]) == "" ? "0" : Convert.ToString(dr[4])) + " AND OriginalMonth = '" + month1 + "'").Length == 0)
                        {
                            // This is the same insert as the plain amendment import, with
                            // DifferentialPercent added.
                            cmd = new MySqlCommand("Insert Into formgstr1taxpaidamedment (Gstr1Id,OriginalMonth,POS,Rate,SupplyType,AdvanceAdjustedAmount,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,DifferentialPercent) values (@Gstr1Id,@OriginalMonth,@POS,@Rate,@SupplyType,@AdvanceAdjustedAmount,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@DifferentialPercent)", cnGST);
                            cmd.Parameters.AddWithValue("@Gstr1Id", iGstr1Id);
                            cmd.Parameters.AddWithValue("@OriginalMonth", month1);

                            // The rate moves to index 4 because the differential percent occupies
                            // index 3.
                            if (Convert.ToString(dr[4]) != "")
                            {
                                dblRate = Convert.ToString(dr[4]);
                            }
                            else
                            {
                                dblRate = "0";
                            }

                            // The amount moves to index 5.
                            dblTaxableVal = Convert.ToDouble(string.IsNullOrEmpty(dr[5].ToString()) ? 0 : dr[5]);
                            // The same rule applies as for the non-amendment import, read here
                            // from index 3. For example, 0.65 with rate 12 on 500 gives 12 * 500 /
                            // 100 * 0.65 = 39 integrated tax, or 19.5 each for central and state.
                            double dblApplicablePct = (Convert.ToString(dr[3]) == "" || Convert.ToString(dr[3]) == " " || Convert.ToString(dr[3]) == "0") ? 1 : Convert.ToDouble(dr[3]);

                            cmd.Parameters.AddWithValue("@POS", Convert.ToString(dr[2]).Trim().PadLeft(2, '0').Substring(0, 2));

                            if (gstin.ToString().Substring(0, 2).Trim() == Convert.ToString(dr[2]).Trim().PadLeft(2, '0').Substring(0, 2))
                            {
                                cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                cmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                cmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                            }
                            cmd.Parameters.AddWithValue("@Rate", dblRate);
                            cmd.Parameters.AddWithValue("@AdvanceAdjustedAmount", dblTaxableVal);
                            // Cess is read from index 6 and is not scaled by the percent.
                            cmd.Parameters.AddWithValue("@InvCessAmt", Convert.ToDouble(string.IsNullOrEmpty(dr[6].ToString()) ? 0 : dr[6]));
                            // Empty, single-space or "0" percentages are saved as NULL, as in the
                            // non-amendment import.
                            if (Convert.ToString(dr[3]) == "" || Convert.ToString(dr[3]) == " " || Convert.ToString(dr[3]) == "0")
                            {
                                cmd.Parameters.AddWithValue("@DifferentialPercent", null);
                            }
                            else
                            {
                                // The inner emptiness test cannot fire here either. The percent is
                                // stored as read.
                                cmd.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(dr[3].ToString()) ? 0 : dr[3]));
                            }
                            cmd.ExecuteNonQuery();
                        }
                    }
                }

                // Commit happens only after every row in the sheet is inserted.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // Both amendment layouts append the same "ATADJA," tag.
                strError = strError + "ATADJA,";
                return false;
            }
        }
    }
}
