/*
 * Imports spreadsheet rows, held in DataTables whose columns are named by position as F1, F2 and
 * so on, into the MySQL tables formgstr1b2clainv and formgstr1b2csinv. Each importer first finds
 * the lowest matching FormGstr1 header row for TPClientID and filingPeriod, or inserts one, and
 * only then opens a transaction on the shared connection cnGST. Inside the transaction it removes
 * the period's earlier rows unless AppendON is set and keeps the rows that remain as a snapshot
 * for duplicate checks. It then groups the sheet rows and inserts one row per tax rate, with the
 * taxable value and cess summed for that rate. The fields dblRate and dblTaxableVal hold working
 * values for each group; a failure rolls back, logs through Logger and appends a sheet tag to
 * strError, while ImpGSTR1b2cs pulls the b2cs worksheet from wb and hands it to one of two
 * importers by its header text.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Data;
using System.Windows;
using EvviTo;
using MySql.Data.MySqlClient;
using Syncfusion.XlsIO;
using EvviTo.Controls;
using Excel = Syncfusion.XlsIO;

namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel :Workspace ,INotifyPropertyChanged
    {
        #region GSTR1_B2CLA
        /// <summary>
        /// Imports the layout that the inserts below read as F1 original invoice number, F2
        /// original date, F3 place of supply, F4 invoice number, F5 invoice date, F6 invoice value,
        /// F7 rate, F8 taxable value, F9 cess and F10 e-commerce GSTIN. Returns true after commit
        /// and false after any exception.
        /// </summary>
        public bool ImpGSTR1b2claold(DataTable b2claMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable b2claTable = new DataTable();
                // Keeps only rows that have an invoice date and a place of supply, and drops the
                // row whose F3 holds the header caption. The rows are sorted by invoice number so
                // that the rows of one invoice stay together. CopyToDataTable throws when no row
                // passes, so an empty sheet ends in the catch block and the method returns false.
                b2claTable = b2claMainTable.Select("F5 is Not NULL AND F3 IS NOT NULL AND F3 <> 'Original Place Of Supply'", "F4").CopyToDataTable();

                // The connection is opened here when it is closed, and this method does not close
                // it.
                if (cnGST.State == ConnectionState.Closed)
                    cnGST.Open();

                MySql.Data.MySqlClient.MySqlCommand cmd = new MySql.Data.MySqlClient.MySqlCommand();
                // ExecuteScalar returns the first column of the first row, so with this ordering
                // the lowest Gstr1Id wins when several saved header rows exist; null means none
                // exists yet.
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object gstr1Id = cmd.ExecuteScalar();

                if (gstr1Id == null)
                {
                    // The header row is created before the transaction starts, so it stays in the
                    // database even when the import later rolls back. LAST_INSERT_ID in the same
                    // command returns the new Gstr1Id.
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
                    gstr1Id = cmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // In replace mode this clears the period's invoices except those flagged 'U'.
                    // The NULL flag is tested on its own because NULL <> 'U' does not evaluate to
                    // true in SQL, so those rows would otherwise survive.
                    cmd = new MySqlCommand("Delete from formgstr1b2clainv  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                    cmd.ExecuteNonQuery();
                }

                string mysqlstrg = "Select * from formgstr1b2clainv  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(mysqlstrg, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                MySql.Data.MySqlClient.MySqlDataAdapter da = new MySql.Data.MySqlClient.MySqlDataAdapter(cmd);
                DataTable dt = new DataTable("formgstr1b2claInv");
                // Snapshot of the rows left after the delete, used only for the duplicate check in
                // the loop. It is never refreshed, so rows inserted during this run are not seen
                // by that check.
                da.Fill(dt);

                // Distinct combinations of every column except rate, taxable value and cess, so
                // each entry stands for one invoice whose lines may carry several rates. The
                // distinct table follows the row order of b2claTable, which the Select above
                // sorted by F4.
                var view = b2claTable.DefaultView.ToTable(true, new string[] { "F1", "F2", "F3", "F4", "F5", "F6", "F10" });
                b2claTable.DefaultView.Sort = "F7 Asc";

                double doutcess = 0;
                // LineNo numbers the rows written for one invoice number. It is reset to 0 when
                // the number changes and raised before each insert, so the first line is 1, and
                // neighbouring groups with the same number, for example differing only in date,
                // continue one sequence. The starting value of 1 only matters when the first
                // invoice number is blank: the reset is skipped then, and the first line gets 2.
                int LineNo = 1;
                string InvoiceNum = "";
                foreach (DataRow rw in view.Rows)
                {
                    dblRate = "";
                    dblTaxableVal = 0;
                    doutcess = 0;
                    if (InvoiceNum.ToString().Trim() != rw[3].ToString().Trim())
                    {
                        LineNo = 0;
                    }
                    InvoiceNum = rw[3].ToString().Trim();

                    DataRow[] drw;
                    // Collects every sheet row of this invoice. F10 is wrapped in IsNull so that a
                    // blank e-commerce GSTIN matches the empty string that ToString gives for
                    // DBNull in the distinct row.
                    string sfltr = "F1= '" + rw[0] + "' AND F2= '" + rw[1] + "' AND F3= '" + rw[2] + "' AND F4= '" + rw[3] + "' AND F5= '" + rw[4] + "' AND F6= '" + rw[5] + "' AND IsNull(F10,'')= '" + rw[6].ToString() + "'";
                    drw = b2claTable.Select(sfltr, "F7 Asc");

                    // tempdt gets the same columns with rate, taxable value and cess typed as
                    // double, so the Sum below adds numbers and the rate filter compares numbers.
                    // The types can be changed only because the clone has no rows yet; ImportRow
                    // then converts each value.
                    DataTable tempdt = b2claTable.Clone();
                    tempdt.Columns["F7"].DataType = typeof(double);
                    tempdt.Columns["F8"].DataType = typeof(double);
                    tempdt.Columns["F9"].DataType = typeof(double);

                    foreach (DataRow rw1 in drw)  //Using for each loop all rows (row by row) are copied from one table to another 
                    {
                        tempdt.ImportRow(rw1);
                    }
                    foreach (DataRow rw1 in drw)
                    {
                        // Inserts once per rate change within the group, and skips the group
                        // entirely when an invoice with this number and two-digit place-of-supply
                        // prefix is already stored. Equal rates sit next to each other in drw,
                        // which is sorted by rate, as only the previous rate is remembered.
                        if (dblRate != rw1[6].ToString() && dt.Select("POS = '" + rw1[2].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND InvoiceNum= '" + rw1[3].ToString() + "'").Length == 0)
                        {
                            LineNo = LineNo + 1;
                            dblRate = rw1[6].ToString();

                            doutcess = 0;
                            dblTaxableVal = 0;
                            // Sums over every row of the invoice that has this rate. Example:
                            // rates 5, 5 and 12 with taxable values 100, 200 and 50 give one row
                            // at rate 5 with 300 and one at rate 12 with 50, and the second rate-5
                            // row is skipped because dblRate already holds 5. Compute returns
                            // DBNull when no row matches, which leaves the zero set above.
                            if (!Convert.IsDBNull(tempdt.Compute("Sum(F8)", "F7=" + rw1[6].ToString())))
                            {
                                dblTaxableVal = (double)tempdt.Compute("Sum(F8)", "F7=" + rw1[6].ToString());
                            }
                            if (!Convert.IsDBNull(tempdt.Compute("Sum(F9)", "F7=" + rw1[6].ToString())))
                            {
                                doutcess = (double)tempdt.Compute("Sum(F9)", "F7=" + rw1[6].ToString());
                            }

                            cmd = new MySqlCommand("Insert Into formgstr1b2clainv (Gstr1Id,OriginalInvoiceNum,OriginalInvoiceDate,InvoiceNum,InvoiceDate,InvoiceValue,POS,EcomCTIN,LineNo,TaxableValue,Rate,IGSTAmt,InvCessAmt) values (@Gstr1Id,@OriginalInvoiceNum,@OriginalInvoiceDate,@InvoiceNum,@InvoiceDate,@InvoiceValue,@POS,@EcomCTIN,@LineNo,@TaxableValue,@Rate,@IGSTAmt,@InvCessAmt)", cnGST);
                            cmd.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                            cmd.Parameters.AddWithValue("@OriginalInvoiceNum", rw1[0].ToString().Trim());
                            // Text that contains '/' or '-' is parsed by Convert.ToDateTime under
                            // the current culture, so day and month order follows the machine
                            // settings. An empty cell passes its raw value through, and any other
                            // text is read as a spreadsheet serial day number by
                            // DateTime.FromOADate.
                            if (rw1[1].ToString().Contains("/") || (rw1[1].ToString().Contains("-")))  // If invoice date come from csv file excel file
                            {
                                cmd.Parameters.AddWithValue("@OriginalInvoiceDate", Convert.ToDateTime(rw1[1]));
                            }
                            else if (string.IsNullOrEmpty(rw1[1].ToString()))
                            {
                                cmd.Parameters.AddWithValue("@OriginalInvoiceDate", rw1[1]);
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@OriginalInvoiceDate", DateTime.FromOADate(Convert.ToDouble(rw1[1].ToString())));    // If invoice date come from xls file.
                            }
                            cmd.Parameters.AddWithValue("@InvoiceNum", rw1[3].ToString().Trim());
                            // Same three-way date handling as for the original date, applied to
                            // the invoice date in F5.
                            if (rw1[4].ToString().Contains("/") || (rw1[4].ToString().Contains("-")))  // If invoice date come from csv file excel file
                            {
                                cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(rw1[4]));
                            }
                            else if (string.IsNullOrEmpty(rw1[4].ToString()))
                            {
                                cmd.Parameters.AddWithValue("@InvoiceDate", rw1[4]);
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(rw1[4].ToString())));    // If invoice date come from xls file.
                            }
                            // A blank invoice value is stored as 0; any other text must parse as a
                            // number or the whole import stops.
                            cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(rw1[5].ToString()) ? 0 : rw1[5]));
                            cmd.Parameters.AddWithValue("@EcomCTIN", rw1[9].ToString().Trim());
                            if (rw1[2].ToString() != "")
                            {
                                // Stores the part before the first hyphen, padded to two digits:
                                // '7-Name' becomes '07' and '29-Name' becomes '29'. A blank cell
                                // stores an empty string.
                                cmd.Parameters.AddWithValue("@POS", rw1[2].ToString().Split('-')[0].PadLeft(2, '0').Trim());
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@POS", "");
                            }
                            // A blank rate is stored as '0'. dblRate also stays the previous-rate
                            // marker that the next row of the group is compared with.
                            if (rw1[6].ToString() != "")
                            {
                                dblRate = rw1[6].ToString();
                            }
                            else
                            {
                                dblRate = "0";
                            }
                            cmd.Parameters.AddWithValue("@LineNo", LineNo);
                            cmd.Parameters.AddWithValue("@Rate", dblRate);
                            cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            // Integrated tax is the rate as a percent of the summed taxable value,
                            // so 12 on 50 gives 6. Cess is the summed F9 as read and is not
                            // derived from the rate.
                            cmd.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal / 100));
                            cmd.Parameters.AddWithValue("@InvCessAmt", doutcess);
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Errors from Rollback are swallowed so that the original exception is still the
                // one logged.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // Any failure, including a bad date or number in one row, stops the rest of the
                // sheet. The delete and the rows already inserted are rolled back.
                Logger.DBError(ex, prgBar);
                // strError gathers one tag per failed import, each followed by a comma, so two
                // failures read 'B2CLA,B2CS,'.
                strError = strError + "B2CLA,";
                return false;
            }
        }

        /// <summary>
        /// Same import as ImpGSTR1b2claold for a layout with one more column. F7 holds an
        /// applicable percentage, so rate, taxable value, cess and e-commerce GSTIN move to F8, F9,
        /// F10 and F11. The percentage scales the integrated tax and is stored in
        /// DifferentialPercent.
        /// </summary>
        public bool ImpGSTR1b2claWithDP(DataTable b2claMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable b2claTable = new DataTable();
                b2claTable = b2claMainTable.Select("F5 is Not NULL AND F3 IS NOT NULL AND F3 <> 'Original Place Of Supply'", "F4").CopyToDataTable();

                if (cnGST.State == ConnectionState.Closed)
                    cnGST.Open();

                MySql.Data.MySqlClient.MySqlCommand cmd = new MySql.Data.MySqlClient.MySqlCommand();
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object gstr1Id = cmd.ExecuteScalar();

                if (gstr1Id == null)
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
                    gstr1Id = cmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    cmd = new MySqlCommand("Delete from formgstr1b2clainv  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                    cmd.ExecuteNonQuery();
                }

                string mysqlstrg = "Select * from formgstr1b2clainv  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(mysqlstrg, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                MySql.Data.MySqlClient.MySqlDataAdapter da = new MySql.Data.MySqlClient.MySqlDataAdapter(cmd);
                DataTable dt = new DataTable("formgstr1b2claInv");
                da.Fill(dt);

                // F7 is left out of the distinct key along with the money columns. Sheet rows of
                // one invoice that differ only in their percentage therefore fall into the same
                // group, and the percentage of the row that starts each rate is the one used.
                var view = b2claTable.DefaultView.ToTable(true, new string[] { "F1", "F2", "F3", "F4", "F5", "F6", "F11" });
                b2claTable.DefaultView.Sort = "F8 Asc";

                double doutcess = 0;
                int LineNo = 1;
                string InvoiceNum = "";
                foreach (DataRow rw in view.Rows)
                {
                    dblRate = "";
                    dblTaxableVal = 0;
                    doutcess = 0;
                    if (InvoiceNum.ToString().Trim() != rw[3].ToString().Trim())
                    {
                        LineNo = 0;
                    }
                    InvoiceNum = rw[3].ToString().Trim();

                    DataRow[] drw;
                    // Same grouping filter as the other layout, with the e-commerce GSTIN now in
                    // F11.
                    string sfltr = "F1= '" + rw[0] + "' AND F2= '" + rw[1] + "' AND F3= '" + rw[2] + "' AND F4= '" + rw[3] + "' AND F5= '" + rw[4] + "' AND F6= '" + rw[5] + "' AND IsNull(F11,'')= '" + rw[6].ToString() + "'";
                    drw = b2claTable.Select(sfltr, "F8 Asc");

                    DataTable tempdt = b2claTable.Clone();
                    tempdt.Columns["F8"].DataType = typeof(double);
                    tempdt.Columns["F9"].DataType = typeof(double);
                    tempdt.Columns["F10"].DataType = typeof(double);

                    foreach (DataRow rw1 in drw)  //Using for each loop all rows (row by row) are copied from one table to another 
                    {
                        tempdt.ImportRow(rw1);
                    }
                    foreach (DataRow rw1 in drw)
                    {
                        // One insert per distinct rate in the rate-sorted group, and none when the
                        // snapshot already holds this invoice number with the same two-character
                        // place of supply.
                        if (dblRate != rw1[7].ToString() && dt.Select("POS = '" + rw1[2].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND InvoiceNum= '" + rw1[3].ToString() + "'").Length == 0)
                        {
                            LineNo = LineNo + 1;
                            dblRate = rw1[7].ToString();

                            doutcess = 0;
                            dblTaxableVal = 0;
                            if (!Convert.IsDBNull(tempdt.Compute("Sum(F9)", "F8=" + rw1[7].ToString())))
                            {
                                dblTaxableVal = (double)tempdt.Compute("Sum(F9)", "F8=" + rw1[7].ToString());
                            }
                            if (!Convert.IsDBNull(tempdt.Compute("Sum(F10)", "F8=" + rw1[7].ToString())))
                            {
                                doutcess = (double)tempdt.Compute("Sum(F10)", "F8=" + rw1[7].ToString());
                            }

                            // A blank, a single space or '0' gives a multiplier of 1, so the full
                            // tax applies; any other value is used as read. For example, rate 18
                            // on 1000 gives 180, which is then multiplied by that value.
                            double dblApplicablePct = (rw1[6].ToString() == "" || rw1[6].ToString() == " " || rw1[6].ToString() == "0") ? 1 : Convert.ToDouble(rw1[6]);
                            cmd = new MySqlCommand("Insert Into formgstr1b2clainv (Gstr1Id,OriginalInvoiceNum,OriginalInvoiceDate,InvoiceNum,InvoiceDate,InvoiceValue,POS,EcomCTIN,LineNo,TaxableValue,Rate,IGSTAmt,InvCessAmt,DifferentialPercent) values (@Gstr1Id,@OriginalInvoiceNum,@OriginalInvoiceDate,@InvoiceNum,@InvoiceDate,@InvoiceValue,@POS,@EcomCTIN,@LineNo,@TaxableValue,@Rate,@IGSTAmt,@InvCessAmt,@DifferentialPercent)", cnGST);
                            cmd.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                            cmd.Parameters.AddWithValue("@OriginalInvoiceNum", rw1[0].ToString().Trim());
                            if (rw1[1].ToString().Contains("/") || (rw1[1].ToString().Contains("-")))  // If invoice date come from csv file excel file
                            {
                                cmd.Parameters.AddWithValue("@OriginalInvoiceDate", Convert.ToDateTime(rw1[1]));
                            }
                            else if (string.IsNullOrEmpty(rw1[1].ToString()))
                            {
                                cmd.Parameters.AddWithValue("@OriginalInvoiceDate", rw1[1]);
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@OriginalInvoiceDate", DateTime.FromOADate(Convert.ToDouble(rw1[1].ToString())));    // If invoice date come from xls file.
                            }
                            cmd.Parameters.AddWithValue("@InvoiceNum", rw1[3].ToString().Trim());
                            if (rw1[4].ToString().Contains("/") || (rw1[4].ToString().Contains("-")))  // If invoice date come from csv file excel file
                            {
                                cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(rw1[4]));
                            }
                            else if (string.IsNullOrEmpty(rw1[4].ToString()))
                            {
                                cmd.Parameters.AddWithValue("@InvoiceDate", rw1[4]);
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(rw1[4].ToString())));    // If invoice date come from xls file.
                            }
                            cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(rw1[5].ToString()) ? 0 : rw1[5]));
                            cmd.Parameters.AddWithValue("@EcomCTIN", rw1[10].ToString().Trim());
                            if (rw1[2].ToString() != "")
                            {
                                // The text is trimmed, padded to two characters and cut to the
                                // first two, without splitting at a hyphen. So '29-Name' gives
                                // '29', '7' gives '07' and '7-Name' gives '7-'.
                                cmd.Parameters.AddWithValue("@POS", rw1[2].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@POS", "");
                            }
                            if (rw1[7].ToString() != "")
                            {
                                dblRate = rw1[7].ToString();
                            }
                            else
                            {
                                dblRate = "0";
                            }
                            cmd.Parameters.AddWithValue("@LineNo", LineNo);
                            cmd.Parameters.AddWithValue("@Rate", dblRate);
                            cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            // The multiplier applies only to integrated tax; taxable value and
                            // cess are stored unscaled.
                            cmd.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal / 100) * dblApplicablePct);
                            cmd.Parameters.AddWithValue("@InvCessAmt", doutcess);
                            // The same blank, single-space or '0' cases that give a multiplier of
                            // 1 store no percentage; any other value is stored as a number.
                            if (rw1[6].ToString() == "" || rw1[6].ToString() == " " || rw1[6].ToString() == "0")
                            {
                                cmd.Parameters.AddWithValue("@DifferentialPercent", null);
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(rw1[6].ToString()) ? 0 : rw1[6]));
                            }
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Failure is reported under the same B2CLA tag as the other layout. A FormGstr1
                // row inserted above stays, because it was written before the transaction began.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = strError + "B2CLA,";
                return false;
            }
        }
        #endregion GSTR1_B2CLA

        #region GSTR1_B2CS

        /// <summary>
        /// Entry point for the b2cs sheet of the loaded workbook wb. It returns true whatever the
        /// chosen importer reports, so a failure shows only in strError and the log.
        /// </summary>
        public bool ImpGSTR1b2cs()
        {
            IWorksheet ws = wb.Worksheets["b2cs"];
            // ComputedFormulaValues exports the computed result of a formula cell rather than the
            // formula text. The used range includes the header rows, which the importers filter
            // out themselves.
            System.Data.DataTable dt = ws.ExportDataTable(ws.UsedRange, ExcelExportDataTableOptions.ComputedFormulaValues);
            // Renames the columns to F1, F2 and so on, so the importers address them by position
            // whatever the header cells say.
            for (int j = 0; j < dt.Columns.Count; j++)
            {
                dt.Columns[j].ColumnName = string.Format("F{0}", j + 1);
            }
            // A cell in the third column that holds 'Applicable % of Tax Rate' marks the layout
            // with the extra percentage column; without it the table goes to the older importer.
            if (dt.Select("F3 = 'Applicable % of Tax Rate'").Length != 0)
            {
                ImpGSTR1b2csWithDP(dt);
            }
            else
            {
                ImpGSTR1b2csold(dt);
            }
            return true;
        }

        /// <summary>
        /// Imports the b2cs layout that the inserts below read as F2 place of supply, F3 rate, F4
        /// taxable value, F5 cess and F6 e-commerce GSTIN; F1 is not read. At most one row is
        /// written per place of supply and rate.
        /// </summary>
        public bool ImpGSTR1b2csold(DataTable b2csMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable b2csTable = new DataTable();
                // Drops rows without a taxable value or a place of supply, and the header row,
                // whose trimmed F2 starts with 'Place Of Supply'. With no sort given, the rows
                // keep sheet order. If no row remains, CopyToDataTable throws and the method
                // returns false.
                b2csTable = b2csMainTable.Select("F4 is Not NULL And F2 IS NOT NULL AND TRIM(F2) Not like 'Place Of Supply%'").CopyToDataTable();
                // Trims F2 in every row so that grouping, the filters and the POS comparison match
                // cells with stray spaces. Field<string> needs the F2 values to be strings; any
                // other value throws and ends in the catch block.
                DataColumn[] stringColumns = b2csTable.Columns.Cast<DataColumn>().Where(c => c.ColumnName == "F2").ToArray();
                foreach (DataRow row in b2csTable.Rows)
                {
                    foreach (DataColumn col in stringColumns)
                    {
                        row.SetField(col, row.Field<string>(col).Trim());
                    }
                }
                if (cnGST.State == ConnectionState.Closed)
                    cnGST.Open();

                MySql.Data.MySqlClient.MySqlCommand cmd = new MySql.Data.MySqlClient.MySqlCommand();
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object gstr1Id = cmd.ExecuteScalar();

                if (gstr1Id == null)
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
                    gstr1Id = cmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // Replace mode for the b2cs table, keeping rows flagged 'U' as in the B2CLA
                    // importers.
                    cmd = new MySqlCommand("Delete from formgstr1b2csinv  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                    cmd.ExecuteNonQuery();
                }

                string mysqlstrg = "Select * from formgstr1b2csinv  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(mysqlstrg, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                MySql.Data.MySqlClient.MySqlDataAdapter da = new MySql.Data.MySqlClient.MySqlDataAdapter(cmd);
                DataTable dt = new DataTable("formgstr1b2csinv");
                // Snapshot for the skip check below. Rows inserted in this run are not added to
                // it, so it only finds rows stored before the import.
                da.Fill(dt);

                // Distinct pairs of place of supply and rate, each becoming at most one inserted
                // row. Rows that differ only in e-commerce GSTIN are merged, and the GSTIN and
                // type of the first matching row are the ones stored.
                var view = b2csTable.DefaultView.ToTable(true, new string[] { "F2", "F3" });
                b2csTable.DefaultView.Sort = "F3 Asc";
                double doutcess = 0;
                int x = 0;
                foreach (DataRow rw in view.Rows)
                {
                    dblRate = "";
                    doutcess = 0;
                    dblTaxableVal = 0;
                    DataRow[] drw;
                    string sfltr;
                    sfltr = "Isnull(F2,'')= '" + rw[0].ToString().Trim() + "' AND F3='" + rw[1].ToString().Trim() + "'";

                    drw = b2csTable.Select(sfltr);

                    DataTable tempdt = b2csTable.Clone();
                    tempdt.Columns["F3"].DataType = typeof(double);
                    tempdt.Columns["F4"].DataType = typeof(double);
                    tempdt.Columns["F5"].DataType = typeof(double);
                    foreach (DataRow rw1 in drw)  //Using for each loop all rows (row by row) are copied from one table to another
                    {
                        tempdt.ImportRow(rw1);
                    }
                    foreach (DataRow rw1 in drw)
                    {
                        // Every row of a group has the same rate, so this test passes only for the
                        // first row, and the sums below already cover the whole group. Example:
                        // two rows for place '29' at rate 18 with taxable values 600 and 400 give
                        // one row with 1000.
                        if (dblRate != rw1[2].ToString())
                        {
                            if (!string.IsNullOrEmpty(rw1[1].ToString()))
                            {
                                // Skips the group when the snapshot already has a row with this
                                // place of supply and rate. The rate is compared as a number, and
                                // a place of supply of exactly '28' is looked up as '37', the code
                                // it is stored under.
                                if (dt.Select("POS = '" + (rw1[1].ToString() == "28" ? "37" : rw1[1].ToString().PadLeft(2, '0').Substring(0, 2)) + "' AND Rate= " + rw1[2].ToString() + "" + "").Length != 0)
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                // A blank place of supply is looked up as an empty POS.
                                if (dt.Select("POS = '" + rw1[1].ToString() + "' AND Rate= " + rw1[2].ToString() + "" + "").Length != 0)
                                    continue;
                            }

                            x = x + 1;
                            dblRate = rw1[2].ToString();

                            doutcess = 0;
                            dblTaxableVal = 0;
                            // tempdt holds only this group's rows, so the rate filter sums the
                            // whole group.
                            if (!Convert.IsDBNull(tempdt.Compute("Sum(F4)", "F3=" + rw1[2].ToString())))
                            {
                                dblTaxableVal = (double)tempdt.Compute("Sum(F4)", "F3=" + rw1[2].ToString());
                            }
                            if (!Convert.IsDBNull(tempdt.Compute("Sum(F5)", "F3=" + rw1[2].ToString())))
                            {
                                doutcess = (double)tempdt.Compute("Sum(F5)", "F3=" + rw1[2].ToString());
                            }

                            cmd = new MySqlCommand("Insert Into formgstr1b2csinv (Gstr1Id,SupplyType,TaxableValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,EcomCTIN,InvCessAmt,EcomType,POS) values (@Gstr1Id,@SupplyType,@TaxableValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@EcomCTIN,@InvCessAmt,@EcomType,@POS) ", cnGST);
                            cmd.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                            cmd.Parameters.AddWithValue("@EcomCTIN", rw1[5].ToString().Trim());
                            // EcomType is 'E' when the first row of the group names an e-commerce
                            // GSTIN, and 'OE' otherwise.
                            if (rw1[5].ToString().Trim() != "" && rw1[5].ToString().Trim() != null)
                            {
                                cmd.Parameters.AddWithValue("@EcomType", "E");
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@EcomType", "OE");
                            }
                            // Only the exact text '28' is replaced by '37'. Any other non-empty
                            // value is trimmed, padded to two characters and cut to the first two,
                            // so '9' gives '09' and '29-Name' gives '29'; a blank place of supply
                            // is stored empty.
                            if (rw1[1].ToString() == "28")
                            {
                                cmd.Parameters.AddWithValue("@POS", "37");
                            }
                            else if (!string.IsNullOrEmpty(rw1[1].ToString()))
                            {
                                cmd.Parameters.AddWithValue("@POS", rw1[1].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@POS", rw1[1].ToString());
                            }
                            if (rw1[1].ToString() != "")
                            {
                                // If the place of supply matches the state prefix of the client's
                                // GSTIN, the tax is split evenly into central and state shares.
                                // For example, rate 18 on 1000 gives 90 each. Otherwise the full
                                // 180 is integrated tax. The comparison uses the stored code,
                                // after the "28" to "37" change.
                                if (gstin.ToString().Substring(0, 2).Trim() == (rw1[1].ToString() == "28" ? "37" : rw1[1].ToString().Trim().PadLeft(2, '0').Substring(0, 2)))
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                    cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal / 100));
                                    cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                                }
                            }
                            else
                            {
                                // A blank place of supply is stored as INTRA, with the tax split
                                // evenly: rate 5 on 200 gives 5 central and 5 state.
                                cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                cmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                cmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                            }
                            cmd.Parameters.AddWithValue("@Rate", dblRate);
                            cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            cmd.Parameters.AddWithValue("@InvCessAmt", doutcess);
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Errors from Rollback are ignored so that the original exception is the one
                // logged, after which strError gets the B2CS tag.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = strError + "B2CS,";
                return false;
            }
        }
        #endregion GSTR1_B2CS
    }
}
