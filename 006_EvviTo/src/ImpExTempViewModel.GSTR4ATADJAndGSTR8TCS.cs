/*
 * Imports four worksheets of an Excel workbook into MySQL: three GSTR-4 advance tax sheets (8A-II,
 * 8B and 8B-II) and the GSTR-8 sheet 3 TCS. Each method reads its sheet through the OLE DB
 * connection con into a DataTable, opens cnGST if it is closed, and finds or creates the header
 * row for client TPClientID and period filingPeriod. Then, inside one transaction, it deletes
 * earlier rows not flagged 'U' unless AppendON is set, and inserts new rows. The GSTR-4 methods
 * group sheet rows by key columns and insert one row per group and tax rate with summed amounts,
 * while the GSTR-8 method inserts one row per sheet row. On any exception the transaction is
 * rolled back, the error goes to Logger.DBError with prgBar, and strError is set.
 */
using Caliburn.Micro;
using MySql.Data.MySqlClient;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using EvviTo.Controls;
using System.Windows;

namespace EvviTo
{
    public partial class ImpExTempViewModel : Workspace, INotifyPropertyChanged
    {
        //For GSTR4
        #region Import GSTR 4        

        public bool ImpGSTR48AIIATA()  //8A-II(ATA)
        {
            // Reads sheet 8A-II(ATA) into formgstr4advtaxpaidamedment. It writes one row for each
            // distinct mix of F1 (quarter label), F2 (year text), F3 (original place of supply),
            // F4 (supply type) and rate F5, with columns F6 to F10 summed over that mix. Any
            // exception undoes every delete and insert made here and sets strError.
            MySqlCommand cmd = new MySqlCommand();

            MySqlTransaction tx = null;
            try
            {
                // The query drops rows with an empty F1 and sorts by F5. The sort keeps rows of
                // one rate next to each other, and the repeat check in the rate loop below depends
                // on that.
                OleDbDataAdapter adapter = new OleDbDataAdapter("select * from [8A-II(ATA)$] Where [F1] IS NOT NULL order by [F5]", con);
                adapter.TableMappings.Add("8A-II(ATA))$", "TestTable");
                DataSet dbset = new DataSet();
                adapter.Fill(dbset);
                DataTable dt = dbset.Tables[0];
                // The workbook connection is closed once the rows are in memory; everything after
                // this works on dt.
                con.Close();

                //Checking DB
                if (cnGST.State == System.Data.ConnectionState.Closed)
                {
                    // The MySQL connection is opened only if it is closed, so a connection left
                    // open by an earlier import is reused.
                    cnGST.Open();
                }

                // Both are overwritten for every inserted row by the quarter mapping further down.
                string month = "";
                string year = "";

                //Heading Info
                cmd = new MySqlCommand("Select Gstr4Id from formgstr4 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by Gstr4Id", cnGST);
                // ExecuteScalar returns the first column of the first row. Because of the ORDER
                // BY, the smallest Gstr4Id wins when several Saved Data headers exist for this
                // client and period. It returns null when there is none.
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);

                //Check block if already data related to financial year is uploaded
                object gstr4IdObj = cmd.ExecuteScalar();
                // With no header yet, one is inserted with both turnovers at zero, and
                // LAST_INSERT_ID in the same command text returns its new id. This insert runs
                // before the transaction begins, so the header remains even if the import later
                // rolls back.
                if (gstr4IdObj == null)
                {
                    cmd = new MySqlCommand("Insert Into formgstr4 (ClientId,GSTIN,FilingPeriod,ViewMode,GrossTurnOver,CurrentGrossTurnOver) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode,@GrossTurnOver,@CurrentGrossTurnOver);Select LAST_INSERT_ID()", cnGST);
                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);

                    gstr4IdObj = cmd.ExecuteScalar();
                }

                //Delete if data not U upload flag
                tx = cnGST.BeginTransaction();
                // In replace mode (AppendON false), this header's earlier rows are deleted except
                // those flagged 'U'. The IS NULL test is needed because a NULL flag makes the <>
                // comparison unknown rather than true, so without it those rows would be kept. In
                // append mode nothing is deleted.
                if (!AppendON)
                {
                    cmd = new MySqlCommand("Delete from formgstr4advtaxpaidamedment where Gstr4Id=@Gstr4Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr4Id", gstr4IdObj);
                    cmd.ExecuteNonQuery();
                }

