/*
 * Reads the cdnr sheet of an Excel workbook through OleDb and writes note lines into the MySQL
 * table formgstr1cdnr, under one FormGstr1 header per client and filing period. The two methods
 * follow the same steps for two column layouts. Each finds or creates the header, opens a
 * transaction and, in replace mode, clears lines not flagged 'U'. It then groups sheet rows by
 * note and by rate, sums taxable value and cess per rate, splits tax into IGST or CGST/SGST, and
 * inserts one line per rate. Both rely on members set elsewhere, such as con, cnGST, TPClientID,
 * filingPeriod, gstin and AppendON, and report failure through their return value, the log and
 * strError.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using MySql.Data.MySqlClient;
using System.Windows;
using Microsoft.Win32;
using System.Dynamic;
using Caliburn.Micro;
using System.Windows.Interactivity;
using System.Linq;
using EvviTo.Controls;
using System.Windows.Controls;

namespace EvviTo
{
    public partial class ImpExTempViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// Imports the older cdnr sheet layout (GSTIN in F1, note number in F4, rate in F9, taxable
        /// value in F10, cess in F11). Returns false and appends "CDNR," to strError on any
        /// failure, after rolling back the delete and the inserts already executed.
        /// </summary>
        public bool ImpGSTR1cdnrOld()
        {
            // tx stays null until the header row exists, so the catch block rolls back only when a
            // transaction was actually begun.
            MySqlTransaction tx = null;
            try
            {
                // Drops blank rows and the sheet's caption row by testing F1, and drops rows
                // without a value in F5; the loops below read rows through the F9 sort, not
                // through this order by.
                da = new OleDbDataAdapter("select * from [cdnr$] Where ([F1] IS NOT NULL AND [F1] <> 'GSTIN/UIN of Recipient') AND([F5] IS NOT NULL) order by [F4]", con);
                da.TableMappings.Add("cdnr$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dt = dbset.Tables[0];
                // Sorting the view by rate puts the distinct groups built from it, and so the
                // inserted lines, in ascending rate order.
                dt.DefaultView.Sort = "F9 Asc";


                // The connection is opened only when it is closed; an open connection is reused
                // and is left open after the import.
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();

                }

                MySqlCommand cmd = new MySqlCommand();
                Object objGstr1Id;
                string str = "";
                int LineNo = 1;

                // ExecuteScalar returns the first Gstr1Id of the ordered result, which is the
                // lowest saved non-GSTR1A header for this client and period, or null when there is
                // none.
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                objGstr1Id = cmd.ExecuteScalar();

                if (objGstr1Id == null)
                {
                    // This insert runs before the transaction begins, so a later rollback leaves
                    // the new FormGstr1 row in place; the trailing LAST_INSERT_ID query makes
                    // ExecuteScalar return the new id.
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
                    objGstr1Id = cmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                // The IS NULL test is needed because a NULL flag makes "<> 'U'" unknown in SQL,
                // and without it lines that were never flagged would survive the delete.
                if (!AppendON)
                {

                    cmd = new MySqlCommand("Delete from formgstr1cdnr where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", objGstr1Id);
                    cmd.ExecuteNonQuery();

                }


                string sql = "Select * from formgstr1cdnr " + " where Gstr1Id=@Gstr1Id";

                cmd = new MySqlCommand(sql, cnGST);

                // Loads the lines left after the delete, or every line in append mode. This
                // snapshot is not refreshed after the inserts below, so the duplicate check only
                // sees rows that existed before this run.
                MySqlDataAdapter msda = new MySqlDataAdapter(sql, cnGST);
                msda.SelectCommand.Parameters.AddWithValue("@Gstr1Id", objGstr1Id);


                DataTable msdbset = new DataTable("formgstr1cdnr");
                msda.Fill(msdbset);
                //there are multiple criteria in foreach. To avoid this assign the filter to filtered table

                DataTable filtered = dt.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6", "F8", "F12");
                double dblQuantity = 0;
                // filtered holds one row per distinct combination of F1, F2, F3, F4, F5, F6, F8
                // and F12, so rate, taxable value, cess and F7 are not part of the key; each pass
                // handles one such group, and dblQuantity receives the Sum(F11) that is stored as
                // InvCessAmt.
                foreach (DataRow item in filtered.Rows)
                {


                    dblRate = "";
                    dblQuantity = 0;
                    dblTaxableVal = 0;
                    // LineNo restarts at 0 whenever this group's note number (F4) differs from the
                    // previous group's, so the first line of a note gets 1. Numbering therefore
                    // depends on whether groups of one note sit next to each other in the
                    // rate-sorted order.
                    if (str.ToString().Trim() != item[3].ToString().Trim())
                    {
                        LineNo = 0;
                    }
                    str = item[3].ToString().Trim();

                    DataRow[] rows;
                    // Rebuilds the group's rows from dt. Optional columns go through Isnull so
                    // that an empty cell matches '', while F4 and F5 are compared directly; all
                    // values are spliced in as quoted text.
                    string strSearch = "Isnull(F1,'')= '" + item[0].ToString() + "' AND Isnull(F2,'')= '" + item[1].ToString() + "'  AND Isnull(F3,'')= '" + item[2] + "' AND F4= '" + item[3]+ "' AND F5= '" + item[4] + "'  AND Isnull(F6,'')= '" + item[5] + "' AND Isnull(F8,'')= '" + item[6] + "' AND Isnull(F12,'')= '" + item[7].ToString() + "'";
                    rows = dt.Select(strSearch, "F9 Asc");
                    // The clone is retyped before any row is added, so F9, F10 and F11 hold
                    // doubles and Compute sums numbers rather than text; ImportRow converts the
                    // values as it copies them.
                    DataTable processed = dt.Clone();
                    processed.Columns["F9"].DataType = typeof(double);
                    processed.Columns["F10"].DataType = typeof(double);
                    processed.Columns["F11"].DataType = typeof(double);

                    foreach (DataRow row in rows)
                        processed.ImportRow(row);

                    foreach (DataRow msDtr in rows)
                    {
                        // This is true only for the first row in the group with a given rate text,
                        // since FindIndex returns the earliest match; e.g. rows with rates 5, 18,
                        // 18 yield lines for rows 0 and 1 only.
                        if (Array.FindIndex(rows, r => r[8].ToString() == msDtr[8].ToString()) == Array.IndexOf(rows, msDtr))
                        {

                            // A line already stored with this recipient GSTIN and note number
                            // blocks every rate of that note, so re-importing a sheet in append
                            // mode adds nothing for notes already present.
                            if (msdbset.Select("CGSTIN = '" + msDtr[0].ToString() + "' AND NoteNum= '" + msDtr[3].ToString() + "'").Length == 0)
                            {



                                // Only the first row of each rate (a blank rate counts as a rate of
                                // its own) makes a line; later rows at that rate are in its sums.
                                LineNo = LineNo + 1;
                                dblRate = msDtr[8].ToString();
                                dblQuantity = 0;
                                dblTaxableVal = 0;

                                // Sums F10 over the group's rows with the same rate; a blank rate
                                // (DBNull, whose ToString is empty) selects F9 IS NULL instead.
                                // Compute yields DBNull when no value is summed, hence the check
                                // before the cast; e.g. two rows at rate 18 with F10 of 600 and
                                // 400 give 1000.
                                if (!Convert.IsDBNull(processed.Compute("Sum(F10)", msDtr[8].ToString() == "" ? "F9 IS NULL" : "F9=" + msDtr[8].ToString())))
                                {
                                    dblTaxableVal = (double)processed.Compute("Sum(F10)", msDtr[8].ToString() == "" ? "F9 IS NULL" : "F9=" + msDtr[8].ToString());
                                }
                                // The same rate filter is applied to F11; the cast to double holds
                                // because processed retyped that column.
                                if (!Convert.IsDBNull(processed.Compute("Sum(F11)", msDtr[8].ToString() == "" ? "F9 IS NULL" : "F9=" + msDtr[8].ToString())))
                                {
                                    dblQuantity = (double)processed.Compute("Sum(F11)", msDtr[8].ToString() == "" ? "F9 IS NULL" : "F9=" + msDtr[8].ToString());
                                }

                                cmd = new MySqlCommand("Insert Into formgstr1cdnr (Gstr1Id,CGSTIN,NoteType,NoteNum,NoteDate,InvoiceNum,InvoiceDate,InvoiceValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,PreGSTRegime,LineNo,TaxableValue,CDNApplicableTo) values (@Gstr1Id,@CGSTIN,@NoteType,@NoteNum,@NoteDate,@InvoiceNum,@InvoiceDate,@InvoiceValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@PreGSTRegime,@LineNo,@TaxableValue,@CDNApplicableTo)", cnGST);
                                cmd.Parameters.AddWithValue("@Gstr1Id", objGstr1Id);

                                // The recipient GSTIN is upper-cased, trimmed and cut to its first
                                // 15 characters.
                                if (msDtr[0].ToString().ToUpper().Trim().Length > 15)
                                {
                                    cmd.Parameters.AddWithValue("@CGSTIN", msDtr[0].ToString().ToUpper().Trim().Substring(0, 15));
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@CGSTIN", msDtr[0].ToString().ToUpper().Trim());
                                }
                                cmd.Parameters.AddWithValue("@InvoiceNum", msDtr[1].ToString().Trim());

                                // A date cell is handled in one of three ways. Text containing '/'
                                // or '-' is parsed by Convert.ToDateTime under the current
                                // culture, and an empty cell is passed through unchanged. Anything
                                // else is read as an OLE Automation serial number by FromOADate,
                                // and a value that fits none of these throws, rolling back the
                                // whole run.
                                if (msDtr[2].ToString().Contains("/") || msDtr[2].ToString().Contains("-"))
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(msDtr[2]));
                                }
                                else if (string.IsNullOrEmpty(msDtr[2].ToString()))
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceDate", msDtr[2]);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(msDtr[2].ToString())));
                                }



                                cmd.Parameters.AddWithValue("@NoteNum", msDtr[3]);
                                // The note date in F5 follows the same three-way rule as the
                                // invoice date.
                                if (msDtr[4].ToString().Contains("/") || msDtr[4].ToString().Contains("-"))
                                {
                                    cmd.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(msDtr[4]));
                                }
                                else if (string.IsNullOrEmpty(msDtr[4].ToString()))
                                {
                                    cmd.Parameters.AddWithValue("@NoteDate", msDtr[4]);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(msDtr[4].ToString())));
                                }

                                // NoteType comes from F6 and PreGSTRegime from F12, both without
                                // conversion.
                                cmd.Parameters.AddWithValue("@NoteType", msDtr[5]);
                                cmd.Parameters.AddWithValue("@PreGSTRegime", msDtr[11]);

                                // Because the sheet query already excludes a null F1, the empty
                                // branch only covers an F1 that reads as an empty string.
                                if (!string.IsNullOrEmpty(msDtr[0].ToString()))
                                {
                                    cmd.Parameters.AddWithValue("@CDNApplicableTo", "B2B");
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@CDNApplicableTo", "");
                                }



                                // A blank rate is used and stored as "0", so such a line gets zero
                                // tax amounts but keeps its taxable value and cess.
                                if (msDtr[8].ToString() != "")
                                {
                                    dblRate = msDtr[8].ToString();
                                }
                                else
                                {
                                    dblRate = "0";
                                }

                                // When F7 has a value, its first two characters are compared with
                                // the first two characters of gstin; a single character is
                                // left-padded with '0', so "7" becomes "07". A match splits the
                                // tax into CGST and SGST, and any other value puts it all in IGST.
                                if (msDtr[6].ToString() != "")
                                {
                                    if (gstin.ToString().Substring(0, 2) == msDtr[6].ToString().PadLeft(2, '0').Substring(0, 2).Trim())
                                    {
                                        cmd.Parameters.AddWithValue("@IGSTAmt", 0);

                                        // Each half is rate/100 × taxable/2; e.g. rate 18 on 1000
                                        // gives CGST 90 and SGST 90.
                                        cmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                        cmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);

                                    }
                                    else
                                    {
                                        // The whole tax goes to IGST; e.g. rate 18 on 1000 gives
                                        // 180.
                                        cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                        cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    }
                                }
                                else if (msDtr[0].ToString().Substring(0, 2) == gstin.ToString().Substring(0, 2).Trim())
                                {

                                    cmd.Parameters.AddWithValue("@IGSTAmt", 0);

                                    cmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                }


                                cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(msDtr[7].ToString()) ? 0 : msDtr[7]));
                                cmd.Parameters.AddWithValue("@LineNo", LineNo);


                                // Rate is stored as the string held in dblRate, which is "0" for a
                                // blank rate.
                                cmd.Parameters.AddWithValue("@Rate", dblRate);
                                cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                cmd.Parameters.AddWithValue("@InvCessAmt", dblQuantity);



                                // The command runs on cnGST while tx is open, so the commit or
                                // rollback below decides whether this line is kept.
                                cmd.ExecuteNonQuery();
                            }

                        }
                    }
                }


                // The commit happens only after every group has been processed, so an exception
                // anywhere earlier discards the delete and all inserts of this run.
                tx.Commit();
                return true;
            }
            catch (Exception sqlEx_t)
            {
                // Errors from the rollback itself are swallowed so that the original exception is
                // still logged. strError accumulates tags, so callers see "CDNR," added to
                // whatever earlier imports wrote.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(sqlEx_t, prgBar);
                strError += "CDNR,";
                return false;
            }
        }

        /// <summary>
        /// Imports the newer cdnr layout. GSTIN is in F1, invoice number and date in F3 and F4,
        /// note number, date and type in F5, F6 and F7, and the column checked against gstin in F9.
        /// Invoice value is in F10, rate in F11, taxable value in F12, cess in F13 and PreGSTRegime
        /// in F14. Apart from these positions and a single combined test before each insert, the
        /// steps, transaction and failure reporting match ImpGSTR1cdnrOld.
        /// </summary>
        public bool ImpGSTR1cdnrNew()
        {
            MySqlTransaction tx = null;
            try
            {
                // The caption and blank rows are dropped by F1 as before, and a row now needs a
                // value in F6.
                da = new OleDbDataAdapter("select * from [cdnr$] Where ([F1] IS NOT NULL AND [F1] <> 'GSTIN/UIN of Recipient') AND([F6] IS NOT NULL) order by [F5]", con);
                da.TableMappings.Add("cdnr$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dt = dbset.Tables[0];
                // Sorting on F11 puts the groups and their matched rows in ascending rate order.
                dt.DefaultView.Sort = "F11 Asc";


                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();

                }

                MySqlCommand cmd = new MySqlCommand();
                Object objGstr1Id;
                string str = "";
                int LineNo = 1;

                // The header is looked up and, if missing, created outside the transaction, as in
                // the older import; every line below uses the returned id.
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                objGstr1Id = cmd.ExecuteScalar();

                if (objGstr1Id == null)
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
                    objGstr1Id = cmd.ExecuteScalar();
                }

                // In replace mode the lines not flagged 'U', including those with a NULL flag, are
                // deleted inside the transaction.
                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {

                    cmd = new MySqlCommand("Delete from formgstr1cdnr where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", objGstr1Id);
                    cmd.ExecuteNonQuery();

                }


                string sql = "Select * from formgstr1cdnr " + " where Gstr1Id=@Gstr1Id";

                cmd = new MySqlCommand(sql, cnGST);

                MySqlDataAdapter msda = new MySqlDataAdapter(sql, cnGST);
                msda.SelectCommand.Parameters.AddWithValue("@Gstr1Id", objGstr1Id);


                // The duplicate check uses this snapshot, taken after the delete and not refreshed
                // by the inserts.
                DataTable msdbset = new DataTable("formgstr1cdnr");
                msda.Fill(msdbset);
                //there are multiple criteria in foreach. To avoid this assign the filter to filtered table

                DataTable filtered = dt.DefaultView.ToTable(true, "F1", "F3", "F4", "F5", "F6", "F7", "F8", "F10", "F14");
                double dblQuantity = 0;
                // Groups are keyed on F1, F3, F4, F5, F6, F7, F8, F10 and F14, leaving F2, F9 and
                // the rate, taxable and cess columns out; item[3] is the note number in F5.
                foreach (DataRow item in filtered.Rows)
                {


                    dblRate = "";
                    dblQuantity = 0;
                    dblTaxableVal = 0;
                    // LineNo restarts at 0 whenever the note number in F5 changes between
                    // consecutive groups, so a note's first line gets 1.
                    if (str.ToString().Trim() != item[3].ToString().Trim())
                    {
                        LineNo = 0;
                    }
                    str = item[3].ToString().Trim();

                    DataRow[] rows;
                    // F5, F6 and F7 are compared directly, while the other key columns go through
                    // Isnull so that empty cells match ''.
                    string strSearch = "Isnull(F1,'')= '" + item[0].ToString() + "' AND Isnull(F3,'')= '" + item[1].ToString() + "'  AND Isnull(F4,'')= '" + item[2] + "' AND F5= '" + item[3] + "' AND F6= '" + item[4] + "' AND F7= '" + item[5] + "' AND Isnull(F8,'')= '" + item[6] + "' AND Isnull(F10,'')= '" + item[7] + "' AND Isnull(F14,'')= '" + item[8].ToString() + "'";
                    rows = dt.Select(strSearch, "F11 Asc");
                    // F11, F12 and F13 are retyped to double before rows are imported, so the
                    // per-rate sums below are numeric.
                    DataTable processed = dt.Clone();
                    processed.Columns["F11"].DataType = typeof(double);
                    processed.Columns["F12"].DataType = typeof(double);
                    processed.Columns["F13"].DataType = typeof(double);

                    foreach (DataRow row in rows)
                        processed.ImportRow(row);

                    foreach (DataRow msDtr in rows)
                    {
                        // Both tests must pass. The row must be the first in the group with its
                        // rate text (F11, index 10), and no stored line may already have this
                        // recipient GSTIN and note number (F5).
                        if (Array.FindIndex(rows, r => r[10].ToString() == msDtr[10].ToString()) == Array.IndexOf(rows, msDtr) && msdbset.Select("CGSTIN = '" + msDtr[0].ToString() + "' AND NoteNum= '" + msDtr[4].ToString() + "'").Length == 0)
                        {



                            LineNo = LineNo + 1;
                            dblRate = msDtr[10].ToString();
                            dblQuantity = 0;
                            dblTaxableVal = 0;

                            if (!Convert.IsDBNull(processed.Compute("Sum(F12)", msDtr[10].ToString() == "" ? "F11 IS NULL" : "F11=" + msDtr[10].ToString())))
                            {
                                // As in the older layout, the stored TaxableValue and the tax
                                // amounts both use this per-rate sum of F12.
                                dblTaxableVal = (double)processed.Compute("Sum(F12)", msDtr[10].ToString() == "" ? "F11 IS NULL" : "F11=" + msDtr[10].ToString());
                            }
                            // The cess sum comes from F13 and is checked for DBNull in the same
                            // way as the taxable value.
                            if (!Convert.IsDBNull(processed.Compute("Sum(F13)", msDtr[10].ToString() == "" ? "F11 IS NULL" : "F11=" + msDtr[10].ToString())))
                            {
                                dblQuantity = (double)processed.Compute("Sum(F13)", msDtr[10].ToString() == "" ? "F11 IS NULL" : "F11=" + msDtr[10].ToString());
                            }


                            cmd = new MySqlCommand("Insert Into formgstr1cdnr (Gstr1Id,CGSTIN,NoteType,NoteNum,NoteDate,InvoiceNum,InvoiceDate,InvoiceValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,PreGSTRegime,LineNo,TaxableValue,CDNApplicableTo) values (@Gstr1Id,@CGSTIN,@NoteType,@NoteNum,@NoteDate,@InvoiceNum,@InvoiceDate,@InvoiceValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@PreGSTRegime,@LineNo,@TaxableValue,@CDNApplicableTo)", cnGST);
                            cmd.Parameters.AddWithValue("@Gstr1Id", objGstr1Id);

                            if (msDtr[0].ToString().ToUpper().Trim().Length > 15)
                            {
                                cmd.Parameters.AddWithValue("@CGSTIN", msDtr[0].ToString().ToUpper().Trim().Substring(0, 15));
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@CGSTIN", msDtr[0].ToString().ToUpper().Trim());
                            }
                            // The invoice number is taken from F3 and the invoice date from F4,
                            // with the same three-way date handling.
                            cmd.Parameters.AddWithValue("@InvoiceNum", msDtr[2].ToString().Trim());

                            if (msDtr[3].ToString().Contains("/") || msDtr[3].ToString().Contains("-"))
                            {
                                cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(msDtr[3]));
                            }
                            else if (string.IsNullOrEmpty(msDtr[3].ToString()))
                            {
                                cmd.Parameters.AddWithValue("@InvoiceDate", msDtr[3]);
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(msDtr[3].ToString())));
                            }



                            cmd.Parameters.AddWithValue("@NoteNum", msDtr[4]);
                            // The note date in F6 follows the same rule; the note type comes from
                            // F7 and PreGSTRegime from F14.
                            if (msDtr[5].ToString().Contains("/") || msDtr[5].ToString().Contains("-"))
                            {
                                cmd.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(msDtr[5]));
                            }
                            else if (string.IsNullOrEmpty(msDtr[5].ToString()))
                            {
                                cmd.Parameters.AddWithValue("@NoteDate", msDtr[5]);
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(msDtr[5].ToString())));
                            }

                            cmd.Parameters.AddWithValue("@NoteType", msDtr[6]);
                            cmd.Parameters.AddWithValue("@PreGSTRegime", msDtr[13]);

                            if (!string.IsNullOrEmpty(msDtr[0].ToString()))
                            {
                                cmd.Parameters.AddWithValue("@CDNApplicableTo", "B2B");
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@CDNApplicableTo", "");
                            }



                            // A blank rate in F11 becomes "0" for both the tax amounts and the
                            // stored Rate.
                            if (msDtr[10].ToString() != "")
                            {
                                dblRate = msDtr[10].ToString();
                            }
                            else
                            {
                                dblRate = "0";
                            }

                            // F9 is trimmed, left-padded to two characters and compared with the
                            // first two characters of gstin. A match gives CGST and SGST of
                            // rate/100 × taxable/2 each, e.g. 30 and 30 for rate 12 on 500;
                            // otherwise the result is an IGST of 60.
                            if (msDtr[8].ToString() != "")
                            {
                                if (gstin.ToString().Substring(0, 2).Trim() == msDtr[8].ToString().Trim().PadLeft(2, '0').Substring(0, 2))
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", 0);

                                    cmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);

                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                }
                            }
                            else if (msDtr[0].ToString().Substring(0, 2).Trim() == gstin.ToString().Substring(0, 2).Trim())
                            {

                                cmd.Parameters.AddWithValue("@IGSTAmt", 0);

                                cmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                cmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                            }


                            // Invoice value is read from F10, and an empty cell becomes 0.
                            cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(msDtr[9].ToString()) ? 0 : msDtr[9]));
                            cmd.Parameters.AddWithValue("@LineNo", LineNo);


                            cmd.Parameters.AddWithValue("@Rate", dblRate);
                            cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            cmd.Parameters.AddWithValue("@InvCessAmt", dblQuantity);



                            cmd.ExecuteNonQuery();
                        }
                    }
                }


                // One commit covers the delete and every insert of this run.
                tx.Commit();
                return true;
            }
            catch (Exception sqlEx_t)
            {
                // On failure the method rolls back if the transaction was begun, logs, appends
                // "CDNR," to strError and returns false.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(sqlEx_t, prgBar);
                strError += "CDNR,";
                return false;
            }
        }
    }
}
