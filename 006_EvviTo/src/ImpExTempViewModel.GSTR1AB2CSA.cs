/*
 * Imports the b2csa sheet of a workbook into MySQL as GSTR1A amendment rows for small consumer
 * supplies, and picks which credit/debit note import to run from the cdnr sheet's headers. Both
 * b2csa imports take the same path. They read and filter the sheet through OleDb and trim place of
 * supply. They then find or create the saved FormGstr1 header and start a transaction, clearing
 * earlier unflagged rows unless appending. Finally they load the rows still saved, group the sheet
 * by year, period, place of supply and rate, and insert one summed row for each group not already
 * saved. They share instance fields with the rest of the class, such as con, cnGST, da, dbset,
 * dblRate, dblTaxableVal, gstin, AppendON and strError.
 */
using System;
using System.Linq;
using MySql.Data.MySqlClient;
using EvviTo.Controls;
using System.Data.OleDb;
using System.Data.Common;
using System.Windows;
using System.Data;
using System.Text.RegularExpressions;

namespace EvviTo
{
    public partial class ImpExTempViewModel : Workspace
    {
        #region GSTR1A Import - updated

        /// <summary>
        /// Reads the layout without a differential column: F1 financial year, F2 original month, F3
        /// place of supply, F5 rate, F6 taxable value, F7 cess and F8 e-commerce identifier. It
        /// returns true after the commit. On any exception it rolls back, logs, appends "B2CSA," to
        /// strError and returns false. The header lookup or insert runs before the transaction
        /// begins.
        /// </summary>
        public bool ImpGSTR1Ab2csaold()
        {
            // This is declared outside the try so the catch block can roll back whatever
            // transaction was started; it stays null if the failure comes before BeginTransaction.
            MySqlTransaction tx = null;
            try
            {
                // The filter drops rows without a taxable value in F6 or a place of supply in F3,
                // and also the rows whose F3 or F5 repeat the "Place Of Supply" or "Rate" header
                // labels.
                da = new OleDbDataAdapter("select * from [b2csa$] WHERE F6 IS NOT NULL AND (TRIM(F3) IS NOT NULL AND [F3] Not like '%Place Of Supply%') AND [F5] NOT like '%Rate%'", con);
                da.TableMappings.Add("b2csa$", "TestTable");
                dbset = new DataSet();
                // The filled rows are read back through Tables[0], so the code does not depend on
                // the name the mapping gives the table.
                da.Fill(dbset);
                DataTable dt = dbset.Tables[0];

                // Place-of-supply text is trimmed so the grouping filter and the saved-row lookup
                // compare equal values.
                DataColumn[] dclist = dt.Columns.Cast<DataColumn>().Where(c => c.ColumnName == "F3").ToArray();
                // The query has already dropped rows whose trimmed F3 is null, so each row
                // reaching this loop has place-of-supply text to trim.
                foreach (DataRow drtemp in dt.Rows)
                    foreach (DataColumn dccol in dclist)
                        drtemp.SetField(dccol, drtemp.Field<string>(dccol).Trim());


                // The MySQL connection is opened only when closed and is not closed here, so it is
                // left open for later calls.
                if (cnGST.State == ConnectionState.Closed)
                    cnGST.Open();

                MySqlCommand cmdGST = new MySqlCommand();

                #region For Form

                // The first saved GSTR1A header for this client and period is reused; one is
                // created when none exists. Every inserted row links to it through Gstr1Id.
                cmdGST = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='" + "Saved Data" + "' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmdGST.Parameters.AddWithValue("@ClientId", TPClientID);
                cmdGST.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                // ExecuteScalar returns the first column of the first row, which is the lowest
                // Gstr1Id because of the order by, or null when no saved header matches.
                object objID = cmdGST.ExecuteScalar();

                if (objID == null)
                {
                    // The trailing LAST_INSERT_ID select makes ExecuteScalar return the new
                    // header's id, so objID holds a usable Gstr1Id on both branches. Turnover
                    // values start at zero and the app fields start blank.
                    cmdGST = new MySqlCommand(@"Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,
                                                HashCode,AppMode,FormName) Values 
                                                (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,
                                                @HashCode,@AppMode,@FormName);
                                                Select LAST_INSERT_ID()", cnGST);
                    cmdGST.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmdGST.Parameters.AddWithValue("@GSTIN", gstin);
                    cmdGST.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmdGST.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmdGST.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmdGST.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmdGST.Parameters.AddWithValue("@AppVersion", "");
                    cmdGST.Parameters.AddWithValue("@HashCode", "");
                    cmdGST.Parameters.AddWithValue("@AppMode", "");
                    cmdGST.Parameters.AddWithValue("@FormName", "GSTR1A");
                    objID = cmdGST.ExecuteScalar();
                }

                #endregion

                #region Data not uploaded case clear records

                // Without append mode, earlier imported rows for this return are removed before
                // import. Rows flagged 'U' are kept.
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    cmdGST = new MySqlCommand("Delete from formgstr1b2csainv  where Gstr1Id=" + objID + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdGST.ExecuteNonQuery();
                }
                #endregion

                // Existing rows are loaded after the optional delete, so dtGSTR1 holds only the
                // rows that survived it. Rows inserted later in this call are not added to
                // dtGSTR1, so the duplicate test below sees only rows that were present before the
                // loop.
                string strSQL = "Select * from formgstr1b2csainv  where Gstr1Id=" + objID + "" ?? "";
                cmdGST = new MySqlCommand(strSQL, cnGST);
                MySqlDataAdapter myAdp = new MySqlDataAdapter(strSQL, cnGST);

                DataTable dtGSTR1 = new DataTable("formgstr1b2csainv");
                myAdp.Fill(dtGSTR1);


                // Rows are grouped by financial year, original period, place of supply and rate,
                // and each group yields at most one saved row.
                DataTable dist = dt.DefaultView.ToTable(true, "F1", "F2", "F3", "F5");
                dt.DefaultView.Sort = "F5 Asc";

                double dblCessAmt = 0;
                int RecordCounter = 0;

                // Each group starts with dblRate cleared, so the first row of the group always
                // passes the rate test and gets the chance to insert.
                foreach (DataRow dr in dist.Rows)
                {
                    dblRate = "";
                    dblCessAmt = 0;
                    dblTaxableVal = 0;
                    string OriginalYear = "";
                    DataRow[] drbycustid;
                    // The key values are placed in the filter as quoted text, because dt keeps the
                    // sheet's text types. The key ("2017-18", "Feb", "37", "18") gives
                    // Isnull(F1,'')= '2017-18' AND Isnull(F2,'')= 'Feb' AND Isnull(F3,'')= '37'
                    // AND F5='18'. F1 goes in untrimmed while the other three values are trimmed.
                    string strWhere = "Isnull(F1,'')= '" + dr[0].ToString() + "' AND Isnull(F2,'')= '" + dr[1].ToString().Trim() + "' AND Isnull(F3,'')= '" + dr[2].ToString().Trim() + "' AND F5='" + dr[3].ToString().Trim() + "'";

                    drbycustid = dt.Select(strWhere);

                    // This is a typed copy of the group, kept so the sums can use numeric columns
                    // while dt keeps the spreadsheet's text types.
                    DataTable TempTbl = dt.Clone();
                    // Column types can be changed here because the clone has no rows yet;
                    // ImportRow then converts each text value into a double.
                    TempTbl.Columns["F5"].DataType = typeof(double);
                    TempTbl.Columns["F6"].DataType = typeof(double);
                    TempTbl.Columns["F7"].DataType = typeof(double);
                    foreach (DataRow dr1 in drbycustid)
                        TempTbl.ImportRow(dr1);

                    foreach (DataRow row1 in drbycustid)
                    {
                        // The group key includes the rate, so every row in drbycustid has the same
                        // rate. Only the first row inserts, and the sums below cover the whole
                        // group.
                        if (dblRate != row1[4].ToString())
                        {
                            // The original period is a financial year written as "YYYY-YY" in
                            // column F2; January to March fall in its second calendar year, so
                            // "2017-18" with "Feb" gives year "2018", while "Apr" gives "2017".
                            MatchCollection match2 = Regex.Matches(row1[1].ToString(), @"^(?i)(jan(uary)?|feb(ruary)?|mar(ch)?)", RegexOptions.IgnoreCase);
                            // With F1 empty, OriginalYear stays empty and the month key built
                            // below is only the two-digit month, such as "02".
                            if (!String.IsNullOrEmpty(row1[0].ToString()))
                            {


                                if (match2.Count > 0)
                                    OriginalYear = "20" + row1[0].ToString().Split('-')[1];
                                else
                                    OriginalYear = row1[0].ToString().Split('-')[0];
                            }


                            string j = "";
                            DateTime dtTemp = new DateTime(2017, 1, 1);
                            // Each month's abbreviated name comes from formatting a date in a
                            // fixed year. The names follow the current culture, so under an
                            // English culture "FEBRUARY" in F2 first matches at i = 2.
                            for (int i = 1; i <= 12; i++)
                            {
                                dtTemp = new DateTime(2017, i, 1);
                                if (row1[1].ToString().ToUpper().StartsWith(dtTemp.ToString("MMM").ToUpper()))
                                {
                                    // The original month key is the two-digit month followed by
                                    // the four-digit year, so "Feb" with year "2018" gives
                                    // "022018". If F3 matches no month, the key stays empty.
                                    j = i.ToString().PadLeft(2, '0') + OriginalYear;
                                    break;
                                }
                            }

                            // When F2 has text, the lookup includes the month key and a place of
                            // supply padded to two digits, so "7" is looked up as '07'. The rate
                            // is compared unquoted, as a number.
                            if (!String.IsNullOrEmpty(row1[1].ToString()))
                            {
                                // This skips a group that already has a saved row for the same
                                // original month, place of supply and rate. Rows kept when
                                // appending, or rows flagged 'U' that survived the delete, are
                                // therefore never duplicated.
                                if (dtGSTR1.Select("OriginalMonth ='" + j + "' AND POS = '" + (row1[2].ToString() == "28" ? "37" : row1[2].ToString().PadLeft(2, '0').Substring(0, 2)) + "' AND Rate= " + row1[4].ToString() ?? "").Length > 0)
                                    continue;
                            }
                            else
                            {
                                // With no original month, the lookup ignores OriginalMonth and
                                // compares the place of supply as written, without padding.
                                if (dtGSTR1.Select("POS = '" + (row1[2].ToString() == "28" ? "37" : row1[2].ToString()) + "' AND Rate= " + row1[4].ToString() ?? "").Length > 0)
                                    continue;
                            }

                            RecordCounter++;


                            // Setting dblRate to the group's rate makes the later rows of the same
                            // group fail the test above, so the group produces only this one
                            // insert.
                            dblRate = row1[4].ToString();
                            dblCessAmt = 0;
                            dblTaxableVal = 0;

                            // TempTbl holds only this group, so the rate filter matches all of its
                            // rows. Taxable values of 1000 and 500 sum to 1500. Sum returns DBNull
                            // when every value is null, and the totals then stay 0.
                            if (!Convert.IsDBNull(TempTbl.Compute("Sum(F6)", "F5=" + row1[4].ToString() ?? "")))
                                dblTaxableVal = (double)TempTbl.Compute("Sum(F6)", "F5=" + row1[4].ToString() ?? "");
                            if (!Convert.IsDBNull(TempTbl.Compute("Sum(F7)", "F5=" + row1[4].ToString() ?? "")))
                                dblCessAmt = (double)TempTbl.Compute("Sum(F7)", "F5=" + row1[4].ToString() ?? "");

                            // The sheet's e-commerce identifier, place of supply, month key and
                            // summed values are bound as parameters, and no amendment-specific
                            // column besides OriginalMonth is written.
                            cmdGST = new MySqlCommand(@"Insert Into formgstr1b2csainv (Gstr1Id,SupplyType,TaxableValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,
                                                        EcomCTIN,InvCessAmt,EcomType,POS,OriginalMonth) values 
                                                        (@Gstr1Id,@SupplyType,@TaxableValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,
                                                        @EcomCTIN,@InvCessAmt,@EcomType,@POS,@OriginalMonth) ", cnGST);
                            cmdGST.Parameters.AddWithValue("@Gstr1Id", objID);
                            cmdGST.Parameters.AddWithValue("@OriginalMonth", j);
                            // Column index 7 is F8; the identifier is stored trimmed even when it
                            // is empty.
                            cmdGST.Parameters.AddWithValue("@EcomCTIN", row1[7].ToString().Trim());

                            // A non-empty e-commerce identifier marks the row as type "E". Without
                            // one it is "OE".
                            if (row1[7].ToString().Trim() != "" && row1[7].ToString().Trim() != null)
                                cmdGST.Parameters.AddWithValue("@EcomType", "E");
                            else
                                cmdGST.Parameters.AddWithValue("@EcomType", "OE");

                            // A place of supply of "28" is stored as "37", and the same-state
                            // test below compares "37" too.
                            if (row1[2].ToString() == "28")
                                cmdGST.Parameters.AddWithValue("@POS", "37");
                            else if (!String.IsNullOrEmpty(row1[2].ToString()))
                                cmdGST.Parameters.AddWithValue("@POS", row1[2].ToString().PadLeft(2, '0').Substring(0, 2).Trim());
                            else
                                cmdGST.Parameters.AddWithValue("@POS", row1[2].ToString().Trim());

                            // An empty place of supply skips the GSTIN comparison and goes to the
                            // intra-state split at the else branch.
                            if (row1[2].ToString() != "")
                            {
                                // The first two characters of the GSTIN are compared with the
                                // place of supply padded to two digits. A match is treated as
                                // intra-state and the tax is split equally between central and
                                // state. For example, 1500 at rate 18 gives 135 each. Otherwise
                                // the whole 270 is integrated tax.
                                if (gstin.ToString().Substring(0, 2).Trim() == (row1[2].ToString() == "28" ? "37" : row1[2].ToString().PadLeft(2, '0').Substring(0, 2).Trim()))
                                {
                                    cmdGST.Parameters.AddWithValue("@IGSTAmt", 0);
                                    cmdGST.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                    cmdGST.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                    cmdGST.Parameters.AddWithValue("@SupplyType", "INTRA");
                                }
                                else
                                {
                                    cmdGST.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                    cmdGST.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmdGST.Parameters.AddWithValue("@SGSTAmt", 0);
                                    cmdGST.Parameters.AddWithValue("@SupplyType", "INTER");
                                }
                            }
                            else
                            {
                                // With no place of supply the row is stored as intra-state, using
                                // the same equal central and state split as a GSTIN match.
                                cmdGST.Parameters.AddWithValue("@IGSTAmt", 0);
                                cmdGST.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                cmdGST.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                cmdGST.Parameters.AddWithValue("@SupplyType", "INTRA");
                            }
                            cmdGST.Parameters.AddWithValue("@Rate", dblRate);
                            cmdGST.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            cmdGST.Parameters.AddWithValue("@InvCessAmt", dblCessAmt);
                            cmdGST.ExecuteNonQuery();
                        }
                    }
                }

                // The commit covers the delete and every insert made after BeginTransaction; the
                // header lookup or insert came before it.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // A failed rollback is swallowed, so the original exception is still logged and
                // the method still returns false.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // strError builds up a comma-separated list of the sections that failed, and this
                // import adds "B2CSA,".
                strError += "B2CSA,";
                return false;
            }



        }


