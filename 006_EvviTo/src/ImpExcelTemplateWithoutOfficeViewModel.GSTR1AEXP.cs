/*
 * Loads export-invoice rows from an Excel sheet into the formgstr1exportinv table, under the
 * GSTR1A FormGstr1 header of the current client and filing period. The sheet arrives as a
 * DataTable with columns F1, F2, … by position. Each of the three import methods finds or creates
 * that header and opens a transaction on the shared cnGST connection. Unless AppendON is set, it
 * removes rows not flagged 'U' and reads back what is left. It then groups the sheet by invoice
 * and writes one row per tax rate with summed amounts, and on failure logs and adds "EXP," to
 * strError. ImpGSTR1Aexpa reads the "expa" worksheet from wb, names its columns and picks an
 * import routine by the header text in column F10.
 */
using System;
using System.ComponentModel;
using System.Data;
using MySql.Data.MySqlClient;
using EvviTo.Controls;

namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, INotifyPropertyChanged
    {
        #region Chart ON Import GSTR1
        //Importing Exports Sheet of GSTR-1 Workbook
        //Without DP Format
        public bool ImpGSTR1AexpWithoutDP(DataTable expMainTable)
        {

            // Expects the layout with a cess column: F1 export type, F2 invoice number, F3 invoice
            // date, F4 invoice value, F5 port code, F6 shipping bill number, F7 shipping bill
            // date, F8 rate, F9 taxable value, and F10 the amount written as InvCessAmt. cnGST,
            // TPClientID, filingPeriod, gstin and AppendON must be set before the call. A true
            // result means the transaction was committed.
            MySqlTransaction tx = null;
            try
            {
                DataTable expTable = new DataTable();

                // Keeps only rows whose first cell is filled and is not the header text, so header
                // and blank lines drop out. If no row is left, CopyToDataTable throws and the
                // catch runs with tx still null. The method then returns false before the database
                // is touched.
                expTable = expMainTable.Select("(F1 IS NOT NULL AND F1 <> 'Export Type')").CopyToDataTable();

                // The connection is opened only when it is closed, and it is not closed here, so
                // it stays open for later calls that share cnGST.
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                MySqlCommand mycommand = new MySqlCommand();

                // ExecuteScalar returns the first column of the first row, so with the ORDER BY
                // the smallest Gstr1Id wins when several saved GSTR1A headers exist for the client
                // and period. It returns null when there are none.
                mycommand = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId" +
                    " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                mycommand.Parameters.AddWithValue("@ClientId", TPClientID);
                mycommand.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object objGstr1ID = mycommand.ExecuteScalar();

                // The header is inserted before the transaction starts, so it stays in FormGstr1
                // even if the import later rolls back, and the next import finds and reuses it.
                // ExecuteScalar on the two statements yields the value of Select LAST_INSERT_ID(),
                // the new header's id.
                if (objGstr1ID == null)
                {
                    mycommand = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver," +
                        "ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN," +
                        "@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    mycommand.Parameters.AddWithValue("@ClientId", TPClientID);
                    mycommand.Parameters.AddWithValue("@GSTIN", gstin);
                    mycommand.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    mycommand.Parameters.AddWithValue("@GrossTurnOver", 0);
                    mycommand.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    mycommand.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    mycommand.Parameters.AddWithValue("@AppVersion", "");
                    mycommand.Parameters.AddWithValue("@HashCode", "");
                    mycommand.Parameters.AddWithValue("@AppMode", "");
                    mycommand.Parameters.AddWithValue("@FormName", "GSTR1A");
                    objGstr1ID = mycommand.ExecuteScalar();
                }

                // The transaction covers the delete and every insert below, which is why it begins
                // only once the header id is known.
                tx = cnGST.BeginTransaction();
                // Replace mode removes the export rows of this header unless their ctlUploadFlag
                // is 'U'. Those kept rows then show up in dt below and stop the same export type
                // and invoice number from being imported again.
                if (AppendON == false)
                {
                    mycommand = new MySqlCommand("Delete from formgstr1exportinv " +
                        " where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    mycommand.Parameters.AddWithValue("@Gstr1Id", objGstr1ID);
                    mycommand.ExecuteNonQuery();
                }

                string sqlQryhsnOutward = "Select * from formgstr1exportinv " +
                        " where Gstr1Id=@Gstr1Id";

                mycommand = new MySqlCommand(sqlQryhsnOutward, cnGST);
                // dt is filled once, after the delete, and is never refreshed. In append mode it
                // holds every saved export row of the header, so an already saved invoice is
                // skipped with all its rates. Rows inserted during this run are not added to it,
                // so the second rate of a new invoice still passes the check.
                MySqlDataAdapter mAdapter = new MySqlDataAdapter(sqlQryhsnOutward, cnGST);
                mAdapter.SelectCommand.Parameters.AddWithValue("@Gstr1Id", objGstr1ID);
                DataTable dt = new DataTable("formgstr1exportinv");
                mAdapter.Fill(dt);

                // Each distinct combination of F1 to F7 stands for one invoice and shipping bill.
                // The distinct table is built before the sort is set, so invoices are visited in
                // the order they first appear. Example: three sheet rows for one invoice with
                // rates 18, 12 and 18 give a single row here.
                DataTable distExpTable = expTable.DefaultView.ToTable(

                         /*distinct*/ true,

                         "F1", "F2", "F3", "F4", "F5", "F6", "F7");
                //sort based on tax rate
                expTable.DefaultView.Sort = "F8 Asc";

                // Holds the sum of F10 for the current rate; it is written as InvCessAmt, not as
                // IGSTAmt.
                double igstAmt = 0.0;

                foreach (DataRow dr in distExpTable.Rows)
                {
                    // These are reset for each invoice so that a rate or total never carries over
                    // from the previous invoice. null, not "": a first row with a blank rate is
                    // then imported too, at rate 0.
                    dblRate = null;
                    igstAmt = 0.0;
                    dblTaxableVal = 0.0;

                    //Find the records from the excel based on 
                    //export type, inv no, inv date, inv value, port code, shipping bill no and date.
                    string sFilter = "Isnull(F1,'')= '" + dr[0] + "' AND Isnull(F2,'')= '" + dr[1] + "' AND F3= '"
                        + dr[2] + "' AND F4= '" + dr[3] + "' AND Isnull(F5,'')= '" +
                        dr[4] + "' AND IsNull(F6,'')= '" + dr[5] + "' AND Isnull(F7,'') = '" + dr[6] + "'";

                    // The filter is built by pasting the cell text of the distinct row into the
                    // expression. A null cell turns into empty text there, and Isnull(...,'') lets
                    // the blank cells of F1, F2 and F5 to F7 in the sheet match that empty text.
                    DataRow[] foundRows = expTable.Select(sFilter);

                    //create a new table to marge sum based 
                    //on the rate for taxable value and integrated amount

                    DataTable dtSum = expTable.Clone();
                    // Clone copies only the schema, and a column's DataType can be changed only
                    // while the table holds no rows, so the retyping must come before ImportRow.
                    // With double columns, Sum(F9) and Sum(F10) add numbers and the F8=<rate>
                    // filter compares numbers.
                    dtSum.Columns["F8"].DataType = typeof(double);
                    dtSum.Columns["F9"].DataType = typeof(double);
                    dtSum.Columns["F10"].DataType = typeof(double);

                    foreach (DataRow drSum in foundRows)
                    {
                        // Only the rows of the current invoice are copied, so the per-rate sums
                        // below never mix invoices.
                        dtSum.ImportRow(drSum);
                    }

                    //Marge data with the tax rate
                    foreach (DataRow drexp in foundRows)
                    {
                        // A row is written only when it is the first row of its rate in this
                        // invoice (the rows come in sheet order, not by rate, and a WOPAY line
                        // leaves dblRate at "0"), and when the export type and invoice number are
                        // not already in the saved table. Each rate of an invoice thus becomes one
                        // database row.
                        if (dblRate != drexp[7].ToString() && Array.FindIndex(foundRows, r => r[7].ToString() == drexp[7].ToString()) == Array.IndexOf(foundRows, drexp) && dt.Select("ExportType='" + drexp[0].ToString() + "' and InvoiceNo= '" + drexp[1].ToString() + "'").Length == 0)
                        {
                            dblRate = drexp[7].ToString();
                            igstAmt = 0.0;
                            dblTaxableVal = 0.0;


                            // Compute returns DBNull when no row matches or all matched values are
                            // null, and the total then stays 0. Example: rates 18, 12 and 18 with
                            // taxable values 100, 50 and 200 give the first row Sum(F9) over
                            // F8=18, which is 300. A blank rate sums the rows whose F8 is null
                            // instead.
                            if (!Convert.IsDBNull(dtSum.Compute("Sum(F9)", drexp[7].ToString() == "" ? "F8 IS NULL" : "F8=" + drexp[7].ToString())))
                            {
                                dblTaxableVal = Convert.ToDouble(dtSum.Compute("Sum(F9)", drexp[7].ToString() == "" ? "F8 IS NULL" : "F8=" + drexp[7].ToString()));
                            }
                            if (!Convert.IsDBNull(dtSum.Compute("Sum(F10)", drexp[7].ToString() == "" ? "F8 IS NULL" : "F8=" + drexp[7].ToString())))
                            {
                                igstAmt = Convert.ToDouble(dtSum.Compute("Sum(F10)", drexp[7].ToString() == "" ? "F8 IS NULL" : "F8=" + drexp[7].ToString()));
                            }


                            // Invoice details come from the first row of each rate, so later rows
                            // of the same rate count only toward the totals.
                            mycommand = new MySqlCommand("Insert Into formgstr1exportinv (Gstr1Id,ExportType,InvoiceNo,InvoiceDate,InvoiceValue,ShippingBillNo,ShippingBillDate,ShippingBillPortCode,Rate,TaxableValue,IGSTAmt,InvCessAmt) values (@Gstr1Id,@ExportType,@InvoiceNo,@InvoiceDate,@InvoiceValue,@ShippingBillNo,@ShippingBillDate,@ShippingBillPortCode,@Rate,@TaxableValue,@IGSTAmt,@InvCessAmt)", cnGST);
                            mycommand.Parameters.AddWithValue("@Gstr1Id", objGstr1ID);
                            mycommand.Parameters.AddWithValue("@ExportType", drexp[0].ToString().Trim());
                            mycommand.Parameters.AddWithValue("@InvoiceNo", drexp[1].ToString().Trim());
                            // Dates come in three forms. Text with '/' or '-' is parsed by
                            // Convert.ToDateTime under the current culture, an empty cell is
                            // passed through unchanged, and any other text is read as an OLE
                            // Automation day number, the serial form Excel stores.
                            if (drexp[2].ToString().Contains("/") || drexp[2].ToString().Contains("-"))
                            {
                                // Convert.ToDateTime throws on text it cannot parse, which sends
                                // the whole import to the catch and makes it return false.
                                mycommand.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(drexp[2]));
                            }
                            else if (string.IsNullOrEmpty(drexp[2].ToString()))
                            {
                                mycommand.Parameters.AddWithValue("@InvoiceDate", drexp[2]);
                            }
                            else
                            {
                                mycommand.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(drexp[2].ToString())));
                            }

                            // A blank invoice value is written as 0; otherwise the cell is
                            // converted to double.
                            mycommand.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(drexp[3].ToString()) ? 0 : drexp[3]));
                            mycommand.Parameters.AddWithValue("@ShippingBillNo", drexp[5].ToString().Trim());
                            if (drexp[6].ToString().Contains("/") || drexp[6].ToString().Contains("-"))
                            {
                                mycommand.Parameters.AddWithValue("@ShippingBillDate", Convert.ToDateTime(drexp[6]));
                            }
                            else if (string.IsNullOrEmpty(drexp[6].ToString()))
                            {
                                mycommand.Parameters.AddWithValue("@ShippingBillDate", drexp[6]);
                            }
                            else
                            {
                                mycommand.Parameters.AddWithValue("@ShippingBillDate", DateTime.FromOADate(Convert.ToDouble(drexp[6].ToString())));
                            }
                            // The port code is passed as the raw cell object, without Trim.
                            mycommand.Parameters.AddWithValue("@ShippingBillPortCode", drexp[4]);

                            // Blank rates, and any export type spelled WOPAY in any letter case,
                            // are stored with rate "0", which also makes the IGST below 0.
                            if (drexp[7].ToString() != "" && drexp[0].ToString().ToUpper() != "WOPAY")
                            {
                                dblRate = drexp[7].ToString();
                            }
                            else
                            {
                                dblRate = "0";
                            }
                            mycommand.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            mycommand.Parameters.AddWithValue("@Rate", dblRate);
                            // IGST is worked out from the rate and the summed taxable value, not
                            // read from the sheet. Example: rate 18 and a taxable total of 300
                            // give 18 × 300 / 100 = 54, while a WOPAY row gives 0 × 300 / 100 = 0.
                            mycommand.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal) / 100);
                            mycommand.Parameters.AddWithValue("@InvCessAmt", igstAmt);

                            mycommand.ExecuteNonQuery();
                        }
                    }
                }

                tx.Commit();
                return true;

            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // Any failure is logged and "EXP," is added to the error list. Rows inserted before
                // the failure are rolled back, and so is the delete.
                Logger.DBError(ex, prgBar);
                // Each failure appends the tag, so two failed calls leave "EXP,EXP," in strError.
                strError += "EXP,";
                return false;
            }
        }

        //Old Excel - Without cess column
        public bool ImpGSTR1AexpOld(DataTable expMainTable)
        {

            // Handles the older layout with no cess column: F8 is the rate and F9 the taxable
            // value, and no InvCessAmt is written. The header lookup, delete, snapshot and
            // per-rate merge run in the same order as in ImpGSTR1AexpWithoutDP.
            MySqlTransaction tx = null;
            try
            {
                DataTable expTable = new DataTable();

                expTable = expMainTable.Select("(F1 IS NOT NULL AND F1 <> 'Export Type')").CopyToDataTable();

                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                MySqlCommand mycommand = new MySqlCommand();

                mycommand = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId" +
                    " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                mycommand.Parameters.AddWithValue("@ClientId", TPClientID);
                mycommand.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object objGstr1ID = mycommand.ExecuteScalar();

                // As in the other layouts, this header row is created outside the transaction and
                // survives a rollback.
                if (objGstr1ID == null)
                {
                    mycommand = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver," +
                        "ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN," +
                        "@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    mycommand.Parameters.AddWithValue("@ClientId", TPClientID);
                    mycommand.Parameters.AddWithValue("@GSTIN", gstin);
                    mycommand.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    mycommand.Parameters.AddWithValue("@GrossTurnOver", 0);
                    mycommand.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    mycommand.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    mycommand.Parameters.AddWithValue("@AppVersion", "");
                    mycommand.Parameters.AddWithValue("@HashCode", "");
                    mycommand.Parameters.AddWithValue("@AppMode", "");
                    mycommand.Parameters.AddWithValue("@FormName", "GSTR1A");
                    objGstr1ID = mycommand.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                // Rows flagged 'U' survive this delete and then block re-import of the same export
                // type and invoice number.
                if (AppendON == false)
                {
                    mycommand = new MySqlCommand("Delete from formgstr1exportinv " +
                        " where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    mycommand.Parameters.AddWithValue("@Gstr1Id", objGstr1ID);
                    mycommand.ExecuteNonQuery();
                }

                string sqlQryhsnOutward = "Select * from formgstr1exportinv " +
                        " where Gstr1Id=@Gstr1Id";

                mycommand = new MySqlCommand(sqlQryhsnOutward, cnGST);
                MySqlDataAdapter mAdapter = new MySqlDataAdapter(sqlQryhsnOutward, cnGST);
                mAdapter.SelectCommand.Parameters.AddWithValue("@Gstr1Id", objGstr1ID);
                DataTable dt = new DataTable("formgstr1exportinv");
                // This snapshot backs the duplicate check and is not updated as rows are inserted
                // below.
                mAdapter.Fill(dt);

                DataTable distExpTable = expTable.DefaultView.ToTable(

                         /*distinct*/ true,

                         "F1", "F2", "F3", "F4", "F5", "F6", "F7");
                //sort based on tax rate
                expTable.DefaultView.Sort = "F8 Asc";

                foreach (DataRow dr in distExpTable.Rows)
                {
                    // This layout keeps no cess total, so only the rate and the taxable value are
                    // reset per invoice.
                    dblRate = null;
                    dblTaxableVal = 0.0;

                    //Find the records from the excel based on 
                    //export type, inv no, inv date, inv value, port code, shipping bill no and date.
                    string sFilter = "F1= '" + dr[0] + "' AND F2= '" + dr[1] + "' AND F3= '"
                        + dr[2] + "' AND F4= '" + dr[3] + "' AND Isnull(F5,'')= '" +
                        dr[4] + "' AND IsNull(F6,'')= '" + dr[5] + "' AND Isnull(F7,'') = '" + dr[6] + "'";

                    DataRow[] foundRows = expTable.Select(sFilter);

                    //create a new table to marge sum based 
                    //on the rate for taxable value

                    DataTable dtSum = expTable.Clone();
                    // Only F8 and F9 are retyped, because only the taxable value is summed and
                    // only the rate is used in the filter.
                    dtSum.Columns["F8"].DataType = typeof(double);
                    dtSum.Columns["F9"].DataType = typeof(double);

                    foreach (DataRow drSum in foundRows)
                    {
                        dtSum.ImportRow(drSum);
                    }

                    //Marge data with the tax rate
                    foreach (DataRow drexp in foundRows)
                    {
                        // The merge rule is the same as in the other layouts: one row per rate,
                        // and invoices already saved are skipped.
                        if (dblRate != drexp[7].ToString() && Array.FindIndex(foundRows, r => r[7].ToString() == drexp[7].ToString()) == Array.IndexOf(foundRows, drexp) && dt.Select("ExportType='" + drexp[0].ToString() + "' and InvoiceNo= '" + drexp[1].ToString() + "'").Length == 0)
                        {
                            dblRate = drexp[7].ToString();
                            dblTaxableVal = 0.0;

                            // Example: two rows of rate 5 with taxable values 40 and 60 give the
                            // first row a total of 100, and the second row is skipped.
                            if (!Convert.IsDBNull(dtSum.Compute("Sum(F9)", drexp[7].ToString() == "" ? "F8 IS NULL" : "F8=" + drexp[7].ToString())))
                            {
                                dblTaxableVal = Convert.ToDouble(dtSum.Compute("Sum(F9)", drexp[7].ToString() == "" ? "F8 IS NULL" : "F8=" + drexp[7].ToString()));
                            }

                            // InvCessAmt is not in the column list, so this layout sets no cess
                            // amount.
                            mycommand = new MySqlCommand("Insert Into formgstr1exportinv (Gstr1Id,ExportType,InvoiceNo,InvoiceDate,InvoiceValue,ShippingBillNo,ShippingBillDate,ShippingBillPortCode,Rate,TaxableValue,IGSTAmt) values (@Gstr1Id,@ExportType,@InvoiceNo,@InvoiceDate,@InvoiceValue,@ShippingBillNo,@ShippingBillDate,@ShippingBillPortCode,@Rate,@TaxableValue,@IGSTAmt)", cnGST);
                            mycommand.Parameters.AddWithValue("@Gstr1Id", objGstr1ID);
                            mycommand.Parameters.AddWithValue("@ExportType", drexp[0].ToString().Trim());
                            mycommand.Parameters.AddWithValue("@InvoiceNo", drexp[1].ToString().Trim());
                            if (drexp[2].ToString().Contains("/") || drexp[2].ToString().Contains("-"))
                            {
                                mycommand.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(drexp[2]));
                            }
                            else if (string.IsNullOrEmpty(drexp[2].ToString()))
                            {
                                mycommand.Parameters.AddWithValue("@InvoiceDate", drexp[2]);
                            }
                            else
                            {
                                mycommand.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(drexp[2].ToString())));
                            }

                            mycommand.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(drexp[3].ToString()) ? 0 : drexp[3]));
                            mycommand.Parameters.AddWithValue("@ShippingBillNo", drexp[5].ToString().Trim());
                            if (drexp[6].ToString().Contains("/") || drexp[6].ToString().Contains("-"))
                            {
                                mycommand.Parameters.AddWithValue("@ShippingBillDate", Convert.ToDateTime(drexp[6]));
                            }
                            else if (string.IsNullOrEmpty(drexp[6].ToString()))
                            {
                                mycommand.Parameters.AddWithValue("@ShippingBillDate", drexp[6]);
                            }
                            else
                            {
                                mycommand.Parameters.AddWithValue("@ShippingBillDate", DateTime.FromOADate(Convert.ToDouble(drexp[6].ToString())));
                            }
                            mycommand.Parameters.AddWithValue("@ShippingBillPortCode", drexp[4]);

                            if (drexp[7].ToString() != "" && drexp[0].ToString().ToUpper() != "WOPAY")
                            {
                                dblRate = drexp[7].ToString();
                            }
                            else
                            {
                                dblRate = "0";
                            }
                            mycommand.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            mycommand.Parameters.AddWithValue("@Rate", dblRate);
                            // Example: rate 12 with a taxable total of 250 gives 12 × 250 / 100 =
                            // 30.
                            mycommand.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal) / 100);

                            mycommand.ExecuteNonQuery();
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
                // Same failure tag as the other layouts, so the caller sees "EXP," whichever
                // export layout failed.
                strError += "EXP,";
                return false;
            }
        }

        //Importing Exports Sheet of GSTR-1 Workbook
        //With DP Format
        public bool ImpGSTR1AexpWithDP(DataTable expMainTable)
        {

            // Handles the layout with an applicable-percent column at F8, which moves the rate to
            // F9, the taxable value to F10 and the amount written as InvCessAmt to F11. F1 to F7
            // hold the invoice key as in the other layouts.
            MySqlTransaction tx = null;
            try
            {
                DataTable expTable = new DataTable();

                expTable = expMainTable.Select("(F1 IS NOT NULL AND F1 <> 'Export Type')").CopyToDataTable();

                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand mycommand = new MySqlCommand();

                mycommand = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId" +
                    " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                mycommand.Parameters.AddWithValue("@ClientId", TPClientID);
                mycommand.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object objGstr1ID = mycommand.ExecuteScalar();

                if (objGstr1ID == null)
                {
                    mycommand = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver," +
                        "ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN," +
                        "@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    mycommand.Parameters.AddWithValue("@ClientId", TPClientID);
                    mycommand.Parameters.AddWithValue("@GSTIN", gstin);
                    mycommand.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    mycommand.Parameters.AddWithValue("@GrossTurnOver", 0);
                    mycommand.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    mycommand.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    mycommand.Parameters.AddWithValue("@AppVersion", "");
                    mycommand.Parameters.AddWithValue("@HashCode", "");
                    mycommand.Parameters.AddWithValue("@AppMode", "");
                    mycommand.Parameters.AddWithValue("@FormName", "GSTR1A");
                    objGstr1ID = mycommand.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    mycommand = new MySqlCommand("Delete from formgstr1exportinv " +
                        " where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    mycommand.Parameters.AddWithValue("@Gstr1Id", objGstr1ID);
                    mycommand.ExecuteNonQuery();
                }

                string sqlQryhsnOutward = "Select * from formgstr1exportinv " +
                        " where Gstr1Id=@Gstr1Id";

                mycommand = new MySqlCommand(sqlQryhsnOutward, cnGST);
                MySqlDataAdapter mAdapter = new MySqlDataAdapter(sqlQryhsnOutward, cnGST);
                mAdapter.SelectCommand.Parameters.AddWithValue("@Gstr1Id", objGstr1ID);
                DataTable dt = new DataTable("formgstr1exportinv");
                // The duplicate check below reads the ExportType and InvoiceNo columns of this
                // snapshot.
                mAdapter.Fill(dt);

                DataTable distExpTable = expTable.DefaultView.ToTable(

                         /*distinct*/ true,

                         "F1", "F2", "F3", "F4", "F5", "F6", "F7");
                //sort based on tax rate
                expTable.DefaultView.Sort = "F9 Asc";

                double igstAmt = 0.0;

                foreach (DataRow dr in distExpTable.Rows)
                {
                    dblRate = null;
                    igstAmt = 0.0;
                    dblTaxableVal = 0.0;

                    //Find the records from the excel based on 
                    //export type, inv no, inv date, inv value, port code, shipping bill no and date.
                    string sFilter = "F1= '" + dr[0] + "' AND F2= '" + dr[1] + "' AND F3= '"
                        + dr[2] + "' AND F4= '" + dr[3] + "' AND Isnull(F5,'')= '" +
                        dr[4] + "' AND IsNull(F6,'')= '" + dr[5] + "' AND Isnull(F7,'') = '" + dr[6] + "'";

                    DataRow[] foundRows = expTable.Select(sFilter);

                    //create a new table to marge sum based 
                    //on the rate for taxable value and integrated amount

                    DataTable dtSum = expTable.Clone();
                    // F9 is retyped for the rate filter, and F10 and F11 for the sums. F8 keeps
                    // its sheet type and is read row by row below.
                    dtSum.Columns["F9"].DataType = typeof(double);
                    dtSum.Columns["F10"].DataType = typeof(double);
                    dtSum.Columns["F11"].DataType = typeof(double);

                    foreach (DataRow drSum in foundRows)
                    {
                        dtSum.ImportRow(drSum);
                    }

                    //Marge data with the tax rate
                    foreach (DataRow drexp in foundRows)
                    {
                        // Same one-row-per-rate rule as the other layouts, keyed on the rate at
                        // index 8 (F9) instead of index 7.
                        if (dblRate != drexp[8].ToString() && Array.FindIndex(foundRows, r => r[8].ToString() == drexp[8].ToString()) == Array.IndexOf(foundRows, drexp) && dt.Select("ExportType='" + drexp[0].ToString() + "' and InvoiceNo= '" + drexp[1].ToString() + "'").Length == 0)
                        {
                            dblRate = drexp[8].ToString();
                            igstAmt = 0.0;
                            dblTaxableVal = 0.0;


                            // Sums F10 and F11 over the rows of this rate; a blank rate selects
                            // the rows where F9 is null.
                            if (!Convert.IsDBNull(dtSum.Compute("Sum(F10)", drexp[8].ToString() == "" ? "F9 IS NULL" : "F9=" + drexp[8].ToString())))
                            {
                                dblTaxableVal = Convert.ToDouble(dtSum.Compute("Sum(F10)", drexp[8].ToString() == "" ? "F9 IS NULL" : "F9=" + drexp[8].ToString()));
                            }
                            if (!Convert.IsDBNull(dtSum.Compute("Sum(F11)", drexp[8].ToString() == "" ? "F9 IS NULL" : "F9=" + drexp[8].ToString())))
                            {
                                igstAmt = Convert.ToDouble(dtSum.Compute("Sum(F11)", drexp[8].ToString() == "" ? "F9 IS NULL" : "F9=" + drexp[8].ToString()));
                            }

                            mycommand = new MySqlCommand("Insert Into formgstr1exportinv (Gstr1Id,ExportType,InvoiceNo,InvoiceDate,InvoiceValue,ShippingBillNo,ShippingBillDate,ShippingBillPortCode,Rate,TaxableValue,IGSTAmt,InvCessAmt,DifferentialPercent) values (@Gstr1Id,@ExportType,@InvoiceNo,@InvoiceDate,@InvoiceValue,@ShippingBillNo,@ShippingBillDate,@ShippingBillPortCode,@Rate,@TaxableValue,@IGSTAmt,@InvCessAmt,@DifferentialPercent)", cnGST);
                            mycommand.Parameters.AddWithValue("@Gstr1Id", objGstr1ID);
                            mycommand.Parameters.AddWithValue("@ExportType", drexp[0].ToString().Trim());
                            mycommand.Parameters.AddWithValue("@InvoiceNo", drexp[1].ToString().Trim());
                            if (drexp[2].ToString().Contains("/") || drexp[2].ToString().Contains("-"))
                            {
                                mycommand.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(drexp[2]));
                            }
                            else if (string.IsNullOrEmpty(drexp[2].ToString()))
                            {
                                mycommand.Parameters.AddWithValue("@InvoiceDate", drexp[2]);
                            }
                            else
                            {
                                mycommand.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(drexp[2].ToString())));
                            }

                            mycommand.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(drexp[3].ToString()) ? 0 : drexp[3]));
                            mycommand.Parameters.AddWithValue("@ShippingBillNo", drexp[5].ToString().Trim());
                            if (drexp[6].ToString().Contains("/") || drexp[6].ToString().Contains("-"))
                            {
                                mycommand.Parameters.AddWithValue("@ShippingBillDate", Convert.ToDateTime(drexp[6]));
                            }
                            else if (string.IsNullOrEmpty(drexp[6].ToString()))
                            {
                                mycommand.Parameters.AddWithValue("@ShippingBillDate", drexp[6]);
                            }
                            else
                            {
                                mycommand.Parameters.AddWithValue("@ShippingBillDate", DateTime.FromOADate(Convert.ToDouble(drexp[6].ToString())));
                            }
                            mycommand.Parameters.AddWithValue("@ShippingBillPortCode", drexp[4]);

                            if (drexp[8].ToString() != "" && drexp[0].ToString().ToUpper() != "WOPAY")
                            {
                                dblRate = drexp[8].ToString();
                            }
                            else
                            {
                                dblRate = "0";
                            }
                            mycommand.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            mycommand.Parameters.AddWithValue("@Rate", dblRate);
                            // A blank, single-space or "0" applicable percent counts as 1, so the
                            // IGST is the plain rate share; any other value multiplies it as
                            // given. Example: rate 18, a taxable total of 1000 and a cell of 0.65
                            // give 18 × 1000 / 100 × 0.65 = 117.
                            double dblApplicablePct = (drexp[7].ToString() == "" || drexp[7].ToString() == " " || drexp[7].ToString() == "0") ? 1 : Convert.ToDouble(drexp[7]);
                            mycommand.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal) / 100 * dblApplicablePct);
                            mycommand.Parameters.AddWithValue("@InvCessAmt", igstAmt);
                            // The same three blank-like values store no DifferentialPercent; any
                            // other value is stored as a double.
                            if (drexp[7].ToString() == "" || drexp[7].ToString() == " " || drexp[7].ToString() == "0")
                            {
                                mycommand.Parameters.AddWithValue("@DifferentialPercent", null);
                            }
                            else
                            {
                                mycommand.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(drexp[7].ToString()) ? 0 : drexp[7]));
                            }

                            mycommand.ExecuteNonQuery();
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
                strError += "EXP,";
                return false;
            }
        }

        /// <summary>
        /// Reads the "expa" worksheet of wb and names its columns by position. It then hands the
        /// table to ImpGSTR1AexpaWithDP, ImpGSTR1AexpaWithoutDP or ImpGSTR1AexpaOld according to
        /// the header text found in column F10.
        /// </summary>
        public bool ImpGSTR1Aexpa()
        {
            // Get the data from the worksheet
            Syncfusion.XlsIO.IWorksheet sheet1 = wb.Worksheets["expa"];
            // With ExcelExportDataTableOptions.None the header rows are exported as ordinary data
            // rows, which lets the F10 search below find header text.
            DataTable sheetTable1 = sheet1.ExportDataTable(sheet1.UsedRange, Syncfusion.XlsIO.ExcelExportDataTableOptions.None);

            // Column n (zero-based) becomes F{n+1}, so the first column is F1 and the tenth is
            // F10, whatever the sheet's headers say. The layout test below refers to columns only
            // by these names.
            for (int n = 0; n < sheetTable1.Columns.Count; n++)
            {
                sheetTable1.Columns[n].ColumnName = String.Format("F{0}", n + 1);
            }

            string val449 = "";
            // A row with 'Applicable % of Tax Rate' in F10 makes the layout "DP"; failing that, a
            // 'Rate' header in F10 makes it "WODP". With neither, val449 stays empty and the old
            // routine runs. The DP text is checked first, so a sheet holding both counts as DP.
            if (sheetTable1.Select("F10 = 'Applicable % of Tax Rate'").Length != 0)
            {
                val449 = "DP";
            }
            else if (sheetTable1.Select("F10 = 'Rate'").Length != 0)
            {
                val449 = "WODP";
            }
            if ((!string.IsNullOrEmpty(val449) && val449 == "DP"))
            {
                ImpGSTR1AexpaWithDP(sheetTable1);
            }
           else if((!string.IsNullOrEmpty(val449) && val449 == "WODP"))
            {
                ImpGSTR1AexpaWithoutDP(sheetTable1);
            }
            else
            {
                ImpGSTR1AexpaOld(sheetTable1);

            }

            // Returns true whenever no exception escapes, whatever the chosen routine returned.
            return true;
        }
        #endregion
    }
}
