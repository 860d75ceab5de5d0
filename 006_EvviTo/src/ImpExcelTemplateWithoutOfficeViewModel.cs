/*
 * Reads the business-to-business invoice sheet of a GSTR-1 Excel workbook and stores it in MySQL.
 * ImpGSTR1b2b takes the second worksheet and renames its columns F1, F2 and onward. It then picks
 * one of three importers by the header text it finds. Each importer shown finds or creates the
 * FormGstr1 header row for the client and filing period. Inside a transaction it clears the
 * header's lines unless appending, groups the sheet rows into invoices and writes one line per
 * invoice per tax rate. The tax on each line is split into integrated, or central and state,
 * amounts. Before a run, wb must hold an open workbook and TPClientID, gstin and filingPeriod must
 * be set; dblRate and dblTaxableVal are shared working totals.
 */
using MySql.Data.MySqlClient;
using Syncfusion.XlsIO;
using EvviTo.Controls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using EvviTo.Controls.Common;

namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, INotifyPropertyChanged
    {
        #region-Excel with templete Data Import Extra Properties
        private IApplication excel;
        /// <summary>
        /// Must hold an opened workbook before ImpGSTR1b2b runs, which reads Worksheets[1], the
        /// second sheet of the zero-based collection.
        /// </summary>
        private IWorkbook wb;
        /// <summary>
        /// Created with the view model, so one engine serves every import run by this instance.
        /// </summary>
        ExcelEngine excelEngine = new ExcelEngine();
        private bool blnDeptTaxProTemplate = false;
        private bool blnMessage = false;
        /// <summary>
        /// TPClientID and gstin key the FormGstr1 header lookup and insert. The importers also
        /// compare gstin's first two characters with the place of supply to choose integrated or
        /// split tax, so gstin needs at least two characters or Substring throws into the catch.
        /// </summary>
        public int TPClientID;
        public string gstin;

        public string strExcelGSTIN;
        public string strExcelMonth;
        public string strFormMonth;
        /// <summary>
        /// Either importer sets this to "B2B," when it fails, replacing any earlier text rather
        /// than adding to it.
        /// </summary>
        public string strError;
        bool blnB2CSError = false;
        /// <summary>
        /// Holds the rate of the line being built, as the cell's text. Each invoice resets it to ""
        /// so that its first row always opens a line. After an import it holds the last rate
        /// written.
        /// </summary>
        public string dblRate;
        /// <summary>
        /// Summed taxable value for the current rate of the current invoice. Each new line
        /// overwrites it, and it keeps the last line's value after the import.
        /// </summary>
        public double dblTaxableVal = 0;
        public bool TaxProTemplateChecked = false;
        public bool DeptTemplateChecked = false;
        /// <summary>
        /// The importers run every command on this connection. They open it only when its state is
        /// Closed and leave it open when they return.
        /// </summary>
        MySql.Data.MySqlClient.MySqlConnection cnGST;
        string dbHostName;     // To Hold DbHost Name 
        string dbInstanceName;     // To Hold DbInstanceName 
        string dbUserName;     // To Hold DbUserName
        string dbPassword;     // To Hold DbPassword
        private ProgressControlModel progressModel;
        bool blnFlagOne = false;
        bool blnFlagTwo = false;
        bool blnFlagThree = false;
        private ObservableCollection<SheetNameItem> sheetItems = new ObservableCollection<SheetNameItem>();
        #endregion-Excel with templete Data Import Extra Properties

        #region-Excel with out templete Data Import methods
        /// <summary>
        /// Chooses the importer by header text found anywhere in the sheet. The tests run in order,
        /// so a sheet matching the first test never reaches the second.
        /// </summary>
        public bool ImpGSTR1b2b()
        {
            IWorksheet wks = wb.Worksheets[1];
            // With ExcelExportDataTableOptions.None the header row is exported as data rather than
            // as column names. Its text stays in the rows, where the detection selects below can
            // find it and the importers filter it out.
            DataTable dtSheet = wks.ExportDataTable(wks.UsedRange, ExcelExportDataTableOptions.None);

            for (int i = 0; i < dtSheet.Columns.Count; i++)
            {
                // Renaming by position lets every layout be addressed by the same names; the sixth
                // column becomes F6 whatever its header says.
                dtSheet.Columns[i].ColumnName = string.Format("F{0}", (i + 1));
            }

            // An eighth column reading 'Applicable % of Tax Rate' marks the layout with an
            // applicable-percentage column. 'Receiver Name' in the second column marks the layout
            // without it, and any other sheet goes to the old-layout importer.
            if (dtSheet.Select("F8 = 'Applicable % of Tax Rate'").Length != 0)
            {
                ImpGSTR1b2bWithDP(dtSheet);
            }
            else if (dtSheet.Select("F2 = 'Receiver Name'").Length != 0)
            {
                ImpGSTR1b2bNew(dtSheet);
            }
            else
            {
                ImpGSTR1b2bOld(dtSheet);
            }
            // Returns true whichever importer ran and whatever it returned, so a failed import
            // shows only through strError.
            return true;
        }

        /// <summary>
        /// Imports the layout that has an applicable-percentage column: F1 recipient GSTIN, F3
        /// invoice number, F4 date, F5 invoice value, F6 place of supply, F7 reverse charge, F8
        /// applicable percentage, F9 invoice type, F10 e-commerce GSTIN, F11 rate, F12 taxable
        /// value and F13 cess. A formName of "GSTR1A" selects that form's header; any other value
        /// selects a header whose FormName is not GSTR1A.
        /// </summary>
        public bool ImpGSTR1b2bWithDP(DataTable b2bMainTable, string formName = "GSTR1")
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable b2bTempTable = new DataTable();
                // Keeps only data rows. The repeated header and rows without an F4 date are
                // dropped, and the rest are sorted by invoice number so that consecutive invoice
                // numbers stay together. If no row remains, CopyToDataTable throws and the catch
                // reports the failure.
                b2bTempTable = b2bMainTable.Select("F1 is Not NULL AND F1 <> 'GSTIN/UIN of Recipient' and F4 IS NOT NULL", "F3").CopyToDataTable();

                // A connection that is already open, or in any state other than Closed, is used as
                // it is.
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySql.Data.MySqlClient.MySqlCommand objCmd = new MySql.Data.MySqlClient.MySqlCommand();
                // The LineNo written with each stored line, counted within one invoice number.
                int i = 0;
                // If several headers match, ordering by Gstr1Id makes ExecuteScalar return the
                // lowest id.
                objCmd = new MySql.Data.MySqlClient.MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId" +
                    " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName " + (formName == "GSTR1A" ? "=" : "!=") + " 'GSTR1A' order by Gstr1Id", cnGST);
                objCmd.Parameters.AddWithValue("@ClientId", TPClientID);
                objCmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object objScalar = objCmd.ExecuteScalar();
                // When no header exists, one is created with zero turnovers and empty version
                // fields. LAST_INSERT_ID in the same batch returns its id. This insert runs before
                // the transaction begins, so the header stays even when the lines are later rolled
                // back.
                if (objScalar == null)
                {
                    objCmd = new MySql.Data.MySqlClient.MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver," +
                        "AppVersion,HashCode,AppMode,FormName)" +
                        " Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);" +
                        "Select LAST_INSERT_ID()", cnGST);

                    objCmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    objCmd.Parameters.AddWithValue("@GSTIN", gstin);
                    objCmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    objCmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    objCmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    objCmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    objCmd.Parameters.AddWithValue("@AppVersion", "");
                    objCmd.Parameters.AddWithValue("@HashCode", "");
                    objCmd.Parameters.AddWithValue("@AppMode", "");
                    objCmd.Parameters.AddWithValue("@FormName", formName);

                    objScalar = objCmd.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                // Unless appending, the header's lines are removed except those whose
                // ctlUploadFlag is 'U'. NULL flags need their own test because "<> 'U'" is not
                // true for NULL, so without it those lines would be kept.
                if (!AppendON)
                {
                    objCmd = new MySql.Data.MySqlClient.MySqlCommand("Delete from formgstr1b2binv  where Gstr1Id=" + objScalar + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    objCmd.ExecuteNonQuery();
                }
                string strSelQuery = "Select * from formgstr1b2binv  where Gstr1Id=" + objScalar + "";

                objCmd = new MySql.Data.MySqlClient.MySqlCommand(strSelQuery, cnGST);
                MySql.Data.MySqlClient.MySqlDataAdapter mdaPrddGstr1b2bInv = new MySql.Data.MySqlClient.MySqlDataAdapter(strSelQuery, cnGST);
                DataTable dtb2bInv = new DataTable("formgstr1b2binv");
                // dtb2bInv is filled once, after the delete and before any insert. It stops an
                // invoice already stored under the same CTIN and invoice number from being
                // imported again. Lines inserted during this run are not in it, so later rates of
                // the same invoice still get through.
                mdaPrddGstr1b2bInv.Fill(dtb2bInv);

                // E-commerce GSTINs shorter than 10 characters are blanked before the distinct
                // list is built. Such values then group with empty cells and match the
                // Isnull(F10,'') = '' test below.
                foreach (DataRow rowupdcate in b2bTempTable.Rows)
                {
                    if (string.IsNullOrEmpty(rowupdcate["F10"].ToString()) || rowupdcate["F10"].ToString().Length < 10)
                    {
                        rowupdcate["F10"] = "";
                    }
                }

                // Builds one row per invoice from the invoice-level columns. The receiver name,
                // the applicable percentage and the rate, taxable and cess columns are left out
                // because they vary per line. An invoice with rows at 5 and 18 percent gives a
                // single row here. Positions in rowInv are 0 F1, 1 F3, 2 F4, 3 F5, 4 F6, 5 F7, 6
                // F9 and 7 F10.
                DataTable dtInvNo = b2bTempTable.DefaultView.ToTable(true, "F1", "F3", "F4", "F5", "F6", "F7", "F9", "F10");
                b2bTempTable.DefaultView.Sort = "F11 Asc";
                double dblInvCessAmt = 0;
                string strInvTypeBefore = "";
                foreach (DataRow rowInv in dtInvNo.Rows)
                {
                    // Working totals are reset per invoice. The empty dblRate guarantees that the
                    // invoice's first row opens a line.
                    dblRate = "";
                    dblInvCessAmt = 0;
                    dblTaxableVal = 0;
                    // rowInv[1] is the invoice number, so LineNo restarts only when that number
                    // changes. Two distinct rows sharing an invoice number, for example under two
                    // recipients, continue the count with 3 and 4 after 1 and 2.
                    if (strInvTypeBefore.ToString().Trim() != rowInv[1].ToString().Trim())
                    {
                        i = 0;
                    }
                    strInvTypeBefore = rowInv[1].ToString().Trim();

                    List<DataRow> invDataRow;
                    // Matches every sheet row of this invoice on all grouping columns. A null cell
                    // in rowInv concatenates as an empty string, and Isnull turns the row's blank
                    // into '' so that the two sides compare equal.
                    string strInvSelect = "F1= '" + rowInv[0] + "' AND F3= '" + rowInv[1] + "' AND F4= '" + rowInv[2] + "' AND Isnull(F5,'')= '" + rowInv[3] + "' " +
                                    "AND Isnull(F6,'')= '" + rowInv[4] + "' AND Isnull(F7,'')= '" + rowInv[5].ToString() + "' AND IsNull(F9,'')= '" + rowInv[6].ToString() +
                                     "' AND Isnull(F10,'') = '" + rowInv[7].ToString() + "'";

                    invDataRow = b2bTempTable.Select(strInvSelect).ToList<DataRow>();

                    // Clone copies the columns without rows, so the rate, taxable and cess columns
                    // can still change type. ImportRow then converts each cell to double, and a
                    // value that cannot be converted throws into the catch.
                    DataTable tmpdtb2bTempTable = b2bTempTable.Clone();
                    tmpdtb2bTempTable.Columns["F11"].DataType = typeof(double);
                    tmpdtb2bTempTable.Columns["F12"].DataType = typeof(double);
                    tmpdtb2bTempTable.Columns["F13"].DataType = typeof(double);

                    foreach (DataRow row in invDataRow)
                    {
                        tmpdtb2bTempTable.ImportRow(row);
                    }

                    DataView dvtmpdtb2bTempTable = tmpdtb2bTempTable.DefaultView;
                    // Sorting on the numeric rate puts 5 before 12 before 18, so rows with equal
                    // rates sit together and each rate opens exactly one line.
                    dvtmpdtb2bTempTable.Sort = "F11 Asc";
                    DataTable dtinvDataRowSort = dvtmpdtb2bTempTable.ToTable();

                    foreach (DataRow rowRev in dtinvDataRowSort.Rows)
                    {
                        // A line opens only when the rate differs from the line opened last and
                        // the invoice is not already stored. Further rows at the same rate are
                        // skipped here because the sums below already include them.
                        if ((dblRate != rowRev[10].ToString() &&
                            dtb2bInv.Select("CTIN = '" + rowRev[0].ToString() + "' AND InvoiceNum= '" + rowRev[2].ToString() + "'").Length == 0))
                        {
                            // The count rises before the summary-row check below, so a row that
                            // check rejects still uses up a line number.
                            i = i + 1;
                            dblRate = rowRev[10].ToString();

                            dblTaxableVal = 0;
                            dblInvCessAmt = 0;
                            // Compute adds the column over this invoice's rows at this rate, and
                            // gives DBNull when every value is null. For example, rows of 600 and
                            // 400 at rate 18 give a taxable value of 1000.
                            if (!Convert.IsDBNull(dtinvDataRowSort.Compute("Sum(F12)", "F11=" + rowRev[10].ToString() + "")))
                            {
                                dblTaxableVal = (double)dtinvDataRowSort.Compute("Sum(F12)", "F11=" + rowRev[10].ToString() + "");
                            }
                            if (!Convert.IsDBNull(dtinvDataRowSort.Compute("Sum(F13)", "F11=" + rowRev[10].ToString() + "")))
                            {
                                // Cess is summed the same way per rate. Only when no row of a
                                // rate has a cess value does cess stay zero for that rate.
                                dblInvCessAmt = (double)dtinvDataRowSort.Compute("Sum(F13)", "F11=" + rowRev[10].ToString() + "");
                            }
                            
                            objCmd = new MySql.Data.MySqlClient.MySqlCommand("Insert Into formgstr1b2binv (Gstr1Id,CTIN,InvoiceNum,InvoiceDate,InvoiceValue,POS,ReverseCharge,EcomCTIN," +
                            "InvoiceType,LineNo,Rate,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,DifferentialPercent) values (@Gstr1Id,@CTIN,@InvoiceNum,@InvoiceDate," +
                            "@InvoiceValue,@POS,@ReverseCharge,@EcomCTIN,@InvoiceType,@LineNo,@Rate,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@DifferentialPercent);", cnGST);
                            // Rows whose first cell is the header, the recipient count or the
                            // summary title are not inserted, and neither are rows with an empty
                            // date cell.
                            if (rowRev[0].ToString() != "GSTIN/UIN of Recipient" && rowRev[0].ToString() != "No. of Recipients" && rowRev[0].ToString() != "Summary For B2B(4)" && rowRev[3].ToString() != "")
                            {
                                objCmd.Parameters.AddWithValue("@Gstr1Id", objScalar);
                                // Tax is charged at the applicable percentage of the rate (F8);
                                // a blank, a space or "0" there means the full rate.
                                double dblApplicablePct = (rowRev[7].ToString().Trim() == "" || rowRev[7].ToString() == "0") ? 1 : Convert.ToDouble(rowRev[7]);
                                // Recipient GSTINs are stored upper-cased, and only their first 15
                                // characters are kept.
                                if (rowRev[0].ToString().ToUpper().Trim().Length > 15)
                                {
                                    objCmd.Parameters.AddWithValue("@CTIN", rowRev[0].ToString().ToUpper().Trim().Substring(0, 15));
                                }
                                else
                                {
                                    objCmd.Parameters.AddWithValue("@CTIN", rowRev[0].ToString().ToUpper().Trim());
                                }

                                objCmd.Parameters.AddWithValue("@InvoiceNum", rowRev[2].ToString().Trim());
                                // Text containing a slash or a dash is parsed as a date under the
                                // current culture. Any other non-empty value is read as an Excel
                                // day-count serial through DateTime.FromOADate, and non-numeric
                                // text throws into the catch.
                                if (rowRev[3].ToString().Contains("/") || rowRev[3].ToString().Contains("-"))
                                {
                                    objCmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(rowRev[3]));
                                }
                                else if (string.IsNullOrEmpty(rowRev[3].ToString()))
                                {
                                    objCmd.Parameters.AddWithValue("@InvoiceDate", null);
                                }
                                else
                                {
                                    objCmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(rowRev[3].ToString())));

                                }

                                // An empty invoice value is stored as 0.
                                objCmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(rowRev[4].ToString()) ? 0 : rowRev[4]));
                                // Any Y in the cell counts as reverse charge: "Yes" gives Y, while
                                // "no" or a blank gives N.
                                string strRevChange = rowRev[6].ToString().ToUpper().Contains("Y") ? "Y" : "N";
                                objCmd.Parameters.AddWithValue("@ReverseCharge", strRevChange);
                                // SEZ invoices are recognised only by the exact type text in F9.
                                if (rowRev[8].ToString() == "SEZ supplies with payment" || rowRev[8].ToString() == "SEZ supplies without payment")
                                {
                                    // A place of supply of exactly "28" is stored as "37". Other
                                    // values are padded and cut to two characters, so "7" becomes
                                    // "07" and "27xyz" becomes "27".
                                    if (rowRev[5].ToString() == "28")
                                    {
                                        objCmd.Parameters.AddWithValue("@POS", "37");
                                    }
                                    else if (rowRev[5].ToString() != "" && rowRev[5].ToString() != null)
                                    {
                                        objCmd.Parameters.AddWithValue("@POS", rowRev[5].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                    }
                                    else
                                    {
                                        // With no place of supply, the first two characters of the
                                        // recipient GSTIN are used.
                                        objCmd.Parameters.AddWithValue("@POS", rowRev[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                    }

                                    if (rowRev[8].ToString() == "SEZ supplies with payment")
                                    {
                                        // Integrated tax is rate × taxable ÷ 100, times the
                                        // applicable percentage. For example, 18 percent on 1000
                                        // gives 180. Without payment, no tax is stored.
                                        objCmd.Parameters.AddWithValue("@IGSTAmt", ((Convert.ToDouble(dblRate) * dblTaxableVal) / 100) * dblApplicablePct);
                                    }
                                    else
                                    {
                                        objCmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                    }
                                    // SEZ lines never carry central or state tax.
                                    objCmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                    objCmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                }
                                else
                                {
                                    if (rowRev[5].ToString() != "")
                                    {
                                        objCmd.Parameters.AddWithValue("@POS", rowRev[5].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                        // When the supplier GSTIN's first two characters equal the
                                        // place-of-supply code, the supply is treated as
                                        // intra-state. A single-character entry is padded first,
                                        // so "7" matches 07.
                                        if (gstin.ToString().Substring(0, 2).Trim() == rowRev[5].ToString().Trim().PadLeft(2, '0').Substring(0, 2).Trim())
                                        {
                                            objCmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                            // Worked example: with F8 holding 0.65, a rate of 18
                                            // on 1000 gives 0.18 × 1000 ÷ 2 × 0.65 = 58.5 each for
                                            // central and state tax. With F8 blank, each is 90.
                                            objCmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2 * dblApplicablePct);
                                            objCmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2 * dblApplicablePct);
                                        }
                                        else
                                        {
                                            objCmd.Parameters.AddWithValue("@IGSTAmt", ((Convert.ToDouble(dblRate) * dblTaxableVal) / 100) * dblApplicablePct);
                                            objCmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                            objCmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                        }
                                    }
                                    else
                                    {
                                        // With no place of supply, the recipient GSTIN's first two
                                        // characters stand in for it, and the supply is
                                        // intra-state when they match the supplier's. For example,
                                        // 12 percent on 500 between two GSTINs starting "07" gives
                                        // 30 central and 30 state tax.
                                        objCmd.Parameters.AddWithValue("@POS", rowRev[0].ToString().Trim().Substring(0,2).Trim());
                                        if (rowRev[0].ToString().Substring(0, 2).Trim() == gstin.ToString().Substring(0, 2).Trim())
                                        {
                                            objCmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                            objCmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2 * dblApplicablePct);
                                            objCmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2 * dblApplicablePct);
                                        }
                                        else
                                        {
                                            objCmd.Parameters.AddWithValue("@IGSTAmt", ((Convert.ToDouble(dblRate) * dblTaxableVal) / 100) * dblApplicablePct);
                                            objCmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                            objCmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                        }
                                    }
                                }
                                // Stored after the earlier blanking, so a short value is saved as
                                // empty.
                                objCmd.Parameters.AddWithValue("@EcomCTIN", rowRev[9].ToString().Trim());
                                // The type text maps to a short code; any text not listed is
                                // stored as an empty code.
                                if (rowRev[8].ToString().Trim() == "Regular" || rowRev[8].ToString().Trim() == "Regular B2B")
                                {
                                    objCmd.Parameters.AddWithValue("@InvoiceType", "R");
                                }
                                else if (rowRev[8].ToString().Trim() == "SEZ supplies with payment")
                                {
                                    objCmd.Parameters.AddWithValue("@InvoiceType", "SEWP");
                                }
                                else if (rowRev[8].ToString().Trim() == "SEZ supplies without payment")
                                {
                                    objCmd.Parameters.AddWithValue("@InvoiceType", "SEWOP");
                                }
                                else if (rowRev[8].ToString().Trim() == "Deemed Exp")
                                {
                                    objCmd.Parameters.AddWithValue("@InvoiceType", "DE");
                                }
                                else if (rowRev[8].ToString().Trim() == "Sale from Bonded WH")
                                {
                                    objCmd.Parameters.AddWithValue("@InvoiceType", "CWB");
                                }
                                else
                                {
                                    objCmd.Parameters.AddWithValue("@InvoiceType", "");
                                }
                                objCmd.Parameters.AddWithValue("@LineNo", i);
                                // The rate is stored as the text taken from the typed rate column.
                                objCmd.Parameters.AddWithValue("@Rate", dblRate);
                                objCmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                objCmd.Parameters.AddWithValue("@InvCessAmt", dblInvCessAmt);
                                // Left null for the same blank, space or "0" entries that make the
                                // multiplier 1; otherwise the F8 number itself is stored, for
                                // example 0.65.
                                if (rowRev[7].ToString().Trim() == "" || rowRev[7].ToString() == " " || rowRev[7].ToString() == "0")
                                {
                                    objCmd.Parameters.AddWithValue("@DifferentialPercent", null);
                                }
                                else
                                {
                                    objCmd.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(rowRev[7].ToString()) ? 0 : rowRev[7]));
                                }
                                objCmd.ExecuteNonQuery();
                            }
                        }
                    }
                }

                // Commits only after every invoice is processed. It returns true even when no line
                // was inserted, for example when every invoice was already stored.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // A failing rollback is swallowed so that logging and strError still happen.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // Any failure is logged and reported through strError as "B2B,". The delete and the
                // rows already inserted are rolled back.
                Logger.DBError(ex, prgBar);
                strError = "B2B,";
                return false;
            }
        }

        /// <summary>
        /// Imports the layout without an applicable-percentage column. The flow matches the
        /// importer above, with the columns from F8 shifted one place left: F8 invoice type, F9
        /// e-commerce GSTIN, F10 rate, F11 taxable value and F12 cess. Tax is not scaled, and no
        /// DifferentialPercent is written.
        /// </summary>
        public bool ImpGSTR1b2bNew(DataTable b2bMainTable, string formName = "GSTR1")
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable b2bTempTable = new DataTable();
                // The same data-row filter applies, and the same failure occurs when no rows
                // remain.
                b2bTempTable = b2bMainTable.Select("F1 is Not NULL AND F1 <> 'GSTIN/UIN of Recipient' and F4 IS NOT NULL", "F3").CopyToDataTable();

                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySql.Data.MySqlClient.MySqlCommand objCmd = new MySql.Data.MySqlClient.MySqlCommand();
                int i = 0;
                objCmd = new MySql.Data.MySqlClient.MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId" +
                    " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName " + (formName == "GSTR1A" ? "=" : "!=") + " 'GSTR1A' order by Gstr1Id", cnGST);
                objCmd.Parameters.AddWithValue("@ClientId", TPClientID);
                objCmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object objScalar = objCmd.ExecuteScalar();
                // Creates the header outside the transaction, as above, so it stays after a
                // rollback.
                if (objScalar == null)
                {
                    objCmd = new MySql.Data.MySqlClient.MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver," +
                        "AppVersion,HashCode,AppMode,FormName)" +
                        " Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);" +
                        "Select LAST_INSERT_ID()", cnGST);

                    objCmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    objCmd.Parameters.AddWithValue("@GSTIN", gstin);
                    objCmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    objCmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    objCmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    objCmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    objCmd.Parameters.AddWithValue("@AppVersion", "");
                    objCmd.Parameters.AddWithValue("@HashCode", "");
                    objCmd.Parameters.AddWithValue("@AppMode", "");
                    objCmd.Parameters.AddWithValue("@FormName", formName);

                    objScalar = objCmd.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                // Only lines not marked as uploaded are cleared; appending keeps everything.
                if (!AppendON)
                {
                    objCmd = new MySql.Data.MySqlClient.MySqlCommand("Delete from formgstr1b2binv  where Gstr1Id=" + objScalar + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    objCmd.ExecuteNonQuery();
                }
                string strSelQuery = "Select * from formgstr1b2binv  where Gstr1Id=" + objScalar + "";

                objCmd = new MySql.Data.MySqlClient.MySqlCommand(strSelQuery, cnGST);
                MySql.Data.MySqlClient.MySqlDataAdapter mdaPrddGstr1b2bInv = new MySql.Data.MySqlClient.MySqlDataAdapter(strSelQuery, cnGST);
                DataTable dtb2bInv = new DataTable("formgstr1b2binv");
                // The snapshot of stored lines blocks re-importing an invoice but not the other
                // rates of an invoice inserted in this run.
                mdaPrddGstr1b2bInv.Fill(dtb2bInv);


                // No short-value blanking happens in this layout, so any F9 text is part of the
                // invoice key and is stored as given.
                DataTable dtInvNo = b2bTempTable.DefaultView.ToTable(true, "F1", "F3", "F4", "F5", "F6", "F7", "F8", "F9");
                b2bTempTable.DefaultView.Sort = "F10 Asc";
                double dblInvCessAmt = 0;
                string strInvTypeBefore = "";
                foreach (DataRow rowInv in dtInvNo.Rows)
                {
                    dblRate = "";
                    dblInvCessAmt = 0;
                    dblTaxableVal = 0;
                    // rowInv[1] is the invoice number, so LineNo restarts at 1 only when it
                    // changes.
                    if (strInvTypeBefore.ToString().Trim() != rowInv[1].ToString().Trim())
                    {
                        i = 0;
                    }
                    strInvTypeBefore = rowInv[1].ToString().Trim();

                    DataRow[] invDataRow;
                    string strInvSelect = "F1= '" + rowInv[0] + "' AND F3= '" + rowInv[1] + "' AND F4= '" + rowInv[2] + "' AND Isnull(F5,'')= '" + rowInv[3] + "' " +
                                    "AND Isnull(F6,'')= '" + rowInv[4] + "' AND Isnull(F7,'')= '" + rowInv[5].ToString() + "' AND IsNull(F8,'')= '" + rowInv[6].ToString() + 
                                    "' AND Isnull(F9,'') = '" + rowInv[7].ToString() + "'";

                    // The rows are taken from b2bTempTable in F10 order, so rowRev below carries
                    // the sheet's own values. The sums come from the typed copy built next.
                    invDataRow = b2bTempTable.Select(strInvSelect, "F10 Asc");

                    DataTable tmpdtb2bTempTable = b2bTempTable.Clone();
                    // The typed copy lets Sum add the taxable value and cess as numbers. The rows
                    // below are walked in rate order (F10), as selected.
                    tmpdtb2bTempTable.Columns["F10"].DataType = typeof(double);
                    tmpdtb2bTempTable.Columns["F11"].DataType = typeof(double);
                    tmpdtb2bTempTable.Columns["F12"].DataType = typeof(double);

                    // The typed copy exists only for the Compute sums; its rows are never walked.
                    foreach (DataRow row in invDataRow)
                    {
                        tmpdtb2bTempTable.ImportRow(row);
                    }


                    foreach (DataRow rowRev in invDataRow)
                    {
                        // A new stored line starts whenever the rate differs from the previous
                        // row's rate. Rows are sorted by rate, so each rate of the invoice gives
                        // one line with its summed totals.
                        if ((dblRate != rowRev[9].ToString() &&
                            dtb2bInv.Select("CTIN = '" + rowRev[0].ToString() + "' AND InvoiceNum= '" + rowRev[2].ToString() + "'").Length == 0))
                        {
                            i = i + 1;
                            dblRate = rowRev[9].ToString();

                            dblInvCessAmt = 0;
                            dblTaxableVal = 0;
                            // Worked example: rows of 200 and 300 at rate 12 sum to a taxable
                            // value of 500. An inter-state line then gets 60 integrated tax.
                            if (!Convert.IsDBNull(tmpdtb2bTempTable.Compute("Sum(F11)", "F10=" + rowRev[9].ToString() + "")))
                            {
                                dblTaxableVal = (double)tmpdtb2bTempTable.Compute("Sum(F11)", "F10=" + rowRev[9].ToString() + "");
                            }
                            if (!Convert.IsDBNull(tmpdtb2bTempTable.Compute("Sum(F12)", "F10=" + rowRev[9].ToString() + "")))
                            {
                                dblInvCessAmt = (double)tmpdtb2bTempTable.Compute("Sum(F12)", "F10=" + rowRev[9].ToString() + "");
                            }
                            objCmd = new MySql.Data.MySqlClient.MySqlCommand("Insert Into formgstr1b2binv (Gstr1Id,CTIN,InvoiceNum,InvoiceDate,InvoiceValue,POS,ReverseCharge,EcomCTIN," +
                            "InvoiceType,LineNo,Rate,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) values (@Gstr1Id,@CTIN,@InvoiceNum,@InvoiceDate," +
                            "@InvoiceValue,@POS,@ReverseCharge,@EcomCTIN,@InvoiceType,@LineNo,@Rate,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt);", cnGST);
                            if (rowRev[0].ToString() != "GSTIN/UIN of Recipient" && rowRev[0].ToString() != "No. of Recipients" && rowRev[0].ToString() != "Summary For B2B(4)" && rowRev[3].ToString() != "")
                            {
                                objCmd.Parameters.AddWithValue("@Gstr1Id", objScalar);
                                if (rowRev[0].ToString().ToUpper().Trim().Length > 15)
                                {
                                    objCmd.Parameters.AddWithValue("@CTIN", rowRev[0].ToString().ToUpper().Trim().Substring(0, 15));
                                }
                                else
                                {
                                    objCmd.Parameters.AddWithValue("@CTIN", rowRev[0].ToString().ToUpper().Trim());
                                }

                                objCmd.Parameters.AddWithValue("@InvoiceNum", rowRev[2].ToString().Trim());
                                if (rowRev[3].ToString().Contains("/") || rowRev[3].ToString().Contains("-"))
                                {
                                    objCmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(rowRev[3]));
                                }
                                else if (string.IsNullOrEmpty(rowRev[3].ToString()))
                                {
                                    objCmd.Parameters.AddWithValue("@InvoiceDate", null);
                                }
                                else
                                {
                                    objCmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(rowRev[3].ToString())));

                                }

                                objCmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(rowRev[4].ToString()) ? 0 : rowRev[4]));
                                string strRevChange = rowRev[6].ToString().ToUpper().Contains("Y") ? "Y" : "N";
                                objCmd.Parameters.AddWithValue("@ReverseCharge", strRevChange);
                                // For SEZ supplies with payment, the integrated tax is the full
                                // rate on the summed value: 18 percent on 2000 gives 360.
                                if (rowRev[7].ToString() == "SEZ supplies with payment" || rowRev[7].ToString() == "SEZ supplies without payment")
                                {
                                    // A place of supply of "28" is again stored as "37"; a blank
                                    // one falls back to the recipient GSTIN's first two
                                    // characters.
                                    if (rowRev[5].ToString() == "28")
                                    {
                                        objCmd.Parameters.AddWithValue("@POS", "37");
                                    }
                                    else if (rowRev[5].ToString() != "" && rowRev[5].ToString() != null)
                                    {
                                        objCmd.Parameters.AddWithValue("@POS", rowRev[5].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                    }
                                    else
                                    {
                                        objCmd.Parameters.AddWithValue("@POS", rowRev[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                    }

                                    if (rowRev[7].ToString() == "SEZ supplies with payment")
                                    {
                                        objCmd.Parameters.AddWithValue("@IGSTAmt", ((Convert.ToDouble(dblRate) * dblTaxableVal) / 100));
                                    }
                                    else
                                    {
                                        objCmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                    }
                                    objCmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                    objCmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                }
                                else
                                {
                                    if (rowRev[5].ToString() != "")
                                    {
                                        objCmd.Parameters.AddWithValue("@POS", rowRev[5].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                        // A match with the supplier's state code splits the tax in
                                        // half: 5 percent on 1000 gives 25 central and 25 state
                                        // tax.
                                        if (gstin.ToString().Substring(0, 2).Trim() == rowRev[5].ToString().Trim().PadLeft(2, '0').Substring(0, 2).Trim())
                                        {
                                            objCmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                            objCmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                            objCmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                        }
                                        else
                                        {
                                            objCmd.Parameters.AddWithValue("@IGSTAmt", ((Convert.ToDouble(dblRate) * dblTaxableVal) / 100));
                                            objCmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                            objCmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                        }
                                    }
                                    else
                                    {
                                        // With no place of supply, the recipient GSTIN's first two
                                        // characters are used both as the stored value and for the
                                        // state comparison.
                                        objCmd.Parameters.AddWithValue("@POS", rowRev[0].ToString().Trim().Substring(0,2).Trim());
                                        if (rowRev[0].ToString().Substring(0, 2).Trim() == gstin.ToString().Substring(0, 2).Trim())
                                        {
                                            objCmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                            objCmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                            objCmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                        }
                                        else
                                        {
                                            objCmd.Parameters.AddWithValue("@IGSTAmt", ((Convert.ToDouble(dblRate) * dblTaxableVal) / 100));
                                            objCmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                            objCmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                        }
                                    }
                                }
                                // The e-commerce GSTIN is stored trimmed and with any length.
                                objCmd.Parameters.AddWithValue("@EcomCTIN", rowRev[8].ToString().Trim());
                                if (rowRev[7].ToString().Trim() == "Regular" || rowRev[7].ToString().Trim() == "Regular B2B")
                                {
                                    objCmd.Parameters.AddWithValue("@InvoiceType", "R");
                                }
                                else if (rowRev[7].ToString().Trim() == "SEZ supplies with payment")
                                {
                                    objCmd.Parameters.AddWithValue("@InvoiceType", "SEWP");
                                }
                                else if (rowRev[7].ToString().Trim() == "SEZ supplies without payment")
                                {
                                    objCmd.Parameters.AddWithValue("@InvoiceType", "SEWOP");
                                }
                                else if (rowRev[7].ToString().Trim() == "Deemed Exp")
                                {
                                    objCmd.Parameters.AddWithValue("@InvoiceType", "DE");
                                }
                                else if (rowRev[7].ToString().Trim() == "Sale from Bonded WH")
                                {
                                    objCmd.Parameters.AddWithValue("@InvoiceType", "CWB");
                                }
                                else
                                {
                                    objCmd.Parameters.AddWithValue("@InvoiceType", "");
                                }
                                // Rows rejected by the summary-row check above have already used
                                // up their line number.
                                objCmd.Parameters.AddWithValue("@LineNo", i);

                                objCmd.Parameters.AddWithValue("@Rate", dblRate);
                                objCmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                objCmd.Parameters.AddWithValue("@InvCessAmt", dblInvCessAmt);
                                objCmd.ExecuteNonQuery();
                            }
                        }
                    }
                }

                // Nothing is committed until every invoice has been handled.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // The rollback error is discarded so that the original failure is logged and
                // strError is still set.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = "B2B,";
                return false;
            }
        }
        #endregion-Excel with out templete Data Import methods

        #region-Excel Data Import helper properties
        private int _SelectIndex;

        private bool _inProgress;

        private string _progressText;

        private string _dbLastAction;
        #endregion-Excel Data Import helper properties
    }
}
