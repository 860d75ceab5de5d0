/*
 * Imports B2B and amended B2B invoice rows from spreadsheet data into the MySQL tables
 * formgstr1b2binv and formgstr1b2bainv. Every row is attached to one FormGstr1 header row for the
 * client, the filing period and form name GSTR1A. ImpGSTR1Ab2ba reads the b2ba sheet from wb,
 * names its columns F1, F2 and so on by position, and picks one of two import variants. Each
 * import keeps only data rows and finds or creates the header id. Inside a transaction it can
 * clear earlier rows, then groups sheet rows per invoice and inserts one line per tax rate with
 * summed amounts and a tax split. The methods share class state: cnGST, TPClientID, filingPeriod,
 * gstin, AppendON, dblRate, dblTaxableVal, strError and prgBar.
 */
using System;
using System.Linq;
using Caliburn.Micro;
using EvviTo.Controls;
using System.Data;
using System.ComponentModel;
using System.Dynamic;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using Notifications.Wpf;
using Microsoft.Win32;
using EvviTo.API;
using RestSharp;
using Syncfusion.XlsIO;
using System.Windows;

namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, INotifyPropertyChanged
    {
        #region MyRegion

        /// <summary>
        /// Writes a B2B sheet table into formgstr1b2binv and returns true after commit, or false
        /// after logging. The columns are used as the insert binds them: F1 recipient, F2 invoice
        /// number, F3 date, F4 value, F5 place of supply, F6 reverse charge, F7 invoice type, F8
        /// EcomCTIN, F9 rate, F10 taxable value, F11 cess.
        /// </summary>
        public bool ImpGSTR1Ab2bOld(System.Data.DataTable b2bMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                System.Data.DataTable b2bTable = new System.Data.DataTable();
                // Drops rows with an empty F1 or F4 and the repeated header row, and orders the
                // rest by F3. CopyToDataTable throws when no row is left, so a sheet without data
                // rows ends in the catch and returns false with strError set.
                b2bTable = b2bMainTable.Select("F1 is Not NULL AND F1 <> 'GSTIN/UIN of Recipient' and F4 IS NOT NULL", "F3").CopyToDataTable(); //F3;

                // The connection is opened only when it is closed, and it is left open afterwards.
                if (cnGST.State == System.Data.ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                MySqlCommand cmd = new MySqlCommand();
                int slno = 0;


                // ExecuteScalar returns the first column of the first row. If several headers
                // match, the lowest Gstr1Id is used. If none matches, the result is null.
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object Gstr1Id = cmd.ExecuteScalar();
                if (Gstr1Id == null)
                {
                    // Creates the header with zero turnover and blank version fields.
                    // LAST_INSERT_ID in the same batch returns the new id. This runs before the
                    // transaction begins, so the header stays even if the import fails later.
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
                    Gstr1Id = cmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                // In replace mode, earlier rows under this header are removed unless their
                // ctlUploadFlag is 'U'. NULL flags need their own test, because NULL <> 'U' is not
                // true in SQL.
                if (AppendON == false)
                {
                    cmd = new MySqlCommand("Delete from formgstr1b2binv  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                    cmd.ExecuteNonQuery();
                }

                string strSql = "";
                // Loads the stored rows into B2BTable, which differs from the sheet table b2bTable
                // only in case. It is read once and not refreshed after inserts. In append mode it
                // holds every earlier row, and in replace mode only the 'U' rows that survived.
                strSql = "Select * from formgstr1b2binv  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(strSql, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                MySqlDataAdapter B2BDA = new MySqlDataAdapter(cmd);
                System.Data.DataTable B2BTable = new System.Data.DataTable("formgstr1b2binv");
                B2BDA.Fill(B2BTable);


                System.Data.DataTable BAddTable = new System.Data.DataTable();
                // Takes the distinct combinations of F1 to F8, one per invoice header. The rate
                // and amount columns F9 to F11 are left out, so an invoice with several rate rows
                // becomes one group.
                BAddTable = b2bTable.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F8");
                b2bTable.DefaultView.Sort = "F9 Asc";

                double dblCessAmt = 0.0;

                // PreCTIN holds the previous group's index 1, which is F2, the invoice number.
                // slno is stored as LineNo, and it restarts at 0 only when the invoice number
                // changes from one group to the next.
                string PreCTIN = "";
                foreach (DataRow rowB2BAdd in BAddTable.Rows)
                {
                    // dblRate and dblTaxableVal are class members, not locals. Resetting them per
                    // group lets the first row of each group pass the rate check. A row whose F9
                    // reads as an empty string equals this reset value, so it is not inserted.
                    dblRate = ""; dblCessAmt = 0; dblTaxableVal = 0;
                    if (PreCTIN.ToString().Trim() != rowB2BAdd[1].ToString().Trim())
                        slno = 0;
                    PreCTIN = rowB2BAdd[1].ToString().Trim();

                    DataRow[] drs;
                    // The filter matches every sheet row of this group. F6 to F8 are wrapped in
                    // IsNull so that blank cells compare as '', like the values in the distinct
                    // table.
                    String selectQuery = "F1= '" + rowB2BAdd[0] +
                    "' AND F2= '" + rowB2BAdd[1] +
                    "' AND F3= '" + rowB2BAdd[2] +
                    "' AND F4= '" + rowB2BAdd[3] +
                    "' AND F5= '" + rowB2BAdd[4] +
                    "' AND Isnull(F6,'')= '" + rowB2BAdd[5] +
                    "' AND IsNull(F7,'')= '" + rowB2BAdd[6] +
                    "' AND Isnull(F8,'') = '" + rowB2BAdd[7] + "'";
                    // The rows come back sorted by F9, so rows of one rate are adjacent, as the
                    // rate check below needs.
                    drs = b2bTable.Select(selectQuery, "F9");
                    // Clone copies only the schema, so the column types can still be changed. With
                    // F9 to F11 as double, ImportRow converts the cells, Sum adds numbers, and the
                    // (double) casts on Compute's result hold.
                    DataTable dtTemp = b2bTable.Clone();
                    dtTemp.Columns["F9"].DataType = typeof(double);
                    dtTemp.Columns["F10"].DataType = typeof(double);
                    dtTemp.Columns["F11"].DataType = typeof(double);

                    foreach (DataRow drow in drs)
                        dtTemp.ImportRow(drow);
                    foreach (DataRow rowB2B in drs)
                    {
                        // Within one group only the first row of each rate run is inserted, and
                        // Compute already totals every row of that rate. The check compares only
                        // against the previous rate, and the group's rows are sorted by rate so
                        // that rows of one rate are next to each other.
                        if (dblRate != rowB2B[8].ToString())
                        {
                            // Skips an invoice whose raw F1 and F2 already appear as CTIN and
                            // InvoiceNum in the stored rows. dblRate is set only inside this test,
                            // so every further row of a skipped group repeats the lookup.
                            if (B2BTable.Select("CTIN = '" + rowB2B[0] + "' AND InvoiceNum= '" + rowB2B[1] + "'").Length == 0)
                            {
                                // slno counts up before the label and date guard below. A row
                                // rejected there still uses up a line number.
                                slno = slno + 1;
                                dblRate = rowB2B[8].ToString();
                                dblCessAmt = 0; dblTaxableVal = 0;
                                // Compute totals F10 over the group's rows with this rate, and
                                // returns DBNull when nothing is summed, which leaves 0. Example:
                                // rows (rate 5, 1000), (5, 500) and (12, 2000) give a rate 5 line
                                // with 1500 and a rate 12 line with 2000. Each total is computed
                                // twice, once to test it and once to read it.
                                if (!Convert.IsDBNull(dtTemp.Compute("Sum(F10)", "F9=" + rowB2B[8])))
                                    dblTaxableVal = (double)dtTemp.Compute("Sum(F10)", "F9=" + rowB2B[8]);
                                if (!Convert.IsDBNull(dtTemp.Compute("Sum(F11)", "F9=" + rowB2B[8])))
                                    dblCessAmt = (double)dtTemp.Compute("Sum(F11)", "F9=" + rowB2B[8]);

                                cmd = new MySqlCommand("Insert Into formgstr1b2binv (Gstr1Id,CTIN,InvoiceNum,InvoiceDate,InvoiceValue,POS,ReverseCharge,EcomCTIN,InvoiceType,LineNo,Rate,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) values (@Gstr1Id,@CTIN,@InvoiceNum,@InvoiceDate,@InvoiceValue,@POS,@ReverseCharge,@EcomCTIN,@InvoiceType,@LineNo,@Rate,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt);", cnGST);

                                // Rows with a header or summary label in F1, or with an empty F3
                                // date, get no insert, although slno and dblRate were already
                                // updated for them.
                                if (rowB2B[0].ToString() != "GSTIN/UIN of Recipient" && rowB2B[0].ToString() != "No. of Recipients" && rowB2B[0].ToString() != "Summary For B2B(4)" && (rowB2B[2].ToString() != ""))
                                {
                                    cmd.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                                    // The recipient is uppercased, trimmed and cut to its first 15
                                    // characters.
                                    if (rowB2B[0].ToString().ToUpper().Trim().Length > 15)
                                        cmd.Parameters.AddWithValue("@CTIN", rowB2B[0].ToString().ToUpper().Trim().Substring(0, 15));
                                    else
                                        cmd.Parameters.AddWithValue("@CTIN", rowB2B[0].ToString().ToUpper().Trim());

                                    cmd.Parameters.AddWithValue("@InvoiceNum", rowB2B[1].ToString().Trim());
                                    // Text containing '/' or '-' is parsed by Convert.ToDateTime
                                    // under the current culture. Any other non-empty value is read
                                    // as an OLE Automation date, the serial day count that
                                    // spreadsheets store.
                                    if (rowB2B[2].ToString().Contains("/") || rowB2B[2].ToString().Contains("-"))
                                        cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(rowB2B[2]));
                                    else if (string.IsNullOrEmpty(rowB2B[2].ToString()))
                                        cmd.Parameters.AddWithValue("@InvoiceDate", null);
                                    else
                                        cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(rowB2B[2].ToString())));

                                    cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(String.IsNullOrEmpty(rowB2B[3].ToString()) ? 0 : rowB2B[3]));

                                    // Any 'Y' in the uppercased F6 stores Y: "yes" gives Y, while
                                    // "No" or an empty cell gives N.
                                    string productExportFlag = rowB2B[5].ToString().ToUpper().Contains("Y") ? "Y" : "N";
                                    cmd.Parameters.AddWithValue("@ReverseCharge", productExportFlag);
                                    // Both SEZ types are recognised by exact F7 text. An empty F5
                                    // falls back to the first two characters of the recipient, and
                                    // the central and state amounts are zero here.
                                    if ((rowB2B[6].ToString() == ("SEZ supplies with payment") || rowB2B[6].ToString() == ("SEZ supplies without payment")))
                                    {
                                        // A place-of-supply code of 28 is stored as 37. SEZ
                                        // supplies with payment are charged as integrated tax,
                                        // whatever the place of supply.
                                        if (rowB2B[4].ToString() == "28")
                                            cmd.Parameters.AddWithValue("@POS", "37");
                                        else if (rowB2B[4].ToString() != "" && rowB2B[4].ToString() != null)
                                            cmd.Parameters.AddWithValue("@POS", rowB2B[4].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                        else
                                            cmd.Parameters.AddWithValue("@POS", rowB2B[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2));

                                        // IGST is the rate percentage of the summed taxable value.
                                        // Example: rate 12 on 2000 gives 240. Supplies without
                                        // payment carry no tax.
                                        if (rowB2B[6].ToString() == "SEZ supplies with payment")
                                            cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                        else
                                            cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    }
                                    else if (rowB2B[4].ToString() != "")
                                    {
                                        // The place of supply is trimmed, left-padded with '0' to
                                        // two characters, and its first two characters are kept:
                                        // "7" becomes "07", and "33-Name" becomes "33".
                                        if (rowB2B[4].ToString() == "28")
                                            cmd.Parameters.AddWithValue("@POS", "37");
                                        else
                                            cmd.Parameters.AddWithValue("@POS", rowB2B[4].ToString().Trim().PadLeft(2, '0').Substring(0, 2));

                                        // The same-state test compares the first two characters of
                                        // gstin with the padded F5, not with the stored POS, so an
                                        // F5 of 28 is compared as 28 although 37 is stored. On a
                                        // match the tax is split: rate 18 on 1000 gives 90 and 90.
                                        // Otherwise IGST gets 180.
                                        if (gstin.ToString().Trim().Substring(0, 2) == rowB2B[4].ToString().Trim().PadLeft(2, '0').Substring(0, 2)) //GSTIN
                                        {
                                            cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                            cmd.Parameters.AddWithValue("@CGSTAmt", ((Convert.ToDouble(dblRate) / 100) * dblTaxableVal) / 2);
                                            cmd.Parameters.AddWithValue("@SGSTAmt", ((Convert.ToDouble(dblRate) / 100) * dblTaxableVal) / 2);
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
                                        // Without F5, both the POS and the same-state test use the
                                        // first two characters of the recipient. A recipient that
                                        // starts like gstin gets the split amounts.
                                        cmd.Parameters.AddWithValue("@POS", rowB2B[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                        if (rowB2B[0].ToString().Trim().Substring(0, 2) == gstin.ToString().Trim().Substring(0, 2))
                                        {
                                            cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                            cmd.Parameters.AddWithValue("@CGSTAmt", ((Convert.ToDouble(dblRate) / 100) * dblTaxableVal) / 2);
                                            cmd.Parameters.AddWithValue("@SGSTAmt", ((Convert.ToDouble(dblRate) / 100) * dblTaxableVal) / 2);
                                        }
                                        else
                                        {
                                            cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                            cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                            cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                        }
                                    }
                                    cmd.Parameters.AddWithValue("@EcomCTIN", rowB2B[7].ToString().Trim());
                                    // Maps the F7 text to a code. Any other text is stored as an
                                    // empty type, including "Sale from Bonded WH", which only the
                                    // B2BA import maps.
                                    if (rowB2B[6].ToString() == "Regular" || rowB2B[6].ToString() == "Regular B2B")
                                        cmd.Parameters.AddWithValue("@InvoiceType", "R");
                                    else if (rowB2B[6].ToString() == "SEZ supplies with payment")
                                        cmd.Parameters.AddWithValue("@InvoiceType", "SEWP");
                                    else if (rowB2B[6].ToString() == "SEZ supplies without payment")
                                        cmd.Parameters.AddWithValue("@InvoiceType", "SEWOP");
                                    else if (rowB2B[6].ToString() == "Deemed Exp")
                                        cmd.Parameters.AddWithValue("@InvoiceType", "DE");
                                    else
                                        cmd.Parameters.AddWithValue("@InvoiceType", "");

                                    cmd.Parameters.AddWithValue("@LineNo", slno);
                                    // Rate is stored as the sheet text held in dblRate, not as a
                                    // parsed number.
                                    cmd.Parameters.AddWithValue("@Rate", dblRate);
                                    cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                    cmd.Parameters.AddWithValue("@InvCessAmt", dblCessAmt);
                                    cmd.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                }

                // The commit comes only after every group is done. Any exception before it leads
                // to the rollback below.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // An error from the rollback itself is swallowed, so the original exception is the
                // one that gets logged.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // Any failure is logged and the section name is added to strError, so the caller
                // can list the sections that failed. Rows already inserted are rolled back, and so
                // is the delete.
                Logger.DBError(ex, prgBar);
                strError = "B2B,";
                return false;
            }
        }

        /// <summary>
        /// Imports the b2ba sheet of the workbook held in wb, and chooses the import by the sheet's
        /// layout.
        /// </summary>
        public bool ImpGSTR1Ab2ba()
        {
            Syncfusion.XlsIO.IWorksheet worksheet = wb.Worksheets["b2ba"];
            // The used range is exported as it stands, so header and summary rows arrive as data.
            // That is why both imports filter out label text.
            System.Data.DataTable dt = worksheet.ExportDataTable(worksheet.UsedRange, Syncfusion.XlsIO.ExcelExportDataTableOptions.None);

            // Columns are renamed by position (first to F1, tenth to F10), so the filters don't
            // depend on header captions.
            for (int iCnt = 0; iCnt < dt.Columns.Count; iCnt++)
                dt.Columns[iCnt].ColumnName = String.Format("F{0}", iCnt + 1);
            // If any row has that caption in F10, the sheet goes to the WithDP variant. This
            // method returns true whatever the chosen import returns, so a failure shows only
            // through strError.
            if (dt.Select("F10 = 'Applicable % of Tax Rate'").Length != 0)
                ImpGSTR1Ab2baWithDP(dt);
            else
                ImpGSTR1Ab2baold(dt);

            return true;
        }
        /// <summary>
        /// Writes an amended B2B sheet table into formgstr1b2bainv in the same way as
        /// ImpGSTR1Ab2bOld. The bindings use F1 recipient, F3 and F4 original invoice number and
        /// date, F5 and F6 invoice number and date, F7 value, F8 place of supply, F9 reverse
        /// charge, F10 type, F11 EcomCTIN, F12 rate, F13 taxable value and F14 cess.
        /// </summary>
        public bool ImpGSTR1Ab2baold(System.Data.DataTable b2baMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                System.Data.DataTable b2baTable = new System.Data.DataTable();
                // Keeps the same kind of data rows as the B2B import, but orders them by F5, the
                // invoice number column.
                b2baTable = b2baMainTable.Select("F1 is Not NULL AND F1 <> 'GSTIN/UIN of Recipient' and F4 IS NOT NULL", "F5").CopyToDataTable();

                if (cnGST.State == System.Data.ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                MySqlCommand cmd = new MySqlCommand();
                int slno = 0;


                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object Gstr1Id = cmd.ExecuteScalar();
                if (Gstr1Id == null)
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
                    Gstr1Id = cmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // In replace mode, rows flagged 'U' are kept here too, and NULL flags are
                    // deleted.
                    cmd = new MySqlCommand("Delete from formgstr1b2bainv  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                    cmd.ExecuteNonQuery();
                }

                string strSql = "";
                // B2BTable here holds the stored amended rows, which are used only for the
                // duplicate check below.
                strSql = "Select * from formgstr1b2bainv  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(strSql, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                MySqlDataAdapter B2BDA = new MySqlDataAdapter(cmd);
                System.Data.DataTable B2BTable = new System.Data.DataTable("formgstr1b2bainv");
                B2BDA.Fill(B2BTable);


                System.Data.DataTable BAddTable = new System.Data.DataTable();
                // F2 is neither part of the group key nor inserted, so rows that differ only in F2
                // share one group. The indices in this table shift: index 1 is F3 and index 4 is
                // F6.
                BAddTable = b2baTable.DefaultView.ToTable(true, "F1", "F3", "F4", "F5", "F6", "F7", "F8", "F9", "F10", "F11");
                b2baTable.DefaultView.Sort = "F12 Asc";

                double dblCessAmt = 0.0;

                string PreCTIN = "";
                foreach (DataRow rowB2BAdd in BAddTable.Rows)
                {
                    dblRate = ""; dblCessAmt = 0; dblTaxableVal = 0;
                    // Index 4 of the distinct row is F6, the column stored as InvoiceDate. LineNo
                    // restarts only when that value differs from the previous group's.
                    if (PreCTIN.ToString().Trim() != rowB2BAdd[4].ToString().Trim())
                        slno = 0;
                    PreCTIN = rowB2BAdd[4].ToString().Trim();

                    DataRow[] drs;
                    String selectQuery = "F1= '" + rowB2BAdd[0] +
                    "' AND F3= '" + rowB2BAdd[1] +
                    "' AND F4= '" + rowB2BAdd[2] +
                    "' AND F5= '" + rowB2BAdd[3] +
                    "' AND F6= '" + rowB2BAdd[4] +
                    "' AND F7= '" + rowB2BAdd[5] +
                    "' AND Isnull(F8,'')= '" + rowB2BAdd[6] +
                    "' AND IsNull(F9,'')= '" + rowB2BAdd[7] +
                    "' AND Isnull(F10,'') = '" + rowB2BAdd[8] + "' AND Isnull(F11,'') = '" + rowB2BAdd[9] + "'";
                    // Sorted by the F12 rate, so rows of one rate are adjacent for the rate check.
                    drs = b2baTable.Select(selectQuery, "F12");
                    // Typing F12 to F14 as double lets the rate filter and both sums work on
                    // numbers.
                    DataTable dtTemp = b2baTable.Clone();
                    dtTemp.Columns["F12"].DataType = typeof(double);
                    dtTemp.Columns["F13"].DataType = typeof(double);
                    dtTemp.Columns["F14"].DataType = typeof(double);

                    foreach (DataRow drow in drs)
                        dtTemp.ImportRow(drow);
                    foreach (DataRow rowB2Ba in drs)
                    {
                        if (dblRate != rowB2Ba[11].ToString())
                        {
                            // The duplicate check pairs the recipient with F5, the amended invoice
                            // number, not the original number in F3.
                            if (B2BTable.Select("CTIN = '" + rowB2Ba[0] + "' AND InvoiceNum= '" + rowB2Ba[4].ToString() + "'").Length == 0)
                            {
                                slno = slno + 1;
                                dblRate = rowB2Ba[11].ToString();
                                dblCessAmt = 0; dblTaxableVal = 0;
                                // Taxable value is F13 and cess is F14, each summed over the rows
                                // with this F12 rate. Example: rows with taxable values 400 and
                                // 600 at rate 5 give one line with 1000.
                                if (!Convert.IsDBNull(dtTemp.Compute("Sum(F13)", "F12=" + rowB2Ba[11])))
                                    dblTaxableVal = (double)dtTemp.Compute("Sum(F13)", "F12=" + rowB2Ba[11]);
                                if (!Convert.IsDBNull(dtTemp.Compute("Sum(F14)", "F12=" + rowB2Ba[11])))
                                    dblCessAmt = (double)dtTemp.Compute("Sum(F14)", "F12=" + rowB2Ba[11]);

                                cmd = new MySqlCommand("Insert Into formgstr1b2bainv (Gstr1Id,CTIN,OriginalInvoiceNum,OriginalInvoiceDate,InvoiceNum,InvoiceDate,InvoiceValue,POS,ReverseCharge,EcomCTIN,InvoiceType,LineNo,Rate,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) values (@Gstr1Id,@CTIN,@OriginalInvoiceNum,@OriginalInvoiceDate,@InvoiceNum,@InvoiceDate,@InvoiceValue,@POS,@ReverseCharge,@EcomCTIN,@InvoiceType,@LineNo,@Rate,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt);", cnGST);

                                // The guard requires a non-empty F4, the original date. The
                                // summary label it checks is the B2BA one.
                                if (rowB2Ba[0].ToString() != "GSTIN/UIN of Recipient" && rowB2Ba[0].ToString() != "No. of Recipients" && rowB2Ba[0].ToString() != "Summary For B2BA" && (rowB2Ba[3].ToString() != ""))
                                {
                                    cmd.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                                    if (rowB2Ba[0].ToString().ToUpper().Trim().Length > 15)
                                        cmd.Parameters.AddWithValue("@CTIN", rowB2Ba[0].ToString().ToUpper().Trim().Substring(0, 15));
                                    else
                                        cmd.Parameters.AddWithValue("@CTIN", rowB2Ba[0].ToString().ToUpper().Trim());

                                    // The original number and date come from F3 and F4, and the
                                    // date is parsed by the same rules as the amended date.
                                    cmd.Parameters.AddWithValue("@OriginalInvoiceNum", rowB2Ba[2].ToString().Trim());
                                    if (rowB2Ba[3].ToString().Contains("/") || rowB2Ba[3].ToString().Contains("-"))
                                        cmd.Parameters.AddWithValue("@OriginalInvoiceDate", Convert.ToDateTime(rowB2Ba[3]));
                                    else if (string.IsNullOrEmpty(rowB2Ba[3].ToString()))
                                        cmd.Parameters.AddWithValue("@OriginalInvoiceDate", null);
                                    else
                                        cmd.Parameters.AddWithValue("@OriginalInvoiceDate", DateTime.FromOADate(Convert.ToDouble(rowB2Ba[3].ToString())));
                                    cmd.Parameters.AddWithValue("@InvoiceNum", rowB2Ba[4].ToString().Trim());
                                    if (rowB2Ba[5].ToString().Contains("/") || rowB2Ba[5].ToString().Contains("-"))
                                        cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(rowB2Ba[5]));
                                    else if (string.IsNullOrEmpty(rowB2Ba[5].ToString()))
                                        cmd.Parameters.AddWithValue("@InvoiceDate", null);
                                    else
                                        cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(rowB2Ba[5].ToString())));
                                    cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(String.IsNullOrEmpty(rowB2Ba[6].ToString()) ? 0 : rowB2Ba[6]));

                                    // Reverse charge is read from F9, and any 'Y' gives Y.
                                    string productExportFlag = rowB2Ba[8].ToString().ToUpper().Contains("Y") ? "Y" : "N";
                                    cmd.Parameters.AddWithValue("@ReverseCharge", productExportFlag);

                                    // Both SEZ types are recognised by F10 text. F8 of 28 is
                                    // stored as 37, any other F8 is padded to two characters, and
                                    // an empty F8 uses the recipient's first two characters.
                                    if ((rowB2Ba[9].ToString() == ("SEZ supplies with payment") || rowB2Ba[9].ToString() == ("SEZ supplies without payment")))
                                    {
                                        if (rowB2Ba[7].ToString() == "28")
                                            cmd.Parameters.AddWithValue("@POS", "37");
                                        else if (rowB2Ba[7].ToString() != "" && rowB2Ba[7].ToString() != null)
                                            cmd.Parameters.AddWithValue("@POS", rowB2Ba[7].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                        else
                                            cmd.Parameters.AddWithValue("@POS", rowB2Ba[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2));

                                        if (rowB2Ba[9].ToString() == "SEZ supplies with payment")
                                            cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                        else
                                            cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    }
                                    else if (rowB2Ba[7].ToString() != "")
                                    {
                                        // Unlike the B2B import, an F8 of 28 is stored as it is in
                                        // this branch.
                                        cmd.Parameters.AddWithValue("@POS", rowB2Ba[7].ToString().Trim().PadLeft(2, '0').Substring(0, 2));

                                        // The same-state check pads a single-digit place of
                                        // supply to two digits before comparing.
                                        if (gstin.ToString().Substring(0, 2).Trim() == rowB2Ba[7].ToString().Trim().PadLeft(2, '0').Substring(0, 2).Trim()) //GSTIN
                                        {
                                            cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                            cmd.Parameters.AddWithValue("@CGSTAmt", ((Convert.ToDouble(dblRate) / 100) * dblTaxableVal) / 2);
                                            cmd.Parameters.AddWithValue("@SGSTAmt", ((Convert.ToDouble(dblRate) / 100) * dblTaxableVal) / 2);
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
                                        // Without F8, the POS is the recipient's first two
                                        // characters, trimmed and not padded. The same-state test
                                        // compares them with the first two characters of gstin.
                                        cmd.Parameters.AddWithValue("@POS", rowB2Ba[0].ToString().Substring(0, 2).Trim());

                                        if (rowB2Ba[0].ToString().Substring(0, 2).Trim() == gstin.ToString().Substring(0, 2).Trim())
                                        {
                                            cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                            cmd.Parameters.AddWithValue("@CGSTAmt", ((Convert.ToDouble(dblRate) / 100) * dblTaxableVal) / 2);
                                            cmd.Parameters.AddWithValue("@SGSTAmt", ((Convert.ToDouble(dblRate) / 100) * dblTaxableVal) / 2);
                                        }
                                        else
                                        {
                                            cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                            cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                            cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                        }
                                    }
                                    cmd.Parameters.AddWithValue("@EcomCTIN", rowB2Ba[10].ToString().Trim());
                                    // Same mapping as B2B, with "Sale from Bonded WH" added as
                                    // CWB.
                                    if (rowB2Ba[9].ToString() == "Regular" || rowB2Ba[9].ToString() == "Regular B2B")
                                        cmd.Parameters.AddWithValue("@InvoiceType", "R");
                                    else if (rowB2Ba[9].ToString() == "SEZ supplies with payment")
                                        cmd.Parameters.AddWithValue("@InvoiceType", "SEWP");
                                    else if (rowB2Ba[9].ToString() == "SEZ supplies without payment")
                                        cmd.Parameters.AddWithValue("@InvoiceType", "SEWOP");
                                    else if (rowB2Ba[9].ToString() == "Deemed Exp")
                                        cmd.Parameters.AddWithValue("@InvoiceType", "DE");
                                    else if (rowB2Ba[9].ToString() == "Sale from Bonded WH")
                                        cmd.Parameters.AddWithValue("@InvoiceType", "CWB");
                                    else
                                        cmd.Parameters.AddWithValue("@InvoiceType", "");

                                    cmd.Parameters.AddWithValue("@LineNo", slno);
                                    // Rate keeps the F12 text as read from the sheet.
                                    cmd.Parameters.AddWithValue("@Rate", dblRate);
                                    cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                    cmd.Parameters.AddWithValue("@InvCessAmt", dblCessAmt);
                                    cmd.ExecuteNonQuery();
                                }

                            }
                        }
                    }
                }

                // The delete and all inserts are committed together, only after every group has
                // been processed.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // Marks the amended section as failed for the caller, after logging and a rollback
                // attempt.
                strError = "B2BA,";
                return false;
            }
        }
        #endregion
    }
}
