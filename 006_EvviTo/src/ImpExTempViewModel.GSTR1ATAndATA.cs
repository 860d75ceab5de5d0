/*
 * Loads the advance-received sheet at$ into formgstr1taxliability and the amended sheet ata$ into
 * formgstr1taxliabilityamedment in MySQL. The dispatchers look for the heading "Applicable % of
 * Tax Rate" and choose the routine that matches the sheet's column layout. Each routine reads its
 * sheet through con into the shared da and dbset fields and finds or creates the FormGstr1 header
 * for TPClientID and filingPeriod. Then, in one transaction on cnGST, it may clear earlier rows
 * and inserts one row per sheet line, splitting the tax by comparing the place of supply with the
 * state prefix of gstin. Failures roll back and append a sheet tag to strError.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MySql.Data.MySqlClient;
using System.Text.RegularExpressions;
using Syncfusion.XlsIO;
using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;
using System.Windows.Forms;
using EvviTo.Controls;
using EvviTo.Controls.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;

namespace EvviTo
{
    public partial class ImpExTempViewModel
    {
        /// <summary>
        /// Imports sheet at$ in the layout without a differential column: column 0 is the place of
        /// supply, 1 the rate, 2 the advance amount and 3 the cess. Returns true after the commit
        /// and false after any exception. Before the call, con must point at the workbook, and
        /// TPClientID, filingPeriod, gstin and AppendON must be set.
        /// </summary>
        public bool ImpGSTR1atold()
        {
            // Declared outside the try so the catch can roll back. It stays null if the failure
            // comes before BeginTransaction, such as while reading the sheet or creating the
            // header row.
            MySqlTransaction tx = null;
            try
            {
                // Columns are addressed by position as F1, F2 and so on. The filter drops sheet
                // rows whose first cell is empty, so blank lines between entries never reach the
                // loop.
                da = new OleDbDataAdapter("select * from [at$] Where [F1] IS NOT NULL", con);
                da.TableMappings.Add("at$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                // dt1 holds the raw sheet lines, including the title and heading rows that the
                // loop skips.
                DataTable dt1 = dbset.Tables[0];

                // The connection is opened here when closed and is not closed by this method, so
                // it stays open after the import.
                if (cnGST.State == System.Data.ConnectionState.Closed)
                    cnGST.Open();

                MySqlCommand cmd = new MySqlCommand();

                // ExecuteScalar returns the first column of the first row, so with the ORDER BY
                // the lowest Gstr1Id of the client's saved data for this period is used when
                // several exist. GSTR1A headers are excluded, and null comes back when no header
                // matches.
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=" + TPClientID + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod ?? "");
                var cntSav = cmd.ExecuteScalar();

                if (cntSav == null)
                {
                    // Creates a header with zero turnover and empty app fields. The trailing
                    // SELECT LAST_INSERT_ID() makes ExecuteScalar return the new id, so cntSav
                    // holds an id on both paths.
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

                    // This insert runs before BeginTransaction, so the new header remains even if
                    // the import later rolls back.
                    cntSav = cmd.ExecuteScalar();
                }

                // The delete and every insert below run while this transaction is open; nothing
                // from this sheet is kept until Commit.
                tx = cnGST.BeginTransaction();
                // With AppendON false the sheet replaces earlier data. With AppendON true the
                // sheet's rows are added beside what is stored, and stored rows with the same key
                // cause matching sheet rows to be skipped.
                if (AppendON == false)
                {
                    // Rows with ctlUploadFlag 'U' survive the delete. They are therefore still in
                    // dt, and sheet rows matching them on POS and rate are not inserted again.
                    cmd = new MySqlCommand("Delete from formgstr1taxliability  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", cntSav);
                    cmd.ExecuteNonQuery();
                }

                string strSql = "Select * from formgstr1taxliability  where Gstr1Id=@Gstr1Id";
                strSql = strSql != null ? strSql : "";

                cmd = new MySqlCommand(strSql, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", cntSav);
                MySqlDataAdapter da1 = new MySqlDataAdapter(cmd);
                DataTable dt = new DataTable("formgstr1taxliability");
                // dt is filled once, after the delete and before the loop. The duplicate check
                // below therefore sees only rows already stored at this point, not rows inserted
                // earlier in this same loop.
                da1.Fill(dt);

                MySqlCommand cmds = new MySqlCommand();

                for (int i = 0; i < dt1.Rows.Count; i++)
                {
                    // IndexOf of row i is i, so the first fetched row is skipped. Lines holding
                    // the section title or the "Place Of Supply" heading are skipped too.
                    if (dt1.Rows.IndexOf(dt1.Rows[i]) >= 1 && dt1.Rows[i][0].ToString().ToString() !="Summary For Advance Received (11B)" && dt1.Rows[i][0].ToString().ToString() != "Place Of Supply")
                    {
                        // The filter is built from the padded two-character POS and the rate cell,
                        // or 0 when the cell is blank, giving for example "POS = '07' AND Rate=
                        // 18". A match means the pair is already stored and the line is skipped. A
                        // rate cell that is not a number makes Select throw, which ends the import
                        // through the catch.
                        if (dt.Select("POS = '" + dt1.Rows[i][0].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND Rate= " + (dt1.Rows[i][1].ToString() != "" ? dt1.Rows[i][1].ToString() : "0") ?? "").Length == 0)
                        {
                            cmds = new MySqlCommand("Insert Into formgstr1taxliability (Gstr1Id,POS,Rate,SupplyType,AdvanceReceivedAmt,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) values (@Gstr1Id,@POS,@Rate,@SupplyType,@AdvanceReceivedAmt,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt)", cnGST);

                            cmds.Parameters.AddWithValue("@Gstr1Id", cntSav);

                            // dblRate is a shared string field. A blank rate becomes "0", so that
                            // line produces zero tax.
                            if (dt1.Rows[i][1].ToString() != "")
                            {
                                dblRate = dt1.Rows[i][1].ToString();
                            }
                            else
                            {
                                dblRate = "0";
                            }

                            // A blank amount counts as 0. Any other text must convert to a double,
                            // or the import stops in the catch.
                            dblTaxableVal = Convert.ToDouble(string.IsNullOrEmpty(dt1.Rows[i][2].ToString()) ? 0 : dt1.Rows[i][2]);

                            // The state code is the first two characters after left-padding with
                            // '0': a cell "7" becomes "07", and a longer cell keeps only its first
                            // two characters.
                            cmds.Parameters.AddWithValue("@POS", dt1.Rows[i][0].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                            // When the first two characters of gstin equal this POS code the row
                            // is stored as INTRA; otherwise it is stored as INTER.
                            if (gstin.ToString().Substring(0, 2).Trim() == dt1.Rows[i][0].ToString().Trim().PadLeft(2, '0').Substring(0, 2))
                            {
                                cmds.Parameters.AddWithValue("@IGSTAmt", 0);
                                // The tax is rate percent of the amount, split in half: rate 18 on
                                // 10000 gives 1800, so CGST and SGST are 900 each.
                                cmds.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                cmds.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                cmds.Parameters.AddWithValue("@SupplyType", "INTRA");
                            }
                            else
                            {
                                // The whole tax goes to IGST: rate 18 on 10000 gives IGST 1800,
                                // with CGST and SGST at 0.
                                cmds.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                cmds.Parameters.AddWithValue("@CGSTAmt", 0);
                                cmds.Parameters.AddWithValue("@SGSTAmt", 0);
                                cmds.Parameters.AddWithValue("@SupplyType", "INTER");
                            }

                            // The rate is stored as the sheet text, or as "0" when the cell is
                            // blank.
                            cmds.Parameters.AddWithValue("@Rate", dblRate);
                            cmds.Parameters.AddWithValue("@AdvanceReceivedAmt", dblTaxableVal);
                            // Column 3 holds the cess amount; a blank cell becomes 0.
                            cmds.Parameters.AddWithValue("@InvCessAmt", Convert.ToDouble(string.IsNullOrEmpty(dt1.Rows[i][3].ToString()) ? 0 : dt1.Rows[i][3]));
                            cmds.ExecuteNonQuery();

                        }
                    }
                }
                // Commits the delete and all inserts together; reaching this line means every line
                // that was not skipped was written.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // The rollback's own exception is discarded, so the error that gets logged is the
                // one that stopped the import.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // Any failure stops the import at the current row. The delete and the rows inserted
                // before the failure are rolled back. "AT," is appended to the error list the
                // caller reads.
                Logger.DBError(ex, prgBar);
                strError = strError + "AT,";
                return false;
            }
        }
        /// <summary>
        /// Imports sheet at$ in the layout with a differential column: column 0 is the place of
        /// supply, 1 the applicable percentage, 2 the rate, 3 the advance amount and 4 the cess.
        /// The header lookup, delete, duplicate check and error handling follow ImpGSTR1atold. The
        /// tax is scaled by the applicable percentage, and that percentage is stored in
        /// DifferentialPercent.
        /// </summary>
        public bool ImpGSTR1atWithDP()
        {
            MySqlTransaction tx = null;
            try
            {
                // Uses the same sheet query as the layout without a differential column; only the
                // column positions read in the loop differ.
                da = new OleDbDataAdapter("select * from [at$] Where [F1] IS NOT NULL", con);
                da.TableMappings.Add("at$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dt1 = dbset.Tables[0];

                if (cnGST.State == System.Data.ConnectionState.Closed)
                    cnGST.Open();

                MySqlCommand cmd = new MySqlCommand();

                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=" + TPClientID + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod ?? "");
                var cntSav = cmd.ExecuteScalar();

                if (cntSav == null)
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

                    cntSav = cmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    cmd = new MySqlCommand("Delete from formgstr1taxliability  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", cntSav);
                    cmd.ExecuteNonQuery();
                }

                string strSql = "Select * from formgstr1taxliability  where Gstr1Id=@Gstr1Id";
                strSql = strSql != null ? strSql : "";

                cmd = new MySqlCommand(strSql, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", cntSav);
                MySqlDataAdapter da1 = new MySqlDataAdapter(cmd);
                DataTable dt = new DataTable("formgstr1taxliability");
                da1.Fill(dt);

                MySqlCommand cmds = new MySqlCommand();

                for (int i = 0; i < dt1.Rows.Count; i++)
                {
                    // Skips the same first row, title line and heading line as the layout without
                    // a differential column.
                    if (dt1.Rows.IndexOf(dt1.Rows[i]) >= 1 && dt1.Rows[i][0].ToString().ToString() != "Summary For Advance Received (11B)" && dt1.Rows[i][0].ToString().ToString() != "Place Of Supply")
                    {
                        // The duplicate key is POS together with the rate from column 2, since
                        // column 1 here holds the applicable percentage.
                        if (dt.Select("POS = '" + dt1.Rows[i][0].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND Rate= " + (dt1.Rows[i][2].ToString() != "" ? dt1.Rows[i][2].ToString() : "0") ?? "").Length == 0)
                        {
                            cmds = new MySqlCommand("Insert Into formgstr1taxliability (Gstr1Id,POS,Rate,SupplyType,AdvanceReceivedAmt,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,DifferentialPercent) values (@Gstr1Id,@POS,@Rate,@SupplyType,@AdvanceReceivedAmt,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@DifferentialPercent)", cnGST);

                            cmds.Parameters.AddWithValue("@Gstr1Id", cntSav);

                            if (dt1.Rows[i][2].ToString() != "")
                            {
                                dblRate = dt1.Rows[i][2].ToString();
                            }
                            else
                            {
                                dblRate = "0";
                            }

                            dblTaxableVal = Convert.ToDouble(string.IsNullOrEmpty(dt1.Rows[i][3].ToString()) ? 0 : dt1.Rows[i][3]);
                            // A blank cell, a single space or "0" means no differential and gives
                            // a factor of 1, which leaves the tax unchanged. Any other cell value
                            // is used as the multiplier as it stands.
                            double dblApplicablePct = (dt1.Rows[i][1].ToString() == "" || dt1.Rows[i][1].ToString() == " " || dt1.Rows[i][1].ToString() == "0") ? 1 : Convert.ToDouble(dt1.Rows[i][1]);

                            cmds.Parameters.AddWithValue("@POS", dt1.Rows[i][0].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                            if (gstin.ToString().Substring(0, 2).Trim() == dt1.Rows[i][0].ToString().Trim().PadLeft(2, '0').Substring(0, 2))
                            {
                                cmds.Parameters.AddWithValue("@IGSTAmt", 0);
                                // With rate 18, amount 10000 and a factor of 0.65, the tax is 1800
                                // × 0.65 = 1170, so CGST and SGST are 585 each.
                                cmds.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2 * dblApplicablePct);
                                cmds.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2 * dblApplicablePct);
                                cmds.Parameters.AddWithValue("@SupplyType", "INTRA");
                            }
                            else
                            {
                                // With the same numbers on an inter-state line, IGST is 18 × 10000
                                // / 100 × 0.65 = 1170.
                                cmds.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                cmds.Parameters.AddWithValue("@CGSTAmt", 0);
                                cmds.Parameters.AddWithValue("@SGSTAmt", 0);
                                cmds.Parameters.AddWithValue("@SupplyType", "INTER");
                            }

                            cmds.Parameters.AddWithValue("@Rate", dblRate);
                            cmds.Parameters.AddWithValue("@AdvanceReceivedAmt", dblTaxableVal);
                            cmds.Parameters.AddWithValue("@InvCessAmt", Convert.ToDouble(string.IsNullOrEmpty(dt1.Rows[i][4].ToString()) ? 0 : dt1.Rows[i][4]));
                            // Uses the same three blank markers as the factor, so
                            // DifferentialPercent is NULL exactly when the factor was 1.
                            if (dt1.Rows[i][1].ToString() == "" || dt1.Rows[i][1].ToString() == " " || dt1.Rows[i][1].ToString() == "0")
                            {
                                cmds.Parameters.AddWithValue("@DifferentialPercent", null);
                            }
                            else
                            {
                                // Stores the cell value itself rather than the factor. In this
                                // branch the cell is already known to be non-empty.
                                cmds.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(dt1.Rows[i][1].ToString()) ? 0 : dt1.Rows[i][1]));
                            }
                            cmds.ExecuteNonQuery();
                        }
                    }
                }
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // Tagged "AT," like the layout without a differential column, so strError does not
                // show which at$ layout failed.
                strError = strError + "AT,";
                return false;
            }
        }

        /// <summary>
        /// Chooses the ata$ importer by layout. The sheet is read once, and if any row's fourth
        /// column (F4) holds the heading "Applicable % of Tax Rate" the differential routine runs;
        /// otherwise the plain routine runs. Returns true in both cases, so a failure in the chosen
        /// routine shows only in strError.
        /// </summary>
        public bool ImpGSTR1ata()
        {
            //check Is Differential
            da = new OleDbDataAdapter("select * from [ata$] Where [F3] IS NOT NULL", con);
            da.TableMappings.Add("ata$", "TestTable");
            dbset = new DataSet();
            da.Fill(dbset);
            // F4 is the applicable-percentage column of the differential layout; in the plain
            // layout the same column holds the rate.
            if (dbset.Tables[0].Select("F4 = 'Applicable % of Tax Rate'").Length != 0)
            {
                ImpGSTR1ataWithDP();
            }
            else
            {
                // The chosen routine reads the sheet again itself and replaces da and dbset.
                ImpGSTR1ataold();
            }
            return true;
        }
        
        /// <summary>
        /// Import data from excel in gstr1 atamd
        /// </summary>
        public bool ImpGSTR1ataold()
        {
            // Reads ata$ without a differential column: column 0 is the financial-year label, 1
            // the original month, 2 the place of supply, 3 the rate, 4 the amount and 5 the cess.
            // Each stored line gets an OriginalMonth built from the year and month cells.
            MySqlTransaction tx = null;
            try
            {


                // The filter keeps lines whose third column, the place of supply, is filled. A
                // line holding only a year label is therefore dropped, and its label is never
                // read.
                da = new OleDbDataAdapter("select * from [ata$] Where [F3] IS NOT NULL", con);
                da.TableMappings.Add("ata$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dt1 = dbset.Tables[0];

                if (cnGST.State == System.Data.ConnectionState.Closed)
                    cnGST.Open();

                MySqlCommand cmd = new MySqlCommand();

                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=" + TPClientID + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod ?? "");
                var cntSav = cmd.ExecuteScalar();

                if (cntSav == null)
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

                    cntSav = cmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    cmd = new MySqlCommand("Delete from formgstr1taxliabilityamedment  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", cntSav);
                    cmd.ExecuteNonQuery();
                }

                string strSql = "Select * from formgstr1taxliabilityamedment  where Gstr1Id=@Gstr1Id";
                strSql = strSql != null ? strSql : "";

                cmd = new MySqlCommand(strSql, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", cntSav);
                MySqlDataAdapter da1 = new MySqlDataAdapter(cmd);
                DataTable dt = new DataTable("formgstr1taxliabilityamedment");
                da1.Fill(dt);

                MySqlCommand cmds = new MySqlCommand();
                // Both values carry over between lines. strFinYear keeps the last non-empty year
                // label and strOrgMonth the last computed year, so a line without its own label is
                // dated from the lines above it.
                string strOrgMonth = "";
                string strFinYear = "";
                for (int i = 0; i < dt1.Rows.Count; i++)
                {
                    // Skips the first fetched row, any line starting with the section title and
                    // the "Original Place Of Supply" heading line.
                    if (dt1.Rows.IndexOf(dt1.Rows[i]) >= 1 && dt1.Rows[i][0].ToString().ToString().StartsWith("Summary For Amended Tax Liability(Advance Received)") == false && dt1.Rows[i][2].ToString() != "Original Place Of Supply")
                    {
                            // Matches month cells starting with jan, feb or mar, ignoring case;
                            // only these lines take the year after the dash in the label.
                            MatchCollection match = Regex.Matches(dt1.Rows[i][1].ToString(), "^(?i)(jan(uary)?|feb(ruary)?|mar(ch)?)", RegexOptions.IgnoreCase);
                            // If the year cell is empty, the financial-year label of the row above
                            // is used, and this row's month takes its year from that label.
                            if (string.IsNullOrEmpty(dt1.Rows[i][0].ToString()) == false)
                            {
                                strFinYear = dt1.Rows[i][0].ToString();
                            }
                            if (strFinYear != "")
                            {
                                if (match.Count > 0)
                                {
                                    // For a label such as "2017-18", January to March give "20" +
                                    // "18" = "2018". A label without '-' makes index [1] throw,
                                    // which ends the import through the catch.
                                    strOrgMonth = "20" + strFinYear.Split('-')[1];
                                }
                                else
                                {
                                    // Every other month cell, including one naming no month, takes
                                    // the part before the dash, so "2017-18" gives "2017".
                                    strOrgMonth = strFinYear.Split('-')[0];
                                }
                            }

                            // orgMonth is the two-digit month followed by the year. "February"
                            // with "2017-18" gives "022018" and "April" gives "042017". It stays
                            // empty when the month cell matches no month.
                            string orgMonth = "";
                            DateTime mon = new DateTime(2017, 1, 1);
                            for (int j = 1; j <= 12; j++)
                            {
                                mon = new DateTime(2017, j, 1);
                                // Compares the upper-cased cell with the current culture's
                                // abbreviated month name, so the cell must begin with that
                                // abbreviation; the first match in calendar order wins.
                                if (dt1.Rows[i][1].ToString().ToUpper().StartsWith(mon.ToString("MMM").ToUpper()))
                                {
                                    orgMonth = j.ToString().PadLeft(2, '0') + strOrgMonth;
                                    break;
                                }
                            }
                        // The key joins column 2 as POS, column 3 as the rate and orgMonth. A line
                        // whose month was not recognised is compared against an empty
                        // OriginalMonth.
                        if (dt.Select("POS = '" + dt1.Rows[i][2].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND Rate= " + (dt1.Rows[i][3].ToString() != "" ? dt1.Rows[i][3].ToString() : "0") + " AND OriginalMonth = '" + orgMonth + "'" ?? "").Length == 0)
                        {
                            cmds = new MySqlCommand("Insert Into formgstr1taxliabilityamedment (Gstr1Id,OriginalMonth,POS,Rate,SupplyType,AdvanceReceivedAmt,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) values (@Gstr1Id,@OriginalMonth,@POS,@Rate,@SupplyType,@AdvanceReceivedAmt,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt)", cnGST);

                            cmds.Parameters.AddWithValue("@Gstr1Id", cntSav);
                            // OriginalMonth is stored in the MMYYYY form built above.
                            cmds.Parameters.AddWithValue("@OriginalMonth", orgMonth);
                            if (dt1.Rows[i][3].ToString() != "")
                            {
                                dblRate = dt1.Rows[i][3].ToString();
                            }
                            else
                            {
                                dblRate = "0";
                            }

                            dblTaxableVal = Convert.ToDouble(string.IsNullOrEmpty(dt1.Rows[i][4].ToString()) ? 0 : dt1.Rows[i][4]);

                            // POS comes from column 2 here; the INTRA/INTER choice and the tax
                            // split follow the same rule and numbers as the at$ import.
                            cmds.Parameters.AddWithValue("@POS", dt1.Rows[i][2].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                            if (gstin.ToString().Substring(0, 2).Trim() == dt1.Rows[i][2].ToString().Trim().PadLeft(2, '0').Substring(0, 2))
                            {
                                cmds.Parameters.AddWithValue("@IGSTAmt", 0);
                                cmds.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                cmds.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                cmds.Parameters.AddWithValue("@SupplyType", "INTRA");
                            }
                            else
                            {
                                cmds.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                cmds.Parameters.AddWithValue("@CGSTAmt", 0);
                                cmds.Parameters.AddWithValue("@SGSTAmt", 0);
                                cmds.Parameters.AddWithValue("@SupplyType", "INTER");
                            }

                            cmds.Parameters.AddWithValue("@Rate", dblRate);
                            cmds.Parameters.AddWithValue("@AdvanceReceivedAmt", dblTaxableVal);
                            // Column 5 is the cess; a blank cell becomes 0.
                            cmds.Parameters.AddWithValue("@InvCessAmt", Convert.ToDouble(string.IsNullOrEmpty(dt1.Rows[i][5].ToString()) ? 0 : dt1.Rows[i][5]));
                            cmds.ExecuteNonQuery();

                        }
                    }
                }
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // Failures in this sheet are tagged "ATA,", so callers can tell them apart from
                // "AT,".
                strError = strError + "ATA,";
                return false;
            }
        }
        /// <summary>
        /// Reads ata$ with a differential column: column 0 is the year label, 1 the original month,
        /// 2 the place of supply, 3 the applicable percentage, 4 the rate, 5 the amount and 6 the
        /// cess. OriginalMonth, the header and the transaction are handled as in ImpGSTR1ataold,
        /// and the tax is scaled by the percentage as in ImpGSTR1atWithDP.
        /// </summary>
        public bool ImpGSTR1ataWithDP()
        {
            MySqlTransaction tx = null;
            try
            {


                da = new OleDbDataAdapter("select * from [ata$] Where [F3] IS NOT NULL", con);
                da.TableMappings.Add("ata$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dt1 = dbset.Tables[0];

                if (cnGST.State == System.Data.ConnectionState.Closed)
                    cnGST.Open();

                MySqlCommand cmd = new MySqlCommand();

                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=" + TPClientID + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod ?? "");
                var cntSav = cmd.ExecuteScalar();

                if (cntSav == null)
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

                    cntSav = cmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    cmd = new MySqlCommand("Delete from formgstr1taxliabilityamedment  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", cntSav);
                    cmd.ExecuteNonQuery();
                }

                string strSql = "Select * from formgstr1taxliabilityamedment  where Gstr1Id=@Gstr1Id";
                strSql = strSql != null ? strSql : "";

                cmd = new MySqlCommand(strSql, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", cntSav);
                MySqlDataAdapter da1 = new MySqlDataAdapter(cmd);
                DataTable dt = new DataTable("formgstr1taxliabilityamedment");
                da1.Fill(dt);

                MySqlCommand cmds = new MySqlCommand();
                string strOrgMonth = "";
                string strFinYear = "";
                for (int i = 0; i < dt1.Rows.Count; i++)
                {
                    if (dt1.Rows.IndexOf(dt1.Rows[i]) >= 1 && dt1.Rows[i][0].ToString().ToString().StartsWith("Summary For Amended Tax Liability(Advance Received)") == false && dt1.Rows[i][2].ToString() != "Original Place Of Supply")
                    {
                            // Derives the year and month the same way as the plain amendment
                            // import, from columns 0 and 1.
                            MatchCollection match = Regex.Matches(dt1.Rows[i][1].ToString(), "^(?i)(jan(uary)?|feb(ruary)?|mar(ch)?)", RegexOptions.IgnoreCase);
                            if (string.IsNullOrEmpty(dt1.Rows[i][0].ToString()) == false)
                            {
                                strFinYear = dt1.Rows[i][0].ToString();
                            }
                            if (strFinYear != "")
                            {
                                if (match.Count > 0)
                                {
                                    strOrgMonth = "20" + strFinYear.Split('-')[1];
                                }
                                else
                                {
                                    strOrgMonth = strFinYear.Split('-')[0];
                                }
                            }

                            string orgMonth = "";
                            DateTime mon = new DateTime(2017, 1, 1);
                            for (int j = 1; j <= 12; j++)
                            {
                                mon = new DateTime(2017, j, 1);
                                if (dt1.Rows[i][1].ToString().ToUpper().StartsWith(mon.ToString("MMM").ToUpper()))
                                {
                                    orgMonth = j.ToString().PadLeft(2, '0') + strOrgMonth;
                                    break;
                                }
                            }
                        // Duplicates are checked on POS, rate and original month, so amendments to
                        // different original months with the same POS and rate are all kept.
                        if (dt.Select("POS = '" + dt1.Rows[i][2].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND Rate= " + (dt1.Rows[i][4].ToString() != "" ? dt1.Rows[i][4].ToString() : "0") + " AND OriginalMonth = '" + orgMonth + "'" ?? "").Length == 0)
                        {
                            cmds = new MySqlCommand("Insert Into formgstr1taxliabilityamedment (Gstr1Id,OriginalMonth,POS,Rate,SupplyType,AdvanceReceivedAmt,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,DifferentialPercent) values (@Gstr1Id,@OriginalMonth,@POS,@Rate,@SupplyType,@AdvanceReceivedAmt,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@DifferentialPercent)", cnGST);

                            cmds.Parameters.AddWithValue("@Gstr1Id", cntSav);
                            cmds.Parameters.AddWithValue("@OriginalMonth", orgMonth);
                            if (dt1.Rows[i][4].ToString() != "")
                            {
                                dblRate = dt1.Rows[i][4].ToString();
                            }
                            else
                            {
                                dblRate = "0";
                            }

                            dblTaxableVal = Convert.ToDouble(string.IsNullOrEmpty(dt1.Rows[i][5].ToString()) ? 0 : dt1.Rows[i][5]);
                            // Column 3 becomes the factor; a blank cell, a single space or "0"
                            // gives 1.
                            double dblApplicablePct = (dt1.Rows[i][3].ToString() == "" || dt1.Rows[i][3].ToString() == " " || dt1.Rows[i][3].ToString() == "0") ? 1 : Convert.ToDouble(dt1.Rows[i][3]);

                            cmds.Parameters.AddWithValue("@POS", dt1.Rows[i][2].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                            if (gstin.ToString().Substring(0, 2).Trim() == dt1.Rows[i][2].ToString().Trim().PadLeft(2, '0').Substring(0, 2))
                            {
                                cmds.Parameters.AddWithValue("@IGSTAmt", 0);
                                // Rate 12 on 5000 with a factor of 0.65 gives 600 × 0.65 = 390, so
                                // CGST and SGST are 195 each.
                                cmds.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2 * dblApplicablePct);
                                cmds.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2 * dblApplicablePct);
                                cmds.Parameters.AddWithValue("@SupplyType", "INTRA");
                            }
                            else
                            {
                                // Inter-state lines put the whole scaled tax into IGST, which is
                                // 390 in the same example.
                                cmds.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                cmds.Parameters.AddWithValue("@CGSTAmt", 0);
                                cmds.Parameters.AddWithValue("@SGSTAmt", 0);
                                cmds.Parameters.AddWithValue("@SupplyType", "INTER");
                            }

                            cmds.Parameters.AddWithValue("@Rate", dblRate);
                            cmds.Parameters.AddWithValue("@AdvanceReceivedAmt", dblTaxableVal);
                            cmds.Parameters.AddWithValue("@InvCessAmt", Convert.ToDouble(string.IsNullOrEmpty(dt1.Rows[i][6].ToString()) ? 0 : dt1.Rows[i][6]));
                            // DifferentialPercent is NULL for the same markers that gave a factor
                            // of 1; otherwise it holds the column 3 value.
                            if (dt1.Rows[i][3].ToString() == "" || dt1.Rows[i][3].ToString() == " " || dt1.Rows[i][3].ToString() == "0")
                            {
                                cmds.Parameters.AddWithValue("@DifferentialPercent", null);
                            }
                            else
                            {
                                cmds.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(dt1.Rows[i][3].ToString()) ? 0 : dt1.Rows[i][3]));
                            }
                            cmds.ExecuteNonQuery();

                        }
                    }
                }
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = strError + "ATA,";
                return false;
            }
        }

        /// <summary>
        /// Chooses the atadj$ importer by layout. Rows with a filled first column are read, and if
        /// any row's second column (F2) holds "Applicable % of Tax Rate" ImpGSTR1atadjWithDP runs;
        /// otherwise ImpGSTR1atadjold runs.
        /// </summary>
        public bool ImpGSTR1atadj()
        {
            //check Is Differential
            da = new OleDbDataAdapter("select * from [atadj$] Where [F1] IS NOT NULL", con);
            da.TableMappings.Add("atadj$", "TestTable");
            dbset = new DataSet();
            da.Fill(dbset);
            // Unlike the ata$ probe, this one filters on F1 and looks for the heading in F2.
            if (dbset.Tables[0].Select("F2 = 'Applicable % of Tax Rate'").Length != 0)
            {
                ImpGSTR1atadjWithDP();
            }
            else
            {
                ImpGSTR1atadjold();
            }
            // Returns true whatever the chosen routine returned.
            return true;
        }
    }
}
