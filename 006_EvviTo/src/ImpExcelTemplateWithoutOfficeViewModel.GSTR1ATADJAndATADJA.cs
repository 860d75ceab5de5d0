/*
 * Imports the advance-adjusted (ATADJ) and amended advance-adjusted (ATADJA) sheets of a GSTR1
 * Excel template into MySQL through cnGST. Each importer finds or creates the FormGstr1 header row
 * for TPClientID and filingPeriod, then opens a transaction on it. Unless AppendON is true, it
 * clears the detail rows not flagged 'U'. It then inserts one tax row per sheet row, computing
 * CGST/SGST or IGST from the place of supply and the rate. ImpGSTR1atadja reads the "atadja"
 * worksheet from wb, names its columns F1, F2 and so on, and picks the layout with or without the
 * applicable-percent column. All importers share the fields dblRate, dblTaxableVal and strError,
 * and report failure by returning false and appending a section tag to strError.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using Syncfusion.XlsIO;
using EvviTo.Core;
using EvviTo.Controls;
using TaxPro.Update;
using Caliburn.Micro;
using System.Data;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using EvviTo.API;
using System.Xml.Serialization;
using Newtonsoft.Json.Linq;

namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// Imports the layout without an applicable-percent column, where column 0 is place of
        /// supply, 1 is rate, 2 is taxable value and 3 is cess. The table must have a column named
        /// F1 for the filter below. Without it, Select throws and the catch returns false.
        /// </summary>
        public bool ImpGSTR1atadjold(DataTable atadjMainTable)
        {
            // Stays null until BeginTransaction, so the catch can tell a failure before the
            // transaction (header lookup or insert) from one inside it.
            MySqlTransaction tx = null;
            try
            {
                DataTable atadjTable = new DataTable();
                // Drops rows whose first cell is empty. The header row survives this filter and is
                // skipped later by its index. If no row matches, CopyToDataTable throws and the
                // method ends in the catch with no transaction open.
                atadjTable = atadjMainTable.Select("F1 IS NOT NULL").CopyToDataTable();

                // Reuses the shared connection and opens it only when closed. It is not closed
                // here, so later imports run on the same open connection.
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                MySqlCommand myCmd = new MySqlCommand();
                // Finds the saved GSTR1 header for this client and period, leaving out GSTR1A
                // rows. With several matches, ExecuteScalar returns the first, which is the lowest
                // Gstr1Id because of the ORDER BY.
                myCmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                myCmd.Parameters.AddWithValue("@ClientId", TPClientID);
                myCmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                Object idRet = myCmd.ExecuteScalar();
                // No saved header exists yet, so one is created with zero turnover and empty
                // version, hash and mode. This insert runs before the transaction starts, so the
                // header stays even if the detail import later rolls back.
                if (idRet == null)
                {
                    myCmd = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    myCmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    myCmd.Parameters.AddWithValue("@GSTIN", gstin);
                    myCmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    myCmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    myCmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    myCmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    myCmd.Parameters.AddWithValue("@AppVersion", "");
                    myCmd.Parameters.AddWithValue("@HashCode", "");
                    myCmd.Parameters.AddWithValue("@AppMode", "");
                    myCmd.Parameters.AddWithValue("@FormName", "GSTR1");
                    // The batch ends with LAST_INSERT_ID(), so ExecuteScalar returns the new
                    // Gstr1Id. From here on idRet holds a valid id, whichever branch supplied it.
                    idRet = myCmd.ExecuteScalar();
                }

                // The delete and all detail inserts run inside this transaction. Commit or
                // rollback then applies to them as a unit.
                tx = cnGST.BeginTransaction();
                // In replace mode, all rows for this header are deleted except those with
                // ctlUploadFlag 'U'. In append mode nothing is removed, and every existing row
                // takes part in the duplicate check below.
                if (AppendON != true)
                {
                    myCmd = new MySqlCommand("Delete from formgstr1taxpaid  where Gstr1Id=" + idRet + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    myCmd.ExecuteNonQuery();
                }

                // Loads the detail rows left after the optional delete. dtAtAdjGh is filled once
                // and not updated by the inserts below, so it only holds rows that were in the
                // database before the loop.
                string strsql = "Select * from formgstr1taxpaid  where Gstr1Id=" + idRet + "";
                myCmd = new MySqlCommand(strsql, cnGST);
                MySqlDataAdapter adtAtAdjGh = new MySqlDataAdapter(strsql, cnGST);
                DataTable dtAtAdjGh = new DataTable("formgstr1taxpaid");
                adtAtAdjGh.Fill(dtAtAdjGh);

                foreach (DataRow dR in atadjTable.Rows)
                {
                    // Index 0 is the column header row that remains after the F1 filter. Rows
                    // whose first cell is the section title or the "Place Of Supply" caption are
                    // also skipped.
                    if (atadjTable.Rows.IndexOf(dR) >= 1 && dR[0].ToString() != "Summary For Advance Adjusted (11B)" && dR[0].ToString() != "Place Of Supply")
                    {
                        // A sheet row is inserted only when no existing row has the same POS and
                        // rate. For example, POS cell "7" and rate 18 build the filter POS = '07'
                        // AND Rate= 18. A blank rate becomes Rate= 0. The rate text goes into the
                        // expression unquoted, so a non-numeric rate makes Select throw and the
                        // import ends in the catch.
                        if (dtAtAdjGh.Select("POS = '" + dR[0].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND Rate= " + (dR[1].ToString() != "" ? dR[1].ToString() : "0") + "").Length == 0)
                        {
                            myCmd = new MySqlCommand("Insert Into formgstr1taxpaid (Gstr1Id,POS,Rate,SupplyType,AdvanceAdjustedAmount,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) values (@Gstr1Id,@POS,@Rate,@SupplyType,@AdvanceAdjustedAmount,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt)", cnGST);
                            myCmd.Parameters.AddWithValue("@Gstr1Id", idRet);

                            if (dR[1].ToString() != "")
                            {
                                this.dblRate = dR[1].ToString();
                            }
                            else { this.dblRate = "0"; }
                            // A blank cell counts as 0. A non-numeric cell throws FormatException,
                            // which ends the import at that row. Rows already inserted before that
                            // point are rolled back, and so is the delete.
                            this.dblTaxableVal = Convert.ToDouble((string.IsNullOrEmpty(dR[2].ToString())) ? 0 : dR[2]);

                            // The state code is the first two characters after trimming and
                            // left-padding with '0'. For example, "7" becomes "07" and
                            // "27-Maharashtra" becomes "27".
                            myCmd.Parameters.AddWithValue("@POS", dR[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                            // The first two characters of gstin are compared with the
                            // place-of-supply code. When they match, the supply is intra-state and
                            // the tax is split equally into CGST and SGST. For example, a rate of
                            // 18 on 1000 gives CGST 90 and SGST 90. A gstin shorter than two
                            // characters makes Substring throw.
                            if (this.gstin.ToString().Substring(0, 2).Trim() == (dR[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2)))
                            {
                                myCmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                myCmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(this.dblRate) / 100 * dblTaxableVal / 2);
                                myCmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(this.dblRate) / 100 * dblTaxableVal / 2);
                                myCmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                            }
                            else
                            {
                                // The supply is inter-state, so the full tax goes to IGST. For
                                // example, a rate of 18 on 1000 gives 18 * 1000 / 100 = 180.
                                myCmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                myCmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                myCmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                myCmd.Parameters.AddWithValue("@SupplyType", "INTER");
                            }
                            // Stored as the same text that the duplicate filter used, or "0" for a
                            // blank cell.
                            myCmd.Parameters.AddWithValue("@Rate", this.dblRate);
                            myCmd.Parameters.AddWithValue("@AdvanceAdjustedAmount", dblTaxableVal);
                            // A blank cess cell is stored as 0. Non-numeric text throws and rolls
                            // back the whole sheet.
                            myCmd.Parameters.AddWithValue("@InvCessAmt", Convert.ToDouble((string.IsNullOrEmpty(dR[3].ToString())) ? 0 : dR[3]));
                            myCmd.ExecuteNonQuery();
                        }
                    }
                }

                // Committed only after every sheet row has been processed, so a single bad row
                // leaves the table as it was before the delete.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rollback errors are swallowed so that the logging and the false result below
                // still happen.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // Any failure is logged, and the section tag is appended to strError. The method
                // then returns false, and rows inserted before the failure are rolled back with the
                // delete.
                Logger.DBError(ex, this.prgBar);
                this.strError += "ATADJ,";
                return false;
            }
        }

        /// <summary>
        /// Imports the layout with an applicable-percent column, where column 0 is place of supply,
        /// 1 is applicable percent, 2 is rate, 3 is taxable value and 4 is cess. Header lookup,
        /// replace/append handling, duplicate check and error reporting work as in
        /// ImpGSTR1atadjold, but the cell positions are shifted by one after column 0.
        /// </summary>
        public bool ImpGSTR1atadjWithDP(DataTable atadjMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable atadjTable = new DataTable();
                // Same filter and preconditions as ImpGSTR1atadjold: a column named F1 must exist
                // and at least one row must have it set.
                atadjTable = atadjMainTable.Select("F1 IS NOT NULL").CopyToDataTable();

                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                MySqlCommand myCmd = new MySqlCommand();
                myCmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                myCmd.Parameters.AddWithValue("@ClientId", TPClientID);
                myCmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                Object idRet = myCmd.ExecuteScalar();
                if (idRet == null)
                {
                    myCmd = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    myCmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    myCmd.Parameters.AddWithValue("@GSTIN", gstin);
                    myCmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    myCmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    myCmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    myCmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    myCmd.Parameters.AddWithValue("@AppVersion", "");
                    myCmd.Parameters.AddWithValue("@HashCode", "");
                    myCmd.Parameters.AddWithValue("@AppMode", "");
                    myCmd.Parameters.AddWithValue("@FormName", "GSTR1");
                    idRet = myCmd.ExecuteScalar();
                }

                // The header insert above stays outside this transaction. Only the delete and the
                // inserts below roll back together.
                tx = cnGST.BeginTransaction();
                if (AppendON != true)
                {
                    myCmd = new MySqlCommand("Delete from formgstr1taxpaid  where Gstr1Id=" + idRet + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    myCmd.ExecuteNonQuery();
                }

                string strsql = "Select * from formgstr1taxpaid  where Gstr1Id=" + idRet + "";
                myCmd = new MySqlCommand(strsql, cnGST);
                MySqlDataAdapter adtAtAdjGh = new MySqlDataAdapter(strsql, cnGST);
                DataTable dtAtAdjGh = new DataTable("formgstr1taxpaid");
                adtAtAdjGh.Fill(dtAtAdjGh);

                foreach (DataRow dR in atadjTable.Rows)
                {
                    // Skips the leftover header row at index 0 and the section title and caption
                    // rows, the same way ImpGSTR1atadjold does.
                    if (atadjTable.Rows.IndexOf(dR) >= 1 && dR[0].ToString() != "Summary For Advance Adjusted (11B)" && dR[0].ToString() != "Place Of Supply")
                    {
                        // In this layout the duplicate key uses column 2 as the rate, so a row
                        // matches an existing one by POS and that rate. The percent column takes
                        // no part in the match.
                        if (dtAtAdjGh.Select("POS = '" + dR[0].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND Rate= " + (dR[2].ToString() != "" ? dR[2].ToString() : "0") + "").Length == 0)
                        {
                            myCmd = new MySqlCommand("Insert Into formgstr1taxpaid (Gstr1Id,POS,Rate,SupplyType,AdvanceAdjustedAmount,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,DifferentialPercent) values (@Gstr1Id,@POS,@Rate,@SupplyType,@AdvanceAdjustedAmount,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@DifferentialPercent)", cnGST);
                            myCmd.Parameters.AddWithValue("@Gstr1Id", idRet);

                            if (dR[2].ToString() != "")
                            {
                                this.dblRate = dR[2].ToString();
                            }
                            else { this.dblRate = "0"; }
                            // Taxable value is read from column 3 here, because column 1 holds the
                            // applicable percent.
                            this.dblTaxableVal = Convert.ToDouble((string.IsNullOrEmpty(dR[3].ToString())) ? 0 : dR[3]);
                            // A blank, single-space or "0" cell gives a factor of 1, so the tax
                            // equals the full-rate tax. Any other cell value multiplies the tax as
                            // read. For example, 0.65 with a rate of 18 on 1000 inter-state gives
                            // IGST 180 * 0.65 = 117.
                            double dblApplicablePct = ((dR[1].ToString() == "") || (dR[1].ToString() == " ") || (dR[1].ToString() == "0")) ? 1 : Convert.ToDouble(dR[1]);

                            myCmd.Parameters.AddWithValue("@POS", dR[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                            if (this.gstin.ToString().Substring(0, 2).Trim() == (dR[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2)))
                            {
                                myCmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                // The same factor is applied to each half. For example, a rate of
                                // 18 on 1000 with a factor of 0.65 gives CGST 58.5 and SGST 58.5.
                                myCmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(this.dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                myCmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(this.dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                myCmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                            }
                            else
                            {
                                // The inter-state tax with the factor applied: rate * taxable /
                                // 100 * dblApplicablePct.
                                myCmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                myCmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                myCmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                myCmd.Parameters.AddWithValue("@SupplyType", "INTER");
                            }
                            myCmd.Parameters.AddWithValue("@Rate", this.dblRate);
                            myCmd.Parameters.AddWithValue("@AdvanceAdjustedAmount", dblTaxableVal);
                            // In this layout cess comes from column 4. A blank cell counts as 0.
                            myCmd.Parameters.AddWithValue("@InvCessAmt", Convert.ToDouble((string.IsNullOrEmpty(dR[4].ToString())) ? 0 : dR[4]));

                            // A blank, single-space or "0" differential percent is stored as NULL,
                            // and any other value is stored as a number. The tax amounts above are
                            // computed from the rate reduced by this percent when one is present.
                            if ((dR[1].ToString() == "") || (dR[1].ToString() == " ") || (dR[1].ToString() == "0"))
                            {
                                myCmd.Parameters.AddWithValue("@DifferentialPercent", null);
                            }
                            else
                            {
                                // Stores the cell as a number. Text that is not numeric throws,
                                // and the whole sheet rolls back.
                                myCmd.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble((string.IsNullOrEmpty(dR[1].ToString())) ? 0 : dR[1]));
                            }
                            myCmd.ExecuteNonQuery();
                        }
                    }
                }

                // One commit covers the delete and all inserts of this sheet.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, this.prgBar);
                // Uses the same "ATADJ," tag as ImpGSTR1atadjold, so strError does not show which
                // layout failed.
                this.strError += "ATADJ,";
                return false;
            }
        }

        /// <summary>
        /// Entry point for the amendment sheet. It loads the "atadja" worksheet from wb and passes
        /// the data to the matching layout importer.
        /// </summary>
        public bool ImpGSTR1atadja()
        {
            IWorksheet ws = wb.Worksheets["atadja"];
            // Exports the whole used range, including title and header rows. The importers filter
            // and skip those rows themselves.
            DataTable atadjaTable = ws.ExportDataTable(ws.UsedRange, ExcelExportDataTableOptions.None);


            for (int i = 0; i < atadjaTable.Columns.Count; i++)
            {
                // Renames the columns positionally to F1..Fn, so the filter strings used by the
                // importers do not depend on the header text in the sheet.
                atadjaTable.Columns[i].ColumnName = string.Format("F{0}", i + 1);
            }

            // The layout with an applicable-percent column is recognised when any row has the
            // caption 'Applicable % of Tax Rate' in the fourth column. Otherwise the older layout
            // without that column is assumed.
            if (atadjaTable.Select("F4 = 'Applicable % of Tax Rate'").Length != 0)
            {
                // The bool returned by the chosen importer is not passed on. A failed import shows
                // up only as "ATADJA," in strError.
                this.ImpGSTR1atadjaWithDP(atadjaTable);
            }
            else
            {
                this.ImpGSTR1atadjaold(atadjaTable);
            }

            // Returns true once an importer has been called, whatever that importer returned.
            return true;
        }
        
        /// <summary>
        /// Imports amendments in the layout without an applicable-percent column. Column 0 is
        /// financial year, 1 is original month name, 2 is place of supply, 3 is rate, 4 is taxable
        /// value and 5 is cess. Rows are written to formgstr1taxpaidamedment, keyed by POS, rate
        /// and an original-month code.
        /// </summary>
        public bool ImpGSTR1atadjaold(DataTable atadjaMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable atadjaTable = new DataTable();
                // Filters on F3, the place-of-supply column, rather than F1. Continuation rows
                // with a blank year cell are therefore kept.
                atadjaTable = atadjaMainTable.Select("F3 IS NOT NULL").CopyToDataTable();
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                MySqlCommand myCmd = new MySqlCommand();
                Object idRet;
                // strOriginalMonth and strFinYear live outside the row loop and carry over from
                // one row to the next.
                string strOriginalMonth = "";
                string strFinYear = "";
                myCmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                myCmd.Parameters.AddWithValue("@ClientId", this.TPClientID);
                myCmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                idRet = myCmd.ExecuteScalar();
                if (idRet == null)
                {
                    myCmd = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    myCmd.Parameters.AddWithValue("@ClientId", this.TPClientID);
                    myCmd.Parameters.AddWithValue("@GSTIN", this.gstin);
                    myCmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    myCmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    myCmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    myCmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    myCmd.Parameters.AddWithValue("@AppVersion", "");
                    myCmd.Parameters.AddWithValue("@HashCode", "");
                    myCmd.Parameters.AddWithValue("@AppMode", "");
                    myCmd.Parameters.AddWithValue("@FormName", "GSTR1");
                    idRet = myCmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (AppendON != true)
                {
                    // Replace mode clears the amendment table for this header, keeping rows
                    // flagged 'U', in the same way the ATADJ importers clear formgstr1taxpaid.
                    myCmd = new MySqlCommand("Delete from formgstr1taxpaidamedment  where Gstr1Id=" + idRet + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    myCmd.ExecuteNonQuery();
                }

                // Snapshot of the amendment rows left after the optional delete. It is used only
                // for the duplicate check and is not updated by the inserts.
                string strsql = "Select * from formgstr1taxpaidamedment  where Gstr1Id=" + idRet + "";
                myCmd = new MySqlCommand(strsql, cnGST);
                MySqlDataAdapter adtAtAdjGh = new MySqlDataAdapter(strsql, cnGST);
                DataTable dtAtAdjGh = new DataTable("formgstr1taxpaidamedment");
                adtAtAdjGh.Fill(dtAtAdjGh);

                foreach (DataRow dR in atadjaTable.Rows)
                {
                    // Skips the leftover header at index 0, any summary title row, and the caption
                    // row whose third cell is "Original Place Of Supply".
                    if (atadjaTable.Rows.IndexOf(dR) >= 1 && dR[0].ToString().StartsWith("Summary For Amendement Of Adjustment Advances") != true && dR[2].ToString() != "Original Place Of Supply")
                    {
                            // Detects whether the original month text starts with January,
                            // February or March. In a financial year written as "2017-18", those
                            // months fall in the second calendar year.
                            MatchCollection matchedmonths = Regex.Matches(dR[1].ToString(), "^(?i)(jan(uary)?|feb(ruary)?|mar(ch)?)", RegexOptions.IgnoreCase);
                            // strFinYear is declared outside the loop. A row with an empty year
                            // cell therefore reuses the financial year of the previous data row,
                            // or "" if there has been none.
                            if (!string.IsNullOrEmpty(dR[0].ToString()))
                            {
                                strFinYear = dR[0].ToString();
                            }
                            if (!string.IsNullOrEmpty(strFinYear))
                            {
                                if (matchedmonths.Count > 0)
                                {
                                    // For a January to March month the year is "20" followed by
                                    // the part after the dash. For example, "2017-18" gives
                                    // "2018". A year cell without a dash makes Split(...)[1]
                                    // throw, and the import rolls back.
                                    strOriginalMonth = "20" + strFinYear.Split('-')[1];
                                }
                                else
                                {
                                    // For April to December the year is the part before the dash.
                                    // For example, "2017-18" gives "2017".
                                    strOriginalMonth = strFinYear.Split('-')[0];
                                }
                            }

                            string txtMonth = "";
                            DateTime date = new DateTime(2017, 1, 1);
                            // Finds the month number by comparing the cell, in upper case, with
                            // each abbreviated month name of the current culture. For example,
                            // "February" starts with "FEB", so with "2017-18" txtMonth becomes
                            // "02" + "2018" = "022018". If no name matches, txtMonth stays "".
                            for (int loopMonth = 1; loopMonth <= 12; loopMonth++)
                            {
                                date = new DateTime(2017, loopMonth, 1);
                                if (dR[1].ToString().ToUpper().StartsWith(date.ToString("MMM").ToUpper()) == true)
                                {
                                    txtMonth = loopMonth.ToString().PadLeft(2, '0') + strOriginalMonth;
                                    break;
                                }
                            }

                        // Duplicates are matched on POS, rate and the original-month code. The
                        // same POS and rate can therefore appear once for each original month.
                        if (dtAtAdjGh.Select("POS = '" + dR[2].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND Rate= " + (dR[3].ToString() != "" ? dR[3].ToString() : "0") + " AND OriginalMonth = '" + txtMonth + "'").Length == 0)
                        {
                            myCmd = new MySqlCommand("Insert Into formgstr1taxpaidamedment (Gstr1Id,OriginalMonth,POS,Rate,SupplyType,AdvanceAdjustedAmount,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) values (@Gstr1Id,@OriginalMonth,@POS,@Rate,@SupplyType,@AdvanceAdjustedAmount,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt)", cnGST);
                            myCmd.Parameters.AddWithValue("@Gstr1Id", idRet);
                            // Stores the month-and-year code built above, for example "022018". It
                            // is "" when the month text matched no month name.
                            myCmd.Parameters.AddWithValue("@OriginalMonth", txtMonth);
                            if (dR[3].ToString() != "")
                            {
                                this.dblRate = dR[3].ToString();
                            }
                            else { this.dblRate = "0"; }

                            this.dblTaxableVal = Convert.ToDouble((string.IsNullOrEmpty(dR[4].ToString())) ? 0 : dR[4]);

                            myCmd.Parameters.AddWithValue("@POS", dR[2].ToString().Trim().PadLeft(2, '0').Substring(0, 2));

                            // The split into intra-state and inter-state tax works as in the ATADJ
                            // importers, with the place of supply read from column 2.
                            if (this.gstin.ToString().Substring(0, 2).Trim() == (dR[2].ToString().Trim().PadLeft(2, '0').Substring(0, 2)))
                            {
                                myCmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                myCmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(this.dblRate) / 100 * dblTaxableVal / 2);
                                myCmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(this.dblRate) / 100 * dblTaxableVal / 2);
                                myCmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                            }
                            else
                            {
                                myCmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                myCmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                myCmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                myCmd.Parameters.AddWithValue("@SupplyType", "INTER");
                            }
                            myCmd.Parameters.AddWithValue("@Rate", this.dblRate);
                            myCmd.Parameters.AddWithValue("@AdvanceAdjustedAmount", dblTaxableVal);
                            // In this layout cess comes from column 5. A blank cell counts as 0.
                            myCmd.Parameters.AddWithValue("@InvCessAmt", Convert.ToDouble((string.IsNullOrEmpty(dR[5].ToString())) ? 0 : dR[5]));
                            myCmd.ExecuteNonQuery();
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
                // A failure in either amendment importer appends "ATADJA,". This is the only
                // signal ImpGSTR1atadja can see.
                this.strError += "ATADJA,";
                return false;
            }
        }

        /// <summary>
        /// Imports amendments in the layout with an applicable-percent column. Column 0 is
        /// financial year, 1 is month, 2 is place of supply, 3 is applicable percent, 4 is rate, 5
        /// is taxable value and 6 is cess. Month-code building, the duplicate check and the tax
        /// split follow ImpGSTR1atadjaold, with the tax scaled by the percent factor.
        /// </summary>
        public bool ImpGSTR1atadjaWithDP(DataTable atadjaMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable atadjaTable = new DataTable();
                // Keeps rows with a place of supply. A blank year cell reuses the previous row's
                // financial year through strFinYear.
                atadjaTable = atadjaMainTable.Select("F3 IS NOT NULL").CopyToDataTable();
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                MySqlCommand myCmd = new MySqlCommand();
                Object idRet;
                string strOriginalMonth = "";
                string strFinYear = "";
                myCmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                myCmd.Parameters.AddWithValue("@ClientId", this.TPClientID);
                myCmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                idRet = myCmd.ExecuteScalar();
                if (idRet == null)
                {
                    myCmd = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    myCmd.Parameters.AddWithValue("@ClientId", this.TPClientID);
                    myCmd.Parameters.AddWithValue("@GSTIN", this.gstin);
                    myCmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    myCmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    myCmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    myCmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    myCmd.Parameters.AddWithValue("@AppVersion", "");
                    myCmd.Parameters.AddWithValue("@HashCode", "");
                    myCmd.Parameters.AddWithValue("@AppMode", "");
                    myCmd.Parameters.AddWithValue("@FormName", "GSTR1");
                    idRet = myCmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (AppendON != true)
                {
                    myCmd = new MySqlCommand("Delete from formgstr1taxpaidamedment  where Gstr1Id=" + idRet + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    myCmd.ExecuteNonQuery();
                }

                string strsql = "Select * from formgstr1taxpaidamedment  where Gstr1Id=" + idRet + "";
                myCmd = new MySqlCommand(strsql, cnGST);
                MySqlDataAdapter adtAtAdjGh = new MySqlDataAdapter(strsql, cnGST);
                DataTable dtAtAdjGh = new DataTable("formgstr1taxpaidamedment");
                adtAtAdjGh.Fill(dtAtAdjGh);

                foreach (DataRow dR in atadjaTable.Rows)
                {
                    if (atadjaTable.Rows.IndexOf(dR) >= 1 && dR[0].ToString().StartsWith("Summary For Amendement Of Adjustment Advances") != true && dR[2].ToString() != "Original Place Of Supply")
                    {
                            // Same January to March test as ImpGSTR1atadjaold. It picks the second
                            // year of the financial year for those months.
                            MatchCollection matchedmonths = Regex.Matches(dR[1].ToString(), "^(?i)(jan(uary)?|feb(ruary)?|mar(ch)?)", RegexOptions.IgnoreCase);
                            if (!string.IsNullOrEmpty(dR[0].ToString()))
                            {
                                strFinYear = dR[0].ToString();
                            }
                            if (!string.IsNullOrEmpty(strFinYear))
                            {
                                if (matchedmonths.Count > 0)
                                {
                                    strOriginalMonth = "20" + strFinYear.Split('-')[1];
                                }
                                else
                                {
                                    strOriginalMonth = strFinYear.Split('-')[0];
                                }
                            }

                            string txtMonth = "";
                            DateTime date = new DateTime(2017, 1, 1);
                            for (int loopMonth = 1; loopMonth <= 12; loopMonth++)
                            {
                                date = new DateTime(2017, loopMonth, 1);
                                if (dR[1].ToString().ToUpper().StartsWith(date.ToString("MMM").ToUpper()) == true)
                                {
                                    txtMonth = loopMonth.ToString().PadLeft(2, '0') + strOriginalMonth;
                                    break;
                                }
                            }

                        // The duplicate key is POS, the rate from column 4, and the original-month
                        // code. The percent column is not part of the key.
                        if (dtAtAdjGh.Select("POS = '" + dR[2].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND Rate= " + (dR[4].ToString() != "" ? dR[4].ToString() : "0") + " AND OriginalMonth = '" + txtMonth + "'").Length == 0)
                        {
                            myCmd = new MySqlCommand("Insert Into formgstr1taxpaidamedment (Gstr1Id,OriginalMonth,POS,Rate,SupplyType,AdvanceAdjustedAmount,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,DifferentialPercent) values (@Gstr1Id,@OriginalMonth,@POS,@Rate,@SupplyType,@AdvanceAdjustedAmount,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@DifferentialPercent)", cnGST);
                            myCmd.Parameters.AddWithValue("@Gstr1Id", idRet);
                            myCmd.Parameters.AddWithValue("@OriginalMonth", txtMonth);
                            if (dR[4].ToString() != "")
                            {
                                this.dblRate = dR[4].ToString();
                            }
                            else { this.dblRate = "0"; }

                            this.dblTaxableVal = Convert.ToDouble((string.IsNullOrEmpty(dR[5].ToString())) ? 0 : dR[5]);
                            // A blank, single-space or "0" percent cell gives a factor of 1, and
                            // any other value scales both tax branches below. For example, 0.65
                            // with a rate of 12 on 500 inter-state gives IGST 60 * 0.65 = 39.
                            double dblApplicablePct = ((dR[3].ToString() == "") || (dR[3].ToString() == " ") || (dR[3].ToString() == "0")) ? 1 : Convert.ToDouble(dR[3]);

                            myCmd.Parameters.AddWithValue("@POS", dR[2].ToString().Trim().PadLeft(2, '0').Substring(0, 2));

                            // Same-state check on the first two characters of gstin. For example,
                            // a rate of 12 on 500 with a factor of 1 gives CGST 30 and SGST 30.
                            if (this.gstin.ToString().Substring(0, 2).Trim() == (dR[2].ToString().Trim().PadLeft(2, '0').Substring(0, 2)))
                            {
                                myCmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                myCmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(this.dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                myCmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(this.dblRate) / 100 * dblTaxableVal / 2 * dblApplicablePct);
                                myCmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                            }
                            else
                            {
                                myCmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100 * dblApplicablePct);
                                myCmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                myCmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                myCmd.Parameters.AddWithValue("@SupplyType", "INTER");
                            }
                            myCmd.Parameters.AddWithValue("@Rate", this.dblRate);
                            myCmd.Parameters.AddWithValue("@AdvanceAdjustedAmount", dblTaxableVal);
                            myCmd.Parameters.AddWithValue("@InvCessAmt", Convert.ToDouble((string.IsNullOrEmpty(dR[6].ToString())) ? 0 : dR[6]));

                            // A blank, single-space or "0" cell stores NULL. Any other value is
                            // stored as a number and must parse, otherwise the import rolls back.
                            if ((dR[3].ToString() == "") || (dR[3].ToString() == " ") || (dR[3].ToString() == "0"))
                            {
                                myCmd.Parameters.AddWithValue("@DifferentialPercent", null);
                            }
                            else
                            {
                                myCmd.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble((string.IsNullOrEmpty(dR[3].ToString())) ? 0 : dR[3]));
                            }
                            myCmd.ExecuteNonQuery();
                        }
                    }
                }

                // A single commit makes the delete and all amendment inserts permanent together.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, this.prgBar);
                this.strError += "ATADJA,";
                return false;
            }
        }
    }
}
