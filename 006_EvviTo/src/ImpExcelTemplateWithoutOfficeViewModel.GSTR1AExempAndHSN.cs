/*
 * Imports GSTR-1A nil-rated and exempt supplies and HSN summary sheets from the open workbook wb
 * into MySQL tables linked to the client's saved FormGstr1 header row. Each import method that
 * writes rows reads its sheet into a DataTable and renames the columns F1, F2, ... by position. It
 * then finds or creates the header row for TPClientID and filingPeriod and, inside a transaction,
 * optionally clears earlier rows (unless AppendON) before inserting the new ones. ImpGSTR1Ahsn
 * picks one of three HSN layouts from the sheet's header and the filing period. Those methods
 * share cnGST, which is opened on demand and left open; on failure they roll back, log, append a
 * tag to strError and return false.
 */
using Caliburn.Micro;
using MySql.Data.MySqlClient;
using Syncfusion.XlsIO;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls;

namespace EvviTo
{    
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// Imports the "exemp" sheet into formgstr1nilsupply, one row per sheet line whose first
        /// cell starts with "INT" and that has a positive amount. Returns true after commit; any
        /// exception, including a sheet with no non-empty first cell, ends in the catch block and
        /// returns false.
        /// </summary>
        public bool ImpGSTR1Aexemp()
        {
            // Declared outside the try so the catch block can roll back; it stays null when the
            // failure comes before BeginTransaction, which the null check there covers.
            MySqlTransaction tx = null;
            try
            {
                Syncfusion.XlsIO.IWorksheet worksheet = wb.Worksheets["exemp"];
                // With ExcelExportDataTableOptions.None the first used row is not taken as column
                // headers, so headings arrive as ordinary data rows and are filtered out later by
                // their content.
                System.Data.DataTable sheetTable = worksheet.ExportDataTable(worksheet.UsedRange, ExcelExportDataTableOptions.None);
                System.Data.DataTable hsnTable;

                // Columns are renamed F1, F2, ... by position so the filter strings below can name
                // them whatever the export assigned; F1 is the sheet's first used column.
                for (int icol = 0; icol < sheetTable.Columns.Count; icol++)
                {
                    sheetTable.Columns[icol].ColumnName = $"F{icol + 1}";
                }

                hsnTable = new System.Data.DataTable();
                // Keeps only rows with a first cell. CopyToDataTable throws when no row matches,
                // which sends an empty sheet to the catch block.
                hsnTable = sheetTable.Select("F1 IS NOT NULL").CopyToDataTable();

                // cnGST is shared by the class; it is opened here only when closed and is not
                // closed at the end, so later imports reuse the open connection.
                if (cnGST.State == System.Data.ConnectionState.Closed)
                { cnGST.Open(); }                

                MySqlCommand cmdQry = new MySqlCommand();

                // Finds the saved GSTR1A header for this client and period; with several matches
                // ExecuteScalar returns the first row, so ordering by Gstr1Id picks the lowest id.
                // A null filingPeriod is sent as "" for the lookup.
                cmdQry = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmdQry.Parameters.AddWithValue("@ClientId", TPClientID);
                cmdQry.Parameters.AddWithValue("@FilingPeriod", filingPeriod ?? "");

                // Null here means no header row exists yet for this client, period and form.
                var gstr1Id = cmdQry.ExecuteScalar();
                

                /*Stepp 2: Create New GST in FormGSTR1*/
                if (gstr1Id == null)
                {
                    // When no header exists, one is inserted with zero turnovers and blank version
                    // fields, and the trailing Select LAST_INSERT_ID() makes ExecuteScalar return
                    // the new id. This runs before BeginTransaction, so the header insert is not
                    // part of the transaction started below.
                    cmdQry = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) "
                                                + "Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);

                    cmdQry.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmdQry.Parameters.AddWithValue("@GSTIN", gstin);
                    cmdQry.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmdQry.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmdQry.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmdQry.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmdQry.Parameters.AddWithValue("@AppVersion", "");
                    cmdQry.Parameters.AddWithValue("@HashCode", "");
                    cmdQry.Parameters.AddWithValue("@AppMode", "");
                    cmdQry.Parameters.AddWithValue("@FormName", "GSTR1A");

                    gstr1Id = cmdQry.ExecuteScalar();
                }


                // The transaction starts only after gstr1Id is known, because the delete and every
                // insert that follow are keyed on it.
                tx = cnGST.BeginTransaction();
                // In replace mode all nil-supply rows of this header are removed first, so the
                // sheet becomes the whole content; with AppendON the new rows are added beside
                // those already stored.
                if (this.AppendON == false)
                {
                    cmdQry = new MySqlCommand("Delete from formgstr1nilsupply  where Gstr1Id=" + gstr1Id + "", cnGST);
                    cmdQry.ExecuteNonQuery();
                }

                // Every kept row is visited, headings included; the "INT" prefix test below is
                // what separates data lines.
                foreach (System.Data.DataRow row in hsnTable.Rows)
                {                    
                    int rowPOS = hsnTable.Rows.IndexOf(row);

                    // ToUpper makes the prefix test case-insensitive, so both "Inter-State" and
                    // "Intra-State" lines pass while heading and other lines that start
                    // differently are ignored.
                    if (row[0].ToString().ToUpper().StartsWith("INT"))
                    {
                        if (Convert.ToDouble(string.IsNullOrEmpty((row[1].ToString())) ? 0 : row[1]) <= 0 && Convert.ToDouble(string.IsNullOrEmpty((row[2].ToString())) ? 0 : row[2]) <= 0 && Convert.ToDouble(string.IsNullOrEmpty((row[3].ToString())) ? 0 : row[3]) <= 0)
                        {
                            continue;
                        }
                        else
                        {
                            cmdQry = new MySqlCommand(@"Insert Into formgstr1nilsupply (Gstr1Id,SupplyType,NilRatedOutSuppAmount,ExemptedOutSuppAmount,NonGstOutSuppAmount) 
								values (@Gstr1Id,@SupplyType,@NilRatedOutSuppAmount,@ExemptedOutSuppAmount,@NonGstOutSuppAmount)", cnGST);
                            cmdQry.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                            // These tests are case-sensitive and match the full leading text; any
                            // other line that passed the "INT" test is stored with an empty
                            // SupplyType. Example: "Intra-State supplies to unregistered persons"
                            // with cells 0, 1500 and blank stores INTRAB2C with amounts 0, 1500
                            // and 0.
                            if (row[0].ToString().StartsWith("Inter-State supplies to registered persons"))
                            {
                                cmdQry.Parameters.AddWithValue("@SupplyType", "INTRB2B");
                            }
                            else if (row[0].ToString().StartsWith("Intra-State supplies to registered persons"))
                            {
                                cmdQry.Parameters.AddWithValue("@SupplyType", "INTRAB2B");
                            }
                            else if (row[0].ToString().StartsWith("Inter-State supplies to unregistered persons"))
                            {
                                cmdQry.Parameters.AddWithValue("@SupplyType", "INTRB2C");
                            }
                            else if (row[0].ToString().StartsWith("Intra-State supplies to unregistered persons"))
                            {
                                cmdQry.Parameters.AddWithValue("@SupplyType", "INTRAB2C");
                            }
                            else
                            {
                                cmdQry.Parameters.AddWithValue("@SupplyType", "");
                            }
                            cmdQry.Parameters.AddWithValue("@NilRatedOutSuppAmount", Convert.ToDouble(string.IsNullOrEmpty((row[1].ToString())) ? 0 : row[1]));
                            cmdQry.Parameters.AddWithValue("@ExemptedOutSuppAmount", Convert.ToDouble(string.IsNullOrEmpty((row[2].ToString())) ? 0 : row[2]));
                            cmdQry.Parameters.AddWithValue("@NonGstOutSuppAmount", Convert.ToDouble(string.IsNullOrEmpty((row[3].ToString())) ? 0 : row[3]));
                            cmdQry.ExecuteNonQuery();
                        }
                    }
                }

                // Commit happens only after every qualifying line has been inserted, so one
                // failing line leaves none of this sheet's rows committed.
                tx.Commit();
                return true;
            }
            catch(Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // Failures are logged and the sheet tag appended to strError, so the caller can
                // list every failed sheet. The delete and the rows inserted before the error are
                // rolled back.
                Logger.DBError(ex, prgBar);
                strError += "EXEMP,";
                return false;
            }
        }

