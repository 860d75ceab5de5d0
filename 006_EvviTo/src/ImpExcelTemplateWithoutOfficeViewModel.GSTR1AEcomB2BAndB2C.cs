/*
 * Loads GSTR-1A e-commerce sheets from the workbook in wb into MySQL detail tables for the client
 * TPClientID and period filingPeriod. ImpGSTR1Aecob2c and ImpGSTR1Aecourp2b read one worksheet
 * each, rename its columns F1, F2 and so on, and pass the table to an import method. Each import
 * method finds or creates the FormGstr1 header row, opens a transaction on cnGST, clears earlier
 * rows unless AppendON is set, and reads the rows that remain so it can skip them. It then groups
 * the sheet rows, totals taxable value and cess per rate, and inserts one row per group. The tax
 * is IGST, or an equal CGST and SGST split, depending on whether the state prefix of gstin matches
 * the place of supply.
 */
using Syncfusion.DocIO.DLS;
using Syncfusion.DocToPDFConverter;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using MySql.Data.MySqlClient;
using EvviTo;
using System.Windows.Threading;
using EvviTo.API;
using EvviTo.Controls;
using Microsoft.Win32;
using Newtonsoft.Json;
using System.Security.Cryptography;
using System.Runtime.Serialization.Json;
using Syncfusion.Pdf;

namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, INotifyPropertyChanged
    {
        #region GSTR-1 Import
        //B2B - Not Saved and Saved ON Locked File
        public bool ImpGSTR1AEcomB2B(DataTable ecomb2bMainTable)
        {
            // Imports the e-commerce B2B sheet into formgstr1ecomb2bdetail for this client and
            // period. Returns true on success; on any exception it logs the error, sets strError to
            // "B2B," and returns false, after rolling back the delete and the rows inserted before
            // the failure.
            MySqlTransaction tx = null;
            try
            {
                DataTable ecomDt = new DataTable();
                // Keeps rows with a supplier in F1 and a value in F6, drops the repeated "Supplier
                // GSTIN/UIN" header row, and orders them by F3. CopyToDataTable throws when no row
                // passes the filter, so a sheet with no data ends in the catch block.
                ecomDt = ecomb2bMainTable.Select("F1 is Not NULL AND F1 <> 'Supplier GSTIN/UIN' and F6 IS NOT NULL", "F3").CopyToDataTable();
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmd = new MySqlCommand();
                int InvoiceSrNo = 0;
                // ExecuteScalar returns null when no header exists for this client, period and
                // form. When there are several, the ordering makes the lowest Gstr1Id the one
                // used.
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object gstr1ID = cmd.ExecuteScalar();
                if (gstr1ID == null)
                {
                    // The header is inserted before the transaction starts, so a later rollback
                    // leaves it in place. LAST_INSERT_ID returns the new key, which every later
                    // command uses.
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
                    gstr1ID = cmd.ExecuteScalar();

                }
                // The delete and all inserts below run inside this transaction and are committed
                // together at the end.
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // Rows flagged 'U' are kept. NULL needs its own test because "<> 'U'" is not
                    // true for a NULL flag in SQL, so without it unflagged rows would survive the
                    // delete.
                    cmd = new MySqlCommand("Delete from formgstr1ecomb2bdetail  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", gstr1ID);
                    cmd.ExecuteNonQuery();
                }
                // Read after the delete, dt holds only the rows that will stay: with AppendON
                // false those flagged 'U', with AppendON true every earlier row. It is used only
                // to skip invoices already stored, and it is not updated with the rows inserted
                // below.
                string sql = "Select * from formgstr1ecomb2bdetail  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(sql, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", gstr1ID);
                MySqlDataAdapter da = new MySqlDataAdapter(cmd);
                DataTable dt = new DataTable("formgstr1ecomb2bdetail");
                da.Fill(dt);
                // One row per distinct combination of supplier (F1), F3, invoice number (F5), date
                // (F6), invoice value (F7), place of supply (F8) and type (F9). Positions 0 to 6
                // of dr3 follow this column order, not the sheet's.
                DataTable dtecomb2bMainTable1 = ecomDt.DefaultView.ToTable(true, "F1", "F3", "F5", "F6", "F7", "F8", "F9");
                ecomDt.DefaultView.Sort = "F10 Asc";
                double disblCessAmt = 0.00;
                string sRTIN = "";
                foreach (DataRow dr3 in dtecomb2bMainTable1.Rows)
                {
                    dblRate = "";
                    disblCessAmt = 0.00;
                    dblTaxableVal = 0;
                    // InvoiceSrNo restarts at 0 whenever F5 differs from the previous group's F5,
                    // so serial numbers count rate lines within runs of the same invoice number.
                    if (sRTIN.ToString().Trim() != dr3[2].ToString().Trim())
                    {
                        InvoiceSrNo = 0;
                    }
                    sRTIN = dr3[2].ToString().Trim();
                    // Matches every sheet row of the current group. Isnull lets an empty F7, F8 or
                    // F9 cell match the empty string stored in the distinct row.
                    string strexpr = "F1= '" + dr3[0] + "' AND F3= '" + dr3[1] + "' AND F5= '" + dr3[2] + "' AND F6= '" + dr3[3] + "' AND Isnull(F7,'')= '" + dr3[4].ToString() + "' AND IsNull(F8,'')= '" + dr3[5].ToString() + "' AND Isnull(F9,'') = '" + dr3[6].ToString() + "'";
                    List<DataRow> result = ecomDt.Select(strexpr).ToList();
                    DataTable dt0 = ecomDt.Clone();
                    // The columns are retyped on an empty clone, so imported rows carry doubles.
                    // This makes the sort and Compute work numerically: rates 5, 12 and 18 sort in
                    // that order rather than as the strings "12", "18", "5".
                    dt0.Columns["F10"].DataType = typeof(double);
                    dt0.Columns["F11"].DataType = typeof(double);
                    dt0.Columns["F12"].DataType = typeof(double);
                    foreach (DataRow dr4 in result)
                    {
                        dt0.ImportRow(dr4);
                    }
                    DataView view = dt0.DefaultView;
                    view.Sort = "F10 Asc";
                    DataTable ecobb2b = view.ToTable();
                    foreach (DataRow dr5 in ecobb2b.Rows)
                    {
                        // dblRate was reset to "" for this group, so the first row always passes.
                        // Later rows pass only when their rate differs from the last inserted
                        // rate, and after the sort rows of equal rate are adjacent, giving one
                        // insert per rate.
                        if (dblRate != dr5[9].ToString())
                        {
                            // Skips an invoice whose supplier, recipient and number are already in
                            // dt. dblRate is then left unchanged, so each of its rows is tested
                            // again and skipped.
                            if (dt.Select("STIN = '" + dr5[0].ToString() + "' And RTIN ='" + dr5[2].ToString() + "' AND InvNo= '" + dr5[4].ToString() + "'").Length == 0)
                            {
                                // The serial number is taken before the header-text and
                                // empty-invoice test below, so a row rejected there still uses up
                                // a number.
                                InvoiceSrNo++;
                                dblRate = dr5[9].ToString();
                                dblTaxableVal = 0;
                                disblCessAmt = 0.00;
                                // Sums taxable value (F11) over the rows of this group at the
                                // current rate. Example: rows at rates 5, 5 and 12 with values
                                // 100, 200 and 50 give 300 for rate 5 and then 50 for rate 12. If
                                // every cell is empty, Compute returns DBNull and the total stays
                                // 0.
                                if (!Convert.IsDBNull(ecobb2b.Compute("Sum(F11)", "F10=" + dr5[9].ToString() ?? "")))
                                {
                                    dblTaxableVal = (double)ecobb2b.Compute("Sum(F11)", "F10=" + dr5[9].ToString() ?? "");
                                }

                                // Same total for cess in F12; with no values the cess stays 0.
                                if (!Convert.IsDBNull(ecobb2b.Compute("Sum(F12)", "F10=" + dr5[9].ToString() ?? "")))
                                {
                                    disblCessAmt = (double)ecobb2b.Compute("Sum(F12)", "F10=" + dr5[9].ToString() ?? "");
                                }
                                cmd = new MySqlCommand("Insert Into formgstr1ecomb2bdetail (Gstr1Id,STIN,RTIN,InvNo,InvoiceDate,SupplierInvoiceVal,POS,SupplyType,InvoiceType,SrNo,Rate,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) values (@Gstr1Id,@STIN,@RTIN,@InvNo,@InvoiceDate,@SupplierInvoiceVal,@POS,@SupplyType,@InvoiceType,@SrNo,@Rate,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt);", cnGST);
                                // Summary and header lines and rows with no invoice number are not
                                // inserted. The command is built but never executed.
                                if (dr5[0].ToString() != "Supplier GSTIN/UIN" && dr5[0].ToString() != "No. of Supplier" && dr5[0].ToString() != "Summary For Supplies U/s 9(5)-15-B2B" && dr5[4].ToString() != "")
                                {
                                    cmd.Parameters.AddWithValue("@Gstr1Id", gstr1ID);
                                    // Supplier and recipient values are upper-cased, trimmed and
                                    // cut to 15 characters before storing.
                                    if (dr5[0].ToString().ToUpper().Trim().Length > 15)
                                    {
                                        cmd.Parameters.AddWithValue("@STIN", dr5[0].ToString().ToUpper().Trim().Substring(0, 15));
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@STIN", dr5[0].ToString().ToUpper().Trim());
                                    }
                                    if (dr5[2].ToString().ToUpper().Trim().Length > 15)
                                    {
                                        cmd.Parameters.AddWithValue("@RTIN", dr5[2].ToString().ToUpper().Trim().Substring(0, 15));
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@RTIN", dr5[2].ToString().ToUpper().Trim());
                                    }
                                    cmd.Parameters.AddWithValue("@InvNo", dr5[4].ToString().Trim());
                                    // Text with '/' or '-' is parsed by Convert.ToDateTime under
                                    // the current culture. An empty cell stores a null date, and
                                    // any other value is read as an Excel serial number through
                                    // DateTime.FromOADate. A value that fits none of these throws
                                    // and rolls the import back.
                                    if (dr5[5].ToString().Contains("/") || dr5[5].ToString().Contains("-"))
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr5[5]));
                                    }
                                    else if (string.IsNullOrEmpty(dr5[5].ToString()))
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceDate", null);
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr5[5].ToString())));
                                    }
                                    // An empty invoice-value cell is stored as 0.
                                    cmd.Parameters.AddWithValue("@SupplierInvoiceVal", Convert.ToDouble(string.IsNullOrEmpty(dr5[6].ToString()) ? 0 : dr5[6]));
                                    // SEZ supplies are always stored as INTER with no CGST or
                                    // SGST, whatever the place of supply.
                                    if (dr5[8].ToString() == "SEZ supplies with payment" || dr5[8].ToString() == "SEZ supplies without payment")
                                    {
                                        // A place of supply of "28" is stored as "37". Other
                                        // values are padded to two digits and cut to two
                                        // characters ("7" becomes "07"). An empty F8 falls back to
                                        // the first two characters of F3.
                                        if (dr5[7].ToString() == "28")
                                        {
                                            cmd.Parameters.AddWithValue("@POS", "37");
                                        }
                                        else
                                        {
                                            if (dr5[7].ToString() != "" && dr5[7].ToString() != null)
                                            {
                                                cmd.Parameters.AddWithValue("@POS", dr5[7].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                            }
                                            else if (!string.IsNullOrEmpty(dr5[2].ToString()))
                                            {
                                                cmd.Parameters.AddWithValue("@POS", dr5[2].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                            }
                                        }
                                        if (dr5[8].ToString() == "SEZ supplies with payment")
                                        {
                                            // IGST is rate × taxable ÷ 100. For example, 18 on
                                            // 1000 gives 180. SEZ supplies without payment store
                                            // 0.
                                            cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                        }
                                        else
                                        {
                                            cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                        }
                                        cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                                        cmd.Parameters.AddWithValue("@CGSTAmt", 0); cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    }
                                    else
                                    {
                                        if (dr5[7].ToString() != "")
                                        {
                                            cmd.Parameters.AddWithValue("@POS", dr5[7].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                            // Supply is INTRA when the first two characters of
                                            // gstin equal the two-character place of supply. The
                                            // tax is then split evenly: 18 on 1000 gives 90 CGST
                                            // and 90 SGST. Otherwise the full 180 goes to IGST.
                                            if (gstin.ToString().Substring(0, 2).Trim() == dr5[7].ToString().Trim().PadLeft(2, '0').Substring(0, 2).Trim())
                                            {
                                                cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                                cmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                                cmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                                cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                                            }
                                            else
                                            {
                                                cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                                cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                                cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                                cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                                            }
                                        }
                                        else
                                        {
                                            // With no F8 value, the place of supply comes from the
                                            // first two characters of F3. A value shorter than two
                                            // characters makes Substring throw, and the whole
                                            // import rolls back.
                                            cmd.Parameters.AddWithValue("@POS", dr5[2].ToString().Trim().Substring(0, 2).Trim());
                                            if (dr5[2].ToString().Substring(0, 2).Trim() == gstin.ToString().Substring(0, 2).Trim())
                                            {
                                                cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                                cmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                                cmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                                cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                                            }
                                            else
                                            {
                                                cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                                cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                                cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                                cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                                            }
                                        }
                                    }

                                    // Maps the sheet's type text to a stored code. Any unlisted
                                    // text is stored as an empty code while the tax is still
                                    // computed by the non-SEZ rules above.
                                    if (dr5[8].ToString() == "Regular" || dr5[8].ToString() == "Regular B2B")
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceType", "R");
                                    }
                                    else if (dr5[8].ToString() == "SEZ supplies with payment")
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceType", "SEWP");
                                    }
                                    else if (dr5[8].ToString() == "SEZ supplies without payment")
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceType", "SEWOP");
                                    }
                                    else if (dr5[8].ToString() == "Deemed Exp")
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceType", "DE");
                                    }
                                    else if (dr5[8].ToString() == "Sale from Bonded WH")
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceType", "CWB");
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceType", "");
                                    }
                                    cmd.Parameters.AddWithValue("@SrNo", InvoiceSrNo);
                                    // Rate is stored as the text read from the sheet, not the
                                    // converted double.
                                    cmd.Parameters.AddWithValue("@Rate", dblRate);
                                    cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                    cmd.Parameters.AddWithValue("@InvCessAmt", disblCessAmt);
                                    cmd.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                }
                // Commits only after every group has been inserted, so the detail table never
                // holds a partial sheet.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // A failing rollback is swallowed so that logging and strError still run.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = "B2B,";
                return false;
            }
        }
        //E-Comm B2C - Not Saved and Saved ON Locked File
        public bool ImpGSTR1Aecob2c()
        {
            // Reads the sheet named "ecob2c". Computed formula values make formula cells export as
            // their results rather than their formulas.
            IWorksheet workSheet2 = wb.Worksheets["ecob2c"];

            DataTable ecobb2cTable = workSheet2.ExportDataTable(workSheet2.UsedRange, ExcelExportDataTableOptions.ComputedFormulaValues);
            // Columns are renamed F1, F2 and so on by position, so the filters in ImpGSTR1AEcomB2C
            // work whatever the header text in the sheet.
            for (int j = 0; j < ecobb2cTable.Columns.Count; j++)
            {
                ecobb2cTable.Columns[j].ColumnName = string.Format("F{0}", (j + 1));
            }
            // The import's result is not passed on. This method returns true, and a failed import
            // shows only in strError.
            ImpGSTR1AEcomB2C(ecobb2cTable);
            return true;
        }
        /// <summary>
        /// Imports the e-commerce B2C sheet into formgstr1ecomb2cdetail, with one row per supplier
        /// (F1), place of supply (F3) and rate (F5), and the taxable value (F4) and cess (F6)
        /// summed. Returns true after commit. On an exception it rolls back, logs, appends
        /// "EcomB2C," to strError so earlier entries stay, and returns false.
        /// </summary>
        public bool ImpGSTR1AEcomB2C(DataTable ecob2cMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable ecobb2c = new DataTable();
                // Drops rows missing a supplier or place of supply, and the repeated header whose
                // F3 starts with "Place Of Supply". An empty result makes CopyToDataTable throw,
                // so the method returns false.
                ecobb2c = ecob2cMainTable.Select("TRIM(F1) is Not NULL And TRIM(F3) IS NOT NULL AND TRIM(F3) Not like 'Place Of Supply%'").CopyToDataTable();
                // Trims F3 in place so that grouping, the "28" test and the POS comparisons see
                // the bare code.
                DataColumn[] colarr = ecobb2c.Columns.Cast<DataColumn>().Where(c => c.ColumnName == "F3").ToArray();
                foreach (DataRow row in ecobb2c.Rows)
                {
                    foreach (DataColumn col in colarr)
                    {
                        row.SetField(col, row.Field<string>(col).Trim());
                    }
                }
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmd = new MySqlCommand();
                // Same header lookup and creation as the B2B import. The header is created outside
                // the transaction and so survives a rollback.
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object gstr1ID = cmd.ExecuteScalar();
                if (gstr1ID == null)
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
                    cmd.Parameters.AddWithValue("@FormName", "GSTR1A"); gstr1ID = cmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // Keeps rows flagged 'U'; the NULL test is needed because "<> 'U'" is not true
                    // for NULL.
                    cmd = new MySqlCommand("Delete from formgstr1ecomb2cdetail  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", gstr1ID);
                    cmd.ExecuteNonQuery();
                }
                string sql = "Select * from formgstr1ecomb2cdetail  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(sql, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", gstr1ID);
                MySqlDataAdapter da = new MySqlDataAdapter(cmd);
                DataTable dt = new DataTable("formgstr1ecomb2cdetail");
                da.Fill(dt);
                // Each distinct row is one group: supplier, place of supply and rate. Since the
                // rate is part of the key, every row in a group has the same F5.
                DataTable dtecoB2C = ecobb2c.DefaultView.ToTable(true, "F1", "F3", "F5");
                ecobb2c.DefaultView.Sort = "F5 Asc";
                double dblcessamt = 0.00;
                // One counter for the whole sheet. It rises by one per inserted group.
                int strsrnoecoB2C = 0;
                foreach (DataRow dr in dtecoB2C.Rows)
                {
                    dblRate = "";
                    dblcessamt = 0.00;
                    dblTaxableVal = 0;
                    DataRow[] drarreco;
                    // Selects the sheet rows of the current group from the trimmed table; the
                    // values are trimmed again before matching.
                    var strexprEco = "Isnull(F1,'')= '" + dr[0].ToString().Trim() + "' AND F3='" + dr[1].ToString().Trim() + "'  AND F5='" + dr[2].ToString().Trim() + "'";
                    drarreco = ecobb2c.Select(strexprEco);

                    // A copy with F4, F5 and F6 retyped to double, so Compute below can sum and
                    // filter by rate numerically.
                    DataTable dtdrarreco = ecobb2c.Clone();
                    dtdrarreco.Columns["F4"].DataType = typeof(double);
                    dtdrarreco.Columns["F5"].DataType = typeof(double);
                    dtdrarreco.Columns["F6"].DataType = typeof(double);
                    foreach (DataRow rowdrarreco in drarreco)
                    {
                        dtdrarreco.ImportRow(rowdrarreco);
                    }
                    // Loops over the unconverted rows. All share one rate, so only the first
                    // passes the dblRate test and each group is inserted at most once.
                    foreach (DataRow drecoB2C in drarreco)
                    {
                        if (dblRate != drecoB2C[4].ToString())
                        {
                            // The check against stored rows runs only when both supplier and place
                            // of supply are present.
                            if (!string.IsNullOrEmpty(drecoB2C[0].ToString()) && !string.IsNullOrEmpty(drecoB2C[2].ToString()))
                            {
                                // Groups whose supplier, POS (28 as the 37 it is stored as) and
                                // rate are already stored are skipped, and so is their serial
                                // number. Unlike the B2B import, the serial number here never
                                // resets and keeps rising across the
                                // whole sheet.
                                if (dt.Select("STIN = '" + drecoB2C[0].ToString() + "' And POS = '" + (drecoB2C[2].ToString() == "28" ? "37" : drecoB2C[2].ToString().PadLeft(2, '0').Substring(0, 2)) + "' AND Rate= " + drecoB2C[4].ToString() + "" ?? "").Length > 0)
                                {
                                    continue;
                                }
                            }

                            strsrnoecoB2C++;
                            dblRate = drecoB2C[4].ToString();
                            dblcessamt = 0.00;
                            dblTaxableVal = 0;

                            // Totals the group's taxable value. For example, three rows of 100,
                            // 200 and 300 at rate 5 give 600. All-empty cells give DBNull and
                            // leave 0.
                            if (!Convert.IsDBNull(dtdrarreco.Compute("Sum(F4)", "F5=" + drecoB2C[4].ToString() ?? "")))
                            {
                                dblTaxableVal = (double)dtdrarreco.Compute("Sum(F4)", "F5=" + drecoB2C[4].ToString() ?? "");
                            }
                            // Cess total for the group, summed from F6 in the same way.
                            if (!Convert.IsDBNull(dtdrarreco.Compute("Sum(F6)", "F5=" + drecoB2C[4].ToString() ?? "")))
                            {
                                dblcessamt = (double)dtdrarreco.Compute("Sum(F6)", "F5=" + drecoB2C[4].ToString() ?? "");
                            }
                            cmd = new MySqlCommand("Insert Into formgstr1ecomb2cdetail (Gstr1Id,STIN,SupplyType,TaxableValue,SrNo,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,POS) values (@Gstr1Id,@STIN,@SupplyType,@TaxableValue,@SrNo,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@POS) ", cnGST);
                            cmd.Parameters.AddWithValue("@Gstr1Id", gstr1ID);
                            cmd.Parameters.AddWithValue("@SrNo", strsrnoecoB2C);
                            cmd.Parameters.AddWithValue("@STIN", drecoB2C[0].ToString().Trim());
                            // "28" is stored as "37", other codes are padded to two digits ("9"
                            // becomes "09"), and an empty code is stored as an empty string.
                            if (drecoB2C[2].ToString() == "28")
                            {
                                cmd.Parameters.AddWithValue("@POS", "37");
                            }
                            else if (!string.IsNullOrEmpty(drecoB2C[2].ToString()))
                            {
                                cmd.Parameters.AddWithValue("@POS", drecoB2C[2].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@POS", drecoB2C[2].ToString());
                            }

                            // The place of supply is compared after the same "28" to "37" mapping
                            // used for storing. A match gives INTRA with an even split: rate 5 on
                            // 600 gives 15 CGST and 15 SGST. A different code gives 30 IGST.
                            if (drecoB2C[2].ToString() != "")
                            {
                                if (gstin.ToString().Substring(0, 2).Trim() == (drecoB2C[2].ToString() == "28" ? "37" : drecoB2C[2].ToString().Trim().PadLeft(2, '0').Substring(0, 2).Trim()))
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                    cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                                }
                            }
                            else
                            {
                                // An empty place of supply is treated as INTRA and split evenly.
                                cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                cmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                cmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                            }
                            cmd.Parameters.AddWithValue("@Rate", dblRate);
                            cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            cmd.Parameters.AddWithValue("@InvCessAmt", dblcessamt);
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                // Commits the delete and all inserts together once every group is done.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // A failing rollback is ignored so the error is still logged and recorded.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = strError + "EcomB2C,";
                return false;
            }
        }
        //E-Comm URP2B - Not Saved and Saved ON Locked File
        public bool ImpGSTR1Aecourp2b()
        {
            // Reads the sheet named "ecourp2b" with no export options, unlike the B2C wrapper,
            // which asks for computed formula values.
            IWorksheet workSheet2 = wb.Worksheets["ecourp2b"];

            DataTable ecourp2bTable = workSheet2.ExportDataTable(workSheet2.UsedRange, ExcelExportDataTableOptions.None);
            // Renames columns by position to F1, F2 and so on, the names the import method filters
            // on.
            for (int j = 0; j < ecourp2bTable.Columns.Count; j++)
            {
                ecourp2bTable.Columns[j].ColumnName = string.Format("F{0}", (j + 1));
            }
            // The import's result is dropped and this method always reaches return true. A failure
            // shows only through what the import method records.
            ImpGSTR1AEcomURP2B(ecourp2bTable);
            return true;
        }
        #endregion
    }
}
