/*
 * Imports the expa worksheet of an Excel workbook into the MySQL table formgstr1exportinvamedment,
 * and picks the import routine for the at worksheet. Each expa method reads the sheet through the
 * OleDb connection con into dbset. It then looks up or creates the FormGstr1 header for TPClientID
 * and filingPeriod on cnGST. Inside one transaction it may delete earlier rows and then inserts
 * one row per invoice and tax rate. The three expa variants differ in sheet layout: rate, taxable
 * value and cess in F10 to F12; rate and taxable value with no cess; or a differential percent in
 * F10 that moves the other values one column right. They share the instance fields da, dbset,
 * dblRate and dblTaxableVal, so calls must not overlap on one view model, and on any exception
 * each rolls back, logs through Logger.DBError, appends "EXPA," to strError and returns false.
 */
using MySql.Data.MySqlClient;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using EvviTo.Controls;

namespace EvviTo
{
    public partial class ImpExTempViewModel:Workspace, INotifyPropertyChanged
    {
        #region Export
        /// <summary>
        /// Imports the layout where F10 is the rate, F11 the taxable value and F12 the cess,
        /// returning true after the commit and false on any exception. con must point at the
        /// workbook and cnGST, TPClientID, filingPeriod and gstin must be set before the call.
        /// AppendON decides whether earlier unflagged rows are replaced or kept.
        /// </summary>
        public bool ImpGSTR1expaWithoutDP()
        {
            // Stays null until BeginTransaction, so the catch block rolls back only when a
            // transaction was actually started.
            MySqlTransaction tx = null;
            try
            {
                // Drops rows with an empty first column, the heading row whose first cell is
                // 'Export Type' and the 'Summary For EXPA' title row, so dt holds invoice lines
                // only, addressed by the column names F1, F2 and so on.
                da = new OleDbDataAdapter("select * from [expa$] Where ([F1] IS NOT NULL AND [F1] <> 'Export Type' AND [F1] <>'Summary For EXPA')", con);
                da.TableMappings.Add("expa$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                System.Data.DataTable dt = dbset.Tables[0];

                // The MySQL connection is opened only when it is closed and is not closed again
                // here, so it stays open for the caller and for later imports.
                if (cnGST.State == System.Data.ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                MySqlCommand cmd = new MySqlCommand();
                // ExecuteScalar returns the first column of the first row, so when several saved
                // headers exist for the client and period the lowest Gstr1Id is used; null means
                // none exists. GSTR1A headers are never picked.
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object gstr1id = cmd.ExecuteScalar();


                if (gstr1id == null)
                {
                    // A missing header is created with zero turnovers and blank version, hash and
                    // mode, and LAST_INSERT_ID returns its new key. This runs before the
                    // transaction starts, so a later rollback does not remove the header.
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
                    gstr1id = cmd.ExecuteScalar();
                }

                // The optional delete and every insert below run after this point, and the catch
                // block rolls them back together.
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // Without append, earlier rows of this return are removed except those whose
                    // ctlUploadFlag is 'U'. The flagged rows survive and then block re-import of
                    // the same invoice through the dt1 check below.
                    cmd = new MySqlCommand("Delete from formgstr1exportinvamedment  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", gstr1id);
                    cmd.ExecuteNonQuery();
                }


                string strslct = "Select * from formgstr1exportinvamedment  where Gstr1Id=@Gstr1Id";

                cmd = new MySqlCommand(strslct, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", gstr1id);

                // dt1 is a snapshot of what the table holds for this return after the delete. It
                // is read once and is not refreshed while rows are inserted.
                MySqlDataAdapter daAt1 = new MySqlDataAdapter(cmd);
                DataTable dt1 = new DataTable("formgstr1exportinvamedment");
                daAt1.Fill(dt1);
                // Distinct values of F1 to F9 give one row per invoice: type, original number and
                // date, number, date, value, port code, shipping bill number and date. The rate
                // and amount columns are left out, so lines of one invoice at different rates fall
                // into one group.
                DataTable dt2 = dt.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6","F7","F8","F9");
                dt.DefaultView.Sort = "F10 Asc";
                double Cessvalue1expA = 0.0;
                foreach (DataRow dr1 in dt2.Rows)
                {
                    // null, not "": a first row with a blank rate is then imported too, at rate 0.
                    dblRate = null;
                    // Totals are reset at the start of each invoice group so nothing carries over
                    // from the previous invoice.
                    Cessvalue1expA = 0.00;
                    dblTaxableVal = 0.00;
                    DataRow[] ro;
                    // The filter is built from the group's cell text. Isnull turns an empty cell
                    // into '' so that blanks in the wrapped columns still match the '' that a null
                    // value gives when it is concatenated into the string.
                    string drr = "Isnull(F1,'')= '" + dr1[0] + "' AND Isnull(F2,'')= '" + dr1[1] + "' AND F3= '" + dr1[2] + "' AND Isnull(F4,'')= '" + dr1[3] + "' AND F5= '" + dr1[4] + "' AND F6= '" + dr1[5] + "' AND Isnull(F7,'')= '" + dr1[6] + "' AND IsNull(F8,'')= '" + dr1[7] + "' AND Isnull(F9,'') = '" + dr1[8] + "'";
                    // Sorting by F10 puts lines with the same rate next to each other, which the
                    // rate check below needs in order to insert each rate only once.
                    ro = dt.Select(drr, "F10 Asc");
                    // dt8 copies the group with F10 to F12 typed as double, so Compute sums
                    // numbers and compares F10 numerically. ImportRow converts each imported cell
                    // to these types.
                    DataTable dt8 = dt.Clone();
                    dt8.Columns["F10"].DataType = typeof(double);
                    dt8.Columns["F11"].DataType = typeof(double);
                    dt8.Columns["F12"].DataType = typeof(double);
                    foreach (DataRow drr2 in ro)
                    {
                        dt8.ImportRow(drr2);
                    }
                    foreach (DataRow dr2 in ro)
                    {
                        // dblRate holds the rate text of the last line handled in this group.
                        // Lines at rates 5, 5 and 12 give one insert at 5 covering both 5 lines, a
                        // skip for the second 5, and one insert at 12.
                        if (dblRate != dr2[9].ToString())
                            {
                                string strSel1 = "ExportType='" + dr2[0] + "' and InvoiceNo= '" + dr2[3] + "'";
                                // An invoice whose ExportType and InvoiceNo already appear in dt1
                                // is skipped at every rate. Because the inserts do not update dt1,
                                // a newly imported invoice still gets one row for each of its
                                // rates.
                                if (dt1.Select(strSel1).Length == 0)
                                {
                                    dblRate = dr2[9].ToString();
                                    Cessvalue1expA = 0.00;
                                    dblTaxableVal = 0.00;
                                    // The total stays 0 only when no row at this rate has a
                                    // taxable value.
                                    if (!Convert.IsDBNull(dt8.Compute("Sum(F11)", dr2[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr2[9] + "")))
                                    {
                                        dblTaxableVal = (Double)dt8.Compute("Sum(F11)", dr2[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr2[9] + "");
                                    }
                                    // Cess is summed with the same rate filter as the taxable
                                    // value, and a rate whose cess cells are all empty stores 0.
                                    if (!Convert.IsDBNull(dt8.Compute("Sum(F12)", dr2[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr2[9] + "")))
                                    {
                                        Cessvalue1expA = (Double)dt8.Compute("Sum(F12)", dr2[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr2[9] + "");
                                    }

                                    // Writes one row per invoice and rate. The invoice fields come
                                    // from the current line and the amounts are the group totals
                                    // computed above.
                                    cmd = new MySqlCommand("Insert Into formgstr1exportinvamedment (Gstr1Id,ExportType,OriginalInvoiceNo,OriginalInvoiceDate,InvoiceNo,InvoiceDate,InvoiceValue,ShippingBillNo,ShippingBillDate,ShippingBillPortCode,Rate,TaxableValue,IGSTAmt,InvCessAmt) values (@Gstr1Id,@ExportType,@OriginalInvoiceNo,@OriginalInvoiceDate,@InvoiceNo,@InvoiceDate,@InvoiceValue,@ShippingBillNo,@ShippingBillDate,@ShippingBillPortCode,@Rate,@TaxableValue,@IGSTAmt,@InvCessAmt)", cnGST);
                                    cmd.Parameters.AddWithValue("@Gstr1Id", gstr1id);
                                    cmd.Parameters.AddWithValue("@ExportType", dr2[0].ToString().Trim());
                                    cmd.Parameters.AddWithValue("@OriginalInvoiceNo", dr2[1].ToString().Trim());
                                    // Dates are read three ways. Text containing '/' or '-' is
                                    // parsed by Convert.ToDateTime under the current culture. An
                                    // empty cell is passed on as it stands. Anything else is taken
                                    // as an Excel serial number for DateTime.FromOADate, and text
                                    // that is none of these throws and fails the whole import.
                                    if (dr2[2].ToString().Contains("/") || dr2[2].ToString().Contains("-"))
                                    {
                                        cmd.Parameters.AddWithValue("@OriginalInvoiceDate", Convert.ToDateTime(dr2[2]));
                                    }
                                    else if ((String.IsNullOrEmpty(dr2[2].ToString())))
                                    {
                                        cmd.Parameters.AddWithValue("@OriginalInvoiceDate", (dr2[2]));
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@OriginalInvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr2[2].ToString())));
                                    }
                                    cmd.Parameters.AddWithValue("@InvoiceNo", dr2[3].ToString().Trim());
                                    // The invoice date follows the same three-way rule as the
                                    // original invoice date.
                                    if (dr2[4].ToString().Contains("/") || dr2[4].ToString().Contains("-"))
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr2[4]));
                                    }
                                    else if ((String.IsNullOrEmpty(dr2[4].ToString())))
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceDate", (dr2[4]));
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr2[4].ToString())));
                                    }
                                    // A blank invoice value is stored as 0. Otherwise the cell is
                                    // converted to a double, and text that is not a number throws.
                                    cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(String.IsNullOrEmpty(dr2[5].ToString()) ? 0 : (dr2[5])));
                                    cmd.Parameters.AddWithValue("@ShippingBillNo", dr2[7].ToString().Trim());
                                    // The shipping bill date in F9 follows the same three-way date
                                    // rule.
                                    if (dr2[8].ToString().Contains("/") || dr2[8].ToString().Contains("-"))
                                    {
                                        cmd.Parameters.AddWithValue("@ShippingBillDate", Convert.ToDateTime(dr2[8]));
                                    }
                                    else if ((String.IsNullOrEmpty(dr2[8].ToString())))
                                    {
                                        cmd.Parameters.AddWithValue("@ShippingBillDate", (dr2[8]));
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@ShippingBillDate", DateTime.FromOADate(Convert.ToDouble(dr2[8].ToString())));
                                    }
                                    // The port code comes from F7 and is passed without trimming,
                                    // unlike the number fields.
                                    cmd.Parameters.AddWithValue("@ShippingBillPortCode", dr2[6]);
                                    // WOPAY rows are stored at rate 0, so IGST becomes 0. dblRate
                                    // is set back to the sheet rate after the insert, so the next
                                    // row is compared with the sheet rate.
                                    if ((dr2[9].ToString() != "") && (dr2[0].ToString().ToUpper() != "WOPAY"))
                                    {
                                        dblRate = dr2[9].ToString();
                                    }
                                    else
                                    {
                                        dblRate = "0";
                                    }
                                    cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                    cmd.Parameters.AddWithValue("@Rate", dblRate);
                                    // IGST is the rate times the taxable value over 100, so rate
                                    // 12 on a taxable total of 150 gives 18. With the rate forced
                                    // to 0 above, it is 0.
                                    cmd.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal) / 100);
                               
