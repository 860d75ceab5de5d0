/*
 * Imports two worksheets of a workbook, registered-supplier invoices and unregistered-supplier
 * invoices, into the client's GSTR-2 tables in MySQL. Each import reads the sheet through the
 * OleDb connection con, then finds or creates the formgstr2 header row for TPClientID and
 * filingPeriod. Unless AppendON is set, it then deletes the detail rows not flagged 'U' and groups
 * the sheet rows by invoice. For each invoice it inserts one detail row per tax rate, with the
 * amounts summed across that invoice's lines. Both methods share the class fields da, dbset,
 * dblRate and dblTaxableVal, and report failure only through strError.
 */
using System;
using MySql.Data.MySqlClient;
using System.Data;
using System.Windows;
using EvviTo.Controls;
using System.Windows.Controls;
using Microsoft.Win32;
using System.ComponentModel;
using System.Data.Common;
using System.Runtime.CompilerServices;
using System.Linq;
using System.Data.OleDb;

namespace EvviTo
{
    public partial class ImpExTempViewModel: Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// Imports the registered-supplier sheet into formgstr2b2binv for the current client and
        /// filing period. The delete and the inserts share one transaction, so a failure part way
        /// restores the earlier rows.
        /// </summary>
        public bool ImpGSTR2b2b()
        {
            // Declared outside the try so the catch can roll back whatever the transaction has
            // begun.
            MySqlTransaction tx = null;
            try
            {
                // The IS NOT NULL test drops rows with a blank first column. Ordering by F8, the
                // rate column, keeps lines of equal rate together, which the rate check inside the
                // loop depends on.
                da = new OleDbDataAdapter("select * from [b2b$] WHERE [F1] IS NOT NULL order by [F8]", con);
                da.TableMappings.Add("b2b$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                // The rows are read back through Tables[0], so the name given by the table mapping
                // is not used afterwards.
                DataTable dbPrev2B = dbset.Tables[0];
                // The MySQL connection is opened only if it is closed, and it is left open when
                // the method returns.
                if (cnGST.State == ConnectionState.Closed)
                    cnGST.Open();
                MySqlCommand cmd = new MySqlCommand();
                
                // ExecuteScalar gives the first column of the first row, or null when no header
                // exists for this client and period. The ordering means the lowest Gstr2Id wins
                // when several headers match. A null period is looked up as an empty string.
                cmd = new MySqlCommand("Select Gstr2Id from formgstr2 where ClientId=" + TPClientID + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by Gstr2Id", cnGST);
                cmd.Parameters.AddWithValue("@FilingPeriod", this.filingPeriod ?? "");

                object id = cmd.ExecuteScalar();
                if (id == null)
                {
                    // The header is inserted before the transaction starts, so a later rollback
                    // does not remove it. LAST_INSERT_ID in the same command returns the new key
                    // as the scalar result.
                    cmd = new MySqlCommand("Insert Into formgstr2 (ClientId,GSTIN,FilingPeriod,ViewMode) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode);Select LAST_INSERT_ID()", cnGST);
                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", this.filingPeriod);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    id = cmd.ExecuteScalar();
                }

                // Every delete and insert below runs after this point. Commit and Rollback act on
                // this transaction.
                tx = cnGST.BeginTransaction();
                if (!this.AppendON)
                {
                    // Rows already flagged 'U' survive a replace import. The IS NULL test is
                    // needed because a NULL flag never satisfies <> in SQL, so without it
                    // unflagged rows would be kept.
                    cmd = new MySqlCommand("Delete from formgstr2b2binv  where Gstr2Id=" + id + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.ExecuteNonQuery();
                }

                // Snapshot of the detail rows that remain after the delete. It serves only as the
                // duplicate check below, and it is not refreshed as new rows are inserted in this
                // run.
                string sSQL = "Select * from formgstr2b2binv  where Gstr2Id=" + id + "";
                cmd = new MySqlCommand(sSQL, cnGST);
                MySqlDataAdapter daGST2B = new MySqlDataAdapter(sSQL, cnGST);
                DataTable dbtGSTR2 = new DataTable("formgstr2b2binv");
                daGST2B.Fill(dbtGSTR2);
                // ToTable with distinct true gives one row per combination of supplier, invoice
                // number, date, value, place of supply, reverse charge, type and eligibility. Each
                // such row is one invoice group, so lines of one invoice with different
                // eligibility form separate groups.
                DataTable dtckeckExisting = dbPrev2B.DefaultView.ToTable(true, new string[] { "F1", "F2", "F3", "F4","F5" ,"F6","F7","F14"});
                foreach (DataRow dr1 in dtckeckExisting.Rows)
                {
                    // dblRate holds the rate last inserted for the current group. It and the
                    // totals are reset for each group so amounts do not carry over between
                    // invoices.
                    dblRate = "";
                    double dblCESS = 0.0;
                    dblTaxableVal = 0;
                    double invoiceTotalIGST = 0.0;
                    double invoiceTotalCGST = 0.0;
                    double invoiceTotalSGST = 0.0;
                    double invoiceTotalCess = 0.0;
                    double invoiceIGST = 0.0;
                    double invoiceCGST = 0.0;
                    double invoiceSGST = 0.0;
                    // Header and label rows of the sheet are skipped by matching their
                    // first-column text exactly. Rows with an empty F3 are skipped as well.
                    if (dr1[0].ToString() != "Summary Of Supplies From Registered Suppliers B2B(3)" && dr1[0].ToString() != "No. of Suppliers" && dr1[0].ToString() != "GSTIN of Supplier" && dr1[2].ToString() != "")
                    {
                        // Single quotes are doubled so that values can sit inside DataTable
                        // expression literals. Isnull(...,'') lets a blank cell match the empty
                        // string that DBNull.ToString() yields in the distinct row.
                        string strFilter = "F1= '" + dr1[0].ToString().Replace("'", "''") + "' AND F2= '" + dr1[1].ToString().Replace("'", "''") + "' AND F3= '" + dr1[2].ToString().Replace("'", "''") + "' AND F4= '" + dr1[3].ToString().Replace("'", "''") + "' AND Isnull(F5,'')= '" + dr1[4].ToString().Replace("'", "''") + "' AND Isnull(F6,'')= '" + dr1[5].ToString().Replace("'", "''") + "' AND Isnull(F7,'')= '" + dr1[6].ToString().Replace("'", "''") + "' AND Isnull(F14,'')= '" + dr1[7].ToString().Replace("'", "''") + "'";
                        DataRow[] drSep = dbPrev2B.Select(strFilter);
                        // Clone copies only the schema. Retyping the amount columns to Double
                        // while the clone is still empty makes ImportRow convert the cell values,
                        // so Compute sums numbers and its result can be cast to double.
                        DataTable dtSep = dbPrev2B.Clone();
                        dtSep.Columns["F8"].DataType = typeof(Double);
                        dtSep.Columns["F9"].DataType = typeof(Double);
                        dtSep.Columns["F10"].DataType = typeof(Double);
                        dtSep.Columns["F11"].DataType = typeof(Double);
                        dtSep.Columns["F12"].DataType = typeof(Double);
                        dtSep.Columns["F13"].DataType = typeof(Double);
                        dtSep.Columns["F15"].DataType = typeof(Double);
                        dtSep.Columns["F16"].DataType = typeof(Double);
                        dtSep.Columns["F17"].DataType = typeof(Double);
                        dtSep.Columns["F18"].DataType = typeof(Double);
                        foreach (DataRow row in drSep)
                        {
                            dtSep.ImportRow(row);
                        }
                        // Iterates the original sheet rows for cell text. dtSep is used only for
                        // the sums.
                        foreach (DataRow dr2 in drSep)
                        {
                            // Lines at the rate just inserted are skipped because their amounts
                            // are already included in that rate's sums. With rates 5, 18, 18 one
                            // row is written for 5 and one for 18.
                            if (dblRate != dr2[7].ToString())
                            {
                                // An invoice whose supplier and number already exist among the
                                // kept rows is not inserted again. Because the snapshot is not
                                // refreshed, a second rate of an invoice inserted in this run
                                // still goes in.
                                if (dbtGSTR2.Select("CTIN = '" + dr2[0].ToString().Replace("'", "''") + "' AND InvoiceNum= '"+dr2[1].ToString().Replace("'", "''") + "'").Length == 0 )
                                    {
                                    dblRate = dr2[7].ToString();
                                    if (!Convert.IsDBNull(dtSep.Compute("Sum(F9)", "F8=" + dr2[7].ToString() + "")))
                                    {
                                        // Sums every row of this invoice group at the current
                                        // rate. For example, two lines at rate 18 with taxable 600
                                        // and 400 store one row with TaxableValue 1000. When no row
                                        // at this rate has a value in this column, the earlier value
                                        // is kept.
                                        dblTaxableVal = (double)dtSep.Compute("Sum(F9)", "F8=" + dr2[7].ToString() + "");
                                    }
                                    // The cess sum becomes InvCessAmt. The sums of F15 to F18 that
                                    // follow are the ITC-available totals, and each keeps 0 when
                                    // every line at this rate leaves that column blank.
                                    if (!Convert.IsDBNull(dtSep.Compute("Sum(F13)", "F8=" + dr2[7].ToString() + "")))
                                    {
                                        dblCESS = (double)dtSep.Compute("Sum(F13)", "F8=" + dr2[7].ToString() + "");
                                    }
                                    if (!Convert.IsDBNull(dtSep.Compute("Sum(F15)", "F8=" + dr2[7].ToString() + "")))
                                    {
                                        invoiceTotalIGST = (double)dtSep.Compute("Sum(F15)", "F8=" + dr2[7].ToString() + "");
                                    }
                                    if (!Convert.IsDBNull(dtSep.Compute("Sum(F16)", "F8=" + dr2[7].ToString() + "")))
                                    {
                                        invoiceTotalCGST = (double)dtSep.Compute("Sum(F16)", "F8=" + dr2[7].ToString() + "");
                                    }
                                    if (!Convert.IsDBNull(dtSep.Compute("Sum(F17)", "F8=" + dr2[7].ToString() + "")))
                                    {
                                        invoiceTotalSGST = (double)dtSep.Compute("Sum(F17)", "F8=" + dr2[7].ToString() + "");
                                    }
                                    if (!Convert.IsDBNull(dtSep.Compute("Sum(F18)", "F8=" + dr2[7].ToString() + "")))
                                    {
                                        invoiceTotalCess = (double)dtSep.Compute("Sum(F18)", "F8=" + dr2[7].ToString() + "");
                                    }

                                    cmd = new MySqlCommand("Insert Into formgstr2b2binv (Gstr2Id,CTIN,InvoiceNum,InvoiceDate,InvoiceValue,POS,ReverseCharge,InvoiceType,TaxableValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,ITCEligibilityType,InvCessAmt,TotalITCAvailableIGST,TotalITCAvailableCGST,TotalITCAvailableSGST) values (@Gstr2Id,@CTIN,@InvoiceNum,@InvoiceDate,@InvoiceValue,@POS,@ReverseCharge,@InvoiceType,@TaxableValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@ITCEligibilityType,@InvCessAmt,@TotalITCAvailableIGST,@TotalITCAvailableCGST,@TotalITCAvailableSGST)", cnGST);
                                    cmd.Parameters.AddWithValue("@Gstr2Id", id);
                                    // A supplier value longer than 15 characters is uppercased and
                                    // cut to its first 15. A shorter one is only trimmed, keeping
                                    // its case.
                                    if (dr1[0].ToString().ToUpper().Trim().Length > 15)
                                    {
                                        cmd.Parameters.AddWithValue("@CTIN", dr1[0].ToString().ToUpper().Trim().Substring(0, 15));
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@CTIN", dr1[0].ToString().Trim());
                                    }
                                    cmd.Parameters.AddWithValue("@InvoiceNum", dr2[1].ToString().Trim());
                                    // Text with a slash or hyphen is parsed by Convert.ToDateTime
                                    // under the current culture. An empty cell is passed through
                                    // unchanged. Any other value is read as a number and converted
                                    // from an OLE Automation date serial, the form in which
                                    // spreadsheet dates are stored.
                                    if (dr2[2].ToString().Contains("/") || dr2[2].ToString().Contains("-"))
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr2[2]));
                                    }
                                    else if (string.IsNullOrEmpty(dr2[2].ToString()))
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceDate", dr2[2]);
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr2[2].ToString())));
                                    }

                                    // An empty invoice value is stored as 0.
                                    cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(dr2[3].ToString()) ? 0 : dr2[3]));
                                    // Any reverse-charge text containing Y in any case, such as
                                    // "Yes", gives Y. Anything else, blank included, gives N.
                                    string strReverseCharge = dr2[5].ToString().ToUpper().Contains("Y") ? "Y" : "N";
                                    cmd.Parameters.AddWithValue("@ReverseCharge", strReverseCharge);
                                    // The invoice type text must match exactly. Unrecognised text
                                    // is stored as an empty InvoiceType.
                                    if (dr2[6].ToString() == "Regular" || dr2[6].ToString() == "Regular B2B")
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceType", "R");
                                    }
                                    else if (dr2[6].ToString() == "SEZ supplies with payment")
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceType", "SEWP");
                                    }
                                    else if (dr2[6].ToString() == "SEZ supplies without payment")
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceType", "SEWOP");
                                    }
                                    else if (dr2[6].ToString() == "Deemed Exp")
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceType", "DE");
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceType", "");
                                    }
                                    // The IGST, CGST and SGST sums are cast without a DBNull
                                    // check. If every line at this rate leaves one of these
                                    // columns blank, the cast throws and control passes to the
                                    // catch.
                                    invoiceIGST = (double)dtSep.Compute("Sum(F10)", "F8=" + dr2[7].ToString() + "");
                                    cmd.Parameters.AddWithValue("@IGSTAmt", invoiceIGST);
                                    invoiceCGST = (double)dtSep.Compute("Sum(F11)", "F8=" + dr2[7].ToString() + "");
                                    cmd.Parameters.AddWithValue("@CGSTAmt", invoiceCGST);
                                    invoiceSGST = (double)dtSep.Compute("Sum(F12)", "F8=" + dr2[7].ToString() + "");
                                    cmd.Parameters.AddWithValue("@SGSTAmt", invoiceSGST);
                                    if (dr2[4].ToString() != "")
                                    {
                                        // Place of supply keeps the part before the first hyphen,
                                        // padded to two digits, so a cell such as 7-State gives
                                        // 07.
                                        cmd.Parameters.AddWithValue("@POS", dr2[4].ToString().Split('-')[0].PadLeft(2, '0'));
                                    }
                                    else
                                    {
                                        // When the cell is blank, the first two characters of the
                                        // client's gstin are used as the place of supply.
                                        cmd.Parameters.AddWithValue("@POS", gstin.ToString().Substring(0, 2));
                                    }
                                    // The rate is stored as the cell's text, exactly as it
                                    // appeared in the sheet.
                                    cmd.Parameters.AddWithValue("@Rate", dblRate);
                                    cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                    cmd.Parameters.AddWithValue("@InvCessAmt", dblCESS);
                                    string invoiceITC = "";
                                    // Eligibility text must match exactly. Any other value leaves
                                    // invoiceITC empty, which falls to the all-zero branch below.
                                    if (dr2[13].ToString() == "Inputs") { invoiceITC = "ip"; }
                                    else if (dr2[13].ToString() == "Capital goods") { invoiceITC = "cp"; }
                                    else if (dr2[13].ToString() == "Input services") { invoiceITC = "is"; }
                                    else if (dr2[13].ToString() == "Ineligible") { invoiceITC = "no"; }
                                    cmd.Parameters.AddWithValue("@ITCEligibilityType", invoiceITC);
                                    // For inputs and input services, a positive ITC-available
                                    // total is used. Otherwise the tax amount itself is used, so
                                    // IGST 180 with a blank available column stores 180.
                                    if (invoiceITC != "" && invoiceITC != null && invoiceITC != "cp" && invoiceITC != "no")
                                    {
                                        if (invoiceTotalIGST > 0.0)
                                        {
                                            cmd.Parameters.AddWithValue("@TotalITCAvailableIGST", invoiceTotalIGST);
                                        }
                                        else
                                        {
                                            cmd.Parameters.AddWithValue("@TotalITCAvailableIGST", invoiceIGST);
                                        }
                                        if (invoiceTotalCGST > 0.0)
                                        {
                                            cmd.Parameters.AddWithValue("@TotalITCAvailableCGST", invoiceTotalCGST);
                                        }
                                        else
                                        {
                                            cmd.Parameters.AddWithValue("@TotalITCAvailableCGST", invoiceCGST);
                                        }

                                        if (invoiceTotalSGST > 0.0)
                                        {
                                            cmd.Parameters.AddWithValue("@TotalITCAvailableSGST", invoiceTotalSGST);
                                        }
                                        else
                                        {
                                            cmd.Parameters.AddWithValue("@TotalITCAvailableSGST", invoiceSGST);
                                        }
                                        if (invoiceTotalCess > 0.0)
                                        {
                                            cmd.Parameters.AddWithValue("@TotalITCAvailableCess", invoiceTotalCess);
                                        }
                                        else
                                        {
                                            cmd.Parameters.AddWithValue("@TotalITCAvailableCess", dblCESS);
                                        }
                                    }
                                    else if (invoiceITC == "cp")
                                    {
                                        // Capital goods take the available totals as they are,
                                        // which is 0 when the sheet leaves them blank. There is no
                                        // fallback to the tax amounts.
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableIGST", invoiceTotalIGST);
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableCGST", invoiceTotalCGST);
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableSGST", invoiceTotalSGST);
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableCess", invoiceTotalCess);
                                    }
                                    else if (invoiceITC == "no")
                                    {
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableIGST", 0);
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableCGST", 0);
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableSGST", 0);
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableCess", 0);
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableIGST", 0);
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableCGST", 0);
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableSGST", 0);
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableCess", 0);
                                    }
                                    cmd.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                }
                // The commit is reached only if every group was inserted without an exception.
                tx.Commit();
            }
            catch (Exception exc)
            {
                // The rollback is wrapped in its own try so that a rollback failure does not
                // replace the original exception, which is logged next.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(exc, prgBar);
                strError = "Error in Importing the excel file.";
            }
            // true is returned after a failure as well, so callers must read strError to tell a
            // failed import from a successful one.
            return true;
        }

        /// <summary>
        /// Imports the unregistered-supplier sheet into formgstr2b2bur for the current client and
        /// period, in the same steps as ImpGSTR2b2b. Here the tax is computed from the rate and the
        /// supply type instead of being read from the sheet, and duplicates are keyed on invoice
        /// number and place of supply.
        /// </summary>
        public bool ImpGSTR2b2bur()
        {
            MySqlTransaction tx = null;
            try
            {
                // Rows with a blank F2 are dropped. Ordering by F7, the rate column in this sheet,
                // keeps lines of equal rate together for the rate check below.
                da = new OleDbDataAdapter("select * from [b2bur$] WHERE [F2] IS NOT NULL order by [F7]", con);
                da.TableMappings.Add("b2bur$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dtbavailable2B = dbset.Tables[0];
                if (cnGST.State == ConnectionState.Closed)
                    cnGST.Open();
                MySqlCommand cmd = new MySqlCommand();
                // The header lookup and creation match the registered-supplier import. A header
                // created here is also outside the transaction.
                cmd = new MySqlCommand("Select Gstr2Id from formgstr2 where ClientId=" + TPClientID + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by Gstr2Id", cnGST);
                cmd.Parameters.AddWithValue("@FilingPeriod", this.filingPeriod ?? "");

                object id = cmd.ExecuteScalar();
                if (id == null)
                {
                    cmd = new MySqlCommand("Insert Into formgstr2 (ClientId,GSTIN,FilingPeriod,ViewMode) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode);Select LAST_INSERT_ID()", cnGST);
                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", this.filingPeriod);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    id = cmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (!this.AppendON)
                {
                    // Unless appending, this removes the earlier rows of this period that are not
                    // flagged 'U'. The NULL test keeps unflagged rows from escaping the delete.
                    cmd = new MySqlCommand("Delete from formgstr2b2bur  where Gstr2Id=" + id + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.ExecuteNonQuery();
                }


                // Snapshot of the kept rows, used only to skip invoices already present. It is not
                // updated by the inserts below.
                string sSQL = "Select * from formgstr2b2bur  where Gstr2Id=" + id + "";
                cmd = new MySqlCommand(sSQL, cnGST);
                MySqlDataAdapter daGST2B = new MySqlDataAdapter(sSQL, cnGST);
                DataTable dbtGSTR2 = new DataTable("formgstr2b2bur");
                daGST2B.Fill(dbtGSTR2);
                // One distinct row per invoice number, date, value, place of supply, supply type
                // and eligibility. Each row defines one invoice group.
                DataTable dtckeckExisting = dtbavailable2B.DefaultView.ToTable(true, new string[] { "F2", "F3", "F4", "F5", "F6", "F13" });
                foreach (DataRow dr1 in dtckeckExisting.Rows)
                {
                    dblRate = "";
                    double dblCESS = 0.0;
                    dblTaxableVal = 0;
                    double invoiceTotalIGST = 0.0;
                    double invoiceTotalCGST = 0.0;
                    double invoiceTotalSGST = 0.0;
                    double invoiceTotalCess = 0.0;
                    double invoiceIGST = 0.0;
                    double invoiceCGST = 0.0;
                    double invoiceSGST = 0.0;
                    // Title and column-label rows are skipped by their exact text. A row must also
                    // have non-empty F3 and F4 values to count as an invoice.
                    if (dr1[0].ToString() != "Summary Of Supplies From Unregistered Suppliers B2BUR(4B)" && dr1[0].ToString() != "Supplier Name" && dr1[0].ToString() != "Invoice Number" && dr1[1].ToString() != "No. of Invoices (Of Reg Recipient)" && dr1[2].ToString() != "" && dr1[1].ToString() != "")
                    {
                        // Quotes are doubled for the DataTable expression. Isnull lets blank
                        // place-of-supply, supply-type and eligibility cells match the empty
                        // strings of the distinct row.
                        string strFilter = "F2= '" + dr1[0].ToString().Replace("'", "''") + "' AND F3= '" + dr1[1].ToString().Replace("'", "''") + "' AND F4= '" + dr1[2].ToString().Replace("'", "''") + "' AND Isnull(F5,'')= '" + dr1[3].ToString().Replace("'", "''") + "' AND Isnull(F6,'')= '" + dr1[4].ToString().Replace("'", "''") + "' AND Isnull(F13,'')= '" + dr1[5].ToString().Replace("'", "''") + "'";
                        DataRow[] drSep = dtbavailable2B.Select(strFilter);
                        // F7, F8, F12 and F14 to F17 are retyped to Double before any rows are
                        // imported. This lets Compute return double sums that the casts below
                        // accept.
                        DataTable dtSep = dtbavailable2B.Clone();
                        dtSep.Columns["F7"].DataType = typeof(Double);
                        dtSep.Columns["F8"].DataType = typeof(Double);
                        dtSep.Columns["F12"].DataType = typeof(Double);
                        dtSep.Columns["F14"].DataType = typeof(Double);
                        dtSep.Columns["F15"].DataType = typeof(Double);
                        dtSep.Columns["F16"].DataType = typeof(Double);
                        dtSep.Columns["F17"].DataType = typeof(Double);
                        foreach (DataRow row in drSep)
                        {
                            dtSep.ImportRow(row);
                        }
                        foreach (DataRow dr2 in drSep)
                        {
                            // A line at the rate already inserted for this group is skipped,
                            // because its taxable value and cess are already included in that
                            // rate's sums.
                            if (dblRate != dr2[6].ToString())
                            {
                                // The key is the invoice number plus the first two characters of
                                // the place-of-supply cell, zero-padded to two, compared as a
                                // number. For example, 07-State compares POS= 07, and a blank cell
                                // compares POS= 00.
                                if (dbtGSTR2.Select("InvoiceNum= '" + dr2[1].ToString().Replace("'", "''") + "' AND POS= " + dr2[4].ToString().PadLeft(2, '0').Substring(0, 2) + "").Length == 0)
                                {
                                    // Each sum covers all lines of the group at this rate. A
                                    // column that is blank on every such line keeps its earlier
                                    // value: the taxable value, cess and totals all start at 0 for
                                    // the group.
                                    dblRate = dr2[6].ToString();
                                    if (!Convert.IsDBNull(dtSep.Compute("Sum(F8)", "F7=" + dr2[6].ToString() + "")))
                                    {
                                        dblTaxableVal = (double)dtSep.Compute("Sum(F8)", "F7=" + dr2[6].ToString() + "");
                                    }
                                    if (!Convert.IsDBNull(dtSep.Compute("Sum(F12)", "F7=" + dr2[6].ToString() + "")))
                                    {
                                        dblCESS = (double)dtSep.Compute("Sum(F12)", "F7=" + dr2[6].ToString() + "");
                                    }
                                    if (!Convert.IsDBNull(dtSep.Compute("Sum(F14)", "F7=" + dr2[6].ToString() + "")))
                                    {
                                        invoiceTotalIGST = (double)dtSep.Compute("Sum(F14)", "F7=" + dr2[6].ToString() + "");
                                    }
                                    if (!Convert.IsDBNull(dtSep.Compute("Sum(F15)", "F7=" + dr2[6].ToString() + "")))
                                    {
                                        invoiceTotalCGST = (double)dtSep.Compute("Sum(F15)", "F7=" + dr2[6].ToString() + "");
                                    }
                                    if (!Convert.IsDBNull(dtSep.Compute("Sum(F16)", "F7=" + dr2[6].ToString() + "")))
                                    {
                                        invoiceTotalSGST = (double)dtSep.Compute("Sum(F16)", "F7=" + dr2[6].ToString() + "");
                                    }
                                    if (!Convert.IsDBNull(dtSep.Compute("Sum(F17)", "F7=" + dr2[6].ToString() + "")))
                                    {
                                        invoiceTotalCess = (double)dtSep.Compute("Sum(F17)", "F7=" + dr2[6].ToString() + "");
                                    }

                                    cmd = new MySqlCommand("Insert Into formgstr2b2bur (Gstr2Id,InvoiceNum,InvoiceDate,InvoiceValue,POS,SupplyType,TaxableValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,ITCEligibilityType,InvCessAmt,TotalITCAvailableIGST,TotalITCAvailableCGST,TotalITCAvailableSGST) values (@Gstr2Id,@InvoiceNum,@InvoiceDate,@InvoiceValue,@POS,@SupplyType,@TaxableValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@ITCEligibilityType,@InvCessAmt,@TotalITCAvailableIGST,@TotalITCAvailableCGST,@TotalITCAvailableSGST)", cnGST);
                                    cmd.Parameters.AddWithValue("@Gstr2Id", id);
                                    // Only the trimmed invoice number is stored. This table has no
                                    // supplier column.
                                    cmd.Parameters.AddWithValue("@InvoiceNum", dr2[1].ToString().Trim());
                                    // Date handling matches the registered import: parsed text, a
                                    // passed-through blank, or an OLE Automation serial number.
                                    if (dr2[2].ToString().Contains("/") || dr2[2].ToString().Contains("-"))
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr2[2]));
                                    }
                                    else if (string.IsNullOrEmpty(dr2[2].ToString()))
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceDate", dr2[2]);
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr2[2].ToString())));
                                    }
                                    // An empty invoice value becomes 0.
                                    cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(dr2[3].ToString()) ? 0 : dr2[3]));

                                    // The supply type is compared without spaces or case, so
                                    // "Inter State" matches. Here tax comes from the rate, not
                                    // from sheet columns: rate 18 on taxable 1000 gives IGST 180
                                    // with CGST and SGST 0.
                                    if (dr2[5].ToString().Replace(" ", "").ToUpper() == "INTERSTATE")
                                    {
                                        invoiceIGST = Convert.ToDouble(dblRate) * dblTaxableVal / 100;
                                        cmd.Parameters.AddWithValue("@IGSTAmt", invoiceIGST);
                                        cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                                    }
                                    // Intra-state supplies split the tax equally: rate 18 on
                                    // taxable 1000 gives CGST 90 and SGST 90. Both labels are
                                    // matched without regard to case or spaces; any other supply
                                    // type is stored with no tax and an empty SupplyType.
                                    else if (dr2[5].ToString().Replace(" ", "").ToUpper() == "INTRASTATE")
                                    {

                                        cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                        invoiceCGST = Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2;
                                        invoiceSGST = Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2;


                                        cmd.Parameters.AddWithValue("@CGSTAmt", invoiceCGST);
                                        cmd.Parameters.AddWithValue("@SGSTAmt", invoiceSGST);
                                        cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@SupplyType", "");
                                    }

                                    // Place of supply uses the text before the first hyphen,
                                    // padded to two digits. A blank cell falls back to the first
                                    // two characters of the client's gstin.
                                    if (dr2[4].ToString() != "")
                                    {
                                        cmd.Parameters.AddWithValue("@POS", dr2[4].ToString().Split('-')[0].PadLeft(2, '0'));
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@POS", gstin.ToString().Substring(0, 2));
                                    }
                                    cmd.Parameters.AddWithValue("@Rate", dblRate);
                                    cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                    cmd.Parameters.AddWithValue("@InvCessAmt", dblCESS);

                                    // Eligibility comes from F13. Only the four exact labels are
                                    // recognised, and anything else leaves the type empty and the
                                    // available amounts zero.
                                    string invoiceITC = "";
                                    if (dr2[12].ToString() == "Inputs") { invoiceITC = "ip"; }
                                    else if (dr2[12].ToString() == "Capital goods") { invoiceITC = "cp"; }
                                    else if (dr2[12].ToString() == "Input services") { invoiceITC = "is"; }
                                    else if (dr2[12].ToString() == "Ineligible") { invoiceITC = "no"; }
                                    cmd.Parameters.AddWithValue("@ITCEligibilityType", invoiceITC);

                                    // Inputs and input services take a positive ITC-available
                                    // total from the sheet. Otherwise they fall back to the tax
                                    // computed above, so an inter-state line with a blank IGST
                                    // total stores the computed 180.
                                    if (invoiceITC != "" && invoiceITC != null && invoiceITC != "cp" && invoiceITC != "no")
                                    {
                                        if (invoiceTotalIGST > 0.0)
                                        {
                                            cmd.Parameters.AddWithValue("@TotalITCAvailableIGST", invoiceTotalIGST);
                                        }
                                        else
                                        {
                                            cmd.Parameters.AddWithValue("@TotalITCAvailableIGST", invoiceIGST);
                                        }
                                        if (invoiceTotalCGST > 0.0)
                                        {
                                            cmd.Parameters.AddWithValue("@TotalITCAvailableCGST", invoiceTotalCGST);
                                        }
                                        else
                                        {
                                            cmd.Parameters.AddWithValue("@TotalITCAvailableCGST", invoiceCGST);
                                        }

                                        if (invoiceTotalSGST > 0.0)
                                        {
                                            cmd.Parameters.AddWithValue("@TotalITCAvailableSGST", invoiceTotalSGST);
                                        }
                                        else
                                        {
                                            cmd.Parameters.AddWithValue("@TotalITCAvailableSGST", invoiceSGST);
                                        }
                                        if (invoiceTotalCess > 0.0)
                                        {
                                            cmd.Parameters.AddWithValue("@TotalITCAvailableCess", invoiceTotalCess);
                                        }
                                        else
                                        {
                                            cmd.Parameters.AddWithValue("@TotalITCAvailableCess", dblCESS);
                                        }
                                    }
                                    else if (invoiceITC == "cp")
                                    {
                                        // Capital goods store the sheet totals directly, which is
                                        // 0 where the columns were blank.
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableIGST", invoiceTotalIGST);
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableCGST", invoiceTotalCGST);
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableSGST", invoiceTotalSGST);
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableCess", invoiceTotalCess);
                                    }
                                    else if (invoiceITC == "no")
                                    {
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableIGST", 0);
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableCGST", 0);
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableSGST", 0);
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableCess", 0);
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableIGST", 0);
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableCGST", 0);
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableSGST", 0);
                                        cmd.Parameters.AddWithValue("@TotalITCAvailableCess", 0);
                                    }
                                    cmd.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                }
                // Committing here makes the delete and all the inserts of this sheet take effect
                // together.
                tx.Commit();
            }
            catch (Exception exc)
            {
                // A rollback failure is swallowed so that the import's own exception is the one
                // logged through Logger.DBError.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(exc, prgBar);
                strError = "Error in Importing the excel file.";
            }
            // true is returned whether or not the import succeeded. strError carries the only sign
            // of failure.
            return true;
        }

    }
}
