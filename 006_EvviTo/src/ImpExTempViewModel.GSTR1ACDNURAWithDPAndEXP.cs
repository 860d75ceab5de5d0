/*
 * Reads rows from the cdnura and exp sheets of a workbook through the OleDb connection con and
 * writes them into MySQL over cnGST. Each row goes under one FormGstr1 header row per client and
 * filing period, with FormName 'GSTR1A'. Each importer takes the same path: fill a DataTable from
 * the sheet, find or create the header row, open a transaction, and delete the rows not flagged
 * 'U' unless AppendON is set. It then loads what remains as a duplicate check, groups the sheet
 * rows, and inserts one table row per tax rate in each group before committing. The methods share
 * class fields such as da, dbset, dblRate, dblTaxableVal and strError, and each call overwrites
 * them. ImpGSTR1Aexp reads the exp sheet's header caption to choose which export importer runs.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MySql.Data.MySqlClient;
using System.Data.OleDb;
using Caliburn.Micro;
using System.Data;
using EvviTo.Controls;
using EvviTo.API;
using RestSharp;
using Newtonsoft.Json;
using EvviTo.Controls.GSTR;
using System.Windows.Threading;
using Notifications.Wpf;
using Microsoft.Win32;



namespace EvviTo
{
    public partial class ImpExTempViewModel : Workspace, INotifyPropertyChanged
    {
        #region Import CDNURA
        /// <summary>
        /// Imports the cdnura sheet into formgstr1cdnura under the GSTR1A header row for this
        /// client and period. It returns false after logging and appending "CDNURA," to strError if
        /// any step throws. The delete and the rows inserted before the failure are rolled back.
        /// </summary>
        public bool ImpGSTR1AcdnuraWithDP()
        {
            // Declared outside the try so the catch can roll back whatever the transaction has
            // done; it stays null when the failure comes before BeginTransaction, and then nothing
            // is rolled back.
            MySqlTransaction tx = null;
            try
            {
                // The F7 test drops the sheet's header row, whose F7 cell holds the column
                // caption, and rows without a note date. Columns are used by position: F1 type, F2
                // original note number, F3 original note date, F4 original invoice number, F5
                // original invoice date, F6 note number, F7 note date, F8 note type, F10 note
                // value, F11 differential percent, F12 rate, F13 taxable value, F14 cess, F15
                // pre-GST regime.
                da = new OleDbDataAdapter("select * from [cdnura$] Where [F1] IS NOT NULL AND ([F7] IS NOT NULL AND [F7] <> 'Revised Note/Refund Voucher date') order by [F6]", con);
                da.TableMappings.Add("cdnura$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable tempdata = dbset.Tables[0];
                // The distinct-group table below is built from this view, so groups are listed in
                // order of the rate of their first row, and that order decides when lineNum
                // resets.
                tempdata.DefaultView.Sort = "F12 Asc";

                // The connection may already be open from an earlier import; it is only opened
                // when closed and is not closed here.
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                MySqlCommand cmd = new MySqlCommand();
                object gstr1Id;
                // prevInvValue holds the note number (F6) of the previous group and lineNum counts
                // inserted lines for the current note.
                string prevInvValue = "";
                int lineNum = 0;
                // Looks for the 'Saved Data' GSTR1A header of this client and period; with several
                // matches ExecuteScalar returns the lowest Gstr1Id because of the ordering, and
                // null when there is none.
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=" + TPClientID + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                gstr1Id = cmd.ExecuteScalar();
                if (gstr1Id == null)
                {
                    // Creates the header with zero turnover and empty version, hash and mode, and
                    // reads its new key back in the same call. This runs before the transaction
                    // starts, so the header stays even if the import later rolls back.
                    cmd = new MySqlCommand(@"Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,
                            AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,
                            @CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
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
                    gstr1Id = cmd.ExecuteScalar();
                }

                // The delete and every insert below run after this point, which is what the catch
                // rolls back.
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // Without AppendON, the rows of this header are replaced, except those whose
                    // ctlUploadFlag is 'U'. The IS NULL test is needed because <> alone never
                    // matches a NULL flag.
                    cmd = new MySqlCommand("Delete from formgstr1cdnura where Gstr1Id=" + gstr1Id + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.ExecuteNonQuery();
                }

                string str2 = ("Select * from formgstr1cdnura  where Gstr1Id=" + gstr1Id) ?? "";
                cmd = new MySqlCommand(str2, cnGST);
                MySqlDataAdapter da1 = new MySqlDataAdapter(str2, cnGST);
                DataTable existingData = new DataTable("formgstr1cdnura");
                // existingData is read once, after the delete, so it holds only the rows that
                // survived it, or all rows in append mode. Notes inserted during this run are not
                // added to it, which lets one note with several rates get one row per rate.
                da1.Fill(existingData);

                // Distinct combinations of the note's identifying columns; each becomes one group.
                // F11 to F14 are left out, so rows differing only in those fall into the same
                // group. F15 sits at index 10 of dt, while in the full sheet rows (dr below) index
                // 10 is F11 and F15 is index 14.
                DataTable dt = tempdata.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F8", "F9", "F10", "F15");

                double dblCessAmt = 0;
                foreach (DataRow dtdr in dt.Rows)
                {
                    // These are class fields shared with the other importers, so they are cleared
                    // for every group.
                    dblRate = "";
                    dblCessAmt = 0;
                    dblTaxableVal = 0;
                    if (prevInvValue.ToString().Trim() != dtdr[5].ToString().Trim())
                    {
                        lineNum = 0;
                    }
                    prevInvValue = dtdr[5].ToString().Trim();
                    DataRow[] rs;
                    // Filter that picks back every sheet row of this group. Only F1, F8, F9 and
                    // F15 are wrapped in Isnull, so a blank in those matches the empty string that
                    // a DBNull value becomes when concatenated. Values are embedded between single
                    // quotes.
                    string str = @"Isnull(F1,'')= '" + dtdr[0] + "' AND F2= '" + dtdr[1] + "'  AND F3= '" + dtdr[2] + "' AND F4= '" + dtdr[3] + "' AND F5= '" + dtdr[4] + "' AND F6= '" + dtdr[5] + "' AND F7= '" + dtdr[6] + "' AND Isnull(F8,'')= '" + dtdr[7] + "' AND Isnull(F9,'')= '" + dtdr[8] + "' AND F10= '" + dtdr[9] + "' AND Isnull(F15,'')= '" + dtdr[10] + "'";
                    rs = tempdata.Select(str, "F12 Asc");
                    // Copy of the schema with rate, taxable value and cess retyped as double, so
                    // Compute can sum them and compare the rate numerically; ImportRow converts
                    // each cell into the new type.
                    DataTable dt2 = tempdata.Clone();
                    dt2.Columns["F12"].DataType = typeof(double);
                    dt2.Columns["F13"].DataType = typeof(double);
                    dt2.Columns["F14"].DataType = typeof(double);
                    foreach (DataRow row in rs)
                    {
                        dt2.ImportRow(row);
                    }

                    // Example: rows sorted to rates 5, 18, 18 give two inserts, and the 18 insert
                    // sums both of its rows.
                    foreach (DataRow dr in rs)
                    {
                        // Only the first row of each rate (a blank rate is a rate of its own)
                        // triggers an insert; later rows at the same rate are folded into that one
                        // insert's sums.
                        if (Array.FindIndex(rs, r => r[11].ToString() == dr[11].ToString()) == Array.IndexOf(rs, dr))
                        {
                            // A note number already present in existingData is skipped entirely,
                            // for every rate it has.
                            if (existingData.Select("NoteNum= '" + dr[5].ToString() + "'").Length == 0)
                            {
                                // lineNum grows only when a row is inserted, so a skipped rate
                                // does not use up a line number.
                                lineNum = lineNum + 1;
                                dblRate = dr[11].ToString();
                                dblCessAmt = 0;
                                dblTaxableVal = 0;
                                // Sums taxable value and cess over the group's rows at this rate;
                                // a blank rate selects the rows where F12 is null. Example: two
                                // rows at rate 18 with taxable 100 and 50 and cess 2 and 1 give
                                // TaxableValue 150, InvCessAmt 3 and IGSTAmt 18 × 150 / 100 = 27.
                                // Sum yields DBNull when no values match, hence the check before
                                // each cast.
                                if (!Convert.IsDBNull(dt2.Compute("Sum(F13)", dr[11].ToString() == "" ? "F12 IS NULL" : "F12=" + dr[11].ToString())))
                                {
                                    dblTaxableVal = (double)dt2.Compute("Sum(F13)", dr[11].ToString() == "" ? "F12 IS NULL" : "F12=" + dr[11].ToString());
                                }
                                if (!Convert.IsDBNull(dt2.Compute("Sum(F14)", dr[11].ToString() == "" ? "F12 IS NULL" : "F12=" + dr[11].ToString())))
                                {
                                    dblCessAmt = (double)dt2.Compute("Sum(F14)", dr[11].ToString() == "" ? "F12 IS NULL" : "F12=" + dr[11].ToString());
                                }


                                cmd = new MySqlCommand(@"Insert Into formgstr1cdnura (Gstr1Id,Type,NoteType,OriginalNoteNum,OriginalNoteDate,NoteNum,NoteDate,TotalNoteValue,Rate,IGSTAmt,InvCessAmt,PreGSTRegime,LineNo,TaxableValue,OrginalInvoiceNum,OrginalInvoiceDate,DifferentialPercent) values (@Gstr1Id,@Type,@NoteType,@OriginalNoteNum,@OriginalNoteDate,@NoteNum,@NoteDate,@TotalNoteValue,@Rate,@IGSTAmt,@InvCessAmt,@PreGSTRegime,@LineNo,@TaxableValue,@OrginalInvoiceNum,@OrginalInvoiceDate,@DifferentialPercent)", cnGST);
                                cmd.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                                // A blank rate is stored as rate 0, which also makes IGSTAmt 0.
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
                                // Dates are read three ways. Text containing '/' or '-' is parsed
                                // by Convert.ToDateTime under the current culture, and a blank
                                // cell is passed through unchanged. Anything else is taken as a
                                // spreadsheet serial number of days and turned into a date by
                                // DateTime.FromOADate. The same rule is repeated for every date
                                // column below.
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
                                // dr[14] is F15; the index differs from dt's because dr is a full
                                // sheet row.
                                cmd.Parameters.AddWithValue("@PreGSTRegime", dr[14]);
                                // IGST is computed here rather than read from the sheet: the rate
                                // times the summed taxable value, divided by 100.
                                cmd.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal) / 100.00);
                                // A blank note value is stored as 0.
                                cmd.Parameters.AddWithValue("@TotalNoteValue", Convert.ToDouble(string.IsNullOrEmpty(dr[9].ToString()) ? 0 : dr[9]));
                                cmd.Parameters.AddWithValue("@LineNo", lineNum);
                                cmd.Parameters.AddWithValue("@Rate", dblRate);
                                cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                cmd.Parameters.AddWithValue("@InvCessAmt", dblCessAmt);
                                // A differential percent that is blank, a single space or "0" is
                                // stored as null; any other value must convert to double. It comes
                                // from the first row of this rate only, since F11 is not part of
                                // the group key.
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
                // Commits only after every group is inserted, so the rows are all kept or all
                // rolled back; only the header created earlier survives a failure.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rollback errors are swallowed so the exception that stopped the import is the
                // one logged.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // Failed sheet names accumulate in strError, each followed by a comma, for example
                // "CDNURA,EXP," after two failures.
                strError = strError + "CDNURA,";
                return false;
            }
        }
        #endregion

        #region Import GSTR1A EXP
        /// <summary>
        /// Chooses the export importer by the caption in F8 of the sheet's header row. 'Applicable
        /// % of Tax Rate' selects ImpGSTR1AexpWithDP, 'Rate' selects ImpGSTR1AexpWithoutDP, and
        /// anything else falls back to ImpGSTR1AexpOld. The chosen method's result is discarded and
        /// true is returned, so a failure shows only through what that method records, for the two
        /// shown here by appending "EXP," to strError. This read is not inside a try, so an error
        /// here reaches the caller.
        /// </summary>
        public bool ImpGSTR1Aexp()
        {
            da = new OleDbDataAdapter("select * from [exp$] Where [F1] IS NOT NULL", con);
            da.TableMappings.Add("exp$", "TestTable");
            dbset = new DataSet();
            da.Fill(dbset);
            DataTable tempdata = dbset.Tables[0];
            // The sheet is read here only to test the header; the chosen importer reads it again
            // with its own filter.
            if (tempdata.Select("F8 = 'Applicable % of Tax Rate'").Length > 0)
            {
                ImpGSTR1AexpWithDP();
            }
            else if (tempdata.Select("F8 = 'Rate'").Length > 0)
            {
                ImpGSTR1AexpWithoutDP();
            }
            else
            {
                ImpGSTR1AexpOld();
            }
            return true;
        }

        /// <summary>
        /// Imports exp rows that have rate, taxable value and cess columns into formgstr1exportinv,
        /// one row per invoice and rate. It uses the same header lookup and transaction scheme as
        /// ImpGSTR1AcdnuraWithDP. On any exception it rolls back, appends "EXP," to strError and
        /// returns false.
        /// </summary>
        public bool ImpGSTR1AexpWithoutDP()
        {
            MySqlTransaction tx = null;
            try
            {
                // The row whose F1 reads 'Export Type' is the header and is dropped. By position:
                // F1 export type, F2 invoice number, F3 invoice date, F4 invoice value, F5 port
                // code, F6 shipping bill number, F7 shipping bill date, F8 rate, F9 taxable value,
                // F10 cess.
                da = new OleDbDataAdapter("select * from [exp$] Where ([F1] IS NOT NULL AND [F1] <> 'Export Type')", con);
                da.TableMappings.Add("exp$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable tempdata = dbset.Tables[0];

                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                MySqlCommand cmd = new MySqlCommand();

                // Same header lookup as in the cdnura import; a header inserted below is also
                // created outside the transaction.
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=" + TPClientID + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object gstr1Id = cmd.ExecuteScalar();
                if (gstr1Id == null)
                {
                    cmd = new MySqlCommand(@"Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,
                            AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,
                            @CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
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
                    gstr1Id = cmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // Same replacement rule as for cdnura: rows flagged 'U' survive the delete.
                    cmd = new MySqlCommand("Delete from formgstr1exportinv  where Gstr1Id=" + gstr1Id + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.ExecuteNonQuery();
                }

                string str2 = ("Select * from formgstr1exportinv  where Gstr1Id=" + gstr1Id) ?? "";
                cmd = new MySqlCommand(str2, cnGST);
                MySqlDataAdapter da1 = new MySqlDataAdapter(str2, cnGST);
                DataTable existingExportData = new DataTable("formgstr1exportinv");
                // Duplicate check source: an invoice already stored with the same export type and
                // number is skipped. Rows inserted later in this run are not added to it.
                da1.Fill(existingExportData);

                // Groups are the distinct invoice-level columns F1 to F7, and they follow the
                // order of the sheet rows, since the view is sorted only after this call.
                DataTable dt = tempdata.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6", "F7");
                tempdata.DefaultView.Sort = "F8 Asc";

                double dblCessAmt = 0;
                foreach (DataRow dtdr in dt.Rows)
                {
                    // null, not "": a first row with a blank rate is then imported too, at rate 0.
                    dblRate = null;
                    dblCessAmt = 0;
                    dblTaxableVal = 0;
                    DataRow[] rs;
                    // F3 and F4 are compared without Isnull, unlike the other five columns.
                    string str = @"Isnull(F1,'')= '" + dtdr[0] + "' AND Isnull(F2,'')= '" + dtdr[1] + "' AND F3= '" + dtdr[2] + "' AND F4= '" + dtdr[3] + "' AND Isnull(F5,'')= '" + dtdr[4].ToString() + "' AND IsNull(F6,'')= '" + dtdr[5].ToString() + "' AND Isnull(F7,'') = '" + dtdr[6].ToString() + "'";
                    // Returns the group's rows ordered by rate, so rows of equal rate are
                    // adjacent; the loop below relies on that to detect a new rate by comparing
                    // each row with the last rate handled.
                    rs = tempdata.Select(str, "F8 Asc");
                    DataTable dt2 = tempdata.Clone();
                    // Same retyping as in the cdnura import, here for rate, taxable value and
                    // cess.
                    dt2.Columns["F8"].DataType = typeof(double);
                    dt2.Columns["F9"].DataType = typeof(double);
                    dt2.Columns["F10"].DataType = typeof(double);
                    foreach (DataRow row in rs)
                    {
                        dt2.ImportRow(row);
                    }
                    foreach (DataRow dr in rs)
                    {
                        // Example: rates 5, 5, 18 in that order give inserts for the first 5 and
                        // for 18, and the second 5 is folded into the first insert's sums. When
                        // the invoice already exists, dblRate is never set, so every row repeats
                        // the check and is skipped.
                        if (dblRate != dr[7].ToString())
                        {
                            // The test is per invoice, not per rate, so an invoice already stored
                            // is skipped for all its rates.
                            if (existingExportData.Select("ExportType='" + dr[0].ToString() + "' and InvoiceNo= '" + dr[1].ToString() + "'").Length == 0)
                            {
                                dblRate = dr[7].ToString();
                                dblCessAmt = 0;
                                dblTaxableVal = 0;
                                // Sums the group's rows at the sheet's rate, even when a 0 is
                                // stored below; a blank rate selects the rows with a null F8.
                                if (!Convert.IsDBNull(dt2.Compute("Sum(F9)", dr[7].ToString() == "" ? "F8 IS NULL" : "F8=" + dr[7].ToString())))
                                {
                                    dblTaxableVal = (double)dt2.Compute("Sum(F9)", dr[7].ToString() == "" ? "F8 IS NULL" : "F8=" + dr[7].ToString());
                                }
                                if (!Convert.IsDBNull(dt2.Compute("Sum(F10)", dr[7].ToString() == "" ? "F8 IS NULL" : "F8=" + dr[7].ToString())))
                                {
                                    dblCessAmt = (double)dt2.Compute("Sum(F10)", dr[7].ToString() == "" ? "F8 IS NULL" : "F8=" + dr[7].ToString());
                                }
                                cmd = new MySqlCommand(@"Insert Into formgstr1exportinv (Gstr1Id,ExportType,InvoiceNo,InvoiceDate,InvoiceValue,ShippingBillNo,ShippingBillDate,ShippingBillPortCode,Rate,TaxableValue,IGSTAmt,InvCessAmt) values (@Gstr1Id,@ExportType,@InvoiceNo,@InvoiceDate,@InvoiceValue,@ShippingBillNo,@ShippingBillDate,@ShippingBillPortCode,@Rate,@TaxableValue,@IGSTAmt,@InvCessAmt)", cnGST);
                                cmd.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                                cmd.Parameters.AddWithValue("@ExportType", dr[0].ToString().Trim());
                                cmd.Parameters.AddWithValue("@InvoiceNo", dr[1].ToString().Trim());
                                if (dr[2].ToString().Contains("/") || dr[2].ToString().Contains("-"))
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr[2]));
                                }
                                else if (string.IsNullOrEmpty(dr[2].ToString()))
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceDate", dr[2]);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr[2].ToString())));
                                }
                                cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(dr[3].ToString()) ? 0 : dr[3]));
                                cmd.Parameters.AddWithValue("@ShippingBillNo", dr[5].ToString().Trim());
                                if (dr[6].ToString().Contains("/") || dr[6].ToString().Contains("-"))
                                {
                                    cmd.Parameters.AddWithValue("@ShippingBillDate", Convert.ToDateTime(dr[6]));
                                }
                                else if (string.IsNullOrEmpty(dr[6].ToString()))
                                {
                                    cmd.Parameters.AddWithValue("@ShippingBillDate", dr[6]);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@ShippingBillDate", DateTime.FromOADate(Convert.ToDouble(dr[6].ToString())));
                                }
                                cmd.Parameters.AddWithValue("@ShippingBillPortCode", dr[4]);
                                // A blank rate or an export type of WOPAY, compared without regard
                                // to case, is stored as rate 0. That gives IGSTAmt 0, while
                                // TaxableValue still carries the summed amount. Example: type WPAY
                                // at rate 18 with taxable 1000 stores IGSTAmt 180; with type WOPAY
                                // it stores rate 0 and IGSTAmt 0.
                                if (dr[7].ToString() != "" && dr[0].ToString().ToUpper() != "WOPAY")
                                {
                                    dblRate = dr[7].ToString();
                                }
                                else
                                {
                                    dblRate = "0";
                                }
                                cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                cmd.Parameters.AddWithValue("@Rate", dblRate);
                                cmd.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal) / 100.00);
                                cmd.Parameters.AddWithValue("@InvCessAmt", dblCessAmt);
                                cmd.ExecuteNonQuery();
                                // Restores the sheet's rate after the substitution above. Without
                                // it, the next row at the same blank or WOPAY rate would compare
                                // its rate against "0", look like a new rate and be inserted
                                // again.
                                dblRate = dr[7].ToString();
                            }

                        }
                    }
                }
                // Commits the whole sheet at once; on failure the catch below rolls all of it back
                // instead.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rollback errors are ignored so the logged exception is the one that stopped the
                // import.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = strError + "EXP,";
                return false;
            }
        }

        /// <summary>
        /// Imports exp sheets without a cess column into formgstr1exportinv. It uses the same
        /// grouping and per-rate inserts as ImpGSTR1AexpWithoutDP, but reads only the rate and
        /// taxable value and leaves InvCessAmt out of the insert. It returns false and appends
        /// "EXP," to strError on any exception.
        /// </summary>
        public bool ImpGSTR1AexpOld()
        {
            MySqlTransaction tx = null;
            try
            {
                da = new OleDbDataAdapter("select * from [exp$] Where ([F1] IS NOT NULL AND [F1] <> 'Export Type')", con);
                da.TableMappings.Add("exp$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable tempdata = dbset.Tables[0];

                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                MySqlCommand cmd = new MySqlCommand();

                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=" + TPClientID + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object gstr1Id = cmd.ExecuteScalar();
                if (gstr1Id == null)
                {
                    cmd = new MySqlCommand(@"Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,
                            AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,
                            @CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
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
                    gstr1Id = cmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    cmd = new MySqlCommand("Delete from formgstr1exportinv  where Gstr1Id=" + gstr1Id + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.ExecuteNonQuery();
                }

                string str2 = ("Select * from formgstr1exportinv  where Gstr1Id=" + gstr1Id) ?? "";
                cmd = new MySqlCommand(str2, cnGST);
                MySqlDataAdapter da1 = new MySqlDataAdapter(str2, cnGST);
                DataTable existingExportData = new DataTable("formgstr1exportinv");
                da1.Fill(existingExportData);

                // Groups are formed before the view is sorted, as in ImpGSTR1AexpWithoutDP.
                DataTable dt = tempdata.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6", "F7");
                tempdata.DefaultView.Sort = "F8 Asc";
                foreach (DataRow dtdr in dt.Rows)
                {
                    // Starts as null, not "", so the first row of each group passes the rate test
                    // below even when its rate is blank.
                    dblRate = null;
                    dblTaxableVal = 0;
                    DataRow[] rs;
                    // Unlike ImpGSTR1AexpWithoutDP, F1 and F2 are also compared without Isnull;
                    // only F5, F6 and F7 treat a blank as an empty string.
                    string str = @"F1= '" + dtdr[0] + "' AND F2= '" + dtdr[1] + "' AND F3= '" + dtdr[2] + "' AND F4= '" + dtdr[3] + "' AND Isnull(F5,'')= '" + dtdr[4].ToString() + "' AND IsNull(F6,'')= '" + dtdr[5].ToString() + "' AND Isnull(F7,'') = '" + dtdr[6].ToString() + "'";
                    rs = tempdata.Select(str, "F8 Asc");
                    DataTable dt2 = tempdata.Clone();
                    // Only rate and taxable value are retyped, since this layout has no cess
                    // column to sum.
                    dt2.Columns["F8"].DataType = typeof(double);
                    dt2.Columns["F9"].DataType = typeof(double);
                    foreach (DataRow row in rs)
                    {
                        dt2.ImportRow(row);
                    }
                    foreach (DataRow dr in rs)
                    {
                        if (dblRate != dr[7].ToString())
                        {
                            // An invoice already stored under the same type and number is skipped
                            // for every rate.
                            if (existingExportData.Select("ExportType='" + dr[0].ToString() + "' and InvoiceNo= '" + dr[1].ToString() + "'").Length == 0)
                            {
                                dblRate = dr[7].ToString();
                                dblTaxableVal = 0;
                                if (!Convert.IsDBNull(dt2.Compute("Sum(F9)", dr[7].ToString() == "" ? "F8 IS NULL" : "F8=" + dr[7].ToString())))
                                {
                                    dblTaxableVal = (double)dt2.Compute("Sum(F9)", dr[7].ToString() == "" ? "F8 IS NULL" : "F8=" + dr[7].ToString());
                                }
                                cmd = new MySqlCommand(@"Insert Into formgstr1exportinv (Gstr1Id,ExportType,InvoiceNo,InvoiceDate,InvoiceValue,ShippingBillNo,ShippingBillDate,ShippingBillPortCode,Rate,TaxableValue,IGSTAmt) values (@Gstr1Id,@ExportType,@InvoiceNo,@InvoiceDate,@InvoiceValue,@ShippingBillNo,@ShippingBillDate,@ShippingBillPortCode,@Rate,@TaxableValue,@IGSTAmt)", cnGST);
                                cmd.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                                cmd.Parameters.AddWithValue("@ExportType", dr[0].ToString().Trim());
                                cmd.Parameters.AddWithValue("@InvoiceNo", dr[1].ToString().Trim());
                                if (dr[2].ToString().Contains("/") || dr[2].ToString().Contains("-"))
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr[2]));
                                }
                                else if (string.IsNullOrEmpty(dr[2].ToString()))
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceDate", dr[2]);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr[2].ToString())));
                                }
                                cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(dr[3].ToString()) ? 0 : dr[3]));
                                cmd.Parameters.AddWithValue("@ShippingBillNo", dr[5].ToString().Trim());
                                if (dr[6].ToString().Contains("/") || dr[6].ToString().Contains("-"))
                                {
                                    cmd.Parameters.AddWithValue("@ShippingBillDate", Convert.ToDateTime(dr[6]));
                                }
                                else if (string.IsNullOrEmpty(dr[6].ToString()))
                                {
                                    cmd.Parameters.AddWithValue("@ShippingBillDate", dr[6]);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@ShippingBillDate", DateTime.FromOADate(Convert.ToDouble(dr[6].ToString())));
                                }
                                cmd.Parameters.AddWithValue("@ShippingBillPortCode", dr[4]);
                                // A blank rate or a WOPAY export type again stores rate 0 and a
                                // zero IGSTAmt.
                                if (dr[7].ToString() != "" && dr[0].ToString().ToUpper() != "WOPAY")
                                {
                                    dblRate = dr[7].ToString();
                                }
                                else
                                {
                                    dblRate = "0";
                                }
                                cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                cmd.Parameters.AddWithValue("@Rate", dblRate);
                                cmd.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal) / 100.00);
                                cmd.ExecuteNonQuery();
                                // Restores the sheet's rate so the next row at the same rate is
                                // folded in rather than inserted again.
                                dblRate = dr[7].ToString();
                            }

                        }
                    }
                }
                // Nothing is kept unless every group inserts without error.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rollback failure is ignored, the original error is logged and "EXP," is
                // appended, as in the other export importer.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = strError + "EXP,";
                return false;
            }
        }
        #endregion
    }
}
