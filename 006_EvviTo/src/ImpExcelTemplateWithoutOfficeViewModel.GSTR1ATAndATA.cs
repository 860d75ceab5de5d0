/*
 * Imports GSTR-1 advances-received (AT) and amended advances (ATA) rows from worksheet data into
 * MySQL tax-liability tables, and sends the ATA and AT-adjustment sheets to the import that
 * matches their column layout. Each import first finds or creates the FormGstr1 header row for the
 * client and filing period. It then opens a transaction, clears earlier non-uploaded rows when
 * AppendON is false, and takes a snapshot of the stored rows. It inserts each sheet row whose key
 * is not in that snapshot, splitting tax into CGST/SGST or IGST by comparing the GSTIN state code
 * with the place of supply. The imports share the connection cnGST and the class fields
 * TPClientID, gstin, filingPeriod, AppendON, dblRate, dblTaxableVal and strError with the rest of
 * the class. The WithDP variants read an extra applicable-percentage column that scales the tax
 * and is stored as DifferentialPercent.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Windows;
using System.ServiceModel.Configuration;
using Syncfusion.XlsIO;
using Syncfusion.Data.Extensions;
using System.Text.RegularExpressions;
using System.Data.SqlTypes;
using Newtonsoft.Json;
using System.Security;
using System.Runtime.Remoting;
using MySql.Data.MySqlClient;
using EvviTo.Controls;
using Caliburn.Micro;

namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, INotifyPropertyChanged
    {
        #region Gstr1-AdvanceReceived

        /// <summary>
        /// Imports the advances-received sheet laid out without an applicable-% column. Columns are
        /// F1 place of supply, F2 rate, F3 advance amount, F4 cess. It returns false, logs the
        /// error and appends "AT," to strError on any failure, and the delete and the rows inserted
        /// before the failure are rolled back.
        /// </summary>
        public bool ImpGSTR1atold(DataTable atMainTable)
        {
            // tx stays null until the header row is settled, so a failure before BeginTransaction
            // has nothing to roll back. The FormGstr1 header insert runs outside the transaction
            // and is kept even when the later steps fail.
            MySqlTransaction tx = null;
            try
            {
                DataTable dtExcel = new DataTable();
                // Only rows with a place of supply are kept. CopyToDataTable throws
                // InvalidOperationException when no row passes the filter, so an empty sheet ends
                // in the catch block and returns false.
                dtExcel = atMainTable.Select("F1 IS NOT NULL").CopyToDataTable();

                // The connection is shared with the rest of the class and is opened here only if
                // it is closed; it is not closed on exit.
                if (cnGST.State == ConnectionState.Closed) cnGST.Open();

                MySqlCommand cmd = new MySqlCommand();

                // The lowest Gstr1Id among saved, non-GSTR1A headers for this client and period
                // becomes the parent key for every inserted row; ExecuteScalar returns null when
                // there is none.
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=" + TPClientID + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                var rowID = cmd.ExecuteScalar();
                if (rowID == null) // no filing data, so insert
                {
                    // The new header is created with zero turnovers and empty version, hash and
                    // mode. The LAST_INSERT_ID select in the same command returns its generated
                    // id, which becomes rowID.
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
                    rowID = cmd.ExecuteScalar();
                }


                // The transaction begins only here, so it covers the delete and the row inserts
                // but not the header lookup or creation.
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // Rows flagged 'U' in ctlUploadFlag survive a replace import; every other row
                    // for this header, including rows with a NULL flag, is removed. With AppendON
                    // true nothing is removed and the new rows are added beside the old ones.
                    cmd = new MySqlCommand("Delete from formgstr1taxliability  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", rowID);
                    cmd.ExecuteNonQuery();
                }

                // The stored rows are read once, after the delete, into a snapshot that the loop
                // checks for duplicates. Rows inserted during the loop are not added to it, so two
                // sheet rows with the same POS and rate are both inserted. A match with a stored
                // row, such as a kept 'U' row, makes the loop skip the sheet row.
                string strQuerygstr1taxliability = "Select * from formgstr1taxliability  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(strQuerygstr1taxliability, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", rowID);
                MySqlDataAdapter adp1 = new MySqlDataAdapter(cmd);
                DataTable dtgstr1taxliability = new DataTable("formgstr1taxliability");
                adp1.Fill(dtgstr1taxliability);

                foreach (DataRow dr in dtExcel.Rows)
                {
                    // Index 0 of the filtered table, the first sheet line, is skipped; label rows
                    // further down are dropped by the text check that follows.
                    if (dtExcel.Rows.IndexOf(dr) >= 1)
                    {

                        // The summary title and the 'Place Of Supply' header are matched by exact
                        // text, so any other spelling would reach the numeric parsing and fail
                        // there.
                        if (dr[0].ToString() != "Summary For Advance Received (11B)" && dr[0].ToString() != "Place Of Supply")
                        {
                            // POS is the first two characters after left-padding to two, so "9"
                            // becomes "09" and "09-Goa" also becomes "09". The rate goes into the
                            // filter unquoted, so a non-numeric rate makes Select throw.
                            DataRow[] dr2 = dtgstr1taxliability.Select("POS = '" + dr[0].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND Rate= " + (dr[1].ToString() != "" ? dr[1].ToString() : "0") + "");
                            // An existing row with this POS and rate is left untouched; the sheet
                            // row is dropped, not merged into it.
                            if (dr2.Length == 0)
                            {
                                cmd = new MySqlCommand("Insert Into formgstr1taxliability (Gstr1Id,POS,Rate,SupplyType,AdvanceReceivedAmt,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) values (@Gstr1Id,@POS,@Rate,@SupplyType,@AdvanceReceivedAmt,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt)", cnGST);
                                cmd.Parameters.AddWithValue("@Gstr1Id", rowID);
                                // dblRate and dblTaxableVal are class fields overwritten for each
                                // row; a blank rate or amount becomes 0.
                                dblRate = (dr[1].ToString() != "" ? dr[1].ToString() : "0");
                                dblTaxableVal = Convert.ToDouble(string.IsNullOrEmpty(dr[2].ToString()) ? 0 : dr[2]);
                                // Unlike the duplicate filter, the stored POS is trimmed first, so
                                // a cell " 9" is stored as "09" but looked up as " 9".
                                cmd.Parameters.AddWithValue("@POS", dr[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                // The state code is the first two characters of gstin, and the
                                // supply counts as intra-state when it equals the POS. Example:
                                // rate 18 and amount 1000 give CGST 90 and SGST 90 in this branch,
                                // or IGST 180 in the else branch.
                                if (gstin.ToString().Substring(0, 2).Trim() == dr[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2))
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                    cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                                }
                                cmd.Parameters.AddWithValue("@Rate", dblRate);
                                cmd.Parameters.AddWithValue("@AdvanceReceivedAmt", dblTaxableVal);
                                cmd.Parameters.AddWithValue("@InvCessAmt", Convert.ToDouble(string.IsNullOrEmpty(dr[3].ToString()) ? 0 : dr[3]));
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }

                // Commit is reached only after every row has been processed; any exception skips
                // it.
                tx.Commit();
                return true;

            }
            catch (Exception ex)
            {
                // Errors from Rollback are swallowed so that the original exception is still
                // logged and reported.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, this.prgBar);
                strError += "AT,";
                return false;
            }
        }

        /// <summary>
        /// Imports the advances-received sheet that has an applicable-% column: F1 place of supply,
        /// F2 applicable %, F3 rate, F4 advance amount, F5 cess. It follows ImpGSTR1atold step for
        /// step, including the header lookup, optional delete, snapshot duplicate check and "AT,"
        /// error marker. It also scales the tax by the percentage and stores that percentage as
        /// DifferentialPercent.
        /// </summary>
        public bool ImpGSTR1atWithDP(DataTable atMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable dtExcel = new DataTable();
                dtExcel = atMainTable.Select("F1 IS NOT NULL").CopyToDataTable();

                if (cnGST.State == ConnectionState.Closed) cnGST.Open();

                MySqlCommand cmd = new MySqlCommand();

                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=" + TPClientID + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                var rowID = cmd.ExecuteScalar();
                if (rowID == null) // no filing data, so insert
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
                    rowID = cmd.ExecuteScalar();
                }


                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {


                    cmd = new MySqlCommand("Delete from formgstr1taxliability  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", rowID);
                    cmd.ExecuteNonQuery();
                }

                string strQuerygstr1taxliability = "Select * from formgstr1taxliability  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(strQuerygstr1taxliability, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", rowID);
                MySqlDataAdapter adp1 = new MySqlDataAdapter(cmd);
                DataTable dtgstr1taxliability = new DataTable("formgstr1taxliability");
                adp1.Fill(dtgstr1taxliability);

                foreach (DataRow dr in dtExcel.Rows)
                {
                    if (dtExcel.Rows.IndexOf(dr) >= 1)
                    {

                        if (dr[0].ToString() != "Summary For Advance Received (11B)" && dr[0].ToString() != "Place Of Supply")
                        {
                            // The duplicate key reads the rate from F3 here, because F2 holds the
                            // percentage.
                            DataRow[] dr2 = dtgstr1taxliability.Select("POS = '" + dr[0].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND Rate= " + (dr[2].ToString() != "" ? dr[2].ToString() : "0") + "");
                            if (dr2.Length == 0)
                            {
                                cmd = new MySqlCommand("Insert Into formgstr1taxliability (Gstr1Id,POS,Rate,SupplyType,AdvanceReceivedAmt,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,DifferentialPercent) values (@Gstr1Id,@POS,@Rate,@SupplyType,@AdvanceReceivedAmt,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@DifferentialPercent)", cnGST);
                                cmd.Parameters.AddWithValue("@Gstr1Id", rowID);
                                dblRate = (dr[2].ToString() != "" ? dr[2].ToString() : "0");
                                dblTaxableVal = Convert.ToDouble(string.IsNullOrEmpty(dr[3].ToString()) ? 0 : dr[3]);
                                // A blank cell, a single space or "0" means no applicable
                                // percentage and gives a multiplier of 1. Any other value is used
                                // as it stands: 0.65 with rate 18 and amount 1000 gives
                                // inter-state IGST 18*1000/100*0.65 = 117, or intra-state CGST and
                                // SGST of 58.5 each. A non-numeric value throws and rolls the
                                // sheet back.
                                double dblApplicablePct = (dr[1].ToString() == "" || dr[1].ToString() == " " || dr[1].ToString() == "0") ? 1 : Convert.ToDouble(dr[1]);
                                cmd.Parameters.AddWithValue("@POS", dr[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                if (gstin.ToString().Substring(0, 2).Trim() == dr[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2))
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                    cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                                }
                                cmd.Parameters.AddWithValue("@Rate", dblRate);
                                cmd.Parameters.AddWithValue("@AdvanceReceivedAmt", dblTaxableVal);
                                cmd.Parameters.AddWithValue("@InvCessAmt", Convert.ToDouble(string.IsNullOrEmpty(dr[4].ToString()) ? 0 : dr[4]));
                                // The same blank, space or "0" test decides what is stored: those
                                // cases pass null, and any other value stores the cell value that
                                // was used as the multiplier.
                                if (dr[1].ToString() == "" || dr[1].ToString() == " " || dr[1].ToString() == "0")
                                {
                                    cmd.Parameters.AddWithValue("@DifferentialPercent", null);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(dr[1].ToString()) ? 0 : dr[1]));
                                }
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
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, this.prgBar);
                strError += "AT,";
                return false;
            }
        }
        #endregion
        #region Gstr1-AdvanceReceived Amend

        /// <summary>
        /// Reads the "ata" worksheet through XlsIO and renames its columns F1, F2, ... so that the
        /// Select filters in the imports can address them by those names. The layout is chosen by
        /// whether any F4 cell holds the header 'Applicable % of Tax Rate'. Failure of either
        /// import is reported through strError and the log, not through this return value.
        /// </summary>
        public bool ImpGSTR1ata()
        {
            IWorksheet ws = wb.Worksheets["ata"];
            // Without the ColumnNames option the first used row stays a data row, which is why the
            // imports skip index 0 and filter out label rows.
            DataTable dt = ws.ExportDataTable(ws.UsedRange, ExcelExportDataTableOptions.None);
            for (int i = 0; i < dt.Columns.Count; i++)
                dt.Columns[i].ColumnName = string.Format("F{0}", i + 1);

            if (dt.Select("F4 = 'Applicable % of Tax Rate'").Length != 0)
            {
                ImpGSTR1ataWithDP(dt);
            }
            else
            {
                ImpGSTR1ataold(dt);
            }

            return true;
        }

        /// <summary>
        /// Imports amended advances without an applicable-% column into
        /// formgstr1taxliabilityamedment. Columns are F1 financial year, F2 original month, F3
        /// original place of supply, F4 rate, F5 advance amount, F6 cess. Each row's year and month
        /// become an OriginalMonth key of the form MMYYYY, which is added to POS and rate in the
        /// duplicate check. Failures append "ATA," to strError and roll back.
        /// </summary>
        public bool ImpGSTR1ataold(DataTable ataMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable dtExcel = new DataTable();
                // Rows are kept by F3, the place of supply, because F1 holds the year and may be
                // blank on later rows. As with AT, a sheet with no surviving row makes
                // CopyToDataTable throw.
                dtExcel = ataMainTable.Select("F3 IS NOT NULL").CopyToDataTable();

                if (cnGST.State == ConnectionState.Closed) cnGST.Open();

                MySqlCommand cmd = new MySqlCommand();
                // These are declared outside the loop, so a row with an empty year reuses the
                // financial year of the previous row that had one.
                string strOrgMonth = "";
                string strFinYear = "";

                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=" + TPClientID + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                var rowID = cmd.ExecuteScalar();
                if (rowID == null) // no filing data, so insert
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
                    rowID = cmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {


                    // Clears the amendment table for this header, keeping rows flagged 'U', under
                    // the same AppendON rule as the AT import.
                    cmd = new MySqlCommand("Delete from formgstr1taxliabilityamedment  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", rowID);
                    cmd.ExecuteNonQuery();
                }

                string strQuerygstr1taxliabilityamedment = "Select * from formgstr1taxliabilityamedment  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(strQuerygstr1taxliabilityamedment, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", rowID);
                MySqlDataAdapter adp1 = new MySqlDataAdapter(cmd);
                DataTable dtgstr1taxliabilityamedment = new DataTable("formgstr1taxliabilityamedment");
                adp1.Fill(dtgstr1taxliabilityamedment);


                foreach (DataRow dr in dtExcel.Rows)
                {
                    // As in the AT import, index 0 is skipped, and the summary and 'Original Place
                    // Of Supply' label rows are filtered out by text.
                    if (dtExcel.Rows.IndexOf(dr) >= 1)
                    {

                        if (!dr[0].ToString().StartsWith("Summary For Amended Tax Liability(Advance Received)") && dr[2].ToString() != "Original Place Of Supply")
                        {
                                // A match means F2 starts with January, February or March in any
                                // case; those months fall in the second calendar year of the
                                // financial year.
                                MatchCollection results = Regex.Matches(dr[1].ToString(), "^(?i)(jan(uary)?|feb(ruary)?|mar(ch)?)", RegexOptions.IgnoreCase);
                                if (!string.IsNullOrEmpty(dr[0].ToString()))
                                {
                                    strFinYear = dr[0].ToString();
                                }
                                if (!string.IsNullOrEmpty(strFinYear))
                                {
                                    if (results.Count > 0)
                                    {
                                        // Example: year "2017-18" with month "February" gives
                                        // "2018", while month "April" takes the first part and
                                        // gives "2017". A year without '-' makes Split(...)[1]
                                        // throw for January to March, and the import rolls back.
                                        strOrgMonth = "20" + strFinYear.Split('-')[1];
                                    }
                                    else
                                    {
                                        strOrgMonth = strFinYear.Split('-')[0];
                                    }
                                }

                                // If no year has been seen yet, strOrgMonth stays empty and the
                                // key is only the two-digit month, such as "01".
                                string strOrgMonthChild="";
                                DateTime dtCurrentChild = new DateTime(2017, 1, 1);
                                // The month is found by comparing the upper-cased start of F2 with
                                // each abbreviated month name of the current culture; only the
                                // month of the 2017 dates matters. Example: "January" matches i =
                                // 1, giving "01" + "2018" = "012018". When nothing matches,
                                // OriginalMonth is stored and looked up as an empty string.
                                for (int i = 1; i <= 12; i++)
                                {
                                    dtCurrentChild = new DateTime(2017, i, 1);
                                    if (dr[1].ToString().ToUpper().StartsWith(dtCurrentChild.ToString("MMM").ToUpper()))
                                    {
                                        strOrgMonthChild = (i).ToString().PadLeft(2, '0') + strOrgMonth;
                                        break;
                                    }
                                }

                            // The key adds OriginalMonth, so the same POS and rate can be stored
                            // once for each original month.
                            DataRow[] dr2 = dtgstr1taxliabilityamedment.Select("POS = '" + dr[2].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND Rate= " + (dr[3].ToString() != "" ? dr[3].ToString() : "0") + " AND OriginalMonth = '" + strOrgMonthChild + "'");
                            if (dr2.Length == 0)
                            {
                                cmd = new MySqlCommand("Insert Into formgstr1taxliabilityamedment (Gstr1Id,OriginalMonth,POS,Rate,SupplyType,AdvanceReceivedAmt,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) values (@Gstr1Id,@OriginalMonth,@POS,@Rate,@SupplyType,@AdvanceReceivedAmt,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt)", cnGST);
                                cmd.Parameters.AddWithValue("@Gstr1Id", rowID);
                                cmd.Parameters.AddWithValue("@OriginalMonth", strOrgMonthChild);

                                dblRate = (dr[3].ToString() != "" ? dr[3].ToString() : "0");
                                dblTaxableVal = Convert.ToDouble(string.IsNullOrEmpty(dr[4].ToString()) ? 0 : dr[4]);
                                cmd.Parameters.AddWithValue("@POS", dr[2].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                // The tax split matches ImpGSTR1atold with the columns shifted two
                                // to the right: rate F4, amount F5, cess F6.
                                if (gstin.ToString().Substring(0, 2).Trim() == dr[2].ToString().Trim().PadLeft(2, '0').Substring(0, 2))
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2);
                                    cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                                }
                                cmd.Parameters.AddWithValue("@Rate", dblRate);
                                cmd.Parameters.AddWithValue("@AdvanceReceivedAmt", dblTaxableVal);
                                cmd.Parameters.AddWithValue("@InvCessAmt", Convert.ToDouble(string.IsNullOrEmpty(dr[5].ToString()) ? 0 : dr[5]));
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
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, this.prgBar);
                // "ATA," separates amendment failures from "AT," failures in strError.
                strError += "ATA,";
                return false;
            }
        }

        /// <summary>
        /// Imports amended advances with an applicable-% column: F1 financial year, F2 month, F3
        /// place of supply, F4 applicable %, F5 rate, F6 advance amount, F7 cess. It combines the
        /// OriginalMonth derivation of ImpGSTR1ataold with the percentage scaling and
        /// DifferentialPercent storage of ImpGSTR1atWithDP.
        /// </summary>
        public bool ImpGSTR1ataWithDP(DataTable ataMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable dtExcel = new DataTable();
                dtExcel = ataMainTable.Select("F3 IS NOT NULL").CopyToDataTable();

                if (cnGST.State == ConnectionState.Closed) cnGST.Open();

                MySqlCommand cmd = new MySqlCommand();
                // strOrgMonth and strFinYear persist across rows, so a blank year cell reuses the
                // last year seen.
                string strOrgMonth = "";
                string strFinYear = "";

                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=" + TPClientID + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                var rowID = cmd.ExecuteScalar();
                if (rowID == null) // no filing data, so insert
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
                    rowID = cmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    cmd = new MySqlCommand("Delete from formgstr1taxliabilityamedment  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", rowID);
                    cmd.ExecuteNonQuery();
                }

                string strQuerygstr1taxliabilityamedment = "Select * from formgstr1taxliabilityamedment  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(strQuerygstr1taxliabilityamedment, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", rowID);
                MySqlDataAdapter adp1 = new MySqlDataAdapter(cmd);
                DataTable dtgstr1taxliabilityamedment = new DataTable("formgstr1taxliabilityamedment");
                adp1.Fill(dtgstr1taxliabilityamedment);

                foreach (DataRow dr in dtExcel.Rows)
                {
                    if (dtExcel.Rows.IndexOf(dr) >= 1)
                    {
                        if (!dr[0].ToString().StartsWith("Summary For Amended Tax Liability(Advance Received)") && dr[2].ToString() != "Original Place Of Supply")
                        {

                                MatchCollection results = Regex.Matches(dr[1].ToString(), "^(?i)(jan(uary)?|feb(ruary)?|mar(ch)?)", RegexOptions.IgnoreCase);
                                if (!string.IsNullOrEmpty(dr[0].ToString()))
                                {
                                    strFinYear = dr[0].ToString();
                                }
                                if (!string.IsNullOrEmpty(strFinYear))
                                {
                                    if (results.Count > 0)
                                    {
                                        strOrgMonth = "20" + strFinYear.Split('-')[1];
                                    }
                                    else
                                    {
                                        strOrgMonth = strFinYear.Split('-')[0];
                                    }
                                }

                                string strOrgMonthChild = "";
                                DateTime dtCurrentChild = new DateTime(2017, 1, 1);
                                for (int i = 1; i <= 12; i++)
                                {
                                    dtCurrentChild = new DateTime(2017, i, 1);
                                    if (dr[1].ToString().ToUpper().StartsWith(dtCurrentChild.ToString("MMM").ToUpper()))
                                    {
                                        strOrgMonthChild = (i).ToString().PadLeft(2, '0') + strOrgMonth;
                                        break;
                                    }
                                }

                            // The rate is read from F5 here because F4 holds the percentage; the
                            // key is POS, rate and OriginalMonth.
                            DataRow[] dr2 = dtgstr1taxliabilityamedment.Select("POS = '" + dr[2].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND Rate= " + (dr[4].ToString() != "" ? dr[4].ToString() : "0") + " AND OriginalMonth = '" + strOrgMonthChild + "'");
                            if (dr2.Length == 0)
                            {
                                cmd = new MySqlCommand("Insert Into formgstr1taxliabilityamedment (Gstr1Id,OriginalMonth,POS,Rate,SupplyType,AdvanceReceivedAmt,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,DifferentialPercent) values (@Gstr1Id,@OriginalMonth,@POS,@Rate,@SupplyType,@AdvanceReceivedAmt,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@DifferentialPercent)", cnGST);
                                cmd.Parameters.AddWithValue("@Gstr1Id", rowID);
                                cmd.Parameters.AddWithValue("@OriginalMonth", strOrgMonthChild);

                                dblRate = (dr[4].ToString() != "" ? dr[4].ToString() : "0");
                                dblTaxableVal = Convert.ToDouble(string.IsNullOrEmpty(dr[5].ToString()) ? 0 : dr[5]);
                                // Same rule as ImpGSTR1atWithDP: blank, " " or "0" gives a
                                // multiplier of 1 and a null DifferentialPercent, and any other
                                // value scales the tax directly.
                                double dblApplicablePct = (dr[3].ToString() == "" || dr[3].ToString() == " " || dr[3].ToString() == "0") ? 1 : Convert.ToDouble(dr[3]);
                                cmd.Parameters.AddWithValue("@POS", dr[2].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                if (gstin.ToString().Substring(0, 2).Trim() == dr[2].ToString().Trim().PadLeft(2, '0').Substring(0, 2))
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                    cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                                }
                                cmd.Parameters.AddWithValue("@Rate", dblRate);
                                cmd.Parameters.AddWithValue("@AdvanceReceivedAmt", dblTaxableVal);
                                cmd.Parameters.AddWithValue("@InvCessAmt", Convert.ToDouble(string.IsNullOrEmpty(dr[6].ToString()) ? 0 : dr[6]));
                                if (dr[3].ToString() == "" || dr[3].ToString() == " " || dr[3].ToString() == "0")
                                {
                                    cmd.Parameters.AddWithValue("@DifferentialPercent", null);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(dr[3].ToString()) ? 0 : dr[3]));
                                }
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
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, this.prgBar);
                // This is the same marker as the amendment import without the percentage column,
                // so strError does not tell the two layouts apart.
                strError += "ATA,";
                return false;
            }
        }

        #endregion
        #region Gstr1-AdvanceReceived Adjust

        /// <summary>
        /// Reads the "atadj" worksheet, names its columns F1, F2, ... and picks the adjustment
        /// import by whether any F2 cell holds 'Applicable % of Tax Rate'. Here the percentage
        /// header sits in the second column, not in F4 as on the amendment sheet. The called
        /// import's result is not passed on, and this method returns true once the dispatch
        /// finishes.
        /// </summary>
        public bool ImpGSTR1atadj()
        {
            IWorksheet ws = wb.Worksheets["atadj"];
            DataTable dt = ws.ExportDataTable(ws.UsedRange, ExcelExportDataTableOptions.None);
            for (int i = 0; i < dt.Columns.Count; i++)
                dt.Columns[i].ColumnName = string.Format("F{0}", i + 1);

            if (dt.Select("F2 = 'Applicable % of Tax Rate'").Length != 0)
            {
                ImpGSTR1atadjWithDP(dt);
            }
            else
            {
                ImpGSTR1atadjold(dt);
            }

            return true;
        }

        #endregion


    }

}
