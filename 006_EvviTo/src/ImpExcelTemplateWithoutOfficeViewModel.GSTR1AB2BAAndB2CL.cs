/*
 * Imports GSTR-1A amendment and large-B2C rows from worksheet tables into MySQL invoice tables,
 * one database line per distinct tax rate of each invoice. Each import first finds or creates the
 * client's FormGstr1 header row for the filing period. It then opens a transaction, clears earlier
 * rows that are not flagged 'U' unless AppendON is set, and reloads what is left so that invoices
 * already stored are skipped. The spreadsheet rows are grouped by invoice, and each rate group is
 * summed on a typed clone before one insert is written. The fields dblRate and dblTaxableVal, the
 * connection cnGST, the workbook wb, strError, gstin, TPClientID and filingPeriod are shared with
 * the rest of the class.
 */
using MySql.Data.MySqlClient;
using Syncfusion.XlsIO;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using EvviTo.Controls;

namespace EvviTo
{
    // ===============================================================
    // CLASS: ImpExcelTemplateWithoutOfficeViewModel
    // PURPOSE: Handles importing GSTR-1A (amendment) invoice data
    //          from an Excel workbook and inserting into MySQL.
    //          Sheets processed: b2ba (B2B amendments), b2cl, b2cla, and others.
    // ===============================================================
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, INotifyPropertyChanged
    {
        // ---------------------------------------------------------------
        // SECTION: ImpGSTR1Ab2baWithDP
        // PURPOSE: Import B2B Amendment (b2ba) data WITH differential % tax.
        //          Stores the differential percentage.
        //          Inserts rows into formgstr1b2bainv table.
        // ---------------------------------------------------------------
        public bool ImpGSTR1Ab2baWithDP(DataTable b2baMainTable)
        {
            // Declared outside the try so that the catch block can roll back. It is still null if
            // the failure happens before the transaction starts, and then there is nothing to roll
            // back.
            MySqlTransaction tx = null;
            try
            {
                DataTable dtB2ba = new DataTable();
                // Drops heading rows and rows with no F4, ordered by F5. CopyToDataTable throws
                // when no row is left, so a sheet with no data goes straight to the catch block
                // and returns false before any database work.
                dtB2ba = b2baMainTable.Select("F1 is Not NULL AND F1 <> 'GSTIN/UIN of Recipient' and F4 IS NOT NULL", "F5").CopyToDataTable();

                // The shared connection is opened only when closed and is left open afterwards for
                // the next import.
                if (cnGST.State == System.Data.ConnectionState.Closed) { cnGST.Open(); }
                MySqlCommand cmd = new MySqlCommand();
                int GstIDs = 0;

                // ExecuteScalar returns the first column of the first row, so when several saved
                // GSTR1A headers exist, the lowest Gstr1Id is used.
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                Object GstID = cmd.ExecuteScalar();

                if (GstID == null)
                {
                    // The header is inserted before the transaction begins, so it stays in the
                    // database even when the later invoice inserts are rolled back. The trailing
                    // LAST_INSERT_ID select makes ExecuteScalar return the new id.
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
                    GstID = cmd.ExecuteScalar();
                }
                // Everything from here on, the delete and every insert, commits or rolls back as
                // one unit.
                tx = cnGST.BeginTransaction();
                if (this.AppendON == false)
                {
                    // In replace mode, rows already flagged 'U' are kept and every other row for
                    // this header is removed; rows whose flag is NULL are removed as well, because
                    // NULL <> 'U' is not true in SQL.
                    cmd = new MySqlCommand("Delete from formgstr1b2bainv  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", GstID);
                    cmd.ExecuteNonQuery();
                }
                string strSelect = "Select * from formgstr1b2bainv  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(strSelect, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", GstID);
                // This snapshot is taken after the delete, so it holds only the kept 'U' rows, or
                // every row in append mode. It is never updated by the inserts below, so it only
                // guards against rows that were stored before this run.
                MySqlDataAdapter SqlB2b = new MySqlDataAdapter(cmd);
                DataTable dtB2bainv = new DataTable("formgstr1b2bainv");
                SqlB2b.Fill(dtB2bainv);

                // Distinct invoice keys built from F1, F3 to F9, F11 and F12. F2, F10 and the rate
                // and amount columns F13 onward are left out, so rows that differ only in rate,
                // amounts or applicable percentage fall into one group. Because dtB2ba was built
                // sorted by F5, the groups come out in invoice-number order.
                DataTable dtCBDistinct = dtB2ba.DefaultView.ToTable(true, dtB2ba.Columns[0].ColumnName, dtB2ba.Columns[2].ColumnName, dtB2ba.Columns[3].ColumnName, dtB2ba.Columns[4].ColumnName, dtB2ba.Columns[5].ColumnName, dtB2ba.Columns[6].ColumnName, dtB2ba.Columns[7].ColumnName, dtB2ba.Columns[8].ColumnName, dtB2ba.Columns[10].ColumnName, dtB2ba.Columns[11].ColumnName);
                // This sort on F13 applies to the DefaultView only. The Select below orders dRow
                // by F13 itself, so rows of equal rate come together.
                dtB2ba.DefaultView.Sort = dtB2ba.Columns[12].ColumnName + " Asc";

                // Holds the cess total (F15) of the current rate group, which is written to
                // InvCessAmt.
                double dblIRTaxableVal = 0;
                // Remembers the invoice number of the previous group so that line numbering
                // restarts only when the invoice changes.
                string dblCTIN = "";

                foreach (DataRow DR in dtCBDistinct.Rows)
                {
                    // dblRate is the class's string field. Clearing it for each group makes the
                    // first row of every group start a new line.
                    dblRate = "";
                    dblIRTaxableVal = 0;
                    dblTaxableVal = 0;

                    if (dblCTIN.ToString().Trim() != DR[3].ToString().Trim()) { GstIDs = 0; }
                    dblCTIN = DR[3].ToString().Trim();

                    // Matches every sheet row of this group. IsNull on the optional columns is
                    // needed because a null cell in the distinct table turns into "" through
                    // ToString, and only IsNull(...,'') compares equal to that. A single quote in
                    // any key cell breaks this expression, and the whole import then fails and
                    // rolls back.
                    String strVal = "F1= '" + DR[0] + "' AND F3= '" + DR[1] + "' AND F4= '" + DR[2] + "' AND F5= '" + DR[3] + "' AND F6= '" + DR[4] + "' AND F7= '" + DR[5] + "' AND Isnull(F8,'')= '" + DR[6].ToString() + "' AND IsNull(F9,'')= '" + DR[7].ToString() + "' AND Isnull(F11,'') = '" + DR[8].ToString() + "' AND Isnull(F12,'') = '" + DR[9].ToString() + "'";
                    DataRow[] dRow = dtB2ba.Select(strVal, dtB2ba.Columns[12].ColumnName + " Asc");
                    // A clone with F13 to F15 typed as double lets Sum add numbers and lets the
                    // unquoted "F13=" + rate filter compare numerically. ImportRow converts the
                    // text cells, so a non-numeric rate or amount raises an error and ends the
                    // import.
                    DataTable dtClone = dtB2ba.Clone();
                    dtClone.Columns["F13"].DataType = typeof(double);
                    dtClone.Columns["F14"].DataType = typeof(double);
                    dtClone.Columns["F15"].DataType = typeof(double);
                    
                    foreach (DataRow drRow in dRow)
                    {
                        dtClone.ImportRow(drRow);
                    }
                    foreach (DataRow DR1 in dRow)
                    {
                        // The rows are ordered by rate, so one line is written for each distinct
                        // rate. Rates 18, 5, 18 give two lines, each carrying its full per-rate
                        // sum.
                        if (dblRate != DR1[12].ToString())
                        {
                            // Skip invoices already saved for this CTIN and invoice number
                            if (dtB2bainv.Select("CTIN = '" + DR1[0].ToString() + "' AND InvoiceNum= '" + Convert.ToString(DR1[4].ToString()) + "'").Length == 0)
                            {
                                // GstIDs becomes LineNo. It is advanced before the guard on the
                                // insert below, so a row that the guard skips still uses up a line
                                // number.
                                GstIDs = GstIDs + 1;
                                dblRate = DR1[12].ToString();
                                dblIRTaxableVal = 0;
                                dblTaxableVal = 0;
                                // Sums the group's taxable values at this rate. For example, rows
                                // at 18 with 600 and 400 give dblTaxableVal 1000. Compute returns
                                // DBNull when no cells are summed, and that case leaves the value
                                // at 0. The rate text goes into the filter unquoted, so it must be
                                // a number.
                                if (!Convert.IsDBNull(dtClone.Compute("Sum(F14)", "F13=" + DR1[12].ToString() + "")))
                                {
                                    dblTaxableVal = Convert.ToDouble(dtClone.Compute("Sum(F14)", "F13=" + DR1[12].ToString() + ""));
                                }
                                if (!Convert.IsDBNull(dtClone.Compute("Sum(F15)", "F13=" + DR1[12].ToString() + "")))
                                {
                                    dblIRTaxableVal = Convert.ToDouble(dtClone.Compute("Sum(F15)", "F13=" + DR1[12].ToString() + ""));
                                }
                                // Nineteen parameters are added on every path below. Each branch
                                // of the POS and type logic supplies its own IGST, CGST and SGST
                                // values.
                                cmd = new MySqlCommand("Insert Into formgstr1b2bainv (Gstr1Id,CTIN,OriginalInvoiceNum,OriginalInvoiceDate,InvoiceNum,InvoiceDate,InvoiceValue,POS,ReverseCharge,EcomCTIN,InvoiceType,LineNo,Rate,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,DifferentialPercent) values (@Gstr1Id,@CTIN,@OriginalInvoiceNum,@OriginalInvoiceDate,@InvoiceNum,@InvoiceDate,@InvoiceValue,@POS,@ReverseCharge,@EcomCTIN,@InvoiceType,@LineNo,@Rate,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@DifferentialPercent);", cnGST);
                                // A second check against heading text. It also requires a
                                // non-empty F4, the original invoice date.
                                if (DR1[0].ToString() != "GSTIN/UIN of Recipient" && DR1[0].ToString() != "No. of Recipients" && DR1[0].ToString() != "Summary For B2BA" && DR1[3].ToString() != "")
                                {
                                    cmd.Parameters.AddWithValue("@Gstr1Id", GstID);
                                    // The recipient GSTIN is upper-cased, trimmed and cut to its
                                    // first 15 characters.
                                    if (DR1[0].ToString().ToUpper().Trim().Length > 15) { cmd.Parameters.AddWithValue("@CTIN", DR1[0].ToString().ToUpper().Trim().Substring(0, 15)); } else { cmd.Parameters.AddWithValue("@CTIN", DR1[0].ToString().ToUpper().Trim()); }


                                    cmd.Parameters.AddWithValue("@OriginalInvoiceNum", DR1[2].ToString().Trim());
                                    // Text containing '/' or '-' is parsed with Convert.ToDateTime
                                    // under the current culture. Empty text becomes a null
                                    // parameter. Any other text is taken as an Excel serial day
                                    // number, such as 45000, and converted by FromOADate.
                                    if (DR1[3].ToString().Contains("/") || DR1[3].ToString().Contains("-"))
                                    {
                                        cmd.Parameters.AddWithValue("@OriginalInvoiceDate", Convert.ToDateTime(DR1[3]));
                                    }
                                    else if (string.IsNullOrEmpty(DR1[3].ToString()))
                                    {
                                        cmd.Parameters.AddWithValue("@OriginalInvoiceDate", null);
                                    }
                                    else
                                    {
                                        DateTime belgeTarihi = DateTime.FromOADate(Convert.ToDouble(DR1[3].ToString()));
                                        cmd.Parameters.AddWithValue("@OriginalInvoiceDate", belgeTarihi);
                                    }
                                    cmd.Parameters.AddWithValue("@InvoiceNum", DR1[4].ToString().Trim());

                                    // The same three-way date rule applied to F6, the revised
                                    // invoice date.
                                    if (DR1[5].ToString().Contains("/") || DR1[5].ToString().Contains("-"))
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(DR1[5]));
                                    }
                                    else if (string.IsNullOrEmpty(DR1[5].ToString()))
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceDate", null);
                                    }
                                    else
                                    {
                                        DateTime belgeTarihi = DateTime.FromOADate(Convert.ToDouble(DR1[5].ToString()));
                                        cmd.Parameters.AddWithValue("@InvoiceDate", belgeTarihi);
                                    }
                                    // An empty invoice value is stored as 0. Any other text must
                                    // parse as a number.
                                    cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(DR1[6].ToString()) ? 0 : DR1[6]));
                                    // Any 'Y' in the upper-cased cell gives "Y", so "yes" and "y"
                                    // both become Y. Everything else, including empty, becomes
                                    // "N".
                                    string strVal1 = DR1[8].ToString().ToUpper().Contains("Y") ? "Y" : "N";
                                    cmd.Parameters.AddWithValue("@ReverseCharge", strVal1);
                                    // F10 is used as a direct multiplier on the tax. An empty
                                    // cell, a single space or "0" gives 1, the full tax. A cell of
                                    // 0.65 turns an IGST of 180 into 117.
                                    double dblApplicablePct = (DR1[9].ToString() == "" || DR1[9].ToString() == " " || DR1[9].ToString() == "0") ? 1 : Convert.ToDouble(DR1[9]);
                                    // SEZ supplies are always charged as IGST, whatever the place
                                    // of supply. The without-payment type stores 0 tax.
                                    if (DR1[10].ToString() == "SEZ supplies with payment" || DR1[10].ToString() == "SEZ supplies without payment")
                                    {
                                        // For SEZ types a POS of 28 is stored as 37. Otherwise the
                                        // POS is padded to two digits, so "7" gives "07", or it is
                                        // taken from the CTIN's first two characters when F8 is
                                        // empty.
                                        if (DR1[7].ToString() == "28") { cmd.Parameters.AddWithValue("@POS", "37"); }
                                        else if (DR1[7].ToString() != "" && DR1[7].ToString() != null) { cmd.Parameters.AddWithValue("@POS", DR1[7].ToString().Trim().PadLeft(2, '0').Substring(0, 2)); }
                                        else { cmd.Parameters.AddWithValue("@POS", DR1[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2)); }
                                        // For example, a rate of 18, taxable 1000 and an
                                        // applicable factor of 1 give IGST 180.
                                        if (DR1[10].ToString() == "SEZ supplies with payment")
                                        { cmd.Parameters.AddWithValue("@IGSTAmt", ((Convert.ToDouble(dblRate) * dblTaxableVal) / 100) * dblApplicablePct); }
                                        else
                                        { cmd.Parameters.AddWithValue("@IGSTAmt", 0); }
                                        cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    }
                                    else
                                    {
                                        // Non-SEZ rows: a POS whose two-digit form equals the
                                        // first two characters of the filer's gstin is treated as
                                        // intra-state and split into CGST and SGST, and any other
                                        // POS as IGST.
                                        if (DR1[7].ToString() != "")
                                        {
                                            cmd.Parameters.AddWithValue("@POS", DR1[7].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                            // For example, gstin starting "27" with POS "27", rate
                                            // 18 and taxable 1000 gives CGST 90 and SGST 90. POS
                                            // "29" instead gives IGST 180.
                                            if (gstin.ToString().Substring(0, 2).Trim() == DR1[7].ToString().Trim().PadLeft(2, '0').Substring(0, 2))
                                            {
                                                cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                                cmd.Parameters.AddWithValue("@CGSTAmt", ((Convert.ToDouble(dblRate) / 100) * dblTaxableVal) / 2 * dblApplicablePct);
                                                cmd.Parameters.AddWithValue("@SGSTAmt", ((Convert.ToDouble(dblRate) / 100) * dblTaxableVal) / 2 * dblApplicablePct);
                                            }
                                            else
                                            {
                                                cmd.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal) / 100 * dblApplicablePct);
                                                cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                                cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                            }

                                        }
                                        else
                                        {

                                            // With no POS in F8, the first two characters of the
                                            // recipient CTIN serve both as the stored POS and for
                                            // the intra-state comparison.
                                            cmd.Parameters.AddWithValue("@POS", DR1[0].ToString().Substring(0, 2).Trim());
                                            if (DR1[0].ToString().Substring(0, 2).Trim() == gstin.ToString().Substring(0, 2).Trim())
                                            {
                                                cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                                cmd.Parameters.AddWithValue("@CGSTAmt", ((Convert.ToDouble(dblRate) / 100) * dblTaxableVal) / 2 * dblApplicablePct);
                                                cmd.Parameters.AddWithValue("@SGSTAmt", ((Convert.ToDouble(dblRate) / 100) * dblTaxableVal) / 2 * dblApplicablePct);
                                            }
                                            else
                                            {
                                                cmd.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal) / 100 * dblApplicablePct);
                                                cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                                cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                            }
                                        }

                                    }
                                    // F12 is stored trimmed and may be empty.
                                    cmd.Parameters.AddWithValue("@EcomCTIN", DR1[11].ToString().Trim());
                                    // Sheet labels map to short type codes, and any label not
                                    // listed here is stored as an empty string.
                                    if (DR1[10].ToString() == "Regular" || DR1[10].ToString() == "Regular B2B")
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceType", "R");
                                    }
                                    else if (DR1[10].ToString() == "SEZ supplies with payment") { cmd.Parameters.AddWithValue("@InvoiceType", "SEWP"); }
                                    else if (DR1[10].ToString() == "SEZ supplies without payment") { cmd.Parameters.AddWithValue("@InvoiceType", "SEWOP"); }
                                    else if (DR1[10].ToString() == "Deemed Exp") { cmd.Parameters.AddWithValue("@InvoiceType", "DE"); }
                                    else if (DR1[10].ToString() == "Sale from Bonded WH") { cmd.Parameters.AddWithValue("@InvoiceType", "CWB"); }
                                    else { cmd.Parameters.AddWithValue("@InvoiceType", ""); }
                                    // LineNo runs 1, 2, … within an invoice number and restarts at
                                    // 1 for a new one.
                                    cmd.Parameters.AddWithValue("@LineNo", GstIDs);
                                    cmd.Parameters.AddWithValue("@Rate", dblRate);
                                    cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                    // The cess column holds the F15 sum for this rate.
                                    cmd.Parameters.AddWithValue("@InvCessAmt", dblIRTaxableVal);
                                    // DifferentialPercent is NULL for an empty, single-space or
                                    // "0" F10. Otherwise it holds the cell value, and this is the
                                    // same value that scaled the tax above.
                                    if (DR1[9].ToString() == "" || DR1[9].ToString() == " " || DR1[9].ToString() == "0")
                                    {
                                        cmd.Parameters.AddWithValue("@DifferentialPercent", null);
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(DR1[9].ToString()) ? 0 : DR1[9]));
                                    }
                                    cmd.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                }
                // Commits the delete together with all inserts. The rate field dblRate is left
                // holding the last rate written.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Errors from the rollback itself are ignored, so that the original exception is
                // the one logged.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // Any failure ends the import and returns false. The delete and the rows inserted
                // before the failure are rolled back. Note that this assigns strError rather than
                // appending to it.
                Logger.DBError(ex, prgBar);
                strError = "B2BA,";
                return false;
            }
        }

        // ---------------------------------------------------------------
        // SECTION: ImpGSTR1Ab2cl, ImpGSTR1Ab2clold, ImpGSTR1Ab2clWithDP
        // PURPOSE: Import the B2CL (Large B2C) sheet.
        // ---------------------------------------------------------------
        public bool ImpGSTR1Ab2cl()
        {
            // Reads the "b2cl" sheet of the workbook wb. ExportDataTable takes the whole used
            // range, header rows included, which the later filters remove.
            IWorksheet sheet = wb.Worksheets["b2cl"];
            DataTable b2clMainTable = new DataTable();
            b2clMainTable = sheet.ExportDataTable(sheet.UsedRange, ExcelExportDataTableOptions.None);
            for (int j = 0; j < b2clMainTable.Columns.Count; j++)
            {
                // Columns are renamed F1, F2, … by position, so every filter and index below
                // depends on the sheet's column order rather than its headers.
                b2clMainTable.Columns[j].ColumnName = String.Format("F{0}", j + 1);
            }
            // A heading cell "Applicable % of Tax Rate" in F5 marks the newer layout. That layout
            // has an extra column, which moves rate and amounts one place to the right.
            if (b2clMainTable.Select("F5 = 'Applicable % of Tax Rate'").Length > 0)
            {
                ImpGSTR1Ab2clWithDP(b2clMainTable);
            }
            else
            {
                ImpGSTR1Ab2clold(b2clMainTable);
            }
            // Returns true whichever import runs and whatever it returns. Failure shows only
            // through strError and the log.
            return true;
        }

        /// <summary>
        /// Imports the B2CL layout without an applicable-percentage column: F1 invoice number, F2
        /// date, F3 value, F4 POS, F5 rate, F6 taxable, F7 cess, F8 e-commerce GSTIN. Every line is
        /// stored as IGST only.
        /// </summary>
        public bool ImpGSTR1Ab2clold(DataTable b2clMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable dtb2cl = new DataTable();
                // Removes the heading row by its F4 text, orders by invoice number, and throws
                // into the catch block when no row is left.
                dtb2cl = b2clMainTable.Select("F1 is Not NULL and F4 IS NOT NULL AND F4 <> 'Place Of Supply'", "F1").CopyToDataTable();
                if (cnGST.State == System.Data.ConnectionState.Closed) { cnGST.Open(); }
                MySqlCommand cmd = new MySqlCommand();
                Object GstID;
                string strCTIN = "";
                // The starting 1 is replaced by 0 at the first group, because strCTIN starts
                // empty, so the first line of the first invoice is 1.
                int LineNo = 1;
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                GstID = cmd.ExecuteScalar();

                if (GstID == null)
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
                    GstID = cmd.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (this.AppendON == false)
                {
                    cmd = new MySqlCommand("Delete from formgstr1b2clinv  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", GstID);
                    cmd.ExecuteNonQuery();
                }
                string strSelect = "Select * from formgstr1b2clinv  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(strSelect, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", GstID);
                MySqlDataAdapter SqlB2b = new MySqlDataAdapter(cmd);
                DataTable dtb2clinv = new DataTable("formgstr1b2clinv");
                SqlB2b.Fill(dtb2clinv);

                // Groups by invoice number, date, value, POS and F8, and leaves rate and amounts
                // out so that each group can span several rates.
                DataTable dtCBDistinct = dtb2cl.DefaultView.ToTable(true, dtb2cl.Columns[0].ColumnName, dtb2cl.Columns[1].ColumnName, dtb2cl.Columns[2].ColumnName, dtb2cl.Columns[3].ColumnName, dtb2cl.Columns[7].ColumnName);
                // Affects only the DefaultView. Row order inside a group comes from the Select
                // below, which sorts by F5.
                dtb2cl.DefaultView.Sort = dtb2cl.Columns[4].ColumnName + " Asc";
                double dblIRTaxableVal = 0;
                foreach (DataRow DR in dtCBDistinct.Rows)
                {
                    dblRate = "";
                    dblTaxableVal = 0;
                    dblIRTaxableVal = 0;
                    // Despite its name, strCTIN here tracks the invoice number in F1, so line
                    // numbers restart for each new invoice.
                    if (strCTIN.ToString().Trim() != DR[0].ToString().Trim()) { LineNo = 0; }
                    strCTIN = DR[0].ToString().Trim();
                    // IsNull on F8 lets an empty e-commerce cell match the "" that the distinct
                    // row produces.
                    String strVal = "F1= '" + DR[0] + "' AND F2= '" + DR[1] + "' AND F3= '" + DR[2] + "' AND F4= '" + DR[3] + "'  AND IsNull(F8,'')= '" + DR[4].ToString() + "'";
                    DataRow[] dRow = dtb2cl.Select(strVal, dtb2cl.Columns[4].ColumnName + " Asc");
                    DataTable dtClone = dtb2cl.Clone();
                    // F5 to F7 are typed as double so that the per-rate Sum and the numeric rate
                    // filter work. Non-numeric text fails the import.
                    dtClone.Columns["F5"].DataType = typeof(double);
                    dtClone.Columns["F6"].DataType = typeof(double);
                    dtClone.Columns["F7"].DataType = typeof(double);
                    
                    foreach (DataRow drRow in dRow)
                    {
                        dtClone.ImportRow(drRow);
                    }
                    foreach (DataRow DR1 in dRow)
                    {
                        // One line per distinct rate, the rows being ordered by rate, the same as
                        // in the B2BA import.
                        if (dblRate != DR1[4].ToString())
                        {
                            // Skip invoices already saved for this POS and invoice number
                            if (dtb2clinv.Select("POS = '" + DR1[3].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND InvoiceNum= '" + Convert.ToString(DR1[0].ToString().Trim()) + "'").Length == 0)
                            {
                                // Numbers the line within the invoice. A skipped duplicate does
                                // not advance the count.
                                LineNo = LineNo + 1;
                                dblRate = DR1[4].ToString();
                                dblIRTaxableVal = 0;
                                dblTaxableVal = 0;
                                // Sums F6 and F7 over the group's rows at this rate. For example,
                                // two rows at rate 12 with 300 and 200 give a taxable value of
                                // 500.
                                if (!Convert.IsDBNull(dtClone.Compute("Sum(F6)", "F5=" + DR1[4].ToString() + "")))
                                {
                                    dblTaxableVal = Convert.ToDouble(dtClone.Compute("Sum(F6)", "F5=" + DR1[4].ToString() + ""));
                                }
                                if (!Convert.IsDBNull(dtClone.Compute("Sum(F7)", "F5=" + DR1[4].ToString() + "")))
                                {
                                    dblIRTaxableVal = Convert.ToDouble(dtClone.Compute("Sum(F7)", "F5=" + DR1[4].ToString() + ""));
                                }
                                // A B2CL line has no CGST or SGST columns.
                                cmd = new MySqlCommand("Insert Into formgstr1b2clinv (Gstr1Id,InvoiceNum,InvoiceDate,InvoiceValue,POS,EcomCTIN,LineNo,TaxableValue,Rate,IGSTAmt,InvCessAmt) values (@Gstr1Id,@InvoiceNum,@InvoiceDate,@InvoiceValue,@POS,@EcomCTIN,@LineNo,@TaxableValue,@Rate,@IGSTAmt,@InvCessAmt)", cnGST);
                                cmd.Parameters.AddWithValue("@Gstr1Id", GstID);
                                cmd.Parameters.AddWithValue("@InvoiceNum", DR1[0].ToString().Trim());
                                // The same date rule as B2BA, except that an empty cell passes the
                                // raw cell value through instead of null.
                                if (DR1[1].ToString().Contains("/") || DR1[1].ToString().Contains("-"))
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(DR1[1]));
                                }
                                else if (string.IsNullOrEmpty(DR1[1].ToString()))
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceDate", DR1[1]);
                                }
                                else
                                {
                                    DateTime belgeTarihi = DateTime.FromOADate(Convert.ToDouble(DR1[1].ToString()));
                                    cmd.Parameters.AddWithValue("@InvoiceDate", belgeTarihi);
                                }
                                cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(DR1[2].ToString()) ? 0 : DR1[2]));
                                cmd.Parameters.AddWithValue("@EcomCTIN", DR1[7].ToString().Trim());
                                // The POS is padded to two digits, so "9" becomes "09". An empty
                                // POS is stored as an empty string.
                                if (DR1[3].ToString() != "") { cmd.Parameters.AddWithValue("@POS", DR1[3].ToString().Trim().PadLeft(2, '0').Substring(0, 2)); } else { cmd.Parameters.AddWithValue("@POS", ""); }
                                // An empty rate is stored as "0". The field is also overwritten
                                // with the same value that was set above.
                                if (DR1[4].ToString() != "") { dblRate = DR1[4].ToString(); } else { dblRate = "0"; }
                                cmd.Parameters.AddWithValue("@LineNo", LineNo);
                                cmd.Parameters.AddWithValue("@Rate", dblRate);
                                cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                // For example, rate 12 and taxable 500 give IGST 60.
                                cmd.Parameters.AddWithValue("@IGSTAmt", ((Convert.ToDouble(dblRate) * dblTaxableVal) / 100));
                                cmd.Parameters.AddWithValue("@InvCessAmt", dblIRTaxableVal);
                                cmd.ExecuteNonQuery();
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
                Logger.DBError(ex, prgBar);
                // Appends to strError, so several failed sheets accumulate in one message.
                strError += "B2CL,";
                return false;
            }
        }

        /// <summary>
        /// Imports the newer B2CL layout, in which F5 holds the applicable percentage and rate,
        /// taxable, cess and e-commerce GSTIN move to F6 to F9. It has the same grouping,
        /// deduplication, line numbering and transaction flow as the older import.
        /// </summary>
        public bool ImpGSTR1Ab2clWithDP(DataTable b2clMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable dtb2cl = new DataTable();
                dtb2cl = b2clMainTable.Select("F1 is Not NULL and F4 IS NOT NULL AND F4 <> 'Place Of Supply'", "F1").CopyToDataTable();
                if (cnGST.State == System.Data.ConnectionState.Closed) { cnGST.Open(); }
                MySqlCommand cmd = new MySqlCommand();
                Object GstID;
                string strCTIN = "";
                int LineNo = 1;
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                GstID = cmd.ExecuteScalar();

                if (GstID == null)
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
                    GstID = cmd.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (this.AppendON == false)
                {
                    cmd = new MySqlCommand("Delete from formgstr1b2clinv  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", GstID);
                    cmd.ExecuteNonQuery();
                }
                string strSelect = "Select * from formgstr1b2clinv  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(strSelect, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", GstID);
                MySqlDataAdapter SqlB2b = new MySqlDataAdapter(cmd);
                DataTable dtb2clinv = new DataTable("formgstr1b2clinv");
                SqlB2b.Fill(dtb2clinv);

                // Uses the same distinct key as the older layout, with the e-commerce GSTIN now
                // read from F9.
                DataTable dtCBDistinct = dtb2cl.DefaultView.ToTable(true, dtb2cl.Columns[0].ColumnName, dtb2cl.Columns[1].ColumnName, dtb2cl.Columns[2].ColumnName, dtb2cl.Columns[3].ColumnName, dtb2cl.Columns[8].ColumnName);
                dtb2cl.DefaultView.Sort = dtb2cl.Columns[5].ColumnName + " Asc";
                double dblIRTaxableVal = 0;
                foreach (DataRow DR in dtCBDistinct.Rows)
                {
                    dblRate = "";
                    dblTaxableVal = 0;
                    dblIRTaxableVal = 0;
                    if (strCTIN.ToString().Trim() != DR[0].ToString().Trim()) { LineNo = 0; }
                    strCTIN = DR[0].ToString().Trim();
                    // The group filter matches F1 to F4 exactly and F9 through IsNull, because an
                    // empty cell shows up as "" in the distinct row.
                    String strVal = "F1= '" + DR[0] + "' AND F2= '" + DR[1] + "' AND F3= '" + DR[2] + "' AND F4= '" + DR[3] + "'  AND IsNull(F9,'')= '" + DR[4].ToString() + "'";
                    DataRow[] dRow = dtb2cl.Select(strVal, dtb2cl.Columns[5].ColumnName + " Asc");
                    DataTable dtClone = dtb2cl.Clone();
                    dtClone.Columns["F6"].DataType = typeof(double);
                    dtClone.Columns["F7"].DataType = typeof(double);
                    dtClone.Columns["F8"].DataType = typeof(double);
                    
                    foreach (DataRow drRow in dRow)
                    {
                        dtClone.ImportRow(drRow);
                    }
                    foreach (DataRow DR1 in dRow)
                    {
                        // The rows are sorted by F6, the rate, so a new line starts each time the
                        // rate changes within the invoice.
                        if (dblRate != DR1[5].ToString())
                        {
                            // Skip invoices already saved for this POS and invoice number
                            if (dtb2clinv.Select("POS = '" + DR1[3].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND InvoiceNum= '" + Convert.ToString(DR1[0].ToString().Trim()) + "'").Length == 0)
                            {
                                // The line number advances only for invoices not already stored
                                // under this POS and invoice number.
                                LineNo = LineNo + 1;
                                dblRate = DR1[5].ToString();
                                dblIRTaxableVal = 0;
                                dblTaxableVal = 0;
                                // The per-rate sums come from F7 (taxable) and F8 (cess) of the
                                // typed clone.
                                if (!Convert.IsDBNull(dtClone.Compute("Sum(F7)", "F6=" + DR1[5].ToString() + "")))
                                {
                                    dblTaxableVal = Convert.ToDouble(dtClone.Compute("Sum(F7)", "F6=" + DR1[5].ToString() + ""));
                                }
                                if (!Convert.IsDBNull(dtClone.Compute("Sum(F8)", "F6=" + DR1[5].ToString() + "")))
                                {
                                    dblIRTaxableVal = Convert.ToDouble(dtClone.Compute("Sum(F8)", "F6=" + DR1[5].ToString() + ""));
                                }
                                cmd = new MySqlCommand("Insert Into formgstr1b2clinv (Gstr1Id,InvoiceNum,InvoiceDate,InvoiceValue,POS,EcomCTIN,LineNo,TaxableValue,Rate,IGSTAmt,InvCessAmt,DifferentialPercent) values (@Gstr1Id,@InvoiceNum,@InvoiceDate,@InvoiceValue,@POS,@EcomCTIN,@LineNo,@TaxableValue,@Rate,@IGSTAmt,@InvCessAmt,@DifferentialPercent)", cnGST);
                                cmd.Parameters.AddWithValue("@Gstr1Id", GstID);
                                cmd.Parameters.AddWithValue("@InvoiceNum", DR1[0].ToString().Trim());
                                if (DR1[1].ToString().Contains("/") || DR1[1].ToString().Contains("-"))
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(DR1[1]));
                                }
                                else if (string.IsNullOrEmpty(DR1[1].ToString()))
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceDate", DR1[1]);
                                }
                                else
                                {
                                    DateTime belgeTarihi = DateTime.FromOADate(Convert.ToDouble(DR1[1].ToString()));
                                    cmd.Parameters.AddWithValue("@InvoiceDate", belgeTarihi);
                                }
                                cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(DR1[2].ToString()) ? 0 : DR1[2]));
                                cmd.Parameters.AddWithValue("@EcomCTIN", DR1[8].ToString().Trim());
                                if (DR1[3].ToString() != "") { cmd.Parameters.AddWithValue("@POS", DR1[3].ToString().Trim().PadLeft(2, '0').Substring(0, 2)); } else { cmd.Parameters.AddWithValue("@POS", ""); }
                                if (DR1[5].ToString() != "") { dblRate = DR1[5].ToString(); } else { dblRate = "0"; }
                                cmd.Parameters.AddWithValue("@LineNo", LineNo);
                                cmd.Parameters.AddWithValue("@Rate", dblRate);
                                cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                // An empty, single-space or "0" F5 gives a factor of 1. Otherwise
                                // the cell value multiplies the tax directly.
                                double dblApplicablePct = (DR1[4].ToString() == "" || DR1[4].ToString() == " " || DR1[4].ToString() == "0") ? 1 : Convert.ToDouble(DR1[4]);
                                // For example, rate 12, taxable 500 and a factor of 0.65 give IGST
                                // 39.
                                cmd.Parameters.AddWithValue("@IGSTAmt", ((Convert.ToDouble(dblRate) * dblTaxableVal) / 100) * dblApplicablePct);
                                cmd.Parameters.AddWithValue("@InvCessAmt", dblIRTaxableVal);
                                // DifferentialPercent is NULL when no applicable percentage was
                                // given, and otherwise holds the cell value.
                                if (DR1[4].ToString() == "" || DR1[4].ToString() == " " || DR1[4].ToString() == "0")
                                {
                                    cmd.Parameters.AddWithValue("@DifferentialPercent", null);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(DR1[4].ToString()) ? 0 : DR1[4]));
                                }
                                cmd.ExecuteNonQuery();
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
                Logger.DBError(ex, prgBar);
                // On failure the transaction is rolled back, the error is logged, and a tag is
                // appended to strError before false is returned.
                strError += "B2CLA,";
                return false;
            }
        }

        // ---------------------------------------------------------------
        // SECTION: ImpGSTR1Ab2cla
        // PURPOSE: Import B2CLA (Large B2C Amendment) sheets.
        // ---------------------------------------------------------------
        public bool ImpGSTR1Ab2cla()
        {
            // Reads the "b2cla" sheet from wb, exports its used range and renames the columns F1,
            // F2, … by position.
            IWorksheet sheet = wb.Worksheets["b2cla"];
            DataTable b2claMainTable = new DataTable();
            b2claMainTable = sheet.ExportDataTable(sheet.UsedRange, ExcelExportDataTableOptions.None);
            for (int j = 0; j < b2claMainTable.Columns.Count; j++)
            {
                b2claMainTable.Columns[j].ColumnName = String.Format("F{0}", j + 1);
            }
            // Here the applicable-percentage heading is looked for in F7 rather than F5, and its
            // presence chooses which of the two import routines receives the table.
            if (b2claMainTable.Select("F7 = 'Applicable % of Tax Rate'").Length > 0)
            {
                ImpGSTR1Ab2claWithDP(b2claMainTable);
            }
            else
            {
                ImpGSTR1Ab2claold(b2claMainTable);
            }

            // Returns true whichever branch ran, so failures are reported only through strError
            // and the log.
            return true;

        }
    }
}
