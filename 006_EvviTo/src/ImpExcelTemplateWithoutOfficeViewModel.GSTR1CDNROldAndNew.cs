/*
 * Imports credit and debit note rows for registered recipients from a spreadsheet DataTable into
 * the formgstr1cdnr table, with one method for the old column layout and one for the new. Both
 * methods follow the same path. They find or create the FormGstr1 header for the client and filing
 * period, then open a transaction and, unless AppendON is set, clear rows that are not flagged
 * 'U'. Next they group the sheet rows by note and insert one line per distinct rate, with the tax
 * split into IGST or CGST plus SGST. They share the class fields cnGST, TPClientID, filingPeriod,
 * gstin, AppendON, dblRate, dblTaxableVal, strError and prgBar, so calls must not overlap. Each
 * returns true on commit, or rolls back, logs, appends "CDNR," to strError and returns false.
 */
using System;
using System.Windows.Threading;
using Syncfusion.XlsIO;
using Syncfusion.Windows;
using System.Windows;
using System.Data;
using System.Net.NetworkInformation;
using System.IO.Compression;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
using MySql.Data.MySqlClient;

namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, INotifyPropertyChanged
    {

        /// <summary>
        /// Imports credit/debit note rows for registered recipients, old template layout (F1
        /// recipient GSTIN, F2 invoice number, F3 invoice date, F4 note number, F5 note date, F6
        /// note type, F8 place of supply, F9 rate, F10 taxable value, F11 cess, F12 pre-GST flag).
        /// Returns false and appends "CDNR," to strError on any exception; rows inserted before the
        /// failure are rolled back, and so is the delete.
        /// </summary>
        public bool ImpGSTR1cdnrOld(DataTable cdnMainTable)
        {
            // Declared outside the try so the catch block can reach it; it stays null if the
            // failure happens before BeginTransaction, and the rollback is then skipped.
            MySqlTransaction tx = null;
            try
            {

                DataTable cdnTable = new DataTable();
                // Drops rows that repeat the header caption in F1 and rows with no F5, ordered by
                // F4. If nothing matches, CopyToDataTable throws, so an empty sheet ends in the
                // catch block and returns false.
                cdnTable = cdnMainTable.Select("(F1 IS NOT NULL AND F1 <> 'GSTIN/UIN of Recipient') AND (F5 IS NOT NULL)", "F4").CopyToDataTable<DataRow>();
                // This view sort sets the order of the distinct groups built below, so groups come
                // out ordered by the rate of their lines, not by note number.
                cdnTable.DefaultView.Sort = "F9 Asc";

                // A State of 0 is ConnectionState.Closed. The connection is opened here and is not
                // closed by this method.
                if (cnGST.State == 0)
                {
                    cnGST.Open();

                }
                MySqlCommand cmdGST = new MySqlCommand();
                object MainID;
                string oldNoteNo = "";
                int lineNo = 1;
                // ExecuteScalar returns the first row, so with the ORDER BY the lowest matching
                // Gstr1Id is used when there are several. GSTR1A headers are excluded.
                cmdGST = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=" + TPClientID + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmdGST.Parameters.AddWithValue("@FilingPeriod", filingPeriod ?? "");

                MainID = cmdGST.ExecuteScalar();


                // No header exists for this client and period, so one is created with zero
                // turnovers and its new id is read back through LAST_INSERT_ID in the same
                // command. This runs before BeginTransaction, so a later rollback does not cover
                // it.
                if (MainID == null)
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
                    cmdGST.Parameters.AddWithValue("@FormName", "GSTR1");
                    MainID = cmdGST.ExecuteScalar();
                }


                tx = cnGST.BeginTransaction();
                // When AppendON is false, every existing note row under the header is deleted
                // except those whose ctlUploadFlag is 'U'. A NULL flag counts as not uploaded,
                // hence the explicit IS NULL test.
                if (AppendON == false)
                {
                    cmdGST = new MySqlCommand("Delete from formgstr1cdnr where Gstr1Id=" + MainID + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdGST.ExecuteNonQuery();
                }

                // The snapshot is read after the delete. Without append it holds only the 'U'
                // rows; with append it holds every existing row. It is not refreshed after
                // inserts, so lines written in this run never block other rate lines of the same
                // note.
                string strSelScript = "Select * from formgstr1cdnr  where Gstr1Id=" + MainID + "" ?? "";
                cmdGST = new MySqlCommand(strSelScript, cnGST);
                MySqlDataAdapter daGST1B2B;
                daGST1B2B = new MySqlDataAdapter(strSelScript, cnGST);
                DataTable dtGST1cdnrdata = new DataTable("formgstr1cdnr");
                daGST1B2B.Fill(dtGST1cdnrdata);

                // Distinct on the note-level columns gives one row per note group; the rate,
                // taxable value and cess columns are left out, so lines that differ only in those
                // fall into one group.
                DataTable cdnMaintbl = cdnTable.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6", "F8", "F12");

                double excessRec = 0;


                foreach (DataRow dr in cdnMaintbl.Rows)
                {
                    // null, not "", so that a first line with a blank rate (sorted first) is
                    // written too.
                    dblRate = null;
                    excessRec = 0;
                    dblTaxableVal = 0;
                    // Numbering restarts whenever the group's note number differs from the
                    // previous group's. Groups follow the rate-sorted view, so one note split
                    // across non-adjacent groups has its numbering restarted. The initial 1 is
                    // always replaced here unless the first note number is blank.
                    if (oldNoteNo.ToString().Trim() != dr[3].ToString().Trim())
                    {
                        lineNo = 0;
                    }
                    oldNoteNo = dr[3].ToString().Trim();
                    DataRow[] dLines;
                    // The filter re-selects all sheet lines of this group. Values are spliced into
                    // quoted literals, so a value containing an apostrophe makes Select throw and
                    // the import fails.
                    string selection = "Isnull(F1,'')= '" + dr[0].ToString() + "' AND F2= '" + dr[1].ToString() + "'  AND F3= '" + dr[2] + "' AND F4= '" + dr[3] + "' AND F5= '" + dr[4] + "'  AND Isnull(F6,'')= '" + dr[5] + "' AND F8= '" + dr[6] + "' AND Isnull(F12,'')= '" + dr[7].ToString() + "'";
                    dLines = cdnTable.Select(selection, "F9 Asc");
                    // The empty clone gets Double columns for rate, taxable value and cess, so
                    // imported rows are converted and Compute sums numbers. A filter such as F9=18
                    // then compares numerically rather than as text.
                    DataTable newTable = cdnTable.Clone();
                    newTable.Columns["F9"].DataType = System.Type.GetType("System.Double");
                    newTable.Columns["F10"].DataType = System.Type.GetType("System.Double");
                    newTable.Columns["F11"].DataType = System.Type.GetType("System.Double");
                    foreach (DataRow temp in dLines)
                    {
                        newTable.ImportRow(temp);
                    }

                    foreach (DataRow dr1 in dLines)
                    {
                        // A line whose rate equals the last handled rate is skipped. Otherwise
                        // a line is written only when the recipient and note number are absent
                        // from the snapshot.
                        if ((dblRate == dr1[8].ToString())) { }
                        else if ((dtGST1cdnrdata.Select("CGSTIN = '" + dr1[0].ToString() + "' AND NoteNum= '" + dr1[3].ToString() + "'")).Length == 0)
                        {
                            // Counts written lines within the current note, so the first written
                            // line of a note gets 1.
                            lineNo += 1;
                            dblRate = dr1[8].ToString();
                            excessRec = 0;
                            dblTaxableVal = 0;
                            if (dr1[8].ToString() != "" && dr1[9].ToString() != null && dr1[9].ToString() != "")
                            {
                                // Taxable value is summed over all lines of the group at the same
                                // rate. For example, two 18% lines of 1000 and 500 give 1500. A
                                // blank rate leaves no sum; the line's own value is used below.
                                dblTaxableVal = (double)newTable.Compute("Sum(F10)", "F9=" + dr1[8].ToString() + "" ?? "");
                            }
                            if (dr1[10].ToString() != null && dr1[10].ToString() != "")
                            {
                                // With a blank rate the line's own cess is taken; otherwise the
                                // cess of all lines at this rate is summed, the same way as the
                                // taxable value above.
                                excessRec = dr1[8].ToString() == "" ? Convert.ToDouble(dr1[10]) : (double)newTable.Compute("Sum(F11)", "F9=" + dr1[8].ToString() + "" ?? "");
                            }
                            cmdGST = new MySqlCommand("Insert Into formgstr1cdnr (Gstr1Id,CGSTIN,NoteType,NoteNum,NoteDate,InvoiceNum,InvoiceDate,InvoiceValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,PreGSTRegime,LineNo,TaxableValue,CDNApplicableTo) values (@Gstr1Id,@CGSTIN,@NoteType,@NoteNum,@NoteDate,@InvoiceNum,@InvoiceDate,@InvoiceValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@PreGSTRegime,@LineNo,@TaxableValue,@CDNApplicableTo)", cnGST);

                            cmdGST.Parameters.AddWithValue("@Gstr1Id", MainID);
                            // The recipient GSTIN is upper-cased and cut to its first 15
                            // characters when longer; shorter values are stored as they are.
                            if (dr1[0].ToString().ToUpper().Trim().Length > 15)
                            {
                                cmdGST.Parameters.AddWithValue("@CGSTIN", dr1[0].ToString().ToUpper().Trim().Substring(0, 15));
                            }
                            else
                            {
                                cmdGST.Parameters.AddWithValue("@CGSTIN", dr1[0].ToString().ToUpper().Trim());
                            }
                            cmdGST.Parameters.AddWithValue("@InvoiceNum", dr1[1].ToString().Trim());

                            // A date with '/' or '-' is parsed as text in the current culture. An
                            // empty cell passes its raw value on. Anything else is read as the
                            // numeric OLE Automation day serial that Excel stores for dates, so a
                            // non-numeric value throws here.
                            if (dr1[2].ToString().Contains("/") || dr1[2].ToString().Contains("-"))
                            {
                                cmdGST.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr1[2]));
                            }
                            else if (string.IsNullOrEmpty(dr1[2].ToString()))
                            {
                                cmdGST.Parameters.AddWithValue("@InvoiceDate", dr1[2]);
                            }
                            else
                            {
                                cmdGST.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr1[2].ToString())));
                            }

                            cmdGST.Parameters.AddWithValue("@NoteNum", dr1[3]);
                            // Note date follows the same three cases as the invoice date above.
                            if (dr1[4].ToString().Contains("/") || dr1[4].ToString().Contains("-"))
                            {
                                cmdGST.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(dr1[4]));
                            }
                            else if (string.IsNullOrEmpty(dr1[4].ToString()))
                            {
                                cmdGST.Parameters.AddWithValue("@NoteDate", dr1[4]);
                            }
                            else
                            {
                                cmdGST.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(dr1[4].ToString())));
                            }
                            cmdGST.Parameters.AddWithValue("@NoteType", dr1[5]);
                            cmdGST.Parameters.AddWithValue("@PreGSTRegime", dr1[11]);
                            // Any non-empty recipient marks the note as applying to B2B; an empty
                            // one stores an empty string.
                            if (string.IsNullOrEmpty(dr1[0].ToString()) == false)
                            {
                                cmdGST.Parameters.AddWithValue("@CDNApplicableTo", "B2B");
                            }
                            else
                            {
                                cmdGST.Parameters.AddWithValue("@CDNApplicableTo", "");
                            }
                            if (dr1[8].ToString() != "")
                            {
                                dblRate = dr1[8].ToString();
                            }
                            else
                            {
                                dblRate = "0";
                            }
                            // A blank rate takes the current line's taxable value, as it has
                            // no per-rate sum.
                            if (dr1[8].ToString() == "")
                                dblTaxableVal = Convert.ToDouble(string.IsNullOrEmpty(dr1[9].ToString()) ? 0 : dr1[9]);
                            // When place of supply is given, its first two characters, left-padded
                            // with '0', are compared with the first two characters of the
                            // taxpayer's gstin. A match means intra-state: rate 18 on 1500 gives
                            // 18/100*1500 = 270, split as CGST 135 and SGST 135. Otherwise IGST is
                            // 270 and the other two are 0.
                            if (dr1[6].ToString() != "")
                            {
                                if (gstin.ToString().Substring(0, 2) == dr1[6].ToString().PadLeft(2, '0').Substring(0, 2).Trim())
                                {
                                    cmdGST.Parameters.AddWithValue("@IGSTAmt", 0);
                                    cmdGST.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                    cmdGST.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                }
                                else
                                {
                                    cmdGST.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                    cmdGST.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmdGST.Parameters.AddWithValue("@SGSTAmt", 0);
                                }
                            }
                            else
                            {
                                // Without a place of supply, the recipient GSTIN's first two
                                // characters decide intra-state or inter-state instead. A
                                // recipient shorter than two characters makes Substring throw,
                                // which rolls back the whole import.
                                if (dr1[0].ToString().Substring(0, 2) == gstin.ToString().Substring(0, 2).Trim())
                                {
                                    cmdGST.Parameters.AddWithValue("@IGSTAmt", 0);
                                    cmdGST.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                    cmdGST.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                }
                                else
                                {
                                    cmdGST.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                    cmdGST.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmdGST.Parameters.AddWithValue("@SGSTAmt", 0);
                                }
                            }
                            // A blank invoice value is stored as 0; otherwise the cell must
                            // convert to a number.
                            cmdGST.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(dr1[7].ToString()) ? 0 : dr1[7]));
                            cmdGST.Parameters.AddWithValue("@LineNo", lineNo);
                            cmdGST.Parameters.AddWithValue("@Rate", dblRate);
                            cmdGST.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            cmdGST.Parameters.AddWithValue("@InvCessAmt", excessRec);



                            cmdGST.ExecuteNonQuery();
                        }
                    }

                }
                // Committed only after every group is processed, so one bad line discards all
                // inserts of the call.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rollback errors are swallowed so the original exception is still logged and the
                // method still returns false.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // The section name is appended with a trailing comma, letting the caller collect
                // several failing sections in one string.
                strError = strError + "CDNR" + ",";
                return false;
            }
        }
        /// <summary>
        /// Imports the new template layout with the same flow as ImpGSTR1cdnrOld. The sheet's
        /// columns shift: F5 holds the note number and F6 must be non-null, and lines are sorted
        /// and summed by F11 (rate), F12 (taxable value) and F13 (cess). Failure handling is the
        /// same: it rolls back, logs, appends "CDNR," to strError and returns false.
        /// </summary>
        public bool ImpGSTR1cdnrNew(DataTable cdnMainTable)
        {
            MySqlTransaction tx = null;
            try
            {

                DataTable cdnTable = new DataTable();
                // Same header-row and blank filter as the old layout, here requiring F6 and
                // ordering by F5; an empty result throws in CopyToDataTable and returns false.
                cdnTable = cdnMainTable.Select("(F1 IS NOT NULL AND F1 <> 'GSTIN/UIN of Recipient') AND (F6 IS NOT NULL)", "F5").CopyToDataTable<DataRow>();
                cdnTable.DefaultView.Sort = "F11 Asc";

                if (cnGST.State == 0)
                {
                    cnGST.Open();

                }
                MySqlCommand cmdGST = new MySqlCommand();
                object MainID;
                string oldNoteNo = "";
                int lineNo = 1;
                cmdGST = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=" + TPClientID + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmdGST.Parameters.AddWithValue("@FilingPeriod", filingPeriod ?? "");

                MainID = cmdGST.ExecuteScalar();


                if (MainID == null)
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
                    cmdGST.Parameters.AddWithValue("@FormName", "GSTR1");
                    MainID = cmdGST.ExecuteScalar();
                }


                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    cmdGST = new MySqlCommand("Delete from formgstr1cdnr where Gstr1Id=" + MainID + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdGST.ExecuteNonQuery();
                }

                string strSelScript = "Select * from formgstr1cdnr  where Gstr1Id=" + MainID + "" ?? "";
                cmdGST = new MySqlCommand(strSelScript, cnGST);
                MySqlDataAdapter daGST1B2B;
                daGST1B2B = new MySqlDataAdapter(strSelScript, cnGST);
                DataTable dtGST1cdnrdata = new DataTable("formgstr1cdnr");
                daGST1B2B.Fill(dtGST1cdnrdata);

                // Nine distinct columns form the group key. Index 3 of this table is F5, which the
                // note-number reset below compares.
                DataTable cdnMaintbl = cdnTable.DefaultView.ToTable(true, "F1", "F3", "F4", "F5", "F6", "F7", "F8", "F10", "F14");

                double excessRec = 0;


                foreach (DataRow dr in cdnMaintbl.Rows)
                {
                    // The rate field is cleared per group but does not drive skipping in this
                    // layout; the FindIndex test below does.
                    dblRate = "";
                    excessRec = 0;
                    dblTaxableVal = 0;
                    if (oldNoteNo.ToString().Trim() != dr[3].ToString().Trim())
                    {
                        lineNo = 0;
                    }
                    oldNoteNo = dr[3].ToString().Trim();
                    DataRow[] dLines;
                    // Re-selects the group's lines from all nine key columns; as in the old
                    // layout, an apostrophe in any value makes Select throw.
                    string selection = "Isnull(F1,'')= '" + dr[0].ToString() + "' AND F3= '" + dr[1].ToString() + "'  AND F4= '" + dr[2] + "' AND F5= '" + dr[3] + "' AND F6= '" + dr[4] + "' AND F7= '" + dr[5] + "' AND Isnull(F8,'')= '" + dr[6] + "' AND F10= '" + dr[7] + "' AND Isnull(F14,'')= '" + dr[8].ToString() + "'";
                    dLines = cdnTable.Select(selection, "F11 Asc");
                    // F11, F12 and F13 become Double in the clone so the sums and rate filters
                    // below work on numbers.
                    DataTable newTable = cdnTable.Clone();
                    newTable.Columns["F11"].DataType = System.Type.GetType("System.Double");
                    newTable.Columns["F12"].DataType = System.Type.GetType("System.Double");
                    newTable.Columns["F13"].DataType = System.Type.GetType("System.Double");
                    foreach (DataRow temp in dLines)
                    {
                        newTable.ImportRow(temp);
                    }

                    foreach (DataRow dr1 in dLines)
                    {
                        // Note number is at index 4 in this layout. The first test skips a line
                        // when an earlier line of the group has the same rate, so repeated lines
                        // at the same rate are skipped.
                        if (Array.FindIndex(dLines, r => r[10].ToString() == dr1[10].ToString()) < Array.IndexOf(dLines, dr1)) { }
                        else if ((dtGST1cdnrdata.Select("CGSTIN = '" + dr1[0].ToString() + "' AND NoteNum= '" + dr1[4].ToString() + "'")).Length == 0)
                        {
                            lineNo += 1;
                            dblRate = dr1[10].ToString();
                            excessRec = 0;
                            dblTaxableVal = 0;
                            // A blank rate filters with F11 IS NULL, because F11= with nothing
                            // after it is not a valid expression. The DBNull guard leaves the
                            // value at 0 when every summed cell is empty. For example, lines at 5,
                            // 18 and 18 with 100, 1000 and 500 give 100 for the 5% line and 1500
                            // for the first 18% line.
                            if (!Convert.IsDBNull(newTable.Compute("Sum(F12)", (dr1[10].ToString() == "" ? "F11 IS NULL" : "F11=" + dr1[10].ToString()))))
                            {
                                dblTaxableVal = (double)newTable.Compute("Sum(F12)", (dr1[10].ToString() == "" ? "F11 IS NULL" : "F11=" + dr1[10].ToString()));
                            }
                            // Cess is summed over the same rate filter with the same DBNull guard,
                            // so an all-blank cess column yields 0.
                            if (!Convert.IsDBNull(newTable.Compute("Sum(F13)", (dr1[10].ToString() == "" ? "F11 IS NULL" : "F11=" + dr1[10].ToString()))))
                            {
                                excessRec = (double)newTable.Compute("Sum(F13)", (dr1[10].ToString() == "" ? "F11 IS NULL" : "F11=" + dr1[10].ToString()));
                            }
                            cmdGST = new MySqlCommand("Insert Into formgstr1cdnr (Gstr1Id,CGSTIN,NoteType,NoteNum,NoteDate,InvoiceNum,InvoiceDate,InvoiceValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,PreGSTRegime,LineNo,TaxableValue,CDNApplicableTo) values (@Gstr1Id,@CGSTIN,@NoteType,@NoteNum,@NoteDate,@InvoiceNum,@InvoiceDate,@InvoiceValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@PreGSTRegime,@LineNo,@TaxableValue,@CDNApplicableTo)", cnGST);

                            cmdGST.Parameters.AddWithValue("@Gstr1Id", MainID);
                            if (dr1[0].ToString().ToUpper().Trim().Length > 15)
                            {
                                cmdGST.Parameters.AddWithValue("@CGSTIN", dr1[0].ToString().ToUpper().Trim().Substring(0, 15));
                            }
                            else
                            {
                                cmdGST.Parameters.AddWithValue("@CGSTIN", dr1[0].ToString().ToUpper().Trim());
                            }
                            // In this layout index 2 holds the invoice number, index 3 the invoice
                            // date, index 4 the note number and index 5 the note date.
                            cmdGST.Parameters.AddWithValue("@InvoiceNum", dr1[2].ToString().Trim());

                            if (dr1[3].ToString().Contains("/") || dr1[3].ToString().Contains("-"))
                            {
                                cmdGST.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr1[3]));
                            }
                            else if (string.IsNullOrEmpty(dr1[3].ToString()))
                            {
                                cmdGST.Parameters.AddWithValue("@InvoiceDate", dr1[3]);
                            }
                            else
                            {
                                cmdGST.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr1[3].ToString())));
                            }

                            cmdGST.Parameters.AddWithValue("@NoteNum", dr1[4]);
                            if (dr1[5].ToString().Contains("/") || dr1[5].ToString().Contains("-"))
                            {
                                cmdGST.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(dr1[5]));
                            }
                            else if (string.IsNullOrEmpty(dr1[5].ToString()))
                            {
                                cmdGST.Parameters.AddWithValue("@NoteDate", dr1[5]);
                            }
                            else
                            {
                                cmdGST.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(dr1[5].ToString())));
                            }
                            cmdGST.Parameters.AddWithValue("@NoteType", dr1[6]);
                            // Index 6 is the note type and index 13 the pre-GST flag, both passed
                            // through unconverted.
                            cmdGST.Parameters.AddWithValue("@PreGSTRegime", dr1[13]);
                            if (string.IsNullOrEmpty(dr1[0].ToString()) == false)
                            {
                                cmdGST.Parameters.AddWithValue("@CDNApplicableTo", "B2B");
                            }
                            else
                            {
                                cmdGST.Parameters.AddWithValue("@CDNApplicableTo", "");
                            }
                            if (dr1[10].ToString() != "")
                            {
                                dblRate = dr1[10].ToString();
                            }
                            else
                            {
                                dblRate = "0";
                            }
                            // Index 8 serves as place of supply here. Its trimmed, zero-padded
                            // first two characters are compared with the taxpayer gstin's state
                            // prefix, with the same split as the old layout: 18% on 1500 gives 135
                            // and 135 intra-state or 270 IGST.
                            if (dr1[8].ToString() != "")
                            {
                                if (gstin.ToString().Substring(0, 2).Trim() == dr1[8].ToString().Trim().PadLeft(2, '0').Substring(0, 2))
                                {

                                    cmdGST.Parameters.AddWithValue("@IGSTAmt", 0);
                                    cmdGST.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                    cmdGST.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                }
                                else
                                {
                                    cmdGST.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                    cmdGST.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmdGST.Parameters.AddWithValue("@SGSTAmt", 0);
                                }
                            }
                            else
                            {
                                // Falls back to the recipient GSTIN's prefix when index 8 is
                                // blank; a recipient under two characters throws and rolls
                                // everything back.
                                if (dr1[0].ToString().Substring(0, 2).Trim() == gstin.ToString().Substring(0, 2).Trim())
                                {
                                    cmdGST.Parameters.AddWithValue("@IGSTAmt", 0);
                                    cmdGST.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                    cmdGST.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                }
                                else
                                {
                                    cmdGST.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                    cmdGST.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmdGST.Parameters.AddWithValue("@SGSTAmt", 0);
                                }
                            }
                            // Invoice value comes from index 9, with a blank cell stored as 0.
                            cmdGST.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(dr1[9].ToString()) ? 0 : dr1[9]));
                            cmdGST.Parameters.AddWithValue("@LineNo", lineNo);
                            cmdGST.Parameters.AddWithValue("@Rate", dblRate);
                            cmdGST.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            cmdGST.Parameters.AddWithValue("@InvCessAmt", excessRec);



                            cmdGST.ExecuteNonQuery();
                        }
                    }

                }
                // Commits all inserts and the delete together; any exception before this point
                // goes to the rollback in the catch block.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = strError + "CDNR" + ",";
                return false;
            }
        }
    }
}
