/*
 * Imports credit and debit note rows from the cdnr and cdnra worksheets of a spreadsheet, read
 * through the OleDb connection con, into the MySQL tables formgstr1cdnr and formgstr1cdnra on
 * cnGST. Each importer finds or creates a saved GSTR1 header for TPClientID and filingPeriod, then
 * starts a transaction and, unless AppendON is set, clears earlier rows. It then groups the sheet
 * rows into notes and inserts one row per distinct tax rate in each note, with summed values and a
 * split into integrated or central and state tax. ImpGSTR1cdnra checks the header text in the
 * sheet to choose which amendment importer to run. The importers share the fields da, dbset,
 * dblRate, dblTaxableVal and strError.
 */
using System;
using Caliburn.Micro;
using System.Data;
using System.Data.OleDb;
using System.ComponentModel;
using System.Windows;
using System.Runtime.InteropServices.ComTypes;
using EvviTo.Controls;
using MySql.Data.MySqlClient;
using System.Windows.Threading;
using Microsoft.Win32;
using System.Data.Common;
namespace EvviTo
{
    public partial class ImpExTempViewModel : Workspace, INotifyPropertyChanged
    {
        #region Import Gstr T1-9 Excel Files

        /// <summary>
        /// Function to Import the Credit Debit form from Excel
        /// </summary>
        public bool ImpGSTR1cdnrWithDP()
        {
            // Declared outside the try so the catch can roll back; it stays null until
            // BeginTransaction, so a failure while reading the sheet or the header skips the
            // rollback.
            MySqlTransaction tx = null;
            try
            {
                // The columns come back as F1, F2 and so on, so the repeated header row is dropped
                // by its first-column text; rows without a note date (F6) are skipped.
                da = new OleDbDataAdapter("select * from [cdnr$] Where ([F1] IS NOT NULL AND [F1] <> 'GSTIN/UIN of Recipient') AND([F6] IS NOT NULL) order by [F5]", con);
                da.TableMappings.Add("cdnr$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);

                // Column positions used below follow this table: index 0 is F1, the recipient
                // GSTIN; 2 to 6 are invoice number, invoice date, note number, note date and note
                // type; 7 is place of supply; 8 is invoice value; 9 is applicable percent; 10 is
                // rate; 13 is the pre-GST flag.
                DataTable dtGSTExcel = dbset.Tables[0];
                // Sorting the view by rate (F11) sets the row order of the distinct table built
                // from it below.
                dtGSTExcel.DefaultView.Sort = "F11 Asc";

                // The connection is opened only when closed, and this method leaves it open
                // afterwards.
                if ((cnGST.State == ConnectionState.Closed))
                {
                    cnGST.Open();

                }

                MySqlCommand DBCommand = new MySqlCommand();
                object oGstr1Id;
                string Gstin = "";
                // slno is reset to 0 when the first group's F5 differs from the empty starting
                // value, so a note's first inserted line gets LineNo 1. If the first F5 is blank,
                // no reset happens and that line gets 2.
                int slno = 1;
                // ExecuteScalar returns the first column of the first row, so with several saved
                // headers for the period the lowest Gstr1Id is used. It returns null when none
                // exists.
                DBCommand = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                DBCommand.Parameters.AddWithValue("@ClientId", TPClientID);
                DBCommand.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                oGstr1Id = DBCommand.ExecuteScalar();


                // The header is created outside the transaction, so a later rollback keeps it in
                // place.
                if (oGstr1Id == null)
                {
                    // LAST_INSERT_ID() in the same batch returns the new header's id, which then
                    // keys every row deleted and inserted below.
                    DBCommand = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    DBCommand.Parameters.AddWithValue("@ClientId", TPClientID);
                    DBCommand.Parameters.AddWithValue("@GSTIN", gstin);
                    DBCommand.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    DBCommand.Parameters.AddWithValue("@GrossTurnOver", 0);
                    DBCommand.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    DBCommand.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    DBCommand.Parameters.AddWithValue("@AppVersion", "");
                    DBCommand.Parameters.AddWithValue("@HashCode", "");
                    DBCommand.Parameters.AddWithValue("@AppMode", "");
                    DBCommand.Parameters.AddWithValue("@FormName", "GSTR1");
                    oGstr1Id = DBCommand.ExecuteScalar();
                }
                // Every delete and insert from here on is committed together at the end or rolled
                // back in the catch.
                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    // Replace mode: rows of this header are removed except those whose
                    // ctlUploadFlag is 'U', which stay and then block re-import of the same note
                    // through the check below.
                    DBCommand = new MySqlCommand("Delete from formgstr1cdnr where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    DBCommand.Parameters.AddWithValue("@Gstr1Id", oGstr1Id);
                    DBCommand.ExecuteNonQuery();
                }
                string sqlQuery = "Select * from formgstr1cdnr  where Gstr1Id=@Gstr1Id";

                DBCommand = new MySqlCommand(sqlQuery, cnGST);
                DBCommand.Parameters.AddWithValue("@Gstr1Id", oGstr1Id);
                // A snapshot of the rows left after the delete, taken once; rows inserted during
                // this run are not added to it.
                MySqlDataAdapter dbAdapter = new MySqlDataAdapter(DBCommand);
                DataTable dtDatabase = new DataTable("formgstr1cdnr");
                dbAdapter.Fill(dtDatabase);
                // The distinct rows keep only note-level columns and leave out rate, taxable value
                // and cess. A note spread over several rate lines therefore becomes one group.
                DataTable dtInvl = dtGSTExcel.DefaultView.ToTable(true, new string[] { "F1", "F3", "F4", "F5", "F6", "F7", "F8", "F9", "F14" });

                double intTxble = 0;

                foreach (DataRow row in dtInvl.Rows)
                {
                    // dblRate and dblTaxableVal are class fields, so they are reset for each group
                    // instead of carrying values from the previous one.
                    dblRate = "";
                    intTxble = 0;
                    dblTaxableVal = 0;

                    // Line numbering restarts when the F5 value differs from that of the previous
                    // group.
                    if (Gstin.ToString().Trim() != row[3].ToString().Trim())
                    {
                        slno = 0;
                    }
                    Gstin = row[3].ToString().Trim();
                    // Isnull(...,'') lets blank cells match the empty strings that the distinct
                    // row holds for them, so Select returns every sheet row of this group.
                    string stQuerry = "Isnull(F1,'')= '" + row[0].ToString() + "' AND Isnull(F3,'')= '" + row[1].ToString() + "'  AND Isnull(F4,'')= '" + row[2]
                                         + "' AND F5= '" + row[3] + "' AND F6= '" + row[4] + "' AND F7= '" + row[5] + "' AND Isnull(F8,'')= '" + row[6] + "' AND Isnull(F9,'')= '" + row[7] + "'  AND Isnull(F14,'')= '" + row[8].ToString() + "'";

                    DataRow[] dtInv = dtGSTExcel.Select(stQuerry, "F11 Asc");

                    // The clone retypes rate, taxable value and cess as double, so ImportRow
                    // converts them and Compute can sum numbers and compare the rate numerically.
                    DataTable dtInvFltr = dtGSTExcel.Clone();
                    dtInvFltr.Columns["F11"].DataType = typeof(double);
                    dtInvFltr.Columns["F12"].DataType = typeof(double);
                    dtInvFltr.Columns["F13"].DataType = typeof(double);

                    foreach (DataRow dr in dtInv)
                    {
                        dtInvFltr.ImportRow(dr);
                    }

                    foreach (DataRow invdr in dtInv)
                    {
                        if (Array.FindIndex(dtInv, r => r[10].ToString() == invdr[10].ToString()) == Array.IndexOf(dtInv, invdr))
                        {
                            // A note already stored under the same recipient GSTIN and note number
                            // is skipped before slno advances, so no line number is used for it.
                            DataRow[] dr2 = dtDatabase.Select("CGSTIN = '" + invdr[0].ToString() + "' AND NoteNum= '" + invdr[4].ToString() + "'");
                            if (dr2.Length > 0)
                            {
                                continue;
                            }

                            // Numbering is per group and counts only the rate rows that are
                            // inserted.
                            slno = slno + 1;


                            dblRate = invdr[10].ToString();
                            intTxble = 0;
                            dblTaxableVal = 0;
                            // Compute returns DBNull when no row matches or all values are null,
                            // so the totals stay 0 then. An empty rate is matched with IS NULL
                            // because a null cell prints as empty text.
                            if (!Convert.IsDBNull(dtInvFltr.Compute("Sum(F12)", invdr[10].ToString() == "" ? "F11 IS NULL" : "F11=" + invdr[10].ToString())))
                            {
                                dblTaxableVal = (double)dtInvFltr.Compute("Sum(F12)", invdr[10].ToString() == "" ? "F11 IS NULL" : "F11=" + invdr[10].ToString());
                            }
                            if (!Convert.IsDBNull(dtInvFltr.Compute("Sum(F13)", invdr[10].ToString() == "" ? "F11 IS NULL" : "F11=" + invdr[10].ToString())))
                            {
                                intTxble = (double)dtInvFltr.Compute("Sum(F13)", invdr[10].ToString() == "" ? "F11 IS NULL" : "F11=" + invdr[10].ToString());
                            }
                            DBCommand = new MySqlCommand("Insert Into formgstr1cdnr (Gstr1Id,CGSTIN,NoteType,NoteNum,NoteDate,InvoiceNum,InvoiceDate,InvoiceValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,PreGSTRegime,LineNo,TaxableValue,CDNApplicableTo,DifferentialPercent) values (@Gstr1Id,@CGSTIN,@NoteType,@NoteNum,@NoteDate,@InvoiceNum,@InvoiceDate,@InvoiceValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@PreGSTRegime,@LineNo,@TaxableValue,@CDNApplicableTo,@DifferentialPercent)", cnGST);

                            DBCommand.Parameters.AddWithValue("@Gstr1Id", oGstr1Id);
                            // The recipient GSTIN is upper-cased and trimmed, then cut to its
                            // first 15 characters when longer.
                            if (invdr[0].ToString().ToUpper().Trim().Length > 15)
                            {
                                DBCommand.Parameters.AddWithValue("@CGSTIN", invdr[0].ToString().ToUpper().Trim().Substring(0, 15));
                            }
                            else
                            {
                                DBCommand.Parameters.AddWithValue("@CGSTIN", invdr[0].ToString().ToUpper().Trim());
                            }
                            DBCommand.Parameters.AddWithValue("@InvoiceNum", invdr[2].ToString().Trim());
                            // Text with '/' or '-' is parsed as a date string, an empty cell is
                            // passed through unchanged, and any other value is read as a
                            // spreadsheet serial day number through FromOADate.
                            if (invdr[3].ToString().Contains("/") || invdr[3].ToString().Contains("-"))
                            {
                                DBCommand.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(invdr[3]));
                            }
                            else if (string.IsNullOrEmpty(invdr[3].ToString()))
                            {
                                DBCommand.Parameters.AddWithValue("@InvoiceDate", invdr[3]);
                            }
                            else
                            {
                                DBCommand.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(invdr[3].ToString())));
                            }
                            DBCommand.Parameters.AddWithValue("@NoteNum", invdr[4]);
                            if (invdr[5].ToString().Contains("/") || invdr[5].ToString().Contains("-"))
                            {
                                DBCommand.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(invdr[5]));
                            }
                            else if (string.IsNullOrEmpty(invdr[5].ToString()))
                            {
                                DBCommand.Parameters.AddWithValue("@NoteDate", invdr[5]);
                            }
                            else { DBCommand.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(invdr[5].ToString()))); }
                            DBCommand.Parameters.AddWithValue("@NoteType", invdr[6]);
                            DBCommand.Parameters.AddWithValue("@PreGSTRegime", invdr[13]);

