/*
 * Imports the e-commerce sheets of a GSTR1A workbook into MySQL detail tables. One importer writes
 * a per-invoice table keyed by recipient, invoice and rate, and another writes a table keyed by
 * place of supply and rate; a third sheet is only read and handed on. The sheet entry methods
 * export a named worksheet from the shared workbook wb to a DataTable, rename its columns F1, F2,
 * … by position, and pass it to an importer. Each importer drops header and summary rows, then
 * finds or creates the client's FormGstr1 header for the filing period. Inside one transaction it
 * then optionally clears rows not flagged 'U' and inserts one row per distinct rate with summed
 * taxable value and cess, splitting tax into IGST or CGST/SGST by comparing the place of supply
 * with the first two characters of gstin. The importers share the connection cnGST and use the
 * fields dblRate and dblTaxableVal as per-group scratch state, and they report failure by
 * returning false and writing a tag to strError.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Caliburn.Micro;
using MySql.Data.MySqlClient;
using System.Windows.Forms;
using EvviTo.Controls;
using System.Windows;

namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, INotifyPropertyChanged
    {
        #region E-commerce URP2B

        #region E-commer B2B
        /// <summary>
        /// Reads invoice rows whose columns, judged by where they are stored, are F1 recipient
        /// GSTIN, F3 invoice number, F4 date, F5 invoice value, F6 place of supply, F7 invoice
        /// type, F8 rate, F9 taxable value and F10 cess; returns true after commit and false after
        /// any exception.
        /// </summary>
        public bool ImpGSTR1AEcomURP2B(DataTable ecomurp2bMainTable)
        {
            // Stays null until BeginTransaction, so the catch block only rolls back when a
            // transaction was actually started.
            MySqlTransaction tx = null;
            try
            {
                var tblB2BMain = new DataTable();
                // Sorting by F3 keeps equal invoice numbers adjacent, which the SrNo reset below
                // relies on; CopyToDataTable throws when no row passes the filter, so an empty
                // sheet ends in the catch and returns false.
                tblB2BMain = ecomurp2bMainTable.Select("F1 is Not NULL AND F1 <> 'Recipient GSTIN/UIN' and F4 IS NOT NULL", "F3").CopyToDataTable<DataRow>();

                // The shared connection is opened only when closed and is left open afterwards.
                if (cnGST.State == System.Data.ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                MySqlCommand mySqlCmd = new MySqlCommand();

                int SrNo = 0;

                // ExecuteScalar returns the first column of the first row, so with this ORDER BY
                // the lowest matching Gstr1Id wins when several saved GSTR1A headers exist, and
                // null means none exists yet.
                mySqlCmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                mySqlCmd.Parameters.AddWithValue("@ClientId", TPClientID);
                mySqlCmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);

                object count = mySqlCmd.ExecuteScalar();
                if (count == null)
                {
                    // Creates the header with zero turnover and empty version, hash and mode,
                    // returning its new id; this runs before the transaction starts, so a later
                    // rollback leaves the header in place.
                    mySqlCmd = new MySqlCommand(
                        "Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values"
                        + " (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);

                    mySqlCmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    mySqlCmd.Parameters.AddWithValue("@GSTIN", gstin);

                    mySqlCmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    mySqlCmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    mySqlCmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    mySqlCmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    mySqlCmd.Parameters.AddWithValue("@AppVersion", "");
                    mySqlCmd.Parameters.AddWithValue("@HashCode", "");
                    mySqlCmd.Parameters.AddWithValue("@AppMode", "");
                    mySqlCmd.Parameters.AddWithValue("@FormName", "GSTR1A");

                    count = mySqlCmd.ExecuteScalar();
                }

                // Everything from here, the delete and all detail inserts, commits or rolls back
                // as one unit.
                tx = cnGST.BeginTransaction();
                // In replace mode, stored rows are removed unless flagged 'U'; the explicit IS
                // NULL is needed because NULL <> 'U' is not true in SQL. Surviving 'U' rows then
                // block re-import of the same invoice through dtexisting.
                if(!(AppendON))
                {
                    mySqlCmd = new MySqlCommand("Delete from formgstr1ecomurptobdetail  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    mySqlCmd.Parameters.AddWithValue("@Gstr1Id", count);
                    mySqlCmd.ExecuteNonQuery();
                }

                string sqlStr = "Select * from formgstr1ecomurptobdetail  where Gstr1Id=@Gstr1Id";
                mySqlCmd = new MySqlCommand(sqlStr, cnGST);
                mySqlCmd.Parameters.AddWithValue("@Gstr1Id", count);
                MySqlDataAdapter mySqlDA = new MySqlDataAdapter(mySqlCmd);
                DataTable dtexisting = new DataTable("formgstr1ecomurptobdetail");
                // Snapshot taken after the delete, so in replace mode it holds only 'U' rows, and
                // in append mode all rows of this header.
                mySqlDA.Fill(dtexisting);
                // Distinct invoice keys; rate, taxable value and cess are left out so that, for
                // example, three rate lines of one invoice collapse into a single key row.
                DataTable recipientdt = tblB2BMain.DefaultView.ToTable(true, "F1", "F3", "F4", "F5", "F6", "F7");
                tblB2BMain.DefaultView.Sort = "F8 Asc";

                Double InvCESS = 0d;
                string PreInvNo = "";
                foreach (DataRow varRecipt in recipientdt.Rows)
                {
                    dblRate = "";
                    InvCESS = 0;
                    dblTaxableVal = 0;
                    // SrNo restarts only when the invoice number changes, so two keys that share
                    // an invoice number but differ in another column continue one numbering.
                    if (PreInvNo.ToString().Trim() != varRecipt[1].ToString().Trim())
                    {
                        SrNo = 0;
                    }

                    PreInvNo = varRecipt[1].ToString().Trim();

                    // All six key values are embedded as quoted literals; F7 is wrapped in Isnull
                    // because a null type became "" in the distinct table and must still match its
                    // source rows.
                    List<DataRow> filteredRows = tblB2BMain.Select("F1= '" + varRecipt[0] + "' AND F3= '" + varRecipt[1] + "' AND F4= '" + varRecipt[2] + "' AND F5= '" + varRecipt[3] + "' AND F6= '" + varRecipt[4] + "' AND Isnull(F7,'')= '" + varRecipt[5].ToString() + "'").ToList();

                    // Copy them into another DataTable.
                    DataTable dtFiltered = tblB2BMain.Clone();
                    // Column types may be changed here only because the clone has no rows yet;
                    // ImportRow then converts rate, taxable value and cess to double, and
                    // non-numeric text throws and aborts the whole import.
                    dtFiltered.Columns["F8"].DataType = typeof(double);
                    dtFiltered.Columns["F9"].DataType = typeof(double);
                    dtFiltered.Columns["F10"].DataType = typeof(double);
                    foreach (DataRow row in filteredRows)
                    {
                        dtFiltered.ImportRow(row);
                    }


                    DataView dv = dtFiltered.DefaultView;
                    // Numeric sort puts equal rates next to each other, so together with the
                    // dblRate check only the first row of each rate run produces an insert.
                    dv.Sort = "F8 Asc";
                    DataTable sortedDT = dv.ToTable();
                    foreach (DataRow varinvoice in sortedDT.Rows) { 
                    // dblRate holds the last inserted rate as text; for rates 5, 5 and 18, the
                    // first and third rows insert and the second is skipped.
                    if (dblRate != varinvoice[7].ToString())
                    {
                        // An invoice is skipped when any stored row has the same RTIN and InvNo;
                        // since dblRate is not updated on a skip, every later row of that invoice
                        // is tested again and skipped too.
                        if (dtexisting.Select("RTIN = '" + varinvoice[0].ToString() + "' AND InvNo= '" + varinvoice[2].ToString() + "'").Length == 0)
                        {


                            // SrNo numbers the rate lines within one invoice and is incremented
                            // before the label and date guard below.
                            SrNo = SrNo + 1;
                            dblRate = varinvoice[7].ToString();
                            dblTaxableVal = 0;
                            InvCESS = 0;

                            // Sums run over this invoice's rows only, restricted to the current
                            // rate, and give DBNull when every value is null. Rows at 5% with
                            // taxable 100 and 200 and cess 1 and 2 yield taxable 300 and cess 3.
                            if (!Convert.IsDBNull(sortedDT.Compute("Sum(F9)", "F8=" + varinvoice[7].ToString() + "")))
                            {
                                dblTaxableVal = (double)sortedDT.Compute("Sum(F9)", "F8=" + varinvoice[7].ToString() + "");
                            }
                            if (!Convert.IsDBNull(sortedDT.Compute("Sum(F10)", "F8=" + varinvoice[7].ToString() + "")))
                            {
                                InvCESS = (double)sortedDT.Compute("Sum(F10)", "F8=" + varinvoice[7].ToString() + "");
                            }

                            mySqlCmd = new MySqlCommand("Insert Into" +
                                                        " formgstr1ecomurptobdetail (Gstr1Id,RTIN,InvNo,InvoiceDate,SupplierInvoiceVal,POS,SupplyType,InvoiceType,SrNo,Rate,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt)" +
                                                        " values (@Gstr1Id,@RTIN,@InvNo,@InvoiceDate,@SupplierInvoiceVal,@POS,@SupplyType,@InvoiceType,@SrNo,@Rate,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt);", cnGST);

                            // Label rows and rows with an empty date still build the command but
                            // never execute it.
                            if (varinvoice[0].ToString() != "Recipient GSTIN/UIN" && varinvoice[0].ToString() != "No. of Recipients" &&
                                varinvoice[0].ToString() != "Summary For Supplies U/s 9(5)-15-URP2B" && varinvoice[3].ToString() != "")
                            {
                                // Gstr1Id is the header id found or created above; RTIN is then
                                // upper-cased, trimmed and cut to its first 15 characters.
                                mySqlCmd.Parameters.AddWithValue("@Gstr1Id", count);
                                //Read Input Parameters
                                if (varinvoice[0].ToString().ToUpper().Trim().Length > 15)
                                    mySqlCmd.Parameters.AddWithValue("@RTIN", varinvoice[0].ToString().ToUpper().Trim().Substring(0, 15));
                                else
                                    mySqlCmd.Parameters.AddWithValue("@RTIN", varinvoice[0].ToString().ToUpper().Trim());


                                // The trimmed invoice number is stored, while the duplicate check
                                // above compares the untrimmed cell text.
                                mySqlCmd.Parameters.AddWithValue("@InvNo", varinvoice[2].ToString().Trim());
                                // Text containing '/' or '-' goes through Convert.ToDateTime,
                                // which reads it in the current culture; other text is taken as a
                                // serial day count for FromOADate, where a fraction such as .5
                                // adds the time of day.
                                if (varinvoice[3].ToString().Contains("/") || varinvoice[3].ToString().Contains("-"))
                                {
                                    mySqlCmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(varinvoice[3]));
                                }
                                else if (string.IsNullOrEmpty(varinvoice[3].ToString()))
                                {
                                    mySqlCmd.Parameters.AddWithValue("@InvoiceDate", null);
                                }
                                else
                                {
                                    mySqlCmd.Parameters.AddWithValue("@InvoiceDate", System.DateTime.FromOADate(Convert.ToDouble(varinvoice[3].ToString())));
                                }
                                mySqlCmd.Parameters.AddWithValue("@SupplierInvoiceVal", Convert.ToDouble(string.IsNullOrEmpty(varinvoice[4].ToString()) ? 0 : varinvoice[4]));

                                // Both SEZ types are stored as INTER whatever the place of supply,
                                // with IGST only for the with-payment type.
                                if (varinvoice[6].ToString() == "SEZ supplies with payment" || varinvoice[6].ToString() == "SEZ supplies without payment")
                                {
                                    // "28" is stored as "37"; other values are left-padded and cut
                                    // to two characters, so "7" gives "07" and "123" gives "12";
                                    // an empty value falls back to the first two characters of the
                                    // recipient GSTIN.
                                    if (varinvoice[5].ToString() == "28")
                                    {
                                        mySqlCmd.Parameters.AddWithValue("@POS", "37");
                                    }
                                    else if (varinvoice[5].ToString() != "" && varinvoice[5].ToString() != null)
                                    {
                                        mySqlCmd.Parameters.AddWithValue("@POS", varinvoice[5].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                    }
                                    else
                                    {
                                        mySqlCmd.Parameters.AddWithValue("@POS", varinvoice[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                    }

                                    if (varinvoice[6].ToString() == "SEZ supplies with payment")
                                    {
                                        // IGST is rate × taxable / 100, so 18 on 1000 gives 180.
                                        mySqlCmd.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal) / 100);
                                    }
                                    else
                                    {
                                        mySqlCmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                    }
                                    mySqlCmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                    mySqlCmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    mySqlCmd.Parameters.AddWithValue("@SupplyType", "INTER");
                                }
                                else if (varinvoice[5].ToString() != "")
                                {
                                    // Outside SEZ, the place of supply is padded to two characters
                                    // and used as given, with no remapping; it is compared with
                                    // the first two characters of the filer's gstin to choose
                                    // INTRA or INTER.
                                    mySqlCmd.Parameters.AddWithValue("@POS", varinvoice[5].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                    if (gstin.ToString().Substring(0, 2).Trim() == varinvoice[5].ToString().Trim().PadLeft(2, '0').Substring(0, 2).Trim())
                                    {
                                        mySqlCmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                        // Same-state tax is split in half, so 18 on 1000 gives
                                        // CGST 90 and SGST 90, together equal to the 180 IGST of
                                        // the other branch.
                                        mySqlCmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                        mySqlCmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                        mySqlCmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                                    }
                                    else
                                    {
                                        mySqlCmd.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal) / 100);
                                        mySqlCmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                        mySqlCmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                        mySqlCmd.Parameters.AddWithValue("@SupplyType", "INTER");
                                    }
                                }
                                else
                                {
                                    // Without a place of supply, the first two characters of the
                                    // recipient GSTIN are used; a recipient shorter than two
                                    // characters makes Substring throw and rolls back the whole
                                    // import.
                                    mySqlCmd.Parameters.AddWithValue("@POS", varinvoice[0].ToString().Trim().Substring(0, 2).Trim());
                                    if (varinvoice[0].ToString().Substring(0, 2).Trim() == (gstin.ToString().Substring(0, 2).Trim()))
                                    {
                                        mySqlCmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                        mySqlCmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                        mySqlCmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                        mySqlCmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                                    }
                                    else
                                    {
                                        mySqlCmd.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal) / 100);
                                        mySqlCmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                        mySqlCmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                        mySqlCmd.Parameters.AddWithValue("@SupplyType", "INTER");
                                    }
                                }

                                // The invoice type text is mapped to a short code, and any text
                                // not listed is stored as an empty string.
                                if (varinvoice[6].ToString() == "Regular" || varinvoice[6].ToString() == "Regular B2B")
                                {
                                    mySqlCmd.Parameters.AddWithValue("@InvoiceType", "R");
                                }
                                else if (varinvoice[6].ToString() == "SEZ supplies with payment")
                                {
                                    mySqlCmd.Parameters.AddWithValue("@InvoiceType", "SEWP");
                                }
                                else if (varinvoice[6].ToString() == "SEZ supplies without payment")
                                {
                                    mySqlCmd.Parameters.AddWithValue("@InvoiceType", "SEWOP");
                                }
                                else if (varinvoice[6].ToString() == "Deemed Exp")
                                {
                                    mySqlCmd.Parameters.AddWithValue("@InvoiceType", "DE");
                                }
                                else if (varinvoice[6].ToString() == "Sale from Bonded WH")
                                {
                                    mySqlCmd.Parameters.AddWithValue("@InvoiceType", "CWB");
                                }

                                else
                                {
                                    mySqlCmd.Parameters.AddWithValue("@InvoiceType", "");
                                }
                                mySqlCmd.Parameters.AddWithValue("@SrNo", SrNo);
                                // Rate is stored as the text of the double that ImportRow produced
                                // for F8.
                                mySqlCmd.Parameters.AddWithValue("@Rate", dblRate);
                                mySqlCmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                mySqlCmd.Parameters.AddWithValue("@InvCessAmt", InvCESS);

                                mySqlCmd.ExecuteNonQuery();
                            }
                        }
                    }
                    }
                }
                // Commit happens only after every group is written, so one failing row discards
                // all rows of this sheet.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // A failing rollback is swallowed so that the original exception is the one
                // logged.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, this.prgBar);
                // Plain assignment replaces any earlier content of strError, whereas the URP2C
                // importer appends its tag.
                strError = "ECOMURP2B,";
                return false;
            }
        }
        #endregion E-commer B2B
        #region E-commerce URP2C

        /// <summary>
        /// Exports the 'ecourp2c' sheet with formulas evaluated to values and hands it to the
        /// importer. The importer's result is ignored, so this returns true even when the import
        /// fails; an exception while reading the sheet still reaches the caller.
        /// </summary>
        public bool ImpGSTR1Aecourp2c()
        {
            Syncfusion.XlsIO.IWorksheet newSheet = wb.Worksheets["ecourp2c"];
            System.Data.DataTable tblurp2c = newSheet.ExportDataTable(newSheet.UsedRange, Syncfusion.XlsIO.ExcelExportDataTableOptions.ComputedFormulaValues);
            for (int i = 0; i < tblurp2c.Columns.Count; i++)
            {
                // Positional names let the filter and Compute expressions in the importer address
                // columns no matter what the sheet's header text is.
                tblurp2c.Columns[i].ColumnName = string.Format("F{0}", i + 1);
            }
            ImpGSTR1AEcomURP2C(tblurp2c);
            return true;
        }

        /// <summary>
        /// Reads rows whose columns, judged by where they are stored, are F1 place of supply, F2
        /// taxable value, F3 rate and F4 cess, and inserts one row per place of supply and rate.
        /// </summary>
        public bool ImpGSTR1AEcomURP2C(DataTable urp2cMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                var tblURP2CMain = new DataTable();
                // The patterns ending in % drop the header and summary label rows; CopyToDataTable
                // throws when nothing remains, which leads to the catch.
                tblURP2CMain = urp2cMainTable.Select("TRIM(F1) is Not NULL And TRIM(F3) IS NOT NULL AND TRIM(F1) Not like 'Place Of Supply%' AND TRIM(F1) Not like 'Summary For Supplies U/s 9(5)-15-URP2C%'").CopyToDataTable<DataRow>();

                // Trim the place of supply column.
                DataColumn[] posColumns = tblURP2CMain.Columns.Cast<DataColumn>().Where(col => col.ColumnName == "F1").ToArray();
                // F1 is trimmed in place so that distinct pairs, Select keys and the POS checks
                // all see the same text; Field<string> requires F1 to hold strings.
                foreach (DataRow row in tblURP2CMain.Rows)
                {
                    foreach (DataColumn col in posColumns)
                    {
                        row.SetField<string>(col, row.Field<string>(col).Trim());
                    }
                }

                if (cnGST.State == System.Data.ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                MySqlCommand mySqlCmd = new MySqlCommand();

                // Same header lookup as the URP2B importer: the lowest saved GSTR1A Gstr1Id for
                // this client and period, or null.
                mySqlCmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                mySqlCmd.Parameters.AddWithValue("@ClientId", TPClientID);
                mySqlCmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);

                object count = mySqlCmd.ExecuteScalar();
                if (count == null)
                {
                    // As above, the header is created before the transaction and survives a
                    // rollback.
                    mySqlCmd = new MySqlCommand(
                        "Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values"
                        + " (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);

                    mySqlCmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    mySqlCmd.Parameters.AddWithValue("@GSTIN", gstin);
                    mySqlCmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    mySqlCmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    mySqlCmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    mySqlCmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    mySqlCmd.Parameters.AddWithValue("@AppVersion", "");
                    mySqlCmd.Parameters.AddWithValue("@HashCode", "");
                    mySqlCmd.Parameters.AddWithValue("@AppMode", "");
                    mySqlCmd.Parameters.AddWithValue("@FormName", "GSTR1A");

                    count = mySqlCmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                // Replace mode keeps only rows flagged 'U', which then block re-import of the same
                // place of supply and rate.
                if (!(AppendON))
                {
                    mySqlCmd = new MySqlCommand("Delete from formgstr1ecomurptocdetail  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    mySqlCmd.Parameters.AddWithValue("@Gstr1Id", count);
                    mySqlCmd.ExecuteNonQuery();
                }

                string sqlStr = "Select * from formgstr1ecomurptocdetail  where Gstr1Id=@Gstr1Id";
                mySqlCmd = new MySqlCommand(sqlStr, cnGST);
                mySqlCmd.Parameters.AddWithValue("@Gstr1Id", count);
                MySqlDataAdapter mySqlDA = new MySqlDataAdapter(mySqlCmd);
                DataTable dtexisting = new DataTable("formgstr1ecomurptocdetail");
                mySqlDA.Fill(dtexisting);
                // Distinct place-of-supply and rate pairs; rows (07, 5, 100), (07, 5, 250) and
                // (07, 18, 40) give the pairs (07, 5) and (07, 18).
                DataTable posRateDT = tblURP2CMain.DefaultView.ToTable(true, "F1", "F3");
                tblURP2CMain.DefaultView.Sort = "F3 Asc";

                Double InvCESS = 0d;
                foreach (DataRow varPOSRate in posRateDT.Rows)
                {
                    dblRate = "";
                    InvCESS = 0;
                    dblTaxableVal = 0;

                    // F3 is matched as a string literal against the original cell text, and F1 is
                    // wrapped in Isnull so that empty values match too.
                    DataRow[] filteredRows = tblURP2CMain.Select("Isnull(F1,'')= '" + varPOSRate[0].ToString().Trim() + "' AND F3='" + varPOSRate[1].ToString().Trim() + "'");

                    // Copy them into another DataTable.
                    DataTable dtFiltered = tblURP2CMain.Clone();
                    // Converting F2, F3 and F4 to double on the empty clone makes the Compute sums
                    // below numeric.
                    dtFiltered.Columns["F2"].DataType = typeof(double);
                    dtFiltered.Columns["F3"].DataType = typeof(double);
                    dtFiltered.Columns["F4"].DataType = typeof(double);
                    foreach (DataRow row in filteredRows)
                    {
                        dtFiltered.ImportRow(row);
                    }

                    // The loop runs over the original rows; they all share one rate, so only the
                    // first row passes the dblRate check and the rest reach the continue.
                    foreach (DataRow varinvoice in filteredRows)
                    {
                        if (dblRate == varinvoice[2].ToString())
                        {
                            continue;
                        }

                        string strPOS = varinvoice[0].ToString();
                        // The lookup key uses the same mapping as the stored POS: "28" becomes
                        // "37", other values are padded and cut to two characters, and empty stays
                        // empty.
                        string strExistingPOS = string.IsNullOrEmpty(strPOS) ? strPOS : (strPOS == "28" ? "37" : strPOS.PadLeft(2, '0').Substring(0, 2));
                        // Rate is inserted unquoted, so it is compared numerically with the stored
                        // Rate; non-numeric rate text makes Select throw.
                        if (dtexisting.Select("POS = '" + strExistingPOS + "' AND Rate= " + varinvoice[2].ToString()).Length != 0)
                        {
                            continue;
                        }

                        dblRate = varinvoice[2].ToString();
                        InvCESS = 0;
                        dblTaxableVal = 0;

                        // For the pair (07, 5) above, taxable becomes 100 + 250 = 350, and cess is
                        // summed the same way from F4.
                        if (!Convert.IsDBNull(dtFiltered.Compute("Sum(F2)", "F3=" + varinvoice[2].ToString())))
                        {
                            dblTaxableVal = (double)dtFiltered.Compute("Sum(F2)", "F3=" + varinvoice[2].ToString());
                        }
                        if (!Convert.IsDBNull(dtFiltered.Compute("Sum(F4)", "F3=" + varinvoice[2].ToString())))
                        {
                            InvCESS = (double)dtFiltered.Compute("Sum(F4)", "F3=" + varinvoice[2].ToString());
                        }

                        mySqlCmd = new MySqlCommand("Insert Into" +
                                                    " formgstr1ecomurptocdetail (Gstr1Id,SupplyType,TaxableValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,POS)" +
                                                    " values (@Gstr1Id,@SupplyType,@TaxableValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@POS) ", cnGST);
                        mySqlCmd.Parameters.AddWithValue("@Gstr1Id", count);

                        // The stored POS follows the same mapping as the lookup key on the
                        // existing rows.
                        if (strPOS == "28")
                        {
                            mySqlCmd.Parameters.AddWithValue("@POS", "37");
                        }
                        else if (!string.IsNullOrEmpty(strPOS))
                        {
                            mySqlCmd.Parameters.AddWithValue("@POS", strPOS.Trim().PadLeft(2, '0').Substring(0, 2));
                        }
                        else
                        {
                            mySqlCmd.Parameters.AddWithValue("@POS", strPOS);
                        }

                        // The mapped place of supply is compared with the first two characters of
                        // gstin; an empty place of supply is always treated as INTRA.
                        if (strPOS != "")
                        {
                            if (gstin.ToString().Substring(0, 2).Trim() == (strPOS == "28" ? "37" : strPOS.Trim().PadLeft(2, '0').Substring(0, 2).Trim()))
                            {
                                mySqlCmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                // 5% on 350 is 17.5 in total, split into CGST 8.75 and SGST 8.75.
                                mySqlCmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                mySqlCmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                mySqlCmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                            }
                            else
                            {
                                mySqlCmd.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal) / 100);
                                mySqlCmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                mySqlCmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                mySqlCmd.Parameters.AddWithValue("@SupplyType", "INTER");
                            }
                        }
                        else
                        {
                            mySqlCmd.Parameters.AddWithValue("@IGSTAmt", 0);
                            mySqlCmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                            mySqlCmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                            mySqlCmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                        }

                        mySqlCmd.Parameters.AddWithValue("@Rate", dblRate);
                        mySqlCmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                        mySqlCmd.Parameters.AddWithValue("@InvCessAmt", InvCESS);

                        mySqlCmd.ExecuteNonQuery();
                    }
                }
                // Committing only after every pair is written makes the sheet import
                // all-or-nothing.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, this.prgBar);
                // Appends rather than assigns, so tags from earlier failed imports are kept.
                strError += "ECOMURP2C,";
                return false;
            }
        }

        #endregion E-commerce URP2C
        #endregion E-commerce URP2B

        #region E-commerce AB2B

        /// <summary>
        /// Exports the 'ecoab2b' sheet without the computed-formula option used for URP2C, renames
        /// its columns F1, F2, … and passes it to ImpGSTR1AEcomAB2BA, whose result is ignored, so
        /// this returns true.
        /// </summary>
        public bool ImpGSTR1Aecoab2b()
        {
            Syncfusion.XlsIO.IWorksheet myFormSheet = wb.Worksheets["ecoab2b"];
            System.Data.DataTable dtExcel = myFormSheet.ExportDataTable(myFormSheet.UsedRange, Syncfusion.XlsIO.ExcelExportDataTableOptions.None);
            for (int i = 0; i < dtExcel.Columns.Count; i++)
            {
                dtExcel.Columns[i].ColumnName = string.Format("F{0}", i + 1);
            }
            ImpGSTR1AEcomAB2BA(dtExcel);
            return true;
        }
        #endregion
    }
}
