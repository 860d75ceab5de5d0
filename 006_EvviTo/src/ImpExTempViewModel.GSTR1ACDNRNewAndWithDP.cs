/*
 * Imports GSTR1A credit and debit note rows into the formgstr1cdnr MySQL table, reading them from
 * the cdnr and cdnra worksheets of a workbook through OleDb. Both cdnr importers follow the same
 * steps. They read the sheet into a DataSet and find or create the 'Saved Data' FormGstr1 header
 * for TPClientID and filingPeriod. They then open a transaction, may clear earlier lines, and
 * write one line per distinct tax rate of each note, with summed taxable value and cess and either
 * a CGST/SGST or an IGST split. ImpGSTR1Acdnra only checks header text in the cdnra sheet and
 * hands off to one of three other importers. The methods share class fields: da, dbset, the
 * workbook connection con, the MySQL connection cnGST, gstin, AppendON, strError, prgBar, and the
 * dblRate and dblTaxableVal working values, which each row loop overwrites.
 */
#region

using System;
using System.ComponentModel;
using System.Data;
using MySql.Data.MySqlClient;
using EvviTo.API;
using EvviTo.Controls;
using EvviTo.Core;
using System.Data.OleDb;

#endregion

namespace EvviTo
{
    public partial class ImpExTempViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// Returns true after committing, or false after any exception, which is logged and
        /// recorded in strError. Columns are read by position: index k of a sheet row is column
        /// F(k+1), as the F11 filters paired with dr[10] show. In this layout F1 is the recipient
        /// GSTIN, F3 and F4 the invoice number and date, F5 and F6 the note number and date, F7 the
        /// note type, F9 the code compared with the GSTIN prefix, F10 the invoice value, F11 the
        /// rate, F12 the taxable value, F13 the cess and F14 the pre-GST flag.
        /// </summary>
        public bool ImpGSTR1AcdnrNew()
        {
            // Declared outside the try so the catch can reach it; it is still null when the
            // failure comes before BeginTransaction, and then nothing is rolled back.
            MySqlTransaction tx = null;
            try
            {

                // Columns are addressed by the generic names F1, F2 and so on. The query skips
                // rows with no F1, the title row whose F1 holds the column caption, and rows with
                // no F6. Fill opens and closes con itself when it is closed.
                da = new OleDbDataAdapter("select * from [cdnr$] Where ([F1] IS NOT NULL AND [F1] <> 'GSTIN/UIN of Recipient') AND([F6] IS NOT NULL) order by [F5]", con);
                da.TableMappings.Add("cdnr$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable tbl = dbset.Tables[0];

                // This view sort by rate sets the order in which the distinct groups below are
                // built.
                tbl.DefaultView.Sort = "F11 Asc";

                // Opens only when closed, so a connection left open by an earlier import is
                // reused; this method never closes it.
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand Cmd = new MySqlCommand();

               

                object gstr1Id;
               
                string InvoiceNum = "";
                int i = 1;


                // ExecuteScalar returns the first column of the first row, so because of the order
                // by, the lowest matching Gstr1Id is used when several headers exist.
                Cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId" +
                                            " and FilingPeriod=@FilingPeriod" +
                                            " and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id" , cnGST);
                Cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                Cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);

                gstr1Id = Cmd.ExecuteScalar();

                // There is no header yet for this client and period. The code creates one with
                // zero turnovers and empty version fields, and reads its new id from
                // LAST_INSERT_ID in the same batch.
                if (gstr1Id == null)
                {
                    Cmd = new MySqlCommand(
                        @"Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    Cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    Cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    Cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    Cmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    Cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    Cmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    Cmd.Parameters.AddWithValue("@AppVersion", "");
                    Cmd.Parameters.AddWithValue("@HashCode", "");
                    Cmd.Parameters.AddWithValue("@AppMode", "");
                    Cmd.Parameters.AddWithValue("@FormName", "GSTR1A");


                    



                    gstr1Id = Cmd.ExecuteScalar();
                }

                // Begun only after the header has been found or created, so a failed import keeps
                // that header row but loses every line change made below.
                tx = cnGST.BeginTransaction();
                // Replace mode clears this header's earlier note lines except those whose
                // ctlUploadFlag is 'U'. With AppendON set, nothing is deleted and the existing
                // lines stay.
                if (AppendON == false)
                {

                    Cmd = new MySqlCommand("Delete from formgstr1cdnr where Gstr1Id=" + gstr1Id + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    Cmd.ExecuteNonQuery();
                }


                string sqlquery = "Select * from formgstr1cdnr  where Gstr1Id=" + gstr1Id + "" ?? "";
                Cmd = new MySqlCommand(sqlquery, cnGST);

                
                // Holds the lines left after the delete, or all lines in append mode. It is read
                // once and not refreshed, so it only blocks notes that existed before this run,
                // never lines the loop itself inserts.
                MySqlDataAdapter tada = new MySqlDataAdapter(sqlquery, cnGST);
                DataTable dtb = new DataTable("formgstr1cdnr");

                tada.Fill(dtb);

                // Each distinct combination of F1, F3 to F8, F10 and F14, taken in the view's rate
                // order, forms a group. F11 to F13 are left out, so rows of one note that differ
                // only in rate, taxable value or cess fall into the same group. F9 is also left
                // out, so its value comes from the first row at each rate.
                DataTable dtbl = tbl.DefaultView.ToTable(true, new string[] { "F1", "F3", "F4", "F5", "F6", "F7", "F8", "F10", "F14" });




                // Cess total for the current line. It is reset for every group and again before
                // each insert.
                Double dblCESS = 0;
                foreach (DataRow row in dtbl.Rows)
                {
                    dblRate = "";
                    dblCESS = 0;
                    dblTaxableVal = 0;
                    // Line numbers restart when the note number F5 differs from the previous
                    // group's. For example, if one group with note 101 writes two rates and the
                    // next group also has note 101, its first line is 3. A later group with note
                    // 102 starts again at 1, because i is set to 0 and then incremented before
                    // each insert.
                    if (InvoiceNum.ToString().Trim() != row[3].ToString().Trim())
                    {
                        i = 0;
                    }

                    InvoiceNum = row[3].ToString().Trim();


                    DataRow[] result;
                    // Finds every sheet row that belongs to this note. Isnull lets blank F1, F4,
                    // F8, F10 and F14 match the empty strings that come from the distinct row.
                    string Wherecond = "Isnull(F1,'')= '" + row[0].ToString() + "' AND F3= '" +
                                                    row[1].ToString() + "'  AND Isnull(F4,'')= '" + row[2] +
                                                    "' AND F5= '" + row[3] + "' AND F6= '" + row[4] +
                                                    "' AND F7= '" + row[5] + "' AND Isnull(F8,'')= '" + row[6] +
                                                    "' AND Isnull(F10,'')= '" + row[7] + "' AND Isnull(F14,'')= '" + row[8].ToString() +
                                                    "'";
                    // Fetches the group's full rows sorted by rate. F3, F5 and F7 are compared
                    // without Isnull, so a group in which one of them is blank selects no rows and
                    // writes no lines.
                    result = tbl.Select(Wherecond, "F11 Asc");

                    // Clone copies only the schema, so the three amount columns can still be
                    // retyped to double before any row is added. ImportRow then converts the cell
                    // values, which lets Compute sum them and compare F11 as numbers. A
                    // non-numeric cell in F11 to F13 makes the import throw, and the method ends
                    // in the catch.
                    DataTable tablecGSTIN = tbl.Clone();

                    tablecGSTIN.Columns["F11"].DataType = typeof(double);
                    tablecGSTIN.Columns["F12"].DataType = typeof(double);
                    tablecGSTIN.Columns["F13"].DataType = typeof(double);

                    foreach (DataRow rows in result)
                    {
                        tablecGSTIN.ImportRow(rows);
                    }

                    // result is sorted by rate, so the first row at each rate is the one that
                    // reaches the insert and supplies the line's identifying fields.
                    foreach (DataRow dr in result)
                    {
                        // This check writes one line per distinct rate within the note (a blank
                        // rate counts as a rate of its own). Later rows with the same rate are
                        // already included in that line's sums.
                        if (Array.FindIndex(result, r => r[10].ToString() == dr[10].ToString()) == Array.IndexOf(result, dr))
                        {


                            // Skips the rate when the snapshot already holds a line with this
                            // recipient and note number. This keeps notes preserved by their
                            // upload flag, or present in append mode, from being written twice.
                            if (dtb.Select("CGSTIN = '" + dr[0].ToString() + "' AND NoteNum= '" + dr[4].ToString() + "'").Length ==
                                0)
                            {
                                // i counts only written lines; a skipped rate does not use up a
                                // line number.
                                i++;
                                dblRate = dr[10].ToString();
                                dblCESS = 0;
                                dblTaxableVal = 0;
                                // Sums F12 and F13 over the group's rows at this rate. For
                                // example, two rows at rate 18 with taxable values 100 and 50 give
                                // dblTaxableVal 150. A blank rate matches the rows whose F11 is
                                // null. When no row matches, Compute returns DBNull and the value
                                // stays 0.
                                if (!Convert.IsDBNull(tablecGSTIN.Compute("Sum(F12)", dr[10].ToString() == "" ? "F11 IS NULL" : "F11=" + dr[10].ToString())))
                                {
                                    dblTaxableVal = (double)tablecGSTIN.Compute("Sum(F12)", dr[10].ToString() == "" ? "F11 IS NULL" : "F11=" + dr[10].ToString());
                                }
                                if (!Convert.IsDBNull(tablecGSTIN.Compute("Sum(F13)", dr[10].ToString() == "" ? "F11 IS NULL" : "F11=" + dr[10].ToString())))
                                {
                                    dblCESS = (double)tablecGSTIN.Compute("Sum(F13)", dr[10].ToString() == "" ? "F11 IS NULL" : "F11=" + dr[10].ToString());
                                }



                                // Writes one line per group and rate. The first row at this rate
                                // supplies the recipient, invoice, note, dates, code and invoice
                                // value; the amounts are the sums just computed.
                                Cmd = new MySqlCommand(
                                    "Insert Into formgstr1cdnr (Gstr1Id,CGSTIN,NoteType,NoteNum,NoteDate,InvoiceNum,InvoiceDate,InvoiceValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,PreGSTRegime,LineNo,TaxableValue,CDNApplicableTo) values (@Gstr1Id,@CGSTIN,@NoteType,@NoteNum,@NoteDate,@InvoiceNum,@InvoiceDate,@InvoiceValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@PreGSTRegime,@LineNo,@TaxableValue,@CDNApplicableTo)",
                                    cnGST);
                                Cmd.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                                // The recipient GSTIN is upper-cased, trimmed and cut to at most
                                // 15 characters.
                                if (dr[0].ToString().ToUpper().Trim().Length > 15)
                                {
                                    Cmd.Parameters.AddWithValue("@CGSTIN", dr[0].ToString().ToUpper().Trim().Substring(0, 15));
                                }
                                else
                                {
                                    Cmd.Parameters.AddWithValue("@CGSTIN", dr[0].ToString().ToUpper().Trim());
                                }
                                Cmd.Parameters.AddWithValue("@InvoiceNum", dr[2].ToString().Trim());
                                // A date that contains '/' or '-' is parsed as text with
                                // Convert.ToDateTime under the current culture. Any other
                                // non-blank value is taken as an OLE Automation serial number and
                                // converted with FromOADate. A blank cell is passed through
                                // unchanged. Text that fits neither form throws and ends in the
                                // catch.
                                if (dr[3].ToString().Contains("/") || dr[3].ToString().Contains("-"))
                                {
                                    Cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr[3]));
                                }
                                else
                                {
                                    if (String.IsNullOrEmpty(dr[3].ToString()))
                                    {
                                        Cmd.Parameters.AddWithValue("@InvoiceDate", dr[3]);
                                    }
                                    else
                                    {
                                        Cmd.Parameters.AddWithValue("@InvoiceDate",
                                            DateTime.FromOADate(Convert.ToDouble(dr[3].ToString())));
                                    }

                                }
                                Cmd.Parameters.AddWithValue("@NoteNum", dr[4]);
                                if (dr[5].ToString().Contains("/") || dr[5].ToString().Contains("-"))
                                {
                                    Cmd.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(dr[5]));
                                }
                                else
                                {
                                    if (String.IsNullOrEmpty(dr[5].ToString()))
                                    {
                                        Cmd.Parameters.AddWithValue("@NoteDate", dr[5]);
                                    }
                                    else
                                    {
                                        Cmd.Parameters.AddWithValue("@NoteDate",
                                            DateTime.FromOADate(Convert.ToDouble(dr[5].ToString())));
                                    }

                                }
                                // The note type is copied as read from F7, and the pre-GST flag
                                // from F14 through index 13.
                                Cmd.Parameters.AddWithValue("@NoteType", dr[6]);
                                Cmd.Parameters.AddWithValue("@PreGSTRegime", dr[13]);

                                // Any recipient GSTIN marks the line as B2B; an empty F1 stores an
                                // empty value.
                                if (!String.IsNullOrEmpty(dr[0].ToString()))
                                {
                                    Cmd.Parameters.AddWithValue("@CDNApplicableTo", "B2B");
                                }
                                else
                                {
                                    Cmd.Parameters.AddWithValue("@CDNApplicableTo", "");
                                }
                                // A blank rate is stored as "0", so its taxes come out as 0, while
                                // the sums above still include the blank-rate rows.
                                if (dr[10].ToString() != "")
                                {
                                    dblRate = dr[10].ToString();
                                }
                                else
                                {
                                    dblRate = "0";
                                }
                                // Decides between a CGST/SGST split and IGST by comparing the
                                // first two characters of the company gstin with a code. The code
                                // is F9 when present, trimmed and left-padded with '0', so "7"
                                // becomes "07". A match splits the tax equally: rate 18 on taxable
                                // 150 gives CGST 13.5 and SGST 13.5. Otherwise the whole 27 goes
                                // to IGST.
                                if (dr[8].ToString() != "")
                                {
                                    if (gstin.ToString().Substring(0, 2).Trim() ==
                                        dr[8].ToString().Trim().PadLeft(2, '0').Substring(0, 2))
                                    {
                                        Cmd.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(0)));
                                        Cmd.Parameters.AddWithValue("@CGSTAmt",
                                            (((Convert.ToDouble(dblRate) / 100) * dblTaxableVal) / 2));
                                        Cmd.Parameters.AddWithValue("@SGSTAmt",
                                            (((Convert.ToDouble(dblRate) / 100) * dblTaxableVal) / 2));
                                    }
                                    else
                                    {
                                        Cmd.Parameters.AddWithValue("@IGSTAmt",
                                            (Convert.ToDouble(dblRate) * dblTaxableVal) / 100);
                                        Cmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(0)));
                                        Cmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(0)));
                                    }

                                }
                                else
                                {
                                    // With F9 blank, the first two characters of the recipient
                                    // GSTIN are compared instead. A recipient value shorter than
                                    // two characters makes Substring throw, and the method ends in
                                    // the catch.
                                    if (dr[0].ToString().Substring(0, 2).Trim() ==
                                        gstin.ToString().Substring(0, 2).Trim())
                                    {
                                        Cmd.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(0)));
                                        Cmd.Parameters.AddWithValue("@CGSTAmt",
                                            (((Convert.ToDouble(dblRate) / 100) * dblTaxableVal) / 2));
                                        Cmd.Parameters.AddWithValue("@SGSTAmt",
                                            (((Convert.ToDouble(dblRate) / 100) * dblTaxableVal) / 2));
                                    }
                                    else
                                    {
                                        Cmd.Parameters.AddWithValue("@IGSTAmt",
                                            (Convert.ToDouble(dblRate) * dblTaxableVal) / 100);
                                        Cmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(0)));
                                        Cmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(0)));
                                    }

                                }
                                // A blank invoice value is stored as 0; any other text must
                                // convert to a number, or the import fails.
                                Cmd.Parameters.AddWithValue("@InvoiceValue",
                                    Convert.ToDouble(String.IsNullOrEmpty(dr[9].ToString()) ? 0 : dr[9]));
                                Cmd.Parameters.AddWithValue("@LineNo", Convert.ToInt32(i));
                                Cmd.Parameters.AddWithValue("@Rate", dblRate);
                                Cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                Cmd.Parameters.AddWithValue("@InvCessAmt", Convert.ToDouble(dblCESS));

                                Cmd.ExecuteNonQuery();


                            }
                        }

                    }
                }

                // Commits only after every group has been handled, and returns true even when
                // every rate was skipped as already present.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // A failure of the rollback itself is swallowed, so the original exception still
                // gets logged.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // Any failure logs the error, adds "CDNR," to the error list and returns false.
                // Lines inserted before the failure are rolled back, and so is the delete.
                Logger.DBError(ex,prgBar);
                strError = strError + "CDNR,";
                return false;
            }


        }

        /// <summary>
        /// Follows the same flow as ImpGSTR1AcdnrNew for a layout with one more column. Here F8 is
        /// the code compared with the GSTIN prefix, F9 the invoice value, and F10 an applicable
        /// percentage that scales every tax amount and is stored as DifferentialPercent. F10 is not
        /// part of the grouping key, so rows of one note that differ in it share a group, and the
        /// first row at each rate supplies the factor.
        /// </summary>
        public bool ImpGSTR1AcdnrWithDP()
        {
            MySqlTransaction tx = null;
            try
            {

                // Uses the same row filter as the other cdnr import.
                da = new OleDbDataAdapter("select * from [cdnr$] Where ([F1] IS NOT NULL AND [F1] <> 'GSTIN/UIN of Recipient') AND([F6] IS NOT NULL) order by [F5]", con);
                da.TableMappings.Add("cdnr$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable tbl = dbset.Tables[0];

                tbl.DefaultView.Sort = "F11 Asc";

                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand Cmd = new MySqlCommand();

                object gstr1Id;
                string InvoiceNum = "";
                int i = 1;
                
                
                Cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId" +
                                            " and FilingPeriod=@FilingPeriod" +
                                            " and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                Cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                Cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);

                gstr1Id = Cmd.ExecuteScalar();
                if (gstr1Id == null)
                {
                    Cmd = new MySqlCommand(
                        @"Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    Cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    Cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    Cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    Cmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    Cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    Cmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    Cmd.Parameters.AddWithValue("@AppVersion", "");
                    Cmd.Parameters.AddWithValue("@HashCode", "");
                    Cmd.Parameters.AddWithValue("@AppMode", "");
                    Cmd.Parameters.AddWithValue("@FormName", "GSTR1A");



                    



                    gstr1Id = Cmd.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    Cmd = new MySqlCommand("Delete from formgstr1cdnr where Gstr1Id=" + gstr1Id  + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    Cmd.ExecuteNonQuery();

                }

                string sqlquery = "Select * from formgstr1cdnr  where Gstr1Id=" + gstr1Id + "" ?? "";
                Cmd = new MySqlCommand(sqlquery, cnGST);

                
                MySqlDataAdapter tada = new MySqlDataAdapter(sqlquery, cnGST);
                DataTable dtb = new DataTable("formgstr1cdnr");

                tada.Fill(dtb);

                // Groups by F1, F3 to F9 and F14, leaving F10 to F13 out of the key.
                DataTable dtbl = tbl.DefaultView.ToTable(true, new string[] { "F1", "F3", "F4", "F5", "F6", "F7", "F8", "F9","F14" });



                        Double dblCESS = 0;
                        foreach (DataRow row in dtbl.Rows)
                        {
                            dblRate = "";
                            dblCESS = 0;
                            dblTaxableVal = 0;
                            // Resets the line numbering whenever the note number F5 changes
                            // between consecutive groups, exactly as in the other cdnr import.
                            if (InvoiceNum.ToString().Trim() != row[3].ToString().Trim())
                            {
                                i = 0;
                            }

                            InvoiceNum = row[3].ToString().Trim();


                            DataRow[] result;
                            // Each value has its single quotes doubled, so a name or note number
                            // containing an apostrophe still forms a valid filter string. F3 is
                            // wrapped in Isnull here, so a group with a blank invoice number still
                            // finds its rows.
                            string Wherecond = "Isnull(F1,'')= '" + row[0].ToString().Replace("'", "''") + "' AND Isnull(F3,'')= '" +
                                               row[1].ToString().Replace("'", "''") + "'  AND Isnull(F4,'')= '" + row[2].ToString().Replace("'", "''") +
                                               "' AND F5= '" + row[3].ToString().Replace("'", "''") + "' AND F6= '" + row[4].ToString().Replace("'", "''") +
                                               "' AND F7= '" + row[5].ToString().Replace("'", "''") + "' AND Isnull(F8,'')= '" + row[6].ToString().Replace("'", "''") +
                                                      "' AND Isnull(F9,'')= '" + row[7].ToString().Replace("'", "''") + "'  AND Isnull(F14,'')= '" + row[8].ToString().Replace("'", "''") +
                                                      "'";
                    // Returns the group's rows in rate order, so the first row at each rate
                    // reaches the insert.
                    result = tbl.Select(Wherecond, "F11 Asc");

                            DataTable tablecGSTIN = tbl.Clone();

                            tablecGSTIN.Columns["F11"].DataType = typeof(double);
                            tablecGSTIN.Columns["F12"].DataType = typeof(double);
                            tablecGSTIN.Columns["F13"].DataType = typeof(double);

                            foreach (DataRow rows in result)
                            {
                                tablecGSTIN.ImportRow(rows);
                            }

                            foreach (DataRow dr in result)
                            {
                                // Writes one line per distinct rate within the note (a blank
                                // rate counts as a rate of its own).
                                if (Array.FindIndex(result, r => r[10].ToString() == dr[10].ToString()) == Array.IndexOf(result, dr))
                                {
                                    // Applies the same check against the snapshot taken before the
                                    // loop, with quotes doubled as in the group filter.
                                    if (dtb.Select("CGSTIN = '" + dr[0].ToString().Replace("'", "''") + "' AND NoteNum= '" + dr[4].ToString().Replace("'", "''") + "'").Length ==
                                0)
                                    {
                                        i++;
                                        dblRate = dr[10].ToString();
                                        dblCESS = 0;
                                        dblTaxableVal = 0;
                                        if (!Convert.IsDBNull(tablecGSTIN.Compute("Sum(F12)", dr[10].ToString() == "" ? "F11 IS NULL" : "F11=" + dr[10].ToString())))
                                        {
                                            dblTaxableVal =
                                                (double)
                                                tablecGSTIN.Compute("Sum(F12)", dr[10].ToString() == "" ? "F11 IS NULL" : "F11=" + dr[10].ToString());
                                        }
                                        if (!Convert.IsDBNull(tablecGSTIN.Compute("Sum(F13)", dr[10].ToString() == "" ? "F11 IS NULL" : "F11=" + dr[10].ToString())))
                                        {
                                            dblCESS = (double) tablecGSTIN.Compute("Sum(F13)", dr[10].ToString() == "" ? "F11 IS NULL" : "F11=" + dr[10].ToString());
                                        }



                                        Cmd = new MySqlCommand(
                                            "Insert Into formgstr1cdnr (Gstr1Id,CGSTIN,NoteType,NoteNum,NoteDate,InvoiceNum,InvoiceDate,InvoiceValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,PreGSTRegime,LineNo,TaxableValue,CDNApplicableTo,DifferentialPercent) values (@Gstr1Id,@CGSTIN,@NoteType,@NoteNum,@NoteDate,@InvoiceNum,@InvoiceDate,@InvoiceValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@PreGSTRegime,@LineNo,@TaxableValue,@CDNApplicableTo,@DifferentialPercent)",
                                            cnGST);
                                        Cmd.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                                        if (dr[0].ToString().ToUpper().Trim().Length > 15)
                                        {
                                            Cmd.Parameters.AddWithValue("@CGSTIN", dr[0].ToString().ToUpper().Trim().Substring(0, 15));
                                        }
                                        else
                                        {
                                            Cmd.Parameters.AddWithValue("@CGSTIN", dr[0].ToString().ToUpper().Trim());
                                        }
                                        Cmd.Parameters.AddWithValue("@InvoiceNum", dr[2].ToString().Trim());
                                        if (dr[3].ToString().Contains("/") || dr[3].ToString().Contains("-"))
                                        {
                                            Cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr[3]));
                                        }
                                        else
                                        {
                                            if (String.IsNullOrEmpty(dr[3].ToString()))
                                            {
                                                Cmd.Parameters.AddWithValue("@InvoiceDate", dr[3]);
                                            }
                                            else
                                            {
                                            Cmd.Parameters.AddWithValue("@InvoiceDate",
                                                DateTime.FromOADate(Convert.ToDouble(dr[3].ToString())));
                                        }

                                        }
                                        Cmd.Parameters.AddWithValue("@NoteNum", dr[4]);
                                        if (dr[5].ToString().Contains("/") || dr[5].ToString().Contains("-"))
                                        {
                                            Cmd.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(dr[5]));
                                        }
                                        else
                                        {
                                            if (String.IsNullOrEmpty(dr[5].ToString()))
                                            {
                                                Cmd.Parameters.AddWithValue("@NoteDate", dr[5]);
                                            }
                                            else
                                            {
                                            Cmd.Parameters.AddWithValue("@NoteDate",
                                                DateTime.FromOADate(Convert.ToDouble(dr[5].ToString())));
                                        }
                                        }
                                        Cmd.Parameters.AddWithValue("@NoteType", dr[6]);
                                        Cmd.Parameters.AddWithValue("@PreGSTRegime", dr[13]);

                                        if (!String.IsNullOrEmpty(dr[0].ToString()))
                                        {
                                            Cmd.Parameters.AddWithValue("@CDNApplicableTo", "B2B");
                                        }
                                        else
                                        {
                                            Cmd.Parameters.AddWithValue("@CDNApplicableTo", "");
                                        }
                                        if (dr[10].ToString() != "")
                                        {
                                            dblRate = dr[10].ToString();
                                        }
                                        else
                                        {
                                            dblRate = "0";
                                        }
                                        // Blank, a single space or "0" means no differential, so
                                        // the factor is 1. Any other value multiplies the taxes
                                        // exactly as given: 0.65 turns an IGST of 27 into 17.55,
                                        // while 65 would multiply it by 65. Text that is not
                                        // numeric throws and ends in the catch.
                                        double dblApplicablePct = (dr[9].ToString() == "" || dr[9].ToString() == " " || dr[9].ToString() == "0") ? 1 : Convert.ToDouble(dr[9]);
                                        // Applies the same intra- or inter-state comparison as the
                                        // other import, using F8 here and the recipient GSTIN
                                        // prefix when F8 is blank.
                                        if (dr[7].ToString() != "")
                                        {
                                            if (gstin.ToString().Substring(0, 2).Trim() ==
                                                dr[7].ToString().Trim().PadLeft(2, '0').Substring(0, 2))
                                            {
                                                Cmd.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(0)));
                                                Cmd.Parameters.AddWithValue("@CGSTAmt",
                                                    (((Convert.ToDouble(dblRate) / 100) * dblTaxableVal) / 2) * dblApplicablePct);
                                                Cmd.Parameters.AddWithValue("@SGSTAmt",
                                                    (((Convert.ToDouble(dblRate) / 100) * dblTaxableVal) / 2) * dblApplicablePct);
                                            }
                                            else
                                            {
                                                Cmd.Parameters.AddWithValue("@IGSTAmt",
                                                    (Convert.ToDouble(dblRate) * dblTaxableVal) / 100 * dblApplicablePct);
                                                Cmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(0)));
                                                Cmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(0)));
                                            }

                                        }
                                        else
                                        {
                                            if (dr[0].ToString().Substring(0, 2).Trim() ==
                                                gstin.ToString().Substring(0, 2).Trim())
                                            {
                                                Cmd.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(0)));
                                                Cmd.Parameters.AddWithValue("@CGSTAmt",
                                                    (((Convert.ToDouble(dblRate) / 100) * dblTaxableVal) / 2) * dblApplicablePct);
                                                Cmd.Parameters.AddWithValue("@SGSTAmt",
                                                    (((Convert.ToDouble(dblRate) / 100) * dblTaxableVal) / 2) * dblApplicablePct);
                                            }
                                            else
                                            {
                                                Cmd.Parameters.AddWithValue("@IGSTAmt",
                                                    (Convert.ToDouble(dblRate) * dblTaxableVal) / 100 * dblApplicablePct);
                                                Cmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(0)));
                                                Cmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(0)));
                                            }

                                        }
                                        // In this layout the invoice value comes from F9; a blank
                                        // value is stored as 0.
                                        Cmd.Parameters.AddWithValue("@InvoiceValue",
                                            Convert.ToDouble(String.IsNullOrEmpty(dr[8].ToString()) ? 0 : dr[8]));
                                        Cmd.Parameters.AddWithValue("@LineNo", Convert.ToInt32(i));
                                        Cmd.Parameters.AddWithValue("@Rate", dblRate);
                                        Cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                        Cmd.Parameters.AddWithValue("@InvCessAmt", Convert.ToDouble(dblCESS));
                                        // The same blank, space and "0" cases pass null here
                                        // instead of the factor 1 used for the taxes; any other
                                        // value is stored after conversion to double.
                                        if (dr[9].ToString() == "" || dr[9].ToString() == " " || dr[9].ToString() == "0")
                                        {
                                            Cmd.Parameters.AddWithValue("@DifferentialPercent", null);
                                        }
                                        else
                                        {
                                            Cmd.Parameters.AddWithValue("@DifferentialPercent",
                                            Convert.ToDouble(String.IsNullOrEmpty(dr[9].ToString()) ? 0 : dr[9]));
                                        }
                                        Cmd.ExecuteNonQuery();


                                    }
                                }

                            }
                        }

                        // Commits only once every group has been handled; returns true even if
                        // every rate was skipped.
                        tx.Commit();
                        return true;


            }
            catch (Exception ex)
            {Logger.DBError(ex,prgBar);
                // Here logging runs before the rollback, and any error from the rollback itself is
                // ignored.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // Any failure logs the error, flags CDNR and returns false. Earlier inserts are
                // rolled back, and so is the delete.
                strError = strError + "CDNR,";
                return false;
            }


        }

        /// <summary>
        /// Chooses an importer for the cdnra sheet by looking for header text among its rows. If
        /// F12 reads 'Applicable % of Tax Rate', one of the newer layouts is assumed: the
        /// reverse-charge one if F9 reads 'Reverse Charge', otherwise the DP one. Without that F12
        /// text, the old layout is used. The chosen method's result is ignored and this method
        /// returns true. It has no catch, so a failure while reading the sheet reaches the caller.
        /// </summary>
        public bool ImpGSTR1Acdnra()
        {
            // Only F1 must be present here, so the caption row stays in tbl and can be matched by
            // the header checks below.
            da = new OleDbDataAdapter(
                    @"select * from [cdnra$] Where ([F1] IS NOT NULL)", con);
                da.TableMappings.Add("cdnra$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable tbl = dbset.Tables[0];
                 DataRow[] result = tbl.Select("F12 = 'Applicable % of Tax Rate'");

                if (result.Length != 0)
                {
                
                    result = tbl.Select("F9 = 'Reverse Charge'");
                if (result.Length != 0)
                {
                    ImpGSTR1AcdnraWithPosAndReverseCharge();
                }
                else
                {
                    ImpGSTR1AcdnraWithDP();
                }
                }
                else
                {
                    ImpGSTR1AcdnraOld();
                }


            return true;
        }

    }
}
