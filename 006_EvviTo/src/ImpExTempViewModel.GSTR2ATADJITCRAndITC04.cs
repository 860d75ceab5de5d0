/*
 * Copies three worksheets from the Excel workbook open on con into MySQL tables through cnGST, for
 * the current client (TPClientID) and filing period. Each method does the same steps in order. It
 * fills a DataTable from its sheet and finds or creates the parent header row that its child rows
 * point to. It then opens a transaction, clears older child rows unless AppendON is set, inserts
 * the parsed rows and commits. Any exception rolls back, is logged through Logger.DBError with
 * prgBar, and leaves a message in strError. The header row is written before the transaction
 * starts, so it stays even when the child writes are rolled back.
 */
#pragma warning disable IDE0044 // Make field readonly

using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Windows;
using System.Linq;
using Microsoft.Win32;
using Caliburn.Micro;
using MySql.Data.MySqlClient;
using EvviTo.Controls;

namespace EvviTo
{
    public partial class ImpExTempViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// Imports the advance tax adjustment sheet into formgstr2taxpaid for the current client
        /// and filing period. The delete and the rows written before a failure are rolled back.
        /// </summary>
        public bool ImpGSTR2atadj()
        {
            // Stays null until BeginTransaction succeeds, so the catch block rolls back only when
            // a transaction was actually opened.
            MySqlTransaction tx = null;
            try
            {
                //Fetch data from the file.
                var adapter = new OleDbDataAdapter("select * from [atadj$] Where [F1] IS NOT NULL", con);
                adapter.TableMappings.Add("atadj$", "TestTable");
                DataSet ds = new DataSet();
                adapter.Fill(ds);
                // The whole sheet is buffered in this table before con is closed, so the workbook
                // connection is no longer needed for the rest of the import.
                DataTable impdt = ds.Tables[0];

                //Enter file data into database
                con.Close();
                if (cnGST.State == ConnectionState.Closed) { cnGST.Open(); }
                MySqlCommand cmGST = new MySqlCommand();
                // When several 'Saved Data' headers exist for this client and period, ordering by
                // Gstr2Id makes ExecuteScalar return the lowest id, so repeated imports attach to
                // the same header.
                cmGST = new MySqlCommand("Select Gstr2Id from formgstr2 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by Gstr2Id", cnGST);
                cmGST.Parameters.AddWithValue("@ClientId", TPClientID);
                cmGST.Parameters.AddWithValue("@FilingPeriod", filingPeriod ?? "");
                var iRes = cmGST.ExecuteScalar();
                if (iRes == null)
                {
                    // Creates the header when none exists. LAST_INSERT_ID in the same batch makes
                    // ExecuteScalar return the new Gstr2Id, so iRes holds a usable key on both
                    // paths.
                    cmGST = new MySqlCommand("Insert Into formgstr2 (ClientId,GSTIN,FilingPeriod,ViewMode) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode);Select LAST_INSERT_ID()", cnGST);
                    cmGST.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmGST.Parameters.AddWithValue("@GSTIN", gstin);
                    cmGST.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmGST.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    iRes = cmGST.ExecuteScalar();
                }
                // Only the clear and the row inserts that follow run inside this transaction; the
                // header lookup and insert above do not.
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // In replace mode, rows marked 'U' are kept and everything else is removed.
                    // The IS NULL test is needed because NULL <> 'U' is not true in SQL, so rows
                    // with no flag would otherwise survive the delete.
                    cmGST = new MySqlCommand("Delete from formgstr2taxpaid where Gstr2Id=@Gstr2Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL) ", cnGST);
                    cmGST.Parameters.AddWithValue("@Gstr2Id", iRes);
                    cmGST.ExecuteNonQuery();
                }

                string sqlCmd = "Select * from formgstr2taxpaid  where Gstr2Id=@Gstr2Id";
                cmGST = new MySqlCommand(sqlCmd, cnGST);
                MySqlDataAdapter mySqlDataAdapter = new MySqlDataAdapter(sqlCmd, cnGST);
                mySqlDataAdapter.SelectCommand.Parameters.AddWithValue("@Gstr2Id", iRes);
                // After the delete (or with all existing rows in append mode), this holds the rows
                // left for the header. It is used only to skip sheet rows whose POS and rate
                // already exist. It is filled once and is not updated as rows are inserted, so two
                // sheet rows with the same POS and rate are both inserted.
                DataTable table = new DataTable("formgstr2taxpaid");
                mySqlDataAdapter.Fill(table);

                foreach (DataRow newRow in impdt.Rows)
                {
                    // Skips the sheet's title row and its column header row; IndexOf is never
                    // negative for a row taken from the same collection.
                    if (impdt.Rows.IndexOf(newRow) >= 0 && newRow[0].ToString().Trim() != "Summary For Adjustment of advance tax paid earlier for reverse charge supplies (10 B)" && newRow[0].ToString() != "Place Of Supply")
                    {
                        // The POS key is the first two characters of the place-of-supply cell
                        // after left-padding with zeros, so "7" becomes "07" and "07-Name" becomes
                        // "07". An empty rate cell is matched as 0. The rate goes into the filter
                        // text unquoted, so Select can parse it only when it is numeric.
                        DataRow[] rows = table.Select("POS = '" + newRow[0].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND Rate= " + (newRow[1].ToString() != "" ? newRow[1].ToString() : "0") + "" ?? "");
                        if (rows.Length == 0)
                        {
                            cmGST = new MySqlCommand("Insert Into formgstr2taxpaid (Gstr2Id,POS,Rate,SupplyType,AdvanceReceivedAmt,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,AdvAdApplicableTo) values (@Gstr2Id,@POS,@Rate,@SupplyType,@AdvanceReceivedAmt,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@AdvAdApplicableTo)", cnGST);
                            cmGST.Parameters.AddWithValue("@Gstr2Id", iRes);

                            // dblRate and dblTaxableVal are class fields reused here as per-row
                            // scratch values; the rate is kept as text and converted at each use.
                            if (newRow[1].ToString() != "") dblRate = newRow[1].ToString(); else dblRate = "0";
                            dblTaxableVal = Convert.ToDouble(string.IsNullOrEmpty(newRow[2].ToString()) ? 0 : newRow[2]);

                            cmGST.Parameters.AddWithValue("@POS", newRow[0].ToString().PadLeft(2, '0').Substring(0, 2));
                            if (newRow[0].ToString() != "" && newRow[0].ToString() != null)
                            {
                                // The supply is treated as intra-state when the first two
                                // characters of the client's GSTIN equal the POS code. For a rate
                                // of 18 and an amount of 1000, 18 / 100 * 1000 = 180 is split into
                                // CGST 90 and SGST 90, with IGST 0.
                                if (gstin.ToString().Substring(0, 2) == newRow[0].ToString().PadLeft(2, '0').Substring(0, 2)) // Intra State
                                {
                                    cmGST.Parameters.AddWithValue("@IGSTAmt", 0);
                                    cmGST.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                    cmGST.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                    cmGST.Parameters.AddWithValue("@SupplyType", "INTRA");
                                }
                                else  // Inter State
                                {
                                    // Inter-state puts the whole tax in IGST: a rate of 18 and an
                                    // amount of 1000 give 18 * 1000 / 100 = 180, with CGST and
                                    // SGST both 0.
                                    cmGST.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal) / 100);
                                    cmGST.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmGST.Parameters.AddWithValue("@SGSTAmt", 0);
                                    cmGST.Parameters.AddWithValue("@SupplyType", "INTER");
                                }
                            }
                            else
                            {
                                // Reached when the place-of-supply text is empty. It is stored as
                                // intra-state with POS "00", and the tax is split evenly as in the
                                // same-state case.
                                cmGST.Parameters.AddWithValue("@IGSTAmt", 0);
                                cmGST.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                cmGST.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                cmGST.Parameters.AddWithValue("@SupplyType", "INTRA");
                            }

                            cmGST.Parameters.AddWithValue("@AdvAdApplicableTo", "");
                            cmGST.Parameters.AddWithValue("@Rate", dblRate);
                            cmGST.Parameters.AddWithValue("@AdvanceReceivedAmt", dblTaxableVal);
                            // Column 3 is the cess amount; an empty cell is stored as 0.
                            cmGST.Parameters.AddWithValue("@InvCessAmt", Convert.ToDouble(string.IsNullOrEmpty(newRow[3].ToString()) ? 0 : newRow[3]));
                            cmGST.ExecuteNonQuery();
                        }
                    }
                }
                // Reached only after every sheet row has been handled. An exception before this
                // point goes to the catch, which undoes the clear and all inserts together.
                tx.Commit();
            }
            catch (Exception ex)
            {
                // Exceptions from Rollback are swallowed so that the original exception is the one
                // logged.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = "Error in Importing the excel file.";
            }
            return (true);
        }

        /// <summary>
        /// Imports the ITC reversal sheet as one formgstr2itcreversal row per run. Each of the
        /// seven labelled lines, (a) to (g), supplies IGST, CGST, SGST and cess amounts from
        /// columns 2 to 5. The header lookup, transaction and error handling follow the same steps
        /// as the advance tax import.
        /// </summary>
        public bool ImpGSTR2itcr()
        {
            MySqlTransaction tx = null;
            try
            {
                //Fetch data from the file.
                var adapter = new OleDbDataAdapter("select * from [itcr$] Where [F1] IS NOT NULL", con);
                adapter.TableMappings.Add("itcr$", "TestTable");
                DataSet ds = new DataSet();
                adapter.Fill(ds);
                DataTable impdt = ds.Tables[0];

                //Enter file data into database
                con.Close();
                if (cnGST.State == ConnectionState.Closed) { cnGST.Open(); }
                MySqlCommand cmGST = new MySqlCommand();
                cmGST = new MySqlCommand("Select Gstr2Id from formgstr2 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by Gstr2Id", cnGST);
                cmGST.Parameters.AddWithValue("@ClientId", TPClientID);
                cmGST.Parameters.AddWithValue("@FilingPeriod", filingPeriod ?? "");
                var iRes = cmGST.ExecuteScalar();
                if (iRes == null)
                {
                    cmGST = new MySqlCommand("Insert Into formgstr2 (ClientId,GSTIN,FilingPeriod,ViewMode) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode);Select LAST_INSERT_ID()", cnGST);
                    cmGST.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmGST.Parameters.AddWithValue("@GSTIN", gstin);
                    cmGST.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmGST.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    iRes = cmGST.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // Unlike the other two imports, this clears every reversal row for the header,
                    // whatever its ctlUploadFlag.
                    cmGST = new MySqlCommand("Delete from formgstr2itcreversal where Gstr2Id=@Gstr2Id", cnGST);
                    cmGST.Parameters.AddWithValue("@Gstr2Id", iRes);
                    cmGST.ExecuteNonQuery();
                }

                // One total per labelled line and tax head. A line missing from the sheet keeps
                // its 0 and is still written as 0.
                double dLine372IGST = 0; double dLine372CGST = 0; double dLine372SGST = 0; double dLine372InvCess = 0; double dLine421mIGST = 0; double dLine421mCGST = 0; double dLine421mSGST = 0;
                double dLine421mInvCess = 0; double dLine431hIGST = 0; double dLine431hCGST = 0; double dLine431hSGST = 0; double dLine431hInvCess = 0; double dLine422aIGST = 0; double dLine422aCGST = 0;
                double dLine422aSGST = 0; double dLine422aInvCess = 0; double dLine422bIGST = 0; double dLine422bCGST = 0; double dLine422bSGST = 0; double dLine422bInvCess = 0; double dRevItcIGST = 0;
                double dRevItcCGST = 0; double dRevItcSGST = 0; double dRevItcInvCess = 0; double dOtherIGST = 0; double dOtherCGST = 0; double dOtherSGST = 0; double dOtherInvCess = 0;

                foreach (DataRow newRow in impdt.Rows)
                {
                    // Skips the title cell, whose text contains a line break, and the column
                    // header row.
                    if (impdt.Rows.IndexOf(newRow) >= 0 && newRow[0].ToString().Trim() != "Summary\nInput Tax credit Reversal/Reclaim(11)" && newRow[0].ToString() != "Description for reversal of ITC")
                    {
                        // Lines are matched by their exact label text, so a reworded or
                        // differently spaced label leaves that line at 0. If a label appears
                        // twice, the later row's amounts overwrite the earlier ones.
                        if (newRow[0].ToString() == "(a) Amount in terms of rule 37 (2)")
                        {
                            dLine372IGST = Convert.ToDouble(string.IsNullOrEmpty(newRow[2].ToString()) ? 0 : newRow[2]); dLine372CGST = Convert.ToDouble(string.IsNullOrEmpty(newRow[3].ToString()) ? 0 : newRow[3]); dLine372SGST = Convert.ToDouble(string.IsNullOrEmpty(newRow[4].ToString()) ? 0 : newRow[4]); dLine372InvCess = Convert.ToDouble(string.IsNullOrEmpty(newRow[5].ToString()) ? 0 : newRow[5]);
                        }

                        if (newRow[0].ToString() == "(b) Amount in terms of rule 42 (1) (m)")
                        {
                            dLine421mIGST = Convert.ToDouble(string.IsNullOrEmpty(newRow[2].ToString()) ? 0 : newRow[2]); dLine421mCGST = Convert.ToDouble(string.IsNullOrEmpty(newRow[3].ToString()) ? 0 : newRow[3]); dLine421mSGST = Convert.ToDouble(string.IsNullOrEmpty(newRow[4].ToString()) ? 0 : newRow[4]); dLine421mInvCess = Convert.ToDouble(string.IsNullOrEmpty(newRow[5].ToString()) ? 0 : newRow[5]);
                        }

                        if (newRow[0].ToString() == "(c) Amount in terms of rule 43(1) (h)")
                        {
                            dLine431hIGST = Convert.ToDouble(string.IsNullOrEmpty(newRow[2].ToString()) ? 0 : newRow[2]); dLine431hCGST = Convert.ToDouble(string.IsNullOrEmpty(newRow[3].ToString()) ? 0 : newRow[3]); dLine431hSGST = Convert.ToDouble(string.IsNullOrEmpty(newRow[4].ToString()) ? 0 : newRow[4]); dLine431hInvCess = Convert.ToDouble(string.IsNullOrEmpty(newRow[5].ToString()) ? 0 : newRow[5]);
                        }

                        if (newRow[0].ToString() == "(d) Amount in terms of rule 42 (2)(a)")
                        {
                            dLine422aIGST = Convert.ToDouble(string.IsNullOrEmpty(newRow[2].ToString()) ? 0 : newRow[2]); dLine422aCGST = Convert.ToDouble(string.IsNullOrEmpty(newRow[3].ToString()) ? 0 : newRow[3]); dLine422aSGST = Convert.ToDouble(string.IsNullOrEmpty(newRow[4].ToString()) ? 0 : newRow[4]); dLine422aInvCess = Convert.ToDouble(string.IsNullOrEmpty(newRow[5].ToString()) ? 0 : newRow[5]);
                        }

                        if (newRow[0].ToString() == "(e) Amount in terms of rule 42(2)(b)")
                        {
                            dLine422bIGST = Convert.ToDouble(string.IsNullOrEmpty(newRow[2].ToString()) ? 0 : newRow[2]); dLine422bCGST = Convert.ToDouble(string.IsNullOrEmpty(newRow[3].ToString()) ? 0 : newRow[3]); dLine422bSGST = Convert.ToDouble(string.IsNullOrEmpty(newRow[4].ToString()) ? 0 : newRow[4]); dLine422bInvCess = Convert.ToDouble(string.IsNullOrEmpty(newRow[5].ToString()) ? 0 : newRow[5]);
                        }

                        if (newRow[0].ToString() == "(f) On account of amount paid subsequent to reversal of ITC")
                        {
                            dRevItcIGST = Convert.ToDouble(string.IsNullOrEmpty(newRow[2].ToString()) ? 0 : newRow[2]); dRevItcCGST = Convert.ToDouble(string.IsNullOrEmpty(newRow[3].ToString()) ? 0 : newRow[3]); dRevItcSGST = Convert.ToDouble(string.IsNullOrEmpty(newRow[4].ToString()) ? 0 : newRow[4]); dRevItcInvCess = Convert.ToDouble(string.IsNullOrEmpty(newRow[5].ToString()) ? 0 : newRow[5]);
                        }

                        if (newRow[0].ToString() == "(g) Any other liability (Specify)")
                        {
                            dOtherIGST = Convert.ToDouble(string.IsNullOrEmpty(newRow[2].ToString()) ? 0 : newRow[2]); dOtherCGST = Convert.ToDouble(string.IsNullOrEmpty(newRow[3].ToString()) ? 0 : newRow[3]); dOtherSGST = Convert.ToDouble(string.IsNullOrEmpty(newRow[4].ToString()) ? 0 : newRow[4]); dOtherInvCess = Convert.ToDouble(string.IsNullOrEmpty(newRow[5].ToString()) ? 0 : newRow[5]);
                        }
                    }
                }

                // A single row is inserted after the scan. In append mode, each import therefore
                // adds another reversal record under the same header instead of changing the
                // existing one.
                cmGST = new MySqlCommand("Insert Into formgstr2itcreversal (Gstr2Id,Rule372IGSTAmt,Rule372CGSTAmt,Rule372SGSTAmt,Rule372InvCessAmt,Rule421mIGSTAmt,Rule421mCGSTAmt,Rule421mSGSTAmt,Rule421mInvCessAmt,Rule431hIGSTAmt,Rule431hCGSTAmt,Rule431hSGSTAmt,Rule431hInvCessAmt,Rule422aIGSTAmt,Rule422aCGSTAmt,Rule422aSGSTAmt,Rule422aInvCessAmt,Rule422bIGSTAmt,Rule422bCGSTAmt,Rule422bSGSTAmt,Rule422bInvCessAmt,RevItcIGSTAmt,RevItcCGSTAmt,RevItcSGSTAmt,RevItcInvCessAmt,OtherIGSTAmt,OtherCGSTAmt,OtherSGSTAmt,OtherInvCessAmt) Values (@Gstr2Id,@Rule372IGSTAmt,@Rule372CGSTAmt,@Rule372SGSTAmt,@Rule372InvCessAmt,@Rule421mIGSTAmt,@Rule421mCGSTAmt,@Rule421mSGSTAmt,@Rule421mInvCessAmt,@Rule431hIGSTAmt,@Rule431hCGSTAmt,@Rule431hSGSTAmt,@Rule431hInvCessAmt,@Rule422aIGSTAmt,@Rule422aCGSTAmt,@Rule422aSGSTAmt,@Rule422aInvCessAmt,@Rule422bIGSTAmt,@Rule422bCGSTAmt,@Rule422bSGSTAmt,@Rule422bInvCessAmt,@RevItcIGSTAmt,@RevItcCGSTAmt,@RevItcSGSTAmt,@RevItcInvCessAmt,@OtherIGSTAmt,@OtherCGSTAmt,@OtherSGSTAmt,@OtherInvCessAmt) ", cnGST);
                cmGST.Parameters.AddWithValue("@Gstr2Id", iRes);

                cmGST.Parameters.AddWithValue("@Rule372IGSTAmt", dLine372IGST);
                cmGST.Parameters.AddWithValue("@Rule372CGSTAmt", dLine372CGST);
                cmGST.Parameters.AddWithValue("@Rule372SGSTAmt", dLine372SGST);
                cmGST.Parameters.AddWithValue("@Rule372InvCessAmt", dLine372InvCess);

                cmGST.Parameters.AddWithValue("@Rule421mIGSTAmt", dLine421mIGST);
                cmGST.Parameters.AddWithValue("@Rule421mCGSTAmt", dLine421mCGST);
                cmGST.Parameters.AddWithValue("@Rule421mSGSTAmt", dLine421mSGST);
                cmGST.Parameters.AddWithValue("@Rule421mInvCessAmt", dLine421mInvCess);

                cmGST.Parameters.AddWithValue("@Rule431hIGSTAmt", dLine431hIGST);
                cmGST.Parameters.AddWithValue("@Rule431hCGSTAmt", dLine431hCGST);
                cmGST.Parameters.AddWithValue("@Rule431hSGSTAmt", dLine431hSGST);
                cmGST.Parameters.AddWithValue("@Rule431hInvCessAmt", dLine431hInvCess);

                cmGST.Parameters.AddWithValue("@Rule422aIGSTAmt", dLine422aIGST);
                cmGST.Parameters.AddWithValue("@Rule422aCGSTAmt", dLine422aCGST);
                cmGST.Parameters.AddWithValue("@Rule422aSGSTAmt", dLine422aSGST);
                cmGST.Parameters.AddWithValue("@Rule422aInvCessAmt", dLine422aInvCess);

                cmGST.Parameters.AddWithValue("@Rule422bIGSTAmt", dLine422bIGST);
                cmGST.Parameters.AddWithValue("@Rule422bCGSTAmt", dLine422bCGST);
                cmGST.Parameters.AddWithValue("@Rule422bSGSTAmt", dLine422bSGST);
                cmGST.Parameters.AddWithValue("@Rule422bInvCessAmt", dLine422bInvCess);

                cmGST.Parameters.AddWithValue("@RevItcIGSTAmt", dRevItcIGST);
                cmGST.Parameters.AddWithValue("@RevItcCGSTAmt", dRevItcCGST);
                cmGST.Parameters.AddWithValue("@RevItcSGSTAmt", dRevItcSGST);
                cmGST.Parameters.AddWithValue("@RevItcInvCessAmt", dRevItcInvCess);

                cmGST.Parameters.AddWithValue("@OtherIGSTAmt", dOtherIGST);
                cmGST.Parameters.AddWithValue("@OtherCGSTAmt", dOtherCGST);
                cmGST.Parameters.AddWithValue("@OtherSGSTAmt", dOtherSGST);
                cmGST.Parameters.AddWithValue("@OtherInvCessAmt", dOtherInvCess);
                cmGST.ExecuteNonQuery();
                // The clear and the single insert are committed together; a failure in either
                // rolls both back in the catch.
                tx.Commit();
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = "Error in Importing the excel file.";
            }
            return (true);
        }

        /// <summary>
        /// Imports the Mfg_to_JW sheet into formitc04manufacturetojobworker, one row per sheet
        /// line, under the formitc04 header for the client and period. It returns true only after
        /// commit and false after a rollback. It reads every row without an F1 filter and keeps the
        /// adapter and DataSet in the class fields da and dbset.
        /// </summary>
        public bool ImpITC04Mfg_to_JW()
        //To save the imported excel data in database
        {
            MySqlTransaction tx = null;
            try
            {
                da = new OleDbDataAdapter("select * from [Mfg_to_JW$]", con);
                da.TableMappings.Add("Mfg_to_JW$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dt = dbset.Tables[0];

                if (cnGST.State == ConnectionState.Closed) { cnGST.Open(); }
                MySqlCommand cmGST = new MySqlCommand();
                // Same find-or-create header step as the GSTR2 imports, keyed by ItcId in
                // formitc04; the lowest matching id is used.
                cmGST = new MySqlCommand("Select ItcId from formitc04 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by ItcId", cnGST);
                cmGST.Parameters.AddWithValue("@ClientId", TPClientID);
                cmGST.Parameters.AddWithValue("@FilingPeriod", filingPeriod ?? "");
                var iRes = cmGST.ExecuteScalar();
                if (iRes == null)
                {
                    cmGST = new MySqlCommand("Insert Into formitc04 (ClientId,GSTIN,FilingPeriod,ViewMode) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode);Select LAST_INSERT_ID()", cnGST);
                    cmGST.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmGST.Parameters.AddWithValue("@GSTIN", gstin);
                    cmGST.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmGST.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    iRes = cmGST.ExecuteScalar();
                }

                // Only the clear and the challan inserts below are covered by this transaction;
                // the header insert above is not.
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // In replace mode, rows flagged 'U' are kept. The IS NULL test also removes
                    // rows that have no flag.
                    cmGST = new MySqlCommand("Delete from formitc04manufacturetojobworker  where ItcId=@ItcId and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmGST.Parameters.AddWithValue("@ItcId", iRes);
                    cmGST.ExecuteNonQuery();
                }

                foreach (DataRow newRow in dt.Rows)
                {
                    // Rows at index 0 to 5 hold the template's title and headings, so data starts
                    // at index 6. The label checks below also drop heading rows that appear
                    // further down.
                    if (dt.Rows.IndexOf(newRow) > 5)
                    {
                        // The command is built for each data row but executed only when the label
                        // check passes.
                        cmGST = new MySqlCommand("Insert Into formitc04manufacturetojobworker (ItcId,CTIN,JobWorkerStateCode,ChallanNum,ChallanDate,GoodsType,DescriptionOfGoods,UnitofMeasure,Quantity,TaxableValue,IGSTTaxRate,CGSTTaxRate,SGSTTaxRate,CessTax) values (@ItcId,@CTIN,@JobWorkerStateCode,@ChallanNum,@ChallanDate,@GoodsType,@DescriptionOfGoods,@UnitofMeasure,@Quantity,@TaxableValue,@IGSTTaxRate,@CGSTTaxRate,@SGSTTaxRate,@CessTax);", cnGST);
                        if (newRow[0].ToString() != "GSTIN of Job Worker (JW)*" && newRow[0].ToString() != "EvviTo - ITC-04 - Template" && newRow[0].ToString() != "Details of inputs/capital goods sent for job-work")
                        {
                            cmGST.Parameters.AddWithValue("@ItcId", iRes);
                            cmGST.Parameters.AddWithValue("@CTIN", newRow[1].ToString().ToUpper().Trim());
                            // When the state cell has a dash, the text before the first dash is
                            // zero-padded, so "7-Name" becomes "07". Without a dash, the cell is
                            // padded and cut to two characters, so "7" becomes "07" and "29" stays
                            // "29".
                            if (newRow[2].ToString().Contains("-")) cmGST.Parameters.AddWithValue("@JobWorkerStateCode", newRow[2].ToString().Split('-')[0].PadLeft(2, '0'));
                            else cmGST.Parameters.AddWithValue("@JobWorkerStateCode", newRow[2].ToString().PadLeft(2, '0').Substring(0, 2));
                            cmGST.Parameters.AddWithValue("@ChallanNum", newRow[3].ToString().Trim());

                            // The challan date is read in one of three ways. Text with / or - is
                            // parsed by Convert.ToDateTime using the current culture. An empty
                            // cell is stored as null. Anything else is read as an Excel serial day
                            // number through DateTime.FromOADate.
                            if (newRow[4].ToString().Contains("/") || newRow[4].ToString().Contains("-"))
                            {
                                cmGST.Parameters.AddWithValue("@ChallanDate", Convert.ToDateTime(newRow[4]));
                            }
                            else if (string.IsNullOrEmpty(newRow[4].ToString()))
                            {
                                cmGST.Parameters.AddWithValue("@ChallanDate", null);
                            }
                            else
                            {
                                cmGST.Parameters.AddWithValue("@ChallanDate", DateTime.FromOADate(Convert.ToDouble(newRow[4].ToString())));
                            }

                            // Column 9 maps the two known goods-type labels to stored codes. Any
                            // other text, including an empty cell, stores an empty string.
                            if (newRow[9].ToString() == "Capital Goods")
                            {
                                cmGST.Parameters.AddWithValue("@GoodsType", "7b");
                            }
                            else if (newRow[9].ToString() == "Inputs")
                            {
                                cmGST.Parameters.AddWithValue("@GoodsType", "8b");
                            }
                            else
                            {
                                cmGST.Parameters.AddWithValue("@GoodsType", "");
                            }

                            cmGST.Parameters.AddWithValue("@DescriptionOfGoods", newRow[5].ToString());
                            // The unit cell is matched by exact Name against SharedLists.UQCList,
                            // and that entry's Code is stored. An unknown name or an empty cell
                            // stores an empty string.
                            if (!string.IsNullOrEmpty(newRow[6].ToString())) cmGST.Parameters.AddWithValue("@UnitofMeasure", EvviTo.Controls.SharedLists.UQCList.FirstOrDefault(x => x.Name == newRow[6].ToString())?.Code ?? "");
                            else cmGST.Parameters.AddWithValue("@UnitofMeasure", "");

                            // Columns 7 and 8 are quantity and taxable value, and columns 10 to 13
                            // are the IGST, CGST, SGST and cess figures. Empty cells become 0, and
                            // non-numeric text throws and rolls back the whole import.
                            cmGST.Parameters.AddWithValue("@Quantity", Convert.ToDouble(string.IsNullOrEmpty(newRow[7].ToString()) ? 0 : newRow[7]));
                            cmGST.Parameters.AddWithValue("@TaxableValue", Convert.ToDouble(string.IsNullOrEmpty(newRow[8].ToString()) ? 0 : newRow[8]));
                            cmGST.Parameters.AddWithValue("@IGSTTaxRate", Convert.ToDouble(string.IsNullOrEmpty(newRow[10].ToString()) ? 0 : newRow[10]));
                            cmGST.Parameters.AddWithValue("@CGSTTaxRate", Convert.ToDouble(string.IsNullOrEmpty(newRow[11].ToString()) ? 0 : newRow[11]));
                            cmGST.Parameters.AddWithValue("@SGSTTaxRate", Convert.ToDouble(string.IsNullOrEmpty(newRow[12].ToString()) ? 0 : newRow[12]));
                            cmGST.Parameters.AddWithValue("@CessTax", Convert.ToDouble(string.IsNullOrEmpty(newRow[13].ToString()) ? 0 : newRow[13]));
                            cmGST.ExecuteNonQuery();
                        }
                    }
                }
                tx.Commit();
                // True is returned only after a successful commit; every failure path goes through
                // the catch.
                return (true);
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // On failure, strError holds the name of this sheet's section and false is
                // returned after the rollback and logging.
                strError = "Manufacture to Job Worker,"; return (false);
            }
        }
    }
}
