/*
 * Imports three worksheets of an Excel workbook, read through the OleDb connection con, into MySQL
 * detail tables keyed by one formgstr4 header row per client and filing period with the view mode
 * "Saved Data". Each method follows the same path: fill a DataTable from the sheet, find or create
 * the header id on cnGST, open a transaction, clear earlier detail rows unless AppendON is set,
 * load what remains for duplicate checks, then group the sheet rows by invoice and insert one
 * detail row per distinct tax rate with summed amounts. The methods overwrite the shared instance
 * fields da, dbset, dblRate and dblTaxableVal on every call, and take TPClientID, gstin,
 * filingPeriod and AppendON as inputs. Failures roll back the transaction, are logged and set
 * strError, while the return value is true on both paths.
 */
using MySql.Data.MySqlClient;
using System;
using System.Data;
using System.Data.OleDb;
using EvviTo.Controls;

namespace EvviTo
{
    public partial class ImpExTempViewModel : Workspace
    {
        /// <summary>
        /// Imports sheet 5A(B2BURA) into formgstr4b2bura. Judged by which insert parameter each
        /// column feeds, F1 to F5 are original invoice number, original date, invoice number,
        /// invoice date and invoice value, F6 is the place of supply, F7 the supply type label, F8
        /// the rate, F9 the taxable value and F10 to F13 the IGST, CGST, SGST and cess amounts. A
        /// sheet row is one rate line of an invoice, and several lines with the same rate are
        /// merged into one stored row.
        /// </summary>
        public bool ImpGSTR45AB2BURA()
        {
            // Stays null until BeginTransaction runs, so the catch block can tell whether there is
            // anything to roll back.
            MySqlTransaction tx = null;
            try
            {
                // Rows without an invoice number in F3 are dropped. Ordering by the rate column F8
                // puts lines of equal rate next to each other, which the rate-change test in the
                // row loop relies on.
                da = new OleDbDataAdapter("select * from [5A(B2BURA)$] WHERE [F3] IS NOT NULL order by [F8]", con);
                da.TableMappings.Add("5A(B2BURA)$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                // The sheet is taken by index, so the table name assigned by the mapping above
                // does not matter here.
                DataTable dtExcelClient = dbset.Tables[0];

                // The MySQL connection may already be open from an earlier import, so it is only
                // opened when closed.
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                MySqlCommand cmdGSTR4 = new MySqlCommand();
                // ExecuteScalar returns the first column of the first row, so when several saved
                // headers exist for the client and period, the one with the lowest Gstr4Id is
                // used.
                cmdGSTR4 = new MySqlCommand("Select Gstr4Id from formgstr4 where ClientId=" + TPClientID + " and FilingPeriod=@FilingPeriod and ViewMode='" + "Saved Data" + "' order by Gstr4Id", cnGST);
                cmdGSTR4.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                var GSTR4Id = cmdGSTR4.ExecuteScalar();
                // A null result means no header exists yet. The insert creates one with zero
                // turnovers, and the trailing Select LAST_INSERT_ID() makes ExecuteScalar return
                // the new id.
                if (GSTR4Id == null)
                {
                    cmdGSTR4 = new MySqlCommand("Insert Into formgstr4 (ClientId,GSTIN,FilingPeriod,ViewMode,GrossTurnOver,CurrentGrossTurnOver) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode,@GrossTurnOver,@CurrentGrossTurnOver);Select LAST_INSERT_ID()", cnGST);
                    cmdGSTR4.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmdGSTR4.Parameters.AddWithValue("@GSTIN", gstin);
                    cmdGSTR4.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmdGSTR4.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmdGSTR4.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmdGSTR4.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    GSTR4Id = cmdGSTR4.ExecuteScalar();
                }
                // The transaction starts only after the header is found or created, so a later
                // rollback does not remove a header inserted above.
                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    // The explicit IS NULL test is needed because ctlUploadFlag <> 'U' is not true
                    // for NULL in SQL. Without it, rows with no flag would survive the replace.
                    // Rows flagged 'U' are always kept.
                    cmdGSTR4 = new MySqlCommand("Delete from formgstr4b2bura  where Gstr4Id=" + GSTR4Id + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdGSTR4.ExecuteNonQuery();
                }

                string sSQL = "Select * from formgstr4b2bura  where Gstr4Id=" + GSTR4Id;
                cmdGSTR4 = new MySqlCommand(sSQL, cnGST);
                MySqlDataAdapter myAdapterGSTR4 = new MySqlDataAdapter(sSQL, cnGST);
                DataTable dsGSTR4 = new DataTable("formgstr4b2bura");
                // The existing detail rows are loaded after the delete, so in replace mode they
                // hold only the 'U' rows and in append mode all earlier rows. This table is not
                // updated as rows are inserted below.
                myAdapterGSTR4.Fill(dsGSTR4);

                // Taking distinct values over the invoice-level columns F1 to F7 only, without the
                // rate and amount columns, gives one key per invoice. For example, three lines of
                // one invoice at rates 5, 5 and 12 collapse into a single key.
                DataTable dtDistinctRecords = dtExcelClient.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6", "F7");

                double dblInvCessAmt = 0;
                double dblIGSTAmt = 0;
                double dblCGSTAmt = 0;
                double dblSGSTAmt = 0;

                foreach (DataRow dr in dtDistinctRecords.Rows)
                {
                    // Resetting dblRate to an empty string lets the first line of each invoice
                    // always pass the rate-change test.
                    dblRate = "";
                    dblInvCessAmt = 0;
                    dblTaxableVal = 0;
                    dblIGSTAmt = 0;
                    dblCGSTAmt = 0;
                    dblSGSTAmt = 0;
                    // Skips the template's heading rows, which come through as data because they
                    // sit in the same sheet.
                    if (dr[0].ToString() != "Original Invoice Number *" && dr[2].ToString() != "inum")
                    {
                        // Rebuilds every matching line of this invoice from the full sheet. F6 and
                        // F7 go through Isnull so that blank cells match the empty string that
                        // DBNull.ToString() produced in the key.
                        string sFilter = "F1= '" + dr[0].ToString() + "' AND F2= '" + dr[1].ToString() + "' " +
                                        "AND F3= '" + dr[2].ToString() + "' AND F4= '" + dr[3].ToString() + "' AND F5= '" + dr[4].ToString() + "' AND Isnull(F6,'')= '" + dr[5].ToString() + "' AND Isnull(F7,'')= '" + dr[6].ToString() + "'";
                        DataRow[] rowAllInvRecords = dtExcelClient.Select(sFilter);
                        // Clone copies only the schema, so the amount columns can still be retyped
                        // to double. ImportRow then converts each cell, which lets Compute sum
                        // them as numbers rather than text.
                        DataTable dtAllInv = dtExcelClient.Clone();
                        dtAllInv.Columns["F8"].DataType = typeof(double);
                        dtAllInv.Columns["F9"].DataType = typeof(double);
                        dtAllInv.Columns["F10"].DataType = typeof(double);
                        dtAllInv.Columns["F11"].DataType = typeof(double);
                        dtAllInv.Columns["F12"].DataType = typeof(double);
                        dtAllInv.Columns["F13"].DataType = typeof(double);
                        foreach (DataRow dtInvoiceRow in rowAllInvRecords)
                        {
                            dtAllInv.ImportRow(dtInvoiceRow);
                        }
                        foreach (DataRow drRowData in rowAllInvRecords)
                        {
                            // Only a change from the last inserted rate triggers an insert. With
                            // lines at rates 5, 5 and 12 in that order, the first 5 and the 12
                            // insert rows and the second 5 is skipped.
                            if (!(dblRate == drRowData[7].ToString()))
                            {
                                // The place of supply is compared unquoted, using the first two
                                // characters of F6. When a stored row already has this invoice
                                // number and place, nothing is inserted and dblRate is left
                                // unchanged, so the next line with the same rate is checked again.
                                DataRow[] dblrow = dsGSTR4.Select("InvoiceNum= '" + drRowData[2].ToString() + "' AND POS = " + drRowData[5].ToString().Substring(0, 2) + "");
                                if (dblrow.Length == 0)
                                {
                                    dblRate = drRowData[7].ToString();
                                    // An amount that no row of this rate has keeps the value
                                    // from the previous rate of the same invoice, because the
                                    // running totals are reset only per invoice.
                                    if (!Convert.IsDBNull(dtAllInv.Compute("Sum(F9)", "F8=" + drRowData[7].ToString() + "")))
                                    {
                                        // The rate is put into the filter unquoted, so rate 18
                                        // gives the filter F8=18. Lines at 18 with taxable values
                                        // 1000 and 500 give a dblTaxableVal of 1500.
                                        dblTaxableVal = Convert.ToDouble(dtAllInv.Compute("Sum(F9)", "F8=" + drRowData[7].ToString() + ""));
                                    }
                                    if (!Convert.IsDBNull(dtAllInv.Compute("Sum(F10)", "F8=" + drRowData[7].ToString() + "")))
                                    {
                                        dblIGSTAmt = Convert.ToDouble(dtAllInv.Compute("Sum(F10)", "F8=" + drRowData[7].ToString() + ""));
                                    }
                                    if (!Convert.IsDBNull(dtAllInv.Compute("Sum(F11)", "F8=" + drRowData[7].ToString() + "")))
                                    {
                                        dblCGSTAmt = Convert.ToDouble(dtAllInv.Compute("Sum(F11)", "F8=" + drRowData[7].ToString() + ""));
                                    }
                                    if (!Convert.IsDBNull(dtAllInv.Compute("Sum(F12)", "F8=" + drRowData[7].ToString() + "")))
                                    {
                                        dblSGSTAmt = Convert.ToDouble(dtAllInv.Compute("Sum(F12)", "F8=" + drRowData[7].ToString() + ""));
                                    }
                                    if (!Convert.IsDBNull(dtAllInv.Compute("Sum(F13)", "F8=" + drRowData[7].ToString() + "")))
                                    {
                                        dblInvCessAmt = Convert.ToDouble(dtAllInv.Compute("Sum(F13)", "F8=" + drRowData[7].ToString() + ""));
                                    }

                                    cmdGSTR4 = new MySqlCommand("Insert Into formgstr4b2bura (Gstr4Id,OriginalInvoiceNum,OriginalInvoiceDate,InvoiceNum,InvoiceDate,InvoiceValue,POS,SupplyType,TaxableValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) values (@Gstr4Id,@OriginalInvoiceNum,@OriginalInvoiceDate,@InvoiceNum,@InvoiceDate,@InvoiceValue,@POS,@SupplyType,@TaxableValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt)", cnGST);
                                    cmdGSTR4.Parameters.AddWithValue("@Gstr4Id", GSTR4Id);
                                    cmdGSTR4.Parameters.AddWithValue("@OriginalInvoiceNum", drRowData[0].ToString().Trim());
                                    // A date cell can be text with a slash or dash, which is
                                    // parsed by Convert.ToDateTime under the current culture. An
                                    // empty cell is passed through as is. Anything else is taken
                                    // as an OLE Automation day count.
                                    if (drRowData[1].ToString().Contains("/") || drRowData[1].ToString().Contains("-"))
                                    {
                                        cmdGSTR4.Parameters.AddWithValue("@OriginalInvoiceDate", Convert.ToDateTime(drRowData[1]));
                                    }
                                    else if (string.IsNullOrEmpty(drRowData[1].ToString()))
                                    {
                                        cmdGSTR4.Parameters.AddWithValue("@OriginalInvoiceDate", drRowData[1]);
                                    }
                                    else
                                    {
                                        // A bare number such as 45000 is read as days from the OLE
                                        // Automation epoch through DateTime.FromOADate.
                                        cmdGSTR4.Parameters.AddWithValue("@OriginalInvoiceDate", DateTime.FromOADate(Convert.ToDouble(drRowData[1].ToString())));
                                    }
                                    cmdGSTR4.Parameters.AddWithValue("@InvoiceNum", drRowData[2].ToString().Trim());
                                    if (drRowData[3].ToString().Contains("/") || drRowData[3].ToString().Contains("-"))
                                    {
                                        cmdGSTR4.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(drRowData[3]));
                                    }
                                    else if (string.IsNullOrEmpty(drRowData[3].ToString()))
                                    {
                                        cmdGSTR4.Parameters.AddWithValue("@InvoiceDate", drRowData[3]);
                                    }
                                    else
                                    {
                                        cmdGSTR4.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(drRowData[3].ToString())));
                                    }
                                    // An empty invoice value is stored as 0 rather than failing
                                    // the conversion.
                                    cmdGSTR4.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble((string.IsNullOrEmpty(drRowData[4].ToString()) ? 0 : drRowData[4])));
                                    // If F7 matches neither label, the supply type is stored
                                    // empty.
                                    if (drRowData[6].ToString() == "Inter State")
                                    {
                                        cmdGSTR4.Parameters.AddWithValue("@SupplyType", "INTER");
                                    }
                                    else if (drRowData[6].ToString() == "Intra State")
                                    {
                                        cmdGSTR4.Parameters.AddWithValue("@SupplyType", "INTRA");
                                    }
                                    else
                                    {
                                        cmdGSTR4.Parameters.AddWithValue("@SupplyType", "");
                                    }
                                    // Keeps a two-character state code. "7" becomes "07" and
                                    // "29-Name" becomes "29".
                                    cmdGSTR4.Parameters.AddWithValue("@POS", drRowData[5].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                    // The rate is stored as the sheet's text, the same string used
                                    // in the Compute filters above.
                                    cmdGSTR4.Parameters.AddWithValue("@Rate", dblRate);
                                    cmdGSTR4.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                    cmdGSTR4.Parameters.AddWithValue("@IGSTAmt", dblIGSTAmt);
                                    cmdGSTR4.Parameters.AddWithValue("@CGSTAmt", dblCGSTAmt);
                                    cmdGSTR4.Parameters.AddWithValue("@SGSTAmt", dblSGSTAmt);
                                    cmdGSTR4.Parameters.AddWithValue("@InvCessAmt", dblInvCessAmt);
                                    cmdGSTR4.ExecuteNonQuery();
                                }
                            }

                        }

                    }
                }
                // All deletes and inserts become permanent together, and only after every invoice
                // has been processed.
                tx.Commit();
            }
            catch (Exception ex)
            {
                // Any exception thrown by Rollback itself is discarded, so the original exception
                // is the one logged.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = "Error in Importing the excel file.";
            }
            // The result is true even after an error, so callers can only detect a failure through
            // strError.
            return true;
        }

        /// <summary>
        /// Imports sheet 4D(IMPS) into formgstr4importservice, following the same steps as
        /// ImpGSTR45AB2BURA. Here F1 to F4 are invoice number, date, value and place of supply, F5
        /// is the rate, F6 the taxable value, F7 the IGST amount and F8 the cess. There are no
        /// original-invoice, supply-type, CGST or SGST columns.
        /// </summary>
        public bool ImpGSTR44DIMPS()
        {
            MySqlTransaction tx = null;
            try
            {
                // Rows without an invoice number are dropped, and ordering by the rate column F5
                // puts equal rates next to each other for the rate-change test.
                da = new OleDbDataAdapter("select * from [4D(IMPS)$] Where[F1] IS NOT NULL order by [F5]", con);
                da.TableMappings.Add("4D(IMPS)$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dtExcelClient = dbset.Tables[0];

                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                MySqlCommand cmdGSTR4 = new MySqlCommand();
                cmdGSTR4 = new MySqlCommand("Select Gstr4Id from formgstr4 where ClientId=" + TPClientID + " and FilingPeriod=@FilingPeriod and ViewMode='" + "Saved Data" + "' order by Gstr4Id", cnGST);
                cmdGSTR4.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                // This is the same header lookup and create as the B2BURA import, so both sheets
                // attach their rows to one shared Gstr4Id for the period.
                var GSTR4Id = cmdGSTR4.ExecuteScalar();
                if (GSTR4Id == null)
                {
                    cmdGSTR4 = new MySqlCommand("Insert Into formgstr4 (ClientId,GSTIN,FilingPeriod,ViewMode,GrossTurnOver,CurrentGrossTurnOver) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode,@GrossTurnOver,@CurrentGrossTurnOver);Select LAST_INSERT_ID()", cnGST);
                    cmdGSTR4.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmdGSTR4.Parameters.AddWithValue("@GSTIN", gstin);
                    cmdGSTR4.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmdGSTR4.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmdGSTR4.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmdGSTR4.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    GSTR4Id = cmdGSTR4.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    // In replace mode, rows flagged 'U' are kept and rows with a NULL flag are
                    // deleted.
                    cmdGSTR4 = new MySqlCommand("Delete from formgstr4importservice  where Gstr4Id=" + GSTR4Id + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdGSTR4.ExecuteNonQuery();
                }


                string sSQL = "Select * from formgstr4importservice  where Gstr4Id=" + GSTR4Id;
                cmdGSTR4 = new MySqlCommand(sSQL, cnGST);
                MySqlDataAdapter myAdapterGSTR4 = new MySqlDataAdapter(sSQL, cnGST);
                DataTable dsGSTR4 = new DataTable("formgstr4importservice");
                myAdapterGSTR4.Fill(dsGSTR4);

                // The invoice key here is F1 to F4, which excludes the rate and amount columns F5
                // to F8.
                DataTable dtDistinctRecords = dtExcelClient.DefaultView.ToTable(true, "F1", "F2", "F3", "F4");

                double dblInvCessAmt = 0;
                double dblIGSTAmt = 0;
                foreach (DataRow dr in dtDistinctRecords.Rows)
                {
                    dblRate = "";
                    dblInvCessAmt = 0;
                    dblTaxableVal = 0;
                    dblIGSTAmt = 0;
                    // Besides the heading rows, this also skips any key whose invoice date is
                    // blank.
                    if (dr[0].ToString() != "Invoice Number *" && dr[0].ToString() != "inum" && dr[1].ToString() != "")
                    {
                        // Only F4, the place of supply, is wrapped in Isnull, so a blank place
                        // still matches its empty-string key.
                        string sFilter = "F1= '" + dr[0] + "' AND F2= '" + dr[1] + "' AND F3= '" + dr[2] + "' AND Isnull(F4,'')= '" + dr[3] + "'";
                        DataRow[] rowAllInvRecords = dtExcelClient.Select(sFilter);
                        DataTable dtAllInv = dtExcelClient.Clone();
                        // Retyping the four amount columns to double on the empty clone is what
                        // makes the Sum aggregates below numeric.
                        dtAllInv.Columns["F5"].DataType = typeof(double);
                        dtAllInv.Columns["F6"].DataType = typeof(double);
                        dtAllInv.Columns["F7"].DataType = typeof(double);
                        dtAllInv.Columns["F8"].DataType = typeof(double);

                        foreach (DataRow dtInvoiceRow in rowAllInvRecords)
                        {
                            dtAllInv.ImportRow(dtInvoiceRow);
                        }
                        foreach (DataRow drRowData in rowAllInvRecords)
                        {
                            if (!(dblRate == drRowData[4].ToString()))
                            {
                                // A blank place of supply is looked up as POS = '' together with
                                // the invoice number.
                                if (string.IsNullOrEmpty(drRowData[3].ToString()))
                                {
                                    DataRow[] dblrow = dsGSTR4.Select("POS = '" + drRowData[3] + "' AND InvoiceNum= '" + drRowData[0] + "'");
                                    if (dblrow.Length != 0)
                                    {
                                        continue;
                                    }
                                }
                                else
                                {
                                    // For a non-blank place, the text before the first dash is
                                    // padded to two characters, so "29-Name" gives "29" and "7"
                                    // gives "07". A match skips the line without changing dblRate.
                                    DataRow[] dblrow = dsGSTR4.Select("POS = '" + drRowData[3].ToString().Split('-')[0].PadLeft(2, '0') + "' AND InvoiceNum= '" + drRowData[0] + "'");
                                    if (dblrow.Length != 0)
                                    {
                                        continue;
                                    }
                                }

                                dblRate = drRowData[4].ToString();
                                // The sums cover every line of this invoice whose F5 equals the
                                // current rate. The rate goes into the filter unquoted, for
                                // example F5=18.
                                if (!Convert.IsDBNull(dtAllInv.Compute("Sum(F6)", "F5=" + drRowData[4].ToString() + "")))
                                {
                                    dblTaxableVal = Convert.ToDouble(dtAllInv.Compute("Sum(F6)", "F5=" + drRowData[4].ToString() + ""));
                                }
                                if (!Convert.IsDBNull(dtAllInv.Compute("Sum(F7)", "F5=" + drRowData[4].ToString() + "")))
                                {
                                    dblIGSTAmt = Convert.ToDouble(dtAllInv.Compute("Sum(F7)", "F5=" + drRowData[4].ToString() + ""));
                                }
                                if (!Convert.IsDBNull(dtAllInv.Compute("Sum(F8)", "F5=" + drRowData[4].ToString() + "")))
                                {
                                    dblInvCessAmt = Convert.ToDouble(dtAllInv.Compute("Sum(F8)", "F5=" + drRowData[4].ToString() + ""));
                                }

                                cmdGSTR4 = new MySqlCommand("Insert Into formgstr4importservice (Gstr4Id,InvoiceNum,InvoiceDate,InvoiceValue,POS,TaxableValue,Rate,IGSTAmt,InvCessAmt) values (@Gstr4Id,@InvoiceNum,@InvoiceDate,@InvoiceValue,@POS,@TaxableValue,@Rate,@IGSTAmt,@InvCessAmt);Select LAST_INSERT_ID()", cnGST);
                                cmdGSTR4.Parameters.AddWithValue("@Gstr4Id", GSTR4Id);
                                cmdGSTR4.Parameters.AddWithValue("@InvoiceNum", drRowData[0]);
                                if (drRowData[1].ToString().Contains("/") || drRowData[1].ToString().Contains("-"))
                                {
                                    cmdGSTR4.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(drRowData[1]));
                                }
                                else if (string.IsNullOrEmpty(drRowData[1].ToString()))
                                {
                                    cmdGSTR4.Parameters.AddWithValue("@InvoiceDate", drRowData[1]);
                                }
                                else
                                {
                                    cmdGSTR4.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(drRowData[1].ToString())));
                                }
                                // Unlike the B2BURA import, the value cell is converted directly,
                                // with no substitution for an empty cell.
                                cmdGSTR4.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(drRowData[2]));
                                // Stores the two-character code. This uses trim and padding rather
                                // than the dash split used in the duplicate check.
                                cmdGSTR4.Parameters.AddWithValue("@POS", drRowData[3].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                cmdGSTR4.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                cmdGSTR4.Parameters.AddWithValue("@Rate", dblRate);
                                cmdGSTR4.Parameters.AddWithValue("@IGSTAmt", dblIGSTAmt);
                                cmdGSTR4.Parameters.AddWithValue("@InvCessAmt", dblInvCessAmt);
                                cmdGSTR4.ExecuteNonQuery();
                            }

                        }

                    }
                }
                // The commit covers the optional delete and every insert made in the loop.
                tx.Commit();
            }
            catch (Exception ex)
            {
                // A rollback failure is swallowed so that the logged error is the one that stopped
                // the import.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = "Error in Importing the excel file.";
            }
            // The method returns true whether or not the import succeeded, and strError carries
            // the failure.
            return true;
        }

        /// <summary>
        /// Imports sheet 5A(IMPSA) into formgstr4importserviceamedment, with the same steps as the
        /// other two methods. Judged by the insert, F1 to F6 are original invoice number, original
        /// date, invoice number, invoice date, invoice value and place of supply, followed by rate
        /// F7, taxable value F8, IGST F9 and cess F10.
        /// </summary>
        public bool ImpGSTR45AIMPSA()
        {
            MySqlTransaction tx = null;
            try
            {
                // Ordering by F7 puts lines of equal rate next to each other, which the
                // rate-change test below depends on.
                da = new OleDbDataAdapter("select * from [5A(IMPSA)$] Where[F1] IS NOT NULL order by [F7]", con);
                da.TableMappings.Add("5A(IMPSA)$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dtExcelClient = dbset.Tables[0];

                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                MySqlCommand cmdGSTR4 = new MySqlCommand();
                cmdGSTR4 = new MySqlCommand("Select Gstr4Id from formgstr4 where ClientId=" + TPClientID + " and FilingPeriod=@FilingPeriod and ViewMode='" + "Saved Data" + "' order by Gstr4Id", cnGST);
                cmdGSTR4.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                var GSTR4Id = cmdGSTR4.ExecuteScalar();
                if (GSTR4Id == null)
                {
                    cmdGSTR4 = new MySqlCommand("Insert Into formgstr4 (ClientId,GSTIN,FilingPeriod,ViewMode,GrossTurnOver,CurrentGrossTurnOver) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode,@GrossTurnOver,@CurrentGrossTurnOver);Select LAST_INSERT_ID()", cnGST);
                    cmdGSTR4.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmdGSTR4.Parameters.AddWithValue("@GSTIN", gstin);
                    cmdGSTR4.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmdGSTR4.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmdGSTR4.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmdGSTR4.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    GSTR4Id = cmdGSTR4.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    // Deletes earlier amendment rows for this header, except those whose
                    // ctlUploadFlag is 'U'.
                    cmdGSTR4 = new MySqlCommand("Delete from formgstr4importserviceamedment  where Gstr4Id=" + GSTR4Id + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdGSTR4.ExecuteNonQuery();
                }



                string sSQL = "Select * from formgstr4importserviceamedment  where Gstr4Id=" + GSTR4Id;
                cmdGSTR4 = new MySqlCommand(sSQL, cnGST);
                MySqlDataAdapter myAdapterGSTR4 = new MySqlDataAdapter(sSQL, cnGST);
                DataTable dsGSTR4 = new DataTable("formgstr4importserviceamedment");
                // Duplicates are later checked against this snapshot, taken after the delete. Rows
                // inserted during this run are not added to it.
                myAdapterGSTR4.Fill(dsGSTR4);

                // Grouping by F1 to F6 gives one key per amended invoice, leaving out the rate and
                // amount columns.
                DataTable dtDistinctRecords = dtExcelClient.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6");

                double dblInvCessAmt = 0;
                double dblIGSTAmt = 0;
                foreach (DataRow dr in dtDistinctRecords.Rows)
                {
                    dblRate = "";
                    dblInvCessAmt = 0;
                    dblTaxableVal = 0;
                    dblIGSTAmt = 0;
                    // Skips the heading rows and any key with no invoice number in F3.
                    if (dr[0].ToString() != "Original Invoice Number *" && dr[2].ToString() != "inum" && dr[2].ToString() != "")
                    {
                        // Only F6, the place of supply, passes through Isnull, so a blank place
                        // matches its empty-string key.
                        string sFilter = "F1= '" + dr[0] + "' AND F2= '" + dr[1] + "' AND F3= '" + dr[2] + "' AND F4= '" + dr[3] + "' AND F5= '" + dr[4] + "' AND Isnull(F6,'')= '" + dr[5] + "'";
                        DataRow[] rowAllInvRecords = dtExcelClient.Select(sFilter);
                        DataTable dtAllInv = dtExcelClient.Clone();
                        // The four amount columns are retyped to double on the empty clone before
                        // rows are imported, so Compute can sum them.
                        dtAllInv.Columns["F7"].DataType = typeof(double);
                        dtAllInv.Columns["F8"].DataType = typeof(double);
                        dtAllInv.Columns["F9"].DataType = typeof(double);
                        dtAllInv.Columns["F10"].DataType = typeof(double);

                        foreach (DataRow dtInvoiceRow in rowAllInvRecords)
                        {
                            dtAllInv.ImportRow(dtInvoiceRow);
                        }
                        foreach (DataRow drRowData in rowAllInvRecords)
                        {
                            if (!(dblRate == drRowData[6].ToString()))
                            {
                                // The duplicate check matches on the invoice number in F3 and the
                                // place of supply. A blank place is looked up as an empty string.
                                if (string.IsNullOrEmpty(drRowData[5].ToString()))
                                {
                                    DataRow[] dblrow = dsGSTR4.Select("POS = '" + drRowData[5] + "' AND InvoiceNum= '" + drRowData[2] + "'");
                                    if (dblrow.Length != 0)
                                    {
                                        continue;
                                    }
                                }
                                else
                                {
                                    // A non-blank place is trimmed, padded and cut to two
                                    // characters, the same form stored by the insert below, so "7"
                                    // is checked as "07".
                                    DataRow[] dblrow = dsGSTR4.Select("POS = '" + drRowData[5].ToString().Trim().PadLeft(2, '0').Substring(0, 2) + "' AND InvoiceNum= '" + drRowData[2] + "'");
                                    if (dblrow.Length != 0)
                                    {
                                        continue;
                                    }
                                }

                                dblRate = drRowData[6].ToString();
                                // The sums run over the lines of this invoice whose F7 equals the
                                // current rate. As in the other imports, a rate with no matching
                                // amount leaves the total at its earlier value.
                                if (!Convert.IsDBNull(dtAllInv.Compute("Sum(F8)", "F7=" + drRowData[6].ToString() + "")))
                                {
                                    dblTaxableVal = Convert.ToDouble(dtAllInv.Compute("Sum(F8)", "F7=" + drRowData[6].ToString() + ""));
                                }
                                if (!Convert.IsDBNull(dtAllInv.Compute("Sum(F9)", "F7=" + drRowData[6].ToString() + "")))
                                {
                                    dblIGSTAmt = Convert.ToDouble(dtAllInv.Compute("Sum(F9)", "F7=" + drRowData[6].ToString() + ""));
                                }
                                if (!Convert.IsDBNull(dtAllInv.Compute("Sum(F10)", "F7=" + drRowData[6].ToString() + "")))
                                {
                                    dblInvCessAmt = Convert.ToDouble(dtAllInv.Compute("Sum(F10)", "F7=" + drRowData[6].ToString() + ""));
                                }

                                cmdGSTR4 = new MySqlCommand("Insert Into formgstr4importserviceamedment (Gstr4Id,OriginalInvoiceNum,OriginalInvoiceDate,InvoiceNum,InvoiceDate,InvoiceValue,POS,TaxableValue,Rate,IGSTAmt,InvCessAmt) values (@Gstr4Id,@OriginalInvoiceNum,@OriginalInvoiceDate,@InvoiceNum,@InvoiceDate,@InvoiceValue,@POS,@TaxableValue,@Rate,@IGSTAmt,@InvCessAmt);Select LAST_INSERT_ID()", cnGST);
                                cmdGSTR4.Parameters.AddWithValue("@Gstr4Id", GSTR4Id);
                                // The invoice numbers are passed as raw cell values here, while
                                // the B2BURA import trims them first.
                                cmdGSTR4.Parameters.AddWithValue("@OriginalInvoiceNum", drRowData[0]);
                                if (drRowData[1].ToString().Contains("/") || drRowData[1].ToString().Contains("-"))
                                {
                                    cmdGSTR4.Parameters.AddWithValue("@OriginalInvoiceDate", Convert.ToDateTime(drRowData[1]));
                                }
                                else if (string.IsNullOrEmpty(drRowData[1].ToString()))
                                {
                                    cmdGSTR4.Parameters.AddWithValue("@OriginalInvoiceDate", drRowData[1]);
                                }
                                else
                                {
                                    cmdGSTR4.Parameters.AddWithValue("@OriginalInvoiceDate", DateTime.FromOADate(Convert.ToDouble(drRowData[1].ToString())));
                                }
                                cmdGSTR4.Parameters.AddWithValue("@InvoiceNum", drRowData[2]);
                                if (drRowData[3].ToString().Contains("/") || drRowData[3].ToString().Contains("-"))
                                {
                                    cmdGSTR4.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(drRowData[3]));
                                }
                                else if (string.IsNullOrEmpty(drRowData[3].ToString()))
                                {
                                    cmdGSTR4.Parameters.AddWithValue("@InvoiceDate", drRowData[3]);
                                }
                                else
                                {
                                    cmdGSTR4.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(drRowData[3].ToString())));
                                }
                                cmdGSTR4.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(drRowData[4]));
                                cmdGSTR4.Parameters.AddWithValue("@POS", drRowData[5].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                cmdGSTR4.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                cmdGSTR4.Parameters.AddWithValue("@Rate", dblRate);
                                cmdGSTR4.Parameters.AddWithValue("@IGSTAmt", dblIGSTAmt);
                                cmdGSTR4.Parameters.AddWithValue("@InvCessAmt", dblInvCessAmt);
                                cmdGSTR4.ExecuteNonQuery();
                            }

                        }

                    }
                }
                // Commits the delete and all inserts for this sheet as one unit.
                tx.Commit();
            }
            catch (Exception ex)
            {
                // The rollback runs only when the transaction has been started. Failures before
                // that point, such as reading the sheet or creating the header, have nothing to
                // undo.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = "Error in Importing the excel file.";
            }
            // As in the other imports, true is returned on both paths, and strError is the only
            // sign of failure.
            return true;
        }
    }
}
