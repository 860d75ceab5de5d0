/*
 * Imports the B2CL and B2CLA invoice sheets of an Excel workbook, read through OleDb, into MySQL
 * tables under a GSTR1A filing header. Each importer reads one sheet and finds or creates the
 * FormGstr1 row for the client and filing period. Inside a transaction it then deletes earlier
 * lines without the 'U' upload flag (unless appending) and inserts one line per distinct tax rate
 * of every invoice. Lines of an invoice are sorted by rate, their taxable and cess amounts are
 * summed per rate, and IGST is derived from rate and taxable value. ImpGSTR1Ab2cla picks between
 * two b2cla column layouts by looking for the applicable-percent header. The methods share the
 * class's adapter, dataset and connection fields, and each importer with a catch logs the
 * exception, appends "B2CLA," to strError and returns false.
 */
using System;
using System.Linq;
using System.Data.OleDb;
using System.Data;
using System.ComponentModel;
using MySql.Data.MySqlClient;
using System.Windows;
using EvviTo.Controls;
using System.Windows.Threading;
using Syncfusion.XlsIO;
using Syncfusion.UI.Xaml.Grid;
using System.Windows.Controls;
using System.Data.SqlClient;

namespace EvviTo
{
    public partial class ImpExTempViewModel : Workspace, INotifyPropertyChanged
    {
        #region Import GSTR1A
        /// <summary>
        /// Imports the b2cl sheet in the layout without a differential-percent column. Columns
        /// read: F1 invoice number, F2 date, F3 invoice value, F4 place of supply, F5 rate, F6
        /// taxable value, F7 cess, F8 e-commerce GSTIN. Returns false and appends "B2CLA," to
        /// strError on any exception; rows already inserted are rolled back, and so is the delete.
        /// </summary>
        public bool ImpGSTR1Ab2clold()
        {
            // Declared before the try so the catch can roll back only when the transaction was
            // actually begun; failures before BeginTransaction leave tx null.
            MySqlTransaction tx = null;
            try
            {
                // The query itself drops rows with an empty first column, and ordering by F1 makes
                // the distinct invoice list below come out by invoice number, which the line
                // counter relies on.
                da = new OleDbDataAdapter("select * from [b2cl$] WHERE [F1] IS NOT NULL  order by [F1]", con);
                da.TableMappings.Add("b2cl$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dt = dbset.Tables[0];
                // Removes rows without a place of supply and any row repeating the header caption,
                // so tbl holds only data lines.
                dt.DefaultView.RowFilter = "F4 IS NOT NULL AND F4 <> 'Place Of Supply'";
                DataTable tbl = dt.DefaultView.ToTable();

                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                MySqlCommand cmd = new MySqlCommand();
                
                object objGstr1Id;
                string strInvNo = "";

                // Starts at 1, but the first invoice resets it to 0 unless its number trims to
                // empty; in that case its first line is numbered 2.
                int intRowCnt = 1;

                // Finds the saved GSTR1A header for this client and period; ExecuteScalar yields
                // the first Gstr1Id, or null when none exists.
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                objGstr1Id = cmd.ExecuteScalar();
                if (objGstr1Id == null)
                {
                    // Creates the header with zero turnovers and blank version fields and reads
                    // its new id in the same command. It runs before BeginTransaction, so the
                    // rollback in the catch does not cover it.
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
                    cmd.Parameters.AddWithValue("@FormName", "GSTR1A");
                    objGstr1Id = cmd.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    // When not appending, clears this header's earlier lines but keeps those
                    // flagged 'U'; the IS NULL branch is needed because a NULL flag fails the <>
                    // test in SQL.
                    cmd = new MySqlCommand("Delete from formgstr1b2clinv  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", objGstr1Id);
                    cmd.ExecuteNonQuery();
                }


                // Loads the lines that survive the delete, or all of them when appending. An
                // invoice already present here with the same place of supply is not inserted
                // again. The snapshot is not refreshed by the inserts below.
                string strAdd = "Select * from formgstr1b2clinv  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(strAdd, cnGST);
                MySqlDataAdapter dp = new MySqlDataAdapter(strAdd, cnGST);
                dp.SelectCommand.Parameters.AddWithValue("@Gstr1Id", objGstr1Id);
                DataTable data = new DataTable("formgstr1b2clinv");
                dp.Fill(data);

                // One row per distinct combination of number, date, value, place of supply and
                // e-commerce GSTIN; each combination is handled as one invoice.
                DataTable dt1 = tbl.DefaultView.ToTable(true, new string[] { "F1", "F2", "F3", "F4", "F8" });
                tbl.DefaultView.Sort = "F5 Asc";                
                double dblCessAmt = 0;
                foreach (DataRow dr1 in dt1.Rows)
                {
                    // dblRate and dblTaxableVal are not locals, so they are cleared for each
                    // invoice; otherwise the last invoice's rate would carry into the comparison
                    // below.
                    dblRate = "";
                    dblTaxableVal = 0;
                    dblCessAmt = 0;

                    // LineNo restarts only when the invoice number changes, so two combinations
                    // sharing a number (for example with different dates) continue one numbering.
                    if(strInvNo.ToString().Trim() != dr1[0].ToString().Trim())
                    {
                        intRowCnt = 0;
                    }
                    strInvNo = dr1[0].ToString().Trim();

                    DataRow[] results;
                    // IsNull maps DBNull to '' so that blank date, value or GSTIN cells match the
                    // empty text they become when concatenated here. Values are quoted as they
                    // are, so an apostrophe inside one breaks the expression and the exception
                    // goes to the catch.
                    string strFilter = "F1= '" + dr1[0] + "' AND IsNull(F2,'')= '" + dr1[1] + "' AND IsNull(F3,'')= '" + dr1[2] + "' AND F4= '" + dr1[3] + "'  AND IsNull(F8,'')= '" + dr1[4].ToString() + "'";

                    // Sorting by rate puts equal rates next to each other, which lets the loop
                    // below emit one insert per rate.
                    results = tbl.Select(strFilter, "F5 Asc");

                    // A copy with rate, taxable value and cess typed as double, so Sum adds
                    // numbers and the F5= filter compares numerically.
                    DataTable dtTemp = tbl.Clone();
                    dtTemp.Columns["F5"].DataType = typeof(double);
                    dtTemp.Columns["F6"].DataType = typeof(double);
                    dtTemp.Columns["F7"].DataType = typeof(double);

                    foreach (DataRow row in results)
                    {
                        dtTemp.ImportRow(row);
                    }

                    foreach (DataRow dr in results)
                    {
                        // A line starts an insert only when its rate differs from the one just
                        // handled and the invoice is not already saved under this place of supply.
                        // Example: rates 5, 12, 12 with taxable values 100, 200, 300 give two
                        // inserts, rate 5 with 100 and rate 12 with 500. A blank rate equals the
                        // reset value "" and so does not start an insert.
                        if (dblRate != dr[4].ToString() && data.Select("POS = '" + dr[3].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND InvoiceNum= '" + dr[0].ToString().Trim() + "'").Length == 0)
                        {
                            intRowCnt++;
                            dblRate = dr[4].ToString();
                            dblCessAmt = 0;
                            dblTaxableVal = 0;
                            // Compute returns DBNull when no row matches or all values are null;
                            // the taxable value then stays 0.
                            if (!Convert.IsDBNull(dtTemp.Compute("Sum(F6)", "F5=" + dr[4].ToString() + "")))
                            {
                                dblTaxableVal = Convert.ToDouble(dtTemp.Compute("Sum(F6)", "F5=" + dr[4].ToString() + ""));
                            }

                            if (!Convert.IsDBNull(dtTemp.Compute("Sum(F7)", "F5=" + dr[4].ToString() + "")))
                            {
                                // Cess is summed over the same rate lines; it stays 0 only when
                                // none of them has a cess value.
                                dblCessAmt = Convert.ToDouble(dtTemp.Compute("Sum(F7)", "F5=" + dr[4].ToString() + ""));
                            }

                            cmd = new MySqlCommand("Insert Into formgstr1b2clinv (Gstr1Id,InvoiceNum,InvoiceDate,InvoiceValue,POS,EcomCTIN,LineNo,TaxableValue,Rate,IGSTAmt,InvCessAmt) values (@Gstr1Id,@InvoiceNum,@InvoiceDate,@InvoiceValue,@POS,@EcomCTIN,@LineNo,@TaxableValue,@Rate,@IGSTAmt,@InvCessAmt)", cnGST);
                            cmd.Parameters.AddWithValue("@Gstr1Id", objGstr1Id);
                            cmd.Parameters.AddWithValue("@InvoiceNum", dr[0].ToString().Trim());
                            // Text containing '/' or '-' is parsed as a date, an empty cell is
                            // passed through unchanged, and anything else is read as an Excel
                            // serial day number for FromOADate; non-numeric text throws and goes
                            // to the catch.
                            if (dr[1].ToString().Contains("/") || dr[1].ToString().Contains("-"))
                            {
                                cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr[1]));
                            }
                            else if (string.IsNullOrEmpty(dr[1].ToString()))
                            {
                                cmd.Parameters.AddWithValue("@InvoiceDate", dr[1]);
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr[1].ToString())));
                            }

                            // A blank invoice value is stored as 0.
                            cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(dr[2].ToString()) ? 0 : dr[2]));
                            cmd.Parameters.AddWithValue("@EcomCTIN", dr[7].ToString().Trim());
                            if (dr[3].ToString() != "")
                            {
                                // Left-pads with zeros and keeps the first two characters: '7'
                                // becomes '07' and '29-Name' becomes '29'.
                                cmd.Parameters.AddWithValue("@POS", dr[3].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@POS", "");
                            }

                            if (dr[4].ToString() != "")
                            {
                                dblRate = dr[4].ToString();
                            }
                            else
                            {
                                dblRate = "0";
                            }

                            // Because the counter is reset to 0 and incremented before use, the
                            // rate lines of one invoice number are numbered from 1.
                            cmd.Parameters.AddWithValue("@LineNo", intRowCnt);
                            cmd.Parameters.AddWithValue("@Rate", dblRate);
                            cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                            cmd.Parameters.AddWithValue("@InvCessAmt", dblCessAmt);

                            cmd.ExecuteNonQuery();
                        }
                    }
                }

