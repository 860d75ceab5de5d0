using Microsoft.Win32;
using MySql.Data.MySqlClient;
using NLog;
using Syncfusion.XlsIO;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Forms;
using EvviTo.API;
using EvviTo.Controls;
using EvviTo.Controls.GSTR;
using EvviTo.Core;
using System.Windows.Controls;
using Caliburn.Micro;

namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// Imports the advance-received sheet in the layout without a differential-percent column:
        /// column 0 is place of supply, 1 rate, 2 advance amount, 3 cess. It returns false and adds
        /// "AT," to strError on any failure. The delete and the rows inserted before the failure
        /// are rolled back.
        /// </summary>
        public bool ImpGSTR1Aatold(DataTable atMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable atadjTable = new DataTable();
                atadjTable = atMainTable.Select("F1 IS NOT NULL").CopyToDataTable();
                // The shared connection is opened only if it is closed, and it is left open
                // afterwards for later imports.
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmdDB = new MySqlCommand();
                cmdDB = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmdDB.Parameters.AddWithValue("@ClientId", TPClientID);
                cmdDB.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                // When several headers exist, the lowest Gstr1Id is used. The result is null when
                // no saved GSTR1A header exists for this client and period.
                object Gstr1ID = cmdDB.ExecuteScalar();
                if (Gstr1ID == null)
                {
                    // A header row is created with zero turnover and empty version fields. The
                    // trailing SELECT LAST_INSERT_ID() makes ExecuteScalar return the new id on
                    // the same connection.
                    cmdDB = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    cmdDB.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmdDB.Parameters.AddWithValue("@GSTIN", gstin);
                    cmdDB.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmdDB.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmdDB.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmdDB.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmdDB.Parameters.AddWithValue("@AppVersion", "");
                    cmdDB.Parameters.AddWithValue("@HashCode", "");
                    cmdDB.Parameters.AddWithValue("@AppMode", "");
                    cmdDB.Parameters.AddWithValue("@FormName", "GSTR1A");
                    Gstr1ID = cmdDB.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // Without append mode, existing rows are cleared except those flagged 'U'. The
                    // explicit IS NULL test is needed because NULL <> 'U' is not true in SQL, so
                    // rows with no flag would otherwise survive the delete.
                    cmdDB = new MySqlCommand("Delete from formgstr1taxliability  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdDB.Parameters.AddWithValue("@Gstr1Id", Gstr1ID);
                    cmdDB.ExecuteNonQuery();
                }

                // ta is read after the delete. Without append mode it therefore holds only the 'U'
                // rows, and only those can block a sheet row in the duplicate check below.
                string SelectQryats = "Select * from formgstr1taxliability  where Gstr1Id=@Gstr1Id";
                cmdDB = new MySqlCommand(SelectQryats, cnGST);
                cmdDB.Parameters.AddWithValue("@Gstr1Id", Gstr1ID);
                MySqlDataAdapter daats = new MySqlDataAdapter(cmdDB);
                DataTable ta = new DataTable("formgstr1taxliability");
                daats.Fill(ta);

                DataRow dr;

                for (int row = 0; row < atadjTable.Rows.Count; row++)
                {
                    dr = atadjTable.Rows[row];
                    // The row at index 0 of the filtered table is skipped as the sheet header.
                    // Title and header text that repeats further down the sheet is also skipped,
                    // so only data rows reach the insert.
                    if (atadjTable.Rows.IndexOf(dr) >= 1 && dr[0].ToString() != "Summary For Advance Received (11B)" && dr[0].ToString() != "Place Of Supply")
                    {
                        // A row is inserted only when no existing row has the same POS and Rate.
                        // ta is loaded once before the loop and never refreshed. Duplicates within
                        // the sheet itself are therefore all inserted, and only rows already in
                        // the database block an insert.
                        if (ta.Select("POS = '" + dr[0].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND Rate= " + (dr[1].ToString() != "" ? dr[1].ToString() : "0") + "").Length == 0)
                        {
                            cmdDB = new MySqlCommand("Insert Into formgstr1taxliability (Gstr1Id,POS,Rate,SupplyType,AdvanceReceivedAmt,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) values (@Gstr1Id,@POS,@Rate,@SupplyType,@AdvanceReceivedAmt,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt)", cnGST);

                            cmdDB.Parameters.AddWithValue("@Gstr1Id", Gstr1ID);
                            if (dr[1].ToString() != "")
                            {
                                dblRate = (dr[1].ToString());
                            }
                            else
                            {
                                dblRate = "0";
                            }

                            // A blank cell becomes 0. Non-numeric text throws, which sends control
                            // to the catch and fails the whole sheet.
                            dblTaxableVal = Convert.ToDouble(string.IsNullOrEmpty(dr[2].ToString()) ? 0 : dr[2]);
                            cmdDB.Parameters.AddWithValue("@POS", dr[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                            // Intra-state means the first two characters of the GSTIN equal the
                            // place-of-supply code. The code is the first two characters after
                            // trimming and padding: "27-Maharashtra" gives "27", and "7" gives
                            // "07".
                            if (gstin.ToString().Substring(0, 2).Trim() == dr[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2))
                            {
                                cmdDB.Parameters.AddWithValue("@IGSTAmt", 0);
                                // An intra-state row splits the tax evenly. At rate 18 and amount
                                // 1000, CGST is 90 and SGST is 90.
                                cmdDB.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                cmdDB.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                cmdDB.Parameters.AddWithValue("@SupplyType", "INTRA");
                            }
                            else
                            {
                                // An inter-state row puts the whole tax in IGST. At rate 18 and
                                // amount 1000, IGST is 180, with CGST and SGST both 0.
                                cmdDB.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal / 100));
                                cmdDB.Parameters.AddWithValue("@CGSTAmt", 0);
                                cmdDB.Parameters.AddWithValue("@SGSTAmt", 0);
                                cmdDB.Parameters.AddWithValue("@SupplyType", "INTER");

                            }


                            cmdDB.Parameters.AddWithValue("@Rate", dblRate);
                            cmdDB.Parameters.AddWithValue("@AdvanceReceivedAmt", dblTaxableVal);
                            cmdDB.Parameters.AddWithValue("@InvCessAmt", Convert.ToDouble(string.IsNullOrEmpty(dr[3].ToString()) ? 0 : dr[3]));

                            cmdDB.ExecuteNonQuery();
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
                strError = strError + "AT,";
                return false;
            }
        }

        /// <summary>
        /// This is the same import for the layout with a differential-percent column. The columns
        /// are 0 POS, 1 differential percent, 2 rate, 3 amount and 4 cess.
        /// </summary>
        public bool ImpGSTR1AatWithDP(DataTable atMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable atadjTable = new DataTable();
                atadjTable = atMainTable.Select("F1 IS NOT NULL").CopyToDataTable();
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmdDB = new MySqlCommand();
                cmdDB = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmdDB.Parameters.AddWithValue("@ClientId", TPClientID);
                cmdDB.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object Gstr1ID = cmdDB.ExecuteScalar();
                if (Gstr1ID == null)
                {
                    cmdDB = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    cmdDB.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmdDB.Parameters.AddWithValue("@GSTIN", gstin);
                    cmdDB.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmdDB.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmdDB.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmdDB.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmdDB.Parameters.AddWithValue("@AppVersion", "");
                    cmdDB.Parameters.AddWithValue("@HashCode", "");
                    cmdDB.Parameters.AddWithValue("@AppMode", "");
                    cmdDB.Parameters.AddWithValue("@FormName", "GSTR1A");
                    Gstr1ID = cmdDB.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    cmdDB = new MySqlCommand("Delete from formgstr1taxliability  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdDB.Parameters.AddWithValue("@Gstr1Id", Gstr1ID);
                    cmdDB.ExecuteNonQuery();
                }

                string SelectQryats = "Select * from formgstr1taxliability  where Gstr1Id=@Gstr1Id";
                cmdDB = new MySqlCommand(SelectQryats, cnGST);
                cmdDB.Parameters.AddWithValue("@Gstr1Id", Gstr1ID);
                MySqlDataAdapter daats = new MySqlDataAdapter(cmdDB);
                DataTable ta = new DataTable("formgstr1taxliability");
                daats.Fill(ta);

                DataRow dr;

                for (int row = 0; row < atadjTable.Rows.Count; row++)
                {
                    dr = atadjTable.Rows[row];
                    if (atadjTable.Rows.IndexOf(dr) >= 1 && dr[0].ToString() != "Summary For Advance Received (11B)" && dr[0].ToString() != "Place Of Supply")
                    {
                        // Rate comes from column 2 here, not column 1, because the
                        // differential-percent column shifts the layout.
                        if (ta.Select("POS = '" + dr[0].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND Rate= " + (dr[2].ToString() != "" ? dr[2].ToString() : "0") + "").Length == 0)
                        {
                            cmdDB = new MySqlCommand("Insert Into formgstr1taxliability (Gstr1Id,POS,Rate,SupplyType,AdvanceReceivedAmt,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,DifferentialPercent) values (@Gstr1Id,@POS,@Rate,@SupplyType,@AdvanceReceivedAmt,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@DifferentialPercent)", cnGST);

                            cmdDB.Parameters.AddWithValue("@Gstr1Id", Gstr1ID);
                            if (dr[2].ToString() != "")
                            {
                                dblRate = (dr[2].ToString());
                            }
                            else
                            {
                                dblRate = "0";
                            }

                            dblTaxableVal = Convert.ToDouble(string.IsNullOrEmpty(dr[3].ToString()) ? 0 : dr[3]);
                            double dblApplicablePct = (dr[1].ToString() == "" || dr[1].ToString() == " " || dr[1].ToString() == "0") ? 1 : Convert.ToDouble(dr[1]);
                            cmdDB.Parameters.AddWithValue("@POS", dr[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                            if (gstin.ToString().Substring(0, 2).Trim() == dr[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2))
                            {
                                cmdDB.Parameters.AddWithValue("@IGSTAmt", 0);
                                cmdDB.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2 * dblApplicablePct);
                                cmdDB.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2 * dblApplicablePct);
                                cmdDB.Parameters.AddWithValue("@SupplyType", "INTRA");
                            }
                            else
                            {
                                cmdDB.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal / 100) * dblApplicablePct);
                                cmdDB.Parameters.AddWithValue("@CGSTAmt", 0);
                                cmdDB.Parameters.AddWithValue("@SGSTAmt", 0);
                                cmdDB.Parameters.AddWithValue("@SupplyType", "INTER");

                            }


                            cmdDB.Parameters.AddWithValue("@Rate", dblRate);
                            cmdDB.Parameters.AddWithValue("@AdvanceReceivedAmt", dblTaxableVal);
                            cmdDB.Parameters.AddWithValue("@InvCessAmt", Convert.ToDouble(string.IsNullOrEmpty(dr[4].ToString()) ? 0 : dr[4]));
                            // A blank cell, a single space or "0" is stored as NULL rather than 0,
                            // so a missing value and a zero both read as no differential percent.
                            if (dr[1].ToString() == "" || dr[1].ToString() == " " || dr[1].ToString() == "0")
                                cmdDB.Parameters.AddWithValue("@DifferentialPercent", null);
                            else
                                cmdDB.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(dr[1].ToString()) ? 0 : dr[1]));

                            cmdDB.ExecuteNonQuery();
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
                strError = strError + "AT,";
                return false;
            }
        }

        /// <summary>
        /// Reads the "ata" sheet and chooses the parser by layout. The return value is always true;
        /// a failure shows only through strError.
        /// </summary>
        public bool ImpGSTR1Aata()
        {
            IWorksheet sheetatadj = wb.Worksheets["ata"];
            DataTable atMainTable = sheetatadj.ExportDataTable(sheetatadj.UsedRange, ExcelExportDataTableOptions.None);

            for (int i = 0; i < atMainTable.Columns.Count; i++)
            {
                // Columns are renamed F1, F2 and so on, so the filters below do not depend on the
                // sheet's own header text.
                atMainTable.Columns[i].ColumnName = String.Format(@"F{0}", i + 1);
            }
            // The layout with differential percent is recognised by this header text in the fourth
            // column.
            if (atMainTable.Select("F4 = 'Applicable % of Tax Rate'").Length != 0)
            {
                ImpGSTR1AataWithDP(atMainTable);
            }
            else
            {
                ImpGSTR1Aataold(atMainTable);
            }
            return true;
        }
        /// <summary>
        /// Imports amended advance-received rows in the layout without differential percent. The
        /// columns are 0 financial year, 1 original month, 2 original POS, 3 rate, 4 amount and 5
        /// cess.
        /// </summary>
        public bool ImpGSTR1Aataold(DataTable ataMainTable)

        {
            MySqlTransaction tx = null;
            try
            {
                DataTable atadjTable = new DataTable();
                // Rows are kept only when the original place of supply is filled. This column is
                // used here because the year column is blank on continuation rows.
                atadjTable = ataMainTable.Select("F3 IS NOT NULL").CopyToDataTable();
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmdDB = new MySqlCommand();
                string MonthName = "";
                string strFinYear = "";
                cmdDB = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmdDB.Parameters.AddWithValue("@ClientId", TPClientID);
                cmdDB.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object Gstr1ID = cmdDB.ExecuteScalar();
                if (Gstr1ID == null)
                {
                    cmdDB = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    cmdDB.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmdDB.Parameters.AddWithValue("@GSTIN", gstin);
                    cmdDB.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmdDB.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmdDB.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmdDB.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmdDB.Parameters.AddWithValue("@AppVersion", "");
                    cmdDB.Parameters.AddWithValue("@HashCode", "");
                    cmdDB.Parameters.AddWithValue("@AppMode", "");
                    cmdDB.Parameters.AddWithValue("@FormName", "GSTR1A");
                    Gstr1ID = cmdDB.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // This delete works the same way as for the main sheet, applied to the
                    // amendment table.
                    cmdDB = new MySqlCommand("Delete from formgstr1taxliabilityamedment  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdDB.Parameters.AddWithValue("@Gstr1Id", Gstr1ID);
                    cmdDB.ExecuteNonQuery();
                }

                string SelectQryats = "Select * from formgstr1taxliabilityamedment  where Gstr1Id=@Gstr1Id";
                cmdDB = new MySqlCommand(SelectQryats, cnGST);
                cmdDB.Parameters.AddWithValue("@Gstr1Id", Gstr1ID);
                MySqlDataAdapter daats = new MySqlDataAdapter(cmdDB);
                DataTable ta = new DataTable("formgstr1taxliabilityamedment");
                daats.Fill(ta);

                DataRow dr;

                for (int row = 0; row < atadjTable.Rows.Count; row++)
                {
                    dr = atadjTable.Rows[row];

                    // The first row, summary title rows and repeated header rows are skipped.
                    if (atadjTable.Rows.IndexOf(dr) >= 1 && !dr[0].ToString().StartsWith("Summary For Amended Tax Liability(Advance Received)") && dr[2].ToString() != "Original Place Of Supply")
                    {
                            // This checks whether the original month is January, February or
                            // March. Those months belong to the second calendar year of the
                            // financial year.
                            MatchCollection regmonth = Regex.Matches(dr[1].ToString(), @"^(?i)(jan(uary)?|feb(ruary)?|mar(ch)?)", RegexOptions.IgnoreCase);
                            // With a year such as "2017-18", January to March give "2018" and the
                            // other months give "2017". When the year cell is blank, the
                            // financial year of the previous row is used.
                            if (!string.IsNullOrEmpty(dr[0].ToString()))
                            {
                                strFinYear = dr[0].ToString();
                            }
                            if (!string.IsNullOrEmpty(strFinYear))
                            {
                                if (regmonth.Count > 0)
                                {
                                    // Only a two-digit second part fits this rule. "2017-18" gives
                                    // "20" + "18".
                                    MonthName = "20" + strFinYear.Split('-')[1];
                                }
                                else
                                {
                                    MonthName = strFinYear.Split('-')[0];

                                }

                            }

                            string OM = "";
                            // The 2017 dates serve only to produce each month's abbreviation under
                            // the current culture. The year has no effect.
                            DateTime dtRLoop = new DateTime(2017, 1, 1);
                            for (int i = 1; i <= 12; i++)
                            {
                                dtRLoop = new DateTime(2017, i, 01);
                                if (dr[1].ToString().ToUpper().StartsWith(dtRLoop.ToString("MMM").ToUpper()))

                                {
                                    // OriginalMonth is the two-digit month followed by the year:
                                    // "February" with "2017-18" gives "022018". When no month
                                    // matches, it stays "".
                                    OM = i.ToString().PadLeft(2, '0') + MonthName;
                                    break;
                                }
                            }

                        // Duplicates are matched on the original POS, the rate and the original
                        // month.
                        if (ta.Select("POS = '" + dr[2].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND Rate= " + (dr[3].ToString() != "" ? dr[3].ToString() : "0") + " AND OriginalMonth = '" + OM + "'").Length == 0)
                        {
                            cmdDB = new MySqlCommand("Insert Into formgstr1taxliabilityamedment (Gstr1Id,OriginalMonth,POS,Rate,SupplyType,AdvanceReceivedAmt,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) values (@Gstr1Id,@OriginalMonth,@POS,@Rate,@SupplyType,@AdvanceReceivedAmt,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt)", cnGST);

                            cmdDB.Parameters.AddWithValue("@Gstr1Id", Gstr1ID);
                            cmdDB.Parameters.AddWithValue("@OriginalMonth", OM);
                            if (dr[3].ToString() != "")
                            {
                                dblRate = (dr[3].ToString());
                            }
                            else
                            {
                                dblRate = "0";
                            }

                            dblTaxableVal = Convert.ToDouble(string.IsNullOrEmpty(dr[4].ToString()) ? 0 : dr[4]);
                            cmdDB.Parameters.AddWithValue("@POS", dr[2].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                            if (gstin.ToString().Substring(0, 2).Trim() == dr[2].ToString().Trim().PadLeft(2, '0').Substring(0, 2))
                            {
                                cmdDB.Parameters.AddWithValue("@IGSTAmt", 0);
                                cmdDB.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                cmdDB.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                cmdDB.Parameters.AddWithValue("@SupplyType", "INTRA");
                            }
                            else
                            {
                                cmdDB.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal / 100));
                                cmdDB.Parameters.AddWithValue("@CGSTAmt", 0);
                                cmdDB.Parameters.AddWithValue("@SGSTAmt", 0);
                                cmdDB.Parameters.AddWithValue("@SupplyType", "INTER");

                            }

                            cmdDB.Parameters.AddWithValue("@Rate", dblRate);
                            cmdDB.Parameters.AddWithValue("@AdvanceReceivedAmt", dblTaxableVal);
                            cmdDB.Parameters.AddWithValue("@InvCessAmt", Convert.ToDouble(string.IsNullOrEmpty(dr[5].ToString()) ? 0 : dr[5]));

                            cmdDB.ExecuteNonQuery();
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
                strError = strError + "ATA,";
                return false;
            }
        }
        /// <summary>
        /// This is the amended import with differential percent. The columns are 0 year, 1 month, 2
        /// POS, 3 differential percent, 4 rate, 5 amount and 6 cess.
        /// </summary>
        public bool ImpGSTR1AataWithDP(DataTable ataMainTable)

        {
            MySqlTransaction tx = null;
            try
            {
                DataTable atadjTable = new DataTable();
                atadjTable = ataMainTable.Select("F3 IS NOT NULL").CopyToDataTable();
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmdDB = new MySqlCommand();
                string MonthName = "";
                string strFinYear = "";
                cmdDB = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmdDB.Parameters.AddWithValue("@ClientId", TPClientID);
                cmdDB.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object Gstr1ID = cmdDB.ExecuteScalar();
                if (Gstr1ID == null)
                {
                    cmdDB = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    cmdDB.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmdDB.Parameters.AddWithValue("@GSTIN", gstin);
                    cmdDB.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmdDB.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmdDB.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmdDB.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmdDB.Parameters.AddWithValue("@AppVersion", "");
                    cmdDB.Parameters.AddWithValue("@HashCode", "");
                    cmdDB.Parameters.AddWithValue("@AppMode", "");
                    cmdDB.Parameters.AddWithValue("@FormName", "GSTR1A");
                    Gstr1ID = cmdDB.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    cmdDB = new MySqlCommand("Delete from formgstr1taxliabilityamedment  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdDB.Parameters.AddWithValue("@Gstr1Id", Gstr1ID);
                    cmdDB.ExecuteNonQuery();
                }

                string SelectQryats = "Select * from formgstr1taxliabilityamedment  where Gstr1Id=@Gstr1Id";
                cmdDB = new MySqlCommand(SelectQryats, cnGST);
                cmdDB.Parameters.AddWithValue("@Gstr1Id", Gstr1ID);
                MySqlDataAdapter daats = new MySqlDataAdapter(cmdDB);
                DataTable ta = new DataTable("formgstr1taxliabilityamedment");
                daats.Fill(ta);

                DataRow dr;

                for (int row = 0; row < atadjTable.Rows.Count; row++)
                {
                    dr = atadjTable.Rows[row];
                    if (atadjTable.Rows.IndexOf(dr) >= 1 && !dr[0].ToString().StartsWith("Summary For Amended Tax Liability(Advance Received)") && dr[2].ToString() != "Original Place Of Supply")
                    {
                            MatchCollection regmonth = Regex.Matches(dr[1].ToString(), @"^(?i)(jan(uary)?|feb(ruary)?|mar(ch)?)", RegexOptions.IgnoreCase);
                            if (!string.IsNullOrEmpty(dr[0].ToString()))
                            {
                                strFinYear = dr[0].ToString();
                            }
                            if (!string.IsNullOrEmpty(strFinYear))
                            {
                                if (regmonth.Count > 0)
                                {
                                    MonthName = "20" + strFinYear.Split('-')[1];
                                }
                                else
                                {
                                    MonthName = strFinYear.Split('-')[0];

                                }

                            }

                            string OM = "";
                            DateTime dtRLoop = new DateTime(2017, 1, 1);
                            for (int i = 1; i <= 12; i++)
                            {
                                dtRLoop = new DateTime(2017, i, 01);
                                if (dr[1].ToString().ToUpper().StartsWith(dtRLoop.ToString("MMM").ToUpper()))

                                {
                                    OM = i.ToString().PadLeft(2, '0') + MonthName;
                                    break;
                                }
                            }

                        // Rate comes from column 4 in this layout. The original month is part of
                        // the duplicate check.
                        if (ta.Select("POS = '" + dr[2].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND Rate= " + (dr[4].ToString() != "" ? dr[4].ToString() : "0") + " AND OriginalMonth = '" + OM + "'").Length == 0)
                        {
                            cmdDB = new MySqlCommand("Insert Into formgstr1taxliabilityamedment (Gstr1Id,OriginalMonth,POS,Rate,SupplyType,AdvanceReceivedAmt,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,DifferentialPercent) values (@Gstr1Id,@OriginalMonth,@POS,@Rate,@SupplyType,@AdvanceReceivedAmt,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@DifferentialPercent)", cnGST);

                            cmdDB.Parameters.AddWithValue("@Gstr1Id", Gstr1ID);
                            cmdDB.Parameters.AddWithValue("@OriginalMonth", OM);
                            if (dr[4].ToString() != "")
                            {
                                dblRate = (dr[4].ToString());
                            }
                            else
                            {
                                dblRate = "0";
                            }

                            dblTaxableVal = Convert.ToDouble(string.IsNullOrEmpty(dr[5].ToString()) ? 0 : dr[5]);
                            double dblApplicablePct = (dr[3].ToString() == "" || dr[3].ToString() == " " || dr[3].ToString() == "0") ? 1 : Convert.ToDouble(dr[3]);
                            cmdDB.Parameters.AddWithValue("@POS", dr[2].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                            if (gstin.ToString().Substring(0, 2).Trim() == dr[2].ToString().Trim().PadLeft(2, '0').Substring(0, 2))
                            {
                                cmdDB.Parameters.AddWithValue("@IGSTAmt", 0);
                                cmdDB.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2 * dblApplicablePct);
                                cmdDB.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2 * dblApplicablePct);
                                cmdDB.Parameters.AddWithValue("@SupplyType", "INTRA");
                            }
                            else
                            {
                                cmdDB.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal / 100) * dblApplicablePct);
                                cmdDB.Parameters.AddWithValue("@CGSTAmt", 0);
                                cmdDB.Parameters.AddWithValue("@SGSTAmt", 0);
                                cmdDB.Parameters.AddWithValue("@SupplyType", "INTER");

                            }

                            cmdDB.Parameters.AddWithValue("@Rate", dblRate);
                            cmdDB.Parameters.AddWithValue("@AdvanceReceivedAmt", dblTaxableVal);
                            cmdDB.Parameters.AddWithValue("@InvCessAmt", Convert.ToDouble(string.IsNullOrEmpty(dr[6].ToString()) ? 0 : dr[6]));
                            // As in the main sheet, a blank cell, a single space or "0" is stored
                            // as NULL.
                            if (dr[3].ToString() == "" || dr[3].ToString() == " " || dr[3].ToString() == "0")
                                cmdDB.Parameters.AddWithValue("@DifferentialPercent", null);
                            else
                                cmdDB.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(dr[3].ToString()) ? 0 : dr[3]));

                            cmdDB.ExecuteNonQuery();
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
                strError = strError + "ATA,";
                return false;
            }
        }

        /// <summary>
        /// Reads the "atadj" sheet and chooses the parser by layout. The return value is always
        /// true.
        /// </summary>
        public bool ImpGSTR1Aatadj()
        {
            IWorksheet sheetatadj = wb.Worksheets["atadj"];


            DataTable atMainTable = sheetatadj.ExportDataTable(sheetatadj.UsedRange, ExcelExportDataTableOptions.None);

            for (int i = 0; i < atMainTable.Columns.Count; i++)
            {
                atMainTable.Columns[i].ColumnName = String.Format(@"F{0}", i + 1);
            }
            // In this sheet, the layout with differential percent is recognised by its header text
            // in the second column.
            if (atMainTable.Select("F2 = 'Applicable % of Tax Rate'").Length != 0)
            {
                ImpGSTR1AatadjWithDP(atMainTable);
            }
            else
            {
                ImpGSTR1Aatadjold(atMainTable);
            }
            return true;
        }
    }
}