                                    cmd.Parameters.AddWithValue("@InvCessAmt", (Cessvalue1expA));
                                    // If a later row fails, rows already inserted are rolled back
                                    // with the delete.
                                    cmd.ExecuteNonQuery();
                                    dblRate = dr2[9].ToString();
                                }
                            }
                    }
                }

                // Committing only after every group has been handled makes the import
                // all-or-nothing for the rows of this return.
                tx.Commit();
                return true;

            }
            catch (Exception err)
            {
                // A failing rollback is swallowed so the original error is still logged. The
                // "EXPA," entry in strError tells the caller which sheet failed.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(err, prgBar);
                strError = strError + "EXPA" + ",";
                return false;
            }
        }

        /// <summary>
        /// Imports the layout with no cess column: F10 is the rate and F11 the taxable value, and
        /// InvCessAmt is not written. Preconditions, the return value and the header, delete,
        /// snapshot and transaction steps are the same as in ImpGSTR1expaWithoutDP.
        /// </summary>
        public bool ImpGSTR1expaOld()
        {
            MySqlTransaction tx = null;
            try
            {
                da = new OleDbDataAdapter("select * from [expa$] Where ([F1] IS NOT NULL AND [F1] <> 'Export Type' AND [F1] <>'Summary For EXPA')", con);
                da.TableMappings.Add("expa$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                System.Data.DataTable dt = dbset.Tables[0];

                if (cnGST.State == System.Data.ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                MySqlCommand cmd = new MySqlCommand();
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object gstr1id = cmd.ExecuteScalar();


                if (gstr1id == null)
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
                    gstr1id = cmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    cmd = new MySqlCommand("Delete from formgstr1exportinvamedment  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", gstr1id);
                    cmd.ExecuteNonQuery();
                }

                string strslct = "Select * from formgstr1exportinvamedment  where Gstr1Id=@Gstr1Id";

                cmd = new MySqlCommand(strslct, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", gstr1id);

                MySqlDataAdapter daAt1 = new MySqlDataAdapter(cmd);
                DataTable dt1 = new DataTable("formgstr1exportinvamedment");
                daAt1.Fill(dt1);
                DataTable dt2 = dt.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F8", "F9");
                dt.DefaultView.Sort = "F10 Asc";
                foreach (DataRow dr1 in dt2.Rows)
                {
                    // Reset per invoice group so the first line of every group passes the rate
                    // check below.
                    dblRate = null;
                    dblTaxableVal = 0.00;
                    DataRow[] ro;
                    string drr = "F1= '" + dr1[0] + "' AND F2= '" + dr1[1] + "' AND F3= '" + dr1[2] + "' AND F4= '" + dr1[3] + "' AND F5= '" + dr1[4] + "' AND F6= '" + dr1[5] + "' AND Isnull(F7,'')= '" + dr1[6] + "' AND IsNull(F8,'')= '" + dr1[7] + "' AND Isnull(F9,'') = '" + dr1[8] + "'";
                    ro = dt.Select(drr, "F10 Asc");
                    // Only F10 and F11 are retyped, because this layout has no cess column to sum.
                    DataTable dt8 = dt.Clone();
                    dt8.Columns["F10"].DataType = typeof(double);
                    dt8.Columns["F11"].DataType = typeof(double);
                    foreach (DataRow drr2 in ro)
                    {
                        dt8.ImportRow(drr2);
                    }
                    foreach (DataRow dr2 in ro)
                    {
                        // Lines come sorted by rate, so this check lets only the first line of
                        // each rate through to the insert.
                        if (dblRate != dr2[9].ToString())
                        {
                            string strSel1 = "ExportType='" + dr2[0] + "' and InvoiceNo= '" + dr2[3] + "'";
                            // Invoices already present in dt1 under the same ExportType and
                            // InvoiceNo are skipped. dt1 is not refreshed, so further rates of an
                            // invoice inserted in this run still go in.
                            if (dt1.Select(strSel1).Length == 0)
                            {
                                dblRate = dr2[9].ToString();
                                dblTaxableVal = 0.00;
                                // Every row at this rate is summed, for example 100 and 50 at rate
                                // 12 give 150. The total stays 0 only when none has a value.
                                if (!Convert.IsDBNull(dt8.Compute("Sum(F11)", dr2[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr2[9] + "")))
                                {
                                    dblTaxableVal = (Double)dt8.Compute("Sum(F11)", dr2[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr2[9] + "");
                                }
                                if (!Convert.IsDBNull(dt8.Compute("Sum(F11)", dr2[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr2[9] + "")))
                                {
                                    dblTaxableVal = (Double)dt8.Compute("Sum(F11)", dr2[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr2[9] + "");
                                }

                                // This is the same insert as in the cess layout, without the
                                // InvCessAmt column.
                                cmd = new MySqlCommand("Insert Into formgstr1exportinvamedment (Gstr1Id,ExportType,OriginalInvoiceNo,OriginalInvoiceDate,InvoiceNo,InvoiceDate,InvoiceValue,ShippingBillNo,ShippingBillDate,ShippingBillPortCode,Rate,TaxableValue,IGSTAmt) values (@Gstr1Id,@ExportType,@OriginalInvoiceNo,@OriginalInvoiceDate,@InvoiceNo,@InvoiceDate,@InvoiceValue,@ShippingBillNo,@ShippingBillDate,@ShippingBillPortCode,@Rate,@TaxableValue,@IGSTAmt)", cnGST);
                                cmd.Parameters.AddWithValue("@Gstr1Id", gstr1id);
                                cmd.Parameters.AddWithValue("@ExportType", dr2[0].ToString().Trim());
                                cmd.Parameters.AddWithValue("@OriginalInvoiceNo", dr2[1].ToString().Trim());
                                if (dr2[2].ToString().Contains("/") || dr2[2].ToString().Contains("-"))
                                {
                                    cmd.Parameters.AddWithValue("@OriginalInvoiceDate", Convert.ToDateTime(dr2[2]));
                                }
                                else if ((String.IsNullOrEmpty(dr2[2].ToString())))
                                {
                                    cmd.Parameters.AddWithValue("@OriginalInvoiceDate", (dr2[2]));
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@OriginalInvoiceDate",DateTime.FromOADate(Convert.ToDouble(dr2[2].ToString())));
                                }
                                cmd.Parameters.AddWithValue("@InvoiceNo", dr2[3].ToString().Trim());
                                if (dr2[4].ToString().Contains("/") || dr2[4].ToString().Contains("-"))
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr2[4]));
                                }
                                else if ((String.IsNullOrEmpty(dr2[4].ToString())))
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceDate", (dr2[4]));
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceDate",DateTime.FromOADate(Convert.ToDouble(dr2[4].ToString())));
                                }
                                cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(String.IsNullOrEmpty(dr2[5].ToString()) ? 0 : (dr2[5])));
                                cmd.Parameters.AddWithValue("@ShippingBillNo", dr2[7].ToString().Trim());
                                if (dr2[8].ToString().Contains("/") || dr2[8].ToString().Contains("-"))
                                {
                                    cmd.Parameters.AddWithValue("@ShippingBillDate", Convert.ToDateTime(dr2[8]));
                                }
                                else if ((String.IsNullOrEmpty(dr2[8].ToString())))
                                {
                                    cmd.Parameters.AddWithValue("@ShippingBillDate", (dr2[8]));
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@ShippingBillDate",DateTime.FromOADate(Convert.ToDouble(dr2[8].ToString())));
                                    
                                }
                                cmd.Parameters.AddWithValue("@ShippingBillPortCode", dr2[6]);
                                // WOPAY lines and lines with a blank rate are stored at rate 0,
                                // which makes the IGST below 0.
                                if ((dr2[9].ToString() != "") && (dr2[0].ToString().ToUpper() != "WOPAY"))
                                {
                                    dblRate = dr2[9].ToString();
                                }
                                else
                                {
                                    dblRate = "0";
                                }
                                cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                cmd.Parameters.AddWithValue("@Rate", dblRate);
                                // For example, rate 5 on a taxable total of 2000 gives 100 IGST.
                                cmd.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal) / 100);
                                cmd.ExecuteNonQuery();
                                // Restoring the sheet rate lets the check at the top of the loop
                                // skip the remaining lines of this rate, including those stored as
                                // 0.
                                dblRate = dr2[9].ToString();
                            }
                        }
                    }
                }

                // Commits the delete and all inserts together. A failure before this point sends
                // control to the rollback in the catch block.
                tx.Commit();
                return true;

            }
            catch (Exception err)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(err, prgBar);
                strError = strError + "EXPA" + ",";
                return false;
            }
        }
        /// <summary>
        /// Imports the layout with a differential percent: F10 holds the percent, F11 the rate, F12
        /// the taxable value and F13 the cess, so each index is one column later than in the other
        /// variants. It also fills DifferentialPercent and scales IGST by the percent, and
        /// otherwise follows the steps of ImpGSTR1expaWithoutDP.
        /// </summary>
        public bool ImpGSTR1expaWithDP()
        {
            MySqlTransaction tx = null;
            try
            {
                da = new OleDbDataAdapter("select * from [expa$] Where ([F1] IS NOT NULL AND [F1] <> 'Export Type' AND [F1] <>'Summary For EXPA')", con);
                da.TableMappings.Add("expa$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                System.Data.DataTable dt = dbset.Tables[0];

                if (cnGST.State == System.Data.ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                MySqlCommand cmd = new MySqlCommand();
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object gstr1id = cmd.ExecuteScalar();


                if (gstr1id == null)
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
                    gstr1id = cmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    cmd = new MySqlCommand("Delete from formgstr1exportinvamedment  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", gstr1id);
                    cmd.ExecuteNonQuery();
                }


                string strslct = "Select * from formgstr1exportinvamedment  where Gstr1Id=@Gstr1Id";

                cmd = new MySqlCommand(strslct, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", gstr1id);

                MySqlDataAdapter daAt1 = new MySqlDataAdapter(cmd);
                DataTable dt1 = new DataTable("formgstr1exportinvamedment");
                daAt1.Fill(dt1);
                // Grouping still uses F1 to F9 only, so the percent in F10 is not part of an
                // invoice's identity, and lines that differ only in percent share a group.
                DataTable dt2 = dt.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F8", "F9");
                dt.DefaultView.Sort = "F11 Asc";
                double Cessvalue1expA = 0.0;
                foreach (DataRow dr1 in dt2.Rows)
                {
                    dblRate = null;
                    Cessvalue1expA = 0.00;
                    dblTaxableVal = 0.00;
                    DataRow[] ro;
                    string drr = "F1= '" + dr1[0] + "' AND F2= '" + dr1[1] + "' AND F3= '" + dr1[2] + "' AND F4= '" + dr1[3] + "' AND F5= '" + dr1[4] + "' AND F6= '" + dr1[5] + "' AND Isnull(F7,'')= '" + dr1[6] + "' AND IsNull(F8,'')= '" + dr1[7] + "' AND Isnull(F9,'') = '" + dr1[8] + "'";
                    // Lines are sorted by the rate in F11 so equal rates sit together for the rate
                    // check.
                    ro = dt.Select(drr, "F11 Asc");
                    DataTable dt8 = dt.Clone();
                    dt8.Columns["F11"].DataType = typeof(double);
                    dt8.Columns["F12"].DataType = typeof(double);
                    dt8.Columns["F13"].DataType = typeof(double);
                    foreach (DataRow drr2 in ro)
                    {
                        dt8.ImportRow(drr2);
                    }
                    foreach (DataRow dr2 in ro)
                    {
                        // The rate is taken from index 10 here, the eleventh column, because the
                        // percent occupies index 9.
                        if (dblRate != dr2[10].ToString())
                        {
                            string strSel1 = "ExportType='" + dr2[0] + "' and InvoiceNo= '" + dr2[3] + "'";
                            if (dt1.Select(strSel1).Length == 0)
                            {
                                dblRate = dr2[10].ToString();
                                Cessvalue1expA = 0.00;
                                dblTaxableVal = 0.00;
                                // Taxable and cess totals cover lines whose F11 equals this rate,
                                // or whose F11 is empty when the rate is blank.
                                if (!Convert.IsDBNull(dt8.Compute("Sum(F12)", dr2[10].ToString() == "" ? "F11 IS NULL" : "F11=" + dr2[10] + "")))
                                {
                                    dblTaxableVal = (Double)dt8.Compute("Sum(F12)", dr2[10].ToString() == "" ? "F11 IS NULL" : "F11=" + dr2[10] + "");
                                }
                                if (!Convert.IsDBNull(dt8.Compute("Sum(F13)", dr2[10].ToString() == "" ? "F11 IS NULL" : "F11=" + dr2[10] + "")))
                                {
                                    Cessvalue1expA = (Double)dt8.Compute("Sum(F13)", dr2[10].ToString() == "" ? "F11 IS NULL" : "F11=" + dr2[10] + "");
                                }

                                cmd = new MySqlCommand("Insert Into formgstr1exportinvamedment (Gstr1Id,ExportType,OriginalInvoiceNo,OriginalInvoiceDate,InvoiceNo,InvoiceDate,InvoiceValue,ShippingBillNo,ShippingBillDate,ShippingBillPortCode,Rate,TaxableValue,IGSTAmt,InvCessAmt,DifferentialPercent) values (@Gstr1Id,@ExportType,@OriginalInvoiceNo,@OriginalInvoiceDate,@InvoiceNo,@InvoiceDate,@InvoiceValue,@ShippingBillNo,@ShippingBillDate,@ShippingBillPortCode,@Rate,@TaxableValue,@IGSTAmt,@InvCessAmt,@DifferentialPercent)", cnGST);
                                cmd.Parameters.AddWithValue("@Gstr1Id", gstr1id);
                                cmd.Parameters.AddWithValue("@ExportType", dr2[0].ToString().Trim());
                                cmd.Parameters.AddWithValue("@OriginalInvoiceNo", dr2[1].ToString().Trim());
                                if (dr2[2].ToString().Contains("/") || dr2[2].ToString().Contains("-"))
                                {
                                    cmd.Parameters.AddWithValue("@OriginalInvoiceDate", Convert.ToDateTime(dr2[2]));
                                }
                                else if ((String.IsNullOrEmpty(dr2[2].ToString())))
                                {
                                    cmd.Parameters.AddWithValue("@OriginalInvoiceDate", (dr2[2]));
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@OriginalInvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr2[2].ToString())));
                                }
                                cmd.Parameters.AddWithValue("@InvoiceNo", dr2[3].ToString().Trim());
                                if (dr2[4].ToString().Contains("/") || dr2[4].ToString().Contains("-"))
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr2[4]));
                                }
                                else if ((String.IsNullOrEmpty(dr2[4].ToString())))
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceDate", (dr2[4]));
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr2[4].ToString())));
                                }
                                cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(String.IsNullOrEmpty(dr2[5].ToString()) ? 0 : (dr2[5])));
                                cmd.Parameters.AddWithValue("@ShippingBillNo", dr2[7].ToString().Trim());
                                if (dr2[8].ToString().Contains("/") || dr2[8].ToString().Contains("-"))
                                {
                                    cmd.Parameters.AddWithValue("@ShippingBillDate", Convert.ToDateTime(dr2[8]));
                                }
                                else if ((String.IsNullOrEmpty(dr2[8].ToString())))
                                {
                                    cmd.Parameters.AddWithValue("@ShippingBillDate", (dr2[8]));
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@ShippingBillDate", DateTime.FromOADate(Convert.ToDouble(dr2[8].ToString())));
                                }
                                cmd.Parameters.AddWithValue("@ShippingBillPortCode", dr2[6]);
                                if ((dr2[10].ToString() != "") && (dr2[0].ToString().ToUpper() != "WOPAY"))
                                {
                                    dblRate = dr2[10].ToString();
                                }
                                else
                                {
                                    dblRate = "0";
                                }
                                cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                cmd.Parameters.AddWithValue("@Rate", dblRate);
                                // The percent comes from the first line of this rate after
                                // sorting. Other lines of the same rate add their amounts, but
                                // their own percent is not used.
                                double dblApplicablePct = (dr2[9].ToString() == "" || dr2[9].ToString() == " " || dr2[9].ToString() == "0") ? 1 : Convert.ToDouble(dr2[9]);
                                // For example, rate 18 on 300 gives 54 IGST. A differential
                                // percent reduces it: 0.65 gives 35.1 (blank, " " or "0" = 1).
                                cmd.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal) / 100 * dblApplicablePct);

                                cmd.Parameters.AddWithValue("@InvCessAmt", (Cessvalue1expA));
                                // DifferentialPercent is stored as null when the cell is blank, a
                                // single space or 0, matching the factor of 1 used for IGST. Any
                                // other value is converted to a double, and a non-number throws.
                                if ((dr2[9].ToString() == "") || (dr2[9].ToString() == " ")|| (dr2[9].ToString() == "0"))
                                {
                                    cmd.Parameters.AddWithValue("@DifferentialPercent", null);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(String.IsNullOrEmpty(dr2[9].ToString()) ? 0 : (dr2[9])));
                                }


                                cmd.ExecuteNonQuery();
                                // Restores the sheet rate so later lines of the same rate,
                                // including WOPAY or blank-rate lines stored as 0, are skipped.
                                dblRate = dr2[10].ToString();
                            }
                        }
                    }
                }

                tx.Commit();
                return true;

            }
            catch (Exception err)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(err, prgBar);
                strError = strError + "EXPA" + ",";
                return false;
            }
        }
        #endregion

        #region Advance With/Without
        /// <summary>
        /// Chooses the advance import for the at worksheet. It reads the sheet once and runs
        /// ImpGSTR1atWithDP when any row has 'Applicable % of Tax Rate' in F2, and ImpGSTR1atold
        /// otherwise.
        /// </summary>
        public bool ImpGSTR1at()
        {
            // Only rows with a non-empty first column are read, and the test below needs nothing
            // more than that.
            da = new OleDbDataAdapter("select * from [at$] Where [F1] IS NOT NULL", con);
            da.TableMappings.Add("at$", "TestTable");
            dbset = new DataSet();
            da.Fill(dbset);
            // The filter matches F2 exactly, so the heading text must appear exactly as written
            // for the first routine to be chosen.
            if (dbset.Tables[0].Select("F2 = 'Applicable % of Tax Rate'").Length > 0)
            {
                ImpGSTR1atWithDP();
            }
            else
            {
                ImpGSTR1atold();
            }

            // Returns true once the check has run, whatever the chosen routine does. An exception
            // while reading the sheet is not caught here and reaches the caller.
            return true;
        }
        #endregion



    }
}
