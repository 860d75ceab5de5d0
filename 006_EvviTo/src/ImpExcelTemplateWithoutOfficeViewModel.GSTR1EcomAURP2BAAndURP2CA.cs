/*
 * Imports two GSTR-1 worksheets into MySQL detail tables: the ecoaurp2c sheet through
 * ImpGSTR1ecoaurp2c and ImpGSTR1ECOMAURP2CA, and an already prepared table through
 * ImpGSTR1EcomAURP2BA. Each import method filters out header rows, finds or creates the saved
 * FormGstr1 header row for TPClientID and filingPeriod, then opens a transaction on cnGST. Unless
 * AppendON is set, it deletes the earlier detail rows that are not flagged 'U'. It then groups the
 * sheet rows, inserts one detail row per distinct rate in each group, and derives IGST or
 * CGST/SGST by comparing the place of supply with the first two characters of gstin. The instance
 * fields dblRate and dblTaxableVal are shared by both import methods as per-row working state and
 * are reset at the start of every group.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using EvviTo.API;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using Syncfusion.XlsIO;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.Controls;
using MySql.Data.MySqlClient;
namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, INotifyPropertyChanged
    {








        /// <summary>
        /// Imports the F-named rows of an amended B2B-style sheet into formgstr1ecomurptobadetail
        /// and returns true after a commit. Any exception makes it return false after a rollback
        /// and logging. Column positions carry the meaning: F1 is the recipient id, F3 and F4 are
        /// the original invoice number and date, F5 and F6 are the revised number and date, F7 is
        /// the invoice value, F8 is the type, F9 is the place of supply, and F10, F11 and F12 are
        /// the rate, taxable value and cess.
        /// </summary>
        public bool ImpGSTR1EcomAURP2BA(DataTable ecoaurp2baMainTable)
        {
            // Stays null until BeginTransaction succeeds, so the catch block rolls back only when
            // a transaction was actually opened.
            MySqlTransaction tx = null;
            try
            {
                DataTable b2baMainTable2 = new DataTable();
                // Keeps only rows with a recipient id and a revised invoice number, drops the two
                // header labels, and orders the rows by F5. CopyToDataTable throws when no row
                // survives the filter, so an empty sheet ends in the catch block and returns
                // false.
                b2baMainTable2 = ecoaurp2baMainTable.Select("F1 is Not NULL AND F1 <> 'Recipient GSTIN/UIN' and F5 IS NOT NULL and F5 <> 'Revised details'", "F5").CopyToDataTable();
                // The connection is opened only when it is closed, and this method leaves it open
                // for later callers.
                if (this.cnGST.State == ConnectionState.Closed)
                {
                    this.cnGST.Open();
                }
                MySqlCommand mysqlCmd = new MySqlCommand();
                int i = 0;
                // Finds the saved GSTR1 header row for this client and period. ExecuteScalar takes
                // the first row, so when several headers exist the lowest Gstr1Id is used. When
                // none exists it returns null.
                mysqlCmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", this.cnGST);
                mysqlCmd.Parameters.AddWithValue("@ClientId", TPClientID);
                mysqlCmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object Gstr1Id = mysqlCmd.ExecuteScalar();
                if (Gstr1Id is null)
                {
                    // Creates the header row and reads its new id in the same batch through
                    // LAST_INSERT_ID. This runs before the transaction begins, so a later rollback
                    // does not remove the header.
                    mysqlCmd = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", this.cnGST);
                    mysqlCmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    mysqlCmd.Parameters.AddWithValue("@GSTIN", gstin);
                    mysqlCmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    mysqlCmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    mysqlCmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    mysqlCmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    mysqlCmd.Parameters.AddWithValue("@AppVersion", "");
                    mysqlCmd.Parameters.AddWithValue("@HashCode", "");
                    mysqlCmd.Parameters.AddWithValue("@AppMode", "");
                    mysqlCmd.Parameters.AddWithValue("@FormName", "GSTR1");
                    Gstr1Id = mysqlCmd.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                // In replace mode, all earlier detail rows of this header are cleared except those
                // whose ctlUploadFlag is 'U'. In append mode, the existing rows stay and act as
                // the duplicate filter used below.
                if (AppendON == false)
                {
                    mysqlCmd = new MySqlCommand("Delete from formgstr1ecomurptobadetail  where Gstr1Id=" + Gstr1Id + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", this.cnGST);
                    mysqlCmd.ExecuteNonQuery();
                }
                string sqlStr = ("Select * from formgstr1ecomurptobadetail  where Gstr1Id=" + Gstr1Id + "");
                mysqlCmd = new MySqlCommand(sqlStr, this.cnGST);
                // Loads the detail rows once, after the optional delete. The table is not
                // refreshed after inserts, so the duplicate check below sees only rows that
                // existed before this import.
                var adapter = new MySqlDataAdapter(sqlStr, this.cnGST);
                DataTable gstr1ecomurptobadetails = new DataTable("formgstr1ecomurptobadetail");
                adapter.Fill(gstr1ecomurptobadetails);
                double dblCessAmt = 0;
                // Tracks the revised invoice number (F5) of the previous group so that SrNo
                // numbering can restart whenever the invoice number changes.
                string strOldInvoiceNo = "";
                // Builds one row per distinct combination of F1, F3 to F9. Each row is an
                // invoice-level group, kept in the F5 order produced by the Select above. Index 3
                // of these rows is F5.
                DataTable uniqueCols = b2baMainTable2.DefaultView.ToTable(true, "F1", "F3", "F4", "F5", "F6", "F7", "F8", "F9");
                b2baMainTable2.DefaultView.Sort = "F10 Asc";
                foreach (DataRow myRow in uniqueCols.Rows)
                {
                    // dblRate is a string field, and setting it to "" makes the first row of every
                    // group count as a new rate.
                    dblRate = "";
                    dblCessAmt = 0;
                    dblTaxableVal = 0;
                    if (strOldInvoiceNo.ToString().Trim() != myRow[3].ToString().Trim())
                    {
                        i = 0;
                    }
                    strOldInvoiceNo = myRow[3].ToString().Trim();
                    DataRow[] rowsEcoAURP2BA;
                    // Matches every sheet row of this group. Isnull on F8 and F9 lets rows with
                    // empty type or place of supply match the empty string that the distinct row
                    // holds for them.
                    string strW = "F1= '" + myRow[0] + "' AND F3= '" + myRow[1] + "' AND F4= '" + myRow[2] + "' AND F5= '" + myRow[3] + "' AND F6= '" + myRow[4] + "' AND F7= '" + myRow[5] + "' AND Isnull(F8,'')= '" + myRow[6].ToString() + "' AND IsNull(F9,'')= '" + myRow[7].ToString() + "'";
                    rowsEcoAURP2BA = b2baMainTable2.Select(strW, "F10 Asc");
                    // The clone is still empty, so its F10 to F12 columns can be retyped to
                    // double. This lets Sum add numbers and lets "F10=rate" compare numerically
                    // instead of as text.
                    DataTable uniqueHSNCols2 = b2baMainTable2.Clone();
                    uniqueHSNCols2.Columns["F10"].DataType = typeof(double);
                    uniqueHSNCols2.Columns["F11"].DataType = typeof(double);
                    uniqueHSNCols2.Columns["F12"].DataType = typeof(double);
                    foreach (DataRow item in rowsEcoAURP2BA)
                    {
                        // ImportRow converts each value to the new double columns. A non-numeric
                        // rate, taxable value or cess therefore throws, and the whole import rolls
                        // back.
                        uniqueHSNCols2.ImportRow(item);
                    }
                    foreach (DataRow myRow2 in rowsEcoAURP2BA)
                    {
                        // Rows arrive sorted by rate, so only the first row of each distinct rate
                        // produces an insert. Example: rates 5, 5 and 12 in one group give two
                        // detail rows, one for 5 and one for 12.
                        if (dblRate != myRow2[9].ToString())
                        {
                            // An invoice whose recipient and revised number (F1, F5) already exist
                            // in the loaded detail rows is skipped entirely. In that case dblRate
                            // is not advanced, so the later rows of the same rate repeat this same
                            // check.
                            if (gstr1ecomurptobadetails.Select("RTIN = '" + myRow2[0].ToString() + "' AND InvNo= '" + myRow2[4].ToString() + "'").Length == 0)
                            {


                                i = i + 1;
                                dblRate = myRow2[9].ToString();
                                dblCessAmt = 0;
                                dblTaxableVal = 0;
                                // Sums the taxable value and cess of all rows in this group at the
                                // current rate. Example: two rows at rate 5 with taxable values
                                // 1000 and 500 give dblTaxableVal 1500. Compute returns DBNull
                                // when no value is summed, which leaves the totals at 0.
                                if (!Convert.IsDBNull(uniqueHSNCols2.Compute("Sum(F11)", "F10=" +  myRow2[9].ToString())))
                                {
                                    dblTaxableVal = (double)uniqueHSNCols2.Compute("Sum(F11)", "F10=" +  myRow2[9].ToString());
                                }
                                if (!Convert.IsDBNull(uniqueHSNCols2.Compute("Sum(F12)", "F10=" + myRow2[9].ToString())))
                                {
                                    dblCessAmt = (double)uniqueHSNCols2.Compute("Sum(F12)", "F10=" + myRow2[9].ToString());
                                }
                                mysqlCmd = new MySqlCommand("Insert Into formgstr1ecomurptobadetail (Gstr1Id,RTIN,OriginalRTIN,OriginalInvNo,OriginalInvoiceDate,InvNo,InvoiceDate,SupplierInvoiceVal,POS,SupplyType,InvoiceType,SrNo,Rate,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) values (@Gstr1Id,@RTIN,@OriginalRTIN,@OriginalInvNo,@OriginalInvoiceDate,@InvNo,@InvoiceDate,@SupplierInvoiceVal,@POS,@SupplyType,@InvoiceType,@SrNo,@Rate,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt);", this.cnGST);
                                // Header label rows are not inserted. SrNo has already been
                                // incremented and dblRate set for them, so such a row still uses
                                // up a serial number.
                                if (myRow2[0].ToString() != "Recipient GSTIN/UIN" && myRow2[0].ToString() != "No. of Recipients" && myRow2[0].ToString() != "Summary For Supplies U/s 9(5)-15A-URP2B")
                                {
                                    mysqlCmd.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                                    // The recipient id is upper-cased, trimmed and cut to at most
                                    // 15 characters, and the same value is stored as both the
                                    // current and the original recipient.
                                    if (myRow2[0].ToString().ToUpper().Trim().Length > 15)
                                    { mysqlCmd.Parameters.AddWithValue("@RTIN", myRow2[0].ToString().ToUpper().Trim().Substring(0, 15)); }
                                    else { mysqlCmd.Parameters.AddWithValue("@RTIN", myRow2[0].ToString().ToUpper().Trim()); }
                                    if (myRow2[0].ToString().ToUpper().Trim().Length > 15)
                                    { mysqlCmd.Parameters.AddWithValue("@OriginalRTIN", myRow2[0].ToString().ToUpper().Trim().Substring(0, 15)); }
                                    else { mysqlCmd.Parameters.AddWithValue("@OriginalRTIN", myRow2[0].ToString().ToUpper().Trim()); }
                                    mysqlCmd.Parameters.AddWithValue("@OriginalInvNo", myRow2[2].ToString().Trim());
                                    // A date cell containing '/' or '-' is parsed as text under
                                    // the current culture. An empty cell passes null. Any other
                                    // value must be a number and is read as an OLE Automation date
                                    // serial, as Excel stores dates.
                                    if (myRow2[3].ToString().Contains("/") || myRow2[3].ToString().Contains("-"))
                                    {

                                        mysqlCmd.Parameters.AddWithValue("@OriginalInvoiceDate", System.Convert.ToDateTime(myRow2[3]));
                                    }
                                    else if (string.IsNullOrEmpty(myRow2[3].ToString()))
                                    {

                                        mysqlCmd.Parameters.AddWithValue("@OriginalInvoiceDate", null);
                                    }
                                    else
                                    {
                                        mysqlCmd.Parameters.AddWithValue("@OriginalInvoiceDate", System.DateTime.FromOADate(Convert.ToDouble(myRow2[3].ToString())));
                                    }
                                    mysqlCmd.Parameters.AddWithValue("@InvNo", myRow2[4].ToString().Trim());
                                    if (myRow2[5].ToString().Contains("/") || myRow2[5].ToString().Contains("-"))
                                    {

                                        mysqlCmd.Parameters.AddWithValue("@InvoiceDate", System.Convert.ToDateTime(myRow2[5]));
                                    }
                                    else if (string.IsNullOrEmpty(myRow2[5].ToString()))
                                    {

                                        mysqlCmd.Parameters.AddWithValue("@InvoiceDate", null);
                                    }
                                    else
                                    {
                                        mysqlCmd.Parameters.AddWithValue("@InvoiceDate", System.DateTime.FromOADate(Convert.ToDouble(myRow2[5].ToString())));
                                    }
                                    // An empty invoice value is stored as 0. Otherwise the cell
                                    // value must convert to double, or the import fails.
                                    mysqlCmd.Parameters.AddWithValue("@SupplierInvoiceVal", Convert.ToDouble((string.IsNullOrEmpty(myRow2[6].ToString()) ? 0 : myRow2[6])));

                                    // Both SEZ types are always stored as INTER. Only "with
                                    // payment" carries IGST; "without payment" stores all three
                                    // tax amounts as 0.
                                    if (myRow2[7].ToString() == "SEZ supplies with payment" || myRow2[7].ToString() == "SEZ supplies without payment")
                                    {
                                        // A place of supply of 28 is stored as 37.
                                        if (myRow2[8].ToString() == "28")
                                        {
                                            mysqlCmd.Parameters.AddWithValue("@POS", "37");
                                        }
                                        else if (myRow2[8].ToString() != "" && myRow2[8].ToString() != null)
                                        {
                                            // A place of supply is trimmed, left-padded with '0'
                                            // to two characters and cut to two. For example "7"
                                            // becomes "07" and "33x" becomes "33". With no place
                                            // of supply, the first two characters of F1 are used
                                            // instead.
                                            mysqlCmd.Parameters.AddWithValue("@POS", myRow2[8].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                        }
                                        else { mysqlCmd.Parameters.AddWithValue("@POS", myRow2[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2)); }
                                        if (myRow2[7].ToString() == "SEZ supplies with payment")
                                        {
                                            // IGST is the rate as a percentage of the summed
                                            // taxable value. Example: rate 18 on 1500 gives 270.
                                            mysqlCmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                        }
                                        else
                                        {
                                            mysqlCmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                        }
                                        mysqlCmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                        mysqlCmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                        mysqlCmd.Parameters.AddWithValue("@SupplyType", "INTER");

                                    }
                                    else if (myRow2[8].ToString() != "")
                                    {
                                        // Here the place of supply is present and non-SEZ, so the
                                        // padded two-character value is stored and decides whether
                                        // the supply is intra-state or inter-state.
                                        mysqlCmd.Parameters.AddWithValue("@POS", myRow2[8].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                        // The supply is intra-state only when the first two
                                        // characters of the client GSTIN match the padded place of
                                        // supply. A one-character place of supply is padded before
                                        // the comparison.
                                        if (myRow2[8].ToString().Trim().Length > 0 && gstin.ToString().Substring(0, 2).Trim() == (myRow2[8].ToString()).PadLeft(2, '0').Substring(0, 2).Trim())
                                        {
                                            mysqlCmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                            // For an intra-state supply the tax is split equally.
                                            // Example: rate 18 on 1000 gives 180 in total, so CGST
                                            // and SGST are 90 each.
                                            mysqlCmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                            mysqlCmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                            mysqlCmd.Parameters.AddWithValue("@SupplyType", "INTRA");

                                        }
                                        else
                                        {
                                            mysqlCmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                            mysqlCmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                            mysqlCmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                            mysqlCmd.Parameters.AddWithValue("@SupplyType", "INTER");

                                        }
                                    }
                                    else
                                    {
                                        // With no place of supply, the state is taken from the
                                        // first two characters of F1. Substring throws when F1 is
                                        // shorter than two characters, which ends the import in
                                        // the catch block.
                                        mysqlCmd.Parameters.AddWithValue("@POS", (myRow2[0].ToString().Substring(0, 2)).Trim());
                                        if ((myRow2[0].ToString().Substring(0, 2)).Trim() == gstin.ToString().Substring(0, 2).Trim())
                                        {
                                            mysqlCmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                            mysqlCmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                            mysqlCmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                            mysqlCmd.Parameters.AddWithValue("@SupplyType", "INTRA");

                                        }
                                        else
                                        {
                                            mysqlCmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                            mysqlCmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                            mysqlCmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                            mysqlCmd.Parameters.AddWithValue("@SupplyType", "INTER");

                                        }
                                    }                                                                      
                                    // Maps the F8 type label to a stored code. Any label not
                                    // listed is stored as an empty string.
                                    if (myRow2[7].ToString() == "Regular" || myRow2[7].ToString() == "Regular B2B")
                                    {
                                        mysqlCmd.Parameters.AddWithValue("@InvoiceType", "R");
                                    }
                                    else if (myRow2[7].ToString() == "SEZ supplies with payment")
                                    {
                                        mysqlCmd.Parameters.AddWithValue("@InvoiceType", "SEWP");
                                    }
                                    else if (myRow2[7].ToString() == "SEZ supplies without payment")
                                    {
                                        mysqlCmd.Parameters.AddWithValue("@InvoiceType", "SEWOP");
                                    }
                                    else if (myRow2[7].ToString() == "Deemed Exp")
                                    {
                                        mysqlCmd.Parameters.AddWithValue("@InvoiceType", "DE");
                                    }
                                    else if (myRow2[7].ToString() == "Sale from Bonded WH")
                                    {
                                        mysqlCmd.Parameters.AddWithValue("@InvoiceType", "CWB");
                                    }
                                    else
                                    {
                                        mysqlCmd.Parameters.AddWithValue("@InvoiceType", "");
                                    }
                                    // SrNo is the per-invoice line counter maintained above, and
                                    // Rate is stored as the original cell text.
                                    mysqlCmd.Parameters.AddWithValue("@SrNo", i);
                                    mysqlCmd.Parameters.AddWithValue("@Rate", dblRate);
                                    mysqlCmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                    mysqlCmd.Parameters.AddWithValue("@InvCessAmt", dblCessAmt);
                                    mysqlCmd.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                }

                // All deletes and inserts for the sheet are committed together, and only after
                // every group has been processed.
                tx.Commit();
                return true;
            }
            catch (Exception currError)
            {
                // A failure during rollback is swallowed so that the original exception is still
                // the one that is logged.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // Any failure is logged and returns false. The delete and the rows already inserted
                // are rolled back. This method replaces strError, while the ecoaurp2c import
                // appends to it.
                Logger.DBError(currError, prgBar);
                strError = "ECOMAURP2BA,";
                return false;
            }

        }

        /// <summary>
        /// Reads the ecoaurp2c worksheet from the loaded workbook wb and hands its rows to
        /// ImpGSTR1ECOMAURP2CA.
        /// </summary>
        public bool ImpGSTR1ecoaurp2c()
        {
            IWorksheet worksheet = wb.Worksheets["ecoaurp2c"];
            // Exports the used range with formula cells resolved to their computed values. This
            // means a formula-based rate or amount arrives as a value.
            DataTable uniqueCols = worksheet.ExportDataTable(worksheet.UsedRange, ExcelExportDataTableOptions.ComputedFormulaValues);
            //Set F column names in data table
            for (int i = 0; i < uniqueCols.Columns.Count; i++)
            {
                // Renames the columns to F1, F2, … by position, because the import filters and
                // column lookups address them only by these names.
                uniqueCols.Columns[i].ColumnName = string.Format("F{0}", i + 1);
            }

            // The import's boolean result is not passed on, so this method returns true in every
            // case. A failure is visible only through strError and the log.
            ImpGSTR1ECOMAURP2CA(uniqueCols);

            return true;
        }


        /// <summary>
        /// Imports the amended unregistered-consumer summary rows into formgstr1ecomurptocadetail.
        /// F1 is a year label split on '-', F2 is a month name, F3 is the place of supply, and F4,
        /// F5 and F6 are the rate, taxable value and cess. It returns true after a commit, or false
        /// after a rollback when anything throws.
        /// </summary>
        public bool ImpGSTR1ECOMAURP2CA(DataTable ecoaurp2caMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable ecoaurp2caMainTable2 = new DataTable();
                // Drops rows without a rate or place of supply, and the header rows whose F3 or F4
                // contain the column titles. CopyToDataTable throws when nothing remains, which
                // returns false through the catch block.
                ecoaurp2caMainTable2 = ecoaurp2caMainTable.Select("F4 is Not NULL And Trim(F3) IS NOT NULL AND TRIM(F3) Not like '%Place Of Supply%' AND F4 NOT like '%Rate%'").CopyToDataTable();

                //Trim spaces in column F3
                DataColumn[] columnX = (from DataColumn c in ecoaurp2caMainTable2.Columns where c.ColumnName == "F3" select c).ToArray();
                // Trims F3 in place so that the distinct grouping and the F3= filter below match
                // regardless of padding. Null F3 values were already excluded by the filter above.
                foreach (DataRow row in ecoaurp2caMainTable2.Rows)
                {
                    foreach (DataColumn col in columnX)
                    {
                        row[col] = row.Field<string>(col).Trim();
                    }
                }

                if (this.cnGST.State == ConnectionState.Closed)
                {
                    this.cnGST.Open();
                }
                MySqlCommand mysqlCmd = new MySqlCommand();

                // Uses the same header lookup and creation as the amended B2B import, so both
                // sheets attach to the same Gstr1Id.
                mysqlCmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", this.cnGST);
                mysqlCmd.Parameters.AddWithValue("@ClientId", TPClientID);
                mysqlCmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object Gstr1Id = mysqlCmd.ExecuteScalar();
                if (Gstr1Id is null)
                {
                    mysqlCmd = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", this.cnGST);
                    mysqlCmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    mysqlCmd.Parameters.AddWithValue("@GSTIN", gstin);
                    mysqlCmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    mysqlCmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    mysqlCmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    mysqlCmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    mysqlCmd.Parameters.AddWithValue("@AppVersion", "");
                    mysqlCmd.Parameters.AddWithValue("@HashCode", "");
                    mysqlCmd.Parameters.AddWithValue("@AppMode", "");
                    mysqlCmd.Parameters.AddWithValue("@FormName", "GSTR1");
                    Gstr1Id = mysqlCmd.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                // Without append mode, earlier rows not flagged 'U' are deleted inside the
                // transaction, so a failed import restores them.
                if (AppendON == false)
                {
                    mysqlCmd = new MySqlCommand("Delete from formgstr1ecomurptocadetail  where Gstr1Id=" + Gstr1Id + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", this.cnGST);
                    mysqlCmd.ExecuteNonQuery();
                }
                string sqlStr = ("Select * from formgstr1ecomurptocadetail  where Gstr1Id=" + Gstr1Id + "");
                mysqlCmd = new MySqlCommand(sqlStr, this.cnGST);
                // Like the first import, this snapshot is taken once and does not include rows
                // inserted during this run.
                var adapter = new MySqlDataAdapter(sqlStr, this.cnGST);
                DataTable ecoaurp2cadetails = new DataTable("formgstr1ecomurptocadetail");
                adapter.Fill(ecoaurp2cadetails);
                // Each distinct combination of year label, month and place of supply forms one
                // group. Rows within a group are then split by rate.
                DataTable uniqueCols = ecoaurp2caMainTable2.DefaultView.ToTable(true, "F1", "F2", "F3");
                ecoaurp2caMainTable2.DefaultView.Sort = "F4 Asc";
                double dblCessAmt = 0;
                int i = 0;
                foreach (DataRow myRow in uniqueCols.Rows)
                {
                    // The shared working fields are reset so that each group starts with no
                    // current rate and zero totals.
                    dblRate = "";
                    dblCessAmt = 0;
                    dblTaxableVal = 0;
                    // Holds the four-digit year derived from F1. It is declared per group, so a
                    // row with an empty F1 keeps the year from an earlier row of the same group.
                    string strYearFromInvoiceDate = "";
                    DataRow[] rowsEcoAURP2CA;
                    // Isnull on F1 and F2 lets rows with an empty year label or month join the
                    // group whose distinct values are empty.
                    string strW = "Isnull(F1,'')= '" + myRow[0].ToString().Trim() + "' AND Isnull(F2,'')= '" + myRow[1].ToString().Trim() + "' AND F3='" + myRow[2].ToString().Trim() + "'";
                    rowsEcoAURP2CA = ecoaurp2caMainTable2.Select(strW, "F4 Asc");
                    // As in the first import, the empty clone is retyped so that rate, taxable
                    // value and cess can be summed and filtered as numbers.
                    DataTable uniqueHSNCols = ecoaurp2caMainTable2.Clone();
                    uniqueHSNCols.Columns["F4"].DataType = typeof(double);
                    uniqueHSNCols.Columns["F5"].DataType = typeof(double);
                    uniqueHSNCols.Columns["F6"].DataType = typeof(double);
                    foreach (DataRow item in rowsEcoAURP2CA)
                    {
                        uniqueHSNCols.ImportRow(item);
                    }
                    foreach (DataRow myRow2 in rowsEcoAURP2CA)
                    {
                        // Only the first row of each distinct rate in the group is processed,
                        // because the rows are sorted by F4.
                        if (dblRate != myRow2[3].ToString())
                        {

                            // Detects month names from January to March, case-insensitively, at
                            // the start of F2.
                            var monthPatterns = new Regex(@"^(?i)(jan(uary)?|feb(ruary)?|mar(ch)?)", RegexOptions.IgnoreCase);
                            var monthMatch = monthPatterns.Matches(myRow2[1].ToString());
                            // For F1 of the form P-Q, a January-to-March month gives "20" followed
                            // by Q, and any other month gives P. When F1 contains no '-', the
                            // index [1] throws and the import fails.
                            if (string.IsNullOrEmpty(myRow2[0].ToString()) == false)
                            {
                                if (monthMatch.Count > 0)
                                {
                                    strYearFromInvoiceDate = "20" + myRow2[0].ToString().Split('-')[1];
                                }
                                else
                                {
                                    strYearFromInvoiceDate = myRow2[0].ToString().Split('-')[0];
                                }
                            }
                            string strOriginalMonth = "";
                            DateTime dt = new DateTime(2017, 1, 1);
                            // Compares the upper-cased start of F2 with each month's abbreviation
                            // under the current culture. The year passed to DateTime only selects
                            // the month and does not enter the result. The first match yields the
                            // two-digit month followed by the derived year, for example "03" plus
                            // the year. With no match the value stays empty.
                            for (int j = 1; j <= 12; j++)
                            {
                                dt = new DateTime(2017, j, 1);
                                if (myRow2[1].ToString().ToUpper().StartsWith(dt.ToString("MMM").ToUpper()))
                                {
                                    strOriginalMonth = j.ToString().PadLeft(2, '0') + strYearFromInvoiceDate;
                                    break;
                                }
                            }
                            // With a month present, duplicates are checked by month, padded place
                            // of supply (28 as the 37 it is stored as) and rate. Without one, only
                            // the raw place of supply (28 again as 37) and the rate are checked.
                            if (string.IsNullOrEmpty(myRow2[1].ToString()) == false)
                            {
                                // Skips a rate already stored for the same month, place of supply
                                // and rate. The place of supply is normalised exactly as it will
                                // be stored, and the rate is written unquoted, so a non-numeric F4
                                // makes Select throw.
                                if (ecoaurp2cadetails.Select("OriginalMonth ='" + strOriginalMonth + "' AND POS = '" + (myRow2[2].ToString() == "28" ? "37" : (myRow2[2].ToString()).PadLeft(2, '0').Substring(0, 2)) + "' AND Rate= " + myRow2[3].ToString() + "").Length == 0)
                                {
                                    i = i + 1;
                                    dblRate = myRow2[3].ToString();
                                    dblCessAmt = 0;
                                    dblTaxableVal = 0;
                                    // Sums taxable value and cess over all rows of this group at
                                    // the current rate. A DBNull result leaves the totals at 0.
                                    if (!Convert.IsDBNull(uniqueHSNCols.Compute("Sum(F5)", "F4=" + myRow2[3].ToString() + "")))
                                    {
                                        dblTaxableVal = (double)uniqueHSNCols.Compute("Sum(F5)", "F4=" + myRow2[3].ToString() + "");

                                    }
                                    if (!Convert.IsDBNull(uniqueHSNCols.Compute("Sum(F6)", "F4=" + myRow2[3].ToString() + "")))
                                    {
                                        dblCessAmt = (double)uniqueHSNCols.Compute("Sum(F6)", "F4=" + myRow2[3].ToString() + "");
                                    }
                                    mysqlCmd = new MySqlCommand("Insert Into formgstr1ecomurptocadetail (Gstr1Id,SupplyType,TaxableValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,POS,OriginalMonth) values (@Gstr1Id,@SupplyType,@TaxableValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@POS,@OriginalMonth) ", this.cnGST);
                                    mysqlCmd.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                                    mysqlCmd.Parameters.AddWithValue("@OriginalMonth", strOriginalMonth);
                                    // The place of supply is stored as 37 when it is 28, padded to
                                    // two characters when present, and as an empty string
                                    // otherwise.
                                    if (myRow2[2].ToString() == "28")
                                    {
                                        mysqlCmd.Parameters.AddWithValue("@POS", "37");
                                    }
                                    else if (string.IsNullOrEmpty(myRow2[2].ToString()) == false)
                                    {
                                        mysqlCmd.Parameters.AddWithValue("@POS", (myRow2[2].ToString()).PadLeft(2, '0').Substring(0, 2).Trim());
                                    }
                                    else { mysqlCmd.Parameters.AddWithValue("@POS", myRow2[2].ToString().Trim()); }
                                    if (myRow2[2].ToString() != "")
                                    {
                                        // The client's state (the first two characters of gstin)
                                        // is compared with the place of supply after the same
                                        // 28-to-37 mapping. A match splits the tax equally into
                                        // CGST and SGST; a mismatch puts it all into IGST.
                                        if (gstin.ToString().Substring(0, 2).Trim() == (myRow2[2].ToString() == "28" ? "37" : (myRow2[2].ToString()).PadLeft(2, '0').Substring(0, 2).Trim()))
                                        {
                                            mysqlCmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                            mysqlCmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                            mysqlCmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                            mysqlCmd.Parameters.AddWithValue("@SupplyType", "INTRA");

                                        }
                                        else
                                        {

                                            mysqlCmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                            mysqlCmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                            mysqlCmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                            mysqlCmd.Parameters.AddWithValue("@SupplyType", "INTER");

                                        }
                                    }
                                    else
                                    {
                                        // A row with no place of supply is treated as intra-state
                                        // and gets an equal CGST/SGST split. Example: rate 12 on
                                        // 500 gives 30 each.
                                        mysqlCmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                        mysqlCmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                        mysqlCmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                        mysqlCmd.Parameters.AddWithValue("@SupplyType", "INTRA");

                                    }
                                    mysqlCmd.Parameters.AddWithValue("@Rate", dblRate);
                                    mysqlCmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                    mysqlCmd.Parameters.AddWithValue("@InvCessAmt", dblCessAmt);
                                    mysqlCmd.ExecuteNonQuery();
                                }
                            }
                            else
                            {
                                // Without a month, duplicates are matched on place of supply and
                                // rate only. The place of supply is not padded here, unlike in the
                                // value that is stored.
                                if (ecoaurp2cadetails.Select("POS = '" + (myRow2[2].ToString() == "28" ? "37" : myRow2[2].ToString()) + "' AND Rate= " + myRow2[3].ToString() + "").Length == 0)
                                {
                                    i = i + 1;
                                    dblRate = myRow2[3].ToString();
                                    dblCessAmt = 0;
                                    dblTaxableVal = 0;
                                    if (!Convert.IsDBNull(uniqueHSNCols.Compute("Sum(F5)", "F4=" + myRow2[3].ToString() + "")))
                                    {
                                        dblTaxableVal = (double)uniqueHSNCols.Compute("Sum(F5)", "F4=" + myRow2[3].ToString() + "");

                                    }
                                    if (!Convert.IsDBNull(uniqueHSNCols.Compute("Sum(F6)", "F4=" + myRow2[3].ToString() + "")))
                                    {
                                        dblCessAmt = (double)uniqueHSNCols.Compute("Sum(F6)", "F4=" + myRow2[3].ToString() + "");
                                    }
                                    mysqlCmd = new MySqlCommand("Insert Into formgstr1ecomurptocadetail (Gstr1Id,SupplyType,TaxableValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,POS,OriginalMonth) values (@Gstr1Id,@SupplyType,@TaxableValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@POS,@OriginalMonth) ", this.cnGST);
                                    mysqlCmd.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                                    // strOriginalMonth is empty in this branch, because an empty
                                    // F2 matches no month abbreviation, so the row is stored
                                    // without a month.
                                    mysqlCmd.Parameters.AddWithValue("@OriginalMonth", strOriginalMonth);
                                    if (myRow2[2].ToString() == "28")
                                    {
                                        mysqlCmd.Parameters.AddWithValue("@POS", "37");
                                    }
                                    else if (string.IsNullOrEmpty(myRow2[2].ToString()) == false)
                                    {
                                        mysqlCmd.Parameters.AddWithValue("@POS", (myRow2[2].ToString()).PadLeft(2, '0').Substring(0, 2).Trim());
                                    }
                                    else { mysqlCmd.Parameters.AddWithValue("@POS", myRow2[2].ToString().Trim()); }
                                    if (myRow2[2].ToString() != "")
                                    {
                                        // The intra-state or inter-state choice follows the same
                                        // rule as in the month branch above.
                                        if (gstin.ToString().Substring(0, 2).Trim() == (myRow2[2].ToString() == "28" ? "37" : (myRow2[2].ToString()).PadLeft(2, '0').Substring(0, 2).Trim()))
                                        {
                                            mysqlCmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                            mysqlCmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                            mysqlCmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                            mysqlCmd.Parameters.AddWithValue("@SupplyType", "INTRA");

                                        }
                                        else
                                        {

                                            mysqlCmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                            mysqlCmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                            mysqlCmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                            mysqlCmd.Parameters.AddWithValue("@SupplyType", "INTER");

                                        }
                                    }
                                    else
                                    {
                                        mysqlCmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                        mysqlCmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                        mysqlCmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                        mysqlCmd.Parameters.AddWithValue("@SupplyType", "INTRA");

                                    }
                                    mysqlCmd.Parameters.AddWithValue("@Rate", dblRate);
                                    mysqlCmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                    mysqlCmd.Parameters.AddWithValue("@InvCessAmt", dblCessAmt);
                                    mysqlCmd.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                }

                // The delete and every inserted summary row become permanent together in this
                // single commit.
                tx.Commit();
                return true;
            }
            catch (Exception currError)
            {
                // Rollback errors are ignored so that the logged error is the one that stopped the
                // import.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // Failure is logged, the sheet tag is appended to strError, and false is returned.
                // Rows inserted before the error are rolled back, and so is the delete.
                Logger.DBError(currError, prgBar);
                strError += "ECOMAURP2CA,";
                return false;
            }

        }
    }
}