        /// <summary>
        /// This is the layout with a differential percentage column in F5, so rate, taxable value,
        /// cess and e-commerce identifier each sit one column to the right of the layout above.
        /// </summary>
        public bool ImpGSTR1Ab2csaWithDP()
        {
            MySqlTransaction tx = null;
            try
            {
                // The same filters as the layout above apply, moved one column to the right: F7
                // must hold a taxable value and F6 must not repeat the "Rate" label.
                da = new OleDbDataAdapter("select * from [b2csa$] WHERE F7 IS NOT NULL AND (TRIM(F3) IS NOT NULL AND [F3] Not like '%Place Of Supply%') AND [F6] NOT like '%Rate%'", con);
                da.TableMappings.Add("b2csa$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dt = dbset.Tables[0];

                DataColumn[] dclist = dt.Columns.Cast<DataColumn>().Where(c => c.ColumnName == "F3").ToArray();
                foreach (DataRow drtemp in dt.Rows)
                    foreach (DataColumn dccol in dclist)
                        drtemp.SetField(dccol, drtemp.Field<string>(dccol).Trim());


                if (cnGST.State == ConnectionState.Closed)
                    cnGST.Open();

                MySqlCommand cmdGST = new MySqlCommand();

                #region For Form

                cmdGST = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='" + "Saved Data" + "' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmdGST.Parameters.AddWithValue("@ClientId", TPClientID);
                cmdGST.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                // The first saved GSTR1A header for this client and period is reused, and one is
                // inserted when none exists, exactly as in the layout above.
                object objID = cmdGST.ExecuteScalar();

                if (objID == null)
                {
                    cmdGST = new MySqlCommand(@"Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,
                                                HashCode,AppMode,FormName) Values 
                                                (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,
                                                @HashCode,@AppMode,@FormName);
                                                Select LAST_INSERT_ID()", cnGST);
                    cmdGST.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmdGST.Parameters.AddWithValue("@GSTIN", gstin);
                    cmdGST.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmdGST.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmdGST.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmdGST.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmdGST.Parameters.AddWithValue("@AppVersion", "");
                    cmdGST.Parameters.AddWithValue("@HashCode", "");
                    cmdGST.Parameters.AddWithValue("@AppMode", "");
                    cmdGST.Parameters.AddWithValue("@FormName", "GSTR1A");
                    objID = cmdGST.ExecuteScalar();
                }

                #endregion

                #region Data not uploaded case clear records

                // Unless appending, rows not flagged 'U' are deleted after the transaction starts,
                // exactly as in the layout above.
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    cmdGST = new MySqlCommand("Delete from formgstr1b2csainv  where Gstr1Id=" + objID + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdGST.ExecuteNonQuery();
                }
                #endregion

                // Rows inserted later in this call are not added to dtGSTR1, so the duplicate
                // lookups below see only rows that were saved before the loop.
                string strSQL = "Select * from formgstr1b2csainv  where Gstr1Id=" + objID + "" ?? "";
                cmdGST = new MySqlCommand(strSQL, cnGST);
                MySqlDataAdapter myAdp = new MySqlDataAdapter(strSQL, cnGST);

                DataTable dtGSTR1 = new DataTable("formgstr1b2csainv");
                myAdp.Fill(dtGSTR1);


                // The group key is year, period, place of supply and F6 rate. The differential
                // percentage in F5 is not part of the key, so rows with different percentages but
                // the same key are summed together.
                DataTable dist = dt.DefaultView.ToTable(true, "F1", "F2", "F3", "F6");
                dt.DefaultView.Sort = "F6 Asc";

                double dblCessAmt = 0;
                int RecordCounter = 0;

                foreach (DataRow dr in dist.Rows)
                {
                    dblRate = "";
                    dblCessAmt = 0;
                    dblTaxableVal = 0;
                    string OriginalYear = "";
                    DataRow[] drbycustid;
                    // As above, the key values are matched as quoted text, and F1 goes in
                    // untrimmed.
                    string strWhere = "Isnull(F1,'')= '" + dr[0].ToString() + "' AND Isnull(F2,'')= '" + dr[1].ToString().Trim() + "' AND Isnull(F3,'')= '" + dr[2].ToString().Trim() + "' AND F6='" + dr[3].ToString().Trim() + "'";

                    drbycustid = dt.Select(strWhere);

                    // The rate, taxable value and cess columns are typed as double in the copy, so
                    // Compute can sum them.
                    DataTable TempTbl = dt.Clone();
                    TempTbl.Columns["F6"].DataType = typeof(double);
                    TempTbl.Columns["F7"].DataType = typeof(double);
                    TempTbl.Columns["F8"].DataType = typeof(double);
                    foreach (DataRow dr1 in drbycustid)
                        TempTbl.ImportRow(dr1);

                    foreach (DataRow row1 in drbycustid)
                    {
                        // Index 5 is F6, the rate column in this layout; the group key holds it
                        // fixed, so only the first surviving row inserts.
                        if (dblRate != row1[5].ToString())
                        {
                            MatchCollection match2 = Regex.Matches(row1[1].ToString(), @"^(?i)(jan(uary)?|feb(ruary)?|mar(ch)?)", RegexOptions.IgnoreCase);
                            if (!String.IsNullOrEmpty(row1[0].ToString()))
                            {


                                if (match2.Count > 0)
                                    OriginalYear = "20" + row1[0].ToString().Split('-')[1];
                                else
                                    OriginalYear = row1[0].ToString().Split('-')[0];
                            }


                            string j = "";
                            DateTime dtTemp = new DateTime(2017, 1, 1);
                            for (int i = 1; i <= 12; i++)
                            {
                                dtTemp = new DateTime(2017, i, 1);
                                // The month key is two digits plus OriginalYear, matched against
                                // the current culture's abbreviated month names; with no match it
                                // stays empty.
                                if (row1[1].ToString().ToUpper().StartsWith(dtTemp.ToString("MMM").ToUpper()))
                                {
                                    j = i.ToString().PadLeft(2, '0') + OriginalYear;
                                    break;
                                }
                            }

                            if (!String.IsNullOrEmpty(row1[1].ToString()))
                            {
                                // Skipping leaves dblRate unchanged, so the rest of the group
                                // repeats this lookup and is skipped too.
                                if (dtGSTR1.Select("OriginalMonth ='" + j + "' AND POS = '" + (row1[2].ToString() == "28" ? "37" : row1[2].ToString().PadLeft(2, '0').Substring(0, 2)) + "' AND Rate= " + row1[5].ToString() ?? "").Length > 0)
                                    continue;
                            }
                            else
                            {
                                if (dtGSTR1.Select("POS = '" + (row1[2].ToString() == "28" ? "37" : row1[2].ToString()) + "' AND Rate= " + row1[5].ToString() ?? "").Length > 0)
                                    continue;
                            }

                            RecordCounter++;


                            dblRate = row1[5].ToString();
                            dblCessAmt = 0;
                            dblTaxableVal = 0;

                            // The sums come from F7 for the taxable value and F8 for the cess,
                            // over the typed copy of the group.
                            if (!Convert.IsDBNull(TempTbl.Compute("Sum(F7)", "F6=" + row1[5].ToString() ?? "")))
                                dblTaxableVal = (double)TempTbl.Compute("Sum(F7)", "F6=" + row1[5].ToString() ?? "");
                            if (!Convert.IsDBNull(TempTbl.Compute("Sum(F8)", "F6=" + row1[5].ToString() ?? "")))
                                dblCessAmt = (double)TempTbl.Compute("Sum(F8)", "F6=" + row1[5].ToString() ?? "");

                            cmdGST = new MySqlCommand(@"Insert Into formgstr1b2csainv (Gstr1Id,SupplyType,TaxableValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,
                                                        EcomCTIN,InvCessAmt,EcomType,POS,OriginalMonth,DifferentialPercent) values 
                                                        (@Gstr1Id,@SupplyType,@TaxableValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,
                                                        @EcomCTIN,@InvCessAmt,@EcomType,@POS,@OriginalMonth,@DifferentialPercent) ", cnGST);
                            cmdGST.Parameters.AddWithValue("@Gstr1Id", objID);
                            cmdGST.Parameters.AddWithValue("@OriginalMonth", j);
                            // Index 8 is F9, the e-commerce identifier in this layout; a non-empty
                            // value makes the type "E", and otherwise it is "OE".
                            cmdGST.Parameters.AddWithValue("@EcomCTIN", row1[8].ToString().Trim());

                            if (row1[8].ToString().Trim() != "" && row1[8].ToString().Trim() != null)
                                cmdGST.Parameters.AddWithValue("@EcomType", "E");
                            else
                                cmdGST.Parameters.AddWithValue("@EcomType", "OE");

                            if (row1[2].ToString() == "28")
                                cmdGST.Parameters.AddWithValue("@POS", "37");
                            else if (!String.IsNullOrEmpty(row1[2].ToString()))
                                cmdGST.Parameters.AddWithValue("@POS", row1[2].ToString().PadLeft(2, '0').Substring(0, 2).Trim());
                            else
                                cmdGST.Parameters.AddWithValue("@POS", row1[2].ToString().Trim());

                            // A blank, a single space or "0" in F5 gives a multiplier of 1, and
                            // any other value is multiplied in as written. So 0.65 on taxable 1000
                            // at rate 18 across states gives 180 × 0.65 = 117 IGST, or 58.5 each
                            // for central and state tax within the state.
                            double dblApplicablePct = (row1[4].ToString() == "" || row1[4].ToString() == " " || row1[4].ToString() == "0") ? 1 : Convert.ToDouble(row1[4]);
                            if (row1[2].ToString() != "")
                            {
                                // The state code is taken from the first two characters of gstin
                                // and compared with the mapped place of supply, exactly as in the
                                // layout above.
                                if (gstin.ToString().Substring(0, 2).Trim() == (row1[2].ToString() == "28" ? "37" : row1[2].ToString().PadLeft(2, '0').Substring(0, 2).Trim()))
                                {
                                    cmdGST.Parameters.AddWithValue("@IGSTAmt", 0);
                                    cmdGST.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2 * dblApplicablePct);
                                    cmdGST.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2 * dblApplicablePct);
                                    cmdGST.Parameters.AddWithValue("@SupplyType", "INTRA");
                                }
                                else
                                {
                                    cmdGST.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                    cmdGST.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmdGST.Parameters.AddWithValue("@SGSTAmt", 0);
                                    cmdGST.Parameters.AddWithValue("@SupplyType", "INTER");
                                }
                            }
                            else
                            {
                                cmdGST.Parameters.AddWithValue("@IGSTAmt", 0);
                                cmdGST.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2 * dblApplicablePct);
                                cmdGST.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2 * dblApplicablePct);
                                cmdGST.Parameters.AddWithValue("@SupplyType", "INTRA");
                            }
                            cmdGST.Parameters.AddWithValue("@Rate", dblRate);
                            cmdGST.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            cmdGST.Parameters.AddWithValue("@InvCessAmt", dblCessAmt);
                            // A blank or zero differential percentage is stored as NULL, not as 0.
                            if (row1[4].ToString() == "" || row1[4].ToString() == " " || row1[4].ToString() == "0")
                                cmdGST.Parameters.AddWithValue("@DifferentialPercent", null);
                            else
                                cmdGST.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(row1[4].ToString()) ? 0 : row1[4]));
                            cmdGST.ExecuteNonQuery();
                        }
                    }
                }


                // The commit covers the delete and all inserts in this call; any exception before
                // it leads to the rollback in the catch block.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError += "B2CSA,";
                return false;
            }
        }

        /// <summary>
        /// The credit/debit note layout is chosen from header labels in the sheet. A
        /// rate-percentage header selects the differential layouts, with or without reverse charge,
        /// and a receiver-name header selects the newer layout. Otherwise the old layout is used.
        /// The result of the chosen import is not passed back; this method always returns true.
        /// </summary>
        public bool ImpGSTR1Acdnr()
        {
            // This replaces the shared da and dbset fields with a read of the cdnr sheet, keeping
            // only rows with something in F1.
            da = new OleDbDataAdapter("select * from [cdnr$] Where [F1] IS NOT NULL", con);
            da.TableMappings.Add("cdnr$", "TestTable");
            dbset = new DataSet();
            da.Fill(dbset);

            DataTable dt = dbset.Tables[0];

            // Each test needs a cell whose whole text equals the label in that exact column. A
            // label in another column, or with different wording, falls through to the next test.
            if (dt.Select("F10 = 'Applicable % of Tax Rate'").Length != 0)
            {
                // Reverse charge is checked only inside the differential branch, so a "Reverse
                // Charge" label without the rate-percentage label has no effect on the choice.
                if (dt.Select("F7 = 'Reverse Charge'").Length != 0)
                {
                    ImpGSTR1AcdnrWithPosAndReverseCharge();
                }
                else
                {
                    ImpGSTR1AcdnrWithDP();
                }
            }
            else if (dt.Select("F2 = 'Receiver Name'").Length != 0)
            {
                ImpGSTR1AcdnrNew();
            }
            else
            {
                ImpGSTR1cdnrOld();
            }

            return true;
        }

        #endregion
    }
}
