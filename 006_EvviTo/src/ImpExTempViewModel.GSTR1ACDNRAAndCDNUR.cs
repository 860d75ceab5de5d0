/*
 * Imports amended credit and debit notes from the cdnra and cdnur sheets of the open OleDb
 * workbook into MySQL tables, under one FormGstr1 header per client and filing period for form
 * GSTR1A. Each import finds or creates that header, opens a transaction and, unless appending,
 * deletes the lines not flagged 'U'. It then groups sheet rows into notes by their distinct
 * descriptive columns and writes one line per tax rate, carrying the summed taxable value, the
 * summed cess and the tax worked out from them. On success it commits; on failure it rolls back,
 * logs and appends a sheet tag to strError. ImpGSTR1Acdnur reads the header text of the cdnur
 * sheet to pick which cdnur layout to import, and all methods reuse the class-level adapter,
 * dataset, connections and the dblRate and dblTaxableVal members.
 */
using System;
using System.Linq;
using System.Windows;
using System.Data.OleDb;
using Caliburn.Micro;
using System.ComponentModel;
using System.Data;
using EvviTo.Core;
using Newtonsoft.Json;
using GenerateUDIN;
using EvviTo.API;
using RestSharp;
using EvviTo.Controls;
using System.Windows.Controls;
using System.IO.Compression;
using MySql.Data.MySqlClient;
using System.IO.Ports;