                // Commit happens only after every invoice has been handled.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Errors from Rollback are ignored so the original exception is still logged and
                // reported.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // The marker is appended, not assigned, so failures from several imports build up
                // in one string.
                strError += "B2CLA,";
                return false;
            }
        }
        /// <summary>
        /// Imports the b2cl sheet in the layout with a differential-percent column at F5, which
        /// moves the rate to F6, taxable value to F7, cess to F8 and e-commerce GSTIN to F9. The
        /// flow matches ImpGSTR1Ab2clold, adding only the percent factor on IGST and the
        /// DifferentialPercent column. Returns false and appends "B2CLA," to strError on any
        /// exception.
        /// </summary>
        public bool ImpGSTR1Ab2clWithDP()
        {
            MySqlTransaction tx = null;
            try
            {
                // Same sheet query as the other layout; the two layouts differ in which columns
                // hold which fields.
                da = new OleDbDataAdapter("select * from [b2cl$] WHERE [F1] IS NOT NULL  order by [F1]", con);
                da.TableMappings.Add("b2cl$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dt = dbset.Tables[0];
                dt.DefaultView.RowFilter = "F4 IS NOT NULL AND F4 <> 'Place Of Supply'";
                DataTable tbl = dt.DefaultView.ToTable();

                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                MySqlCommand cmd = new MySqlCommand();

                object objGstr1Id;
                string strInvNo = "";

                int intRowCnt = 1;

                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                objGstr1Id = cmd.ExecuteScalar();
                if (objGstr1Id == null)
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
                    cmd.Parameters.AddWithValue("@FormName", "GSTR1A");
                    objGstr1Id = cmd.ExecuteScalar();
                }
                // The delete, the snapshot load and all inserts follow BeginTransaction; the
                // header creation above does not.
                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    cmd = new MySqlCommand("Delete from formgstr1b2clinv  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", objGstr1Id);
                    cmd.ExecuteNonQuery();
                }


                string strAdd = "Select * from formgstr1b2clinv  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(strAdd, cnGST);
                MySqlDataAdapter dp = new MySqlDataAdapter(strAdd, cnGST);
                dp.SelectCommand.Parameters.AddWithValue("@Gstr1Id", objGstr1Id);
                DataTable data = new DataTable("formgstr1b2clinv");
                dp.Fill(data);

                // F9 replaces F8 in the invoice key because the GSTIN sits one column further
                // right. F5 is not in the key, so lines of one invoice with different percents
                // fall into the same group.
                DataTable dt1 = tbl.DefaultView.ToTable(true, new string[] { "F1", "F2", "F3", "F4", "F9" });
                tbl.DefaultView.Sort = "F6 Asc";
                double dblCessAmt = 0;
                foreach (DataRow dr1 in dt1.Rows)
                {
                    // Same per-invoice reset as in the layout without a percent column.
                    dblRate = "";
                    dblTaxableVal = 0;
                    dblCessAmt = 0;

                    if (strInvNo.ToString().Trim() != dr1[0].ToString().Trim())
                    {
                        intRowCnt = 0;
                    }
                    strInvNo = dr1[0].ToString().Trim();

                    DataRow[] results;
                    string strFilter = "F1= '" + dr1[0] + "' AND IsNull(F2,'')= '" + dr1[1] + "' AND IsNull(F3,'')= '" + dr1[2] + "' AND F4= '" + dr1[3] + "'  AND IsNull(F9,'')= '" + dr1[4].ToString() + "'";

                    results = tbl.Select(strFilter, "F6 Asc");

                    DataTable dtTemp = tbl.Clone();
                    // In this layout F6 (rate), F7 (taxable value) and F8 (cess) are the numeric
                    // columns.
                    dtTemp.Columns["F6"].DataType = typeof(double);
                    dtTemp.Columns["F7"].DataType = typeof(double);
                    dtTemp.Columns["F8"].DataType = typeof(double);

                    foreach (DataRow row in results)
                    {
                        dtTemp.ImportRow(row);
                    }

                    foreach (DataRow dr in results)
                    {
                        // dr[5] is the rate (F6) here; the same one-insert-per-rate rule applies.
                        if (dblRate != dr[5].ToString() && data.Select("POS = '" + dr[3].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND InvoiceNum= '" + dr[0].ToString().Trim() + "'").Length == 0)
                        {
                            intRowCnt++;
                            dblRate = dr[5].ToString();
                            dblCessAmt = 0;
                            dblTaxableVal = 0;
                            // Taxable value (F7) is summed over every line of the group with this
                            // rate, whatever its percent.
                            if (!Convert.IsDBNull(dtTemp.Compute("Sum(F7)", "F6=" + dr[5].ToString() + "")))
                            {
                                dblTaxableVal = Convert.ToDouble(dtTemp.Compute("Sum(F7)", "F6=" + dr[5].ToString() + ""));
                            }

                            // Cess (F8) is summed the same way and stays 0 when none of the lines
                            // has a value.
                            if (!Convert.IsDBNull(dtTemp.Compute("Sum(F8)", "F6=" + dr[5].ToString() + "")))
                            {
                                dblCessAmt = Convert.ToDouble(dtTemp.Compute("Sum(F8)", "F6=" + dr[5].ToString() + ""));
                            }

                            cmd = new MySqlCommand("Insert Into formgstr1b2clinv (Gstr1Id,InvoiceNum,InvoiceDate,InvoiceValue,POS,EcomCTIN,LineNo,TaxableValue,Rate,IGSTAmt,InvCessAmt,DifferentialPercent) values (@Gstr1Id,@InvoiceNum,@InvoiceDate,@InvoiceValue,@POS,@EcomCTIN,@LineNo,@TaxableValue,@Rate,@IGSTAmt,@InvCessAmt,@DifferentialPercent)", cnGST);
                            cmd.Parameters.AddWithValue("@Gstr1Id", objGstr1Id);
                            cmd.Parameters.AddWithValue("@InvoiceNum", dr[0].ToString().Trim());
                            if (dr[1].ToString().Contains("/") || dr[1].ToString().Contains("-"))
                            {
                                cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr[1]));
                            }
                            else if (string.IsNullOrEmpty(dr[1].ToString()))
                            {
                                cmd.Parameters.AddWithValue("@InvoiceDate", dr[1]);
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr[1].ToString())));
                            }

                            cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(dr[2].ToString()) ? 0 : dr[2]));
                            // dr[8] is F9, the e-commerce GSTIN in this layout.
                            cmd.Parameters.AddWithValue("@EcomCTIN", dr[8].ToString().Trim());
                            if (dr[3].ToString() != "")
                            {
                                cmd.Parameters.AddWithValue("@POS", dr[3].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@POS", "");
                            }

                            if (dr[5].ToString() != "")
                            {
                                dblRate = dr[5].ToString();
                            }
                            else
                            {
                                dblRate = "0";
                            }

                            cmd.Parameters.AddWithValue("@LineNo", intRowCnt);
                            cmd.Parameters.AddWithValue("@Rate", dblRate);
                            cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            // A blank, single-space or '0' percent counts as a factor of 1 and
                            // leaves IGST unscaled. Otherwise the factor is the percent cell of
                            // the first line of the rate group. Example: rate 18, taxable 1000 and
                            // F5 of 0.65 give 18 * 1000 / 100 * 0.65 = 117.
                            double dblApplicablePct = (dr[4].ToString() == "" || dr[4].ToString() == " " || dr[4].ToString() == "0") ? 1 : Convert.ToDouble(dr[4]);
                            cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                            cmd.Parameters.AddWithValue("@InvCessAmt", dblCessAmt);
                            // The same three blank-like values store null; any other value is
                            // stored as its double.
                            if (dr[4].ToString() == "" || dr[4].ToString() == " " || dr[4].ToString() == "0")
                                cmd.Parameters.AddWithValue("@DifferentialPercent", null);
                            else
                                cmd.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(dr[4].ToString()) ? 0 : dr[4]));

                            cmd.ExecuteNonQuery();
                        }
                    }
                }

                // Commit covers the delete and every insert for this sheet.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // All three importers shown here report under this same marker, so the message
                // alone does not tell them apart.
                strError += "B2CLA,";
                return false;
            }
        }
        /// <summary>
        /// Chooses the b2cla layout by looking for the 'Applicable % of Tax Rate' caption in column
        /// F7. The sheet is read outside any try, so an OleDb failure propagates to the caller. The
        /// chosen importer's result is discarded, so this returns true whenever the sheet can be
        /// read.
        /// </summary>
        public bool ImpGSTR1Ab2cla()
        {
            // These rows are used only to test for the caption; ImpGSTR1Ab2claold reads the sheet
            // again with its own query.
            da = new OleDbDataAdapter("select * from [b2cla$] WHERE [F5] IS NOT NULL", con);
            da.TableMappings.Add("b2cla$", "TestTable");
            dbset = new DataSet();
            da.Fill(dbset);
            if (dbset.Tables[0].Select("F7 = 'Applicable % of Tax Rate'").Length != 0)
            {
                ImpGSTR1Ab2claWithDP();
            }
            else
                ImpGSTR1Ab2claold();
            return true;
        }
        /// <summary>
        /// Imports the b2cla sheet in the layout without a percent column: F1 original invoice
        /// number, F2 original date, F3 place of supply, F4 invoice number, F5 date, F6 invoice
        /// value, F7 rate, F8 taxable value, F9 cess, F10 e-commerce GSTIN. It follows the same
        /// header, delete, snapshot and per-rate insert steps as the b2cl importers, writing to
        /// formgstr1b2clainv.
        /// </summary>
        public bool ImpGSTR1Ab2claold()
        {
            MySqlTransaction tx = null;
            try
            {
                // Ordered by F4, the invoice number the line counter groups on, rather than by the
                // original number in F1.
                da = new OleDbDataAdapter("select * from [b2cla$] WHERE [F5] IS NOT NULL  order by [F4]", con);
                da.TableMappings.Add("b2cla$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dt = dbset.Tables[0];
                // Removes rows with no place of supply in F3 and the header row that repeats its
                // caption.
                dt.DefaultView.RowFilter = "F3 IS NOT NULL AND F3 <> 'Original Place Of Supply'";
                DataTable tbl = dt.DefaultView.ToTable();

                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                MySqlCommand cmd = new MySqlCommand();
               
                object objGstr1Id;
                string strInvNo = "";

                int intRowCnt = 1;

                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                objGstr1Id = cmd.ExecuteScalar();
                if (objGstr1Id == null)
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
                    cmd.Parameters.AddWithValue("@FormName", "GSTR1A");
                    objGstr1Id = cmd.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    // Same selective delete as for b2cl, applied to the amendment table.
                    cmd = new MySqlCommand("Delete from formgstr1b2clainv  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", objGstr1Id);
                    cmd.ExecuteNonQuery();
                }


                string strAdd = "Select * from formgstr1b2clainv  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(strAdd, cnGST);
                MySqlDataAdapter dp = new MySqlDataAdapter(strAdd, cnGST);
                dp.SelectCommand.Parameters.AddWithValue("@Gstr1Id", objGstr1Id);
                DataTable data = new DataTable("formgstr1b2clainv");
                dp.Fill(data);

                // Each distinct combination of original number and date, place of supply, invoice
                // number and date, value and e-commerce GSTIN is one amended invoice.
                DataTable dt1 = tbl.DefaultView.ToTable(true, new string[] { "F1", "F2", "F3", "F4", "F5", "F6", "F10" });
                tbl.DefaultView.Sort = "F7 Asc";
                double dblCessAmt = 0;
                foreach (DataRow dr1 in dt1.Rows)
                {
                    dblRate = "";
                    dblTaxableVal = 0;
                    dblCessAmt = 0;

                    // The counter resets when F4, the invoice number, changes, not when the
                    // original number in F1 changes.
                    if (strInvNo.ToString().Trim() != dr1[3].ToString().Trim())
                    {
                        intRowCnt = 0;
                    }
                    strInvNo = dr1[3].ToString().Trim();

                    DataRow[] results;
                    // F3, F4 and F5 are compared without IsNull. A null F4 concatenates as '' and
                    // matches no row, so that invoice produces no insert; F3 and F5 are non-null
                    // because of the filters above.
                    string strFilter = "F1= '" + dr1[0] + "' AND IsNull(F2,'')= '" + dr1[1] + "' AND F3= '" + dr1[2] + "' AND F4= '" + dr1[3] + "' AND F5= '" + dr1[4] + "' AND IsNull(F6,'')= '" + dr1[5] + "' AND IsNull(F10,'')= '" + dr1[6].ToString() + "'";

                    results = tbl.Select(strFilter, "F7 Asc");

                    // F7 (rate), F8 (taxable value) and F9 (cess) are typed double for Compute.
                    DataTable dtTemp = tbl.Clone();
                    dtTemp.Columns["F7"].DataType = typeof(double);
                    dtTemp.Columns["F8"].DataType = typeof(double);
                    dtTemp.Columns["F9"].DataType = typeof(double);

                    foreach (DataRow row in results)
                    {
                        dtTemp.ImportRow(row);
                    }

                    foreach (DataRow dr in results)
                    {
                        // Skips invoices already saved with this F4 number and the first two
                        // padded characters of F3; the rate here is dr[6], column F7.
                        if (dblRate != dr[6].ToString() && data.Select("POS = '" + dr[2].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND InvoiceNum= '" + dr[3].ToString() + "'").Length == 0)
                        {
                            intRowCnt++;
                            dblRate = dr[6].ToString();
                            dblCessAmt = 0;
                            dblTaxableVal = 0;
                            // Sums taxable value F8 over the group's lines that share rate F7;
                            // DBNull means none of them has a value.
                            if (!Convert.IsDBNull(dtTemp.Compute("Sum(F8)", "F7=" + dr[6].ToString() + "")))
                            {
                                dblTaxableVal = Convert.ToDouble(dtTemp.Compute("Sum(F8)", "F7=" + dr[6].ToString() + ""));
                            }

                            if (!Convert.IsDBNull(dtTemp.Compute("Sum(F9)", "F7=" + dr[6].ToString() + "")))
                            {
                                dblCessAmt = Convert.ToDouble(dtTemp.Compute("Sum(F9)", "F7=" + dr[6].ToString() + ""));
                            }

                            cmd = new MySqlCommand("Insert Into formgstr1b2clainv (Gstr1Id,OriginalInvoiceNum,OriginalInvoiceDate,InvoiceNum,InvoiceDate,InvoiceValue,POS,EcomCTIN,LineNo,TaxableValue,Rate,IGSTAmt,InvCessAmt) values (@Gstr1Id,@OriginalInvoiceNum,@OriginalInvoiceDate,@InvoiceNum,@InvoiceDate,@InvoiceValue,@POS,@EcomCTIN,@LineNo,@TaxableValue,@Rate,@IGSTAmt,@InvCessAmt)", cnGST);
                            cmd.Parameters.AddWithValue("@Gstr1Id", objGstr1Id);
                            cmd.Parameters.AddWithValue("@OriginalInvoiceNum", dr[0].ToString().Trim());
                            // The original date and the invoice date both go through the same
                            // three-way parsing: text with '/' or '-', empty passed through,
                            // otherwise an Excel serial number.
                            if (dr[1].ToString().Contains("/") || dr[1].ToString().Contains("-"))
                            {
                                cmd.Parameters.AddWithValue("@OriginalInvoiceDate", Convert.ToDateTime(dr[1]));
                            }
                            else if (string.IsNullOrEmpty(dr[1].ToString()))
                            {
                                cmd.Parameters.AddWithValue("@OriginalInvoiceDate", dr[1]);
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@OriginalInvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr[1].ToString())));
                            }
                            cmd.Parameters.AddWithValue("@InvoiceNum", dr[3].ToString().Trim());
                            if (dr[4].ToString().Contains("/") || dr[4].ToString().Contains("-"))
                            {
                                cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr[4]));
                            }
                            else if (string.IsNullOrEmpty(dr[4].ToString()))
                            {
                                cmd.Parameters.AddWithValue("@InvoiceDate", dr[4]);
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr[4].ToString())));
                            }

                            cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(dr[5].ToString()) ? 0 : dr[5]));
                            // dr[9] is F10, the e-commerce GSTIN.
                            cmd.Parameters.AddWithValue("@EcomCTIN", dr[9].ToString().Trim());
                            if (dr[2].ToString() != "")
                            {
                                // Takes the text before the first '-' and pads it to two
                                // characters: '7-Name' gives '07' and '29' stays '29'. The result
                                // is not cut to two characters as in the b2cl importers.
                                cmd.Parameters.AddWithValue("@POS", dr[2].ToString().Split('-')[0].PadLeft(2, '0').Trim());
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@POS", "");
                            }

                            if (dr[6].ToString() != "")
                            {
                                dblRate = dr[6].ToString();
                            }
                            else
                            {
                                dblRate = "0";
                            }

                            // LineNo numbers the rate lines within one F4 invoice number.
                            cmd.Parameters.AddWithValue("@LineNo", intRowCnt);
                            cmd.Parameters.AddWithValue("@Rate", dblRate);
                            cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            // IGST is the rate times the summed taxable value divided by 100, with
                            // no percent factor in this layout.
                            cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                            cmd.Parameters.AddWithValue("@InvCessAmt", dblCessAmt);

                            cmd.ExecuteNonQuery();
                        }
                    }
                }

                // Commit happens only after every amended invoice has been handled.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rollback is attempted only when the failure came after BeginTransaction, and its
                // own errors are ignored.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError += "B2CLA,";
                return false;
            }
        }
        #endregion

    }
}
