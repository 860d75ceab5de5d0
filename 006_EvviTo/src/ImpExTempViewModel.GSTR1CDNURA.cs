/*
 * Imports amended credit and debit notes from the "cdnura" sheet of an Excel workbook, read
 * through the OleDb connection con, into the MySQL table formgstr1cdnura under the client's saved
 * GSTR1 header for the filing period. Three importers handle three sheet layouts and share one
 * path: read the sheet rows, find or create the FormGstr1 header, open a transaction and delete
 * unflagged rows unless AppendON is set, collapse rows into distinct note groups, sum taxable and
 * cess values per rate, and insert one line per rate. They share class state: da, dbset, con,
 * cnGST, dblRate, dblTaxableVal, TPClientID, gstin, filingPeriod, AppendON, strError and prgBar.
 * The export entry point only inspects a caption in its sheet and hands off to one of three export
 * importers.
 */
namespace EvviTo
{
    using MySql.Data.MySqlClient;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Data.Common;
    using System.Data.OleDb;
    using System.Windows;
    using System.Windows.Controls.Primitives;
    using System.Windows.Forms;
    using Syncfusion.XlsIO;
    using EvviTo.Controls;

    public partial class ImpExTempViewModel : Workspace, INotifyPropertyChanged
    {
        #region GSTR1cdnua
        /// <summary>
        /// Reads the newer layout. The columns used are F1 type, F2 original note number, F3
        /// original note date, F4 note number, F5 note date, F6 note type, F7 place of supply, F8
        /// total note value, F9 applicable or differential percent, F10 rate, F11 taxable value and
        /// F12 cess. It returns true after the commit, or false after any exception.
        /// </summary>
        public bool ImpGSTR1cdnuraWithInvoiceDelinking()
        {
            // Declared outside the try so that the catch can roll back. It stays null until
            // BeginTransaction, so a failure while reading the sheet or the header skips the
            // rollback.
            MySqlTransaction tx = null;
            try
            {
                // This reads the newer sheet layout, in which F5 holds the revised note date. Rows
                // whose F5 equals the column caption are skipped as header rows. The rows are
                // ordered by note number, F4.
                da = new OleDbDataAdapter("select * from [cdnura$] Where [F1] IS NOT NULL AND ([F5] IS NOT NULL AND [F5] <> 'Revised Note Date') order by [F4]", con);
                // The code reads dbset.Tables[0] by index, so it finds the filled table whatever
                // name the mapping gives it.
                da.TableMappings.Add("cdnura$", "TestTable");

                dbset = new DataSet();
                // The sheet columns are addressed by the names F1, F2, …; header rows are removed
                // by the WHERE clause above rather than used as column names.
                da.Fill(dbset);
                DataTable dt = dbset.Tables[0];
                // The view is sorted by rate, and ToTable below takes its rows in this order, so
                // distinct note groups come out in the order of their first row in the rate-sorted
                // view rather than in the SQL order by F4.
                dt.DefaultView.Sort = "F10 Asc";

                // The MySQL connection is opened only when it is closed, and the method leaves it
                // open on return.
                if (cnGST.State == System.Data.ConnectionState.Closed) { cnGST.Open(); }

                MySqlCommand MyCommand2 = new MySqlCommand();

                object gst1ID = null;
                // Despite its name, this holds the note number (F4) of the previous group. It is
                // compared to detect when a new note starts.
                string invDate = "";
                int intLineNo = 0;
                // This looks up the client's saved return for the filing period, excluding GSTR1A
                // forms. If several rows match, ExecuteScalar takes the first, which is the lowest
                // Gstr1Id.
                MyCommand2 = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=" + TPClientID + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                // A null filingPeriod is replaced by an empty string for the lookup. The header
                // insert below passes filingPeriod as it is.
                MyCommand2.Parameters.AddWithValue("@FilingPeriod", filingPeriod ?? "");
                // ExecuteScalar returns null when no header row matches, which sends control into
                // the insert branch.
                gst1ID = MyCommand2.ExecuteScalar();
                // If there is no saved return yet, an empty GSTR1 header is created and its new id
                // is used.
                if (gst1ID == null)
                {
                    // The batch ends with SELECT LAST_INSERT_ID(), so ExecuteScalar returns the
                    // new header's id, and gst1ID then refers to it. The insert runs before
                    // BeginTransaction, so the header remains even if the import later rolls back.
                    MyCommand2 = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    MyCommand2.Parameters.AddWithValue("@ClientId", TPClientID);
                    MyCommand2.Parameters.AddWithValue("@GSTIN", gstin);
                    MyCommand2.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    MyCommand2.Parameters.AddWithValue("@GrossTurnOver", 0);
                    MyCommand2.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    MyCommand2.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    MyCommand2.Parameters.AddWithValue("@AppVersion", "");
                    MyCommand2.Parameters.AddWithValue("@HashCode", "");
                    MyCommand2.Parameters.AddWithValue("@AppMode", "");
                    MyCommand2.Parameters.AddWithValue("@FormName", "GSTR1");
                    gst1ID = MyCommand2.ExecuteScalar();
                }

                // When the import is not in append mode, previously imported rows are removed
                // first. Rows flagged 'U' are always kept.
                tx = cnGST.BeginTransaction();
                // With AppendON set, nothing is deleted. Every existing row then stays in dtcdnur,
                // and any sheet note whose number is already saved is skipped below.
                if (!AppendON)
                {
                    // Rows marked 'U' survive the delete. Because they are then loaded into
                    // dtcdnur, a sheet note with the same note number as a 'U' row is not inserted
                    // again.
                    MyCommand2 = new MySqlCommand("Delete from formgstr1cdnura where Gstr1Id=" + gst1ID + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    MyCommand2.ExecuteNonQuery();
                }

                // This snapshot is taken after the delete. In replace mode it holds only the
                // surviving 'U' rows, and in append mode it holds every saved row for this header.
                string query = "Select * from formgstr1cdnura  where Gstr1Id=" + gst1ID + "";
                MyCommand2 = new MySqlCommand(query, cnGST);
                MySqlDataAdapter data2cnadnur = new MySqlDataAdapter(query, cnGST); ;
                DataTable dtcdnur = new DataTable("formgstr1cdnura");
                data2cnadnur.Fill(dtcdnur);

                // These are the distinct F1–F8 combinations in F10 sort order. Each one becomes
                // one note group, which may produce one insert per rate.
                DataTable dtFormcdnua = dt.DefaultView.ToTable(true, new string[] { "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F8" });

                // Despite its name, this receives the summed cess column (F12), which is written
                // to InvCessAmt.
                Double TotalTaxAmt = 0.00;
                foreach (DataRow dr1 in dtFormcdnua.Rows)
                {
                    // dblRate and dblTaxableVal are class fields rather than locals. They are
                    // reset at the start of each group and again before each inserted line.
                    dblRate = "";
                    TotalTaxAmt = 0.00;
                    dblTaxableVal = 0;
                    // Line numbers restart at 0 whenever the note number (F4) changes between
                    // consecutive distinct groups. Several rate lines within one note are
                    // therefore numbered 1, 2, ….
                    if (invDate.ToString().Trim() != dr1[3].ToString().Trim())
                    {
                        intLineNo = 0;
                    }
                    // Stores this group's note number for the comparison on the next iteration.
                    invDate = dr1[3].ToString().Trim();

                    // The filter matches sheet rows to this distinct group on F1–F8. It is built
                    // by concatenating the cell text. A value that contains a quote character
                    // breaks the filter expression.
                    string s1 = "Isnull(F1,'')= '" + dr1[0].ToString() + "' AND Isnull(F2,'')= '" + dr1[1].ToString() + "'  AND Isnull(F3,'')= '" + dr1[2].ToString() + "' AND Isnull(F4,'')= '" + dr1[3].ToString() + "' AND F5 = '" + dr1[4].ToString() + "' AND Isnull(F6,'')= '" + dr1[5].ToString() + "' AND Isnull(F7,'')= '" + dr1[6].ToString() + "' AND Isnull(F8,'')= '" + dr1[7].ToString() + "'";

                    // Returns the matching rows of the full sheet table sorted by rate, so rows
                    // with the same rate sit next to each other.
                    DataRow[] dataRow = dt.Select(s1, "F10 Asc");

                    // This is a clone of the group's rows with the numeric columns typed as double
                    // so that Compute can sum them. In the source table those columns may hold
                    // text.
                    DataTable dataTable = dt.Clone();
                    // DataColumn.DataType can only be changed while the clone has no rows, which
                    // is why the retyping comes before ImportRow.
                    dataTable.Columns["F10"].DataType = typeof(double);
                    dataTable.Columns["F11"].DataType = typeof(double);
                    dataTable.Columns["F12"].DataType = typeof(double);
                    foreach (DataRow r in dataRow)
                    {
                        dataTable.ImportRow(r);
                    }

                    foreach (DataRow dr in dataRow)
                    {
                        // A new line is written only for the first row of each rate (a blank rate
                        // is a rate of its own) and when the note number is not already saved. The
                        // saved-note check uses dtcdnur, which was loaded once before the loop, so
                        // notes inserted during this run are not in it.
                        if (Array.FindIndex(dataRow, r => r[9].ToString() == dr[9].ToString()) == Array.IndexOf(dataRow, dr) && dtcdnur.Select("NoteNum= '" + dr[3].ToString() + "'").Length == 0)
                        {
                            intLineNo += 1;
                            dblRate = dr[9].ToString();
                            TotalTaxAmt = 0.00;
                            dblTaxableVal = 0;
                            // For rate "12" the filter is "F10=12", a numeric comparison against
                            // the double-typed clone. For a blank rate it is "F10 IS NULL".
                            // Compute returns DBNull when no value is summed, and in that case
                            // dblTaxableVal keeps 0.
                            if (!Convert.IsDBNull(dataTable.Compute("Sum(F11)", dr[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr[9] + "")))
                            {
                                // The sum covers every row of this note group that has the same
                                // rate in F10. For example, two rows at rate 18 with taxable
                                // values 1000 and 500 give 1500. F10 through F12 were retyped to
                                // double in the clone, so Compute returns a double.
                                dblTaxableVal = (Double)dataTable.Compute("Sum(F11)", dr[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr[9] + "");
                            }

                            // Sums cess F12 for the same rate the same way. Two rows at rate 18
                            // with cess 10 and 5 give 15.
                            if (!Convert.IsDBNull(dataTable.Compute("Sum(F12)", dr[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr[9] + "")))
                            {
                                TotalTaxAmt = (Double)dataTable.Compute("Sum(F12)", dr[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr[9] + "");
                            }

                            // One insert per distinct rate within the group. Every value comes
                            // from the first row of that rate, except the summed taxable value and
                            // cess.
                            MyCommand2 = new MySqlCommand("Insert Into formgstr1cdnura (Gstr1Id,Type,NoteType,OriginalNoteNum,OriginalNoteDate,NoteNum,NoteDate,TotalNoteValue,Rate,IGSTAmt,InvCessAmt,PlaceOfSupply,LineNo,TaxableValue,DifferentialPercent) values (@Gstr1Id,@Type,@NoteType,@OriginalNoteNum,@OriginalNoteDate,@NoteNum,@NoteDate,@TotalNoteValue,@Rate,@IGSTAmt,@InvCessAmt,@PlaceOfSupply,@LineNo,@TaxableValue,@DifferentialPercent)", cnGST);

                            MyCommand2.Parameters.AddWithValue("@Gstr1Id", gst1ID);
                            // A blank rate is stored as "0", and it is this string that both the
                            // Rate parameter and the IGST calculation use. A blank-rate line
                            // therefore gets an IGST of 0.
                            if (dr[9].ToString() != "")
                            {
                                dblRate = dr[9].ToString();
                            }
                            else
                            {
                                dblRate = "0";
                            }

                            // Cell values are passed as the objects read from the sheet, so an
                            // empty cell is passed as DBNull.
                            MyCommand2.Parameters.AddWithValue("@Type", dr[0]);
                            MyCommand2.Parameters.AddWithValue("@OriginalNoteNum", dr[1]);

                            // Text containing '/' or '-' is parsed as a date string. An empty cell
                            // passes through unchanged. Anything else is treated as an Excel
                            // serial day number and converted with DateTime.FromOADate. A
                            // non-numeric value in that branch throws, and the whole import then
                            // fails.
                            if (dr[2].ToString().Contains("/") || dr[2].ToString().Contains("-"))
                            {
                                MyCommand2.Parameters.AddWithValue("@OriginalNoteDate", Convert.ToDateTime(dr[2]));
                            }
                            else if (string.IsNullOrEmpty(dr[2].ToString()))
                            {
                                // An empty cell passes its DBNull or empty value through unchanged
                                // instead of a DateTime.
                                MyCommand2.Parameters.AddWithValue("@OriginalNoteDate", dr[2]);
                            }
                            else
                            {
                                MyCommand2.Parameters.AddWithValue("@OriginalNoteDate", DateTime.FromOADate(Convert.ToDouble(dr[2].ToString())));
                            }
                            // The note number is also the key checked against dtcdnur for already
                            // saved notes.
                            MyCommand2.Parameters.AddWithValue("@NoteNum", dr[3]);

                            // Applies the same three-way date rule to the revised note date in F5.
                            if (dr[4].ToString().Contains("/") || dr[4].ToString().Contains("-"))
                            {
                                MyCommand2.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(dr[4]));
                            }
                            else if (string.IsNullOrEmpty(dr[4].ToString()))
                            {
                                MyCommand2.Parameters.AddWithValue("@NoteDate", dr[4]);
                            }
                            else
                            {
                                MyCommand2.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(dr[4].ToString())));
                            }


                            // The note type is passed as the raw F6 cell value.
                            MyCommand2.Parameters.AddWithValue("@NoteType", dr[5]);

                            // A place-of-supply value of exactly "28" is stored as "37". Any other
                            // non-empty value is trimmed, left-padded with zeros to two characters
                            // and cut to its first two. For example, "7" becomes "07", and
                            // "29-Karnataka" becomes "29".
                            if (dr[6].ToString() == "28")
                            {
                                MyCommand2.Parameters.AddWithValue("@PlaceOfSupply", "37");
                            }
                            else if (dr[6].ToString() != "" && dr[6].ToString() != null)
                            {
                                MyCommand2.Parameters.AddWithValue("@PlaceOfSupply", dr[6].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                            }
                            else
                            {
                                MyCommand2.Parameters.AddWithValue("@PlaceOfSupply", "");
                            }

                            // The F9 cell scales the IGST amount. A blank, a single space or "0"
                            // counts as 1. For example, rate 18 on a taxable value of 1500 with
                            // 0.65 gives 18 * 1500 / 100 * 0.65 = 175.5. A non-numeric value here
                            // throws and fails the import.
                            double dblApplicablePct = (dr[8].ToString() == "" || dr[8].ToString() == " " || dr[8].ToString() == "0") ? 1 : Convert.ToDouble(dr[8]);
                            // The IGST amount is derived from the rate, the summed taxable value and
                            // the applicable % (blank = 1), not read from the sheet. For example,
                            // rate 18 on 1500 gives 18 * 1500 / 100 = 270.
                            MyCommand2.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);

                            // The total note value comes from F8 and is taken from the group's
                            // first row at this rate, not summed. An empty cell becomes 0.
                            MyCommand2.Parameters.AddWithValue("@TotalNoteValue", Convert.ToDouble(String.IsNullOrEmpty(dr[7].ToString()) ? 0 : dr[7]));

                            MyCommand2.Parameters.AddWithValue("@LineNo", intLineNo);

                            // The rate is stored as its cell text, for example "18", or as "0"
                            // when blank.
                            MyCommand2.Parameters.AddWithValue("@Rate", dblRate);

                            // This is the per-rate sum computed above, so it can differ from any
                            // single row's F11.
                            MyCommand2.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            // The summed F12 for this rate is stored as the cess amount.
                            MyCommand2.Parameters.AddWithValue("@InvCessAmt", TotalTaxAmt);

                            // A blank, single-space or zero differential percent is stored as NULL
                            // instead of 0.
                            if (dr[8].ToString() == "" || dr[8].ToString() == " " || dr[8].ToString() == "0")
                            {
                                MyCommand2.Parameters.AddWithValue("@DifferentialPercent", null);
                            }
                            else
                            {
                                MyCommand2.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(String.IsNullOrEmpty(dr[8].ToString()) ? 0 : dr[8]));
                            }
                            // Each rate line is written as soon as it is built, so a later failure
                            // leaves earlier lines to the rollback.
                            MyCommand2.ExecuteNonQuery();
                        }
                    }
                }
                // All inserts are committed together. The method returns true even when nothing
                // was inserted, for example when the sheet is empty or every note is already
                // saved.
                tx.Commit();
                return true;
            }

            catch (Exception ex)
            {
                // A failing rollback is swallowed so that the error is still logged and false is
                // still returned.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // Any failure logs the error, appends "CDNURA," to the error list and returns
                // false. The delete and the rows inserted before the failure are rolled back.
                Logger.DBError(ex, prgBar);
                // strError accumulates. Each failed call appends another "CDNURA," to whatever
                // earlier importers added.
                this.strError += "CDNURA,";
                return false;
            }
        }

        /// <summary>
        /// This handles the older layout, where F6 is the note number and F12 the rate. It also
        /// carries the original invoice number/date, a reason code and the pre-GST flag.
        /// </summary>
        public bool ImpGSTR1cdnuraOld()
        {
            // Same transaction handling as the newer importer: tx is null until the delete phase
            // begins.
            MySqlTransaction tx = null;
            try
            {
                // Header rows are skipped by comparing F7 with its caption text. Rows are ordered
                // by note number, F6.
                da = new OleDbDataAdapter("select * from [cdnura$] Where [F1] IS NOT NULL AND ([F7] IS NOT NULL AND [F7] <> 'Revised Note/Refund Voucher date') order by [F6]", con);
                da.TableMappings.Add("cdnura$", "TestTable");

                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dt = dbset.Tables[0];
                // In this layout F12 holds the rate, so the view is sorted by rate.
                dt.DefaultView.Sort = "F12 Asc";

                if (cnGST.State == System.Data.ConnectionState.Closed) { cnGST.Open(); }

                MySqlCommand MyCommand2 = new MySqlCommand();

                object gst1ID = null;
                string invDate = "";
                int intLineNo = 0;
                // The header lookup and creation are the same as in the newer importer and choose
                // the same Gstr1Id.
                MyCommand2 = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=" + TPClientID + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                MyCommand2.Parameters.AddWithValue("@FilingPeriod", filingPeriod ?? "");
                gst1ID = MyCommand2.ExecuteScalar();
                if (gst1ID == null)
                {
                    MyCommand2 = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    MyCommand2.Parameters.AddWithValue("@ClientId", TPClientID);
                    MyCommand2.Parameters.AddWithValue("@GSTIN", gstin);
                    MyCommand2.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    MyCommand2.Parameters.AddWithValue("@GrossTurnOver", 0);
                    MyCommand2.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    MyCommand2.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    MyCommand2.Parameters.AddWithValue("@AppVersion", "");
                    MyCommand2.Parameters.AddWithValue("@HashCode", "");
                    MyCommand2.Parameters.AddWithValue("@AppMode", "");
                    MyCommand2.Parameters.AddWithValue("@FormName", "GSTR1");
                    gst1ID = MyCommand2.ExecuteScalar();
                }

                // The transaction starts only after the header exists. The delete and all inserts
                // follow it.
                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    // Keeps rows flagged 'U' and removes all others for this header, unless
                    // appending.
                    MyCommand2 = new MySqlCommand("Delete from formgstr1cdnura where Gstr1Id=" + gst1ID + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    MyCommand2.ExecuteNonQuery();
                }

                string query = "Select * from formgstr1cdnura  where Gstr1Id=" + gst1ID + "";
                MyCommand2 = new MySqlCommand(query, cnGST);
                MySqlDataAdapter data2cnadnur = new MySqlDataAdapter(query, cnGST); ;
                DataTable dtcdnur = new DataTable("formgstr1cdnura");
                // The snapshot of saved notes, used to skip note numbers that already exist.
                data2cnadnur.Fill(dtcdnur);

                // Grouping uses the text columns plus F15. Rate, taxable and cess columns
                // (F12–F14) are left out so that they can be summed per rate.
                DataTable dtFormcdnua = dt.DefaultView.ToTable(true, new string[] { "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F8", "F9", "F10", "F11", "F15" });

                Double TotalTaxAmt = 0.00;
                // Each distinct group may still hold several rates, and each distinct rate becomes
                // its own line.
                foreach (DataRow dr1 in dtFormcdnua.Rows)
                {
                    dblRate = "";
                    TotalTaxAmt = 0.00;
                    dblTaxableVal = 0;
                    // Line numbering restarts whenever the note number in F6 changes.
                    if (invDate.ToString().Trim() != dr1[5].ToString().Trim())
                    {
                        intLineNo = 0;
                    }
                    invDate = dr1[5].ToString().Trim();

                    // F2 through F7 are compared without Isnull. A group with an empty cell in any
                    // of them therefore selects no sheet rows and produces no insert.
                    string s1 = "Isnull(F1,'')= '" + dr1[0].ToString() + "' AND F2= '" + dr1[1].ToString() + "'  AND F3= '" + dr1[2].ToString() + "' AND F4= '" + dr1[3].ToString() + "' AND F5= '" + dr1[4].ToString() + "' AND F6= '" + dr1[5].ToString() + "' AND F7= '" + dr1[6].ToString() + "' AND Isnull(F8,'')= '" + dr1[7].ToString() + "' AND Isnull(F9,'')= '" + dr1[8].ToString() + "' AND Isnull(F10,'')= '" + dr1[9].ToString() + "'AND Isnull(F11,'')= '" + dr1[10].ToString() + "' AND Isnull(F15,'')= '" + dr1[11].ToString() + "'";

                    // The rows are ordered by rate so that the first row of each rate comes first.
                    DataRow[] dataRow = dt.Select(s1, "F12 Asc");

                    DataTable dataTable = dt.Clone();

                    // Rate, taxable value and cess are retyped to double on the empty clone so
                    // that the sums below are numeric.
                    dataTable.Columns["F12"].DataType = typeof(double);
                    dataTable.Columns["F13"].DataType = typeof(double);
                    dataTable.Columns["F14"].DataType = typeof(double);

                    foreach (DataRow r in dataRow)
                    {
                        dataTable.ImportRow(r);
                    }

                    foreach (DataRow dr in dataRow)
                    {
                        // The same new-line rule applies: the first row of its rate and the note
                        // number not already in the table loaded before the loop.
                        if (Array.FindIndex(dataRow, r => r[11].ToString() == dr[11].ToString()) == Array.IndexOf(dataRow, dr) && dtcdnur.Select("NoteNum= '" + dr[5].ToString() + "'").Length == 0)
                        {
                            // Numbering runs 1, 2, … within one note number and restarts with the
                            // next note.
                            intLineNo += 1;
                            dblRate = dr[11].ToString();
                            TotalTaxAmt = 0.00;
                            dblTaxableVal = 0;
                            // For a rate cell of "5" the filter is "F12=5". A blank rate matches
                            // "F12 IS NULL". Compute returns DBNull when nothing is summed.
                            if (!Convert.IsDBNull(dataTable.Compute("Sum(F13)", dr[11].ToString() == "" ? "F12 IS NULL" : "F12=" + dr[11] + "")))
                            {
                                // This sums taxable value F13 over the group's rows that have the
                                // same rate F12.
                                dblTaxableVal = (Double)dataTable.Compute("Sum(F13)", dr[11].ToString() == "" ? "F12 IS NULL" : "F12=" + dr[11] + "");
                            }

                            // Sums the cess in F14 for this rate. Rows with cess 20 and 30 at the
                            // same rate give 50.
                            if (!Convert.IsDBNull(dataTable.Compute("Sum(F14)", dr[11].ToString() == "" ? "F12 IS NULL" : "F12=" + dr[11] + "")))
                            {
                                TotalTaxAmt = (Double)dataTable.Compute("Sum(F14)", dr[11].ToString() == "" ? "F12 IS NULL" : "F12=" + dr[11] + "");
                            }


                            // This layout stores a reason code, a pre-GST flag and the original
                            // invoice number and date, but no place of supply or differential
                            // percent.
                            MyCommand2 = new MySqlCommand("Insert Into formgstr1cdnura (Gstr1Id,Type,NoteType,OriginalNoteNum,OriginalNoteDate,NoteNum,NoteDate,Reasoncode,TotalNoteValue,Rate,IGSTAmt,InvCessAmt,PreGSTRegime,LineNo,TaxableValue,OrginalInvoiceNum,OrginalInvoiceDate) values (@Gstr1Id,@Type,@NoteType,@OriginalNoteNum,@OriginalNoteDate,@NoteNum,@NoteDate,@ReasonCode,@TotalNoteValue,@Rate,@IGSTAmt,@InvCessAmt,@PreGSTRegime,@LineNo,@TaxableValue,@OrginalInvoiceNum,@OrginalInvoiceDate)", cnGST);

                            MyCommand2.Parameters.AddWithValue("@Gstr1Id", gst1ID);
                            // A blank rate is stored and computed as "0".
                            if (dr[11].ToString() != "")
                            {
                                dblRate = dr[11].ToString();
                            }
                            else
                            {
                                dblRate = "0";
                            }

                            MyCommand2.Parameters.AddWithValue("@Type", dr[0]);
                            MyCommand2.Parameters.AddWithValue("@OriginalNoteNum", dr[1]);

                            // Text with '/' or '-' is parsed as a date, an empty cell passes
                            // through, and anything else is read as an Excel serial date. A
                            // non-numeric value throws.
                            if (dr[2].ToString().Contains("/") || dr[2].ToString().Contains("-"))
                            {
                                MyCommand2.Parameters.AddWithValue("@OriginalNoteDate", Convert.ToDateTime(dr[2]));
                            }
                            else if (string.IsNullOrEmpty(dr[2].ToString()))
                            {
                                MyCommand2.Parameters.AddWithValue("@OriginalNoteDate", dr[2]);
                            }
                            else
                            {
                                MyCommand2.Parameters.AddWithValue("@OriginalNoteDate", DateTime.FromOADate(Convert.ToDouble(dr[2].ToString())));
                            }

                            // F4 holds the original invoice number in this layout.
                            MyCommand2.Parameters.AddWithValue("@OrginalInvoiceNum", dr[3]);

                            // The original invoice date in F5 follows the same three-way date
                            // rule.
                            if (dr[4].ToString().Contains("/") || dr[4].ToString().Contains("-"))
                            {
                                MyCommand2.Parameters.AddWithValue("@OrginalInvoiceDate", Convert.ToDateTime(dr[4]));
                            }
                            else if (string.IsNullOrEmpty(dr[4].ToString()))
                            {
                                MyCommand2.Parameters.AddWithValue("@OrginalInvoiceDate", dr[4]);
                            }
                            else
                            {
                                MyCommand2.Parameters.AddWithValue("@OrginalInvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr[4].ToString())));
                            }


                            // F6 is the note number that is checked against dtcdnur.
                            MyCommand2.Parameters.AddWithValue("@NoteNum", dr[5]);

                            // The note date in F7 follows the same date rule.
                            if (dr[6].ToString().Contains("/") || dr[6].ToString().Contains("-"))
                            {
                                MyCommand2.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(dr[6]));
                            }
                            else if (string.IsNullOrEmpty(dr[6].ToString()))
                            {
                                MyCommand2.Parameters.AddWithValue("@NoteDate", dr[6]);
                            }
                            else
                            {
                                MyCommand2.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(dr[6].ToString())));
                            }


                            // The note type comes from F8 here.
                            MyCommand2.Parameters.AddWithValue("@NoteType", dr[7]);

                            // ToString turns an empty cell (DBNull) into "", so an empty reason
                            // code is stored as an empty string rather than NULL.
                            MyCommand2.Parameters.AddWithValue("@ReasonCode", dr[8].ToString());

                            // The pre-GST regime value is read from the row's column 14. That
                            // column is not part of the grouping key.
                            MyCommand2.Parameters.AddWithValue("@PreGSTRegime", dr[14]);

                            // There is no applicable-percent factor in this layout: rate 12 on a
                            // taxable value of 2000 gives 12 * 2000 / 100 = 240.
                            MyCommand2.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                            // The total note value is read from F11 of the first row at this rate.
                            // An empty cell becomes 0.
                            MyCommand2.Parameters.AddWithValue("@TotalNoteValue", Convert.ToDouble(String.IsNullOrEmpty(dr[10].ToString()) ? 0 : dr[10]));

                            MyCommand2.Parameters.AddWithValue("@LineNo", intLineNo);

                            MyCommand2.Parameters.AddWithValue("@Rate", dblRate);
                            // This is the per-rate sum from F13.
                            MyCommand2.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            MyCommand2.Parameters.AddWithValue("@InvCessAmt", TotalTaxAmt);

                            // The line is inserted, and the loop continues with the next row of
                            // the group.
                            MyCommand2.ExecuteNonQuery();
                        }
                    }
                }
                // Commits the delete and every insert together, and returns true even if no line
                // was written.
                tx.Commit();
                return true;
            }

