/*
 * Imports the e-commerce B2B and B2C sheets of a GSTR-1 workbook into MySQL detail tables, under
 * one FormGstr1 header row for the current client and filing period. Each importer finds or
 * creates that header and opens a transaction. Unless AppendON is set, it clears the existing rows
 * that are not flagged 'U', then loads the remaining rows so that duplicates can be skipped.
 * Spreadsheet rows are then grouped, and one detail row is inserted per group and tax rate, with
 * IGST or an equal CGST/SGST split computed from the rate. The importers share class state: the
 * connection cnGST, TPClientID, filingPeriod, gstin, AppendON, and the fields dblRate and
 * dblTaxableVal, which each group resets. The worksheet wrappers export a named sheet, rename its
 * columns F1, F2, … by position and hand the table to an importer.
 */
using Caliburn.Micro;
using MySql.Data.MySqlClient;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using EvviTo.Controls;

namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, INotifyPropertyChanged
    {

        #region GSTR1
        /// <summary>
        /// Expects columns named by position: F1 supplier GSTIN, F3 recipient GSTIN, F5 invoice
        /// number, F6 date, F7 invoice value, F8 place of supply, F9 invoice type, F10 rate, F11
        /// taxable value, F12 cess. Returns true after commit and false after rollback.
        /// </summary>
        public bool ImpGSTR1EcomB2B(DataTable ecomb2bMainTable)
        {
            DataTable ecomb2bTable = new DataTable();
            MySqlDataAdapter da = new MySqlDataAdapter();
            MySqlTransaction tx = null;
            try
            {
                #region LOAD DATA INTO DATATABLE
                // Drops rows with no supplier or no date, and the header row that arrives as data,
                // then orders what is left by F3. CopyToDataTable throws when nothing matches, so
                // a sheet with no data rows lands in the catch and returns false.
                ecomb2bTable = ecomb2bMainTable.Select("F1 is Not NULL AND F1 <> 'Supplier GSTIN/UIN' and F6 IS NOT NULL", "F3").CopyToDataTable();
                #endregion
                #region Database Operations
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmd = new MySqlCommand();
                int irow = 0;

                // ExecuteScalar yields the first column of the first row, so the lowest matching
                // Gstr1Id is reused when several exist, and null when none exist.
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                var Gstr1id = cmd.ExecuteScalar();

                if (Gstr1id == null)
                {
                    // The header is created with zero turnovers and empty version fields, and
                    // LAST_INSERT_ID returns its new key. This runs before BeginTransaction, so
                    // the header stays even if the detail import later rolls back.
                    cmd = new MySqlCommand(@"Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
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
                    Gstr1id = cmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // Rows already flagged 'U' are kept. The IS NULL test is needed because NULL
                    // <> 'U' is not true in SQL, so without it rows with no flag would also
                    // survive the delete.
                    cmd = new MySqlCommand("Delete from formgstr1ecomb2bdetail  where Gstr1Id=" + Gstr1id + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.ExecuteNonQuery();
                }

                string strSql = "Select * from formgstr1ecomb2bdetail  where Gstr1Id=" + Gstr1id + "" ?? "";
                cmd = new MySqlCommand(strSql, cnGST);
                da = new MySqlDataAdapter(strSql, cnGST);
                DataTable dtEcomInvoiceb2b = new DataTable("formgstr1ecomb2bdetail");
                // This snapshot is taken once, before any inserts. It holds only rows that
                // survived the delete, or all rows when appending. Rows inserted during this run
                // are never added to it.
                da.Fill(dtEcomInvoiceb2b);


                // Distinct combinations of supplier, recipient, invoice number, date, value, place
                // of supply and type give one group per invoice header. Groups keep the F3 order
                // of ecomb2bTable, and the rate lines of an invoice are handled inside its group.
                DataTable dtDistinctGSTIN = ecomb2bTable.DefaultView.ToTable(true, "F1", "F3", "F5", "F6", "F7", "F8", "F9");

                ecomb2bTable.DefaultView.Sort = "F10 Asc";

                double dblCess = 0;
                string strInvrevrseChrg = "";
                foreach (DataRow dr2 in dtDistinctGSTIN.Rows)
                {
                    dblRate = "";
                    dblCess = 0;
                    dblTaxableVal = 0;
                    // SrNo restarts when this group's invoice number differs from the previous
                    // group's. Consecutive groups with the same invoice number keep counting from
                    // where the last one stopped.
                    if (strInvrevrseChrg.ToString().Trim() != dr2[2].ToString().Trim())
                    {
                        irow = 0;
                    }
                    strInvrevrseChrg = dr2[2].ToString().Trim();
                    // Isnull on F7 to F9 lets blank cells match the group's empty-string value.
                    // Without it, a group with a blank value or type would select no rows.
                    string strExpr = "F1= '" + dr2[0] + "' AND F3= '" + dr2[1] + "' AND F5= '" + dr2[2] + "' AND F6= '" + dr2[3] + "' AND Isnull(F7,'')= '" + dr2[4].ToString() + "' AND IsNull(F8,'')= '" + dr2[5].ToString() + "' AND Isnull(F9,'') = '" + dr2[6].ToString() + "'";
                    List<DataRow> dr1 = ecomb2bTable.Select(strExpr).ToList();

                    // Clone copies the schema without rows, which is what allows F10 to F12 to be
                    // retyped as double before import. Numeric types make the sort and the Sum
                    // below numeric. A cell that cannot convert raises an exception and fails the
                    // whole sheet.
                    DataTable dtTemp = ecomb2bTable.Clone();
                    dtTemp.Columns["F10"].DataType = typeof(double);
                    dtTemp.Columns["F11"].DataType = typeof(double);
                    dtTemp.Columns["F12"].DataType = typeof(double);
                    foreach (DataRow row in dr1)
                    {
                        dtTemp.ImportRow(row);
                    }

                    DataView dv = dtTemp.DefaultView;
                    // Sorting by rate puts equal rates next to each other. The dblRate comparison
                    // then fires once per distinct rate instead of once per row.
                    dv.Sort = "F10 Asc";
                    DataTable dt = dv.ToTable();

                    foreach (DataRow dr in dt.Rows)
                    {
                        // Example: an invoice with lines at rate 5 (100), rate 5 (50) and rate 12
                        // (200) is sorted 5, 5, 12. The first line inserts rate 5 with a taxable
                        // value of 150 as SrNo 1. The second line matches dblRate and is passed
                        // over. The third inserts rate 12 with 200 as SrNo 2.
                        if (!dblRate.Equals(dr[9].ToString()))
                        {
                            // An invoice already stored for this supplier and recipient is skipped
                            // entirely. dblRate is not updated in that case, so each of its lines
                            // repeats this check and is skipped again.
                            if (dtEcomInvoiceb2b.Select("STIN = '" + dr[0].ToString() + "' And RTIN ='" + dr[2].ToString() + "' AND InvNo= '" + dr[4].ToString() + "'").Length == 0)
                            {
                                irow = irow + 1;
                                dblRate = dr[9].ToString();
                                dblTaxableVal = 0;
                                dblCess = 0;
                                // The sums cover every line of this invoice at the current rate.
                                // Compute returns DBNull when all those cells are blank, and the
                                // total then stays 0.
                                if (!Convert.IsDBNull(dt.Compute("Sum(F11)", "F10=" + dr[9].ToString() + "" ?? "")))
                                {
                                    dblTaxableVal = (double)dt.Compute("Sum(F11)", "F10=" + dr[9].ToString() + "" ?? "");
                                }
                                if (!Convert.IsDBNull(dt.Compute("Sum(F12)", "F10=" + dr[9].ToString() + "" ?? "")))
                                {
                                    dblCess = (double)dt.Compute("Sum(F12)", "F10=" + dr[9].ToString() + "" ?? "");
                                }
                                cmd = new MySqlCommand("Insert Into formgstr1ecomb2bdetail (Gstr1Id,STIN,RTIN,InvNo,InvoiceDate,SupplierInvoiceVal,POS,SupplyType,InvoiceType,SrNo,Rate,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) values (@Gstr1Id,@STIN,@RTIN,@InvNo,@InvoiceDate,@SupplierInvoiceVal,@POS,@SupplyType,@InvoiceType,@SrNo,@Rate,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt);", cnGST);

                                // Summary and caption rows, and rows without an invoice number,
                                // insert nothing. By this point irow and dblRate have already
                                // advanced, so such a row still uses up a serial number.
                                if (dr[0].ToString() != "Supplier GSTIN/UIN" && dr[0].ToString() != "No. of Supplier" && dr[0].ToString() != "Summary For Supplies U/s 9(5)-15-B2B" && dr[4].ToString() != "")
                                {
                                    cmd.Parameters.AddWithValue("@Gstr1Id", Gstr1id);
                                    // GSTINs are upper-cased, trimmed and cut to at most 15
                                    // characters before they are stored.
                                    if (dr[0].ToString().ToUpper().Trim().Length > 15)
                                    {
                                        cmd.Parameters.AddWithValue("@STIN", dr[0].ToString().ToUpper().Trim().Substring(0, 15));
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@STIN", dr[0].ToString().ToUpper().Trim());
                                    }

                                    if (dr[2].ToString().ToUpper().Trim().Length > 15)
                                    {
                                        cmd.Parameters.AddWithValue("@RTIN", dr[2].ToString().ToUpper().Trim().Substring(0, 15));
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@RTIN", dr[2].ToString().ToUpper().Trim());
                                    }
                                    cmd.Parameters.AddWithValue("@InvNo", dr[4].ToString().Trim());

                                    // Text containing '/' or '-' is parsed by Convert.ToDateTime
                                    // under the current culture. An empty cell stores null. Any
                                    // other value is read as an OLE Automation (Excel serial) date
                                    // number, and a non-numeric one throws.
                                    if (dr[5].ToString().Contains("/") || dr[5].ToString().Contains("-"))
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr[5]));
                                    }
                                    else if (string.IsNullOrEmpty(dr[5].ToString()))
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceDate", null);
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr[5].ToString())));
                                    }
                                    // A blank invoice value is stored as 0, and any other value
                                    // must convert to double.
                                    cmd.Parameters.AddWithValue("@SupplierInvoiceVal", Convert.ToDouble(string.IsNullOrEmpty(dr[6].ToString()) ? 0 : dr[6]));

                                    // For the two SEZ types, the tax type is always INTER. A place
                                    // of supply of "28" is stored as "37". Other values are
                                    // zero-padded and cut to two characters, so "5" becomes "05".
                                    // With no place of supply, the first two characters of the
                                    // recipient GSTIN are used.
                                    if (dr[8].ToString() == "SEZ supplies with payment" || dr[8].ToString() == "SEZ supplies without payment")
                                    {
                                        if (dr[7].ToString() == "28")
                                        {
                                            cmd.Parameters.AddWithValue("@POS", "37");
                                        }
                                        else if (dr[7].ToString() != "" && dr[7].ToString() != null)
                                        {
                                            cmd.Parameters.AddWithValue("@POS", dr[7].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                        }
                                        else if (!(string.IsNullOrEmpty(dr[2].ToString())))
                                        {
                                            cmd.Parameters.AddWithValue("@POS", dr[2].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                        }


                                        if (dr[8].ToString() == "SEZ supplies with payment")
                                        {
                                            // IGST is rate × taxable / 100; for example, 18 and
                                            // 1000 give 180. SEZ supplies without payment get 0.
                                            cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                        }
                                        else
                                        {
                                            cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                        }
                                        cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                                        cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    }
                                    else if (dr[7].ToString() != "")
                                    {
                                        cmd.Parameters.AddWithValue("@POS", dr[7].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                        // When the first two characters of the client's gstin
                                        // equal the padded place of supply, the supply is INTRA
                                        // and tax is split evenly. Example: rate 18 on 1000 gives
                                        // CGST 90 and SGST 90. Otherwise it is INTER with IGST
                                        // 180.
                                        if (gstin.ToString().Substring(0, 2).Trim() == dr[7].ToString().Trim().PadLeft(2, '0').Substring(0, 2).Trim())
                                        {
                                            cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                            cmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                            cmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                            cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                                        }
                                        else
                                        {
                                            cmd.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal) / 100);
                                            cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                            cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                            cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                                        }
                                    }
                                    else
                                    {
                                        // With no place of supply in the sheet, it is taken from
                                        // the first two characters of the recipient GSTIN.
                                        // Substring throws if that GSTIN is shorter than two
                                        // characters, which fails the sheet.
                                        cmd.Parameters.AddWithValue("@POS", dr[2].ToString().Trim().Substring(0, 2).Trim());
                                        if (dr[2].ToString().Substring(0, 2).Trim() == gstin.ToString().Substring(0, 2).Trim())
                                        {
                                            cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                            cmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                            cmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                            cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                                        }
                                        else
                                        {
                                            cmd.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal) / 100);
                                            cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                            cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                            cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                                        }
                                    }

                                    // Maps the sheet's invoice-type labels to stored codes. Any
                                    // label not listed here is stored as an empty code.
                                    if (dr[8].ToString() == "Regular" || dr[8].ToString() == "Regular B2B")
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceType", "R");
                                    }
                                    else if (dr[8].ToString() == "SEZ supplies with payment")
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceType", "SEWP");
                                    }
                                    else if (dr[8].ToString() == "SEZ supplies without payment")
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceType", "SEWOP");
                                    }
                                    else if (dr[8].ToString() == "Deemed Exp")
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceType", "DE");
                                    }
                                    else if (dr[8].ToString() == "Sale from Bonded WH")
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceType", "CWB");
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceType", "");
                                    }
                                    cmd.Parameters.AddWithValue("@SrNo", irow);
                                    // Rate is passed as the string held in dblRate, for example
                                    // "12". TaxableValue and cess are the per-rate totals computed
                                    // above.
                                    cmd.Parameters.AddWithValue("@Rate", dblRate);
                                    cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                    cmd.Parameters.AddWithValue("@InvCessAmt", dblCess);
                                    cmd.ExecuteNonQuery();
                                }
                                #endregion
                            }
                        }
                    }
                }
                // Committing here makes the delete and all inserts of the sheet permanent
                // together.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // Any failure ends the whole sheet import. The delete and the rows already inserted
                // are rolled back. The sheet name is recorded in strError for the caller.
                Logger.DBError(ex, prgBar);
                // strError is assigned rather than appended to here, so any earlier entries in it
                // are replaced.
                strError = "B2B,";
                return false;
            }
        }


        /// <summary>
        /// Exports the used range of the sheet named "ecob2c" with ComputedFormulaValues, so
        /// formula cells contribute their calculated results, and passes the table to
        /// ImpGSTR1EcomB2C.
        /// </summary>
        public bool ImpGSTR1ecob2c()
        {
            IWorksheet worksheet = wb.Worksheets["ecob2c"];
            DataTable dt = worksheet.ExportDataTable(worksheet.UsedRange, ExcelExportDataTableOptions.ComputedFormulaValues);

            for (int i = 0; i < dt.Columns.Count; i++)
            {
                // Renaming every column to F1, F2, … by position is what the importer's filter
                // strings rely on, whatever names the export produced.
                dt.Columns[i].ColumnName = string.Format("F{0}", i + 1);
            }
            // The import's result is not passed on, and this method returns true either way. A
            // failure shows only through the entry the importer appends to strError.
            ImpGSTR1EcomB2C(dt);
            return true;
        }

        /// <summary>
        /// Expects columns named by position: F1 supplier GSTIN, F3 place of supply, F4 taxable
        /// value, F5 rate, F6 cess. Returns true after commit and false after rollback.
        /// </summary>
        public bool ImpGSTR1EcomB2C(DataTable ecob2cMainTable)
        {
            DataTable dtb2cTable = new DataTable();
            MySqlDataAdapter da = new MySqlDataAdapter();
            MySqlTransaction tx = null;
            try
            {
                #region LOAD DATA INTO DATATABLE
                // Keeps rows that have both a supplier and a place of supply, and drops the
                // caption row starting "Place Of Supply". An empty result makes CopyToDataTable
                // throw, which returns false through the catch.
                dtb2cTable = ecob2cMainTable.Select("TRIM(F1) is Not NULL And TRIM(F3) IS NOT NULL AND TRIM(F3) Not like 'Place Of Supply%'").CopyToDataTable();

                DataColumn[] cols = dtb2cTable.Columns.Cast<DataColumn>().Where(c => c.ColumnName == "F3").ToArray();

                foreach (DataRow row in dtb2cTable.Rows)
                {
                    foreach (DataColumn col in cols)
                    {
                        // Only F3 is trimmed in place, so the string comparisons below match
                        // values that had stray spaces. Field<string> requires F3 to be a string
                        // column.
                        row.SetField(col, row.Field<string>(col).Trim());
                    }
                }

                #endregion
                #region Database Operations
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmd = new MySqlCommand();
                cmd = new MySqlCommand();

                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                var Gstr1id = cmd.ExecuteScalar();

                if (Gstr1id == null)
                {
                    cmd = new MySqlCommand(@"Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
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
                    Gstr1id = cmd.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // Same rule as the B2B delete. The IS NULL test keeps rows with no flag from
                    // escaping the delete, while 'U' rows remain.
                    cmd = new MySqlCommand("Delete from formgstr1ecomb2cdetail  where Gstr1Id=" + Gstr1id + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.ExecuteNonQuery();
                }

                string strSql = "Select * from formgstr1ecomb2cdetail  where Gstr1Id=" + Gstr1id + "" ?? "";
                cmd = new MySqlCommand(strSql, cnGST);
                da = new MySqlDataAdapter(strSql, cnGST);
                DataTable dtEcomInvoiceb2c = new DataTable("formgstr1ecomb2cdetail");
                da.Fill(dtEcomInvoiceb2c);


                // Each group is one supplier, place of supply and rate. Unlike B2B, a group
                // therefore holds a single rate.
                DataTable dtDistinctGSTIN = dtb2cTable.DefaultView.ToTable(true, "F1", "F3", "F5");

                dtb2cTable.DefaultView.Sort = "F5 Asc";


                double dblCess = 0;
                // irow is not reset per group, so SrNo counts inserted rows across the whole
                // sheet.
                int irow = 0;
                foreach (DataRow dr2 in dtDistinctGSTIN.Rows)
                {
                    dblRate = "";
                    dblCess = 0;
                    dblTaxableVal = 0;
                    // Values are trimmed to match the trimmed F3. Isnull on F1 lets a blank
                    // supplier match the group's empty value.
                    string strExpr = "Isnull(F1,'')= '" + dr2[0].ToString().Trim() + "' AND F3='" + dr2[1].ToString().Trim() + "'  AND F5='" + dr2[2].ToString().Trim() + "'";
                    DataRow[] dr1 = dtb2cTable.Select(strExpr);

                    // dtTemp holds only this group's rows, with F4 to F6 retyped as double so that
                    // Compute can sum them. The loop below still iterates over the original rows
                    // in dr1.
                    DataTable dtTemp = dtb2cTable.Clone();
                    dtTemp.Columns["F4"].DataType = typeof(double);
                    dtTemp.Columns["F5"].DataType = typeof(double);
                    dtTemp.Columns["F6"].DataType = typeof(double);
                    foreach (DataRow row in dr1)
                    {
                        dtTemp.ImportRow(row);
                    }

                    foreach (DataRow dr in dr1)
                    {
                        // dblRate is reset per group and every row in the group has the same rate.
                        // As a result, only the first row that passes the duplicate check inserts
                        // anything, and the rest compare equal and are passed over.
                        if (!dblRate.Equals(dr[4].ToString()))
                        {
                            // Skips a group that is already stored with the same supplier,
                            // normalized place of supply and rate. dblRate is left unchanged, so
                            // every row of that group is checked and skipped.
                            if (!String.IsNullOrEmpty(dr[0].ToString()) && !String.IsNullOrEmpty(dr[2].ToString()))
                            {
                                //Check already exists.
                                if (dtEcomInvoiceb2c.Select("STIN = '" + dr[0].ToString() + "' And POS = '" + (dr[2].ToString() == "28" ? "37" : dr[2].ToString().PadLeft(2, '0').Substring(0, 2)) + "' AND Rate= " + dr[4].ToString() + "" ?? "").Length != 0)
                                {
                                    continue;
                                }
                            }
                            irow = irow + 1;
                            dblRate = dr[4].ToString();
                            dblCess = 0;
                            dblTaxableVal = 0;
                            // Sums cover the whole group because dtTemp contains nothing else.
                            // Example: taxable values of 100 and 300 at rate 18 give 400, which
                            // yields IGST 72 if the state differs from the client's, or CGST and
                            // SGST of 36 each if it matches.
                            if (!Convert.IsDBNull(dtTemp.Compute("Sum(F4)", "F5=" + dr[4].ToString() + "" ?? "")))
                            {
                                dblTaxableVal = (double)dtTemp.Compute("Sum(F4)", "F5=" + dr[4].ToString() + "" ?? "");
                            }
                            if (!Convert.IsDBNull(dtTemp.Compute("Sum(F6)", "F5=" + dr[4].ToString() + "" ?? "")))
                            {
                                dblCess = (double)dtTemp.Compute("Sum(F6)", "F5=" + dr[4].ToString() + "" ?? "");
                            }
                            #region  Match Rate TaxValue and Cess and Insert in database
                            cmd = new MySqlCommand("Insert Into formgstr1ecomb2cdetail (Gstr1Id,STIN,SupplyType,TaxableValue,SrNo,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,POS) values (@Gstr1Id,@STIN,@SupplyType,@TaxableValue,@SrNo,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@POS) ", cnGST);
                            cmd.Parameters.AddWithValue("@Gstr1Id", Gstr1id);
                            cmd.Parameters.AddWithValue("@SrNo", irow);
                            cmd.Parameters.AddWithValue("@STIN", dr[0].ToString().Trim());
                            // The place of supply gets the same normalization as in B2B: "28"
                            // becomes "37", and other values are padded to two digits. An empty
                            // value is stored as it is.
                            if (dr[2].ToString() == "28")
                            {
                                cmd.Parameters.AddWithValue("@POS", "37");
                            }
                            else if (!string.IsNullOrEmpty(dr[2].ToString()))
                            {
                                cmd.Parameters.AddWithValue("@POS", dr[2].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@POS", dr[2].ToString());
                            }

                            if (dr[2].ToString() != "")
                            {
                                // The client's state is taken from the first two characters of
                                // gstin and compared with the padded place of supply to choose
                                // between INTRA and INTER.
                                if (gstin.ToString().Substring(0, 2).Trim() == dr[2].ToString().Trim().PadLeft(2, '0').Substring(0, 2).Trim())
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                    cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal) / 100);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                                }
                            }
                            else
                            {
                                // A row without a place of supply is treated as INTRA, and its tax
                                // is split evenly between CGST and SGST.
                                cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                cmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                cmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                            }

                            cmd.Parameters.AddWithValue("@Rate", dblRate);
                            cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            cmd.Parameters.AddWithValue("@InvCessAmt", dblCess);
                            cmd.ExecuteNonQuery();
                            #endregion
                        }

                    }
                }
                #endregion
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // Unlike the B2B importer, this one appends its tag, so earlier entries in
                // strError are kept.
                strError = strError + "EcomB2C,";
                return false;
            }
        }

        #region EcomURP2B
        /// <summary>
        /// Exports the used range of the sheet named "ecourp2b" with
        /// ExcelExportDataTableOptions.None, renames its columns F1, F2, … and passes the table to
        /// ImpGSTR1EcomURP2B. It returns true whatever that call returns.
        /// </summary>
        public bool ImpGSTR1ecourp2b()
        {
            IWorksheet worksheet = wb.Worksheets["ecourp2b"];
            DataTable dt = worksheet.ExportDataTable(worksheet.UsedRange, ExcelExportDataTableOptions.None);

            for (int i = 0; i < dt.Columns.Count; i++)
            {
                dt.Columns[i].ColumnName = string.Format("F{0}", i + 1);
            }
            ImpGSTR1EcomURP2B(dt);
            return true;
        }

        #endregion
        #endregion
    }
}
