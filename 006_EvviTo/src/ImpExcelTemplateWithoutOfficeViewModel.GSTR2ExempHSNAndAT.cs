/*
 * Reads four worksheets ("exemp", "hsnsum", "at", "atadj") from the workbook already loaded into
 * wb and writes their rows into MySQL detail tables tied to one formgstr2 header row. Each Imp
 * method takes the same path: export the sheet's used range to a DataTable, rename its columns to
 * F1..Fn, drop rows whose key column is null, find or create the header for TPClientID and
 * filingPeriod, then open a transaction on cnGST, clear old detail rows when AppendON is false,
 * and insert new ones. The methods share the fields wb, cnGST, TPClientID, gstin, filingPeriod,
 * AppendON, strError and prgBar, plus the scratch fields dblTaxableVal and dblRate. A failure is
 * logged, rolled back and recorded in strError, and each method then still returns true.
 */
using System;
using System.Linq;
using Syncfusion.XlsIO;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using Caliburn.Micro;
using System.Windows;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using EvviTo.Controls;
using MySql.Data.MySqlClient;


namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, INotifyPropertyChanged
    {

        #region

        /// <summary>
        /// Imports the "exemp" sheet into formgstr2nildata: each "Intra-State supplies" or
        /// "Inter-State supplies" row becomes one record, with the other side's four amounts
        /// written as zero.
        /// </summary>
        public bool ImpGSTR2exemp()
        {
            MySqlTransaction tx = null;
            try
            {
                IWorksheet exemp = wb.Worksheets["exemp"];
                // Title and column-header rows of the sheet come through here as ordinary data
                // rows, which is why the loop below skips them by their text.
                DataTable drExemp = exemp.ExportDataTable(exemp.UsedRange, ExcelExportDataTableOptions.None);
                for (int i = 0; i < drExemp.Columns.Count; i++)
                {
                    // Renames columns to F1, F2, … by position so the filter strings below can
                    // name them; F1 is always the sheet's first used column, so the sheet's column
                    // order decides which value lands where.
                    drExemp.Columns[i].ColumnName = string.Format("F{0}", i + 1);
                }

                DataTable dtExemptedsuppLCMP = new DataTable();
                // Keeps only rows whose first cell is not null. If no row matches, CopyToDataTable
                // throws, which lands in the catch and sets strError.
                dtExemptedsuppLCMP = drExemp.Select("F1 is Not NULL").CopyToDataTable();

                // The connection is opened only when closed and is not closed again here, so it
                // stays open for the next import call.
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                MySqlCommand cmdGSTR2;
                cmdGSTR2 = new MySqlCommand();
                // ExecuteScalar returns the first column of the first row, so when several saved
                // headers exist for the client and period the lowest Gstr2Id is used; it returns
                // null when none exists.
                cmdGSTR2 = new MySqlCommand("Select Gstr2Id from formgstr2 where ClientId=@ClientId"
                    + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by Gstr2Id", cnGST);
                cmdGSTR2.Parameters.AddWithValue("@ClientId", TPClientID);
                cmdGSTR2.Parameters.AddWithValue("@FilingPeriod", filingPeriod ?? "");
                var Gstr2Id = cmdGSTR2.ExecuteScalar();

                if (Gstr2Id == null)
                {
                    // Both statements run in one command; the insert yields no result set, so
                    // ExecuteScalar returns the LAST_INSERT_ID() value, the id of the header just
                    // created.
                    cmdGSTR2 = new MySqlCommand("Insert Into formgstr2 (ClientId,GSTIN,FilingPeriod,ViewMode)"
                        + " Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode);Select LAST_INSERT_ID()", cnGST);
                    cmdGSTR2.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmdGSTR2.Parameters.AddWithValue("@GSTIN", gstin);
                    cmdGSTR2.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmdGSTR2.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    Gstr2Id = cmdGSTR2.ExecuteScalar();
                }

                // The transaction starts after the header lookup or insert, so a header created
                // above stays in the table even when the detail import below is rolled back.
                tx = cnGST.BeginTransaction();
                // With AppendON false every existing nil-data row of this header is removed first,
                // so the sheet replaces them; with AppendON true the new rows are added beside the
                // old ones.
                if (AppendON == false)
                {
                    cmdGSTR2 = new MySqlCommand("Delete from formgstr2nildata  where Gstr2Id=" + Gstr2Id + "", cnGST);
                    cmdGSTR2.ExecuteNonQuery();
                }
                foreach (DataRow dr in dtExemptedsuppLCMP.Rows)
                {
                    // Skips the sheet's title row and its "Description" column-header row; all
                    // other remaining rows reach the insert.
                    if ((dtExemptedsuppLCMP.Rows.IndexOf(dr) >= 0) && (dr[0].ToString() != "Summary For Composition, Nil rated, exempted and non GST inward supplies (7)" && dr[0].ToString() != "Description"))
                    {
                        cmdGSTR2 = new MySqlCommand("Insert Into formgstr2nildata (Gstr2Id,IntraCompundingTaxableAmt,IntraExemptedsupply,IntraNonGSTSupply,IntraNilSupply,InterCompundingTaxableAmt,InterExemptedsupply,InterNonGSTSupply,InterNilSupply)"
                                                    + " Values (@Gstr2Id,@IntraCompundingTaxableAmt,@IntraExemptedsupply,@IntraNonGSTSupply,@IntraNilSupply,@InterCompundingTaxableAmt,@InterExemptedsupply,@InterNonGSTSupply,@InterNilSupply) ", cnGST);
                        cmdGSTR2.Parameters.AddWithValue("@Gstr2Id", Gstr2Id);
                        if (dr[0].ToString() == "Intra-State supplies")
                        {
                            cmdGSTR2.Parameters.AddWithValue("@IntraCompundingTaxableAmt", Convert.ToDouble(string.IsNullOrEmpty(dr[1].ToString()) ? 0 : dr[1]));
                            cmdGSTR2.Parameters.AddWithValue("@IntraExemptedsupply", Convert.ToDouble(string.IsNullOrEmpty(dr[3].ToString()) ? 0 : dr[3]));
                            cmdGSTR2.Parameters.AddWithValue("@IntraNonGSTSupply", Convert.ToDouble(string.IsNullOrEmpty(dr[4].ToString()) ? 0 : dr[4]));
                            cmdGSTR2.Parameters.AddWithValue("@IntraNilSupply", Convert.ToDouble(string.IsNullOrEmpty(dr[2].ToString()) ? 0 : dr[2]));
                            cmdGSTR2.Parameters.AddWithValue("@InterCompundingTaxableAmt", 0);
                            cmdGSTR2.Parameters.AddWithValue("@InterExemptedsupply", 0);
                            cmdGSTR2.Parameters.AddWithValue("@InterNonGSTSupply", 0);
                            cmdGSTR2.Parameters.AddWithValue("@InterNilSupply", 0);
                        }
                        // Same column mapping as the intra-state branch, written to the Inter
                        // columns while the Intra columns get zero.
                        if (dr[0].ToString() == "Inter-State supplies")
                        {
                            cmdGSTR2.Parameters.AddWithValue("@InterCompundingTaxableAmt", Convert.ToDouble(string.IsNullOrEmpty(dr[1].ToString()) ? 0 : dr[1]));
                            cmdGSTR2.Parameters.AddWithValue("@InterExemptedsupply", Convert.ToDouble(string.IsNullOrEmpty(dr[3].ToString()) ? 0 : dr[3]));
                            cmdGSTR2.Parameters.AddWithValue("@InterNonGSTSupply", Convert.ToDouble(string.IsNullOrEmpty(dr[4].ToString()) ? 0 : dr[4]));
                            cmdGSTR2.Parameters.AddWithValue("@InterNilSupply", Convert.ToDouble(string.IsNullOrEmpty(dr[2].ToString()) ? 0 : dr[2]));
                            cmdGSTR2.Parameters.AddWithValue("@IntraCompundingTaxableAmt", 0);
                            cmdGSTR2.Parameters.AddWithValue("@IntraExemptedsupply", 0);
                            cmdGSTR2.Parameters.AddWithValue("@IntraNonGSTSupply", 0);
                            cmdGSTR2.Parameters.AddWithValue("@IntraNilSupply", 0);
                        }
                        // One record per qualifying sheet row; the rows are not merged, so two
                        // "Intra-State supplies" rows give two records.
                        cmdGSTR2.ExecuteNonQuery();
                    }
                }
                // Commits only after every row has been inserted; any exception before this point
                // leaves none of this sheet's rows.
                tx.Commit();
            }
            catch (Exception ex)
            {
                // A failure during rollback is swallowed so that the original exception is the one
                // passed to the logger.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = "Error in Importing the excel file.";
            }
            // True is returned on both success and failure; the outcome is visible only through
            // strError and the log.
            return true;
        }

        #endregion

        #region

        /// <summary>
        /// Imports the "hsnsum" sheet into formgstr2hsnsum, grouping sheet rows by HSN code,
        /// description and unit (F1, F2, F3), summing their amounts per group and inserting only
        /// groups not already stored.
        /// </summary>
        public bool ImpGSTR2hsnsum()
        {
            MySqlTransaction tx = null;
            try
            {
                IWorksheet hsnsum = wb.Worksheets["hsnsum"];
                DataTable drhsnsum = hsnsum.ExportDataTable(hsnsum.UsedRange, ExcelExportDataTableOptions.None);

                for (int i = 0; i < drhsnsum.Columns.Count; i++)
                {
                    drhsnsum.Columns[i].ColumnName = string.Format("F{0}", i + 1);
                }

                DataTable dtexcelHSN = new DataTable();
                // Filters on F2, the description, rather than F1, because rows with a blank HSN
                // code in F1 are still imported and matched by description and unit.
                dtexcelHSN = drhsnsum.Select("F2 is Not NULL").CopyToDataTable();

                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                MySqlCommand cmdGSTR2;
                cmdGSTR2 = new MySqlCommand();
                cmdGSTR2 = new MySqlCommand("Select Gstr2Id from formgstr2 where ClientId=@ClientId"
                    + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by Gstr2Id", cnGST);
                cmdGSTR2.Parameters.AddWithValue("@ClientId", TPClientID);
                cmdGSTR2.Parameters.AddWithValue("@FilingPeriod", filingPeriod ?? "");
                var Gstr2Id = cmdGSTR2.ExecuteScalar();

                if (Gstr2Id == null)
                {
                    cmdGSTR2 = new MySqlCommand("Insert Into formgstr2 (ClientId,GSTIN,FilingPeriod,ViewMode)"
                        + " Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode);Select LAST_INSERT_ID()", cnGST);
                    cmdGSTR2.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmdGSTR2.Parameters.AddWithValue("@GSTIN", gstin);
                    cmdGSTR2.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmdGSTR2.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    Gstr2Id = cmdGSTR2.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // Rows whose ctlUploadFlag is 'U' survive the replace. The explicit IS NULL
                    // test is needed because NULL <> 'U' is unknown in SQL, so NULL-flagged rows
                    // would otherwise be kept too.
                    cmdGSTR2 = new MySqlCommand("Delete from formgstr2hsnsum  where Gstr2Id=" + Gstr2Id + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdGSTR2.ExecuteNonQuery();
                }
                // Loaded after the delete on the same connection, so in replace mode dtTarget
                // holds only the 'U' rows the delete kept, and in append mode all existing rows.
                string strSql = "Select * from formgstr2hsnsum  where Gstr2Id=" + Gstr2Id + "";
                cmdGSTR2 = new MySqlCommand(strSql, cnGST);
                MySqlDataAdapter da = new MySqlDataAdapter(strSql, cnGST);
                DataTable dtTarget = new DataTable("formgstr2hsnsum");
                da.Fill(dtTarget);

                double dblQuantity = 0;
                double dblTotalVal = 0;
                double dblIGST = 0;
                double dblCGST = 0;
                double dblSGST = 0;
                double dblCess = 0;

                // Distinct (F1, F2, F3) triples, so each HSN/description/unit combination is
                // handled once no matter how many sheet rows share it.
                DataTable dtGroup = dtexcelHSN.DefaultView.ToTable(true, "F1", "F2", "F3");

                foreach (DataRow dr1 in dtGroup.Rows)
                {
                    dblQuantity = 0;
                    dblTotalVal = 0;
                    // dblTaxableVal is a class field, not a local, so it is reset here with the
                    // locals before each group's sums.
                    dblTaxableVal = 0;
                    dblIGST = 0;
                    dblCGST = 0;
                    dblSGST = 0;
                    dblCess = 0;

                    // Skips the title, "No. of HSN" and "HSN" header rows, and any group lacking a
                    // description or unit.
                    if (dr1[0].ToString() != "Summary For HSN(13)" && dr1[0].ToString() != "No. of HSN" && dr1[0].ToString() != "HSN" && dr1[1].ToString() != ""
                        && dr1[2].ToString() != "")
                    {
                        bool blnNewHsn;
                        // Existing-row check: with a blank HSN code a group matches on Description
                        // plus the unit's text before the first '-', otherwise on HsnSac alone.
                        // Example: unit "KGS-KILOGRAMS" is compared as "KGS".
                        if (string.IsNullOrEmpty(dr1[0].ToString()))
                        {
                            if (dr1[2].ToString().Contains("-"))
                            {
                                // Single quotes are doubled because the description is embedded in
                                // a DataTable filter expression, where an unescaped quote would
                                // end the string literal.
                                blnNewHsn = dtTarget.Select("Description = '" + dr1[1].ToString().Replace("'", "''") + "' AND UnitOfMeasure= '" + dr1[2].ToString().Split('-')[0] + "'").ToArray().Length == 0;
                            }
                            else
                            {
                                blnNewHsn = dtTarget.Select("Description = '" + dr1[1].ToString().Replace("'", "''") + "' AND UnitOfMeasure= '" + dr1[2].ToString() + "'").ToArray().Length == 0;
                            }

                        }
                        else
                        {
                            // dtTarget is not updated by the inserts in this loop, so this check
                            // only looks at rows stored before the loop began.
                            blnNewHsn = dtTarget.Select("HsnSac = '" + dr1[0].ToString() + "'").ToArray().Length == 0;
                        }

                        if (blnNewHsn)
                        {
                            // Gathers every sheet row of this group. Isnull(F1,'') lets a blank
                            // HSN code match, since the DBNull in dr1[0] concatenates as an empty
                            // string.
                            foreach (DataRow dr in dtexcelHSN.Select("Isnull(F1,'')= '" + dr1[0] + "' AND Isnull(F2,'')= '" + dr1[1].ToString().Replace("'", "''") + "'  AND Isnull(F3,'')= '" + dr1[2] + "'"))
                            {
                                // F4 quantity, F5 total value, F6 taxable value, F7 IGST, F8 CGST,
                                // F9 SGST, F10 cess, with blank cells counted as 0. Example: two
                                // rows "1001", "WHEAT", "KGS-KILOGRAMS" with quantities 10 and 5
                                // give one insert with Quantity 15 and unit "KGS".
                                dblQuantity = dblQuantity + Convert.ToDouble(string.IsNullOrEmpty(dr["F4"].ToString()) ? 0 : dr["F4"]);
                                dblTotalVal = dblTotalVal + Convert.ToDouble(string.IsNullOrEmpty(dr["F5"].ToString()) ? 0 : dr["F5"]);
                                dblTaxableVal = dblTaxableVal + Convert.ToDouble(string.IsNullOrEmpty(dr["F6"].ToString()) ? 0 : dr["F6"]);
                                dblIGST = dblIGST + Convert.ToDouble(string.IsNullOrEmpty(dr["F7"].ToString()) ? 0 : dr["F7"]);
                                dblCGST = dblCGST + Convert.ToDouble(string.IsNullOrEmpty(dr["F8"].ToString()) ? 0 : dr["F8"]);
                                dblSGST = dblSGST + Convert.ToDouble(string.IsNullOrEmpty(dr["F9"].ToString()) ? 0 : dr["F9"]);
                                dblCess = dblCess + Convert.ToDouble(string.IsNullOrEmpty(dr["F10"].ToString()) ? 0 : dr["F10"]);
                            }
                            cmdGSTR2 = new MySqlCommand("Insert Into formgstr2hsnsum (Gstr2Id,HsnSac,Description,UnitofMeasure,Quantity,TotalValue,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt)"
                                                        + " Values (@Gstr2Id,@HsnSac,@Description,@UnitofMeasure,@Quantity,@TotalValue,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt) ", cnGST);
                            cmdGSTR2.Parameters.AddWithValue("@Gstr2Id", Gstr2Id);
                            cmdGSTR2.Parameters.AddWithValue("@HsnSac", dr1[0].ToString());
                            // The stored description is trimmed and cut to its first 30
                            // characters.
                            if (dr1[1].ToString().Trim().Length > 30)
                            {
                                cmdGSTR2.Parameters.AddWithValue("@Description", dr1[1].ToString().Trim().Substring(0, 30));
                            }
                            else
                            {
                                cmdGSTR2.Parameters.AddWithValue("@Description", dr1[1].ToString().Trim());
                            }

                            // "OTHERS" is stored as "OTH"; any other unit keeps only the text
                            // before its first '-', or the whole text when it has no dash.
                            if (dr1[2].ToString() == "OTHERS")
                            {
                                cmdGSTR2.Parameters.AddWithValue("@UnitOfMeasure", "OTH");
                            }
                            else
                            {
                                cmdGSTR2.Parameters.AddWithValue("@UnitOfMeasure", dr1[2].ToString().Split('-')[0]);
                            }
                            cmdGSTR2.Parameters.AddWithValue("@Quantity", dblQuantity);
                            cmdGSTR2.Parameters.AddWithValue("@TotalValue", dblTotalVal);
                            cmdGSTR2.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            cmdGSTR2.Parameters.AddWithValue("@IGSTAmt", dblIGST);
                            cmdGSTR2.Parameters.AddWithValue("@CGSTAmt", dblCGST);
                            cmdGSTR2.Parameters.AddWithValue("@SGSTAmt", dblSGST);
                            cmdGSTR2.Parameters.AddWithValue("@InvCessAmt", dblCess);
                            cmdGSTR2.ExecuteNonQuery();
                        }
                    }
                }
                // All inserted groups become visible together; on an exception the catch rolls
                // back the delete as well.
                tx.Commit();
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = "Error in Importing the excel file.";
            }
            return true;
        }

        #endregion

        #region

        /// <summary>
        /// Imports the "at" sheet into formgstr2taxliability: each place-of-supply and rate pair
        /// not already stored becomes one record, with the tax split worked out from the advance
        /// amount and the rate.
        /// </summary>
        public bool ImpGSTR2at()
        {
            MySqlTransaction tx = null;
            try
            {
                IWorksheet at = wb.Worksheets["at"];
                DataTable drat = at.ExportDataTable(at.UsedRange, ExcelExportDataTableOptions.None);
                for (int i = 0; i < drat.Columns.Count; i++)
                {
                    drat.Columns[i].ColumnName = string.Format("F{0}", i + 1);
                }
                DataTable dtexcelAT = new DataTable();
                dtexcelAT = drat.Select("F1 is Not NULL").CopyToDataTable();

                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmdGSTR2;
                cmdGSTR2 = new MySqlCommand();
                cmdGSTR2 = new MySqlCommand("Select Gstr2Id from formgstr2 where ClientId=@ClientId"
                    + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by Gstr2Id", cnGST);
                cmdGSTR2.Parameters.AddWithValue("@ClientId", TPClientID);
                cmdGSTR2.Parameters.AddWithValue("@FilingPeriod", filingPeriod ?? "");
                var Gstr2Id = cmdGSTR2.ExecuteScalar();

                if (Gstr2Id == null)
                {
                    cmdGSTR2 = new MySqlCommand("Insert Into formgstr2 (ClientId,GSTIN,FilingPeriod,ViewMode)"
                        + " Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode);Select LAST_INSERT_ID()", cnGST);
                    cmdGSTR2.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmdGSTR2.Parameters.AddWithValue("@GSTIN", gstin);
                    cmdGSTR2.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmdGSTR2.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    Gstr2Id = cmdGSTR2.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // As with the HSN summary, rows flagged 'U' in ctlUploadFlag are kept when the
                    // sheet replaces the existing data.
                    cmdGSTR2 = new MySqlCommand("Delete from formgstr2taxliability where Gstr2Id=" + Gstr2Id + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmdGSTR2.ExecuteNonQuery();
                }
                // Existing rows are read into dtTarget only to skip place-of-supply and rate pairs
                // already present; the inserts below do not add to it.
                string strSql = "Select * from formgstr2taxliability  where Gstr2Id=" + Gstr2Id + "";
                cmdGSTR2 = new MySqlCommand(strSql, cnGST);
                MySqlDataAdapter da = new MySqlDataAdapter(strSql, cnGST);
                DataTable dtTarget = new DataTable("formgstr2taxliability");
                da.Fill(dtTarget);
                foreach (DataRow dr in dtexcelAT.Rows)
                {
                    // The title comparison trims the cell first; the "Place Of Supply"
                    // column-header row is skipped as well.
                    if ((dtexcelAT.Rows.IndexOf(dr) >= 0) && (dr[0].ToString().Trim() != "Summary For  Tax Liability on Advance Paid  under reverse charge(10 A)" && dr[0].ToString() != "Place Of Supply"))
                    {
                        // POS is the first two characters of F1 after left-padding with '0' to two
                        // characters. Example: "9" gives "09", "29-Karnataka" gives "29". A blank
                        // rate is compared as 0, and the rate text is placed in the filter as a
                        // number.
                        if (dtTarget.Select("POS = '" + dr[0].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND Rate= " + (dr[1].ToString() != "" ? dr[1].ToString() : "0") + "").ToArray().Length == 0)
                        {


                            cmdGSTR2 = new MySqlCommand("Insert Into formgstr2taxliability (Gstr2Id,POS,Rate,SupplyType,AdvanceReceivedAmt,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,AdvAdApplicableTo)"
                                                        + " values (@Gstr2Id,@POS,@Rate,@SupplyType,@AdvanceReceivedAmt,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@AdvAdApplicableTo)", cnGST);
                            cmdGSTR2.Parameters.AddWithValue("@Gstr2Id", Gstr2Id);
                            if (dr[1].ToString() != "")
                            {
                                dblRate = dr[1].ToString();
                            }
                            else
                            {
                                dblRate = "0";
                            }
                            // F3, the advance amount, is the base for the tax and is also stored
                            // as AdvanceReceivedAmt.
                            dblTaxableVal = Convert.ToDouble(string.IsNullOrEmpty(dr[2].ToString()) ? 0 : dr[2]);
                            cmdGSTR2.Parameters.AddWithValue("@POS", dr[0].ToString().PadLeft(2, '0').Substring(0, 2));
                            // An empty first cell reaches the else branch, stored with POS "00"
                            // and treated as intra-state.
                            if (dr[0].ToString() != "" && dr[0].ToString() != null)
                            {
                                // The supply is intra-state when the first two characters of gstin
                                // equal the POS code. Example: rate 18 and amount 1000 with gstin
                                // starting "27" and POS "27" give CGST 90, SGST 90, IGST 0 and
                                // "INTRA"; POS "29" gives IGST 180 and "INTER".
                                if (gstin.ToString().Substring(0, 2) == dr[0].ToString().PadLeft(2, '0').Substring(0, 2))
                                {
                                    cmdGSTR2.Parameters.AddWithValue("@IGSTAmt", 0);
                                    cmdGSTR2.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                    cmdGSTR2.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                    cmdGSTR2.Parameters.AddWithValue("@SupplyType", "INTRA");
                                }
                                else
                                {
                                    // For an inter-state supply the whole tax goes to IGST, rate ×
                                    // amount / 100, with CGST and SGST zero.
                                    cmdGSTR2.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                    cmdGSTR2.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmdGSTR2.Parameters.AddWithValue("@SGSTAmt", 0);
                                    cmdGSTR2.Parameters.AddWithValue("@SupplyType", "INTER");
                                }
                            }
                            else
                            {
                                cmdGSTR2.Parameters.AddWithValue("@IGSTAmt", 0);
                                cmdGSTR2.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                cmdGSTR2.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                cmdGSTR2.Parameters.AddWithValue("@SupplyType", "INTRA");
                            }
                            // AdvAdApplicableTo is written as an empty string for every imported
                            // row.
                            cmdGSTR2.Parameters.AddWithValue("@AdvAdApplicableTo", "");
                            cmdGSTR2.Parameters.AddWithValue("@Rate", dblRate);

                            cmdGSTR2.Parameters.AddWithValue("@AdvanceReceivedAmt", dblTaxableVal);
                            // F4 is taken as the cess amount, stored unchanged and with a blank
                            // cell counted as 0.
                            cmdGSTR2.Parameters.AddWithValue("@InvCessAmt", Convert.ToDouble(string.IsNullOrEmpty(dr[3].ToString()) ? 0 : dr[3]));

                            cmdGSTR2.ExecuteNonQuery();
                        }
                    }
                }
                // Commits all rows of the sheet together; a failed row rolls back the delete and
                // every earlier insert.
                tx.Commit();
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = "Error in Importing the excel file.";
            }
            return true;
        }

        #endregion

        #region GetAtadj

        /// <summary>
        /// Imports the "atadj" sheet into formgstr2taxpaid using the same column layout, duplicate
        /// check and tax split as the "at" import, with its own title row skipped.
        /// </summary>
        public bool ImpGSTR2atadj()
        {
            MySqlTransaction tx = null;
            try
            {
                IWorksheet atadj = wb.Worksheets["atadj"];
                DataTable dratadj = atadj.ExportDataTable(atadj.UsedRange, ExcelExportDataTableOptions.None);
                for (int i = 0; i < dratadj.Columns.Count; i++)
                {
                    dratadj.Columns[i].ColumnName = string.Format("F{0}", i + 1);
                }
                DataTable dtexcelAdj = new DataTable();
                dtexcelAdj = dratadj.Select("F1 is Not NULL").CopyToDataTable();

                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                MySqlCommand cmdGSTR2;
                cmdGSTR2 = new MySqlCommand();
                cmdGSTR2 = new MySqlCommand("Select Gstr2Id from formgstr2 where ClientId=@ClientId"
                    + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by Gstr2Id", cnGST);
                cmdGSTR2.Parameters.AddWithValue("@ClientId", TPClientID);
                cmdGSTR2.Parameters.AddWithValue("@FilingPeriod", filingPeriod ?? "");
                var Gstr2Id = cmdGSTR2.ExecuteScalar();
                if (Gstr2Id == null)
                {
                    cmdGSTR2 = new MySqlCommand("Insert Into formgstr2 (ClientId,GSTIN,FilingPeriod,ViewMode)"
                        + " Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode);Select LAST_INSERT_ID()", cnGST);
                    cmdGSTR2.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmdGSTR2.Parameters.AddWithValue("@GSTIN", gstin);
                    cmdGSTR2.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmdGSTR2.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    Gstr2Id = cmdGSTR2.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // The same replace rule: with AppendON false only rows whose ctlUploadFlag is
                    // 'U' survive.
                    cmdGSTR2 = new MySqlCommand("Delete from formgstr2taxpaid where Gstr2Id=" + Gstr2Id + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL) ", cnGST);
                    cmdGSTR2.ExecuteNonQuery();
                }
                string strSql = "Select * from formgstr2taxpaid  where Gstr2Id=" + Gstr2Id + "";
                cmdGSTR2 = new MySqlCommand(strSql, cnGST);
                MySqlDataAdapter da = new MySqlDataAdapter(strSql, cnGST);
                DataTable dtTarget = new DataTable("formgstr2taxpaid");
                da.Fill(dtTarget);
                foreach (DataRow dr in dtexcelAdj.Rows)
                {
                    if ((dtexcelAdj.Rows.IndexOf(dr) >= 0) && (dr[0].ToString().Trim() != "Summary For Adjustment of advance tax paid earlier for reverse charge supplies (10 B)" && dr[0].ToString() != "Place Of Supply"))
                    {
                        // Same key as the "at" import: two-character zero-padded POS plus rate,
                        // blank rate as 0, compared only against rows stored before the loop.
                        if (dtTarget.Select("POS = '" + dr[0].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND Rate= " + (dr[1].ToString() != "" ? dr[1].ToString() : "0") + "").ToArray().Length == 0)
                        {

                            cmdGSTR2 = new MySqlCommand("Insert Into formgstr2taxpaid (Gstr2Id,POS,Rate,SupplyType,AdvanceReceivedAmt,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,AdvAdApplicableTo)"
                                                        + " values (@Gstr2Id,@POS,@Rate,@SupplyType,@AdvanceReceivedAmt,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@AdvAdApplicableTo)", cnGST);
                            cmdGSTR2.Parameters.AddWithValue("@Gstr2Id", Gstr2Id);
                            if (dr[1].ToString() != "")
                            {
                                dblRate = dr[1].ToString();
                            }
                            else
                            {
                                dblRate = "0";
                            }
                            // F3 is the adjusted advance amount; it is both the tax base and the
                            // stored AdvanceReceivedAmt.
                            dblTaxableVal = Convert.ToDouble(string.IsNullOrEmpty(dr[2].ToString()) ? 0 : dr[2]);
                            cmdGSTR2.Parameters.AddWithValue("@POS", dr[0].ToString().PadLeft(2, '0').Substring(0, 2));
                            if (dr[0].ToString() != "" && dr[0].ToString() != null)
                            {
                                // Same intra/inter split as the "at" import: a matching gstin
                                // state code halves rate × amount / 100 into CGST and SGST,
                                // otherwise the full amount goes to IGST.
                                if (gstin.ToString().Substring(0, 2) == dr[0].ToString().PadLeft(2, '0').Substring(0, 2))
                                {
                                    cmdGSTR2.Parameters.AddWithValue("@IGSTAmt", 0);
                                    cmdGSTR2.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                    cmdGSTR2.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                    cmdGSTR2.Parameters.AddWithValue("@SupplyType", "INTRA");
                                }
                                else
                                {
                                    cmdGSTR2.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(dblRate) * dblTaxableVal / 100);
                                    cmdGSTR2.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmdGSTR2.Parameters.AddWithValue("@SGSTAmt", 0);
                                    cmdGSTR2.Parameters.AddWithValue("@SupplyType", "INTER");
                                }
                            }
                            else
                            {
                                // An empty place of supply is stored with POS "00" and the
                                // intra-state split.
                                cmdGSTR2.Parameters.AddWithValue("@IGSTAmt", 0);
                                cmdGSTR2.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                cmdGSTR2.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                cmdGSTR2.Parameters.AddWithValue("@SupplyType", "INTRA");
                            }
                            cmdGSTR2.Parameters.AddWithValue("@AdvAdApplicableTo", "");
                            cmdGSTR2.Parameters.AddWithValue("@Rate", dblRate);

                            cmdGSTR2.Parameters.AddWithValue("@AdvanceReceivedAmt", dblTaxableVal);
                            // F4 is stored as the cess amount, blank counted as 0.
                            cmdGSTR2.Parameters.AddWithValue("@InvCessAmt", Convert.ToDouble(string.IsNullOrEmpty(dr[3].ToString()) ? 0 : dr[3]));

                            cmdGSTR2.ExecuteNonQuery();
                        }
                    }
                }
                // Commits the whole "atadj" sheet at once.
                tx.Commit();
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = "Error in Importing the excel file.";
            }
            // As in the other imports, true is returned either way and failure shows only in
            // strError and the log.
            return true;
        }

        #endregion
    }
}
