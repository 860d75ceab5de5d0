/*
 * Reads fixed-layout worksheets from the workbook held in wb and writes their rows into MySQL
 * detail tables for the current client and filing period. The three database importers share one
 * flow: export the sheet's used range to a DataTable, rename its columns positionally, find the
 * lowest saved header id for TPClientID and filingPeriod or insert a new header, then begin a
 * transaction, clear earlier rows unless AppendON is set, and insert one row per data row. On an
 * exception they roll back, log through Logger.DBError, set strError to a short section label and
 * return false. The last method only inspects header text on the sheet at index 1 and hands the
 * table to one of three other loaders. All of them use the shared cnGST connection, opening it
 * when closed and never closing it here.
 */
using EvviTo.Controls;
using Microsoft.Win32;
using MySql.Data.MySqlClient;
using Syncfusion.XlsIO;
using System;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;

namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Imports the job-worker-to-manufacturer sheet into formitc04jobworkertomanufacture under
        /// a formitc04 header. Returns true after commit and false after any exception. Cell
        /// positions are fixed: column 0 holds the CTIN, 1 the state, 2 the transaction text, and
        /// 13 and 14 the quantity and taxable value.
        /// </summary>
        public bool ImpITC04JW_to_Mfg()
        {
            MySqlTransaction tx = null;
            try
            {
                IWorksheet wsData = wb.Worksheets["JW_to_Mfg"];
                DataTable dtX = wsData.ExportDataTable(wsData.UsedRange, ExcelExportDataTableOptions.None);

                // Renames every column to F1, F2, and so on, so the table has predictable names
                // however the sheet's header cells read. The loop itself reads cells by integer
                // index.
                for (int i = 0; i < dtX.Columns.Count; ++i) { dtX.Columns[i].ColumnName = string.Format("F{0}", i + 1); }
                if (cnGST.State == ConnectionState.Closed) { cnGST.Open(); }

                MySqlCommand cmd = new MySqlCommand();
                // ExecuteScalar returns the first column of the first row, or null when no saved
                // header exists. With several saved headers for the same client and period,
                // ordering by ItcId picks the smallest.
                cmd = new MySqlCommand("Select ItcId from formitc04 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by ItcId", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object ItcId = cmd.ExecuteScalar();

                if (ItcId == null)
                {
                    // The insert and LAST_INSERT_ID run as one batch, so ExecuteScalar returns the
                    // new key from the second statement. This runs before the transaction starts,
                    // so a header created here stays even when the later rows are rolled back.
                    cmd = new MySqlCommand("Insert Into formitc04 (ClientId,GSTIN,FilingPeriod,ViewMode) " +
                                                    "Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode);Select LAST_INSERT_ID()", cnGST);
                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    ItcId = cmd.ExecuteScalar();
                }

                // Only the clearing and the row inserts below are given this transaction; the
                // header lookup and insert above are not.
                tx = cnGST.BeginTransaction();
                //Clear uploaded data
                if (!AppendON)
                {
                    // Rows flagged 'U' survive the clearing. The explicit IS NULL test is needed
                    // because "ctlUploadFlag <> 'U'" is unknown for NULL in SQL and would keep
                    // those rows. With AppendON set, nothing is deleted and the sheet's rows are
                    // added beside the existing ones.
                    cmd = new MySqlCommand("Delete from formitc04jobworkertomanufacture  where ItcId=@ItcId and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST, tx);
                    cmd.Parameters.AddWithValue("@ItcId", ItcId);
                    cmd.ExecuteNonQuery();
                }

                foreach (DataRow drX in dtX.Rows)
                {
                    // Skips the first six table rows, indexes 0 to 5, as header rows. Rows after
                    // them are not checked for blanks, so every later row produces an insert.
                    // IndexOf scans the collection on each pass.
                    if (dtX.Rows.IndexOf(drX) <= 5) { continue; }
                    cmd = new MySqlCommand("Insert Into formitc04jobworkertomanufacture (ItcId,CTIN,StateCode,NatureofTransaction," +
                        "OriginalChallanNum,OriginalChallanDate,JobWorkerChallanNum,JobWorkerChallanDate,JobWorkerCTIN," +
                        "JobWorkerStateCode,InvoiceNum,InvoiceDate,GoodsDescription,UnitofMeasure,Quantity,TaxableValue) values " +
                        "(@ItcId,@CTIN,@StateCode,@NatureofTransaction,@OriginalChallanNum,@OriginalChallanDate,@JobWorkerChallanNum," +
                        "@JobWorkerChallanDate,@JobWorkerCTIN,@JobWorkerStateCode,@InvoiceNum,@InvoiceDate,@GoodsDescription,@UnitofMeasure,@Quantity,@TaxableValue);", cnGST, tx);

                    cmd.Parameters.AddWithValue("@ItcId", ItcId);
                    cmd.Parameters.AddWithValue("@CTIN", drX[0].ToString().ToUpper().Trim());
                    // The state cell is cut at the first '-' and padded to two digits. For
                    // example, "7-Name" gives "07" and "27-Name" gives "27". Without a dash the
                    // text is padded and cut to two characters: "7" gives "07", "123" gives "12",
                    // and an empty cell gives "00".
                    if (drX[1].ToString().Contains("-")) { cmd.Parameters.AddWithValue("@StateCode", drX[1].ToString().Split('-')[0].PadLeft(2, '0')); }
                    else { cmd.Parameters.AddWithValue("@StateCode", drX[1].ToString().PadLeft(2, '0').Substring(0, 2)); }
                    // The three transaction texts must match exactly, including case and spacing,
                    // to map to SA, RB or SF. Any other text is stored as an empty string.
                    if (drX[2].ToString() == "Goods Sent out to another JW") { cmd.Parameters.AddWithValue("@NatureofTransaction", "SA"); }
                    else if (drX[2].ToString() == "Goods Received back from JW") { cmd.Parameters.AddWithValue("@NatureofTransaction", "RB"); }
                    else if (drX[2].ToString() == "Goods Supplied from JW") { cmd.Parameters.AddWithValue("@NatureofTransaction", "SF"); }
                    else { cmd.Parameters.AddWithValue("@NatureofTransaction", ""); }

                    cmd.Parameters.AddWithValue("@OriginalChallanNum", drX[3].ToString().Trim());
                    // Dates take one of three paths. Text containing '/' or '-' is parsed by
                    // Convert.ToDateTime under the current culture. An empty cell passes null.
                    // Anything else is read as an Excel serial number; for example, 43831 becomes
                    // 1 January 2020 through DateTime.FromOADate. Unparseable text throws and ends
                    // the whole import in the catch.
                    if (drX[4].ToString().Contains("/") || drX[4].ToString().Contains("-"))
                    {
                        cmd.Parameters.AddWithValue("@OriginalChallanDate", Convert.ToDateTime(drX[4]));
                    }
                    else if (string.IsNullOrEmpty(drX[4].ToString())) { cmd.Parameters.AddWithValue("@OriginalChallanDate", null); }
                    else { cmd.Parameters.AddWithValue("@OriginalChallanDate", DateTime.FromOADate(Convert.ToDouble(drX[4].ToString()))); }

                    cmd.Parameters.AddWithValue("@JobWorkerChallanNum", drX[5].ToString().Trim());
                    if (drX[6].ToString().Contains("/") || drX[6].ToString().Contains("-"))
                    {
                        cmd.Parameters.AddWithValue("@JobWorkerChallanDate", Convert.ToDateTime(drX[6]));
                    }
                    else if (string.IsNullOrEmpty(drX[6].ToString())) { cmd.Parameters.AddWithValue("@JobWorkerChallanDate", null); }
                    else { cmd.Parameters.AddWithValue("@JobWorkerChallanDate", DateTime.FromOADate(Convert.ToDouble(drX[6].ToString()))); }

                    cmd.Parameters.AddWithValue("@JobWorkerCTIN", drX[7].ToString().ToUpper().Trim());
                    // The job worker's state uses the same dash-split and pad rule as the state in
                    // column 1.
                    if (drX[8].ToString().Contains("-")) { cmd.Parameters.AddWithValue("@JobWorkerStateCode", drX[8].ToString().Split('-')[0].PadLeft(2, '0')); }
                    else { cmd.Parameters.AddWithValue("@JobWorkerStateCode", drX[8].ToString().PadLeft(2, '0').Substring(0, 2)); }

                    cmd.Parameters.AddWithValue("@InvoiceNum", drX[9].ToString().Trim());

                    if (drX[10].ToString().Contains("/") || drX[10].ToString().Contains("-"))
                    {
                        cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(drX[10]));
                    }
                    else if (string.IsNullOrEmpty(drX[10].ToString())) { cmd.Parameters.AddWithValue("@InvoiceDate", null); }
                    else { cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(drX[10].ToString()))); }

                    cmd.Parameters.AddWithValue("@GoodsDescription", drX[11].ToString());
                    // The unit text must equal a Name in SharedLists.UQCList exactly, and its Code
                    // is stored. A blank cell or an unknown name both store an empty string.
                    if (!string.IsNullOrEmpty(drX[12].ToString()))
                    {
                        string strUOM = SharedLists.UQCList.FirstOrDefault(x => x.Name == drX[12].ToString())?.Code;
                        if (!string.IsNullOrEmpty(strUOM)) { cmd.Parameters.AddWithValue("@UnitofMeasure", strUOM); }
                        else { cmd.Parameters.AddWithValue("@UnitofMeasure", ""); }
                    }
                    else { cmd.Parameters.AddWithValue("@UnitofMeasure", ""); }

                    // Blank cells become 0. A non-numeric cell throws, which ends the whole sheet
                    // in the catch below. Rows already inserted by then are rolled back.
                    cmd.Parameters.AddWithValue("@Quantity", Convert.ToDouble(string.IsNullOrEmpty(drX[13].ToString()) ? 0 : drX[13]));
                    cmd.Parameters.AddWithValue("@TaxableValue", Convert.ToDouble(string.IsNullOrEmpty(drX[14].ToString()) ? 0 : drX[14]));

                    cmd.ExecuteNonQuery();
                }
                // Commits only after every row has been inserted. A single bad cell in any row
                // therefore leaves none of this sheet's rows saved.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // A failure in Rollback itself is swallowed, so the logging and the error label
                // below still run.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // strError is assigned, not appended to, so it holds only the label of the latest
                // failing section.
                strError = "Job Worker to Manufacture,";
                return false;
            }
        }
        /// <summary>
        /// Imports the "3 TDS" sheet into formgstr7tds under a formgstr7 header found or created
        /// the same way as the ITC-04 header. Two sheet layouts are supported. The newer one adds
        /// invoice number, date and value, and moves the tax amounts right by four columns.
        /// </summary>
        public bool ImpGSTR73TDS()
        {
            MySqlTransaction tx = null;
            try
            {
                IWorksheet wsData = wb.Worksheets["3 TDS"];
                DataTable dtX = wsData.ExportDataTable(wsData.UsedRange, ExcelExportDataTableOptions.None);
                for (int i = 0; i < dtX.Columns.Count; ++i) { dtX.Columns[i].ColumnName = string.Format("F{0}", i + 1); }

                bool FormatV1_0 = false;

                // DataTable.Select with '=' is an exact comparison, so the asterisk is part of the
                // text sought, not a wildcard. If any row has that text in the fourth column, the
                // newer layout is used for every row.
                if (dtX.Select("F4 = 'Invoice/document details*'").Count() > 0) { FormatV1_0 = true; }

                if (cnGST.State == ConnectionState.Closed) { cnGST.Open(); }

                MySqlCommand cmd = new MySqlCommand();
                cmd = new MySqlCommand("Select Gstr7Id from formgstr7 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by Gstr7Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object Gstr7Id = cmd.ExecuteScalar();

                if (Gstr7Id == null)
                {
                    cmd = new MySqlCommand("Insert Into formgstr7 (ClientId,GSTIN,FilingPeriod,ViewMode) " +
                                                    "Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode);Select LAST_INSERT_ID()", cnGST);
                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    Gstr7Id = cmd.ExecuteScalar();
                }

                //Clear uploaded data
                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    // Same clearing rule as the ITC-04 import: rows flagged 'U' are kept, and NULL
                    // flags are deleted along with the rest.
                    cmd = new MySqlCommand("Delete from formgstr7tds  where Gstr7Id=@Gstr7Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr7Id", Gstr7Id);
                    cmd.ExecuteNonQuery();
                }

                if (FormatV1_0)
                {
                    foreach (DataRow drX in dtX.Rows)
                    {
                        // Skips the first four table rows, indexes 0 to 3. The command is created
                        // for every row, but it runs only when column 1, the GSTIN, is not an
                        // empty string. A cell holding only spaces still inserts.
                        if (dtX.Rows.IndexOf(drX) <= 3) { continue; }

                        cmd = new MySqlCommand("Insert Into formgstr7tds (Gstr7Id,GSTIN,AmountDeducted,IGSTAmt,CGSTAmt,SGSTAmt,InvoiceNum,InvoiceDate,InvoiceValue) " +
                            "values (@Gstr7Id,@GSTIN,@AmountDeducted,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvoiceNum,@InvoiceDate,@InvoiceValue);", cnGST);
                        if (drX[1].ToString() != "")
                        {
                            cmd.Parameters.AddWithValue("@Gstr7Id", Gstr7Id);
                            cmd.Parameters.AddWithValue("@GSTIN", drX[1].ToString().ToUpper().Trim());
                            // Newer layout: invoice number is in column 3, date in 4, value in 5,
                            // and the deducted amount and IGST, CGST and SGST are in 6 to 9. Blank
                            // amounts become 0, and non-numeric text throws.
                            cmd.Parameters.AddWithValue("@AmountDeducted", Convert.ToDouble(string.IsNullOrEmpty(drX[6].ToString()) ? 0 : drX[6]));
                            cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(string.IsNullOrEmpty(drX[7].ToString()) ? 0 : drX[7]));
                            cmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(string.IsNullOrEmpty(drX[8].ToString()) ? 0 : drX[8]));
                            cmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(string.IsNullOrEmpty(drX[9].ToString()) ? 0 : drX[9]));

                            cmd.Parameters.AddWithValue("@InvoiceNum", drX[3].ToString().ToUpper().Trim());

                            // Invoice dates follow the same three-way rule as in the ITC-04
                            // import: text with '/' or '-' is parsed, blank gives null, and
                            // anything else is an Excel serial number.
                            if (drX[4].ToString().Contains("/") || drX[4].ToString().Contains("-"))
                            {
                                cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(drX[4].ToString()));
                            }
                            else if (string.IsNullOrEmpty(drX[4].ToString())) { cmd.Parameters.AddWithValue("@InvoiceDate", null); }
                            else { cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(drX[4].ToString()))); }

                            cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(drX[5].ToString()) ? 0 : drX[5]));
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                else
                {
                    foreach (DataRow drX in dtX.Rows)
                    {
                        if (dtX.Rows.IndexOf(drX) <= 3) { continue; }
                        cmd = new MySqlCommand("Insert Into formgstr7tds (Gstr7Id,GSTIN,AmountDeducted,IGSTAmt,CGSTAmt,SGSTAmt) " +
                            "values (@Gstr7Id,@GSTIN,@AmountDeducted,@IGSTAmt,@CGSTAmt,@SGSTAmt);", cnGST);
                        if (drX[1].ToString() != "")
                        {
                            cmd.Parameters.AddWithValue("@Gstr7Id", Gstr7Id);
                            cmd.Parameters.AddWithValue("@GSTIN", drX[1].ToString().ToUpper().Trim());
                            // Older layout: the deducted amount and the three tax amounts sit
                            // directly after the GSTIN, in columns 2 to 5, with no invoice fields.
                            cmd.Parameters.AddWithValue("@AmountDeducted", Convert.ToDouble(string.IsNullOrEmpty(drX[2].ToString()) ? 0 : drX[2]));
                            cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(string.IsNullOrEmpty(drX[3].ToString()) ? 0 : drX[3]));
                            cmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(string.IsNullOrEmpty(drX[4].ToString()) ? 0 : drX[4]));
                            cmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(string.IsNullOrEmpty(drX[5].ToString()) ? 0 : drX[5]));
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
                strError = "TDS,";
                return false;
            }
        }
        /// <summary>
        /// Imports the "4 Amend" sheet into formgstr7tdsa, pairing each original deduction with its
        /// revised values. As with TDS, a header text in the sixth column selects the newer layout.
        /// Here the check is made inside the row loop for each row, though the flag is set once
        /// before the loop.
        /// </summary>
        public bool ImpGSTR74Amend()
        {
            MySqlTransaction tx = null;
            try
            {
                IWorksheet wsData = wb.Worksheets["4 Amend"];
                DataTable dtX = wsData.ExportDataTable(wsData.UsedRange, ExcelExportDataTableOptions.None);

                for (int i = 0; i < dtX.Columns.Count; ++i) { dtX.Columns[i].ColumnName = string.Format("F{0}", i + 1); }

                if (cnGST.State == ConnectionState.Closed) { cnGST.Open(); }

                bool FormatV1_0 = false;

                if (dtX.Select("F6 = 'Invoice/document details*'").Count() > 0) { FormatV1_0 = true; }

                MySqlCommand cmd = new MySqlCommand();
                // fy is declared outside the row loop, so a row with a blank financial-year cell
                // reuses the year worked out for the previous row. If the first such row is blank,
                // it uses an empty string.
                string fy = "";
                cmd = new MySqlCommand("Select Gstr7Id from formgstr7 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' order by Gstr7Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object Gstr7Id = cmd.ExecuteScalar();

                if (Gstr7Id == null)
                {
                    cmd = new MySqlCommand("Insert Into formgstr7 (ClientId,GSTIN,FilingPeriod,ViewMode) " +
                                                    "Values (@ClientId,@GSTIN,@FilingPeriod,@ViewMode);Select LAST_INSERT_ID()", cnGST);
                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    Gstr7Id = cmd.ExecuteScalar();
                }
                //Clear uploaded data
                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    cmd = new MySqlCommand("Delete from formgstr7tdsa  where Gstr7Id=@Gstr7Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr7Id", Gstr7Id);
                    cmd.ExecuteNonQuery();
                }

                foreach (DataRow drX in dtX.Rows)
                {
                    // Skips the first five table rows, indexes 0 to 4. Later rows insert only when
                    // the month text in column 1 is not empty.
                    if (dtX.Rows.IndexOf(drX) <= 4) { continue; }

                    if (FormatV1_0)
                    {
                        cmd = new MySqlCommand("Insert Into formgstr7tdsa (Gstr7Id,Originalmonth,OriginalGSTIN,OriginalAmountDeducted,GSTIN,AmountDeducted,IGSTAmt,CGSTAmt,SGSTAmt,InvoiceNum,OrgInvoiceNum,InvoiceDate,OrgInvoiceDate,InvoiceValue,OrgInvoiceValue) " +
                        "values (@Gstr7Id,@Originalmonth,@OriginalGSTIN,@OriginalAmountDeducted,@GSTIN,@AmountDeducted,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvoiceNum,@OrgInvoiceNum,@InvoiceDate,@OrgInvoiceDate,@InvoiceValue,@OrgInvoiceValue);", cnGST);
                        if (drX[1].ToString() != "")
                        {
                            cmd.Parameters.AddWithValue("@Gstr7Id", Gstr7Id);
                            // Detects whether the original month is January, February or March.
                            // These months fall in the second calendar year of a financial year
                            // written like "2017-18". For such months the year is "20" plus the
                            // part after '-', so "February" with "2017-18" gives "2018". Other
                            // months take the part before '-', so "August" gives "2017".
                            MatchCollection AM = Regex.Matches(drX[1].ToString(), @"^(?i)(jan(uary)?|feb(ruary)?|mar(ch)?)", RegexOptions.IgnoreCase);
                            if (!string.IsNullOrEmpty(drX[2].ToString()))
                            {
                                if (AM.Count > 0)
                                {
                                    // A year cell without '-' makes Split('-')[1] throw for a
                                    // January to March row. That sends control to the catch and
                                    // discards the sheet.
                                    fy = "20" + drX[2].ToString().Split('-')[1];
                                }
                                else
                                {
                                    fy = drX[2].ToString().Split('-')[0];
                                }
                            }

                            string oriMonth = "";
                            DateTime Month = new DateTime(2017, 1, 1);
                            // Compares the upper-cased month text with each month's abbreviated
                            // name from the current culture. The year 2017 does not affect the
                            // abbreviation. For "February" with fy "2018", the loop stops at k = 2
                            // and stores "022018". If no month matches, an empty string is stored.
                            for (int k = 1; k <= 12; k++)
                            {
                                Month = new DateTime(2017, k, 1);

                                if (drX[1].ToString().ToUpper().StartsWith(Month.ToString("MMM").ToUpper()))
                                {
                                    oriMonth = k.ToString().PadLeft(2, '0') + fy;
                                    break;
                                }
                            }
                            cmd.Parameters.AddWithValue("@Originalmonth", oriMonth);
                            cmd.Parameters.AddWithValue("@OriginalGSTIN", drX[3].ToString().ToUpper().Trim());
                            // Newer layout columns: original GSTIN 3, original invoice number 5,
                            // date 6, value 7 and amount deducted 8. The revised GSTIN is 9,
                            // revised invoice number 12, date 13, value 14, and amounts 15 to 18.
                            // Columns 10 and 11 are not read.
                            cmd.Parameters.AddWithValue("@OriginalAmountDeducted", Convert.ToDouble(string.IsNullOrEmpty(drX[8].ToString()) ? 0 : drX[8]));

                            cmd.Parameters.AddWithValue("@GSTIN", drX[9].ToString().ToUpper().Trim());
                            cmd.Parameters.AddWithValue("@AmountDeducted", Convert.ToDouble(string.IsNullOrEmpty(drX[15].ToString()) ? 0 : drX[15]));
                            cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(string.IsNullOrEmpty(drX[16].ToString()) ? 0 : drX[16]));
                            cmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(string.IsNullOrEmpty(drX[17].ToString()) ? 0 : drX[17]));
                            cmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(string.IsNullOrEmpty(drX[18].ToString()) ? 0 : drX[18]));

                            cmd.Parameters.AddWithValue("@InvoiceNum", drX[12].ToString().ToUpper().Trim());
                            cmd.Parameters.AddWithValue("@OrgInvoiceNum", drX[5].ToString().ToUpper().Trim());

                            // Both the revised and original invoice dates use the same parse, null
                            // or serial-number rule as the other imports.
                            if (drX[13].ToString().Contains("/") || drX[13].ToString().Contains("-"))
                            {
                                cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(drX[13].ToString()));
                            }
                            else if (string.IsNullOrEmpty(drX[13].ToString())) { cmd.Parameters.AddWithValue("@InvoiceDate", null); }
                            else { cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(drX[13].ToString()))); }

                            if (drX[6].ToString().Contains("/") || drX[6].ToString().Contains("-"))
                            {
                                cmd.Parameters.AddWithValue("@OrgInvoiceDate", Convert.ToDateTime(drX[6].ToString()));
                            }
                            else if (string.IsNullOrEmpty(drX[6].ToString())) { cmd.Parameters.AddWithValue("@OrgInvoiceDate", null); }
                            else { cmd.Parameters.AddWithValue("@OrgInvoiceDate", DateTime.FromOADate(Convert.ToDouble(drX[6].ToString()))); }

                            cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(drX[14].ToString()) ? 0 : drX[14]));
                            cmd.Parameters.AddWithValue("@OrgInvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(drX[7].ToString()) ? 0 : drX[7]));
                            cmd.ExecuteNonQuery();
                        }
                    }
                    else
                    {
                        cmd = new MySqlCommand("Insert Into formgstr7tdsa (Gstr7Id,Originalmonth,OriginalGSTIN,OriginalAmountDeducted,GSTIN,AmountDeducted,IGSTAmt,CGSTAmt,SGSTAmt) " +
                        "values (@Gstr7Id,@Originalmonth,@OriginalGSTIN,@OriginalAmountDeducted,@GSTIN,@AmountDeducted,@IGSTAmt,@CGSTAmt,@SGSTAmt);", cnGST);
                        if (drX[1].ToString() != "")
                        {
                            cmd.Parameters.AddWithValue("@Gstr7Id", Gstr7Id);
                            MatchCollection AM = Regex.Matches(drX[1].ToString(), @"^(?i)(jan(uary)?|feb(ruary)?|mar(ch)?)", RegexOptions.IgnoreCase);
                            if (!string.IsNullOrEmpty(drX[2].ToString()))
                            {
                                if (AM.Count > 0)
                                {
                                    fy = "20" + drX[2].ToString().Split('-')[1];
                                }
                                else
                                {
                                    fy = drX[2].ToString().Split('-')[0];
                                }
                            }

                            string oriMonth = "";
                            DateTime Month = new DateTime(2017, 1, 1);

                            for (int k = 1; k <= 12; k++)
                            {
                                Month = new DateTime(2017, k, 1);

                                if (drX[1].ToString().ToUpper().StartsWith(Month.ToString("MMM").ToUpper()))
                                {
                                    oriMonth = k.ToString().PadLeft(2, '0') + fy;
                                    break;
                                }
                            }

                            cmd.Parameters.AddWithValue("@Originalmonth", oriMonth);
                            cmd.Parameters.AddWithValue("@OriginalGSTIN", drX[3].ToString().ToUpper().Trim());
                            // Older layout: original GSTIN 3 and amount 4, revised GSTIN 5, and
                            // amounts 7 to 10. Column 6 is not read.
                            cmd.Parameters.AddWithValue("@OriginalAmountDeducted", Convert.ToDouble(string.IsNullOrEmpty(drX[4].ToString()) ? 0 : drX[4]));
                            cmd.Parameters.AddWithValue("@GSTIN", drX[5].ToString().ToUpper().Trim());
                            cmd.Parameters.AddWithValue("@AmountDeducted", Convert.ToDouble(string.IsNullOrEmpty(drX[7].ToString()) ? 0 : drX[7]));
                            cmd.Parameters.AddWithValue("@IGSTAmt", Convert.ToDouble(string.IsNullOrEmpty(drX[8].ToString()) ? 0 : drX[8]));
                            cmd.Parameters.AddWithValue("@CGSTAmt", Convert.ToDouble(string.IsNullOrEmpty(drX[9].ToString()) ? 0 : drX[9]));
                            cmd.Parameters.AddWithValue("@SGSTAmt", Convert.ToDouble(string.IsNullOrEmpty(drX[10].ToString()) ? 0 : drX[10]));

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
                strError = "TDSA,";
                return false;
            }
        }
        /// <summary>
        /// Chooses a GSTR-1A B2B loader by looking for known header text in the sheet at index 1.
        /// The checks run in order, so a sheet matching both the eighth-column and second-column
        /// texts goes to the first handler. A sheet matching neither falls through to
        /// ImpGSTR1Ab2bOld. There is no try/catch here, so an exception while reading propagates to
        /// the caller.
        /// </summary>
        public bool ImpGSTR1Ab2b()
        {
            IWorksheet wsData = wb.Worksheets[1];
            DataTable dtX = wsData.ExportDataTable(wsData.UsedRange, ExcelExportDataTableOptions.None);

            for (int i = 0; i < dtX.Columns.Count; ++i) { dtX.Columns[i].ColumnName = string.Format("F{0}", i + 1); }

            if (dtX.Select("F8 = 'Applicable % of Tax Rate'").Length > 0) { ImpGSTR1Ab2bWithDP(dtX); }
            else if (dtX.Select("F2 = 'Receiver Name'").Length > 0) { ImpGSTR1Ab2bNew(dtX); }
            else { ImpGSTR1Ab2bOld(dtX); }
            // Returns true once the chosen handler returns.
            return true;
        }
    }
}
