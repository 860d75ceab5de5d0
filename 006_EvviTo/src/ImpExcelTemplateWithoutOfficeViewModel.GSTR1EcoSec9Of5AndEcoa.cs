/*
 * Imports the e-commerce operator sections of a GSTR-1 workbook into MySQL detail tables for one
 * client and filing period. Each section import keeps only the sheet rows whose F1 text names its
 * nature of supply. It then finds or creates the FormGstr1 header row and opens a transaction on
 * the shared connection. Unless appending, it clears the stored rows that are not flagged 'U',
 * groups the sheet rows, and inserts one summed row per group that is not already stored. On
 * failure it rolls back, logs, appends a section tag to strError and returns false. The workbook
 * wb, connection cnGST, TPClientID, filingPeriod, gstin and AppendON are class state that must be
 * set before these methods run.
 */
using Caliburn.Micro;
using MySql.Data.MySqlClient;
using Syncfusion.XlsIO;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Threading;
using EvviTo.Controls;

namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, INotifyPropertyChanged
    {
        #region Sec9(5) And Sec52 From

        /// <summary>
        /// Writes section 9(5) supplies from the ECO sheet, one total per operator in F2, into
        /// formgstr1supecosec9of5detail. It returns true after a commit and false after a logged
        /// rollback.
        /// </summary>
        public bool ImpGSTR1SupEcoSec9Of5(DataTable ecoMainTable)
        {
            // Stays null until BeginTransaction succeeds, so the catch only rolls back when a
            // transaction was actually opened.
            MySqlTransaction tx = null;
            try
            {
                DataTable gstEcoTable = new DataTable();

                // A sheet without 9(5) rows leaves the table empty, so nothing is inserted.
                DataRow[] ecoRows = ecoMainTable.Select("TRIM(F1) is Not NULL And TRIM(F1) Not like 'Nature of Supply%' And TRIM(F1) Not like 'Summary For Supplies through ECO-14%' And TRIM(F1) ='Liable to pay tax u/s 9(5)'");
                // CopyToDataTable throws on an empty row array, so the clone is used to keep the
                // source columns when nothing matches.
                gstEcoTable = ecoRows.Length > 0 ? ecoRows.CopyToDataTable() : ecoMainTable.Clone();

                // Only F2, the operator column, is trimmed, so the distinct list, the row filters
                // and the ETIN lookup compare values without surrounding spaces.
                DataColumn[] drfilterColumns = gstEcoTable.Columns.Cast<DataColumn>().Where(c => c.ColumnName == "F2").ToArray();

                foreach (DataRow drFilter in gstEcoTable.Rows)
                {
                    foreach (DataColumn coFilter in drfilterColumns)
                    {
                        drFilter.SetField(coFilter, drFilter.Field<string>(coFilter).Trim());
                    }
                }

                // The shared connection is opened only if it is closed and is not closed here, so
                // later imports reuse it.
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                // ExecuteScalar returns the first column of the first row, so with several saved
                // headers the lowest Gstr1Id wins; it returns null when none exist.
                MySqlCommand cmdGSTR1 = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmdGSTR1.Parameters.AddWithValue("@ClientId", TPClientID); cmdGSTR1.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object objGSTR1Id = cmdGSTR1.ExecuteScalar();

                if (objGSTR1Id == null)
                {
                    // Creates a header with zero turnovers and empty app fields, and
                    // LAST_INSERT_ID supplies its id. This runs before BeginTransaction, so a
                    // rollback in the catch leaves the header in place.
                    MySqlCommand cmdAddGstr1 = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    cmdAddGstr1.Parameters.AddWithValue("@ClientId", TPClientID); cmdAddGstr1.Parameters.AddWithValue("@GSTIN", gstin); cmdAddGstr1.Parameters.AddWithValue("@FilingPeriod", filingPeriod); cmdAddGstr1.Parameters.AddWithValue("@GrossTurnOver", 0); cmdAddGstr1.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmdAddGstr1.Parameters.AddWithValue("@CurrentGrossTurnOver", 0); cmdAddGstr1.Parameters.AddWithValue("@AppVersion", "");cmdAddGstr1.Parameters.AddWithValue("@HashCode", "");cmdAddGstr1.Parameters.AddWithValue("@AppMode", "");
                    cmdAddGstr1.Parameters.AddWithValue("@FormName", "GSTR1");
                    objGSTR1Id = cmdAddGstr1.ExecuteScalar();
                }

                // The delete and every insert below run inside this one transaction.
                tx = cnGST.BeginTransaction();
                // Without append mode, stored rows for this header are removed except those
                // flagged 'U'. Those flagged rows survive and become the duplicate lookup below.
                if(AppendON == false)
                {
                    MySqlCommand cmdDelete = new MySqlCommand("Delete from formgstr1supecosec9of5detail  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdDelete.Parameters.AddWithValue("@Gstr1Id", objGSTR1Id);
                    var cd = cmdDelete.ExecuteNonQuery();
                }
                var cds = "Select * from formgstr1supecosec9of5detail  where Gstr1Id=@Gstr1Id";
                MySqlCommand cmd1 = new MySqlCommand(cds, cnGST);
                cmd1.Parameters.AddWithValue("@Gstr1Id", objGSTR1Id);
                MySqlDataAdapter sda = new MySqlDataAdapter(cmd1);
                // dtgroup1 is a snapshot of the rows still stored after the delete, including all
                // earlier rows in append mode. It serves only as the lookup that skips operators
                // whose ETIN is already present.
                DataTable dtgroup1 = new DataTable("formgstr1supecosec9of5detail");
                sda.Fill(dtgroup1);

                // One outer pass per distinct trimmed operator value.
                DataTable dtSupEco = gstEcoTable.DefaultView.ToTable(true, new string[] { "F2" });
                gstEcoTable.DefaultView.Sort = "F2 Asc";
                double totIGST = 0, totCGST = 0, totSGST = 0, totCESS = 0;int i = 0;
                foreach (DataRow drLst in dtSupEco.Rows)
                {
                    // dblRate and dblTaxableVal are class members rather than locals, so this
                    // import overwrites whatever they held before.
                    dblRate = ""; totIGST = 0; dblTaxableVal = 0;
                    DataRow[] dr;
                    string fltr;
                    fltr = "F2='" + drLst[0].ToString().Trim() + "'";

                    dr = gstEcoTable.Select(fltr);
                    // F4 to F8 are retyped to double on the empty clone before rows are imported,
                    // so the copied amounts become numbers. Sum in Compute needs a numeric column.
                    DataTable dtCopied = gstEcoTable.Clone();
                    dtCopied.Columns["F4"].DataType = typeof(double);
                    dtCopied.Columns["F5"].DataType = typeof(double);
                    dtCopied.Columns["F6"].DataType = typeof(double);
                    dtCopied.Columns["F7"].DataType = typeof(double);
                    dtCopied.Columns["F8"].DataType = typeof(double);
                    foreach (DataRow dr1 in dr)
                    {
                        dtCopied.ImportRow(dr1);
                    }

                    // Example: operator X already stored with ETIN X in dtgroup1 gets no row on
                    // this import; a new operator Y gets exactly one.
                    foreach (DataRow DRw in dr)
                    {
                        // The duplicate check only sees rows loaded before this loop. The sums
                        // cover every sheet row of the operator, so one row holding the full
                        // total is inserted per operator.
                        if (string.IsNullOrEmpty(DRw[1].ToString()) || (dtgroup1.Select("ETIN = '" + DRw[1].ToString() + "'").Length == 0))
                        {
                            i = i + 1;
                            totIGST = 0; dblTaxableVal = 0; totCESS = 0;
                            // Compute returns DBNull when no row matches, and the cast turns that
                            // into 0. Example: rows of X with F4 100 and 50 and F5 18 and 9 give
                            // SupplierVal 150 and IGSTAmt 27.
                            dblTaxableVal = dtCopied.Compute("Sum(F4)", "F2='" + DRw[1].ToString() + "'") as double? ?? 0;
                            totIGST = dtCopied.Compute("Sum(F5)", "F2='" + DRw[1].ToString() + "'") as double? ?? 0;
                            totCGST = dtCopied.Compute("Sum(F6)", "F2='" + DRw[1].ToString() + "'") as double? ?? 0;
                            totSGST = dtCopied.Compute("Sum(F7)", "F2='" + DRw[1].ToString() + "'") as double? ?? 0;
                            totCESS = dtCopied.Compute("Sum(F8)", "F2='" + DRw[1].ToString() + "'") as double? ?? 0;

                            MySqlCommand cmdAddGstr1 = new MySqlCommand("Insert Into formgstr1supecosec9of5detail (Gstr1Id,ETIN,SupplierVal,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) values (@Gstr1Id,@ETIN,@SupplierVal,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt) ", cnGST);
                            cmdAddGstr1.Parameters.AddWithValue("@Gstr1Id", objGSTR1Id); cmdAddGstr1.Parameters.AddWithValue("@ETIN", DRw[1].ToString().Trim());
                            cmdAddGstr1.Parameters.AddWithValue("@SupplierVal", dblTaxableVal); cmdAddGstr1.Parameters.AddWithValue("@IGSTAmt", totIGST); cmdAddGstr1.Parameters.AddWithValue("@CGSTAmt", totCGST);
                            cmdAddGstr1.Parameters.AddWithValue("@SGSTAmt", totSGST); cmdAddGstr1.Parameters.AddWithValue("@InvCessAmt", totCESS);
                            cmdAddGstr1.ExecuteNonQuery();
                            // Leaving after the first insert caps the output at one row per
                            // operator.
                            break;
                        }
                    }
                }
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Errors from the rollback itself are swallowed, so the original exception is the
                // one that gets logged.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // strError builds a comma-separated list of the sections that failed.
                strError = strError + "SupEcoSec9Of5,";
                return false;
            }
        }

        /// <summary>
        /// Reads the "ecoa" sheet and runs both amended-supply imports on it.
        /// </summary>
        public bool ImpGSTR1ecoa()
        {
            IWorksheet worksheet = wb.Worksheets[("ecoa")];
            // The ColumnNames option takes the first used row as the header. The columns are then
            // renamed F1, F2 and onward by position, so every filter refers to sheet positions and
            // not header text.
            DataTable dt = worksheet.ExportDataTable(worksheet.UsedRange, ExcelExportDataTableOptions.ColumnNames);
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                dt.Columns[i].ColumnName = string.Format("F{0}", i + 1);
            }
            // Both imports get the same table, and each commits or rolls back on its own. Their
            // results are ignored, so this method returns true even when one fails, and the
            // failure shows only in strError.
            ImpGSTR1SupEcoaSec52(dt);
            ImpGSTR1SupEcoaSec9Of5(dt);
            return true;
        }

        /// <summary>
        /// Writes amended section 52 (TCS) rows from the ECOA sheet into
        /// formgstr1supecoasec52detail. Each row is keyed by original month, original operator (F4)
        /// and operator (F5).
        /// </summary>
        public bool ImpGSTR1SupEcoaSec52(DataTable ecoaMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable gstEcoaTable = new DataTable();
                // Keeps only the rows whose F1 is exactly the section 52 collection text.
                DataRow[] ecoaRows = ecoaMainTable.Select("TRIM(F1) is Not NULL And TRIM(F1) Not like 'Nature of Supply%' And TRIM(F1) Not like 'Summary For Amended Supplies through ECO-14A%' And TRIM(F1) ='Liable to collect tax u/s 52(TCS)'");
                gstEcoaTable = ecoaRows.Length > 0 ? ecoaRows.CopyToDataTable() : ecoaMainTable.Clone();
                // Trims F5, the operator column used by the grouping, the duplicate check and the
                // sums.
                DataColumn[] ecoafilterColumns = gstEcoaTable.Columns.Cast<DataColumn>().Where(c => c.ColumnName == "F5").ToArray();

                foreach (DataRow drFilter in gstEcoaTable.Rows)
                {
                    foreach (DataColumn coFilter in ecoafilterColumns)
                    {
                        drFilter.SetField(coFilter, drFilter.Field<string>(coFilter).Trim());
                    }
                }

                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                // Uses the same header lookup as the other imports, so every section for one
                // client and period attaches to the same Gstr1Id.
                MySqlCommand cmdGSTR1 = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmdGSTR1.Parameters.AddWithValue("@ClientId", TPClientID); cmdGSTR1.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object objGSTR1Id = cmdGSTR1.ExecuteScalar();

                if (objGSTR1Id == null)
                {
                    MySqlCommand cmdAddGstr1 = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    cmdAddGstr1.Parameters.AddWithValue("@ClientId", TPClientID); cmdAddGstr1.Parameters.AddWithValue("@GSTIN", gstin); cmdAddGstr1.Parameters.AddWithValue("@FilingPeriod", filingPeriod); cmdAddGstr1.Parameters.AddWithValue("@GrossTurnOver", 0); cmdAddGstr1.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmdAddGstr1.Parameters.AddWithValue("@CurrentGrossTurnOver", 0); cmdAddGstr1.Parameters.AddWithValue("@AppVersion", ""); cmdAddGstr1.Parameters.AddWithValue("@HashCode", ""); cmdAddGstr1.Parameters.AddWithValue("@AppMode", "");
                    cmdAddGstr1.Parameters.AddWithValue("@FormName", "GSTR1");
                    objGSTR1Id = cmdAddGstr1.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // Same clearing rule as the 9(5) import: rows flagged 'U' are kept.
                    MySqlCommand cmdDelete = new MySqlCommand("Delete from formgstr1supecoasec52detail  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdDelete.Parameters.AddWithValue("@Gstr1Id", objGSTR1Id);
                    var cd = cmdDelete.ExecuteNonQuery();
                }
                var cds = "Select * from formgstr1supecoasec52detail  where Gstr1Id=@Gstr1Id";
                MySqlCommand cmd1 = new MySqlCommand(cds, cnGST);
                cmd1.Parameters.AddWithValue("@Gstr1Id", objGSTR1Id);
                MySqlDataAdapter sda = new MySqlDataAdapter(cmd1);
                DataTable dtgroup1 = new DataTable("formgstr1supecoasec52detail");
                sda.Fill(dtgroup1);

                // Groups by F2, F3 and F5, so each outer pass covers one year text, month text and
                // operator combination.
                DataTable dtSupEco = gstEcoaTable.DefaultView.ToTable(true, new string[] { "F2", "F3", "F5" });
                gstEcoaTable.DefaultView.Sort = "F5 Asc";
                double totIGST = 0, totCGST = 0, totSGST = 0, totCESS = 0; int i = 0;
                foreach (DataRow drLst in dtSupEco.Rows)
                {
                    dblRate = ""; totIGST = 0; dblTaxableVal = 0;
                    DataRow[] dr;
                    string fltr;
                    fltr = "F2='" + drLst[0].ToString().Trim() + "' And F3='" + drLst[1].ToString().Trim() + "' And F5='" + drLst[2].ToString().Trim() + "'";

                    dr = gstEcoaTable.Select(fltr);
                    // F7 to F11 hold the amounts here and are retyped to double for the same Sum
                    // reason as in the 9(5) import.
                    DataTable dtCopied = gstEcoaTable.Clone();
                    dtCopied.Columns["F7"].DataType = typeof(double);
                    dtCopied.Columns["F8"].DataType = typeof(double);
                    dtCopied.Columns["F9"].DataType = typeof(double);
                    dtCopied.Columns["F10"].DataType = typeof(double);
                    dtCopied.Columns["F11"].DataType = typeof(double);
                    foreach (DataRow dr1 in dr)
                    {
                        dtCopied.ImportRow(dr1);
                    }

                    string strvalue;
                    if (dr != null)
                    {
                        // Reset once per group, so a row with an empty F2 reuses the year part of
                        // an earlier row in the same group, or stays empty.
                        strvalue = "";
                        foreach (DataRow DRw in dr)
                        {
                            // Matches when F3 begins with jan, feb or mar in any case; the
                            // optional suffixes let the full month names match too.
                            MatchCollection mc = Regex.Matches(DRw[2].ToString(), @"^(?i)(jan(uary)?|feb(ruary)?|mar(ch)?)", RegexOptions.IgnoreCase);

                            if (!string.IsNullOrEmpty(DRw[1].ToString()))
                            {
                                // For F2 of the form 'AAAA-BB', a January to March month gives
                                // '20' followed by 'BB', and any other month gives 'AAAA'.
                                if (mc.Count > 0) { strvalue = "20" + DRw[1].ToString().Split('-')[1]; } else { strvalue = DRw[1].ToString().Split('-')[0]; }
                            }
                            string Vessel = ""; DateTime ldtmPeriod = new DateTime(2017, 1, 1);
                            // Compares the start of F3 with each abbreviated month name from the
                            // current culture; the fixed year only serves to build the date.
                            // Example: F3 'April' with strvalue 'AAAA' gives Vessel '04AAAA'. With
                            // no match, Vessel stays empty.
                            for (int month = 1; month <= 12; month++)
                            {
                                ldtmPeriod = new DateTime(2017, month, 1);
                                if (DRw[2].ToString().ToUpper().StartsWith(ldtmPeriod.ToString("MMM").ToUpper()))
                                {
                                    Vessel = month.ToString().PadLeft(2, '0') + strvalue;
                                    break;
                                }
                            }


                            // A row is inserted when F5 is empty, or when no stored row has the
                            // same original month, original operator and operator.
                            if (string.IsNullOrEmpty(DRw[4].ToString()) || (dtgroup1.Select("OrginalMonth ='" + Vessel + "' And OrginalEtin='" + DRw[3].ToString() + "' And ETIN = '" + DRw[4].ToString() + "'").Length == 0))
                            {
                                // dtCopied holds only this group's rows, so the F5 filter selects
                                // all of them. Rows that differ only in F4 still add into one
                                // total.
                                i = i + 1;
                                totIGST = 0; dblTaxableVal = 0; totCESS = 0;
                                // The sums filter on the operator (F5) alone. Rows of one operator
                                // that belong to different original months or original operators
                                // are all added into the one inserted row's values.
                                dblTaxableVal = dtCopied.Compute("Sum(F7)", "F5='" + DRw[4].ToString() + "'") as double? ?? 0;
                                totIGST = dtCopied.Compute("Sum(F8)", "F5='" + DRw[4].ToString() + "'") as double? ?? 0;
                                totCGST = dtCopied.Compute("Sum(F9)", "F5='" + DRw[4].ToString() + "'") as double? ?? 0;
                                totSGST = dtCopied.Compute("Sum(F10)", "F5='" + DRw[4].ToString() + "'") as double? ?? 0;
                                totCESS = dtCopied.Compute("Sum(F11)", "F5='" + DRw[4].ToString() + "'") as double? ?? 0;

                                MySqlCommand cmdAddGstr1 = new MySqlCommand("Insert Into formgstr1supecoasec52detail (Gstr1Id,OrginalEtin,OrginalMonth,ETIN,SupplierVal,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) values (@Gstr1Id,@OrginalEtin,@OrginalMonth,@ETIN,@SupplierVal,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt) ", cnGST);
                                // The inserted row takes F4 as OrginalEtin and the derived Vessel
                                // as OrginalMonth.
                                cmdAddGstr1.Parameters.AddWithValue("@Gstr1Id", objGSTR1Id); cmdAddGstr1.Parameters.AddWithValue("@ETIN", DRw[4].ToString().Trim()); cmdAddGstr1.Parameters.AddWithValue("@OrginalMonth", Vessel); cmdAddGstr1.Parameters.AddWithValue("@OrginalEtin", DRw[3].ToString().Trim());
                                cmdAddGstr1.Parameters.AddWithValue("@SupplierVal", dblTaxableVal); cmdAddGstr1.Parameters.AddWithValue("@IGSTAmt", totIGST); cmdAddGstr1.Parameters.AddWithValue("@CGSTAmt", totCGST);
                                cmdAddGstr1.Parameters.AddWithValue("@SGSTAmt", totSGST); cmdAddGstr1.Parameters.AddWithValue("@InvCessAmt", totCESS);
                                cmdAddGstr1.ExecuteNonQuery();
                                // At most one row is inserted per F2, F3 and F5 group.
                                break;
                            }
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
                // Tags this section in strError for the caller.
                strError = strError + "SupEcoaSec52,";
                return false;
            }
        }

        /// <summary>
        /// Same flow as the section 52 import, but for rows whose F1 is the 9(5) liability text,
        /// written into formgstr1supecoasec9of5detail.
        /// </summary>
        public bool ImpGSTR1SupEcoaSec9Of5(DataTable ecoaMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable gstEcoaTable = new DataTable();
                DataRow[] ecoaRows = ecoaMainTable.Select("TRIM(F1) is Not NULL And TRIM(F1) Not like 'Nature of Supply%' And TRIM(F1) Not like 'Summary For Amended Supplies through ECO-14A%' And TRIM(F1) ='Liable to pay tax u/s 9(5)'");
                gstEcoaTable = ecoaRows.Length > 0 ? ecoaRows.CopyToDataTable() : ecoaMainTable.Clone();
                // F5 is trimmed for the same matching reasons as in the section 52 import.
                DataColumn[] ecoafilterColumns = gstEcoaTable.Columns.Cast<DataColumn>().Where(c => c.ColumnName == "F5").ToArray();
                foreach (DataRow drFilter in gstEcoaTable.Rows)
                {
                    foreach (DataColumn coFilter in ecoafilterColumns)
                    {
                        drFilter.SetField(coFilter, drFilter.Field<string>(coFilter).Trim());
                    }
                }
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmdGSTR1 = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmdGSTR1.Parameters.AddWithValue("@ClientId", TPClientID); cmdGSTR1.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object objGSTR1Id = cmdGSTR1.ExecuteScalar();

                if (objGSTR1Id == null)
                {
                    MySqlCommand cmdAddGstr1 = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    cmdAddGstr1.Parameters.AddWithValue("@ClientId", TPClientID); cmdAddGstr1.Parameters.AddWithValue("@GSTIN", gstin); cmdAddGstr1.Parameters.AddWithValue("@FilingPeriod", filingPeriod); cmdAddGstr1.Parameters.AddWithValue("@GrossTurnOver", 0); cmdAddGstr1.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmdAddGstr1.Parameters.AddWithValue("@CurrentGrossTurnOver", 0); cmdAddGstr1.Parameters.AddWithValue("@AppVersion", "");cmdAddGstr1.Parameters.AddWithValue("@HashCode", "");cmdAddGstr1.Parameters.AddWithValue("@AppMode", "");
                    cmdAddGstr1.Parameters.AddWithValue("@FormName", "GSTR1");
                    objGSTR1Id = cmdAddGstr1.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // Clears only non-uploaded rows of this header, as in the other imports.
                    MySqlCommand cmdDelete = new MySqlCommand("Delete from formgstr1supecoasec9of5detail  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdDelete.Parameters.AddWithValue("@Gstr1Id", objGSTR1Id);
                    var cd = cmdDelete.ExecuteNonQuery();
                }
                var cds = "Select * from formgstr1supecoasec9of5detail  where Gstr1Id=@Gstr1Id";
                MySqlCommand cmd1 = new MySqlCommand(cds, cnGST);
                cmd1.Parameters.AddWithValue("@Gstr1Id", objGSTR1Id);
                MySqlDataAdapter sda = new MySqlDataAdapter(cmd1);
                DataTable dtgroup1 = new DataTable("formgstr1supecoasec9of5detail");
                sda.Fill(dtgroup1);

                DataTable dtSupEco = gstEcoaTable.DefaultView.ToTable(true, new string[] { "F2", "F3", "F5" });
                gstEcoaTable.DefaultView.Sort = "F5 Asc";
                // strvalue is declared once for the whole import. A row with an empty F2 therefore
                // reuses the year part of the last row that had one, even from an earlier group.
                double totIGST = 0, totCGST = 0, totSGST = 0, totCESS = 0; int i = 0; string strvalue = "";
                foreach (DataRow drLst in dtSupEco.Rows)
                {
                    dblRate = ""; totIGST = 0; dblTaxableVal = 0;
                    DataRow[] dr;
                    string fltr;
                    fltr = "F2='" + drLst[0].ToString().Trim() + "' And F3='" + drLst[1].ToString().Trim() + "' And F5='" + drLst[2].ToString().Trim() + "'";

                    dr = gstEcoaTable.Select(fltr);
                    DataTable dtCopied = gstEcoaTable.Clone();
                    dtCopied.Columns["F7"].DataType = typeof(double);
                    dtCopied.Columns["F8"].DataType = typeof(double);
                    dtCopied.Columns["F9"].DataType = typeof(double);
                    dtCopied.Columns["F10"].DataType = typeof(double);
                    dtCopied.Columns["F11"].DataType = typeof(double);
                    foreach (DataRow dr1 in dr)
                    {
                        dtCopied.ImportRow(dr1);
                    }
                    foreach (DataRow DRw in dr)
                    {
                        // Same month test as in the section 52 import: a January to March month
                        // takes the year from the part after the hyphen.
                        MatchCollection mc = Regex.Matches(DRw[2].ToString(), @"^(?i)(jan(uary)?|feb(ruary)?|mar(ch)?)", RegexOptions.IgnoreCase);

                        if (!string.IsNullOrEmpty(DRw[1].ToString()))
                        {
                            if (mc.Count > 0) { strvalue = "20" + DRw[1].ToString().Split('-')[1]; } else { strvalue = DRw[1].ToString().Split('-')[0]; }
                        }
                        string Vessel = ""; DateTime ldtmPeriod = new DateTime(2017, 1, 1);
                        for (int month = 1; month <= 12; month++)
                        {
                            ldtmPeriod = new DateTime(2017, month, 1);
                            // Month names come from the current culture's abbreviations, so F3
                            // must start with one of them for Vessel to be set.
                            if (DRw[2].ToString().ToUpper().StartsWith(ldtmPeriod.ToString("MMM").ToUpper()))
                            {
                                Vessel = month.ToString().PadLeft(2, '0') + strvalue;
                                break;
                            }
                        }

                        // Uses the same duplicate key as the section 52 import, checked against
                        // the rows left after the delete.
                        if (string.IsNullOrEmpty(DRw[4].ToString()) || (dtgroup1.Select("OrginalMonth ='" + Vessel + "' And OrginalEtin='" + DRw[3].ToString() + "' And ETIN = '" + DRw[4].ToString() + "'").Length == 0))
                        {
                            i = i + 1;
                            totIGST = 0; dblTaxableVal = 0; totCESS = 0;
                            // The sums cover every row of this group, since dtCopied holds no
                            // others.
                            dblTaxableVal = dtCopied.Compute("Sum(F7)", "F5='" + DRw[4].ToString() + "'") as double? ?? 0;
                            totIGST = dtCopied.Compute("Sum(F8)", "F5='" + DRw[4].ToString() + "'") as double? ?? 0;
                            totCGST = dtCopied.Compute("Sum(F9)", "F5='" + DRw[4].ToString() + "'") as double? ?? 0;
                            totSGST = dtCopied.Compute("Sum(F10)", "F5='" + DRw[4].ToString() + "'") as double? ?? 0;
                            totCESS = dtCopied.Compute("Sum(F11)", "F5='" + DRw[4].ToString() + "'") as double? ?? 0;

                            MySqlCommand cmdAddGstr1 = new MySqlCommand("Insert Into formgstr1supecoasec9of5detail (Gstr1Id,OrginalEtin,OrginalMonth,ETIN,SupplierVal,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) values (@Gstr1Id,@OrginalEtin,@OrginalMonth,@ETIN,@SupplierVal,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt) ", cnGST);
                            cmdAddGstr1.Parameters.AddWithValue("@Gstr1Id", objGSTR1Id); cmdAddGstr1.Parameters.AddWithValue("@OrginalEtin", DRw[3].ToString().Trim()); cmdAddGstr1.Parameters.AddWithValue("@OrginalMonth", Vessel); cmdAddGstr1.Parameters.AddWithValue("@ETIN", DRw[4].ToString().Trim());
                            cmdAddGstr1.Parameters.AddWithValue("@SupplierVal", dblTaxableVal); cmdAddGstr1.Parameters.AddWithValue("@IGSTAmt", totIGST); cmdAddGstr1.Parameters.AddWithValue("@CGSTAmt", totCGST);
                            cmdAddGstr1.Parameters.AddWithValue("@SGSTAmt", totSGST); cmdAddGstr1.Parameters.AddWithValue("@InvCessAmt", totCESS);
                            
                            cmdAddGstr1.ExecuteNonQuery();
                            // One insert per group at most.
                            break;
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
                // Tags this section in strError for the caller.
                strError = strError + "SupEcoaSec9Of5,";
                return false;
            }
        }

        /// <summary>
        /// Reads the "ecob2b" sheet and passes it to ImpGSTR1EcomB2B when its layout check passes.
        /// </summary>
        public bool ImpGSTR1ecob2b()
        {
            IWorksheet worksheet = wb.Worksheets["ecob2b"];
            // The None option keeps the first used row as data instead of a header. The columns
            // are then renamed F1 onward by position.
            DataTable dt = worksheet.ExportDataTable(worksheet.UsedRange, ExcelExportDataTableOptions.None);
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                dt.Columns[i].ColumnName = string.Format("F{0}", i + 1);
            }
            // The table is passed on only when some F10 cell is exactly 'Rate'. Otherwise nothing
            // is imported, and the method still returns true.
            if (dt.Select("F10 = 'Rate'").Length != 0)
            {
                ImpGSTR1EcomB2B(dt);
            }
            return true;
        }

        #endregion
    }
}
