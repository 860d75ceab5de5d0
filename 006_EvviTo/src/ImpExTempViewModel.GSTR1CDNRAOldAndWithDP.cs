/*
 * Imports amended credit/debit note rows from the workbook sheet cdnra into the MySQL table
 * formgstr1cdnra, and picks an importer for the cdnur sheet by its header text. Both cdnra
 * importers follow one path: read the sheet through con, find or create the client's saved GSTR1
 * header in FormGstr1, open a transaction on cnGST, optionally clear existing rows, then group
 * sheet rows by note and insert one row per distinct tax rate with summed taxable value and cess.
 * They differ in column layout and in scaling tax by a differential percentage. They share class
 * state: da, dbset, con, cnGST, TPClientID, filingPeriod, gstin, AppendON, dblRate, dblTaxableVal,
 * prgBar and strError.
 */
using Microsoft.Win32;
using MySql.Data.MySqlClient;
using Notifications.Wpf;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Windows;
using EvviTo.API;
using EvviTo.Controls;

namespace EvviTo
{
    public partial class ImpExTempViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// Imports the amended credit/debit note sheet "cdnra" (layout without a
        /// differential-percent column) into formgstr1cdnra under the client's saved GSTR1 header
        /// for the period. Returns false and appends "CDNRA," to strError on any exception. The
        /// delete and the rows already inserted are rolled back.
        /// </summary>
        public bool ImpGSTR1cdnraOld()
        {
            // Declared outside the try so the catch can reach it; it stays null when the failure
            // comes before BeginTransaction, and then no rollback is tried.
            MySqlTransaction tx = null;
            try
            {
                // Columns are addressed as F1, F2 and so on, so in a full sheet row drT[n] is
                // column F(n+1). The filter drops rows with no recipient, the repeated caption row
                // whose F1 holds the column title, and rows with an empty F8.
                da = new OleDbDataAdapter("select * from [cdnra$] Where ([F1] IS NOT NULL AND [F1] <> 'GSTIN/UIN of Recipient') AND([F8] IS NOT NULL) order by [F7]", con);
                da.TableMappings.Add("cdnr$", "TestTable");
                dbset = new DataSet();

                da.Fill(dbset);
                DataTable dttbl = dbset.Tables[0];
                // Sorting the default view by F13 makes the distinct table built from it come out
                // in rate order; the Select calls further down sort by F13 on their own.
                dttbl.DefaultView.Sort = "F13 Asc";

                // cnGST may still be open from an earlier import; it is opened only when closed
                // and is left open here.
                if (cnGST.State == ConnectionState.Closed)
                    cnGST.Open();

                MySqlCommand cmd = new MySqlCommand();
                object sValue;
                string sNoteNum = "";
                int iLine = 1;
                // ExecuteScalar returns the first column of the first row, so if several saved
                // headers exist for the client and period the lowest Gstr1Id is used; GSTR1A
                // headers never match.
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                sValue = cmd.ExecuteScalar();

                // No header yet: one is created with zero turnovers and blank version, hash and
                // mode, and the LAST_INSERT_ID in the same batch returns its new key into sValue.
                // This insert runs before BeginTransaction, so a later rollback does not remove
                // the header.
                if (sValue == null)
                {
                    cmd = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName)" +
                                               " Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);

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

                    sValue = cmd.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                // With AppendON off, rows of this header are replaced, except those whose
                // ctlUploadFlag is 'U'. Those survive, and because they are then loaded into dt,
                // their notes are not imported again.
                if (AppendON == false)
                {
                    cmd = new MySqlCommand("Delete from formgstr1cdnra where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", sValue);
                    cmd.ExecuteNonQuery();
                }

                // dt is filled once, after the delete, and is only read from afterwards: it lists
                // the notes present before this import, and none of the rows inserted below are
                // added to it.
                string aasd = "Select * from formgstr1cdnra  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(aasd, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", sValue);
                MySqlDataAdapter da1 = new MySqlDataAdapter(cmd);
                DataTable dt = new DataTable("formgstr1cdnra");
                da1.Fill(dt);

                // One row per distinct mix of F1, F3 to F12 and F16, leaving out F2 and the amount
                // columns F13 to F15, in the rate-sorted view order. In this table dr[0] is F1,
                // dr[n] for n from 1 to 10 is F(n+2), and dr[11] is F16, so dr[5] is the note
                // number F7.
                DataTable distinctValues = dttbl.DefaultView.ToTable(true, "F1", "F3", "F4", "F5", "F6", "F7", "F8", "F9", "F10", "F11", "F12", "F16");

                double taxval1 = 0;
                foreach (DataRow dr in distinctValues.Rows)
                {
                    // dblRate and dblTaxableVal are class fields. They are reset here so that no
                    // value from the previous group carries over.
                    dblRate = "";
                    taxval1 = 0;
                    dblTaxableVal = 0;
                    if (sNoteNum.ToString().Trim() != dr[5].ToString().Trim())
                    {
                        iLine = 0;
                    }
                    sNoteNum = dr[5].ToString().Trim();
                    
                    DataRow[] criteria;
                    // The criteria text is built by splicing in cell text, with single quotes
                    // doubled so that the filter expression stays valid.
                    string sCriteria = "Isnull(F1,'')= '" + dr[0].ToString().Replace("'", "''") + "' AND F3= '" + dr[1].ToString().Replace("'", "''") + "'  AND F4= '" + dr[2].ToString().Replace("'", "''") + "' AND Isnull(F5,'')= '" + dr[3].ToString().Replace("'", "''") + "' AND Isnull(F6,'')= '" + dr[4].ToString().Replace("'", "''") +
                          "' AND F7= '" + dr[5].ToString().Replace("'", "''") + "' AND F8= '" + dr[6].ToString().Replace("'", "''") + "' AND Isnull(F9,'')= '" + dr[7].ToString().Replace("'", "''") + "' AND Isnull(F10,'')= '" + dr[8].ToString().Replace("'", "''") + "' AND Isnull(F11,'')= '" + dr[9].ToString().Replace("'", "''") +
                          "' AND Isnull(F12,'')= '" + dr[10].ToString().Replace("'", "''") + "' AND Isnull(F16,'')= '" + dr[11].ToString().Replace("'", "''") + "'";
                    // Returns every sheet row of this group. F3, F4, F7 and F8 are compared
                    // without Isnull, so a group with an empty value in any of them matches no
                    // rows and inserts nothing.
                    criteria = dttbl.Select(sCriteria, "F13 Asc");

                    // A copy of the table's structure with F13 to F15 retyped to double, filled
                    // with the group's rows. Compute can then sum F14 and F15 as numbers and match
                    // F13 numerically.
                    DataTable dtTaxes = dttbl.Clone();
                    dtTaxes.Columns["F13"].DataType = typeof(double);
                    dtTaxes.Columns["F14"].DataType = typeof(double);
                    dtTaxes.Columns["F15"].DataType = typeof(double);

                    foreach (DataRow drrr in criteria)
                    {
                        dtTaxes.ImportRow(drrr);
                    }

                    foreach (DataRow drT in criteria)
                    {
                        // Only the first row of each rate within the matched rows produces an
                        // insert (a blank rate counts as a rate of its own).
                        if (Array.FindIndex(criteria, r => r[12].ToString() == drT[12].ToString()) == Array.IndexOf(criteria, drT))
                        {
                            // Skips the note when dt already holds a row with the same recipient
                            // F1 and note number F7. The match is on the raw cell text, before the
                            // upper-casing and 15-character cut applied on insert.
                            if (dt.Select("CGSTIN = '" + drT[0].ToString().Replace("'", "''") + "' AND NoteNum= '" + drT[6].ToString().Replace("'", "''") + "'").Length == 0)
                            {
                                iLine++;
                                dblRate = drT[12].ToString();
                                taxval1 = 0;
                                dblTaxableVal = 0;
                                // Sums F14 into the taxable value and F15 into the cess over this
                                // rate's rows of the group; a blank rate selects the rows whose
                                // F13 is null. Example: two rows at rate 18 with F14 of 100 and 50
                                // and F15 of 2 and empty give 150 and 2. An all-null sum is DBNull
                                // and leaves the zero.
                                if (!Convert.IsDBNull(dtTaxes.Compute("Sum(F14)", drT[12].ToString() == "" ? "F13 IS NULL" : "F13=" + drT[12].ToString())))
                                    dblTaxableVal = (double)dtTaxes.Compute("Sum(F14)", drT[12].ToString() == "" ? "F13 IS NULL" : "F13=" + drT[12].ToString());
                                if (!Convert.IsDBNull(dtTaxes.Compute("Sum(F15)", drT[12].ToString() == "" ? "F13 IS NULL" : "F13=" + drT[12].ToString())))
                                    taxval1 = (double)dtTaxes.Compute("Sum(F15)", drT[12].ToString() == "" ? "F13 IS NULL" : "F13=" + drT[12].ToString());

                                cmd = new MySqlCommand("Insert Into formgstr1cdnra (Gstr1Id,CGSTIN,NoteType,OriginalNoteNum,OriginalNoteDate,NoteNum,NoteDate,InvoiceNum,InvoiceDate,Reason,InvoiceValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,PreGSTRegime,LineNo,TaxableValue,CDNApplicableTo)" +
                                                           " values (@Gstr1Id,@CGSTIN,@NoteType,@OriginalNoteNum,@OriginalNoteDate,@NoteNum,@NoteDate,@InvoiceNum,@InvoiceDate,@Reason,@InvoiceValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@PreGSTRegime,@LineNo,@TaxableValue,@CDNApplicableTo)", cnGST);

                                cmd.Parameters.AddWithValue("@Gstr1Id", sValue);

                                // The recipient is stored upper-cased, trimmed and cut to its
                                // first 15 characters.
                                if (drT[0].ToString().ToUpper().Trim().Length > 15)
                                {
                                    cmd.Parameters.AddWithValue("@CGSTIN", drT[0].ToString().ToUpper().Trim().Substring(0, 15));
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@CGSTIN", drT[0].ToString().ToUpper().Trim());
                                }

                                // In this layout F3 and F4 feed OriginalNoteNum and
                                // OriginalNoteDate, F5 and F6 InvoiceNum and InvoiceDate, F7 and
                                // F8 NoteNum and NoteDate, F9 NoteType, F10 Reason, F11 the tax
                                // split, F12 InvoiceValue, F13 Rate and F16 PreGSTRegime.
                                cmd.Parameters.AddWithValue("@InvoiceNum", drT[4].ToString().Trim());
                                // Each date cell is read the same way. Text containing '/' or '-'
                                // is parsed by Convert.ToDateTime under the current culture, and a
                                // blank cell is passed through unchanged. Anything else is taken
                                // as a spreadsheet serial day number through DateTime.FromOADate;
                                // non-numeric text there throws and fails the whole import.
                                if ((drT[5].ToString().Contains('/')) || (drT[5].ToString().Contains('-')))
                                    cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(drT[5]));
                                else if (string.IsNullOrEmpty(drT[5].ToString()))
                                    cmd.Parameters.AddWithValue("@InvoiceDate", drT[5]);
                                else
                                    cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(drT[5].ToString())));

                                cmd.Parameters.AddWithValue("@OriginalNoteNum", drT[2]);
                                if ((drT[3].ToString().Contains('/')) || (drT[3].ToString().Contains('-')))
                                    cmd.Parameters.AddWithValue("@OriginalNoteDate", Convert.ToDateTime(drT[3]));
                                else if (string.IsNullOrEmpty(drT[3].ToString()))
                                    cmd.Parameters.AddWithValue("@OriginalNoteDate", drT[3]);
                                else
                                    cmd.Parameters.AddWithValue("@OriginalNoteDate", DateTime.FromOADate(Convert.ToDouble(drT[3].ToString())));

                                cmd.Parameters.AddWithValue("@NoteNum", drT[6]);
                                if ((drT[7].ToString().Contains('/')) || (drT[7].ToString().Contains('-')))
                                    cmd.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(drT[7]));
                                else if (string.IsNullOrEmpty(drT[7].ToString()))
                                    cmd.Parameters.AddWithValue("@NoteDate", drT[7]);
                                else
                                    cmd.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(drT[7].ToString())));

                                cmd.Parameters.AddWithValue("@NoteType", drT[8]);
                                cmd.Parameters.AddWithValue("@Reason", drT[9].ToString());
                                cmd.Parameters.AddWithValue("@PreGSTRegime", drT[15]);
                                // A non-empty recipient marks the note B2B; otherwise an empty
                                // string is stored.
                                if (!string.IsNullOrEmpty(drT[0].ToString()))
                                    cmd.Parameters.AddWithValue("@CDNApplicableTo", "B2B");
                                else
                                    cmd.Parameters.AddWithValue("@CDNApplicableTo", "");

                                // A blank F13 is stored and used in the tax arithmetic as rate 0.
                                if (drT[12].ToString() != "")
                                    dblRate = drT[12].ToString();
                                else
                                    dblRate = "0";

                                // When present, the cell F11 decides the split. Text starting with
                                // INTRA, in any letter case, gives half the tax to CGST and half
                                // to SGST; anything else puts all of it in IGST. Example: rate 18
                                // and taxable value 1000 give CGST 90 and SGST 90, or IGST 180.
                                if (drT[10].ToString() != "")
                                {
                                    if (drT[10].ToString().ToUpper().StartsWith("INTRA") == true)
                                    {
                                        cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@CGSTAmt", ((Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2));
                                        cmd.Parameters.AddWithValue("@SGSTAmt", ((Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2));
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@IGSTAmt", ((Convert.ToDouble(dblRate) * dblTaxableVal) / 100));
                                        cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    }
                                }
                                else
                                {
                                    // With F11 blank, the first two characters of the recipient
                                    // and of the client's gstin are compared instead. A recipient
                                    // shorter than two characters throws here and fails the
                                    // import.
                                    if (drT[0].ToString().Substring(0, 2).Trim() == gstin.ToString().Substring(0, 2).Trim()) // Same State part
                                    {
                                        cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@CGSTAmt", ((Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2));
                                        cmd.Parameters.AddWithValue("@SGSTAmt", ((Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2));
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@IGSTAmt", ((Convert.ToDouble(dblRate) * dblTaxableVal) / 100));
                                        cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    }
                                }
                                // A blank invoice value is stored as 0. The rate goes in as text,
                                // either as read or as "0".
                                cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble((string.IsNullOrEmpty(drT[11].ToString()) ? 0 : drT[11])));
                                cmd.Parameters.AddWithValue("@LineNo", iLine);
                                cmd.Parameters.AddWithValue("@Rate", dblRate);
                                cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                cmd.Parameters.AddWithValue("@InvCessAmt", taxval1);
                                cmd.ExecuteNonQuery();
                            }                            
                        }
                    }
                }
                // The commit comes only after every group has been written, and only then is true
                // returned.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // A failure inside Rollback is ignored, so the error is still logged and "CDNRA,"
                // still appended; the caller sees false.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                this.strError = this.strError + "CDNRA,";
                return false;
            }
        }
        /// <summary>
        /// Same import as ImpGSTR1cdnraOld for the layout that carries a differential percentage in
        /// F12. This layout has no reason column: F10 is the tax split, F11 the invoice value, and
        /// F12 scales every tax amount. The header lookup, transaction, delete, duplicate check and
        /// failure handling work the same way.
        /// </summary>
        public bool ImpGSTR1cdnraWithDP()
        {
            MySqlTransaction tx = null;
            try
            {
                da = new OleDbDataAdapter("select * from [cdnra$] Where ([F1] IS NOT NULL AND [F1] <> 'GSTIN/UIN of Recipient') AND([F8] IS NOT NULL) order by [F7]", con);
                da.TableMappings.Add("cdnr$", "TestTable");
                dbset = new DataSet();

                da.Fill(dbset);
                DataTable dttbl = dbset.Tables[0];
                dttbl.DefaultView.Sort = "F13 Asc";

                if (cnGST.State == ConnectionState.Closed)
                    cnGST.Open();

                MySqlCommand cmd = new MySqlCommand();
                object sValue;
                string sNoteNum = "";
                int iLine = 1;
                // Same header lookup and creation as in the old layout; the created header is
                // likewise outside the transaction.
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                sValue = cmd.ExecuteScalar();

                if (sValue == null)
                {
                    cmd = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName)" +
                                               " Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);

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

                    sValue = cmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // As in the old layout, rows flagged 'U' survive the delete and block
                    // re-import of their notes through dt.
                    cmd = new MySqlCommand("Delete from formgstr1cdnra where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", sValue);
                    cmd.ExecuteNonQuery();
                }

                string aasd = "Select * from formgstr1cdnra  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(aasd, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", sValue);
                MySqlDataAdapter da1 = new MySqlDataAdapter(cmd);
                DataTable dt = new DataTable("formgstr1cdnra");
                da1.Fill(dt);

                // F12 is left out of the grouping, so rows that differ only in percentage fall
                // into one group, and each rate uses the percentage of its first row. Here dr[5]
                // is still F7 and dr[10] is F16.
                DataTable distinctValues = dttbl.DefaultView.ToTable(true, new string[] { "F1", "F3", "F4", "F5", "F6", "F7", "F8", "F9", "F10", "F11", "F16" });

                double taxval1 = 0;
                foreach (DataRow dr in distinctValues.Rows)
                {
                    dblRate = "";
                    taxval1 = 0;
                    dblTaxableVal = 0;
                    if (sNoteNum.ToString().Trim() != dr[5].ToString().Trim())
                    {
                        iLine = 0;
                    }
                    sNoteNum = dr[5].ToString().Trim();

                    DataRow[] criteria;
                    // Single quotes in cell text are doubled so that the filter stays valid.
                    string sCriteria = "Isnull(F1,'')= '" + dr[0].ToString().Replace("'", "''") + "' AND F3= '" + dr[1].ToString().Replace("'", "''") + "'  AND F4= '" + dr[2].ToString().Replace("'", "''") + "' AND Isnull(F5,'')= '" + dr[3].ToString().Replace("'", "''") + "' AND Isnull(F6,'')= '" + dr[4].ToString().Replace("'", "''") +
                          "' AND F7= '" + dr[5].ToString().Replace("'", "''") + "' AND F8= '" + dr[6].ToString().Replace("'", "''") + "' AND Isnull(F9,'')= '" + dr[7].ToString().Replace("'", "''") + "' AND Isnull(F10,'')= '" + dr[8].ToString().Replace("'", "''") + "' AND Isnull(F11,'')= '" + dr[9].ToString().Replace("'", "''") + "' AND Isnull(F16,'')= '" + dr[10].ToString().Replace("'", "''") + "'";
                    criteria = dttbl.Select(sCriteria, "F13 Asc");

                    DataTable dtTaxes = dttbl.Clone();
                    dtTaxes.Columns["F13"].DataType = typeof(double);
                    dtTaxes.Columns["F14"].DataType = typeof(double);
                    dtTaxes.Columns["F15"].DataType = typeof(double);

                    foreach (DataRow drrr in criteria)
                    {
                        dtTaxes.ImportRow(drrr);
                    }

                    foreach (DataRow drT in criteria)
                    {
                        if (Array.FindIndex(criteria, r => r[12].ToString() == drT[12].ToString()) == Array.IndexOf(criteria, drT))
                        {
                            // Same duplicate rule: recipient F1 and note number F7 against the
                            // rows present before this import.
                            if (dt.Select("CGSTIN = '" + drT[0].ToString().Replace("'", "''") + "' AND NoteNum= '" + drT[6].ToString().Replace("'", "''") + "'").Length == 0)
                            {
                                iLine++;
                                dblRate = drT[12].ToString();
                                taxval1 = 0;
                                dblTaxableVal = 0;
                                if (!Convert.IsDBNull(dtTaxes.Compute("Sum(F14)", drT[12].ToString() == "" ? "F13 IS NULL" : "F13=" + drT[12].ToString())))
                                    dblTaxableVal = (double)dtTaxes.Compute("Sum(F14)", drT[12].ToString() == "" ? "F13 IS NULL" : "F13=" + drT[12].ToString());
                                if (!Convert.IsDBNull(dtTaxes.Compute("Sum(F15)", drT[12].ToString() == "" ? "F13 IS NULL" : "F13=" + drT[12].ToString())))
                                    taxval1 = (double)dtTaxes.Compute("Sum(F15)", drT[12].ToString() == "" ? "F13 IS NULL" : "F13=" + drT[12].ToString());

                                // Unlike the old layout, this insert has no Reason column and adds
                                // DifferentialPercent.
                                cmd = new MySqlCommand("Insert Into formgstr1cdnra (Gstr1Id,CGSTIN,NoteType,OriginalNoteNum,OriginalNoteDate,NoteNum,NoteDate,InvoiceNum,InvoiceDate,InvoiceValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,PreGSTRegime,LineNo,TaxableValue,CDNApplicableTo,DifferentialPercent)" +
                                                           " values (@Gstr1Id,@CGSTIN,@NoteType,@OriginalNoteNum,@OriginalNoteDate,@NoteNum,@NoteDate,@InvoiceNum,@InvoiceDate,@InvoiceValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@PreGSTRegime,@LineNo,@TaxableValue,@CDNApplicableTo,@DifferentialPercent)", cnGST);

                                cmd.Parameters.AddWithValue("@Gstr1Id", sValue);

                                if (drT[0].ToString().ToUpper().Trim().Length > 15)
                                {
                                    cmd.Parameters.AddWithValue("@CGSTIN", drT[0].ToString().ToUpper().Trim().Substring(0, 15));
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@CGSTIN", drT[0].ToString().ToUpper().Trim());
                                }

                                cmd.Parameters.AddWithValue("@InvoiceNum", drT[4].ToString().Trim());
                                if ((drT[5].ToString().Contains('/')) || (drT[5].ToString().Contains('-')))
                                    cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(drT[5]));
                                else if (string.IsNullOrEmpty(drT[5].ToString()))
                                    cmd.Parameters.AddWithValue("@InvoiceDate", drT[5]);
                                else
                                    cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(drT[5].ToString())));

                                cmd.Parameters.AddWithValue("@OriginalNoteNum", drT[2]);
                                if ((drT[3].ToString().Contains('/')) || (drT[3].ToString().Contains('-')))
                                    cmd.Parameters.AddWithValue("@OriginalNoteDate", Convert.ToDateTime(drT[3]));
                                else if (string.IsNullOrEmpty(drT[3].ToString()))
                                    cmd.Parameters.AddWithValue("@OriginalNoteDate", drT[3]);
                                else
                                    cmd.Parameters.AddWithValue("@OriginalNoteDate", DateTime.FromOADate(Convert.ToDouble(drT[3].ToString())));

                                cmd.Parameters.AddWithValue("@NoteNum", drT[6]);
                                if ((drT[7].ToString().Contains('/')) || (drT[7].ToString().Contains('-')))
                                    cmd.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(drT[7]));
                                else if (string.IsNullOrEmpty(drT[7].ToString()))
                                    cmd.Parameters.AddWithValue("@NoteDate", drT[7]);
                                else
                                    cmd.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(drT[7].ToString())));

                                cmd.Parameters.AddWithValue("@NoteType", drT[8]);
                                cmd.Parameters.AddWithValue("@PreGSTRegime", drT[15]);
                                if (!string.IsNullOrEmpty(drT[0].ToString()))
                                    cmd.Parameters.AddWithValue("@CDNApplicableTo", "B2B");
                                else
                                    cmd.Parameters.AddWithValue("@CDNApplicableTo", "");

                                if (drT[12].ToString() != "")
                                    dblRate = drT[12].ToString();
                                else
                                    dblRate = "0";

                                // A blank, single-space or "0" percentage means full tax, a factor
                                // of 1; any other value is used as the multiplier exactly as
                                // written. Example: rate 18, taxable value 1000, a non-INTRA split
                                // and a cell of 0.65 give IGST 117.
                                double dblApplicablePct = (drT[11].ToString() == "" || drT[11].ToString() == " " || drT[11].ToString() == "0") ? 1 : Convert.ToDouble(drT[11]);
                                // The split reads F10 in this layout; if it is blank, the first
                                // two characters of the recipient and of gstin are compared, as
                                // before.
                                if (drT[9].ToString() != "")
                                {
                                    if (drT[9].ToString().ToUpper().StartsWith("INTRA") == true)
                                    {
                                        cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@CGSTAmt", ((Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2) * dblApplicablePct);
                                        cmd.Parameters.AddWithValue("@SGSTAmt", ((Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2) * dblApplicablePct);
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@IGSTAmt", ((Convert.ToDouble(dblRate) * dblTaxableVal) / 100) * dblApplicablePct);
                                        cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    }
                                }
                                else
                                {
                                    if (drT[0].ToString().Substring(0, 2).Trim() == gstin.ToString().Substring(0, 2).Trim()) // Same State part
                                    {
                                        cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@CGSTAmt", ((Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2) * dblApplicablePct);
                                        cmd.Parameters.AddWithValue("@SGSTAmt", ((Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2) * dblApplicablePct);
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@IGSTAmt", ((Convert.ToDouble(dblRate) * dblTaxableVal) / 100) * dblApplicablePct);
                                        cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    }
                                }
                                // In this layout the invoice value comes from F11; a blank is
                                // stored as 0.
                                cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble((string.IsNullOrEmpty(drT[10].ToString()) ? 0 : drT[10])));
                                cmd.Parameters.AddWithValue("@LineNo", iLine);
                                cmd.Parameters.AddWithValue("@Rate", dblRate);
                                cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                cmd.Parameters.AddWithValue("@InvCessAmt", taxval1);
                                // The same blank, single-space or "0" cells that give the factor 1
                                // store null here; any other value is stored as its number.
                                if (drT[11].ToString() == "" || drT[11].ToString() == " " || drT[11].ToString()=="0")
                                    cmd.Parameters.AddWithValue("@DifferentialPercent", null);
                                else
                                    cmd.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble((string.IsNullOrEmpty(drT[11].ToString()) ? 0 : drT[11])));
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
                // Same failure path as the old layout: rollback errors are ignored, the error is
                // logged with prgBar, "CDNRA," is appended, and false is returned.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                this.strError = this.strError + "CDNRA,";
              
                return false;
            }
        }
        /// <summary>
        /// Reads the cdnur sheet only to find its layout. It looks for the caption 'Applicable % of
        /// Tax Rate' in F9, then in F7, and calls the matching importer, assuming the old layout
        /// when neither is found. The importer's own result is discarded and true is returned; a
        /// failure while reading the sheet is not caught here.
        /// </summary>
        public bool ImpGSTR1cdnur()
        {
            da = new OleDbDataAdapter("select * from [cdnur$] Where [F1] IS NOT NULL", con);
            da.TableMappings.Add("cdnur$", "TestTable");
            dbset = new DataSet();
            da.Fill(dbset);

            DataTable dttbl = dbset.Tables[0];
            if (dttbl.Select("F9 = 'Applicable % of Tax Rate'").Length > 0) //With Difference percentage and with out Invoice delinking
                ImpGSTR1cdnurWithDP();
            else if (dttbl.Select("F7 = 'Applicable % of Tax Rate'").Length > 0)
                ImpGSTR1cdnurWithInvoiceDelinking();
            else
                ImpGSTR1cdnurOld();

            return true;
        }
    }
}
