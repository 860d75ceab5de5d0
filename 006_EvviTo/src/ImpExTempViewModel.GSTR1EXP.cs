/*
 * Imports export-invoice rows from a spreadsheet sheet read over OleDb into the MySQL table
 * formgstr1exportinv, under the client's GSTR1 header row in FormGstr1. The three exp importers
 * share one path. Each finds the header for the client and filing period, or creates it, then
 * starts a transaction on cnGST. Unless AppendON is set, it clears rows not flagged 'U', groups
 * sheet rows by the invoice columns F1–F7, and inserts one row per distinct rate, with summed
 * taxable value and, where the layout has it, cess. They differ only in column layout, and
 * ImpGSTR1expa chooses among three expa importers by reading the header text in F10. The steps
 * share the class fields con, cnGST, da, dbset, dblRate, dblTaxableVal, AppendON and strError.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading; //DispatcherTimer
using System.Windows.Controls;
using System.Data.OleDb;
using MySql.Data.MySqlClient;
using System.Data;


using TaxPro;
using System.Linq;
using Microsoft.Win32;
using System.Security.Principal;
using System.Security.AccessControl;
using EvviTo.Controls;
namespace EvviTo
{
    public partial class ImpExTempViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// Imports the exp$ layout, where F8 holds the rate, F9 the taxable value and F10 the cess
        /// amount. It returns true after the commit, and false after logging any exception and
        /// marking strError.
        /// </summary>
        public bool ImpGSTR1expWithoutDP()
        {
            // Stays null until BeginTransaction runs, so the catch block tries a rollback only
            // when a transaction exists. A failure while reading the sheet or creating the header
            // reaches the catch with tx still null.
            MySqlTransaction tx = null;
            try
            {
                // Sheet columns arrive as F1, F2, …, so the sheet's own header row comes in as
                // data. The WHERE clause drops it by its 'Export Type' text in F1, and also drops
                // rows with an empty F1.
                da = new OleDbDataAdapter("select * from [exp$] Where ([F1] IS NOT NULL AND [F1] <> 'Export Type')", con);
                da.TableMappings.Add("exp$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dt = dbset.Tables[0];

                // cnGST is opened only when it is closed, and this method leaves it open
                // afterwards.
                if (cnGST.State == ConnectionState.Closed) { cnGST.Open(); }

                MySqlCommand myCommand = new MySqlCommand();
                // ExecuteScalar returns the first column of the first row, so when several saved
                // non-GSTR1A headers exist, the lowest Gstr1Id is used. When none exists it
                // returns null.
                myCommand = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                myCommand.Parameters.AddWithValue("@ClientId", TPClientID);
                myCommand.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object Gstr1Id = myCommand.ExecuteScalar();

                if (Gstr1Id == null)
                {
                    // Creates the header with zero turnovers and empty version, hash and mode, and
                    // reads back its new id through the batched LAST_INSERT_ID. This runs before
                    // BeginTransaction, so a later rollback leaves the new header in place.
                    myCommand = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    myCommand.Parameters.AddWithValue("@ClientId", TPClientID);
                    myCommand.Parameters.AddWithValue("@GSTIN", gstin);
                    myCommand.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    myCommand.Parameters.AddWithValue("@GrossTurnOver", 0);
                    myCommand.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    myCommand.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    myCommand.Parameters.AddWithValue("@AppVersion", "");
                    myCommand.Parameters.AddWithValue("@HashCode", "");
                    myCommand.Parameters.AddWithValue("@AppMode", "");
                    myCommand.Parameters.AddWithValue("@FormName", "GSTR1");

                    Gstr1Id = myCommand.ExecuteScalar();
                }

                // The transaction covers the delete below and every invoice insert, so a failure
                // part way leaves the table as it was before this import.
                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    // Rows whose ctlUploadFlag is 'U' survive the delete. When AppendON is true
                    // nothing is deleted and new rows are added beside the existing ones.
                    myCommand = new MySqlCommand("Delete from formgstr1exportinv  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    myCommand.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                    myCommand.ExecuteNonQuery();
                }

                // Loads a snapshot of the invoice rows left after the delete. The duplicate test
                // below checks only this snapshot, and it is not refreshed after inserts, so only
                // invoices stored before this run are skipped.
                string sql = "Select * from formgstr1exportinv  where Gstr1Id=@Gstr1Id";
                myCommand = new MySqlCommand(sql, cnGST);
                myCommand.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                MySqlDataAdapter xda = new MySqlDataAdapter(myCommand);
                DataTable gstr1exp = new DataTable("formgstr1exportinv");
                xda.Fill(gstr1exp);
                // Distinct F1–F7 combinations give one entry per invoice header. Rows that differ
                // only in rate, taxable value or cess fall into the same group.
                DataTable dt1 = dt.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6", "F7");
                dt.DefaultView.Sort = "F8 Asc";

                double dblCessAmt = 0;

                foreach (DataRow dr in dt1.Rows)
                {
                    // These rate and amount holders are reset for each invoice group, so the first
                    // row of a new invoice is never compared with the previous invoice's rate.
                    // null, not "": a first row with a blank rate is then imported too, at rate 0.
                    dblRate = null;
                    dblCessAmt = 0;
                    dblTaxableVal = 0;
                    // F3 and F4 are compared directly, while the other key columns are wrapped in
                    // Isnull(…,'') so that blank cells match the blank values in the group. Cell
                    // text is placed inside quotes in the filter string.
                    string strSelect1 = "Isnull(F1,'')= '" + dr[0] + "' AND Isnull(F2,'')= '" + dr[1] + "' AND F3= '" + dr[2] + "' AND F4= '" + dr[3] + "' AND Isnull(F5,'')= '" + dr[4] + "' AND IsNull(F6,'')= '" + dr[5] + "' AND Isnull(F7,'') = '" + dr[6] + "'" ?? "";
                    // Sorting by F8 puts equal rates next to each other, and the rate-change test
                    // in the loop below depends on that order.
                    DataRow[] foundRow = dt.Select(strSelect1, "F8 Asc");

                    // The clone gets numeric F8–F10 columns, and ImportRow converts the copied
                    // values. With numeric columns, Compute sums the amounts as numbers and a
                    // filter such as F8=18 compares numbers, not text.
                    DataTable foundRowt = dt.Clone();
                    // Change data type for exp$ sheet.
                    foundRowt.Columns["F8"].DataType = typeof(double);
                    foundRowt.Columns["F9"].DataType = typeof(double);
                    foundRowt.Columns["F10"].DataType = typeof(double);
                    foreach (DataRow foundRow1 in foundRow)
                    {
                        foundRowt.ImportRow(foundRow1);
                    }

                    foreach (DataRow foundRow1 in foundRow)
                    {
                        // A row is inserted only when its rate text differs from the last rate
                        // handled and the snapshot has no row with the same export type and
                        // invoice number. For one invoice with rates 5, 5, 18, the first 5 and the
                        // 18 are inserted, and the second 5 is skipped because dblRate still reads
                        // "5".
                        if (dblRate != foundRow1[7].ToString() && gstr1exp.Select("ExportType='" + foundRow1[0].ToString() + "' and InvoiceNo= '" + foundRow1[1].ToString() + "'").Length == 0)
                        {
                            dblRate = foundRow1[7].ToString();
                            dblCessAmt = 0;
                            dblTaxableVal = 0;
                            // Sums F9 over every row of this invoice with the same rate, using F8
                            // IS NULL when the rate is blank. Two 5% rows with taxable values 100
                            // and 300 give one inserted row with TaxableValue 400. When nothing
                            // matches, Compute returns DBNull and the value stays 0. The cess sum
                            // below works the same way on F10.
                            if (!Convert.IsDBNull(foundRowt.Compute("Sum(F9)", foundRow1[7].ToString() == "" ? "F8 IS NULL" : "F8=" + foundRow1[7].ToString())))
                            { dblTaxableVal = (double)foundRowt.Compute("Sum(F9)", foundRow1[7].ToString() == "" ? "F8 IS NULL" : "F8=" + foundRow1[7].ToString()); }
                            if (!Convert.IsDBNull(foundRowt.Compute("Sum(F10)", foundRow1[7].ToString() == "" ? "F8 IS NULL" : "F8=" + foundRow1[7].ToString())))
                            { dblCessAmt = (double)foundRowt.Compute("Sum(F10)", foundRow1[7].ToString() == "" ? "F8 IS NULL" : "F8=" + foundRow1[7].ToString()); }

                            myCommand = new MySqlCommand("Insert Into formgstr1exportinv (Gstr1Id,ExportType,InvoiceNo,InvoiceDate,InvoiceValue,ShippingBillNo,ShippingBillDate,ShippingBillPortCode,Rate,TaxableValue,IGSTAmt,InvCessAmt) values (@Gstr1Id,@ExportType,@InvoiceNo,@InvoiceDate,@InvoiceValue,@ShippingBillNo,@ShippingBillDate,@ShippingBillPortCode,@Rate,@TaxableValue,@IGSTAmt,@InvCessAmt)", cnGST);

                            myCommand.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                            myCommand.Parameters.AddWithValue("@ExportType", foundRow1[0].ToString().Trim());
                            myCommand.Parameters.AddWithValue("@InvoiceNo", foundRow1[1].ToString().Trim());


                            // Date text containing a slash or hyphen is parsed by
                            // Convert.ToDateTime under the current culture. An empty cell passes
                            // its own value through. Any other text is read as an OLE Automation
                            // date number, so 2.5 becomes 1 January 1900 at 12:00.
                            if (foundRow1[2].ToString().Contains("/") || foundRow1[2].ToString().Contains("-"))
                            {
                                myCommand.Parameters.AddWithValue("@InvoiceDate", (Convert.ToDateTime(foundRow1[2])));

                            }
                            else if (string.IsNullOrEmpty(foundRow1[2].ToString()))
                            {
                                myCommand.Parameters.AddWithValue("@InvoiceDate", foundRow1[2]);
                            }
                            else
                            {
                                myCommand.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(foundRow1[2].ToString())));
                            }

                            // A blank invoice value is stored as 0. Any other value must convert
                            // to a double, or the exception rolls back the whole import.
                            myCommand.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(foundRow1[3].ToString()) ? 0 : foundRow1[3]));
                            myCommand.Parameters.AddWithValue("@ShippingBillNo", foundRow1[5].ToString().Trim());

                            // Same three-way date handling as the invoice date, applied to the
                            // shipping bill date in F7.
                            if (foundRow1[6].ToString().Contains("/") || foundRow1[6].ToString().Contains("-"))
                            {
                                myCommand.Parameters.AddWithValue("@ShippingBillDate", (Convert.ToDateTime(foundRow1[6])));
                            }
                            else if (string.IsNullOrEmpty(foundRow1[6].ToString()))
                            {
                                myCommand.Parameters.AddWithValue("@ShippingBillDate", foundRow1[6]);
                            }
                            else
                            {
                                myCommand.Parameters.AddWithValue("@ShippingBillDate", DateTime.FromOADate(Convert.ToDouble(foundRow1[6].ToString())));
                            }
                            myCommand.Parameters.AddWithValue("@ShippingBillPortCode", foundRow1[4]);

                            // The stored rate becomes "0" when the cell is blank or the export
                            // type is WOPAY in any letter case. The taxable value has already been
                            // summed under the cell's own rate.
                            if (foundRow1[7].ToString() != "" && foundRow1[0].ToString().ToUpper() != "WOPAY")
                            { dblRate = foundRow1[7].ToString(); }
                            else { dblRate = "0"; }
                            myCommand.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            myCommand.Parameters.AddWithValue("@Rate", dblRate);
                            // IGST is rate × taxable value / 100. For example, 18 and 1000 give
                            // 180, and a WOPAY row gives 0.
                            myCommand.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                            myCommand.Parameters.AddWithValue("@InvCessAmt", dblCessAmt);

                            myCommand.ExecuteNonQuery();
                            // Puts the raw cell rate back after the WOPAY or blank override to
                            // "0". Without this, a following WOPAY row with the same rate of 18
                            // would compare "18" with "0" and be inserted a second time.
                            dblRate = foundRow1[7].ToString();
                        }
                    }
                }

                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Any error from the rollback itself is swallowed, so the logged exception is the
                // one that caused the failure.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // Any failure is logged and "EXP," is appended to strError. The delete and the rows
                // inserted before the failure are rolled back.
                Logger.DBError(ex, prgBar);
                strError = strError + "EXP,";
                return false;
            }
        }

        /// <summary>
        /// Imports the older exp$ layout, where F8 is the rate and F9 the taxable value, with no
        /// cess column. The rows it inserts leave InvCessAmt out. The other steps match
        /// ImpGSTR1expWithoutDP.
        /// </summary>
        public bool ImpGSTR1expOld()
        {
            MySqlTransaction tx = null;
            try
            {
                da = new OleDbDataAdapter("select * from [exp$] Where ([F1] IS NOT NULL AND [F1] <> 'Export Type')", con);
                da.TableMappings.Add("exp$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dt = dbset.Tables[0];

                if (cnGST.State == ConnectionState.Closed) { cnGST.Open(); }

                MySqlCommand myCommand = new MySqlCommand();
                myCommand = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                myCommand.Parameters.AddWithValue("@ClientId", TPClientID);
                myCommand.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object Gstr1Id = myCommand.ExecuteScalar();

                if (Gstr1Id == null)
                {
                    myCommand = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    myCommand.Parameters.AddWithValue("@ClientId", TPClientID);
                    myCommand.Parameters.AddWithValue("@GSTIN", gstin);
                    myCommand.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    myCommand.Parameters.AddWithValue("@GrossTurnOver", 0);
                    myCommand.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    myCommand.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    myCommand.Parameters.AddWithValue("@AppVersion", "");
                    myCommand.Parameters.AddWithValue("@HashCode", "");
                    myCommand.Parameters.AddWithValue("@AppMode", "");
                    myCommand.Parameters.AddWithValue("@FormName", "GSTR1");

                    Gstr1Id = myCommand.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    myCommand = new MySqlCommand("Delete from formgstr1exportinv  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    myCommand.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                    myCommand.ExecuteNonQuery();
                }

                string sql = "Select * from formgstr1exportinv  where Gstr1Id=@Gstr1Id";
                myCommand = new MySqlCommand(sql, cnGST);
                myCommand.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                MySqlDataAdapter xda = new MySqlDataAdapter(myCommand);
                DataTable gstr1exp = new DataTable("formgstr1exportinv");
                xda.Fill(gstr1exp);
                DataTable dt1 = dt.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6", "F7");
                dt.DefaultView.Sort = "F8 Asc";

                foreach (DataRow dr in dt1.Rows)
                {
                    dblRate = null;
                    dblTaxableVal = 0;
                    // In this layout F1 and F2 are compared without Isnull, while F5–F7 are still
                    // wrapped in Isnull(…,'').
                    string strSelect1 = "F1= '" + dr[0] + "' AND F2= '" + dr[1] + "' AND F3= '" + dr[2] + "' AND F4= '" + dr[3] + "' AND Isnull(F5,'')= '" + dr[4] + "' AND IsNull(F6,'')= '" + dr[5] + "' AND Isnull(F7,'') = '" + dr[6] + "'" ?? "";
                    DataRow[] foundRow = dt.Select(strSelect1, "F8 Asc");

                    // Only F8 and F9 are made numeric here, which is all the rate filter and the
                    // taxable sum need.
                    DataTable foundRowt = dt.Clone();
                    // Change data type for exp$ sheet.
                    foundRowt.Columns["F8"].DataType = typeof(double);
                    foundRowt.Columns["F9"].DataType = typeof(double);
                    foreach (DataRow foundRow1 in foundRow)
                    {
                        foundRowt.ImportRow(foundRow1);
                    }

                    foreach (DataRow foundRow1 in foundRow)
                    {
                        // Same rule as the other importers: one insert per change of rate text,
                        // skipped for any invoice already in the snapshot.
                        if (dblRate != foundRow1[7].ToString() && gstr1exp.Select("ExportType='" + foundRow1[0].ToString() + "' and InvoiceNo= '" + foundRow1[1].ToString() + "'").Length == 0)
                        {
                            dblRate = foundRow1[7].ToString();
                           
                            dblTaxableVal = 0;
                            // Sums F9 for this invoice's rows at the current rate, and uses F8 IS
                            // NULL when the rate is blank.
                            if (!Convert.IsDBNull(foundRowt.Compute("Sum(F9)", foundRow1[7].ToString() == "" ? "F8 IS NULL" : "F8=" + foundRow1[7].ToString())))
                            { dblTaxableVal = (double)foundRowt.Compute("Sum(F9)", foundRow1[7].ToString() == "" ? "F8 IS NULL" : "F8=" + foundRow1[7].ToString()); }
                        
                            myCommand = new MySqlCommand("Insert Into formgstr1exportinv (Gstr1Id,ExportType,InvoiceNo,InvoiceDate,InvoiceValue,ShippingBillNo,ShippingBillDate,ShippingBillPortCode,Rate,TaxableValue,IGSTAmt) values (@Gstr1Id,@ExportType,@InvoiceNo,@InvoiceDate,@InvoiceValue,@ShippingBillNo,@ShippingBillDate,@ShippingBillPortCode,@Rate,@TaxableValue,@IGSTAmt)", cnGST);

                            myCommand.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                            myCommand.Parameters.AddWithValue("@ExportType", foundRow1[0].ToString().Trim());
                            myCommand.Parameters.AddWithValue("@InvoiceNo", foundRow1[1].ToString().Trim());


                            if (foundRow1[2].ToString().Contains("/") || foundRow1[2].ToString().Contains("-"))
                            {
                                myCommand.Parameters.AddWithValue("@InvoiceDate", (Convert.ToDateTime(foundRow1[2])));

                            }
                            else if (string.IsNullOrEmpty(foundRow1[2].ToString()))
                            {
                                myCommand.Parameters.AddWithValue("@InvoiceDate", foundRow1[2]);
                            }
                            else
                            {
                                myCommand.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(foundRow1[2].ToString())));
                            }

                            myCommand.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(foundRow1[3].ToString()) ? 0 : foundRow1[3]));
                            myCommand.Parameters.AddWithValue("@ShippingBillNo", foundRow1[5].ToString().Trim());

                            if (foundRow1[6].ToString().Contains("/") || foundRow1[6].ToString().Contains("-"))
                            {
                                myCommand.Parameters.AddWithValue("@ShippingBillDate", (Convert.ToDateTime(foundRow1[6])));
                            }
                            else if (string.IsNullOrEmpty(foundRow1[6].ToString()))
                            {
                                myCommand.Parameters.AddWithValue("@ShippingBillDate", foundRow1[6]);
                            }
                            else
                            {
                                myCommand.Parameters.AddWithValue("@ShippingBillDate", DateTime.FromOADate(Convert.ToDouble(foundRow1[6].ToString())));
                            }
                            myCommand.Parameters.AddWithValue("@ShippingBillPortCode", foundRow1[4]);

                            if (foundRow1[7].ToString() != "" && foundRow1[0].ToString().ToUpper() != "WOPAY")
                            { dblRate = foundRow1[7].ToString(); }
                            else { dblRate = "0"; }
                            myCommand.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            myCommand.Parameters.AddWithValue("@Rate", dblRate);
                            // IGST is rate × taxable value / 100, for example 12 × 500 / 100 = 60.
                            myCommand.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);

                            myCommand.ExecuteNonQuery();
                            // Restores the raw rate so the next row's comparison is not thrown off
                            // by the "0" set for a blank or WOPAY rate.
                            dblRate = foundRow1[7].ToString();
                        }
                    }
                }

                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // The rollback runs only once the transaction has begun, and errors from the
                // rollback are ignored. The failure is logged and "EXP," is added to strError.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = strError + "EXP,";
                return false;
            }
        }

        /// <summary>
        /// Imports the exp$ layout with an applicable-percent column. Here F8 is that percent, F9
        /// the rate, F10 the taxable value and F11 the cess. Inserted rows also fill
        /// DifferentialPercent.
        /// </summary>
        public bool ImpGSTR1expWithDP()
        {
            MySqlTransaction tx = null;
            try
            {
                da = new OleDbDataAdapter("select * from [exp$] Where ([F1] IS NOT NULL AND [F1] <> 'Export Type')", con);
                da.TableMappings.Add("exp$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dt = dbset.Tables[0];

                if (cnGST.State == ConnectionState.Closed) { cnGST.Open(); }

                MySqlCommand myCommand = new MySqlCommand();
                myCommand = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                myCommand.Parameters.AddWithValue("@ClientId", TPClientID);
                myCommand.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object Gstr1Id = myCommand.ExecuteScalar();

                if (Gstr1Id == null)
                {
                    myCommand = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    myCommand.Parameters.AddWithValue("@ClientId", TPClientID);
                    myCommand.Parameters.AddWithValue("@GSTIN", gstin);
                    myCommand.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    myCommand.Parameters.AddWithValue("@GrossTurnOver", 0);
                    myCommand.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    myCommand.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    myCommand.Parameters.AddWithValue("@AppVersion", "");
                    myCommand.Parameters.AddWithValue("@HashCode", "");
                    myCommand.Parameters.AddWithValue("@AppMode", "");
                    myCommand.Parameters.AddWithValue("@FormName", "GSTR1");

                    Gstr1Id = myCommand.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    myCommand = new MySqlCommand("Delete from formgstr1exportinv  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    myCommand.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                    myCommand.ExecuteNonQuery();
                }

                string sql = "Select * from formgstr1exportinv  where Gstr1Id=@Gstr1Id";
                myCommand = new MySqlCommand(sql, cnGST);
                myCommand.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                MySqlDataAdapter xda = new MySqlDataAdapter(myCommand);
                DataTable gstr1exp = new DataTable("formgstr1exportinv");
                xda.Fill(gstr1exp);
                DataTable dt1 = dt.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6", "F7");
                // Rows are ordered by F9, the rate column in this layout, so equal rates come next
                // to each other.
                dt.DefaultView.Sort = "F9 Asc";

                double dblCessAmt = 0;

                foreach (DataRow dr in dt1.Rows)
                {
                    string strSelect1 = "F1= '" + dr[0] + "' AND F2= '" + dr[1] + "' AND F3= '" + dr[2] + "' AND F4= '" + dr[3] + "' AND Isnull(F5,'')= '" + dr[4] + "' AND IsNull(F6,'')= '" + dr[5] + "' AND Isnull(F7,'') = '" + dr[6] + "'" ?? "";
                    DataRow[] foundRow = dt.Select(strSelect1, "F9 Asc");

                    DataTable foundRowt = dt.Clone();

                    // Change data type for exp$ sheet.
                    foundRowt.Columns["F9"].DataType = typeof(double);
                    foundRowt.Columns["F10"].DataType = typeof(double);
                    foundRowt.Columns["F11"].DataType = typeof(double);
                    // The rate and amount holders are reset for each invoice group. This way the
                    // group's first row is never compared against the previous invoice's last
                    // rate.
                    dblRate = null;
                    dblCessAmt = 0;
                    dblTaxableVal = 0;
                    foreach (DataRow foundRow1 in foundRow)
                    {
                        foundRowt.ImportRow(foundRow1);
                    }

                    foreach (DataRow foundRow1 in foundRow)
                    {
                        // The rate test reads index 8, which is F9 in this layout. Otherwise the
                        // skip rule matches the other importers.
                        if (dblRate != foundRow1[8].ToString() && gstr1exp.Select("ExportType='" + foundRow1[0].ToString() + "' and InvoiceNo= '" + foundRow1[1].ToString() + "'").Length == 0)
                        {
                            dblRate = foundRow1[8].ToString();
                            dblCessAmt = 0;
                            dblTaxableVal = 0;
                            // Sums taxable value (F10) and cess (F11) over this invoice's rows
                            // whose F9 equals the row's rate, or whose F9 is null when the rate is
                            // blank.
                            if (!Convert.IsDBNull(foundRowt.Compute("Sum(F10)", foundRow1[8].ToString() == "" ? "F9 IS NULL" : "F9=" + foundRow1[8].ToString())))
                            { dblTaxableVal = (double)foundRowt.Compute("Sum(F10)", foundRow1[8].ToString() == "" ? "F9 IS NULL" : "F9=" + foundRow1[8].ToString()); }
                            if (!Convert.IsDBNull(foundRowt.Compute("Sum(F11)", foundRow1[8].ToString() == "" ? "F9 IS NULL" : "F9=" + foundRow1[8].ToString())))
                            { dblCessAmt = (double)foundRowt.Compute("Sum(F11)", foundRow1[8].ToString() == "" ? "F9 IS NULL" : "F9=" + foundRow1[8].ToString()); }

                            myCommand = new MySqlCommand("Insert Into formgstr1exportinv (Gstr1Id,ExportType,InvoiceNo,InvoiceDate,InvoiceValue,ShippingBillNo,ShippingBillDate,ShippingBillPortCode,Rate,TaxableValue,IGSTAmt,InvCessAmt,DifferentialPercent) values (@Gstr1Id,@ExportType,@InvoiceNo,@InvoiceDate,@InvoiceValue,@ShippingBillNo,@ShippingBillDate,@ShippingBillPortCode,@Rate,@TaxableValue,@IGSTAmt,@InvCessAmt,@DifferentialPercent)", cnGST);

                            myCommand.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                            myCommand.Parameters.AddWithValue("@ExportType", foundRow1[0].ToString().Trim());
                            myCommand.Parameters.AddWithValue("@InvoiceNo", foundRow1[1].ToString().Trim());


                            if (foundRow1[2].ToString().Contains("/") || foundRow1[2].ToString().Contains("-"))
                            {
                                myCommand.Parameters.AddWithValue("@InvoiceDate", (Convert.ToDateTime(foundRow1[2])));

                            }
                            else if (string.IsNullOrEmpty(foundRow1[2].ToString()))
                            {
                                myCommand.Parameters.AddWithValue("@InvoiceDate", foundRow1[2]);
                            }
                            else
                            {
                                myCommand.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(foundRow1[2].ToString())));
                            }

                            myCommand.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(foundRow1[3].ToString()) ? 0 : foundRow1[3]));
                            myCommand.Parameters.AddWithValue("@ShippingBillNo", foundRow1[5].ToString().Trim());

                            if (foundRow1[6].ToString().Contains("/") || foundRow1[6].ToString().Contains("-"))
                            {
                                myCommand.Parameters.AddWithValue("@ShippingBillDate", (Convert.ToDateTime(foundRow1[6])));
                            }
                            else if (string.IsNullOrEmpty(foundRow1[6].ToString()))
                            {
                                myCommand.Parameters.AddWithValue("@ShippingBillDate", foundRow1[6]);
                            }
                            else
                            {
                                myCommand.Parameters.AddWithValue("@ShippingBillDate", DateTime.FromOADate(Convert.ToDouble(foundRow1[6].ToString())));
                            }
                            myCommand.Parameters.AddWithValue("@ShippingBillPortCode", foundRow1[4]);

                            if (foundRow1[8].ToString() != "" && foundRow1[0].ToString().ToUpper() != "WOPAY")
                            { dblRate = foundRow1[8].ToString(); }
                            else { dblRate = "0"; }
                            myCommand.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            myCommand.Parameters.AddWithValue("@Rate", dblRate);
                            // A blank, single-space or "0" percent cell becomes a multiplier of 1.
                            // Any other value is used as a plain multiplier. For example, rate 18,
                            // taxable 1000 and a cell of 0.65 give 18 × 1000 / 100 × 0.65 = 117.
                            double dblApplicablePct = (foundRow1[7].ToString() == "" || foundRow1[7].ToString() == " " || foundRow1[7].ToString() == "0") ? 1 : Convert.ToDouble(foundRow1[7]);
                            myCommand.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                            myCommand.Parameters.AddWithValue("@InvCessAmt", dblCessAmt);
                            // The same blank, space or "0" test passes null for
                            // DifferentialPercent. Otherwise the cell value, converted to a
                            // double, is stored.
                            if (foundRow1[7].ToString() == "" || foundRow1[7].ToString() == " " || foundRow1[7].ToString() == "0")
                            {
                                myCommand.Parameters.AddWithValue("@DifferentialPercent", null);
                            }
                            else
                            {
                                myCommand.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(foundRow1[7].ToString()) ? 0 : foundRow1[7]));
                            }

                            myCommand.ExecuteNonQuery();
                            // Restores the raw F9 rate after any WOPAY or blank override, which
                            // keeps later rows of the same rate from being inserted again.
                            dblRate = foundRow1[8].ToString();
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
                strError = strError + "EXP,";
                return false;
            }
        }


        /// <summary>
        /// Chooses an importer for the expa$ sheet from the header text found in F10. It returns
        /// true on every branch.
        /// </summary>
        public bool ImpGSTR1expa()
        {

            // The header row is kept here because its F10 text is what decides the layout. This
            // table is used only for the check and is not passed to the importer. A failure while
            // reading the sheet is not caught in this method.
            da = new OleDbDataAdapter("select * from [expa$] Where [F1] IS NOT NULL", con);
            da.TableMappings.Add("expa$", "TestTable");
            dbset = new DataSet();
            da.Fill(dbset);
            DataTable dt = dbset.Tables[0];

            // A row with 'Applicable % of Tax Rate' in F10 selects the layout with a percent
            // column, and that test is made first.
            if (dt.Select("F10 = 'Applicable % of Tax Rate'").Length != 0)
            {
                ImpGSTR1expaWithDP();
                return true;
            }
            else if (dt.Select("F10 = 'Rate'").Length != 0)
            {
                ImpGSTR1expaWithoutDP();
                return true;
            }
            else
            {
                // Any sheet with neither header text in F10 falls back to the old-layout importer.
                ImpGSTR1expaOld();
                return true;
            }
        }
    }
}
