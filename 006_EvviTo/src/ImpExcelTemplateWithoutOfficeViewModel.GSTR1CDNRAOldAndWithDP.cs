/*
 * Copies credit and debit note rows from a spreadsheet DataTable into the formgstr1cdnra table.
 * The rows are stored under the FormGstr1 header row for the current client and filing period, and
 * that header is created when none exists. The two cdnra importers share one pipeline: drop the
 * header row and incomplete rows, group rows by every note column except rate, taxable value and
 * cess, then write one table row per distinct rate. Each written row carries the summed taxable
 * value and cess, with tax split into IGST or into CGST plus SGST. Both importers read class state
 * (cnGST, TPClientID, filingPeriod, gstin, AppendON) and use the dblRate and dblTaxableVal fields
 * as scratch; a failure logs, rolls back and adds "CDNRA," to strError. ImpGSTR1cdnur exports the
 * cdnur worksheet, names its columns F1 onward, and dispatches on where the text 'Applicable % of
 * Tax Rate' appears.
 */
using System;
using System.Data;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows;
using MySql.Data.MySqlClient;
using Check = System.Windows.Forms.Control;
using System.ServiceModel.Channels;
using System.Data.Common;
using Syncfusion.XlsIO;
using EvviTo.Controls;

namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Takes the raw sheet with columns named F1 onward and returns true once every line is
        /// committed, or false after any exception. F1 feeds CGSTIN, F3/F4
        /// OriginalNoteNum/OriginalNoteDate, F5/F6 InvoiceNum/InvoiceDate, F7/F8 NoteNum/NoteDate,
        /// F9 NoteType and F10 Reason. F11 decides the tax split, F12 feeds InvoiceValue and F13
        /// Rate. F14 is summed into TaxableValue, F15 is summed into InvCessAmt and F16 feeds
        /// PreGSTRegime.
        /// </summary>
        public bool ImpGSTR1cdnraOld(DataTable cdnaMainTable)
        {
            // Declared outside the try so the catch can roll back; it is still null when the
            // failure happens before BeginTransaction, for example in the sheet filter or the
            // header lookup.
            MySqlTransaction tx = null;
            try
            {
                DataTable cdnraTable = new DataTable();
                // Keeps rows that have both F1 and F8 and drops the row whose F1 is the header
                // text. If no row is left, CopyToDataTable throws and the method returns false
                // through the catch.
                cdnraTable = cdnaMainTable.Select("(F1 IS NOT NULL AND F1 <> 'GSTIN/UIN of Recipient') AND (F8 IS NOT NULL)", "F7").CopyToDataTable();
                // The distinct grouping table below is built from this view, so note groups come
                // out in F13 order.
                cdnraTable.DefaultView.Sort = "F13 Asc";
                // The connection is opened only when it is closed, and it is left open when the
                // method ends.
                if (cnGST.State == ConnectionState.Closed) { cnGST.Open(); }
                MySqlCommand myCommand = new MySqlCommand();
                object result; string dblgstin = "";
                int lnNo = 1;
                // Finds the saved, non-GSTR1A header for this client and period; with several
                // matches ExecuteScalar yields the lowest Gstr1Id because of the ORDER BY.
                myCommand = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                myCommand.Parameters.AddWithValue("@ClientId", TPClientID);
                myCommand.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                result = myCommand.ExecuteScalar();
                // With no header yet, one is inserted with zero turnover and empty version fields,
                // and LAST_INSERT_ID supplies its id. This runs before the transaction starts, so
                // the header stays even if the import later rolls back.
                if (result == null)
                {
                    myCommand = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    myCommand.Parameters.AddWithValue("@ClientId", TPClientID);
                    myCommand.Parameters.AddWithValue("@GSTIN", gstin);
                    myCommand.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    myCommand.Parameters.AddWithValue("@GrossTurnOver", 0);
                    myCommand.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    myCommand.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    myCommand.Parameters.AddWithValue("@AppVersion", "");
                    myCommand.Parameters.AddWithValue("@HashCode", "");
                    myCommand.Parameters.AddWithValue("@AppMode", "");
                    myCommand.Parameters.AddWithValue("@FormName", "GSTR1");
                    result = myCommand.ExecuteScalar();
                }
                // Every step from here to Commit shares this transaction, so the delete and all
                // inserts succeed or fail together.
                tx = cnGST.BeginTransaction();
                // In replace mode, old lines of this header are removed except those whose
                // ctlUploadFlag is 'U'; in append mode nothing is deleted.
                if (AppendON == false)
                {
                    myCommand = new MySqlCommand("Delete from formgstr1cdnra where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    myCommand.Parameters.AddWithValue("@Gstr1Id", result);
                    myCommand.ExecuteNonQuery();
                }
                // Loads the lines that survived the delete. dtcdnura is filled once and never
                // updated, so the duplicate test below only sees rows that existed before this
                // import.
                string sqlString = "Select * from formgstr1cdnra  where Gstr1Id=@Gstr1Id";
                myCommand = new MySqlCommand(sqlString, cnGST);
                myCommand.Parameters.AddWithValue("@Gstr1Id", result);
                MySqlDataAdapter adapter = new MySqlDataAdapter(myCommand);
                DataTable dtcdnura = new DataTable("formgstr1cdnra");
                adapter.Fill(dtcdnura);
                // One row per distinct combination of the note columns. F2, F13, F14 and F15 are
                // left out, so rows that differ only in rate, taxable value or cess fall into the
                // same group.
                DataTable cdnraView = cdnraTable.DefaultView.ToTable(true, "F1", "F3", "F4", "F5", "F6", "F7", "F8", "F9", "F10", "F11", "F12", "F16");
                double dblCess = 0;
                foreach (DataRow dt2 in cdnraView.Rows)
                {
                    // dblRate and dblTaxableVal are class fields used as scratch. Resetting them
                    // per group makes the first row of a group with a non-empty F13 count as a new
                    // rate.
                    dblRate = "";
                    dblCess = 0;
                    dblTaxableVal = 0;
                    // lnNo restarts at 0 when this group's F7 differs from the previous group's
                    // F7, and keeps counting otherwise. The first line inserted for a new note
                    // therefore gets LineNo 1.
                    if (dblgstin.ToString().Trim() != dt2[5].ToString().Trim()) { lnNo = 0; }
                    dblgstin = dt2[5].ToString().Trim();
                    DataRow[] foundRow;
                    // Re-selects this group's source rows by matching every grouping column.
                    // Isnull turns null cells into '' so that they match the empty text a null
                    // gives when dt2 values are concatenated.
                    string strexpression = "Isnull(F1,'')= '" + dt2[0].ToString() + "' AND F3= '" + dt2[1].ToString() + "'  AND F4= '" + dt2[2] + "' AND F5= '" + dt2[3] + "' AND F6= '" + dt2[4] + "' AND F7= '" + dt2[5] + "' AND F8= '" + dt2[6] + "' AND Isnull(F9,'')= '" + dt2[7] + "' AND Isnull(F10,'')= '" + dt2[8] + "' AND Isnull(F11,'')= '" + dt2[9].ToString() + "' AND Isnull(F12,'')= '" + dt2[10] + "' AND Isnull(F16,'')= '" + dt2[11].ToString() + "'";
                    foundRow = cdnraTable.Select(strexpression, "F13 Asc");
                    // A typed copy of the group: F13, F14 and F15 are made Double before any row
                    // is imported. This lets Compute sum them and compare F13 numerically;
                    // ImportRow converts the cell values into these types.
                    DataTable table2 = cdnraTable.Clone();
                    table2.Columns["F13"].DataType = typeof(Double);
                    table2.Columns["F14"].DataType = typeof(Double);
                    table2.Columns["F15"].DataType = typeof(Double);
                    foreach (DataRow row in foundRow)
                    {
                        table2.ImportRow(row);
                    }
                    // Rows arrive sorted by F13, so equal rates sit together and only the first
                    // row of each run passes the dblRate test.
                    foreach (DataRow dt3 in foundRow)
                    {
                        // The second test skips the note when a stored line already has this
                        // CGSTIN and NoteNum. Every row of a group shares F1 and F7, so the test
                        // skips either the whole group or none of it.
                        if (dblRate != dt3[12].ToString() && dtcdnura.Select("CGSTIN = '" + dt3[0].ToString() + "' AND NoteNum= '" + dt3[6].ToString() + "'").Count() == 0)
                        {
                            // Taxable value and cess are sums over all group rows with this rate,
                            // and a sum that comes back as DBNull leaves 0. Example: rows at rate
                            // 5 with 100 and 50 plus one at rate 12 with 200 give two lines, rate
                            // 5 taxable 150 as LineNo 1 and rate 12 taxable 200 as LineNo 2.
                            lnNo = lnNo + 1;
                            dblRate = dt3[12].ToString(); dblCess = 0; dblTaxableVal = 0;
                            if (!Convert.IsDBNull(table2.Compute("Sum(F14)", "F13=" + dt3[12].ToString() + "")))
                            {
                                dblTaxableVal = (double)table2.Compute("Sum(F14)", "F13=" + dt3[12].ToString() + "");
                            }
                            if (!Convert.IsDBNull(table2.Compute("Sum(F15)", "F13=" + dt3[12].ToString() + "")))
                            {
                                dblCess = (double)table2.Compute("Sum(F15)", "F13=" + dt3[12].ToString() + "");
                            }
                            myCommand = new MySqlCommand("Insert Into formgstr1cdnra (Gstr1Id,CGSTIN,NoteType,OriginalNoteNum,OriginalNoteDate,NoteNum,NoteDate,InvoiceNum,InvoiceDate,Reason,InvoiceValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,PreGSTRegime,LineNo,TaxableValue,CDNApplicableTo) values (@Gstr1Id,@CGSTIN,@NoteType,@OriginalNoteNum,@OriginalNoteDate,@NoteNum,@NoteDate,@InvoiceNum,@InvoiceDate,@Reason,@InvoiceValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@PreGSTRegime,@LineNo,@TaxableValue,@CDNApplicableTo)", cnGST);
                            myCommand.Parameters.AddWithValue("@Gstr1Id", result);
                            // CGSTIN is upper-cased, trimmed and cut to its first 15 characters.
                            if (dt3[0].ToString().ToUpper().Trim().Length > 15)
                            {
                                myCommand.Parameters.AddWithValue("@CGSTIN", dt3[0].ToString().ToUpper().Trim().Substring(0, 15));
                            }
                            else { myCommand.Parameters.AddWithValue("@CGSTIN", dt3[0].ToString().ToUpper().Trim()); }
                            myCommand.Parameters.AddWithValue("@InvoiceNum", dt3[4].ToString().Trim());
                            if (dt3[5].ToString().Contains("/") || dt3[5].ToString().Contains("-"))
                            {
                                myCommand.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dt3[5]));
                            }
                            else if (string.IsNullOrEmpty(dt3[5].ToString()))
                            {
                                // The cell object itself is passed, whether it holds DBNull or an
                                // empty string.
                                myCommand.Parameters.AddWithValue("@InvoiceDate", dt3[5]);
                            }
                            else
                            {
                                // Handle serial number (OADate)
                                myCommand.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dt3[5].ToString())));
                            }
                            myCommand.Parameters.AddWithValue("@OriginalNoteNum", dt3[2]);
                            // OriginalNoteDate from F4 follows the same three-way rule as
                            // InvoiceDate.
                            if (dt3[3].ToString().Contains("/") || dt3[3].ToString().Contains("-"))
                            {
                                myCommand.Parameters.AddWithValue("@OriginalNoteDate", Convert.ToDateTime(dt3[3]));
                            }
                            else if (string.IsNullOrEmpty(dt3[3].ToString()))
                            {
                                myCommand.Parameters.AddWithValue("@OriginalNoteDate", dt3[3]);
                            }
                            else
                            {
                                // Handle serial number (OADate)
                                myCommand.Parameters.AddWithValue("@OriginalNoteDate", DateTime.FromOADate(Convert.ToDouble(dt3[3].ToString())));
                            }
                            myCommand.Parameters.AddWithValue("@NoteNum", dt3[6]);
                            // NoteDate from F8 follows the same three-way rule.
                            if (dt3[7].ToString().Contains("/") || dt3[7].ToString().Contains("-"))
                            {
                                myCommand.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(dt3[7]));
                            }
                            else if (string.IsNullOrEmpty(dt3[7].ToString()))
                            {
                                myCommand.Parameters.AddWithValue("@NoteDate", dt3[7]);
                            }
                            else
                            {
                                // Handle serial number (OADate)
                                myCommand.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(dt3[7].ToString())));
                            }
                            myCommand.Parameters.AddWithValue("@NoteType", dt3[8]);
                            myCommand.Parameters.AddWithValue("@Reason", dt3[9].ToString());
                            // F16 is passed as the raw cell object, with no conversion.
                            myCommand.Parameters.AddWithValue("@PreGSTRegime", dt3[15]);
                            // A non-empty F1 marks the line as B2B. The earlier filter only
                            // excludes null F1, so an F1 holding an empty string still reaches
                            // here and gets ''.
                            if (!string.IsNullOrEmpty(dt3[0].ToString()))
                            {
                                myCommand.Parameters.AddWithValue("@CDNApplicableTo", "B2B");
                            }
                            else
                            {
                                myCommand.Parameters.AddWithValue("@CDNApplicableTo", "");
                            }
                            // dblRate now holds this line's rate text, or '0' for an empty F13,
                            // and the next row's rate test compares against it.
                            if (dt3[12].ToString() != "")
                            {
                                dblRate = dt3[12].ToString();
                            }
                            else
                            {
                                dblRate = "0";
                            }
                            // When F11 has text, a value starting with INTRA in any letter case
                            // gives CGST and SGST of half the tax each; any other value gives all
                            // of it as IGST. Example: rate 18 on taxable 1000 gives CGST 90 and
                            // SGST 90, or IGST 180.
                            if (dt3[10].ToString() != "")
                            {
                                if (dt3[10].ToString().ToUpper().StartsWith("INTRA"))
                                {
                                    myCommand.Parameters.AddWithValue("@IGSTAmt", 0);
                                    myCommand.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                    myCommand.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                }
                                else
                                {
                                    myCommand.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                    myCommand.Parameters.AddWithValue("@CGSTAmt", 0);
                                    myCommand.Parameters.AddWithValue("@SGSTAmt", 0);
                                }
                            }
                            else
                            {
                                // With F11 empty, the first two characters of the recipient GSTIN
                                // and of the client's gstin decide, since a GSTIN begins with its
                                // state code. If they are equal the tax is split into CGST and
                                // SGST, otherwise it is IGST. An F1 shorter than two characters
                                // makes Substring throw and fails the sheet.
                                if (dt3[0].ToString().Substring(0, 2).Trim() == gstin.ToString().Substring(0, 2).Trim())
                                {
                                    myCommand.Parameters.AddWithValue("@IGSTAmt", 0);
                                    myCommand.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                    myCommand.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                }
                                else
                                {
                                    myCommand.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                    myCommand.Parameters.AddWithValue("@CGSTAmt", 0);
                                    myCommand.Parameters.AddWithValue("@SGSTAmt", 0);
                                }
                            }
                            // An empty F12 stores 0; any other text must convert to a double or
                            // the sheet fails.
                            myCommand.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble((string.IsNullOrEmpty(dt3[11].ToString()) ? 0 : dt3[11])));
                            myCommand.Parameters.AddWithValue("@LineNo", lnNo);
                            myCommand.Parameters.AddWithValue("@Rate", dblRate);
                            myCommand.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            myCommand.Parameters.AddWithValue("@InvCessAmt", dblCess);
                            myCommand.ExecuteNonQuery();
                        }
                    }
                }
                // Commit is reached only after every group has been processed, and this is the
                // only place that returns true.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rollback errors are swallowed so that the original exception is still logged.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // Any error ends the whole sheet. It is logged, "CDNRA," is appended to the error
                // list and false is returned. The delete and the lines inserted before the error
                // are rolled back.
                Logger.DBError(ex, prgBar);
                strError += "CDNRA,";
                return false;
            }
        }
        /// <summary>
        /// Same pipeline as ImpGSTR1cdnraOld, for sheets that carry an applicable-percent column.
        /// From F10 on the columns differ: F10 decides the tax split, F11 feeds InvoiceValue, F12
        /// is the tax factor and DifferentialPercent, and no Reason is written. F13 to F16 keep the
        /// meanings they have in the Old variant.
        /// </summary>
        public bool ImpGSTR1cdnraWithDP(DataTable cdnaMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable cdnraTable = new DataTable();
                cdnraTable = cdnaMainTable.Select("(F1 IS NOT NULL AND F1 <> 'GSTIN/UIN of Recipient') AND (F8 IS NOT NULL)", "F7").CopyToDataTable();
                cdnraTable.DefaultView.Sort = "F13 Asc";
                if (cnGST.State == ConnectionState.Closed) { cnGST.Open(); }
                MySqlCommand myCommand = new MySqlCommand();
                object result; string dblgstin = "";
                int lnNo = 1;
                myCommand = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                myCommand.Parameters.AddWithValue("@ClientId", TPClientID);
                myCommand.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                result = myCommand.ExecuteScalar();
                if (result == null)
                {
                    myCommand = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    myCommand.Parameters.AddWithValue("@ClientId", TPClientID);
                    myCommand.Parameters.AddWithValue("@GSTIN", gstin);
                    myCommand.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    myCommand.Parameters.AddWithValue("@GrossTurnOver", 0);
                    myCommand.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    myCommand.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    myCommand.Parameters.AddWithValue("@AppVersion", "");
                    myCommand.Parameters.AddWithValue("@HashCode", "");
                    myCommand.Parameters.AddWithValue("@AppMode", "");
                    myCommand.Parameters.AddWithValue("@FormName", "GSTR1");
                    result = myCommand.ExecuteScalar();
                }
                // As in the Old variant, the header lookup or insert above runs outside this
                // transaction.
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    myCommand = new MySqlCommand("Delete from formgstr1cdnra where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    myCommand.Parameters.AddWithValue("@Gstr1Id", result);
                    myCommand.ExecuteNonQuery();
                }
                string sqlString = "Select * from formgstr1cdnra  where Gstr1Id=@Gstr1Id";
                myCommand = new MySqlCommand(sqlString, cnGST);
                myCommand.Parameters.AddWithValue("@Gstr1Id", result);
                MySqlDataAdapter adapter = new MySqlDataAdapter(myCommand);
                DataTable dtcdnura = new DataTable("formgstr1cdnra");
                adapter.Fill(dtcdnura);
                // The grouping columns stop at F11 and add F16, so F12 is not part of a note's
                // identity. Rows of one note with different F12 values share a group, and each
                // rate line takes F12 from the first row of its rate run.
                DataTable cdnraView = cdnraTable.DefaultView.ToTable(true, "F1", "F3", "F4", "F5", "F6", "F7", "F8", "F9", "F10", "F11", "F16");
                double dblCess = 0;
                foreach (DataRow dt2 in cdnraView.Rows)
                {
                    dblRate = "";
                    dblCess = 0;
                    dblTaxableVal = 0;
                    if (dblgstin.ToString().Trim() != dt2[5].ToString().Trim()) { lnNo = 0; }
                    dblgstin = dt2[5].ToString().Trim();
                    DataRow[] foundRow;
                    string strexpression = "Isnull(F1,'')= '" + dt2[0].ToString() + "' AND F3= '" + dt2[1].ToString() + "'  AND F4= '" + dt2[2] + "' AND F5= '" + dt2[3] + "' AND F6= '" + dt2[4] + "' AND F7= '" + dt2[5] + "' AND F8= '" + dt2[6] + "' AND Isnull(F9,'')= '" + dt2[7] + "' AND Isnull(F10,'')= '" + dt2[8] + "' AND Isnull(F11,'')= '" + dt2[9] + "' AND Isnull(F16,'')= '" + dt2[10].ToString() + "'";
                    foundRow = cdnraTable.Select(strexpression, "F13 Asc");
                    DataTable table2 = cdnraTable.Clone();
                    table2.Columns["F13"].DataType = typeof(Double);
                    table2.Columns["F14"].DataType = typeof(Double);
                    table2.Columns["F15"].DataType = typeof(Double);
                    foreach (DataRow row in foundRow)
                    {
                        table2.ImportRow(row);
                    }
                    foreach (DataRow dt3 in foundRow)
                    {
                        // Same rate-run and duplicate-note tests as the Old variant, with the same
                        // class-field scratch state.
                        if (dblRate != dt3[12].ToString() && dtcdnura.Select("CGSTIN = '" + dt3[0].ToString() + "' AND NoteNum= '" + dt3[6].ToString() + "'").Count() == 0)
                        {
                            lnNo = lnNo + 1;
                            dblRate = dt3[12].ToString(); dblCess = 0; dblTaxableVal = 0;
                            if (!Convert.IsDBNull(table2.Compute("Sum(F14)", "F13=" + dt3[12].ToString() + "")))
                            {
                                dblTaxableVal = (double)table2.Compute("Sum(F14)", "F13=" + dt3[12].ToString() + "");
                            }
                            if (!Convert.IsDBNull(table2.Compute("Sum(F15)", "F13=" + dt3[12].ToString() + "")))
                            {
                                dblCess = (double)table2.Compute("Sum(F15)", "F13=" + dt3[12].ToString() + "");
                            }
                            // A blank, single-space or '0' F12 gives factor 1, which leaves the
                            // tax unscaled. Any other value is multiplied in as it stands and must
                            // convert to a double. Example: rate 18, taxable 1000 and a blank F12
                            // give IGST 180, while an F12 of 0.5 gives 90.
                            double dblApplicablePct = (dt3[11].ToString() == "" || dt3[11].ToString() == " " || dt3[11].ToString() == "0") ? 1 : Convert.ToDouble(dt3[11]);
                            myCommand = new MySqlCommand("Insert Into formgstr1cdnra (Gstr1Id,CGSTIN,NoteType,OriginalNoteNum,OriginalNoteDate,NoteNum,NoteDate,InvoiceNum,InvoiceDate,InvoiceValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,PreGSTRegime,LineNo,TaxableValue,CDNApplicableTo,DifferentialPercent) values (@Gstr1Id,@CGSTIN,@NoteType,@OriginalNoteNum,@OriginalNoteDate,@NoteNum,@NoteDate,@InvoiceNum,@InvoiceDate,@InvoiceValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@PreGSTRegime,@LineNo,@TaxableValue,@CDNApplicableTo,@DifferentialPercent)", cnGST);
                            myCommand.Parameters.AddWithValue("@Gstr1Id", result);
                            if (dt3[0].ToString().ToUpper().Trim().Length > 15)
                            {
                                myCommand.Parameters.AddWithValue("@CGSTIN", dt3[0].ToString().ToUpper().Trim().Substring(0, 15));
                            }
                            else { myCommand.Parameters.AddWithValue("@CGSTIN", dt3[0].ToString().ToUpper().Trim()); }
                            myCommand.Parameters.AddWithValue("@InvoiceNum", dt3[4].ToString().Trim());
                            if (dt3[5].ToString().Contains("/") || dt3[5].ToString().Contains("-"))
                            {
                                myCommand.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dt3[5]));
                            }
                            else if (string.IsNullOrEmpty(dt3[5].ToString()))
                            {
                                myCommand.Parameters.AddWithValue("@InvoiceDate", dt3[5]);
                            }
                            else
                            {
                                // Handle serial number (OADate)
                                myCommand.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dt3[5].ToString())));
                            }
                            myCommand.Parameters.AddWithValue("@OriginalNoteNum", dt3[2]);
                            if (dt3[3].ToString().Contains("/") || dt3[3].ToString().Contains("-"))
                            {
                                myCommand.Parameters.AddWithValue("@OriginalNoteDate", Convert.ToDateTime(dt3[3]));
                            }
                            else if (string.IsNullOrEmpty(dt3[3].ToString()))
                            {
                                myCommand.Parameters.AddWithValue("@OriginalNoteDate", dt3[3]);
                            }
                            else
                            {
                                // Handle serial number (OADate)
                                myCommand.Parameters.AddWithValue("@OriginalNoteDate", DateTime.FromOADate(Convert.ToDouble(dt3[3].ToString())));
                            }
                            myCommand.Parameters.AddWithValue("@NoteNum", dt3[6]);
                            if (dt3[7].ToString().Contains("/") || dt3[7].ToString().Contains("-"))
                            {
                                myCommand.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(dt3[7]));
                            }
                            else if (string.IsNullOrEmpty(dt3[7].ToString()))
                            {
                                myCommand.Parameters.AddWithValue("@NoteDate", dt3[7]);
                            }
                            else
                            {
                                // Handle serial number (OADate)
                                myCommand.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(dt3[7].ToString())));
                            }
                            myCommand.Parameters.AddWithValue("@NoteType", dt3[8]);
                            myCommand.Parameters.AddWithValue("@PreGSTRegime", dt3[15]);
                            if (!string.IsNullOrEmpty(dt3[0].ToString()))
                            {
                                myCommand.Parameters.AddWithValue("@CDNApplicableTo", "B2B");
                            }
                            else
                            {
                                myCommand.Parameters.AddWithValue("@CDNApplicableTo", "");
                            }
                            if (dt3[12].ToString() != "")
                            {
                                dblRate = dt3[12].ToString();
                            }
                            else
                            {
                                dblRate = "0";
                            }
                            // Same INTRA-prefix and state-code rules as the Old variant, but read
                            // from F10, and every tax amount is multiplied by dblApplicablePct.
                            if (dt3[9].ToString() != "")
                            {
                                if (dt3[9].ToString().ToUpper().StartsWith("INTRA"))
                                {
                                    myCommand.Parameters.AddWithValue("@IGSTAmt", 0);
                                    myCommand.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                    myCommand.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                }
                                else
                                {
                                    myCommand.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                    myCommand.Parameters.AddWithValue("@CGSTAmt", 0);
                                    myCommand.Parameters.AddWithValue("@SGSTAmt", 0);
                                }
                            }
                            else
                            {
                                if (dt3[0].ToString().Substring(0, 2).Trim() == gstin.ToString().Substring(0, 2).Trim())
                                {
                                    myCommand.Parameters.AddWithValue("@IGSTAmt", 0);
                                    myCommand.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                    myCommand.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                }
                                else
                                {
                                    myCommand.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                    myCommand.Parameters.AddWithValue("@CGSTAmt", 0);
                                    myCommand.Parameters.AddWithValue("@SGSTAmt", 0);
                                }
                            }
                            // InvoiceValue comes from F11 in this layout, with an empty cell
                            // stored as 0.
                            myCommand.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble((string.IsNullOrEmpty(dt3[10].ToString()) ? 0 : dt3[10])));
                            myCommand.Parameters.AddWithValue("@LineNo", lnNo);
                            myCommand.Parameters.AddWithValue("@Rate", dblRate);
                            myCommand.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            myCommand.Parameters.AddWithValue("@InvCessAmt", dblCess);
                            // DifferentialPercent is null in exactly the cases where the factor
                            // fell back to 1, so the stored value and the scaling applied above
                            // stay in step.
                            if (dt3[11].ToString() == "" || dt3[11].ToString() == " " || dt3[11].ToString() == "0")
                            {
                                myCommand.Parameters.AddWithValue("@DifferentialPercent", null);
                            }
                            else
                            {
                                myCommand.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(dt3[11].ToString()) ? 0 : dt3[11]));
                            }

                            myCommand.ExecuteNonQuery();
                        }
                    }
                }
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rollback failures are ignored so that logging and the strError entry still
                // happen.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // On any error the failure is logged, "CDNRA," is recorded and false is returned.
                // Inserts already made are rolled back, and so is the delete.
                Logger.DBError(ex, prgBar);
                strError += "CDNRA,";
                return false;
            }
        }
        /// <summary>
        /// Exports the cdnur worksheet and hands it to one of three importers chosen by layout. It
        /// returns true whatever the chosen importer returns, so its result does not tell whether
        /// the import worked.
        /// </summary>
        public bool ImpGSTR1cdnur()
        {
            var sheet = wb.Worksheets["cdnur"];
            // ExcelExportDataTableOptions.None does not take column names from the first row, so
            // header text stays in the data where the checks below can find it.
            DataTable dt = sheet.ExportDataTable(sheet.UsedRange, ExcelExportDataTableOptions.None);
            // Renames columns by position to F1, F2 and so on, so that every importer addresses
            // them the same way whatever the header cells say.
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                dt.Columns[i].ColumnName = string.Format("F{0}", i + 1);
            }
            // The text 'Applicable % of Tax Rate' in F9 selects the WithDP importer, in F7 the
            // invoice-delinking importer, and in neither column the Old importer. F9 is checked
            // first, so a sheet with the text in both columns goes to WithDP.
            if (dt.Select("F9 = 'Applicable % of Tax Rate'").Count() != 0)
            {
                ImpGSTR1cdnurWithDP(dt);
            }
            else if (dt.Select("F7 = 'Applicable % of Tax Rate'").Count() != 0)
            {
                ImpGSTR1cdnurWithInvoiceDelinking(dt);
            }
            else
            {
                ImpGSTR1cdnurOld(dt);
            }

            return true;
        }
    }


}