namespace EvviTo
{
    public partial class ImpExTempViewModel : Workspace, INotifyPropertyChanged
    {
        #region Unregistered
        /// <summary>
        /// Imports the cdnra sheet, whose columns are read by position: F1 recipient GSTIN, F3/F4
        /// original note number and date, F5/F6 invoice number and date, F7/F8 note number and
        /// date, F9 note type, F10 supply type, F11 note value, F12 applicable %, F13 rate, F14
        /// taxable value, F15 cess and F16 pre-GST flag. Returns true after commit and false after
        /// rollback.
        /// </summary>
        public bool ImpGSTR1AcdnraWithDP()
        {
            // Declared outside the try so the catch block can tell whether a transaction was begun
            // before it tries to roll back.
            MySqlTransaction tx = null;
            try
            {
                // The F1 test drops the sheet's own header row, and rows with no note date in F8
                // are never imported.
                da = new OleDbDataAdapter("select * from [cdnra$] Where ([F1] IS NOT NULL AND [F1] <> 'GSTIN/UIN of Recipient') AND([F8] IS NOT NULL) order by [F7]", con);
                da.TableMappings.Add("cdnr$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable myDt = dbset.Tables[0];
                // Sorting the view by rate matters because ToTable below is built from this view,
                // so the distinct note rows come out in rate order and not in the SQL note-number
                // order.
                myDt.DefaultView.Sort = "F13 Asc"; 

                // The shared connection is opened only when closed and is left open afterwards, so
                // repeated imports reuse it.
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmdGST = new MySqlCommand();
                object vchGstr1Id;
                string strP = "";
                int letcount = 1;
                // Takes the lowest Gstr1Id when several saved GSTR1A headers exist for the same
                // client and period; ExecuteScalar returns null when none exist.
                cmdGST = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmdGST.Parameters.AddWithValue("@ClientId", TPClientID);
                cmdGST.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                vchGstr1Id = cmdGST.ExecuteScalar();

                if (vchGstr1Id == null)
                {
                    // The header is created with zero turnover and empty version, hash and mode,
                    // and the trailing SELECT LAST_INSERT_ID() makes ExecuteScalar return the new
                    // id in the same call.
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
                    cmdGST.Parameters.AddWithValue("@FormName", "GSTR1A");
                    vchGstr1Id = cmdGST.ExecuteScalar();
                }

                // The transaction begins only after the header is found or created, so a header
                // inserted above remains even when the line import later rolls back.
                tx = cnGST.BeginTransaction();
                // Without append mode the sheet replaces earlier lines of this header, but lines
                // whose ctlUploadFlag is 'U' survive the delete.
                if (!(AppendON))
                {
                    cmdGST = new MySqlCommand("Delete from formgstr1cdnra where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdGST.Parameters.AddWithValue("@Gstr1Id", vchGstr1Id);
                    cmdGST.ExecuteNonQuery();
                }

                // Loaded after the delete, so it holds only the surviving 'U' lines (or every line
                // in append mode), and it is the set that the duplicate check inside the loop
                // compares against.
                string sqlGST = "Select * from formgstr1cdnra  where Gstr1Id=@Gstr1Id";
                cmdGST = new MySqlCommand(sqlGST, cnGST);
                cmdGST.Parameters.AddWithValue("@Gstr1Id", vchGstr1Id);
                MySqlDataAdapter daGST = new MySqlDataAdapter(cmdGST);
                DataTable dtGST = new DataTable("formgstr1cdnra");
                daGST.Fill(dtGST);

                // Distinct over every column except F2 and F12 to F15, so each item is one note,
                // and rows that differ only in rate, amounts or applicable % fall into the same
                // note.
                DataTable selectedDT = myDt.DefaultView.ToTable(true, "F1", "F3", "F4", "F5", "F6", "F7", "F8", "F9", "F10", "F11", "F16");
                double dblInvCessAmt =0 ;

                foreach (System.Data.DataRow item in selectedDT.Rows)
                {
                    // dblRate and dblTaxableVal are class members shared with the other imports,
                    // so they are reset for every note rather than relying on earlier values.
                    dblRate = ""; dblInvCessAmt = 0; dblTaxableVal = 0;
                    // The line counter restarts whenever the note number (F7) differs from the
                    // previous item's, so consecutive items with the same note number keep
                    // counting up.
                    if (strP.ToString().Trim() != item[5].ToString().Trim())
                    {
                        letcount = 0;
                    }
                    strP = item[5].ToString().Trim();

                    DataRow[] foundRows;
                    // Built by string concatenation from the item's values; the optional columns
                    // are wrapped in Isnull so a blank cell matches an empty string instead of
                    // failing the comparison.
                    string strExpression = "Isnull(F1,'')= '" + item[0].ToString() + "' AND F3= '" + item[1].ToString() + "'  AND F4= '" + item[2] + "' AND F5= '" + item[3] + "' AND Isnull(F6,'')= '" + item[4] + "' AND F7= '" + item[5] + "' AND F8= '" + item[6] + "' AND Isnull(F9,'')= '" + item[7] + "' AND Isnull(F10,'')= '" + item[8] + "' AND Isnull(F11,'')= '" + item[9] + "' AND Isnull(F16,'')= '" + item[10].ToString() + "'";

                    // Rows of this note are returned ordered by rate, which is the order in which
                    // its lines get numbered.
                    foundRows = myDt.Select(strExpression, "F13 Asc");
                    // Clone copies the columns but no rows, and the amount and rate columns are
                    // retyped to double before import, so ImportRow converts the cell text and
                    // Compute can sum numbers.
                    DataTable GetDataToCompute = myDt.Clone();

                    GetDataToCompute.Columns["F13"].DataType = typeof(double);
                    GetDataToCompute.Columns["F14"].DataType = typeof(double);
                    GetDataToCompute.Columns["F15"].DataType = typeof(double);
                    foreach (DataRow itemRow in foundRows)
                    {
                        GetDataToCompute.ImportRow(itemRow);
                    }

                    foreach (DataRow row in foundRows)
                    {

                        // A line is written only for the first row of each rate in this note (a
                        // blank rate is a rate of its own). The note is skipped if its recipient GSTIN
                        // and note number already exist in the table loaded before the loop.
                        if ((Array.FindIndex(foundRows, r => r[12].ToString() == row[12].ToString()) == Array.IndexOf(foundRows, row)) && dtGST.Select("CGSTIN = '" + row[0].ToString() + "' AND NoteNum= '" + row[6].ToString() + "'").Count() == 0)
                        {
                            letcount = letcount + 1;

                            dblRate = row[12].ToString();
                            dblInvCessAmt = 0; dblTaxableVal = 0;
                            // Sums taxable value over all rows of this note with the same rate; a
                            // blank rate selects rows where F13 is null. For example, rows at rate
                            // 18 with 600 and 400 give a taxable value of 1000, and a rate with no
                            // numeric amounts keeps 0.
                            if (!Convert.IsDBNull(GetDataToCompute.Compute("Sum(F14)", row[12].ToString() == "" ? "F13 IS NULL" : "F13=" + row[12].ToString())))
                            {
                                dblTaxableVal = (double)GetDataToCompute.Compute("Sum(F14)", row[12].ToString() == "" ? "F13 IS NULL" : "F13=" + row[12].ToString());
                            }
                            if (!Convert.IsDBNull(GetDataToCompute.Compute("Sum(F15)", row[12].ToString() == "" ? "F13 IS NULL" : "F13=" + row[12].ToString())))
                            {
                                dblInvCessAmt = (double)GetDataToCompute.Compute("Sum(F15)", row[12].ToString() == "" ? "F13 IS NULL" : "F13=" + row[12].ToString());
                            }






                            cmdGST = new MySqlCommand("Insert Into formgstr1cdnra (Gstr1Id,CGSTIN,NoteType,OriginalNoteNum,OriginalNoteDate,NoteNum,NoteDate,InvoiceNum,InvoiceDate,InvoiceValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,PreGSTRegime,LineNo,TaxableValue,CDNApplicableTo,DifferentialPercent) values (@Gstr1Id,@CGSTIN,@NoteType,@OriginalNoteNum,@OriginalNoteDate,@NoteNum,@NoteDate,@InvoiceNum,@InvoiceDate,@InvoiceValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@PreGSTRegime,@LineNo,@TaxableValue,@CDNApplicableTo,@DifferentialPercent)", cnGST);
                            cmdGST.Parameters.AddWithValue("@Gstr1Id", vchGstr1Id);
                            // The GSTIN is stored upper-cased and trimmed, and anything beyond 15
                            // characters is cut off.
                            if (row[0].ToString().ToUpper().Trim().Length > 15)
                            {
                                cmdGST.Parameters.AddWithValue("@CGSTIN", row[0].ToString().ToUpper().Trim().Substring(0, 15));
                            }
                            else
                            {
                                cmdGST.Parameters.AddWithValue("@CGSTIN", row[0].ToString().ToUpper().Trim());
                            }
                            cmdGST.Parameters.AddWithValue("@InvoiceNum", row[4].ToString().Trim());
                            // Dates use one rule throughout: text containing '/' or '-' is parsed
                            // with Convert.ToDateTime, an empty cell is passed on unchanged, and
                            // anything else is read as an Excel serial day number through
                            // DateTime.FromOADate.
                            if (row[5].ToString().Contains("/") || row[5].ToString().Contains("-"))
                            {
                                cmdGST.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(row[5]));
                            }
                            else if (string.IsNullOrEmpty(row[5].ToString()))
                            {
                                cmdGST.Parameters.AddWithValue("@InvoiceDate", row[5]);
                            }
                            else
                            {
                                cmdGST.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(row[5].ToString())));
                            }


                            cmdGST.Parameters.AddWithValue("@OriginalNoteNum", row[2]);
                            if (row[3].ToString().Contains("/") || row[3].ToString().Contains("-"))
                            {
                                cmdGST.Parameters.AddWithValue("@OriginalNoteDate", Convert.ToDateTime(row[3]));
                            }
                            else if (string.IsNullOrEmpty(row[3].ToString()))
                            {
                                cmdGST.Parameters.AddWithValue("@OriginalNoteDate", row[3]);
                            }
                            else
                            {
                                cmdGST.Parameters.AddWithValue("@OriginalNoteDate", DateTime.FromOADate(Convert.ToDouble(row[3].ToString())));
                            }

                            cmdGST.Parameters.AddWithValue("@NoteNum", row[6]);
                            if (row[7].ToString().Contains("/") || row[7].ToString().Contains("-"))
                            {
                                cmdGST.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(row[7]));
                            }
                            else if (string.IsNullOrEmpty(row[7].ToString()))
                            {
                                cmdGST.Parameters.AddWithValue("@NoteDate", row[7]);
                            }
                            else
                            {
                                cmdGST.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(row[7].ToString())));
                            }
                            cmdGST.Parameters.AddWithValue("@NoteType", row[8]);
                            cmdGST.Parameters.AddWithValue("@PreGSTRegime", row[15]);
                            // Any non-empty recipient GSTIN marks the note as B2B; otherwise the
                            // field is stored empty.
                            if (!string.IsNullOrEmpty(row[0].ToString()))
                            {
                                cmdGST.Parameters.AddWithValue("@CDNApplicableTo", "B2B");
                            }
                            else
                            {
                                cmdGST.Parameters.AddWithValue("@CDNApplicableTo", "");
                            }
                            // The sums above already used the blank-rate filter, so this "0" only
                            // affects the stored Rate and the tax arithmetic below.
                            if (row[12].ToString() != "")
                            {

                                dblRate = row[12].ToString();
                            }
                            else
                            {
                                dblRate = "0";
                            }

                            // A blank, single-space or "0" applicable % becomes a multiplier of 1;
                            // any other value is used as the multiplier exactly as entered, with
                            // no division by 100.
                            double dblApplicablePct = (row[11].ToString() == "" || row[11].ToString() == " " || row[11].ToString() == "0") ? 1 : Convert.ToDouble(row[11]);
                            // A supply type in F10 decides the split when present: anything
                            // starting with "INTRA", in any case, splits the tax evenly into CGST
                            // and SGST, and anything else goes to IGST. With rate 18, taxable 1000
                            // and multiplier 1, that is 90 CGST and 90 SGST, or 180 IGST.
                            if (row[9].ToString() != "")
                            {
                                if (row[9].ToString().ToUpper().StartsWith("INTRA"))
                                {
                                    cmdGST.Parameters.AddWithValue("@IGSTAmt", 0);
                                    cmdGST.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2 * dblApplicablePct);
                                    cmdGST.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2 * dblApplicablePct);
                                }
                                else
                                {
                                    cmdGST.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                    cmdGST.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmdGST.Parameters.AddWithValue("@SGSTAmt", 0);
                                }
                            }
                            else if (row[0].ToString().Substring(0, 2).Trim() == gstin.ToString().Substring(0, 2).Trim())
                            {
                                cmdGST.Parameters.AddWithValue("@IGSTAmt", 0);
                                cmdGST.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2 * dblApplicablePct);
                                cmdGST.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2 * dblApplicablePct);
                            }
                            else
                            {
                                cmdGST.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                cmdGST.Parameters.AddWithValue("@CGSTAmt", 0);
                                cmdGST.Parameters.AddWithValue("@SGSTAmt", 0);
                            }
                            // A blank note value is stored as 0; any other value must convert to
                            // double, or the whole sheet rolls back.
                            cmdGST.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(row[10].ToString()) ? 0 : row[10]));
                            cmdGST.Parameters.AddWithValue("@LineNo", letcount);
                            cmdGST.Parameters.AddWithValue("@Rate", dblRate);
                            cmdGST.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            cmdGST.Parameters.AddWithValue("@InvCessAmt", dblInvCessAmt);
                            // DifferentialPercent is stored as null under the same blank, space or
                            // "0" test that gave the multiplier of 1.
                            if (row[11].ToString() == "" || row[11].ToString() == " " || row[11].ToString() == "0")
                            {
                                cmdGST.Parameters.AddWithValue("@DifferentialPercent", null);
                            }
                            else
                            {
                                cmdGST.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(row[11].ToString()) ? 0 : row[11]));
                            }
                            // Each distinct rate of a note yields one inserted line, numbered by
                            // letcount.
                            cmdGST.ExecuteNonQuery();
                        }
                    };

                };//dt For loop
                // The commit happens only after every note has been written, so the sheet is
                // imported entirely or not at all.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // The error is logged, and the sheet tag is appended so the caller can list the
                // sheets that failed. Lines already inserted are rolled back, and so is the delete.
                Logger.DBError(ex, this.prgBar);
                strError = strError + "CDNRA,";
                return false;
            }

        }

        /// <summary>
        /// Reads the cdnur sheet once just to detect its layout from header text and hands the real
        /// import to the matching method.
        /// </summary>
        public bool ImpGSTR1Acdnur()
        {
            da = new OleDbDataAdapter("select * from [cdnur$] Where [F1] IS NOT NULL", con);
            da.TableMappings.Add("cdnur$", "TestTable");
            dbset = new DataSet();
            da.Fill(dbset);
            DataTable myDtCheck = dbset.Tables[0];

            // A header cell reading 'Applicable % of Tax Rate' in F9 marks one layout and the same
            // text in F7 marks another; a sheet with neither is taken as the layout with no such
            // header.
            if (myDtCheck.Select("F9 = 'Applicable % of Tax Rate'").Count() != 0)
            {
                //Header row Available with DP
                ImpGSTR1AcdnurWithDP();
            }
            else if (myDtCheck.Select("F7 = 'Applicable % of Tax Rate'").Count() != 0)
            {
                //Header row Available - With no DP ans Invoice linking
                ImpGSTR1AcdnurWithInvoiceDelinking();
            }
            else
            {
                //Header row Not Available
                ImpGSTR1AcdnurOld();
            }

            // The chosen import's result is not passed on, so this returns true either way; a
            // failed import shows only through the "CDNUR," tag that it appends to strError.
            return true;

        }

        /// <summary>
        /// Imports the cdnur layout with the applicable % column in F7: F1 type, F2 note number, F3
        /// note date, F4 note type, F5 place of supply, F6 note value, F8 rate, F9 taxable value
        /// and F10 cess. Returns true after commit and false after rollback.
        /// </summary>
        public bool ImpGSTR1AcdnurWithInvoiceDelinking()
        {
            MySqlTransaction tx = null;
            try
            {
                // Rows with an empty F3 or the header text 'Note Date' in F3 are left out.
                da = new OleDbDataAdapter("select * from [cdnur$] Where [F1] IS NOT NULL AND ([F3] IS NOT NULL AND [F3] <> 'Note Date') order by [F2]", con);
                da.TableMappings.Add("cdnur$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable myDt = dbset.Tables[0];

                // The view is sorted by rate (F8), so the distinct notes below come out in rate
                // order.
                myDt.DefaultView.Sort = "F8 Asc";

                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmdGST = new MySqlCommand();
                object vchGstr1Id;
                string strP = "";
                // Starts at 0 here, so the first line of the first note is numbered 1.
                int letcount = 0;

                cmdGST = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmdGST.Parameters.AddWithValue("@ClientId", TPClientID);
                cmdGST.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                vchGstr1Id = cmdGST.ExecuteScalar();

                if (vchGstr1Id == null)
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
                    cmdGST.Parameters.AddWithValue("@FormName", "GSTR1A");
                    vchGstr1Id = cmdGST.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (!(AppendON))
                {
                    cmdGST = new MySqlCommand("Delete from formgstr1cdnur where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdGST.Parameters.AddWithValue("@Gstr1Id", vchGstr1Id);
                    cmdGST.ExecuteNonQuery();
                }

                string sqlGST = "Select * from formgstr1cdnur  where Gstr1Id=@Gstr1Id";
                cmdGST = new MySqlCommand(sqlGST, cnGST);
                cmdGST.Parameters.AddWithValue("@Gstr1Id", vchGstr1Id);
                MySqlDataAdapter daGST = new MySqlDataAdapter(cmdGST);
                DataTable dtGST = new DataTable("formgstr1cdnur");
                daGST.Fill(dtGST);

                // Distinct over F1 to F6, so rows of one note that differ only in applicable %,
                // rate, taxable value or cess are grouped together.
                DataTable selectedDT = myDt.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6");
                double dblInvCessAmt;

                foreach (System.Data.DataRow item in selectedDT.Rows)
                {
                    dblRate = "";
                    dblInvCessAmt = 0;
                    dblTaxableVal = 0;
                    if (strP.ToString().Trim() != item[1].ToString().Trim())
                    {
                        letcount = 0;
                    }
                    strP = item[1].ToString().Trim();

                    DataRow[] foundRows;
                    // Rows that match every descriptive column of the current note; blanks compare
                    // as empty strings through Isnull.
                    string strExpression = "Isnull(F1,'')= '" + item[0].ToString() + "' AND Isnull(F2,'')= '" + item[1].ToString() + "'  AND F3= '" + item[2] + "' AND Isnull(F4,'')= '" + item[3] + "' AND Isnull(F5,'')= '" + item[4] + "' AND Isnull(F6,'')= '" + item[5] + "'";

                    foundRows = myDt.Select(strExpression, "F8 Asc");
                    DataTable GetDataToCompute = myDt.Clone();

                    // The applicable %, rate and amount columns become double on the empty clone
                    // so that the imported rows can be summed numerically.
                    GetDataToCompute.Columns["F7"].DataType = typeof(double);
                    GetDataToCompute.Columns["F8"].DataType = typeof(double);
                    GetDataToCompute.Columns["F9"].DataType = typeof(double);
                    GetDataToCompute.Columns["F10"].DataType = typeof(double);
                    foreach (DataRow itemRow in foundRows)
                    {
                        GetDataToCompute.ImportRow(itemRow);
                    }

                    foreach (DataRow row in foundRows)
                    {

                        // Writes only the first row of each rate in the note, and skips the note
                        // when its note number already exists in the loaded lines; unregistered
                        // notes have no GSTIN, so the number alone is the key.
                        if ((Array.FindIndex(foundRows, r => r[7].ToString() == row[7].ToString()) == Array.IndexOf(foundRows, row)) && dtGST.Select("NoteNum= '" + row[1].ToString() + "'").Count() == 0)
                        {
                            letcount = letcount + 1;

                            dblRate = row[7].ToString();
                            dblInvCessAmt = 0; dblTaxableVal = 0;
                            // The taxable sum runs only when this first row of the rate has a
                            // value, and it counts only non-negative values (blank counts as 0).
                            // For example, 500, -200 and 300 at rate 12 give 800.
                            if (row[8].ToString() != null && row[8].ToString() != "")
                            {
                                object sumObject;
                                sumObject = GetDataToCompute.Compute("Sum(F9)", (row[7].ToString() == "" ? "F8 IS NULL" : "F8=" + row[7].ToString()) + " And Isnull(F9,0) >= 0");
                                if (!DBNull.Value.Equals(sumObject))
                                {
                                    dblTaxableVal = (double)sumObject;
                                }
                                else
                                {
                                    dblTaxableVal = 0;
                                }
                            }
                            // Cess follows the same rule: it is summed only when the first row of
                            // the rate has a cess value, and negative entries are left out.
                            if (row[9].ToString() != null && row[9].ToString() != "")
                            {
                                object sumObject;
                                sumObject = GetDataToCompute.Compute("Sum(F10)", (row[7].ToString() == "" ? "F8 IS NULL" : "F8=" + row[7].ToString()) + " And Isnull(F10,0) >= 0");
                                if (!DBNull.Value.Equals(sumObject))
                                {
                                    dblInvCessAmt = (double)sumObject;
                                }
                                else
                                {
                                    dblInvCessAmt = 0;
                                }
                            }

                            // This layout stores place of supply and differential percent but no
                            // original invoice, reason code or pre-GST flag.
                            cmdGST = new MySqlCommand("Insert Into formgstr1cdnur (Gstr1Id,Type,NoteType,NoteNum,NoteDate,TotalNoteValue,Rate,IGSTAmt,InvCessAmt,PlaceOfSupply,LineNo,TaxableValue,DifferentialPercent) values (@Gstr1Id,@Type,@NoteType,@NoteNum,@NoteDate,@TotalNoteValue,@Rate,@IGSTAmt,@InvCessAmt,@PlaceOfSupply,@LineNo,@TaxableValue,@DifferentialPercent)", cnGST);
                            cmdGST.Parameters.AddWithValue("@Gstr1Id", vchGstr1Id);
                            if (row[7].ToString() != "")
                            {

                                dblRate = row[7].ToString();
                            }
                            else
                            {
                                dblRate = "0";
                            }

                            cmdGST.Parameters.AddWithValue("@Type", row[0]);
                            cmdGST.Parameters.AddWithValue("@NoteNum", row[1]);
                            if (row[2].ToString().Contains("/") || row[2].ToString().Contains("-"))
                            {
                                cmdGST.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(row[2]));
                            }
                            else if (string.IsNullOrEmpty(row[2].ToString()))
                            {
                                cmdGST.Parameters.AddWithValue("@NoteDate", row[2]);
                            }
                            else
                            {
                                cmdGST.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(row[2].ToString())));
                            }
                            cmdGST.Parameters.AddWithValue("@NoteType", row[3]);

                            // A place of supply of exactly "28" is stored as "37". Other non-empty
                            // values are trimmed, left-padded with '0' to two characters and cut
                            // to two, so "7" becomes "07" and "27X" becomes "27".
                            if (row[4].ToString() == "28")
                            {
                                cmdGST.Parameters.AddWithValue("@PlaceOfSupply", "37");
                            }
                            else
                                if (row[4].ToString() != "" && row[4].ToString() != null)
                            {
                                cmdGST.Parameters.AddWithValue("@PlaceOfSupply", row[4].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                            }
                            else
                            {
                                cmdGST.Parameters.AddWithValue("@PlaceOfSupply", "");
                            }


                            double dblApplicablePct = (row[6].ToString() == "" || row[6].ToString() == " " || row[6].ToString() == "0") ? 1 : Convert.ToDouble(row[6]);
                            // This layout has no split tax. All tax is IGST, worked out as rate ×
                            // taxable / 100 × applicable % (blank = 1), so 12 on 500 gives 60.
                            cmdGST.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                            // A blank note value becomes 0.
                            cmdGST.Parameters.AddWithValue("@TotalNoteValue", Convert.ToDouble(string.IsNullOrEmpty(row[5].ToString()) ? 0 : row[5]));
                            cmdGST.Parameters.AddWithValue("@LineNo", letcount);
                            cmdGST.Parameters.AddWithValue("@Rate", dblRate);
                            cmdGST.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            cmdGST.Parameters.AddWithValue("@InvCessAmt", dblInvCessAmt);
                            // Null is stored when the applicable % is blank, a space or "0", which
                            // is the same test that made the multiplier 1 above.
                            if (row[6].ToString() == "" || row[6].ToString() == " " || row[6].ToString() == "0")
                            {
                                cmdGST.Parameters.AddWithValue("@DifferentialPercent", null);
                            }
                            else
                            {
                                cmdGST.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(row[6].ToString()) ? 0 : row[6]));
                            }
                            cmdGST.ExecuteNonQuery();
                        }
                    };

                };//dt For loop
                // Commits only after all notes have been inserted.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // A rollback failure is swallowed so that logging and the error tag still happen;
                // this layout reports failure under the same "CDNUR," tag as the others.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, this.prgBar);
                strError = strError + "CDNUR,";
                return false;
            }
        }

        /// <summary>
        /// Imports the cdnur layout without an applicable % column: F1 type, F2 note number, F3
        /// note date, F4 note type, F5/F6 original invoice number and date, F7 reason code, F9 note
        /// value, F10 rate, F11 taxable value, F12 cess and F13 pre-GST flag. Returns true after
        /// commit and false after rollback.
        /// </summary>
        public bool ImpGSTR1AcdnurOld()
        {
            MySqlTransaction tx = null;
            try
            {
                // Rows with an empty F3 or the header text 'Note/Refund Voucher date' in F3 are
                // left out.
                da = new OleDbDataAdapter("select * from [cdnur$] Where [F1] IS NOT NULL AND ([F3] IS NOT NULL AND [F3] <> 'Note/Refund Voucher date') order by [F2]", con);
                da.TableMappings.Add("cdnur$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable myDt = dbset.Tables[0];

                // Sorting by the rate column F10 fixes the order of the distinct notes taken from
                // this view.
                myDt.DefaultView.Sort = "F10 Asc";

                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmdGST = new MySqlCommand();
                object vchGstr1Id;
                string strP = "";
                int letcount = 0;

                cmdGST = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmdGST.Parameters.AddWithValue("@ClientId", TPClientID);
                cmdGST.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                vchGstr1Id = cmdGST.ExecuteScalar();

                if (vchGstr1Id == null)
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
                    cmdGST.Parameters.AddWithValue("@FormName", "GSTR1A");
                    vchGstr1Id = cmdGST.ExecuteScalar();
                }


                tx = cnGST.BeginTransaction();
                if (!(AppendON))
                {
                    cmdGST = new MySqlCommand("Delete from formgstr1cdnur where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdGST.Parameters.AddWithValue("@Gstr1Id", vchGstr1Id);
                    cmdGST.ExecuteNonQuery();
                }

                string sqlGST = "Select * from formgstr1cdnur  where Gstr1Id=@Gstr1Id";
                cmdGST = new MySqlCommand(sqlGST, cnGST);
                cmdGST.Parameters.AddWithValue("@Gstr1Id", vchGstr1Id);
                MySqlDataAdapter daGST = new MySqlDataAdapter(cmdGST);
                DataTable dtGST = new DataTable("formgstr1cdnur");
                daGST.Fill(dtGST);

                // Distinct over the descriptive columns F1 to F7, F9 and F13; F8 is neither
                // grouped nor stored, and rate and amounts vary within a note.
                DataTable selectedDT = myDt.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F9", "F13");
                double dblInvCessAmt;

                foreach (System.Data.DataRow item in selectedDT.Rows)
                {
                    dblRate = "";
                    dblInvCessAmt = 0;
                    dblTaxableVal = 0;
                    if (strP.ToString().Trim() != item[1].ToString().Trim())
                    {
                        letcount = 0;
                    }
                    strP = item[1].ToString().Trim();

                    DataRow[] foundRows;
                    // Matches the rows of the current note; F2 to F4 are compared directly while
                    // the other columns go through Isnull.
                    string strExpression = "Isnull(F1,'')= '" + item[0].ToString() + "' AND F2= '" + item[1].ToString() + "'  AND F3= '" + item[2] + "' AND F4= '" + item[3] + "' AND Isnull(F5,'')= '" + item[4] + "' AND Isnull(F6,'')= '" + item[5] + "' AND Isnull(F7,'')= '" + item[6] + "' AND Isnull(F9,'')= '" + item[7] + "' AND Isnull(F13,'')= '" + item[8].ToString() + "'";

                    foundRows = myDt.Select(strExpression, "F10 Asc");
                    DataTable GetDataToCompute = myDt.Clone();

                    // Only rate, taxable value and cess are retyped to double, because these are
                    // the only columns summed or filtered numerically.
                    GetDataToCompute.Columns["F10"].DataType = typeof(double);
                    GetDataToCompute.Columns["F11"].DataType = typeof(double);
                    GetDataToCompute.Columns["F12"].DataType = typeof(double);
                    foreach (DataRow itemRow in foundRows)
                    {
                        GetDataToCompute.ImportRow(itemRow);
                    }

                    foreach (DataRow row in foundRows)
                    {

                        // As in the delinking layout, the first row of each rate is written and a
                        // note number already present in the table skips the note.
                        if ((Array.FindIndex(foundRows, r => r[9].ToString() == row[9].ToString()) == Array.IndexOf(foundRows, row)) && dtGST.Select("NoteNum= '" + row[1].ToString() + "'").Count() == 0)
                        {
                            letcount = letcount + 1;

                            dblRate = row[9].ToString();
                            dblInvCessAmt = 0; dblTaxableVal = 0;
                            if (!Convert.IsDBNull(GetDataToCompute.Compute("Sum(F11)", row[9].ToString() == "" ? "F10 IS NULL" : "F10=" + row[9].ToString())))
                            {
                                // Unlike the delinking layout, negative amounts are included in
                                // this sum. A rate with no numeric value in any row keeps 0.
                                dblTaxableVal = (double)GetDataToCompute.Compute("Sum(F11)", row[9].ToString() == "" ? "F10 IS NULL" : "F10=" + row[9].ToString());
                            }
                            // Cess is summed over the same rate filter; when no row has a numeric
                            // cess the value stays 0.
                            if (!Convert.IsDBNull(GetDataToCompute.Compute("Sum(F12)", row[9].ToString() == "" ? "F10 IS NULL" : "F10=" + row[9].ToString())))
                            {
                                dblInvCessAmt = (double)GetDataToCompute.Compute("Sum(F12)", row[9].ToString() == "" ? "F10 IS NULL" : "F10=" + row[9].ToString());
                            }

                            // This layout stores the original invoice, reason code and pre-GST
                            // flag but neither place of supply nor differential percent.
                            cmdGST = new MySqlCommand("Insert Into formgstr1cdnur (Gstr1Id,Type,NoteType,NoteNum,NoteDate,Reasoncode,TotalNoteValue,Rate,IGSTAmt,InvCessAmt,PreGSTRegime,LineNo,TaxableValue,OrginalInvoiceNum,OrginalInvoiceDate) values (@Gstr1Id,@Type,@NoteType,@NoteNum,@NoteDate,@ReasonCode,@TotalNoteValue,@Rate,@IGSTAmt,@InvCessAmt,@PreGSTRegime,@LineNo,@TaxableValue,@OrginalInvoiceNum,@OrginalInvoiceDate)", cnGST);
                            cmdGST.Parameters.AddWithValue("@Gstr1Id", vchGstr1Id);
                            if (row[9].ToString() != "")
                            {

                                dblRate = row[9].ToString();
                            }
                            else
                            {
                                dblRate = "0";
                            }

                            cmdGST.Parameters.AddWithValue("@Type", row[0]);
                            cmdGST.Parameters.AddWithValue("@OrginalInvoiceNum", row[4]);
                            // The original invoice date uses the same rule as the other dates:
                            // text with '/' or '-' is parsed, empty is passed on, and anything
                            // else is treated as an Excel serial day number.
                            if (row[5].ToString().Contains("/") || row[5].ToString().Contains("-"))
                            {
                                cmdGST.Parameters.AddWithValue("@OrginalInvoiceDate", Convert.ToDateTime(row[5]));
                            }
                            else if (string.IsNullOrEmpty(row[5].ToString()))
                            {
                                cmdGST.Parameters.AddWithValue("@OrginalInvoiceDate", row[5]);
                            }
                            else
                            {
                                cmdGST.Parameters.AddWithValue("@OrginalInvoiceDate", DateTime.FromOADate(Convert.ToDouble(row[5].ToString())));
                            }
                            cmdGST.Parameters.AddWithValue("@NoteNum", row[1]);
                            if (row[2].ToString().Contains("/") || row[2].ToString().Contains("-"))
                            {
                                cmdGST.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(row[2]));
                            }
                            else if (string.IsNullOrEmpty(row[2].ToString()))
                            {
                                cmdGST.Parameters.AddWithValue("@NoteDate", row[2]);
                            }
                            else
                            {
                                cmdGST.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(row[2].ToString())));
                            }
                            cmdGST.Parameters.AddWithValue("@NoteType", row[3]);
                            // The reason code is stored as text, so an empty cell is stored as an
                            // empty string.
                            cmdGST.Parameters.AddWithValue("@ReasonCode", row[6].ToString());
                            cmdGST.Parameters.AddWithValue("@PreGSTRegime", row[12]);
                            // Tax is IGST only, with no applicable % factor: rate 5 on taxable
                            // 2000 gives 100.
                            cmdGST.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                            cmdGST.Parameters.AddWithValue("@TotalNoteValue", Convert.ToDouble(string.IsNullOrEmpty(row[8].ToString()) ? 0 : row[8]));
                            cmdGST.Parameters.AddWithValue("@LineNo", letcount);
                            cmdGST.Parameters.AddWithValue("@Rate", dblRate);
                            cmdGST.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            cmdGST.Parameters.AddWithValue("@InvCessAmt", dblInvCessAmt);
                            cmdGST.ExecuteNonQuery();
                        }
                    };

                };//dt For loop
                // All notes of the sheet are committed together.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // The rollback also restores any lines removed by the earlier delete, and the
                // "CDNUR," tag tells the caller that this sheet failed.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, this.prgBar);
                strError = strError + "CDNUR,";
                return false;
            }
        }
        #endregion
    }
}
