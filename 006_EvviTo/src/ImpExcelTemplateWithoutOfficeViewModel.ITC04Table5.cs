/*
 * Imports the three job-work tables (5A, 5B and 5C) of an ITC-04 Excel template into MySQL, one
 * worksheet per method. Each method reads its sheet through the class's workbook wb, finds or
 * creates the formitc04 header row for TPClientID and filingPeriod on the connection cnGST, and
 * unless AppendON is set, deletes that header's earlier rows. It then inserts one row per data
 * line, mapping the same fourteen columns by position. On any exception it logs through
 * Logger.DBError, rolls back the open transaction if there is one, writes the sheet name into
 * strError and returns false. The three methods share no state between calls other than these
 * class fields, so they can run in any order.
 */
using MySql.Data.MySqlClient;
using Syncfusion.XlsIO;
using System;
using System.Data;
using System.Linq;
using System.Windows;

namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Returns true once every data row of "Table 5A" is inserted. Returns false on the first
        /// failure, such as a missing sheet, a bad date or number, too few columns, or a database
        /// error.
        /// </summary>
        public bool ImpITC04Table5A()
        {
            MySqlTransaction tx = null;
            try
            {
                IWorksheet Worksheet = wb.Worksheets["Table 5A"];
                // ExportDataTable takes the sheet's used range as it stands, so title and header
                // rows arrive as ordinary data rows. They are filtered out later by row index and
                // by the text in the first cell.
                DataTable dt = Worksheet.ExportDataTable(Worksheet.UsedRange, ExcelExportDataTableOptions.None);
                // Renames columns to F1, F2 and so on, so column 0 becomes "F1". Every later
                // access goes by index, so the names only need to be predictable, not meaningful.
                for (int i = 0; i < dt.Columns.Count; i++)
                { dt.Columns[i].ColumnName = string.Format("F{0}", i + 1); }

                // The connection is opened only when it is closed. It is left open afterwards, so
                // later table imports on the same instance reuse it.
                if (cnGST.State == ConnectionState.Closed) { cnGST.Open(); }
                MySqlCommand cmd1 = new MySqlCommand();
                // When several saved headers exist for the client and period, ascending order
                // makes ExecuteScalar pick the lowest ItcId. That keeps every table import
                // attaching its rows to the same header.
                cmd1 = new MySqlCommand("Select ItcId from formitc04 where ClientId=@ClientId and FilingPeriod=@FilingPeriod"
                    + " and ViewMode='Saved Data' order by ItcId", cnGST);
                cmd1.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd1.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object InsID = cmd1.ExecuteScalar();
                // No saved header exists yet, so one is created. The trailing SELECT
                // LAST_INSERT_ID() makes ExecuteScalar return the new key, and InsID is never null
                // after this block.
                if (InsID == null)
                {
                    cmd1 = new MySqlCommand("Insert Into formitc04 (ClientId,GSTIN,FilingPeriod,ViewMode) Values (@ClientId" +
                   ",@GSTIN" +
                   ",@FilingPeriod" +
                   ",@ViewMode);Select LAST_INSERT_ID()", cnGST);
                    cmd1.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd1.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd1.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd1.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    InsID = cmd1.ExecuteScalar();
                }
                // When appending is off, earlier rows for this return are removed before the
                // import. Rows marked 'U' for ctlUploadFlag are always kept, and a NULL flag
                // counts as deletable. The delete and the inserts share one transaction, so a
                // failure partway through restores the earlier rows.
                if (!AppendON)
                {
                    // The transaction starts only in this branch. When AppendON is true, tx stays
                    // null, the inserts below run with no transaction, and each insert stands on
                    // its own.
                    tx = cnGST.BeginTransaction();
                    cmd1 = new MySqlCommand("Delete from formitc04jobworkertomanufacturetable5a " +
                        " where ItcId=@ItcId" +
                        " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd1.Transaction = tx;
                    cmd1.Parameters.AddWithValue("@ItcId", InsID);
                    cmd1.ExecuteNonQuery();
                }
                // Data starts at table row index 6, so rows 0 to 5 are skipped. The first later
                // row whose columns 1 and 2 are both blank ends the import, and any filled rows
                // below it are ignored.
                foreach (DataRow dr in dt.Rows)
                {
                    if (dt.Rows.IndexOf(dr) > 5)
                    {
                        if (string.IsNullOrEmpty(dr[1].ToString().ToUpper().Trim()) && string.IsNullOrEmpty(dr[2].ToString().ToUpper().Trim()))
                            break;

                        // The insert command is built for every row past the header block. It is
                        // executed only when the first-cell check below passes.
                        cmd1 = new MySqlCommand("Insert Into formitc04jobworkertomanufacturetable5a " +
                                        "(ItcId,CTIN,StateCode,OriginalChallanNum,OriginalChallanDate,JobWorkerChallanNum,JobWorkerChallanDate,NatureOfJobDone,GoodsDescription" +
                                        ",UnitofMeasure,Quantity,QuantityOfGoodsLost,UnitofMeasureGoodsLost,ActionFlag) " +
                                        "values (@ItcId,@CTIN,@StateCode,@OriginalChallanNum,@OriginalChallanDate,@JobWorkerChallanNum,@JobWorkerChallanDate,@NatureOfJobDone,@GoodsDescription" +
                                        ",@UnitofMeasure,@Quantity,@QuantityOfGoodsLost,@UnitofMeasureGoodsLost,@ActionFlag);"
                                         , cnGST);
                        cmd1.Transaction = tx;
                        // Rows whose first cell repeats one of the template's heading texts are
                        // skipped without error. This lets a repeated heading inside the data area
                        // pass through harmlessly.
                        if (dr[0].ToString() != "GSTIN of Job Worker (JW)" && dr[0].ToString() != "EvviTo - ITC-04 - Template"
                        && dr[0].ToString() != "Details of inputs/capital goods sent for job-work")

                        {
                            cmd1.Parameters.AddWithValue("@ItcId", InsID);
                            cmd1.Parameters.AddWithValue("@CTIN", dr[1].ToString().ToUpper().Trim());
                            // The state code keeps the part before the first dash, padded to two
                            // digits, so "7-Name" becomes "07". Without a dash, the value is
                            // padded and cut to two characters, so "7" becomes "07" and "123"
                            // becomes "12". A blank cell gives "00".
                            if ((dr[2].ToString()).Contains("-"))
                                cmd1.Parameters.AddWithValue("@StateCode", (dr[2].ToString()).Split('-')[0].PadLeft(2, '0'));
                            else
                                cmd1.Parameters.AddWithValue("@StateCode", (dr[2].ToString()).PadLeft(2, '0').Substring(0, 2));
                            cmd1.Parameters.AddWithValue("@OriginalChallanNum", dr[3].ToString().Trim());
                            // A date written with "/" or "-" is parsed as text with
                            // Convert.ToDateTime under the current culture. A blank cell passes
                            // null. Any other value is read as an Excel serial day number through
                            // DateTime.FromOADate, and non-numeric text throws and fails the whole
                            // import.
                            if ((dr[4].ToString()).Contains("/") || (dr[4].ToString()).Contains("-"))
                                cmd1.Parameters.AddWithValue("@OriginalChallanDate", Convert.ToDateTime(dr[4]));
                            else if (string.IsNullOrEmpty(dr[4].ToString()))
                                cmd1.Parameters.AddWithValue("@OriginalChallanDate", null);
                            else
                                cmd1.Parameters.AddWithValue("@OriginalChallanDate", DateTime.FromOADate(Convert.ToDouble(dr[4].ToString())));
                            cmd1.Parameters.AddWithValue("@JobWorkerChallanNum", dr[5].ToString().Trim());
                            if ((dr[6].ToString()).Contains("/") || (dr[6].ToString()).Contains("-"))
                                cmd1.Parameters.AddWithValue("@JobWorkerChallanDate", Convert.ToDateTime(dr[6]));
                            else if (string.IsNullOrEmpty(dr[6].ToString()))
                                cmd1.Parameters.AddWithValue("@JobWorkerChallanDate", null);
                            else
                                cmd1.Parameters.AddWithValue("@JobWorkerChallanDate", DateTime.FromOADate(Convert.ToDouble(dr[6].ToString())));
                            cmd1.Parameters.AddWithValue("@NatureOfJobDone", dr[7].ToString().Trim());
                            cmd1.Parameters.AddWithValue("@GoodsDescription", dr[8].ToString().Trim());
                            // The unit cell must match a UQCList entry's Name exactly, since the
                            // comparison is case-sensitive and untrimmed. The matching entry's
                            // Code is stored. An unmatched or blank name stores an empty string
                            // instead of failing.
                            if (!string.IsNullOrEmpty(dr[9].ToString()))
                                cmd1.Parameters.AddWithValue("@UnitofMeasure", Controls.SharedLists.UQCList.FirstOrDefault(x =>
                                    x.Name == dr[9].ToString())?.Code ?? "");
                            else
                                cmd1.Parameters.AddWithValue("@UnitofMeasure", "");
                            cmd1.Parameters.AddWithValue("@Quantity", Convert.ToDouble(string.IsNullOrEmpty(dr[10].ToString()) ? 0 : dr[10]));
                            // Column 11 holds the unit of the lost goods and column 12 holds their
                            // quantity. They are read in that order, even though the insert lists
                            // the quantity first.
                            if (!string.IsNullOrEmpty(dr[11].ToString()))
                                cmd1.Parameters.AddWithValue("@UnitofMeasureGoodsLost", Controls.SharedLists.UQCList.FirstOrDefault(x =>
                                    x.Name == dr[11].ToString())?.Code ?? "");
                            else
                                cmd1.Parameters.AddWithValue("@UnitofMeasureGoodsLost", "");
                            cmd1.Parameters.AddWithValue("@QuantityOfGoodsLost", Convert.ToDouble(string.IsNullOrEmpty(dr[12].ToString()) ? 0 : dr[12]));
                            // Column 13 is the last one read. A sheet with fewer than fourteen
                            // columns throws here, or earlier, and the import returns false.
                            cmd1.Parameters.AddWithValue("@ActionFlag", dr[13].ToString().Trim());
                            cmd1.ExecuteNonQuery();
                        }
                    }
                }
                // The null-conditional is needed because tx exists only when appending is off.
                // With appending on, the inserts have already been applied one by one.
                tx?.Commit();
                return true;

            }
            catch (Exception ex)
            {
                // Any exception, whether from parsing or the database, logs the error, records
                // this sheet's name in strError and returns false. Rows already inserted are only
                // rolled back when appending is off.
                Logger.DBError(ex, prgBar);
                // The rollback is wrapped in its own try so that a failed rollback cannot hide the
                // original error or stop the method from returning false.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // strError is overwritten, not appended, so any earlier value is lost. It holds
                // only this sheet's name, followed by a comma.
                strError = "Table 5A,";
                return false;
            }
        }

        /// <summary>
        /// Imports the "Table 5B" sheet with the same row rules, column mapping and return contract
        /// as the 5A import. Only the worksheet and the target table differ.
        /// </summary>
        public bool ImpITC04Table5B()
        {
            MySqlTransaction tx = null;
            try
            {
                IWorksheet Worksheet = wb.Worksheets["Table 5B"];
                DataTable dt = Worksheet.ExportDataTable(Worksheet.UsedRange, ExcelExportDataTableOptions.None);
                for (int i = 0; i < dt.Columns.Count; i++)
                { dt.Columns[i].ColumnName = string.Format("F{0}", i + 1); }

                if (cnGST.State == ConnectionState.Closed) { cnGST.Open(); }
                MySqlCommand cmd1 = new MySqlCommand();
                cmd1 = new MySqlCommand("Select ItcId from formitc04 where ClientId=@ClientId and FilingPeriod=@FilingPeriod"
                    + " and ViewMode='Saved Data' order by ItcId", cnGST);
                cmd1.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd1.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object InsID = cmd1.ExecuteScalar();
                if (InsID == null)
                {
                    cmd1 = new MySqlCommand("Insert Into formitc04 (ClientId,GSTIN,FilingPeriod,ViewMode) Values (@ClientId" +
                   ",@GSTIN" +
                   ",@FilingPeriod" +
                   ",@ViewMode);Select LAST_INSERT_ID()", cnGST);
                    cmd1.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd1.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd1.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd1.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    InsID = cmd1.ExecuteScalar();
                }
                // Unlike the 5A import, a transaction is begun on every run, whether or not
                // appending is on. So tx is never null when Commit is reached.
                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    cmd1 = new MySqlCommand("Delete from formitc04jobworkertomanufacturetable5b " +
                   " where ItcId=@ItcId" +
                   " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd1.Parameters.AddWithValue("@ItcId", InsID);
                    cmd1.ExecuteNonQuery();
                }

                foreach (DataRow dr in dt.Rows)
                {
                    if (dt.Rows.IndexOf(dr) > 5)
                    {
                        // A row with blank columns 1 and 2 ends the loop, exactly as in the 5A
                        // import, so gaps in the sheet cut the import short.
                        if (string.IsNullOrEmpty(dr[1].ToString().ToUpper().Trim()) && string.IsNullOrEmpty(dr[2].ToString().ToUpper().Trim()))
                            break;
                        // The column order here matches the 5A insert. Parameters are bound by
                        // name, so the order in which they are added below does not matter.
                        cmd1 = new MySqlCommand("Insert Into formitc04jobworkertomanufacturetable5b (ItcId,CTIN,StateCode,OriginalChallanNum,OriginalChallanDate,JobWorkerChallanNum,JobWorkerChallanDate,NatureOfJobDone,GoodsDescription,UnitofMeasure,Quantity,QuantityOfGoodsLost,UnitofMeasureGoodsLost,ActionFlag) values (@ItcId,@CTIN,@StateCode,@OriginalChallanNum,@OriginalChallanDate,@JobWorkerChallanNum,@JobWorkerChallanDate,@NatureOfJobDone,@GoodsDescription,@UnitofMeasure,@Quantity,@QuantityOfGoodsLost,@UnitofMeasureGoodsLost,@ActionFlag);", cnGST);
                        if (dr[0].ToString() != "GSTIN of Job Worker (JW)" && dr[0].ToString() != "EvviTo - ITC-04 - Template"
                        && dr[0].ToString() != "Details of inputs/capital goods sent for job-work")
                        {
                            cmd1.Parameters.AddWithValue("@ItcId", InsID);
                            cmd1.Parameters.AddWithValue("@CTIN", dr[1].ToString().ToUpper().Trim());
                            // The state code is derived as in the 5A import, so "7-Name" and "7"
                            // both give "07".
                            if ((dr[2].ToString()).Contains("-"))
                                cmd1.Parameters.AddWithValue("@StateCode", (dr[2].ToString()).Split('-')[0].PadLeft(2, '0'));
                            else
                                cmd1.Parameters.AddWithValue("@StateCode", (dr[2].ToString()).PadLeft(2, '0').Substring(0, 2));
                            cmd1.Parameters.AddWithValue("@OriginalChallanNum", dr[3].ToString().Trim());
                            // Each date follows the same three cases: text containing "/" or "-"
                            // is parsed, a blank cell gives null, and anything else is taken as an
                            // Excel serial number.
                            if ((dr[4].ToString()).Contains("/") || (dr[4].ToString()).Contains("-"))
                                cmd1.Parameters.AddWithValue("@OriginalChallanDate", Convert.ToDateTime(dr[4]));
                            else if (string.IsNullOrEmpty(dr[4].ToString()))
                                cmd1.Parameters.AddWithValue("@OriginalChallanDate", null);
                            else
                                cmd1.Parameters.AddWithValue("@OriginalChallanDate", DateTime.FromOADate(Convert.ToDouble(dr[4].ToString())));
                            cmd1.Parameters.AddWithValue("@JobWorkerChallanNum", dr[5].ToString().Trim());
                            if ((dr[6].ToString()).Contains("/") || (dr[6].ToString()).Contains("-"))
                                cmd1.Parameters.AddWithValue("@JobWorkerChallanDate", Convert.ToDateTime(dr[6]));
                            else if (string.IsNullOrEmpty(dr[6].ToString()))
                                cmd1.Parameters.AddWithValue("@JobWorkerChallanDate", null);
                            else
                                cmd1.Parameters.AddWithValue("@JobWorkerChallanDate", DateTime.FromOADate(Convert.ToDouble(dr[6].ToString())));
                            cmd1.Parameters.AddWithValue("@NatureOfJobDone", dr[7].ToString().Trim());
                            cmd1.Parameters.AddWithValue("@GoodsDescription", dr[8].ToString().Trim());
                            // Units are looked up by exact Name in UQCList, and an unknown name is
                            // stored as an empty string rather than raising an error.
                            if (!string.IsNullOrEmpty(dr[9].ToString()))
                                cmd1.Parameters.AddWithValue("@UnitofMeasure", Controls.SharedLists.UQCList.FirstOrDefault(x =>
                                    x.Name == dr[9].ToString())?.Code ?? "");
                            else
                                cmd1.Parameters.AddWithValue("@UnitofMeasure", "");
                            // Blank quantities default to 0. A non-numeric quantity throws, which
                            // rolls back and returns false.
                            cmd1.Parameters.AddWithValue("@Quantity", Convert.ToDouble(string.IsNullOrEmpty(dr[10].ToString()) ? 0 : dr[10]));
                            if (!string.IsNullOrEmpty(dr[11].ToString()))
                                cmd1.Parameters.AddWithValue("@UnitofMeasureGoodsLost", Controls.SharedLists.UQCList.FirstOrDefault(x =>
                                    x.Name == dr[11].ToString())?.Code ?? "");
                            else
                                cmd1.Parameters.AddWithValue("@UnitofMeasureGoodsLost", "");
                            cmd1.Parameters.AddWithValue("@QuantityOfGoodsLost", Convert.ToDouble(string.IsNullOrEmpty(dr[12].ToString()) ? 0 : dr[12]));
                            cmd1.Parameters.AddWithValue("@ActionFlag", dr[13].ToString().Trim());
                            cmd1.ExecuteNonQuery();
                        }
                    }
                }
                // The commit is reached only after the loop has ended, either by running out of
                // rows or by meeting the first blank row.
                tx.Commit();
                return true;

            }
            catch (Exception ex)
            {
                // Here the rollback runs before the error is logged, the reverse of the 5A order.
                // The outcome is the same: the method returns false with strError set.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // Replaces any previous strError with this sheet's name.
                strError = "Table 5B,";
                return false;
            }
        }

        /// <summary>
        /// Imports the "Table 5C" sheet with the same flow as the 5B import. Columns 5 and 6 are
        /// stored as an invoice number and invoice date rather than job worker challan details.
        /// </summary>
        public bool ImpITC04Table5C()
        {
            MySqlTransaction tx = null;
            try
            {
                IWorksheet Worksheet = wb.Worksheets["Table 5C"];
                DataTable dt = Worksheet.ExportDataTable(Worksheet.UsedRange, ExcelExportDataTableOptions.None);
                for (int i = 0; i < dt.Columns.Count; i++)
                { dt.Columns[i].ColumnName = string.Format("F{0}", i + 1); }

                if (cnGST.State == ConnectionState.Closed) { cnGST.Open(); }
                MySqlCommand cmd1 = new MySqlCommand();
                cmd1 = new MySqlCommand("Select ItcId from formitc04 where ClientId=@ClientId and FilingPeriod=@FilingPeriod"
                    + " and ViewMode='Saved Data' order by ItcId", cnGST);
                cmd1.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd1.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object InsID = cmd1.ExecuteScalar();
                if (InsID == null)
                {
                    cmd1 = new MySqlCommand("Insert Into formitc04 (ClientId,GSTIN,FilingPeriod,ViewMode) Values (@ClientId" +
                   ",@GSTIN" +
                   ",@FilingPeriod" +
                   ",@ViewMode);Select LAST_INSERT_ID()", cnGST);
                    cmd1.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd1.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd1.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd1.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    InsID = cmd1.ExecuteScalar();
                }
                // Unless appending is on, rows not flagged 'U' are cleared first. They are
                // restored if the import fails later.
                tx = cnGST.BeginTransaction();
                // The delete removes only rows under this InsID. Rows for other clients or filing
                // periods are untouched.
                if (!AppendON)
                {
                    cmd1 = new MySqlCommand("Delete from formitc04jobworkertomanufacturetable5c " +
                   " where ItcId=@ItcId" +
                   " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd1.Parameters.AddWithValue("@ItcId", InsID);
                    cmd1.ExecuteNonQuery();
                }
                foreach (DataRow dr in dt.Rows)
                {
                    // As in the other tables, the first six exported rows are treated as template
                    // headings and never inserted.
                    if (dt.Rows.IndexOf(dr) > 5)
                    {
                        if (string.IsNullOrEmpty(dr[1].ToString().ToUpper().Trim()) && string.IsNullOrEmpty(dr[2].ToString().ToUpper().Trim()))
                            break;
                        // The target table has InvoiceNo and InvoiceDate in place of the job
                        // worker challan columns used by tables 5A and 5B.
                        cmd1 = new MySqlCommand("Insert Into formitc04jobworkertomanufacturetable5c (ItcId,CTIN,StateCode,OriginalChallanNum,OriginalChallanDate,InvoiceNo,InvoiceDate,NatureOfJobDone,GoodsDescription,UnitofMeasure,Quantity,QuantityOfGoodsLost,UnitofMeasureGoodsLost,ActionFlag) values (@ItcId,@CTIN,@StateCode,@OriginalChallanNum,@OriginalChallanDate,@InvoiceNo,@InvoiceDate,@NatureOfJobDone,@GoodsDescription,@UnitofMeasure,@Quantity,@QuantityOfGoodsLost,@UnitofMeasureGoodsLost,@ActionFlag);", cnGST);
                        if (dr[0].ToString() != "GSTIN of Job Worker (JW)" && dr[0].ToString() != "EvviTo - ITC-04 - Template"
                            && dr[0].ToString() != "Details of inputs/capital goods sent for job-work")
                        {
                            cmd1.Parameters.AddWithValue("@ItcId", InsID);
                            cmd1.Parameters.AddWithValue("@CTIN", dr[1].ToString().ToUpper().Trim());
                            if ((dr[2].ToString()).Contains("-"))
                                cmd1.Parameters.AddWithValue("@StateCode", (dr[2].ToString()).Split('-')[0].PadLeft(2, '0'));
                            else
                                cmd1.Parameters.AddWithValue("@StateCode", (dr[2].ToString()).PadLeft(2, '0').Substring(0,2));
                             cmd1.Parameters.AddWithValue("@OriginalChallanNum", dr[3].ToString().Trim());
                            if ((dr[4].ToString()).Contains("/") || (dr[4].ToString()).Contains("-"))
                                cmd1.Parameters.AddWithValue("@OriginalChallanDate", Convert.ToDateTime(dr[4]));
                            else if (string.IsNullOrEmpty(dr[4].ToString()))
                                cmd1.Parameters.AddWithValue("@OriginalChallanDate", null);
                            else
                                cmd1.Parameters.AddWithValue("@OriginalChallanDate", DateTime.FromOADate(Convert.ToDouble(dr[4].ToString())));
                            // Column 5 is trimmed and stored as the invoice number. A blank cell
                            // stores an empty string, not null.
                            cmd1.Parameters.AddWithValue("@InvoiceNo", dr[5].ToString().Trim());
                            // The invoice date uses the same parsing as the challan dates, so a
                            // serial number such as 45000 is converted with DateTime.FromOADate.
                            if ((dr[6].ToString()).Contains("/") || (dr[6].ToString()).Contains("-"))
                                cmd1.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr[6]));
                            else if (string.IsNullOrEmpty(dr[6].ToString()))
                                cmd1.Parameters.AddWithValue("@InvoiceDate", null);
                            else
                                cmd1.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr[6].ToString())));
                            cmd1.Parameters.AddWithValue("@NatureOfJobDone", dr[7].ToString().Trim());
                            cmd1.Parameters.AddWithValue("@GoodsDescription", dr[8].ToString().Trim());
                            if (!string.IsNullOrEmpty(dr[9].ToString()))
                                cmd1.Parameters.AddWithValue("@UnitofMeasure", Controls.SharedLists.UQCList.FirstOrDefault(x =>
                                    x.Name == dr[9].ToString())?.Code ?? "");
                            else
                                cmd1.Parameters.AddWithValue("@UnitofMeasure", "");
                            cmd1.Parameters.AddWithValue("@Quantity", Convert.ToDouble(string.IsNullOrEmpty(dr[10].ToString()) ? 0 : dr[10]));
                            if (!string.IsNullOrEmpty(dr[11].ToString()))
                                cmd1.Parameters.AddWithValue("@UnitofMeasureGoodsLost", Controls.SharedLists.UQCList.FirstOrDefault(x =>
                                    x.Name == dr[11].ToString())?.Code ?? "");
                            else
                                cmd1.Parameters.AddWithValue("@UnitofMeasureGoodsLost", "");
                            cmd1.Parameters.AddWithValue("@QuantityOfGoodsLost", Convert.ToDouble(string.IsNullOrEmpty(dr[12].ToString()) ? 0 : dr[12]));
                            cmd1.Parameters.AddWithValue("@ActionFlag", dr[13].ToString().Trim());
                            cmd1.ExecuteNonQuery();
                        }
                    }
                }
                // Commits the optional delete together with all inserted rows from this sheet.
                tx.Commit();
                return true;

            }
            catch (Exception ex)
            {
                // The rollback is attempted before logging, and any error it raises is swallowed
                // so that the original failure still decides the result.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // Only the sheet name is kept. The exception details go only to Logger.DBError.
                strError = "Table 5C,";
                return false;
            }
        }
    }
}