                // dtGSTR is filled after the delete, so it holds only the rows still stored: the
                // 'U' rows, or every row in append mode. The POS and rate check below uses it so
                // those combinations are not inserted again.
                string strQry = "Select * from formgstr4advtaxpaidamedment  where Gstr4Id=@Gstr4Id";
                cmd = new MySqlCommand(strQry, cnGST);
                cmd.Parameters.AddWithValue("@Gstr4Id", gstr4IdObj);

                MySqlDataAdapter mySqlDataAdapter = new MySqlDataAdapter(cmd);
                DataTable dtGSTR = new DataTable("formgstr4advtaxpaidamedment");
                mySqlDataAdapter.Fill(dtGSTR);

                // With distinct set to true, ToTable yields one row per unique F1 to F4
                // combination. Each such row is one group, and dr[0] to dr[3] below are these four
                // columns in order.
                DataTable dtGroupBy = dt.DefaultView.ToTable(true, new string[] { "F1", "F2", "F3", "F4" });

                string strTemp = "";
                double dblIGSTAmt = 0.0, dblCGSTAmt = 0.0, dblSGSTAmt = 0.0, dblIGSTCess = 0.0;

                foreach (DataRow dr in dtGroupBy.Rows)
                {
                    // dblTaxableVal is a class field rather than a local, so after the loop it
                    // still holds the advance amount of the last group processed.
                    dblIGSTCess = 0.0;
                    dblTaxableVal = 0;
                    dblIGSTAmt = 0.0; dblCGSTAmt = 0.0; dblSGSTAmt = 0.0;
                    strTemp = "";

                    // Skips the template's heading row, the "pos" label row and rows with no place
                    // of supply or no supply type.
                    if (dr[2].ToString() != "Original Place of supply *" && dr[2].ToString() != "pos" && dr[2].ToString() != "" && dr[3].ToString() != "")
                    {
                        // The filter selects every sheet row of this group. Isnull turns a missing
                        // cell into empty text so it matches the empty key that a DBNull group
                        // value becomes when concatenated here.
                        string strFilter = "Isnull(F1,'')= '" + dr[0] + "'  AND Isnull(F2,'')= '" + dr[1] + "' AND Isnull(F3,'')='" + dr[2].ToString() + "' AND Isnull(F4,'')='" + dr[3].ToString() + "' ";
                        DataRow[] groupRows = dt.Select(strFilter);

                        // An empty copy of the schema with F5 to F10 retyped as double is filled
                        // with the group's rows. This lets Compute compare the rate and sum the
                        // amounts as numbers, whatever types the sheet columns were read with.
                        // ImportRow converts each value to the new column type.
                        DataTable boundTable = dt.Clone();
                        boundTable.Columns["F5"].DataType = typeof(double);
                        boundTable.Columns["F6"].DataType = typeof(double);
                        boundTable.Columns["F7"].DataType = typeof(double);
                        boundTable.Columns["F8"].DataType = typeof(double);
                        boundTable.Columns["F9"].DataType = typeof(double);
                        boundTable.Columns["F10"].DataType = typeof(double);
                        foreach (DataRow groupRow in groupRows)
                        {
                            boundTable.ImportRow(groupRow);
                        }

                        // strTemp remembers the rate last written for this group and is reset for
                        // each group. Rows come in F5 order, so for rates 5, 5 and 12, the first 5
                        // inserts the sum of both 5 rows, the second 5 is skipped, and 12 inserts
                        // its own sum.
                        foreach (DataRow dr1 in groupRows)
                        {
                            if (strTemp != dr1[4].ToString())
                            {
                                // A stored row with the same two-digit POS and rate blocks the
                                // insert, so kept or appended rows are not duplicated. POS is the
                                // first two characters after left-padding with zeros: "7" becomes
                                // "07", and a value starting "27-" becomes "27".
                                if (dtGSTR.Select("POS = " + dr1[2].ToString().PadLeft(2, '0').Substring(0, 2) + " AND Rate= " + dr1[4].ToString() + "").Length == 0)
                                {
                                    strTemp = dr1[4].ToString();

                                    // Each sum covers every row of the group with this rate. A sum
                                    // is taken when any of those rows has a value in the column.
                                    // The totals are reset to zero at the start of each group.
                                    if (!Convert.IsDBNull(boundTable.Compute("Sum(F6)", "F5=" + dr1[4].ToString())))
                                        dblTaxableVal = Convert.ToDouble(boundTable.Compute("Sum(F6)", "F5=" + dr1[4].ToString()));
                                    if (!Convert.IsDBNull(boundTable.Compute("Sum(F7)", "F5=" + dr1[4].ToString())))
                                        dblIGSTAmt = Convert.ToDouble(boundTable.Compute("Sum(F7)", "F5=" + dr1[4].ToString()));
                                    if (!Convert.IsDBNull(boundTable.Compute("Sum(F8)", "F5=" + dr1[4].ToString())))
                                        dblCGSTAmt = Convert.ToDouble(boundTable.Compute("Sum(F8)", "F5=" + dr1[4].ToString()));
                                    if (!Convert.IsDBNull(boundTable.Compute("Sum(F9)", "F5=" + dr1[4].ToString())))
                                        dblSGSTAmt = Convert.ToDouble(boundTable.Compute("Sum(F9)", "F5=" + dr1[4].ToString()));
                                    if (!Convert.IsDBNull(boundTable.Compute("Sum(F10)", "F5=" + dr1[4].ToString())))
                                        dblIGSTCess = Convert.ToDouble(boundTable.Compute("Sum(F10)", "F5=" + dr1[4].ToString()));

                                    // One insert per group and rate. Every amount is a double
                                    // taken from the sums above, and stays zero where its column
                                    // had no value.
                                    cmd = new MySqlCommand("Insert Into formgstr4advtaxpaidamedment (Gstr4Id,OriginalMonth,POS,Rate,SupplyType,AdvanceReceivedAmt,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) values (@Gstr4Id,@OriginalMonth,@POS,@Rate,@SupplyType,@AdvanceReceivedAmt,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt)", cnGST);
                                    cmd.Parameters.AddWithValue("@Gstr4Id", gstr4IdObj);

                                    //month
                                    if (dr[0].ToString().Trim().Contains("Apr-jun"))
                                    {
                                        month = "06";
                                        year = dr[1].ToString().Trim().Substring(0, 4);
                                    }
                                    else if (dr[0].ToString().Trim().Contains("July-Sep"))
                                    {
                                        month = "09";
                                        year = dr[1].ToString().Trim().Substring(0, 4);
                                    }
                                    else if (dr[0].ToString().Trim().Contains("Oct-Dec"))
                                    {
                                        month = "12";
                                        year = dr[1].ToString().Trim().Substring(0, 4);
                                    }
                                    else if (dr[0].ToString().Trim().Contains("Jan-Mar"))
                                    {
                                        month = "03";
                                        year = "20" + dr[1].ToString().Trim().Substring(5, 2);
                                    }
                                    else
                                    {
                                        month = "";
                                        year = "";
                                    }
                                    cmd.Parameters.AddWithValue("@OriginalMonth", month + year);

                                    // strTemp is set again from the rate cell, with "0" for empty
                                    // text, and this value is what goes into Rate.
                                    if (dr1[4].ToString() != "")
                                        strTemp = dr1[4].ToString();
                                    else
                                        strTemp = "0";

                                    cmd.Parameters.AddWithValue("@POS", dr1[2].ToString().PadLeft(2, '0').Substring(0, 2));

                                    // Only the exact labels "Inter State" and "Intra State" are
                                    // mapped to INTER and INTRA; any other label is stored empty.
                                    if (dr1[3].ToString() == "Inter State")
                                    {
                                        cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                                    }
                                    else if (dr1[3].ToString() == "Intra State")
                                    {
                                        cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@SupplyType", "");
                                    }

                                    cmd.Parameters.AddWithValue("@Rate", strTemp);

                                    // AdvanceReceivedAmt takes the F6 sum kept in the class field
                                    // dblTaxableVal.
                                    cmd.Parameters.AddWithValue("@AdvanceReceivedAmt",  dblTaxableVal);
                                    cmd.Parameters.AddWithValue("@IGSTAmt",  dblIGSTAmt);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", dblCGSTAmt);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", dblSGSTAmt);
                                    cmd.Parameters.AddWithValue("@InvCessAmt", dblIGSTCess);
                                    cmd.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                }
                // Commit runs only after every group is written. An exception at any earlier point
                // leaves all of this import's deletes and inserts to the rollback in the catch.
                tx.Commit();
            }
            catch (Exception ex)
            {
                // A failing rollback is swallowed so that the original exception is still logged
                // and strError is still set.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = "Error in Importing the excel file.";
            }
            return true;
        }

        public bool ImpGSTR48BATADJ()  //8B(ATADJ)
        {
            // Reads sheet 8B(ATADJ) into formgstr4advtaxadjusted, using the same header, delete,
            // grouping and rate steps as ImpGSTR48AIIATA. Here the groups are F1 (place of supply)
            // and F2 (supply type), the rate is F3, and the summed amounts are F4 to F8. No
            // original month is stored.
            MySqlCommand cmd = new MySqlCommand();

            MySqlTransaction tx = null;
            try
            {
                // Rows with an empty F1 are dropped, and the sort is on the rate column F3 so that
                // equal rates stay next to each other for the repeat check.
                OleDbDataAdapter adapter = new OleDbDataAdapter("select * from [8B(ATADJ)$] Where [F1] IS NOT NULL order by [F3]", con);
                adapter.TableMappings.Add("8B(ATADJ)$", "TestTable");
                DataSet dbset = new DataSet();
                adapter.Fill(dbset);
                DataTable dt = dbset.Tables[0];
                con.Close();

                //Checking DB
                if (cnGST.State == System.Data.ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                //Heading Info
                cmd = new MySqlCommand("Select Gstr4Id from formgstr4 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by Gstr4Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);

                //Check block if already data related to financial year is uploaded
                object gstr4IdObj = cmd.ExecuteScalar();
                if (gstr4IdObj == null)
                {
                    cmd = new MySqlCommand("Insert Into formgstr4 (ClientId,GSTIN,FilingPeriod,ViewMode,GrossTurnOver,CurrentGrossTurnOver) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode,@GrossTurnOver,@CurrentGrossTurnOver);Select LAST_INSERT_ID()", cnGST);
                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);

                    gstr4IdObj = cmd.ExecuteScalar();
                }

                //Delete if data not U upload flag
                tx = cnGST.BeginTransaction();
                // Replace mode clears this table's rows for the header, except those flagged 'U'
                // (a NULL flag counts as not 'U').
                if (!AppendON)
                {
                    cmd = new MySqlCommand("Delete from formgstr4advtaxadjusted where Gstr4Id=@Gstr4Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr4Id", gstr4IdObj);
                    cmd.ExecuteNonQuery();
                }

                // Rows still stored after the delete, used below to skip POS and rate pairs
                // already present.
                string strQry = "Select * from formgstr4advtaxadjusted  where Gstr4Id=@Gstr4Id";
                cmd = new MySqlCommand(strQry, cnGST);
                cmd.Parameters.AddWithValue("@Gstr4Id", gstr4IdObj);

                MySqlDataAdapter mySqlDataAdapter = new MySqlDataAdapter(cmd);
                DataTable dtGSTR = new DataTable("formgstr4advtaxadjusted");
                mySqlDataAdapter.Fill(dtGSTR);

                // Each distinct pair of F1 and F2 forms one group.
                DataTable dtGroupBy = dt.DefaultView.ToTable(true, new string[] { "F1", "F2" });

                string strTemp = "";
                double dblTotIGST = 0.0, dblTotCGST = 0.0, dblTotSGST = 0.0, dblTotCESS = 0.0;

                foreach (DataRow dr in dtGroupBy.Rows)
                {
                    dblTotCESS = 0.0;
                    dblTaxableVal = 0;
                    dblTotIGST = 0.0; dblTotCGST = 0.0; dblTotSGST = 0.0;
                    strTemp = "";

                    // Skips the heading row, the "pos" label row and groups without a supply type.
                    // An empty place of supply needs no test here, because the sheet query has
                    // already removed rows with an empty F1.
                    if (dr[0].ToString() != "Place of supply *" && dr[0].ToString() != "pos" && dr[1].ToString() != "")
                    {
                        // Plain equality works without Isnull because F1 is never null after the
                        // sheet query, and groups with a null F2 were skipped just above.
                        string strFilter = "F1= '" + dr[0] + "' AND F2= '" + dr[1] + "'";
                        DataRow[] groupRows = dt.Select(strFilter);

                        // Retyping F3 to F8 as double lets Compute compare the rate numerically
                        // and add the amounts.
                        DataTable boundTable = dt.Clone();
                        boundTable.Columns["F3"].DataType = typeof(double);
                        boundTable.Columns["F4"].DataType = typeof(double);
                        boundTable.Columns["F5"].DataType = typeof(double);
                        boundTable.Columns["F6"].DataType = typeof(double);
                        boundTable.Columns["F7"].DataType = typeof(double);
                        boundTable.Columns["F8"].DataType = typeof(double);
                        foreach (DataRow groupRow in groupRows)
                        {
                            boundTable.ImportRow(groupRow);
                        }

                        foreach (DataRow dr1 in groupRows)
                        {
                            // As in the 8A-II import, equal rates are adjacent, and only the first
                            // of them inserts, carrying the total for all of them.
                            if (strTemp != dr1[2].ToString())
                            {
                                // In this sheet POS comes from F1: the first two characters after
                                // zero padding, so "9" gives "09".
                                if (dtGSTR.Select("POS = " + dr1[0].ToString().PadLeft(2, '0').Substring(0, 2) + " AND Rate= " + dr1[2].ToString() + "").Length == 0)
                                {
                                    strTemp = dr1[2].ToString();

                                    // Each Compute sums one amount column over this group's rows
                                    // with this rate. A column empty in all of them returns
                                    // DBNull, and that total keeps its zero.
                                    if (!Convert.IsDBNull(boundTable.Compute("Sum(F4)", "F3=" + dr1[2].ToString())))
                                        dblTaxableVal = Convert.ToDouble(boundTable.Compute("Sum(F4)", "F3=" + dr1[2].ToString()));
                                    if (!Convert.IsDBNull(boundTable.Compute("Sum(F5)", "F3=" + dr1[2].ToString())))
                                        dblTotIGST = Convert.ToDouble(boundTable.Compute("Sum(F5)", "F3=" + dr1[2].ToString()));
                                    if (!Convert.IsDBNull(boundTable.Compute("Sum(F6)", "F3=" + dr1[2].ToString())))
                                        dblTotCGST = Convert.ToDouble(boundTable.Compute("Sum(F6)", "F3=" + dr1[2].ToString()));
                                    if (!Convert.IsDBNull(boundTable.Compute("Sum(F7)", "F3=" + dr1[2].ToString())))
                                        dblTotSGST = Convert.ToDouble(boundTable.Compute("Sum(F7)", "F3=" + dr1[2].ToString()));
                                    if (!Convert.IsDBNull(boundTable.Compute("Sum(F8)", "F3=" + dr1[2].ToString())))
                                        dblTotCESS = Convert.ToDouble(boundTable.Compute("Sum(F8)", "F3=" + dr1[2].ToString()));

                                    // AdvanceAdjustedAmt receives the F4 sum, and this table has
                                    // no OriginalMonth column.
                                    cmd = new MySqlCommand("Insert Into formgstr4advtaxadjusted (Gstr4Id,POS,Rate,SupplyType,AdvanceAdjustedAmt,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) values (@Gstr4Id,@POS,@Rate,@SupplyType,@AdvanceAdjustedAmt,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt)", cnGST);
                                    cmd.Parameters.AddWithValue("@Gstr4Id", gstr4IdObj);

                                    if (dr1[2].ToString() != "")
                                        strTemp = dr1[2].ToString();
                                    else
                                        strTemp = "0";

                                    cmd.Parameters.AddWithValue("@POS", dr1[0].ToString().PadLeft(2, '0').Substring(0, 2));

                                    // Same exact-text mapping of supply type labels as the 8A-II
                                    // import; other labels are stored empty.
                                    if (dr1[1].ToString() == "Inter State")
                                    {
                                        cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                                    }
                                    else if (dr1[1].ToString() == "Intra State")
                                    {
                                        cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@SupplyType", "");
                                    }
                                    cmd.Parameters.AddWithValue("@Rate", strTemp);

                                    cmd.Parameters.AddWithValue("@AdvanceAdjustedAmt", dblTaxableVal);
                                    cmd.Parameters.AddWithValue("@IGSTAmt", dblTotIGST);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", dblTotCGST);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", dblTotSGST);
                                    cmd.Parameters.AddWithValue("@InvCessAmt", dblTotCESS);
                                    cmd.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                }
                // All inserts for the sheet become visible together here; on an exception they are
                // rolled back together.
                tx.Commit();
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = "Error in Importing the excel file.";
            }
            return true;
        }

        public bool ImpGSTR48BIIATADJA()  //8B-II(ATADJA)
        {
            // Reads sheet 8B-II(ATADJA) into formgstr4advtaxadjustedamedment. Its steps and
            // columns match ImpGSTR48AIIATA: quarter F1, year F2, original place F3, supply type
            // F4, rate F5, amounts F6 to F10. The summed F6 value is stored as AdvanceAdjustedAmt.
            MySqlCommand cmd = new MySqlCommand();

            MySqlTransaction tx = null;
            try
            {
                // This query keeps rows with a non-empty F2 rather than F1. A row with no quarter
                // label can therefore still be read; it forms a group with an empty F1 and stores
                // an empty OriginalMonth.
                OleDbDataAdapter adapter = new OleDbDataAdapter("select * from [8B-II(ATADJA)$] Where [F2] IS NOT NULL order by [F5]", con);
                adapter.TableMappings.Add("8B-II(ATADJA)$", "TestTable");
                DataSet dbset = new DataSet();
                adapter.Fill(dbset);
                DataTable dt = dbset.Tables[0];
                con.Close();

                //Checking DB
                if (cnGST.State == System.Data.ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                string month = "";
                string year = "";

                //Heading Info
                cmd = new MySqlCommand("Select Gstr4Id from formgstr4 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by Gstr4Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);

                //Check block if already data related to financial year is uploaded
                object gstr4IdObj = cmd.ExecuteScalar();
                // Same find-or-create header step as the other GSTR-4 imports, outside the
                // transaction.
                if (gstr4IdObj == null)
                {
                    cmd = new MySqlCommand("Insert Into formgstr4 (ClientId,GSTIN,FilingPeriod,ViewMode,GrossTurnOver,CurrentGrossTurnOver) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode,@GrossTurnOver,@CurrentGrossTurnOver);Select LAST_INSERT_ID()", cnGST);
                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);

                    gstr4IdObj = cmd.ExecuteScalar();
                }

                //Delete if data not U upload flag
                tx = cnGST.BeginTransaction();
                // Replace mode removes earlier rows for this header unless they are flagged 'U'.
                if (!AppendON)
                {
                    cmd = new MySqlCommand("Delete from formgstr4advtaxadjustedamedment where Gstr4Id=@Gstr4Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr4Id", gstr4IdObj);
                    cmd.ExecuteNonQuery();
                }

                // Loaded after the delete, so it reflects only the rows that remain.
                string strQry = "Select * from formgstr4advtaxadjustedamedment  where Gstr4Id=@Gstr4Id";
                cmd = new MySqlCommand(strQry, cnGST);
                cmd.Parameters.AddWithValue("@Gstr4Id", gstr4IdObj);

                MySqlDataAdapter mySqlDataAdapter = new MySqlDataAdapter(cmd);
                DataTable dtGSTR = new DataTable("formgstr4advtaxadjustedamedment");
                mySqlDataAdapter.Fill(dtGSTR);

                // One group per distinct F1 to F4 combination, read as dr[0] to dr[3].
                DataTable dtGroupBy = dt.DefaultView.ToTable(true, new string[] { "F1", "F2", "F3", "F4" });

                string strTemp = "";
                double dblIGSTAmt = 0.0, dblCGSTAmt = 0.0, dblSGSTAmt = 0.0, dblIGSTCess = 0.0;

                foreach (DataRow dr in dtGroupBy.Rows)
                {
                    dblIGSTCess = 0;
                    dblTaxableVal = 0; dblIGSTAmt = 0; dblCGSTAmt = 0; dblSGSTAmt = 0;
                    strTemp = "";

                    // Unlike the 8A-II import, an empty place of supply is not tested here. Such a
                    // group reaches the insert, and its POS becomes "00" after padding.
                    if (dr[2].ToString() != "Original Place of supply *" && dr[2].ToString() != "pos" && dr[3].ToString() != "")
                    {
                        // Isnull lets rows with empty cells match the empty group keys.
                        string strFilter = "Isnull(F1,'')= '" + dr[0] + "'  AND Isnull(F2,'')= '" + dr[1] + "' AND Isnull(F3,'')='" + dr[2].ToString() + "' AND Isnull(F4,'')='" + dr[3].ToString() + "' ";
                        DataRow[] groupRows = dt.Select(strFilter);

                        // Numeric copy of the group rows for Compute, with rate and amounts as
                        // double.
                        DataTable boundTable = dt.Clone();
                        boundTable.Columns["F5"].DataType = typeof(double);
                        boundTable.Columns["F6"].DataType = typeof(double);
                        boundTable.Columns["F7"].DataType = typeof(double);
                        boundTable.Columns["F8"].DataType = typeof(double);
                        boundTable.Columns["F9"].DataType = typeof(double);
                        boundTable.Columns["F10"].DataType = typeof(double);
                        foreach (DataRow groupRow in groupRows)
                        {
                            boundTable.ImportRow(groupRow);
                        }

                        foreach (DataRow dr1 in groupRows)
                        {
                            // Equal rates are adjacent after the F5 sort, and only the first one
                            // per group inserts; its totals cover all rows of that rate.
                            if (strTemp != dr1[4].ToString())
                            {
                                // The two-digit POS from F3 and the rate must not already be
                                // stored, or no row is inserted.
                                if (dtGSTR.Select("POS = " + dr1[2].ToString().PadLeft(2, '0').Substring(0, 2) + " AND Rate= " + dr1[4].ToString() + "").Length == 0)
                                {
                                    strTemp = dr1[4].ToString();

                                    // Totals per rate within the group; a DBNull sum leaves the
                                    // value at zero.
                                    if (!Convert.IsDBNull(boundTable.Compute("Sum(F6)", "F5=" + dr1[4].ToString())))
                                        dblTaxableVal = Convert.ToDouble(boundTable.Compute("Sum(F6)", "F5=" + dr1[4].ToString()));
                                    if (!Convert.IsDBNull(boundTable.Compute("Sum(F7)", "F5=" + dr1[4].ToString())))
                                        dblIGSTAmt = Convert.ToDouble(boundTable.Compute("Sum(F7)", "F5=" + dr1[4].ToString()));
                                    if (!Convert.IsDBNull(boundTable.Compute("Sum(F8)", "F5=" + dr1[4].ToString())))
                                        dblCGSTAmt = Convert.ToDouble(boundTable.Compute("Sum(F8)", "F5=" + dr1[4].ToString()));
                                    if (!Convert.IsDBNull(boundTable.Compute("Sum(F9)", "F5=" + dr1[4].ToString())))
                                        dblSGSTAmt = Convert.ToDouble(boundTable.Compute("Sum(F9)", "F5=" + dr1[4].ToString()));
                                    if (!Convert.IsDBNull(boundTable.Compute("Sum(F10)", "F5=" + dr1[4].ToString())))
                                        dblIGSTCess = Convert.ToDouble(boundTable.Compute("Sum(F10)", "F5=" + dr1[4].ToString()));

                                    cmd = new MySqlCommand("Insert Into formgstr4advtaxadjustedamedment (Gstr4Id,OriginalMonth,POS,Rate,SupplyType,AdvanceAdjustedAmt,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) values (@Gstr4Id,@OriginalMonth,@POS,@Rate,@SupplyType,@AdvanceAdjustedAmt,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt)", cnGST);
                                    cmd.Parameters.AddWithValue("@Gstr4Id", gstr4IdObj);

                                    //month
                                    if (dr[0].ToString().Trim().Contains("Apr-jun"))
                                    {
                                        month = "06";
                                        year = dr[1].ToString().Trim().Substring(0, 4);
                                    }
                                    else if (dr[0].ToString().Trim().Contains("July-Sep"))
                                    {
                                        month = "09";
                                        year = dr[1].ToString().Trim().Substring(0, 4);
                                    }
                                    else if (dr[0].ToString().Trim().Contains("Oct-Dec"))
                                    {
                                        month = "12";
                                        year = dr[1].ToString().Trim().Substring(0, 4);
                                    }
                                    else if (dr[0].ToString().Trim().Contains("Jan-Mar"))
                                    {
                                        month = "03";
                                        year = "20" + dr[1].ToString().Trim().Substring(5, 2);
                                    }
                                    else
                                    {
                                        month = "";
                                        year = "";
                                    }
                                    cmd.Parameters.AddWithValue("@OriginalMonth", month + year);

                                    if (dr1[4].ToString() != "")
                                        strTemp = dr1[4].ToString();
                                    else
                                        strTemp = "0";

                                    cmd.Parameters.AddWithValue("@POS", dr1[2].ToString().PadLeft(2, '0').Substring(0, 2));

                                    // Only the exact labels "Inter State" and "Intra State" become
                                    // INTER and INTRA.
                                    if (dr1[3].ToString() == "Inter State")
                                    {
                                        cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                                    }
                                    else if (dr1[3].ToString() == "Intra State")
                                    {
                                        cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@SupplyType", "");
                                    }

                                    cmd.Parameters.AddWithValue("@Rate", strTemp);

                                    // The F6 sum is stored as the adjusted amount.
                                    cmd.Parameters.AddWithValue("@AdvanceAdjustedAmt",  dblTaxableVal);
                                    cmd.Parameters.AddWithValue("@IGSTAmt", dblIGSTAmt);
                                    cmd.Parameters.AddWithValue("@CGSTAmt",  dblCGSTAmt);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", dblSGSTAmt);
                                    cmd.Parameters.AddWithValue("@InvCessAmt", dblIGSTCess);
                                    cmd.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                }
                // A single commit covers every insert and the delete for this sheet.
                tx.Commit();
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = "Error in Importing the excel file.";
            }
            return true;
        }
        #endregion

        //For GSTR 8
        #region GSTR8 TCS data Import
        public bool ImpGSTR83TCS()
        {
            // Reads sheet 3 TCS into formgstr8tcs under a formgstr8 header, inserting one row per
            // sheet row with no grouping or summing. Unlike the GSTR-4 imports, it reads through
            // the class fields da and dbset, does not close con, and returns true on success and
            // false after a failure.
            MySqlTransaction tx = null;
            try
            {
                // The whole sheet is read with no filter or sort; the loop screens out leading and
                // blank rows instead.
                da = new OleDbDataAdapter("select * from [3 TCS$]", con);
                da.TableMappings.Add("3 TCS$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dt = dbset.Tables[0];

                //Checking DB
                if (cnGST.State == System.Data.ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                //Heading Info
                MySqlCommand cmd = new MySqlCommand();
                // Same find-or-create header step as the GSTR-4 imports, here against formgstr8
                // and Gstr8Id, with no turnover columns.
                cmd = new MySqlCommand("Select Gstr8Id from formgstr8 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by Gstr8Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                //Check block if already data related to financial year is uploaded
                object gstr8IdObj = cmd.ExecuteScalar();
                if (gstr8IdObj == null)
                {
                    // This header insert runs outside the transaction, so it survives a rollback
                    // of the rows below.
                    cmd = new MySqlCommand("Insert Into formgstr8 (ClientId,GSTIN,FilingPeriod,ViewMode) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode);Select LAST_INSERT_ID()", cnGST);
                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");

                    gstr8IdObj = cmd.ExecuteScalar();
                }

                //Delete if data not U upload flag
                tx = cnGST.BeginTransaction();
                // Replace mode removes this header's rows except those flagged 'U'; a NULL flag
                // counts as not 'U'.
                if (!AppendON)
                {
                    cmd = new MySqlCommand("Delete from formgstr8tcs  where Gstr8Id=@Gstr8Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr8Id", gstr8IdObj);
                    cmd.ExecuteNonQuery();
                }

                foreach (DataRow dr in dt.Rows)
                {
                    // IndexOf gives the row's position in dt. The first four rows read (index 0 to
                    // 3) are never imported, so data starts at the fifth row.
                    if(dt.Rows.IndexOf(dr) > 3)
                    {
                        cmd = new MySqlCommand("Insert Into formgstr8tcs (Gstr8Id,GSTIN,SupplierGrossValueMade,SupplierGrossValueReturn,SupplierGrossValueMadeToUR,SupplierGrossValueReturnByUR,NetAmountForTCS,IGSTAmt,CGSTAmt,SGSTAmt,ActionTaken) values (@Gstr8Id,@GSTIN,@SupplierGrossValueMade,@SupplierGrossValueReturn,@SupplierGrossValueMadeToUR,@SupplierGrossValueReturnByUR,@NetAmountForTCS,@IGSTAmt,@CGSTAmt,@SGSTAmt,@ActionTaken);", cnGST);

                        // A row with an empty GSTIN in column 1 is skipped, and the command built
                        // just above is then unused.
                        if (dr[1].ToString() != "")
                        {
                            cmd.Parameters.AddWithValue("@Gstr8Id", gstr8IdObj);
                            cmd.Parameters.AddWithValue("@GSTIN", dr[1].ToString().ToUpper().Trim());

                            cmd.Parameters.AddWithValue("@SupplierGrossValueMade", Convert.ToDouble(string.IsNullOrEmpty(dr[2].ToString()) ? 0 : dr[2]));
                            cmd.Parameters.AddWithValue("@SupplierGrossValueReturn",  Convert.ToDouble(string.IsNullOrEmpty(dr[3].ToString()) ? 0 : dr[3]));
                            cmd.Parameters.AddWithValue("@SupplierGrossValueMadeToUR", Convert.ToDouble(string.IsNullOrEmpty(dr[4].ToString()) ? 0 : dr[4]));
                            cmd.Parameters.AddWithValue("@SupplierGrossValueReturnByUR", Convert.ToDouble(string.IsNullOrEmpty(dr[5].ToString()) ? 0 : dr[5]));
                            cmd.Parameters.AddWithValue("@NetAmountForTCS", Convert.ToDouble(string.IsNullOrEmpty(dr[6].ToString()) ? 0 : dr[6]));
                            cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(string.IsNullOrEmpty(dr[7].ToString()) ? 0 : dr[7]));
                            cmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(string.IsNullOrEmpty(dr[8].ToString()) ? 0 : dr[8]));
                            cmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(string.IsNullOrEmpty(dr[9].ToString()) ? 0 : dr[9]));
                            // ActionTaken is stored uppercased and trimmed, and as empty text when
                            // the cell is empty.
                            cmd.Parameters.AddWithValue("@ActionTaken", dr[10].ToString().ToUpper().Trim());
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                // Every row of the sheet is committed at once, and only then does the method
                // report success.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // strError is set to the sheet name followed by a comma, and false tells the
                // caller that this sheet failed.
                strError = "3 TCS,";
                return false;
            }
        }
        #endregion

    }

    
}
