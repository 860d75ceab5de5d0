/*
 * Imports credit and debit note rows from three worksheets of an Excel workbook, read through the
 * OLE DB connection con, into the MySQL tables formgstr4cdn, formgstr4cdna and formgstr4cdnur over
 * cnGST. Each method finds or creates the formgstr4 header row for TPClientID and filingPeriod.
 * Inside a transaction it can first clear stored rows not flagged 'U', then groups the sheet rows
 * by note and writes one row per note and distinct rate, with that rate's amounts summed. The
 * methods share the instance fields da, dbset, dblTaxableVal, AppendON and strError, so each call
 * overwrites what the previous one left there. Every method returns true; a failure is reported
 * only through strError and Logger.DBError, after the transaction is rolled back.
 */
using MySql.Data.MySqlClient;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using EvviTo.Controls;

namespace EvviTo
{
    public partial class ImpExTempViewModel : Workspace, INotifyPropertyChanged
    {
        #region 4B and 4C

        /// <summary>
        /// Imports the 5B(CDNR) sheet into formgstr4cdn. Sheet columns by position are F2 CTIN, F3
        /// note number, F4 note date, F5 invoice number, F6 invoice date, F7 PreGSTRegime flag, F8
        /// note type, F9 supply type, F10 reverse charge, F11 note value and F12 rate. F13 to F17
        /// hold the taxable value, IGST, CGST, SGST and cess. The method returns true in every
        /// path, so callers must check strError to detect a failed import.
        /// </summary>
        public Boolean ImpGSTR45BCDNR()
        {
            // Declared outside the try so the catch can reach it. It stays null when the failure
            // comes before BeginTransaction, for example in the header lookup or insert, and then
            // nothing is rolled back.
            MySqlTransaction tx = null;
            try
            {
                // Rows with an empty F2 are dropped at the source. Sorting by F12, the rate,
                // places rows of equal rate next to each other, and the per-rate check further
                // down depends on that.
                da = new OleDbDataAdapter("select * from [5B(CDNR)$] Where[F2] IS NOT NULL order by [F12]", con);
                da.TableMappings.Add("5B(CDNR)$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dt = dbset.Tables[0];

                // The connection may still be open from an earlier import. It is opened only when
                // closed and is left open afterwards.
                if (cnGST.State == System.Data.ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                MySqlCommand cmd = new MySqlCommand();
                // If several saved headers exist for the client and period, ExecuteScalar returns
                // the first row's value, which is the lowest Gstr4Id because of the ORDER BY.
                cmd = new MySqlCommand("Select Gstr4Id from formgstr4 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by Gstr4Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object ID = cmd.ExecuteScalar();

                // When no saved header exists, one is created with zero turnovers, and its id is
                // read back by LAST_INSERT_ID in the same command. This runs before
                // BeginTransaction, so a later rollback does not remove the header.
                if (ID == null)
                {
                    cmd = new MySqlCommand("Insert Into formgstr4 (ClientId,GSTIN,FilingPeriod,ViewMode,GrossTurnOver,CurrentGrossTurnOver) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode,@GrossTurnOver,@CurrentGrossTurnOver);Select LAST_INSERT_ID()", cnGST);
                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    ID = cmd.ExecuteScalar();
                }

                // The delete and every note insert below come after this point, and the catch
                // rolls them back on any exception.
                tx = cnGST.BeginTransaction();
                // In replace mode (AppendON false), stored rows for this header are removed unless
                // their ctlUploadFlag is 'U'. Those rows survive and, through dtMySql, stop the
                // same notes from being imported a second time.
                if (!AppendON)
                {
                    cmd = new MySqlCommand("Delete from formgstr4cdn  where Gstr4Id=@Gstr4Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr4Id", ID);
                    cmd.ExecuteNonQuery();
                }
                // A snapshot of the rows already stored for this header, used only as a duplicate
                // filter. It is not refreshed after each insert, so every rate of one new note
                // still gets written.
                cmd = new MySqlCommand("Select * from formgstr4cdn  where Gstr4Id=@Gstr4Id", cnGST);
                cmd.Parameters.AddWithValue("@Gstr4Id", ID);
                MySqlDataAdapter da1 = new MySqlDataAdapter(cmd);
                DataTable dtMySql = new DataTable("formgstr4cdn");
                da1.Fill(dtMySql);

                // Distinct combinations of the note columns F1 to F11 give one entry per note. For
                // example, three sheet lines of one note that differ only in rate or amounts
                // collapse into a single entry here.
                DataTable dtBill = dt.DefaultView.ToTable(true, new string[] { "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F8", "F9", "F10", "F11" });

                string dblRate = "";
                double dblIncessAmt = 0, dblIgstAmt = 0, dblCgstAmt = 0, dblSgstAmt = 0;

                // Resetting per note keeps one note's amounts and last rate from leaking into the
                // next note.
                foreach (DataRow dRow in dtBill.Rows)
                {
                    dblRate = "";
                    dblIncessAmt = 0;
                    dblTaxableVal = 0;
                    dblIgstAmt = 0;
                    dblCgstAmt = 0;
                    dblSgstAmt = 0;
                    // Skips the sheet's heading rows, recognised by the text in F2, and any row
                    // whose note number in F3 is empty.
                    if (dRow[1].ToString() != "GSTIN of Supplier *" && dRow[1].ToString() != "ctin" && dRow[2].ToString() != "")
                    {
                        // Builds the expression that selects every sheet row belonging to this
                        // note. Isnull turns a null cell into '' so it equals the empty value
                        // taken from the distinct row. F3 to F6 are compared directly, so a note
                        // with a blank date or invoice cell selects nothing.
                        string w = "Isnull(F1,'')= '" + dRow[0] + "' AND Isnull(F2,'')= '" + dRow[1] + "' AND F3= '" + dRow[2] + "' AND F4= '" + dRow[3] + "'  AND F5= '" + dRow[4] + "' AND F6= '" + dRow[5] + "' AND Isnull(F7,'')= '" + dRow[6] + "' AND Isnull(F8,'')= '" +
                        dRow[7] + "' AND Isnull(F9,'')= '" + dRow[8] + "' AND Isnull(F10,'')= '" + dRow[9] + "' AND Isnull(F11,'') = '" + dRow[10].ToString() + "'";

                        DataRow[] dr;
                        dr = dt.Select(w);
                        // Creates an empty copy of the sheet schema with the rate and amount
                        // columns retyped to double. The retyping has to happen before any import,
                        // since a column's type cannot change once the table holds rows. ImportRow
                        // then converts the cell values, so Compute can sum them numerically.
                        DataTable datatable = dt.Clone();
                        datatable.Columns["F12"].DataType = typeof(double);
                        datatable.Columns["F13"].DataType = typeof(double);
                        datatable.Columns["F14"].DataType = typeof(double);
                        datatable.Columns["F15"].DataType = typeof(double);
                        datatable.Columns["F16"].DataType = typeof(double);
                        datatable.Columns["F17"].DataType = typeof(double);
                        foreach (DataRow dRow_ in dr)
                        {
                            datatable.ImportRow(dRow_);
                        }

                        // Comparing each row with the last handled rate gives one insert per rate,
                        // provided equal rates are adjacent: rates 5, 5, 12 give inserts for 5 and
                        // 12. A row with an empty rate is skipped while dblRate is still "". The
                        // dtMySql test skips a note whose CTIN and note number are already stored.
                        foreach (DataRow dr_ in dr)
                        {
                            if (dblRate != dr_[11].ToString() && dtMySql.Select("CTIN = '" + dr_[1].ToString() + "' AND NoteNum= '" + dr_[2].ToString() + "'").Length == 0)
                            {
                                dblRate = dr_[11].ToString();
                                // Sums each amount column over this note's rows that carry the
                                // current rate. For example, taxable values 100 and 200 at rate 5
                                // give dblTaxableVal 300. The sum is DBNull when no matching row
                                // has a value, so each result is tested before the cast.
                                if (!Convert.IsDBNull(datatable.Compute("Sum(F13)", "F12=" + dr_[11].ToString() + "")))
                                {
                                    dblTaxableVal = (double)datatable.Compute("Sum(F13)", "F12=" + dr_[11].ToString() + "");
                                }
                                if (!Convert.IsDBNull(datatable.Compute("Sum(F14)", "F12=" + dr_[11].ToString() + "")))
                                {
                                    dblIgstAmt = (double)datatable.Compute("Sum(F14)", "F12=" + dr_[11].ToString() + "");
                                }
                                if (!Convert.IsDBNull(datatable.Compute("Sum(F15)", "F12=" + dr_[11].ToString() + "")))
                                {
                                    dblCgstAmt = (double)datatable.Compute("Sum(F15)", "F12=" + dr_[11].ToString() + "");
                                }
                                if (!Convert.IsDBNull(datatable.Compute("Sum(F16)", "F12=" + dr_[11].ToString() + "")))
                                {
                                    dblSgstAmt = (double)datatable.Compute("Sum(F16)", "F12=" + dr_[11].ToString() + "");
                                }
                                if (!Convert.IsDBNull(datatable.Compute("Sum(F17)", "F12=" + dr_[11].ToString() + "")))
                                {
                                    dblIncessAmt = (double)datatable.Compute("Sum(F17)", "F12=" + dr_[11].ToString() + "");
                                }

                                // Writes one row for this note and rate, carrying the per-rate
                                // sums computed above.
                                cmd = new MySqlCommand("Insert Into formgstr4cdn (Gstr4Id,CTIN,NoteNum,NoteDate,InvoiceNum,InvoiceDate,NoteType,NoteValue,TaxableValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,SupplyType,ReverseCharge,PreGSTRegime)values (@Gstr4Id,@CTIN,@NoteNum,@NoteDate,@InvoiceNum,@InvoiceDate,@NoteType,@NoteValue,@TaxableValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@SupplyType,@ReverseCharge,@PreGSTRegime)", cnGST);
                                cmd.Parameters.AddWithValue("@Gstr4Id", ID);
                                cmd.Parameters.AddWithValue("@CTIN", dr_[1].ToString().Trim());
                                // Only the exact labels 'Credit Note' and 'Debit Note' map to C
                                // and D. Every other value, blank or not, is stored as an empty
                                // string.
                                string notetype = "";
                                if (dr_[7].ToString() == "Credit Note")
                                {
                                    notetype = "C";
                                }
                                else if (dr_[7].ToString() == "Debit Note")
                                {
                                    notetype = "D";
                                }
                                else if (dr_[7].ToString() == "")
                                {
                                    notetype = "";
                                }
                                cmd.Parameters.AddWithValue("@NoteType", notetype);
                                cmd.Parameters.AddWithValue("@NoteNum", dr_[2]);

                                // Text containing '/' or '-' is parsed by Convert.ToDateTime in
                                // the current culture. An empty cell is passed through unchanged.
                                // Anything else is read as an Excel serial day number through
                                // DateTime.FromOADate, so a non-numeric value throws and the whole
                                // import rolls back.
                                if (dr_[3].ToString().Contains("/") || dr_[3].ToString().Contains("-"))
                                {
                                    cmd.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(dr_[3]));
                                }
                                else if (string.IsNullOrEmpty(dr_[3].ToString()))
                                {
                                    cmd.Parameters.AddWithValue("@NoteDate", dr_[3]);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(dr_[3].ToString())));
                                }

                                cmd.Parameters.AddWithValue("@InvoiceNum", dr_[4]);

                                // The invoice date in F6 is converted by the same three rules as
                                // the note date.
                                if (dr_[5].ToString().Contains("/") || dr_[5].ToString().Contains("-"))
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr_[5]));
                                }
                                else if (string.IsNullOrEmpty(dr_[5].ToString()))
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceDate", dr_[5]);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr_[5].ToString())));
                                }
                                // When the supply type is neither label, @SupplyType is stored as
                                // an empty string.
                                if (dr_[8].ToString() == "Inter State")
                                {
                                    cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                                }
                                else if (dr_[8].ToString() == "Intra State")
                                {
                                    cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@SupplyType", "");
                                }
                                // A value containing Y in any case, such as 'Yes' or 'y', becomes
                                // Y. Blanks and all other text become N.
                                string RC = (dr_[9].ToString().ToUpper().Contains("Y")) ? "Y" : "N";
                                cmd.Parameters.AddWithValue("@ReverseCharge", RC);                             
                                // An empty note value is stored as 0; any other value must convert
                                // to double, or the import fails and rolls back.
                                cmd.Parameters.AddWithValue("@NoteValue", Convert.ToDouble((String.IsNullOrEmpty(dr_[10].ToString())) ? 0 : dr_[10]));
                                // The PreGSTRegime flag in F7 follows the same Y-or-N rule as
                                // reverse charge.
                                string PreGSTRegime = (dr_[6].ToString().ToUpper().Contains("Y")) ? "Y" : "N";
                                cmd.Parameters.AddWithValue("@PreGSTRegime", PreGSTRegime);
                                cmd.Parameters.AddWithValue("@CGSTAmt", dblCgstAmt);
                                cmd.Parameters.AddWithValue("@SGSTAmt", dblSgstAmt);
                                cmd.Parameters.AddWithValue("@IGSTAmt", dblIgstAmt);
                                // The rate is stored as the sheet's text, not as a parsed number.
                                cmd.Parameters.AddWithValue("@Rate", dblRate);
                                cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                cmd.Parameters.AddWithValue("@InvCessAmt", dblIncessAmt);
                                // If a later row fails, rows already inserted and the earlier
                                // delete are rolled back.
                                cmd.ExecuteNonQuery();   
                            }
                        }
                    }
                }                
                // Commits only after every note group has been processed; a single exception
                // anywhere discards the whole sheet.
                tx.Commit();
            }
            catch (Exception ex)
            {
                // Rolls back only if the transaction was started. Any failure of Rollback itself
                // is ignored, so the original exception is the one that gets logged.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // This message is the caller's only sign of failure, because the method still
                // returns true.
                strError = "Error in Importing the excel file.";
            }
            return true;
        }

        /// <summary>
        /// Imports the 5C(CDNRA) sheet into formgstr4cdna by the same flow as ImpGSTR45BCDNR, with
        /// two extra note columns. Columns are F2 CTIN, F3 original note number, F4 original note
        /// date, F5 note number, F6 note date, F7 invoice number, F8 invoice date, F9 PreGSTRegime,
        /// F10 note type, F11 supply type, F12 reverse charge and F13 note value. F14 is the rate,
        /// and F15 to F19 hold the taxable value, IGST, CGST, SGST and cess.
        /// </summary>
        public Boolean ImpGSTR45CCDNRA()
        {
            MySqlTransaction tx = null;
            try
            {
                // Rows with an empty F3 are dropped at the source, and sorting by F14 keeps equal
                // rates adjacent for the per-rate check.
                da = new OleDbDataAdapter("select * from [5C(CDNRA)$] Where[F3] IS NOT NULL order by [F14]", con);
                da.TableMappings.Add("5C(CDNRA)$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dt = dbset.Tables[0];

                if (cnGST.State == System.Data.ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmd = new MySqlCommand();
                cmd = new MySqlCommand("Select Gstr4Id from formgstr4 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by Gstr4Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object ID = cmd.ExecuteScalar();
                // The header row is created outside the transaction, exactly as in the CDNR
                // import.
                if (ID == null)
                {
                    cmd = new MySqlCommand("Insert Into formgstr4 (ClientId,GSTIN,FilingPeriod,ViewMode,GrossTurnOver,CurrentGrossTurnOver) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode,@GrossTurnOver,@CurrentGrossTurnOver);Select LAST_INSERT_ID()", cnGST);
                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    ID = cmd.ExecuteScalar();
                }
                // The delete and the inserts below are the work the catch rolls back.
                tx = cnGST.BeginTransaction();
                // Replace mode clears this header's amended rows except those flagged 'U', which
                // then also act as duplicates below.
                if (!AppendON)
                {
                    cmd = new MySqlCommand("Delete from formgstr4cdna  where Gstr4Id=@Gstr4Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr4Id", ID);
                    cmd.ExecuteNonQuery();
                }
                // A duplicate filter over the stored rows. The DataTable's name plays no part in
                // the Select lookups.
                cmd = new MySqlCommand("Select * from formgstr4cdna  where Gstr4Id=@Gstr4Id", cnGST);
                cmd.Parameters.AddWithValue("@Gstr4Id", ID);
                MySqlDataAdapter da1 = new MySqlDataAdapter(cmd);
                DataTable dtMySql = new DataTable("formgstr4cdn");
                da1.Fill(dtMySql);

                // One entry per note, taken from the distinct values of F1 to F13.
                DataTable dtBill = dt.DefaultView.ToTable(true, new string[] { "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F8", "F9", "F10", "F11", "F12", "F13" });
                string dblRate = "";
                double dblIncessAmt = 0;
                double dblIgstAmt = 0;
                double dblCgstAmt = 0;
                double dblSgstAmt = 0;

                foreach (DataRow dRow in dtBill.Rows)
                {
                    dblRate = "";
                    dblIncessAmt = 0;
                    dblTaxableVal = 0;
                    dblIgstAmt = 0;
                    dblCgstAmt = 0;
                    dblSgstAmt = 0;
                    // Skips heading rows, recognised by the text in F2, and rows with no original
                    // note number in F3.
                    if (dRow[1].ToString() != "Original GSTIN of Supplier *" && dRow[1].ToString() != "ctin" && dRow[2].ToString() != "")
                    {
                        // Columns F3 to F8 are compared without Isnull, so a group with an
                        // empty cell in any of them matches no rows and is silently skipped.
                        string w = "Isnull(F1,'')= '" + dRow[0] + "' AND Isnull(F2,'')= '" + dRow[1] + "' AND F3= '" + dRow[2] + "' AND F4= '" + dRow[3] + "'  AND F5= '" + dRow[4] + "' AND F6= '" + dRow[5] + "' AND F7= '" + dRow[6] + "' AND F8= '" + dRow[7] + "' AND Isnull(F9,'')= '" +
                        dRow[8] + "' AND Isnull(F10,'')= '" + dRow[9] + "' AND Isnull(F11,'') = '" + dRow[10].ToString() + "' AND Isnull(F12,'') = '" + dRow[11].ToString() + "' AND Isnull(F13,'') = '" + dRow[12] + "'";

                        DataRow[] dr;
                        dr = dt.Select(w);
                        // F14 to F19 are retyped before the import so the sums and the rate
                        // comparison in Compute work on doubles.
                        DataTable datatable = dt.Clone();
                        datatable.Columns["F14"].DataType = typeof(double);
                        datatable.Columns["F15"].DataType = typeof(double);
                        datatable.Columns["F16"].DataType = typeof(double);
                        datatable.Columns["F17"].DataType = typeof(double);
                        datatable.Columns["F18"].DataType = typeof(double);
                        datatable.Columns["F19"].DataType = typeof(double);
                        foreach (DataRow dRow_ in dr)
                        {
                            datatable.ImportRow(dRow_);
                        }
                        foreach (DataRow dr_ in dr)
                        {
                            // Duplicates are matched on CTIN and the note number in F5 (dr_[4]),
                            // not on the original note number in F3.
                            if (dblRate != dr_[13].ToString() && dtMySql.Select("CTIN = '" + dr_[1].ToString() + "' AND NoteNum= '" + dr_[4].ToString() + "'").Length == 0)
                            {
                                dblRate = dr_[13].ToString();
                                // Sums the taxable value and the tax columns over this note's rows
                                // whose F14 equals the current rate, each guarded against a DBNull
                                // result.
                                if (!Convert.IsDBNull(datatable.Compute("Sum(F15)", "F14=" + dr_[13].ToString() + "")))
                                {
                                    dblTaxableVal = (double)datatable.Compute("Sum(F15)", "F14=" + dr_[13].ToString() + "");
                                }
                                if (!Convert.IsDBNull(datatable.Compute("Sum(F16)", "F14=" + dr_[13].ToString() + "")))
                                {
                                    dblIgstAmt = (double)datatable.Compute("Sum(F16)", "F14=" + dr_[13].ToString() + "");
                                }
                                if (!Convert.IsDBNull(datatable.Compute("Sum(F17)", "F14=" + dr_[13].ToString() + "")))
                                {
                                    dblCgstAmt = (double)datatable.Compute("Sum(F17)", "F14=" + dr_[13].ToString() + "");
                                }
                                if (!Convert.IsDBNull(datatable.Compute("Sum(F18)", "F14=" + dr_[13].ToString() + "")))
                                {
                                    dblSgstAmt = (double)datatable.Compute("Sum(F18)", "F14=" + dr_[13].ToString() + "");
                                }
                                if (!Convert.IsDBNull(datatable.Compute("Sum(F19)", "F14=" + dr_[13].ToString() + "")))
                                {
                                    dblIncessAmt = (double)datatable.Compute("Sum(F19)", "F14=" + dr_[13].ToString() + "");
                                }

                                cmd = new MySqlCommand("Insert Into formgstr4cdna (Gstr4Id,CTIN,OriginalNoteNum,OriginalNoteDate,NoteNum,NoteDate,InvoiceNum,InvoiceDate,NoteType,NoteValue,TaxableValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,SupplyType,ReverseCharge,PreGSTRegime)values (@Gstr4Id,@CTIN,@OriginalNoteNum,@OriginalNoteDate,@NoteNum,@NoteDate,@InvoiceNum,@InvoiceDate,@NoteType,@NoteValue,@TaxableValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@SupplyType,@ReverseCharge,@PreGSTRegime)", cnGST);
                                cmd.Parameters.AddWithValue("@Gstr4Id", ID);
                                cmd.Parameters.AddWithValue("@CTIN", dr_[1].ToString().Trim());
                                // The original note number and date are stored alongside the
                                // note's own number and date.
                                cmd.Parameters.AddWithValue("@OriginalNoteNum", dr_[2]);
                                // The original note date goes through the same slash-or-dash,
                                // empty, or serial-number handling as the other dates.
                                if (dr_[3].ToString().Contains("/") || dr_[3].ToString().Contains("-"))
                                {
                                    cmd.Parameters.AddWithValue("@OriginalNoteDate", Convert.ToDateTime(dr_[3]));
                                }
                                else if (string.IsNullOrEmpty(dr_[3].ToString()))
                                {
                                    cmd.Parameters.AddWithValue("@OriginalNoteDate", dr_[3]);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@OriginalNoteDate", DateTime.FromOADate(Convert.ToDouble(dr_[3].ToString())));
                                }
                                string notetype = "";
                                // Only 'Credit Note' and 'Debit Note' map to C and D; every other
                                // value is stored as an empty string.
                                if (dr_[9].ToString() == "Credit Note")
                                {
                                    notetype = "C";
                                }
                                else if (dr_[9].ToString() == "Debit Note")
                                {
                                    notetype = "D";
                                }
                                else if (dr_[9].ToString() == "")
                                {
                                    notetype = "";
                                }
                                cmd.Parameters.AddWithValue("@NoteType", notetype);
                                cmd.Parameters.AddWithValue("@NoteNum", dr_[4]);
                                if (dr_[5].ToString().Contains("/") || dr_[5].ToString().Contains("-"))
                                {
                                    cmd.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(dr_[5]));
                                }
                                else if (string.IsNullOrEmpty(dr_[5].ToString()))
                                {
                                    cmd.Parameters.AddWithValue("@NoteDate", dr_[5]);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(dr_[5].ToString())));
                                }
                                cmd.Parameters.AddWithValue("@InvoiceNum", dr_[6]);
                                if (dr_[7].ToString().Contains("/") || dr_[7].ToString().Contains("-"))
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr_[7]));
                                }
                                else if (string.IsNullOrEmpty(dr_[7].ToString()))
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceDate", dr_[7]);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr_[7].ToString())));
                                }
                                // An unmatched supply type is stored as an empty string.
                                if (dr_[10].ToString() == "Inter State")
                                {
                                    cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                                }
                                else if (dr_[10].ToString() == "Intra State")
                                {
                                    cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@SupplyType", "");
                                }
                                // Reverse charge in F12 and the PreGSTRegime flag in F9 become Y
                                // when their text contains Y in any case, and N otherwise.
                                string RC = (dr_[11].ToString().ToUpper().Contains("Y")) ? "Y" : "N";
                                cmd.Parameters.AddWithValue("@ReverseCharge", RC);                              
                                // A blank note value in F13 is stored as 0.
                                cmd.Parameters.AddWithValue("@NoteValue", Convert.ToDouble((String.IsNullOrEmpty(dr_[12].ToString())) ? 0 : dr_[12]));
                                string PreGSTRegime = (dr_[8].ToString().ToUpper().Contains("Y")) ? "Y" : "N";
                                cmd.Parameters.AddWithValue("@PreGSTRegime", PreGSTRegime);
                                cmd.Parameters.AddWithValue("@CGSTAmt", dblCgstAmt);
                                cmd.Parameters.AddWithValue("@SGSTAmt", dblSgstAmt);
                                cmd.Parameters.AddWithValue("@IGSTAmt", dblIgstAmt);
                                cmd.Parameters.AddWithValue("@Rate", dblRate);
                                cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                cmd.Parameters.AddWithValue("@InvCessAmt", dblIncessAmt);
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
                // Commits all notes of the sheet together.
                tx.Commit();
            }
            catch (Exception ex)
            {
                // A rollback failure is swallowed so that the original exception reaches
                // Logger.DBError.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = "Error in Importing the excel file.";
            }
            // Returns true even after an error; strError tells the two cases apart.
            return true;
        }

        /// <summary>
        /// Imports the 5B(CDNUR) sheet into formgstr4cdnur. This sheet has no CTIN column: F1 note
        /// number, F2 note date, F3 invoice number, F4 invoice date, F5 PreGSTRegime, F6 note type,
        /// F7 supply type, F8 InvoiceType, F9 note value and F10 rate. F11 to F15 hold the taxable
        /// value, IGST, CGST, SGST and cess. Unlike the other two imports, intra and inter state
        /// tax amounts are recalculated from the rate and taxable value.
        /// </summary>
        public Boolean ImpGSTR45BCDNUR()
        {
            MySqlTransaction tx = null;
            try
            {
                // Rows with an empty note number in F1 are dropped, and sorting by F10 keeps equal
                // rates adjacent.
                da = new OleDbDataAdapter("select * from [5B(CDNUR)$] Where[F1] IS NOT NULL order by [F10]", con);
                da.TableMappings.Add("5B(CDNUR)$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dt = dbset.Tables[0];

                if (cnGST.State == System.Data.ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmd = new MySqlCommand();
                cmd = new MySqlCommand("Select Gstr4Id from formgstr4 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by Gstr4Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object ID = cmd.ExecuteScalar();
                if (ID == null)
                {
                    cmd = new MySqlCommand("Insert Into formgstr4 (ClientId,GSTIN,FilingPeriod,ViewMode,GrossTurnOver,CurrentGrossTurnOver) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode,@GrossTurnOver,@CurrentGrossTurnOver);Select LAST_INSERT_ID()", cnGST);
                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    ID = cmd.ExecuteScalar();
                }
                // The delete and the inserts below are undone by the catch on any exception.
                tx = cnGST.BeginTransaction();
                // Replace mode clears this header's unregistered-note rows except those flagged
                // 'U'.
                if (!AppendON)
                {
                    cmd = new MySqlCommand("Delete from formgstr4cdnur  where Gstr4Id=@Gstr4Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr4Id", ID);
                    cmd.ExecuteNonQuery();
                }
                // Stored rows used as the duplicate filter. Like the other imports, it is not
                // refreshed while inserting.
                cmd = new MySqlCommand("Select * from formgstr4cdnur  where Gstr4Id=@Gstr4Id", cnGST);
                cmd.Parameters.AddWithValue("@Gstr4Id", ID);
                MySqlDataAdapter da1 = new MySqlDataAdapter(cmd);
                DataTable dtMySql = new DataTable("formgstr4cdnur");
                da1.Fill(dtMySql);

                // One entry per note, taken from the distinct values of F1 to F9.
                DataTable dtData = dt.DefaultView.ToTable(true, new string[] { "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F8", "F9" });

                double dblIncessAmt = 0, dblIgstAmt = 0, dblCgstAmt = 0, dblSgstAmt = 0;

                // dblRate is not declared in this method, so the instance field of that name is
                // used, together with dblTaxableVal, and reset per note.
                foreach (DataRow dRow in dtData.Rows)
                {
                    dblRate = "";
                    dblIncessAmt = 0;
                    dblTaxableVal = 0;
                    dblIgstAmt = 0;
                    dblCgstAmt = 0;
                    dblSgstAmt = 0;
                    // Skips heading rows, recognised by F6 or F1, and any row whose note date in
                    // F2 is empty.
                    if (dRow[5].ToString() != "Document Type *" && dRow[0].ToString() != "nt_num" && dRow[1].ToString() != "")
                    {
                        // F1 to F4 and F6 must be non-null to match, because only F5 and F7 to
                        // F9 are wrapped in Isnull.
                        string w = "F1= '" + dRow[0] + "' AND F2= '" + dRow[1] + "' AND F3= '" + dRow[2] + "' AND F4= '" + dRow[3] + "' AND Isnull(F5,'')= '" + dRow[4] + "' AND F6= '" + dRow[5] + "' AND Isnull(F7,'')= '" + dRow[6] + "' AND Isnull(F8,'')= '" +
                        dRow[7] + "' AND Isnull(F9,'')= '" + dRow[8] + "'";

                        // The selected rows are this note's lines, one or more per rate.
                        DataRow[] dr;
                        dr = dt.Select(w);
                        // F10 to F15 are retyped to double before importing so the filter on F10
                        // and the Sum calls operate on numbers.
                        DataTable datatable = dt.Clone();
                        datatable.Columns["F10"].DataType = typeof(double);
                        datatable.Columns["F11"].DataType = typeof(double);
                        datatable.Columns["F12"].DataType = typeof(double);
                        datatable.Columns["F13"].DataType = typeof(double);
                        datatable.Columns["F14"].DataType = typeof(double);
                        datatable.Columns["F15"].DataType = typeof(double);
                        foreach (DataRow dRow_ in dr)
                        {
                            datatable.ImportRow(dRow_);
                        }
                        foreach (DataRow dr_ in dr)
                        {
                            // With no CTIN, a note is treated as already stored when its note
                            // number alone appears in formgstr4cdnur for this header.
                            if (dblRate != dr_[9].ToString() && dtMySql.Select("NoteNum = '" + dr_[0].ToString() + "'").Length == 0)
                            {
                                dblRate = dr_[9].ToString();
                                // Sums taxable value and tax columns over rows whose F10 matches
                                // the current rate. Here dr_[9] is concatenated directly rather
                                // than through ToString, which yields the same text.
                                if (!Convert.IsDBNull(datatable.Compute("Sum(F11)", "F10=" + dr_[9] + "")))
                                {
                                    dblTaxableVal = (double)datatable.Compute("Sum(F11)", "F10=" + dr_[9] + "");
                                }
                                if (!Convert.IsDBNull(datatable.Compute("Sum(F12)", "F10=" + dr_[9] + "")))
                                {
                                    dblIgstAmt = (double)datatable.Compute("Sum(F12)", "F10=" + dr_[9] + "");
                                }
                                if (!Convert.IsDBNull(datatable.Compute("Sum(F13)", "F10=" + dr_[9] + "")))
                                {
                                    dblCgstAmt = (double)datatable.Compute("Sum(F13)", "F10=" + dr_[9] + "");
                                }
                                if (!Convert.IsDBNull(datatable.Compute("Sum(F14)", "F10=" + dr_[9] + "")))
                                {
                                    dblSgstAmt = (double)datatable.Compute("Sum(F14)", "F10=" + dr_[9] + "");
                                }
                                if (!Convert.IsDBNull(datatable.Compute("Sum(F15)", "F10=" + dr_[9] + "")))
                                {
                                    dblIncessAmt = (double)datatable.Compute("Sum(F15)", "F10=" + dr_[9] + "");
                                }

                                cmd = new MySqlCommand("Insert Into formgstr4cdnur (Gstr4Id,NoteNum,NoteDate,InvoiceNum,InvoiceDate,NoteType,NoteValue,TaxableValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,PreGSTRegime,InvoiceType,SupplyType) values (@Gstr4Id,@NoteNum,@NoteDate,@InvoiceNum,@InvoiceDate,@NoteType,@NoteValue,@TaxableValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@PreGSTRegime,@InvoiceType,@SupplyType)", cnGST);
                                cmd.Parameters.AddWithValue("@Gstr4Id", ID);
                                string notetype = "";
                                if (dr_[5].ToString() == "Credit Note")
                                {
                                    notetype = "C";
                                }
                                else if (dr_[5].ToString() == "Debit Note")
                                {
                                    notetype = "D";
                                }
                                else if (dr_[5].ToString() == "")
                                {
                                    notetype = "";
                                }
                                cmd.Parameters.AddWithValue("@NoteType", notetype);
                                cmd.Parameters.AddWithValue("@NoteNum", dr_[0]);
                                // The note date in F2 uses the same three rules as elsewhere:
                                // parsed text, passed-through empty, or Excel serial number.
                                if (dr_[1].ToString().Contains("/") || dr_[1].ToString().Contains("-"))
                                {
                                    cmd.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(dr_[1]));
                                }
                                else if (string.IsNullOrEmpty(dr_[1].ToString()))
                                {
                                    cmd.Parameters.AddWithValue("@NoteDate", dr_[1]);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(dr_[1].ToString())));
                                }
                                cmd.Parameters.AddWithValue("@InvoiceNum", dr_[2]);
                                if (dr_[3].ToString().Contains("/") || dr_[3].ToString().Contains("-"))
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr_[3]));
                                }
                                else if (string.IsNullOrEmpty(dr_[3].ToString()))
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceDate", dr_[3]);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr_[3].ToString())));
                                }
                                // A blank note value in F9 is stored as 0.
                                cmd.Parameters.AddWithValue("@NoteValue", Convert.ToDouble((String.IsNullOrEmpty(dr_[8].ToString())) ? 0 : dr_[8]));
                                // For 'Intra State', the sheet's tax sums are replaced: IGST is 0
                                // and the tax at the rate is split evenly. For example, rate 18 on
                                // a taxable value of 1000 gives 180, so CGST and SGST are 90 each.
                                if (dr_[6].ToString() == "Intra State")
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                    // dblRate is already non-empty here, because an empty rate
                                    // never passes the rate check above.
                                    dblSgstAmt = ((Convert.ToDouble(dblRate) / 100) * dblTaxableVal) / 2;
                                    dblCgstAmt = ((Convert.ToDouble(dblRate) / 100) * dblTaxableVal) / 2;
                                    cmd.Parameters.AddWithValue("@CGSTAmt", dblCgstAmt);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", dblSgstAmt);
                                    cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                                }
                                else if (dr_[6].ToString() == "Inter State")
                                {
                                    // For 'Inter State', IGST is rate times taxable value divided
                                    // by 100; for example, 18 × 1000 / 100 = 180, with CGST and
                                    // SGST set to 0.
                                    dblIgstAmt = ((Convert.ToDouble(dblRate) * dblTaxableVal) / 100);
                                    cmd.Parameters.AddWithValue("@IGSTAmt", dblIgstAmt);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                                }
                                // For any other supply type, the sheet's summed tax amounts are
                                // kept and SupplyType is stored as an empty string.
                                else
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", dblIgstAmt);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", dblCgstAmt);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", dblSgstAmt);
                                    cmd.Parameters.AddWithValue("@SupplyType", "");
                                }
                                // InvoiceType is stored as the sheet's text, without any mapping.
                                cmd.Parameters.AddWithValue("@InvoiceType", dr_[7].ToString());
                                // Any text containing Y in F5 becomes Y; everything else,
                                // including blank, becomes N.
                                string PreGSTRegime = (dr_[4].ToString().ToUpper().Contains("Y")) ? "Y" : "N";
                                cmd.Parameters.AddWithValue("@PreGSTRegime", PreGSTRegime);
                                // The cess total is always the sheet's sum and is never
                                // recalculated, even for intra and inter state supplies.
                                cmd.Parameters.AddWithValue("@Rate", dblRate);
                                cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                cmd.Parameters.AddWithValue("@InvCessAmt", dblIncessAmt);
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
                // Commits every note of the sheet as one unit.
                tx.Commit();
            }
            catch (Exception ex)
            {
                // Rolls back if the transaction was started and ignores a failed rollback, so the
                // original exception is the one logged.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // The error text is the only failure signal, because the method returns true
                // regardless.
                strError = "Error in Importing the excel file.";
            }
            return true;
        }
        #endregion
    }
}
