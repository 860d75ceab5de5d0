/*
 * Reads the b2b and b2ba sheets of an Excel workbook through the OleDb adapter and turns them into
 * invoice lines in the MySQL tables formgstr1b2binv and formgstr1b2bainv for the current client
 * and filing period. Each import first finds or creates the FormGstr1 header row, then inside one
 * transaction optionally deletes earlier unflagged rows, groups the sheet rows by invoice and
 * inserts one line per distinct tax rate with summed taxable value and cess and computed IGST,
 * CGST and SGST. ImpGSTR1b2ba chooses between two b2ba import methods by looking at the sheet's
 * F10 column. The methods share class members such as da, dbset, con, cnGST, dblRate and
 * dblTaxableVal, and report failure by logging, setting strError and returning false.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Windows;
using MySql.Data.MySqlClient;
using EvviTo.Controls;

namespace EvviTo
{
    public partial class ImpExTempViewModel : Workspace
    {
        /// <summary>
        /// Imports the b2b sheet layout that has an applicable-percent column (F8). Returns true
        /// after commit, or false after rollback and logging when any step throws.
        /// </summary>
        public bool ImpGSTR1b2bWithDP()
        {
            // Stays null until BeginTransaction, so a failure while reading the sheet or finding
            // the header row reaches the catch with nothing to roll back.
            MySqlTransaction tx = null;
            try
            {
                DataTable dtExcel = null;
                // The first sheet name is tried inside its own catch; any error there leaves
                // dtExcel null and sends control to the second sheet name below.
                try
                {
                    // Rows whose F1 repeats the column header text, or whose F4 is null, are
                    // dropped in the query. Ordering by F3, the value later bound as InvoiceNum,
                    // keeps the rows of one invoice next to each other, which the line-number
                    // reset in the loop depends on.
                    da = new OleDbDataAdapter("select * from [b2b$] WHERE ([F1] IS NOT NULL" +
                    " AND [F1] <> 'GSTIN/UIN of Recipient') and [F4] IS NOT NULL " +
                    " order by [F3]", con);
                    da.TableMappings.Add("b2b$", "TestTable");
                    dbset = new DataSet();
                    da.Fill(dbset);
                    dtExcel = dbset.Tables[0];
                }
                catch { }
                // Fallback sheet name. If this read fails as well, the exception goes to the outer
                // catch and the method returns false.
                if (dtExcel == null)
                {
                    da = new OleDbDataAdapter("select * from [b2b,sez,de$] WHERE ([F1] IS NOT NULL" +
                   " AND [F1] <> 'GSTIN/UIN of Recipient') and [F4] IS NOT NULL " +
                   " order by [F3]", con);
                    dbset = new DataSet();
                    da.Fill(dbset);
                    dtExcel = dbset.Tables[0];
                }
                // The MySQL connection is opened only when closed, and it is left open when the
                // method ends.
                if (cnGST!.State == System.Data.ConnectionState.Closed)
                    cnGST.Open();
                MySqlCommand cmdgstin = new();
                int intMaxLineNo = 0;
                // Finds the saved GSTR-1 header for this client and period, leaving out GSTR1A
                // rows. ExecuteScalar takes the first row, so with several matches the lowest
                // Gstr1Id is used; with none it returns null.
                cmdgstin = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId" +
                    " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmdgstin.Parameters.AddWithValue("@ClientId", TPClientID);
                cmdgstin.Parameters.AddWithValue("@FilingPeriod", filingPeriod);

                object objGstr1Id = cmdgstin.ExecuteScalar();
                if (objGstr1Id == null)
                {
                    // Creates a header with zero turnover and empty version, hash and mode, and
                    // reads its new key from LAST_INSERT_ID in the same batch. This runs before
                    // BeginTransaction, so the rollback in the catch does not remove it.
                    cmdgstin = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values "
                        + "(@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver," + "@AppVersion,@HashCode,@AppMode,@FormName);"
                        + "Select LAST_INSERT_ID()", cnGST);

                    cmdgstin.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmdgstin.Parameters.AddWithValue("@GSTIN", gstin);
                    cmdgstin.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmdgstin.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmdgstin.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmdgstin.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmdgstin.Parameters.AddWithValue("@AppVersion", "");
                    cmdgstin.Parameters.AddWithValue("@HashCode", "");
                    cmdgstin.Parameters.AddWithValue("@AppMode", "");
                    cmdgstin.Parameters.AddWithValue("@FormName", "GSTR1");
                    objGstr1Id = cmdgstin.ExecuteScalar();
                }
                // From here the delete and every insert belong to one transaction, committed only
                // after all groups are processed.
                tx = cnGST.BeginTransaction();
                // Replace mode: rows already in the table for this return are removed unless
                // ctlUploadFlag is 'U'. The explicit IS NULL test is needed because in SQL NULL <>
                // 'U' is not true, so NULL-flag rows would otherwise survive.
                if (AppendON == false)
                {
                    cmdgstin = new MySqlCommand("Delete from formgstr1b2binv " +
                        " where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdgstin.Parameters.AddWithValue("@Gstr1Id", objGstr1Id);
                    cmdgstin.ExecuteNonQuery();
                }

                string strCmd = "Select * from formgstr1b2binv " +
                    " where Gstr1Id=@Gstr1Id";

                cmdgstin = new MySqlCommand(strCmd, cnGST);
                cmdgstin.Parameters.AddWithValue("@Gstr1Id", objGstr1Id);
                MySqlDataAdapter msda = new(cmdgstin);
                // Loaded after the delete, so in replace mode it holds only the 'U' rows and in
                // append mode every stored row. It is not refreshed as lines are inserted, so it
                // only blocks invoices that were in the table before this import.
                DataTable dtExisting = new("formgstr1b2binv");
                msda.Fill(dtExisting);
                // Distinct combinations of F1, F3, F4, F5, F6, F7, F9 and F10, the columns bound
                // below as recipient, invoice number, date, value, place of supply, reverse
                // charge, type and e-commerce GSTIN. F8 and the rate, taxable and cess columns are
                // left out, so each combination stands for one invoice whose rate rows are fetched
                // next.
                DataTable dtSelected = dtExcel.DefaultView.ToTable(true, "F1", "F3", "F4", "F5", "F6", "F7", "F9", "F10");
                dtExcel.DefaultView.Sort = "F11 Asc";
                double dblRateCess = 0;
                // Holds the previous group's invoice number, used to decide when the line
                // numbering restarts.
                string strInvno = "";
                foreach (DataRow rowExcel in dtSelected.Rows)
                {
                    // Clearing dblRate makes the first rate row of every group differ from it, so
                    // each group starts a new line even when its first rate equals the last rate
                    // of the previous group.
                    dblRate = "";
                    dblRateCess = 0;
                    dblTaxableVal = 0;
                    if (strInvno.ToString().Trim() != rowExcel[1].ToString().Trim())
                    {
                        intMaxLineNo = 0;
                    }
                    strInvno = rowExcel[1].ToString().Trim();
                    List<DataRow> rows;
                    // Columns that may be blank are wrapped in Isnull(...,''), because a null cell
                    // prints as "" in the distinct row and only then matches. F1, F3 and F4 are
                    // compared directly, so a group whose F3 is blank matches no rows and produces
                    // no lines.
                    string strFilter = "F1= '" + rowExcel[0] +
                        "' AND F3= '" + rowExcel[1] +
                        "' AND F4= '" + rowExcel[2] + "'" +
                        " AND Isnull(F5,'')= '" + rowExcel[3] + "' AND Isnull(F6,'')= '" + rowExcel[4] + "'" +
                        " AND Isnull(F7,'')= '" + rowExcel[5].ToString() + "' AND IsNull(F9,'')= '" + rowExcel[6].ToString() + "'" +
                        " AND Isnull(F10,'') = '" + rowExcel[7].ToString() + "'";
                    rows = dtExcel.Select(strFilter).ToList();
                    // The clone copies the schema without rows. Retyping F11 to F13 as double lets
                    // the rate sort numerically (5 before 12 rather than "12" before "5") and lets
                    // Compute add the taxable and cess values.
                    DataTable dtExcelRate = dtExcel.Clone();
                    dtExcelRate.Columns["F11"].DataType = typeof(double);
                    dtExcelRate.Columns["F12"].DataType = typeof(double);
                    dtExcelRate.Columns["F13"].DataType = typeof(double);
                    foreach (DataRow row in rows)
                    {
                        dtExcelRate.ImportRow(row);
                    }
                    DataView dvExcelRate = dtExcelRate.DefaultView;
                    dvExcelRate.Sort = "F11 Asc";
                    // A sorted copy in which rows of the same rate sit next to each other, so the
                    // rate change test below sees each rate once in a row.
                    DataTable dtExcelRated = dvExcelRate.ToTable();
                    foreach (DataRow row in dtExcelRated.Rows)
                    {
                        // The test compares the text form of the rate, so "18" after "18" is the
                        // same rate and adds no line, while the next rate such as "28" starts one.
                        if (dblRate != row[10].ToString())
                        {
                            // The whole rate line is skipped when a stored row already has the
                            // same CTIN and InvoiceNum as this sheet row.
                            if ((dtExisting.Select("CTIN = '" + row[0].ToString() + "'" + " AND InvoiceNum= '" + row[2].ToString() + "'").Length) == 0)
                            {
                                // The line number and the current rate are taken before the header
                                // and blank-date test further down, so a row rejected there still
                                // uses up a line number.
                                intMaxLineNo = intMaxLineNo + 1;
                                dblRate = row[10].ToString();
                                dblTaxableVal = 0;
                                dblRateCess = 0;
                                // The filter is the rate text appended to "F11=", e.g. "F11=18". A
                                // blank rate gives the incomplete "F11=", which throws and ends
                                // the import with false.
                                if (!Convert.IsDBNull(dtExcelRated.Compute("Sum(F12)", "F11=" + row[10].ToString() ?? "")))
                                {
                                    // Sum of taxable value over all rows of this rate in the
                                    // invoice. Example: 1000 and 500 at 18 give 1500. It stays 0
                                    // only when no row of the rate has a taxable value.
                                    dblTaxableVal = (Double)dtExcelRated.Compute("Sum(F12)", "F11=" + row[10].ToString() ?? "");
                                }
                                if (!Convert.IsDBNull(dtExcelRated.Compute("Sum(F13)", "F11=" + row[10].ToString() ?? "")))
                                {
                                    // Cess is summed the same way, per rate, also when the first
                                    // row of a rate has a blank cess cell and later rows carry
                                    // cess.
                                    dblRateCess = (Double)dtExcelRated.Compute("Sum(F13)", "F11=" + row[10].ToString() ?? "");
                                }
                                // A new command is built for each rate line; its parameters are
                                // added and it runs only when the row passes the next test.
                                cmdgstin = new MySqlCommand("Insert Into formgstr1b2binv (Gstr1Id,CTIN,InvoiceNum,InvoiceDate,InvoiceValue" +
                                    ",POS,ReverseCharge,EcomCTIN,InvoiceType,LineNo,Rate,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt" +
                                    ",DifferentialPercent) values (@Gstr1Id,@CTIN,@InvoiceNum,@InvoiceDate,@InvoiceValue,@POS,@ReverseCharge,@EcomCTIN,@InvoiceType,@LineNo,@Rate,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt" +
                                    ",@DifferentialPercent);", cnGST);
                                // Skips header and summary texts that can appear again among the
                                // data rows, and rows whose date text (F4) is empty.
                                if (row[0].ToString() != "GSTIN/UIN of Recipient" && row[0].ToString() != "No. of Recipients" && row[0].ToString() != "Summary For B2B(4)" && row[3].ToString() != "")
                                {
                                    cmdgstin.Parameters.AddWithValue("@Gstr1Id", objGstr1Id);
                                    // The recipient GSTIN is trimmed and uppercased, and anything
                                    // past 15 characters is cut off, so a 16-character entry keeps
                                    // its first 15.
                                    if (row[0].ToString().ToUpper().Trim().Length > 15)
                                    {
                                        cmdgstin.Parameters.AddWithValue("@CTIN", row[0].ToString().ToUpper().Trim().Substring(0, 15));
                                    }
                                    else
                                    {
                                        cmdgstin.Parameters.AddWithValue("@CTIN", row[0].ToString().ToUpper().Trim());
                                    }
                                    cmdgstin.Parameters.AddWithValue("@InvoiceNum", row[2].ToString().Trim());
                                    // Text with "/" or "-" is parsed as a date in the current
                                    // culture, and an empty value binds null. Any other text is
                                    // taken as an Excel serial day number and converted with
                                    // DateTime.FromOADate; non-numeric text there throws.
                                    if (row[3].ToString().Contains("/") || row[3].ToString().Contains("-"))
                                    {
                                        cmdgstin.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(row[3]));
                                    }
                                    else if (string.IsNullOrEmpty(row[3].ToString()))
                                    {
                                        cmdgstin.Parameters.AddWithValue("@InvoiceDate", null);
                                    }
                                    else
                                    {
                                        cmdgstin.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(row[3].ToString())));
                                    }
                                    // A blank invoice value is stored as 0, otherwise the cell is
                                    // converted to double.
                                    cmdgstin.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(row[4].ToString()) ? 0 : row[4]));
                                    // Any text containing a Y in any case, such as "yes", marks
                                    // reverse charge "Y"; everything else, including blank, gives
                                    // "N".
                                    string strTag = (row[6].ToString().ToUpper().Contains("Y")) ? "Y" : "N";
                                    cmdgstin.Parameters.AddWithValue("@ReverseCharge", strTag);
                                    // The multiplier used in the tax formulas below: blank, a
                                    // single space or "0" give 1, otherwise the cell's numeric
                                    // value.
                                    double dblApplicablePct = (row[7].ToString() == "" || row[7].ToString() == " " || row[7].ToString() == "0") ? 1 : Convert.ToDouble(row[7]);
                                    // SEZ supplies are always charged as IGST, whatever the place
                                    // of supply is.
                                    if (row[8].ToString() == "SEZ supplies with payment" || row[8].ToString() == "SEZ supplies without payment")
                                    {
                                        // A place-of-supply value of exactly "28" is stored as
                                        // "37"; no other value is remapped.
                                        if (row[5].ToString() == "28")
                                        {
                                            cmdgstin.Parameters.AddWithValue("@POS", "37");
                                        }
                                        else if (row[5].ToString() != "" && row[5].ToString() != null)
                                        {
                                            // Padding then cutting to two characters turns "7"
                                            // into "07" and "27-State" into "27".
                                            cmdgstin.Parameters.AddWithValue("@POS", row[5].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                        }
                                        else
                                        {
                                            // Without a place of supply, the first two characters
                                            // of the recipient GSTIN are used instead.
                                            cmdgstin.Parameters.AddWithValue("@POS", row[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                        }
                                        if(row[8].ToString() == "SEZ supplies with payment")
                                        {
                                            // IGST equals rate times taxable value over 100, times the
                                            // applicable % (blank = 1). Example: 18 and 1500 give 270.
                                            cmdgstin.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                        }
                                        else
                                        {
                                            // SEZ supplies without payment carry no tax amount.
                                            cmdgstin.Parameters.AddWithValue("@IGSTAmt", 0);
                                        }
                                        cmdgstin.Parameters.AddWithValue("@CGSTAmt", 0);
                                        cmdgstin.Parameters.AddWithValue("@SGSTAmt", 0);
                                    }
                                    else if (row[5].ToString() != "")
                                    {
                                        cmdgstin.Parameters.AddWithValue("@POS", row[5].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                        // Intra-state when the place of supply matches the first
                                        // two characters of the filer's own GSTIN. A one-digit code
                                        // is padded first, so "7" matches "07".
                                        if (gstin.ToString().Substring(0, 2).Trim() == row[5].ToString().Trim().PadLeft(2, '0').Substring(0, 2).Trim())
                                        {
                                            cmdgstin.Parameters.AddWithValue("@IGSTAmt", 0);
                                            // Half of the rate goes to CGST and half to SGST.
                                            // Example: rate 18, taxable 1500 and multiplier 1 give
                                            // 135 each, 270 in total, the same amount as IGST
                                            // would be.
                                            cmdgstin.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                            cmdgstin.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                        }
                                        else
                                        {
                                            cmdgstin.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                            cmdgstin.Parameters.AddWithValue("@CGSTAmt", 0);
                                            cmdgstin.Parameters.AddWithValue("@SGSTAmt", 0);
                                        }
                                    }
                                    else
                                    {
                                        // Without a place of supply, the recipient GSTIN prefix is
                                        // used as it stands, without padding. A recipient value
                                        // shorter than two characters makes Substring throw, which
                                        // rolls back the whole import.
                                        cmdgstin.Parameters.AddWithValue("@POS", row[0].ToString().Trim().Substring(0, 2).Trim());
                                        if (row[0].ToString().Substring(0, 2).Trim() == gstin.ToString().Substring(0, 2).Trim())
                                        {
                                            cmdgstin.Parameters.AddWithValue("@IGSTAmt", 0);
                                            cmdgstin.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                            cmdgstin.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                        }
                                        else
                                        {
                                            cmdgstin.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                            cmdgstin.Parameters.AddWithValue("@CGSTAmt", 0);
                                            cmdgstin.Parameters.AddWithValue("@SGSTAmt", 0);
                                        }
                                    }
                                    // The e-commerce GSTIN is the trimmed F10 text, stored as an
                                    // empty string when blank.
                                    cmdgstin.Parameters.AddWithValue("@EcomCTIN", row[9].ToString().Trim());
                                    // The type text must match exactly, case included; any other
                                    // text is stored as an empty invoice type.
                                    if (row[8].ToString() == "Regular" || row[8].ToString() == "Regular B2B")
                                    {
                                        cmdgstin.Parameters.AddWithValue("@InvoiceType", "R");
                                    }
                                    else if (row[8].ToString() == "SEZ supplies with payment")
                                    {
                                        cmdgstin.Parameters.AddWithValue("@InvoiceType", "SEWP");
                                    }
                                    else if (row[8].ToString() == "SEZ supplies without payment")
                                    {
                                        cmdgstin.Parameters.AddWithValue("@InvoiceType", "SEWOP");
                                    }
                                    else if (row[8].ToString() == "Deemed Exp")
                                    {
                                        cmdgstin.Parameters.AddWithValue("@InvoiceType", "DE");
                                    }
                                    else if (row[8].ToString() == "Sale from Bonded WH")
                                    {
                                        cmdgstin.Parameters.AddWithValue("@InvoiceType", "CWB");
                                    }
                                    else
                                    {
                                        cmdgstin.Parameters.AddWithValue("@InvoiceType", "");
                                    }
                                    // Rate is bound as the text held in dblRate, while taxable
                                    // value and cess are the per-rate sums from above.
                                    cmdgstin.Parameters.AddWithValue("@LineNo", intMaxLineNo);
                                    cmdgstin.Parameters.AddWithValue("@Rate", dblRate);
                                    cmdgstin.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                    cmdgstin.Parameters.AddWithValue("@InvCessAmt", dblRateCess);
                                    // Blank, a single space or "0" store a null differential
                                    // percent; any other value is stored as a number.
                                    if (row[7].ToString() == "" || row[7].ToString() == " " || row[7].ToString() == "0")
                                        cmdgstin.Parameters.AddWithValue("@DifferentialPercent", null);
                                    else
                                        cmdgstin.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(row[7].ToString()) ? 0 : row[7]));
                                    // If a later row throws, the lines already inserted are rolled
                                    // back with the delete.
                                    cmdgstin.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                }
                // Reached only when every group went through without an exception.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // A failing rollback is swallowed so the error is still logged. strError is
                // overwritten with "B2B," rather than added to, and false tells the caller the
                // import did not complete.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = "B2B,";
                return false;
            }
        }
        /// <summary>
        /// Reads the b2ba sheet once to detect its layout, then hands the import to one of two
        /// methods.
        /// </summary>
        public bool ImpGSTR1b2ba()
        {
            da = new OleDbDataAdapter("select * from [b2ba$] WHERE [F1] IS NOT NULL", con);
            da.TableMappings.Add("b2ba$", "TestTable");
            dbset = new DataSet();
            da.Fill(dbset);
            // A cell in F10 holding the header text 'Applicable % of Tax Rate' marks the layout
            // with the applicable-percent column; without it the older layout is assumed.
            if (dbset.Tables[0].Select("F10 = 'Applicable % of Tax Rate'").Length > 0)
            {
                ImpGSTR1b2baWithDP();
            }
            else
            {
                ImpGSTR1b2baold();
            }
            // Returns true whichever method ran, even if it reported false. An exception while
            // reading the sheet here is not caught and goes to the caller.
            return true;
        }

        /// <summary>
        /// Imports the older b2ba layout, which has original and revised invoice columns but no
        /// applicable-percent or differential column. Returns true after commit, false after
        /// rollback and logging.
        /// </summary>
        public bool ImpGSTR1b2baold()
        {
            MySqlTransaction tx = null;
            try
            {
                // Ordered by F5, the value bound below as InvoiceNum, so the rows of one revised
                // invoice are next to each other.
                da = new OleDbDataAdapter("select * from [b2ba$] WHERE ([F1] IS NOT NULL" +
                    " AND [F1] <> 'GSTIN/UIN of Recipient') and [F4] IS NOT NULL " +
                    " order by [F5]", con);

                da.TableMappings.Add("b2ba$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dtExcel = dbset.Tables[0];
                // Header lookup and creation follow the same steps as the b2b import, outside the
                // transaction.
                if (cnGST!.State == System.Data.ConnectionState.Closed)
                    cnGST.Open();
                MySqlCommand cmdgstin = new();
                int intMaxLineNo = 0;
                cmdgstin = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId" +
                    " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data'and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmdgstin.Parameters.AddWithValue("@ClientId", TPClientID);
                cmdgstin.Parameters.AddWithValue("@FilingPeriod", filingPeriod);

                object objGstr1Id = cmdgstin.ExecuteScalar();
                if (objGstr1Id == null)
                {
                    cmdgstin = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values "
                        + "(@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver," + "@AppVersion,@HashCode,@AppMode,@FormName);"
                        + "Select LAST_INSERT_ID()", cnGST);

                    cmdgstin.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmdgstin.Parameters.AddWithValue("@GSTIN", gstin);
                    cmdgstin.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmdgstin.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmdgstin.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmdgstin.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmdgstin.Parameters.AddWithValue("@AppVersion", "");
                    cmdgstin.Parameters.AddWithValue("@HashCode", "");
                    cmdgstin.Parameters.AddWithValue("@AppMode", "");
                    cmdgstin.Parameters.AddWithValue("@FormName", "GSTR1");
                    objGstr1Id = cmdgstin.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                // Replace mode clears this return's amendment rows except those flagged 'U', using
                // the same NULL handling as the b2b table.
                if (AppendON == false)
                {
                    cmdgstin = new MySqlCommand("Delete from formgstr1b2bainv " +
                        " where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdgstin.Parameters.AddWithValue("@Gstr1Id", objGstr1Id);
                    cmdgstin.ExecuteNonQuery();
                }

                string strCmd = "Select * from formgstr1b2bainv " +
                    " where Gstr1Id=@Gstr1Id";

                cmdgstin = new MySqlCommand(strCmd, cnGST);
                cmdgstin.Parameters.AddWithValue("@Gstr1Id", objGstr1Id);
                MySqlDataAdapter msda = new(cmdgstin);
                DataTable dtExisting = new("formgstr1b2bainv");
                msda.Fill(dtExisting);
                // Distinct combinations of F1 and F3 to F11, the columns bound below as recipient,
                // original number and date, revised number and date, value, place of supply,
                // reverse charge, type and e-commerce GSTIN.
                DataTable dtSelected = dtExcel.DefaultView.ToTable(true, "F1", "F3", "F4", "F5", "F6", "F7", "F8", "F9", "F10", "F11");
                dtExcel.DefaultView.Sort = "F12 Asc";
                double dblRateCess = 0;
                string strInvno = "";
                foreach (DataRow rowExcel in dtSelected.Rows)
                {
                    dblRate = "";
                    dblRateCess = 0;
                    dblTaxableVal = 0;
                    // rowExcel[4] is F6, which is bound below as InvoiceDate. Numbering therefore
                    // restarts when F6 changes between groups, while the query orders by F5.
                    if (strInvno.ToString().Trim() != rowExcel[4].ToString().Trim())
                    {
                        intMaxLineNo = 0;
                    }
                    strInvno = rowExcel[4].ToString().Trim();
                    DataRow[] rows;
                    // F1 and F3 to F7 are compared directly, so a blank cell in any of them
                    // matches no rows; only F8 to F11 are wrapped in Isnull(...,'').
                    string strFilter = "F1= '" + rowExcel[0] +
                        "' AND F3= '" + rowExcel[1] +
                        "' AND F4= '" + rowExcel[2] + "'" +
                        " AND F5= '" + rowExcel[3] +
                        "' AND F6= '" + rowExcel[4] + "'" +
                        " AND F7= '" + rowExcel[5] + "'" +
                        " AND Isnull(F8,'')= '" + rowExcel[6].ToString() +
                        "' AND IsNull(F9,'')= '" + rowExcel[7].ToString() +
                        "' AND Isnull(F10,'') = '" + rowExcel[8].ToString() +
                        "' AND Isnull(F11,'') = '" + rowExcel[9].ToString() + "'";
                    rows = dtExcel.Select(strFilter);
                    DataTable dtExcelRate = dtExcel.Clone();

                    // F12 to F14 hold the rate, taxable value and cess in this layout and are
                    // retyped to double for the numeric sort and the sums.
                    dtExcelRate.Columns["F12"].DataType = typeof(double);
                    dtExcelRate.Columns["F13"].DataType = typeof(double);
                    dtExcelRate.Columns["F14"].DataType = typeof(double);
                    foreach (DataRow row in rows)
                    {
                        dtExcelRate.ImportRow(row);
                    }
                    dtExcelRate.DefaultView.Sort = "F12 Asc";
                    foreach (DataRow row in dtExcelRate.DefaultView.ToTable().Rows)
                    {
                        // A line is written whenever the rate differs from the previous row's
                        // rate. Rows are sorted by rate, so each rate gives exactly one line.
                        if (dblRate != row[11].ToString())
                        {
                            // The existing-row check uses F5, the same column bound as InvoiceNum
                            // in the insert.
                            if ((dtExisting.Select("CTIN = '" + row[0].ToString() + "'" + " AND InvoiceNum= '" + row[4].ToString() + "'").Length) == 0)
                            {
                                // As in the b2b import, the number is used up before the header
                                // and blank-date test, even if the row is then rejected.
                                intMaxLineNo = intMaxLineNo + 1;
                                dblRate = row[11].ToString();
                                dblRateCess = 0;
                                dblTaxableVal = 0;
                                // Taxable value and cess are summed over all rows with this rate
                                // in F12. Example: 1000 and 500 at rate 12 give 1500.
                                if (!Convert.IsDBNull(dtExcelRate.Compute("Sum(F13)", "F12=" + row[11].ToString() ?? "")))
                                {
                                    dblTaxableVal = (Double)dtExcelRate.Compute("Sum(F13)", "F12=" + row[11].ToString() ?? "");
                                }
                                if (!Convert.IsDBNull(dtExcelRate.Compute("Sum(F14)", "F12=" + row[11].ToString() ?? "")))
                                {
                                    dblRateCess = (Double)dtExcelRate.Compute("Sum(F14)", "F12=" + row[11].ToString() ?? "");
                                }
                                // Unlike the b2b insert, this one has original invoice columns and
                                // no DifferentialPercent.
                                cmdgstin = new MySqlCommand("Insert Into formgstr1b2bainv (Gstr1Id,CTIN,OriginalInvoiceNum,OriginalInvoiceDate" +
                                    ",InvoiceNum,InvoiceDate,InvoiceValue,POS,ReverseCharge,EcomCTIN,InvoiceType,LineNo,Rate,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt" +
                                    ",InvCessAmt) values (@Gstr1Id,@CTIN,@OriginalInvoiceNum,@OriginalInvoiceDate,@InvoiceNum,@InvoiceDate,@InvoiceValue,@POS,@ReverseCharge,@EcomCTIN,@InvoiceType,@LineNo,@Rate,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt" +
                                    ",@InvCessAmt);", cnGST);

                                // Requires the original invoice date text (F4) to be non-empty and
                                // skips repeated header and summary texts.
                                if (row[0].ToString() != "GSTIN/UIN of Recipient" && row[0].ToString() != "No. of Recipients" &&
                                    row[0].ToString() != "Summary For B2BA" && row[3].ToString() != "")
                                {
                                    cmdgstin.Parameters.AddWithValue("@Gstr1Id", objGstr1Id);
                                    if (row[0].ToString().ToUpper().Trim().Length > 15)
                                    {
                                        cmdgstin.Parameters.AddWithValue("@CTIN", row[0].ToString().ToUpper().Trim().Substring(0, 15));
                                    }
                                    else
                                    {
                                        cmdgstin.Parameters.AddWithValue("@CTIN", row[0].ToString().ToUpper().Trim());
                                    }
                                    // The original invoice comes from F3 and F4 and the revised
                                    // one from F5 and F6; both dates are parsed by the same
                                    // three-way rule.
                                    cmdgstin.Parameters.AddWithValue("@OriginalInvoiceNum", row[2].ToString().Trim());
                                    if (row[3].ToString().Contains("/") || row[3].ToString().Contains("-"))
                                    {
                                        cmdgstin.Parameters.AddWithValue("@OriginalInvoiceDate", Convert.ToDateTime(row[3]));
                                    }
                                    else if (string.IsNullOrEmpty(row[3].ToString()))
                                    {
                                        cmdgstin.Parameters.AddWithValue("@OriginalInvoiceDate", null);
                                    }
                                    else
                                    {
                                        cmdgstin.Parameters.AddWithValue("@OriginalInvoiceDate", DateTime.FromOADate(Convert.ToDouble(row[3].ToString())));
                                    }
                                    cmdgstin.Parameters.AddWithValue("@InvoiceNum", row[4].ToString().Trim());
                                    if (row[5].ToString().Contains("/") || row[5].ToString().Contains("-"))
                                    {
                                        cmdgstin.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(row[5]));
                                    }
                                    else if (string.IsNullOrEmpty(row[5].ToString()))
                                    {
                                        cmdgstin.Parameters.AddWithValue("@InvoiceDate", null);
                                    }
                                    else
                                    {
                                        cmdgstin.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(row[5].ToString())));
                                    }
                                    // The value is in F7 in this layout; a blank one is stored as
                                    // 0.
                                    cmdgstin.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(row[6].ToString()) ? 0 : row[6]));
                                    // Any text in F9 containing a Y in any case gives "Y", all
                                    // else "N".
                                    string strTag = (row[8].ToString().ToUpper().Contains("Y")) ? "Y" : "N";
                                    cmdgstin.Parameters.AddWithValue("@ReverseCharge", strTag);
                                    // The supply type is in F10 here; SEZ supplies get only IGST.
                                    if (row[9].ToString() == "SEZ supplies with payment" || row[9].ToString() == "SEZ supplies without payment")
                                    {
                                        if (row[7].ToString() == "28")
                                        {
                                            cmdgstin.Parameters.AddWithValue("@POS", "37");
                                        }
                                        else if (row[7].ToString() != "" && row[7].ToString() != null)
                                        {
                                            cmdgstin.Parameters.AddWithValue("@POS", row[7].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                        }
                                        else
                                        {
                                            cmdgstin.Parameters.AddWithValue("@POS", row[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                        }
                                        if (row[9].ToString() == "SEZ supplies with payment")
                                        {
                                            // There is no applicable-percent multiplier in this
                                            // layout: rate 18 on 1500 gives 270.
                                            cmdgstin.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                        }
                                        else
                                        {
                                            cmdgstin.Parameters.AddWithValue("@IGSTAmt", 0);
                                        }
                                        cmdgstin.Parameters.AddWithValue("@CGSTAmt", 0);
                                        cmdgstin.Parameters.AddWithValue("@SGSTAmt", 0);
                                    }
                                    else if (row[7].ToString() != "")
                                    {
                                        cmdgstin.Parameters.AddWithValue("@POS", row[7].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                        // The intra-state test compares the padded place-of-supply
                                        // code with the filer's state prefix, so "7" matches "07".
                                        if (gstin.ToString().Substring(0, 2).Trim() == row[7].ToString().PadLeft(2, '0').Substring(0, 2).Trim())
                                        {
                                            cmdgstin.Parameters.AddWithValue("@IGSTAmt", 0);
                                            // Split evenly between CGST and SGST: rate 18 on 1500
                                            // gives 135 each.
                                            cmdgstin.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                            cmdgstin.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                        }
                                        else
                                        {
                                            cmdgstin.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                            cmdgstin.Parameters.AddWithValue("@CGSTAmt", 0);
                                            cmdgstin.Parameters.AddWithValue("@SGSTAmt", 0);
                                        }
                                    }
                                    else
                                    {
                                        // The recipient GSTIN prefix is used unpadded. A recipient
                                        // value shorter than two characters throws and rolls back
                                        // the whole import.
                                        cmdgstin.Parameters.AddWithValue("@POS", row[0].ToString().Substring(0, 2).Trim());
                                        if (row[0].ToString().Substring(0, 2).Trim() == gstin.ToString().Substring(0, 2).Trim())
                                        {
                                            cmdgstin.Parameters.AddWithValue("@IGSTAmt", 0);
                                            cmdgstin.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                            cmdgstin.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                        }
                                        else
                                        {
                                            cmdgstin.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                            cmdgstin.Parameters.AddWithValue("@CGSTAmt", 0);
                                            cmdgstin.Parameters.AddWithValue("@SGSTAmt", 0);
                                        }
                                    }

                                    // The e-commerce GSTIN is in F11 in this layout.
                                    cmdgstin.Parameters.AddWithValue("@EcomCTIN", row[10].ToString().Trim());
                                    // Type texts map to the same codes as in the b2b import,
                                    // matched exactly; unknown text gives an empty type.
                                    if (row[9].ToString() == "Regular" || row[9].ToString() == "Regular B2B")
                                    {
                                        cmdgstin.Parameters.AddWithValue("@InvoiceType", "R");
                                    }
                                    else if (row[9].ToString() == "SEZ supplies with payment")
                                    {
                                        cmdgstin.Parameters.AddWithValue("@InvoiceType", "SEWP");
                                    }
                                    else if (row[9].ToString() == "SEZ supplies without payment")
                                    {
                                        cmdgstin.Parameters.AddWithValue("@InvoiceType", "SEWOP");
                                    }
                                    else if (row[9].ToString() == "Deemed Exp")
                                    {
                                        cmdgstin.Parameters.AddWithValue("@InvoiceType", "DE");
                                    }
                                    else if (row[9].ToString() == "Sale from Bonded WH")
                                    {
                                        cmdgstin.Parameters.AddWithValue("@InvoiceType", "CWB");
                                    }
                                    else
                                    {
                                        cmdgstin.Parameters.AddWithValue("@InvoiceType", "");
                                    }

                                    // Rate is bound as text from dblRate, taxable value and cess
                                    // as the per-rate sums.
                                    cmdgstin.Parameters.AddWithValue("@LineNo", intMaxLineNo);
                                    cmdgstin.Parameters.AddWithValue("@Rate", dblRate);
                                    cmdgstin.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                    cmdgstin.Parameters.AddWithValue("@InvCessAmt", dblRateCess);

                                    // Lines written before a failure are rolled back with the
                                    // delete, and strError gets "B2BA,".
                                    cmdgstin.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                }
                // Committed only after every group was handled without an exception.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // A failing rollback is swallowed so the original error is still logged. strError
                // is overwritten with "B2BA,", and the false result is not passed on by
                // ImpGSTR1b2ba.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = "B2BA,";
                return false;
            }
        }
    }
}