        /// <summary>
        /// Chooses the HSN import layout: if any row has "Rate" in column F6 the sheet carries a
        /// rate column and the filing period picks the pre- or post-May 2021 handling; otherwise
        /// the no-rate layout is used. It returns true whatever the chosen import returns, so a
        /// failure shows only in strError. The export here sits outside any try block, so its
        /// exceptions reach the caller.
        /// </summary>
        public bool ImpGSTR1Ahsn()
        {
            Syncfusion.XlsIO.IWorksheet worksheet = wb.Worksheets["hsn"];
            System.Data.DataTable sheetTable = worksheet.ExportDataTable(worksheet.UsedRange, ExcelExportDataTableOptions.None);

            // The renamed table is passed to the layout methods, which filter and read it by these
            // F names.
            for (int icol=0;icol < sheetTable.Columns.Count;icol++)
            {
                sheetTable.Columns[icol].ColumnName = $"F{icol + 1}";
            }

            // Select returns every row whose F6 cell equals "Rate"; any count other than zero
            // selects one of the rate layouts.
            if (sheetTable.Select("F6 = 'Rate'").Length != 0)
            {
                // A null or empty period cannot be parsed, so it falls back to the pre-May 2021
                // layout.
                if (!string.IsNullOrEmpty(filingPeriod)) {
                    // filingPeriod is read as two month digits followed by the year. Example:
                    // "052021" gives month 5 and year 2021, so the May 2021 layout is used;
                    // "042021" uses the earlier one; "012022" has year 2022 > 2021 and uses the
                    // May 2021 layout whatever the month. A period too short or not numeric throws
                    // here.
                    if ((Convert.ToInt16(filingPeriod.Substring(0, 2)) > 4 && Convert.ToInt16(filingPeriod.Substring(2)) == 2021) || Convert.ToInt16(filingPeriod.Substring(2)) > 2021)
                        ImpGSTR1AhsnWithRateFromMay2021(sheetTable);
                    else
                        ImpGSTR1AhsnWithRateBeforeMay2021(sheetTable);
                }
                else
                    ImpGSTR1AhsnWithRateBeforeMay2021(sheetTable);
            }               
            else
            {
                ImpGSTR1AhsnWithoutRate(sheetTable);
            }

            return true;
        }

