/*
 * Loads export amendment rows from a GSTR1 workbook into the formgstr1exportinvamedment table, and
 * picks an advances importer from the sheet's headings. The three export importers differ in
 * column layout and in whether cess and a differential percentage are stored. Each one drops
 * heading rows and finds or creates the FormGstr1 header for TPClientID and filingPeriod. It then
 * opens a transaction on cnGST, may clear earlier rows, and inserts one row per invoice and rate
 * with summed amounts. They share the connection, AppendON, the strError list of failed sheets,
 * and dblRate and dblTaxableVal, which are reset for each group.
 */
using MySql.Data.MySqlClient;
using Notifications.Wpf;
using Syncfusion.XlsIO;
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;

namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, System.ComponentModel.INotifyPropertyChanged
    {
        #region gstr1 part
        /// <summary>
        /// Column layout read here: F1 export type, F2 and F3 original invoice number and date, F4
        /// and F5 invoice number and date, F6 invoice value, F7 port code, F8 shipping bill number,
        /// F9 its date, F10 rate, F11 taxable value and F12 cess. Returns true after the commit and
        /// false after any exception, including a sheet that holds only headings.
        /// </summary>
        public bool ImpGSTR1expaWithoutDP(DataTable expaMainTable, string formName = "GSTR1")
        {
            // Stays null until the transaction starts, so the catch block rolls back only when a
            // transaction exists; a failure in the lookup or the header insert leaves nothing to
            // roll back.
            MySqlTransaction tx = null;
            try
            {

                DataTable dtExpa = new DataTable();
                // Drops blank and heading rows by the text in F1. When no row remains,
                // CopyToDataTable throws, so a sheet with only headings ends in the catch block
                // and returns false.
                dtExpa = expaMainTable.Select("(F1 IS NOT NULL AND F1 <> 'Export Type' AND F1 <>'Summary For EXPA')").CopyToDataTable();
                // Opened only when closed and not closed again here, so the connection stays open
                // for the caller's next import.
                if (cnGST.State == ConnectionState.Closed) cnGST.Open();
                MySqlCommand cmd = new MySqlCommand();
                // Looks up the saved-data header of this client and period. A GSTR1A import
                // matches only GSTR1A headers, and any other form name matches all the rest.
                // ExecuteScalar takes the first row, so with several headers the lowest Gstr1Id is
                // used.
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName " + (formName == "GSTR1A" ? "=" : "!=") + " 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object out_txnid = cmd.ExecuteScalar();
                // No header yet, so one is created with zero turnovers and empty version, hash and
                // mode. This runs before BeginTransaction, so a later rollback leaves the new
                // header in place.
                if (out_txnid == null)
                {
                    // Both statements run in one command, and ExecuteScalar returns the id just
                    // generated, which becomes the Gstr1Id of every insert below.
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
                    cmd.Parameters.AddWithValue("@FormName", formName);
                    out_txnid = cmd.ExecuteScalar();
                }
                // Started only after the header id is known, so the delete and the inserts commit
                // or roll back as one unit.
                tx = cnGST.BeginTransaction();
                // Replace mode clears this header's rows except those whose ctlUploadFlag is 'U';
                // append mode keeps every existing row.
                if (AppendON == false)
                {
                    cmd = new MySqlCommand("Delete from formgstr1exportinvamedment  where Gstr1Id=" + out_txnid + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.ExecuteNonQuery();
                }
                string sTableSchema = "Select * from formgstr1exportinvamedment  where Gstr1Id=" + out_txnid + "";
                cmd = new MySqlCommand(sTableSchema, cnGST);
                MySqlDataAdapter da = new MySqlDataAdapter(sTableSchema, cnGST);
                DataTable affectedrows = new DataTable("formgstr1exportinvamedment");
                // Snapshot of the rows left after the delete, read once before the loop. Its
                // ExportType and InvoiceNo pairs are the invoices that must not be inserted again;
                // rows inserted by the loop are not added to it.
                da.Fill(affectedrows);
                // Distinct combinations of the invoice-level columns F1 to F9 form the groups.
                // Rate, taxable value and cess are left out, so two sheet rows of one invoice at
                // rates 5 and 12 fall into one group.
                DataTable dt = dtExpa.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F8", "F9");
                dtExpa.DefaultView.Sort = "F10 Asc";
                // Cess total for the current rate; reset with the other totals at every group and
                // every rate so that no value carries over.
                double dlTax = 0;
                foreach (DataRow dr in dt.Rows)
                {
                    // dblRate and dblTaxableVal are not declared in this method; they are reset
                    // here so each group starts from empty totals.
                    dblRate = "";
                    dlTax = 0;
                    dblTaxableVal = 0;
                    string sExpression;
                    // Finds the sheet rows of this group. F1, F2, F4 and F7 to F9 go through
                    // Isnull, so a blank cell matches an empty string; F3, F5 and F6 are compared
                    // directly.
                    sExpression = "Isnull(F1,'')= '" + dr[0] + "' AND Isnull(F2,'')= '" + dr[1] + "' AND F3= '" + dr[2] + "' AND Isnull(F4,'')= '" + dr[3] + "' AND F5= '" + dr[4] + "' AND F6= '" + dr[5] + "' AND Isnull(F7,'')= '" + dr[6].ToString() + "' AND IsNull(F8,'')= '" + dr[7].ToString() + "' AND Isnull(F9,'') = '" + dr[8].ToString() + "'";
                    DataRow[] foundRows1;
                    foundRows1 = dtExpa.Select(sExpression);

                    // An empty copy of the schema with the rate, taxable and cess columns retyped
                    // to Double. A column type can change only while the table has no rows, which
                    // is why this comes before the import. The change lets Sum add numbers and
                    // lets a filter such as F10=5 compare numerically.
                    DataTable dt1 = dtExpa.Clone();
                    dt1.Columns["F10"].DataType = typeof(Double);
                    dt1.Columns["F11"].DataType = typeof(Double);
                    dt1.Columns["F12"].DataType = typeof(Double);
                    foreach (DataRow dr2 in foundRows1)
                    {
                        // ImportRow converts each cell to the new column types. A cell that is not
                        // a number throws and sends the whole import to the catch block.
                        dt1.ImportRow(dr2);

                    }
                    // A row is processed only when it is the first row of its group with that rate
                    // text, so each distinct rate yields one insert. With rates 5, 5 and 12 in a
                    // group, the first and third rows insert, and the second is skipped because
                    // its amounts are already in the first row's totals. The second test skips the
                    // invoice when the snapshot already holds its export type and invoice number.
                    foreach (DataRow dr1 in foundRows1)
                    {

                        //Added on 19-01-2019 to skip records for repeated Invoice No. and Export Type
                        if (foundRows1.First(r => r[9].ToString() == dr1[9].ToString()) == dr1 && affectedrows.Select("ExportType='" + dr1[0].ToString() + "' and InvoiceNo= '" + dr1[3].ToString() + "'").Length == 0)
                        {
                            // Overwritten below by the WOPAY rule before it is stored.
                            dblRate = dr1[9].ToString();
                            dlTax = 0;
                            dblTaxableVal = 0;
                            // Sums taxable value over the group's rows with this rate, or over the
                            // rows with no rate when the rate cell is blank. Compute gives DBNull
                            // when no row has a value, and the total then stays 0. For example,
                            // taxable cells of 100 and 300 at rate 5 give 400.
                            if (!Convert.IsDBNull(dt1.Compute("Sum(F11)", dr1[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr1[9].ToString() + "")))
                            {
                                dblTaxableVal = Convert.ToDouble(dt1.Compute("Sum(F11)", dr1[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr1[9].ToString() + ""));

                            }
                            if (!Convert.IsDBNull(dt1.Compute("Sum(F12)", dr1[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr1[9].ToString() + "")))
                            {
                                // Cess is summed the same way, per rate within the group. It
                                // stays 0 only when no row of the rate has a cess value.
                                dlTax = Convert.ToDouble(dt1.Compute("Sum(F12)", dr1[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr1[9].ToString() + ""));

                            }

                            // One table row per invoice and rate. The invoice columns repeat in
                            // each of these rows, while rate, taxable value, IGST and cess belong
                            // to that rate.
                            cmd = new MySqlCommand("Insert Into formgstr1exportinvamedment (Gstr1Id,ExportType,OriginalInvoiceNo,OriginalInvoiceDate,InvoiceNo,InvoiceDate,InvoiceValue,ShippingBillNo,ShippingBillDate,ShippingBillPortCode,Rate,TaxableValue,IGSTAmt,InvCessAmt) values (@Gstr1Id,@ExportType,@OriginalInvoiceNo,@OriginalInvoiceDate,@InvoiceNo,@InvoiceDate,@InvoiceValue,@ShippingBillNo,@ShippingBillDate,@ShippingBillPortCode,@Rate,@TaxableValue,@IGSTAmt,@InvCessAmt)", cnGST);
                            cmd.Parameters.AddWithValue("@Gstr1Id", out_txnid);
                            cmd.Parameters.AddWithValue("@ExportType", dr1[0].ToString().Trim());


                            cmd.Parameters.AddWithValue("@OriginalInvoiceNo", dr1[1].ToString().Trim());
                            // Dates arrive as text or as numbers. Text with a slash or hyphen is
                            // parsed by Convert.ToDateTime under the current culture, and an empty
                            // cell is passed as it is. Anything else is read as a spreadsheet day
                            // number through DateTime.FromOADate, and a value there that is not
                            // numeric throws.
                            if (dr1[2].ToString().Contains("/") || dr1[2].ToString().Contains("-"))
                                cmd.Parameters.AddWithValue("@OriginalInvoiceDate", Convert.ToDateTime(dr1[2]));
                            else if (string.IsNullOrEmpty(dr1[2].ToString()))
                                cmd.Parameters.AddWithValue("@OriginalInvoiceDate", dr1[2]);
                            else
                                cmd.Parameters.AddWithValue("@OriginalInvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr1[2].ToString())));

                            cmd.Parameters.AddWithValue("@InvoiceNo", dr1[3].ToString().Trim());
                            // The same three-way date rule, applied to the invoice date in F5.
                            if (dr1[4].ToString().Contains("/") || dr1[4].ToString().Contains("-"))
                                cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr1[4]));
                            else if (string.IsNullOrEmpty(dr1[4].ToString()))
                                cmd.Parameters.AddWithValue("@InvoiceDate", dr1[4]);
                            else
                                cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr1[4].ToString())));

                            // A blank invoice value is stored as 0. Any other value must convert
                            // to a number, or the import fails.
                            cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(dr1[5].ToString()) ? 0 : dr1[5]));
                            // Sheet order differs from table order here: F8 is the shipping bill
                            // number, while the port code comes from F7.
                            cmd.Parameters.AddWithValue("@ShippingBillNo", dr1[7].ToString().Trim());
                            if (dr1[8].ToString().Contains("/") || dr1[8].ToString().Contains("-"))
                                cmd.Parameters.AddWithValue("@ShippingBillDate", Convert.ToDateTime(dr1[8]));
                            else if (string.IsNullOrEmpty(dr1[8].ToString()))
                                cmd.Parameters.AddWithValue("@ShippingBillDate", dr1[8]);
                            else
                                cmd.Parameters.AddWithValue("@ShippingBillDate", DateTime.FromOADate(Convert.ToDouble(dr1[8].ToString())));

                            // The port code is passed as the raw cell value, without trimming.
                            cmd.Parameters.AddWithValue("@ShippingBillPortCode", dr1[6]);

                            // WOPAY exports and a blank rate are stored at rate 0, so IGST becomes
                            // 0. This also sets dblRate to "0".
                            if (dr1[9].ToString() != "" && dr1[0].ToString().ToUpper() != "WOPAY")
                            { dblRate = dr1[9].ToString(); }
                            else
                            { dblRate = "0"; }

                            cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            cmd.Parameters.AddWithValue("@Rate", dblRate);
                            // Computed from the rate after the WOPAY rule, so a WOPAY line stores
                            // 0. For example, rate 12 on a taxable total of 250 gives 30.
                            cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                            cmd.Parameters.AddWithValue("@InvCessAmt", dlTax);

                            // Runs once for each distinct rate of an invoice. An exception here
                            // abandons the remaining groups as well.
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                // Reached only after every group is written, so the sheet's rows are stored
                // together or, through the rollback below, not at all. A header created above
                // remains either way.
                tx.Commit();
                return true;

            }
            catch (Exception ex)
            {
                // A failing rollback is ignored, so the exception that caused it is the one
                // logged.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // The failure is logged and "EXPA," is appended so the caller can list the failed
                // sheets. The delete and the rows inserted before the exception are rolled back.
                Logger.DBError(ex, prgBar);
                strError = strError + "EXPA,";
                return false;
            }
        }

        /// <summary>
        /// Method to import GSTR1 Exports data.
        /// </summary>
        /// <returns>whether import is success or failed.</returns>
        public bool ImpGSTR1expaOld(DataTable expaMainTable, string formName = "GSTR1")
        {
            // Older layout without a cess column: F10 is the rate and F11 the taxable value, and
            // only these two are summed and stored. Otherwise it follows the steps of the method
            // above.
            MySqlTransaction tx = null;
            try
            {

                DataTable dtExpa = new DataTable();
                // The same heading filter applies. A sheet with only headings throws in
                // CopyToDataTable and returns false.
                dtExpa = expaMainTable.Select("(F1 IS NOT NULL AND F1 <> 'Export Type' AND F1 <>'Summary For EXPA')").CopyToDataTable();
                if (cnGST.State == ConnectionState.Closed) cnGST.Open();
                MySqlCommand cmd = new MySqlCommand();
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName " + (formName == "GSTR1A" ? "=" : "!=") + " 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object out_txnid = cmd.ExecuteScalar();
                // Creates the header when the lookup found none. It is written outside the
                // transaction.
                if (out_txnid == null)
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
                    cmd.Parameters.AddWithValue("@FormName", formName);
                    out_txnid = cmd.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // Replace mode keeps only rows flagged 'U', so the snapshot below then holds
                    // just those rows.
                    cmd = new MySqlCommand("Delete from formgstr1exportinvamedment  where Gstr1Id=" + out_txnid + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.ExecuteNonQuery();
                }
                string sTableSchema = "Select * from formgstr1exportinvamedment  where Gstr1Id=" + out_txnid + "";
                cmd = new MySqlCommand(sTableSchema, cnGST);
                MySqlDataAdapter da = new MySqlDataAdapter(sTableSchema, cnGST);
                DataTable affectedrows = new DataTable("formgstr1exportinvamedment");
                // Existing ExportType and InvoiceNo pairs, read once, are used to skip invoices
                // already stored.
                da.Fill(affectedrows);
                // Groups on F1 to F9, so the rows of one group differ only in rate and taxable
                // value.
                DataTable dt = dtExpa.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F8", "F9");
                dtExpa.DefaultView.Sort = "F10 Asc";

                foreach (DataRow dr in dt.Rows)
                {
                    dblRate = "";

                    dblTaxableVal = 0;
                    string sExpression;
                    // Unlike the method above, F1 to F6 are compared directly here, and only F7 to
                    // F9 go through Isnull.
                    sExpression = "F1= '" + dr[0] + "' AND F2= '" + dr[1] + "' AND F3= '" + dr[2] + "' AND F4= '" + dr[3] + "' AND F5= '" + dr[4] + "' AND F6= '" + dr[5] + "' AND Isnull(F7,'')= '" + dr[6].ToString() + "' AND IsNull(F8,'')= '" + dr[7].ToString() + "' AND Isnull(F9,'') = '" + dr[8].ToString() + "'";
                    DataRow[] foundRows1;
                    foundRows1 = dtExpa.Select(sExpression);

                    // Only the rate and taxable columns are retyped, before any row is imported,
                    // because this layout has no cess to sum.
                    DataTable dt1 = dtExpa.Clone();
                    dt1.Columns["F10"].DataType = typeof(Double);
                    dt1.Columns["F11"].DataType = typeof(Double);
                    foreach (DataRow dr2 in foundRows1)
                    {
                        dt1.ImportRow(dr2);

                    }
                    // One insert per distinct rate text in the group, and none when the snapshot
                    // already holds the invoice's export type and number.
                    foreach (DataRow dr1 in foundRows1)
                    {

                        //Added on 19-01-2019 to skip records for repeated Invoice No. and Export Type
                        if (foundRows1.First(r => r[9].ToString() == dr1[9].ToString()) == dr1 && affectedrows.Select("ExportType='" + dr1[0].ToString() + "' and InvoiceNo= '" + dr1[3].ToString() + "'").Length == 0)
                        {
                            dblRate = dr1[9].ToString();

                            dblTaxableVal = 0;
                            // Taxable total for this rate, or for rows without a rate. It stays 0
                            // when Compute returns DBNull.
                            if (!Convert.IsDBNull(dt1.Compute("Sum(F11)", dr1[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr1[9].ToString() + "")))
                            {
                                dblTaxableVal = Convert.ToDouble(dt1.Compute("Sum(F11)", dr1[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr1[9].ToString() + ""));

                            }
                            if (!Convert.IsDBNull(dt1.Compute("Sum(F11)", dr1[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr1[9].ToString() + "")))
                            {
                                dblTaxableVal = Convert.ToDouble(dt1.Compute("Sum(F11)", dr1[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr1[9].ToString() + ""));

                            }
                            // Rows from this layout carry no cess, so the column list omits
                            // InvCessAmt.
                            cmd = new MySqlCommand("Insert Into formgstr1exportinvamedment (Gstr1Id,ExportType,OriginalInvoiceNo,OriginalInvoiceDate,InvoiceNo,InvoiceDate,InvoiceValue,ShippingBillNo,ShippingBillDate,ShippingBillPortCode,Rate,TaxableValue,IGSTAmt) values (@Gstr1Id,@ExportType,@OriginalInvoiceNo,@OriginalInvoiceDate,@InvoiceNo,@InvoiceDate,@InvoiceValue,@ShippingBillNo,@ShippingBillDate,@ShippingBillPortCode,@Rate,@TaxableValue,@IGSTAmt)", cnGST);
                            cmd.Parameters.AddWithValue("@Gstr1Id", out_txnid);
                            cmd.Parameters.AddWithValue("@ExportType", dr1[0].ToString().Trim());


                            cmd.Parameters.AddWithValue("@OriginalInvoiceNo", dr1[1].ToString().Trim());
                            // Text with a slash or hyphen is parsed, a blank cell passes through,
                            // and other values are read as spreadsheet day numbers.
                            if (dr1[2].ToString().Contains("/") || dr1[2].ToString().Contains("-"))
                                cmd.Parameters.AddWithValue("@OriginalInvoiceDate", Convert.ToDateTime(dr1[2]));
                            else if (string.IsNullOrEmpty(dr1[2].ToString()))
                                cmd.Parameters.AddWithValue("@OriginalInvoiceDate", dr1[2]);
                            else
                                cmd.Parameters.AddWithValue("@OriginalInvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr1[2].ToString())));


                            cmd.Parameters.AddWithValue("@InvoiceNo", dr1[3].ToString().Trim());

                            if (dr1[4].ToString().Contains("/") || dr1[4].ToString().Contains("-"))
                                cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr1[4]));
                            else if (string.IsNullOrEmpty(dr1[4].ToString()))
                                cmd.Parameters.AddWithValue("@InvoiceDate", dr1[4]);
                            else
                                cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr1[4].ToString())));



                            // A blank invoice value becomes 0.
                            cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(dr1[5].ToString()) ? 0 : dr1[5]));
                            cmd.Parameters.AddWithValue("@ShippingBillNo", dr1[7].ToString().Trim());
                            if (dr1[8].ToString().Contains("/") || dr1[8].ToString().Contains("-"))
                                cmd.Parameters.AddWithValue("@ShippingBillDate", Convert.ToDateTime(dr1[8]));
                            else if (string.IsNullOrEmpty(dr1[8].ToString()))
                                cmd.Parameters.AddWithValue("@ShippingBillDate", dr1[8]);
                            else
                                cmd.Parameters.AddWithValue("@ShippingBillDate", DateTime.FromOADate(Convert.ToDouble(dr1[8].ToString())));

                            cmd.Parameters.AddWithValue("@ShippingBillPortCode", dr1[6]);

                            // A blank rate or a WOPAY export stores rate 0 and therefore IGST 0.
                            if (dr1[9].ToString() != "" && dr1[0].ToString().ToUpper() != "WOPAY")
                            { dblRate = dr1[9].ToString(); }
                            else
                            { dblRate = "0"; }

                            cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            cmd.Parameters.AddWithValue("@Rate", dblRate);
                            // For example, rate 18 on a taxable total of 200 gives 36.
                            cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);

                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                // Commits after all groups, so a failure in any group undoes every insert of this
                // run.
                tx.Commit();
                return true;

            }
            catch (Exception ex)
            {
                // Rollback errors are ignored so that the original exception is logged.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // Logged and marked "EXPA,". Rows already inserted are rolled back, and so is the
                // delete.
                Logger.DBError(ex, prgBar);
                strError = strError + "EXPA,";
                return false;
            }
        }

        /// <summary>
        /// Layout with a differential percentage column: F10 holds the percentage, F11 the rate,
        /// F12 taxable value and F13 cess. Every rate and amount index is therefore one higher than
        /// in the methods above. It also stores DifferentialPercent and scales IGST by it.
        /// </summary>
        public bool ImpGSTR1expaWithDP(DataTable expaMainTable, string formName = "GSTR1")
        {
            MySqlTransaction tx = null;
            try
            {

                DataTable dtExpa = new DataTable();
                // The same heading filter. An empty result throws and returns false.
                dtExpa = expaMainTable.Select("(F1 IS NOT NULL AND F1 <> 'Export Type' AND F1 <>'Summary For EXPA')").CopyToDataTable();
                if (cnGST.State == ConnectionState.Closed) cnGST.Open();
                MySqlCommand cmd = new MySqlCommand();
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName " + (formName == "GSTR1A" ? "=" : "!=") + " 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object out_txnid = cmd.ExecuteScalar();
                // Creates the header when none exists. It is written outside the transaction.
                if (out_txnid == null)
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
                    cmd.Parameters.AddWithValue("@FormName", formName);
                    out_txnid = cmd.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // Replace mode keeps only rows flagged 'U'.
                    cmd = new MySqlCommand("Delete from formgstr1exportinvamedment  where Gstr1Id=" + out_txnid + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.ExecuteNonQuery();
                }
                string sTableSchema = "Select * from formgstr1exportinvamedment  where Gstr1Id=" + out_txnid + "";
                cmd = new MySqlCommand(sTableSchema, cnGST);
                MySqlDataAdapter da = new MySqlDataAdapter(sTableSchema, cnGST);
                DataTable affectedrows = new DataTable("formgstr1exportinvamedment");
                // Existing ExportType and InvoiceNo pairs, read once before the loop.
                da.Fill(affectedrows);
                // The percentage in F10 is not part of the group key. Rows of one invoice split by
                // rate, and each rate uses the percentage on its first row.
                DataTable dt = dtExpa.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F8", "F9");
                dtExpa.DefaultView.Sort = "F11 Asc";
                double dlTax = 0;
                foreach (DataRow dr in dt.Rows)
                {
                    dblRate = "";
                    dlTax = 0;
                    dblTaxableVal = 0;
                    string sExpression;
                    // F1 to F6 are compared directly, and F7 to F9 through Isnull.
                    sExpression = "F1= '" + dr[0] + "' AND F2= '" + dr[1] + "' AND F3= '" + dr[2] + "' AND F4= '" + dr[3] + "' AND F5= '" + dr[4] + "' AND F6= '" + dr[5] + "' AND Isnull(F7,'')= '" + dr[6].ToString() + "' AND IsNull(F8,'')= '" + dr[7].ToString() + "' AND Isnull(F9,'') = '" + dr[8].ToString() + "'";
                    DataRow[] foundRows1;
                    foundRows1 = dtExpa.Select(sExpression);

                    DataTable dt1 = dtExpa.Clone();
                    // Rate, taxable value and cess are retyped to Double for Sum and for the
                    // numeric rate filter. F10 keeps its read type, which is why the percentage is
                    // tested as text below.
                    dt1.Columns["F11"].DataType = typeof(Double);
                    dt1.Columns["F12"].DataType = typeof(Double);
                    dt1.Columns["F13"].DataType = typeof(Double);
                    foreach (DataRow dr2 in foundRows1)
                    {
                        dt1.ImportRow(dr2);

                    }
                    // The first row of each distinct rate text in F11 inserts once, unless the
                    // snapshot already holds the invoice.
                    foreach (DataRow dr1 in foundRows1)
                    {

                        //Added on 19-01-2019 to skip records for repeated Invoice No. and Export Type
                        if (foundRows1.First(r => r[10].ToString() == dr1[10].ToString()) == dr1 && affectedrows.Select("ExportType='" + dr1[0].ToString() + "' and InvoiceNo= '" + dr1[3].ToString() + "'").Length == 0)
                        {
                            dblRate = dr1[10].ToString();
                            dlTax = 0;
                            dblTaxableVal = 0;
                            // Taxable total from F12 over the rows whose F11 equals this rate, or
                            // whose F11 is null when the rate is blank.
                            if (!Convert.IsDBNull(dt1.Compute("Sum(F12)", dr1[10].ToString() == "" ? "F11 IS NULL" : "F11=" + dr1[10].ToString() + "")))
                            {
                                dblTaxableVal = Convert.ToDouble(dt1.Compute("Sum(F12)", dr1[10].ToString() == "" ? "F11 IS NULL" : "F11=" + dr1[10].ToString() + ""));

                            }
                            // Cess total from F13 for the same rows. It stays 0 when Compute
                            // returns DBNull.
                            if (!Convert.IsDBNull(dt1.Compute("Sum(F13)", dr1[10].ToString() == "" ? "F11 IS NULL" : "F11=" + dr1[10].ToString() + "")))
                            {
                                dlTax = Convert.ToDouble(dt1.Compute("Sum(F13)", dr1[10].ToString() == "" ? "F11 IS NULL" : "F11=" + dr1[10].ToString() + ""));

                            }

                            // Adds InvCessAmt and DifferentialPercent to the columns written by
                            // the older layout.
                            cmd = new MySqlCommand("Insert Into formgstr1exportinvamedment (Gstr1Id,ExportType,OriginalInvoiceNo,OriginalInvoiceDate,InvoiceNo,InvoiceDate,InvoiceValue,ShippingBillNo,ShippingBillDate,ShippingBillPortCode,Rate,TaxableValue,IGSTAmt,InvCessAmt,DifferentialPercent) values (@Gstr1Id,@ExportType,@OriginalInvoiceNo,@OriginalInvoiceDate,@InvoiceNo,@InvoiceDate,@InvoiceValue,@ShippingBillNo,@ShippingBillDate,@ShippingBillPortCode,@Rate,@TaxableValue,@IGSTAmt,@InvCessAmt,@DifferentialPercent)", cnGST);
                            cmd.Parameters.AddWithValue("@Gstr1Id", out_txnid);
                            cmd.Parameters.AddWithValue("@ExportType", dr1[0].ToString().Trim());


                            cmd.Parameters.AddWithValue("@OriginalInvoiceNo", dr1[1].ToString().Trim());
                            if (dr1[2].ToString().Contains("/") || dr1[2].ToString().Contains("-"))
                                cmd.Parameters.AddWithValue("@OriginalInvoiceDate", Convert.ToDateTime(dr1[2]));
                            else if (string.IsNullOrEmpty(dr1[2].ToString()))
                                cmd.Parameters.AddWithValue("@OriginalInvoiceDate", dr1[2]);
                            else
                                cmd.Parameters.AddWithValue("@OriginalInvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr1[2].ToString())));

                            cmd.Parameters.AddWithValue("@InvoiceNo", dr1[3].ToString().Trim());
                            if (dr1[4].ToString().Contains("/") || dr1[4].ToString().Contains("-"))
                                cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr1[4]));
                            else if (string.IsNullOrEmpty(dr1[4].ToString()))
                                cmd.Parameters.AddWithValue("@InvoiceDate", dr1[4]);
                            else
                                cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr1[4].ToString())));

                            cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(dr1[5].ToString()) ? 0 : dr1[5]));
                            cmd.Parameters.AddWithValue("@ShippingBillNo", dr1[7].ToString().Trim());
                            if (dr1[8].ToString().Contains("/") || dr1[8].ToString().Contains("-"))
                                cmd.Parameters.AddWithValue("@ShippingBillDate", Convert.ToDateTime(dr1[8]));
                            else if (string.IsNullOrEmpty(dr1[8].ToString()))
                                cmd.Parameters.AddWithValue("@ShippingBillDate", dr1[8]);
                            else
                                cmd.Parameters.AddWithValue("@ShippingBillDate", DateTime.FromOADate(Convert.ToDouble(dr1[8].ToString())));

                            cmd.Parameters.AddWithValue("@ShippingBillPortCode", dr1[6]);

                            // The rate now comes from F11. A blank rate or a WOPAY export still
                            // stores rate 0.
                            if (dr1[10].ToString() != "" && dr1[0].ToString().ToUpper() != "WOPAY")
                            { dblRate = dr1[10].ToString(); }
                            else
                            { dblRate = "0"; }

                            cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            cmd.Parameters.AddWithValue("@Rate", dblRate);
                            // IGST is rate × taxable / 100, times the differential percentage when
                            // one is given. For example, 5 on 400 gives 20.
                            double dblApplicablePct = (dr1[9].ToString() == "" || dr1[9].ToString() == " " || dr1[9].ToString() == "0") ? 1 : Convert.ToDouble(dr1[9]);
                            // For example, rate 18, taxable 1000 and a percentage cell of 0.65
                            // give 18 × 1000 / 100 × 0.65 = 117. A blank, a single space or 0
                            // multiplies by 1 instead.
                            cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                            cmd.Parameters.AddWithValue("@InvCessAmt", dlTax);

                            // The same three values that select the factor 1 store a null
                            // parameter. Any other value is stored as its number.
                            if (dr1[9].ToString() == "" || dr1[9].ToString() == " " || dr1[9].ToString() == "0")
                            { cmd.Parameters.AddWithValue("@DifferentialPercent", null); }
                            else
                            { cmd.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(dr1[9].ToString()) ? 0 : dr1[9])); }

                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                // Commits after every group has been written.
                tx.Commit();
                return true;

            }
            catch (Exception ex)
            {
                // Rollback errors are ignored so that the original exception is logged.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // Logged and marked "EXPA,". Rows already inserted are rolled back, and so is the
                // delete.
                Logger.DBError(ex, prgBar);
                strError = strError + "EXPA,";
                return false;
            }
        }

        /// <summary>
        /// Method to import GSTR1 advances data.
        /// </summary>
        /// <returns>whether import is success or failed.</returns>
        public bool ImpGSTR1at()
        {
            #region at
            // Uses the worksheet named "at" in the workbook already held in wb.
            IWorksheet ws4 = wb.Worksheets["at"];

            // With no export options, the heading text stays in the rows of the table rather than
            // in the column names, and the layout check below searches those rows.
            DataTable dtAt = ws4.ExportDataTable(ws4.UsedRange, ExcelExportDataTableOptions.None);
            // Renames columns by position to F1, F2 and so on, the names used by the filter below
            // and by both importers.
            for (int i = 0; i < dtAt.Columns.Count; i++)
            {
                dtAt.Columns[i].ColumnName = string.Format("F{0}", i + 1);
            }
            // A row whose F2 reads 'Applicable % of Tax Rate' marks the layout with a differential
            // percentage. Any other sheet goes to the older importer.
            if (dtAt.Select("F2 = 'Applicable % of Tax Rate'").Length > 0)
            {
                // The result of this importer is discarded.
                ImpGSTR1atWithDP(dtAt);

            }
            else
            {
                // The result of this importer is discarded as well.
                ImpGSTR1atold(dtAt);
            }
            // Returns true whatever the chosen importer returned.
            return true;
            #endregion
        }
        #endregion
    }
}
