/*
 * Imports B2B invoice rows from the b2b sheet of a workbook, read through the OleDb connection
 * con, into the MySQL table formgstr1b2binv. The rows go under a FormGstr1 header row for the
 * client's filing period, and that header is created when none exists. Both import routines follow
 * the same steps: find or create the header, optionally clear rows not flagged as uploaded, group
 * sheet rows by invoice identity, then insert one line per distinct tax rate with summed taxable
 * value and cess and the IGST, CGST or SGST computed from them. The WithDP routine reads a sheet
 * with one more column, an applicable percentage that scales the tax. A third method picks a b2ba
 * routine from a header text in that sheet. TPClientID, gstin and filingPeriod must be set and
 * cnGST assigned before a call; dblRate and dblTaxableVal are overwritten as working state.
 */
using PrideTor;
using GenerateUDIN;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Notifications.Wpf;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Policy;
using System.Security.Principal;
using System.Windows;
using EvviTo;
using EvviTo.Controls;
using EvviTo.Controls.Common;
using EvviTo.Controls.GSTR;
using EvviTo.Core;
using System.ComponentModel;
using System.Runtime.Serialization.Json;

namespace EvviTo
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Data;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Windows;
    using MySql.Data.MySqlClient;
    using EvviTo.Controls;
    using System.Windows.Controls;
    using Syncfusion.Windows.Controls;
    using Application = System.Windows.Application;
    using System.Linq;

    public partial class ImpExTempViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// Source of the sheet data for every OleDbDataAdapter here; Fill opens and closes it
        /// itself when it is closed.
        /// </summary>
        OleDbConnection con;

        /// <summary>
        /// Client key used unquoted in the header lookup and as a parameter when a header is
        /// created.
        /// </summary>
        public int TPClientID;
        /// <summary>
        /// Supplier GSTIN; its first two characters are compared with the place-of-supply code, so
        /// it needs at least two characters or Substring throws and the import fails.
        /// </summary>
        public string gstin;
        public string strError;
        /// <summary>
        /// Holds a rate as text, not a number: it is the rate of the last line inserted for the
        /// current group and is reset to "" when each group starts.
        /// </summary>
        public string dblRate;
        /// <summary>
        /// Taxable value summed over all rows of the current rate in the current group; it feeds
        /// the tax amounts.
        /// </summary>
        public double dblTaxableVal;
        /// <summary>
        /// Target connection; it is null until assigned elsewhere, and with no assignment the State
        /// check throws and the import returns false through its catch.
        /// </summary>
        MySqlConnection cnGST = null;
        /// <summary>
        /// Imports the plain b2b layout, with F10 as rate, F11 as taxable value and F12 as cess,
        /// and returns true once the transaction commits.
        /// </summary>
        public bool ImpGSTR1Ab2bNew()
        {
            MySqlTransaction tx = null;
            try
            {
                // Drops rows whose F1 is the column title and rows with no F4; ordering by F3
                // keeps the rows of one invoice number together.
                da = new OleDbDataAdapter("select * from [b2b$] WHERE ([F1] IS NOT NULL AND [F1] <> 'GSTIN/UIN of Recipient') and [F4] IS NOT NULL  order by [F3]", con);
                da.TableMappings.Add("b2b$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                System.Data.DataTable dtExceldt = dbset.Tables[0];
                // The connection may be left open from an earlier call, so it is opened only when
                // closed.
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmd = new MySqlCommand();
                int rowCount = 0;
                // ExecuteScalar gives null when no saved GSTR1A header exists for this client and
                // period; when several exist, the ordering picks the lowest Gstr1Id.
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=" + TPClientID + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object Gstr1Id = cmd.ExecuteScalar();
                if (Gstr1Id == null)
                {
                    // The new header gets zero turnover and blank version fields, and
                    // LAST_INSERT_ID in the same command returns its id as the scalar.
                    cmd = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) " +
                        "Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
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
                    Gstr1Id = cmd.ExecuteScalar();
                }
                // The header is written before the transaction begins, so a header created above
                // stays in place even when the rest is rolled back.
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // Rows flagged 'U' survive the replace; the IS NULL arm is needed because NULL
                    // <> 'U' is not true in SQL, so unflagged rows would otherwise be kept.
                    cmd = new MySqlCommand("Delete from formgstr1b2binv  where Gstr1Id=" + Gstr1Id + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.ExecuteNonQuery();
                }
                string sSQL;
                sSQL = "Select * from formgstr1b2binv  where Gstr1Id=" + Gstr1Id + "" ?? "";
                cmd = new MySqlCommand(sSQL, cnGST);
                MySqlDataAdapter myDA = new MySqlDataAdapter(sSQL, cnGST);
                DataTable InvoiceList = new System.Data.DataTable("formgstr1b2binv");
                // InvoiceList is filled once, before any insert, so it holds only the rows kept by
                // the delete, or every earlier row when AppendON is true; lines inserted during
                // this run are not added to it.
                myDA.Fill(InvoiceList);
                // One distinct row per combination of F1 and F3 to F9 forms a group; F2 and the
                // rate, taxable and cess columns are left out, so lines that differ only in those
                // fall into the same group.
                DataTable dtuniqueRec = dtExceldt.DefaultView.ToTable(true, "F1", "F3", "F4", "F5", "F6", "F7", "F8", "F9");
                dtExceldt.DefaultView.Sort = "F10 Asc";
                double DblInvCessAmt = 0;
                string REccess = "";
                foreach (System.Data.DataRow dr in dtuniqueRec.Rows)
                {
                    dblRate = "";
                    DblInvCessAmt = 0;
                    dblTaxableVal = 0;
                    if (REccess.ToString().Trim() != dr[1].ToString().Trim())
                    {
                        rowCount = 0;
                    }
                    REccess = dr[1].ToString().Trim();
                    System.Data.DataRow[] filterdetails; string str;
                    // Empty cells come back as DBNull, whose ToString is "", so the Isnull(...,'')
                    // arms let blank F5 to F9 match their group; a value containing an apostrophe
                    // breaks the expression, Select throws and the import fails.
                    str = "F1= '" + dr[0] + "' AND F3= '" + dr[1] + "' AND F4= '" + dr[2] + "' AND Isnull(F5,'')= '" + dr[3] + "' AND Isnull(F6,'')= '" + dr[4] + "' AND Isnull(F7,'')= '" + dr[5].ToString() + "' AND IsNull(F8,'')= '" + dr[6] + "' AND Isnull(F9,'') = '" + dr[7].ToString() + "'";
                    // Sorting by F10 puts equal rates next to each other, which the rate-change
                    // check below depends on to emit one line per rate.
                    filterdetails = dtExceldt.Select(str, "F10 Asc");
                    DataTable dt;
                    // The copy gets double-typed rate, taxable and cess columns so Compute can sum
                    // them and the F10= filter compares numbers rather than text.
                    dt = dtExceldt.Clone();
                    dt.Columns["F10"].DataType = typeof(double);
                    dt.Columns["F11"].DataType = typeof(double);
                    dt.Columns["F12"].DataType = typeof(double);
                    foreach (DataRow row in filterdetails)
                    {
                        dt.ImportRow(row);
                    }

                    foreach (DataRow row in filterdetails)
                    {
                        // A new line is started only when the rate text changes; because dblRate
                        // starts each group as "", rows whose rate cell is empty never produce a
                        // line.
                        if (dblRate != row[9].ToString())
                        {
                            // An invoice whose CTIN and number already exist in InvoiceList is
                            // skipped entirely, so kept uploaded rows and, in append mode, earlier
                            // imports are not duplicated.
                            if ((InvoiceList.Select("CTIN = '" + row[0].ToString() + "' AND InvoiceNum= '" + row[2].ToString() + "'")).Length == 0)
                            {
                                // rowCount is bumped before the header-text check below, so a line
                                // rejected there still uses up a line number.
                                rowCount = rowCount + 1;
                                dblRate = row[9].ToString();
                                DblInvCessAmt = 0;
                                dblTaxableVal = 0;
                                // Sums every row of the group with this rate, e.g. rows rated 5,
                                // 18, 18 with taxable 100, 200 and 50 give two lines: rate 5 with
                                // 100 and rate 18 with 250.
                                if (!Convert.IsDBNull(dt.Compute("Sum(F11)", "F10=" + row[9].ToString() + "")))
                                {
                                    dblTaxableVal = Convert.ToDouble(dt.Compute("Sum(F11)", "F10=" + row[9].ToString() + ""));
                                }

                                if (!Convert.IsDBNull(dt.Compute("Sum(F12)", "F10=" + row[9].ToString() + "")))
                                {
                                    // Cess is summed per rate in the same way; it stays 0 only
                                    // when no row of the rate has a cess value.
                                    DblInvCessAmt = Convert.ToDouble(dt.Compute("Sum(F12)", "F10=" + row[9].ToString() + ""));
                                }

                                cmd = new MySqlCommand("Insert Into formgstr1b2binv (Gstr1Id,CTIN,InvoiceNum,InvoiceDate,InvoiceValue,POS,ReverseCharge,EcomCTIN,InvoiceType,LineNo,Rate,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) " +
                                    "values (@Gstr1Id,@CTIN,@InvoiceNum,@InvoiceDate,@InvoiceValue,@POS,@ReverseCharge,@EcomCTIN,@InvoiceType,@LineNo,@Rate,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt);", cnGST);

                                // Header and summary rows that got past the query's filter, and
                                // rows with an empty F4, are skipped without an insert.
                                if (row[0].ToString() != "GSTIN/UIN of Recipient" && row[0].ToString() != "No. of Recipients" && row[0].ToString() != "Summary For B2B(4)" && row[3].ToString() != "")
                                {
                                    cmd.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                                    // CTIN is upper-cased, trimmed and cut to its first 15
                                    // characters, so a longer value is stored truncated.
                                    if (row[0].ToString().ToUpper().Trim().Length > 15)
                                    {
                                        cmd.Parameters.AddWithValue("@CTIN", row[0].ToString().ToUpper().Trim().Substring(0, 15));
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@CTIN", row[0].ToString().ToUpper().Trim());
                                    }
                                    cmd.Parameters.AddWithValue("@InvoiceNum", row[2].ToString().Trim());
                                    // Text with a slash or dash is parsed as a date under the
                                    // current culture; anything else is read as a serial day
                                    // number as Excel stores dates, e.g. "45000" goes through
                                    // FromOADate.
                                    if (row[3].ToString().Contains("/") || row[3].ToString().Contains("-"))
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(row[3]));
                                    }
                                    else if (string.IsNullOrEmpty(row[3].ToString()))
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceDate", null);
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(row[3].ToString())));
                                    }
                                    cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(row[4].ToString()) ? 0 : row[4]));
                                    string sTest;
                                    // Any Y in the upper-cased text counts as reverse charge, e.g.
                                    // "Yes" or "y" gives Y, while "No" or blank gives N.
                                    sTest = (row[6].ToString().ToUpper().Contains("Y") ? "Y" : "N");
                                    cmd.Parameters.AddWithValue("@ReverseCharge", sTest);
                                    // Both SEZ types keep CGST and SGST at 0 and only the
                                    // with-payment type carries IGST, whatever the place of
                                    // supply.
                                    if (row[7].ToString() == "SEZ supplies with payment" || row[7].ToString() == "SEZ supplies without payment")
                                    {
                                        // A place of supply of exactly "28" is stored as "37".
                                        if (row[5].ToString() == "28")
                                        {
                                            cmd.Parameters.AddWithValue("@POS", "37");
                                        }
                                        else if (row[5].ToString() != "" && row[5].ToString() != null)
                                        {
                                            // The code is padded to two characters and cut to two,
                                            // e.g. "7" becomes "07" and "33xyz" becomes "33".
                                            cmd.Parameters.AddWithValue("@POS", row[5].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                        }
                                        else
                                        {
                                            // With no place of supply, the first two characters of
                                            // the recipient's GSTIN cell stand in as the code.
                                            cmd.Parameters.AddWithValue("@POS", row[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                        }
                                        if (row[7].ToString() == "SEZ supplies with payment")
                                        {
                                            // IGST is rate times taxable value over 100, e.g. rate
                                            // 18 on 1000 gives 180.
                                            cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                        }
                                        else
                                        {
                                            cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                        }
                                        cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    }
                                    else if (row[5].ToString() != "")
                                    {
                                        cmd.Parameters.AddWithValue("@POS", row[5].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                        // When the supplier's GSTIN prefix equals the padded code,
                                        // the tax is split in half into CGST and SGST, e.g. rate
                                        // 18 on 1000 gives 90 and 90; otherwise the full 180 goes
                                        // to IGST.
                                        if (gstin.ToString().Substring(0, 2).Trim() == row[5].ToString().Trim().PadLeft(2, '0').Substring(0, 2).Trim())
                                        {
                                            cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                            cmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                            cmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                        }
                                        else
                                        {
                                            cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                            cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                            cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                        }
                                    }
                                    else
                                    {
                                        // This branch takes the code from the recipient's GSTIN
                                        // without padding, and a cell shorter than two characters
                                        // makes Substring throw, which ends the import through the
                                        // catch block.
                                        cmd.Parameters.AddWithValue("@POS", row[0].ToString().Trim().Substring(0, 2).Trim());
                                        if (row[0].ToString().Substring(0, 2).Trim() == gstin.ToString().Substring(0, 2).Trim())
                                        {
                                            cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                            cmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                            cmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                        }
                                        else
                                        {
                                            cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                            cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                            cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                        }
                                    }
                                    cmd.Parameters.AddWithValue("@EcomCTIN", row[8].ToString().Trim());
                                    // Sheet type texts map to stored codes by exact match, so any
                                    // other spelling or spacing stores an empty InvoiceType.
                                    if (row[7].ToString() == "Regular" || row[7].ToString() == "Regular B2B")
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceType", "R");
                                    }
                                    else if (row[7].ToString() == "SEZ supplies with payment")
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceType", "SEWP");
                                    }
                                    else if (row[7].ToString() == "SEZ supplies without payment")
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceType", "SEWOP");
                                    }
                                    else if (row[7].ToString() == "Deemed Exp")
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceType", "DE");
                                    }
                                    else if (row[7].ToString() == "Sale from Bonded WH")
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceType", "CWB");
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceType", "");
                                    }
                                    // Rate is stored as the sheet's text, while the taxable value
                                    // and cess are the per-rate sums worked out above.
                                    cmd.Parameters.AddWithValue("@LineNo", rowCount);
                                    cmd.Parameters.AddWithValue("@Rate", dblRate);
                                    cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                    cmd.Parameters.AddWithValue("@InvCessAmt", DblInvCessAmt);
                                    cmd.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                }
                // Reached only when every group was processed without an exception; the delete and
                // all inserts then take effect together.
                tx.Commit();
                return true;
            }
            catch (Exception e)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // Any failure stops the whole import and returns false. The delete and the inserts
                // share one transaction, which is rolled back. strError carries the section name
                // for the caller.
                Logger.DBError(e, prgBar);
                strError = "B2B,";
                return false;
            }
        }

        /// <summary>
        /// Imports the layout with an applicable-percentage column in F8, which shifts the invoice
        /// type to F9, the e-commerce GSTIN to F10, the rate to F11, the taxable value to F12 and
        /// the cess to F13.
        /// </summary>
        public bool ImpGSTR1Ab2bWithDP()
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable dtExceldt = new DataTable();
                da = new OleDbDataAdapter("select * from [b2b$] WHERE ([F1] IS NOT NULL AND [F1] <> 'GSTIN/UIN of Recipient') and [F4] IS NOT NULL  order by [F3]", con);
                da.TableMappings.Add("b2b$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                dtExceldt = dbset.Tables[0];
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmd = new MySqlCommand();
                int rowCount = 0;
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=" + TPClientID + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object Gstr1Id = cmd.ExecuteScalar();
                if (Gstr1Id == null)
                {
                    cmd = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) " +
                        "Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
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
                    Gstr1Id = cmd.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    cmd = new MySqlCommand("Delete from formgstr1b2binv  where Gstr1Id=" + Gstr1Id + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.ExecuteNonQuery();
                }
                string sSQL;
                sSQL = "Select * from formgstr1b2binv  where Gstr1Id=" + Gstr1Id + "" ?? "";
                cmd = new MySqlCommand(sSQL, cnGST);
                MySqlDataAdapter myDA = new MySqlDataAdapter(sSQL, cnGST);
                DataTable InvoiceList = new System.Data.DataTable("formgstr1b2binv");
                myDA.Fill(InvoiceList);
                // The grouping keys skip F8, so rows that differ only in applicable percentage
                // share a group and take the percentage of the first row that starts each rate
                // line.
                DataTable dtuniqueRec = dtExceldt.DefaultView.ToTable(true, "F1", "F3", "F4", "F5", "F6", "F7", "F9", "F10");
                dtExceldt.DefaultView.Sort = "F11 Asc";
                double DblInvCessAmt = 0;
                string REccess = "";
                foreach (System.Data.DataRow dr in dtuniqueRec.Rows)
                {
                    dblRate = "";
                    DblInvCessAmt = 0;
                    dblTaxableVal = 0;
                    if (REccess.ToString().Trim() != dr[1].ToString().Trim())
                    {
                        rowCount = 0;
                    }
                    REccess = dr[1].ToString().Trim();
                    List<System.Data.DataRow> filterdetails;
                    string str;
                    str = "F1= '" + dr[0] + "' AND F3= '" + dr[1] + "' AND F4= '" + dr[2] + "' AND Isnull(F5,'')= '" + dr[3] + "' AND Isnull(F6,'')= '" + dr[4] + "' AND Isnull(F7,'')= '" + dr[5].ToString() + "' AND IsNull(F9,'')= '" + dr[6] + "' AND Isnull(F10,'') = '" + dr[7].ToString() + "'";
                    // No sort is applied here; the ordering by rate is done on the typed copy
                    // below.
                    filterdetails = dtExceldt.Select(str).ToList();
                    DataTable dt;
                    dt = dtExceldt.Clone();
                    dt.Columns["F11"].DataType = typeof(double);
                    dt.Columns["F12"].DataType = typeof(double);
                    dt.Columns["F13"].DataType = typeof(double);

                    DataTable saveImport;
                    foreach (DataRow row in filterdetails)
                    {
                        dt.ImportRow(row);

                    }

                    // Sorting the double-typed F11 orders rates numerically, e.g. 5 before 18, so
                    // equal rates become adjacent for the rate-change check.
                    var dv = dt.DefaultView;
                    dv.Sort = "F11 Asc";
                    saveImport = dv.ToTable();
                    foreach (DataRow row in saveImport.Rows)
                    {
                        // The same one-line-per-rate rule as the plain import, read from row[10],
                        // with sums computed over the sorted copy.
                        if (dblRate != row[10].ToString())
                        {
                            if ((InvoiceList.Select("CTIN = '" + row[0].ToString() + "' AND InvoiceNum= '" + row[2].ToString() + "'")).Length == 0)
                            {
                                rowCount = rowCount + 1;
                                dblRate = row[10].ToString();
                                dblTaxableVal = 0;
                                DblInvCessAmt = 0;
                                if (!Convert.IsDBNull(saveImport.Compute("Sum(F12)", "F11=" + row[10].ToString() + "")))
                                {
                                    dblTaxableVal = Convert.ToDouble(saveImport.Compute("Sum(F12)", "F11=" + row[10].ToString() + ""));
                                }

                                if (!Convert.IsDBNull(saveImport.Compute("Sum(F13)", "F11=" + row[10].ToString() + "")))
                                {
                                    DblInvCessAmt = Convert.ToDouble(saveImport.Compute("Sum(F13)", "F11=" + row[10].ToString() + ""));
                                }

                                cmd = new MySqlCommand("Insert Into formgstr1b2binv (Gstr1Id,CTIN,InvoiceNum,InvoiceDate,InvoiceValue,POS,ReverseCharge,EcomCTIN,InvoiceType,LineNo,Rate,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,DifferentialPercent) " +
                                    "values (@Gstr1Id,@CTIN,@InvoiceNum,@InvoiceDate,@InvoiceValue,@POS,@ReverseCharge,@EcomCTIN,@InvoiceType,@LineNo,@Rate,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@DifferentialPercent);", cnGST);

                                if (row[0].ToString() != "GSTIN/UIN of Recipient" && row[0].ToString() != "No. of Recipients" && row[0].ToString() != "Summary For B2B(4)" && row[3].ToString() != "")
                                {
                                    cmd.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                                    if (row[0].ToString().ToUpper().Trim().Length > 15)
                                    {
                                        cmd.Parameters.AddWithValue("@CTIN", row[0].ToString().ToUpper().Trim().Substring(0, 15));
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@CTIN", row[0].ToString().ToUpper().Trim());
                                    }
                                    cmd.Parameters.AddWithValue("@InvoiceNum", row[2].ToString().Trim());
                                    if (row[3].ToString().Contains("/") || row[3].ToString().Contains("-"))
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(row[3]));
                                    }
                                    else if (string.IsNullOrEmpty(row[3].ToString()))
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceDate", null);
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(row[3].ToString())));
                                    }
                                    cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(row[4].ToString()) ? 0 : row[4]));
                                    string formattedRev;
                                    formattedRev = (row[6].ToString().ToUpper().Contains("Y") ? "Y" : "N");
                                    cmd.Parameters.AddWithValue("@ReverseCharge", formattedRev);
                                    // A blank, single-space or "0" percentage means no scaling
                                    // (factor 1); any other value multiplies every tax amount as
                                    // it stands.
                                    double dblApplicablePct = (row[7].ToString() == "" || row[7].ToString() == " " || row[7].ToString() == "0") ? 1 : Convert.ToDouble(row[7]);
                                    if (row[8].ToString() == "SEZ supplies with payment" || row[8].ToString() == "SEZ supplies without payment")
                                    {
                                        if (row[5].ToString() == "28")
                                        {
                                            cmd.Parameters.AddWithValue("@POS", "37");
                                        }
                                        else if (row[5].ToString() != "" && row[5].ToString() != null)
                                        {
                                            cmd.Parameters.AddWithValue("@POS", row[5].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                        }
                                        else
                                        {
                                            cmd.Parameters.AddWithValue("@POS", row[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                        }
                                        if (row[8].ToString() == "SEZ supplies with payment")
                                        {
                                            // With a cell holding 0.65, rate 18 on taxable 1000
                                            // gives 180 times 0.65, which is 117 IGST.
                                            cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                        }
                                        else
                                        {
                                            cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                        }
                                        cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    }
                                    else if (row[5].ToString() != "")
                                    {
                                        cmd.Parameters.AddWithValue("@POS", row[5].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                        if (gstin.ToString().Substring(0, 2).Trim() == row[5].ToString().Trim().PadLeft(2, '0').Substring(0, 2).Trim())
                                        {
                                            cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                            // The same halving as the plain import, scaled by the
                                            // percentage: rate 18 on 1000 with 0.65 gives 58.5
                                            // each for CGST and SGST.
                                            cmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                            cmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                        }
                                        else
                                        {
                                            cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                            cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                            cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                        }
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@POS", row[0].ToString().Trim().Substring(0, 2).Trim());
                                        if (row[0].ToString().Substring(0, 2).Trim() == gstin.ToString().Substring(0, 2).Trim())
                                        {
                                            cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                            cmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                            cmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                        }
                                        else
                                        {
                                            cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                            cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                            cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                        }
                                    }
                                    cmd.Parameters.AddWithValue("@EcomCTIN", row[9].ToString().Trim());
                                    if (row[8].ToString() == "Regular" || row[8].ToString() == "Regular B2B")
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceType", "R");
                                    }
                                    else if (row[8].ToString() == "SEZ supplies with payment")
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceType", "SEWP");
                                    }
                                    else if (row[8].ToString() == "SEZ supplies without payment")
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceType", "SEWOP");
                                    }
                                    else if (row[8].ToString() == "Deemed Exp")
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceType", "DE");
                                    }
                                    else if (row[8].ToString() == "Sale from Bonded WH")
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceType", "CWB");
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceType", "");
                                    }
                                    cmd.Parameters.AddWithValue("@LineNo", rowCount);
                                    cmd.Parameters.AddWithValue("@Rate", dblRate);
                                    cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                    cmd.Parameters.AddWithValue("@InvCessAmt", DblInvCessAmt);
                                    // The raw percentage is stored as given and the same blank,
                                    // space or "0" values store NULL, so a line stored with NULL
                                    // was taxed at factor 1.
                                    if (row[7].ToString() == "" || row[7].ToString() == " " || row[7].ToString() == "0")
                                    {
                                        cmd.Parameters.AddWithValue("@DifferentialPercent", null);
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(row[7].ToString()) ? 0 : row[7]));
                                    }
                                    cmd.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                }
                tx.Commit();
                return true;
            }
            catch (Exception e)
            {
                // As in the plain import, the inserts and delete are rolled back and the failure
                // is logged before false is returned.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(e, prgBar);
                strError = "B2B,";
                return false;
            }
        }
        /// <summary>
        /// Chooses a b2ba import routine from the b2ba sheet's contents; the chosen routine's
        /// result is ignored, and this method returns true whenever it completes, since any
        /// exception propagates with no catch here.
        /// </summary>
        public bool ImpGSTR1Ab2ba()
        {
            da = new OleDbDataAdapter("select * from [b2ba$] WHERE [F1] IS NOT NULL", con);
            da.TableMappings.Add("b2ba$", "TestTable");
            dbset = new DataSet();
            da.Fill(dbset);
            // The percentage layout is detected by a cell in F10 holding the exact column title
            // text; without such a cell the other routine runs.
            if (dbset.Tables[0].Select("F10 = 'Applicable % of Tax Rate'").Length > 0)
            {
                ImpGSTR1Ab2baWithDP();
            }
            else
            {
                ImpGSTR1Ab2baold();
            }
            return true;
        }

    }

}
