/*
 * Imports GSTR-1 credit and debit notes for registered recipients (CDNR) and their amendments
 * (CDNRA) from spreadsheet tables into the MySQL tables formgstr1cdnr and formgstr1cdnra.
 * ImpGSTR1cdnra reads the "cdnra" worksheet from wb, renames its columns to F1, F2 and so on, and
 * chooses an importer by the header text it finds. Each importer shown finds or creates the
 * FormGstr1 row for TPClientID and filingPeriod, opens a transaction on cnGST and, unless AppendON
 * is set, clears rows not flagged as uploaded. It then groups sheet rows by their key columns and
 * inserts one row per note and rate, with summed taxable value and cess and the tax split into
 * CGST/SGST or IGST. The class fields dblRate and dblTaxableVal are used as scratch values, and
 * strError collects the names of sections that failed.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using MySql.Data.MySqlClient;
using EvviTo.Controls;
using System.Xml.XPath;
using System.Data.SqlClient;
using TaxPro.Update;
using System.Net.NetworkInformation;
using Syncfusion.XlsIO;
using System.Windows.Forms;

namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, INotifyPropertyChanged
    {
        #region "GSTR-1-CDNR"

        /// <summary>
        /// Imports a CDNR sheet table whose columns are already named F1, F2 and so on. By
        /// position, F1 is the recipient GSTIN, F3 and F4 are the invoice number and date, F5 and
        /// F6 are the note number and date, F7 is the note type, F8 is the place of supply, F9 is
        /// the invoice value, F10 is the applicable percent, F11 is the rate, F12 is the taxable
        /// value, F13 is the cess and F14 is the pre-GST flag. It returns true after commit and
        /// false after any exception.
        /// </summary>
        public bool ImpGSTR1cdnrWithDP(System.Data.DataTable cdnMainTable)
        {
            // tx stays null until BeginTransaction, so an exception raised before then skips the
            // rollback in the catch block.
            MySqlTransaction tx = null;
            try
            {
                #region DATATABLE
                System.Data.DataTable cdnrTemp = new System.Data.DataTable();
                // Drops the repeated header row, where F1 holds the header text, and every row
                // without a note date in F6. If nothing is left, CopyToDataTable throws
                // InvalidOperationException, and the method ends in the catch block and returns
                // false.
                cdnrTemp = cdnMainTable.Select("(F1 IS NOT NULL AND F1 <> 'GSTIN/UIN of Recipient') AND (F6 IS NOT NULL)", "F5").CopyToDataTable();
                // The distinct ToTable call below takes its rows in this view order, so key rows
                // come out ordered by rate (F11), not by note number.
                cdnrTemp.DefaultView.Sort = "F11 Asc";
                #endregion

                if (cnGST.State == ConnectionState.Closed) { cnGST.Open(); }

                #region PARAMETER
                MySqlCommand objUpd = new MySqlCommand();
                object sResult;
                #endregion

                #region GET GSTR1-ID
                string strTempInvNum = "";
                int lineNum = 1;
                // Uses the lowest Gstr1Id among saved, non-GSTR1A headers for this client and
                // period. ExecuteScalar returns null when no such row exists.
                objUpd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                objUpd.Parameters.AddWithValue("@ClientId", TPClientID);
                objUpd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                sResult = objUpd.ExecuteScalar();

                if (sResult == null)
                {
                    // Creates the missing header with zero turnover and blank version fields. The
                    // batched Select LAST_INSERT_ID() makes ExecuteScalar return the new id, which
                    // becomes sResult for every later command.
                    objUpd = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    objUpd.Parameters.AddWithValue("@ClientId", (TPClientID));
                    objUpd.Parameters.AddWithValue("@GSTIN", (gstin));
                    objUpd.Parameters.AddWithValue("@FilingPeriod", (filingPeriod));
                    objUpd.Parameters.AddWithValue("@GrossTurnOver", (0));
                    objUpd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    objUpd.Parameters.AddWithValue("@CurrentGrossTurnOver", (0));
                    objUpd.Parameters.AddWithValue("@AppVersion", "");
                    objUpd.Parameters.AddWithValue("@HashCode", "");
                    objUpd.Parameters.AddWithValue("@AppMode", "");
                    objUpd.Parameters.AddWithValue("@FormName", "GSTR1");
                    sResult = objUpd.ExecuteScalar();
                }
                #endregion
                #region DELETE
                // The transaction starts only after the header lookup or insert, so a later
                // rollback does not remove a header row created just above.
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // Keeps only rows flagged 'U'. The explicit IS NULL test is needed because in
                    // SQL, NULL <> 'U' is not true, so rows with a null flag would otherwise
                    // survive the delete.
                    objUpd = new MySqlCommand("Delete from formgstr1cdnr where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    objUpd.Parameters.AddWithValue("@Gstr1Id", sResult);
                    objUpd.ExecuteNonQuery();
                }
                #endregion

                // Loads the rows left after the delete into memory for the duplicate check below.
                // When AppendON is false these are only the 'U'-flagged rows; when appending they
                // are every earlier row. The copy is not refreshed as new rows are inserted.
                string stQry = "Select * from formgstr1cdnr  where Gstr1Id=@Gstr1Id";
                objUpd = new MySqlCommand(stQry, cnGST);
                MySqlDataAdapter msd = new MySqlDataAdapter(stQry, cnGST);
                msd.SelectCommand.Parameters.AddWithValue("@Gstr1Id", sResult);
                DataTable dataTable = new DataTable("formgstr1cdnr");
                msd.Fill(dataTable);
                // Gives one row per distinct note key, with rate, taxable value and cess left out.
                // Each key then stands for all of its rate lines.
                DataTable gstr1ImpCDNR = cdnrTemp.DefaultView.ToTable(true, "F1", "F3", "F4", "F5", "F6", "F7", "F8", "F9", "F14");
                double dblInvoiceCessAmt = 0;
                foreach (DataRow drError in gstr1ImpCDNR.Rows)
                {
                    // These are class fields rather than locals, so they are reset for every key
                    // to keep values from the previous note out of the sums.
                    dblRate = "";
                    dblInvoiceCessAmt = 0;
                    dblTaxableVal = 0;

                    // A change of note number (F5) between consecutive keys restarts numbering at
                    // 0, so the first insert for the new note gets LineNo 1.
                    if (strTempInvNum.ToString().Trim() != drError[3].ToString().Trim())
                    {
                        lineNum = 0;
                    }

                    strTempInvNum = drError[3].ToString().Trim();

                    // Collects every sheet row for this key, sorted by rate. A DBNull cell
                    // concatenates as an empty string. Only F1, F8 and F14 are wrapped in Isnull,
                    // so those are the only key columns that can be blank and still match their
                    // own rows.
                    DataRow[] aResult = cdnrTemp.Select("Isnull(F1,'')= '" + drError[0].ToString() + "' AND F3= '" + drError[1] + "'  AND F4= '" + drError[2] + "' AND F5= '" + drError[3] + "' AND F6= '" + drError[4] + "' AND F7= '" + drError[5] + "' AND Isnull(F8,'')= '" + drError[6] + "' AND F9= '" + drError[7] + "'  AND Isnull(F14,'')= '" + drError[8].ToString() + "'", "F11 Asc");

                    // The clone must be retyped before any row is imported, because DataTable
                    // allows a column's DataType to change only while the table holds no data. The
                    // double types let Sum and the F11 filter work numerically.
                    System.Data.DataTable aCopied = cdnrTemp.Clone();
                    aCopied.Columns["F11"].DataType = typeof(System.Double);
                    aCopied.Columns["F12"].DataType = typeof(System.Double);
                    aCopied.Columns["F13"].DataType = typeof(System.Double);

                    foreach (DataRow drow in aResult)
                    {
                        aCopied.ImportRow(drow);
                    }

                    foreach (DataRow Error in aResult)
                    {
                        // Only the first row of each rate (a blank rate counts as a rate of its
                        // own) is inserted, because the Compute sums below already cover every row
                        // at that rate. Example: rows at 18, 18 and 5 give two inserts.
                        if (aResult.First(r => r[10].ToString() == Error[10].ToString()) == Error)
                        {
                            // Skips the note if a row with the same recipient GSTIN and note
                            // number existed before this import. A note that was uploaded and
                            // kept, or appended earlier, is never inserted twice.
                            if (dataTable.Select("CGSTIN = '" + Error[0].ToString() + "' AND NoteNum= '" + Error[4].ToString() + "'").Length == 0)
                            {
                                lineNum = lineNum + 1;
                                dblRate = Error[10].ToString();
                                dblInvoiceCessAmt = 0;
                                dblTaxableVal = 0;

                                // A blank rate is matched with "F11 IS NULL", and any other rate
                                // with a numeric filter such as "F11=18". Sum returns DBNull when
                                // every value is null, and the check leaves the total at 0 in that
                                // case. Example: taxable values of 1000 and 500 at rate 18 give
                                // dblTaxableVal 1500.
                                if (!Convert.IsDBNull(aCopied.Compute("Sum(F12)", Error[10].ToString() == "" ? "F11 IS NULL" : "F11=" + Error[10].ToString())))
                                {
                                    dblTaxableVal = (double)(aCopied.Compute("Sum(F12)", Error[10].ToString() == "" ? "F11 IS NULL" : "F11=" + Error[10].ToString()));
                                }
                                if (!Convert.IsDBNull(aCopied.Compute("Sum(F13)", Error[10].ToString() == "" ? "F11 IS NULL" : "F11=" + Error[10].ToString())))
                                {
                                    dblInvoiceCessAmt = (double)(aCopied.Compute("Sum(F13)", Error[10].ToString() == "" ? "F11 IS NULL" : "F11=" + Error[10].ToString()));
                                }

                                // A blank, single-space or "0" applicable percent multiplies tax
                                // by 1. Any other value is used as the multiplier exactly as
                                // entered, so 0.65 scales the tax to 65 percent.
                                double dblApplicablePct = (Error[9].ToString() == "" || Error[9].ToString() == " " || Error[9].ToString() == "0") ? 1 : Convert.ToDouble(Error[9]);
                                objUpd = new MySqlCommand("Insert Into formgstr1cdnr (Gstr1Id,CGSTIN,NoteType,NoteNum,NoteDate,InvoiceNum,InvoiceDate,InvoiceValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,PreGSTRegime,LineNo,TaxableValue,CDNApplicableTo,DifferentialPercent) values (@Gstr1Id,@CGSTIN,@NoteType,@NoteNum,@NoteDate,@InvoiceNum,@InvoiceDate,@InvoiceValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@PreGSTRegime,@LineNo,@TaxableValue,@CDNApplicableTo,@DifferentialPercent)", cnGST);
                                objUpd.Parameters.AddWithValue("@Gstr1Id", sResult);
                                // The GSTIN is uppercased and trimmed, then cut to its first 15
                                // characters if it is longer.
                                if (Error[0].ToString().ToUpper().Trim().Length > 15)
                                {
                                    objUpd.Parameters.AddWithValue("@CGSTIN", (Error[0].ToString().ToUpper().Trim().Substring(0, 15)));
                                }
                                else
                                {
                                    objUpd.Parameters.AddWithValue("@CGSTIN", (Error[0].ToString().ToUpper().Trim()));
                                }
                                objUpd.Parameters.AddWithValue("@InvoiceNum", (Error[2].ToString().Trim()));
                                // Text containing "/" or "-" is parsed as a date by
                                // Convert.ToDateTime under the current culture. An empty cell is
                                // passed through as it is. Anything else is read as an Excel
                                // serial number through DateTime.FromOADate, and a non-numeric
                                // value there throws.
                                if (Error[3].ToString().Contains("/") || Error[3].ToString().Contains("-"))
                                {
                                    objUpd.Parameters.AddWithValue("@InvoiceDate", (Convert.ToDateTime(Error[3])));
                                }
                                else if (string.IsNullOrEmpty(Error[3].ToString()))
                                {
                                    objUpd.Parameters.AddWithValue("@InvoiceDate", (Error[3]));
                                }
                                else
                                {
                                    objUpd.Parameters.AddWithValue("@InvoiceDate", (DateTime.FromOADate(Convert.ToDouble(Error[3].ToString()))));
                                }
                                objUpd.Parameters.AddWithValue("@NoteNum", (Error[4]));
                                // The note date follows the same three rules as the invoice date
                                // above.
                                if (Error[5].ToString().Contains("/") || Error[5].ToString().Contains("-"))
                                {
                                    objUpd.Parameters.AddWithValue("@NoteDate", (Convert.ToDateTime(Error[5])));
                                }
                                else if (string.IsNullOrEmpty(Error[5].ToString()))
                                {
                                    objUpd.Parameters.AddWithValue("@NoteDate", (Error[5]));
                                }
                                else
                                {
                                    objUpd.Parameters.AddWithValue("@NoteDate", (DateTime.FromOADate(Convert.ToDouble(Error[5].ToString()))));
                                }
                                objUpd.Parameters.AddWithValue("@NoteType", (Error[6]));
                                objUpd.Parameters.AddWithValue("@PreGSTRegime", (Error[13]));
                                // A note counts as B2B whenever the recipient GSTIN cell is
                                // non-empty. An empty string still passes the F1 IS NOT NULL
                                // filter and gets an empty value here.
                                if (!string.IsNullOrEmpty(Error[0].ToString()))
                                {
                                    objUpd.Parameters.AddWithValue("@CDNApplicableTo", ("B2B"));
                                }
                                else
                                {
                                    objUpd.Parameters.AddWithValue("@CDNApplicableTo", (""));
                                }
                                if (Error[10].ToString() != "")
                                {
                                    dblRate = Error[10].ToString();
                                }
                                else
                                {
                                    dblRate = "0";
                                }
                                // When a place of supply is given, the seller's state (the first
                                // two characters of gstin) is compared with it after padding. A
                                // match splits the tax between CGST and SGST; otherwise it all
                                // goes to IGST. Example: rate 18, taxable 1000, multiplier 1 gives
                                // CGST 90 and SGST 90, or IGST 180.
                                if (Error[7].ToString() != "")
                                {
                                    if ((gstin.ToString().Substring(0, 2).Trim()) == Error[7].ToString().Trim().PadLeft(2, '0').Substring(0, 2))
                                    {
                                        objUpd.Parameters.AddWithValue("@IGSTAmt", 0);
                                        objUpd.Parameters.AddWithValue("@CGSTAmt", ((Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2) * dblApplicablePct);
                                        objUpd.Parameters.AddWithValue("@SGSTAmt", ((Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2) * dblApplicablePct);
                                    }
                                    else
                                    {
                                        objUpd.Parameters.AddWithValue("@IGSTAmt", ((Convert.ToDouble(dblRate)) * dblTaxableVal / 100) * dblApplicablePct);
                                        objUpd.Parameters.AddWithValue("@CGSTAmt", 0);
                                        objUpd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    }
                                }
                                else
                                {
                                    // Without a place of supply, the recipient GSTIN's first two
                                    // characters stand in for the state. Substring(0, 2) requires
                                    // F1 to have at least two characters; a shorter value throws
                                    // and the import fails.
                                    if ((Error[0].ToString().Substring(0, 2).Trim()) == (gstin.ToString().Substring(0, 2).Trim()))
                                    {
                                        objUpd.Parameters.AddWithValue("@IGSTAmt", 0);
                                        objUpd.Parameters.AddWithValue("@CGSTAmt", ((Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2) * dblApplicablePct);
                                        objUpd.Parameters.AddWithValue("@SGSTAmt", ((Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2) * dblApplicablePct);
                                    }
                                    else
                                    {
                                        objUpd.Parameters.AddWithValue("@IGSTAmt", ((Convert.ToDouble(dblRate)) * dblTaxableVal / 100) * dblApplicablePct);
                                        objUpd.Parameters.AddWithValue("@CGSTAmt", 0);
                                        objUpd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    }
                                }
                                // A blank invoice value (F9) is stored as 0.
                                objUpd.Parameters.AddWithValue("@InvoiceValue", (Convert.ToDouble(string.IsNullOrEmpty(Error[8].ToString()) ? 0 : Error[8])));
                                // lineNum numbers the per-rate rows of one note. Example: a note
                                // with lines at 5 and 18 gives LineNo 1 and 2.
                                objUpd.Parameters.AddWithValue("@LineNo", lineNum);
                                objUpd.Parameters.AddWithValue("@Rate", dblRate);
                                objUpd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                objUpd.Parameters.AddWithValue("@InvCessAmt", (dblInvoiceCessAmt));
                                // DifferentialPercent is stored as null under the same blank,
                                // space or "0" test that gives the multiplier 1 above.
                                if (Error[9].ToString() == "" || Error[9].ToString() == " " || Error[9].ToString() == "0")
                                {
                                    objUpd.Parameters.AddWithValue("@DifferentialPercent", (null));
                                }
                                else
                                {
                                    objUpd.Parameters.AddWithValue("@DifferentialPercent", (Convert.ToDouble(string.IsNullOrEmpty(Error[9].ToString()) ? 0 : Error[9])));
                                }
                                // Writes one row for this note and rate. Later rows at the same
                                // rate are skipped by the first-per-rate check.
                                objUpd.ExecuteNonQuery();
                            }
                        }
                    }
                }

                // Commits the delete and every insert together once all keys are processed.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // Any failure is logged and "CDNR," is appended to strError so the caller can list
                // the failed sections. Rows inserted before the failure are rolled back, and so is
                // the delete.
                Logger.DBError(ex, prgBar);
                strError = strError + "CDNR,";
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Loads the "cdnra" sheet over its used range. With ExcelExportDataTableOptions.None the
        /// first row is not used for column names, so header text stays in the data. The header
        /// checks below and the header-row filter in each importer depend on this. The method
        /// returns true whatever the chosen importer returns; failures surface through strError.
        /// </summary>
        public bool ImpGSTR1cdnra()
        {
            IWorksheet sheet = wb.Worksheets["cdnra"];
            System.Data.DataTable gstrCDNRATemp = sheet.ExportDataTable(sheet.UsedRange, ExcelExportDataTableOptions.None);

            for (int i = 0; i < gstrCDNRATemp.Columns.Count; i++)
            {
                // Positional names such as F12 let every importer and Select filter refer to
                // columns the same way, whatever the header text says.
                gstrCDNRATemp.Columns[i].ColumnName = string.Format("F{0}", i + 1);
            }

            // A header "Applicable % of Tax Rate" in F12 picks the newer layouts. Within those, a
            // "Reverse Charge" header in F9 picks the importer with place of supply and reverse
            // charge. Sheets without the F12 header go to ImpGSTR1cdnraOld.
            if (gstrCDNRATemp.Select("F12 = 'Applicable % of Tax Rate'").Length != 0)
            {
                if (gstrCDNRATemp.Select("F9 = 'Reverse Charge'").Length != 0)
                {
                    ImpGSTR1cdnraWithPosAndReverseCharge(gstrCDNRATemp);
                }
                else
                {
                    ImpGSTR1cdnraWithDP(gstrCDNRATemp);
                }
            }
            else
            {
                ImpGSTR1cdnraOld(gstrCDNRATemp);
            }

            return true;
        }
        #region GSTR-1-CDNRA
        /// <summary>
        /// Imports a CDNRA table in the layout with place of supply and reverse charge. By
        /// position, F1 is the recipient GSTIN, F3 and F4 are the original note number and date, F5
        /// and F6 are the revised note number and date, F7 is the note type, F8 is the place of
        /// supply, F9 is reverse charge, F10 is the supply type, F11 is the invoice value, F12 is
        /// the applicable percent, F13 is the rate, F14 is the taxable value and F15 is the cess.
        /// It returns true after commit and false after any exception.
        /// </summary>
        public bool ImpGSTR1cdnraWithPosAndReverseCharge(System.Data.DataTable cdnaMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                #region DATATABLE
                System.Data.DataTable cdnraTemp = new System.Data.DataTable();
                // Drops the header row and rows without F6, as in the CDNR import. An empty result
                // makes CopyToDataTable throw, so the method returns false.
                cdnraTemp = cdnaMainTable.Select("F1 IS NOT NULL AND F1 <> 'GSTIN/UIN of Recipient' AND F6 IS NOT NULL", "F5").CopyToDataTable();
                // The rate column here is F13, so distinct keys come out in rate order.
                cdnraTemp.DefaultView.Sort = "F13 Asc";
                #endregion

                if (cnGST.State == ConnectionState.Closed) { cnGST.Open(); }

                #region PARAMETER
                MySqlCommand objUpd = new MySqlCommand();
                object sResult;
                #endregion

                #region GET GSTR1-ID
                string strTempInvNum = "";
                int lineNum = 1;
                // Uses the same header lookup as the CDNR import, so both sections attach to the
                // same FormGstr1 row for a client and period.
                objUpd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                objUpd.Parameters.AddWithValue("@ClientId", TPClientID);
                objUpd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                sResult = objUpd.ExecuteScalar();

                if (sResult == null)
                {
                    objUpd = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    objUpd.Parameters.AddWithValue("@ClientId", (TPClientID));
                    objUpd.Parameters.AddWithValue("@GSTIN", (gstin));
                    objUpd.Parameters.AddWithValue("@FilingPeriod", (filingPeriod));
                    objUpd.Parameters.AddWithValue("@GrossTurnOver", (0));
                    objUpd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    objUpd.Parameters.AddWithValue("@CurrentGrossTurnOver", (0));
                    objUpd.Parameters.AddWithValue("@AppVersion", "");
                    objUpd.Parameters.AddWithValue("@HashCode", "");
                    objUpd.Parameters.AddWithValue("@AppMode", "");
                    objUpd.Parameters.AddWithValue("@FormName", "GSTR1");
                    sResult = objUpd.ExecuteScalar();
                }
                #endregion

                #region DELETE
                // The transaction begins after the header row exists. Only the delete and the note
                // inserts fall under it.
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // Clears amendment rows not flagged 'U'. A null flag also counts as not
                    // uploaded.
                    objUpd = new MySqlCommand("Delete from formgstr1cdnra where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    objUpd.Parameters.AddWithValue("@Gstr1Id", sResult);
                    objUpd.ExecuteNonQuery();
                }
                #endregion

                // Holds the rows left after the delete, used only to skip notes that already
                // exist. It is not updated during the loop.
                string stQry = "Select * from formgstr1cdnra  where Gstr1Id=@Gstr1Id";
                objUpd = new MySqlCommand(stQry, cnGST);
                MySqlDataAdapter msd = new MySqlDataAdapter(stQry, cnGST);
                msd.SelectCommand.Parameters.AddWithValue("@Gstr1Id", sResult);
                DataTable dataTable = new DataTable("formgstr1cdnra");
                msd.Fill(dataTable);
                // Ten distinct key columns are used here. Index 3 is F5, the note number, used
                // below to restart line numbering.
                DataTable gstr1ImpCDNRA = cdnraTemp.DefaultView.ToTable(true, "F1", "F3", "F4", "F5", "F6", "F7", "F8", "F9", "F10", "F11");
                double dblInvoiceCessAmt = 0;
                foreach (DataRow drError in gstr1ImpCDNRA.Rows)
                {
                    dblRate = "";
                    dblInvoiceCessAmt = 0;
                    dblTaxableVal = 0;

                    // Line numbering restarts whenever the note number (F5) changes between
                    // consecutive distinct rows.
                    if (strTempInvNum.ToString().Trim() != drError[3].ToString().Trim())
                    {
                        lineNum = 0;
                    }

                    strTempInvNum = drError[3].ToString().Trim();

                    // Every key column except F4 and F6 is wrapped in Isnull, so blank cells in
                    // the other columns still match rows of the same key. Rows are ordered by rate
                    // (F13).
                    DataRow[] aResult = cdnraTemp.Select("Isnull(F1,'')= '" + drError[0].ToString() + "' AND Isnull(F3,'')= '" + drError[1] + "'  AND F4= '" + drError[2] + "' AND Isnull(F5,'')= '" + drError[3] + "' AND F6= '" + drError[4] + "' AND Isnull(F7,'')= '" + drError[5] + "' AND Isnull(F8,'')= '" + drError[6] + "' AND Isnull(F9,'')= '" + drError[7] + "' AND Isnull(F10,'')= '" + drError[8] + "' AND Isnull(F11,'')= '" + drError[9] + "'", "F13 Asc");

                    // The three columns are retyped while the clone is still empty, which
                    // DataTable requires. This lets F13 filters and the F14/F15 sums work on
                    // numbers.
                    System.Data.DataTable aCopied = cdnraTemp.Clone();
                    aCopied.Columns["F13"].DataType = typeof(System.Double);
                    aCopied.Columns["F14"].DataType = typeof(System.Double);
                    aCopied.Columns["F15"].DataType = typeof(System.Double);

                    foreach (DataRow drow in aResult)
                    {
                        aCopied.ImportRow(drow);
                    }

                    foreach (DataRow Error in aResult)
                    {
                        // Applies the one-insert-per-rate rule of the CDNR import, keyed here on
                        // F13.
                        if (aResult.First(r => r[12].ToString() == Error[12].ToString()) == Error)
                        {
                            // Matches existing rows on recipient GSTIN and revised note number
                            // (F5).
                            if (dataTable.Select("CGSTIN = '" + Error[0].ToString() + "' AND NoteNum= '" + Error[4].ToString() + "'").Length == 0)
                            {
                                lineNum = lineNum + 1;
                                dblRate = Error[12].ToString();
                                dblInvoiceCessAmt = 0;
                                dblTaxableVal = 0;

                                // Sums the taxable value (F14) and cess (F15) over every row at
                                // this rate. A blank rate is matched with "F13 IS NULL", and an
                                // all-null sum leaves the value at 0.
                                if (!Convert.IsDBNull(aCopied.Compute("Sum(F14)", Error[12].ToString() == "" ? "F13 IS NULL" : "F13=" + Error[12].ToString())))
                                {
                                    dblTaxableVal = (double)(aCopied.Compute("Sum(F14)", Error[12].ToString() == "" ? "F13 IS NULL" : "F13=" + Error[12].ToString()));
                                }
                                if (!Convert.IsDBNull(aCopied.Compute("Sum(F15)", Error[12].ToString() == "" ? "F13 IS NULL" : "F13=" + Error[12].ToString())))
                                {
                                    dblInvoiceCessAmt = (double)(aCopied.Compute("Sum(F15)", Error[12].ToString() == "" ? "F13 IS NULL" : "F13=" + Error[12].ToString()));
                                }

                                // The applicable percent comes from F12. Blank, a single space or
                                // "0" gives a multiplier of 1; any other value is used as entered.
                                double dblApplicablePct = (Error[11].ToString() == "" || Error[11].ToString() == " " || Error[11].ToString() == "0") ? 1 : Convert.ToDouble(Error[11]);
                                objUpd = new MySqlCommand("Insert Into formgstr1cdnra (Gstr1Id,CGSTIN,NoteType,OriginalNoteNum,OriginalNoteDate,NoteNum,NoteDate,InvoiceValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,PlaceOfSupply,ReverseCharge,InvoiceType,LineNo,TaxableValue,CDNApplicableTo,DifferentialPercent) values (@Gstr1Id,@CGSTIN,@NoteType,@OriginalNoteNum,@OriginalNoteDate,@NoteNum,@NoteDate,@InvoiceValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@PlaceOfSupply,@ReverseCharge,@InvoiceType,@LineNo,@TaxableValue,@CDNApplicableTo,@DifferentialPercent)", cnGST);
                                objUpd.Parameters.AddWithValue("@Gstr1Id", sResult);
                                if (Error[0].ToString().ToUpper().Trim().Length > 15)
                                {
                                    objUpd.Parameters.AddWithValue("@CGSTIN", (Error[0].ToString().ToUpper().Trim().Substring(0, 15)));
                                }
                                else
                                {
                                    objUpd.Parameters.AddWithValue("@CGSTIN", (Error[0].ToString().ToUpper().Trim()));
                                }
                                // The original note number and date come from F3 and F4. The date
                                // follows the same text, empty or serial-number rules as the
                                // revised note date.
                                objUpd.Parameters.AddWithValue("@OriginalNoteNum", (Error[2]));
                                if (Error[3].ToString().Contains("/") || Error[3].ToString().Contains("-"))
                                {
                                    objUpd.Parameters.AddWithValue("@OriginalNoteDate", (Convert.ToDateTime(Error[3])));
                                }
                                else if (string.IsNullOrEmpty(Error[3].ToString()))
                                {
                                    objUpd.Parameters.AddWithValue("@OriginalNoteDate", (Error[3]));
                                }
                                else
                                {
                                    objUpd.Parameters.AddWithValue("@OriginalNoteDate", (DateTime.FromOADate(Convert.ToDouble(Error[3].ToString()))));
                                }
                                objUpd.Parameters.AddWithValue("@NoteNum", (Error[4]));
                                if (Error[5].ToString().Contains("/") || Error[5].ToString().Contains("-"))
                                {
                                    objUpd.Parameters.AddWithValue("@NoteDate", (Convert.ToDateTime(Error[5])));
                                }
                                else if (string.IsNullOrEmpty(Error[5].ToString()))
                                {
                                    objUpd.Parameters.AddWithValue("@NoteDate", (Error[5]));
                                }
                                else
                                {
                                    objUpd.Parameters.AddWithValue("@NoteDate", (DateTime.FromOADate(Convert.ToDouble(Error[5].ToString()))));
                                }
                                objUpd.Parameters.AddWithValue("@NoteType", (Error[6]));
                                // After uppercasing, any text containing Y counts as reverse
                                // charge, so "Yes" and "y" give "Y". Blank or any other text gives
                                // "N".
                                var ReverseCharge = Error[8].ToString().ToUpper().Contains("Y") ? "Y" : "N";
                                objUpd.Parameters.AddWithValue("@ReverseCharge", (ReverseCharge));
                                // These three supply types never carry CGST or SGST. "SEZ
                                // supplies with payment" and intra-state supplies attracting IGST
                                // get IGST at the rate; SEZ supplies without payment store 0.
                                if (Error[9].ToString() == "Intra-State supplies attracting IGST" || Error[9].ToString() == "SEZ supplies with payment" || Error[9].ToString() == "SEZ supplies without payment")
                                {
                                    // For these three supply types, a place of supply of exactly
                                    // "28" is stored as "37". Other non-empty values are padded
                                    // and cut to two characters, and a blank value falls back to
                                    // the recipient GSTIN's first two characters.
                                    if (Error[7].ToString() == "28")
                                    {
                                        objUpd.Parameters.AddWithValue("@PlaceOfSupply", ("37"));
                                    }
                                    else if (Error[7].ToString() != "" && Error[7].ToString() != null)
                                    {
                                        objUpd.Parameters.AddWithValue("@PlaceOfSupply", (Error[7].ToString().Trim().PadLeft(2, '0').Substring(0, 2)));
                                    }
                                    else
                                    {
                                        objUpd.Parameters.AddWithValue("@PlaceOfSupply", (Error[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2)));
                                    }
                                    // Only SEZ supplies without payment store zero IGST. Example:
                                    // rate 18, taxable 2000, multiplier 1 gives IGST 360 for the
                                    // other two types.
                                    if (Error[9].ToString() == "SEZ supplies with payment" || Error[9].ToString() == "Intra-State supplies attracting IGST")
                                    {
                                        objUpd.Parameters.AddWithValue("@IGSTAmt", ((Convert.ToDouble(dblRate)) * dblTaxableVal / 100) * dblApplicablePct);
                                    }
                                    else
                                    {
                                        objUpd.Parameters.AddWithValue("@IGSTAmt", 0);
                                    }
                                    objUpd.Parameters.AddWithValue("@CGSTAmt", 0);
                                    objUpd.Parameters.AddWithValue("@SGSTAmt", 0);
                                }
                                else if (Error[7].ToString() != "")
                                {
                                    objUpd.Parameters.AddWithValue("@PlaceOfSupply", (Error[7].ToString().Trim().PadLeft(2, '0').Substring(0, 2)));
                                    // A one-character place of supply is padded first, so "7"
                                    // matches a seller whose state code is 07.
                                    if ((gstin.ToString().Substring(0, 2).Trim()) == Error[7].ToString().Trim().PadLeft(2, '0').Substring(0, 2).Trim())
                                    {
                                        objUpd.Parameters.AddWithValue("@IGSTAmt", 0);
                                        objUpd.Parameters.AddWithValue("@CGSTAmt", ((Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2) * dblApplicablePct);
                                        objUpd.Parameters.AddWithValue("@SGSTAmt", ((Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2) * dblApplicablePct);
                                    }
                                    else
                                    {
                                        objUpd.Parameters.AddWithValue("@IGSTAmt", ((Convert.ToDouble(dblRate)) * dblTaxableVal / 100) * dblApplicablePct);
                                        objUpd.Parameters.AddWithValue("@CGSTAmt", 0);
                                        objUpd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    }
                                }
                                else
                                {
                                    // With no place of supply, the recipient GSTIN's first two
                                    // characters are stored as the place and compared with the
                                    // seller's state. F1 needs at least two characters here.
                                    objUpd.Parameters.AddWithValue("@PlaceOfSupply", (Error[0].ToString().Trim().Substring(0, 2).Trim()));
                                    if ((Error[0].ToString().Substring(0, 2).Trim()) == (gstin.ToString().Substring(0, 2).Trim()))
                                    {
                                        objUpd.Parameters.AddWithValue("@IGSTAmt", 0);
                                        objUpd.Parameters.AddWithValue("@CGSTAmt", ((Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2) * dblApplicablePct);
                                        objUpd.Parameters.AddWithValue("@SGSTAmt", ((Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2) * dblApplicablePct);
                                    }
                                    else
                                    {
                                        objUpd.Parameters.AddWithValue("@IGSTAmt", ((Convert.ToDouble(dblRate)) * dblTaxableVal / 100) * dblApplicablePct);
                                        objUpd.Parameters.AddWithValue("@CGSTAmt", 0);
                                        objUpd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    }
                                }
                                // A non-empty recipient GSTIN marks the amendment as B2B.
                                if (!string.IsNullOrEmpty(Error[0].ToString()))
                                {
                                    objUpd.Parameters.AddWithValue("@CDNApplicableTo", ("B2B"));
                                }
                                else
                                {
                                    objUpd.Parameters.AddWithValue("@CDNApplicableTo", (""));
                                }
                                // Sets the rate stored in @Rate below; a blank F13 is stored as
                                // "0".
                                if (Error[12].ToString() != "")
                                {
                                    dblRate = Error[12].ToString();
                                }
                                else
                                {
                                    dblRate = "0";
                                }
                                // Maps the supply type text in F10 to a short code. "Intra-State
                                // supplies attracting IGST" shares CBW with "Sale from Bonded WH",
                                // and any unlisted text is stored as an empty code.
                                if (Error[9].ToString() == "Regular" || Error[9].ToString() == "Regular B2B")
                                {
                                    objUpd.Parameters.AddWithValue("@InvoiceType", ("R"));
                                }
                                else if (Error[9].ToString() == "SEZ supplies with payment")
                                {
                                    objUpd.Parameters.AddWithValue("@InvoiceType", ("SEWP"));
                                }
                                else if (Error[9].ToString() == "SEZ supplies without payment")
                                {
                                    objUpd.Parameters.AddWithValue("@InvoiceType", ("SEWOP"));
                                }
                                else if (Error[9].ToString() == "Deemed Exp")
                                {
                                    objUpd.Parameters.AddWithValue("@InvoiceType", ("DE"));
                                }
                                else if (Error[9].ToString() == "Sale from Bonded WH" || Error[9].ToString() == "Intra-State supplies attracting IGST")
                                {
                                    objUpd.Parameters.AddWithValue("@InvoiceType", ("CBW"));

                                }
                                else
                                {
                                    objUpd.Parameters.AddWithValue("@InvoiceType", (""));
                                }
                                // A blank invoice value (F11) is stored as 0.
                                objUpd.Parameters.AddWithValue("@InvoiceValue", (Convert.ToDouble(string.IsNullOrEmpty(Error[10].ToString()) ? 0 : Error[10])));
                                objUpd.Parameters.AddWithValue("@LineNo", lineNum);
                                objUpd.Parameters.AddWithValue("@Rate", dblRate);
                                objUpd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                objUpd.Parameters.AddWithValue("@InvCessAmt", (dblInvoiceCessAmt));
                                // DifferentialPercent is null when F12 is blank, a space or "0",
                                // matching the multiplier rule above.
                                if (Error[11].ToString() == "" || Error[11].ToString() == " " || Error[11].ToString() == "0")
                                {
                                    objUpd.Parameters.AddWithValue("@DifferentialPercent", (null));
                                }
                                else
                                {
                                    objUpd.Parameters.AddWithValue("@DifferentialPercent", (Convert.ToDouble(string.IsNullOrEmpty(Error[11].ToString()) ? 0 : Error[11])));
                                }
                                // Writes one amendment row per note and rate. The failure path in
                                // the catch block rolls this back with the rest.
                                objUpd.ExecuteNonQuery();
                            }
                        }
                    }
                }

                // Commits the delete and all amendment inserts as one unit.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // Logs the failure and adds "CDNRA," to strError. Notes inserted before the failure
                // are rolled back, and so is the delete.
                Logger.DBError(ex, prgBar);
                strError = strError + "CDNRA,";
                return false;
            }
        }
        #endregion
    }
}
