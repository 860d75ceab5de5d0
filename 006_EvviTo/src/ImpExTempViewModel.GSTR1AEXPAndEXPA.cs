/*
 * Imports export invoices from the "exp" sheet of a workbook read through OLE DB into the MySQL
 * table formgstr1exportinv. It also imports export amendments from the "expa" sheet into
 * formgstr1exportinvamedment, under a FormGstr1 row with form name GSTR1A for the current client
 * and filing period. Each import reads its sheet into da and dbset, finds or creates that
 * FormGstr1 row, opens a transaction on cnGST and, unless AppendON is set, clears rows not flagged
 * 'U'. It then groups the sheet rows by their invoice columns and inserts one row per distinct
 * rate in each group, with summed values. ImpGSTR1Aexpa reads the F10 header text to choose which
 * amendment layout to import, and every import reports a failure by appending a tag to strError.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using Caliburn.Micro;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Windows;
using EvviTo.Controls;
using System.Data.OleDb;
using MySql.Data.MySqlClient;

namespace EvviTo
{
    public partial class ImpExTempViewModel : Workspace , INotifyPropertyChanged
    {

        




        /// <summary>
        /// Reads the exp layout in which F8 holds an applicable percentage: F1 export type, F2
        /// invoice number, F3 invoice date, F4 invoice value, F5 port code, F6 shipping bill
        /// number, F7 shipping bill date, F8 applicable %, F9 rate, F10 taxable value, F11 cess.
        /// Returns true after the commit and false after any exception.
        /// </summary>
        public bool ImpGSTR1AexpWithDP()
        {
            // Declared outside the try so the catch can roll it back; it is still null if the
            // failure comes before BeginTransaction.
            MySqlTransaction tx = null;
            try
            {
                // The filter drops blank rows and the column heading row, whose F1 holds 'Export
                // Type'.
                da = new OleDbDataAdapter("select * from [exp$] Where ([F1] IS NOT NULL AND [F1] <> 'Export Type')", con);
                da.TableMappings.Add("exp$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);

                // Only the first table of the filled DataSet is used.
                DataTable dt = dbset.Tables[0];
                // Opened only when closed; the method leaves cnGST open when it returns.
                if (cnGST.State == ConnectionState.Closed)
                    cnGST.Open();

                MySqlCommand cmdGSTIdVal;
                // ExecuteScalar returns the first column of the first row, so with several
                // matching header rows the lowest Gstr1Id is used; with none it returns null.
                cmdGSTIdVal = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmdGSTIdVal.Parameters.AddWithValue("@ClientId", TPClientID);
                cmdGSTIdVal.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                var GSTIdVal = cmdGSTIdVal.ExecuteScalar();

                // No header row exists yet for this client, period and form. One is created with
                // zero turnover and empty version fields, and LAST_INSERT_ID in the same batch
                // returns its new id.
                if (GSTIdVal == null)
                {
                    cmdGSTIdVal = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    cmdGSTIdVal.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmdGSTIdVal.Parameters.AddWithValue("@GSTIN", gstin);
                    cmdGSTIdVal.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmdGSTIdVal.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmdGSTIdVal.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmdGSTIdVal.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmdGSTIdVal.Parameters.AddWithValue("@AppVersion", "");
                    cmdGSTIdVal.Parameters.AddWithValue("@HashCode", "");
                    cmdGSTIdVal.Parameters.AddWithValue("@AppMode", "");
                    cmdGSTIdVal.Parameters.AddWithValue("@FormName", "GSTR1A");
                    GSTIdVal = cmdGSTIdVal.ExecuteScalar();
                }

                // The header row above is written before the transaction starts, so a later
                // rollback leaves it in place.
                tx = cnGST.BeginTransaction();
                // With AppendON false the import replaces earlier rows of this header. The IS NULL
                // test is needed because NULL <> 'U' is not true in SQL, so rows with no flag
                // would otherwise be kept.
                if (!AppendON)
                {
                    cmdGSTIdVal = new MySqlCommand("Delete from formgstr1exportinv  where Gstr1Id=" + GSTIdVal + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdGSTIdVal.ExecuteNonQuery();
                }
                String Strin = "Select * from formgstr1exportinv  where Gstr1Id=" + GSTIdVal + "" ?? "";
                cmdGSTIdVal = new MySqlCommand(Strin, cnGST);
                // Snapshot of the rows stored for this header after the delete. It is filled once
                // and not refreshed as rows are inserted, so the duplicate check below sees only
                // rows that existed before this import. With AppendON true every stored invoice is
                // skipped; with it false only rows flagged 'U' remain to be skipped.
                MySqlDataAdapter daB2C = new MySqlDataAdapter(Strin, cnGST);
                DataTable dtExportInvDB = new DataTable("formgstr1exportinv");
                daB2C.Fill(dtExportInvDB);

                // One row per distinct combination of F1–F7, that is, per invoice with its
                // shipping details. Rows that differ only in applicable %, rate, taxable value or
                // cess fall in the same group.
                DataTable dtType = dt.DefaultView.ToTable(true, new string[] { "F1", "F2", "F3", "F4", "F5", "F6", "F7" });
                // The grouped rows below come from dt.Select, which is given its own F9 ordering.
                dt.DefaultView.Sort = "F9 Asc";

                // Despite its name this holds the F11 sum, which is stored as InvCessAmt; the IGST
                // amount is computed from the rate instead.
                double dblIGSTTotal = 0;
                foreach (DataRow draType in dtType.Rows)
                {
                    // null, not "": a first row with a blank rate is then imported too, at rate 0.
                    dblRate = null;
                    dblIGSTTotal = 0;
                    dblTaxableVal = 0;
                    // F5–F7 are wrapped in Isnull so a blank port code or shipping bill in the
                    // sheet matches the '' that ToString gives for DBNull in the group row.
                    string strFilterRate = "F1= '" + draType[0] + "' AND F2= '" + draType[1] + "' AND F3= '" + draType[2] + "' AND F4= '" + draType[3] + "' AND Isnull(F5,'')= '" + draType[4].ToString() + "' "
                                    + "AND IsNull(F6,'')= '" + draType[5].ToString() + "' AND Isnull(F7,'') = '" + draType[6].ToString() + "'";

                    DataRow[] drIGSTs;

                    // Rows of this group, ordered by rate so that equal rates sit next to each
                    // other; the repeat check below relies on this.
                    drIGSTs = dt.Select(strFilterRate, "F9 Asc");
                    // A copy of the group with F9–F11 retyped to double, so Compute sums and
                    // compares them as numbers whatever type the sheet columns have.
                    DataTable dtNew = dt.Clone();
                    dtNew.Columns["F9"].DataType = typeof(double);
                    dtNew.Columns["F10"].DataType = typeof(double);
                    dtNew.Columns["F11"].DataType = typeof(double);

                    foreach (DataRow dr in drIGSTs)
                    {
                        dtNew.ImportRow(dr);
                    }

                    // Inserts one row per distinct rate. For example, rows with rates 5, 5 and 18
                    // give two inserts: the first 5 row, carrying the taxable values of both 5
                    // rows summed, and the 18 row. The second 5 row is skipped because dblRate
                    // still equals its rate.
                    foreach (DataRow dr in drIGSTs)
                    {
                        // dblRate is reset to null for each group, so the first row of every
                        // group always passes this check.
                        if (dblRate != dr[8].ToString())
                        {
                            // Skips the row if a row with the same export type and invoice number
                            // was already stored for this header.
                            if (dtExportInvDB.Select("ExportType='" + dr[0].ToString() + "' and InvoiceNo= '" + dr[1].ToString() + "'").Length == 0)
                            {
                                dblRate = dr[8].ToString();
                                dblIGSTTotal = 0;
                                dblTaxableVal = 0;
                                // A blank rate is matched with F9 IS NULL, and any other rate with
                                // a numeric test such as F9=18. Sum returns DBNull when no
                                // matching row has a value, and the total then stays 0.
                                if (!Convert.IsDBNull(dtNew.Compute("Sum(F10)", dr[8].ToString() == "" ? "F9 IS NULL" : "F9=" + dr[8].ToString())))
                                {
                                    // Sums F10 over all rows of this group whose rate equals this
                                    // row's rate. It stays 0 only when no row of the rate has a
                                    // taxable value.
                                    dblTaxableVal = (double) (dtNew.Compute("Sum(F10)", dr[8].ToString() == "" ? "F9 IS NULL" : "F9=" + dr[8].ToString()) ?? 0);
                                }
                                // Same filter; the F11 sum goes into dblIGSTTotal and is stored as
                                // the cess amount.
                                if (!Convert.IsDBNull(dtNew.Compute("Sum(F11)", dr[8].ToString() == "" ? "F9 IS NULL" : "F9=" + dr[8].ToString())))
                                {
                                    dblIGSTTotal = (double) (dtNew.Compute("Sum(F11)", dr[8].ToString() == "" ? "F9 IS NULL" : "F9=" + dr[8].ToString()) ?? 0);
                                }

                                cmdGSTIdVal = new MySqlCommand("Insert Into formgstr1exportinv (Gstr1Id,ExportType,InvoiceNo,InvoiceDate,InvoiceValue,ShippingBillNo,ShippingBillDate,ShippingBillPortCode,Rate,TaxableValue,IGSTAmt,InvCessAmt,DifferentialPercent) values (@Gstr1Id,@ExportType,@InvoiceNo,@InvoiceDate,@InvoiceValue,@ShippingBillNo,@ShippingBillDate,@ShippingBillPortCode,@Rate,@TaxableValue,@IGSTAmt,@InvCessAmt,@DifferentialPercent)", cnGST);

                                cmdGSTIdVal.Parameters.AddWithValue("@Gstr1Id", GSTIdVal);
                                cmdGSTIdVal.Parameters.AddWithValue("@ExportType", dr[0].ToString().Trim());
                                cmdGSTIdVal.Parameters.AddWithValue("@InvoiceNo", dr[1].ToString().Trim());
                                // Dates are read three ways. Text containing '/' or '-' is parsed
                                // by Convert.ToDateTime under the current culture, and an empty
                                // cell is passed as it is. Any other value is taken as an OLE
                                // Automation date serial through DateTime.FromOADate; text that is
                                // not a number throws and fails the whole import.
                                if (dr[2].ToString().Contains("/") || dr[2].ToString().Contains("-"))
                                {
                                    cmdGSTIdVal.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr[2]));
                                }
                                else if (string.IsNullOrEmpty(dr[2].ToString()))
                                {
                                    cmdGSTIdVal.Parameters.AddWithValue("@InvoiceDate", dr[2]);
                                }
                                else
                                {
                                    cmdGSTIdVal.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr[2].ToString())));
                                }
                                // A blank invoice value is stored as 0; a value that is not a
                                // number throws and fails the whole import.
                                cmdGSTIdVal.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(dr[3].ToString()) ? 0 : dr[3]));
                                cmdGSTIdVal.Parameters.AddWithValue("@ShippingBillNo", dr[5].ToString().Trim());
                                if (dr[6].ToString().Contains("/") || dr[6].ToString().Contains("-"))
                                {
                                    cmdGSTIdVal.Parameters.AddWithValue("@ShippingBillDate", Convert.ToDateTime(dr[6]));
                                }
                                else if (string.IsNullOrEmpty(dr[6].ToString()))
                                {
                                    cmdGSTIdVal.Parameters.AddWithValue("@ShippingBillDate", dr[6]);
                                }
                                else
                                {
                                    cmdGSTIdVal.Parameters.AddWithValue("@ShippingBillDate", DateTime.FromOADate(Convert.ToDouble(dr[6].ToString())));
                                }
                                cmdGSTIdVal.Parameters.AddWithValue("@ShippingBillPortCode", dr[4]);
                                // The stored rate is the sheet rate unless the cell is blank or
                                // the export type is WOPAY in any letter case; both of those give
                                // 0. For example, a WOPAY row at 18 is saved with rate 0 and IGST
                                // 0.
                                if (dr[8].ToString() != "" && dr[0].ToString().ToUpper() != "WOPAY")
                                {
                                    dblRate = dr[8].ToString();
                                }
                                else
                                {
                                    dblRate = "0";
                                }
                                cmdGSTIdVal.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                cmdGSTIdVal.Parameters.AddWithValue("@Rate", dblRate);
                                // A blank, a single space or 0 in F8 means no applicable
                                // percentage, and the multiplier is then 1. With 0.65, a rate of
                                // 18 and a taxable value of 150, the result is 18 × 150 / 100 ×
                                // 0.65 = 17.55.
                                double dblApplicablePct = (dr[7].ToString() == "" || dr[7].ToString() == " " || dr[7].ToString() == "0") ? 1 : Convert.ToDouble(dr[7]);
                                // IGST is rate × taxable value / 100 × applicable % (blank = 1). For
                                // example, 18 × 150 / 100 = 27. With WOPAY or a blank rate it is always 0.
                                cmdGSTIdVal.Parameters.AddWithValue("@IGSTAmt", ((Convert.ToDouble(dblRate)) * (dblTaxableVal) / 100) * dblApplicablePct);
                                cmdGSTIdVal.Parameters.AddWithValue("@InvCessAmt", dblIGSTTotal);
                                // Those same three blank forms store DifferentialPercent as null;
                                // any other value is stored as its number.
                                if (dr[7].ToString() == "" || dr[7].ToString() == " " || dr[7].ToString() == "0")
                                {
                                    cmdGSTIdVal.Parameters.AddWithValue("@DifferentialPercent", null);
                                }
                                else
                                {
                                    cmdGSTIdVal.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(dr[7].ToString()) ? 0: dr[7]));
                                }

                                cmdGSTIdVal.ExecuteNonQuery();
                                // Restores the sheet rate, since dblRate may have been set to "0"
                                // above. The next row must be compared with the sheet value: with
                                // two WOPAY rows at 18, the second would otherwise compare 18 with
                                // 0 and be inserted again.
                                dblRate = dr[8].ToString();
                            }
                        }
                    }
                }
                // Reached only when every group was handled without an exception, so the delete
                // and all inserts are committed together.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // A rollback error is swallowed so that the original exception is still logged.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // Any failure logs the error, adds "EXP," to strError and returns false. Rows
                // already inserted before the failure are rolled back, and so is the delete.
                Logger.DBError(ex, prgBar);
                // Tags accumulate, so after several failed imports strError holds each tag in
                // turn, such as "EXP,EXPA,".
                strError = strError + "EXP,";
                return false;
            }
        }
        
        /// <summary>
        /// Picks the amendment layout from the heading text in column F10 and runs the matching
        /// import. The sheet is read here with only blank F1 rows removed, so that the heading row
        /// can be found. 'Applicable % of Tax Rate' is checked first and 'Rate' only if it is
        /// absent; a sheet with neither is imported with the old layout. It returns true in each of
        /// the three branches.
        /// </summary>
        public bool ImpGSTR1Aexpa()
        {
            // Fills the shared da and dbset, which the chosen import then replaces with its own
            // filtered read.
            da = new OleDbDataAdapter("select * from [expa$] Where [F1] IS NOT NULL", con);
            da.TableMappings.Add("expa$", "TestTable");
            dbset = new DataSet();
            da.Fill(dbset);

            DataTable dt = dbset.Tables[0];
            DataRow[] drExpaDP = dt.Select("F10 = 'Applicable % of Tax Rate'");
            if(drExpaDP.Length != 0)
            {
                ImpGSTR1AexpaWithDP();
                return true;
            }
            DataRow[] drExpaWDP = dt.Select("F10 = 'Rate'");
            if (drExpaWDP.Length != 0)
            {
                ImpGSTR1AexpaWithoutDP();
                return true;
            }
            ImpGSTR1AexpaOld();
            return true;
        }

        /// <summary>
        /// Reads the expa layout that has no applicable percentage: F1 export type, F2 original
        /// invoice number, F3 original invoice date, F4 revised invoice number, F5 invoice date, F6
        /// invoice value, F7 port code, F8 shipping bill number, F9 shipping bill date, F10 rate,
        /// F11 taxable value, F12 cess. It follows the same steps as ImpGSTR1AexpWithDP, with IGST
        /// taken as rate × taxable value / 100.
        /// </summary>
        public bool ImpGSTR1AexpaWithoutDP()
        {
            MySqlTransaction tx = null;
            try
            {
                // Besides blank rows and the 'Export Type' heading, this also drops the 'Summary
                // For EXPA' row.
                da = new OleDbDataAdapter("select * from [expa$] Where ([F1] IS NOT NULL AND [F1] <> 'Export Type' AND [F1] <>'Summary For EXPA')", con);
                da.TableMappings.Add("expa$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);

                DataTable dt = dbset.Tables[0];
                if (cnGST.State == ConnectionState.Closed)
                    cnGST.Open();

                MySqlCommand cmdGSTIdVal;
                cmdGSTIdVal = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmdGSTIdVal.Parameters.AddWithValue("@ClientId", TPClientID);
                cmdGSTIdVal.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                var GSTIdVal = cmdGSTIdVal.ExecuteScalar();

                if (GSTIdVal == null)
                {
                    cmdGSTIdVal = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    cmdGSTIdVal.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmdGSTIdVal.Parameters.AddWithValue("@GSTIN", gstin);
                    cmdGSTIdVal.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmdGSTIdVal.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmdGSTIdVal.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmdGSTIdVal.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmdGSTIdVal.Parameters.AddWithValue("@AppVersion", "");
                    cmdGSTIdVal.Parameters.AddWithValue("@HashCode", "");
                    cmdGSTIdVal.Parameters.AddWithValue("@AppMode", "");
                    cmdGSTIdVal.Parameters.AddWithValue("@FormName", "GSTR1A");
                    GSTIdVal = cmdGSTIdVal.ExecuteScalar();
                }

                // The transaction begins only once the header id is known; the header insert
                // itself is outside it.
                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    // Same replace rule as the export import: rows flagged 'U' survive, and all
                    // others for this header are removed.
                    cmdGSTIdVal = new MySqlCommand("Delete from formgstr1exportinvamedment  where Gstr1Id=" + GSTIdVal + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdGSTIdVal.ExecuteNonQuery();
                }
                String Strin = "Select * from formgstr1exportinvamedment  where Gstr1Id=" + GSTIdVal + "" ?? "";
                cmdGSTIdVal = new MySqlCommand(Strin, cnGST);
                // Filled once, after the delete, and used only for the duplicate check below.
                MySqlDataAdapter daB2C = new MySqlDataAdapter(Strin, cnGST);
                DataTable dtExportInvDB = new DataTable("formgstr1exportinvamedment");
                daB2C.Fill(dtExportInvDB);

                // Groups on F1–F9, that is, the original and revised invoice with its shipping
                // details; rate, taxable value and cess can vary within a group.
                DataTable dtType = dt.DefaultView.ToTable(true, new string[] { "F1", "F2", "F3", "F4", "F5", "F6", "F7","F8","F9" });
                dt.DefaultView.Sort = "F10 Asc";

                double dblIGSTTotal = 0;
                foreach (DataRow draType in dtType.Rows)
                {
                    // null, not "": a first row with a blank rate is then imported too, at rate 0.
                    dblRate = null;
                    dblIGSTTotal = 0;
                    dblTaxableVal = 0;
                    // F1, F2, F4 and F7–F9 go through Isnull, so blanks there match; F3, F5 and F6
                    // are compared directly.
                    string strFilterRate = "Isnull(F1,'')= '" + draType[0] + "' AND Isnull(F2,'')= '" + draType[1] + "' AND F3= '" + draType[2] + "' AND Isnull(F4,'')= '" + draType[3] + "' AND F5= '" + draType[4] + "' AND F6= '" + draType[5] + "' "
                                    + "AND Isnull(F7,'')= '" + draType[6].ToString() + "' AND IsNull(F8,'')= '" + draType[7].ToString() + "' AND Isnull(F9,'') = '" + draType[8].ToString() + "'";
                    DataRow[] drIGSTs;

                    // Sorted by F10 so that equal rates sit together for the repeat check below.
                    drIGSTs = dt.Select(strFilterRate, "F10 Asc");
                    // F10–F12 are retyped to double so the sums and the F10=rate filter work on
                    // numbers.
                    DataTable dtNew = dt.Clone();
                    dtNew.Columns["F10"].DataType = typeof(double);
                    dtNew.Columns["F11"].DataType = typeof(double);
                    dtNew.Columns["F12"].DataType = typeof(double);

                    foreach (DataRow dr in drIGSTs)
                    {
                        dtNew.ImportRow(dr);
                    }

                    foreach (DataRow dr in drIGSTs)
                    {
                        // The first row of a group, and each row whose rate differs from the last
                        // inserted one, goes on to the duplicate check.
                        if (dblRate != dr[9].ToString())
                        {
                            // The duplicate check uses F4, the revised invoice number, because
                            // that is the value stored in InvoiceNo.
                            if (dtExportInvDB.Select("ExportType='" + dr[0].ToString() + "' and InvoiceNo= '" + dr[3].ToString() + "'").Length == 0)
                            {
                                dblRate = dr[9].ToString();
                                dblIGSTTotal = 0;
                                dblTaxableVal = 0;
                                if (!Convert.IsDBNull(dtNew.Compute("Sum(F11)", dr[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr[9].ToString())))
                                {
                                    // Sums F11 across this group's rows whose F10 rate equals this
                                    // row's rate. It stays 0 only when no row of the rate has a
                                    // taxable value.
                                    dblTaxableVal = (double) (dtNew.Compute("Sum(F11)", dr[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr[9].ToString()) ?? 0);
                                }
                                if (!Convert.IsDBNull(dtNew.Compute("Sum(F12)", dr[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr[9].ToString())))
                                {
                                    // The F12 sum, stored below as InvCessAmt.
                                    dblIGSTTotal = (double) (dtNew.Compute("Sum(F12)", dr[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr[9].ToString()) ?? 0);
                                }
                                cmdGSTIdVal = new MySqlCommand("Insert Into formgstr1exportinvamedment (Gstr1Id,ExportType,OriginalInvoiceNo,OriginalInvoiceDate,InvoiceNo,InvoiceDate,InvoiceValue,ShippingBillNo,ShippingBillDate,ShippingBillPortCode,Rate,TaxableValue,IGSTAmt,InvCessAmt) values (@Gstr1Id,@ExportType,@OriginalInvoiceNo,@OriginalInvoiceDate,@InvoiceNo,@InvoiceDate,@InvoiceValue,@ShippingBillNo,@ShippingBillDate,@ShippingBillPortCode,@Rate,@TaxableValue,@IGSTAmt,@InvCessAmt)", cnGST);

                                cmdGSTIdVal.Parameters.AddWithValue("@Gstr1Id", GSTIdVal);
                                cmdGSTIdVal.Parameters.AddWithValue("@ExportType", dr[0].ToString().Trim());
                                cmdGSTIdVal.Parameters.AddWithValue("@OriginalInvoiceNo", dr[1].ToString().Trim());
                                // Same three-way date rule as the export import: text with '/' or
                                // '-' is parsed, an empty cell is passed through, and anything
                                // else is read as an OLE Automation serial.
                                if (dr[2].ToString().Contains("/") || dr[2].ToString().Contains("-"))
                                {
                                    cmdGSTIdVal.Parameters.AddWithValue("@OriginalInvoiceDate", Convert.ToDateTime(dr[2]));
                                }
                                else if (string.IsNullOrEmpty(dr[2].ToString()))
                                {
                                    cmdGSTIdVal.Parameters.AddWithValue("@OriginalInvoiceDate", dr[2]);
                                }
                                else
                                {
                                    cmdGSTIdVal.Parameters.AddWithValue("@OriginalInvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr[2].ToString())));
                                }
                                cmdGSTIdVal.Parameters.AddWithValue("@InvoiceNo", dr[3].ToString().Trim());
                                if (dr[4].ToString().Contains("/") || dr[4].ToString().Contains("-"))
                                {
                                    cmdGSTIdVal.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr[4]));
                                }
                                else if (string.IsNullOrEmpty(dr[4].ToString()))
                                {
                                    cmdGSTIdVal.Parameters.AddWithValue("@InvoiceDate", dr[4]);
                                }
                                else
                                {
                                    cmdGSTIdVal.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr[4].ToString())));
                                }
                                // A blank F6 gives an invoice value of 0.
                                cmdGSTIdVal.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(dr[5].ToString()) ? 0 : dr[5]));
                                cmdGSTIdVal.Parameters.AddWithValue("@ShippingBillNo", dr[7].ToString().Trim());
                                if (dr[8].ToString().Contains("/") || dr[8].ToString().Contains("-"))
                                {
                                    cmdGSTIdVal.Parameters.AddWithValue("@ShippingBillDate", Convert.ToDateTime(dr[8]));
                                }
                                else if (string.IsNullOrEmpty(dr[8].ToString()))
                                {
                                    cmdGSTIdVal.Parameters.AddWithValue("@ShippingBillDate", dr[8]);
                                }
                                else
                                {
                                    cmdGSTIdVal.Parameters.AddWithValue("@ShippingBillDate", DateTime.FromOADate(Convert.ToDouble(dr[8].ToString())));
                                }
                                cmdGSTIdVal.Parameters.AddWithValue("@ShippingBillPortCode", dr[6]);
                                // A blank rate or a WOPAY export type gives rate 0, so IGST is 0
                                // as well.
                                if (dr[9].ToString() != "" && dr[0].ToString().ToUpper() != "WOPAY")
                                {
                                    dblRate = dr[9].ToString();
                                }
                                else
                                {
                                    dblRate = "0";
                                }
                                cmdGSTIdVal.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                cmdGSTIdVal.Parameters.AddWithValue("@Rate", dblRate);
                                // No applicable percentage in this layout: for example, rate 12 on
                                // a taxable value of 200 gives 12 × 200 / 100 = 24.
                                cmdGSTIdVal.Parameters.AddWithValue("@IGSTAmt", ((Convert.ToDouble(dblRate)) * (dblTaxableVal) / 100));
                                cmdGSTIdVal.Parameters.AddWithValue("@InvCessAmt", dblIGSTTotal);
                                cmdGSTIdVal.ExecuteNonQuery();
                                // Puts the sheet rate back so the next row is compared with it,
                                // rather than with the "0" written for WOPAY or blank rates.
                                dblRate = dr[9].ToString();
                            }
                        }
                    }
                }
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // A failure adds "EXPA," to strError. Rows inserted before it are rolled back, and
                // so is the delete.
                Logger.DBError(ex, prgBar);
                // ImpGSTR1AexpaOld adds the same tag, so strError does not show which amendment
                // layout failed.
                strError = strError + "EXPA,";
                return false;
            }
        }

        /// <summary>
        /// Imports the older expa layout, which has no cess column: F1–F11 hold the same fields as
        /// in ImpGSTR1AexpaWithoutDP. Rows go into the same table without InvCessAmt, while
        /// grouping, the one-row-per-rate rule, the duplicate check and the transaction follow the
        /// same steps.
        /// </summary>
        public bool ImpGSTR1AexpaOld()
        {
            MySqlTransaction tx = null;
            try
            {
                // Drops blank rows, the 'Export Type' heading and the 'Summary For EXPA' row.
                da = new OleDbDataAdapter("select * from [expa$] Where ([F1] IS NOT NULL AND [F1] <> 'Export Type' AND [F1] <>'Summary For EXPA')", con);
                da.TableMappings.Add("expa$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);

                DataTable dt = dbset.Tables[0];
                if (cnGST.State == ConnectionState.Closed)
                    cnGST.Open();

                MySqlCommand cmdGSTIdVal;
                cmdGSTIdVal = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmdGSTIdVal.Parameters.AddWithValue("@ClientId", TPClientID);
                cmdGSTIdVal.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                var GSTIdVal = cmdGSTIdVal.ExecuteScalar();

                if (GSTIdVal == null)
                {
                    cmdGSTIdVal = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    cmdGSTIdVal.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmdGSTIdVal.Parameters.AddWithValue("@GSTIN", gstin);
                    cmdGSTIdVal.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmdGSTIdVal.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmdGSTIdVal.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmdGSTIdVal.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmdGSTIdVal.Parameters.AddWithValue("@AppVersion", "");
                    cmdGSTIdVal.Parameters.AddWithValue("@HashCode", "");
                    cmdGSTIdVal.Parameters.AddWithValue("@AppMode", "");
                    cmdGSTIdVal.Parameters.AddWithValue("@FormName", "GSTR1A");
                    GSTIdVal = cmdGSTIdVal.ExecuteScalar();
                }

                // As in the other imports, the header row created above is not part of this
                // transaction.
                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    // Rows flagged 'U' are kept; the other rows for this header are replaced by
                    // the new import.
                    cmdGSTIdVal = new MySqlCommand("Delete from formgstr1exportinvamedment  where Gstr1Id=" + GSTIdVal + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdGSTIdVal.ExecuteNonQuery();
                }
                String Strin = "Select * from formgstr1exportinvamedment  where Gstr1Id=" + GSTIdVal + "" ?? "";
                cmdGSTIdVal = new MySqlCommand(Strin, cnGST);
                MySqlDataAdapter daB2C = new MySqlDataAdapter(Strin, cnGST);
                DataTable dtExportInvDB = new DataTable("formgstr1exportinvamedment");
                daB2C.Fill(dtExportInvDB);

                // One group per distinct F1–F9 combination; only the rate and taxable value vary
                // within a group.
                DataTable dtType = dt.DefaultView.ToTable(true, new string[] { "F1", "F2", "F3", "F4", "F5", "F6", "F7","F8","F9" });
                dt.DefaultView.Sort = "F10 Asc";

                foreach (DataRow draType in dtType.Rows)
                {
                    // Resetting per group lets a group's first row through even when its rate
                    // equals the last rate of the previous group.
                    dblRate = null;
                    dblTaxableVal = 0;
                    // Here F1–F6 are compared without Isnull; only F7–F9 treat blanks as ''.
                    string strFilterRate = "F1= '" + draType[0] + "' AND F2= '" + draType[1] + "' AND F3= '" + draType[2] + "' AND F4= '" + draType[3] + "' AND F5= '" + draType[4] + "' AND F6= '" + draType[5] + "' "
                                    + "AND Isnull(F7,'')= '" + draType[6].ToString() + "' AND IsNull(F8,'')= '" + draType[7].ToString() + "' AND Isnull(F9,'') = '" + draType[8].ToString() + "'";
                    DataRow[] drIGSTs;

                    drIGSTs = dt.Select(strFilterRate, "F10 Asc");
                    DataTable dtNew = dt.Clone();
                    // Only F10 and F11 are retyped, as this layout has no cess column to sum.
                    dtNew.Columns["F10"].DataType = typeof(double);
                    dtNew.Columns["F11"].DataType = typeof(double);

                    foreach (DataRow dr in drIGSTs)
                    {
                        dtNew.ImportRow(dr);
                    }

                    foreach (DataRow dr in drIGSTs)
                    {
                        if (dblRate != dr[9].ToString())
                        {
                            // Compares F4, the revised invoice number, with the InvoiceNo values
                            // loaded before this import began.
                            if (dtExportInvDB.Select("ExportType='" + dr[0].ToString() + "' and InvoiceNo= '" + dr[3].ToString() + "'").Length == 0)
                            {
                                dblRate = dr[9].ToString();
                                dblTaxableVal = 0;
                                // The F11 sum for this group's rows at this rate, or 0 when none
                                // of them has a value.
                                if (!Convert.IsDBNull(dtNew.Compute("Sum(F11)", dr[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr[9].ToString())))
                                {
                                    dblTaxableVal = (double) (dtNew.Compute("Sum(F11)", dr[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr[9].ToString()) ?? 0);
                                }
                                if (!Convert.IsDBNull(dtNew.Compute("Sum(F11)", dr[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr[9].ToString())))
                                {
                                    dblTaxableVal = (double) (dtNew.Compute("Sum(F11)", dr[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr[9].ToString()) ?? 0);
                                }
                                cmdGSTIdVal = new MySqlCommand("Insert Into formgstr1exportinvamedment (Gstr1Id,ExportType,OriginalInvoiceNo,OriginalInvoiceDate,InvoiceNo,InvoiceDate,InvoiceValue,ShippingBillNo,ShippingBillDate,ShippingBillPortCode,Rate,TaxableValue,IGSTAmt) values (@Gstr1Id,@ExportType,@OriginalInvoiceNo,@OriginalInvoiceDate,@InvoiceNo,@InvoiceDate,@InvoiceValue,@ShippingBillNo,@ShippingBillDate,@ShippingBillPortCode,@Rate,@TaxableValue,@IGSTAmt)", cnGST);

                                cmdGSTIdVal.Parameters.AddWithValue("@Gstr1Id", GSTIdVal);
                                cmdGSTIdVal.Parameters.AddWithValue("@ExportType", dr[0].ToString().Trim());
                                cmdGSTIdVal.Parameters.AddWithValue("@OriginalInvoiceNo", dr[1].ToString().Trim());
                                if (dr[2].ToString().Contains("/") || dr[2].ToString().Contains("-"))
                                {
                                    cmdGSTIdVal.Parameters.AddWithValue("@OriginalInvoiceDate", Convert.ToDateTime(dr[2]));
                                }
                                else if (string.IsNullOrEmpty(dr[2].ToString()))
                                {
                                    cmdGSTIdVal.Parameters.AddWithValue("@OriginalInvoiceDate", dr[2]);
                                }
                                else
                                {
                                    cmdGSTIdVal.Parameters.AddWithValue("@OriginalInvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr[2].ToString())));
                                }
                                cmdGSTIdVal.Parameters.AddWithValue("@InvoiceNo", dr[3].ToString().Trim());
                                if (dr[4].ToString().Contains("/") || dr[4].ToString().Contains("-"))
                                {
                                    cmdGSTIdVal.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr[4]));
                                }
                                else if (string.IsNullOrEmpty(dr[4].ToString()))
                                {
                                    cmdGSTIdVal.Parameters.AddWithValue("@InvoiceDate", dr[4]);
                                }
                                else
                                {
                                    cmdGSTIdVal.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr[4].ToString())));
                                }
                                cmdGSTIdVal.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(dr[5].ToString()) ? 0 : dr[5]));
                                cmdGSTIdVal.Parameters.AddWithValue("@ShippingBillNo", dr[7].ToString().Trim());
                                if (dr[8].ToString().Contains("/") || dr[8].ToString().Contains("-"))
                                {
                                    cmdGSTIdVal.Parameters.AddWithValue("@ShippingBillDate", Convert.ToDateTime(dr[8]));
                                }
                                else if (string.IsNullOrEmpty(dr[8].ToString()))
                                {
                                    cmdGSTIdVal.Parameters.AddWithValue("@ShippingBillDate", dr[8]);
                                }
                                else
                                {
                                    cmdGSTIdVal.Parameters.AddWithValue("@ShippingBillDate", DateTime.FromOADate(Convert.ToDouble(dr[8].ToString())));
                                }
                                cmdGSTIdVal.Parameters.AddWithValue("@ShippingBillPortCode", dr[6]);
                                // The rate is 0 for a blank cell or a WOPAY export type, as in the
                                // newer layouts.
                                if (dr[9].ToString() != "" && dr[0].ToString().ToUpper() != "WOPAY")
                                {
                                    dblRate = dr[9].ToString();
                                }
                                else
                                {
                                    dblRate = "0";
                                }
                                cmdGSTIdVal.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                cmdGSTIdVal.Parameters.AddWithValue("@Rate", dblRate);
                                // IGST is rate × taxable value / 100; for example, 5 × 1000 / 100
                                // = 50.
                                cmdGSTIdVal.Parameters.AddWithValue("@IGSTAmt", ((Convert.ToDouble(dblRate)) * (dblTaxableVal) / 100));
                                cmdGSTIdVal.ExecuteNonQuery();
                                // Restores the sheet rate for the repeat check on the next row.
                                dblRate = dr[9].ToString();
                            }
                        }
                    }
                }
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // A failure rolls back the transaction, logs the exception and adds "EXPA," to
                // strError, as the other amendment import does.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = strError + "EXPA,";
                return false;
            }
        }
    }
}
