/*
 * Imports three GSTR1A advance sheets into MySQL tables. The sheets are ata (amended advances
 * received), atadj (advances adjusted) and atadja (amended advance adjustments); they are read
 * through the OleDb connection con, and the MySQL tables are reached through cnGST. Each import
 * finds or creates the saved GSTR1A header row in FormGstr1 for TPClientID and filingPeriod, opens
 * a transaction, clears non-uploaded rows unless AppendON is set, and inserts one row for each
 * sheet line whose key is not already stored. Tax goes to CGST and SGST halves when the place of
 * supply matches the first two characters of gstin, and to IGST otherwise. The atadj and atadja
 * entry points look for an 'Applicable % of Tax Rate' header cell to pick a column layout. The
 * methods share the fields da, dbset, dblRate and dblTaxableVal, and a failed import appends a
 * section tag to strError.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.OleDb;
using MySql.Data.MySqlClient;
using System.Text.RegularExpressions;
using EvviTo.API;
using System.Windows;
using System.Data.SqlClient;
using Notifications.Wpf;
using System.Windows.Threading;
using GenerateUDIN;
using EvviTo.Controls.GSTR;
using System.ComponentModel;
using TaxPro.Update;
using System.Runtime.Serialization.Json;
using RestSharp;
using Microsoft.Win32.TaskScheduler;
using LorlaBex;
using EvviTo.Controls;
using System.Security.Permissions;

namespace EvviTo
{
    public partial class ImpExTempViewModel : Workspace, INotifyPropertyChanged
    {
        //------------------------Apr-2018 Structure
        #region Amendment in GSTR1 of outward supplies
        public bool ImpGSTR1AataWithDP()
        {
            // Declared before the try so the catch block can tell whether the transaction was
            // started; a failure before BeginTransaction skips the rollback.
            MySqlTransaction tx = null;
            try
            {
                //advance tax received  15
                da = new OleDbDataAdapter("select * from [ata$] Where [F3] IS NOT NULL", con);

                // The query's Where clause drops every sheet row whose third column is blank; in
                // this layout that column is the place of supply. The loop below reads
                // dbset.Tables[0] by position.
                da.TableMappings.Add("ata$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dt = dbset.Tables[0];

                // The connection is opened only when closed, and this method does not close it
                // again, so it stays open after the import.
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                MySqlCommand cmd = new MySqlCommand();
                string strYear = "";
                string strFinYear = "";
                // ExecuteScalar returns the first column of the first row, and the order by makes
                // that the lowest Gstr1Id when several saved GSTR1A headers exist for the same
                // client and period.
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);

                var iStatId = cmd.ExecuteScalar();

                // A null result means no saved GSTR1A header exists yet for this client and filing
                // period.
                if (iStatId == null)
                {
                    //To insert form data
                    cmd = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) " +
                       "Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName)" +
                       ";Select LAST_INSERT_ID()", cnGST);

                    // The new header carries zero turnover and empty version, hash and mode
                    // values. It is inserted before BeginTransaction, so a later rollback of the
                    // sheet rows leaves this header row in place.
                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@AppVersion", "");
                    cmd.Parameters.AddWithValue("@HashCode", "");
                    cmd.Parameters.AddWithValue("@AppMode", "");
                    cmd.Parameters.AddWithValue("@FormName", "GSTR1A");

                    // The trailing Select LAST_INSERT_ID() supplies the new Gstr1Id, so iStatId
                    // holds an id on both paths.
                    iStatId = cmd.ExecuteScalar();
                }
                // Only the delete and the row inserts that follow fall inside this transaction.
                tx = cnGST.BeginTransaction();
                // In replace mode, rows flagged 'U' survive the delete. The IS NULL test is needed
                // because ctlUploadFlag <> 'U' is not true for a NULL flag in SQL, so without it
                // unflagged rows would never be deleted.
                if (AppendON == false)
                {
                    cmd = new MySqlCommand("Delete from formgstr1taxliabilityamedment  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", iStatId);
                    cmd.ExecuteNonQuery();
                }

                // This snapshot is taken once, after the delete. It holds only the uploaded rows
                // in replace mode, or every stored row for this header in append mode, and serves
                // only as the duplicate lookup.
                cmd = new MySqlCommand("Select * from formgstr1taxliabilityamedment  where Gstr1Id=@Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", iStatId);

                MySqlDataAdapter da1 = new MySqlDataAdapter(cmd);
                DataTable dbData = new DataTable("formgstr1taxliabilityamedment");
                da1.Fill(dbData);

                //To Insert data of tax liability d
                foreach (System.Data.DataRow row in dt.Rows)
                {
                    // The first row read is always skipped, and so are the summary banner and any
                    // repeated header line. IndexOf scans the table for every row.
                    if (dt.Rows.IndexOf(row) >= 1 && !(row[0].ToString().StartsWith("Summary For Amended Tax Liability(Advance Received)")) && row[2].ToString() != "Original Place Of Supply")
                    {
                            // The match succeeds for a month cell beginning with Jan, Feb or Mar,
                            // spelled short or in full, in any case.
                            MatchCollection collection = Regex.Matches(row[1].ToString(), @"^(?i)(jan(uary)?|feb(ruary)?|mar(ch)?)", RegexOptions.IgnoreCase);
                            // If the financial-year cell is blank, the previous row's financial
                            // year is used, so a year on the first data row carries down to later
                            // rows.
                            if (!String.IsNullOrEmpty(row[0].ToString()))
                                strFinYear = row[0].ToString();
                            // Example: with a year cell of '2017-18', a 'Jan' row gets '20' + '18'
                            // = '2018' and an 'Apr' row gets '2017'. A year cell with no '-'
                            // throws at Split(...)[1] on a Jan to Mar row, which ends the import
                            // in the catch block. While no year has been seen, strYear keeps its
                            // previous value, which starts as an empty string.
                            if (!String.IsNullOrEmpty(strFinYear))
                            {
                                if (collection.Count > 0)
                                    strYear = "20" + strFinYear.Split('-')[1];
                                else
                                    strYear = strFinYear.Split('-')[0];
                            }
                            string strMonth = "";
                            // The date only supplies an abbreviated month name; the year 2017
                            // plays no other part.
                            DateTime dtm = new DateTime(2017, 1, 1);

                            // The month cell is upper-cased and compared with each upper-cased
                            // abbreviated name of the current culture, so 'January' matches i = 1
                            // and yields '01' + '2018' = '012018'. A cell that matches no month
                            // leaves strMonth empty, and the row is then keyed and stored with an
                            // empty OriginalMonth.
                            for (int i = 1; i <= 12; i++)
                            {
                                dtm = new DateTime(2017, i, 1);
                                if (row[1].ToString().ToUpper().StartsWith(dtm.ToString("MMM").ToUpper()))
                                {
                                    strMonth = i.ToString().PadLeft(2, '0') + strYear;
                                    break;
                                }
                            }
                        // A row is inserted only if no stored row has the same place of supply,
                        // rate and original month. Rows kept from an earlier upload therefore
                        // block a re-import of the same key. dbData is filled once before the
                        // loop, so two sheet rows with the same key are both inserted.
                        if (dbData.Select("POS = '" + row[2].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND Rate= " + (row[4].ToString() != "" ? row[4].ToString() : "0") + " AND OriginalMonth = '" + strMonth + "'").Length == 0)
                        {
                            // Each command is built fresh for one row and runs on cnGST inside the
                            // open transaction.
                            cmd = new MySqlCommand("Insert Into formgstr1taxliabilityamedment (Gstr1Id,OriginalMonth,POS,Rate,SupplyType,AdvanceReceivedAmt,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,DifferentialPercent) values (@Gstr1Id,@OriginalMonth,@POS,@Rate,@SupplyType,@AdvanceReceivedAmt,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@DifferentialPercent)", cnGST);
                            cmd.Parameters.AddWithValue("@Gstr1Id", iStatId);
                            cmd.Parameters.AddWithValue("@OriginalMonth", strMonth);
                            if (row[4].ToString() != "")
                            {
                                dblRate = row[4].ToString();
                            }
                            else
                            {
                                dblRate = "0";
                            }

                            // The cell object itself is converted, so a numeric cell passes
                            // straight through, and a blank advance amount counts as 0.
                            dblTaxableVal = Convert.ToDouble(string.IsNullOrEmpty(row[5].ToString()) ? 0 : row[5]);
                            // A blank, single-space or '0' applicable-percent cell becomes a
                            // factor of 1, which leaves the tax unscaled. Any other value scales
                            // every tax amount below; for example rate 18, amount 1000 and a cell
                            // value of 0.65 give 18 * 1000 / 100 * 0.65 = 117.
                            double dblApplicablePct = (row[3].ToString() == "" || row[3].ToString() == " " || row[3].ToString() == "0") ? 1 : Convert.ToDouble(row[3]);

                            // The place of supply is stored as its first two characters after
                            // trimming and zero padding: '7' becomes '07', and '29-Karnataka'
                            // becomes '29'.
                            cmd.Parameters.AddWithValue("@POS", row[2].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                            // Intra-state when the first two characters of gstin equal that
                            // place-of-supply code. Example: rate 18, amount 1000, factor 1 gives
                            // CGST = 18 / 100 * 1000 / 2 = 90, SGST 90 and IGST 0.
                            if (gstin.ToString().Substring(0, 2).Trim() == row[2].ToString().Trim().PadLeft(2, '0').Substring(0, 2))
                            {
                                cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                cmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2 * dblApplicablePct);
                                cmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2 * dblApplicablePct);
                                cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                            }
                            else
                            {
                                // Inter-state: the same example gives IGST = 18 * 1000 / 100 =
                                // 180, with CGST and SGST both 0.
                                cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                            }
                            cmd.Parameters.AddWithValue("@Rate", dblRate);
                            cmd.Parameters.AddWithValue("@AdvanceReceivedAmt", dblTaxableVal);
                            // Cess comes from the seventh column, and a blank cell becomes 0.
                            cmd.Parameters.AddWithValue("@InvCessAmt", Convert.ToDouble(string.IsNullOrEmpty(row[6].ToString()) ? 0 : row[6]));
                            // The same blank, space or '0' test that set the factor to 1 passes
                            // null here, so a stored row shows whether the tax was scaled.
                            // Otherwise the raw cell value is stored.
                            if (row[3].ToString() == "" || row[3].ToString() == " " || row[3].ToString() == "0")
                            { cmd.Parameters.AddWithValue("@DifferentialPercent", null); }
                            else
                            { cmd.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(row[3].ToString()) ? 0 : row[3])); }
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                // Commit happens only after every sheet row is processed, so a single bad row
                // rolls back the delete and all inserts of this run.
                tx.Commit();
                return true;
            }
            catch (Exception err)
            {
                // Rollback errors are swallowed so that logging and the error tag still happen.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(err, prgBar);
                // strError collects comma-terminated section tags, so several failed imports can
                // be listed together.
                strError += "ATA,";
                return false;
            }
        }

        /// <summary>
        /// Reads the atadj sheet only to choose a layout. The chosen method reads the sheet again
        /// and replaces da and dbset. The returned true does not reflect the chosen import's
        /// result, while an exception from this method's own read reaches the caller.
        /// </summary>
        public bool ImpGSTR1Aatadj()
        {
            //------------------------Apr-2018 Structure
            //tax paid against advance section 17
            da = new OleDbDataAdapter("select * from [atadj$] Where [F1] IS NOT NULL", con);
            da.TableMappings.Add("atadj$", "TestTable");
            dbset = new DataSet();
            da.Fill(dbset);
            // F2 is the second column. Any row holding the header text 'Applicable % of Tax Rate'
            // there selects the layout with an applicable-percent column; otherwise the
            // four-column layout is used.
            if (dbset.Tables[0].Select("F2 = 'Applicable % of Tax Rate'").Length > 0)
                ImpGSTR1AatadjWithDP();
            else
                ImpGSTR1Aatadjold();

            return true;
        }

        /// <summary>
        /// Layout without applicable percent: the columns are place of supply, rate, advance
        /// adjusted and cess. Rows go to formgstr1taxpaid, and a failure tags 'ATADJ,'.
        /// </summary>
        public bool ImpGSTR1Aatadjold()
        {
            MySqlTransaction tx = null;
            try
            {
                // The Where clause drops rows whose first column, the place of supply, is blank.
                da = new OleDbDataAdapter("select * from [atadj$] Where [F1] IS NOT NULL", con);
                da.TableMappings.Add("atadj$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dt = dbset.Tables[0];

                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                MySqlCommand cmd = new MySqlCommand();
                // The header lookup and creation below follow the same steps as the ata import,
                // including creation outside the transaction.
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);

                var iStatId = cmd.ExecuteScalar();

                if (iStatId == null)
                {
                    //To insert form data
                    cmd = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) " +
                       "Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName)" +
                       ";Select LAST_INSERT_ID()", cnGST);

                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@AppVersion", "");
                    cmd.Parameters.AddWithValue("@HashCode", "");
                    cmd.Parameters.AddWithValue("@AppMode", "");
                    cmd.Parameters.AddWithValue("@FormName", "GSTR1A");

                    iStatId = cmd.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // Replace mode keeps rows flagged 'U'. Those kept rows then block re-insertion
                    // of the same place of supply and rate through the lookup below.
                    cmd = new MySqlCommand("Delete from formgstr1taxpaid  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", iStatId);
                    cmd.ExecuteNonQuery();
                }

                cmd = new MySqlCommand("Select * from formgstr1taxpaid  where Gstr1Id=@Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", iStatId);

                MySqlDataAdapter da1 = new MySqlDataAdapter(cmd);
                DataTable dbData = new DataTable("formgstr1taxpaid");
                da1.Fill(dbData);
                //To Insert data of tax paid reversal d
                foreach (System.Data.DataRow row in dt.Rows)
                {
                    // The first row read is skipped.
                    if (dt.Rows.IndexOf(row) >= 1)
                    {
                        // Unlike the ata import, these are exact matches, so a summary or header
                        // cell with any extra text is treated as a data row.
                        if (row[0].ToString() != "Summary For Advance Adjusted (11B)" && row[0].ToString() != "Place Of Supply")
                        {
                            // The key here is place of supply and rate only, with no month. The
                            // table is loaded once, so two sheet rows with the same key are both
                            // inserted. The rate text goes into the filter expression unconverted,
                            // so a non-numeric rate throws and ends the import.
                            if (dbData.Select("POS = '" + row[0].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND Rate= " + (row[1].ToString() != "" ? row[1].ToString() : "0")).Length == 0)
                            {
                                cmd = new MySqlCommand("Insert Into formgstr1taxpaid (Gstr1Id,POS,Rate,SupplyType,AdvanceAdjustedAmount,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) values (@Gstr1Id,@POS,@Rate,@SupplyType,@AdvanceAdjustedAmount,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt)", cnGST);
                                cmd.Parameters.AddWithValue("@Gstr1Id", iStatId);
                                if (row[1].ToString() != "")
                                {
                                    dblRate = row[1].ToString();
                                }
                                else
                                {
                                    dblRate = "0";
                                }

                                // A blank advance-adjusted amount counts as 0.
                                dblTaxableVal = Convert.ToDouble(string.IsNullOrEmpty(row[2].ToString()) ? 0 : row[2]);


                                cmd.Parameters.AddWithValue("@POS", row[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                // Intra-state test as in the ata import. Example: rate 12, amount
                                // 500 gives CGST = 12 / 100 * 500 / 2 = 30, SGST 30 and IGST 0,
                                // with no percent factor in this layout.
                                if (gstin.ToString().Substring(0, 2).Trim() == row[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2))
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                    cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                                }
                                else
                                {
                                    // Inter-state: the same example gives IGST = 12 * 500 / 100 =
                                    // 60.
                                    cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                                }
                                cmd.Parameters.AddWithValue("@Rate", dblRate);
                                cmd.Parameters.AddWithValue("@AdvanceAdjustedAmount", dblTaxableVal);
                                // Cess comes from the fourth column, and a blank cell becomes 0.
                                // DifferentialPercent is not written in this layout.
                                cmd.Parameters.AddWithValue("@InvCessAmt", Convert.ToDouble(string.IsNullOrEmpty(row[3].ToString()) ? 0 : row[3]));
                                cmd.ExecuteNonQuery();
                            }//end IF
                        }
                    }
                }
                // Commit happens after all rows, so any failure rolls back both the delete and the
                // inserts.
                tx.Commit();
                return true;
            }
            catch (Exception err)
            {
                // Rollback errors are ignored so that logging and tagging still run.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(err, prgBar);
                strError += "ATADJ,";
                return false;
            }
        }

        /// <summary>
        /// Layout with applicable percent: the columns are place of supply, applicable percent,
        /// rate, advance adjusted and cess. Rows go to formgstr1taxpaid, the same table as the
        /// layout without the percent, and a failure tags 'ATADJ,'.
        /// </summary>
        public bool ImpGSTR1AatadjWithDP()
        {
            MySqlTransaction tx = null;
            try
            {
                da = new OleDbDataAdapter("select * from [atadj$] Where [F1] IS NOT NULL", con);
                da.TableMappings.Add("atadj$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dt = dbset.Tables[0];

                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                MySqlCommand cmd = new MySqlCommand();
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);

                var iStatId = cmd.ExecuteScalar();

                if (iStatId == null)
                {
                    //To insert form data
                    cmd = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) " +
                       "Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName)" +
                       ";Select LAST_INSERT_ID()", cnGST);

                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@AppVersion", "");
                    cmd.Parameters.AddWithValue("@HashCode", "");
                    cmd.Parameters.AddWithValue("@AppMode", "");
                    cmd.Parameters.AddWithValue("@FormName", "GSTR1A");

                    iStatId = cmd.ExecuteScalar();
                }
                // The transaction starts after the header row is found or created, so the header
                // row outlives any rollback.
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // The rows removed are those whose upload flag is not 'U' or is NULL.
                    cmd = new MySqlCommand("Delete from formgstr1taxpaid  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", iStatId);
                    cmd.ExecuteNonQuery();
                }

                cmd = new MySqlCommand("Select * from formgstr1taxpaid  where Gstr1Id=@Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", iStatId);

                MySqlDataAdapter da1 = new MySqlDataAdapter(cmd);
                DataTable dbData = new DataTable("formgstr1taxpaid");
                da1.Fill(dbData);
                //To Insert data of tax paid reversal d 
                foreach (System.Data.DataRow row in dt.Rows)
                {
                    // The first row read is skipped.
                    if (dt.Rows.IndexOf(row) >= 1)
                    {
                        if (row[0].ToString() != "Summary For Advance Adjusted (11B)" && row[0].ToString() != "Place Of Supply")
                        {
                            // The key is place of supply and rate, read from the third column in
                            // this layout. A blank rate matches stored rows with rate 0.
                            if (dbData.Select("POS = '" + row[0].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND Rate= " + (row[2].ToString() != "" ? row[2].ToString() : "0")).Length == 0)
                            {
                                cmd = new MySqlCommand("Insert Into formgstr1taxpaid (Gstr1Id,POS,Rate,SupplyType,AdvanceAdjustedAmount,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,DifferentialPercent) values (@Gstr1Id,@POS,@Rate,@SupplyType,@AdvanceAdjustedAmount,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@DifferentialPercent)", cnGST);
                                cmd.Parameters.AddWithValue("@Gstr1Id", iStatId);
                                if (row[2].ToString() != "")
                                {
                                    dblRate = row[2].ToString();
                                }
                                else
                                {
                                    dblRate = "0";
                                }

                                // The advance-adjusted amount comes from the fourth column, and a
                                // blank cell becomes 0.
                                dblTaxableVal = Convert.ToDouble(string.IsNullOrEmpty(row[3].ToString()) ? 0 : row[3]);
                                // The factor is 1 for a blank, single-space or '0' cell. Example:
                                // rate 5, amount 2000, cell 0.65 gives a tax of 5 * 2000 / 100 *
                                // 0.65 = 65.
                                double dblApplicablePct = (row[1].ToString() == "" || row[1].ToString() == " " || row[1].ToString() == "0") ? 1 : Convert.ToDouble(row[1]);


                                cmd.Parameters.AddWithValue("@POS", row[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                // Intra-state when the first two characters of gstin equal the
                                // padded place-of-supply code. Each half is (rate / 100 * amount)
                                // / 2 scaled by the factor, so the example above gives CGST 32.5
                                // and SGST 32.5.
                                if (gstin.ToString().Substring(0, 2).Trim() == row[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2))
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2 * dblApplicablePct);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2 * dblApplicablePct);
                                    cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                                }
                                else
                                {
                                    // Inter-state puts the whole scaled tax, 65 in the example,
                                    // into IGST.
                                    cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                                }
                                cmd.Parameters.AddWithValue("@Rate", dblRate);
                                cmd.Parameters.AddWithValue("@AdvanceAdjustedAmount", dblTaxableVal);
                                // Cess comes from the fifth column, and a blank cell becomes 0.
                                cmd.Parameters.AddWithValue("@InvCessAmt", Convert.ToDouble(string.IsNullOrEmpty(row[4].ToString()) ? 0 : row[4]));
                                // Null is stored when the factor defaulted to 1; otherwise the
                                // cell value is stored as entered.
                                if (row[1].ToString() == "" || row[1].ToString() == " " || row[1].ToString() == "0")
                                { cmd.Parameters.AddWithValue("@DifferentialPercent", null); }
                                else
                                { cmd.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(row[1].ToString()) ? 0 : row[1])); }
                                cmd.ExecuteNonQuery();
                            }//end IF
                        }
                    }
                }
                // Commit happens only after the loop finishes without an exception.
                tx.Commit();
                return true;
            }
            catch (Exception err)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(err, prgBar);
                // The same tag as the layout without the percent, so strError does not show which
                // layout failed.
                strError += "ATADJ,";
                return false;
            }
        }

        /// <summary>
        /// Reads the atadja sheet to choose a layout. When the marker is found the sheet goes to
        /// ImpGSTR1AatadjaWithDP, otherwise to ImpGSTR1Aatadjaold. The returned true does not
        /// reflect that call's result.
        /// </summary>
        public bool ImpGSTR1Aatadja()
        {
            //--------------------Apr-2018 structure
            //negative section 20
            da = new OleDbDataAdapter("select * from [atadja$] Where [F3] IS NOT NULL", con);
            da.TableMappings.Add("atadja$", "TestTable");
            dbset = new DataSet();
            da.Fill(dbset);
            // F4 is the fourth column; a row holding 'Applicable % of Tax Rate' there selects the
            // layout with applicable percent.
            if (dbset.Tables[0].Select("F4 = 'Applicable % of Tax Rate'").Length > 0)
                ImpGSTR1AatadjaWithDP();
            else
                ImpGSTR1Aatadjaold();
            return true;
        }

        /// <summary>
        /// Layout without applicable percent: the columns are financial year, month, place of
        /// supply, rate, advance adjusted and cess. Rows go to formgstr1taxpaidamedment, and a
        /// failure tags 'ATADJA,'.
        /// </summary>
        public bool ImpGSTR1Aatadjaold()
        {
            MySqlTransaction tx = null;
            try
            {
                // The Where clause drops rows whose third column, the place of supply, is blank.
                da = new OleDbDataAdapter("select * from [atadja$] Where [F3] IS NOT NULL", con);

                da.TableMappings.Add("atadja$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dt = dbset.Tables[0];

                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                MySqlCommand cmd = new MySqlCommand();
                // strYear and strFinYear live outside the row loop, so their values carry from one
                // row to the next.
                string strYear = "";
                string strFinYear = "";
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                // The lowest matching Gstr1Id is used; when none exists, a header is created
                // below, before the transaction begins.
                var iStatId = cmd.ExecuteScalar();
                if (iStatId == null)
                {
                    //To insert form data
                    cmd = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) " +
                       "Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName)" +
                       ";Select LAST_INSERT_ID()", cnGST);

                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@AppVersion", "");
                    cmd.Parameters.AddWithValue("@HashCode", "");
                    cmd.Parameters.AddWithValue("@AppMode", "");
                    cmd.Parameters.AddWithValue("@FormName", "GSTR1A");

                    iStatId = cmd.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // Replace mode removes only rows whose upload flag is not 'U' or is NULL.
                    cmd = new MySqlCommand("Delete from formgstr1taxpaidamedment  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", iStatId);
                    cmd.ExecuteNonQuery();
                }

                // Loaded once, after the delete, so rows inserted during the loop are not seen by
                // the duplicate check.
                cmd = new MySqlCommand("Select * from formgstr1taxpaidamedment  where Gstr1Id=@Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", iStatId);

                MySqlDataAdapter da1 = new MySqlDataAdapter(cmd);
                DataTable dbData = new DataTable("formgstr1taxpaidamedment");
                da1.Fill(dbData);

                //To Insert data of tax paid reversal d
                foreach (System.Data.DataRow row in dt.Rows)
                {
                    // The first row read, the summary banner (matched by prefix) and repeated
                    // header lines are skipped.
                    if (dt.Rows.IndexOf(row) >= 1 && !(row[0].ToString().StartsWith("Summary For Amendement Of Adjustment Advances")) && row[2].ToString() != "Original Place Of Supply")
                    {

                            // Months January to March take the second year of the financial-year
                            // cell, and other months take the first. A blank year cell reuses the
                            // previous row's financial year.
                            MatchCollection collection = Regex.Matches(row[1].ToString(), @"^(?i)(jan(uary)?|feb(ruary)?|mar(ch)?)", RegexOptions.IgnoreCase);
                            if (!String.IsNullOrEmpty(row[0].ToString()))
                                strFinYear = row[0].ToString();
                            // Example: a '2018-19' year with 'Feb' gives '2019', and with 'Nov'
                            // gives '2018'. A Jan to Mar row under a year cell with no '-' throws
                            // and ends the import.
                            if (!String.IsNullOrEmpty(strFinYear))
                            {
                                if (collection.Count > 0)
                                    strYear = "20" + strFinYear.Split('-')[1];
                                else
                                    strYear = strFinYear.Split('-')[0];
                            }
                            string strMonth = "";
                            DateTime dtm = new DateTime(2017, 1, 1);

                            // Matches the upper-cased month cell against each upper-cased
                            // abbreviated month name of the current culture; 'Feb' under '2018-19'
                            // yields '02' + '2019' = '022019'.
                            for (int i = 1; i <= 12; i++)
                            {
                                dtm = new DateTime(2017, i, 1);
                                if (row[1].ToString().ToUpper().StartsWith(dtm.ToString("MMM").ToUpper()))
                                {
                                    strMonth = i.ToString().PadLeft(2, '0') + strYear;
                                    break;
                                }
                            }
                        // The duplicate check keys on the place of supply, the rate and the
                        // original month.
                        if (dbData.Select("POS = '" + row[2].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND Rate= " + (row[3].ToString() != "" ? row[3].ToString() : "0") + " AND OriginalMonth = '" + strMonth + "'").Length == 0)
                        {
                            cmd = new MySqlCommand("Insert Into formgstr1taxpaidamedment (Gstr1Id,OriginalMonth,POS,Rate,SupplyType,AdvanceAdjustedAmount,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) values (@Gstr1Id,@OriginalMonth,@POS,@Rate,@SupplyType,@AdvanceAdjustedAmount,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt)", cnGST);
                            cmd.Parameters.AddWithValue("@Gstr1Id", iStatId);
                            cmd.Parameters.AddWithValue("@OriginalMonth", strMonth);
                            if (row[3].ToString() != "")
                            {
                                dblRate = row[3].ToString();
                            }
                            else
                            {
                                dblRate = "0";
                            }

                            // The advance-adjusted amount comes from the fifth column, and a blank
                            // cell becomes 0.
                            dblTaxableVal = Convert.ToDouble(string.IsNullOrEmpty(row[4].ToString()) ? 0 : row[4]);


                            cmd.Parameters.AddWithValue("@POS", row[2].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                            // Intra-state when the place-of-supply code equals the first two
                            // characters of gstin. Example: rate 18, amount 1000 gives CGST 90,
                            // SGST 90 and IGST 0, with no percent factor.
                            if (gstin.ToString().Substring(0, 2).Trim() == row[2].ToString().Trim().PadLeft(2, '0').Substring(0, 2))
                            {
                                cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                cmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                cmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                            }
                            else
                            {
                                // Inter-state: the same example gives IGST 180.
                                cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                            }
                            cmd.Parameters.AddWithValue("@Rate", dblRate);
                            cmd.Parameters.AddWithValue("@AdvanceAdjustedAmount", dblTaxableVal);
                            // Cess comes from the sixth column, and a blank cell becomes 0.
                            cmd.Parameters.AddWithValue("@InvCessAmt", Convert.ToDouble(string.IsNullOrEmpty(row[5].ToString()) ? 0 : row[5]));
                            cmd.ExecuteNonQuery();
                        }//end IF
                    }
                }
                // Commit happens only when every row succeeded; otherwise the catch rolls back the
                // delete and the inserts.
                tx.Commit();
                return true;
            }
            catch (Exception err)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(err, prgBar);
                // The tag 'ATADJA,' tells this failure apart from the atadj imports in strError.
                strError += "ATADJA,";
                return false;
            }
        }
        #endregion Amendment in GSTR1 of outward supplies
    }


}
