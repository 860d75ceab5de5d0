/*
 * Imports the unregistered-buyer credit and debit note sheets of a GSTR-1A workbook into the
 * formgstr1cdnur table, with one importer per sheet layout. Each importer first drops blank and
 * header rows. It then finds or creates the client's 'Saved Data' GSTR1A row in FormGstr1 for the
 * filing period. Inside a transaction it deletes lines not flagged 'U' unless append mode is on,
 * and inserts one line per distinct rate of each note, with taxable value and cess summed over
 * that rate and IGST computed from them. The importers share the class's connection, client,
 * period, append flag and error list, and they overwrite the class-level rate and taxable-value
 * fields as they go. ImpGSTR1Acdnura reads the cdnura worksheet, renames its columns F1, F2 and so
 * on, and picks a layout by searching for a known header text.
 */
using Syncfusion.DocToPDFConverter;
using Syncfusion.DocIO.DLS;
using System;
using Caliburn.Micro;
using System.Windows;
using EvviTo.Controls;
using System.ServiceProcess;
using System.IO;
using System.Data;
using System.ComponentModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Windows.Controls;
using RestSharp;
using WinForms = System.Windows.Forms;
using Path = System.IO.Path;
using EvviTo.Controls.GSTR;
using Syncfusion.XlsIO;
using Excel = Syncfusion.XlsIO;
using MySql.Data.MySqlClient;
using EvviTo.API;
using EvviTo.Controls.Common;
using System.Linq;
using Microsoft.Win32.TaskScheduler;
using System.Data.Odbc;
using NLog;
using System.Diagnostics.Contracts;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using Syncfusion.UI.Xaml.Grid.Converter;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Automation.Peers;
using GenerateUDIN;
using Syncfusion.Windows.Tools.Controls;
using System.Security.Cryptography;

namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, INotifyPropertyChanged
    {
        #region GSTR-1A
        /// <summary>
        /// Imports the invoice-delinking layout of the unregistered-buyer credit/debit note sheet
        /// into formgstr1cdnur. Columns are F1 type, F2 note number, F3 note date, F4 note type, F5
        /// place of supply, F6 note value, F7 differential percent, F8 rate, F9 taxable value and
        /// F10 cess. It writes one row per distinct rate within a note. Any exception is logged,
        /// "CDNUR," is appended to strError and false is returned, and a failure part-way rolls
        /// back the delete and the rows inserted so far.
        /// </summary>
        public bool ImpGSTR1AcdnurWithInvoiceDelinking(DataTable cdnurMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable tblFilter = new DataTable();
                // Keeps rows that have a type and a note date, drops the repeated header row whose
                // F3 reads 'Note Date', and sorts by note number. CopyToDataTable throws when no
                // row passes, so a sheet with no data lands in the catch and the method returns
                // false.
                tblFilter = cdnurMainTable.Select("F1 IS NOT NULL AND (F3 IS NOT NULL AND F3 <> 'Note Date')", "F2").CopyToDataTable();
                // The grouping below reads this view, so it is sorted by rate (F8). Groups
                // therefore come out in rate order rather than note order.
                tblFilter.DefaultView.Sort = "F8 Asc";

                // The shared connection is opened only when it is closed, and this method leaves
                // it open afterwards.
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                MySqlCommand cmd = new MySqlCommand();
                object Gstr1Id;
                string b2B = "";
                int i = 0;

                // ExecuteScalar returns the first column of the first row, so when several header
                // rows match, the lowest Gstr1Id is used. It returns null when none match, and
                // that null leads to the insert below.
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                Gstr1Id = cmd.ExecuteScalar();
                if (Gstr1Id == null)
                {
                    // Creates the header row with zero turnover and blank version, hash and mode,
                    // and reads back its new id with LAST_INSERT_ID in the same command. This
                    // insert runs before the transaction begins, so the header row stays even when
                    // the import later rolls back.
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
                    cmd.Parameters.AddWithValue("@FormName", "GSTR1A");
                    Gstr1Id = cmd.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                // With append mode off, existing lines for this header are removed first, except
                // those whose ctlUploadFlag is 'U'. The IS NULL clause is needed because NULL <>
                // 'U' on its own is not true, so without it rows with no flag would survive.
                if (AppendON == false)
                {
                    cmd = new MySqlCommand("Delete from formgstr1cdnur where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                    cmd.ExecuteNonQuery();
                }
                string aQuery = "Select * from formgstr1cdnur  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(aQuery, cnGST);
                // The snapshot is read after the delete and before any insert. With append on it
                // holds every earlier line; otherwise it holds only the lines flagged 'U'. Lines
                // inserted in this run never enter it, which is what lets one note get several
                // rate lines here.
                MySqlDataAdapter aAdapter = new MySqlDataAdapter(aQuery, cnGST);
                aAdapter.SelectCommand.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                DataTable aTable = new DataTable("formgstr1cdnur");
                aAdapter.Fill(aTable);

                // Distinct values of the note-level columns F1 to F6 give one group per note.
                // Rate, percent, taxable value and cess are left out, so a note's rows at
                // different rates share a group. Two rows of one note that differ in note value,
                // for example, form two separate groups.
                DataTable dtSingle = tblFilter.DefaultView.ToTable(true, new string[] { "F1", "F2","F3", "F4", "F5", "F6"});
                double dblCess = 0;
                foreach (DataRow row1 in dtSingle.Rows)
                {
                    dblRate = "";
                    dblCess = 0;
                    dblTaxableVal = 0;
                    // The line counter restarts only when this group's note number differs from
                    // the previous group's. LineNo therefore runs 1, 2, 3 across a note's rates
                    // and carries on across adjacent groups that share a note number.
                    if (b2B.ToString().Trim() != row1[1].ToString().Trim())
                    {
                        i = 0;
                    }
                    b2B = row1[1].ToString().Trim();
                    DataRow[] drsingle;
                    // Picks this group's sheet rows in rate order. ToString turns a DBNull key
                    // into an empty string, and Isnull makes a blank cell equal to it. F3 needs no
                    // Isnull because the first filter already dropped null dates.
                    drsingle = tblFilter.Select("Isnull(F1,'')= '" + row1[0].ToString() + "' AND Isnull(F2,'')= '" + row1[1].ToString() + "'  AND F3= '" + row1[2] + "' AND Isnull(F4,'')= '" + row1[3] + "' AND Isnull(F5,'')= '" + row1[4] + "' AND Isnull(F6,'')= '" + row1[5] + "'", "F8 Asc");

                    // A copy of the group with percent, rate, taxable value and cess typed as
                    // double, so that Compute below sums numbers. ImportRow converts each cell,
                    // and text that is not a number makes it throw, which sends the whole import
                    // to the catch and its rollback.
                    DataTable fltdr = tblFilter.Clone();
                    fltdr.Columns["F7"].DataType = typeof(double);
                    fltdr.Columns["F8"].DataType = typeof(double);
                    fltdr.Columns["F9"].DataType = typeof(double);
                    fltdr.Columns["F10"].DataType = typeof(double);
                    foreach (DataRow r in drsingle)
                    {
                        fltdr.ImportRow(r);
                    }
                    foreach (DataRow r2 in drsingle)
                    {
                        // A line is written only for the first row of each rate (a blank rate
                        // counts as a rate of its own) whose note number is not already in the
                        // stored snapshot. Further rows at the same rate add nothing more because
                        // the sums below already cover every row of the group at that rate.
                        if (drsingle.First(r => r[7].ToString() == r2[7].ToString()) == r2 && aTable.Select("NoteNum= '" + r2[1].ToString() + "'").Length == 0)
                        {
                            // The counter rises before the insert, so the first line of a note
                            // gets LineNo 1.
                            i++;
                            dblRate = r2[7].ToString();
                            dblCess = 0;
                            dblTaxableVal = 0;

                            // The sum is taken only when this first row at the rate has a taxable
                            // value. If its F9 is blank, the taxable value stays 0 even when later
                            // rows at the same rate hold amounts.
                            if (r2[8].ToString() != null && r2[8].ToString() != "")
                            {
                                // Sums F9 over the group's rows at this rate, or over the
                                // null-rate rows when the rate is blank, and leaves out negative
                                // amounts. A null F9 passes the test as 0 and adds nothing to the
                                // sum. Rows at 18 holding 1000, 500 and -200 give 1500. Sum
                                // returns DBNull when no row matches.
                                object udidbl = fltdr.Compute("Sum(F9)", (r2[7].ToString() == "" ? "F8 IS NULL" : "F8=" + r2[7].ToString()) + " And Isnull(F9,0) >= 0");
                                if (!DBNull.Value.Equals(udidbl))
                                {
                                    // The cast holds because F9 is typed double in the copy, so
                                    // Sum yields a double.
                                    dblTaxableVal = (double)udidbl;
                                }
                                else
                                {
                                    dblTaxableVal = 0;
                                }
                            }
                            // Cess is summed from F10 the same way: only when this row's cess cell
                            // is filled, and with negative amounts left out.
                            if (r2[9].ToString() != null && r2[9].ToString() != "")
                            {
                                object udidbl = fltdr.Compute("Sum(F10)", (r2[7].ToString() == "" ? "F8 IS NULL" : "F8=" + r2[7].ToString()) + " And Isnull(F10,0) >= 0");
                                if (!DBNull.Value.Equals(udidbl))
                                {
                                    dblCess = (double)udidbl;
                                }
                                else
                                {
                                    dblCess = 0;
                                }
                            }
                            cmd = new MySqlCommand("Insert Into formgstr1cdnur (Gstr1Id,Type,NoteType,NoteNum,NoteDate,TotalNoteValue,Rate,IGSTAmt,InvCessAmt,PlaceOfSupply,LineNo,TaxableValue,DifferentialPercent) values (@Gstr1Id,@Type,@NoteType,@NoteNum,@NoteDate,@TotalNoteValue,@Rate,@IGSTAmt,@InvCessAmt,@PlaceOfSupply,@LineNo,@TaxableValue,@DifferentialPercent)", cnGST);
                            cmd.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                            // A blank rate is stored as 0, while the sums above already used the
                            // null-rate rows.
                            if (r2[7].ToString() != "")
                            {
                                dblRate = r2[7].ToString();
                            }
                            else
                            {
                                dblRate = "0";
                            }
                            cmd.Parameters.AddWithValue("@Type", r2[0]);
                            cmd.Parameters.AddWithValue("@NoteNum", r2[1]);
                            // A date containing '/' or '-' is parsed as text by Convert.ToDateTime
                            // under the current culture. An empty cell is passed through as it is.
                            // Anything else is read as an Excel serial day number and converted
                            // with DateTime.FromOADate.
                            if (((r2[2].ToString()).Contains("/")) || r2[2].ToString().Contains("-"))
                            {
                                cmd.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(r2[2]));
                            }
                            else if (string.IsNullOrEmpty(r2[2].ToString()))
                            {
                                cmd.Parameters.AddWithValue("@NoteDate", r2[2]);
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(r2[2].ToString())));
                            }
                            cmd.Parameters.AddWithValue("@NoteType", r2[3]);

                            // Place-of-supply code 28 is stored as 37. Other codes are trimmed,
                            // left-padded with '0' and cut to two characters, so '7' gives '07'
                            // and '29-Name' gives '29'. A blank cell stores an empty string.
                            if (r2[4].ToString() == "28")
                            {
                                cmd.Parameters.AddWithValue("@PlaceOfSupply", "37");
                            }
                            else if (r2[4].ToString() != "" && r2[4].ToString() != null)
                            {
                                cmd.Parameters.AddWithValue("@PlaceOfSupply", r2[4].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@PlaceOfSupply", "");
                            }
                            // A blank, single-space or '0' percent counts as 1 and leaves IGST
                            // unchanged. Any other F7 multiplies the IGST below, so with 0.65 the
                            // 270 from the next example becomes 175.5.
                            double dblApplicablePct = (r2[6].ToString() == "" || r2[6].ToString() == " " || r2[6].ToString() == "0") ? 1 : Convert.ToDouble(r2[6]);
                            // IGST is computed as rate × summed taxable value / 100, times the
                            // applicable percentage when one is given, rather than read from the
                            // sheet. For example, 18 × 1500 / 100 = 270.
                            cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                            // A blank note value is stored as 0; otherwise the cell is converted
                            // to double.
                            cmd.Parameters.AddWithValue("@TotalNoteValue", Convert.ToDouble(string.IsNullOrEmpty(r2[5].ToString()) ? 0 : r2[5]));
                            cmd.Parameters.AddWithValue("@LineNo", i);
                            cmd.Parameters.AddWithValue("@Rate", dblRate);
                            cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            cmd.Parameters.AddWithValue("@InvCessAmt", dblCess);

                            // DifferentialPercent is left null under the same blank, space or '0'
                            // test that sets the multiplier to 1. A stored percent is therefore
                            // the same one that was applied to IGST.
                            if (r2[6].ToString() == "" || r2[6].ToString() == " " || r2[6].ToString() == "0")
                            {
                                cmd.Parameters.AddWithValue("@DifferentialPercent", null);
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(r2[6].ToString()) ? 0 : r2[6]));
                            }
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                // Commit runs only after every group has been processed. Returning true does not
                // mean lines were written, because groups whose note is already stored, or that
                // match no row, add none.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rollback errors are swallowed so the exception that is logged is the one that
                // stopped the import. The caller sees only false and the CDNUR tag in strError.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError += "CDNUR,";
                return false;
            }
        }
 
        /// <summary>
        /// Imports the older layout, in which each note also carries its original invoice. The
        /// columns are F1 type, F2 note number, F3 note date, F4 note type, F5 original invoice
        /// number, F6 original invoice date, F7 reason code, F9 note value, F10 rate, F11 taxable
        /// value, F12 cess and F13 pre-GST regime value; F8 is not read. The header row, delete,
        /// snapshot check, line counter and error handling work as in
        /// ImpGSTR1AcdnurWithInvoiceDelinking, and IGST is rate × taxable / 100 with no percent
        /// multiplier.
        /// </summary>
        public bool ImpGSTR1AcdnurOld(DataTable cdnurMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable tblFilter = new DataTable();
                // In this layout the header row is recognised by 'Note/Refund Voucher date' in F3,
                // and the rate sits in F10, so the view is sorted on F10.
                tblFilter = cdnurMainTable.Select("F1 IS NOT NULL AND (F3 IS NOT NULL AND F3 <> 'Note/Refund Voucher date')", "F2").CopyToDataTable();
                tblFilter.DefaultView.Sort = "F10 Asc";

                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                MySqlCommand cmd = new MySqlCommand();
                object Gstr1Id;
                string b2B = "";
                int i = 0;

                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                Gstr1Id = cmd.ExecuteScalar();
                if (Gstr1Id == null)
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
                    cmd.Parameters.AddWithValue("@FormName", "GSTR1A");
                    Gstr1Id = cmd.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    cmd = new MySqlCommand("Delete from formgstr1cdnur where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                    cmd.ExecuteNonQuery();
                }
                string aQuery = "Select * from formgstr1cdnur  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(aQuery, cnGST);
                MySqlDataAdapter aAdapter = new MySqlDataAdapter(aQuery, cnGST);
                aAdapter.SelectCommand.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                DataTable aTable = new DataTable("formgstr1cdnur");
                aAdapter.Fill(aTable);

                // The group key covers F1 to F7, F9 and F13, so each original invoice, reason code
                // and regime value gives its own group. F8 is not part of the key.
                DataTable dtSingle = tblFilter.DefaultView.ToTable(true, new string[] { "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F9", "F13" });
                double dblCess = 0;
                foreach (DataRow row1 in dtSingle.Rows)
                {
                    dblRate = "";
                    dblCess = 0;
                    dblTaxableVal = 0;
                    if (b2B.ToString().Trim() != row1[1].ToString().Trim())
                    {
                        i = 0;
                    }
                    b2B = row1[1].ToString().Trim();
                    DataRow[] drsingle;
                    // F2 and F4 are compared here without Isnull. A group whose note number or
                    // note type is blank therefore matches no row and writes nothing.
                    drsingle = tblFilter.Select("Isnull(F1,'')= '" + row1[0].ToString() + "' AND F2= '" + row1[1].ToString() + "'  AND F3= '" + row1[2] + "' AND F4= '" + row1[3] + "' AND Isnull(F5,'')= '" + row1[4] + "' AND Isnull(F6,'')= '" + row1[5] + "' AND Isnull(F7,'')= '" + row1[6] + "' AND Isnull(F9,'')= '" + row1[7] + "' AND Isnull(F13,'')= '" + row1[8].ToString() + "'", "F10 Asc");

                    DataTable fltdr = tblFilter.Clone();
                    fltdr.Columns["F10"].DataType = typeof(double);
                    fltdr.Columns["F11"].DataType = typeof(double);
                    fltdr.Columns["F12"].DataType = typeof(double);

                    foreach (DataRow r in drsingle)
                    {
                        fltdr.ImportRow(r);
                    }

                    foreach (DataRow r2 in drsingle)
                    {
                        // This is the same first-row-per-rate and stored-note check as in the
                        // first importer, with the rate now at index 9 (F10).
                        if (drsingle.First(r => r[9].ToString() == r2[9].ToString()) == r2 && aTable.Select("NoteNum= '" + r2[1].ToString() + "'").Length == 0)
                        {
                            i++;
                            dblRate = r2[9].ToString();
                            dblCess = 0;
                            dblTaxableVal = 0;

                            // Taxable value and cess are summed over every row at this rate,
                            // negative amounts included, and the sum does not depend on the first
                            // row having a value. Each Compute runs twice: once to test for DBNull
                            // and once to read the result. A blank rate sums the rows whose F10 is
                            // null.
                            if (!Convert.IsDBNull(fltdr.Compute("Sum(F11)", r2[9].ToString() == "" ? "F10 IS NULL" : "F10=" + r2[9].ToString())))
                            {
                                dblTaxableVal = (double)fltdr.Compute("Sum(F11)", r2[9].ToString() == "" ? "F10 IS NULL" : "F10=" + r2[9].ToString());
                            }
                            if (!Convert.IsDBNull(fltdr.Compute("Sum(F12)", r2[9].ToString() == "" ? "F10 IS NULL" : "F10=" + r2[9].ToString())))
                            {
                                dblCess = (double)fltdr.Compute("Sum(F12)", r2[9].ToString() == "" ? "F10 IS NULL" : "F10=" + r2[9].ToString());
                            }
                            cmd = new MySqlCommand("Insert Into formgstr1cdnur (Gstr1Id,Type,NoteType,NoteNum,NoteDate,Reasoncode,TotalNoteValue,Rate,IGSTAmt,InvCessAmt,PreGSTRegime,LineNo,TaxableValue,OrginalInvoiceNum,OrginalInvoiceDate) values (@Gstr1Id,@Type,@NoteType,@NoteNum,@NoteDate,@ReasonCode,@TotalNoteValue,@Rate,@IGSTAmt,@InvCessAmt,@PreGSTRegime,@LineNo,@TaxableValue,@OrginalInvoiceNum,@OrginalInvoiceDate)", cnGST);
                            cmd.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                            if (r2[9].ToString() != "")
                            {
                                dblRate = r2[9].ToString();
                            }
                            else
                            {
                                dblRate = "0";
                            }
                            cmd.Parameters.AddWithValue("@Type", r2[0]);

                            cmd.Parameters.AddWithValue("@OrginalInvoiceNum", r2[4]);
                            // The original invoice date is converted by the same rule as the note
                            // date: text with '/' or '-' is parsed, an empty cell is passed
                            // through, and anything else is read as an Excel serial number.
                            if (((r2[5].ToString()).Contains("/")) || r2[5].ToString().Contains("-"))
                            {
                                cmd.Parameters.AddWithValue("@OrginalInvoiceDate", Convert.ToDateTime(r2[5]));
                            }
                            else if (string.IsNullOrEmpty(r2[5].ToString()))
                            {
                                cmd.Parameters.AddWithValue("@OrginalInvoiceDate", r2[5]);
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@OrginalInvoiceDate", DateTime.FromOADate(Convert.ToDouble(r2[5].ToString())));
                            }
                            cmd.Parameters.AddWithValue("@NoteNum", r2[1]);
                            if (((r2[2].ToString()).Contains("/")) || r2[2].ToString().Contains("-"))
                            {
                                cmd.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(r2[2]));
                            }
                            else if (string.IsNullOrEmpty(r2[2].ToString()))
                            {
                                cmd.Parameters.AddWithValue("@NoteDate", r2[2]);
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(r2[2].ToString())));
                            }
                            cmd.Parameters.AddWithValue("@NoteType", r2[3]);
                            // The reason code is stored as text, and F13 goes into PreGSTRegime as
                            // it comes from the sheet.
                            cmd.Parameters.AddWithValue("@ReasonCode", r2[6].ToString());
                            cmd.Parameters.AddWithValue("@PreGSTRegime", r2[12]);
                            // With rate 12 and a taxable value of 2000, this gives 12 × 2000 / 100
                            // = 240.
                            cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                            cmd.Parameters.AddWithValue("@TotalNoteValue", Convert.ToDouble(string.IsNullOrEmpty(r2[8].ToString()) ? 0 : r2[8]));
                            cmd.Parameters.AddWithValue("@LineNo", i);
                            cmd.Parameters.AddWithValue("@Rate", dblRate);
                            cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            cmd.Parameters.AddWithValue("@InvCessAmt", dblCess);
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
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
        /// Imports the layout with an applicable-percent column. F1 to F6 are as in
        /// ImpGSTR1AcdnurOld, then F8 note value, F9 applicable percent, F10 rate, F11 taxable
        /// value, F12 cess and F13 pre-GST regime value. F7 is part of the grouping but is not
        /// stored. F9 drives IGST and DifferentialPercent the way F7 does in
        /// ImpGSTR1AcdnurWithInvoiceDelinking.
        /// </summary>
        public bool ImpGSTR1AcdnurWithDP(DataTable cdnurMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable tblFilter = new DataTable();
                tblFilter = cdnurMainTable.Select("F1 IS NOT NULL AND (F3 IS NOT NULL AND F3 <> 'Note/Refund Voucher date')", "F2").CopyToDataTable();
                tblFilter.DefaultView.Sort = "F10 Asc";

                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                MySqlCommand cmd = new MySqlCommand();
                object Gstr1Id;
                string b2B = "";
                int i = 0;

                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                Gstr1Id = cmd.ExecuteScalar();
                if (Gstr1Id == null)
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
                    cmd.Parameters.AddWithValue("@FormName", "GSTR1A");
                    Gstr1Id = cmd.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    cmd = new MySqlCommand("Delete from formgstr1cdnur where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                    cmd.ExecuteNonQuery();
                }
                string aQuery = "Select * from formgstr1cdnur  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(aQuery, cnGST);
                MySqlDataAdapter aAdapter = new MySqlDataAdapter(aQuery, cnGST);
                aAdapter.SelectCommand.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                DataTable aTable = new DataTable("formgstr1cdnur");
                aAdapter.Fill(aTable);

                // F9, the percent, is not in the group key. Rows of one note that differ only in
                // percent therefore share a group, and each rate line takes the percent of its
                // first row at that rate.
                DataTable dtSingle = tblFilter.DefaultView.ToTable(true, new string[] {"F1", "F2", "F3", "F4", "F5", "F6", "F7", "F8", "F13" });
                double dblCess = 0;
                foreach (DataRow row1 in dtSingle.Rows)
                {
                    dblRate = "";
                    dblCess = 0;
                    dblTaxableVal = 0;
                    if (b2B.ToString().Trim() != row1[1].ToString().Trim())
                    {
                        i = 0;
                    }
                    b2B = row1[1].ToString().Trim();
                    DataRow[] drsingle;
                    // As in the older layout, F2 and F4 are compared without Isnull, so blank note
                    // numbers or note types select nothing.
                    drsingle = tblFilter.Select("Isnull(F1,'')= '" + row1[0].ToString() + "' AND F2= '" + row1[1].ToString() + "'  AND F3= '" + row1[2] + "' AND F4= '" + row1[3] + "' AND Isnull(F5,'')= '" + row1[4] + "' AND Isnull(F6,'')= '" + row1[5] + "' AND Isnull(F7,'')= '" + row1[6] + "' AND Isnull(F8,'')= '" + row1[7] + "' AND Isnull(F13,'')= '" + row1[8].ToString() + "'", "F10 Asc");

                    DataTable filterdr = tblFilter.Clone();
                    filterdr.Columns["F10"].DataType = typeof(double);
                    filterdr.Columns["F11"].DataType = typeof(double);
                    filterdr.Columns["F12"].DataType = typeof(double);

                    foreach (DataRow r in drsingle)
                    {
                        filterdr.ImportRow(r);
                    }

                    foreach (DataRow r2 in drsingle)
                    {
                        if (drsingle.First(r => r[9].ToString() == r2[9].ToString()) == r2 && aTable.Select("NoteNum= '" + r2[1].ToString() + "'").Length == 0)
                        {
                            i++;
                            dblRate = r2[9].ToString();
                            dblCess = 0;
                            dblTaxableVal = 0;

                            // The sums work as in ImpGSTR1AcdnurOld: every row at this rate is
                            // included, negatives too.
                            if (!Convert.IsDBNull(filterdr.Compute("Sum(F11)", r2[9].ToString() == "" ? "F10 IS NULL" : "F10=" + r2[9].ToString())))
                            {
                                dblTaxableVal = (double)filterdr.Compute("Sum(F11)", r2[9].ToString() == "" ? "F10 IS NULL" : "F10=" + r2[9].ToString());
                            }
                            if (!Convert.IsDBNull(filterdr.Compute("Sum(F12)", r2[9].ToString() == "" ? "F10 IS NULL" : "F10=" + r2[9].ToString())))
                            {
                                dblCess = (double)filterdr.Compute("Sum(F12)", r2[9].ToString() == "" ? "F10 IS NULL" : "F10=" + r2[9].ToString());
                            }
                            cmd = new MySqlCommand("Insert Into formgstr1cdnur (Gstr1Id,Type,NoteType,NoteNum,NoteDate,TotalNoteValue,Rate,IGSTAmt,InvCessAmt,PreGSTRegime,LineNo,TaxableValue,OrginalInvoiceNum,OrginalInvoiceDate,DifferentialPercent) values (@Gstr1Id,@Type,@NoteType,@NoteNum,@NoteDate,@TotalNoteValue,@Rate,@IGSTAmt,@InvCessAmt,@PreGSTRegime,@LineNo,@TaxableValue,@OrginalInvoiceNum,@OrginalInvoiceDate,@DifferentialPercent)", cnGST);
                            cmd.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                            if (r2[9].ToString() != "")
                            {
                                dblRate = r2[9].ToString();
                            }
                            else
                            {
                                dblRate = "0";
                            }
                            cmd.Parameters.AddWithValue("@Type", r2[0]);

                            cmd.Parameters.AddWithValue("@OrginalInvoiceNum", r2[4]);
                            if (((r2[5].ToString()).Contains("/")) || r2[5].ToString().Contains("-"))
                            {
                                cmd.Parameters.AddWithValue("@OrginalInvoiceDate", Convert.ToDateTime(r2[5]));
                            }
                            else if (string.IsNullOrEmpty(r2[5].ToString()))
                            {
                                cmd.Parameters.AddWithValue("@OrginalInvoiceDate", r2[5]);
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@OrginalInvoiceDate", DateTime.FromOADate(Convert.ToDouble(r2[5].ToString())));
                            }
                            cmd.Parameters.AddWithValue("@NoteNum", r2[1]);
                            if (((r2[2].ToString()).Contains("/")) || r2[2].ToString().Contains("-"))
                            {
                                cmd.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(r2[2]));
                            }
                            else if (string.IsNullOrEmpty(r2[2].ToString()))
                            {
                                cmd.Parameters.AddWithValue("@NoteDate", r2[2]);
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(r2[2].ToString())));
                            }
                            cmd.Parameters.AddWithValue("@NoteType", r2[3]);
                            cmd.Parameters.AddWithValue("@PreGSTRegime", r2[12]);
                            // Index 8 is F9 here. A blank, space or '0' gives a multiplier of 1
                            // and a null DifferentialPercent. Rate 5, taxable 4000 and percent
                            // 0.65 give 5 × 4000 / 100 × 0.65 = 130.
                            double dblApplicablePct = (r2[8].ToString() == "" || r2[8].ToString() == " " || r2[8].ToString() == "0") ? 1 : Convert.ToDouble(r2[8]);
                            cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                            // Index 7 is F8, the note value in this layout; a blank cell stores 0.
                            cmd.Parameters.AddWithValue("@TotalNoteValue", Convert.ToDouble(string.IsNullOrEmpty(r2[7].ToString()) ? 0 : r2[7]));
                            cmd.Parameters.AddWithValue("@LineNo", i);
                            cmd.Parameters.AddWithValue("@Rate", dblRate);
                            cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            cmd.Parameters.AddWithValue("@InvCessAmt", dblCess);

                            if (r2[8].ToString() == "" || r2[8].ToString() == " " || r2[8].ToString() == "0")
                            {
                                cmd.Parameters.AddWithValue("@DifferentialPercent", null);
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(r2[8].ToString()) ? 0 : r2[8]));
                            }
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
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
        /// Reads the cdnura worksheet of the class's loaded workbook and hands the whole used range
        /// to the importer that matches its layout.
        /// </summary>
        public bool ImpGSTR1Acdnura()
        {

            IWorksheet sheet = wb.Worksheets["cdnura"];
            //Exports data to DataTable in different types
            DataTable dataTable = sheet.ExportDataTable(sheet.UsedRange, ExcelExportDataTableOptions.None);
            // Columns are renamed F1, F2 and so on by position, so the filters in the importers
            // can refer to them by those names.
            for (int i = 0; i < dataTable.Columns.Count; i++)
            {
                dataTable.Columns[i].ColumnName = string.Format("F{0}", i + 1);
            }

            // A cell reading 'Applicable % of Tax Rate' in F11 selects the percent layout, and one
            // in F9 selects the delinking layout. F11 is checked first, and a sheet with neither
            // goes to the old layout.
            if (dataTable.Select("F11 = 'Applicable % of Tax Rate'").Length > 0)
            {
                ImpGSTR1AcdnuraWithDP(dataTable);
            }
            else if (dataTable.Select("F9 = 'Applicable % of Tax Rate'").Length > 0)
            {
                ImpGSTR1AcdnuraWithInvoiceDelinking(dataTable);
            }

            else
            {
                ImpGSTR1AcdnuraOld(dataTable);

            }
            // The chosen importer's result is not passed on, so this method returns true on every
            // path where no exception escapes.
            return true;
        }
        #endregion Acdnur






    }
}
