/*
 * Imports the nil/exempt sheet and the HSN summary sheet of an Excel workbook (the shared field
 * wb) into the MySQL tables of a GSTR-1 return for the current client and filing period. Each
 * importer reads its sheet into a DataTable and renames the columns by position. It then finds or
 * creates the FormGstr1 header row on the shared connection cnGST and, inside a transaction,
 * optionally clears earlier rows before inserting the sheet's rows. ImpGSTR1hsn picks one of three
 * HSN layouts: no rate column, a rate column for periods before May 2021, or a rate column from
 * May 2021 on. The fields AppendON, TPClientID, gstin and filingPeriod steer every import. Each of
 * the four importers reports failure by rolling back, logging through Logger.DBError and appending
 * a tag to strError, and returns false instead of throwing.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using Caliburn.Micro;
using MySql.Data.MySqlClient;
using TaxPro;
using EvviTo.Controls;
using Microsoft.Win32;
using Path = System.IO.Path;
using System.Windows;
using System.Windows.Threading;
using Syncfusion.XlsIO;
using EvviTo.Controls.Common;
using System.Data.SqlClient;
namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// Imports the 'exemp' sheet into formgstr1nilsupply and returns true on success. Only rows
        /// whose first cell starts with 'INT' in any case and that have at least one positive
        /// amount among F2, F3 and F4 are stored; other rows, such as headings, are passed over.
        /// </summary>
        public bool ImpGSTR1exemp()
        {
            // Declared outside the try so the catch can tell whether the transaction was begun and
            // needs a rollback.
            MySqlTransaction tx = null;
            try
            {
                // Any failure reading the 'exemp' sheet lands in the catch and is reported as
                // 'EXEMP,'.
                Syncfusion.XlsIO.IWorksheet WsInwardSupplies = wb.Worksheets["exemp"];
                // With ExcelExportDataTableOptions.None the first row is not taken as column
                // names, so header text arrives as data rows and has to be filtered out by
                // content.
                DataTable dtInwardSupplies = WsInwardSupplies.ExportDataTable(WsInwardSupplies.UsedRange, ExcelExportDataTableOptions.None);

                // Columns get position-based names F1, F2, ... so the filters and indexes below do
                // not depend on the header text in the workbook.
                for (int i = 0; i < dtInwardSupplies.Columns.Count; i++)
                {
                    dtInwardSupplies.Columns[i].ColumnName = string.Format("F{0}", i + 1);
                }

                DataTable dtInward = new DataTable();
                // Drops rows whose first cell is empty. CopyToDataTable throws when no row is
                // left, so a sheet with no labelled rows ends in the catch and returns false.
                dtInward = dtInwardSupplies.Select("F1 IS NOT NULL", null).CopyToDataTable();

                // The shared connection is opened only when closed and is left open after the
                // import.
                if (cnGST.State == System.Data.ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                MySqlCommand cmd = new MySqlCommand();

                // Looks up the saved GSTR1 header of this client and period. If several match, the
                // ORDER BY makes ExecuteScalar return the lowest Gstr1Id. A null filingPeriod is
                // sent as an empty string here.
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod ?? "");


                object Gstr1ID = cmd.ExecuteScalar();

                // ExecuteScalar yields null when no row matched, so a header is created with zero
                // turnovers and empty version and hash fields, and its LAST_INSERT_ID() becomes
                // Gstr1ID. This runs before BeginTransaction, so it is not part of the rollback in
                // the catch.
                if (Gstr1ID == null)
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


                    Gstr1ID = cmd.ExecuteScalar();
                }
                // Without append mode, the nil/exempt rows already saved for this return are
                // replaced by the sheet's rows. This delete and the inserts below share one
                // transaction, so a failure part way through keeps the old rows.
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    cmd = new MySqlCommand("Delete from formgstr1nilsupply  where Gstr1Id=@Gstr1Id", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", Gstr1ID);
                    cmd.ExecuteNonQuery();
                }
                foreach (DataRow sel in dtInward.Rows)
                {
                    int iLineNum = dtInward.Rows.IndexOf(sel);
                    // The case-insensitive 'INT' test admits both Inter-State and Intra-State
                    // rows; the label matching below is case-sensitive.
                    if (sel[0].ToString().ToUpper().StartsWith("INT"))
                    {
                        if (Convert.ToDouble((string.IsNullOrEmpty(sel[1].ToString())) ? 0 : sel[1]) <= 0 && Convert.ToDouble((string.IsNullOrEmpty(sel[2].ToString())) ? 0 : sel[2]) <= 0 && Convert.ToDouble((string.IsNullOrEmpty(sel[3].ToString())) ? 0 : sel[3]) <= 0)
                        {
                            continue;
                        }

                        cmd = new MySqlCommand("Insert Into formgstr1nilsupply (Gstr1Id,SupplyType,NilRatedOutSuppAmount,ExemptedOutSuppAmount,NonGstOutSuppAmount) values (@Gstr1Id,@SupplyType,@NilRatedOutSuppAmount,@ExemptedOutSuppAmount,@NonGstOutSuppAmount)", cnGST);
                        cmd.Parameters.AddWithValue("@Gstr1Id", Gstr1ID);
                        // The leading text of the label picks the stored SupplyType code.
                        // StartsWith lets a label carry extra text after the known prefix.
                        if (sel[0].ToString().StartsWith("Inter-State supplies to registered persons"))
                        {
                            cmd.Parameters.AddWithValue("@SupplyType", "INTRB2B");
                        }
                        else if (sel[0].ToString().StartsWith("Intra-State supplies to registered persons"))
                        {
                            cmd.Parameters.AddWithValue("@SupplyType", "INTRAB2B");
                        }
                        else if (sel[0].ToString().StartsWith("Inter-State supplies to unregistered persons"))
                        {
                            cmd.Parameters.AddWithValue("@SupplyType", "INTRB2C");
                        }
                        else if (sel[0].ToString().StartsWith("Intra-State supplies to unregistered persons"))
                        {
                            cmd.Parameters.AddWithValue("@SupplyType", "INTRAB2C");
                        }
                        else
                        {
                            // A row that starts with 'INT' but matches none of the four labels is
                            // still inserted, with an empty SupplyType.
                            cmd.Parameters.AddWithValue("@SupplyType", "");
                        }

                        // Blanks are turned into 0 here by the same conversion the skip test uses,
                        // so a stored row always has at least one positive amount.
                        cmd.Parameters.AddWithValue("@NilRatedOutSuppAmount", Convert.ToDouble((string.IsNullOrEmpty(sel[1].ToString())) ? 0 : sel[1]));
                        cmd.Parameters.AddWithValue("@ExemptedOutSuppAmount", Convert.ToDouble((string.IsNullOrEmpty(sel[2].ToString())) ? 0 : sel[2]));
                        cmd.Parameters.AddWithValue("@NonGstOutSuppAmount", Convert.ToDouble((string.IsNullOrEmpty(sel[3].ToString())) ? 0 : sel[3]));
                        cmd.ExecuteNonQuery();
                    }
                }
                // Reached only when every insert succeeded.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rollback has its own try so that a failing rollback cannot replace the original
                // exception, which is logged next.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // strError collects one tag per failed sheet, so after several failed imports it
                // can read like 'EXEMP,HSN,'.
                strError += "EXEMP,";
                return false;
            }
        }



        /// <summary>
        /// Reads the 'hsn' sheet, renames its columns to F1, F2, ... and hands the table to one of
        /// three importers. A cell in F6 equal to 'Rate' marks the layout that has a rate column.
        /// This method returns true whatever the chosen importer returns, so a failed import shows
        /// only in strError.
        /// </summary>
        public bool ImpGSTR1hsn()
        {
            // Unlike the importers, this part has no try, so an exception while reading the sheet
            // or parsing filingPeriod reaches the caller.
            Syncfusion.XlsIO.IWorksheet WsInwardSupplies = wb.Worksheets["hsn"];
            DataTable dtInwardSupplies = WsInwardSupplies.ExportDataTable(WsInwardSupplies.UsedRange, ExcelExportDataTableOptions.None);

            for (int i = 0; i < dtInwardSupplies.Columns.Count; i++)
            {
                dtInwardSupplies.Columns[i].ColumnName = string.Format("F{0}", i + 1);
            }

            if (dtInwardSupplies.Select("F6 = 'Rate'").Length > 0)
            {
                if (!string.IsNullOrEmpty(filingPeriod))
                {
                    // filingPeriod is read as two month digits followed by the year. '052021'
                    // gives month 5 of 2021 and takes the newer importer. '042021' takes the older
                    // one. '012022' takes the newer one because the year is past 2021.
                    if ((Convert.ToInt16(filingPeriod.Substring(0, 2)) > 4 && Convert.ToInt16(filingPeriod.Substring(2)) == 2021) || Convert.ToInt16(filingPeriod.Substring(2)) > 2021)
                    {
                        ImpGSTR1hsnWithRateFromMay2021(dtInwardSupplies);
                    }
                    else
                    {
                        ImpGSTR1hsnWithRateBeforeMay2021(dtInwardSupplies);
                    }
                }
                else
                {
                    // With no filing period set, the rate layout falls back to the older importer.
                    ImpGSTR1hsnWithRateBeforeMay2021(dtInwardSupplies);
                }
            }
            else
            {
                // No 'Rate' header in F6, so F6 is read as the taxable value column.
                ImpGSTR1hsnWithoutRate(dtInwardSupplies);
            }
            return true;
        }

        /// <summary>
        /// Imports an HSN sheet that has a rate column, for periods before May 2021. Rows are
        /// grouped by HSN code, description and UQC, and the amounts of each group are summed into
        /// one formgstr1hsnsummary row with no rate stored. A group is skipped when it matches a
        /// row already stored for the return.
        /// </summary>
        public bool ImpGSTR1hsnWithRateBeforeMay2021(DataTable hsnMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable dtInward = new DataTable();
                // Keeps rows that have a UQC cell and drops the row whose F3 reads 'UQC', which is
                // header text. As in the exempt import, an empty result makes CopyToDataTable
                // throw.
                dtInward = hsnMainTable.Select("F3 IS NOT NULL AND F3 <> 'UQC'", null).CopyToDataTable();


                if (cnGST.State == System.Data.ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmd = new MySqlCommand();

                // Same lookup-or-create of the header as in the exempt import, so every importer
                // here writes under the same Gstr1Id for a client and period.
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod ?? "");


                object Gstr1ID = cmd.ExecuteScalar();

                if (Gstr1ID == null)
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


                    Gstr1ID = cmd.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // Rows flagged 'U' in ctlUploadFlag survive this delete even without append
                    // mode. They remain in dtHsnSummary below and block sheet groups that match
                    // them.
                    cmd = new MySqlCommand("Delete from formgstr1hsnsummary  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", Gstr1ID);
                    cmd.ExecuteNonQuery();
                }

                // Snapshot of the rows left after the delete, or of all existing rows in append
                // mode. It is read once, so rows inserted during the loop are not seen by the
                // duplicate checks.
                string sSQL = "Select * from formgstr1hsnsummary  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(sSQL, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", Gstr1ID);
                MySqlDataAdapter adp = new MySqlDataAdapter(cmd);
                DataTable dtHsnSummary = new DataTable("formgstr1hsnsummary");
                adp.Fill(dtHsnSummary);

                foreach (DataRow dr in dtInward.Rows)
                { // for trimming when copied from web
                    dr[0] = dr[0].ToString().Trim();
                    dr[1] = dr[1].ToString().Trim();
                }

                // Distinct (F1, F2, F3) combinations, each becoming at most one summary row. The
                // trimming above makes 'A ' and 'A' fall into the same group.
                DataTable dtHSNDetails = dtInward.DefaultView.ToTable(true, new string[] { "F1", "F2", "F3" });

                double txblValue = 0;
                double dTotalVal = 0;
                double invValue = 0;
                double dIGSTAmt = 0;
                double dCGSTAmt = 0;
                double dSGSTAmt = 0;
                double dCessAmt = 0;


                // SNO counts every group, skipped ones included, so the stored serial numbers can
                // have gaps. With three groups and the second skipped, SNo is 1 and 3.
                int SNO = 0;
                foreach (DataRow sel in dtHSNDetails.Rows)
                {
                    txblValue = 0;
                    dTotalVal = 0;
                    invValue = 0;
                    dIGSTAmt = 0;
                    dCGSTAmt = 0;
                    dSGSTAmt = 0;
                    dCessAmt = 0;
                    SNO++;
                    // Without an HSN code, a group is a duplicate when a stored row has the same
                    // description and unit. With a code, a stored row with the same HsnSac is
                    // enough, whatever its unit or description.
                    if (string.IsNullOrEmpty(sel[0].ToString()))
                    {
                        // For a UQC such as 'ABC-Text', only 'ABC', the part before the first '-',
                        // is compared, which is the form stored in UnitOfMeasure.
                        if (sel[2].ToString().Contains("-"))
                        {
                            // Single quotes are doubled so that text containing apostrophes stays
                            // a valid DataTable filter literal.
                            if (dtHsnSummary.Select("Description = '" + sel[1].ToString().Replace("'", "''") + "' AND UnitOfMeasure= '" + sel[2].ToString().Split('-')[0].Replace("'", "''") + "'").Length > 0)
                                continue;
                        }
                        else
                        {
                            if (dtHsnSummary.Select("Description = '" + sel[1].ToString().Replace("'", "''") + "' AND UnitOfMeasure= '" + sel[2].ToString().Replace("'", "''") + "'").Length > 0)
                                continue;
                        }
                    }
                    else if (dtHsnSummary.Select("HsnSac = '" + sel[0].ToString().Replace("'", "''") + "'").Length > 0)
                        continue;

                    // Isnull(...,'') lets an empty HSN cell match the empty key of its group. The
                    // matching source rows are summed; two rows with F4 values 10 and 5 give 15.
                    foreach (DataRow dr in dtInward.Select("Isnull(F1,'')= '" + sel[0].ToString().Replace("'", "''") + "' AND Isnull(F2,'')= '" + sel[1].ToString().Replace("'", "''") + "' AND Isnull(F3,'')= '" + sel[2].ToString().Replace("'", "''") + "'"))
                    {
                        // Column map for this layout: F4 to Quantity, F5 to TotalValue, F7 to
                        // TaxableValue, and F8 to F11 to IGST, CGST, SGST and cess. F6 holds the
                        // rate and is not read.
                        txblValue = txblValue + Convert.ToDouble((string.IsNullOrEmpty(dr["F4"].ToString())) ? 0 : dr["F4"]);
                        dTotalVal = dTotalVal + Convert.ToDouble((string.IsNullOrEmpty(dr["F5"].ToString())) ? 0 : dr["F5"]);
                        invValue = invValue + Convert.ToDouble((string.IsNullOrEmpty(dr["F7"].ToString())) ? 0 : dr["F7"]);
                        dIGSTAmt = dIGSTAmt + Convert.ToDouble((string.IsNullOrEmpty(dr["F8"].ToString())) ? 0 : dr["F8"]);
                        dCGSTAmt = dCGSTAmt + Convert.ToDouble((string.IsNullOrEmpty(dr["F9"].ToString())) ? 0 : dr["F9"]);
                        dSGSTAmt = dSGSTAmt + Convert.ToDouble((string.IsNullOrEmpty(dr["F10"].ToString())) ? 0 : dr["F10"]);
                        dCessAmt = dCessAmt + Convert.ToDouble((string.IsNullOrEmpty(dr["F11"].ToString())) ? 0 : dr["F11"]);
                    }

                    cmd = new MySqlCommand("Insert Into formgstr1hsnsummary (Gstr1Id,SNo,HsnSac,Description,UnitOfMeasure,Quantity,TotalValue,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) values (@Gstr1Id,@SNo,@HsnSac,@Description,@UnitOfMeasure,@Quantity,@TotalValue,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", Gstr1ID);
                    cmd.Parameters.AddWithValue("@HsnSac", sel[0]);
                    cmd.Parameters.AddWithValue("@SNo", SNO);

                    // Descriptions longer than 30 characters are cut to their first 30.
                    if (sel[1].ToString().Length > 30)
                        cmd.Parameters.AddWithValue("@Description", sel[1].ToString().Substring(0, 30));
                    else
                        cmd.Parameters.AddWithValue("@Description", sel[1].ToString());

                    // Stores the unit code before the first '-'. A UQC without '-' is stored
                    // whole.
                    cmd.Parameters.AddWithValue("@UnitOfMeasure", sel[2].ToString().Split('-')[0]);
                    cmd.Parameters.AddWithValue("@Quantity", txblValue);
                    cmd.Parameters.AddWithValue("@TotalValue", dTotalVal);
                    cmd.Parameters.AddWithValue("@TaxableValue", invValue);
                    cmd.Parameters.AddWithValue("@IGSTAmt", dIGSTAmt);
                    cmd.Parameters.AddWithValue("@CGSTAmt", dCGSTAmt);
                    cmd.Parameters.AddWithValue("@SGSTAmt", dSGSTAmt);
                    cmd.Parameters.AddWithValue("@InvCessAmt", dCessAmt);
                    cmd.ExecuteNonQuery();
                }
                // Commits the delete and all inserts of this sheet as one unit.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // All three HSN importers report failure with the same 'HSN,' tag.
                strError += "HSN,";
                return false;
            }
        }

        /// <summary>
        /// Imports an HSN sheet without a rate column. Like the older rate importer, it groups rows
        /// by HSN, description and UQC, skips groups already stored, and inserts one summed row per
        /// group. It differs in its column map, in not trimming F1 and F2, and in storing no rate.
        /// </summary>
        public bool ImpGSTR1hsnWithoutRate(DataTable hsnMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable dtInward = new DataTable();

                dtInward = hsnMainTable.Select("F3 IS NOT NULL AND F3 <> 'UQC'", null).CopyToDataTable();


                if (cnGST.State == System.Data.ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmd = new MySqlCommand();

                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod ?? "");


                object Gstr1ID = cmd.ExecuteScalar();

                if (Gstr1ID == null)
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


                    Gstr1ID = cmd.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    cmd = new MySqlCommand("Delete from formgstr1hsnsummary  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", Gstr1ID);
                    cmd.ExecuteNonQuery();
                }

                string sSQL = "Select * from formgstr1hsnsummary  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(sSQL, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", Gstr1ID);
                MySqlDataAdapter adp = new MySqlDataAdapter(cmd);
                DataTable dtHsnSummary = new DataTable("formgstr1hsnsummary");
                adp.Fill(dtHsnSummary);

                // There is no trimming step here, so cells that differ only in spaces form
                // separate groups and do not match stored HsnSac values.
                DataTable dtHSNDetails = dtInward.DefaultView.ToTable(true, new string[] { "F1", "F2", "F3" });

                double txblValue = 0;
                double dTotalVal = 0;
                double invValue = 0;
                double dIGSTAmt = 0;
                double dCGSTAmt = 0;
                double dSGSTAmt = 0;
                double dCessAmt = 0;


                int SNO = 0;
                foreach (DataRow sel in dtHSNDetails.Rows)
                {
                    txblValue = 0;
                    dTotalVal = 0;
                    invValue = 0;
                    dIGSTAmt = 0;
                    dCGSTAmt = 0;
                    dSGSTAmt = 0;
                    dCessAmt = 0;
                    SNO++;
                    // Same duplicate rule as the older rate importer: description plus unit when
                    // the HSN is empty, and HsnSac alone otherwise.
                    if (string.IsNullOrEmpty(sel[0].ToString()))
                    {
                        if (sel[2].ToString().Contains("-"))
                        {
                            if (dtHsnSummary.Select("Description = '" + sel[1].ToString().Replace("'", "''") + "' AND UnitOfMeasure= '" + sel[2].ToString().Split('-')[0].Replace("'", "''") + "'").Length > 0)
                                continue;
                        }
                        else
                        {
                            if (dtHsnSummary.Select("Description = '" + sel[1].ToString().Replace("'", "''") + "' AND UnitOfMeasure= '" + sel[2].ToString().Replace("'", "''") + "'").Length > 0)
                                continue;
                        }
                    }
                    else if (dtHsnSummary.Select("HsnSac = '" + sel[0].ToString().Replace("'", "''") + "'").Length > 0)
                        continue;

                    // Sums the source rows of the group. Isnull lets an empty cell match an empty
                    // key.
                    foreach (DataRow dr in dtInward.Select("Isnull(F1,'')= '" + sel[0].ToString().Replace("'", "''") + "' AND Isnull(F2,'')= '" + sel[1].ToString().Replace("'", "''") + "' AND Isnull(F3,'')= '" + sel[2].ToString().Replace("'", "''") + "'"))
                    {
                        // The column map is shifted by one because there is no rate column. F6 is
                        // the taxable value, and F7 to F10 are IGST, CGST, SGST and cess.
                        txblValue = txblValue + Convert.ToDouble((string.IsNullOrEmpty(dr["F4"].ToString())) ? 0 : dr["F4"]);
                        dTotalVal = dTotalVal + Convert.ToDouble((string.IsNullOrEmpty(dr["F5"].ToString())) ? 0 : dr["F5"]);
                        invValue = invValue + Convert.ToDouble((string.IsNullOrEmpty(dr["F6"].ToString())) ? 0 : dr["F6"]);
                        dIGSTAmt = dIGSTAmt + Convert.ToDouble((string.IsNullOrEmpty(dr["F7"].ToString())) ? 0 : dr["F7"]);
                        dCGSTAmt = dCGSTAmt + Convert.ToDouble((string.IsNullOrEmpty(dr["F8"].ToString())) ? 0 : dr["F8"]);
                        dSGSTAmt = dSGSTAmt + Convert.ToDouble((string.IsNullOrEmpty(dr["F9"].ToString())) ? 0 : dr["F9"]);
                        dCessAmt = dCessAmt + Convert.ToDouble((string.IsNullOrEmpty(dr["F10"].ToString())) ? 0 : dr["F10"]);
                    }

                    cmd = new MySqlCommand("Insert Into formgstr1hsnsummary (Gstr1Id,SNo,HsnSac,Description,UnitOfMeasure,Quantity,TotalValue,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) values (@Gstr1Id,@SNo,@HsnSac,@Description,@UnitOfMeasure,@Quantity,@TotalValue,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", Gstr1ID);
                    // The HSN cell is passed as the raw value from the sheet, not converted to a
                    // string.
                    cmd.Parameters.AddWithValue("@HsnSac", sel[0]);
                    cmd.Parameters.AddWithValue("@SNo", SNO);

                    if (sel[1].ToString().Length > 30)
                        cmd.Parameters.AddWithValue("@Description", sel[1].ToString().Substring(0, 30));
                    else
                        cmd.Parameters.AddWithValue("@Description", sel[1].ToString());

                    cmd.Parameters.AddWithValue("@UnitOfMeasure", sel[2].ToString().Split('-')[0]);
                    cmd.Parameters.AddWithValue("@Quantity", txblValue);
                    cmd.Parameters.AddWithValue("@TotalValue", dTotalVal);
                    cmd.Parameters.AddWithValue("@TaxableValue", invValue);
                    cmd.Parameters.AddWithValue("@IGSTAmt", dIGSTAmt);
                    cmd.Parameters.AddWithValue("@CGSTAmt", dCGSTAmt);
                    cmd.Parameters.AddWithValue("@SGSTAmt", dSGSTAmt);
                    cmd.Parameters.AddWithValue("@InvCessAmt", dCessAmt);
                    cmd.ExecuteNonQuery();
                }
                // Commits the delete and this sheet's inserts together.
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
        /// Imports an HSN sheet that has a rate column, for periods from May 2021 on. Rows are
        /// grouped by HSN code, UQC and rate instead of by description. Each group is summed into
        /// one formgstr1hsnsummary row, with the rate in its own column and an empty description.
        /// </summary>
        public bool ImpGSTR1hsnWithRateFromMay2021(DataTable hsnMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable dtInward = new DataTable();
                // Unlike the other HSN importers, this one drops rows without an HSN code, so
                // every row it stores has an HsnSac.
                dtInward = hsnMainTable.Select("F1 IS NOT NULL And F3 IS NOT NULL AND F3 <> 'UQC'", null).CopyToDataTable();


                if (cnGST.State == System.Data.ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmd = new MySqlCommand();

                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName != 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod ?? "");


                object Gstr1ID = cmd.ExecuteScalar();

                if (Gstr1ID == null)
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


                    Gstr1ID = cmd.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    cmd = new MySqlCommand("Delete from formgstr1hsnsummary  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", Gstr1ID);
                    cmd.ExecuteNonQuery();
                }

                string sSQL = "Select * from formgstr1hsnsummary  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(sSQL, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", Gstr1ID);
                MySqlDataAdapter adp = new MySqlDataAdapter(cmd);
                DataTable dtHsnSummary = new DataTable("formgstr1hsnsummary");
                adp.Fill(dtHsnSummary);

                // Only the HSN code is trimmed. The UQC and rate cells are grouped on exactly as
                // they appear.
                foreach (DataRow dr in dtInward.Rows)
                { // for trimming when copied from web
                    dr[0] = dr[0].ToString().Trim();
                }

                // Distinct (F1, F3, F6) keys, so sel[0] is the HSN code, sel[1] the UQC and sel[2]
                // the rate.
                DataTable dtHSNDetails = dtInward.DefaultView.ToTable(true, new string[] { "F1", "F3", "F6" });

                double txblValue = 0;
                double dTotalVal = 0;
                double invValue = 0;
                double dIGSTAmt = 0;
                double dCGSTAmt = 0;
                double dSGSTAmt = 0;
                double dCessAmt = 0;


                int SNO = 0;
                foreach (DataRow sel in dtHSNDetails.Rows)
                {
                    txblValue = 0;
                    dTotalVal = 0;
                    invValue = 0;
                    dIGSTAmt = 0;
                    dCGSTAmt = 0;
                    dSGSTAmt = 0;
                    dCessAmt = 0;
                    // SNO also counts skipped groups. The rate in the duplicate check is formatted
                    // with the invariant culture, so 0.25 appears as 0.25 in the filter whatever
                    // the system's decimal separator is. A blank rate counts as 0.
                    SNO++;
                    // Rows are grouped by HSN, UQC and rate, so one HSN code at two rates yields
                    // two summary rows. A group is skipped if a stored row has the same HSN code,
                    // unit and rate.
                    if (dtHsnSummary.Select("HsnSac = '" + sel[0].ToString().Replace("'", "''") + "' AND UnitOfMeasure = '" + sel[1].ToString().Split('-')[0].Replace("'", "''") + "' AND Isnull(Rate,0) = " + Convert.ToDouble(string.IsNullOrEmpty(sel[2].ToString()) ? 0 : sel[2]).ToString(System.Globalization.CultureInfo.InvariantCulture)).Length != 0)
                    { continue; }
                    // Source rows are matched on the exact text of the HSN, the rate and the full
                    // UQC, while the duplicate check compares only the unit before '-' and the
                    // rate as a number.
                    foreach (DataRow dr in dtInward.Select("Isnull(F1,'')= '" + sel[0].ToString().Replace("'", "''") + "' AND Isnull(F6,'')= '" + sel[2].ToString().Replace("'", "''") + "' AND Isnull(F3,'')= '" + sel[1].ToString().Replace("'", "''") + "'"))
                    {
                        // Same column map as the older rate importer: F4 to Quantity, F5 to
                        // TotalValue, F7 to TaxableValue, and F8 to F11 to IGST, CGST, SGST and
                        // cess.
                        txblValue = txblValue + Convert.ToDouble((string.IsNullOrEmpty(dr["F4"].ToString())) ? 0 : dr["F4"]);
                        dTotalVal = dTotalVal + Convert.ToDouble((string.IsNullOrEmpty(dr["F5"].ToString())) ? 0 : dr["F5"]);
                        invValue = invValue + Convert.ToDouble((string.IsNullOrEmpty(dr["F7"].ToString())) ? 0 : dr["F7"]);
                        dIGSTAmt = dIGSTAmt + Convert.ToDouble((string.IsNullOrEmpty(dr["F8"].ToString())) ? 0 : dr["F8"]);
                        dCGSTAmt = dCGSTAmt + Convert.ToDouble((string.IsNullOrEmpty(dr["F9"].ToString())) ? 0 : dr["F9"]);
                        dSGSTAmt = dSGSTAmt + Convert.ToDouble((string.IsNullOrEmpty(dr["F10"].ToString())) ? 0 : dr["F10"]);
                        dCessAmt = dCessAmt + Convert.ToDouble((string.IsNullOrEmpty(dr["F11"].ToString())) ? 0 : dr["F11"]);
                    }

                    cmd = new MySqlCommand("Insert Into formgstr1hsnsummary (Gstr1Id,SNo,HsnSac,Description,UnitOfMeasure,Quantity,TotalValue,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,Rate) values (@Gstr1Id,@SNo,@HsnSac,@Description,@UnitOfMeasure,@Quantity,@TotalValue,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@Rate)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", Gstr1ID);
                    cmd.Parameters.AddWithValue("@HsnSac", sel[0]);
                    cmd.Parameters.AddWithValue("@SNo", SNO);
                    // Groups carry no description in this layout, so Description is stored empty.
                    cmd.Parameters.AddWithValue("@Description", "");

                    // A UQC such as 'ABC-Text' is stored as 'ABC'.
                    cmd.Parameters.AddWithValue("@UnitOfMeasure", sel[1].ToString().Split('-')[0]);
                    cmd.Parameters.AddWithValue("@Quantity", txblValue);
                    cmd.Parameters.AddWithValue("@TotalValue", dTotalVal);
                    cmd.Parameters.AddWithValue("@TaxableValue", invValue);
                    cmd.Parameters.AddWithValue("@IGSTAmt", dIGSTAmt);
                    cmd.Parameters.AddWithValue("@CGSTAmt", dCGSTAmt);
                    cmd.Parameters.AddWithValue("@SGSTAmt", dSGSTAmt);
                    cmd.Parameters.AddWithValue("@InvCessAmt", dCessAmt);
                    // here hsnmainTable F6 = 'Rate' is checked dynamically so here just insert the values in @rate
                    cmd.Parameters.AddWithValue("@Rate", Convert.ToDouble(string.IsNullOrEmpty(sel[2].ToString()) ? 0 : sel[2]));
                    cmd.ExecuteNonQuery();
                }
                // Commits the delete and every group of this sheet together.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Same rollback, logging and 'HSN,' tag as the other HSN importers.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError += "HSN,";
                return false;
            }
        }
    }
}
