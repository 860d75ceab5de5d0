/*
 * Imports rows of note data from a spreadsheet into the formgstr1cdnur table, one row per note and
 * tax rate. Three methods each handle a different column layout and follow the same path. Each
 * finds or creates the FormGstr1 row for the client and filing period, then opens a transaction
 * and deletes earlier rows unless AppendON is set. It then snapshots what is left, groups the
 * sheet rows by note, sums taxable value and cess per rate, inserts a line per rate and commits.
 * They share the connection cnGST and the class fields TPClientID, filingPeriod, gstin, AppendON,
 * dblRate, dblTaxableVal and strError. A fourth method reads the cdnura worksheet and passes it to
 * one of three cdnura imports, chosen by a header cell.
 */
#region NameSpaces

using Caliburn.Micro;
using MySql.Data.MySqlClient;
using NLog;
using Syncfusion.XlsIO;
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using EvviTo.API;
using EvviTo.Controls;

#endregion NameSpaces

/// <summary>
///  Class : Import Excel Template Without Excel Object view Model
/// </summary>
namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, System.ComponentModel.INotifyPropertyChanged
    {









        #region Importing GSTR1 cdnur With Invoice Delinking

        /// <summary>
        /// Import GSTR1 cdnur With Invoice Delinking Option ("A")
        /// </summary>
        /// <param name="cdnurMainTable">cdnurMainTable to import</param>
        /// <returns>Data Tables</returns>
        public bool ImpGSTR1cdnurWithInvoiceDelinking(DataTable cdnurMainTable)
        {
            // Stays null until BeginTransaction runs, so the catch can tell whether there is
            // anything to roll back; the FormGstr1 lookup and insert below run before it, outside
            // the transaction.
            MySqlTransaction tx = null;
            try
            {
                DataTable tblcdnurDelinking = new DataTable();
                // Keeps rows that have a type in F1 and a date in F3 and drops the sheet's header
                // row, whose F3 holds the text 'Note Date'. CopyToDataTable throws when no row
                // passes, so an empty or header-only sheet ends in the catch and the method
                // returns false.
                tblcdnurDelinking = cdnurMainTable.Select("F1 IS NOT NULL AND (F3 IS NOT NULL AND F3 <> 'Note Date')", "F2").CopyToDataTable();
                // The view's sort is what the distinct table built later follows, so groups come
                // out in order of the first rate value (F8) seen for each note.
                tblcdnurDelinking.DefaultView.Sort = "F8 Asc";




                // The shared connection is opened only when closed and is left open afterwards for
                // the other import sections.
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmdcdnurGSTR1 = new MySqlCommand();
                object Gstr1Id8;
                // strB2B1T1 holds the note number of the previous group and P the line number
                // within the current note; both carry across loop passes.
                string strB2B1T1 = "";
                int P = 0;
                // ExecuteScalar returns the first column of the first row, so when several saved
                // rows match, the lowest Gstr1Id is used; GSTR1A rows never match.
                cmdcdnurGSTR1 = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod"
                                        + " and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmdcdnurGSTR1.Parameters.AddWithValue("@ClientId", TPClientID);
                cmdcdnurGSTR1.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                Gstr1Id8 = cmdcdnurGSTR1.ExecuteScalar();

                // A null result means no saved FormGstr1 row exists for this client and period.
                // The batch inserts one with zero turnover and empty version, hash and mode, and
                // its trailing Select LAST_INSERT_ID() makes ExecuteScalar return the new id. This
                // insert runs before the transaction, so it stays even if the import later fails.
                if (Gstr1Id8 == null)
                {
                    cmdcdnurGSTR1 = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) " +
                        "Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    cmdcdnurGSTR1.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmdcdnurGSTR1.Parameters.AddWithValue("@GSTIN", gstin);
                    cmdcdnurGSTR1.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmdcdnurGSTR1.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmdcdnurGSTR1.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmdcdnurGSTR1.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmdcdnurGSTR1.Parameters.AddWithValue("@AppVersion", "");
                    cmdcdnurGSTR1.Parameters.AddWithValue("@HashCode", "");
                    cmdcdnurGSTR1.Parameters.AddWithValue("@AppMode", "");
                    cmdcdnurGSTR1.Parameters.AddWithValue("@FormName", "GSTR1");
                    Gstr1Id8 = cmdcdnurGSTR1.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                // Without append mode the section's rows for this FormGstr1 row are replaced. Rows
                // flagged 'U' are kept, and the IS NULL test is needed because NULL <> 'U' is not
                // true in SQL, so unflagged rows would otherwise survive the delete.
                if (AppendON == false)
                {
                    cmdcdnurGSTR1 = new MySqlCommand("Delete from formgstr1cdnur where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdcdnurGSTR1.Parameters.AddWithValue("@Gstr1Id", Gstr1Id8);
                    cmdcdnurGSTR1.ExecuteNonQuery();
                }


                // Snapshot of the rows left after the delete (flagged rows, or every row in append
                // mode). It is loaded once and not refreshed, so the NoteNum check below blocks
                // only notes stored before this loop, not a number repeated within the sheet.
                string cmdDocGSTR1 = "Select * from formgstr1cdnur  where Gstr1Id=@Gstr1Id";
                cmdcdnurGSTR1 = new MySqlCommand(cmdDocGSTR1, cnGST);
                cmdcdnurGSTR1.Parameters.AddWithValue("@Gstr1Id", Gstr1Id8);
                MySqlDataAdapter daGSTR1 = new MySqlDataAdapter(cmdcdnurGSTR1);
                DataTable tblcdnurGSTR1 = new DataTable("formgstr1cdnur");
                daGSTR1.Fill(tblcdnurGSTR1);


                // One distinct row per note over type, number, date, note type, place of supply
                // and note value; the rate, taxable value, cess and applicable percent columns
                // (F7–F10) are left out, so a note with several rate lines forms one group.
                DataTable tblUploadedcdnurGSTR11 = tblcdnurDelinking.DefaultView.ToTable(true, new string[] { "F1", "F2", "F3", "F4", "F5", "F6" });

                // dblCessAmt is local, while dblRate and dblTaxableVal are class fields; all three
                // are reset at the start of every group so no value leaks from the previous note.
                double dblCessAmt = 0.0;

                foreach (DataRow rws in tblUploadedcdnurGSTR11.Rows)
                {
                    dblRate = "";
                    dblCessAmt = 0.00;
                    dblTaxableVal = 0.00;

                    // P restarts only when this group's note number differs from the previous
                    // group's. For groups in the order N1, N1, N2, the line numbers continue
                    // across the two N1 groups and start again at 1 for N2.
                    if (strB2B1T1.ToString().Trim() != rws[1].ToString().Trim())
                    {
                        P = 0;
                    }

                    strB2B1T1 = rws[1].ToString().Trim();
                    DataRow[] tblB2Bcdnur1 = null;
                    // Matches the sheet rows back to this group; Isnull lets blank cells compare
                    // equal to the empty text stored in the distinct row, while F3 is compared
                    // directly because blank dates were already filtered out.
                    string cdnurUploded2 = "Isnull(F1,'')= '" + rws[0].ToString() + "' AND Isnull(F2,'')= '" + rws[1].ToString() + "'  AND F3= '" + rws[2] + "' AND Isnull(F4,'')= '" + rws[3] + "' AND Isnull(F5,'')= '" + rws[4] + "' AND Isnull(F6,'')= '" + rws[5] + "'";

                    // Sorting the group by rate keeps the first row of each rate ahead of its
                    // repeats, which the first-of-rate test below relies on.
                    tblB2Bcdnur1 = tblcdnurDelinking.Select(cdnurUploded2, "F8 Asc");
                    // Clone copies the schema without rows, which is what allows the column types
                    // to be changed. F7–F10 become doubles so Compute sums numbers and a filter
                    // like F8=18 compares numerically; ImportRow converts the sheet values into
                    // those types.
                    DataTable tblUploadedcdnur1 = tblcdnurDelinking.Clone();

                    tblUploadedcdnur1.Columns["F7"].DataType = typeof(double);
                    tblUploadedcdnur1.Columns["F8"].DataType = typeof(double);
                    tblUploadedcdnur1.Columns["F9"].DataType = typeof(double);
                    tblUploadedcdnur1.Columns["F10"].DataType = typeof(double);



                    foreach (DataRow rw1 in tblB2Bcdnur1)
                    {
                        tblUploadedcdnur1.ImportRow(rw1);
                    }

                    foreach (DataRow item in tblB2Bcdnur1)
                    {
                        // Only the first row of each rate (a blank rate counts as a rate of its
                        // own) inserts a line; later rows with the same rate are already covered
                        // by the sums taken over tblUploadedcdnur1.
                        if (tblB2Bcdnur1.First(r => r[7].ToString() == item[7].ToString()) == item)
                        {
                            // The check is on the note number alone, so a note already present in
                            // the snapshot skips every one of its rate lines.
                            if (tblcdnurGSTR1.Select("NoteNum= '" + item[1].ToString() + "'").Length == 0)
                            {
                                // P counts only lines actually inserted, so skipped notes do not
                                // use up line numbers.
                                P = P + 1;
                                dblRate = item[7].ToString();
                                dblCessAmt = 0.00;
                                dblTaxableVal = 0.00;
                                // The sum runs only when this first row of the rate has a taxable
                                // value; otherwise taxable stays 0 and so does IGST. The sum
                                // covers the group's rows with the same rate, with a blank rate
                                // matched by F8 IS NULL. Example: rows at rate 18 with 100, 50 and
                                // -20 give 150, since the negative row fails the >= 0 test.
                                if (item[8].ToString() != null && item[8].ToString() != "")
                                {
                                    object sumObject;
                                    sumObject = tblUploadedcdnur1.Compute("Sum(F9)", (item[7].ToString() == "" ? "F8 IS NULL" : "F8=" + item[7].ToString()) + " And Isnull(F9,0) >= 0");
                                    if (!Convert.IsDBNull(sumObject))
                                    {
                                        dblTaxableVal = (double)sumObject;
                                    }
                                    else
                                    {
                                        dblTaxableVal = 0; ///To get where Cess Only is selected
                                    }

                                }
                                // Cess is summed the same way over F10 for rows of this rate,
                                // again leaving out negative amounts.
                                if (item[9].ToString() != null && item[9].ToString() != "")
                                {
                                    object sumObjectCess;
                                    sumObjectCess = tblUploadedcdnur1.Compute("Sum(F10)", (item[7].ToString() == "" ? "F8 IS NULL" : "F8=" + item[7].ToString()) + " And Isnull(F10,0) >= 0");
                                    if (!Convert.IsDBNull(sumObjectCess))
                                    {
                                        dblCessAmt = (double)sumObjectCess;
                                    }
                                    else
                                    {
                                        dblCessAmt = 0.00; //To prevent exception
                                    }
                                }
                                // A blank, single-space or "0" applicable percent becomes a factor
                                // of 1; any other F7 value multiplies the IGST as it stands.
                                double dblApplicablePct = (item[6].ToString() == "" || item[6].ToString() == " " || item[6].ToString() == "0") ? 1 : Convert.ToDouble(item[6]);
                                cmdcdnurGSTR1 = new MySqlCommand("Insert Into formgstr1cdnur (Gstr1Id,Type,NoteType,NoteNum,NoteDate,TotalNoteValue,Rate,IGSTAmt,InvCessAmt,PlaceOfSupply,LineNo,TaxableValue,DifferentialPercent) " +
                                                                 "values (@Gstr1Id,@Type,@NoteType,@NoteNum,@NoteDate,@TotalNoteValue,@Rate,@IGSTAmt,@InvCessAmt,@PlaceOfSupply,@LineNo,@TaxableValue,@DifferentialPercent)", cnGST);
                                cmdcdnurGSTR1.Parameters.AddWithValue("@Gstr1Id", Gstr1Id8);
                                if (item[7].ToString() != "")
                                {
                                    dblRate = item[7].ToString();
                                }
                                else
                                {
                                    dblRate = "0";
                                }
                                cmdcdnurGSTR1.Parameters.AddWithValue("@Type", item[0]);
                                cmdcdnurGSTR1.Parameters.AddWithValue("@NoteNum", item[1]);
                                // Text containing '/' or '-' is parsed by Convert.ToDateTime under
                                // the current culture; an empty cell is passed through unchanged;
                                // any other value is read as an OLE Automation date serial, the
                                // number form spreadsheets store dates in.
                                if (item[2].ToString().Contains("/") || item[2].ToString().Contains("-")) { cmdcdnurGSTR1.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(item[2])); }
                                else if (string.IsNullOrEmpty(item[2].ToString())) { cmdcdnurGSTR1.Parameters.AddWithValue("@NoteDate", item[2]); }
                                else { cmdcdnurGSTR1.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(item[2].ToString()))); }
                                cmdcdnurGSTR1.Parameters.AddWithValue("@NoteType", item[3]);

                                // "28" is written as "37". Any other non-empty value is trimmed,
                                // left-padded with '0' to two characters and cut to its first two,
                                // so "7" becomes "07" and "123" becomes "12". An empty cell writes
                                // "".
                                if (item[4].ToString() == "28")
                                {
                                    cmdcdnurGSTR1.Parameters.AddWithValue("@PlaceOfSupply", "37");
                                }
                                else if (item[4].ToString() != "" && item[4].ToString() != null)
                                {
                                    cmdcdnurGSTR1.Parameters.AddWithValue("@PlaceOfSupply", item[4].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                }
                                else
                                {
                                    cmdcdnurGSTR1.Parameters.AddWithValue("@PlaceOfSupply", "");
                                }
                                // IGST = rate × taxable ÷ 100 × factor; for rate 18, taxable 150
                                // and a blank percent this is 18 × 150 ÷ 100 × 1 = 27.
                                cmdcdnurGSTR1.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                // The note value comes from F6 of this first row, with a blank
                                // cell written as 0.
                                cmdcdnurGSTR1.Parameters.AddWithValue("@TotalNoteValue", Convert.ToDouble(String.IsNullOrEmpty(item[5].ToString()) ? 0 : item[5]));
                                cmdcdnurGSTR1.Parameters.AddWithValue("@LineNo", P);
                                cmdcdnurGSTR1.Parameters.AddWithValue("@Rate", dblRate);
                                cmdcdnurGSTR1.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                cmdcdnurGSTR1.Parameters.AddWithValue("@InvCessAmt", dblCessAmt);
                                // The differential percent is left null in exactly the cases where
                                // the IGST factor defaulted to 1.
                                if (item[6].ToString() == "" || item[6].ToString() == " " || item[6].ToString() == "0")
                                {
                                    cmdcdnurGSTR1.Parameters.AddWithValue("@DifferentialPercent", null);
                                }
                                else
                                {
                                    cmdcdnurGSTR1.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(String.IsNullOrEmpty(item[6].ToString()) ? 0 : item[6]));
                                }
                                cmdcdnurGSTR1.ExecuteNonQuery();

                            }
                        }

                    }
                }
                // Commits only after every group has been inserted, so the delete and all inserts
                // take effect together.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // Any failure stops this section, logs it and appends "CDNUR," to strError. The
                // delete and the rows already inserted are rolled back.
                Logger.DBError(ex, prgBar);
                strError += "CDNUR,";
                return false;
            }
        }



        #endregion Importing GSTR1 cdnur With Invoice Delinking =



        #region Importing GSTR1 cdnur Without Invoice Delinking

        /// <summary>
        /// Import GSTR1 cdnur Without Invoice Delinking Option ("A")
        /// </summary>
        /// <param name="cdnurMainTable">cdnurMainTable to import</param>
        /// <returns>Data Tables</returns>
        public bool ImpGSTR1cdnurOld(DataTable cdnurMainTable)
        {
            // Same flow as the delinking import, but for a layout that carries the original
            // invoice, a reason code and a pre-GST flag and has no applicable-percent column.
            MySqlTransaction tx = null;
            try
            {
                DataTable tblcdnurDelinking = new DataTable();
                // This layout's header row is recognised by the F3 text 'Note/Refund Voucher
                // date'; an empty result again throws and lands in the catch.
                tblcdnurDelinking = cdnurMainTable.Select("F1 IS NOT NULL AND (F3 IS NOT NULL AND F3 <> 'Note/Refund Voucher date')", "F2").CopyToDataTable();
                // The rate sits in F10 in this layout, so the view sorts on F10 to order the
                // distinct groups.
                tblcdnurDelinking.DefaultView.Sort = "F10 Asc";

                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmdcdnurGSTR1 = new MySqlCommand();
                object Gstr1Id2;
                string strB2B1T1 = "";
                int P = 0;
                // Same lookup as the other imports: the lowest saved non-GSTR1A row for the client
                // and period.
                cmdcdnurGSTR1 = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod"
                    + " and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmdcdnurGSTR1.Parameters.AddWithValue("@ClientId", TPClientID);
                cmdcdnurGSTR1.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                Gstr1Id2 = cmdcdnurGSTR1.ExecuteScalar();

                // A new FormGstr1 row is created here when none exists; like the delinking import,
                // this happens before the transaction starts.
                if (Gstr1Id2 == null)
                {
                    cmdcdnurGSTR1 = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) " +
                        "Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    cmdcdnurGSTR1.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmdcdnurGSTR1.Parameters.AddWithValue("@GSTIN", gstin);
                    cmdcdnurGSTR1.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmdcdnurGSTR1.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmdcdnurGSTR1.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmdcdnurGSTR1.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmdcdnurGSTR1.Parameters.AddWithValue("@AppVersion", "");
                    cmdcdnurGSTR1.Parameters.AddWithValue("@HashCode", "");
                    cmdcdnurGSTR1.Parameters.AddWithValue("@AppMode", "");
                    cmdcdnurGSTR1.Parameters.AddWithValue("@FormName", "GSTR1");
                    Gstr1Id2 = cmdcdnurGSTR1.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                // Replaces the earlier rows unless appending, keeping only rows flagged 'U'.
                if (AppendON == false)
                {
                    cmdcdnurGSTR1 = new MySqlCommand("Delete from formgstr1cdnur where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdcdnurGSTR1.Parameters.AddWithValue("@Gstr1Id", Gstr1Id2);
                    cmdcdnurGSTR1.ExecuteNonQuery();
                }

                string cmdDocGSTR1 = "Select * from formgstr1cdnur  where Gstr1Id=@Gstr1Id";
                cmdcdnurGSTR1 = new MySqlCommand(cmdDocGSTR1, cnGST);
                cmdcdnurGSTR1.Parameters.AddWithValue("@Gstr1Id", Gstr1Id2);
                MySqlDataAdapter daGSTR1 = new MySqlDataAdapter(cmdcdnurGSTR1);
                DataTable tblcdnurGSTR1 = new DataTable("formgstr1cdnur");
                daGSTR1.Fill(tblcdnurGSTR1);
                // The group key adds the original invoice number and date (F5, F6), the reason
                // code (F7), the note value (F9) and the pre-GST flag (F13); F8 is neither in the
                // key nor written, and F10–F12 vary per line within a note.
                DataTable tblUploadedcdnurGSTR11 = tblcdnurDelinking.DefaultView.ToTable(true, new string[] { "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F9", "F13" });
                double dblCessAmt = 0.0;
                foreach (DataRow rws in tblUploadedcdnurGSTR11.Rows)
                {
                    dblRate = "";
                    dblCessAmt = 0.00;
                    dblTaxableVal = 0.00;

                    // Line numbering restarts when the note number in F2 changes between
                    // consecutive groups.
                    if (strB2B1T1.ToString().Trim() != rws[1].ToString().Trim())
                    {
                        P = 0;
                    }

                    strB2B1T1 = rws[1].ToString().Trim();
                    DataRow[] tblB2Bcdnur1 = null;
                    // Most columns are compared without Isnull, so a row whose F2–F4 is
                    // empty matches nothing and is never imported. F5 and F6, the original
                    // invoice number and date, may be blank.
                    string cdnurUploded2 = "Isnull(F1,'')= '" + rws[0].ToString() + "' AND F2= '" + rws[1].ToString() + "'  AND F3= '" + rws[2] + "' AND F4= '" + rws[3] + "' AND Isnull(F5,'')= '" + rws[4] + "' AND Isnull(F6,'')= '" + rws[5] + "' AND Isnull(F7,'')= '" + rws[6] + "' AND Isnull(F9,'')= '" + rws[7] + "' AND Isnull(F13,'')= '" + rws[8].ToString() + "'";
                    // The group's rows come back sorted by the F10 rate, so the first row of each
                    // rate is met first.
                    tblB2Bcdnur1 = tblcdnurDelinking.Select(cdnurUploded2, "F10 Asc");

                    // Only F10–F12 are retyped to double here, for the rate filter and the taxable
                    // and cess sums.
                    DataTable tblUploadedcdnur1 = tblcdnurDelinking.Clone();
                    tblUploadedcdnur1.Columns["F10"].DataType = typeof(double);
                    tblUploadedcdnur1.Columns["F11"].DataType = typeof(double);
                    tblUploadedcdnur1.Columns["F12"].DataType = typeof(double);

                    foreach (DataRow rw1 in tblB2Bcdnur1)
                    {
                        tblUploadedcdnur1.ImportRow(rw1);
                    }

                    foreach (DataRow item in tblB2Bcdnur1)
                    {
                        // Only the first row of each F10 rate inserts a line; a blank rate is
                        // treated as a rate of its own.
                        if (tblB2Bcdnur1.First(r => r[9].ToString() == item[9].ToString()) == item)
                        {
                            // A note number already present in the snapshot skips all of its
                            // lines.
                            if (tblcdnurGSTR1.Select("NoteNum= '" + item[1].ToString() + "'").Length == 0)
                            {
                                P = P + 1;
                                dblRate = item[9].ToString();
                                dblCessAmt = 0.00;
                                dblTaxableVal = 0.00;

                                // Each Compute is run twice, once to test for DBNull and once to
                                // read it. Sum returns DBNull when no row of this rate has a
                                // taxable value, and then the taxable value stays 0.
                                if (!Convert.IsDBNull(tblUploadedcdnur1.Compute("Sum(F11)", item[9].ToString() == "" ? "F10 IS NULL" : "F10=" + item[9].ToString())))
                                {
                                    // Unlike the delinking import, this sum has no filter on the
                                    // sign, so negative values are included.
                                    dblTaxableVal = (double)tblUploadedcdnur1.Compute("Sum(F11)", item[9].ToString() == "" ? "F10 IS NULL" : "F10=" + item[9].ToString());
                                }
                                // Cess sums F12 for this rate in the same way and stays 0 when no
                                // row has one.
                                if (!Convert.IsDBNull(tblUploadedcdnur1.Compute("Sum(F12)", item[9].ToString() == "" ? "F10 IS NULL" : "F10=" + item[9].ToString())))
                                {
                                    dblCessAmt = (double)tblUploadedcdnur1.Compute("Sum(F12)", item[9].ToString() == "" ? "F10 IS NULL" : "F10=" + item[9].ToString());
                                }
                                // This insert writes the reason code, pre-GST flag and original
                                // invoice but no place of supply or differential percent.
                                cmdcdnurGSTR1 = new MySqlCommand("Insert Into formgstr1cdnur (Gstr1Id,Type,NoteType,NoteNum,NoteDate,Reasoncode,TotalNoteValue,Rate,IGSTAmt,InvCessAmt,PreGSTRegime,LineNo,TaxableValue,OrginalInvoiceNum,OrginalInvoiceDate) " +
                                                                 "values (@Gstr1Id,@Type,@NoteType,@NoteNum,@NoteDate,@ReasonCode,@TotalNoteValue,@Rate,@IGSTAmt,@InvCessAmt,@PreGSTRegime,@LineNo,@TaxableValue,@OrginalInvoiceNum,@OrginalInvoiceDate)", cnGST);
                                cmdcdnurGSTR1.Parameters.AddWithValue("@Gstr1Id", Gstr1Id2);
                                if (item[9].ToString() != "")
                                {
                                    dblRate = item[9].ToString();
                                }
                                else
                                {
                                    dblRate = "0";
                                }
                                cmdcdnurGSTR1.Parameters.AddWithValue("@Type", item[0]);

                                cmdcdnurGSTR1.Parameters.AddWithValue("@OrginalInvoiceNum", item[4]);
                                // The original invoice date uses the same three-way conversion as
                                // the note date: text with '/' or '-', empty, or a date serial.
                                if (item[5].ToString().Contains("/") || item[5].ToString().Contains("-")) { cmdcdnurGSTR1.Parameters.AddWithValue("@OrginalInvoiceDate", Convert.ToDateTime(item[5])); }
                                else if (string.IsNullOrEmpty(item[5].ToString())) { cmdcdnurGSTR1.Parameters.AddWithValue("@OrginalInvoiceDate", item[5]); }
                                else { cmdcdnurGSTR1.Parameters.AddWithValue("@OrginalInvoiceDate", DateTime.FromOADate(Convert.ToDouble(item[5].ToString()))); }



                                cmdcdnurGSTR1.Parameters.AddWithValue("@NoteNum", item[1]);
                                if (item[2].ToString().Contains("/") || item[2].ToString().Contains("-")) { cmdcdnurGSTR1.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(item[2])); }
                                else if (string.IsNullOrEmpty(item[2].ToString())) { cmdcdnurGSTR1.Parameters.AddWithValue("@NoteDate", item[2]); }
                                else { cmdcdnurGSTR1.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(item[2].ToString()))); }
                                cmdcdnurGSTR1.Parameters.AddWithValue("@NoteType", item[3]);


                                // The reason code is stored as text from F7 and the pre-GST flag
                                // from F13 exactly as the sheet holds it.
                                cmdcdnurGSTR1.Parameters.AddWithValue("@ReasonCode", item[6].ToString());
                                cmdcdnurGSTR1.Parameters.AddWithValue("@PreGSTRegime", item[12]);
                                // No applicable percent here: IGST = rate × taxable ÷ 100, e.g. 12
                                // × 200 ÷ 100 = 24.
                                cmdcdnurGSTR1.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                // The note value comes from F9, with a blank cell written as 0.
                                cmdcdnurGSTR1.Parameters.AddWithValue("@TotalNoteValue", Convert.ToDouble(String.IsNullOrEmpty(item[8].ToString()) ? 0 : item[8]));
                                cmdcdnurGSTR1.Parameters.AddWithValue("@LineNo", P);
                                cmdcdnurGSTR1.Parameters.AddWithValue("@Rate", dblRate);
                                cmdcdnurGSTR1.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                cmdcdnurGSTR1.Parameters.AddWithValue("@InvCessAmt", dblCessAmt);
                                cmdcdnurGSTR1.ExecuteNonQuery();

                            }
                        }

                    }
                }
                // All inserts and the delete become visible together at this commit.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Errors from Rollback itself are swallowed, so the logging and the "CDNUR,"
                // marker still follow.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError += "CDNUR,";
                return false;
            }
        }



        #endregion Importing GSTR1 cdnur Without Invoice Delinking =


        #region Importing GSTR1 cdnur With DP(Applicable % of Tax Rate) Option

        /// <summary>
        /// Import GSTR1 cdnur With DP(Applicable % of Tax Rate) Option ("A")
        /// </summary>
        /// <param name="cdnurMainTable">cdnurMainTable to import</param>
        /// <returns>Data Tables</returns>
        public bool ImpGSTR1cdnurWithDP(DataTable cdnurMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable tblcdnurDelinking = new DataTable();
                // Uses the same header-row exclusion as the old layout, since both share the F3
                // header text.
                tblcdnurDelinking = cdnurMainTable.Select("F1 IS NOT NULL AND (F3 IS NOT NULL AND F3 <> 'Note/Refund Voucher date')", "F2").CopyToDataTable();
                // F10 holds the rate in this layout as well, so groups are ordered by it.
                tblcdnurDelinking.DefaultView.Sort = "F10 Asc";

                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmdcdnurGSTR1 = new MySqlCommand();
                object Gstr1Id3;
                string strB2B1T1 = "";
                int P = 0;
                // The same lowest-id lookup for a saved non-GSTR1A FormGstr1 row.
                cmdcdnurGSTR1 = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod " +
                    "and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmdcdnurGSTR1.Parameters.AddWithValue("@ClientId", TPClientID);
                cmdcdnurGSTR1.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                Gstr1Id3 = cmdcdnurGSTR1.ExecuteScalar();

                // Creates the FormGstr1 row when absent, again outside the transaction.
                if (Gstr1Id3 == null)
                {
                    cmdcdnurGSTR1 = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) " +
                        "Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    cmdcdnurGSTR1.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmdcdnurGSTR1.Parameters.AddWithValue("@GSTIN", gstin);
                    cmdcdnurGSTR1.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmdcdnurGSTR1.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmdcdnurGSTR1.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmdcdnurGSTR1.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmdcdnurGSTR1.Parameters.AddWithValue("@AppVersion", "");
                    cmdcdnurGSTR1.Parameters.AddWithValue("@HashCode", "");
                    cmdcdnurGSTR1.Parameters.AddWithValue("@AppMode", "");
                    cmdcdnurGSTR1.Parameters.AddWithValue("@FormName", "GSTR1");
                    Gstr1Id3 = cmdcdnurGSTR1.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                // Without append mode, earlier unflagged rows for this FormGstr1 row are removed
                // inside the transaction.
                if (AppendON == false)
                {
                    cmdcdnurGSTR1 = new MySqlCommand("Delete from formgstr1cdnur where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdcdnurGSTR1.Parameters.AddWithValue("@Gstr1Id", Gstr1Id3);
                    cmdcdnurGSTR1.ExecuteNonQuery();
                }

                string cmdDocGSTR1 = "Select * from formgstr1cdnur  where Gstr1Id=@Gstr1Id";
                cmdcdnurGSTR1 = new MySqlCommand(cmdDocGSTR1, cnGST);
                cmdcdnurGSTR1.Parameters.AddWithValue("@Gstr1Id", Gstr1Id3);
                MySqlDataAdapter daGSTR1 = new MySqlDataAdapter(cmdcdnurGSTR1);
                DataTable tblcdnurGSTR1 = new DataTable("formgstr1cdnur");
                daGSTR1.Fill(tblcdnurGSTR1);
                // The applicable percent in F9 is not part of the key. F7 separates groups but is
                // not written by this insert.
                DataTable tblUploadedcdnurGSTR11 = tblcdnurDelinking.DefaultView.ToTable(true, new string[] { "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F8", "F13" });
                double dblCessAmt = 0.0;

                foreach (DataRow rws in tblUploadedcdnurGSTR11.Rows)
                {
                    dblRate = "";
                    dblCessAmt = 0.00;
                    dblTaxableVal = 0.00;

                    // Line numbers restart when the note number changes from the previous group.
                    if (strB2B1T1.ToString().Trim() != rws[1].ToString().Trim())
                    {
                        P = 0;
                    }

                    strB2B1T1 = rws[1].ToString().Trim();
                    DataRow[] tblB2Bcdnur1 = null;

                    // The distinct key and this filter include the F8 note value, so
                    // notes that differ only in that column are processed as separate groups.
                    string cdnurUploded2 = "Isnull(F1,'')= '" + rws[0].ToString() + "' AND F2= '" + rws[1].ToString() + "'  AND F3= '" + rws[2] + "' AND F4= '" + rws[3] + "' AND Isnull(F5,'')= '" + rws[4] + "' AND Isnull(F6,'')= '" + rws[5]
                        + "' AND Isnull(F7,'')= '" + rws[6] + "' AND Isnull(F8,'')= '" + rws[7] + "' AND Isnull(F13,'')= '" + rws[8].ToString() + "'";
                    // The rows of the group are ordered by the F10 rate for the first-of-rate
                    // test.
                    tblB2Bcdnur1 = tblcdnurDelinking.Select(cdnurUploded2, "F10 Asc");
                    DataTable tblUploadedcdnur1 = tblcdnurDelinking.Clone();
                    tblUploadedcdnur1.Columns["F10"].DataType = typeof(double);
                    tblUploadedcdnur1.Columns["F11"].DataType = typeof(double);
                    tblUploadedcdnur1.Columns["F12"].DataType = typeof(double);

                    foreach (DataRow rw1 in tblB2Bcdnur1)
                    {
                        tblUploadedcdnur1.ImportRow(rw1);
                    }

                    foreach (DataRow item in tblB2Bcdnur1)
                    {
                        // Only the first row of each rate inserts a line; its sums cover the other
                        // rows of that rate.
                        if (tblB2Bcdnur1.First(r => r[9].ToString() == item[9].ToString()) == item)
                        {
                            // Notes already stored, by number alone, are skipped entirely.
                            if (tblcdnurGSTR1.Select("NoteNum= '" + item[1].ToString() + "'").Length == 0)
                            {
                                P = P + 1;
                                dblRate = item[9].ToString();
                                dblCessAmt = 0.00;
                                dblTaxableVal = 0.00;

                                if (!Convert.IsDBNull(tblUploadedcdnur1.Compute("Sum(F11)", item[9].ToString() == "" ? "F10 IS NULL" : "F10=" + item[9].ToString())))
                                {
                                    // The taxable value stays 0 when no row of this rate has one.
                                    dblTaxableVal = (double)tblUploadedcdnur1.Compute("Sum(F11)", item[9].ToString() == "" ? "F10 IS NULL" : "F10=" + item[9].ToString());
                                }
                                // Cess sums F12 over rows of this rate and stays 0 when none has a
                                // value.
                                if (!Convert.IsDBNull(tblUploadedcdnur1.Compute("Sum(F12)", item[9].ToString() == "" ? "F10 IS NULL" : "F10=" + item[9].ToString())))
                                {
                                    dblCessAmt = (double)tblUploadedcdnur1.Compute("Sum(F12)", item[9].ToString() == "" ? "F10 IS NULL" : "F10=" + item[9].ToString());
                                }
                                // The applicable percent comes from F9 here; blank, a single space
                                // or "0" gives a factor of 1.
                                double dblApplicablePct = (item[8].ToString() == "" || item[8].ToString() == " " || item[8].ToString() == "0") ? 1 : Convert.ToDouble(item[8]);
                                // This insert writes the original invoice, the pre-GST flag and
                                // the differential percent but no reason code or place of supply.
                                cmdcdnurGSTR1 = new MySqlCommand("Insert Into formgstr1cdnur (Gstr1Id,Type,NoteType,NoteNum,NoteDate,TotalNoteValue,Rate,IGSTAmt,InvCessAmt,PreGSTRegime,LineNo,TaxableValue,OrginalInvoiceNum,OrginalInvoiceDate,DifferentialPercent) " +
                                                                 "values (@Gstr1Id,@Type,@NoteType,@NoteNum,@NoteDate,@TotalNoteValue,@Rate,@IGSTAmt,@InvCessAmt,@PreGSTRegime,@LineNo,@TaxableValue,@OrginalInvoiceNum,@OrginalInvoiceDate,@DifferentialPercent)", cnGST);
                                cmdcdnurGSTR1.Parameters.AddWithValue("@Gstr1Id", Gstr1Id3);
                                if (item[9].ToString() != "")
                                {
                                    dblRate = item[9].ToString();
                                }
                                else
                                {
                                    dblRate = "0";
                                }
                                cmdcdnurGSTR1.Parameters.AddWithValue("@Type", item[0]);

                                cmdcdnurGSTR1.Parameters.AddWithValue("@OrginalInvoiceNum", item[4]);
                                if (item[5].ToString().Contains("/") || item[5].ToString().Contains("-")) { cmdcdnurGSTR1.Parameters.AddWithValue("@OrginalInvoiceDate", Convert.ToDateTime(item[5])); }
                                else if (string.IsNullOrEmpty(item[5].ToString())) { cmdcdnurGSTR1.Parameters.AddWithValue("@OrginalInvoiceDate", item[5]); }
                                else { cmdcdnurGSTR1.Parameters.AddWithValue("@OrginalInvoiceDate", DateTime.FromOADate(Convert.ToDouble(item[5].ToString()))); }


                                cmdcdnurGSTR1.Parameters.AddWithValue("@NoteNum", item[1]);
                                if (item[2].ToString().Contains("/") || item[2].ToString().Contains("-")) { cmdcdnurGSTR1.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(item[2])); }
                                else if (string.IsNullOrEmpty(item[2].ToString())) { cmdcdnurGSTR1.Parameters.AddWithValue("@NoteDate", item[2]); }
                                else { cmdcdnurGSTR1.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(item[2].ToString()))); }
                                cmdcdnurGSTR1.Parameters.AddWithValue("@NoteType", item[3]);

                                cmdcdnurGSTR1.Parameters.AddWithValue("@PreGSTRegime", item[12]);
                                // IGST = rate × taxable ÷ 100 × factor, e.g. 5 × 400 ÷ 100 × 1 =
                                // 20 when F9 is blank.
                                cmdcdnurGSTR1.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                // The note value comes from F8 in this layout, with a blank cell
                                // written as 0.
                                cmdcdnurGSTR1.Parameters.AddWithValue("@TotalNoteValue", Convert.ToDouble(String.IsNullOrEmpty(item[7].ToString()) ? 0 : item[7]));
                                cmdcdnurGSTR1.Parameters.AddWithValue("@LineNo", P);
                                cmdcdnurGSTR1.Parameters.AddWithValue("@Rate", dblRate);
                                cmdcdnurGSTR1.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                cmdcdnurGSTR1.Parameters.AddWithValue("@InvCessAmt", dblCessAmt);
                                // The differential percent is null where the factor defaulted to
                                // 1, otherwise it is the F9 value.
                                if (item[8].ToString() == "" || item[8].ToString() == " " || item[8].ToString() == "0")
                                {
                                    cmdcdnurGSTR1.Parameters.AddWithValue("@DifferentialPercent", null);
                                }
                                else
                                {
                                    cmdcdnurGSTR1.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(String.IsNullOrEmpty(item[8].ToString()) ? 0 : item[8]));
                                }
                                cmdcdnurGSTR1.ExecuteNonQuery();

                            }
                        }
                    }
                }
                // Commit once every group has been processed.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // A failed rollback is ignored so the error is still logged and marked in
                // strError.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError += "CDNUR,";
                return false;
            }
        }




        #endregion Importing GSTR1 cdnur With DP(Applicable % of Tax Rate) Option =


        #region Importing GSTR1 cdnura



        /// <summary>
        /// To Import GSTR1 cdnura
        /// </summary>
        /// <returns>Data Tables</returns>
        public bool ImpGSTR1cdnura()
        {

            ///To import CDNURA
            IWorksheet wsSellerGSTINB2BAbel = wb.Worksheets["cdnura"];
            // With no export options the sheet's header row stays in the table as an ordinary data
            // row, which is why the imports filter out rows whose F3 holds header text; the
            // columns start at the first used cell.
            DataTable wsSellerGSTINcdnurabel = wsSellerGSTINB2BAbel.ExportDataTable(wsSellerGSTINB2BAbel.UsedRange, ExcelExportDataTableOptions.None);
            // Columns are renamed F1…Fn by position, so every filter like F11 or F9 refers to the
            // nth column of the used range.
            for (int c = 0; c < wsSellerGSTINcdnurabel.Columns.Count; c++)
            {
                wsSellerGSTINcdnurabel.Columns[c].ColumnName = string.Format("F{0}", c + 1);
            }


            // The layout checks are exclusive: a sheet whose F11 header reads 'Applicable %
            // of Tax Rate' imports with the DP variant only.
            if (wsSellerGSTINcdnurabel.Select("F11 = 'Applicable % of Tax Rate'").Length > 0)
            {
                // The chosen import's return value is discarded.
                ImpGSTR1cdnuraWithDP(wsSellerGSTINcdnurabel);
            }
            // The F9 header check picks the delinking layout; any other sheet falls through to
            // the old-layout import.
            else if (wsSellerGSTINcdnurabel.Select("F9 = 'Applicable % of Tax Rate'").Length > 0)
            {
                // As above, only the selected import runs and its result is not used here.
                ImpGSTR1cdnuraWithInvoiceDelinking(wsSellerGSTINcdnurabel);
            }
            else
            {
                // Any sheet without either header text goes to the old-layout cdnura import.
                ImpGSTR1cdnuraOld(wsSellerGSTINcdnurabel);
            }
            // Returns true whatever the chosen import did.
            return true;
        }

        #endregion
    }
}