        /// <summary>
        /// Imports an HSN sheet with a rate column in the older layout. Rows are grouped by HSN
        /// code, description and unit, each group's amounts are summed, and one formgstr1hsnsummary
        /// row is inserted per group not already stored. The rate in F6 is not read; F7 to F11 hold
        /// taxable value, IGST, CGST, SGST and cess.
        /// </summary>
        public bool ImpGSTR1AhsnWithRateBeforeMay2021(System.Data.DataTable hsnMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                System.Data.DataTable hsnTable = new System.Data.DataTable();
                // Drops rows without a unit and the heading row whose unit cell reads "UQC". An
                // empty result throws in CopyToDataTable and is reported as an HSN failure.
                hsnTable = hsnMainTable.Select("F3 IS NOT NULL AND F3 <> 'UQC'").CopyToDataTable();

                if (cnGST.State == System.Data.ConnectionState.Closed)
                { cnGST.Open(); }

                MySqlCommand cmdQry = new MySqlCommand();
                cmdQry = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmdQry.Parameters.AddWithValue("@ClientId", TPClientID);
                cmdQry.Parameters.AddWithValue("@FilingPeriod", filingPeriod ?? "");

                var gstr1Id = cmdQry.ExecuteScalar();                

                double qty = 0;
                double totVal = 0;
                double HSNtotVal = 0;
                double IGSTAmt = 0;
                double CGSTAmt = 0;
                double SGSTAmt = 0;
                double InvCessAmt = 0;
                // cnt becomes the SNo of each inserted row; it increases for every group, skipped
                // ones included, so stored SNo values can have gaps (three groups with the second
                // skipped give 1 and 3).
                int cnt = 0;

                /*Stepp 2: Create New GST in FormGSTR1*/
                if (gstr1Id == null)
                {
                    cmdQry = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) "
                                                + "Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);

                    cmdQry.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmdQry.Parameters.AddWithValue("@GSTIN", gstin);
                    cmdQry.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmdQry.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmdQry.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmdQry.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmdQry.Parameters.AddWithValue("@AppVersion", "");
                    cmdQry.Parameters.AddWithValue("@HashCode", "");
                    cmdQry.Parameters.AddWithValue("@AppMode", "");
                    cmdQry.Parameters.AddWithValue("@FormName", "GSTR1A");

                    gstr1Id = cmdQry.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (this.AppendON == false)
                {
                    // Replace mode deletes this header's HSN rows except those whose ctlUploadFlag
                    // is 'U'; the kept rows then take part in the duplicate check below, as do all
                    // stored rows when AppendON is true.
                    cmdQry = new MySqlCommand("Delete from formgstr1hsnsummary  where Gstr1Id=" + gstr1Id + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdQry.ExecuteNonQuery();
                }
                string strFormGstr1HSNQry = "Select * from formgstr1hsnsummary  where Gstr1Id=" + gstr1Id + "";
                cmdQry = new MySqlCommand(strFormGstr1HSNQry, cnGST);
                // Stored HSN rows are read once, after the delete; rows inserted during the loop
                // are not added to tblFormGstr1HSN, so only rows stored before this import can
                // cause a skip.
                MySqlDataAdapter adpGstr1HSN = new MySqlDataAdapter(strFormGstr1HSNQry, cnGST);
                System.Data.DataTable tblFormGstr1HSN = new System.Data.DataTable("formgstr1hsnsummary");
                adpGstr1HSN.Fill(tblFormGstr1HSN);

                // Trimming HSN code and description first makes " 1001" and "1001" fall into one
                // group and match both the stored rows and the sum filter below.
                foreach (System.Data.DataRow r in hsnTable.Rows)
                {
                    r[0] = r[0].ToString().Trim();
                    r[1] = r[1].ToString().Trim();
                }

                // ToTable(true, ...) returns the distinct combinations of HSN (F1), description
                // (F2) and unit (F3); a DBNull cell is part of a combination and reads as ""
                // through ToString.
                foreach (System.Data.DataRow grp in hsnTable.DefaultView.ToTable(true, "F1", "F2","F3").Rows)
                {
                    qty = 0;
                    totVal = 0;
                    HSNtotVal = 0;
                    IGSTAmt = 0;
                    CGSTAmt = 0;
                    SGSTAmt = 0;
                    InvCessAmt = 0;
                    cnt += 1;

                    // Without an HSN code, a stored row with the same description and unit counts
                    // as a duplicate; with a code, any stored row with that code does, whatever
                    // its description or unit. Quotes are doubled for the filter syntax. Example:
                    // a stored HsnSac "1001" makes every sheet group with code 1001 skip.
                    if (string.IsNullOrEmpty(grp[0].ToString()))
                    {
                        // A unit such as "KGS-KILOGRAMS" is compared as "KGS", the same short form
                        // that is stored on insert.
                        if (grp[2].ToString().Contains("-"))
                        {
                            if (tblFormGstr1HSN.Select("Description = '" + grp[1].ToString().Replace("'", "''") + "' AND UnitOfMeasure= '" + grp[2].ToString().Split('-')[0].Replace("'", "''") + "'").Length == 0)
                            {
                            }
                            else
                            { continue; }
                        }
                        else
                        {
                            if (tblFormGstr1HSN.Select("Description = '" + grp[1].ToString().Replace("'", "''") + "' AND UnitOfMeasure= '" + grp[2].ToString().Replace("'", "''") + "'").Length == 0)
                            {
                            }
                            else
                            { continue; }
                        }
                        
                    }else
                    { 
                        if (tblFormGstr1HSN.Select("HsnSac = '" + grp[0].ToString().Replace("'", "''") + "'").Length == 0)
                        {
                        }
                        else
                        { continue; }
                    }

                    // Isnull(...,'') on each column lets blank cells match the "" that a DBNull
                    // group value yields, so groups with a missing code or description still
                    // collect their rows. Example: two rows 1001 / Rice / KGS-KILOGRAMS with
                    // quantity 10 and 5 and taxable 1000 and 500 give quantity 15 and taxable
                    // 1500.
                    foreach (System.Data.DataRow r in hsnTable.Select("Isnull(F1,'')= '" + grp[0].ToString().Replace("'", "''") + "' AND Isnull(F2,'')= '" + grp[1].ToString().Replace("'", "''") + "' AND Isnull(F3,'')= '" + grp[2].ToString().Replace("'", "''") + "'"))
                    {
                        // Blank cells count as 0; text that is not a number throws and ends the
                        // whole sheet in the catch block.
                        qty += Convert.ToDouble(string.IsNullOrEmpty((r["F4"].ToString())) ? 0 : r["F4"]);
                        totVal += Convert.ToDouble(string.IsNullOrEmpty((r["F5"].ToString())) ? 0 : r["F5"]);
                        HSNtotVal += Convert.ToDouble(string.IsNullOrEmpty((r["F7"].ToString())) ? 0 : r["F7"]);
                        IGSTAmt += Convert.ToDouble(string.IsNullOrEmpty((r["F8"].ToString())) ? 0 : r["F8"]);
                        CGSTAmt += Convert.ToDouble(string.IsNullOrEmpty((r["F9"].ToString())) ? 0 : r["F9"]);
                        SGSTAmt += Convert.ToDouble(string.IsNullOrEmpty((r["F10"].ToString())) ? 0 : r["F10"]);
                        InvCessAmt += Convert.ToDouble(string.IsNullOrEmpty((r["F11"].ToString())) ? 0 : r["F11"]);
                    }

                    cmdQry = new MySqlCommand(@"Insert Into formgstr1hsnsummary (Gstr1Id,SNo,HsnSac,Description,UnitOfMeasure,Quantity,TotalValue,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) 
								values (@Gstr1Id,@SNo,@HsnSac,@Description,@UnitOfMeasure,@Quantity,@TotalValue,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt)", cnGST);
                    cmdQry.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                    cmdQry.Parameters.AddWithValue("@HsnSac", grp[0]);
                    cmdQry.Parameters.AddWithValue("@SNo", cnt);
                    // Descriptions longer than 30 characters are cut to their first 30.
                    if (grp[1].ToString().Length > 30)
                    { cmdQry.Parameters.AddWithValue("@Description", grp[1].ToString().Substring(0, 30)); }
                    else
                    { cmdQry.Parameters.AddWithValue("@Description", grp[1].ToString()); }

                    // Only the unit code before the first '-' is stored; a unit without '-' is
                    // stored whole.
                    cmdQry.Parameters.AddWithValue("@UnitOfMeasure", grp[2].ToString().Split('-')[0]);
                    cmdQry.Parameters.AddWithValue("@Quantity", qty);
                    cmdQry.Parameters.AddWithValue("@TotalValue", totVal);
                    cmdQry.Parameters.AddWithValue("@TaxableValue", HSNtotVal);
                    cmdQry.Parameters.AddWithValue("@IGSTAmt", IGSTAmt);
                    cmdQry.Parameters.AddWithValue("@CGSTAmt", CGSTAmt);
                    cmdQry.Parameters.AddWithValue("@SGSTAmt", SGSTAmt);
                    cmdQry.Parameters.AddWithValue("@InvCessAmt", InvCessAmt);
                    cmdQry.ExecuteNonQuery();
                }

                // The commit follows the last group, so one failing group leaves none of this
                // sheet's HSN rows committed.
                tx.Commit();
                return true;
            }
            catch(Exception ex)
            {
                // All three HSN layouts append the same "HSN," tag, so strError does not tell
                // which layout failed.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError += "HSN,";
                return false;
            }
        }

        /// <summary>
        /// Imports an HSN sheet without a rate column. Grouping, the skip check and the insert
        /// follow the older rate layout, but amounts sit one column earlier: F6 taxable value, F7
        /// IGST, F8 CGST, F9 SGST, F10 cess. HSN code and description are not trimmed here, so
        /// cells differing only by spaces form separate groups.
        /// </summary>
        public bool ImpGSTR1AhsnWithoutRate(System.Data.DataTable hsnMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                System.Data.DataTable hsnTable = new System.Data.DataTable();
                // Same filter as the older rate layout: the heading row carries "UQC" as its unit.
                hsnTable = hsnMainTable.Select("F3 IS NOT NULL AND F3 <> 'UQC'").CopyToDataTable();

                if (cnGST.State == System.Data.ConnectionState.Closed)
                { cnGST.Open(); }

                MySqlCommand cmdQry = new MySqlCommand();
                cmdQry = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmdQry.Parameters.AddWithValue("@ClientId", TPClientID);
                cmdQry.Parameters.AddWithValue("@FilingPeriod", filingPeriod ?? "");

                var gstr1Id = cmdQry.ExecuteScalar();

                /*Stepp 2: Create New GST in FormGSTR1*/
                if (gstr1Id == null)
                {
                    cmdQry = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) "
                                                + "Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);

                    cmdQry.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmdQry.Parameters.AddWithValue("@GSTIN", gstin);
                    cmdQry.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmdQry.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmdQry.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmdQry.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmdQry.Parameters.AddWithValue("@AppVersion", "");
                    cmdQry.Parameters.AddWithValue("@HashCode", "");
                    cmdQry.Parameters.AddWithValue("@AppMode", "");
                    cmdQry.Parameters.AddWithValue("@FormName", "GSTR1A");

                    gstr1Id = cmdQry.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (this.AppendON == false)
                {
                    // Rows flagged 'U' survive this delete and then block re-import of groups that
                    // match them.
                    cmdQry = new MySqlCommand("Delete from formgstr1hsnsummary  where Gstr1Id=" + gstr1Id + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdQry.ExecuteNonQuery();
                }

                string strFormGstr1HSNQry = "Select * from formgstr1hsnsummary  where Gstr1Id=" + gstr1Id + "";
                cmdQry = new MySqlCommand(strFormGstr1HSNQry, cnGST);
                MySqlDataAdapter adpGstr1HSN = new MySqlDataAdapter(strFormGstr1HSNQry, cnGST);
                System.Data.DataTable tblFormGstr1HSN = new System.Data.DataTable("formgstr1hsnsummary");
                // Read after the delete, so only rows kept by it, or all rows when AppendON is
                // true, can cause a skip.
                adpGstr1HSN.Fill(tblFormGstr1HSN);

                double qty = 0;
                double totVal = 0;
                double HSNtotVal = 0;
                double IGSTAmt = 0;
                double CGSTAmt = 0;
                double SGSTAmt = 0;
                double InvCessAmt = 0;
                int cnt = 0;

                foreach (System.Data.DataRow grp in hsnTable.DefaultView.ToTable(true, "F1", "F2", "F3").Rows)
                {
                    qty = 0;
                    totVal = 0;
                    HSNtotVal = 0;
                    IGSTAmt = 0;
                    CGSTAmt = 0;
                    SGSTAmt = 0;
                    InvCessAmt = 0;
                    cnt += 1;

                    // A group without HSN code is matched on description and short unit; a group
                    // with a code is matched on the code alone.
                    if (string.IsNullOrEmpty(grp[0].ToString()))
                    {
                        if (grp[2].ToString().Contains("-"))
                        {
                            if (tblFormGstr1HSN.Select("Description = '" + grp[1].ToString().Replace("'", "''") + "' AND UnitOfMeasure= '" + grp[2].ToString().Split('-')[0].Replace("'", "''") + "'").Length == 0)
                            {
                            }
                            else
                            { continue; }
                        }
                        else
                        {
                            if (tblFormGstr1HSN.Select("Description = '" + grp[1].ToString().Replace("'", "''") + "' AND UnitOfMeasure= '" + grp[2].ToString().Replace("'", "''") + "'").Length == 0)
                            {
                            }
                            else
                            { continue; }
                        }
                    }
                    else
                    { 
                        if (tblFormGstr1HSN.Select("HsnSac = '" + grp[0].ToString().Replace("'", "''") + "'").Length == 0)
                        {
                        }
                        else
                        { continue; }
                    }

                    // Example: two rows with the same code, description and unit and F6 values 200
                    // and 300 give TaxableValue 500.
                    foreach (System.Data.DataRow r in hsnTable.Select("Isnull(F1,'')= '" + grp[0].ToString().Replace("'", "''") + "' AND Isnull(F2,'')= '" + grp[1].ToString().Replace("'", "''") + "' AND Isnull(F3,'')= '" + grp[2].ToString().Replace("'", "''") + "'"))
                    {
                        qty += Convert.ToDouble(string.IsNullOrEmpty(r["F4"].ToString()) ? 0 : r["F4"]);
                        totVal += Convert.ToDouble(string.IsNullOrEmpty(r["F5"].ToString()) ? 0 : r["F5"]);
                        HSNtotVal += Convert.ToDouble(string.IsNullOrEmpty(r["F6"].ToString()) ? 0 : r["F6"]);
                        IGSTAmt += Convert.ToDouble(string.IsNullOrEmpty(r["F7"].ToString()) ? 0 : r["F7"]);
                        CGSTAmt += Convert.ToDouble(string.IsNullOrEmpty(r["F8"].ToString()) ? 0 : r["F8"]);
                        SGSTAmt += Convert.ToDouble(string.IsNullOrEmpty(r["F9"].ToString()) ? 0 : r["F9"]);
                        InvCessAmt += Convert.ToDouble(string.IsNullOrEmpty(r["F10"].ToString()) ? 0 : r["F10"]);
                    }

                    cmdQry = new MySqlCommand(@"Insert Into formgstr1hsnsummary (Gstr1Id,SNo,HsnSac,Description,UnitOfMeasure,Quantity,TotalValue,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) 
								values (@Gstr1Id,@SNo,@HsnSac,@Description,@UnitOfMeasure,@Quantity,@TotalValue,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt)", cnGST);
                    cmdQry.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                    // An HSN cell that was blank yields DBNull in grp, so the row is stored
                    // without a code and identified by its description and unit.
                    cmdQry.Parameters.AddWithValue("@HsnSac", grp[0]);
                    cmdQry.Parameters.AddWithValue("@SNo", cnt);
                    if (grp[1].ToString().Length > 30)
                    { cmdQry.Parameters.AddWithValue("@Description", grp[1].ToString().Substring(0, 30)); }
                    else
                    { cmdQry.Parameters.AddWithValue("@Description", grp[1].ToString()); }

                    cmdQry.Parameters.AddWithValue("@UnitOfMeasure", grp[2].ToString().Split('-')[0]);
                    cmdQry.Parameters.AddWithValue("@Quantity", qty);
                    cmdQry.Parameters.AddWithValue("@TotalValue", totVal);
                    cmdQry.Parameters.AddWithValue("@TaxableValue", HSNtotVal);
                    cmdQry.Parameters.AddWithValue("@IGSTAmt", IGSTAmt);
                    cmdQry.Parameters.AddWithValue("@CGSTAmt", CGSTAmt);
                    cmdQry.Parameters.AddWithValue("@SGSTAmt", SGSTAmt);
                    cmdQry.Parameters.AddWithValue("@InvCessAmt", InvCessAmt);
                    cmdQry.ExecuteNonQuery();
                }

                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError += "HSN,";
                return false;
            }
        }

        /// <summary>
        /// Imports the May 2021 and later rate layout: rows are grouped by HSN code, unit and rate,
        /// description is stored empty, and the group's rate goes into the Rate column. Amount
        /// columns are the same as in the older rate layout, F7 taxable value through F11 cess.
        /// </summary>
        public bool ImpGSTR1AhsnWithRateFromMay2021(System.Data.DataTable hsnMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                System.Data.DataTable hsnTable = new System.Data.DataTable();
                // Unlike the other layouts this also drops rows without an HSN code, so every
                // group has a code.
                hsnTable = hsnMainTable.Select("F1 IS NOT NULL And F3 IS NOT NULL AND F3 <> 'UQC'").CopyToDataTable();

                if (cnGST.State == System.Data.ConnectionState.Closed)
                { cnGST.Open(); }

                MySqlCommand cmdQry = new MySqlCommand();
                cmdQry = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmdQry.Parameters.AddWithValue("@ClientId", TPClientID);
                cmdQry.Parameters.AddWithValue("@FilingPeriod", filingPeriod ?? "");

                var gstr1Id = cmdQry.ExecuteScalar();                

                double qty = 0;
                double totVal = 0;
                double HSNtotVal = 0;
                double IGSTAmt = 0;
                double CGSTAmt = 0;
                double SGSTAmt = 0;
                double InvCessAmt = 0;
                int cnt = 0;

                /*Stepp 2: Create New GST in FormGSTR1*/
                if (gstr1Id == null)
                {
                    cmdQry = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) "
                                                + "Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);

                    cmdQry.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmdQry.Parameters.AddWithValue("@GSTIN", gstin);
                    cmdQry.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmdQry.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmdQry.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmdQry.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmdQry.Parameters.AddWithValue("@AppVersion", "");
                    cmdQry.Parameters.AddWithValue("@HashCode", "");
                    cmdQry.Parameters.AddWithValue("@AppMode", "");
                    cmdQry.Parameters.AddWithValue("@FormName", "GSTR1A");

                    gstr1Id = cmdQry.ExecuteScalar();
                }

                // The transaction covers the delete and the inserts; the header lookup and
                // creation above run before it.
                tx = cnGST.BeginTransaction();
                if (this.AppendON == false)
                {
                    cmdQry = new MySqlCommand("Delete from formgstr1hsnsummary  where Gstr1Id=" + gstr1Id + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdQry.ExecuteNonQuery();
                }
                string strFormGstr1HSNQry = "Select * from formgstr1hsnsummary  where Gstr1Id=" + gstr1Id + "";
                cmdQry = new MySqlCommand(strFormGstr1HSNQry, cnGST);
                MySqlDataAdapter adpGstr1HSN = new MySqlDataAdapter(strFormGstr1HSNQry, cnGST);
                System.Data.DataTable tblFormGstr1HSN = new System.Data.DataTable("formgstr1hsnsummary");
                adpGstr1HSN.Fill(tblFormGstr1HSN);

                // Only the HSN code is trimmed; unit and rate cells are used as exported.
                foreach (System.Data.DataRow r in hsnTable.Rows)
                {
                    r[0] = r[0].ToString().Trim();
                }

                // Groups are distinct (F1, F3, F6) combinations, so one HSN code with two rates
                // yields two stored rows. In grp the order is code, unit, rate, so grp[1] is the
                // unit and grp[2] the rate below.
                foreach (System.Data.DataRow grp in hsnTable.DefaultView.ToTable(true, "F1", "F3", "F6").Rows)
                {
                    qty = 0;
                    totVal = 0;
                    HSNtotVal = 0;
                    IGSTAmt = 0;
                    CGSTAmt = 0;
                    SGSTAmt = 0;
                    InvCessAmt = 0;
                    cnt += 1;

                    // A group is skipped if a stored row has the same HSN code, unit and rate.
                    double grpRate = Convert.ToDouble(string.IsNullOrEmpty((grp[2].ToString())) ? 0 : grp[2]);
                    // The rate is formatted with the invariant culture so the filter always has a
                    // dot as decimal separator, and Isnull(Rate,0) lets a stored NULL rate match a
                    // blank or 0 sheet rate. Example: HSN 1001, unit "KGS-KILOGRAMS", rate 5 is
                    // skipped when a stored row has 1001, KGS and 5.
                    if (tblFormGstr1HSN.Select("HsnSac = '" + grp[0].ToString().Replace("'", "''") + "' AND UnitOfMeasure = '" + grp[1].ToString().Split('-')[0].Replace("'", "''") + "' AND Isnull(Rate,0) = " + grpRate.ToString(CultureInfo.InvariantCulture)).Length != 0)
                    { continue; }

                    // Rows are collected by the same three values that formed the group, with the
                    // rate cell compared against the group's rate value.
                    foreach (System.Data.DataRow r in hsnTable.Select("Isnull(F1,'')= '" + grp[0].ToString().Replace("'", "''") + "' AND Isnull(F6,'')= '" + grp[2].ToString().Replace("'", "''") + "' AND Isnull(F3,'')= '" + grp[1].ToString().Replace("'", "''") + "'"))
                    {
                        qty += Convert.ToDouble(string.IsNullOrEmpty((r["F4"].ToString())) ? 0 : r["F4"]);
                        totVal += Convert.ToDouble(string.IsNullOrEmpty((r["F5"].ToString())) ? 0 : r["F5"]);
                        HSNtotVal += Convert.ToDouble(string.IsNullOrEmpty((r["F7"].ToString())) ? 0 : r["F7"]);
                        IGSTAmt += Convert.ToDouble(string.IsNullOrEmpty((r["F8"].ToString())) ? 0 : r["F8"]);
                        CGSTAmt += Convert.ToDouble(string.IsNullOrEmpty((r["F9"].ToString())) ? 0 : r["F9"]);
                        SGSTAmt += Convert.ToDouble(string.IsNullOrEmpty((r["F10"].ToString())) ? 0 : r["F10"]);
                        InvCessAmt += Convert.ToDouble(string.IsNullOrEmpty((r["F11"].ToString())) ? 0 : r["F11"]);
                    }

                    cmdQry = new MySqlCommand(@"Insert Into formgstr1hsnsummary (Gstr1Id,SNo,HsnSac,Description,UnitOfMeasure,Quantity,TotalValue,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,Rate) 
								values (@Gstr1Id,@SNo,@HsnSac,@Description,@UnitOfMeasure,@Quantity,@TotalValue,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@Rate)", cnGST);
                    cmdQry.Parameters.AddWithValue("@Gstr1Id", gstr1Id);
                    cmdQry.Parameters.AddWithValue("@HsnSac", grp[0]);
                    cmdQry.Parameters.AddWithValue("@SNo", cnt);
                    // Description is always stored empty in this layout, since the grouping does
                    // not include it.
                    cmdQry.Parameters.AddWithValue("@Description", "");

                    cmdQry.Parameters.AddWithValue("@UnitOfMeasure", grp[1].ToString().Split('-')[0]);
                    cmdQry.Parameters.AddWithValue("@Quantity", qty);
                    cmdQry.Parameters.AddWithValue("@TotalValue", totVal);
                    cmdQry.Parameters.AddWithValue("@TaxableValue", HSNtotVal);
                    cmdQry.Parameters.AddWithValue("@IGSTAmt", IGSTAmt);
                    cmdQry.Parameters.AddWithValue("@CGSTAmt", CGSTAmt);
                    cmdQry.Parameters.AddWithValue("@SGSTAmt", SGSTAmt);
                    cmdQry.Parameters.AddWithValue("@InvCessAmt", InvCessAmt);
                    // A blank rate is stored as 0, which the Isnull(Rate,0) check above treats as
                    // equal to a stored NULL.
                    cmdQry.Parameters.AddWithValue("@Rate", Convert.ToDouble(string.IsNullOrEmpty((grp[2].ToString())) ? 0 : grp[2]));

                    cmdQry.ExecuteNonQuery();
                }

                // Commit follows the last group, so a failure in any group leaves none of this
                // sheet's rows committed.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError += "HSN,";
                return false;
            }
        }
    }
}
