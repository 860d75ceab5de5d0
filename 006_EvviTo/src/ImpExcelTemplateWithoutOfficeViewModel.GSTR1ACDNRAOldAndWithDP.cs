/*
 * Imports amended credit/debit note rows of a GSTR1A return from spreadsheet tables into the
 * formgstr1cdnra table, and routes the cdnur sheet to an import that matches its column layout.
 * Both CDNRA imports follow one path. They filter the sheet rows and find or create the FormGstr1
 * header row for TPClientID and filingPeriod. Inside a transaction on the shared cnGST connection,
 * they clear rows not flagged as uploaded unless AppendON is set, then insert one row per tax rate
 * per group of sheet lines. On any exception they roll back, log through Logger.DBError and append
 * "CDNRA," to strError. The WithDP variant also scales each tax amount by a differential
 * percentage.
 */
using System;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Windows;
using Syncfusion.XlsIO;
using Syncfusion.Windows.Shared;
using MySql.Data.MySqlClient;
using System.ServiceProcess;
using RestSharp;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using EvviTo.Controls;

namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// Imports the older CDNRA layout, in which the column at position 9 holds the reason.
        /// Returns true after the commit. Returns false after any exception, including the one
        /// CopyToDataTable throws when no sheet row passes the filter.
        /// </summary>
        public bool ImpGSTR1AcdnraOld(DataTable cdnaMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable mainTable = new DataTable();
                // Keeps data rows only: the header row is dropped by its F1 text, and rows with an
                // empty F8 are skipped. The rows are ordered by F7 as they are copied.
                mainTable = cdnaMainTable.Select("(F1 IS NOT NULL AND F1 <> 'GSTIN/UIN of Recipient') AND (F8 IS NOT NULL)", "F7").CopyToDataTable();
                // The view sort decides the order of DistinctIssue below, so groups are handled in
                // order of their F13 value, not their F7 value.
                mainTable.DefaultView.Sort = "F13 Asc";

                if (cnGST.State == ConnectionState.Closed) { cnGST.Open(); }
                MySqlCommand cmd = new MySqlCommand();
                object v;
                string strTempInvoiceNo = "";
                int intSerial = 1;

                // ExecuteScalar gives the lowest matching Gstr1Id, or null when this client has no
                // saved GSTR1A header for the period.
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=" + TPClientID + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                v = cmd.ExecuteScalar();

                // Creates the header when none exists and reads its new id back through
                // LAST_INSERT_ID. This runs before BeginTransaction, so a later rollback leaves
                // the header row in place.
                if (v == null)
                {
                    cmd = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName)" +
                            " Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);

                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@AppVersion", "");
                    cmd.Parameters.AddWithValue("@HashCode", "");
                    cmd.Parameters.AddWithValue("@AppMode", "");
                    cmd.Parameters.AddWithValue("@FormName", "GSTR1A");
                    v = cmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                // Without AppendON the import replaces earlier data for this header. Rows whose
                // ctlUploadFlag is 'U' are kept, and NULL flags are deleted, because NULL <> 'U'
                // alone would not match them.
                if (!AppendON)
                {
                    cmd = new MySqlCommand("Delete from formgstr1cdnra where Gstr1Id=" + v + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.ExecuteNonQuery();
                }

                // Loads the rows left after the delete into dt, which is used only for the
                // duplicate-note check. The check reads this table, and the inserts below never
                // add to it, so rows inserted in this run are not counted as stored.
                string sqlCmd = "Select * from formgstr1cdnra " +
                                                " where Gstr1Id=" + v + "";

                string Getsqlcommd = sqlCmd == null ? "" : sqlCmd;
                cmd = new MySqlCommand(Getsqlcommd, cnGST);
                MySqlDataAdapter adapt = new MySqlDataAdapter(Getsqlcommd, cnGST);
                DataTable dt = new DataTable("formgstr1cdnra");

                adapt.Fill(dt);
                // One group is one distinct combination of these columns. F2, F13, F14 and F15 are
                // left out, so lines that differ only in rate, taxable value or cess fall into one
                // group and are split by rate below.
                DataTable DistinctIssue = mainTable.DefaultView.ToTable(true, "F1",
                                                            "F3", "F4", "F5", "F6", "F7", "F8", "F9", "F10", "F11", "F12", "F16");

                // dbltotalCessAmt, dblRate and dblTaxableVal are reset for every group, so no sum
                // carries over from the previous note.
                double dbltotalCessAmt = 0.00;
                foreach (DataRow i in DistinctIssue.Rows)
                {
                    dblRate = "";
                    dbltotalCessAmt = 0.00;
                    dblTaxableVal = 00.00;

                    // LineNo numbering restarts at 0 only when F7 differs from the previous
                    // group's F7. Consecutive groups that share F7 keep counting. A blank F7 on
                    // the first group skips the reset, so numbering starts from the initial value
                    // of 1.
                    if (strTempInvoiceNo.ToString().Trim() != i[5].ToString().Trim())
                    {
                        intSerial = 0;
                    }

                    strTempInvoiceNo = i[5].ToString().Trim();
                    DataRow[] row;
                    // Fetches every mainTable line that has this group's values. Isnull lets a
                    // null cell in the wrapped columns match the empty string that DistinctIssue
                    // holds for it.
                    row = mainTable.Select("Isnull(F1,'')= '" + i[0].ToString() + "' AND F3= '" + i[1].ToString() + "' " +
                                                                    " AND F4= '" + i[2] + "' AND F5= '" + i[3] + "'" +
                                                                    " AND F6= '" + i[4] + "' AND F7= '" + i[5] + "' " +
                                                                    " AND F8= '" + i[6] + "' AND Isnull(F9,'')= '" + i[7] + "'" +
                                                                    " AND Isnull(F10,'')= '" + i[8] + "' " +
                                                                    " AND Isnull(F11,'')= '" + i[9].ToString() + "' AND F12= '" + i[10] + "'" +
                                                                    " AND Isnull(F16,'')= '" + i[11].ToString() + "'");

                    // The clone has the same columns and no rows, so F13 to F15 can still be
                    // retyped to double. The imported lines then hold numbers, and Compute can sum
                    // them and compare the rate numerically.
                    DataTable DtFilTable = mainTable.Clone();

                    DtFilTable.Columns["F13"].DataType = typeof(double);
                    DtFilTable.Columns["F14"].DataType = typeof(double);
                    DtFilTable.Columns["F15"].DataType = typeof(double);

                    foreach (DataRow dr in row)
                    {
                        DtFilTable.ImportRow(dr);
                    }

                    foreach (DataRow rows in row)
                    {
                        // Inserts once per rate within the group, at the first line with that
                        // rate. Lines of the same rate are merged wherever they sit in the
                        // group. The whole note is skipped if a row with this
                        // recipient GSTIN and note number is already stored.
                        if (Array.FindIndex(row, r => r[12].ToString() == rows[12].ToString()) == Array.IndexOf(row, rows) && dt.Select(("CGSTIN = '" + rows[0].ToString() + "' AND NoteNum= '" + rows[6].ToString() + "'")).Length == 0)
                        {
                            // Increments once per inserted rate line. A note with rates 5 and 18
                            // gets LineNo 1 and 2 after a reset.
                            intSerial++;
                            dblRate = rows[12].ToString();
                            dbltotalCessAmt = 00.00;
                            dblTaxableVal = 00;

                            // Sums F14 over all lines of the group at this rate. For example,
                            // lines of 1000 and 500 at rate 18 give dblTaxableVal 1500. A DBNull
                            // sum, which Compute returns when no value is summed, leaves the value
                            // at 0.
                            if (!Convert.IsDBNull(DtFilTable.Compute("Sum(F14)", "F13=" + rows[12].ToString() + "" + "")))
                            {
                                dblTaxableVal = Convert.ToDouble(DtFilTable.Compute("Sum(F14)", "F13=" + rows[12].ToString() + "" + ""));
                            }
                            if (!Convert.IsDBNull(DtFilTable.Compute("Sum(F15)", "F13=" + rows[12].ToString() + "" + "")))
                            {
                                // Cess is summed the same way as taxable value, also when this
                                // line's cess cell is blank and other lines at the same rate carry
                                // cess.
                                dbltotalCessAmt = Convert.ToDouble(DtFilTable.Compute("Sum(F15)", "F13=" + rows[12].ToString() + "" + ""));
                            }
                            cmd = new MySqlCommand("Insert Into formgstr1cdnra (Gstr1Id,CGSTIN,NoteType,OriginalNoteNum,OriginalNoteDate,NoteNum,NoteDate,InvoiceNum,InvoiceDate,Reason,InvoiceValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,PreGSTRegime,LineNo,TaxableValue,CDNApplicableTo)" +
                                                    " values (@Gstr1Id,@CGSTIN,@NoteType,@OriginalNoteNum,@OriginalNoteDate,@NoteNum,@NoteDate,@InvoiceNum,@InvoiceDate,@Reason,@InvoiceValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@PreGSTRegime,@LineNo,@TaxableValue,@CDNApplicableTo)", cnGST);
                            cmd.Parameters.AddWithValue("@Gstr1Id", v);
                            // The recipient GSTIN is upper-cased and trimmed, and anything past 15
                            // characters is cut off.
                            if (rows[0].ToString().ToUpper().Trim().Length > 15)
                            {
                                cmd.Parameters.AddWithValue("@CGSTIN", rows[0].ToString().ToUpper().Trim().Substring(0, 15));
                            }
                            else
                                cmd.Parameters.AddWithValue("@CGSTIN", rows[0].ToString().ToUpper().Trim());

                            cmd.Parameters.AddWithValue("@InvoiceNum", rows[4].ToString().Trim());
                            // A date cell is read in one of three ways. Text with '/' or '-' is
                            // parsed by Convert.ToDateTime using the current culture. An empty
                            // cell is passed as it is. Any other value is read as a spreadsheet
                            // serial number through DateTime.FromOADate.
                            if (rows[5].ToString().Contains("/") || rows[5].ToString().Contains("-"))
                            {
                                cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(rows[5]));
                            }
                            else
                             if (string.IsNullOrEmpty(rows[5].ToString()))
                            {
                                cmd.Parameters.AddWithValue("@InvoiceDate", rows[5]);
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(rows[5].ToString())));
                            }

                            cmd.Parameters.AddWithValue("@OriginalNoteNum", rows[2]);

                            // The original note date follows the same three-way rule as the
                            // invoice date.
                            if (rows[3].ToString().Contains("/") || rows[3].ToString().Contains("-"))
                            {
                                cmd.Parameters.AddWithValue("@OriginalNoteDate", Convert.ToDateTime(rows[3]));
                            }
                            else
                               if (string.IsNullOrEmpty(rows[3].ToString()))
                            {
                                cmd.Parameters.AddWithValue("@OriginalNoteDate", rows[3]);
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@OriginalNoteDate", DateTime.FromOADate(Convert.ToDouble(rows[3].ToString())));
                            }

                            cmd.Parameters.AddWithValue("@NoteNum", rows[6]);
                            // The note date also follows that rule, so a value that is neither a
                            // date text nor a number throws and rolls back the whole import.
                            if (rows[7].ToString().Contains("/") || rows[7].ToString().Contains("-"))
                            {
                                cmd.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(rows[7]));
                            }
                            else
                            if (string.IsNullOrEmpty(rows[7].ToString()))
                            {
                                cmd.Parameters.AddWithValue("@NoteDate", rows[7]);
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(rows[7].ToString())));
                            }
                            cmd.Parameters.AddWithValue("@NoteType", rows[8]);
                            cmd.Parameters.AddWithValue("@Reason", rows[9].ToString());
                            cmd.Parameters.AddWithValue("@PreGSTRegime", rows[15]);

                            // A row with a recipient GSTIN is marked B2B. Because the filter
                            // excludes null F1, only an empty-string F1 gets the blank value.
                            if (!string.IsNullOrEmpty(rows[0].ToString()))
                            {
                                cmd.Parameters.AddWithValue("@CDNApplicableTo", "B2B");
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@CDNApplicableTo", "");
                            }
                            if (rows[12].ToString() != "")
                            {
                                dblRate = rows[12].ToString();
                            }
                            else
                            {
                                dblRate = "0";
                            }

                            // When the supply-type cell is filled, a value starting with "INTRA"
                            // (any case) splits the tax into equal CGST and SGST halves, and
                            // anything else puts it all in IGST. At rate 18 and taxable 1500,
                            // intra gives CGST 135 and SGST 135, and inter gives IGST 270.
                            if (rows[10].ToString() != "")
                            {
                                if (rows[10].ToString().ToUpper().StartsWith("INTRA"))
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                }
                            }
                            else
                            {
                                // With no supply type, the first two characters of the recipient
                                // GSTIN are compared with the filer's gstin. A match is treated as
                                // intra-state and splits the tax, and a mismatch charges IGST.
                                if (rows[0].ToString().Substring(0, 2).Trim() == gstin.ToString().Substring(0, 2).Trim())
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                }
                            }
                            // A blank invoice value is stored as 0, and any other value must
                            // convert to a double.
                            cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(rows[11].ToString()) ? 0 : rows[11]));
                            cmd.Parameters.AddWithValue("@LineNo", intSerial);
                            cmd.Parameters.AddWithValue("@Rate", dblRate);
                            cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            // The cess is the per-rate sum computed above, not the single line's
                            // own cess cell.
                            cmd.Parameters.AddWithValue("@InvCessAmt", dbltotalCessAmt);
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                // The delete and all inserts become permanent together here. A failure before this
                // point reaches the catch block instead.
                tx.Commit();
                return true;

            }
            catch (Exception ex)
            {
                // Rollback errors are swallowed so that logging and the strError entry still
                // happen.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // The delete and the rows inserted before the failure are rolled back. "CDNRA," is
                // appended to strError so the caller can list the failed sections.
                Logger.DBError(ex, prgBar);
                strError += "CDNRA,";
                return false;
            }
        }

        /// <summary>
        /// Imports the CDNRA layout that has a differential-percentage column, using the same
        /// header, transaction, grouping and catch path as ImpGSTR1AcdnraOld. The reason column is
        /// absent, so supply type and invoice value sit one position earlier. The percentage scales
        /// every tax amount and is stored in DifferentialPercent.
        /// </summary>
        public bool ImpGSTR1AcdnraWithDP(DataTable cdnaMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable mainTable = new DataTable();
                // Same data-row filter and F7 ordering as the older layout; no matching row makes
                // CopyToDataTable throw and the method return false.
                mainTable = cdnaMainTable.Select("(F1 IS NOT NULL AND F1 <> 'GSTIN/UIN of Recipient') AND (F8 IS NOT NULL)", "F7").CopyToDataTable();
                mainTable.DefaultView.Sort = "F13 Asc";

                if (cnGST.State == ConnectionState.Closed) { cnGST.Open(); }
                MySqlCommand cmd = new MySqlCommand();
                object v;
                string strTempInvoiceNo = "";
                int intSerial = 1;

                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=" + TPClientID + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                v = cmd.ExecuteScalar();

                if (v == null)
                {
                    cmd = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName)" +
                            " Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);

                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@AppVersion", "");
                    cmd.Parameters.AddWithValue("@HashCode", "");
                    cmd.Parameters.AddWithValue("@AppMode", "");
                    cmd.Parameters.AddWithValue("@FormName", "GSTR1A");
                    v = cmd.ExecuteScalar();
                }

                // As in the older layout, only the deletes and inserts below run inside the
                // transaction; the header insert above is already done.
                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    cmd = new MySqlCommand("Delete from formgstr1cdnra where Gstr1Id=" + v + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.ExecuteNonQuery();
                }

                string sqlCmd = "Select * from formgstr1cdnra " +
                                                " where Gstr1Id=" + v + "";

                string Getsqlcommd = sqlCmd == null ? "" : sqlCmd;
                cmd = new MySqlCommand(Getsqlcommd, cnGST);
                MySqlDataAdapter adapt = new MySqlDataAdapter(Getsqlcommd, cnGST);
                DataTable dt = new DataTable("formgstr1cdnra");

                adapt.Fill(dt);
                // F12, the differential percentage, is not part of the group key here. Lines of
                // one note that differ only in F12 share a group, and the first line of each rate
                // supplies the percentage.
                DataTable DistinctIssue = mainTable.DefaultView.ToTable(true, "F1",
                                                            "F3", "F4", "F5", "F6", "F7", "F8", "F9", "F10", "F11", "F16");

                double dbltotalCessAmt = 0.00;
                foreach (DataRow i in DistinctIssue.Rows)
                {
                    dblRate = "";
                    dbltotalCessAmt = 0.00;
                    dblTaxableVal = 00.00;

                    if (strTempInvoiceNo.ToString().Trim() != i[5].ToString().Trim())
                    {
                        intSerial = 0;
                    }

                    strTempInvoiceNo = i[5].ToString().Trim();
                    DataRow[] row;
                    // Unlike the older layout, F11 is compared here without Isnull. F16 is still
                    // wrapped in Isnull.
                    row = mainTable.Select("Isnull(F1,'')= '" + i[0].ToString() + "' AND F3= '" + i[1].ToString() + "' " +
                                                                    " AND F4= '" + i[2] + "' AND F5= '" + i[3] + "'" +
                                                                    " AND F6= '" + i[4] + "' AND F7= '" + i[5] + "' " +
                                                                    " AND F8= '" + i[6] + "' AND Isnull(F9,'')= '" + i[7] + "'" +
                                                                    " AND Isnull(F10,'')= '" + i[8] + "' " +
                                                                    " AND F11= '" + i[9] + "' AND Isnull(F16,'')= '" + i[10].ToString() + "'");

                    // Retyping F13 to F15 in the empty clone makes the per-rate sums numeric,
                    // exactly as in the older layout.
                    DataTable DtFilTable = mainTable.Clone();

                    DtFilTable.Columns["F13"].DataType = typeof(double);
                    DtFilTable.Columns["F14"].DataType = typeof(double);
                    DtFilTable.Columns["F15"].DataType = typeof(double);

                    foreach (DataRow dr in row)
                    {
                        DtFilTable.ImportRow(dr);
                    }

                    foreach (DataRow rows in row)
                    {
                        // The rows indexes here: 9=F10 supply type, 10=F11 value, 11=F12
                        // differential %, 12=F13 rate, 13=F14 taxable, 14=F15 cess, 15=F16.
                        // As in the older layout, only the first line of each rate inserts.
                        if (Array.FindIndex(row, r => r[12].ToString() == rows[12].ToString()) == Array.IndexOf(row, rows) && dt.Select(("CGSTIN = '" + rows[0].ToString() + "' AND NoteNum= '" + rows[6].ToString() + "'")).Length == 0)
                        {
                            intSerial++;
                            dblRate = rows[12].ToString();
                            dbltotalCessAmt = 00.00;
                            dblTaxableVal = 00;

                            if (!Convert.IsDBNull(DtFilTable.Compute("Sum(F14)", "F13=" + rows[12].ToString() + "" + "")))
                            {
                                dblTaxableVal = Convert.ToDouble(DtFilTable.Compute("Sum(F14)", "F13=" + rows[12].ToString() + "" + ""));
                            }
                            if (!Convert.IsDBNull(DtFilTable.Compute("Sum(F15)", "F13=" + rows[12].ToString() + "" + "")))
                            {
                                dbltotalCessAmt = Convert.ToDouble(DtFilTable.Compute("Sum(F15)", "F13=" + rows[12].ToString() + "" + ""));
                            }
                            // The column list has no Reason column and adds DifferentialPercent,
                            // matching this layout's sheet.
                            cmd = new MySqlCommand("Insert Into formgstr1cdnra (Gstr1Id,CGSTIN,NoteType,OriginalNoteNum,OriginalNoteDate,NoteNum,NoteDate,InvoiceNum,InvoiceDate,InvoiceValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,PreGSTRegime,LineNo,TaxableValue,CDNApplicableTo,DifferentialPercent) " +
                                                " values (@Gstr1Id,@CGSTIN,@NoteType,@OriginalNoteNum,@OriginalNoteDate,@NoteNum,@NoteDate,@InvoiceNum,@InvoiceDate,@InvoiceValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@PreGSTRegime,@LineNo,@TaxableValue,@CDNApplicableTo,@DifferentialPercent)", cnGST);
                            cmd.Parameters.AddWithValue("@Gstr1Id", v);
                            if (rows[0].ToString().ToUpper().Trim().Length > 15)
                            {
                                cmd.Parameters.AddWithValue("@CGSTIN", rows[0].ToString().ToUpper().Trim().Substring(0, 15));
                            }
                            else
                                cmd.Parameters.AddWithValue("@CGSTIN", rows[0].ToString().ToUpper().Trim());
                            // The invoice number is taken from position 4 and trimmed; the
                            // positions of the date and note fields match the older layout.
                            cmd.Parameters.AddWithValue("@InvoiceNum", rows[4].ToString().Trim());
                            if (rows[5].ToString().Contains("/") || rows[5].ToString().Contains("-"))
                            {
                                cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(rows[5]));
                            }
                            else
                             if (string.IsNullOrEmpty(rows[5].ToString()))
                            {
                                cmd.Parameters.AddWithValue("@InvoiceDate", rows[5]);
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(rows[5].ToString())));
                            }

                            cmd.Parameters.AddWithValue("@OriginalNoteNum", rows[2]);

                            if (rows[3].ToString().Contains("/") || rows[3].ToString().Contains("-"))
                            {
                                cmd.Parameters.AddWithValue("@OriginalNoteDate", Convert.ToDateTime(rows[3]));
                            }
                            else
                               if (string.IsNullOrEmpty(rows[3].ToString()))
                            {
                                cmd.Parameters.AddWithValue("@OriginalNoteDate", rows[3]);
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@OriginalNoteDate", DateTime.FromOADate(Convert.ToDouble(rows[3].ToString())));
                            }

                            cmd.Parameters.AddWithValue("@NoteNum", rows[6]);

                            if (rows[7].ToString().Contains("/") || rows[7].ToString().Contains("-"))
                            {
                                cmd.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(rows[7]));
                            }
                            else
                            if (string.IsNullOrEmpty(rows[7].ToString()))
                            {
                                cmd.Parameters.AddWithValue("@NoteDate", rows[7]);
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(rows[7].ToString())));
                            }
                            cmd.Parameters.AddWithValue("@NoteType", rows[8]);
                            // PreGSTRegime is passed as the raw cell value at position 15, with no
                            // trimming or conversion.
                            cmd.Parameters.AddWithValue("@PreGSTRegime", rows[15]);

                            if (!string.IsNullOrEmpty(rows[0].ToString()))
                            {
                                cmd.Parameters.AddWithValue("@CDNApplicableTo", "B2B");
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@CDNApplicableTo", "");
                            }
                            if (rows[12].ToString() != "")
                            {
                                dblRate = rows[12].ToString();
                            }
                            else
                            {
                                dblRate = "0";
                            }

                            // Blank, a single space or "0" means no differential, so the
                            // multiplier is 1. Any other value is used as it stands, so a cell
                            // holding 0.65 keeps 65 percent of the tax, and a cell holding 65
                            // multiplies the tax by 65.
                            double dblApplicablePct = (rows[11].ToString() == "" || rows[11].ToString() == " " || rows[11].ToString() == "0") ? 1 : Convert.ToDouble(rows[11]);
                            if (rows[9].ToString() != "")
                            {
                                if (rows[9].ToString().ToUpper().StartsWith("INTRA"))
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                    // Example: rate 18, taxable 1000 and percentage 0.65 give CGST
                                    // and SGST of 18 / 100 * 1000 / 2 * 0.65 = 58.5 each.
                                    cmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                }
                                else
                                {
                                    // The same example, inter-state, gives IGST of 18 * 1000 / 100
                                    // * 0.65 = 117.
                                    cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                }
                            }
                            else
                            {
                                // With no supply type, the first two characters of the two GSTINs
                                // decide the split, as in the older layout.
                                if (rows[0].ToString().Substring(0, 2).Trim() == gstin.ToString().Substring(0, 2).Trim())
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                }
                            }
                            // In this layout the invoice value is read from position 10; a blank
                            // cell becomes 0.
                            cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(rows[10].ToString()) ? 0 : rows[10]));
                            cmd.Parameters.AddWithValue("@LineNo", intSerial);
                            cmd.Parameters.AddWithValue("@Rate", dblRate);
                            cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            cmd.Parameters.AddWithValue("@InvCessAmt", dbltotalCessAmt);
                            // The same three blank-like values that set the multiplier to 1 store
                            // null here instead of a percentage. Otherwise the number is stored as
                            // read.
                            if (rows[11].ToString() == "" || rows[11].ToString() == " " || rows[11].ToString() == "0")
                            {
                                cmd.Parameters.AddWithValue("@DifferentialPercent", null);
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(rows[11].ToString()) ? 0 : rows[11]));
                            }
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                tx.Commit();
                return true;

            }
            catch (Exception ex)
            {
                // The catch path matches the older layout: rollback errors are ignored, the
                // exception is logged, and the shared "CDNRA," marker is appended.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError += "CDNRA,";
                return false;
            }
        }

        /// <summary>
        /// Reads the cdnur worksheet of the open workbook wb and hands its table to one of three
        /// imports, chosen by which column holds a known header text. There is no try/catch here,
        /// so an exception, for example from a missing sheet, reaches the caller.
        /// </summary>
        public bool ImpGSTR1Acdnur()
        {
            
            IWorksheet workSheetB2cs = wb.Worksheets["cdnur"];
            System.Data.DataTable cdnurMainTable = new System.Data.DataTable();
            // With ExcelExportDataTableOptions.None, the used range is exported and the sheet's
            // header row stays among the data rows, which is what the header-text tests below look
            // for.
            cdnurMainTable = workSheetB2cs.ExportDataTable(workSheetB2cs.UsedRange, ExcelExportDataTableOptions.None);

            // Renames the columns by position to F1, F2, and so on, so that the filter text below
            // and the F-named expressions can address them. The first column becomes F1.
            for(int i=0;i < cdnurMainTable.Columns.Count; i++)
            {
                cdnurMainTable.Columns[i].ColumnName = string.Format("F{0}", i + 1);
            }

            // "Applicable % of Tax Rate" in F9 selects the differential-percentage layout, and the
            // same text in F7 selects the invoice-delinking layout. F9 is tested first, so a sheet
            // with the text in both columns goes to the F9 import. Without either, the older
            // layout is used.
            if (cdnurMainTable.Select("F9 = 'Applicable % of Tax Rate'").Length != 0)
            {
                ImpGSTR1AcdnurWithDP(cdnurMainTable);
            }
            else if (cdnurMainTable.Select("F7 = 'Applicable % of Tax Rate'").Length != 0)
            {
                ImpGSTR1AcdnurWithInvoiceDelinking(cdnurMainTable);
            }
            else
            {
                ImpGSTR1AcdnurOld(cdnurMainTable);
            }


        // The bool returned by the chosen import is not used, so this method returns true whenever
        // it gets this far.
        return true; 
        }
    }
}
