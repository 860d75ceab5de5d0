/*
 * Imports the credit and debit note amendment rows of a GSTR1A sheet into formgstr1cdnura, in
 * three methods that each handle one column layout, and picks the import method for the "exp"
 * sheet from its header text. Each CDNURA import finds or creates the FormGstr1 header row for the
 * client and filing period, then opens a transaction on cnGST. Unless AppendON is set, it first
 * deletes the header's rows that are not flagged 'U'. It then groups the sheet rows by note, sums
 * taxable value and cess for each rate, and inserts one numbered line per rate. Along the way the
 * methods share the class fields dblRate, dblTaxableVal and strError.
 */
using System;
using System.ComponentModel;
using System.Linq;
using MySql.Data.MySqlClient;
using Caliburn.Micro;
using System.Data;
using System.Windows;
using EvviTo.Controls;
using Syncfusion.Windows.Shared;
using Syncfusion.UI.Xaml.Grid;
using System.Dynamic;
using Syncfusion.XlsIO;
using System.Windows.Controls;

namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// Reads the layout whose header row holds 'Revised Note Date' in F5. F4 is the note
        /// number, F9 the applicable percentage, F10 the rate, F11 the taxable value and F12 the
        /// cess, and F1 to F8 identify a note. It returns false, with the error logged and
        /// recorded, when anything throws.
        /// </summary>
        public bool ImpGSTR1AcdnuraWithInvoiceDelinking(DataTable cdnuraMainTable)
        {
            // Stays null until BeginTransaction runs, so the catch block rolls back only when a
            // transaction was actually opened.
            MySqlTransaction tx = null;
            try
            {
                DataTable cdnuraTab = new DataTable();
                // Keeps rows with F1 and F5 filled and drops the header row, whose F5 holds the
                // caption text, sorted by note number. CopyToDataTable throws when no row matches,
                // so a sheet with no notes lands in the catch and returns false.
                cdnuraTab = cdnuraMainTable.Select("F1 IS NOT NULL AND (F5 IS NOT NULL AND F5 <> 'Revised Note Date')", "F4").CopyToDataTable();
                // The distinct note table built below takes its row order from this view, so note
                // key rows come out in rate order.
                cdnuraTab.DefaultView.Sort = "F10 Asc";
                if (cnGST.State == ConnectionState.Closed) cnGST.Open();
                MySqlCommand cmdGST = new MySqlCommand();
                object Gstr1Id;
                string strNoteNum = "";
                int lineno = 0;
                // When several saved GSTR1A headers exist for the period, the ordering makes
                // ExecuteScalar return the lowest Gstr1Id. It returns null when there is none.
                cmdGST = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=" + TPClientID + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmdGST.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                Gstr1Id = cmdGST.ExecuteScalar();
                // The new header gets zero turnover and empty version, hash and mode.
                // LAST_INSERT_ID returns its id in the same command. This insert runs before the
                // transaction starts, so a later rollback leaves the header in place.
                if (Gstr1Id == null)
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
                    Gstr1Id = cmdGST.ExecuteScalar();
                }
                // The delete and every line insert below run inside this transaction, so a failure
                // midway keeps the stored rows as they were.
                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    // The explicit IS NULL test is needed because in SQL, NULL <> 'U' is not true.
                    // Without it, rows with no flag would survive the delete.
                    cmdGST = new MySqlCommand("Delete from formgstr1cdnura where Gstr1Id=" + Gstr1Id + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdGST.ExecuteNonQuery();
                }
                string cdnuraSql = ("Select * from formgstr1cdnura  where Gstr1Id=" + Gstr1Id) ?? "";
                cmdGST = new MySqlCommand(cdnuraSql, cnGST);
                MySqlDataAdapter cdnuraAdap = new MySqlDataAdapter(cdnuraSql, cnGST);
                DataTable cdnuraTable = new DataTable("formgstr1cdnura");
                // Holds the rows left after the delete and is loaded only once. Any note number
                // already stored, such as an uploaded row or a row kept in append mode, is skipped
                // in full. Lines inserted during this run are not added to it, so they do not
                // block the later rates of their own note.
                cdnuraAdap.Fill(cdnuraTable);
                // Distinct over F1 to F8 gives one key row per note, leaving out the rate and
                // amount columns. Example: three sheet rows of one note with rates 18, 18 and 12
                // give a single key row here.
                DataTable cdnuraNoteTable = cdnuraTab.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F8");
                double ExpInvCessAmt = 0;
                foreach (DataRow dr in cdnuraNoteTable.Rows)
                {
                    // dblRate and dblTaxableVal are class fields, so they are reset per note.
                    dblRate = "";
                    ExpInvCessAmt = 0;
                    dblTaxableVal = 0;
                    // Line numbering restarts whenever this key row's note number differs from the
                    // previous key row's. Consecutive key rows with the same note number continue
                    // one count.
                    if (strNoteNum.ToString().Trim() != dr[3].ToString().Trim()) lineno = 0;
                    strNoteNum = dr[3].ToString().Trim();
                    DataRow[] cdnuraGetData;
                    // The key row holds DBNull for empty cells, and DBNull.ToString() gives "".
                    // Isnull(...,'') turns an empty sheet cell into '' so that it matches.
                    string strFilterCondition = "Isnull(F1,'')= '" + dr[0].ToString() + "' AND Isnull(F2,'')= '" + dr[1].ToString() + "'  AND Isnull(F3,'')= '" + dr[2] + "' AND Isnull(F4,'')= '" + dr[3] + "' AND F5 = '" + dr[4] + "' AND Isnull(F6,'')= '" + dr[5] + "' AND Isnull(F7,'')= '" + dr[6] + "' AND Isnull(F8,'')= '" + dr[7] + "'";
                    cdnuraGetData = cdnuraTab.Select(strFilterCondition, "F10 Asc");
                    // The clone is retyped to Double for rate, taxable value and cess. This lets
                    // Sum add numbers and lets a filter such as F10=18 compare numerically.
                    // ImportRow then converts each copied value.
                    DataTable cdnuraTable1 = cdnuraTab.Clone();
                    cdnuraTable1.Columns["F10"].DataType = typeof(System.Double);
                    cdnuraTable1.Columns["F11"].DataType = typeof(System.Double);
                    cdnuraTable1.Columns["F12"].DataType = typeof(System.Double);
                    foreach (DataRow row in cdnuraGetData)
                    {
                        cdnuraTable1.ImportRow(row);
                    }
                    foreach (DataRow drCdnura in cdnuraGetData)
                    {
                        // One database line per rate: a repeated rate for the same note is skipped
                        // because its amounts were already summed into the line of its first row.
                        // A blank rate counts as a rate of its own.
                        if (cdnuraGetData.First(r => r[9].ToString() == drCdnura[9].ToString()) == drCdnura)
                        {
                            // The lookup uses only the note number, not the other key columns or
                            // the rate.
                            string strItcCondition = "NoteNum= '" + drCdnura[3].ToString() + "'";
                            if (cdnuraTable.Select(strItcCondition).Length == 0)
                            {
                                lineno += 1;
                                dblRate = drCdnura[9].ToString();
                                ExpInvCessAmt = 0;
                                dblTaxableVal = 0;
                                // Compute returns DBNull when no row matches or every matched
                                // value is empty, hence the check before converting. Example:
                                // rate-18 rows with taxable values 1000 and 250 give dblTaxableVal
                                // 1250.
                                if (!Convert.IsDBNull(cdnuraTable1.Compute("Sum(F11)", drCdnura[9].ToString() == "" ? "F10 IS NULL" : "F10=" + drCdnura[9])))
                                {
                                    dblTaxableVal = Convert.ToDouble(cdnuraTable1.Compute("Sum(F11)", drCdnura[9].ToString() == "" ? "F10 IS NULL" : "F10=" + drCdnura[9]));
                                }
                                if (!Convert.IsDBNull(cdnuraTable1.Compute("Sum(F12)", drCdnura[9].ToString() == "" ? "F10 IS NULL" : "F10=" + drCdnura[9])))
                                {
                                    ExpInvCessAmt = Convert.ToDouble(cdnuraTable1.Compute("Sum(F12)", drCdnura[9].ToString() == "" ? "F10 IS NULL" : "F10=" + drCdnura[9]));
                                }
                                // One insert per distinct rate of the note, carrying the summed
                                // taxable value and cess for that rate.
                                cmdGST = new MySqlCommand("Insert Into formgstr1cdnura (Gstr1Id,Type,NoteType,OriginalNoteNum,OriginalNoteDate,NoteNum,NoteDate,TotalNoteValue,Rate,IGSTAmt,InvCessAmt,PlaceOfSupply,LineNo,TaxableValue,DifferentialPercent) values (@Gstr1Id,@Type,@NoteType,@OriginalNoteNum,@OriginalNoteDate,@NoteNum,@NoteDate,@TotalNoteValue,@Rate,@IGSTAmt,@InvCessAmt,@PlaceOfSupply,@LineNo,@TaxableValue,@DifferentialPercent)", cnGST);
                                cmdGST.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                                if (drCdnura[9].ToString() != "")
                                    dblRate = drCdnura[9].ToString();
                                else
                                    dblRate = "0";
                                cmdGST.Parameters.AddWithValue("@Type", drCdnura[0]);
                                cmdGST.Parameters.AddWithValue("@OriginalNoteNum", drCdnura[1]);
                                // A cell containing '/' or '-' is parsed as date text in the
                                // current culture. An empty cell is passed through as it is.
                                // Anything else is read as an OLE Automation day number, where 2
                                // is 1 January 1900.
                                if (drCdnura[2].ToString().Contains("/") || drCdnura[2].ToString().Contains("-"))
                                    cmdGST.Parameters.AddWithValue("@OriginalNoteDate", Convert.ToDateTime(drCdnura[2]));
                                else if (string.IsNullOrEmpty(drCdnura[2].ToString()))
                                    cmdGST.Parameters.AddWithValue("@OriginalNoteDate", drCdnura[2]);
                                else
                                    cmdGST.Parameters.AddWithValue("@OriginalNoteDate", DateTime.FromOADate(Convert.ToDouble(drCdnura[2].ToString())));
                                cmdGST.Parameters.AddWithValue("@NoteNum", drCdnura[3]);
                                if (drCdnura[4].ToString().Contains("/") || drCdnura[4].ToString().Contains("-"))
                                    cmdGST.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(drCdnura[4]));
                                else if (string.IsNullOrEmpty(drCdnura[4].ToString()))
                                    cmdGST.Parameters.AddWithValue("@NoteDate", drCdnura[4]);
                                else
                                    cmdGST.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(drCdnura[4].ToString())));
                                cmdGST.Parameters.AddWithValue("@NoteType", drCdnura[5]);
                                // Only a cell of exactly "28" is replaced. Other values are
                                // trimmed, left-padded with '0' and cut to two characters, so "7"
                                // becomes "07" and "28-X" becomes "28".
                                if (drCdnura[6].ToString() == "28")
                                    cmdGST.Parameters.AddWithValue("@PlaceOfSupply", "37");
                                else if (drCdnura[6].ToString() != "" && drCdnura[6].ToString() != null)
                                    cmdGST.Parameters.AddWithValue("@PlaceOfSupply", drCdnura[6].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                else
                                    cmdGST.Parameters.AddWithValue("@PlaceOfSupply", "");
                                // A blank, single-space or "0" cell means a multiplier of 1. F9 is
                                // not part of the note key, so each line takes the percentage from
                                // the first row of its rate.
                                double dblApplicablePct = (drCdnura[8].ToString() == "" || drCdnura[8].ToString() == " " || drCdnura[8].ToString() == "0") ? 1 : Convert.ToDouble(drCdnura[8]);
                                // IGST is derived, not read: rate times taxable value over 100,
                                // times the applicable percentage when one is given. Example: 18
                                // and 1500 give 270.
                                cmdGST.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal) / 100 * dblApplicablePct);
                                // An empty total note value is stored as 0. Any other value must
                                // convert to a double, or the import fails and rolls back.
                                cmdGST.Parameters.AddWithValue("@TotalNoteValue", Convert.ToDouble(string.IsNullOrEmpty(drCdnura[7].ToString()) ? 0 : drCdnura[7]));
                                cmdGST.Parameters.AddWithValue("@LineNo", lineno);
                                cmdGST.Parameters.AddWithValue("@Rate", dblRate);
                                cmdGST.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                cmdGST.Parameters.AddWithValue("@InvCessAmt", ExpInvCessAmt);
                                // The same blank, single-space or "0" test as the multiplier above
                                // gives the parameter a null value. Otherwise the percentage is
                                // stored as a number.
                                if (drCdnura[8].ToString() == "" || drCdnura[8].ToString() == " " || drCdnura[8].ToString() == "0")
                                    cmdGST.Parameters.AddWithValue("@DifferentialPercent", null);
                                else
                                    cmdGST.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(drCdnura[8].ToString()) ? 0 : drCdnura[8]));
                                cmdGST.ExecuteNonQuery();
                            }
                        }
                    }
                }
                // The commit is reached only after every key row has been processed. Until then
                // nothing from the delete or the inserts is committed.
                tx.Commit();
                return true;
            }
            catch (Exception e)
            {
                // Errors from Rollback itself are swallowed so that the logging and the strError
                // entry below still happen.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // Any failure logs the error and adds "CDNURA," to strError so the caller can list
                // failed sections. The delete and the rows inserted before the failure are rolled
                // back.
                Logger.DBError(e, prgBar);
                strError = strError + "CDNURA,";
                return false;
            }
        }
        /// <summary>
        /// Reads the layout whose header row holds 'Revised Note/Refund Voucher date' in F7. Here
        /// F6 is the note number, F9 the reason code, F11 the total, F12 the rate, F13 the taxable
        /// value, F14 the cess and F15 the pre-GST flag. IGST has no percentage multiplier in this
        /// layout.
        /// </summary>
        public bool ImpGSTR1AcdnuraOld(DataTable cdnuraMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable cdnuraTab = new DataTable();
                // Rows are sorted by the note number in F6. As in the other layouts,
                // CopyToDataTable throws when nothing matches, which makes the method return
                // false.
                cdnuraTab = cdnuraMainTable.Select("F1 IS NOT NULL AND (F7 IS NOT NULL AND F7 <> 'Revised Note/Refund Voucher date')","F6").CopyToDataTable();
                // Sorting the view by rate orders the distinct note key rows taken from it.
                cdnuraTab.DefaultView.Sort = "F12 Asc";
                if (cnGST.State == ConnectionState.Closed) cnGST.Open();
                MySqlCommand cmdGST = new MySqlCommand();
                object Gstr1Id;
                string strNoteNum = "";
                int lineno = 0;
                cmdGST = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=" + TPClientID + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmdGST.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                Gstr1Id = cmdGST.ExecuteScalar();
                if (Gstr1Id == null)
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
                    Gstr1Id = cmdGST.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    cmdGST = new MySqlCommand("Delete from formgstr1cdnura where Gstr1Id=" + Gstr1Id + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdGST.ExecuteNonQuery();
                }
                string cdnuraSql = ("Select * from formgstr1cdnura  where Gstr1Id=" + Gstr1Id) ?? "";
                cmdGST = new MySqlCommand(cdnuraSql, cnGST);
                MySqlDataAdapter cdnuraAdap = new MySqlDataAdapter(cdnuraSql, cnGST);
                DataTable cdnuraTable = new DataTable("formgstr1cdnura");
                cdnuraAdap.Fill(cdnuraTable);
                // The note key here includes the reason code, total value and pre-GST flag. Two
                // rows of one note that differ in any of these form separate key rows and get
                // separate lines.
                DataTable cdnuraNoteTable = cdnuraTab.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F8", "F9", "F10", "F11", "F15");
                double ExpInvCessAmt = 0;
                foreach (DataRow dr in cdnuraNoteTable.Rows)
                {
                    dblRate = "";
                    ExpInvCessAmt = 0;
                    dblTaxableVal = 0;
                    // The note number in F6 drives the line-number reset in this layout.
                    if (strNoteNum.ToString().Trim() != dr[5].ToString().Trim()) lineno = 0;
                    strNoteNum = dr[5].ToString().Trim();
                    DataRow[] cdnuraGetData;
                    // Unlike the other layout, F2 to F7 are compared without Isnull, so a
                    // note with an empty cell there matches no rows and gets no lines.
                    string strFilterCondition = "Isnull(F1,'')= '" + dr[0].ToString() + "' AND F2= '" + dr[1].ToString() + "'  AND F3= '" + dr[2] + "' AND F4= '" + dr[3] + "' AND F5= '" + dr[4] + "' AND F6= '" + dr[5] + "' AND F7= '" + dr[6] + "' AND Isnull(F8,'')= '" + dr[7] + "' AND Isnull(F9,'')= '" + dr[8] + "' AND Isnull(F10,'')= '" + dr[9].ToString() + "'AND Isnull(F11,'')= '" + dr[10] + "' AND Isnull(F15,'')= '" + dr[11] + "'";
                    cdnuraGetData = cdnuraTab.Select(strFilterCondition, "F12 Asc");
                    DataTable cdnuraTable1 = cdnuraTab.Clone();
                    cdnuraTable1.Columns["F12"].DataType = typeof(System.Double);
                    cdnuraTable1.Columns["F13"].DataType = typeof(System.Double);
                    cdnuraTable1.Columns["F14"].DataType = typeof(System.Double);
                    foreach (DataRow row in cdnuraGetData)
                    {
                        cdnuraTable1.ImportRow(row);
                    }
                    foreach (DataRow drCdnura in cdnuraGetData)
                    {
                        // Index 11 is F12, the rate. Only the first row of each rate produces a
                        // line, which carries the sums of all rows with that rate.
                        if (cdnuraGetData.First(r => r[11].ToString() == drCdnura[11].ToString()) == drCdnura)
                        {
                            string strItcCondition = "NoteNum= '" + drCdnura[5].ToString() + "'";
                            if (cdnuraTable.Select(strItcCondition).Length == 0)
                            {
                                lineno += 1;
                                dblRate = drCdnura[11].ToString();
                                ExpInvCessAmt = 0;
                                dblTaxableVal = 0;
                                // Sums the taxable value in F13 and the cess in F14 over the rows
                                // whose F12 equals this rate, or whose F12 is empty for a blank
                                // rate.
                                if (!Convert.IsDBNull(cdnuraTable1.Compute("Sum(F13)", drCdnura[11].ToString() == "" ? "F12 IS NULL" : "F12=" + drCdnura[11])))
                                {
                                    dblTaxableVal = Convert.ToDouble(cdnuraTable1.Compute("Sum(F13)", drCdnura[11].ToString() == "" ? "F12 IS NULL" : "F12=" + drCdnura[11]));
                                }
                                if (!Convert.IsDBNull(cdnuraTable1.Compute("Sum(F14)", drCdnura[11].ToString() == "" ? "F12 IS NULL" : "F12=" + drCdnura[11])))
                                {
                                    ExpInvCessAmt = Convert.ToDouble(cdnuraTable1.Compute("Sum(F14)", drCdnura[11].ToString() == "" ? "F12 IS NULL" : "F12=" + drCdnura[11]));
                                }
                                cmdGST = new MySqlCommand("Insert Into formgstr1cdnura (Gstr1Id,Type,NoteType,OriginalNoteNum,OriginalNoteDate,NoteNum,NoteDate,Reasoncode,TotalNoteValue,Rate,IGSTAmt,InvCessAmt,PreGSTRegime,LineNo,TaxableValue,OrginalInvoiceNum,OrginalInvoiceDate) values (@Gstr1Id,@Type,@NoteType,@OriginalNoteNum,@OriginalNoteDate,@NoteNum,@NoteDate,@ReasonCode,@TotalNoteValue,@Rate,@IGSTAmt,@InvCessAmt,@PreGSTRegime,@LineNo,@TaxableValue,@OrginalInvoiceNum,@OrginalInvoiceDate)", cnGST);
                                cmdGST.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                                if (drCdnura[11].ToString() != "")
                                    dblRate = drCdnura[11].ToString();
                                else
                                    dblRate = "0";
                                cmdGST.Parameters.AddWithValue("@Type", drCdnura[0]);
                                cmdGST.Parameters.AddWithValue("@OriginalNoteNum", drCdnura[1]);
                                if (drCdnura[2].ToString().Contains("/") || drCdnura[2].ToString().Contains("-"))
                                    cmdGST.Parameters.AddWithValue("@OriginalNoteDate", Convert.ToDateTime(drCdnura[2]));
                                else if (string.IsNullOrEmpty(drCdnura[2].ToString()))
                                    cmdGST.Parameters.AddWithValue("@OriginalNoteDate", drCdnura[2]);
                                else
                                    cmdGST.Parameters.AddWithValue("@OriginalNoteDate", DateTime.FromOADate(Convert.ToDouble(drCdnura[2].ToString())));
                                // Index 3 and 4 are F4 and F5, the original invoice number and
                                // date. The date uses the same three-way text, empty or day-number
                                // handling as the note dates.
                                cmdGST.Parameters.AddWithValue("@OrginalInvoiceNum", drCdnura[3]);
                                if (drCdnura[4].ToString().Contains("/") || drCdnura[4].ToString().Contains("-"))
                                    cmdGST.Parameters.AddWithValue("@OrginalInvoiceDate", Convert.ToDateTime(drCdnura[4]));
                                else if (string.IsNullOrEmpty(drCdnura[4].ToString()))
                                    cmdGST.Parameters.AddWithValue("@OrginalInvoiceDate", drCdnura[4]);
                                else
                                    cmdGST.Parameters.AddWithValue("@OrginalInvoiceDate", DateTime.FromOADate(Convert.ToDouble(drCdnura[4].ToString())));
                                cmdGST.Parameters.AddWithValue("@NoteNum", drCdnura[5]);
                                if (drCdnura[6].ToString().Contains("/") || drCdnura[6].ToString().Contains("-"))
                                    cmdGST.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(drCdnura[6]));
                                else if (string.IsNullOrEmpty(drCdnura[6].ToString()))
                                    cmdGST.Parameters.AddWithValue("@NoteDate", drCdnura[6]);
                                else
                                    cmdGST.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(drCdnura[6].ToString())));
                                cmdGST.Parameters.AddWithValue("@NoteType", drCdnura[7]);
                                // ToString() turns an empty reason code into "" rather than
                                // DBNull.
                                cmdGST.Parameters.AddWithValue("@ReasonCode", drCdnura[8].ToString());
                                // Index 14 is F15, passed as the raw cell value.
                                cmdGST.Parameters.AddWithValue("@PreGSTRegime", drCdnura[14]);
                                // IGST is rate times taxable value over 100, with no multiplier.
                                // Example: rate 12 and taxable 2000 give 240.
                                cmdGST.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal) / 100);
                                // Index 10 is F11. An empty total is stored as 0.
                                cmdGST.Parameters.AddWithValue("@TotalNoteValue", Convert.ToDouble(string.IsNullOrEmpty(drCdnura[10].ToString()) ? 0 : drCdnura[10]));
                                cmdGST.Parameters.AddWithValue("@LineNo", lineno);
                                cmdGST.Parameters.AddWithValue("@Rate", dblRate);
                                cmdGST.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                cmdGST.Parameters.AddWithValue("@InvCessAmt", ExpInvCessAmt);
                                cmdGST.ExecuteNonQuery();
                            }
                        }
                    }
                }
                tx.Commit();
                return true;
            }
            catch (Exception e)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(e, prgBar);
                strError = strError + "CDNURA,";
                return false;
            }
        }
        /// <summary>
        /// Handles the same layout with differential-percentage support. Here F10 is the total, F11
        /// the applicable percentage, F12 the rate, F13 the taxable value, F14 the cess and F15 the
        /// pre-GST flag. Reason code is neither read nor inserted.
        /// </summary>
        public bool ImpGSTR1AcdnuraWithDP(DataTable cdnuraMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable cdnuraTab = new DataTable();
                cdnuraTab = cdnuraMainTable.Select("F1 IS NOT NULL AND (F7 IS NOT NULL AND F7 <> 'Revised Note/Refund Voucher date')", "F6").CopyToDataTable();
                cdnuraTab.DefaultView.Sort = "F12 Asc";
                if (cnGST.State == ConnectionState.Closed) cnGST.Open();
                MySqlCommand cmdGST = new MySqlCommand();
                object Gstr1Id;
                string strNoteNum = "";
                int lineno = 0;
                cmdGST = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=" + TPClientID + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmdGST.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                Gstr1Id = cmdGST.ExecuteScalar();
                if (Gstr1Id == null)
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
                    Gstr1Id = cmdGST.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    cmdGST = new MySqlCommand("Delete from formgstr1cdnura where Gstr1Id=" + Gstr1Id + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdGST.ExecuteNonQuery();
                }
                string cdnuraSql = ("Select * from formgstr1cdnura  where Gstr1Id=" + Gstr1Id) ?? "";
                cmdGST = new MySqlCommand(cdnuraSql, cnGST);
                MySqlDataAdapter cdnuraAdap = new MySqlDataAdapter(cdnuraSql, cnGST);
                DataTable cdnuraTable = new DataTable("formgstr1cdnura");
                cdnuraAdap.Fill(cdnuraTable);
                // The key leaves out F11, the applicable percentage. Rows of one note that differ
                // only there share one key row, and each line takes the percentage from the first
                // row of its rate.
                DataTable cdnuraNoteTable = cdnuraTab.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F8", "F9", "F10","F15");
                double ExpInvCessAmt = 0;
                foreach (DataRow dr in cdnuraNoteTable.Rows)
                {
                    dblRate = "";
                    ExpInvCessAmt = 0;
                    dblTaxableVal = 0;
                    if (strNoteNum.ToString().Trim() != dr[5].ToString().Trim()) lineno = 0;
                    strNoteNum = dr[5].ToString().Trim();
                    DataRow[] cdnuraGetData;
                    // F2 to F7 are compared without Isnull. A note whose original note, invoice or
                    // note date cells are empty matches no rows and produces no lines.
                    string strFilterCondition = "Isnull(F1,'')= '" + dr[0].ToString() + "' AND F2= '" + dr[1].ToString() + "'  AND F3= '" + dr[2] + "' AND F4= '" + dr[3] + "' AND F5= '" + dr[4] + "' AND F6= '" + dr[5] + "' AND F7= '" + dr[6] + "' AND Isnull(F8,'')= '" + dr[7] + "' AND Isnull(F9,'')= '" + dr[8] + "' AND Isnull(F10,'')= '" + dr[9]  + "' AND Isnull(F15,'')= '" + dr[10] + "'";
                    cdnuraGetData = cdnuraTab.Select(strFilterCondition, "F12 Asc");
                    DataTable cdnuraTable1 = cdnuraTab.Clone();
                    cdnuraTable1.Columns["F12"].DataType = typeof(System.Double);
                    cdnuraTable1.Columns["F13"].DataType = typeof(System.Double);
                    cdnuraTable1.Columns["F14"].DataType = typeof(System.Double);
                    foreach (DataRow row in cdnuraGetData)
                    {
                        cdnuraTable1.ImportRow(row);
                    }
                    foreach (DataRow drCdnura in cdnuraGetData)
                    {
                        // Index 11 is F12, the rate. This keeps one line per distinct rate, as in
                        // the other layouts.
                        if (cdnuraGetData.First(r => r[11].ToString() == drCdnura[11].ToString()) == drCdnura)
                        {
                            string strItcCondition = "NoteNum= '" + drCdnura[5].ToString() + "'";
                            if (cdnuraTable.Select(strItcCondition).Length == 0)
                            {
                                lineno += 1;
                                dblRate = drCdnura[11].ToString();
                                ExpInvCessAmt = 0;
                                dblTaxableVal = 0;
                                if (!Convert.IsDBNull(cdnuraTable1.Compute("Sum(F13)", drCdnura[11].ToString() == "" ? "F12 IS NULL" : "F12=" + drCdnura[11])))
                                {
                                    dblTaxableVal = Convert.ToDouble(cdnuraTable1.Compute("Sum(F13)", drCdnura[11].ToString() == "" ? "F12 IS NULL" : "F12=" + drCdnura[11]));
                                }
                                if (!Convert.IsDBNull(cdnuraTable1.Compute("Sum(F14)", drCdnura[11].ToString() == "" ? "F12 IS NULL" : "F12=" + drCdnura[11])))
                                {
                                    ExpInvCessAmt = Convert.ToDouble(cdnuraTable1.Compute("Sum(F14)", drCdnura[11].ToString() == "" ? "F12 IS NULL" : "F12=" + drCdnura[11]));
                                }
                                cmdGST = new MySqlCommand("Insert Into formgstr1cdnura (Gstr1Id,Type,NoteType,OriginalNoteNum,OriginalNoteDate,NoteNum,NoteDate,TotalNoteValue,Rate,IGSTAmt,InvCessAmt,PreGSTRegime,LineNo,TaxableValue,OrginalInvoiceNum,OrginalInvoiceDate,DifferentialPercent) values (@Gstr1Id,@Type,@NoteType,@OriginalNoteNum,@OriginalNoteDate,@NoteNum,@NoteDate,@TotalNoteValue,@Rate,@IGSTAmt,@InvCessAmt,@PreGSTRegime,@LineNo,@TaxableValue,@OrginalInvoiceNum,@OrginalInvoiceDate,@DifferentialPercent)", cnGST);
                                cmdGST.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                                if (drCdnura[11].ToString() != "")
                                    dblRate = drCdnura[11].ToString();
                                else
                                    dblRate = "0";
                                cmdGST.Parameters.AddWithValue("@Type", drCdnura[0]);
                                cmdGST.Parameters.AddWithValue("@OriginalNoteNum", drCdnura[1]);
                                if (drCdnura[2].ToString().Contains("/") || drCdnura[2].ToString().Contains("-"))
                                    cmdGST.Parameters.AddWithValue("@OriginalNoteDate", Convert.ToDateTime(drCdnura[2]));
                                else if (string.IsNullOrEmpty(drCdnura[2].ToString()))
                                    cmdGST.Parameters.AddWithValue("@OriginalNoteDate", drCdnura[2]);
                                else
                                    cmdGST.Parameters.AddWithValue("@OriginalNoteDate", DateTime.FromOADate(Convert.ToDouble(drCdnura[2].ToString())));
                                cmdGST.Parameters.AddWithValue("@OrginalInvoiceNum", drCdnura[3]);
                                if (drCdnura[4].ToString().Contains("/") || drCdnura[4].ToString().Contains("-"))
                                    cmdGST.Parameters.AddWithValue("@OrginalInvoiceDate", Convert.ToDateTime(drCdnura[4]));
                                else if (string.IsNullOrEmpty(drCdnura[4].ToString()))
                                    cmdGST.Parameters.AddWithValue("@OrginalInvoiceDate", drCdnura[4]);
                                else
                                    cmdGST.Parameters.AddWithValue("@OrginalInvoiceDate", DateTime.FromOADate(Convert.ToDouble(drCdnura[4].ToString())));
                                cmdGST.Parameters.AddWithValue("@NoteNum", drCdnura[5]);
                                if (drCdnura[6].ToString().Contains("/") || drCdnura[6].ToString().Contains("-"))
                                    cmdGST.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(drCdnura[6]));
                                else if (string.IsNullOrEmpty(drCdnura[6].ToString()))
                                    cmdGST.Parameters.AddWithValue("@NoteDate", drCdnura[6]);
                                else
                                    cmdGST.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(drCdnura[6].ToString())));
                                cmdGST.Parameters.AddWithValue("@NoteType", drCdnura[7]);
                                cmdGST.Parameters.AddWithValue("@PreGSTRegime", drCdnura[14]);
                                // Index 10 is F11. Example: rate 18, taxable 1000 and a cell of
                                // 0.65 give IGST 18 × 1000 / 100 × 0.65 = 117.
                                double dblApplicablePct = (drCdnura[10].ToString() == "" || drCdnura[10].ToString() == " " || drCdnura[10].ToString() == "0") ? 1 : Convert.ToDouble(drCdnura[10]);
                                cmdGST.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal) / 100 * dblApplicablePct);
                                // Index 9 is F10, the total note value. Empty becomes 0.
                                cmdGST.Parameters.AddWithValue("@TotalNoteValue", Convert.ToDouble(string.IsNullOrEmpty(drCdnura[9].ToString()) ? 0 : drCdnura[9]));
                                cmdGST.Parameters.AddWithValue("@LineNo", lineno);
                                cmdGST.Parameters.AddWithValue("@Rate", dblRate);
                                cmdGST.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                cmdGST.Parameters.AddWithValue("@InvCessAmt", ExpInvCessAmt);
                                // Rows whose F11 is blank, a single space or "0" get a null
                                // differential percentage. The multiplier of 1 above applies to
                                // those same rows.
                                if (drCdnura[10].ToString() == "" || drCdnura[10].ToString() == " " || drCdnura[10].ToString() == "0")
                                    cmdGST.Parameters.AddWithValue("@DifferentialPercent", null);
                                else
                                    cmdGST.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(drCdnura[10].ToString()) ? 0 : drCdnura[10]));
                                cmdGST.ExecuteNonQuery();
                            }
                        }
                    }
                }
                // Commits the delete and all inserted lines together.
                tx.Commit();
                return true;
            }
            catch (Exception e)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(e, prgBar);
                strError = strError + "CDNURA,";
                return false;
            }
        }
        /// <summary>
        /// Picks one of three import layouts for the "exp" worksheet by looking for header caption
        /// text in column F8.
        /// </summary>
        public bool ImpGSTR1Aexp()
        {
            IWorksheet sheet = wb.Worksheets["exp"];
            // With no export options, the header row stays among the data rows. This is why the
            // caption text can be found with Select below.
            DataTable dataTable = sheet.ExportDataTable(sheet.UsedRange, ExcelExportDataTableOptions.None);
            for (int i = 0; i < dataTable.Columns.Count; i++)
                dataTable.Columns[i].ColumnName = string.Format("F{0}", i + 1);
            // The percentage caption is checked first, then 'Rate', and any other sheet falls back
            // to the old layout. The chosen method's result is not read, and this method returns
            // true after the call.
            if (dataTable.Select("F8 = 'Applicable % of Tax Rate'").Length != 0) ImpGSTR1AexpWithDP(dataTable);
            else if (dataTable.Select("F8 = 'Rate'").Length != 0) ImpGSTR1AexpWithoutDP(dataTable);
            else ImpGSTR1AexpOld(dataTable);
            return true;
        }
    }
}
