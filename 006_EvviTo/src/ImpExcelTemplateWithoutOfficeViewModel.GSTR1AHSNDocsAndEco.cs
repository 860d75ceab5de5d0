/*
 * Imports the hsn(b2b), hsn(b2c), docs and eco sheets of the workbook in wb into MySQL tables over
 * the shared connection cnGST. Each importer exports a sheet's used range to a DataTable and
 * renames its columns F1, F2, … by position. It then drops blank and header rows and finds or
 * creates the saved GSTR1A FormGstr1 row for TPClientID and filingPeriod. Inside a transaction it
 * clears unlocked rows unless AppendON is set, inserts aggregated rows and commits. On failure
 * each importer rolls back, logs through Logger.DBError with prgBar and appends a sheet tag to
 * strError. The FormGstr1 row is created before the transaction starts, so it stays even when a
 * sheet import rolls back.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using MySql.Data.MySqlClient;
using System.Data.Odbc;
using System.Dynamic;

using System.ComponentModel;
using Syncfusion.XlsIO;


namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// Reads the hsn(b2b) sheet, groups its rows by HSN code, unit (UQC) and rate, and sums
        /// each group's amounts. It inserts one summary row per group that is not already stored
        /// under the return's Gstr1Id. Returns true after commit; on any exception it rolls back,
        /// logs, appends "HSN-B2B," to strError and returns false.
        /// </summary>
        public bool ImpGSTR1Ahsnb2b()
        {
            // Stays null until the transaction starts, so the catch block rolls back only when a
            // transaction was actually begun.
            MySqlTransaction tx = null;
            try
            {
                IWorksheet iWs = wb.Worksheets["hsn(b2b)"];

                // The None option treats no row as column names, so header text arrives as
                // ordinary data rows, which the filter below removes.
                DataTable dtDocData = iWs.ExportDataTable(iWs.UsedRange, ExcelExportDataTableOptions.None);
                for (int i = 0; i < dtDocData.Columns.Count; i++)
                {
                    // Columns are renamed by position, so every filter string below addresses a
                    // column by its place in the sheet rather than by header text.
                    dtDocData.Columns[i].ColumnName = string.Format("F{0}", (i + 1));
                }

                DataTable dtHSNB2B;
                dtHSNB2B = new DataTable();


                // Keeps rows that have an HSN code (F1) and a unit (F3), and drops header rows
                // whose F3 cell reads 'UQC'. If nothing matches, CopyToDataTable throws
                // InvalidOperationException, which reaches the catch block and fails the sheet.
                dtHSNB2B = dtDocData.Select("F1 IS NOT NULL And F3 IS NOT NULL AND F3 <> 'UQC'").CopyToDataTable();




                // cnGST is shared by these importers; it is opened only if closed and is not
                // closed here afterwards.
                if (cnGST.State == System.Data.ConnectionState.Closed) cnGST.Open();


                MySqlCommand mycmd = new MySqlCommand();

                int i1 = 0;
                double totalQuantity = 0, totalValue = 0, taxableValue = 0, integratedTaxAmount = 0, centralTaxAmount = 0, stateUTTaxAmount = 0, cessAmt = 0;
                // Looks up the saved GSTR1A return for this client and filing period.
                // ExecuteScalar returns the first column of the first row, so with the ORDER BY
                // the lowest Gstr1Id is used when several exist.
                mycmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=" + TPClientID + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                mycmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object obj1 = mycmd.ExecuteScalar();
                if (obj1 == null)
                {
                    // When no return exists, a header row is created with zero turnover and empty
                    // version fields. The trailing SELECT LAST_INSERT_ID() makes ExecuteScalar
                    // yield the new id. This runs before BeginTransaction, so the row persists
                    // even if the sheet import later rolls back.
                    mycmd = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) " +
                                "Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);" +
                                                "Select LAST_INSERT_ID()", cnGST);
                    mycmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    mycmd.Parameters.AddWithValue("@GSTIN", gstin);
                    mycmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    mycmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    mycmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    mycmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    mycmd.Parameters.AddWithValue("@AppVersion", "");
                    mycmd.Parameters.AddWithValue("@HashCode", "");
                    mycmd.Parameters.AddWithValue("@AppMode", "");
                    mycmd.Parameters.AddWithValue("@FormName", "GSTR1A");
                    obj1 = mycmd.ExecuteScalar();
                }
                // The delete and all inserts run after this point, so a failure rolls them back
                // together.
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // In replace mode, stored summary rows for this return are removed except
                    // those with ctlUploadFlag 'U'. Those rows survive and then block re-insertion
                    // of the same group through the duplicate check below.
                    mycmd = new MySqlCommand("Delete from formgstr1hsnb2bsummary  where Gstr1Id=" + obj1 + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    mycmd.ExecuteNonQuery();
                }

                string SQL1 = "Select * from formgstr1hsnb2bsummary  where Gstr1Id=" + obj1 + "";
                mycmd = new MySqlCommand(SQL1, cnGST);

                // dt1 is a snapshot of stored rows taken after the delete. It is not refreshed
                // while inserting, so the duplicate check compares only against rows that existed
                // before the loop.
                MySqlDataAdapter da = new MySqlDataAdapter(SQL1, cnGST);
                DataTable dt1 = new DataTable("formgstr1hsnb2bsummary");
                da.Fill(dt1);


                foreach (DataRow dr in dtHSNB2B.Rows)
                {
                    // HSN codes are trimmed in place before grouping, so ' 1001' and '1001' fall
                    // into one group; the unit and rate columns are not trimmed.
                    dr[0] = dr[0].ToString().Trim();
                }
                // ToTable(true, ...) yields the distinct (F1, F3, F6) combinations of HSN, unit
                // and rate; in the result dr[0] is the HSN code, dr[1] the unit and dr[2] the
                // rate.
                foreach (DataRow dr in dtHSNB2B.DefaultView.ToTable(true, "F1", "F3", "F6").Rows)
                {

                    totalQuantity = 0; totalValue = 0; taxableValue = 0; integratedTaxAmount = 0; centralTaxAmount = 0; stateUTTaxAmount = 0; cessAmt = 0;
                    // SNo is incremented before the skip test, so a skipped group leaves a gap: if
                    // the second of three groups is already stored, the inserted rows get SNo 1
                    // and 3.
                    i1++;
                    // A group is skipped if a stored row has the same HSN code, unit and rate.
                    if (dt1.Select("HsnSac = '" + dr[0].ToString().Replace("'", "''") + "' AND UnitOfMeasure = '" + dr[1].ToString().Split('-')[0].Replace("'", "''") + "' AND Isnull(Rate,0) = " + Convert.ToDouble(string.IsNullOrEmpty(dr[2].ToString()) ? "0" : dr[2]).ToString(System.Globalization.CultureInfo.InvariantCulture)).Length != 0)
                    { continue; }

                    // Collects every sheet row of this group. F3 is matched on the full unit text
                    // here, while the stored unit and the duplicate check use only the part before
                    // the first hyphen.
                    foreach (DataRow drh in (dtHSNB2B.Select("Isnull(F1,'')= '" + dr[0].ToString() + "' AND Isnull(F6,'')= '" + dr[2].ToString() + "' AND Isnull(F3,'')= '" + dr[1].ToString() + "'")))
                    {
                        // Empty or DBNull cells count as zero. Example: two rows of HSN 1001, unit
                        // NOS-NUMBERS and rate 5, with F4 quantities 10 and 4 and F7 taxable
                        // values 1000 and 400, give Quantity 14 and TaxableValue 1400.
                        totalQuantity += Convert.ToDouble(string.IsNullOrEmpty(drh["F4"].ToString()) ? "0" : drh["F4"]);
                        totalValue += Convert.ToDouble(string.IsNullOrEmpty(drh["F5"].ToString()) ? "0" : drh["F5"]);
                        taxableValue += Convert.ToDouble(string.IsNullOrEmpty(drh["F7"].ToString()) ? "0" : drh["F7"]);
                        integratedTaxAmount += Convert.ToDouble(string.IsNullOrEmpty(drh["F8"].ToString()) ? "0" : drh["F8"]);
                        centralTaxAmount += Convert.ToDouble(string.IsNullOrEmpty(drh["F9"].ToString()) ? "0" : drh["F9"]);
                        stateUTTaxAmount += Convert.ToDouble(string.IsNullOrEmpty(drh["F10"].ToString()) ? "0" : drh["F10"]);
                        cessAmt += Convert.ToDouble(string.IsNullOrEmpty(drh["F11"].ToString()) ? "0" : drh["F11"]);
                    }


                    // One row per group: F4 quantity, F5 total value, F7 taxable value, F8 IGST,
                    // F9 CGST, F10 SGST and F11 cess. Description is always stored empty.
                    mycmd = new MySqlCommand("Insert Into formgstr1hsnb2bsummary (Gstr1Id,SNo,HsnSac,Description,UnitOfMeasure,Quantity,TotalValue,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,Rate) " +
                               "values (@Gstr1Id,@SNo,@HsnSac,@Description,@UnitOfMeasure,@Quantity,@TotalValue,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@Rate)", cnGST);
                    mycmd.Parameters.AddWithValue("@Gstr1Id", obj1);
                    mycmd.Parameters.AddWithValue("@HsnSac", dr[0]);
                    mycmd.Parameters.AddWithValue("@SNo", i1);
                    mycmd.Parameters.AddWithValue("@Description", "");
                    // Only the text before the first hyphen is stored, so 'NOS-NUMBERS' becomes
                    // 'NOS'; a unit without a hyphen is stored whole.
                    mycmd.Parameters.AddWithValue("@UnitOfMeasure", dr[1].ToString().Split('-')[0]);
                    mycmd.Parameters.AddWithValue("@Quantity", totalQuantity);
                    mycmd.Parameters.AddWithValue("@TotalValue", totalValue);
                    mycmd.Parameters.AddWithValue("@TaxableValue", taxableValue);
                    mycmd.Parameters.AddWithValue("@IGSTAmt", integratedTaxAmount);
                    mycmd.Parameters.AddWithValue("@CGSTAmt", centralTaxAmount);
                    mycmd.Parameters.AddWithValue("@SGSTAmt", stateUTTaxAmount);
                    mycmd.Parameters.AddWithValue("@InvCessAmt", cessAmt);
                    // An empty rate cell is stored as 0, which matches the Isnull(Rate,0)
                    // comparison used by the duplicate check.
                    mycmd.Parameters.AddWithValue("@Rate", Convert.ToDouble(string.IsNullOrEmpty(dr[2].ToString()) ? "0" : dr[2]));

                    mycmd.ExecuteNonQuery();
                }

                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // A failing rollback is swallowed so that the original exception is still logged
                // and the sheet tag is still recorded.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // strError accumulates comma-terminated tags for every sheet that failed during
                // the import.
                strError += "HSN-B2B,";
                return false;
            }
        }

        /// <summary>
        /// Same flow as the hsn(b2b) import, applied to the "hsn(b2c)" sheet. Its delete acts on
        /// formgstr1hsnb2csummary, its insert targets the same table, and a
        /// failure appends "HSN-B2C," to strError.
        /// </summary>
        public bool ImpGSTR1Ahsnb2c()
        {
            MySqlTransaction tx = null;
            try
            {
                IWorksheet iWs = wb.Worksheets["hsn(b2c)"];

                DataTable dtDocData = iWs.ExportDataTable(iWs.UsedRange, ExcelExportDataTableOptions.None);
                for (int i = 0; i < dtDocData.Columns.Count; i++)
                {
                    dtDocData.Columns[i].ColumnName = string.Format("F{0}", (i + 1));
                }

                DataTable dtHSNB2B;
                dtHSNB2B = new DataTable();


                // Same filter as the b2b import. An empty result likewise throws in
                // CopyToDataTable, and the method returns false with "HSN-B2C," recorded.
                dtHSNB2B = dtDocData.Select("F1 IS NOT NULL And F3 IS NOT NULL AND F3 <> 'UQC'").CopyToDataTable();




                if (cnGST.State == System.Data.ConnectionState.Closed) cnGST.Open();


                MySqlCommand mycmd = new MySqlCommand();

                int i1 = 0;
                double totalQuantity = 0, totalValue = 0, taxableValue = 0, integratedTaxAmount = 0, centralTaxAmount = 0, stateUTTaxAmount = 0, cessAmt = 0;
                mycmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=" + TPClientID + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                mycmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object obj1 = mycmd.ExecuteScalar();
                if (obj1 == null)
                {
                    mycmd = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) " +
                                "Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);" +
                                                "Select LAST_INSERT_ID()", cnGST);
                    mycmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    mycmd.Parameters.AddWithValue("@GSTIN", gstin);
                    mycmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    mycmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    mycmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    mycmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    mycmd.Parameters.AddWithValue("@AppVersion", "");
                    mycmd.Parameters.AddWithValue("@HashCode", "");
                    mycmd.Parameters.AddWithValue("@AppMode", "");
                    mycmd.Parameters.AddWithValue("@FormName", "GSTR1A");
                    obj1 = mycmd.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // Rows flagged 'U' in formgstr1hsnb2csummary survive this clear and suppress
                    // matching groups in the loop below.
                    mycmd = new MySqlCommand("Delete from formgstr1hsnb2csummary  where Gstr1Id=" + obj1 + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    mycmd.ExecuteNonQuery();
                }

                string SQL1 = "Select * from formgstr1hsnb2csummary  where Gstr1Id=" + obj1 + "";
                mycmd = new MySqlCommand(SQL1, cnGST);

                MySqlDataAdapter da = new MySqlDataAdapter(SQL1, cnGST);
                DataTable dt1 = new DataTable("formgstr1hsnb2csummary");
                da.Fill(dt1);


                foreach (DataRow dr in dtHSNB2B.Rows)
                {
                    dr[0] = dr[0].ToString().Trim();
                }
                foreach (DataRow dr in dtHSNB2B.DefaultView.ToTable(true, "F1", "F3", "F6").Rows)
                {

                    totalQuantity = 0; totalValue = 0; taxableValue = 0; integratedTaxAmount = 0; centralTaxAmount = 0; stateUTTaxAmount = 0; cessAmt = 0;
                    i1++;
                    // A group is skipped if a stored row has the same HSN code, unit and rate.
                    if (dt1.Select("HsnSac = '" + dr[0].ToString().Replace("'", "''") + "' AND UnitOfMeasure = '" + dr[1].ToString().Split('-')[0].Replace("'", "''") + "' AND Isnull(Rate,0) = " + Convert.ToDouble(string.IsNullOrEmpty(dr[2].ToString()) ? "0" : dr[2]).ToString(System.Globalization.CultureInfo.InvariantCulture)).Length != 0)
                    { continue; }

                    // Sums the same F4 to F11 columns as the b2b import, matching the unit and
                    // rate cells as text.
                    foreach (DataRow drh in (dtHSNB2B.Select("Isnull(F1,'')= '" + dr[0].ToString() + "' AND Isnull(F6,'')= '" + dr[2].ToString() + "' AND Isnull(F3,'')= '" + dr[1].ToString() + "'")))
                    {
                        totalQuantity += Convert.ToDouble(string.IsNullOrEmpty(drh["F4"].ToString()) ? "0" : drh["F4"]);
                        totalValue += Convert.ToDouble(string.IsNullOrEmpty(drh["F5"].ToString()) ? "0" : drh["F5"]);
                        taxableValue += Convert.ToDouble(string.IsNullOrEmpty(drh["F7"].ToString()) ? "0" : drh["F7"]);
                        integratedTaxAmount += Convert.ToDouble(string.IsNullOrEmpty(drh["F8"].ToString()) ? "0" : drh["F8"]);
                        centralTaxAmount += Convert.ToDouble(string.IsNullOrEmpty(drh["F9"].ToString()) ? "0" : drh["F9"]);
                        stateUTTaxAmount += Convert.ToDouble(string.IsNullOrEmpty(drh["F10"].ToString()) ? "0" : drh["F10"]);
                        cessAmt += Convert.ToDouble(string.IsNullOrEmpty(drh["F11"].ToString()) ? "0" : drh["F11"]);
                    }


                    mycmd = new MySqlCommand("Insert Into formgstr1hsnb2csummary (Gstr1Id,SNo,HsnSac,Description,UnitOfMeasure,Quantity,TotalValue,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,Rate) " +
                               "values (@Gstr1Id,@SNo,@HsnSac,@Description,@UnitOfMeasure,@Quantity,@TotalValue,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@Rate)", cnGST);
                    mycmd.Parameters.AddWithValue("@Gstr1Id", obj1);
                    mycmd.Parameters.AddWithValue("@HsnSac", dr[0]);
                    mycmd.Parameters.AddWithValue("@SNo", i1);
                    mycmd.Parameters.AddWithValue("@Description", "");
                    mycmd.Parameters.AddWithValue("@UnitOfMeasure", dr[1].ToString().Split('-')[0]);
                    mycmd.Parameters.AddWithValue("@Quantity", totalQuantity);
                    mycmd.Parameters.AddWithValue("@TotalValue", totalValue);
                    mycmd.Parameters.AddWithValue("@TaxableValue", taxableValue);
                    mycmd.Parameters.AddWithValue("@IGSTAmt", integratedTaxAmount);
                    mycmd.Parameters.AddWithValue("@CGSTAmt", centralTaxAmount);
                    mycmd.Parameters.AddWithValue("@SGSTAmt", stateUTTaxAmount);
                    mycmd.Parameters.AddWithValue("@InvCessAmt", cessAmt);
                    mycmd.Parameters.AddWithValue("@Rate", Convert.ToDouble(string.IsNullOrEmpty(dr[2].ToString()) ? "0" : dr[2]));
                    mycmd.ExecuteNonQuery();
                }

                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError += "HSN-B2C,";
                return false;
            }
        }

        /// <summary>
        /// Reads the docs sheet and inserts one formgstr1docissued row per data row. It translates
        /// the document type text into a code and numbers rows within each type. Returns true after
        /// commit; on failure it rolls back, logs, appends "DOCS," to strError and returns false.
        /// </summary>
        public bool ImpGSTR1Adocs()
        {
            MySqlTransaction tx = null;
            try
            {
                IWorksheet iWs = wb.Worksheets["docs"];
                DataTable dtDocData = iWs.ExportDataTable(iWs.UsedRange, ExcelExportDataTableOptions.None);
                for (int i = 0; i < dtDocData.Columns.Count; i++)
                {
                    dtDocData.Columns[i].ColumnName = string.Format("F{0}", (i + 1));
                }

                DataTable dtDocs;
                dtDocs = new DataTable();
                // Rows need a document type in F1 and are sorted by it, which places all rows of
                // one type next to each other. The serial numbering below depends on that
                // adjacency. An empty result throws in CopyToDataTable and fails the sheet.
                dtDocs = dtDocData.Select("F1 IS NOT NULL", "F1").CopyToDataTable();
                if (cnGST.State == System.Data.ConnectionState.Closed) cnGST.Open();

                MySqlCommand mycmd = new MySqlCommand();

                // strDoc holds the trimmed type of the previous inserted row, and serialNo holds
                // that row's position within its run of the same type.
                string strDoc = "";
                int serialNo = 1;

                mycmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=" + TPClientID + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                mycmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object obj1 = mycmd.ExecuteScalar();

                if (obj1 == null)
                {

                    mycmd = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) " +
                                "Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);" +
                                                "Select LAST_INSERT_ID()", cnGST);
                    mycmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    mycmd.Parameters.AddWithValue("@GSTIN", gstin);
                    mycmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    mycmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    mycmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    mycmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    mycmd.Parameters.AddWithValue("@AppVersion", "");
                    mycmd.Parameters.AddWithValue("@HashCode", "");
                    mycmd.Parameters.AddWithValue("@AppMode", "");
                    mycmd.Parameters.AddWithValue("@FormName", "GSTR1A");
                    obj1 = mycmd.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // Unlike the HSN and ECO imports, this clear has no ctlUploadFlag condition
                    // and removes every document row of the return. No duplicate check follows, so
                    // in append mode every sheet row is inserted alongside the stored ones.
                    mycmd = new MySqlCommand("Delete from formgstr1docissued  where Gstr1Id=" + obj1 + "", cnGST);
                    mycmd.ExecuteNonQuery();
                }
                foreach (DataRow dr in dtDocs.Rows)
                {
                    if (dtDocs.Rows.IndexOf(dr) >= 0)
                    {
                        mycmd = new MySqlCommand("Insert Into formgstr1docissued (Gstr1Id,DocumentNo,SerialNo,FromSerailNo,ToSerialNo,TotalNo,NetIssue,Cancelled) " +
                                   "values (@Gstr1Id,@DocumentNo,@SerialNo,@FromSerailNo,@ToSerialNo,@TotalNo,@NetIssue,@Cancelled)", cnGST);
                        // Heading rows are skipped: the 'Nature of Document' text in either
                        // spacing and the section title.
                        if ((dr[0].ToString() != "Nature  of Document") && (dr[0].ToString() != "Nature of Document") && (dr[0].ToString() != "Summary of documents issued during the tax period (13)"))
                        {
                            mycmd.Parameters.AddWithValue("@Gstr1Id", obj1);

                            // Example: sorted types Credit Note, Credit Note, Debit Note receive
                            // SerialNo 1, 2 and 1.
                            if (strDoc.ToString().Trim() == dr[0].ToString().Trim())
                            {
                                serialNo = serialNo + 1;
                            }
                            else
                            {
                                serialNo = 1;
                            }

                            strDoc = dr[0].ToString().Trim();

                            // Maps the trimmed type text to codes 1 to 12 in the order listed. Any
                            // other text, including spelling or spacing variants, stores code 0.
                            if (dr[0].ToString().Trim() == "Invoices for outward supply")
                            { mycmd.Parameters.AddWithValue("@DocumentNo", "1"); }
                            else if (dr[0].ToString().Trim() == "Invoices for inward supply from unregistered person")
                            { mycmd.Parameters.AddWithValue("@DocumentNo", "2"); }
                            else if (dr[0].ToString().Trim() == "Revised Invoice")
                            { mycmd.Parameters.AddWithValue("@DocumentNo", "3"); }
                            else if (dr[0].ToString().Trim() == "Debit Note")
                            { mycmd.Parameters.AddWithValue("@DocumentNo", "4"); }
                            else if (dr[0].ToString().Trim() == "Credit Note")
                            { mycmd.Parameters.AddWithValue("@DocumentNo", "5"); }
                            else if (dr[0].ToString().Trim() == "Receipt Voucher")
                            { mycmd.Parameters.AddWithValue("@DocumentNo", "6"); }
                            else if (dr[0].ToString().Trim() == "Payment Voucher")
                            { mycmd.Parameters.AddWithValue("@DocumentNo", "7"); }
                            else if (dr[0].ToString().Trim() == "Refund Voucher")
                            { mycmd.Parameters.AddWithValue("@DocumentNo", "8"); }
                            else if (dr[0].ToString().Trim() == "Delivery Challan for job work")
                            { mycmd.Parameters.AddWithValue("@DocumentNo", "9"); }
                            else if (dr[0].ToString().Trim() == "Delivery Challan for supply on approval")
                            { mycmd.Parameters.AddWithValue("@DocumentNo", "10"); }
                            else if (dr[0].ToString().Trim() == "Delivery Challan in case of liquid gas")
                            { mycmd.Parameters.AddWithValue("@DocumentNo", "11"); }
                            else if (dr[0].ToString().Trim() == "Delivery Challan in case other than by way of supply (excluding at S no. 9 to 11)")
                            { mycmd.Parameters.AddWithValue("@DocumentNo", "12"); }
                            else
                            { mycmd.Parameters.AddWithValue("@DocumentNo", "0"); }

                            mycmd.Parameters.AddWithValue("@SerialNo", serialNo);
                            // The serial range cells F2 and F3 are passed on as raw cell values
                            // without conversion.
                            mycmd.Parameters.AddWithValue("@FromSerailNo", dr[1]);
                            mycmd.Parameters.AddWithValue("@ToSerialNo", dr[2]);

                            // Empty counts become 0, and NetIssue is issued minus cancelled, so
                            // 100 and 3 give 97. A value Convert.ToInt64 cannot convert throws and
                            // rolls back the whole sheet.
                            long docIssued = Convert.ToInt64(string.IsNullOrEmpty(dr[3].ToString()) ? "0" : dr[3]);
                            long docCancelled = Convert.ToInt64(string.IsNullOrEmpty(dr[4].ToString()) ? "0" : dr[4]);
                            mycmd.Parameters.AddWithValue("@TotalNo", docIssued);
                            mycmd.Parameters.AddWithValue("@Cancelled", docCancelled);
                            mycmd.Parameters.AddWithValue("@NetIssue", (docIssued - docCancelled));
                            mycmd.ExecuteNonQuery();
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
                strError += "DOCS,";
                return false;
            }
        }

        /// <summary>
        /// Exports the eco sheet with formula cells resolved to their computed values and renames
        /// its columns F1, F2, … by position. It then passes the same table first to the section 52
        /// import and then to ImpGSTR1ASupEcoSec9Of5. It returns true whatever those two calls
        /// return, so their failures show up only in strError. There is no try block here, so an
        /// exception while reading the sheet reaches the caller.
        /// </summary>
        public bool ImpGSTR1Aeco()
        {
            IWorksheet iWs = wb.Worksheets["eco"];
            DataTable dtEco= iWs.ExportDataTable(iWs.UsedRange, ExcelExportDataTableOptions.ComputedFormulaValues);
            for (int i = 0; i < dtEco.Columns.Count; i++)
            {
                dtEco.Columns[i].ColumnName = string.Format("F{0}", (i + 1));
            }

            ImpGSTR1ASupEcoSec52(dtEco);

            ImpGSTR1ASupEcoSec9Of5(dtEco);
            return true;
        }

        /// <summary>
        /// Takes the eco rows that report tax collected under section 52 and groups them by the
        /// identifier in F2. For each identifier not already stored, it inserts one
        /// formgstr1supecosec52detail row holding the summed F4 to F8 amounts. Returns true after
        /// commit; on failure it rolls back, logs, appends "SupEcoSec52," to strError and returns
        /// false.
        /// </summary>
        public bool ImpGSTR1ASupEcoSec52(DataTable ecoMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable dtSupEcoSec52Data = new DataTable();
                // Only rows whose first column is exactly 'Liable to collect tax u/s 52(TCS)'
                // pass. The "not like" terms cannot reject such a row. No such rows leaves the
                // table empty, so nothing is inserted.
                DataRow[] ecoRows = ecoMainTable.Select("TRIM(F1) is Not NULL And TRIM(F1) Not like 'Nature of Supply%' And TRIM(F1) Not like 'Summary For Supplies through ECO-14%' And TRIM(F1) ='Liable to collect tax u/s 52(TCS)'");
                // Clone gives an empty table with the same columns, which avoids the exception
                // CopyToDataTable throws on an empty row set.
                dtSupEcoSec52Data = ecoRows.Length > 0 ? ecoRows.CopyToDataTable() : ecoMainTable.Clone();
                // Picks out just the F2 identifier column for trimming; at most one column can
                // match the name.
                DataColumn[] BlankedColumnInDataTable = dtSupEcoSec52Data.Columns.Cast<DataColumn>().Where(c => c.ColumnName == "F2").ToArray();
                foreach (DataRow dr in dtSupEcoSec52Data.Rows)
                {
                    foreach (DataColumn dc in BlankedColumnInDataTable)
                    {
                        // Trimming F2 in place makes the grouping, the F2 filters and the stored
                        // ETIN agree when cells carry surrounding spaces.
                        dr.SetField<string>(dc, dr.Field<string>(dc).Trim());
                    }
                }

                if (cnGST.State == System.Data.ConnectionState.Closed) cnGST.Open();

                MySqlCommand mycmd = new MySqlCommand();

                mycmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=" + TPClientID + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                mycmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object obj1 = mycmd.ExecuteScalar();
                if (obj1 == null)
                {
                    mycmd = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) " +
                                "Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);" +
                                                "Select LAST_INSERT_ID()", cnGST);
                    mycmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    mycmd.Parameters.AddWithValue("@GSTIN", gstin);
                    mycmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    mycmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    mycmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    mycmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    mycmd.Parameters.AddWithValue("@AppVersion", "");
                    mycmd.Parameters.AddWithValue("@HashCode", "");
                    mycmd.Parameters.AddWithValue("@AppMode", "");
                    mycmd.Parameters.AddWithValue("@FormName", "GSTR1A");
                    obj1 = mycmd.ExecuteScalar();
                }
                tx = cnGST.BeginTransaction();
                if (AppendON == false)
                {
                    // Rows flagged 'U' survive this clear, and their ETIN values then block new
                    // rows for the same identifier.
                    mycmd = new MySqlCommand("Delete from formgstr1supecosec52detail  where Gstr1Id=" + obj1 + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    mycmd.ExecuteNonQuery();
                }

                string strQuery = "Select * from formgstr1supecosec52detail  where Gstr1Id=" + obj1 + "";
                mycmd = new MySqlCommand(strQuery, cnGST);
                MySqlDataAdapter da = new MySqlDataAdapter(strQuery, cnGST);
                DataTable dt1 = new DataTable("formgstr1supecosec52detail");
                // Snapshot of the stored rows after the delete, used for the ETIN duplicate check
                // and not refreshed while inserting.
                da.Fill(dt1);

                // One row per distinct trimmed identifier, which drives the outer loop.
                DataTable dtSupEcoSec52DataInGroup = dtSupEcoSec52Data.DefaultView.ToTable(true, "F2");
                dtSupEcoSec52Data.DefaultView.Sort = "F2 Asc";

                double fIGSTAmt = 0;
                double fCGSTAmt = 0;
                double fSGSTAmt = 0;
                double fInvCessAmt = 0;
                int i1 = 0;
                foreach (DataRow dr in dtSupEcoSec52DataInGroup.Rows)
                {
                    // dblRate and dblTaxableVal are class members reset for each identifier;
                    // dblTaxableVal then carries the summed supplier value.
                    dblRate = "";
                    fInvCessAmt = 0;
                    dblTaxableVal = 0;

                    DataRow[] drInorder;
                    string strEcoTin = "F2='" + dr[0].ToString().Trim() + "'";
                    drInorder = dtSupEcoSec52Data.Select(strEcoTin);
                    // inTrans holds only this identifier's rows, in a clone whose F4 to F8 columns
                    // are typed double so that Compute's Sum adds numbers. ImportRow converts the
                    // cell values into those columns.
                    DataTable inTrans = dtSupEcoSec52Data.Clone();
                    inTrans.Columns["F4"].DataType = typeof(double);
                    inTrans.Columns["F5"].DataType = typeof(double);
                    inTrans.Columns["F6"].DataType = typeof(double);
                    inTrans.Columns["F7"].DataType = typeof(double);
                    inTrans.Columns["F8"].DataType = typeof(double);
                    foreach (DataRow dr1 in drInorder)
                    {
                        inTrans.ImportRow(dr1);
                    }
                    foreach (DataRow dr1 in drInorder)
                    {
                        // dt1 is not refreshed after an insert, so the loop stops after the first
                        // insert: an identifier with several rows gets one row carrying the full
                        // sum for that identifier.
                        if (string.IsNullOrEmpty(dr1[1].ToString()) || dt1.Select("ETIN = '" + dr1[1].ToString() + "'").Length == 0)
                        {
                            i1++;

                            fInvCessAmt = 0;
                            dblTaxableVal = 0;
                            fIGSTAmt = 0;

                            // Compute returns DBNull when no row matches, which 'as double?' turns
                            // into null and then 0. Example: an identifier with F4 values 1000 and
                            // 500 and F5 values 180 and 90 gives SupplierVal 1500 and IGSTAmt 270.
                            // CGST and SGST are not reset per group but are always overwritten
                            // here.
                            dblTaxableVal = inTrans.Compute("Sum(F4)", "F2='" + dr1[1].ToString() + "'") as double? ?? 0;
                            fIGSTAmt = inTrans.Compute("Sum(F5)", "F2='" + dr1[1].ToString() + "'") as double? ?? 0;
                            fCGSTAmt = inTrans.Compute("Sum(F6)", "F2='" + dr1[1].ToString() + "'") as double? ?? 0;
                            fSGSTAmt = inTrans.Compute("Sum(F7)", "F2='" + dr1[1].ToString() + "'") as double? ?? 0;
                            fInvCessAmt = inTrans.Compute("Sum(F8)", "F2='" + dr1[1].ToString() + "'") as double? ?? 0;

                            mycmd = new MySqlCommand("Insert Into formgstr1supecosec52detail (Gstr1Id,ETIN,SupplierVal,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) " +
                               "values (@Gstr1Id,@ETIN,@SupplierVal,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt) ", cnGST);

                            mycmd.Parameters.AddWithValue("@Gstr1Id", obj1);
                            // The trimmed identifier is stored as ETIN, the same value the
                            // duplicate check matches on a later run.
                            mycmd.Parameters.AddWithValue("@ETIN", dr1[1].ToString().Trim());
                            mycmd.Parameters.AddWithValue("@SupplierVal", dblTaxableVal);
                            mycmd.Parameters.AddWithValue("@IGSTAmt", fIGSTAmt);
                            mycmd.Parameters.AddWithValue("@CGSTAmt", fCGSTAmt);
                            mycmd.Parameters.AddWithValue("@SGSTAmt", fSGSTAmt);
                            mycmd.Parameters.AddWithValue("@InvCessAmt", fInvCessAmt);

                            mycmd.ExecuteNonQuery();
                            break;
                        }
                    }
                }
                // The commit covers the delete and all inserts. An identifier already stored
                // produces no insert, and an empty selection commits only the delete.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // As in the other importers, rollback errors are swallowed so that the original
                // exception is logged.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError += "SupEcoSec52,";
                return false;
            }

        }
    }
}