                            // CDNApplicableTo is "B2B" whenever a recipient GSTIN is present and
                            // empty otherwise.
                            if (!string.IsNullOrEmpty(invdr[0].ToString()))
                            {
                                DBCommand.Parameters.AddWithValue("@CDNApplicableTo", "B2B");
                            }
                            else
                            {
                                DBCommand.Parameters.AddWithValue("@CDNApplicableTo", "");
                            }

                            // The stored Rate becomes "0" for an empty rate cell; the tax below
                            // uses dblRate as set before the sums.
                            if (invdr[10].ToString() != "")
                            {
                                dblRate = invdr[10].ToString();
                            }
                            else { dblRate = "0"; }


                            // A blank, single-space or "0" applicable percent gives a multiplier
                            // of 1; otherwise the cell value is used as the multiplier directly.
                            double dblApplicablePct = (invdr[9].ToString() == "" || invdr[9].ToString() == " " || invdr[9].ToString() == "0") ? 1 : Convert.ToDouble(invdr[9]);
                            if (invdr[7].ToString() != "")
                            {
                                // Same state when the client gstin's first two characters equal
                                // the place-of-supply code padded to two digits. Example: rate 18,
                                // taxable 1000, multiplier 1 gives CGST 90 and SGST 90, while
                                // another state gives IGST 180.
                                if (gstin.ToString().Substring(0, 2).Trim() == invdr[7].ToString().Trim().PadLeft(2, '0').Substring(0, 2))
                                {
                                    DBCommand.Parameters.AddWithValue("@IGSTAmt", 0);
                                    DBCommand.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                    DBCommand.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);

                                }
                                else
                                {
                                    DBCommand.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                    DBCommand.Parameters.AddWithValue("@CGSTAmt", 0);
                                    DBCommand.Parameters.AddWithValue("@SGSTAmt", 0);
                                }
                            }
                            else if (invdr[0].ToString().Substring(0, 2).Trim() == gstin.ToString().Substring(0, 2).Trim())
                            {
                                DBCommand.Parameters.AddWithValue("@IGSTAmt", 0);
                                DBCommand.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                DBCommand.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                            }
                            else
                            {
                                DBCommand.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                DBCommand.Parameters.AddWithValue("@CGSTAmt", 0);
                                DBCommand.Parameters.AddWithValue("@SGSTAmt", 0);
                            }
                            // An empty invoice value cell is stored as 0.
                            DBCommand.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(invdr[8].ToString()) ? 0 : invdr[8]));
                            DBCommand.Parameters.AddWithValue("@LineNo", slno);
                            DBCommand.Parameters.AddWithValue("@Rate", dblRate);
                            DBCommand.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            DBCommand.Parameters.AddWithValue("@InvCessAmt", intTxble);
                            // The same blank, space or "0" test as the multiplier stores
                            // DifferentialPercent as null instead of 1.
                            if (invdr[9].ToString() == "" || invdr[9].ToString() == " " || invdr[9].ToString() == "0")
                            {
                                DBCommand.Parameters.AddWithValue("@DifferentialPercent", null);
                            }
                            else
                            {
                                DBCommand.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(invdr[9].ToString()) ? 0 : invdr[9]));
                            }
                            DBCommand.ExecuteNonQuery();
                        }
                    }
                }
                // The commit runs only after all groups are inserted, so the sheet's rows are
                // saved together or not at all.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // A failing rollback is swallowed so the original exception is still logged and
                // reported.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // Any failure stops the import of this sheet, and the rows inserted so far are
                // rolled back with the delete. The sheet name is added to the error list, and the
                // method returns false.
                Logger.DBError(ex, prgBar);
                // strError collects the labels of failed sheets, each followed by a comma.
                strError += "CDNR,";
                return false;
            }

        }

        /// <summary>
        /// Function to Import the Amendment to Credit Debit form from Excel
        /// </summary>
        public bool ImpGSTR1cdnra()
        {
            // Header rows are kept in this read because the checks below look for header text to
            // tell the sheet layouts apart. Errors here are not caught in this method and reach
            // the caller.
            da = new OleDbDataAdapter("select * from [cdnra$] Where [F1] IS NOT NULL", con);
            da.TableMappings.Add("cdnra$", "TestTable");
            dbset = new DataSet();
            da.Fill(dbset);
            DataTable dtGSTExcel = dbset.Tables[0];
            // A sheet without the "Applicable % of Tax Rate" header in F12 is handled by
            // ImpGSTR1cdnraOld.
            DataRow[] dRwsRCPOS = dtGSTExcel.Select("F12 = 'Applicable % of Tax Rate'");

            if (dRwsRCPOS.Length > 0)
            {
                // Among sheets with that header, a "Reverse Charge" header in F9 picks the
                // importer that also stores reverse charge and place of supply.
                DataRow[] dRws = dtGSTExcel.Select("F9 = 'Reverse Charge'");
                if (dRws.Length > 0)
                {
                    ImpGSTR1cdnraWithPosAndReverseCharge();
                }
                else
                {
                    ImpGSTR1cdnraWithDP();
                }
            }
            else
            {
                ImpGSTR1cdnraOld();

            }
            // Returns true once the chosen importer has run, whatever that importer returned.
            return true;
        }

        /// <summary>
        /// Imports the cdnra layout that has reverse charge, place of supply and supply type
        /// columns. It follows the same steps as ImpGSTR1cdnrWithDP against formgstr1cdnra, but
        /// original note fields replace the invoice fields, and tax, place of supply and invoice
        /// type depend on the supply type text in F10.
        /// </summary>
        public bool ImpGSTR1cdnraWithPosAndReverseCharge()
        {
            MySqlTransaction tx = null;
            try
            {
                // Index positions in this layout: 0 is recipient GSTIN; 2 and 3 are original note
                // number and date; 4 to 6 are note number, note date and note type; 7 is place of
                // supply; 8 is reverse charge; 9 is supply type; 10 is invoice value; 11 is
                // applicable percent; 12 is rate.
                da = new OleDbDataAdapter("select * from [cdnra$] Where ([F1] IS NOT NULL AND [F1] <> 'GSTIN/UIN of Recipient') AND([F6] IS NOT NULL) order by [F5]", con);
                da.TableMappings.Add("cdnr$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);

                DataTable dtGSTExcel = dbset.Tables[0];
                // The rate column here is F13, so sorting, grouping by rate and the sums use F13,
                // F14 and F15.
                dtGSTExcel.DefaultView.Sort = "F13 Asc";

                if ((cnGST.State == ConnectionState.Closed))
                {
                    cnGST.Open();

                }

                MySqlCommand DBCommand = new MySqlCommand();
                object oGstr1Id;
                string Gstin = "";
                int slno = 1;
                DBCommand = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                DBCommand.Parameters.AddWithValue("@ClientId", TPClientID);
                DBCommand.Parameters.AddWithValue("@FilingPeriod", filingPeriod);

                oGstr1Id = DBCommand.ExecuteScalar();


                if (oGstr1Id == null)
                {
                    DBCommand = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    DBCommand.Parameters.AddWithValue("@ClientId", TPClientID);
                    DBCommand.Parameters.AddWithValue("@GSTIN", gstin);
                    DBCommand.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    DBCommand.Parameters.AddWithValue("@GrossTurnOver", 0);
                    DBCommand.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    DBCommand.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    DBCommand.Parameters.AddWithValue("@AppVersion", "");
                    DBCommand.Parameters.AddWithValue("@HashCode", "");
                    DBCommand.Parameters.AddWithValue("@AppMode", "");
                    DBCommand.Parameters.AddWithValue("@FormName", "GSTR1");
                    oGstr1Id = DBCommand.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    // The delete keeps rows flagged 'U', as in the cdnr import.
                    DBCommand = new MySqlCommand("Delete from formgstr1cdnra where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    DBCommand.Parameters.AddWithValue("@Gstr1Id", oGstr1Id);
                    DBCommand.ExecuteNonQuery();
                }
                string sqlQuery = "Select * from formgstr1cdnra  where Gstr1Id=@Gstr1Id";

                DBCommand = new MySqlCommand(sqlQuery, cnGST);
                DBCommand.Parameters.AddWithValue("@Gstr1Id", oGstr1Id);
                MySqlDataAdapter dbAdapter = new MySqlDataAdapter(DBCommand);
                DataTable dtDatabase = new DataTable("formgstr1cdnra");
                dbAdapter.Fill(dtDatabase);

                // The note-level columns here run from F1 to F11 without F2; rate, taxable value
                // and cess in F13 to F15 are left out so each note collapses to one group.
                DataTable dtInvl = dtGSTExcel.DefaultView.ToTable(true, new string[] { "F1", "F3", "F4", "F5", "F6", "F7", "F8", "F9", "F10", "F11" });

                double intTxble = 0;

                foreach (DataRow row in dtInvl.Rows)
                {
                    dblRate = "";
                    intTxble = 0;
                    dblTaxableVal = 0;

                    // row[5] is F7, so line numbering restarts when that column changes between
                    // groups.
                    if (Gstin.ToString().Trim() != row[5].ToString().Trim())
                    {
                        slno = 0;
                    }
                    Gstin = row[5].ToString().Trim();
                    // Single quotes in cell text are doubled so that the filter stays valid.
                    string stQuerry = "Isnull(F1,'')= '" + row[0].ToString().Replace("'", "''") + "' AND Isnull(F3,'')= '" + row[1].ToString().Replace("'", "''") + "'  AND F4= '" + row[2].ToString().Replace("'", "''")
                                         + "' AND Isnull(F5,'')= '" + row[3].ToString().Replace("'", "''") + "' AND F6= '" + row[4].ToString().Replace("'", "''") + "' AND Isnull(F7,'')= '" + row[5].ToString().Replace("'", "''") + "' AND Isnull(F8,'')= '" + row[6].ToString().Replace("'", "''") + "' AND Isnull(F9,'')= '" + row[7].ToString().Replace("'", "''") + "' AND Isnull(F10,'')= '" + row[8].ToString().Replace("'", "''") + "' AND Isnull(F11,'')= '" + row[9].ToString().Replace("'", "''") + "'";

                    // Rows of the group are returned in rate order, so the first row for each rate
                    // comes first.
                    DataRow[] dtInv = dtGSTExcel.Select(stQuerry, "F13 Asc");
                    DataTable dtInvFltr = dtGSTExcel.Clone();
                    dtInvFltr.Columns["F13"].DataType = typeof(double);
                    dtInvFltr.Columns["F14"].DataType = typeof(double);
                    dtInvFltr.Columns["F15"].DataType = typeof(double);

                    foreach (DataRow dr in dtInv)
                    {
                        dtInvFltr.ImportRow(dr);
                    }

                    foreach (DataRow invdr in dtInv)
                    {
                        // As in the cdnr import, only the first row per distinct F13 rate is
                        // inserted, carrying the sums of F14 and F15 over all rows with that rate.
                        if (Array.FindIndex(dtInv, r => r[12].ToString() == invdr[12].ToString()) == Array.IndexOf(dtInv, invdr))
                        {
                            // The lookup uses the snapshot taken before the loop, so notes already
                            // stored under this header are skipped.
                            DataRow[] dr2 = dtDatabase.Select("CGSTIN = '" + invdr[0].ToString().Replace("'", "''") + "' AND NoteNum= '" + invdr[4].ToString().Replace("'", "''") + "'");
                            if (dr2.Length > 0)
                            {
                                continue;
                            }

                            slno = slno + 1;


                            dblRate = invdr[12].ToString();
                            intTxble = 0;
                            dblTaxableVal = 0;
                            // DBNull sums leave taxable value and cess at 0; an empty rate matches
                            // null F13 cells.
                            if (!Convert.IsDBNull(dtInvFltr.Compute("Sum(F14)", invdr[12].ToString() == "" ? "F13 IS NULL" : "F13=" + invdr[12].ToString())))
                            {
                                dblTaxableVal = (double)dtInvFltr.Compute("Sum(F14)", invdr[12].ToString() == "" ? "F13 IS NULL" : "F13=" + invdr[12].ToString());
                            }
                            if (!Convert.IsDBNull(dtInvFltr.Compute("Sum(F15)", invdr[12].ToString() == "" ? "F13 IS NULL" : "F13=" + invdr[12].ToString())))
                            {
                                intTxble = (double)dtInvFltr.Compute("Sum(F15)", invdr[12].ToString() == "" ? "F13 IS NULL" : "F13=" + invdr[12].ToString());
                            }
                            DBCommand = new MySqlCommand("Insert Into formgstr1cdnra (Gstr1Id,CGSTIN,NoteType,OriginalNoteNum,OriginalNoteDate,NoteNum,NoteDate,InvoiceValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,PlaceOfSupply,ReverseCharge,InvoiceType,LineNo,TaxableValue,CDNApplicableTo,DifferentialPercent) values (@Gstr1Id,@CGSTIN,@NoteType,@OriginalNoteNum,@OriginalNoteDate,@NoteNum,@NoteDate,@InvoiceValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@PlaceOfSupply,@ReverseCharge,@InvoiceType,@LineNo,@TaxableValue,@CDNApplicableTo,@DifferentialPercent)", cnGST);

                            DBCommand.Parameters.AddWithValue("@Gstr1Id", oGstr1Id);
                            if (invdr[0].ToString().ToUpper().Trim().Length > 15)
                            {
                                DBCommand.Parameters.AddWithValue("@CGSTIN", invdr[0].ToString().ToUpper().Trim().Substring(0, 15));
                            }
                            else
                            {
                                DBCommand.Parameters.AddWithValue("@CGSTIN", invdr[0].ToString().ToUpper().Trim());
                            }
                            // The original note number is passed as the raw cell value, without
                            // trimming.
                            DBCommand.Parameters.AddWithValue("@OriginalNoteNum", invdr[2]);
                            if (invdr[3].ToString().Contains("/") || invdr[3].ToString().Contains("-"))
                            {
                                DBCommand.Parameters.AddWithValue("@OriginalNoteDate", Convert.ToDateTime(invdr[3]));
                            }
                            else if (string.IsNullOrEmpty(invdr[3].ToString()))
                            {
                                DBCommand.Parameters.AddWithValue("@OriginalNoteDate", invdr[3]);
                            }
                            else
                            {
                                DBCommand.Parameters.AddWithValue("@OriginalNoteDate", DateTime.FromOADate(Convert.ToDouble(invdr[3].ToString())));
                            }
                            DBCommand.Parameters.AddWithValue("@NoteNum", invdr[4]);
                            if (invdr[5].ToString().Contains("/") || invdr[5].ToString().Contains("-"))
                            {
                                DBCommand.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(invdr[5]));
                            }
                            else if (string.IsNullOrEmpty(invdr[5].ToString()))
                            {
                                DBCommand.Parameters.AddWithValue("@NoteDate", invdr[5]);
                            }
                            else { DBCommand.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(invdr[5].ToString()))); }
                            DBCommand.Parameters.AddWithValue("@NoteType", invdr[6]);

                            // Any 'Y' in the upper-cased text gives "Y", so "Yes" and "y" both
                            // become "Y"; blank or other text gives "N".
                            string strRC = invdr[8].ToString().ToUpper().Contains("Y") ? "Y" : "N";
                            DBCommand.Parameters.AddWithValue("@ReverseCharge", strRC);

                            // Blank, a single space or "0" gives a multiplier of 1; other cells
                            // multiply the computed tax directly.
                            double dblApplicablePct = (invdr[11].ToString() == "" || invdr[11].ToString() == " " || invdr[11].ToString() == "0") ? 1 : Convert.ToDouble(invdr[11]);
                            // For SEZ supplies and intra-state supplies that attract IGST, central
                            // and state tax are always zero. Integrated tax is charged for all of
                            // them except SEZ supplies without payment.
                            if (invdr[9].ToString() == "Intra-State supplies attracting IGST" || invdr[9].ToString() == "SEZ supplies with payment" || invdr[9].ToString() == "SEZ supplies without payment")
                            {
                                // A place-of-supply cell of exactly "28" is stored as "37"; other
                                // non-blank values are padded to two digits and cut to two
                                // characters.
                                if (invdr[7].ToString() == "28")
                                {
                                    DBCommand.Parameters.AddWithValue("@PlaceOfSupply", "37");
                                }
                                else if (invdr[7].ToString() != "" && invdr[7].ToString() != null)
                                {
                                    DBCommand.Parameters.AddWithValue("@PlaceOfSupply", invdr[7].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                }
                                else
                                {
                                    // A blank place of supply falls back to the first two
                                    // characters of the recipient GSTIN.
                                    DBCommand.Parameters.AddWithValue("@PlaceOfSupply", invdr[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                }
                                // Example: rate 12, taxable 500 and multiplier 1 give IGST 60 for
                                // these two types, and 0 for SEZ supplies without payment.
                                if (invdr[9].ToString() == "SEZ supplies with payment" || invdr[9].ToString() == "Intra-State supplies attracting IGST")
                                {
                                    DBCommand.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                }
                                else
                                {
                                    DBCommand.Parameters.AddWithValue("@IGSTAmt", 0);
                                }
                                DBCommand.Parameters.AddWithValue("@CGSTAmt", 0);
                                DBCommand.Parameters.AddWithValue("@SGSTAmt", 0);
                            }
                            else if (invdr[7].ToString() != "")
                            {
                                DBCommand.Parameters.AddWithValue("@PlaceOfSupply", invdr[7].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                // A one-character place of supply is padded before comparing,
                                // so "7" matches a client state code of 07.
                                if (gstin.ToString().Substring(0, 2).Trim() == invdr[7].ToString().Trim().PadLeft(2, '0').Substring(0, 2).Trim())
                                {
                                    DBCommand.Parameters.AddWithValue("@IGSTAmt", 0);
                                    DBCommand.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                    DBCommand.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);

                                }
                                else
                                {
                                    DBCommand.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                    DBCommand.Parameters.AddWithValue("@CGSTAmt", 0);
                                    DBCommand.Parameters.AddWithValue("@SGSTAmt", 0);
                                }
                            }
                            else
                            {
                                // Without a place of supply, both the stored code and the
                                // same-state test use the recipient GSTIN's first two characters;
                                // text shorter than two characters throws into the catch.
                                DBCommand.Parameters.AddWithValue("@PlaceOfSupply", invdr[0].ToString().Trim().Substring(0, 2).Trim());
                                if (invdr[0].ToString().Substring(0, 2).Trim() == gstin.ToString().Substring(0, 2).Trim())
                                {
                                    DBCommand.Parameters.AddWithValue("@IGSTAmt", 0);
                                    DBCommand.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                    DBCommand.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                }
                                else
                                {
                                    DBCommand.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                    DBCommand.Parameters.AddWithValue("@CGSTAmt", 0);
                                    DBCommand.Parameters.AddWithValue("@SGSTAmt", 0);
                                }
                            }

                            if (!string.IsNullOrEmpty(invdr[0].ToString()))
                            {
                                DBCommand.Parameters.AddWithValue("@CDNApplicableTo", "B2B");
                            }
                            else
                            {
                                DBCommand.Parameters.AddWithValue("@CDNApplicableTo", "");
                            }

                            if (invdr[12].ToString() != "")
                            {
                                dblRate = invdr[12].ToString();
                            }
                            else { dblRate = "0"; }

                            // The supply type text maps to R, SEWP, SEWOP, DE or CBW. Intra-state
                            // supplies that attract IGST share CBW with bonded warehouse sales,
                            // and unknown text stores an empty type.
                            if (invdr[9].ToString() == "Regular" || invdr[9].ToString() == "Regular B2B")
                            {
                                DBCommand.Parameters.AddWithValue("@InvoiceType", "R");
                            }
                            else if (invdr[9].ToString() == "SEZ supplies with payment")
                            {
                                DBCommand.Parameters.AddWithValue("@InvoiceType", "SEWP");
                            }
                            else if (invdr[9].ToString() == "SEZ supplies without payment")
                            {
                                DBCommand.Parameters.AddWithValue("@InvoiceType", "SEWOP");
                            }
                            else if (invdr[9].ToString() == "Deemed Exp")
                            {
                                DBCommand.Parameters.AddWithValue("@InvoiceType", "DE");
                            }
                            else if (invdr[9].ToString() == "Sale from Bonded WH" || invdr[9].ToString() == "Intra-State supplies attracting IGST")
                            {
                                DBCommand.Parameters.AddWithValue("@InvoiceType", "CBW");
                            }
                            else
                            {
                                DBCommand.Parameters.AddWithValue("@InvoiceType", "");
                            }
                            // An empty invoice value cell is stored as 0.
                            DBCommand.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(invdr[10].ToString()) ? 0 : invdr[10]));
                            DBCommand.Parameters.AddWithValue("@LineNo", slno);
                            DBCommand.Parameters.AddWithValue("@Rate", dblRate);
                            DBCommand.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            DBCommand.Parameters.AddWithValue("@InvCessAmt", intTxble);
                            // The same blank, space or "0" test that sets the multiplier to 1
                            // stores DifferentialPercent as null.
                            if (invdr[11].ToString() == "" || invdr[11].ToString() == " " || invdr[11].ToString() == "0")
                            {
                                DBCommand.Parameters.AddWithValue("@DifferentialPercent", null);
                            }
                            else
                            {
                                DBCommand.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(invdr[11].ToString()) ? 0 : invdr[11]));
                            }
                            DBCommand.ExecuteNonQuery();
                        }
                    }
                }
                // The commit happens after every group, so the whole cdnra sheet is saved at once.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rollback errors are ignored so the logged error is the one that stopped the
                // import.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // The failed sheet is recorded as "CDNRA," in the shared error list, and the
                // method returns false.
                strError += "CDNRA,";
                return false;
            }

        }
        #endregion
    }
}
