/*
 * Loads the "cdnr" and "cdnur" worksheets of the open workbook wb into the MySQL tables
 * formgstr2cdn and formgstr2cdnur for one client and filing period. Both methods export the sheet
 * to a DataTable with columns renamed F1, F2 and so on, then find or create the formgstr2 header
 * row. Inside one transaction they optionally clear earlier rows and insert one row per note and
 * tax rate, with amounts summed from the sheet. They share cnGST, TPClientID, gstin, filingPeriod,
 * AppendON and dblTaxableVal. Both return true after success and after a caught failure, reporting
 * failure only through strError.
 */
using Caliburn.Micro;
using MySql.Data.MySqlClient;
using Syncfusion.XlsIO;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.IO.Compression;
using EvviTo.Controls;

namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, INotifyPropertyChanged
    {
        #region ImportGSTR2B2CDNRData

        /// <summary>
        /// Reads the cdnr sheet and inserts one formgstr2cdn row for each distinct note key and
        /// rate. The result is true whether or not the import worked, so a caller must check
        /// strError to detect failure. A failure after the transaction begins rolls back every
        /// delete and insert of the call.
        /// </summary>
        public bool ImpGSTR2cdnr()
        {
            // Declared outside the try so the catch block can roll back. It is still null when the
            // failure comes before BeginTransaction.
            MySqlTransaction tx = null;
            try
            {
                // The sheet is looked up by name, so the workbook must contain a sheet called
                // cdnr.
                IWorksheet md = wb.Worksheets["cdnr"];
                // ExportDataTable takes the whole used range, so the title, heading and summary
                // rows of the sheet arrive as data rows too. They are filtered out further down by
                // their text.
                DataTable dt = md.ExportDataTable(md.UsedRange, ExcelExportDataTableOptions.None);

                // Columns are renamed by position so the filter and Compute expressions below can
                // use F1, F2 and so on, whatever headings the sheet has. F1 is the first column of
                // the used range.
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    dt.Columns[i].ColumnName = "F" + (i + 1);
                }

                DataTable dtNew = new DataTable();
                // Drops rows with an empty first column and orders the rest by F11, the rate
                // column, so a note's rows with the same rate end up next to each other; the rate
                // loop below relies on that order. When no row has F1, CopyToDataTable throws and
                // the catch path runs.
                dtNew = dt.Select("F1 is Not NULL", "F11").CopyToDataTable();

                // The connection is reused as found and is not closed here, so it stays open after
                // the method returns.
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand mcGST2;

                mcGST2 = new MySqlCommand();

                // ExecuteScalar returns the first column of the first row, so when several header
                // rows match, the lowest Gstr2Id is used. It returns null when none matches. A
                // null filingPeriod is searched as an empty string.
                mcGST2 = new MySqlCommand("Select Gstr2Id from formgstr2 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='" + "Saved Data" + "' order by Gstr2Id", cnGST);
                mcGST2.Parameters.AddWithValue("@ClientId", TPClientID);
                mcGST2.Parameters.AddWithValue("@FilingPeriod", filingPeriod ?? "");

                object id = mcGST2.ExecuteScalar();

                if (id == null)
                {

                    // Creates the header row and reads its new Gstr2Id in the same batch. This
                    // runs before BeginTransaction, so the rollback in the catch block does not
                    // cover it.
                    mcGST2 = new MySqlCommand("Insert Into formgstr2 (ClientId,GSTIN,FilingPeriod,ViewMode) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode);Select LAST_INSERT_ID()", cnGST);

                    mcGST2.Parameters.AddWithValue("@ClientId", TPClientID);
                    mcGST2.Parameters.AddWithValue("@GSTIN", gstin);
                    mcGST2.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    mcGST2.Parameters.AddWithValue("@ViewMode", "Saved Data");

                    id = mcGST2.ExecuteScalar();
                }

                // The delete and all inserts below come after BeginTransaction and are committed
                // together at the end, or rolled back in the catch block.
                tx = cnGST.BeginTransaction();
                // Unless appending, rows of this header are cleared first, except those whose
                // ctlUploadFlag is 'U'. The IS NULL test is needed because a NULL flag makes <>
                // 'U' unknown rather than true, and those rows would otherwise be kept.
                if (!AppendON)
                {
                    mcGST2 = new MySqlCommand("Delete from formgstr2cdn  where Gstr2Id=" + id + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    mcGST2.ExecuteNonQuery();
                }

                string strSql = "Select * from formgstr2cdn  where Gstr2Id=" + id ?? "";
                mcGST2 = new MySqlCommand(strSql, cnGST);

                // dt1 is a snapshot of the rows stored before any insert of this call. After the
                // delete it holds only 'U' rows, or every row when appending. It is read only to
                // skip notes already stored and is not updated as rows are added.
                MySqlDataAdapter dbda = new MySqlDataAdapter(strSql, cnGST);
                DataTable dt1 = new DataTable("formgstr2cdn");
                dbda.Fill(dt1);

                // Distinct combinations of the note-level columns F1 to F8, F10 and F17; each
                // combination is one note to group. The amount columns F11 to F16 and F18 to F21,
                // and column F9, are left out. In this table dr[8] and dr[9] are F10 and F17.
                DataTable dtGSTN = (dtNew.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F8", "F10", "F17"));
                string StrRate = "";
                double dblIGST = 0;
                double dblITCIGST = 0, dblITCCGST = 0, dblITCSGST = 0, dblITCCess = 0;
                double dblIGTmp = 0, dblCGTmp = 0, dblSGTmp = 0;
                // Each pass handles one note. The running values are reset so nothing carries over
                // from the previous note, and resetting StrRate lets the first rate of every note
                // reach the insert check.
                foreach (DataRow dr in dtGSTN.Rows)
                {
                    StrRate = "";
                    dblIGST = 0;
                    dblTaxableVal = 0;
                    dblITCIGST = 0;
                    dblITCCGST = 0;
                    dblITCSGST = 0;
                    dblITCCess = 0;
                    dblIGTmp = 0;
                    dblCGTmp = 0;
                    dblSGTmp = 0;

                    // Skips the sheet's title and heading rows by their first-column text, and any
                    // row whose F3 is empty.
                    if (dr[0].ToString() != "Summary For CDNR(6C)" && dr[0].ToString() != "GSTIN of Supplier" && dr[0].ToString() != "Summary For CDNR(6C)" && dr[2].ToString() != "")
                    {
                        // Selects every sheet row of this note. The optional columns are wrapped
                        // in Isnull so that a blank cell matches the empty text a DBNull value
                        // produces when it is concatenated into the filter.
                        string strFilter = "F1= '" + dr[0] + "' AND F2= '" + dr[1] + "' AND F3= '" + dr[2] + "' AND Isnull(F4,'')= '" + dr[3] + "'" +
                            " AND Isnull(F5,'')= '" + dr[4] + "' AND Isnull(F6,'')= '" + dr[5] + "' AND F7= '" + dr[6] + "' AND Isnull(F8,'')= '" + dr[7] + "'" +
                            " AND F10= '" + dr[8] + "' AND Isnull(F17,'') = '" + dr[9].ToString() + "'";
                        DataRow[] foundRows;
                        foundRows = dtNew.Select(strFilter);
                        // dtTmp holds this note's rows in a table whose amount columns are typed
                        // double, so the Sum calls in Compute add numbers. DataType can be changed
                        // here only because the clone is still empty.
                        DataTable dtTmp = dtNew.Clone();
                        dtTmp.Columns["F11"].DataType = typeof(double);
                        dtTmp.Columns["F12"].DataType = typeof(double);
                        dtTmp.Columns["F13"].DataType = typeof(double);
                        dtTmp.Columns["F14"].DataType = typeof(double);
                        dtTmp.Columns["F15"].DataType = typeof(double);
                        dtTmp.Columns["F16"].DataType = typeof(double);
                        dtTmp.Columns["F18"].DataType = typeof(double);
                        dtTmp.Columns["F19"].DataType = typeof(double);
                        dtTmp.Columns["F20"].DataType = typeof(double);
                        dtTmp.Columns["F21"].DataType = typeof(double);

                        foreach (DataRow drow in foundRows)
                        {
                            dtTmp.ImportRow(drow);
                        }

                        // Rows come in rate order, so keeping the last inserted rate in StrRate
                        // makes only the first row of each rate run insert. Example: rates 5, 5,
                        // 12 give two inserts, one for rate 5 with both rows summed and one for
                        // rate 12.
                        foreach (DataRow dr1 in foundRows)
                        {
                            if (StrRate != dr1[10].ToString())
                            {
                                // A note whose CTIN and NoteNum already exist in the snapshot is
                                // skipped entirely. StrRate then stays unchanged, so each later
                                // row of that note is checked the same way.
                                if (dt1.Select("CTIN = '" + dr1[0].ToString() + "' AND NoteNum= '" + dr1[1].ToString() + "'").Length == 0)
                                {
                                    StrRate = dr1[10].ToString();
                                    dblTaxableVal = 0; dblIGST = 0; dblITCIGST = 0; dblITCCGST = 0; dblITCSGST = 0; dblITCCess = 0; dblIGTmp = 0; dblCGTmp = 0; dblSGTmp = 0;
                                    if (!Convert.IsDBNull(dtTmp.Compute("Sum(F12)", "F11=" + dr1[10].ToString())))
                                    {
                                        // Each sum is taken over every row of the note group with
                                        // this rate, not just the current row. When no row of the
                                        // rate has a value in the column, the value reset for this
                                        // rate is used.
                                        dblTaxableVal = Convert.ToDouble(dtTmp.Compute("Sum(F12)", "F11=" + dr1[10].ToString()));
                                    }
                                    // The F16 sum is kept in dblIGST. It is stored as InvCessAmt
                                    // below and is also the cess fallback for ITC.
                                    if (!Convert.IsDBNull(dtTmp.Compute("Sum(F16)", "F11=" + dr1[10].ToString())))
                                    {
                                        dblIGST = Convert.ToDouble(dtTmp.Compute("Sum(F16)", "F11=" + dr1[10].ToString()));
                                    }
                                    // The sums of F18 to F21 are the ITC amounts given in the
                                    // sheet, and they feed the TotalITCAvailable columns through
                                    // the eligibility rules below.
                                    if (!Convert.IsDBNull(dtTmp.Compute("Sum(F18)", "F11=" + dr1[10].ToString())))
                                    {
                                        dblITCIGST = Convert.ToDouble(dtTmp.Compute("Sum(F18)", "F11=" + dr1[10].ToString()));
                                    }
                                    if (!Convert.IsDBNull(dtTmp.Compute("Sum(F19)", "F11=" + dr1[10].ToString())))
                                    {
                                        dblITCCGST = Convert.ToDouble(dtTmp.Compute("Sum(F19)", "F11=" + dr1[10].ToString()));
                                    }
                                    if (!Convert.IsDBNull(dtTmp.Compute("Sum(F20)", "F11=" + dr1[10].ToString())))
                                    {
                                        dblITCSGST = Convert.ToDouble(dtTmp.Compute("Sum(F20)", "F11=" + dr1[10].ToString()));
                                    }
                                    if (!Convert.IsDBNull(dtTmp.Compute("Sum(F21)", "F11=" + dr1[10].ToString())))
                                    {
                                        dblITCCess = Convert.ToDouble(dtTmp.Compute("Sum(F21)", "F11=" + dr1[10].ToString()));
                                    }

                                    // Parameters are added in a different order from the column
                                    // list. MySqlCommand binds them by name, so the order does not
                                    // matter.
                                    mcGST2 = new MySqlCommand("Insert Into formgstr2cdn (Gstr2Id,CTIN,NoteNum,NoteDate,InvoiceNum,InvoiceDate,NoteType,Reason,NoteValue,TaxableValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,ITCEligibilityType,TotalITCAvailableIGST,TotalITCAvailableCGST,TotalITCAvailableSGST,TotalITCAvailableCess) values (@Gstr2Id,@CTIN,@NoteNum,@NoteDate,@InvoiceNum,@InvoiceDate,@NoteType,@Reason,@NoteValue,@TaxableValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@ITCEligibilityType,@TotalITCAvailableIGST,@TotalITCAvailableCGST,@TotalITCAvailableSGST,@TotalITCAvailableCess)", cnGST);
                                    mcGST2.Parameters.AddWithValue("@Gstr2Id", id);
                                    // A CTIN longer than 15 characters after trimming is
                                    // upper-cased and cut to 15. A shorter one is only trimmed and
                                    // keeps its case.
                                    if (dr1[0].ToString().ToUpper().Trim().Length > 15)
                                    {
                                        mcGST2.Parameters.AddWithValue("@CTIN", dr1[0].ToString().ToUpper().Trim().Substring(0, 15));
                                    }
                                    else
                                    {
                                        mcGST2.Parameters.AddWithValue("@CTIN", dr1[0].ToString().Trim());
                                    }

                                    mcGST2.Parameters.AddWithValue("@NoteType", dr1[6]);
                                    mcGST2.Parameters.AddWithValue("@NoteNum", dr1[1]);
                                    // A date arrives in one of three forms. Text with '/' or '-'
                                    // is parsed by Convert.ToDateTime under the current culture,
                                    // and an empty cell is passed through unchanged. Anything else
                                    // is read as an Excel serial day number through
                                    // DateTime.FromOADate, and a non-numeric value there throws
                                    // and aborts the whole import.
                                    if (dr1[2].ToString().Contains("/") || dr1[2].ToString().Contains("-"))
                                    {
                                        mcGST2.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(dr1[2]));
                                    }
                                    else if (string.IsNullOrEmpty(dr1[2].ToString()))
                                    {
                                        mcGST2.Parameters.AddWithValue("@NoteDate", dr1[2]);
                                    }
                                    else
                                    {
                                        mcGST2.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(dr1[2].ToString())));
                                    }

                                    mcGST2.Parameters.AddWithValue("@InvoiceNum", dr1[3]);
                                    // The invoice date in F5 gets the same three-way handling as
                                    // the note date.
                                    if (dr1[4].ToString().Contains("/") || dr1[4].ToString().Contains("-"))
                                    {
                                        mcGST2.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr1[4]));
                                    }
                                    else if (string.IsNullOrEmpty(dr1[4].ToString()))
                                    {
                                        mcGST2.Parameters.AddWithValue("@InvoiceDate", dr1[4]);
                                    }
                                    else
                                    {
                                        mcGST2.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr1[4].ToString())));
                                    }

                                    mcGST2.Parameters.AddWithValue("@Reason", dr1[7]);
                                    // An empty note value is stored as 0. Any other text must
                                    // convert to double.
                                    mcGST2.Parameters.AddWithValue("@NoteValue", Convert.ToDouble(string.IsNullOrEmpty(dr1[9].ToString()) ? 0 : dr1[9]));
                                    // IGST, CGST and SGST come from the F13, F14 and F15 sums for
                                    // this rate. They are kept in the Tmp variables because the
                                    // ITC fallback below reuses them.
                                    if (!Convert.IsDBNull(dtTmp.Compute("Sum(F13)", "F11=" + dr1[10].ToString())))
                                    {
                                        dblIGTmp = Convert.ToDouble(dtTmp.Compute("Sum(F13)", "F11=" + dr1[10].ToString()));
                                    }

                                    mcGST2.Parameters.AddWithValue("@IGSTAmt", dblIGTmp);
                                    if (!Convert.IsDBNull(dtTmp.Compute("Sum(F14)", "F11=" + dr1[10].ToString())))
                                    {
                                        dblCGTmp = Convert.ToDouble(dtTmp.Compute("Sum(F14)", "F11=" + dr1[10].ToString()));
                                    }

                                    mcGST2.Parameters.AddWithValue("@CGSTAmt", dblCGTmp);
                                    if (!Convert.IsDBNull(dtTmp.Compute("Sum(F15)", "F11=" + dr1[10].ToString())))
                                    {
                                        dblSGTmp = Convert.ToDouble(dtTmp.Compute("Sum(F15)", "F11=" + dr1[10].ToString()));
                                    }

                                    mcGST2.Parameters.AddWithValue("@SGSTAmt", dblSGTmp);
                                    // The rate is stored as the sheet text held in StrRate, not as
                                    // a number.
                                    mcGST2.Parameters.AddWithValue("@Rate", StrRate);
                                    mcGST2.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                    mcGST2.Parameters.AddWithValue("@InvCessAmt", dblIGST);
                                    string strItcElg = "";
                                    // An exact, case-sensitive match on the F17 text: Inputs
                                    // becomes ip, Capital goods cp, Input services is and
                                    // Ineligible no. Any other text leaves an empty code.
                                    if (dr1[16].ToString() == "Inputs") { strItcElg = "ip"; } else if (dr1[16].ToString() == "Capital goods") { strItcElg = "cp"; } else if (dr1[16].ToString() == "Input services") { strItcElg = "is"; } else if (dr1[16].ToString() == "Ineligible") { strItcElg = "no"; }
                                    mcGST2.Parameters.AddWithValue("@ITCEligibilityType", strItcElg);
                                    // For ip and is, each ITC amount takes the F18 to F21 sum when
                                    // it is positive and otherwise falls back to the tax of the
                                    // same kind. Example: an ITC IGST sum of 0 with an IGST sum of
                                    // 90 stores 90, while an ITC IGST sum of 60 stores 60.
                                    if (strItcElg != "" && strItcElg != null && strItcElg != "cp" && strItcElg != "no")
                                    {
                                        if (dblITCIGST > 0)
                                        {
                                            mcGST2.Parameters.AddWithValue("@TotalITCAvailableIGST", dblITCIGST);
                                        }
                                        else
                                        {
                                            mcGST2.Parameters.AddWithValue("@TotalITCAvailableIGST", dblIGTmp);
                                        }

                                        if (dblITCCGST > 0)
                                        {
                                            mcGST2.Parameters.AddWithValue("@TotalITCAvailableCGST", dblITCCGST);
                                        }
                                        else
                                        {
                                            mcGST2.Parameters.AddWithValue("@TotalITCAvailableCGST", dblCGTmp);
                                        }

                                        if (dblITCSGST > 0)
                                        {
                                            mcGST2.Parameters.AddWithValue("@TotalITCAvailableSGST", dblITCSGST);
                                        }
                                        else
                                        {
                                            mcGST2.Parameters.AddWithValue("@TotalITCAvailableSGST", dblSGTmp);
                                        }

                                        if (dblITCCess > 0)
                                        {
                                            mcGST2.Parameters.AddWithValue("@TotalITCAvailableCess", dblITCCess);
                                        }
                                        else
                                        {
                                            mcGST2.Parameters.AddWithValue("@TotalITCAvailableCess", dblIGST);
                                        }

                                    }
                                    else if (strItcElg == "cp")
                                    {
                                        // Capital goods store the ITC sums as they are, zero when
                                        // the columns were empty, with no fallback to the tax
                                        // amounts.
                                        mcGST2.Parameters.AddWithValue("@TotalITCAvailableIGST", dblITCIGST);
                                        mcGST2.Parameters.AddWithValue("@TotalITCAvailableCGST", dblITCCGST);
                                        mcGST2.Parameters.AddWithValue("@TotalITCAvailableSGST", dblITCSGST);
                                        mcGST2.Parameters.AddWithValue("@TotalITCAvailableCess", dblITCCess);
                                    }
                                    else if (strItcElg == "no")
                                    {
                                        // Ineligible notes store zero in every ITC column.
                                        mcGST2.Parameters.AddWithValue("@TotalITCAvailableIGST", 0);
                                        mcGST2.Parameters.AddWithValue("@TotalITCAvailableCGST", 0);
                                        mcGST2.Parameters.AddWithValue("@TotalITCAvailableSGST", 0);
                                        mcGST2.Parameters.AddWithValue("@TotalITCAvailableCess", 0);
                                    }
                                    else
                                    {
                                        // An empty or unrecognised eligibility code also stores
                                        // zero ITC.
                                        mcGST2.Parameters.AddWithValue("@TotalITCAvailableIGST", 0);
                                        mcGST2.Parameters.AddWithValue("@TotalITCAvailableCGST", 0);
                                        mcGST2.Parameters.AddWithValue("@TotalITCAvailableSGST", 0);
                                        mcGST2.Parameters.AddWithValue("@TotalITCAvailableCess", 0);
                                    }

                                    // One insert for each note and rate. Nothing is committed
                                    // until every group is done.
                                    mcGST2.ExecuteNonQuery();
                                }
                            }
                            
                        }

                    }
                }
                
                // Reached only when every group was processed without an exception. It commits the
                // delete and all inserts together.
                tx.Commit();
            }
            catch (Exception ex)
            {
                // Rollback errors are swallowed so the original exception is still logged and
                // strError is still set.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, this.prgBar);
                strError = "Error in Importing the excel file.";                
            }
            return true;

        }
        #endregion

        #region ImportGSTR2B2CDNURData

        /// <summary>
        /// Reads the cdnur sheet into formgstr2cdnur in the same steps as ImpGSTR2cdnr, with its
        /// own column layout. Here notes are matched by NoteNum alone, tax amounts are computed
        /// from rate and taxable value rather than read, and PreGSTRegime and InvoiceType are
        /// stored too. It also returns true on both paths and reports failure through strError.
        /// </summary>
        public bool ImpGSTR2cdnur()
        {
            MySqlTransaction tx = null;
            try
            {
                IWorksheet md = wb.Worksheets["cdnur"];
                DataTable dt = md.ExportDataTable(md.UsedRange, ExcelExportDataTableOptions.None);

                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    dt.Columns[i].ColumnName = "F" + (i + 1);
                }

                DataTable dtNew = new DataTable();
                // Sorted by F10, the rate column of this sheet, so a note's rows with one rate sit
                // next to each other for the rate loop. When no row has F1, CopyToDataTable throws
                // and the catch path runs.
                dtNew = dt.Select("F1 is Not NULL", "F10").CopyToDataTable();

                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand mcGST2;

                mcGST2 = new MySqlCommand();

                // The same header lookup as in ImpGSTR2cdnr, so both imports attach their rows to
                // the same formgstr2 row for a client and period.
                mcGST2 = new MySqlCommand("Select Gstr2Id from formgstr2 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='" + "Saved Data" + "' order by Gstr2Id", cnGST);
                mcGST2.Parameters.AddWithValue("@ClientId", TPClientID);
                mcGST2.Parameters.AddWithValue("@FilingPeriod", filingPeriod ?? "");

                object id = mcGST2.ExecuteScalar();

                if (id == null)
                {

                    // The header row is created before BeginTransaction, so a rollback below does
                    // not remove it.
                    mcGST2 = new MySqlCommand("Insert Into formgstr2 (ClientId,GSTIN,FilingPeriod,ViewMode) Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode);Select LAST_INSERT_ID()", cnGST);

                    mcGST2.Parameters.AddWithValue("@ClientId", TPClientID);
                    mcGST2.Parameters.AddWithValue("@GSTIN", gstin);
                    mcGST2.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    mcGST2.Parameters.AddWithValue("@ViewMode", "Saved Data");

                    id = mcGST2.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    // Unless appending, clears this header's cdnur rows except those flagged 'U'.
                    // The IS NULL test keeps rows with no flag from being kept.
                    mcGST2 = new MySqlCommand("Delete from formgstr2cdnur  where Gstr2Id=" + id + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    mcGST2.ExecuteNonQuery();
                }

                string strSql = "Select * from formgstr2cdnur  where Gstr2Id=" + id ?? "";
                mcGST2 = new MySqlCommand(strSql, cnGST);

                // A snapshot of the stored rows, read only to skip notes already present. It is
                // not updated by the inserts of this call.
                MySqlDataAdapter dbda = new MySqlDataAdapter(strSql, cnGST);
                DataTable dt1 = new DataTable("formgstr2cdnur");
                dbda.Fill(dt1);

                // Distinct on F1 to F7, F9 and F16. F8 is left out of the key, so rows that differ
                // only in F8 fall into one group, and the F8 of the row that inserts decides how
                // the tax is split. In this table dr[7] and dr[8] are F9 and F16.
                DataTable dtGSTN = (dtNew.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F9", "F16"));
                double dblIGST = 0;
                double dblITCIGST = 0, dblITCCGST = 0, dblITCSGST = 0, dblITCCess = 0;
                double dblIGTmp = 0, dblCGTmp = 0, dblSGTmp = 0;
                foreach (DataRow dr in dtGSTN.Rows)
                {
                    // dblRate is a class member holding the rate as text. It is reset for each
                    // note, as StrRate is in the cdnr import.
                    dblRate = "";
                    dblIGST = 0;
                    dblTaxableVal = 0;
                    dblITCIGST = 0;
                    dblITCCGST = 0;
                    dblITCSGST = 0;
                    dblITCCess = 0;
                    dblIGTmp = 0;
                    dblCGTmp = 0;
                    dblSGTmp = 0;


                    // Skips the title and heading rows by their first-column text, and any row
                    // whose F2 is empty.
                    if (dr[0].ToString() != "No of Notes/Vouchers" && dr[0].ToString() != "Summary For CDNUR(6C)" && dr[0].ToString() != "Note/Voucher Number" && dr[1].ToString() != "")
                    {
                        // Matches every sheet row of this note. F5, F7 and F16 are wrapped in
                        // Isnull so blank cells match the empty text a DBNull value gives in the
                        // filter.
                        string strFilter = "F1= '" + dr[0] + "' AND F2= '" + dr[1] + "' AND F3= '" + dr[2] + "' AND F4= '" + dr[3] + "'" +
                            " AND Isnull(F5,'')= '" + dr[4] + "' AND F6= '" + dr[5] + "' AND Isnull(F7,'')= '" + dr[6] + "' AND F9= '" + dr[7] + "'" +
                            " AND Isnull(F16,'')= '" + dr[8].ToString() + "'";

                        DataRow[] foundRows;

                        foundRows = dtNew.Select(strFilter);
                        // A typed copy of the note's rows, so the sums over F10, F11, F15 and F17
                        // to F20 add numbers. Columns F12 to F14 keep their exported type and are
                        // not summed.
                        DataTable dtTmp = dtNew.Clone();
                        dtTmp.Columns["F10"].DataType = typeof(double);
                        dtTmp.Columns["F11"].DataType = typeof(double);
                        dtTmp.Columns["F15"].DataType = typeof(double);
                        dtTmp.Columns["F17"].DataType = typeof(double);
                        dtTmp.Columns["F18"].DataType = typeof(double);
                        dtTmp.Columns["F19"].DataType = typeof(double);
                        dtTmp.Columns["F20"].DataType = typeof(double);

                        foreach (DataRow drow in foundRows)
                        {
                            dtTmp.ImportRow(drow);
                        }

                        foreach (DataRow dr1 in foundRows)
                        {
                            // One insert for each run of equal rates, as in the cdnr import.
                            if (dblRate != dr1[9].ToString())
                            {
                                // A note counts as already stored when its NoteNum alone matches a
                                // snapshot row.
                                if (dt1.Select("NoteNum= '" + dr1[0].ToString() + "'").Length == 0)
                                {
                                    dblRate = dr1[9].ToString();
                                    dblTaxableVal = 0; dblIGST = 0; dblITCIGST = 0; dblITCCGST = 0; dblITCSGST = 0; dblITCCess = 0; dblIGTmp = 0; dblCGTmp = 0; dblSGTmp = 0;
                                    // The taxable value is the F11 sum over all of this note's
                                    // rows with the same F10 rate. It also drives the tax
                                    // calculation below.
                                    if (!Convert.IsDBNull(dtTmp.Compute("Sum(F11)", "F10=" + dr1[9].ToString())))
                                    {
                                        dblTaxableVal = Convert.ToDouble(dtTmp.Compute("Sum(F11)", "F10=" + dr1[9].ToString()));
                                    }

                                    // The F15 sum goes to InvCessAmt and is the cess fallback for
                                    // ITC.
                                    if (!Convert.IsDBNull(dtTmp.Compute("Sum(F15)", "F10=" + dr1[9].ToString())))
                                    {
                                        dblIGST = Convert.ToDouble(dtTmp.Compute("Sum(F15)", "F10=" + dr1[9].ToString()));
                                    }

                                    // The sums of F17 to F20 are the ITC amounts given in the
                                    // sheet.
                                    if (!Convert.IsDBNull(dtTmp.Compute("Sum(F17)", "F10=" + dr1[9].ToString())))
                                    {
                                        dblITCIGST = Convert.ToDouble(dtTmp.Compute("Sum(F17)", "F10=" + dr1[9].ToString()));
                                    }

                                    if (!Convert.IsDBNull(dtTmp.Compute("Sum(F18)", "F10=" + dr1[9].ToString())))
                                    {
                                        dblITCCGST = Convert.ToDouble(dtTmp.Compute("Sum(F18)", "F10=" + dr1[9].ToString()));
                                    }

                                    if (!Convert.IsDBNull(dtTmp.Compute("Sum(F19)", "F10=" + dr1[9].ToString())))
                                    {
                                        dblITCSGST = Convert.ToDouble(dtTmp.Compute("Sum(F19)", "F10=" + dr1[9].ToString()));
                                    }

                                    if (!Convert.IsDBNull(dtTmp.Compute("Sum(F20)", "F10=" + dr1[9].ToString())))
                                    {
                                        dblITCCess = Convert.ToDouble(dtTmp.Compute("Sum(F20)", "F10=" + dr1[9].ToString()));
                                    }

                                    mcGST2 = new MySqlCommand("Insert Into formgstr2cdnur (Gstr2Id,NoteNum,NoteDate,InvoiceNum,InvoiceDate,NoteType,Reason,NoteValue,TaxableValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,ITCEligibilityType,TotalITCAvailableIGST,TotalITCAvailableCGST,TotalITCAvailableSGST,TotalITCAvailableCess,PreGSTRegime,InvoiceType) values (@Gstr2Id,@NoteNum,@NoteDate,@InvoiceNum,@InvoiceDate,@NoteType,@Reason,@NoteValue,@TaxableValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@ITCEligibilityType,@TotalITCAvailableIGST,@TotalITCAvailableCGST,@TotalITCAvailableSGST,@TotalITCAvailableCess,@PreGSTRegime,@InvoiceType)", cnGST);
                                    mcGST2.Parameters.AddWithValue("@Gstr2Id", id);
                                    mcGST2.Parameters.AddWithValue("@NoteType", dr1[5]);
                                    mcGST2.Parameters.AddWithValue("@NoteNum", dr1[0]);
                                    // Same three date forms as in the cdnr import: text with '/'
                                    // or '-', an empty cell, or an Excel serial number.
                                    if (dr1[1].ToString().Contains("/") || dr1[1].ToString().Contains("-"))
                                    {
                                        mcGST2.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(dr1[1]));
                                    }
                                    else if (string.IsNullOrEmpty(dr1[1].ToString()))
                                    {
                                        mcGST2.Parameters.AddWithValue("@NoteDate", dr1[1]);
                                    }
                                    else
                                    {
                                        mcGST2.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(dr1[1].ToString())));
                                    }

                                    mcGST2.Parameters.AddWithValue("@InvoiceNum", dr1[2]);
                                    // The invoice date in F4 gets the same handling as the note
                                    // date.
                                    if (dr1[3].ToString().Contains("/") || dr1[3].ToString().Contains("-"))
                                    {
                                        mcGST2.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr1[3]));
                                    }
                                    else if (string.IsNullOrEmpty(dr1[3].ToString()))
                                    {
                                        mcGST2.Parameters.AddWithValue("@InvoiceDate", dr1[3]);
                                    }
                                    else
                                    {
                                        mcGST2.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr1[3].ToString())));
                                    }

                                    mcGST2.Parameters.AddWithValue("@Reason", dr1[6]);
                                    // An empty note value in F9 is stored as 0.
                                    mcGST2.Parameters.AddWithValue("@NoteValue", Convert.ToDouble(string.IsNullOrEmpty(dr1[8].ToString()) ? 0 : dr1[8]));
                                    // Tax is derived from rate and taxable value instead of being
                                    // read from the sheet. Intra-state splits it equally between
                                    // CGST and SGST, e.g. rate 18 on 1000 gives 90 each.
                                    // Inter-state puts it all in IGST, e.g. 180. Both labels
                                    // match in any case and spacing; other text stores zero tax.
                                    if (dr1[7].ToString().Replace(" ", "").ToUpper() == "INTRASTATE")
                                    {
                                        // Intra-state leaves dblIGTmp at the zero set above. An ip
                                        // or is note with no ITC IGST sum therefore also stores
                                        // zero ITC IGST.
                                        mcGST2.Parameters.AddWithValue("@IGSTAmt", 0);
                                        dblCGTmp = (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2;
                                        dblSGTmp = (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2;
                                        mcGST2.Parameters.AddWithValue("@CGSTAmt", dblCGTmp);
                                        mcGST2.Parameters.AddWithValue("@SGSTAmt", dblSGTmp);
                                    }
                                    else if (dr1[7].ToString().Replace(" ", "").ToUpper() == "INTERSTATE")
                                    {
                                        // Example: rate 12 on a taxable value of 500 gives 12 ×
                                        // 500 / 100 = 60 IGST. That 60 is also the ITC IGST
                                        // fallback for ip and is notes.
                                        dblIGTmp = Convert.ToDouble(dblRate) * dblTaxableVal / 100;
                                        mcGST2.Parameters.AddWithValue("@IGSTAmt", dblIGTmp);
                                        mcGST2.Parameters.AddWithValue("@CGSTAmt", 0);
                                        mcGST2.Parameters.AddWithValue("@SGSTAmt", 0);
                                    }
                                    else
                                    {
                                        // With all three Tmp values left at zero, the ITC
                                        // fallbacks for ip and is notes are zero as well.
                                        mcGST2.Parameters.AddWithValue("@IGSTAmt", 0);
                                        mcGST2.Parameters.AddWithValue("@CGSTAmt", 0);
                                        mcGST2.Parameters.AddWithValue("@SGSTAmt", 0);
                                    }
                                    // InvoiceType is always stored empty by this import.
                                    mcGST2.Parameters.AddWithValue("@InvoiceType", "");
                                    // Any F5 text that contains Y in either case, such as Yes,
                                    // stores Y. Everything else, including a blank cell, stores N.
                                    string strRGST = dr1[4].ToString().ToUpper().Contains("Y") == true ? "Y" : "N";
                                    mcGST2.Parameters.AddWithValue("@PreGSTRegime", strRGST);
                                    // The rate is stored as the sheet text held in dblRate.
                                    mcGST2.Parameters.AddWithValue("@Rate", dblRate);
                                    mcGST2.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                    mcGST2.Parameters.AddWithValue("@InvCessAmt", dblIGST);
                                    string strItcElg = "";
                                    // The eligibility text comes from F16 here and is mapped with
                                    // the same exact-match rules as in the cdnr import.
                                    if (dr1[15].ToString() == "Inputs") { strItcElg = "ip"; } else if (dr1[15].ToString() == "Capital goods") { strItcElg = "cp"; } else if (dr1[15].ToString() == "Input services") { strItcElg = "is"; } else if (dr1[15].ToString() == "Ineligible") { strItcElg = "no"; }
                                    mcGST2.Parameters.AddWithValue("@ITCEligibilityType", strItcElg);
                                    // Same ITC rules as the cdnr import, but the fallbacks are the
                                    // computed tax amounts and the F15 cess sum. Example: an
                                    // inter-state note at rate 18 on 1000 with no ITC columns
                                    // stores 180 ITC IGST and 0 ITC CGST and SGST.
                                    if (strItcElg != "" && strItcElg != null && strItcElg != "cp" && strItcElg != "no")
                                    {
                                        if (dblITCIGST > 0)
                                        {
                                            mcGST2.Parameters.AddWithValue("@TotalITCAvailableIGST", dblITCIGST);
                                        }
                                        else
                                        {
                                            mcGST2.Parameters.AddWithValue("@TotalITCAvailableIGST", dblIGTmp);
                                        }

                                        if (dblITCCGST > 0)
                                        {
                                            mcGST2.Parameters.AddWithValue("@TotalITCAvailableCGST", dblITCCGST);
                                        }
                                        else
                                        {
                                            mcGST2.Parameters.AddWithValue("@TotalITCAvailableCGST", dblCGTmp);
                                        }

                                        if (dblITCSGST > 0)
                                        {
                                            mcGST2.Parameters.AddWithValue("@TotalITCAvailableSGST", dblITCSGST);
                                        }
                                        else
                                        {
                                            mcGST2.Parameters.AddWithValue("@TotalITCAvailableSGST", dblSGTmp);
                                        }

                                        if (dblITCCess > 0)
                                        {
                                            mcGST2.Parameters.AddWithValue("@TotalITCAvailableCess", dblITCCess);
                                        }
                                        else
                                        {
                                            mcGST2.Parameters.AddWithValue("@TotalITCAvailableCess", dblIGST);
                                        }

                                    }
                                    else if (strItcElg == "cp")
                                    {
                                        // Capital goods keep the sheet's ITC sums without any
                                        // fallback.
                                        mcGST2.Parameters.AddWithValue("@TotalITCAvailableIGST", dblITCIGST);
                                        mcGST2.Parameters.AddWithValue("@TotalITCAvailableCGST", dblITCCGST);
                                        mcGST2.Parameters.AddWithValue("@TotalITCAvailableSGST", dblITCSGST);
                                        mcGST2.Parameters.AddWithValue("@TotalITCAvailableCess", dblITCCess);
                                    }
                                    else if (strItcElg == "no")
                                    {
                                        // Ineligible notes store zero ITC.
                                        mcGST2.Parameters.AddWithValue("@TotalITCAvailableIGST", 0);
                                        mcGST2.Parameters.AddWithValue("@TotalITCAvailableCGST", 0);
                                        mcGST2.Parameters.AddWithValue("@TotalITCAvailableSGST", 0);
                                        mcGST2.Parameters.AddWithValue("@TotalITCAvailableCess", 0);
                                    }
                                    else
                                    {
                                        // An empty or unrecognised eligibility code also stores
                                        // zero ITC.
                                        mcGST2.Parameters.AddWithValue("@TotalITCAvailableIGST", 0);
                                        mcGST2.Parameters.AddWithValue("@TotalITCAvailableCGST", 0);
                                        mcGST2.Parameters.AddWithValue("@TotalITCAvailableSGST", 0);
                                        mcGST2.Parameters.AddWithValue("@TotalITCAvailableCess", 0);
                                    }
                                    // Runs the insert for this note and rate. The row stays
                                    // uncommitted until the loop finishes.
                                    mcGST2.ExecuteNonQuery();
                                }
                            }
                            
                        }

                    }
                }
                

                // Commits the delete and every insert of this call together.
                tx.Commit();
            }
            catch (Exception ex)
            {
                // Swallowing rollback errors makes sure the logging and the strError assignment
                // below still run.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, this.prgBar);
                strError = "Error in Importing the excel file.";                
            }
            return true;
        }

        #endregion
    }
}
