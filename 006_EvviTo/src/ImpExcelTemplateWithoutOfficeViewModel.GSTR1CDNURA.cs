/*
 * Imports the GSTR1 CDNURA (credit/debit notes) sheet rows into the formgstr1cdnura table, and
 * sends the "exp" sheet to one of several export readers. There are three CDNURA readers, one for
 * each spreadsheet column layout, and they all follow the same path. Each one drops rows without
 * data, finds or creates the FormGstr1 header row for the client and filing period, and opens a
 * transaction. Unless AppendON is set, it then clears earlier rows, groups the sheet rows by note
 * header and then by rate, and inserts one row per rate with summed amounts. It commits at the
 * end, or rolls back on any exception. All of them share the class state cnGST, TPClientID,
 * filingPeriod, gstin, AppendON, dblRate, dblTaxableVal, strError and prgBar.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Data;
using MySql.Data.MySqlClient;
using EvviTo.Controls;
using EvviTo.Controls.Common;



namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, INotifyPropertyChanged
    {
        #region CDNURA
        /// <summary>
        /// Reads the layout where F1 is type, F2 original note number, F3 original note date, F4
        /// note number, F5 note date, F6 note type, F7 place of supply, F8 total note value, F9
        /// applicable percentage, F10 rate, F11 taxable value and F12 cess. Returns true after a
        /// commit, and false after any exception.
        /// </summary>
        public bool ImpGSTR1cdnuraWithInvoiceDelinking(DataTable cdnuraMainTable)
        {
            // Stays null until the transaction begins, so the catch block knows whether there is
            // anything to roll back.
            MySqlTransaction tx = null;
            try
            {
                DataTable cdnuraFiltered = new DataTable();
                // Keeps rows that have F1 and F5, and drops the row whose F5 holds the column
                // caption 'Revised Note Date'. CopyToDataTable throws when no row is left, so an
                // empty sheet reaches the catch block with tx still null and returns false.
                cdnuraFiltered = cdnuraMainTable.Select("F1 IS NOT NULL AND (F5 IS NOT NULL AND F5 <> 'Revised Note Date')", "F4").CopyToDataTable();
                // Sorting the view by rate makes both the distinct headers below and the rows they
                // select come out in rate order.
                cdnuraFiltered.DefaultView.Sort = "F10 Asc";
                // Opens the connection only if it is closed, and never closes it here.
                if (cnGST.State == System.Data.ConnectionState.Closed)
                    cnGST.Open();
                MySqlCommand cmd = new MySqlCommand();
                object o;
                string noteNum = "";
                int hdrLineNo = 0;
                // ExecuteScalar returns the first column of the first row, so when several saved
                // non-GSTR1A rows match this client and period, the smallest Gstr1Id wins.
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=" + TPClientID + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                o = cmd.ExecuteScalar();
                // When no header exists, one is created as a GSTR1 form with zero turnovers and
                // blank version, hash and mode fields, and LAST_INSERT_ID puts the new id into o.
                // This insert runs before the transaction begins, so it stays even when the later
                // rollback runs.
                if (o == null)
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
                    o = cmd.ExecuteScalar();
                }

                // The delete and every insert below run while this transaction is open, and the
                // commit happens only after all headers are done.
                tx = cnGST.BeginTransaction();
                // Replace mode: every row of this return is removed except those flagged 'U'. The
                // IS NULL test is needed because a null flag does not satisfy the <> comparison.
                if (!AppendON)
                {
                    cmd = new MySqlCommand("Delete from formgstr1cdnura where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", o);
                    cmd.ExecuteNonQuery();
                }

                // Loads whatever survived the delete. The note-number check further down uses this
                // snapshot, so notes inserted during this run are not in it.
                string strCDNURASel = "Select * from formgstr1cdnura  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(strCDNURASel, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", o);
                MySqlDataAdapter adpterCDNURA = new MySqlDataAdapter(cmd);
                DataTable dtCDNURA = new DataTable("formgstr1cdnura");
                adpterCDNURA.Fill(dtCDNURA);
                // Distinct combinations of F1 to F8 form the note headers. Because the view is
                // sorted by rate, headers appear in the order of their first rate.
                DataTable cdnuraDistinctHdr = cdnuraFiltered.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F8");
                double dblCessAmt = 0;


                foreach (DataRow dRow in cdnuraDistinctHdr.Rows)
                {
                    // dblRate and dblTaxableVal are class fields, and they are reset for each
                    // header together with the local cess total.
                    dblRate = "";
                    dblCessAmt = 0;
                    dblTaxableVal = 0;
                    // The line counter restarts only when this header's note number differs from
                    // the previous header's. Consecutive headers for the same note keep counting.
                    if (noteNum.ToString().Trim() != dRow[3].ToString().Trim())
                    {
                        hdrLineNo = 0;
                    }
                    noteNum = dRow[3].ToString().Trim();

                    DataRow[] allCDNURASel;
                    // Isnull turns null cells into '' so they match header values, because a
                    // DBNull header cell concatenates as an empty string. F5 needs no Isnull since
                    // the first filter already removed null F5 rows.
                    string cdnuraFilterStr = "Isnull(F1,'')= '" + dRow[0].ToString() + "' AND Isnull(F2,'')= '" + dRow[1].ToString() + "'  AND Isnull(F3,'')= '" + dRow[2] + "' AND Isnull(F4,'')= '" + dRow[3] +
                            "' AND F5 = '" + dRow[4] + "' AND Isnull(F6,'')= '" + dRow[5] + "' AND Isnull(F7,'')= '" + dRow[6] + "' AND Isnull(F8,'')= '" + dRow[7] + "'";

                    allCDNURASel = cdnuraFiltered.Select(cdnuraFilterStr, "F10 Asc");

                    // dt2 holds only this header's rows, with rate, taxable value and cess typed
                    // as double. Compute therefore sums numbers, and "F10=18" compares
                    // numerically.
                    DataTable dt2 = cdnuraFiltered.Clone();
                    dt2.Columns["F10"].DataType = typeof(double);
                    dt2.Columns["F11"].DataType = typeof(double);
                    dt2.Columns["F12"].DataType = typeof(double);
                    foreach (System.Data.DataRow dRow1 in allCDNURASel)
                    {
                        dt2.ImportRow(dRow1);
                    }


                    foreach (DataRow dr in allCDNURASel)
                    {
                        // Only the first row of each rate is inserted, so each rate gives one
                        // insert whose amounts are sums over all rows at that rate. A blank rate
                        // counts as a rate of its own.
                        if (allCDNURASel.First(r => r[9].ToString() == dr[9].ToString()) == dr)
                        {
                            // A note number already present in the stored snapshot is skipped
                            // entirely, so notes kept from earlier data are never inserted twice.
                            DataRow[] selRow = dtCDNURA.Select("NoteNum= '" + dr[3].ToString() + "'");
                            if (selRow.Length == 0)
                            {
                                hdrLineNo += 1;
                                dblRate = dr[9].ToString();
                                dblCessAmt = 0;
                                dblTaxableVal = 0;
                                // Compute returns DBNull when no row matches or every value is
                                // null, and the amount then stays 0. For example, two rows at rate
                                // 18 with taxable values 100 and 50 give 150.
                                if (!Convert.IsDBNull(dt2.Compute("Sum(F11)", dr[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr[9].ToString())))
                                {
                                    dblTaxableVal = Convert.ToDouble(dt2.Compute("Sum(F11)", dr[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr[9].ToString()));
                                }
                                if (!Convert.IsDBNull(dt2.Compute("Sum(F12)", dr[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr[9].ToString())))
                                {
                                    dblCessAmt = Convert.ToDouble(dt2.Compute("Sum(F12)", dr[9].ToString() == "" ? "F10 IS NULL" : "F10=" + dr[9].ToString()));
                                }
                                cmd = new MySqlCommand("Insert Into formgstr1cdnura (Gstr1Id,Type,NoteType,OriginalNoteNum,OriginalNoteDate,NoteNum,NoteDate," +
                                    "TotalNoteValue,Rate,IGSTAmt,InvCessAmt,PlaceOfSupply,LineNo,TaxableValue,DifferentialPercent) " +
                                    "values (@Gstr1Id,@Type,@NoteType,@OriginalNoteNum,@OriginalNoteDate,@NoteNum,@NoteDate,@TotalNoteValue,@Rate,@IGSTAmt,@InvCessAmt" +
                                    ",@PlaceOfSupply,@LineNo,@TaxableValue,@DifferentialPercent)", cnGST);

                                cmd.Parameters.AddWithValue("@Gstr1Id", o);
                                if (dr[9].ToString() != "")
                                {
                                    dblRate = dr[9].ToString();
                                }
                                else
                                {
                                    dblRate = "0";
                                }
                                cmd.Parameters.AddWithValue("@Type", dr[0]);
                                cmd.Parameters.AddWithValue("@OriginalNoteNum", dr[1]);
                                // A value containing '/' or '-' is parsed as date text in the
                                // current culture. An empty value is passed through unchanged.
                                // Anything else is read as a spreadsheet serial day number through
                                // FromOADate, so text with neither separator nor number throws and
                                // the whole import rolls back.
                                if (dr[2].ToString().Contains("/") || dr[2].ToString().Contains("-"))
                                {
                                    cmd.Parameters.AddWithValue("@OriginalNoteDate", Convert.ToDateTime(dr[2]));
                                }
                                else if (string.IsNullOrEmpty(dr[2].ToString()))
                                {
                                    cmd.Parameters.AddWithValue("@OriginalNoteDate", dr[2]);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@OriginalNoteDate", DateTime.FromOADate(Convert.ToDouble(dr[2].ToString())));
                                }
                                cmd.Parameters.AddWithValue("@NoteNum", dr[3]);
                                // The note date in F5 follows the same three-way rule as the
                                // original note date.
                                if (dr[4].ToString().Contains("/") || dr[4].ToString().Contains("-"))
                                {
                                    cmd.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(dr[4]));
                                }
                                else if (string.IsNullOrEmpty(dr[4].ToString()))
                                {
                                    cmd.Parameters.AddWithValue("@NoteDate", dr[4]);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(dr[4].ToString())));
                                }

                                cmd.Parameters.AddWithValue("@NoteType", dr[5]);
                                // A cell of exactly "28" is stored as "37". Any other value is
                                // trimmed, left-padded with '0' and cut to two characters, so "7"
                                // becomes "07". A blank cell gives an empty string.
                                if (dr[6].ToString() == "28")
                                {
                                    cmd.Parameters.AddWithValue("@PlaceOfSupply", "37");
                                }
                                else if (dr[6].ToString() != "" && dr[6].ToString() != null)
                                {
                                    cmd.Parameters.AddWithValue("@PlaceOfSupply", dr[6].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@PlaceOfSupply", "");
                                }

                                // IGST is rate times taxable value over 100. For example, rate 18
                                // on 150 gives 27. It uses the summed taxable value, not the
                                // per-row figure, reduced by the differential percentage when one
                                // is given.
                                double dblApplicablePct = (dr[8].ToString() == "" || dr[8].ToString() == " " || dr[8].ToString() == "0") ? 1 : Convert.ToDouble(dr[8]);
                                // When F9 is blank, a single space or "0", the factor is 1.
                                // Otherwise the cell value is used as the multiplier exactly as it
                                // stands.
                                cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble((Convert.ToDouble(dblRate) * dblTaxableVal) / 100 * dblApplicablePct));

                                // The total note value comes from F8, with blank read as 0, and it
                                // is repeated on every rate line of the note.
                                cmd.Parameters.AddWithValue("@TotalNoteValue", Convert.ToDouble(string.IsNullOrEmpty(dr[7].ToString()) ? 0 : dr[7]));
                                cmd.Parameters.AddWithValue("@LineNo", hdrLineNo);
                                cmd.Parameters.AddWithValue("@Rate", dblRate);
                                cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                cmd.Parameters.AddWithValue("@InvCessAmt", dblCessAmt);

                                // DifferentialPercent gets no value under the same blank, space or
                                // "0" test that set the factor to 1, and gets the F9 number
                                // otherwise.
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
                // Reached only if every insert succeeded, so the sheet is stored whole or not at
                // all.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // A rollback failure is swallowed so the original error is still logged with
                // prgBar. "CDNURA," is appended to strError for the caller to report.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError += "CDNURA,";
                return false;
            }
        }

        /// <summary>
        /// Reads the layout where F1 is type, F2 and F3 are original note number and date, F4 and
        /// F5 original invoice number and date, F6 and F7 note number and date, F8 note type, F9
        /// reason code, F11 total note value, F12 rate, F13 taxable value, F14 cess and F15 pre-GST
        /// regime. No differential percentage is stored.
        /// </summary>
        public bool ImpGSTR1cdnuraOld(DataTable cdnuraMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable cdnuraFiltered = new DataTable();
                // The note date in F7 drives the filter here, and the row whose F7 holds the
                // caption 'Revised Note/Refund Voucher date' is dropped. An empty result throws
                // just as in the other readers.
                cdnuraFiltered = cdnuraMainTable.Select("F1 IS NOT NULL AND (F7 IS NOT NULL AND F7 <> 'Revised Note/Refund Voucher date')", "F6").CopyToDataTable();
                // Rate is in F12 in this layout, so the view sorts on it.
                cdnuraFiltered.DefaultView.Sort = "F12 Asc";
                if (cnGST.State == System.Data.ConnectionState.Closed)
                    cnGST.Open();
                MySqlCommand cmd = new MySqlCommand();
                object o;
                string noteNum = "";
                int hdrLineNo = 0;
                // Finds or creates the FormGstr1 header row exactly as
                // ImpGSTR1cdnuraWithInvoiceDelinking does, outside the transaction.
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=" + TPClientID + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                o = cmd.ExecuteScalar();
                if (o == null)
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
                    o = cmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                // Replace mode keeps only rows flagged 'U', the same rule as the other readers.
                if (!AppendON)
                {
                    cmd = new MySqlCommand("Delete from formgstr1cdnura where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", o);
                    cmd.ExecuteNonQuery();
                }

                string strCDNURASel = "Select * from formgstr1cdnura  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(strCDNURASel, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", o);
                MySqlDataAdapter adpterCDNURA = new MySqlDataAdapter(cmd);
                DataTable dtCDNURA = new DataTable("formgstr1cdnura");
                adpterCDNURA.Fill(dtCDNURA);
                // F12 to F14 are left out of the distinct list, so the rate-level rows of one note
                // collapse into a single header, and F15 is kept so the pre-GST flag stays part of
                // it.
                DataTable cdnuraDistinctHdr = cdnuraFiltered.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F8", "F9", "F10", "F11", "F15");
                double dblCessAmt = 0;


                foreach (DataRow dRow in cdnuraDistinctHdr.Rows)
                {
                    dblRate = "";
                    dblCessAmt = 0;
                    dblTaxableVal = 0;
                    // The note number is in F6 here, index 5 of the header row.
                    if (noteNum.ToString().Trim() != dRow[5].ToString().Trim())
                    {
                        hdrLineNo = 0;
                    }
                    noteNum = dRow[5].ToString().Trim();

                    DataRow[] allCDNURASel;
                    // Unlike the first reader, most columns here are compared without Isnull. A
                    // null cell in F2 to F7 never matches, so such rows produce no insert.
                    string cdnuraFilterStr = "Isnull(F1,'')= '" + dRow[0].ToString() + "' AND F2= '" + dRow[1].ToString() + "'  AND F3= '" + dRow[2] + "' AND F4= '" + dRow[3] + "' AND F5= '" + dRow[4] + "' AND F6= '" + dRow[5] +
                            "' AND F7= '" + dRow[6] + "' AND Isnull(F8,'')= '" + dRow[7] + "' AND Isnull(F9,'')= '" + dRow[8] + "' AND Isnull(F10,'')= '" + dRow[9].ToString() + "'AND Isnull(F11,'')= '" + dRow[10] + "' AND Isnull(F15,'')= '" + dRow[11] + "'";

                    allCDNURASel = cdnuraFiltered.Select(cdnuraFilterStr, "F12 Asc");

                    // Rate F12, taxable value F13 and cess F14 are typed double in dt2 so the
                    // per-rate sums below work numerically.
                    DataTable dt2 = cdnuraFiltered.Clone();
                    dt2.Columns["F12"].DataType = typeof(double);
                    dt2.Columns["F13"].DataType = typeof(double);
                    dt2.Columns["F14"].DataType = typeof(double);
                    foreach (System.Data.DataRow dRow1 in allCDNURASel)
                    {
                        dt2.ImportRow(dRow1);
                    }


                    foreach (DataRow dr in allCDNURASel)
                    {
                        // Only the first row holding each F12 rate string goes on to an insert.
                        // Rates are compared as text, so "18" and "18.0" count as different rates.
                        if (allCDNURASel.First(r => r[11].ToString() == dr[11].ToString()) == dr)
                        {
                            // The note number in F6 is checked against the rows that survived the
                            // delete.
                            DataRow[] selRow = dtCDNURA.Select("NoteNum= '" + dr[5].ToString() + "'");
                            if (selRow.Length == 0)
                            {
                                hdrLineNo += 1;
                                dblRate = dr[11].ToString();
                                dblCessAmt = 0;
                                dblTaxableVal = 0;
                                // Sums taxable value and cess over this header's rows at the
                                // current rate, or over rows with a null rate when the rate is
                                // blank.
                                if (!Convert.IsDBNull(dt2.Compute("Sum(F13)", dr[11].ToString() == "" ? "F12 IS NULL" : "F12=" + dr[11].ToString())))
                                {
                                    dblTaxableVal = Convert.ToDouble(dt2.Compute("Sum(F13)", dr[11].ToString() == "" ? "F12 IS NULL" : "F12=" + dr[11].ToString()));
                                }
                                if (!Convert.IsDBNull(dt2.Compute("Sum(F14)", dr[11].ToString() == "" ? "F12 IS NULL" : "F12=" + dr[11].ToString())))
                                {
                                    dblCessAmt = Convert.ToDouble(dt2.Compute("Sum(F14)", dr[11].ToString() == "" ? "F12 IS NULL" : "F12=" + dr[11].ToString()));
                                }
                                cmd = new MySqlCommand("Insert Into formgstr1cdnura (Gstr1Id,Type,NoteType,OriginalNoteNum,OriginalNoteDate,NoteNum,NoteDate,Reasoncode," +
                                    "TotalNoteValue,Rate,IGSTAmt,InvCessAmt,PreGSTRegime,LineNo,TaxableValue,OrginalInvoiceNum,OrginalInvoiceDate) " +
                                    "values (@Gstr1Id,@Type,@NoteType,@OriginalNoteNum,@OriginalNoteDate,@NoteNum,@NoteDate,@ReasonCode,@TotalNoteValue,@Rate,@IGSTAmt,@InvCessAmt" +
                                    ",@PreGSTRegime,@LineNo,@TaxableValue,@OrginalInvoiceNum,@OrginalInvoiceDate)", cnGST);

                                cmd.Parameters.AddWithValue("@Gstr1Id", o);
                                if (dr[11].ToString() != "")
                                {
                                    dblRate = dr[11].ToString();
                                }
                                else
                                {
                                    dblRate = "0";
                                }
                                cmd.Parameters.AddWithValue("@Type", dr[0]);
                                cmd.Parameters.AddWithValue("@OriginalNoteNum", dr[1]);
                                // The original note date in F3, the invoice date in F5 and the
                                // note date in F7 all use the same separator, empty or
                                // serial-number rule.
                                if (dr[2].ToString().Contains("/") || dr[2].ToString().Contains("-"))
                                {
                                    cmd.Parameters.AddWithValue("@OriginalNoteDate", Convert.ToDateTime(dr[2]));
                                }
                                else if (string.IsNullOrEmpty(dr[2].ToString()))
                                {
                                    cmd.Parameters.AddWithValue("@OriginalNoteDate", dr[2]);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@OriginalNoteDate", DateTime.FromOADate(Convert.ToDouble(dr[2].ToString())));
                                }
                                cmd.Parameters.AddWithValue("@OrginalInvoiceNum", dr[3]);
                                if (dr[4].ToString().Contains("/") || dr[4].ToString().Contains("-"))
                                {
                                    cmd.Parameters.AddWithValue("@OrginalInvoiceDate", Convert.ToDateTime(dr[4]));
                                }
                                else if (string.IsNullOrEmpty(dr[4].ToString()))
                                {
                                    cmd.Parameters.AddWithValue("@OrginalInvoiceDate", dr[4]);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@OrginalInvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr[4].ToString())));
                                }
                                cmd.Parameters.AddWithValue("@NoteNum", dr[5]);
                                if (dr[6].ToString().Contains("/") || dr[6].ToString().Contains("-"))
                                {
                                    cmd.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(dr[6]));
                                }
                                else if (string.IsNullOrEmpty(dr[6].ToString()))
                                {
                                    cmd.Parameters.AddWithValue("@NoteDate", dr[6]);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(dr[6].ToString())));
                                }

                                cmd.Parameters.AddWithValue("@NoteType", dr[7]);
                                // The reason code is stored as text from F9, where an empty cell
                                // becomes an empty string.
                                cmd.Parameters.AddWithValue("@ReasonCode", dr[8].ToString());
                                // The pre-GST regime comes from F15 and is passed as the raw cell
                                // value.
                                cmd.Parameters.AddWithValue("@PreGSTRegime", dr[14]);
                                // No percentage factor applies in this layout. For example, rate 5
                                // on a summed taxable value of 200 gives 10.
                                cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble((Convert.ToDouble(dblRate) * dblTaxableVal) / 100));

                                // The total note value is read from F11 here, with blank read as
                                // 0.
                                cmd.Parameters.AddWithValue("@TotalNoteValue", Convert.ToDouble(string.IsNullOrEmpty(dr[10].ToString()) ? 0 : dr[10]));
                                cmd.Parameters.AddWithValue("@LineNo", hdrLineNo);
                                cmd.Parameters.AddWithValue("@Rate", dblRate);
                                cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                cmd.Parameters.AddWithValue("@InvCessAmt", dblCessAmt);
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
                // Commits once all headers are processed, and the method returns true.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rolls back, logs the error and marks CDNURA in strError, the same as the other
                // readers.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError += "CDNURA,";
                return false;
            }
        }

        /// <summary>
        /// Same layout as ImpGSTR1cdnuraOld through F8, except that there is no reason code. F10
        /// holds the total note value and F11 the applicable percentage, while rate, taxable value,
        /// cess and pre-GST regime stay in F12 to F15.
        /// </summary>
        public bool ImpGSTR1cdnuraWithDP(DataTable cdnuraMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable cdnuraFiltered = new DataTable();
                // Filters and sorts with the same captions and columns as ImpGSTR1cdnuraOld.
                cdnuraFiltered = cdnuraMainTable.Select("F1 IS NOT NULL AND (F7 IS NOT NULL AND F7 <> 'Revised Note/Refund Voucher date')", "F6").CopyToDataTable();
                cdnuraFiltered.DefaultView.Sort = "F12 Asc";
                if (cnGST.State == System.Data.ConnectionState.Closed)
                    cnGST.Open();
                MySqlCommand cmd = new MySqlCommand();
                object o;
                string noteNum = "";
                int hdrLineNo = 0;
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=" + TPClientID + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                o = cmd.ExecuteScalar();
                if (o == null)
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
                    o = cmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    cmd = new MySqlCommand("Delete from formgstr1cdnura where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", o);
                    cmd.ExecuteNonQuery();
                }

                string strCDNURASel = "Select * from formgstr1cdnura  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(strCDNURASel, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", o);
                MySqlDataAdapter adpterCDNURA = new MySqlDataAdapter(cmd);
                DataTable dtCDNURA = new DataTable("formgstr1cdnura");
                adpterCDNURA.Fill(dtCDNURA);
                // F11 is not in the distinct list or in the filter below, so rows that differ only
                // in percentage share one header. The percentage used is then the one on the first
                // row at each rate.
                DataTable cdnuraDistinctHdr = cdnuraFiltered.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F8", "F9", "F10", "F15");
                double dblCessAmt = 0;


                foreach (DataRow dRow in cdnuraDistinctHdr.Rows)
                {
                    dblRate = "";
                    dblCessAmt = 0;
                    dblTaxableVal = 0;
                    // Line numbering restarts when the F6 note number changes between consecutive
                    // headers.
                    if (noteNum.ToString().Trim() != dRow[5].ToString().Trim())
                    {
                        hdrLineNo = 0;
                    }
                    noteNum = dRow[5].ToString().Trim();

                    DataRow[] allCDNURASel;
                    string cdnuraFilterStr = "Isnull(F1,'')= '" + dRow[0].ToString() + "' AND F2= '" + dRow[1].ToString() + "'  AND F3= '" + dRow[2] + "' AND F4= '" + dRow[3] + "' AND F5= '" + dRow[4] + "' AND F6= '" + dRow[5] +
                            "' AND F7= '" + dRow[6] + "' AND Isnull(F8,'')= '" + dRow[7] + "' AND Isnull(F9,'')= '" + dRow[8] + "' AND Isnull(F10,'')= '" + dRow[9] + "' AND Isnull(F15,'')= '" + dRow[10] + "'";

                    allCDNURASel = cdnuraFiltered.Select(cdnuraFilterStr, "F12 Asc");

                    // dt2 holds only this header's rows, with F12 to F14 typed double for the
                    // numeric sums.
                    DataTable dt2 = cdnuraFiltered.Clone();
                    dt2.Columns["F12"].DataType = typeof(double);
                    dt2.Columns["F13"].DataType = typeof(double);
                    dt2.Columns["F14"].DataType = typeof(double);
                    foreach (System.Data.DataRow dRow1 in allCDNURASel)
                    {
                        dt2.ImportRow(dRow1);
                    }


                    foreach (DataRow dr in allCDNURASel)
                    {
                        // Selects one representative row per F12 rate string, and that row carries
                        // the percentage and total used below.
                        if (allCDNURASel.First(r => r[11].ToString() == dr[11].ToString()) == dr)
                        {
                            // Skips notes whose number already exists in the stored snapshot.
                            DataRow[] selRow = dtCDNURA.Select("NoteNum= '" + dr[5].ToString() + "'");
                            if (selRow.Length == 0)
                            {
                                hdrLineNo += 1;
                                dblRate = dr[11].ToString();
                                dblCessAmt = 0;
                                dblTaxableVal = 0;
                                if (!Convert.IsDBNull(dt2.Compute("Sum(F13)", dr[11].ToString() == "" ? "F12 IS NULL" : "F12=" + dr[11].ToString())))
                                {
                                    dblTaxableVal = Convert.ToDouble(dt2.Compute("Sum(F13)", dr[11].ToString() == "" ? "F12 IS NULL" : "F12=" + dr[11].ToString()));
                                }
                                if (!Convert.IsDBNull(dt2.Compute("Sum(F14)", dr[11].ToString() == "" ? "F12 IS NULL" : "F12=" + dr[11].ToString())))
                                {
                                    dblCessAmt = Convert.ToDouble(dt2.Compute("Sum(F14)", dr[11].ToString() == "" ? "F12 IS NULL" : "F12=" + dr[11].ToString()));
                                }
                                cmd = new MySqlCommand("Insert Into formgstr1cdnura (Gstr1Id,Type,NoteType,OriginalNoteNum,OriginalNoteDate,NoteNum,NoteDate," +
                                    "TotalNoteValue,Rate,IGSTAmt,InvCessAmt,PreGSTRegime,LineNo,TaxableValue,OrginalInvoiceNum,OrginalInvoiceDate,DifferentialPercent) " +
                                    "values (@Gstr1Id,@Type,@NoteType,@OriginalNoteNum,@OriginalNoteDate,@NoteNum,@NoteDate,@TotalNoteValue,@Rate,@IGSTAmt,@InvCessAmt" +
                                    ",@PreGSTRegime,@LineNo,@TaxableValue,@OrginalInvoiceNum,@OrginalInvoiceDate,@DifferentialPercent)", cnGST);

                                cmd.Parameters.AddWithValue("@Gstr1Id", o);
                                if (dr[11].ToString() != "")
                                {
                                    dblRate = dr[11].ToString();
                                }
                                else
                                {
                                    dblRate = "0";
                                }
                                cmd.Parameters.AddWithValue("@Type", dr[0]);
                                cmd.Parameters.AddWithValue("@OriginalNoteNum", dr[1]);
                                if (dr[2].ToString().Contains("/") || dr[2].ToString().Contains("-"))
                                {
                                    cmd.Parameters.AddWithValue("@OriginalNoteDate", Convert.ToDateTime(dr[2]));
                                }
                                else if (string.IsNullOrEmpty(dr[2].ToString()))
                                {
                                    cmd.Parameters.AddWithValue("@OriginalNoteDate", dr[2]);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@OriginalNoteDate", DateTime.FromOADate(Convert.ToDouble(dr[2].ToString())));
                                }
                                cmd.Parameters.AddWithValue("@OrginalInvoiceNum", dr[3]);
                                if (dr[4].ToString().Contains("/") || dr[4].ToString().Contains("-"))
                                {
                                    cmd.Parameters.AddWithValue("@OrginalInvoiceDate", Convert.ToDateTime(dr[4]));
                                }
                                else if (string.IsNullOrEmpty(dr[4].ToString()))
                                {
                                    cmd.Parameters.AddWithValue("@OrginalInvoiceDate", dr[4]);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@OrginalInvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr[4].ToString())));
                                }
                                cmd.Parameters.AddWithValue("@NoteNum", dr[5]);
                                if (dr[6].ToString().Contains("/") || dr[6].ToString().Contains("-"))
                                {
                                    cmd.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(dr[6]));
                                }
                                else if (string.IsNullOrEmpty(dr[6].ToString()))
                                {
                                    cmd.Parameters.AddWithValue("@NoteDate", dr[6]);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(dr[6].ToString())));
                                }

                                cmd.Parameters.AddWithValue("@NoteType", dr[7]);
                                cmd.Parameters.AddWithValue("@PreGSTRegime", dr[14]);
                                // The factor is 1 when F11 is blank, a single space or "0", and
                                // otherwise the F11 value as it stands.
                                double dblApplicablePct = (dr[10].ToString() == "" || dr[10].ToString() == " " || dr[10].ToString() == "0") ? 1 : Convert.ToDouble(dr[10]);
                                cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble((Convert.ToDouble(dblRate) * dblTaxableVal) / 100 * dblApplicablePct));

                                // The total note value comes from F10 in this layout.
                                cmd.Parameters.AddWithValue("@TotalNoteValue", Convert.ToDouble(string.IsNullOrEmpty(dr[9].ToString()) ? 0 : dr[9]));
                                cmd.Parameters.AddWithValue("@LineNo", hdrLineNo);
                                cmd.Parameters.AddWithValue("@Rate", dblRate);
                                cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                cmd.Parameters.AddWithValue("@InvCessAmt", dblCessAmt);

                                // DifferentialPercent is left without a value in exactly the cases
                                // where the IGST factor was 1.
                                if (dr[10].ToString() == "" || dr[10].ToString() == " " || dr[10].ToString() == "0")
                                {
                                    cmd.Parameters.AddWithValue("@DifferentialPercent", null);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(dr[10].ToString()) ? 0 : dr[10]));
                                }
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
                // All inserts for all headers are committed together here.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Any failure undoes the delete and inserts, logs the error and returns false.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError += "CDNURA,";
                return false;
            }
        }
        #endregion

        // GSTR1 Export Upload

        public bool ImpGSTR1exp()
        {
            // Reads the worksheet named "exp" from the workbook wb.
            Syncfusion.XlsIO.IWorksheet sheetexp = wb.Worksheets["exp"];
            // Exports the sheet's used range, caption row included, which is what lets the
            // captions be searched below.
            DataTable dt_exp = sheetexp.ExportDataTable(sheetexp.UsedRange, Syncfusion.XlsIO.ExcelExportDataTableOptions.None);
            // Renaming columns to F1, F2 and so on by position gives the readers fixed names
            // regardless of the sheet's captions.
            for (int i = 0; i < dt_exp.Columns.Count; i++)
            {
                dt_exp.Columns[i].ColumnName = String.Format("F{0}", i + 1);
            }

            // The layout is chosen from the caption found in column F8, and the 'Applicable % of
            // Tax Rate' check comes first. A sheet that matches neither caption goes to
            // ImpGSTR1expOld.
            if (dt_exp.Select("F8 = 'Applicable % of Tax Rate'").Length != 0)
            {
                ImpGSTR1expWithDP(dt_exp);
            }
            else if (dt_exp.Select("F8 = 'Rate'").Length != 0)
            {
                ImpGSTR1expWithoutDP(dt_exp);
            }
            else
            {
                ImpGSTR1expOld(dt_exp);
            }
            // Returns true whichever reader ran, without looking at that reader's result.
            return true;
        }




    }
}
