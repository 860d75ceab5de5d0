/*
 * Loads the registered-recipient credit and debit note sheet into formgstr1cdnr rows under one
 * saved GSTR1A header per client and filing period; the sheet's columns have already been renamed
 * by position to F1 onward. Sheet rows are filtered and grouped into notes by their key columns.
 * Each note becomes one stored line per tax rate, with taxable value and cess summed across the
 * note's rows at that rate. Tax comes from rate, summed value and differential percentage, and a
 * state-prefix comparison decides between central and state halves or integrated tax. The caller
 * must set cnGST, TPClientID, filingPeriod, gstin and AppendON; dblRate and dblTaxableVal are
 * instance fields shared with other importers.
 */
using System;
using System.Linq;
using System.Windows;
using System.Data;
using MySql.Data.MySqlClient;
using System.ComponentModel;
using EvviTo.Controls;
using Syncfusion.XlsIO;

namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// Imports credit/debit note rows of the layout with a differential-percentage column into
        /// formgstr1cdnr under the GSTR1A header row for this client and period. Returns false
        /// after logging and adding "CDNR" to strError if anything throws.
        /// </summary>
        public bool ImpGSTR1AcdnrWithDP(DataTable cdnMainTable)
        {
            // Declared outside the try so the catch can roll back; it stays null for failures
            // before BeginTransaction, such as an empty sheet or a failed header lookup, and then
            // no rollback is attempted.
            MySqlTransaction tx = null;
            try
            {
                DataTable newcdnTbl = new DataTable();
                // Keeps rows with a recipient that is not the header text and a filled F6;
                // CopyToDataTable throws when none remain.
                newcdnTbl = cdnMainTable.Select("(F1 IS NOT NULL AND F1 <> 'GSTIN/UIN of Recipient') AND (F6 IS NOT NULL)", "F5").CopyToDataTable();
                // Sorting by the rate column F11 sets the order of the distinct groups built
                // below.
                newcdnTbl.DefaultView.Sort = "F11 Asc";

                // The connection is opened on demand and left open when the method returns,
                // whether it succeeds or fails.
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                MySqlCommand myCommand = new MySqlCommand();
                object gstr1Id;
                // Holds the previous group's note number (F5) so the line counter can tell when a
                // new note starts.
                string strTmp = "";
                int iLineNo = 1;
                // ExecuteScalar yields the first row's id, so with several saved GSTR1A headers
                // the lowest Gstr1Id is reused, and it yields null when there are none.
                myCommand = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                myCommand.Parameters.AddWithValue("@ClientId", TPClientID);
                myCommand.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                gstr1Id = myCommand.ExecuteScalar();
                if (gstr1Id == null)
                {
                    // Runs before the transaction begins, so a header created here remains even if
                    // the import later rolls back; LAST_INSERT_ID hands back the new id in the
                    // same round trip.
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
                    myCommand.Parameters.AddWithValue("@FormName", "GSTR1A");
                    gstr1Id = myCommand.ExecuteScalar();
                }
                // Unless appending, clears this header's rows except those flagged 'U'.
                tx = cnGST.BeginTransaction();
                // In append mode nothing is deleted, and the snapshot check below is what keeps
                // notes already stored from being written again.
                if (!AppendON)
                {
                    myCommand = new MySqlCommand("Delete from formgstr1cdnr where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    myCommand.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                    myCommand.ExecuteNonQuery();
                }
                string strtabel;
                strtabel = "Select * from formgstr1cdnr  where Gstr1Id=@Gstr1Id";
                myCommand = new MySqlCommand(strtabel, cnGST);
                MySqlDataAdapter da = new MySqlDataAdapter(strtabel, cnGST);
                da.SelectCommand.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                // Filled after the delete, so in replace mode it holds only the 'U'-flagged rows
                // that survived.
                DataTable newcdnTblToture = new DataTable("formgstr1cdnr");
                // Snapshot of stored rows used for duplicate checks; rows added during this run
                // are not in it.
                da.Fill(newcdnTblToture);
                // One distinct row per note key, including F14; rate, taxable value and cess are
                // left out so they can be summed per rate.
                DataTable dtCdn = newcdnTbl.DefaultView.ToTable(true, "F1", "F3", "F4", "F5", "F6", "F7", "F8", "F9", "F14");
                // Unlike dblRate and dblTaxableVal, which are instance fields, the cess total is
                // local to this call.
                Double dblCess = 0;

                foreach (DataRow dr in dtCdn.Rows)
                {
                    // The shared rate and value fields are cleared for each group so nothing from
                    // the previous note leaks into this one.
                    dblRate = "";
                    dblCess = 0;
                    dblTaxableVal = 0;

                    // Line numbers restart when the fourth distinct column changes between
                    // consecutive groups.
                    if (strTmp.ToString().Trim() != dr[3].ToString().Trim())
                    {
                        iLineNo = 0;
                    }
                    strTmp = dr[3].ToString().Trim();

                    DataRow[] drList = null;
                    // Filter built from the key values in quotes; quotes inside a cell are
                    // doubled so they stay part of the value.
                    string dtstr = "Isnull(F1,'')= '" + dr[0].ToString().Replace("'", "''") + "' AND Isnull(F3,'')= '" + dr[1].ToString().Replace("'", "''") + "' " +
                                    " AND F4= '" + dr[2].ToString().Replace("'", "''") + "' AND F5= '" + dr[3].ToString().Replace("'", "''") + "' AND F6= '" + dr[4].ToString().Replace("'", "''") + "' " +
                                    " AND F7= '" + dr[5].ToString().Replace("'", "''") + "' AND Isnull(F8,'')= '" + dr[6].ToString().Replace("'", "''") + "' AND F9= '" + dr[7].ToString().Replace("'", "''") + "' " +
                                    " AND Isnull(F14,'')= '" + dr[8].ToString().Replace("'", "''") + "'";
                    // Sorting by F11 keeps the rows of each rate together; the first row at a rate
                    // supplies the cells outside the key, such as the differential percentage in
                    // F10.
                    drList = newcdnTbl.Select(dtstr, "F11 Asc");

                    // Typed copy so Compute can sum F12 and F13 per rate; a non-numeric cell in
                    // those columns makes ImportRow throw.
                    var newcdnNoteTbl = newcdnTbl.Clone();
                    // The columns are retyped before any row is imported; the clone holds only
                    // this group's rows, so the sums cannot pick up other notes.
                    newcdnNoteTbl.Columns["F11"].DataType = typeof(Double);
                    newcdnNoteTbl.Columns["F12"].DataType = typeof(Double);
                    newcdnNoteTbl.Columns["F13"].DataType = typeof(Double);
                    foreach (DataRow dr1 in drList)
                    {
                        newcdnNoteTbl.ImportRow(dr1);
                    }

                    foreach (DataRow drin in drList)
                    {
                        // A line is inserted only for the first row of each rate (a blank rate
                        // counts as a rate of its own).
                        if (Array.FindIndex(drList, r => r[10].ToString() == drin[10].ToString()) == Array.IndexOf(drList, drin))
                        {
                            // Notes already stored for this recipient and note number are skipped.
                            bool boolValRowExists = newcdnTblToture.Select("CGSTIN = '" + drin[0].ToString().Replace("'", "''") + "' AND NoteNum= '" + drin[4].ToString().Replace("'", "''") + "'").Length > 0;
                            // The check runs against the snapshot taken before the loop, so two
                            // groups with the same recipient and note number that differ in
                            // another key column, such as F14, are both inserted.
                            if (!boolValRowExists)
                            {
                                // Incremented only for rows that are actually inserted, so skipped
                                // duplicates leave no gaps in LineNo.
                                iLineNo = iLineNo + 1;
                                dblRate = drin[10].ToString();
                                dblCess = 0;
                                dblTaxableVal = 0;
                                // Sums over the note's rows at this rate: rows of 1000 and 500 at
                                // 12 give a taxable value of 1500.
                                if (!Convert.IsDBNull(newcdnNoteTbl.Compute("Sum(F12)", drin[10].ToString() == "" ? "F11 IS NULL" : "F11=" + drin[10].ToString())))
                                    dblTaxableVal = (double)newcdnNoteTbl.Compute("Sum(F12)", drin[10].ToString() == "" ? "F11 IS NULL" : "F11=" + drin[10].ToString());
                                // Compute runs twice per sum, once to test for DBNull and once to
                                // read the value; a rate of "12" builds the filter F11=12, which
                                // is compared as a number against the typed column.
                                if (!Convert.IsDBNull(newcdnNoteTbl.Compute("Sum(F13)", drin[10].ToString() == "" ? "F11 IS NULL" : "F11=" + drin[10].ToString())))
                                    dblCess = (double)newcdnNoteTbl.Compute("Sum(F13)", drin[10].ToString() == "" ? "F11 IS NULL" : "F11=" + drin[10].ToString());

                                // The cell value itself is the multiplier, so a cell of 0.65 turns
                                // an integrated tax of 180 into 117; a non-numeric cell throws and
                                // ends the whole import.
                                double dblApplicablePct = (drin[9].ToString() == "" || drin[9].ToString() == " " || drin[9].ToString() == "0") ? 1 : Convert.ToDouble(drin[9]);
                                myCommand = new MySqlCommand("Insert Into formgstr1cdnr (Gstr1Id,CGSTIN,NoteType,NoteNum,NoteDate,InvoiceNum,InvoiceDate,InvoiceValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,PreGSTRegime,LineNo,TaxableValue,CDNApplicableTo,DifferentialPercent) values (@Gstr1Id,@CGSTIN,@NoteType,@NoteNum,@NoteDate,@InvoiceNum,@InvoiceDate,@InvoiceValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@PreGSTRegime,@LineNo,@TaxableValue,@CDNApplicableTo,@DifferentialPercent)", cnGST);
                                myCommand.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                                // Recipient identifiers are upper-cased, trimmed and cut to at
                                // most 15 characters; the untrimmed cell is still used for the
                                // duplicate check and the state-prefix comparison below.
                                if (drin[0].ToString().ToUpper().Trim().Length > 15)
                                {
                                    myCommand.Parameters.AddWithValue("@CGSTIN", drin[0].ToString().ToUpper().Trim().Substring(0, 15));
                                }
                                else
                                {
                                    myCommand.Parameters.AddWithValue("@CGSTIN", drin[0].ToString().ToUpper().Trim());
                                }
                                myCommand.Parameters.AddWithValue("@InvoiceNum", drin[2].ToString().Trim());
                                // Text dates with '/' or '-' are parsed; numbers are read as Excel
                                // serial dates; empty cells are passed through as they are.
                                if (drin[3].ToString().Contains("/") || drin[3].ToString().Contains("-"))
                                {
                                    // Parsed with the current culture, so the reading of a
                                    // day-first or month-first text date depends on the machine's
                                    // settings, and an unparseable one throws.
                                    myCommand.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(drin[3]));
                                }
                                else if (string.IsNullOrEmpty(drin[3].ToString()))
                                {
                                    myCommand.Parameters.AddWithValue("@InvoiceDate", drin[3]);
                                }
                                else
                                {
                                    // Text that has no separator and is not a number throws here
                                    // and rolls back the import.
                                    myCommand.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(drin[3].ToString())));
                                }
                                // Unlike the invoice number, the note number is stored untrimmed,
                                // as the raw cell value.
                                myCommand.Parameters.AddWithValue("@NoteNum", drin[4]);
                                if (drin[5].ToString().Contains("/") || drin[5].ToString().Contains("-"))
                                {
                                    myCommand.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(drin[5]));
                                }
                                else if (string.IsNullOrEmpty(drin[5].ToString()))
                                {
                                    myCommand.Parameters.AddWithValue("@NoteDate", drin[5]);
                                }
                                else
                                {
                                    myCommand.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(drin[5].ToString())));
                                }
                                myCommand.Parameters.AddWithValue("@NoteType", drin[6]);
                                myCommand.Parameters.AddWithValue("@PreGSTRegime", drin[13]);
                                // The sheet filter already requires F1 to be non-null, so the
                                // empty branch is reached only for an empty-string recipient.
                                if (!string.IsNullOrEmpty(drin[0].ToString()))
                                {
                                    myCommand.Parameters.AddWithValue("@CDNApplicableTo", "B2B");
                                }
                                else
                                {
                                    myCommand.Parameters.AddWithValue("@CDNApplicableTo", "");
                                }
                                // Rate is fixed after the tax has already been computed from it,
                                // so "0" applies only to the stored Rate.
                                if (drin[10].ToString() != "")
                                {
                                    dblRate = drin[10].ToString();
                                }
                                else
                                {
                                    dblRate = "0";
                                }
                                // A place of supply matching our GSTIN's state prefix splits the
                                // tax in half: 12 on 1500 gives 90 central and 90 state. Otherwise
                                // it is all IGST (180).
                                if (drin[7].ToString() != "")
                                {
                                    // The first two characters of gstin are compared with the
                                    // place of supply after padding, so a cell of "7" is compared
                                    // as "07".
                                    if (gstin.ToString().Substring(0, 2).Trim() == drin[7].ToString().Trim().PadLeft(2, '0').Substring(0, 2))
                                    {
                                        myCommand.Parameters.AddWithValue("@IGSTAmt", 0);
                                        myCommand.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2) * dblApplicablePct);
                                        myCommand.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2) * dblApplicablePct);
                                    }
                                    else
                                    {
                                        myCommand.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal / 100) * dblApplicablePct);
                                        myCommand.Parameters.AddWithValue("@CGSTAmt", 0);
                                        myCommand.Parameters.AddWithValue("@SGSTAmt", 0);
                                    }
                                }
                                else if (drin[0].ToString().Substring(0, 2).Trim() == gstin.ToString().Substring(0, 2).Trim())
                                {
                                    // With no place of supply, the recipient's own first two
                                    // characters decide the split; a recipient shorter than two
                                    // characters makes Substring throw.
                                    myCommand.Parameters.AddWithValue("@IGSTAmt", 0);
                                    myCommand.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2) * dblApplicablePct);
                                    myCommand.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2) * dblApplicablePct);
                                }
                                else
                                {
                                    myCommand.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal / 100) * dblApplicablePct);
                                    myCommand.Parameters.AddWithValue("@CGSTAmt", 0);
                                    myCommand.Parameters.AddWithValue("@SGSTAmt", 0);
                                }
                                // A blank invoice value is stored as 0; anything else must convert
                                // to a number or the import fails.
                                myCommand.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(drin[8].ToString()) ? 0 : drin[8]));
                                myCommand.Parameters.AddWithValue("@LineNo", iLineNo);
                                // Stored as the text of the rate, "0" when blank, which is the
                                // same value the tax amounts above were computed from.
                                myCommand.Parameters.AddWithValue("@Rate", dblRate);
                                myCommand.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                myCommand.Parameters.AddWithValue("@InvCessAmt", dblCess);
                                // Blank, space or "0" stores NULL as the differential percentage.
                                if (drin[9].ToString() == "" || drin[9].ToString() == " " || drin[9].ToString() == "0")
                                {
                                    myCommand.Parameters.AddWithValue("@DifferentialPercent", null);
                                }
                                else
                                {
                                    myCommand.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(drin[9].ToString()) ? 0 : drin[9]));
                                }
                                // Each insert runs on the shared connection while the transaction
                                // is open, so nothing is final until the commit after all groups.
                                myCommand.ExecuteNonQuery();
                            }
                        }
                    }
                }
                // Committing only after every group means one bad row discards the delete and
                // every line inserted in this call.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rollback errors are swallowed so that logging and the error tag still happen.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // strError builds up a comma-separated list of failed section names, so several
                // importers can report into the same string.
                strError = strError + "CDNR" + ",";
                return false;
            }
        }
    }
}
