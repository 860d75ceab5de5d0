/*
 * Imports the B2CLA and B2CS sheets of a GSTR1A Excel workbook into MySQL invoice tables for one
 * client and filing period. Each table-taking import method filters out header and blank rows and
 * finds or creates the FormGstr1 header row whose id keys the detail rows. It then opens a
 * transaction on the shared cnGST connection, optionally deletes earlier non-uploaded detail rows,
 * and inserts one aggregated row per rate within each group of sheet rows. The B2CLA import comes
 * in two layouts, with and without an applicable-percent column, and ImpGSTR1Ab2cs chooses the
 * B2CS layout by looking for that column's header text. Running values live in the instance fields
 * dblRate and dblTaxableVal, and each of these methods catches its own failure, logs it against
 * prgBar, appends the section name to strError and returns false.
 */
using Syncfusion.DocIO.DLS;
using Syncfusion.DocIO;
using System;
using System.Data;
using System.Linq;
using EvviTo.Controls;
using System.Windows;
using Caliburn.Micro;
using System.Data.SqlClient;
using MySql.Data.MySqlClient;
using System.Runtime.InteropServices.ComTypes;
using Syncfusion.XlsIO;
using System.Data.OleDb;
using EvviTo.Core;
namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, System.ComponentModel.INotifyPropertyChanged
    {
        #region Excel Import Method Calls


        #region GSTR1A Impoprt
        #region B2CLA Import 
        /// <summary>
        /// Imports B2CLA rows laid out without an applicable-percent column: F1 and F2 original
        /// invoice number and date, F3 place of supply, F4 and F5 invoice number and date, F6
        /// invoice value, F7 rate, F8 taxable value, F9 cess and F10 e-commerce GSTIN. Returns true
        /// after committing and false after any failure.
        /// </summary>
        public bool ImpGSTR1Ab2claold(DataTable b2claMainTable)
        {
            // Declared outside the try so the catch can roll back, but only when the transaction
            // was actually begun.
            MySqlTransaction tx = null;
            try
            {
                #region Local Variables
                DataTable b2claTable = new DataTable();
                // Keeps rows that have an invoice date and a place of supply, drops the repeated
                // header row whose F3 holds the column title, and orders the rows by invoice
                // number so rows of one invoice sit together. CopyToDataTable throws when no row
                // is left, which lands in the catch and reports B2CLA as failed.
                b2claTable = b2claMainTable.Select("F5 is Not NULL AND F3 IS NOT NULL AND F3 <> 'Original Place Of Supply'", "F4").CopyToDataTable();
                #endregion

                #region Filing Period Wise FormGstr1 Id Get
                // The connection is shared with the other imports and may already be open; this
                // method opens it when needed but never closes it.
                if (cnGST.State == ConnectionState.Closed) { cnGST.Open(); }
                MySqlCommand cmdGST = new MySqlCommand();
                cmdGST = new MySqlCommand(@"Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmdGST.Parameters.AddWithValue("@ClientId", TPClientID);
                cmdGST.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                // ExecuteScalar takes the first Gstr1Id in ascending order, so when several saved
                // GSTR1A headers exist for the period the oldest one is used; null means none
                // exists yet.
                object objGStr1Id = cmdGST.ExecuteScalar();
                if (objGStr1Id == null)
                {
                    // Creates the header with zero turnovers and empty version fields and returns
                    // its new id through LAST_INSERT_ID in the same command. This runs before the
                    // transaction begins, so the header stays even if the detail import later
                    // rolls back.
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
                    cmdGST.Parameters.AddWithValue("@FormName", "GSTR1A");
                    objGStr1Id = cmdGST.ExecuteScalar();

                }

                #endregion
                #region Delete Records from Tables
                // From the delete through the last insert, the work is meant to commit or roll
                // back as one unit.
                tx = cnGST.BeginTransaction();
                // With append off, earlier detail rows for this header are cleared first, while
                // rows flagged 'U' survive. The IS NULL test is needed because NULL <> 'U' is not
                // true in SQL, so rows with no flag would otherwise be kept.
                if (AppendON == false)
                {
                    cmdGST = new MySqlCommand("Delete from formgstr1b2clainv  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdGST.Parameters.AddWithValue("@Gstr1Id", objGStr1Id);
                    cmdGST.ExecuteNonQuery();

                }
                #endregion
                #region Table Initialize
                // Loads the detail rows that remain after the delete, or all rows when appending.
                // This snapshot serves as the duplicate check for the inserts below and is not
                // refreshed as new rows are added.
                string strselect = "Select * from formgstr1b2clainv  where Gstr1Id=@Gstr1Id";
                cmdGST = new MySqlCommand(strselect, cnGST);
                MySqlDataAdapter da1 = new MySqlDataAdapter(strselect, cnGST);
                da1.SelectCommand.Parameters.AddWithValue("@Gstr1Id", objGStr1Id);
                DataTable dtb2cla = new DataTable("formgstr1b2clainv");
                da1.Fill(dtb2cla);
                #endregion

                // Distinct combinations of original invoice, place, invoice, invoice value and
                // e-commerce GSTIN; each combination becomes one group of sheet rows. The groups
                // keep the invoice-number order set by the filter above.
                DataTable dtInvoiceNum = b2claTable.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6", "F10");
                b2claTable.DefaultView.Sort = "F7 Asc";
                string invoiceNum = "";
                int lineNUM = 1;
                double dblInvTotal = 0;

                foreach (DataRow dr in dtInvoiceNum.Rows)
                {

                    // dblRate and dblTaxableVal are instance fields rather than locals, so they
                    // are cleared at the start of every group.
                    dblRate = "";
                    dblTaxableVal = 0;
                    dblInvTotal = 0;
                    if (invoiceNum.ToString().Trim() != dr[3].ToString().Trim())
                    {
                        lineNUM = 0;
                    }
                    invoiceNum = dr[3].ToString().Trim();
                    DataRow[] drv;
                    // IsNull turns an empty F10 into '' so that it matches dr[6], whose ToString
                    // of DBNull is also ''.
                    string strWhere = "F1= '" + dr[0] + "' AND F2= '" + dr[1] + "' AND F3= '" + dr[2] + "' AND F4= '" + dr[3] + "' AND F5= '" + dr[4] + "' AND F6= '" + dr[5] + "' AND IsNull(F10,'')= '" + dr[6].ToString() + "'";
                    drv = b2claTable.Select(strWhere);
                    // The clone has F7, F8 and F9 retyped to double before any row is imported.
                    // ImportRow then converts the sheet text, and Compute can sum numerically and
                    // compare F7 as a number; text that cannot convert throws into the catch.
                    DataTable drdtB2CLA = b2claTable.Clone();
                    drdtB2CLA.Columns["F7"].DataType = typeof(double);
                    drdtB2CLA.Columns["F8"].DataType = typeof(double);
                    drdtB2CLA.Columns["F9"].DataType = typeof(double);

                    foreach (DataRow r in drv)
                    {
                        drdtB2CLA.ImportRow(r);
                    }
                    foreach (DataRow r in drv)
                    {

                        // dblRate holds the last rate written for this group. This skips a row
                        // when an earlier row of the group has the same rate; the per-rate
                        // sums below already cover all rows of that rate.
                        if (Array.IndexOf(drv, r) == Array.FindIndex(drv, x => x[6].ToString() == r[6].ToString()))
                        {
                            // Skips every rate of an invoice when, before this run, the header
                            // already held a row with the same place code and invoice number, so
                            // appending does not duplicate an invoice. The place code here is the
                            // first two characters after left-padding, so '7' is compared as '07'.
                            if (dtb2cla.Select("POS = '" + r[2].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND InvoiceNum= '" + r[3].ToString() + "'").Length == 0)
                            {
                                lineNUM = lineNUM + 1;
                                dblRate = r[6].ToString();
                                dblInvTotal = 0;
                                dblTaxableVal = 0;
                                // Compute sums only over the retyped copy of this group, so totals
                                // never mix in rows of other invoices. It yields DBNull when every
                                // matched cell is empty, which leaves the value at 0.
                                if (!Convert.IsDBNull(drdtB2CLA.Compute("Sum(F8)", "F7=" + r[6].ToString() + "")))
                                {

                                    dblTaxableVal = (double)drdtB2CLA.Compute("Sum(F8)", "F7=" + r[6].ToString() + "");
                                }
                                if (!Convert.IsDBNull(drdtB2CLA.Compute("Sum(F9)", "F7=" + r[6].ToString() + "")))
                                {

                                    dblInvTotal = (double)drdtB2CLA.Compute("Sum(F9)", "F7=" + r[6].ToString() + "");
                                }
                                cmdGST = new MySqlCommand("Insert Into formgstr1b2clainv (Gstr1Id,OriginalInvoiceNum,OriginalInvoiceDate,InvoiceNum,InvoiceDate,InvoiceValue,POS,EcomCTIN,LineNo,TaxableValue,Rate,IGSTAmt,InvCessAmt) values (@Gstr1Id,@OriginalInvoiceNum,@OriginalInvoiceDate,@InvoiceNum,@InvoiceDate,@InvoiceValue,@POS,@EcomCTIN,@LineNo,@TaxableValue,@Rate,@IGSTAmt,@InvCessAmt)", cnGST);
                                cmdGST.Parameters.AddWithValue("@Gstr1Id", objGStr1Id);
                                cmdGST.Parameters.AddWithValue("@OriginalInvoiceNum", r[0].ToString().Trim());
                                // Text containing a slash or dash is parsed as a date in the
                                // current culture, a blank cell is passed through unchanged, and
                                // anything else is read as an Excel serial day number.
                                if (r[1].ToString().Contains("/") || r[1].ToString().Contains("-"))
                                {
                                    cmdGST.Parameters.AddWithValue("@OriginalInvoiceDate", Convert.ToDateTime(r[1]));
                                }
                                else
                                {
                                    DateTime dt;
                                    if (string.IsNullOrEmpty(r[1].ToString()))
                                    {
                                        cmdGST.Parameters.AddWithValue("@OriginalInvoiceDate", r[1]);
                                    }

                                    else
                                    {
                                        // FromOADate turns a plain number such as 45000 into a
                                        // date, while text that is not a number throws into the
                                        // catch.
                                        dt = DateTime.FromOADate(Convert.ToDouble(r[1].ToString()));
                                        cmdGST.Parameters.AddWithValue("@OriginalInvoiceDate", dt);
                                    }
                                }
                                cmdGST.Parameters.AddWithValue("@InvoiceNum", r[3].ToString().Trim());
                                if (r[4].ToString().Contains("/") || r[4].ToString().Contains("-"))
                                {
                                    cmdGST.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(r[4]));
                                }
                                else
                                {
                                    DateTime dt;
                                    if (string.IsNullOrEmpty(r[4].ToString()))
                                    {
                                        cmdGST.Parameters.AddWithValue("@InvoiceDate", r[4]);
                                    }

                                    else
                                    {
                                        dt = DateTime.FromOADate(Convert.ToDouble(r[4].ToString()));
                                        cmdGST.Parameters.AddWithValue("@InvoiceDate", dt);
                                    }
                                }
                                // A blank invoice value is stored as 0.
                                cmdGST.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(r[5].ToString()) ? "0" : r[5]));
                                cmdGST.Parameters.AddWithValue("@EcomCTIN", r[9].ToString().Trim());
                                if (r[2].ToString() != "")
                                {
                                    // Keeps the part before the first dash and pads it to two
                                    // digits, so '29-Name' gives '29' and '7' gives '07'.
                                    cmdGST.Parameters.AddWithValue("@POS", r[2].ToString().Split('-')[0].PadLeft(2, '0').Trim());
                                }

                                else
                                {
                                    cmdGST.Parameters.AddWithValue("@POS", "");
                                }
                                // The rate is stored as text taken from this row; a blank rate
                                // becomes "0".
                                if (r[6].ToString() != "")
                                {
                                    dblRate = r[6].ToString();
                                }
                                else
                                {
                                    dblRate = "0";
                                }
                                cmdGST.Parameters.AddWithValue("@LineNo", lineNUM);
                                cmdGST.Parameters.AddWithValue("@Rate", dblRate);
                                cmdGST.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                // IGST is the rate as a percent of the summed taxable value, so
                                // rate 18 on 1500 gives 270; the summed F9 goes to InvCessAmt.
                                cmdGST.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                cmdGST.Parameters.AddWithValue("@InvCessAmt", dblInvTotal);
                                cmdGST.ExecuteNonQuery();

                            }
                        }
                    }
                }
                // Commits the delete and all the inserts together.
                tx.Commit();
                return true;

            }
            catch (Exception ex)
            {
                // Errors from the rollback itself are swallowed so the original exception is the
                // one logged. A failure before BeginTransaction leaves tx null, so it is only
                // logged.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // strError collects the names of failed sections, each followed by a comma.
                strError = strError + "B2CLA" + ",";
                return false;
            }

        }

        /// <summary>
        /// Imports B2CLA rows laid out with an applicable-percent column at F7, which shifts rate,
        /// taxable value, cess and e-commerce GSTIN to F8, F9, F10 and F11. The header lookup,
        /// delete, grouping and line numbering work the same way as in ImpGSTR1Ab2claold.
        /// </summary>
        public bool ImpGSTR1Ab2claWithDP(DataTable b2claMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                #region Local Variables
                DataTable b2claTable = new DataTable();
                // The filter matches the other layout, since F3 and F5 come before the added
                // column and stay in place.
                b2claTable = b2claMainTable.Select("F5 is Not NULL AND F3 IS NOT NULL AND F3 <> 'Original Place Of Supply'", "F4").CopyToDataTable();
                #endregion

                #region Filing Period Wise FormGstr1 Id Get
                if (cnGST.State == ConnectionState.Closed) { cnGST.Open(); }
                MySqlCommand cmdGST = new MySqlCommand();
                cmdGST = new MySqlCommand(@"Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmdGST.Parameters.AddWithValue("@ClientId", TPClientID);
                cmdGST.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object objGStr1Id = cmdGST.ExecuteScalar();
                if (objGStr1Id == null)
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
                    cmdGST.Parameters.AddWithValue("@FormName", "GSTR1A");
                    objGStr1Id = cmdGST.ExecuteScalar();

                }

                #endregion
                #region Delete Records from Tables
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    cmdGST = new MySqlCommand("Delete from formgstr1b2clainv  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdGST.Parameters.AddWithValue("@Gstr1Id", objGStr1Id);
                    cmdGST.ExecuteNonQuery();

                }
                #endregion
                #region Table Initialize
                string strselect = "Select * from formgstr1b2clainv  where Gstr1Id=@Gstr1Id";
                cmdGST = new MySqlCommand(strselect, cnGST);
                MySqlDataAdapter da1 = new MySqlDataAdapter(strselect, cnGST);
                da1.SelectCommand.Parameters.AddWithValue("@Gstr1Id", objGStr1Id);
                DataTable dtb2cla = new DataTable("formgstr1b2clainv");
                da1.Fill(dtb2cla);
                #endregion

                // Groups now use F11 as the e-commerce GSTIN key. The percent column F7 is not
                // part of the key, so rows in one group may carry different percents.
                DataTable dtInvoiceNum = b2claTable.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6", "F11");
                b2claTable.DefaultView.Sort = "F8 Asc";
                string invoiceNum = "";
                int lineNUM = 1;
                double dblInvTotal = 0;

                foreach (DataRow dr in dtInvoiceNum.Rows)
                {

                    dblRate = "";
                    dblTaxableVal = 0;
                    dblInvTotal = 0;
                    if (invoiceNum.ToString().Trim() != dr[3].ToString().Trim())
                    {
                        lineNUM = 0;
                    }
                    invoiceNum = dr[3].ToString().Trim();
                    DataRow[] drv;
                    string strWhere = "F1= '" + dr[0] + "' AND F2= '" + dr[1] + "' AND F3= '" + dr[2] + "' AND F4= '" + dr[3] + "' AND F5= '" + dr[4] + "' AND F6= '" + dr[5] + "' AND IsNull(F11,'')= '" + dr[6].ToString() + "'";
                    drv = b2claTable.Select(strWhere);
                    DataTable drdtB2CLA = b2claTable.Clone();
                    // Retypes the rate, taxable and cess columns to double for Compute, each one
                    // position later than in the other layout.
                    drdtB2CLA.Columns["F8"].DataType = typeof(double);
                    drdtB2CLA.Columns["F9"].DataType = typeof(double);
                    drdtB2CLA.Columns["F10"].DataType = typeof(double);

                    foreach (DataRow r in drv)
                    {
                        drdtB2CLA.ImportRow(r);
                    }
                    foreach (DataRow r in drv)
                    {

                        // One insert is made per distinct rate in F8 within the group, taken from
                        // the first row carrying that rate; that row also supplies the percent
                        // used below.
                        if (Array.IndexOf(drv, r) == Array.FindIndex(drv, x => x[7].ToString() == r[7].ToString()))
                        {
                            if (dtb2cla.Select("POS = '" + r[2].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND InvoiceNum= '" + r[3].ToString() + "'").Length == 0)
                            {
                                lineNUM = lineNUM + 1;
                                dblRate = r[7].ToString();
                                dblInvTotal = 0;
                                dblTaxableVal = 0;
                                if (!Convert.IsDBNull(drdtB2CLA.Compute("Sum(F9)", "F8=" + r[7].ToString() + "")))
                                {

                                    dblTaxableVal = (double)drdtB2CLA.Compute("Sum(F9)", "F8=" + r[7].ToString() + "");
                                }
                                if (!Convert.IsDBNull(drdtB2CLA.Compute("Sum(F10)", "F8=" + r[7].ToString() + "")))
                                {

                                    dblInvTotal = (double)drdtB2CLA.Compute("Sum(F10)", "F8=" + r[7].ToString() + "");
                                }
                                cmdGST = new MySqlCommand("Insert Into formgstr1b2clainv (Gstr1Id,OriginalInvoiceNum,OriginalInvoiceDate,InvoiceNum,InvoiceDate,InvoiceValue,POS,EcomCTIN,LineNo,TaxableValue,Rate,IGSTAmt,InvCessAmt,DifferentialPercent) values (@Gstr1Id,@OriginalInvoiceNum,@OriginalInvoiceDate,@InvoiceNum,@InvoiceDate,@InvoiceValue,@POS,@EcomCTIN,@LineNo,@TaxableValue,@Rate,@IGSTAmt,@InvCessAmt,@DifferentialPercent)", cnGST);
                                cmdGST.Parameters.AddWithValue("@Gstr1Id", objGStr1Id);
                                cmdGST.Parameters.AddWithValue("@OriginalInvoiceNum", r[0].ToString().Trim());
                                if (r[1].ToString().Contains("/") || r[1].ToString().Contains("-"))
                                {
                                    cmdGST.Parameters.AddWithValue("@OriginalInvoiceDate", Convert.ToDateTime(r[1]));
                                }
                                else
                                {
                                    DateTime dt;
                                    if (string.IsNullOrEmpty(r[1].ToString()))
                                    {
                                        cmdGST.Parameters.AddWithValue("@OriginalInvoiceDate", r[1]);
                                    }

                                    else
                                    {
                                        dt = DateTime.FromOADate(Convert.ToDouble(r[1].ToString()));
                                        cmdGST.Parameters.AddWithValue("@OriginalInvoiceDate", dt);
                                    }
                                }
                                cmdGST.Parameters.AddWithValue("@InvoiceNum", r[3].ToString().Trim());
                                if (r[4].ToString().Contains("/") || r[4].ToString().Contains("-"))
                                {
                                    cmdGST.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(r[4]));
                                }
                                else
                                {
                                    DateTime dt;
                                    if (string.IsNullOrEmpty(r[4].ToString()))
                                    {
                                        cmdGST.Parameters.AddWithValue("@InvoiceDate", r[4]);
                                    }

                                    else
                                    {
                                        dt = DateTime.FromOADate(Convert.ToDouble(r[4].ToString()));
                                        cmdGST.Parameters.AddWithValue("@InvoiceDate", dt);
                                    }
                                }
                                cmdGST.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(r[5].ToString()) ? "0" : r[5]));
                                cmdGST.Parameters.AddWithValue("@EcomCTIN", r[10].ToString().Trim());
                                if (r[2].ToString() != "")
                                {
                                    // Unlike the other layout, this does not split on a dash. It
                                    // trims, pads and keeps the first two characters, so '29-Name'
                                    // gives '29' and '7' gives '07'.
                                    cmdGST.Parameters.AddWithValue("@POS", r[2].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                }

                                else
                                {
                                    cmdGST.Parameters.AddWithValue("@POS", "");
                                }
                                if (r[7].ToString() != "")
                                {
                                    dblRate = r[7].ToString();
                                }
                                else
                                {
                                    dblRate = "0";
                                }
                                cmdGST.Parameters.AddWithValue("@LineNo", lineNUM);
                                cmdGST.Parameters.AddWithValue("@Rate", dblRate);
                                cmdGST.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                // A blank, a single space or "0" in F7 means a multiplier of 1,
                                // and any other value is used as read. For example, rate 18,
                                // taxable 1000 and a cell holding 0.65 give 18 * 1000 / 100 * 0.65
                                // = 117.
                                double dblApplicablePct = (r[6].ToString() == "" || r[6].ToString() == " " || r[6].ToString() == "0") ? 1 : Convert.ToDouble(r[6]);
                                cmdGST.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                cmdGST.Parameters.AddWithValue("@InvCessAmt", dblInvTotal);
                                // The same blank tests decide whether DifferentialPercent is
                                // stored; otherwise the F7 value is stored as a number.
                                if(r[6].ToString()=="" || r[6].ToString()==" " || r[6].ToString() == "0")
                                {
                                    cmdGST.Parameters.AddWithValue("@DifferentialPercent", null);
                                }
                                else
                                    cmdGST.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(r[6].ToString()) ? "0" : r[6]));
                                cmdGST.ExecuteNonQuery();

                            }
                        }
                    }
                }
                // Commits the delete and every insert of this layout as one unit.
                tx.Commit();
                return true;

            }
            catch (Exception ex)
            {
                // Same recovery as the other layout: roll back if begun, log, record B2CLA as
                // failed and return false.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = strError + "B2CLA" + ",";
                return false;
            }

        }
        #endregion

        #region B2CS Import
        /// <summary>
        /// Reads the b2cs worksheet of wb using computed formula values rather than formulas, and
        /// renames its columns F1, F2 and so on by position so both layouts can address them the
        /// same way. It then picks the layout by whether any F3 cell holds the applicable-percent
        /// header text. It returns true whatever the chosen import returns.
        /// </summary>
        public bool ImpGSTR1Ab2cs()
        {
            IWorksheet wsheet = wb.Worksheets["b2cs"];
            DataTable b2csMainTable = wsheet.ExportDataTable(wsheet.UsedRange, ExcelExportDataTableOptions.ComputedFormulaValues);
            for (int colCOunt = 0; colCOunt < b2csMainTable.Columns.Count; colCOunt++)
            {
                b2csMainTable.Columns[colCOunt].ColumnName = String.Format("F{0}", colCOunt + 1);
            }
            // Only the layout with the percent column has that header text in its third column.
            if (b2csMainTable.Select("F3 = 'Applicable % of Tax Rate'").Length != 0)
            {
                ImpGSTR1Ab2csWithDP(b2csMainTable);
            }
            else
            {
                ImpGSTR1Ab2csold(b2csMainTable);
            }

            return true;
        }


        /// <summary>
        /// Imports B2CS rows laid out without a percent column: F2 place of supply, F3 rate, F4
        /// taxable value, F5 cess and F6 e-commerce GSTIN. One row is inserted per place and rate
        /// pair. The tax is split into IGST, or into CGST plus SGST, by comparing the place with
        /// the state code at the start of gstin.
        /// </summary>
        public bool ImpGSTR1Ab2csold(DataTable b2csMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                #region Local Variables
                DataTable b2csTable = new DataTable();
                // Drops rows with no taxable value or no place, and drops the header row whose
                // place column starts with its title. CopyToDataTable throws when nothing remains,
                // which reports B2CS as failed.
                b2csTable = b2csMainTable.Select("F4 is Not NULL And F2 IS NOT NULL AND TRIM(F2) Not like 'Place Of Supply%'").CopyToDataTable();
                // Trims every place value so the grouping key below and the group filter, which
                // trims as well, agree.
                DataColumn[] dataColumn = b2csTable.Columns.Cast<DataColumn>().Where(c => c.ColumnName == "F2").ToArray();
                foreach (DataRow row in b2csTable.Rows)
                {
                    foreach (DataColumn col in dataColumn)
                    {
                        row.SetField(col, row.Field<string>(col).Trim());
                    }
                }
                #endregion

                #region Filing Period Wise FormGstr1 Id Get
                if (cnGST.State == ConnectionState.Closed) { cnGST.Open(); }
                MySqlCommand cmdGST = new MySqlCommand();

                cmdGST = new MySqlCommand(@"Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmdGST.Parameters.AddWithValue("@ClientId", TPClientID);
                cmdGST.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object objGStr1Id = cmdGST.ExecuteScalar();
                if (objGStr1Id == null)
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
                    cmdGST.Parameters.AddWithValue("@FormName", "GSTR1A");
                    objGStr1Id = cmdGST.ExecuteScalar();

                }

                #endregion
                #region Delete Records from Tables
                // The delete and all inserts below share this transaction; the header lookup or
                // insert above is not part of it.
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    cmdGST = new MySqlCommand("Delete from formgstr1b2csinv  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdGST.Parameters.AddWithValue("@Gstr1Id", objGStr1Id);
                    cmdGST.ExecuteNonQuery();
                }
                #endregion
                #region Table Initialize
                string strselect = "Select * from formgstr1b2csinv  where Gstr1Id=@Gstr1Id";
                cmdGST = new MySqlCommand(strselect, cnGST);
                MySqlDataAdapter da1 = new MySqlDataAdapter(strselect, cnGST);
                da1.SelectCommand.Parameters.AddWithValue("@Gstr1Id", objGStr1Id);
                DataTable dtb2cs = new DataTable("formgstr1b2csinv");
                da1.Fill(dtb2cs);
                #endregion

                // Distinct place and rate pairs, so each group has one rate and produces at most
                // one insert.
                DataTable dtPOS = b2csTable.DefaultView.ToTable(true, "F2", "F3");
                b2csTable.DefaultView.Sort = "F3 Asc";
                double dblInvTotal = 0;
                int lineNum = 0;
                foreach (DataRow dr in dtPOS.Rows)
                {
                    dblRate = "";
                    dblInvTotal = 0;
                    dblTaxableVal = 0;
                    DataRow[] drv;
                    // Isnull matches an empty place against the empty key produced for DBNull.
                    string strWhere = "Isnull(F2,'')= '" + dr[0].ToString().Trim() + "' AND F3='" + dr[1].ToString().Trim() + "'";
                    drv = b2csTable.Select(strWhere);
                    // The clone retypes rate, taxable value and cess to double so Compute can
                    // filter by rate and sum the amounts.
                    DataTable drdtb2cs = b2csTable.Clone();
                    drdtb2cs.Columns["F3"].DataType = typeof(double);
                    drdtb2cs.Columns["F4"].DataType = typeof(double);
                    drdtb2cs.Columns["F5"].DataType = typeof(double);
                    foreach (DataRow r in drv)
                    {
                        drdtb2cs.ImportRow(r);
                    }
                    // dblRate is "" at the start of each group, so the first row is inserted and
                    // sets it, and the remaining rows of the group share that rate and are
                    // skipped. After a continue, dblRate stays empty, so the later rows are
                    // checked again and skipped in the same way.
                    foreach (DataRow r in drv)
                    {
                        if (dblRate != r[2].ToString())
                        {
                            if (!string.IsNullOrEmpty(r[1].ToString()))
                            {
                                // A place and rate pair already stored before the run is skipped,
                                // so appending the same sheet again does not add a second row.
                                // Place 28 is looked for as the 37 it is stored as.
                                if (dtb2cs.Select("POS = '" + (r[1].ToString() == "28" ? "37" : r[1].ToString().PadLeft(2, '0').Substring(0, 2)) + "' AND Rate= " + r[2].ToString() + "").Length != 0)
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                // An empty place is looked up as an empty POS without padding.
                                if (dtb2cs.Select("POS = '" + r[1].ToString() + "' AND Rate= " + r[2].ToString() + "").Length != 0)
                                {
                                    continue;
                                }
                            }
                            lineNum++;
                            dblRate = r[2].ToString();
                            dblInvTotal = 0;
                            dblTaxableVal = 0;
                            // Sums taxable value and cess over the group rows with this rate;
                            // because a group is a single place and rate, these are the totals for
                            // the whole pair.
                            if (!Convert.IsDBNull(drdtb2cs.Compute("Sum(F4)", "F3=" + r[2].ToString() + "")))
                            {
                                dblTaxableVal = (double)drdtb2cs.Compute("Sum(F4)", "F3=" + r[2].ToString() + "");
                            }
                            if (!Convert.IsDBNull(drdtb2cs.Compute("Sum(F5)", "F3=" + r[2].ToString() + "")))
                            {
                                dblInvTotal = (double)drdtb2cs.Compute("Sum(F5)", "F3=" + r[2].ToString() + "");
                            }
                            cmdGST = new MySqlCommand("Insert Into formgstr1b2csinv (Gstr1Id,SupplyType,TaxableValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,EcomCTIN,InvCessAmt,EcomType,POS) values (@Gstr1Id,@SupplyType,@TaxableValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@EcomCTIN,@InvCessAmt,@EcomType,@POS) ", cnGST);
                            cmdGST.Parameters.AddWithValue("@Gstr1Id", objGStr1Id);
                            cmdGST.Parameters.AddWithValue("@EcomCTIN", r[5].ToString().Trim());
                            // EcomType is "E" when an e-commerce GSTIN is given and "OE" when it
                            // is blank.
                            if (r[5].ToString().Trim() != "" && r[5].ToString().Trim() != null)
                            {
                                cmdGST.Parameters.AddWithValue("@EcomType", "E");
                            }

                            else
                            {
                                cmdGST.Parameters.AddWithValue("@EcomType", "OE");
                            }
                            // Place 28 is stored as 37, matching the lookup above. Other places
                            // are trimmed and padded to two digits, and an empty place stays
                            // empty.
                            if (r[1].ToString() == "28")
                            {
                                cmdGST.Parameters.AddWithValue("@POS", "37");
                            }
                            else if (!string.IsNullOrEmpty(r[1].ToString()))
                            {
                                cmdGST.Parameters.AddWithValue("@POS", r[1].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                            }
                            else
                            {
                                cmdGST.Parameters.AddWithValue("@POS", r[1].ToString());
                            }
                            if (r[1].ToString() != "")
                            {
                                // A place code equal to the first two characters of gstin means an
                                // intra-state supply, where the tax is split in half: rate 18 on
                                // 1000 gives CGST 90 and SGST 90. A different code instead gives
                                // IGST 180 with no CGST or SGST.
                                if (gstin.ToString().Substring(0, 2).Trim() == (r[1].ToString() == "28" ? "37" : r[1].ToString().PadLeft(2, '0').Substring(0, 2).Trim()))
                                {
                                    cmdGST.Parameters.AddWithValue("@IGSTAmt", 0);
                                    cmdGST.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                    cmdGST.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                    cmdGST.Parameters.AddWithValue("@SupplyType", "INTRA");
                                }

                                else
                                {
                                    cmdGST.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                    cmdGST.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmdGST.Parameters.AddWithValue("@SGSTAmt", 0);
                                    cmdGST.Parameters.AddWithValue("@SupplyType", "INTER");
                                }
                            }
                            else
                            {
                                // A row with no place of supply is treated as intra-state and
                                // split the same way.
                                cmdGST.Parameters.AddWithValue("@IGSTAmt", 0);
                                cmdGST.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                cmdGST.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                cmdGST.Parameters.AddWithValue("@SupplyType", "INTRA");

                            }
                            cmdGST.Parameters.AddWithValue("@Rate", dblRate);
                            cmdGST.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            cmdGST.Parameters.AddWithValue("@InvCessAmt", dblInvTotal);
                            cmdGST.ExecuteNonQuery();
                        }
                    }

                }

                // The delete and every insert of this sheet commit together; any exception before
                // this point rolls them back in the catch.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // A rollback failure is ignored so that the original exception is the one logged,
                // and the method reports B2CS as failed.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = strError + "B2CS" + ",";
                return false;
            }
        }
        #endregion  
        #endregion
        #endregion





    }
}
