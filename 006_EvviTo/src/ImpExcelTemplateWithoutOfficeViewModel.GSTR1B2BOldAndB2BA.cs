/*
 * Imports B2B and amended B2B (B2BA) invoice rows from worksheet tables into the MySQL GSTR-1
 * tables for the current client and filing period. ImpGSTR1b2ba exports the "b2ba" sheet, renames
 * its columns F1, F2 and so on, and picks an importer from a heading in F10. ImpGSTR1b2bOld
 * receives a table that already uses those names. Each importer finds or creates the FormGstr1
 * header row, opens a transaction, optionally clears rows not flagged 'U', then groups sheet rows
 * by invoice header and inserts one line per distinct tax rate, with summed taxable value and cess
 * and tax split into IGST or CGST/SGST. They share cnGST and fields such as dblRate,
 * dblTaxableVal, AppendON, gstin and strError, and on failure roll back, log and return false.
 */
using Syncfusion.XlsIO;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using EvviTo.Controls;
using EvviTo;
using NLog;
using Newtonsoft.Json.Linq;
using Microsoft.Win32;
using MySql.Data.MySqlClient;
using RestSharp;

namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// Reads columns by position as used below: F1 recipient GSTIN, F2 invoice number, F3
        /// invoice date, F4 invoice value, F5 place of supply, F6 reverse charge, F7 invoice type
        /// text, F8 e-commerce GSTIN, F9 rate, F10 taxable value, F11 cess. Returns true only after
        /// the commit, and false after any exception.
        /// </summary>
        public bool ImpGSTR1b2bOld(DataTable b2bMainTable)
        {
            // Stays null until BeginTransaction, so the catch rolls back only when a transaction
            // exists; failures in the lookup or header insert have nothing to roll back.
            MySqlTransaction tx = null;
            try
            {
                DataTable tb;
                // Drops rows with an empty F1 or F4 and the heading row, sorted by F3. If no row
                // is left, CopyToDataTable throws, and the catch turns that into a false return
                // with strError set to "B2B,".
                tb = b2bMainTable.Select("F1 is Not NULL AND F1 <> 'GSTIN/UIN of Recipient' and F4 IS NOT NULL", "F3").CopyToDataTable();

                // The connection is opened here only when closed, and this method never closes it.
                if (cnGST.State == ConnectionState.Closed) { cnGST.Open(); }

                MySqlCommand cmdGST = new MySqlCommand();
                int lineNo = 0;

                // ExecuteScalar returns the first column of the first row, so when several saved
                // headers match, the order by Gstr1Id picks the lowest id. It returns null when
                // none match.
                cmdGST = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmdGST.Parameters.AddWithValue("@ClientId", TPClientID);
                cmdGST.Parameters.AddWithValue("@FilingPeriod", filingPeriod);

                var Gstr1Id = cmdGST.ExecuteScalar();
                if (Gstr1Id == null)
                {
                    // Creates the header with zero turnovers and empty strings, and the trailing
                    // LAST_INSERT_ID select returns the new id. This runs before the transaction
                    // starts, so a later rollback leaves the header row in place.
                    cmdGST = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    cmdGST.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmdGST.Parameters.AddWithValue("@GSTIN", gstin);
                    cmdGST.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmdGST.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmdGST.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmdGST.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmdGST.Parameters.AddWithValue("@AppVersion", "");
                    cmdGST.Parameters.AddWithValue("@HashCode", "");
                    cmdGST.Parameters.AddWithValue("@AppMode", "");
                    cmdGST.Parameters.AddWithValue("@FormName", "GSTR1");

                    Gstr1Id = cmdGST.ExecuteScalar();
                }
                // Starts only once the header id is known, so the delete and every insert below
                // are committed or rolled back together.
                tx = cnGST.BeginTransaction();
                // With AppendON true nothing is removed and stored rows stay. Otherwise rows
                // flagged 'U' survive the delete. The IS NULL test is needed because <> 'U' is not
                // true for a NULL flag in SQL, so such rows would otherwise be kept.
                if (AppendON == false)
                {
                    //delete the existing records with same filing period
                    cmdGST = new MySqlCommand("Delete from formgstr1b2binv " + " where Gstr1Id=" + Gstr1Id + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdGST.ExecuteNonQuery();

                }
                string strSQL = "Select * from formgstr1b2binv " + " where Gstr1Id=" + Gstr1Id;
                cmdGST = new MySqlCommand(strSQL, cnGST);
                // Loads a snapshot of the stored rows once, before any insert. After the delete it
                // holds only 'U' rows; in append mode it holds all of them. It is not refreshed,
                // so lines inserted by this run never block later rate lines of the same invoice.
                MySqlDataAdapter dsMysql = new MySqlDataAdapter(strSQL, cnGST);
                DataTable dtB2B = new DataTable("formgstr1b2binv");
                dsMysql.Fill(dtB2B);

                // Gives the distinct combinations of header columns F1 to F8, one group each, in
                // tb's F3 order. Rows of one invoice that differ in any of these columns, such as
                // two POS values, form separate groups.
                DataTable dtrate = tb.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F8"); ;
                tb.DefaultView.Sort = "F9 Asc";
                double CessAmt = 0;
                string strCheck = "";

                foreach (DataRow dr in dtrate.Rows)
                {
                    // dblRate and dblTaxableVal are class fields shared with the other importers
                    // and reset for each group; "" means no rate line has been written yet. A row
                    // whose F9 is blank also gives "", so it never passes the rate test below and
                    // is not imported.
                    dblRate = "";
                    CessAmt = 0;
                    dblTaxableVal = 0;
                    // Line numbers restart when the invoice number in F2 changes from the previous
                    // group. Two consecutive groups with the same number keep counting, so their
                    // lines are numbered 1, 2, 3 rather than starting at 1 again.
                    if (strCheck.ToString().Trim() != dr[1].ToString().Trim())
                    {
                        lineNo = 0;
                    }
                    strCheck = dr[1].ToString().Trim();

                    DataRow[] dt;
                    // Matches every sheet row of this group. F6 to F8 are wrapped in Isnull
                    // because a DBNull cell concatenates as "", and only Isnull makes an empty
                    // cell equal that ''.
                    string strQuery = "F1= '" + dr[0] + "' AND F2= '" + dr[1] + "' AND F3= '" + dr[2] + "' AND F4= '" + dr[3] + "' AND F5= '" + dr[4] + "' AND Isnull(F6,'')= '" + dr[5].ToString() + "' AND IsNull(F7,'')= '" + dr[6].ToString() + "' AND Isnull(F8,'') = '" + dr[7].ToString() + "'";
                    dt = tb.Select(strQuery, "F9 Asc");
                    // The clone is empty, so its F9 to F11 columns can still be retyped to Double;
                    // ImportRow then converts the copied values. Compute can therefore sum
                    // numbers, and a filter such as "F9=18" compares numbers rather than text.
                    DataTable dtDistinct = tb.Clone();
                    dtDistinct.Columns["F9"].DataType = typeof(Double);
                    dtDistinct.Columns["F10"].DataType = typeof(Double);
                    dtDistinct.Columns["F11"].DataType = typeof(Double);
                    foreach (DataRow row in dt)
                    {
                        dtDistinct.ImportRow(row);
                    }

                    foreach (DataRow dr1 in dt)
                    {
                        // A new line starts only when the rate differs from the last inserted one.
                        // The sheet rows of the invoice are read sorted by rate (F9), so rows
                        // sharing a rate sit together and give a single line.
                        if (!(dblRate == dr1[8].ToString()))
                        {
                            // Skips a group whose CTIN and invoice number already exist in the
                            // snapshot. dblRate is not advanced then, so each later row of that
                            // group is tested again with the same result.
                            if (dtB2B.Select("CTIN = '" + dr1[0].ToString() + "' AND InvoiceNum= '" + dr1[1].ToString() + "'").Length == 0)
                            {
                                // Counts before the heading and date check at the insert, so a row
                                // skipped there still uses up a line number.
                                lineNo += 1;
                                dblRate = dr1[8].ToString();
                                CessAmt = 0;
                                dblTaxableVal = 0;
                                if (!Convert.IsDBNull(dtDistinct.Compute("Sum(F10)", "F9=" + dr1[8].ToString())))
                                {
                                    dblTaxableVal = Convert.ToDouble(dtDistinct.Compute("Sum(F10)", "F9=" + dr1[8].ToString()));
                                }

                                if (!Convert.IsDBNull(dtDistinct.Compute("Sum(F11)", "F9=" + dr1[8].ToString())))
                                {
                                    CessAmt = Convert.ToDouble(dtDistinct.Compute("Sum(F11)", "F9=" + dr1[8].ToString()));
                                }

                                // The command is built for every new rate but is executed only
                                // when the check below passes.
                                cmdGST = new MySqlCommand("Insert Into  formgstr1b2binv" +
                                    " (Gstr1Id,CTIN,InvoiceNum,InvoiceDate,InvoiceValue,POS,ReverseCharge,EcomCTIN,InvoiceType," +
                                    "LineNo,Rate,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt)" +
                                    "  values(" +
                                    "@Gstr1Id,@CTIN,@InvoiceNum,@InvoiceDate,@InvoiceValue,@POS,@ReverseCharge,@EcomCTIN,@InvoiceType" +
                                    ",@LineNo,@Rate,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt) ", cnGST);

                                // Excludes heading and summary texts that can appear in F1, and
                                // rows whose F3 date is empty.
                                if (dr1[0].ToString() != "GSTIN/UIN of Recipient" && dr1[0].ToString() != "No. of Recipients" && dr1[0].ToString() != "Summary For B2B(4)" && dr1[2].ToString() != "")
                                {
                                    cmdGST.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                                    // The stored CTIN is upper-cased, trimmed and cut to its first
                                    // 15 characters.
                                    if (dr1[0].ToString().ToUpper().Trim().Length > 15)
                                    {
                                        cmdGST.Parameters.AddWithValue("@CTIN", dr1[0].ToString().ToUpper().Trim().Substring(0, 15));
                                    }
                                    else
                                    {
                                        cmdGST.Parameters.AddWithValue("@CTIN", dr1[0].ToString().ToUpper().Trim());
                                    }
                                    cmdGST.Parameters.AddWithValue("@InvoiceNum", dr1[1].ToString().Trim());
                                    // Text containing / or - is parsed by Convert.ToDateTime under
                                    // the current culture. Any other non-empty value is read as an
                                    // Excel serial number through FromOADate. Text that is neither
                                    // throws, and the whole import rolls back.
                                    if (dr1[2].ToString().Contains("/") || dr1[2].ToString().Contains("-"))
                                    {
                                        cmdGST.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr1[2]));
                                    }
                                    else if (string.IsNullOrEmpty(dr1[2].ToString()))
                                    {
                                        cmdGST.Parameters.AddWithValue("@InvoiceDate", null);
                                    }
                                    else
                                    {
                                        cmdGST.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr1[2].ToString())));
                                    }
                                    cmdGST.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble((string.IsNullOrEmpty(dr1[3].ToString()) ? 0 : dr1[3])));

                                    // Any Y anywhere in the upper-cased text counts as reverse
                                    // charge, so "yes" gives Y and "No" gives N.
                                    String strRC = dr1[5].ToString().ToUpper().Contains("Y") ? "Y" : "N";
                                    cmdGST.Parameters.AddWithValue("@ReverseCharge", strRC);

                                    // In the SEZ branch a POS of exactly "28" is stored as "37".
                                    // Any other POS is padded to two characters and cut to two,
                                    // and an empty POS falls back to the first two characters of
                                    // the recipient GSTIN. CGST and SGST are always 0 here.
                                    if ((dr1[6].ToString() == "SEZ supplies with payment") || (dr1[6].ToString() == "SEZ supplies without payment"))
                                    {
                                        if (dr1[4].ToString() == "28")
                                        {
                                            cmdGST.Parameters.AddWithValue("@POS", "37");
                                        }
                                        else if (dr1[4].ToString() != null && dr1[4].ToString() != "")
                                        {
                                            // For example, "7" becomes "07" and "123" becomes
                                            // "12".
                                            cmdGST.Parameters.AddWithValue("@POS", (dr1[4].ToString().Trim().PadLeft(2, '0')).Substring(0, 2));
                                        }
                                        else
                                        {
                                            cmdGST.Parameters.AddWithValue("@POS", (dr1[0].ToString().Trim().PadLeft(2, '0')).Substring(0, 2));
                                        }
                                        // SEZ lines with payment get integrated tax at rate times
                                        // value; supplies without payment carry none. For
                                        // example, 18 and 1000 give 180.
                                        if (dr1[6].ToString() == "SEZ supplies with payment")
                                        {
                                            cmdGST.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                        }
                                        else
                                        {
                                            cmdGST.Parameters.AddWithValue("@IGSTAmt", (0));
                                        }
                                        cmdGST.Parameters.AddWithValue("@CGSTAmt", 0);
                                        cmdGST.Parameters.AddWithValue("@SGSTAmt", 0);

                                    }
                                    else
                                    {
                                        // Outside the SEZ types, tax is split by comparing the
                                        // first two characters of the filer's gstin with the
                                        // padded POS. When they match, CGST and SGST each get half
                                        // of rate times value, so 18 and 1000 give 90 each.
                                        // Otherwise all 180 goes to IGST.
                                        if (dr1[4].ToString() != "")
                                        {
                                            if (dr1[4].ToString() == "28")
                                            {
                                                cmdGST.Parameters.AddWithValue("@POS", "37");
                                            }
                                            else
                                            {
                                                cmdGST.Parameters.AddWithValue("@POS", (dr1[4].ToString().Trim().PadLeft(2, '0')).Substring(0, 2));
                                            }

                                            if (gstin.ToString().Trim().Substring(0, 2) == (dr1[4].ToString().Trim().PadLeft(2, '0')).Substring(0, 2))
                                            {
                                                cmdGST.Parameters.AddWithValue("@IGSTAmt", (0));
                                                cmdGST.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                                cmdGST.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                            }
                                            else
                                            {
                                                cmdGST.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                                cmdGST.Parameters.AddWithValue("@CGSTAmt", (0));
                                                cmdGST.Parameters.AddWithValue("@SGSTAmt", (0));
                                            }
                                        }
                                        else
                                        {
                                            // With no POS, the recipient GSTIN's first two
                                            // characters serve both as the stored POS and as the
                                            // value compared with the filer's gstin.
                                            cmdGST.Parameters.AddWithValue("@POS", (dr1[0].ToString().Trim().PadLeft(2, '0')).Substring(0, 2));
                                            if (dr1[0].ToString().Trim().Substring(0, 2) == gstin.ToString().Trim().Substring(0, 2))
                                            {
                                                cmdGST.Parameters.AddWithValue("@IGSTAmt", (0));
                                                cmdGST.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                                cmdGST.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                            }
                                            else
                                            {
                                                cmdGST.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                                cmdGST.Parameters.AddWithValue("@CGSTAmt", (0));
                                                cmdGST.Parameters.AddWithValue("@SGSTAmt", (0));
                                            }
                                        }
                                    }

                                    // A blank e-commerce cell is stored as "".
                                    cmdGST.Parameters.AddWithValue("@EcomCTIN", dr1[7].ToString().Trim());
                                    // Maps the sheet's type text to the stored code. Any text not
                                    // listed is stored as "".
                                    if (dr1[6].ToString() == "Regular" || dr1[6].ToString() == "Regular B2B")
                                    {
                                        cmdGST.Parameters.AddWithValue("@InvoiceType", "R");
                                    }
                                    else if (dr1[6].ToString() == "SEZ supplies with payment")
                                    {
                                        cmdGST.Parameters.AddWithValue("@InvoiceType", "SEWP");
                                    }
                                    else if (dr1[6].ToString() == "SEZ supplies without payment")
                                    {
                                        cmdGST.Parameters.AddWithValue("@InvoiceType", "SEWOP");
                                    }
                                    else if (dr1[6].ToString() == "Deemed Exp")
                                    {
                                        cmdGST.Parameters.AddWithValue("@InvoiceType", "DE");
                                    }
                                    else
                                    {
                                        cmdGST.Parameters.AddWithValue("@InvoiceType", "");
                                    }

                                    cmdGST.Parameters.AddWithValue("@LineNo", lineNo);
                                    // The rate is stored as the sheet's text in dblRate, not as a
                                    // converted number.
                                    cmdGST.Parameters.AddWithValue("@Rate", dblRate);
                                    cmdGST.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                    cmdGST.Parameters.AddWithValue("@InvCessAmt", CessAmt);
                                    cmdGST.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                }
                // Reached only after every group is processed; an exception anywhere before this
                // point undoes the delete and all inserts.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // A failing rollback is ignored, so the original exception is the one that gets
                // logged.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // strError is overwritten with "B2B,", not appended to.
                strError = "B2B,";
                return false;
            }
        }


        /// <summary>
        /// Reads the "b2ba" sheet of wb and sends it to one of two importers, depending on whether
        /// the sheet carries the newer column heading.
        /// </summary>
        public bool ImpGSTR1b2ba()
        {
            Syncfusion.XlsIO.IWorksheet sht0 = wb.Worksheets["b2ba"];
            // With no ColumnNames option, the sheet's heading rows arrive as ordinary data rows,
            // which is why both importers filter out heading text.
            DataTable b2baMainTable = sht0.ExportDataTable(sht0.UsedRange, Syncfusion.XlsIO.ExcelExportDataTableOptions.None);
            for (int i = 0; i < b2baMainTable.Columns.Count; i++)
            {
                // Renames the columns F1, F2 and so on, so that the importers can address cells by
                // position.
                b2baMainTable.Columns[i].ColumnName = string.Format("F{0}", (i + 1));
            }
            // A cell reading "Applicable % of Tax Rate" in F10 selects the layout that has that
            // extra column; otherwise the older layout is assumed.
            DataRow[] Dr = b2baMainTable.Select("F10 = 'Applicable % of Tax Rate'");
            if (Dr.Length > 0)
            {
                ImpGSTR1b2baWithDP(b2baMainTable);
            }
            else
            {
                ImpGSTR1b2baold(b2baMainTable);
            }
            // Returns true whichever importer ran and whatever it returned. A failure in
            // ImpGSTR1b2baold shows only through the strError it sets.
            return true;
        }

        /// <summary>
        /// Reads by position: F1 recipient GSTIN, F3 and F4 original invoice number and date, F5
        /// and F6 revised invoice number and date, F7 value, F8 POS, F9 reverse charge, F10 type
        /// text, F11 e-commerce GSTIN, F12 rate, F13 taxable value, F14 cess. The flow matches
        /// ImpGSTR1b2bOld except for these positions and the extra bonded-warehouse type.
        /// </summary>
        public bool ImpGSTR1b2baold(DataTable b2baMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable tb;
                // Same filter as the B2B import, but sorted by F5; no matching row makes
                // CopyToDataTable throw, which ends in strError "B2BA,".
                tb = b2baMainTable.Select("F1 is Not NULL AND F1 <> 'GSTIN/UIN of Recipient' and F4 IS NOT NULL", "F5").CopyToDataTable();

                if (cnGST.State == ConnectionState.Closed) { cnGST.Open(); }

                MySqlCommand cmdGST = new MySqlCommand();
                int lineNo = 0;

                cmdGST = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmdGST.Parameters.AddWithValue("@ClientId", TPClientID);
                cmdGST.Parameters.AddWithValue("@FilingPeriod", filingPeriod);

                var Gstr1Id = cmdGST.ExecuteScalar();
                if (Gstr1Id == null)
                {
                    cmdGST = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    cmdGST.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmdGST.Parameters.AddWithValue("@GSTIN", gstin);
                    cmdGST.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmdGST.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmdGST.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmdGST.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmdGST.Parameters.AddWithValue("@AppVersion", "");
                    cmdGST.Parameters.AddWithValue("@HashCode", "");
                    cmdGST.Parameters.AddWithValue("@AppMode", "");
                    cmdGST.Parameters.AddWithValue("@FormName", "GSTR1");

                    Gstr1Id = cmdGST.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    //delete the existing records with same filing period
                    cmdGST = new MySqlCommand("Delete from formgstr1b2bainv " + " where Gstr1Id=" + Gstr1Id + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdGST.ExecuteNonQuery();

                }
                string strSQL = "Select * from formgstr1b2bainv " + " where Gstr1Id=" + Gstr1Id;
                cmdGST = new MySqlCommand(strSQL, cnGST);
                MySqlDataAdapter dsMysql = new MySqlDataAdapter(strSQL, cnGST);
                DataTable dtB2BA = new DataTable("formgstr1b2bainv");
                dsMysql.Fill(dtB2BA);

                // Groups on F1 and F3 to F11. F2 is left out, so rows that differ only in F2 fall
                // into one group.
                DataTable dtrate = tb.DefaultView.ToTable(true, "F1", "F3", "F4", "F5", "F6", "F7", "F8", "F9", "F10", "F11"); ;
                tb.DefaultView.Sort = "F12 Asc";
                double CessAmt = 0;
                string strCheck = "";

                foreach (DataRow dr in dtrate.Rows)
                {
                    dblRate = "";
                    CessAmt = 0;
                    dblTaxableVal = 0;
                    // Index 4 of dtrate is F6, so line numbers restart whenever the F6 value
                    // changes from the previous group.
                    if (strCheck.ToString().Trim() != dr[4].ToString().Trim())
                    {
                        lineNo = 0;
                    }
                    strCheck = dr[4].ToString().Trim();

                    DataRow[] dt;
                    // F1 and F3 to F7 are compared directly; F8 to F11 go through Isnull so that
                    // empty cells match ''.
                    string strQuery = "F1= '" + dr[0] + "' AND F3= '" + dr[1] + "' AND F4= '" + dr[2] + "' AND F5= '" + dr[3] + "' AND F6= '" + dr[4] + "' AND F7= '" + dr[5] + "' AND Isnull(F8,'')= '" + dr[6].ToString() + "' AND IsNull(F9,'')= '" + dr[7].ToString() + "' AND Isnull(F10,'') = '" + dr[8].ToString() + "' AND Isnull(F11,'') = '" + dr[9].ToString() + "'";
                    dt = tb.Select(strQuery, "F12 Asc");
                    // The rate, taxable value and cess columns F12 to F14 are retyped to Double so
                    // that the sums and the numeric rate filter below work.
                    DataTable dtDistinct = tb.Clone();
                    dtDistinct.Columns["F12"].DataType = typeof(Double);
                    dtDistinct.Columns["F13"].DataType = typeof(Double);
                    dtDistinct.Columns["F14"].DataType = typeof(Double);
                    foreach (DataRow row in dt)
                    {
                        dtDistinct.ImportRow(row);
                    }

                    foreach (DataRow dr1 in dt)
                    {
                        // Same rule as the B2B import: a new line starts only when the F12 rate
                        // differs from the last one written.
                        if (!(dblRate == dr1[11].ToString()))
                        {
                            // The snapshot check pairs the CTIN with the revised invoice number in
                            // F5.
                            if (dtB2BA.Select("CTIN = '" + dr1[0].ToString() + "' AND InvoiceNum= '" + dr1[4].ToString() + "'").Length == 0)
                            {
                                lineNo += 1;
                                dblRate = dr1[11].ToString();
                                CessAmt = 0;
                                dblTaxableVal = 0;
                                // Sums F13 and F14 over the group's rows with this rate, leaving 0
                                // when Compute gives DBNull.
                                if (!Convert.IsDBNull(dtDistinct.Compute("Sum(F13)", "F12=" + dr1[11].ToString())))
                                {
                                    dblTaxableVal = Convert.ToDouble(dtDistinct.Compute("Sum(F13)", "F12=" + dr1[11].ToString()));
                                }

                                if (!Convert.IsDBNull(dtDistinct.Compute("Sum(F14)", "F12=" + dr1[11].ToString())))
                                {
                                    CessAmt = Convert.ToDouble(dtDistinct.Compute("Sum(F14)", "F12=" + dr1[11].ToString()));
                                }

                                cmdGST = new MySqlCommand("Insert Into  formgstr1b2bainv" +
                                    " (Gstr1Id,CTIN,OriginalInvoiceNum,OriginalInvoiceDate,InvoiceNum,InvoiceDate,InvoiceValue,POS,ReverseCharge,EcomCTIN,InvoiceType," +
                                    "LineNo,Rate,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt)" +
                                    " values (" +
                                    "@Gstr1Id,@CTIN,@OriginalInvoiceNum,@OriginalInvoiceDate,@InvoiceNum,@InvoiceDate,@InvoiceValue,@POS,@ReverseCharge,@EcomCTIN,@InvoiceType" +
                                    ",@LineNo,@Rate,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt) ", cnGST);

                                // Excludes heading and summary texts and rows without an original
                                // invoice date in F4.
                                if (dr1[0].ToString() != "GSTIN/UIN of Recipient" && dr1[0].ToString() != "No. of Recipients" && dr1[0].ToString() != "Summary For B2BA" && dr1[3].ToString() != "")
                                {
                                    cmdGST.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                                    if (dr1[0].ToString().ToUpper().Trim().Length > 15)
                                    {
                                        cmdGST.Parameters.AddWithValue("@CTIN", dr1[0].ToString().ToUpper().Trim().Substring(0, 15));
                                    }
                                    else
                                    {
                                        cmdGST.Parameters.AddWithValue("@CTIN", dr1[0].ToString().ToUpper().Trim());
                                    }
                                    // The original number and date come from F3 and F4; the date
                                    // is parsed in the same three ways as in the B2B import.
                                    cmdGST.Parameters.AddWithValue("@OriginalInvoiceNum", dr1[2].ToString().Trim());
                                    if (dr1[3].ToString().Contains("/") || dr1[3].ToString().Contains("-"))
                                    {
                                        cmdGST.Parameters.AddWithValue("@OriginalInvoiceDate", Convert.ToDateTime(dr1[3]));
                                    }
                                    else if (string.IsNullOrEmpty(dr1[3].ToString()))
                                    {
                                        cmdGST.Parameters.AddWithValue("@OriginalInvoiceDate", null);
                                    }
                                    else
                                    {
                                        cmdGST.Parameters.AddWithValue("@OriginalInvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr1[3].ToString())));
                                    }
                                    cmdGST.Parameters.AddWithValue("@InvoiceNum", dr1[4].ToString().Trim());
                                    // The revised invoice date in F6 follows the same rules:
                                    // separator text is parsed, a blank gives null, and anything
                                    // else is read as an Excel serial.
                                    if (dr1[5].ToString().Contains("/") || dr1[5].ToString().Contains("-"))
                                    {
                                        cmdGST.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr1[5]));
                                    }
                                    else if (string.IsNullOrEmpty(dr1[5].ToString()))
                                    {
                                        cmdGST.Parameters.AddWithValue("@InvoiceDate", null);
                                    }
                                    else
                                    {
                                        cmdGST.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr1[5].ToString())));
                                    }
                                    // The invoice value from F7 becomes 0 when the cell is empty.
                                    cmdGST.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble((string.IsNullOrEmpty(dr1[6].ToString()) ? 0 : dr1[6])));

                                    string strRC = dr1[8].ToString().ToUpper().Contains("Y") ? "Y" : "N";
                                    cmdGST.Parameters.AddWithValue("@ReverseCharge", strRC);

                                    // Same SEZ rules as the B2B import, with the POS read from F8:
                                    // "28" is stored as "37", and a blank falls back to the
                                    // recipient GSTIN.
                                    if ((dr1[9].ToString() == "SEZ supplies with payment") || (dr1[9].ToString() == "SEZ supplies without payment"))
                                    {
                                        if (dr1[7].ToString() == "28")
                                        {
                                            cmdGST.Parameters.AddWithValue("@POS", "37");
                                        }
                                        else if (dr1[7].ToString() != null && dr1[7].ToString() != "")
                                        {
                                            cmdGST.Parameters.AddWithValue("@POS", (dr1[7].ToString().Trim().PadLeft(2, '0')).Substring(0, 2));
                                        }
                                        else
                                        {
                                            cmdGST.Parameters.AddWithValue("@POS", (dr1[0].ToString().Trim().PadLeft(2, '0')).Substring(0, 2));
                                        }
                                        if (dr1[9].ToString() == "SEZ supplies with payment")
                                        {
                                            cmdGST.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                        }
                                        else
                                        {
                                            cmdGST.Parameters.AddWithValue("@IGSTAmt", (0));
                                        }
                                        cmdGST.Parameters.AddWithValue("@CGSTAmt", (0));
                                        cmdGST.Parameters.AddWithValue("@SGSTAmt", (0));

                                    }
                                    else
                                    {
                                        if (dr1[7].ToString() != "")
                                        {
                                            cmdGST.Parameters.AddWithValue("@POS", (dr1[7].ToString().Trim().PadLeft(2, '0')).Substring(0, 2));
                                            // A one-character place of supply is padded first, so
                                            // "7" matches a supplier whose state code is 07.
                                            if (gstin.ToString().Substring(0, 2).Trim() == ((dr1[7].ToString().PadLeft(2, '0')).Substring(0, 2)).Trim())
                                            {
                                                cmdGST.Parameters.AddWithValue("@IGSTAmt", (0));
                                                cmdGST.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                                cmdGST.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                            }
                                            else
                                            {
                                                cmdGST.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                                cmdGST.Parameters.AddWithValue("@CGSTAmt", (0));
                                                cmdGST.Parameters.AddWithValue("@SGSTAmt", (0));
                                            }
                                        }
                                        else
                                        {
                                            // Unlike the padded paths, this takes the recipient
                                            // GSTIN's first two characters without padding. An F1
                                            // shorter than two characters makes Substring throw,
                                            // rolling back the whole import.
                                            cmdGST.Parameters.AddWithValue("@POS", (dr1[0].ToString()).Substring(0, 2).Trim());
                                            if ((dr1[0].ToString()).Substring(0, 2).Trim() == gstin.ToString().Substring(0, 2).Trim())
                                            {
                                                cmdGST.Parameters.AddWithValue("@IGSTAmt", (0));
                                                cmdGST.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                                cmdGST.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                            }
                                            else
                                            {
                                                cmdGST.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                                cmdGST.Parameters.AddWithValue("@CGSTAmt", (0));
                                                cmdGST.Parameters.AddWithValue("@SGSTAmt", (0));
                                            }
                                        }
                                    }

                                    cmdGST.Parameters.AddWithValue("@EcomCTIN", dr1[10].ToString().Trim());

                                    // Same type codes as the B2B import, plus "Sale from Bonded
                                    // WH" mapped to CWB; unlisted texts are stored as "".
                                    if (dr1[9].ToString() == "Regular" || dr1[9].ToString() == "Regular B2B")
                                    {
                                        cmdGST.Parameters.AddWithValue("@InvoiceType", "R");
                                    }
                                    else if (dr1[9].ToString() == "SEZ supplies with payment")
                                    {
                                        cmdGST.Parameters.AddWithValue("@InvoiceType", "SEWP");
                                    }
                                    else if (dr1[9].ToString() == "SEZ supplies without payment")
                                    {
                                        cmdGST.Parameters.AddWithValue("@InvoiceType", "SEWOP");
                                    }
                                    else if (dr1[9].ToString() == "Deemed Exp")
                                    {
                                        cmdGST.Parameters.AddWithValue("@InvoiceType", "DE");
                                    }
                                    else if (dr1[9].ToString() == "Sale from Bonded WH")
                                    {
                                        cmdGST.Parameters.AddWithValue("@InvoiceType", "CWB");
                                    }
                                    else
                                    {
                                        cmdGST.Parameters.AddWithValue("@InvoiceType", "");
                                    }

                                    cmdGST.Parameters.AddWithValue("@LineNo", lineNo);
                                    cmdGST.Parameters.AddWithValue("@Rate", dblRate);
                                    cmdGST.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                    cmdGST.Parameters.AddWithValue("@InvCessAmt", CessAmt);

                                    cmdGST.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                }
                // All deletes and inserts of this run become visible together here.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rollback errors are swallowed so that the original exception reaches the log.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // Overwrites strError with "B2BA," rather than adding to it.
                strError = "B2BA,";
                return false;
            }
        }
    }
}
