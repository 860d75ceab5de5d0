/*
 * Imports spreadsheet rows from the cdnur$ and cdnura$ sheets, read through the OleDb connection
 * con, into the MySQL tables formgstr1cdnur and formgstr1cdnura, filed under a FormGstr1 header
 * row for the client and filing period. Each importer reads its sheet, finds or creates the header
 * row, then opens a transaction and deletes the existing rows when AppendON is false. It then
 * groups the sheet rows, writes one row per distinct tax rate in each group, and commits. On
 * failure it rolls back and appends a tag to strError. ImpGSTR1Acdnura inspects the cdnura sheet's
 * headings and hands off to one of three layout-specific importers. All of them share instance
 * state such as da, dbset, cnGST, dblRate, dblTaxableVal, TPClientID, filingPeriod and AppendON.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.OleDb;
using System.Windows;
using MySql.Data.MySqlClient;
using System.ComponentModel;
using System.Data.Common;
using EvviTo.Controls;


namespace EvviTo
{
    public partial class ImpExTempViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// Imports unregistered credit/debit notes from the cdnur sheet in the layout that has a
        /// differential percentage column. It returns false and appends CDNUR to strError on any
        /// failure. Rows inserted before a failure are rolled back, and so is the delete.
        /// </summary>
        public bool ImpGSTR1AcdnurWithDP()
        {
            // Stays null until BeginTransaction succeeds, so the catch block rolls back only when
            // a transaction was actually opened.
            MySqlTransaction tx = null;
            try
            {
                // Columns are addressed by position as F1, F2 and so on. The F1 test drops blank
                // rows, and the F3 text test drops the column-heading row. Ordering by F2 gives
                // the note number order of the sheet rows.
                da = new OleDbDataAdapter("select * from [cdnur$] Where [F1] IS NOT NULL AND ([F3] IS NOT NULL AND [F3] <> 'Note/Refund Voucher date') order by [F2]", con);
                da.TableMappings.Add("cdnur$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dtImport = dbset.Tables[0];
                // The sort by rate feeds DefaultView.ToTable below, so the distinct groups come
                // out in rate order rather than in note order.
                dtImport.DefaultView.Sort = "F10 Asc";

                // Verify that connection is open if not open the connection
                if (cnGST.State == System.Data.ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmdGSTDB = new MySqlCommand();
                Object result;
                string prevNoteType = "";
                int cnt = 0;
                // ExecuteScalar returns the first column of the first row, so when several saved
                // GSTR1A headers exist for the period, the lowest Gstr1Id is used.
                cmdGSTDB = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmdGSTDB.Parameters.AddWithValue("@ClientId", TPClientID);
                cmdGSTDB.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                result = cmdGSTDB.ExecuteScalar();
                if (result == null)
                {
                    // Runs when no header exists. It inserts one with zero turnovers and empty
                    // version fields, and the trailing LAST_INSERT_ID select makes ExecuteScalar
                    // return the new Gstr1Id into result.
                    cmdGSTDB = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    cmdGSTDB.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmdGSTDB.Parameters.AddWithValue("@GSTIN", gstin);
                    cmdGSTDB.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmdGSTDB.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmdGSTDB.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmdGSTDB.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmdGSTDB.Parameters.AddWithValue("@AppVersion", "");
                    cmdGSTDB.Parameters.AddWithValue("@HashCode", "");
                    cmdGSTDB.Parameters.AddWithValue("@AppMode", "");
                    cmdGSTDB.Parameters.AddWithValue("@FormName", "GSTR1A");
                    result = cmdGSTDB.ExecuteScalar();
                }
                // The transaction starts only after the header lookup or insert, so the header row
                // is created outside it.
                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    // Without the IS NULL test, rows whose flag is NULL would be kept, because
                    // NULL <> 'U' is not true in SQL. Rows flagged 'U' survive a replace import.
                    cmdGSTDB = new MySqlCommand("Delete from formgstr1cdnur where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdGSTDB.Parameters.AddWithValue("@Gstr1Id", result);
                    cmdGSTDB.ExecuteNonQuery();
                }
                string sql_am = "Select * from formgstr1cdnur  where Gstr1Id=@Gstr1Id";
                cmdGSTDB = new MySqlCommand(sql_am, cnGST);

                // dt holds the rows for this header as they stand after the delete. It is the
                // duplicate guard below and is not refreshed as rows are inserted.
                MySqlDataAdapter sda = new MySqlDataAdapter(sql_am, cnGST);
                sda.SelectCommand.Parameters.AddWithValue("@Gstr1Id", result);
                DataTable dt = new DataTable("formgstr1cdnur");
                sda.Fill(dt);

                // One row per distinct combination of the key columns. F9 (applicable %), F10 to
                // F12 (rate and amounts) are left out, so rows that differ only in rate or amount
                // fall into one group.
                DataTable idView = dtImport.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F8", "F13");
                double totalVal = 0;
                foreach (DataRow dr in idView.Rows)
                {
                    dblRate = ""; totalVal = 0; dblTaxableVal = 0;
                    if (prevNoteType.ToString().Trim() != dr[1].ToString().Trim())
                    {
                        cnt = 0;
                    }
                    prevNoteType = dr[1].ToString().Trim();
                    // Rows are picked by matching every grouping column. The Isnull wrappers let
                    // blank cells in F1, F5 to F8 and F13 match the empty string. A quote inside
                    // a cell value would break this filter expression.
                    DataRow[] drImportRows = dtImport.Select("Isnull(F1,'')= '" + dr[0].ToString() + "' AND F2= '" + dr[1].ToString() + "'  AND F3= '" + dr[2] + "' AND F4= '" + dr[3] + "' AND Isnull(F5,'')= '" + dr[4] + "' AND Isnull(F6,'')= '" + dr[5] + "' AND Isnull(F7,'')= '" + dr[6] + "' AND Isnull(F8,'')= '" + dr[7] + "' AND Isnull(F13,'')= '" + dr[8].ToString() + "'", "F10 Asc");
                    // Clone copies only the schema. The amount columns can be retyped to double
                    // here because a column's DataType cannot change once the table holds rows,
                    // and the numeric type lets Sum and the F10= filter compare numbers.
                    DataTable dtImportSD = dtImport.Clone();
                    dtImportSD.Columns["F10"].DataType = typeof(double);
                    dtImportSD.Columns["F11"].DataType = typeof(double);
                    dtImportSD.Columns["F12"].DataType = typeof(double);
                    foreach (DataRow dr1 in drImportRows)
                    {
                        dtImportSD.ImportRow(dr1);
                    }
                    foreach (DataRow dr1 in drImportRows)
                    {
                        // The first row of each rate (a blank rate counts as a rate of its own)
                        // starts a new stored line. Several spreadsheet rows with the same rate
                        // collapse into one insert.
                        if (Array.FindIndex(drImportRows, r => r[9].ToString() == dr1[9].ToString()) == Array.IndexOf(drImportRows, dr1))
                        {
                            // A note number already present in dt skips the insert. When AppendON
                            // is false, dt holds only the rows kept with upload flag 'U'.
                            if (dt.Select("NoteNum= '" + dr1[1].ToString() + "'").Length == 0)
                            {
                                cnt = cnt + 1;
                            dblRate = dr1[9].ToString();
                            totalVal = 0; dblTaxableVal = 0;
                            // These sums cover only the current group's rows that share this rate.
                            // For example, rate 5 rows with F11 of 100 and 200 give a taxable
                            // value of 300. A group with no matching values yields DBNull and
                            // leaves the value at 0.
                            if (!Convert.IsDBNull(dtImportSD.Compute("Sum(F11)", dr1[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr1[9].ToString())))
                                dblTaxableVal = (double)dtImportSD.Compute("Sum(F11)", dr1[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr1[9].ToString());
                            if (!Convert.IsDBNull(dtImportSD.Compute("Sum(F12)", dr1[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr1[9].ToString())))
                                totalVal = (double)dtImportSD.Compute("Sum(F12)", dr1[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr1[9].ToString());
                            cmdGSTDB = new MySqlCommand("Insert Into formgstr1cdnur (Gstr1Id,Type,NoteType,NoteNum,NoteDate,TotalNoteValue,Rate,IGSTAmt,InvCessAmt,PreGSTRegime,LineNo,TaxableValue,OrginalInvoiceNum,OrginalInvoiceDate,DifferentialPercent) values (@Gstr1Id,@Type,@NoteType,@NoteNum,@NoteDate,@TotalNoteValue,@Rate,@IGSTAmt,@InvCessAmt,@PreGSTRegime,@LineNo,@TaxableValue,@OrginalInvoiceNum,@OrginalInvoiceDate,@DifferentialPercent)", cnGST);
                            cmdGSTDB.Parameters.AddWithValue("@Gstr1Id", result);
                            if (dr1[9].ToString() != "")
                            {
                                dblRate = dr1[9].ToString();
                            }
                            else
                            {
                                dblRate = "0";
                            }
                            cmdGSTDB.Parameters.AddWithValue("@Type", dr1[0]);
                            cmdGSTDB.Parameters.AddWithValue("@OrginalInvoiceNum", dr1[4]);

                            // A date cell may arrive as text, containing / or -, or as an OLE
                            // Automation serial number. Text is parsed and the serial number is
                            // converted with FromOADate. This branch tests dr1[5] for
                            // emptiness.
                            if (dr1[5].ToString().Contains("/") || dr1[5].ToString().Contains("-"))
                                cmdGSTDB.Parameters.AddWithValue("@OrginalInvoiceDate", Convert.ToDateTime(dr1[5]));
                            else if (string.IsNullOrEmpty(dr1[5].ToString()))
                                cmdGSTDB.Parameters.AddWithValue("@OrginalInvoiceDate", dr1[5]);
                            else
                                cmdGSTDB.Parameters.AddWithValue("@OrginalInvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr1[5].ToString())));
                            cmdGSTDB.Parameters.AddWithValue("@NoteNum", dr1[1]);
                            if (dr1[2].ToString().Contains("/") || dr1[2].ToString().Contains("-"))
                                cmdGSTDB.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(dr1[2]));
                            else if (string.IsNullOrEmpty(dr1[2].ToString()))
                                cmdGSTDB.Parameters.AddWithValue("@NoteDate", dr1[2]);
                            else
                                cmdGSTDB.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(dr1[2].ToString())));
                            cmdGSTDB.Parameters.AddWithValue("@NoteType", dr1[3]);
                            cmdGSTDB.Parameters.AddWithValue("@PreGSTRegime", dr1[12]);
                            // A blank, single-space or "0" cell in F9 is treated as 1, so the tax
                            // is not scaled. Any other value must parse as a number, or the whole
                            // import fails and rolls back.
                            double dblApplicablePct = (dr1[8].ToString() == "" || dr1[8].ToString() == " " || dr1[8].ToString() == "0") ? 1 : Convert.ToDouble(dr1[8]);
                            // Integrated tax is rate times taxable value divided by 100, times the
                            // applicable % (blank = 1). For example, rate 18 on 1500 gives 270.
                            cmdGSTDB.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * Convert.ToDouble(dblTaxableVal))/100 * dblApplicablePct);
                            // A blank F8 becomes 0. Any other text is converted as a number.
                            cmdGSTDB.Parameters.AddWithValue("@TotalNoteValue", Convert.ToDouble(string.IsNullOrEmpty(dr1[7].ToString()) ? 0 : dr1[7]));
                            cmdGSTDB.Parameters.AddWithValue("@LineNo", Convert.ToInt32(cnt));
                            cmdGSTDB.Parameters.AddWithValue("@Rate", dblRate);
                            cmdGSTDB.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            cmdGSTDB.Parameters.AddWithValue("@InvCessAmt", totalVal);
                            // The same blank, space or "0" test as for the applicable percentage.
                            // In those cases the column gets a null value and no number is stored.
                            if (dr1[8].ToString() == "" || dr1[8].ToString() == " " || dr1[8].ToString() == "0")
                                cmdGSTDB.Parameters.AddWithValue("@DifferentialPercent", null);
                            else
                                cmdGSTDB.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(dr1[8].ToString()) ? 0 : dr1[8]));
                            cmdGSTDB.ExecuteNonQuery();
                            }
                        }
                    }
                }
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Errors from the rollback itself are swallowed so that the original exception is
                // the one logged.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // Callers can read strError to learn which sections failed. Each failure appends
                // the CDNUR tag and a comma.
                strError += "CDNUR,";
                return false;
            }
        }
        /// <summary>
        /// Chooses the amendment importer by where the heading text sits. The heading in F11
        /// selects ImpGSTR1AcdnuraWithDP, the heading in F9 selects the invoice-delinking layout,
        /// and anything else falls back to the old layout.
        /// </summary>
        public bool ImpGSTR1Acdnura()
        {
            // Only blank F1 rows are filtered out here, so heading rows stay in the table and the
            // heading text can be found by the Select calls below.
            da = new OleDbDataAdapter("select * from [cdnura$] Where [F1] IS NOT NULL", con);
            da.TableMappings.Add("cdnura$", "TestTable");
            dbset = new DataSet();
            da.Fill(dbset);
            DataTable dtImport = dbset.Tables[0];
            // Matches the heading text exactly. Any change to the wording in the sheet sends the
            // import to a different branch.
            DataRow[] Drows = dtImport.Select("F11 = 'Applicable % of Tax Rate'");
            if (Drows.Length != 0)
            {
                ImpGSTR1AcdnuraWithDP();
            }
            else
            {
                Drows = dtImport.Select("F9 = 'Applicable % of Tax Rate'");
                if (Drows.Length != 0)
                {
                    ImpGSTR1AcdnuraWithInvoiceDelinking();
                }
                else
                {
                    ImpGSTR1AcdnuraOld();
                }
            }
                // The result of the chosen importer is not passed on. Failure shows only through
                // strError and the log. An exception while reading the sheet above propagates,
                // because this method has no try block.
                return true;
        }
        /// <summary>
        /// Imports the amendment layout with columns F1 (type), F2 and F3 (original note number and
        /// date), F4 and F5 (revised note number and date), F6 (note type), F7 (place of supply),
        /// F8 (note value), F9 (applicable %), F10 (rate), F11 (taxable value) and F12 (cess). It
        /// follows the same find-header, delete, group and insert flow as the cdnur importer.
        /// </summary>
        public bool ImpGSTR1AcdnuraWithInvoiceDelinking()
        {
            MySqlTransaction tx = null;
            try
            {
                // The F5 text test removes the heading row. Ordering by F4 orders rows by revised
                // note number.
                da = new OleDbDataAdapter("select * from [cdnura$] Where [F1] IS NOT NULL AND ([F5] IS NOT NULL AND [F5] <> 'Revised Note Date') order by [F4]", con);
                da.TableMappings.Add("cdnura$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dtImport = dbset.Tables[0];
                // As in the cdnur import, the rate sort sets the order in which distinct groups
                // are visited.
                dtImport.DefaultView.Sort = "F10 Asc";

                // Verify that connection is open if not open the connection
                if (cnGST.State == System.Data.ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmdGSTDB = new MySqlCommand();
                Object result;
                string prevNoteType = "";
                int cnt = 0;
                cmdGSTDB = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmdGSTDB.Parameters.AddWithValue("@ClientId", TPClientID);
                cmdGSTDB.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                result = cmdGSTDB.ExecuteScalar();
                if (result == null)
                {
                    cmdGSTDB = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    cmdGSTDB.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmdGSTDB.Parameters.AddWithValue("@GSTIN", gstin);
                    cmdGSTDB.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmdGSTDB.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmdGSTDB.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmdGSTDB.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmdGSTDB.Parameters.AddWithValue("@AppVersion", "");
                    cmdGSTDB.Parameters.AddWithValue("@HashCode", "");
                    cmdGSTDB.Parameters.AddWithValue("@AppMode", "");
                    cmdGSTDB.Parameters.AddWithValue("@FormName", "GSTR1A");
                    result = cmdGSTDB.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    cmdGSTDB = new MySqlCommand("Delete from formgstr1cdnura where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdGSTDB.Parameters.AddWithValue("@Gstr1Id", result);
                    cmdGSTDB.ExecuteNonQuery();
                }
                string sql_am = "Select * from formgstr1cdnura  where Gstr1Id=@Gstr1Id";
                cmdGSTDB = new MySqlCommand(sql_am, cnGST);

                MySqlDataAdapter sda = new MySqlDataAdapter(sql_am, cnGST);
                sda.SelectCommand.Parameters.AddWithValue("@Gstr1Id", result);
                DataTable dt = new DataTable("formgstr1cdnura");
                sda.Fill(dt);

                // The key is F1 to F8, which includes the place of supply, so notes that differ
                // only in place of supply form separate groups.
                DataTable idView = dtImport.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F8");
                double totalVal = 0;
                foreach (DataRow dr in idView.Rows) {
                    dblRate = ""; totalVal = 0; dblTaxableVal = 0;
                    // Here the reset is keyed on F4, the revised note number, which is the value
                    // stored as NoteNum.
                    if (prevNoteType.ToString().Trim() != dr[3].ToString().Trim()) {
                        cnt = 0;
                    }
                    prevNoteType = dr[3].ToString().Trim();
                    // Every key column except F5 is wrapped in Isnull, so a blank F5 would never
                    // match. Such rows are already excluded by the sheet query. Cell values are
                    // spliced into the filter text, so a quote inside a cell breaks the expression
                    // and fails the import.
                    DataRow[] drImportRows = dtImport.Select("Isnull(F1,'')= '" + dr[0].ToString() + "' AND Isnull(F2,'')= '" + dr[1].ToString() + "'  AND Isnull(F3,'')= '" + dr[2] + "' AND Isnull(F4,'')= '" + dr[3] + "' AND F5 = '" + dr[4] + "' AND Isnull(F6,'')= '" + dr[5] + "' AND Isnull(F7,'')= '" + dr[6] + "' AND Isnull(F8,'')= '" + dr[7] + "'", "F10 Asc");
                    DataTable dtImportSD = dtImport.Clone();
                    dtImportSD.Columns["F10"].DataType = typeof(double);
                    dtImportSD.Columns["F11"].DataType = typeof(double);
                    dtImportSD.Columns["F12"].DataType = typeof(double);
                    foreach (DataRow dr1 in drImportRows) {
                        dtImportSD.ImportRow(dr1);
                    }
                    foreach (DataRow dr1 in drImportRows) {
                        // The row is processed only when it is the first in the group with its
                        // rate string, so later rows with the same rate add to the sums but cause
                        // no extra insert.
                        if (Array.FindIndex(drImportRows, r => r[9].ToString() == dr1[9].ToString()) == Array.IndexOf(drImportRows, dr1))
                        {
                            // The duplicate check uses the revised note number (F4) against
                            // NoteNum in the rows loaded before this run.
                            if (dt.Select("NoteNum= '" + dr1[3].ToString() + "'").Length == 0)
                            {
                                cnt = cnt + 1;
                                dblRate = dr1[9].ToString();
                                totalVal = 0; dblTaxableVal = 0;
                                // The sums are taken from the double-typed copy. For example, rate
                                // 12 rows with F11 of 40 and 60 give a taxable value of 100, and
                                // their F12 values add into InvCessAmt.
                                if (!Convert.IsDBNull(dtImportSD.Compute("Sum(F11)", dr1[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr1[9].ToString())))
                                    dblTaxableVal = (double)dtImportSD.Compute("Sum(F11)", dr1[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr1[9].ToString());
                                if (!Convert.IsDBNull(dtImportSD.Compute("Sum(F12)", dr1[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr1[9].ToString())))
                                    totalVal = (double)dtImportSD.Compute("Sum(F12)", dr1[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr1[9].ToString());
                                cmdGSTDB = new MySqlCommand("Insert Into formgstr1cdnura (Gstr1Id,Type,NoteType,OriginalNoteNum,OriginalNoteDate,NoteNum,NoteDate,TotalNoteValue,Rate,IGSTAmt,InvCessAmt,PlaceOfSupply,LineNo,TaxableValue,DifferentialPercent) values (@Gstr1Id,@Type,@NoteType,@OriginalNoteNum,@OriginalNoteDate,@NoteNum,@NoteDate,@TotalNoteValue,@Rate,@IGSTAmt,@InvCessAmt,@PlaceOfSupply,@LineNo,@TaxableValue,@DifferentialPercent)", cnGST);
                                cmdGSTDB.Parameters.AddWithValue("@Gstr1Id", result);
                                if (dr1[9].ToString() != "") {
                                    dblRate = dr1[9].ToString();
                                }
                                else {
                                    dblRate = "0";
                                }
                                cmdGSTDB.Parameters.AddWithValue("@Type", dr1[0]);
                                cmdGSTDB.Parameters.AddWithValue("@OriginalNoteNum", dr1[1]);
                                if (dr1[2].ToString().Contains("/") || dr1[2].ToString().Contains("-"))
                                    cmdGSTDB.Parameters.AddWithValue("@OriginalNoteDate", Convert.ToDateTime(dr1[2]));
                                else if (string.IsNullOrEmpty(dr1[2].ToString()))
                                    cmdGSTDB.Parameters.AddWithValue("@OriginalNoteDate", dr1[2]);
                                else
                                    cmdGSTDB.Parameters.AddWithValue("@OriginalNoteDate", DateTime.FromOADate(Convert.ToDouble(dr1[2].ToString())));
                                cmdGSTDB.Parameters.AddWithValue("@NoteNum", dr1[3]);
                                if (dr1[4].ToString().Contains("/") || dr1[4].ToString().Contains("-"))
                                    cmdGSTDB.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(dr1[4]));
                                else if (string.IsNullOrEmpty(dr1[4].ToString()))
                                    cmdGSTDB.Parameters.AddWithValue("@NoteDate", dr1[4]);
                                else
                                    cmdGSTDB.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(dr1[4].ToString())));
                                cmdGSTDB.Parameters.AddWithValue("@NoteType", dr1[5]);
                                // A cell reading exactly 28 is stored as 37. Other non-blank
                                // values are trimmed, padded with leading zeros to two characters
                                // and cut to the first two. For example, 9 becomes 09 and 123
                                // becomes 12. A blank cell stores an empty string.
                                if (dr1[6].ToString() == "28")
                                {
                                    cmdGSTDB.Parameters.AddWithValue("@PlaceOfSupply", "37");
                                }
                                else if (dr1[6].ToString() != "" && dr1[6].ToString() != null)
                                {
                                    cmdGSTDB.Parameters.AddWithValue("@PlaceOfSupply", dr1[6].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                }
                                else
                                {
                                    cmdGSTDB.Parameters.AddWithValue("@PlaceOfSupply", "");
                                }
                                // Same rule as the cdnur import: a blank, space or "0" means 1.
                                // For example, rate 18, taxable 1000 and F9 of 0.65 give 18 × 1000
                                // / 100 × 0.65 = 117.
                                double dblApplicablePct = (dr1[8].ToString() == "" || dr1[8].ToString() == " " || dr1[8].ToString() == "0") ? 1 : Convert.ToDouble(dr1[8]);
                                cmdGSTDB.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * Convert.ToDouble(dblTaxableVal))/100 * dblApplicablePct);
                                cmdGSTDB.Parameters.AddWithValue("@TotalNoteValue", Convert.ToDouble(string.IsNullOrEmpty(dr1[7].ToString()) ? 0 : dr1[7]));
                                cmdGSTDB.Parameters.AddWithValue("@LineNo", Convert.ToInt32(cnt));
                                cmdGSTDB.Parameters.AddWithValue("@Rate", dblRate);
                                cmdGSTDB.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                cmdGSTDB.Parameters.AddWithValue("@InvCessAmt", totalVal);
                                if (dr1[8].ToString() == "" || dr1[8].ToString() == " " || dr1[8].ToString() == "0")
                                    cmdGSTDB.Parameters.AddWithValue("@DifferentialPercent", null);
                                else
                                    cmdGSTDB.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(dr1[8].ToString()) ? 0 : dr1[8]));
                                cmdGSTDB.ExecuteNonQuery();
                            }
                        }
                    }
                }
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Failure rolls back both the inserts and the delete, and records the CDNURA tag
                // in strError.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError += "CDNURA,";
                return false;
            }
        }
        /// <summary>
        /// Imports the older amendment layout without an applicable-percentage column. The rate is
        /// in F12, taxable value in F13, cess in F14, pre-GST flag in F15, reason code in F9 and
        /// note value in F11. The tax is computed without any scaling.
        /// </summary>
        public bool ImpGSTR1AcdnuraOld()
        {
            MySqlTransaction tx = null;
            try
            {
                // The F7 text test removes the heading row. Ordering by F6 orders rows by revised
                // note number, which sits in F6 in this layout.
                da = new OleDbDataAdapter("select * from [cdnura$] Where [F1] IS NOT NULL AND ([F7] IS NOT NULL AND [F7] <> 'Revised Note/Refund Voucher date') order by [F6]", con);
                da.TableMappings.Add("cdnura$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dtImport = dbset.Tables[0];
                // The rate column moved to F12 in this layout, so the view is sorted on it.
                dtImport.DefaultView.Sort = "F12 Asc";

                // Verify that connection is open if not open the connection
                if (cnGST.State == System.Data.ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmdGSTDB = new MySqlCommand();
                Object result;
                string prevNoteType = "";
                int cnt = 0;
                cmdGSTDB = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmdGSTDB.Parameters.AddWithValue("@ClientId", TPClientID);
                cmdGSTDB.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                result = cmdGSTDB.ExecuteScalar();
                if (result == null)
                {
                    cmdGSTDB = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    cmdGSTDB.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmdGSTDB.Parameters.AddWithValue("@GSTIN", gstin);
                    cmdGSTDB.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmdGSTDB.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmdGSTDB.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmdGSTDB.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmdGSTDB.Parameters.AddWithValue("@AppVersion", "");
                    cmdGSTDB.Parameters.AddWithValue("@HashCode", "");
                    cmdGSTDB.Parameters.AddWithValue("@AppMode", "");
                    cmdGSTDB.Parameters.AddWithValue("@FormName", "GSTR1A");
                    result = cmdGSTDB.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    cmdGSTDB = new MySqlCommand("Delete from formgstr1cdnura where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdGSTDB.Parameters.AddWithValue("@Gstr1Id", result);
                    cmdGSTDB.ExecuteNonQuery();
                }
                string sql_am = "Select * from formgstr1cdnura  where Gstr1Id=@Gstr1Id";
                cmdGSTDB = new MySqlCommand(sql_am, cnGST);

                MySqlDataAdapter sda = new MySqlDataAdapter(sql_am, cnGST);
                sda.SelectCommand.Parameters.AddWithValue("@Gstr1Id", result);
                DataTable dt = new DataTable("formgstr1cdnura");
                sda.Fill(dt);

                // The grouping key takes every descriptive column, F1 to F11 and F15. Only F12 to
                // F14 (rate, taxable value, cess) vary within a group.
                DataTable idView = dtImport.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F8", "F9", "F10", "F11", "F15");
                double totalVal = 0;
                foreach (DataRow dr in idView.Rows)
                {
                    dblRate = ""; totalVal = 0; dblTaxableVal = 0;
                    // LineNo numbering restarts when the F6 revised note number differs from the
                    // previous group's.
                    if (prevNoteType.ToString().Trim() != dr[5].ToString().Trim())
                    {
                        cnt = 0;
                    }
                    prevNoteType = dr[5].ToString().Trim();
                    // F2 to F7 are compared without Isnull, so a group with a blank cell in any of
                    // them matches no rows and produces no insert.
                    DataRow[] drImportRows = dtImport.Select("Isnull(F1,'')= '" + dr[0].ToString() + "' AND F2= '" + dr[1].ToString() + "'  AND F3= '" + dr[2] + "' AND F4= '" + dr[3] + "' AND F5= '" + dr[4] + "' AND F6= '" + dr[5] + "' AND F7= '" + dr[6] + "' AND Isnull(F8,'')= '" + dr[7] + "' AND Isnull(F9,'')= '" + dr[8] + "' AND Isnull(F10,'')= '" + dr[9].ToString() + "'AND Isnull(F11,'')= '" + dr[10] + "' AND Isnull(F15,'')= '" + dr[11] + "'", "F12 Asc");
                    DataTable dtImportSD = dtImport.Clone();
                    // The three retyped columns are the rate and the two summed amounts of this
                    // layout, shifted two places to the right compared with the other layouts.
                    dtImportSD.Columns["F12"].DataType = typeof(double);
                    dtImportSD.Columns["F13"].DataType = typeof(double);
                    dtImportSD.Columns["F14"].DataType = typeof(double);
                    foreach (DataRow dr1 in drImportRows)
                    {
                        dtImportSD.ImportRow(dr1);
                    }
                    foreach (DataRow dr1 in drImportRows)
                    {
                        // The first row of each distinct F12 rate string starts a stored line.
                        // Later rows with the same rate only add to the sums.
                        if (Array.FindIndex(drImportRows, r => r[11].ToString() == dr1[11].ToString()) == Array.IndexOf(drImportRows, dr1))
                        {
                            // The duplicate check compares F6 with NoteNum in the table rows
                            // loaded before the import began.
                            if (dt.Select("NoteNum= '" + dr1[5].ToString() + "'").Length == 0)
                            {
                                cnt = cnt + 1;
                                dblRate = dr1[11].ToString();
                                totalVal = 0; dblTaxableVal = 0;
                                // A blank rate sums the rows whose F12 is null. For example, two
                                // rate 5 rows with F13 of 250 and 750 give a taxable value of
                                // 1000.
                                if (!Convert.IsDBNull(dtImportSD.Compute("Sum(F13)", dr1[11].ToString() == "" ? "F12 IS NULL" : "F12=" + dr1[11].ToString())))
                                    dblTaxableVal = (double)dtImportSD.Compute("Sum(F13)", dr1[11].ToString() == "" ? "F12 IS NULL" : "F12=" + dr1[11].ToString());
                                if (!Convert.IsDBNull(dtImportSD.Compute("Sum(F14)", dr1[11].ToString() == "" ? "F12 IS NULL" : "F12=" + dr1[11].ToString())))
                                    totalVal = (double)dtImportSD.Compute("Sum(F14)", dr1[11].ToString() == "" ? "F12 IS NULL" : "F12=" + dr1[11].ToString());
                                cmdGSTDB = new MySqlCommand("Insert Into formgstr1cdnura (Gstr1Id,Type,NoteType,OriginalNoteNum,OriginalNoteDate,NoteNum,NoteDate,Reasoncode,TotalNoteValue,Rate,IGSTAmt,InvCessAmt,PreGSTRegime,LineNo,TaxableValue,OrginalInvoiceNum,OrginalInvoiceDate) values (@Gstr1Id,@Type,@NoteType,@OriginalNoteNum,@OriginalNoteDate,@NoteNum,@NoteDate,@ReasonCode,@TotalNoteValue,@Rate,@IGSTAmt,@InvCessAmt,@PreGSTRegime,@LineNo,@TaxableValue,@OrginalInvoiceNum,@OrginalInvoiceDate)", cnGST);
                                cmdGSTDB.Parameters.AddWithValue("@Gstr1Id", result);
                                if (dr1[11].ToString() != "")
                                {
                                    dblRate = dr1[11].ToString();
                                }
                                else
                                {
                                    dblRate = "0";
                                }
                                cmdGSTDB.Parameters.AddWithValue("@Type", dr1[0]);
                                cmdGSTDB.Parameters.AddWithValue("@OriginalNoteNum", dr1[1]);
                                if (dr1[2].ToString().Contains("/") || dr1[2].ToString().Contains("-"))
                                    cmdGSTDB.Parameters.AddWithValue("@OriginalNoteDate", Convert.ToDateTime(dr1[2]));
                                else if (string.IsNullOrEmpty(dr1[2].ToString()))
                                    cmdGSTDB.Parameters.AddWithValue("@OriginalNoteDate", dr1[2]);
                                else
                                    cmdGSTDB.Parameters.AddWithValue("@OriginalNoteDate", DateTime.FromOADate(Convert.ToDouble(dr1[2].ToString())));
                                cmdGSTDB.Parameters.AddWithValue("@OrginalInvoiceNum", dr1[3]);
                                if (dr1[4].ToString().Contains("/") || dr1[4].ToString().Contains("-"))
                                    cmdGSTDB.Parameters.AddWithValue("@OrginalInvoiceDate", Convert.ToDateTime(dr1[4]));
                                else if (string.IsNullOrEmpty(dr1[4].ToString()))
                                    cmdGSTDB.Parameters.AddWithValue("@OrginalInvoiceDate", dr1[4]);
                                else
                                    cmdGSTDB.Parameters.AddWithValue("@OrginalInvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr1[4].ToString())));
                                cmdGSTDB.Parameters.AddWithValue("@NoteNum", dr1[5]);
                                if (dr1[6].ToString().Contains("/") || dr1[6].ToString().Contains("-"))
                                    cmdGSTDB.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(dr1[6]));
                                else if (string.IsNullOrEmpty(dr1[6].ToString()))
                                    cmdGSTDB.Parameters.AddWithValue("@NoteDate", dr1[6]);
                                else
                                    cmdGSTDB.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(dr1[6].ToString())));
                                cmdGSTDB.Parameters.AddWithValue("@NoteType", dr1[7]);
                                // Stored as text, so a blank reason code becomes an empty string
                                // rather than a null.
                                cmdGSTDB.Parameters.AddWithValue("@ReasonCode", dr1[8].ToString());
                                // F15 is passed as read from the sheet, with no conversion.
                                cmdGSTDB.Parameters.AddWithValue("@PreGSTRegime", dr1[14]);
                                // Plain rate × taxable / 100. For example, rate 5 on 1000 gives
                                // 50.
                                cmdGSTDB.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * Convert.ToDouble(dblTaxableVal))/100);
                                // A blank F11 becomes 0. Any other text must parse as a number, or
                                // the import fails and rolls back.
                                cmdGSTDB.Parameters.AddWithValue("@TotalNoteValue", Convert.ToDouble(string.IsNullOrEmpty(dr1[10].ToString()) ? 0 : dr1[10]));
                                cmdGSTDB.Parameters.AddWithValue("@LineNo", Convert.ToInt32(cnt));
                                cmdGSTDB.Parameters.AddWithValue("@Rate", dblRate);
                                cmdGSTDB.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                cmdGSTDB.Parameters.AddWithValue("@InvCessAmt", totalVal);
                                cmdGSTDB.ExecuteNonQuery();
                            }
                        }
                    }
                }
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Same recovery as the other importers: the rollback error is ignored, the
                // original exception is logged and CDNURA is appended to strError.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError += "CDNURA,";
                return false;
            }
        }
    }
}
