/*
 * Imports B2CS and B2CSA summary rows from an Excel workbook, read through an OleDb connection,
 * into MySQL tables tied to one GSTR1 header row. Each import reads a sheet into a DataSet, trims
 * the place-of-supply column, and finds or creates the FormGstr1 row for the client and filing
 * period. Then, inside one transaction, it may clear earlier rows and inserts one summed row per
 * group of place of supply and rate, plus year and month for amendments. Tax is split into equal
 * CGST and SGST halves when the first two GSTIN characters match the place of supply, and goes
 * wholly to IGST otherwise. The methods share the class's connections, adapter, DataSet and
 * running rate and taxable-value fields, so two imports should not run at the same time.
 */
using LorlaBex;
using PrideTor;
using MySql.Data.MySqlClient;
using System;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Text.RegularExpressions;
using EvviTo.Controls;
using System.ComponentModel;

namespace EvviTo
{
    public partial class ImpExTempViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// This imports the B2CS sheet in the layout that carries a differential-percentage column.
        /// It returns false, and appends "B2CS," to strError, on any failure. Rows inserted before
        /// that failure are rolled back, and so is the delete.
        /// </summary>
        public bool ImpGSTR1b2csWithDP()
        {
            // Declared outside the try so the catch can roll back; it stays null when the failure
            // comes before BeginTransaction, and then there is nothing to roll back.
            MySqlTransaction tx = null;
            try
            {
                // Keeps only rows with a taxable value in F5 and a place of supply in F2, and
                // drops the header row whose F2 starts with 'Place Of Supply'. Columns are named
                // F1, F2 and so on by position, so the indexes used below follow that order: 1 is
                // F2, 2 is F3, 3 is F4 and 6 is F7.
                da = new OleDbDataAdapter("select * from [b2cs$] WHERE TRIM(F5) IS NOT NULL AND (TRIM(F2) IS NOT NULL AND [F2] Not like 'Place Of Supply%')", con);
                da.TableMappings.Add("b2cs$", "TestTable");
                dbset = new DataSet();

                da.Fill(dbset);

                var datatable = dbset.Tables[0];

                // Only F2 is trimmed, so the distinct grouping and the F2 match below compare
                // place-of-supply text without stray spaces.
                var stringColumns = datatable.Columns.Cast<DataColumn>().Where(c => c.ColumnName == "F2").ToArray();
                MySqlCommand cmd;
                object objvalue;


                foreach (DataRow dr in datatable.Rows)
                {
                    foreach (DataColumn dc in stringColumns)
                    {
                        // The sheet query already excludes a null F2, so Field<String> returns
                        // text here and Trim always has a value to work on.
                        dr.SetField<String>(dc, dr.Field<String>(dc).Trim());
                    }
                }


                //Insert data into  FormGstr1

                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                cmd = new MySqlCommand();
                // Takes the lowest Gstr1Id saved for this client and period, leaving out GSTR1A
                // forms; ExecuteScalar returns null when no row matches.
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=" + TPClientID + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);

                objvalue = cmd.ExecuteScalar();
                if (objvalue == null)
                {

                    // Creates a header row with zero turnover and empty version fields; the
                    // trailing LAST_INSERT_ID select makes ExecuteScalar return the new id, which
                    // every insert below uses. This runs before the transaction begins, so a later
                    // rollback leaves this header row in place.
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
                    objvalue = cmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                // Without append, earlier rows for this header are deleted except those with
                // ctlUploadFlag 'U'. Those kept rows, or all rows when appending, then block
                // duplicate groups through the check table below.
                if (AppendON == false)
                {
                    //Delete Data from formgstr1b2csinv
                    cmd = new MySqlCommand("Delete from formgstr1b2csinv  where Gstr1Id=" + objvalue + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.ExecuteNonQuery();
                }

               

                // The table is read once, after the delete, so it holds only the rows that
                // survived; rows inserted during this run are never added to it and do not block
                // later groups.
                string checkqry = ("Select * from formgstr1b2csinv  where Gstr1Id=" + objvalue) ?? "";
                cmd = new MySqlCommand(checkqry, cnGST);
                var checkAdapter = new MySqlDataAdapter(checkqry, cnGST);
                var checkDataTable = new DataTable("formgstr1b2csinv");
                checkAdapter.Fill(checkDataTable);

                //Group By POS and GST RATE
                DataTable b2cs = datatable.DefaultView.ToTable(true, "F2","F4");
                datatable.DefaultView.Sort = "F4 Asc";

                double dblInvCessAmt;
                int vmcc = 0;

                // b2cs holds each distinct pair of place of supply (F2) and rate (F4); each pass
                // selects that pair's rows and writes at most one database row for it.
                foreach (DataRow drInv in b2cs.Rows)
                {
                    // dblRate and dblTaxableVal are class fields; clearing them for each group
                    // makes the first row of the new group pass the rate comparison below.
                    dblRate = "";
                    dblInvCessAmt = 0;
                    dblTaxableVal = 0;

                    DataRow[] drs;

                    string query = "Isnull(F2,'')= '" + drInv[0].ToString().Trim() + "' AND F4='" + drInv[1].ToString().Trim() + "'";
                    drs = datatable.Select(query);

                    //Read Rows Based on Query from DataTable
                    DataTable dtb2cs = datatable.Clone();
                    // The clone is still empty, so its column types can be changed; imported rows
                    // then convert F4, F5 and F6 to double, which lets Compute sum them as numbers
                    // and filter on the rate numerically. A cell that cannot become a double makes
                    // ImportRow throw and ends the import in the catch.
                    dtb2cs.Columns["F4"].DataType = typeof(double);
                    dtb2cs.Columns["F5"].DataType = typeof(double);
                    dtb2cs.Columns["F6"].DataType = typeof(double);
                    foreach (DataRow row in drs)
                    {
                        dtb2cs.ImportRow(row);
                    }

                    foreach (DataRow drb2cs in drs)
                    {
                        // Every row in drs carries the same rate, so only the first row that
                        // passes the duplicate check leads to an insert, and later rows see
                        // dblRate already set. A row skipped by continue leaves dblRate unchanged,
                        // so the next row repeats the same check.
                        if (dblRate != drb2cs[3].ToString())
                        {
                            if (!string.IsNullOrEmpty(drb2cs[1].ToString()))
                            {
                                // Skips the group when the kept rows already hold the same place
                                // of supply and rate. The place of supply is normalized as for
                                // @POS below: 28 becomes 37, '7' becomes '07' and '29-Name'
                                // becomes '29'.
                                if (checkDataTable.Select("POS = '" + (drb2cs[1].ToString() == "28" ? "37" : drb2cs[1].ToString().PadLeft(2, '0').Substring(0, 2)) + "' AND Rate= " + drb2cs[3].ToString() ?? "").Length != 0)
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                // A blank place of supply is compared as it stands, without
                                // padding.
                                if (checkDataTable.Select("POS = '" + drb2cs[1].ToString() + "' AND Rate= " + drb2cs[3].ToString() ?? "").Length != 0)
                                {
                                    continue;
                                }
                            }
                            vmcc += 1;
                            dblRate = drb2cs[3].ToString();
                            dblInvCessAmt = 0;
                            dblTaxableVal = 0;

                            // The sum is taken when any row of the group has a taxable value,
                            // also when the first row's cell is blank.
                            if (!Convert.IsDBNull(dtb2cs.Compute("Sum(F5)", "F4=" + drb2cs[3].ToString() ?? "")))
                            {
                                // dtb2cs holds only this group's rows, so the sum is the group
                                // total; for example two rows of 600 and 400 at rate 18 give 1000.
                                dblTaxableVal = (double)dtb2cs.Compute("Sum(F5)", "F4=" + drb2cs[3].ToString() ?? "");
                            }
                            if (!Convert.IsDBNull(dtb2cs.Compute("Sum(F6)", "F4=" + drb2cs[3].ToString() ?? "")))
                            {
                                // Cess in F6 is summed the same way and stays 0 when every cell in
                                // the group is blank.
                                dblInvCessAmt = (double)dtb2cs.Compute("Sum(F6)", "F4=" + drb2cs[3].ToString() ?? "");
                            }

                            //Insert Data into formgstr1b2csinv
                            cmd = new MySqlCommand("Insert Into formgstr1b2csinv (Gstr1Id,SupplyType,TaxableValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,EcomCTIN,InvCessAmt,EcomType,POS,DifferentialPercent) values (@Gstr1Id,@SupplyType,@TaxableValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@EcomCTIN,@InvCessAmt,@EcomType,@POS,@DifferentialPercent) ", cnGST);
                            cmd.Parameters.AddWithValue("@Gstr1Id", objvalue);
                            // F7 carries the e-commerce GSTIN; any non-blank value marks the row
                            // as type E, and a blank one as OE.
                            cmd.Parameters.AddWithValue("@EcomCTIN", drb2cs[6].ToString().Trim());
                            if (drb2cs[6].ToString().Trim() != "" && drb2cs[6].ToString().Trim() != null)
                                cmd.Parameters.AddWithValue("@EcomType", "E");
                            else
                                cmd.Parameters.AddWithValue("@EcomType", "OE");

                            if (drb2cs[1].ToString() == "28") //When we get POS code as 28 then we used 37 
                                cmd.Parameters.AddWithValue("@POS", "37");
                            else if (!string.IsNullOrEmpty(drb2cs[1].ToString()))
                                cmd.Parameters.AddWithValue("@POS", drb2cs[1].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                            else
                                cmd.Parameters.AddWithValue("@POS", drb2cs[1].ToString());

                            double dblApplicablePct = (drb2cs[2].ToString() == "" || drb2cs[2].ToString() == " " || drb2cs[2].ToString() == "0") ? 1 : Convert.ToDouble(drb2cs[2]);
                            if (drb2cs[1].ToString() != "")
                            {
                                // Intra-state when the first two GSTIN characters equal the
                                // normalized place of supply. Example: rate 18, taxable 1000 and
                                // factor 0.65 give CGST and SGST of 58.5 each; a POS from another
                                // state gives IGST of 117 instead.
                                if (gstin.ToString().Substring(0, 2).Trim() == (drb2cs[1].ToString() == "28" ? "37" : drb2cs[1].ToString().PadLeft(2, '0').Substring(0, 2).Trim()))
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", ((Convert.ToDouble(dblRate) / 100) * dblTaxableVal) / 2 * dblApplicablePct);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2 * dblApplicablePct);
                                    cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                                }
                            }
                            else
                            {
                                // A blank place of supply cannot be compared with the GSTIN, so
                                // the group is treated as intra-state.
                                cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                cmd.Parameters.AddWithValue("@CGSTAmt", ((Convert.ToDouble(dblRate) / 100) * dblTaxableVal) / 2 * dblApplicablePct);
                                cmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2 * dblApplicablePct);
                                cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                            }

                            // The rate is stored as the text read from F4, the same string used as
                            // the group key.
                            cmd.Parameters.AddWithValue("@Rate", dblRate);
                            cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            cmd.Parameters.AddWithValue("@InvCessAmt", dblInvCessAmt);

                            // A blank or zero differential cell is stored as NULL, matching the
                            // factor of 1 used above; any other value is stored as its number.
                            if (drb2cs[2].ToString() == "" || drb2cs[2].ToString() == " " || drb2cs[2].ToString() == "0")
                                cmd.Parameters.AddWithValue("@DifferentialPercent", null);
                            else
                                cmd.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(drb2cs[2].ToString()) ? 0 : drb2cs[2]));

                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                // The delete and every insert of this run become permanent together here.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // A failing rollback is swallowed so that the original exception is the one
                // logged.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // Each failed section appends its own tag, so strError builds a comma-separated
                // list across imports.
                strError += "B2CS,";
                return false;
            }
        }

        /// <summary>
        /// Chooses between the two amendment layouts and returns true whichever path runs. The
        /// layout is decided by whether any row read below holds the header text 'Applicable % of
        /// Tax Rate' in F5.
        /// </summary>
        public bool ImpGSTR1b2csa()
        {
            
            // Only rows with a value in F7 are read. This Fill sits outside any try, so a sheet or
            // connection error here passes to the caller.
            da = new OleDbDataAdapter("select * from [b2csa$] WHERE [F7] IS NOT NULL", con);
            da.TableMappings.Add("b2csa$", "TestTable");
            dbset = new DataSet();

            da.Fill(dbset);

            if (dbset.Tables[0].Select("F5 = 'Applicable % of Tax Rate'").Length != 0)
            {
                // The result of either import is not passed on; ImpGSTR1b2csaold signals failure
                // only by returning false and appending to strError.
                ImpGSTR1b2csaWithDP();
            }
            else
            {
                ImpGSTR1b2csaold();
            }
            return true;
        }

        /// <summary>
        /// Imports the amendment sheet laid out without the differential-percentage column. It
        /// follows the same steps as ImpGSTR1b2csWithDP and adds the original year and month to
        /// each group.
        /// </summary>
        public bool ImpGSTR1b2csaold()
        {
            MySqlTransaction tx = null;
            try
            {
                // Keeps rows with a taxable value in F6 and a place of supply in F3, dropping
                // header rows whose F3 contains 'Place Of Supply' or whose F5 contains 'Rate'.
                // Here F1 holds year text such as '2017-18', F2 the month, F3 the place of supply,
                // F5 the rate, F6 the taxable value, F7 the cess and F8 the e-commerce GSTIN.
                da = new OleDbDataAdapter("select * from [b2csa$] WHERE F6 IS NOT NULL AND (TRIM(F3) IS NOT NULL AND [F3] Not like '%Place Of Supply%') AND [F5] NOT like '%Rate%'", con);
                da.TableMappings.Add("b2csa$", "TestTable");
                dbset = new DataSet();

                da.Fill(dbset);

                var datatable = dbset.Tables[0];

                // Only F3 is trimmed; the query has already excluded a null F3.
                var stringColumns = datatable.Columns.Cast<DataColumn>().Where(c => c.ColumnName == "F3").ToArray();
                MySqlCommand cmd;
                object objvalue;


                foreach (DataRow dr in datatable.Rows)
                {
                    foreach (DataColumn dc in stringColumns)
                    {
                        dr.SetField<String>(dc, dr.Field<String>(dc).Trim());
                    }
                }


                //Insert data into  FormGstr1

                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                cmd = new MySqlCommand();
                // Same header lookup and creation as the B2CS import; a header created here
                // likewise stays if the transaction is rolled back.
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=" + TPClientID + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);

                objvalue = cmd.ExecuteScalar();
                if (objvalue == null)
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
                    objvalue = cmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                // Without append, earlier amendment rows are deleted except those flagged 'U'.
                if (AppendON == false)
                {
                    //Delete Data from formgstr1b2csainv
                    cmd = new MySqlCommand("Delete from formgstr1b2csainv  where Gstr1Id=" + objvalue + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.ExecuteNonQuery();
                }
                // Read once after the delete, as in the B2CS import, so rows inserted during this
                // run are not in it.
                string checkqry = ("Select * from formgstr1b2csainv  where Gstr1Id=" + objvalue) ?? "";
                cmd = new MySqlCommand(checkqry, cnGST);
                var checkAdapter = new MySqlDataAdapter(checkqry, cnGST);
                var checkDataTable = new DataTable("formgstr1b2csainv");
                checkAdapter.Fill(checkDataTable);

                //Group By YEAR, MONTH, POS and GST RATE
                DataTable b2cs = datatable.DefaultView.ToTable(true, "F1", "F2", "F3", "F5");
                datatable.DefaultView.Sort = "F5 Asc";

                double dblInvCessAmt;
                int vmcc = 0;

                // Groups are the distinct combinations of year, month, place of supply and rate,
                // so one row is written per original month, POS and rate.
                foreach (DataRow drInv in b2cs.Rows)
                {
                    dblRate = "";
                    dblInvCessAmt = 0;
                    dblTaxableVal = 0;
                    string dblOriginalMonth = "";

                    DataRow[] drs;

                    string query = "Isnull(F1,'')= '" + drInv[0].ToString() + "' AND Isnull(F2,'')= '" + drInv[1].ToString().Trim() + "' AND Isnull(F3,'')= '" + drInv[2].ToString().Trim() + "' AND F5='" + drInv[3].ToString().Trim() + "'";
                    drs = datatable.Select(query);

                    //Read Rows Based on Query from DataTable
                    DataTable dtb2cs = datatable.Clone();
                    // F5, F6 and F7 become double so that Compute can sum taxable value and cess
                    // and filter on the rate as a number.
                    dtb2cs.Columns["F5"].DataType = typeof(double);
                    dtb2cs.Columns["F6"].DataType = typeof(double);
                    dtb2cs.Columns["F7"].DataType = typeof(double);
                    foreach (DataRow row in drs)
                    {
                        dtb2cs.ImportRow(row);
                    }

                    foreach (DataRow drb2cs in drs)
                    {
                        // As in the B2CS import, only the first row of a group that passes the
                        // duplicate check is inserted.
                        if (dblRate != drb2cs[4].ToString())
                        {
                            // January to March fall in the second calendar year of the year text,
                            // so the month text decides which part of F1 is used.
                            MatchCollection a1 = Regex.Matches(drb2cs[1].ToString(), "^(?i)(jan(uary)?|feb(ruary)?|mar(ch)?)", RegexOptions.IgnoreCase);
                            if (!string.IsNullOrEmpty(drb2cs[0].ToString()))
                            {
                                if (a1.Count > 0)
                                {
                                    // Example: year '2017-18' with month 'January' gives '2018',
                                    // while 'June' takes the first part, '2017'. Year text without
                                    // '-' makes Split(...)[1] throw for January to March and sends
                                    // the import to the catch.
                                    dblOriginalMonth = "20" + drb2cs[0].ToString().Split('-')[1];
                                }
                                else
                                {
                                    dblOriginalMonth = drb2cs[0].ToString().Split('-')[0];
                                }
                            }
                            string monthnumber = "";

                            DateTime date1 = new DateTime(2017, 1, 1);

                            // Compares the month text, upper-cased, with the current culture's
                            // abbreviated month names, so 'January' gives 1 and monthnumber
                            // becomes '01' plus the year, for example '012018'. A blank year gives
                            // just '01', and text that matches no month leaves monthnumber empty.
                            for (int month = 1; month <= 12; month++)
                            {
                                date1 = new DateTime(2017, month, 1);
                                if (drb2cs[1].ToString().ToUpper().StartsWith(date1.ToString("MMM").ToUpper()))
                                {
                                    monthnumber = month.ToString().PadLeft(2, '0') + dblOriginalMonth;
                                    break;
                                }
                            }

                            if (!string.IsNullOrEmpty(drb2cs[1].ToString()))
                            {
                                // With month text present, the duplicate check also requires the
                                // same OriginalMonth and a padded POS; with a blank month it
                                // matches only the unpadded POS and the rate.
                                if (checkDataTable.Select("OriginalMonth ='" + monthnumber + "' AND POS = '" + (drb2cs[2].ToString() == "28" ? "37" : drb2cs[2].ToString().PadLeft(2, '0').Substring(0, 2)) + "' AND Rate= " + drb2cs[4].ToString() ?? "").Length != 0)
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                if (checkDataTable.Select("POS = '" + (drb2cs[2].ToString() == "28" ? "37" : drb2cs[2].ToString()) + "' AND Rate= " + drb2cs[4].ToString() ?? "").Length != 0)
                                {
                                    continue;
                                }
                            }
                            vmcc += 1;
                            dblRate = drb2cs[4].ToString();
                            dblInvCessAmt = 0;
                            dblTaxableVal = 0;

                            // Sums over this group's rows only; blank cells are ignored, and an
                            // all-blank column leaves the value at 0.
                            if (!Convert.IsDBNull(dtb2cs.Compute("Sum(F6)", "F5=" + drb2cs[4].ToString() ?? "")))
                            {
                                dblTaxableVal = (double)dtb2cs.Compute("Sum(F6)", "F5=" + drb2cs[4].ToString() ?? "");
                            }
                            if (!Convert.IsDBNull(dtb2cs.Compute("Sum(F7)", "F5=" + drb2cs[4].ToString() ?? "")))
                            {
                                dblInvCessAmt = (double)dtb2cs.Compute("Sum(F7)", "F5=" + drb2cs[4].ToString() ?? "");
                            }

                            //Insert Data into formgstr1b2csainv
                            cmd = new MySqlCommand("Insert Into formgstr1b2csainv (Gstr1Id,SupplyType,TaxableValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,EcomCTIN,InvCessAmt,EcomType,POS,OriginalMonth) values (@Gstr1Id,@SupplyType,@TaxableValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@EcomCTIN,@InvCessAmt,@EcomType,@POS,@OriginalMonth) ", cnGST);
                            cmd.Parameters.AddWithValue("@Gstr1Id", objvalue);
                            cmd.Parameters.AddWithValue("@OriginalMonth", monthnumber);
                            cmd.Parameters.AddWithValue("@EcomCTIN", drb2cs[7].ToString().Trim());
                            // A non-blank GSTIN in F8 marks the row as e-commerce type E, and a
                            // blank one as OE.
                            if (drb2cs[7].ToString().Trim() != "" && drb2cs[7].ToString().Trim() != null)
                                cmd.Parameters.AddWithValue("@EcomType", "E");
                            else
                                cmd.Parameters.AddWithValue("@EcomType", "OE");

                            // Normalized as in the B2CS import, so the stored POS matches the
                            // duplicate check and the GSTIN comparison.
                            if (drb2cs[2].ToString() == "28") //When we get POS code as 28 then we used 37 
                                cmd.Parameters.AddWithValue("@POS", "37");
                            else if (!string.IsNullOrEmpty(drb2cs[2].ToString()))
                                cmd.Parameters.AddWithValue("@POS", drb2cs[2].ToString().PadLeft(2, '0').Substring(0, 2).Trim());
                            else
                                cmd.Parameters.AddWithValue("@POS", drb2cs[2].ToString().Trim());

                            // Same state split as the B2CS import but with no differential factor:
                            // rate 18 on taxable 1000 gives CGST and SGST of 90 each, or IGST of
                            // 180.
                            if (drb2cs[2].ToString() != "")
                            {
                                if (gstin.ToString().Substring(0, 2).Trim() == (drb2cs[2].ToString() == "28" ? "37" : drb2cs[2].ToString().PadLeft(2, '0').Substring(0, 2).Trim()))
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", ((Convert.ToDouble(dblRate) / 100) * dblTaxableVal) / 2);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                    cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                                }
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                cmd.Parameters.AddWithValue("@CGSTAmt", ((Convert.ToDouble(dblRate) / 100) * dblTaxableVal) / 2);
                                cmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                            }

                            cmd.Parameters.AddWithValue("@Rate", dblRate);
                            cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            cmd.Parameters.AddWithValue("@InvCessAmt", dblInvCessAmt);

                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                // The delete and every amendment insert become permanent together here.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // A failing rollback is swallowed so that the original exception is the one
                // logged.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // Adds the amendment tag to the comma-separated list of failed sections.
                strError += "B2CSA,";
                return false;
            }
        }
    }
}
