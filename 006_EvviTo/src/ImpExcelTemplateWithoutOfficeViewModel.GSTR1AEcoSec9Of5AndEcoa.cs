/*
 * Imports the GST ECO sheets of an Excel workbook: amended ECO rows go into MySQL detail tables,
 * and the ecob2b sheet is handed to ImpGSTR1AEcomB2B. The ecoa and ecob2b entry points export a
 * worksheet from the shared workbook wb to a DataTable and rename its columns F1..Fn. The ecoa
 * path then runs the 52(TCS) and 9(5) amendment importers in turn. The unamended 9(5) importer
 * takes a table already prepared that way. Each importer filters rows by the text in F1, finds or
 * creates the FormGstr1 header row for the client and period, and then works inside a transaction
 * on the shared connection cnGST: it clears unflagged detail rows when AppendON is false, then
 * inserts one summed row per group not already stored. A failure is logged, rolled back and
 * recorded as a tag appended to strError; it is not rethrown.
 */
using System;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using Caliburn.Micro;
using EvviTo.API;
using Syncfusion.XlsIO;
using System.Windows.Threading;
using System.ComponentModel;
using System.Data.OleDb;
using MySql.Data.MySqlClient;
using System.IO.Compression;
using Syncfusion.Pdf;
using System.Media;
using EvviTo.Core;
using EvviTo.Controls;
using Newtonsoft.Json;

namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel
        : Workspace, INotifyPropertyChanged
    {
        #region Common Declarations
        /// <summary>
        /// One logger is shared by all instances. GetCurrentMethod runs inside the static
        /// initializer here, so ReflectedType is this class and log entries are attributed to it.
        /// </summary>
        static EvviTo.Controls.NLogLogger Logger = new EvviTo.Controls.NLogLogger(System.Reflection.MethodInfo.GetCurrentMethod().ReflectedType);
        #endregion

        /// <summary>
        /// Imports the "Liable to pay tax u/s 9(5)" rows of an ECO sheet already exported with
        /// columns named F1..Fn. It writes one detail row per operator ID (F2) that is not yet
        /// stored for this period. It returns false, and appends "SupEcoSec9Of5," to strError, if
        /// any step throws.
        /// </summary>
        public bool ImpGSTR1ASupEcoSec9Of5(DataTable ecoMainTable)
        {
            // Stays null until BeginTransaction. The catch block tests it, so a failure during
            // filtering, opening or the header lookup skips the rollback.
            MySqlTransaction tx = null;
            try
            {
                DataTable dt = new DataTable();

                // A sheet without 9(5) rows leaves the table empty, so nothing is inserted.
                DataRow[] ecoRows = ecoMainTable.Select("TRIM(F1) is Not NULL And TRIM(F1) Not like 'Nature of Supply%' And TRIM(F1) Not like 'Summary For Supplies through ECO-14%' And TRIM(F1) ='Liable to pay tax u/s 9(5)'");
                // CopyToDataTable throws on an empty array, so an empty clone keeps the F1..Fn
                // schema instead.
                dt = ecoRows.Length > 0 ? ecoRows.CopyToDataTable() : ecoMainTable.Clone();
                // Only F2, the operator ID, is trimmed, so "ABC " and "ABC" fall into one group
                // when distinct values are taken below. Field<string> requires the exported column
                // to hold strings.
                DataColumn[] colArrGSTR1A = dt.Columns.Cast<DataColumn>().Where(c => (c.ColumnName == "F2")).ToArray();

                foreach (DataRow row in dt.Rows)
                {
                    foreach (var col in colArrGSTR1A)
                    {
                        row.SetField(col, row.Field<string>(col).Trim());
                    }
                }
                // The connection is shared across imports and may already be open; it is opened
                // only when closed.
                if (cnGST.State == System.Data.ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmdMySql = new MySqlCommand();
                object obj;
                // ExecuteScalar returns the first column of the first row. With "order by
                // Gstr1Id", the lowest matching id is used when several headers exist, and null
                // means no header exists yet.
                cmdMySql = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=" + TPClientID
                                       + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data'"
                                       + " and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                // A null filingPeriod is sent as an empty string for this lookup, while the header
                // insert below passes filingPeriod unchanged.
                cmdMySql.Parameters.AddWithValue("@FilingPeriod", filingPeriod ?? "");
                obj = cmdMySql.ExecuteScalar();
                // The header insert and LAST_INSERT_ID run as one batch, so obj receives the new
                // id. The batch executes before BeginTransaction, so a later rollback leaves the
                // new header in place.
                if (obj == null)
                {
                    cmdMySql = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode"
                                                          + ",CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName)"
                                                          + " Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode"
                                                          + ",@CurrentGrossTurnOver,@AppVersion,@HashCode"
                                                          + ",@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    cmdMySql.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmdMySql.Parameters.AddWithValue("@GSTIN", gstin);
                    cmdMySql.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmdMySql.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmdMySql.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmdMySql.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmdMySql.Parameters.AddWithValue("@AppVersion", "");
                    cmdMySql.Parameters.AddWithValue("@HashCode", "");
                    cmdMySql.Parameters.AddWithValue("@AppMode", "");
                    cmdMySql.Parameters.AddWithValue("@FormName", "GSTR1A");
                    obj = cmdMySql.ExecuteScalar();
                }
                // The delete and all detail inserts that follow commit or roll back together.
                tx = cnGST.BeginTransaction();
                // In replace mode, rows flagged 'U' survive. The IS NULL test is needed because
                // NULL <> 'U' is not true in SQL, so unflagged rows would otherwise be kept. The
                // surviving rows are then read into dtSec5, so their operators are skipped below.
                if (AppendON == false)
                {
                    new MySqlCommand("Delete from formgstr1supecosec9of5detail "
                                                + " where Gstr1Id=" + obj + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST).ExecuteNonQuery();
                }
                // Existing detail rows for this header are read after the delete and serve as the
                // duplicate list checked before each insert.
                string SQL = "Select * from formgstr1supecosec9of5detail "
                                       + " where Gstr1Id=" + obj;
                MySqlCommand cmd = new MySqlCommand(SQL, cnGST);
                MySqlDataAdapter sda = new MySqlDataAdapter(SQL, cnGST);
                DataTable dtSec5 = new DataTable("formgstr1supecosec9of5detail");
                sda.Fill(dtSec5);

                // Distinct F2 values, giving one outer pass per operator.
                DataTable ETINs = dt.DefaultView.ToTable(true, new string[1] { "F2" });
                dt.DefaultView.Sort = "F2 Asc";
                double taxableval = 0;
                double igst = 0;
                double cgst = 0;
                double sgst = 0;
                double cess = 0;
                int iCnt = 0;


                foreach (DataRow ETIN in ETINs.Rows)
                {
                    // dblRate and dblTaxableVal are class fields, so after the import they hold
                    // the values of the last group processed.
                    dblRate = "";
                    taxableval = 0;
                    dblTaxableVal = 0;
                    string fltinv = "F2='" + ETIN[0].ToString().Trim() + "'";

                    DataRow[] ETINRows = dt.Select(fltinv);
                    // The clone has no rows yet, so the amount columns F4..F8 can still be
                    // switched to double. ImportRow then converts the exported text; for example,
                    // "100" and "250.5" become 100.0 and 250.5, and text that cannot be converted
                    // throws into the catch.
                    DataTable dttemp = dt.Clone();
                    dttemp.Columns["F4"].DataType = typeof(double);
                    dttemp.Columns["F5"].DataType = typeof(double);
                    dttemp.Columns["F6"].DataType = typeof(double);
                    dttemp.Columns["F7"].DataType = typeof(double);
                    dttemp.Columns["F8"].DataType = typeof(double);

                    foreach (DataRow rw in ETINRows)
                    {
                        dttemp.ImportRow(rw);
                    }

                    foreach (DataRow ETINRow in ETINRows)
                    {
                        // ETINRow[1] is F2. The first row of an operator not yet in dtSec5
                        // triggers one insert, and the break ends the inner loop, so each operator
                        // yields at most one detail row. An empty F2 skips the lookup and is
                        // always inserted.
                        if (string.IsNullOrEmpty(ETINRow[1].ToString()) || dtSec5.Select("ETIN = '" + ETINRow[1].ToString() + "'").Length == 0)
                        {
                            iCnt++;
                            taxableval = 0;
                            dblTaxableVal = 0;
                            taxableval = 0;
                            // Compute returns DBNull when no row has a value, and the as double?
                            // cast turns that into 0. Example: F4 values 100 and 250.5 for one
                            // operator give SupplierVal 350.5. Because dttemp holds only this
                            // operator's rows, the F2 filter repeats the group condition.
                            dblTaxableVal = dttemp.Compute("Sum(F4)", "F2='" + ETINRow[1].ToString() + "'") as double? ?? 0;
                            igst = dttemp.Compute("Sum(F5)", "F2='" + ETINRow[1].ToString() + "'") as double? ?? 0;
                            cgst = dttemp.Compute("Sum(F6)", "F2='" + ETINRow[1].ToString() + "'") as double? ?? 0;
                            sgst = dttemp.Compute("Sum(F7)", "F2='" + ETINRow[1].ToString() + "'") as double? ?? 0;
                            cess = dttemp.Compute("Sum(F8)", "F2='" + ETINRow[1].ToString() + "'") as double? ?? 0;

                            // Only the header id, the operator ID and the five sums are written;
                            // the other columns of the detail table take their defaults.
                            MySqlCommand cmdMySql1 = new MySqlCommand("Insert Into formgstr1supecosec9of5detail (Gstr1Id,ETIN,SupplierVal,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) "
                                        + " values (@Gstr1Id,@ETIN,@SupplierVal,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt) ", cnGST);
                            cmdMySql1.Parameters.AddWithValue("@Gstr1Id", obj);
                            cmdMySql1.Parameters.AddWithValue("@ETIN", ETINRow[1].ToString().Trim());
                            cmdMySql1.Parameters.AddWithValue("@SupplierVal", dblTaxableVal);
                            cmdMySql1.Parameters.AddWithValue("@IGSTAmt", igst);
                            cmdMySql1.Parameters.AddWithValue("@CGSTAmt", cgst);
                            cmdMySql1.Parameters.AddWithValue("@SGSTAmt", sgst);
                            cmdMySql1.Parameters.AddWithValue("@InvCessAmt", cess);
                            cmdMySql1.ExecuteNonQuery();
                            break;
                        }
                    }
                }
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Errors from the rollback are swallowed, so logging and the strError tag still
                // happen even when the connection itself has failed.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // Callers read strError as a comma-separated list of the sections that failed.
                strError += "SupEcoSec9Of5,";
                return false;
            }
        }
        /// <summary>
        /// Exports the "ecoa" worksheet with formulas evaluated to values and renames its columns
        /// F1..Fn, so the F1 filters do not depend on header text. It then runs the 52(TCS)
        /// importer followed by the 9(5) importer. It returns true even when either fails, leaving
        /// the failures in strError.
        /// </summary>
        public bool ImpGSTR1Aecoa()
        {
            // wb must already hold the loaded workbook.
            IWorksheet ws = wb.Worksheets["ecoa"];
            DataTable ecoaMainTable = ws.ExportDataTable(ws.UsedRange, ExcelExportDataTableOptions.ComputedFormulaValues);
            for (int i = 0; i < ecoaMainTable.Columns.Count; i++)
            {
                ecoaMainTable.Columns[i].ColumnName = String.Format("F{0}", i + 1);
            }
            // Each importer opens its own transaction, so a failed 52(TCS) import neither stops
            // nor undoes the 9(5) import.
            ImpGSTR1ASupEcoaSec52(ecoaMainTable);
            ImpGSTR1ASupEcoaSec9Of5(ecoaMainTable);
            return true;
        }
        /// <summary>
        /// Works like the 9(5) import above, but for "Liable to collect tax u/s 52(TCS)" rows of
        /// the amended sheet. It groups rows by F2, F3 and F5 and stores the original month built
        /// from F2 and F3, the original ID from F4, and F5 as ETIN.
        /// </summary>
        public bool ImpGSTR1ASupEcoaSec52(DataTable ecoaMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable dt = new DataTable();

                // If no row matches, the table is left empty and nothing is inserted.
                DataRow[] ecoaRows = ecoaMainTable.Select("TRIM(F1) is Not NULL And TRIM(F1) Not like 'Nature of Supply%' And TRIM(F1) Not like 'Summary For Amended Supplies through ECO-14A%' And TRIM(F1) ='Liable to collect tax u/s 52(TCS)'");
                dt = ecoaRows.Length > 0 ? ecoaRows.CopyToDataTable() : ecoaMainTable.Clone();
                // Only F5 is trimmed here. F2 and F3 are trimmed only where they are put into the
                // group filter, and F4 only where it is passed as a parameter.
                DataColumn[] colArrGSTR1A = dt.Columns.Cast<DataColumn>().Where(c => (c.ColumnName == "F5")).ToArray();

                foreach (DataRow row in dt.Rows)
                {
                    foreach (var col in colArrGSTR1A)
                    {
                        row.SetField(col, row.Field<string>(col).Trim());
                    }
                }

                // The connection, header lookup and header creation steps match the 9(5) import,
                // including the header insert running outside the transaction.
                if (cnGST.State == System.Data.ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmdMySql = new MySqlCommand();
                object obj;
                cmdMySql = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=" + TPClientID
                                       + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data'"
                                       + " and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmdMySql.Parameters.AddWithValue("@FilingPeriod", filingPeriod ?? "");
                obj = cmdMySql.ExecuteScalar();
                if (obj == null)
                {
                    cmdMySql = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode"
                                                          + ",CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName)"
                                                          + " Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode"
                                                          + ",@CurrentGrossTurnOver,@AppVersion,@HashCode"
                                                          + ",@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    cmdMySql.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmdMySql.Parameters.AddWithValue("@GSTIN", gstin);
                    cmdMySql.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmdMySql.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmdMySql.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmdMySql.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmdMySql.Parameters.AddWithValue("@AppVersion", "");
                    cmdMySql.Parameters.AddWithValue("@HashCode", "");
                    cmdMySql.Parameters.AddWithValue("@AppMode", "");
                    cmdMySql.Parameters.AddWithValue("@FormName", "GSTR1A");
                    obj = cmdMySql.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                // Replace mode clears the formgstr1supecoasec52detail rows of this header, keeping
                // only those flagged 'U'.
                if (AppendON == false)
                {
                    new MySqlCommand("Delete from formgstr1supecoasec52detail "
                                                + " where Gstr1Id=" + obj + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST).ExecuteNonQuery();
                }
                string SQL = "Select * from formgstr1supecoasec52detail "
                                       + " where Gstr1Id=" + obj;
                MySqlCommand cmd = new MySqlCommand(SQL, cnGST);
                MySqlDataAdapter sda = new MySqlDataAdapter(SQL, cnGST);
                DataTable dtSec52 = new DataTable("formgstr1supecoasec52detail");
                sda.Fill(dtSec52);

                // Distinct (F2, F3, F5) triples. dttemp below holds only the rows of one triple,
                // so the F5-filtered sums are per triple.
                DataTable ETINs = dt.DefaultView.ToTable(true, new string[3] { "F2", "F3", "F5" });
                dt.DefaultView.Sort = "F5 Asc";
                double taxableval = 0;
                double igst = 0;
                double cgst = 0;
                double sgst = 0;
                double cess = 0;
                int iCnt = 0;

                foreach (DataRow ETIN in ETINs.Rows)
                {
                    dblRate = "";
                    taxableval = 0;
                    dblTaxableVal = 0;
                    string fltinv = "F2='" + ETIN[0].ToString().Trim() + "' And F3='" + ETIN[1].ToString().Trim()
                                       + "' And F5='" + ETIN[2].ToString().Trim() + "'";

                    DataRow[] ETINRows = dt.Select(fltinv);
                    DataTable dttemp = dt.Clone();
                    // The amount columns here are F7..F11. They are retyped before any row is
                    // imported, as in the 9(5) import.
                    dttemp.Columns["F7"].DataType = typeof(double);
                    dttemp.Columns["F8"].DataType = typeof(double);
                    dttemp.Columns["F9"].DataType = typeof(double);
                    dttemp.Columns["F10"].DataType = typeof(double);
                    dttemp.Columns["F11"].DataType = typeof(double);

                    foreach (DataRow rw in ETINRows)
                    {
                        dttemp.ImportRow(rw);
                    }

                    // Reset for each group. When a row's F2 is empty, the year set by an earlier
                    // row of the same group is kept.
                    string orgmnth;
                    orgmnth = "";
                    foreach (DataRow ETINRow in ETINRows)
                    {
                        // January to March fall in the second calendar year of a period written
                        // like "2023-24", so they take "20" plus the part after the hyphen; other
                        // months take the part before it. An F2 without a hyphen throws in the
                        // January-March branch and sends the import to the catch.
                        MatchCollection matches = Regex.Matches(ETINRow[2].ToString(), "^(?i)(jan(uary)?|feb(ruary)?|mar(ch)?)", RegexOptions.IgnoreCase);
                        if (!string.IsNullOrEmpty(ETINRow[1].ToString()))
                        {
                            if (matches.Count > 0)
                            {
                                orgmnth = "20" + ETINRow[1].ToString().Split('-')[1];
                            }
                            else
                            {
                                orgmnth = ETINRow[1].ToString().Split('-')[0];
                            }
                        }
                        string orgmntn = "";
                        // The year 2017 only supplies a date to format. "MMM" follows the current
                        // culture's abbreviated month names, which are compared in upper case
                        // against the start of F3. Example: F2 "2023-24" with F3 "February" gives
                        // orgmnth "2024", i = 2 and orgmntn "022024", while F3 "April" gives
                        // "042023". If no month name matches, orgmntn stays empty.
                        DateTime dt1 = new DateTime(2017, 1, 1);
                        for (int i = 1; i <= 12; i++)
                        {
                            dt1 = new DateTime(2017, i, 1);
                            if (ETINRow[2].ToString().ToUpper().StartsWith(dt1.ToString("MMM").ToUpper()))
                            {
                                orgmntn = i.ToString().PadLeft(2, '0') + orgmnth;
                                break;
                            }
                        }

                        // A row counts as already stored only when its original month, original ID
                        // (F4) and operator ID (F5) all match a row in dtSec52. An empty F5 always
                        // inserts. The break limits each group to one insert.
                        if (string.IsNullOrEmpty(ETINRow[4].ToString()) || dtSec52.Select("OrginalMonth ='" + orgmntn + "' And OrginalEtin='" + ETINRow[3].ToString() + "' And ETIN = '" + ETINRow[4].ToString() + "'").Length == 0)
                        {
                            iCnt++;
                            taxableval = 0;
                            dblTaxableVal = 0;
                            taxableval = 0;
                            // The sums cover F7..F11 of the triple's rows, with DBNull becoming 0
                            // as in the 9(5) import.
                            dblTaxableVal = dttemp.Compute("Sum(F7)", "F5='" + ETINRow[4].ToString() + "'") as double? ?? 0;
                            igst = dttemp.Compute("Sum(F8)", "F5='" + ETINRow[4].ToString() + "'") as double? ?? 0;
                            cgst = dttemp.Compute("Sum(F9)", "F5='" + ETINRow[4].ToString() + "'") as double? ?? 0;
                            sgst = dttemp.Compute("Sum(F10)", "F5='" + ETINRow[4].ToString() + "'") as double? ?? 0;
                            cess = dttemp.Compute("Sum(F11)", "F5='" + ETINRow[4].ToString() + "'") as double? ?? 0;

                            MySqlCommand cmdMySql1 = new MySqlCommand("Insert Into formgstr1supecoasec52detail (Gstr1Id,OrginalEtin,OrginalMonth,ETIN,SupplierVal,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) "
                                        + " values (@Gstr1Id,@OrginalEtin,@OrginalMonth,@ETIN,@SupplierVal,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt) ", cnGST);
                            cmdMySql1.Parameters.AddWithValue("@Gstr1Id", obj);
                            cmdMySql1.Parameters.AddWithValue("@ETIN", ETINRow[4].ToString().Trim());
                            cmdMySql1.Parameters.AddWithValue("@OrginalMonth", orgmntn);
                            cmdMySql1.Parameters.AddWithValue("@OrginalEtin", ETINRow[3].ToString().Trim());
                            cmdMySql1.Parameters.AddWithValue("@SupplierVal", dblTaxableVal);
                            cmdMySql1.Parameters.AddWithValue("@IGSTAmt", igst);
                            cmdMySql1.Parameters.AddWithValue("@CGSTAmt", cgst);
                            cmdMySql1.Parameters.AddWithValue("@SGSTAmt", sgst);
                            cmdMySql1.Parameters.AddWithValue("@InvCessAmt", cess);
                            cmdMySql1.ExecuteNonQuery();
                            break;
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
                strError += "SupEcoaSec52,";
                return false;
            }
        }

        /// <summary>
        /// Same steps as the amended 52(TCS) import, but it takes "Liable to pay tax u/s 9(5)" rows
        /// and writes to formgstr1supecoasec9of5detail. The one difference is where orgmnth is
        /// declared.
        /// </summary>
        public bool ImpGSTR1ASupEcoaSec9Of5(DataTable ecoaMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable dt = new DataTable();

                // If no row matches, the table is left empty and nothing is inserted.
                DataRow[] ecoaRows = ecoaMainTable.Select("TRIM(F1) is Not NULL And TRIM(F1) Not like 'Nature of Supply%' And TRIM(F1) Not like 'Summary For Amended Supplies through ECO-14A%' And TRIM(F1) ='Liable to pay tax u/s 9(5)'");
                dt = ecoaRows.Length > 0 ? ecoaRows.CopyToDataTable() : ecoaMainTable.Clone();
                DataColumn[] colArrGSTR1A = dt.Columns.Cast<DataColumn>().Where(c => (c.ColumnName == "F5")).ToArray();

                foreach (DataRow row in dt.Rows)
                {
                    foreach (var col in colArrGSTR1A)
                    {
                        row.SetField(col, row.Field<string>(col).Trim());
                    }
                }

                if (cnGST.State == System.Data.ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmdMySql = new MySqlCommand();
                object obj;
                cmdMySql = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=" + TPClientID
                                       + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data'"
                                       + " and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmdMySql.Parameters.AddWithValue("@FilingPeriod", filingPeriod ?? "");
                obj = cmdMySql.ExecuteScalar();
                if (obj == null)
                {
                    cmdMySql = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode"
                                                          + ",CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName)"
                                                          + " Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode"
                                                          + ",@CurrentGrossTurnOver,@AppVersion,@HashCode"
                                                          + ",@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    cmdMySql.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmdMySql.Parameters.AddWithValue("@GSTIN", gstin);
                    cmdMySql.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmdMySql.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmdMySql.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmdMySql.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmdMySql.Parameters.AddWithValue("@AppVersion", "");
                    cmdMySql.Parameters.AddWithValue("@HashCode", "");
                    cmdMySql.Parameters.AddWithValue("@AppMode", "");
                    cmdMySql.Parameters.AddWithValue("@FormName", "GSTR1A");
                    obj = cmdMySql.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    new MySqlCommand("Delete from formgstr1supecoasec9of5detail "
                                                + " where Gstr1Id=" + obj + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST).ExecuteNonQuery();
                }
                string SQL = "Select * from formgstr1supecoasec9of5detail "
                                       + " where Gstr1Id=" + obj;
                MySqlCommand cmd = new MySqlCommand(SQL, cnGST);
                MySqlDataAdapter sda = new MySqlDataAdapter(SQL, cnGST);
                DataTable dtSec95 = new DataTable("formgstr1supecoasec9of5detail");
                sda.Fill(dtSec95);

                DataTable ETINs = dt.DefaultView.ToTable(true, new string[3] { "F2", "F3", "F5" });
                dt.DefaultView.Sort = "F5 Asc";
                double taxableval = 0;
                double igst = 0;
                double cgst = 0;
                double sgst = 0;
                double cess = 0;
                // Declared outside the group loop here, so a row with an empty F2 reuses the year
                // from whichever earlier row, in any group, last set it.
                string orgmnth = "";
                int iCnt = 0;

                foreach (DataRow ETIN in ETINs.Rows)
                {
                    dblRate = "";
                    taxableval = 0;
                    dblTaxableVal = 0;
                    string fltinv = "F2='" + ETIN[0].ToString().Trim() + "' And F3='" + ETIN[1].ToString().Trim()
                                       + "' And F5='" + ETIN[2].ToString().Trim() + "'";

                    DataRow[] ETINRows = dt.Select(fltinv);
                    DataTable dttemp = dt.Clone();
                    dttemp.Columns["F7"].DataType = typeof(double);
                    dttemp.Columns["F8"].DataType = typeof(double);
                    dttemp.Columns["F9"].DataType = typeof(double);
                    dttemp.Columns["F10"].DataType = typeof(double);
                    dttemp.Columns["F11"].DataType = typeof(double);

                    foreach (DataRow rw in ETINRows)
                    {
                        dttemp.ImportRow(rw);
                    }

                    foreach (DataRow ETINRow in ETINRows)
                    {
                        // The original month is derived from F2 and F3 exactly as in the 52(TCS)
                        // import; for example, "2023-24" with "March" yields "032024".
                        MatchCollection matches = Regex.Matches(ETINRow[2].ToString(), "^(?i)(jan(uary)?|feb(ruary)?|mar(ch)?)", RegexOptions.IgnoreCase);
                        if (!string.IsNullOrEmpty(ETINRow[1].ToString()))
                        {
                            if (matches.Count > 0)
                            {
                                orgmnth = "20" + ETINRow[1].ToString().Split('-')[1];
                            }
                            else
                            {
                                orgmnth = ETINRow[1].ToString().Split('-')[0];
                            }
                        }
                        string orgmntn = "";
                        DateTime dt1 = new DateTime(2017, 1, 1);
                        for (int i = 1; i <= 12; i++)
                        {
                            dt1 = new DateTime(2017, i, 1);
                            if (ETINRow[2].ToString().ToUpper().StartsWith(dt1.ToString("MMM").ToUpper()))
                            {
                                orgmntn = i.ToString().PadLeft(2, '0') + orgmnth;
                                break;
                            }
                        }

                        // Duplicates are judged against dtSec95 by original month, original ID and
                        // operator ID. An empty F5 always inserts, and the break keeps it to one
                        // row per group.
                        if (string.IsNullOrEmpty(ETINRow[4].ToString()) || dtSec95.Select("OrginalMonth ='" + orgmntn + "' And OrginalEtin='" + ETINRow[3].ToString() + "' And ETIN = '" + ETINRow[4].ToString() + "'").Length == 0)
                        {
                            iCnt++;
                            taxableval = 0;
                            dblTaxableVal = 0;
                            taxableval = 0;
                            dblTaxableVal = dttemp.Compute("Sum(F7)", "F5='" + ETINRow[4].ToString() + "'") as double? ?? 0;
                            igst = dttemp.Compute("Sum(F8)", "F5='" + ETINRow[4].ToString() + "'") as double? ?? 0;
                            cgst = dttemp.Compute("Sum(F9)", "F5='" + ETINRow[4].ToString() + "'") as double? ?? 0;
                            sgst = dttemp.Compute("Sum(F10)", "F5='" + ETINRow[4].ToString() + "'") as double? ?? 0;
                            cess = dttemp.Compute("Sum(F11)", "F5='" + ETINRow[4].ToString() + "'") as double? ?? 0;

                            MySqlCommand cmdMySql1 = new MySqlCommand("Insert Into formgstr1supecoasec9of5detail (Gstr1Id,OrginalEtin,OrginalMonth,ETIN,SupplierVal,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) "
                                        + " values (@Gstr1Id,@OrginalEtin,@OrginalMonth,@ETIN,@SupplierVal,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt) ", cnGST);
                            cmdMySql1.Parameters.AddWithValue("@Gstr1Id", obj);
                            cmdMySql1.Parameters.AddWithValue("@OrginalEtin", ETINRow[3].ToString().Trim());
                            cmdMySql1.Parameters.AddWithValue("@OrginalMonth", orgmntn);
                            cmdMySql1.Parameters.AddWithValue("@ETIN", ETINRow[4].ToString().Trim());
                            cmdMySql1.Parameters.AddWithValue("@SupplierVal", dblTaxableVal);
                            cmdMySql1.Parameters.AddWithValue("@IGSTAmt", igst);
                            cmdMySql1.Parameters.AddWithValue("@CGSTAmt", cgst);
                            cmdMySql1.Parameters.AddWithValue("@SGSTAmt", sgst);
                            cmdMySql1.Parameters.AddWithValue("@InvCessAmt", cess);
                            cmdMySql1.ExecuteNonQuery();
                            break;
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
                // This tag identifies the amended 9(5) section in strError.
                strError += "SupEcoaSec9Of5,";
                return false;
            }
        }


        /// <summary>
        /// Exports the "ecob2b" worksheet and renames its columns F1..Fn. The table is passed to
        /// ImpGSTR1AEcomB2B only when some row holds the text "Rate" in F10; otherwise nothing is
        /// imported. It returns true in both cases and ignores the callee's result.
        /// </summary>
        public bool ImpGSTR1Aecob2b()
        {
            IWorksheet ws = wb.Worksheets["ecob2b"];
            // Unlike the ecoa export, this export does not pass ComputedFormulaValues.
            DataTable ecob2bMainTable = ws.ExportDataTable(ws.UsedRange, ExcelExportDataTableOptions.None);
            for (int i = 0; i < ecob2bMainTable.Columns.Count; i++)
            {
                ecob2bMainTable.Columns[i].ColumnName = String.Format("F{0}", i + 1);
            }

            // The test matches F10 text exactly, so a sheet whose F10 heading differs in case or
            // spacing is skipped.
            if (ecob2bMainTable.Select("F10 = 'Rate'").Length != 0)
            {
                ImpGSTR1AEcomB2B(ecob2bMainTable);
            }

            return true;
        }

    }
}
