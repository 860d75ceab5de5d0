/*
 * Imports advance-adjustment rows for a GSTR1A return from an Excel template into MySQL, in an
 * older column layout and in one with an applicable-percentage column. ImpGSTR1Aatadja reads the
 * atadja worksheet, names its columns F1, F2 and so on, and picks a layout by a header cell; the
 * atadj methods take such a table as a parameter. Each import finds or creates the FormGstr1
 * header for TPClientID and filingPeriod, starts a transaction on cnGST and clears rows without
 * the 'U' flag unless AppendON is set. It then inserts each sheet row whose key is not already
 * stored, writing through the shared fields dblRate and dblTaxableVal. A failure rolls back, logs
 * and appends a tag to strError.
 */
using MySql.Data.MySqlClient;
using Syncfusion.XlsIO;
using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Windows;
using EvviTo.Controls;

namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Imports the older ATADJ layout into formgstr1taxpaid: F1 is the place of supply, F2 the
        /// rate, F3 the advance adjusted amount and F4 the cess. It returns true after commit and
        /// false after any exception.
        /// </summary>
        public bool ImpGSTR1Aatadjold(DataTable atadjMainTable)
        {
            // tx stays null until BeginTransaction, so failures before that point, such as an
            // empty sheet or a header error, skip the rollback and only log.
            MySqlTransaction tx = null;
            try
            {
                DataTable atadj = new DataTable();
                // Rows with an empty first cell are dropped. CopyToDataTable throws when no row is
                // left, which lands in the catch block and reports the sheet as failed.
                atadj = atadjMainTable.Select("F1 IS NOT NULL").CopyToDataTable();
                // cnGST is shared by all the imports; it is opened here only if closed, and none
                // of these methods closes it.
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                // When several saved GSTR1A headers exist for the client and period, the ORDER BY
                // makes ExecuteScalar return the lowest Gstr1Id. With no match it returns null.
                MySqlCommand cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='" + "Saved Data" + "' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object Gstr1Id = cmd.ExecuteScalar();
                if (Gstr1Id == null)
                {
                    // Creates a blank header with zero turnover and empty version fields. The
                    // trailing SELECT LAST_INSERT_ID() makes ExecuteScalar return the new key, so
                    // Gstr1Id holds a key on both paths.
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
                    Gstr1Id = cmd.ExecuteScalar();
                }
                // The transaction starts after the header step, so a header created above is not
                // part of the rollback in the catch block.
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // Replace mode removes this header's rows except those flagged 'U'. The
                    // explicit IS NULL test is needed because NULL <> 'U' is not true in SQL, and
                    // rows without a flag would otherwise be kept.
                    cmd = new MySqlCommand("Delete from formgstr1taxpaid  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                    cmd.ExecuteNonQuery();
                }
                // Existing rows are read once, before any insert, and serve only as the duplicate
                // check. Only rows stored before the loop count as duplicates.
                string qry = "Select * from formgstr1taxpaid  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(qry, cnGST);
                MySqlDataAdapter da = new MySqlDataAdapter(qry, cnGST);
                da.SelectCommand.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                DataTable dt = new DataTable("formgstr1taxpaid");
                da.Fill(dt);

                foreach (DataRow dr in atadj.Rows)
                {
                    // Skips the first remaining row and any row whose first cell is the summary
                    // title or the Place Of Supply heading.
                    if (atadj.Rows.IndexOf(dr) >= 1 && dr[0].ToString() != "Summary For Advance Adjusted (11B)" && dr[0].ToString() != "Place Of Supply")
                    {
                        // A row counts as a duplicate when a stored row has the same two-character
                        // POS code and rate. An empty rate cell is looked up as 0. For example, a
                        // cell of 9 pads to POS 09 and a cell of 27-Name cuts to 27.
                        DataRow[] maxRow = dt.Select("POS = '" + dr[0].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND Rate= " + (dr[1].ToString() != "" ? dr[1].ToString() : "0") ?? "");
                        if (maxRow.Length == 0)
                        {
                            cmd = new MySqlCommand(@"Insert Into formgstr1taxpaid (Gstr1Id,POS,Rate,SupplyType,AdvanceAdjustedAmount,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) values (@Gstr1Id,@POS,@Rate,@SupplyType,@AdvanceAdjustedAmount,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt)", cnGST);
                            cmd.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                            // dblRate is a shared string field holding the cell text, so one value
                            // feeds both the Rate column and the tax arithmetic.
                            if (dr[1].ToString() != "")
                            {
                                dblRate = dr[1].ToString();
                            }
                            else
                            {
                                dblRate = "0";
                            }
                            dblTaxableVal = Convert.ToDouble(string.IsNullOrEmpty(dr[2].ToString()) ? 0 : dr[2]);
                            cmd.Parameters.AddWithValue("@POS", dr[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                            // The first two characters of the GSTIN are compared with the POS
                            // code. A match is INTRA, and the tax is split half to CGST and half
                            // to SGST. Otherwise the row is INTER and the full tax goes to IGST.
                            // With rate 18 and amount 1000, INTRA gives CGST 90 and SGST 90, while
                            // INTER gives IGST 180.
                            if (gstin.ToString().Substring(0, 2).Trim() == dr[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2))
                            {
                                cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                cmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                cmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal) / 100);
                                cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                            }
                            cmd.Parameters.AddWithValue("@Rate", dblRate);
                            cmd.Parameters.AddWithValue("@AdvanceAdjustedAmount", dblTaxableVal);
                            // Cess is taken from F4 as it stands and is not derived from the rate;
                            // an empty cell stores 0.
                            cmd.Parameters.AddWithValue("@InvCessAmt", Convert.ToDouble(string.IsNullOrEmpty(dr[3].ToString()) ? 0 : dr[3]));
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                // Commit is reached only when every kept row has been handled without an
                // exception.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rollback errors are swallowed so that the original exception is still logged and
                // the tag still appended.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // strError gathers one comma-terminated tag per failed import.
                strError += "ATADJ,";
                return false;
            }
        }
        /// <summary>
        /// Imports the ATADJ layout with a percentage column: F1 place of supply, F2 applicable
        /// percent, F3 rate, F4 amount, F5 cess. Header, delete and duplicate handling follow
        /// ImpGSTR1Aatadjold. Only the column positions, the scaled tax and the DifferentialPercent
        /// column differ.
        /// </summary>
        public bool ImpGSTR1AatadjWithDP(DataTable atadjMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable atadj = new DataTable();
                atadj = atadjMainTable.Select("F1 IS NOT NULL").CopyToDataTable();
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='" + "Saved Data" + "' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object Gstr1Id = cmd.ExecuteScalar();
                if (Gstr1Id == null)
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
                    Gstr1Id = cmd.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    cmd = new MySqlCommand("Delete from formgstr1taxpaid  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                    cmd.ExecuteNonQuery();
                }
                string qry = "Select * from formgstr1taxpaid  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(qry, cnGST);
                MySqlDataAdapter da = new MySqlDataAdapter(qry, cnGST);
                da.SelectCommand.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                DataTable dt = new DataTable("formgstr1taxpaid");
                da.Fill(dt);

                foreach (DataRow dr in atadj.Rows)
                {
                    if (atadj.Rows.IndexOf(dr) >= 1 && dr[0].ToString() != "Summary For Advance Adjusted (11B)" && dr[0].ToString() != "Place Of Supply")
                    {
                        // The duplicate key reads the rate from dr[2], the rate column of this
                        // layout.
                        DataRow[] maxRow = dt.Select("POS = '" + dr[0].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND Rate= " + (dr[2].ToString() != "" ? dr[2].ToString() : "0") ?? "");
                        if (maxRow.Length == 0)
                        {
                            cmd = new MySqlCommand(@"Insert Into formgstr1taxpaid (Gstr1Id,POS,Rate,SupplyType,AdvanceAdjustedAmount,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,DifferentialPercent) values (@Gstr1Id,@POS,@Rate,@SupplyType,@AdvanceAdjustedAmount,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@DifferentialPercent)", cnGST);
                            cmd.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                            if (dr[2].ToString() != "")
                            {
                                dblRate = dr[2].ToString();
                            }
                            else
                            {
                                dblRate = "0";
                            }
                            // In this layout the amount is in F4 and the cess in F5.
                            dblTaxableVal = Convert.ToDouble(string.IsNullOrEmpty(dr[3].ToString()) ? 0 : dr[3]);
                            // A percentage cell that is blank, a single space or "0" means no
                            // scaling, so the multiplier is 1. Any other value is used as it
                            // stands. With rate 18, amount 1000 and a cell of 0.65, the tax is
                            // IGST 117, or CGST and SGST of 58.5 each.
                            double dblApplicablePct = (dr[1].ToString() == "" || dr[1].ToString() == " " || dr[1].ToString() == "0") ? 1 : Convert.ToDouble(dr[1]);
                            cmd.Parameters.AddWithValue("@POS", dr[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                            if (gstin.ToString().Substring(0, 2).Trim() == dr[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2))
                            {
                                cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                cmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2 * dblApplicablePct);
                                cmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2 * dblApplicablePct);
                                cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                            }
                            else
                            {
                                // The multiplier applies after the rate, so the INTER result
                                // equals the INTRA halves added together, as in the older layout.
                                cmd.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal) / 100 * dblApplicablePct);
                                cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                            }
                            cmd.Parameters.AddWithValue("@Rate", dblRate);
                            cmd.Parameters.AddWithValue("@AdvanceAdjustedAmount", dblTaxableVal);
                            cmd.Parameters.AddWithValue("@InvCessAmt", Convert.ToDouble(string.IsNullOrEmpty(dr[4].ToString()) ? 0 : dr[4]));
                            // The same blank, space or "0" test decides DifferentialPercent. Those
                            // cases pass null; any other cell is stored as a number.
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
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Failures in either ATADJ layout use the same ATADJ tag.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError += "ATADJ,";
                return false;
            }
        }

        /// <summary>
        /// Entry point for the atadja sheet of the workbook wb. ExportDataTable takes the whole
        /// used range, so heading and summary rows arrive as data and are filtered out by the
        /// import methods.
        /// </summary>
        public bool ImpGSTR1Aatadja()
        {
            IWorksheet sheet = wb.Worksheets["atadja"];
            DataTable dt = sheet.ExportDataTable(sheet.UsedRange, ExcelExportDataTableOptions.None);
            // Columns are renamed F1, F2 and so on, so the row filters and the layout test can use
            // fixed names whatever header text the export produced.
            for (int j = 0; j < dt.Columns.Count; j++)
            {
                dt.Columns[j].ColumnName = string.Format("F{0}", j + 1);
            }

            // Any row whose fourth cell reads 'Applicable % of Tax Rate' marks the layout with the
            // percentage column. Without such a row, the older six-column layout is used.
            if (dt.Select("F4 = 'Applicable % of Tax Rate'").Length != 0)
            {
                ImpGSTR1AatadjaWithDP(dt);
            }
            else
            {
                ImpGSTR1Aatadjaold(dt);
            }
            // Returns true whatever the chosen import returns. A failed import shows only in
            // strError and the log.
            return true;
        }

        /// <summary>
        /// Imports the older ATADJA layout into formgstr1taxpaidamedment: F1 financial year, F2
        /// original month, F3 place of supply, F4 rate, F5 amount, F6 cess. The flow matches the
        /// ATADJ import, with the original month added to each row and to the duplicate key.
        /// </summary>
        public bool ImpGSTR1Aatadjaold(DataTable atadjaMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable atadja = new DataTable();
                // Rows are kept on a non-null F3, the place of supply, because F1, the year cell,
                // may be empty on rows that are kept.
                atadja = atadjaMainTable.Select("F3 IS NOT NULL").CopyToDataTable();
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                // strFinYear is declared outside the loop. A row with an empty year cell
                // therefore reuses the financial year of the previous row.
                MySqlCommand cmd = new MySqlCommand(); object Gstr1Id; string strorimthpr = ""; string strFinYear = "";
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='" + "Saved Data" + "' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                Gstr1Id = cmd.ExecuteScalar();
                // The header is found or created exactly as for ATADJ, so both sheets attach to
                // the same FormGstr1 row.
                if (Gstr1Id == null)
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
                    Gstr1Id = cmd.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // Replace mode clears this header's amendment rows, keeping those flagged 'U';
                    // NULL flags are matched explicitly, as in the ATADJ delete.
                    cmd = new MySqlCommand("Delete from formgstr1taxpaidamedment  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                    cmd.ExecuteNonQuery();
                }
                string qry = "Select * from formgstr1taxpaidamedment  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(qry, cnGST);
                MySqlDataAdapter da = new MySqlDataAdapter(qry, cnGST);
                da.SelectCommand.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                DataTable dt = new DataTable("formgstr1taxpaidamedment");
                da.Fill(dt);

                foreach (DataRow dr in atadja.Rows)
                {
                    // Skips the first remaining row, rows whose F1 begins with the summary title,
                    // and the heading row whose F3 is Original Place Of Supply.
                    if (atadja.Rows.IndexOf(dr) >= 1 && dr[0].ToString().StartsWith("Summary For Amendement Of Adjustment Advances") == false && dr[2].ToString() != "Original Place Of Supply")
                    {
                            // Matches when the month text starts with Jan, Feb or Mar in any
                            // letter case; these months take the second year of the range below.
                            MatchCollection matches = Regex.Matches(dr[1].ToString(), @"^(?i)(jan(uary)?|feb(ruary)?|mar(ch)?)", RegexOptions.IgnoreCase);
                            if (!string.IsNullOrEmpty(dr[0].ToString()))
                            {
                                strFinYear = dr[0].ToString();
                            }
                            // Until a year has been seen, strorimthpr keeps its starting empty
                            // value.
                            if (!string.IsNullOrEmpty(strFinYear))
                            {
                                // Picks the calendar year from a range such as 2017-18. January to
                                // March use "20" plus the part after the hyphen, giving 2018.
                                // Other months use the part before it, giving 2017. A year cell
                                // without a hyphen makes Split('-')[1] throw for January to March
                                // rows, which fails the sheet.
                                if (matches.Count > 0)
                                {
                                    strorimthpr = "20" + strFinYear.Split('-')[1];
                                }
                                else
                                {
                                    strorimthpr = strFinYear.Split('-')[0];
                                }
                            }
                            string monthOriginal = "";
                            DateTime DateMonth = new DateTime(2017, 1, 1);
                            // Compares the month cell, upper-cased, with each month's abbreviated
                            // name in the current culture, so April and APR both give 04. The year
                            // 2017 only serves to build the dates. For example, April with 2017-18
                            // gives 042017 and January gives 012018. If nothing matches,
                            // monthOriginal stays empty and the row is stored with an empty
                            // OriginalMonth.
                            for (int i = 1; i <= 12; i++)
                            {
                                DateMonth = new DateTime(2017, i, 1);
                                if (dr[1].ToString().ToUpper().StartsWith(DateMonth.ToString("MMM").ToUpper()))
                                {
                                    monthOriginal = i.ToString().PadLeft(2, '0') + strorimthpr;
                                    break;
                                }
                            }
                        // The duplicate key is the place of supply, the rate and the original
                        // month.
                        DataRow[] maxRow = dt.Select("POS = '" + dr[2].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND Rate= " + (dr[3].ToString() != "" ? dr[3].ToString() : "0") + " AND OriginalMonth = '" + monthOriginal + "'" ?? "");
                        if (maxRow.Length == 0)
                        {
                            cmd = new MySqlCommand(@"Insert Into formgstr1taxpaidamedment (Gstr1Id,OriginalMonth,POS,Rate,SupplyType,AdvanceAdjustedAmount,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) values (@Gstr1Id,@OriginalMonth,@POS,@Rate,@SupplyType,@AdvanceAdjustedAmount,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt)", cnGST);
                            cmd.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                            // OriginalMonth holds the MMYYYY text built above, the same text used
                            // in the duplicate key.
                            cmd.Parameters.AddWithValue("@OriginalMonth", monthOriginal);
                            if (dr[3].ToString() != "")
                            {
                                dblRate = dr[3].ToString();
                            }
                            else
                            {
                                dblRate = "0";
                            }
                            // Amount from F5 and, further down, cess from F6; empty cells count as
                            // 0.
                            dblTaxableVal = Convert.ToDouble(string.IsNullOrEmpty(dr[4].ToString()) ? 0 : dr[4]);
                            cmd.Parameters.AddWithValue("@POS", dr[2].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                            // Same INTRA and INTER split as the ATADJ import, keyed on the POS
                            // code from F3.
                            if (gstin.ToString().Substring(0, 2).Trim() == dr[2].ToString().Trim().PadLeft(2, '0').Substring(0, 2))
                            {
                                cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                cmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                cmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal) / 100);
                                cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                            }
                            cmd.Parameters.AddWithValue("@Rate", dblRate);
                            cmd.Parameters.AddWithValue("@AdvanceAdjustedAmount", dblTaxableVal);
                            cmd.Parameters.AddWithValue("@InvCessAmt", Convert.ToDouble(string.IsNullOrEmpty(dr[5].ToString()) ? 0 : dr[5]));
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
                // The ATADJA tag keeps these failures apart from those of the ATADJ sheet.
                strError += "ATADJA,";
                return false;
            }
        }
        /// <summary>
        /// Imports the ATADJA layout with a percentage column: F1 year, F2 month, F3 place of
        /// supply, F4 applicable percent, F5 rate, F6 amount, F7 cess. It follows
        /// ImpGSTR1Aatadjaold except for these positions, the scaled tax and DifferentialPercent.
        /// </summary>
        public bool ImpGSTR1AatadjaWithDP(DataTable atadjaMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable atadja = new DataTable();
                atadja = atadjaMainTable.Select("F3 IS NOT NULL").CopyToDataTable();
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                // As in the older layout, the year and year-part variables are set outside the row
                // loop and carry over from row to row.
                MySqlCommand cmd = new MySqlCommand(); object Gstr1Id; string strorimthpr = ""; string strFinYear = "";
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='" + "Saved Data" + "' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                Gstr1Id = cmd.ExecuteScalar();
                if (Gstr1Id == null)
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
                    Gstr1Id = cmd.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // Replace mode clears the amendment table for this header, keeping rows
                    // flagged 'U'.
                    cmd = new MySqlCommand("Delete from formgstr1taxpaidamedment  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                    cmd.ExecuteNonQuery();
                }
                string qry = "Select * from formgstr1taxpaidamedment  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(qry, cnGST);
                MySqlDataAdapter da = new MySqlDataAdapter(qry, cnGST);
                da.SelectCommand.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                DataTable dt = new DataTable("formgstr1taxpaidamedment");
                da.Fill(dt);

                foreach (DataRow dr in atadja.Rows)
                {
                    if (atadja.Rows.IndexOf(dr) >= 1 && dr[0].ToString().StartsWith("Summary For Amendement Of Adjustment Advances") == false && dr[2].ToString() != "Original Place Of Supply")
                    {
                            // Year and month handling matches the older ATADJA layout. A year of
                            // 2018-19 with month Feb gives 022019; with month Oct it gives 102018.
                            MatchCollection matches = Regex.Matches(dr[1].ToString(), @"^(?i)(jan(uary)?|feb(ruary)?|mar(ch)?)", RegexOptions.IgnoreCase);
                            if (!string.IsNullOrEmpty(dr[0].ToString()))
                            {
                                strFinYear = dr[0].ToString();
                            }
                            if (!string.IsNullOrEmpty(strFinYear))
                            {
                                if (matches.Count > 0)
                                {
                                    strorimthpr = "20" + strFinYear.Split('-')[1];
                                }
                                else
                                {
                                    strorimthpr = strFinYear.Split('-')[0];
                                }
                            }
                            string monthOriginal = "";
                            DateTime DateMonth = new DateTime(2017, 1, 1);
                            for (int i = 1; i <= 12; i++)
                            {
                                DateMonth = new DateTime(2017, i, 1);
                                if (dr[1].ToString().ToUpper().StartsWith(DateMonth.ToString("MMM").ToUpper()))
                                {
                                    monthOriginal = i.ToString().PadLeft(2, '0') + strorimthpr;
                                    break;
                                }
                            }
                        // The duplicate key uses the rate from F5 in this layout, and the original
                        // month.
                        DataRow[] maxRow = dt.Select("POS = '" + dr[2].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND Rate= " + (dr[4].ToString() != "" ? dr[4].ToString() : "0") + " AND OriginalMonth = '" + monthOriginal + "'" ?? "");
                        if (maxRow.Length == 0)
                        {
                            cmd = new MySqlCommand(@"Insert Into formgstr1taxpaidamedment (Gstr1Id,OriginalMonth,POS,Rate,SupplyType,AdvanceAdjustedAmount,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,DifferentialPercent) values (@Gstr1Id,@OriginalMonth,@POS,@Rate,@SupplyType,@AdvanceAdjustedAmount,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@DifferentialPercent)", cnGST);
                            cmd.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                            cmd.Parameters.AddWithValue("@OriginalMonth", monthOriginal);
                            // In this layout the rate is read from F5.
                            if (dr[4].ToString() != "")
                            {
                                dblRate = dr[4].ToString();
                            }
                            else
                            {
                                dblRate = "0";
                            }
                            // Amount from F6; an empty cell counts as 0.
                            dblTaxableVal = Convert.ToDouble(string.IsNullOrEmpty(dr[5].ToString()) ? 0 : dr[5]);
                            // The percentage comes from F4 under the same blank, space or "0" rule
                            // as the ATADJ percentage layout. For example, 12 percent on 500 with
                            // 0.5 gives IGST 30, or CGST and SGST of 15 each.
                            double dblApplicablePct = (dr[3].ToString() == "" || dr[3].ToString() == " " || dr[3].ToString() == "0") ? 1 : Convert.ToDouble(dr[3]);
                            cmd.Parameters.AddWithValue("@POS", dr[2].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                            if (gstin.ToString().Substring(0, 2).Trim() == dr[2].ToString().Trim().PadLeft(2, '0').Substring(0, 2))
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
                            cmd.Parameters.AddWithValue("@Rate", dblRate);
                            cmd.Parameters.AddWithValue("@AdvanceAdjustedAmount", dblTaxableVal);
                            // Cess moves to F7 in this layout and is stored without scaling.
                            cmd.Parameters.AddWithValue("@InvCessAmt", Convert.ToDouble(string.IsNullOrEmpty(dr[6].ToString()) ? 0 : dr[6]));
                            // DifferentialPercent is null for the no-scaling cases; otherwise it
                            // stores the F4 value.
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
                // As in the other imports, commit is reached only when no row threw.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rollback errors are swallowed so that logging and the ATADJA tag still happen.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError += "ATADJA,";
                return false;
            }
        }
    }
}
