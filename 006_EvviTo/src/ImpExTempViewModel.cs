/*
 * Imports the B2B invoice sheet of a GSTR1 Excel workbook into the formgstr1b2binv table of a
 * MySQL database. ImpGSTR1b2b reads the sheet through the OleDb connection, trying the sheet name
 * b2b and then b2b,sez,de, and picks an importer from header text found in the cells. The two
 * importers shown follow one path: find or create the FormGstr1 header row for the client and
 * filing period, start a transaction, delete or keep earlier lines depending on AppendON, then
 * group sheet rows into invoices and write one line per tax rate with summed taxable value and
 * cess, splitting tax into IGST or CGST and SGST. They differ in column positions and in a few
 * mappings. The shared members da, dbset, dblRate and dblTaxableVal are overwritten on every call,
 * so overlapping calls would overwrite each other's state.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Data.Odbc;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Data.SqlClient;
using MySql.Data.MySqlClient;
using EvviTo.Controls;
using Excel = Microsoft.Office.Interop.Excel;
using System.Timers;

namespace EvviTo
{
    public partial class ImpExTempViewModel : Workspace, INotifyPropertyChanged
    {
        Microsoft.Office.Interop.Excel.Application excel;
        Microsoft.Office.Interop.Excel.Workbook wb;

        bool blnDeptTaxProTemplate;
        private bool blnMessage;

        public string strExcelGSTIN;

        public string strExcelMonth;

        public string strFormMonth;

        private bool blnB2CSError;

        public bool TaxProTemplateChecked;
        public bool DeptTemplateChecked;

        private string _importFilePath;

        private string _selectedForm;

        private string _selectedFormFY;

        private string _filingPeriod;

        private ProgressControlModel _prgBar;

        private bool _appendON;

        private bool _checkGSTINWithFileName;

        private bool _otherVersionOfExcel;

        private ObservableCollection<SheetNameItem> _lstImportSheetItems;

        private int _SelectIndex;
        private bool _inProgress;
        private string _progressText;
        private string _dbLastAction;

        #region ImpGSTR1B2B

        /// <summary>
        /// Returns true as soon as either sheet name yields a table, whichever importer then runs;
        /// that importer's own result is not passed on, so its failures show only through strError
        /// and the log. Only the first read swallows errors; if the fallback read also throws, the
        /// exception leaves this method.
        /// </summary>
        public bool ImpGSTR1b2b()
        {
            DataTable dtbs = null;
            try
            {
                // Header rows are kept here because the layout is recognised by header text.
                // Column names F1, F2 and so on are the names OleDb gives when the sheet is read
                // without a header row.
                da = new OleDbDataAdapter("select * from [b2b$] WHERE [F1] IS NOT NULL", con);
                da.TableMappings.Add("b2b$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);

                dtbs = dbset.Tables[0];
            }
            catch(Exception ex)
            {

            }
            // dtbs is still null only when reading the b2b sheet threw, for example when the
            // workbook names the sheet b2b,sez,de instead.
            if(dtbs==null)
            {
                da = new OleDbDataAdapter("select * from [b2b,sez,de$] WHERE [F1] IS NOT NULL", con);
                dbset = new DataSet();
                da.Fill(dbset);
                dtbs = dbset.Tables[0];
            }
            if (dtbs != null)
            {
                // A cell reading 'Applicable % of Tax Rate' in F8 picks that layout first;
                // otherwise 'Receiver Name' in F2 picks the newer layout, and any other sheet is
                // read as the original layout.
                if (dtbs.Select("F8 = 'Applicable % of Tax Rate'").Length > 0)
                {
                    ImpGSTR1b2bWithDP();
                }
                else if (dtbs.Select("F2 = 'Receiver Name'") != null && dtbs.Select("F2 = 'Receiver Name'").Length > 0)
                {
                    ImpGSTR1b2bNew();
                }
                else
                {
                    ImpGSTR1b2bOld();
                }
                
                return true;
            }
            return false;
            
        }
        /// <summary>
        /// Imports the original layout, where by the indexes used below F1 is the recipient GSTIN,
        /// F2 the invoice number, F3 the date, F4 the invoice value, F5 place of supply, F6 reverse
        /// charge, F7 invoice type, F8 e-commerce GSTIN, F9 rate, F10 taxable value and F11 cess.
        /// Returns false after rolling back and logging on any error.
        /// </summary>
        public bool ImpGSTR1b2bOld()
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable dtbs = null;
                try
                {
                    // Drops the column-title row and rows with no date, and orders by invoice
                    // number so that the distinct invoices built below come out grouped by number,
                    // which the line numbering depends on.
                    da = new OleDbDataAdapter("select * from [b2b$] WHERE ([F1] IS NOT NULL AND [F1] <> 'GSTIN/UIN of Recipient') and [F3] IS NOT NULL " +
                        " order by [F2]", con);
                    da.TableMappings.Add("b2b$", "TestTable");
                    dbset = new DataSet();
                    da.Fill(dbset);
                    dtbs = dbset.Tables[0];
                }
                catch
                {
                    
                }
                if (dtbs == null)
                {
                    da = new OleDbDataAdapter("select * from [b2b,sez,de$] WHERE ([F1] IS NOT NULL AND [F1] <> 'GSTIN/UIN of Recipient') and [F3] IS NOT NULL " +
                        " order by [F2]", con);
                    dbset = new DataSet();
                    da.Fill(dbset);
                    dtbs = dbset.Tables[0];
                }
                // The MySQL connection is opened only when closed and is not closed again by this
                // method.
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmd_ = new MySqlCommand();
                int m = 0;
                // ExecuteScalar returns the first column of the first row, so when several saved
                // GSTR1 headers exist for the period the lowest Gstr1Id is used; GSTR1A headers
                // are never picked.
                cmd_ = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd_.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd_.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                var Gstr1Id = cmd_.ExecuteScalar();
                // With no header yet, one is created with zero turnover and empty version fields,
                // and LAST_INSERT_ID in the same batch returns its key. This insert runs before
                // the transaction starts, so a later rollback leaves the header in place.
                if (Gstr1Id == null)
                {
                    cmd_ = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) " +
                        " Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    cmd_.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd_.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd_.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd_.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmd_.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmd_.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmd_.Parameters.AddWithValue("@AppVersion", "");
                    cmd_.Parameters.AddWithValue("@HashCode", "");
                    cmd_.Parameters.AddWithValue("@AppMode", "");
                    cmd_.Parameters.AddWithValue("@FormName", "GSTR1");
                    Gstr1Id = cmd_.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                // In replace mode earlier lines of this return are deleted, except lines whose
                // ctlUploadFlag is 'U', which survive even a replacing import.
                if (!AppendON)
                {
                    cmd_ = new MySqlCommand("Delete from formgstr1b2binv  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd_.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                    cmd_.ExecuteNonQuery();
                }
                // Snapshot of the lines left after the optional delete. Each sheet row is checked
                // against it, and an invoice whose recipient and number are already saved is
                // skipped, so importing the same sheet twice in append mode adds no duplicates.
                // The snapshot is not refreshed as lines are inserted, so later rates of an
                // invoice written in this run are still added.
                string sp = ("Select * from formgstr1b2binv  where Gstr1Id=@Gstr1Id");
                cmd_ = new MySqlCommand(sp, cnGST);
                MySqlDataAdapter dadaf = new MySqlDataAdapter(sp, cnGST);
                dadaf.SelectCommand.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                DataTable dtbf = new DataTable("formgstr1b2binv");
                dadaf.Fill(dtbf);

                // Distinct combinations of the eight invoice-level columns; each one is treated as
                // one invoice whose rate rows are then gathered from dtbs. Rows keep
                // first-appearance order, which is the invoice-number order of the query.
                DataTable tbl = dtbs.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F8");
                dtbs.DefaultView.Sort = "F9 Asc";
                double IvCessAmt = 0;
                string invno = "";
                foreach (DataRow dr4 in tbl.Rows)
                {
                    dblRate = "";
                    IvCessAmt = 0;
                    dblTaxableVal = 0;
                    // Line numbers restart for each new invoice number. Two headers with the same
                    // number, such as one number used for two recipients, share one running count
                    // because they are adjacent.
                    if (invno.ToString().Trim() != dr4[1].ToString().Trim())
                    {
                        m = 0;
                    }
                    invno = dr4[1].ToString().Trim();
                    DataRow[] rows;
                    // Empty value, place-of-supply, reverse-charge, type and e-commerce cells are
                    // compared through Isnull so that blank cells still match their header row. A
                    // quote inside any value would break this filter string.
                    string str11 = "F1= '" + dr4[0] + "' AND F2= '" + dr4[1] + "' AND F3= '" + dr4[2] + "' AND Isnull(F4,'')= '" + dr4[3] + "' AND Isnull(F5,'')= '" + dr4[4] + "' AND Isnull(F6,'')= '" + dr4[5].ToString() + "' AND IsNull(F7,'')= '" + dr4[6].ToString() + "' AND Isnull(F8,'') = '" + dr4[7].ToString() + "'";
                    rows = dtbs.Select(str11, "F9 Asc");
                    // Typed copy of this invoice's rows with F9, F10 and F11 as double, so that
                    // the rate filter compares numbers and Sum adds values rather than text. The
                    // column types can be changed only because the clone holds no rows yet.
                    DataTable dt34 = dtbs.Clone();
                    dt34.Columns["F9"].DataType = typeof(double);
                    dt34.Columns["F10"].DataType = typeof(double);
                    dt34.Columns["F11"].DataType = typeof(double);
                    foreach (DataRow dr3 in rows)
                    {
                        dt34.ImportRow(dr3);
                    }
                    foreach (DataRow dr in rows)
                    {
                        // Writes one line per distinct rate, skipping consecutive rows with the
                        // rate just written and any invoice already in the table for this
                        // recipient. The rows are selected in rate order, so rows of one rate are
                        // adjacent.
                        if (dblRate != dr[8].ToString() && dtbf.Select("CTIN = '" + dr[0].ToString() + "' AND InvoiceNum= '" + dr[1].ToString() + "'").Length == 0)
                        

                        {
                            // m is raised before the header-text test below, so a row rejected
                            // there still uses up a line number.
                            m += 1;
                            dblRate = dr[8].ToString();
                            IvCessAmt = 0;
                            dblTaxableVal = 0;
                            // Totals all rows of this invoice that share the rate, e.g. two rows
                            // at rate 18 with taxable values 1000 and 500 give one line of 1500.
                            // Compute returns DBNull when every value is empty, which leaves the
                            // total at 0.
                            if (!Convert.IsDBNull(dt34.Compute("Sum(F10)", "F9=" + dr[8].ToString())))
                            {
                                dblTaxableVal = (double)dt34.Compute("Sum(F10)", "F9=" + dr[8].ToString());
                            }
                            if (!Convert.IsDBNull(dt34.Compute("Sum(F11)", "F9=" + dr[8].ToString())))
                            {
                                IvCessAmt = (double)dt34.Compute("Sum(F11)", "F9=" + dr[8].ToString());
                            }

                            cmd_ = new MySqlCommand("Insert Into formgstr1b2binv (Gstr1Id,CTIN,InvoiceNum,InvoiceDate,InvoiceValue,POS,ReverseCharge,EcomCTIN,InvoiceType,LineNo,Rate,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) " +
                            " values (@Gstr1Id,@CTIN,@InvoiceNum,@InvoiceDate,@InvoiceValue,@POS,@ReverseCharge,@EcomCTIN,@InvoiceType,@LineNo,@Rate,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt);", cnGST);
                            // Title and summary rows and rows with an empty date get a prepared
                            // command that is never executed.
                            if (dr[0].ToString() != "GSTIN/UIN of Recipient" && dr[0].ToString() != "No. of Recipients" && dr[0].ToString() != "Summary For B2B(4)" && dr[2].ToString() != "")
                            {
                                cmd_.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                                // The recipient GSTIN is upper-cased and trimmed, and longer text
                                // keeps only its first 15 characters.
                                if (dr[0].ToString().ToUpper().Trim().Length > 15)
                                {
                                    cmd_.Parameters.AddWithValue("@CTIN", dr[0].ToString().ToUpper().Trim().Substring(0, 15));
                                }
                                else
                                {
                                    cmd_.Parameters.AddWithValue("@CTIN", dr[0].ToString().ToUpper().Trim());
                                }
                                cmd_.Parameters.AddWithValue("@InvoiceNum", dr[1].ToString().Trim());
                                // Dates arrive either as text containing '/' or '-', parsed with
                                // the current culture, or as an Excel serial number, e.g. 43831
                                // becomes 1 January 2020 through FromOADate.
                                if (dr[2].ToString().Contains("/") || dr[2].ToString().Contains("-"))
                                {
                                    cmd_.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr[2]));
                                }
                                else if (string.IsNullOrEmpty(dr[2].ToString()))
                                {
                                    cmd_.Parameters.AddWithValue("@InvoiceDate", null);
                                }
                                else
                                {
                                    cmd_.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr[2].ToString())));
                                }
                                // An empty invoice value is stored as 0; any other cell must
                                // convert to a number or the import stops.
                                cmd_.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(dr[3].ToString()) == true ? 0 : dr[3]));
                                // Any Y in the reverse-charge cell, such as 'Yes' or 'y', counts
                                // as Y; anything else, blank included, is N.
                                string p1 = dr[5].ToString().ToUpper().Contains("Y") ? "Y" : "N";
                                cmd_.Parameters.AddWithValue("@ReverseCharge", p1);
                                // For SEZ supplies the place of supply is taken from the sheet
                                // with 28 stored as 37, padded to two digits ('7' becomes '07')
                                // and cut to two ('123' becomes '12'); when blank, the first two
                                // characters of the recipient GSTIN are used.
                                if (dr[6].ToString() == "SEZ supplies with payment" || dr[6].ToString() == "SEZ supplies without payment")
                                {
                                    if (dr[4].ToString() == "28")
                                    {
                                        cmd_.Parameters.AddWithValue("@POS", "37");
                                    }
                                    else if (dr[4].ToString() != "" && dr[4].ToString() != null)
                                    {
                                        cmd_.Parameters.AddWithValue("@POS", dr[4].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                    }
                                    else
                                    {
                                        cmd_.Parameters.AddWithValue("@POS", dr[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                    }
                                    // SEZ supplies with payment go to integrated tax, e.g. rate 18
                                    // on 1500 gives 270 IGST; without payment the tax is zero.
                                    if (dr[6].ToString() == "SEZ supplies with payment")
                                    {
                                        cmd_.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                    }
                                    else
                                    {
                                        cmd_.Parameters.AddWithValue("@IGSTAmt", 0);
                                    }
                                    cmd_.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmd_.Parameters.AddWithValue("@SGSTAmt", 0);
                                }
                                else if (dr[4].ToString() != "")
                                {
                                    // The same 28-to-37 rule applies both to the stored place of
                                    // supply and to the comparison with the first two characters
                                    // of the client gstin just below.
                                    if (dr[4].ToString() == "28")
                                    {
                                        cmd_.Parameters.AddWithValue("@POS", "37");
                                    }
                                    else
                                    {
                                        cmd_.Parameters.AddWithValue("@POS", dr[4].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                    }
                                    // Same state code as the client means the tax is halved into
                                    // CGST and SGST, e.g. rate 18 on 1000 gives 90 each; a
                                    // different code puts the full 180 into IGST.
                                    if (gstin.ToString().Trim().Substring(0, 2) == (dr[4].ToString() == "28" ? "37" : dr[4].ToString().Trim().PadLeft(2, '0').Substring(0, 2)))
                                    {

                                        cmd_.Parameters.AddWithValue("@IGSTAmt", 0);
                                        cmd_.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                        cmd_.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);

                                    }
                                    else
                                    {
                                        cmd_.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                        cmd_.Parameters.AddWithValue("@CGSTAmt", 0);
                                        cmd_.Parameters.AddWithValue("@SGSTAmt", 0);
                                    }
                                }
                                else
                                {
                                    // With no place of supply, the recipient GSTIN's first two
                                    // characters stand in for it, both as the stored value and for
                                    // choosing between IGST and CGST with SGST.
                                    cmd_.Parameters.AddWithValue("@POS", dr[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                    if (dr[0].ToString().Trim().Substring(0, 2) == gstin.ToString().Trim().Substring(0, 2))
                                    {
                                        cmd_.Parameters.AddWithValue("@IGSTAmt", 0);
                                        cmd_.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                        cmd_.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);

                                    }
                                    else
                                    {
                                        cmd_.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                        cmd_.Parameters.AddWithValue("@CGSTAmt", 0);
                                        cmd_.Parameters.AddWithValue("@SGSTAmt", 0);
                                    }
                                }
                                cmd_.Parameters.AddWithValue("@EcomCTIN", dr[7].ToString().Trim());
                                // Type text is matched exactly and case-sensitively; any text not
                                // listed, blank included, is stored as an empty code. This layout
                                // has no bonded-warehouse code.
                                if (dr[6].ToString() == "Regular" || dr[6].ToString() == "Regular B2B")
                                {
                                    cmd_.Parameters.AddWithValue("@InvoiceType", "R");
                                }
                                else if (dr[6].ToString() == "SEZ supplies with payment")
                                {
                                    cmd_.Parameters.AddWithValue("@InvoiceType", "SEWP");
                                }
                                else if (dr[6].ToString() == "SEZ supplies without payment")
                                {
                                    cmd_.Parameters.AddWithValue("@InvoiceType", "SEWOP");
                                }
                                else if (dr[6].ToString() == "Deemed Exp")
                                {
                                    cmd_.Parameters.AddWithValue("@InvoiceType", "DE");
                                }
                else
                                {
                                    cmd_.Parameters.AddWithValue("@InvoiceType", "");
                                }
                                cmd_.Parameters.AddWithValue("@LineNo", m);
                                // The rate is stored as the text read from the sheet, while the
                                // tax amounts above use its numeric value.
                                cmd_.Parameters.AddWithValue("@Rate", dblRate);
                                cmd_.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                cmd_.Parameters.AddWithValue("@InvCessAmt", IvCessAmt);
                                cmd_.ExecuteNonQuery();
                            }
                        }
                    }
                }
                // Reached only when every invoice row was processed; an error on any row goes to
                // the catch instead.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Errors from the rollback itself are ignored so that the original exception is
                // the one logged.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // Any failure stops the import midway; the delete and the lines already inserted
                // are rolled back. strError is overwritten, not appended to.
                Logger.DBError(ex, prgBar);
                strError = "B2B" + ",";
                return false;
            }
        }

        /// <summary>
        /// Imports the layout with a receiver name in F2, which moves every other field one column
        /// right: F3 invoice number, F4 date, F5 value, F6 place of supply, F7 reverse charge, F8
        /// type, F9 e-commerce GSTIN, F10 rate, F11 taxable value, F12 cess. The receiver name is
        /// never stored. The steps match ImpGSTR1b2bOld apart from the mappings noted below.
        /// </summary>
        public bool ImpGSTR1b2bNew()
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable dtbs = null;
                try
                {
                    // Same filter as the original layout but on the shifted date column F4,
                    // ordered by the invoice number in F3.
                    da = new OleDbDataAdapter("select * from [b2b$] WHERE ([F1] IS NOT NULL AND [F1] <> 'GSTIN/UIN of Recipient') and [F4] IS NOT NULL " +
                        " order by [F3]", con);
                    da.TableMappings.Add("b2b$", "TestTable");
                    dbset = new DataSet();
                    da.Fill(dbset);
                    dtbs = dbset.Tables[0];
                }
                catch
                {

                }
                if (dtbs == null)
                {
                    da = new OleDbDataAdapter("select * from [b2b,sez,de$] WHERE ([F1] IS NOT NULL AND [F1] <> 'GSTIN/UIN of Recipient') and [F4] IS NOT NULL " +
                        " order by [F3]", con);
                    dbset = new DataSet();
                    da.Fill(dbset);
                    dtbs = dbset.Tables[0];
                }
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmd_ = new MySqlCommand();
                int m = 0;
                // Finds or creates the saved GSTR1 header as in ImpGSTR1b2bOld; the header insert
                // again runs before the transaction begins.
                cmd_ = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd_.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd_.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                var Gstr1Id = cmd_.ExecuteScalar();
                if (Gstr1Id == null)
                {
                    cmd_ = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) " +
                        " Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    cmd_.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd_.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd_.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd_.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmd_.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmd_.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmd_.Parameters.AddWithValue("@AppVersion", "");
                    cmd_.Parameters.AddWithValue("@HashCode", "");
                    cmd_.Parameters.AddWithValue("@AppMode", "");
                    cmd_.Parameters.AddWithValue("@FormName", "GSTR1");
                    Gstr1Id = cmd_.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                // Replace mode deletes earlier lines except those flagged 'U', as in the original
                // layout.
                if (!AppendON)
                {
                    cmd_ = new MySqlCommand("Delete from formgstr1b2binv  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd_.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                    cmd_.ExecuteNonQuery();
                }
                string sp = ("Select * from formgstr1b2binv  where Gstr1Id=@Gstr1Id");
                cmd_ = new MySqlCommand(sp, cnGST);
                MySqlDataAdapter dadaf = new MySqlDataAdapter(sp, cnGST);
                dadaf.SelectCommand.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                DataTable dtbf = new DataTable("formgstr1b2binv");
                dadaf.Fill(dtbf);

                // The receiver name F2 is left out of the invoice key and of the row filter, so
                // rows differing only in receiver name fall into one invoice.
                DataTable tbl = dtbs.DefaultView.ToTable(true, "F1", "F3", "F4", "F5", "F6", "F7", "F8", "F9");
                dtbs.DefaultView.Sort = "F10 Asc";
                double IvCessAmt = 0;
                string invno = "";
                foreach (DataRow dr4 in tbl.Rows)
                {
                    dblRate = "";
                    IvCessAmt = 0;
                    dblTaxableVal = 0;
                    // Line numbers restart for each new invoice number, which the F3 ordering
                    // keeps adjacent.
                    if (invno.ToString().Trim() != dr4[1].ToString().Trim())
                    {
                        m = 0;
                    }
                    invno = dr4[1].ToString().Trim();
                    DataRow[] rows;
                    // Same filter as the original layout over the shifted columns, with blank
                    // cells matched through Isnull.
                    string str11 = "F1= '" + dr4[0] + "' AND F3= '" + dr4[1] + "' AND F4= '" + dr4[2] + "' AND Isnull(F5,'')= '" + dr4[3] + "' AND Isnull(F6,'')= '" + dr4[4] + "' AND Isnull(F7,'')= '" + dr4[5].ToString() + "' AND IsNull(F8,'')= '" + dr4[6].ToString() + "' AND Isnull(F9,'') = '" + dr4[7].ToString() + "'";
                    rows = dtbs.Select(str11, "F10 Asc");
                    // Typed copy with F10 rate, F11 taxable value and F12 cess as double, so that
                    // Sum and the numeric rate filter work.
                    DataTable dt34 = dtbs.Clone();
                    
                    dt34.Columns["F10"].DataType = typeof(double);
                    dt34.Columns["F11"].DataType = typeof(double);
                    dt34.Columns["F12"].DataType = typeof(double);
                    foreach (DataRow dr3 in rows)
                    {
                        dt34.ImportRow(dr3);
                    }
                    foreach (DataRow dr in rows)
                    {
                        // One line per distinct rate, skipping invoices already saved for this
                        // recipient and number, as in the original layout.
                        if (dblRate != dr[9].ToString() && dtbf.Select("CTIN = '" + dr[0].ToString() + "' AND InvoiceNum= '" + dr[2].ToString() + "'").Length == 0)


                        {
                            m += 1;
                            dblRate = dr[9].ToString();
                            IvCessAmt = 0;
                            dblTaxableVal = 0;
                            // e.g. two rows at rate 5 with taxable values 200 and 300 and cess 0
                            // and 10 give one line with taxable 500 and cess 10.
                            if (!Convert.IsDBNull(dt34.Compute("Sum(F11)", "F10=" + dr[9].ToString())))
                            {
                                dblTaxableVal = (double)dt34.Compute("Sum(F11)", "F10=" + dr[9].ToString());
                            }
                            if (!Convert.IsDBNull(dt34.Compute("Sum(F12)", "F10=" + dr[9].ToString())))
                            {
                                IvCessAmt = (double)dt34.Compute("Sum(F12)", "F10=" + dr[9].ToString());
                            }

                            cmd_ = new MySqlCommand("Insert Into formgstr1b2binv (Gstr1Id,CTIN,InvoiceNum,InvoiceDate,InvoiceValue,POS,ReverseCharge,EcomCTIN,InvoiceType,LineNo,Rate,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) " +
                            " values (@Gstr1Id,@CTIN,@InvoiceNum,@InvoiceDate,@InvoiceValue,@POS,@ReverseCharge,@EcomCTIN,@InvoiceType,@LineNo,@Rate,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt);", cnGST);
                            // Title and summary rows and rows with an empty date in F4 are not
                            // written, though they have already used a line number.
                            if (dr[0].ToString() != "GSTIN/UIN of Recipient" && dr[0].ToString() != "No. of Recipients" && dr[0].ToString() != "Summary For B2B(4)" && dr[3].ToString() != "")
                            {
                                cmd_.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                                if (dr[0].ToString().ToUpper().Trim().Length > 15)
                                {
                                    cmd_.Parameters.AddWithValue("@CTIN", dr[0].ToString().ToUpper().Trim().Substring(0, 15));
                                }
                                else
                                {
                                    cmd_.Parameters.AddWithValue("@CTIN", dr[0].ToString().ToUpper().Trim());
                                }
                                cmd_.Parameters.AddWithValue("@InvoiceNum", dr[2].ToString().Trim());
                                // Text dates with '/' or '-' are parsed with the current culture;
                                // other values are read as Excel serial numbers.
                                if (dr[3].ToString().Contains("/") || dr[3].ToString().Contains("-"))
                                {
                                    cmd_.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr[3]));
                                }
                                else if (string.IsNullOrEmpty(dr[3].ToString()))
                                {
                                    cmd_.Parameters.AddWithValue("@InvoiceDate", null);
                                }
                                else
                                {
                                    cmd_.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr[3].ToString())));
                                }
                                cmd_.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(dr[4].ToString()) == true ? 0 : dr[4]));
                                string p1 = dr[6].ToString().ToUpper().Contains("Y") ? "Y" : "N";
                                cmd_.Parameters.AddWithValue("@ReverseCharge", p1);
                                // For SEZ supplies 28 is stored as 37, other codes are padded and
                                // cut to two digits, and a blank place of supply falls back to the
                                // recipient GSTIN's first two characters.
                                if (dr[7].ToString() == "SEZ supplies with payment" || dr[7].ToString() == "SEZ supplies without payment")
                                {
                                    if (dr[5].ToString() == "28")
                                    {
                                        cmd_.Parameters.AddWithValue("@POS", "37");
                                    }
                                    else if (dr[5].ToString() != "" && dr[5].ToString() != null)
                                    {
                                        cmd_.Parameters.AddWithValue("@POS", dr[5].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                    }
                                    else
                                    {
                                        cmd_.Parameters.AddWithValue("@POS", dr[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                    }
                                    if (dr[7].ToString() == "SEZ supplies with payment")
                                    {
                                        cmd_.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                    }
                                    else
                                    {
                                        cmd_.Parameters.AddWithValue("@IGSTAmt", 0);
                                    }
                                    cmd_.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmd_.Parameters.AddWithValue("@SGSTAmt", 0);
                                }
                                else if (dr[5].ToString() != "")
                                {
                                    // Unlike the original layout, a place of supply of 28 is
                                    // stored and compared here as given, without the change to 37.
                                    cmd_.Parameters.AddWithValue("@POS", dr[5].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                    // A one-character place of supply is padded before comparing,
                                    // so "7" matches a client state code of 07.
                                    if (gstin.ToString().Substring(0, 2).Trim() == dr[5].ToString().Trim().PadLeft(2, '0').Substring(0, 2).Trim())
                                    {

                                        cmd_.Parameters.AddWithValue("@IGSTAmt", 0);
                                        cmd_.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                        cmd_.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);

                                    }
                                    else
                                    {
                                        cmd_.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                        cmd_.Parameters.AddWithValue("@CGSTAmt", 0);
                                        cmd_.Parameters.AddWithValue("@SGSTAmt", 0);
                                    }
                                }
                                else
                                {
                                    // With no place of supply the first two characters of the
                                    // recipient GSTIN are used without the two-digit padding of
                                    // the original layout, and compared with the client gstin to
                                    // choose the tax split.
                                    cmd_.Parameters.AddWithValue("@POS", dr[0].ToString().Trim().Substring(0, 2).Trim());
                                    if (dr[0].ToString().Substring(0, 2).Trim() == gstin.ToString().Substring(0, 2).Trim())
                                    {
                                        cmd_.Parameters.AddWithValue("@IGSTAmt", 0);
                                        cmd_.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                        cmd_.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);

                                    }
                                    else
                                    {
                                        cmd_.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                        cmd_.Parameters.AddWithValue("@CGSTAmt", 0);
                                        cmd_.Parameters.AddWithValue("@SGSTAmt", 0);
                                    }
                                }
                                cmd_.Parameters.AddWithValue("@EcomCTIN", dr[8].ToString().Trim());
                                // Same type codes as the original layout, plus 'Sale from Bonded
                                // WH' stored as CWB; unlisted text becomes an empty code.
                                if (dr[7].ToString() == "Regular" || dr[7].ToString() == "Regular B2B")
                                {
                                    cmd_.Parameters.AddWithValue("@InvoiceType", "R");
                                }
                                else if (dr[7].ToString() == "SEZ supplies with payment")
                                {
                                    cmd_.Parameters.AddWithValue("@InvoiceType", "SEWP");
                                }
                                else if (dr[7].ToString() == "SEZ supplies without payment")
                                {
                                    cmd_.Parameters.AddWithValue("@InvoiceType", "SEWOP");
                                }
                                else if (dr[7].ToString() == "Deemed Exp")
                                {
                                    cmd_.Parameters.AddWithValue("@InvoiceType", "DE");
                                }
                                else if (dr[7].ToString() == "Sale from Bonded WH")
                                {
                                    cmd_.Parameters.AddWithValue("@InvoiceType", "CWB");
                                }
                                else
                                {
                                    cmd_.Parameters.AddWithValue("@InvoiceType", "");
                                }
                                cmd_.Parameters.AddWithValue("@LineNo", m);
                                cmd_.Parameters.AddWithValue("@Rate", dblRate);
                                cmd_.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                cmd_.Parameters.AddWithValue("@InvCessAmt", IvCessAmt);
                                cmd_.ExecuteNonQuery();
                            }
                        }
                    }
                }
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // As in the original layout, rollback errors are ignored so the original exception
                // is logged, and strError is set to the B2B marker.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = "B2B" + ",";
                return false;
            }
        }
        #endregion

    }
}