            catch (Exception ex)
            {
                // A rollback failure is ignored, so that logging and the false result still
                // happen.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // Appends the same "CDNURA," marker as the other two importers, so the caller
                // cannot tell which layout failed.
                this.strError += "CDNURA,";
                return false;
            }
        }

        /// <summary>
        /// This is the older column layout plus a differential percent in F15 (column 10 of the
        /// distinct key). It has no reason code, and total note value comes from F10.
        /// </summary>
        public bool ImpGSTR1cdnuraWithDP()
        {
            // The transaction is null until the delete phase. A failure before that point needs no
            // rollback.
            MySqlTransaction tx = null;
            try
            {
                // Uses the same row filter as ImpGSTR1cdnuraOld: header rows are dropped by the F7
                // caption and rows are ordered by F6.
                da = new OleDbDataAdapter("select * from [cdnura$] Where [F1] IS NOT NULL AND ([F7] IS NOT NULL AND [F7] <> 'Revised Note/Refund Voucher date') order by [F6]", con);
                da.TableMappings.Add("cdnura$", "TestTable");

                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dt = dbset.Tables[0];
                // The rate is in F12, and the view sort keeps rows of one rate together for the
                // distinct pass.
                dt.DefaultView.Sort = "F12 Asc";

                if (cnGST.State == System.Data.ConnectionState.Closed) { cnGST.Open(); }

                MySqlCommand MyCommand2 = new MySqlCommand();

                object gst1ID = null;
                string invDate = "";
                int intLineNo = 0;
                // Finds the client's saved GSTR1 header for the period. A new one is created
                // outside the transaction when none exists.
                MyCommand2 = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=" + TPClientID + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                MyCommand2.Parameters.AddWithValue("@FilingPeriod", filingPeriod ?? "");
                gst1ID = MyCommand2.ExecuteScalar();
                if (gst1ID == null)
                {
                    MyCommand2 = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    MyCommand2.Parameters.AddWithValue("@ClientId", TPClientID);
                    MyCommand2.Parameters.AddWithValue("@GSTIN", gstin);
                    MyCommand2.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    MyCommand2.Parameters.AddWithValue("@GrossTurnOver", 0);
                    MyCommand2.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    MyCommand2.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    MyCommand2.Parameters.AddWithValue("@AppVersion", "");
                    MyCommand2.Parameters.AddWithValue("@HashCode", "");
                    MyCommand2.Parameters.AddWithValue("@AppMode", "");
                    MyCommand2.Parameters.AddWithValue("@FormName", "GSTR1");
                    gst1ID = MyCommand2.ExecuteScalar();
                }

                // Everything from the delete onward is covered by this transaction.
                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    // Replace mode removes every row for the header except those flagged 'U'.
                    MyCommand2 = new MySqlCommand("Delete from formgstr1cdnura where Gstr1Id=" + gst1ID + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    MyCommand2.ExecuteNonQuery();
                }

                string query = "Select * from formgstr1cdnura  where Gstr1Id=" + gst1ID + "";
                MyCommand2 = new MySqlCommand(query, cnGST);
                MySqlDataAdapter data2cnadnur = new MySqlDataAdapter(query, cnGST); ;
                DataTable dtcdnur = new DataTable("formgstr1cdnura");
                // Loaded after the delete, so it lists only the note numbers that must not be
                // inserted again.
                data2cnadnur.Fill(dtcdnur);

                // Unlike ImpGSTR1cdnuraOld, F11 is not part of the grouping key here.
                DataTable dtFormcdnua = dt.DefaultView.ToTable(true, new string[] { "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F8", "F9", "F10", "F15" });

                Double TotalTaxAmt = 0.00;
                // Each distinct combination of the text columns plus F15 forms one group.
                foreach (DataRow dr1 in dtFormcdnua.Rows)
                {
                    dblRate = "";
                    TotalTaxAmt = 0.00;
                    dblTaxableVal = 0;
                    // Line numbers restart when F6, the note number, differs from the previous
                    // group's.
                    if (invDate.ToString().Trim() != dr1[5].ToString().Trim())
                    {
                        intLineNo = 0;
                    }
                    invDate = dr1[5].ToString().Trim();

                    // F2 through F7 must match exactly, without Isnull. A group with one of them
                    // empty selects no rows and inserts nothing.
                    string s1 = "Isnull(F1,'')= '" + dr1[0].ToString() + "' AND F2= '" + dr1[1].ToString() + "'  AND F3= '" + dr1[2].ToString() + "' AND F4= '" + dr1[3].ToString() + "' AND F5= '" + dr1[4].ToString() + "' AND F6= '" + dr1[5].ToString() + "' AND F7= '" + dr1[6].ToString() + "' AND Isnull(F8,'')= '" + dr1[7].ToString() + "' AND Isnull(F9,'')= '" + dr1[8].ToString() + "' AND Isnull(F10,'')= '" + dr1[9].ToString() + "' AND Isnull(F15,'')= '" + dr1[10].ToString() + "'";

                    // The group's sheet rows, sorted by rate.
                    DataRow[] dataRow = dt.Select(s1, "F12 Asc");

                    DataTable dataTable = dt.Clone();

                    // The retyping has to happen before any ImportRow, because DataType cannot
                    // change once the table has data.
                    dataTable.Columns["F12"].DataType = typeof(double);
                    dataTable.Columns["F13"].DataType = typeof(double);
                    dataTable.Columns["F14"].DataType = typeof(double);

                    foreach (DataRow r in dataRow)
                    {
                        dataTable.ImportRow(r);
                    }

                    foreach (DataRow dr in dataRow)
                    {
                        // A line is built only for the first row of each rate, and only when the
                        // note number in F6 is not already saved.
                        if (Array.FindIndex(dataRow, r => r[11].ToString() == dr[11].ToString()) == Array.IndexOf(dataRow, dr) && dtcdnur.Select("NoteNum= '" + dr[5].ToString() + "'").Length == 0)
                        {
                            // Advances the line number only when a line will be inserted.
                            intLineNo += 1;
                            dblRate = dr[11].ToString();
                            TotalTaxAmt = 0.00;
                            dblTaxableVal = 0;
                            // Sums F13 over the rows of this group with the same rate. Rows of
                            // 4000 and 1000 at rate 5 give 5000.
                            if (!Convert.IsDBNull(dataTable.Compute("Sum(F13)", dr[11].ToString() == "" ? "F12 IS NULL" : "F12=" + dr[11] + "")))
                            {
                                dblTaxableVal = (Double)dataTable.Compute("Sum(F13)", dr[11].ToString() == "" ? "F12 IS NULL" : "F12=" + dr[11] + "");
                            }

                            // Sums cess F14 for the same rate. The value stays 0 when Compute
                            // returns DBNull.
                            if (!Convert.IsDBNull(dataTable.Compute("Sum(F14)", dr[11].ToString() == "" ? "F12 IS NULL" : "F12=" + dr[11] + "")))
                            {
                                TotalTaxAmt = (Double)dataTable.Compute("Sum(F14)", dr[11].ToString() == "" ? "F12 IS NULL" : "F12=" + dr[11] + "");
                            }


                            // This layout stores a differential percent and a pre-GST flag but no
                            // reason code.
                            MyCommand2 = new MySqlCommand("Insert Into formgstr1cdnura (Gstr1Id,Type,NoteType,OriginalNoteNum,OriginalNoteDate,NoteNum,NoteDate,TotalNoteValue,Rate,IGSTAmt,InvCessAmt,PreGSTRegime,LineNo,TaxableValue,OrginalInvoiceNum,OrginalInvoiceDate,DifferentialPercent) values (@Gstr1Id,@Type,@NoteType,@OriginalNoteNum,@OriginalNoteDate,@NoteNum,@NoteDate,@TotalNoteValue,@Rate,@IGSTAmt,@InvCessAmt,@PreGSTRegime,@LineNo,@TaxableValue,@OrginalInvoiceNum,@OrginalInvoiceDate,@DifferentialPercent)", cnGST);

                            MyCommand2.Parameters.AddWithValue("@Gstr1Id", gst1ID);
                            // A blank rate becomes "0" for both the stored rate and the IGST
                            // calculation.
                            if (dr[11].ToString() != "")
                            {
                                dblRate = dr[11].ToString();
                            }
                            else
                            {
                                dblRate = "0";
                            }

                            MyCommand2.Parameters.AddWithValue("@Type", dr[0]);
                            MyCommand2.Parameters.AddWithValue("@OriginalNoteNum", dr[1]);

                            // The original note date in F3 is converted by the same three-way
                            // rule.
                            if (dr[2].ToString().Contains("/") || dr[2].ToString().Contains("-"))
                            {
                                MyCommand2.Parameters.AddWithValue("@OriginalNoteDate", Convert.ToDateTime(dr[2]));
                            }
                            else if (string.IsNullOrEmpty(dr[2].ToString()))
                            {
                                MyCommand2.Parameters.AddWithValue("@OriginalNoteDate", dr[2]);
                            }
                            else
                            {
                                MyCommand2.Parameters.AddWithValue("@OriginalNoteDate", DateTime.FromOADate(Convert.ToDouble(dr[2].ToString())));
                            }

                            // F4 is the original invoice number.
                            MyCommand2.Parameters.AddWithValue("@OrginalInvoiceNum", dr[3]);

                            // The original invoice date in F5 follows the same date rule.
                            if (dr[4].ToString().Contains("/") || dr[4].ToString().Contains("-"))
                            {
                                MyCommand2.Parameters.AddWithValue("@OrginalInvoiceDate", Convert.ToDateTime(dr[4]));
                            }
                            else if (string.IsNullOrEmpty(dr[4].ToString()))
                            {
                                MyCommand2.Parameters.AddWithValue("@OrginalInvoiceDate", dr[4]);
                            }
                            else
                            {
                                MyCommand2.Parameters.AddWithValue("@OrginalInvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr[4].ToString())));
                            }


                            // F6 is the note number used for line numbering and the saved-note
                            // check.
                            MyCommand2.Parameters.AddWithValue("@NoteNum", dr[5]);

                            // The note date in F7 follows the same date rule.
                            if (dr[6].ToString().Contains("/") || dr[6].ToString().Contains("-"))
                            {
                                MyCommand2.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(dr[6]));
                            }
                            else if (string.IsNullOrEmpty(dr[6].ToString()))
                            {
                                MyCommand2.Parameters.AddWithValue("@NoteDate", dr[6]);
                            }
                            else
                            {
                                MyCommand2.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(dr[6].ToString())));
                            }


                            // The note type is read from F8.
                            MyCommand2.Parameters.AddWithValue("@NoteType", dr[7]);

                            // The pre-GST flag is the row's column at index 14, passed as the raw
                            // cell value.
                            MyCommand2.Parameters.AddWithValue("@PreGSTRegime", dr[14]);

                            // The factor comes from dr[10], the row's eleventh column, and a
                            // blank, a space or "0" counts as 1. Rate 5 on 10000 with 0.65 gives 5
                            // * 10000 / 100 * 0.65 = 325.
                            double dblApplicablePct = (dr[10].ToString() == "" || dr[10].ToString() == " " || dr[10].ToString() == "0") ? 1 : Convert.ToDouble(dr[10]);
                            MyCommand2.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                            // The total note value comes from the row's tenth column, F10. An
                            // empty cell becomes 0.
                            MyCommand2.Parameters.AddWithValue("@TotalNoteValue", Convert.ToDouble(String.IsNullOrEmpty(dr[9].ToString()) ? 0 : dr[9]));

                            MyCommand2.Parameters.AddWithValue("@LineNo", intLineNo);

                            MyCommand2.Parameters.AddWithValue("@Rate", dblRate);
                            MyCommand2.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            // The summed F14 is stored as the cess amount.
                            MyCommand2.Parameters.AddWithValue("@InvCessAmt", TotalTaxAmt);

                            // A blank, single-space or zero differential percent is stored as
                            // NULL.
                            if (dr[10].ToString() == "" || dr[10].ToString() == " " || dr[10].ToString() == "0")
                            {
                                MyCommand2.Parameters.AddWithValue("@DifferentialPercent", null);
                            }
                            else
                            {
                                MyCommand2.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(String.IsNullOrEmpty(dr[10].ToString()) ? 0 : dr[10]));
                            }
                            // One insert for each distinct rate in the group.
                            MyCommand2.ExecuteNonQuery();
                        }
                    }
                }
                // Commits all lines at once and reports success, even when none were inserted.
                tx.Commit();
                return true;
            }

            catch (Exception ex)
            {
                // Rollback errors are swallowed so that the original exception is the one logged.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                this.strError += "CDNURA,";
                return false;
            }
        }
        #endregion

        #region GSTR1EXP

        /// <summary>
        /// The layout is chosen by the caption found in F8: 'Applicable % of Tax Rate' selects the
        /// differential-percent importer, 'Rate' selects the one without it, and anything else
        /// falls back to the old layout. The sub-importer's result is ignored, and this method
        /// always returns true.
        /// </summary>
        public bool ImpGSTR1exp()
        {
            // Unlike the cdnura importers, this method has no try/catch, so a failure while
            // reading the exp sheet or running Select propagates to the caller.
            da = new OleDbDataAdapter("select * from [exp$] Where [F1] IS NOT NULL", con);
            da.TableMappings.Add("exp$", "TestTable");

            dbset = new DataSet();
            da.Fill(dbset);
            // The filled table is used only to detect the layout caption. No rows are written
            // here.
            DataTable dt = dbset.Tables[0];
            // Only the exact caption text is compared, so a caption with different spacing or case
            // falls through to the next check.
            if (dt.Select("F8 = 'Applicable % of Tax Rate'").Length != 0)
            {
                // Chosen when any row's F8 holds the exact applicable-percent caption.
                this.ImpGSTR1expWithDP();
            }
            else if (dt.Select("F8 = 'Rate'").Length != 0)
            {
                this.ImpGSTR1expWithoutDP();
            }
            else
            {
                this.ImpGSTR1expOld();
            }
            return true;

        }

        #endregion
    }
}
