/*
 * Imports rows from worksheets of an Excel workbook, read through OLE DB, into the MySQL line
 * tables formgstr1b2bainv and formgstr1b2clinv, under one FormGstr1 header row per client and
 * filing period. Each importer reads its sheet and finds or creates the header. It then opens a
 * transaction and, unless AppendON is set, clears earlier lines. Sheet rows are grouped per
 * invoice, and one line is written per distinct tax rate, with summed taxable value and cess. The
 * dispatch methods choose the WithDP importer when the sheet contains the text 'Applicable % of
 * Tax Rate'. A failure rolls back, is logged and is noted in strError.
 */
using Caliburn.Micro;
using Microsoft.Win32;
using Syncfusion.XlsIO;
using System;
using System.Data;
using System.Windows;
using System.ComponentModel;
using EvviTo.Controls;
using System.Data.OleDb;
using Syncfusion.UI.Xaml.Grid;
using MySql.Data.MySqlClient;
using Button = System.Windows.Controls.Button;
using CheckBox = System.Windows.Controls.CheckBox;
using System.Windows.Controls;
using Syncfusion.Windows.Tools.Controls;
using MessageBox = System.Windows.MessageBox;

namespace EvviTo
{
    public partial class ImpExTempViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// Imports the b2ba sheet. By the indexes used below, F1 is the recipient GSTIN, F3 and F4
        /// the original invoice number and date, F5 and F6 the invoice number and date, F7 the
        /// invoice value, F8 the place of supply, F9 reverse charge, F10 the applicable percentage,
        /// F11 the invoice type, F12 EcomCTIN, F13 the rate, F14 the taxable value and F15 cess. It
        /// returns true only after the commit and false after any exception.
        /// </summary>
        public bool ImpGSTR1b2baWithDP()
        {
            MySqlTransaction tx = null;
            try
            {
                // Blank F1 cells, the repeated column title in F1 and rows without F4 are dropped
                // here. Ordering by F5 keeps rows that share an invoice number next to each other,
                // and the LineNo restart below relies on that order.
                da = new OleDbDataAdapter("select * from [b2ba$] WHERE ([F1] IS NOT NULL AND [F1] <> 'GSTIN/UIN of Recipient') and [F4] IS NOT NULL " +
                                           " order by [F5]", con);
                da.TableMappings.Add("b2ba$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                // Only the first filled table is used, so nothing depends on the name the adapter
                // gives it.
                var datatable = dbset.Tables[0];
                // The MySQL connection is opened only when closed and is not closed again here, so
                // later importers reuse it.
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmdGSTR1 = new MySqlCommand();
                int LineNo = 0;
                // ExecuteScalar returns the first column of the first row, so when several headers
                // match, the lowest Gstr1Id wins. When no header matches, it returns null.
                cmdGSTR1 = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=" + TPClientID + " and FilingPeriod=@FilingPeriod " +
                                            "and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmdGSTR1.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                var Gstr1Id = cmdGSTR1.ExecuteScalar();

                // With no header for this client and period, one is created with zero turnovers
                // and empty AppVersion, HashCode and AppMode. The trailing SELECT LAST_INSERT_ID()
                // makes ExecuteScalar return the new key, so Gstr1Id is set on both paths.
                if (Gstr1Id == null)
                {
                    cmdGSTR1 = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values " +
                                                "(@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    cmdGSTR1.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmdGSTR1.Parameters.AddWithValue("@GSTIN", gstin);
                    cmdGSTR1.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmdGSTR1.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmdGSTR1.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmdGSTR1.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmdGSTR1.Parameters.AddWithValue("@AppVersion", "");
                    cmdGSTR1.Parameters.AddWithValue("@HashCode", "");
                    cmdGSTR1.Parameters.AddWithValue("@AppMode", "");
                    cmdGSTR1.Parameters.AddWithValue("@FormName", "GSTR1");
                    Gstr1Id = cmdGSTR1.ExecuteScalar();
                }

                // The transaction begins after the header is known, so it covers only the delete
                // and the line inserts that follow.
                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    // The explicit IS NULL test is needed because in SQL a NULL flag fails the
                    // comparison with 'U'. Without it, lines that have no flag would survive the
                    // delete.
                    cmdGSTR1 = new MySqlCommand("Delete from formgstr1b2bainv  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdGSTR1.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                    cmdGSTR1.ExecuteNonQuery();
                }
                // form1_dt is filled once, after the delete. It therefore holds only the lines
                // kept from earlier imports, and lines inserted during this loop never appear in
                // it.
                string qry = "Select * from formgstr1b2bainv  where Gstr1Id=@Gstr1Id";
                cmdGSTR1 = new MySqlCommand(qry, cnGST);
                cmdGSTR1.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                MySqlDataAdapter myda = new MySqlDataAdapter(cmdGSTR1);
                DataTable form1_dt = new DataTable("formgstr1b2bainv");
                myda.Fill(form1_dt);


                // The distinct copy yields one group per combination of the listed columns. F2,
                // F10 and F13 to F15 are not part of the key, so rows of one invoice that differ
                // only in rate, taxable value or cess fall into one group.
                DataTable GetNewdt = datatable.DefaultView.ToTable(true, "F1", "F3", "F4", "F5", "F6", "F7", "F8", "F9", "F11", "F12");
                datatable.DefaultView.Sort = "F13 Asc";
                Double Amount = 0;
                string CTIN = "";
                // dblRate, Amount and dblTaxableVal are shared fields. They are reset per group so
                // that the first rate of every group counts as new.
                foreach (DataRow row1 in GetNewdt.Rows)
                {
                    dblRate = "";
                    Amount = 0;
                    dblTaxableVal = 0;

                    // The variable CTIN holds F5 here. LineNo restarts at zero when F5 changes
                    // from one group to the next. Consecutive groups with the same F5 but a
                    // different place of supply keep counting on.
                    if (CTIN.ToString().Trim() != row1[3].ToString().Trim())
                    {
                        LineNo = 0;
                    }
                    CTIN = row1[3].ToString().Trim();

                    DataRow[] foundRows;
                    // The filter rebuilds the group key against the full sheet table. A null cell
                    // concatenated into the string becomes empty, so IsNull(column,'') is used to
                    // let null cells in the optional columns match that empty text.
                    string strR = "F1= '" + row1[0] + "' AND F3= '" + row1[1] + "' AND F4= '" + row1[2] + "'" +
                                    " AND F5= '" + row1[3] + "' AND Isnull(F6,'')= '" + row1[4] + "' AND Isnull(F7,'')= '" + row1[5] + "'" +
                                    " AND Isnull(F8,'')= '" + row1[6].ToString() + "' AND IsNull(F9,'')= '" + row1[7].ToString() + "' " +
                                    " AND Isnull(F11,'') = '" + row1[8].ToString() + "' AND Isnull(F12,'') = '" + row1[9].ToString() + "'";

                    foundRows = datatable.Select(strR, "F13 Asc");

                    // dt1 holds only this group's rows, with F13 to F15 retyped as Double. Compute
                    // therefore adds numbers, and a filter such as F13=18 compares numbers, so
                    // every sum is per group and per rate.
                    DataTable dt1 = datatable.Clone();
                    dt1.Columns["F13"].DataType = typeof(Double);
                    dt1.Columns["F14"].DataType = typeof(Double);
                    dt1.Columns["F15"].DataType = typeof(Double);
                    foreach (DataRow drRow in foundRows)
                    {
                        dt1.ImportRow(drRow);
                    }
                    foreach (DataRow dr in foundRows)
                    {
                        // Only the row where the rate differs from the previous row produces an
                        // insert. Later rows with the same rate are already covered by the
                        // per-rate sum. Rows are taken in rate order, so equal rates arrive
                        // together and each rate is inserted once.
                        if (dblRate != dr[12].ToString())
                        {
                            // An invoice already stored for this recipient and invoice number is
                            // skipped entirely. Because form1_dt is not refreshed, the second and
                            // later rates of an invoice inserted in this run are not blocked.
                            if (form1_dt.Select("CTIN = '" + dr[0].ToString() + "' AND InvoiceNum= '" + dr[4].ToString() + "'").Length == 0)
                            {
                                LineNo++;
                                dblRate = dr[12].ToString();

                                Amount = 0;
                                dblTaxableVal = 0;
                                if (!Convert.IsDBNull(dt1.Compute("Sum(F14)", "F13=" + dr[12].ToString() + "")))
                                    dblTaxableVal = (Double)dt1.Compute("Sum(F14)", "F13=" + dr[12].ToString() + "");
                                if (!Convert.IsDBNull(dt1.Compute("Sum(F15)", "F13=" + dr[12].ToString() + "")))
                                    Amount = (Double)dt1.Compute("Sum(F15)", "F13=" + dr[12].ToString() + "");

                                cmdGSTR1 = new MySqlCommand("Insert Into formgstr1b2bainv (Gstr1Id,CTIN,OriginalInvoiceNum,OriginalInvoiceDate,InvoiceNum,InvoiceDate," +
                                                            "InvoiceValue,POS,ReverseCharge,EcomCTIN,InvoiceType,LineNo,Rate,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,DifferentialPercent) values " +
                                                            "(@Gstr1Id,@CTIN,@OriginalInvoiceNum,@OriginalInvoiceDate,@InvoiceNum,@InvoiceDate,@InvoiceValue,@POS,@ReverseCharge,@EcomCTIN,@InvoiceType,@LineNo,@Rate,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@DifferentialPercent);", cnGST);

                                // This second guard checks the row values against the title and
                                // summary labels and an empty F4. When it fails, nothing is
                                // written, but LineNo has already been advanced and dblRate set.
                                if (dr[0].ToString() != "GSTIN/UIN of Recipient" && dr[0].ToString() != "No. of Recipients" && dr[0].ToString() != "Summary For B2BA" && dr[3].ToString() != "")
                                {
                                    cmdGSTR1.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                                    // The recipient GSTIN is upper-cased, trimmed and cut to its
                                    // first 15 characters. Shorter values are stored as they are.
                                    if (dr[0].ToString().ToUpper().Trim().Length > 15)
                                    {
                                        cmdGSTR1.Parameters.AddWithValue("@CTIN", dr[0].ToString().ToUpper().Trim().Substring(0, 15));
                                    }
                                    else
                                    {
                                        cmdGSTR1.Parameters.AddWithValue("@CTIN", dr[0].ToString().ToUpper().Trim());
                                    }
                                    cmdGSTR1.Parameters.AddWithValue("@OriginalInvoiceNum", dr[2].ToString().Trim());
                                    // A value containing '/' or '-' is parsed with
                                    // Convert.ToDateTime under the current culture. An empty value
                                    // is stored as null. Any other value is read as an OLE
                                    // Automation day number through FromOADate, and non-numeric
                                    // text throws into the catch.
                                    if (dr[3].ToString().Contains("/") || dr[3].ToString().Contains("-"))
                                        cmdGSTR1.Parameters.AddWithValue("@OriginalInvoiceDate", Convert.ToDateTime(dr[3]));
                                    else if (string.IsNullOrEmpty(dr[3].ToString()))
                                        cmdGSTR1.Parameters.AddWithValue("@OriginalInvoiceDate", null);
                                    else
                                        cmdGSTR1.Parameters.AddWithValue("@OriginalInvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr[3].ToString())));

                                    cmdGSTR1.Parameters.AddWithValue("@InvoiceNum", dr[4].ToString().Trim());
                                    if (dr[5].ToString().Contains("/") || dr[5].ToString().Contains("-"))
                                        cmdGSTR1.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr[5]));
                                    else if (string.IsNullOrEmpty(dr[5].ToString()))
                                        cmdGSTR1.Parameters.AddWithValue("@InvoiceDate", null);
                                    else
                                        cmdGSTR1.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr[5].ToString())));
                                    // A blank invoice value is stored as 0. Otherwise the cell is
                                    // converted to Double, and text that is not a number throws.
                                    cmdGSTR1.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(dr[6].ToString()) ? 0 : dr[6]));


                                    // Any 'Y' in the upper-cased cell, at any position, yields
                                    // "Y". Everything else, including blank, yields "N".
                                    string Reverse_Charge = (dr[8].ToString().ToUpper().Contains("Y")) ? "Y" : "N";
                                    cmdGSTR1.Parameters.AddWithValue("@ReverseCharge", Reverse_Charge);
                                    // A blank cell, a single space or "0" gives a factor of 1, so
                                    // the tax is the full rate. Otherwise the cell value scales
                                    // every tax amount below.
                                    double dblApplicablePct = (dr[9].ToString() == "" || dr[9].ToString() == " " || dr[9].ToString() == "0") ? 1 : Convert.ToDouble(dr[9]);
                                    // SEZ invoice types never produce CGST or SGST, whatever the
                                    // place of supply.
                                    if (dr[10].ToString() == "SEZ supplies with payment" || dr[10].ToString() == "SEZ supplies without payment")
                                    {
                                        // A place of supply of "28" is stored as "37". Other
                                        // values are padded to two characters and cut to the first
                                        // two, so "7" becomes "07". A blank value falls back to
                                        // the first two characters of the recipient GSTIN.
                                        if (dr[7].ToString() == "28")
                                            cmdGSTR1.Parameters.AddWithValue("@POS", "37");
                                        else if (dr[7].ToString() != "" && dr[7].ToString() != null)
                                            cmdGSTR1.Parameters.AddWithValue("@POS", dr[7].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                        else
                                            cmdGSTR1.Parameters.AddWithValue("@POS", dr[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2));

                                        // Only the with-payment type carries IGST. Example: rate
                                        // 12, taxable 1000 and factor 1 give 120. The
                                        // without-payment type stores 0.
                                        if (dr[10].ToString() == "SEZ supplies with payment")
                                            cmdGSTR1.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                        else
                                            cmdGSTR1.Parameters.AddWithValue("@IGSTAmt", 0);
                                        cmdGSTR1.Parameters.AddWithValue("@CGSTAmt", 0);
                                        cmdGSTR1.Parameters.AddWithValue("@SGSTAmt", 0);
                                    }
                                    else if (dr[7].ToString() != "")
                                    {
                                        // The stored place of supply is the trimmed cell, padded
                                        // to two characters and cut to two.
                                        cmdGSTR1.Parameters.AddWithValue("@POS", dr[7].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                        // Intra-state case: the first two characters of the
                                        // filer's GSTIN equal the two-digit place of supply. The
                                        // tax is split equally, so rate 18 on 1500 gives 135
                                        // central and 135 state. A one-digit place of supply is
                                        // padded to two digits before the comparison.
                                        if (dr[7].ToString().Trim().Length > 0 && gstin.ToString().Substring(0, 2).Trim() == dr[7].ToString().Trim().PadLeft(2, '0').Substring(0, 2).Trim())
                                        {
                                            cmdGSTR1.Parameters.AddWithValue("@IGSTAmt", 0);
                                            cmdGSTR1.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2) * dblApplicablePct);
                                            cmdGSTR1.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2) * dblApplicablePct);
                                        }
                                        else
                                        {
                                            // Inter-state case: the whole tax goes to IGST. Rate
                                            // 18 on 1500 with factor 1 gives 270.
                                            cmdGSTR1.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                            cmdGSTR1.Parameters.AddWithValue("@CGSTAmt", 0);
                                            cmdGSTR1.Parameters.AddWithValue("@SGSTAmt", 0);
                                        }
                                    }
                                    else
                                    {
                                        // With no place of supply, the first two characters of the
                                        // recipient GSTIN serve both as the stored place of supply
                                        // and in the comparison with the filer's GSTIN. A value
                                        // shorter than two characters throws into the catch.
                                        cmdGSTR1.Parameters.AddWithValue("@POS", dr[0].ToString().Substring(0, 2).Trim());
                                        if (dr[0].ToString().Substring(0, 2).Trim() == gstin.ToString().Substring(0, 2).Trim())
                                        {
                                            cmdGSTR1.Parameters.AddWithValue("@IGSTAmt", 0);
                                            cmdGSTR1.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2) * dblApplicablePct);
                                            cmdGSTR1.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2) * dblApplicablePct);
                                        }
                                        else
                                        {
                                            cmdGSTR1.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                            cmdGSTR1.Parameters.AddWithValue("@CGSTAmt", 0);
                                            cmdGSTR1.Parameters.AddWithValue("@SGSTAmt", 0);
                                        }
                                    }

                                    // EcomCTIN is stored trimmed. A blank cell is stored as an
                                    // empty string, not null.
                                    cmdGSTR1.Parameters.AddWithValue("@EcomCTIN", dr[11].ToString().Trim());
                                    // Sheet text is mapped to a short type code by exact,
                                    // case-sensitive match. Any text not listed, including blank,
                                    // is stored as an empty string.
                                    if (dr[10].ToString() == "Regular" || dr[10].ToString() == "Regular B2B")
                                    {
                                        cmdGSTR1.Parameters.AddWithValue("@InvoiceType", "R");
                                    }
                                    else if (dr[10].ToString() == "SEZ supplies with payment")
                                    {
                                        cmdGSTR1.Parameters.AddWithValue("@InvoiceType", "SEWP");
                                    }
                                    else if (dr[10].ToString() == "SEZ supplies without payment")
                                    {
                                        cmdGSTR1.Parameters.AddWithValue("@InvoiceType", "SEWOP");
                                    }
                                    else if (dr[10].ToString() == "Deemed Exp")
                                    {
                                        cmdGSTR1.Parameters.AddWithValue("@InvoiceType", "DE");
                                    }
                                    else if (dr[10].ToString() == "Sale from Bonded WH")
                                    {
                                        cmdGSTR1.Parameters.AddWithValue("@InvoiceType", "CWB");
                                    }
                                    else
                                    {
                                        cmdGSTR1.Parameters.AddWithValue("@InvoiceType", "");
                                    }
                                    // The rate is bound as the sheet's text in dblRate, while
                                    // taxable value and cess are the per-rate sums computed above.
                                    cmdGSTR1.Parameters.AddWithValue("@LineNo", LineNo);
                                    cmdGSTR1.Parameters.AddWithValue("@Rate", dblRate);
                                    cmdGSTR1.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                    cmdGSTR1.Parameters.AddWithValue("@InvCessAmt", Amount);
                                    // The same blank, space or "0" test as the factor decides null
                                    // here. Any other value is stored as the converted number.
                                    if (dr[9].ToString() == "" || dr[9].ToString() == " " || dr[9].ToString() == "0")
                                    {
                                        cmdGSTR1.Parameters.AddWithValue("@DifferentialPercent", null);
                                    }
                                    else
                                    {
                                        cmdGSTR1.Parameters.AddWithValue("@DifferentialPercent", (Convert.ToDouble(string.IsNullOrEmpty(dr[9].ToString()) ? 0 : dr[9])));
                                    }
                                    // Lines inserted before a failure are rolled back with the
                                    // delete.
                                    cmdGSTR1.ExecuteNonQuery();
                                }
                            }

                        }
                    }
                }
                // The commit runs only after every group has been processed, so one bad row
                // discards the whole sheet's lines.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // A failing rollback is swallowed so that logging and the false result still
                // happen.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // Any failure is logged, strError is set to "B2BA," (replacing any earlier value),
                // and false is returned. The header stays; the delete and any lines already written
                // are rolled back.
                Logger.DBError(ex, prgBar);
                strError = "B2BA,";
                return false;
            }
        }


        /// <summary>
        /// The sheet is read once only to detect the layout. The text 'Applicable % of Tax Rate'
        /// anywhere in F5 selects the WithDP importer. The chosen importer reads the sheet again
        /// and overwrites da and dbset. Its failure shows up only in strError, because this method
        /// returns true on both paths.
        /// </summary>
        public bool ImpGSTR1b2cl()
        {
            da = new OleDbDataAdapter("select * from [b2cl$] WHERE [F1] IS NOT NULL", con);
            da.TableMappings.Add("b2cl$", "TestTable");
            dbset = new DataSet();
            da.Fill(dbset);
            if (dbset.Tables[0].Select("F5 = 'Applicable % of Tax Rate'").Length != 0)
            {
                ImpGSTR1b2clWithDP();
            }
            else
            {
                ImpGSTR1b2clold();
            }
            return true;
        }


        /// <summary>
        /// Imports the b2cl sheet without an applicable percentage. F1 is the invoice number, F2
        /// the date, F3 the invoice value, F4 the place of supply, F5 the rate, F6 the taxable
        /// value, F7 cess and F8 EcomCTIN. Every line carries IGST only.
        /// </summary>
        public bool ImpGSTR1b2clold()
        {
            MySqlTransaction tx = null;
            try
            {
                // Ordering by F1 keeps rows of one invoice number adjacent, which the LineNo
                // restart relies on.
                da = new OleDbDataAdapter("select * from [b2cl$] WHERE [F1] IS NOT NULL " +
                                            " order by [F1]", con);
                da.TableMappings.Add("b2cl$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                var datatable = dbset.Tables[0];
                // The row filter removes rows without a place of supply and the column title row.
                // ToTable then copies only the rows that pass into filteredtlist, which all later
                // steps use.
                datatable.DefaultView.RowFilter = "F4 IS NOT NULL AND F4 <> 'Place Of Supply'";
                DataTable filteredtlist = datatable.DefaultView.ToTable();
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmdGSTR1 = new MySqlCommand();
                object Gstr1Id;
                string POS = "";
                // The variable POS tracks the invoice number in F1. On the first group POS is
                // empty, so LineNo is reset to 0 unless that invoice number is itself blank.
                int LineNo = 1;
                cmdGSTR1 = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=" + TPClientID + " and FilingPeriod=@FilingPeriod " +
                                            "and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmdGSTR1.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                Gstr1Id = cmdGSTR1.ExecuteScalar();

                if (Gstr1Id == null)
                {
                    cmdGSTR1 = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values " +
                                                "(@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    cmdGSTR1.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmdGSTR1.Parameters.AddWithValue("@GSTIN", gstin);
                    cmdGSTR1.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmdGSTR1.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmdGSTR1.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmdGSTR1.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmdGSTR1.Parameters.AddWithValue("@AppVersion", "");
                    cmdGSTR1.Parameters.AddWithValue("@HashCode", "");
                    cmdGSTR1.Parameters.AddWithValue("@AppMode", "");
                    cmdGSTR1.Parameters.AddWithValue("@FormName", "GSTR1");
                    Gstr1Id = cmdGSTR1.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    cmdGSTR1 = new MySqlCommand("Delete from formgstr1b2clinv  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdGSTR1.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                    cmdGSTR1.ExecuteNonQuery();
                }
                string qry = "Select * from formgstr1b2clinv  where Gstr1Id=@Gstr1Id";
                cmdGSTR1 = new MySqlCommand(qry, cnGST);
                cmdGSTR1.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                MySqlDataAdapter myda = new MySqlDataAdapter(cmdGSTR1);
                DataTable form1_dt = new DataTable("formgstr1b2clinv");
                myda.Fill(form1_dt);

                // Groups are keyed by invoice number, date, value, place of supply and EcomCTIN.
                // Rate, taxable value and cess are left out, so the rows of one invoice collapse
                // into per-rate lines.
                DataTable GetNewdt = filteredtlist.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F8");
                filteredtlist.DefaultView.Sort = "F5 Asc";
                Double Amount = 0;
                foreach (DataRow row1 in GetNewdt.Rows)
                {
                    dblRate = "";
                    dblTaxableVal = 0;
                    Amount = 0;
                    if (POS.ToString().Trim() != row1[0].ToString().Trim())
                    {
                        LineNo = 0;
                    }
                    POS = row1[0].ToString().Trim();

                    DataRow[] foundRows;
                    // Null cells in F2, F3 and F8 turn into empty text when concatenated, and
                    // IsNull(column,'') lets them match that text.
                    string strR = "F1= '" + row1[0] + "' AND IsNull(F2,'')= '" + row1[1] + "' AND IsNull(F3,'')= '" + row1[2] + "' AND F4= '" + row1[3] + "'" +
                                   "  AND IsNull(F8,'')= '" + row1[4].ToString() + "'";

                    foundRows = filteredtlist.Select(strR, "F5 Asc");

                    // Retyping F5 to F7 as Double lets Compute sum taxable value and cess
                    // numerically, per rate, within this group only.
                    DataTable dt1 = filteredtlist.Clone();
                    dt1.Columns["F5"].DataType = typeof(Double);
                    dt1.Columns["F6"].DataType = typeof(Double);
                    dt1.Columns["F7"].DataType = typeof(Double);
                    foreach (DataRow drRow in foundRows)
                    {
                        dt1.ImportRow(drRow);
                    }

                    foreach (DataRow dr in foundRows)
                    {
                        // A row whose rate equals the rate just written is already covered by that
                        // rate's sum. Because foundRows is sorted by F5, equal rates arrive
                        // together.
                        if (dblRate != dr[4].ToString())
                        {
                            // The duplicate test pads the place of supply to two characters, as
                            // stored, and matches it with the invoice number. Lines kept from
                            // earlier imports block the whole invoice.
                            if (form1_dt.Select("POS = '" + dr[3].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND InvoiceNum= '" + dr[0].ToString() + "'").Length == 0)
                            {
                                LineNo++;
                                dblRate = dr[4].ToString();

                                Amount = 0;
                                dblTaxableVal = 0;
                                // Compute yields DBNull when nothing matches, and the sums then
                                // stay 0. Rates 5 and 12 with taxable values 100 and 400 give two
                                // lines, at 100 and 400.
                                if (!Convert.IsDBNull(dt1.Compute("Sum(F6)", "F5=" + dr[4].ToString() + "")))
                                    dblTaxableVal = (Double)dt1.Compute("Sum(F6)", "F5=" + dr[4].ToString() + "");
                                if (!Convert.IsDBNull(dt1.Compute("Sum(F7)", "F5=" + dr[4].ToString() + "")))
                                    Amount = (Double)dt1.Compute("Sum(F7)", "F5=" + dr[4].ToString() + "");
                                cmdGSTR1 = new MySqlCommand("Insert Into formgstr1b2clinv (Gstr1Id,InvoiceNum,InvoiceDate,InvoiceValue,POS,EcomCTIN,LineNo,TaxableValue,Rate,IGSTAmt,InvCessAmt) values (@Gstr1Id,@InvoiceNum,@InvoiceDate,@InvoiceValue,@POS,@EcomCTIN,@LineNo,@TaxableValue,@Rate,@IGSTAmt,@InvCessAmt)", cnGST);
                                cmdGSTR1.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                                cmdGSTR1.Parameters.AddWithValue("@InvoiceNum", dr[0].ToString().Trim());
                                // An empty date passes the cell's own value through. Text with '/'
                                // or '-' is parsed under the current culture. A number is read as
                                // an OLE Automation day number.
                                if (dr[1].ToString().Contains("/") || dr[1].ToString().Contains("-"))
                                    cmdGSTR1.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr[1]));
                                else if (string.IsNullOrEmpty(dr[1].ToString()))
                                    cmdGSTR1.Parameters.AddWithValue("@InvoiceDate", dr[1]);
                                else
                                    cmdGSTR1.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr[1].ToString())));

                                cmdGSTR1.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(dr[2].ToString()) ? 0 : dr[2]));
                                cmdGSTR1.Parameters.AddWithValue("@EcomCTIN", dr[7].ToString().Trim());

                                // A non-empty place of supply is trimmed, padded and cut to two
                                // characters, so "9" becomes "09". An empty one is stored as an
                                // empty string.
                                if (dr[3].ToString() != "")
                                {
                                    cmdGSTR1.Parameters.AddWithValue("@POS", dr[3].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                }
                                else
                                {
                                    cmdGSTR1.Parameters.AddWithValue("@POS", "");
                                }
                                // A blank rate is replaced by "0", so the conversion below yields
                                // an IGST of 0 instead of throwing.
                                if (dr[4].ToString() != "")
                                {
                                    dblRate = dr[4].ToString();
                                }
                                else
                                {
                                    dblRate = "0";
                                }
                                cmdGSTR1.Parameters.AddWithValue("@LineNo", LineNo);
                                cmdGSTR1.Parameters.AddWithValue("@Rate", dblRate);
                                cmdGSTR1.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                // IGST is rate times taxable value over 100. Rate 12 on 250000
                                // gives 30000.
                                cmdGSTR1.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                cmdGSTR1.Parameters.AddWithValue("@InvCessAmt", Amount);
                                cmdGSTR1.ExecuteNonQuery();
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
                // "B2CLA," is appended, so entries from importers that ran earlier remain in
                // strError.
                strError += "B2CLA,";
                return false;
            }
        }

        /// <summary>
        /// Imports the b2cl sheet in the layout with an applicable percentage. That percentage is
        /// F5, which shifts the rate to F6, the taxable value to F7, cess to F8 and EcomCTIN to F9.
        /// The other steps match the importer above.
        /// </summary>
        public bool ImpGSTR1b2clWithDP()
        {
            MySqlTransaction tx = null;
            try
            {
                da = new OleDbDataAdapter("select * from [b2cl$] WHERE [F1] IS NOT NULL " +
                                            " order by [F1]", con);
                da.TableMappings.Add("b2cl$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                var datatable = dbset.Tables[0];
                // The title row is recognised by the text in F4, so it is dropped together with
                // rows that have no place of supply.
                datatable.DefaultView.RowFilter = "F4 IS NOT NULL AND F4 <> 'Place Of Supply'";
                DataTable filteredtlist = datatable.DefaultView.ToTable();
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmdGSTR1 = new MySqlCommand();
                object Gstr1Id;
                string POS = "";
                int LineNo = 1;
                cmdGSTR1 = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=" + TPClientID + " and FilingPeriod=@FilingPeriod " +
                                            "and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmdGSTR1.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                Gstr1Id = cmdGSTR1.ExecuteScalar();

                if (Gstr1Id == null)
                {
                    cmdGSTR1 = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values " +
                                                "(@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    cmdGSTR1.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmdGSTR1.Parameters.AddWithValue("@GSTIN", gstin);
                    cmdGSTR1.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmdGSTR1.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmdGSTR1.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmdGSTR1.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmdGSTR1.Parameters.AddWithValue("@AppVersion", "");
                    cmdGSTR1.Parameters.AddWithValue("@HashCode", "");
                    cmdGSTR1.Parameters.AddWithValue("@AppMode", "");
                    cmdGSTR1.Parameters.AddWithValue("@FormName", "GSTR1");
                    Gstr1Id = cmdGSTR1.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    cmdGSTR1 = new MySqlCommand("Delete from formgstr1b2clinv  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdGSTR1.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                    cmdGSTR1.ExecuteNonQuery();
                }
                string qry = "Select * from formgstr1b2clinv  where Gstr1Id=@Gstr1Id";
                cmdGSTR1 = new MySqlCommand(qry, cnGST);
                cmdGSTR1.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                MySqlDataAdapter myda = new MySqlDataAdapter(cmdGSTR1);
                DataTable form1_dt = new DataTable("formgstr1b2clinv");
                myda.Fill(form1_dt);

                // The group key uses F9 for EcomCTIN. The percentage, rate, taxable value and cess
                // columns stay outside the key.
                DataTable GetNewdt = filteredtlist.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F9");
                filteredtlist.DefaultView.Sort = "F6 Asc";
                Double Amount = 0;
                foreach (DataRow row1 in GetNewdt.Rows)
                {
                    dblRate = "";
                    dblTaxableVal = 0;
                    Amount = 0;
                    if (POS.ToString().Trim() != row1[0].ToString().Trim())
                    {
                        LineNo = 0;
                    }
                    POS = row1[0].ToString().Trim();

                    DataRow[] foundRows;
                    string strR = "F1= '" + row1[0] + "' AND IsNull(F2,'')= '" + row1[1] + "' AND IsNull(F3,'')= '" + row1[2] + "' AND F4= '" + row1[3] + "'" +
                                   "  AND IsNull(F9,'')= '" + row1[4].ToString() + "'";

                    foundRows = filteredtlist.Select(strR, "F6 Asc");

                    // F6 to F8 are retyped as Double so that rate filters and sums in Compute work
                    // on numbers.
                    DataTable dt1 = filteredtlist.Clone();
                    dt1.Columns["F6"].DataType = typeof(Double);
                    dt1.Columns["F7"].DataType = typeof(Double);
                    dt1.Columns["F8"].DataType = typeof(Double);
                    foreach (DataRow drRow in foundRows)
                    {
                        dt1.ImportRow(drRow);
                    }

                    foreach (DataRow dr in foundRows)
                    {
                        // The rate is now read from index 5, which is F6. Equal rates are adjacent
                        // because foundRows is sorted by F6.
                        if (dblRate != dr[5].ToString())
                        {
                            if (form1_dt.Select("POS = '" + dr[3].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND InvoiceNum= '" + dr[0].ToString() + "'").Length == 0)
                            {
                                LineNo++;
                                dblRate = dr[5].ToString();

                                Amount = 0;
                                dblTaxableVal = 0;
                                if (!Convert.IsDBNull(dt1.Compute("Sum(F7)", "F6=" + dr[5].ToString() + "")))
                                    dblTaxableVal = (Double)dt1.Compute("Sum(F7)", "F6=" + dr[5].ToString() + "");
                                if (!Convert.IsDBNull(dt1.Compute("Sum(F8)", "F6=" + dr[5].ToString() + "")))
                                    Amount = (Double)dt1.Compute("Sum(F8)", "F6=" + dr[5].ToString() + "");
                                cmdGSTR1 = new MySqlCommand("Insert Into formgstr1b2clinv (Gstr1Id,InvoiceNum,InvoiceDate,InvoiceValue,POS,EcomCTIN,LineNo,TaxableValue,Rate,IGSTAmt,InvCessAmt,DifferentialPercent) values (@Gstr1Id,@InvoiceNum,@InvoiceDate,@InvoiceValue,@POS,@EcomCTIN,@LineNo,@TaxableValue,@Rate,@IGSTAmt,@InvCessAmt,@DifferentialPercent)", cnGST);
                                cmdGSTR1.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                                cmdGSTR1.Parameters.AddWithValue("@InvoiceNum", dr[0].ToString().Trim());
                                if (dr[1].ToString().Contains("/") || dr[1].ToString().Contains("-"))
                                    cmdGSTR1.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr[1]));
                                else if (string.IsNullOrEmpty(dr[1].ToString()))
                                    cmdGSTR1.Parameters.AddWithValue("@InvoiceDate", dr[1]);
                                else
                                    cmdGSTR1.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr[1].ToString())));

                                cmdGSTR1.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(dr[2].ToString()) ? 0 : dr[2]));
                                cmdGSTR1.Parameters.AddWithValue("@EcomCTIN", dr[8].ToString().Trim());

                                if (dr[3].ToString() != "")
                                {
                                    cmdGSTR1.Parameters.AddWithValue("@POS", dr[3].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                }
                                else
                                {
                                    cmdGSTR1.Parameters.AddWithValue("@POS", "");
                                }
                                // A blank rate is stored as "0" so that the tax computed below
                                // becomes 0.
                                if (dr[5].ToString() != "")
                                {
                                    dblRate = dr[5].ToString();
                                }
                                else
                                {
                                    dblRate = "0";
                                }
                                cmdGSTR1.Parameters.AddWithValue("@LineNo", LineNo);
                                cmdGSTR1.Parameters.AddWithValue("@Rate", dblRate);
                                cmdGSTR1.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                // Example: rate 12 on 300000 with percentage 0.65 gives 12 ×
                                // 300000 / 100 × 0.65 = 23400. A blank, space or "0" percentage
                                // gives the full 36000.
                                double dblApplicablePct = (dr[4].ToString() == "" || dr[4].ToString() == " " || dr[4].ToString() == "0") ? 1 : Convert.ToDouble(dr[4]);
                                cmdGSTR1.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                cmdGSTR1.Parameters.AddWithValue("@InvCessAmt", Amount);
                                // The same blank test that yields a factor of 1 stores
                                // DifferentialPercent as null, so a full-rate line carries no
                                // percentage.
                                if (dr[4].ToString() == "" || dr[4].ToString() == " " || dr[4].ToString() == "0")
                                {
                                    cmdGSTR1.Parameters.AddWithValue("@DifferentialPercent", null);
                                }
                                else
                                {
                                    cmdGSTR1.Parameters.AddWithValue("@DifferentialPercent", (Convert.ToDouble(string.IsNullOrEmpty(dr[4].ToString()) ? 0 : dr[4])));
                                }
                                cmdGSTR1.ExecuteNonQuery();
                            }
                        }
                    }
                }
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // A rollback failure is ignored so that the error is still logged and the method
                // returns false.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError += "B2CLA,";
                return false;
            }
        }

        /// <summary>
        /// Rows with a blank F5 are excluded before detection. 'Applicable % of Tax Rate' found in
        /// F7 selects ImpGSTR1b2claWithDP, and otherwise ImpGSTR1b2claold runs. This method returns
        /// true on both paths.
        /// </summary>
        public bool ImpGSTR1b2cla()
        {
            da = new OleDbDataAdapter("select * from [b2cla$] WHERE [F5] IS NOT NULL", con); 
            da.TableMappings.Add("b2cla$", "TestTable");
            dbset = new DataSet();
            da.Fill(dbset);
            if (dbset.Tables[0].Select("F7 = 'Applicable % of Tax Rate'").Length != 0)
            {
                ImpGSTR1b2claWithDP();
            }
            else
            {
                ImpGSTR1b2claold();
            }
            return true;
        }
    }
}
