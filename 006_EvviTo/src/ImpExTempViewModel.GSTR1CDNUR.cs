/*
 * Reads note rows from the "cdnur$" sheet of a workbook through the OleDb connection `con` and
 * writes them into the MySQL table formgstr1cdnur under one FormGstr1 return row, opened on
 * `cnGST`. The three import methods share one path, each for its own sheet layout. They find or
 * create the return row, then start a transaction and, unless `AppendON` is set, clear notes that
 * lack the 'U' upload flag. Next they load the stored notes for the duplicate check, group the
 * sheet rows into notes by their header columns, and insert one line per distinct rate of each
 * note. `TPClientID`, `filingPeriod` and `gstin` must be set before a call. The last method only
 * picks which "cdnura$" importer to run, by finding the header text of the applicable-percentage
 * column.
 */
using System;
using System.Linq;
using System.Data.OleDb;
using MySql.Data.MySqlClient;
using System.Data;
using System.ComponentModel;

namespace EvviTo
{
    public partial class ImpExTempViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// Imports the "cdnur$" sheet in the layout with columns F1..F10, where F8 is the rate.
        /// Returns true when every note is written, and false after logging any exception and
        /// appending "CDNUR," to strError; rows inserted before the failure are rolled back, and so
        /// is the delete.
        /// </summary>
        public bool ImpGSTR1cdnurWithInvoiceDelinking()
        {
            // Stays null until BeginTransaction runs, so a failure while reading the sheet or
            // finding the return row reaches the catch with nothing to roll back.
            MySqlTransaction tx = null;
            try
            {
                // Drops rows with a blank F1 or F3, and the heading row whose F3 holds the column
                // title. The ORDER BY on F2 only sets the fill order, because grouping and line
                // order later come from the rate-sorted view.
                da = new OleDbDataAdapter("select * from [cdnur$] Where [F1] IS NOT NULL AND ([F3] IS NOT NULL AND [F3] <> 'Note Date') order by [F2]", con);
                da.TableMappings.Add("cdnur$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable datatbl = dbset.Tables[0];
                // Sorting the default view by rate fixes the order in which distinct note headers
                // come out of ToTable below.
                datatbl.DefaultView.Sort = "F8 Asc";
                if (cnGST.State == ConnectionState.Closed)
                {
                    // The connection is opened here if needed but is not closed by this method, so
                    // it stays open after the method returns.
                    cnGST.Open();
                }
                MySqlCommand cmd = new MySqlCommand();
                object id;

                string strNot = "";
                var intLine = 0;

                // Takes the lowest Gstr1Id among saved, non-GSTR1A returns for this client and
                // period. ExecuteScalar yields null when no such row exists.
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                id = cmd.ExecuteScalar();
                // With no return row, one is created with zero turnover and empty strings, and id
                // comes from SELECT LAST_INSERT_ID(). This runs before the transaction begins, so
                // a later rollback does not remove it.
                if (id == null)
                {
                    cmd = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@AppVersion", "");
                    cmd.Parameters.AddWithValue("@HashCode", "");
                    cmd.Parameters.AddWithValue("@AppMode", "");
                    cmd.Parameters.AddWithValue("@FormName", "GSTR1");
                    id = cmd.ExecuteScalar();
                }
                // The transaction covers the delete and every note insert, so a failure midway
                // leaves the earlier notes of this return as they were.
                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    // The explicit IS NULL test is needed because in SQL a NULL flag makes "<>
                    // 'U'" unknown rather than true. Without it, rows with no flag would survive
                    // the delete. Rows flagged 'U' are always kept.
                    cmd = new MySqlCommand("Delete from formgstr1cdnur where Gstr1Id=" + id + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.ExecuteNonQuery();
                }

                string strCol = "Select * from formgstr1cdnur  where Gstr1Id=" + id ?? "";
                cmd = new MySqlCommand(strCol, cnGST);
                MySqlDataAdapter MYSQLDA = new MySqlDataAdapter(strCol, cnGST);
                DataTable updata = new DataTable("formgstr1cdnur");
                // Snapshot of the notes left for this return after the delete. In append mode that
                // is every stored note. Otherwise it is only the 'U'-flagged ones. It is not
                // refreshed inside the loop, so notes inserted by this run are not seen by the
                // duplicate check.
                MYSQLDA.Fill(updata);
                // Distinct tuples of F1..F6, the columns that make up a note header. Each tuple is
                // handled as one note, in rate-sorted view order.
                DataTable retTbl = datatbl.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6");

                // Only the cess total is a local. dblRate and dblTaxableVal are class members, so
                // they keep the values of the last line after the method returns.
                var dblInvVal = 0.0;
                foreach (DataRow r in retTbl.Rows)
                {
                    dblRate = "";
                    dblInvVal = 0.0;
                    dblTaxableVal = 0.0;

                    // Line numbers restart only when the note number differs from the previous
                    // header's. If two consecutive headers share a number but differ in another
                    // column, the second continues the numbering of the first.
                    if (strNot.ToString().Trim() != r[1].ToString().Trim())
                    {
                        intLine = 0;
                    }
                    strNot = r[1].ToString().Trim();
                    DataRow[] drr;
                    // Isnull maps a blank cell to an empty string so it can match the empty string
                    // of the header tuple. F3 is compared directly because the query already
                    // excludes a null F3.
                    string strr = "Isnull(F1,'')= '" + r[0].ToString() + "' AND Isnull(F2,'')= '" + r[1].ToString() + "'  AND F3= '" + r[2] + "' AND Isnull(F4,'')= '" + r[3] + "' AND Isnull(F5,'')= '" + r[4] + "' AND Isnull(F6,'')= '" + r[5] + "'";
                    // All detail rows of this note, ordered by rate, so the first row of each rate
                    // is the one that starts its line.
                    drr = datatbl.Select(strr, "F8 Asc");
                    // The clone carries the same columns, but F7..F10 are retyped to double before
                    // any row is imported. This lets Compute sum them as numbers rather than text.
                    DataTable dtCaseProd = datatbl.Clone();
                    dtCaseProd.Columns["F7"].DataType = typeof(double);
                    dtCaseProd.Columns["F8"].DataType = typeof(double);
                    dtCaseProd.Columns["F9"].DataType = typeof(double);
                    dtCaseProd.Columns["F10"].DataType = typeof(double);

                    foreach (DataRow drCaseProd in drr)
                    {
                        dtCaseProd.ImportRow(drCaseProd);
                    }

                    foreach (DataRow dr in drr)
                    {
                        // Only the first row of each rate (a blank rate counts as a rate of its
                        // own) starts a line. Rows sharing a rate are not inserted again, because
                        // their values are already in the per-rate sums.
                        if (Array.FindIndex(drr, r => r[7].ToString() == dr[7].ToString()) == Array.IndexOf(drr, dr))
                        {
                            // The check goes by note number only, so a stored note with the same
                            // number blocks every rate of this note, whatever its type or date.
                            // The continue moves to the next detail row, which is also skipped
                            // since it has the same number.
                            if (((updata.Select("NoteNum= '" + dr[1].ToString() + "'"))).Length > 0)
                            {
                                continue;

                            }
                            else
                            {
                                intLine++;
                                dblRate = dr[7].ToString();
                                dblInvVal = 0.0;
                                dblTaxableVal = 0.0;
                                // The taxable total is summed only when this row's own F9 is
                                // filled. A blank F9 here leaves it at 0, even if later rows of
                                // the same rate carry values.
                                if ((dr[8].ToString() == null) || (dr[8].ToString() == ""))
                                {
                                }
                                else
                                {
                                    // A blank rate selects rows whose F8 is null. Negative values
                                    // are left out of the sum, so taxable values 100, -20 and 50
                                    // at one rate give 150. Sum returns DBNull when no value
                                    // qualifies.
                                    Object sum = dtCaseProd.Compute("Sum(F9)", (dr[7].ToString() == "" ? "F8 IS NULL" : "F8=" + dr[7].ToString()) + " And Isnull(F9,0) >= 0");
                                    if (!DBNull.Value.Equals(sum))
                                    {
                                        dblTaxableVal = (double)sum;
                                    }
                                    else
                                    {
                                        dblTaxableVal = 0.0;
                                    }


                                }
                                if ((dr[9].ToString() == null) || (dr[9].ToString() == ""))
                                {
                                }
                                else
                                {
                                    // Cess is summed the same way over F10, with negatives
                                    // excluded, and only when this row's F10 is filled.
                                    Object sum = dtCaseProd.Compute("Sum(F10)", (dr[7].ToString() == "" ? "F8 IS NULL" : "F8=" + dr[7].ToString()) + " And Isnull(F10,0) >= 0");
                                    if (!DBNull.Value.Equals(sum))
                                    {
                                        dblInvVal = (double)sum;
                                    }
                                    else
                                    {
                                        dblInvVal = 0.0;
                                    }

                                }
                                cmd = new MySqlCommand("Insert Into formgstr1cdnur (Gstr1Id,Type,NoteType,NoteNum,NoteDate,TotalNoteValue,Rate,IGSTAmt,InvCessAmt,PlaceOfSupply,LineNo,TaxableValue,DifferentialPercent) values (@Gstr1Id,@Type,@NoteType,@NoteNum,@NoteDate,@TotalNoteValue,@Rate,@IGSTAmt,@InvCessAmt,@PlaceOfSupply,@LineNo,@TaxableValue,@DifferentialPercent)", cnGST);
                                cmd.Parameters.AddWithValue("@Gstr1Id", id);

                                if (dr[7].ToString() != "")
                                {
                                    dblRate = dr[7].ToString();
                                }
                                else
                                {
                                    dblRate = "0";
                                }
                                cmd.Parameters.AddWithValue("@Type", dr[0]);
                                cmd.Parameters.AddWithValue("@NoteNum", dr[1]);
                                // A date containing "/" or "-" is parsed as text by
                                // Convert.ToDateTime. An empty one is passed through unchanged.
                                // Anything else is treated as a serial day number, so 45000 goes
                                // to DateTime.FromOADate.
                                if (dr[2].ToString().Contains("/") || dr[2].ToString().Contains("-"))
                                {
                                    cmd.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(dr[2]));
                                }
                                else if (string.IsNullOrEmpty(dr[2].ToString()))
                                {
                                    cmd.Parameters.AddWithValue("@NoteDate", dr[2]);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(dr[2].ToString())));
                                }
                                cmd.Parameters.AddWithValue("@NoteType", dr[3]);
                                // The place-of-supply code 28 is written as 37. Every other code
                                // keeps its own value.
                                if (dr[4].ToString() == "28")
                                {
                                    cmd.Parameters.AddWithValue("@PlaceOfSupply", "37");
                                }
                                else if (dr[4].ToString() != "" && dr[4].ToString() != null)
                                {
                                    // The value is trimmed, left-padded with zeros to two
                                    // characters, then cut to its first two, so "9" becomes "09"
                                    // and "271" becomes "27".
                                    cmd.Parameters.AddWithValue("@PlaceOfSupply", dr[4].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@PlaceOfSupply", "");
                                }
                                // A blank, a single space or "0" means no applicable percentage
                                // and gives a factor of 1. Any other value is used as the
                                // multiplier itself. For example, 0.65 turns rate 18 on a taxable
                                // value of 150 into 17.55.
                                double dblApplicablePct = (dr[6].ToString() == "" || dr[6].ToString() == " " || dr[6].ToString() == "0") ? 1 : Convert.ToDouble(dr[6]);
                                // IGST = rate × taxable value / 100 × applicable % (blank = 1). For
                                // example, rate 18 on a taxable value of 150 gives 27.
                                cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                // The note value comes from header column F6 and is not summed, so
                                // every rate line of a note carries the same total.
                                cmd.Parameters.AddWithValue("@TotalNoteValue", Convert.ToDouble(string.IsNullOrEmpty(dr[5].ToString()) ? 0 : dr[5]));
                                cmd.Parameters.AddWithValue("@LineNo", intLine);

                                cmd.Parameters.AddWithValue("@Rate", dblRate);
                                cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                cmd.Parameters.AddWithValue("@InvCessAmt", dblInvVal);
                                // The same three blank markers that set the factor to 1 store null
                                // here instead of a number.
                                if (dr[6].ToString() == "" || dr[6].ToString() == " " || dr[6].ToString() == "0")
                                {
                                    cmd.Parameters.AddWithValue("@DifferentialPercent", null);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(dr[6].ToString()) ? 0 : dr[6]));
                                }
                                // Each insert gets a fresh command and writes one rate line for
                                // the current note.
                                cmd.ExecuteNonQuery();

                            }
                        }
                    }
                }
                // Reached only after every note has been handled; any exception before this point
                // ends in the catch.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rollback is wrapped in its own try because it can throw too, for example on a
                // broken connection. The error is swallowed so that logging and the error flag
                // still happen.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // strError collects a tag for each section that failed, so one string can report
                // several failed imports.
                strError += "CDNUR,";
                return false;
            }
        }

        /// <summary>
        /// Imports the older "cdnur$" layout. F1..F4 are type, note number, note date and note
        /// type. F5 and F6 are the original invoice number and date, F7 is the reason code and F9
        /// is the note value. F10 is the rate, F11 the taxable value, F12 the cess and F13 the
        /// pre-GST-regime flag. It follows the same path as the layout above, but with no place of
        /// supply, no applicable percentage and no differential percentage.
        /// </summary>
        public bool ImpGSTR1cdnurOld()
        {
            MySqlTransaction tx = null;
            try
            {
                // This layout's heading row is recognised by a different F3 title from the first
                // layout.
                da = new OleDbDataAdapter("select * from [cdnur$] Where [F1] IS NOT NULL AND ([F3] IS NOT NULL AND [F3] <> 'Note/Refund Voucher date') order by [F2]", con);
                da.TableMappings.Add("cdnur$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable datatbl = dbset.Tables[0];
                // The rate is in F10 here, so the view and the detail selection below are sorted
                // on it.
                datatbl.DefaultView.Sort = "F10 Asc";
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmd = new MySqlCommand();
                object id;

                string strNot = "";
                var intLine = 0;

                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                id = cmd.ExecuteScalar();
                if (id == null)
                {
                    cmd = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@AppVersion", "");
                    cmd.Parameters.AddWithValue("@HashCode", "");
                    cmd.Parameters.AddWithValue("@AppMode", "");
                    cmd.Parameters.AddWithValue("@FormName", "GSTR1");
                    id = cmd.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    cmd = new MySqlCommand("Delete from formgstr1cdnur where Gstr1Id=" + id + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.ExecuteNonQuery();
                }

                string strCol = "Select * from formgstr1cdnur  where Gstr1Id=" + id ?? "";
                cmd = new MySqlCommand(strCol, cnGST);
                MySqlDataAdapter MYSQLDA = new MySqlDataAdapter(strCol, cnGST);
                DataTable updata = new DataTable("formgstr1cdnur");
                MYSQLDA.Fill(updata);
                // A note header here spans nine columns, including the original invoice, reason
                // code, note value and F13. Two rows differing in any of these form separate
                // notes.
                DataTable retTbl = datatbl.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F9", "F13");

                var dblInvVal = 0.0;
                foreach (DataRow r in retTbl.Rows)
                {
                    dblRate = "";
                    dblInvVal = 0.0;
                    dblTaxableVal = 0.0;

                    if (strNot.ToString().Trim() != r[1].ToString().Trim())
                    {
                        intLine = 0;
                    }
                    strNot = r[1].ToString().Trim();
                    DataRow[] drr;
                    // The filter uses plain equality on F2..F4. A row with an empty value
                    // in one of these columns will not match its own header, so it produces no
                    // line. A blank original invoice number or date (F5, F6) matches through Isnull.
                    string strr = "Isnull(F1,'')= '" + r[0].ToString() + "' AND F2= '" + r[1].ToString() + "'  AND F3= '" + r[2] + "' AND F4= '" + r[3] + "' AND Isnull(F5,'')= '" + r[4] + "' AND Isnull(F6,'')= '" + r[5] + "' AND Isnull(F7,'')= '" + r[6] + "' AND Isnull(F9,'')= '" + r[7] + "' AND Isnull(F13,'')= '" + r[8].ToString() + "'";
                    drr = datatbl.Select(strr, "F10 Asc");
                    // F10..F12 (rate, taxable value, cess) are retyped to double so Compute can
                    // sum them.
                    DataTable dtCaseProd = datatbl.Clone();
                    dtCaseProd.Columns["F10"].DataType = typeof(double);
                    dtCaseProd.Columns["F11"].DataType = typeof(double);
                    dtCaseProd.Columns["F12"].DataType = typeof(double);

                    foreach (DataRow drCaseProd in drr)
                    {
                        dtCaseProd.ImportRow(drCaseProd);
                    }

                    foreach (DataRow dr in drr)
                    {
                        // The first row of each F10 rate starts a line, and later rows with the
                        // same rate are folded into its sums.
                        if (Array.FindIndex(drr, r => r[9].ToString() == dr[9].ToString()) == Array.IndexOf(drr, dr))
                        {
                            if (((updata.Select("NoteNum= '" + dr[1].ToString() + "'"))).Length > 0)
                            {
                                continue;

                            }
                            else
                            {
                                intLine++;
                                dblRate = dr[9].ToString();
                                dblInvVal = 0.0;
                                dblTaxableVal = 0.0;
                                // Both sums are computed whatever this row's own F11 or F12 holds.
                                // Each Compute runs twice, once for the DBNull test and once for
                                // the value.
                                if (Convert.IsDBNull(dtCaseProd.Compute("Sum(F11)", dr[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr[9].ToString())))
                                {
                                }
                                else
                                {
                                    // Unlike the first layout, the result is cast to double
                                    // directly. Negative values are included in the sum.
                                    dblTaxableVal = (double)dtCaseProd.Compute("Sum(F11)", dr[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr[9].ToString());
                                }
                                if (Convert.IsDBNull(dtCaseProd.Compute("Sum(F12)", dr[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr[9].ToString())))
                                {
                                }
                                else
                                {
                                    dblInvVal = (double)dtCaseProd.Compute("Sum(F12)", dr[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr[9].ToString());

                                }
                                cmd = new MySqlCommand("Insert Into formgstr1cdnur (Gstr1Id,Type,NoteType,NoteNum,NoteDate,Reasoncode,TotalNoteValue,Rate,IGSTAmt,InvCessAmt,PreGSTRegime,LineNo,TaxableValue,OrginalInvoiceNum,OrginalInvoiceDate) values (@Gstr1Id,@Type,@NoteType,@NoteNum,@NoteDate,@ReasonCode,@TotalNoteValue,@Rate,@IGSTAmt,@InvCessAmt,@PreGSTRegime,@LineNo,@TaxableValue,@OrginalInvoiceNum,@OrginalInvoiceDate)", cnGST);
                                cmd.Parameters.AddWithValue("@Gstr1Id", id);

                                if (dr[9].ToString() != "")
                                {
                                    dblRate = dr[9].ToString();
                                }
                                else
                                {
                                    dblRate = "0";
                                }
                                cmd.Parameters.AddWithValue("@Type", dr[0]);
                                // The original invoice date in F6 goes through the same three-way
                                // parsing as the note date.
                                cmd.Parameters.AddWithValue("@OrginalInvoiceNum", dr[4]);
                                if (dr[5].ToString().Contains("/") || dr[5].ToString().Contains("-"))
                                {
                                    cmd.Parameters.AddWithValue("@OrginalInvoiceDate", Convert.ToDateTime(dr[5]));
                                }
                                else if (string.IsNullOrEmpty(dr[5].ToString()))
                                {
                                    cmd.Parameters.AddWithValue("@OrginalInvoiceDate", dr[5]);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@OrginalInvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr[5].ToString())));
                                }
                                cmd.Parameters.AddWithValue("@NoteNum", dr[1]);
                                if (dr[2].ToString().Contains("/") || dr[2].ToString().Contains("-"))
                                {
                                    cmd.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(dr[2]));
                                }
                                else if (string.IsNullOrEmpty(dr[2].ToString()))
                                {
                                    cmd.Parameters.AddWithValue("@NoteDate", dr[2]);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(dr[2].ToString())));
                                }
                                cmd.Parameters.AddWithValue("@NoteType", dr[3]);
                                // The reason code is passed as text, so a blank cell becomes an
                                // empty string.
                                cmd.Parameters.AddWithValue("@ReasonCode", dr[6].ToString());
                                // F13 is passed as read from the sheet, without conversion.
                                cmd.Parameters.AddWithValue("@PreGSTRegime", dr[12]);
                                // There is no applicable-percentage factor in this layout, so rate
                                // 12 on a taxable value of 200 gives 24.
                                cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                // The note value is the header's F9, repeated on every rate line
                                // of the note.
                                cmd.Parameters.AddWithValue("@TotalNoteValue", Convert.ToDouble(string.IsNullOrEmpty(dr[8].ToString()) ? 0 : dr[8]));
                                cmd.Parameters.AddWithValue("@LineNo", intLine);

                                cmd.Parameters.AddWithValue("@Rate", dblRate);
                                cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                cmd.Parameters.AddWithValue("@InvCessAmt", dblInvVal);

                                cmd.ExecuteNonQuery();

                            }
                        }
                    }
                }
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Same failure handling as the first import: undo the transaction if it was
                // started, log, flag "CDNUR," and return false.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError += "CDNUR,";
                return false;
            }
        }

        /// <summary>
        /// Imports the "cdnur$" layout that has a differential percentage in F9, with F8 as the
        /// note value. Otherwise it follows the older layout, including the direct casts of the
        /// sums.
        /// </summary>
        public bool ImpGSTR1cdnurWithDP()
        {
            MySqlTransaction tx = null;
            try
            {
                // The heading row is excluded by the same F3 title as in the older layout.
                da = new OleDbDataAdapter("select * from [cdnur$] Where [F1] IS NOT NULL AND ([F3] IS NOT NULL AND [F3] <> 'Note/Refund Voucher date') order by [F2]", con);
                da.TableMappings.Add("cdnur$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable datatbl = dbset.Tables[0];
                datatbl.DefaultView.Sort = "F10 Asc";
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmd = new MySqlCommand();
                object id;

                string strNot = "";
                var intLine = 0;

                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                id = cmd.ExecuteScalar();
                if (id == null)
                {
                    cmd = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@AppVersion", "");
                    cmd.Parameters.AddWithValue("@HashCode", "");
                    cmd.Parameters.AddWithValue("@AppMode", "");
                    cmd.Parameters.AddWithValue("@FormName", "GSTR1");
                    id = cmd.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    cmd = new MySqlCommand("Delete from formgstr1cdnur where Gstr1Id=" + id + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.ExecuteNonQuery();
                }

                string strCol = "Select * from formgstr1cdnur  where Gstr1Id=" + id ?? "";
                cmd = new MySqlCommand(strCol, cnGST);
                MySqlDataAdapter MYSQLDA = new MySqlDataAdapter(strCol, cnGST);
                DataTable updata = new DataTable("formgstr1cdnur");
                MYSQLDA.Fill(updata);
                // F8, the note value, takes the place of F9 in the header tuple. The differential
                // percentage in F9 stays per row, so rows of one note may differ in it.
                DataTable retTbl = datatbl.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F8", "F13");

                var dblInvVal = 0.0;
                foreach (DataRow r in retTbl.Rows)
                {
                    dblRate = "";
                    dblInvVal = 0.0;
                    dblTaxableVal = 0.0;

                    if (strNot.ToString().Trim() != r[1].ToString().Trim())
                    {
                        intLine = 0;
                    }
                    strNot = r[1].ToString().Trim();
                    DataRow[] drr;
                    // As in the older layout, F2..F4 are compared without Isnull, so a blank in
                    // any of them keeps the row from matching its own header.
                    string strr = "Isnull(F1,'')= '" + r[0].ToString() + "' AND F2= '" + r[1].ToString() + "'  AND F3= '" + r[2] + "' AND F4= '" + r[3] +  "' AND Isnull(F5,'')= '" + r[4] +  "' AND Isnull(F6,'')= '" + r[5] +  "' AND Isnull(F7,'')= '" + r[6] + "' AND Isnull(F8,'')= '" + r[7] + "' AND Isnull(F13,'')= '" + r[8].ToString() + "'";
                    drr = datatbl.Select(strr, "F10 Asc");
                    DataTable dtCaseProd = datatbl.Clone();
                    dtCaseProd.Columns["F10"].DataType = typeof(double);
                    dtCaseProd.Columns["F11"].DataType = typeof(double);
                    dtCaseProd.Columns["F12"].DataType = typeof(double);

                    foreach (DataRow drCaseProd in drr)
                    {
                        dtCaseProd.ImportRow(drCaseProd);
                    }

                    foreach (DataRow dr in drr)
                    {
                        // The first row of each F10 rate starts a line. The differential
                        // percentage of that first row is the one stored for the line.
                        if (Array.FindIndex(drr, r => r[9].ToString() == dr[9].ToString()) == Array.IndexOf(drr, dr))
                        {
                            if (((updata.Select("NoteNum= '" + dr[1].ToString() + "'"))).Length > 0)
                            {
                                continue;

                            }
                            else
                            {
                                intLine++;
                                dblRate = dr[9].ToString();
                                dblInvVal = 0.0;
                                dblTaxableVal = 0.0;
                                // The sums include negative values, as in the older layout.
                                if (Convert.IsDBNull(dtCaseProd.Compute("Sum(F11)", dr[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr[9].ToString())))
                                {
                                }
                                else
                                {
                                    dblTaxableVal = (double)dtCaseProd.Compute("Sum(F11)", dr[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr[9].ToString());
                                }
                                if (Convert.IsDBNull(dtCaseProd.Compute("Sum(F12)", dr[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr[9].ToString())))
                                {
                                }
                                else
                                {
                                    dblInvVal = (double)dtCaseProd.Compute("Sum(F12)", dr[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr[9].ToString());

                                }
                                cmd = new MySqlCommand("Insert Into formgstr1cdnur (Gstr1Id,Type,NoteType,NoteNum,NoteDate,TotalNoteValue,Rate,IGSTAmt,InvCessAmt,PreGSTRegime,LineNo,TaxableValue,OrginalInvoiceNum,OrginalInvoiceDate,DifferentialPercent) values (@Gstr1Id,@Type,@NoteType,@NoteNum,@NoteDate,@TotalNoteValue,@Rate,@IGSTAmt,@InvCessAmt,@PreGSTRegime,@LineNo,@TaxableValue,@OrginalInvoiceNum,@OrginalInvoiceDate,@DifferentialPercent)", cnGST);
                                cmd.Parameters.AddWithValue("@Gstr1Id", id);

                                if (dr[9].ToString() != "")
                                {
                                    dblRate = dr[9].ToString();
                                }
                                else
                                {
                                    dblRate = "0";
                                }
                                cmd.Parameters.AddWithValue("@Type", dr[0]);
                                cmd.Parameters.AddWithValue("@OrginalInvoiceNum", dr[4]);
                                if (dr[5].ToString().Contains("/") || dr[5].ToString().Contains("-"))
                                {
                                    cmd.Parameters.AddWithValue("@OrginalInvoiceDate", Convert.ToDateTime(dr[5]));
                                }
                                else if (string.IsNullOrEmpty(dr[5].ToString()))
                                {
                                    cmd.Parameters.AddWithValue("@OrginalInvoiceDate", dr[5]);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@OrginalInvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr[5].ToString())));
                                }
                                cmd.Parameters.AddWithValue("@NoteNum", dr[1]);
                                if (dr[2].ToString().Contains("/") || dr[2].ToString().Contains("-"))
                                {
                                    cmd.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(dr[2]));
                                }
                                else if (string.IsNullOrEmpty(dr[2].ToString()))
                                {
                                    cmd.Parameters.AddWithValue("@NoteDate", dr[2]);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(dr[2].ToString())));
                                }
                                cmd.Parameters.AddWithValue("@NoteType", dr[3]);
                                cmd.Parameters.AddWithValue("@PreGSTRegime", dr[12]);
                                // The applicable percentage comes from F9 and follows the same
                                // blank rules as in the first layout, with blank, space or "0"
                                // giving 1.
                                double dblApplicablePct = (dr[8].ToString() == "" || dr[8].ToString() == " " || dr[8].ToString() == "0") ? 1 : Convert.ToDouble(dr[8]);
                                cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                // The note value is read from F8 in this layout.
                                cmd.Parameters.AddWithValue("@TotalNoteValue", Convert.ToDouble(string.IsNullOrEmpty(dr[7].ToString()) ? 0 : dr[7]));
                                cmd.Parameters.AddWithValue("@LineNo", intLine);

                                cmd.Parameters.AddWithValue("@Rate", dblRate);
                                cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                cmd.Parameters.AddWithValue("@InvCessAmt", dblInvVal);
                                // No reason code is written in this layout. The differential
                                // percentage is null under the same three blank markers that set
                                // the factor to 1.
                                if (dr[8].ToString() == "" || dr[8].ToString() == " " || dr[8].ToString() == "0")
                                {
                                    cmd.Parameters.AddWithValue("@DifferentialPercent", null);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(dr[8].ToString()) ? 0 : dr[8]));
                                }
                                cmd.ExecuteNonQuery();

                            }
                        }
                    }
                }
                // Commits every line of every note at once. A failure at any earlier point leaves
                // none of them committed.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError += "CDNUR,";
                return false;
            }
        }

        /// <summary>
        /// Picks the importer for the "cdnura$" sheet from which column holds the heading
        /// "Applicable % of Tax Rate". It has no try/catch, so a failure reading the sheet
        /// propagates to the caller.
        /// </summary>
        public bool ImpGSTR1cdnura()
        {
            
            // All rows with a non-null F1 are read, including the heading row, because the heading
            // text is what identifies the layout.
            da = new OleDbDataAdapter("select * from [cdnura$] Where [F1] IS NOT NULL", con);
            da.TableMappings.Add("cdnura$", "TestTable");
            dbset = new DataSet();
            da.Fill(dbset);
            DataTable datatbl = dbset.Tables[0];

            // F11 is tested before F9, so a sheet with the heading text in both columns goes to
            // the differential-percentage importer.
            if(datatbl.Select("F11 = 'Applicable % of Tax Rate'").Length !=0)
            {
                ImpGSTR1cdnuraWithDP();
            }
            else if (datatbl.Select("F9 = 'Applicable % of Tax Rate'").Length != 0)
            {
                ImpGSTR1cdnuraWithInvoiceDelinking();
            }
            else
            {
                // With the heading in neither column, the sheet is treated as the older layout.
                ImpGSTR1cdnuraOld();
            }
            // The return value of the chosen importer is not used, so this returns true whenever
            // it returns at all.
            return true;

        }

    }
}
