/*
 * Imports four GSTR1 sheets from the workbook in `wb` (hsn(b2b), hsn(b2c), docs and eco) into
 * MySQL tables on `cnGST`. Each import follows the same path. It exports the sheet's used range to
 * a DataTable, renames the columns by position to F1..Fn and filters out blank and heading rows.
 * It then finds or creates the 'Saved Data' FormGstr1 header for `TPClientID` and `filingPeriod`
 * and begins a transaction. Unless `AppendON` is set, it clears earlier rows, inserts aggregated
 * or mapped rows and commits. On any exception it rolls back, logs through `Logger.DBError`,
 * appends a sheet tag to the shared `strError` and returns false.
 */
using Caliburn.Micro;
using PrideTor;
using MySql.Data.MySqlClient;
using RestSharp;
using Syncfusion.XlsIO;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using EvviTo.Controls;
using Task = System.Threading.Tasks.Task;
using System.Xaml.Schema;
using GenerateUDIN;
using System.Windows;
using Newtonsoft.Json;

namespace EvviTo
{
    /// <summary>
    /// Used to load all data from sales register & items from excel without office interop
    /// </summary>
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, INotifyPropertyChanged
    {

        /// <summary>
        /// Prepares gstr1 hsn b2b summary
        /// grouped by hsn/sac, uqc and rate
        /// and pushes to gstr1 hsn b2b summary
        /// </summary>
        /// <returns></returns>
        public bool ImpGSTR1hsnb2b()
        {
            // Stays null until BeginTransaction runs, so the catch block can tell whether there is
            // a transaction to roll back.
            MySqlTransaction tx = null;
            try
            {
                var ws = wb.Worksheets["hsn(b2b)"];
                // With ExcelExportDataTableOptions.None the first row is not used as column names,
                // so heading rows arrive as ordinary data and have to be filtered out below.
                DataTable data = ws.ExportDataTable(ws.UsedRange, ExcelExportDataTableOptions.None);

                //Change Col Name
                for (int i = 0; i < data.Columns.Count; i++)
                {
                    // Positional names let the filter strings refer to columns whatever the sheet
                    // headings say; the third column, for example, is always F3.
                    data.Columns[i].ColumnName = $"F{i + 1}";
                }

                var data1 = new DataTable();
                // Keeps rows that have an HSN code in F1 and a unit in F3, and drops the heading
                // row, whose F3 reads 'UQC'. If no row is left, CopyToDataTable throws
                // InvalidOperationException. The catch then reports HSN-B2B and returns false,
                // before any transaction exists.
                data1 = data.Select("F1 IS NOT NULL And F3 IS NOT NULL AND F3 <> 'UQC'").CopyToDataTable();//Skip UQC in UOM


                // The connection is opened only when closed and is not closed here, so later
                // imports reuse it.
                if (cnGST.State == System.Data.ConnectionState.Closed)
                    cnGST.Open();

                MySqlCommand cmd = new MySqlCommand();
                int sNo = 0;
                double dblTotalTaxableVal, dblTotalInvVal, dblTotIGSTAmt, dblTotCGSTAmt, dblTotSGSTAmt, dblTotCessAmt, dblQuantity;
                dblTotalTaxableVal = 0;
                dblTotalInvVal = 0;
                dblTotIGSTAmt = 0;
                dblTotCGSTAmt = 0;
                dblTotSGSTAmt = 0;
                dblTotCessAmt = 0;
                dblQuantity = 0;

                // ExecuteScalar returns the first column of the first row. With several matching
                // headers, the order by picks the lowest Gstr1Id. With none it returns null and a
                // header is created below.
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                var gstr1Id = cmd.ExecuteScalar();

                if (gstr1Id == null)
                {
                    // The batch inserts a header with zero turnovers and blank version fields, and
                    // its second statement returns the new key, which ExecuteScalar hands back.
                    // This runs before BeginTransaction, so a later rollback does not remove the
                    // header.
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
                // Deletes and inserts from here to Commit are undone together if any step throws.
                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    // Rows whose ctlUploadFlag is 'U' survive a re-import. When AppendON is set
                    // nothing is deleted. Groups already stored are skipped below.
                    cmd = new MySqlCommand("Delete from formgstr1hsnb2bsummary  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                    cmd.ExecuteNonQuery();
                }

                // Loads the rows that remain after the delete (all stored rows when AppendON is
                // set) into memory, so each group can be checked against them without another
                // query.
                string Selqry = "Select * from formgstr1hsnb2bsummary  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(Selqry, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                MySqlDataAdapter da = new MySqlDataAdapter(cmd);
                DataTable dtInvMaster = new DataTable("formgstr1hsnb2bsummary");
                da.Fill(dtInvMaster);
                // HSN codes are trimmed before the distinct grouping, so " 1001" and "1001" fall
                // into one group and match stored HsnSac values.
                foreach (DataRow row in data1.Rows)
                    row[0] = row[0].ToString().Trim();

                //Get Only HsnSac by Distinct
                foreach (DataRow row in data1.DefaultView.ToTable(true, "F1", "F3", "F6").Rows)
                {
                    // Each distinct (HSN F1, unit F3, rate F6) triple becomes one summary row, so
                    // the totals restart at zero per group. For example, three sheet rows for 1001
                    // / KGS-KILOGRAMS / 18 with quantities 2, 3 and 5 give one row with Quantity
                    // 10.
                    dblTotalTaxableVal = 0;
                    dblTotalInvVal = 0;
                    dblTotIGSTAmt = 0;
                    dblTotCGSTAmt = 0;
                    dblTotSGSTAmt = 0;
                    dblTotCessAmt = 0;
                    dblQuantity = 0;
                    // SNo is incremented before the skip test, so skipped groups leave gaps: if
                    // the second group is already stored, the inserted rows get SNo 1 and 3. The
                    // test uses the same unit rule as the insert (NA for codes starting with "99",
                    // otherwise the text before the first hyphen), and it treats a blank rate as
                    // 0, written with the invariant culture so the decimal separator is always a
                    // dot.
                    sNo = sNo + 1;
                    // A group is skipped if a stored row has the same HSN code, unit and rate.
                    if (dtInvMaster.Select("HsnSac = '" + row[0].ToString().Replace("'", "''") + "' AND UnitOfMeasure = '" + (row[0].ToString().StartsWith("99") ? "NA" : row[1].ToString().Split('-')[0].Replace("'", "''")) + "' AND Isnull(Rate,0) = " + Convert.ToDouble(string.IsNullOrEmpty(row[2].ToString()) ? 0 : row[2]).ToString(System.Globalization.CultureInfo.InvariantCulture)).Length != 0)
                    { continue; }

                    // Sums every sheet row whose F1, F6 and F3 text equals the group's values.
                    // Isnull turns a missing cell into '' before the comparison.
                    foreach (DataRow row1 in data1.Select("Isnull(F1,'')= '" + row[0].ToString() + "' AND Isnull(F6,'')= '" + row[2].ToString() + "' AND Isnull(F3,'')= '" + row[1].ToString() + "'"))
                    {
                        dblQuantity = dblQuantity + Convert.ToDouble(string.IsNullOrEmpty(row1["F4"].ToString()) ? 0 : row1["F4"]);
                        dblTotalInvVal = dblTotalInvVal + Convert.ToDouble(string.IsNullOrEmpty(row1["F5"].ToString()) ? 0 : row1["F5"]);
                        dblTotalTaxableVal = dblTotalTaxableVal + Convert.ToDouble(string.IsNullOrEmpty(row1["F7"].ToString()) ? 0 : row1["F7"]);
                        dblTotIGSTAmt = dblTotIGSTAmt + Convert.ToDouble(string.IsNullOrEmpty(row1["F8"].ToString()) ? 0 : row1["F8"]);
                        dblTotCGSTAmt = dblTotCGSTAmt + Convert.ToDouble(string.IsNullOrEmpty(row1["F9"].ToString()) ? 0 : row1["F9"]);
                        dblTotSGSTAmt = dblTotSGSTAmt + Convert.ToDouble(string.IsNullOrEmpty(row1["F10"].ToString()) ? 0 : row1["F10"]);
                        dblTotCessAmt = dblTotCessAmt + Convert.ToDouble(string.IsNullOrEmpty(row1["F11"].ToString()) ? 0 : row1["F11"]);
                    }

                    cmd = new MySqlCommand("Insert Into formgstr1hsnb2bsummary (Gstr1Id,SNo,HsnSac,Description,UnitOfMeasure,Quantity,TotalValue,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,Rate) values (@Gstr1Id,@SNo,@HsnSac,@Description,@UnitOfMeasure,@Quantity,@TotalValue,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@Rate)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                    cmd.Parameters.AddWithValue("@HsnSac", row[0]);
                    cmd.Parameters.AddWithValue("@SNo", sNo);
                    cmd.Parameters.AddWithValue("@Description", "");

                    // Codes starting with "99" are stored with unit NA. Any other code keeps the
                    // part of the unit before the first hyphen, so "KGS-KILOGRAMS" becomes "KGS",
                    // and a unit with no hyphen is kept whole.
                    if (!String.IsNullOrEmpty((row[0].ToString())) && (row[0].ToString().StartsWith("99")))
                    {
                        cmd.Parameters.AddWithValue("@UnitOfMeasure", "NA");
                    }
                    else
                    {
                        cmd.Parameters.AddWithValue("@UnitOfMeasure", row[1].ToString().Split('-')[0]);
                    }
                    cmd.Parameters.AddWithValue("@Quantity", dblQuantity);
                    cmd.Parameters.AddWithValue("@TotalValue", dblTotalInvVal);
                    cmd.Parameters.AddWithValue("@TaxableValue", dblTotalTaxableVal);
                    cmd.Parameters.AddWithValue("@IGSTAmt", dblTotIGSTAmt);
                    cmd.Parameters.AddWithValue("@CGSTAmt", dblTotCGSTAmt);
                    cmd.Parameters.AddWithValue("@SGSTAmt", dblTotSGSTAmt);
                    cmd.Parameters.AddWithValue("@InvCessAmt", dblTotCessAmt);
                    // A blank rate cell is stored as 0, matching the value the skip test compares
                    // against.
                    cmd.Parameters.AddWithValue("@Rate", Convert.ToDouble(string.IsNullOrEmpty(row[2].ToString()) ? 0 : row[2]));

                    cmd.ExecuteNonQuery();
                }
                // Committing only after every group is inserted means a failure part way leaves
                // none of this run's deletes or inserts behind.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Errors from Rollback itself are swallowed so that the original exception is the
                // one logged.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // strError collects one comma-terminated tag per failed sheet, for example
                // "HSN-B2B,DOCS," after two failures.
                strError = strError + "HSN-B2B,";
                return false;
            }
        }



        /// <summary>
        /// Follows the same steps as ImpGSTR1hsnb2b, but reads the hsn(b2c) sheet, writes to
        /// formgstr1hsnb2csummary and reports failures as HSN-B2C.
        /// </summary>
        public bool ImpGSTR1hsnb2c()
        {
            MySqlTransaction tx = null;
            try
            {
                // A missing sheet name or an export failure is caught below and reported like any
                // other error of this import.
                var ws = wb.Worksheets["hsn(b2c)"];
                DataTable data = ws.ExportDataTable(ws.UsedRange, ExcelExportDataTableOptions.None);

                //Change Col Name
                for (int i = 0; i < data.Columns.Count; i++)
                {
                    data.Columns[i].ColumnName = $"F{i + 1}";
                }

                var data1 = new DataTable();
                // If the sheet holds no data rows this throws, and the method returns false before
                // a transaction begins.
                data1 = data.Select("F1 IS NOT NULL And F3 IS NOT NULL AND F3 <> 'UQC'").CopyToDataTable();//Skip UQC    in UOM


                if (cnGST.State == System.Data.ConnectionState.Closed)
                    cnGST.Open();

                MySqlCommand cmd = new MySqlCommand();
                int sNo = 0;
                double dblTotalTaxableVal, dblTotalInvVal, dblTotIGSTAmt, dblTotCGSTAmt, dblTotSGSTAmt, dblTotCessAmt, dblQuantity;
                dblTotalTaxableVal = 0;
                dblTotalInvVal = 0;
                dblTotIGSTAmt = 0;
                dblTotCGSTAmt = 0;
                dblTotSGSTAmt = 0;
                dblTotCessAmt = 0;
                dblQuantity = 0;

                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                var gstr1Id = cmd.ExecuteScalar();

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
                if (!AppendON)
                {
                    // Rows flagged 'U' in ctlUploadFlag are kept, so their groups are skipped by
                    // the lookup against dtInvMaster below.
                    cmd = new MySqlCommand("Delete from formgstr1hsnb2csummary  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                    cmd.ExecuteNonQuery();
                }

                string Selqry = "Select * from formgstr1hsnb2csummary  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(Selqry, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                MySqlDataAdapter da = new MySqlDataAdapter(cmd);
                DataTable dtInvMaster = new DataTable("formgstr1hsnb2csummary");
                da.Fill(dtInvMaster);
                // Trimming happens after the filter and before grouping, so the trimmed code is
                // what the skip test, the sums and HsnSac all see.
                foreach (DataRow row in data1.Rows)
                    row[0] = row[0].ToString().Trim();

                //Get Only HsnSac by Distinct
                foreach (DataRow row in data1.DefaultView.ToTable(true, "F1", "F3", "F6").Rows)
                {
                    dblTotalTaxableVal = 0;
                    dblTotalInvVal = 0;
                    dblTotIGSTAmt = 0;
                    dblTotCGSTAmt = 0;
                    dblTotSGSTAmt = 0;
                    dblTotCessAmt = 0;
                    dblQuantity = 0;
                    sNo = sNo + 1;
                    // A group is skipped if a stored row has the same HSN code, unit and rate.
                    if (dtInvMaster.Select("HsnSac = '" + row[0].ToString().Replace("'", "''") + "' AND UnitOfMeasure = '" + (row[0].ToString().StartsWith("99") ? "NA" : row[1].ToString().Split('-')[0].Replace("'", "''")) + "' AND Isnull(Rate,0) = " + Convert.ToDouble(string.IsNullOrEmpty(row[2].ToString()) ? 0 : row[2]).ToString(System.Globalization.CultureInfo.InvariantCulture)).Length != 0)
                    { continue; }

                    // The group's own F1, F6 and F3 values are used as text in the filter, so only
                    // rows identical to the distinct triple are summed.
                    foreach (DataRow row1 in data1.Select("Isnull(F1,'')= '" + row[0].ToString() + "' AND Isnull(F6,'')= '" + row[2].ToString() + "' AND Isnull(F3,'')= '" + row[1].ToString() + "'"))
                    {
                        dblQuantity = dblQuantity + Convert.ToDouble(string.IsNullOrEmpty(row1["F4"].ToString()) ? 0 : row1["F4"]);
                        dblTotalInvVal = dblTotalInvVal + Convert.ToDouble(string.IsNullOrEmpty(row1["F5"].ToString()) ? 0 : row1["F5"]);
                        dblTotalTaxableVal = dblTotalTaxableVal + Convert.ToDouble(string.IsNullOrEmpty(row1["F7"].ToString()) ? 0 : row1["F7"]);
                        dblTotIGSTAmt = dblTotIGSTAmt + Convert.ToDouble(string.IsNullOrEmpty(row1["F8"].ToString()) ? 0 : row1["F8"]);
                        dblTotCGSTAmt = dblTotCGSTAmt + Convert.ToDouble(string.IsNullOrEmpty(row1["F9"].ToString()) ? 0 : row1["F9"]);
                        dblTotSGSTAmt = dblTotSGSTAmt + Convert.ToDouble(string.IsNullOrEmpty(row1["F10"].ToString()) ? 0 : row1["F10"]);
                        dblTotCessAmt = dblTotCessAmt + Convert.ToDouble(string.IsNullOrEmpty(row1["F11"].ToString()) ? 0 : row1["F11"]);
                    }

                    cmd = new MySqlCommand("Insert Into formgstr1hsnb2csummary (Gstr1Id,SNo,HsnSac,Description,UnitOfMeasure,Quantity,TotalValue,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,Rate) values (@Gstr1Id,@SNo,@HsnSac,@Description,@UnitOfMeasure,@Quantity,@TotalValue,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@Rate)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                    cmd.Parameters.AddWithValue("@HsnSac", row[0]);
                    cmd.Parameters.AddWithValue("@SNo", sNo);
                    cmd.Parameters.AddWithValue("@Description", "");

                    if (!String.IsNullOrEmpty((row[0].ToString())) && (row[0].ToString().StartsWith("99")))
                    {
                        cmd.Parameters.AddWithValue("@UnitOfMeasure", "NA");
                    }
                    else
                    {
                        cmd.Parameters.AddWithValue("@UnitOfMeasure", row[1].ToString().Split('-')[0]);
                    }
                    cmd.Parameters.AddWithValue("@Quantity", dblQuantity);
                    cmd.Parameters.AddWithValue("@TotalValue", dblTotalInvVal);
                    cmd.Parameters.AddWithValue("@TaxableValue", dblTotalTaxableVal);
                    cmd.Parameters.AddWithValue("@IGSTAmt", dblTotIGSTAmt);
                    cmd.Parameters.AddWithValue("@CGSTAmt", dblTotCGSTAmt);
                    cmd.Parameters.AddWithValue("@SGSTAmt", dblTotSGSTAmt);
                    cmd.Parameters.AddWithValue("@InvCessAmt", dblTotCessAmt);
                    cmd.Parameters.AddWithValue("@Rate", Convert.ToDouble(string.IsNullOrEmpty(row[2].ToString()) ? 0 : row[2]));

                    // One insert per group. It runs on the shared connection, and the Commit below
                    // covers it together with the delete.
                    cmd.ExecuteNonQuery();

                }
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // The tag distinguishes this sheet's failure from the B2B one in the accumulated
                // strError.
                strError = strError + "HSN-B2C,";
                return false;
            }
        }

        /// <summary>
        /// Prepares gstr1 docs
        /// 
        /// and pushes to gstr1 docs
        /// </summary>
        /// <returns></returns>
        public bool ImpGSTR1docs()
        {
            // Holds the transaction so the catch can roll back only when one was started.
            MySqlTransaction tx = null;
            try
            {
                var ws = wb.Worksheets["docs"];
                DataTable data = ws.ExportDataTable(ws.UsedRange, ExcelExportDataTableOptions.None);

                //Change Col Name
                for (int i = 0; i < data.Columns.Count; i++)
                {
                    data.Columns[i].ColumnName = $"F{i + 1}";
                }

                var data1 = new DataTable();
                // Keeps rows with a document nature in F1 and sorts them by F1 ascending, so rows
                // of the same nature sit next to each other for the serial counter below. Heading
                // rows pass this filter and are skipped inside the loop. An empty result makes
                // CopyToDataTable throw.
                data1 = data.Select("F1 IS NOT NULL","F1").CopyToDataTable();

                if (cnGST.State == System.Data.ConnectionState.Closed)
                    cnGST.Open();

                MySqlCommand cmd = new MySqlCommand();
                // strDocumentNo holds the trimmed nature of the previous inserted row, and
                // iSerialNo counts rows within a run of the same nature.
                string strDocumentNo = "";
                int iSerialNo= 1;

                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                var gstr1Id = cmd.ExecuteScalar();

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
                if (!AppendON)
                {
                    // Unlike the HSN and ECO imports, this delete has no ctlUploadFlag condition,
                    // so all stored document rows for the header are removed unless AppendON is
                    // set.
                    cmd = new MySqlCommand("Delete from formgstr1docissued  where Gstr1Id=@Gstr1Id", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                    cmd.ExecuteNonQuery();
                }

                foreach (DataRow row in data1.Rows)
                {
                    if (data1.Rows.IndexOf(row) >= 0)
                    {
                        // The command is built for every row but executed only for rows that pass
                        // the heading check below.
                        cmd = new MySqlCommand("Insert Into formgstr1docissued (Gstr1Id,DocumentNo,SerialNo,FromSerailNo,ToSerialNo,TotalNo,NetIssue,Cancelled) values (@Gstr1Id,@DocumentNo,@SerialNo,@FromSerailNo,@ToSerialNo,@TotalNo,@NetIssue,@Cancelled)", cnGST);
                        // Skips the sheet's title and heading rows. Both spellings of "Nature of
                        // Document", with one or two spaces, are listed because the comparison is
                        // exact and untrimmed.
                        if (row[0].ToString() != "Nature  of Document" && row[0].ToString() != "Nature of Document" && row[0].ToString() != "Summary of documents issued during the tax period (13)")
                        {
                            cmd.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                            // Since the rows are sorted by nature, this numbers each run from 1.
                            // For example, Credit Note, Credit Note, Debit Note receive SerialNo
                            // 1, 2, 1. Skipped heading rows neither reset nor advance the counter.
                            if (strDocumentNo.ToString().Trim() == row[0].ToString().Trim())
                            {
                                iSerialNo = iSerialNo + 1;
                            }
                            else
                            {
                                iSerialNo = 1;
                            }
                            // The code below matches the trimmed nature text exactly and
                            // case-sensitively against twelve fixed descriptions and stores codes
                            // "1" to "12" as strings. Any other text is stored as "0".
                            strDocumentNo = row[0].ToString().Trim();

                            //Get DocumentTypeCode
                            if (row[0].ToString().Trim() == "Invoices for outward supply")
                            { cmd.Parameters.AddWithValue("@DocumentNo", "1"); }
                            else if (row[0].ToString().Trim() == "Invoices for inward supply from unregistered person")
                            { cmd.Parameters.AddWithValue("@DocumentNo", "2"); }
                            else if (row[0].ToString().Trim() == "Revised Invoice")
                            { cmd.Parameters.AddWithValue("@DocumentNo", "3"); }
                            else if (row[0].ToString().Trim() == "Debit Note")
                            { cmd.Parameters.AddWithValue("@DocumentNo", "4"); }
                            else if (row[0].ToString().Trim() == "Credit Note")
                            { cmd.Parameters.AddWithValue("@DocumentNo", "5"); }
                            else if (row[0].ToString().Trim() == "Receipt Voucher")
                            { cmd.Parameters.AddWithValue("@DocumentNo", "6"); }
                            else if (row[0].ToString().Trim() == "Payment Voucher")
                            { cmd.Parameters.AddWithValue("@DocumentNo", "7"); }
                            else if (row[0].ToString().Trim() == "Refund Voucher")
                            { cmd.Parameters.AddWithValue("@DocumentNo", "8"); }
                            else if (row[0].ToString().Trim() == "Delivery Challan for job work")
                            { cmd.Parameters.AddWithValue("@DocumentNo", "9"); }
                            else if (row[0].ToString().Trim() == "Delivery Challan for supply on approval")
                            { cmd.Parameters.AddWithValue("@DocumentNo", "10"); }
                            else if (row[0].ToString().Trim() == "Delivery Challan in case of liquid gas")
                            { cmd.Parameters.AddWithValue("@DocumentNo", "11"); }
                            else if (row[0].ToString().Trim() == "Delivery Challan in case other than by way of supply (excluding at S no. 9 to 11)")
                            { cmd.Parameters.AddWithValue("@DocumentNo", "12"); }
                            else //Unknown nature of document
                            { cmd.Parameters.AddWithValue("@DocumentNo", "0"); }

                            cmd.Parameters.AddWithValue("@SerialNo", iSerialNo);
                            // The from and to serial numbers are passed as raw cell values without
                            // conversion.
                            cmd.Parameters.AddWithValue("@FromSerailNo", row[1]);
                            cmd.Parameters.AddWithValue("@ToSerialNo", row[2]);
                            
                            // Blank counts become 0. Text that is not an integer makes
                            // Convert.ToInt64 throw, and the whole sheet is rolled back.
                            Int64 iTotalNo = Convert.ToInt64(string.IsNullOrEmpty(row[3].ToString()) ? 0 : row[3]);
                            Int64 iTotCanOrRej = Convert.ToInt64(string.IsNullOrEmpty(row[4].ToString()) ? 0 : row[4]);

                            cmd.Parameters.AddWithValue("@TotalNo", iTotalNo);
                            cmd.Parameters.AddWithValue("@Cancelled", iTotCanOrRej);

                            // NetIssue is the total minus the cancelled count, so 100 issued with
                            // 4 cancelled stores 96. A cancelled count above the total gives a
                            // negative value.
                            cmd.Parameters.AddWithValue("@NetIssue", (iTotalNo - iTotCanOrRej));


                            cmd.ExecuteNonQuery();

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
                strError = strError + "DOCS,";
                return false;
            }
        }

        /// <summary>
        /// Reads the gstr1 eco sheet
        /// and imports supplies through e-commerce operators u/s 52 and u/s 9(5)
        /// </summary>
        /// <returns></returns>
        public bool ImpGSTR1eco()
        {
            // With ColumnNames the first used row supplies the column names and is not exported as
            // data. The renaming below then replaces those names with F1..Fn.
            var ws = wb.Worksheets["eco"];
            DataTable ecoMainTable = ws.ExportDataTable(ws.UsedRange, ExcelExportDataTableOptions.ColumnNames);

            //Change Col Name
            for (int i = 0; i < ecoMainTable.Columns.Count; i++)
            {
                ecoMainTable.Columns[i].ColumnName = $"F{i + 1}";
            }

            // Both imports read the same renamed table. Their return values are not checked, so a
            // failure shows only in strError, and this method returns true unless the sheet lookup
            // or export throws.
            ImpGSTR1SupEcoSec52(ecoMainTable);
            ImpGSTR1SupEcoSec9Of5(ecoMainTable);

            return true;
        }

        /// <summary>
        /// Prepares gstr1 eco sup tcs 52
        /// summed per e-commerce operator gstin (etin)
        /// and pushes to gstr1 eco sec 52 detail
        /// </summary>
        /// <param name="ecoMainTable"></param>
        /// <returns></returns>
        public bool ImpGSTR1SupEcoSec52(DataTable ecoMainTable)
        {
            // Rows whose nature of supply is not exactly 'Liable to collect tax u/s 52(TCS)' after
            // trimming are ignored. No such rows leaves the table empty, so nothing is inserted
            // and saved rows are cleared as usual.
            MySqlTransaction tx = null;
            try
            {
                // Select the rows liable to collect tax u/s 52
                DataTable ecoSec52Table = new DataTable();

                DataRow[] ecoRows = ecoMainTable.Select("TRIM(F1) is Not NULL And TRIM(F1) Not like 'Nature of Supply%' And TRIM(F1) Not like 'Summary For Supplies through ECO-14%' And TRIM(F1) ='Liable to collect tax u/s 52(TCS)'");
                // Cloning when nothing matches avoids the exception CopyToDataTable raises on an
                // empty array, and keeps the F columns that the code below refers to.
                ecoSec52Table = ecoRows.Length > 0 ? ecoRows.CopyToDataTable() : ecoMainTable.Clone();
                
                //Trim ETIN column
                var strDataCol = ecoSec52Table.Columns.Cast<DataColumn>().Where(c => c.ColumnName == "F2").ToArray();

                // Each ETIN in F2 is trimmed so that the distinct list, the per-ETIN filters and
                // the stored ETIN values compare equal.
                foreach (DataRow row in ecoSec52Table.Rows)
                {
                    foreach (DataColumn col in strDataCol)
                    {
                        row.SetField(col, row.Field<string>(col).Trim());
                    }
                }

                // Per-ETIN totals; the taxable value goes into the class field dblTaxableVal.
                double dblTotalIGSTAmt, dblTotalSGSTAmt, dblTotalCGSTAmt, dblTotalCessAmt;

                if (cnGST.State == System.Data.ConnectionState.Closed)
                    cnGST.Open();

                MySqlCommand cmd = new MySqlCommand();

                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                var gstr1Id = cmd.ExecuteScalar();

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
                // When AppendON is set, nothing is deleted, and any ETIN already stored is not
                // inserted again.
                if (!AppendON)
                {
                    cmd = new MySqlCommand("Delete from formgstr1supecosec52detail  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                    cmd.ExecuteNonQuery();
                }

                // Loads the rows that survived the delete, so ETINs already saved can be
                // recognised in memory.
                string Selqry = "Select * from formgstr1supecosec52detail  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(Selqry, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                MySqlDataAdapter da = new MySqlDataAdapter(cmd);
                DataTable dtInvMaster = new DataTable("formgstr1supecosec52detail");
                da.Fill(dtInvMaster);

                // One distinct row per ETIN, so each operator produces at most one detail record.
                DataTable distData = ecoSec52Table.DefaultView.ToTable(true, "F2");
                ecoSec52Table.DefaultView.Sort = "F2 Asc";

                foreach (DataRow key in distData.Rows)
                {
                    // dblRate and dblTaxableVal are class-level fields, reset here for each ETIN.
                    dblRate = "";
                    dblTotalIGSTAmt = 0;
                    dblTotalSGSTAmt = 0;
                    dblTotalCGSTAmt = 0;
                    dblTotalCessAmt = 0;
                    dblTaxableVal = 0;

                    DataRow[] dr;
                    // The filter selects every sheet row for this ETIN, and those rows are copied
                    // into the typed clone below.
                    String expression = "F2='" + key[0].ToString().Trim() + "'";
                    dr = ecoSec52Table.Select(expression);

                    // The clone keeps the structure but retypes the amount columns F4–F8 as
                    // double. ImportRow then converts the cell text, and Compute("Sum(...)")
                    // returns a double, or no value when every cell is blank, which counts as 0.
                    // Text that cannot be converted throws.
                    DataTable dtCloned = ecoSec52Table.Clone(); //just structure, no data
                    dtCloned.Columns["F4"].DataType = typeof(double);
                    dtCloned.Columns["F5"].DataType = typeof(double);
                    dtCloned.Columns["F6"].DataType = typeof(double);
                    dtCloned.Columns["F7"].DataType = typeof(double);
                    dtCloned.Columns["F8"].DataType = typeof(double);

                    // Only this ETIN's rows are imported, so the clone's sums cover one operator.
                    foreach (DataRow row in dr)
                        dtCloned.ImportRow(row);

                    foreach (DataRow row in dr)
                    {

                        //if ETIN is empty or not already saved
                        if (string.IsNullOrEmpty(row[1].ToString()) || dtInvMaster.Select("ETIN = '" + row[1].ToString() + "'").Length == 0)
                        {
                            
                            // For the first row whose ETIN is blank or not yet stored, the code
                            // sums F4 to F8 over all of that ETIN's rows, inserts one record and
                            // stops. For example, rows with F4 values 1000 and 500 give
                            // SupplierVal 1500. If the ETIN is already stored, every row fails the
                            // check and nothing is inserted for it.
                            dblTaxableVal = 0;
                            dblTotalCessAmt = 0;
                            dblTotalCGSTAmt = 0;
                            dblTaxableVal = dtCloned.Compute("Sum(F4)", "F2='" + row[1].ToString() + "'") as double? ?? 0;
                            dblTotalIGSTAmt = dtCloned.Compute("Sum(F5)", "F2='" + row[1].ToString() + "'") as double? ?? 0;
                            dblTotalCGSTAmt = dtCloned.Compute("Sum(F6)", "F2='" + row[1].ToString() + "'") as double? ?? 0;
                            dblTotalSGSTAmt = dtCloned.Compute("Sum(F7)", "F2='" + row[1].ToString() + "'") as double? ?? 0;
                            dblTotalCessAmt = dtCloned.Compute("Sum(F8)", "F2='" + row[1].ToString() + "'") as double? ?? 0;

                            // Column roles: F4 supplier value, F5 IGST, F6 CGST, F7 SGST and F8
                            // cess. F3 is not read.
                            MySqlCommand invDetcmd = new MySqlCommand("Insert Into formgstr1supecosec52detail (Gstr1Id,ETIN,SupplierVal,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) values (@Gstr1Id,@ETIN,@SupplierVal,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt) ", cnGST);
                            invDetcmd.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                            invDetcmd.Parameters.AddWithValue("@ETIN", row[1].ToString().Trim());
                            invDetcmd.Parameters.AddWithValue("@SupplierVal", dblTaxableVal);
                            invDetcmd.Parameters.AddWithValue("@IGSTAmt", dblTotalIGSTAmt);
                            invDetcmd.Parameters.AddWithValue("@CGSTAmt", dblTotalCGSTAmt);
                            invDetcmd.Parameters.AddWithValue("@SGSTAmt", dblTotalSGSTAmt);
                            invDetcmd.Parameters.AddWithValue("@InvCessAmt", dblTotalCessAmt);                            

                            invDetcmd.ExecuteNonQuery();
                            // Leaves the row loop after one insert, since the sums already cover
                            // every row of this ETIN.
                            break;

                        }

                    }

                    

                }

                // All inserts, and the delete when AppendON is off, become permanent together.
                tx.Commit();
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = strError + "SupEcoSec52,";
                return false;
            }
            // Reached only after Commit succeeds; every failure path returns false from the catch.
            return true;
        }
    }
}
