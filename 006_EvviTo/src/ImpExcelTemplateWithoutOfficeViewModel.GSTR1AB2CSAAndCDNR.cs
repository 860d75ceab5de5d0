/*
 * Imports the B2CSA rows and the CDNR sheet of a GSTR-1A Excel workbook into MySQL tables that
 * hang off one FormGstr1 header with ViewMode 'Saved Data' and FormName 'GSTR1A' for the current
 * client and filing period. Each import finds or creates that header, opens a transaction on
 * cnGST, deletes the header's rows not flagged 'U' unless AppendON is set, and loads the rows that
 * remain so it can skip duplicates. It then groups the sheet rows, sums the amounts per rate and
 * inserts one row per group and rate, splitting tax into IGST or equal CGST and SGST halves.
 * ImpGSTR1Acdnr reads the "cdnr" worksheet from wb and picks an importer by the header text it
 * finds. The methods share cnGST, TPClientID, filingPeriod, gstin, AppendON, dblRate,
 * dblTaxableVal and strError, and report a failure by returning false and adding a section tag to
 * strError.
 */
using Syncfusion.DocIO;
using Syncfusion.DocIO.DLS;
using Syncfusion.DocToPDFConverter;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using NLog;
using Notifications.Wpf;
using RestSharp;
using Syncfusion.Pdf;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using EvviTo.API;
using EvviTo.Controls;
using EvviTo.Controls.Common;
using EvviTo.Controls.GSTR;
using EvviTo.Controls.Web;


namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, INotifyPropertyChanged
    {
        #region GSTR1 EXCEL IMPORT METHOD---------------------------------------------------------------

        /// <summary>
        /// Expects a table whose columns are named F1, F2 and so on, with header rows still in it.
        /// Returns true only after the transaction commits. Any exception, including an empty
        /// result from the filter below, ends in the catch and returns false.
        /// </summary>
        public bool ImpGSTR1Ab2csaWithDP(DataTable b2csaMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable b2csaTable = new DataTable();
                // Keeps rows with values in F7 and F3 and drops header lines whose F3 contains
                // "Place Of Supply" or whose F6 contains "Rate". CopyToDataTable throws when no
                // row is left, so a sheet without data rows is reported as a B2CSA failure.
                b2csaTable = b2csaMainTable.Select("F7 is Not NULL And Trim(F3) IS NOT NULL AND TRIM(F3) Not like '%Place Of Supply%' AND F6 NOT like '%Rate%'").CopyToDataTable();

                foreach (DataRow dr in b2csaTable.Rows)
                {
                    // Only the F3 column matches, so every row gets its place of supply trimmed.
                    // Later filters and the "28" test compare F3 text exactly, and a stray space
                    // would stop a match.
                    foreach (System.Data.DataColumn dc in System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Where(System.Linq.Enumerable.Cast<DataColumn>(b2csaTable.Columns), c => c.ColumnName == "F3")))
                        dr.SetField(dc, dr.Field<string>(dc).Trim());
                }

                // The connection is opened only when closed and is left open afterwards for the
                // other imports that use cnGST.
                if (cnGST.State == ConnectionState.Closed)
                    cnGST.Open();
                MySqlCommand cmd = new MySqlCommand();



                // ExecuteScalar returns the first column of the first row, which here is the
                // lowest matching Gstr1Id. It returns null when no header exists yet.
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object gstr1Id = cmd.ExecuteScalar();

                if (gstr1Id == null)
                {
                    // The header is created with zero turnover and blank version, hash and mode,
                    // and LAST_INSERT_ID in the same command hands back its new id. This runs
                    // before BeginTransaction, so a later rollback does not remove the header.
                    cmd = new MySqlCommand(@"Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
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



                // The delete and all inserts run after this point, so they are the part that the
                // catch rolls back.
                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    // Rows with a NULL ctlUploadFlag are deleted as well. Only rows flagged 'U'
                    // survive a non-append import.
                    cmd = new MySqlCommand("Delete from formgstr1b2csainv  where Gstr1Id=" + gstr1Id + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.ExecuteNonQuery();
                }

                string strSel = ("Select * from formgstr1b2csainv  where Gstr1Id=" + gstr1Id) ?? "";
                cmd = new MySqlCommand(strSel, cnGST);
                MySqlDataAdapter da1 = new MySqlDataAdapter(strSel, cnGST);
                DataTable b2csaTable1 = new System.Data.DataTable("formgstr1b2csainv");
                // b2csaTable1 holds the rows left after the delete, loaded once. The duplicate
                // checks below compare against this snapshot only, not against rows this import
                // has just inserted.
                da1.Fill(b2csaTable1);

                // One entry per distinct (F1, F2, F3, F6) combination: financial year, original
                // month, place of supply and rate. Each combination yields at most one inserted row.
                DataTable b2csaTable2 = b2csaTable.DefaultView.ToTable(true, "F1", "F2", "F3", "F6");

                b2csaTable.DefaultView.Sort = "F6 Asc";
                double dblDiffAmt = 0;
                int rno = 0;
                foreach (DataRow dr in b2csaTable2.Rows)
                {
                    // dblRate is not a local, so it is cleared here to make the first row of every
                    // group pass the rate-change test below.
                    dblRate = "";
                    dblDiffAmt = 0;
                    dblTaxableVal = 0;
                    // The year part of the original month is rebuilt for each group and stays
                    // empty when F1 is blank.
                    string strOrigMonth = "";

                    DataRow[] drrColl;
                    string drString = "Isnull(F1,'')= '" + dr[0].ToString().Trim() + "' AND Isnull(F2,'')= '" + dr[1].ToString().Trim() + "' AND Isnull(F3,'')= '" + dr[2].ToString().Trim() + "' AND F6='" + dr[3].ToString().Trim() + "'";
                    drrColl = b2csaTable.Select(drString);
                    // The clone types F6, F7 and F8 as double so Compute sums numbers and the
                    // "F6=rate" filter compares numbers. A non-numeric text in these cells makes
                    // ImportRow throw, which ends the import in the catch.
                    DataTable dtcopy = b2csaTable.Clone();
                    dtcopy.Columns["F6"].DataType = typeof(double);
                    dtcopy.Columns["F7"].DataType = typeof(double);
                    dtcopy.Columns["F8"].DataType = typeof(double);
                    foreach (DataRow dr1 in drrColl)
                    {
                        dtcopy.ImportRow(dr1);
                    }
                    foreach (DataRow dr1 in drrColl)
                    {

                        // Every row in a group shares F6, so only the first row reaches the
                        // insert. Later rows of the same group are skipped, and their amounts are
                        // already in the sums.
                        if (dblRate != dr1[5].ToString())
                        {
                            // Matches only months January to March at the start of F2. Those fall
                            // in the second calendar year of the F1 range, so their year is "20"
                            // plus the part after the dash.
                            MatchCollection mat = Regex.Matches(dr1[1].ToString(), @"^(?i)(jan(uary)?|feb(ruary)?|mar(ch)?)", RegexOptions.IgnoreCase);
                            if (!string.IsNullOrEmpty(dr1[0].ToString()))
                            {
                                if (mat.Count > 0)
                                {
                                    // For example, F1 "2023-24" with F2 "Feb" gives "20" + "24" =
                                    // "2024". With F2 "July" the else branch takes "2023".
                                    strOrigMonth = "20" + dr1[0].ToString().Split('-')[1];
                                }
                                else
                                {
                                    strOrigMonth = dr1[0].ToString().Split('-')[0];
                                }
                            }
                            string strOriginalMonthFinal = "";
                            // Finds the month number by comparing the start of F2 with each
                            // upper-cased abbreviated month name of the current culture. If no
                            // name matches, strOriginalMonthFinal stays empty.
                            DateTime dt = new DateTime(2017, 01, 01);
                            for (int i = 1; i <= 12; i++)
                            {
                                dt = new DateTime(2017, i, 1);
                                if (dr1[1].ToString().ToUpper().StartsWith(dt.ToString("MMM").ToUpper()))
                                {
                                    // The stored form is a two-digit month followed by the year,
                                    // so "February" with year 2024 gives "022024".
                                    strOriginalMonthFinal = i.ToString().PadLeft(2, '0') + strOrigMonth;
                                    break;
                                }
                            }
                            if (!string.IsNullOrEmpty(dr1[1].ToString()))
                            {
                                // Skips a combination that already exists for this header with the
                                // same original month, two-digit place of supply (28 as the 37 it
                                // is stored as) and rate. This
                                // prevents duplicates when appending or when uploaded rows were
                                // kept.
                                if (b2csaTable1.Select("OriginalMonth ='" + strOriginalMonthFinal + "' AND POS = '" + (dr1[2].ToString() == "28" ? "37" : dr1[2].ToString().PadLeft(2, '0').Substring(0, 2)) + "' AND Rate= " + dr1[5].ToString() ?? "").Length != 0)
                                    continue;
                            }
                            else
                            {
                                // When there is no original month, only place of supply (28 as
                                // 37) and rate are compared.
                                if (b2csaTable1.Select("POS = '" + (dr1[2].ToString() == "28" ? "37" : dr1[2].ToString()) + "' AND Rate= " + dr1[5].ToString() ?? "").Length != 0)
                                    continue;
                            }
                            // rno counts the groups that pass the duplicate checks.
                            rno = rno + 1;


                            dblRate = dr1[5].ToString();
                            dblDiffAmt = 0;
                            dblTaxableVal = 0;
                            if (!Convert.IsDBNull(dtcopy.Compute("Sum(F7)", "F6=" + dr1[5].ToString())))
                            {
                                // Taxable value is the sum of F7 over every row in the group with
                                // this rate. For example, 1000 and 500 at rate 18 store 1500. The
                                // total stays 0 only when no row of the rate has a value in F7.
                                dblTaxableVal = Convert.ToDouble(dtcopy.Compute("Sum(F7)", "F6=" + dr1[5].ToString()));
                            }
                            if (!Convert.IsDBNull(dtcopy.Compute("Sum(F8)", "F6=" + dr1[5].ToString())))
                            {
                                // Cess is summed from F8 the same way, also when the first row's
                                // F8 is blank.
                                dblDiffAmt = Convert.ToDouble(dtcopy.Compute("Sum(F8)", "F6=" + dr1[5].ToString()));
                            }
                            cmd = new MySqlCommand("Insert Into formgstr1b2csainv (Gstr1Id,SupplyType,TaxableValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,EcomCTIN,InvCessAmt,EcomType,POS,OriginalMonth,DifferentialPercent) values (@Gstr1Id,@SupplyType,@TaxableValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@EcomCTIN,@InvCessAmt,@EcomType,@POS,@OriginalMonth,@DifferentialPercent) ", cnGST);
                            cmd.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                            cmd.Parameters.AddWithValue("@OriginalMonth", strOriginalMonthFinal);
                            cmd.Parameters.AddWithValue("@EcomCTIN", dr1[8].ToString().Trim());
                            // F9 holds the e-commerce GSTIN. A non-blank value marks the row as
                            // "E", a blank one as "OE".
                            if ((dr1[8].ToString()).Trim() != "" && (dr1[8].ToString()).Trim() != null)
                            {
                                cmd.Parameters.AddWithValue("@EcomType", "E");
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@EcomType", "OE");
                            }
                            // Every other place of supply is padded to two digits and cut to its
                            // first two characters. For example, "9" becomes "09" and
                            // "27-Maharashtra" becomes "27". A blank value is stored blank.
                            if (dr1[2].ToString() == "28")
                            {
                                cmd.Parameters.AddWithValue("@POS", "37");
                            }
                            else if (!string.IsNullOrEmpty(dr1[2].ToString()))
                                cmd.Parameters.AddWithValue("@POS", dr1[2].ToString().PadLeft(2, '0').Substring(0, 2).Trim());
                            else
                                cmd.Parameters.AddWithValue("@POS", dr1[2].ToString().Trim());

                            // F5 gives the applicable percentage factor. A blank cell, a single
                            // space or "0" means 1. For example, rate 18 on a taxable value of
                            // 1500 gives IGST 270 at factor 1 and 175.5 at factor 0.65.
                            double dblApplicablePct = (dr1[4].ToString() == "" || dr1[4].ToString() == " " || dr1[4].ToString() == "0") ? 1 : Convert.ToDouble(dr1[4]);
                            if (dr1[2].ToString() != "")
                            {
                                // Compares the first two characters of the client's gstin with the
                                // normalized place of supply. When they are equal the tax is split
                                // into CGST and SGST halves, for example 135 each on 1500 at rate
                                // 18. Otherwise the whole amount goes to IGST.
                                if (gstin.ToString().Substring(0, 2).Trim() == (dr1[2].ToString() == "28" ? "37" : (dr1[2].ToString().PadLeft(2, '0')).Substring(0, 2).Trim()))
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2 * dblApplicablePct);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2 * dblApplicablePct);
                                    cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal) / 100 * dblApplicablePct);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                                }
                            }
                            else
                            {
                                // A row without a place of supply is treated as intra-state and
                                // gets the CGST and SGST split.
                                cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                cmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2 * dblApplicablePct);
                                cmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2 * dblApplicablePct);
                                cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                            }

                            cmd.Parameters.AddWithValue("@Rate", dblRate);
                            cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            cmd.Parameters.AddWithValue("@InvCessAmt", dblDiffAmt);
                            // DifferentialPercent is stored as NULL for the same blank, space or
                            // "0" values that give factor 1 above. Any other value is stored as
                            // entered.
                            if (dr1[4].ToString() == "" || dr1[4].ToString() == " " || dr1[4].ToString() == "0")
                            {
                                cmd.Parameters.AddWithValue("@DifferentialPercent", null);
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(dr1[4].ToString()) ? 0 : dr1[4]));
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
                // Rollback errors are swallowed so that the exception logged is the one that
                // caused the failure.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // A failure in any step is logged, and "B2CSA," is appended to strError so the
                // caller can list the failed sections. Rows inserted before the failure are rolled
                // back, and so is the delete.
                Logger.DBError(ex, prgBar);
                strError = strError + "B2CSA,";
                return false;
            }
        }


        /// <summary>
        /// Exports the used range of the "cdnr" sheet without treating its first row as column
        /// names, so header lines stay in the data and can be searched for below. Renaming the
        /// columns to F1 and upward gives the importers fixed names. The method returns true
        /// whatever the chosen importer returns, and a failed import shows up only through
        /// strError.
        /// </summary>
        public bool ImpGSTR1Acdnr()
        {
            IWorksheet destworksheet = wb.Worksheets["cdnr"];
            DataTable cdnMainTable = destworksheet.ExportDataTable(destworksheet.UsedRange, ExcelExportDataTableOptions.None);

            for (int i = 0; i < cdnMainTable.Columns.Count; i++)
            {
                cdnMainTable.Columns[i].ColumnName = string.Format("F{0}", i + 1);
            }

            // Header text decides the layout. An "Applicable % of Tax Rate" title in F10 marks the
            // layout with a differential percentage, and inside it a "Reverse Charge" title in F7
            // selects the importer that reads place of supply and reverse charge. Otherwise
            // "Receiver Name" in F2 picks ImpGSTR1AcdnrNew, and any other sheet goes to
            // ImpGSTR1AcdnrOld.
            if (cdnMainTable.Select("F10 = 'Applicable % of Tax Rate'").Length != 0)
            {
                if (cdnMainTable.Select("F7 = 'Reverse Charge'").Length != 0)
                {
                    ImpGSTR1AcdnrWithPosAndReverseCharge(cdnMainTable);
                }
                else
                {
                    ImpGSTR1AcdnrWithDP(cdnMainTable);
                }
            }
            else if (cdnMainTable.Select("F2 = 'Receiver Name'").Length != 0)
            {
                ImpGSTR1AcdnrNew(cdnMainTable);
            }
            else
            {
                ImpGSTR1AcdnrOld(cdnMainTable);
            }

            return true;
        }

        /// <summary>
        /// Column layout used below: F1 recipient GSTIN, F3 note number, F4 note date, F5 note
        /// type, F6 place of supply, F7 reverse charge, F8 supply type, F9 note value, F10
        /// applicable percentage, F11 rate, F12 taxable value and F13 cess. Returns true only after
        /// commit.
        /// </summary>
        public bool ImpGSTR1AcdnrWithPosAndReverseCharge(DataTable cdnMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable cdnsaTable = new DataTable();
                // Drops rows without a GSTIN or note date and the header row titled 'GSTIN/UIN of
                // Recipient'. If nothing is left, CopyToDataTable throws and the import fails
                // through the catch.
                cdnsaTable = cdnMainTable.Select("(F1 IS NOT NULL AND F1 <> 'GSTIN/UIN of Recipient') AND(F4 IS NOT NULL)", "F3").CopyToDataTable();
                // ToTable below reads from this view, so the distinct groups come out in F11
                // order. That order decides when the note number changes and rno restarts.
                cdnsaTable.DefaultView.Sort = "F11 Asc";

                if (cnGST.State == ConnectionState.Closed)
                    cnGST.Open();
                MySqlCommand cmd = new MySqlCommand();

                string NoteNo = "";
                int rno = 1;

                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object gstr1Id = cmd.ExecuteScalar();

                if (gstr1Id == null)
                {
                    cmd = new MySqlCommand(@"Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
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
                if (!AppendON)
                {
                    cmd = new MySqlCommand("Delete from formgstr1cdnr where Gstr1Id=" + gstr1Id + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.ExecuteNonQuery();
                }

                string strSel = ("Select * from formgstr1cdnr  where Gstr1Id=" + gstr1Id) ?? "";
                cmd = new MySqlCommand(strSel, cnGST);
                MySqlDataAdapter da1 = new MySqlDataAdapter(strSel, cnGST);
                DataTable cdnTable1 = new System.Data.DataTable("formgstr1cdnr");
                da1.Fill(cdnTable1);

                // Each distinct combination of recipient, note number, date, type, place of
                // supply, reverse charge, supply type and value forms one group. The rate is not
                // part of the key, so one group can produce one insert per rate.
                DataTable cdnTable2 = cdnsaTable.DefaultView.ToTable(true, "F1", "F3", "F4", "F5", "F6", "F7", "F8", "F9");

                double dblDiffAmt = 0;
                foreach (DataRow dr in cdnTable2.Rows)
                {
                    dblRate = "";
                    dblDiffAmt = 0;
                    dblTaxableVal = 0;

                    // The line number starts again whenever the note number in position 1
                    // changes. It is incremented before the insert, so the first line of a note
                    // gets 1.
                    if (NoteNo.ToString().Trim() != dr[1].ToString().Trim())
                    {
                        rno = 0;
                    }
                    NoteNo = dr[1].ToString().Trim();

                    DataRow[] drrColl;
                    // Isnull turns empty cells into '' so groups with blank key cells still find
                    // their own rows. F4 and F9 are compared without Isnull.
                    string drString = "Isnull(F1,'')= '" + dr[0].ToString() + "' AND Isnull(F3,'')= '" + dr[1].ToString() + "'  AND F4= '" + dr[2] + "' AND Isnull(F5,'')= '" + dr[3] + "' AND Isnull(F6,'')= '" + dr[4] + "' AND Isnull(F7,'')= '" + dr[5] + "' AND Isnull(F8,'')= '" + dr[6] + "' AND F9= '" + dr[7] + "' ";

                    // Sorting by F11 puts rows of the same rate next to each other, which the
                    // rate-change test below relies on.
                    drrColl = cdnsaTable.Select(drString, "F11");
                    DataTable dtcopy = cdnsaTable.Clone();
                    // Typed as double so the sums and the "F11=rate" filter work on numbers.
                    // Non-numeric text in F11 to F13 makes ImportRow throw.
                    dtcopy.Columns["F11"].DataType = typeof(double);
                    dtcopy.Columns["F12"].DataType = typeof(double);
                    dtcopy.Columns["F13"].DataType = typeof(double);


                    foreach (DataRow dr1 in drrColl)
                    {
                        dtcopy.ImportRow(dr1);
                    }
                    foreach (DataRow dr1 in drrColl)
                    {
                        // For example, rows at rates 5, 5 and 18 produce two inserts with line
                        // numbers 1 and 2. The second row at rate 5 adds only to the sum.
                        if (dblRate != dr1[10].ToString())
                        {
                            // Skips the row when the snapshot already holds the same recipient
                            // GSTIN and note number, whatever the rate or date.
                            if (cdnTable1.Select("CGSTIN = '" + dr1[0].ToString() + "' AND NoteNum= '" + dr1[2].ToString() + "'").Length != 0)
                                continue;

                            rno = rno + 1;
                            dblRate = dr1[10].ToString();
                            dblDiffAmt = 0;
                            dblTaxableVal = 0;
                            // Taxable value and cess are the sums of F12 and F13 over the group's
                            // rows with this rate. For example, 1000 and 500 at rate 12 give 1500.
                            if (!Convert.IsDBNull(dtcopy.Compute("Sum(F12)", "F11=" + dr1[10].ToString())))
                            {
                                dblTaxableVal = Convert.ToDouble(dtcopy.Compute("Sum(F12)", "F11=" + dr1[10].ToString()));
                            }
                            if (!Convert.IsDBNull(dtcopy.Compute("Sum(F13)", "F11=" + dr1[10].ToString())))
                            {
                                dblDiffAmt = Convert.ToDouble(dtcopy.Compute("Sum(F13)", "F11=" + dr1[10].ToString()));
                            }

                            cmd = new MySqlCommand(@"Insert Into formgstr1cdnr (Gstr1Id,CGSTIN,NoteType,NoteNum,NoteDate,InvoiceValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,PlaceOfSupply,ReverseCharge,InvoiceType,LineNo,TaxableValue,CDNApplicableTo,DifferentialPercent) values (@Gstr1Id,@CGSTIN,@NoteType,@NoteNum,@NoteDate,@InvoiceValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@PlaceOfSupply,@ReverseCharge,@InvoiceType,@LineNo,@TaxableValue,@CDNApplicableTo,@DifferentialPercent)", cnGST);
                            cmd.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                            // The recipient GSTIN is upper-cased, trimmed and cut to 15
                            // characters.
                            if (dr1[0].ToString().ToUpper().Trim().Length > 15)
                            {
                                cmd.Parameters.AddWithValue("@CGSTIN", dr1[0].ToString().ToUpper().Trim().Substring(0, 15));
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@CGSTIN", dr1[0].ToString().ToUpper().Trim());
                            }
                            cmd.Parameters.AddWithValue("@NoteNum", dr1[2]);
                            // Text containing '/' or '-' is parsed as a date in the current
                            // culture. An empty value is passed as it is. Anything else is read as
                            // an Excel serial day number through FromOADate and throws if it is
                            // not numeric.
                            if (dr1[3].ToString().Contains("/") || dr1[3].ToString().Contains("-"))
                            {
                                cmd.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(dr1[3]));
                            }
                            else if (string.IsNullOrEmpty(dr1[3].ToString()))
                            {
                                cmd.Parameters.AddWithValue("@NoteDate", dr1[3]);
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(dr1[3].ToString())));
                            }
                            cmd.Parameters.AddWithValue("@NoteType", dr1[4]);
                            // Any "Y" in F7, in any case, counts as reverse charge. For example,
                            // "Yes" gives "Y" and "No" gives "N".
                            string rc = dr1[6].ToString().ToUpper().Contains("Y") ? "Y" : "N";
                            cmd.Parameters.AddWithValue("@ReverseCharge", rc);

                            // Same factor rule as in B2CSA: F10 blank, a single space or "0" gives
                            // 1, otherwise its value multiplies the tax.
                            double dblApplicablePct = (dr1[9].ToString() == "" || dr1[9].ToString() == " " || dr1[9].ToString() == "0") ? 1 : Convert.ToDouble(dr1[9]);
                            // For these three supply types, CGST and SGST are always 0. "SEZ
                            // supplies with payment" and "Intra-State supplies attracting IGST"
                            // carry IGST. The place of supply falls back
                            // to the recipient GSTIN's first two characters when F6 is blank.
                            if (dr1[7].ToString() == "Intra-State supplies attracting IGST" || dr1[7].ToString() == "SEZ supplies with payment" || dr1[7].ToString() == "SEZ supplies without payment")
                            {
                                if (dr1[5].ToString() == "28")
                                {
                                    cmd.Parameters.AddWithValue("@PlaceOfSupply", "37");
                                }
                                else if (dr1[5].ToString() != "" && dr1[5].ToString() != null)
                                {
                                    // Pads short codes and keeps two characters, so "7" becomes
                                    // "07".
                                    cmd.Parameters.AddWithValue("@PlaceOfSupply", dr1[5].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@PlaceOfSupply", dr1[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                }

                                if (dr1[7].ToString() == "SEZ supplies with payment" || dr1[7].ToString() == "Intra-State supplies attracting IGST")
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal) / 100 * dblApplicablePct);
                                }
                                else
                                {
                                    // SEZ supplies without payment are stored with all three tax
                                    // amounts at 0.
                                    cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                }
                                cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                            }
                            else if (dr1[5].ToString() != "")
                            {
                                cmd.Parameters.AddWithValue("@PlaceOfSupply", dr1[5].ToString().Trim().PadLeft(2, '0').Substring(0, 2));

                                // The place of supply is padded to two digits before it is
                                // compared with the client GSTIN's state code.
                                if (gstin.ToString().Substring(0, 2).Trim() == dr1[5].ToString().Trim().PadLeft(2, '0').Substring(0, 2).Trim())
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", ((Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2) * dblApplicablePct);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", ((Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2) * dblApplicablePct);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal) / 100 * dblApplicablePct);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                }
                            }
                            else
                            {
                                // With no place of supply, the first two characters of the
                                // recipient GSTIN serve as the state code. For example, recipient
                                // "27..." and client "29..." differ, so the tax goes to IGST.
                                cmd.Parameters.AddWithValue("@PlaceOfSupply", dr1[0].ToString().Trim().Substring(0, 2).Trim());
                                if (dr1[0].ToString().Substring(0, 2).Trim() == gstin.ToString().Substring(0, 2).Trim())
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", ((Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2) * dblApplicablePct);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", ((Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2) * dblApplicablePct);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal) / 100 * dblApplicablePct);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                }
                            }

                            // Recipient rows with a GSTIN are marked as applying to B2B.
                            if (!string.IsNullOrEmpty(dr1[0].ToString()))
                            {
                                cmd.Parameters.AddWithValue("@CDNApplicableTo", "B2B");
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@CDNApplicableTo", "");
                            }

                            // dblRate is reassigned after the tax amounts are set. The value
                            // written here is the one stored as Rate and the one the next row's
                            // rate-change test compares against.
                            if (dr1[10].ToString() != "")
                            {
                                dblRate = dr1[10].ToString();
                            }
                            else
                            {
                                dblRate = "0";
                            }

                            // Maps the supply type text to a short code. "Intra-State supplies
                            // attracting IGST" shares CBW with bonded warehouse sales, and any
                            // text not listed is stored as an empty code.
                            if (dr1[7].ToString() == "Regular" || dr1[7].ToString() == "Regular B2B")
                            {
                                cmd.Parameters.AddWithValue("@InvoiceType", "R");
                            }
                            else if (dr1[7].ToString() == "SEZ supplies with payment")
                            {
                                cmd.Parameters.AddWithValue("@InvoiceType", "SEWP");
                            }
                            else if (dr1[7].ToString() == "SEZ supplies without payment")
                            {
                                cmd.Parameters.AddWithValue("@InvoiceType", "SEWOP");
                            }
                            else if (dr1[7].ToString() == "Deemed Exp")
                            {
                                cmd.Parameters.AddWithValue("@InvoiceType", "DE");
                            }
                            else if (dr1[7].ToString() == "Sale from Bonded WH" || dr1[7].ToString() == "Intra-State supplies attracting IGST")
                            {
                                cmd.Parameters.AddWithValue("@InvoiceType", "CBW");
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@InvoiceType", "");
                            }

                            // The note value from F9 is stored as 0 when blank.
                            cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(dr1[8].ToString()) ? 0 : dr1[8]));
                            // rno was reset when the note number changed and incremented before
                            // this insert, so it numbers the rate lines within a note.
                            cmd.Parameters.AddWithValue("@LineNo", rno);
                            cmd.Parameters.AddWithValue("@Rate", dblRate);
                            cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            cmd.Parameters.AddWithValue("@InvCessAmt", dblDiffAmt);
                            // DifferentialPercent is NULL when F10 is blank, a single space or
                            // "0", matching the factor of 1 used above.
                            if (dr1[9].ToString() == "" || dr1[9].ToString() == " " || dr1[9].ToString() == "0")
                            {
                                cmd.Parameters.AddWithValue("@DifferentialPercent", null);
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(dr1[9].ToString()) ? 0 : dr1[9]));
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
                // The rollback is attempted only when a transaction was started, and its own
                // errors are ignored so the original exception is the one logged.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // Any failure marks CDNR in strError and returns false. Rows inserted before the
                // failure are rolled back, and so is the delete.
                strError = strError + "CDNR,";
                return false;
            }
        }
        #endregion
    }
}
